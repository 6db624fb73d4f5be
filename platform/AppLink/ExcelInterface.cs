/*
 * Writes the bulk templates and exports as .xlsx workbooks and reads returned workbooks back into
 * a DataSet. ExcelInterface chooses the path, asking through a save dialog when none is given, and
 * assembles the tables for the sheets. It then hands them to SheetFile, which writes every value
 * as an inline text cell and reads any workbook back using its first row as column names. Errors
 * are returned as -1 and logged through the Tools object given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Shared;

namespace AppLink
{
    // The bulk templates: writes the workbooks the bulk screens hand out and reads the ones they take back.
    public class ExcelInterface
    {
        private Tools oTools;

        public ExcelInterface(ref Tools roTools) { oTools = roTools; }

        // The bulk-document template: sheet "Documents" with the columns of sHeaderNames (in that order) and the rows of
        // roDsDocuments.Tables["Documents"] under them, then one sheet per master list of oDsMasters (its values to pick from).
        public int GenerateExcelTemplateFroBulkDocumentUsingSSG(string sFilePath, DataSet oDsMasters, DataSet oDsDocuments, DataSet oDsCustomProperty, string sHeaderNames, string sTemplateHeaders,
            int iMode, ref string rsFilePath, ref string rsErr)
        {
            try
            {
                // An empty path opens the save dialog, and cancelling it ends the call with -1.
                if (string.IsNullOrEmpty(sFilePath) && (sFilePath = AskPath()) == null) { rsErr = "No file was chosen."; return -1; }
                // A name without an extension gets ".xlsx"; for example, "Bulk" becomes
                // "Bulk.xlsx".
                if (Path.GetExtension(sFilePath).Length == 0) sFilePath += ".xlsx";
                // The Documents sheet always comes first, even with no document rows, so its
                // headers are always written.
                List<DataTable> lstSheets = new List<DataTable> { Documents(oDsDocuments, sHeaderNames) };
                if (oDsMasters != null)
                    foreach (DataTable oDt in oDsMasters.Tables)
                        if (oDt.TableName != "Documents" && !lstSheets.Any(t => t.TableName == oDt.TableName)) lstSheets.Add(oDt);
                SheetFile.Write(sFilePath, lstSheets);
                rsFilePath = sFilePath;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "ExcelInterface", " AppLink");
                return -1;
            }
        }

        // The bulk-update template (same layout); rsFilePath names the file, asked for when empty.
        public int GenerateExcelTemplateforBulkDocumentsUsingSpreadsheetgear(DataSet oDsMasters, DataSet oDsDocuments, DataSet oDsCustomProperty, string sHeaderNames, string sTemplateHeaders,
            int iMode, ref string rsFilePath, ref string rsErr)
        {
            // rsFilePath is both the path passed in and, on success, the path that was written.
            return GenerateExcelTemplateFroBulkDocumentUsingSSG(rsFilePath, oDsMasters, oDsDocuments, oDsCustomProperty, sHeaderNames, sTemplateHeaders, iMode, ref rsFilePath, ref rsErr);
        }

        // The export of the multiple-document screens: the rows of oDtExport, then the stages, revision series and masters to pick from.
        public int WriteToExcel(DataTable oDtExport, DataTable oDtStages, DataTable oDtRevSeries, DataTable oDtMasters, ref string rsErr)
        {
            try
            {
                string sPath = AskPath();
                if (sPath == null) { rsErr = "No file was chosen."; return -1; }
                List<DataTable> lstSheets = new List<DataTable>();
                foreach (DataTable oDt in new[] { oDtExport, oDtStages, oDtRevSeries, oDtMasters })
                {
                    if (oDt == null) continue;
                    // The tables are copied so that renaming them leaves the callers' tables
                    // unchanged; null tables are skipped, so the later sheets move up.
                    DataTable oCopy = oDt.Copy();
                    // Each sheet is named by the argument its table came from, compared by
                    // reference.
                    oCopy.TableName = oDt == oDtExport ? "Documents" : oDt == oDtStages ? "Stages" : oDt == oDtRevSeries ? "Revision Series" : "Masters";
                    lstSheets.Add(oCopy);
                }
                SheetFile.Write(sPath, lstSheets);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "ExcelInterface", " AppLink");
                return -1;
            }
        }

        // Each sheet of the workbook as a table (its first row gives the column names); 1, or -1 when it gave no sheet.
        public int GetExcelDataToDataSetSSG(string sFile, ref DataSet roDs)
        {
            try
            {
                roDs = SheetFile.Read(sFile);
                // A workbook without sheets counts as a failure and returns -1.
                return roDs.Tables.Count > 0 ? 1 : -1;
            }
            catch (Exception ex)
            {
                // On error roDs is left as it was and no message is returned; the error is only
                // logged.
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "ExcelInterface", " AppLink");
                return -1;
            }
        }

        private static DataTable Documents(DataSet oDsDocuments, string sHeaderNames)
        {
            DataTable oDt = new DataTable("Documents");
            // "Doc No, Title,,Doc No" yields two columns, Doc No and Title: names are trimmed,
            // blanks are dropped and repeats are added once.
            foreach (string sHeader in (sHeaderNames ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
                if (!oDt.Columns.Contains(sHeader)) oDt.Columns.Add(sHeader, typeof(string));
            DataTable oSource = oDsDocuments != null && oDsDocuments.Tables.Contains("Documents") ? oDsDocuments.Tables["Documents"] : null;
            if (oSource != null)
                foreach (DataRow oDr in oSource.Rows)
                {
                    DataRow oNew = oDt.NewRow();
                    foreach (DataColumn oCol in oDt.Columns)
                        if (oSource.Columns.Contains(oCol.ColumnName)) oNew[oCol] = Convert.ToString(oDr[oCol.ColumnName]);
                    oDt.Rows.Add(oNew);
                }
            return oDt;
        }

        private static string AskPath()
        {
            // Returns null when the user cancels the dialog.
            using (SaveFileDialog oDialog = new SaveFileDialog { Filter = "Excel workbook (*.xlsx)|*.xlsx", DefaultExt = "xlsx" })
                return oDialog.ShowDialog() == DialogResult.OK ? oDialog.FileName : null;
        }
    }

    // Reads and writes .xlsx workbooks of text cells (Open XML).
    internal static class SheetFile
    {
        internal static void Write(string sPath, IEnumerable<DataTable> aoSheets)
        {
            // The target folder is created when it is missing.
            string sFolder = Path.GetDirectoryName(Path.GetFullPath(sPath));
            Directory.CreateDirectory(sFolder);
            using (SpreadsheetDocument oDoc = SpreadsheetDocument.Create(sPath, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart oBook = oDoc.AddWorkbookPart();
                oBook.Workbook = new Workbook();
                Sheets oSheets = oBook.Workbook.AppendChild(new Sheets());
                uint iId = 1;
                foreach (DataTable oDt in aoSheets)
                {
                    WorksheetPart oPart = oBook.AddNewPart<WorksheetPart>();
                    SheetData oData = new SheetData();
                    // The column names form the first row, which Read takes back as headers.
                    oData.AppendChild(Row(oDt.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                    foreach (DataRow oDr in oDt.Rows)
                        if (oDr.RowState != DataRowState.Deleted) oData.AppendChild(Row(oDr.ItemArray.Select(o => Convert.ToString(o))));
                    oPart.Worksheet = new Worksheet(oData);
                    // Characters a sheet name may not contain are removed and the name is cut to
                    // 31 characters, Excel's limit; for example, "Rev/Series" becomes "RevSeries".
                    string sName = new string(oDt.TableName.Where(c => "[]:*?/\\".IndexOf(c) < 0).ToArray());
                    if (sName.Length > 31) sName = sName.Substring(0, 31);
                    oSheets.AppendChild(new Sheet { Id = oBook.GetIdOfPart(oPart), SheetId = iId++, Name = sName.Length > 0 ? sName : "Sheet" + iId });
                }
                oBook.Workbook.Save();
            }
        }

        private static Row Row(IEnumerable<string> asValues)
        {
            Row oRow = new Row();
            foreach (string s in asValues)
                oRow.AppendChild(new Cell { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(s ?? string.Empty)) });
            return oRow;
        }

        internal static string[] SheetNames(string sPath)
        {
            // Returns the names in workbook order, opening the file read-only.
            using (SpreadsheetDocument oDoc = SpreadsheetDocument.Open(sPath, false))
                return oDoc.WorkbookPart.Workbook.Sheets.Elements<Sheet>().Select(s => s.Name.Value).ToArray();
        }

        internal static DataSet Read(string sPath)
        {
            DataSet oDs = new DataSet();
            using (SpreadsheetDocument oDoc = SpreadsheetDocument.Open(sPath, false))
            {
                WorkbookPart oBook = oDoc.WorkbookPart;
                SharedStringTablePart oStrings = oBook.SharedStringTablePart;
                foreach (Sheet oSheet in oBook.Workbook.Sheets.Elements<Sheet>())
                {
                    DataTable oDt = oDs.Tables.Add(oSheet.Name.Value);
                    WorksheetPart oPart = (WorksheetPart)oBook.GetPartById(oSheet.Id.Value);
                    bool bHeader = true;
                    foreach (Row oRow in oPart.Worksheet.Descendants<Row>())
                    {
                        List<string> lst = new List<string>();
                        foreach (Cell oCell in oRow.Elements<Cell>())
                        {
                            // Blank cells may be absent, so each cell's reference gives its
                            // position. For example, "C5" arriving as the row's first cell gives
                            // index 2, and two empty strings are inserted before it.
                            int iCol = Column(oCell.CellReference?.Value, lst.Count);
                            while (lst.Count < iCol) lst.Add(string.Empty);
                            lst.Add(Text(oCell, oStrings));
                        }
                        // The first row supplies the column names. Later rows are cut to the
                        // number of columns, and shorter rows leave the remaining columns null.
                        if (bHeader)
                        {
                            // A blank or repeated header becomes "Column" plus its position; for
                            // example, an empty third header becomes Column3.
                            foreach (string s in lst) oDt.Columns.Add(oDt.Columns.Contains(s) || s.Length == 0 ? "Column" + (oDt.Columns.Count + 1) : s, typeof(string));
                            bHeader = false;
                        }
                        else
                            oDt.Rows.Add(lst.Take(oDt.Columns.Count).Cast<object>().ToArray());
                    }
                }
            }
            return oDs;
        }

        private static int Column(string sRef, int iDefault)
        {
            // Without a reference, the cell is taken to follow the previous one.
            if (string.IsNullOrEmpty(sRef)) return iDefault;
            int i = 0;
            // The letters are read as base 26 with A as 1: "AB12" gives 1*26+2 = 28, which is
            // returned zero-based as 27.
            foreach (char c in sRef.TakeWhile(char.IsLetter)) i = i * 26 + (char.ToUpperInvariant(c) - 'A' + 1);
            return i - 1;
        }

        private static string Text(Cell oCell, SharedStringTablePart oStrings)
        {
            // Inline text is read directly and shared strings are looked up by the index held in
            // the cell value; anything else, numbers included, is returned as its raw stored text.
            if (oCell.DataType != null && oCell.DataType.Value == CellValues.InlineString) return oCell.InlineString?.InnerText ?? string.Empty;
            string s = oCell.CellValue?.Text ?? string.Empty;
            if (oCell.DataType != null && oCell.DataType.Value == CellValues.SharedString && oStrings != null)
                return oStrings.SharedStringTable.ElementAt(int.Parse(s)).InnerText;
            return s;
        }
    }
}
