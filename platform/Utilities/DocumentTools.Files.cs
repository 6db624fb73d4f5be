using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    // Files: between the vault and the client, opening, comparing, the linked (external) files.
    public partial class DocumentTools
    {
        /// <summary>Opens the file with the program the system associates with it.</summary>
        public void OpenFile(string sPath, ref string rsErr)
        {
            try
            {
                Process.Start(new ProcessStartInfo(sPath) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "OpenFile");
            }
        }

        /// <summary>Opens the folder of the path (or the folder itself) in the file browser.</summary>
        public void OpenFolder(string sPath)
        {
            try
            {
                string sFolder = Directory.Exists(sPath) ? sPath : Path.GetDirectoryName(sPath);
                Process.Start(new ProcessStartInfo(sFolder) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                LogError(ex, "OpenFolder");
            }
        }

        /// <summary>Creates the folder when missing; rsPath is the folder.</summary>
        public int CheckFolderandCreateFolder(string sFolder, ref string rsPath)
        {
            try
            {
                Directory.CreateDirectory(sFolder);
                rsPath = sFolder;
                return 1;
            }
            catch (Exception ex)
            {
                LogError(ex, "CheckFolderandCreateFolder");
                return -1;
            }
        }

        /// <summary>Copies the vault file to rsPath (a folder gets the original name); rsPath is the file copied.</summary>
        public int Copy_File(int iFileId, ref string rsPath, ref string rsErr)
        {
            try
            {
                string sName = Convert.ToString(UtilData.Scalar(oTools, "SELECT ORIGINAL_F_NAME FROM FILE_INDEX WHERE FILE_ID = @f", "f", iFileId));
                if (string.IsNullOrEmpty(rsPath))
                    rsPath = Path.Combine(Path.GetTempPath(), sName);
                else if (Directory.Exists(rsPath))
                    rsPath = Path.Combine(rsPath, sName);
                return new FileManager.FileManager(ref oTools).Copy(iFileId, rsPath, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Copy_File");
                return -1;
            }
        }

        /// <summary>Puts a file into the vault as a new FILE_INDEX row; riFileId is its id.</summary>
        public int Add_File(ref int riFileId, string sPath, ref string rsErr, NucleusEnumerators.Document.DocumentType eType)
        {
            try
            {
                if (!File.Exists(sPath))
                {
                    rsErr = "The file " + sPath + " does not exist.";
                    return -1;
                }
                riFileId = 0;
                return new FileManager.FileManager(ref oTools).Save(ref riFileId, sPath, ref rsErr, false, eType);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Add_File");
                return -1;
            }
        }

        /// <summary>Replaces the vault file of the row with the file at sPath.</summary>
        public int Replace_File(int iFileId, string sPath, ref string rsErr)
        {
            try
            {
                if (new FileManager.FileManager(ref oTools).Overwrite(iFileId, sPath, ref rsErr) < 1) return -1;
                UtilData.Execute(oTools, "UPDATE FILE_INDEX SET ORIGINAL_F_NAME = @n, SOURCE_LOCATION = @s WHERE FILE_ID = @f",
                    "n", Path.GetFileName(sPath), "s", sPath, "f", iFileId);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Replace_File");
                return -1;
            }
        }

        /// <summary>Removes the file from the vault and its FILE_INDEX row.</summary>
        public int Remove_File(int iFileId, ref string rsErr)
        {
            try
            {
                return new FileManager.FileManager(ref oTools).Delete(iFileId, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Remove_File");
                return -1;
            }
        }

        /// <summary>Copies a file of a deleted document (still in the vault) to rsPath.</summary>
        public int CopyRecycleBinFile(int iFileId, ref string rsPath, ref string rsErr)
        {
            return Copy_File(iFileId, ref rsPath, ref rsErr);
        }

        /// <summary>Whether a removed file is deleted for good, which its callers' confirmations name: Remove_File deletes it from the vault.</summary>
        public bool DeleteFilePermanent()
        {
            return true;
        }

        /// <summary>A file saved with a wrong extension (a zip of a composed file) gets ".zip".</summary>
        public void ChangeExtension_ExistingFile(string sPath, ref string rsErr)
        {
            try
            {
                if (!File.Exists(sPath) || Path.GetExtension(sPath).Equals(".zip", StringComparison.OrdinalIgnoreCase)) return;
                string sNew = Path.ChangeExtension(sPath, ".zip");
                if (File.Exists(sNew)) File.Delete(sNew);
                File.Move(sPath, sNew);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "ChangeExtension_ExistingFile");
            }
        }

        /// <summary>Compares the files byte by byte and tells the user whether they are identical: 1 once compared, -1 on an error.</summary>
        public int CompareFiles(string sPath1, string sPath2, ref string rsErr)
        {
            try
            {
                byte[] ab1 = File.ReadAllBytes(sPath1), ab2 = File.ReadAllBytes(sPath2);
                bool bSame = ab1.SequenceEqual(ab2);
                MessageBox.Show(bSame ? "The files are identical." : "The files differ.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "CompareFiles");
                return -1;
            }
        }

        /// <summary>Compares the files of the two documents (or revisions) in oDs.Tables[0]: FILE_ID, or the file of IDOC_ID's INT_REV_NO and VERSION_NO.</summary>
        public int CompareDocument(DataSet oDs, bool bShowMessage, bool bIsRevision, ref string rsErr)
        {
            try
            {
                if (oDs.Tables[0].Rows.Count < 2)
                {
                    rsErr = "Select two documents to compare.";
                    return -1;
                }
                string sPath1 = string.Empty, sPath2 = string.Empty;
                if (Copy_File(FileOfRow(oDs.Tables[0].Rows[0]), ref sPath1, ref rsErr) < 1) return -1;
                sPath2 = Path.Combine(Path.GetTempPath(), "2_" + Path.GetFileName(sPath1));
                if (Copy_File(FileOfRow(oDs.Tables[0].Rows[1]), ref sPath2, ref rsErr) < 1) return -1;
                return CompareFiles(sPath1, sPath2, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "CompareDocument");
                return -1;
            }
        }

        // The FILE_ID of the row, or the file of its document's version (DOC_INFO_VER) or revision (DOC_INFO_REV).
        private int FileOfRow(DataRow oDr)
        {
            if (oDr.Table.Columns.Contains("FILE_ID")) return UtilData.ToInt(oDr["FILE_ID"]);
            return UtilData.ToInt(UtilData.Scalar(oTools, "SELECT FILE_ID FROM (SELECT FILE_ID, 0 AS K FROM DOC_INFO_VER WHERE IDOC_ID = @d AND INT_REV_NO = @r AND VERSION_NO = @v" +
                " UNION ALL SELECT FILE_ID, 1 FROM DOC_INFO_REV WHERE IDOC_ID = @d AND INT_REV_NO = @r) F ORDER BY K LIMIT 1",
                "d", UtilData.ToInt(oDr["IDOC_ID"]), "r", UtilData.ToInt(oDr["INT_REV_NO"]), "v", UtilData.ToInt(oDr["VERSION_NO"])));
        }

        /// <summary>Asks whether existing files may be overwritten (unless Folder_Cout_Value says the folder is the check-out folder). 1 = yes.</summary>
        public int PromptOnOverWrite()
        {
            if (Folder_Cout_Value) return 1;
            return MessageBox.Show("Files with the same name exist in the target folder. Do you want to overwrite them?", oTools.ApplicationName,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes ? 1 : 0;
        }

        /// <summary>Sets TARGET_LOCATION of each row: the original file name under sTarget.</summary>
        public int SetTargetPathTocopy(ref DataTable roDt, string sTarget, ref string rsErr)
        {
            try
            {
                if (!roDt.Columns.Contains("TARGET_LOCATION")) roDt.Columns.Add("TARGET_LOCATION");
                foreach (DataRow oDr in roDt.Rows)
                    oDr["TARGET_LOCATION"] = Path.Combine(sTarget, Convert.ToString(oDr["ORIGINAL_F_NAME"]));
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "SetTargetPathTocopy");
                return -1;
            }
        }

        /// <summary>Copies the vault file of each row (FILE_ID) to its TARGET_LOCATION. 1 all, 0 some failed (STATUS/REASON), -1 error.</summary>
        public int DownloadFile(DataTable oDt, ref string rsErr)
        {
            try
            {
                if (!oDt.Columns.Contains("STATUS")) oDt.Columns.Add("STATUS");
                if (!oDt.Columns.Contains("REASON")) oDt.Columns.Add("REASON");
                int iFailed = 0;
                foreach (DataRow oDr in oDt.Rows)
                {
                    string sTarget = Convert.ToString(oDr["TARGET_LOCATION"]);
                    string sErr = string.Empty;
                    if (Copy_File(UtilData.ToInt(oDr["FILE_ID"]), ref sTarget, ref sErr) == 1)
                        oDr["STATUS"] = 1;
                    else
                    {
                        oDr["STATUS"] = 0;
                        oDr["REASON"] = sErr;
                        iFailed++;
                    }
                }
                return iFailed == 0 ? 1 : 0;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "DownloadFile");
                return -1;
            }
        }

        /// <summary>The linked (external) documents of the revision: Tables[0] their files, roDsFiles all their files, roDsUnPublished those not published.</summary>
        public int Get_Published_ExternalLinks(int iDocId, int iRevNo, int iVersionNo, ref DataSet roDsLinks, ref DataSet roDsFiles, ref DataSet roDsUnPublished, ref string rsErr)
        {
            try
            {
                DataTable oDt = UtilData.Query(oTools,
                    "SELECT D.IDOC_ID, D.DOC_NO, D.INT_REV_NO, D.FILE_ID, F.ORIGINAL_F_NAME, COALESCE(D.IS_PUBLISHED, 0) AS IS_PUBLISHED, L.LINK_FILE_LOCATION " +
                    "FROM DOC_INFO_LINKS L JOIN DOC_INFO D ON D.IDOC_ID = L.X_IDOC_ID LEFT JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID " +
                    "WHERE L.IDOC_ID = @id AND (L.INT_REV_NO = @rev OR @rev < 0)", "id", iDocId, "rev", iRevNo);
                roDsLinks = new DataSet();
                roDsLinks.Tables.Add(oDt);
                roDsFiles = new DataSet();
                roDsFiles.Tables.Add(oDt.Copy());
                roDsUnPublished = new DataSet();
                DataTable oDtUnPub = oDt.Clone();
                foreach (DataRow oDr in oDt.Select("IS_PUBLISHED = 0")) oDtUnPub.ImportRow(oDr);
                roDsUnPublished.Tables.Add(oDtUnPub);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "Get_Published_ExternalLinks");
                return -1;
            }
        }

        /// <summary>Copies the linked files (TARGET_LOCATION) and, for a check-out, marks them checked out to the user.</summary>
        public int CopyExternalLinkes(int iDocId, int iRevNo, ref DataTable roDtDocuments, ref DataSet roDsFiles, ref string rsTargetPath, bool bForCheckOut, ref string rsErr)
        {
            int iRet = DownloadFile(roDtDocuments, ref rsErr);
            if (iRet == 1 && bForCheckOut)
            {
                foreach (DataRow oDr in roDtDocuments.Rows)
                    UtilData.Execute(oTools, "UPDATE FILE_INDEX SET COUT_BY = @by, COUT_PATH = @p, COUT_ON = now(), COUT_MCID = @mc, IS_CHECKEDOUT = 1 WHERE FILE_ID = @f AND COALESCE(COUT_BY, '') = ''",
                        "by", oTools.LoginName, "p", Convert.ToString(oDr["TARGET_LOCATION"]), "mc", Environment.MachineName, "f", UtilData.ToInt(oDr["FILE_ID"]));
            }
            return iRet;
        }

        public int CopyExternalLinkes_ForDownload(int iDocId, int iRevNo, ref DataTable roDtDocuments, ref DataSet roDsFiles, ref string rsTargetPath, bool bForCheckOut, ref DataSet roDsDownload, ref string rsErr)
        {
            int iRet = CopyExternalLinkes(iDocId, iRevNo, ref roDtDocuments, ref roDsFiles, ref rsTargetPath, bForCheckOut, ref rsErr);
            roDsDownload = new DataSet();
            roDsDownload.Tables.Add(roDtDocuments.Copy());
            return iRet;
        }

        /// <summary>The linked files whose stored paths are to be cleared (RESET_XREF_PATH = 1); 1 when there are any.</summary>
        public int GetListofXrefsToClearPath(DataTable oDt, ref string rsErr)
        {
            try
            {
                foreach (DataRow oDr in oDt.Rows)
                {
                    object oReset = UtilData.Scalar(oTools, "SELECT RESET_XREF_PATH FROM DOC_INFO_LINKS WHERE X_IDOC_ID = @id AND RESET_XREF_PATH = 1", "id", UtilData.ToInt(oDr["IDOC_ID"]));
                    if (oReset != null) return 1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "GetListofXrefsToClearPath");
                return -1;
            }
        }

        /// <summary>Clearing the stored reference paths inside a drawing needs its CAD program; without one the file is left as it is (1).</summary>
        public int ClearXrefPath(string sPath, int iDocId)
        {
            return File.Exists(sPath) || Directory.Exists(sPath) ? 1 : 0;
        }

        /// <summary>Shows the rows that could not be copied.</summary>
        public void CopyDetails(string sPath, DataSet oDs)
        {
            if (oDs == null || oDs.Tables.Count == 0) return;
            using (frmHelpGrid oFrm = new frmHelpGrid("The following documents could not be copied to " + sPath, oDs, "IDOC_ID"))
                oFrm.ShowDialog();
        }

        /// <summary>Returns 1; rsErr names the documents of oDs.Tables[0] (IDOC_ID) that are obsolete, for the caller to warn about (-1 on error).</summary>
        public int CheckObsoleteDocuments(DataSet oDs, ref string rsErr)
        {
            try
            {
                System.Collections.Generic.List<string> lstObsolete = new System.Collections.Generic.List<string>();
                foreach (DataRow oDr in oDs.Tables[0].Rows)
                {
                    object oDocNo = UtilData.Scalar(oTools, "SELECT DOC_NO FROM DOC_INFO WHERE IDOC_ID = @id AND OBSOLETE_ON IS NOT NULL", "id", UtilData.ToInt(oDr["IDOC_ID"]));
                    if (oDocNo != null) lstObsolete.Add(Convert.ToString(oDocNo));
                }
                rsErr = lstObsolete.Count == 0 ? string.Empty : "The following documents are obsolete: " + string.Join(", ", lstObsolete);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                LogError(ex, "CheckObsoleteDocuments");
                return -1;
            }
        }

        /// <summary>The file type of the document's file: riFileTypeId (FILE_TYPE_MASTER), the extension, the name and riFileId.</summary>
        public void GetFileType(int iDocId, ref int riFileTypeId, ref string rsExt, ref string rsName, ref int riFileId)
        {
            try
            {
                DataRow oDr = DocumentRow(iDocId);
                if (oDr == null) return;
                rsName = Convert.ToString(oDr["ORIGINAL_F_NAME"]);
                rsExt = Path.GetExtension(rsName);
                riFileId = UtilData.ToInt(oDr["FILE_ID"]);
                riFileTypeId = UtilData.ToInt(UtilData.Scalar(oTools, "SELECT FILE_TYPE_ID FROM FILE_TYPE_MASTER WHERE FILE_TYPE = @t", "t", rsExt));
            }
            catch (Exception ex)
            {
                LogError(ex, "GetFileType");
            }
        }
    }
}
