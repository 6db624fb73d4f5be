/*
 * Collects a replacement file and comments, uploads the file, and builds the single input row for
 * a replace at check-in. The caller shows the form and, on DialogResult.OK, reads
 * ReplaceTempFileURL, which holds the replace schema with one filled INPUT_MAIN row.
 * bReplaceCancelled stays true on any other close. Upload reads the document's current values,
 * including the genealogy key used for the upload, from the DataSet passed in, through DocValue.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Shared
{
    /// <summary>Asks for the file that replaces the document's file at check-in and the comments on it; OK uploads the file to the vault and hands the replace input (INPUT_MAIN) back.</summary>
    public class frmCheckInComments : Form
    {
        private Tools oTools;
        private DataSet oDsDocument;
        private int iDocId;
        private TextBox txtFile = new TextBox { Dock = DockStyle.Top };
        private Button btnBrowse = new Button { Text = "Browse...", Dock = DockStyle.Top };
        private TextBox txtComments = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
        private Button btnOK = new Button { Text = "OK", Location = new Point(230, 8) };
        private Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(315, 8) };

        public bool bIsChecked;
        public bool bReplaceCancelled = true;
        public DataSet ReplaceTempFileURL { get; private set; }
        public string sReplacePath { get { return txtFile.Text; } set { txtFile.Text = value; } }

        public frmCheckInComments(ref Tools roTools, ref DataSet roDs, int viDocId, ref bool rbIsChecked)
        {
            oTools = roTools;
            oDsDocument = roDs;
            iDocId = viDocId;
            // The ref argument is only read, so later changes to bIsChecked stay on this form.
            bIsChecked = rbIsChecked;
            Text = "Check in";
            ClientSize = new Size(400, 260);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            pnlButtons.Controls.AddRange(new Control[] { btnOK, btnCancel });
            // Docking follows reverse adding order. The button panel takes the bottom, then the
            // File label, file box, Browse button and Comments label stack down from the top, and
            // the comments box fills the rest.
            Controls.Add(txtComments);
            Controls.Add(new Label { Text = "Comments", Dock = DockStyle.Top, Height = 18 });
            Controls.Add(btnBrowse);
            Controls.Add(txtFile);
            Controls.Add(new Label { Text = "File", Dock = DockStyle.Top, Height = 18 });
            Controls.Add(pnlButtons);
            CancelButton = btnCancel;
            btnBrowse.Click += (s, e) =>
            {
                using (OpenFileDialog oDlg = new OpenFileDialog { CheckFileExists = true, Multiselect = false })
                    if (oDlg.ShowDialog(this) == DialogResult.OK) txtFile.Text = oDlg.FileName;
            };
            // OK has no DialogResult of its own, so a failed Upload leaves the form open; only a
            // result of 1 clears bReplaceCancelled and closes the form.
            btnOK.Click += (s, e) => { if (Upload() == 1) { bReplaceCancelled = false; DialogResult = DialogResult.OK; } };
        }

        private object DocValue(string sColumn)
        {
            // Takes the first table that has the column and at least one row, and reads row 0.
            // With no such table, or no DataSet, the value is DBNull.
            DataTable oDt = oDsDocument == null ? null : oDsDocument.Tables.Cast<DataTable>().FirstOrDefault(t => t.Columns.Contains(sColumn) && t.Rows.Count > 0);
            return oDt == null ? DBNull.Value : oDt.Rows[0][sColumn];
        }

        private int Upload()
        {
            string sErr = string.Empty;
            try
            {
                string sPath = txtFile.Text.Trim();
                // A missing file is reported without logging and returns -1, like any other
                // failure.
                if (!File.Exists(sPath)) { MessageBox.Show(this, "Select the file to check in.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information); return -1; }
                Nucleus_GateWay.cDocument oDoc = new Nucleus_GateWay.cDocument(ref oTools);
                DataSet oDs = null;
                // GetSchemaReplace supplies the DataSet whose INPUT_MAIN table the new row is
                // built on. A failure becomes an exception so the catch logs it.
                if (oDoc.GetSchemaReplace(ref oDs, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.Success) throw new Exception(sErr);
                string sUrl = string.Empty;
                int iEncrypted = 0;
                int iGenoKey = oTools.ConvertToInt(DocValue("GENO_KEY"));
                if (new Nucleus_GateWay.cFileManager(ref oTools).UploadFile(sPath, ref sUrl, ref iEncrypted, ref sErr, iGenoKey) != 1) throw new Exception(sErr);
                DataRow oRow = oDs.Tables["INPUT_MAIN"].NewRow();
                foreach (string sColumn in new[] { "FILE_ID", "REV_NO_INDEX", "REV_NO_VALUE", "USER_REV_NO_INDEX", "USER_REV_NO_VALUE", "USER_REV_SERIES_ID", "LCS_CODE" })
                    oRow[sColumn] = DocValue(sColumn) == DBNull.Value ? (object)DBNull.Value : DocValue(sColumn).ToString();
                oRow["PROCESS_ID"] = iDocId;
                oRow["IDOC_ID"] = iDocId;
                oRow["TEMP_FILE_URL"] = sUrl;
                oRow["COMMENTS"] = txtComments.Text;
                oRow["SOURCE_LOCATION"] = sPath;
                oRow["FILE_COMPOSITION"] = "0";
                oRow["ORIGINAL_F_NAME"] = Path.GetFileName(sPath);
                // The timestamp is written year-month-day with a 24-hour clock. FILE_TYPE keeps
                // the dot, so report.pdf gives .PDF.
                oRow["FILE_LAST_MODIFIED_ON"] = File.GetLastWriteTime(sPath).ToString("yyyy-MM-dd HH:mm:ss");
                oRow["FILE_TYPE"] = Path.GetExtension(sPath).ToUpper();
                oDs.Tables["INPUT_MAIN"].Rows.Add(oRow);
                // ReplaceTempFileURL is set only here, after the row is complete, so it stays null
                // when any step fails.
                ReplaceTempFileURL = oDs;
                return 1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "Upload", "frmCheckInComments", " Shared");
                MessageBox.Show(this, ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
        }
    }
}
