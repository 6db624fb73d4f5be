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
    // Replace: the dialog now lists the documents handed over (loaded as the released ones), but after the file is
    // set and the row ticked, OK does not start the replace (the dialog stays open).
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
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*,SELECT IDOC_ID, INT_REV_NO, DOC_NO, REV_NO_VALUE, VERSION_NO, DOC_DESCRIPTION, ORIGINAL_F_NAME, FILE_TYPE, ORDER_ID, RELEASED_BY, RELEASED_ON, LAST_EDITED_BY, LAST_EDITED_ON, FI.FILE_ID, SOURCE_LOCATION, REV_SERIES_ID, GENO_KEY, USER_REV_NO_VALUE, USER_REV_NO_INDEX, USER_REV_NO_STATUS, REV_NO_INDEX, DOC_STATUS, DOC_TYPE, FILE_COMPOSITION FROM DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID WHERE IDOC_ID IN (" + iDocId + ")" }, ref oDsDocs, ref sErr));
            List<int> lstDocs = new List<int> { iDocId };
            string sNewFile = TempFile("layout.txt", "second issue");
            frmMultipleReplace oReplace = new frmMultipleReplace(ref oTools, ref lstDocs, ref oDsDocs);
            oReplace.ObjectType = Enumerators.BulkReplace.FromAddDocuments;
            When("frmMultipleReplace", oFrm =>
            {
                DataRow oDr = ((DataSet)Member(oFrm, "oDS")).Tables[0].Rows[0];
                oDr["REPLACE_FILE_NAME"] = sNewFile;
                oDr["SELECT_REPLACE"] = 1;
                // as the row's Select box does when ticked
                oFrm.GetType().GetMethod("richkSelect_CheckedChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oFrm, new object[] { null, EventArgs.Empty });
                Click(oFrm, "btnOK");
            });
            System.Windows.Forms.Timer oAnswer = AnswerMessages(DialogResult.OK, new int[1]);
            oReplace.ShowDialog();
            Thread oWork = (Thread)Member(oReplace, "oThread");
            // the replace runs on its own thread and reports through the form: the message loop keeps running meanwhile
            while (oWork != null && oWork.IsAlive) { Application.DoEvents(); Thread.Sleep(50); }
            oAnswer.Stop();
            Assert.Equal("2", DocState(oTools, iDocId)["VERSION_NO"].ToString());
            Assert.Equal("second issue", VaultText(oTools, iDocId));
        }
    }
}
