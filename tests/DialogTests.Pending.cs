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
