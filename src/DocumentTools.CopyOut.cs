/*
 * Copies a set of stored files out to the local disk. It reads each file's document rows and the
 * user's copy settings in one batched query, asks cDocument.CopyDocument which files may be copied
 * and from which URL, and then downloads them with cFileManager. One plain file goes to a name the
 * user picks, a packaged folder is downloaded as an archive and extracted, and several files go
 * into one chosen folder after cross-reference targets are set. Failed rows then feed a report,
 * and the user's copy option decides what opens afterwards. The remaining members only forward to
 * Utilities.DocumentTools.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Utilities;
using Nucleus_GateWay;
using Shared;
using static Shared.NucleusEnumerators;
using WMsg;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        /// <summary>
        /// Copies the files listed in oDsFileData out to a local path chosen by the user. Returns 1
        /// on full success and -1 on early exits. sMsg carries messages for some early exits.
        /// Exceptions are caught below and shown in a message box, and the caller then receives
        /// -1.
        /// </summary>
        public Int32 CopyOut(DataSet oDsFileData, ref string sMsg)
        {
            // This is returned on every path that does not overwrite it. GetData,
            // ValidateCommonCopyOutPath, UnZipFolder, CreateErrorTable and the report query each
            // assign it, so an early return passes back whichever of these ran last.
            Int32 iReturnValue = -1;
            // This is passed to frmCopyComplete. It stays 1 unless the single plain-file branch
            // runs, which sets it to 0.
            int iOpenCheckForFiles = 1;
            Int32 iFileComposition = 0;
            // It stays -1 when the stored setting cannot be parsed. No case of the switch near the
            // end matches -1, so nothing opens in that case.
            Int32 iUserSetting_copyOption = -1;
            Int32 iFileId = -1;
            DataSet dsFileIdCounts = null;
            DataSet dsFilesList_Copy = null;
            DataSet dsData_RevLabel = null;
            string sFileURL = string.Empty;
            string sCopyPath = string.Empty;
            bool IsZipFile = false;
            string sFilePathFolder = string.Empty;
            string sErrorMessage = string.Empty;
            string sRealFileName = string.Empty;
            string[] strQry = new string[4];
            string sOriginalFileName = string.Empty;
            Utilities.frmCopyComplete oFrmCopyComplete = null;
            try
            {
                int[] ia = oDsFileData.Tables[0].AsEnumerable().Select(row => row.Field<int>("FILE_ID")).ToArray();
                // With no rows, Join yields an empty string and the method stops with message
                // M_7882 and -1. With ids 5 and 7 it yields "5,7", which is the text placed in
                // every IN clause below.
                string strFileIds = string.Join(",", ia);
                if (String.IsNullOrEmpty(strFileIds))
                {
                    sMsg = MsgManager.GetMessage("M_7882");
                    return iReturnValue;
                }

                // The four queries go in one GetData call, and the results are read by position.
                // Tables[0] holds the file rows from the version, revision, document and
                // association tables. Tables[1] holds the single-copy option and default path,
                // Tables[2] the multi-copy option, and Tables[3] the correspondence rows.
                // Reordering strQry shifts every later index. Tables[0] is sorted by GENO_KEY
                // descending, so row 0 has the largest GENO_KEY. Association rows carry GENO_KEY 0
                // and a null FILE_COMPOSITION.
                strQry[0] = "*, SELECT DIV.IDOC_ID,DIV.INT_REV_NO,0 GENO_KEY,0 ORDER_ID,INT_REV_NO,FI.FILE_ID,FI.ORIGINAL_F_NAME,FILE_COMPOSITION,FI.FILE_TYPE FROM FILE_INDEX FI LEFT JOIN DOC_INFO_VER DIV ON FI.FILE_ID = DIV.FILE_ID WHERE FI.FILE_ID IN (" + strFileIds + ")AND FILE_COMPOSITION IS NOT NULL UNION SELECT  DIR.IDOC_ID,DIR.INT_REV_NO,GENO_KEY,ORDER_ID,INT_REV_NO,FI.FILE_ID,FI.ORIGINAL_F_NAME,FILE_COMPOSITION,FI.FILE_TYPE FROM FILE_INDEX FI LEFT JOIN DOC_INFO_REV DIR ON FI.FILE_ID = DIR.FILE_ID WHERE FI.FILE_ID IN ( " + strFileIds + ")AND FILE_COMPOSITION IS NOT NULL UNION SELECT DI.IDOC_ID,DI.INT_REV_NO,GENO_KEY,ORDER_ID,INT_REV_NO, FI.FILE_ID,FI.ORIGINAL_F_NAME,FILE_COMPOSITION,FI.FILE_TYPE FROM FILE_INDEX FI LEFT JOIN DOC_INFO DI ON FI.FILE_ID = DI.FILE_ID WHERE FI.FILE_ID IN (" + strFileIds + ")AND FILE_COMPOSITION IS NOT NULL UNION SELECT DIA.LINK_OBJECT_ID as IDOC_ID,DIA.LINK_OBJECT_INT_REV_NO as INT_REV_NO,0 GENO_KEY,0 ORDER_ID,LINK_OBJECT_INT_REV_NO INT_REV_NO,FI.FILE_ID,FI.ORIGINAL_F_NAME,FILE_COMPOSITION=NULL,FI.FILE_TYPE FROM FILE_INDEX FI INNER JOIN DOC_INFO_ASSO DIA ON FI.FILE_ID = DIA.FILE_ID WHERE FI.FILE_ID IN (" + strFileIds + ") order by GENO_KEY desc";
                // The login name is trimmed, and its single quotes are doubled so that it fits
                // inside the N'' literal.
                strQry[1] = "*,SELECT S_COPY_OPT,DEFAULT_COPY_OUT_PATH FROM USER_MSTR WHERE LOGIN_NAME =  N'" + oTools.LoginName.Trim().Replace("'", "''") + @" '";
                strQry[2] = "*,SELECT M__COPY_OPT FROM USER_MSTR WHERE LOGIN_NAME =  N'" + oTools.LoginName.Trim().Replace("'", "''") + @" '";
                strQry[3] = "*, SELECT FI.FILE_ID,FI.DOC_TYPE,DC.CORR_SOURCE FROM FILE_INDEX FI INNER JOIN DOC_INFO DI ON DI.FILE_ID=FI.FILE_ID INNER JOIN DOC_CORRESPONDENCE DC ON DI.IDOC_ID=DC.IDOC_ID WHERE FI.FILE_ID IN (" + strFileIds + ")";
                // Any result other than 1 is shown as a warning and handed back unchanged, so this
                // exit can return a value other than -1.
                iReturnValue = oTools.GetData(oTools.Native, strQry, ref dsFileIdCounts, ref sErrorMessage);
                if (iReturnValue != 1)
                {
                    MessageBox.Show(sErrorMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iReturnValue;
                }

                // sCopyPath starts as the user's default copy-out path. It is the initial folder
                // of the save dialogs. When bCopyOutCommonPath stays false, it is also the prefix
                // that a chosen path must start with. ValidateCommonCopyOutPath may replace it
                // first.
                if (dsFileIdCounts != null && dsFileIdCounts.Tables.Count > 1 && dsFileIdCounts.Tables[1].Rows.Count > 0)
                    sCopyPath = dsFileIdCounts.Tables[1].Rows[0]["DEFAULT_COPY_OUT_PATH"].ToString().Trim();

                // Without file rows nothing can be named or copied, so the method stops with
                // message M_17203 before any gateway call.
                if (!(dsFileIdCounts != null && dsFileIdCounts.Tables.Count > 0 && dsFileIdCounts.Tables[0].Rows.Count > 0))
                {
                    sMsg = MsgManager.GetMessage("M_17203");
                    return -1;
                }

                int iGenokey = 0, iOrderId = 0;
                if (dsFileIdCounts != null && dsFileIdCounts.Tables.Count > 0 && dsFileIdCounts.Tables[0].Rows.Count > 0)
                {
                    // Both values come from row 0, the row with the largest GENO_KEY. An empty
                    // GENO_KEY makes Convert.ToInt32 throw, and the outer catch reports it. An
                    // empty ORDER_ID leaves iOrderId at 0.
                    iGenokey = Convert.ToInt32(dsFileIdCounts.Tables[0].Rows[0]["GENO_KEY"].ToString());
                    if (dsFileIdCounts.Tables[0].Rows[0]["ORDER_ID"] != null && dsFileIdCounts.Tables[0].Rows[0]["ORDER_ID"].ToString() != "")
                        iOrderId = Convert.ToInt32(dsFileIdCounts.Tables[0].Rows[0]["ORDER_ID"].ToString());
                }

                bool bCopyOutCommonPath = false;
                Utilities.DocumentTools oDoctool = new Utilities.DocumentTools(ref oTools);
                // This call sets bCopyOutCommonPath and may replace sCopyPath. A -1 result with a
                // message ends the method through the outer catch. A -1 result with no message
                // lets the copy go on with the values as they stand.
                iReturnValue = oDoctool.ValidateCommonCopyOutPath(iGenokey, iOrderId, ref bCopyOutCommonPath, ref sCopyPath, ref sErrorMessage);
                if (iReturnValue == -1)
                {
                    if (sErrorMessage.Length > 0)
                    {
                        throw (new Exception(sErrorMessage));
                    }
                }

                int tmpReturnValue = -1;
                string sNucleusError = string.Empty;
                string sMessageHeader = string.Empty;
                string sInfoMsg = string.Empty;
                DataSet dsData = new DataSet();
                DataSet dsErrors = new DataSet();
                DataTable dtResults = null;
                cDocument oDoc = new cDocument(ref this.oTools);
                ReturnCode_Nucleus returnCode = ReturnCode_Nucleus.Error;
                // This fills dsData with the empty tables of the copy operation, INPUT_MAIN among
                // them. It has to run before the loop below, because that loop adds rows to
                // INPUT_MAIN.
                if (oDoc.GetSchema_Document(Shared.NucleusEnumerators.Document.Operations.CopyDocument, ref dsData, ref sNucleusError) != ReturnCode_Nucleus.Success)
                {
                    // error occured
                    throw (new Exception(sNucleusError));
                }

                // For a single selected file, a -1 from ValidateCopyFileToLocalServer ends the
                // method with 1 and no download.
                if (oDsFileData.Tables[0].Rows.Count == 1)
                {
                    int fileid = 0;
                    int.TryParse(oDsFileData.Tables[0].Rows[0]["FILE_ID"].ToString(), out fileid);
                    if (oTools.ValidateCopyFileToLocalServer(fileid) == -1)
                        return 1;
                }

                for (int iRow = 0; iRow < oDsFileData.Tables[0].Rows.Count; iRow++)
                {
                    // A FILE_ID that is already in INPUT_MAIN is skipped, so each file is sent
                    // once. PROCESS_ID is the row position plus 1, so skipped duplicates leave
                    // gaps. For example, ids 5, 5, 7 give PROCESS_IDs 1 and 3.
                    if (dsData.Tables["INPUT_MAIN"].Select("FILE_ID=" + oDsFileData.Tables[0].Rows[iRow]["FILE_ID"].ToString()).Length == 0)
                    {
                        DataRow RowMain = dsData.Tables["INPUT_MAIN"].NewRow();
                        RowMain["PROCESS_ID"] = iRow + 1;
                        RowMain["FILE_ID"] = oDsFileData.Tables[0].Rows[iRow]["FILE_ID"];
                        if (dsFileIdCounts != null && dsFileIdCounts.Tables.Count > 2 && dsFileIdCounts.Tables[3].Rows.Count > 0)
                        {
                            // Only the rows of Tables[3] for this file decide its .eml flag.
                            if (dsFileIdCounts.Tables[3].AsEnumerable().Any(r => r["FILE_ID"].ToString() == oDsFileData.Tables[0].Rows[iRow]["FILE_ID"].ToString() && Convert.ToInt32(r["DOC_TYPE"]) == 2 && Convert.ToInt32(r["CORR_SOURCE"]) == 1))
                            {
                                RowMain["COPY_CORRESPONDENCE_AS_EML"] = 1;
                            }
                        }
                        dsData.Tables["INPUT_MAIN"].Rows.Add(RowMain);
                    }
                }
                dsData.AcceptChanges();

                // CopyDocument fills dsData in place. The code then reads Tables[1] as
                // per-document result rows carrying _PROCESS_STATUS_ and IDOC_ID. The return code
                // is only checked after those rows have been trimmed below.
                returnCode = oDoc.CopyDocument(ref dsData, ref sNucleusError);

                if (dsData != null && dsData.Tables.Count > 1 && dsData.Tables[0].Rows.Count > 0)
                {
                    // The error and warning lists are built from this copy, with every row.
                    dtResults = dsData.Tables[1].Copy();
                    // Walks backwards so that RemoveAt does not shift rows that have not been
                    // visited yet. Only rows with _PROCESS_STATUS_ "1" survive.
                    for (int iRowIndex = dsData.Tables[1].Rows.Count - 1; iRowIndex >= 0; iRowIndex--)
                    {
                        if (dsData.Tables[1].Rows[iRowIndex]["_PROCESS_STATUS_"].ToString() != "1")
                        {
                            dsData.Tables[1].Rows.RemoveAt(iRowIndex);
                        }
                    }
                    dsData.AcceptChanges();

                    // This keeps one result row per IDOC_ID. When a row's IDOC_ID appears more
                    // than once, every match except the first one Select returns is removed.
                    // iRowIndex is then set to Count, so the loop's decrement restarts the scan
                    // from the last row. For example, IDOC_IDs 4, 9, 4 leave two rows, one with 4
                    // and one with 9. An IDOC_ID that cannot be parsed is looked up as 0.
                    for (int iRowIndex = dsData.Tables[1].Rows.Count - 1; iRowIndex >= 0; iRowIndex--)
                    {
                        int iDocId = -1;
                        int.TryParse(dsData.Tables[1].Rows[iRowIndex]["IDOC_ID"].ToString(), out iDocId);
                        System.Data.DataRow[] drowItemsSame = null;
                        drowItemsSame = dsData.Tables[1].Select("IDOC_ID = " + iDocId);
                        if (drowItemsSame.Length > 1)
                        {
                            for (int iSameRowsCount = 0; iSameRowsCount <= drowItemsSame.Length - 1; iSameRowsCount++)
                            {
                                if (iSameRowsCount != 0)
                                {
                                    dsData.Tables[1].Rows.Remove(drowItemsSame[iSameRowsCount]);
                                }
                            }
                            iRowIndex = dsData.Tables[1].Rows.Count;
                        }
                    }
                }

                // The error is raised only after the trimming above. The outer catch shows
                // sNucleusError and returns -1.
                if (returnCode == ReturnCode_Nucleus.Error)
                {
                    throw (new Exception(sNucleusError));
                }

                // If Tables[0] has no rows after the gateway call, the method ends with message
                // M_5971 through the outer catch.
                if (!(dsData != null && dsData.Tables.Count >= 1) || dsData.Tables[0].Rows.Count < 1)
                {
                    throw (new Exception(MsgManager.GetMessage("M_5971"))); // No data returned. Check the logs.
                }

                // FILE_ID becomes the key so that Merge updates the row with the same FILE_ID
                // instead of appending a new one. For files in XREF_DETAILS, that merge brings in
                // status, CAN_COPY and FILE_URL. The next merge adds ORIGINAL_F_NAME from the
                // query rows. A FILE_ID found only in the source table is appended as a new row.
                dsData.Tables["INPUT_MAIN"].PrimaryKey = new DataColumn[] { dsData.Tables["INPUT_MAIN"].Columns["FILE_ID"] };
                if (dsData.Tables.Contains("XREF_DETAILS"))
                    dsData.Tables["INPUT_MAIN"].Merge(new DataView(dsData.Tables["XREF_DETAILS"]).ToTable(false, "FILE_ID", "ORIGINAL_F_NAME", "PROCESS_ID", "_PROCESS_STATUS_", "_NUCLEUS_ERROR_MESSAGE_", "CAN_COPY", "FILE_URL"));

                dsData.Tables["INPUT_MAIN"].Merge(new DataView(dsFileIdCounts.Tables[0]).ToTable(true, "FILE_ID", "ORIGINAL_F_NAME"));

                // Only rows that were processed and are allowed to copy get downloaded. More than
                // one such row takes the folder branch below. Exactly one takes the single-file
                // branch. None skips both and goes straight to the failure summary.
                DataRow[] drowData = dsData.Tables[0].Select(" _PROCESS_STATUS_=1 AND CAN_COPY = 1");

                if (drowData != null && drowData.Length > 1)
                {
                    // This dialog only picks a folder. Its proposed name, CopyOutFiles, is
                    // dropped, and the directory of the chosen path is the target for every file.
                    System.Windows.Forms.SaveFileDialog fileDialog = new System.Windows.Forms.SaveFileDialog();
                    fileDialog.Filter = "All files (*.*)|*.*";
                    fileDialog.OverwritePrompt = true;
                    if (System.IO.Directory.Exists(sCopyPath))
                        fileDialog.InitialDirectory = sCopyPath;
                    fileDialog.FileName = "CopyOutFiles";
                    fileDialog.AddExtension = true;
                    if (!(fileDialog.ShowDialog() == DialogResult.Cancel))
                    {
                        // The counter is declared once for the whole loop and passed by reference
                        // to setName, so renumbering carries over from one file to the next.
                        int iFileameCounter = 1;

                        if (dsData.Tables.Contains("XREF_DETAILS"))
                        {
                            int iFileIdValue = -1;
                            // iFileIdValue takes the IDOC_ID of row 0, the row with the largest
                            // GENO_KEY. It is passed to SetTargetPathTocopy together with the
                            // chosen folder plus a trailing backslash.
                            int.TryParse(dsFileIdCounts.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iFileIdValue);
                            string sXrefNewPath = string.Empty;
                            // SetTargetPathTocopy works on a copy of the result rows. Merging that
                            // copy into XREF_DETAILS by FILE_ID carries its target data across
                            // before CopyOutXrefs reads dsData.
                            DataTable dtCopyOut = dsData.Tables[1].Copy();
                            SetTargetPathTocopy(iFileIdValue, ref dtCopyOut, System.IO.Path.GetDirectoryName(fileDialog.FileName.ToString()) + @"\", ref sXrefNewPath);

                            dsData.Tables["XREF_DETAILS"].PrimaryKey = new DataColumn[] { dsData.Tables["XREF_DETAILS"].Columns["FILE_ID"] };
                            dsData.Tables["XREF_DETAILS"].Merge(dtCopyOut);

                            CopyOutXrefs(ref dsData, ref sInfoMsg);
                        }
                        cFileManager objFileManager = new cFileManager(ref this.oTools);
                        if (!bCopyOutCommonPath)
                        {
                            // String.StartsWith here is case-sensitive and culture-aware.
                            // D:\Out\Sub\CopyOutFiles passes against D:\Out, but d:\out\Sub does
                            // not. The check is skipped when ValidateCommonCopyOutPath set
                            // bCopyOutCommonPath.
                            if (!fileDialog.FileName.StartsWith(sCopyPath))
                            {
                                sMsg = "Copy Out path should begin with " + sCopyPath;
                                return -1;
                            }
                        }

                        // RemoveCheckOutData receives dsData and the chosen folder. Tables[0] is
                        // then checked again, and drowData is re-selected before the download
                        // loop.
                        if (dsData != null && dsData.Tables.Contains("XREF_DETAILS"))
                            RemoveCheckOutData(ref dsData, System.IO.Path.GetDirectoryName(fileDialog.FileName.ToString()) + @"\");

                        if (!(dsData != null && dsData.Tables.Count >= 1) || dsData.Tables[0].Rows.Count < 1)
                        {
                            throw (new Exception(MsgManager.GetMessage("M_17402")));
                        }

                        drowData = dsData.Tables[0].Select(" _PROCESS_STATUS_=1 AND CAN_COPY = 1");
                        for (int iRow = 0; iRow < drowData.Length; iRow++)
                        {
                            DataSet oDsFileType = null;
                            string[] strQry1 = new string[1];
                            int iFileType = -1;
                            int iDocType = -1;
                            int iFileIdValue = -1;
                            int.TryParse(drowData[iRow]["FILE_ID"].ToString(), out iFileIdValue);
                            // DOC_TYPE decides how the file is named. Types 1, 2, 3 and 5 use
                            // getFileNameStructure over this file's query rows. A null type counts
                            // as 0 and uses ORIGINAL_F_NAME. If the lookup fails or returns no
                            // row, iDocType stays -1. In that case getFileNameStructure is tried,
                            // and ORIGINAL_F_NAME is used when it returns an empty name.
                            strQry1[0] = string.Format("*, SELECT DOC_TYPE FROM FILE_INDEX WHERE FILE_ID={0}", iFileIdValue);
                            iFileType = oTools.GetData(oTools.Native, strQry1, ref oDsFileType, ref sErrorMessage);
                            if (iFileType == 1 && oDsFileType != null && oDsFileType.Tables.Count > 0 && oDsFileType.Tables[0].Rows.Count > 0)
                            {
                                iDocType = oDsFileType.Tables[0].Rows[0]["DOC_TYPE"] == System.DBNull.Value ? 0 : Convert.ToInt32(oDsFileType.Tables[0].Rows[0]["DOC_TYPE"]);
                                if (iDocType == 1 || iDocType == 5 || iDocType == 2 || iDocType == 3)
                                {
                                    sOriginalFileName = getFileNameStructure(dsFileIdCounts.Tables[0].Select("FILE_ID =" + drowData[iRow]["FILE_ID"].ToString()), -2);
                                }
                                else
                                    sOriginalFileName = drowData[iRow]["ORIGINAL_F_NAME"].ToString();
                            }
                            else
                            {
                                sOriginalFileName = getFileNameStructure(dsFileIdCounts.Tables[0].Select("FILE_ID =" + drowData[iRow]["FILE_ID"].ToString()), -2);
                                if (sOriginalFileName == string.Empty)
                                {
                                    sOriginalFileName = drowData[iRow]["ORIGINAL_F_NAME"].ToString();
                                }
                            }

                            // Illegal characters are removed before any path is built. When
                            // correspondence rows exist and the type is 2, the extension is
                            // replaced, so Letter.msg becomes Letter.eml.
                            sOriginalFileName = oTools.RemoveIllegalCharacters_In_FileNames(sOriginalFileName);
                            if (dsFileIdCounts != null && dsFileIdCounts.Tables.Count > 2 && dsFileIdCounts.Tables[3].Rows.Count > 0)
                            {
                                if (iDocType == 2)
                                {
                                    sOriginalFileName = System.IO.Path.GetFileNameWithoutExtension(sOriginalFileName);
                                    sOriginalFileName += ".eml";
                                }
                            }

                            if (dsData != null && dsData.Tables.Count > 1 && dsData.Tables[1].Rows.Count > 0)
                            {
                                // A file whose result row has a TARGET_LOCATION is copied to that
                                // location, and its folder is created if missing. Every other file
                                // goes into the chosen folder under its cleaned name.
                                if (dsData.Tables[1].AsEnumerable().Any(row => iFileIdValue == row.Field<int>("FILE_ID")) && drowData[iRow]["TARGET_LOCATION"] != null && drowData[iRow]["TARGET_LOCATION"].ToString().Trim() != string.Empty)
                                {
                                    string targetFileName = drowData[iRow]["TARGET_LOCATION"].ToString();
                                    string sDirectory = System.IO.Path.GetDirectoryName(targetFileName);
                                    if (!System.IO.Directory.Exists(sDirectory))
                                        System.IO.Directory.CreateDirectory(sDirectory);
                                    sCopyPath = targetFileName;
                                }
                                else
                                {
                                    sCopyPath = System.IO.Path.GetDirectoryName(fileDialog.FileName.ToString()) + @"\" + sOriginalFileName;
                                }
                            }
                            else
                            {
                                sCopyPath = System.IO.Path.GetDirectoryName(fileDialog.FileName.ToString()) + @"\" + sOriginalFileName;
                            }

                            string sTempFilePath = System.IO.Path.GetDirectoryName(sCopyPath);

                            // The existence check looks for the cleaned name in the target's
                            // folder, but the delete acts on sCopyPath. In the chosen-folder case
                            // both refer to the same file, for example D:\Out\Plan.dwg.
                            if (System.IO.File.Exists(System.IO.Path.Combine(@sTempFilePath, sOriginalFileName)))
                            {
                                System.IO.File.Delete(sCopyPath);
                            }

                            if (!(dsData.Tables["INPUT_MAIN"].Columns.Contains("CAN_OVERWRITE") && dsData.Tables["INPUT_MAIN"].Columns["CAN_OVERWRITE"].ToString().Equals("1")))
                            {
                                // If a file is still present at sCopyPath, setName receives the
                                // path, its base name and the shared counter by reference, and
                                // picks the path to use instead.
                                FileInfo oFileinfo = new FileInfo(sCopyPath);
                                sOriginalFileName = System.IO.Path.GetFileNameWithoutExtension(sCopyPath);
                                if (oFileinfo.Exists)
                                {
                                    setName(ref sCopyPath, ref sOriginalFileName, ref iFileameCounter);
                                }
                            }

                            // The URL and the FILE_ID come from the same selected row. A failed
                            // download does not stop the loop. The row is marked -1 with the
                            // gateway message, so it is counted among the failed rows after the
                            // branches.
                            sFileURL = drowData[iRow]["FILE_URL"].ToString();
                            int.TryParse(drowData[iRow]["FILE_ID"].ToString(), out iFileId);
                            int iReturn = objFileManager.DownloadFile(sFileURL, sCopyPath, ref sNucleusError, iFileId, null);

                            if (!(iReturn == 1))
                            {
                                drowData[iRow]["_PROCESS_STATUS_"] = -1;
                                drowData[iRow]["_NUCLEUS_ERROR_MESSAGE_"] = sNucleusError;
                            }

                            // ClearXrefPath runs for each file after its download attempt, using
                            // the path that was actually written.
                            Utilities.DocumentTools oDocClearPath = new Utilities.DocumentTools(ref oTools);
                            oDocClearPath.ClearXrefPath(sCopyPath, 0);
                        }
                    }
                    else
                    {
                        sInfoMsg = MsgManager.GetMessage("M_6610");
                        return iReturnValue;
                    }
                }

                if (drowData != null && drowData.Length == 1)
                {
                    // drowFileRows are this file's query rows. If there are none, row 0 of the
                    // query is used instead. drowFileInfo supplies the composition, original name,
                    // FILE_TYPE and IDOC_ID used below.
                    DataRow[] drowFileRows = dsFileIdCounts.Tables[0].Select("FILE_ID =" + drowData[0]["FILE_ID"].ToString());
                    DataRow drowFileInfo = drowFileRows.Length > 0 ? drowFileRows[0] : dsFileIdCounts.Tables[0].Rows[0];
                    if (dsFileIdCounts != null && dsFileIdCounts.Tables.Count > 0 && dsFileIdCounts.Tables[0].Rows.Count > 0)
                    {
                        // FILE_COMPOSITION is read from this file's row of Tables[0]: 0 means a plain
                        // file, 1 means a packaged folder. Any other value downloads nothing in
                        // this branch.
                        Int32.TryParse(drowFileInfo["FILE_COMPOSITION"].ToString(), out iFileComposition);
                    }

                    DataSet oDsFileType = null;
                    string[] strQry1 = new string[1];
                    int iFileType = -1;
                    int iDocType = -1;
                    int iFileIdValue = -1;
                    int.TryParse(drowData[0]["FILE_ID"].ToString(), out iFileIdValue);
                    strQry1[0] = string.Format("*, SELECT DOC_TYPE FROM FILE_INDEX WHERE FILE_ID={0}", iFileIdValue);
                    // The naming rules match the folder branch. DOC_TYPE chooses between
                    // getFileNameStructure and ORIGINAL_F_NAME, illegal characters are removed,
                    // and type 2 may get .eml.
                    iFileType = oTools.GetData(oTools.Native, strQry1, ref oDsFileType, ref sErrorMessage);
                    if (iFileType == 1 && oDsFileType != null && oDsFileType.Tables.Count > 0 && oDsFileType.Tables[0].Rows.Count > 0)
                    {
                        iDocType = oDsFileType.Tables[0].Rows[0]["DOC_TYPE"] == System.DBNull.Value ? 0 : Convert.ToInt32(oDsFileType.Tables[0].Rows[0]["DOC_TYPE"]);
                        if (iDocType == 1 || iDocType == 5 || iDocType == 2 || iDocType == 3)
                        {
                            sOriginalFileName = getFileNameStructure(drowFileRows, -2);
                        }
                        else
                            sOriginalFileName = drowData[0]["ORIGINAL_F_NAME"].ToString();
                    }
                    else
                    {
                        sOriginalFileName = getFileNameStructure(dsFileIdCounts.Tables[0].Select("FILE_ID =" + drowData[0]["FILE_ID"].ToString()), -2);
                        if (sOriginalFileName == string.Empty)
                        {
                            sOriginalFileName = drowData[0]["ORIGINAL_F_NAME"].ToString();
                        }
                    }
                    sOriginalFileName = oTools.RemoveIllegalCharacters_In_FileNames(sOriginalFileName);
                    if (dsFileIdCounts != null && dsFileIdCounts.Tables.Count > 2 && dsFileIdCounts.Tables[3].Rows.Count > 0)
                    {
                        if (iDocType == 2)
                        {
                            sOriginalFileName = System.IO.Path.GetFileNameWithoutExtension(sOriginalFileName);
                            sOriginalFileName += ".eml";
                        }
                    }

                    if (iFileComposition == 0)
                    {
                        iOpenCheckForFiles = 0;
                        // The dialog proposes the cleaned name in the default folder. The full
                        // path the user chooses becomes the download target.
                        SaveFileDialog fileDialog = new System.Windows.Forms.SaveFileDialog();
                        fileDialog.Filter = "All files (*.*)|*.*";
                        fileDialog.OverwritePrompt = true;
                        if (System.IO.Directory.Exists(sCopyPath))
                            fileDialog.InitialDirectory = sCopyPath;
                        fileDialog.FileName = sOriginalFileName;
                        fileDialog.AddExtension = true;
                        if (fileDialog.ShowDialog() == DialogResult.OK)
                        {
                            if (!bCopyOutCommonPath)
                            {
                                if (!fileDialog.FileName.StartsWith(sCopyPath))
                                {
                                    sMsg = "Copy Out path should begin with " + sCopyPath;
                                    return -1;
                                }
                            }
                            sCopyPath = fileDialog.FileName;

                            sRealFileName = Path.GetFileName(sCopyPath);

                            // FILE_TYPE is appended as it stands when the chosen name differs from
                            // ORIGINAL_F_NAME, except for type 2. For example, ORIGINAL_F_NAME
                            // Plan.dwg, chosen name Plan2 and FILE_TYPE .dwg give Plan2.dwg.
                            // Choosing Plan.dwg appends nothing.
                            if (drowFileInfo["ORIGINAL_F_NAME"].ToString() != sRealFileName && iDocType != 2)
                            {
                                sCopyPath = sCopyPath + drowFileInfo["FILE_TYPE"].ToString();
                            }
                        }
                        else
                        {
                            // Unlike the other cancel exits, this one fills both sInfoMsg and sMsg
                            // and returns -1.
                            sInfoMsg = MsgManager.GetMessage("M_6610");
                            sMsg = MsgManager.GetMessage("M_6610");
                            return -1;
                        }

                        // The URL and the FILE_ID come from the same row, the one selected for
                        // copying.
                        sFileURL = drowData[0]["FILE_URL"].ToString();
                        int.TryParse(drowData[0]["FILE_ID"].ToString(), out iFileId);
                        cFileManager oFileManager = new cFileManager(ref oTools);
                        // Unlike the multi-file loop, a failed download here ends the method
                        // through the outer catch.
                        if (oFileManager.DownloadFile(sFileURL, sCopyPath, ref sNucleusError, iFileId, null) != 1)
                        {
                            throw (new Exception(sNucleusError));
                        }

                        // Mapping the XRef to the New Copyout path
                        Utilities.DocumentTools oDocClearPath = new Utilities.DocumentTools(ref oTools);
                        oDocClearPath.ClearXrefPath(sCopyPath, 0);
                    }
                    else if (iFileComposition == 1)
                    {
                        System.Windows.Forms.FolderBrowserDialog commonOpenFileDialog = new System.Windows.Forms.FolderBrowserDialog();
                        if (!(commonOpenFileDialog.ShowDialog() == DialogResult.Cancel))
                        {
                            // The extraction folder is built from ORIGINAL_F_NAME under the picked
                            // folder. For a name ending in .zip (case-sensitive), sFilePathFolder
                            // drops the four-character extension, and the archive is saved with
                            // IDOC_ID in front. For example, C:\Out, Pack.zip and IDOC_ID 42 give
                            // the folder C:\Out\Pack and the archive C:\Out\42Pack.zip. An old
                            // archive at that path is deleted first.
                            sCopyPath = commonOpenFileDialog.SelectedPath.ToString() + @"\" + drowFileInfo["ORIGINAL_F_NAME"].ToString();
                            if (sCopyPath.EndsWith(".zip"))
                            {
                                string sDirRealFileName = string.Empty;
                                string DirectoryName = String.Empty;
                                DirectoryName = Path.GetDirectoryName(sCopyPath);
                                sDirRealFileName = drowFileInfo["IDOC_ID"].ToString() + Path.GetFileName(sCopyPath);
                                sFilePathFolder = sCopyPath.Remove(sCopyPath.Length - 4);
                                sCopyPath = Path.Combine(DirectoryName, sDirRealFileName);
                                if (File.Exists(sCopyPath))
                                {
                                    File.Delete(sCopyPath);
                                }
                            }
                        }
                        else
                        {
                            sInfoMsg = MsgManager.GetMessage("M_6610");
                            // Cancel returns iReturnValue unchanged and leaves sMsg untouched.
                            return iReturnValue;
                        }

                        // An existing target folder is replaced only after the user answers Yes:
                        // it is deleted with all its contents and created again. No returns -1. A
                        // failure to delete or create the folder is shown with M_1516 and also
                        // returns -1.
                        if (!Directory.Exists(@sFilePathFolder))
                        {
                            Directory.CreateDirectory(@sFilePathFolder);
                        }
                        else
                        {
                            if (MessageBox.Show(MsgManager.GetMessage("M_3606"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                return -1;
                            }
                            try
                            {
                                System.IO.Directory.Delete(@sFilePathFolder, true);
                                if (!System.IO.Directory.Exists(@sFilePathFolder))
                                {
                                    System.IO.Directory.CreateDirectory(@sFilePathFolder);
                                }
                            }
                            catch (Exception oErrorDetails)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_1516") + oErrorDetails.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return -1;
                            }
                        }

                        cFileManager oFileMan = new cFileManager(ref oTools);

                        sFileURL = drowData[0]["FILE_URL"].ToString();
                        int.TryParse(drowData[0]["FILE_ID"].ToString(), out iFileId);

                        // A failed download ends the method through the outer catch.
                        if (oFileMan.DownloadFile(sFileURL, sCopyPath, ref sNucleusError, iFileId, null) != 1)
                        {
                            throw (new Exception(sNucleusError));
                        }

                        if (iFileComposition == 1)
                        {
                            // From here on, the finally block deletes the downloaded archive on
                            // any exit, so the archive does not remain next to the extracted
                            // folder.
                            IsZipFile = true;
                        }

                        try
                        {
                            if (iFileComposition == 1)
                            {
                                // The folder is extracted to its full path. iReturnValue takes
                                // UnZipFolder's result, and a -1 result is raised as a failure.
                                iReturnValue = oTools.UnZipFolder(sCopyPath, System.IO.Path.GetFullPath(sFilePathFolder), ref sInfoMsg);
                                if (iReturnValue == -1)
                                    throw (new Exception(sInfoMsg));
                            }
                        }
                        catch (Exception ex)
                        {
                            // An assembly-load failure is replaced with a prerequisite message,
                            // and any other exception keeps its own message. The exception is
                            // raised again when the message is not empty or the unzip returned -1.
                            // Otherwise it is dropped.
                            if (ex.Message.Contains("Could not load file or assembly"))
                                sInfoMsg = MsgManager.GetMessage("M_6543") + " \"J#\" is a prerequisite in the client machine. Please install and try again. Note: Visit www.microsoft.com for downloading it online.";
                            else
                                sInfoMsg = ex.Message;

                            if (sInfoMsg.Length > 0 || iReturnValue == -1)
                            {
                                throw (new Exception(sInfoMsg));
                            }
                        }
                    }
                }

                // A row fails when its status is not 1, or when it succeeded but CAN_COPY is not
                // 1. A null CAN_COPY counts as 0. With no failed row, the result is 1.
                DataRow[] drowFailedData = dsData.Tables[0].Select(" _PROCESS_STATUS_<>1 OR (_PROCESS_STATUS_ = 1 AND ISNULL(CAN_COPY, 0) <> 1)");
                if (drowFailedData == null || drowFailedData.Length == 0) //Success
                {
                    sErrorMessage = MsgManager.GetMessage("M_5605");
                    iReturnValue = 1;
                }
                else
                {
                    Nucleus_GateWay.cUtilities oUtils = new Nucleus_GateWay.cUtilities(ref oTools);
                    if ((returnCode == ReturnCode_Nucleus.Error) && dsData != null && dsData.Tables.Count > 1 && dsData.Tables[1].Rows.Count > 1) // Error occured in atlease one
                    {
                        dsErrors = new DataSet();
                        dsErrors.Merge(dtResults);
                        sMessageHeader = "Copy Out operation failed for the following documents";
                        // Prepare error list
                        iReturnValue = oUtils.CreateErrorTable(ref dsErrors, ref sInfoMsg);
                        if (iReturnValue == -1 && sInfoMsg.Length > 0)
                        {
                            MessageBox.Show(sInfoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return iReturnValue;
                        }

                        if (dsErrors != null && dsErrors.Tables.Count > 0 && dsErrors.Tables[0].Rows.Count > 0)
                        {
                            // Show all updation failure
                            oUtils.ShowHelpWindow(dsErrors, sMessageHeader, 0, ref tmpReturnValue);
                        }
                        return iReturnValue;
                    }
                    // A warning means partial success. The status of every row is listed, and
                    // the method returns without the completion handling below.
                    if (returnCode == ReturnCode_Nucleus.Warning && dsData != null && dsData.Tables.Count > 1 && dsData.Tables[1].Rows.Count > 0) // Warning - atlease one is success
                    {
                        dsErrors = new DataSet();
                        dsErrors.Merge(dtResults);
                        sMessageHeader = "Copy Out operation status for the following documents.";
                        // Prepare error list
                        iReturnValue = oUtils.CreateErrorTable(ref dsErrors, ref sInfoMsg);
                        // CreateErrorTable's result is what this branch returns. A -1 with a
                        // message shows a stop box instead of the list.
                        if (iReturnValue == -1 && sInfoMsg.Length > 0)
                        {
                            MessageBox.Show(sInfoMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return iReturnValue;
                        }

                        if (dsErrors != null && dsErrors.Tables.Count > 0 && dsErrors.Tables[0].Rows.Count > 0)
                        {
                            // Show all updation failure
                            oUtils.ShowHelpWindow(dsErrors, sMessageHeader, 0, ref tmpReturnValue);
                        }
                        return iReturnValue;
                    }
                    if (returnCode == ReturnCode_Nucleus.Error && sNucleusError.Length > 0)
                    {
                        MessageBox.Show(sNucleusError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return iReturnValue;
                    }
                }

                // This is reached on full success, and also when failed rows exist and no branch
                // above returned. The downloaded archive is deleted before any completion window
                // opens, and a failed delete is ignored.
                if (IsZipFile && System.IO.File.Exists(sCopyPath))
                {
                    try
                    {
                        System.IO.File.Delete(sCopyPath);
                    }
                    catch
                    {
                    }
                }

                // The report is built only when the user's settings row exists. Otherwise a
                // completion window without a report opens. dsFilesList_Copy receives only the
                // failed rows, so on full success no report query runs.
                if (dsFileIdCounts != null && dsFileIdCounts.Tables.Count > 0 && dsFileIdCounts.Tables[1].Rows.Count > 0)
                {
                    Utilities.DocumentTools objDocTools = new Utilities.DocumentTools(ref oTools);
                    dsFilesList_Copy = new DataSet();
                    dsFilesList_Copy.Merge(drowFailedData);

                    dsFilesList_Copy.AcceptChanges();
                    if (dsFilesList_Copy != null && dsFilesList_Copy.Tables.Count > 0 && dsFilesList_Copy.Tables["INPUT_MAIN"].Rows.Count > 0 && dsFilesList_Copy.Tables["INPUT_MAIN"].Columns.Contains("ORIGINAL_F_NAME"))
                    {
                        int[] ia_CopyOut = dsFilesList_Copy.Tables[0].AsEnumerable().Select(row => row.Field<int>("FILE_ID")).ToArray();
                        string strFileIdCopyOut = string.Join(",", ia_CopyOut);
                        strQry = new string[1];
                        // This looks up the document number, description, revision, version and
                        // association purpose of each failed file. iReturnValue takes this query's
                        // result, and that is what the method returns unless the switch below
                        // throws.
                        strQry[0] = "*, SELECT DI.IDOC_ID, DI.DOC_NO, DI.DOC_DESCRIPTION, DI.INT_REV_NO AS REVISION_NO, DI.VERSION_NO, DI.FILE_ID, FI.ORIGINAL_F_NAME, DI.GENO_KEY, DI.FILE_COMPOSITION,NULL AS ASSOCIATION_PURPOSE FROM FILE_INDEX FI INNER JOIN DOC_INFO DI ON FI.FILE_ID = DI.FILE_ID WHERE  FI.FILE_ID IN ( " + strFileIdCopyOut + " )  UNION ALL  SELECT DIV.IDOC_ID, DIV.DOC_NO, DI.DOC_DESCRIPTION, DIV.INT_REV_NO AS REVISION_NO, DIV.VERSION_NO, DIV.FILE_ID, FI.ORIGINAL_F_NAME, DI.GENO_KEY, DIV.FILE_COMPOSITION,NULL AS ASSOCIATION_PURPOSE FROM   FILE_INDEX FI INNER JOIN DOC_INFO_VER DIV ON FI.FILE_ID= DIV.FILE_ID INNER JOIN DOC_INFO DI ON DIV.IDOC_ID= DI.IDOC_ID WHERE  FI.FILE_ID IN (" + strFileIdCopyOut + " ) UNION ALL SELECT NULL AS IDOC_ID, NULL AS DOC_NO, NULL AS DOC_DESCRIPTION, NULL AS REVISION_NO, NULL AS VERSION_NO, DIA.FILE_ID, FI.ORIGINAL_F_NAME, NULL AS GENO_KEY, NULL AS FILE_COMPOSITION,  ASSOCIATION_PURPOSE=(CASE ASSOCIATION_TYPE WHEN 5 THEN 'CLIENT COMMENT'WHEN 6 THEN 'ATTACHMENT' WHEN 7 THEN 'COMMENT' WHEN 6 THEN 'SPECTER' WHEN 6 THEN 'MARKUP' END)FROM FILE_INDEX FI INNER JOIN DOC_INFO_ASSO DIA ON FI.FILE_ID= DIA.FILE_ID WHERE FI.FILE_ID IN ( " + strFileIdCopyOut + " )";
                        iReturnValue = oTools.GetData(oTools.Native, strQry, ref dsData_RevLabel, ref sErrorMessage);
                        // FILE_ID is made the key so that the merge writes each failed row's
                        // _NUCLEUS_ERROR_MESSAGE_ onto the matching report row. A failed file with
                        // no report row is appended with only these two columns filled.
                        dsData_RevLabel.Tables[0].PrimaryKey = new System.Data.DataColumn[] { dsData_RevLabel.Tables[0].Columns["FILE_ID"] };
                        dsData_RevLabel.Tables[0].Merge(new DataView(dsFilesList_Copy.Tables[0]).ToTable(true, "_NUCLEUS_ERROR_MESSAGE_", "FILE_ID"));
                        if (dsData_RevLabel != null && dsData_RevLabel.Tables.Count > 0 && dsData_RevLabel.Tables[0].Rows.Count > 0 && dsData_RevLabel.Tables[0].Columns.Contains("ORIGINAL_F_NAME"))
                        {
                            // The key is removed so that FILE_ID can be dropped. Internal columns
                            // are removed and the rest get display names. _NUCLEUS_ERROR_MESSAGE_
                            // becomes Reason, which the REASON lookups below still find because
                            // DataColumnCollection matches column names without regard to case.
                            dsData_RevLabel.Tables[0].PrimaryKey = null;

                            dsData_RevLabel.Tables[0].Columns["ORIGINAL_F_NAME"].ColumnName = "File Name";
                            if (dsData_RevLabel.Tables[0].Columns.Contains("FILE_ID")) dsData_RevLabel.Tables[0].Columns.Remove("FILE_ID");
                            if (dsData_RevLabel.Tables[0].Columns.Contains("PROCESS_ID")) dsData_RevLabel.Tables[0].Columns.Remove("PROCESS_ID");
                            if (dsData_RevLabel.Tables[0].Columns.Contains("CAN_COPY")) dsData_RevLabel.Tables[0].Columns.Remove("CAN_COPY");
                            if (dsData_RevLabel.Tables[0].Columns.Contains("CAN_VIEW")) dsData_RevLabel.Tables[0].Columns.Remove("CAN_VIEW");
                            if (dsData_RevLabel.Tables[0].Columns.Contains("FILE_URL")) dsData_RevLabel.Tables[0].Columns.Remove("FILE_URL");
                            if (dsData_RevLabel.Tables[0].Columns.Contains("_PROCESS_STATUS_")) dsData_RevLabel.Tables[0].Columns.Remove("_PROCESS_STATUS_");
                            if (dsData_RevLabel.Tables[0].Columns.Contains("CAN_OVERWRITE")) dsData_RevLabel.Tables[0].Columns.Remove("CAN_OVERWRITE");

                            if (dsData_RevLabel.Tables[0].Columns.Contains("_NUCLEUS_ERROR_MESSAGE_")) dsData_RevLabel.Tables[0].Columns["_NUCLEUS_ERROR_MESSAGE_"].ColumnName = "Reason";
                            dsData_RevLabel.AcceptChanges();
                        }
                    }

                    // The single-copy setting applies when exactly one row was selected for
                    // copying. The multi-copy setting applies otherwise, including when no row was
                    // selected. In the folder branch, drowData is the re-selected set.
                    if (drowData.Length == 1)
                    {
                        int.TryParse(dsFileIdCounts.Tables[1].Rows[0]["S_COPY_OPT"].ToString(), out iUserSetting_copyOption);
                    }
                    else
                    {
                        int.TryParse(dsFileIdCounts.Tables[2].Rows[0]["M__COPY_OPT"].ToString(), out iUserSetting_copyOption);
                    }

                    switch (iUserSetting_copyOption)
                    {
                        // Option 0 shows the report. Its columns get display names and the archive
                        // is deleted. A report with exactly one row is raised as an error with its
                        // Reason, or with a fixed text when Reason is empty, so the outer catch
                        // shows it and returns -1. Any other row count opens frmCopyComplete,
                        // marked as partial success when failed rows exist.
                        case 0:
                            if (dsData_RevLabel != null && dsData_RevLabel.Tables.Count > 0 && dsData_RevLabel.Tables[0].Rows.Count > 0)
                            {
                                dsData_RevLabel.Tables[0].Columns["DOC_NO"].ColumnName = "Document Number";
                                dsData_RevLabel.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "Document Description";
                                dsData_RevLabel.Tables[0].Columns["REVISION_NO"].ColumnName = "Internal Revision Number";
                                dsData_RevLabel.Tables[0].Columns["ASSOCIATION_PURPOSE"].ColumnName = "Association Purpose";
                                dsData_RevLabel.AcceptChanges();
                            }
                            if (IsZipFile && System.IO.File.Exists(sCopyPath))
                            {
                                try
                                {
                                    System.IO.File.Delete(sCopyPath);
                                }
                                catch
                                {
                                }
                            }
                            if (dsData_RevLabel != null && dsData_RevLabel.Tables.Count > 0 && dsData_RevLabel.Tables[0].Rows.Count == 1)
                            {
                                if (dsData_RevLabel.Tables[0].Columns.Contains("REASON") && Convert.ToString(dsData_RevLabel.Tables[0].Rows[0]["REASON"]).Length > 0)
                                    throw (new Exception(dsData_RevLabel.Tables[0].Rows[0]["REASON"].ToString()));
                                else if (dsData_RevLabel.Tables[0].Columns.Contains("REASON"))
                                {
                                    dsData_RevLabel.Tables[0].Rows[0]["REASON"] = "You do not have copy permisssion in this genealogy";
                                    throw (new Exception(dsData_RevLabel.Tables[0].Rows[0]["REASON"].ToString()));
                                }
                            }
                            else
                            {
                                oFrmCopyComplete = new Utilities.frmCopyComplete(ref oTools, iOpenCheckForFiles, dsData_RevLabel, sCopyPath);

                                if (drowFailedData.Length != 0)
                                {
                                    oFrmCopyComplete.bPartialSuccess = true;
                                }
                                oFrmCopyComplete.ShowDialog();
                            }
                            break;
                        // Cases 1 and 2 pass sCopyPath to OpenFile and OpenFolder. After the
                        // multi-file branch, it holds the path of the last file handled. Option 3
                        // and any unlisted value do nothing.
                        case 1:
                            objDocTools.OpenFile(sCopyPath, ref sErrorMessage);
                            break;
                        case 2:
                            objDocTools.OpenFolder(sCopyPath);
                            break;
                        case 3:
                            break;
                    }
                }
                else
                {
                    // Without the user settings row no copy option is known, so the window opens
                    // with the path only.
                    oFrmCopyComplete = new Utilities.frmCopyComplete(ref oTools, iOpenCheckForFiles, sCopyPath);
                    oFrmCopyComplete.ShowDialog();
                }
            }
            catch (Exception oErrorDetails)
            {
                // An exception that leaves the try block ends here. Its message is shown as a
                // warning, and the caller gets -1.
                MessageBox.Show(oErrorDetails.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                iReturnValue = -1;
            }
            finally
            {
                // This runs on every exit, including early returns and exceptions, so a downloaded
                // archive is removed, and a failed delete is ignored. IsZipFile is set only after
                // the archive has been downloaded.
                if (IsZipFile && System.IO.File.Exists(sCopyPath))
                {
                    try
                    {
                        System.IO.File.Delete(sCopyPath);
                    }
                    catch
                    {
                    }
                }
            }
            return iReturnValue;
        }

        /// <summary>
        /// Copies vault file iFileId to rsPath (Utilities.DocumentTools does the copy).
        /// </summary>
        public int Copy_File(int iFileId, ref string rsPath, ref string rsErr)
        {
            return new Utilities.DocumentTools(ref oTools).Copy_File(iFileId, ref rsPath, ref rsErr);
        }

        /// <summary>
        /// Each wrapper builds a new Utilities.DocumentTools over the shared oTools, so no state is
        /// kept between calls.
        /// </summary>
        public void OpenFile(string sPath, ref string rsErr)
        {
            new Utilities.DocumentTools(ref oTools).OpenFile(sPath, ref rsErr);
        }

        public void OpenFolder(string sPath)
        {
            new Utilities.DocumentTools(ref oTools).OpenFolder(sPath);
        }

        /// <summary>
        /// The folder document iDocId is copied out to.
        /// </summary>
        public string ShowDocumentDetails(int iDocId)
        {
            return new Utilities.DocumentTools(ref oTools).ShowDocumentDetails(iDocId);
        }
    }
}
