/*
 * Checks in a batch of checked-out documents held in the first table of a caller-supplied DataSet.
 * Rows are handled one at a time, and each row's outcome is written back into its own REASON and
 * CAN_CHECKIN columns, so one refused row never stops the rest of the batch. For each selected row
 * the code checks the checkout and runs server-side validation, then prepares the local file,
 * zipping a folder or copying a locked file to the temp folder. It then uploads that file through
 * the gateway file manager and calls the gateway CheckIn with an INPUT_MAIN row built from the
 * row's values. After a check-in that releases the checkout, it updates workflow checkout
 * durations, clears the row's checkout columns and may delete the local file. The user's
 * LOCAL_FILE_DELETION setting is read once, before the loop, and reused for every row, and the
 * finally block always refreshes checkout status and turns the progress bars off.
 */
#region Namespace

using System;
using System.IO;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;
using System.Xml.Serialization;
using DevExpress.XtraGrid;
using WMsg;
#endregion

namespace Document
{
    #region DocumentTools Methods Calling

    public partial class DocumentTools : IDisposable
    {
        /// <summary>
        /// To Checkin the document. User can checkin multiple Documents at a time.
        /// Previously checked out documents are taken for checkin.
        /// </summary>
        public int CheckIn(ref DataSet DSDocs, ref string sErr, bool IsShowXrefHandler)
        {
            // iReturn holds the status of many unrelated calls in turn and is never the method's
            // result. The method returns 1 whenever the row loop finishes, even if every row was
            // refused, and -1 only when an exception escapes the per-row handling. An example is
            // DSDocs being null, where the IS_DEPENDENT column test throws into the outer catch.
            int iReturn = -1;
            // Starts at -1 and stays there only when the user query returns no row. If a row
            // exists but its value is not numeric, int.TryParse sets it to 0. Only the value 1
            // turns on local file deletion and the extra note about it in REASON.
            int iLocalFileDel = -1;
            string @sMsg = string.Empty;
            // Only slot 0 of strSql is ever filled. Each query below overwrites it before calling
            // oTools.GetData, so the array always carries just the latest query text.
            string[] strSql = new string[3];

            string sCoutUser = "";
            oTools.Msg("Reading document details...");
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                string sReason = string.Empty;
                string sReturnCheckOutPath = string.Empty;

                DataTable dtLFD = null;
                bool IsMulSelect = false;

                int iFileCom = 0;

                string sFName = "";
                string sCOutPath = "";

                string sOriginalFileName = "";
                string[] mFileNames = new string[1];
                string sPFileName = string.Empty;
                int docId = 0;
                
                DataSet MyDataset = new DataSet();

                // These are declared outside the row loop, so their values carry from one row to
                // the next. For example, a row whose GetGenoKey call fails keeps the key left by
                // the previous row, and that key is then passed to UploadFile.
                int iGenoKey = 0;
                bool isWorkFlowAvailable = false;
                bool isValiedTran = false;
                int workflow_ID = 0;

                WBizLogics.cDocument cDocument = new WBizLogics.cDocument();

                DataSet ds = new DataSet();
                Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
                WSecurity.Tools oSecTools = new WSecurity.Tools(ref oTools);
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                DataSet dsDocDetails = new DataSet();
                bool bDepFiles = false;
                int iDepFiles = 0;

                // Routing ids are filled only from workflow history rows. Because they are
                // declared outside the loop, a later row that skips the workflow lookup still sees
                // the ids of an earlier row.
                int routingId = -1;
                int routingSubId = -1;
                int iIsFileRelUpdated = -1;

                Nucleus_GateWay.cDocument objDoc = new Nucleus_GateWay.cDocument(ref oTools);
                int iIsEncrypted = 0;

                // sErr is also used as an input flag. When the caller passes the text of message
                // M_6431, the batch is treated as a multi-select, and the flag is cleared so that
                // later errors start from an empty string. Multi-select adds the checkout columns
                // below and skips document template synchronisation.
                if (sErr == WMsg.MsgManager.GetMessage("M_6431"))
                {
                    IsMulSelect = true;
                    sErr = string.Empty;
                }
                // The login name goes through CompileSQL before it is wrapped as an N'...'
                // literal. The result set in ds is kept for the whole call, because the
                // local-deletion step later reads it again for every row.
                strSql[0] = "*,SELECT LOCAL_FILE_DELETION FROM USER_MSTR WHERE LOGIN_NAME = " + "N'" + (oTools.CompileSQL(oTools.LoginName)) + "'";
                iReturn = oTools.GetData(oTools.Native, strSql, ref ds, ref sErr);
                if ((ds != null))
                {
                    if ((ds.Tables.Count > 0))
                    {
                        if ((ds.Tables[0].Rows.Count > 0))
                        {
                            int.TryParse(ds.Tables[0].Rows[0]["LOCAL_FILE_DELETION"].ToString(), out iLocalFileDel);
                        }
                    }
                }
                oTools.ShowFileUploadPrgressBar = true;
                // The obsolete-document check only informs the user. A result of 1 with a message
                // shows a box, but no row is removed or refused. Any exception here is logged and
                // the check-in continues.
                try
                {
                    if ((DSDocs != null))
                    {
                        if ((DSDocs.Tables.Count > 0))
                        {
                            if ((DSDocs.Tables[0].Rows.Count > 0))
                            {
                                iReturn = oDocTools.CheckObsoleteDocuments(DSDocs, ref sMsg);
                                if ((iReturn == 1) && (sMsg.Length > 0))
                                {
                                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                        }
                    }

                }
                catch (System.Exception ex)
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                    }
                    catch
                    {
                    }
                }

                // The IS_DEPENDENT column is tested once for the whole table. When it is present,
                // bDepFiles tells the loop to parse that column from each row.
                if (DSDocs.Tables[0].Columns.Contains("IS_DEPENDENT"))
                {
                    bDepFiles = true;
                }
                
                // The tables passed on a multi-select may lack the checkout columns, so they are
                // added here. The COUT_BY, COUT_MCID and COUT_PATH reads in the loop, and the
                // later copy of server values into these columns, then never fail for a missing
                // column. A newly added column is DBNull in every row, which the COUT_BY test
                // below reads as already checked in.
                if (IsMulSelect)
                {
                    if (!(DSDocs.Tables[0].Columns.Contains("COUT_BY"))) DSDocs.Tables[0].Columns.Add("COUT_BY", typeof(string));
                    if (!(DSDocs.Tables[0].Columns.Contains("COUT_ON"))) DSDocs.Tables[0].Columns.Add("COUT_ON", typeof(DateTime));
                    if (!(DSDocs.Tables[0].Columns.Contains("COUT_MCID"))) DSDocs.Tables[0].Columns.Add("COUT_MCID", typeof(string));
                    if (!(DSDocs.Tables[0].Columns.Contains("COUT_COMMENT"))) DSDocs.Tables[0].Columns.Add("COUT_COMMENT", typeof(string));
                    if (!(DSDocs.Tables[0].Columns.Contains("COUT_PATH"))) DSDocs.Tables[0].Columns.Add("COUT_PATH", typeof(string));
                }

                // Every rejection in this loop follows the same pattern: set REASON, set
                // CAN_CHECKIN to "0", call AcceptChanges, then continue with the next row.
                // AcceptChanges commits these edits on the whole DataSet, so the caller receives a
                // table with no pending changes.
                foreach (DataRow dr in DSDocs.Tables[0].Rows)
                {
                    // iWarn decides what the per-row catch does. It stays 1 until the upload
                    // stage, is set to -1 just before it and returns to 1 after a full check-in.
                    // While it is -1, an exception sets REASON but leaves CAN_CHECKIN at its last
                    // value.
                    int iWarn = 1;
                    // This is parsed before the per-row try, and it gives 0 when IDOC_ID is empty
                    // or not numeric. docId is used by the release check and by the workflow
                    // queries.
                    int.TryParse(dr["IDOC_ID"].ToString(), out docId);
                    try
                    {
                        int.TryParse(dr["FILE_COMPOSITION"].ToString(), out iFileCom);
                        if (bDepFiles) int.TryParse(dr["IS_DEPENDENT"].ToString(), out iDepFiles);
                        // An empty ICHK counts as selected, and only an explicit 0 skips the row.
                        // A non-numeric ICHK makes Convert.ToInt16 throw, which ends the row in
                        // the per-row catch.
                        if (dr["ICHK"].ToString().Length > 0 && Convert.ToInt16(dr["ICHK"].ToString().Trim()) == 0)
                        {
                            dr["REASON"] = "Document is not selected for 'checkin'.";
                            dr["CAN_CHECKIN"] = "0";
                            DSDocs.AcceptChanges();
                            continue;
                        }

                        // A blank COUT_BY means there is no outstanding checkout to return, so the
                        // row is reported as already checked in.
                        if (dr["COUT_BY"].ToString().Trim().Equals(""))
                        {
                            dr["REASON"] = "Document is already checked in";
                            dr["CAN_CHECKIN"] = "0";
                            DSDocs.AcceptChanges();
                            continue;
                        }
                        // CAN_CHECKIN is set back to "1" after each passed stage, so its final
                        // value shows the last stage reached. Any later rejection overwrites it
                        // with "0".
                        dr["CAN_CHECKIN"] = "1";

                        sReturnCheckOutPath = string.Empty;

                        // A result of -1 refuses the row. In that case the text returned in
                        // sReturnCheckOutPath becomes the row's REASON.
                        iIsFileRelUpdated = CheckEditReleasedTransSec(docId, ref sReturnCheckOutPath);
                        if (iIsFileRelUpdated == -1)
                        {
                            dr["REASON"] = sReturnCheckOutPath;
                            dr["CAN_CHECKIN"] = "0";
                            DSDocs.AcceptChanges();
                            continue;
                        }

                        sCoutUser = dr["COUT_BY"].ToString();
                        sCOutPath = dr["COUT_PATH"].ToString();

                        // The machine names are compared after upper-casing both sides, so a
                        // difference in case alone does not refuse the row. Check-in is allowed
                        // only from the machine that holds the checkout.
                        if (!(System.Windows.Forms.SystemInformation.ComputerName.ToString().ToUpper().Equals(dr["COUT_MCID"].ToString().ToUpper())))
                        {
                            dr["REASON"] = "Selected file is checked out in a different PC, (PC: " + dr["COUT_MCID"].ToString().ToUpper();
                            dr["CAN_CHECKIN"] = "0";
                            DSDocs.AcceptChanges();
                            continue;
                        }
                        dr["CAN_CHECKIN"] = "1";


                        #region Check File existance

                        int docId1 = -1;
                        int filePublishedStatus = -1;
                        int fileCompositionVal = -1;
                        string sCheckInErr = string.Empty;
                        string tmpFileName = string.Empty;
                        string fileType = string.Empty;
                        // TEMP_FILE_URL first holds this fixed text for validation only. The real
                        // upload location replaces it before the gateway CheckIn call.
                        string documentPath = "Dummy";
                        DataSet inputDS = new DataSet();

                        DataRow mainRow = null;

                        // The CHECK_OUT schema supplies the INPUT_MAIN table. The same inputDS is
                        // used for ValidateCheckIN, for CheckIn and for reading NEW_FILE_ID
                        // afterwards. A failure throws, so it ends only this row, through the
                        // per-row catch.
                        if(objDoc.GetSchema_Document(Shared.NucleusEnumerators.Document.Operations.CHECK_OUT, ref inputDS, ref sCheckInErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            throw new Exception(sCheckInErr);
                        }

                        int.TryParse(dr["FILE_ID"].ToString(), out docId1);
                        int.TryParse(dr["IS_PUBLISHED"].ToString(), out filePublishedStatus);
                        int.TryParse(dr["FILE_COMPOSITION"].ToString(), out fileCompositionVal);
                        tmpFileName = dr["ORIGINAL_F_NAME"].ToString();
                        fileType = dr["FILE_TYPE"].ToString();
                        
                        // Exactly one INPUT_MAIN row is built per document. Later steps address it
                        // as Rows[0], so adding a second row would break that.
                        mainRow = inputDS.Tables["INPUT_MAIN"].NewRow();
                        mainRow["PROCESS_ID"] = 1;
                        mainRow["FILE_ID"] = docId1;
                        mainRow["TEMP_FILE_URL"] = documentPath;
                        mainRow["FILE_COMPOSITION"] = fileCompositionVal;
                        mainRow["ORIGINAL_F_NAME"] = tmpFileName;
                        mainRow["FILE_TYPE"] = fileType;
                        mainRow["IS_PUBLISHED"] = filePublishedStatus;
                        inputDS.Tables["INPUT_MAIN"].Rows.Add(mainRow);

                        // Server-side validation runs before any local zipping, copying or upload.
                        // A refused document therefore leaves nothing on the server.
                        if (objDoc.ValidateCheckIN(ref inputDS, ref sCheckInErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            dr["REASON"] = sCheckInErr;
                            dr["CAN_CHECKIN"] = "0";
                            DSDocs.AcceptChanges();
                            continue;
                        }
                        #endregion

                        #region Variable Decleration

                        int iKeepCheckOut = 0;
                        // Unlike the TryParse used for docId1, Convert.ToInt32 throws on a DBNull
                        // or non-numeric FILE_ID. That ends the row in the per-row catch.
                        int iFileId = System.Convert.ToInt32(dr["FILE_ID"]);

                        string sFileType = fileType;

                        string sLoc = string.Empty;
                        string sDocLocation = string.Empty;

                        string sModifiedOn = string.Empty;
                        string sComments = string.Empty;

                        string sLastEditedOn = "";
                        int iGetDate = 0;

                        FileManager.FileManager objFileMgr = new FileManager.FileManager(ref oTools);
                        #endregion

                        sOriginalFileName = (dr["ORIGINAL_F_NAME"]).ToString();
                        sLoc = System.Windows.Forms.SystemInformation.ComputerName;

                        #region File existance in source location PC FILE_COMPOSITION = 0
                        // A FILE_COMPOSITION of 0 means COUT_PATH names a single file, which must
                        // exist. A value of 1 means it names a folder, which is zipped before
                        // upload. Any other value skips both existence checks.
                        if (iFileCom == 0)
                        {
                            if (!File.Exists(sCOutPath))
                            {
                                dr["REASON"] = "Specified file does not exist.";
                                dr["CAN_CHECKIN"] = "0";
                                DSDocs.AcceptChanges();
                                continue;
                            }
                        }
                        #endregion

                        #region FILE_COMPOSITION = 1
                        else if (iFileCom == 1)
                        {
                            string zipFileName = string.Empty;
                            string tempFileName = string.Empty;
                            string ckPath = string.Empty;

                            DirectoryInfo _diCheck = new DirectoryInfo(sCOutPath);
                            tempFileName = _diCheck.Name;
                            string _sFileName = string.Empty;
                            _sFileName = sCOutPath;

                            // This derives the archive name from the path. For example,
                            // C:\co\Plans becomes C:\co\Plans.zip. When the path already ends in
                            // .zip, its last segment is removed instead: for C:\co\doc.zip the
                            // DirectoryInfo name is doc.zip, which leaves C:\co\.
                            if (_sFileName.EndsWith(".zip"))
                            {
                                zipFileName = _sFileName.Remove(_sFileName.Length - tempFileName.Length);
                            }
                            else
                            {
                                zipFileName = _sFileName + ".zip";
                            }

                            if (!Directory.Exists(sCOutPath))
                            {
                                dr["REASON"] = "Specified file does not exist.";
                                dr["CAN_CHECKIN"] = "0";
                                DSDocs.AcceptChanges();
                                continue;
                            }

                            try
                            {
                                // ZipFolder reports a problem by filling ckPath instead of
                                // throwing. A non-empty ckPath refuses the row and carries the
                                // text into REASON.
                                oTools.ZipFolder(_sFileName, zipFileName, ref ckPath);
                           
                                if (ckPath.Length > 0)
                                {
                                    dr["REASON"] = ckPath;
                                    dr["CAN_CHECKIN"] = "0";
                                    DSDocs.AcceptChanges();
                                    continue;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A missing-assembly load failure is turned into a fixed message
                                // about a client prerequisite. Every other exception's own message
                                // goes into REASON.
                                if (ex.Message.Contains("Could not load file or assembly"))
                                    dr["REASON"] = "Not able to perform the operation. To perform this operation  \"J#\" is a prerequisite in the client machine. Please install and try again. Note: Visit www.microsoft.com for downloading it online.";
                                else
                                    dr["REASON"] = ex.Message;

                                dr["CAN_CHECKIN"] = "0";
                                DSDocs.AcceptChanges();
                                continue;
                            }
                            // From here on, sCOutPath points at the zip archive. The write test,
                            // the size check, the upload and the local deletion therefore all work
                            // on the archive, not the folder.
                            sCOutPath = zipFileName;
                            FileInfo _fi = new FileInfo(sCOutPath);
                            sPFileName = _fi.Name;
                        }
                        #endregion

                        // The 200-character limit is checked only after zipping. A refused long
                        // name can therefore still leave the archive it just created.
                        if (sOriginalFileName.Length > 200)
                        {
                            dr["REASON"] = "The filename of the selected file cannot be greater than 200.";
                            dr["CAN_CHECKIN"] = "0";
                            DSDocs.AcceptChanges();
                            continue;
                        }

                        // A file that cannot be written is treated as open or read-only and copied
                        // to the system temp folder. CopyFileToSystemTempFolder rewrites sCOutPath
                        // by reference, so the copy is what gets uploaded, and COUT_PATH in the
                        // row is overwritten with it. The OPEN_DOCUMENTS column is added on demand
                        // and set to 1. If the copy fails, the row is skipped with CAN_CHECKIN
                        // left at its earlier "1".
                        if (!(oTools.CanWrite(sCOutPath, ref sErr)))
                        {
                            string strFilePath = string.Empty;
                            if (!DSDocs.Tables[0].Columns.Contains("OPEN_DOCUMENTS"))
                                DSDocs.Tables[0].Columns.Add("OPEN_DOCUMENTS");
                            if (oTools.CopyFileToSystemTempFolder(ref sCOutPath, sOriginalFileName, ref strFilePath) == -1)
                            {
                                dr["REASON"] = strFilePath;
                                dr["OPEN_DOCUMENTS"] = 1;
                                DSDocs.AcceptChanges();
                                continue;
                            }
                            sReason = "The file you are trying to check in is already opened for editing or is 'Read only'. So the last saved version is checked-in.";
                            // The note is appended only when local deletion is on. The REASON set
                            // here is informational, and the row goes on to check in.
                            if (iLocalFileDel == 1) sReason += " The local file will not be deleted.";
                            dr["REASON"] = sReason;
                            dr["COUT_PATH"] = sCOutPath;
                            dr["OPEN_DOCUMENTS"] = 1;
                            DSDocs.AcceptChanges();
                        }
                        else
                        {
                            dr["CAN_CHECKIN"] = "1";
                        }

                        // File.OpenRead throws if the path is missing, which ends the row in the
                        // catch. An empty file is refused with message M_4562. The stream is
                        // closed on both paths and is used only to read its length.
                        FileStream _fs = null;
                        _fs = File.OpenRead(sCOutPath);
                        if (_fs.Length == 0)
                        {
                            _fs.Close();
                            dr["REASON"] = MsgManager.GetMessage("M_4562");
                            dr["CAN_CHECKIN"] = "0";
                            DSDocs.AcceptChanges();
                            continue;
                        }
                        dr["CAN_CHECKIN"] = "1";
                        _fs.Close();

                        #region Document Template Functionality
                        // Template synchronisation runs only for single-selection calls. It
                        // rewrites values inside the file at sCOutPath before that file is
                        // uploaded. On failure the general progress bar is switched back on before
                        // the row is skipped.
                        if (!IsMulSelect)
                        {
                            #region Update content of checkout path with values from BT_PROJECT_CUSTOM, DOC_INFO
                            DataSet dsHiddenValue = new DataSet();
                            bool bIsSysParent = true;

                            iReturn = oDocTools.Synchronize_With_DocumentTemplate(Convert.ToInt32(dr["IDOC_ID"]), sCOutPath, true, "CHECK_IN", dsHiddenValue, ref bIsSysParent, ref sErr, false);
                            if (iReturn != 1)
                            {
                                dr["REASON"] = sErr.ToString();
                                dr["CAN_CHECKIN"] = "0";
                                DSDocs.AcceptChanges();
                                if (!oTools.ShowProgressBar) oTools.ShowProgressBar = true;
                                continue;
                            }
							

                            dr["CAN_CHECKIN"] = "1";
                            #endregion
                        }
                        #endregion

                        /* Get current server date */
                        #region Get current server date
                        try
                        {
                            // Exceptions from GetDate are swallowed. If sLastEditedOn is left
                            // empty, Convert.ToDateTime then throws a FormatException, which ends
                            // the row in the per-row catch.
                            iGetDate = oTools.GetDate(ref sLastEditedOn, ref sErr);
                            if (iGetDate != 1)
                            {
                                dr["REASON"] = sErr.ToString();
                                dr["CAN_CHECKIN"] = "0";
                                DSDocs.AcceptChanges();
                                continue;
                            }
                        }
                        catch
                        {
                        }
                        // The text is formatted as year/month/day and 24-hour hour:minute with the
                        // en-US culture, so the separators do not depend on the client's regional
                        // settings.
                        sLastEditedOn = Convert.ToDateTime(sLastEditedOn).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                        #endregion

                        #region Get current file documents details before SVC modification sets REV_SENT etc

                        // The document details are read before upload and check-in change them.
                        // Their COUT_BY later names the user whose workflow checkout duration is
                        // updated.
                        iReturn = oDocumentTools.Get_DocumentDetails(Convert.ToInt32(dr["IDOC_ID"]), ref dsDocDetails, ref sErr);
                        if (!((dsDocDetails != null) && dsDocDetails.Tables.Count >= 1 && dsDocDetails.Tables[0].Rows.Count >= 1))
                        {
                            // An empty error text falls back to message M_5971, which is passed
                            // through oTools.GetMessage with code 700055.
                            if (sErr.Length > 0) dr["REASON"] = sErr.ToString();
                            else dr["REASON"] = oTools.GetMessage((MsgManager.GetMessage("M_5971")), 700055, true);
                            dr["CAN_CHECKIN"] = "0";
                            DSDocs.AcceptChanges();
                            continue;
                        }
                        #endregion

                        #region  Upload Files

                        // From here until the end of a successful check-in, an exception leaves
                        // CAN_CHECKIN unchanged instead of forcing "0".
                        iWarn = -1;

                        // Rows without details were already skipped above, so this copy runs for
                        // every row that reaches it. It replaces the row's checkout columns with
                        // the server's current values.
                        if (dsDocDetails != null && dsDocDetails.Tables.Count > 0 && dsDocDetails.Tables[0].Rows.Count > 0)
                        {
                            dr["COUT_BY"] = dsDocDetails.Tables[0].Rows[0]["COUT_BY"];
                            dr["COUT_ON"] = dsDocDetails.Tables[0].Rows[0]["COUT_ON"];
                            dr["COUT_MCID"] = dsDocDetails.Tables[0].Rows[0]["COUT_MCID"];
                            dr["COUT_COMMENT"] = dsDocDetails.Tables[0].Rows[0]["COUT_COMMENT"];
                            dr["COUT_PATH"] = dsDocDetails.Tables[0].Rows[0]["COUT_PATH"];
                            DSDocs.Tables[0].AcceptChanges();
                        }

                        DataSet dsOut = new DataSet();
                        DataSet dsReplicated = new DataSet();

                        #region Mark Older versions as Obsolete

                        try
                        {
                            // The GenoKey is stored on oTools and passed to UploadFile. A failure
                            // here is only logged and never refuses the row.
                            if (cDocument.GetGenoKey(Shared.Enumerators.FileIdentifier.ID, docId1, ref iGenoKey, ref sReason) == WBizLogics.CEnum.ReturnCodes.SUCCESS)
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
                            catch
                            {
                            }
                        }

                        // Older replicated copies of the file are marked obsolete before the new
                        // upload. A result below 1 refuses the row with the returned error.
                        if (objFileMgr.MakeReplicationObsolete(iFileId, ref sErr) < 1)
                        {
                            dr["REASON"] = sErr.ToString();
                            dr["CAN_CHECKIN"] = "0";
                            DSDocs.AcceptChanges();
                            continue;
                        }
                        dr["CAN_CHECKIN"] = "1";

                        // The server date is fetched again, unguarded, just before upload. This
                        // later value, not the first one, becomes LAST_EDITED_ON in the row.
                        iReturn = oTools.GetDate(ref sLastEditedOn, ref sErr);
                        if (iReturn != 1)
                        {
                            dr["REASON"] = sErr.ToString();
                            dr["CAN_CHECKIN"] = "0";
                            DSDocs.AcceptChanges();
                            continue;
                        }
                        sLastEditedOn = Convert.ToDateTime(sLastEditedOn).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

 
                        #endregion
                        
                        // This picks the name and type sent with the check-in. A non-empty
                        // CIN_PATH wins over COUT_PATH, and a DBNull CIN_PATH reads as empty.
                        // COUT_PATH here is the server value copied in above, so the name can
                        // differ from the local sCOutPath, which may be a zip or temp copy.
                        sFName = "";
                        if (!dr["CIN_PATH"].ToString().Equals(string.Empty))
                        {
                            sFName = Path.GetFileName(dr["CIN_PATH"].ToString().Trim());
                            if (iFileCom == 0)
                            {
                                // The extension is upper-cased with its dot, for example .DOCX.
                                // GetOriginalFileName overwrites sFileType only when the file
                                // exists. For FILE_COMPOSITION 1 the type comes from
                                // ORIGINAL_F_NAME, because the uploaded file is an archive.
                                sFileType = Path.GetExtension(dr["CIN_PATH"].ToString().Trim().ToUpper());

                                string mFileName = string.Empty;
                                string fileTitle = string.Empty;
                                if (dr["CIN_PATH"].ToString().Trim() != string.Empty)
                                {
                                    if (File.Exists(dr["CIN_PATH"].ToString().Trim())) GetOriginalFileName(dr["CIN_PATH"].ToString().Trim().ToUpper(), out mFileName, out sFileType, out fileTitle);
                                }
                            }
                            else if (iFileCom == 1)
                            {
                                sFileType = Path.GetExtension(dr["ORIGINAL_F_NAME"].ToString().Trim().ToUpper());
                            }
                        }
                        else
                        {
                            sFName = Path.GetFileName(dr["COUT_PATH"].ToString().Trim());
                            if (iFileCom == 0)
                            {
                                sFileType = Path.GetExtension(dr["COUT_PATH"].ToString().Trim().ToUpper());

                                string mFileName = string.Empty;
                                string fileTitle = string.Empty;
                                if (dr["COUT_PATH"].ToString().Trim() != string.Empty)
                                {
                                    if (File.Exists(dr["COUT_PATH"].ToString().Trim())) GetOriginalFileName(dr["COUT_PATH"].ToString().Trim().ToUpper(), out mFileName, out sFileType, out fileTitle);
                                }
                            }
                            else if (iFileCom == 1)
                            {
                                sFileType = Path.GetExtension(dr["ORIGINAL_F_NAME"].ToString().Trim().ToUpper());
                            }
                        }

                        // These are reset for each row, so a failed upload cannot pass on the
                        // previous row's location or encryption flag.
                        sDocLocation = string.Empty;
                        iIsEncrypted = 0;

                        Nucleus_GateWay.cFileManager objNGtFileMgr = new Nucleus_GateWay.cFileManager(ref oTools);
                        // UploadFile fills sDocLocation and iIsEncrypted by reference. Both are
                        // copied into INPUT_MAIN before the gateway check-in.
                        if (objNGtFileMgr.UploadFile(sCOutPath, ref sDocLocation, ref iIsEncrypted, ref sErr, iGenoKey, null) < 1)
                        {
                            dr["REASON"] = sErr.ToString();
                            dr["CAN_CHECKIN"] = "0";
                            DSDocs.AcceptChanges();
                            continue;
                        }
                        #endregion

                        /* File date and caption date updation */
                        sModifiedOn = string.Empty;
                        sComments = string.Empty;
                        iKeepCheckOut = 0;
                        // A non-zero KEEP_CHECKED_OUT keeps the checkout. The modification date
                        // and comment are then not sent, CheckIn is called with true, and the
                        // duration update, the row clearing and the local deletion are all
                        // skipped.
                        int.TryParse(dr["KEEP_CHECKED_OUT"].ToString(), out iKeepCheckOut);
                        if (iKeepCheckOut == 0)
                        {
                            if (!dr["CIN_PATH"].ToString().Equals(string.Empty))
                            {
                                sModifiedOn = (System.IO.File.GetLastWriteTime(dr["CIN_PATH"].ToString().Trim())).ToString();
                            }
                            else
                            {
                                sModifiedOn = (System.IO.File.GetLastWriteTime(dr["COUT_PATH"].ToString().Trim())).ToString();
                            }

                            if (sModifiedOn != "")
                            {
                                sModifiedOn = Convert.ToDateTime(sModifiedOn).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            }
                            // The comment is escaped by CompileSQL before it is cut to 255
                            // characters. The limit therefore applies to the escaped text.
                            sComments = oTools.CompileSQL(dr["CIN_COMMENT"].ToString());
                            if (sComments.Length > 255)
                            {
                                sComments = sComments.Substring(0, 255);
                            }
                        }
                        /* File date updation ends here */

                        int fileId = -1;

                        // This fills the validated INPUT_MAIN row with the upload results.
                        // FILE_LAST_MODIFIED_ON is set only when a modification date was read,
                        // which leaves it untouched for keep-checked-out rows.
                        inputDS.Tables["INPUT_MAIN"].Rows[0]["REV_NO_INDEX"] = dr["REV_NO_INDEX"];
                        inputDS.Tables["INPUT_MAIN"].Rows[0]["TEMP_FILE_URL"] = sDocLocation;
                        inputDS.Tables["INPUT_MAIN"].Rows[0]["COMMENTS"] = sComments;
                        inputDS.Tables["INPUT_MAIN"].Rows[0]["SOURCE_LOCATION"] = sCOutPath;
                        inputDS.Tables["INPUT_MAIN"].Rows[0]["ORIGINAL_F_NAME"] = sFName;
                        inputDS.Tables["INPUT_MAIN"].Rows[0]["FILE_TYPE"] = sFileType.ToString();
                        if (sModifiedOn.Length > 0) inputDS.Tables["INPUT_MAIN"].Rows[0]["FILE_LAST_MODIFIED_ON"] = sModifiedOn;
                        inputDS.Tables["INPUT_MAIN"].Rows[0]["IS_ENCRYPTED"] = iIsEncrypted;

                        if (iKeepCheckOut == 0)
                        {
                            // The second argument is false here, so the checkout is released. Only
                            // a result of -1 is treated as failure.
                            if ((int)objDoc.CheckIn(ref inputDS, false, ref sErr) == -1)
                            {
                                dr["REASON"] = sErr.ToString();
                                dr["CAN_CHECKIN"] = "0";
                                DSDocs.AcceptChanges();
                                continue;
                            }
                        }
                        else
                        {
                            if ((int)objDoc.CheckIn(ref inputDS, true, ref sErr) == -1)
                            {
                                dr["REASON"] = sErr.ToString();
                                dr["CAN_CHECKIN"] = "0";
                                DSDocs.AcceptChanges();
                                continue;
                            }
                        }
                        #region Process to do after checkIn
                        if (inputDS != null && inputDS.Tables.Count > 0 && inputDS.Tables[0].Rows.Count > 0)
                        {
                            // NEW_FILE_ID is read back from the first table of inputDS after
                            // CheckIn. A missing, non-numeric or zero value falls back to the
                            // existing FILE_ID.
                            int.TryParse(inputDS.Tables[0].Rows[0]["NEW_FILE_ID"].ToString(),out fileId);
                        }
                        if (fileId<1) fileId= iFileId;

                        #endregion

                        #region SENT_BY and REV_SENT for IN_REVISION document
                        // A DOC_STATUS of 3 sends the CANCEL_REVISION modification type, and any
                        // other status sends CHECKED_IN. The mail result is not checked, and a
                        // non-numeric status throws into the per-row catch.
                        if ((Convert.ToInt32(dr["DOC_STATUS"].ToString())) != 3)
                        {
                            iReturn = oDocTools.SendMailForDocumentModification(Convert.ToInt32(dr["IDOC_ID"].ToString()),
                                (Utilities.DocumentTools.DocumentModificationType.CHECKED_IN), false, ref sReason);
                        }
                        else
                        {
                            iReturn = oDocTools.SendMailForDocumentModification(Convert.ToInt32(dr["IDOC_ID"].ToString()),
                            (Utilities.DocumentTools.DocumentModificationType.CANCEL_REVISION), false, ref sReason);
                        }

                        #region Update task duration, and document duration columns
						// Durations and row clearing happen only when the checkout is released.
						// Every failure inside the try below is logged and never refuses a row
						// that has already been checked in.
						if(iKeepCheckOut == 0)	
						{
							try
							{
								int runID = 0;
								int iTask_Id = 0;
								int temp_RunID = 0;

								int iCurrentHour = 0;
								int iCurrentMin = 0;
								int iWFMin = 0;
								int iWFHour = 0;
								int iCurrentTimeInSec = 0;
								int iTotalTimeInSec = 0;

								decimal dTotalTime;
								decimal dReturnTime;
								dReturnTime = new decimal(0.00);
								dTotalTime = new decimal(0.00);
								string userName = string.Empty;

								DataSet dsObjectCheck = new DataSet();
								DataSet dsChkOutDated = new DataSet();
								
								if (dsDocDetails.Tables[0].Rows[0]["COUT_BY"].ToString() != null)
								{														   
									userName = dsDocDetails.Tables[0].Rows[0]["COUT_BY"].ToString();
								}

								// The query returns the time since COUT_ON as whole hours and
								// leftover minutes. For example, 135 minutes gives newhour 2 and
								// newmin 15. A null COUT_ON counts as zero.
								strSql[0] = " *,SELECT  datediff(mi,isnull(COUT_ON,getdate()),getdate())/60  as newhour,  datediff(mi,isnull(COUT_ON,getdate()),getdate())%60  as newmin " +
									" FROM  DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID " +
									" WHERE COUT_ON IS NOT NULL AND IDOC_ID= " + docId + "";

								iReturn = oTools.GetData(oTools.Native, strSql, ref dsObjectCheck, ref sErr);
								if (dsObjectCheck != null)
								{
									if (dsObjectCheck.Tables.Count > 0 && dsObjectCheck.Tables[0].Rows.Count > 0)
									{
										if (dsObjectCheck.Tables[0].Rows[0]["newhour"].ToString() != null)
										{
											int.TryParse(dsObjectCheck.Tables[0].Rows[0]["newhour"].ToString(), out iCurrentHour);
										}
										if (dsObjectCheck.Tables[0].Rows[0]["newmin"].ToString() != null)
										{
											int.TryParse(dsObjectCheck.Tables[0].Rows[0]["newmin"].ToString(), out iCurrentMin);
										}
									}
								}

								Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
								// The document's own workflow is tried first. Its duration is
								// updated only when the current user is in the active stage.
								iReturn = oWorkFlow.HasWorkFlow(docId, "DOC", ref isWorkFlowAvailable, ref workflow_ID, ref sReason);

								if (isWorkFlowAvailable)
								{
									iReturn = oWorkFlow.CurrUsrInActStage(docId, "DOC", ref isValiedTran, ref sReason);
									iReturn = oWorkFlow.GetRunId(docId, "DOC", ref runID, ref sErr);

									if (isValiedTran == true)
									{
										// CHECK_OUT_DURATION is stored as hours.minutes text, and
										// parsename splits it into part 2 for hours and part 1 for
										// minutes. Only the first routing row is read, so an empty
										// result throws and is logged by the catch below.
										strSql[0] = " *,SELECT parsename(CHECK_OUT_DURATION,2) as oldhour,parsename(CHECK_OUT_DURATION,1) as oldmin,ROUTING_ID,ROUTING_SUB_ID FROM WF_RUN_ROUTING_HISTORY WHERE STATUS = 0 " +
											" AND SENT_TO = " + "N'" + (oTools.CompileSQL(userName)) + "'" +
											" AND RUN_ID =" + runID.ToString() + "";

										iReturn = oTools.GetData(oTools.Native, strSql, ref dsObjectCheck , ref sErr);
										int.TryParse(dsObjectCheck.Tables[0].Rows[0]["oldhour"].ToString(), out iWFHour);
										int.TryParse(dsObjectCheck.Tables[0].Rows[0]["oldmin"].ToString(), out iWFMin);
										
										int.TryParse(dsObjectCheck.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out routingId);
										int.TryParse(dsObjectCheck.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString(), out routingSubId); 

										// Stored minutes are carried into hours. For example,
										// stored 3.50 plus elapsed 2 hours 15 minutes gives
										// (15+50)/60 = 1 carried hour and a total of 3+2+1 = 6.
										// The leftover is (65%60)/100 = 0.05, so dTotalTime is
										// 6.05. iCurrentTimeInSec holds the carried hour count.
										iCurrentTimeInSec = (iCurrentMin + iWFMin) / 60;
										iTotalTimeInSec = iWFHour + iCurrentHour + iCurrentTimeInSec;
										dReturnTime = (decimal)((iCurrentMin + iWFMin) % 60)/100;
										dTotalTime = iTotalTimeInSec + dReturnTime;
										iReturn = UpdateCheckOutDuration(runID, routingId, routingSubId, userName, dTotalTime, ref sErr);
									}
								}
								
								// Without a document workflow, the code falls back to the task
								// linked in WBS_OBJECTS with OBJECT_TYPE 0, and uses that task's
								// workflow run.
								if (isWorkFlowAvailable != true)
								{
									strSql[0] = "*, SELECT TASK_ID FROM WBS_OBJECTS WHERE OBJECT_ID = " + docId + "AND OBJECT_TYPE = 0";
									iReturn = oTools.GetData(oTools.Native, strSql, ref dsChkOutDated, ref sErr);

									if (dsChkOutDated != null)
									{
										if (dsChkOutDated.Tables.Count > 0 && dsChkOutDated.Tables[0].Rows.Count > 0)
										{
											int.TryParse(dsChkOutDated.Tables[0].Rows[0]["TASK_ID"].ToString(), out iTask_Id);

											iReturn = oWorkFlow.GetRunId(iTask_Id, "TSK", ref temp_RunID, ref sErr);
											iReturn = oWorkFlow.HasWorkFlow(iTask_Id, "TSK", ref isWorkFlowAvailable, ref workflow_ID, ref sReason);

											if (isWorkFlowAvailable == true)
											{
												strSql[0] = " *,SELECT parsename(CHECK_OUT_DURATION,2) as oldhour,parsename(CHECK_OUT_DURATION,1) as oldmin,ROUTING_ID,ROUTING_SUB_ID FROM WF_RUN_ROUTING_HISTORY WHERE STATUS = 0 " +
													" AND SENT_TO = " + "N'" + (oTools.CompileSQL(userName)) + "'" +
													" AND RUN_ID =" + temp_RunID.ToString() + "";

												iReturn = oTools.GetData(oTools.Native, strSql, ref dsObjectCheck , ref sErr);
												int.TryParse(dsObjectCheck.Tables[0].Rows[0]["oldhour"].ToString(), out iWFHour);
												int.TryParse(dsObjectCheck.Tables[0].Rows[0]["oldmin"].ToString(), out iWFMin);

												int.TryParse(dsObjectCheck.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out routingId);
												int.TryParse(dsObjectCheck.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString(), out routingSubId);

												// The task path computes the total before checking
												// the active stage. The update is written only when
												// the current user is in the task's active stage.
												iCurrentTimeInSec = (iCurrentMin + iWFMin) / 60;
												iTotalTimeInSec = iWFHour + iCurrentHour + iCurrentTimeInSec;
												dReturnTime = (decimal)((iCurrentMin + iWFMin) % 60) / 100;
												dTotalTime = iTotalTimeInSec + dReturnTime;

												iReturn = oWorkFlow.CurrUsrInActStage(iTask_Id, "TSK", ref isValiedTran, ref sReason);

												if (isValiedTran)
												{
                                                    iReturn = UpdateCheckOutDuration(temp_RunID, routingId, routingSubId, userName, dTotalTime, ref sErr);
												}
											}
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
								catch
								{
								}
							}

                            // The row now reflects the finished check-in: its checkout columns are
                            // cleared, and the last editor is set to the login name and the server
                            // time.
                            dr["CAN_CHECKIN"] = "1";
                            dr["COUT_BY"] = System.DBNull.Value;
                            dr["COUT_ON"] = System.DBNull.Value;
                            dr["COUT_MCID"] = System.DBNull.Value;
                            dr["COUT_PATH"] = System.DBNull.Value;
                            dr["CIN_PATH"] = System.DBNull.Value;
                            dr["LAST_EDITED_BY"] = oTools.LoginName;
                            dr["LAST_EDITED_ON"] = sLastEditedOn;
                            DSDocs.AcceptChanges();

                            // COUT_BY was cleared just above, so this test passes for every row
                            // that reaches it. The nested checks only need the user-settings query
                            // to have returned a row.
                            if (dr["COUT_BY"].ToString().Trim().Equals(string.Empty))
                            {
                                if ((ds != null))
                                {
                                    if ((ds.Tables.Count > 0))
                                    {
                                        if ((ds.Tables[0].Rows.Count > 0))
                                        {
                                            dtLFD = ds.Tables[0].DefaultView.ToTable();
                                            if ((dtLFD != null))
                                            {
                                                if ((dtLFD.Rows.Count > 0))
                                                {
                                                    // The local file is deleted only when the user has
                                                    // local deletion on, when no other parent uses it,
                                                    // and when it is not open. The parent check reads
                                                    // IDOC_ID from the current row.
                                                    if (iLocalFileDel == 1 && sCOutPath != "")
                                                    {
                                                        // The path passed here is sCOutPath. It may be the
                                                        // zip archive or the temp copy rather than the
                                                        // original checkout file. ParentDocId is passed as
                                                        // it stands on this instance.
                                                        Utilities.DocumentTools oTools_DT = new Utilities.DocumentTools(ref oTools);
                                                        if (oTools_DT.CheckOtherParentUsingChild(int.Parse(Convert.ToString(dr["IDOC_ID"])), ParentDocId, sCOutPath, ref sErr) == 0)
                                                            if (!oTools_DT.FileInUse(sCOutPath)) File.Delete(sCOutPath);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
						}
						#endregion

                        // This runs for every row whose check-in succeeded, including rows kept
                        // checked out. It uses the row's IDOC_ID and INT_REV_NO, and a non-numeric
                        // INT_REV_NO throws into the per-row catch.
                        GenerateRequestOnPublish(Convert.ToInt32(dr["IDOC_ID"]), Convert.ToInt32(dr["INT_REV_NO"].ToString()));
						#endregion
                        // The per-row catch can again set CAN_CHECKIN to "0", but only from the
                        // next row onward.
                        iWarn = 1;
                    }
                    catch (Exception ex)
                    {
                        // REASON always receives the exception message. Logging sits inside its
                        // own try, so a failing logger cannot escape the row loop.
                        try
                        {
                            dr["REASON"] = ex.Message;
                            if (iWarn == 1) dr["CAN_CHECKIN"] = "0";
                            DSDocs.AcceptChanges();
                            oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                        }
                        catch
                        {
                        }
                    }
                    finally
                    {
                    }
                }
                // Reaching here means the loop ran through every row. Per-row results are read
                // from REASON and CAN_CHECKIN, not from this value.
                return 1;
            }
            catch (Exception ex)
            {
                // Exception.ToString is never empty, so this message box is shown for every
                // exception that reaches here.
                if (!ex.ToString().Equals(string.Empty))
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
                return -1;
            }
            finally
            {
                try
                {
                    // Checkout status is refreshed for the whole table, whatever the outcome. The
                    // try keeps a null DSDocs, or one with no tables, from throwing out of the
                    // finally block.
                    oTools.Refresh_CheckOutStatus(DSDocs.Tables[0]);
                    oTools.ShowFileUploadPrgressBar = false;
                    if (oTools.ShowProgressBar) oTools.ShowProgressBar = false;
                }
                catch { }
            }
        }
    }

    #endregion

}
