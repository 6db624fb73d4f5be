/*
 * Tests the document tools of the Utilities library: reporting a check-out with its holder,
 * sending a document to a personal folder, and the checked-out query on an id that has no
 * document. NewUser makes sure a USER_MSTR row exists for the login and returns a Tools with a
 * vault folder. NewDocument writes a text file into that vault plus FILE_INDEX and DOC_INFO rows
 * that share one id. The personal-folder test answers its dialog from a WinForms timer, because
 * the call under test returns only after that dialog closes.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Shared;
using Xunit;

namespace Tests
{
    public class UtilitiesTests
    {
        private static Tools NewUser(string sLogin)
        {
            // ON CONFLICT DO NOTHING lets several tests reuse one login, and a new row gets a
            // LOGIN_ID one above the current maximum.
            TestDb.Execute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, LOGIN_ID) VALUES (@l, @l, (SELECT COALESCE(MAX(LOGIN_ID), 0) + 1 FROM USER_MSTR)) ON CONFLICT DO NOTHING", "l", sLogin);
            Tools oTools = TestDb.NewTools();
            // Falls back to a temp folder when the configuration has no vault path, so NewDocument
            // always has a folder to write into.
            if (string.IsNullOrEmpty(oTools.VaultPath)) oTools.VaultPath = Path.Combine(Path.GetTempPath(), "document-test-vault");
            oTools.LoginName = sLogin;
            return oTools;
        }

        /// <summary>A document with a file in the vault; returns its IDOC_ID.</summary>
        private static int NewDocument(Tools oTools, string sDocNo)
        {
            // The hash remainder lies in -999999..999999, Abs makes it 0..999999, and adding
            // 500000 gives 500000..1499999. That one id is used as FILE_ID, IDOC_ID and the vault
            // file name, for example 512345.txt.
            int iId = Math.Abs(Guid.NewGuid().GetHashCode() % 1000000) + 500000;
            Directory.CreateDirectory(oTools.VaultPath);
            File.WriteAllText(Path.Combine(oTools.VaultPath, iId + ".txt"), "content of " + sDocNo);
            TestDb.Execute("INSERT INTO FILE_INDEX (FILE_ID, ORIGINAL_F_NAME, VAULT_PATH) VALUES (@f, @n, @v)", "f", iId, "n", sDocNo + ".txt", "v", iId + ".txt");
            TestDb.Execute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, SHEET_NO, INT_REV_NO, VERSION_NO, FILE_ID) VALUES (@d, @n, '1', 0, 1, @f)", "d", iId, "n", sDocNo, "f", iId);
            return iId;
        }

        [Fact]
        public void CheckedOutDocumentIsReportedWithItsHolder()
        {
            Tools oOwner = NewUser("T_UTIL_OWNER");
            int iDocId = NewDocument(oOwner, "UT-CHECKOUT-" + Guid.NewGuid().ToString("N").Substring(0, 6));

            // The static flag is set before the call. CheckOutWindowHide is then expected to
            // finish on its own with OK and a filled oDsOut.
            Utilities.DocumentTools.iChkOutWindowHide = 1;
            DataSet oDs = new DataSet(), oDsOut = null;
            DialogResult eResult = DialogResult.None;
            new Utilities.DocumentTools().CheckOutWindowHide(ref oOwner, ref oDs, iDocId, ref oDsOut, ref eResult);
            Assert.Equal(DialogResult.OK, eResult);
            // COUT_PATH in the result is where the checked-out copy was written, and that file
            // must exist.
            string sCoutPath = oDsOut.Tables[0].Rows[0]["COUT_PATH"].ToString();
            Assert.True(File.Exists(sCoutPath));

            Tools oOther = NewUser("T_UTIL_OTHER");
            Utilities.DocumentTools oTools = new Utilities.DocumentTools(ref oOther);
            int iIsCheckedOut = 0;
            string sErr = string.Empty;
            // The check runs as a second user, so the lock is seen from outside. The call returns
            // 1 for a successful query and sets iIsCheckedOut to 1.
            Assert.Equal(1, oTools.IsCheckedout(iDocId, ref iIsCheckedOut, ref sErr));
            Assert.Equal(1, iIsCheckedOut);
            // ValidateDocAlreadyCheckout returns 0 for a document someone else holds, and sErr
            // names the holder regardless of case.
            Assert.Equal(0, oTools.ValidateDocAlreadyCheckout(iDocId, ref sErr));
            Assert.Contains("T_UTIL_OWNER", sErr, StringComparison.OrdinalIgnoreCase);
        }

        [Fact]
        public void DocumentSentToPersonalFolderAppearsThere()
        {
            Tools oTools = NewUser("T_UTIL_PF");
            int iDocId = NewDocument(oTools, "UT-PF-" + Guid.NewGuid().ToString("N").Substring(0, 6));
            // The folder reuses the document id as its FOLDER_ID, and its owner is looked up by
            // login through fnGETUSERID.
            int iFolderId = iDocId;
            TestDb.Execute("INSERT INTO PERSONAL_FOLDER (FOLDER_ID, CREATED_USER_ID, FOLDER_NAME, FOLDER_STRING) VALUES (@f, dbo.fnGETUSERID(@l), 'Mine', 'Mine')",
                "f", iFolderId, "l", "T_UTIL_PF");

            DataTable oDt = new DataTable();
            oDt.Columns.Add("OBJECT_ID", typeof(int));
            oDt.Rows.Add(iDocId);
            // SendToPersonalFolder reads the object id from row 0 of the view's OBJECT_ID column,
            // so the grid is bound and the row focused before the call.
            GridControl oGrid = new GridControl();
            GridView oView = new GridView(oGrid);
            oGrid.MainView = oView;
            oGrid.DataSource = oDt;
            oView.FocusedRowHandle = 0;

            // The user picks the folder in the dialog and presses OK.
            Timer oTimer = new Timer { Interval = 200 };
            // Polls every 200 ms for the form that has a list box. It picks the folder by id and
            // clicks OK, stopping itself first so that it acts only once.
            oTimer.Tick += (s, e) =>
            {
                Form oFrm = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Controls.OfType<ListBox>().Any());
                if (oFrm == null) return;
                oTimer.Stop();
                oFrm.Controls.OfType<ListBox>().First().SelectedValue = iFolderId;
                oFrm.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            };
            oTimer.Start();
            string sErr = string.Empty;
            // This call returns only after the dialog closes. Meanwhile the timer keeps ticking
            // through the dialog's own message loop.
            bool bSent = new Utilities.DocumentTools(ref oTools).SendToPersonalFolder(oView, 0, "OBJECT_ID", ref sErr);
            oTimer.Stop();

            Assert.True(bSent, sErr);
            DataSet oDs = new DataSet();
            // The folder must then hold exactly one FOLDER_TYPE 0 entry in EXPLORER_PF_SEND_TO,
            // and that entry is the document's id.
            oTools.GetData(oTools.Native, new[] { "*,SELECT OBJECT_ID FROM EXPLORER_PF_SEND_TO WHERE FOLDER_ID = " + iFolderId + " AND FOLDER_TYPE = 0" }, ref oDs, ref sErr);
            Assert.Equal(iDocId, Convert.ToInt32(oDs.Tables[0].Rows.Cast<DataRow>().Single()[0]));
        }

        [Fact]
        public void DeletedDocumentIsAnErrorForTheCheckInCheck()
        {
            Tools oTools = NewUser("T_UTIL_OWNER");
            // Starts at 7 so that the assert shows the call reset it to 0 for id -42, which no
            // document has.
            int iIsCheckedOut = 7;
            string sErr = string.Empty;
            // Any result other than 1 is the failure path here, and it must come with a message.
            Assert.True(new Utilities.DocumentTools(ref oTools).IsCheckedout(-42, ref iIsCheckedOut, ref sErr) != 1);
            Assert.Equal(0, iIsCheckedOut);
            Assert.NotEqual(string.Empty, sErr);
        }
    }
}
