using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Document;
using Shared;
using Xunit;

namespace Tests
{
    /// <summary>Bulk add and bulk update, opened as DocumentTools and the workspace open them.</summary>
    public class BulkTests
    {
        static object Field(object o, string sName) { return o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o); }
        static object Call(object o, string sName, params object[] aArgs) { return o.GetType().GetMethod(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, aArgs); }

        static DataRow AddFileRow(frmBulkDocumentHandling oForm, string sDocNo, string sTitle)
        {
            string sFile = Path.Combine(Path.GetTempPath(), sDocNo + ".txt");
            File.WriteAllText(sFile, sTitle);
            DataTable oDt = ((DataSet)Field(oForm, "oDsGrid")).Tables["Documents"];
            DataRow oRow = oDt.NewRow();
            foreach (DataColumn oCol in oDt.Columns) if (!oCol.AllowDBNull && oCol.DefaultValue == DBNull.Value && oCol.DataType == typeof(int)) oRow[oCol] = 0;
            oRow["SRLNO"] = oDt.Rows.Count + 1;
            oRow["FILE_PATH"] = sFile;
            oRow["DOCUMENT_NO"] = sDocNo;
            oRow["DOCUMENT_DESC"] = sTitle;
            oDt.Rows.Add(oRow);
            return oRow;
        }

        [Fact]
        public void BulkAddStoresBothDocumentsAndTheirFiles()
        {
            Tools oTools = TestDb.NewTools();
            string sStamp = DateTime.Now.Ticks.ToString();
            using (frmBulkDocumentHandling oForm = new frmBulkDocumentHandling(ref oTools))
            {
                oForm.Show();
                AddFileRow(oForm, "BLK-A-" + sStamp, "first");
                AddFileRow(oForm, "BLK-B-" + sStamp, "second");
                Call(oForm, "tbnAddtoWrench_Click", oForm, EventArgs.Empty);
                while (((System.ComponentModel.BackgroundWorker)Field(oForm, "bgwAddDocument")).IsBusy) Application.DoEvents();
            }
            DataSet oDs = new DataSet(); string sErr = "";
            oTools.GetData(oTools.Native, new[] { "*,SELECT D.DOC_NO FROM DOC_INFO D INNER JOIN FILE_INDEX F ON F.IDOC_ID = D.IDOC_ID WHERE D.DOC_NO LIKE 'BLK-_-" + sStamp + "'" }, ref oDs, ref sErr);
            Assert.Equal(2, oDs.Tables[0].Rows.Count);
        }

        [Fact]
        public void RowWithoutItsMandatoryGenealogyIsRefused()
        {
            Tools oTools = TestDb.NewTools();
            string sStamp = DateTime.Now.Ticks.ToString();
            using (frmBulkDocumentHandling oForm = new frmBulkDocumentHandling(ref oTools))
            {
                oForm.Show();
                DataRow oRow = AddFileRow(oForm, "BLK-M-" + sStamp, "no genealogy");
                oRow["DOCUMENT_GENEALOGY"] = DBNull.Value;
                oRow["DOCUMENT_GENEALOGYID"] = DBNull.Value;
                Call(oForm, "tbnAddtoWrench_Click", oForm, EventArgs.Empty);
                Assert.Contains(WMsg.MsgManager.GetMessage("M_4323"), oRow["MESSAGE"].ToString());
            }
            DataSet oDs = new DataSet(); string sErr = "";
            oTools.GetData(oTools.Native, new[] { "*,SELECT IDOC_ID FROM DOC_INFO WHERE DOC_NO = 'BLK-M-" + sStamp + "'" }, ref oDs, ref sErr);
            Assert.Empty(oDs.Tables[0].Rows);
        }

        [Fact]
        public void BulkUpdateChangesATitleOfTwoDocuments()
        {
            Tools oTools = TestDb.NewTools();
            string sStamp = DateTime.Now.Ticks.ToString();
            int[] aiDocs = new int[2];
            for (int i = 0; i < 2; i++)
            {
                aiDocs[i] = oTools.GetNextID("DOC_INFO");
                TestDb.Execute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, DOC_DESC, GENO_KEY, INT_REV_NO, LATEST_REV) VALUES (@i, @n, 'old title', 1, 0, 1)",
                    "i", aiDocs[i], "n", "BLK-U" + i + "-" + sStamp);
            }
            using (frmBulkDocumentUpdate oForm = new frmBulkDocumentUpdate(ref oTools))
            {
                oForm.Show();
                Call(oForm, "GetDocDetails", string.Join(",", aiDocs));
                DataTable oDt = ((DataSet)Field(oForm, "oDsUpdateDetails")).Tables[0];
                var gv = (DevExpress.XtraGrid.Views.Grid.GridView)Field(oForm, "gvDocuments");
                for (int h = 0; h < gv.RowCount; h++) gv.SetRowCellValue(h, "DOCUMENT_DESC", "new title");
                gv.SelectAll();
                Call(oForm, "tbnUpdatetoWrench_Click", oForm, EventArgs.Empty);
            }
            DataSet oDs = new DataSet(); string sErr = "";
            oTools.GetData(oTools.Native, new[] { "*,SELECT DOC_DESC FROM DOC_INFO WHERE DOC_NO LIKE 'BLK-U_-" + sStamp + "' AND DOC_DESC = 'new title'" }, ref oDs, ref sErr);
            Assert.Equal(2, oDs.Tables[0].Rows.Count);
        }

        [Fact]
        public void ExportedTemplateHoldsTheChosenColumns()
        {
            Tools oTools = TestDb.NewTools();
            using (frmBulkDocumentHandling oForm = new frmBulkDocumentHandling(ref oTools))
            {
                oForm.Show();
                string sErr = "";
                object[] aArgs = { 1, "Genealogy,Document Number,Sheet Number", false, sErr, -1 };
                Assert.Equal(1, Call(oForm, "GenerateExcelTemplateDocuments_New", aArgs));
                string sFile = (string)Field(oForm, "sTemplateFile");
                DataSet oDsSheet = new DataSet();
                new AppLink.ExcelInterface(ref oTools).GetExcelDataToDataSetSSG(sFile, ref oDsSheet);
                Assert.Equal(new[] { "Genealogy", "Document Number", "Sheet Number" },
                    new[] { oDsSheet.Tables[0].Columns[0].ColumnName, oDsSheet.Tables[0].Columns[1].ColumnName, oDsSheet.Tables[0].Columns[2].ColumnName });
            }
        }
    }
}
