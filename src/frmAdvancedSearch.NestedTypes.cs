using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using Shared;
using WSecurity; using Tools = Shared.Tools;
using DevExpress.XtraEditors;

namespace Document
{
    public partial class frmAdvancedSearch : Form, IDocumentSearch
    {
#if OLD_SEARCH
        /// <summary>
        /// Runs one saved search off the UI thread; run() is the thread body.
        /// </summary>
        public class MyThread
        {
            private string[] sSql;
            private frmAdvancedSearch oSearch;
            public DataSet oDs;

            private void ManageUI(int viCode)
            {
                switch (viCode)
                {
                    case 0:
                        oSearch.DisableAll();
                        break;
                    case 1:
                        oSearch.ShowSearchResults(oDs);
                        // The search is recorded before the recent-search list is refilled, so the
                        // refill can include it.
                        oSearch.SaveRecentSearch(0, 1);
                        oSearch.EnableAll(false);
                        // The recent-search list is refilled only when SelectedIndex is not 0.
                        if (oSearch.SelectedIndex != 0)
                            oSearch.FillRecentSearchData();
                        break;
                }
            }

            private string sErr = "";
            private Tools oTools = null;
            private DataSet oDsRecentSearchList = new DataSet();

            public MyThread(string[] vsSql, ref Tools roTools, frmAdvancedSearch roSearch)
            {
                sSql = vsSql;
                oTools = roTools;
                oSearch = roSearch;
            }

            public void run()
            {
                int iResult = -1;
                string[] sQueries = new string[2];
                try
                {
                    lock (oSearch)
                    {
                        // Invoke runs ManageUI(0) on the UI thread and waits, so the screen is
                        // locked before the query starts.
                        oSearch.Invoke(new Event_ManageUI(ManageUI), new object[] { 0 });
                    }
                    sQueries = sSql;

                    // The search uses its own Tools object built from the session values, not the
                    // form's one, while the UI thread keeps running.
                    Tools oThreadTools = new Tools();
                    oThreadTools.ApplicationName = "Wrench Enterprise";
                    oThreadTools.ApplicationPath = Application.StartupPath;
                    oThreadTools.LocalUserAppDataPath = Application.LocalUserAppDataPath;
                    oThreadTools.ServerURL = oTools.ServerURL;
                    oThreadTools.ProxyURL = oTools.ProxyURL;
                    oThreadTools.ProxyUserName = oTools.ProxyUserName;
                    oThreadTools.ProxyPassword = oTools.ProxyPassword;
                    oThreadTools.LocalServerID = oTools.LogOnServerID;
                    oThreadTools.sLogin_ID = oTools.sLogin_ID;
                    oThreadTools.CallLights += new Tools.DelegateCallLights(CallLights);
                    // Values set above are in place when Initilise runs; the ones below are
                    // assigned after it.
                    oThreadTools.Initilise();
                    oThreadTools.LoginName = oTools.LoginName;
                    oThreadTools.NextIdleTime = oTools.NextIdleTime;
                    oThreadTools.RunningOnThread = 1;
                    oThreadTools.ServerID = oTools.ServerID;
                    oThreadTools.UserName = oTools.UserName;
                    oThreadTools.LogID = oTools.LogID;
                    oThreadTools.MainServerID = 1;
                    oThreadTools.LogOnServerID = oTools.LogOnServerID;
                    oThreadTools.LogOnServerName = oTools.LogOnServerName;
                    oThreadTools.ServerConnectionMode = oTools.ServerConnectionMode;
                    oThreadTools.sToken = oTools.sToken;
                    oThreadTools.oIShowObj = oTools.oIShowObj;
                    oThreadTools.oFrmReloginShared = oTools.oFrmReloginShared;
                    oThreadTools.MainWindowHandle = oTools.MainWindowHandle;
                    oThreadTools.oToolsShared = oTools;

                    // Success is a return of 1; any other value shows sErr. The DataSet filled
                    // here is what ManageUI(1) shows.
                    iResult = oThreadTools.GetData(oThreadTools.Native, sQueries, ref oDs, ref sErr);
                    if (iResult != 1)
                    {
                        // FREETEXT errors are logged with their raw text, then replaced by a
                        // message from the message store. A failure while logging is ignored so
                        // the message still shows.
                        if (sErr.Contains("FREETEXT"))
                        {
                            try
                            {
                                oTools.ErrorLog(sErr, sErr, "MyThread", "frmAdvancedSearch", "Document");
                            }
                            catch
                            {
                            }
                            sErr = WMsg.MsgManager.GetMessage("M_17326");
                        }
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    oThreadTools = null;

                    // ManageUI(1) also runs after a failed query, so the screen is unlocked and
                    // oDs is passed to ShowSearchResults in either case.
                    lock (oSearch)
                    {
                        oSearch.Invoke(new Event_ManageUI(ManageUI), new object[] { 1 });
                    }
                }
                catch (Exception ex)
                {
                    try
                    {
                        oSearch.Invoke((MethodInvoker)delegate { oSearch.EnableAll(false); });
                    }
                    catch
                    {
                    }
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "MyThread", "frmAdvancedSearch", "Document");
                    }
                    catch
                    {
                    }
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                oTools = null;
            }

            private void CallLights(object Sender, Tools.ToolsArgs e)
            {
            }

            private delegate void Event_ManageUI(int viCode);
        }
#endif

        private enum ConversionStatus : int
        {
            Failed = -1,
            ConvertedAndAttached = 1,
            RequestPosted = 2,
        }

        public delegate void RecentSearch();

        private enum SearchView : int
        {
            Normal = 0,
            Advanced = 1,
            AdvancedResource = 2,
        }

        public delegate void ViewSpector();

        private enum enumReturnValues : int
        {
            RET_FAILURE = -1,
            RET_FALSE = 0,
            RET_TRUE = 1,
            RET_SUCCESS = 1,
        }

        private enum enumSearch : int
        {
            SEARCH_SAVE = 1,
            SEARCH_OPEN = 2,
        }

        private enum ViewType : int
        {
            User = 0,
            Public = 1,
        }

        private enum Attributes : int
        {
            Document = 0,
        }

        private static class VWGLOBALCONSTANTS
        {
            public enum ObjectSubType : int
            {
                CUSTOM_PROPERTIES = 2,
            }

            public enum ModuleObjects : int
            {
                DOC = 0,
            }

            public enum CustomPropPropertyType : int
            {
                TEXT = 0,
                NUMERIC_NATURAL = 1,
                NUMERIC_NUMBER = 2,
                DATE_TIME = 3,
            }

            public enum CustomPropCriteriaType : int
            {
                PICKLIST = 1,
            }
        }
    }
}
