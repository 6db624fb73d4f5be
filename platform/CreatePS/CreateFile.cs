/*
 * Prints a one-page sheet naming a file. PrintToDevice checks the file and the printer, then
 * prints the name and path through PrintDocument, and PrintBulkPC wraps it with an out error
 * string.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace CreatePS
{
    // Sends a file to a printer: a page with the file's name and path.
    public class CreateFile
    {
        private string sJobName = "Document";

        public CreateFile() { }
        public CreateFile(object oOwner, string sJob) { sJobName = sJob; }

        // 1 printed, -1 when the file or the printer isn't there (rsErr says which).
        public int PrintToDevice(string sPath, string sPrinterName, ref string rsErr)
        {
            try
            {
                if (!File.Exists(sPath)) { rsErr = "The file " + sPath + " can't be found."; return -1; }
                bool bKnown = false;
                foreach (string sInstalled in PrinterSettings.InstalledPrinters)
                    if (string.IsNullOrEmpty(sPrinterName) || string.Equals(sInstalled, sPrinterName, StringComparison.OrdinalIgnoreCase)) bKnown = true;
                if (!bKnown) { rsErr = "The printer '" + sPrinterName + "' is not available."; return -1; }
                using (PrintDocument oDoc = new PrintDocument())
                {
                    if (!string.IsNullOrEmpty(sPrinterName)) oDoc.PrinterSettings.PrinterName = sPrinterName;
                    // The job is listed as the job name, a dash and the file name, for example
                    // "Document - a.pdf" with the default job name.
                    oDoc.DocumentName = sJobName + " - " + Path.GetFileName(sPath);
                    oDoc.PrintPage += (s, e) =>
                    {
                        using (Font oFont = new Font(FontFamily.GenericSansSerif, 12))
                            e.Graphics.DrawString(Path.GetFileName(sPath) + "\n" + sPath, oFont, Brushes.Black, e.MarginBounds);
                    };
                    oDoc.Print();
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        public int PrintBulkPC(string sPath, string sPrinterName, int iDocId, out string rsErr)
        {
            // An out parameter must be assigned before it can be passed on by ref.
            rsErr = string.Empty;
            return PrintToDevice(sPath, sPrinterName, ref rsErr);
        }
    }
}
