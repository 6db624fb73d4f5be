using System;
using System.Configuration;
using System.Windows.Forms;
using Shared;

namespace Shell
{
    /// <summary>The start of the program: settings, the session, the login and the main window.</summary>
    public static class Program
    {
        [STAThread]
        public static int Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string sErrMsg = "";
            Tools oTools = CreateTools();
            string sLogin = Environment.GetEnvironmentVariable("DOC_LOGIN") ?? ConfigurationManager.AppSettings["LoginName"];
            if (Login.LogIn(ref oTools, sLogin, ref sErrMsg) < 1)
            {
                MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 1;
            }
            oTools.LoadSession(ref sErrMsg);
            oTools.LoadFilesIcons(null);
            Hooks.Set(ref oTools);
            HiddenDialogs.Watch();
            Application.Run(new frmMain(ref oTools));
            return 0;
        }

        /// <summary>One Tools for the session, with the settings of the shell's config file (the environment overrides them).</summary>
        public static Tools CreateTools()
        {
            Tools oTools = new Tools();
            oTools.ConnectionString = Environment.GetEnvironmentVariable("DOC_CONNECTION") ?? ConfigurationManager.AppSettings["ConnectionString"];
            oTools.VaultPath = Environment.GetEnvironmentVariable("DOC_VAULT") ?? ConfigurationManager.AppSettings["VaultFolder"];
            // the module writes its cache under Application.LocalUserAppDataPath as well as under the session's
            oTools.LocalUserAppDataPath = Application.LocalUserAppDataPath;
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(oTools.LocalUserAppDataPath, "Cache"));
            WBizLogics.CAccessGateway.oTools = oTools;
            return oTools;
        }
    }
}
