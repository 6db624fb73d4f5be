using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Windows.Forms;

using Utilities;
using WSecurity;
using Shared;
using FileManager;
using WMsg;

namespace Document
{
	/// <summary>
	/// Summary description for DocumentTools.
    /// </summary>
    
    public partial class DocumentTools:IDisposable
    {
        #region METHODS


        /// <summary>
        /// This method will copy out the specified Document to the specified location!
        /// </summary>
        /// <param name="viDocID">Document ID</param>
        /// <param name="viRevisionNo">Document Revision Number</param>
        /// <param name="rsErr">To return error while copy operation</param>
        ///<returns>-1 for error, 1 for success</returns>
        public int Copy(int viDocID, int viRevisionNo, ref string rsErr)
		{
            // Filled by IsDocumentExists; only a current document may be copied.
            bool bisCurrent = false; 
            int iRetVal = -1;
			// Stays -1 until a success path sets it to 1, so every early return hands back -1
			// unless a branch says otherwise.
			int iReturnValue = -1;
            string sDLocation = "";
            string sFileNameToSave = "";
            int iFileID = -1;
            int iVersionNo = -1;
            int iDialogResult = 0;
            string sopenerrMsg = string.Empty;
            // One-element query array passed to oTools.GetData; it is reused for the revision
            // check, the document query and the USER_MSTR lookup.
            string[] sSelStr = new string[1]; //to execute the query
            int iCopyOutVal = -1;
            // Kind of copy passed to frmCopyComplete: 0 here for a single document, while
            // Copy_Bulk passes 1.
            int iCopyType = 0;
            // 0 selects the save-file branch and 1 the zipped-folder branch; any other value
            // matches neither, so the method returns -1 without copying.
            int iFileComposition = 0;
            DataSet oDsTemp = new DataSet();
            DataSet oDsTemp2 = new DataSet();
            bool b_RevisionExists = false;
            int iGenoKey;
            int iOrderID;
            bool bIsApplicableCopyOutDefPath;
            string sCopyOutDefPath;
            Utilities.DocumentTools oDocumentTool;
            try
            {
                // IsDocumentExists must return 1; any other result returns -1 with rsErr as
                // IsDocumentExists left it.
                iRetVal = IsDocumentExists(viDocID, ref bisCurrent, ref rsErr);
                if (iRetVal == 1)
                {
                    // A document that exists but is not current is refused with message code
                    // 700069 before any security or file work.
                    if (bisCurrent == false)
                    {
                        rsErr = oTools.GetMessage(MsgManager.GetMessage("M_17289"), 700069, true);
                        return iReturnValue;
                    }
                    //Check the Given Revision No exists in DOC_INFO_REV for the given Doc Id, if it exists check the security for Copy And Revise otherwise Check for Copy Security
                    sSelStr[0] = "*,SELECT DR.IDOC_ID, DR.INT_REV_NO as REVISION_NO FROM DOC_INFO_REV DR INNER JOIN DOC_INFO DI ON DR.IDOC_ID = DI.IDOC_ID WHERE DI.IDOC_ID= " + viDocID.ToString() + " AND DR.INT_REV_NO = " + viRevisionNo.ToString();

                    // The query above finds whether the revision is held in DOC_INFO_REV; its
                    // answer picks which security right is checked below.
                    try
                    {
                        iRetVal = oTools.GetData(oTools.Native, sSelStr, ref oDsTemp2, ref rsErr);
                        if (iRetVal != 1)
                        {
                            return iReturnValue;
                        }
                        // Any returned row counts as the revision existing in DOC_INFO_REV; an
                        // empty or missing table means it does not.
                        if (oDsTemp2 != null && oDsTemp2.Tables.Count > 0 && oDsTemp2.Tables[0].Rows.Count > 0)
                        {
                            b_RevisionExists = true;
                        }
                        else
                        {
                            b_RevisionExists = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        iRetVal = -1;
                        rsErr = ex.Message;
                        try
                        {
                            oTools.ErrorLog(ex.ToString(), ex.Message, "", "DocumentTools", "Document");
                        }
                        catch { }

                        return iReturnValue;

                    }

                    // The security object is created on first use and kept in the field, so later
                    // calls, Copy_Bulk included, reuse it.
                    if (oCsecurity == null) 	oCsecurity = new  CSecurity(ref oTools);
                    // Cleared before the check so a value left by an earlier call cannot leak into
                    // this decision.
                    bSecurity = false;
                    iRetVal = 1;
                    // A revision found in DOC_INFO_REV needs the CopyandRevise right; otherwise
                    // the plain Copy right is checked.
                    if (b_RevisionExists)
                    {
                        //For Copy And Revise Security Check
                        bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, viDocID, oTools.LoginName, CSecurity.SecurityAccess.CopyandRevise, ref rsErr);
                        // Refusal needs both a false result and a non-empty rsErr; false with an
                        // empty rsErr lets the copy go ahead.
                        if (bSecurity == false && rsErr != string.Empty)
                        {
                            iRetVal = 0;
                            return iReturnValue;
                        }
                    }
                    else
                    {
                        //For Copy Security Check
                        bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, viDocID, oTools.LoginName, CSecurity.SecurityAccess.Copy, ref rsErr);
                        if (bSecurity == false && rsErr != string.Empty)
                        {
                            iRetVal = 0;
                            return iReturnValue;
                        }
                    }
                }
                else
                {
                    return iReturnValue;
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                return iReturnValue;
            }

            // Only warns about the document status; any exception here is logged and the copy
            // carries on.
            try
            {
                string[] sSelStr1 = new string[1];
                DataSet oDsTemp1 = new DataSet();
                int oincompleteDocStatus = 0;

                // A revision of -1 skips the status check entirely.
                if (viRevisionNo != -1)// if revision is passed
                {
                    sSelStr1[0] = "*,Select INT_REV_NO as REVISION_NO,VERSION_NO,DOC_STATUS from DOC_INFO where IDOC_ID=" + viDocID.ToString() + "and INT_REV_NO =" + viRevisionNo.ToString() +
                        " UNION Select INT_REV_NO as REVISION_NO,VERSION_NO,DOC_STATUS from DOC_INFO_REV where IDOC_ID=" + viDocID.ToString() + "and INT_REV_NO =" + viRevisionNo.ToString();
                    iRetVal = oTools.GetData(oTools.Native, sSelStr1, ref oDsTemp1, ref rsErr);

                    // Only the first row of the union is looked at, whichever of DOC_INFO or
                    // DOC_INFO_REV it came from.
                    if ((iRetVal == 1) && (oDsTemp1 != null && oDsTemp1.Tables.Count > 0 && oDsTemp1.Tables[0].Rows.Count > 0))
                    {
                        int.TryParse(oDsTemp1.Tables[0].Rows[0]["DOC_STATUS"].ToString(), out oincompleteDocStatus);
                        // A DOC_STATUS of 4 shows message M_4522 as information only; a status
                        // that fails to parse stays 0 and shows nothing.
                        if (oincompleteDocStatus == 4)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_4522"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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


            // The union reads the same IDOC_ID and INT_REV_NO from DOC_INFO and DOC_INFO_REV, each
            // joined to FILE_INDEX, so the row is found whether the revision is current or
            // archived. USER_REV_NO1 falls back to REV_NO_VALUE when USER_REV_NO_VALUE is null or
            // empty, and FILE_ICONS is the upper-cased file type or '.UNKNOWN'.
            sSelStr[0] = "*, Select CASE ISNULL(USER_REV_NO_VALUE,'') when '' then REV_NO_VALUE else USER_REV_NO_VALUE end as USER_REV_NO1,IDOC_ID,GENO_KEY,INT_REV_NO as REVISION_NO,DOC_DESCRIPTION,DOC_NO,UPPER(CASE ISNULL(FILE_TYPE,'') WHEN '' THEN '.UNKNOWN' ELSE FILE_TYPE END)  AS FILE_ICONS ,FILE_TYPE,SHEET_NO,FI.FILE_ID,FILE_COMPOSITION , ORIGINAL_F_NAME, VERSION_NO,ORDER_ID From DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID Where IDOC_ID = "
                         + viDocID.ToString() +
                         " And INT_REV_NO = " + viRevisionNo.ToString() +
                      " UNION " +
                      " SELECT CASE Isnull(USER_REV_NO_VALUE, '') WHEN '' THEN rev_no_value ELSE USER_REV_NO_VALUE  END AS USER_REV_NO1, idoc_id, geno_key, int_rev_no as REVISION_NO, doc_description,"
                      + "  doc_no, Upper(CASE Isnull(file_type, '') WHEN '' THEN '.UNKNOWN' ELSE file_type END) AS FILE_ICONS, file_type, sheet_no, FILE_INDEX.file_id, FILE_COMPOSITION, original_f_name, version_no, order_id"
                      + " FROM   doc_info_rev"
                      + " INNER JOIN FILE_INDEX"
                      + " ON FILE_INDEX.FILE_ID = DOC_INFO_REV.FILE_ID Where IDOC_ID = " + viDocID.ToString() + " And INT_REV_NO = " + viRevisionNo.ToString() + ""; //the selection string

            try
            {
                // Any GetData result other than 1 ends the copy with -1 and GetData's own rsErr.
                iRetVal = oTools.GetData(oTools.Native, sSelStr, ref oDsTemp, ref rsErr);
                if (iRetVal != 1)
                {
                    return iReturnValue;
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch { }

                return iReturnValue;
            }

            // No matching row sets message code 700071 and the method falls through to return -1.
            if (oDsTemp.Tables[0].Rows.Count == 0)
            {
                rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6094"), 700071, true);
            }
            else
            {
                #region get filepath from user and copy to the location


                //get file name now for the document
                sFileNameToSave = getFileNameStructure(oDsTemp.Tables[0].Select("IDOC_ID =" + oDsTemp.Tables[0].Rows[0]["IDOC_ID"].ToString()), -2);
                // if no naming convention has been followed or invalid combinations, the trick is to use the display name (original file name) of document
                if (sFileNameToSave == string.Empty)
                {
                    // Original file name from FILE_INDEX, used when getFileNameStructure builds an
                    // empty name.
                    sFileNameToSave = oDsTemp.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                }


                // From here on nothing is inside a try block, so a non-numeric FILE_ID or
                // VERSION_NO throws to the caller.
                iFileID = System.Convert.ToInt32(oDsTemp.Tables[0].Rows[0]["FILE_ID"].ToString()); //the file id to pass to the openfile fn
                iVersionNo = System.Convert.ToInt32(oDsTemp.Tables[0].Rows[0]["VERSION_NO"].ToString()); // the version no for the nucleus log

                //Need to Remove the special chars for the file being copied out.
                sFileNameToSave = oTools.RemoveIllegalCharacters_In_FileNames(sFileNameToSave);

                // A blank or non-numeric FILE_COMPOSITION leaves 0, so the document is treated as
                // a single file.
                int.TryParse(oDsTemp.Tables[0].Rows[0]["FILE_COMPOSITION"].ToString(), out iFileComposition);

                //Copy out path validation
                iGenoKey = System.Convert.ToInt32(oDsTemp.Tables[0].Rows[0]["GENO_KEY"].ToString());
                // GENO_KEY and ORDER_ID are the inputs ValidateCommonCopyOutPath uses to find the
                // default copy-out path.
                iOrderID = System.Convert.ToInt32(oDsTemp.Tables[0].Rows[0]["ORDER_ID"].ToString());
                // Reset before the call so values from nowhere else feed the path rule below.
                bIsApplicableCopyOutDefPath = false;
                sCopyOutDefPath = string.Empty;
                oDocumentTool = new Utilities.DocumentTools(ref oTools);
                // A -1 result with text in rsErr throws straight to the caller; -1 with an empty
                // rsErr is ignored and the copy continues.
                iRetVal = oDocumentTool.ValidateCommonCopyOutPath(iGenoKey, iOrderID, ref bIsApplicableCopyOutDefPath, ref sCopyOutDefPath, ref rsErr);
                if (iRetVal == -1)
                {
                    if (rsErr.Length > 0)
                    {
                        throw new Exception(rsErr);
                    }
                }

                // Single-file document: the user picks a file name in a save dialog that asks
                // before overwriting.
                if (iFileComposition == 0)
                {
                    SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                    saveFileDialog1.RestoreDirectory = true;
                    saveFileDialog1.OverwritePrompt = true;
                    saveFileDialog1.AddExtension = true;
                    // The dialog starts in the default copy-out folder only when that path is set
                    // and exists on disk.
                    if (sCopyOutDefPath.Length > 0 && System.IO.Directory.Exists(sCopyOutDefPath)) saveFileDialog1.InitialDirectory = sCopyOutDefPath;
                    saveFileDialog1.FileName = sFileNameToSave;
                    // Any result other than OK is a cancel, handled by the else branch as success
                    // without copying.
                    iDialogResult = (int)saveFileDialog1.ShowDialog();
                    if (iDialogResult == (int)DialogResult.OK)
                    {
                        sDLocation = saveFileDialog1.FileName;
                        saveFileDialog1.Dispose();

                        // When the flag is false the chosen file must lie under the default path,
                        // for example "D:\Out\A.dwg" passes for "D:\Out" while "C:\A.dwg" fails;
                        // an empty default path passes any location, since every string starts
                        // with "".
                        if (!bIsApplicableCopyOutDefPath)
                        {
                            if (!sDLocation.StartsWith(sCopyOutDefPath))
                            {
                                rsErr = MsgManager.GetMessage("M_5538") + sCopyOutDefPath;
                                // This throw sits outside any try in this method, so it reaches
                                // the caller instead of returning -1.
                                throw new Exception(rsErr);
                            }
                        }

                        try
                        {
                            int iLinkOption = -1;
                            // Linked files are copied into the chosen file's folder before the
                            // main file; a result below 1 stops the copy with M_17298 plus rsErr.
                            iLinkOption = Copy_ExternalLinks(viDocID, viRevisionNo as object, -1, Path.GetDirectoryName(sDLocation), DocumentTools.CopyPurpose.Copy, false, ref rsErr);
                            if (iLinkOption < 1) throw new Exception(MsgManager.GetMessage("M_17298") + rsErr);

                            // FileManager writes the stored file identified by FILE_ID to the
                            // exact path chosen in the dialog.
                            FileManager.FileManager oFM = new FileManager.FileManager(ref oTools);

                            if (oFM.Copy(iFileID, sDLocation, ref rsErr, 0) < 1)
                            {
                                // A file-in-use error from the copy is replaced by message M_5927
                                // before being raised.
                                if (rsErr.Contains("ERROR : The process cannot access the file")) rsErr = MsgManager.GetMessage("M_5927");
                                throw new Exception(rsErr);
                            }
                            // A link result of 2 makes ClearXrefPath run on the copied file, and
                            // anything other than 1 from it fails the copy with M_6083.
                            if (iLinkOption == 2)
                            {
                                Utilities.DocumentTools oToolsTemp1 = new Utilities.DocumentTools(ref oTools);
                                int iDocID = viDocID;
                                if (oToolsTemp1.ClearXrefPath(sDLocation, iDocID) != 1)
                                    throw new Exception(MsgManager.GetMessage("M_6083"));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures of the link copy, file copy or path clearing are logged and
                            // return -1, even when the file has already been written.
                            rsErr = ex.Message;
                            try
                            {
                                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                            }
                            catch { }
                            return iReturnValue;
                        }

                        // The login name is trimmed and its single quotes doubled before going
                        // into the N'' literal.
                        sSelStr[0] = "*,Select S_COPY_OPT from USER_MSTR where LOGIN_NAME =  N'" + oTools.LoginName.Trim().Replace("'", "''") + " '";

                        // oDsTemp is reused here; the document values it held were already read
                        // into locals.
                        iRetVal = oTools.GetData(oTools.Native, sSelStr, ref oDsTemp, ref rsErr);
                        if (iRetVal != 1)
                        {
                            // A failed lookup returns -1 although the file has already been
                            // copied.
                            return iReturnValue;
                        }
                        //Also make sure that dataset has some records, before filling the variable
                        if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                        {
                            // An empty S_COPY_OPT keeps iCopyOutVal at -1, which falls to the
                            // default case and shows the completion form.
                            if (oDsTemp.Tables[0].Rows[0]["S_COPY_OPT"].ToString() != "") iCopyOutVal = System.Convert.ToInt32(oDsTemp.Tables[0].Rows[0]["S_COPY_OPT"].ToString());
                            Utilities.DocumentTools oToolsTemp = new Utilities.DocumentTools(ref oTools);
                            // 0 shows the completion form, 1 opens the copied file, 2 opens its
                            // folder, 3 does nothing; unknown values behave like 0.
                            switch (iCopyOutVal)
                            {
                                case 0:
                                    frmCopyComplete oForm = new frmCopyComplete(ref oTools, iCopyType, sDLocation);
                                    oForm.ShowDialog();
                                    break;
                                case 1:
                                    oToolsTemp.OpenFile(sDLocation, ref sopenerrMsg);
                                    break;
                                case 2:
                                    //To open the containing folder
                                    oToolsTemp.OpenFolder(sDLocation);
                                    break;
                                case 3:
                                    break;
                                default:
                                    oForm = new frmCopyComplete(ref oTools, iCopyType, sDLocation);
                                    oForm.ShowDialog();
                                    break;

                            }
                        }

                        // Success is set only after the copy and the follow-up action both ran.
                        iReturnValue = 1;
                    }
                    else //no save filedialog box opens.
                    {
                        // Cancelling the save dialog still returns 1, with nothing copied and
                        // rsErr untouched.
                        iReturnValue = 1;
                    }
                }
                else if (iFileComposition == 1)
                {
                    // Composite document: the user picks a folder, the stored zip is copied into
                    // it and then unpacked into a subfolder named after the file.
                    FolderBrowserDialog oFB = new FolderBrowserDialog();
                    // Any result other than Cancel is taken as a chosen folder.
                    if (oFB.ShowDialog() != DialogResult.Cancel)
                    {
                        sDLocation = oFB.SelectedPath;
                        FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                        try
                        {
                            string sFinalLoc = oFB.SelectedPath;
                            // Example: folder "C:\Out" and name "Plan.zip" give the zip path
                            // "C:\Out\Plan.zip", which becomes sDLocation.
                            sFinalLoc = sFinalLoc + "\\" + sFileNameToSave;

                            sDLocation = sFinalLoc;
                            // The ".zip" test ignores case, so "Plan.ZIP" also unpacks into
                            // "C:\Out\Plan".
                            if (sFinalLoc.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
                            {
                                // Drops the four characters of ".zip", so the unpack folder for
                                // "C:\Out\Plan.zip" is "C:\Out\Plan".
                                sFinalLoc = sFinalLoc.Remove(sFinalLoc.Length - 4);
                            }
                            string sUnzipPath;
                            // An existing unpack folder needs confirmation; answering No returns
                            // -1 without setting rsErr.
                            if (Directory.Exists(sFinalLoc))
                            {
                                if (
                                    MessageBox.Show(MsgManager.GetMessage("M_3606"), oTools.ApplicationName,
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    return -1;
                                }
                                try
                                {
                                    // The old folder and all its contents are deleted recursively;
                                    // if that fails, a warning is shown and -1 returned.
                                    Directory.Delete(sFinalLoc, true);
                                }
                                catch (Exception ex1)
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_1516") + ex1.Message, oTools.ApplicationName,
                                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return -1;
                                }
                            }

                            // The zip itself is written beside the unpack folder, at sDLocation.
                            if (oFileManager.Copy(iFileID, sDLocation, ref rsErr, 0) < 1)
                            {
                                if (rsErr.Contains("ERROR : The process cannot access the file")) rsErr = MsgManager.GetMessage("M_5927");
                                throw new Exception(rsErr);
                            }
                            sUnzipPath = string.Empty;
                            // The unpack folder is created if it does not yet exist.
                            if (!Directory.Exists(sFinalLoc))
                            {
                                Directory.CreateDirectory(sFinalLoc);
                            }
                            // Cleared so that text left in rsErr after UnZipFolder can only come
                            // from the unpacking.
                            rsErr = string.Empty;
                            try
                            {
                                oTools.UnZipFolder(sDLocation, Path.GetFullPath(sFinalLoc),ref rsErr);
                            }
                            catch (Exception ex)
                            {
                                rsErr = string.Empty;
                                // A missing-assembly error is replaced by message M_6545 with a
                                // note about the required client component; other errors keep
                                // their text.
                                if (ex.Message.Contains("Could not load file or assembly"))
                                    rsErr = MsgManager.GetMessage("M_6545") + " \"J#\" is a prerequisite in the client machine. Please install and try again.\nNote: Visit www.microsoft.com for downloading it online.";
                                else
                                    rsErr = ex.Message;

                                throw new Exception(rsErr);
                            }
                            // The copied zip is deleted only when unpacking left rsErr empty;
                            // otherwise it stays beside the folder.
                            if (rsErr.Length == 0)
                            {
                                System.IO.FileInfo oFP = new FileInfo(sDLocation);
                                oFP.Delete();
                            }
                            // Same per-user copy option lookup as in the single-file branch.
                            sSelStr[0] = "*,Select S_COPY_OPT from USER_MSTR where LOGIN_NAME =  N'" + oTools.LoginName.Trim().Replace("'", "''") + " '";

                            iRetVal = oTools.GetData(oTools.Native, sSelStr, ref oDsTemp, ref rsErr);
                            if (iRetVal != 1)
                            {
                                return iReturnValue;
                            }
                            //Also make sure that dataset has some records, before filling the variable
                            if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                            {
                                if (oDsTemp.Tables[0].Rows[0]["S_COPY_OPT"].ToString() != "") iCopyOutVal = System.Convert.ToInt32(oDsTemp.Tables[0].Rows[0]["S_COPY_OPT"].ToString());
                                Utilities.DocumentTools oToolsTemp = new Utilities.DocumentTools(ref oTools);
                                // The follow-up actions for options 0, 1 and 2 act on the unpacked
                                // folder, not on the zip.
                                switch (iCopyOutVal)
                                {
                                    case 0:
                                        frmCopyComplete oForm = new frmCopyComplete(ref oTools, iCopyType, sFinalLoc);
                                        oForm.ShowDialog();
                                        break;
                                    case 1:
                                        oToolsTemp.OpenFile(sFinalLoc, ref sopenerrMsg);
                                        break;
                                    case 2:
                                        //To open the containing folder
                                        oToolsTemp.OpenFolder(sFinalLoc);
                                        break;
                                    case 3:
                                        break;
                                    default:
                                        oForm = new frmCopyComplete(ref oTools, iCopyType, sDLocation);
                                        oForm.ShowDialog();
                                        break;


                                }
                            }

                            // Success is set only after the unpack and the follow-up action.
                            iReturnValue = 1;
                        }
                        catch (Exception ex)
                        {
                            // Any failure while copying or unpacking is logged and returns -1,
                            // with the message in rsErr.
                            rsErr = ex.Message;
                            try
                            {
                                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                            }
                            catch { }
                            return iReturnValue;
                        }
                    }
                    else
                    {
                        // Cancelling the folder dialog returns 1 with nothing copied.
                        iReturnValue = 1;
                    }
                }

                #endregion get filepath from user and copy to the location
            }
            // Reached with 1 after a finished copy or a cancel, or with -1 when no row was found
            // or the composition matched no branch.
            return iReturnValue;
        }

        /// <summary>
        /// This method will copy out the specified Documents to the specified location!
        /// </summary>
        /// <param name="vALDocIDs">Array List of Document's IDs</param>
        /// <param name="rsBulkCopyLocation">Specify the Bulk Copy Location. If it is null, pop-up the folder browser to get the Copy Out Path from user</param>
        /// <param name="roDsCopyInfo">Copy Status of all given Doc Ids</param>
        /// <param name="rsErr">To return error while copy operation</param>
        ///<returns>-1 for error, 1 for success</returns>
        public int Copy_Bulk(ArrayList vALDocIDs, ref string rsBulkCopyLocation, ref DataSet roDsCopyInfo, ref string rsErr)
        {
            int iRetVal = -1;
            int iReturnValue = -1;
            int iCount = 0;
            int iRecordCount = 0;
            // Outcomes are written to IS_COPIED as the strings "1" and "-1"; the result display
            // treats any value other than "1" as a failure.
            int iPassedStatus = 1;
            int iFailedStatus = -1;
            int iDocID = 0;
            int iCopyOutVal = -1;
            // Passed to frmCopyComplete to mark a bulk copy, against 0 in Copy.
            int iCopyType = 1;
            string sDLocation = "";
            string sFileNameToSave = "";
            string sopenerrMsg = string.Empty;
            string sValue = string.Empty;
            string sCopyOutPath = string.Empty;
            string[] sSelStr = new string[1]; 
            DataSet oDsTemp = new DataSet();
            // Holds only the failed rows for the result display; it stays an empty DataSet when
            // every row succeeds.
            DataSet roEditedDataSet = new DataSet();
            // Stays null unless the folder dialog is shown, which later decides where the base
            // path comes from.
            FolderBrowserDialog oFB = null;
            // An empty ID list returns 1 without querying or touching roDsCopyInfo.
            if (vALDocIDs.Count == 0)
            {
                iReturnValue = 1;
            }
            else
            {
                // The WHERE clause starts with IDOC_ID = -999 so each ID can be appended as an OR
                // term; for [12, "x", 40] it ends "IDOC_ID = -999 OR IDOC_ID = 12 OR IDOC_ID =
                // 40", since blank and non-integer entries are skipped. Only DOC_INFO is read, so
                // current revisions are copied, and a repeated ID still yields one row.
                sSelStr[0] = "*, SELECT  DOC_INFO.ORDER_ID,DOC_INFO.IDOC_ID, DOC_INFO.DOC_NO, DOC_INFO.DOC_DESCRIPTION, DOC_INFO.INT_REV_NO as REVISION_NO, DOC_INFO.VERSION_NO,DOC_INFO.FILE_ID, FI.ORIGINAL_F_NAME, DOC_INFO.GENO_KEY,GENEALOGY.GENEALOGY_STRING, DOC_INFO.FILE_COMPOSITION FROM DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID LEFT OUTER JOIN GENEALOGY ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY WHERE DOC_INFO.IDOC_ID = " + (-999).ToString() + " ";
                foreach (object oItem in vALDocIDs)
                {
                    int iItemID;
                    if (oItem.ToString().Length > 0 && int.TryParse(oItem.ToString(), out iItemID)) sSelStr[0] = sSelStr[0] + "OR IDOC_ID = " + iItemID.ToString() + " ";
                }
                try
                {
                    // The query result goes straight into the caller's DataSet, which carries the
                    // per-document status back.
                    iRetVal = oTools.GetData(oTools.Native, sSelStr, ref roDsCopyInfo, ref rsErr);
                    if (iRetVal != 1)
                    {
                        return iReturnValue;
                    }
                }
                catch (Exception ex)
                {
                    rsErr = ex.Message;
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                    }
                    catch { }
                    return iReturnValue;
                }
                // No matching documents sets message code 700084 and the method returns -1.
                if (roDsCopyInfo.Tables[0].Rows.Count == 0)
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6094"), 700084, true);
                }
                else
                {
                    // The three status columns are added as string columns and filled per row in
                    // the copy loop.
                    roDsCopyInfo.Tables[0].Columns.Add("IS_COPIED");
                    roDsCopyInfo.Tables[0].Columns.Add("TARGET_PATH");
                    roDsCopyInfo.Tables[0].Columns.Add("ERROR_MSG");// For given Doc Ids, any one doc is not in latest or does not have security permission to do this operation, then display error message.
                    // Accepts the new schema so the later row deletes on the copy work against
                    // unchanged rows.
                    roDsCopyInfo.AcceptChanges();
                    WSecurity.Tools oWsecurityTools = new WSecurity.Tools(ref this.oTools);
                    FileManager.FileManager oFM = new FileManager.FileManager(ref oTools);
                    Utilities.DocumentTools oToolsTemp = new Utilities.DocumentTools(ref oTools);
                    // Fixed before both loops; neither loop adds or removes rows.
                    iRecordCount = roDsCopyInfo.Tables[0].Rows.Count;
                    // Collects the one default copy-out path that every document must share.
                    sValue = "";
                    //To get Copy Out Path by validating all the selected docs
                    for (iCount = 0; iCount < iRecordCount; iCount++)
                    {
                        // First pass over all rows: any non-empty default path must equal the
                        // first one found, for example "D:\Out", "" and "D:\Out" pass, while
                        // adding "E:\Out" returns -1 with message code 700083 before anything is
                        // copied. A failing ValidateCommonCopyOutPath throws to the caller, as
                        // this loop has no try.
                        int iGenoKey = System.Convert.ToInt32(roDsCopyInfo.Tables[0].Rows[iCount]["GENO_KEY"].ToString());
                        int iOrderID = System.Convert.ToInt32(roDsCopyInfo.Tables[0].Rows[iCount]["ORDER_ID"].ToString());
                        bool bIsApplicableCopyOutDefPath = false;
                        sCopyOutPath = string.Empty;
                        Utilities.DocumentTools oDocumentTool = new Utilities.DocumentTools(ref oTools);
                        iRetVal = oDocumentTool.ValidateCommonCopyOutPath(iGenoKey, iOrderID, ref bIsApplicableCopyOutDefPath, ref sCopyOutPath, ref rsErr);
                        if (iRetVal == -1)
                        {
                            if (rsErr.Length > 0)
                            {
                                throw new Exception(rsErr);
                            }
                        }
                        if (sCopyOutPath.Length > 0)
                        {
                            if (sValue == "")
                            {
                                sValue = sCopyOutPath;
                            }
                            if (sValue != sCopyOutPath)
                            {
                                rsErr = oTools.GetMessage(MsgManager.GetMessage("M_5519"), 700083, true);
                                return iReturnValue;
                            }
                        }
                    }
                    //To Open the Directory with new Files if no Copy Out Path is provided, and validate the Folder
                    if (string.IsNullOrEmpty(rsBulkCopyLocation) || !Directory.Exists(rsBulkCopyLocation))
                    {
                        // The dialog appears only when no existing folder was passed in, and
                        // starts at the shared default path if it exists.
                        oFB = new FolderBrowserDialog();
                        oFB.ShowNewFolderButton = true;
                        if (sValue.Length > 0 && System.IO.Directory.Exists(sValue)) oFB.SelectedPath = sValue;
                        oFB.Description = "Specify a location (folder) to copy out the files selected";
                        // Cancel returns 1 with roDsCopyInfo holding the found rows but no status
                        // values.
                        if (oFB.ShowDialog() == DialogResult.Cancel)
                        {
                            iReturnValue = 1;
                            return iReturnValue;
                        }
                        // The chosen folder goes back to the caller through the ref parameter.
                        rsBulkCopyLocation = oFB.SelectedPath;
                        oFB.Dispose();
                    }
                    //check last directory char is '\'
                    if (!rsBulkCopyLocation.Equals(""))
                    {
                        // Adds a trailing backslash so file names can be appended directly,
                        // turning "C:\Out" into "C:\Out\".
                        if (!rsBulkCopyLocation[rsBulkCopyLocation.Length - 1].ToString().Equals("\\"))
                        {
                            rsBulkCopyLocation = rsBulkCopyLocation + "\\";
                        }
                    }
                    else
                    {
                        // An empty location after the dialog is refused with message code 700083
                        // and -1.
                        rsErr = oTools.GetMessage(MsgManager.GetMessage("M_5938"), 700083, true);
                        return iReturnValue;
                    }
                    string userPath;
                    userPath = string.Empty;
                    //Get Origianal Upload Path 
                    userPath = oFB != null ? oFB.SelectedPath : rsBulkCopyLocation.TrimEnd('\\');
                    int iFileComposition = 0;
                    // Kept fixed so userPath can be rebuilt from it for each row.
                    string orginalPath = userPath;
                    //To check Duplicate File Name in Selected List
                    for (iCount = 0; iCount < iRecordCount; iCount++)
                    {
                        // Second pass copies each row; a failure is recorded in the row's status
                        // columns and the loop moves on instead of stopping.
                        iDocID = System.Convert.ToInt32(roDsCopyInfo.Tables[0].Rows[iCount]["IDOC_ID"].ToString());
                        int iFileID = System.Convert.ToInt32(roDsCopyInfo.Tables[0].Rows[iCount]["FILE_ID"].ToString()); //the file id to pass to the openfile fn
                        //get file name now for the document
                        sFileNameToSave = getFileNameStructure(roDsCopyInfo.Tables[0].Select("IDOC_ID =" + roDsCopyInfo.Tables[0].Rows[iCount]["IDOC_ID"].ToString()), -2);
                        // if no naming convention has been followed or invalid combinations, the trick is to use the display name (original file name) of document
                        if (sFileNameToSave == string.Empty)
                        {
                            sFileNameToSave = roDsCopyInfo.Tables[0].Rows[iCount]["ORIGINAL_F_NAME"].ToString();
                        }
                        sFileNameToSave = oTools.RemoveIllegalCharacters_In_FileNames(sFileNameToSave);
                        // A blank or non-numeric FILE_COMPOSITION leaves the value from the
                        // previous row, or 0 on the first row.
                        int.TryParse(roDsCopyInfo.Tables[0].Rows[iCount]["FILE_COMPOSITION"].ToString(), out iFileComposition);
                        int iGenoKey = System.Convert.ToInt32(roDsCopyInfo.Tables[0].Rows[iCount]["GENO_KEY"].ToString());
                        int iOrderID = System.Convert.ToInt32(roDsCopyInfo.Tables[0].Rows[iCount]["ORDER_ID"].ToString());
                        bool bIsApplicableCopyOutDefPath = false;
                        sCopyOutPath = string.Empty;
                        Utilities.DocumentTools oDocumentTool = new Utilities.DocumentTools(ref oTools);
                        // The default path is looked up again per document for the rule below; a
                        // -1 with text in rsErr throws to the caller.
                        iRetVal = oDocumentTool.ValidateCommonCopyOutPath(iGenoKey, iOrderID, ref bIsApplicableCopyOutDefPath, ref sCopyOutPath, ref rsErr);
                        if (iRetVal == -1)
                        {
                            if (rsErr.Length > 0)
                            {
                                throw new Exception(rsErr);
                            }
                        }
                        // Example: base "C:\Out" and file "Plan.zip" give "C:\Out\Plan.zip", which
                        // is checked against the default path and, for composites, turned into the
                        // unpack folder.
                        userPath = orginalPath + "\\" + sFileNameToSave;
                        if (oCsecurity == null) oCsecurity = new CSecurity(ref oTools);
                        bSecurity = false;
                        iRetVal = 1;
                        // Bulk copy checks only the Copy right; the revision-based CopyandRevise
                        // check in Copy does not apply here.
                        bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, iDocID, oTools.LoginName, CSecurity.SecurityAccess.Copy, ref rsErr);
                        // A refused document gets its ERROR_MSG set and IS_COPIED left empty,
                        // which the display still counts as a failure.
                        if (bSecurity == false && rsErr != string.Empty)
                        {
                            iRetVal = 0;
                            roDsCopyInfo.Tables[0].Rows[iCount]["ERROR_MSG"] = rsErr;
                        }
                        else
                        {
                            if (!bIsApplicableCopyOutDefPath)
                            {
                                // Same default-path rule as in Copy: with the flag false, a target
                                // outside sCopyOutPath is marked failed with an explanatory
                                // message.
                                if (!userPath.StartsWith(sCopyOutPath))
                                {
                                    roDsCopyInfo.Tables[0].Rows[iCount]["IS_COPIED"] = iFailedStatus.ToString();
                                    roDsCopyInfo.Tables[0].Rows[iCount]["ERROR_MSG"] = "Copy Out path should begin with " + sCopyOutPath;
                                    continue;
                                }
                            }
                            // The target is run through ResolvePath before it is recorded in
                            // TARGET_PATH and used for the copy.
                            sDLocation = rsBulkCopyLocation + sFileNameToSave;
                            sDLocation = ResolvePath(sDLocation);
                            roDsCopyInfo.Tables[0].Rows[iCount]["TARGET_PATH"] = sDLocation;
                            try
                            {
                                int iLinkOption = -1;
                                // No revision is passed here, unlike Copy; a result below 1 marks
                                // the row failed with no message of its own.
                                iLinkOption = Copy_ExternalLinks(iDocID, Type.Missing, -1, Path.GetDirectoryName(sDLocation), DocumentTools.CopyPurpose.Copy, false, ref rsErr);
                                if (iLinkOption < 1)
                                {
                                    roDsCopyInfo.Tables[0].Rows[iCount]["IS_COPIED"] = iFailedStatus.ToString();
                                    continue;
                                }
                                string sUnzipPath = string.Empty;
                                // Composite document: prepares the unpack folder before the zip is
                                // copied.
                                if (iFileComposition == 1)
                                {
                                    // This extension test is case-sensitive.
                                    if (userPath.EndsWith(".zip"))
                                    {
                                        userPath = userPath.Remove(userPath.Length - 4);
                                    }
                                    // An existing unpack folder is not replaced: message M_7047 is
                                    // recorded and the row skipped, with IS_COPIED left empty.
                                    if (System.IO.Directory.Exists(userPath))
                                    {
                                        rsErr = MsgManager.GetMessage("M_7047");
                                        roDsCopyInfo.Tables[0].Rows[iCount]["ERROR_MSG"] = rsErr.ToString();
                                        continue;

                                    }
                                    // A plain file already sitting at the unpack folder's path is
                                    // deleted so the folder can be created there.
                                    System.IO.FileInfo oFI = new FileInfo(userPath);
                                    if (oFI.Exists)
                                    {
                                        oFI.Delete();
                                    }
                                    sUnzipPath = string.Empty;
                                    if (!Directory.Exists(userPath))
                                    {
                                        Directory.CreateDirectory(userPath);
                                    }
                                }
                                // iReturnValue is reused for each file copy, and any result other
                                // than 1 marks the row failed with FileManager's message.
                                iReturnValue = oFM.Copy(iFileID, sDLocation, ref rsErr, 0);
                                if (iReturnValue != 1)
                                {
                                    roDsCopyInfo.Tables[0].Rows[iCount]["IS_COPIED"] = iFailedStatus.ToString();
                                    roDsCopyInfo.Tables[0].Rows[iCount]["ERROR_MSG"] = rsErr.ToString();
                                    continue;
                                }
                                if (iFileComposition == 1)
                                {
                                    try
                                    {
                                        // Unpacking errors come back in sUnzipPath here rather
                                        // than rsErr.
                                        oTools.UnZipFolder(sDLocation, Path.GetFullPath(userPath), ref sUnzipPath);
                                    }
                                    catch (Exception ex)
                                    {
                                        if (ex.Message.Contains("Could not load file or assembly"))
                                            roDsCopyInfo.Tables[0].Rows[iCount]["ERROR_MSG"] = "Not able to perform the operation. To perform this operation  \"J#\" is a prerequisite in the client machine. Please install and try again. Note: Visit www.microsoft.com for downloading it online.";
                                        else
                                            roDsCopyInfo.Tables[0].Rows[iCount]["ERROR_MSG"] = ex.Message;
                                        roDsCopyInfo.Tables[0].Rows[iCount]["IS_COPIED"] = iFailedStatus.ToString();
                                        continue;
                                    }
                                    // The copied zip is removed only when unpacking reported no
                                    // error.
                                    if (sUnzipPath.Length == 0)
                                    {
                                        System.IO.FileInfo oFP = new FileInfo(sDLocation);
                                        oFP.Delete();
                                    }
                                }
                                // Each copied document is logged as a View operation with the
                                // revision and version numbers read from its row.
                                oTools.WriteLog(Shared.Enumerators.LogOperations.View, Shared.Enumerators.Objects.Document, iDocID, System.Convert.ToInt32(roDsCopyInfo.Tables[0].Rows[iCount]["REVISION_NO"].ToString()), System.Convert.ToInt32(roDsCopyInfo.Tables[0].Rows[iCount]["VERSION_NO"].ToString()), "Bulk copy Document", ref rsErr);
                                if (iLinkOption == 2)
                                {
                                    int iDocIDtemp = iDocID;
                                    // ClearXrefPath must return 1 (iPassedStatus); anything else
                                    // marks the row failed after the file was already written.
                                    if (oToolsTemp.ClearXrefPath(sDLocation, iDocIDtemp) != iPassedStatus)
                                    {
                                        roDsCopyInfo.Tables[0].Rows[iCount]["IS_COPIED"] = iFailedStatus.ToString();
                                        continue;
                                    }
                                }
                            }
                            catch
                            {
                                // Any exception during one document's copy marks only that row
                                // failed, with no message, and the loop continues.
                                roDsCopyInfo.Tables[0].Rows[iCount]["IS_COPIED"] = iFailedStatus.ToString();
                                continue;
                            }
                            // Reached only when every step for this row succeeded.
                            roDsCopyInfo.Tables[0].Rows[iCount]["IS_COPIED"] = iPassedStatus.ToString();
                        }
                    }
                    // Commits the status values so the copy made below starts from unchanged rows.
                    roDsCopyInfo.AcceptChanges();
                    #region "display result dataset value"
                    try
                    {
                        // For each row not marked "1" the failure table is rebuilt as a full copy
                        // minus the successful rows, so repeated rebuilds give the same result.
                        // Example: statuses "1", "-1" and "" leave the second and third rows.
                        foreach (DataRow oDR1 in roDsCopyInfo.Tables[0].Rows)
                        {
                            if (!oDR1["IS_COPIED"].ToString().Equals("1"))
                            {
                                roEditedDataSet = roDsCopyInfo.Copy();
                                foreach (DataRow oDR2 in roEditedDataSet.Tables[0].Rows)
                                {
                                    if (oDR2["IS_COPIED"].ToString().Equals("1"))
                                    {
                                        // Rows are unchanged after the earlier AcceptChanges, so
                                        // Delete only marks them and the foreach keeps going; the
                                        // AcceptChanges below removes them.
                                        oDR2.Delete();
                                    }
                                }
                                roEditedDataSet.AcceptChanges();
                                // Internal columns are dropped and the rest renamed for display,
                                // with IDOC_ID set as the key.
                                roEditedDataSet.Tables[0].Columns.Remove("IS_COPIED");
                                roEditedDataSet.Tables[0].Columns.Remove("TARGET_PATH");
                                roEditedDataSet.Tables[0].Columns.Remove("GENO_KEY");
                                roEditedDataSet.Tables[0].Columns["DOC_NO"].ColumnName = "Document Number";
                                roEditedDataSet.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "Document Description";
                                roEditedDataSet.Tables[0].Columns["ORIGINAL_F_NAME"].ColumnName = "File Name";
                                roEditedDataSet.Tables[0].Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";
                                roEditedDataSet.Tables[0].Columns["ERROR_MSG"].ColumnName = "Error Message";
                                roEditedDataSet.AcceptChanges();
                                roEditedDataSet.Tables[0].PrimaryKey = new DataColumn[] { roEditedDataSet.Tables[0].Columns["IDOC_ID"] };
                            }
                        }

                        // Bulk copy reads the M__COPY_OPT column of USER_MSTR instead of
                        // S_COPY_OPT, quoting the login name the same way.
                        sSelStr[0] = "*,Select M__COPY_OPT from USER_MSTR where LOGIN_NAME =  N'" + oTools.LoginName.Trim().Replace("'", "''") + " '";

                        iRetVal = oTools.GetData(oTools.Native, sSelStr, ref oDsTemp, ref rsErr);
                        if (iRetVal != 1)
                        {
                            // Returns whatever iReturnValue holds at this point, which is the last
                            // per-file copy result if any copy ran.
                            return iReturnValue;
                        }
                        //Also make sure that dataset has some records, before filling the variable
                        if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                        {
                            // An empty value keeps iCopyOutVal at -1, which falls to the default
                            // case and shows the completion form.
                            if (oDsTemp.Tables[0].Rows[0]["M__COPY_OPT"].ToString() != "") iCopyOutVal = System.Convert.ToInt32(oDsTemp.Tables[0].Rows[0]["M__COPY_OPT"].ToString());
                            Utilities.DocumentTools oToolsResult = new Utilities.DocumentTools(ref oTools);
                            // sDLocation is the last target built in the loop and stays empty if
                            // no row got that far. 0 shows the completion form with the failure
                            // table, 1 passes the table to CopyDetails, 2 offers the failures and
                            // then opens the folder, and 3 only offers the failures.
                            switch (iCopyOutVal)
                            {
                                case 0:
                                    frmCopyComplete oForm = new frmCopyComplete(ref oTools, iCopyType, roEditedDataSet, sDLocation);
                                    oForm.ShowDialog();
                                    break;
                                case 1:
                                    oToolsResult.CopyDetails(sDLocation, roEditedDataSet);
                                    break;
                                case 2:
                                    // To open the containing folder                                    
                                    //To copy the error messages into the copied folder
                                    if (roEditedDataSet != null && roEditedDataSet.Tables.Count > 0 && roEditedDataSet.Tables[0].Rows.Count > 0)
                                    {
                                        sValue = "Some of selected documents cannot be copied.  Do you want to see the details?";

                                        // The question defaults to No, so details appear only on
                                        // an explicit Yes.
                                        if (MessageBox.Show(oTools.GetMessage(sValue, 713023, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                            oToolsResult.CopyDetails(sDLocation, roEditedDataSet);
                                    }
                                    oToolsResult.OpenFolder(sDLocation);
                                    break;

                                case 3:
                                    if (roEditedDataSet != null && roEditedDataSet.Tables.Count > 0 && roEditedDataSet.Tables[0].Rows.Count > 0)
                                    {
                                        sValue = "Some of selected documents cannot be copied.  Do you want to see the details?";

                                        // Same offer as option 2, but no folder is opened
                                        // afterwards.
                                        if (MessageBox.Show(oTools.GetMessage(sValue, 713023, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                            oToolsResult.CopyDetails(sDLocation, roEditedDataSet);
                                    }
                                    break;
                                default:
                                    oForm = new frmCopyComplete(ref oTools, iCopyType, roEditedDataSet, sDLocation);
                                    oForm.ShowDialog();
                                    break;
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // Errors while building or showing results are only logged; the method
                        // still returns 1.
                        try
                        {
                            oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                        }
                        catch { }
                    }
                    #endregion
                    // 1 means the documents were found and processed, even if every row failed;
                    // the caller reads per-document results from IS_COPIED and ERROR_MSG.
                    iReturnValue = 1;
                }
            }
            // -1 here means no documents matched the given IDs, with the message in rsErr.
            return iReturnValue;
        }

    }
    #endregion METHODS
}
