/*
 * Supplies the viewer windows and a printer picker. frmJview copies a document's files out of the
 * vault into a temp folder for that document through FileManager, then loads the last one into the
 * embedded viewer. It applies the watermark held in AutoVueTools.sWatermark, so that value must be
 * set before a file is shown. frmPrinterSelector writes one chosen printer into every row of the
 * print DataSet, where Print_Bulk later reads PRINTER_NAME.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Shared;

namespace AutoVue
{
    // The viewer window: copies the files of a document out of the vault and shows the main one.
    public class frmJview : Form
    {
        private Tools oTools;
        private readonly AutoVueX.AvViewer avViewer = new AutoVueX.AvViewer { Dock = DockStyle.Fill };

        public frmJview(string sUrl, ref Tools roTools)
        {
            oTools = roTools;
            Text = "Viewer";
            Size = new Size(800, 600);
            Controls.Add(avViewer);
        }

        // Copies every file of oDsFiles.Tables[0] (FILE_ID, ORIGINAL_F_NAME) into one temp folder and shows the last (the document's own file); rsPath gets its path.
        private int Show(DataSet oDsFiles, string sFolderName, ref string rsPath, ref string rsErr)
        {
            try
            {
                // The folder is temp\view\<name>; for document 12, revision 3, version 1 the
                // callers below pass 12_3_1. CreateDirectory does nothing when the folder already
                // exists.
                string sFolder = Path.Combine(Path.GetTempPath(), "view", sFolderName);
                Directory.CreateDirectory(sFolder);
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                string sShown = null;
                foreach (DataRow oDr in oDsFiles.Tables[0].Rows)
                {
                    sShown = Path.Combine(sFolder, Convert.ToString(oDr["ORIGINAL_F_NAME"]));
                    // Stops at the first copy that fails, leaving rsErr as Copy set it and showing
                    // nothing.
                    if (oFileManager.Copy(Convert.ToInt32(oDr["FILE_ID"]), sShown, ref rsErr) < 1) return -1;
                }
                // An empty table leaves sShown null; the error text is looked up through
                // WMsg.MsgManager.
                if (sShown == null) { rsErr = WMsg.MsgManager.GetMessage("M_5980"); return -1; }
                rsPath = sShown;
                return ShowFile(sShown, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "frmJview", " AutoVue");
                return -1;
            }
        }

        // Shows a file already copied out of the vault.
        public int ShowFile(string sPath, ref string rsErr)
        {
            try
            {
                avViewer.SRC = sPath;
                // The watermark is read on every call, so one set after the window first opened
                // applies to the next file shown.
                avViewer.Watermark = AutoVueTools.sWatermark;
                Text = Path.GetFileName(sPath);
                // base.Show is Form's own Show, not the private copy-and-show overload above.
                base.Show();
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "frmJview", " AutoVue");
                return -1;
            }
        }

        public int ViewDocuments(int iDocId, int iRevNo, int iVerNo, int iServerId, DataSet oDsFiles, ref string rsErr)
        {
            string sPath = string.Empty;
            return Show(oDsFiles, iDocId + "_" + iRevNo + "_" + iVerNo, ref sPath, ref rsErr);
        }

        public int PreviewViewDocuments(int iDocId, int iRevNo, int iVerNo, int iServerId, DataSet oDsFiles, ref string rsPath, ref string rsErr)
        {
            return Show(oDsFiles, iDocId + "_" + iRevNo + "_" + iVerNo, ref rsPath, ref rsErr);
        }

        public int PreView_Associated(int iAssociatedDocId, int iServerId, DataSet oDsFiles, ref string rsTargetPath, ref string rsErr)
        {
            // Associated documents get their own folder, asso_ plus the id (for example asso_45),
            // apart from the doc_rev_ver folders.
            return Show(oDsFiles, "asso_" + iAssociatedDocId, ref rsTargetPath, ref rsErr);
        }
    }

    // Picks the printer for each document to print: DocData is the given DataSet with PRINTER_NAME set on every row of Tables[0].
    public class frmPrinterSelector : Form
    {
        private Tools oTools;
        private readonly ComboBox cboPrinter = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly DataGridView dgvDocuments = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private readonly Button btnOK = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };

        public DataSet DocData { get; private set; }

        public frmPrinterSelector(ref Tools roTools, ref DataSet roDsPrint)
        {
            oTools = roTools;
            DocData = roDsPrint;
            Text = "Select printer";
            Size = new Size(500, 400);
            Controls.Add(dgvDocuments);
            Controls.Add(cboPrinter);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            // Printers listed in the DataSet's Printers table come first, skipping empty names.
            // Installed printers not already listed follow, and the first entry is preselected.
            if (DocData.Tables.Contains("Printers") && DocData.Tables["Printers"].Columns.Contains("PRINTER_NAME"))
                foreach (DataRow oDr in DocData.Tables["Printers"].Rows)
                    if (Convert.ToString(oDr["PRINTER_NAME"]).Length > 0) cboPrinter.Items.Add(Convert.ToString(oDr["PRINTER_NAME"]));
            foreach (string sPrinter in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                if (!cboPrinter.Items.Contains(sPrinter)) cboPrinter.Items.Add(sPrinter);
            if (cboPrinter.Items.Count > 0) cboPrinter.SelectedIndex = 0;
            dgvDocuments.DataSource = DocData.Tables[0];
            btnOK.Click += (s, e) =>
            {
                DataTable oDt = DocData.Tables[0];
                if (!oDt.Columns.Contains("PRINTER_NAME")) oDt.Columns.Add("PRINTER_NAME", typeof(string));
                // Every document gets the same printer. With no printers at all, SelectedItem is
                // null and Convert.ToString gives an empty name, which PrintToDevice then rejects
                // because no printer is installed.
                foreach (DataRow oDr in oDt.Rows) oDr["PRINTER_NAME"] = Convert.ToString(cboPrinter.SelectedItem);
                // AcceptChanges leaves the DataSet with no pending edits when the caller reads
                // DocData.
                oDt.AcceptChanges();
            };
        }
    }

    // The viewer window the print paths open; made to find whether the viewer is there.
    public class frmAutoVuePrint : Form
    {
        private Tools oTools;
        private readonly AutoVueX.AvViewer avViewer = new AutoVueX.AvViewer { Dock = DockStyle.Fill };
        private DataSet oDsPrint;

        public frmAutoVuePrint(ref Tools roTools, DataSet voDsPrint)
        {
            oTools = roTools;
            oDsPrint = voDsPrint;
            Text = "Print";
            Controls.Add(avViewer);
        }
    }
}
