/*
 * Drives the bulk add, bulk update and bulk attach forms the way a user would, without changing
 * them: private fields are read by name, and private handlers are invoked through reflection as if
 * a button or link were clicked. Every dialog those handlers open is answered by a 200 ms WinForms
 * timer from CloseDialogs, which records each dialog's texts so that a test can assert that no
 * message appeared or that a given one did. Each test makes its names unique with
 * DateTime.Now.Ticks, seeds rows through TestDb, runs the form, and then queries the database
 * through Tools.GetData to check what was stored. The timer must be started before the handler
 * that opens a dialog, because that handler blocks inside the dialog's modal loop and only the
 * timer can end it. A background add is waited for by pumping Application.DoEvents until its
 * worker is idle, and each timer is stopped once its step ends so that it does not answer dialogs
 * of later steps.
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
    /// <summary>Bulk add (as DocumentTools opens it, with the files of a folder) and bulk update (as my documents opens it).</summary>
    public partial class BulkTests
    {
        /// <summary>
        /// Reads a public or private instance field by name; GetField returns null for an unknown
        /// name, so a misspelt field fails here with a NullReferenceException, and private fields
        /// declared only on a base class are not found by this lookup.
        /// </summary>
        static object Field(object o, string sName) { return o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o); }
        /// <summary>
        /// Calls a private instance handler with the object itself as sender and EventArgs.Empty,
        /// as the click event would; the call is synchronous, so it returns only when the handler
        /// ends, including any modal dialog the handler shows.
        /// </summary>
        static void Click(object o, string sHandler) { o.GetType().GetMethod(sHandler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { o, EventArgs.Empty }); }

        /// <summary>Closes every message box or dialog that opens over the tested form, keeping its texts; a save or open dialog is answered with sSaveAs, a question with Yes when bYes; a dialog fAnswer takes is left to it.</summary>
        static Timer CloseDialogs(Form oMain, List<string> lstSeen, string sSaveAs = null, bool bYes = false, Func<Form, bool> fAnswer = null)
        {
            // Dialogs are polled rather than hooked, so one stays open for up to about 200 ms. A
            // WinForms timer ticks on the UI thread, and it also ticks inside a modal dialog's
            // message loop, which is what lets it close dialogs opened by a handler that is still
            // running.
            Timer oTimer = new Timer { Interval = 200 };
            oTimer.Tick += (s, e) =>
            {
                // ToList takes a snapshot because closing forms changes Application.OpenForms
                // while it is walked. When oMain is null, every modal form passes this filter,
                // including a tested form shown with ShowDialog, so fAnswer has to claim that
                // form.
                foreach (Form oFrm in Application.OpenForms.Cast<Form>().Where(f => f != oMain && f.Modal).ToList())
                {
                    // A form for which fAnswer returns true counts as handled: it is neither
                    // recorded nor closed here. When fAnswer returns false, the form falls through
                    // to the default handling below.
                    if (fAnswer != null && fAnswer(oFrm)) continue;
                    // a message box paints its text itself: it is kept in a field of the box
                    Button oSave = oFrm.Controls.OfType<Button>().FirstOrDefault(c => c.Text == "Save" || c.Text == "Open");
                    // A save or open dialog is recognised by a button labelled Save or Open. It
                    // gets the path only when sSaveAs is given; otherwise it is recorded and
                    // closed with OK like any message box.
                    if (sSaveAs != null && oSave != null)
                    {
                        // The exact-type test passes over ComboBox subclasses and keeps only the
                        // editable drop-down that holds the file name; First throws when the
                        // dialog has no such box.
                        oFrm.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = sSaveAs;
                        oSave.PerformClick();
                        continue;
                    }
                    // The record joins the text of every child control with every string field
                    // declared on the form's own type, separated by spaces. Tests search these
                    // records with Contains, because the order of the parts is not fixed.
                    lstSeen.Add(string.Join(" ", oFrm.Controls.Cast<Control>().Select(c => c.Text)
                        .Concat(oFrm.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(oFrm)))));
                    // Setting DialogResult ends the modal loop. Yes is given only when bYes is set
                    // and the form has a Yes button; every other dialog gets OK.
                    oFrm.DialogResult = bYes && oFrm.Controls.OfType<Button>().Any(c => c.Text == "Yes") ? DialogResult.Yes : DialogResult.OK;
                }
            };
            // The caller owns the timer and must Stop it; it is not disposed here.
            oTimer.Start();
            return oTimer;
        }

        /// <summary>
        /// The tests read the folder's rows from the grid as soon as this returns, so the folder,
        /// the add type and the class must all be set before Show.
        /// </summary>
        static frmBulkDocumentHandling OpenBulkAdd(Tools oTools, string sFolder, int iGenoKey, string sGenealogy)
        {
            // The constructor takes Tools by reference, so the local copy is passed with ref.
            frmBulkDocumentHandling oForm = new frmBulkDocumentHandling(ref oTools);
            // SFiles holds one entry, the folder itself, which eImportFromFolder expands into one
            // grid row per file.
            oForm.SFiles = new[] { sFolder };
            oForm.EAddFileType = Enumerators.AddFileType.eImportFromFolder;
            // The genealogy key and its string give the rows their document class;
            // RowWithoutItsDocumentClassIsRefused passes 0 and "" to leave the rows without one.
            oForm.iExGenoKey = iGenoKey;
            oForm.sGenealogyString = sGenealogy;
            oForm.Show();
            return oForm;
        }

        /// <summary>A Tools logged in as ADMIN with the file icons loaded, as the shell makes it.</summary>
        static Tools LoggedIn()
        {
            // A fresh Tools on the test database; tests that need no user (most of the grid tests)
            // stop at this step.
            Tools oTools = TestDb.NewTools();
            string sErr = "";
            // LogIn returns 1 on success and leaves its error text in sErr, so a failed login
            // stops the test here.
            Assert.Equal(1, Shell.Login.LogIn(ref oTools, "ADMIN", ref sErr));
            // The file icons are loaded as the shell loads them; the null argument is passed
            // exactly as the shell passes it.
            oTools.LoadFilesIcons(null);
            return oTools;
        }

        /// <summary>
        /// Gives a new folder in the temp directory, made unique by the tick count, with one text
        /// file per name.
        /// </summary>
        static string NewFolder(params string[] asNames)
        {
            string sFolder = Path.Combine(Path.GetTempPath(), "bulk" + DateTime.Now.Ticks);
            Directory.CreateDirectory(sFolder);
            // Each file holds its own name as text; for example, NewFolder("A5") creates A5.txt
            // containing "A5".
            foreach (string s in asNames) File.WriteAllText(Path.Combine(sFolder, s + ".txt"), s);
            return sFolder;
        }

        /// <summary>
        /// Four files are added with a number typed for two of them; the two rows without a number
        /// must be reported as failed, and only the numbered two may reach the database.
        /// </summary>
        [Fact]
        public void BulkAddStoresBothDocumentsAndTheirFilesAndRefusesTheRowsWithoutNumber()
        {
            Tools oTools = TestDb.NewTools();
            // The stamp keeps this run's file names and document numbers apart from earlier runs
            // that used the same test database.
            string sStamp = DateTime.Now.Ticks.ToString();
            List<string> lstSeen = new List<string>();
            using (frmBulkDocumentHandling oForm = OpenBulkAdd(oTools, NewFolder("A" + sStamp, "B" + sStamp, "C" + sStamp, "D" + sStamp), 1, "DOC"))
            {
                // oDsGrid is the form's data set, and its Documents table backs the grid, so edits
                // made to its rows are what the add reads.
                DataTable oDt = ((DataSet)Field(oForm, "oDsGrid")).Tables["Documents"];
                // One row per file of the folder.
                Assert.Equal(4, oDt.Rows.Count);
                foreach (DataRow oDr in oDt.Rows)
                {
                    // C and D are left without a number (no Numbering Options)
                    if (oDr["FILE_NAME"].ToString().StartsWith("A") || oDr["FILE_NAME"].ToString().StartsWith("B"))
                        oDr["DOCUMENT_NO"] = "BLK-" + Path.GetFileNameWithoutExtension(oDr["FILE_NAME"].ToString());
                    // Every row is given a title, so a missing number is the only reason left for
                    // a row to be refused.
                    oDr["DOCUMENT_DESC"] = "bulk " + oDr["FILE_NAME"];
                }
                // Started before the click, so it can answer the messages that the add shows.
                Timer oTimer = CloseDialogs(oForm, lstSeen);
                Click(oForm, "tbnAddtoWrench_Click");
                while (((System.ComponentModel.BackgroundWorker)Field(oForm, "bgwAddDocument")).IsBusy) Application.DoEvents();
                // Stopped once the add has ended, so it cannot close dialogs of later steps.
                oTimer.Stop();
                // Rows that neither succeeded nor were added, sorted by file name, are reduced to
                // "first letter, IS_SUCCESS, COMMENTS"; C and D must each carry the
                // mandatory-number comment.
                Assert.Equal(new[] { "C 0 Document number is mandatory; it can't be empty.", "D 0 Document number is mandatory; it can't be empty." },
                    oDt.Select("IS_SUCCESS = 0 AND DOCUMENT_ADDED = 0", "FILE_NAME").Select(r => r["FILE_NAME"].ToString().Substring(0, 1) + " " + r["IS_SUCCESS"] + " " + r["COMMENTS"]));
            }
            DataSet oDs = new DataSet(); string sErr = "";
            // The '_' in the LIKE pattern matches exactly one character, so A to D of this run all
            // match, yet only the rows that have a DOC_INFO entry come back.
            oTools.GetData(oTools.Native, new[] { "*,SELECT D.DOC_NO FROM DOC_INFO D INNER JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE F.ORIGINAL_F_NAME LIKE '_" + sStamp + ".txt' ORDER BY 1" }, ref oDs, ref sErr);
            // Only the two numbered files were stored, each under its typed number; ORDER BY 1
            // fixes the order.
            Assert.Equal(new[] { "BLK-A" + sStamp, "BLK-B" + sStamp }, oDs.Tables[0].Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }

        /// <summary>
        /// Two rows are added; one fails validation before the save. The test checks that the
        /// successful save of the other row does not mark the failed row as added.
        /// </summary>
        [Fact]
        public void RowRefusedBeforeSavingStaysFailedWhenTheOthersAreSaved()
        {
            Tools oTools = TestDb.NewTools();
            string sStamp = DateTime.Now.Ticks.ToString();
            List<string> lstSeen = new List<string>();
            using (frmBulkDocumentHandling oForm = OpenBulkAdd(oTools, NewFolder("E" + sStamp, "F" + sStamp), 1, "DOC"))
            {
                DataTable oDt = ((DataSet)Field(oForm, "oDsGrid")).Tables["Documents"];
                foreach (DataRow oDr in oDt.Rows)
                {
                    // Both rows get a valid number, so the end-of-life date is the only thing that
                    // differs between them.
                    oDr["DOCUMENT_NO"] = "BLK-" + Path.GetFileNameWithoutExtension(oDr["FILE_NAME"].ToString());
                    // F's end of life is no date, so SaveDoc refuses F before the gateway saves E
                    if (oDr["FILE_NAME"].ToString().StartsWith("F")) oDr["END_OF_LIFE"] = "no date";
                }
                // Answers every dialog the add raises with OK and records it.
                Timer oTimer = CloseDialogs(oForm, lstSeen);
                Click(oForm, "tbnAddtoWrench_Click");
                while (((System.ComponentModel.BackgroundWorker)Field(oForm, "bgwAddDocument")).IsBusy) Application.DoEvents();
                oTimer.Stop();
                // Exactly one failed row, F, and its DOCUMENT_ADDED stays 0; E must not appear
                // among the failed rows.
                Assert.Equal(new[] { "F 0 0" }, oDt.Select("IS_SUCCESS = 0").Select(r => r["FILE_NAME"].ToString().Substring(0, 1) + " " + r["IS_SUCCESS"] + " " + r["DOCUMENT_ADDED"]));
            }
        }

        /// <summary>
        /// Values typed in the Properties dialog must be written into every selected grid row.
        /// </summary>
        [Fact]
        public void ValuesOfThePropertiesDialogReachTheSelectedRows()
        {
            Tools oTools = TestDb.NewTools();
            string sStamp = DateTime.Now.Ticks.ToString();
            List<string> lstSeen = new List<string>();
            using (frmBulkDocumentHandling oForm = OpenBulkAdd(oTools, NewFolder("P" + sStamp), 1, "DOC"))
            {
                ((DevExpress.XtraGrid.Views.Grid.GridView)Field(oForm, "gvDocuments")).SelectAll();
                // Properties: a number and a title typed in the dialog, then OK Close
                Timer oTimer = CloseDialogs(oForm, lstSeen, null, false, f =>
                {
                    // Any other dialog falls through to the default handling and is recorded.
                    if (!(f is frmDocProperties)) return false;
                    // Find searches all nested controls because the second argument is true; [0]
                    // throws if the dialog has no such control.
                    f.Controls.Find("txtDocNo", true)[0].Text = "BLK-P" + sStamp;
                    f.Controls.Find("txtDocDesc", true)[0].Text = "from the dialog";
                    ((Button)f.Controls.Find("btnOKClose", true)[0]).PerformClick();
                    // Claimed, so CloseDialogs neither records this dialog nor overrides its
                    // result.
                    return true;
                });
                // The link handler shows the dialog modally, so this call returns only after OK
                // Close has run.
                oForm.GetType().GetMethod("navBarItemProperties_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oForm, new object[] { oForm, null });
                oTimer.Stop();
                DataRow oDr = ((DataSet)Field(oForm, "oDsGrid")).Tables["Documents"].Rows[0];
                // Number and title from the dialog are both in the row.
                Assert.Equal("BLK-P" + sStamp + " from the dialog", oDr["DOCUMENT_NO"] + " " + oDr["DOCUMENT_DESC"]);
                // No message box appeared during the whole step.
                Assert.Empty(lstSeen);
            }
        }

        /// <summary>
        /// A row whose level has no document class must be refused with message M_2596, and nothing
        /// may be stored.
        /// </summary>
        [Fact]
        public void RowWithoutItsDocumentClassIsRefused()
        {
            Tools oTools = TestDb.NewTools();
            string sStamp = DateTime.Now.Ticks.ToString();
            List<string> lstSeen = new List<string>();
            // Key 0 and an empty genealogy string leave the row without a class.
            using (frmBulkDocumentHandling oForm = OpenBulkAdd(oTools, NewFolder("M" + sStamp), 0, ""))
            {
                DataRow oDr = ((DataSet)Field(oForm, "oDsGrid")).Tables["Documents"].Rows[0];
                oDr["DOCUMENT_NO"] = "BLK-M" + sStamp;
                Timer oTimer = CloseDialogs(oForm, lstSeen);
                // The row's MESSAGE is read right after Click returns, without waiting for
                // bgwAddDocument, so the refusal has to happen in the click handler itself.
                Click(oForm, "tbnAddtoWrench_Click");
                oTimer.Stop();
                // The same message text appears both in the row and in a dialog the user saw.
                Assert.Equal(WMsg.MsgManager.GetMessage("M_2596"), oDr["MESSAGE"].ToString());
                Assert.Contains(lstSeen, s => s.Contains(WMsg.MsgManager.GetMessage("M_2596")));
            }
            DataSet oDs = new DataSet(); string sErr = "";
            // No document was created under the number.
            oTools.GetData(oTools.Native, new[] { "*,SELECT IDOC_ID FROM DOC_INFO WHERE DOC_NO = 'BLK-M" + sStamp + "'" }, ref oDs, ref sErr);
            Assert.Empty(oDs.Tables[0].Rows);
        }

        /// <summary>
        /// A list value copied from the top row of a sorted grid must carry its list id to every
        /// target row, whatever the row's position in the data table.
        /// </summary>
        [Fact]
        public void ListValueDraggedDownASortedGridTakesItsIdToTheRowsItLandsOn()
        {
            Tools oTools = TestDb.NewTools();
            string sStamp = DateTime.Now.Ticks.ToString();
            using (frmBulkDocumentHandling oForm = OpenBulkAdd(oTools, NewFolder("A" + sStamp, "B" + sStamp, "C" + sStamp), 1, "DOC"))
            {
                DataTable oDt = ((DataSet)Field(oForm, "oDsGrid")).Tables["Documents"];
                // A list-of-values property is held in two columns: the shown text (CHAR_1) and
                // its id (CHAR_1_LOV_ID).
                oDt.Columns.Add("CHAR_1", typeof(string));
                oDt.Columns.Add("CHAR_1_LOV_ID", typeof(string));
                // Titles 3, 2, 1 in data order, so an ascending sort by title shows the rows in
                // reverse order.
                for (int i = 0; i < 3; i++) oDt.Rows[i]["DOCUMENT_DESC"] = (3 - i).ToString();
                // Only data row 2, which the sorted grid shows on top, has the value Red with id
                // 7.
                oDt.Rows[2]["CHAR_1"] = "Red";
                oDt.Rows[2]["CHAR_1_LOV_ID"] = "7";
                // sorted by title the grid shows the rows upside down; the value is dragged from the top row over all three
                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)Field(oForm, "gvDocuments");
                oView.Columns["DOCUMENT_DESC"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                oView.SelectAll();
                // The source is the CHAR_1 cell at row handle 0, the top row of the sorted view;
                // the grid control is passed next. The trailing 1 is passed as the form expects
                // it.
                object[] aArgs = { new[] { new DevExpress.XtraGrid.Views.Base.GridCell(0, new DevExpress.XtraGrid.Columns.GridColumn { FieldName = "CHAR_1" }) }, Field(oForm, "grdDocuments"), 1 };
                oForm.GetType().GetMethod("DuplicateCellValue", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oForm, aArgs);
                // All three rows in data order, the source row included, end with both the text
                // and its id, so the id follows the value and not the row's data index.
                Assert.Equal(new[] { "Red 7", "Red 7", "Red 7" }, oDt.Rows.Cast<DataRow>().Select(r => r["CHAR_1"] + " " + r["CHAR_1_LOV_ID"]));
            }
        }

        /// <summary>
        /// A mail handed over by the correspondence module, when the user chooses to add it and its
        /// attachments as documents, opens bulk add with three rows that are all stored once
        /// numbered.
        /// </summary>
        [Fact]
        public void MailAndItsAttachmentsChosenAsDocumentsAreAddedInBulk()
        {
            Tools oTools = LoggedIn();
            string sErr = "";
            string sStamp = DateTime.Now.Ticks.ToString(), sFolder = NewFolder("MA" + sStamp, "MB" + sStamp);
            // a correspondence class for the user, and the prompt of how a mail is added
            int iCorrGeno = 700000 + (int)(DateTime.Now.Ticks % 100000);
            // Parameters follow the SQL as name and value pairs; the level code and description
            // reuse the same string.
            TestDb.Execute("INSERT INTO GENEALOGY (GENO_KEY, GENEALOGY_STRING, OBJECT, PARENT_GENO_KEY, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, IS_HIDDEN_IN_TREE) VALUES (@g, @c, 0, 0, 1, @c, @c, 0)", "g", iCorrGeno, "c", "M" + iCorrGeno);
            TestDb.Execute("INSERT INTO DP_LEVEL_DOC (GENO_KEY, GENO_CORRES, REVISION_SERIES_ID) VALUES (@g, 1, 1)", "g", iCorrGeno);
            // Makes the add ask how a mail is to be added, which brings up frmPromptMailChoice.
            TestDb.Execute("UPDATE CONFIG_DOC SET PROMPT_MAIL_CHOICE = 1");
            // the mail as the correspondence module hands it over: one mail and its two attachments, saved as files
            string sMailFile = Path.Combine(sFolder, "ML" + sStamp + ".msg");
            // The mail file holds only its body text.
            File.WriteAllText(sMailFile, "Please send the pump layout.");
            DataSet oDsMail = new DataSet();
            DataTable oDtMail = oDsMail.Tables.Add("MailDetails");
            foreach (string sCol in new[] { "MAILID", "MAILFILEPATH", "SUBJECT", "SenderName", "TO", "CC", "ReceivedTime" }) oDtMail.Columns.Add(sCol);
            // MAILID 5 ties this mail to its attachment rows below.
            oDtMail.Rows.Add(5, sMailFile, "Pump query", "site@example.com", "docs@example.com", "", DateTime.Now.ToString());
            DataTable oDtAtt = oDsMail.Tables.Add("Attachments");
            foreach (string sCol in new[] { "MAILID", "ATTACHMENTFILEPATH", "FileName" }) oDtAtt.Columns.Add(sCol);
            // The attachments are the two files NewFolder created, MA and MB of this run.
            foreach (string s in new[] { "MA", "MB" }) oDtAtt.Rows.Add(5, Path.Combine(sFolder, s + sStamp + ".txt"), s + sStamp + ".txt");

            // the user chooses the mail and its attachments as documents, numbers the three rows of bulk add and adds them
            List<string> lstSeen = new List<string>();
            bool bSaving = false, bSaved = false;
            string sMailRow = "";
            // oMain is null because the bulk form here is modal: it reaches fAnswer too and is
            // driven from there.
            Timer oTimer = CloseDialogs(null, lstSeen, null, false, f =>
            {
                if (f is WMsg.frmPromptMailChoice)
                {
                    // Single throws unless the dialog has exactly one FlowLayoutPanel; the fourth
                    // radio button of that panel is the choice this test relies on.
                    f.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<RadioButton>().ElementAt(3).Checked = true;
                    // Setting DialogResult ends the prompt's modal loop.
                    f.DialogResult = DialogResult.OK;
                    return true;
                }
                if (!(f is frmBulkDocumentHandling)) return false;
                // Only the first tick that sees the bulk form numbers the rows and schedules the
                // add; later ticks wait for the add to end.
                if (!bSaving)
                {
                    bSaving = true;
                    // The mail's row is found by its file name; its subject and sender columns
                    // must come from SUBJECT and SenderName.
                    DataRow oDrMail = ((DataSet)Field(f, "oDsGrid")).Tables["Documents"].Select("FILE_NAME = 'ML" + sStamp + ".msg'").Single();
                    sMailRow = oDrMail["MAIL_SUBJECT"] + " " + oDrMail["MAIL_FROM"];
                    foreach (DataRow oDr in ((DataSet)Field(f, "oDsGrid")).Tables["Documents"].Rows)
                        oDr["DOCUMENT_NO"] = "ML-" + Path.GetFileNameWithoutExtension(oDr["FILE_NAME"].ToString());
                    // BeginInvoke runs the click from the form's message loop once this tick has
                    // returned; bSaved turns true only after the handler returns.
                    f.BeginInvoke((Action)(() => { Click(f, "tbnAddtoWrench_Click"); bSaved = true; }));
                }
                else if (bSaved && !((System.ComponentModel.BackgroundWorker)Field(f, "bgwAddDocument")).IsBusy) f.Close();
                // Every tick claims the bulk form, so CloseDialogs never closes it with OK.
                return true;
            });
            // ShowMailOption is set through the initializer, before Add runs.
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools) { ShowMailOption = true };
            int iDocId = -1, iWorkflow = 0, iMailId = 0;
            string sGroup = "";
            // Blocks until the bulk form is closed by the timer, then returns 1 on success.
            int iRet = oDocTools.Add(1, ref iDocId, ref iWorkflow, true, ref oDsMail, -1, -1, ref sGroup, 1, 1, ref iMailId, -1, "", ref sErr);
            oTimer.Stop();
            Assert.Equal(1, iRet);
            Assert.True(bSaved);
            // Subject and sender reached the mail row.
            Assert.Equal("Pump query site@example.com", sMailRow);
            DataSet oDs = new DataSet();
            oTools.GetData(oTools.Native, new[] { "*,SELECT D.DOC_NO FROM DOC_INFO D INNER JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE D.DOC_NO IN ('ML-ML" + sStamp + "', 'ML-MA" + sStamp + "', 'ML-MB" + sStamp + "')" }, ref oDs, ref sErr);
            // The mail and both of its attachments were stored under their ML- numbers.
            Assert.Equal(3, oDs.Tables[0].Rows.Count);
        }

        /// <summary>
        /// Like Click, but with null event args, as the link handlers are invoked here.
        /// </summary>
        static void LinkClick(object o, string sHandler) { o.GetType().GetMethod(sHandler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { o, null }); }

        /// <summary>Add to Vault, waiting for the add to end (the dialogs it shows closed by the caller's timer).</summary>
        static void AddToVault(frmBulkDocumentHandling oForm)
        {
            // The add runs on bgwAddDocument, so the click returns while the add may still be
            // running.
            Click(oForm, "tbnAddtoWrench_Click");
            while (((System.ComponentModel.BackgroundWorker)Field(oForm, "bgwAddDocument")).IsBusy) Application.DoEvents();
        }

        /// <summary>
        /// GetData must return 1, so a failing query fails the test here instead of handing back an
        /// empty table.
        /// </summary>
        static DataTable Query(Tools oTools, string sSql)
        {
            DataSet oDs = new DataSet(); string sErr = "";
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*," + sSql }, ref oDs, ref sErr));
            return oDs.Tables[0];
        }

        /// <summary>
        /// A sheet size picked in the Properties dialog must be stored with the document.
        /// </summary>
        [Fact]
        public void SheetSizeChosenInThePropertiesIsSaved()
        {
            Tools oTools = TestDb.NewTools();
            string sStamp = DateTime.Now.Ticks.ToString();
            using (frmBulkDocumentHandling oForm = OpenBulkAdd(oTools, NewFolder("S" + sStamp), 1, "DOC"))
            {
                ((DevExpress.XtraGrid.Views.Grid.GridView)Field(oForm, "gvDocuments")).SelectAll();
                Timer oTimer = CloseDialogs(oForm, new List<string>(), null, false, f =>
                {
                    if (!(f is frmDocProperties)) return false;
                    f.Controls.Find("txtDocNo", true)[0].Text = "BLK-S" + sStamp;
                    // The size is chosen by its shown text.
                    f.Controls.Find("cboSS", true)[0].Text = "A1";
                    ((Button)f.Controls.Find("btnOKClose", true)[0]).PerformClick();
                    return true;
                });
                LinkClick(oForm, "navBarItemProperties_LinkClicked");
                // Dialogs raised by the add are answered by the same timer.
                AddToVault(oForm);
                oTimer.Stop();
            }
            // The stored size code is joined back to its description; Rows[0] throws if nothing
            // was stored.
            Assert.Equal("A1", Query(oTools, "SELECT S.SHT_DESC FROM DOC_INFO D INNER JOIN DOC_SIZE_MSTR S ON S.SHT_SIZE = D.SHEET_SIZE WHERE D.DOC_NO = 'BLK-S" + sStamp + "'").Rows[0][0]);
        }

        /// <summary>
        /// A row that already holds user revision B must show B in the Properties dialog and keep
        /// it after OK.
        /// </summary>
        [Fact]
        public void UserRevisionOfTheRowsIsShownAndKeptByTheProperties()
        {
            Tools oTools = TestDb.NewTools();
            string sStamp = DateTime.Now.Ticks.ToString();
            string sShown = null;
            DataTable oDt;
            using (frmBulkDocumentHandling oForm = OpenBulkAdd(oTools, NewFolder("R" + sStamp), 1, "DOC"))
            {
                oDt = ((DataSet)Field(oForm, "oDsGrid")).Tables["Documents"];
                // The internal and the user revision are both set, so the dialog has a consistent
                // row to show.
                oDt.Rows[0]["REV_NO"] = "B";
                oDt.Rows[0]["USER_REV_NO"] = "B";
                ((DevExpress.XtraGrid.Views.Grid.GridView)Field(oForm, "gvDocuments")).SelectAll();
                Timer oTimer = CloseDialogs(oForm, new List<string>(), null, false, f =>
                {
                    if (!(f is frmDocProperties)) return false;
                    // a save that fails leaves the dialog open: it is cancelled
                    if (sShown != null) { f.DialogResult = DialogResult.Cancel; return true; }
                    // Reads what the dialog shows before OK is pressed.
                    sShown = f.Controls.Find("cboUserRevNo", true)[0].Text;
                    ((Button)f.Controls.Find("btnOKClose", true)[0]).PerformClick();
                    return true;
                });
                LinkClick(oForm, "navBarItemProperties_LinkClicked");
                oTimer.Stop();
                Assert.Equal("B", sShown);
                // OK Close did not overwrite the row's user revision.
                Assert.Equal("B", oDt.Rows[0]["USER_REV_NO"].ToString());
            }
        }

        /// <summary>
        /// Numbering Options numbers the unnumbered rows from the level's template, and the add
        /// marks those numbers as used.
        /// </summary>
        [Fact]
        public void RowsWithoutNumberGetTheLevelsNumbersMarkedUsed()
        {
            Tools oTools = LoggedIn();
            string sStamp = DateTime.Now.Ticks.ToString();
            List<string> lstNumbers;
            using (frmBulkDocumentHandling oForm = OpenBulkAdd(oTools, NewFolder("N" + sStamp, "O" + sStamp), 1, "DOC"))
            {
                ((DevExpress.XtraGrid.Views.Grid.GridView)Field(oForm, "gvDocuments")).SelectAll();
                // Numbering Options with the level's template, OK Close
                List<string> lstSeen = new List<string>();
                bool bAnswered = false;
                Timer oTimer = CloseDialogs(oForm, lstSeen, null, false, f =>
                {
                    if (!(f is frmDocumentNumberGeneration)) return false;
                    // BeginInvoke clicks OK Close from the dialog's own loop after the tick
                    // returns; bAnswered makes sure this is scheduled only once.
                    if (!bAnswered) f.BeginInvoke((Action)(() => ((Button)f.Controls.Find("btnOKClose", true)[0]).PerformClick()));
                    // Returns true on every tick, so CloseDialogs never closes this dialog with
                    // OK.
                    return bAnswered = true;
                });
                LinkClick(oForm, "navBarItemNumbOptions_LinkClicked");
                // Numbering raised no message.
                Assert.Empty(lstSeen);
                // The generated numbers are captured before the add, to find the documents
                // afterwards.
                lstNumbers = ((DataSet)Field(oForm, "oDsGrid")).Tables["Documents"].Rows.Cast<DataRow>().Select(r => r["DOCUMENT_NO"].ToString()).ToList();
                AddToVault(oForm);
                oTimer.Stop();
            }
            // The template used here gives numbers of the form DOC-<current year>-...
            Assert.All(lstNumbers, s => Assert.StartsWith("DOC-" + DateTime.Now.Year + "-", s));
            // The number table is joined on the number and on the document id, so only numbers
            // tied to these documents count.
            DataTable oDt = Query(oTools, "SELECT N.STATUS FROM DOC_INFO D INNER JOIN NGEN_NUMBER_DETAILS N ON N.GEN_NO = D.DOC_NO AND N.OBJECT_ID = D.IDOC_ID WHERE D.DOC_NO IN ('" + string.Join("','", lstNumbers) + "')");
            // Status 1 for both numbers.
            Assert.Equal(new[] { "1", "1" }, oDt.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }

        /// <summary>
        /// A template is generated, filled with one row per local file, saved, imported back into
        /// bulk add and added.
        /// </summary>
        [Fact]
        public void TemplateFilledWithTwoFilesIsImportedAndAdded()
        {
            Tools oTools = LoggedIn();
            string sStamp = DateTime.Now.Ticks.ToString(), sFolder = NewFolder("T" + sStamp, "U" + sStamp), sErr = "";
            string sFile = Path.Combine(sFolder, "bulkadd.xlsx");
            // No folder is given, so the grid starts empty and is filled only by the import.
            using (frmBulkDocumentHandling oForm = new frmBulkDocumentHandling(ref oTools))
            {
                oForm.Show();
                // sFile answers both the save dialog of the template and the open dialog of the
                // import.
                Timer oTimer = CloseDialogs(oForm, new List<string>(), sFile);
                LinkClick(oForm, "navBarItemGenTemplt_LinkClicked");
                // the user fills two rows of the sheet, one per local file
                DataSet oDsSheet = new DataSet();
                AppLink.ExcelInterface oExcel = new AppLink.ExcelInterface(ref oTools);
                // The template is read back into a data set keyed by sheet name;
                // GetExcelDataToDataSetSSG returns 1 on success.
                Assert.Equal(1, oExcel.GetExcelDataToDataSetSSG(sFile, ref oDsSheet));
                // the genealogy list (lookup sheet IP) holds the level where the user may add
                Assert.Equal(new[] { "DOC" }, oDsSheet.Tables["IP"].Rows.Cast<DataRow>().Select(r => r["GENEALOGY_STRING"].ToString()));
                DataTable oDt = oDsSheet.Tables["Documents"];
                foreach (string s in new[] { "T", "U" })
                {
                    DataRow oDr = oDt.NewRow();
                    // The columns are the sheet's own headers, so the rows must use those names.
                    oDr["Genealogy"] = "DOC"; oDr["Document Number"] = "BLK-" + s + sStamp; oDr["Internal Revision Number"] = "0";
                    oDr["Sheet Number"] = "1"; oDr["Sheet Size"] = "A2"; oDr["File Path"] = Path.Combine(sFolder, s + sStamp + ".txt");
                    oDt.Rows.Add(oDr);
                }
                // Writes the data set back to sFile with its columns in their current order; sFile
                // is passed by ref as well.
                Assert.Equal(1, oExcel.GenerateExcelTemplateFroBulkDocumentUsingSSG(sFile, null, oDsSheet, null, string.Join(",", oDt.Columns.Cast<DataColumn>().Select(c => c.ColumnName)), "", 0, ref sFile, ref sErr));
                LinkClick(oForm, "navBarItemBulkImprt_LinkClicked");
                while (((System.ComponentModel.BackgroundWorker)Field(oForm, "bgwFileUploadExcel")).IsBusy) Application.DoEvents();
                // Both filled rows became grid rows.
                Assert.Equal(2, ((DevExpress.XtraGrid.Views.Grid.GridView)Field(oForm, "gvDocuments")).RowCount);
                AddToVault(oForm);
                oTimer.Stop();
            }
            DataTable oDtDocs = Query(oTools, "SELECT F.ORIGINAL_F_NAME, S.SHT_DESC FROM DOC_INFO D INNER JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID INNER JOIN DOC_SIZE_MSTR S ON S.SHT_SIZE = D.SHEET_SIZE WHERE D.DOC_NO IN ('BLK-T" + sStamp + "', 'BLK-U" + sStamp + "') ORDER BY D.DOC_NO");
            // Each file was stored under its own number with sheet size A2.
            Assert.Equal(new[] { "T" + sStamp + ".txt A2", "U" + sStamp + ".txt A2" }, oDtDocs.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]));
        }

        /// <summary>
        /// The custom attribute view groups the grid by gcDocgen and changes the button text; the
        /// normal view undoes both.
        /// </summary>
        [Fact]
        public void UpdateCustomSwitchesToTheCustomAttributeViewAndBack()
        {
            Tools oTools = TestDb.NewTools();
            using (frmBulkDocumentHandling oForm = OpenBulkAdd(oTools, NewFolder("V" + DateTime.Now.Ticks), 1, "DOC"))
            {
                DevExpress.XtraGrid.Columns.GridColumn gcDocgen = (DevExpress.XtraGrid.Columns.GridColumn)Field(oForm, "gcDocgen");
                Click(oForm, "tbnUpdateCustom_Click");
                // GroupIndex 0 means the grid is grouped by that column, and the custom view menu
                // item is checked.
                Assert.Equal("Switch to Normal View 0 True", ((ToolStripButton)Field(oForm, "tbnUpdateCustom")).Text + " " + gcDocgen.GroupIndex + " " + ((ToolStripMenuItem)Field(oForm, "tsiCustomAttributeView")).Checked);
                Click(oForm, "tsiNormalView_Click");
                // GroupIndex -1 means it is no longer grouped.
                Assert.Equal("Switch to Custom Attributes View -1 True", ((ToolStripButton)Field(oForm, "tbnUpdateCustom")).Text + " " + gcDocgen.GroupIndex + " " + ((ToolStripMenuItem)Field(oForm, "tsiNormalView")).Checked);
            }
        }

        /// <summary>iCount documents (two unless told) of the seeded class, numbered sPrefix0-sStamp, sPrefix1-sStamp and on, titled "old title", with the revisions an add gives.</summary>
        static List<int> NewDocuments(string sPrefix, string sStamp, int iCount = 2)
        {
            // Ids of one call are consecutive.
            List<int> lstDocs = new List<int>();
            for (int i = 0; i < iCount; i++)
            {
                // For example, with ticks mod 100000 = 12345 and iCount 2, the ids are 880000 +
                // 24690 + 0 = 904690 and 904691; a larger iCount spreads the ids of calls made at
                // different times.
                int iDocId = 880000 + (int)(DateTime.Now.Ticks % 100000) * iCount + i;
                // Each document gets its own file row under the same id.
                TestDb.Execute("INSERT INTO FILE_INDEX (FILE_ID, ORIGINAL_F_NAME, FILE_TYPE, DOC_TYPE) VALUES (@i, 'u.txt', '.TXT', '0')", "i", iDocId);
                // Numbers are sPrefix + index + "-" + sStamp, e.g. BLK-U0-<stamp>, with user
                // revision series 1 at value "0".
                TestDb.Execute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, DOC_DESCRIPTION, GENO_KEY, INT_REV_NO, FILE_ID, REV_SERIES_ID, SHEET_NO, USER_REV_NO_VALUE, USER_REV_NO_INDEX, USER_REV_SERIES_ID) VALUES (@i, @n, 'old title', 1, 0, @i, 1, '1', '0', 0, 1)",
                    "i", iDocId, "n", sPrefix + i + "-" + sStamp);
                // Revision 0 of each document, so an update has a revision row to work on.
                TestDb.Execute("INSERT INTO DOC_INFO_REV (IDOC_ID, INT_REV_NO, DOC_NO, DOC_DESCRIPTION) VALUES (@i, 0, @n, 'old title')", "i", iDocId, "n", sPrefix + i + "-" + sStamp);
                lstDocs.Add(iDocId);
            }
            return lstDocs;
        }

        /// <summary>A bulk update sheet (.xlsx) that gives the documents of NewDocuments(sPrefix, sStamp) the title "imported title".</summary>
        static string NewTitleSheet(Tools oTools, List<int> lstDocs, string sPrefix, string sStamp)
        {
            // Headers as the bulk update sheet names them; Unique ID carries the document id.
            string[] asHeaders = { "Unique ID", "Document Number", "Genealogy", "Sheet Number", "Document Description" };
            DataSet oDsSheet = new DataSet();
            DataTable oDtSheet = oDsSheet.Tables.Add("Documents");
            foreach (string s in asHeaders) oDtSheet.Columns.Add(s);
            // Row i names document i with the number NewDocuments gave it.
            for (int i = 0; i < lstDocs.Count; i++) oDtSheet.Rows.Add(lstDocs[i], sPrefix + i + "-" + sStamp, "DOC", "1", "imported title");
            string sFile = Path.Combine(Path.GetTempPath(), "bulkimport" + sPrefix + sStamp + ".xlsx"), sErr = "";
            // GenerateExcelTemplateFroBulkDocumentUsingSSG must return 1; the path may be changed
            // through its ref argument, and the changed path is returned.
            Assert.Equal(1, new AppLink.ExcelInterface(ref oTools).GenerateExcelTemplateFroBulkDocumentUsingSSG(sFile, null, oDsSheet, null, string.Join(",", asHeaders), "", 0, ref sFile, ref sErr));
            return sFile;
        }

        /// <summary>
        /// Titles edited in the bulk update grid must reach DOC_INFO for both documents.
        /// </summary>
        [Fact]
        public void BulkUpdateChangesTheTitleOfTwoDocuments()
        {
            Tools oTools = TestDb.NewTools();
            string sStamp = DateTime.Now.Ticks.ToString();
            List<int> lstDocs = NewDocuments("BLK-U", sStamp);
            List<string> lstSeen = new List<string>();
            using (frmBulkDocumentUpdate oForm = new frmBulkDocumentUpdate(ref oTools))
            {
                // The ids must be set before Show, which loads one row per document.
                oForm.DocIDList = lstDocs;
                oForm.Show();
                var gv = (DevExpress.XtraGrid.Views.Grid.GridView)Field(oForm, "gvDocuments");
                Assert.Equal(2, gv.RowCount);
                for (int h = 0; h < gv.RowCount; h++)
                {
                    // SELECTED 1 marks the row for the update.
                    gv.SetRowCellValue(h, "SELECTED", 1);
                    gv.SetRowCellValue(h, "DOCUMENT_DESC", "new title");
                }
                Timer oTimer = CloseDialogs(oForm, lstSeen);
                Click(oForm, "tbnUpdatetoWrench_Click");
                oTimer.Stop();
                // Message M_878 was shown after the update.
                Assert.Contains(lstSeen, s => s.Contains(WMsg.MsgManager.GetMessage("M_878")));
                // The grid is emptied once the update is done.
                Assert.Equal(0, gv.RowCount);
            }
            DataSet oDs = new DataSet(); string sErr = "";
            // The '_' stands for the single digit of the index, 0 or 1.
            oTools.GetData(oTools.Native, new[] { "*,SELECT IDOC_ID FROM DOC_INFO WHERE DOC_NO LIKE 'BLK-U_-" + sStamp + "' AND DOC_DESCRIPTION = 'new title'" }, ref oDs, ref sErr);
            Assert.Equal(2, oDs.Tables[0].Rows.Count);
        }

        /// <summary>Opens bulk update for the documents, ticks each row, lets fEdit edit it (the view and its row handle)
        /// and updates them, answering the messages.</summary>
        static void UpdateInBulk(Tools oTools, List<int> lstDocs, Action<DevExpress.XtraGrid.Views.Grid.GridView, int> fEdit)
        {
            using (frmBulkDocumentUpdate oForm = new frmBulkDocumentUpdate(ref oTools))
            {
                oForm.DocIDList = lstDocs;
                oForm.Show();
                var gv = (DevExpress.XtraGrid.Views.Grid.GridView)Field(oForm, "gvDocuments");
                // Row handles 0 to RowCount - 1 cover every loaded row.
                for (int h = 0; h < gv.RowCount; h++)
                {
                    gv.SetRowCellValue(h, "SELECTED", 1);
                    fEdit(gv, h);
                }
                // Every message is answered with OK, and none is checked.
                Timer oTimer = CloseDialogs(oForm, new List<string>());
                Click(oForm, "tbnUpdatetoWrench_Click");
                oTimer.Stop();
            }
        }

        /// <summary>
        /// A custom property edited per row must be saved per document, not copied from one row to
        /// the rest.
        /// </summary>
        [Fact]
        public void BulkUpdateGivesEachDocumentItsOwnCustomValue()
        {
            Tools oTools = TestDb.NewTools();
            string sStamp = DateTime.Now.Ticks.ToString();
            // Property ids from 800000 to 899999, drawn at random for each run.
            int iCharId = Math.Abs(Guid.NewGuid().GetHashCode() % 100000) + 800000;
            // A property in the custom master whose FIELD_NAME is the column the grid shows.
            TestDb.Execute("INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, FIELD_NAME, DATA_TYPE, LOV_TYPE) VALUES (@c, 'Bulk test grade', 'CHAR_BULK_GRADE', 0, 0)", "c", iCharId);
            // The id is reused as the class id, and the class holds the property as optional.
            TestDb.Execute("INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID, IS_MANDATORY, IS_OBSOLETE) VALUES (@c, @c, 0, 0)", "c", iCharId);
            // Links the class to object type 1, the seeded level, so bulk update shows the
            // property.
            TestDb.Execute("INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK (O_C_LINK_ID, OBJ_TYPE_ID, CLASS_ID, OBJ_TYPE) VALUES (@c, 1, @c, 0)", "c", iCharId);
            TestDb.Execute("INSERT INTO CUSTOM_OBJECT_TYPE_CHAR_LINK (CHAR_ID, OBJECT_TYPE, FIELD_NAME) VALUES (@c, 0, 'CHAR_BULK_GRADE')", "c", iCharId);
            // The values are stored in this column; IF NOT EXISTS lets reruns pass.
            TestDb.Execute("ALTER TABLE CUSTOM_DOC_CHAR_DETAILS ADD COLUMN IF NOT EXISTS CHAR_BULK_GRADE citext");
            List<int> lstDocs = NewDocuments("BLK-C", sStamp);
            // Each value includes its own document id, so a value copied between rows would break
            // the comparison.
            UpdateInBulk(oTools, lstDocs, (gv, h) => gv.SetRowCellValue(h, "CHAR_BULK_GRADE", "grade " + gv.GetDataRow(h)["IDOC_ID"]));
            // the seeded level keeps no custom property for the other tests
            TestDb.Execute("DELETE FROM CUSTOM_OBJ_TYPE_CLASS_LINK WHERE O_C_LINK_ID = @c", "c", iCharId);
            DataSet oDs = new DataSet(); string sErr = "";
            oTools.GetData(oTools.Native, new[] { "*,SELECT OBJECT_ID, CHAR_BULK_GRADE FROM CUSTOM_DOC_CHAR_DETAILS WHERE OBJECT_ID IN (" + string.Join(",", lstDocs) + ")" }, ref oDs, ref sErr);
            // Both sides are sorted, because the query fixes no order.
            Assert.Equal(lstDocs.Select(i => "grade " + i).OrderBy(v => v), oDs.Tables[0].Rows.Cast<DataRow>().Select(r => r["CHAR_BULK_GRADE"].ToString()).OrderBy(v => v));
        }

        [Fact]
        public void BulkUpdateOfOneRowMoreThanABatchChangesTheLastRowToo()
        {
            Tools oTools = TestDb.NewTools();
            string sStamp = DateTime.Now.Ticks.ToString();
            // 501 documents, one row more than a batch as the test's name puts it, so the last row
            // ends up on its own.
            List<int> lstDocs = NewDocuments("BLK-L", sStamp, 501);
            UpdateInBulk(oTools, lstDocs, (gv, h) => gv.SetRowCellValue(h, "DOCUMENT_DESC", "new title"));
            DataSet oDs = new DataSet(); string sErr = "";
            // '%' because the index runs up to 500, more than the one character '_' would match.
            oTools.GetData(oTools.Native, new[] { "*,SELECT IDOC_ID FROM DOC_INFO WHERE DOC_NO LIKE 'BLK-L%-" + sStamp + "' AND DOC_DESCRIPTION = 'new title'" }, ref oDs, ref sErr);
            Assert.Equal(501, oDs.Tables[0].Rows.Count);
        }

        [Fact]
        public void SheetImportedIntoBulkUpdateChangesTheTitles()
        {
            Tools oTools = TestDb.NewTools();
            string sStamp = DateTime.Now.Ticks.ToString(), sErr = "";
            List<int> lstDocs = NewDocuments("BLK-I", sStamp);
            string sFile = NewTitleSheet(oTools, lstDocs, "BLK-I", sStamp);
            List<string> lstSeen = new List<string>();
            using (frmBulkDocumentUpdate oForm = new frmBulkDocumentUpdate(ref oTools))
            {
                oForm.DocIDList = lstDocs;
                oForm.Show();
                // sFile answers the open dialog, and bYes answers the import's questions with Yes.
                Timer oTimer = CloseDialogs(oForm, lstSeen, sFile, true);
                // BulkImport takes no arguments and reads the sheet chosen in the open dialog.
                oForm.GetType().GetMethod("BulkImport", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oForm, null);
                Assert.Equal(2, ((DevExpress.XtraGrid.Views.Grid.GridView)Field(oForm, "gvDocuments")).RowCount);
                // The update writes the imported titles.
                Click(oForm, "tbnUpdatetoWrench_Click");
                oTimer.Stop();
            }
            DataSet oDs = new DataSet();
            oTools.GetData(oTools.Native, new[] { "*,SELECT IDOC_ID FROM DOC_INFO WHERE DOC_NO LIKE 'BLK-I_-" + sStamp + "' AND DOC_DESCRIPTION = 'imported title'" }, ref oDs, ref sErr);
            Assert.Equal(2, oDs.Tables[0].Rows.Count);
        }

        [Fact]
        public void SheetOfDocumentsWithoutUserRevisionSeriesIsImported()
        {
            Tools oTools = TestDb.NewTools();
            string sStamp = DateTime.Now.Ticks.ToString();
            List<int> lstDocs = NewDocuments("BLK-N", sStamp);
            // Clears the user revision fields of both documents; the import must still work.
            TestDb.Execute("UPDATE DOC_INFO SET USER_REV_NO_VALUE = NULL, USER_REV_NO_INDEX = NULL, USER_REV_SERIES_ID = NULL WHERE IDOC_ID IN (@a, @b)", "a", lstDocs[0], "b", lstDocs[1]);
            string sFile = NewTitleSheet(oTools, lstDocs, "BLK-N", sStamp);
            using (frmBulkDocumentUpdate oForm = new frmBulkDocumentUpdate(ref oTools))
            {
                oForm.DocIDList = lstDocs;
                oForm.Show();
                Timer oTimer = CloseDialogs(oForm, new List<string>(), sFile, true);
                oForm.GetType().GetMethod("BulkImport", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oForm, null);
                oTimer.Stop();
                var gv = (DevExpress.XtraGrid.Views.Grid.GridView)Field(oForm, "gvDocuments");
                // The imported title is in the first grid row.
                Assert.Equal("imported title", gv.GetDataRow(0)["DOCUMENT_DESC"].ToString());
            }
        }

        [Fact]
        public void TemplateOfTheSeededDocumentsWithItsRequiredColumnsIsImportedBack()
        {
            Tools oTools = TestDb.NewTools();
            string sFile = Path.Combine(Path.GetTempPath(), "bulkexport" + DateTime.Now.Ticks + ".xlsx");
            List<string> lstSeen = new List<string>();
            bool bChosen = false;
            using (frmBulkDocumentUpdate oForm = new frmBulkDocumentUpdate(ref oTools))
            {
                // Ids of the seeded documents.
                oForm.DocIDList = new List<int> { 1, 2, 3 };
                oForm.Show();
                // Generate Template with the columns the selector requires, then Bulk Import of that file (nothing is updated)
                Timer oTimer = CloseDialogs(oForm, lstSeen, sFile, true, f =>
                {
                    // Matched by type name, because the selector's type is not referenced here.
                    if (f.GetType().Name != "frmExportTemplateSelector") return false;
                    // Later ticks leave the selector alone while its OK runs.
                    if (bChosen) return true;
                    bChosen = true;
                    ((RadioButton)f.Controls.Find("rbChooseColumns", true)[0]).Checked = true;
                    f.Controls.Find("txtSavePath", true)[0].Text = Path.GetTempPath();
                    // OK is clicked from the selector's own loop after the tick.
                    f.BeginInvoke((Action)(() => ((Button)f.Controls.Find("btnOk", true)[0]).PerformClick()));
                    return true;
                });
                oForm.GetType().GetMethod("navBarItemGenTempltOptions_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oForm, new object[] { oForm, null });
                // The template just written is imported without changes, so no document is
                // updated.
                oForm.GetType().GetMethod("BulkImport", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oForm, null);
                oTimer.Stop();
                var gv = (DevExpress.XtraGrid.Views.Grid.GridView)Field(oForm, "gvDocuments");
                Assert.Equal(3, gv.RowCount);
                // IS_IMPORTED 1 marks a row that came from the sheet.
                Assert.Equal("1", gv.GetDataRow(0)["IS_IMPORTED"].ToString());
            }
        }

        [Fact]
        public void SheetOfTheColumnsInViewIsImportedBack()
        {
            Tools oTools = TestDb.NewTools();
            string sFile = Path.Combine(Path.GetTempPath(), "bulkview" + DateTime.Now.Ticks + ".xlsx");
            using (frmBulkDocumentUpdate oForm = new frmBulkDocumentUpdate(ref oTools))
            {
                oForm.DocIDList = new List<int> { 1, 2 };
                oForm.Show();
                // Generate Template with "Export columns in view" (the selector's default), then Bulk Import of that file
                bool bChosen = false;
                Timer oTimer = CloseDialogs(oForm, new List<string>(), sFile, true, f =>
                {
                    if (f.GetType().Name != "frmExportTemplateSelector") return false;
                    // The selector's default option is kept; OK is scheduled only on the first
                    // tick.
                    if (!bChosen) f.BeginInvoke((Action)(() => ((Button)f.Controls.Find("btnOk", true)[0]).PerformClick()));
                    return bChosen = true;
                });
                oForm.GetType().GetMethod("navBarItemGenTempltOptions_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oForm, new object[] { oForm, null });
                oForm.GetType().GetMethod("BulkImport", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oForm, null);
                oTimer.Stop();
                var gv = (DevExpress.XtraGrid.Views.Grid.GridView)Field(oForm, "gvDocuments");
                Assert.Equal("1", gv.GetDataRow(0)["IS_IMPORTED"].ToString());
            }
            DataSet oDsSheet = new DataSet();
            // The exported sheet is read back to check its content.
            Assert.Equal(1, new AppLink.ExcelInterface(ref oTools).GetExcelDataToDataSetSSG(sFile, ref oDsSheet));
            // The second sheet row holds the number the test expects for the second document.
            Assert.Equal("DOC-0002", oDsSheet.Tables[0].Rows[1]["Document Number"].ToString());
        }

        [Fact]
        public void ExportedTemplateHoldsTheChosenColumns()
        {
            Tools oTools = TestDb.NewTools();
            string sFile;
            List<string> lstSeen = new List<string>();
            using (frmBulkDocumentHandling oForm = new frmBulkDocumentHandling(ref oTools))
            {
                oForm.Show();
                Timer oTimer = CloseDialogs(oForm, lstSeen, Path.Combine(Path.GetTempPath(), "bulktemplate" + DateTime.Now.Ticks + ".xlsx"));
                // The second argument is the comma-separated list of columns for the template; the
                // other values are passed as the form's callers pass them.
                object[] aArgs = { 1, "Genealogy,Document Number,Sheet Number", false, "", -1 };
                Assert.Equal(1, oForm.GetType().GetMethod("GenerateExcelTemplateDocuments_New", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oForm, aArgs));
                oTimer.Stop();
                // sFilePath holds the path the template was saved to.
                sFile = oForm.sFilePath;
            }
            DataSet oDsSheet = new DataSet();
            Assert.Equal(1, new AppLink.ExcelInterface(ref oTools).GetExcelDataToDataSetSSG(sFile, ref oDsSheet));
            // The first three columns of the sheet follow the chosen list in order.
            Assert.Equal(new[] { "Genealogy", "Document Number", "Sheet Number" }, oDsSheet.Tables[0].Columns.Cast<DataColumn>().Take(3).Select(c => c.ColumnName));
        }

        /// <summary>Documents of NewDocuments whose revision is sRev (version 1, FILE_COMPOSITION 0, as an add gives them), as the workspace hands them to the bulk attach: DOC_DESCRIPTION named DOC_DESC.</summary>
        static DataTable SelectedForAttach(Tools oTools, List<int> lstDocs, string sRev)
        {
            // Revision, version and composition are set on each document, as the form reads them
            // from the row.
            foreach (int iDocId in lstDocs) TestDb.Execute("UPDATE DOC_INFO SET REV_NO_VALUE = @r, VERSION_NO = 1, FILE_COMPOSITION = 0 WHERE IDOC_ID = @i", "r", sRev, "i", iDocId);
            // DOC_DESCRIPTION is aliased as DOC_DESC and rows are ordered by id.
            return Query(oTools, "SELECT D.IDOC_ID, D.DOC_NO, D.DOC_DESCRIPTION AS DOC_DESC, D.CLIENT_DOC_NO, D.INT_REV_NO, D.VERSION_NO, F.ORIGINAL_F_NAME, F.FILE_TYPE FROM DOC_INFO D INNER JOIN FILE_INDEX F ON F.FILE_ID = D.FILE_ID WHERE D.IDOC_ID IN (" + string.Join(", ", lstDocs) + ") ORDER BY D.IDOC_ID");
        }

        /// <summary>One rule in the rules dialog: the property sProperty of a document, read from the start of the name to its first '_'; then OK.</summary>
        static void RuleUpToTheFirstUnderscore(Form oFrm, string sProperty)
        {
            ((Button)Field(oFrm, "btnAADD")).PerformClick();
            // After Add, row 0 is taken to be the new rule, so the grid must start empty.
            var oView = (DevExpress.XtraGrid.Views.Grid.GridView)Field(oFrm, "gvAdvanced");
            // The end marker whose description is "_"; Single throws unless exactly one item has
            // it.
            var oTo = ((DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox)Field(oFrm, "rpiTo")).Items.Cast<DevExpress.XtraEditors.Controls.ImageComboBoxItem>().Single(i => i.Description == "_");
            // The rule reads the property from the start of the name up to this marker.
            oView.SetRowCellValue(0, "NUMBER_TO", oTo.Value);
            oView.SetRowCellValue(0, "OBJECT_PROPERTIES", sProperty);
            ((Button)Field(oFrm, "btnOKClose")).PerformClick();
        }

        /// <summary>Bulk attach of comment files as the workspace opens it for the documents of dtDocs: the advanced option with one rule on sProperty, then the folder; gives the rows' file and status, in the order of their numbers.</summary>
        static string[] CommentFilesMatchedByRule(Tools oTools, DataTable dtDocs, string sProperty, string sFolder, List<string> lstSeen)
        {
            // Stays null if the steps never ran.
            string[] asRows = null;
            // Opened for comment attachments on the given documents; the first two values are
            // passed as the workspace passes them.
            using (frmBulkAttachSpector oForm = new frmBulkAttachSpector(false, ref oTools, 1, (int)Shared.Document.Attachment.FormName.Comments, dtDocs))
            {
                // bWorkSpace is set before ShowDialog, as the workspace sets it.
                oForm.bWorkSpace = true;
                bool bStarted = false, bRuled = false;
                Timer oTimer = CloseDialogs(null, lstSeen, null, false, f =>
                {
                    // A folder browser is recognised by a private field named owner that refers to
                    // the FolderBrowserDialog; any other form yields null.
                    FolderBrowserDialog oBrowse = f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) as FolderBrowserDialog;
                    // The chosen folder is accepted through the dialog's accept button.
                    if (oBrowse != null) { oBrowse.SelectedPath = sFolder; f.AcceptButton.PerformClick(); return true; }
                    if (f is frmAdvanceNumberingOption)
                    {
                        // The rule is entered once, from the rules dialog's own loop.
                        if (!bRuled) f.BeginInvoke((Action)(() => RuleUpToTheFirstUnderscore(f, sProperty)));
                        return bRuled = true;
                    }
                    // Forms other than the attach form and these dialogs are recorded and closed.
                    if (f != oForm) return false;
                    // the steps run from the message loop, so that the timer answers the dialogs they open
                    if (!bStarted) oForm.BeginInvoke((Action)(() =>
                    {
                        ((RadioButton)Field(oForm, "rdbtnAdvancedOption")).PerformClick();
                        LinkLabel oLink = (LinkLabel)Field(oForm, "lnklblAdvancedOption");
                        // LinkLabel has no public way to click a link, so its protected
                        // OnLinkClicked is raised with the first link.
                        typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oLink, new object[] { new LinkLabelLinkClickedEventArgs(oLink.Links[0]) });
                        ((Button)Field(oForm, "btnSelectFolder")).PerformClick();
                        // Rows are sorted by number and reduced to "matched file, status".
                        asRows = ((DataTable)Field(oForm, "oDtSelectedDoc")).Rows.Cast<DataRow>().OrderBy(r => r["DOC_NO"].ToString()).Select(r => r["MATCH_ASSO_FILE"] + " " + r["STATUS"]).ToArray();
                        // Closing the form ends its ShowDialog.
                        oForm.Close();
                    }));
                    return bStarted = true;
                });
                // Blocks; everything inside it is driven by the timer.
                oForm.ShowDialog();
                oTimer.Stop();
            }
            return asRows;
        }

        [Fact]
        public void CommentFilesWhoseNumbersHoldAnApostropheAreMatchedToTheirDocuments()
        {
            Tools oTools = LoggedIn();
            string sStamp = DateTime.Now.Ticks.ToString();
            // The apostrophe in the numbers must survive the matching lookups.
            List<int> lstDocs = NewDocuments("BLK-O'B", sStamp);
            // Each file is the number plus "_c1", so the rule up to the first underscore yields
            // the number.
            string sFolder = NewFolder("BLK-O'B0-" + sStamp + "_c1", "BLK-O'B1-" + sStamp + "_c1");
            List<string> lstSeen = new List<string>();
            string[] asRows = CommentFilesMatchedByRule(oTools, SelectedForAttach(oTools, lstDocs, "A"), "<<Document Number>>", sFolder, lstSeen);
            Assert.Empty(lstSeen);
            // Both files are matched to their documents, and no message appeared.
            Assert.Equal(new[] { "BLK-O'B0-" + sStamp + "_c1.txt Matched", "BLK-O'B1-" + sStamp + "_c1.txt Matched" }, asRows);
        }

        // The documents' rules list names a document's revision "<<Internal Revision Number>>".
        [Fact]
        public void CommentFileIsMatchedByTheRevisionRuleToTheDocumentOfThatRevision()
        {
            Tools oTools = LoggedIn();
            string sStamp = DateTime.Now.Ticks.ToString();
            List<int> lstDocs = NewDocuments("BLK-RV", sStamp);
            // The first document is at revision A, which no file names.
            DataTable dtDocs = SelectedForAttach(oTools, lstDocs.Take(1).ToList(), "A");
            // The second is at revision R + stamp, which the single file names before its
            // underscore.
            dtDocs.Merge(SelectedForAttach(oTools, lstDocs.Skip(1).ToList(), "R" + sStamp));
            List<string> lstSeen = new List<string>();
            string[] asRows = CommentFilesMatchedByRule(oTools, dtDocs, "<<Internal Revision Number>>", NewFolder("R" + sStamp + "_c1"), lstSeen);
            Assert.Empty(lstSeen);
            // In number order, the first document has no file and stays Unmatched; the second is
            // Matched to the file.
            Assert.Equal(new[] { " Unmatched", "R" + sStamp + "_c1.txt Matched" }, asRows);
        }

        // Bulk attach of specter files as a program's own module opens it (load from the utility, no documents chosen): the rules
        // dialog first, then its folder; each file's rule value and each subfolder's name are looked up in the vault.
        [Fact]
        public void SpecterFileIsMatchedByTheRevisionRuleBesideASubfolder()
        {
            Tools oTools = LoggedIn();
            string sStamp = DateTime.Now.Ticks.ToString();
            List<int> lstDocs = NewDocuments("BLK-SP", sStamp);
            // Only the first document gets revision R + stamp; the second keeps its values from
            // NewDocuments.
            SelectedForAttach(oTools, lstDocs.Take(1).ToList(), "R" + sStamp);
            string sFolder = NewFolder("R" + sStamp + "_s1");
            // A subfolder beside the file; its name is looked up too.
            Directory.CreateDirectory(Path.Combine(sFolder, "S" + sStamp));
            List<string> lstSeen = new List<string>();
            string[] asRows = null;
            bool bRulesGiven = false, bFolderGiven = false;
            // No documents are chosen: the table is empty.
            using (frmBulkAttachSpector oForm = new frmBulkAttachSpector(false, ref oTools, 0, 1, new DataTable()))
            {
                Timer oTimer = CloseDialogs(null, lstSeen, null, false, f =>
                {
                    FolderBrowserDialog oBrowse = f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) as FolderBrowserDialog;
                    // bFolderGiven records that the folder has been chosen, which the step below
                    // waits for.
                    if (oBrowse != null) { oBrowse.SelectedPath = sFolder; f.AcceptButton.PerformClick(); return bFolderGiven = true; }
                    if (f is frmAdvanceNumberingOption)
                    {
                        if (!bRulesGiven) f.BeginInvoke((Action)(() =>
                        {
                            ((RadioButton)Field(f, "rdbAdvance")).PerformClick();
                            RuleUpToTheFirstUnderscore(f, "<<Internal Revision Number>>");
                        }));
                        return bRulesGiven = true;
                    }
                    if (f != oForm) return false;
                    // the form shows itself once the files are matched
                    if (bFolderGiven && oForm.Visible && asRows == null)
                    {
                        // Each row reduced to "file, document id, status".
                        asRows = ((DataTable)Field(oForm, "oDtSelectedDoc")).Rows.Cast<DataRow>().Select(r => r["MATCH_ASSO_FILE"] + " " + r["IDOC_ID"] + " " + r["STATUS"]).ToArray();
                        oForm.Close();
                    }
                    return true;
                });
                oForm.ShowDialog();
                oTimer.Stop();
            }
            Assert.Empty(lstSeen);
            // One row: the file matched to the first document; the subfolder added no row.
            Assert.Equal(new[] { "R" + sStamp + "_s1.txt " + lstDocs[0] + " Matched" }, asRows);
        }
    }
}
