/*
 * Manages the files attached to documents as DOC_INFO_ASSO rows: adding and removing them together
 * with their vault files and annotation comments, making spectors (PDF renditions) and markups as
 * associations of their own type, recording signatures, and opening, copying and printing files.
 * Adding always goes through Get_Associated, which builds the row schema, and then Add_Associated,
 * which stores each row's file with Add_File and inserts the association; CreateSpector_Client and
 * CreateMarkup both reuse that path. Viewing copies a vault file into a folder named after the
 * application under the temp path and passes it to View, which opens either the AutoVue window or
 * the system's viewer. Most methods return 1 on success, or -1 with rsErr set and the exception
 * logged through LogError.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    // Associated files (DOC_INFO_ASSO): attachments, comments, spectors (PDF renditions), markups, and viewing.
    public partial class DocumentTools
    {
        /// <summary>
        /// The ASSOCIATION_TYPE value that marks an association as a spector; the spector queries
        /// and inserts below filter or write by it.
        /// </summary>
        private static readonly int iSpecterType = (int)NucleusEnumerators.AssociatedDocumentType.Specter;

        /// <summary>The schema of an association to add (Tables[0]: DOC_ID_ASSO, ASSO_ID, LINK_OBJECT_ID, DESCRIPTION, FILE_PATH ...).</summary>
        public int Get_Associated(ref DataSet roDs, ref string rsErr)
        {
            // A fresh DataSet is built on each call. Its columns are string columns, so integers
            // assigned to them (LINK_OBJECT_ID, ASSOCIATION_TYPE) are stored as text, and
            // Add_Associated reads them back with UtilData.ToInt.
            roDs = new DataSet();
            DataTable oDt = roDs.Tables.Add("ASSOCIATED");
            // Add_Associated reads these names, so a column removed here would make it throw.
            // DOC_ID_ASSO and ASSO_ID are left empty for Add_Associated to fill.
            foreach (string sCol in new[] { "DOC_ID_ASSO", "ASSO_ID", "LINK_OBJECT_ID", "LINK_OBJECT_INT_REV_NO", "LINK_OBJECT_VER_NO", "LINK_OBJECT_TYPE", "ASSOCIATION_TYPE",
                "DESCRIPTION", "COMMENT_TEXT", "FILE_PATH", "ORIGINAL_F_NAME", "CREATED_BY", "CREATED_ON", "USER_NAME", "TITLE", "RUN_ID", "ROUTING_ID", "ROUTING_SUB_ID" })
                oDt.Columns.Add(sCol);
            return 1;
        }

        /// <summary>Adds the file at sPath (or FILE_PATH of each row of roDs) as an association of its LINK_OBJECT_ID; DOC_ID_ASSO and ASSO_ID are filled in.</summary>
        public int Add_Associated(string sPath, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // Each row produces one vault file and one DOC_INFO_ASSO row. A failing Add_File
                // returns -1 at once, and the rows after it are not processed.
                foreach (DataRow oDr in roDs.Tables[0].Rows)
                {
                    // A non-empty FILE_PATH in the row takes precedence over sPath.
                    // CreateSpector_Client and CreateMarkup leave FILE_PATH empty, so their sPath
                    // argument is the file that gets stored.
                    string sFile = roDs.Tables[0].Columns.Contains("FILE_PATH") && Convert.ToString(oDr["FILE_PATH"]).Length > 0 ? Convert.ToString(oDr["FILE_PATH"]) : sPath;
                    int iFileId = -1, iAssoId = -1;
                    // Stores the file in the vault as an ATTACHMENT; iFileId receives the new
                    // file's id and is written to the association's FILE_ID.
                    if (Add_File(ref iFileId, sFile, ref rsErr, NucleusEnumerators.Document.DocumentType.ATTACHMENT) < 1) return -1;
                    // One counter value serves as both DOC_ID_ASSO and ASSO_ID. A new association
                    // is therefore its own comment group, and Remove_Associated deletes comments
                    // by that ASSO_ID.
                    iAssoId = UtilData.NextId(oTools, "NEXT_DOC_ID_ASSO");
                    int iDocId = UtilData.ToInt(oDr["LINK_OBJECT_ID"]);
                    // Null for an unknown document; each fallback below then uses 0 instead of the
                    // document's value.
                    DataRow oDoc = DocumentRow(iDocId);
                    // the revision, version and link type the caller gives (frmAnnotations lists its files by them), else the document's
                    int iRev = UtilData.ToInt(oDr["LINK_OBJECT_INT_REV_NO"]), iVer = UtilData.ToInt(oDr["LINK_OBJECT_VER_NO"]);
                    string sLinkType = Convert.ToString(oDr["LINK_OBJECT_TYPE"]);
                    // Worked values: a LINK_OBJECT_INT_REV_NO of 2 is stored as 2; a negative one
                    // takes the document's INT_REV_NO, or 0 when there is no document. The same
                    // applies to the version. An empty LINK_OBJECT_TYPE becomes "0", a negative
                    // ASSOCIATION_TYPE becomes 0, and an empty DESCRIPTION becomes the file name
                    // ("C:\Temp\a.pdf" gives "a.pdf"). AUTO_ATTACH is always 0.
                    UtilData.Execute(oTools, "INSERT INTO DOC_INFO_ASSO (DOC_ID_ASSO, ASSO_ID, LINK_OBJECT_ID, LINK_OBJECT_INT_REV_NO, LINK_OBJECT_VER_NO, LINK_OBJECT_TYPE, ASSOCIATION_TYPE, FILE_ID, DESCRIPTION, CREATED_BY, CREATED_ON, AUTO_ATTACH) " +
                        "VALUES (@a, @a, @d, @r, @v, @lt, @t, @f, @desc, @by, now(), 0)",
                        "a", iAssoId, "d", iDocId, "r", iRev >= 0 ? iRev : oDoc == null ? 0 : UtilData.ToInt(oDoc["INT_REV_NO"]), "v", iVer >= 0 ? iVer : oDoc == null ? 0 : UtilData.ToInt(oDoc["VERSION_NO"]),
                        "lt", sLinkType.Length > 0 ? sLinkType : "0", "t", UtilData.ToInt(oDr["ASSOCIATION_TYPE"]) < 0 ? 0 : UtilData.ToInt(oDr["ASSOCIATION_TYPE"]), "f", iFileId,
                        "desc", Convert.ToString(oDr["DESCRIPTION"]).Length > 0 ? Convert.ToString(oDr["DESCRIPTION"]) : Path.GetFileName(sFile), "by", oTools.LoginName);
                    // The new id is written back into the caller's row, which is how CreateMarkup
                    // finds the association it just made.
                    oDr["DOC_ID_ASSO"] = iAssoId;
                    oDr["ASSO_ID"] = iAssoId;
                }
                // Tables[1]: the comments read from the file (COMMENT_TEXT, TITLE, its author), kept for the first association
                if (roDs.Tables.Count > 1 && roDs.Tables[0].Rows.Count > 0)
                {
                    // Comment ids restart at 1 on every call. Every comment row is attached to the
                    // ASSO_ID of the first row of Tables[0], however many associations were added.
                    int iCommentId = 0;
                    foreach (DataRow oDrComment in roDs.Tables[1].Rows)
                        UtilData.Execute(oTools, "INSERT INTO DOC_ANNOT_COMMENTS (ASSO_ID, COMMENT_ID, COMMENT_BY, COMMENT_TEXT) VALUES (@a, @c, @by, @text)", "a", UtilData.ToInt(roDs.Tables[0].Rows[0]["ASSO_ID"]),
                            "c", ++iCommentId, "by", Convert.ToString(oDrComment["TITLE"]).Replace("''", "'"), "text", Convert.ToString(oDrComment["COMMENT_TEXT"]));
                }
                return 1;
            }
            catch (Exception ex)
            {
                // The message goes both to the caller and to the error log.
                rsErr = ex.Message;
                LogError(ex, "Add_Associated");
                return -1;
            }
        }

        /// <summary>Removes the association, its annotation comments (DOC_ANNOT_COMMENTS, by its ASSO_ID, when no other association keeps that ASSO_ID) and its vault file.</summary>
        public int Remove_Associated(int iAssoId, ref string rsErr)
        {
            try
            {
                // Read before the delete, because afterwards the row that holds the file id is
                // gone.
                int iFileId = UtilData.ToInt(UtilData.Scalar(oTools, "SELECT FILE_ID FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO = @a", "a", iAssoId));
                // The association's comment group; for rows made by Add_Associated this equals
                // iAssoId.
                int iCommentsOf = UtilData.ToInt(UtilData.Scalar(oTools, "SELECT ASSO_ID FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO = @a", "a", iAssoId));
                UtilData.Execute(oTools, "DELETE FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO = @a", "a", iAssoId);
                // Runs after the association delete on purpose. NOT EXISTS then only finds other
                // associations that share this ASSO_ID, and their comments are kept. Run before
                // the delete, the row itself would always keep the comments.
                UtilData.Execute(oTools, "DELETE FROM DOC_ANNOT_COMMENTS WHERE ASSO_ID = @a AND NOT EXISTS (SELECT 1 FROM DOC_INFO_ASSO WHERE ASSO_ID = @a)", "a", iCommentsOf);
                // The vault file is removed last, after the rows that name it, and only for a
                // positive id.
                if (iFileId > 0) Remove_File(iFileId, ref rsErr);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Remove_Associated");
                return -1;
            }
        }

        /// <summary>
        /// The FILE_ID of the association; View_Associated and Copy_Associated treat a value below
        /// 1 as "no file".
        /// </summary>
        private int AssociatedFile(int iAssoId)
        {
            return UtilData.ToInt(UtilData.Scalar(oTools, "SELECT FILE_ID FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO = @a", "a", iAssoId));
        }

        /// <summary>Opens the associated file (a copy in the temp folder).</summary>
        public int View_Associated(int iAssoId, ref string rsErr)
        {
            // A value below 1 means a missing association or one without a file; the caller then
            // gets the message and -1.
            int iFileId = AssociatedFile(iAssoId);
            if (iFileId < 1)
            {
                rsErr = "The associated file does not exist.";
                return -1;
            }
            // Opens a temp copy of the vault file rather than the vault file itself.
            return View_File(iFileId, ref rsErr);
        }

        /// <summary>Opens a version of the associated file (DOC_INFO_ASSO_VER).</summary>
        public int View_Associated(int iAssoId, int iVersion, ref string rsErr)
        {
            // DOC_INFO_ASSO_VER keeps a file per version. When the version has no row, the current
            // file of the association is opened instead.
            int iFileId = UtilData.ToInt(UtilData.Scalar(oTools, "SELECT FILE_ID FROM DOC_INFO_ASSO_VER WHERE DOC_ID_ASSO = @a AND ASSO_VER_NO = @v", "a", iAssoId, "v", iVersion));
            if (iFileId < 1) return View_Associated(iAssoId, ref rsErr);
            return View_File(iFileId, ref rsErr);
        }

        /// <summary>Copies the associated file to a folder the user picks.</summary>
        public int Copy_Associated(int iAssoId, int iRevNo, ref string rsErr)
        {
            // Same check as View_Associated, made before any dialog is shown.
            int iFileId = AssociatedFile(iAssoId);
            if (iFileId < 1)
            {
                rsErr = "The associated file does not exist.";
                return -1;
            }
            // The dialog is disposed when the block ends.
            using (FolderBrowserDialog oDlg = new FolderBrowserDialog())
            {
                // Cancelling the folder dialog returns 0, not -1, so callers can tell a cancel
                // apart from a failure.
                if (oDlg.ShowDialog() != DialogResult.OK) return 0;
                string sPath = oDlg.SelectedPath;
                // The copy goes into the chosen folder; frmCopyComplete then receives sPath as
                // Copy_File leaves it.
                if (Copy_File(iFileId, ref sPath, ref rsErr) < 1) return -1;
                using (frmCopyComplete oFrm = new frmCopyComplete(ref oTools, 0, sPath)) oFrm.ShowDialog();
            }
            return 1;
        }

        /// <summary>The text of an association status (0 pending, 1 accepted, 2 rejected).</summary>
        public void GetAssociatedDocumentStatus(int iStatus, ref string rsStatus)
        {
            // 1 gives Accepted and 2 gives Rejected. Any other value, including 0 or a negative
            // one, gives Pending.
            rsStatus = iStatus == 1 ? "Accepted" : iStatus == 2 ? "Rejected" : "Pending";
        }

        /// <summary>The spectors of the document (Tables[0]: DOC_ID_ASSO, FILE_ID, ORIGINAL_F_NAME, DESCRIPTION, LINK_OBJECT_ID ...); 0 (EmptyResults) with the message when it has none.</summary>
        public int CreateSpecter(int iDocId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // Despite its name, this method only reads the spectors that already exist;
                // CreateSpector_Client makes them.
                roDs = new DataSet();
                // Newest first (CREATED_ON DESC), so Rows[0] is the latest spector. The LEFT JOIN
                // keeps associations without a FILE_INDEX row, whose ORIGINAL_F_NAME is then null.
                // AUTO_ATTACH comes back as the text YES or NO.
                roDs.Tables.Add(UtilData.Query(oTools, "SELECT A.DOC_ID_ASSO, A.FILE_ID, F.ORIGINAL_F_NAME, A.DESCRIPTION, A.LINK_OBJECT_ID, A.LINK_OBJECT_VER_NO, " +
                    "CASE WHEN A.AUTO_ATTACH = 1 THEN 'YES' ELSE 'NO' END AS AUTO_ATTACH FROM DOC_INFO_ASSO A LEFT JOIN FILE_INDEX F ON F.FILE_ID = A.FILE_ID " +
                    "WHERE A.LINK_OBJECT_ID = @d AND A.ASSOCIATION_TYPE = @t ORDER BY A.CREATED_ON DESC", "d", iDocId, "t", iSpecterType));
                if (roDs.Tables[0].Rows.Count > 0) return 1;
                rsErr = "The document has no specter yet; create its specter first.";
                // No spector yields 0 with the message. Callers that test for less than 1, such as
                // Get_SpecterFileConfiguration, treat this as a failure.
                return 0;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "CreateSpecter");
                return -1;
            }
        }

        /// <summary>The spector ids of the document whose file is iFileId (Tables[0] SPECTER_ID).</summary>
        public int GetSpecterIds(int iFileId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                roDs = new DataSet();
                // Finds the documents whose own FILE_ID is iFileId and returns their spectors. A
                // file used by several documents returns the spectors of all of them.
                roDs.Tables.Add(UtilData.Query(oTools, "SELECT A.DOC_ID_ASSO AS SPECTER_ID FROM DOC_INFO_ASSO A JOIN DOC_INFO D ON D.IDOC_ID = A.LINK_OBJECT_ID " +
                    "WHERE D.FILE_ID = @f AND A.ASSOCIATION_TYPE = @t", "f", iFileId, "t", iSpecterType));
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "GetSpecterIds");
                return -1;
            }
        }

        /// <summary>Makes the spector on this computer: a PDF file is its own rendition; the application of another file's type (AppLink) exports it as a PDF.</summary>
        public int CreateSpector_Client(int iDocId, out DataSet roDs, ref string rsErr)
        {
            // The out DataSet is assigned before the try, so it is set on every path, including
            // the catch.
            roDs = new DataSet();
            try
            {
                DataRow oDr = DocumentRow(iDocId);
                if (oDr == null)
                {
                    rsErr = "The document does not exist.";
                    return -1;
                }
                string sName = Convert.ToString(oDr["ORIGINAL_F_NAME"]);
                // Example: for "Plan.dwg" the source is copied to
                // <temp>\<application>\Specter\Plan.dwg and the rendition is written to
                // Plan_specter.pdf in the same folder. For "Spec.PDF" the extension check ignores
                // case, so the file is copied straight to Spec_specter.pdf and sCopy equals sTemp.
                string sFolder = Path.Combine(Path.GetTempPath(), oTools.ApplicationName ?? "Document", "Specter");
                string sTemp = Path.Combine(sFolder, Path.GetFileNameWithoutExtension(sName) + "_specter.pdf");
                bool bPdf = Path.GetExtension(sName).Equals(".pdf", StringComparison.OrdinalIgnoreCase);
                string sCopy = bPdf ? sTemp : Path.Combine(sFolder, sName);
                if (Copy_File(UtilData.ToInt(oDr["FILE_ID"]), ref sCopy, ref rsErr) < 1) return -1;
                // Only files that are not PDFs are exported; a PDF copy already is the rendition.
                if (!bPdf) AppLink.AppLinkTools.ExportPdf(sCopy, sTemp);
                DataSet oDsAsso = new DataSet();
                // A schema row with only the document, the type and a description; with FILE_PATH
                // empty, Add_Associated stores sTemp.
                Get_Associated(ref oDsAsso, ref rsErr);
                DataRow oDrAsso = oDsAsso.Tables[0].NewRow();
                oDrAsso["LINK_OBJECT_ID"] = iDocId;
                oDrAsso["ASSOCIATION_TYPE"] = iSpecterType;
                oDrAsso["DESCRIPTION"] = "Specter of " + sName;
                oDsAsso.Tables[0].Rows.Add(oDrAsso);
                if (Add_Associated(sTemp, ref oDsAsso, ref rsErr) < 1) return -1;
                // The temp files are deleted only after the upload succeeded. For a PDF both names
                // point to one file; File.Delete does not throw when the file is already gone.
                File.Delete(sTemp);
                File.Delete(sCopy);
                // Returns the spector list, newest first.
                return CreateSpecter(iDocId, ref roDs, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "CreateSpector_Client");
                return -1;
            }
        }

        /// <summary>Posts a request to the PDF server to render the file (PDF_SERVER_REQUEST).</summary>
        public int CreatePDFServerRequest(int iFileId, int iDocId, ref string rsErr)
        {
            try
            {
                // Queues a request row with STATUS 0, the current login and the database time.
                UtilData.Execute(oTools, "INSERT INTO PDF_SERVER_REQUEST (FILE_ID, IDOC_ID, REQUESTED_BY, REQUESTED_ON, STATUS) VALUES (@f, @d, @by, now(), 0)",
                    "f", iFileId, "d", iDocId, "by", oTools.LoginName);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "CreatePDFServerRequest");
                return -1;
            }
        }

        /// <summary>Posts PDF server requests for the documents (a comma list of ids), e.g. on release.</summary>
        public void CreatePDFQueueRequest(string sDocIds)
        {
            // Example: "12, x,,15" queues 12 and 15. The empty entry is dropped by the split, "x"
            // fails TryParse, and unknown documents are skipped. Each request's error stays in
            // sErr and is not reported.
            foreach (string sId in sDocIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int iDocId;
                if (!int.TryParse(sId.Trim(), out iDocId)) continue;
                DataRow oDr = DocumentRow(iDocId);
                string sErr = string.Empty;
                if (oDr != null) CreatePDFServerRequest(UtilData.ToInt(oDr["FILE_ID"]), iDocId, ref sErr);
            }
        }

        /// <summary>Whether spectors may be made for the genealogy: riDisposition 1 when it has document settings, else 0.</summary>
        public int Get_SpecterFileDisposition_Status(int iGenoKey, ref int riDisposition, ref string rsErr)
        {
            try
            {
                // Any row in DP_LEVEL_DOC for the genealogy makes Scalar non-null, which gives 1;
                // no row gives 0. This is still a success (1) either way.
                riDisposition = UtilData.Scalar(oTools, "SELECT 1 FROM DP_LEVEL_DOC WHERE GENO_KEY = @g", "g", iGenoKey) != null ? 1 : 0;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Get_SpecterFileDisposition_Status");
                return -1;
            }
        }

        /// <summary>The latest spector of the document: riAssoDocId, and the file limits (0 = none).</summary>
        public int Get_SpecterFileConfiguration(int iDocId, int iRevNo, ref int riAssoDocId, ref int riFileLimit, ref int riFileSize, ref string rsErr)
        {
            DataSet oDs = new DataSet();
            if (Get_SpecterFileConfiguration(iDocId, iRevNo, ref oDs, ref rsErr) < 1) return -1;
            // -1 when the document has no spector; the file limits are always reported as 0 here.
            riAssoDocId = oDs.Tables[0].Rows.Count > 0 ? UtilData.ToInt(oDs.Tables[0].Rows[0]["DOC_ID_ASSO"]) : -1;
            riFileLimit = 0;
            riFileSize = 0;
            return 1;
        }

        /// <summary>
        /// The same list as CreateSpecter, newest first, with the same 0 when there is none.
        /// </summary>
        public int Get_SpecterFileConfiguration(int iDocId, int iRevNo, ref DataSet roDs, ref string rsErr)
        {
            return CreateSpecter(iDocId, ref roDs, ref rsErr);
        }

        /// <summary>Removes the signatures recorded on the file (PDF_SIGNATURE of its spectors).</summary>
        public int DeleteSignaturesMainFile(int iFileId, ref string rsErr)
        {
            try
            {
                // Deletes the signatures of every association of every document whose FILE_ID is
                // iFileId; the association type is not filtered here.
                UtilData.Execute(oTools, "DELETE FROM PDF_SIGNATURE WHERE SPECTOR_ID IN (SELECT A.DOC_ID_ASSO FROM DOC_INFO_ASSO A JOIN DOC_INFO D ON D.IDOC_ID = A.LINK_OBJECT_ID WHERE D.FILE_ID = @f)", "f", iFileId);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "DeleteSignaturesMainFile");
                return -1;
            }
        }

        // The same with the error as out, as some callers pass it.
        public int DeleteSignaturesMainFile(int iFileId, out string rsErr, bool bOut = true)
        {
            // The out parameter must be assigned before the call can delegate to the ref form.
            rsErr = string.Empty;
            return DeleteSignaturesMainFile(iFileId, ref rsErr);
        }

        public int DeleteSignaturesSpectorFilebySpecterid(int iSpecterId, ref string rsErr)
        {
            try
            {
                UtilData.Execute(oTools, "DELETE FROM PDF_SIGNATURE WHERE SPECTOR_ID = @s", "s", iSpecterId);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "DeleteSignaturesSpectorFilebySpecterid");
                return -1;
            }
        }

        /// <summary>The signature log of the spector(s) (PDF_SIGNATURE).</summary>
        public void GetLogDetails(int iSpecterId, ref DataSet roDs, bool bAll = true)
        {
            GetLogDetails(new[] { iSpecterId.ToString() }, ref roDs);
        }

        public void GetLogDetails(string[] asSpecterIds, ref DataSet roDs)
        {
            // A fresh DataSet each call. A null or empty id list leaves it with no tables, so
            // callers must check Tables.Count before reading Tables[0].
            roDs = new DataSet();
            DataTable oDt = null;
            foreach (string sId in asSpecterIds ?? new string[0])
            {
                // One query per id. Every result has the same columns, so Merge appends the rows
                // into the first table.
                DataTable oDtOne = UtilData.Query(oTools, "SELECT P.SPECTOR_ID, P.STAMP_ID, P.STATUS, P.REMARK, P.PAGE_NO, P.PURPOSE, P.SIGNATURE_FILE_ID, P.DATE, P.LOGIN_NAME, F.ORIGINAL_F_NAME " +
                    "FROM PDF_SIGNATURE P LEFT JOIN DOC_INFO_ASSO A ON A.DOC_ID_ASSO = P.SPECTOR_ID LEFT JOIN FILE_INDEX F ON F.FILE_ID = A.FILE_ID WHERE P.SPECTOR_ID = @s ORDER BY P.STAMP_ID", "s", UtilData.ToInt(sId));
                if (oDt == null) oDt = oDtOne; else oDt.Merge(oDtOne);
            }
            if (oDt != null) roDs.Tables.Add(oDt);
        }

        /// <summary>Records the user's signing on the spectors of the file's revision (PDF_SIGNATURE, the signature log): the next stamp of each spector,
        /// on its first page (PAGE_NO 0), with the user's signature file, the date and the stamp text of the document status as its purpose; the PDF itself is stamped by the viewer.</summary>
        public void AffixStampMain(int iFileId, string sFilePath, ref string rsErr)
        {
            try
            {
                // One row per spector of the document's current revision (LINK_OBJECT_INT_REV_NO =
                // INT_REV_NO). The stamp is the next number for that spector: one with stamps 1
                // and 2 gets 3, and one with none gets 1. REMARK holds sFilePath, STATUS is 1, and
                // PURPOSE is the lowest-STAMP_ID stamp text for the document's status, or null
                // when none is configured.
                UtilData.Execute(oTools, "INSERT INTO PDF_SIGNATURE (SPECTOR_ID, STAMP_ID, STATUS, REMARK, PAGE_NO, PURPOSE, SIGNATURE_FILE_ID, DATE, LOGIN_NAME) " +
                    "SELECT A.DOC_ID_ASSO, (SELECT COALESCE(MAX(P.STAMP_ID), 0) + 1 FROM PDF_SIGNATURE P WHERE P.SPECTOR_ID = A.DOC_ID_ASSO), 1, @p, 0, " +
                    "(SELECT S.STAMP_TEXT FROM STAMP_CONFIG S WHERE S.APP_STAT_CODE = D.APP_STAT_CODE ORDER BY S.STAMP_ID LIMIT 1), (SELECT U.SIGN_FILE_ID FROM USER_MSTR U WHERE U.LOGIN_NAME = @l), now(), @l " +
                    "FROM DOC_INFO D JOIN DOC_INFO_ASSO A ON A.LINK_OBJECT_ID = D.IDOC_ID AND A.LINK_OBJECT_INT_REV_NO = D.INT_REV_NO AND A.ASSOCIATION_TYPE = @t WHERE D.FILE_ID = @f",
                    "p", sFilePath, "t", iSpecterType, "f", iFileId, "l", oTools.LoginName);
            }
            catch (Exception ex)
            {
                // The method returns nothing, so rsErr is the only sign of failure.
                rsErr = ex.Message;
                LogError(ex, "AffixStampMain");
            }
        }

        /// <summary>The viewer's watermark: the text set for the document's status (WATERMARK_SETTING), its &lt;&lt;property&gt;&gt; names filled from the document; none when unset.</summary>
        public int Set_WaterMarkBasedOnDocumentStatus(int iDocId, ref string rsErr)
        {
            try
            {
                // D.* adds every document column as a placeholder source, and REV_NO is taken from
                // REV_NO_VALUE. Example: with the text "<<DOC_NO>> rev <<REV_NO>>", a DOC_NO of
                // "A-1" and a REV_NO_VALUE of "B", the result is "A-1 rev B".
                DataTable oDt = UtilData.Query(oTools, "SELECT W.TEXT AS WM_TEXT, D.*, D.REV_NO_VALUE AS REV_NO FROM DOC_INFO D JOIN WATERMARK_SETTING W ON W.STATUS_TYPE_ID = D.DOC_STATUS WHERE D.IDOC_ID = @d", "d", iDocId);
                // A status without a WATERMARK_SETTING row leaves the text empty, and the empty
                // text is still passed to the viewer.
                string sText = string.Empty;
                if (oDt.Rows.Count > 0)
                {
                    sText = Convert.ToString(oDt.Rows[0]["WM_TEXT"]);
                    // Placeholders must be written in upper case, since each column name is
                    // upper-cased before the replace.
                    foreach (DataColumn oCol in oDt.Columns)
                        sText = sText.Replace("<<" + oCol.ColumnName.ToUpperInvariant() + ">>", Convert.ToString(oDt.Rows[0][oCol]));
                }
                return new AutoVue.AutoVueTools(ref oTools).SetAutoViewWaterMark(sText, string.Empty, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Set_WaterMarkBasedOnDocumentStatus");
                return -1;
            }
        }

        /// <summary>Makes the author's markup of the revision: a copy of the document's file, kept as its markup association (listed under Markups); roDs.Tables["MARKUP"] holds the new markup.</summary>
        public int CreateMarkup(int iDocId, int iRevNo, int iVersionNo, int iRunId, int iRoutingId, int iRoutingSubId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataRow oDr = DocumentRow(iDocId);
                if (oDr == null)
                {
                    rsErr = "The document does not exist.";
                    return -1;
                }
                // A per-application Markup folder under temp. Copy_File receives the folder, and
                // sPath as it comes back is what Add_Associated stores.
                string sPath = Path.Combine(Path.GetTempPath(), oTools.ApplicationName ?? "Document", "Markup");
                Directory.CreateDirectory(sPath);
                if (Copy_File(UtilData.ToInt(oDr["FILE_ID"]), ref sPath, ref rsErr) < 1) return -1;
                DataSet oDsAsso = new DataSet();
                Get_Associated(ref oDsAsso, ref rsErr);
                DataRow oDrAsso = oDsAsso.Tables[0].NewRow();
                oDrAsso["LINK_OBJECT_ID"] = iDocId;
                oDrAsso["LINK_OBJECT_INT_REV_NO"] = iRevNo;
                oDrAsso["LINK_OBJECT_VER_NO"] = iVersionNo;
                // Marks the new association as a markup and records the revision and version the
                // caller gives.
                oDrAsso["ASSOCIATION_TYPE"] = (int)NucleusEnumerators.AssociationType.WEI_ASSO_MARKUP;
                oDrAsso["DESCRIPTION"] = "Markup by " + oTools.LoginName;
                oDsAsso.Tables[0].Rows.Add(oDrAsso);
                if (Add_Associated(sPath, ref oDsAsso, ref rsErr) < 1) return -1;
                // Reads the new association back through the DOC_ID_ASSO that Add_Associated wrote
                // into oDrAsso.
                DataTable oDt = UtilData.Query(oTools, "SELECT A.DOC_ID_ASSO AS MARKUP_ID, A.DESCRIPTION AS MARKUP_DESC, F.ORIGINAL_F_NAME AS MARKUP_FILE_NAME, A.CREATED_ON FROM DOC_INFO_ASSO A " +
                    "JOIN FILE_INDEX F ON F.FILE_ID = A.FILE_ID WHERE A.DOC_ID_ASSO = @a", "a", UtilData.ToInt(oDrAsso["DOC_ID_ASSO"]));
                oDt.TableName = "MARKUP";
                roDs = new DataSet();
                roDs.Tables.Add(oDt);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "CreateMarkup");
                return -1;
            }
        }

        /// <summary>Opens the file with its markups: the markups are kept beside it (sMarkupPath) for the viewer.</summary>
        public int ViewMarkups(string sFilePath, string sMarkupPath, ref string rsErr)
        {
            // Opens the file at sFilePath through View.
            return View(sFilePath, ref rsErr);
        }

        public int ViewMarkupsInWebViewer(int iDocId, int iRevNo, int[] aiMarkupIds, ref string rsErr)
        {
            DataRow oDr = DocumentRow(iDocId);
            if (oDr == null)
            {
                rsErr = "The document does not exist.";
                return -1;
            }
            // Opens the document's current vault file through View_File.
            return View_File(UtilData.ToInt(oDr["FILE_ID"]), ref rsErr);
        }

        public int ViewMarkupsInWebViewer(int iDocId, int iRevNo, int iAssoVerNo, int iMarkupId, ref string rsErr)
        {
            // Wraps the single markup id in an array for the overload above.
            return ViewMarkupsInWebViewer(iDocId, iRevNo, new[] { iMarkupId }, ref rsErr);
        }

        /// <summary>Opens a local file in the viewer of the system and logs the view.</summary>
        public int View(string sPath, ref string rsErr)
        {
            // A missing local file fails before any viewer is chosen.
            if (!File.Exists(sPath))
            {
                rsErr = "The file " + sPath + " does not exist.";
                return -1;
            }
            // Cleared here because the OpenFile branch judges success only by rsErr staying empty.
            rsErr = string.Empty;
            // A caller that set the user's viewer to the AutoVue viewer gets the file in the viewer window.
            if (IsviewerSet && (iUser_Viewer == (int)Enumerators.ControlSettings.ViewerSettings.AUTOVUE || iUser_Viewer == (int)Enumerators.ControlSettings.ViewerSettings.AUTOVUE_INBUILT
                || iUser_Viewer == (int)Enumerators.ControlSettings.ViewerSettings.AUTOVUE_MARKUP_WINDOW))
                return new AutoVue.frmJview(sPath, ref oTools).ShowFile(sPath, ref rsErr);
            // The system viewer; success or failure is read from rsErr on the next line.
            OpenFile(sPath, ref rsErr);
            return rsErr.Length == 0 ? 1 : -1;
        }

        /// <summary>Opens a vault file (a temp copy, read-only).</summary>
        public int View_File(int iFileId, ref string rsErr)
        {
            // A per-application View folder under temp, created if it does not exist.
            string sPath = Path.Combine(Path.GetTempPath(), oTools.ApplicationName ?? "Document", "View");
            Directory.CreateDirectory(sPath);
            if (Copy_File(iFileId, ref sPath, ref rsErr) < 1) return -1;
            // The copy is marked read-only before it is opened.
            File.SetAttributes(sPath, FileAttributes.ReadOnly);
            return View(sPath, ref rsErr);
        }

        /// <summary>Hands the file to the viewer the user's setting names; here the system's viewer.</summary>
        public int LaunchDocument(string sPath, Enumerators.ControlSettings.ViewerSettings eViewer, ref string rsErr)
        {
            return View(sPath, ref rsErr);
        }

        /// <summary>Opens the document's file in the PDF viewer (its spector when there is one).</summary>
        public int ViewinPDFViewer(int iFileId, bool bEdit, bool bIsLatest, ref string rsErr)
        {
            // The newest spector of any document whose file is iFileId. When there is none, the
            // file itself is opened.
            int iSpecterFile = UtilData.ToInt(UtilData.Scalar(oTools, "SELECT A.FILE_ID FROM DOC_INFO_ASSO A JOIN DOC_INFO D ON D.IDOC_ID = A.LINK_OBJECT_ID " +
                "WHERE D.FILE_ID = @f AND A.ASSOCIATION_TYPE = @t ORDER BY A.CREATED_ON DESC LIMIT 1", "f", iFileId, "t", iSpecterType));
            return View_File(iSpecterFile > 0 ? iSpecterFile : iFileId, ref rsErr);
        }

        public void CallPDFViewer(string sPath, bool bRead, bool bWrite, int iSpecterId, bool bStamp, bool bSign)
        {
            string sErr = string.Empty;
            // Without read rights the user gets a message and nothing is opened.
            if (!bRead)
            {
                MessageBox.Show("You do not have the right to view this document.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // A message box appears only when View failed and left a message.
            if (View(sPath, ref sErr) < 1 && sErr.Length > 0)
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>1 when the document's (latest) spector is opened for commenting: a copy the user may write.</summary>
        public int OpenSpecterForCommenting(DataTable oDtSpecter, int iDocId, ref string rsErr)
        {
            return OpenForCommenting(oDtSpecter, iDocId, ref rsErr);
        }

        public int OpenDocForCommenting(DataTable oDtDoc, int iDocId, ref string rsErr)
        {
            return OpenForCommenting(oDtDoc, iDocId, ref rsErr);
        }

        // The copy is the user's commenting session of the document (DOCUMENT_COMMENTING: one row per login and document).
        private int OpenForCommenting(DataTable oDt, int iDocId, ref string rsErr)
        {
            // An empty or null table fails before anything is copied.
            if (oDt == null || oDt.Rows.Count == 0)
            {
                rsErr = "There is no file to comment on.";
                return -1;
            }
            string sPath = Path.Combine(Path.GetTempPath(), oTools.ApplicationName ?? "Document", "Comments");
            Directory.CreateDirectory(sPath);
            // Only the first row's FILE_ID is used, so callers put the file to comment on first.
            if (Copy_File(UtilData.ToInt(oDt.Rows[0]["FILE_ID"]), ref sPath, ref rsErr) < 1) return -1;
            DataRow oDoc = DocumentRow(iDocId);
            // The delete and insert run as one command text, keeping one row per login and
            // document. That row records the copy's path, the machine and the document's
            // VERSION_NO, or 0 when the document is unknown.
            UtilData.Execute(oTools, "DELETE FROM DOCUMENT_COMMENTING WHERE LOGIN_NAME = @l AND IDOC_ID = @d; INSERT INTO DOCUMENT_COMMENTING (LOGIN_NAME, PATH, IDOC_ID, MACHINE_NAME, VERSION_NO) VALUES (@l, @p, @d, @m, @v)",
                "l", oTools.LoginName, "p", sPath, "d", iDocId, "m", Environment.MachineName, "v", oDoc == null ? 0 : UtilData.ToInt(oDoc["VERSION_NO"]));
            return View(sPath, ref rsErr);
        }

        /// <summary>Asks which file to comment on: 1 the main document, 2 the commented one; rsFile is the one picked from disk for 3.</summary>
        public void OpenComment(ref int riOption, ref string rsFile)
        {
            // Yes, No and Cancel map to the three options on the next line.
            DialogResult eResult = MessageBox.Show("Open the main document for commenting?\r\nYes: main document, No: the last commented document.", oTools.ApplicationName,
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // Yes gives OpenMainDocument and No gives OpenCommentedDocument; Cancel, or closing
            // the box, gives NotSelected.
            riOption = eResult == DialogResult.Yes ? (int)OpenForCommentingOptions.OpenMainDocument
                : eResult == DialogResult.No ? (int)OpenForCommentingOptions.OpenCommentedDocument : (int)OpenForCommentingOptions.NotSelected;
        }

        /// <summary>Prints the documents of the lists (ids and revisions): Tables[0] tells for each whether it was sent to the printer.</summary>
        public int Print_BulkWeb(ArrayList aDocIds, ArrayList aRevNos, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // The status table is built here and returned in a new DataSet.
                DataTable oDt = new DataTable("PRINT_STATUS");
                foreach (string sCol in new[] { "IDOC_ID", "DOC_NO", "DOC_DESCRIPTION", "DOC_STATUS", "FILE_ID", "GENEALOGY_STRING", "GENO_KEY", "IS_PERMITTED", "ORIGINAL_F_NAME", "PRINT_FROM", "REVISION_NO", "VERSION_NO", "WATER_MARK" })
                    oDt.Columns.Add(sCol);
                // Ids and revisions are paired by index. An id that Convert.ToInt32 cannot read
                // throws, and the whole call then returns -1.
                for (int i = 0; i < aDocIds.Count; i++)
                {
                    DataRow oDoc = DocumentRow(Convert.ToInt32(aDocIds[i]));
                    // Unknown documents are skipped, so the table can have fewer rows than
                    // aDocIds.
                    if (oDoc == null) continue;
                    string sPath = Path.Combine(Path.GetTempPath(), oTools.ApplicationName ?? "Document", "Print");
                    Directory.CreateDirectory(sPath);
                    string sErr = string.Empty;
                    // A copy that fails does not stop the loop; that document is reported as not
                    // printed.
                    bool bCopied = Copy_File(UtilData.ToInt(oDoc["FILE_ID"]), ref sPath, ref sErr) == 1;
                    if (bCopied)
                    {
                        // The shell "print" verb sends the copy to its associated application. If
                        // that throws, the row is reported as not printed (IS_PERMITTED 0).
                        try { System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(sPath) { Verb = "print", UseShellExecute = true }); }
                        catch (Exception) { bCopied = false; }
                    }
                    // PRINT_FROM holds the copy's path. REVISION_NO takes the caller's revision at
                    // the same index, or the document's INT_REV_NO when aRevNos is shorter.
                    // GENEALOGY_STRING and WATER_MARK are left empty.
                    oDt.Rows.Add(oDoc["IDOC_ID"], oDoc["DOC_NO"], oDoc["DOC_DESCRIPTION"], oDoc["DOC_STATUS"], oDoc["FILE_ID"], "", oDoc["GENO_KEY"], bCopied ? 1 : 0,
                        oDoc["ORIGINAL_F_NAME"], sPath, i < aRevNos.Count ? aRevNos[i] : oDoc["INT_REV_NO"], oDoc["VERSION_NO"], "");
                }
                roDs = new DataSet();
                roDs.Tables.Add(oDt);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Print_BulkWeb");
                return -1;
            }
        }
    }
}
