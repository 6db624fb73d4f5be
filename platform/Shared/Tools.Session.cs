/*
 * Loads the session's settings after the login and carries out the database work the other parts
 * of Tools call on: recent items, obsolete and transmittal checks, custom property values, and
 * file size, transport and replication checks. The size limits stay 0 until LoadSession sets them,
 * and every query reads ConnectionString and ServerID from the shared Tools state. Most statements
 * go through Scalar and Execute, which open a fresh connection for each statement, so consecutive
 * calls never form one transaction; only SaveCustomChar groups its statements in one. Public
 * methods return 1 on success and -1 on failure, with the message in a ref string and the
 * exception passed to ErrorLog.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Npgsql;

namespace Shared
{
    // The session's settings after the login, recent items, custom values and the checks on files of Tools.
    public partial class Tools
    {
        /// <summary>Largest file (bytes) that may be added; 0 for no limit (setting MaxFileSizeMB).</summary>
        public long lMaxFileSize { get; set; }
        /// <summary>Largest folder that may be zipped into one file (bytes); 0 for no limit (setting MaxZipSizeMB).</summary>
        public long lMaxZipSize { get; set; }

        /// <summary>After the login: the flags of the settings (appSettings) and of CONFIG_DOC, and whether the user is an administrator.</summary>
        public int LoadSession(ref string sErrMsg)
        {
            try
            {
                // Each appSettings flag goes through Flag, so a missing or unrecognised value
                // turns the feature off (0); ShowProjIndependentDocs is the one exception.
                NameValueCollection oSettings = ConfigurationManager.AppSettings;
                ProjectSecurity = (Flag(oSettings["ProjectSecurity"])) ? 1 : 0;
                IntegratePart = (Flag(oSettings["IntegratePart"])) ? 1 : 0;
                IntegrateBOM = (Flag(oSettings["IntegrateBOM"])) ? 1 : 0;
                IntegrateWrenchDrive = (Flag(oSettings["IntegrateDrive"])) ? 1 : 0;
                IntegratePDFViewer = (Flag(oSettings["IntegratePDFViewer"])) ? 1 : 0;
                IntegrateFactoryOrder = (Flag(oSettings["IntegrateFactoryOrder"])) ? 1 : 0;
                IntegrateCertification = (Flag(oSettings["IntegrateCertification"])) ? 1 : 0;
                // A setting that is absent (null) means on (1), while a setting that is present
                // but empty or "0" gives 0.
                ShowProjIndependentDocs = (oSettings["ShowProjIndependentDocs"] == null || Flag(oSettings["ShowProjIndependentDocs"])) ? 1 : 0;
                ShowFileUploadPrgressBar = Flag(oSettings["ShowFileUploadProgressBar"]);
                // Megabytes become bytes in long arithmetic, e.g. MaxFileSizeMB 50 gives 50 × 1024
                // × 1024 = 52,428,800; the L suffix keeps settings of 2048 MB and above from
                // overflowing int.
                lMaxFileSize = ConvertToInt(oSettings["MaxFileSizeMB"]) * 1024L * 1024L;
                lMaxZipSize = ConvertToInt(oSettings["MaxZipSizeMB"]) * 1024L * 1024L;
                // The date formats keep their culture defaults unless the setting has text.
                if (!string.IsNullOrEmpty(oSettings["DateTimeFormat"])) sLocalDateTimeFormat = oSettings["DateTimeFormat"];
                if (!string.IsNullOrEmpty(oSettings["DateFormat"])) sLocalDateFormat = oSettings["DateFormat"];
                string sErr = "";
                // this cannot be passed by ref, so a local variable holding the same reference is
                // handed to WSecurity.Tools.
                Tools oMe = this;
                // Only a result of exactly 1 marks the user as administrator; sErr is not looked
                // at.
                bAdminGroupUser = new WSecurity.Tools(ref oMe).GetAdminAccess(LoginName, ref sErr) == 1;

                using (var oConn = new NpgsqlConnection(ConnectionString))
                {
                    oConn.Open();
                    // Only the first row of CONFIG_DOC is read; when the table is empty,
                    // ShowUploadManager and DocumentPublishing keep the values they already had.
                    using (var oCmd = new NpgsqlCommand("SELECT * FROM CONFIG_DOC LIMIT 1", oConn))
                    using (var oRdr = oCmd.ExecuteReader())
                        if (oRdr.Read())
                        {
                            ShowUploadManager = (Flag(Column(oRdr, "SHOW_UPLOAD_MANAGER"))) ? 1 : 0;
                            DocumentPublishing = (Flag(Column(oRdr, "ENABLE_PUBLISHING"))) ? 1 : 0;
                        }
                }
                return 1;
            }
            catch (Exception ex)
            {
                // Fields assigned before the failure keep their new values and the rest keep their
                // old ones, so the session can be partly loaded.
                sErrMsg = ex.Message;
                ErrorLog(ex.ToString(), ex.Message, "LoadSession", "Tools", "Shared");
                return -1;
            }
        }

        /// <summary>
        /// Finds the column by name without regard to case and returns its text, or null when the
        /// column is absent or NULL, which Flag then reads as off.
        /// </summary>
        private static string Column(IDataRecord oRec, string sName)
        {
            for (int i = 0; i < oRec.FieldCount; i++)
                if (string.Equals(oRec.GetName(i), sName, StringComparison.OrdinalIgnoreCase)) return oRec.IsDBNull(i) ? null : oRec.GetValue(i).ToString();
            return null;
        }

        /// <summary>
        /// True only for "1", "true" or "Y" after trimming, in any case; null, "", "yes" and "0"
        /// are all false.
        /// </summary>
        private static bool Flag(string sValue)
        {
            sValue = (sValue ?? "").Trim();
            return sValue == "1" || sValue.Equals("true", StringComparison.OrdinalIgnoreCase) || sValue.Equals("Y", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Runs one query on its own connection and returns the first column of the first row;
        /// ADO.NET gives null when there is no row and DBNull.Value when the column is NULL, and
        /// callers test both.
        /// </summary>
        private object Scalar(string sSql, params object[] aoArgs)
        {
            using (var oConn = new NpgsqlConnection(ConnectionString))
            using (var oCmd = new NpgsqlCommand(sSql, oConn))
            {
                // aoArgs holds name/value pairs, e.g. ("id", 7, "type", 2) adds @id = 7 and @type
                // = 2; a trailing unpaired element is skipped by the i + 1 bound, and a null value
                // is sent as DBNull.
                for (int i = 0; i + 1 < aoArgs.Length; i += 2) oCmd.Parameters.AddWithValue((string)aoArgs[i], aoArgs[i + 1] ?? DBNull.Value);
                oConn.Open();
                return oCmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Pairs its parameters the same way as Scalar and returns the affected row count, which
        /// RaiseReplicationRequest uses to choose between update and insert.
        /// </summary>
        private int Execute(string sSql, params object[] aoArgs)
        {
            using (var oConn = new NpgsqlConnection(ConnectionString))
            using (var oCmd = new NpgsqlCommand(sSql, oConn))
            {
                for (int i = 0; i + 1 < aoArgs.Length; i += 2) oCmd.Parameters.AddWithValue((string)aoArgs[i], aoArgs[i + 1] ?? DBNull.Value);
                oConn.Open();
                return oCmd.ExecuteNonQuery();
            }
        }

        #region Recent items
        /// <summary>Records the document (or each IDOC_ID of the first table) as recently used by the user (USER_RECENT_ITEMS).</summary>
        public int saveRecentItems(int iObjectId, int iObjectType, int iCount, string sObjectNo, string sDescription, string sLoginName, ref string rsErr)
        {
            try
            {
                // Deleting before inserting leaves one row per login, object and type, with
                // USED_ON moved to now; the citext cast makes the login match in any case. The two
                // statements run on separate connections, so a failed insert leaves the item
                // removed.
                Execute("DELETE FROM USER_RECENT_ITEMS WHERE LOGIN_NAME = CAST(@login AS citext) AND OBJECT_ID = @id AND OBJECT_TYPE = @type", "login", sLoginName, "id", iObjectId, "type", iObjectType);
                Execute("INSERT INTO USER_RECENT_ITEMS (LOGIN_NAME, OBJECT_ID, OBJECT_TYPE, OBJECT_NO, DESCRIPTION, USED_ON) VALUES (@login, @id, @type, @no, @descr, now())", "login", sLoginName, "id", iObjectId, "type", iObjectType, "no", sObjectNo, "descr", sDescription);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                ErrorLog(ex.ToString(), ex.Message, "saveRecentItems", "Tools", "Shared");
                return -1;
            }
        }

        /// <summary>
        /// Returns 1 without doing anything when there is no first table or it lacks an IDOC_ID
        /// column; stops at the first row that fails and returns -1, leaving earlier rows saved and
        /// rsErr set by that row.
        /// </summary>
        public int saveRecentItems(DataSet oDsDocuments, int iObjectType, int iCount, string sObjectNo, string sDescription, string sLoginName, ref string rsErr)
        {
            if (oDsDocuments == null || oDsDocuments.Tables.Count == 0 || !oDsDocuments.Tables[0].Columns.Contains("IDOC_ID")) return 1;
            foreach (DataRow oRow in oDsDocuments.Tables[0].Rows)
                if (saveRecentItems(ConvertToInt(oRow["IDOC_ID"]), iObjectType, iCount, sObjectNo, sDescription, sLoginName, ref rsErr) < 1) return -1;
            return 1;
        }

        public int DeleteRecentItems(int iObjectId, int iObjectType, ref string rsErr)
        {
            try
            {
                // There is no login filter, so the object leaves the recent list of every user.
                Execute("DELETE FROM USER_RECENT_ITEMS WHERE OBJECT_ID = @id AND OBJECT_TYPE = @type", "id", iObjectId, "type", iObjectType);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                ErrorLog(ex.ToString(), ex.Message, "DeleteRecentItems", "Tools", "Shared");
                return -1;
            }
        }
        #endregion

        #region Documents
        /// <summary>1 when the document is obsolete (DOC_INFO.DOC_STATUS 4), 0 when not, -1 on error.</summary>
        public int ObsoleteChecking(int iDocId, ref string rsErr)
        {
            try
            {
                // Any status other than NucleusEnumerators.DocumentStatus.Obsolete gives 0.
                object oStatus = Scalar("SELECT DOC_STATUS FROM DOC_INFO WHERE IDOC_ID = @id", "id", iDocId);
                return ConvertToInt(oStatus) == (int)NucleusEnumerators.DocumentStatus.Obsolete ? 1 : 0;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                ErrorLog(ex.ToString(), ex.Message, "ObsoleteChecking", "Tools", "Shared");
                return -1;
            }
        }

        // The form whose callers keep the origin code in the first element of an array.
        public int CheckTransmittalNeededForGenealogy(int iGenoKey, ref int riTransmittalNeeded, ref string[] rsDocCode)
        {
            // Element 0 carries the code in and the result out; a null or empty array is replaced
            // by a new one-element array so the result has somewhere to go.
            string sDocCode = rsDocCode != null && rsDocCode.Length > 0 ? rsDocCode[0] : "";
            int iRet = CheckTransmittalNeededForGenealogy(iGenoKey, ref riTransmittalNeeded, ref sDocCode);
            if (rsDocCode == null || rsDocCode.Length == 0) rsDocCode = new string[1];
            rsDocCode[0] = sDocCode;
            return iRet;
        }

        /// <summary>Whether documents of the genealogy need a transmittal (DP_LEVEL_DOC.TRANSMITTAL_NEEDED), and the genealogy's origin code.</summary>
        public int CheckTransmittalNeededForGenealogy(int iGenoKey, ref int riTransmittalNeeded, ref string rsDocCode)
        {
            try
            {
                using (var oConn = new NpgsqlConnection(ConnectionString))
                using (var oCmd = new NpgsqlCommand("SELECT TRANSMITTAL_NEEDED, DOC_ORIGIN_CODE FROM DP_LEVEL_DOC WHERE GENO_KEY = @geno", oConn))
                {
                    oCmd.Parameters.AddWithValue("geno", iGenoKey);
                    oConn.Open();
                    using (var oRdr = oCmd.ExecuteReader())
                    {
                        // With no row for the genealogy it returns 0, clears riTransmittalNeeded
                        // and leaves rsDocCode as it was; if several rows match, only the first is
                        // read.
                        if (!oRdr.Read()) { riTransmittalNeeded = 0; return 0; }
                        // NULL columns become 0 and "".
                        riTransmittalNeeded = oRdr.IsDBNull(0) ? 0 : ConvertToInt(oRdr.GetValue(0));
                        rsDocCode = oRdr.IsDBNull(1) ? "" : oRdr.GetValue(1).ToString();
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                // On failure the message goes into rsDocCode, since this method has no separate
                // error argument.
                rsDocCode = ex.Message;
                ErrorLog(ex.ToString(), ex.Message, "CheckTransmittalNeededForGenealogy", "Tools", "Shared");
                return -1;
            }
        }

        /// <summary>The numeric custom properties (CUSTOM_CHAR_MSTR.DATA_TYPE 2) that no class gives a multiple list of values: FIELD_NAME, CHAR_ID.</summary>
        public int GetCustomNumericValueWithoutMultipleLOV(ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // A null DataSet is replaced; otherwise Fill adds the rows to the caller's
                // DataSet. The NOT EXISTS drops a numeric property as soon as one class row gives
                // it MULTIPLE_LOV = 1.
                if (roDs == null) roDs = new DataSet();
                using (var oConn = new NpgsqlConnection(ConnectionString))
                using (var oAdp = new NpgsqlDataAdapter("SELECT CM.FIELD_NAME, CM.CHAR_ID FROM CUSTOM_CHAR_MSTR CM WHERE CM.DATA_TYPE = @type AND NOT EXISTS (SELECT 1 FROM CUSTOM_CLASS_CHAR_MSTR CC WHERE CC.CHAR_ID = CM.CHAR_ID AND CC.MULTIPLE_LOV = 1)", oConn))
                {
                    oAdp.SelectCommand.Parameters.AddWithValue("type", (int)CharDataType.Number);
                    oAdp.Fill(roDs);
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                ErrorLog(ex.ToString(), ex.Message, "GetCustomNumericValueWithoutMultipleLOV", "Tools", "Shared");
                return -1;
            }
        }

        // The form whose callers keep the error in the first element of an array.
        public int SaveCustomChar(int iDocId, int iObjectType, int iRevNo, ref DataSet roDsValues, ref string[] rsErr)
        {
            // Element 0 carries the error in and out, as in the array form of
            // CheckTransmittalNeededForGenealogy.
            string sErr = rsErr != null && rsErr.Length > 0 ? rsErr[0] : "";
            int iRet = SaveCustomChar(iDocId, iObjectType, iRevNo, ref roDsValues, ref sErr);
            if (rsErr == null || rsErr.Length == 0) rsErr = new string[1];
            rsErr[0] = sErr;
            return iRet;
        }

        /// <summary>Saves the custom values (rows FIELD_NAME, CHAR_VALUE of the first table) of a document revision in CUSTOM_DOC_CHAR_DETAILS.</summary>
        public int SaveCustomChar(int iDocId, int iObjectType, int iRevNo, ref DataSet roDsValues, ref string rsErr)
        {
            try
            {
                using (var oConn = new NpgsqlConnection(ConnectionString))
                {
                    oConn.Open();
                    // All statements share this transaction; an exception skips Commit, and
                    // disposing the uncommitted transaction rolls it back, so a partial set of
                    // values is never stored.
                    using (var oTrans = oConn.BeginTransaction())
                    {
                        // Creates the revision's row only when it is missing, so the UPDATEs below
                        // always have a row to change and repeated saves add no duplicates.
                        using (var oCmd = new NpgsqlCommand("INSERT INTO CUSTOM_DOC_CHAR_DETAILS (OBJECT_ID, OBJECT_TYPE, OBJECT_REV_NO) SELECT @id, @type, @rev WHERE NOT EXISTS (SELECT 1 FROM CUSTOM_DOC_CHAR_DETAILS WHERE OBJECT_ID = @id AND OBJECT_TYPE = @type AND OBJECT_REV_NO = @rev)", oConn, oTrans))
                        {
                            oCmd.Parameters.AddWithValue("id", iDocId);
                            oCmd.Parameters.AddWithValue("type", iObjectType);
                            oCmd.Parameters.AddWithValue("rev", iRevNo);
                            oCmd.ExecuteNonQuery();
                        }
                        // roDsValues must hold at least one table; without one, Tables[0] throws
                        // and the method returns -1.
                        foreach (DataRow oRow in roDsValues.Tables[0].Rows)
                        {
                            string sField = oRow["FIELD_NAME"].ToString();
                            // The field name is written into the SQL text as a column name, so
                            // only names of letters, digits and underscores that do not start with
                            // a digit are used; any other row is skipped without error.
                            if (!Regex.IsMatch(sField, "^[A-Za-z_][A-Za-z0-9_]*$")) continue;
                            using (var oCmd = new NpgsqlCommand("UPDATE CUSTOM_DOC_CHAR_DETAILS SET " + sField + " = @value WHERE OBJECT_ID = @id AND OBJECT_TYPE = @type AND OBJECT_REV_NO = @rev", oConn, oTrans))
                            {
                                // A missing CHAR_VALUE column or an empty value stores NULL, e.g.
                                // FIELD_NAME "CUST_WEIGHT" with "" clears that column for the
                                // revision.
                                string sValue = oRow.Table.Columns.Contains("CHAR_VALUE") ? oRow["CHAR_VALUE"].ToString() : "";
                                oCmd.Parameters.AddWithValue("value", sValue.Length == 0 ? (object)DBNull.Value : sValue);
                                oCmd.Parameters.AddWithValue("id", iDocId);
                                oCmd.Parameters.AddWithValue("type", iObjectType);
                                oCmd.Parameters.AddWithValue("rev", iRevNo);
                                oCmd.ExecuteNonQuery();
                            }
                        }
                        oTrans.Commit();
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                ErrorLog(ex.ToString(), ex.Message, "SaveCustomChar", "Tools", "Shared");
                return -1;
            }
        }
        #endregion

        #region Files
        /// <summary>1 when the file (or, with bForZip, the folder to zip) is within the allowed size; otherwise -1 with the message.</summary>
        public int CheckFileSizeExceedsAllowedSize(long lSize, bool bForZip, ref string rsErr)
        {
            // A limit of 0 or less means no limit, and a size equal to the limit passes.
            long lLimit = bForZip ? lMaxZipSize : lMaxFileSize;
            if (lLimit <= 0 || lSize <= lLimit) return 1;
            // The limit is shown in whole megabytes: 52,428,800 bytes becomes "(50 MB)".
            rsErr = GetMessage("The file is larger than the allowed size.", 9000004, true) + " (" + (lLimit / (1024 * 1024)) + " MB)";
            return -1;
        }

        /// <summary>The table of files to move between the vault and this machine (ShowDownload and the check-out paths fill it).</summary>
        public void CreateDSFileTransport(ref DataSet roDs, bool bWithRevision)
        {
            // Always replaces the caller's DataSet with a new one that has the columns but no
            // rows, so any rows it held are dropped.
            roDs = new DataSet("FILE_TRANSPORT");
            DataTable oDt = roDs.Tables.Add("FILE_TRANSPORT");
            foreach (string sColumn in new[] { "IDOC_ID", "FILE_ID", "GENO_KEY", "FILE_OPERATION_TYPE", "FILE_COMPOSITION", "ASSOCIATED_DOC", "TO_BE_WATCHED", "OPEN_AFTER_COPY", "IS_PUBLISHED", "ENCRYPTED", "OPERATION_STATUS" })
                oDt.Columns.Add(sColumn, typeof(int));
            foreach (string sColumn in new[] { "ORIGINAL_F_NAME", "CLIENT_FILE_PATH", "USER_REV_NO_VALUE", "COUT_COMMENT", "COUT_MCID" })
                oDt.Columns.Add(sColumn, typeof(string));
            foreach (string sColumn in new[] { "INT_REV_NO", "VERSION_NO", "REV_SERIES_ID", "USER_REV_SERIES_ID", "USER_REV_NO_INDEX" })
                oDt.Columns.Add(sColumn, typeof(int));
        }

        /// <summary>The vault is on this server: its files can always be copied here (1). -1 when the file is unknown.</summary>
        public int CanCopyFileToLocalServer(int iFileId, ref string rsErr)
        {
            try
            {
                // Only whether a FILE_INDEX row exists is checked.
                if (Scalar("SELECT 1 FROM FILE_INDEX WHERE FILE_ID = @id", "id", iFileId) != null) return 1;
                rsErr = "The file " + iFileId + " is not in the vault.";
                return -1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                ErrorLog(ex.ToString(), ex.Message, "CanCopyFileToLocalServer", "Tools", "Shared");
                return -1;
            }
        }

        /// <summary>
        /// Shows the message from CanCopyFileToLocalServer in a message box when it fails, so it
        /// must run on the UI thread; it returns only 1 or -1.
        /// </summary>
        public int ValidateCopyFileToLocalServer(int iFileId)
        {
            string sErr = "";
            int iRet = CanCopyFileToLocalServer(iFileId, ref sErr);
            if (iRet < 1) System.Windows.Forms.MessageBox.Show(sErr, ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            return iRet < 1 ? -1 : 1;
        }

        /// <summary>Copies the vault file into the vault folder of server iServerId (SERVER_MST.SERVER_VAULT_PATH) under its vault
        /// name and records the copy in FILE_REPLICA (STATUS 2); a file kept on that server (this one when unnamed) needs nothing.
        /// 1, or -1 with the message.</summary>
        public int RaiseReplicationRequest(int iFileId, int iServerId, object oServerUrl, bool bQueue, ref string rsErr)
        {
            try
            {
                // A file with no FILE_INDEX row or a NULL server counts as being on the current
                // ServerID; when that is the target server, nothing is copied.
                object oFileServer = Scalar("SELECT SERVER_ID FROM FILE_INDEX WHERE FILE_ID = @f", "f", iFileId);
                if ((oFileServer == null || oFileServer == DBNull.Value ? ServerID : Convert.ToInt32(oFileServer)) == iServerId) return 1;
                // Convert.ToString turns a missing row (null) or NULL into "", so an unknown
                // server ends in the "no vault folder" error.
                string sServerVault = Convert.ToString(Scalar("SELECT SERVER_VAULT_PATH FROM SERVER_MST WHERE SERVER_ID = @s", "s", iServerId)).Trim();
                if (sServerVault.Length == 0)
                {
                    rsErr = "The server " + iServerId + " has no vault folder.";
                    return -1;
                }
                // this cannot be passed by ref, so a local variable holding the same reference
                // goes to FileManager.
                Tools oTools = this;
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                string sName = oFileManager.VaultName(iFileId, ref rsErr);
                // Leading slashes are trimmed because Path.Combine returns the second path alone
                // when it is rooted, e.g. vault "D:\Vault" and name "\A\12.dat" give
                // "D:\Vault\A\12.dat". A null name or a failed copy returns -1 with whatever
                // FileManager put in rsErr.
                if (sName == null || oFileManager.Copy(iFileId, Path.Combine(sServerVault, sName.TrimStart('\\', '/')), ref rsErr) < 1) return -1;
                // Updates first, and inserts only when no FILE_REPLICA row exists for the file and
                // server (0 rows changed); the two statements use separate connections.
                if (Execute("UPDATE FILE_REPLICA SET VAULT_PATH = @p, STATUS = 2, LAST_ACCESSED = now() WHERE FILE_ID = @f AND SERVER_ID = @s", "p", sName, "f", iFileId, "s", iServerId) == 0)
                    Execute("INSERT INTO FILE_REPLICA (FILE_ID, SERVER_ID, VAULT_PATH, LAST_ACCESSED, STATUS) VALUES (@f, @s, @p, now(), 2)", "p", sName, "f", iFileId, "s", iServerId);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                ErrorLog(ex.ToString(), ex.Message, "RaiseReplicationRequest", "Tools", "Shared");
                return -1;
            }
        }
        #endregion
    }
}
