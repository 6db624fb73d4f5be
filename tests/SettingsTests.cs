/*
 * Opens the settings windows, print requests, the where-used screen and several other dialogs
 * through the menu items and forms the program uses, then checks the tables afterwards. Most of
 * these windows are modal, so OnModal runs a WinForms timer whose ticks reach the topmost modal
 * window. Each test passes a step function that fills fields, clicks buttons and answers message
 * boxes, often counting its progress in a local iStep. Button clicks that can open a further modal
 * window or close the current one are posted with BeginInvoke, so the tick returns first. Rows are
 * seeded with TestDb.Execute, ids come from the SYS_COUNTERS counters or from random ranges, and
 * results are read back with Scalar.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Document;
using Shared;
using Xunit;

namespace Tests
{
    // The settings windows, the print request and the where-used screen, opened as the program opens them.
    public class SettingsTests
    {
        /// <summary>
        /// The vault path is set before logging in, and the per-user Cache folder is created, so
        /// that windows opened later find both in place.
        /// </summary>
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
            // Unlike the Single lookup in the search tests, this takes the first match. It fails
            // the test only when no control has the name.
            Control[] aoFound = oParent.Controls.Find(sName, true);
            Assert.NotEmpty(aoFound);
            return (T)aoFound[0];
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query returns no rows.
        /// GetData must return 1.
        /// </summary>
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
            // The timer runs on the test's thread. Modal dialogs pump messages, so its ticks keep
            // arriving while a dialog or message box blocks the test.
            Timer oTimer = new Timer { Interval = 200 };
            bool bBusy = false;
            oTimer.Tick += (s, e) =>
            {
                // A step can itself open a modal window whose message loop delivers further ticks.
                // The flag makes those nested ticks return until the running step is done.
                if (bBusy) return;
                bBusy = true;
                Form oTop = null;
                // OpenForms lists forms in the order they were opened, so the last visible modal
                // form is the topmost.
                foreach (Form oFrm in Application.OpenForms)
                    if (oFrm.Modal && oFrm.Visible) oTop = oFrm;
                try
                {
                    if (oTop != null && fnStep(oTop)) oTimer.Stop();
                }
                catch (Exception)
                {
                    // not the window the step expects (e.g. an error message): close the dialogs and stop
                    oTimer.Stop();
                    // The list is copied first, because setting DialogResult closes forms and
                    // changes OpenForms while it is being enumerated.
                    foreach (Form oFrm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                        oFrm.DialogResult = DialogResult.Cancel;
                }
                bBusy = false;
            };
            oTimer.Start();
            return oTimer;
        }

        private static ToolStripItem MenuItem(Tools oTools, string sText)
        {
            // A fresh Settings menu is built for each lookup, and its items are matched by their
            // full Text, ampersand included, for example "&Pen Settings...".
            ToolStripMenuItem mnuSettings = new ToolStripMenuItem("Settings");
            Shell.SettingsMenu.AddItems(mnuSettings, oTools, null);
            foreach (ToolStripItem oItem in mnuSettings.DropDownItems)
                if (oItem.Text == sText) return oItem;
            throw new ArgumentException(sText);
        }

        private static ToolStripItem FindItem(Control oParent, string sName)
        {
            // Returns the first item of that name on any ToolStrip in the tree, and throws when
            // none has it.
            foreach (ToolStrip oStrip in Strips(oParent))
                if (oStrip.Items.ContainsKey(sName)) return oStrip.Items[sName];
            throw new ArgumentException(sName);
        }

        private static System.Collections.Generic.IEnumerable<ToolStrip> Strips(Control oParent)
        {
            // Walks the controls depth first, yielding each ToolStrip before the strips nested
            // inside it.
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
            // The id comes from the NEXT_IDOC_ID counter, and the number is built from it: id 512
            // gives DOC_NO "ST-512". Repeated runs therefore never clash.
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
            // The first item of the Settings menu is the one opened here as the document settings.
            ToolStripItem mnuDocumentSettings = mnuSettings.DropDownItems[0];
            bool bHide = false, bReadBack = false;

            using (OnModal(oFrm =>
            {
                CheckBox chkHide = Find<CheckBox>(oFrm, "chkHideRevisionRequired");
                // The stored flag is inverted, so OK always saves a real change. bHide keeps the
                // value that should now be stored.
                bHide = !chkHide.Checked;
                chkHide.Checked = bHide;
                // Posting the click lets the tick return and clear its busy flag first. A message
                // box opened by OK can then still be answered by a later tick.
                oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnOK").PerformClick()));
                return true;
            }))
                mnuDocumentSettings.PerformClick();
            // A checked box is stored as 1 and an unchecked one as 0.
            Assert.Equal(bHide ? 1 : 0, Convert.ToInt32(Scalar(oTools, "SELECT HIDE_REVISION_REQUIRED FROM CONFIG_DOC")));

            using (OnModal(oFrm =>
            {
                bReadBack = Find<CheckBox>(oFrm, "chkHideRevisionRequired").Checked;
                // The second opening is only read and cancelled, so what it shows can come only
                // from what the first opening saved.
                oFrm.DialogResult = DialogResult.Cancel;
                return true;
            }))
                mnuDocumentSettings.PerformClick();
            Assert.Equal(bHide, bReadBack);
        }

        [Fact]
        public void DocumentSettingsWithTheLifecycleFlagUnsetKeepTheStoredChunkSize()
        {
            Tools oTools = LoggedIn();
            // Every row's lifecycle flag is cleared, so the page loads with that flag unset.
            TestDb.Execute("UPDATE CONFIG_DOC SET ALLOW_STATUS_INDPNDNT_LCS = NULL");
            // The stored chunk size is read before the window opens, to be compared after OK.
            object oChunk = Scalar(oTools, "SELECT FILE_CHUNK_SIZE FROM SYS_CONFIG");
            using (OnModal(oFrm =>
            {
                // a message shown while the page loads is answered first
                if (oFrm.Controls.Find("btnOK", true).Length == 0) { oFrm.DialogResult = DialogResult.OK; return false; }
                // Once btnOK exists, the settings page itself is on top. Clicking OK without
                // changing anything must save the chunk size unchanged.
                oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnOK").PerformClick()));
                return true;
            }))
                MenuItem(oTools, "&Document Settings...").PerformClick();
            Assert.Equal(oChunk.ToString(), Scalar(oTools, "SELECT FILE_CHUNK_SIZE FROM SYS_CONFIG").ToString());
        }

        [Fact]
        public void PrintRequestIsStoredWithTheCopiesAskedAndRefusedOverTheMaximum()
        {
            Tools oTools = LoggedIn();
            int iDocId = NewDocument(oTools, "A");
            // Defaults to 1 copy, with at most 3 copies. The open-request limit is set so high
            // that it never interferes with the copy-limit check.
            TestDb.Execute("UPDATE SYS_CONFIG SET PR_DEFAULT_COPIES = 1, PR_MAX_COPIES = 3, PR_MAX_OPEN_REQ = 100000");
            // A purpose is added only when the table is empty, so SelectedIndex 0 always has an
            // item to select.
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
                    // The refusal counts only when the message came after Send, that is, at step
                    // 1.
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
            // The refused request for five copies stored no row for the document.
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
            // The stored open request, PRINT_STATUS 0, keeps the two copies asked for.
            Assert.Equal(2, Convert.ToInt32(Scalar(oTools, "SELECT COPIES FROM PRINT_MANAGER WHERE PRINT_STATUS = 0 AND IDOC_ID = " + iDocId)));
        }

        // A request for several documents at once (the bulk dialog) keeps the copies asked for each document.
        [Fact]
        public void BulkPrintRequestIsStoredWithTheCopiesAsked()
        {
            Tools oTools = LoggedIn();
            int iDocId = NewDocument(oTools, "A"), iFileId = 0;
            string sErr = "";
            Assert.Equal(1, oTools.GetNextID("NEXT_FILE_ID", "SYS_COUNTERS", ref iFileId, ref sErr));
            // The bulk request works from the document's file, so a FILE_INDEX row is created and
            // attached to the document.
            TestDb.Execute("INSERT INTO FILE_INDEX (FILE_ID, ORIGINAL_F_NAME, FILE_TYPE) VALUES (@f, 'plan.txt', '.TXT')", "f", iFileId);
            TestDb.Execute("UPDATE DOC_INFO SET FILE_ID = @f WHERE IDOC_ID = @id", "f", iFileId, "id", iDocId);
            TestDb.Execute("UPDATE SYS_CONFIG SET PR_DEFAULT_COPIES = 1, PR_MAX_COPIES = 3, PR_MAX_OPEN_REQ = 100000");
            TestDb.Execute("INSERT INTO PRINT_PURPOSE_MSTR (PURPOSE_ID, PURPOSE_DESC) SELECT 1, 'For review' WHERE NOT EXISTS (SELECT 1 FROM PRINT_PURPOSE_MSTR)");
            DataSet oDsList = new DataSet();
            DataTable oDt = oDsList.Tables.Add();
            oDt.Columns.Add("IDOC_ID", typeof(int));
            oDt.Columns.Add("REVISION_NO", typeof(int));
            oDt.Columns.Add("NUMBER_OF_COPIES", typeof(int));
            // One document, at revision 0, asking for 2 copies. The list table names its columns
            // IDOC_ID, REVISION_NO and NUMBER_OF_COPIES.
            oDt.Rows.Add(iDocId, 0, 2);
            using (OnModal(oFrm =>
            {
                // No copies are typed in the dialog. The stored copies must therefore come from
                // NUMBER_OF_COPIES in the list.
                Find<ComboBox>(oFrm, "cboPrintPurpose").SelectedIndex = 0;
                Find<TextBox>(oFrm, "txtComments").Text = "for the site";
                oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnSend").PerformClick()));
                return true;
            }))
                Assert.Equal(1, new PrintManager(ref oTools).SendPrintRequest(oDsList, ref sErr));
            Assert.Equal(2, Convert.ToInt32(Scalar(oTools, "SELECT COPIES FROM PRINT_MANAGER WHERE PRINT_STATUS = 0 AND IDOC_ID = " + iDocId)));
        }

        [Fact]
        public void WhereUsedListsTheTaskTheDocumentIsLinkedTo()
        {
            Tools oTools = LoggedIn();
            // the screen names its headings by these captions
            TestDb.Execute("INSERT INTO SYS_CAPTIONS (MSG_NO, MSG_TEXT) VALUES (576, 'Task'), (577, 'Part'), (578, 'BOM'), (580, 'Project'), (581, 'Correspondence'), (582, 'Xref'), " +
                "(583, 'Transmittal'), (584, 'MOM'), (585, 'ReferencedDocuments'), (586, 'CR'), (587, 'CN') ON CONFLICT (MSG_NO) DO NOTHING");
            int iDocId = NewDocument(oTools, "B");
            int iTaskId = 0;
            string sErr = "";
            Assert.Equal(1, oTools.GetNextID("NEXT_TASK_ID", "SYS_COUNTERS", ref iTaskId, ref sErr));
            TestDb.Execute("INSERT INTO WBS_DETAILS (TASK_ID, TASK_NAME) VALUES (@id, @name)", "id", iTaskId, "name", "Pump layout " + iTaskId);
            // Links the document (OBJECT_TYPE 0) to the new task with LINK_TYPE 1.
            TestDb.Execute("INSERT INTO WBS_OBJECTS (TASK_ID, OBJECT_ID, OBJECT_TYPE, LINK_TYPE) VALUES (@task, @doc, 0, 1)", "task", iTaskId, "doc", iDocId);

            using (frmDocumentUsageInformation oFrm = new frmDocumentUsageInformation(iDocId, 0, ref oTools))
            {
                oFrm.Show();
                // The screen fills its main grid as it is shown, so no modal timer is needed here.
                DataTable oDtMain = (DataTable)Find<DevExpress.XtraGrid.GridControl>(oFrm, "gridControl1").DataSource;
                // Tasks are read as the child rows, through the DocTask relation, of the main
                // table's second row.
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
            // A revision row for the referenced document, and a link from the main document's
            // revision 0 to it, make the main document a user of iRef.
            TestDb.Execute("INSERT INTO DOC_INFO_REV (IDOC_ID, INT_REV_NO, REV_NO_VALUE) VALUES (@d, 0, 'B')", "d", iRef);
            TestDb.Execute("INSERT INTO DOC_INFO_LINKS (IDOC_ID, INT_REV_NO, X_IDOC_ID, X_INT_REV_NO) VALUES (@m, 0, @r, 0)", "m", iMain, "r", iRef);
            using (frmDocumentUsageInformation oFrm = new frmDocumentUsageInformation(iRef, 0, ref oTools))
            {
                oFrm.Show();
                DevExpress.XtraGrid.GridControl oGrid = Find<DevExpress.XtraGrid.GridControl>(oFrm, "gridControl1");
                ((DevExpress.XtraGrid.Views.Grid.GridView)oGrid.MainView).FocusedRowHandle = 3;
                DataGridView oDetail = ((SplitContainer)oGrid.Controls[0]).Panel2.Controls.OfType<DataGridView>().Single();
                // The detail list must hold only the main drawing, identified by its number.
                Assert.Equal(new[] { "ST-" + iMain }, oDetail.Rows.Cast<DataGridViewRow>().Select(r => ((DataRowView)r.DataBoundItem)["DOC_NO"].ToString()));
            }
        }

        [Fact]
        public void ReplyListedWhereTheLetterIsUsedIsDetachedFromIt()
        {
            Tools oTools = LoggedIn();
            TestDb.Execute("INSERT INTO SYS_CAPTIONS (MSG_NO, MSG_TEXT) VALUES (576, 'Task'), (577, 'Part'), (578, 'BOM'), (580, 'Project'), (581, 'Correspondence'), (582, 'Xref'), " +
                "(583, 'Transmittal'), (584, 'MOM'), (585, 'ReferencedDocuments'), (586, 'CR'), (587, 'CN') ON CONFLICT (MSG_NO) DO NOTHING");
            // a letter and the correspondence that replies to it
            int iLetter = NewDocument(oTools, "A"), iReply = NewDocument(oTools, "A");
            // Each correspondence row uses its document's id as its CORR_ID. The update then makes
            // the reply a child of the letter.
            TestDb.Execute("INSERT INTO DOC_CORRESPONDENCE (CORR_ID, IDOC_ID) VALUES (@a, @a), (@b, @b)", "a", iLetter, "b", iReply);
            TestDb.Execute("UPDATE DOC_CORRESPONDENCE SET PARENT_CORR_ID = @a WHERE CORR_ID = @b", "a", iLetter, "b", iReply);
            using (frmDocumentUsageInformation oFrm = new frmDocumentUsageInformation(iLetter, 0, ref oTools))
            {
                oFrm.Show();
                DevExpress.XtraGrid.GridControl oGrid = Find<DevExpress.XtraGrid.GridControl>(oFrm, "gridControl1");
                ((DevExpress.XtraGrid.Views.Grid.GridView)oGrid.MainView).FocusedRowHandle = 2;
                // under the correspondence heading the user clicks the reply in the detail grid, right-clicks it and detaches it
                DataGridView oDetail = ((SplitContainer)oGrid.Controls[0]).Panel2.Controls.OfType<DataGridView>().Single();
                oDetail.Focus();
                // The current cell is the reply's first visible cell, as a user's click would
                // select it.
                oDetail.CurrentCell = oDetail.Rows.Cast<DataGridViewRow>().Single(r => ((DataRowView)r.DataBoundItem)["IDOC_ID"].ToString() == iReply.ToString()).Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                // The right mouse button is sent through the protected OnMouseDown, because the
                // context menu acts on the detail grid's current row.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oDetail, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                // Every modal window is answered: Yes where the window has a Yes button, otherwise
                // OK. The step never returns true, so the timer runs until it is disposed.
                using (OnModal(f => { f.DialogResult = f.Controls.OfType<Button>().Any(b => b.Text == "Yes") ? DialogResult.Yes : DialogResult.OK; return false; }))
                    ((ToolStripMenuItem)typeof(frmDocumentUsageInformation).GetField("tsmDetach", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oFrm)).PerformClick();
            }
            // The reply no longer has a parent. The query returns no row, so Scalar returns null.
            Assert.Null(Scalar(oTools, "SELECT PARENT_CORR_ID FROM DOC_CORRESPONDENCE WHERE PARENT_CORR_ID IS NOT NULL AND CORR_ID = " + iReply));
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
                // Any window other than frmViewerDefaults is the message shown after OK. Answering
                // it ends the step.
                if (!(oFrm is frmViewerDefaults)) { oFrm.DialogResult = DialogResult.OK; return true; }
                // Ticks that arrive while the posted OK is still pending must not fill the lists a
                // second time.
                if (bSent) return false;
                bSent = true;
                Find<ComboBox>(oFrm, "cboPrintUnits").SelectedIndex = 1;
                Find<ComboBox>(oFrm, "cboPageArea").SelectedItem = Shared.Enumerators.AutoView.PageArea.MarginArea;
                Find<ComboBox>(oFrm, "cboDocumentPages").SelectedIndex = 0;
                oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnOk").PerformClick()));
                return false;
            }))
                mnuViewerDefaults.PerformClick();
            // Choosing MarginArea stores PAGE_AREA as 1.
            Assert.Equal(1, Convert.ToInt32(Scalar(oTools, "SELECT PAGE_AREA FROM SYS_CONFIG")));

            using (OnModal(oFrm =>
            {
                oPageArea = Find<ComboBox>(oFrm, "cboPageArea").SelectedItem;
                oFrm.DialogResult = DialogResult.Cancel;
                return true;
            }))
                mnuViewerDefaults.PerformClick();
            // Reopening shows the stored page area selected, read from the combo box before
            // cancelling.
            Assert.Equal(Shared.Enumerators.AutoView.PageArea.MarginArea, oPageArea);
        }

        [Fact]
        public void LinkFileTypeAddedIsListedWhenTheWindowOpensAgain()
        {
            Tools oTools = LoggedIn();
            ToolStripItem mnuLinkFileTypes = MenuItem(oTools, "&Link File Types...");
            // The extension is made unique, for example ".LA1B2C3", so the lookups by extension
            // below find only this type.
            string sExtension = ".L" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            int iStep = 0;
            DataView oDvListed = null;

            // Add opens the details; its OK stores the type and hides the details, which ends that dialog
            using (OnModal(oFrm =>
            {
                if (oFrm is frmLinkFileTypes && iStep == 0)
                {
                    iStep = 1;
                    // Add is a ToolStrip item, not a Button, so it is found through FindItem.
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
                // Step 2 is reached once the details dialog has closed, with the list window on
                // top again. Cancelling it ends the run.
                if (oFrm is frmLinkFileTypes && iStep == 2)
                {
                    oFrm.DialogResult = DialogResult.Cancel;
                    return true;
                }
                return false;
            }))
                mnuLinkFileTypes.PerformClick();
            // The added type is stored with ALLOW_LINKING 1 because its box was ticked.
            Assert.Equal(1, Convert.ToInt32(Scalar(oTools, "SELECT ALLOW_LINKING FROM DOC_LINK_TYPES WHERE EXTENSION = '" + sExtension + "'")));

            using (OnModal(oFrm =>
            {
                oDvListed = (DataView)Find<DevExpress.XtraTreeList.TreeList>(oFrm, "xtlLinks").DataSource;
                oFrm.DialogResult = DialogResult.Cancel;
                return true;
            }))
                mnuLinkFileTypes.PerformClick();
            // The list's DataView is filtered to the new extension after the window has closed.
            // One matching row shows it was loaded when the window opened.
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
            object oOpenedOn = null;
            // Adds three named pens with ids following the current maximum: a maximum of 7 gives
            // pens 8, 9 and 10, named "Saved 1" to "Saved 3".
            TestDb.Execute("INSERT INTO PEN_SETTINGS_MSTR (PEN_ID, PEN_NAME) SELECT (SELECT COALESCE(MAX(PEN_ID), 0) FROM PEN_SETTINGS_MSTR) + I, 'Saved ' || I FROM generate_series(1, 3) I");

            // the list opens on Default (ahead of the saved pens, whose widths it shows); its widths, one changed, saved as a new pen under a name
            using (OnModal(oFrm =>
            {
                if (oFrm is frmConfigurepensettings && iStep == 0)
                {
                    iStep = 1;
                    oOpenedOn = Find<ComboBox>(oFrm, "cboPens").SelectedValue;
                    DataView oDvPens = (DataView)Find<DevExpress.XtraGrid.GridControl>(oFrm, "grdPenDetails").DataSource;
                    // The filter narrows the view to colour index 1 so that its width can be
                    // changed. It is cleared again so that Save As sees every row.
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
                // At step 2, any window other than the pen settings is the message that follows
                // saving. It is answered OK.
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
            // The list opened on pen id 0, the Default entry, ahead of the three saved pens.
            Assert.Equal(0, Convert.ToInt32(oOpenedOn));
            // The new pen's width for colour index 1 is stored under the given name as changed:
            // 0.02.
            Assert.Equal(0.02m, Convert.ToDecimal(Scalar(oTools, "SELECT PS.PEN_WIDTH FROM PEN_SETTINGS PS INNER JOIN PEN_SETTINGS_MSTR PM ON PM.PEN_ID = PS.PEN_ID " +
                "WHERE PS.COLOR_INDEX = 1 AND PM.PEN_NAME = '" + sName + "'")));
        }

        [Fact]
        public void PenSettingDeletedWhileInMillimetresShowsTheDefaultsInMillimetres()
        {
            Tools oTools = LoggedIn();
            // The next free pen id, one more than the current maximum, is given to a pen named
            // 'Gone'.
            int iPenId = Convert.ToInt32(Scalar(oTools, "SELECT COALESCE(MAX(PEN_ID), 0) + 1 FROM PEN_SETTINGS_MSTR"));
            TestDb.Execute("INSERT INTO PEN_SETTINGS_MSTR (PEN_ID, PEN_NAME) VALUES (@p, 'Gone')", "p", iPenId);
            object oShown = null;
            // Setting SelectedValue or SelectedIndex from code does not raise
            // SelectionChangeCommitted. The protected OnSelectionChangeCommitted is therefore
            // invoked by reflection to run the form's handlers as a user's choice would.
            MethodInfo oCommit = typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic);
            // the saved pen is picked, millimetres chosen, and the pen deleted: the list falls back to Default
            using (OnModal(oFrm =>
            {
                if (!(oFrm is frmConfigurepensettings)) return false;
                ComboBox cboPens = Find<ComboBox>(oFrm, "cboPens"), cboUnits = Find<ComboBox>(oFrm, "cboUnits");
                cboPens.SelectedValue = iPenId;
                oCommit.Invoke(cboPens, new object[] { EventArgs.Empty });
                cboUnits.SelectedIndex = 1;
                oCommit.Invoke(cboUnits, new object[] { EventArgs.Empty });
                Find<Button>(oFrm, "btnDelete").PerformClick();
                DataView oDvPens = (DataView)Find<DevExpress.XtraGrid.GridControl>(oFrm, "grdPenDetails").DataSource;
                oDvPens.RowFilter = "COLOR_INDEX = 1";
                oShown = oDvPens[0]["PEN_WIDTH"];
                oFrm.DialogResult = DialogResult.Cancel;
                return true;
            }))
                MenuItem(oTools, "&Pen Settings...").PerformClick();
            // After the delete, the Default width for colour index 1 is shown in millimetres,
            // 0.254, compared to six decimal places.
            Assert.Equal(0.254, Convert.ToDouble(oShown), 6);
        }

        [Fact]
        public void CommentingSessionTickedInTheCancelDialogIsCancelledAndTheReviewKept()
        {
            Tools oTools = LoggedIn();
            int iDocId = NewDocument(oTools, "C");
            // One commenting session and one review session for the same document and version. The
            // cancel dialog lists both.
            TestDb.Execute("INSERT INTO DOCUMENT_COMMENTING (LOGIN_NAME, PATH, IDOC_ID, MACHINE_NAME, VERSION_NO) VALUES ('ADMIN', 'C:\\Temp\\a.pdf', @d, 'localhost', 1)", "d", iDocId);
            TestDb.Execute("INSERT INTO DOCUMENT_REVIEW_COMMENTING (LOGIN_NAME, PATH, IDOC_ID, MACHINE_NAME, VERSION_NO) VALUES ('ADMIN', 'C:\\Temp\\review\\a.pdf', @d, 'localhost', 1)", "d", iDocId);
            int iListed = 0;

            // two sessions: the dialog lists both; the commenting one is ticked and cancelled
            using (OnModal(oFrm =>
            {
                // Any window other than the cancel dialog is the message after OK. Answering it
                // ends the run.
                if (!(oFrm is frmCancelCommentingReview)) { oFrm.DialogResult = DialogResult.OK; return true; }
                if (iListed > 0) return false;
                DataTable oDtSessions = (DataTable)Find<DevExpress.XtraGrid.GridControl>(oFrm, "grdCancelCommentReview").DataSource;
                iListed = oDtSessions.Rows.Count;
                // Ticks ICHK on the row whose SESSION_TYPE is 1, the commenting session. The
                // review row stays unticked.
                oDtSessions.Select("SESSION_TYPE = 1")[0]["ICHK"] = 1;
                oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnOk").PerformClick()));
                return false;
            }))
                new Document.DocumentTools(ref oTools).CancelCommentingOrReview(new System.Collections.Generic.List<int> { iDocId });
            Assert.Equal(2, iListed);
            // Only the commenting session is removed. The review session for the document is kept.
            Assert.Equal(0L, Convert.ToInt64(Scalar(oTools, "SELECT COUNT(*) FROM DOCUMENT_COMMENTING WHERE IDOC_ID = " + iDocId)));
            Assert.Equal(1L, Convert.ToInt64(Scalar(oTools, "SELECT COUNT(*) FROM DOCUMENT_REVIEW_COMMENTING WHERE IDOC_ID = " + iDocId)));
        }

        [Fact]
        public void FileTypeRestrictedForADocumentLevelIsStoredAndListedAgain()
        {
            Tools oTools = LoggedIn();
            // The level key is drawn from 700000..799999, and the file type id comes from its
            // counter.
            int iGeno = 700000 + Math.Abs(Guid.NewGuid().GetHashCode() % 100000), iFileType = 0;
            string sErr = "";
            Assert.Equal(1, oTools.GetNextID("NEXT_WRENCH_FILE_TYPE_ID", "SYS_COUNTERS", ref iFileType, ref sErr));
            // a document level (leaf, CORR_SOURCE 0) with its LEVEL_MASTER row, and a file type
            TestDb.Execute("INSERT INTO GENEALOGY (GENO_KEY, GENEALOGY_STRING, OBJECT, PARENT_GENO_KEY, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, IS_HIDDEN_IN_TREE) VALUES (@g, @c, 0, 0, 1, @c, @c, 0)", "g", iGeno, "c", "R" + iGeno);
            TestDb.Execute("INSERT INTO DP_LEVEL_DOC (GENO_KEY, GENO_CORRES, CORR_SOURCE) VALUES (@g, 0, 0)", "g", iGeno);
            TestDb.Execute("INSERT INTO LEVEL_MASTER (LEVEL_NUMBER, OBJECT) SELECT 1, 0 WHERE NOT EXISTS (SELECT 1 FROM LEVEL_MASTER WHERE LEVEL_NUMBER = 1 AND OBJECT = 0)");
            TestDb.Execute("INSERT INTO WRENCH_FILE_TYPE_MASTER (FILE_TYPE_ID, FILE_TYPE, DESCRIPTION, IS_RESTRICTED) VALUES (@f, @t, 'test', 0)", "f", iFileType, "t", ".R" + iFileType);
            object oListed = null;
            // The first pass marks the file type restricted and applies. The second reopens the
            // form and only reads the flag, which shows what was stored.
            for (int iPass = 0; iPass < 2; iPass++)
                using (frmFileTypeCustomizeModule oFrm = new frmFileTypeCustomizeModule(ref oTools))
                {
                    // Showing the form raises a message, and the modal timer answers it with OK.
                    using (OnModal(oMsg => { oMsg.DialogResult = DialogResult.OK; return true; }))
                        oFrm.Show();
                    DevExpress.XtraTreeList.TreeList xtlExplorer = Find<DevExpress.XtraTreeList.TreeList>(oFrm, "xtlExplorer");
                    DevExpress.XtraTreeList.TreeList xtlFileTypes = Find<DevExpress.XtraTreeList.TreeList>(oFrm, "xtlResitrictedFileTypes");
                    // the level's file types for the main document, as focusing the level shows them
                    xtlExplorer.FocusedNode = xtlExplorer.FindNodeByFieldValue("GENO_KEY", iGeno);
                    DevExpress.XtraTreeList.Nodes.TreeListNode oNode = xtlFileTypes.FindNodeByFieldValue("FILE_TYPE_ID", iFileType);
                    // Breaking out of the loop still disposes the form, through the using.
                    if (iPass == 1) { oListed = oNode["IS_RESTRICTED"]; break; }
                    oNode["IS_RESTRICTED"] = 1;
                    using (OnModal(oMsg => { oMsg.DialogResult = DialogResult.OK; return true; }))
                        Find<Button>(oFrm, "btnApply").PerformClick();
                }
            // The restriction is stored for this level and file type, with OBJECT_TYPE 10 and
            // OBJECT_SUB_TYPE 18.
            Assert.Equal(1, Convert.ToInt32(Scalar(oTools, "SELECT IS_RESTRICTED FROM RESTRICTED_FILE_TYPE_DTLS WHERE OBJECT_TYPE = 10 AND OBJECT_SUB_TYPE = 18 AND OBJECT_ID = " + iGeno + " AND FILE_TYPE_ID = " + iFileType)));
            Assert.Equal(1, Convert.ToInt32(oListed));
        }

        [Fact]
        public void FileTypeRestrictedForADocumentLevelIsRefusedWhenAFileOfItIsChosenThere()
        {
            Tools oTools = LoggedIn();
            int iGeno = 700000 + Math.Abs(Guid.NewGuid().GetHashCode() % 100000), iFileType = 0;
            string sErr = "", sShown = null;
            Assert.Equal(1, oTools.GetNextID("NEXT_WRENCH_FILE_TYPE_ID", "SYS_COUNTERS", ref iFileType, ref sErr));
            TestDb.Execute("INSERT INTO WRENCH_FILE_TYPE_MASTER (FILE_TYPE_ID, FILE_TYPE, DESCRIPTION, IS_RESTRICTED) VALUES (@f, @t, 'test', 0)", "f", iFileType, "t", ".R" + iFileType);
            // the main document's restriction as the customisation screen stores it for the level
            TestDb.Execute("INSERT INTO RESTRICTED_FILE_TYPE_DTLS (OBJECT_TYPE, OBJECT_ID, OBJECT_SUB_TYPE, FILE_TYPE_ID, IS_RESTRICTED) VALUES (10, @g, 18, @f, 1)", "g", iGeno, "f", iFileType);
            // The file's extension is the lower-case form of the stored type: type ".R57" matches
            // a file ending ".r57".
            string sFile = Path.Combine(Path.GetTempPath(), "restricted" + Guid.NewGuid().ToString("N") + ".r" + iFileType);
            File.WriteAllText(sFile, "x");
            // the add screen as My documents opens it for the level it last added to; the file chosen in the open dialog
            using (frmAddDocument oFrm = new frmAddDocument(ref oTools) { DocGenKey = iGeno, CallingFromMyDocWorksspace = 1 })
            {
                oFrm.Show();
                using (OnModal(oTop =>
                {
                    // A message box has msgbox_text. The open-file dialog's window has no such
                    // field, so a null field identifies it.
                    FieldInfo fiText = oTop.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (fiText == null)
                    {
                        // The file dialog is reached through the window's private owner field. The
                        // path is typed into the dialog's file name box, and Open is clicked as a
                        // user would.
                        object oDialog = oTop.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oTop);
                        ((Control)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oDialog)).Text = sFile;
                        oTop.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                        return false;
                    }
                    sShown = (string)fiText.GetValue(oTop);
                    oTop.DialogResult = DialogResult.OK;
                    return true;
                }))
                    Find<Button>(oFrm, "btnSelectFile").PerformClick();
                // The refused file is not taken into the add screen's file name box.
                Assert.NotEqual(sFile, Find<TextBox>(oFrm, "txtFN").Text);
            }
            // The text the box showed is message M_17647.
            Assert.Equal(WMsg.MsgManager.GetMessage("M_17647"), sShown);
        }

        [Fact]
        public void StampAddedAndThenEditedIsStored()
        {
            Tools oTools = LoggedIn();
            ToolStripItem mnuDocumentSettings = MenuItem(oTools, "&Document Settings...");
            string sText = "S" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Configure Stamp of the document settings: the first time a stamp is added, the second time its position is changed
            foreach (string sPosition in new[] { "TOP", "BOTTOM" })
            {
                int iStep = 0;
                using (OnModal(oFrm =>
                {
                    // The first tick reaches the document settings and posts a click on Configure
                    // Stamp.
                    if (iStep == 0) { iStep = 1; oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnConfigureStamp").PerformClick())); return false; }
                    if (oFrm is Utilities.frmStampingConfiguration && iStep == 1)
                    {
                        iStep = 2;
                        DataGridView grdStamps = ((Utilities.frmStampingConfiguration)oFrm).grdStamps;
                        // Defaults to the grid's new row. The second pass finds the row the first
                        // pass saved with the same text and edits that row instead.
                        int iRow = grdStamps.NewRowIndex;
                        foreach (DataGridViewRow oRow in grdStamps.Rows)
                            if (Convert.ToString(oRow.Cells["stamp_text"].Value) == sText) iRow = oRow.Index;
                        grdStamps.CurrentCell = grdStamps.Rows[iRow].Cells["stamp_text"];
                        grdStamps.Rows[iRow].Cells["stamp_text"].Value = sText;
                        grdStamps.Rows[iRow].Cells["position"].Value = sPosition;
                        oFrm.BeginInvoke((Action)(() => ((Utilities.frmStampingConfiguration)oFrm).btnSave.PerformClick()));
                        return false;
                    }
                    // At step 2, any window other than the stamping form is the message after
                    // Save. Steps 3 and 4 then cancel the stamping form and the settings window.
                    if (iStep == 2 && !(oFrm is Utilities.frmStampingConfiguration)) { iStep = 3; oFrm.DialogResult = DialogResult.OK; return false; }
                    if (iStep == 3 && oFrm is Utilities.frmStampingConfiguration) { iStep = 4; oFrm.DialogResult = DialogResult.Cancel; return false; }
                    if (iStep == 4) { oFrm.DialogResult = DialogResult.Cancel; return true; }
                    return false;
                }))
                    mnuDocumentSettings.PerformClick();
                // After each pass the stored position is the one just set: TOP after the add,
                // BOTTOM after the edit.
                Assert.Equal(sPosition, Convert.ToString(Scalar(oTools, "SELECT POSITION FROM STAMP_CONFIG WHERE STAMP_TEXT = '" + sText + "'")));
            }
        }

        [Fact]
        public void PendingReplicationCopiesTheFileToTheServersVault()
        {
            Tools oTools = LoggedIn();
            int iDocId = NewDocument(oTools, "D"), iFileId = 0;
            string sErr = "", sName = "r" + iDocId + ".txt";
            string sSiteVault = Path.Combine(Path.GetTempPath(), "settings-site-" + Guid.NewGuid().ToString("N"));
            Assert.Equal(1, oTools.GetNextID("NEXT_FILE_ID", "SYS_COUNTERS", ref iFileId, ref sErr));
            Directory.CreateDirectory(oTools.VaultPath);
            // The file is written into the Tools vault folder, which the copy reads from.
            File.WriteAllText(Path.Combine(oTools.VaultPath, sName), "replicated");
            // the document's file kept on one server, and a request to replicate it to a second one
            TestDb.Execute("INSERT INTO SERVER_MST (SERVER_ID, ALLOW_REPLICATION, DISABLED, SERVER_DESC, SERVER_VAULT_PATH) VALUES (@a, 1, 0, 'main', ''), (@b, 1, 0, 'site', @v)",
                "a", iFileId * 10 + 1, "b", iFileId * 10 + 2, "v", sSiteVault);
            TestDb.Execute("INSERT INTO FILE_INDEX (FILE_ID, ORIGINAL_F_NAME, VAULT_PATH, SERVER_ID) VALUES (@f, @n, @n, @s)", "f", iFileId, "n", sName, "s", iFileId * 10 + 1);
            TestDb.Execute("UPDATE DOC_INFO SET FILE_ID = @f WHERE IDOC_ID = @d", "f", iFileId, "d", iDocId);
            // A pending replica request, STATUS 0, for the site server.
            TestDb.Execute("INSERT INTO FILE_REPLICA (FILE_ID, SERVER_ID, LAST_ACCESSED, STATUS) VALUES (@f, @s, now(), 0)", "f", iFileId, "s", iFileId * 10 + 2);
            int iStep = 0;
            using (OnModal(oFrm =>
            {
                // The document settings open first. Their btnReplicate opens the pending
                // replication requests.
                if (iStep == 0) { iStep = 1; oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnReplicate").PerformClick())); return false; }
                if (oFrm is frmPendingReplRequests && iStep == 1)
                {
                    iStep = 2;
                    var gvFiles = (DevExpress.XtraGrid.Views.Grid.GridView)Find<DevExpress.XtraGrid.GridControl>(oFrm, "grdReplicationDetails").MainView;
                    // Only the row of this test's file is selected, so the replication copies just
                    // that file.
                    for (int h = 0; h < gvFiles.RowCount; h++)
                        if (Convert.ToInt32(gvFiles.GetDataRow(h)["FILE_ID"]) == iFileId) gvFiles.SelectRow(h);
                    oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnReplicate").PerformClick()));
                    return false;
                }
                if (iStep == 2 && !(oFrm is frmPendingReplRequests)) { iStep = 3; oFrm.DialogResult = DialogResult.OK; return false; }
                if (iStep == 3 && oFrm is frmPendingReplRequests) { iStep = 4; oFrm.DialogResult = DialogResult.Cancel; return false; }
                if (iStep == 4) { oFrm.DialogResult = DialogResult.Cancel; return true; }
                return false;
            }))
                MenuItem(oTools, "&Document Settings...").PerformClick();
            // The copy lands in the site server's vault folder under the file's stored name.
            Assert.Equal("replicated", File.ReadAllText(Path.Combine(sSiteVault, sName)));
            // The replica row now carries the vault path and STATUS 2.
            Assert.Equal(2, Convert.ToInt32(Scalar(oTools, "SELECT STATUS FROM FILE_REPLICA WHERE VAULT_PATH = '" + sName + "' AND FILE_ID = " + iFileId)));
        }

        [Fact]
        public void DocumentFieldMappedInATextTemplateIsSaved()
        {
            Tools oTools = LoggedIn();
            int iTemplateId = 700000 + Math.Abs(Guid.NewGuid().GetHashCode() % 100000);
            TestDb.Execute("INSERT INTO TEMPLATE_HDR (TEMPLATE_ID, TEMPLATE_NAME, TEMPLATE_TYPE) VALUES (@t, @n, 'TXT')", "t", iTemplateId, "n", "Text " + iTemplateId);
            using (frmTemplateCharMapDetails oFrm = new frmTemplateCharMapDetails(ref oTools) { TemplateID = iTemplateId, TemplateName = "Text " + iTemplateId, TemplateFileType = "TXT" })
            {
                oFrm.Show();
                // Add Single: the document number from the Document fields
                using (OnModal(oPick =>
                {
                    var gvChars = (DevExpress.XtraGrid.Views.Grid.GridView)Find<DevExpress.XtraGrid.GridControl>(oPick, "grdDefCharSelect").MainView;
                    // The selection is cleared first, so only the DOC_NO field is selected when
                    // Select is clicked.
                    gvChars.ClearSelection();
                    for (int h = 0; h < gvChars.RowCount; h++)
                        if (gvChars.GetDataRow(h)["FIELD_NAME"].ToString() == "DOC_NO") gvChars.SelectRow(h);
                    oPick.BeginInvoke((Action)(() => Find<Button>(oPick, "btnSelect").PerformClick()));
                    return true;
                }))
                    Find<Button>(oFrm, "btnAddSinge").PerformClick();
                // the dialog ended by Hide(): enabled again as the shell's watcher does (HiddenDialogs)
                oFrm.Enabled = true;
                DevExpress.XtraTreeList.TreeList xtlDP = Find<DevExpress.XtraTreeList.TreeList>(oFrm, "xtlDP");
                // The mapped field appears under the Document module as the first node.
                Assert.Equal("Document", xtlDP.Nodes[0]["MODULE"].ToString());
                xtlDP.Nodes[0]["BOOKMARK_MSG"] = "DOCNO";
                // The message after Save is answered OK. The step never returns true, so every
                // message is answered until the timer is disposed.
                using (OnModal(oMsg => { oMsg.DialogResult = DialogResult.OK; return false; }))
                    Find<Button>(oFrm, "btnSave").PerformClick();
            }
            // The mapping is stored for object type 0 and field DOC_NO, with the bookmark typed.
            Assert.Equal("DOCNO", Convert.ToString(Scalar(oTools, "SELECT BOOKMARK_MSG FROM TEMPLATE_DTL WHERE OBJECT_TYPE = 0 AND WRENCH_FIELD = 'DOC_NO' AND TEMPLATE_ID = " + iTemplateId)));
        }

        [Fact]
        public void CustomFieldMappingRemovedForOneClassKeepsTheOtherClasssMapping()
        {
            Tools oTools = LoggedIn();
            int iTemplateId = 700000 + Math.Abs(Guid.NewGuid().GetHashCode() % 100000);
            TestDb.Execute("INSERT INTO TEMPLATE_HDR (TEMPLATE_ID, TEMPLATE_NAME, TEMPLATE_TYPE) VALUES (@t, @n, 'TXT')", "t", iTemplateId, "n", "Text " + iTemplateId);
            // The random template id is reused as the characteristic id and as the first class id.
            TestDb.Execute("INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, DATA_TYPE) VALUES (@c, 'Weight', 0)", "c", iTemplateId);
            // the same characteristic mapped under two classes of the template
            foreach (int iClass in new[] { iTemplateId, iTemplateId + 1 })
            {
                TestDb.Execute("INSERT INTO CUSTOM_CLASS_MSTR (CLASS_ID, CLASS_NAME) VALUES (@k, @n)", "k", iClass, "n", "Class " + iClass);
                TestDb.Execute("INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID) VALUES (@k, @c)", "k", iClass, "c", iTemplateId);
                TestDb.Execute("INSERT INTO TEMPLATE_DTL_CUSTOM (TEMPLATE_ID, CLASS_ID, CHAR_ID, CHAR_MODE) VALUES (@t, @k, @c, 0)", "t", iTemplateId, "k", iClass, "c", iTemplateId);
            }
            object oKept;
            using (frmTemplateCharMapDetails oFrm = new frmTemplateCharMapDetails(ref oTools) { TemplateID = iTemplateId, TemplateName = "Text " + iTemplateId, TemplateFileType = "TXT" })
            {
                oFrm.Show();
                DevExpress.XtraTreeList.TreeList xtlCDP = Find<DevExpress.XtraTreeList.TreeList>(oFrm, "xtlCDP");
                xtlCDP.Selection.Clear();
                // Only the first node is selected for removal. The second node's class is recorded
                // as the one that must remain.
                xtlCDP.Nodes[0].Selected = true;
                oKept = xtlCDP.Nodes[1]["CLASS_ID"];
                Find<Button>(oFrm, "btnRemovePro").PerformClick();
            }
            // One mapping row remains, and it belongs to the class that was not selected.
            Assert.Equal(oKept.ToString(), Convert.ToString(Scalar(oTools, "SELECT CLASS_ID FROM TEMPLATE_DTL_CUSTOM WHERE TEMPLATE_ID = " + iTemplateId)));
        }

        [Fact]
        public void ScaleFactorEditedUnderADecimalCommaIsStored()
        {
            Tools oTools = LoggedIn();
            string sFileType = ".E" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            TestDb.Execute("INSERT INTO CONFIG_PRINT_PAPERSIZE (SHEET_SIZE, UNITS, PER_MILLIMETER, FILE_TYPE, PEN_ID) VALUES (1, 1, 1, @f, 0)", "f", sFileType);
            System.Globalization.CultureInfo oCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma. The previous culture is restored in
            // finally so that later code on this thread is unaffected.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            int iStep = 0;
            try
            {
                // the user's row is double-clicked in the list and its scale factor typed as 2,5
                using (OnModal(oFrm =>
                {
                    if (oFrm is frmViewerDefaults && iStep == 0)
                    {
                        iStep = 1;
                        DevExpress.XtraGrid.GridControl grdScale = Find<DevExpress.XtraGrid.GridControl>(oFrm, "grdscalefactors");
                        var gvScale = (DevExpress.XtraGrid.Views.Grid.GridView)grdScale.MainView;
                        gvScale.ClearSelection();
                        for (int h = 0; h < gvScale.RowCount; h++)
                            if (gvScale.GetDataRow(h)["FILE_TYPE"].ToString() == sFileType) gvScale.SelectRow(h);
                        // The double click is raised through the protected OnDoubleClick on the
                        // grid and posted, so the scale factor dialog it opens is handled by a
                        // later tick.
                        oFrm.BeginInvoke((Action)(() => typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grdScale, new object[] { EventArgs.Empty })));
                        return false;
                    }
                    if (oFrm is frmScaleFactor && iStep == 1)
                    {
                        iStep = 2;
                        Find<TextBox>(oFrm, "txtScaleFactor").Text = "2,5";
                        oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnSave").PerformClick()));
                        return false;
                    }
                    // At step 2 the scale factor dialog, still on top after Save, is cancelled.
                    // The viewer defaults are cancelled next, which ends the run.
                    if (iStep == 2 && oFrm is frmScaleFactor) { oFrm.DialogResult = DialogResult.Cancel; return false; }
                    if (iStep == 2 && oFrm is frmViewerDefaults) { oFrm.DialogResult = DialogResult.Cancel; return true; }
                    return false;
                }))
                    MenuItem(oTools, "&Viewer Defaults...").PerformClick();
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = oCulture;
            }
            // "2,5" typed under the comma culture is stored as 2.5 in the UNITS column of the row
            // for this file type.
            Assert.Equal(2.5m, Convert.ToDecimal(Scalar(oTools, "SELECT UNITS FROM CONFIG_PRINT_PAPERSIZE WHERE FILE_TYPE = '" + sFileType + "'")));
        }

        [Fact]
        public void ScaleFactorOfTwoAndAHalfIsStoredAsGiven()
        {
            Tools oTools = LoggedIn();
            string sFileType = ".S" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            int iStep = 0;
            using (OnModal(oFrm =>
            {
                // The first tick clicks btnScalefactor on the viewer defaults, which opens an
                // empty scale factor dialog for a new entry.
                if (oFrm is frmViewerDefaults && iStep == 0) { iStep = 1; oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnScalefactor").PerformClick())); return false; }
                if (oFrm is frmScaleFactor && iStep == 1)
                {
                    iStep = 2;
                    Find<TextBox>(oFrm, "txtFileType").Text = sFileType;
                    Find<TextBox>(oFrm, "txtScaleFactor").Text = "2.5";
                    Find<TextBox>(oFrm, "txtUnitsPer").Text = "1";
                    oFrm.BeginInvoke((Action)(() => Find<Button>(oFrm, "btnAdd").PerformClick()));
                    return false;
                }
                // At step 2, any window other than the scale factor dialog is the message after
                // Add. Steps 3 and 4 then cancel the scale factor dialog and the viewer defaults.
                if (iStep == 2 && !(oFrm is frmScaleFactor)) { iStep = 3; oFrm.DialogResult = DialogResult.OK; return false; }
                if (iStep == 3 && oFrm is frmScaleFactor) { iStep = 4; oFrm.DialogResult = DialogResult.Cancel; return false; }
                if (iStep == 4 && oFrm is frmViewerDefaults) { oFrm.DialogResult = DialogResult.Cancel; return true; }
                return false;
            }))
                MenuItem(oTools, "&Viewer Defaults...").PerformClick();
            // A new row for the file type stores the 2.5 typed as its scale factor in UNITS.
            Assert.Equal(2.5m, Convert.ToDecimal(Scalar(oTools, "SELECT UNITS FROM CONFIG_PRINT_PAPERSIZE WHERE FILE_TYPE = '" + sFileType + "'")));
        }
    }
}
