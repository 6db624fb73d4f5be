/*
 * Wraps desktop applications behind small classes that report success as a return code and put any
 * failure's message in rsErr instead of throwing. Each Wrench link class keeps one application
 * object in oApp. Its Start method creates that object once and must be called first. Open, Save
 * and Read act on it, and Quit drops it so the next Start builds a fresh one. The Word, Excel and
 * AutoCAD Interface classes instead open their own application for each call, hand its field
 * setter and save to Signature.Set, and quit in a finally block. Sheet names, bookmarks, the HTML
 * copy and PDF annotations are read straight from the file through SheetFile, AppLinkTools and
 * PDFNet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Shared;

namespace AppLink
{
    // Drives Excel: start, open, save as, new sheet, quit; reads a workbook's sheet names.
    public class WrenchExcelLink
    {
        public enum ReturnCodes { Success = 1, Failed = -1 }
        public enum ShowMode { Show, VISIBLE, Automation }
        public enum FileFormat { EXCEL97_SPREADSHEET }

        private Excel.ExcelApplication oApp;

        /// <summary>
        /// Shared by the Excel methods that need a started application. The null check sits inside
        /// the try, so calling before StartExcel gives Failed with "Excel is not started." in rsErr
        /// rather than an exception.
        /// </summary>
        private ReturnCodes Run(Action aWork, ref string rsErr)
        {
            try
            {
                if (oApp == null) throw new InvalidOperationException("Excel is not started.");
                aWork();
                return ReturnCodes.Success;
            }
            catch (Exception ex) { rsErr = ex.Message; return ReturnCodes.Failed; }
        }

        public ReturnCodes StartExcel(ShowMode eMode, ref string rsErr)
        {
            // Creates the application only on the first call; later calls reuse it and only change
            // visibility. Automation hides the window, while Show and VISIBLE show it. Always
            // returns Success and leaves rsErr untouched.
            if (oApp == null) oApp = new Excel.ExcelApplication();
            oApp.Visible = eMode != ShowMode.Automation;
            return ReturnCodes.Success;
        }

        public ReturnCodes OpenWorkbook(string sPath, ref string rsErr) { return Run(() => oApp.Open(sPath), ref rsErr); }

        public ReturnCodes SaveWorkbookAs(string sPath, FileFormat eFormat, string sPassword, ref string rsErr) { return Run(() => oApp.ActiveDocument.SaveAs(sPath), ref rsErr); }

        // A new workbook with iSheets sheets (kept in the temp folder until it is saved).
        public ReturnCodes AddNewWorkSheet(int iSheets, ref string rsErr)
        {
            return Run(() =>
            {
                // The temporary name is "Book" plus the 32 hex digits of a fresh Guid, so repeated
                // calls get distinct files.
                string sPath = Path.Combine(Path.GetTempPath(), "Book" + Guid.NewGuid().ToString("N") + ".xlsx");
                // A count below 1 still gives one sheet. For example, 0 yields Sheet1, and 3
                // yields Sheet1, Sheet2 and Sheet3, each written as an empty DataTable before
                // Excel opens the file.
                SheetFile.Write(sPath, Enumerable.Range(1, Math.Max(1, iSheets)).Select(i => new DataTable("Sheet" + i)));
                oApp.Open(sPath);
            }, ref rsErr);
        }

        public ReturnCodes QuitApplication(ref string rsErr)
        {
            ReturnCodes e = Run(() => oApp.Quit(), ref rsErr);
            // The field is cleared even when Quit fails, so a later StartExcel always builds a new
            // application. Quitting before any start gives Failed with the not-started message.
            oApp = null;
            return e;
        }

        // The sheet names of the workbook; null when it can't be read.
        public string[] GetExcelSheetNamesSSG(string sFile)
        {
            // Works without StartExcel because SheetFile reads the file directly. Callers must
            // check for null before using the array.
            try { return SheetFile.SheetNames(sFile); }
            catch { return null; }
        }
    }

    // Drives Word: start, open, save as, quit.
    public class WrenchWordLink
    {
        /// <summary>
        /// RET_CODE_SUCCESS is a second name for the value 1, so it and Success compare equal and
        /// either can be tested.
        /// </summary>
        public enum ReturnCodes { Success = 1, RET_CODE_SUCCESS = 1, Failed = -1 }
        public enum ShowMode { Show, VISIBLE }

        private Word.WordApplication oApp;

        private ReturnCodes Run(Action aWork, ref string rsErr)
        {
            try
            {
                if (oApp == null) throw new InvalidOperationException("Word is not started.");
                aWork();
                return ReturnCodes.Success;
            }
            catch (Exception ex) { rsErr = ex.Message; return ReturnCodes.Failed; }
        }

        public ReturnCodes StartWord(ShowMode eMode, ref string rsErr)
        {
            // Creates the application only once; every call leaves its window visible.
            if (oApp == null) oApp = new Word.WordApplication();
            oApp.Visible = true;
            return ReturnCodes.Success;
        }

        public ReturnCodes OpenDocument(string sPath, ref string rsErr) { return Run(() => oApp.Open(sPath), ref rsErr); }

        public ReturnCodes SaveDocumentAs(string sPath, ref string rsErr) { return Run(() => oApp.ActiveDocument.SaveAs(sPath), ref rsErr); }

        public ReturnCodes QuitApplication(ref string rsErr)
        {
            ReturnCodes e = Run(() => oApp.Quit(), ref rsErr);
            // As with Excel, the field is cleared even after a failed Quit, so the next StartWord
            // starts fresh.
            oApp = null;
            return e;
        }
    }

    // Drives PowerPoint: start and open.
    public class WrenchPPTLink
    {
        public enum ReturnCodes { Success = 1, Failed = -1 }
        public enum ShowMode { Show }

        private PowerPoint.PowerPointApplication oApp;

        public ReturnCodes StartPPT(ShowMode eMode, ref string rsErr)
        {
            // Visibility is set only when the instance is created; a second call keeps the
            // existing instance as it is.
            if (oApp == null) oApp = new PowerPoint.PowerPointApplication { Visible = true };
            return ReturnCodes.Success;
        }

        public ReturnCodes OpenPresentation(string sPath, ref string rsErr)
        {
            // There is no started check here. If StartPPT wasn't called, the call on the null
            // field throws, and that exception's message comes back in rsErr with Failed.
            try { oApp.Open(sPath); return ReturnCodes.Success; }
            catch (Exception ex) { rsErr = ex.Message; return ReturnCodes.Failed; }
        }
    }

    // Drives Visio: start and open.
    public class WrenchVisioLink
    {
        public enum ReturnCodes { Success = 1, Failed = -1 }
        public enum ShowMode { Show }

        private Visio.VisioApplication oApp;

        public ReturnCodes StartVisio(ShowMode eMode, ref string rsErr)
        {
            // Like StartPPT, this creates a visible instance once and reuses it after that.
            if (oApp == null) oApp = new Visio.VisioApplication { Visible = true };
            return ReturnCodes.Success;
        }

        public ReturnCodes OpenDocument(string sPath, ref string rsErr)
        {
            // Without a prior StartVisio the call on the null field throws and is reported as
            // Failed.
            try { oApp.Open(sPath); return ReturnCodes.Success; }
            catch (Exception ex) { rsErr = ex.Message; return ReturnCodes.Failed; }
        }
    }

    // Drives Outlook: start, open a saved mail, read its fields, quit.
    public class WrenchOutlookLink
    {
        public enum ReturnCodes { SUCCESS = 1, Failed = -1 }
        public enum SaveAsType { MSG }

        private Outlook.OutlookApplication oApp;

        private ReturnCodes Run(Action aWork, ref string rsErr)
        {
            try
            {
                if (oApp == null) throw new InvalidOperationException("Outlook is not started.");
                aWork();
                return ReturnCodes.SUCCESS;
            }
            catch (Exception ex) { rsErr = ex.Message; return ReturnCodes.Failed; }
        }

        public ReturnCodes StartOutlook(ref string rsErr)
        {
            // Unlike the other Start methods, this sets no visibility; it only creates the
            // application once.
            if (oApp == null) oApp = new Outlook.OutlookApplication();
            return ReturnCodes.SUCCESS;
        }

        public ReturnCodes OpenMSG(string sPath, ref string rsErr) { return Run(() => oApp.Open(sPath), ref rsErr); }

        // The field names of the open mail.
        public ReturnCodes ReadBookMarks(ref List<string> rlstBookMarks, ref string rsErr)
        {
            // A lambda can't capture a ref parameter, so the work fills a local list that is
            // written back afterwards. An existing list is appended to, not cleared, and the
            // caller gets a non-null list even when Run fails.
            List<string> lst = rlstBookMarks ?? new List<string>();
            ReturnCodes e = Run(() => lst.AddRange(oApp.ActiveDocument.Fields.Keys), ref rsErr);
            rlstBookMarks = lst;
            return e;
        }

        public ReturnCodes QuitOutlook(ref string rsErr)
        {
            ReturnCodes e = Run(() => oApp.Quit(), ref rsErr);
            // The field is cleared whatever Quit returned, so StartOutlook must be called again
            // before the next OpenMSG.
            oApp = null;
            return e;
        }

        // The mail saved as sFile: table MailDetails (SenderEmailAddress, To, CC, Subject, Body, ReceivedTime).
        public DataSet Get_SelectedMails(int iFolder, SaveAsType eType, int iCount, bool bDelete, string sFile, ref string rsErr)
        {
            // The table and its six string columns are built before the try. The caller therefore
            // always receives one MailDetails table with exactly one row: the mail's values on
            // success, or all empty strings on failure with rsErr set.
            DataSet oDs = new DataSet();
            DataTable oDt = oDs.Tables.Add("MailDetails");
            string[] asCols = { "SenderEmailAddress", "To", "CC", "Subject", "Body", "ReceivedTime" };
            foreach (string sCol in asCols) oDt.Columns.Add(sCol, typeof(string));
            try
            {
                // Uses the started application when there is one, otherwise a new one just for
                // this read, so StartOutlook isn't required.
                Outlook.OutlookApplication oReader = oApp ?? new Outlook.OutlookApplication();
                Outlook.MailItem oMail = oReader.Open(sFile);
                // Values follow the order of asCols; a field missing from the mail becomes an
                // empty string rather than failing the row.
                oDt.Rows.Add(asCols.Select(s => (object)(oMail.Fields.ContainsKey(s) ? oMail.Fields[s] : string.Empty)).ToArray());
                oMail.Close(false);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oDt.Rows.Add(asCols.Select(s => (object)string.Empty).ToArray());
            }
            return oDs;
        }
    }

    // Shows a PDF in the panel it is given: its name and path.
    public class WrenchPDFLink
    {
        private Tools oTools;

        /// <summary>
        /// The panel ShowPDF fills; while it is null, ShowPDF returns 0 and shows nothing.
        /// </summary>
        public Panel LoadPanel { get; set; }

        public WrenchPDFLink(ref Tools roTools) { oTools = roTools; }

        // 1 shown, 0 no panel to show it in, -1 error.
        public int ShowPDF(string sPath, ref string rsErr)
        {
            try
            {
                // The file check comes first, so a missing file returns -1 even when no panel is
                // set.
                if (!File.Exists(sPath)) { rsErr = "The file " + sPath + " can't be found."; return -1; }
                if (LoadPanel == null) return 0;
                // Clearing first leaves only the new label in the panel, replacing whatever was
                // shown before.
                LoadPanel.Controls.Clear();
                // No PDF rendering happens here. A label filling the panel shows the file name on
                // one line and the full path below it, centred.
                LoadPanel.Controls.Add(new Label { Dock = DockStyle.Fill, Text = Path.GetFileName(sPath) + Environment.NewLine + sPath, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
    }

    // Word as the template and signature screens use it: bookmarks, HTML copy, signature.
    public class Word_Interface
    {
        public int ReadBookMarks(string sPath, ref List<string> rlstBookMarks, ref string rsErr)
        {
            try
            {
                // A null list is created; an existing one keeps its items and the field names are
                // appended after them. The fields come from AppLinkTools.ReadFields, so Word need
                // not be running.
                if (rlstBookMarks == null) rlstBookMarks = new List<string>();
                rlstBookMarks.AddRange(AppLinkTools.ReadFields(sPath).Keys);
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        // Writes an HTML copy of the document beside it (its bookmarks as named spans); rsHtmlPath gets its path.
        public int SaveTemplateAsHTML(string sPath, ref string rsHtmlPath, ref string rsErr)
        {
            try
            {
                Dictionary<string, string> dFields = AppLinkTools.ReadFields(sPath);
                // The copy keeps the folder and base name but takes .htm, so C:\t\a.docx becomes
                // C:\t\a.htm, and an existing file of that name is overwritten.
                string sHtml = Path.ChangeExtension(sPath, ".htm");
                // The heading is the file name. Every field becomes a paragraph holding a span
                // whose id is the field name and whose text is its value, both HTML-encoded so
                // markup characters in them can't break the page.
                File.WriteAllText(sHtml, "<html><body><h1>" + System.Net.WebUtility.HtmlEncode(Path.GetFileName(sPath)) + "</h1>" +
                    string.Concat(dFields.Select(o => "<p><span id=\"" + System.Net.WebUtility.HtmlEncode(o.Key) + "\">" + System.Net.WebUtility.HtmlEncode(o.Value) + "</span></p>")) + "</body></html>");
                // Set only after the file is written, so on failure rsHtmlPath keeps its earlier
                // value.
                rsHtmlPath = sHtml;
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        public int Word_SetSignature(string sPath, ref int riStartPage, ref string rsErr)
        {
            // Each call starts its own Word instance, and the finally block quits it whether or
            // not signing succeeds.
            Word.WordApplication oApp = new Word.WordApplication();
            // Open is evaluated before Signature.Set is entered, so a failure to open escapes as
            // an exception instead of -1. The opened document's SetField becomes the field setter,
            // and the save goes through ActiveDocument.
            try { return Signature.Set(oApp.Open(sPath).SetField, () => oApp.ActiveDocument.Save(), ref riStartPage, ref rsErr); }
            finally { oApp.Quit(); }
        }
    }

    /// <summary>
    /// Signs a workbook the same way Word_Interface signs a document: its own Excel instance,
    /// Signature.Set, then Quit in a finally block.
    /// </summary>
    public class Excel_Interface
    {
        public int Excel_SetSignature(string sPath, ref int riStartPage, ref string rsErr)
        {
            Excel.ExcelApplication oApp = new Excel.ExcelApplication();
            try { return Signature.Set(oApp.Open(sPath).SetField, () => oApp.ActiveDocument.Save(), ref riStartPage, ref rsErr); }
            finally { oApp.Quit(); }
        }
    }

    /// <summary>
    /// Signs a drawing through its own AutoCAD instance. The start page that Signature.Set reports
    /// goes into a local and is not returned, so only the 1 or -1 result reaches the caller.
    /// </summary>
    public class AutoCAD_Interface
    {
        public int AutoCad_SetSignature(string sPath, ref string rsErr)
        {
            int iPage = 1;
            AutoCAD.AcadApplication oApp = new AutoCAD.AcadApplication();
            try { return Signature.Set(oApp.Open(sPath).SetField, () => oApp.ActiveDocument.Save(), ref iPage, ref rsErr); }
            finally { oApp.Quit(); }
        }
    }

    // The signature fields (SIGNED_BY, SIGNED_ON) written into a file through its application; the signature goes on page 1.
    internal static class Signature
    {
        /// <summary>
        /// Writes SIGNED_BY with the current login and SIGNED_ON with the local time as
        /// year-month-day hour:minute, then saves. The save comes last, so nothing is saved when a
        /// field can't be set. riStartPage is 1 on success and -1 on failure, matching the return
        /// value.
        /// </summary>
        internal static int Set(Action<string, string> aSetField, Action aSave, ref int riStartPage, ref string rsErr)
        {
            try
            {
                aSetField("SIGNED_BY", Tools.oCurrent.LoginName);
                aSetField("SIGNED_ON", DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
                aSave();
                riStartPage = 1;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                riStartPage = -1;
                return -1;
            }
        }
    }

    // Reads the annotations of a PDF (through PDFNet): one row per annotation, CONTENTS and TITLE.
    public class Acrobat_Interface
    {
        public int Read_Annotations(string sPath, ref DataSet roDsAnnotations, ref string rsErr)
        {
            try
            {
                // The DataSet is replaced before the file is read, so on failure the caller gets
                // the new, possibly partly filled, ANNOTATIONS table rather than the old one.
                roDsAnnotations = new DataSet();
                DataTable oDt = roDsAnnotations.Tables.Add("ANNOTATIONS");
                oDt.Columns.Add("TYPE", typeof(string));
                oDt.Columns.Add("CONTENTS", typeof(string));
                oDt.Columns.Add("TITLE", typeof(string));
                // Both documents are disposed when done. Only annotations are extracted into the
                // FDF, which is then saved as XFDF text for parsing.
                using (pdftron.PDF.PDFDoc oDoc = new pdftron.PDF.PDFDoc(sPath))
                using (pdftron.FDF.FDFDoc oFdf = oDoc.FDFExtract(pdftron.PDF.PDFDoc.ExtractFlag.e_annots_only))
                {
                    System.Xml.Linq.XDocument oXfdf = System.Xml.Linq.XDocument.Parse(oFdf.SaveAsXFDF());
                    // Names are matched by LocalName, so the XFDF namespace needn't be written
                    // out. Each child of an annots element is one annotation: TYPE is its element
                    // name, CONTENTS the text of its first contents child, and TITLE its title
                    // attribute, each empty when absent.
                    foreach (System.Xml.Linq.XElement oAnnots in oXfdf.Root.Elements().Where(e => e.Name.LocalName == "annots"))
                        foreach (System.Xml.Linq.XElement oAnnot in oAnnots.Elements())
                            oDt.Rows.Add(oAnnot.Name.LocalName, oAnnot.Elements().Where(e => e.Name.LocalName == "contents").Select(e => e.Value).FirstOrDefault() ?? string.Empty,
                                (string)oAnnot.Attribute("title") ?? string.Empty);
                }
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }
    }
}
