/*
 * Checks in a batch of checked-out documents from the first table of the supplied DataSet. Each
 * row is checked against this machine and the local file system, its file (or its folder, zipped
 * first) is uploaded, and a row describing it is queued into a check-in schema table fetched from
 * the Nucleus gateway. All queued rows are then submitted in one CheckIn call. The
 * _PROCESS_STATUS_ of each result row decides which caller rows get a REASON and CAN_CHECKIN = 0.
 * For successful rows that are not kept checked out, the checkout columns are cleared and the
 * local copy may be deleted, depending on the user's LOCAL_FILE_DELETION setting. The caller's
 * DataSet is both input and output, and AcceptChanges is called on it at several points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using System.IO;
using System.Windows.Forms;
using System.Data;
using Shared;
using System.Globalization;
using WBizLogics;
using WMsg;

namespace Document
{
    /// <summary>
    /// Document class
    /// </summary>
    ///
    public partial class DocumentTools : IDisposable
    {
        /// <summary>
        /// BULKCHECKIN
        /// </summary>
        /// <param name="DSDocs"></param>
        /// <param name="sErr"></param>
        /// <param name="IsShowXrefHandler"></param>
        /// <returns></returns>
        public int BulkCheckIn(ref DataSet DSDocs, Boolean bKeepCheckout, ref string sErr, Boolean IsShowXrefHandler)
        {
            // Shows a status message and the wait cursor while the batch is read and validated.
            oTools.Msg("Reading document details...");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            #region "Variable(s)"
            // Return code reused by almost every call below; it is overwritten each time and only
            // compared immediately after the call that set it.
            int iRetVal = -1;
            // Stays -1 when the user settings query returns no row, so the temp-copy message below
            // then omits its local-deletion note.
            int iLocalFileDeletionRights = -1;
            int iDocId = -1;
            string sOriginalFileExt = string.Empty;
            String sFileName = "";
            String sFileFolderName = "";
            String sChkOutPath = "";
            // Query buffer reused for the user settings query, the elapsed-time query and the task
            // lookup; only index 0 is filled each time.
            String[] p_arrQuery = new String[3];
            String sTempFileName = string.Empty;
            // Kept for the whole call, because its LOCAL_FILE_DELETION value is read again after
            // submission to decide whether local files are deleted.
            DataSet dsUserSettings = new DataSet();
            DataTable dtLocalFileDelete = null;
            // Set when the incoming sErr carries the multi-document message; it adds any missing
            // checkout columns and skips template synchronisation.
            bool bMultipleDoc = false;
            // Holds the server date text from GetDate; after reformatting it is the value written
            // to LAST_EDITED_ON.
            string sErr1 = "";
            // PROCESS_ID for each queued INPUT_MAIN row, starting at 1. It advances only when a
            // row is actually queued: with three documents where the second is rejected, the
            // queued rows get 1 and 2.
            int iProcessId = 1;
            // Filled per file by GetGenoKey and passed to UploadFile; when the lookup does not
            // succeed, the value from the previous row (initially 0) is used.
            int iGenoKey = 0;
            //Opening the Worfkflow configuration
            bool isWorkFlowAvailable = false;
            int runTimeStateID = 0;
            WBizLogics.cDocument sdoLongTask = new WBizLogics.cDocument();
            DataSet dsDTmp = new DataSet();
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            WSecurity.Tools oSecurityTools = new WSecurity.Tools(ref oTools);
            Utilities.DocumentTools utildoc = new Utilities.DocumentTools(ref oTools);
            bool IsDependent = false;
            int IsDependentRef = 0;
            string sSchemaErr = string.Empty;
            // Filled by GetSchema_Document for the CheckIn operation. Its INPUT_MAIN table
            // collects one row per document that passes every check. After CheckIn, its
            // _PROCESS_STATUS_ and _NUCLEUS_ERROR_MESSAGE_ columns are read back.
            DataSet dsWFProcessTransactions = new DataSet();
            Nucleus_GateWay.cDocument oNucleusServices = null;
            oNucleusServices = new Nucleus_GateWay.cDocument(ref oTools);
            // Reset to 0 before each upload; UploadFile may change it through ref, and the result
            // is stored as IS_ENCRYPTED.
            int iTreatAsEncrypted = 0;

            #endregion

            try
            {
                // The incoming sErr doubles as an input flag. When it equals message M_6431, the
                // batch is treated as a multi-document check-in, and sErr is cleared so the text
                // is not reported later as an error.
                if (sErr == (MsgManager.GetMessage("M_6431"))) // if the file is updated as PDF also. local file's size is 0, so should not check the size.
                {
                    bMultipleDoc = true;
                    sErr = string.Empty;
                }
                //To check whether local file deletion is enabled
                p_arrQuery[0] = "*,SELECT LOCAL_FILE_DELETION FROM USER_MSTR WITH (NOLOCK) WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                // The user's LOCAL_FILE_DELETION value is read once here, where 1 allows local
                // copies to be deleted after check-in; a non-numeric value leaves the variable at
                // 0.
                iRetVal = oTools.GetData(oTools.Native, p_arrQuery, ref dsUserSettings, ref sErr);
                if (dsUserSettings != null && dsUserSettings.Tables.Count > 0 && dsUserSettings.Tables[0].Rows.Count > 0)
                    int.TryParse(dsUserSettings.Tables[0].Rows[0]["LOCAL_FILE_DELETION"].ToString(), out iLocalFileDeletionRights);

                // Upload progress is switched on here and switched off again both before the
                // normal return and in the finally block.
                oTools.ShowFileUploadPrgressBar = true;
                try
                {
                    // The obsolete-document check is advisory: sOriginalFileExt receives message
                    // text rather than an extension, which is shown when the result is 1. Any
                    // exception is only logged, so the check-in carries on.
                    if (DSDocs != null && DSDocs.Tables.Count > 0 && DSDocs.Tables[0].Rows.Count > 0)
                    {
                        iRetVal = utildoc.CheckObsoleteDocuments(DSDocs, ref sOriginalFileExt);
                        if (iRetVal == 1&& sOriginalFileExt.Length>0)
                        {
                             System.Windows.Forms.MessageBox.Show(sOriginalFileExt, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);



                        }
                    }
                }
                catch (Exception ex)
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                    }
                    catch { }
                }
                // IS_DEPENDENT is optional; only when the column exists is each row's value parsed
                // into IsDependentRef.
                if (DSDocs.Tables[0].Columns.Contains("IS_DEPENDENT"))
                {
                    IsDependent = true;
                }
                // In the multi-document case the caller's table may lack the checkout columns, so
                // they are added, empty and typed, before the loop reads them.
                if (bMultipleDoc)
                {
                    if (!DSDocs.Tables[0].Columns.Contains("COUT_BY"))
                        DSDocs.Tables[0].Columns.Add("COUT_BY", typeof(string));
                    if (!DSDocs.Tables[0].Columns.Contains("COUT_ON"))
                        DSDocs.Tables[0].Columns.Add("COUT_ON", typeof(DateTime));
                    if (!DSDocs.Tables[0].Columns.Contains("COUT_MCID"))
                        DSDocs.Tables[0].Columns.Add("COUT_MCID", typeof(string));
                    if (!DSDocs.Tables[0].Columns.Contains("COUT_COMMENT"))
                        DSDocs.Tables[0].Columns.Add("COUT_COMMENT", typeof(string));
                    if (!DSDocs.Tables[0].Columns.Contains("COUT_PATH"))
                        DSDocs.Tables[0].Columns.Add("COUT_PATH", typeof(string));
                }

                // Fetches the empty CheckIn schema; a failure throws to the outer catch, which
                // shows and logs sSchemaErr and returns -1 for the whole batch.
                if (oNucleusServices.GetSchema_Document(NucleusEnumerators.Document.Operations.CheckIn, ref dsWFProcessTransactions, ref sSchemaErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new Exception(sSchemaErr);
                }

                // Rows are processed independently. Any rejection sets REASON and CAN_CHECKIN = 0
                // and moves on, and an exception inside a row is caught below with the same
                // effect, so one bad document does not stop the batch.
                foreach (DataRow drDoc in DSDocs.Tables[0].Rows)
                {
                    int isValidDesign = 1;
                    Int32.TryParse(drDoc["IDOC_ID"].ToString(), out iDocId);
                    try
                    {
                        int iFileTypecHECK = 0;
                        Int32.TryParse(drDoc["FILE_COMPOSITION"].ToString(), out iFileTypecHECK);
                        if (IsDependent)
                        {
                            Int32.TryParse(drDoc["IS_DEPENDENT"].ToString(), out IsDependentRef);
                        }
                        // An empty ICHK counts as selected; only an explicit 0 excludes the row. A
                        // non-numeric value makes Convert.ToInt16 throw, and the row ends in the
                        // per-row catch.
                        if (drDoc["ICHK"].ToString().Length > 0 && Convert.ToInt16(drDoc["ICHK"].ToString().Trim()) == 0)
                        {
                            drDoc["REASON"] = "Document is not selected for 'checkin'.";
                            drDoc["CAN_CHECKIN"] = 0;
                            continue;
                        }

                        // A blank COUT_BY means no one holds the checkout, so there is nothing to
                        // check in.
                        if (drDoc["COUT_BY"].ToString().Trim().Equals(""))
                        {
                            drDoc["REASON"] = "Document is already checked in";
                            drDoc["CAN_CHECKIN"] = 0;
                            continue;
                        }
                        drDoc["CAN_CHECKIN"] = 1;
                        sFileName = drDoc["COUT_BY"].ToString();
                        sChkOutPath = drDoc["COUT_PATH"].ToString();
                        // A checkout is tied to a machine: COUT_MCID must match this computer's
                        // name, compared without regard to case by upper-casing both sides.
                        if (!SystemInformation.ComputerName.ToString().ToUpper().Equals(drDoc["COUT_MCID"].ToString().ToUpper()))
                        {
                            drDoc["REASON"] = "Selected file is checked out in a different PC, (PC: " + drDoc["COUT_MCID"].ToString().ToUpper();
                            drDoc["CAN_CHECKIN"] = 0;
                            continue;
                        }
                        else
                            drDoc["CAN_CHECKIN"] = 1;
                        int iFileId = -1;
                        int iIsPublished = -1;
                        int iFileComposition = -1;
                        string sOriginalFileName1 = string.Empty;
                        string sOriginalFileType = string.Empty;
                        string sDummy = string.Empty;
                        // The INPUT_MAIN row is filled in stages and only added to the table at
                        // the end of the row, so a rejected document leaves no queued transaction.
                        DataRow InputParams = null;
                        string sComputerName1 = string.Empty;
                        Int32.TryParse(drDoc["FILE_ID"].ToString(), out iFileId);
                        Int32.TryParse(drDoc["IS_PUBLISHED"].ToString(), out iIsPublished);
                        Int32.TryParse(drDoc["FILE_COMPOSITION"].ToString(), out iFileComposition);

                        sOriginalFileName1 = drDoc["ORIGINAL_F_NAME"].ToString();
                        sOriginalFileType = drDoc["FILE_TYPE"].ToString();

                        // TEMP_FILE_URL gets a placeholder until the upload returns the real URL,
                        // which overwrites it further down.
                        sDummy = "Dummy";
                        InputParams = dsWFProcessTransactions.Tables["INPUT_MAIN"].NewRow();
                        InputParams["PROCESS_ID"] = iProcessId;
                        InputParams["FILE_ID"] = iFileId;
                        InputParams["TEMP_FILE_URL"] = sDummy;
                        InputParams["FILE_COMPOSITION"] = iFileComposition;
                        InputParams["ORIGINAL_F_NAME"] = sOriginalFileName1;
                        InputParams["FILE_TYPE"] = sOriginalFileType;
                        InputParams["IS_PUBLISHED"] = iIsPublished;
                        // Convert.ToInt32 throws on an empty or non-numeric FILE_ID, unlike the
                        // TryParse above, so such a row ends in the per-row catch.
                        int iFileId1 = Convert.ToInt32(drDoc["FILE_ID"]);
                        sOriginalFileName1 = drDoc["ORIGINAL_F_NAME"].ToString(); ;
                        sComputerName1 = SystemInformation.ComputerName;

                        // FILE_COMPOSITION 0 is handled as a single file and 1 as a folder; any
                        // other value skips the existence check and zipping.
                        if (iFileComposition == 0)
                        {
                            if (!File.Exists(sChkOutPath))
                            {
                                drDoc["REASON"] = "Specified file does not exist.";
                                drDoc["CAN_CHECKIN"] = 0;
                                continue;
                            }
                        }
                        else if (iFileComposition == 1)
                        {
                            string sSourceLocation = string.Empty;
                            string sFolderNameShort = string.Empty;
                            string sAdditionalError = string.Empty;
                            // The zip target is derived from COUT_PATH. For example, C:\Work\Plans
                            // becomes C:\Work\Plans.zip. If the path already ends in .zip, its
                            // last segment is removed instead: C:\Work\Plans.zip gives C:\Work\.
                            DirectoryInfo diFolderlength = new DirectoryInfo(sChkOutPath);
                            sFolderNameShort = diFolderlength.Name;
                            string FileText = string.Empty;
                            FileText = sChkOutPath;
                            if (FileText.EndsWith(".zip"))
                            {
                                sSourceLocation = FileText.Remove(FileText.Length - sFolderNameShort.Length);
                            }
                            else
                            {
                                sSourceLocation = FileText + ".zip";
                            }
                            // Directory.Exists is false for a file path, so this branch needs
                            // COUT_PATH to name an existing folder.
                            if (!Directory.Exists(sChkOutPath))
                            {
                                drDoc["REASON"] = "Specified file does not exist.";
                                drDoc["CAN_CHECKIN"] = 0;
                                continue;
                            }

                            try
                            {
                                // ZipFolder can report a problem through sAdditionalError as well
                                // as by throwing, and both routes reject the row.
                                oTools.ZipFolder(FileText, sSourceLocation, ref sAdditionalError);

                                if (sAdditionalError.Length > 0)
                                {
                                    drDoc["REASON"] = sAdditionalError;
                                    drDoc["CAN_CHECKIN"] = 0;
                                    continue;
                                }

                            }
                            catch (Exception ex)
                            {
                                // A missing-assembly failure is turned into a prerequisite message
                                // for the user; any other exception text is used as the reason
                                // unchanged.
                                if (ex.Message.Contains("Could not load file or assembly"))
                                    drDoc["REASON"] = "Not able to perform the operation. To perform this operation  \"J#\" is a prerequisite in the client machine. Please install and try again. Note: Visit www.microsoft.com for downloading it online.";
                                else
                                    drDoc["REASON"] = ex.Message;
                                drDoc["CAN_CHECKIN"] = 0;
                                continue;
                            }
                            // From here on sChkOutPath points at the zip, so the write check, size
                            // check, synchronisation and upload all act on the archive rather than
                            // the folder.
                            sChkOutPath = sSourceLocation;

                            FileInfo oFileInfoFolder = new FileInfo(sChkOutPath);
                            sFileFolderName = oFileInfoFolder.Name;
                        }



                        // Names longer than 200 characters are rejected before the file is opened.
                        if (sOriginalFileName1.Length > 200)
                        {
                            drDoc["REASON"] = "The filename of the selected file cannot be greater than 200.";
                            drDoc["CAN_CHECKIN"] = 0;
                            continue;
                        }
                        // When the file cannot be written, a copy is made in the system temp
                        // folder and sChkOutPath is redirected to it by ref. If copying returns
                        // -1, the returned text becomes REASON, OPEN_DOCUMENTS is set, and the row
                        // is skipped.
                        if (!oTools.CanWrite(sChkOutPath, ref sErr))
                        {
                            string sOpenFilePath = string.Empty;
                            // OPEN_DOCUMENTS is added on demand, so the caller's table has it only
                            // when at least one file could not be written.
                            if (!DSDocs.Tables[0].Columns.Contains("OPEN_DOCUMENTS"))
                                DSDocs.Tables[0].Columns.Add("OPEN_DOCUMENTS");
                            if (oTools.CopyFileToSystemTempFolder(ref sChkOutPath, sOriginalFileName1, ref sOpenFilePath) == -1)
                            {
                                drDoc["REASON"] = sOpenFilePath;
                                drDoc["OPEN_DOCUMENTS"] = 1;
                                // AcceptChanges commits the pending edits on the caller's table so
                                // the rows no longer show as modified.
                                DSDocs.AcceptChanges();
                                continue;
                            }
                            else
                            {
                                // In the temp-copy case the check-in continues from the copy.
                                // COUT_PATH records the temp path, and the local-deletion note is
                                // added when the user's setting is 1.
                                sTempFileName = "The file you are trying to check in is already opened for editing or is 'Read only'. So the last saved version is checked-in.";
                                if (iLocalFileDeletionRights == 1)
                                    sTempFileName += " The local file will not be deleted.";
                                drDoc["REASON"] = sTempFileName;
                                drDoc["COUT_PATH"] = sChkOutPath;
                                drDoc["OPEN_DOCUMENTS"] = 1;
                            }
                        }
                        else
                        {
                            drDoc["CAN_CHECKIN"] = 1;
                        }
                        // Checking for the local file size.
                        FileStream fSource = null;
                        // File.OpenRead throws for a missing or unreadable path, ending the row in
                        // the per-row catch; a zero-length file is rejected with message M_4562.
                        fSource = File.OpenRead(sChkOutPath);
                        if (fSource.Length == 0)
                        {
                            fSource.Close();
                            drDoc["REASON"] = MsgManager.GetMessage("M_4562");
                            drDoc["CAN_CHECKIN"] = 0;
                            DSDocs.AcceptChanges();
                            continue;
                        }
                        else
                        {
                            drDoc["CAN_CHECKIN"] = 1;
                        }

                        fSource.Close();
                        // Template synchronisation runs only when the batch is not the
                        // multi-document kind. It gets the document id and the resolved local path
                        // and must return 1.
                        if (!bMultipleDoc)   //if the file is updated as PDF also. local file's size is 0, so should not check the size.
                        {
                            DataSet dsCheckindsmaster = new DataSet();
                            Boolean pBBatchMODE = true;
                            iRetVal = utildoc.Synchronize_With_DocumentTemplate(Convert.ToInt32(drDoc["IDOC_ID"]), sChkOutPath, true, "CHECK_IN", dsCheckindsmaster, ref pBBatchMODE, ref sErr, false);
                            if (iRetVal != 1)
                            {
                                drDoc["REASON"] = sErr.ToString();
                                drDoc["CAN_CHECKIN"] = 0;
                                DSDocs.AcceptChanges();
                                // ShowProgressBar is switched back on after a failed
                                // synchronisation so the next row still shows progress.
                                if (!oTools.ShowProgressBar)
                                    oTools.ShowProgressBar = true;
                                continue;
                            }
                            else
                                drDoc["CAN_CHECKIN"] = 1;
                        }

                        // Any exception from this first date lookup is swallowed. sErr1 then keeps
                        // its earlier text, and an empty sErr1 makes Convert.ToDateTime below
                        // throw into the per-row catch.
                        try
                        {
                            iRetVal = oTools.GetDate(ref sErr1, ref sErr);
                            if (iRetVal != 1)
                            {
                                drDoc["REASON"] = sErr.ToString();
                                drDoc["CAN_CHECKIN"] = 0;
                                continue;
                            }
                        }
                        catch { }
                        // Normalises the server date to the yyyy/MM/dd HH:mm pattern with an en-US
                        // culture, so the stored text does not depend on the client's regional
                        // settings.
                        sErr1 = Convert.ToDateTime(sErr1).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));


                        // Re-reads the document from the server. Without a first table holding a
                        // row, the document is rejected with the returned error or, if that is
                        // empty, message M_5971.
                        iRetVal = oDocTools.Get_DocumentDetails(Convert.ToInt32(drDoc["IDOC_ID"]), ref dsDTmp, ref sErr);


                        if (!(dsDTmp != null && dsDTmp.Tables.Count >= 1) || dsDTmp.Tables[0].Rows.Count < 1)
                        {
                            if (sErr.Length > 0)
                                drDoc["REASON"] = sErr.ToString();
                            else
                                drDoc["REASON"] = oTools.GetMessage(MsgManager.GetMessage("M_5971"), 700055, true);
                            drDoc["CAN_CHECKIN"] = 0;
                            continue;
                        }
                        isValidDesign = -1;

                        // Appends an empty row to the first table of oDsDocDetails, creating that
                        // table if needed. The caller's checkout columns are then refreshed from
                        // the server copy, so COUT_PATH below is the server's value.
                        if (dsDTmp != null && dsDTmp.Tables.Count > 0 && dsDTmp.Tables[0].Rows.Count > 0)
                        {
                            if (oDsDocDetails.Tables.Count == 0)
                                oDsDocDetails.Tables.Add();
                            DataRow drcheckpath = null;
                            drcheckpath = dsDTmp.Tables[0].Rows[0];
                            drcheckpath = oDsDocDetails.Tables[0].NewRow();
                            oDsDocDetails.Tables[0].Rows.Add(drcheckpath);
                            drDoc["COUT_BY"] = dsDTmp.Tables[0].Rows[0]["COUT_BY"];
                            drDoc["COUT_ON"] = dsDTmp.Tables[0].Rows[0]["COUT_ON"];
                            drDoc["COUT_MCID"] = dsDTmp.Tables[0].Rows[0]["COUT_MCID"];
                            drDoc["COUT_COMMENT"] = dsDTmp.Tables[0].Rows[0]["COUT_COMMENT"];
                            drDoc["COUT_PATH"] = dsDTmp.Tables[0].Rows[0]["COUT_PATH"];
                        }
                        #region "Unzip"
                        DataSet dsUnzipDirList = new DataSet();
                        DataSet dsUnzip = new DataSet();
                        // DOC_STATUS must parse as an integer here, otherwise the row ends in the
                        // per-row catch.
                        if (!(Convert.ToInt32(drDoc["DOC_STATUS"].ToString()) == 3))
                        {

                        }
                        else
                        {
                        }

                        #endregion

                        FileManager.FileManager oNucleusForCloudService = new FileManager.FileManager(ref oTools);
                        try
                        {
                            // The geno key lookup is best-effort: on success the key is also
                            // stored on oTools, and exceptions are only logged, so the upload
                            // still runs.
                            if (sdoLongTask.GetGenoKey(Enumerators.FileIdentifier.FileIndex, iFileId, ref iGenoKey, ref sOriginalFileExt) == CEnum.ReturnCodes.Success)
                            {
                                oTools.GenoKey = iGenoKey;
                            }
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                            }
                            catch { }
                        }
                        // Replication for the file is made obsolete before the upload; a result of
                        // 0 or less rejects the row with sErr.
                        if (oNucleusForCloudService.MakeReplicationObsolete(iFileId1, ref sErr) <= 0)
                        {
                            drDoc["REASON"] = sErr.ToString();
                            drDoc["CAN_CHECKIN"] = 0;
                            continue;
                        }
                        else
                        {
                            drDoc["CAN_CHECKIN"] = 1;
                        }

                        // The date is fetched again here; after the loop, sErr1 holds the last
                        // processed row's date, which the post-processing writes to
                        // LAST_EDITED_ON.
                        iRetVal = oTools.GetDate(ref sErr1, ref sErr);
                        if (iRetVal != 1)
                        {
                            drDoc["REASON"] = sErr.ToString();
                            drDoc["CAN_CHECKIN"] = 0;
                            continue;
                        }
                        sErr1 = Convert.ToDateTime(sErr1).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                        string sTempFilePath = string.Empty;
                        // A non-empty CIN_PATH takes precedence over COUT_PATH for the file name
                        // and type sent to the server. The uploaded content still comes from
                        // sChkOutPath.
                        if (!(drDoc["CIN_PATH"].ToString().Equals(string.Empty)))
                        {
                            sTempFilePath = Path.GetFileName(drDoc["CIN_PATH"].ToString().Trim());
                            if (iFileComposition == 0)
                            {
                                // The extension comes back upper-case with its dot, for example
                                // C:\A\plan.dwg gives .DWG. GetOriginalFileName may then replace
                                // it when the file exists.
                                sOriginalFileType = Path.GetExtension(drDoc["CIN_PATH"].ToString().Trim().ToUpper());
                                string sMajVersioN = string.Empty;
                                string sMinVersion = string.Empty;
                                if (drDoc["CIN_PATH"].ToString().Trim() != string.Empty)
                                {
                                    if (File.Exists(drDoc["CIN_PATH"].ToString().Trim()))
                                        GetOriginalFileName(drDoc["CIN_PATH"].ToString().Trim().ToUpper(), out sMajVersioN, out sOriginalFileType, out sMinVersion);
                                }

                            }
                            else if (iFileComposition == 1)
                            {
                                // For a folder, the type comes from ORIGINAL_F_NAME, because the
                                // check-in path names a folder or zip rather than the original
                                // file.
                                sOriginalFileType = Path.GetExtension(drDoc["ORIGINAL_F_NAME"].ToString().Trim().ToUpper());
                            }
                        }
                        else
                        {
                            // Same resolution as above, using COUT_PATH when no CIN_PATH is set.
                            sTempFilePath = Path.GetFileName(drDoc["COUT_PATH"].ToString().Trim());
                            if (iFileComposition == 0)
                            {
                                sOriginalFileType = Path.GetExtension(drDoc["COUT_PATH"].ToString().Trim().ToUpper());
                                string sMajVersioN = string.Empty;
                                string sMinVersion = string.Empty;
                                if (drDoc["COUT_PATH"].ToString().Trim() != string.Empty)
                                {
                                    if (File.Exists(drDoc["COUT_PATH"].ToString().Trim()))
                                        GetOriginalFileName(drDoc["COUT_PATH"].ToString().Trim().ToUpper(), out sMajVersioN, out sOriginalFileType, out sMinVersion);
                                }
                            }
                            else if (iFileComposition == 1)
                            {
                                sOriginalFileType = Path.GetExtension(drDoc["ORIGINAL_F_NAME"].ToString().Trim().ToUpper());
                            }
                        }
                        #region "File Upload"

                        string sTempFileURL = string.Empty;





                        iTreatAsEncrypted = 0;

                        Nucleus_GateWay.cFileManager oNucleusFileManager = new Nucleus_GateWay.cFileManager(ref oTools);
                        // Uploads the resolved local path, which may be the temp copy or the zip,
                        // with the geno key. The server temp URL and encryption flag come back by
                        // ref, and any result below 1 rejects the row.
                        iRetVal = oNucleusFileManager.UploadFile(sChkOutPath, ref sTempFileURL, ref iTreatAsEncrypted, ref sErr, iGenoKey);
                        if (iRetVal < 1)
                        {
                            drDoc["REASON"] = sErr.ToString();
                            drDoc["CAN_CHECKIN"] = 0;
                            DSDocs.AcceptChanges();
                            continue;
                        }

                        #endregion

                        string sLastWriteTime = string.Empty;
                        string sComments = string.Empty;

                        sLastWriteTime = string.Empty;
                        int iRevision_Type = 0;
                        // An empty or 0 KEEP_CHECKED_OUT means a normal check-in, and only then
                        // are the last-write time and comment captured; otherwise COMMENTS is sent
                        // empty and FILE_LAST_MODIFIED_ON is not set.
                        if (drDoc["KEEP_CHECKED_OUT"].ToString().Length > 0)
                            Int32.TryParse(drDoc["KEEP_CHECKED_OUT"].ToString(), out iRevision_Type);
                        if (iRevision_Type == 0)
                        {
                            if (!drDoc["CIN_PATH"].ToString().Equals(string.Empty))
                            {
                                // File.GetLastWriteTime does not throw for a missing file; it
                                // returns a fixed default date, which is then formatted like any
                                // other.
                                sLastWriteTime = File.GetLastWriteTime(drDoc["CIN_PATH"].ToString().Trim()).ToString();
                            }
                            else
                            {
                                sLastWriteTime = File.GetLastWriteTime(drDoc["COUT_PATH"].ToString().Trim()).ToString();
                            }

                            if (sLastWriteTime != "")
                            {
                                sLastWriteTime = Convert.ToDateTime(sLastWriteTime).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            }

                            // The comment goes through CompileSQL first and is then cut to its
                            // first 255 characters, so the cut applies to the processed text.
                            sComments = oTools.CompileSQL(drDoc["CIN_COMMENT"].ToString());

                            if (sComments.Length > 255)
                            {
                                sComments = sComments.Substring(0, 255);
                            }

                            if (sLastWriteTime.Length > 0)
                                InputParams["FILE_LAST_MODIFIED_ON"] = sLastWriteTime;
                        }
                        InputParams["REV_NO_INDEX"] = drDoc["REV_NO_INDEX"];
                        InputParams["TEMP_FILE_URL"] = sTempFileURL;
                        InputParams["COMMENTS"] = sComments;
                        InputParams["SOURCE_LOCATION"] = sChkOutPath;  // TO DELETE <ORIGANAL LOCAL FILE> AFTER UPLOAD
                        // ORIGINAL_F_NAME is overwritten with the file-name part of whichever of
                        // CIN_PATH or COUT_PATH was chosen above.
                        InputParams["ORIGINAL_F_NAME"] = sTempFilePath;
                        InputParams["FILE_TYPE"] = sOriginalFileType.ToString();

                        InputParams["IS_ENCRYPTED"] = iTreatAsEncrypted;
                        // The row is queued and PROCESS_ID advanced only here, after every check
                        // and the upload have passed.
                        dsWFProcessTransactions.Tables["INPUT_MAIN"].Rows.Add(InputParams);
                        iProcessId++;
                    }
                    catch (Exception ex)
                    {
                        // Any exception within a row becomes that row's reason, and the loop
                        // continues with the next document.
                        drDoc["REASON"] = ex.Message;
                        drDoc["CAN_CHECKIN"] = 0;
                    }
                }
                // Commits every REASON and CAN_CHECKIN written during validation before the queued
                // rows are submitted.
                DSDocs.AcceptChanges();

                // bKeepCheckout is passed as the CheckIn flag. It also decides how results are
                // matched back to the caller's rows: by FILE_ID when false, by IDOC_ID when true.
                if (!bKeepCheckout)
                {
                    if (dsWFProcessTransactions != null && dsWFProcessTransactions.Tables.Count > 0 && dsWFProcessTransactions.Tables[0].Rows.Count > 0)
                    {
                        // When CheckIn reports Failure, every queued row whose _PROCESS_STATUS_ is
                        // not 1 takes the overall sErr as its reason.
                        if (oNucleusServices.CheckIn(ref dsWFProcessTransactions, false, ref sErr) == NucleusEnumerators.ReturnCode_Nucleus.Failure)
                        {
                            DataRow[] drTransactions = null;
                            if (dsWFProcessTransactions != null && dsWFProcessTransactions.Tables.Count > 0 && dsWFProcessTransactions.Tables[0].Rows.Count > 0)
                                drTransactions = dsWFProcessTransactions.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> 1");
                            if (drTransactions != null && drTransactions.Length > 0)
                            {
                                foreach (DataRow dro in drTransactions)
                                {
                                    DataRow[] drDocVer;
                                    // Results are matched back by FILE_ID, and only the first
                                    // matching caller row receives the reason.
                                    drDocVer = DSDocs.Tables[0].Select("FILE_ID = " + dro["FILE_ID"].ToString());
                                    drDocVer[0]["REASON"] = sErr.ToString();
                                    drDocVer[0]["CAN_CHECKIN"] = 0;
                                }
                            }
                            DSDocs.AcceptChanges();
                        }
                        else
                        {
                            if (dsWFProcessTransactions != null && dsWFProcessTransactions.Tables.Count > 0 && dsWFProcessTransactions.Tables[0].Rows.Count > 0)
                            {
                                // For each successful transaction, UPLOAD_STATUS and the user's
                                // LOCAL_FILE_DELETION are read together with two queries. The
                                // source file is deleted only when the first is 2 and the second
                                // is 1, and a failed query leaves the file in place.
                                for (int dCount = 0; dCount < dsWFProcessTransactions.Tables[0].Rows.Count; dCount++)
                                {
                                    if (Convert.ToInt32(dsWFProcessTransactions.Tables[0].Rows[dCount]["_PROCESS_STATUS_"]) == (int)NucleusEnumerators.ReturnCode_Nucleus.Success)
                                    {
                                        string[] p_arrQuery1 = new string[2];
                                        string sfileuploadstatus = string.Empty;
                                        DataSet dsLocalFileDelete = new DataSet();
                                        int upload_status = -1;
                                        int upload_status1 = -1;
                                        string sDelRecPath = string.Empty;

                                        // SOURCE_LOCATION is the path that was uploaded, so this
                                        // may be the temp copy or the zip rather than the user's
                                        // working file.
                                        sDelRecPath = dsWFProcessTransactions.Tables[0].Rows[dCount]["SOURCE_LOCATION"].ToString();
                                        //Get uploadstatus and LOCAL_FILE_DELETION flag
                                        p_arrQuery1[0] = "*,SELECT UPLOAD_STATUS FROM FILE_INDEX WHERE FILE_ID =" + dsWFProcessTransactions.Tables[0].Rows[dCount]["FILE_ID"] + "";
                                        p_arrQuery1[1] = "*,SELECT LOCAL_FILE_DELETION FROM USER_MSTR WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                                        if (oTools.GetData(oTools.Native, p_arrQuery1, ref dsLocalFileDelete, ref sfileuploadstatus) < 1)
                                        {
                                        }
                                        else
                                        {
                                            // Both result tables must exist with at least one row
                                            // each; otherwise nothing is deleted.
                                            if (dsLocalFileDelete != null && dsLocalFileDelete.Tables.Count > 1 && dsLocalFileDelete.Tables[0].Rows.Count > 0 && dsLocalFileDelete.Tables[1].Rows.Count > 0)
                                            {
                                                int.TryParse(dsLocalFileDelete.Tables[0].Rows[0]["UPLOAD_STATUS"].ToString(), out upload_status);
                                                int.TryParse(dsLocalFileDelete.Tables[1].Rows[0]["LOCAL_FILE_DELETION"].ToString(), out upload_status1);
                                                if (upload_status == 2 && upload_status1 == 1)
                                                    File.Delete(sDelRecPath);
                                            }
                                        }
                                    }
                                }
                            }
                            // Even when the call as a whole succeeds, rows whose status is not 1
                            // get their own _NUCLEUS_ERROR_MESSAGE_ as the reason.
                            DataRow[] drTransactions = null;
                            if (dsWFProcessTransactions != null && dsWFProcessTransactions.Tables.Count > 0 && dsWFProcessTransactions.Tables[0].Rows.Count > 0)
                                drTransactions = dsWFProcessTransactions.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> 1");
                            if (drTransactions != null && drTransactions.Length > 0)
                            {
                                foreach (DataRow dro in drTransactions)
                                {
                                    DataRow[] drDocVer;
                                    drDocVer = DSDocs.Tables[0].Select("FILE_ID = " + dro["FILE_ID"].ToString());
                                    drDocVer[0]["REASON"] = dro["_NUCLEUS_ERROR_MESSAGE_"];
                                    drDocVer[0]["CAN_CHECKIN"] = 0;
                                }
                            }
                            DSDocs.AcceptChanges();
                        }

                    }
                }
                else
                {
                    if (dsWFProcessTransactions != null && dsWFProcessTransactions.Tables.Count > 0 && dsWFProcessTransactions.Tables[0].Rows.Count > 0)
                    {
                        // Same result handling as the branch above, except that CheckIn gets true,
                        // no upload-status deletion runs here, and rows are matched through the
                        // IDOC_ID of each result row.
                        if (oNucleusServices.CheckIn(ref dsWFProcessTransactions, true, ref sErr) == NucleusEnumerators.ReturnCode_Nucleus.Failure)
                        {
                            DataRow[] drTransactions = null;
                            if (dsWFProcessTransactions != null && dsWFProcessTransactions.Tables.Count > 0 && dsWFProcessTransactions.Tables[0].Rows.Count > 0)
                                drTransactions = dsWFProcessTransactions.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> 1");
                            if (drTransactions != null && drTransactions.Length > 0)
                            {
                                foreach (DataRow dro in drTransactions)
                                {
                                    DataRow[] drDocVer;
                                    drDocVer = DSDocs.Tables[0].Select("IDOC_ID = " + dro["IDOC_ID"].ToString());
                                    drDocVer[0]["REASON"] = sErr.ToString();
                                    drDocVer[0]["CAN_CHECKIN"] = 0;
                                }
                            }
                            DSDocs.AcceptChanges();
                        }
                        else
                        {
                            DataRow[] drTransactions = null;
                            if (dsWFProcessTransactions != null && dsWFProcessTransactions.Tables.Count > 0 && dsWFProcessTransactions.Tables[0].Rows.Count > 0)
                                drTransactions = dsWFProcessTransactions.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> 1");
                            if (drTransactions != null && drTransactions.Length > 0)
                            {
                                foreach (DataRow dro in drTransactions)
                                {
                                    DataRow[] drDocVer;
                                    drDocVer = DSDocs.Tables[0].Select("IDOC_ID = " + dro["IDOC_ID"].ToString());
                                    drDocVer[0]["REASON"] = dro["_NUCLEUS_ERROR_MESSAGE_"];
                                    drDocVer[0]["CAN_CHECKIN"] = 0;
                                }
                            }
                            DSDocs.AcceptChanges();
                        }

                    }
                }

                // Delete (Possibly) ORIGINAL Local File as Required.

                DataRow[] drSuccessTransactions = null;
                // Successful transactions are collected once for post-processing; with nothing
                // queued the loop runs over an empty array.
                if (dsWFProcessTransactions != null && dsWFProcessTransactions.Tables.Count > 0 && dsWFProcessTransactions.Tables[0].Rows.Count > 0)
                    drSuccessTransactions = dsWFProcessTransactions.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = " + (int)NucleusEnumerators.ReturnCode_Nucleus.Success);

                foreach (DataRow drS in drSuccessTransactions ?? new DataRow[0])
                {
                    // Every caller row sharing the FILE_ID is updated, not only the first as in
                    // the failure mapping above.
                    foreach (DataRow drDocumentVer in DSDocs.Tables[0].Select("FILE_ID = " + drS["FILE_ID"].ToString()))
                    {

                        // Clearing the checkout state applies only to a full check-in; with
                        // bKeepCheckout the caller's rows are left as they are here.
                        if (!bKeepCheckout)
                        {
                            try
                            {
                                int iRunID = 0;
                                int iTaskID = 0;
                                int iTaskRunID = 0;
                                int iHoursSpent = 0;
                                int iMinSpent = 0;
                                string sCheckoutBy = string.Empty;
                                DataSet dsMinSec = new DataSet();
                                DataSet dsTask = new DataSet();

                                if (dsDTmp.Tables[0].Rows[0]["COUT_BY"].ToString() != null)
                                {
                                    sCheckoutBy = dsDTmp.Tables[0].Rows[0]["COUT_BY"].ToString();
                                }

                                // Gives the time since checkout in whole hours and remaining
                                // minutes from one minute difference. For example, 135 minutes
                                // gives newhour 2 and newmin 15. A null COUT_ON counts as now,
                                // giving 0 and 0.
                                p_arrQuery[0] = " *,SELECT  datediff(mi,isnull(COUT_ON,getdate()),getdate())/60  as newhour,  datediff(mi,isnull(COUT_ON,getdate()),getdate())%60  as newmin FROM  DOC_INFO WITH ( NOLOCK)  INNER JOIN FILE_INDEX FI WITH ( NOLOCK)  ON FI.FILE_ID = DOC_INFO.FILE_ID WHERE COUT_ON IS NOT NULL AND IDOC_ID= " + iDocId.ToString() + "";
                                iRetVal = oTools.GetData(oTools.Native, p_arrQuery, ref dsMinSec, ref sErr);


                                if (dsMinSec != null && dsMinSec.Tables.Count > 0 && dsMinSec.Tables[0].Rows.Count > 0)
                                {
                                    if (dsMinSec.Tables[0].Rows[0]["newhour"].ToString() != null)
                                    {
                                        // TryParse leaves 0 when the column text is not a number.
                                        int.TryParse(dsMinSec.Tables[0].Rows[0]["newhour"].ToString(), out iHoursSpent);
                                    }
                                    if (dsMinSec.Tables[0].Rows[0]["newmin"].ToString() != null)
                                    {
                                        int.TryParse(dsMinSec.Tables[0].Rows[0]["newmin"].ToString(), out iMinSpent);
                                    }

                                }



                                // Workflow state is looked up for the document as DOC, including
                                // whether the current user is in its active stage and its run id.
                                // Any exception in this block is only logged, so the row reset
                                // below still runs.
                                Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
                                iRetVal = oWorkFlow.HasWorkFlow(iDocId, "DOC", ref isWorkFlowAvailable, ref runTimeStateID, ref sOriginalFileExt);
                                if (isWorkFlowAvailable)
                                {
                                    bool blnStageUserCheckinWF = false;
                                    //Finding whether current user has access to do the specified operation on current stage of the document/task/schedule.
                                    iRetVal = oWorkFlow.CurrUsrInActStage(iDocId, "DOC", ref blnStageUserCheckinWF, ref sOriginalFileExt);
                                    iRetVal = oWorkFlow.GetRunId(iDocId, "DOC", ref iRunID, ref sErr);
                                    if (blnStageUserCheckinWF)
                                    {

                                    }
                                }
                                // Without a document workflow, the WBS task linked to the document
                                // is looked up, and its run id and workflow are checked as TSK.
                                if (!isWorkFlowAvailable)
                                {
                                    p_arrQuery[0] = "*, SELECT TASK_ID FROM WBS_OBJECTS WHERE OBJECT_ID = " + iDocId.ToString() + "AND OBJECT_TYPE = 0";
                                    iRetVal = oTools.GetData(oTools.Native, p_arrQuery, ref dsTask, ref sErr);

                                    if (dsTask != null && dsTask.Tables.Count > 0 && dsTask.Tables[0].Rows.Count > 0)
                                    {
                                        int.TryParse(dsTask.Tables[0].Rows[0]["TASK_ID"].ToString(), out iTaskID);
                                        iRetVal = oWorkFlow.GetRunId(iTaskID, "TSK", ref iTaskRunID, ref sErr);
                                        iRetVal = oWorkFlow.HasWorkFlow(iTaskID, "TSK", ref isWorkFlowAvailable, ref runTimeStateID, ref sOriginalFileExt);
                                        if (isWorkFlowAvailable)
                                        {

                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                try
                                {
                                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                                }
                                catch { }

                            }

                            // COUT_PATH is read before it is cleared so the deletion below can use
                            // it. The row is then marked checked in, with LAST_EDITED_BY set to
                            // the login and LAST_EDITED_ON to the formatted server date.
                            sChkOutPath = drDocumentVer["COUT_PATH"].ToString();
                            drDocumentVer["CAN_CHECKIN"] = 1;
                            drDocumentVer["COUT_BY"] = DBNull.Value;
                            drDocumentVer["COUT_ON"] = DBNull.Value;
                            drDocumentVer["COUT_MCID"] = DBNull.Value;
                            drDocumentVer["COUT_PATH"] = DBNull.Value;
                            drDocumentVer["CIN_PATH"] = DBNull.Value;
                            drDocumentVer["LAST_EDITED_BY"] = oTools.LoginName;
                            drDocumentVer["LAST_EDITED_ON"] = sErr1;
                            // COUT_BY was just set to DBNull, whose text is empty, so this branch
                            // is always entered.
                            if (drDocumentVer["COUT_BY"].ToString().Trim().Equals(string.Empty))
                            {
                                if (dsUserSettings != null && dsUserSettings.Tables.Count > 0 && dsUserSettings.Tables[0].Rows.Count > 0)
                                {
                                    dtLocalFileDelete = dsUserSettings.Tables[0].DefaultView.ToTable();
                                    if (dtLocalFileDelete != null && dtLocalFileDelete.Rows.Count > 0)
                                    {
                                        // Deletion needs the user's setting to be 1 and a
                                        // non-empty path. The file is removed only when
                                        // CheckOtherParentUsingChild returns 0 for this document
                                        // and ParentDocId and FileInUse reports it free.
                                        if (Convert.ToInt32(dtLocalFileDelete.Rows[0]["LOCAL_FILE_DELETION"].ToString()) == 1 && sChkOutPath != "")
                                        {
                                            int iDocID1 = int.Parse(Convert.ToString(drDocumentVer["IDOC_ID"]));
                                            Utilities.DocumentTools oUtil = new Utilities.DocumentTools(ref oTools);
                                            if (oUtil.CheckOtherParentUsingChild(iDocID1, ParentDocId, sChkOutPath, ref sErr) == 0)
                                            if(!oUtil.FileInUse(sChkOutPath))
                                                File.Delete(sChkOutPath);
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {

                        }

                    }

                }

                // The result is 1 whenever the batch reaches this point, even if every row was
                // rejected, so callers must read CAN_CHECKIN and REASON for each row.
                try
                {
                    oTools.ShowFileUploadPrgressBar = false;
                    oTools.ShowProgressBar = false;
                }
                catch
                {

                }

                return 1;
            }
            catch (Exception ex)
            {
                // Exceptions outside the per-row handling, such as the schema fetch, the
                // submission or the post-processing, are shown to the user, logged, and return -1.
                if (!ex.ToString().Equals(string.Empty))
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                return -1;
            }
            finally
            {
                // Runs on both return paths: the caller's table is passed to
                // Refresh_CheckOutStatus and the progress indicators are switched off, and any
                // failure here is ignored.
                try
                {
                    oTools.Refresh_CheckOutStatus(DSDocs.Tables[0]);
                    oTools.ShowFileUploadPrgressBar = false;
                    if (oTools.ShowProgressBar)
                        oTools.ShowProgressBar = false;
                }
                catch { }
            }

        }
    }
}
