/*
 * Drives the document details screen end to end against a test database. Each test logs in, adds a
 * document through the same gateway calls the add-document screen uses, opens frmDocDetails
 * through DocumentTools.Show, and runs the form's private handlers by reflection. OnScreen is the
 * hub: a UI-thread timer waits for the details form to become visible, posts the test's action
 * onto it, and records the text of every other modal form. It fills those dialogs through an
 * answer callback and closes the screen once the action has returned. Results are then checked by
 * querying the database through Tools.GetData and by reading files back out of the per-login
 * temporary vault.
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
    // The document details screen, opened as DocumentTools.Show opens it.
    public class DocDetailsTests
    {
        /// <summary>
        /// Builds a Tools from the test database, points its vault at a fresh folder and logs in;
        /// the assert requires LogIn to return 1. The login defaults to ADMIN, the name later
        /// asserts compare against (checkout owner, scan requester, operation log user).
        /// </summary>
        private static Tools LoggedIn(string sLogin = "ADMIN")
        {
            Tools oTools = TestDb.NewTools();
            // The GUID in "N" form (32 hex digits, no dashes) gives every Tools its own empty
            // vault, so files left by one test are never found by another.
            oTools.VaultPath = Path.Combine(Path.GetTempPath(), "docdetails-vault-" + Guid.NewGuid().ToString("N"));
            string sErr = "";
            // LogIn takes Tools by ref, so the instance returned is whatever the login left in the
            // variable.
            Assert.Equal(1, Shell.Login.LogIn(ref oTools, sLogin, ref sErr));
            return oTools;
        }

        /// <summary>
        /// Runs one raw SELECT on the Native connection and returns the first table of the result.
        /// A failing statement fails the test here, so callers index Rows[0] directly wherever
        /// their query is sure to return a row.
        /// </summary>
        private static DataTable Query(Tools oTools, string sSql)
        {
            DataSet oDs = new DataSet();
            string sErr = "";
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*, " + sSql }, ref oDs, ref sErr));
            return oDs.Tables[0];
        }

        // A document with its file in the vault, saved as the add-document screen saves it; returns its id.
        private static int AddDocument(Tools oTools, string sDocNo, string sExt = ".txt", string sContent = "pump layout")
        {
            // The source file is named after the document number, so FILE_NAME becomes DOC_NO plus
            // the extension; later tests rely on that name, e.g. a viewer title of
            // "DD-xxxxxxxx.txt" or a specter named "DD-xxxxxxxx_specter.pdf".
            string sPath = Path.Combine(Path.GetTempPath(), sDocNo + sExt), sUrl = "", sErr = "";
            File.WriteAllText(sPath, sContent);
            int iEncrypted = 0;
            // The upload must come first: it stores the file in the vault and fills sUrl and
            // iEncrypted, and sUrl becomes the row's FILE_URL below.
            Assert.Equal(1, new Nucleus_GateWay.cFileManager(ref oTools).UploadFile(sPath, ref sUrl, ref iEncrypted, ref sErr, 1, null));
            Nucleus_GateWay.cDocument oDoc = new Nucleus_GateWay.cDocument(ref oTools);
            DataSet oDs = null;
            // The ADD_DOCUMENT schema supplies the empty INPUT_MAIN table whose columns are filled
            // below; the new row is taken from it so it has exactly the layout AddDocument reads.
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success, oDoc.GetSchema_Document(NucleusEnumerators.Document.Operations.ADD_DOCUMENT, ref oDs, ref sErr));
            DataRow oDr = oDs.Tables["INPUT_MAIN"].NewRow();
            // Ensures DOC_NO and DOC_DESCRIPTION have display rows (group General, editable,
            // visible); NOT EXISTS keeps repeated calls from inserting duplicates. These rows put
            // both fields into the property grid that PropertyRow and ApplyProperty search.
            foreach (string sField in new[] { "DOC_NO", "DOC_DESCRIPTION" })
                TestDb.Execute("INSERT INTO DOC_PROPERTIES_DISPLAY (FIELD_NAME, FIELD_DESC, GROUP_NAME, DATA_TYPE, IS_LOV, IS_EDITABLE, IS_VISIBLE, SEQUENCE, IS_FOR_CORRESPONDENCE, GROUP_SEQUENCE) " +
                    "SELECT @f, @f, 'General', 0, 0, 1, 1, 1, 0, 1 WHERE NOT EXISTS (SELECT 1 FROM DOC_PROPERTIES_DISPLAY WHERE FIELD_NAME = @f)", "f", sField);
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
            oDr["ORDER_ID"] = 1;
            oDs.Tables["INPUT_MAIN"].Rows.Add(oDr);
            // On success AddDocument writes the new id back into the same INPUT_MAIN row, which is
            // why the id is read from the data set rather than queried.
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success, oDoc.AddDocument(ref oDs, ref sErr, true, true));
            return Convert.ToInt32(oDs.Tables["INPUT_MAIN"].Rows[0]["IDOC_ID"]);
        }

        // Shows the document through DocumentTools.Show (as a routed document when a workspace row is given); once the
        // screen is up, vAction runs on it, dialogs it raises are filled by vAnswer, when given, and answered OK if vAnswer
        // did not answer them, and the screen is closed. Returns the texts of those dialogs.
        private static List<string> OnScreen(Tools oTools, int iDocId, Action<Form> vAction, Action<Form> vAnswer = null, DataSet oDsWorkspace = null)
        {
            // One entry per dialog seen, in the order they appeared, each as "title: message
            // control-texts".
            List<string> lstMessages = new List<string>();
            // bStarted makes the action run only once; bDone, set when the action ends, tells the
            // next tick to close the screen.
            bool bStarted = false, bDone = false;
            // A Windows Forms timer ticks on the UI thread inside the message loop that keeps Show
            // from returning, so its handler can read and close forms directly; it polls every 200
            // ms.
            Timer oTimer = new Timer { Interval = 200 };
            oTimer.Tick += (s, e) =>
            {
                // Dialogs are looked at before the details form, so a modal dialog raised by the
                // action is answered instead of blocking it forever. One dialog is handled per
                // tick and the handler returns, so stacked dialogs are answered on successive
                // ticks, 200 ms apart.
                foreach (Form oFrm in Application.OpenForms)
                {
                    if (oFrm.Modal && !(oFrm is frmDocDetails))
                    {
                        // The message text comes from a private msgbox_text field when the
                        // dialog's type has one; otherwise the ?. leaves that part empty and the
                        // dialog is recorded by its control texts alone.
                        lstMessages.Add(oFrm.Text + ": " + oFrm.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(oFrm) + " " + string.Join(" ", GetTexts(oFrm)));
                        vAnswer?.Invoke(oFrm);
                        // The answer callback may set DialogResult itself (e.g. No) or click a
                        // button that sets it; only when it is still None is OK forced, which ends
                        // the modal dialog.
                        if (oFrm.DialogResult == DialogResult.None) oFrm.DialogResult = DialogResult.OK;
                        return;
                    }
                }
                foreach (Form oFrm in Application.OpenForms)
                {
                    // Only a visible details form counts, so ticks that come before Show has put
                    // the form up do nothing.
                    if (!(oFrm is frmDocDetails) || !oFrm.Visible) continue;
                    // After the action has finished the timer is stopped and the screen closed,
                    // which lets Show return to the test.
                    if (bDone) { oTimer.Stop(); oFrm.Close(); return; }
                    if (bStarted) return;
                    bStarted = true;
                    // Run outside the tick: a timer does not tick again while its handler waits on a dialog.
                    Form oShown = oFrm;
                    // BeginInvoke queues the action on the UI thread after this tick returns;
                    // while it waits on a dialog, the following ticks can answer that dialog. The
                    // finally sets bDone even when the action throws, so the screen is still
                    // closed.
                    oShown.BeginInvoke(new Action(() => { try { vAction(oShown); } finally { bDone = true; } }));
                    return;
                }
            };
            // The timer has to be running before Show, since Show does not return until the screen
            // is closed.
            oTimer.Start();
            string sErr = "";
            // Without a workspace row the plain overload opens the document; with one, the routed
            // overload gets the row set and false. Either must return 1, and the finally stops the
            // timer even when Show throws, so it cannot act on the forms of a later test.
            try { Assert.Equal(1, oDsWorkspace == null ? new Document.DocumentTools(ref oTools).Show(iDocId, ref sErr) : new Document.DocumentTools(ref oTools).Show(iDocId, oDsWorkspace, false, ref sErr)); }
            finally { oTimer.Stop(); }
            // bDone is still false only if the action never ran, that is, the details form never
            // became visible; the message carries sErr and every dialog recorded, which usually
            // name the reason.
            Assert.True(bDone, "the details screen did not open: " + sErr + " " + string.Join(" | ", lstMessages));
            return lstMessages;
        }

        // Mono's open-file dialog gets the file typed into its name box and is opened; a confirmation is
        // answered Yes; the add-attachment dialog is confirmed with OK.
        private static void AnswerAttachmentDialogs(Form oDlg, string sFile)
        {
            // Lists every nested control once. First every plain ComboBox with an editable text
            // box gets sFile (the exact type check skips derived combo types). Then the first
            // button reading Yes or Open, or OK on frmAddAssoicated, is clicked and the method
            // returns, so at most one button is clicked per dialog. Given "", it only confirms;
            // dialogs with none of these buttons are closed with OK by OnScreen.
            List<Control> lstCtls = AllControls(oDlg);
            foreach (Control oCtl in lstCtls)
                if (oCtl.GetType() == typeof(ComboBox) && ((ComboBox)oCtl).DropDownStyle == ComboBoxStyle.DropDown) oCtl.Text = sFile;
            foreach (Control oCtl in lstCtls)
                if (oCtl is Button && (oCtl.Text == "Yes" || oCtl.Text == "Open" || (oDlg is frmAddAssoicated && oCtl.Text == "OK"))) { ((Button)oCtl).PerformClick(); return; }
        }

        /// <summary>
        /// Depth-first walk: each control is listed before its own children, so the whole tree
        /// under a form comes back, not just its top level.
        /// </summary>
        private static List<Control> AllControls(Control oCtl)
        {
            List<Control> lstCtls = new List<Control>();
            foreach (Control oChild in oCtl.Controls) { lstCtls.Add(oChild); lstCtls.AddRange(AllControls(oChild)); }
            return lstCtls;
        }

        /// <summary>
        /// The same depth-first walk, yielding nonempty texts lazily; OnScreen uses it to put a
        /// dialog's labels and button captions into its recorded message.
        /// </summary>
        private static IEnumerable<string> GetTexts(Control oCtl)
        {
            foreach (Control oChild in oCtl.Controls)
            {
                if (oChild.Text.Length > 0) yield return oChild.Text;
                foreach (string s in GetTexts(oChild)) yield return s;
            }
        }

        // The index of the property's row in the grid's data source, or -1.
        private static int PropertyIndex(Form oFrm, string sFieldName)
        {
            // Controls.Find with true searches nested containers; [0] throws if the grid is not on
            // the form.
            var oGrid = (DevExpress.XtraGrid.GridControl)oFrm.Controls.Find("grdDocProperties", true)[0];
            DataView oDv = (DataView)oGrid.DataSource;
            // The index is a position in the DataView, i.e. in the view's order after any sort or
            // filter, which is what GetRowHandle in ApplyProperty takes.
            for (int i = 0; i < oDv.Count; i++)
                if (oDv[i]["FIELD_NAME"].ToString() == sFieldName) return i;
            return -1;
        }

        /// <summary>
        /// Returns the DataRow behind the view row, so writes to it (such as KEY_FIELD) go straight
        /// into the grid's table; null when the field is not listed.
        /// </summary>
        private static DataRow PropertyRow(Form oFrm, string sFieldName)
        {
            var oGrid = (DevExpress.XtraGrid.GridControl)oFrm.Controls.Find("grdDocProperties", true)[0];
            int i = PropertyIndex(oFrm, sFieldName);
            return i < 0 ? null : ((DataView)oGrid.DataSource)[i].Row;
        }

        private static void Click(Form oFrm, string sHandler)
        {
            // Calls a private handler of frmDocDetails as if its control had raised it: the form
            // is the sender and the event args are null. An exception inside the handler comes
            // back wrapped in TargetInvocationException.
            typeof(frmDocDetails).GetMethod(sHandler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oFrm, new object[] { oFrm, null });
        }

        [Fact]
        public void TheDocumentsDetailsLoadIntoTheScreen()
        {
            Tools oTools = LoggedIn();
            string sDocNo = "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int iDocId = AddDocument(oTools, sDocNo);
            string sShownNo = null, sShownDesc = null;
            // Both reads use ?. so a property missing from the grid gives null and fails the
            // assert below, not the action.
            OnScreen(oTools, iDocId, oFrm =>
            {
                sShownNo = PropertyRow(oFrm, "DOC_NO")?["VALUE"].ToString();
                sShownDesc = PropertyRow(oFrm, "DOC_DESCRIPTION")?["VALUE"].ToString();
            });
            Assert.Equal(sDocNo, sShownNo);
            Assert.Equal("Pump layout", sShownDesc);
        }

        [Fact]
        public void CheckOutFromTheScreenMarksTheDocumentCheckedOut()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // The check-out handler is run on a document nobody has checked out.
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "navBarItemCheckOut_LinkClicked"));
            DataSet oDs = null;
            string sErr = "";
            Assert.Equal(1, new Document.DocumentTools(ref oTools).Get_DocumentCheckoutDetails(iDocId, ref oDs, ref sErr));
            // COUT_BY is compared trimmed and ignoring case (the true argument).
            Assert.Equal("ADMIN", oDs.Tables[0].Rows[0]["COUT_BY"].ToString().Trim(), true);
        }

        [Fact]
        public void UndoCheckOutFromTheScreenClearsTheCheckOut()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // Two screens are opened: the second loads the checked-out state fresh before the undo
            // runs on it.
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "navBarItemCheckOut_LinkClicked"));
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "navBarItemUndoCheckout_LinkClicked"));
            DataTable oDt = Query(oTools, "SELECT FI.COUT_BY, FI.IS_CHECKEDOUT FROM DOC_INFO DI JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = " + iDocId);
            // ToString of DBNull is also "", so this holds whether the undo empties COUT_BY or
            // nulls it.
            Assert.Equal("", oDt.Rows[0]["COUT_BY"].ToString());
            Assert.Equal("0", oDt.Rows[0]["IS_CHECKEDOUT"].ToString());
        }

        // The template chosen replaces the file as the next version; the replaced version is then copied out from the version history.
        [Fact]
        public void ReplaceWithTemplateMakesTheTemplateTheNextVersionAndTheOldOneCopiesOut()
        {
            Tools oTools = LoggedIn();
            string sDocNo = "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int iDocId = AddDocument(oTools, sDocNo);
            // iId lies in 700000..799999: the hash modulo 100000 is in -99999..99999 and Abs folds
            // it into 0..99999 (a hash of -123456789 gives -56789, 56789, then 756789). The same
            // number serves as the template's FILE_ID and TEMPLATE_ID; iOldFile is the document's
            // file before replacement.
            int iId = 700000 + Math.Abs(Guid.NewGuid().GetHashCode() % 100000), iOldFile = Convert.ToInt32(Query(oTools, "SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = " + iDocId).Rows[0][0]);
            // The template's file sits at the vault root under the name stored as VAULT_PATH, the
            // same vault-relative layout the asserts read back.
            File.WriteAllText(Path.Combine(oTools.VaultPath, "tpl-" + iId + ".txt"), "template " + iId);
            TestDb.Execute("INSERT INTO FILE_INDEX (FILE_ID, ORIGINAL_F_NAME, FILE_TYPE, VAULT_PATH) VALUES (@f, 'form.txt', '.TXT', @v)", "f", iId, "v", "tpl-" + iId + ".txt");
            TestDb.Execute("INSERT INTO TEMPLATE_HDR (TEMPLATE_ID, TEMPLATE_NAME, FILE_ID) VALUES (@t, @n, @t)", "t", iId, "n", "Form " + iId);
            // A fresh empty folder, so the copy-out can be found by Assert.Single.
            string sFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            OnScreen(oTools, iDocId, oFrm =>
            {
                // Replacing first raises the template list; the answer callback picks this test's
                // template there.
                Click(oFrm, "navBarReplaceTemplate_LinkClicked");
                ((TabControl)oFrm.Controls.Find("tcDoc", true)[0]).SelectedTab = (TabPage)oFrm.Controls.Find("tpVH", true)[0];
                // On the version history tab only the node of the replaced file is selected,
                // matched by FILE_ID; the copy-out then raises a save dialog.
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oNode in ((DevExpress.XtraTreeList.TreeList)oFrm.Controls.Find("xtlOV", true)[0]).Nodes)
                    oNode.Selected = Convert.ToInt32(oNode.GetValue("FILE_ID")) == iOldFile;
                Click(oFrm, "tsbCopyOutVH_Click");
            }, oDlg =>
            {
                // the template list: this test's template; the save dialog: the name it proposes, in a folder of the test's
                foreach (Control oCtl in AllControls(oDlg))
                {
                    if (oCtl is DataGridView)
                        foreach (DataGridViewRow oRow in ((DataGridView)oCtl).Rows) oRow.Selected = oRow.Cells["TEMPLATE_NAME"].Value.ToString() == "Form " + iId;
                    // The proposed file name is kept and put under the test's folder, so the
                    // copied file lands where Assert.Single looks.
                    if (oCtl.GetType() == typeof(ComboBox) && ((ComboBox)oCtl).DropDownStyle == ComboBoxStyle.DropDown) oCtl.Text = Path.Combine(sFolder, oCtl.Text);
                }
                foreach (Control oCtl in AllControls(oDlg))
                    if (oCtl is Button && (oCtl.Text == "Yes" || oCtl.Text == "Save" || (oDlg.Text == "Templates" && oCtl.Text == "OK"))) { ((Button)oCtl).PerformClick(); return; }
            });
            DataTable oDt = Query(oTools, "SELECT DI.TEMPLATE_ID, DI.VERSION_NO, FI.VAULT_PATH FROM DOC_INFO DI JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = " + iDocId);
            // Template id and version are compared as one string, e.g. "756789 2".
            Assert.Equal(iId + " 2", oDt.Rows[0]["TEMPLATE_ID"] + " " + oDt.Rows[0]["VERSION_NO"]);
            // The current version's vault file holds the template text, and the one copied-out
            // file holds the first version's "pump layout".
            Assert.Equal("template " + iId, File.ReadAllText(Path.Combine(oTools.VaultPath, oDt.Rows[0]["VAULT_PATH"].ToString())));
            Assert.Equal("pump layout", File.ReadAllText(Assert.Single(Directory.GetFiles(sFolder))));
        }

        // Checks the checked-out document in from the details screen with a new file of this text, typed into the check-in dialog.
        private static void CheckInFromTheScreen(Tools oTools, int iDocId, string sDocNo, string sText)
        {
            // The new file sits in a subfolder named after the document number, so it keeps the
            // original name DOC_NO.txt.
            string sNewFile = Path.Combine(Path.GetTempPath(), sDocNo, sDocNo + ".txt");
            Directory.CreateDirectory(Path.GetDirectoryName(sNewFile));
            File.WriteAllText(sNewFile, sText);
            // The same check-out handler is clicked; on a document already checked out it raises
            // the check-in dialog, which the callback fills.
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "navBarItemCheckOut_LinkClicked"), oDlg =>
            {
                // Only the dialog's top-level controls are searched; the first empty TextBox gets
                // the path and break stops there.
                foreach (Control oCtl in oDlg.Controls)
                    if (oCtl is TextBox && oCtl.Text.Length == 0) { oCtl.Text = sNewFile; break; }
            });
        }

        [Fact]
        public void CheckInFromTheScreenMakesTheNewFileTheDocumentsNextVersion()
        {
            Tools oTools = LoggedIn();
            string sDocNo = "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int iDocId = AddDocument(oTools, sDocNo);
            // The document is checked out from one screen and checked in from a second.
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "navBarItemCheckOut_LinkClicked"));
            CheckInFromTheScreen(oTools, iDocId, sDocNo, "pump layout, second issue");
            DataTable oDt = Query(oTools, "SELECT DI.VERSION_NO, FI.COUT_BY FROM DOC_INFO DI JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = " + iDocId);
            // After check-in the new file is version 2 and the checkout owner is cleared.
            Assert.Equal(2, Convert.ToInt32(oDt.Rows[0]["VERSION_NO"]));
            Assert.Equal("", oDt.Rows[0]["COUT_BY"].ToString());
        }

        // The property typed into the property grid and applied (a date as its editor's leave reads it); returns the stored column.
        private static object ApplyProperty(Tools oTools, int iDocId, string sField, string sText, List<string> lstShown = null)
        {
            // Runs inside the screen: focuses the field's row, types the text into VALUE, then
            // clicks Apply.
            List<string> lstMessages = OnScreen(oTools, iDocId, oFrm =>
            {
                var oGrid = (DevExpress.XtraGrid.GridControl)oFrm.Controls.Find("grdDocProperties", true)[0];
                var oView = (DevExpress.XtraGrid.Views.Grid.GridView)oGrid.MainView;
                DataRow oDr = PropertyRow(oFrm, sField);
                // GetRowHandle turns the view index from PropertyIndex into the grid's row handle;
                // focusing it makes the value change apply to that row.
                int iHandle = oView.GetRowHandle(PropertyIndex(oFrm, sField));
                oView.FocusedRowHandle = iHandle;
                oView.SetRowCellValue(iHandle, oView.Columns["VALUE"], sText);
                // When the value column uses the rpiDate editor, its leave handler reads the typed
                // text as the screen's date format; for any other editor the row's KEY_FIELD is
                // given the same text.
                if (oView.Columns["VALUE"].ColumnEdit?.Name == "rpiDate") Click(oFrm, "rpiDate_Leave");
                else oDr["KEY_FIELD"] = sText;
                ((Button)oFrm.Controls.Find("btnApply", true)[0]).PerformClick();
            });
            lstShown?.AddRange(lstMessages);
            // The column read back is named after the field, so sField must be a DOC_INFO column;
            // the value is the raw stored object (DBNull when empty).
            return Query(oTools, "SELECT " + sField + " FROM DOC_INFO WHERE IDOC_ID = " + iDocId).Rows[0][0];
        }

        [Fact]
        public void APropertyChangeAppliedFromTheScreenIsSaved()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Assert.Equal("Pump layout, second issue", ApplyProperty(oTools, iDocId, "DOC_DESCRIPTION", "Pump layout, second issue").ToString());
        }

        [Fact]
        public void AnEmptiedPropertyAppliedFromTheScreenIsStoredEmpty()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // An emptied description is stored as DBNull, not as an empty string.
            Assert.Equal(DBNull.Value, ApplyProperty(oTools, iDocId, "DOC_DESCRIPTION", ""));
        }

        [Fact]
        public void AnEmptiedDocumentNumberIsKeptAndTheScreenSaysWhy()
        {
            Tools oTools = LoggedIn();
            string sDocNo = "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            List<string> lstShown = new List<string>();
            // The stored number is still the one the document was added with, and some dialog text
            // contains "mandatory".
            Assert.Equal(sDocNo, ApplyProperty(oTools, AddDocument(oTools, sDocNo), "DOC_NO", "", lstShown).ToString());
            Assert.Contains(lstShown, s => s.Contains("mandatory"));
        }

        // With numbers generated from SYS_CONFIG's template, the number made for the document number and applied is recorded as the document's.
        [Fact]
        public void AGeneratedDocumentNumberAppliedFromTheScreenIsRecordedAsTheDocuments()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // Switches generated document numbers on for every document; the finally below
            // switches them off again so later tests see manual numbering.
            TestDb.Execute("UPDATE CONFIG_DOC SET DOC_NUM_AUTOGEN = 1");
            TestDb.Execute("UPDATE SYS_CONFIG SET CORR_NUM_TEMPLATE = 1");
            // A one-element array is what Invoke passes as the method's argument list; a value the
            // method writes back to its parameter lands in aoArgs[0].
            object[] aoArgs = { "" };
            try
            {
                OnScreen(oTools, iDocId, oFrm =>
                {
                    // what the document number's button runs
                    typeof(frmDocDetails).GetMethod("DisplayDocumentNumber", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oFrm, aoArgs);
                    ((Button)oFrm.Controls.Find("btnApply", true)[0]).PerformClick();
                });
            }
            finally
            {
                TestDb.Execute("UPDATE CONFIG_DOC SET DOC_NUM_AUTOGEN = 0");
                TestDb.Execute("UPDATE SYS_CONFIG SET CORR_NUM_TEMPLATE = NULL");
            }
            // DisplayDocumentNumber's argument is still empty after it ran.
            Assert.Equal("", aoArgs[0]);
            string sDocNo = Query(oTools, "SELECT DOC_NO FROM DOC_INFO WHERE IDOC_ID = " + iDocId).Rows[0][0].ToString();
            // The applied number starts with "DOC-", and NGEN_NUMBER_DETAILS records this
            // document's id as the owner of that generated number.
            Assert.StartsWith("DOC-", sDocNo);
            Assert.Equal(iDocId.ToString(), Query(oTools, "SELECT OBJECT_ID FROM NGEN_NUMBER_DETAILS WHERE GEN_NO = '" + sDocNo + "'").Rows[0][0].ToString());
        }

        // A receipt date (a document property of DATA_TYPE 2) gets the date editor and is read back as the screen shows dates.
        [Fact]
        public void AReceiptDateTypedAsTheScreenShowsDatesIsStoredAsThatDate()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // The date is typed in oTools.sLocalDateFormat, the format the screen shows dates in,
            // and the stored column is compared as a DateTime.
            Assert.Equal(new DateTime(2026, 12, 14), ApplyProperty(oTools, iDocId, "EXPECTED_RCPT_DATE", new DateTime(2026, 12, 14).ToString(oTools.sLocalDateFormat)));
        }

        // Selects the first file listed under the Attachments tab and removes it; returns its listed name.
        private static string RemoveListedAttachment(Form oFrm)
        {
            string sListed = null;
            ((TabControl)oFrm.Controls.Find("tcDoc", true)[0]).SelectedTab = (TabPage)oFrm.Controls.Find("tpAtt", true)[0];
            var oTree = (DevExpress.XtraTreeList.TreeList)oFrm.Controls.Find("xtlAD", true)[0];
            // Each group with children has its first child selected and focused, so when several
            // groups have children the last such group wins.
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oGroup in oTree.Nodes)
            {
                if (!oGroup.HasChildren) continue;
                // A node's children are read through its non-public Nodes property.
                var oNode = ((DevExpress.XtraTreeList.Nodes.TreeListNodes)typeof(DevExpress.XtraTreeList.Nodes.TreeListNode)
                    .GetProperty("Nodes", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oGroup))[0];
                // Column 5 holds the name the tree lists for the attachment.
                sListed = oNode.GetValue(5).ToString();
                oTree.FocusedNode = oNode;
                oNode.Selected = true;
            }
            // Remove acts on the focused and selected node; its dialogs are answered by the
            // caller's callback.
            Click(oFrm, "tsbtnRemove_Click");
            return sListed;
        }

        [Fact]
        public void ACommentFileAttachedInBulkIsRemovedWithItsVaultFiles()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string sFile = Path.Combine(Path.GetTempPath(), "comments-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".pdf"), sErr = "";
            // A PDF with an .xfdf file beside it, the comment file pair that is attached below.
            File.WriteAllText(sFile, "%PDF-1.4\n%%EOF\n");
            File.WriteAllText(sFile + ".xfdf", "<xfdf xmlns=\"http://ns.adobe.com/xfdf/\"><annots/></xfdf>");
            // the rows the bulk attach (frmBulkAttachSpector) hands to Add_Associated: a comment file of the document
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            DataSet oDs = null;
            // Get_Associated returns the empty schema that Add_Associated takes; the new row links
            // to the document with ASSOCIATION_TYPE 1.
            Assert.Equal(1, oDocTools.Get_Associated(ref oDs, ref sErr));
            DataRow oDr = oDs.Tables[0].NewRow();
            oDr["LINK_OBJECT_ID"] = iDocId;
            oDr["ASSOCIATION_TYPE"] = 1;
            oDs.Tables[0].Rows.Add(oDr);
            Assert.Equal(1, oDocTools.Add_Associated(sFile, ref oDs, ref sErr));
            // The vault path of the attached file, taken from FILE_INDEX through DOC_INFO_ASSO.
            string sVaultFile = Path.Combine(oTools.VaultPath, Query(oTools, "SELECT F.VAULT_PATH FROM DOC_INFO_ASSO A JOIN FILE_INDEX F ON F.FILE_ID = A.FILE_ID WHERE A.LINK_OBJECT_ID = " + iDocId).Rows[0][0].ToString());
            // The .xfdf beside the source was stored beside the vault file too; both must be gone
            // after the removal.
            Assert.True(File.Exists(sVaultFile + ".xfdf"));
            List<string> lstShown = OnScreen(oTools, iDocId, oFrm => RemoveListedAttachment(oFrm), oDlg => AnswerAttachmentDialogs(oDlg, sFile));
            Assert.Equal(0, Convert.ToInt32(Query(oTools, "SELECT COUNT(*) FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = " + iDocId).Rows[0][0]));
            Assert.False(File.Exists(sVaultFile) || File.Exists(sVaultFile + ".xfdf"), string.Join(" | ", lstShown));
        }

        [Fact]
        public void ADocumentDeletedFromTheScreenTakesItsVersionsWithIt()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // Given "", the answer callback only confirms, clicking Yes on the delete question.
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "navBarItemDelete_LinkClicked"), oDlg => AnswerAttachmentDialogs(oDlg, ""));
            // Neither the document row nor any of its version rows remains.
            Assert.Equal(0, Convert.ToInt32(Query(oTools, "SELECT COUNT(*) FROM DOC_INFO WHERE IDOC_ID = " + iDocId).Rows[0][0]));
            Assert.Equal(0, Convert.ToInt32(Query(oTools, "SELECT COUNT(*) FROM DOC_INFO_VER WHERE IDOC_ID = " + iDocId).Rows[0][0]));
        }

        [Fact]
        public void AnAttachmentAddedFromTheAttachmentsTabIsListedThereAndRemoved()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string sFile = Path.Combine(Path.GetTempPath(), "att-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".txt");
            File.WriteAllText(sFile, "pump datasheet");
            string sListed = null;
            int iAfterAdd = -1;
            List<string> lstMessages = OnScreen(oTools, iDocId, oFrm =>
            {
                ((TabControl)oFrm.Controls.Find("tcDoc", true)[0]).SelectedTab = (TabPage)oFrm.Controls.Find("tpAtt", true)[0];
                // Attach raises the open-file dialog, filled with sFile, and then the
                // add-attachment dialog, confirmed with OK.
                Click(oFrm, "tsmAtttach_Click");
                // Counted inside the action, before the removal, so the add itself is checked.
                iAfterAdd = Convert.ToInt32(Query(oTools, "SELECT COUNT(*) FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = " + iDocId).Rows[0][0]);
                sListed = RemoveListedAttachment(oFrm);
            }, oDlg => AnswerAttachmentDialogs(oDlg, sFile));
            Assert.Equal(1, iAfterAdd);
            // The tree lists the attachment by the file name of its source.
            Assert.Equal(Path.GetFileName(sFile), sListed);
            Assert.Equal(0, Convert.ToInt32(Query(oTools, "SELECT COUNT(*) FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = " + iDocId).Rows[0][0]));
        }

        [Fact]
        public void TheWorkspaceRowReloadedAfterTheDetailsCloseKeepsItsDocument()
        {
            Tools oTools = LoggedIn();
            int[] aiDocIds = { AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8)), AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8)) };
            foreach (int iId in aiDocIds)
            {
                // Each document gets its own run; its id is the document id plus 9000 (document 42
                // gives run 9042), and the same value is used as ROUTING_ID, with routing sub id 1
                // routed from ADMIN to ADMIN.
                TestDb.Execute("INSERT INTO WF_RUN (RUN_ID, OBJECT_ID, OBJECT_TYPE, WF_TEAM_ID, STATUS) VALUES (@r, @d, 'DOC', 1, 0)", "r", iId + 9000, "d", iId);
                TestDb.Execute("INSERT INTO WF_RUN_STAGE_STATUS (ROUTING_ID, RUN_ID, STAGE_ID, STATUS) VALUES (@r, @r, 1, 0)", "r", iId + 9000);
                TestDb.Execute("INSERT INTO WF_RUN_ROUTING_HISTORY (RUN_ID, ROUTING_ID, ROUTING_SUB_ID, SENT_BY, SENT_TO, STATUS, ROUTE_STATUS, IS_READ) VALUES (@r, @r, 1, 'ADMIN', 'ADMIN', 0, 0, 0)", "r", iId + 9000);
            }
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            DataSet oDs = null;
            string sErr = "", sCustomFields = "", sCustomJoin = "", sWhere = "";
            string[] asSql = null;
            // The first load, with an empty filter, fills oDs with the workspace rows, both
            // documents among them.
            Assert.Equal(1, oDocTools.GetDocumentWorkspaceData(ref oDs, ref sErr, ref sCustomFields, ref sCustomJoin, 0, false, ref sWhere, ref asSql));
            // as the workspace reloads the row it showed the details of: that row taken out, then fetched again by its routing
            foreach (DataRow oDr in oDs.Tables[0].Select("IDOC_ID = " + aiDocIds[0])) oDr.Delete();
            // A filter naming that document's run, routing and sub routing, as the workspace
            // narrows a reload to one row.
            sWhere = " AND WFRH.RUN_ID=" + (aiDocIds[0] + 9000) + " AND WFRH.ROUTING_ID= " + (aiDocIds[0] + 9000) + " AND WFRH.ROUTING_SUB_ID=1";
            // The reload goes into the same set (ref oDs).
            Assert.Equal(1, oDocTools.GetDocumentWorkspaceData(ref oDs, ref sErr, ref sCustomFields, ref sCustomJoin, 0, false, ref sWhere, ref asSql));
            foreach (int iId in aiDocIds)
                Assert.Single(oDs.Tables[0].Select("IDOC_ID = " + iId));
        }

        [Fact]
        public void AnApprovalCodeChosenFromTheScreenIsSaved()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string sCode = "DD" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // The code is mapped to the document's GENO_KEY so that it is among the codes the
            // approval dialog offers for this document.
            TestDb.Execute("INSERT INTO APPROV_STAT_MSTR (APP_STAT_CODE, DESCRIPTION) VALUES (@c, 'Approved')", "c", sCode);
            TestDb.Execute("INSERT INTO DP_LEVEL_DOC_APPR_MAP (GENO_KEY, APP_STAT_CODE) SELECT GENO_KEY, @c FROM DOC_INFO WHERE IDOC_ID = @d", "c", sCode, "d", iDocId);
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "navBarItemUpdateApprovalStatusCode_LinkClicked"), oDlg =>
            {
                // Every combo in the dialog is set to the code, then every OK button is clicked.
                foreach (Control oCtl in AllControls(oDlg)) if (oCtl is ComboBox) ((ComboBox)oCtl).SelectedValue = sCode;
                foreach (Control oCtl in AllControls(oDlg)) if (oCtl is Button && oCtl.Text == "OK") ((Button)oCtl).PerformClick();
            });
            Assert.Equal(sCode, Query(oTools, "SELECT APP_STAT_CODE FROM DOC_INFO WHERE IDOC_ID = " + iDocId).Rows[0][0].ToString());
        }

        // With "all comments" unticked, the latest revision's comments are listed though a comment of an older revision comes first.
        [Fact]
        public void TheLatestRevisionsCommentsAreListedAfterAnOlderRevisionsComment()
        {
            Tools oTools = LoggedIn();
            string sDocNo = "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int iDocId = AddDocument(oTools, sDocNo);
            // a comment file on revision 0, then one on revision 1 in its second version
            Action<string> vAddComment = sText =>
            {
                DataSet oDs = null;
                string sErr = "", sFile = Path.Combine(Path.GetTempPath(), "comment-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".txt");
                File.WriteAllText(sFile, sText);
                Utilities.DocumentTools oUtil = new Utilities.DocumentTools(ref oTools);
                Assert.Equal(1, oUtil.Get_Associated(ref oDs, ref sErr));
                // Values go by column position in the schema Get_Associated returns: the third is
                // the document id and the last the file path; the text is what the tree later
                // shows in its first column.
                oDs.Tables[0].Rows.Add(null, null, iDocId, -1, -1, 0, 1, sText, null, sFile);
                Assert.Equal(1, oUtil.Add_Associated(null, ref oDs, ref sErr));
            };
            vAddComment("Older revision remark");
            // DOC_STATUS 3 is the state the revise test also sets before revising.
            TestDb.Execute("UPDATE DOC_INFO SET DOC_STATUS = 3 WHERE IDOC_ID = @d", "d", iDocId);
            // Revise and check in makes a new revision, then check out and check in gives it a
            // second version; only after that is the latest comment added.
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "nbiRevise_LinkClicked"));
            CheckInFromTheScreen(oTools, iDocId, sDocNo, "pump layout, revision A");
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "navBarItemCheckOut_LinkClicked"));
            CheckInFromTheScreen(oTools, iDocId, sDocNo, "pump layout, revision A, second issue");
            vAddComment("Latest revision remark");
            bool bListed = false;
            OnScreen(oTools, iDocId, oFrm =>
            {
                ((TabControl)oFrm.Controls.Find("tcDoc", true)[0]).SelectedTab = (TabPage)oFrm.Controls.Find("tpAtt", true)[0];
                var xtlAD = (DevExpress.XtraTreeList.TreeList)oFrm.Controls.Find("xtlAD", true)[0];
                // The latest comment is looked up by its text in the tree's first column.
                bListed = xtlAD.FindNodeByFieldValue(xtlAD.Columns[0].FieldName, "Latest revision remark") != null;
            });
            Assert.True(bListed);
        }

        [Fact]
        public void AnnotationFilesAttachedAreListedAgainWithTheirComments()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // The document's current internal revision, handed to frmAnnotations.
            int iRev = Convert.ToInt32(Query(oTools, "SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = " + iDocId).Rows[0][0]);
            string sFile = null;
            int iListed = -1;
            OnScreen(oTools, iDocId, oFrm =>
            {
                // sFile is captured by the answer callback, so each attach's open-file dialog gets
                // the file written in the same pass of the loop.
                foreach (string sAuthor in new[] { "Reviewer A", "Reviewer B" })
                {
                    sFile = Path.Combine(Path.GetTempPath(), "markup-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".pdf");
                    File.WriteAllText(sFile, "%PDF-1.4\n%%EOF\n");
                    File.WriteAllText(sFile + ".xfdf", "<xfdf xmlns=\"http://ns.adobe.com/xfdf/\"><annots><text title=\"" + sAuthor + "\"><contents>Move the valve</contents></text></annots></xfdf>");
                    // Each attach runs on its own frmAnnotations, shown first and disposed at the
                    // end of the using.
                    using (frmAnnotations oAnn = new frmAnnotations(iDocId, iRev, 0, ref oTools)) { oAnn.Show(); typeof(frmAnnotations).GetMethod("btnAttach_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oAnn, new object[] { oAnn, null }); }
                }
                // A new form reloads the list, so the count reflects what was stored, not what the
                // attaching form kept.
                using (frmAnnotations oAnn = new frmAnnotations(iDocId, iRev, 0, ref oTools))
                {
                    oAnn.Show();
                    iListed = ((DataView)((DevExpress.XtraTreeList.TreeList)oAnn.Controls.Find("xtlListOfFiles", true)[0]).DataSource).Count;
                }
            }, oDlg => AnswerAttachmentDialogs(oDlg, sFile));
            Assert.Equal(2, iListed);
            DataTable oDt = Query(oTools, "SELECT C.COMMENT_BY FROM DOC_ANNOT_COMMENTS C JOIN DOC_INFO_ASSO A ON A.ASSO_ID = C.ASSO_ID WHERE A.LINK_OBJECT_ID = " + iDocId + " AND C.COMMENT_TEXT = 'Move the valve' ORDER BY 1");
            // Both authors' comments are stored, read in ORDER BY order.
            Assert.Equal(new[] { "Reviewer A", "Reviewer B" }, new[] { oDt.Rows[0][0].ToString(), oDt.Rows[1][0].ToString() });
        }

        [Fact]
        public void AnnotationFileRemovedTakesItsCommentsWithIt()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            int iRev = Convert.ToInt32(Query(oTools, "SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = " + iDocId).Rows[0][0]);
            string sFile = Path.Combine(Path.GetTempPath(), "markup-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".pdf");
            File.WriteAllText(sFile, "%PDF-1.4\n%%EOF\n");
            File.WriteAllText(sFile + ".xfdf", "<xfdf xmlns=\"http://ns.adobe.com/xfdf/\"><annots><text title=\"Reviewer A\"><contents>Move the valve</contents></text></annots></xfdf>");
            int iAssoId = -1;
            OnScreen(oTools, iDocId, oFrm =>
            {
                using (frmAnnotations oAnn = new frmAnnotations(iDocId, iRev, 0, ref oTools)) { oAnn.Show(); typeof(frmAnnotations).GetMethod("btnAttach_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oAnn, new object[] { oAnn, null }); }
                // The association's id is kept so its comments can still be counted after it is
                // removed.
                iAssoId = Convert.ToInt32(Query(oTools, "SELECT ASSO_ID FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = " + iDocId).Rows[0][0]);
                using (frmAnnotations oAnn = new frmAnnotations(iDocId, iRev, 0, ref oTools))
                {
                    oAnn.Show();
                    DevExpress.XtraTreeList.TreeList xtlFiles = (DevExpress.XtraTreeList.TreeList)oAnn.Controls.Find("xtlListOfFiles", true)[0];
                    // The file is selected in the list by its ASSO_ID before detaching.
                    xtlFiles.FindNodeByFieldValue("ASSO_ID", iAssoId).Selected = true;
                    typeof(frmAnnotations).GetMethod("btnDetach_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oAnn, new object[] { oAnn, null });
                }
            }, oDlg => AnswerAttachmentDialogs(oDlg, sFile));
            Assert.Equal(0, Convert.ToInt32(Query(oTools, "SELECT COUNT(*) FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = " + iDocId).Rows[0][0]));
            // No comment of the removed association is left behind.
            Assert.Equal(0, Convert.ToInt32(Query(oTools, "SELECT COUNT(*) FROM DOC_ANNOT_COMMENTS WHERE ASSO_ID = " + iAssoId).Rows[0][0]));
        }

        [Fact]
        public void AMarkupMadeFromTheScreenIsListedWithTheDocumentsMarkups()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "tsbtnMarkup_Click"));
            DataSet oDs = null;
            string sErr = "", sCopy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            // Asks only for the document's markup files.
            new Nucleus_GateWay.cDocument(ref oTools).GetDocumentDetails(iDocId, -1, new List<NucleusEnumerators.Document.DocumentProperties> { NucleusEnumerators.Document.DocumentProperties.MARKUP_FILE }, ref oDs, ref sErr);
            // Exactly one markup is recorded, and its vault file copies out with the document's
            // own text.
            Assert.Equal(1, oDs.Tables["ASSO_MARKUP"].Rows.Count);
            Assert.Equal(1, new FileManager.FileManager(ref oTools).Copy(Convert.ToInt32(oDs.Tables["ASSO_MARKUP"].Rows[0]["FILE_ID"]), sCopy, ref sErr));
            Assert.Equal("pump layout", File.ReadAllText(sCopy));
        }

        /// <summary>A new user of the ADMIN group whose signature file is set (as the admin module sets it), logged in.</summary>
        private static Tools SignerLoggedIn(out string rsLogin)
        {
            // A login unique to this run, and a signature image path named after it.
            string sLogin = "T_SIGN_" + Guid.NewGuid().ToString("N").Substring(0, 6), sErr = "", sSign = Path.Combine(Path.GetTempPath(), sLogin + ".png");
            TestDb.Execute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED) VALUES (@l, 'Signer', 0)", "l", sLogin);
            // Membership in the ADMIN group.
            TestDb.Execute("INSERT INTO USERS_IN_GROUP (LOGIN_NAME, GROUP_CODE) VALUES (@l, 'ADMIN')", "l", sLogin);
            Tools oTools = LoggedIn(sLogin);
            File.WriteAllText(sSign, "signature");
            int iSignFileId = 0;
            // Add_File stores the signature as an attachment file and returns its file id, which
            // becomes the user's SIGN_FILE_ID.
            Assert.Equal(1, new Utilities.DocumentTools(ref oTools).Add_File(ref iSignFileId, sSign, ref sErr, NucleusEnumerators.Document.DocumentType.ATTACHMENT));
            TestDb.Execute("UPDATE USER_MSTR SET SIGN_FILE_ID = @f WHERE LOGIN_NAME = @l", "f", iSignFileId, "l", sLogin);
            rsLogin = sLogin;
            return oTools;
        }

        [Fact]
        public void ASignatureAddedFromTheScreenIsInTheVaultFileOfTheNewVersion()
        {
            string sLogin, sErr = "";
            Tools oTools = SignerLoggedIn(out sLogin);
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8), ".docx");
            // signed electronically (Yes), which needs the document's specter
            DataSet oDs;
            // The specter must exist before the signature is added, as the comment above says.
            Assert.Equal(1, new Utilities.DocumentTools(ref oTools).CreateSpector_Client(iDocId, out oDs, ref sErr));
            // Given "", the callback answers Yes to signing electronically.
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "nbiAddSignature_LinkClicked"), oDlg => AnswerAttachmentDialogs(oDlg, ""));
            DataRow oDr = Query(oTools, "SELECT FILE_ID, VERSION_NO FROM DOC_INFO WHERE IDOC_ID = " + iDocId).Rows[0];
            // Signing saves a new version, version 2.
            Assert.Equal(2, Convert.ToInt32(oDr["VERSION_NO"]));
            string sOut = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".docx");
            Assert.Equal(1, new FileManager.FileManager(ref oTools).Copy(Convert.ToInt32(oDr["FILE_ID"]), sOut, ref sErr));
            // The copy of the new version has a .fields file beside it that names the signer.
            Assert.Contains("SIGNED_BY=" + sLogin, File.ReadAllLines(sOut + ".fields"));
        }

        // The signed file can't be saved as the next version (that version is taken already): the failure is shown and
        // no signing is logged.
        [Fact]
        public void ASignedFileThatCannotBeSavedAsTheNextVersionIsReported()
        {
            string sLogin, sErr = "";
            Tools oTools = SignerLoggedIn(out sLogin);
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8), ".docx");
            DataSet oDs;
            Assert.Equal(1, new Utilities.DocumentTools(ref oTools).CreateSpector_Client(iDocId, out oDs, ref sErr));
            // A version 2 row already exists for the current revision, so saving the signed file
            // as the next version fails.
            TestDb.Execute("INSERT INTO DOC_INFO_VER (IDOC_ID, INT_REV_NO, VERSION_NO) SELECT IDOC_ID, INT_REV_NO, 2 FROM DOC_INFO WHERE IDOC_ID = @d", "d", iDocId);
            string sOperationFile = null;
            List<string> lstMessages = OnScreen(oTools, iDocId, oFrm =>
            {
                Click(oFrm, "nbiAddSignature_LinkClicked");
                // Read right after the handler, while the screen is still open.
                sOperationFile = (string)typeof(frmDocDetails).GetField("sOperationFile", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oFrm);
            }, oDlg => AnswerAttachmentDialogs(oDlg, ""));
            // The version is unchanged, sOperationFile has been emptied, and one dialog reports
            // the duplicate key.
            Assert.Equal(1, Convert.ToInt32(Query(oTools, "SELECT VERSION_NO FROM DOC_INFO WHERE IDOC_ID = " + iDocId).Rows[0][0]));
            Assert.Equal("", sOperationFile);
            Assert.Contains(lstMessages, s => s.Contains("duplicate key"));
            // No "Electronically Signed" entry is logged for the document.
            Assert.Equal(0, Query(oTools, "SELECT LOG_ID FROM OPERATION_LOG WHERE REMARKS LIKE 'Electronically Signed%' AND OBJECT_ID = " + iDocId).Rows.Count);
        }

        [Fact]
        public void ASpecterSignedElectronicallyIsListedInTheSignatureLog()
        {
            string sLogin, sErr = "";
            Tools oTools = SignerLoggedIn(out sLogin);
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8), ".pdf", "%PDF-1.4\n%%EOF\n");
            DataSet oDs;
            Assert.Equal(1, new Utilities.DocumentTools(ref oTools).CreateSpector_Client(iDocId, out oDs, ref sErr));
            DataTable oListed = null;
            // Add Signature, its specter signed electronically (Yes), then the signature log
            OnScreen(oTools, iDocId, oFrm => { Click(oFrm, "nbiAddSignature_LinkClicked"); Click(oFrm, "nbiSignHistory_LinkClicked"); }, oDlg =>
            {
                // The log dialog's grid data is kept for the asserts; every other dialog is
                // answered Yes.
                if (oDlg is frmSignaturelogHistory) oListed = (DataTable)((DevExpress.XtraGrid.GridControl)oDlg.Controls.Find("gridControl1", true)[0]).DataSource;
                else AnswerAttachmentDialogs(oDlg, "");
            });
            Assert.Equal(1, oListed.Rows.Count);
            Assert.Equal(sLogin, oListed.Rows[0]["LOGIN_NAME"].ToString());
            Assert.Equal("Active", oListed.Rows[0]["STATUS_DESC"].ToString());
        }

        [Fact]
        public void AStampAffixedOnASpecterReplacesTheAssociationsFile()
        {
            Tools oTools = LoggedIn();
            // A minimal one-page PDF: catalog, page tree and one page.
            string sPdf = "%PDF-1.4\n1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n2 0 obj\n<< /Type /Pages /Kids [3 0 R] /Count 1 >>\nendobj\n3 0 obj\n<< /Type /Page /Parent 2 0 R >>\nendobj\n";
            // startxref is sPdf.Length taken before the xref section is appended, i.e. the offset
            // at which the xref keyword begins (the text is ASCII, so characters equal bytes).
            sPdf += "xref\n0 4\n0000000000 65535 f \n0000000009 00000 n \n0000000058 00000 n \n0000000115 00000 n \ntrailer\n<< /Size 4 /Root 1 0 R >>\nstartxref\n" + sPdf.Length + "\n%%EOF\n";
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8), ".pdf", sPdf);
            DataSet oDs;
            string sErr = "";
            Assert.Equal(1, new Utilities.DocumentTools(ref oTools).CreateSpector_Client(iDocId, out oDs, ref sErr));
            // The specter's file id before stamping.
            int iOldFileId = Convert.ToInt32(oDs.Tables[0].Rows[0]["FILE_ID"]);
            OnScreen(oTools, iDocId, oFrm =>
            {
                ((TabControl)oFrm.Controls.Find("tcDoc", true)[0]).SelectedTab = (TabPage)oFrm.Controls.Find("tpAtt", true)[0];
                var oTree = (DevExpress.XtraTreeList.TreeList)oFrm.Controls.Find("xtlAD", true)[0];
                // The first child of the first root group is focused and selected before the stamp
                // is affixed.
                var oNode = ((DevExpress.XtraTreeList.Nodes.TreeListNodes)typeof(DevExpress.XtraTreeList.Nodes.TreeListNode)
                    .GetProperty("Nodes", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oTree.Nodes[0]))[0];
                oTree.FocusedNode = oNode;
                oNode.Selected = true;
                Click(oFrm, "tsmAffixStamp_Click");
            });
            DataTable oDt = Query(oTools, "SELECT A.FILE_ID, V.FILE_ID AS OLD_FILE_ID FROM DOC_INFO_ASSO A JOIN DOC_INFO_ASSO_VER V ON V.DOC_ID_ASSO = A.DOC_ID_ASSO WHERE A.LINK_OBJECT_ID = " + iDocId);
            // The replaced file is kept in DOC_INFO_ASSO_VER, while the association's current file
            // carries "Stamped by ADMIN".
            Assert.Equal(iOldFileId, Convert.ToInt32(oDt.Rows[0]["OLD_FILE_ID"]));
            string sOut = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            Assert.Equal(1, new FileManager.FileManager(ref oTools).Copy(Convert.ToInt32(oDt.Rows[0]["FILE_ID"]), sOut, ref sErr));
            Assert.Contains("Stamped by ADMIN", File.ReadAllText(sOut));
        }

        // The document's running workflow: the seeded team (ADMIN on both stages) assigned as the assign dialog does; returns its run.
        private static int AssignWorkflow(Tools oTools, int iDocId)
        {
            string sErr = "";
            // Assign must return 1; the run asked for afterwards is the open one (STATUS 0) for
            // this document, and Rows[0] throws if there is none.
            Assert.Equal(1, new Workflow.cWorkFlow(ref oTools).Assign(iDocId, "DOC", 1, 1, 0, 0, 1, 1, 0, null, "Please review", 0, ref sErr, false));
            return Convert.ToInt32(Query(oTools, "SELECT RUN_ID FROM WF_RUN WHERE STATUS = 0 AND OBJECT_TYPE = 'DOC' AND OBJECT_ID = " + iDocId).Rows[0][0]);
        }

        [Fact]
        public void ReviseOfAReleasedDocumentChecksItInAsItsNextRevision()
        {
            Tools oTools = LoggedIn();
            string sDocNo = "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int iDocId = AddDocument(oTools, sDocNo);
            // DOC_STATUS 3 is the state in which Revise is run here.
            TestDb.Execute("UPDATE DOC_INFO SET DOC_STATUS = 3 WHERE IDOC_ID = @d", "d", iDocId);
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "nbiRevise_LinkClicked"));
            CheckInFromTheScreen(oTools, iDocId, sDocNo, "pump layout, revision A");
            DataTable oDt = Query(oTools, "SELECT INT_REV_NO, REV_NO_INDEX, VERSION_NO, DOC_STATUS FROM DOC_INFO WHERE IDOC_ID = " + iDocId);
            // Internal revision 1, revision index 1, version 1 and status 0, joined as "1 1 1 0".
            Assert.Equal("1 1 1 0", string.Join(" ", oDt.Rows[0].ItemArray));
            // Two revision rows: the first revision and the new one.
            Assert.Equal("2", Query(oTools, "SELECT COUNT(*) FROM DOC_INFO_REV WHERE IDOC_ID = " + iDocId).Rows[0][0].ToString());
        }

        [Fact]
        public void AVersionComparedWithTheLatestIsComparedByItsFile()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            List<string> lstMessages = OnScreen(oTools, iDocId, oFrm =>
            {
                ((TabControl)oFrm.Controls.Find("tcDoc", true)[0]).SelectedTab = (TabPage)oFrm.Controls.Find("tpVH", true)[0];
                ((DevExpress.XtraTreeList.TreeList)oFrm.Controls.Find("xtlOV", true)[0]).Nodes[0].Selected = true;
                Click(oFrm, "tsbCompareLatestVH_Click");
            });
            Assert.Contains(lstMessages, m => m.Contains("The files are identical."));
        }

        [Fact]
        public void TheReferencesAreListedWhenTheAttachmentsTabOpens()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string sRefNo = "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int iRefId = AddDocument(oTools, sRefNo);
            // Revision 0 of the document references the other document's current revision and
            // file.
            TestDb.Execute("INSERT INTO DOC_REF_DOC (IDOC_ID, DOC_INT_REV_NO, REF_IDOC_ID, REF_INT_REV_NO, REF_FILE_ID) SELECT @d, 0, IDOC_ID, INT_REV_NO, FILE_ID FROM DOC_INFO WHERE IDOC_ID = @r",
                "d", iDocId, "r", iRefId);
            string sListed = null;
            OnScreen(oTools, iDocId, oFrm =>
            {
                ((TabControl)oFrm.Controls.Find("tcDoc", true)[0]).SelectedTab = (TabPage)oFrm.Controls.Find("tpAtt", true)[0];
                var oTree = (DevExpress.XtraTreeList.TreeList)oFrm.Controls.Find("xtlRD", true)[0];
                // The tree must hold exactly one root node, and it must name the referenced
                // document.
                sListed = oTree.Nodes.Count == 1 ? oTree.Nodes[0]["DOC_NO"].ToString() : null;
            });
            Assert.Equal(sRefNo, sListed);
        }

        // A correspondence's referenced document is viewed in the version it was referenced in.
        [Fact]
        public void AReferencedDocumentIsViewedFromACorrespondence()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // The document's file is given DOC_TYPE 2 in FILE_INDEX, and the reference is viewed
            // from it.
            TestDb.Execute("UPDATE FILE_INDEX SET DOC_TYPE = 2 WHERE FILE_ID = (SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = @d)", "d", iDocId);
            string sRefNo = "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int iRefId = AddDocument(oTools, sRefNo);
            TestDb.Execute("INSERT INTO DOC_REF_DOC (IDOC_ID, DOC_INT_REV_NO, REF_IDOC_ID, REF_INT_REV_NO, REF_FILE_ID) SELECT @d, 0, IDOC_ID, INT_REV_NO, FILE_ID FROM DOC_INFO WHERE IDOC_ID = @r",
                "d", iDocId, "r", iRefId);
            string sViewed = null;
            List<string> lstMessages = OnScreen(oTools, iDocId, oFrm =>
            {
                ((TabControl)oFrm.Controls.Find("tcDoc", true)[0]).SelectedTab = (TabPage)oFrm.Controls.Find("tpAtt", true)[0];
                var xtlAD = (DevExpress.XtraTreeList.TreeList)oFrm.Controls.Find("xtlAD", true)[0];
                // The reference node is found by the referenced id, as text, in the tree's second
                // column.
                xtlAD.FocusedNode = xtlAD.FindNodeByFieldValue(xtlAD.Columns[1].FieldName, iRefId.ToString());
                Click(oFrm, "tsmRefView_Click");
                // The viewer's title is the referenced file's name; it is closed so it does not
                // stay open for later tests.
                Form oViewer = Application.OpenForms.OfType<AutoVue.frmJview>().FirstOrDefault();
                sViewed = oViewer?.Text;
                oViewer?.Close();
            });
            // No dialog was raised while viewing.
            Assert.Empty(lstMessages);
            Assert.Equal(sRefNo + ".txt", sViewed);
        }

        [Fact]
        public void AWorkInProgressDocumentIsOpenedForCommenting()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            List<string> lstMessages = OnScreen(oTools, iDocId, oFrm => Click(oFrm, "nbiOpenDocument_LinkClicked"));
            // The status check did not refuse the document, and the commenting question was asked.
            Assert.DoesNotContain(lstMessages, m => m.Contains("cannot be added in this status"));
            Assert.Contains(lstMessages, m => m.Contains("Open the main document for commenting?"));
        }

        [Fact]
        public void ADrawingsSpecterCreatedFromTheScreenIsAPdfNamingItsFile()
        {
            Tools oTools = LoggedIn();
            string sDocNo = "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int iDocId = AddDocument(oTools, sDocNo, ".dwg");
            List<string> lstMessages = OnScreen(oTools, iDocId, oFrm => Click(oFrm, "nbiCreateSpecter_LinkClicked"));
            Assert.Contains(lstMessages, m => m.Contains("The specter has been created."));
            // The specter is the association of type 4.
            DataRow oDr = Query(oTools, "SELECT FI.ORIGINAL_F_NAME, FI.VAULT_PATH FROM DOC_INFO_ASSO A JOIN FILE_INDEX FI ON FI.FILE_ID = A.FILE_ID WHERE A.ASSOCIATION_TYPE = 4 AND A.LINK_OBJECT_ID = " + iDocId).Rows[0];
            Assert.Equal(sDocNo + "_specter.pdf", oDr["ORIGINAL_F_NAME"].ToString());
            string sPdf = File.ReadAllText(Path.Combine(oTools.VaultPath, oDr["VAULT_PATH"].ToString()));
            Assert.StartsWith("%PDF-", sPdf);
            // The PDF's text holds the drawing's file name between parentheses.
            Assert.Contains("(" + sDocNo + ".dwg)", sPdf);
        }

        [Fact]
        public void TheMainDocumentOpenedForCommentingIsRememberedForTheUser()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // Yes answers the question whether to open the main document for commenting.
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "nbiOpenDocument_LinkClicked"), oDlg => AnswerAttachmentDialogs(oDlg, ""));
            DataRow oDr = Query(oTools, "SELECT PATH, VERSION_NO FROM DOCUMENT_COMMENTING WHERE LOGIN_NAME = 'ADMIN' AND IDOC_ID = " + iDocId).Rows[0];
            // The document opened for commenting is recorded for ADMIN with a path that exists and
            // version 1.
            Assert.True(File.Exists(oDr["PATH"].ToString()));
            Assert.Equal(1, Convert.ToInt32(oDr["VERSION_NO"]));
        }

        [Fact]
        public void TheLastCommentedDocumentAskedForWithoutAnyTellsThereIsNoSpecter()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            List<string> lstMessages = OnScreen(oTools, iDocId, oFrm => Click(oFrm, "nbiOpenDocument_LinkClicked"), oDlg =>
            {
                // No is given to any dialog with a top-level No button; other dialogs are closed
                // with OK.
                if (oDlg.Controls.OfType<Button>().Any(b => b.Text == "No")) oDlg.DialogResult = DialogResult.No;
            });
            Assert.Contains(lstMessages, m => m.Contains("The document has no specter yet"));
        }

        [Fact]
        public void TheCommentFilesAreConsolidatedOntoTheSpecterAndAttached()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string sDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sDir);
            // a PDF specter and two reviewers' copies whose annotations the PDFNet stand-in keeps beside them
            DataSet oDs = null;
            string sErr = "";
            Utilities.DocumentTools oUtil = new Utilities.DocumentTools(ref oTools);
            Assert.Equal(1, oUtil.Get_Associated(ref oDs, ref sErr));
            // The specter is attached with association type 4, and the two reviewers' copies with
            // type 1, each with an .xfdf of annotations beside it.
            foreach (string sName in new[] { "specter", "anna", "bob" })
            {
                string sFile = Path.Combine(sDir, sName + ".pdf");
                File.WriteAllText(sFile, "%PDF-1.4");
                if (sName != "specter")
                    File.WriteAllText(sFile + ".xfdf", "<xfdf xmlns=\"http://ns.adobe.com/xfdf/\"><annots><text page=\"0\"><contents>" + sName + "</contents></text></annots></xfdf>");
                oDs.Tables[0].Rows.Add(null, null, iDocId, null, null, 0, sName == "specter" ? 4 : 1, null, null, sFile);
            }
            Assert.Equal(1, oUtil.Add_Associated(null, ref oDs, ref sErr));
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "nbiConsolidatedComment_LinkClicked"), oDlg =>
            {
                // Only frmConsolidatedComment gets its Attach button clicked.
                if (oDlg is frmConsolidatedComment) ((Button)oDlg.Controls.Find("btnAttach", true)[0]).PerformClick();
            });
            DataTable oCons = Query(oTools, "SELECT DIA.ASSO_ID, FI.VAULT_PATH FROM DOC_INFO_ASSO DIA JOIN FILE_INDEX FI ON FI.FILE_ID = DIA.FILE_ID WHERE DIA.ASSOC_PURPOSE = 'Consolidated File' AND DIA.LINK_OBJECT_ID = " + iDocId);
            // Exactly one consolidated file is attached, with an ASSO_ID, and its .xfdf holds both
            // reviewers' annotations.
            Assert.Single(oCons.Rows);
            Assert.NotEqual(DBNull.Value, oCons.Rows[0]["ASSO_ID"]);
            string sAnnots = File.ReadAllText(Path.Combine(oTools.VaultPath, oCons.Rows[0]["VAULT_PATH"].ToString()) + ".xfdf");
            Assert.Contains("anna", sAnnots);
            Assert.Contains("bob", sAnnots);
        }

        [Fact]
        public void SendFromTheWorkflowTabMovesTheRoutedDocumentToTheNextStage()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            int iRunId = AssignWorkflow(oTools, iDocId);
            // the routed document's workspace row, as the workspace hands it to the details
            DataSet oDs = null;
            // The filter narrows the workspace load to this document's run.
            string sErr = "", sCustomFields = "", sCustomJoin = "", sWhere = " AND WFRH.RUN_ID=" + iRunId;
            string[] asSql = null;
            Assert.Equal(1, new Document.DocumentTools(ref oTools).GetDocumentWorkspaceData(ref oDs, ref sErr, ref sCustomFields, ref sCustomJoin, 0, false, ref sWhere, ref asSql));
            // Passing oDs opens the document through the routed overload of Show.
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "tsbSendWD_Click"), oDlg =>
            {
                // frmSendObject's Send button is read from its private field and clicked.
                if (oDlg is Workflow.frmSendObject) ((Button)typeof(Workflow.frmSendObject).GetField("btnSend", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oDlg)).PerformClick();
            }, oDs);
            // The run is still open (0), and its open routing row was sent to stage 2.
            Assert.Equal("0 2", string.Join(" ", Query(oTools, "SELECT WR.STATUS, RH.SENT_TO_STAGE_ID FROM WF_RUN WR JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID AND RH.STATUS = 0 WHERE WR.RUN_ID = " + iRunId).Rows[0].ItemArray));
        }

        // The workflow tab names the document's own workflow by caption 543, whose number is also a message.
        [Fact]
        public void WorkflowTabNamesTheDocumentsWorkflowByItsCaption()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            AssignWorkflow(oTools, iDocId);
            string sLabel = null;
            OnScreen(oTools, iDocId, oFrm =>
            {
                ((TabControl)oFrm.Controls.Find("tcDoc", true)[0]).SelectedTab = (TabPage)oFrm.Controls.Find("tbWF", true)[0];
                // DoEvents lets the workflow tab finish loading before its label is read.
                Application.DoEvents();
                sLabel = oFrm.Controls.Find("lblWF_Dtls", true)[0].Text;
            });
            // The label shows caption M_543, not the message of that number.
            Assert.Equal(WMsg.MsgManager.GetCaptions("M_543"), sLabel);
            Assert.NotEqual(WMsg.MsgManager.GetMessage("M_543"), sLabel);
        }

        // Reassign from the workflow tab's Reassign User or from the left menu (on the details tab) after the workflow tab was
        // shown: the workflow tab then names the picked user.
        [Theory]
        [InlineData("tsbReassignUserWD_Click")]
        [InlineData("navBarItemReassignResource_LinkClicked")]
        public void AfterReassignTheWorkflowTabNamesThePickedUser(string sHandler)
        {
            Tools oTools = LoggedIn();
            // ON CONFLICT DO NOTHING keeps the insert from failing when the user already exists.
            TestDb.Execute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED) VALUES ('T_REASSIGN', 'Stand-in', 0) ON CONFLICT DO NOTHING");
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            int iRunId = AssignWorkflow(oTools, iDocId);
            string sShown = null;
            OnScreen(oTools, iDocId, oFrm =>
            {
                TabControl oTabs = (TabControl)oFrm.Controls.Find("tcDoc", true)[0];
                oTabs.SelectedTab = (TabPage)oFrm.Controls.Find("tbWF", true)[0];
                // The left-menu handler runs from the details tab, after the workflow tab has been
                // shown once.
                if (sHandler.StartsWith("navBar")) oTabs.SelectedTab = (TabPage)oFrm.Controls.Find("tpDD", true)[0];
                Click(oFrm, sHandler);
                // Going back to the workflow tab refreshes the workflow preview.
                oTabs.SelectedTab = (TabPage)oFrm.Controls.Find("tbWF", true)[0];
                // The texts of all preview nodes, joined with " | ".
                sShown = string.Join(" | ", ((Lassalle.Flow.AddFlow)oFrm.Controls.Find("afWFPreview", true)[0]).Nodes.Select(n => n.Text));
            }, oDlg =>
            {
                // The user picker is matched by type name and its private cboUsers combo set to
                // T_REASSIGN.
                if (oDlg.GetType().Name == "frmSelectUser")
                    ((ComboBox)oDlg.GetType().GetField("cboUsers", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oDlg)).SelectedValue = "T_REASSIGN";
            });
            // The open routing now goes to T_REASSIGN, and the preview shows the user as open.
            Assert.Equal("T_REASSIGN", Query(oTools, "SELECT SENT_TO FROM WF_RUN_ROUTING_HISTORY WHERE STATUS = 0 AND RUN_ID = " + iRunId).Rows[0][0].ToString());
            Assert.Contains("T_REASSIGN (Open)", sShown);
        }

        [Fact]
        public void FlushWorkflowClosesTheDocumentsRunningWorkflow()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            int iRunId = AssignWorkflow(oTools, iDocId);
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "tsbFlushWorkflowWD_Click"), oDlg =>
            {
                // The workflow options dialog is confirmed with its OK and Close button.
                if (oDlg is frmWorkflowOptions) ((Button)oDlg.Controls.Find("btnOKClose", true)[0]).PerformClick();
            });
            // The run's STATUS becomes 1.
            Assert.Equal("1", Query(oTools, "SELECT STATUS FROM WF_RUN WHERE RUN_ID = " + iRunId).Rows[0][0].ToString());
        }

        [Fact]
        public void PrintFromTheScreenHandsTheDownloadedFileToThePrinter()
        {
            Tools oTools = LoggedIn();
            string sDocNo = "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int iDocId = AddDocument(oTools, sDocNo);
            // the file goes to the print folder, then to the printer (none on this machine: the print then fails with M_6637)
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "nbiPrint_LinkClicked"));
            // The file was downloaded into the BulkPrint folder under the temp path, named after
            // the document's file.
            Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), "BulkPrint", sDocNo + ".txt")));
        }

        [Fact]
        public void ScanFromTheScreenRaisesAScanRequestForTheDocument()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "DD-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            OnScreen(oTools, iDocId, oFrm => Click(oFrm, "navBarItemScan_LinkClicked"));
            // A scan request with status 0 raised by ADMIN, joined as "0 ADMIN".
            Assert.Equal("0 ADMIN", string.Join(" ", Query(oTools, "SELECT SCAN_STATUS, REQUESTED_BY FROM SCAN_MANAGER WHERE IDOC_ID = " + iDocId).Rows[0].ItemArray));
        }
    }
}
