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
    // The dialog tests that don't pass under Mono yet (kept out of the build in Tests.csproj; see each test's comment).
    public partial class DialogTests
    {
        [Fact]
        public void SeveralDocumentsAreCheckedInAtOnce()
        {
            Tools oTools = LoggedIn();
            int iOne = AddDocument(oTools, "one.txt", "one"), iTwo = AddDocument(oTools, "two.txt", "two");
            File.WriteAllText(CheckOut(oTools, iOne), "one changed");
            File.WriteAllText(CheckOut(oTools, iTwo), "two changed");
            List<int> lstDocs = new List<int> { iOne, iTwo };
            string sErr = "";
            When("frmMultipleCheckIn", oFrm => Click(oFrm, "btnOK"));
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, new int[1]);
            new Document.DocumentTools(ref oTools).MultipleCheckIn(ref lstDocs, ref sErr);
            oAnswer.Stop();
            Assert.Equal("", sErr);
            foreach (int iDocId in lstDocs)
            {
                Assert.Equal("2", DocState(oTools, iDocId)["VERSION_NO"].ToString());
                Assert.Equal("", DocState(oTools, iDocId)["COUT_BY"].ToString());
            }
            Assert.Equal("two changed", VaultText(oTools, iTwo));
        }

        [Fact]
        public void ReplacedFileBecomesTheDocumentsNewVersion()
        {
            Tools oTools = LoggedIn();
            int iDocId = AddDocument(oTools, "layout.txt", "first issue");
            DataSet oDsDocs = null;
            string sErr = "";
            // the rows frmExternalLinkList hands to the replace dialog
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*,SELECT IDOC_ID, INT_REV_NO, DOC_NO, REV_NO_VALUE, VERSION_NO, DOC_DESCRIPTION, ORIGINAL_F_NAME, FILE_TYPE, ORDER_ID, FI.FILE_ID, SOURCE_LOCATION, REV_SERIES_ID, GENO_KEY, USER_REV_NO_VALUE, REV_NO_INDEX, DOC_STATUS, DOC_TYPE, FILE_COMPOSITION FROM DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID WHERE IDOC_ID IN (" + iDocId + ")" }, ref oDsDocs, ref sErr));
            List<int> lstDocs = new List<int> { iDocId };
            string sNewFile = TempFile("layout.txt", "second issue");
            frmMultipleReplace oReplace = new frmMultipleReplace(ref oTools, ref lstDocs, ref oDsDocs);
            oReplace.ObjectType = Enumerators.BulkReplace.FromAddDocuments;
            When("frmMultipleReplace", oFrm =>
            {
                DataRow oDr = ((DataSet)Member(oFrm, "oDS")).Tables[0].Rows[0];
                oDr["REPLACE_FILE_NAME"] = sNewFile;
                oDr["SELECT_REPLACE"] = 1;
                Click(oFrm, "btnOK");
            });
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, new int[1]);
            oReplace.ShowDialog();
            Thread oWork = (Thread)Member(oReplace, "oThread");
            if (oWork != null) oWork.Join();
            oAnswer.Stop();
            Assert.Equal("2", DocState(oTools, iDocId)["VERSION_NO"].ToString());
            Assert.Equal("second issue", VaultText(oTools, iDocId));
        }

        [Fact]
        public void SeveralDocumentsAreCheckedOutToAFolder()
        {
            Tools oTools = LoggedIn();
            int iOne = AddDocument(oTools, "out1.txt", "one"), iTwo = AddDocument(oTools, "out2.txt", "two");
            string sFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sFolder);
            List<int> lstDocs = new List<int> { iOne, iTwo };
            // as frmExternalLinkList opens it for the selected references
            frmMultipleCheckOut oCheckOut = new frmMultipleCheckOut(ref oTools, ref lstDocs);
            When("frmMultipleCheckOut", oFrm =>
            {
                foreach (DataRow oDr in ((DataSet)Member(oFrm, "oDS")).Tables[0].Rows)
                    oDr["COUT_PATH"] = Path.Combine(sFolder, oDr["ORIGINAL_F_NAME"].ToString());
                Click(oFrm, "btnOK");
            });
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, new int[1]);
            oCheckOut.ShowDialog();
            oAnswer.Stop();
            foreach (int iDocId in lstDocs)
                Assert.Equal("ADMIN", DocState(oTools, iDocId)["COUT_BY"].ToString());
            Assert.Equal(2, Directory.GetFiles(sFolder).Length);
        }

        [Fact]
        public void ExpressFetchListsTheFilesBesideTheMainFile()
        {
            Tools oTools = LoggedIn();
            DataSet oDsDoc = ExpressMainFile(oTools), oDsXrefs = new DataSet();
            List<string> lstFiles = new List<string>();
            When("frmReferenceHandler", oFrm =>
            {
                foreach (DataRow oDr in ((frmReferenceHandler)oFrm).oDsXrefs.Tables["FILES"].Rows) lstFiles.Add(oDr["FILE_NAME"].ToString());
                Click(oFrm, "btnCancel");
            });
            bool bClear = false;
            string sErr = "";
            Assert.Equal(-1, new Document.DocumentTools(ref oTools).ShowReferenceHandler(oDsDoc, ref oDsXrefs, ref bClear, ref sErr, true));
            Assert.Equal(new[] { "plant.xrf", "pump.xrf" }, lstFiles.OrderBy(s => s).ToArray());
        }

        [Fact]
        public void DocumentNumberIsGeneratedFromTheNumberingDialog()
        {
            Tools oTools = LoggedIn();
            DataSet oDs = DocumentsToNumber("DOC");
            frmDocProperties oProps = new frmDocProperties(ref oTools, ref oDs);
            oProps.Show();
            TextBox txtGenealogy = (TextBox)Member(oProps, "txtGenealogy");
            txtGenealogy.Text = "DOC";
            txtGenealogy.Tag = 1;
            When("frmDocumentNumberGeneration", oFrm =>
            {
                Click(oFrm, "btnDocNumGen");
                ((RadioButton)Member(oFrm, "optGenearateForAll")).Checked = true;
                Click(oFrm, "btnApply");
                Click(oFrm, "btnOKClose");
            });
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, new int[1]);
            oProps.GetType().GetMethod("lnkNumberingOptions_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oProps, new object[] { null, null });
            oAnswer.Stop();
            Assert.NotEqual("", oDs.Tables["Documents"].Rows[0]["DOCUMENT_NO"].ToString());
            oProps.Close();
        }
    }
}
