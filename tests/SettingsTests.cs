using System;
using System.Data;
using System.IO;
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
    }
}
