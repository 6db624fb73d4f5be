/*
 * Runs Document.DocumentTools against a test database: every test logs in as ADMIN with a vault
 * folder of its own, sets up documents (mostly by uploading a file and then calling SaveDoc), then
 * runs one operation. Each test checks the return code and then the rows left in DOC_INFO,
 * FILE_INDEX and the related tables. A document's file contents are checked by copying the
 * document out and reading the copy. Calls that open modal windows run with a WinForms timer
 * started first, because the call blocks until its window closes; the timer's tick closes the
 * window with a chosen result. GUID-based names and random ids keep tests from colliding in the
 * shared database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Document;
using Shared;
using Xunit;

namespace Tests
{
    // The jobs Document.DocumentTools offers without a screen, through Document.DocumentTools as the program creates it.
    public class DocumentToolsTests
    {
        /// <summary>
        /// Every test starts here. The vault folder is a fresh temp path per call, so uploaded
        /// files from different tests never share a folder. LogIn must return 1, and later checks
        /// compare COUT_BY with the same ADMIN user name.
        /// </summary>
        private static Tools LoggedIn()
        {
            Tools oTools = TestDb.NewTools();
            // The vault folder must be set before LogIn. Tests later delete files under VaultPath
            // directly.
            oTools.VaultPath = Path.Combine(Path.GetTempPath(), "doctools-vault-" + Guid.NewGuid().ToString("N"));
            string sErr = "";
            Assert.Equal(1, Shell.Login.LogIn(ref oTools, "ADMIN", ref sErr));
            return oTools;
        }

        /// <summary>
        /// The file goes into its own new GUID folder, so the same file name can be used more than
        /// once (as "second.txt" or a document number) without overwriting. The name is kept
        /// exactly as given, which matters where a file name is later matched against DOC_NO.
        /// </summary>
        private static string TempFile(string sName, string sText)
        {
            string sDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sDir);
            string sPath = Path.Combine(sDir, sName);
            File.WriteAllText(sPath, sText);
            return sPath;
        }

        /// <summary>
        /// Runs a SELECT through the tools' own GetData on its native connection and returns the
        /// first table of the result. Any return other than 1 fails the test at once, so callers
        /// can index Rows[0] without checking.
        /// </summary>
        private static DataTable Query(Tools oTools, string sSql)
        {
            DataSet oDs = new DataSet();
            string sErr = "";
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*, " + sSql }, ref oDs, ref sErr));
            return oDs.Tables[0];
        }

        // The next modal window the code opens on this thread (a dialog or a message box) is closed with eResult.
        private static void Answer(DialogResult eResult)
        {
            // This is a WinForms timer, so it ticks on this thread only while a message loop runs,
            // which a modal window's own loop provides. That is why it has to be started before
            // the blocking call that opens the window.
            Timer oTimer = new Timer { Interval = 200 };
            oTimer.Tick += (s, e) =>
            {
                foreach (Form oFrm in Application.OpenForms)
                {
                    if (!oFrm.Modal) continue;
                    oTimer.Stop();
                    // Setting DialogResult on a modal form closes it and makes ShowDialog return
                    // that value. The timer is stopped first, so only the first modal window is
                    // answered.
                    oFrm.DialogResult = eResult;
                    return;
                }
            };
            oTimer.Start();
        }

        // Runs aAct answering every modal window it opens with eResult; returns the windows' types.
        private static List<string> Answering(DialogResult eResult, Action aAct)
        {
            // Unlike Answer, this timer keeps running for the whole of aAct. Each tick closes at
            // most one modal window and records its type name, so several windows opened one after
            // another are all answered.
            List<string> lstShown = new List<string>();
            Timer oTimer = new Timer { Interval = 200 };
            oTimer.Tick += (s, e) =>
            {
                foreach (Form oFrm in Application.OpenForms)
                    if (oFrm.Modal) { lstShown.Add(oFrm.GetType().Name); oFrm.DialogResult = eResult; return; }
            };
            oTimer.Start();
            // The finally block stops the timer even when an assertion inside aAct throws, so no
            // later window in the same test is closed by a stale timer.
            try { aAct(); }
            finally { oTimer.Stop(); }
            return lstShown;
        }

        // Adds a document with its file as the reference handler does: the file is uploaded, then SaveDoc records the document.
        private static int AddDocument(Tools oTools, string sText)
        {
            // The document number is "DT-" plus 8 hex characters, so one test can add several
            // documents. The same number names the uploaded file.
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            string sDocNo = "DT-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string sPath = TempFile(sDocNo + ".txt", sText), sUrl = "", sErr = "";
            int iEncrypted = 0;
            DataSet oDsSave = null, oDsLinks = new DataSet(), oDsWFUsers = new DataSet(), oDsCustom = new DataSet(), oDsMails = new DataSet(), oDsResult = null;
            List<string> oList = new List<string>();
            // CreateSaveXrefDataset supplies the empty "Documents" table shape that SaveDoc
            // expects. The row below fills its columns by name.
            Assert.Equal(1, oDocTools.CreateSaveXrefDataset(ref oDsSave, ref sErr));
            // The file is uploaded before the save, because the row needs the URL the upload
            // returns in sUrl.
            Assert.Equal(1, new Nucleus_GateWay.cFileManager(ref oTools).UploadFile(sPath, ref sUrl, ref iEncrypted, ref sErr, 1, null));
            oDocTools.Get_Link_Revisionseries_TransmittalNeeded(ref oDsLinks, -1);
            DataTable oDt = oDsSave.Tables["Documents"];
            // These three columns are written on the row below. They are added only when
            // CreateSaveXrefDataset did not already supply them, so that setting them cannot
            // throw.
            foreach (string sCol in new[] { "FILE_URL", "SOURCE_FILE_LOCATION", "IS_ENCRYPTED" })
                if (!oDt.Columns.Contains(sCol)) oDt.Columns.Add(sCol, typeof(string));
            DataRow oDr = oDt.NewRow();
            // the flags the reference handler gives each file it adds
            foreach (string sCol in new[] { "TASK_ID", "IS_TASKDOCUMENT", "GENO_TYPE", "DOCUMENT_ID", "IS_IMPORTED", "IS_LCS", "IS_DEPENDENT", "REPLY_REQUIRED", "USER_INT_REV_ID" })
                oDr[sCol] = 0;
            // IS_ADD_PHY_DOC is 1 and WF_TEAM_ID is -1 for this row, and ADD_AS_RELEASED is 0.
            // That last value lets the release and xref tests see a status change they cause
            // themselves.
            oDr["IS_ADD_PHY_DOC"] = 1;
            oDr["COMMENTS"] = "";
            oDr["SRLNO"] = 1;
            oDr["FILE_PATH"] = sPath;
            oDr["FILE_NAME"] = Path.GetFileName(sPath);
            oDr["FILE_URL"] = sUrl;
            oDr["SOURCE_FILE_LOCATION"] = sPath;
            oDr["IS_ENCRYPTED"] = 0;
            oDr["DOCUMENT_GENEALOGYID"] = 1;
            oDr["DOCUMENT_GENEALOGY"] = "DOC";
            oDr["DOCUMENT_NO"] = sDocNo;
            // Other tests rely on this description. The read-back test compares it with
            // DOC_DESCRIPTION, and the title block test expects "TITLE=Pump layout" in the fields
            // file.
            oDr["DOCUMENT_DESC"] = "Pump layout";
            oDr["SHEET_NO"] = "1";
            oDr["NO_OF_SHEETS"] = 1;
            oDr["REV_ID"] = 1;
            oDr["REV_NO_ID"] = 1;
            // REV_NO "A" with REV_ID 1 matches the series read in the genealogy test, where
            // internal revision 1 maps to external "A".
            oDr["REV_NO"] = "A";
            oDr["SHEETSIZE_ID"] = 1;
            oDr["PROJECT_ID"] = 1;
            oDr["ADD_AS_RELEASED"] = 0;
            oDr["WF_TEAM_ID"] = -1;
            oDt.Rows.Add(oDr);
            // SaveDoc gets the one-row dataset plus the link dataset from
            // Get_Link_Revisionseries_TransmittalNeeded and empty workflow, custom and mail
            // datasets. A return other than 1 fails the test.
            Assert.Equal(1, oDocTools.SaveDoc(true, ref oDsSave, ref oDsLinks, ref oDsWFUsers, ref oDsCustom, ref oDsMails, ref oList, ref sErr, ref oDsResult));
            // The new id is read back by document number. Assert.Single also proves the number was
            // unique and that SaveDoc created exactly one DOC_INFO row.
            DataTable oDoc = Query(oTools, "SELECT IDOC_ID FROM DOC_INFO WHERE DOC_NO = '" + sDocNo + "'");
            Assert.Single(oDoc.Rows);
            return Convert.ToInt32(oDoc.Rows[0]["IDOC_ID"]);
        }

        // Copies the document out to a new folder as the workspace's copy does (the ids of the selected documents).
        private static string CopyOut(Tools oTools, int iDocId)
        {
            // Each copy goes to a fresh folder, so copying the same document twice in one test
            // never finds an older copy in the way.
            string sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sFolder);
            DataSet oDsInfo = null;
            string sErr = "";
            // the user has no copy-out option set, so the copy ends with its completion window
            Answer(DialogResult.OK);
            Assert.Equal(1, new Document.DocumentTools(ref oTools).Copy_Bulk(new System.Collections.ArrayList { iDocId }, ref sFolder, ref oDsInfo, ref sErr));
            // TARGET_PATH in the first row of the returned info dataset is where the copy landed.
            // Callers read that file to see which stored file the document currently points at.
            return oDsInfo.Tables[0].Rows[0]["TARGET_PATH"].ToString();
        }

        // The check-out dialog's rows as frmMultipleCheckOut loads them: the document's details with its columns, selected, to be checked out to a folder.
        private static DataSet CheckOutRows(Tools oTools, int iDocId, string sFolder)
        {
            DataSet oDs = null;
            string sErr = "";
            // Get_DocumentDetails supplies the DOC_DETAILS table with the document's file name in
            // ORIGINAL_F_NAME. That name is used below to build the local path.
            Assert.Equal(1, new Document.DocumentTools(ref oTools).Get_DocumentDetails(iDocId, ref oDs, ref sErr));
            DataTable oDt = oDs.Tables["DOC_DETAILS"];
            // These columns are left DBNull here. CheckOut writes CAN_CHECKOUT and REASON into
            // them, which is what the check-out tests assert on.
            foreach (string sCol in new[] { "ICHK", "CAN_OVERRIDE", "CAN_CHECKOUT", "PATH_EXISTS", "TO_BE_WATCHED" })
                oDt.Columns.Add(sCol, typeof(int));
            oDt.Columns.Add("REASON", typeof(string));
            oDt.Rows[0]["ICHK"] = 1;
            // COUT_PATH is the folder plus the document's original file name. The tests check
            // whether a file exists there afterwards, and what it contains.
            oDt.Rows[0]["COUT_PATH"] = Path.Combine(sFolder, oDt.Rows[0]["ORIGINAL_F_NAME"].ToString());
            return oDs;
        }

        [Fact]
        public void AddedDocumentIsReadBackWithItsFile()
        {
            // Checks that the saved description and the uploaded file both come back unchanged for
            // the id AddDocument returned.
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "first issue");
            DataSet oDs = null;
            string sErr = "";
            Assert.Equal(1, new Document.DocumentTools(ref oTools).Get_DocumentDetails(iDocId, ref oDs, ref sErr));
            Assert.Equal("Pump layout", oDs.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString());
            Assert.Equal("first issue", File.ReadAllText(CopyOut(oTools, iDocId)));
        }

        [Fact]
        public void CheckOutThenCheckInRecordsANewVersionWithTheChangedFile()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "before");
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            string sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), sErr = "";
            Directory.CreateDirectory(sFolder);
            DataSet oDs = CheckOutRows(oTools, iDocId, sFolder);
            string sLocal = oDs.Tables[0].Rows[0]["COUT_PATH"].ToString();
            // CheckOut is only required not to return -1. The outcome is judged by CAN_CHECKOUT
            // being 1, COUT_BY in FILE_INDEX naming the logged-in user, and the file's text at
            // COUT_PATH.
            Assert.NotEqual(-1, oDocTools.CheckOut(ref oDs, ref sErr));
            Assert.Equal("1", oDs.Tables[0].Rows[0]["CAN_CHECKOUT"].ToString());
            Assert.Equal("ADMIN", Query(oTools, "SELECT F.COUT_BY FROM DOC_INFO D JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE D.IDOC_ID = " + iDocId).Rows[0][0].ToString());
            Assert.Equal("before", File.ReadAllText(sLocal));

            // Changing the local copy is what check-in has to carry back into the vault as the new
            // version.
            File.WriteAllText(sLocal, "after");
            // the check-in dialog's rows (frmMultipleCheckIn): the documents with their check-out details, selected
            DataSet oDsIds = new DataSet(), oDsIn = null;
            // Get_RelatedTasks takes the ids in a DOC_INFO table with an IDOC_ID column, and
            // returns the rows that CheckIn consumes.
            oDsIds.Tables.Add("DOC_INFO").Columns.Add("IDOC_ID", typeof(int));
            oDsIds.Tables[0].Rows.Add(iDocId);
            Assert.Equal(1, oDocTools.Get_RelatedTasks(oDsIds, ref oDsIn, ref sErr));
            oDsIn.Tables[0].Columns.Add("ICHK", typeof(int));
            oDsIn.Tables[0].Columns.Add("KEEP_CHECKED_OUT", typeof(int));
            oDsIn.Tables[0].Columns.Add("CAN_CHECKIN", typeof(int));
            oDsIn.Tables[0].Columns.Add("REASON", typeof(string));
            oDsIn.Tables[0].Rows[0]["ICHK"] = 1;
            // With KEEP_CHECKED_OUT set to 0, check-in also releases the document, which is why
            // COUT_BY is expected to be empty afterwards.
            oDsIn.Tables[0].Rows[0]["KEEP_CHECKED_OUT"] = 0;
            sErr = WMsg.MsgManager.GetMessage("M_6431");
            // CheckIn is called with true as its third argument and with sErr already holding
            // message M_6431 from the message manager.
            Assert.NotEqual(-1, oDocTools.CheckIn(ref oDsIn, ref sErr, true));
            DataTable oDoc = Query(oTools, "SELECT D.VERSION_NO, F.COUT_BY FROM DOC_INFO D JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE D.IDOC_ID = " + iDocId);
            // The document moves from version 1 to version 2. DOC_INFO_VER then holds two rows,
            // one per version, and copying out returns the edited text.
            Assert.Equal("2", oDoc.Rows[0]["VERSION_NO"].ToString());
            Assert.Equal("", oDoc.Rows[0]["COUT_BY"].ToString());
            Assert.Equal("2", Query(oTools, "SELECT COUNT(*) FROM DOC_INFO_VER WHERE IDOC_ID = " + iDocId).Rows[0][0].ToString());
            Assert.Equal("after", File.ReadAllText(CopyOut(oTools, iDocId)));
        }

        [Fact]
        public void UpdateTemplateWritesTheTitleBlockIntoTheFile()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "drawing");
            // 800000 plus the absolute value of a hash modulo 100000 gives an id from 800000 to
            // 899999. For example, a hash of -123456789 gives 800000 + 56789 = 856789.
            int iTemplateId = 800000 + Math.Abs(Guid.NewGuid().GetHashCode() % 100000);
            // The template detail maps DOC_INFO.DOC_DESCRIPTION to the name TITLE, and the update
            // below gives this document that template. UpdateTitleBlock therefore has exactly one
            // field to write.
            TestDb.Execute("INSERT INTO TEMPLATE_DTL (TEMPLATE_ID, TEMPLATE_DTL_ID, WRENCH_TABLE, WRENCH_FIELD, CHAR_NAME) VALUES (@t, @t, 'DOC_INFO', 'DOC_DESCRIPTION', 'TITLE')", "t", iTemplateId);
            TestDb.Execute("UPDATE DOC_INFO SET TEMPLATE_ID = @t WHERE IDOC_ID = @d", "t", iTemplateId, "d", iDocId);
            bool bMapped = false;
            string sErr = "";
            Assert.Equal(1, new Document.DocumentTools(ref oTools).UpdateTitleBlock(iDocId, ref bMapped, ref sErr));
            // the file updated is the local copy, named as the document's file, in the temp folder
            string sName = Query(oTools, "SELECT F.ORIGINAL_F_NAME FROM DOC_INFO D JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE D.IDOC_ID = " + iDocId).Rows[0][0].ToString();
            // The expected line joins the mapped name and the document's description with '='.
            // bMapped is not checked here.
            Assert.Contains("TITLE=Pump layout", File.ReadAllLines(Path.Combine(Path.GetTempPath(), sName + ".fields")));
        }

        [Fact]
        public void FetchingMailStopsAtTheMailLibrarysLicence()
        {
            Tools oTools = LoggedIn();
            // The key lies from 800000 to 899999 and is used only by this test's DP_LEVEL_DOC row,
            // which carries incoming mail settings.
            int iGeno = 800000 + Math.Abs(Guid.NewGuid().GetHashCode() % 100000);
            TestDb.Execute("INSERT INTO DP_LEVEL_DOC (GENO_KEY, GENO_CORRES, REVISION_SERIES_ID, IN_MAIL_ID, IN_MAIL_PASSWORD, IN_MAIL_SERVER) VALUES (@g, 1, 1, 'docs@example.com', 'secret', 'pop.example.com')", "g", iGeno);
            string sErr = "", sToday = DateTime.Today.ToString();
            // The call is given the same date as both bounds and runs from Tools. It must return
            // -1, with sErr mentioning the mail library's licence, before any mail is read.
            Assert.Equal(-1, new Document.DocumentTools(ref oTools).FetchMail(false, -1, iGeno, 0, sToday, sToday, WBizLogics.CEnum.FetchMailFrom.Tools, ref sErr));
            Assert.Contains("licence", sErr);
        }

        [Fact]
        public void DocumentCheckedOutByAnotherUserIsNotCheckedOut()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "text");
            // The file is marked checked out by another user directly in FILE_INDEX, so CheckOut
            // sees it as taken.
            TestDb.Execute("UPDATE FILE_INDEX SET COUT_BY = 'OTHER', IS_CHECKEDOUT = 1 WHERE FILE_ID = (SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = @d)", "d", iDocId);
            string sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), sErr = "";
            Directory.CreateDirectory(sFolder);
            DataSet oDs = CheckOutRows(oTools, iDocId, sFolder);
            // The return value is not checked. The row's CAN_CHECKOUT of 0, a non-empty REASON, no
            // file at COUT_PATH and an unchanged COUT_BY together show the document was skipped.
            new Document.DocumentTools(ref oTools).CheckOut(ref oDs, ref sErr);
            Assert.Equal("0", oDs.Tables[0].Rows[0]["CAN_CHECKOUT"].ToString());
            Assert.NotEqual("", oDs.Tables[0].Rows[0]["REASON"].ToString());
            Assert.False(File.Exists(oDs.Tables[0].Rows[0]["COUT_PATH"].ToString()));
            Assert.Equal("OTHER", Query(oTools, "SELECT F.COUT_BY FROM DOC_INFO D JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE D.IDOC_ID = " + iDocId).Rows[0][0].ToString());
        }

        [Fact]
        public void CheckOutWhoseFileCannotBeFetchedIsUndone()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "text");
            string sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), sErr = "";
            Directory.CreateDirectory(sFolder);
            DataSet oDs = CheckOutRows(oTools, iDocId, sFolder);
            // the vault file is gone, so the download after the server's check-out fails
            File.Delete(Path.Combine(oTools.VaultPath, Query(oTools, "SELECT F.VAULT_PATH FROM DOC_INFO D JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE D.IDOC_ID = " + iDocId).Rows[0][0].ToString().Trim()));
            new Document.DocumentTools(ref oTools).CheckOut(ref oDs, ref sErr);
            // CAN_CHECKOUT of 2 marks this case, unlike 1 for success and 0 for refusal. COUT_BY
            // being empty again shows the server-side check-out was undone.
            Assert.Equal("2", oDs.Tables[0].Rows[0]["CAN_CHECKOUT"].ToString());
            Assert.Equal("", Query(oTools, "SELECT F.COUT_BY FROM DOC_INFO D JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE D.IDOC_ID = " + iDocId).Rows[0][0].ToString());
        }

        [Fact]
        public void ObsoleteDocumentIsRevokedAndOnlyAnObsoleteOneCanBe()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "text");
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            string sErr = "";
            // Revoke on a document that is not obsolete fails with -1 and leaves a message in
            // sErr.
            Assert.Equal(-1, oDocTools.Revoke(iDocId, ref sErr));
            Assert.NotEqual("", sErr);

            Answer(DialogResult.OK);
            // sErr is cleared so Obsolete starts without the message left by the failed Revoke.
            sErr = "";
            // Obsolete opens a modal window, answered OK by the timer armed above, and leaves
            // DOC_STATUS at 4.
            Assert.Equal(1, oDocTools.Obsolete(iDocId, false, ref sErr));
            Assert.Equal("4", Query(oTools, "SELECT DOC_STATUS FROM DOC_INFO WHERE IDOC_ID = " + iDocId).Rows[0][0].ToString());

            Answer(DialogResult.OK);
            // The same Revoke now returns 1 and moves DOC_STATUS away from 4.
            Assert.Equal(1, oDocTools.Revoke(iDocId, ref sErr));
            Assert.NotEqual("4", Query(oTools, "SELECT DOC_STATUS FROM DOC_INFO WHERE IDOC_ID = " + iDocId).Rows[0][0].ToString());
        }

        [Fact]
        public void ReleasedDocumentIsReportedReleasedWithoutAFailureList()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "text");
            string sErr = "";
            // Each window ReleaseDocuments opens is answered Yes, and the types shown are
            // collected. The document id is passed as a string.
            List<string> lstShown = Answering(DialogResult.Yes, () => Assert.Equal(1, new Document.DocumentTools(ref oTools).ReleaseDocuments(iDocId.ToString(), ref sErr)));
            Assert.Equal("3", Query(oTools, "SELECT DOC_STATUS FROM DOC_INFO WHERE IDOC_ID = " + iDocId).Rows[0][0].ToString());
            // After the release leaves DOC_STATUS at 3, frmHelpWindow must not be among the
            // windows shown.
            Assert.DoesNotContain("frmHelpWindow", lstShown);
        }

        [Fact]
        public void SpecterOfAnotherRevisionIsTakenWhenTheUserAcceptsIt()
        {
            Tools oTools = LoggedIn();
            // The second document is the specter. It is linked to the first only at revision 0,
            // version 1, through association type 4.
            int iDocId = AddDocument(oTools, "text"), iSpecterId = AddDocument(oTools, "specter");
            // the specter is attached to revision 0 only; the document is selected at revision 1
            TestDb.Execute("INSERT INTO DOC_INFO_ASSO (LINK_OBJECT_ID, ASSOCIATION_TYPE, DOC_ID_ASSO, LINK_OBJECT_INT_REV_NO, LINK_OBJECT_VER_NO) VALUES (@d, 4, @a, 0, 1)", "d", iDocId, "a", iSpecterId);
            DataSet oDs = new DataSet();
            DataTable oDt = oDs.Tables.Add();
            // The table holds only the columns the call reads. DOC_ID_ASSO is not built here, so
            // the call has to add it for the final check to find it.
            foreach (string sCol in new[] { "DOC_NO", "GENEALOGY_STRING", "REV_NO_VALUE" }) oDt.Columns.Add(sCol);
            oDt.Columns.Add("IDOC_ID", typeof(int));
            oDt.Columns.Add("INT_REV_NO", typeof(int));
            // The row selects the document at internal revision 1, which differs from the revision
            // 0 the specter is attached to.
            oDt.Rows.Add("DT-SPECTER", "DOC", "B", iDocId, 1);
            string sErr = "";
            // the prompt listing the documents whose specter is on another revision is answered OK
            Timer oTimer = new Timer { Interval = 200 };
            oTimer.Tick += (s, e) =>
            {
                foreach (Form oFrm in Application.OpenForms)
                    if (oFrm.Modal && oFrm is Utilities.frmMessageDetails) { oTimer.Stop(); ((Utilities.frmMessageDetails)oFrm).pnlButtons.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick(); return; }
            };
            oTimer.Start();
            Document.DocumentTools.ActionReturn eRet;
            // The timer is stopped in finally so that a failing call cannot leave it running into
            // later tests.
            try { eRet = new Document.DocumentTools(ref oTools).GetDocumenHavingSpectreCount(ref oDs, ref sErr); }
            finally { oTimer.Stop(); }
            Assert.Equal(Document.DocumentTools.ActionReturn.Proceed, eRet);
            // Because OK accepts the specter from the other revision, the row receives the
            // specter's id in DOC_ID_ASSO and the call returns Proceed.
            Assert.Equal(iSpecterId.ToString(), oDs.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString());
        }

        [Fact]
        public void VersionRolledBackToBecomesTheNextVersion()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "first");
            // a second version: its file in the vault as the document's version 2
            string sUrl = "", sErr = "";
            int iEncrypted = 0, iFileId = 0;
            // The second file is uploaded and ManageFile then creates its file record. iFileId
            // comes back holding the new FILE_ID.
            Assert.Equal(1, new Nucleus_GateWay.cFileManager(ref oTools).UploadFile(TempFile("second.txt", "second"), ref sUrl, ref iEncrypted, ref sErr, 1, null));
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success, new Nucleus_GateWay.cDocument(ref oTools).ManageFile(ref iFileId, "second.txt", sUrl, "", 0, ref sErr, "second.txt"));
            // The document is pointed at the new file as version 2, and a DOC_INFO_VER row for
            // version 2 is added at the document's current revision.
            TestDb.Execute("UPDATE DOC_INFO SET FILE_ID = @f, VERSION_NO = 2 WHERE IDOC_ID = @d", "f", iFileId, "d", iDocId);
            TestDb.Execute("INSERT INTO DOC_INFO_VER (IDOC_ID, INT_REV_NO, VERSION_NO, FILE_ID) SELECT IDOC_ID, INT_REV_NO, 2, FILE_ID FROM DOC_INFO WHERE IDOC_ID = @d", "d", iDocId);
            int iRev = Convert.ToInt32(Query(oTools, "SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = " + iDocId).Rows[0][0]);

            // Rolling back to version 1 must return 1. The windows it opens are all answered OK.
            Answering(DialogResult.OK, () => Assert.Equal(1, new Document.DocumentTools(ref oTools).RollBackVersion(iDocId, 1, iRev)));
            // The rollback does not rewrite history: version 1's file comes back as a new version,
            // so VERSION_NO goes from 2 to 3 and the copy reads "first".
            Assert.Equal("3", Query(oTools, "SELECT VERSION_NO FROM DOC_INFO WHERE IDOC_ID = " + iDocId).Rows[0][0].ToString());
            Assert.Equal("first", File.ReadAllText(CopyOut(oTools, iDocId)));
        }

        [Fact]
        public void RemovedDocumentIsGone()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "text");
            decimal dPercentage = 0;
            string sErr = "";
            Answer(DialogResult.Yes);
            // Remove is called with true, false and the reason text "remove". Its confirmation is
            // answered Yes by the timer armed above. Afterwards no DOC_INFO row with this id
            // remains.
            Assert.Equal(1, new Document.DocumentTools(ref oTools).Remove(iDocId, true, false, ref dPercentage, ref sErr, "remove"));
            Assert.Empty(Query(oTools, "SELECT IDOC_ID FROM DOC_INFO WHERE IDOC_ID = " + iDocId).Rows);
        }

        [Fact]
        public void RemovingTheCurrentRevisionTakesTheDocumentBackToTheOneBefore()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "text");
            // The revision value the document was saved with is read first, so that the later
            // check does not depend on it being "A".
            string sRev = Query(oTools, "SELECT REV_NO_VALUE FROM DOC_INFO WHERE IDOC_ID = " + iDocId).Rows[0][0].ToString(), sErr = "";
            // a second revision, B, as the document's current one
            TestDb.Execute("INSERT INTO DOC_INFO_REV (IDOC_ID, INT_REV_NO, FILE_ID, VERSION_NO, DOC_NO, REV_NO_VALUE) SELECT IDOC_ID, 1, FILE_ID, 1, DOC_NO, 'B' FROM DOC_INFO WHERE IDOC_ID = @d", "d", iDocId);
            TestDb.Execute("INSERT INTO DOC_INFO_VER (IDOC_ID, INT_REV_NO, VERSION_NO, FILE_ID) SELECT IDOC_ID, 1, 1, FILE_ID FROM DOC_INFO WHERE IDOC_ID = @d", "d", iDocId);
            TestDb.Execute("UPDATE DOC_INFO SET INT_REV_NO = 1, REV_NO_VALUE = 'B' WHERE IDOC_ID = @d", "d", iDocId);
            // This overload takes the document id and the revision to remove (1), with false and
            // true, and no window is answered.
            Assert.Equal(1, new Document.DocumentTools(ref oTools).Remove(iDocId, 1, false, true, ref sErr));
            // DOC_INFO goes back to internal revision 0 with its original value. For example, if
            // sRev was "A", the row joins to "0 A".
            Assert.Equal("0 " + sRev, string.Join(" ", Query(oTools, "SELECT INT_REV_NO, REV_NO_VALUE FROM DOC_INFO WHERE IDOC_ID = " + iDocId).Rows[0].ItemArray));
            Assert.Equal("0", Query(oTools, "SELECT COUNT(*) FROM DOC_INFO_VER WHERE INT_REV_NO = 1 AND IDOC_ID = " + iDocId).Rows[0][0].ToString());
            // Single requires exactly one DOC_INFO_REV row for the document to remain, and it must
            // be revision 0.
            Assert.Equal("0", Query(oTools, "SELECT INT_REV_NO FROM DOC_INFO_REV WHERE IDOC_ID = " + iDocId).Rows.Cast<DataRow>().Single()[0].ToString());
        }

        [Fact]
        public void LinkedDocumentIsDelinked()
        {
            Tools oTools = LoggedIn();
            int iMain = AddDocument(oTools, "main"), iRef = AddDocument(oTools, "reference");
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            string sErr = "";
            // LinkDocument records one DOC_REF_DOC row from the main document to the reference.
            // DelinkDocument, with 0 and 0, removes that same row.
            Assert.Equal(1, oDocTools.LinkDocument(iMain, iRef, ref sErr));
            string sLinks = "SELECT COUNT(*) FROM DOC_REF_DOC WHERE IDOC_ID = " + iMain + " AND REF_IDOC_ID = " + iRef;
            Assert.Equal("1", Query(oTools, sLinks).Rows[0][0].ToString());
            Assert.Equal(1, oDocTools.DelinkDocument(iMain, iRef, 0, 0, ref sErr));
            Assert.Equal("0", Query(oTools, sLinks).Rows[0][0].ToString());
        }

        [Fact]
        public void AssociatedFileIsAttachedThenReplacedKeepingTheOldOne()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "text");
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            DataSet oDs = null;
            string sErr = "";
            // Get_Associated gives the table shape for associated files. The new row fills only
            // the type, the document it attaches to, a description and a file name.
            Assert.Equal(1, oDocTools.Get_Associated(ref oDs, ref sErr));
            DataRow oDr = oDs.Tables[0].NewRow();
            oDr["ASSOCIATION_TYPE"] = 2;
            oDr["LINK_OBJECT_ID"] = iDocId;
            oDr["DESCRIPTION"] = "Review comments";
            oDr["ORIGINAL_F_NAME"] = "comments.txt";
            oDs.Tables[0].Rows.Add(oDr);
            // The copy is taken before Add_Associated, so the replace dataset's row does not carry
            // the DOC_ID_ASSO that the add writes back.
            DataSet oDsReplace = oDs.Copy();
            Assert.Equal(1, oDocTools.Add_Associated(TempFile("c1.txt", "first"), ref oDs, ref sErr));
            int iAssoId = Convert.ToInt32(oDs.Tables[0].Rows[0]["DOC_ID_ASSO"]);
            // Replace_Associated must keep the association id found by the add. It must also leave
            // exactly one DOC_INFO_ASSO_VER row for the earlier file, and its FILE_ID must read
            // back as "second".
            Assert.Equal(1, oDocTools.Replace_Associated(TempFile("c2.txt", "second"), ref oDsReplace, ref sErr));
            Assert.Equal(iAssoId.ToString(), oDsReplace.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString());
            Assert.Equal("1", Query(oTools, "SELECT COUNT(*) FROM DOC_INFO_ASSO_VER WHERE DOC_ID_ASSO = " + iAssoId).Rows[0][0].ToString());
            string sCopy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            // FileManager.Copy fetches the stored file by FILE_ID to a temp path. Reading it
            // proves the replacement file was stored.
            Assert.Equal(1, new FileManager.FileManager(ref oTools).Copy(Convert.ToInt32(oDsReplace.Tables[0].Rows[0]["FILE_ID"]), sCopy, ref sErr, 0));
            Assert.Equal("second", File.ReadAllText(sCopy));

            // Clone copies the schema only, and ImportRow brings in the one added row.
            // Add_Associated must then fail with -1 for a path that does not exist.
            DataSet oDsMissing = oDs.Clone();
            oDsMissing.Tables[0].ImportRow(oDs.Tables[0].Rows[0]);
            Assert.Equal(-1, oDocTools.Add_Associated(Path.Combine(Path.GetTempPath(), "missing.txt"), ref oDsMissing, ref sErr));
        }

        [Fact]
        public void GenealogyRevisionSeriesAndTheNextSquadCheckNumber()
        {
            Tools oTools = LoggedIn();
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            DataSet oDs = null;
            string sErr = "";
            int iSeries = -1, iNext = -1;
            // Genealogy 1 must use revision series 1, whose table maps internal revision 1 to
            // external "A".
            Assert.Equal(1, oDocTools.GetGenealogyRevisionSeries(1, ref iSeries, ref oDs, ref sErr));
            Assert.Equal(1, iSeries);
            Assert.Equal("A", oDs.Tables[0].Select("INTERNAL_REV_NO = 1")[0]["EXTERNAL_REV_NO"].ToString());

            // The prefix is unique to the run, so no existing number starts with it and the first
            // available number is 1.
            string sPrefix = "SQ" + Guid.NewGuid().ToString("N").Substring(0, 6) + "-ISC-";
            Assert.Equal(1, oDocTools.CheckDocNumberAvailability(-1, sPrefix, ref iNext, ref sErr));
            Assert.Equal(1, iNext);
            // The IDOC_ID is the table's maximum plus 1000000, which keeps it clear of ids the
            // program assigns. The document number ends in 7.
            TestDb.Execute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, SHEET_NO) VALUES ((SELECT COALESCE(MAX(IDOC_ID), 0) + 1000000 FROM DOC_INFO), @n, '1')", "n", sPrefix + "7");
            Assert.Equal(1, oDocTools.CheckDocNumberAvailability(-1, sPrefix, ref iNext, ref sErr));
            // After a number ending in 7 exists under the prefix, the next one offered is 7 + 1 =
            // 8.
            Assert.Equal(8, iNext);
        }

        [Fact]
        public void CorrespondenceNeedingNoReplyGetsNoReplyDateOfTheRowBefore()
        {
            Tools oTools = LoggedIn();
            DataSet oDs = new DataSet();
            DataTable oDt = oDs.Tables.Add();
            foreach (string sCol in new[] { "GENO_TYPE", "CORRESPONDENCE_TYPE", "REPLY_REQUIRED", "AGEING_DAYS_PRIORITY", "DOCUMENT_GENEALOGYID", "PROJECT_ID", "CORR_ISSUE_DATE", "LETTER_DATE", "EXPECTED_REPLY_DATE", "EXPECTED_REV_DATE" })
                oDt.Columns.Add(sCol);
            // Only the first row needs a reply, with 5 ageing days. The second row has
            // REPLY_REQUIRED 0 and no ageing days.
            oDt.Rows.Add(1, "INCOMING", 1, 5, 1, 1, "", "10-Jan-2024", "", "");
            oDt.Rows.Add(1, "INCOMING", 0, 0, 1, 1, "", "12-Jan-2024", "", "");
            // The rows are dated in place, with false as the second argument. The row needing no
            // reply must stay empty rather than take the date set on the row before it.
            new Document.DocumentTools(ref oTools).SetDateForCorrespondance(ref oDs, false);
            Assert.NotEqual("", oDt.Rows[0]["EXPECTED_REPLY_DATE"].ToString());
            Assert.Equal("", oDt.Rows[1]["EXPECTED_REPLY_DATE"].ToString());
        }

        // A row already holding its reply date, or one whose new date the user declines, leaves the rows after it to be dated.
        [Fact]
        public void CorrespondenceRowsAfterAnUnchangedOrDeclinedReplyDateAreDated()
        {
            Tools oTools = LoggedIn();
            // With 5 ageing days, the letter dates 10 and 12 January give reply dates of 15 and 17
            // January. Both are formatted as dd-MMM-yyyy, like the letter dates.
            string sFirst = new DateTime(2024, 1, 15).ToString("dd-MMM-yyyy"), sSecond = new DateTime(2024, 1, 17).ToString("dd-MMM-yyyy");
            // The first pass holds the date the code would set anyway, so no question is asked.
            // The second holds a different date, so the user is asked and answers No.
            foreach (string sHeld in new[] { sFirst, "01-Jan-2024" })
            {
                DataSet oDs = new DataSet();
                DataTable oDt = oDs.Tables.Add();
                foreach (string sCol in new[] { "GENO_TYPE", "CORRESPONDENCE_TYPE", "REPLY_REQUIRED", "AGEING_DAYS_PRIORITY", "DOCUMENT_GENEALOGYID", "PROJECT_ID", "CORR_ISSUE_DATE", "LETTER_DATE", "EXPECTED_REPLY_DATE", "EXPECTED_REV_DATE" })
                    oDt.Columns.Add(sCol);
                oDt.Rows.Add(1, "INCOMING", 1, 5, 1, 1, "", "10-Jan-2024", sHeld, "");
                oDt.Rows.Add(1, "INCOMING", 1, 5, 1, 1, "", "12-Jan-2024", "", "");
                // the held date differs from the new one: asked whether to replace it, the user answers No
                Answering(DialogResult.No, () => new Document.DocumentTools(ref oTools).SetDateForCorrespondance(ref oDs, sHeld != sFirst));
                Assert.Equal(sHeld, oDt.Rows[0]["EXPECTED_REPLY_DATE"].ToString());
                // In both passes the first row keeps its held date, while the row after it still
                // gets 12 + 5 = 17 January.
                Assert.Equal(sSecond, oDt.Rows[1]["EXPECTED_REPLY_DATE"].ToString());
            }
        }

        // A transmittal's object, the document it sends, is looked up in its own genealogy (vendor origin).
        [Fact]
        public void DocumentSentByATransmittalIsFoundInItsVendorGenealogy()
        {
            Tools oTools = LoggedIn();
            // The key lies from 810000 to 909999 and is used both as the genealogy key and as the
            // document's IDOC_ID.
            int iKey = 810000 + Math.Abs(Guid.NewGuid().GetHashCode() % 100000);
            // The genealogy row has GENO_CORRES 0 and DOC_ORIGIN_CODE '1', and the document below
            // belongs to it at internal revision 0.
            TestDb.Execute("INSERT INTO DP_LEVEL_DOC (GENO_KEY, GENO_CORRES, REVISION_SERIES_ID, DOC_ORIGIN_CODE) VALUES (@g, 0, 1, '1')", "g", iKey);
            TestDb.Execute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, SHEET_NO, GENO_KEY, INT_REV_NO) VALUES (@g, @n, '1', @g, 0)", "g", iKey, "n", "VT-" + iKey);
            bool bVendor = false;
            string sErr = "";
            // The object type passed is "TRANSM". The call must return 1 and set bVendor for this
            // document's genealogy.
            Assert.Equal(1, new Document.DocumentTools(ref oTools).IsInVendorGeneaology(iKey, "TRANSM", ref bVendor, ref sErr));
            Assert.True(bVendor);
        }

        // Adds to the vault, as the reference handler does, two xrefs of a drawing, the first dependent; returns the FILES rows.
        private static DataTable AddXrefs(Tools oTools)
        {
            // AddedAsReleased is set to 1 on the tools object before the add. The dependent-xref
            // test checks how it is applied per file.
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools) { AddedAsReleased = 1 };
            string sStem = "XR" + Guid.NewGuid().ToString("N").Substring(0, 8);
            DataSet oDsDetails = new DataSet();
            DataTable oDtSource = oDsDetails.Tables.Add("SOURCE_DATA");
            // SOURCE_DATA gives the genealogy, order, revision and sheet size to use for every
            // xref in one row, with fetch mode and option 0.
            foreach (string sCol in new[] { "GENOKEY", "IORDER_ID", "ORDER_DESC", "USER_REV_NO", "IREV_ID", "SHEET_SIZE", "FETCH_MODE", "FETCH_OPTION" })
                oDtSource.Columns.Add(sCol);
            oDtSource.Rows.Add(1, 1, "", "A", 1, 1, 0, 0);
            DataSet oDsXrefs = new DataSet();
            DataTable oDtFiles = oDsXrefs.Tables.Add("FILES");
            foreach (string sCol in new[] { "IS_ROOT", "IS_FIRST_LEVEL", "WRENCH_STATUS", "HAS_CHILD", "REQUIRED", "FILE_NAME", "FILE_PATH", "CIRCULAR_REF", "IS_DEPENDENT", "REV_NO_ID", "IDOC_ID", "REVISION_NO" })
                oDtFiles.Columns.Add(sCol);
            // The dependent file is added first, so row 0 is the dependent xref and row 1 is not.
            // The file names end in "-1.dwg" and "-0.dwg".
            foreach (int iDependent in new[] { 1, 0 })
            {
                string sPath = TempFile(sStem + "-" + iDependent + ".dwg", "xref " + iDependent);
                // IDOC_ID and REVISION_NO start null. The tests read them back from these same
                // rows, so AddXreftoWrench writes into oDsXrefs in place.
                oDtFiles.Rows.Add(0, 1, 0, 0, 1, Path.GetFileName(sPath), sPath, 0, iDependent, 1, null, null);
            }
            string sErr = "";
            // The call is given a Utilities.DocumentTools built on the same tools object, with two
            // null arguments.
            Assert.Equal(1, oDocTools.AddXreftoWrench(oDsDetails, oDsXrefs, new Utilities.DocumentTools(ref oTools), null, null, ref sErr));
            return oDtFiles;
        }

        [Fact]
        public void DependentXrefIsAddedAsReleasedAndTheNextOneIsNot()
        {
            Tools oTools = LoggedIn();
            DataTable oDtFiles = AddXrefs(oTools);
            // The documents are found by DOC_NO equal to the file name. Only the dependent xref
            // ends at DOC_STATUS 3.
            Assert.Equal("3", Query(oTools, "SELECT DOC_STATUS FROM DOC_INFO WHERE DOC_NO = '" + oDtFiles.Rows[0]["FILE_NAME"] + "'").Rows[0][0].ToString());
            Assert.NotEqual("3", Query(oTools, "SELECT DOC_STATUS FROM DOC_INFO WHERE DOC_NO = '" + oDtFiles.Rows[1]["FILE_NAME"] + "'").Rows[0][0].ToString());
        }

        // Each xref added gets its file uploaded and is marked as in the vault with its document, so it is not added again.
        [Fact]
        public void XrefAddedToTheVaultIsMarkedWithItsDocument()
        {
            Tools oTools = LoggedIn();
            foreach (DataRow oDr in AddXrefs(oTools).Rows)
            {
                // WRENCH_STATUS of 1 and an IDOC_ID equal to the one DOC_INFO holds for the file
                // name are what the test takes as the xref being in the vault.
                Assert.Equal("1", oDr["WRENCH_STATUS"].ToString());
                Assert.Equal(Query(oTools, "SELECT IDOC_ID FROM DOC_INFO WHERE DOC_NO = '" + oDr["FILE_NAME"] + "'").Rows[0][0].ToString(), oDr["IDOC_ID"].ToString());
            }
        }

        // A rule from the third '-' reads no value from a name with one '-' (the search does not start over).
        [Fact]
        public void FileNameRuleFromAMissingSeparatorReadsNoValue()
        {
            Tools oTools = LoggedIn();
            DataSet oDsRules = new DataSet();
            DataTable oDt = oDsRules.Tables.Add();
            foreach (string sCol in new[] { "OBJECT_PROPERTIES", "POSITION_FROM", "NUMBER_FROM", "POSITION_TO", "NUMBER_TO", "NUMBER_LENGTH" })
                oDt.Columns.Add(sCol);
            // The rule reads DOC_NO with POSITION_FROM 3, NUMBER_FROM 4, POSITION_TO 1, NUMBER_TO
            // 2 and NUMBER_LENGTH 0.
            oDt.Rows.Add("DOC_NO", 3, 4, 1, 2, 0);
            DataSet oDsValues = new DataSet();
            string sErr = "";
            // "AB-12_X" has a single '-'. The call still returns 1, but the VALUE it writes for
            // the rule is DBNull rather than a substring.
            Assert.Equal(1, new Document.DocumentTools(ref oTools).GetDocPropertiesFromFileName(oDsRules, ref oDsValues, "AB-12_X", ref sErr));
            Assert.Equal(DBNull.Value, oDsValues.Tables[0].Rows[0]["VALUE"]);
        }

        [Fact]
        public void RemoveFromPersonalFolderTakesOutWhatAddToPersonalFolderPutIn()
        {
            Tools oTools = LoggedIn();
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            // The folder id lies from 800000 to 1799999, so the count query sees only this test's
            // row for object 7.
            int iFolderId = Math.Abs(Guid.NewGuid().GetHashCode() % 1000000) + 800000;
            string sErr = "", sCount = "SELECT COUNT(*) FROM EXPLORER_PF_SEND_TO WHERE OBJECT_ID = 7 AND FOLDER_ID = " + iFolderId;
            // AddToPF is given -1 for its second and fourth arguments and puts exactly one
            // EXPLORER_PF_SEND_TO row in the folder. RemoveFromPF, given the same folder and
            // object, leaves none.
            Assert.Equal(1, oDocTools.AddToPF(iFolderId, -1, 7, -1, ref sErr));
            Assert.Equal("1", Query(oTools, sCount).Rows[0][0].ToString());
            Assert.Equal(1, oDocTools.RemoveFromPF(iFolderId, 7, ref sErr));
            Assert.Equal("0", Query(oTools, sCount).Rows[0][0].ToString());
        }
    }
}
