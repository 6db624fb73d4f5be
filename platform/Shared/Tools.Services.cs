/*
 * Gives the program one class for reporting and housekeeping. Wrapper methods raise the events,
 * and call the functions, that the shell subscribes or sets. Message texts and operation records
 * travel through a fresh Npgsql connection per call, and errors and timings are appended to text
 * files in the user's log folder. File helpers check names and writability, zip, copy to the temp
 * folder and measure sizes. Most helpers turn an exception into -1, false or null and record it
 * through ErrorLog, which never throws.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.Win32;
using Npgsql;

namespace Shared
{
    // Messages, logs, file names and the shell's events of Tools.
    public partial class Tools
    {
        #region Nested types
        /// <summary>
        /// No member is 0; the three ints and the flag after the kind reach subscribers unchanged,
        /// and RefreshWorkspace_Event defaults them to 0 and false.
        /// </summary>
        public enum RefreshWS { Document = 1, NavigationTree = 2, RefreshCounters = 3, RecordModified = 4, ShortCut_Refresh = 5, PreQuery = 6, PostQuery = 7, DontShowMessage_Or_DontMonitor = 8, SUBMITTAL = 9, REF_MY_DOCUMENT = 10 }
        public enum WorkspaceView { Document = 1 }
        public enum AttachmentType { OriginalFile = 1, SupportingDocs = 2, SupportingRouteFiles = 3 }
        public enum CharDataType { Char = 1, Number = 2, Text = 4 }
        public enum ProcessReturnValues { SPSuccess = 1, SPFailure = -1 }
        public enum MessageBoxCaption { Document_Workspace = 1 }
        /// <summary>
        /// A type separate from Enumerators.Transmittal.TransmittalCategory, though both give 1 a
        /// name; moving a value between them takes a cast through int.
        /// </summary>
        public enum TransmittalCategory { ExternalTransmittal = 1 }
        public enum ExternalApplication { NativeViewer = 1, Efile_System = 2 }
        public class ApplicationConstants
        {
            public enum DB_EXECUTION { SUCCESS = 1, FAILURE = -1 }
            // a file kind of its own: DOC_TYPE 1 is every plain document (NucleusEnumerators.Document.DocumentType)
            public enum DOC_FILE_TYPE { MODIFIED_CONSOLIDATED = 8 }
            public enum TOOL_BUTTON { MODE_READ_ONLY = 1 }
        }
        /// <summary>
        /// Plain public fields, filled by the caller of RaiseCallLights and read by the CallLights
        /// subscribers.
        /// </summary>
        public class ToolsArgs : EventArgs
        {
            public int iStatus;
            public string sMessage;
        }

        public delegate void RefreshWorkspaceHandler(RefreshWS eKind, int iValue1, int iValue2, int iValue3, bool bFlag);
        public delegate void RefreshCheckOutStatus(DataTable oDtDocuments);
        public delegate void DelegateCallLights(object Sender, ToolsArgs e);
        public delegate void ShowObjectHandler(int iObjectId);

        /// <summary>Raised by RefreshWorkspace_Event; the shell refreshes its workspace, tree and counters.</summary>
        public event RefreshWorkspaceHandler RefreshWorkspace;
        public event EventHandler ShowHelp;
        public event RefreshCheckOutStatus oRefreshCheckOutStatus;
        public event DelegateCallLights CallLights;
        public event Action<int, string> ShowProject;
        public event Action<int, int, int> ShowChangeNote;
        public event Action<int, int, int> ShowChangeRequest;
        public event ShowObjectHandler ShowDocument;
        public event ShowObjectHandler ShowPart;
        public event ShowObjectHandler ShowTask;
        public event Action<object, int, int, int> ShowBOM;
        public event Action<int, Enumerators.Objects> ShowTransmittal;
        /// <summary>Set by the shell: logs the user in again; returns 1 on success.</summary>
        public Func<string, int> oRelogin;
        /// <summary>
        /// Set from outside; while it is null, ShowRelatedPart returns 0 and leaves the DataSet as
        /// it was.
        /// </summary>
        public Func<string, int, DataSet> oRelatedPart;
        #endregion

        /// <summary>
        /// Each raiser here uses ?.Invoke, which reads the delegate once: with no subscriber
        /// nothing happens, and a handler removed meanwhile on another thread can't cause a null
        /// reference. An exception thrown by a handler reaches the caller.
        /// </summary>
        public void RefreshWorkspace_Event(RefreshWS eKind, int iValue1 = 0, int iValue2 = 0, int iValue3 = 0, bool bFlag = false)
        {
            RefreshWorkspace?.Invoke(eKind, iValue1, iValue2, iValue3, bFlag);
        }

        public void ShowHelp_Event()
        {
            ShowHelp?.Invoke(this, EventArgs.Empty);
        }

        public void Refresh_CheckOutStatus(DataTable oDtDocuments)
        {
            oRefreshCheckOutStatus?.Invoke(oDtDocuments);
        }

        public void RaiseCallLights(object oSender, ToolsArgs e)
        {
            CallLights?.Invoke(oSender, e);
        }

        /// <summary>
        /// These return nothing, so a caller can't tell whether any handler opened the object.
        /// </summary>
        public void Show_Project(int iProjectId, string sProjectDesc) { ShowProject?.Invoke(iProjectId, sProjectDesc); }
        public void ShowCN(int iDocId, int iRevNo, int iMode) { ShowChangeNote?.Invoke(iDocId, iRevNo, iMode); }
        public void Show_Cr(int iDocId, int iRevNo, int iMode) { ShowChangeRequest?.Invoke(iDocId, iRevNo, iMode); }
        public void ShowDocDetails(int iDocId) { ShowDocument?.Invoke(iDocId); }
        public void ShowPartDetails(int iPartId) { ShowPart?.Invoke(iPartId); }
        public void Show_TaskDetails(int iTaskId) { ShowTask?.Invoke(iTaskId); }
        public void ShowBOMDetails(object oResult, int iGenoKey, int iObjId, int iMode) { ShowBOM?.Invoke(oResult, iGenoKey, iObjId, iMode); }
        public void Show_Transmittal(int iTransmittalId, Enumerators.Objects eObject) { ShowTransmittal?.Invoke(iTransmittalId, eObject); }

        /// <summary>
        /// Returns 1 once the function has run, whatever it gave back, even a null DataSet; an
        /// exception from the function is not caught here.
        /// </summary>
        public int ShowRelatedPart(string sPartNo, int iMode, ref DataSet roDsParts)
        {
            if (oRelatedPart == null) return 0;
            roDsParts = oRelatedPart(sPartNo, iMode);
            return 1;
        }

        /// <summary>
        /// When oRelogin is set, it gets the current LoginName and its result is returned as is,
        /// with sErrMsg left alone.
        /// </summary>
        public int Relogin(ref string sErrMsg)
        {
            if (oRelogin == null) { sErrMsg = "The session can't be renewed."; return -1; }
            return oRelogin(LoginName);
        }

        #region Messages
        /// <summary>The text of message iMsgNo (table SYS_MESSAGES); sDefault where the table has none.</summary>
        public string GetMessage(string sDefault, int iMsgNo, bool bShowNumber = false)
        {
            // ReadMessage yields null for a missing row, a NULL text or a database error, and an
            // empty text falls back too, so in all these cases sDefault is returned:
            // FindIllegalCharacters gets its own default when message 9000005 has no row.
            string sText = ReadMessage(iMsgNo);
            return string.IsNullOrEmpty(sText) ? sDefault : sText;
        }

        internal string ReadMessage(int iMsgNo, string sTable = "SYS_MESSAGES")
        {
            try
            {
                // Each call opens and disposes its own connection. ExecuteScalar gives null for no
                // row and DBNull for a NULL column, and both become null. Errors are logged and
                // also become null, so callers can't tell them from a missing message.
                using (var oConn = new NpgsqlConnection(ConnectionString))
                using (var oCmd = new NpgsqlCommand("SELECT MSG_TEXT FROM " + sTable + " WHERE MSG_NO = @no", oConn))
                {
                    oCmd.Parameters.AddWithValue("no", iMsgNo);
                    oConn.Open();
                    object oVal = oCmd.ExecuteScalar();
                    return oVal == null || oVal is DBNull ? null : oVal.ToString();
                }
            }
            catch (Exception ex)
            {
                ErrorLog(ex.ToString(), ex.Message, "ReadMessage", "Tools", "Shared");
                return null;
            }
        }

        /// <summary>Shows a status text in the main window (the shell's status bar); no text clears it.</summary>
        public event Action<string> StatusMessage;

        public void Msg(string sMessage = "")
        {
            StatusMessage?.Invoke(sMessage);
        }
        #endregion

        #region Logs
        /// <summary>
        /// Recomputed on every read, so a change to LocalUserAppDataPath moves the logs at once.
        /// </summary>
        public string LogFolder { get { return Path.Combine(LocalUserAppDataPath, "Logs"); } }

        /// <summary>Appends the error to ErrorLog.txt in the user's data folder.</summary>
        public void ErrorLog(string strError, string strMessage, string strErrorPath, string strFormName, string strModule)
        {
            // Each entry is a header line (time | login | module | form | path | message) followed
            // by the full error text. A null module or path becomes empty, and the other null
            // strings concatenate as empty. CreateDirectory does nothing for a folder that exists.
            // The empty catch keeps a logging failure from escaping the catch blocks that call
            // this method.
            try
            {
                Directory.CreateDirectory(LogFolder);
                File.AppendAllText(Path.Combine(LogFolder, "ErrorLog.txt"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + LoginName + " | " + (strModule ?? "").Trim() + " | " + strFormName + " | " + (strErrorPath ?? "").Trim() + " | " + strMessage + Environment.NewLine + strError + Environment.NewLine);
            }
            catch { }
        }

        /// <summary>Writes a diagnostic line to Diagnostics.txt in the user's data folder.</summary>
        public void PrintDiagResult(string sText)
        {
            // Uses the same folder and swallowed failures as ErrorLog, writing one timestamped
            // line per call.
            try
            {
                Directory.CreateDirectory(LogFolder);
                File.AppendAllText(Path.Combine(LogFolder, "Diagnostics.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + sText + Environment.NewLine);
            }
            catch { }
        }

        /// <summary>Writes a diagnostic line with the time it was measured from and a remark.</summary>
        public void PrintDiagResult(string sText, TimeSpan tsFrom, string sRemark)
        {
            // tsFrom must be a time of day as DateTime.Now.TimeOfDay gives one: measured from
            // 10:00:00.000 to 10:00:01.250, the line reads sText 1250 ms sRemark.
            PrintDiagResult(sText + " " + (DateTime.Now.TimeOfDay - tsFrom).TotalMilliseconds + " ms " + sRemark);
        }

        /// <summary>Records a user operation on an object in OPERATION_LOG.</summary>
        public int WriteLog(Enumerators.LogOperations eOperation, Enumerators.Objects eObject, int iObjectId, int iRevNo, int iVersionNo, string sRemarks, ref string sErrMsg)
        {
            // Operation and object are stored as their member names, so Objects.Document writes
            // Document and Objects.DOCUMENT writes DOCUMENT. A null remark or login becomes SQL
            // NULL, and LOGGED_ON is the database server's now(). Returns 1, or -1 with sErrMsg
            // set and the error logged.
            try
            {
                using (var oConn = new NpgsqlConnection(ConnectionString))
                using (var oCmd = new NpgsqlCommand("INSERT INTO OPERATION_LOG (OPERATION, OBJECT_TYPE, OBJECT_ID, REVISION_NO, VERSION_NO, REMARKS, LOGIN_NAME, MACHINE_NAME, LOGGED_ON) VALUES (@op, @obj, @id, @rev, @ver, @rem, @login, @machine, now())", oConn))
                {
                    oCmd.Parameters.AddWithValue("op", eOperation.ToString());
                    oCmd.Parameters.AddWithValue("obj", eObject.ToString());
                    oCmd.Parameters.AddWithValue("id", iObjectId);
                    oCmd.Parameters.AddWithValue("rev", iRevNo);
                    oCmd.Parameters.AddWithValue("ver", iVersionNo);
                    oCmd.Parameters.AddWithValue("rem", (object)sRemarks ?? DBNull.Value);
                    oCmd.Parameters.AddWithValue("login", (object)LoginName ?? DBNull.Value);
                    oCmd.Parameters.AddWithValue("machine", Environment.MachineName);
                    oConn.Open();
                    oCmd.ExecuteNonQuery();
                }
                return 1;
            }
            catch (Exception ex)
            {
                sErrMsg = ex.Message;
                ErrorLog(ex.ToString(), ex.Message, "WriteLog", "Tools", "Shared");
                return -1;
            }
        }
        #endregion

        #region Conversions
        public int ConvertToInt(object oValue)
        {
            // Null, DBNull and text that is not a number all give 0, so 0 can't tell an empty
            // value from a real zero. Text that isn't a whole number goes through double and is
            // cut toward zero: 12.9 gives 12 and -3.7 gives -3. Both parses use the current
            // culture.
            if (oValue == null || oValue is DBNull) return 0;
            int iValue;
            if (int.TryParse(oValue.ToString().Trim(), out iValue)) return iValue;
            double dValue;
            if (double.TryParse(oValue.ToString().Trim(), out dValue)) return (int)dValue;
            return 0;
        }

        public static bool IsNumeric(string sValue)
        {
            // double.TryParse with its default styles and the current culture: leading or trailing
            // spaces, exponents and thousands separators pass, and null gives false.
            double dValue;
            return double.TryParse(sValue, out dValue);
        }
        #endregion

        #region File names and files
        /// <summary>
        /// The platform's own list joined with the listed characters, so these are rejected even
        /// where the platform reports fewer; Union drops the repeats.
        /// </summary>
        private static readonly char[] acIllegal = Path.GetInvalidFileNameChars().Union(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).ToArray();

        /// <summary>Replaces the characters a file name can't hold by '_' (in the name part of a path).</summary>
        public string RemoveIllegalCharacters_In_FileNames(string sFileName)
        {
            if (string.IsNullOrEmpty(sFileName)) return sFileName;
            // Only the part after the last \ or / is changed, and the folder part, separator
            // included, is kept. For C:\Temp\a:b?.txt the split is at index 7, giving C:\Temp\ and
            // a:b?.txt, and the result is C:\Temp\a_b_.txt. Null and empty come back unchanged.
            int iSep = Math.Max(sFileName.LastIndexOf('\\'), sFileName.LastIndexOf('/'));
            string sFolder = iSep >= 0 ? sFileName.Substring(0, iSep + 1) : "";
            string sName = sFileName.Substring(iSep + 1);
            foreach (char c in acIllegal) sName = sName.Replace(c, '_');
            return sFolder + sName;
        }

        /// <summary>Returns 1 when sName holds no character that a file name can't hold, else -1 with the message.</summary>
        public int FindIllegalCharacters(string sName, ref string sErrMsg)
        {
            // Each offending character is listed once, in order of first appearance, so a*b*?
            // yields *?. Because \ and / are on the list, a full path fails here; null counts as
            // empty and passes.
            string sFound = new string((sName ?? "").Where(c => acIllegal.Contains(c)).Distinct().ToArray());
            if (sFound.Length == 0) return 1;
            sErrMsg = GetMessage("The name can't contain the characters: ", 9000005, true) + sFound;
            return -1;
        }

        public bool CanWrite(string sPath, ref string sErrMsg)
        {
            try
            {
                // sPath may be a folder or a file, and for a file its folder is probed. True means
                // a new file could be created there, which says nothing about an existing file, so
                // CanWriteForReadOnly also checks attributes. A missing folder, or a root path
                // whose folder part is null, ends in the catch with false.
                string sFolder = Directory.Exists(sPath) ? sPath : Path.GetDirectoryName(sPath);
                // a folder that is not there is not made (no write there): the module upper-cases some paths, and a folder made for one
                // would stand beside the real one, into which MONO_IOMAP then maps the files written later
                string sProbe = Path.Combine(sFolder, Guid.NewGuid().ToString("N") + ".tmp");
                // deleted on close: under MONO_IOMAP a probe in an upper-cased path is not found again by File.Delete
                using (new FileStream(sProbe, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose)) { }
                return true;
            }
            catch (Exception ex)
            {
                sErrMsg = ex.Message;
                return false;
            }
        }

        /// <summary>True when the file may be written: it is missing or not read-only.</summary>
        public bool CanWriteForReadOnly(string sFilePath, ref string sErrMsg)
        {
            // For an existing file only the read-only attribute is checked, not access rights; a
            // missing file falls back to the folder probe.
            if (!File.Exists(sFilePath)) return CanWrite(sFilePath, ref sErrMsg);
            if ((File.GetAttributes(sFilePath) & FileAttributes.ReadOnly) == 0) return true;
            sErrMsg = "The file is read-only: " + sFilePath;
            return false;
        }

        /// <summary>Zips the folder (or file) sSource into sZipFile; the error goes to rsErr.</summary>
        public int ZipFolder(string sSource, string sZipFile, ref string rsErr)
        {
            try
            {
                // The old zip is deleted first because both CreateFromDirectory and
                // ZipArchiveMode.Create refuse an existing target. A folder's contents are zipped
                // without the folder's own name as top entry, and a single file becomes one entry
                // named after it.
                if (File.Exists(sZipFile)) File.Delete(sZipFile);
                if (Directory.Exists(sSource))
                    ZipFile.CreateFromDirectory(sSource, sZipFile);
                else
                    using (ZipArchive oZip = ZipFile.Open(sZipFile, ZipArchiveMode.Create))
                        oZip.CreateEntryFromFile(sSource, Path.GetFileName(sSource));
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                ErrorLog(ex.ToString(), ex.Message, "ZipFolder", "Tools", "Shared");
                return -1;
            }
        }

        public int UnZipFolder(string sZipFile, string sTargetFolder, ref string rsErr)
        {
            try
            {
                Directory.CreateDirectory(sTargetFolder);
                using (ZipArchive oZip = ZipFile.OpenRead(sZipFile))
                    foreach (ZipArchiveEntry oEntry in oZip.Entries)
                    {
                        string sTarget = Path.Combine(sTargetFolder, oEntry.FullName);
                        // Entries with an empty Name are folder entries and only create their
                        // folder. Every file entry creates its parent folder first, since an
                        // archive need not list folders, and overwrites any file already there.
                        if (oEntry.Name.Length == 0) { Directory.CreateDirectory(sTarget); continue; }
                        Directory.CreateDirectory(Path.GetDirectoryName(sTarget));
                        oEntry.ExtractToFile(sTarget, true);
                    }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                ErrorLog(ex.ToString(), ex.Message, "UnZipFolder", "Tools", "Shared");
                return -1;
            }
        }

        /// <summary>Copies rsFilePath to the system temp folder under sFileName; rsFilePath and rsTarget become the copy. Returns 1 or -1.</summary>
        public int CopyFileToSystemTempFolder(ref string rsFilePath, string sFileName, ref string rsTarget)
        {
            try
            {
                // Only the file-name part of sFileName, or of rsFilePath when sFileName is empty,
                // names the copy, and an older copy there is overwritten: D:\vault\x.dwg with an
                // empty sFileName becomes x.dwg in the temp folder. Attributes are reset to Normal
                // so a copy of a read-only file can be changed or deleted; on failure both refs
                // keep their values.
                string sTarget = Path.Combine(Path.GetTempPath(), Path.GetFileName(string.IsNullOrEmpty(sFileName) ? rsFilePath : sFileName));
                File.Copy(rsFilePath, sTarget, true);
                File.SetAttributes(sTarget, FileAttributes.Normal);
                rsFilePath = sTarget;
                rsTarget = sTarget;
                return 1;
            }
            catch (Exception ex)
            {
                ErrorLog(ex.ToString(), ex.Message, "CopyFileToSystemTempFolder", "Tools", "Shared");
                return -1;
            }
        }

        public int GetFileSizes(string sPath, ref long rlSizeInBytes, ref string sErrMsg)
        {
            try
            {
                // A folder sums every file in its whole subtree, and an empty folder gives 0;
                // anything else is taken as a file, and a missing one throws into the catch,
                // giving -1.
                rlSizeInBytes = Directory.Exists(sPath)
                    ? new DirectoryInfo(sPath).GetFiles("*", SearchOption.AllDirectories).Sum(f => f.Length)
                    : new FileInfo(sPath).Length;
                return 1;
            }
            catch (Exception ex)
            {
                sErrMsg = ex.Message;
                return -1;
            }
        }

        public int GetMachineNameAndIp(ref string rsMachineName, ref string rsIp, ref string sErrMsg)
        {
            try
            {
                rsMachineName = Environment.MachineName;
                // Takes the first IPv4 address of this host; without one, or on any error, rsIp is
                // 127.0.0.1. The method returns 1 either way and sets sErrMsg only on error.
                IPAddress oIp = Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
                rsIp = oIp == null ? "127.0.0.1" : oIp.ToString();
                return 1;
            }
            catch (Exception ex)
            {
                sErrMsg = ex.Message;
                rsIp = "127.0.0.1";
                return 1;
            }
        }

        /// <summary>The icons of the file types in the vault (FILE_INDEX.FILE_TYPE, ".PDF"): objAListIcon lists the types, objIconArray[0, i, 1] the type and [0, i, 2] its icon, in the same order; oImages gets the icons under their types.</summary>
        public void LoadFilesIcons(ImageList oImages)
        {
            try
            {
                // Types come back upper-cased, distinct and sorted, so the list position and [0,
                // i, 0] hold the same index i. Both tables are assigned only after every icon is
                // built, so an error keeps the previous ones. A type already in oImages keeps its
                // icon there, and oImages may be null.
                ArrayList aTypes = new ArrayList();
                using (var oConn = new NpgsqlConnection(ConnectionString))
                using (var oCmd = new NpgsqlCommand("SELECT DISTINCT UPPER(FILE_TYPE) FROM FILE_INDEX WHERE COALESCE(FILE_TYPE, '') <> '' ORDER BY 1", oConn))
                {
                    oConn.Open();
                    using (var oRdr = oCmd.ExecuteReader())
                        while (oRdr.Read()) aTypes.Add(oRdr.GetValue(0).ToString());
                }
                object[,,] aoIcons = new object[1, aTypes.Count, 3];
                for (int i = 0; i < aTypes.Count; i++)
                {
                    Icon oIcon = FileTypeIcon((string)aTypes[i]);
                    aoIcons[0, i, 0] = i;
                    aoIcons[0, i, 1] = aTypes[i];
                    aoIcons[0, i, 2] = oIcon;
                    if (oImages != null && !oImages.Images.ContainsKey((string)aTypes[i])) oImages.Images.Add((string)aTypes[i], oIcon);
                }
                objIconArray = aoIcons;
                objAListIcon = aTypes;
            }
            catch (Exception ex)
            {
                ErrorLog(ex.ToString(), ex.Message, "LoadFilesIcons", "Tools", "Shared");
            }
        }

        // The icon this machine shows for files of the type; the system's application icon when it has none.
        private static Icon FileTypeIcon(string sType)
        {
            // An empty temporary file named icon plus the extension lets ExtractAssociatedIcon
            // find the icon for that type; PDF and .PDF both give icon.PDF. The finally deletes
            // the file whether extraction worked or not.
            string sFile = Path.Combine(Path.GetTempPath(), "icon" + (sType.StartsWith(".") ? sType : "." + sType));
            try
            {
                if (!File.Exists(sFile)) File.WriteAllBytes(sFile, new byte[0]);
                return Icon.ExtractAssociatedIcon(sFile) ?? SystemIcons.WinLogo;
            }
            catch { return SystemIcons.WinLogo; }
            finally { try { File.Delete(sFile); } catch { } }
        }

        /// <summary>The native viewer and the e-file system are programs of their own that this machine does not have.</summary>
        public bool Is_ApplicationExists(ExternalApplication eApplication)
        {
            return false;
        }
        #endregion

        /// <summary>Puts a form in the user's language. The program has one language, so the designer's texts stay.</summary>
        public void Localize(Form oForm, Enumerators.FormID eFormId)
        {
        }

        /// <summary>Culture-specific date text check: returns 1 when the value is a date (rewritten in sLocalDateFormat).</summary>
        public int ValidateDate(ref string rsValue, string sFieldName, ref string sErrMsg)
        {
            DateTime dt;
            // Parses with the current culture; a valid date replaces the text with the same date
            // written in sLocalDateFormat, while on failure rsValue stays as it was and sErrMsg
            // names the field.
            if (DateTime.TryParse(rsValue, out dt)) { rsValue = dt.ToString(sLocalDateFormat); return 1; }
            sErrMsg = sFieldName + ": " + rsValue + " is not a date.";
            return -1;
        }
    }
}
