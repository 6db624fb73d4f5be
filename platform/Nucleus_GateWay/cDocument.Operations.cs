/*
 * Carries out the document operations of cDocument on the rows of an incoming DataSet. These
 * operations add, update, check out and in, obsolete, revoke, release, delete, link, copy, replace
 * and roll back documents across DOC_INFO, DOC_INFO_REV (one row per revision), DOC_INFO_VER (one
 * file per version) and FILE_INDEX (file records). Most public methods hand EachRow a lambda over
 * one DataRow; the lambda signals a problem by throwing, and some lambdas write generated values
 * back into the row through Set. DOC_INFO holds the same values as the current revision's
 * DOC_INFO_REV row, so every change to the current revision is written to both tables. Check-out
 * state lives on the FILE_INDEX row of the document's file, and many methods finish with
 * AddResultTable so callers find per-row outcomes at Tables[1].
 */
using System;
using System.Collections.Generic;
using System.Data;
using Shared;

namespace Nucleus_GateWay
{
    public partial class cDocument
    {
        // The program's one rule on numbers: no other document has the number and sheet.
        private void CheckNumber(string sDocNo, string sSheet, int iDocId)
        {
            // An empty DOC_NO skips the check, so documents without a number never clash. The
            // IDOC_ID <> @p2 term lets an update keep its own number and sheet; AddDocument passes
            // 0 because the new document has no id yet. Example: if document 7 holds 'A1' sheet
            // '2', an add or an update of document 8 with 'A1'/'2' fails, but an update of
            // document 7 passes.
            if (sDocNo.Length > 0 && Convert.ToInt32(oData.Scalar("SELECT COUNT(*) FROM DOC_INFO WHERE DOC_NO = @p0 AND SHEET_NO = @p1 AND IDOC_ID <> @p2", sDocNo, sSheet, iDocId)) > 0)
                throw new Exception("Document " + sDocNo + " sheet " + sSheet + " already exists.");
        }

        // A field the genealogy makes mandatory (OBJECT_GENO_FIELDS) is not emptied by an update (d holds it as null), nor left empty by an add (a column of oAdded that d lacks).
        private void CheckMandatory(int iGenoKey, Dictionary<string, object> d, DataRow oAdded = null)
        {
            // DISTINCT reads each mandatory field of the genealogy only once. The description
            // comes from OBJECT_FIELD_MSTR and falls back to the field name when the master has
            // none, so the error message always names the field.
            foreach (DataRow oField in oData.Table("SELECT DISTINCT F.FIELD_NAME, COALESCE((SELECT MIN(M.FIELD_DESCRIPTION) FROM OBJECT_FIELD_MSTR M WHERE M.FIELD_NAME = F.FIELD_NAME), F.FIELD_NAME) " +
                "FROM OBJECT_GENO_FIELDS F WHERE F.GENO_KEY = @p0 AND F.IS_MANDATORY = 1", iGenoKey).Rows)
            {
                string sField = oField[0].ToString();
                // The ternary picks the rule. A field that d carries fails only when its value is
                // null. A field that d lacks fails only when oAdded is given and its table has
                // that column. On an update oAdded is null, so a field left out of the input never
                // fails and its stored value is kept.
                if (d.ContainsKey(sField) ? d[sField] == null : oAdded != null && oAdded.Table.Columns.Contains(sField)) throw new Exception(oField[1] + " is mandatory; it can't be empty.");
            }
        }

        // A new document: its file in FILE_INDEX, the document in DOC_INFO and its first revision in DOC_INFO_REV.
        public NucleusEnumerators.ReturnCode_Nucleus AddDocument(ref DataSet roDs, ref string rsErr, bool bCalledFromBulk, bool bAddFile)
        {
            // A ref parameter cannot be used inside a lambda, so the DataSet is copied into a
            // local. The lambda reads the side tables (custom properties, correspondence) through
            // this local.
            DataSet oDs = roDs;
            return EachRow(ref roDs, "AddDocument", ref rsErr, oDr =>
            {
                // Number and sheet are checked before any id is drawn or row inserted, so a
                // duplicate stops the row before anything is written.
                string sDocNo = GwData.Text(oDr, "DOC_NO"), sSheet = GwData.Text(oDr, "SHEET_NO");
                CheckNumber(sDocNo, sSheet, 0);
                Dictionary<string, object> d = GwData.Values(oDr);
                CheckMandatory(GwData.Int(oDr, "GENO_KEY"), d, oDr);
                // The id is drawn before the file branches because the template file name can
                // contain it.
                int iDocId = oData.NextID("NEXT_IDOC_ID");
                int iFileId = GwData.Int(oDr, "FILE_ID");
                // The template copy is made only for a row with no file id, no FILE_URL and a
                // positive TEMPLATE_ID. The branch sets iFileId, so the next branch is then
                // skipped.
                if (iFileId <= 0 && GwData.Text(oDr, "FILE_URL").Length == 0 && GwData.Int(oDr, "TEMPLATE_ID") > 0)
                {
                    // A document from a template gets a copy of the template's file, named as the template's FILE_NAMING_LOGIC says.
                    DataTable oTmpl = oData.Fill("SELECT T.TEMPLATE_NAME, FI.ORIGINAL_F_NAME, FI.VAULT_PATH FROM TEMPLATE_HDR T INNER JOIN FILE_INDEX FI ON FI.FILE_ID = T.FILE_ID WHERE T.TEMPLATE_ID = @p0",
                        GwData.Int(oDr, "TEMPLATE_ID")).Tables[0];
                    // An unknown template, or a template whose file has no FILE_INDEX row, returns
                    // no joined row and stops the add.
                    if (oTmpl.Rows.Count == 0) throw new Exception("The template " + GwData.Int(oDr, "TEMPLATE_ID") + " has no file.");
                    // GetExtension keeps the dot, e.g. '.docx'. The same extension ends the new
                    // name and, upper-cased, becomes FILE_TYPE ('.DOCX').
                    string sExt = System.IO.Path.GetExtension(Convert.ToString(oTmpl.Rows[0]["ORIGINAL_F_NAME"]));
                    // With TEMPLATE_FILE_NAME_LOGIC 0 the name is the template name, '_' and the
                    // new IDOC_ID: template 'Memo', id 120 and '.docx' give 'Memo_120.docx'. Any
                    // other value joins number, sheet and INT_REV_NO with no separator: 'A1', '2'
                    // and rev 0 give 'A120.docx'.
                    string sName = GwData.Int(oDr, "TEMPLATE_FILE_NAME_LOGIC") == 0 ? Convert.ToString(oTmpl.Rows[0]["TEMPLATE_NAME"]) + "_" + iDocId + sExt
                        : sDocNo + sSheet + GwData.Int(oDr, "INT_REV_NO") + sExt;
                    iFileId = oData.NextID("NEXT_FILE_ID");
                    // VAULT_PATH is whatever FileManager.Store returns when given the full path of
                    // the template's vault file. The copy is always recorded with IS_ENCRYPTED 0
                    // and this server's id.
                    oData.Insert("FILE_INDEX", new Dictionary<string, object> {
                        { "FILE_ID", iFileId }, { "ORIGINAL_F_NAME", sName }, { "FILE_TYPE", sExt.ToUpperInvariant() },
                        { "VAULT_PATH", FileManager.FileManager.Store(oTools, FileManager.FileManager.FullPath(oTools, Convert.ToString(oTmpl.Rows[0]["VAULT_PATH"]))) },
                        { "IS_ENCRYPTED", 0 }, { "SERVER_ID", oTools.ServerID }, { "DOC_TYPE", GwData.Value(oDr, "DOC_TYPE") } });
                }
                // Reached when the row names a file by URL or by name but has no file id. A row
                // with neither, and no template, keeps iFileId at 0, and the document is stored
                // without a file.
                if (iFileId <= 0 && (GwData.Text(oDr, "FILE_URL").Length > 0 || GwData.Text(oDr, "FILE_NAME").Length > 0))
                {
                    iFileId = oData.NextID("NEXT_FILE_ID");
                    // ORIGINAL_F_NAME is preferred and FILE_NAME is the fallback. FILE_TYPE is
                    // derived from the chosen name, so a name without an extension gives an empty
                    // FILE_TYPE.
                    string sName = GwData.Text(oDr, "ORIGINAL_F_NAME");
                    if (sName.Length == 0) sName = GwData.Text(oDr, "FILE_NAME");
                    oData.Insert("FILE_INDEX", new Dictionary<string, object> {
                        { "FILE_ID", iFileId }, { "ORIGINAL_F_NAME", sName }, { "FILE_TYPE", System.IO.Path.GetExtension(sName).ToUpperInvariant() },
                        { "VAULT_PATH", GwData.Value(oDr, "FILE_URL") }, { "SOURCE_LOCATION", GwData.Value(oDr, "SOURCE_FILE_LOCATION") },
                        { "IS_ENCRYPTED", GwData.Int(oDr, "IS_ENCRYPTED") }, { "SERVER_ID", oTools.ServerID }, { "DOC_TYPE", GwData.Value(oDr, "DOC_TYPE") } });
                }
                d["IDOC_ID"] = iDocId;
                // A missing file is stored as null rather than 0. The cast to object gives both
                // branches of the conditional one type.
                d["FILE_ID"] = iFileId > 0 ? (object)iFileId : null;
                // A document added without revision fields starts at internal revision 0 and
                // revision index 0.
                if (!d.ContainsKey("INT_REV_NO")) d["INT_REV_NO"] = 0;
                if (!d.ContainsKey("REV_NO_INDEX")) d["REV_NO_INDEX"] = 0;
                // the revision's label (REV_NO_VALUE), when the add names none, is its series' label of REV_NO_INDEX, as a revision takes it
                if (!d.ContainsKey("REV_NO_VALUE"))
                    d["REV_NO_VALUE"] = oData.Scalar("SELECT EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID = @p0 AND INTERNAL_REV_NO = @p1", GwData.Int(oDr, "REV_SERIES_ID"), Convert.ToInt32(d["REV_NO_INDEX"]));
                // Every new document starts at version 1, matching the DOC_INFO_VER row that
                // AddVersion writes below.
                d["VERSION_NO"] = 1;
                // Release user and date are filled in only for a row marked released, and only
                // when the input did not give them.
                if (GwData.Int(oDr, "IS_RELEASED") == 1)
                {
                    if (!d.ContainsKey("RELEASED_BY")) d["RELEASED_BY"] = oTools.LoginName;
                    if (!d.ContainsKey("RELEASED_ON")) d["RELEASED_ON"] = DateTime.Now;
                }
                // An explicit DOC_STATUS in the input wins. Otherwise the IS_RELEASED flag chooses
                // between Released and WorkInProgress.
                if (!d.ContainsKey("DOC_STATUS")) d["DOC_STATUS"] = GwData.Int(oDr, "IS_RELEASED") == 1 ? (int)NucleusEnumerators.DocumentStatus.Released : (int)NucleusEnumerators.DocumentStatus.WorkInProgress;
                d["CREATED_BY"] = oTools.LoginName;
                d["CREATED_ON"] = DateTime.Now;
                d["LAST_EDITED_BY"] = oTools.LoginName;
                d["LAST_EDITED_ON"] = DateTime.Now;
                // A negative ORDER_ID is dropped from d, so the column is left unset instead of
                // being stored as negative.
                if (d.ContainsKey("ORDER_ID") && GwData.Int(oDr, "ORDER_ID") < 0) d.Remove("ORDER_ID");
                // The same dictionary goes to both tables, so the first revision row starts
                // identical to the document row.
                oData.Insert("DOC_INFO", d);
                oData.Insert("DOC_INFO_REV", d);
                // The first version of the first revision points at the file chosen above, or at
                // null when there is none.
                AddVersion(iDocId, d["INT_REV_NO"], 1, d["FILE_ID"]);
                if (oDs.Tables.Contains("DOCUMENT_CUSTOM_PROPERTY"))
                    SaveCustomProperties(oDs.Tables["DOCUMENT_CUSTOM_PROPERTY"], oDr, iDocId, Convert.ToInt32(d["INT_REV_NO"]));
                if (oDs.Tables.Contains("INPUT_DOC_CORRESPONDENCE") && oDs.Tables["INPUT_DOC_CORRESPONDENCE"].Rows.Count > 0)
                {
                    // Only the first correspondence row is used, however many rows the table
                    // holds.
                    DataRow oCorr = oDs.Tables["INPUT_DOC_CORRESPONDENCE"].Rows[0];
                    Dictionary<string, object> dc = GwData.Values(oCorr);
                    int iCorrId = oData.NextID("NEXT_CORR_ID");
                    dc["CORR_ID"] = iCorrId;
                    dc["IDOC_ID"] = iDocId;
                    oData.Insert("DOC_CORRESPONDENCE", dc);
                    // The new correspondence id goes back into the input row, so the caller can
                    // find the record created for this document.
                    Set(oDr, "CORR_ID", iCorrId);
                }
                // The generated ids go back into the input row for the caller. FILE_ID gets 0 when
                // no file was made, even though DOC_INFO stores null.
                Set(oDr, "IDOC_ID", iDocId);
                Set(oDr, "FILE_ID", iFileId);
                Set(oDr, "INT_REV_NO", d["INT_REV_NO"]);
                Set(oDr, "_ADD_REVISION_", 0);
            });
        }

        // Whether a check-out of the document makes a new revision (REVISION_REQUIRED of CheckoutPrerequisites): it is issued, completed or released.
        private static bool RevisionRequired(DataRow oDoc)
        {
            // DOC_STATUS is compared as text, so both numeric and string columns work. A null
            // status becomes "" and gives false, as does status 4, which the obsolete checks in
            // this class treat as obsolete. The set 1, 2, 3 matches the IN (1, 2, 3) test in
            // CheckoutPrerequisites.
            string sStatus = Convert.ToString(oDoc["DOC_STATUS"]);
            return sStatus == "1" || sStatus == "2" || sStatus == "3";
        }

        // The document's next revision (INT_REV_NO + 1) with the values d, as work in progress: DOC_INFO, a new DOC_INFO_REV row and its file as version 1.
        private void AddRevision(int iDocId, Dictionary<string, object> d)
        {
            // The next revision comes from the stored row, not from d: stored INT_REV_NO 2 gives
            // 3. Any INT_REV_NO in d is overwritten by the initializer below.
            int iRev = Convert.ToInt32(Doc(iDocId)["INT_REV_NO"]) + 1;
            // The copy uses a case-insensitive comparer, so the forced keys replace d's entries
            // whatever their casing. Clearing RELEASED_BY and RELEASED_ON makes the new revision
            // unreleased.
            Dictionary<string, object> dRev = new Dictionary<string, object>(d, StringComparer.OrdinalIgnoreCase) { ["INT_REV_NO"] = iRev, ["VERSION_NO"] = 1, ["DOC_STATUS"] = (int)NucleusEnumerators.DocumentStatus.WorkInProgress,
                ["RELEASED_BY"] = null, ["RELEASED_ON"] = null };
            // DOC_INFO is updated first and then read back. This makes the new DOC_INFO_REV row a
            // copy of every column of the changed document, not only the values in d.
            oData.Update("DOC_INFO", dRev, "IDOC_ID", iDocId);
            DataRow oDoc = Doc(iDocId);
            Dictionary<string, object> dRow = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (DataColumn oCol in oDoc.Table.Columns) dRow[oCol.ColumnName] = oDoc[oCol];
            // The new revision is inserted, not updated, so the previous revision's row stays as
            // history.
            oData.Insert("DOC_INFO_REV", dRow);
            // Version 1 of the new revision gets whatever FILE_ID DOC_INFO now holds: the file in
            // d when one was given (as CheckIn does), otherwise the document's existing file.
            AddVersion(iDocId, iRev, 1, oDoc["FILE_ID"]);
        }

        // DOC_INFO_VER: the file of each version of a revision.
        private void AddVersion(int iDocId, object oRevNo, int iVersion, object oFileId)
        {
            // One row per (document, revision, version) records which file that version used,
            // together with who created it and when.
            oData.Insert("DOC_INFO_VER", new Dictionary<string, object> { { "IDOC_ID", iDocId }, { "INT_REV_NO", oRevNo }, { "VERSION_NO", iVersion }, { "FILE_ID", oFileId },
                { "CREATED_BY", oTools.LoginName }, { "CREATED_ON", DateTime.Now } });
        }

        // The DOCUMENT_CUSTOM_PROPERTY rows of the INPUT_MAIN row's PROCESS_ID, on the document's revision.
        private void SaveCustomProperties(DataTable oDt, DataRow oDr, int iDocId, int iRevNo)
        {
            // Only property rows whose PROCESS_ID matches the INPUT_MAIN row are applied, so one
            // DataSet can carry properties for several documents.
            foreach (DataRow oCp in oDt.Rows)
            {
                if (GwData.Int(oCp, "PROCESS_ID") != GwData.Int(oDr, "PROCESS_ID")) continue;
                string sField = GwData.Text(oCp, "CHAR_FIELD");
                // A CHAR_FIELD that is empty, or not a column of CUSTOM_DOC_CHAR_DETAILS as
                // oData.Columns reports it, is skipped.
                if (sField.Length == 0 || oData.Columns("CUSTOM_DOC_CHAR_DETAILS").ContainsKey(sField) == false) continue;
                // The detail row for this document and revision is inserted only once (OBJECT_TYPE
                // 0). Each property then updates its own column of that row, so several properties
                // build up on a single row.
                if (Convert.ToInt32(oData.Scalar("SELECT COUNT(*) FROM CUSTOM_DOC_CHAR_DETAILS WHERE OBJECT_ID = @p0 AND OBJECT_REV_NO = @p1", iDocId, iRevNo)) == 0)
                    oData.Insert("CUSTOM_DOC_CHAR_DETAILS", new Dictionary<string, object> { { "OBJECT_ID", iDocId }, { "OBJECT_REV_NO", iRevNo }, { "OBJECT_TYPE", 0 } });
                oData.Update("CUSTOM_DOC_CHAR_DETAILS", new Dictionary<string, object> { { sField, GwData.Value(oCp, "CHAR_VALUE") } }, "OBJECT_ID", iDocId, "OBJECT_REV_NO", iRevNo);
            }
        }

        // The document's properties as given (DOC_INFO and its current revision row). A revision index moved on (the next one the module
        // took from the revision series) makes the document's next revision, which AFFECTIVITY_DETAILS reports as Revise.
        public NucleusEnumerators.ReturnCode_Nucleus UpdateDocument(ref DataSet roDs, ref string rsErr, bool bUpdateRevision = false)
        {
            // Copied into a local for the same reason as in AddDocument: the lambda cannot use the
            // ref parameter.
            DataSet oDs = roDs;
            return EachRow(ref roDs, "UpdateDocument", ref rsErr, oDr =>
            {
                int iDocId = GwData.Int(oDr, "IDOC_ID");
                DataRow oDoc = Doc(iDocId);
                Dictionary<string, object> d = GwData.Values(oDr, true);
                // These keys are dropped, so an update cannot change the document's id, file,
                // revision or version, or rewrite who created it. PROCESS_ID is used only to match
                // side-table rows.
                foreach (string s in new[] { "IDOC_ID", "FILE_ID", "VERSION_NO", "INT_REV_NO", "CREATED_BY", "CREATED_ON", "PROCESS_ID" }) d.Remove(s);
                // Mandatory fields are checked against the stored genealogy without oAdded, so
                // only an explicit null in the input fails.
                CheckMandatory(GwData.Int(oDoc, "GENO_KEY"), d);
                // A number or sheet the input leaves out falls back to the stored one, so changing
                // only the sheet is still checked against the stored number.
                CheckNumber(d.ContainsKey("DOC_NO") ? GwData.Text(oDr, "DOC_NO") : GwData.Text(oDoc, "DOC_NO"), d.ContainsKey("SHEET_NO") ? GwData.Text(oDr, "SHEET_NO") : GwData.Text(oDoc, "SHEET_NO"), iDocId);
                d["LAST_EDITED_BY"] = oTools.LoginName;
                d["LAST_EDITED_ON"] = DateTime.Now;
                // A new revision is made only when bUpdateRevision is false and REV_NO_INDEX is
                // given, non-empty and greater than the stored index. Example: stored index 1 and
                // input 2 call AddRevision; input 1, input 0 or an empty value does a plain
                // update.
                if (!bUpdateRevision && GwData.Text(oDr, "REV_NO_INDEX").Length > 0 && GwData.Int(oDr, "REV_NO_INDEX") > GwData.Int(oDoc, "REV_NO_INDEX"))
                {
                    // d still carries the input's REV_NO_INDEX and any REV_NO_VALUE, so the new
                    // revision takes them along with the other edited fields.
                    AddRevision(iDocId, d);
                    if (oDs.Tables.Contains("AFFECTIVITY_DETAILS"))
                    {
                        // The AFFECTIVITY column is added when missing. The appended row sets only
                        // that column, to Revise.
                        if (!oDs.Tables["AFFECTIVITY_DETAILS"].Columns.Contains("AFFECTIVITY")) oDs.Tables["AFFECTIVITY_DETAILS"].Columns.Add("AFFECTIVITY", typeof(int));
                        DataRow oAff = oDs.Tables["AFFECTIVITY_DETAILS"].NewRow();
                        oAff["AFFECTIVITY"] = (int)WSecurity.Enumerators.GeneralSecurity.Revise;
                        oDs.Tables["AFFECTIVITY_DETAILS"].Rows.Add(oAff);
                    }
                }
                else
                {
                    // Without a new revision, the edit goes to DOC_INFO and to the current
                    // revision's DOC_INFO_REV row, keyed by the stored INT_REV_NO.
                    oData.Update("DOC_INFO", d, "IDOC_ID", iDocId);
                    oData.Update("DOC_INFO_REV", d, "IDOC_ID", iDocId, "INT_REV_NO", oDoc["INT_REV_NO"]);
                }
                if (oDs.Tables.Contains("DOCUMENT_CUSTOM_PROPERTY"))
                    SaveCustomProperties(oDs.Tables["DOCUMENT_CUSTOM_PROPERTY"], oDr, iDocId, Convert.ToInt32(Doc(iDocId)["INT_REV_NO"]));
            });
        }

        // The bulk update screen's rows (INPUT_MAIN) are updated as UpdateDocument updates one.
        public NucleusEnumerators.ReturnCode_Nucleus BulkUpdate(ref DataSet roDs, ref string rsErr) { return UpdateDocument(ref roDs, ref rsErr); }

        // Checks the document's file out to the user: FILE_INDEX.COUT_* are set.
        public NucleusEnumerators.ReturnCode_Nucleus CheckOut(ref DataSet roDs, ref DataSet roDsOut, ref string rsErr)
        {
            NucleusEnumerators.ReturnCode_Nucleus eRet = EachRow(ref roDs, "CheckOut", ref rsErr, oDr =>
            {
                int iFileId = GwData.Int(oDr, "FILE_ID");
                // Without a file id the document's current file is used. The id is written back
                // into the row, so roDsOut carries it.
                if (iFileId <= 0) { iFileId = Convert.ToInt32(Doc(GwData.Int(oDr, "IDOC_ID"))["FILE_ID"]); Set(oDr, "FILE_ID", iFileId); }
                object oBy = oData.Scalar("SELECT COUT_BY FROM FILE_INDEX WHERE FILE_ID = @p0", iFileId);
                // Any non-empty COUT_BY blocks the check-out, even when it is the same user.
                if (oBy != null && oBy != DBNull.Value && Convert.ToString(oBy).Length > 0)
                    throw new Exception("The file is already checked out by " + oBy + ".");
                // COUT_MCID takes the input MAC_ID when given, otherwise the name of the machine
                // this code runs on.
                oData.Update("FILE_INDEX", new Dictionary<string, object> {
                    { "COUT_BY", oTools.LoginName }, { "COUT_ON", DateTime.Now }, { "COUT_PATH", GwData.Value(oDr, "COUT_PATH") },
                    { "COUT_MCID", GwData.Text(oDr, "MAC_ID").Length > 0 ? GwData.Value(oDr, "MAC_ID") : Environment.MachineName },
                    { "COUT_COMMENT", GwData.Value(oDr, "COUT_COMMENT") }, { "IS_CHECKEDOUT", 1 } }, "FILE_ID", iFileId);
            });
            // roDsOut is copied after all rows have run, so it includes the FILE_IDs filled in
            // above. Later edits to roDs do not reach it.
            roDsOut = roDs.Copy();
            return eRet;
        }

        // Checks the file in: the new file (NEW_FILE_ID) becomes the document's file as a new version (of a new revision when one is required); the check-out is cleared unless kept.
        public NucleusEnumerators.ReturnCode_Nucleus CheckIn(ref DataSet roDs, bool bKeepCheckedOut, ref string rsErr)
        {
            return EachRow(ref roDs, "CheckIn", ref rsErr, oDr =>
            {
                int iFileId = GwData.Int(oDr, "FILE_ID");
                // The document is found by IDOC_ID when one is given, otherwise by its current
                // file. Rows[0] throws when no document has that file.
                DataRow oDoc = GwData.Int(oDr, "IDOC_ID") > 0 ? Doc(GwData.Int(oDr, "IDOC_ID"))
                    : oData.Table("SELECT * FROM DOC_INFO WHERE FILE_ID = @p0", iFileId).Rows[0];
                if (iFileId <= 0) iFileId = Convert.ToInt32(oDoc["FILE_ID"]);
                DataRow oFile = oData.Table("SELECT * FROM FILE_INDEX WHERE FILE_ID = @p0", iFileId).Rows[0];
                // Only the presence of a check-out is checked here. Who holds it is checked by
                // ValidateCheckIN.
                if (Convert.ToString(oFile["COUT_BY"]).Length == 0) throw new Exception("The file is not checked out.");
                int iNewFileId = GwData.Int(oDr, "NEW_FILE_ID");
                // An uploaded file is registered only when the row has no NEW_FILE_ID of its own.
                if (iNewFileId <= 0 && GwData.Text(oDr, "TEMP_FILE_URL").Length > 0)
                {
                    // the module uploads the file itself and gives its vault address: it is recorded as the new file
                    string sErr = string.Empty, sName = GwData.Text(oDr, "ORIGINAL_F_NAME");
                    // When no name is given, the checked-out file's name is reused. Its DOC_TYPE
                    // is reused below, so the new file matches the old one.
                    if (sName.Length == 0) sName = Convert.ToString(oFile["ORIGINAL_F_NAME"]);
                    // ManageFile fills iNewFileId through its ref parameter. A failure turns its
                    // error text into the row's exception.
                    if (ManageFile(ref iNewFileId, sName, GwData.Text(oDr, "TEMP_FILE_URL"), GwData.Text(oDr, "SOURCE_LOCATION"), 0, ref sErr, sName,
                        (NucleusEnumerators.Document.DocumentType)GwData.Int(oFile, "DOC_TYPE"), GwData.Int(oDr, "IS_ENCRYPTED")) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                        throw new Exception(sErr);
                    Set(oDr, "NEW_FILE_ID", iNewFileId);
                }
                // There are three outcomes. A different new file on a document with status 1–3
                // becomes a new revision. A different new file otherwise becomes the next version
                // of the same revision. The same file or no file leaves the document unchanged.
                if (iNewFileId > 0 && iNewFileId != iFileId && RevisionRequired(oDoc))
                {
                    // a checked-out issued or released document comes back as its next revision, numbered by the revision series
                    int iIndex = GwData.Int(oDoc, "REV_NO_INDEX") + 1;
                    object oValue = oData.Scalar("SELECT EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID = @p0 AND INTERNAL_REV_NO = @p1", GwData.Int(oDoc, "REV_SERIES_ID"), iIndex);
                    AddRevision(Convert.ToInt32(oDoc["IDOC_ID"]), new Dictionary<string, object> { { "FILE_ID", iNewFileId }, { "REV_NO_INDEX", iIndex },
                        { "REV_NO_VALUE", oValue ?? iIndex.ToString() }, { "LAST_EDITED_BY", oTools.LoginName }, { "LAST_EDITED_ON", DateTime.Now } });
                }
                else if (iNewFileId > 0 && iNewFileId != iFileId)
                {
                    // A null version counts as none, so the check-in makes version 1; version 3
                    // becomes 4. File and version go to DOC_INFO, to the current revision row and
                    // to DOC_INFO_VER.
                    int iVersion = oDoc["VERSION_NO"] == DBNull.Value ? 1 : Convert.ToInt32(oDoc["VERSION_NO"]) + 1;
                    Dictionary<string, object> d = new Dictionary<string, object> { { "FILE_ID", iNewFileId }, { "VERSION_NO", iVersion },
                        { "LAST_EDITED_BY", oTools.LoginName }, { "LAST_EDITED_ON", DateTime.Now } };
                    oData.Update("DOC_INFO", d, "IDOC_ID", oDoc["IDOC_ID"]);
                    oData.Update("DOC_INFO_REV", d, "IDOC_ID", oDoc["IDOC_ID"], "INT_REV_NO", oDoc["INT_REV_NO"]);
                    AddVersion(Convert.ToInt32(oDoc["IDOC_ID"]), oDoc["INT_REV_NO"], iVersion, iNewFileId);
                }
                // The new file gets the check-in comment and source location. A kept check-out is
                // copied onto the new file because it is now the document's file. The old file's
                // check-out is always cleared in this branch.
                if (iNewFileId > 0 && iNewFileId != iFileId)
                {
                    oData.Update("FILE_INDEX", new Dictionary<string, object> { { "CIN_COMMENT", GwData.Value(oDr, "COMMENTS") }, { "CIN_PATH", GwData.Value(oDr, "SOURCE_LOCATION") },
                        { "SOURCE_LOCATION", GwData.Value(oDr, "SOURCE_LOCATION") } }, "FILE_ID", iNewFileId);
                    if (bKeepCheckedOut)
                        oData.Update("FILE_INDEX", new Dictionary<string, object> { { "COUT_BY", oFile["COUT_BY"] }, { "COUT_ON", oFile["COUT_ON"] },
                            { "COUT_PATH", oFile["COUT_PATH"] }, { "COUT_MCID", oFile["COUT_MCID"] }, { "IS_CHECKEDOUT", 1 } }, "FILE_ID", iNewFileId);
                    ClearCheckOut(iFileId);
                }
                else if (!bKeepCheckedOut) ClearCheckOut(iFileId);
                // The check-in comment is written to the old file in every case, including when a
                // new file replaced it.
                oData.Update("FILE_INDEX", new Dictionary<string, object> { { "CIN_COMMENT", GwData.Value(oDr, "COMMENTS") } }, "FILE_ID", iFileId);
            });
        }

        private void ClearCheckOut(int iFileId)
        {
            // All check-out fields of the file are cleared. IS_CHECKEDOUT is reset below only when
            // FILE_INDEX has that column, as oData.Columns reports it.
            oData.Exec("UPDATE FILE_INDEX SET COUT_BY = NULL, COUT_ON = NULL, COUT_PATH = NULL, COUT_MCID = NULL, COUT_COMMENT = NULL WHERE FILE_ID = @p0", iFileId);
            if (oData.Columns("FILE_INDEX").ContainsKey("IS_CHECKEDOUT")) oData.Exec("UPDATE FILE_INDEX SET IS_CHECKEDOUT = 0 WHERE FILE_ID = @p0", iFileId);
        }

        public NucleusEnumerators.ReturnCode_Nucleus UndoCheckOut(ref DataSet roDs, ref string rsErr)
        {
            return EachRow(ref roDs, "UndoCheckOut", ref rsErr, oDr =>
            {
                int iFileId = GwData.Int(oDr, "FILE_ID");
                // The file is cleared without checking who checked it out.
                if (iFileId <= 0) iFileId = Convert.ToInt32(Doc(GwData.Int(oDr, "IDOC_ID"))["FILE_ID"]);
                ClearCheckOut(iFileId);
            });
        }

        public NucleusEnumerators.ReturnCode_Nucleus ValidateCheckOut(ref DataSet roDs, out string rsErr)
        {
            // An out parameter cannot be used inside a lambda, so the error is gathered in a local
            // and copied to rsErr once every row has run.
            string sErr = string.Empty;
            NucleusEnumerators.ReturnCode_Nucleus eRet = EachRow(ref roDs, "ValidateCheckOut", ref sErr, oDr =>
            {
                int iDocId = GwData.Int(oDr, "IDOC_ID");
                // Without an IDOC_ID, the document is found by its file. COALESCE gives 0 when no
                // document has that file.
                if (iDocId <= 0) iDocId = Convert.ToInt32(oData.Scalar("SELECT COALESCE(MIN(IDOC_ID), 0) FROM DOC_INFO WHERE FILE_ID = @p0", GwData.Int(oDr, "FILE_ID")));
                DataRow oDoc = Doc(iDocId);
                object oBy = oData.Scalar("SELECT COUT_BY FROM FILE_INDEX WHERE FILE_ID = @p0", oDoc["FILE_ID"]);
                // Check-out is refused when the file is already out to anyone, or when the
                // document has status 4.
                if (oBy != null && oBy != DBNull.Value && Convert.ToString(oBy).Length > 0) throw new Exception("The file is already checked out by " + oBy + ".");
                if (Convert.ToString(oDoc["DOC_STATUS"]) == "4") throw new Exception("The document is obsolete.");
            });
            rsErr = sErr;
            return eRet;
        }

        public NucleusEnumerators.ReturnCode_Nucleus ValidateCheckIN(ref DataSet roDs, ref string rsErr)
        {
            return EachRow(ref roDs, "ValidateCheckIN", ref rsErr, oDr =>
            {
                int iFileId = GwData.Int(oDr, "FILE_ID");
                if (iFileId <= 0) iFileId = Convert.ToInt32(Doc(GwData.Int(oDr, "IDOC_ID"))["FILE_ID"]);
                object oBy = oData.Scalar("SELECT COUT_BY FROM FILE_INDEX WHERE FILE_ID = @p0", iFileId);
                // The file must be checked out, and by the current login; the name comparison
                // ignores case.
                if (oBy == null || oBy == DBNull.Value || Convert.ToString(oBy).Length == 0) throw new Exception("The file is not checked out.");
                if (!string.Equals(Convert.ToString(oBy), oTools.LoginName, StringComparison.OrdinalIgnoreCase)) throw new Exception("The file is checked out by " + oBy + ".");
            });
        }

        // Tables[0]: the document as it stands, with whether a check-out needs a new revision (REVISION_REQUIRED, USER_REVISION_REQUIRED), as its callers read it; Tables[1]: the same flags by IDOC_ID, as the callers of the list form read them.
        public NucleusEnumerators.ReturnCode_Nucleus CheckoutPrerequisites(int iDocId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // The row Doc returns is not used; the returned data come from the Fill below.
                Doc(iDocId);
                // Two statements in one batch give two tables. The LEFT JOIN keeps a document
                // without a file, leaving its file columns null. USER_REVISION_REQUIRED is 1 only
                // when status is 1–3 and a user revision series is set.
                roDs = oData.Fill("SELECT DI.*, FI.ORIGINAL_F_NAME, FI.COUT_BY, FI.COUT_PATH, CASE WHEN DI.DOC_STATUS IN (1, 2, 3) THEN 1 ELSE 0 END AS REVISION_REQUIRED," +
                    " CASE WHEN DI.USER_REV_SERIES_ID IS NOT NULL AND DI.DOC_STATUS IN (1, 2, 3) THEN 1 ELSE 0 END AS USER_REVISION_REQUIRED FROM DOC_INFO DI LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = @p0;" +
                    " SELECT DI.IDOC_ID, CASE WHEN DI.DOC_STATUS IN (1, 2, 3) THEN 1 ELSE 0 END AS REVISION_REQUIRED, CASE WHEN DI.USER_REV_SERIES_ID IS NOT NULL AND DI.DOC_STATUS IN (1, 2, 3) THEN 1 ELSE 0 END AS USER_REVISION_REQUIRED FROM DOC_INFO DI WHERE DI.IDOC_ID = @p0", iDocId);
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "CheckoutPrerequisites", ref rsErr); }
        }

        public NucleusEnumerators.ReturnCode_Nucleus CheckoutPrerequisites(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataSet oOut = new DataSet();
                // Each INPUT_MAIN row is looked up through the single-document overload.
                foreach (DataRow oDr in Main(roDs).Rows)
                {
                    DataSet oOne = null;
                    // The first failing document ends the call with Failure. rsErr holds its error
                    // and the rows gathered so far are dropped.
                    if (CheckoutPrerequisites(GwData.Int(oDr, "IDOC_ID"), ref oOne, ref rsErr) != NucleusEnumerators.ReturnCode_Nucleus.Success) return NucleusEnumerators.ReturnCode_Nucleus.Failure;
                    // The first result is taken whole, so later rows are imported into tables that
                    // already have its columns.
                    if (oOut.Tables.Count == 0) { oOut = oOne; continue; }
                    // rows imported: Merge under Mono adds a second set of the same columns
                    for (int i = 0; i < 2; i++) foreach (DataRow oRow in oOne.Tables[i].Rows) oOut.Tables[i].ImportRow(oRow);
                }
                roDs = oOut;
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "CheckoutPrerequisites", ref rsErr); }
        }

        // Deletes the document with its revisions, versions, links and associations (FILE_INDEX rows stay for the vault). With INT_REV_NO given and
        // other revisions left, only that revision goes with its versions; the current one's going takes the document back to the one before.
        public NucleusEnumerators.ReturnCode_Nucleus DeleteDocument(ref DataSet roDs, ref string rsErr)
        {
            return EachRow(ref roDs, "DeleteDocument", ref rsErr, oDr =>
            {
                int iDocId = GwData.Int(oDr, "IDOC_ID");
                DataRow oDoc = Doc(iDocId);
                // IntOrNull gives DBNull when no revision is named. The other revisions are read
                // newest first, so Rows[0] is the one before the highest remaining.
                object oRev = GwData.IntOrNull(oDr, "INT_REV_NO");
                DataTable oOthers = oRev == DBNull.Value ? null : oData.Table("SELECT * FROM DOC_INFO_REV WHERE IDOC_ID = @p0 AND INT_REV_NO <> @p1 ORDER BY INT_REV_NO DESC", iDocId, oRev);
                // A single revision is removed only when other revisions remain. Naming the last
                // revision deletes the whole document.
                if (oOthers != null && oOthers.Rows.Count > 0)
                {
                    // When the current revision goes, DOC_INFO takes every column of the newest
                    // other revision. Example: revisions 0, 1, 2 with 2 current; deleting 2 gives
                    // DOC_INFO revision 1's values, while deleting 1 leaves DOC_INFO as it is.
                    if (Convert.ToInt32(oDoc["INT_REV_NO"]) == (int)oRev)
                    {
                        Dictionary<string, object> d = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        foreach (DataColumn oCol in oOthers.Columns) d[oCol.ColumnName] = oOthers.Rows[0][oCol];
                        oData.Update("DOC_INFO", d, "IDOC_ID", iDocId);
                    }
                    // Versions are removed before their revision row. The return ends only this
                    // row's work.
                    oData.Exec("DELETE FROM DOC_INFO_VER WHERE IDOC_ID = @p0 AND INT_REV_NO = @p1", iDocId, oRev);
                    oData.Exec("DELETE FROM DOC_INFO_REV WHERE IDOC_ID = @p0 AND INT_REV_NO = @p1", iDocId, oRev);
                    return;
                }
                // An association is removed when it belongs to the document (DOC_ID_ASSO) or links
                // to it as object type 0; @p0 is reused for both tests.
                oData.Exec("DELETE FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO = @p0 OR (LINK_OBJECT_ID = @p0 AND LINK_OBJECT_TYPE = 0)", iDocId);
                // References are removed in both directions: those the document makes and those
                // made to it.
                oData.Exec("DELETE FROM DOC_REF_DOC WHERE IDOC_ID = @p0 OR REF_IDOC_ID = @p0", iDocId);
                oData.Exec("DELETE FROM WBS_OBJECTS WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = 0", iDocId);
                oData.Exec("DELETE FROM DOC_CORRESPONDENCE WHERE IDOC_ID = @p0", iDocId);
                // Child rows are deleted before the DOC_INFO row itself.
                oData.Exec("DELETE FROM DOC_INFO_VER WHERE IDOC_ID = @p0", iDocId);
                oData.Exec("DELETE FROM DOC_INFO_REV WHERE IDOC_ID = @p0", iDocId);
                oData.Exec("DELETE FROM DOC_INFO WHERE IDOC_ID = @p0", iDocId);
            });
        }

        public NucleusEnumerators.ReturnCode_Nucleus ValidateObsolete(ref DataSet roDs, ref string rsErr)
        {
            return EachRow(ref roDs, "ValidateObsolete", ref rsErr, oDr =>
            {
                DataRow oDoc = Doc(GwData.Int(oDr, "IDOC_ID"));
                // A document that is already obsolete, or whose file is checked out, cannot be
                // made obsolete.
                if (Convert.ToString(oDoc["DOC_STATUS"]) == "4") throw new Exception("The document is already obsolete.");
                object oBy = oData.Scalar("SELECT COUT_BY FROM FILE_INDEX WHERE FILE_ID = @p0", oDoc["FILE_ID"]);
                if (oBy != null && oBy != DBNull.Value && Convert.ToString(oBy).Length > 0) throw new Exception("The file is checked out by " + oBy + ".");
            });
        }

        public NucleusEnumerators.ReturnCode_Nucleus ObsoleteDocument(ref DataSet roDs, ref string rsErr)
        {
            return EachRow(ref roDs, "ObsoleteDocument", ref rsErr, oDr =>
            {
                int iDocId = GwData.Int(oDr, "IDOC_ID");
                DataRow oDoc = Doc(iDocId);
                // STATUS_ON_OBSOLETE keeps the status the document had before, which Revoke
                // restores.
                Dictionary<string, object> d = new Dictionary<string, object> { { "STATUS_ON_OBSOLETE", oDoc["DOC_STATUS"] }, { "DOC_STATUS", (int)NucleusEnumerators.DocumentStatus.Obsolete },
                    { "OBSOLETE_BY", oTools.LoginName }, { "OBSOLETE_ON", DateTime.Now }, { "OBSOLETE_COMMENTS", GwData.Value(oDr, "OBSOLETE_COMMENTS") } };
                oData.Update("DOC_INFO", d, "IDOC_ID", iDocId);
                // Only the current revision's row is marked obsolete; older revisions keep their
                // status.
                oData.Update("DOC_INFO_REV", new Dictionary<string, object> { { "DOC_STATUS", (int)NucleusEnumerators.DocumentStatus.Obsolete } }, "IDOC_ID", iDocId, "INT_REV_NO", oDoc["INT_REV_NO"]);
            });
        }

        public NucleusEnumerators.ReturnCode_Nucleus ValidateRevoke(ref DataSet roDs, ref string rsErr)
        {
            return EachRow(ref roDs, "ValidateRevoke", ref rsErr, oDr =>
            {
                // Only a document with status 4 can be revoked.
                if (Convert.ToString(Doc(GwData.Int(oDr, "IDOC_ID"))["DOC_STATUS"]) != "4") throw new Exception("The document is not obsolete.");
            });
        }

        // Takes an obsolete document back to the status it had before.
        public NucleusEnumerators.ReturnCode_Nucleus Revoke(ref DataSet roDs, ref string rsErr)
        {
            return EachRow(ref roDs, "Revoke", ref rsErr, oDr =>
            {
                int iDocId = GwData.Int(oDr, "IDOC_ID");
                DataRow oDoc = Doc(iDocId);
                // The status saved by ObsoleteDocument is restored. It falls back to 0 when the
                // column is missing or null.
                object oStatus = oDoc.Table.Columns.Contains("STATUS_ON_OBSOLETE") && oDoc["STATUS_ON_OBSOLETE"] != DBNull.Value ? oDoc["STATUS_ON_OBSOLETE"] : (object)0;
                oData.Update("DOC_INFO", new Dictionary<string, object> { { "DOC_STATUS", oStatus }, { "REVOKED_BY", oTools.LoginName }, { "REVOKED_ON", DateTime.Now },
                    { "REVOKE_COMMENTS", GwData.Value(oDr, "REVOKE_COMMENTS") } }, "IDOC_ID", iDocId);
                oData.Update("DOC_INFO_REV", new Dictionary<string, object> { { "DOC_STATUS", oStatus } }, "IDOC_ID", iDocId, "INT_REV_NO", oDoc["INT_REV_NO"]);
            });
        }

        // Releases the documents: DOC_STATUS 3 with the releasing user and date. When some fail, Tables[1] lists the outcome per document (the caller reads its rows as failures).
        public NucleusEnumerators.ReturnCode_Nucleus ReleaseDocs(ref DataSet roDs, ref string rsErr)
        {
            NucleusEnumerators.ReturnCode_Nucleus eRet = EachRow(ref roDs, "ReleaseDocs", ref rsErr, oDr =>
            {
                int iDocId = GwData.Int(oDr, "IDOC_ID");
                DataRow oDoc = Doc(iDocId);
                // Released status, user and date go to DOC_INFO and to the current revision row
                // alike.
                Dictionary<string, object> d = new Dictionary<string, object> { { "DOC_STATUS", (int)NucleusEnumerators.DocumentStatus.Released }, { "RELEASED_BY", oTools.LoginName }, { "RELEASED_ON", DateTime.Now } };
                oData.Update("DOC_INFO", d, "IDOC_ID", iDocId);
                oData.Update("DOC_INFO_REV", d, "IDOC_ID", iDocId, "INT_REV_NO", oDoc["INT_REV_NO"]);
            });
            // The result table is added only when some row did not succeed.
            if (eRet != NucleusEnumerators.ReturnCode_Nucleus.Success) AddResultTable(roDs);
            return eRet;
        }

        // The outcome per input row as Tables[1] (the callers read it after INPUT_MAIN).
        private static void AddResultTable(DataSet oDs)
        {
            // Nothing is added to a null or empty DataSet, or one that already has RESULT, so
            // calling again never adds a second copy.
            if (oDs == null || oDs.Tables.Count == 0 || oDs.Tables.Contains("RESULT")) return;
            // Copy takes schema and rows, so the table reflects the input rows as they stand after
            // the row work, including values written by Set.
            DataTable oRes = Main(oDs).Copy();
            oRes.TableName = "RESULT";
            oDs.Tables.Add(oRes);
            // RESULT is moved to index 1 by removing every other table after index 0 and adding
            // them again behind it. Example: [INPUT_MAIN, A, B, RESULT] becomes [INPUT_MAIN,
            // RESULT, A, B].
            if (oDs.Tables.IndexOf(oRes) != 1)
            {
                List<DataTable> lOthers = new List<DataTable>();
                for (int i = 1; i < oDs.Tables.Count; i++) if (oDs.Tables[i] != oRes) lOthers.Add(oDs.Tables[i]);
                foreach (DataTable oDt in lOthers) oDs.Tables.Remove(oDt);
                foreach (DataTable oDt in lOthers) oDs.Tables.Add(oDt);
            }
        }

        // DOC_REF_DOC: the INPUT_MAIN document refers to each INPUT_LINK_DOC_DETAILS document (IDOC_ID) of its PROCESS_ID.
        public NucleusEnumerators.ReturnCode_Nucleus LinkDocument(ref DataSet roDs, ref string rsErr)
        {
            DataSet oDs = roDs;
            NucleusEnumerators.ReturnCode_Nucleus eRet = EachRow(ref roDs, "LinkDocument", ref rsErr, oDr =>
            {
                // Without a detail table the row links nothing and still succeeds.
                if (!oDs.Tables.Contains("INPUT_LINK_DOC_DETAILS")) return;
                foreach (DataRow oL in oDs.Tables["INPUT_LINK_DOC_DETAILS"].Rows)
                {
                    if (GwData.Int(oL, "PROCESS_ID") != GwData.Int(oDr, "PROCESS_ID")) continue;
                    int iDocId = GwData.Int(oDr, "IDOC_ID");
                    int iRefId = GwData.Int(oL, "IDOC_ID");
                    // Detail rows without a referenced document id are skipped.
                    if (iRefId <= 0) continue;
                    DataRow oDoc = Doc(iDocId), oRef = Doc(iRefId);
                    // The pair's old link is deleted before the insert, so linking the same pair
                    // again replaces it instead of duplicating it.
                    oData.Exec("DELETE FROM DOC_REF_DOC WHERE IDOC_ID = @p0 AND REF_IDOC_ID = @p1", iDocId, iRefId);
                    // The link records the document's current revision, the referenced revision
                    // (the given REF_INT_REV_NO, or else the referenced document's current one)
                    // and the referenced document's current file.
                    oData.Insert("DOC_REF_DOC", new Dictionary<string, object> { { "IDOC_ID", iDocId }, { "DOC_INT_REV_NO", oDoc["INT_REV_NO"] },
                        { "REF_IDOC_ID", iRefId }, { "REF_INT_REV_NO", GwData.Text(oL, "REF_INT_REV_NO").Length > 0 ? GwData.Value(oL, "REF_INT_REV_NO") : oRef["INT_REV_NO"] },
                        { "REF_FILE_ID", oRef["FILE_ID"] } });
                }
            });
            AddResultTable(roDs);
            return eRet;
        }

        public NucleusEnumerators.ReturnCode_Nucleus DeLinkDocument(ref DataSet roDs, ref string rsErr)
        {
            NucleusEnumerators.ReturnCode_Nucleus eRet = EachRow(ref roDs, "DeLinkDocument", ref rsErr, oDr =>
                oData.Exec("DELETE FROM DOC_REF_DOC WHERE IDOC_ID = @p0 AND REF_IDOC_ID = @p1", GwData.Int(oDr, "IDOC_ID"), GwData.Int(oDr, "REF_IDOC_ID")));
            AddResultTable(roDs);
            return eRet;
        }

        // DOC_CORRESPONDENCE: the reply (REPLY_CORR_ID) answers PARENT_CORR_ID.
        public NucleusEnumerators.ReturnCode_Nucleus LinkCorrespondence(ref DataSet roDs, ref string rsErr)
        {
            return EachRow(ref roDs, "LinkCorrespondence", ref rsErr, oDr =>
            {
                // The reply points to its parent, and the parent is marked as replied with
                // REPLY_STATUS 1.
                oData.Update("DOC_CORRESPONDENCE", new Dictionary<string, object> { { "PARENT_CORR_ID", GwData.Value(oDr, "PARENT_CORR_ID") } }, "CORR_ID", GwData.Int(oDr, "REPLY_CORR_ID"));
                oData.Update("DOC_CORRESPONDENCE", new Dictionary<string, object> { { "REPLY_STATUS", 1 } }, "CORR_ID", GwData.Int(oDr, "PARENT_CORR_ID"));
            });
        }

        public NucleusEnumerators.ReturnCode_Nucleus DeLinkCorrespondence(ref DataSet roDs, ref string rsErr)
        {
            NucleusEnumerators.ReturnCode_Nucleus eRet = EachRow(ref roDs, "DeLinkCorrespondence", ref rsErr, oDr =>
                oData.Update("DOC_CORRESPONDENCE", new Dictionary<string, object> { { "PARENT_CORR_ID", null } }, "CORR_ID", GwData.Int(oDr, "CORR_ID")));
            AddResultTable(roDs);
            return eRet;
        }

        public NucleusEnumerators.ReturnCode_Nucleus GetCorrespondenceHierarchy(int iCorrId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // The recursive query starts at the given correspondence (LVL 0) and climbs one
                // parent per level. It stops after 100 levels, so a loop of parents cannot run
                // forever. Results run from the given item up towards its root.
                roDs = oData.Fill("WITH RECURSIVE H AS (SELECT DC.*, 0 AS LVL FROM DOC_CORRESPONDENCE DC WHERE DC.CORR_ID = @p0" +
                    " UNION ALL SELECT P.*, H.LVL + 1 FROM DOC_CORRESPONDENCE P JOIN H ON P.CORR_ID = H.PARENT_CORR_ID WHERE H.LVL < 100) SELECT * FROM H ORDER BY LVL", iCorrId);
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetCorrespondenceHierarchy", ref rsErr); }
        }

        // Links a correspondence to a task (WBS_OBJECTS) or project (ORDER_DOCUMENTS). Returns 1, or -1 with the error.
        public int Link_Task_Project_Correspondence(int iCorrId, int iGroupCorrId, int iDocId, int iObjectId, int iObjectType, string sSubject, string sLoginName, ref string rsErr)
        {
            try
            {
                // Object type 2 links the document to an order. Every other type links it to a
                // task as object type 0 with link type 0.
                if (iObjectType == 2)
                    oData.Insert("ORDER_DOCUMENTS", new Dictionary<string, object> { { "ORDER_ID", iObjectId }, { "IDOC_ID", iDocId } });
                else
                    oData.Insert("WBS_OBJECTS", new Dictionary<string, object> { { "TASK_ID", iObjectId }, { "OBJECT_ID", iDocId }, { "OBJECT_TYPE", 0 }, { "LINK_TYPE", 0 } });
                return 1;
            }
            catch (Exception ex) { Fail(ex, "Link_Task_Project_Correspondence", ref rsErr); return -1; }
        }

        // The operation log (OPERATION_LOG): one row per operation done on a document.
        public NucleusEnumerators.ReturnCode_Nucleus LogOperation(ref DataSet roDs, ref string rsErr)
        {
            return EachRow(ref roDs, "LogOperation", ref rsErr, oDr =>
            {
                int iDocId = GwData.Int(oDr, "IDOC_ID");
                // Without an IDOC_ID, the document is found by its file; ?? 0 covers a file that
                // no document has.
                if (iDocId <= 0) iDocId = Convert.ToInt32(oData.Scalar("SELECT IDOC_ID FROM DOC_INFO WHERE FILE_ID = @p0", GwData.Int(oDr, "FILE_ID")) ?? 0);
                // LOGGED_ON comes from the database's now(), while MACHINE_NAME is the machine
                // this code runs on. Revision and version are stored as null when the row does not
                // give them.
                oData.Exec("INSERT INTO OPERATION_LOG (OPERATION, OBJECT_TYPE, OBJECT_ID, REVISION_NO, VERSION_NO, REMARKS, LOGIN_NAME, MACHINE_NAME, LOGGED_ON) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, now())",
                    GwData.Text(oDr, "OPERATION_TYPE"), Enumerators.Objects.Document.ToString(), iDocId, GwData.IntOrNull(oDr, "INT_REV_NO"), GwData.IntOrNull(oDr, "VERSION_NO"),
                    GwData.Value(oDr, "DESCRIPTION"), oTools.LoginName, Environment.MachineName);
            });
        }

        // Copy-out: for each file (FILE_ID, or the document's file) its vault file (FILE_URL), name, document, and whether the user may copy it (CAN_COPY) or view it (CAN_VIEW).
        public NucleusEnumerators.ReturnCode_Nucleus CopyDocument(ref DataSet roDs, ref string rsErr)
        {
            NucleusEnumerators.ReturnCode_Nucleus eRet = EachRow(ref roDs, "CopyDocument", ref rsErr, oDr =>
            {
                int iFileId = GwData.Int(oDr, "FILE_ID");
                if (iFileId <= 0) iFileId = Convert.ToInt32(Doc(GwData.Int(oDr, "IDOC_ID"))["FILE_ID"]);
                // The owning document is looked up in turn: a document whose current file this is,
                // then a document with a version using it, then an association's link object.
                DataTable oFile = oData.Table("SELECT FI.ORIGINAL_F_NAME, FI.VAULT_PATH, COALESCE((SELECT MIN(IDOC_ID) FROM DOC_INFO WHERE FILE_ID = FI.FILE_ID), (SELECT MIN(IDOC_ID) FROM DOC_INFO_VER WHERE FILE_ID = FI.FILE_ID)," +
                    " (SELECT MIN(LINK_OBJECT_ID) FROM DOC_INFO_ASSO WHERE FILE_ID = FI.FILE_ID)) AS IDOC_ID FROM FILE_INDEX FI WHERE FI.FILE_ID = @p0", iFileId);
                if (oFile.Rows.Count == 0) throw new Exception("File " + iFileId + " does not exist.");
                // A file found under no document gives IDOC_ID 0 for the security checks.
                int iDocId = oFile.Rows[0]["IDOC_ID"] == DBNull.Value ? 0 : Convert.ToInt32(oFile.Rows[0]["IDOC_ID"]);
                Tools oTl = oTools;
                string sMsg = string.Empty;
                // CSecurity takes Tools by ref, so a local copy of oTools is passed.
                WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTl);
                bool bCopy = oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, iDocId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.COPY_OUT, ref sMsg);
                // Copy-out rights imply viewing, so read access is checked only when copy is
                // denied. sMsg then holds the message of the last check made.
                bool bView = bCopy || oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, iDocId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Read, ref sMsg);
                if (!bView) throw new Exception(sMsg);
                Set(oDr, "FILE_ID", iFileId);
                Set(oDr, "IDOC_ID", iDocId);
                Set(oDr, "ORIGINAL_F_NAME", oFile.Rows[0]["ORIGINAL_F_NAME"]);
                Set(oDr, "FILE_URL", oFile.Rows[0]["VAULT_PATH"]);
                Set(oDr, "CAN_COPY", bCopy ? 1 : 0);
                // CAN_VIEW is always 1 here, because a user who may not view has already thrown.
                Set(oDr, "CAN_VIEW", 1);
            });
            AddResultTable(roDs);
            return eRet;
        }

        // The new file of the document replaces its current one (same revision and version); the file of an association (a specter) is replaced in its association.
        public NucleusEnumerators.ReturnCode_Nucleus Replace(ref DataSet roDs, ref string rsErr)
        {
            NucleusEnumerators.ReturnCode_Nucleus eRet = EachRow(ref roDs, "Replace", ref rsErr, oDr =>
            {
                int iNew = GwData.Int(oDr, "NEW_FILE_ID");
                DataTable oDocs = GwData.Int(oDr, "IDOC_ID") > 0 ? Doc(GwData.Int(oDr, "IDOC_ID")).Table : oData.Table("SELECT * FROM DOC_INFO WHERE FILE_ID = @p0", GwData.Int(oDr, "FILE_ID"));
                // a file of no document is an association's (a specter's)
                DataTable oAssos = oDocs.Rows.Count > 0 ? null : oData.Table("SELECT DOC_ID_ASSO FROM DOC_INFO_ASSO WHERE FILE_ID = @p0", GwData.Int(oDr, "FILE_ID"));
                bool bAsso = oAssos != null && oAssos.Rows.Count > 0;
                // the file uploaded for the replace (TEMP_FILE_URL) gets its FILE_INDEX row here, as a new version of the document
                if (iNew <= 0 && GwData.Text(oDr, "TEMP_FILE_URL").Length > 0)
                {
                    string sErr = string.Empty;
                    // A file that belongs to an association is registered as ATTACHMENT, any other
                    // as DOCUMENT.
                    if (ManageFile(ref iNew, GwData.Text(oDr, "ORIGINAL_F_NAME"), GwData.Text(oDr, "TEMP_FILE_URL"), GwData.Text(oDr, "SOURCE_LOCATION"), 0, ref sErr, GwData.Text(oDr, "ORIGINAL_F_NAME"),
                        bAsso ? NucleusEnumerators.Document.DocumentType.ATTACHMENT : NucleusEnumerators.Document.DocumentType.DOCUMENT, GwData.Int(oDr, "IS_ENCRYPTED")) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                        throw new Exception(sErr);
                    Set(oDr, "NEW_FILE_ID", iNew);
                }
                if (iNew <= 0) throw new Exception("No new file to replace with.");
                if (bAsso)
                {
                    // Every association that uses the old file gets the new one, and the document
                    // tables are left alone.
                    foreach (DataRow oAsso in oAssos.Rows) ReplaceAssoFile(Convert.ToInt32(oAsso["DOC_ID_ASSO"]), iNew);
                    return;
                }
                DataRow oDoc = oDocs.Rows[0];
                Dictionary<string, object> d = new Dictionary<string, object> { { "FILE_ID", iNew }, { "FILE_COMPOSITION", GwData.Value(oDr, "FILE_COMPOSITION") },
                    { "LAST_EDITED_BY", oTools.LoginName }, { "LAST_EDITED_ON", DateTime.Now } };
                // FILE_COMPOSITION is written only when given, so an empty value never clears the
                // stored one.
                if (GwData.Text(oDr, "FILE_COMPOSITION").Length == 0) d.Remove("FILE_COMPOSITION");
                // Only an uploaded file raises the version (null counts as none, 3 becomes 4) and
                // gets a DOC_INFO_VER row. A replace by NEW_FILE_ID keeps the current version.
                if (GwData.Text(oDr, "TEMP_FILE_URL").Length > 0) d["VERSION_NO"] = oDoc["VERSION_NO"] == DBNull.Value ? 1 : Convert.ToInt32(oDoc["VERSION_NO"]) + 1;
                oData.Update("DOC_INFO", d, "IDOC_ID", oDoc["IDOC_ID"]);
                oData.Update("DOC_INFO_REV", d, "IDOC_ID", oDoc["IDOC_ID"], "INT_REV_NO", oDoc["INT_REV_NO"]);
                if (d.ContainsKey("VERSION_NO")) AddVersion(Convert.ToInt32(oDoc["IDOC_ID"]), oDoc["INT_REV_NO"], Convert.ToInt32(d["VERSION_NO"]), iNew);
                oData.Update("FILE_INDEX", new Dictionary<string, object> { { "SOURCE_LOCATION", GwData.Value(oDr, "SOURCE_LOCATION") }, { "CIN_COMMENT", GwData.Value(oDr, "COMMENTS") } }, "FILE_ID", iNew);
            });
            AddResultTable(roDs);
            return eRet;
        }

        // Takes the document back to the file of an earlier version (REVISION_NO, VERSION_NO; DOC_INFO_VER keeps the files of the versions) as its next version.
        public NucleusEnumerators.ReturnCode_Nucleus RollBackVersion(ref DataSet roDs, ref string rsErr)
        {
            NucleusEnumerators.ReturnCode_Nucleus eRet = EachRow(ref roDs, "RollBackVersion", ref rsErr, oDr =>
            {
                DataRow oDoc = Doc(GwData.Int(oDr, "IDOC_ID"));
                int iFileId = GwData.Int(oDr, "FILE_ID");
                // Without a FILE_ID, the file comes from DOC_INFO_VER for the given REVISION_NO
                // and VERSION_NO. MAX picks one file if several match, and COALESCE gives 0 when
                // none does.
                if (iFileId <= 0) iFileId = Convert.ToInt32(oData.Scalar("SELECT COALESCE(MAX(FILE_ID), 0) FROM DOC_INFO_VER WHERE IDOC_ID = @p0 AND INT_REV_NO = @p1 AND VERSION_NO = @p2",
                    oDoc["IDOC_ID"], GwData.Int(oDr, "REVISION_NO"), GwData.Int(oDr, "VERSION_NO")));
                if (iFileId <= 0) throw new Exception("No file of the version to roll back to.");
                // The rollback is recorded as a new version rather than rewriting history: current
                // version 3 becomes 4, pointing at the earlier file.
                int iVersion = Convert.ToInt32(oDoc["VERSION_NO"]) + 1;
                Dictionary<string, object> d = new Dictionary<string, object> { { "FILE_ID", iFileId }, { "VERSION_NO", iVersion } };
                oData.Update("DOC_INFO", d, "IDOC_ID", oDoc["IDOC_ID"]);
                oData.Update("DOC_INFO_REV", d, "IDOC_ID", oDoc["IDOC_ID"], "INT_REV_NO", oDoc["INT_REV_NO"]);
                AddVersion(Convert.ToInt32(oDoc["IDOC_ID"]), oDoc["INT_REV_NO"], iVersion, iFileId);
            });
            AddResultTable(roDs);
            return eRet;
        }
    }
}
