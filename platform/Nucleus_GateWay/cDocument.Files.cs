/*
 * File and association handling of a document. ManageFile records a vault file in FILE_INDEX and
 * is used by the methods below whenever a caller supplies a file that has no id yet. Most
 * operations walk the caller's rows through EachRow, writing DOC_INFO_ASSO, DOC_INFO_LINKS,
 * notification or replication rows and putting new ids back onto the rows. The PDF consolidation
 * merges the annotations of the comment files onto a copy of a main file and stores the copy as a
 * new file. IDs come from named counters through oData.NextID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Shared;

namespace Nucleus_GateWay
{
    public partial class cDocument
    {
        // Records a file of the vault in FILE_INDEX (a new row when iFileId is not set) and returns its id.
        public NucleusEnumerators.ReturnCode_Nucleus ManageFile(ref int iFileId, string sFileName, string sFileUrl, string sSourcePath, int iFileSize, ref string rsErr, string sOriginalName,
            NucleusEnumerators.Document.DocumentType eDocType = default(NucleusEnumerators.Document.DocumentType), int iEncrypted = 0)
        {
            try
            {
                // The original name is used only when it has an extension dot, and then without
                // its folder, e.g. "C:\in\plan.pdf" gives "plan.pdf"; otherwise sFileName is used,
                // and FILE_TYPE becomes ".PDF" with the dot.
                string sName = string.IsNullOrEmpty(sOriginalName) || !sOriginalName.Contains(".") ? sFileName : System.IO.Path.GetFileName(sOriginalName);
                Dictionary<string, object> d = new Dictionary<string, object> { { "ORIGINAL_F_NAME", sName }, { "FILE_TYPE", System.IO.Path.GetExtension(sName).ToUpperInvariant() },
                    { "VAULT_PATH", sFileUrl }, { "SOURCE_LOCATION", sSourcePath }, { "IS_ENCRYPTED", iEncrypted }, { "SERVER_ID", oTools.ServerID }, { "DOC_TYPE", (int)eDocType } };
                // When an id is given but no row was updated, the code falls through, inserts a
                // new row and replaces the caller's id with the new one.
                if (iFileId > 0 && oData.Update("FILE_INDEX", d, "FILE_ID", iFileId) > 0) return NucleusEnumerators.ReturnCode_Nucleus.Success;
                int iNew = oData.NextID("NEXT_FILE_ID");
                d["FILE_ID"] = iNew;
                oData.Insert("FILE_INDEX", d);
                iFileId = iNew;
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "ManageFile", ref rsErr); }
        }

        // Each attachment row (INPUT_DOC_ATTACHMENTS, else INPUT_MAIN) becomes a DOC_INFO_ASSO row of the main document; ASSO_ID gets its id.
        public NucleusEnumerators.ReturnCode_Nucleus AddAssoDocument(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // Attachment rows are taken from INPUT_DOC_ATTACHMENTS when it has rows, else from
                // the main table; oMain supplies the fallback document id.
                DataTable oDt = roDs.Tables.Contains("INPUT_DOC_ATTACHMENTS") && roDs.Tables["INPUT_DOC_ATTACHMENTS"].Rows.Count > 0 ? roDs.Tables["INPUT_DOC_ATTACHMENTS"] : Main(roDs);
                DataRow oMain = roDs.Tables.Contains("INPUT_MAIN") && roDs.Tables["INPUT_MAIN"].Rows.Count > 0 ? roDs.Tables["INPUT_MAIN"].Rows[0] : null;
                string sFirstErr = string.Empty;
                // Each row is handled on its own, so one bad row marks only itself; the first
                // error met becomes the method's error.
                foreach (DataRow oDr in oDt.Rows)
                {
                    try
                    {
                        // The row's file, new id and association are written inside one
                        // oData.InTransaction call, and an exception thrown inside lands in the
                        // catch below.
                        oData.InTransaction(() =>
                        {
                            // The document comes from the row's MAIN_DOC_ID, then INPUT_MAIN's
                            // MAIN_DOC_ID, then INPUT_MAIN's IDOC_ID.
                            int iDocId = GwData.Int(oDr, "MAIN_DOC_ID", GwData.Int(oMain, "MAIN_DOC_ID", GwData.Int(oMain, "IDOC_ID")));
                            DataRow oDoc = Doc(iDocId);
                            int iFileId = GwData.Int(oDr, "FILE_ID");
                            // A file is registered only when the row has no FILE_ID but names a
                            // file; with neither, the association is stored with a null FILE_ID.
                            if (iFileId <= 0 && GwData.Text(oDr, "FILE_NAME").Length > 0)
                            {
                                string sErr = string.Empty;
                                if (ManageFile(ref iFileId, GwData.Text(oDr, "FILE_NAME"), GwData.Text(oDr, "TEMP_FILE_URL"), GwData.Text(oDr, "SOURCE_LOCATION"), 0, ref sErr, GwData.Text(oDr, "FILE_NAME")) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                                    throw new Exception(sErr);
                            }
                            int iAssoId = oData.NextID("NEXT_DOC_ID_ASSO");
                            // The revision is the row's MAIN_DOC_REV_NO when given, else the
                            // document's current one; the type defaults to 1 (Comment), and
                            // ASSO_ID keeps the caller's value or else takes the new id.
                            oData.Insert("DOC_INFO_ASSO", new Dictionary<string, object> {
                                { "DOC_ID_ASSO", iAssoId }, { "LINK_OBJECT_ID", iDocId }, { "LINK_OBJECT_TYPE", (int)NucleusEnumerators.AssociationType.AssoObjType_Document },
                                { "LINK_OBJECT_INT_REV_NO", GwData.Text(oDr, "MAIN_DOC_REV_NO").Length > 0 ? GwData.Value(oDr, "MAIN_DOC_REV_NO") : oDoc["INT_REV_NO"] },
                                { "LINK_OBJECT_VER_NO", oDoc["VERSION_NO"] }, { "ASSOCIATION_TYPE", GwData.Int(oDr, "ASSO_TYPE", 1) }, { "FILE_ID", iFileId > 0 ? (object)iFileId : null },
                                { "ASSO_ID", GwData.Text(oDr, "ASSO_ID").Length > 0 ? GwData.Value(oDr, "ASSO_ID") : iAssoId }, { "ASSOC_PURPOSE", GwData.Value(oDr, "ASSO_PURPOSE") }, { "DESCRIPTION", GwData.Value(oDr, "DESCRIPTION") },
                                { "SHARE_TYPE", GwData.Value(oDr, "SHARE_TYPE") }, { "ROUTING_ID", GwData.Value(oDr, "ROUTING_ID") }, { "ROUTING_SUB_ID", GwData.Value(oDr, "ROUTING_SUB_ID") },
                                { "RUN_ID", GwData.Value(oDr, "RUN_ID") }, { "CREATED_BY", oTools.LoginName }, { "CREATED_ON", DateTime.Now } });
                            // The new ids go back onto the input row so that the caller can read
                            // them.
                            Set(oDr, "ASSO_ID", iAssoId);
                            Set(oDr, "FILE_ID", iFileId);
                        });
                        SetStatus(oDr, 1, string.Empty);
                    }
                    catch (Exception ex)
                    {
                        SetStatus(oDr, -1, ex.Message);
                        if (sFirstErr.Length == 0) sFirstErr = ex.Message;
                    }
                }
                // Rows that succeeded stay written; the failure reports only the first error, and
                // each row carries its own.
                if (sFirstErr.Length > 0) { rsErr = sFirstErr; return NucleusEnumerators.ReturnCode_Nucleus.Failure; }
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "AddAssoDocument", ref rsErr); }
        }

        /// <summary>
        /// Checks before AddAssoDocument: the document is found from the row's MAIN_DOC_ID, then
        /// INPUT_MAIN's MAIN_DOC_ID, then the row's IDOC_ID, and a DOC_STATUS of "4" is refused.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus ValidateAddAssoDocument(ref DataSet roDs, bool bCheckCheckedOut, ref string rsErr)
        {
            DataRow oMain = roDs != null && roDs.Tables.Contains("INPUT_MAIN") && roDs.Tables["INPUT_MAIN"].Rows.Count > 0 ? roDs.Tables["INPUT_MAIN"].Rows[0] : null;
            return EachRow(ref roDs, "ValidateAddAssoDocument", ref rsErr, oDr =>
            {
                DataRow oDoc = Doc(GwData.Int(oDr, "MAIN_DOC_ID", GwData.Int(oMain, "MAIN_DOC_ID", GwData.Int(oDr, "IDOC_ID"))));
                if (Convert.ToString(oDoc["DOC_STATUS"]) == "4") throw new Exception("The document is obsolete.");
                if (bCheckCheckedOut)
                {
                    object oBy = oData.Scalar("SELECT COUT_BY FROM FILE_INDEX WHERE FILE_ID = @p0", oDoc["FILE_ID"]);
                    // The row is refused only when COUT_BY is non-empty and names a user other
                    // than the current login, compared without regard to case.
                    if (oBy != null && oBy != DBNull.Value && Convert.ToString(oBy).Length > 0 && !string.Equals(Convert.ToString(oBy), oTools.LoginName, StringComparison.OrdinalIgnoreCase))
                        throw new Exception("The document is checked out by " + oBy + ".");
                }
            });
        }

        // The association's file is replaced by the new one; the old one is kept in DOC_INFO_ASSO_VER.
        public NucleusEnumerators.ReturnCode_Nucleus ReplaceAssoDocument(ref DataSet roDs, ref string rsErr)
        {
            NucleusEnumerators.ReturnCode_Nucleus eRet = EachRow(ref roDs, "ReplaceAssoDocument", ref rsErr, oDr =>
            {
                // The association is named by ASSO_IDOC_ID, or by ASSO_ID when that is absent or
                // not positive.
                ReplaceAssoFile(GwData.Int(oDr, "ASSO_IDOC_ID", GwData.Int(oDr, "ASSO_ID")), GwData.Value(oDr, "NEW_FILE_ID"));
            });
            // The result table is added whatever the rows' outcome.
            AddResultTable(roDs);
            return eRet;
        }

        /// <summary>
        /// Two steps whose order matters: the current file is archived first and then replaced, so
        /// the live row always points to the newest file.
        /// </summary>
        private void ReplaceAssoFile(int iAssoId, object oNewFileId)
        {
            DataTable oDt = oData.Table("SELECT * FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO = @p0", iAssoId);
            if (oDt.Rows.Count == 0) throw new Exception("Association " + iAssoId + " does not exist.");
            DataRow oAsso = oDt.Rows[0];
            // The next version number is one past the highest archived: no earlier versions gives
            // 1, while versions 1 and 2 give 3.
            int iVer = Convert.ToInt32(oData.Scalar("SELECT COALESCE(MAX(ASSO_VER_NO), 0) + 1 FROM DOC_INFO_ASSO_VER WHERE DOC_ID_ASSO = @p0", iAssoId));
            // The archived row keeps the association's original creator and creation time and
            // records the current user as editor.
            oData.Insert("DOC_INFO_ASSO_VER", new Dictionary<string, object> { { "DOC_ID_ASSO", iAssoId }, { "FILE_ID", oAsso["FILE_ID"] }, { "ASSO_VER_NO", iVer },
                { "ASSOC_PURPOSE", oAsso["ASSOC_PURPOSE"] }, { "LINK_OBJECT_INT_REV_NO", oAsso["LINK_OBJECT_INT_REV_NO"] }, { "CREATED_BY", oAsso["CREATED_BY"] }, { "CREATED_ON", oAsso["CREATED_ON"] },
                { "LAST_EDITED_BY", oTools.LoginName }, { "LAST_EDITED_ON", DateTime.Now } });
            oData.Update("DOC_INFO_ASSO", new Dictionary<string, object> { { "FILE_ID", oNewFileId }, { "LAST_EDITED_BY", oTools.LoginName }, { "LAST_EDITED_ON", DateTime.Now } }, "DOC_ID_ASSO", iAssoId);
        }

        // Moves the associations of the parent document to its current revision and version.
        public NucleusEnumerators.ReturnCode_Nucleus UpdateAssoDocumentWithLatest(ref DataSet roDs, ref string rsErr)
        {
            return EachRow(ref roDs, "UpdateAssoDocumentWithLatest", ref rsErr, oDr =>
            {
                DataRow oDoc = Doc(GwData.Int(oDr, "PARENT_IDOC_ID"));
                // Without a positive ASSO_IDOC_ID every document association of the parent moves;
                // @p3 is always passed but used only when this filter is added.
                string sWhere = GwData.Int(oDr, "ASSO_IDOC_ID") > 0 ? " AND DOC_ID_ASSO = @p3" : "";
                oData.Exec("UPDATE DOC_INFO_ASSO SET LINK_OBJECT_INT_REV_NO = @p1, LINK_OBJECT_VER_NO = @p2 WHERE LINK_OBJECT_ID = @p0 AND LINK_OBJECT_TYPE = 0" + sWhere,
                    oDoc["IDOC_ID"], oDoc["INT_REV_NO"], oDoc["VERSION_NO"], GwData.Int(oDr, "ASSO_IDOC_ID"));
            });
        }

        // The reference files of a drawing: each becomes a file (FILE_INDEX) linked under the parent's document revision (DOC_INFO_LINKS, as GENEALOGY_DOCS reads it).
        public NucleusEnumerators.ReturnCode_Nucleus AddXrefFiles(ref DataSet roDs, ref string rsErr)
        {
            return EachRow(ref roDs, "AddXrefFiles", ref rsErr, oDr =>
            {
                int iFileId = GwData.Int(oDr, "FILE_ID");
                string sErr = string.Empty;
                // A row without FILE_ID is registered first, with FILE_LOCATION used both as vault
                // address and as source.
                if (iFileId <= 0 && ManageFile(ref iFileId, GwData.Text(oDr, "FILE_NAME"), GwData.Text(oDr, "FILE_LOCATION"), GwData.Text(oDr, "FILE_LOCATION"), 0, ref sErr, GwData.Text(oDr, "FILE_NAME")) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                    throw new Exception(sErr);
                Set(oDr, "FILE_ID", iFileId);
                // The parent is named by its file, or by its file name (and project) when the caller has no file id.
                DataTable oParent = GwData.Int(oDr, "PARENT_FILE_ID") > 0 ? oData.Table("SELECT IDOC_ID, INT_REV_NO FROM DOC_INFO WHERE FILE_ID = @p0", GwData.Int(oDr, "PARENT_FILE_ID"))
                    : oData.Table("SELECT D.IDOC_ID, D.INT_REV_NO FROM DOC_INFO D JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE F.ORIGINAL_F_NAME = @p0 AND (@p1 <= 0 OR D.ORDER_ID = @p1) ORDER BY D.IDOC_ID DESC LIMIT 1",
                        GwData.Text(oDr, "PARENT_FILE_NAME"), GwData.Int(oDr, "ORDER_ID"));
                // When no parent document or no document for the reference file is found, nothing
                // is linked; the FILE_ID set above stays on the row.
                if (oParent.Rows.Count == 0) return;
                DataTable oRef = oData.Table("SELECT IDOC_ID, INT_REV_NO FROM DOC_INFO WHERE FILE_ID = @p0", iFileId);
                if (oRef.Rows.Count == 0) return;
                // Deleting before inserting keeps one link per parent revision and referenced
                // document, so running the method again replaces the link.
                oData.Exec("DELETE FROM DOC_INFO_LINKS WHERE IDOC_ID = @p0 AND INT_REV_NO = @p1 AND X_IDOC_ID = @p2", oParent.Rows[0]["IDOC_ID"], oParent.Rows[0]["INT_REV_NO"], oRef.Rows[0]["IDOC_ID"]);
                oData.Insert("DOC_INFO_LINKS", new Dictionary<string, object> { { "IDOC_ID", oParent.Rows[0]["IDOC_ID"] }, { "INT_REV_NO", oParent.Rows[0]["INT_REV_NO"] },
                    { "X_IDOC_ID", oRef.Rows[0]["IDOC_ID"] }, { "X_INT_REV_NO", oRef.Rows[0]["INT_REV_NO"] }, { "QUANTITY", GwData.Value(oDr, "QUANTITY") },
                    { "RESET_XREF_PATH", GwData.Value(oDr, "RESET_XREF_PATH") }, { "LINK_FILE_LOCATION", GwData.Value(oDr, "FILE_LOCATION") } });
            });
        }

        // Consolidates the comment files (INPUT_COMMENTS of the row's PROCESS_ID) onto the main file (FILE_ID, the document's specter): a copy of
        // the main file gets the annotations of each comment file. Its vault address comes back in FILE_URL; for AttachToDocument (PURPOSE) the copy
        // is attached to the document as its consolidated comment file.
        public NucleusEnumerators.ReturnCode_Nucleus CommentConsolidation(ref DataSet roDs, ref string rsErr)
        {
            // The DataSet is copied to a local because a ref parameter cannot be used inside the
            // lambda.
            DataSet oDs = roDs;
            return EachRow(ref roDs, "CommentConsolidation", ref rsErr, oDr =>
            {
                // The document is the lowest IDOC_ID in DOC_INFO that owns the file, else the
                // lowest document the file is associated with.
                DataTable oMain = oData.Table("SELECT FI.ORIGINAL_F_NAME, FI.VAULT_PATH, COALESCE((SELECT MIN(IDOC_ID) FROM DOC_INFO WHERE FILE_ID = FI.FILE_ID)," +
                    " (SELECT MIN(LINK_OBJECT_ID) FROM DOC_INFO_ASSO WHERE FILE_ID = FI.FILE_ID AND LINK_OBJECT_TYPE = 0)) AS IDOC_ID FROM FILE_INDEX FI WHERE FI.FILE_ID = @p0", GwData.Int(oDr, "FILE_ID"));
                if (oMain.Rows.Count == 0 || oMain.Rows[0]["IDOC_ID"] == DBNull.Value) throw new Exception("The main file " + GwData.Text(oDr, "FILE_ID") + " belongs to no document.");
                DataRow oDoc = Doc(Convert.ToInt32(oMain.Rows[0]["IDOC_ID"]));
                pdftron.PDF.PDFDoc oCons = new pdftron.PDF.PDFDoc(FileManager.FileManager.FullPath(oTools, Convert.ToString(oMain.Rows[0]["VAULT_PATH"])));
                if (oDs.Tables.Contains("INPUT_COMMENTS"))
                    foreach (DataRow oC in oDs.Tables["INPUT_COMMENTS"].Select("PROCESS_ID = '" + GwData.Int(oDr, "PROCESS_ID") + "'"))
                    {
                        object oUrl = oData.Scalar("SELECT VAULT_PATH FROM FILE_INDEX WHERE FILE_ID = @p0", GwData.Int(oC, "FILE_ID"));
                        // Comment files that have no vault path are skipped.
                        if (oUrl == null || oUrl == DBNull.Value) continue;
                        // Only the annotations of each comment file are extracted and merged into
                        // the copy of the main file, so its pages stay those of the main file.
                        using (pdftron.FDF.FDFDoc oAnnots = new pdftron.PDF.PDFDoc(FileManager.FileManager.FullPath(oTools, Convert.ToString(oUrl))).FDFExtract(pdftron.PDF.PDFDoc.ExtractFlag.e_annots_only))
                            oCons.FDFMerge(oAnnots);
                    }
                // The result is saved under a unique temporary name, so parallel runs do not
                // overwrite each other.
                string sTemp = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
                oCons.Save(sTemp, pdftron.SDF.SDFDoc.SaveOptions.e_remove_unused);
                // E.g. "plan.pdf" becomes "plan_Consolidated_<login>.pdf", using the current
                // user's login name.
                string sName = System.IO.Path.GetFileNameWithoutExtension(Convert.ToString(oMain.Rows[0]["ORIGINAL_F_NAME"])) + "_Consolidated_" + oTools.LoginName + ".pdf";
                string sUrl = FileManager.FileManager.Store(oTools, sTemp), sErr = string.Empty;
                int iFileId = 0;
                // With iFileId at 0, ManageFile always creates a new FILE_INDEX row for the
                // consolidated copy.
                if (ManageFile(ref iFileId, sName, sUrl, sTemp, 0, ref sErr, sName) != NucleusEnumerators.ReturnCode_Nucleus.Success) throw new Exception(sErr);
                Set(oDr, "FILE_URL", sUrl);
                Set(oDr, "NEW_FILE_ID", iFileId);
                // For any other purpose the method ends here, once the address and the new id are
                // on the row.
                if (GwData.Int(oDr, "PURPOSE") != (int)NucleusEnumerators.Document.ConsolidationPurpose.AttachToDocument) return;
                int iAssoId = oData.NextID("NEXT_DOC_ID_ASSO");
                oData.Insert("DOC_INFO_ASSO", new Dictionary<string, object> { { "DOC_ID_ASSO", iAssoId }, { "ASSO_ID", iAssoId }, { "LINK_OBJECT_ID", oDoc["IDOC_ID"] },
                    { "LINK_OBJECT_TYPE", (int)NucleusEnumerators.AssociationType.AssoObjType_Document }, { "LINK_OBJECT_INT_REV_NO", oDoc["INT_REV_NO"] }, { "LINK_OBJECT_VER_NO", oDoc["VERSION_NO"] }, { "ASSOCIATION_TYPE", (int)AssociationType.Comment },
                    { "FILE_ID", iFileId }, { "ASSOC_PURPOSE", "Consolidated File" }, { "DESCRIPTION", sName }, { "CREATED_BY", oTools.LoginName }, { "CREATED_ON", DateTime.Now } });
            });
        }

        // The reviewed comment file of a routing step is kept with the document (DOC_INFO_ASSO).
        public NucleusEnumerators.ReturnCode_Nucleus ProcessReviewedComments(ref DataSet roDs, ref string rsErr)
        {
            return EachRow(ref roDs, "ProcessReviewedComments", ref rsErr, oDr =>
            {
                // The document is found from the file it owns; with several matches, the first row
                // returned is used.
                DataTable oDt = oData.Table("SELECT * FROM DOC_INFO WHERE FILE_ID = @p0", GwData.Int(oDr, "FILE_ID"));
                if (oDt.Rows.Count == 0) throw new Exception("The file " + GwData.Text(oDr, "FILE_ID") + " belongs to no document.");
                DataRow oDoc = oDt.Rows[0];
                int iFileId = 0;
                string sErr = string.Empty;
                string sUrl = GwData.Text(oDr, "REVIEWED_FILE_URL");
                // The file name is the last part of the reviewed file's address, and the address
                // is stored as both vault path and source.
                if (ManageFile(ref iFileId, System.IO.Path.GetFileName(sUrl), sUrl, sUrl, 0, ref sErr, System.IO.Path.GetFileName(sUrl)) != NucleusEnumerators.ReturnCode_Nucleus.Success) throw new Exception(sErr);
                int iAssoId = oData.NextID("NEXT_DOC_ID_ASSO");
                oData.Insert("DOC_INFO_ASSO", new Dictionary<string, object> { { "DOC_ID_ASSO", iAssoId }, { "ASSO_ID", iAssoId }, { "LINK_OBJECT_ID", oDoc["IDOC_ID"] },
                    { "LINK_OBJECT_TYPE", (int)NucleusEnumerators.AssociationType.AssoObjType_Document }, { "LINK_OBJECT_INT_REV_NO", oDoc["INT_REV_NO"] }, { "LINK_OBJECT_VER_NO", oDoc["VERSION_NO"] }, { "ASSOCIATION_TYPE", (int)AssociationType.Comment },
                    { "FILE_ID", iFileId }, { "ASSOC_PURPOSE", GwData.Value(oDr, "ASSO_PURPOSE") }, { "DESCRIPTION", GwData.Value(oDr, "DESCRIPTION") },
                    { "ROUTING_ID", GwData.Value(oDr, "ROUTING_ID") }, { "ROUTING_SUB_ID", GwData.Value(oDr, "ROUTING_SUB_ID") }, { "RUN_ID", GwData.Value(oDr, "RUN_ID") },
                    { "CREATED_BY", oTools.LoginName }, { "CREATED_ON", DateTime.Now } });
            });
        }

        // Reminders on a correspondence's reply date: one CORR_NOTIFICATION row for the correspondence of the document (DOC_CORRESPONDENCE),
        // its message as MESSGE, and the users to remind in CORR_NOTIFICATION_USERS; saving again replaces both.
        public NucleusEnumerators.ReturnCode_Nucleus CreateNotificationForCorrespondence(ref DataSet roDs, ref string rsErr)
        {
            // Copied to a local for use inside the lambda, where the ref parameter cannot appear.
            DataSet oDs = roDs;
            NucleusEnumerators.ReturnCode_Nucleus eRet = EachRow(ref roDs, "CreateNotificationForCorrespondence", ref rsErr, oDr =>
            {
                List<string> lUsers = new List<string>();
                // Login names are collected without duplicates; when no resources are given, only
                // the current user is reminded.
                if (oDs.Tables.Contains("INPUT_RESOURCES")) foreach (DataRow oR in oDs.Tables["INPUT_RESOURCES"].Rows) if (!lUsers.Contains(GwData.Text(oR, "LOGIN_NAME"))) lUsers.Add(GwData.Text(oR, "LOGIN_NAME"));
                if (lUsers.Count == 0) lUsers.Add(oTools.LoginName);
                int iDocId = GwData.Int(oDr, "IDOC_ID");
                // The first correspondence of the document by CORR_ID is used; it may be null when
                // the document has none.
                object oCorrId = oData.Scalar("SELECT CORR_ID FROM DOC_CORRESPONDENCE WHERE IDOC_ID = @p0 ORDER BY CORR_ID LIMIT 1", iDocId);
                // Every value of the row goes into the insert, so the row's column names must
                // match those of CORR_NOTIFICATION.
                Dictionary<string, object> d = GwData.Values(oDr);
                d["CORR_ID"] = oCorrId;
                d["MESSGE"] = GwData.Value(oDr, "MESSAGE");
                d["CREATED_ON"] = DateTime.Now;
                // Earlier notifications of the document are removed first, so each document keeps
                // only the latest one.
                oData.Exec("DELETE FROM CORR_NOTIFICATION WHERE IDOC_ID = @p0", iDocId);
                oData.Insert("CORR_NOTIFICATION", d);
                // Without a correspondence, the notification is stored without any users to
                // remind.
                if (oCorrId == null) return;
                oData.Exec("DELETE FROM CORR_NOTIFICATION_USERS WHERE CORR_ID = @p0", oCorrId);
                foreach (string sUser in lUsers)
                    oData.Insert("CORR_NOTIFICATION_USERS", new Dictionary<string, object> { { "CORR_ID", oCorrId }, { "LOGIN_NAME", sUser } });
            });
            // The main table is copied as PROCESS_DETAILS when the caller's DataSet lacks it.
            if (!roDs.Tables.Contains("PROCESS_DETAILS")) { DataTable oPd = Main(roDs).Copy(); oPd.TableName = "PROCESS_DETAILS"; roDs.Tables.Add(oPd); }
            return eRet;
        }

        // A request to copy the file to another server (FILE_REPLICA_REQUEST), and its processing.
        public NucleusEnumerators.ReturnCode_Nucleus CreateReplicationRequest(ref DataSet roDs, ref string rsErr)
        {
            return EachRow(ref roDs, "CreateReplicationRequest", ref rsErr, oDr =>
            {
                // The row's values become the request, with requester, time and a status of 0
                // added.
                Dictionary<string, object> d = GwData.Values(oDr);
                d["REQUESTED_BY"] = oTools.LoginName;
                d["REQUESTED_ON"] = DateTime.Now;
                d["STATUS"] = 0;
                oData.Insert("FILE_REPLICA_REQUEST", d);
            });
        }

        public NucleusEnumerators.ReturnCode_Nucleus ProcessReplicationRequest(ref DataSet roDs, ref string rsErr)
        {
            return EachRow(ref roDs, "ProcessReplicationRequest", ref rsErr, oDr =>
            {
                string sErr = string.Empty;
                // A result below 1 from RaiseReplicationRequest fails the row before its status is
                // changed.
                if (oTools.RaiseReplicationRequest(GwData.Int(oDr, "FILE_ID"), GwData.Int(oDr, "SERVER_ID"), Type.Missing, false, ref sErr) < 1) throw new ApplicationException(sErr);
                // Every request for this file and server is marked with status 1, not just one.
                oData.Exec("UPDATE FILE_REPLICA_REQUEST SET STATUS = 1 WHERE FILE_ID = @p0 AND SERVER_ID = @p1", GwData.Int(oDr, "FILE_ID"), GwData.Int(oDr, "SERVER_ID"));
            });
        }
    }
}
