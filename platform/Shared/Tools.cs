/*
 * Holds the state of one user session that the module's screens and services share: database and
 * vault, login and server identity, feature flags, date formats, screen state and shell hooks.
 * Setting ConnectionString also makes that instance the process-wide oCurrent that the static
 * message lookups read. A Tools made for a worker thread is readied with Initilise, which borrows
 * the database and vault from oCurrent without replacing it. Most members are plain properties
 * with defaults, while the static members near the end are shared by every instance and thread.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Npgsql;

namespace Shared
{
    /// <summary>The session of the logged-in user and the services the module reaches through it.</summary>
    public partial class Tools
    {
        /// <summary>The session of this process, that the static message lookups (WMsg.MsgManager) read through.</summary>
        internal static Tools oCurrent;

        /// <summary>
        /// Builds an empty session: ConnectionString and VaultPath stay null until set, and the
        /// size limits and flags stay 0 until LoadSession runs.
        /// </summary>
        public Tools()
        {
        }

        private string sConnectionString;

        /// <summary>Connection string of the document database (shell's settings). The Tools given one is the session that the static message lookups read through.</summary>
        public string ConnectionString
        {
            get { return sConnectionString; }
            // Every assignment, even of null, makes this instance oCurrent, so the Tools that last
            // got a connection string is the one the static lookups use.
            set { sConnectionString = value; oCurrent = this; }
        }

        /// <summary>Set on a Tools made for a worker thread (1).</summary>
        public int RunningOnThread { get; set; }

        /// <summary>The session's Tools, on a Tools made for a worker thread.</summary>
        public Tools oToolsShared { get; set; }

        /// <summary>Readies a Tools made for a worker thread: it takes the session's database and vault, and opens the database once. Returns 1, or -1.</summary>
        public int Initilise()
        {
            try
            {
                // Only an instance with no connection string of its own borrows one, and it writes
                // the field rather than the property, so oCurrent stays the session's Tools.
                if (string.IsNullOrEmpty(sConnectionString) && oCurrent != null)
                {
                    VaultPath = oCurrent.VaultPath;
                    sConnectionString = oCurrent.ConnectionString;
                }
                // The connection is opened and closed at once, only to prove the database can be
                // reached; a failure returns -1 after ErrorLog.
                using (var oConn = new Npgsql.NpgsqlConnection(sConnectionString)) oConn.Open();
                return 1;
            }
            catch (Exception ex)
            {
                ErrorLog(ex.ToString(), ex.Message, "Initilise", "Tools", "Shared");
                return -1;
            }
        }

        /// <summary>Folder of the file vault (shell's settings).</summary>
        public string VaultPath { get; set; }

        #region Session
        /// <summary>
        /// Used as the caption of the message box that ValidateCopyFileToLocalServer shows.
        /// </summary>
        public string ApplicationName { get; set; } = "Document";
        public string LoginName { get; set; }
        public string UserName { get; set; }
        public string sLogin_ID { get; set; }
        public string ApplicationPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Per-user local application data folder with a "Document" subfolder.
        /// </summary>
        public string LocalUserAppDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Document");
        /// <summary>
        /// RaiseReplicationRequest treats a file with no server of its own as being on ServerID.
        /// </summary>
        public int ServerID { get; set; } = 1;
        public int LogOnServerID { get; set; } = 1;
        public string LogOnServerName { get; set; } = Environment.MachineName;
        public int MainServerID { get; set; } = 1;
        public int LocalServerID { get; set; } = 1;
        public string ServerURL { get; set; } = "";
        public int ServerConnectionMode { get; set; }
        public string ProxyURL { get; set; } = "";
        public string ProxyUserName { get; set; } = "";
        public string ProxyPassword { get; set; } = "";
        public string sToken { get; set; } = "";
        public int LogID { get; set; }
        public DateTime NextIdleTime { get; set; }
        public IntPtr MainWindowHandle { get; set; }
        public Form oFrmReloginShared { get; set; }
        public int OrderID { get; set; }
        public int GenoKey { get; set; }
        /// <summary>
        /// Set by LoadSession, true only when the WSecurity admin check returns 1.
        /// </summary>
        public bool bAdminGroupUser { get; set; }
        public string Locale { get; set; } = "EN";
        // the dates shown are read back under the current culture, so they are written in its form
        public string sLocalDateTimeFormat { get; set; } = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " HH:mm:ss";
        /// <summary>
        /// LoadSession replaces this and sLocalDateTimeFormat when the DateFormat and
        /// DateTimeFormat settings have text.
        /// </summary>
        public string sLocalDateFormat { get; set; } = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        public string sLocalTimeFormat { get; set; } = "HH:mm:ss";
        public string DOC_OPERATION { get; set; }
        public string InventorMode { get; set; } = "Interactive";
        #endregion

        #region Flags read from the configuration (LoadSettings)
        /// <summary>
        /// LoadSession reads ShowUploadManager and DocumentPublishing from CONFIG_DOC and the other
        /// int flags it sets from appSettings, always as 1 for on and 0 for off.
        /// </summary>
        public int ShowUploadManager { get; set; }
        public bool ShowFileUploadPrgressBar { get; set; }
        public bool ShowProgressBar { get; set; }
        public bool NoNeedToShowProgress { get; set; }
        public int ProjectSecurity { get; set; }
        public int DocumentPublishing { get; set; }
        public int IntegratePart { get; set; }
        public int IntegrateBOM { get; set; }
        public int IntegrateWrenchDrive { get; set; }
        public int IntegratePDFViewer { get; set; }
        public int IntegrateFactoryOrder { get; set; }
        public int IntegrateCertification { get; set; }
        public int ShowProjIndependentDocs { get; set; }
        public bool blShowPersonalFolderOnly { get; set; }
        public bool bShowAttachments { get; set; } = true;
        public int UseCommaNumericValuesUser { get; set; }
        public int iCustomLOVDisplayStyle { get; set; }
        #endregion

        #region State the screens share
        public int iFromSendWindow { get; set; }
        public int iFromCheckoutTemplate { get; set; }
        public int iFromCheckoutTemp { get; set; }
        public int iCacheRestrictedFileType { get; set; } = -1;
        public int iDocAsyncCallCount { get; set; }
        public int iTransmittalType { get; set; }
        public int iBulkUpdateView { get; set; }
        public int iBulkAddView { get; set; }
        public bool ReplaceCancelled { get; set; }
        public bool AddDocAssociationCancelled { get; set; }
        public int WFZoomLevel { get; set; } = 100;
        public int WSViewPanelWidth { get; set; } = 250;
        public int WSDefaultView_WFPaneWidth { get; set; } = 300;
        public int PanelWidth { get; set; } = 250;
        public int WSActiveForm { get; set; }
        public Thread oBackgroundRouting { get; set; }
        public DataSet oDsDocTransportInfo { get; set; }
        public ArrayList objAListIcon { get; set; }
        public object[,,] objIconArray { get; set; }
        /// <summary>
        /// These three are static, so every Tools instance and every thread sees the same value;
        /// oDtCircularRef and oDsGenealogy start with no columns or tables.
        /// </summary>
        public static string sXrefMainFile = string.Empty;
        public static DataTable oDtCircularRef = new DataTable("CIRCULAR_REF");
        public static DataSet oDsGenealogy = new DataSet();
        #endregion

        #region Shell hooks
        /// <summary>
        /// The shell hooks are null until the shell assigns them.
        /// </summary>
        public IShowObjects oIShowObj { get; set; }
        public ICorrespondence oICorrObj { get; set; }
        public IDocumentWorkspace oDocWKSpace { get; set; }
        public IDocumentSearch oDocSearch { get; set; }
        #endregion
    }
}
