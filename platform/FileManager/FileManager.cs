using System;
using System.Data;
using System.IO;
using Nucleus_GateWay;
using Shared;

namespace FileManager
{
    // The file vault: files are kept under oTools.VaultPath by the name FILE_INDEX.VAULT_PATH holds.
    public class FileManager
    {
        private Tools oTools;
        private GwData oData;

        public FileManager(ref Tools roTools)
        {
            oTools = roTools;
            oData = new GwData(roTools);
        }

        // Full path of a vault name (VAULT_PATH): relative names lie under the vault folder.
        internal static string FullPath(Tools oTools, string sVaultName)
        {
            return Path.Combine(oTools.VaultPath ?? "", sVaultName.Trim().TrimStart('\\', '/'));
        }

        // Copies sSourcePath into the vault under a new name; returns that name (the file's URL).
        internal static string Store(Tools oTools, string sSourcePath)
        {
            string sName = Guid.NewGuid().ToString("N") + Path.GetExtension(sSourcePath);
            Directory.CreateDirectory(oTools.VaultPath);
            CopyWithFields(sSourcePath, FullPath(oTools, sName));
            return sName;
        }

        // A file goes with its fields (title block, signature), which the applications keep beside it in "<file>.fields".
        private static void CopyWithFields(string sFrom, string sTo)
        {
            File.Copy(sFrom, sTo, true);
            // the stand-ins keep a file's fields (CAD, Office) and a PDF's annotations beside it
            foreach (string sSide in new[] { ".fields", ".xfdf" })
                if (File.Exists(sFrom + sSide)) File.Copy(sFrom + sSide, sTo + sSide, true);
                else if (File.Exists(sTo + sSide)) File.Delete(sTo + sSide);
        }

        // Copies the vault file sFileUrl to sTargetPath: 1, or -1 with the message when the vault has no such file.
        internal static int Fetch(Tools oTools, string sFileUrl, string sTargetPath, ref string rsErr)
        {
            string sVaultFile = string.IsNullOrEmpty(sFileUrl) ? "" : FullPath(oTools, sFileUrl);
            if (sVaultFile.Length == 0 || !File.Exists(sVaultFile))
            {
                rsErr = "The file " + sFileUrl + " is not in the vault.";
                return -1;
            }
            string sFolder = Path.GetDirectoryName(sTargetPath);
            if (!string.IsNullOrEmpty(sFolder)) Directory.CreateDirectory(sFolder);
            if (File.Exists(sTargetPath)) File.SetAttributes(sTargetPath, FileAttributes.Normal);
            CopyWithFields(sVaultFile, sTargetPath);
            return 1;
        }

        private DataRow FileRow(int iFileId)
        {
            DataTable oDt = oData.Table("SELECT * FROM FILE_INDEX WHERE FILE_ID = @p0", iFileId);
            return oDt.Rows.Count > 0 ? oDt.Rows[0] : null;
        }

        internal string VaultName(int iFileId, ref string rsErr)
        {
            DataRow oDr = FileRow(iFileId);
            if (oDr == null)
            {
                rsErr = "The file " + iFileId + " is not in the vault.";
                return null;
            }
            string sName = GwData.Text(oDr, "VAULT_PATH");
            return sName.Length > 0 ? sName : iFileId + Path.GetExtension(GwData.Text(oDr, "ORIGINAL_F_NAME"));
        }

        public int Copy(int iFileId, string sTargetPath, ref string rsErr, int? iApplicationType = null)
        {
            try
            {
                string sName = VaultName(iFileId, ref rsErr);
                if (sName == null) return -1;
                return Fetch(oTools, sName, sTargetPath, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "FileManager", " FileManager");
                return -1;
            }
        }

        // Puts sSourcePath in place of the vault file of iFileId.
        public int Overwrite(int iFileId, string sSourcePath, ref string rsErr)
        {
            try
            {
                string sName = VaultName(iFileId, ref rsErr);
                if (sName == null) return -1;
                Directory.CreateDirectory(oTools.VaultPath);
                CopyWithFields(sSourcePath, FullPath(oTools, sName));
                oData.Exec("UPDATE FILE_INDEX SET VAULT_PATH = @p0, SOURCE_LOCATION = @p1 WHERE FILE_ID = @p2", sName, sSourcePath, iFileId);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "FileManager", " FileManager");
                return -1;
            }
        }

        public int OverwriteCorrespondence(int iFileId, string sSourcePath, ref string rsErr)
        {
            return Overwrite(iFileId, sSourcePath, ref rsErr);
        }

        // Stores sSourcePath in the vault and records it in FILE_INDEX (a new row when iFileId is not set).
        public int Save(ref int iFileId, string sSourcePath, ref string rsErr, bool bEncrypt, NucleusEnumerators.Document.DocumentType eDocType)
        {
            try
            {
                string sName = Store(oTools, sSourcePath);
                cDocument oDocument = new cDocument(ref oTools);
                if (oDocument.ManageFile(ref iFileId, Path.GetFileName(sSourcePath), sName, sSourcePath, (int)new FileInfo(sSourcePath).Length, ref rsErr,
                    Path.GetFileName(sSourcePath), eDocType, bEncrypt ? 1 : 0) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                    return -1;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "FileManager", " FileManager");
                return -1;
            }
        }

        // Removes the file from the vault and its FILE_INDEX row.
        public int Delete(int iFileId, ref string rsErr)
        {
            try
            {
                string sName = VaultName(iFileId, ref rsErr);
                if (sName == null) return -1;
                string sFile = FullPath(oTools, sName);
                foreach (string sSide in new[] { "", ".fields", ".xfdf" }) if (File.Exists(sFile + sSide)) File.Delete(sFile + sSide);
                oData.Exec("DELETE FROM FILE_INDEX WHERE FILE_ID = @p0", iFileId);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "FileManager", " FileManager");
                return -1;
            }
        }

        // The viewer for the document: the viewer window (AutoVue.frmJview) for every file, by the name each view mode's callers test
        // (LATEST: AUTOVUE, read-only markup view: Nucleus_Viewer_DocuVision, the others: AutoVue); a compare goes to the built-in comparison (Default).
        public int GetViewer(int iDocId, int iRevNo, int iVerNo, Enumerators.ControlSettings.ViewMode eMode, ref Enumerators.ControlSettings.ViewerSettings reViewer, ref string rsErr)
        {
            switch (eMode)
            {
                case Enumerators.ControlSettings.ViewMode.Compare: reViewer = Enumerators.ControlSettings.ViewerSettings.Default; break;
                case Enumerators.ControlSettings.ViewMode.LATEST: reViewer = Enumerators.ControlSettings.ViewerSettings.AUTOVUE; break;
                case Enumerators.ControlSettings.ViewMode.Nucleus_ViewMode_ReadOnly: reViewer = Enumerators.ControlSettings.ViewerSettings.Nucleus_Viewer_DocuVision; break;
                default: reViewer = Enumerators.ControlSettings.ViewerSettings.AutoVue; break;
            }
            return 1;
        }

        // The viewer as its number (0: none).
        public int GetViewer(int iDocId, int iRevNo, int iVerNo, ref int riViewer, ref string rsErr)
        {
            Enumerators.ControlSettings.ViewerSettings eViewer = Enumerators.ControlSettings.ViewerSettings.None;
            int iRet = GetViewer(iDocId, iRevNo, iVerNo, Enumerators.ControlSettings.ViewMode.View, ref eViewer, ref rsErr);
            if (iRet == 1) riViewer = (int)eViewer;
            return iRet;
        }

        // The vault rows (FILE_ID, ORIGINAL_F_NAME, VAULT_PATH, SERVER_ID) of the files of oDsFiles.Tables[0]; this server holds them all.
        public int GetFileAvilableServer(DataSet oDsFiles, ref DataSet roDsDetails, ref int riServerId, ref string rsErr)
        {
            try
            {
                roDsDetails = new DataSet();
                DataTable oDt = null;
                foreach (DataRow oDr in oDsFiles.Tables[0].Rows)
                {
                    DataTable oDtFile = oData.Table("SELECT FILE_ID, ORIGINAL_F_NAME, VAULT_PATH, SERVER_ID FROM FILE_INDEX WHERE FILE_ID = @p0", GwData.Int(oDr, "FILE_ID"));
                    if (oDt == null) oDt = oDtFile.Clone();
                    foreach (DataRow oFound in oDtFile.Rows) oDt.ImportRow(oFound);
                }
                if (oDt != null) roDsDetails.Tables.Add(oDt);
                riServerId = oTools.ServerID;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "FileManager", " FileManager");
                return -1;
            }
        }

        // IS_ENCRYPTED of the file (1 protected, 0 not).
        public int IsFileSecure(int iFileId)
        {
            DataRow oDr = FileRow(iFileId);
            return oDr == null ? 0 : GwData.Int(oDr, "IS_ENCRYPTED");
        }

        public void RemoveAutoAttachSpecter(int iFileId)
        {
            oData.Exec("UPDATE FILE_INDEX SET IS_ENCRYPTED = 0 WHERE FILE_ID = @p0", iFileId);
        }

        // Replication copies a file kept on another server into the vault of server iServerId (-1: the logged-on server) and records it in FILE_REPLICA.
        public int CheckAndRaiseReplicationRequest(int iObjectId, int iFileId, bool bQueue, bool bWait, string sLinkFile, int iServerId, ref string rsErr)
        {
            return RaiseReplicationRequest(iFileId, iServerId, bQueue, bWait, sLinkFile, 0, ref rsErr);
        }

        public int RaiseReplicationRequest(int iFileId, int iServerId, bool bQueue, bool bWait, string sFileUrl, int iPriority, ref string rsErr)
        {
            return oTools.RaiseReplicationRequest(iFileId, iServerId < 0 ? oTools.LogOnServerID : iServerId, sFileUrl, bQueue, ref rsErr);
        }

        // The file's replicas are to be copied again (FILE_REPLICA.STATUS 0).
        public int MakeReplicationObsolete(int iFileId, ref string rsErr)
        {
            try
            {
                oData.Exec("UPDATE FILE_REPLICA SET STATUS = 0 WHERE FILE_ID = @p0", iFileId);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "FileManager", " FileManager");
                return -1;
            }
        }
    }
}
