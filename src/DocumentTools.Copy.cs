/*
 * Keeps a document's version history within a configured limit, copies a document's stored file
 * out to a place the user picks, and handles copy-out for documents with an associated-file
 * configuration. HandleVersions reads the system settings and the level's version limit, picks the
 * oldest surplus non-transmittal versions, asks a stored procedure whether each may go, tags the
 * ones to keep as transmittal, and deletes the rest along with their stored files. Copy checks
 * existence, checkout state and read access, then loads details and file info and validates a
 * common copy-out path. It then either saves one file through a save dialog or copies an archive
 * and unzips it into a folder, and ends with the action the user's copy option names. CopySpector
 * checks copy-out access and then acts on the associated-file configuration. All of them run
 * queries, fetch messages and log errors through the shared oTools object.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using System.Data.OleDb;
using WMsg;
using MessageBox = System.Windows.Forms.MessageBox;

#endregion

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        /// <summary>
        /// Trims a document's non-transmittal versions down to the NUMBER_OF_VERSIONS limit of its
        /// level and returns nothing. Any failed query ends it early without a change, and every
        /// exception is swallowed by the empty catch, so the caller gets no signal either way.
        /// Example: 7 counted versions with a limit of 5 gives 2 rows to handle, those with the two
        /// lowest VERSION_NO values.
        /// </summary>
        public void HandleVersions(int viDocID)
        {
            int iRetVal = -1;
            int iLoop = 0;
            int iRows = 0;
            int iNumberOfVersions = 0;
            int iIndexCount = 0;
            int iRowsToBeDeleted = 0;
            int iCanTagAsTransDocs = -1;
            string sErr = "";
            string sDBType = "";
            string[] sSQL = new string[2];
            string[] sSQL1 = new string[1];
            DataSet ds = new DataSet();
            DataSet dsTF = new DataSet();
            try
            {
                // Both queries go in one GetData call, so table 0 of dsTF holds the system config
                // row and table 1 holds the level's limit, which is found through the GENO_KEY of
                // the document's first DOC_INFO row.
                sSQL[0] = "*, Select PRSRV_TRANS_RELEASE_DOC,DB_TYPE From SYS_CONFIG";
                sSQL[1] = "*, Select NUMBER_OF_VERSIONS From DP_LEVEL_DOC WHERE GENO_KEY =(SELECT TOP 1 GENO_KEY FROM DOC_INFO WHERE IDOC_ID=" + viDocID + ")";
                iRetVal = oTools.GetData(oTools.Native, sSQL, ref dsTF, ref sErr);
                if (iRetVal != 1) return;
                // Without a config row DB_TYPE can't be read, so the method stops here; the
                // message lands in sErr, which is local and not passed back.
                if (!(dsTF.Tables[0].Rows.Count >= 1))
                {
                    sErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6068"), 700061, true);
                    return;
                }
                sDBType = dsTF.Tables[0].Rows[0]["DB_TYPE"].ToString();


                // When the level has no row, iNumberOfVersions stays 0, so every non-transmittal
                // version counts as surplus.
                if (dsTF.Tables.Count > 1 && dsTF.Tables[1].Rows.Count > 0)
                {
                    iNumberOfVersions = Convert.ToInt32(dsTF.Tables[1].Rows[0]["NUMBER_OF_VERSIONS"].ToString());
                }


                // Only rows with IS_TRANS_DOC=0 are counted, so versions already tagged as
                // transmittal never count toward the limit and are never selected for deletion.
                sSQL[0] = "*, Select Count(*) as VERSION_COUNT From DOC_INFO_VER Where IDOC_ID = " + viDocID + " AND IS_TRANS_DOC=0 ";
                iRetVal = oTools.GetData(oTools.Native, sSQL, ref ds, ref sErr);
                iIndexCount = Convert.ToInt32(ds.Tables[0].Rows[0]["VERSION_COUNT"].ToString());

                // A count at or below the limit means there is nothing to trim.
                if (!(iIndexCount > iNumberOfVersions)) return;

                // Example: a count of 7 and a limit of 5 gives 2, which becomes the TOP or rownum
                // bound below.
                iRowsToBeDeleted = (iIndexCount - iNumberOfVersions);

                // SQL Server limits rows with TOP; the other branch applies rownum to an ordered
                // subquery, so the oldest rows are chosen there too.
                if (sDBType == "SQL_SERVER")
                {
                    // The ascending ORDER BY VERSION_NO makes TOP keep the lowest version numbers,
                    // so the oldest versions are the ones selected.
                    sSQL[0] = "*, Select TOP " + iRowsToBeDeleted + " IDOC_ID, INT_REV_NO, VERSION_NO, FILE_ID From DOC_INFO_VER Where IDOC_ID = " + viDocID + " AND IS_TRANS_DOC=0 ORDER BY VERSION_NO";
                }
                else
                {
                    sSQL[0] = "*, Select IDOC_ID, INT_REV_NO, VERSION_NO, FILE_ID From (Select IDOC_ID, INT_REV_NO, VERSION_NO, FILE_ID From DOC_INFO_VER Where IDOC_ID = " + viDocID + " AND IS_TRANS_DOC=0 ORDER BY VERSION_NO) Where rownum <= " + iRowsToBeDeleted;
                }

                // ds is refilled by this call, replacing the count result read above.
                iRetVal = oTools.GetData(oTools.Native, sSQL, ref ds, ref sErr);


                if (!(iRetVal == 1)) return;



                // iRows is the number of candidate versions; both statement arrays are resized to
                // it, and a slot in sSQL stays null for any row that is not tagged.
                iRows = ds.Tables[0].Rows.Count;
                sSQL = null;
                sSQL1 = null;

                sSQL = new String[iRows];
                string[] sArrStatement = new string[1];

                sSQL1 = new String[iRows];

                DataSet dsVersion = new DataSet();
                int Candelete = (-1);

                // The iCanDelete column marks rows to keep, so they can be found with Select after
                // the tagging pass and taken out of the delete list.
                if (!ds.Tables[0].Columns.Contains("iCanDelete")) ds.Tables[0].Columns.Add("iCanDelete", typeof(int));

                //   CALLING THE SP HERE.. 
                for (iLoop = 0; iLoop < iRows; iLoop++)
                {
                    // CAN_DELETE_DOC runs only when PRSRV_TRANS_RELEASE_DOC is 1; otherwise
                    // dsVersion stays empty, Candelete stays -1, and every selected row goes on to
                    // deletion.
                    if (dsTF != null && dsTF.Tables.Count > 0 && dsTF.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(dsTF.Tables[0].Rows[0]["PRSRV_TRANS_RELEASE_DOC"].ToString(), out iCanTagAsTransDocs);
                        if (iCanTagAsTransDocs == 1)
                        {
                            sArrStatement[0] = "*, EXEC CAN_DELETE_DOC " + Convert.ToInt32(ds.Tables[0].Rows[iLoop]["IDOC_ID"].ToString()) + "," + Convert.ToInt32(ds.Tables[0].Rows[iLoop]["INT_REV_NO"].ToString()) + "," + Convert.ToInt32(ds.Tables[0].Rows[iLoop]["VERSION_NO"].ToString());
                            // A failed procedure call throws into the outer catch, so the tagging
                            // updates and the deletes are all skipped for this call.
                            if (oTools.GetData(oTools.Native, sArrStatement, ref dsVersion, ref sErr) != 1)
                                throw new Exception(sErr);
                        }
                    }

                    // dsVersion and Candelete are declared outside the loop, so a row whose call
                    // returns no rows keeps the value read for the row before it.
                    if (dsVersion != null && dsVersion.Tables.Count > 0 && dsVersion.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(dsVersion.Tables[0].Rows[0]["CAN_DELETE"].ToString(), out Candelete);
                    }
                    // A CAN_DELETE of 0 keeps the version: it is tagged IS_TRANS_DOC=1, which
                    // takes it out of later counts, and it is marked so it can be removed from the
                    // delete list.
                    if (Candelete == 0)
                    {
                        sSQL[iLoop] = "update DOC_INFO_VER set IS_TRANS_DOC=1 Where IDOC_ID = " + Convert.ToInt32(ds.Tables[0].Rows[iLoop]["IDOC_ID"].ToString()) + " And INT_REV_NO = " + Convert.ToInt32(ds.Tables[0].Rows[iLoop]["INT_REV_NO"].ToString()) + " And VERSION_NO = " + Convert.ToInt32(ds.Tables[0].Rows[iLoop]["VERSION_NO"].ToString());
                        ds.Tables[0].Rows[iLoop]["iCanDelete"] = 0;
                    }
                }

                // All tagging updates run in one ExecuteSQL call; if it fails the method returns
                // before anything is deleted.
                iRetVal = oTools.ExecuteSQL(oTools.Native, sSQL, ref sSQL1, ref sErr);
                if (!(iRetVal == 1)) return;

                // Removing the kept rows means the index-based loops below see only rows to
                // delete, and iRows is reset to match.
                DataRow[] drCanDelete = ds.Tables[0].Select("iCanDelete=0");
                if (drCanDelete.Length > 0)
                {
                    foreach (DataRow dr in drCanDelete)
                    {
                        ds.Tables[0].Rows.Remove(dr);
                        ds.AcceptChanges();
                    }
                    iRows = ds.Tables[0].Rows.Count; ;
                }

                // The statement array is rebuilt to the size of the remaining rows, so each slot
                // holds one DELETE.
                sSQL = new String[iRows];

                for (iLoop = 0; iLoop < iRows; iLoop++)
                {
                    // Both branches build the same DELETE text, keyed on IDOC_ID, INT_REV_NO and
                    // VERSION_NO.
                    if (sDBType == "SQL_SERVER")
                    {
                        sSQL[iLoop] = "Delete From DOC_INFO_VER Where IDOC_ID = " + Convert.ToInt32(ds.Tables[0].Rows[iLoop]["IDOC_ID"].ToString()) + " And INT_REV_NO = " + Convert.ToInt32(ds.Tables[0].Rows[iLoop]["INT_REV_NO"].ToString()) + " And VERSION_NO = " + Convert.ToInt32(ds.Tables[0].Rows[iLoop]["VERSION_NO"].ToString()); ;
                    }
                    else
                    {
                        sSQL[iLoop] = "Delete From DOC_INFO_VER Where IDOC_ID = " + Convert.ToInt32(ds.Tables[0].Rows[iLoop]["IDOC_ID"].ToString()) + " And INT_REV_NO = " + Convert.ToInt32(ds.Tables[0].Rows[iLoop]["INT_REV_NO"].ToString()) + " And VERSION_NO = " + Convert.ToInt32(ds.Tables[0].Rows[iLoop]["VERSION_NO"].ToString()); ;
                    }
                }

                // Version rows are deleted before their files, so a failure here leaves every
                // stored file in place.
                iRetVal = oTools.ExecuteSQL(oTools.Native, sSQL, ref sSQL1, ref sErr);

                if (!(iRetVal == 1)) return;

                // Each deleted version's stored file is removed by FILE_ID; a Delete failure only
                // writes to sErr, which is not checked, so the loop carries on with the next file.
                FileManager.FileManager oFile = new FileManager.FileManager(ref oTools);
                for (iLoop = 0; iLoop < iRows; iLoop++)
                {
                    int iFileID = Convert.ToInt32(ds.Tables[0].Rows[iLoop]["FILE_ID"].ToString());
                    oFile.Delete(iFileID, ref sErr);
                }


            }
            catch
            {

            }
        }
        /// <summary>
        /// Copies a document's current file out to disk and returns 1 on success or -1 with rsErr
        /// set on failure. A cancelled save or folder dialog also reaches the final return of 1. It
        /// goes on only if the document exists, is flagged by IsDocumentExists through bCheckout,
        /// and passes the read check.
        /// </summary>
        public int Copy(int viDocID, ref string rsErr)
        {
            bool bCheckout = false;
            int iRetVal = -1;
            int iFlag = -1;
            int iResult = -1;
            int iOpt = -1;
            int iOptTxt = 0;
            string sExtn = "";
            string sTargetPath = string.Empty;
            DataSet dsPath = new DataSet();
            string[] sSQL = new string[1];
            string sProcessPath = string.Empty;

            try
            {
                // IsDocumentExists also fills bCheckout; the copy continues only when that comes
                // back true.
                iRetVal = IsDocumentExists(viDocID, ref bCheckout, ref rsErr);
                if (iRetVal != 1) return iFlag;
                if (!bCheckout)
                {
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17289"), 700063, true);
                    return iFlag;
                }
                // The document is saved as a recent item before the security check runs.
                oTools.saveRecentItems(viDocID, 1, 1, null, null, oTools.LoginName, ref rsErr);
                if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                bSecurity = false;
                iRetVal = 1;
                // A denial stops the copy only when it comes with message text; a false result
                // with an empty rsErr lets the copy go on.
                bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENTS, viDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.READ, ref rsErr);
                if (!bSecurity && rsErr != string.Empty)
                {
                    iRetVal = 0;
                    iFlag = -1;
                    return iFlag;
                }
                
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document"); }
                catch { }
                return iFlag;
            }
            // Errors in the details lookup are only logged here; the emptiness test after the file
            // query is what stops the copy when no details were loaded.
            DataSet dsDocDetails = new DataSet();
            try
            {
                iResult = Get_DocumentDetails(viDocID, ref dsDocDetails, ref rsErr);
                if (iResult == 1)
                {
                    if (dsDocDetails != null && dsDocDetails.Tables.Count > 0 && dsDocDetails.Tables[0].Rows.Count > 0)
                    {
                        if (dsDocDetails.Tables[0].Columns.Contains("DOC_STATUS") &&
                            dsDocDetails.Tables[0].Rows[0]["DOC_STATUS"].ToString().Length > 0)
                        {
                            int iStaus = 0;
                            int.TryParse(dsDocDetails.Tables[0].Rows[0]["DOC_STATUS"].ToString(), out iStaus);
                            // Status 4 only shows an information message; the copy still goes
                            // ahead.
                            if (iStaus == 4)//Archived - Document recycled
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4522"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {                
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document"); }
                catch { }
            }
            // FILE_COMPOSITION from this row chooses the branch below: 0 saves a single file, 1
            // copies an archive and extracts it into a folder.
            sSQL[0] = "*, Select FI.FILE_ID,FILE_COMPOSITION,ORIGINAL_F_NAME, INT_REV_NO as REVISION_NO, VERSION_NO From DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID Where IDOC_ID = " + viDocID;
            try
            {
                iRetVal = oTools.GetData(oTools.Native, sSQL, ref dsPath, ref rsErr);
                if (iRetVal != 1) return iFlag;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document"); }
                catch { }
                return iFlag;
            }
            // Both the file row and the details row are needed, since the file name, keys and IDs
            // are read from them below.
            if (dsPath.Tables[0].Rows.Count == 0 || dsDocDetails == null || dsDocDetails.Tables.Count == 0 || dsDocDetails.Tables[0].Rows.Count == 0)
            {
                rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6094"), 700065, true);
                return iFlag;
            }
            //--Check for native file and change the path to copy
            string sSourcePath = getFileNameStructure(dsDocDetails.Tables[0].Select("IDOC_ID =" + dsDocDetails.Tables[0].Rows[0]["IDOC_ID"]), -2);
            if (sSourcePath == string.Empty)
            {
                sSourcePath = dsPath.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
            }
            int iFileID = Convert.ToInt32(dsPath.Tables[0].Rows[0]["FILE_ID"].ToString());
            int iRevNo = Convert.ToInt32(dsPath.Tables[0].Rows[0]["REVISION_NO"].ToString());
            int iVersionNo = Convert.ToInt32(dsPath.Tables[0].Rows[0]["VERSION_NO"].ToString());
            // Illegal characters are removed because the name becomes the dialog's default file
            // name, or part of the folder path in the archive branch.
            sSourcePath = oTools.RemoveIllegalCharacters_In_FileNames(sSourcePath);
            int iIsconsolidatedFile = 0;
            // A value that won't parse becomes 0 and takes the single-file branch; a value other
            // than 0 or 1 matches neither branch and falls through to the success return with
            // nothing copied.
            int.TryParse(dsPath.Tables[0].Rows[0]["FILE_COMPOSITION"].ToString(), out iIsconsolidatedFile);
            int iGenoKey = Convert.ToInt32(dsDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString());
            int iOrderID = Convert.ToInt32(dsDocDetails.Tables[0].Rows[0]["ORDER_ID"].ToString());
            bool blnBlockCommonCopyOutpath = false;
            string sCommonrestrictCopyoutpath ="";
            Utilities.DocumentTools oDocCopyOut = new Utilities.DocumentTools(ref oTools);
            // The call fills both the block flag and the common path; a -1 result stops the copy
            // only when rsErr holds text.
            iRetVal = oDocCopyOut.ValidateCommonCopyOutPath(iGenoKey, iOrderID, ref blnBlockCommonCopyOutpath, ref sCommonrestrictCopyoutpath, ref rsErr);
            if (iRetVal == -1)
            {
                if (rsErr.Length > 0)
                {
                    return iFlag;
                }
            }


            if (iIsconsolidatedFile == 0)
            {
                SaveFileDialog oFileDailog = new SaveFileDialog();
                oFileDailog.RestoreDirectory = true;
                oFileDailog.OverwritePrompt = true;
                // The dialog opens in the common copy-out path only when that folder exists.
                if (sCommonrestrictCopyoutpath.Length > 0 && Directory.Exists(sCommonrestrictCopyoutpath)) oFileDailog.InitialDirectory = sCommonrestrictCopyoutpath;
                oFileDailog.FileName = sSourcePath;
                oFileDailog.Filter = "All files (*.*)|*.*";
                // The extension is taken from the source name before the user edits it, so the
                // check below can put it back.
                sExtn = Path.GetExtension(oFileDailog.FileName);
                oFileDailog.AddExtension = true;

                if (oFileDailog.ShowDialog() == DialogResult.OK)
                {
                    sTargetPath = oFileDailog.FileName;

                    // The comparison is case-sensitive. Example: with ".dwg" taken from the
                    // source, typing "copy" gives "copy.dwg" and typing "x.DWG" gives "x.DWG.dwg".
                    if (!Path.GetExtension(sTargetPath).Equals(sExtn))
                    {
                        sTargetPath = sTargetPath + sExtn;
                    }

                    //Validate location to copy
                    oFileDailog.Dispose();
                    // When the flag is false the target must start with the common path; this
                    // throw sits outside the try below, so it leaves Copy as an exception rather
                    // than a -1 return.
                    if (blnBlockCommonCopyOutpath == false)
                    {
                        if (sTargetPath.StartsWith(sCommonrestrictCopyoutpath) == false)
                            throw new Exception("Copy Out path should begin with " + sCommonrestrictCopyoutpath);
                    }
                    try
                    {
                        int iCopyStatus = -1;
                        // External links are copied into the target folder first; a result below 1
                        // fails the copy, and a result of 2 later triggers ClearXrefPath on the
                        // copied file.
                        iCopyStatus = Copy_ExternalLinks(viDocID, System.Type.Missing, -1, Path.GetDirectoryName(sTargetPath), CopyPurpose.Copy, false, ref rsErr);
                        if (iCopyStatus < 1) throw new Exception(WMsg.MsgManager.GetMessage("M_17298") + rsErr);
                        FileManager.FileManager oFileManager1 = new FileManager.FileManager(ref oTools);
                        // A file-lock error text is swapped for a message from the message store
                        // before it is thrown.
                        if (oFileManager1.Copy(iFileID, sTargetPath, ref rsErr, 0) < 1)
                        { if (rsErr.Contains("ERROR : The process cannot access the file")) rsErr = WMsg.MsgManager.GetMessage("M_5927"); throw new Exception(rsErr); }
                        if (iCopyStatus == 2)
                        {
                            Utilities.DocumentTools objCopyTools = new Utilities.DocumentTools(ref oTools);

                            if (objCopyTools.ClearXrefPath(sTargetPath, viDocID) != 1)
                                throw new Exception(WMsg.MsgManager.GetMessage("M_6083"));
                        }
                        // S_COPY_OPT is read for the login name, with single quotes doubled inside
                        // the N'' literal.
                        sSQL[0] = "*,Select S_COPY_OPT from USER_MSTR where LOGIN_NAME =  N'" + oTools.LoginName.Trim().Replace("'", "''") + " '";
                        dsPath = new DataSet();
                        iRetVal = oTools.GetData(oTools.Native, sSQL, ref dsPath, ref rsErr);
                        if (iRetVal != 1) return iFlag;
                        if (dsPath != null && dsPath.Tables.Count > 0 && dsPath.Tables[0].Rows.Count > 0)
                        {
                            if (dsPath.Tables[0].Rows[0]["S_COPY_OPT"].ToString() != "")
                                iOpt = Convert.ToInt32(dsPath.Tables[0].Rows[0]["S_COPY_OPT"].ToString());
                            Utilities.DocumentTools objTools = new Utilities.DocumentTools(ref oTools);
                            // An empty S_COPY_OPT leaves iOpt at -1, which, like any value outside
                            // 0 to 3, shows the completion dialog the same way case 0 does.
                            switch (iOpt)
                            {
                                case 0:
                                    // prompt message box
                                    Utilities.frmCopyComplete oDialog = new Utilities.frmCopyComplete(ref oTools, iOptTxt, sTargetPath);
                                    oDialog.ShowDialog();
                                    break;
                                case 1:
                                    //only open the target file
                                    objTools.OpenFile(sTargetPath, ref sProcessPath);
                                    break;
                                case 2:
                                    //only open the target folder
                                    objTools.OpenFolder(sTargetPath);
                                    break;
                                case 3:
                                    //no message nor open folder and file
                                    break;
                                default:
                                    oDialog = new Utilities.frmCopyComplete(ref oTools, iOptTxt, sTargetPath);
                                    oDialog.ShowDialog();
                                    break;
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        rsErr = Ex.Message;
                        try { oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document"); }
                        catch { }
                        return iFlag;
                    }

                }
            }
            else if (iIsconsolidatedFile == 1)
            {
                try
                {
                    // In this branch the user picks a folder, and the archive is written there
                    // under the source name.
                    FolderBrowserDialog oDialog = new FolderBrowserDialog();
                    if (oDialog.ShowDialog() != DialogResult.Cancel)
                    {
                        sTargetPath = oDialog.SelectedPath;

                        string sPath = oDialog.SelectedPath;
                        sPath = sPath + "\\" + sSourcePath;
                        sTargetPath = sPath;
                        int iCopyStatus = -1;
                        iCopyStatus = Copy_ExternalLinks(viDocID, System.Type.Missing, -1, Path.GetDirectoryName(sTargetPath), CopyPurpose.Copy, false, ref rsErr);
                        if (iCopyStatus < 1) throw new Exception(WMsg.MsgManager.GetMessage("M_17298") + rsErr);
                        string strZipPath;
                        // Example: "C:\out\pack.zip" gives the folder "C:\out\pack"; the archive
                        // is written to the .zip path and extracted into the folder.
                        if (sPath.EndsWith(".zip"))
                        {
                            sPath = sPath.Remove(sPath.Length - 4);
                        }

                        // An existing folder of that name is deleted after the user answers Yes; a
                        // No, or a failed delete, returns -1 without logging.
                        if (System.IO.Directory.Exists(sPath))
                        {
                            if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_3606"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                                 System.Windows.Forms.DialogResult.No)
                            {
                                return -1;
                            }
                            try
                            {
                                System.IO.Directory.Delete(sPath, true);
                            }
                            catch (Exception Ex)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1516") + Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return -1;
                            }
                        }

                        strZipPath = string.Empty;

                        if (!System.IO.Directory.Exists(sPath))
                        {
                            System.IO.Directory.CreateDirectory(sPath);

                        }
                        FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                        // The archive is copied to sTargetPath first, and UnZipFolder then
                        // extracts it into the folder at sPath.
                        if (oFileManager.Copy(iFileID, sTargetPath, ref rsErr, 0) < 1)
                        { if (rsErr.Contains("ERROR : The process cannot access the file")) rsErr = WMsg.MsgManager.GetMessage("M_5927"); throw new Exception(rsErr); }
                        if (iCopyStatus == 2)
                        {
                            Utilities.DocumentTools objCopyTools = new Utilities.DocumentTools(ref oTools);

                            if (objCopyTools.ClearXrefPath(sTargetPath, viDocID) != 1)
                                throw new Exception(WMsg.MsgManager.GetMessage("M_6083"));
                        }
                        try
                        {
                            oTools.UnZipFolder(sTargetPath, Path.GetFullPath(sPath), ref strZipPath);
                        }
                        catch (Exception Ex)
                        {
                            rsErr = string.Empty;
                            // An assembly load failure is replaced with a message about a missing
                            // client prerequisite; any other error keeps its own text.
                            if (Ex.Message.Contains("Could not load file or assembly"))
                                rsErr = WMsg.MsgManager.GetMessage("M_6545") + " \"J#\" is a prerequisite in the client machine. Please install and try again.\nNote: Visit www.microsoft.com for downloading it online.";
                            else rsErr = Ex.Message;
                            throw new Exception(rsErr);
                        }
                        // When UnZipFolder leaves strZipPath empty, the copied archive is deleted
                        // so that only the extracted folder remains.
                        if (strZipPath.Length == 0)
                        {
                            FileInfo oFile = new FileInfo(sTargetPath);
                            oFile.Delete();
                        }

                        // Same post-copy handling as the single-file branch, but it opens or
                        // reports the extracted folder sPath instead of the archive.
                        sSQL[0] = "*,Select S_COPY_OPT from USER_MSTR where LOGIN_NAME =  N'" + oTools.LoginName.Trim().Replace("'", "''") + " '";
                        dsPath = new DataSet();
                        iRetVal = oTools.GetData(oTools.Native, sSQL, ref dsPath, ref rsErr);
                        if (iRetVal != 1) return iFlag;
                        if (dsPath != null && dsPath.Tables.Count > 0 && dsPath.Tables[0].Rows.Count > 0)
                        {

                            if (dsPath.Tables[0].Rows[0]["S_COPY_OPT"].ToString() != "")
                                iOpt = Convert.ToInt32(dsPath.Tables[0].Rows[0]["S_COPY_OPT"].ToString());

                            Utilities.DocumentTools objTools = new Utilities.DocumentTools(ref oTools);
                            switch (iOpt)
                            {
                                case 0:
                                    // prompt message box
                                    Utilities.frmCopyComplete oCopyDialog = new Utilities.frmCopyComplete(ref oTools, iOptTxt, sPath);
                                    oCopyDialog.ShowDialog();
                                    break;
                                case 1:
                                    //only open the target file
                                    objTools.OpenFile(sPath, ref sProcessPath);
                                    break;
                                case 2:
                                    //only open the target folder
                                    objTools.OpenFolder(sPath);
                                    break;
                                case 3:
                                    //no message nor open folder and file
                                    break;
                                default:
                                    oCopyDialog = new Utilities.frmCopyComplete(ref oTools, iOptTxt, sPath);
                                    oCopyDialog.ShowDialog();
                                    break;
                            }
                        }
                    }
                }
                catch (Exception Ex)
                {
                    rsErr = Ex.Message;
                    try { oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document"); }
                    catch { }
                    return iFlag;
                }
            }
            // Also reached after a cancelled dialog and for a FILE_COMPOSITION that matches
            // neither branch.
            iFlag = 1;
            return iFlag;
        }

        /// <summary>
        /// Handles copy-out for a document that has an associated-file configuration. It checks
        /// COPY_OUT access first; a denial that comes with message text restores the caller's
        /// original rsErr and returns -1. It then reads the configuration and, when associations
        /// exist, shows a message and returns 1.
        /// </summary>
        public int CopySpector(int iDocID, ref string rsErr)
        {
            int iRetVal = -1;
            int iReturn = -1;
            int iRevNo = 0;
            int ifileID = 0;
            int iAssoDocID = 0;
            string sErrMsg = string.Empty;
            string sMsg = string.Empty;
            DataSet dsDocAsso = new DataSet();
            WSecurity.Tools oSecTools = new WSecurity.Tools(ref oTools);
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);

            try
            {
                sErrMsg = rsErr;
                if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                bSecurity = false;
                bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENTS, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.COPY_OUT, ref rsErr);
                if (!bSecurity && rsErr != string.Empty)
                {
                    rsErr = sErrMsg;
                    return iReturn;
                }


                // Get_SpecterFileConfiguration fills dsDocAsso; a result of 0 sets a message and
                // returns -1.
                iRetVal = oDocTools.Get_SpecterFileConfiguration(iDocID, -1, ref dsDocAsso, ref rsErr);
                if (iRetVal == 0)
                {
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4678"), 700064, true);
                    return iReturn;
                }
                // When any tables come back, table 1 is read as the list of associated documents,
                // so it has to be present.
                if (dsDocAsso.Tables.Count != 0)
                {
                    if (dsDocAsso.Tables[1].Rows.Count > 0)
                    {
                        // With exactly one association, DOC_ID_ASSO is read and a message is
                        // shown; if the box returns OK the method returns 1 at once, and
                        // Copy_Associated runs only for any other result.
                        if (dsDocAsso.Tables[1].Rows.Count == 1)
                        {
                            ifileID = dsDocAsso.Tables[0].Rows.Count;
                            iAssoDocID = Convert.ToInt32(dsDocAsso.Tables[1].Rows[0]["DOC_ID_ASSO"].ToString());
                            sMsg = "You do not have sufficient permission to copy this document.";
                            if (MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                            {
                                iReturn = 1;
                                return iReturn;
                            }
                            iRetVal = oDocTools.Copy_Associated(iAssoDocID, iRevNo, ref rsErr);
                            if (iRetVal == 1)
                            {
                                iReturn = 1;
                                return iReturn;
                            }
                        }
                        else
                        {
                            // With more than one association, the message is shown and 1 is
                            // returned without copying anything.
                            sMsg = "You do not have sufficient permission to copy this document.";
                            MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            iReturn = 1;
                            return iReturn;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Exceptions are logged and turned into rsErr, and the method returns -1.
                rsErr = Ex.Message;
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document"); }
                catch { }
            }
            // Also reached when no tables or no association rows came back, returning -1 with
            // whatever the security and configuration calls left in rsErr.
            return iReturn;
        }
    }
}
