/*
 * Checks the vault file path end to end: upload into a vault folder, recording in FILE_INDEX,
 * copying back out, the errors for missing files, the Excel template round trip for bulk
 * documents, and the seeded vault files. VaultTools gives each test a new GUID-named vault under
 * the temp folder, so no two tests share files. TempFile puts each source file in its own GUID
 * folder, so the original name can be kept as is, spaces included.
 */
using System;
using System.Data;
using System.IO;
using Nucleus_GateWay;
using Shared;
using Xunit;

namespace Tests
{
    public class VaultTests
    {
        private static Tools VaultTools()
        {
            Tools oTools = TestDb.NewTools();
            oTools.VaultPath = Path.Combine(Path.GetTempPath(), "vault-tests-" + Guid.NewGuid().ToString("N"));
            return oTools;
        }

        private static string TempFile(string sName, byte[] abContent)
        {
            // A new folder for each file lets the file keep the exact name the asserts compare,
            // such as one with a space.
            string sDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sDir);
            string sPath = Path.Combine(sDir, sName);
            File.WriteAllBytes(sPath, abContent);
            return sPath;
        }

        // The add-document path: the file goes to the vault (cFileManager.UploadFile), is recorded (cDocument.ManageFile) and is copied out again (FileManager.Copy).
        [Fact]
        public void UploadedFileComesBackWithItsIndexRow()
        {
            Tools oTools = VaultTools();
            // The bytes include 0 and a value above 127. The byte-for-byte compare after Copy
            // therefore checks binary content and not just text.
            byte[] abContent = { 1, 2, 3, 250, 0, 7 };
            string sSource = TempFile("P-100 layout.dwg", abContent);
            string sUrl = "", sErr = "";
            int iEncrypted = -1, iFileId = 0;
            // UploadFile returns 1 and the vault-relative name in sUrl; joining it with VaultPath
            // must point at an existing file.
            Assert.Equal(1, new cFileManager(ref oTools).UploadFile(sSource, ref sUrl, ref iEncrypted, ref sErr, -1, null));
            Assert.True(File.Exists(Path.Combine(oTools.VaultPath, sUrl)));
            // ManageFile records the uploaded file with its original name, vault name, source and
            // size, and returns the new FILE_INDEX id in iFileId. Copy uses that id to find the
            // file.
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success,
                new cDocument(ref oTools).ManageFile(ref iFileId, Path.GetFileName(sSource), sUrl, sSource, abContent.Length, ref sErr, Path.GetFileName(sSource)));

            string sTarget = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "copy.dwg");
            // Copy finds iFileId's vault file and writes it to sTarget, whose GUID folder does not
            // exist before the call.
            Assert.Equal(1, new FileManager.FileManager(ref oTools).Copy(iFileId, sTarget, ref sErr, 0));
            Assert.Equal(abContent, File.ReadAllBytes(sTarget));

            DataSet oDs = new DataSet();
            // Reads the index row back through the program's own data method.
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*, SELECT ORIGINAL_F_NAME, FILE_TYPE, VAULT_PATH, SOURCE_LOCATION, COUT_BY FROM FILE_INDEX WHERE FILE_ID = " + iFileId }, ref oDs, ref sErr));
            DataRow oDr = oDs.Tables[0].Rows[0];
            Assert.Equal("P-100 layout.dwg", oDr["ORIGINAL_F_NAME"].ToString());
            // FILE_TYPE is the extension with its dot, in upper case: .dwg is stored as .DWG.
            Assert.Equal(".DWG", oDr["FILE_TYPE"].ToString());
            Assert.Equal(sUrl, oDr["VAULT_PATH"].ToString());
            Assert.Equal(sSource, oDr["SOURCE_LOCATION"].ToString());
            // COUT_BY stays DBNull, so a file that was only uploaded and recorded is not checked
            // out.
            Assert.Equal(DBNull.Value, oDr["COUT_BY"]);
        }

        // Callers test DownloadFile against 1 and Copy against 1 and show the message.
        [Fact]
        public void MissingVaultFileFailsWithMessage()
        {
            Tools oTools = VaultTools();
            string sErr = "";
            string sTarget = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            // A name that is not in the vault makes DownloadFile return -1, with the name quoted
            // in sErr, and no target file is created.
            Assert.Equal(-1, new cFileManager(ref oTools).DownloadFile("no-such-file.pdf", sTarget, ref sErr, -1, null));
            Assert.Contains("no-such-file.pdf", sErr);
            Assert.False(File.Exists(sTarget));

            sErr = "";
            // -424242 has no FILE_INDEX row, so Copy returns -1 with the 'not in the vault'
            // message.
            Assert.Equal(-1, new FileManager.FileManager(ref oTools).Copy(-424242, sTarget, ref sErr));
            Assert.Contains("not in the vault", sErr);
        }

        // The bulk screens read back the template's first sheet and check its headers (Genealogy ...).
        [Fact]
        public void ExcelTemplateOpensWithTheAskedColumns()
        {
            Tools oTools = VaultTools();
            DataSet oDsDocs = new DataSet();
            DataTable oDt = oDsDocs.Tables.Add("Documents");
            oDt.Columns.Add("Genealogy");
            oDt.Columns.Add("Document Number");
            // UNASKED is outside the requested column list, so the generated sheet must leave it
            // out.
            oDt.Columns.Add("UNASKED");
            oDt.Rows.Add("PIPING", "P-100", "x");
            DataSet oDsMasters = new DataSet();
            // The IP table carries the master values and comes out as the workbook's second sheet,
            // named IP.
            oDsMasters.Tables.Add("IP").Columns.Add("GENEALOGY_STRING");
            oDsMasters.Tables["IP"].Rows.Add("PIPING");

            string sPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "bulk.xlsx");
            string sOut = sPath, sErr = "";
            AppLink.ExcelInterface oExcel = new AppLink.ExcelInterface(ref oTools);
            // The requested columns are passed as one comma-separated string. Sheet Number is
            // requested but missing from the data, yet the sheet still has it. sOut receives the
            // path that was actually written.
            Assert.Equal(1, oExcel.GenerateExcelTemplateFroBulkDocumentUsingSSG(sPath, oDsMasters, oDsDocs, new DataSet(), "Genealogy,Document Number,Sheet Number", "Genealogy", 0, ref sOut, ref sErr));

            DataSet oDsSheet = null;
            Assert.Equal(1, oExcel.GetExcelDataToDataSetSSG(sOut, ref oDsSheet));
            DataTable oSheet = oDsSheet.Tables[0];
            // The columns follow the requested order, not the DataTable's, and there are exactly
            // three of them.
            Assert.Equal(new[] { "Genealogy", "Document Number", "Sheet Number" }, new[] { oSheet.Columns[0].ColumnName, oSheet.Columns[1].ColumnName, oSheet.Columns[2].ColumnName });
            Assert.Equal(3, oSheet.Columns.Count);
            Assert.Equal("P-100", oSheet.Rows[0]["Document Number"]);
            // The workbook holds two sheets named after the two DataTables, documents first and
            // masters second.
            Assert.Equal(new[] { "Documents", "IP" }, new AppLink.WrenchExcelLink().GetExcelSheetNamesSSG(sOut));
        }

        // The start copies db/vault into the vault folder: the seeded documents' files come out of it by their FILE_INDEX rows.
        [Fact]
        public void SeededDocumentsHaveTheirFilesInTheStartsVault()
        {
            Tools oTools = TestDb.NewTools();
            // Goes three folders up from the test output folder to db/vault, where the files of
            // the seeded FILE_INDEX rows are.
            oTools.VaultPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "db", "vault"));
            // File ids 1 to 3 are the seeded rows. Each must copy out to a new temp file that is
            // not empty.
            foreach (int iFileId in new[] { 1, 2, 3 })
            {
                string sErr = "", sTarget = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
                Assert.Equal(1, new FileManager.FileManager(ref oTools).Copy(iFileId, sTarget, ref sErr));
                Assert.NotEmpty(File.ReadAllText(sTarget));
            }
        }
    }
}
