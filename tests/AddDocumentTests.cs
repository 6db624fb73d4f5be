/*
 * Drives the add-document screen end to end against the test database. Each test seeds a document
 * class of its own and writes a file to the temp folder. It then opens frmAddDocument with the
 * project fields set, clicks OK and close, and queries DOC_INFO, FILE_INDEX and related tables for
 * what was stored. NewClass gives every test a fresh class key, so the tests don't share views,
 * and AddThroughScreen answers the modal boxes the save shows and returns their texts. The drawing
 * tests share AddDrawing, which registers the .DWG link type only for its own call, and the last
 * test adds from a template through the gateway without the screen.
 */
using System;
using System.Collections.Generic;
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
    public class AddDocumentTests
    {
        /// <summary>A document class of its own, with one view holding the number, description and revision.</summary>
        private static int NewClass(bool bDescriptionMandatory)
        {
            // The key lies in 700000..799999: the remainder of the hash is within ±99999, so
            // Math.Abs can't overflow. A hash of -123456789 leaves -56789 and gives 756789. The
            // same number then serves as genealogy key, view id and level code.
            int iGeno = 700000 + Math.Abs(Guid.NewGuid().GetHashCode() % 100000);
            string[] asFields = { "DOC_NO", "DOC_DESCRIPTION", "INT_REV_NO", "ORDER_ID" };
            // Field master rows are shared by every class, so each is inserted only when no
            // non-customised row of that name exists yet; a rerun never duplicates them.
            foreach (string sField in asFields)
                TestDb.Execute("INSERT INTO OBJECT_FIELD_MSTR (FIELD_NAME, FIELD_DESCRIPTION, CUSTOMIZE_OBJECT, CORR_SOURCE, IS_MANDATORY) SELECT @f, @f, 0, 0, 0 " +
                    "WHERE NOT EXISTS (SELECT 1 FROM OBJECT_FIELD_MSTR WHERE FIELD_NAME = @f AND CUSTOMIZE_OBJECT = 0)", "f", sField);
            // A level one genealogy node whose code and description are "T" plus the key, which
            // tells this test's level apart in the tree.
            TestDb.Execute("INSERT INTO GENEALOGY (GENO_KEY, GENEALOGY_STRING, OBJECT, PARENT_GENO_KEY, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, IS_HIDDEN_IN_TREE) VALUES (@g, @c, 0, 0, 1, @c, @c, 0)", "g", iGeno, "c", "T" + iGeno);
            // Document settings of the level: revision series 1 and sheet size 1, with released
            // add, workflow start, project requirement, revision increase on replace and
            // transmittal all set to 0.
            TestDb.Execute("INSERT INTO DP_LEVEL_DOC (GENO_KEY, GENO_CORRES, REVISION_SERIES_ID, CAN_CHANGE_NUM_LOGIC, SHEET_SIZE_ID, ADD_AS_RELEASED, START_WORKFLOW, PROJ_MANDATORY, INC_REV_NO_ON_REPLACE, TRANSMITTAL_NEEDED) VALUES (@g, 0, 1, 1, 1, 0, 0, 0, 0, 0)", "g", iGeno);
            // The view id equals the class key; the field rows below tie class and view together
            // through that shared number.
            TestDb.Execute("INSERT INTO OBJECT_GENO_VIEWS (VIEW_ID, VIEW_NAME, IS_BASIC, CUSTOMIZE_VIEW) VALUES (@v, @n, 1, 0)", "v", iGeno, "n", "View " + iGeno);
            // Every field is displayed in the selected view; only DOC_DESCRIPTION, and only when
            // bDescriptionMandatory is true, is marked mandatory.
            foreach (string sField in asFields)
                TestDb.Execute("INSERT INTO OBJECT_GENO_FIELDS (GENO_KEY, VIEW_ID, CUSTOMIZE_OBJECT, IS_SELECTED_VIEW, DISPLAY, FIELD_NAME, IS_MANDATORY) VALUES (@g, @g, 0, 1, 1, @f, @m)",
                    "g", iGeno, "f", sField, "m", bDescriptionMandatory && sField == "DOC_DESCRIPTION" ? 1 : 0);
            return iGeno;
        }

        /// <summary>Opens the screen as DocumentTools.Add does, for a file, clicks "OK and close"
        /// and answers every message box, whose texts come back; a dialog fAnswer takes is left to it, and fFill fills the screen first.</summary>
        private static List<string> AddThroughScreen(Tools oTools, int iGeno, string sFile, string sDocNo, string sDesc, out int riDocId, Func<Form, bool> fAnswer = null, Action<frmAddDocument> fFill = null)
        {
            // Filled from the timer's Tick, which a Windows Forms timer raises on the UI thread,
            // also while a modal box runs its own message loop, so no locking is needed.
            List<string> lstMessages = new List<string>();
            using (frmAddDocument oFrm = new frmAddDocument(ref oTools))
            using (Timer oTimer = new Timer { Interval = 200 })
            {
                // Project context of the screen: order 1 with its number, called for an order and
                // not for correspondence; DocGenKey picks the view NewClass built.
                oFrm.OrderID = 1;
                oFrm.OrderNo = "P-0001";
                oFrm.CalledForCorrespondence = 0;
                oFrm.CalledForOrder = 1;
                oFrm.DocGenKey = iGeno;
                oFrm.ProjectDocument = 1;
                // FilePath, number and description prefill the screen; an empty number is what the
                // generator test passes to leave the numbering to the screen.
                oFrm.FilePath = sFile;
                oFrm.DocumentNumber = sDocNo;
                oFrm.DocumentDesc = sDesc;
                oTimer.Tick += delegate
                {
                    // Every modal form other than the tested screen is a box or dialog the save
                    // opened; ToList copies the collection first, because closing a form changes
                    // Application.OpenForms while it is enumerated.
                    foreach (Form oOpen in Application.OpenForms.Cast<Form>().Where(f => f != oFrm && f.Modal).ToList())
                    {
                        // fAnswer gets the first look; when it returns true the form is its own to
                        // answer and is neither recorded nor closed here.
                        if (fAnswer != null && fAnswer(oOpen)) continue;
                        // A message box keeps its texts in private string fields, so all of them
                        // are read by reflection and joined with spaces; the tests search this
                        // joined text with Contains.
                        lstMessages.Add(string.Join(" ", oOpen.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                            .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(oOpen))));
                        oOpen.Close();
                    }
                };
                oTimer.Start();
                // Show followed by DoEvents lets the form finish loading before fFill touches its
                // controls and before the click.
                oFrm.Show();
                Application.DoEvents();
                fFill?.Invoke(oFrm);
                // The OK and close button is private, so it is fetched by reflection; PerformClick
                // runs the save synchronously, with the timer answering the boxes it shows.
                Button btnOKClose = (Button)typeof(frmAddDocument).GetField("btnOKClose", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oFrm);
                btnOKClose.PerformClick();
                Application.DoEvents();
                // Read after the save has returned; the mandatory property test expects 0 here
                // when the save is stopped.
                riDocId = oFrm.DocumentID;
            }
            return lstMessages;
        }

        private static Tools NewTools()
        {
            Tools oTools = TestDb.NewTools();
            oTools.LoginName = "ADMIN";
            // The vault falls back to a folder under the temp path when the settings give none,
            // and it is created so stored files can be written to it.
            if (string.IsNullOrEmpty(oTools.VaultPath)) oTools.VaultPath = Path.Combine(Path.GetTempPath(), "document-test-vault");
            Directory.CreateDirectory(oTools.VaultPath);
            return oTools;
        }

        private static DataTable Query(Tools oTools, string sSql)
        {
            DataSet oDs = new DataSet();
            string sErr = string.Empty;
            // Every query goes through GetData on the native connection with the "*," prefix; a
            // return other than 1 fails the test at once, before an empty table could be read.
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*," + sSql }, ref oDs, ref sErr));
            return oDs.Tables[0];
        }

        [Fact]
        public void FileAddedThroughTheScreenIsStoredWithItsNumberAndVaultFile()
        {
            Tools oTools = NewTools();
            int iGeno = NewClass(false);
            string sDocNo = "AD-" + iGeno;
            string sFile = Path.Combine(Path.GetTempPath(), sDocNo + ".txt");
            File.WriteAllText(sFile, "content of " + sDocNo);

            int iDocId;
            AddThroughScreen(oTools, iGeno, sFile, sDocNo, "Added through the screen", out iDocId);

            Assert.True(iDocId > 0);
            // The inner join yields a row only when the document points at a FILE_INDEX entry, so
            // one row proves both records were written.
            DataTable oDt = Query(oTools, "SELECT DI.DOC_NO, DI.GENO_KEY, DI.ORDER_ID, FI.ORIGINAL_F_NAME, FI.VAULT_PATH, FI.DOC_TYPE FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = " + iDocId);
            Assert.Equal(1, oDt.Rows.Count);
            Assert.Equal(sDocNo, oDt.Rows[0]["DOC_NO"].ToString());
            Assert.Equal(iGeno, Convert.ToInt32(oDt.Rows[0]["GENO_KEY"]));
            Assert.Equal(1, Convert.ToInt32(oDt.Rows[0]["ORDER_ID"]));
            Assert.Equal(sDocNo + ".txt", oDt.Rows[0]["ORIGINAL_F_NAME"].ToString());
            Assert.Equal(1, Convert.ToInt32(oDt.Rows[0]["DOC_TYPE"]));
            // VAULT_PATH is relative to the vault folder; reading the stored file back proves its
            // content was copied there, not only registered.
            Assert.Equal("content of " + sDocNo, File.ReadAllText(Path.Combine(oTools.VaultPath, oDt.Rows[0]["VAULT_PATH"].ToString())));
        }

        [Fact]
        public void RevisionNumberOfTheViewIsStoredWithItsSeries()
        {
            Tools oTools = NewTools();
            int iGeno = NewClass(false);
            // the view's user revision (Revision Number) with its default: 'A', index 1 of series 1
            TestDb.Execute("INSERT INTO OBJECT_FIELD_MSTR (FIELD_NAME, FIELD_DESCRIPTION, CUSTOMIZE_OBJECT, CORR_SOURCE, IS_MANDATORY) SELECT 'REV_NO_VALUE', 'Revision Number', 0, 0, 0 " +
                "WHERE NOT EXISTS (SELECT 1 FROM OBJECT_FIELD_MSTR WHERE FIELD_NAME = 'REV_NO_VALUE' AND CUSTOMIZE_OBJECT = 0)");
            // DEFAULT_VALUE "A" is what the screen shows; the internal value and its id carry the
            // index and series that must reach DOC_INFO.
            TestDb.Execute("INSERT INTO OBJECT_GENO_FIELDS (GENO_KEY, VIEW_ID, CUSTOMIZE_OBJECT, IS_SELECTED_VIEW, DISPLAY, FIELD_NAME, IS_MANDATORY, DEFAULT_VALUE, DEFAULT_VALUE_INTERNAL, DEFAULT_VALUE_INTERNAL_ID) " +
                "VALUES (@g, @g, 0, 1, 1, 'REV_NO_VALUE', 0, 'A', '1', 1)", "g", iGeno);
            string sFile = Path.Combine(Path.GetTempPath(), "urev-" + iGeno + ".txt");
            File.WriteAllText(sFile, "user revision");

            int iDocId;
            AddThroughScreen(oTools, iGeno, sFile, "UR-" + iGeno, "With its user revision", out iDocId);

            DataTable oDt = Query(oTools, "SELECT REV_NO_VALUE, USER_REV_NO_VALUE, USER_REV_SERIES_ID, USER_REV_NO_INDEX FROM DOC_INFO WHERE IDOC_ID = " + iDocId);
            // ItemArray follows the SELECT order: internal revision 0, user revision A, series 1
            // and index 1, joined with spaces.
            Assert.Equal("0 A 1 1", string.Join(" ", oDt.Rows[0].ItemArray));
        }

        [Fact]
        public void EndOfLifeIsDroppedForAUserWithoutTheObsoletePermission()
        {
            Tools oTools = NewTools();
            int iGeno = NewClass(false);
            // a user with every right but Obsolete; the view presets an end of life
            oTools.LoginName = "EOL" + iGeno;
            TestDb.Execute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED, LOGIN_ID, INITIAL, MYDOC_DISPLAY_COUNT) VALUES (@l, @l, 0, @g, 'EO', 100)", "l", oTools.LoginName, "g", iGeno);
            // RIGHTS is the bitwise complement of the Obsolete flag, so every other bit is set and
            // only that permission is missing for this login.
            TestDb.Execute("INSERT INTO SEC_OBJECT_RIGHTS (LOGIN_NAME, OBJECT_TYPE, OBJECT_ID, RIGHTS) VALUES (@l, -1, -1, @r)", "l", oTools.LoginName, "r", ~(long)WSecurity.CSecurity.SecurityAccess.OBSOLOTEDOCUMENT);
            TestDb.Execute("INSERT INTO OBJECT_FIELD_MSTR (FIELD_NAME, FIELD_DESCRIPTION, CUSTOMIZE_OBJECT, CORR_SOURCE, IS_MANDATORY, DATA_TYPE) SELECT 'END_OF_LIFE', 'End of life', 0, 0, 0, 3 " +
                "WHERE NOT EXISTS (SELECT 1 FROM OBJECT_FIELD_MSTR WHERE FIELD_NAME = 'END_OF_LIFE' AND CUSTOMIZE_OBJECT = 0)");
            // The view presets END_OF_LIFE with a date, which the screen then has to drop for a
            // user without the Obsolete right.
            TestDb.Execute("INSERT INTO OBJECT_GENO_FIELDS (GENO_KEY, VIEW_ID, CUSTOMIZE_OBJECT, IS_SELECTED_VIEW, DISPLAY, FIELD_NAME, IS_MANDATORY, DEFAULT_VALUE) " +
                "VALUES (@g, @g, 0, 1, 1, 'END_OF_LIFE', 0, '2040/01/01 10:00')", "g", iGeno);
            string sFile = Path.Combine(Path.GetTempPath(), "eol-" + iGeno + ".txt");
            File.WriteAllText(sFile, "end of life");

            // The question whether to add it without the end of life is answered Yes.
            int iDocId;
            AddThroughScreen(oTools, iGeno, sFile, "EOL-" + iGeno, "Without its end of life", out iDocId, f =>
            {
                // Forms without a msgbox_text field yield an empty string through ?. and ??, so
                // only the box whose text mentions the end of life is answered Yes; every other
                // box is recorded and closed by AddThroughScreen.
                if (!(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) as string ?? "").Contains("End of life")) return false;
                f.DialogResult = DialogResult.Yes;
                return true;
            });

            Assert.True(iDocId > 0);
            // COALESCE turns a null END_OF_LIFE into an empty string, so the assert holds whether
            // the column was left null or blank.
            DataTable oDt = Query(oTools, "SELECT COALESCE(END_OF_LIFE, '') AS EOL FROM DOC_INFO WHERE IDOC_ID = " + iDocId);
            Assert.Equal("", oDt.Rows[0]["EOL"].ToString());
        }

        [Fact]
        public void CustomPropertyTypedOnTheScreenIsStored()
        {
            Tools oTools = NewTools();
            int iGeno = NewClass(false);
            // a class of the document type with one text characteristic
            TestDb.Execute("INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, FIELD_NAME, DATA_TYPE, LOV_TYPE) VALUES (@g, 'Add test grade', 'CHAR_ADD_GRADE', 0, 0)", "g", iGeno);
            TestDb.Execute("INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID, IS_MANDATORY, IS_OBSOLETE) VALUES (@g, @g, 0, 0)", "g", iGeno);
            TestDb.Execute("INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK (O_C_LINK_ID, OBJ_TYPE_ID, CLASS_ID, OBJ_TYPE) VALUES (@g, @g, @g, 0)", "g", iGeno);
            TestDb.Execute("INSERT INTO CUSTOM_OBJECT_TYPE_CHAR_LINK (CHAR_ID, OBJECT_TYPE, FIELD_NAME) VALUES (@g, 0, 'CHAR_ADD_GRADE')", "g", iGeno);
            // The property needs its own column in CUSTOM_DOC_CHAR_DETAILS; IF NOT EXISTS lets the
            // statement run again on a database that already has it.
            TestDb.Execute("ALTER TABLE CUSTOM_DOC_CHAR_DETAILS ADD COLUMN IF NOT EXISTS CHAR_ADD_GRADE citext");
            string sFile = Path.Combine(Path.GetTempPath(), "cp-" + iGeno + ".txt");
            File.WriteAllText(sFile, "custom property");

            int iDocId;
            AddThroughScreen(oTools, iGeno, sFile, "CP-" + iGeno, "With its grade", out iDocId, null, oFrm =>
            {
                var oProps = (DevExpress.XtraGrid.Views.Grid.GridView)typeof(frmAddDocument).GetField("grdviewDoc", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oFrm);
                // The property grid lists one row per field; the handle whose row has FIELD_NAME
                // CHAR_ADD_GRADE is found by scanning every data row, and First throws, failing
                // the test, when the characteristic isn't listed.
                oProps.SetRowCellValue(Enumerable.Range(0, oProps.DataRowCount).First(h => oProps.GetDataRow(h)["FIELD_NAME"].ToString() == "CHAR_ADD_GRADE"), "DEFAULT_VALUE", "grade B");
            });

            Assert.True(iDocId > 0);
            Assert.Equal("grade B", Query(oTools, "SELECT CHAR_ADD_GRADE FROM CUSTOM_DOC_CHAR_DETAILS WHERE OBJECT_ID = " + iDocId).Rows[0][0].ToString());
        }

        [Fact]
        public void NumberLeftToTheGeneratorIsGivenAndMarkedUsed()
        {
            Tools oTools = NewTools();
            int iGeno = NewClass(false);
            string sFile = Path.Combine(Path.GetTempPath(), "gen-" + iGeno + ".txt");
            File.WriteAllText(sFile, "generated " + iGeno);

            int iDocId;
            // The empty number leaves the screen to ask the generator for one.
            List<string> lstMessages = AddThroughScreen(oTools, iGeno, sFile, string.Empty, "Numbered by the generator", out iDocId);

            // Any box whose text contains QUERY fails the test before the stored rows are checked.
            Assert.DoesNotContain(lstMessages, s => s.Contains("QUERY"));
            Assert.True(iDocId > 0);
            // The generated number is matched to its NGEN_NUMBER_DETAILS row through DOC_NO;
            // STATUS 1 and an OBJECT_ID equal to the new document show that the number was marked
            // used by it.
            DataTable oDt = Query(oTools, "SELECT N.STATUS, N.OBJECT_ID FROM DOC_INFO DI INNER JOIN NGEN_NUMBER_DETAILS N ON N.GEN_NO = DI.DOC_NO WHERE DI.IDOC_ID = " + iDocId);
            Assert.Equal(1, oDt.Rows.Count);
            Assert.Equal(1, Convert.ToInt32(oDt.Rows[0]["STATUS"]));
            Assert.Equal(iDocId, Convert.ToInt32(oDt.Rows[0]["OBJECT_ID"]));
        }

        // A drawing with its references (the CAD programs keep them in <file>.refs) added through the screen; .DWG is a link file
        // type of Settings and, with bProjectTypes, of the project; the reference handler's list is taken and it is answered OK.
        private static List<string> AddDrawing(Tools oTools, bool bProjectTypes, int iRefs, out List<string> rlstListed, out int riDocId)
        {
            // A fresh class per call keeps the link type id, the folder and the file names apart
            // from other calls.
            int iGeno = NewClass(false);
            string sDir = Path.Combine(Path.GetTempPath(), "cad-" + iGeno);
            Directory.CreateDirectory(sDir);
            string sMain = Path.Combine(sDir, "site-" + iGeno + ".dwg");
            // Reference names carry their index and the class key, e.g. border1-756789.dwg for the
            // first of them when the key is 756789.
            string[] asRefs = Enumerable.Range(1, iRefs).Select(i => "border" + i + "-" + iGeno + ".dwg").ToArray();
            File.WriteAllText(sMain, "site");
            foreach (string sRef in asRefs) File.WriteAllText(Path.Combine(sDir, sRef), "border");
            // The .refs file next to the main drawing lists one reference file name per line.
            File.WriteAllText(sMain + ".refs", string.Join(Environment.NewLine, asRefs));
            // The link type row takes the class key as its id, so the finally block removes
            // exactly this row.
            TestDb.Execute("INSERT INTO DOC_LINK_TYPES (LINK_TYPE_ID, EXTENSION, FILE_TYPE, ALLOW_LINKING, ASSOCIATED_APPLICATION, IS_XREF_MANDATORY, FETCH_MODE, PROCESS_XREF_AUTOMATICALLY) VALUES (@g, '.DWG', 'Drawing', 1, 0, 1, 0, 0)", "g", iGeno);
            // Only with bProjectTypes does order 1 link the .DWG type too; without it the type
            // exists in Settings alone.
            if (bProjectTypes)
                TestDb.Execute("INSERT INTO ORDER_DOC_LINK_TYPES (ORDER_ID, LINK_TYPE_ID, ALLOW_LINKING, IS_XREF_MANDATORY, PROCESS_XREF_AUTOMATICALLY) VALUES (1, @g, 1, 1, 0)", "g", iGeno);
            List<string> lstListed = new List<string>();
            // Set on the first reference handler, so a later appearance falls through to the
            // default recording and closing.
            bool bAnswered = false;
            try
            {
                return AddThroughScreen(oTools, iGeno, sMain, "CAD-" + iGeno, "Site", out riDocId, f =>
                {
                    // answered once: a handler still open afterwards is closed as any dialog
                    if (!(f is frmReferenceHandler) || bAnswered) return false;
                    bAnswered = true;
                    DataView oView = ((DevExpress.XtraTreeList.TreeList)f.GetType().GetField("xtlXrefs", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).DataSource as DataView;
                    // The handler's tree shows its rows through a DataView; any other data source
                    // leaves lstListed empty instead of throwing.
                    if (oView != null) lstListed.AddRange(oView.Cast<DataRowView>().Select(r => r["FILE_NAME"].ToString()));
                    ((Button)f.GetType().GetField("btnOK", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).PerformClick();
                    return true;
                });
            }
            finally
            {
                // The out list is assigned in finally so the caller gets what was collected even
                // when the add throws, and the link type rows are removed there too, so later
                // tests start without them.
                rlstListed = lstListed;
                TestDb.Execute("DELETE FROM ORDER_DOC_LINK_TYPES WHERE LINK_TYPE_ID = @g", "g", iGeno);
                TestDb.Execute("DELETE FROM DOC_LINK_TYPES WHERE LINK_TYPE_ID = @g", "g", iGeno);
            }
        }

        [Fact]
        public void DrawingsReferencesAreListedAddedAndReferredTo()
        {
            Tools oTools = NewTools();
            List<string> lstListed;
            int iDocId;
            AddDrawing(oTools, true, 1, out lstListed, out iDocId);

            // Single fails unless exactly one listed name is a border reference.
            string sRef = lstListed.Single(s => s.StartsWith("border"));
            Assert.True(iDocId > 0);
            // DOC_INFO_LINKS ties the drawing (IDOC_ID) to the referenced document (X_IDOC_ID),
            // whose stored file name must be the listed reference.
            DataTable oDt = Query(oTools, "SELECT FI.ORIGINAL_F_NAME FROM DOC_INFO_LINKS L JOIN DOC_INFO DI ON DI.IDOC_ID = L.X_IDOC_ID JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE L.IDOC_ID = " + iDocId);
            Assert.Equal(sRef, oDt.Rows.Cast<DataRow>().Single()["ORIGINAL_F_NAME"].ToString());
        }

        // .DWG is a link file type of Settings only: the project links none, so the drawing is added as a file of its own.
        [Fact]
        public void DrawingOfAProjectWithoutLinkTypesIsAddedWithoutItsReferences()
        {
            Tools oTools = NewTools();
            List<string> lstListed;
            int iDocId;
            // Two references are written, so a reference handler shown here would have listed
            // them; the empty list proves it never opened.
            List<string> lstMessages = AddDrawing(oTools, false, 2, out lstListed, out iDocId);

            // "Object reference" is the start of the .NET null reference message; no box may show
            // it.
            Assert.DoesNotContain(lstMessages, s => s.Contains("Object reference"));
            Assert.Empty(lstListed);
            Assert.True(iDocId > 0);
            Assert.Equal(0, Query(oTools, "SELECT X_IDOC_ID FROM DOC_INFO_LINKS WHERE IDOC_ID = " + iDocId).Rows.Count);
        }

        [Fact]
        public void MissingMandatoryPropertyStopsTheSaveWithItsMessage()
        {
            Tools oTools = NewTools();
            // The class marks the description mandatory, and the description passed is empty.
            int iGeno = NewClass(true);
            string sDocNo = "AD-" + iGeno;
            string sFile = Path.Combine(Path.GetTempPath(), sDocNo + ".txt");
            File.WriteAllText(sFile, "content of " + sDocNo);

            int iDocId;
            List<string> lstMessages = AddThroughScreen(oTools, iGeno, sFile, sDocNo, string.Empty, out iDocId);

            // The caption is read from the database, since the field row may have been created
            // earlier with another description.
            string sCaption = Query(oTools, "SELECT FIELD_DESCRIPTION FROM OBJECT_FIELD_MSTR WHERE FIELD_NAME = 'DOC_DESCRIPTION' AND CUSTOMIZE_OBJECT = 0").Rows[0][0].ToString();
            Assert.Contains(lstMessages, s => s.Contains("Value is mandatory for " + sCaption));
            // Nothing is saved: the screen's DocumentID stays 0 and no DOC_INFO row carries the
            // number.
            Assert.Equal(0, iDocId);
            Assert.Equal(0, Query(oTools, "SELECT IDOC_ID FROM DOC_INFO WHERE DOC_NO = '" + sDocNo + "'").Rows.Count);
        }

        [Fact]
        public void DocumentFromATemplateGetsACopyOfTheTemplateFile()
        {
            Tools oTools = NewTools();
            // The same range as NewClass, 700000..799999, used here as file id and template id at
            // once.
            int iId = 700000 + Math.Abs(Guid.NewGuid().GetHashCode() % 100000);
            // The template file lies in the vault itself and is registered in FILE_INDEX by its
            // vault-relative path.
            File.WriteAllText(Path.Combine(oTools.VaultPath, "tpl-" + iId + ".txt"), "template " + iId);
            TestDb.Execute("INSERT INTO FILE_INDEX (FILE_ID, ORIGINAL_F_NAME, FILE_TYPE, VAULT_PATH) VALUES (@f, 'form.txt', '.TXT', @v)", "f", iId, "v", "tpl-" + iId + ".txt");
            // The template header points at that file; its FILE_NAMING_LOGIC is carried into the
            // input row below.
            TestDb.Execute("INSERT INTO TEMPLATE_HDR (TEMPLATE_ID, TEMPLATE_NAME, FILE_ID, PROJECT_DEPENDENT, FILE_NAMING_LOGIC) VALUES (@t, @n, @t, 0, 1)", "t", iId, "n", "Form " + iId);

            DataSet oDsTemplates = null;
            string sErr = string.Empty;
            // The template is read back through DocumentTools, so the input row takes its id, file
            // name and naming logic from that listing.
            Assert.Equal(1, new Document.DocumentTools(ref oTools).GetTemplatesInfo(1, 1, ref oDsTemplates, ref sErr));
            DataRow oTemplate = oDsTemplates.Tables[0].Select("TEMPLATE_ID = " + iId).Single();

            Nucleus_GateWay.cDocument oDoc = new Nucleus_GateWay.cDocument(ref oTools);
            DataSet oDs = null;
            // The gateway's own schema supplies the INPUT_MAIN table, so the new row has every
            // column AddDocument reads.
            oDoc.GetSchema_Document(NucleusEnumerators.Document.Operations.ADD_DOCUMENT, ref oDs, ref sErr);
            DataRow oDr = oDs.Tables["INPUT_MAIN"].NewRow();
            oDr["DOC_NO"] = "TP-" + iId;
            oDr["SHEET_NO"] = "1";
            oDr["TEMPLATE_ID"] = oTemplate["TEMPLATE_ID"];
            oDr["TEMPLATE_FILE_NAME"] = oTemplate["ORIGINAL_F_NAME"];
            oDr["TEMPLATE_FILE_NAME_LOGIC"] = oTemplate["FILE_NAMING_LOGIC"];
            oDs.Tables["INPUT_MAIN"].Rows.Add(oDr);
            // The document is added without the screen; anything but Success fails the test, with
            // the reason left in sErr.
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success, oDoc.AddDocument(ref oDs, ref sErr, false, true));

            DataTable oDt = Query(oTools, "SELECT DI.TEMPLATE_ID, FI.ORIGINAL_F_NAME, FI.VAULT_PATH FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.DOC_NO = 'TP-" + iId + "'");
            Assert.Equal(iId, Convert.ToInt32(oDt.Rows[0]["TEMPLATE_ID"]));
            // The stored name is built from the document number, not from the template's form.txt,
            // and keeps the .txt extension.
            Assert.Equal("TP-" + iId + "10.txt", oDt.Rows[0]["ORIGINAL_F_NAME"].ToString());
            // A vault path other than the template's, holding the same content, shows that the
            // document got a copy of the template file.
            Assert.NotEqual("tpl-" + iId + ".txt", oDt.Rows[0]["VAULT_PATH"].ToString());
            Assert.Equal("template " + iId, File.ReadAllText(Path.Combine(oTools.VaultPath, oDt.Rows[0]["VAULT_PATH"].ToString())));
        }
    }
}
