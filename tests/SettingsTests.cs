using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Document;
using Shared;
using Xunit;

namespace Tests
{
    // The settings windows, the print request and the where-used screen, opened as the program opens them.
    public class SettingsTests
    {
        private static Tools LoggedIn()
        {
            Tools oTools = TestDb.NewTools();
            oTools.VaultPath = Path.Combine(Path.GetTempPath(), "settings-vault-" + Guid.NewGuid().ToString("N"));
            string sErr = "";
            Assert.Equal(1, Shell.Login.LogIn(ref oTools, "ADMIN", ref sErr));
            Directory.CreateDirectory(Path.Combine(Application.LocalUserAppDataPath, "Cache"));
            return oTools;
        }

        private static T Find<T>(Control oParent, string sName) where T : Control
        {
            Control[] aoFound = oParent.Controls.Find(sName, true);
            Assert.NotEmpty(aoFound);
            return (T)aoFound[0];
        }

        private static object Scalar(Tools oTools, string sSql)
        {
            DataSet oDs = new DataSet();
            string sErr = "";
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*, " + sSql }, ref oDs, ref sErr));
            return oDs.Tables[0].Rows.Count == 0 ? null : oDs.Tables[0].Rows[0][0];
        }

        // Acts on the topmost modal window the code opens on this thread (a dialog or a message box) until fnStep returns true;
        // disposing the timer ends it.
        private static Timer OnModal(Func<Form, bool> fnStep)
        {
            Timer oTimer = new Timer { Interval = 200 };
            bool bBusy = false;
            oTimer.Tick += (s, e) =>
            {
                if (bBusy) return;
                bBusy = true;
                Form oTop = null;
                foreach (Form oFrm in Application.OpenForms)
                    if (oFrm.Modal && oFrm.Visible) oTop = oFrm;
                try
                {
                    if (oTop != null && fnStep(oTop)) oTimer.Stop();
                }
                catch (Exception)
                {
                    // not the window the step expects (e.g. an error message): close it and stop
                    oTimer.Stop();
                    oTop.DialogResult = DialogResult.Cancel;
                }
                bBusy = false;
            };
            oTimer.Start();
            return oTimer;
        }

        private static ToolStripItem MenuItem(Tools oTools, string sText)
        {
            ToolStripMenuItem mnuSettings = new ToolStripMenuItem("Settings");
            Shell.SettingsMenu.AddItems(mnuSettings, oTools, null);
            foreach (ToolStripItem oItem in mnuSettings.DropDownItems)
                if (oItem.Text == sText) return oItem;
            throw new ArgumentException(sText);
        }

        private static ToolStripItem FindItem(Control oParent, string sName)
        {
            foreach (ToolStrip oStrip in Strips(oParent))
                if (oStrip.Items.ContainsKey(sName)) return oStrip.Items[sName];
            throw new ArgumentException(sName);
        }

        private static System.Collections.Generic.IEnumerable<ToolStrip> Strips(Control oParent)
        {
            foreach (Control oCtl in oParent.Controls)
            {
                if (oCtl is ToolStrip) yield return (ToolStrip)oCtl;
                foreach (ToolStrip oStrip in Strips(oCtl)) yield return oStrip;
            }
        }

        private static int NewDocument(Tools oTools, string sRevNo)
        {
            int iDocId = 0;
            string sErr = "";
            Assert.Equal(1, oTools.GetNextID("NEXT_IDOC_ID", "SYS_COUNTERS", ref iDocId, ref sErr));
            TestDb.Execute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, DOC_DESCRIPTION, INT_REV_NO, REV_NO_VALUE, DOC_STATUS) VALUES (@id, @no, 'settings test', 0, @rev, 0)",
                "id", iDocId, "no", "ST-" + iDocId, "rev", sRevNo);
            return iDocId;
        }

        [Fact]
        public void DocumentSettingSavedIsReadBackWhenTheWindowOpensAgain()
        {
            Tools oTools = LoggedIn();
            // the page reads this flag as a number, and the chunk size in KB (10 to 10000)
            TestDb.Execute("UPDATE CONFIG_DOC SET ALLOW_STATUS_INDPNDNT_LCS = 0 WHERE ALLOW_STATUS_INDPNDNT_LCS IS NULL");
            TestDb.Execute("UPDATE SYS_CONFIG SET FILE_CHUNK_SIZE = 1024 WHERE FILE_CHUNK_SIZE NOT BETWEEN 10 AND 10000");
            ToolStripMenuItem mnuSettings = new ToolStripMenuItem("Settings");
            Shell.SettingsMenu.AddItems(mnuSettings, oTools, null);
            ToolStripItem mnuDocumentSettings = mnuSettings.DropDownItems[0];
            bool bHide = false, bReadBack = false;

            using (OnModal(oFrm =>
            {
                CheckBox chkHide = Find<CheckBox>(oFrm, "chkHideRevisionRequired");
                bHide = !chkHide.Checked;
                chkHide.Checked = bHide;
                oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnOK").PerformClick()));
                return true;
            }))
                mnuDocumentSettings.PerformClick();
            Assert.Equal(bHide ? 1 : 0, Convert.ToInt32(Scalar(oTools, "SELECT HIDE_REVISION_REQUIRED FROM CONFIG_DOC")));

            using (OnModal(oFrm =>
            {
                bReadBack = Find<CheckBox>(oFrm, "chkHideRevisionRequired").Checked;
                oFrm.DialogResult = DialogResult.Cancel;
                return true;
            }))
                mnuDocumentSettings.PerformClick();
            Assert.Equal(bHide, bReadBack);
        }

        [Fact]
        public void PrintRequestIsStoredWithTheCopiesAskedAndRefusedOverTheMaximum()
        {
            Tools oTools = LoggedIn();
            int iDocId = NewDocument(oTools, "A");
            TestDb.Execute("UPDATE SYS_CONFIG SET PR_DEFAULT_COPIES = 1, PR_MAX_COPIES = 3, PR_MAX_OPEN_REQ = 100000");
            TestDb.Execute("INSERT INTO PRINT_PURPOSE_MSTR (PURPOSE_ID, PURPOSE_DESC) SELECT 1, 'For review' WHERE NOT EXISTS (SELECT 1 FROM PRINT_PURPOSE_MSTR)");
            PrintManager oPrintManager = new PrintManager(ref oTools);
            string sErr = "";
            bool bRefused = false;

            // five copies: Send shows the limit and keeps the request open; the user then cancels it
            int iStep = 0;
            using (OnModal(oFrm =>
            {
                if (oFrm is frmPrintRequest && iStep == 0)
                {
                    iStep = 1;
                    Find<ComboBox>(oFrm, "cboPrintPurpose").SelectedIndex = 0;
                    Find<NumericUpDown>(oFrm, "nudNoOfCopies").Value = 5;
                    Find<TextBox>(oFrm, "txtComments").Text = "over the limit";
                    oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnSend").PerformClick()));
                    return false;
                }
                if (!(oFrm is frmPrintRequest))
                {
                    bRefused = iStep == 1;
                    oFrm.DialogResult = DialogResult.OK;
                    iStep = 2;
                    return false;
                }
                if (iStep == 2)
                {
                    oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnCancel").PerformClick()));
                    return true;
                }
                return false;
            }))
                Assert.Equal(-1, oPrintManager.SendPrintRequest(iDocId, 0, ref sErr));
            Assert.True(bRefused);
            Assert.Equal(0L, Convert.ToInt64(Scalar(oTools, "SELECT COUNT(*) FROM PRINT_MANAGER WHERE IDOC_ID = " + iDocId)));

            // two copies are within the limit and stored as asked
            using (OnModal(oFrm =>
            {
                Find<ComboBox>(oFrm, "cboPrintPurpose").SelectedIndex = 0;
                Find<NumericUpDown>(oFrm, "nudNoOfCopies").Value = 2;
                Find<TextBox>(oFrm, "txtComments").Text = "for the site";
                oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnSend").PerformClick()));
                return true;
            }))
                Assert.Equal(1, oPrintManager.SendPrintRequest(iDocId, 0, ref sErr));
            Assert.Equal(2, Convert.ToInt32(Scalar(oTools, "SELECT COPIES FROM PRINT_MANAGER WHERE PRINT_STATUS = 0 AND IDOC_ID = " + iDocId)));
        }

        [Fact]
        public void WhereUsedListsTheTaskTheDocumentIsLinkedTo()
        {
            Tools oTools = LoggedIn();
            // the screen names its headings by these captions
            TestDb.Execute("INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES (576, 'Task'), (577, 'Part'), (578, 'BOM'), (580, 'Project'), (581, 'Correspondence'), (582, 'Xref'), " +
                "(583, 'Transmittal'), (584, 'MOM'), (585, 'ReferencedDocuments'), (586, 'CR'), (587, 'CN') ON CONFLICT (MSG_NO) DO NOTHING");
            int iDocId = NewDocument(oTools, "B");
            int iTaskId = 0;
            string sErr = "";
            Assert.Equal(1, oTools.GetNextID("NEXT_TASK_ID", "SYS_COUNTERS", ref iTaskId, ref sErr));
            TestDb.Execute("INSERT INTO WBS_DETAILS (TASK_ID, TASK_NAME) VALUES (@id, @name)", "id", iTaskId, "name", "Pump layout " + iTaskId);
            TestDb.Execute("INSERT INTO WBS_OBJECTS (TASK_ID, OBJECT_ID, OBJECT_TYPE, LINK_TYPE) VALUES (@task, @doc, 0, 1)", "task", iTaskId, "doc", iDocId);

            using (frmDocumentUsageInformation oFrm = new frmDocumentUsageInformation(iDocId, 0, ref oTools))
            {
                oFrm.Show();
                DataTable oDtMain = (DataTable)Find<DevExpress.XtraGrid.GridControl>(oFrm, "gridControl1").DataSource;
                DataRow[] aoTasks = oDtMain.Rows[1].GetChildRows("DocTask");
                Assert.Single(aoTasks);
                Assert.Equal("Pump layout " + iTaskId, aoTasks[0]["TASK_NAME"].ToString());
            }
        }

        [Fact]
        public void WhereUsedShowsTheDrawingThatReferencesTheDocumentUnderItsXrefHeading()
        {
            Tools oTools = LoggedIn();
            int iRef = NewDocument(oTools, "B"), iMain = NewDocument(oTools, "A");
            TestDb.Execute("INSERT INTO DOC_INFO_REV (IDOC_ID, INT_REV_NO, REV_NO_VALUE) VALUES (@d, 0, 'B')", "d", iRef);
            TestDb.Execute("INSERT INTO DOC_INFO_LINKS (IDOC_ID, INT_REV_NO, X_IDOC_ID, X_INT_REV_NO) VALUES (@m, 0, @r, 0)", "m", iMain, "r", iRef);
            using (frmDocumentUsageInformation oFrm = new frmDocumentUsageInformation(iRef, 0, ref oTools))
            {
                oFrm.Show();
                DevExpress.XtraGrid.GridControl oGrid = Find<DevExpress.XtraGrid.GridControl>(oFrm, "gridControl1");
                ((DevExpress.XtraGrid.Views.Grid.GridView)oGrid.MainView).FocusedRowHandle = 3;
                DataGridView oDetail = ((SplitContainer)oGrid.Controls[0]).Panel2.Controls.OfType<DataGridView>().Single();
                Assert.Equal(new[] { "ST-" + iMain }, oDetail.Rows.Cast<DataGridViewRow>().Select(r => ((DataRowView)r.DataBoundItem)["DOC_NO"].ToString()));
            }
        }

        [Fact]
        public void ViewerDefaultsSavedAreReadBackWhenTheWindowOpensAgain()
        {
            Tools oTools = LoggedIn();
            ToolStripItem mnuViewerDefaults = MenuItem(oTools, "&Viewer Defaults...");
            bool bSent = false;
            object oPageArea = null;

            // the three lists must be chosen; OK stores them and answers with a message
            using (OnModal(oFrm =>
            {
                if (!(oFrm is frmViewerDefaults)) { oFrm.DialogResult = DialogResult.OK; return true; }
                if (bSent) return false;
                bSent = true;
                Find<ComboBox>(oFrm, "cboPrintUnits").SelectedIndex = 1;
                Find<ComboBox>(oFrm, "cboPageArea").SelectedItem = Shared.Enumerators.AutoView.PageArea.MarginArea;
                Find<ComboBox>(oFrm, "cboDocumentPages").SelectedIndex = 0;
                oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnOk").PerformClick()));
                return false;
            }))
                mnuViewerDefaults.PerformClick();
            Assert.Equal(1, Convert.ToInt32(Scalar(oTools, "SELECT PAGE_AREA FROM SYS_CONFIG")));

            using (OnModal(oFrm =>
            {
                oPageArea = Find<ComboBox>(oFrm, "cboPageArea").SelectedItem;
                oFrm.DialogResult = DialogResult.Cancel;
                return true;
            }))
                mnuViewerDefaults.PerformClick();
            Assert.Equal(Shared.Enumerators.AutoView.PageArea.MarginArea, oPageArea);
        }

        [Fact]
        public void LinkFileTypeAddedIsListedWhenTheWindowOpensAgain()
        {
            Tools oTools = LoggedIn();
            ToolStripItem mnuLinkFileTypes = MenuItem(oTools, "&Link File Types...");
            string sExtension = ".L" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            int iStep = 0;
            DataView oDvListed = null;

            // Add opens the details; its OK stores the type and hides the details, which ends that dialog
            using (OnModal(oFrm =>
            {
                if (oFrm is frmLinkFileTypes && iStep == 0)
                {
                    iStep = 1;
                    oFrm.BeginInvoke((Action)(() => FindItem(oFrm, "btnAdd").PerformClick()));
                    return false;
                }
                if (oFrm is frmLinkFileTypesDetails && iStep == 1)
                {
                    iStep = 2;
                    Find<TextBox>(oFrm, "txtExtension").Text = sExtension;
                    Find<TextBox>(oFrm, "txtFileType").Text = "Drawing";
                    Find<CheckBox>(oFrm, "chkAllowLinking").Checked = true;
                    oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnOk").PerformClick()));
                    return false;
                }
                if (oFrm is frmLinkFileTypes && iStep == 2)
                {
                    oFrm.DialogResult = DialogResult.Cancel;
                    return true;
                }
                return false;
            }))
                mnuLinkFileTypes.PerformClick();
            Assert.Equal(1, Convert.ToInt32(Scalar(oTools, "SELECT ALLOW_LINKING FROM DOC_LINK_TYPES WHERE EXTENSION = '" + sExtension + "'")));

            using (OnModal(oFrm =>
            {
                oDvListed = (DataView)Find<DevExpress.XtraTreeList.TreeList>(oFrm, "xtlLinks").DataSource;
                oFrm.DialogResult = DialogResult.Cancel;
                return true;
            }))
                mnuLinkFileTypes.PerformClick();
            oDvListed.RowFilter = "EXTENSION = '" + sExtension + "'";
            Assert.Equal(1, oDvListed.Count);
        }

        [Fact]
        public void PenSettingSavedUnderANameKeepsItsWidths()
        {
            Tools oTools = LoggedIn();
            ToolStripItem mnuPens = MenuItem(oTools, "&Pen Settings...");
            string sName = "Thin " + Guid.NewGuid().ToString("N").Substring(0, 6);
            int iStep = 0;

            // the default widths, one changed, saved as a new pen under a name
            using (OnModal(oFrm =>
            {
                if (oFrm is frmConfigurepensettings && iStep == 0)
                {
                    iStep = 1;
                    DataView oDvPens = (DataView)Find<DevExpress.XtraGrid.GridControl>(oFrm, "grdPenDetails").DataSource;
                    oDvPens.RowFilter = "COLOR_INDEX = 1";
                    oDvPens[0]["PEN_WIDTH"] = 0.02m;
                    oDvPens.RowFilter = "";
                    oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnSaveAs").PerformClick()));
                    return false;
                }
                if (oFrm is frmPenSaving && iStep == 1)
                {
                    iStep = 2;
                    Find<TextBox>(oFrm, "txtName").Text = sName;
                    oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnOK").PerformClick()));
                    return false;
                }
                if (!(oFrm is frmConfigurepensettings) && iStep == 2)
                {
                    iStep = 3;
                    oFrm.DialogResult = DialogResult.OK;
                    return false;
                }
                if (oFrm is frmConfigurepensettings && iStep == 3)
                {
                    oFrm.DialogResult = DialogResult.Cancel;
                    return true;
                }
                return false;
            }))
                mnuPens.PerformClick();
            Assert.Equal(0.02m, Convert.ToDecimal(Scalar(oTools, "SELECT PS.PEN_WIDTH FROM PEN_SETTINGS PS INNER JOIN PEN_SETTINGS_MSTR PM ON PM.PEN_ID = PS.PEN_ID " +
                "WHERE PS.COLOR_INDEX = 1 AND PM.PEN_NAME = '" + sName + "'")));
        }

        [Fact]
        public void CommentingSessionTickedInTheCancelDialogIsCancelledAndTheReviewKept()
        {
            Tools oTools = LoggedIn();
            int iDocId = NewDocument(oTools, "C");
            TestDb.Execute("INSERT INTO DOCUMENT_COMMENTING (LOGIN_NAME, PATH, IDOC_ID, MACHINE_NAME, VERSION_NO) VALUES ('ADMIN', 'C:\\Temp\\a.pdf', @d, 'localhost', 1)", "d", iDocId);
            TestDb.Execute("INSERT INTO DOCUMENT_REVIEW_COMMENTING (LOGIN_NAME, PATH, IDOC_ID, MACHINE_NAME, VERSION_NO) VALUES ('ADMIN', 'C:\\Temp\\review\\a.pdf', @d, 'localhost', 1)", "d", iDocId);
            int iListed = 0;

            // two sessions: the dialog lists both; the commenting one is ticked and cancelled
            using (OnModal(oFrm =>
            {
                if (!(oFrm is frmCancelCommentingReview)) { oFrm.DialogResult = DialogResult.OK; return true; }
                if (iListed > 0) return false;
                DataTable oDtSessions = (DataTable)Find<DevExpress.XtraGrid.GridControl>(oFrm, "grdCancelCommentReview").DataSource;
                iListed = oDtSessions.Rows.Count;
                oDtSessions.Select("SESSION_TYPE = 1")[0]["ICHK"] = 1;
                oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnOk").PerformClick()));
                return false;
            }))
                new Document.DocumentTools(ref oTools).CancelCommentingOrReview(new System.Collections.Generic.List<int> { iDocId });
            Assert.Equal(2, iListed);
            Assert.Equal(0L, Convert.ToInt64(Scalar(oTools, "SELECT COUNT(*) FROM DOCUMENT_COMMENTING WHERE IDOC_ID = " + iDocId)));
            Assert.Equal(1L, Convert.ToInt64(Scalar(oTools, "SELECT COUNT(*) FROM DOCUMENT_REVIEW_COMMENTING WHERE IDOC_ID = " + iDocId)));
        }
    }
}
