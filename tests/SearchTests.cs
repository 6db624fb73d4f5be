/*
 * Exercises the advanced search form, frmAdvancedSearch, against a test database. Each test seeds
 * rows through TestDb, logs in as ADMIN and shows the form. It then either sets a criterion and
 * reads the result grid after clicking search, or clicks a result-menu item reached by reflection.
 * Modal message boxes and folder pickers raised during a click are answered by a WinForms timer.
 * The timer's ticks run in the message loop those dialogs pump while the test is still inside the
 * click. Document numbers and ids come from new GUIDs, so tests can share one database without
 * seeing each other's rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using Document;
using Shared;
using Xunit;

namespace Tests
{
    public class SearchTests
    {
        /// <summary>
        /// Each test gets its own logged-in Tools. LogIn must return 1, or the assertion fails the
        /// test before any form opens.
        /// </summary>
        private static Tools LoggedIn()
        {
            Tools oTools = TestDb.NewTools();
            string sErr = "";
            Assert.Equal(1, Shell.Login.LogIn(ref oTools, "ADMIN", ref sErr));
            return oTools;
        }

        /// <summary>
        /// The id is the GUID hash modulo 1,000,000, made positive, plus 700,000, so it falls in
        /// 700,000..1,699,999. For example, a hash of -1234567 gives -234567, then 234567, then
        /// 934567. Clashes are unlikely but not excluded. The row is sheet 1, internal revision 0
        /// and version 1.
        /// </summary>
        private static int NewDocument(string sDocNo)
        {
            int iId = Math.Abs(Guid.NewGuid().GetHashCode() % 1000000) + 700000;
            TestDb.Execute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, SHEET_NO, INT_REV_NO, VERSION_NO, DOC_DESCRIPTION, CREATED_BY) VALUES (@d, @n, '1', 0, 1, 'Search test', 'ADMIN')",
                "d", iId, "n", sDocNo);
            return iId;
        }

        /// <summary>
        /// The whole control tree is searched because the second argument is true. Single throws if
        /// the name is absent or occurs twice, so a renamed control fails loudly here rather than
        /// later.
        /// </summary>
        private static T Find<T>(Control oParent, string sName) where T : Control
        {
            return (T)oParent.Controls.Find(sName, true).Single();
        }

        /// <summary>
        /// Items are looked up by name on the form's toolStrip1. An unknown name gives null, and
        /// the caller's PerformClick then throws.
        /// </summary>
        private static ToolStripItem Button(Form oFrm, string sName)
        {
            return Find<ToolStrip>(oFrm, "toolStrip1").Items[sName];
        }

        /// <summary>
        /// The criterion goes into the VALUE column of the row whose FIELD matches, in the table
        /// behind the GCDocProperty grid, bypassing the grid's editor. The field name is placed
        /// inside the quoted filter as is, so names holding a quote can't be used. Exactly one row
        /// must match.
        /// </summary>
        private static void SetCriterion(Form oFrm, string sField, string sValue)
        {
            DataView oDv = (DataView)Find<GridControl>(oFrm, "GCDocProperty").DataSource;
            oDv.Table.Select("FIELD = '" + sField + "'").Single()["VALUE"] = sValue;
        }

        /// <summary>The result rows once the search has called back (null if it never did).</summary>
        private static DataTable WaitForResults(Form oFrm)
        {
            GridControl grdSR = Find<GridControl>(oFrm, "grdSR");
            // Polls at most 200 times at 50 ms, about 10 seconds, pumping messages each time so
            // the search's callback can run on the UI thread. Only a DataTable ends the loop; any
            // other DataSource keeps it going and ends as null.
            for (int i = 0; i < 200 && !(grdSR.DataSource is DataTable); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return grdSR.DataSource as DataTable;
        }

        /// <summary>
        /// Runs a one-criterion search and closes the form in finally, even when the wait or a
        /// lookup throws. Show and DoEvents come first so the form is loaded and its pending
        /// messages are handled before the criteria grid is touched.
        /// </summary>
        private static DataTable Search(Tools oTools, string sField, string sValue)
        {
            frmAdvancedSearch oFrm = new frmAdvancedSearch(ref oTools);
            try
            {
                oFrm.Show();
                Application.DoEvents();
                SetCriterion(oFrm, sField, sValue);
                Button(oFrm, "tsbtnSearch").PerformClick();
                return WaitForResults(oFrm);
            }
            finally
            {
                oFrm.Close();
            }
        }

        // Searches the document number and clicks the named item of the results' menu on the document found.
        private static void ClickOnResult(Tools oTools, string sDocNo, string sMenuItem)
        {
            frmAdvancedSearch oFrm = new frmAdvancedSearch(ref oTools);
            try
            {
                oFrm.Show();
                Application.DoEvents();
                SetCriterion(oFrm, "DOC_NO", sDocNo);
                Button(oFrm, "tsbtnSearch").PerformClick();
                // The results must have arrived before the menu item is clicked. The item is read
                // from the private field named by sMenuItem; a wrong name makes GetField return
                // null, and the next line then throws.
                Assert.NotNull(WaitForResults(oFrm));
                ((ToolStripMenuItem)typeof(frmAdvancedSearch).GetField(sMenuItem, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oFrm)).PerformClick();
            }
            finally
            {
                oFrm.Close();
            }
        }

        [Fact]
        public void SearchByDocumentNumberShowsTheDocument()
        {
            Tools oTools = LoggedIn();
            string sDocNo = "SR-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The -OTHER document's number starts with the searched one, so Single below fails if
            // the search matches by prefix instead of the whole number.
            NewDocument(sDocNo);
            NewDocument(sDocNo + "-OTHER");

            DataTable oDt = Search(oTools, "DOC_NO", sDocNo);

            Assert.NotNull(oDt);
            Assert.Equal(sDocNo, oDt.Rows.Cast<DataRow>().Single()["DOC_NO"].ToString());
        }

        [Fact]
        public void SearchByCustomPropertyShowsTheDocumentHavingTheValue()
        {
            string sValue = "V-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Characteristic ids fall in 900,000..999,999: the absolute value of the hash modulo
            // 100,000, plus 900,000.
            int iCharId = Math.Abs(Guid.NewGuid().GetHashCode() % 100000) + 900000;
            TestDb.Execute("INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, FIELD_NAME, DATA_TYPE, LOV_TYPE) VALUES (@c, 'Search test colour', 'CHAR_SEARCH_COLOUR', 0, 0)", "c", iCharId);
            TestDb.Execute("INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID) VALUES (1, @c)", "c", iCharId);
            TestDb.Execute("INSERT INTO CUSTOM_OBJECT_TYPE_CHAR_LINK (CHAR_ID, OBJECT_TYPE, FIELD_NAME) VALUES (@c, 0, 'CHAR_SEARCH_COLOUR')", "c", iCharId);
            // The column is added only when missing, so reruns and the other tests reuse it.
            // citext is PostgreSQL's case-insensitive text type.
            TestDb.Execute("ALTER TABLE CUSTOM_DOC_CHAR_DETAILS ADD COLUMN IF NOT EXISTS CHAR_SEARCH_COLOUR citext");
            string sDocNo = "SR-CP-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int iDocId = NewDocument(sDocNo);
            NewDocument(sDocNo + "-OTHER");
            // Only the first document, at revision 0, gets the value. The -OTHER document has
            // none, so a single returned row shows the search filtered on the property.
            TestDb.Execute("INSERT INTO CUSTOM_DOC_CHAR_DETAILS (OBJECT_ID, OBJECT_TYPE, OBJECT_REV_NO, CHAR_SEARCH_COLOUR) VALUES (@d, 0, 0, @v)", "d", iDocId, "v", sValue);
            Tools oTools = LoggedIn();

            DataTable oDt = Search(oTools, "CHAR_SEARCH_COLOUR", sValue);

            Assert.NotNull(oDt);
            Assert.Equal(sDocNo, oDt.Rows.Cast<DataRow>().Single()["DOC_NO"].ToString());
        }

        // An exact date of a date custom property reaches the search's criteria as that date and time.
        [Fact]
        public void ExactDateOfADateCustomPropertyIsSearchedAsThatDate()
        {
            int iCharId = Math.Abs(Guid.NewGuid().GetHashCode() % 100000) + 900000;
            // Unlike the text property above, this one has DATA_TYPE 3, and its criterion is typed
            // as the text of an ISO-style date and time.
            TestDb.Execute("INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, FIELD_NAME, DATA_TYPE, LOV_TYPE) VALUES (@c, 'Search test inspected', 'CHAR_SEARCH_INSPECTED', 3, 0)", "c", iCharId);
            TestDb.Execute("INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID) VALUES (1, @c)", "c", iCharId);
            Tools oTools = LoggedIn();
            frmAdvancedSearch oFrm = new frmAdvancedSearch(ref oTools);
            DataSet oDsInput = new DataSet();
            string sErr = "";
            try
            {
                oFrm.Show();
                Application.DoEvents();
                SetCriterion(oFrm, "CHAR_SEARCH_INSPECTED", "2024-03-05 14:30");
                // the search fills the gateway's criteria schema with the custom properties first
                new Nucleus_GateWay.cSearch(ref oTools).GetSchemaSearch(ref oDsInput, NucleusEnumerators.Search.SearchableObject.DOCUMENT, ref sErr);
                // The private method is called through reflection with its arguments in an array.
                // The DataSet passed is the object oDsInput refers to, so rows the method adds to
                // it are read below after the form closes.
                object[] aoArgs = { oDsInput, 1, 0, sErr };
                Assert.Equal(1, typeof(frmAdvancedSearch).GetMethod("FillCustomPropertySearchData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oFrm, aoArgs));
            }
            finally
            {
                oFrm.Close();
            }

            // Exactly one custom criterion row must have been written.
            string sValue = oDsInput.Tables["INPUT_CUST_CRITERIA_DETAILS"].Rows.Cast<DataRow>().Single()["FIELD_VALUE"].ToString();
            DateTime dtValue;
            // The value is parsed as en-US and printed on failure. It must come back as 5 March
            // 14:30, so a day and month swapped to 3 May would fail the next assertion.
            Assert.True(DateTime.TryParse(sValue, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"), System.Globalization.DateTimeStyles.None, out dtValue), sValue);
            Assert.Equal(new DateTime(2024, 3, 5, 14, 30, 0), dtValue);
        }

        [Fact]
        public void EmptySearchAsksBeforeSearchingEverything()
        {
            Tools oTools = LoggedIn();
            // The expected question is resolved through the same Tools before the click, so the
            // test follows the message store's text rather than a copy of it.
            string sExpected = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7670"), 713016, false);
            string sShown = null;
            frmAdvancedSearch oFrm = new frmAdvancedSearch(ref oTools);
            oFrm.Show();
            Application.DoEvents();

            // The question is answered No, as the user would.
            System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer { Interval = 200 };
            // PerformClick below does not return while the modal question is open, but this tick
            // still runs in that question's message loop. It picks any open form other than the
            // search form whose caption is the application name.
            oTimer.Tick += (s, e) =>
            {
                Form oBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != oFrm && f.Text == oTools.ApplicationName);
                if (oBox == null) return;
                oTimer.Stop();
                // The box's text is read from its private string fields. Only a field equal to
                // sExpected is taken, so sShown stays null if the box shows other text.
                sShown = oBox.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(oBox)).FirstOrDefault(t => t == sExpected);
                // Setting DialogResult on the modal box closes it, and No must leave the search
                // unrun.
                oBox.DialogResult = DialogResult.No;
            };
            oTimer.Start();
            Button(oFrm, "tsbtnSearch").PerformClick();
            // Stopped as soon as the click returns, so the timer can't act on forms opened later.
            oTimer.Stop();

            Assert.Equal(sExpected, sShown);
            // A null DataSource on the result grid shows no search was carried out after the No.
            Assert.Null(Find<GridControl>(oFrm, "grdSR").DataSource);
            oFrm.Close();
        }

        // Searches the document by its number and sends the result in a general transmittal; the texts of the message boxes,
        // closed as the user would, come back.
        private static List<string> GeneralTransmittal(Tools oTools, string sDocNo)
        {
            List<string> lstShown = new List<string>();
            System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer { Interval = 200 };
            oTimer.Tick += (s, e) =>
            {
                // Unlike the empty-search test, the timer keeps running and answers every modal
                // form with the application's caption with OK. Several boxes in a row are
                // therefore recorded in the order shown.
                Form oBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Text == oTools.ApplicationName);
                if (oBox == null) return;
                // The text comes from a private msgbox_text field. A box without that field adds
                // an empty string, because Convert.ToString of null returns empty.
                lstShown.Add(Convert.ToString(oBox.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(oBox)));
                oBox.DialogResult = DialogResult.OK;
            };
            oTimer.Start();
            try
            {
                ClickOnResult(oTools, sDocNo, "tsmGeneralTrans");
            }
            finally
            {
                // Stopped in finally so a failing click leaves no timer behind to answer dialogs
                // of later tests.
                oTimer.Stop();
            }
            return lstShown;
        }

        [Fact]
        public void GeneralTransmittalFromTheResultsHoldsTheFoundDocument()
        {
            Tools oTools = LoggedIn();
            string sDocNo = "SR-TR-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int iDocId = NewDocument(sDocNo);
            GeneralTransmittal(oTools, sDocNo);

            DataSet oDs = new DataSet();
            string sErr = "";
            // The transmittal's document rows are read back by the new document's id, and exactly
            // one must exist.
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*,SELECT TRANS_ID FROM TRANS_DOC_DET WHERE IDOC_ID = " + iDocId }, ref oDs, ref sErr));
            Assert.Single(oDs.Tables[0].Rows.Cast<DataRow>());
        }

        // The seeded DOC-0002 is checked out: search refuses it with its message 475, whose number is also a caption.
        [Fact]
        public void CheckedOutDocumentIsRefusedForATransmittalWithItsMessage()
        {
            Tools oTools = LoggedIn();
            List<string> lstShown = GeneralTransmittal(oTools, "DOC-0002");

            // The message text for 475 must be among those shown. Its caption, looked up under the
            // same number, must not be, since that would mean the wrong lookup was used.
            Assert.Contains(WMsg.MsgManager.GetMessage("M_475"), lstShown);
            Assert.DoesNotContain(WMsg.MsgManager.GetCaptions("M_475"), lstShown);
            DataSet oDs = new DataSet();
            string sErr = "";
            // The refused document is queried by id 2, and no transmittal row may link it.
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*,SELECT TRANS_ID FROM TRANS_DOC_DET WHERE IDOC_ID = 2" }, ref oDs, ref sErr));
            Assert.Empty(oDs.Tables[0].Rows);
        }

        [Fact]
        public void ReplicationRequestFromTheResultsCopiesTheFileKeptOnAnotherServer()
        {
            Tools oTools = LoggedIn();
            string sDocNo = "SR-RP-" + Guid.NewGuid().ToString("N").Substring(0, 8), sErr = "", sName = sDocNo + ".txt";
            int iDocId = NewDocument(sDocNo), iFileId = 0;
            // The file id comes from the NEXT_FILE_ID counter and also seeds the two server ids
            // below.
            Assert.Equal(1, oTools.GetNextID("NEXT_FILE_ID", "SYS_COUNTERS", ref iFileId, ref sErr));
            // the file is kept on a site server; the user is logged on to a server of its own vault folder
            oTools.VaultPath = Path.Combine(Path.GetTempPath(), "search-vault-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(oTools.VaultPath);
            File.WriteAllText(Path.Combine(oTools.VaultPath, sName), "kept on the site");
            string sLocalVault = Path.Combine(Path.GetTempPath(), "search-local-" + Guid.NewGuid().ToString("N"));
            // The log-on server is the file id times 10 plus 1, and the file's own server is plus
            // 2. File 57, for example, gives servers 571 and 572, so they always differ.
            oTools.LogOnServerID = iFileId * 10 + 1;
            // Only the log-on server is registered, with replication allowed, not disabled, and
            // the new temp folder as its vault path.
            TestDb.Execute("INSERT INTO SERVER_MST (SERVER_ID, ALLOW_REPLICATION, DISABLED, SERVER_DESC, SERVER_VAULT_PATH) VALUES (@s, 1, 0, 'local', @v)", "s", oTools.LogOnServerID, "v", sLocalVault);
            // Both name columns hold the bare file name, which was written into oTools.VaultPath
            // above. The file is placed on the other server, the plus-2 id.
            TestDb.Execute("INSERT INTO FILE_INDEX (FILE_ID, ORIGINAL_F_NAME, VAULT_PATH, SERVER_ID) VALUES (@f, @n, @n, @s)", "f", iFileId, "n", sName, "s", iFileId * 10 + 2);
            TestDb.Execute("UPDATE DOC_INFO SET FILE_ID = @f WHERE IDOC_ID = @d", "f", iFileId, "d", iDocId);
            ClickOnResult(oTools, sDocNo, "tsmReplicationRequest");
            // The file must arrive in the log-on server's vault under its original name with its
            // content unchanged.
            Assert.Equal("kept on the site", File.ReadAllText(Path.Combine(sLocalVault, sName)));
            DataSet oDs = new DataSet();
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*,SELECT STATUS FROM FILE_REPLICA WHERE FILE_ID = " + iFileId + " AND SERVER_ID = " + oTools.LogOnServerID }, ref oDs, ref sErr));
            // The replica row for this file and the log-on server must exist, and its STATUS must
            // be 2.
            Assert.Equal(2, Convert.ToInt32(oDs.Tables[0].Rows.Cast<DataRow>().Single()["STATUS"]));
        }

        // A file of its own in a new vault folder (uploaded): its FILE_ID.
        private static int VaultFile(Tools oTools, string sName)
        {
            string sErr = "";
            int iFileId = 0;
            // Each call takes the next counter value, so every vault file gets a distinct id.
            Assert.Equal(1, oTools.GetNextID("NEXT_FILE_ID", "SYS_COUNTERS", ref iFileId, ref sErr));
            // The file is written into the current VaultPath, so callers must set VaultPath first.
            File.WriteAllText(Path.Combine(oTools.VaultPath, sName), "the file " + sName);
            // The row has no SERVER_ID, unlike the replication test, and UPLOAD_STATUS '2'.
            TestDb.Execute("INSERT INTO FILE_INDEX (FILE_ID, ORIGINAL_F_NAME, VAULT_PATH, UPLOAD_STATUS) VALUES (@f, @n, @n, '2')", "f", iFileId, "n", sName);
            return iFileId;
        }

        // The attachment results as the search hands them back (association type, its document, the associated object), all
        // selected and copied out into a new folder, whose files come back.
        private static string[] CopyOutAssociations(Tools oTools, params int[][] aiRows)
        {
            // A fresh empty folder, so the listing returned at the end holds only the copied
            // files.
            string sFolder = Path.Combine(Path.GetTempPath(), "search-copy-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sFolder);
            DataSet oDs = new DataSet();
            DataTable oDt = oDs.Tables.Add();
            // Each triple maps to these columns by position, so { 13, doc, refdoc } is association
            // type 13, its document and the referenced document.
            foreach (string sCol in new[] { "ASSOCIATION_TYPE", "LINK_OBJECT_ID", "DOC_ID_ASSO" }) oDt.Columns.Add(sCol, typeof(int));
            foreach (int[] aiRow in aiRows) oDt.Rows.Add(aiRow[0], aiRow[1], aiRow[2]);
            frmAdvancedSearch oFrm = new frmAdvancedSearch(ref oTools);
            // the folder is chosen, and the messages are closed as the user would
            System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer { Interval = 200 };
            oTimer.Tick += (s, e) =>
            {
                // Any modal form is a candidate, not only those with the application's caption.
                Form oBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (oBox == null) return;
                // A folder picker is recognised by its owner field holding a FolderBrowserDialog.
                // Any other modal form is closed with OK.
                FolderBrowserDialog oBrowse = oBox.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(oBox) as FolderBrowserDialog;
                if (oBrowse == null) { oBox.DialogResult = DialogResult.OK; return; }
                // The target folder is set on the dialog before its accept button is clicked.
                oBrowse.SelectedPath = sFolder;
                oBox.AcceptButton.PerformClick();
            };
            try
            {
                oFrm.Show();
                Application.DoEvents();
                // The rows are handed straight to the form's result display as an attachment
                // search, so no database search runs here.
                oFrm.ShowSearchResultsNuclues(oDs, string.Empty, NucleusEnumerators.Document.SearchType.BYATTACH);
                // the search lets several rows be selected where referenced documents are among the association types
                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)Find<GridControl>(oFrm, "grdAttachement").DefaultView;
                oView.OptionsSelection.MultiSelect = true;
                // Every row is selected, so the copy-out acts on all associations passed in.
                oView.SelectAll();
                // Started only after the grid is filled, so the timer can't act on anything raised
                // while the form loads.
                oTimer.Start();
                ((ToolStripMenuItem)typeof(frmAdvancedSearch).GetField("tsmCopyOutAsso", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oFrm)).PerformClick();
            }
            finally
            {
                oTimer.Stop();
                oFrm.Close();
            }
            // Ordinal ordering makes the comparison independent of culture.
            return Directory.GetFiles(sFolder).Select(Path.GetFileName).OrderBy(s => s, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void CopyOutOfAnAttachmentAndAReferenceCopiesBothFiles()
        {
            Tools oTools = LoggedIn();
            // VaultPath must be set before VaultFile writes into it.
            oTools.VaultPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "search-vault-" + Guid.NewGuid().ToString("N"))).FullName;
            string sDocNo = "SR-CO-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int iDocId = NewDocument(sDocNo), iRefDocId = NewDocument(sDocNo + "-REF");
            int iAttFile = VaultFile(oTools, sDocNo + "-attachment.txt"), iRefFile = VaultFile(oTools, sDocNo + "-REF.txt");
            TestDb.Execute("UPDATE DOC_INFO SET FILE_ID = @f WHERE IDOC_ID = @d", "f", iRefFile, "d", iRefDocId);
            // The attachment's file id serves as both DOC_ID_ASSO and FILE_ID, matching the { 1,
            // iDocId, iAttFile } row passed to the copy-out.
            TestDb.Execute("INSERT INTO DOC_INFO_ASSO (DOC_ID_ASSO, LINK_OBJECT_ID, ASSOCIATION_TYPE, FILE_ID, LINK_OBJECT_INT_REV_NO, LINK_OBJECT_VER_NO) VALUES (@a, @d, 1, @f, 0, 1)", "a", iAttFile, "d", iDocId, "f", iAttFile);
            // The reference links revision 0 of both documents and names the referenced document's
            // file.
            TestDb.Execute("INSERT INTO DOC_REF_DOC (IDOC_ID, DOC_INT_REV_NO, REF_IDOC_ID, REF_INT_REV_NO, REF_FILE_ID) VALUES (@d, 0, @r, 0, @f)", "d", iDocId, "r", iRefDocId, "f", iRefFile);

            string[] asCopied = CopyOutAssociations(oTools, new[] { 1, iDocId, iAttFile }, new[] { 13, iDocId, iRefDocId });

            // In ordinal order "-REF.txt" comes before "-attachment.txt" because 'R' (0x52) sorts
            // below 'a' (0x61).
            Assert.Equal(new[] { sDocNo + "-REF.txt", sDocNo + "-attachment.txt" }, asCopied);
        }

        // With the referenced documents' latest versions (SHOW_REF_DOC_LATEST_VER) the reference of a document's revision 1
        // names the other document's revision 0, whose file is copied.
        [Fact]
        public void CopyOutOfAReferenceToAnotherRevisionCopiesThatRevisionsFile()
        {
            Tools oTools = LoggedIn();
            oTools.VaultPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "search-vault-" + Guid.NewGuid().ToString("N"))).FullName;
            string sDocNo = "SR-CR-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int iDocId = NewDocument(sDocNo), iRefDocId = NewDocument(sDocNo + "-REF");
            int iRefFile = VaultFile(oTools, sDocNo + "-REF.txt");
            // The document moves to revision 1, and the reference below goes from that revision to
            // the other document's revision 0.
            TestDb.Execute("UPDATE DOC_INFO SET INT_REV_NO = 1 WHERE IDOC_ID = @d", "d", iDocId);
            TestDb.Execute("UPDATE DOC_INFO SET FILE_ID = @f WHERE IDOC_ID = @d", "f", iRefFile, "d", iRefDocId);
            TestDb.Execute("INSERT INTO DOC_REF_DOC (IDOC_ID, DOC_INT_REV_NO, REF_IDOC_ID, REF_INT_REV_NO, REF_FILE_ID) VALUES (@d, 1, @r, 0, @f)", "d", iDocId, "r", iRefDocId, "f", iRefFile);
            // This setting is global, so it is reset to NULL in finally even when the assertion
            // fails, and other tests see it unset.
            TestDb.Execute("UPDATE CONFIG_DOC SET SHOW_REF_DOC_LATEST_VER = 1");
            try
            {
                Assert.Equal(new[] { sDocNo + "-REF.txt" }, CopyOutAssociations(oTools, new[] { 13, iDocId, iRefDocId }));
            }
            finally
            {
                TestDb.Execute("UPDATE CONFIG_DOC SET SHOW_REF_DOC_LATEST_VER = NULL");
            }
        }

        [Fact]
        public void GetDocumentsReturnsThePickedDocument()
        {
            Tools oTools = LoggedIn();
            string sDocNo = "SR-PICK-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            NewDocument(sDocNo);

            // In the picker the user searches the number, then selects the document found.
            bool bSearched = false;
            System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer { Interval = 200 };
            oTimer.Tick += (s, e) =>
            {
                // The first tick that finds the picker only sets the number and clicks search.
                // Later ticks wait until the result grid holds a non-empty table and only then
                // click btnSelect, giving the search's callback time to arrive.
                frmAdvancedSearch oFrm = Application.OpenForms.OfType<frmAdvancedSearch>().FirstOrDefault();
                if (oFrm == null) return;
                if (!bSearched)
                {
                    bSearched = true;
                    SetCriterion(oFrm, "DOC_NO", sDocNo);
                    Button(oFrm, "tsbtnSearch").PerformClick();
                    return;
                }
                DataTable oDtFound = Find<GridControl>(oFrm, "grdSR").DataSource as DataTable;
                if (oDtFound == null || oDtFound.Rows.Count == 0) return;
                oTimer.Stop();
                Button(oFrm, "btnSelect").PerformClick();
            };
            oTimer.Start();
            DataSet oDs = null;
            string sErr = "";
            // While this call runs, the timer's ticks drive the picker it opens.
            int iResult = new Document.DocumentTools(ref oTools).Get_Documents(ref oDs, ref sErr, true);
            oTimer.Stop();

            Assert.Equal(1, iResult);
            // The first table of the returned DataSet must hold exactly the picked document.
            Assert.Equal(sDocNo, oDs.Tables[0].Rows.Cast<DataRow>().Single()["DOC_NO"].ToString());
        }
    }
}
