/*
 * Tests that drive the document dialogs the way users and calling screens do, then check what each
 * dialog left in the database, the vault or its own data. Each test logs in a fresh Tools through
 * LoggedIn and seeds rows with TestDb. Some tests add documents through the real add screen with
 * AddDocument. A modal dialog blocks the test thread, so work on it is scheduled beforehand: When
 * and AnswerMessages start WinForms timers that tick inside the dialog's own message loop. The
 * Member and Click helpers use reflection to reach the private controls and fields of a form. Both
 * timers must be started before the blocking call, and the test must stop every AnswerMessages
 * timer afterwards.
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
using Xunit;

namespace Tests
{
    // The reference, replace, check-in, workflow and numbering dialogs, each opened by the public call or the screen that opens it.
    public partial class DialogTests
    {
        /// <summary>
        /// Gives each test its own logged-in Tools as the ADMIN user. The vault folder gets a fresh
        /// GUID, so documents stored by one test never share vault files with another's. Any later
        /// failure in this method fails the test at once.
        /// </summary>
        internal static Tools LoggedIn()
        {
            Tools oTools = TestDb.NewTools();
            oTools.VaultPath = Path.Combine(Path.GetTempPath(), "dialogs-vault-" + Guid.NewGuid().ToString("N"));
            string sErr = "";
            // oTools is passed by ref, so the instance returned is whichever one the call leaves
            // in it. LogIn must return 1, otherwise the test stops here.
            Assert.Equal(1, Shell.Login.LogIn(ref oTools, "ADMIN", ref sErr));
            oTools.LoadFilesIcons(null);
            // Makes sure the Cache folder under the per-user application data path exists before
            // any dialog runs. CreateDirectory does nothing when the folder is already there.
            Directory.CreateDirectory(Path.Combine(Application.LocalUserAppDataPath, "Cache"));
            return oTools;
        }

        /// <summary>
        /// Writes sText to a file named sName in a new GUID folder and returns its full path. The
        /// file keeps exactly the given name, and two files of the same name cannot collide. For
        /// example, layout.txt made twice in the replace test lands in two different folders.
        /// </summary>
        private static string TempFile(string sName, string sText)
        {
            string sDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sDir);
            File.WriteAllText(Path.Combine(sDir, sName), sText);
            return Path.Combine(sDir, sName);
        }

        /// <summary>
        /// Runs one query through the same GetData call the program uses: a one-element array with
        /// "*, " ahead of the SQL. It asserts a result of 1 and returns the first table, so the
        /// caller can index Rows[0] directly.
        /// </summary>
        private static DataTable Query(Tools oTools, string sSql)
        {
            DataSet oDs = new DataSet();
            string sErr = "";
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*, " + sSql }, ref oDs, ref sErr));
            return oDs.Tables[0];
        }

        /// <summary>
        /// Reads an instance field, public or not, by its exact name. Only fields are searched, not
        /// properties. A wrong name makes GetField return null and the GetValue call throw, which
        /// fails the test.
        /// </summary>
        internal static object Member(object oObj, string sName)
        {
            return oObj.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(oObj);
        }

        /// <summary>
        /// Button.PerformClick only raises Click when the button can be selected, that is visible
        /// and enabled together with its parents. That is why some handlers below set the form's
        /// Enabled back to true before clicking.
        /// </summary>
        internal static void Click(Form oFrm, string sButton)
        {
            ((Button)Member(oFrm, sButton)).PerformClick();
        }

        // Runs aAct on the form of type sForm once the code under test shows it (a modal dialog's own loop ticks the timer).
        internal static void When(string sForm, Action<Form> aAct)
        {
            // A WinForms timer ticks on the thread that owns the message loop. While ShowDialog
            // runs its own loop on the test thread, this timer keeps firing there, every 200 ms.
            System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer { Interval = 200 };
            oTimer.Tick += (s, e) =>
            {
                // The form list is copied first, because aAct may open or close forms and so
                // change Application.OpenForms during the loop.
                foreach (Form oFrm in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Forms are matched by the simple type name, and only once they are visible,
                    // so a form that is built but not yet shown is skipped until a later tick.
                    if (oFrm.GetType().Name != sForm || !oFrm.Visible) continue;
                    // The timer is stopped and disposed before aAct runs, not after. aAct often
                    // clicks a button that opens another modal dialog and blocks. A timer still
                    // running would fire again inside that nested loop and run aAct a second time
                    // on the same form.
                    oTimer.Stop();
                    oTimer.Dispose();
                    aAct(oFrm);
                    return;
                }
            };
            // If no such form ever appears, this timer goes on ticking for the rest of the run.
            // Callers therefore arm it just before the call that shows the form.
            oTimer.Start();
        }

        // Closes every message box shown until the returned timer is stopped; counts them in aiShown[0].
        internal static System.Windows.Forms.Timer AnswerMessages(DialogResult eResult, int[] aiShown)
        {
            // Any visible form whose type name contains MessageBox is answered, including the
            // program's own frmCustomMessageBox. Setting DialogResult on a modal form ends its
            // ShowDialog, so the code that showed the box goes on with eResult as the answer.
            System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer { Interval = 200 };
            oTimer.Tick += (s, e) =>
            {
                foreach (Form oFrm in Application.OpenForms.Cast<Form>().ToList())
                    if (oFrm.GetType().Name.Contains("MessageBox") && oFrm.Visible) { aiShown[0]++; oFrm.DialogResult = eResult; }
            };
            oTimer.Start();
            // The timer is returned and never stopped here. Each caller stops it after the
            // blocking call, otherwise it would answer message boxes of later tests too.
            return oTimer;
        }

        /// <summary>
        /// The GENO_KEY of the test document class, shared by every test in the process. 0 means it
        /// has not been made yet, and DocClass fills it on first use.
        /// </summary>
        private static int iClass;

        // A document class of its own with one view (number, description, revision, order), made once.
        private static int DocClass()
        {
            // A second call returns the class already made, so the GENEALOGY and view rows are
            // inserted only once per run.
            if (iClass != 0) return iClass;
            // Picks a key from 700000 to 799999. The remainder of the hash lies between -99999 and
            // 99999, and Abs folds it to 0–99999. For example, a hash of -123456789 leaves -56789,
            // Abs gives 56789, and the key is 756789.
            int iGeno = 700000 + Math.Abs(Guid.NewGuid().GetHashCode() % 100000);
            string[] asFields = { "DOC_NO", "DOC_DESCRIPTION", "INT_REV_NO", "ORDER_ID" };
            // A field master row is inserted only when none exists with that name and
            // CUSTOMIZE_OBJECT 0. Earlier runs on the same database then add no duplicates.
            foreach (string sField in asFields)
                TestDb.Execute("INSERT INTO OBJECT_FIELD_MSTR (FIELD_NAME, FIELD_DESCRIPTION, CUSTOMIZE_OBJECT, CORR_SOURCE, IS_MANDATORY) SELECT @f, @f, 0, 0, 0 " +
                    "WHERE NOT EXISTS (SELECT 1 FROM OBJECT_FIELD_MSTR WHERE FIELD_NAME = @f AND CUSTOMIZE_OBJECT = 0)", "f", sField);
            // The genealogy level is a single top level (LEVEL_NUMBER 1, parent 0). Its code and
            // description are both "T" plus the key, for example T756789.
            TestDb.Execute("INSERT INTO GENEALOGY (GENO_KEY, GENEALOGY_STRING, OBJECT, PARENT_GENO_KEY, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, IS_HIDDEN_IN_TREE) VALUES (@g, @c, 0, 0, 1, @c, @c, 0)", "g", iGeno, "c", "T" + iGeno);
            // The level's document settings. ADD_AS_RELEASED, START_WORKFLOW, PROJ_MANDATORY and
            // TRANSMITTAL_NEEDED are all 0 here, and CAN_CHANGE_NUM_LOGIC is 1.
            TestDb.Execute("INSERT INTO DP_LEVEL_DOC (GENO_KEY, GENO_CORRES, REVISION_SERIES_ID, CAN_CHANGE_NUM_LOGIC, SHEET_SIZE_ID, ADD_AS_RELEASED, START_WORKFLOW, PROJ_MANDATORY, INC_REV_NO_ON_REPLACE, TRANSMITTAL_NEEDED) VALUES (@g, 0, 1, 1, 1, 0, 0, 0, 0, 0)", "g", iGeno);
            // The view takes the genealogy key as its VIEW_ID, so the field rows below can pass
            // the same value for both columns.
            TestDb.Execute("INSERT INTO OBJECT_GENO_VIEWS (VIEW_ID, VIEW_NAME, IS_BASIC, CUSTOMIZE_VIEW) VALUES (@v, @n, 1, 0)", "v", iGeno, "n", "View " + iGeno);
            // Each of the four fields is bound to the class and its view, marked displayed and
            // selected, and left optional.
            foreach (string sField in asFields)
                TestDb.Execute("INSERT INTO OBJECT_GENO_FIELDS (GENO_KEY, VIEW_ID, CUSTOMIZE_OBJECT, IS_SELECTED_VIEW, DISPLAY, FIELD_NAME, IS_MANDATORY) VALUES (@g, @g, 0, 1, 1, @f, 0)", "g", iGeno, "f", sField);
            // The assignment stores the key in iClass and returns it in one step.
            return iClass = iGeno;
        }

        // A document with its file, added through the add screen as DocumentTools.Add opens it ("OK and close").
        internal static int AddDocument(Tools oTools, string sName, string sText)
        {
            // Document numbers are "DLG-" plus the first 8 hex digits of a GUID, so documents from
            // different tests and runs do not clash.
            string sDocNo = "DLG-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The form is shown modeless and disposed with the timer at the end of the using
            // blocks. The caller keeps only the new document id.
            using (frmAddDocument oFrm = new frmAddDocument(ref oTools))
            using (System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                // The properties are set before Show, so they are in place when the form loads.
                // The document is filed under order 1 (P-0001) as a project document of the test
                // class.
                oFrm.OrderID = 1;
                oFrm.OrderNo = "P-0001";
                oFrm.CalledForCorrespondence = 0;
                oFrm.CalledForOrder = 1;
                oFrm.DocGenKey = DocClass();
                oFrm.ProjectDocument = 1;
                oFrm.FilePath = TempFile(sName, sText);
                oFrm.DocumentNumber = sDocNo;
                oFrm.DocumentDesc = "Pump layout";
                // Closes any other modal form that opens while the document is saved, so a prompt
                // from the save cannot hold the test. The add form itself is excluded.
                oTimer.Tick += delegate
                {
                    foreach (Form oOpen in Application.OpenForms.Cast<Form>().Where(f => f != oFrm && f.Modal).ToList()) oOpen.Close();
                };
                oTimer.Start();
                // Show, not ShowDialog, keeps control on the test thread. The DoEvents calls then
                // let the form's load and the click's follow-up messages run.
                oFrm.Show();
                Application.DoEvents();
                Click(oFrm, "btnOKClose");
                Application.DoEvents();
                // A positive DocumentID is taken as proof that the document was stored.
                Assert.True(oFrm.DocumentID > 0);
                return oFrm.DocumentID;
            }
        }

        // Checks the document out to a folder of its own through the check-out dialog and returns the local file.
        private static string CheckOut(Tools oTools, int iDocId)
        {
            // sPath is filled in by the handler below and read after ShowDialog returns. It is the
            // one place the local file name is known.
            string sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), sPath = "";
            Directory.CreateDirectory(sFolder);
            List<int> lstDocs = new List<int> { iDocId };
            frmMultipleCheckOut oCheckOut = new frmMultipleCheckOut(ref oTools, ref lstDocs);
            When("frmMultipleCheckOut", oFrm =>
            {
                // The dialog holds one row per document in its oDS. The only row is pointed at the
                // new folder under the document's original file name, for example
                // <folder>\busy.txt.
                DataRow oDr = ((DataSet)Member(oFrm, "oDS")).Tables[0].Rows[0];
                oDr["COUT_PATH"] = sPath = Path.Combine(sFolder, oDr["ORIGINAL_F_NAME"].ToString());
                Click(oFrm, "btnOK");
            });
            // Message boxes raised by the check-out are answered OK. Their count is not checked
            // here.
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, new int[1]);
            // ShowDialog blocks until the dialog closes. The When handler and the answering timer
            // both run inside its message loop.
            oCheckOut.ShowDialog();
            oAnswer.Stop();
            // The file on disk shows that the check-out wrote the document's file to the chosen
            // path.
            Assert.True(File.Exists(sPath));
            return sPath;
        }

        /// <summary>
        /// Rows[0] throws when the document has no DOC_INFO row joined to a FILE_INDEX row, so a
        /// missing document fails the test here.
        /// </summary>
        private static DataRow DocState(Tools oTools, int iDocId)
        {
            return Query(oTools, "SELECT D.VERSION_NO, F.COUT_BY, F.FILE_ID FROM DOC_INFO D JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE D.IDOC_ID = " + iDocId).Rows[0];
        }

        /// <summary>
        /// Reads the vault's current file of the document. FILE_ID is looked up again each time, so
        /// after a check-in or replace the newest file is read.
        /// </summary>
        private static string VaultText(Tools oTools, int iDocId)
        {
            string sCopy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), sErr = "";
            Assert.Equal(1, new FileManager.FileManager(ref oTools).Copy(Convert.ToInt32(DocState(oTools, iDocId)["FILE_ID"]), sCopy, ref sErr, 0));
            return File.ReadAllText(sCopy);
        }

        /// <summary>
        /// Assigning a workflow: the assign dialog opened by AssignWorkflow picks a team from the
        /// picker, and a WF_RUN row records that team.
        /// </summary>
        [Fact]
        public void WorkflowIsAssignedToADocumentThroughTheAssignDialog()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "assign.txt", "text");
            // A random team id from 100000 to 899999 keeps this team apart from those of earlier
            // runs.
            int iTeam = new Random().Next(100000, 900000);
            // ON CONFLICT DO NOTHING lets the reviewer user exist from an earlier run.
            TestDb.Execute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED) VALUES ('T_DLG_ONE','Reviewer',0) ON CONFLICT DO NOTHING");
            // The team has workflow 1, one stage named Review, and the reviewer as its only
            // member.
            TestDb.Execute("INSERT INTO WF_TEAM_MST (WF_TEAM_ID, WF_TEAM_NAME, WF_ID, BYPASS_FIRST_STAGE_ON_START) VALUES (@t, 'Dialog team', 1, '0')", "t", iTeam);
            TestDb.Execute("INSERT INTO WF_TEAM_STAGE_DET (WF_TEAM_ID, STAGE_ID, STAGE_NAME, STAGE_TYPE, APPROVAL_OF_STAGE, IS_COND, ACCEPTED) VALUES (@t,1,'Review',0,'0',0,NULL)", "t", iTeam);
            TestDb.Execute("INSERT INTO WF_TEAM_RES_DET (WF_TEAM_ID, STAGE_ID, LOGIN_NAME) VALUES (@t,1,'T_DLG_ONE')", "t", iTeam);

            // The picker's handler is armed only inside the assign dialog's handler, so its timer
            // starts once the assign dialog is up. Clicking btnSelectWFT opens the picker modally
            // and blocks until the picker sets DialogResult OK. btnAssign is then clicked with the
            // team chosen.
            When("frmAssignWF", oFrm =>
            {
                When("frmPickRows", oPick =>
                {
                    foreach (DataGridViewRow oRow in ((DataGridView)Member(oPick, "grdRows")).Rows)
                        oRow.Selected = Convert.ToInt32(oRow.Cells["WF_TEAM_ID"].Value) == iTeam;
                    oPick.DialogResult = DialogResult.OK;
                });
                Click(oFrm, "btnSelectWFT");
                Click(oFrm, "btnAssign");
            });
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, new int[1]);
            string sErr = "";
            // AssignWorkflow blocks on the assign dialog and must return 1. The message boxes it
            // shows are answered OK.
            Assert.Equal(1, new Document.DocumentTools(ref oTools).AssignWorkflow(iDocId, false, ref sErr));
            oAnswer.Stop();
            // Rows[0] throws if no run was made, so the test needs the WF_RUN row and checks its
            // team.
            Assert.Equal(iTeam.ToString(), Query(oTools, "SELECT WF_TEAM_ID FROM WF_RUN WHERE OBJECT_TYPE = 'DOC' AND OBJECT_ID = " + iDocId).Rows[0][0].ToString());
        }

        /// <summary>
        /// The workflow options dialog must keep Add as Released when the user ticks it.
        /// </summary>
        [Fact]
        public void AddAsReleasedTickedInTheWorkflowOptionsIsKept()
        {
            Tools oTools = LoggedIn();
            DataSet oDs = new DataSet();
            DataTable oDt = oDs.Tables.Add("Documents");
            // A Documents table built by hand with the columns the options dialog reads.
            // WF_TEAM_NAME is a string and the rest are ints.
            foreach (string sCol in new[] { "SRLNO", "DOCUMENT_GENEALOGYID", "IS_GUIDED", "IS_WORKFLOW", "ADD_AS_RELEASED", "VALUE_CHANGED", "MAIL_INTIMATION", "START_WF_PERMISSION", "WF_TEAM_ID", "WF_TEAM_NAME" })
                oDt.Columns.Add(sCol, sCol == "WF_TEAM_NAME" ? typeof(string) : typeof(int));
            // One document row with every flag 0 and an empty team name.
            oDt.Rows.Add(1, 1, 0, 0, 0, 0, 0, 0, 0, "");
            using (frmWorkflowOptions oFrm = new frmWorkflowOptions(ref oTools, ref oDs))
            {
                oFrm.Show();
                // start is ticked on opening; the user ticks Add as Released instead
                ((CheckBox)Member(oFrm, "chkAddAsReleased")).Checked = true;
                Click(oFrm, "btnOKClose");
            }
            // After OK and close the row holds ADD_AS_RELEASED 1 and IS_WORKFLOW 0. The release
            // choice wins over starting a workflow.
            Assert.Equal(1, Convert.ToInt32(oDt.Rows[0]["ADD_AS_RELEASED"]));
            Assert.Equal(0, Convert.ToInt32(oDt.Rows[0]["IS_WORKFLOW"]));
        }

        /// <summary>
        /// AssignWorkflow must refuse a document that is checked out: it returns -1, gives an error
        /// text and makes no WF_RUN row.
        /// </summary>
        [Fact]
        public void CheckedOutDocumentGetsNoWorkflow()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "busy.txt", "text");
            // Marks the document's file as checked out by ADMIN, the logged-in user, straight in
            // FILE_INDEX.
            TestDb.Execute("UPDATE FILE_INDEX SET COUT_BY = 'ADMIN', IS_CHECKEDOUT = 1 WHERE FILE_ID = (SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = @d)", "d", iDocId);
            string sErr = "";
            // No handler is armed, so a dialog opened here would wait for input. The call is
            // expected to return before showing one.
            Assert.Equal(-1, new Document.DocumentTools(ref oTools).AssignWorkflow(iDocId, false, ref sErr));
            Assert.NotEqual("", sErr);
            Assert.Empty(Query(oTools, "SELECT RUN_ID FROM WF_RUN WHERE OBJECT_TYPE = 'DOC' AND OBJECT_ID = " + iDocId).Rows);
        }

        /// <summary>
        /// A document checked out by another user is left as it is by a multiple check-in.
        /// </summary>
        [Fact]
        public void DocumentCheckedOutByAnotherUserIsNotCheckedIn()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "other.txt", "text");
            // Marks the file as checked out by OTHER, not by the logged-in ADMIN.
            TestDb.Execute("UPDATE FILE_INDEX SET COUT_BY = 'OTHER', IS_CHECKEDOUT = 1 WHERE FILE_ID = (SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = @d)", "d", iDocId);
            List<int> lstDocs = new List<int> { iDocId };
            string sErr = "";
            When("frmMultipleCheckIn", oFrm => Click(oFrm, "btnOK"));
            // the list of the documents that could not be checked in
            When("frmHelpGrid", oFrm => oFrm.Close());
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, new int[1]);
            // The return value is not checked. The result is judged only by the document's state
            // afterwards.
            new Document.DocumentTools(ref oTools).MultipleCheckIn(ref lstDocs, ref sErr);
            oAnswer.Stop();
            // The check-out stays with OTHER and the version stays 1, so nothing was checked in.
            Assert.Equal("OTHER", DocState(oTools, iDocId)["COUT_BY"].ToString());
            Assert.Equal("1", DocState(oTools, iDocId)["VERSION_NO"].ToString());
        }

        /// <summary>
        /// A reference made with LinkDocument shows in the list of referenced documents.
        /// </summary>
        [Fact]
        public void LinkedReferenceIsListed()
        {
            Tools oTools = LoggedIn();
            int iMain = AddDocument(oTools, "main.txt", "main"), iRef = AddDocument(oTools, "ref.txt", "reference");
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            string sErr = "";
            Assert.Equal(1, oDocTools.LinkDocument(iMain, iRef, ref sErr));
            // The list must contain a row whose REF_IDOC_ID is the referenced document.
            Assert.Contains(ListedReferences(oTools, oDocTools, iMain, new int[1]), r => Convert.ToInt32(r["REF_IDOC_ID"]) == iRef);
        }

        /// <summary>The rows of the list of references that ShowListofReferencedDocuments shows for iMain's current
        /// revision, as a caller opens it; the messages shown meanwhile are answered and counted in aiShown.</summary>
        private static DataRow[] ListedReferences(Tools oTools, Document.DocumentTools oDocTools, int iMain, int[] aiShown)
        {
            // Builds the input the list expects: one row of IDOC_ID and REVISION_NO, with the
            // revision taken as the document's current INT_REV_NO. The call must return 1 and
            // leave exactly one list form open. Single throws if there is none or more than one.
            // The rows are read from the second table of the DataSet behind the grid's view.
            string sErr = "";
            DataSet oDs = new DataSet();
            oDs.Tables.Add().Columns.Add("IDOC_ID", typeof(int));
            oDs.Tables[0].Columns.Add("REVISION_NO", typeof(int));
            oDs.Tables[0].Rows.Add(iMain, Convert.ToInt32(Query(oTools, "SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = " + iMain).Rows[0][0]));
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, aiShown);
            int iShown = oDocTools.ShowListofReferencedDocuments(oDs, ref sErr);
            oAnswer.Stop();
            Assert.Equal(1, iShown);
            Form oList = Application.OpenForms.Cast<Form>().Single(f => f is frmListofReferencedDocuments);
            DataView oView = (DataView)((DevExpress.XtraGrid.GridControl)Member(oList, "gridControlListOfRD")).DataSource;
            oList.Close();
            return oView.Table.DataSet.Tables[1].Rows.Cast<DataRow>().ToArray();
        }

        /// <summary>
        /// A reference stays listed after the referenced document moves on to a new revision while
        /// the linked revision has no project.
        /// </summary>
        [Fact]
        public void ReferenceToAnOlderRevisionWithoutAProjectIsListed()
        {
            Tools oTools = LoggedIn();
            int iMain = AddDocument(oTools, "main.txt", "main"), iRef = AddDocument(oTools, "ref.txt", "reference");
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            string sErr = "";
            Assert.Equal(1, oDocTools.LinkDocument(iMain, iRef, ref sErr));
            // the referenced revision, of no project, is now an older one
            TestDb.Execute("UPDATE DOC_INFO_REV SET ORDER_ID = -2 WHERE IDOC_ID = @r", "r", iRef);
            TestDb.Execute("UPDATE DOC_INFO SET INT_REV_NO = INT_REV_NO + 1 WHERE IDOC_ID = @r", "r", iRef);
            int[] aiShown = new int[1];
            DataRow[] aoListed = ListedReferences(oTools, oDocTools, iMain, aiShown);
            // No message may be shown while the list opens, and the referenced document must still
            // be among its rows.
            Assert.Equal(0, aiShown[0]);
            Assert.Contains(aoListed, r => Convert.ToInt32(r["REF_IDOC_ID"]) == iRef);
        }

        /// <summary>
        /// Notification settings saved by the correspondence notification dialog are loaded again
        /// when it is reopened.
        /// </summary>
        [Fact]
        public void CorrespondenceNotificationIsSavedAndShownAgain()
        {
            Tools oTools = LoggedIn();
            // A key from 800000 to 899999 serves both as the correspondence id and as its document
            // id. The dialog gets it for both.
            int iDocId = 800000 + Math.Abs(Guid.NewGuid().GetHashCode() % 100000);
            TestDb.Execute("INSERT INTO DOC_CORRESPONDENCE (CORR_ID, IDOC_ID) VALUES (@c, @c)", "c", iDocId);
            // Arrays of one element let the handlers write counts that the test reads after they
            // run.
            int[] aiShown = { 0 }, aiUsers = { 0 };
            // as the correspondence module opens it: its correspondence and the correspondence's document
            using (frmCorrNotification oFrm = new frmCorrNotification(ref oTools, iDocId, iDocId))
            {
                oFrm.Show();
                ((CheckBox)Member(oFrm, "chkBeforeReplyDate")).Checked = true;
                ((NumericUpDown)Member(oFrm, "nudDaysBeforeReplyDate")).Value = 3;
                ((CheckBox)Member(oFrm, "chkOnReplyDate")).Checked = true;
                ((TextBox)Member(oFrm, "txtMessage")).Text = "Reply due";
                // the recipients: every user of the picker
                When("frmPickList", f => { ((DataGridView)f.Controls[0]).SelectAll(); aiUsers[0] = ((DataGridView)f.Controls[0]).Rows.Count; f.AcceptButton.PerformClick(); });
                // The click opens the user picker. Its When handler selects every row, records how
                // many there were and accepts.
                Click(oFrm, "btnCustMailUsers");
                System.Windows.Forms.Timer oTimer = AnswerMessages(DialogResult.OK, aiShown);
                // Saving may show message boxes. They are answered OK while the click runs.
                Click(oFrm, "btnOK");
                oTimer.Stop();
            }
            // More than one user must be picked, so "all users saved" differs from "one user
            // saved".
            Assert.True(aiUsers[0] > 1);
            // One CORR_NOTIFICATION_USERS row is expected for each user picked.
            Assert.Equal(aiUsers[0], Query(oTools, "SELECT LOGIN_NAME FROM CORR_NOTIFICATION_USERS WHERE CORR_ID = " + iDocId).Rows.Count);
            using (frmCorrNotification oFrm = new frmCorrNotification(ref oTools, iDocId, iDocId))
            {
                oFrm.Show();
                // The reopened dialog must show 3 days, the reply-date option, the message and the
                // same number of users.
                Assert.Equal(3, ((NumericUpDown)Member(oFrm, "nudDaysBeforeReplyDate")).Value);
                Assert.True(((CheckBox)Member(oFrm, "chkOnReplyDate")).Checked);
                Assert.Equal("Reply due", ((TextBox)Member(oFrm, "txtMessage")).Text);
                Assert.Equal(aiUsers[0], ((DataSet)Member(oFrm, "oDsUsers")).Tables[0].Rows.Count);
            }
        }

        /// <summary>
        /// Saving with only the reply-date option must leave the before-reply-date and when-delayed
        /// options off after reloading.
        /// </summary>
        [Fact]
        public void NotificationSavedWithoutTheDayOptionsLeavesThemOff()
        {
            Tools oTools = LoggedIn();
            int iDocId = 800000 + Math.Abs(Guid.NewGuid().GetHashCode() % 100000);
            TestDb.Execute("INSERT INTO DOC_CORRESPONDENCE (CORR_ID, IDOC_ID) VALUES (@c, @c)", "c", iDocId);
            using (frmCorrNotification oFrm = new frmCorrNotification(ref oTools, iDocId, iDocId))
            {
                oFrm.Show();
                ((CheckBox)Member(oFrm, "chkOnReplyDate")).Checked = true;
                System.Windows.Forms.Timer oTimer = AnswerMessages(DialogResult.OK, new int[1]);
                Click(oFrm, "btnOK");
                oTimer.Stop();
            }
            using (frmCorrNotification oFrm = new frmCorrNotification(ref oTools, iDocId, iDocId))
            {
                oFrm.Show();
                Assert.True(((CheckBox)Member(oFrm, "chkOnReplyDate")).Checked);
                Assert.False(((CheckBox)Member(oFrm, "chkBeforeReplyDate")).Checked);
                Assert.False(((CheckBox)Member(oFrm, "chkWhenDelayed")).Checked);
            }
        }

        /// <summary>
        /// ShowListofReferencedDocuments with an empty DataSet returns -1, gives an error text and
        /// opens no list.
        /// </summary>
        [Fact]
        public void ListOfReferencesNeedsADocument()
        {
            Tools oTools = LoggedIn();
            string sErr = "";
            Assert.Equal(-1, new Document.DocumentTools(ref oTools).ShowListofReferencedDocuments(new DataSet(), ref sErr));
            Assert.NotEqual("", sErr);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is frmListofReferencedDocuments);
        }

        /// <summary>
        /// ShowLinkingDetails opens the external link list of a document. The list must show a
        /// document linked to it.
        /// </summary>
        [Fact]
        public void ExternalLinksOfADocumentAreListed()
        {
            Tools oTools = LoggedIn();
            int iMain = AddDocument(oTools, "assembly.txt", "assembly"), iPart = AddDocument(oTools, "part.txt", "part");
            // A DOC_INFO_LINKS row links the main document's current revision to the part's
            // current revision. The part is X_IDOC_ID.
            TestDb.Execute("INSERT INTO DOC_INFO_LINKS (X_IDOC_ID, IDOC_ID, INT_REV_NO, X_INT_REV_NO) SELECT @x, IDOC_ID, INT_REV_NO, (SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = @x) FROM DOC_INFO WHERE IDOC_ID = @m", "x", iPart, "m", iMain);
            int iRev = Convert.ToInt32(Query(oTools, "SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = " + iMain).Rows[0][0]);
            List<int> lstListed = new List<int>();
            // The handler reads the IDOC_ID of every row in the tree's view, then closes the list
            // so ShowLinkingDetails can return.
            When("frmExternalLinkList", oFrm =>
            {
                DataView oView = (DataView)((DevExpress.XtraTreeList.TreeList)Member(oFrm, "xtlRefDocs")).DataSource;
                foreach (DataRowView oDrv in oView) lstListed.Add(Convert.ToInt32(oDrv["IDOC_ID"]));
                oFrm.Close();
            });
            string sErr = "";
            // The call must return 1 after the list is closed, and the part must be among the rows
            // read.
            Assert.Equal(1, new Document.DocumentTools(ref oTools).ShowLinkingDetails(iMain, iRev, ref sErr));
            Assert.Contains(iPart, lstListed);
        }

        /// <summary>
        /// Create_Ex_Relation adds a document picked in the vault as a child of the drawing named
        /// in SOURCE_DATA.
        /// </summary>
        [Fact]
        public void ADocumentAddedFromTheVaultIsListedAmongTheExternalLinks()
        {
            Tools oTools = LoggedIn();
            int iMain = AddDocument(oTools, "assembly.txt", "assembly"), iPart = AddDocument(oTools, "part.txt", "part");
            DataSet oDsSource = new DataSet(), oDsPicked = new DataSet();
            // the drawing whose list it is (SOURCE_DATA) and the document picked in the vault
            DataTable oDtMain = Query(oTools, "SELECT IDOC_ID, INT_REV_NO, FILE_ID FROM DOC_INFO WHERE IDOC_ID = " + iMain).Copy();
            oDtMain.TableName = "SOURCE_DATA";
            oDsSource.Tables.Add(oDtMain);
            oDsPicked.Tables.Add(Query(oTools, "SELECT IDOC_ID, INT_REV_NO, FILE_ID FROM DOC_INFO WHERE IDOC_ID = " + iPart).Copy());
            string sErr = "";
            // The first DataSet is empty and the flag is false. The call must return 1.
            Assert.Equal(1, new Document.DocumentTools(ref oTools).Create_Ex_Relation(new DataSet(), oDsSource, oDsPicked, false, ref sErr));
            // GENEALOGY_DOCS 'CHILDREN' with the drawing's id and revision lists its children, and
            // the part must be among them.
            DataTable oDtListed = Query(oTools, "GENEALOGY_DOCS 'CHILDREN', " + iMain + ", " + oDtMain.Rows[0]["INT_REV_NO"]);
            Assert.Contains(oDtListed.Rows.Cast<DataRow>(), r => Convert.ToInt32(r["IDOC_ID"]) == iPart);
        }

        /// <summary>
        /// For a document id with no record, ShowLinkingDetails shows exactly one message, and the
        /// link list's handler never stores a data source.
        /// </summary>
        [Fact]
        public void LinksOfADeletedDocumentAreNotListed()
        {
            Tools oTools = LoggedIn();
            int[] aiShown = new int[1];
            object oSource = null;
            When("frmExternalLinkList", oFrm =>
            {
                oSource = ((DevExpress.XtraTreeList.TreeList)Member(oFrm, "xtlRefDocs")).DataSource;
                oFrm.Close();
            });
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, aiShown);
            string sErr = "";
            // -12345 is an id that no added document uses. The return value is not checked.
            new Document.DocumentTools(ref oTools).ShowLinkingDetails(-12345, 1, ref sErr);
            oAnswer.Stop();
            Assert.Equal(1, aiShown[0]);
            Assert.Null(oSource);
        }

        // A stored main drawing fetched in express mode (same folder), a drawing beside its local copy, and the document
        // details the add screen hands to the reference handler.
        private static DataSet ExpressMainFile(Tools oTools)
        {
            // The .XRF rule is removed before the drawing is added, so the add screen sees no rule
            // for that extension.
            TestDb.Execute("DELETE FROM DOC_LINK_TYPES WHERE EXTENSION = '.XRF'");
            int iMain = AddDocument(oTools, "plant.xrf", "main drawing");
            // -2: no project, so the link rule of the extension itself applies
            TestDb.Execute("UPDATE DOC_INFO SET FETCH_MODE = 1, FETCH_OPTION = 0, ORDER_ID = -2 WHERE IDOC_ID = @d", "d", iMain);
            // The rule is cleared once more and then inserted, so exactly one .XRF row exists. It
            // allows linking with fetch mode 1 and associated application 9.
            TestDb.Execute("DELETE FROM DOC_LINK_TYPES WHERE EXTENSION = '.XRF'");
            TestDb.Execute("INSERT INTO DOC_LINK_TYPES (EXTENSION, LINK_TYPE_ID, ALLOW_LINKING, ASSOCIATED_APPLICATION, FETCH_MODE) VALUES ('.XRF', 9001, 1, 9, 1)");
            // TempFile gives a folder of its own, so pump.xrf is the only other file beside the
            // local plant.xrf.
            string sMain = TempFile("plant.xrf", "main drawing");
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(sMain), "pump.xrf"), "pump drawing");
            DataSet oDs = new DataSet();
            DataTable oSrc = oDs.Tables.Add("SOURCE_DATA");
            // Every SOURCE_DATA column is a string, and the row gives each value as text. For
            // example, IDOC_ID is the new id as text and IORDER_ID is "-2".
            foreach (string sCol in new[] { "IDOC_ID", "SOURCE_FILE", "IORDER_ID", "WF_TEAM_ID", "WF_TEAM_NAME", "GENOKEY", "DOC_NO", "DOC_DESC", "FETCH_MODE", "FETCH_OPTION", "DISABLE_FETCH" })
                oSrc.Columns.Add(sCol);
            oSrc.Rows.Add(iMain.ToString(), sMain, "-2", "", "", "1", "PLANT", "Plant layout", "1", "0", "0");
            // CREATION_DATA carries a single MODE of "1".
            oDs.Tables.Add("CREATION_DATA").Columns.Add("MODE");
            oDs.Tables["CREATION_DATA"].Rows.Add("1");
            return oDs;
        }

        /// <summary>
        /// A stored drawing that another document already references is flagged in the reference
        /// handler and cannot be marked dependent.
        /// </summary>
        [Fact]
        public void StoredDrawingReferredToElsewhereCannotBeMadeDependent()
        {
            Tools oTools = LoggedIn();
            // The rule is removed before pump.xrf is added, as in ExpressMainFile.
            TestDb.Execute("DELETE FROM DOC_LINK_TYPES WHERE EXTENSION = '.XRF'");
            int iPump = AddDocument(oTools, "pump.xrf", "pump drawing"), iOther = AddDocument(oTools, "other.txt", "another assembly");
            DataSet oDsDoc = ExpressMainFile(oTools), oDsXrefs = new DataSet();
            TestDb.Execute("UPDATE DOC_INFO SET ORDER_ID = -2 WHERE IDOC_ID = @d", "d", iPump);
            // Another document references the pump at revision 1, which makes the pump "referred
            // to elsewhere".
            TestDb.Execute("INSERT INTO DOC_INFO_LINKS (X_IDOC_ID, IDOC_ID, INT_REV_NO, X_INT_REV_NO) VALUES (@x, @p, 1, 1)", "x", iPump, "p", iOther);
            int[] aiShown = new int[1];
            bool bStayedOpen = false;
            When("frmReferenceHandler", oFrm =>
            {
                // The pump's row in XREFVIEW must carry WRENCH_STATUS "1" before the test marks it
                // dependent.
                DataRow oPump = ((frmReferenceHandler)oFrm).oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME = 'pump.xrf'")[0];
                Assert.Equal("1", oPump["WRENCH_STATUS"].ToString());
                oPump["IS_DEPENDENT"] = 1;
                // The message the OK raises is answered by the AnswerMessages timer while the
                // click runs. Visibility is read only after that.
                Click(oFrm, "btnOK");
                bStayedOpen = oFrm.Visible;
                // Cancel closes the dialog, so ShowReferenceHandler returns -1.
                Click(oFrm, "btnCancel");
            });
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, aiShown);
            bool bClear = false;
            string sErr = "";
            Assert.Equal(-1, new Document.DocumentTools(ref oTools).ShowReferenceHandler(oDsDoc, ref oDsXrefs, ref bClear, ref sErr, true));
            oAnswer.Stop();
            // The dialog stays open after OK, and exactly one message is shown.
            Assert.True(bStayedOpen);
            Assert.Equal(1, aiShown[0]);
        }

        // The rows a task module hands to the properties dialog: one document of the first project without a number.
        private static DataSet DocumentsToNumber(string sGenealogy)
        {
            DataSet oDs = new DataSet();
            DataTable oDt = oDs.Tables.Add("Documents");
            foreach (string sCol in new[] { "SRLNO", "GENO_TYPE", "PROJECT_NO", "PROJECT_ID", "PROJECT_DESC", "DOCUMENT_GENEALOGY", "DOCUMENT_GENEALOGYID", "SHEET_NO",
                "SYSTEM_CODE", "ORDER_SYSTEM_DESCRIPTION", "DOCUMENT_NO", "VALUE_CHANGED", "CLIENT_DOC_NO", "CLIENT_GENERATED_NO", "CLIENT_GENERATED_NO_ID", "CLIENT_VALUE_CHANGED", "DOC_ORIGIN_TYPE", "DOC_ORIGIN", "DOC_ORIGIN_NAME", "CORRESPONDENCE_TYPE", "REV_ID", "REV_NO", "GENERATED_NO", "GENERATED_NO_ID", "DOC_NUM_TMPL_ID" })
                oDt.Columns.Add(sCol, sCol == "SRLNO" || sCol.EndsWith("_ID") || sCol.EndsWith("GENEALOGYID") ? typeof(int) : typeof(string));
            oDt.Rows.Add(1, "", "P-0001", 1, "", sGenealogy, sGenealogy == "" ? (object)DBNull.Value : 1, "1", "", "", "", "0", "", "", 0, "0", "", "", "", "", 1, "");
            return oDs;
        }

        /// <summary>
        /// Opening the numbering options without a genealogy shows one message and generates no
        /// number.
        /// </summary>
        [Fact]
        public void NumberingNeedsAGenealogyFirst()
        {
            Tools oTools = LoggedIn();
            DataSet oDs = DocumentsToNumber("");
            frmDocProperties oProps = new frmDocProperties(ref oTools, ref oDs);
            oProps.Show();
            ((TextBox)Member(oProps, "txtGenealogy")).Text = "";
            int[] aiShown = new int[1];
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, aiShown);
            // The link's private handler is invoked by reflection with a null sender and null
            // event args, as the link click would run it.
            oProps.GetType().GetMethod("lnkNumberingOptions_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oProps, new object[] { null, null });
            oAnswer.Stop();
            Assert.Equal(1, aiShown[0]);
            // DOCUMENT_NO stays empty in the caller's DataSet.
            Assert.Equal("", oDs.Tables["Documents"].Rows[0]["DOCUMENT_NO"].ToString());
            oProps.Close();
        }

        /// <summary>
        /// Two documents checked out and changed are checked in together. Each gets version 2 and
        /// is no longer checked out.
        /// </summary>
        [Fact]
        public void SeveralDocumentsAreCheckedInAtOnce()
        {
            Tools oTools = LoggedIn();
            int iOne = AddDocument(oTools, "one.txt", "one"), iTwo = AddDocument(oTools, "two.txt", "two");
            // Each document is checked out through the dialog, and its local file is then
            // overwritten.
            File.WriteAllText(CheckOut(oTools, iOne), "one changed");
            File.WriteAllText(CheckOut(oTools, iTwo), "two changed");
            List<int> lstDocs = new List<int> { iOne, iTwo };
            string sErr = "";
            When("frmMultipleCheckIn", oFrm => Click(oFrm, "btnOK"));
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, new int[1]);
            new Document.DocumentTools(ref oTools).MultipleCheckIn(ref lstDocs, ref sErr);
            oAnswer.Stop();
            // No error text may be left, and each document must be at version 2 with an empty
            // COUT_BY.
            Assert.Equal("", sErr);
            foreach (int iDocId in lstDocs)
            {
                Assert.Equal("2", DocState(oTools, iDocId)["VERSION_NO"].ToString());
                Assert.Equal("", DocState(oTools, iDocId)["COUT_BY"].ToString());
            }
            // The vault's current file of the second document holds the changed text.
            Assert.Equal("two changed", VaultText(oTools, iTwo));
        }

        /// <summary>Opens the multiple check-out for the documents, as frmExternalLinkList opens it for the selected
        /// references, lets fRow set each row, clicks OK (closing the dialog if it stays open) and answers the messages.</summary>
        private static void CheckOutInTheDialog(Tools oTools, List<int> lstDocs, Action<DataRow> fRow)
        {
            // lstDocs is passed by ref to the dialog. The caller's list is the one the dialog
            // gets.
            frmMultipleCheckOut oCheckOut = new frmMultipleCheckOut(ref oTools, ref lstDocs);
            When("frmMultipleCheckOut", oFrm =>
            {
                foreach (DataRow oDr in ((DataSet)Member(oFrm, "oDS")).Tables[0].Rows)
                    fRow(oDr);
                Click(oFrm, "btnOK");
                // IsDisposed is tested first, so a form that OK already closed and disposed is not
                // touched again.
                if (!oFrm.IsDisposed && oFrm.Visible) oFrm.Close();
            });
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, new int[1]);
            oCheckOut.ShowDialog();
            oAnswer.Stop();
        }

        /// <summary>
        /// Both documents are checked out by ADMIN, and two files end up in the folder.
        /// </summary>
        [Fact]
        public void SeveralDocumentsAreCheckedOutToAFolder()
        {
            Tools oTools = LoggedIn();
            int iOne = AddDocument(oTools, "out1.txt", "one"), iTwo = AddDocument(oTools, "out2.txt", "two");
            string sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sFolder);
            List<int> lstDocs = new List<int> { iOne, iTwo };
            // Each row's path is the folder plus the document's original file name, so the two
            // files differ.
            CheckOutInTheDialog(oTools, lstDocs, oDr => oDr["COUT_PATH"] = Path.Combine(sFolder, oDr["ORIGINAL_F_NAME"].ToString()));
            foreach (int iDocId in lstDocs)
                Assert.Equal("ADMIN", DocState(oTools, iDocId)["COUT_BY"].ToString());
            Assert.Equal(2, Directory.GetFiles(sFolder).Length);
        }

        // A document the user unticked, with no check-out path, does not stop the check-out of the ticked one.
        [Fact]
        public void AnUntickedDocumentWithoutAPathLeavesTheOthersToBeCheckedOut()
        {
            Tools oTools = LoggedIn();
            int iOne = AddDocument(oTools, "out3.txt", "one"), iTwo = AddDocument(oTools, "out4.txt", "two");
            string sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sFolder);
            List<int> lstDocs = new List<int> { iOne, iTwo };
            CheckOutInTheDialog(oTools, lstDocs, oDr =>
            {
                bool bOne = Convert.ToInt32(oDr["IDOC_ID"]) == iOne;
                oDr["ICHK"] = bOne ? 1 : 0;
                oDr["COUT_PATH"] = bOne ? Path.Combine(sFolder, oDr["ORIGINAL_F_NAME"].ToString()) : "";
            });
            Assert.Equal("ADMIN", DocState(oTools, iOne)["COUT_BY"].ToString());
            // Only the ticked document is checked out. The unticked one's COUT_BY stays empty.
            Assert.Equal("", DocState(oTools, iTwo)["COUT_BY"].ToString());
        }

        /// <summary>
        /// In express fetch the reference handler lists the main file and the file beside it, and
        /// shows pump.xrf once.
        /// </summary>
        [Fact]
        public void ExpressFetchListsTheFilesBesideTheMainFile()
        {
            Tools oTools = LoggedIn();
            DataSet oDsDoc = ExpressMainFile(oTools), oDsXrefs = new DataSet();
            List<string> lstFiles = new List<string>();
            int iPumpRows = 0;
            When("frmReferenceHandler", oFrm =>
            {
                // The handler reads the FILES and XREFVIEW tables of the form's oDsXrefs, then
                // cancels.
                foreach (DataRow oDr in ((frmReferenceHandler)oFrm).oDsXrefs.Tables["FILES"].Rows) lstFiles.Add(oDr["FILE_NAME"].ToString());
                iPumpRows = ((frmReferenceHandler)oFrm).oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME = 'pump.xrf'").Length;
                Click(oFrm, "btnCancel");
            });
            bool bClear = false;
            string sErr = "";
            // Cancel makes the call return -1. The lists were read before that.
            Assert.Equal(-1, new Document.DocumentTools(ref oTools).ShowReferenceHandler(oDsDoc, ref oDsXrefs, ref bClear, ref sErr, true));
            Assert.Equal(new[] { "plant.xrf", "pump.xrf" }, lstFiles.OrderBy(s => s).ToArray());
            Assert.Equal(1, iPumpRows);
        }

        /// <summary>
        /// The same listing must hold when the .XRF rule has associated application 3.
        /// </summary>
        [Fact]
        public void ExpressFetchOfASolidWorksTypeListsTheFilesBesideTheMainFile()
        {
            Tools oTools = LoggedIn();
            DataSet oDsDoc = ExpressMainFile(oTools), oDsXrefs = new DataSet();
            // The rule is changed after ExpressMainFile has inserted it with 9.
            TestDb.Execute("UPDATE DOC_LINK_TYPES SET ASSOCIATED_APPLICATION = 3 WHERE EXTENSION = '.XRF'");
            List<string> lstFiles = new List<string>();
            When("frmReferenceHandler", oFrm =>
            {
                // enabled again as the shell's watcher does once the program is idle (HiddenDialogs)
                oFrm.Enabled = true;
                foreach (DataRow oDr in ((frmReferenceHandler)oFrm).oDsXrefs.Tables["FILES"].Rows) lstFiles.Add(oDr["FILE_NAME"].ToString());
                Click(oFrm, "btnCancel");
            });
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, new int[1]);
            bool bClear = false;
            string sErr = "";
            new Document.DocumentTools(ref oTools).ShowReferenceHandler(oDsDoc, ref oDsXrefs, ref bClear, ref sErr, true);
            oAnswer.Stop();
            Assert.Equal(new[] { "plant.xrf", "pump.xrf" }, lstFiles.OrderBy(s => s).ToArray());
        }

        // The link options of the reference dialog: an option picked and cancelled is not taken, one picked and confirmed is.
        [Fact]
        public void FetchOptionPickedAndCancelledIsNotTaken()
        {
            Tools oTools = LoggedIn();
            // Saved fetch settings for .XRF are cleared first, so the label starts from its
            // default.
            TestDb.Execute("DELETE FROM USER_FETCH_MODE_SETTINGS WHERE FILE_TYPE = '.XRF'");
            DataSet oDsDoc = ExpressMainFile(oTools), oDsXrefs = new DataSet();
            string sCancelled = "", sConfirmed = "";
            When("frmReferenceHandler", oFrm =>
            {
                // For each button the fetch options handler is armed first. The link handler is
                // then invoked, which opens that dialog modally and returns once the button closes
                // it.
                MethodInfo oLink = typeof(frmReferenceHandler).GetMethod("lnklblLinkOptions_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (string sButton in new[] { "btnCancel", "btnOk" })
                {
                    When("frmFetchOptions", oOpt => { ((RadioButton)Member(oOpt, "rdbDiffLevels")).Checked = true; Click(oOpt, sButton); });
                    oLink.Invoke(oFrm, new object[] { oFrm, null });
                    if (sButton == "btnCancel") sCancelled = ((Label)Member(oFrm, "lblFetchOptionDesc")).Text;
                    else sConfirmed = ((Label)Member(oFrm, "lblFetchOptionDesc")).Text;
                }
                // The form is enabled again before Cancel, so PerformClick is not ignored.
                oFrm.Enabled = true;
                Click(oFrm, "btnCancel");
            });
            bool bClear = false;
            string sErr = "";
            // The finally removes the .XRF setting the confirmed option saves, even when the call
            // throws, so it cannot affect other tests.
            try { new Document.DocumentTools(ref oTools).ShowReferenceHandler(oDsDoc, ref oDsXrefs, ref bClear, ref sErr, true); }
            finally { TestDb.Execute("DELETE FROM USER_FETCH_MODE_SETTINGS WHERE FILE_TYPE = '.XRF'"); }
            // Cancel leaves the same-folder description in the label. OK takes the sub-folder
            // option's description.
            Assert.Equal("Consider files from the same folder only", sCancelled);
            Assert.Equal("Auto link sub folder contents to its parent file based on the same name", sConfirmed);
        }

        // The matching options of a package's registration, as its Matching option button opens them with a saved basic option.
        private static DataTable MatchingOptions(Tools oTools, Action<Form> aAct)
        {
            // A matching option table with one saved basic row: CHAR_STRING "5", no POSITION and
            // OPTION 0.
            DataTable oDt = new DataTable();
            foreach (string sCol in new[] { "OBJECT", "PROPERTY", "INSERT", "CHAR_STRING", "CONDITION" }) oDt.Columns.Add(sCol, typeof(string));
            oDt.Columns.Add("POSITION", typeof(int));
            oDt.Columns.Add("OPTION", typeof(int));
            oDt.Rows.Add("Document", "", "", "5", "", DBNull.Value, 0);
            // AcceptChanges gives the row the Unchanged state rather than Added.
            oDt.AcceptChanges();
            When("frmAutolinkFiles", aAct);
            // The table is passed by ref. The caller gets back whatever the dialog leaves in oDt
            // after ShowDialog.
            using (frmAutolinkFiles oFrm = new frmAutolinkFiles(ref oTools, ref oDt)) oFrm.ShowDialog();
            return oDt;
        }

        /// <summary>
        /// Cancelling after picking advanced matching keeps the saved basic row "5 0". Confirming
        /// basic text 7 stores "7 0". Both times the table still has exactly one row.
        /// </summary>
        [Fact]
        public void AdvancedMatchingPickedAndCancelledKeepsTheSavedBasicOption()
        {
            Tools oTools = LoggedIn();
            DataTable oDt = MatchingOptions(oTools, oFrm => { ((RadioButton)Member(oFrm, "rBtnAdvaned")).Checked = true; Click(oFrm, "btnCancel"); });
            Assert.Equal(1, oDt.Rows.Count);
            Assert.Equal("5 0", oDt.Rows[0]["CHAR_STRING"] + " " + oDt.Rows[0]["OPTION"]);
            // A fresh table starting at "5" is built again, so "7" can only come from the dialog.
            oDt = MatchingOptions(oTools, oFrm => { ((TextBox)Member(oFrm, "txtBasicText")).Text = "7"; Click(oFrm, "btnOK"); });
            Assert.Equal(1, oDt.Rows.Count);
            Assert.Equal("7 0", oDt.Rows[0]["CHAR_STRING"] + " " + oDt.Rows[0]["OPTION"]);
        }

        /// <summary>
        /// frmDocumentNumberGeneration opened from the numbering link fills DOCUMENT_NO.
        /// </summary>
        [Fact]
        public void DocumentNumberIsGeneratedFromTheNumberingDialog()
        {
            Tools oTools = LoggedIn();
            DataSet oDs = DocumentsToNumber("DOC");
            frmDocProperties oProps = new frmDocProperties(ref oTools, ref oDs);
            oProps.Show();
            TextBox txtGenealogy = (TextBox)Member(oProps, "txtGenealogy");
            // The text and Tag are set as a genealogy pick would set them: the code DOC with key
            // 1.
            txtGenealogy.Text = "DOC";
            txtGenealogy.Tag = 1;
            When("frmDocumentNumberGeneration", oFrm =>
            {
                // In the generation dialog: generate, choose generate for all, apply, then OK and
                // close.
                Click(oFrm, "btnDocNumGen");
                ((RadioButton)Member(oFrm, "optGenearateForAll")).Checked = true;
                Click(oFrm, "btnApply");
                Click(oFrm, "btnOKClose");
            });
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, new int[1]);
            oProps.GetType().GetMethod("lnkNumberingOptions_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oProps, new object[] { null, null });
            oAnswer.Stop();
            // The caller's row must now hold a non-empty document number.
            Assert.NotEqual("", oDs.Tables["Documents"].Rows[0]["DOCUMENT_NO"].ToString());
            oProps.Close();
        }

        /// <summary>
        /// Numbering must also work for a genealogy level that has a GENEALOGY row but no
        /// DP_LEVEL_DOC row.
        /// </summary>
        [Fact]
        public void DocumentNumberIsGeneratedForALevelWithoutLevelSettings()
        {
            Tools oTools = LoggedIn();
            // Key from 700000 to 799999, computed as in DocClass. The level code is "N" plus the
            // key.
            int iGeno = 700000 + Math.Abs(Guid.NewGuid().GetHashCode() % 100000);
            TestDb.Execute("INSERT INTO GENEALOGY (GENO_KEY, GENEALOGY_STRING, OBJECT, PARENT_GENO_KEY, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, IS_HIDDEN_IN_TREE) VALUES (@g, @c, 0, 0, 1, @c, @c, 0)", "g", iGeno, "c", "N" + iGeno);
            DataSet oDs = DocumentsToNumber("N" + iGeno);
            // The row's genealogy id and the text box's Tag both point at the new level instead of
            // 1.
            oDs.Tables["Documents"].Rows[0]["DOCUMENT_GENEALOGYID"] = iGeno;
            frmDocProperties oProps = new frmDocProperties(ref oTools, ref oDs);
            oProps.Show();
            TextBox txtGenealogy = (TextBox)Member(oProps, "txtGenealogy");
            txtGenealogy.Text = "N" + iGeno;
            txtGenealogy.Tag = iGeno;
            When("frmDocumentNumberGeneration", oFrm =>
            {
                Click(oFrm, "btnDocNumGen");
                ((RadioButton)Member(oFrm, "optGenearateForAll")).Checked = true;
                Click(oFrm, "btnApply");
                Click(oFrm, "btnOKClose");
                // left open when the numbers could not be made
                if (oFrm.Visible) oFrm.DialogResult = DialogResult.Cancel;
            });
            int[] aiShown = new int[1];
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, aiShown);
            oProps.GetType().GetMethod("lnkNumberingOptions_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oProps, new object[] { null, null });
            oAnswer.Stop();
            Assert.NotEqual("", oDs.Tables["Documents"].Rows[0]["DOCUMENT_NO"].ToString());
            // A number must be made without any message being shown.
            Assert.Equal(0, aiShown[0]);
            oProps.Close();
        }

        // The rows a task module hands to the bulk numbering dialog: the WBS and the chosen task, the other task of the WBS left out.
        [Fact]
        public void BulkNumberingListsTheTasksItIsGiven()
        {
            Tools oTools = LoggedIn();
            // The WBS header and the first task share one random id. The second task is that id
            // plus one.
            int iTask = 800000 + Math.Abs(Guid.NewGuid().GetHashCode() % 100000);
            TestDb.Execute("INSERT INTO WBS_HEADER (WBS_ID, ORDER_ID, WBS_NAME) VALUES (@w, 1, 'WBS')", "w", iTask);
            foreach (int i in new[] { iTask, iTask + 1 })
                TestDb.Execute("INSERT INTO WBS_DETAILS (TASK_ID, TASK_NAME, WBS_ID, TASK_REVNO, IS_DOCUMENTTASK) VALUES (@t, @n, @w, 1, 1)", "t", i, "n", "Task " + i, "w", iTask);
            DataSet oDs = new DataSet();
            oDs.Tables.Add("TASKS").Columns.Add("WBS_ID", typeof(int));
            oDs.Tables[0].Columns.Add("TASK_ID", typeof(int));
            // The TASKS table hands over a single row: the WBS and the first task.
            oDs.Tables[0].Rows.Add(iTask, iTask);
            List<int> lstListed = new List<int>();
            When("frmBulknumberingOption", oFrm =>
            {
                foreach (DataRow oDr in ((DataSet)Member(oFrm, "oDsItems")).Tables[0].Rows) lstListed.Add(Convert.ToInt32(oDr["TASK_ID"]));
                oFrm.Close();
            });
            // Message boxes shown by this dialog are answered Yes, not OK.
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.Yes, new int[1]);
            using (frmBulknumberingOption oBulk = new frmBulknumberingOption(ref oTools, oDs) { iOrderID = 1 }) oBulk.ShowDialog();
            oAnswer.Stop();
            // The dialog's oDsItems must hold exactly the one task id given.
            Assert.Equal(new[] { iTask }, lstListed.ToArray());
        }

        // The replace dialog opened on a document as frmExternalLinkList opens it, with the rows it hands over.
        private static frmMultipleReplace ReplaceDialog(Tools oTools, int iDocId)
        {
            // oDsDocs starts as null and is passed by ref, so GetData must fill it. Its first
            // table holds the document and file columns the replace dialog reads.
            DataSet oDsDocs = null;
            string sErr = "";
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*,SELECT IDOC_ID, INT_REV_NO, DOC_NO, REV_NO_VALUE, VERSION_NO, DOC_DESCRIPTION, ORIGINAL_F_NAME, FILE_TYPE, ORDER_ID, RELEASED_BY, RELEASED_ON, LAST_EDITED_BY, LAST_EDITED_ON, FI.FILE_ID, SOURCE_LOCATION, REV_SERIES_ID, GENO_KEY, USER_REV_NO_VALUE, USER_REV_NO_INDEX, USER_REV_NO_STATUS, USER_REV_SERIES_ID, REV_NO_INDEX, DOC_STATUS, DOC_TYPE, FILE_COMPOSITION FROM DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID WHERE IDOC_ID IN (" + iDocId + ")" }, ref oDsDocs, ref sErr));
            List<int> lstDocs = new List<int> { iDocId };
            return new frmMultipleReplace(ref oTools, ref lstDocs, ref oDsDocs) { ObjectType = Enumerators.BulkReplace.FromAddDocuments };
        }

        /// <summary>
        /// A file replaced through the dialog becomes version 2, is stored in the vault and keeps
        /// the replace comment as its check-in comment.
        /// </summary>
        [Fact]
        public void ReplacedFileBecomesTheDocumentsNewVersion()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "layout.txt", "first issue");
            // The new file has the same name as the stored one, in a folder of its own.
            string sNewFile = TempFile("layout.txt", "second issue");
            frmMultipleReplace oReplace = ReplaceDialog(oTools, iDocId);
            When("frmMultipleReplace", oFrm =>
            {
                // The only row of the dialog's oDS gets the new file, is selected for replacing
                // and carries the comment.
                DataRow oDr = ((DataSet)Member(oFrm, "oDS")).Tables[0].Rows[0];
                oDr["REPLACE_FILE_NAME"] = sNewFile;
                oDr["SELECT_REPLACE"] = 1;
                oDr["REPLACE_COMMENT"] = "Site revision";
                // enabled again as the shell's watcher does once the program is idle (HiddenDialogs)
                oFrm.Enabled = true;
                Click(oFrm, "btnOK");
            });
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, new int[1]);
            oReplace.ShowDialog();
            // oThread is read after ShowDialog returns. If no thread was started the field is null
            // and the wait is skipped.
            Thread oWork = (Thread)Member(oReplace, "oThread");
            // the replace runs on its own thread and reports through the form: the message loop keeps running meanwhile
            while (oWork != null && oWork.IsAlive) { Application.DoEvents(); Thread.Sleep(50); }
            oAnswer.Stop();
            // Version 2, the new text in the vault and the comment in FILE_INDEX.CIN_COMMENT.
            Assert.Equal("2", DocState(oTools, iDocId)["VERSION_NO"].ToString());
            Assert.Equal("second issue", VaultText(oTools, iDocId));
            Assert.Equal("Site revision", Query(oTools, "SELECT CIN_COMMENT FROM FILE_INDEX WHERE FILE_ID = " + DocState(oTools, iDocId)["FILE_ID"]).Rows[0][0].ToString());
        }

        // A document whose next revision can't be worked out (it has no status) is not listed as loaded: the dialog says why.
        [Fact]
        public void ReplaceSaysWhyTheDocumentsCouldNotBeLoaded()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "layout.txt", "first issue");
            // Clears the document's DOC_STATUS before the replace dialog loads it.
            TestDb.Execute("UPDATE DOC_INFO SET DOC_STATUS = NULL WHERE IDOC_ID = @i", "i", iDocId);
            frmMultipleReplace oReplace = ReplaceDialog(oTools, iDocId);
            int[] aiShown = new int[1];
            // closed once the message its load shows is answered
            Action<Form> aClose = null;
            aClose = oFrm => { if (Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name.Contains("MessageBox") && f.Visible)) When("frmMultipleReplace", aClose); else oFrm.Close(); };
            When("frmMultipleReplace", aClose);
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, aiShown);
            oReplace.ShowDialog();
            oAnswer.Stop();
            // Exactly one message is shown during the load.
            Assert.Equal(1, aiShown[0]);
        }

        // The box that says reference documents were added shows its whole message, OK and the don't-show-again box.
        [Fact]
        public void CustomMessageBoxShowsItsWholeMessage()
        {
            // The label must show the full text. MeasureText with the label's width, an open
            // height and word wrapping gives the height of the wrapped text, which must fit in the
            // label.
            const string sMsg = "Reference documents successfully added.";
            using (frmCustomMessageBox oBox = new frmCustomMessageBox(sMsg, "Document"))
            {
                oBox.Show();
                Label lblMsg = (Label)oBox.Controls.Find("lblMsg", true)[0];
                Assert.Equal(sMsg, lblMsg.Text);
                // A message taller than the label when wrapped fails this check.
                Assert.True(TextRenderer.MeasureText(sMsg, lblMsg.Font, new System.Drawing.Size(lblMsg.Width, 0), TextFormatFlags.WordBreak).Height <= lblMsg.Height, "the message is cut");
                Assert.Equal("OK", oBox.Controls.Find("button1", true)[0].Text);
                // The checkbox's text only has to contain "show".
                Assert.Contains("show", oBox.Controls.Find("ChkDontShowMsg", true)[0].Text);
                oBox.Close();
            }
        }

        // An annotation file of a revision no longer in the revision table: View refuses it to a user without the right to view the document.
        [Fact]
        public void AnnotationOfARemovedRevisionIsNotOpenedForAUserWhoMayNotViewTheDocument()
        {
            // The annotation is stored by the admin. The dialog is then opened by a second user
            // logged in on the same vault folder.
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "layout.txt", "first issue");
            string sName = "markup-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".pdf", sErr = "";
            DataSet oDs = null;
            Utilities.DocumentTools oUtil = new Utilities.DocumentTools(ref oTools);
            Assert.Equal(1, oUtil.Get_Associated(ref oDs, ref sErr));
            // The row follows the layout Get_Associated returned, by position. The document id,
            // revision 9, the document object type, the annotation association type, the file name
            // and the local path of a minimal PDF file are filled in.
            oDs.Tables[0].Rows.Add(null, null, iDocId, 9, 1, (int)NucleusEnumerators.Nucleus_Objects.DOCUMENT, (int)NucleusEnumerators.AssociationType.ANNOTATION_FILE, sName, null, TempFile(sName, "%PDF-1.4\n%%EOF\n"));
            Assert.Equal(1, oUtil.Add_Associated(null, ref oDs, ref sErr));
            TestDb.Execute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED) VALUES ('T_DLG_NOVIEW', 'No viewer', 0) ON CONFLICT DO NOTHING");
            Tools oUser = TestDb.NewTools();
            oUser.VaultPath = oTools.VaultPath;
            // The new user logs in with its own Tools instance but shares the admin's vault
            // folder.
            Assert.Equal(1, Shell.Login.LogIn(ref oUser, "T_DLG_NOVIEW", ref sErr));
            int[] aiShown = new int[1];
            // The dialog uses the same document and revision 9 that the annotation row was stored
            // under.
            using (frmAnnotations oAnn = new frmAnnotations(iDocId, 9, 0, ref oUser))
            {
                oAnn.Show();
                ((DevExpress.XtraTreeList.TreeList)oAnn.Controls.Find("xtlListOfFiles", true)[0]).Nodes[0].Selected = true;
                System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, aiShown);
                // The private View handler is invoked by reflection after the first file node is
                // selected.
                typeof(frmAnnotations).GetMethod("btnView_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oAnn, new object[] { oAnn, null });
                oAnswer.Stop();
            }
            Assert.Equal(1, aiShown[0]);
            // Exactly one message is shown, and no copy of the file exists in the View folder
            // under the temp path named by ApplicationName, or "Document" when that is null.
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), oUser.ApplicationName ?? "Document", "View", sName)), "the annotation file was opened");
        }
    }
}
