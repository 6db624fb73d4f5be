/*
 * Drives the shell's workspaces end to end against the test database. Each test logs in with its
 * own temporary vault, seeds documents, routings and related rows through AddDocument, RouteTo and
 * direct SQL, then opens frmMain and works its workspaces from a polling loop. WithMainWindow
 * pumps the message loop until a condition holds, while a WinForms timer answers the modal
 * dialogs. ClickOnDocumentRows builds on it to select grid rows and click a private menu item
 * reached by reflection. Results are read back by SQL through Value or Scalar, or from captured
 * message texts and control state. RouteTo gives each routing the document id plus 9000 as run and
 * routing id, and later queries rely on that.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Document;
using Shared;
using Shell;
using Xunit;

namespace Tests
{
    // The workspaces, opened as the shell opens them: the main window starts into the document workspace,
    // its Documents menu opens my documents.
    public class WorkspaceTests
    {
        /// <summary>
        /// Each call builds a fresh Tools with a vault folder of its own, logs sLogin in (LogIn
        /// must return 1), then loads the session and the file icons and sets Hooks. The error of
        /// LoadSession is not checked.
        /// </summary>
        private static Tools LoggedIn(string sLogin = "ADMIN")
        {
            Tools oTools = TestDb.NewTools();
            // A GUID in N format is 32 hex digits, so vault folders of different calls never share
            // a path.
            oTools.VaultPath = Path.Combine(Path.GetTempPath(), "workspace-vault-" + Guid.NewGuid().ToString("N"));
            string sErr = "";
            Assert.Equal(1, Login.LogIn(ref oTools, sLogin, ref sErr));
            oTools.LoadSession(ref sErr);
            oTools.LoadFilesIcons(null);
            Hooks.Set(ref oTools);
            Directory.CreateDirectory(Path.Combine(Application.LocalUserAppDataPath, "Cache"));
            return oTools;
        }

        // A document with its file in the vault, saved as the add-document screen saves it; returns its id.
        private static int AddDocument(Tools oTools, string sDocNo, string sExt = ".txt")
        {
            // The temp file is named by the document number, so two calls with the same number
            // write the same file.
            string sPath = Path.Combine(Path.GetTempPath(), sDocNo + sExt), sUrl = "", sErr = "";
            File.WriteAllText(sPath, "pump layout");
            int iEncrypted = 0;
            // UploadFile must return 1; it gives back the file's vault URL and its encrypted flag
            // by ref, and both are used in the input row below.
            Assert.Equal(1, new Nucleus_GateWay.cFileManager(ref oTools).UploadFile(sPath, ref sUrl, ref iEncrypted, ref sErr, 1, null));
            Nucleus_GateWay.cDocument oDoc = new Nucleus_GateWay.cDocument(ref oTools);
            DataSet oDs = null;
            // GetSchema_Document fills oDs with the tables the add operation reads; only
            // INPUT_MAIN gets a row here.
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success, oDoc.GetSchema_Document(NucleusEnumerators.Document.Operations.ADD_DOCUMENT, ref oDs, ref sErr));
            DataRow oDr = oDs.Tables["INPUT_MAIN"].NewRow();
            oDr["PROCESS_ID"] = 1;
            oDr["GENO_KEY"] = 1;
            oDr["DOC_NO"] = sDocNo;
            oDr["SHEET_NO"] = "1";
            oDr["DOC_DESCRIPTION"] = "Pump layout";
            oDr["REV_NO_VALUE"] = "A";
            oDr["FILE_URL"] = sUrl;
            oDr["FILE_NAME"] = Path.GetFileName(sPath);
            oDr["SOURCE_FILE_LOCATION"] = sPath;
            oDr["IS_ENCRYPTED"] = 0;
            oDr["DOC_TYPE"] = 1;
            oDr["RELEASED_ON"] = "NULL";
            oDs.Tables["INPUT_MAIN"].Rows.Add(oDr);
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success, oDoc.AddDocument(ref oDs, ref sErr, true, true));
            // The new document id is read from the same input row after AddDocument, so
            // AddDocument writes IDOC_ID back into it.
            return Convert.ToInt32(oDs.Tables["INPUT_MAIN"].Rows[0]["IDOC_ID"]);
        }

        // Sends the document to the user's workflow inbox, which the document workspace lists.
        private static void RouteTo(int iDocId, string sLogin)
        {
            // Run and routing ids are both the document id plus 9000, for example document 123456
            // gives run and routing 132456. The run is on team 1 with status 0, at stage 1, and
            // has one open routing row from ADMIN to sLogin.
            TestDb.Execute("INSERT INTO WF_RUN (RUN_ID, OBJECT_ID, OBJECT_TYPE, WF_TEAM_ID, STATUS) VALUES (@r, @d, 'DOC', 1, 0)", "r", iDocId + 9000, "d", iDocId);
            TestDb.Execute("INSERT INTO WF_RUN_STAGE_STATUS (ROUTING_ID, RUN_ID, STAGE_ID, STATUS) VALUES (@g, @r, 1, 0)", "g", iDocId + 9000, "r", iDocId + 9000);
            TestDb.Execute("INSERT INTO WF_RUN_ROUTING_HISTORY (RUN_ID, ROUTING_ID, ROUTING_SUB_ID, SENT_BY, SENT_TO, STATUS, ROUTE_STATUS, IS_READ) VALUES (@r, @g, 1, 'ADMIN', @to, 0, 0, 0)",
                "r", iDocId + 9000, "g", iDocId + 9000, "to", sLogin);
        }

        // Opens the document workspace as the shell does, selects the rows of the documents and clicks the named menu item; the window stays until fnDone says so.
        private static void ClickOnDocumentRows(Tools oTools, int[] aiDocIds, string sMenuItem, List<string> lstShown = null, Func<Form, bool> fnAnswer = null, Func<bool> fnDone = null)
        {
            // The callback below is polled many times; bAsked makes the refresh happen once and
            // bClicked makes the click happen once.
            bool bClicked = false, bAsked = false;
            WithMainWindow(oTools, oMain =>
            {
                frmDocumentWorkspace oWorkspace = oMain.OpenDocumentWorkspace();
                if (!bAsked)
                {
                    bAsked = true;
                    // oDsDocuments is cleared before AutoRefreshWS, so a non-null value later
                    // shows that the refresh has filled it again.
                    oWorkspace.oDsDocuments = null;
                    ((IDocumentWorkspace)oWorkspace).AutoRefreshWS();
                }
                // Controls.Find with true searches nested controls, and [0] throws when the grid
                // is absent.
                var oView = (DevExpress.XtraGrid.Views.Grid.GridView)((DevExpress.XtraGrid.GridControl)oWorkspace.Controls.Find("grdDocuments", true)[0]).MainView;
                if (!bClicked)
                {
                    // Row handles whose IDOC_ID is among the requested ids; with two ids the click
                    // waits until both rows are listed.
                    List<int> lstHandles = Enumerable.Range(0, oView.DataRowCount).Where(h => aiDocIds.Contains(Convert.ToInt32(oView.GetDataRow(h)["IDOC_ID"]))).ToList();
                    // clicked once the workspace's own fill is done, so that it does not reselect the rows under the click
                    if (lstHandles.Count < aiDocIds.Length || oWorkspace.oDsDocuments == null) return false;
                    // The first listed document gets the focus, and every matching row is added to
                    // the selection.
                    oView.ClearSelection();
                    oView.FocusedRowHandle = lstHandles[0];
                    lstHandles.ForEach(oView.SelectRow);
                    bClicked = true;
                    ((ToolStripItem)Field(oWorkspace, sMenuItem)).PerformClick();
                }
                // Without fnDone the loop ends right after the click; with it, the window stays
                // until fnDone returns true or 60 seconds pass.
                return fnDone == null || fnDone();
            }, lstShown, fnAnswer);
            // bClicked stays false only when the rows never appeared or the fill never finished
            // before the deadline.
            Assert.True(bClicked, "the routed documents were not listed");
        }

        private static object Field(object o, string sName)
        {
            // GetField with Instance and NonPublic finds private fields declared on the runtime
            // type. A name it does not find gives null, and GetValue then throws
            // NullReferenceException.
            return o.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        // Documents of these numbers, routed to ADMIN's workspace.
        private static int[] Routed(Tools oTools, params string[] asDocNos)
        {
            // Each document is added and then routed to ADMIN; ids come back in the order of
            // asDocNos.
            int[] aiDocIds = asDocNos.Select(s => AddDocument(oTools, s)).ToArray();
            foreach (int iDocId in aiDocIds) RouteTo(iDocId, "ADMIN");
            return aiDocIds;
        }

        private static string NewNo()
        {
            // WS- followed by the first 8 hex digits of a new GUID, so numbers from different
            // tests practically never clash.
            return "WS-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        // The first value of the query, read through the program's data method.
        private static string Value(Tools oTools, string sSql)
        {
            DataSet oDs = null;
            string sErr = "";
            // GetData must return 1. Rows[0][0] throws on an empty result, and a DBNull cell
            // becomes an empty string through ToString.
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*," + sSql }, ref oDs, ref sErr));
            return oDs.Tables[0].Rows[0][0].ToString();
        }

        // Runs the main window with dialogs answered OK (the texts of message boxes into lstShown), until bDone says so (or 60 s pass); closes it after.
        // Each dialog is answered once: by fnAnswer when it takes it, by its own OK button (btnOK) when it has one, else with DialogResult OK.
        private static void WithMainWindow(Tools oTools, Func<frmMain, bool> bDone, List<string> lstShown = null, Func<Form, bool> fnAnswer = null)
        {
            // Forms already answered; Add returns false for a form seen before, so each dialog
            // gets one answer even though it stays open across several ticks.
            HashSet<Form> setAnswered = new HashSet<Form>();
            // One deadline serves both the answering timer and the polling loop below.
            DateTime dtEnd = DateTime.Now.AddSeconds(60);
            // A WinForms timer ticks on the UI thread whenever its message loop runs, whether the
            // loop is pumped by DoEvents below or by the modal loop of a dialog a click opened.
            System.Windows.Forms.Timer oAnswer = new System.Windows.Forms.Timer { Interval = 200 };
            oAnswer.Tick += (s, e) =>
            {
                // answered from the message loop, so that the dialogs a click opens are answered in turn; a dialog still open when the time is up is cancelled
                foreach (Form oFrm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    if (DateTime.Now > dtEnd) oFrm.DialogResult = DialogResult.Cancel;
                    else if (setAnswered.Add(oFrm))
                        oFrm.BeginInvoke((Action)(() =>
                        {
                            // fnAnswer has the first chance; returning true means it dealt with
                            // the form itself.
                            if (fnAnswer != null && fnAnswer(oFrm)) return;
                            // btnOK is read as a private field; the ?. leaves oOK null for forms
                            // without one.
                            Button oOK = oFrm.GetType().GetField("btnOK", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(oFrm) as Button;
                            if (oOK != null)
                            {
                                oOK.PerformClick();
                                return;
                            }
                            // msgbox_text is the private field read as the message box's text. A
                            // form without it adds an empty string, because Convert.ToString of a
                            // null object returns one.
                            lstShown?.Add(Convert.ToString(oFrm.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(oFrm)));
                            // Setting DialogResult on a modal form closes it and returns OK to the
                            // code that showed it.
                            oFrm.DialogResult = DialogResult.OK;
                        }));
            };
            // The timer starts before frmMain is built, so dialogs opened while the window is made
            // or shown are answered too.
            oAnswer.Start();
            frmMain oMain = new frmMain(ref oTools);
            try
            {
                oMain.Show();
                // bDone runs before every pump, the first time right after Show, so a condition
                // that already holds ends the loop at once.
                while (!bDone(oMain) && DateTime.Now < dtEnd)
                {
                    // DoEvents handles pending messages, including the timer's ticks and the
                    // BeginInvoke calls queued above, then the thread sleeps 50 ms.
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
            }
            finally
            {
                // The finally also runs when an assertion inside bDone throws, so the timer stops
                // and the window is closed and disposed.
                oAnswer.Stop();
                oMain.Close();
                oMain.Dispose();
            }
        }

        /// <summary>
        /// The cast with as gives null when the grid is bound to something other than a DataView;
        /// Lists handles that null.
        /// </summary>
        private static DataView GridRows(Form oWorkspace, string sGrid)
        {
            var oGrid = (DevExpress.XtraGrid.GridControl)oWorkspace.Controls.Find(sGrid, true)[0];
            return oGrid.DataSource as DataView;
        }

        private static bool Lists(DataView oDv, int iDocId)
        {
            // IDOC_ID is compared as text, so the column's numeric type does not matter.
            return oDv != null && oDv.Cast<DataRowView>().Any(r => r["IDOC_ID"].ToString() == iDocId.ToString());
        }

        [Fact]
        public void TheDocumentWorkspaceListsTheRoutedDocumentsThroughItsAsynchronousFill()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "WS-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            RouteTo(iDocId, "ADMIN");
            int iOther = AddDocument(oTools, "WS-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // A routing to another user must not show up in ADMIN's workspace.
            RouteTo(iOther, "SOMEONE_ELSE");
            frmDocumentWorkspace oWorkspace = null;
            bool bAsked = false;
            WithMainWindow(oTools, oMain =>
            {
                // The workspace is opened on the first poll only and kept for the checks after the
                // loop.
                if (oWorkspace == null) oWorkspace = oMain.OpenDocumentWorkspace();
                if (!bAsked)
                {
                    bAsked = true;
                    // Clearing oDsDocuments before the refresh makes its reassignment the sign
                    // that the asynchronous fill is done.
                    oWorkspace.oDsDocuments = null;
                    ((IDocumentWorkspace)oWorkspace).AutoRefreshWS();
                }
                // The loop ends as soon as the fill has produced a DataSet, or after 60 seconds.
                return oWorkspace.oDsDocuments != null;
            });
            Assert.NotNull(oWorkspace.oDsDocuments);
            Assert.Contains(oWorkspace.oDsDocuments.Tables[0].Rows.Cast<DataRow>(), r => r["IDOC_ID"].ToString() == iDocId.ToString());
            Assert.DoesNotContain(oWorkspace.oDsDocuments.Tables[0].Rows.Cast<DataRow>(), r => r["IDOC_ID"].ToString() == iOther.ToString());
        }

        [Fact]
        public void MyDocumentsListsWhatTheUserCreatedOrHoldsCheckedOut()
        {
            Tools oTools = LoggedIn();
            int iMine = AddDocument(oTools, "MY-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            int iHeld = AddDocument(oTools, "MY-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            int iOthers = AddDocument(oTools, "MY-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // Two of the three documents are made another user's, so only iMine is ADMIN's by
            // creation.
            TestDb.Execute("UPDATE DOC_INFO SET CREATED_BY = 'SOMEONE_ELSE', LAST_EDITED_BY = 'SOMEONE_ELSE' WHERE IDOC_ID IN (@a, @b)", "a", iHeld, "b", iOthers);
            // iHeld is ADMIN's only through its file being checked out to ADMIN.
            TestDb.Execute("UPDATE FILE_INDEX SET COUT_BY = 'ADMIN' WHERE FILE_ID = (SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = @a)", "a", iHeld);
            DataView oDv = null;
            WithMainWindow(oTools, oMain =>
            {
                oDv = GridRows(oMain.OpenMyDocuments(), "grdMyDoc");
                // Polling ends once iMine is listed; the other two are checked on the same view
                // afterwards.
                return Lists(oDv, iMine);
            });
            Assert.True(Lists(oDv, iMine));
            Assert.True(Lists(oDv, iHeld));
            Assert.False(Lists(oDv, iOthers));
        }

        [Fact]
        public void TheSubmittalWorkspaceOpensFromTheMenuWithItsDetailsGroup()
        {
            Tools oTools = LoggedIn();
            List<string> lstDetails = null;
            WithMainWindow(oTools, oMain =>
            {
                // The submittal workspace sits in a frmWorkspaceHost; the details group is found
                // by name in the host's navigation bar, and Single throws if it is not there
                // exactly once.
                frmWorkspaceHost oHost = (frmWorkspaceHost)oMain.OpenSubmittals().ParentForm;
                var oDetails = oHost.nbcModule.Groups.Cast<DevExpress.XtraNavBar.NavBarGroup>().Single(g => g.Name == "nbgSbtWS_Details");
                lstDetails = oDetails.ControlContainer.Controls.Cast<Control>().Select(c => c.Text).ToList();
                return true;
            });
            Assert.Contains(lstDetails, s => s.StartsWith("Total Submittal Pending:"));
        }

        [Fact]
        public void TheSubmittalWorkspaceListsThePackagesWithTheirCount()
        {
            Tools oTools = LoggedIn();
            // Random's upper bound is exclusive, so submittal ids run from 1000 to 999999.
            int iId = new Random().Next(1000, 1000000);
            TestDb.Execute("INSERT INTO SUBMITTAL_HEADER (SUBMITTAL_ID, SUBMITTAL_REF_NO, ORDER_ID) VALUES (@id, @no, 1)", "id", iId, "no", "SUB-" + iId);
            DataTable oDt = null;
            string sCount = null;
            WithMainWindow(oTools, oMain =>
            {
                frmSubmittalWorkspace oWorkspace = oMain.OpenSubmittals();
                oDt = ((DevExpress.XtraGrid.GridControl)oWorkspace.Controls.Find("grdSubmittal", true)[0]).DataSource as DataTable;
                sCount = Field<Label>(oWorkspace, "lblSBTCount").Text;
                return true;
            });
            Assert.Contains(oDt.Rows.Cast<DataRow>(), r => r["SUBMITTAL_ID"].ToString() == iId.ToString());
            // The count label has to match the rows of the grid's bound table.
            Assert.Equal("Total Submittal Pending: " + oDt.Rows.Count, sCount);
        }

        // A package of the first project with one file (sFileName) waiting to be registered; returns the package's id.
        private static int NewPackage(Tools oTools, string sFileName)
        {
            // The file and submittal-file ids come from SYS_COUNTERS through GetNextID, which must
            // return 1 for each; the package id is random.
            int iFileId = 0, iSubFileId = 0, iId = new Random().Next(1000, 1000000);
            string sErr = "";
            Assert.Equal(1, oTools.GetNextID("NEXT_FILE_ID", "SYS_COUNTERS", ref iFileId, ref sErr));
            Assert.Equal(1, oTools.GetNextID("NEXT_SUBMITTAL_FILE_ID", "SYS_COUNTERS", ref iSubFileId, ref sErr));
            TestDb.Execute("INSERT INTO FILE_INDEX (FILE_ID, ORIGINAL_F_NAME, FILE_TYPE, DOC_TYPE) VALUES (@f, @n, '.TXT', '1')", "f", iFileId, "n", sFileName);
            TestDb.Execute("INSERT INTO SUBMITTAL_HEADER (SUBMITTAL_ID, SUBMITTAL_REF_NO, ORDER_ID) VALUES (@id, @no, 1)", "id", iId, "no", "SUB-" + iId);
            // The link row gets no IDOC_ID, so RegisterPackage can poll until the registration
            // fills it in.
            TestDb.Execute("INSERT INTO SUBMITTAL_FILES (SUBMITTAL_FILE_ID, SUBMITTAL_ID, FILE_ID) VALUES (@s, @id, @f)", "s", iSubFileId, "id", iId, "f", iFileId);
            return iId;
        }

        // Selects the package in the submittal workspace and clicks the register item sHandler; aStep acts on each dialog that opens.
        private static void RegisterPackage(Tools oTools, int iSubmittalId, string sHandler, Action<Form> aStep)
        {
            // Ticks every 300 ms. Every modal, visible and enabled form is handed to aStep on each
            // tick, with no record of earlier ticks, so aStep may run several times on one form
            // before it closes.
            System.Windows.Forms.Timer oStep = new System.Windows.Forms.Timer { Interval = 300 };
            // each step runs from the message loop, not inside the tick: a dialog it opens keeps the timer ticking
            oStep.Tick += (s, e) => { foreach (Form oFrm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.Enabled).ToList()) oFrm.BeginInvoke((Action)(() => aStep(oFrm))); };
            frmMain oMain = new frmMain(ref oTools);
            try
            {
                oMain.Show();
                frmSubmittalWorkspace oWorkspace = oMain.OpenSubmittals();
                var oView = Field<DevExpress.XtraGrid.Views.Grid.GridView>(oWorkspace, "grvSubmittal");
                // Single asserts that the package is listed exactly once.
                int h = Enumerable.Range(0, oView.DataRowCount).Single(i => oView.GetDataRow(i)["SUBMITTAL_ID"].ToString() == iSubmittalId.ToString());
                oView.ClearSelection();
                oView.FocusedRowHandle = h;
                oView.SelectRow(h);
                oStep.Start();
                // The handler named by sHandler is invoked directly by reflection with null sender
                // and arguments.
                typeof(frmSubmittalWorkspace).GetMethod(sHandler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oWorkspace, new object[] { null, null });
                // the registration goes on in the background after the dialog has closed
                for (DateTime dtEnd = DateTime.Now.AddSeconds(30); Scalar("SELECT COUNT(IDOC_ID) FROM SUBMITTAL_FILES WHERE SUBMITTAL_ID = @id", iSubmittalId) == "0" && DateTime.Now < dtEnd; Thread.Sleep(50))
                    Application.DoEvents();
            }
            finally
            {
                oStep.Stop();
                oMain.Close();
                oMain.Dispose();
            }
        }

        private static string Scalar(string sSql, int iId)
        {
            DataTable oDt = new DataTable();
            // The id is spliced into the SQL by replacing the text @id, so a query with no @id
            // runs unchanged. Rows[0] throws when the query returns no row.
            using (var oAdapter = new Npgsql.NpgsqlDataAdapter(sSql.Replace("@id", iId.ToString()), TestDb.ConnectionString)) oAdapter.Fill(oDt);
            return oDt.Rows[0][0].ToString();
        }

        [Fact]
        public void APackageRegisteredAsExistingDocumentsGivesEachMatchedDocumentItsFile()
        {
            Tools oTools = LoggedIn();
            string sDocNo = "SB-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int iDocId = AddDocument(oTools, sDocNo), iSubmittalId = NewPackage(oTools, sDocNo + ".txt");
            RegisterPackage(oTools, iSubmittalId, "monbiRegisterAsExisting_LinkClicked", oFrm =>
            {
                if (oFrm is frmAutolinkFiles)
                {
                    // match the files by the whole document number
                    Field<RadioButton>(oFrm, "rBtnBasicOption").Checked = true;
                    Field<TextBox>(oFrm, "txtBasicText").Text = "ALL";
                    Field<Button>(oFrm, "btnOK").PerformClick();
                }
                else if (oFrm is frmMultipleReplace)
                {
                    // btnOK is clicked when it is enabled; otherwise the matching option is
                    // clicked, and a later tick finds the form again.
                    if (Field<Button>(oFrm, "btnOK").Enabled) Field<Button>(oFrm, "btnOK").PerformClick();
                    else Field<ToolStripButton>(oFrm, "tsBtnMatchingOption").PerformClick();
                }
                else oFrm.DialogResult = DialogResult.OK;
            });
            // The package file row must now point at the existing document with the same number.
            Assert.Equal(iDocId.ToString(), Scalar("SELECT IDOC_ID FROM SUBMITTAL_FILES WHERE SUBMITTAL_ID = @id", iSubmittalId));
            // The document's FILE_ID must equal the package's file, which shows the file was
            // handed over to the document.
            Assert.Equal(Scalar("SELECT FILE_ID FROM SUBMITTAL_FILES WHERE SUBMITTAL_ID = @id", iSubmittalId), Scalar("SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = @id", iDocId));
        }

        [Fact]
        public void APackageRegisteredAsNewDocumentsAddsADocumentWithItsFile()
        {
            Tools oTools = LoggedIn();
            string sDocNo = "SB-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int iSubmittalId = NewPackage(oTools, "vendor.txt");
            bool bSaved = false;
            RegisterPackage(oTools, iSubmittalId, "monbiRegisterAsNew_LinkClicked", oFrm =>
            {
                // Every form other than the bulk window is accepted with OK.
                if (!(oFrm is frmBulkDocumentHandling)) { oFrm.DialogResult = DialogResult.OK; return; }
                // Ticks after the save leave the form open while bgwAddDocument is busy and close
                // it once the worker is done; bSaved keeps the save from running twice.
                if (bSaved) { if (!Field<System.ComponentModel.BackgroundWorker>(oFrm, "bgwAddDocument").IsBusy) oFrm.Close(); return; }
                bSaved = true;
                // Only the first row of the Documents table is filled in: genealogy 1 with its
                // name, a new number and a description.
                DataRow oDr = Field<DataSet>(oFrm, "oDsGrid").Tables["Documents"].Rows[0];
                oDr["DOCUMENT_GENEALOGYID"] = 1;
                oDr["DOCUMENT_GENEALOGY"] = "DOC";
                oDr["DOCUMENT_NO"] = sDocNo;
                oDr["DOCUMENT_DESC"] = "Vendor drawing";
                typeof(frmBulkDocumentHandling).GetMethod("tbnAddtoWrench_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oFrm, new object[] { null, EventArgs.Empty });
            });
            // IDOC_ID is read after RegisterPackage's polling, so int.Parse fails if no document
            // was linked.
            string sDocId = Scalar("SELECT IDOC_ID FROM SUBMITTAL_FILES WHERE SUBMITTAL_ID = @id", iSubmittalId);
            Assert.Equal(sDocNo, Scalar("SELECT DOC_NO FROM DOC_INFO WHERE IDOC_ID = @id", int.Parse(sDocId)));
            Assert.Equal(Scalar("SELECT FILE_ID FROM SUBMITTAL_FILES WHERE SUBMITTAL_ID = @id", iSubmittalId), Scalar("SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = @id", int.Parse(sDocId)));
        }

        private static T Field<T>(object oObj, string sName)
        {
            // Generic form of Field; the cast throws InvalidCastException when the field holds
            // another type.
            return (T)oObj.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oObj);
        }

        [Fact]
        public void AFilterTypedOverTheDocumentWorkspaceNarrowsItsRows()
        {
            Tools oTools = LoggedIn();
            string sDocNo = "WS-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            RouteTo(AddDocument(oTools, sDocNo), "ADMIN");
            RouteTo(AddDocument(oTools, "WS-" + Guid.NewGuid().ToString("N").Substring(0, 8)), "ADMIN");
            List<string> lstShown = null;
            bool bAsked = false;
            WithMainWindow(oTools, oMain =>
            {
                frmDocumentWorkspace oWorkspace = oMain.OpenDocumentWorkspace();
                // The refresh is asked for once; the later polls only wait for its result.
                if (!bAsked) { bAsked = true; ((IDocumentWorkspace)oWorkspace).AutoRefreshWS(); }
                var oGrid = (DevExpress.XtraGrid.GridControl)oWorkspace.Controls.Find("grdDocuments", true)[0];
                // Both routed documents have to be listed before the filter is set, otherwise the
                // filter would be checked on a partial list.
                if (((DevExpress.XtraGrid.Views.Grid.GridView)oGrid.MainView).DataRowCount < 2) return false;
                ((DevExpress.XtraGrid.Views.Grid.GridView)oGrid.MainView).ActiveFilterString = "[DOC_NO] = '" + sDocNo + "'";
                // The rows actually shown are read from a DataGridView in Panel1 of a
                // SplitContainer, the grid control's first child.
                DataGridView oDgv = ((SplitContainer)oGrid.Controls[0]).Panel1.Controls.OfType<DataGridView>().Single();
                // Each shown row's DOC_NO comes from its bound DataRowView.
                lstShown = oDgv.Rows.Cast<DataGridViewRow>().Select(r => ((DataRowView)r.DataBoundItem)["DOC_NO"].ToString()).ToList();
                return true;
            });
            // Only the filtered document may remain.
            Assert.Equal(new[] { sDocNo }, lstShown);
        }

        [Fact]
        public void AViewSavedFromTheWorkspaceIsListedInItsViewMenuAndApplied()
        {
            Tools oTools = LoggedIn();
            string sName = "View " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // This timer is separate from WithMainWindow's, because here the dialog needs a typed
            // name rather than a plain OK.
            System.Windows.Forms.Timer oSave = new System.Windows.Forms.Timer { Interval = 200 };
            oSave.Tick += (s, e) =>
            {
                Form oFrm = Application.OpenForms.OfType<frmSaveView>().FirstOrDefault();
                if (oFrm == null) return;
                // The timer stops before typing, so the save dialog is answered once.
                oSave.Stop();
                oFrm.Controls.OfType<TextBox>().Single().Text = sName;
                oFrm.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            };
            frmMain oMain = new frmMain(ref oTools);
            try
            {
                oMain.Show();
                frmDocumentWorkspace oWorkspace = oMain.OpenDocumentWorkspace();
                oSave.Start();
                // PerformClick returns after the modal save dialog closes; the timer answers it
                // from within that dialog's own message loop.
                Field<ToolStripMenuItem>(oWorkspace, "tsmCustomViews").PerformClick();
                oSave.Stop();
                // The saved view has to be added to the View drop-down and shown as the selected
                // view.
                Assert.Contains(sName, Field<ToolStripDropDownButton>(oWorkspace, "tsmView").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal("Workspace View: " + sName, Field<Label>(oWorkspace, "lblSelectedView").Text);
            }
            finally
            {
                oMain.Close();
                oMain.Dispose();
            }
        }

        [Fact]
        public void CheckOutFromTheWorkspaceMenuMarksTheDocumentCheckedOut()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "WS-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            RouteTo(iDocId, "ADMIN");
            ClickOnDocumentRows(oTools, new[] { iDocId }, "checkOutToolStripMenuItem");
            DataSet oDs = null;
            string sErr = "";
            // Get_DocumentCheckoutDetails must return 1 and its first row names the checking-out
            // user.
            Assert.Equal(1, new Document.DocumentTools(ref oTools).Get_DocumentCheckoutDetails(iDocId, ref oDs, ref sErr));
            // COUT_BY is trimmed and compared with ignoreCase set to true.
            Assert.Equal("ADMIN", oDs.Tables[0].Rows[0]["COUT_BY"].ToString().Trim(), true);
        }

        [Fact]
        public void OpenCheckedOutFileFromTheWorkspaceMenuNamesTheComputerThatHoldsIt()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "WS-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            RouteTo(iDocId, "ADMIN");
            // The file is checked out to ADMIN under another machine id, so opening it has to name
            // that machine.
            TestDb.Execute("UPDATE FILE_INDEX SET COUT_BY = 'ADMIN', COUT_MCID = 'OTHER-PC', IS_CHECKEDOUT = 1 WHERE FILE_ID = (SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = @a)", "a", iDocId);
            List<string> lstShown = new List<string>();
            ClickOnDocumentRows(oTools, new[] { iDocId }, "tsmOpenCheckOutFile", lstShown);
            // The message box texts gathered by WithMainWindow must include the machine id.
            Assert.Contains(lstShown, s => s != null && s.Contains("OTHER-PC"));
        }

        [Fact]
        public void BulkAddFromMyDocumentsRefusesAFileTypeRestrictedAtTheLevelLastAddedTo()
        {
            Tools oTools = LoggedIn();
            // GetHashCode modulo 100000 lies between -99999 and 99999, so after Math.Abs the level
            // id falls between 700000 and 799999.
            int iGeno = 700000 + Math.Abs(Guid.NewGuid().GetHashCode() % 100000), iFileType = 0;
            string sErr = "", sShown = null;
            bool bSelected = false;
            // A new id from SYS_COUNTERS keeps the file type ".B" plus that id apart from other
            // runs.
            Assert.Equal(1, oTools.GetNextID("NEXT_WRENCH_FILE_TYPE_ID", "SYS_COUNTERS", ref iFileType, ref sErr));
            // The type is not restricted in the master table, so only the level-specific
            // restriction inserted next can refuse it.
            TestDb.Execute("INSERT INTO WRENCH_FILE_TYPE_MASTER (FILE_TYPE_ID, FILE_TYPE, DESCRIPTION, IS_RESTRICTED) VALUES (@f, @t, 'test', 0)", "f", iFileType, "t", ".B" + iFileType);
            TestDb.Execute("INSERT INTO RESTRICTED_FILE_TYPE_DTLS (OBJECT_TYPE, OBJECT_ID, OBJECT_SUB_TYPE, FILE_TYPE_ID, IS_RESTRICTED) VALUES (10, @g, 18, @f, 1)", "g", iGeno, "f", iFileType);
            // the level a document was last added to from my documents, as the add screen keeps it
            TestDb.Execute("DELETE FROM USER_OBJECT_CACHE WHERE LOGIN_NAME = 'ADMIN' AND CACHE_TYPE = 28");
            // Cache type 28 holds the level the add screen remembers; the earlier DELETE leaves
            // this row as the only one, pointing at iGeno.
            TestDb.Execute("INSERT INTO USER_OBJECT_CACHE (LOGIN_NAME, CACHE_TYPE, CACHE_ITEM_TYPE, CACHE_ITEM_ID, CACHE_VALUE, LAST_EDITED_ON) VALUES ('ADMIN', 28, 0, '', @g, now())", "g", iGeno.ToString());
            // The file ends in lower-case .b plus the id, while the refusal is expected to name
            // the type as upper-case .B plus the id.
            string sFile = Path.Combine(Path.GetTempPath(), "bulk" + iGeno + ".b" + iFileType);
            File.WriteAllText(sFile, "x");
            System.Windows.Forms.Timer oStep = new System.Windows.Forms.Timer { Interval = 300 };
            // Select Files in the bulk add window, the file in the open dialog, then the refusal closes the window
            oStep.Tick += (s, e) =>
            {
                // LastOrDefault picks the last open form that is modal, visible and enabled, which
                // is taken as the dialog on top.
                Form oTop = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && f.Enabled);
                // The assignment inside the condition sets bSelected on the first match, so Select
                // Files is queued only once.
                if (oTop is frmBulkDocumentHandling && !bSelected && (bSelected = true))
                    oTop.BeginInvoke((Action)(() => oTop.GetType().GetMethod("navBarItemSelectFiles_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oTop, new object[] { oTop, null })));
                else if (oTop is frmBulkDocumentHandling) oTop.Close();
                else if (oTop != null && oTop.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic) != null)
                {
                    // The refusal's text is kept for the final assertion, then the box is closed
                    // with OK.
                    sShown = (string)oTop.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oTop);
                    oTop.DialogResult = DialogResult.OK;
                }
                else if (oTop != null && oTop.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(oTop) is FileDialog)
                {
                    ((Control)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oTop.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oTop))).Text = sFile;
                    oTop.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                }
            };
            frmMain oMain = new frmMain(ref oTools);
            try
            {
                oMain.Show();
                frmMyDocumentWorkspace oMyDocs = oMain.OpenMyDocuments();
                oStep.Start();
                // AddMultipleDocument is invoked by reflection; the timer's steps run while it is
                // running.
                oMyDocs.GetType().GetMethod("AddMultipleDocument", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oMyDocs, null);
            }
            finally
            {
                oStep.Stop();
                oMain.Close();
            }
            // The refusal must name the restricted file type.
            Assert.Contains(".B" + iFileType, sShown);
        }

        [Fact]
        public void SendACopyPutsTheDocumentInTheRecipientsWorkspaceAndLeavesTheSendersRouting()
        {
            Tools oTools = LoggedIn();
            // ON CONFLICT DO NOTHING keeps the insert harmless when the user already exists.
            TestDb.Execute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED) VALUES ('T_COPY_TO', 'Copy reader', 0) ON CONFLICT DO NOTHING");
            int iDocId = AddDocument(oTools, "WS-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            RouteTo(iDocId, "ADMIN");
            // Reads one user's workspace and keeps only this document's rows; the DataView's
            // filter and ToTable give a new table.
            Func<string, DataTable> fnWorkspace = sLogin =>
            {
                DataSet oDs = null;
                string sErr = "";
                new Nucleus_GateWay.cDocument(ref oTools).GetDocumentWorkspace(sLogin, 0, "", "", ref oDs, ref sErr);
                return new DataView(oDs.Tables[0], "IDOC_ID = " + iDocId, "", DataViewRowState.CurrentRows).ToTable();
            };
            DataSet dsSend = new DataSet();
            // The send form gets ADMIN's row as the object to send.
            dsSend.Tables.Add(fnWorkspace("ADMIN"));
            var oSendTo = new Workflow.frmSendTo(ref oTools, ref dsSend, "DOC", true, NucleusEnumerators.Nucleus_Objects.None);
            System.Windows.Forms.Timer oPick = new System.Windows.Forms.Timer { Interval = 200 };
            oPick.Tick += (s, e) =>
            {
                // The form is matched by type name and visibility; the timer stops once it has
                // been answered.
                Form oFrm = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "frmPickRows" && f.Visible);
                if (oFrm == null) return;
                oPick.Stop();
                var oGrid = oFrm.Controls.OfType<DataGridView>().Single();
                oGrid.ClearSelection();
                // Single asserts that T_COPY_TO appears exactly once in the pick list before it is
                // selected.
                oGrid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["LOGIN_NAME"].Value.ToString() == "T_COPY_TO").Selected = true;
                oFrm.DialogResult = DialogResult.OK;
            };
            oPick.Start();
            oSendTo.Show();
            // btnTo opens the pick list that the timer answers, then btnSend sends the copy; both
            // are reached through private fields.
            foreach (string sButton in new[] { "btnTo", "btnSend" })
                ((Button)typeof(Workflow.frmSendTo).GetField(sButton, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oSendTo)).PerformClick();
            oPick.Stop();
            DataRowCollection aoCopy = fnWorkspace("T_COPY_TO").Rows;
            Assert.Single(aoCopy);
            Assert.Equal("ADMIN", aoCopy[0]["SENT_BY"].ToString());
            // The recipient's row comes from ADMIN with ROUTE_SUB_TYPE 2.
            Assert.Equal(2, Convert.ToInt32(aoCopy[0]["ROUTE_SUB_TYPE"]));
            DataRowCollection aoMine = fnWorkspace("ADMIN").Rows;
            Assert.Single(aoMine);
            // The sender keeps the routing RouteTo made, id plus 9000, and its ROUTE_SUB_TYPE
            // stays DBNull.
            Assert.Equal(iDocId + 9000, Convert.ToInt32(aoMine[0]["ROUTING_ID"]));
            Assert.Equal(DBNull.Value, aoMine[0]["ROUTE_SUB_TYPE"]);
        }

        [Fact]
        public void ReassignOfOneDocumentAtItsSecondStageHandsItsRoutingToThePickedUser()
        {
            Tools oTools = LoggedIn();
            TestDb.Execute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED) VALUES ('T_REASSIGN', 'Stand-in', 0) ON CONFLICT DO NOTHING");
            int iDocId = AddDocument(oTools, NewNo());
            RouteTo(iDocId, "ADMIN");
            // a guided run at its second stage
            TestDb.Execute("UPDATE WF_RUN SET GUIDED_UNGUIDED = 1 WHERE RUN_ID = @r", "r", iDocId + 9000);
            TestDb.Execute("UPDATE WF_RUN_STAGE_STATUS SET STAGE_ID = 2 WHERE RUN_ID = @r", "r", iDocId + 9000);
            TestDb.Execute("UPDATE WF_RUN_ROUTING_HISTORY SET FROM_STAGE_ID = 1, SENT_TO_STAGE_ID = 2 WHERE RUN_ID = @r", "r", iDocId + 9000);
            // Value reads the first row's SENT_TO; RouteTo made a single routing row for this run.
            string sSql = "SELECT SENT_TO FROM WF_RUN_ROUTING_HISTORY WHERE RUN_ID = " + (iDocId + 9000);
            List<string> lstShown = new List<string>();
            ClickOnDocumentRows(oTools, new[] { iDocId }, "tsmReAssign", lstShown, oFrm =>
            {
                // Only the user picker is handled here; returning false leaves other dialogs to
                // the default answers.
                if (oFrm.GetType().Name != "frmSelectUser") return false;
                ((ComboBox)Field(oFrm, "cboUsers")).SelectedValue = "T_REASSIGN";
                ((Button)Field(oFrm, "btnOK")).PerformClick();
                return true;
            }, () => Value(oTools, sSql) != "ADMIN" || lstShown.Count > 0);
            // No message may have been shown, then the routing must name the picked user.
            Assert.Empty(lstShown);
            Assert.Equal("T_REASSIGN", Value(oTools, sSql));
        }

        [Fact]
        public void CheckOutThenCheckInOfTwoSelectedDocumentsGoesThroughTheMultipleDialogs()
        {
            Tools oTools = LoggedIn();
            int[] aiDocs = Routed(oTools, NewNo(), NewNo());
            string sDocs = string.Join(", ", aiDocs);
            ClickOnDocumentRows(oTools, aiDocs, "checkOutToolStripMenuItem");
            // Both documents' files must be checked out to ADMIN after the first click.
            Assert.Equal("2", Value(oTools, "SELECT COUNT(*) FROM DOC_INFO DI JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE FI.COUT_BY = 'ADMIN' AND DI.IDOC_ID IN (" + sDocs + ")"));
            ClickOnDocumentRows(oTools, aiDocs, "checkInToolStripMenuItem");
            // Check-in must clear COUT_BY (null or empty) and raise VERSION_NO to 2 for both.
            Assert.Equal("2", Value(oTools, "SELECT COUNT(*) FROM DOC_INFO DI JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE COALESCE(FI.COUT_BY, '') = '' AND DI.VERSION_NO = 2 AND DI.IDOC_ID IN (" + sDocs + ")"));
        }

        [Fact]
        public void CreateSpecterOfADocumentAndADrawingGivesEachAPdfSpecter()
        {
            Tools oTools = LoggedIn();
            // One document and one drawing extension, so a specter is made from two kinds of file.
            string[] asFiles = { NewNo() + ".docx", NewNo() + ".dwg" };
            // Each name is split into number and extension for AddDocument, for example a name
            // ending in .dwg gives the extension .dwg.
            int[] aiDocs = asFiles.Select(s => AddDocument(oTools, Path.GetFileNameWithoutExtension(s), Path.GetExtension(s))).ToArray();
            foreach (int iDocId in aiDocs) RouteTo(iDocId, "ADMIN");
            List<string> lstShown = new List<string>();
            // Polling ends as soon as the first message box has been answered.
            ClickOnDocumentRows(oTools, aiDocs, "tsmCreateSpectre", lstShown, null, () => lstShown.Count > 0);
            // The expected text is taken from the message manager, so the assertion follows its
            // wording.
            Assert.Contains(WMsg.MsgManager.GetMessage("M_3633"), lstShown);
            for (int i = 0; i < aiDocs.Length; i++)
            {
                // The specter is the file linked to the document by association type 4; its vault
                // path is relative to oTools.VaultPath.
                string sVaultPath = Value(oTools, "SELECT FI.VAULT_PATH FROM DOC_INFO_ASSO A JOIN FILE_INDEX FI ON FI.FILE_ID = A.FILE_ID WHERE A.ASSOCIATION_TYPE = 4 AND A.LINK_OBJECT_ID = " + aiDocs[i]);
                // The specter's content must hold the source file name in parentheses.
                Assert.Contains("(" + asFiles[i] + ")", File.ReadAllText(Path.Combine(oTools.VaultPath, sVaultPath)));
            }
        }

        // Check-in of two documents that are not checked out is refused; the rows stay selected and the left menu stays on.
        [Fact]
        public void RefusedCheckInOfTwoDocumentsLeavesTheLeftMenuEnabled()
        {
            Tools oTools = LoggedIn();
            int[] aiDocs = Routed(oTools, NewNo(), NewNo());
            List<string> lstShown = new List<string>();
            bool bEnabled = false;
            int iSelected = 0;
            // Named argument fnDone skips fnAnswer; it runs after the click and the refusal's
            // message box.
            ClickOnDocumentRows(oTools, aiDocs, "checkInToolStripMenuItem", lstShown, fnDone: () =>
            {
                // Last takes the most recently opened document workspace.
                frmDocumentWorkspace oWorkspace = Application.OpenForms.OfType<frmDocumentWorkspace>().Last();
                bEnabled = ((DevExpress.XtraNavBar.NavBarItem)Field(oWorkspace, "monbiCheckIn")).Enabled;
                iSelected = ((DevExpress.XtraGrid.Views.Grid.GridView)Field(oWorkspace, "gridView1")).SelectedRowsCount;
                return true;
            });
            // The refusal's text must match the message manager's text exactly.
            Assert.Contains(WMsg.MsgManager.GetMessage("M_143"), lstShown);
            // Both rows have to stay selected after the refusal.
            Assert.Equal(2, iSelected);
            Assert.True(bEnabled, "the left menu was left disabled");
        }

        [Fact]
        public void CheckInMarksTheReplicasOfTheOldFileForCopyingAgain()
        {
            Tools oTools = LoggedIn();
            int[] aiDocs = Routed(oTools, NewNo(), NewNo());
            ClickOnDocumentRows(oTools, aiDocs, "checkOutToolStripMenuItem");
            string sFileId = Value(oTools, "SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = " + aiDocs[0]);
            // A replica of the current file on server 2 with status 2, made after checkout and
            // before check-in.
            TestDb.Execute("INSERT INTO FILE_REPLICA (FILE_ID, SERVER_ID, VAULT_PATH, LAST_ACCESSED, STATUS) VALUES (@f, 2, 'copy.txt', now(), 2)", "f", Convert.ToInt32(sFileId));
            ClickOnDocumentRows(oTools, aiDocs, "checkInToolStripMenuItem");
            // Check-in must set that replica's status to 0.
            Assert.Equal("0", Value(oTools, "SELECT STATUS FROM FILE_REPLICA WHERE SERVER_ID = 2 AND FILE_ID = " + sFileId));
        }

        [Fact]
        public void GeneralTransmittalOfTwoSelectedDocumentsHoldsBoth()
        {
            Tools oTools = LoggedIn();
            int[] aiDocs = Routed(oTools, NewNo(), NewNo());
            ClickOnDocumentRows(oTools, aiDocs, "tsmGeneralTransmittal");
            // Counts how many of the two documents sit in the newest transmittal that holds the
            // first, so both must be in one transmittal.
            Assert.Equal("2", Value(oTools, "SELECT COUNT(*) FROM TRANS_DOC_DET WHERE IDOC_ID IN (" + string.Join(", ", aiDocs) + ") AND TRANS_ID = (SELECT MAX(TRANS_ID) FROM TRANS_DOC_DET WHERE IDOC_ID = " + aiDocs[0] + ")"));
        }

        [Fact]
        public void ReplaceOfTwoSelectedDocumentsGivesEachTheNewFile()
        {
            Tools oTools = LoggedIn();
            int[] aiDocs = Routed(oTools, NewNo(), NewNo());
            string sNewFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(sNewFile, "second issue");
            Thread oWork = null;
            List<string> lstShown = new List<string>();
            ClickOnDocumentRows(oTools, aiDocs, "replaceMainDoc", lstShown, oFrm =>
            {
                // Only the multiple replace dialog is filled here; other dialogs get the default
                // answers.
                if (!(oFrm is frmMultipleReplace)) return false;
                foreach (DataRow oDr in ((DataSet)Field(oFrm, "oDS")).Tables[0].Rows)
                {
                    // Every row gets the same new file and is marked for replacement.
                    oDr["REPLACE_FILE_NAME"] = sNewFile;
                    oDr["SELECT_REPLACE"] = 1;
                }
                // The form is enabled before OK is clicked, as PerformClick does nothing on a
                // disabled button.
                oFrm.Enabled = true;
                ((Button)Field(oFrm, "btnOK")).PerformClick();
                // The replace runs on the thread kept in the private field oThread, read after OK.
                oWork = (Thread)Field(oFrm, "oThread");
                return true;
            }, () => oWork != null && !oWork.IsAlive && lstShown.Any(sShown => sShown.Contains("replaced")));
            // Both documents must be at version 2 after the replace.
            Assert.Equal("2", Value(oTools, "SELECT COUNT(*) FROM DOC_INFO WHERE VERSION_NO = 2 AND IDOC_ID IN (" + string.Join(", ", aiDocs) + ")"));
        }

        [Fact]
        public void ApprovalCodeOfADocumentOnAReleasedExternalTransmittalIsChosenFromTheWorkspace()
        {
            Tools oTools = LoggedIn();
            int iDocId = Routed(oTools, NewNo())[0];
            string sCode = "WS" + iDocId;
            // IS_EXTERNAL is set to 0 on the run's stage status.
            TestDb.Execute("UPDATE WF_RUN_STAGE_STATUS SET IS_EXTERNAL = 0 WHERE RUN_ID = @r", "r", iDocId + 9000);   // as a workflow's run sets it
            TestDb.Execute("INSERT INTO APPROV_STAT_MSTR (APP_STAT_CODE, DESCRIPTION) VALUES (@c, 'Approved')", "c", sCode);
            // The code is mapped to the document's own GENO_KEY, so it is offered for this
            // document.
            TestDb.Execute("INSERT INTO DP_LEVEL_DOC_APPR_MAP (GENO_KEY, APP_STAT_CODE) SELECT GENO_KEY, @c FROM DOC_INFO WHERE IDOC_ID = @d", "c", sCode, "d", iDocId);
            // The transmittal id is 800000 plus the document id; category and status are given as
            // 1 and 1.
            TestDb.Execute("INSERT INTO TRANSMITTAL_MST (TRANS_ID, TRANS_CATEGORY, TRANS_STATUS) VALUES (@t, 1, 1)", "t", 800000 + iDocId);
            TestDb.Execute("INSERT INTO TRANS_DOC_DET (TRANS_ID, IDOC_ID) VALUES (@t, @d)", "t", 800000 + iDocId, "d", iDocId);
            ClickOnDocumentRows(oTools, new[] { iDocId }, "cmnuApproveStatusCodeDoc", null, oFrm =>
            {
                // The code is picked in the combo box of frmCustomerWS and confirmed with its OK
                // button inside a panel.
                if (!(oFrm is WorkspaceCustomer.frmCustomerWS)) return false;
                oFrm.Controls.OfType<ComboBox>().Single().SelectedValue = sCode;
                oFrm.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<Button>()).First(b => b.Text == "OK").PerformClick();
                return true;
            });
            // The chosen code has to be stored on the document.
            Assert.Equal(sCode, Value(oTools, "SELECT APP_STAT_CODE FROM DOC_INFO WHERE IDOC_ID = " + iDocId));
        }

        // An external document whose own workflow is closed, on a task whose workflow runs without the user: a user without the
        // approval right (26) is refused before the approval dialog opens, and the code stays.
        [Fact]
        public void ApprovalCodeIsRefusedToAUserOutsideTheTaskWorkflowWithoutTheRight()
        {
            // The document is added by ADMIN in a separate login, before T_APPROVER logs in.
            int iDocId = AddDocument(LoggedIn(), NewNo());
            string sCode = "WS" + iDocId;
            TestDb.Execute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED) VALUES ('T_APPROVER', 'Checker', 0) ON CONFLICT DO NOTHING");
            TestDb.Execute("DELETE FROM SEC_OBJECT_RIGHTS WHERE LOGIN_NAME = 'T_APPROVER'");
            // ~26L is the bitwise complement of 26, so the bits set in 26 are clear and every
            // other bit is set.
            TestDb.Execute("INSERT INTO SEC_OBJECT_RIGHTS (LOGIN_NAME, OBJECT_TYPE, OBJECT_ID, RIGHTS) VALUES ('T_APPROVER', -1, -1, @r)", "r", ~26L);
            RouteTo(iDocId, "T_APPROVER");
            // One command holds two statements: the document's run is closed (status 1) and its
            // stage marked external.
            TestDb.Execute("UPDATE WF_RUN SET STATUS = 1 WHERE RUN_ID = @r; UPDATE WF_RUN_STAGE_STATUS SET IS_EXTERNAL = 1 WHERE RUN_ID = @r", "r", iDocId + 9000);
            // The task's id is 700000 plus the document id, linked to the document and given a TSK
            // run of its own with that same id.
            TestDb.Execute("INSERT INTO WBS_OBJECTS (TASK_ID, OBJECT_ID, OBJECT_TYPE, LINK_TYPE) VALUES (@t, @d, 0, 0); INSERT INTO WF_RUN (RUN_ID, OBJECT_ID, OBJECT_TYPE, WF_TEAM_ID, STATUS) VALUES (@t, @t, 'TSK', 1, 0)",
                "t", 700000 + iDocId, "d", iDocId);
            TestDb.Execute("INSERT INTO APPROV_STAT_MSTR (APP_STAT_CODE, DESCRIPTION) VALUES (@c, 'Approved')", "c", sCode);
            TestDb.Execute("INSERT INTO DP_LEVEL_DOC_APPR_MAP (GENO_KEY, APP_STAT_CODE) SELECT GENO_KEY, @c FROM DOC_INFO WHERE IDOC_ID = @d", "c", sCode, "d", iDocId);
            TestDb.Execute("INSERT INTO TRANSMITTAL_MST (TRANS_ID, TRANS_CATEGORY, TRANS_STATUS) VALUES (@t, 1, 1)", "t", 800000 + iDocId);
            TestDb.Execute("INSERT INTO TRANS_DOC_DET (TRANS_ID, IDOC_ID) VALUES (@t, @d)", "t", 800000 + iDocId, "d", iDocId);
            // A fresh login as T_APPROVER, so the rights row above applies to this Tools.
            Tools oTools = LoggedIn("T_APPROVER");
            List<string> lstShown = new List<string>();
            ClickOnDocumentRows(oTools, new[] { iDocId }, "cmnuApproveStatusCodeDoc", lstShown, oFrm =>
            {
                if (!(oFrm is WorkspaceCustomer.frmCustomerWS)) return false;
                oFrm.Controls.OfType<ComboBox>().Single().SelectedValue = sCode;
                oFrm.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<Button>()).First(b => b.Text == "OK").PerformClick();
                return true;
            });
            // COALESCE turns a null code into an empty string, so the code must still be unset.
            Assert.Equal("", Value(oTools, "SELECT COALESCE(APP_STAT_CODE, '') FROM DOC_INFO WHERE IDOC_ID = " + iDocId));
            // Every shown text is joined with spaces, and one of them must mention permission.
            Assert.Contains("permission", string.Join(" ", lstShown));
        }

        // Two external documents: the user holds the first in its workflow's active stage; the second's workflow is closed and
        // it has no task. The second still needs the approval right (26), which the user lacks.
        [Fact]
        public void ApprovalCodeOfTwoDocumentsIsRefusedForTheOneOutsideTheUsersActiveStage()
        {
            Tools oAdmin = LoggedIn();
            string sNo = NewNo();
            int[] aiDocs = { AddDocument(oAdmin, sNo + "-A"), AddDocument(oAdmin, sNo + "-B") };
            TestDb.Execute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED) VALUES ('T_APPROVER', 'Checker', 0) ON CONFLICT DO NOTHING");
            TestDb.Execute("DELETE FROM SEC_OBJECT_RIGHTS WHERE LOGIN_NAME = 'T_APPROVER'");
            TestDb.Execute("INSERT INTO SEC_OBJECT_RIGHTS (LOGIN_NAME, OBJECT_TYPE, OBJECT_ID, RIGHTS) VALUES ('T_APPROVER', -1, -1, @r)", "r", ~26L);
            foreach (int iDocId in aiDocs)
            {
                RouteTo(iDocId, "T_APPROVER");
                // Both runs' stages are external; only the second run is closed next.
                TestDb.Execute("UPDATE WF_RUN_STAGE_STATUS SET IS_EXTERNAL = 1 WHERE RUN_ID = @r", "r", iDocId + 9000);
            }
            // The second document's run gets status 1, so that document lies outside any active
            // stage the user holds.
            TestDb.Execute("UPDATE WF_RUN SET STATUS = 1 WHERE RUN_ID = @r", "r", aiDocs[1] + 9000);
            List<string> lstShown = new List<string>();
            // No dialog handler is given: the refusal must come as a message box, which
            // WithMainWindow answers and records.
            ClickOnDocumentRows(LoggedIn("T_APPROVER"), aiDocs, "cmnuApproveStatusCodeDoc", lstShown);
            Assert.Contains("permission", string.Join(" ", lstShown));
        }

        // The internal response given to two documents at once: the date is the expected receipt date, the external transmittal's receipt date stays.
        [Fact]
        public void InternalResponseOfTwoDocumentsSetsTheirExpectedReceiptDate()
        {
            Tools oTools = LoggedIn();
            int[] aiDocs = Routed(oTools, NewNo(), NewNo());
            bool bOKShown = false;
            ClickOnDocumentRows(oTools, aiDocs, "tsmUpdateInternalResponse", null, oFrm =>
            {
                // In the receipt details dialog the select box is checked, the bulk update applied
                // and the result saved.
                if (oFrm is frmBulkUpdateReceiptDetails)
                {
                    ((CheckBox)Field(oFrm, "chkSelect")).Checked = true;
                    ((ToolStripButton)Field(oFrm, "tsbtnBulkUpdate")).PerformClick();
                    ((Button)Field(oFrm, "btnSave")).PerformClick();
                    return true;
                }
                if (!(oFrm is WMsg.frmUpdateInternalResponse)) return false;
                // Gathers the children of every top-level control and their children in turn, two
                // levels below the form.
                List<Control> lstCtls = oFrm.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Concat(c.Controls.Cast<Control>().SelectMany(d => d.Controls.Cast<Control>()))).ToList();
                Label oLabel = lstCtls.OfType<Label>().First(l => l.Text.StartsWith("External transmittal"));
                // The control that follows the label in its parent's collection gets the
                // transmittal number.
                oLabel.Parent.Controls[oLabel.Parent.Controls.GetChildIndex(oLabel) + 1].Text = "EXT-1";
                DateTimePicker oDate = lstCtls.OfType<DateTimePicker>().Single();
                oDate.Value = new DateTime(2027, 3, 1);
                // Checked is set after Value, so the picker counts as holding a date.
                oDate.Checked = true;
                Button oOK = lstCtls.OfType<Button>().First(b => b.Text == "OK");
                // The OK button's screen rectangle is mapped into the form's client coordinates
                // and must lie wholly inside them.
                bOKShown = oFrm.ClientRectangle.Contains(oFrm.RectangleToClient(oOK.RectangleToScreen(oOK.ClientRectangle)));
                oOK.PerformClick();
                return true;
            });
            Assert.True(bOKShown, "the dialog's OK lies outside it");
            // Both documents must have the expected receipt date and the transmittal number, while
            // EXT_AGENCY_TRN_RCPT_DATE stays null.
            Assert.Equal("2", Value(oTools, "SELECT COUNT(*) FROM DOC_INFO WHERE EXPECTED_RCPT_DATE = '2027-03-01' AND EXT_AGENCY_TRN_RCPT_DATE IS NULL AND EXT_AGENCY_TRN_NO = 'EXT-1' AND IDOC_ID IN (" + string.Join(", ", aiDocs) + ")"));
        }

        [Fact]
        public void ViewShowsTheWatermarkSetForTheDocumentsStatus()
        {
            Tools oTools = LoggedIn();
            string sDocNo = NewNo();
            // The status id is 100000 plus the document id, so no watermark setting exists for it
            // yet.
            int iDocId = Routed(oTools, sDocNo)[0], iStatus = 100000 + iDocId;
            TestDb.Execute("UPDATE DOC_INFO SET DOC_STATUS = @s WHERE IDOC_ID = @d", "s", iStatus, "d", iDocId);
            // a status without a watermark is viewed without one
            ClickOnDocumentRows(oTools, new[] { iDocId }, "viewToolStripMenuItem");
            // Last takes the viewer this click opened.
            AutoVue.frmJview oPlain = Application.OpenForms.OfType<AutoVue.frmJview>().Last();
            // A null watermark is read as an empty string.
            Assert.Equal("", ((AutoVueX.AvViewer)Field(oPlain, "avViewer")).Watermark ?? "");
            oPlain.Close();
            // The setting's text holds <<DOC_NO>>, which the viewer must show replaced by the
            // document's number.
            TestDb.Execute("INSERT INTO WATERMARK_SETTING (WM_SETTINGS_ID, STATUS_TYPE_ID, TEXT) VALUES (@s, @s, 'COPY OF <<DOC_NO>>')", "s", iStatus);
            ClickOnDocumentRows(oTools, new[] { iDocId }, "viewToolStripMenuItem");
            AutoVue.frmJview oViewer = Application.OpenForms.OfType<AutoVue.frmJview>().Last();
            Assert.Equal("COPY OF " + sDocNo, ((AutoVueX.AvViewer)Field(oViewer, "avViewer")).Watermark);
            oViewer.Close();
        }

        [Fact]
        public void SendMailHandsOutlookAMailWithTheFilesOfTheTwoSelectedDocuments()
        {
            Tools oTools = LoggedIn();
            int[] aiDocs = Routed(oTools, NewNo(), NewNo());
            ClickOnDocumentRows(oTools, aiDocs, "tsmSendMail");
            // The mail form is found by its title, the last one with that title.
            Form oMail = Application.OpenForms.Cast<Form>().Last(f => f.Text == "Documents - Message");
            foreach (int iDocId in aiDocs)
                Assert.Contains(Value(oTools, "SELECT ORIGINAL_F_NAME FROM FILE_INDEX FI JOIN DOC_INFO DI ON DI.FILE_ID = FI.FILE_ID WHERE DI.IDOC_ID = " + iDocId), oMail.Controls[0].Text);
            oMail.Close();
        }

        // My documents shows a document checked out to the user as out, and sends two others in a general transmittal.
        [Fact]
        public void MyDocumentsShowsTheCheckOutAndSendsAGeneralTransmittalOfTwoDocuments()
        {
            Tools oTools = LoggedIn();
            int[] aiDocs = { AddDocument(oTools, NewNo()), AddDocument(oTools, NewNo()) };
            int iOut = AddDocument(oTools, NewNo());
            // The third document is checked out to ADMIN with a checkout path.
            TestDb.Execute("UPDATE FILE_INDEX SET COUT_BY = 'ADMIN', COUT_PATH = '/tmp/out.txt', IS_CHECKEDOUT = 1 WHERE FILE_ID = (SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = @d)", "d", iOut);
            string sStatus = null;
            WithMainWindow(oTools, oMain =>
            {
                // Once the status has been read and the transmittal clicked, later polls end the
                // loop.
                if (sStatus != null) return true;
                frmMyDocumentWorkspace oMyDocs = oMain.OpenMyDocuments();
                var oView = (DevExpress.XtraGrid.Views.Grid.GridView)((DevExpress.XtraGrid.GridControl)oMyDocs.Controls.Find("grdMyDoc", true)[0]).MainView;
                // Handles are keyed by IDOC_ID; ToDictionary throws if a document were listed
                // twice.
                Dictionary<int, int> dHandles = Enumerable.Range(0, oView.DataRowCount).ToDictionary(h => Convert.ToInt32(oView.GetDataRow(h)["IDOC_ID"]));
                // All three documents must be listed before anything is read or clicked.
                if (!dHandles.ContainsKey(iOut) || !aiDocs.All(dHandles.ContainsKey)) return false;
                sStatus = oView.GetDataRow(dHandles[iOut])["COUT_STATUS"].ToString();
                oView.ClearSelection();
                foreach (int iDocId in aiDocs) oView.SelectRow(dHandles[iDocId]);
                ((ToolStripMenuItem)Field(oMyDocs, "tsmGeneral")).PerformClick();
                return true;
            });
            // The checked-out document's row reads OUT in COUT_STATUS.
            Assert.Equal("OUT", sStatus);
            Assert.Equal("2", Value(oTools, "SELECT COUNT(*) FROM TRANS_DOC_DET WHERE IDOC_ID IN (" + string.Join(", ", aiDocs) + ")"));
        }

        // My documents sorted by document id: Check out takes the selected row's document, not the one at that place in the unsorted list.
        [Fact]
        public void CheckOutFromMyDocumentsSortedChecksOutTheSelectedDocument()
        {
            Tools oTools = LoggedIn();
            int[] aiDocs = { AddDocument(oTools, NewNo()), AddDocument(oTools, NewNo()) };
            int iPicked = 0;
            WithMainWindow(oTools, oMain =>
            {
                // Nonzero iPicked means the click already happened.
                if (iPicked != 0) return true;
                frmMyDocumentWorkspace oMyDocs = oMain.OpenMyDocuments();
                var oView = (DevExpress.XtraGrid.Views.Grid.GridView)Field(oMyDocs, "gridView1");
                Func<int, int> fnDoc = h => Convert.ToInt32(oView.GetDataRow(h)["IDOC_ID"]);
                // Waits until both new documents are listed.
                if (aiDocs.Any(d => !Enumerable.Range(0, oView.DataRowCount).Any(h => fnDoc(h) == d))) return false;
                // a sort under which one of the two stands at a place that holds another document in the unsorted list
                foreach (var eOrder in new[] { DevExpress.Data.ColumnSortOrder.Ascending, DevExpress.Data.ColumnSortOrder.Descending })
                {
                    // Each sort order is tried in turn until one moves a new document off its
                    // unsorted place.
                    oView.Columns["IDOC_ID"].SortOrder = eOrder;
                    // GetRowHandle maps a data source index to its row handle. A handle h holding
                    // one of the new documents is taken when data source row h no longer sits at
                    // handle h, so under the sort the row at that place is not the unsorted list's
                    // row. -1 means no such row.
                    int iHandle = Enumerable.Range(0, oView.DataRowCount).Where(h => aiDocs.Contains(fnDoc(h)) && oView.GetRowHandle(h) >= 0 && oView.GetRowHandle(h) != h).DefaultIfEmpty(-1).First();
                    if (iHandle < 0) continue;
                    iPicked = fnDoc(iHandle);
                    oView.ClearSelection();
                    oView.FocusedRowHandle = iHandle;
                    oView.SelectRow(iHandle);
                    ((ToolStripItem)Field(oMyDocs, "CheckoutMydoc")).PerformClick();
                    break;
                }
                // The poll ends after the attempt even when no sort fitted; iPicked then stays 0
                // and the first assertion fails.
                return true;
            });
            Assert.NotEqual(0, iPicked);
            // Exactly one of the two documents is checked out to ADMIN.
            Assert.Equal("1", Value(oTools, "SELECT COUNT(*) FROM FILE_INDEX FI JOIN DOC_INFO DI ON DI.FILE_ID = FI.FILE_ID WHERE FI.COUT_BY = 'ADMIN' AND DI.IDOC_ID IN (" + string.Join(", ", aiDocs) + ")"));
            // The checked-out one must be the document picked by its handle.
            Assert.Equal("ADMIN", Value(oTools, "SELECT COALESCE(FI.COUT_BY, '') FROM FILE_INDEX FI JOIN DOC_INFO DI ON DI.FILE_ID = FI.FILE_ID WHERE DI.IDOC_ID = " + iPicked), true);
        }

        // My documents with the preview on and a document selected below the top row: Refresh focuses the top row and the preview pane shows its document.
        [Fact]
        public void MyDocumentsPreviewShowsTheRowFocusedAfterRefresh()
        {
            Tools oTools = LoggedIn();
            int[] aiDocs = Routed(oTools, NewNo(), NewNo());
            // the second is the top row: newer than any document, also another test's added in the same second (CREATED_ON is kept to the second)
            TestDb.Execute("UPDATE DOC_INFO SET CREATED_ON = (SELECT MAX(CREATED_ON) FROM DOC_INFO) + interval '1 second' WHERE IDOC_ID = @d", "d", aiDocs[1]);
            // The first document's number is what the pane and focused row show before Refresh.
            string sNo = Value(oTools, "SELECT DOC_NO FROM DOC_INFO WHERE IDOC_ID = " + aiDocs[0]);
            string[] asBefore = null, asAfter = null;
            WithMainWindow(oTools, oMain =>
            {
                frmMyDocumentWorkspace oMyDocs = oMain.OpenMyDocuments();
                var oView = (DevExpress.XtraGrid.Views.Grid.GridView)Field(oMyDocs, "gridView1");
                // The list holds 0 to count minus 1, so FindIndex gives the handle itself, or -1
                // when the document is not listed yet.
                int iHandle = Enumerable.Range(0, oView.DataRowCount).ToList().FindIndex(h => Convert.ToInt32(oView.GetDataRow(h)["IDOC_ID"]) == aiDocs[0]);
                if (iHandle < 0) return false;
                Control oPane = (Control)Field(oMyDocs, "pnlWF");
                // the document the pane shows, and the focused row's
                Func<string[]> fnSeen = () => new[] { oPane.Controls.Count == 0 ? "none" : ((Workflow.frmWorkspacePreview)oPane.Controls[0]).sRefNo, oView.GetRowCellValue(oView.FocusedRowHandle, "DOC_NO").ToString() };
                ((ToolStripItem)Field(oMyDocs, "tsmPreviewOnOff")).PerformClick();
                oView.FocusedRowHandle = iHandle;
                asBefore = fnSeen();
                ((ToolStripItem)Field(oMyDocs, "tsbRefresh")).PerformClick();
                asAfter = fnSeen();
                return true;
            });
            // Before Refresh, the pane and the focused row both show the first document.
            Assert.Equal(new[] { sNo, sNo }, asBefore);
            // After Refresh the pane must show the focused row's document.
            Assert.Equal(asAfter[1], asAfter[0]);
            // Refresh has to move the focus off the first document, onto the newer top row.
            Assert.NotEqual(sNo, asAfter[1]);
        }

        // With a document of no project selected in my documents, the left menu's Add document opens the add screen with no project,
        // and a file picked there with a typed number is added.
        [Fact]
        public void AddDocumentFromMyDocumentsWithADocumentOfNoProjectSelectedAddsTheFile()
        {
            Tools oTools = LoggedIn();
            int iSelected = AddDocument(oTools, NewNo());
            // the add screen opens at the seeded level, not at one another test left as the level last added to
            TestDb.Execute("DELETE FROM USER_OBJECT_CACHE WHERE LOGIN_NAME = 'ADMIN' AND CACHE_TYPE = 28");
            string sDocNo = NewNo(), sFile = Path.Combine(Path.GetTempPath(), sDocNo + ".txt");
            File.WriteAllText(sFile, "no project");
            int iOrderId = 0;
            bool bClicked = false;
            List<string> lstShown = new List<string>();
            WithMainWindow(oTools, oMain =>
            {
                // After the one click the loop ends; the add screen's dialogs are answered while
                // the click runs.
                if (bClicked) return true;
                frmMyDocumentWorkspace oMyDocs = oMain.OpenMyDocuments();
                var oView = (DevExpress.XtraGrid.Views.Grid.GridView)((DevExpress.XtraGrid.GridControl)oMyDocs.Controls.Find("grdMyDoc", true)[0]).MainView;
                int iHandle = Enumerable.Range(0, oView.DataRowCount).ToList().FindIndex(h => Convert.ToInt32(oView.GetDataRow(h)["IDOC_ID"]) == iSelected);
                if (iHandle < 0) return false;
                oView.ClearSelection();
                oView.FocusedRowHandle = iHandle;
                oView.SelectRow(iHandle);
                bClicked = true;
                object oAdd = Field(oMyDocs, "monbiAddSingleDoc");
                // RaiseLinkClicked is a non-public method of the navigation item, invoked with a
                // null argument, as a click on the link would.
                oAdd.GetType().GetMethod("RaiseLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oAdd, new object[] { null });
                return true;
            }, lstShown, oFrm =>
            {
                if (oFrm is frmAddDocument oAddDoc)
                {
                    // The add screen's OrderID is kept for the assertion that it opened with no
                    // project.
                    iOrderId = oAddDoc.OrderID;
                    ((Button)Field(oAddDoc, "btnSelectFile")).PerformClick();
                    var oProps = (DevExpress.XtraGrid.Views.Grid.GridView)Field(oAddDoc, "grdviewDoc");
                    // The number goes into the DEFAULT_VALUE of the property row whose FIELD_NAME
                    // is DOC_NO.
                    oProps.SetRowCellValue(Enumerable.Range(0, oProps.DataRowCount).First(h => oProps.GetDataRow(h)["FIELD_NAME"].ToString() == "DOC_NO"), "DEFAULT_VALUE", sDocNo);
                    ((Button)Field(oAddDoc, "btnOKClose")).PerformClick();
                    return true;
                }
                // A file dialog is recognised by the FileDialog in its private owner field; other
                // forms are left to the default answers.
                FileDialog oDialog = oFrm.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(oFrm) as FileDialog;
                if (oDialog == null) return false;
                ((Control)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oDialog)).Text = sFile;
                oFrm.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                return true;
            });
            // No shown text may contain M_1052.
            Assert.DoesNotContain(lstShown, s => s != null && s.Contains("M_1052"));
            // The add screen must have opened with OrderID -1.
            Assert.Equal(-1, iOrderId);
            // Exactly one document with the typed number, no ORDER_ID and the picked file name
            // must exist.
            Assert.Equal("1", Value(oTools, "SELECT COUNT(*) FROM DOC_INFO DI JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.DOC_NO = '" + sDocNo + "' AND DI.ORDER_ID IS NULL AND FI.ORIGINAL_F_NAME = '" + sDocNo + ".txt'"));
        }

        // Comment files named by two new routed documents' numbers, attached from the workspace's Comment files: the folder is chosen,
        // fnMatch sets the matching in the bulk attach window (fnAnswer answers the dialogs it opens), then the files are saved.
        private static int[] CommentFilesAttached(Tools oTools, Action<Form> fnMatch, Func<Form, bool> fnAnswer = null, string sNameEnd = "")
        {
            // Two numbers are routed to ADMIN; for each a comment file is written in a new folder,
            // named by the number plus sNameEnd, for example a number, then _rev0_c1, then .txt.
            string[] asDocNos = { NewNo(), NewNo() };
            int[] aiDocs = Routed(oTools, asDocNos);
            string sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sFolder);
            foreach (string sDocNo in asDocNos) File.WriteAllText(Path.Combine(sFolder, sDocNo + sNameEnd + ".txt"), "comments on " + sDocNo);
            ClickOnDocumentRows(oTools, aiDocs, "commentsToolStripMenuItem", null, oFrm =>
            {
                // A folder browser is recognised through its private owner field; the folder is
                // set and its accept button clicked.
                FolderBrowserDialog oBrowse = oFrm.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(oFrm) as FolderBrowserDialog;
                if (oBrowse != null)
                {
                    oBrowse.SelectedPath = sFolder;
                    oFrm.AcceptButton.PerformClick();
                    return true;
                }
                // fnAnswer handles the dialogs that the matching opens.
                if (fnAnswer != null && fnAnswer(oFrm)) return true;
                if (!(oFrm is frmBulkAttachSpector)) return false;
                // fnMatch sets the matching; the folder is then selected, the files saved, and the
                // window closed.
                fnMatch(oFrm);
                ((ToolStripButton)Field(oFrm, "tsbtnSelectFolder")).PerformClick();
                ((ToolStripButton)Field(oFrm, "tsbtnSave")).PerformClick();
                oFrm.Close();
                return true;
            });
            return aiDocs;
        }

        [Fact]
        public void CommentFilesNamedByDocumentNumberAreAttachedToTheirDocuments()
        {
            Tools oTools = LoggedIn();
            // Matching by document number pairs each file with the document whose number its name
            // holds.
            int[] aiDocs = CommentFilesAttached(oTools, oFrm => ((ComboBox)Field(oFrm, "cmbBasicOptions")).SelectedItem = "Match Document Number");
            // Association type 1 is counted for the two documents; each must have one.
            Assert.Equal("2", Value(oTools, "SELECT COUNT(*) FROM DOC_INFO_ASSO WHERE ASSOCIATION_TYPE = 1 AND LINK_OBJECT_ID IN (" + string.Join(", ", aiDocs) + ")"));
        }

        // The rule defined on the file names (from the start to the '_', chosen in the rule's Char To list) gives each file's
        // document number; the rule dialog shows its grid; the folder is chosen with the form's button.
        [Fact]
        public void CommentFilesMatchedByARuleOnTheirNamesAreAttachedToTheirDocuments()
        {
            Tools oTools = LoggedIn();
            bool bGridShown = false;
            int[] aiDocs = CommentFilesAttached(oTools, oFrm =>
            {
                ((RadioButton)Field(oFrm, "rdbtnAdvancedOption")).PerformClick();
                LinkLabel oLink = (LinkLabel)Field(oFrm, "lnklblAdvancedOption");
                // The rule link must be enabled once the advanced option is chosen.
                Assert.True(oLink.Enabled);
                // OnLinkClicked is protected, so it is invoked by reflection with the link's first
                // LinkLabel.Link.
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oLink, new object[] { new LinkLabelLinkClickedEventArgs(oLink.Links[0]) });
                ((Button)Field(oFrm, "btnSelectFolder")).PerformClick();
            }, oFrm =>
            {
                if (!(oFrm is frmAdvanceNumberingOption)) return false;
                Control oGrid = (Control)Field(oFrm, "grdAdNumdering");
                // The rules grid's screen rectangle must lie inside the dialog's client area.
                bGridShown = oFrm.ClientRectangle.Contains(oFrm.RectangleToClient(oGrid.RectangleToScreen(oGrid.ClientRectangle)));
                ((Button)Field(oFrm, "btnAADD")).PerformClick();
                // The Char To item described as _ is taken, and Single asserts it is there once.
                var oTo = ((DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox)Field(oFrm, "rpiTo")).Items.Cast<DevExpress.XtraEditors.Controls.ImageComboBoxItem>().Single(i => i.Description == "_");
                ((DevExpress.XtraGrid.Views.Grid.GridView)Field(oFrm, "gvAdvanced")).SetRowCellValue(0, "NUMBER_TO", oTo.Value);
                ((Button)Field(oFrm, "btnOKClose")).PerformClick();
                return true;
            }, "_rev0_c1");
            Assert.True(bGridShown, "the rules grid lies outside the dialog");
            Assert.Equal("2", Value(oTools, "SELECT COUNT(*) FROM DOC_INFO_ASSO WHERE ASSOCIATION_TYPE = 1 AND LINK_OBJECT_ID IN (" + string.Join(", ", aiDocs) + ")"));
        }

        // A rule up to the third '_' reads no number from names with a single '_', so no file is attached.
        [Fact]
        public void CommentFilesWithoutTheRulesThirdSeparatorAreNotMatched()
        {
            Tools oTools = LoggedIn();
            int[] aiDocs = CommentFilesAttached(oTools, oFrm =>
            {
                ((RadioButton)Field(oFrm, "rdbtnAdvancedOption")).PerformClick();
                LinkLabel oLink = (LinkLabel)Field(oFrm, "lnklblAdvancedOption");
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oLink, new object[] { new LinkLabelLinkClickedEventArgs(oLink.Links[0]) });
                ((Button)Field(oFrm, "btnSelectFolder")).PerformClick();
            }, oFrm =>
            {
                if (!(oFrm is frmAdvanceNumberingOption)) return false;
                ((Button)Field(oFrm, "btnAADD")).PerformClick();
                var oTo = ((DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox)Field(oFrm, "rpiTo")).Items.Cast<DevExpress.XtraEditors.Controls.ImageComboBoxItem>().Single(i => i.Description == "_");
                ((DevExpress.XtraGrid.Views.Grid.GridView)Field(oFrm, "gvAdvanced")).SetRowCellValue(0, "NUMBER_TO", oTo.Value);
                ((DevExpress.XtraGrid.Views.Grid.GridView)Field(oFrm, "gvAdvanced")).SetRowCellValue(0, "POSITION_TO", "3");
                ((Button)Field(oFrm, "btnOKClose")).PerformClick();
                return true;
            }, "_c1");
            // No comment file may be attached to either document.
            Assert.Equal("0", Value(oTools, "SELECT COUNT(*) FROM DOC_INFO_ASSO WHERE ASSOCIATION_TYPE = 1 AND LINK_OBJECT_ID IN (" + string.Join(", ", aiDocs) + ")"));
        }

        [Fact]
        public void ACopyForInformationStaysOpenWhenTheSenderSendsOn()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "WS-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            RouteTo(iDocId, "ADMIN");
            // the copy Send a copy gives another user: an open row of the sender's routing, ROUTE_SUB_TYPE 2
            TestDb.Execute("INSERT INTO WF_RUN_ROUTING_HISTORY (RUN_ID, ROUTING_ID, ROUTING_SUB_ID, SENT_BY, SENT_TO, STATUS, ROUTE_STATUS, ROUTE_SUB_TYPE, IS_READ) VALUES (@r, @r, 2, 'ADMIN', 'T_COPY_TO', 0, 0, 2, 0)", "r", iDocId + 9000);
            // Both rows of the routing are put at stage 1.
            TestDb.Execute("UPDATE WF_RUN_ROUTING_HISTORY SET SENT_TO_STAGE_ID = 1 WHERE ROUTING_ID = @r", "r", iDocId + 9000);
            DataSet dsObjects = new DataSet();
            // RouteOperation reads RUN_ID and ROUTING_ID from the first table of this DataSet.
            dsObjects.Tables.Add().Columns.AddRange(new[] { new DataColumn("RUN_ID"), new DataColumn("ROUTING_ID") });
            dsObjects.Tables[0].Rows.Add(iDocId + 9000, iDocId + 9000);
            bool bStageDone = false;
            Assert.Equal(1, new Workflow.cWorkFlow(ref oTools).RouteOperation("sent on", -1, -1, 0, dsObjects, false, true, ref bStageDone));
            // The sender's own stage must be reported done.
            Assert.True(bStageDone);
            DataSet oDs = new DataSet();
            string sErr = "";
            oTools.GetData(oTools.Native, new[] { "*,SELECT STATUS FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID = " + (iDocId + 9000) + " AND SENT_TO = 'T_COPY_TO'" }, ref oDs, ref sErr);
            // The copy's row must stay open with status 0.
            Assert.Equal("0", oDs.Tables[0].Rows[0]["STATUS"].ToString());
        }

        // Preview on, one row of a guided routing: the row reads its kind in Send To, the pane offers Send, and its Send routes the document to the next stage.
        [Fact]
        public void SendFromThePreviewPaneRoutesAGuidedRoutingOn()
        {
            Tools oTools = LoggedIn();
            int iDocId = Routed(oTools, NewNo())[0];
            // The run is made guided, and its routing at stage 1 with ROUTE_SUB_TYPE 0.
            TestDb.Execute("UPDATE WF_RUN SET GUIDED_UNGUIDED = 1 WHERE RUN_ID = @r; UPDATE WF_RUN_ROUTING_HISTORY SET SENT_TO_STAGE_ID = 1, ROUTE_SUB_TYPE = 0 WHERE RUN_ID = @r", "r", iDocId + 9000);
            // Turning the preview on is the click; the send dialog the pane opens is answered with
            // its Send.
            ClickOnDocumentRows(oTools, new[] { iDocId }, "tsmPreviewOnOff", null, oFrm =>
            {
                if (!(oFrm is Workflow.frmSendObject)) return false;
                ((Button)Field(oFrm, "btnSend")).PerformClick();
                return true;
            }, () =>
            {
                frmDocumentWorkspace oWorkspace = Application.OpenForms.OfType<frmDocumentWorkspace>().First();
                var oView = (DevExpress.XtraGrid.Views.Grid.GridView)((DevExpress.XtraGrid.GridControl)oWorkspace.Controls.Find("grdDocuments", true)[0]).MainView;
                // An assertion failing in fnDone ends WithMainWindow through its finally block.
                Assert.Equal("0", oView.GetRowCellValue(oView.FocusedRowHandle, "SENT_TO_WS")?.ToString());
                object oPane = Field(oWorkspace, "ofWFPreview");
                // The buttons panel must be tall enough to hold btnClose's bottom edge.
                Assert.True(((Control)Field(oPane, "pnlButtons")).Height >= ((Control)Field(oPane, "btnClose")).Bottom, "the pane's buttons are not all in view");
                Button oSend = (Button)Field(oPane, "btnSend");
                Assert.True(oSend.Enabled);
                oSend.PerformClick();
                return true;
            });
            // One open routing at stage 2 shows the document moved on.
            Assert.Equal("1", Value(oTools, "SELECT COUNT(*) FROM WF_RUN_ROUTING_HISTORY WHERE RUN_ID = " + (iDocId + 9000) + " AND STATUS = 0 AND SENT_TO_STAGE_ID = 2"));
        }

        // Preview on for one row, a second row added (the pane says several are selected), preview off, the first row alone
        // picked again and preview on: the pane previews that row; a row whose workflow is closed then has no preview.
        [Fact]
        public void PreviewTurnedOnAgainShowsTheOneRowLeftOfTwoSelected()
        {
            Tools oTools = LoggedIn();
            int[] aiDocIds = Routed(oTools, NewNo(), NewNo(), NewNo());
            // The third document's run is closed, so it has no preview.
            TestDb.Execute("UPDATE WF_RUN SET STATUS = 1 WHERE RUN_ID = @r", "r", aiDocIds[2] + 9000);
            string sShown = "";
            ClickOnDocumentRows(oTools, new[] { aiDocIds[0] }, "tsmPreviewOnOff", null, null, () =>
            {
                frmDocumentWorkspace oWorkspace = Application.OpenForms.OfType<frmDocumentWorkspace>().First();
                var oView = (DevExpress.XtraGrid.Views.Grid.GridView)Field(oWorkspace, "gridView1");
                int iFirst = oView.FocusedRowHandle;
                // Finds the handle of the i-th routed document, and throws if it is not listed.
                Func<int, int> fnRow = i => Enumerable.Range(0, oView.DataRowCount).First(h => oView.GetDataRow(h)["IDOC_ID"].ToString() == aiDocIds[i].ToString());
                // The pane is described by its children: a Form counts as preview, any other
                // control by its text.
                Func<string> fnPane = () => string.Join(",", ((Control)Field(oWorkspace, "pnlWF")).Controls.Cast<Control>().Select(c => c is Form ? "preview" : c.Text));
                oView.SelectRow(fnRow(1));
                ToolStripItem oPreview = (ToolStripItem)Field(oWorkspace, "tsmPreviewOnOff");
                // Preview turns off while two rows are selected, then on again with the first row
                // alone focused.
                oPreview.PerformClick();
                oView.FocusedRowHandle = iFirst;
                oPreview.PerformClick();
                sShown = fnPane();
                oView.SelectRow(fnRow(1));
                // The closed third document is focused with the second also selected.
                oView.FocusedRowHandle = fnRow(2);
                sShown += " " + fnPane();
                return true;
            });
            // First pass shows one preview; second pass shows the no-preview text.
            Assert.Equal("preview No Preview Available.", sShown);
        }

        // Hold from the left menu offers Resume there at once; after Refresh the row is still listed and selected and offers Resume,
        // and its Send is refused; Resume from the left menu offers Hold again at once and Send routes the document on.
        [Fact]
        public void HoldStopsTheSendOfAWorkspaceDocumentUntilItIsResumed()
        {
            Tools oTools = LoggedIn();
            int iDocId = Routed(oTools, NewNo())[0];
            TestDb.Execute("UPDATE WF_RUN_ROUTING_HISTORY SET SENT_TO_STAGE_ID = 1 WHERE RUN_ID = @r", "r", iDocId + 9000);
            // COALESCE reads a null IS_HELD as 0.
            string sHeld = "SELECT COALESCE(IS_HELD, 0) FROM WF_RUN_STAGE_STATUS WHERE ROUTING_ID = " + (iDocId + 9000);
            string sDocNo = Value(oTools, "SELECT DOC_NO FROM DOC_INFO WHERE IDOC_ID = " + iDocId);
            List<string> lstShown = new List<string>(), lstSeen = new List<string>();
            // 0 before the refresh, 1 while waiting for the fill, 2 once every step is done.
            int iStep = 0;
            WithMainWindow(oTools, oMain =>
            {
                frmDocumentWorkspace oWorkspace = oMain.OpenDocumentWorkspace();
                if (iStep == 0)
                {
                    iStep = 1;
                    oWorkspace.oDsDocuments = null;
                    ((IDocumentWorkspace)oWorkspace).AutoRefreshWS();
                }
                var oView = (DevExpress.XtraGrid.Views.Grid.GridView)Field(oWorkspace, "gridView1");
                // once the workspace's own fill lists the document
                if (iStep > 1 || oWorkspace.oDsDocuments == null || !Enumerable.Range(0, oView.DataRowCount).Any(h => oView.GetDataRow(h)["IDOC_ID"].ToString() == iDocId.ToString())) return iStep > 1;
                // An item counts as offered only when the context menu item is available and the
                // left menu item visible.
                Func<string, bool> fnOffers = sItem => ((ToolStripItem)Field(oWorkspace, "cmnu" + sItem)).Available && ((DevExpress.XtraNavBar.NavBarItem)Field(oWorkspace, "monbi" + sItem)).Visible;
                // selects the document's row; what the context menu and the left menu offer for it
                Func<string> fnSelect = () =>
                {
                    // Handles from -1 up; Last gives the document's row or -1 when it is not
                    // listed.
                    int iRow = Enumerable.Range(-1, oView.DataRowCount + 1).Last(h => h < 0 || oView.GetDataRow(h)["IDOC_ID"].ToString() == iDocId.ToString());
                    if (iRow < 0) return "not listed";
                    oView.ClearSelection();
                    oView.FocusedRowHandle = iRow;
                    oView.SelectRow(iRow);
                    return "hold " + fnOffers("Hold") + " resume " + fnOffers("Resume");
                };
                // Handlers are invoked with the workspace as sender and null arguments.
                Action<string> fnClick = sHandler => oWorkspace.GetType().GetMethod(sHandler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oWorkspace, new object[] { oWorkspace, null });
                // what the left menu offers as it is left, and for which selected rows
                Func<string> fnLeft = () => "left hold " + ((DevExpress.XtraNavBar.NavBarItem)Field(oWorkspace, "monbiHold")).Visible + " resume " + ((DevExpress.XtraNavBar.NavBarItem)Field(oWorkspace, "monbiResume")).Visible
                    + " on " + string.Join(",", oView.GetSelectedRows().Select(h => oView.GetDataRow(h)["IDOC_ID"]));
                lstSeen.Add(fnSelect());
                fnClick("monbiHold_LinkClicked");
                lstSeen.Add(fnLeft());
                lstSeen.Add("held " + Value(oTools, sHeld));
                ((ToolStripItem)Field(oWorkspace, "tsbRefresh")).PerformClick();
                lstSeen.Add(fnLeft());
                lstSeen.Add(fnSelect());
                fnClick("monbiRoute_LinkClicked");
                lstSeen.Add("open " + Value(oTools, "SELECT COUNT(*) FROM WF_RUN_ROUTING_HISTORY WHERE STATUS = 0 AND RUN_ID = " + (iDocId + 9000)));
                fnClick("monbiResume_LinkClicked");
                lstSeen.Add(fnLeft());
                lstSeen.Add("held " + Value(oTools, sHeld));
                lstSeen.Add(fnSelect());
                fnClick("monbiRoute_LinkClicked");
                iStep = 2;
                return true;
            }, lstShown, oFrm =>
            {
                if (!(oFrm is Workflow.frmSendObject)) return false;
                ((Button)Field(oFrm, "btnSend")).PerformClick();
                return true;
            });
            // Hold makes the left menu offer Resume and marks the stage held; after Refresh the
            // row is still selected and offered Resume; Send leaves one open row; Resume offers
            // Hold again and clears the flag.
            Assert.Equal(new[] { "hold True resume False", "left hold False resume True on " + iDocId, "held 1", "left hold False resume True on " + iDocId, "hold False resume True", "open 1",
                "left hold True resume False on " + iDocId, "held 0", "hold True resume False" }, lstSeen);
            // The only message shown is the hold refusal of the first Send, naming the document's
            // number.
            Assert.Equal(new[] { sDocNo + ": the workflow is on hold." }, lstShown);
            // The second Send routes the document on to stage 2.
            Assert.Equal("1", Value(oTools, "SELECT COUNT(*) FROM WF_RUN_ROUTING_HISTORY WHERE RUN_ID = " + (iDocId + 9000) + " AND STATUS = 0 AND SENT_TO_STAGE_ID = 2"));
        }

        // Focus on the lower of two rows, the upper one (held) added to the selection: after Refresh both are still selected,
        // the focus stays on the lower one, and the left menu offers Hold and Resume for the two.
        [Fact]
        public void RefreshKeepsTheSelectedRowsAboveTheFocusedOne()
        {
            Tools oTools = LoggedIn();
            int[] aiDocIds = Routed(oTools, NewNo(), NewNo());
            string sSeen = "", sExpected = "";
            // Refresh is clicked once with the routed rows selected, then fnDone does the actual
            // steps.
            ClickOnDocumentRows(oTools, aiDocIds, "tsbRefresh", null, null, () =>
            {
                frmDocumentWorkspace oWorkspace = Application.OpenForms.OfType<frmDocumentWorkspace>().First();
                var oView = (DevExpress.XtraGrid.Views.Grid.GridView)Field(oWorkspace, "gridView1");
                Func<int, object> fnId = h => oView.GetDataRow(h)["IDOC_ID"];
                // Handles of the two documents in display order, so aiRows[0] is the upper one.
                int[] aiRows = Enumerable.Range(0, oView.DataRowCount).Where(h => aiDocIds.Contains(Convert.ToInt32(fnId(h)))).ToArray();
                // The upper row's stage is held in the database before Refresh.
                TestDb.Execute("UPDATE WF_RUN_STAGE_STATUS SET IS_HELD = 1 WHERE ROUTING_ID = @g", "g", Convert.ToInt32(fnId(aiRows[0])) + 9000);
                sExpected = "selected " + fnId(aiRows[0]) + "," + fnId(aiRows[1]) + " focused " + fnId(aiRows[1]) + " hold True resume True";
                // Focus goes to the lower row, then the upper one is added to the selection.
                oView.FocusedRowHandle = aiRows[1];
                oView.SelectRow(aiRows[0]);
                ((ToolStripItem)Field(oWorkspace, "tsbRefresh")).PerformClick();
                // After Refresh, selection, focus and the left menu's Hold and Resume are read the
                // same way as the expected string.
                sSeen = "selected " + string.Join(",", oView.GetSelectedRows().Select(fnId)) + " focused " + fnId(oView.FocusedRowHandle)
                    + " hold " + ((DevExpress.XtraNavBar.NavBarItem)Field(oWorkspace, "monbiHold")).Visible + " resume " + ((DevExpress.XtraNavBar.NavBarItem)Field(oWorkspace, "monbiResume")).Visible;
                return true;
            });
            Assert.Equal(sExpected, sSeen);
        }

        [Fact]
        public void GoToProjectAndTimesheetFromTheWorkspaceMenuTakeTheSelectedDocument()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, NewNo());
            RouteTo(iDocId, "ADMIN");
            // Project 1 is set on the document, so Go to project has a project to show.
            TestDb.Execute("UPDATE DOC_INFO SET ORDER_ID = 1 WHERE IDOC_ID = @d", "d", iDocId);
            List<string> lstShown = new List<string>();
            ClickOnDocumentRows(oTools, new[] { iDocId }, "tsmGoToProject", lstShown);
            // A shown text must name the project.
            Assert.Contains(lstShown, s => s != null && s.Contains("First project"));

            DataTable oDtTimesheet = null;
            ClickOnDocumentRows(oTools, new[] { iDocId }, "tsmTimesheet", fnDone: () =>
            {
                Form oFrm = Application.OpenForms.OfType<Timesheet.frmWorkspaceDetails>().FirstOrDefault();
                // oDtEntries is the timesheet details' table; polling waits until the form exists
                // and holds it.
                oDtTimesheet = oFrm == null ? null : (DataTable)Field(oFrm, "oDtEntries");
                return oDtTimesheet != null;
            });
            // Single asserts one timesheet entry, and it must be for this document.
            Assert.Equal(iDocId, Convert.ToInt32(oDtTimesheet.Rows.Cast<DataRow>().Single()["OBJECT_ID"]));
        }

        // Hold from the context menu, then Show workflow from the left menu: the dialog's Send is refused for the hold and routes nothing.
        [Fact]
        public void ShowWorkflowsSendOfAHeldDocumentIsRefusedForTheHold()
        {
            Tools oTools = LoggedIn();
            int iDocId = Routed(oTools, NewNo())[0];
            TestDb.Execute("UPDATE WF_RUN_ROUTING_HISTORY SET SENT_TO_STAGE_ID = 1 WHERE RUN_ID = @r", "r", iDocId + 9000);
            List<string> lstShown = new List<string>();
            ClickOnDocumentRows(oTools, new[] { iDocId }, "cmnuHold", lstShown, oFrm =>
            {
                if (!(oFrm is Workflow.frmSendObject)) return false;
                ((Button)Field(oFrm, "btnSend")).PerformClick();
                // After Send the dialog is cancelled, so the refused send closes it.
                oFrm.DialogResult = DialogResult.Cancel;
                return true;
            }, () =>
            {
                frmDocumentWorkspace oWorkspace = Application.OpenForms.OfType<frmDocumentWorkspace>().First();
                oWorkspace.GetType().GetMethod("monbiShowWFDoc_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oWorkspace, new object[] { oWorkspace, null });
                return true;
            });
            // The only message shown is the hold refusal.
            Assert.Equal(new[] { "The workflow of the object is on hold." }, lstShown);
            // One routing row, status 0 (0 plus 1 gives 1), and IS_HELD 1 give 1 1 1.
            Assert.Equal("1 1 1", Value(oTools, "SELECT COUNT(*) || ' ' || SUM(RH.STATUS + 1) || ' ' || MAX(SS.IS_HELD) FROM WF_RUN_ROUTING_HISTORY RH INNER JOIN WF_RUN_STAGE_STATUS SS ON SS.RUN_ID = RH.RUN_ID WHERE RH.RUN_ID = " + (iDocId + 9000)));
        }

        [Fact]
        public void ReplyWithAnExistingDocumentLinksThePickedCorrespondenceAsTheReply()
        {
            Tools oTools = LoggedIn();
            string sReplyNo = NewNo();
            int[] aiDocs = Routed(oTools, NewNo(), sReplyNo);
            // two correspondences: the routed letter and the one that answers it
            TestDb.Execute("UPDATE FILE_INDEX SET DOC_TYPE = 2 WHERE FILE_ID IN (SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID IN (@a, @b))", "a", aiDocs[0], "b", aiDocs[1]);
            // Each correspondence id equals its document id; the directions are 1 for the routed
            // letter and 2 for the answer.
            TestDb.Execute("INSERT INTO DOC_CORRESPONDENCE (CORR_ID, IDOC_ID, MAIL_DIRECTION) VALUES (@a, @a, '1'), (@b, @b, '2')", "a", aiDocs[0], "b", aiDocs[1]);
            string sParent = "";
            // in the picker the user searches the answer's number and selects it
            ClickOnDocumentRows(oTools, new[] { aiDocs[0] }, "cMnuExisting", null, oFrm =>
            {
                if (!(oFrm is frmAdvancedSearch)) return false;
                ((DataView)((DevExpress.XtraGrid.GridControl)oFrm.Controls.Find("GCDocProperty", true)[0]).DataSource).Table.Select("FIELD = 'DOC_NO'").Single()["VALUE"] = sReplyNo;
                ((ToolStripButton)Field(oFrm, "tsbtnSearch")).PerformClick();
                // Results arrive after the search, so this timer selects the first hit once the
                // result grid has rows.
                System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer { Interval = 200 };
                oTimer.Tick += (s, e) =>
                {
                    DataTable oDtFound = ((DevExpress.XtraGrid.GridControl)oFrm.Controls.Find("grdSR", true)[0]).DataSource as DataTable;
                    if (oDtFound == null || oDtFound.Rows.Count == 0) return;
                    oTimer.Stop();
                    ((ToolStripButton)Field(oFrm, "btnSelect")).PerformClick();
                };
                oTimer.Start();
                return true;
            }, () => (sParent = Value(oTools, "SELECT COALESCE(PARENT_CORR_ID, 0) FROM DOC_CORRESPONDENCE WHERE CORR_ID = " + aiDocs[1])) != "0");
            Assert.Equal(aiDocs[0].ToString(), sParent);
            // The routed letter's REPLY_STATUS must be 1.
            Assert.Equal("1", Value(oTools, "SELECT REPLY_STATUS FROM DOC_CORRESPONDENCE WHERE CORR_ID = " + aiDocs[0]));
        }
    }
}
