/*
 * Runs the document operations, which reach the database and error log through a Tools reference
 * that only the ref constructor sets. Callers fill per-instance properties between calls.
 * Single-document lookups go through DocumentRow, which joins DOC_INFO with FILE_INDEX, so
 * check-out state, revision and file details come from one query. Methods return 1 on success and
 * -1 when a needed document is missing or an exception is caught, with the message in rsErr; some
 * return 0 for a negative answer. Errors go through LogError, which swallows its own failures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    /// <summary>The shared document operations behind many jobs: selection, check-out/in dialogs, files, spectors, mails.</summary>
    public partial class DocumentTools
    {
        public enum CopyPurpose { Copy, Checkout, View }
        /// <summary>
        /// The member names feed the mail subjects in SendMailForDocumentModification, so renaming
        /// a member changes the subject text.
        /// </summary>
        public enum DocumentModificationType { DocumentAdded, DocumentRelease, CANCEL_REVISION, CHECKED_IN, CommentFile, NEW_REVISION, UploadFile }
        public enum OpenForCommentingOptions { NotSelected, OpenMainDocument, OpenCommentedDocument }
        /// <summary>
        /// CachePrviewPage treats any value other than SavePageSettings as a read.
        /// </summary>
        public enum PreviewCacheOperation { GetPageSettings, SavePageSettings }

        /// <summary>1 when the user asked not to see the check-out window again.</summary>
        public static int iChkOutWindowHide = -1;

        /// <summary>
        /// Null after the parameterless constructor; any method that queries the database then
        /// fails, and LogError's own failure is swallowed.
        /// </summary>
        private Tools oTools;

        public List<int> SelectedDataRowHandles { get; private set; }
        public DataTable oDtCheckinDetails { get; set; }
        public string AttFileFromDisk { get; set; }
        public bool Folder_Cout_Value { get; set; }
        public int FromBulkUpdate { get; set; }
        public bool IsviewerSet { get; set; }
        public int iDocumenIdForViewing { get; set; } = -1;
        public int iUser_Viewer { get; set; }
        public int DocID { get; set; } = -1;
        public bool LatestDoc { get; set; }
        public int OrderId { get; set; } = -1;
        public int RevNo { get; set; } = -1;
        public DataSet SucessRows { get; set; }
        public bool bFromAutoCadPlugin { get; set; }
        /// <summary>
        /// Read by SendMailForDocumentModification through .Length, so it must not be set to null.
        /// </summary>
        public string sParentDocNo { get; set; } = string.Empty;

        /// <summary>
        /// Creates an empty CHECKIN_DETAILS table so oDtCheckinDetails is set as soon as the object
        /// exists.
        /// </summary>
        public DocumentTools()
        {
            oDtCheckinDetails = NewCheckinDetails();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the check-in table is created here too, then
        /// keeps the Tools reference it is given.
        /// </summary>
        public DocumentTools(ref Tools roTools) : this()
        {
            oTools = roTools;
        }

        /// <summary>
        /// Columns added by name only are string-typed, so every check-in value, ids included, is
        /// held as text.
        /// </summary>
        private static DataTable NewCheckinDetails()
        {
            DataTable oDt = new DataTable("CHECKIN_DETAILS");
            foreach (string sCol in new[] { "IDOC_ID", "INT_REV_NO", "FILE_ID", "ORIGINAL_F_NAME", "CIN_PATH", "CIN_COMMENT" })
                oDt.Columns.Add(sCol);
            return oDt;
        }

        private void LogError(Exception ex, string sMethod)
        {
            // Wrapped so that a failure while logging, such as a null oTools, does not replace the
            // exception being handled.
            try
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, sMethod, "DocumentTools", " Utilities");
            }
            catch { }
        }

        /// <summary>The current document row with its file row (DOC_INFO joined to FILE_INDEX).</summary>
        private DataRow DocumentRow(int iDocId)
        {
            // The left join keeps a document without a file row, with its file columns DBNull.
            DataTable oDt = UtilData.Query(oTools,
                "SELECT D.IDOC_ID, D.DOC_NO, D.SHEET_NO, D.INT_REV_NO, D.VERSION_NO, D.GENO_KEY, D.ORDER_ID, D.DOC_STATUS, D.DOC_DESCRIPTION, D.FILE_COMPOSITION, " +
                "D.FILE_ID, F.ORIGINAL_F_NAME, F.FILE_TYPE, F.COUT_BY, F.COUT_PATH, F.COUT_ON, F.COUT_MCID, F.COUT_COMMENT, F.IS_CHECKEDOUT, F.VAULT_PATH " +
                "FROM DOC_INFO D LEFT JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE D.IDOC_ID = @id", "id", iDocId);
            // null when no document has the id; callers turn that into "The document does not
            // exist." The row stays in the query's table, which Get_DocumentDetails uses.
            return oDt.Rows.Count > 0 ? oDt.Rows[0] : null;
        }

        /// <summary>Whether the document is checked out: 1 in riIsCheckedOut, else 0.</summary>
        public int IsCheckedout(int iDocId, ref int riIsCheckedOut, ref string rsErr)
        {
            try
            {
                riIsCheckedOut = 0;
                DataRow oDr = DocumentRow(iDocId);
                if (oDr == null)
                {
                    rsErr = "The document does not exist.";
                    return -1;
                }
                // Checked out means COUT_BY is not blank; a DBNull converts to "", so a document
                // without a file row reads as not checked out.
                if (Convert.ToString(oDr["COUT_BY"]).Trim().Length > 0)
                    riIsCheckedOut = 1;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "IsCheckedout");
                return -1;
            }
        }

        /// <summary>Returns 1 when the document is free to check out; else 0 with who holds it.</summary>
        public int ValidateDocAlreadyCheckout(int iDocId, ref string rsErr)
        {
            try
            {
                DataRow oDr = DocumentRow(iDocId);
                if (oDr == null)
                {
                    rsErr = "The document does not exist.";
                    return -1;
                }
                string sCoutBy = Convert.ToString(oDr["COUT_BY"]).Trim();
                // No holder gives 1; a holder gives 0 with the document number and the holder's
                // login in rsErr.
                if (sCoutBy.Length == 0)
                    return 1;
                rsErr = "Document " + Convert.ToString(oDr["DOC_NO"]) + " is already checked out by " + sCoutBy + ".";
                return 0;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "ValidateDocAlreadyCheckout");
                return -1;
            }
        }

        /// <summary>Whether the revision is the latest one of the document (0 = current revision).</summary>
        public int IsLatest(int iDocId, int iRevNo, ref bool rbIsLatest, ref string rsErr)
        {
            // Same check with the latest revision number discarded.
            int iLatestRevNo = -1;
            return IsLatest(iDocId, iRevNo, ref rbIsLatest, ref iLatestRevNo, ref rsErr);
        }

        public int IsLatest(int iDocId, int iRevNo, ref bool rbIsLatest, ref int riLatestRevNo, ref string rsErr)
        {
            try
            {
                DataRow oDr = DocumentRow(iDocId);
                if (oDr == null)
                {
                    rsErr = "The document does not exist.";
                    return -1;
                }
                riLatestRevNo = UtilData.ToInt(oDr["INT_REV_NO"]);
                // A revision of 0 or less means "current" and is always latest; with a stored
                // INT_REV_NO of 3, iRevNo 3 or 0 gives true and 2 gives false.
                rbIsLatest = iRevNo <= 0 || iRevNo == riLatestRevNo;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "IsLatest");
                return -1;
            }
        }

        public int IsDocumentExists(int iDocId, ref bool rbExists, ref string rsErr)
        {
            try
            {
                // rbExists is true when Scalar returns anything other than null for the SELECT 1
                // probe.
                rbExists = UtilData.Scalar(oTools, "SELECT 1 FROM DOC_INFO WHERE IDOC_ID = @id", "id", iDocId) != null;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "IsDocumentExists");
                return -1;
            }
        }

        /// <summary>The document's row (DOC_INFO with its file) as Tables[0].</summary>
        public int Get_DocumentDetails(int iDocId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataRow oDr = DocumentRow(iDocId);
                if (oDr == null)
                {
                    rsErr = "The document does not exist.";
                    return -1;
                }
                roDs = new DataSet();
                // The query's table holds only this one row, so it is added directly rather than
                // copied.
                roDs.Tables.Add(oDr.Table);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Get_DocumentDetails");
                return -1;
            }
        }

        /// <summary>The rows of every document of roDsIn's first table (IDOC_ID).</summary>
        public int Get_DocumentDetails(DataSet oDsIn, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataTable oDtOut = null;
                foreach (DataRow oDrIn in oDsIn.Tables[0].Rows)
                {
                    DataRow oDr = DocumentRow(UtilData.ToInt(oDrIn["IDOC_ID"]));
                    if (oDr == null) continue;
                    // The output schema is cloned from the first document found; ImportRow then
                    // copies rows that each come from a separate query table.
                    if (oDtOut == null) oDtOut = oDr.Table.Clone();
                    oDtOut.ImportRow(oDr);
                }
                roDs = new DataSet();
                // Ids with no document are skipped; when none is found roDs has no tables, so
                // callers must check Tables.Count before using Tables[0].
                if (oDtOut != null) roDs.Tables.Add(oDtOut);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Get_DocumentDetails");
                return -1;
            }
        }

        public int Get_NextDocumentObjectID(ref int riDocId, ref string rsErr)
        {
            try
            {
                // The id comes from the "NEXT_IDOC_ID" sequence through UtilData.NextId.
                riDocId = UtilData.NextId(oTools, "NEXT_IDOC_ID");
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Get_NextDocumentObjectID");
                return -1;
            }
        }

        /// <summary>Returns 1 when no document has the number; riCount is how many have it.</summary>
        public int CheckDocNumberAvailability(int iDocId, string sDocNo, ref int riCount, ref string rsErr)
        {
            try
            {
                // The document's own id is excluded, so keeping its current number counts as
                // available; e.g. two other documents with the number give riCount 2 and a return
                // of 0.
                riCount = Convert.ToInt32(UtilData.Scalar(oTools, "SELECT COUNT(*) FROM DOC_INFO WHERE DOC_NO = @no AND IDOC_ID <> @id", "no", sDocNo, "id", iDocId));
                return riCount == 0 ? 1 : 0;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "CheckDocNumberAvailability");
                return -1;
            }
        }
    }
}
