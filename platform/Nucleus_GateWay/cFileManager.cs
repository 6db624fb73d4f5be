using System;
using System.Data;
using System.IO;
using Shared;

namespace Nucleus_GateWay
{
    // Moves files between this machine and the vault; the vault itself is FileManager.FileManager's.
    public class cFileManager : GwBase
    {
        public cFileManager(ref Tools roTools) : base(roTools, "cFileManager") { }

        // Copies sSourcePath into the vault: rsFileUrl gets its vault name (FILE_INDEX.VAULT_PATH), riEncrypted 0 (stored as it is).
        public int UploadFile(string sSourcePath, ref string rsFileUrl, ref int riEncrypted, ref string rsErr, int iGenoKey, object oProgress = null)
        {
            try
            {
                if (!File.Exists(sSourcePath))
                {
                    rsErr = "The file " + sSourcePath + " does not exist.";
                    return -1;
                }
                rsFileUrl = FileManager.FileManager.Store(oTools, sSourcePath);
                riEncrypted = 0;
                return 1;
            }
            catch (Exception ex) { return (int)Fail(ex, "UploadFile", ref rsErr); }
        }

        // UploadFile for the bulk paths, which fetch the transfer details and a temp folder first.
        public int BulkUploadFile(string sSourcePath, ref string rsFileUrl, ref int riEncrypted, ref DataSet roDsTransfer, ref string rsTempPath, ref string rsErr, int iDocId, object oProgress = null)
        {
            return UploadFile(sSourcePath, ref rsFileUrl, ref riEncrypted, ref rsErr, iDocId, oProgress);
        }

        // Copies the vault file sFileUrl (without one, that of FILE_INDEX row iFileId) to sTargetPath: 1, or -1 with the message when the vault has no such file.
        public int DownloadFile(string sFileUrl, string sTargetPath, ref string rsErr, int iFileId, object oProgress = null)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(sFileUrl) && iFileId > 0) return new FileManager.FileManager(ref oTools).Copy(iFileId, sTargetPath, ref rsErr);
                return FileManager.FileManager.Fetch(oTools, sFileUrl, sTargetPath, ref rsErr);
            }
            catch (Exception ex) { return (int)Fail(ex, "DownloadFile", ref rsErr); }
        }

        // The transfer details: the vault folder of this server (one row, table TRANSFER_DETAILS).
        public int GetDetailsForFileTransfer(int iOperation, int iServerId, int iObjectId, int iFileId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                roDs = new DataSet();
                DataTable oDt = roDs.Tables.Add("TRANSFER_DETAILS");
                oDt.Columns.Add("SERVER_ID", typeof(int));
                oDt.Columns.Add("OPERATION", typeof(int));
                oDt.Columns.Add("VAULT_PATH", typeof(string));
                oDt.Rows.Add(iServerId, iOperation, oTools.VaultPath);
                return 1;
            }
            catch (Exception ex) { return (int)Fail(ex, "GetDetailsForFileTransfer", ref rsErr); }
        }

        // A new empty folder under the temp folder for files on their way to the vault.
        public string GetTempFilePath(ref string rsErr)
        {
            try
            {
                string sPath = Path.Combine(Path.GetTempPath(), "upload", Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(sPath);
                return sPath;
            }
            catch (Exception ex) { Fail(ex, "GetTempFilePath", ref rsErr); return string.Empty; }
        }
    }
}
