/*
 * Saves and describes the external reference files (xrefs) of a drawing. AddXreftoWrench picks the
 * required first-level xref rows of the FILES table that are not yet stored. It builds one
 * check-in row for each, sends them all in a single AddDocument call, then uploads each accepted
 * file and marks its FILES row stored. CreateXref_Detail_Table builds a link table by matching
 * FILES rows to stored documents by file name and fills unmatched rows from DOC_LINK_DEFAULTS; in
 * mode 1 it also adds the stored links of the main revision. The ShowReferenceHandler overloads
 * open frmReferenceHandler modally and copy back its xref set and flags, and the last helpers
 * query, delete or default-save linked files. Most methods return 1 for success and -1 for
 * failure, with the text in a ref string, and they share oTools and the class fields
 * iAddedAsReleased, iFetch_Mode, iFetch_Option and oDtCheckinDetails.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Linq;

using Shared;
using Nucleus_GateWay;
using Workflow;
using Utilities;
using FileManager;
using CustomProperties;
using System.Diagnostics;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region xref handling

        /// <summary>
        /// Returns -1 when there is nothing to add or on any failure. It returns 1 once at least
        /// one check-in row was built, or when the main or a circular xref was met. Every selected
        /// file's row in oDsXrefs.FILES is updated in place (PROCESS_ID, then IDOC_ID, REVISION_NO
        /// and WRENCH_STATUS for files stored).
        /// </summary>
        public int AddXreftoWrench(DataSet oDsDoc_Details, DataSet oDsXrefs, Utilities.DocumentTools oU_DocumentTools, Custom oCustomProperties, DataSet oDsCustomProperties, ref string sErr)
        {
            // Stays -1 when the guards below return early.
            int iReturnValue = -1;

            string sDocDate = string.Empty;

            string sFullFilePath = string.Empty;
            int iFileID = -1;

            int iDocID_Ref = -1;
            int iXrefFileStatus = 0;
            // 0 unless the xref's IS_DEPENDENT parses to 1, in which case it takes the class field
            // iAddedAsReleased.
            int iXrefAddedAsReleased = 0;

            int iDocType = 1;
            int iGeno_Key = 0;
            string sDoc_No = string.Empty;
            string sDoc_Desc = string.Empty;
            string sSheetNo = string.Empty;
            int iSheetCount = 1;
            string sSheetSize = string.Empty;

            int iOrderId_Der = 0;
            string sRevisionNo_Der = string.Empty;
            int iRevSeriesId_Der = 0;

            string sFileExt = string.Empty;
            string sCheckInBy_Der = string.Empty;
            string sCheckInDateTime_Der = string.Empty;
            string sOriginalDwgName_Der = string.Empty;
            string sFileName_Der = string.Empty;
            // Set by the main file or a circular row and never reset inside the loop, so one such
            // row anywhere makes the final result 1 unless an upload error follows.
            bool IsMainXref = false;

            Nucleus_GateWay.cDocument oCDocument;
            Nucleus_GateWay.cFileManager oCFileManager;
            NucleusEnumerators.ReturnCode_Nucleus oReturnCode_Nucleus = NucleusEnumerators.ReturnCode_Nucleus.Unknown;
            DataSet oDsCheckIn_Schema = new DataSet();
            DataRow oDrw_CheckIn = null;


            string sErrOnFailure = string.Empty;
            string sServerFileName = string.Empty;
            int iFileSize = 0;

            // Any failed upload or ManageFile sets this to 1; the remaining files are still
            // processed, but the method then returns -1 with message M_6914.
            int iXreferror = 0;
            try
            {
               

                // If the set has tables but none named FILES, the indexer gives null, the access
                // throws, and the catch returns -1.
                if (!(oDsXrefs != null && oDsXrefs.Tables.Count > 0 && oDsXrefs.Tables["FILES"].Rows.Count > 0))
                {
                    return iReturnValue;
                }
                // PROCESS_ID ties each FILES row to its check-in row, and later to the server's
                // result row when the uploads are matched back.
                if (!oDsXrefs.Tables["FILES"].Columns.Contains("PROCESS_ID"))
                {
                    oDsXrefs.Tables["FILES"].Columns.Add("PROCESS_ID", typeof(int));
                }

                // Keeps rows that are not the root, sit on the first level, are not yet stored
                // (WRENCH_STATUS 0), have no children and are required. SaveXrefsWithDefaults uses
                // the same filter.
                DataRow[] oDrwXref = oDsXrefs.Tables["FILES"].Select("IS_ROOT = 0 AND IS_FIRST_LEVEL = 1 AND  WRENCH_STATUS = 0 AND HAS_CHILD = 0 AND REQUIRED = 1");
                if (!(oDrwXref != null && oDrwXref.Length > 0))
                {
                    return iReturnValue;
                }

                // This one cDocument supplies the CHECK_IN schema, receives the bulk AddDocument
                // call and later handles ManageFile for each uploaded file, so all three steps
                // share it.
                oCDocument = new Nucleus_GateWay.cDocument(ref oTools);
                //687
                if (oCDocument.GetSchema_Document(NucleusEnumerators.Document.Operations.CHECK_IN, ref oDsCheckIn_Schema, ref sErrOnFailure) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new Exception(sErrOnFailure);
                }

                ///**Read the XREF**/
                int iProcessId = 0;
                // iProcessId counts every selected row, including skipped ones, so ids can have
                // gaps: with three rows where the second is circular, the check-in rows get ids 1
                // and 3.
                foreach (DataRow oDr_Xref in oDrwXref)
                {
                    iProcessId++;
                    // A new row is made for each xref, but it is added to INPUT_MAIN only at the
                    // end of the else branch; rows for the main or a circular file are dropped
                    // unadded.
                    oDrw_CheckIn = oDsCheckIn_Schema.Tables["INPUT_MAIN"].NewRow();

                    // The main file itself gets no check-in row; it only makes the result 1.
                    if (oDr_Xref["FILE_NAME"].ToString() == Tools.sXrefMainFile)
                    {
                        IsMainXref = true;
                    }
                    else
                    {
                        //700
                        if (oDr_Xref["CIRCULAR_REF"] != null && oDr_Xref["CIRCULAR_REF"] != DBNull.Value)
                        {
                            // A non-numeric CIRCULAR_REF makes Convert.ToInt32 throw, which ends
                            // the whole method with -1.
                            if (Convert.ToInt32(oDr_Xref["CIRCULAR_REF"].ToString()) == 1)
                            {
                                IsMainXref = true;
                                continue;
                            }
                        }

                        //687
                        if (oTools.GetDate(ref sDocDate, ref sErr) < 1)
                        {
                            // GetDate results below 1 mean failure; its message in sErr becomes
                            // the exception text.
                            throw new Exception(sErr);
                        }
                        // The server date is rewritten as yyyy/MM/dd HH:mm under en-US formatting.
                        sDocDate = Convert.ToDateTime(sDocDate).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                        sFullFilePath = oDr_Xref["FILE_PATH"].ToString();

                        // Only the file name part of the path is shown in the progress message.
                        oTools.Msg("Saving external link: '" + System.IO.Path.GetFileName(sFullFilePath) + "'");
                        // A blank GENOKEY skips only this assignment; the conversion for iGeno_Key
                        // below still needs a number and throws on blank.
                        if (oDsDoc_Details.Tables["SOURCE_DATA"].Rows[0]["GENOKEY"].ToString().Trim() != "")
                        {
                            oTools.GenoKey = Convert.ToInt32(oDsDoc_Details.Tables["SOURCE_DATA"].Rows[0]["GENOKEY"].ToString());
                        }
                        iOrderId_Der = Convert.ToInt32(oDsDoc_Details.Tables["SOURCE_DATA"].Rows[0]["IORDER_ID"].ToString());
                        // With an order id above 0 and a non-blank ORDER_DESC, DOC_NO is the
                        // description, a dash and the file name. For example, description ORD1 and
                        // file A.DWG give ORD1-A.DWG. Otherwise DOC_NO is the bare file name.
                        string sOrderDesc = oDsDoc_Details.Tables["SOURCE_DATA"].Rows[0]["ORDER_DESC"].ToString();
                        iDocID_Ref = GenerateDocID(oU_DocumentTools);
                        //689
                        if (iOrderId_Der > 0 && sOrderDesc.Trim().Length > 0)
                            sDoc_No = sOrderDesc.Trim() + "-" + oDr_Xref["FILE_NAME"].ToString();
                        else
                            sDoc_No = oDr_Xref["FILE_NAME"].ToString();
                        // Every xref takes the genealogy key, user revision and revision series of
                        // the main document's SOURCE_DATA, not values of its own.
                        iGeno_Key = Convert.ToInt32(oDsDoc_Details.Tables["SOURCE_DATA"].Rows[0]["GENOKEY"].ToString());
                        sRevisionNo_Der = oDsDoc_Details.Tables["SOURCE_DATA"].Rows[0]["USER_REV_NO"].ToString();
                        iRevSeriesId_Der = Convert.ToInt32(oDsDoc_Details.Tables["SOURCE_DATA"].Rows[0]["IREV_ID"].ToString());
                        sDoc_Desc = oDr_Xref["FILE_NAME"].ToString();
                        //251802
                        //676
                        sOriginalDwgName_Der = oDr_Xref["FILE_NAME"].ToString();
                        sSheetNo = "1";
                        // IS_DEPENDENT decides release status; a blank or non-numeric value counts
                        // as 0.
                        string sAddedAsRelease = oDr_Xref["IS_DEPENDENT"].ToString();
        
                        if (!int.TryParse(sAddedAsRelease, out iXrefFileStatus))
                        {
                            iXrefFileStatus = 0;
                        }
                        // Reset on each pass because the variable lives outside the loop and would
                        // otherwise carry one file's status to the next.
                        iXrefAddedAsReleased = 0;
                        if (iXrefFileStatus == 1)
                        {
                            iXrefAddedAsReleased = iAddedAsReleased;
                        }
                        // An empty SHEET_SIZE is sent as the literal text NULL.
                        if (oDsDoc_Details.Tables["SOURCE_DATA"].Rows[0]["SHEET_SIZE"].ToString() != string.Empty)
                        {
                            sSheetSize = oDsDoc_Details.Tables["SOURCE_DATA"].Rows[0]["SHEET_SIZE"].ToString();
                        }
                        else
                        {
                            sSheetSize = "NULL";
                        }

                        sFileExt = System.IO.Path.GetExtension(oDr_Xref["FILE_NAME"].ToString().ToUpper());
                        sCheckInBy_Der = oTools.LoginName;
                        sCheckInDateTime_Der = sDocDate;
                        sFileName_Der = oDr_Xref["FILE_NAME"].ToString();

                        sFullFilePath = oDr_Xref["FILE_PATH"].ToString().ToUpper();
                        string sLastWriteDate = string.Empty;
                        if (sFullFilePath != "")
                        {
                            sLastWriteDate = File.GetLastWriteTime(sFullFilePath).ToString();
                            if (sLastWriteDate != "")
                            {
                                sLastWriteDate = Convert.ToDateTime(sLastWriteDate).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }
                        
                        // TryParse sets 0 for a blank or non-numeric FETCH_MODE or FETCH_OPTION.
                        int iFetchModeDef3 = 0;
                        int iFetchOptDef3 = 0;
                        if (oDsDoc_Details.Tables["SOURCE_DATA"].Rows[0] != null)
                        {
                            int.TryParse(oDsDoc_Details.Tables["SOURCE_DATA"].Rows[0]["FETCH_MODE"].ToString(), out iFetchModeDef3);
                            int.TryParse(oDsDoc_Details.Tables["SOURCE_DATA"].Rows[0]["FETCH_OPTION"].ToString(), out iFetchOptDef3);
                        }

                        // The same id goes on both rows so the server's result row can be traced
                        // back to the FILES row after AddDocument.
                        oDr_Xref["PROCESS_ID"] = iProcessId;
                        oDrw_CheckIn["PROCESS_ID"] = iProcessId;

                        oDrw_CheckIn["DOC_TYPE"] = iDocType;
                        oDrw_CheckIn["GENO_KEY"] = iGeno_Key;
                        oDrw_CheckIn["DOC_NO"] = sDoc_No;
                        oDrw_CheckIn["DOC_DESCRIPTION"] = sDoc_Desc;
                        oDrw_CheckIn["SHEET_NO"] = sSheetNo;
                        oDrw_CheckIn["NO_OF_SHEETS"] = iSheetCount;
                        oDrw_CheckIn["SHEET_SIZE"] = sSheetSize;
                        oDrw_CheckIn["ORDER_ID"] = iOrderId_Der;
                        oDrw_CheckIn["REV_SERIES_ID"] = iRevSeriesId_Der;
                        // REV_NO_INDEX comes from the xref row itself, unlike the other revision
                        // values.
                        oDrw_CheckIn["REV_NO_INDEX"] = oDr_Xref["REV_NO_ID"];
                        oDrw_CheckIn["IS_RELEASED"] = iXrefAddedAsReleased;

                        //768201
                        oDrw_CheckIn["FETCH_MODE"] = iFetchModeDef3;
                        oDrw_CheckIn["FETCH_OPTION"] = iFetchOptDef3;
                        

                        oDsCheckIn_Schema.Tables["INPUT_MAIN"].Rows.Add(oDrw_CheckIn);
                        oDsCheckIn_Schema.AcceptChanges();
                        oDr_Xref.AcceptChanges();

                        // Marks that at least one check-in row exists for the bulk call.
                        iReturnValue = 1;
                    }
                }

                #region bulk xref
                // All check-in rows go to the server in one AddDocument call below. Afterwards,
                // the rows marked _PROCESS_STATUS_ 1 are read for IDOC_ID, FILE_ID and GENO_KEY to
                // drive the upload.
                if (oDsCheckIn_Schema.Tables["INPUT_MAIN"].Rows.Count > 0)
                {
                    ////Custom properties assigning
                    if (oDsCheckIn_Schema != null && oDsCheckIn_Schema.Tables.Contains("INPUT_DOC_CORRESPONDENCE"))
                    {
                        if (oDsCheckIn_Schema.Tables["INPUT_DOC_CORRESPONDENCE"].Columns.Contains("FETCH_MODE"))
                        {
                            for (int iRow = 0; iRow < oDsCheckIn_Schema.Tables["INPUT_DOC_CORRESPONDENCE"].Rows.Count; iRow++)
                            {
                                oDsCheckIn_Schema.Tables["INPUT_DOC_CORRESPONDENCE"].Rows[iRow]["FETCH_MODE"] = 1;
                            }
                        }
                    }

                    ////
                    oReturnCode_Nucleus = oCDocument.AddDocument(ref oDsCheckIn_Schema, ref sErrOnFailure, false, true);

                    ////Process XRef uploading
                    DataRow[] oDrIndex = oDsCheckIn_Schema.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = 1");
                    // Only rows the server marked _PROCESS_STATUS_ = 1 get a file uploaded. Rows it
                    // rejected are not counted as errors here.
                    if (oDrIndex != null && oDrIndex.Length > 0)
                    {
                        // Created only when at least one row was accepted.
                        oCFileManager = new Nucleus_GateWay.cFileManager(ref oTools);

                        string sFilePath = string.Empty;
                        for (int iRow = 0; iRow < oDrIndex.Length; iRow++)
                        {
                            // Finds the FILES row that produced this result row. An empty match
                            // makes the [0] index throw, which ends the method with -1.
                            DataRow[] oDr_Ref = oDsXrefs.Tables["FILES"].Select("PROCESS_ID = " + oDrIndex[iRow]["PROCESS_ID"]);
                            // Cleared on each pass so a failed file cannot reuse the previous
                            // file's path, size or server name.
                            sFilePath = string.Empty;
                            sErrOnFailure = string.Empty;
                            sFileName_Der = string.Empty;
                            iFileSize = 0;

                            sFilePath = oDr_Ref[0]["FILE_PATH"].ToString();
                            sFileName_Der = oDr_Ref[0]["FILE_NAME"].ToString();

                            sServerFileName = string.Empty;
                            iFileID = -1;
                            iDocID_Ref = -1;
                            // On a non-numeric value TryParse stores 0, not the -1 set just above.
                            int.TryParse(oDrIndex[iRow]["IDOC_ID"].ToString(), out iDocID_Ref);
                            int.TryParse(oDrIndex[iRow]["FILE_ID"].ToString(), out iFileID);

                            // An upload result other than 1 flags the error and moves to the next
                            // file; that FILES row keeps WRENCH_STATUS 0. A non-numeric GENO_KEY
                            // makes int.Parse throw.
                            if (oCFileManager.UploadFile(sFilePath, ref sServerFileName, ref iFileSize, ref sErrOnFailure, int.Parse(oDrIndex[iRow]["GENO_KEY"].ToString()), null) != 1)
                            {
                                iXreferror = 1;
                                continue;
                            }

                            string sOriginalFileName = string.Empty;

                            // With an empty path sOriginalFileName stays empty; otherwise
                            // GetOriginalFileName fills it from the path.
                            if (sFilePath.Length > 0)
                            {
                                string sPath = string.Empty;
                                string sFileNamewithoutOrder = string.Empty;
                                GetOriginalFileName(sFilePath, out sPath, out sOriginalFileName, out sFileNamewithoutOrder);
                            }
         
                            // ManageFile gets the FILE_ID from the server row plus the local and
                            // server names and size. Any result other than Success flags the error
                            // and leaves the FILES row unstored.
                            if (oCDocument.ManageFile(ref iFileID, sFileName_Der, sServerFileName, sFilePath, iFileSize, ref sErrOnFailure, sOriginalFileName, NucleusEnumerators.Document.DocumentType.Unknown, 0) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                            {
                                iXreferror = 1;
                                continue;
                            }

                            // Marks the xref stored with the new IDOC_ID and revision 0.
                            // WRENCH_STATUS 1 keeps the selection at the top of this method from
                            // picking the file again.
                            oDr_Ref[0]["IDOC_ID"] = iDocID_Ref;
                            oDr_Ref[0]["REVISION_NO"] = 0;
                            oDr_Ref[0]["WRENCH_STATUS"] = 1;
                            oDsXrefs.Tables["FILES"].AcceptChanges();

                        }
                    }
                }

                #endregion bulk xref

                // Makes the result 1 even when every selected row was main or circular, but an
                // upload error below still overrides it to -1.
                if (IsMainXref)
                    iReturnValue = 1;
                if (iXreferror == 1)
                {
                    // Replaces any earlier text in sErr with message M_6914.
                    sErr = WMsg.MsgManager.GetMessage("M_6914");
                    iReturnValue = -1;
                }


                // Commits the PROCESS_ID and stored-state edits made to the caller's set.
                oDsXrefs.AcceptChanges();
                oDsXrefs.Tables["FILES"].AcceptChanges();


            }
            catch (Exception ex)
            {
                // An exception with an empty message leaves any earlier sErr in place. The return
                // value is always -1 after a throw.
                iReturnValue = -1;
                // An exception with an empty message leaves any earlier sErr in place.
                if (!ex.Message.Equals(""))
                    sErr = ex.Message;

                try
                {
                    // A failure while logging is swallowed so the caller still gets -1.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch { }
            }
            return iReturnValue;
        }

        #endregion

        #region  xref handling


        /// <summary>
        /// Builds or updates oDsLinks: table 0 holds the FILES rows with document values. In mode 1
        /// it also has DELETED_LIST and DB_LINK_LIST, copied from the links stored for MAIN_IDOC_ID
        /// and MAIN_IREV_NO. Returns 1, or -1 with ErrorOnFailure set.
        /// </summary>
        public int CreateXref_Detail_Table(DataSet oDsXrefs, ref DataSet oDsLinks, DataSet oDsDocumentDetails, ref string ErrorOnFailure)
        {
            try
            {

                string[] sExecute;
                DataSet oDsXDetails;

                // Null or table-less input is treated as a file without xrefs.
                if (oDsXrefs == null || oDsXrefs.Tables.Count == 0)
                    throw new Exception("Selected file does not have any xrefs");

                // CREATION_DATA must hold a row; its MODE, MAIN_IDOC_ID and MAIN_IREV_NO are read
                // throughout.
                if (oDsDocumentDetails == null || oDsDocumentDetails.Tables.Count == 0 || oDsDocumentDetails.Tables["CREATION_DATA"].Rows.Count == 0)
                    throw new Exception("Incomplete document details.");

                // Mode 0 needs FILES rows and runs one query. Any other MODE takes the else branch
                // with room for two queries.
                if (Convert.ToInt32(oDsDocumentDetails.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 0) //Add as new mode
                {
                    if (oDsXrefs.Tables["FILES"].Rows.Count == 0)
                    {
                        throw new Exception("Selected file does not have any xrefs");
                    }
                    sExecute = new string[1];
                }
                else //Version as new mode
                {
                    ////Load xref table with linked xrefs from DB
                    if (oDsXrefs.Tables["FILES"].Rows.Count == 0 && !IsXrefsExistsInDB(Convert.ToInt32(oDsDocumentDetails.Tables["CREATION_DATA"].Rows[0]["MAIN_IDOC_ID"].ToString()),
                        Convert.ToInt32(oDsDocumentDetails.Tables["CREATION_DATA"].Rows[0]["MAIN_IREV_NO"].ToString())))
                    {
                        // Reached when FILES is empty and IsXrefsExistsInDB finds no
                        // DOC_INFO_LINKS rows for the main revision. An empty FILES table with
                        // stored links passes.
                        throw new Exception("Selected file does not have any xrefs");
                    }
                    sExecute = new string[2];
                }

                // Each file name, passed through oTools.CompileSQL and uppercased, adds an OR
                // clause. For names CompileSQL leaves unchanged, files a.dwg and b.dwg give OR ...
                // N'A.DWG' OR ... N'B.DWG'.
                string sExpression = string.Empty;
                foreach (DataRow drw in oDsXrefs.Tables["FILES"].Rows)
                {
                    sExpression = sExpression + " OR FI.ORIGINAL_F_NAME =  N'" + oTools.CompileSQL(drw["FILE_NAME"].ToString()).ToUpper() + "'";
                }

                // The fixed IDOC_ID comparison lets each name clause start with OR; with no FILES
                // rows the filter is that comparison alone. The result becomes table 0, ordered by
                // DOC_NO.
                sExecute[0] = "*, SELECT DOC_INFO.IDOC_ID, DOC_INFO.DOC_NO, DOC_INFO.INT_REV_NO as REVISION_NO, DOC_INFO.REV_NO_VALUE, DOC_INFO.DOC_DESCRIPTION,  " +
                    "FI.ORIGINAL_F_NAME, DOC_INFO.SHEET_NO,DOC_INFO.GENO_KEY,GENEALOGY.GENEALOGY_STRING, DOC_SIZE_MSTR.SHT_SIZE, DOC_SIZE_MSTR.SHT_DESC " +
                    "FROM DOC_INFO LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID LEFT OUTER JOIN GENEALOGY ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY " +
                    "LEFT JOIN DOC_SIZE_MSTR ON DOC_SIZE_MSTR.SHT_SIZE = DOC_INFO.SHEET_SIZE WHERE DOC_INFO.IDOC_ID = -999 " + sExpression + " ORDER BY DOC_NO";

                // Mode 1 adds a second query, which becomes table 1. It lists the documents linked
                // to the main revision from both DOC_INFO and DOC_INFO_REV. The DOC_INFO_REV half
                // uses inner joins, so those rows need a FILE_INDEX and a GENEALOGY record to
                // appear.
                if (Convert.ToInt32(oDsDocumentDetails.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 1) //Version as new mode
                {
                    sExecute[1] = "*, SELECT DOC_INFO.IDOC_ID, DOC_INFO.INT_REV_NO as REVISION_NO, DOC_INFO.DOC_NO, DOC_INFO.REV_NO_VALUE, DOC_INFO.DOC_DESCRIPTION,  " +
                        "FI.ORIGINAL_F_NAME, DOC_INFO.SHEET_NO, DOC_INFO.GENO_KEY,GENEALOGY.GENEALOGY_STRING, DOC_SIZE_MSTR.SHT_SIZE, DOC_SIZE_MSTR.SHT_DESC " +
                        "FROM DOC_INFO LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID LEFT OUTER JOIN GENEALOGY ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY " +
                        "INNER JOIN DOC_INFO_LINKS ON DOC_INFO.IDOC_ID = DOC_INFO_LINKS.X_IDOC_ID AND DOC_INFO.INT_REV_NO = DOC_INFO_LINKS.X_INT_REV_NO LEFT JOIN DOC_SIZE_MSTR ON DOC_INFO.SHEET_SIZE = DOC_SIZE_MSTR.SHT_SIZE " +
                        "WHERE DOC_INFO_LINKS.IDOC_ID = " + Convert.ToInt32(oDsDocumentDetails.Tables["CREATION_DATA"].Rows[0]["MAIN_IDOC_ID"].ToString()).ToString() +
                        " AND DOC_INFO_LINKS.INT_REV_NO = " + Convert.ToInt32(oDsDocumentDetails.Tables["CREATION_DATA"].Rows[0]["MAIN_IREV_NO"].ToString()).ToString() +
                        " UNION " +
                        "SELECT DOC_INFO_REV.IDOC_ID, DOC_INFO_REV.INT_REV_NO as REVISION_NO, DOC_INFO_REV.DOC_NO, DOC_INFO_REV.REV_NO_VALUE, DOC_INFO_REV.DOC_DESCRIPTION,   " +
                        "FILE_INDEX.ORIGINAL_F_NAME, DOC_INFO_REV.SHEET_NO, DOC_INFO_REV.GENO_KEY,GENEALOGY.GENEALOGY_STRING , DOC_SIZE_MSTR.SHT_SIZE, DOC_SIZE_MSTR.SHT_DESC " +
                        "FROM DOC_INFO_REV INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO_REV.FILE_ID   " +
                        "INNER JOIN GENEALOGY ON DOC_INFO_REV.GENO_KEY = GENEALOGY.GENO_KEY INNER JOIN DOC_INFO_LINKS ON DOC_INFO_REV.IDOC_ID = DOC_INFO_LINKS.X_IDOC_ID AND DOC_INFO_REV.INT_REV_NO = DOC_INFO_LINKS.X_INT_REV_NO LEFT JOIN DOC_SIZE_MSTR ON DOC_INFO_REV.SHEET_SIZE = DOC_SIZE_MSTR.SHT_SIZE " +
                        "WHERE  DOC_INFO_LINKS.IDOC_ID = " + Convert.ToInt32(oDsDocumentDetails.Tables["CREATION_DATA"].Rows[0]["MAIN_IDOC_ID"].ToString()).ToString() +
                        " AND DOC_INFO_LINKS.INT_REV_NO = " + Convert.ToInt32(oDsDocumentDetails.Tables["CREATION_DATA"].Rows[0]["MAIN_IREV_NO"].ToString()).ToString();
                }


                oDsXDetails = new DataSet();

                // GetData results below 1 are failures and carry their text in ErrorOnFailure.
                if (oTools.GetData(oTools.Native, sExecute, ref oDsXDetails, ref ErrorOnFailure) < 1)
                    throw new Exception(ErrorOnFailure);
                if (oDsXDetails == null || oDsXDetails.Tables.Count == 0)
                    throw new Exception("Failed to read linking information");

                // A caller-supplied non-empty oDsLinks is updated in place and gets no new tables.
                // A new one starts as a copy of FILES, so edits below never reach oDsXrefs.
                if (oDsLinks == null || oDsLinks.Tables.Count == 0) //both or any might not be available
                {
                    oDsLinks = new DataSet();
                    oDsLinks.Tables.Add(oDsXrefs.Tables["FILES"].Copy());

                    ////Add missing columns for updates from alredy stored information
                    if (!oDsLinks.Tables[0].Columns.Contains("DOC_NO"))
                        oDsLinks.Tables[0].Columns.Add("DOC_NO", typeof(string));

                    if (!oDsLinks.Tables[0].Columns.Contains("REV_NO_VALUE"))
                        oDsLinks.Tables[0].Columns.Add("REV_NO_VALUE", typeof(string));

                    if (!oDsLinks.Tables[0].Columns.Contains("DOC_DESCRIPTION"))
                        oDsLinks.Tables[0].Columns.Add("DOC_DESCRIPTION", typeof(string));

                    if (!oDsLinks.Tables[0].Columns.Contains("SHEET_NO"))
                        oDsLinks.Tables[0].Columns.Add("SHEET_NO", typeof(string));

                    if (!oDsLinks.Tables[0].Columns.Contains("GENO_KEY"))
                        oDsLinks.Tables[0].Columns.Add("GENO_KEY", typeof(string));

                    if (!oDsLinks.Tables[0].Columns.Contains("GENEALOGY_STRING"))
                        oDsLinks.Tables[0].Columns.Add("GENEALOGY_STRING", typeof(string));

                    if (!oDsLinks.Tables[0].Columns.Contains("SHT_SIZE"))
                        oDsLinks.Tables[0].Columns.Add("SHT_SIZE", typeof(string));

                    if (!oDsLinks.Tables[0].Columns.Contains("SHT_DESC"))
                        oDsLinks.Tables[0].Columns.Add("SHT_DESC", typeof(string));

                    // The test is on a column name; a copied table without a FILE_LINK_LIST column
                    // is renamed FILE_LINK_LIST.
                    if (!oDsLinks.Tables[0].Columns.Contains("FILE_LINK_LIST"))
                        oDsLinks.Tables[0].TableName = "FILE_LINK_LIST";

                    //////If version as new mode, then required links and unlink tables needs to be added
                    if (Convert.ToInt32(oDsDocumentDetails.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 1) //Version as new mode
                    {
                        // Both tables start as identical copies of the stored links. Later code
                        // reaches DELETED_LIST by index 1, so the order of these Adds matters.
                        oDsLinks.Tables.Add(oDsXDetails.Tables[1].Copy());
                        oDsLinks.Tables[1].TableName = "DELETED_LIST";

                        oDsLinks.Tables.Add(oDsXDetails.Tables[1].Copy());
                        oDsLinks.Tables[2].TableName = "DB_LINK_LIST";
                    }
                    oDsLinks.AcceptChanges();
                }

                ////Fix the Doc_no, desc, etc.
                foreach (DataRow drY in oDsLinks.Tables[0].Rows)
                {
                    // Uses the first table 0 row whose ORIGINAL_F_NAME equals the file name. A
                    // match copies its document values and sets WRENCH_STATUS 1; no match sets 0.
                    if (oDsXDetails.Tables[0].Select("ORIGINAL_F_NAME = '" + oTools.CompileSQL(drY["FILE_NAME"].ToString()) + "'").Length > 0)
                    {
                        DataRow oDrwXD = oDsXDetails.Tables[0].Select("ORIGINAL_F_NAME = '" + oTools.CompileSQL(drY["FILE_NAME"].ToString()) + "'")[0];

                        // WRENCH_STATUS 1 means the file is already a document, the same flag
                        // AddXreftoWrench checks.
                        drY["WRENCH_STATUS"] = 1;
                        drY["IDOC_ID"] = oDrwXD["IDOC_ID"];
                        drY["DOC_NO"] = oDrwXD["DOC_NO"];
                        drY["REVISION_NO"] = oDrwXD["REVISION_NO"];
                        drY["REV_NO_VALUE"] = oDrwXD["REV_NO_VALUE"];
                        drY["DOC_DESCRIPTION"] = oDrwXD["DOC_DESCRIPTION"];
                        drY["SHEET_NO"] = oDrwXD["SHEET_NO"];
                        drY["GENO_KEY"] = oDrwXD["GENO_KEY"];
                        drY["GENEALOGY_STRING"] = oDrwXD["GENEALOGY_STRING"];
                        drY["SHT_SIZE"] = oDrwXD["SHT_SIZE"];
                        drY["SHT_DESC"] = oDrwXD["SHT_DESC"];
                    }
                    else
                    {
                        drY["WRENCH_STATUS"] = 0;
                    }
                }
                oDsLinks.AcceptChanges();

                ////Read defaults
                sExecute = new string[1];
                // Defaults come from DOC_LINK_DEFAULTS joined to GENEALOGY with an inner join, so
                // default rows without a genealogy record are dropped; only the first row returned
                // is used.
                oDsXDetails = new DataSet();
                sExecute[0] = "*, SELECT GENEALOGY.GENEALOGY_STRING,GENEALOGY.GENO_KEY, DOC_SIZE_MSTR.SHT_SIZE, DOC_SIZE_MSTR.SHT_DESC FROM " +
                                "DOC_LINK_DEFAULTS INNER JOIN GENEALOGY ON DOC_LINK_DEFAULTS.GENO_KEY = GENEALOGY.GENO_KEY LEFT JOIN DOC_SIZE_MSTR ON DOC_LINK_DEFAULTS.SHT_SIZE = DOC_SIZE_MSTR.SHT_SIZE";
                if (oTools.GetData(oTools.Native, sExecute, ref oDsXDetails, ref ErrorOnFailure) < 1)
                    throw new Exception(ErrorOnFailure);
                if (oDsXDetails == null || oDsXDetails.Tables.Count == 0)
                    throw new Exception("Failed to read linking defaults");

                // With no default rows, unmatched files keep empty document columns and the method
                // still returns 1.
                if (oDsXDetails.Tables[0].Rows.Count > 0)
                {
                    foreach(DataRow oDrwLink in oDsLinks.Tables[0].Rows)
                    {
                        // WRENCH_STATUS was set to 0 or 1 for every row above, so this conversion
                        // sees a number.
                        if (Convert.ToInt32(oDrwLink["WRENCH_STATUS"].ToString()) != 1)
                        {
                            // An unmatched file gets its file name as DOC_NO and description,
                            // sheet 1, and the default genealogy key and sheet size.
                            oDrwLink["DOC_NO"] = oDrwLink["FILE_NAME"].ToString();
                            oDrwLink["DOC_DESCRIPTION"] = oDrwLink["FILE_NAME"].ToString();
                            oDrwLink["SHEET_NO"] = "1";
                            oDrwLink["GENO_KEY"] = oDsXDetails.Tables[0].Rows[0]["GENO_KEY"].ToString();
                            oDrwLink["GENEALOGY_STRING"] = oDsXDetails.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();
                            oDrwLink["SHT_SIZE"] = oDsXDetails.Tables[0].Rows[0]["SHT_SIZE"].ToString();
                            oDrwLink["SHT_DESC"] = oDsXDetails.Tables[0].Rows[0]["SHT_DESC"].ToString();
                            oDrwLink.AcceptChanges();
                        }

                    }
                    oDsLinks.Tables[0].AcceptChanges();
                }


                ////For version as new, set data for release, deleted files, etc.
                if (Convert.ToInt32(oDsDocumentDetails.Tables["CREATION_DATA"].Rows[0]["MODE"].ToString()) == 1) //Version as new mode
                {
                    ////Assign the Doc_no, desc, etc. from release files to the link table
                    foreach (DataRow dr in oDsLinks.Tables[0].Rows)
                    {
                        // In mode 1, the first DELETED_LIST row with the same IDOC_ID, compared as
                        // text, supplies doc number, revision, description and revision value.
                        // This runs before the pruning below, while DELETED_LIST still holds every
                        // stored link.
                        foreach (DataRow item in oDsLinks.Tables[1].Rows)
                        {
                            if (dr["IDOC_ID"].ToString().Equals(item["IDOC_ID"].ToString()))
                            {
                                dr["DOC_NO"] = item["DOC_NO"];
                                dr["REVISION_NO"] = item["REVISION_NO"];
                                dr["DOC_DESCRIPTION"] = item["DOC_DESCRIPTION"];
                                dr["REV_NO_VALUE"] = item["REV_NO_VALUE"];
                                break;
                            }
                        }
                    }

                    ////Remove in deleted table, those which are available in the links table
                    for (int iRow = 0; iRow < oDsLinks.Tables[1].Rows.Count; iRow++)
                    {
                        // Deletes from DELETED_LIST each stored link still present in table 0,
                        // leaving links no longer among the files. Delete plus AcceptChanges
                        // removes the row, so the index steps back. For example, with rows 5, 7, 9
                        // and 7 present, row 9 moves to index 1 and is checked next.
                        sExpression = "IDOC_ID = " + oDsLinks.Tables[1].Rows[iRow]["IDOC_ID"].ToString();
                        if (oDsLinks.Tables[0].Select(sExpression).Length > 0)
                        {
                            oDsLinks.Tables[1].Rows[iRow].Delete();
                            oDsLinks.AcceptChanges();
                            iRow = iRow - 1;
                        }
                    }
                    oDsLinks.AcceptChanges();
                }

                return 1;
            }
            catch (Exception exp)
            {
                // Any failure, including a missing table or a bad number, ends here with -1 and
                // the exception text.
                ErrorOnFailure = exp.Message;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch { }

                return -1;
            }
        }

        /// <summary>
        /// Empties the shared Tools.oDtCircularRef table; any exception, for example when the table
        /// is null, is swallowed.
        /// </summary>
        public void ClearGlobalXrefTable()
        {
            try
            {
                Tools.oDtCircularRef.Rows.Clear();
                Tools.oDtCircularRef.AcceptChanges();
            }
            catch { }
        }

        /// <summary>
        /// Opens the reference dialog with BOM details and an object id, waits for it to close,
        /// then returns its iReturn. The form's oDsXrefs and bClearXrefPath replace the caller's
        /// values.
        /// </summary>
        public int ShowReferenceHandler(DataSet oDsDoc_Details, DataSet oDsBomDtls, ref int iObjectID, bool IsFromBOM, ref DataSet oDsXrefs, ref bool bClearXrefPath, ref string sErr)
        {
            int iReturn = 1;
            try
            {
                frmReferenceHandler frmReferenceHandler = new frmReferenceHandler(ref oTools, oDsDoc_Details, oDsBomDtls, ref iObjectID, IsFromBOM, ref oDsXrefs);
                frmReferenceHandler.StartPosition = FormStartPosition.CenterScreen;
                // The class field iAddedAsReleased must be handed over before ShowDialog, since
                // the form reads it while open.
                frmReferenceHandler.AddedAsReleased = iAddedAsReleased;
                frmReferenceHandler.ShowDialog();
                iReturn = frmReferenceHandler.iReturn;
                oDsXrefs = frmReferenceHandler.oDsXrefs;
                bClearXrefPath = frmReferenceHandler.bClearXrefPath;
                frmReferenceHandler.Close();
            }
            catch (Exception exp)
            {
                sErr = exp.Message;
                iReturn = -1;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch { }
            }

            // Covers both an exception with an empty message and a form that itself returned -1;
            // sErr then gets message M_5832.
            if (iReturn == -1 && sErr == "")
            {
                sErr = WMsg.MsgManager.GetMessage("M_5832");
            }

            return iReturn;
        }

        /// <summary>
        /// Shows the reference handler for the document and reads the
        /// FETCH_MODE and FETCH_OPTION of its source data.
        /// </summary>
        public int ShowReferenceHandler(DataSet oDsDoc_Details, ref DataSet oDsXrefs, ref bool bClearXrefPath, ref string sErr, bool bLoadXrefs = false)
        {
            // The fetch settings are read after the dialog returns, into iFetch_Mode and
            // iFetch_Option. TryParse stores 0 for a blank or non-numeric value.
            int iReturn = 1;
            try
            {
                frmReferenceHandler frmReferenceHandler = new frmReferenceHandler(oTools, oDsDoc_Details);
                frmReferenceHandler.StartPosition = FormStartPosition.CenterScreen;

                frmReferenceHandler.AddedAsReleased = iAddedAsReleased;
                // bLoadXrefs is forwarded before the dialog opens.
                frmReferenceHandler.LoadXrefs = bLoadXrefs;
                frmReferenceHandler.ShowDialog();
                iReturn = frmReferenceHandler.iReturn;
                oDsXrefs = frmReferenceHandler.oDsXrefs;
                bClearXrefPath = frmReferenceHandler.bClearXrefPath;
                // The fields are left unchanged when SOURCE_DATA is missing or empty.
                if (oDsDoc_Details != null && oDsDoc_Details.Tables.Count > 0 && oDsDoc_Details.Tables.Contains("SOURCE_DATA"))
                {
                    if (oDsDoc_Details.Tables["SOURCE_DATA"] != null && oDsDoc_Details.Tables["SOURCE_DATA"].Rows.Count > 0)
                    {
                        DataRow oDr_Src = oDsDoc_Details.Tables["SOURCE_DATA"].Rows[0];
                        int.TryParse(oDr_Src["FETCH_MODE"].ToString(), out iFetch_Mode);
                        int.TryParse(oDr_Src["FETCH_OPTION"].ToString(), out iFetch_Option);
                    }
                }
                frmReferenceHandler.Close();
            }
            catch (Exception exp)
            {
                sErr = exp.Message;
                iReturn = -1;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch { }
            }

            if (iReturn == -1 && sErr == "")
            {
                sErr = WMsg.MsgManager.GetMessage("M_5832");
            }

            return iReturn;
        }

        /// <summary>
        /// Passes the caller's current oDsXrefs into the form's constructor and replaces it with
        /// the form's set after the dialog closes.
        /// </summary>
        public int ShowReferenceHandler(DataSet oDsDoc_Details, ref DataSet oDsXrefs, ref bool bClearXrefPath, bool bShowXrefs, ref string sErr)
        {
            int iReturn = 1;
            try
            {
                frmReferenceHandler frmReferenceHandler = new frmReferenceHandler(ref oTools, oDsDoc_Details, oDsXrefs, true);
                frmReferenceHandler.StartPosition = FormStartPosition.CenterScreen;
                frmReferenceHandler.AddedAsReleased = iAddedAsReleased;
                frmReferenceHandler.ShowDialog();
                iReturn = frmReferenceHandler.iReturn;
                oDsXrefs = frmReferenceHandler.oDsXrefs;
                bClearXrefPath = frmReferenceHandler.bClearXrefPath;
                frmReferenceHandler.Close();
            }
            catch (Exception exp)
            {
                sErr = exp.Message;
                iReturn = -1;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch { }
            }

            if (iReturn == -1 && sErr == "")
            {
                sErr = WMsg.MsgManager.GetMessage("M_5832");
            }

            return iReturn;
        }

        /// <summary>
        /// Variant for check-in. Besides the xref set and flag, it copies the form's check-in
        /// details table into the class field oDtCheckinDetails.
        /// </summary>
        public int ShowReferenceHandler(DataSet oDsDoc_Details, ref DataSet oDsXrefs, ref bool bClearXrefPath, bool bShowXrefs, bool isForCheckIN, ref string sErr)
        {
            int iReturn = 1;
            try
            {
                frmReferenceHandler frmReferenceHandler = new frmReferenceHandler(ref oTools, oDsDoc_Details, true, true);
                // The caller's set is handed to the form only when it has tables; otherwise the
                // form keeps its own.
                if (oDsXrefs != null && oDsXrefs.Tables.Count > 0)
                {
                    frmReferenceHandler.oDsXrefs = oDsXrefs;
                }
                frmReferenceHandler.StartPosition = FormStartPosition.CenterScreen;
                frmReferenceHandler.AddedAsReleased = iAddedAsReleased;

                frmReferenceHandler.ShowDialog();
                // Clone copies only the schema and Merge then adds the rows, so the field holds
                // its own table apart from the form's. A null table on the form throws here, and
                // the method returns -1.
                oDtCheckinDetails = frmReferenceHandler.oDtCheckinDetails.Clone();
                oDtCheckinDetails.Merge(frmReferenceHandler.oDtCheckinDetails);
                iReturn = frmReferenceHandler.iReturn;
                oDsXrefs = frmReferenceHandler.oDsXrefs;
                bClearXrefPath = frmReferenceHandler.bClearXrefPath;
                frmReferenceHandler.Close();
            }
            catch (Exception exp)
            {
                sErr = exp.Message;
                iReturn = -1;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch { }
            }

            if (iReturn == -1 && sErr == "")
            {
                sErr = WMsg.MsgManager.GetMessage("M_5832");
            }

            return iReturn;
        }
        #endregion xref handling


        /// <summary>
        /// True when revision iRevNo of document iDocId has reference files recorded
        /// (DOC_INFO_LINKS).
        /// </summary>
        private bool IsXrefsExistsInDB(int iDocId, int iRevNo)
        {
            string sErr = string.Empty;
            // The ids are bound as parameters @p0 and @p1. A null result counts as no links, and
            // the error text in sErr is not passed on.
            object oVal = RunScalar("SELECT COUNT(*) FROM DOC_INFO_LINKS WHERE IDOC_ID = @p0 AND INT_REV_NO = @p1", ref sErr, iDocId, iRevNo);
            return oVal != null && Convert.ToInt32(oVal) > 0;
        }

        /// <summary>
        /// Forgets the reference files recorded for revision iRevNo of document iDocId (links and
        /// their locations). 1 = success, -1 = failure.
        /// </summary>
        public int RemoveExternalLinks(int iDocId, int iRevNo)
        {
            string sErr = string.Empty;
            DataSet oDs = null;
            try
            {
                // Links are deleted before their locations in two separate calls. A result other
                // than 1 from either throws, and a failure in the second comes after the first has
                // already been issued.
                if (RunSql("DELETE FROM DOC_INFO_LINKS WHERE IDOC_ID = @p0 AND INT_REV_NO = @p1 RETURNING IDOC_ID", ref oDs, ref sErr, iDocId, iRevNo) != 1) throw new Exception(sErr);
                if (RunSql("DELETE FROM DOC_INFO_LINKS_LOCATIONS WHERE IDOC_ID = @p0 AND INT_REV_NO = @p1 RETURNING IDOC_ID", ref oDs, ref sErr, iDocId, iRevNo) != 1) throw new Exception(sErr);
                return 1;
            }
            catch (Exception ex)
            {
                // The failure is logged only; the caller gets -1 with no message.
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }

        /// <summary>
        /// The reference files of document iDocID (revision iRevNo, all when -1); the same
        /// lookup as Utilities.DocumentTools'.
        /// </summary>
        public int Get_Published_ExternalLinks(int iDocID, int iRevNo, int iVerNo, ref DataSet roDsXref, ref DataSet roDsXPath, ref DataSet roDsXAttr, ref string rsErr)
        {
            // Each call builds a new Utilities.DocumentTools on the same oTools and returns its
            // result unchanged.
            return new Utilities.DocumentTools(ref oTools).Get_Published_ExternalLinks(iDocID, iRevNo, iVerNo, ref roDsXref, ref roDsXPath, ref roDsXAttr, ref rsErr);
        }

        /// <summary>
        /// Adds the required component files of an assembly that are not yet documents, each as a
        /// document with the default properties for linked components (DOC_LINK_DEFAULTS), and
        /// marks them saved in oDsXrefs. 1 = added, 2 = no default properties, -1 = failure.
        /// </summary>
        public int SaveXrefsWithDefaults(DataSet oDsDocDetails, DataSet oDsXrefs, ref string rsErr)
        {
            DataSet oDsDefaults = null, oDsAdd = null;
            string sPath = string.Empty;
            try
            {
                // Takes one default row with a non-null GENO_KEY; with none it returns 2 before
                // any file is saved.
                if (RunSql("SELECT GENO_KEY, SHT_SIZE FROM DOC_LINK_DEFAULTS WHERE GENO_KEY IS NOT NULL LIMIT 1", ref oDsDefaults, ref rsErr) != 1) throw new Exception(rsErr);
                if (oDsDefaults.Tables[0].Rows.Count == 0) return 2;
                DataRow oDefault = oDsDefaults.Tables[0].Rows[0];
                Nucleus_GateWay.cDocument oDocument = new Nucleus_GateWay.cDocument(ref oTools);
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                // Same selection as AddXreftoWrench. Each file is saved and added one at a time,
                // so a failure throws after the earlier files were already added and marked.
                foreach (DataRow oDr in oDsXrefs.Tables["FILES"].Select("IS_ROOT = 0 AND IS_FIRST_LEVEL = 1 AND  WRENCH_STATUS = 0 AND HAS_CHILD = 0 AND REQUIRED = 1"))
                {
                    // Falls back to FILE_NAME when there is no FILE_PATH column or the path is
                    // empty.
                    sPath = oDr.Table.Columns.Contains("FILE_PATH") && oDr["FILE_PATH"].ToString().Length > 0 ? oDr["FILE_PATH"].ToString() : oDr["FILE_NAME"].ToString();
                    int iFileId = -1;
                    // Save fills iFileId, which the new document row then references.
                    if (oFileManager.Save(ref iFileId, sPath, ref rsErr, false, Shared.NucleusEnumerators.Document.DocumentType.DOCUMENT) != 1) throw new Exception(rsErr);
                    oDsAdd = null;
                    // A fresh schema for each file keeps INPUT_MAIN to a single row, which is why
                    // PROCESS_ID can be 1 every time.
                    if (oDocument.GetSchema_Document(Shared.NucleusEnumerators.Document.Operations.Add_Document, ref oDsAdd, ref rsErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success) throw new Exception(rsErr);
                    DataRow oNew = oDsAdd.Tables["INPUT_MAIN"].NewRow();
                    oNew["PROCESS_ID"] = 1;
                    oNew["GENO_KEY"] = oDefault["GENO_KEY"];
                    // DOC_NO drops the extension, unlike AddXreftoWrench. For example,
                    // folder\PART1.DWG gives DOC_NO PART1 and description PART1.DWG.
                    oNew["DOC_NO"] = System.IO.Path.GetFileNameWithoutExtension(sPath);
                    oNew["SHEET_NO"] = "1";
                    oNew["DOC_DESCRIPTION"] = System.IO.Path.GetFileName(sPath);
                    oNew["SHEET_SIZE"] = oDefault["SHT_SIZE"];
                    oNew["FILE_ID"] = iFileId;
                    oDsAdd.Tables["INPUT_MAIN"].Rows.Add(oNew);
                    if (oDocument.AddDocument(ref oDsAdd, ref rsErr, false, true) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success) throw new Exception(rsErr);
                    // Marks the row stored, so a later AddXreftoWrench selection skips it.
                    oDr["WRENCH_STATUS"] = 1;
                }
                // Reached only when every file succeeded; after a failure the earlier rows stay
                // marked but uncommitted.
                oDsXrefs.AcceptChanges();
                return 1;
            }
            catch (Exception ex)
            {
                // The exception text goes back in rsErr and is also logged.
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }
    }


}
