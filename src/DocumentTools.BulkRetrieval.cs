/*
 * Copies a caller-chosen set of document revisions from the store into one local folder and
 * records, per fetched row, whether the copy worked and why not. Copy_Bulk checks the input table,
 * settles the target folder, and builds one UNION query over the current, revision and version
 * tables for every requested IDOC_ID, revision and version. Each fetched row then goes through a
 * read-access check, target naming, external-link copy and the file-manager copy, and composite
 * documents are unzipped into a folder. Results go into added IS_COPIED, TARGET_PATH and
 * FAILURE_REASON columns of roDsCopyInfo. Failed rows are then gathered into a display table, and
 * the user's stored copy option picks the closing dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;

using WMsg;


namespace Document
{
    public partial class DocumentTools : IDisposable
    {

    #region Bulk Retrieval

    /// <summary>
    /// Returns 1 once the loop and summary finish, even if some rows failed. It returns 0 if the
    /// folder dialog is cancelled, -1 with rsErr set if setup fails, or the GetData status if the
    /// user-option query fails. On return rsBulkCopyLocation holds the folder used, ending in a
    /// backslash.
    /// </summary>
    public int Copy_Bulk(DataTable oDtDocDetails, ref string rsBulkCopyLocation, ref DataSet roDsCopyInfo, bool ShowFailureHelp, ref string rsErr)
    {
        int liRet = 0;
        int liCounter = 0;
        // The value written to IS_COPIED for a successful row; the summary later looks for the
        // text "1".
        int liCopied = 1;
        // The value written to IS_COPIED for a failed row.
        int liFailed = -1;
        int liDocId = 0;
        int liRevNo = -1;
        int liVerNO = -1;
        string lsMsg = string.Empty;
        string sFile = string.Empty;
        string lsOriginalName = string.Empty;
        string[] saFetchQry = new string[1];
        int liCreateOption = -1;
        int liCopyCount = 1;
        string lsFilesNotCopied = string.Empty;
        DataSet ldsDataset = new DataSet();
        DataSet ldsUserMstrDataset = new DataSet();
        int liRetStat = -1;

        try
        {
            // The input must have IDOC_ID and REVISION_NO columns; VERSION_NO is also read from
            // every row when the query is built.
            if (oDtDocDetails == null || oDtDocDetails.Rows.Count == 0 || !oDtDocDetails.Columns.Contains("IDOC_ID")||!oDtDocDetails.Columns.Contains("REVISION_NO"))
                throw (new Exception("Invalid list of documents supplied for bulk copyout"));

            //Bug Fix:#139965
            if (rsBulkCopyLocation.Equals("") || !Directory.Exists(rsBulkCopyLocation))
            {
                // The dialog is shown only when the passed location is empty or is not an existing
                // directory.
                FolderBrowserDialog olDialog = new FolderBrowserDialog();
                olDialog.ShowNewFolderButton = true;
                olDialog.Description = "Specify a location (folder) to copy out the files selected";
                if (olDialog.ShowDialog() == DialogResult.Cancel)
                {
                    // Cancelling returns 0 before any query runs or any column is added.
                    return 0;
                }
                rsBulkCopyLocation = olDialog.SelectedPath;
                olDialog.Dispose();
            }

            if (!rsBulkCopyLocation.Equals(""))
            {
                // A trailing backslash is appended so file names can be joined by plain
                // concatenation, e.g. "C:\Out" becomes "C:\Out\".
                if (!rsBulkCopyLocation[rsBulkCopyLocation.Length-1].ToString().Equals("\\"))
                {
                    rsBulkCopyLocation = rsBulkCopyLocation + "\\";
                }
            }
            else
            {
                // Reached only when the dialog gave back an empty path.
                throw (new Exception(this.oTools.GetMessage("Failed to find a location to copy out",700083,true)));
            }

            //End bug fix

            string Sql = string.Empty;
            // Sql, Sql1 and Sql2 get the same conditions, prefixed with the DOC_INFO, DOC_INFO_REV
            // and DOC_INFO_VER table names, one for each branch of the UNION.
            string Sql1 = string.Empty;
            string Sql2 = string.Empty;
            foreach (DataRow oDr in oDtDocDetails.Rows)
            {
                // Each input row adds one OR clause. Rows (5, rev 1, ver 0) and (7, rev 2, ver 1)
                // give "OR (… = 5 AND … = 1 AND … = 0) OR (… = 7 AND … = 2 AND … = 1)".
                Sql = Sql + "OR (DOC_INFO.IDOC_ID = " + Convert.ToInt64(oDr["IDOC_ID"]) +  " AND DOC_INFO.INT_REV_NO = " + Convert.ToInt64(oDr["REVISION_NO"]) + " AND DOC_INFO.VERSION_NO=" + Convert.ToInt64(oDr["VERSION_NO"]) + ") ";
                Sql1 = Sql1 + "OR (DOC_INFO_REV.IDOC_ID = " + Convert.ToInt64(oDr["IDOC_ID"]) + " AND DOC_INFO_REV.INT_REV_NO = " + Convert.ToInt64(oDr["REVISION_NO"]) + " AND DOC_INFO_REV.VERSION_NO=" + Convert.ToInt64(oDr["VERSION_NO"]) + ") ";
                Sql2 = Sql2 + "OR (DOC_INFO_VER.IDOC_ID = " + Convert.ToInt64(oDr["IDOC_ID"]) + " AND DOC_INFO_VER.INT_REV_NO = " + Convert.ToInt64(oDr["REVISION_NO"]) + " AND DOC_INFO_VER.VERSION_NO=" + Convert.ToInt64(oDr["VERSION_NO"]) + ") ";
            }
            // Each WHERE opens with a fixed IDOC_ID comparison, so every added clause can start
            // with OR. Version rows take description and genealogy from DOC_INFO through a join.
            // The INNER JOIN to FILE_INDEX drops documents with no file entry, and UNION removes
            // duplicate rows.
            saFetchQry[0] = "*, SELECT  DOC_INFO.IDOC_ID, DOC_INFO.DOC_NO, DOC_INFO.DOC_DESCRIPTION, DOC_INFO.INT_REV_NO as REVISION_NO, DOC_INFO.VERSION_NO,DOC_INFO.FILE_ID, FI.ORIGINAL_F_NAME, DOC_INFO.GENO_KEY,GENEALOGY.GENEALOGY_STRING,DOC_INFO.FILE_COMPOSITION  FROM DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID LEFT OUTER JOIN GENEALOGY ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY WHERE DOC_INFO.IDOC_ID = " + (-999) + " " + Sql + " UNION SELECT  DOC_INFO_REV.IDOC_ID, DOC_INFO_REV.DOC_NO, DOC_INFO_REV.DOC_DESCRIPTION, DOC_INFO_REV.INT_REV_NO as REVISION_NO, DOC_INFO_REV.VERSION_NO,DOC_INFO_REV.FILE_ID, FILE_INDEX.ORIGINAL_F_NAME, DOC_INFO_REV.GENO_KEY,GENEALOGY.GENEALOGY_STRING,DOC_INFO_REV.FILE_COMPOSITION FROM DOC_INFO_REV    INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO_REV.FILE_ID LEFT OUTER JOIN GENEALOGY ON DOC_INFO_REV.GENO_KEY = GENEALOGY.GENO_KEY WHERE DOC_INFO_REV.IDOC_ID = " + (-999) + " " + Sql1 + "UNION SELECT  DOC_INFO_VER.IDOC_ID, DOC_INFO_VER.DOC_NO, DOC_INFO.DOC_DESCRIPTION, DOC_INFO_VER.INT_REV_NO as REVISION_NO, DOC_INFO_VER.VERSION_NO,DOC_INFO_VER.FILE_ID, FILE_INDEX.ORIGINAL_F_NAME, DOC_INFO.GENO_KEY,GENEALOGY.GENEALOGY_STRING,DOC_INFO_VER.FILE_COMPOSITION FROM DOC_INFO_VER   INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO_VER.FILE_ID INNER JOIN DOC_INFO ON DOC_INFO_VER.IDOC_ID = DOC_INFO.IDOC_ID LEFT OUTER JOIN GENEALOGY ON DOC_INFO.GENO_KEY=GENEALOGY.GENO_KEY WHERE DOC_INFO_VER.IDOC_ID = " + (-999) + " " + Sql2;
            
            // A status below 1 counts as failure; the error text goes to the outer catch, which
            // returns -1.
            if (this.oTools.GetData(this.oTools.Native, saFetchQry, ref roDsCopyInfo, ref rsErr) < 1)
                throw (new Exception(rsErr));

            // No matching rows is treated as an error, so the loop below always has at least one
            // row.
            if (roDsCopyInfo.Tables[0].Rows.Count == 0)
                            throw (new Exception(this.oTools.GetMessage("Failed to retrieve document details",700084,true)));

            // The columns are added untyped, so they hold the "1"/"-1" text and path and reason
            // strings.
            roDsCopyInfo.Tables[0].Columns.Add("IS_COPIED");  //if documents could be copied out successfully
            roDsCopyInfo.Tables[0].Columns.Add("TARGET_PATH");
            roDsCopyInfo.Tables[0].Columns.Add("FAILURE_REASON");

            roDsCopyInfo.AcceptChanges();

            WSecurity.Tools oWToolsNative = new WSecurity.Tools(ref this.oTools);  //using OTools did not work, Transact encrypted
            FileManager.FileManager oFM = new FileManager.FileManager(ref oTools);
            Utilities.DocumentTools oUTools = new Utilities.DocumentTools(ref oTools);
            int isCompositeDoc = 0;
            // The loop runs over the fetched rows, not the input rows, so the counts can differ.
            liCounter = roDsCopyInfo.Tables[0].Rows.Count;
            string lsDestinationPath = string.Empty;
            lsDestinationPath =  rsBulkCopyLocation;

            for (int liRowCounter = 0; liRowCounter < liCounter; liRowCounter++)
            {
                liDocId = Convert.ToInt32(roDsCopyInfo.Tables[0].Rows[liRowCounter]["IDOC_ID"].ToString());
                int lifileId = Convert.ToInt32(roDsCopyInfo.Tables[0].Rows[liRowCounter]["FILE_ID"].ToString());
                lsOriginalName = roDsCopyInfo.Tables[0].Rows[liRowCounter]["ORIGINAL_F_NAME"].ToString();
               
                liRevNo = Convert.ToInt32(roDsCopyInfo.Tables[0].Rows[liRowCounter]["REVISION_NO"].ToString());
                liVerNO = Convert.ToInt32(roDsCopyInfo.Tables[0].Rows[liRowCounter]["VERSION_NO"].ToString());
                // An empty or non-numeric FILE_COMPOSITION leaves isCompositeDoc at 0, so the row
                // is treated as a plain file.
                int.TryParse(roDsCopyInfo.Tables[0].Rows[liRowCounter]["FILE_COMPOSITION"].ToString(), out isCompositeDoc);
                // Recomputed for each row from the stored original name; the composite branch
                // derives its extraction folder from this value.
                lsDestinationPath = rsBulkCopyLocation + lsOriginalName;

                // The security object is created on first use and reused for later rows and later
                // calls.
                if (this.oCsecurity == null)
                    this.oCsecurity = new WSecurity.CSecurity(ref this.oTools);

                this.bSecurity = false;
                // A denied check marks the row failed, with rsErr or a default reason, and skips
                // the copy.
                this.bSecurity = this.oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, liDocId, this.oTools.LoginName, WSecurity.CSecurity.SecurityAccess.AccessRead, ref rsErr);
                if (bSecurity == false)
                {
                    roDsCopyInfo.Tables[0].Rows[liRowCounter]["IS_COPIED"] = liFailed.ToString();
                    roDsCopyInfo.Tables[0].Rows[liRowCounter]["FAILURE_REASON"] = (rsErr != null && rsErr != string.Empty) ? rsErr : "Read access to the document is denied.";
                    continue;
                }

                // Revert back to oritinal filename
                sFile = rsBulkCopyLocation + lsOriginalName;
                // Patch starts - 2010-12-09
                DataRow[] row = null;
                // GENO_KEY is added to the caller's table only for the loop and removed again once
                // the loop ends.
                if (!oDtDocDetails.Columns.Contains("GENO_KEY")) oDtDocDetails.Columns.Add("GENO_KEY",typeof(int));
                if (oDtDocDetails != null && oDtDocDetails.Rows.Count >0)
                {
                    // Matches on IDOC_ID, revision and version, so each requested revision uses
                    // its own input row.
                    row = oDtDocDetails.Select("IDOC_ID = " + roDsCopyInfo.Tables[0].Rows[liRowCounter]["IDOC_ID"] + " AND REVISION_NO = " + liRevNo + " AND VERSION_NO = " + liVerNO);
                }

                // With a matching input row, the name comes from getFileNameStructure and illegal
                // characters are removed. Without one, sFile keeps the original file name in the
                // target folder.
                if (row != null && row.Length>0)
                {
                    // The fetched genealogy key is copied onto the input row before it is passed
                    // to getFileNameStructure.
                    row[0]["GENO_KEY"] = roDsCopyInfo.Tables[0].Rows[liRowCounter]["GENO_KEY"];
                    row.CopyToDataTable<DataRow>().AcceptChanges();
                    sFile = getFileNameStructure(row, -2);
                    sFile = oTools.RemoveIllegalCharacters_In_FileNames(sFile);
                    sFile = rsBulkCopyLocation + sFile;
                }
                // The resolved path is recorded in TARGET_PATH even if a later step fails the row.
                sFile = ResolvePath(sFile);
                roDsCopyInfo.Tables[0].Rows[liRowCounter]["TARGET_PATH"] = sFile;
                // Patch ends - 2010-12-09

                try
                {
                    int extlink = -1;
                    // External links are copied into the target file's directory before the file
                    // itself. A result below 1 fails the row; a result of 2 leads to the
                    // cross-reference clearing after the copy.
                    extlink = Copy_ExternalLinks(liDocId, liRevNo, liVerNO, Path.GetDirectoryName(sFile), CopyPurpose.Copy, false, ref rsErr);
                    if (extlink < 1) // NucleusGWRetRet1
                    {
                        roDsCopyInfo.Tables[0].Rows[liRowCounter]["IS_COPIED"] = liFailed.ToString();
                        roDsCopyInfo.Tables[0].Rows[liRowCounter]["FAILURE_REASON"] = "Retrieval of External links failed. " + rsErr;
                        continue;
                    }

                    string sErrMsg = string.Empty;
                    if (isCompositeDoc == 1)
                    {
                        // The extraction folder is the destination without a ".zip" ending, e.g.
                        // "C:\Out\Asm.zip" gives "C:\Out\Asm".
                        lsDestinationPath = lsDestinationPath.EndsWith(".zip")
                                                ? lsDestinationPath.Remove(lsDestinationPath.Length - 4)
                                                : lsDestinationPath;
                        // An existing folder of that name fails the row rather than mixing
                        // extracted files into it.
                        if (System.IO.Directory.Exists(lsDestinationPath))
                        {
                            rsErr = MsgManager.GetMessage("M_7047");
                            roDsCopyInfo.Tables[0].Rows[liRowCounter]["IS_COPIED"] = liFailed.ToString();
                            roDsCopyInfo.Tables[0].Rows[liRowCounter]["FAILURE_REASON"] =
                                rsErr.ToString();

                            continue;
                        }
                        else
                        {
                            // A plain file with the folder's name is deleted so the directory can
                            // be created.
                            FileInfo fi = new FileInfo(lsDestinationPath);
                            if (fi.Exists)
                            {
                                fi.Delete();
                            }
                        }

                        sErrMsg = string.Empty;
                        if (!Directory.Exists(lsDestinationPath))
                        {
                            Directory.CreateDirectory(lsDestinationPath);
                        }

                    }

                    // The file manager must return exactly 1; any other result fails the row with
                    // the rsErr it set.
                    if (oFM.Copy(lifileId, sFile, ref rsErr, 0) != 1)
                    {
                        roDsCopyInfo.Tables[0].Rows[liRowCounter]["IS_COPIED"] = liFailed.ToString();
                        roDsCopyInfo.Tables[0].Rows[liRowCounter]["FAILURE_REASON"] = rsErr;
                        continue;
                    }

                    if (isCompositeDoc == 1)
                    {
                        try
                        {
                            // The downloaded zip at sFile is extracted into the full path of the
                            // extraction folder.
                            oTools.UnZipFolder(sFile,System.IO.Path.GetFullPath(lsDestinationPath),ref sErrMsg);
                        }
                        catch (Exception ex)
                        {
                            // A missing-assembly error gets a fixed prerequisite message; any
                            // other exception keeps its own text.
                            if (ex.Message.Contains("Could not load file or assembly"))
                                roDsCopyInfo.Tables[0].Rows[liRowCounter]["FAILURE_REASON"] = "Not able to perform the operation." +
                                       "\nTo perform this operation  \"J#\" is a prerequisite in the client machine. Please install and try again." +
                                        "\nNote: Visit www.microsoft.com for downloading it online.";
                            else
                                roDsCopyInfo.Tables[0].Rows[liRowCounter]["FAILURE_REASON"] =ex.Message;
                            roDsCopyInfo.Tables[0].Rows[liRowCounter]["IS_COPIED"] = liFailed.ToString();
                            continue;
                        }
                        // The zip is deleted only when extraction reported no error, so after a
                        // reported failure it stays on disk.
                        if (sErrMsg.Length == 0)
                        {
                            FileInfo fi = new FileInfo(sFile);
                            fi.Delete();
                        }

                    }

                    // The copy-out is logged before the cross-reference step, so it is logged even
                    // if that step then fails the row.
                    this.oTools.WriteLog(Shared.Enumerators.LogOperations.Copyout, Shared.Enumerators.Objects.Document, liDocId, Convert.ToInt32(roDsCopyInfo.Tables[0].Rows[liRowCounter]["REVISION_NO"].ToString()), Convert.ToInt32(roDsCopyInfo.Tables[0].Rows[liRowCounter]["VERSION_NO"].ToString()), "Bulk Copy", ref rsErr);

                    if (extlink == 2) // NucleusGWRetRet1
                    {
                        // When the link copy returned 2, the copied file's cross-reference paths
                        // are cleared; a result other than 1 fails the row, though the file stays
                        // written.
                        if (oUTools.ClearXrefPath(sFile, liDocId) != 1)
                        {
                            roDsCopyInfo.Tables[0].Rows[liRowCounter]["IS_COPIED"] = liFailed.ToString();
                            roDsCopyInfo.Tables[0].Rows[liRowCounter]["FAILURE_REASON"] = MsgManager.GetMessage("M_6083");
                            continue;
                        }
                    }
                }
                catch (Exception exp)
                {
                    // Any exception in the per-row steps fails only that row, and the loop goes
                    // on.
                    roDsCopyInfo.Tables[0].Rows[liRowCounter]["IS_COPIED"] = liFailed.ToString();
                    roDsCopyInfo.Tables[0].Rows[liRowCounter]["FAILURE_REASON"] = exp.Message;
                    try
                    {
                        // A failure while logging is swallowed so it cannot stop the remaining
                        // rows.
                        oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                    }
                    catch { }
                    continue;                
                }
                // Reached only when no step above took a continue.
                roDsCopyInfo.Tables[0].Rows[liRowCounter]["IS_COPIED"] = liCopied.ToString();
            }

            roDsCopyInfo.AcceptChanges();

            // Removes the temporary GENO_KEY column again, so the caller's table has its original
            // columns.
            if (oDtDocDetails.Columns.Contains("GENO_KEY")) oDtDocDetails.Columns.Remove("GENO_KEY");
            try
            {
                // The failure table is built when the loop meets a non-copied row, and rebuilt
                // from the full results at each such row.
                foreach (DataRow oRow in roDsCopyInfo.Tables[0].Rows)
                {
                    if (!oRow["IS_COPIED"].ToString().Equals("1"))
                    {
                        // Starts from a copy of all rows and deletes the copied ones, so
                        // ldsDataset ends up holding failed rows only.
                        ldsDataset = roDsCopyInfo.Copy();
                        foreach (DataRow oRowForDelete in ldsDataset.Tables[0].Rows)
                        {
                            if (oRowForDelete["IS_COPIED"].ToString().Equals("1"))
                            {
                                oRowForDelete.Delete();
                            }
                        }
                        ldsDataset.AcceptChanges();
                        // Internal columns are removed and the rest renamed for display. The key
                        // on IDOC_ID, REVISION_NO and VERSION_NO gives one row per document
                        // revision and version.
                        ldsDataset.Tables[0].Columns.Remove("IS_COPIED");
                        ldsDataset.Tables[0].Columns.Remove("TARGET_PATH");
                        ldsDataset.Tables[0].Columns.Remove("GENO_KEY");
                        ldsDataset.Tables[0].Columns.Remove("FILE_ID");
                        ldsDataset.Tables[0].Columns.Remove("FILE_COMPOSITION");
                        ldsDataset.Tables[0].Columns["DOC_NO"].ColumnName = "Document No.";
                        ldsDataset.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "Document Desc.";
                        ldsDataset.Tables[0].Columns["ORIGINAL_F_NAME"].ColumnName = "File Name";
                        ldsDataset.Tables[0].Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";
                        ldsDataset.Tables[0].Columns["FAILURE_REASON"].ColumnName = "Error Message";
                        ldsDataset.AcceptChanges();
                        ldsDataset.Tables[0].PrimaryKey = new DataColumn[] { ldsDataset.Tables[0].Columns["IDOC_ID"], ldsDataset.Tables[0].Columns["REVISION_NO"], ldsDataset.Tables[0].Columns["VERSION_NO"] };
                    }
                    // When no row copied at all, the user is asked whether to see the failures.
                    // Yes shows the grid and returns 1; No leaves the loop and goes on to the
                    // user's copy option.
                    if (roDsCopyInfo.Tables[0].Select("IS_COPIED = 1").Length == 0)
                    {
                        if (MessageBox.Show(MsgManager.GetMessage("M_612"), this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            Utilities.frmHelpGrid objHelp = new Utilities.frmHelpGrid(oTools.GetMessage(lsMsg,713034,false), ldsDataset, "IDOC_ID");
                            objHelp.ShowDialog();
                            liRetStat = 1;
                            return liRetStat;
                        }
                        break;
                    }
                }
                // Reads the current user's copy-out option; quotes in the login name are doubled.
                saFetchQry[0] = "*,Select M__COPY_OPT from USER_MSTR where LOGIN_NAME =  N'" + oTools.LoginName.Trim().Replace("'", "''") + " '";

                liRetStat = oTools.GetData(this.oTools.Native, saFetchQry, ref ldsUserMstrDataset, ref rsErr);
                // Any status other than 1 is returned as the method's result.
                if (liRetStat != 1)
                {
                    return liRetStat;
                }
                if (ldsUserMstrDataset != null && ldsUserMstrDataset.Tables.Count > 0 && ldsUserMstrDataset.Tables[0].Rows.Count > 0)
                {
                    // An empty option leaves liCreateOption at -1, which takes the default branch.
                    if (ldsUserMstrDataset.Tables[0].Rows[0]["M__COPY_OPT"].ToString() != "")
                        liCreateOption = Convert.ToInt32(ldsUserMstrDataset.Tables[0].Rows[0]["M__COPY_OPT"].ToString());

                    Utilities.DocumentTools oDTools = new Utilities.DocumentTools(ref oTools);
                    Utilities.frmCopyComplete olForm;
                    switch (liCreateOption)
                    {
                        // Options 0 and default show the completion form with the count, the
                        // failure table and the last row's target path.
                        case 0:
                            olForm = new Utilities.frmCopyComplete(ref oTools, liCopyCount, ldsDataset, sFile);
                            olForm.ShowDialog();
                            break;
                        case 1:
                            // Option 1 shows the copy details straight away.
                            oDTools.CopyDetails(sFile, ldsDataset);
                            break;
                        // Option 2 offers the failure details when there are any, then opens the
                        // folder of the last target path.
                        case 2:
                            if (ldsDataset != null && ldsDataset.Tables.Count > 0 && ldsDataset.Tables[0].Rows.Count > 0)
                            {
                                lsMsg = "Some of selected documents cannot be copied.  Do you want to see the details?";
                                if (MessageBox.Show(oTools.GetMessage(lsMsg, 713023, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                    oDTools.CopyDetails(sFile, ldsDataset);
                            }
                            oDTools.OpenFolder(sFile);
                            break;
                        // Option 3 offers the failure details only, and opens nothing afterwards.
                        case 3:
                            if (ldsDataset != null && ldsDataset.Tables.Count > 0 && ldsDataset.Tables[0].Rows.Count > 0)
                            {
                                lsMsg = "Some of selected documents cannot be copied.  Do you want to see the details?";
                                if (MessageBox.Show(oTools.GetMessage(lsMsg, 713023, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                    oDTools.CopyDetails(sFile, ldsDataset);
                            }
                            break;
                        default:
                            olForm = new Utilities.frmCopyComplete(ref oTools, liCopyCount, ldsDataset, sFile);
                            olForm.ShowDialog();
                            break;
                    }
                }
            }

            catch (Exception exp)
            {
                // Errors in the summary phase are only logged, and the method still returns 1.
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch { }
            }
            return 1;
        }

        catch (Exception exp)
        {
            // Setup errors are passed to the caller through rsErr with a return of -1.
            rsErr = exp.Message;
            try
            {
                oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
            }
            catch { }
            return -1;
        }
    }

    #endregion
}
}
