/*
 * A dialog takes a file path, either passed in or picked with Browse, and stores that file through
 * FileManager. It then records the file through the gateway, either as a new association on a
 * document revision or as the new file of an existing association. OK checks that the file exists
 * and then hands off to AddAssociated or ReplaceAssociated. Both of those call SaveBrowsedFile
 * first, build gateway input rows, and finish with direct SQL through RunSql. The caller sets
 * oDrAssoDtls, isConsFile and isReviewFile before showing the dialog, because Load reads them, and
 * reads oDs, oDrAssoDtls and bDialogResultOK after it closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Npgsql;
using Shared;

namespace Document
{
    // Attaches a file (comment, markup, spector, squad check ...) to a revision of a document, or
    // replaces the file of an existing association. The attached association row comes back in oDs.
    public class frmAddAssoicated : Form
    {
        private Tools oTools;
        private int iAssoicatedType = -1;
        private int iDocID = -1;
        /// <summary>
        /// When this is -1, MAIN_DOC_REV_NO is left unset in both gateway rows. The replace
        /// constructor always passes -1.
        /// </summary>
        private int iRevNo = -1;
        private string sRevNo = string.Empty;
        private string sUserRevNo = string.Empty;
        private int iVersionNo = 0;
        private int iRunId = 0;
        private int iRoutingId = 0;
        private int iRoutingSubId = 0;
        /// <summary>
        /// When true, Browse is disabled. For Comment associations it also makes AddAssociated
        /// delete the matching DOCUMENT_COMMENTING row.
        /// </summary>
        private bool bFromWorkingCopy = false;
        /// <summary>
        /// Starts as the path passed in and is overwritten with the text box value on OK. It is the
        /// file that gets saved, the PATH used in the delete, and the value written to "File Name".
        /// </summary>
        private string sBrowsed = string.Empty;
        private bool bReplace = false;
        private int iReplacedSource = -1;

        /// <summary>
        /// Only AddAssociated replaces this, and only after every step succeeds. In replace mode it
        /// stays an empty DataSet.
        /// </summary>
        public DataSet oDs = new DataSet();
        /// <summary>
        /// Caller-supplied row with "Type", "Purpose" and "File Name" columns. Load prefills from
        /// it and ReplaceAssociated writes back to it.
        /// </summary>
        public DataRow oDrAssoDtls = null;
        /// <summary>
        /// isConsFile and isReviewFile fix the purpose text and disable the combo. isConsFile wins
        /// when both are set.
        /// </summary>
        public bool isConsFile = false;
        public bool isReviewFile = false;
        public bool bDialogResultOK = false;

        private Label lblDocument;
        private Label lblFileName;
        private TextBox txtFileName;
        private Button btnBrowse;
        private Label lblType;
        private TextBox txtType;
        private Label lblPurpose;
        private ComboBox cboPurpose;
        private Button btnOK;
        private Button btnCancel;

        public frmAddAssoicated(int viAssoicatedType, int viDocID, int viRevNo, string vsRevNo, string vsUserRevNo, int viVersionNo,
            int viRunId, int viRoutingId, int viRoutingSubId, bool vbFromWorkingCopy, ref Tools roTools, string vsBrowsed)
        {
            oTools = roTools;
            iAssoicatedType = viAssoicatedType;
            iDocID = viDocID;
            iRevNo = viRevNo;
            sRevNo = vsRevNo;
            sUserRevNo = vsUserRevNo;
            iVersionNo = viVersionNo;
            iRunId = viRunId;
            iRoutingId = viRoutingId;
            iRoutingSubId = viRoutingSubId;
            bFromWorkingCopy = vbFromWorkingCopy;
            // A null path becomes empty, so the text box and File.Exists always get a string.
            sBrowsed = vsBrowsed ?? string.Empty;
            InitializeComponent();
        }

        public frmAddAssoicated(int viAssoicatedType, int viDocID, int viRevNo, string vsRevNo, string vsUserRevNo, int viVersionNo,
            int viRunId, int viRoutingId, int viRoutingSubId, ref Tools roTools, string vsBrowsed)
            : this(viAssoicatedType, viDocID, viRevNo, vsRevNo, vsUserRevNo, viVersionNo, viRunId, viRoutingId, viRoutingSubId, false, ref roTools, vsBrowsed)
        {
        }

        // Replaces the file of association viReplacedSource (DOC_ID_ASSO) of document viDocID.
        public frmAddAssoicated(int viAssoicatedType, int viDocID, int viReplacedSource, int viAssoFileID, bool vbFromWorkingCopy, ref Tools roTools, string vsBrowsed)
            : this(viAssoicatedType, viDocID, -1, string.Empty, string.Empty, 0, 0, 0, 0, vbFromWorkingCopy, ref roTools, vsBrowsed)
        {
            // These are set after the chained constructor has run, so Load sees replace mode.
            bReplace = true;
            iReplacedSource = viReplacedSource;
        }

        /// <summary>
        /// txtFileName is read-only, so the path can come only from the constructor or Browse.
        /// </summary>
        private void InitializeComponent()
        {
            lblDocument = new Label();
            lblFileName = new Label();
            txtFileName = new TextBox();
            btnBrowse = new Button();
            lblType = new Label();
            txtType = new TextBox();
            lblPurpose = new Label();
            cboPurpose = new ComboBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            lblDocument.Location = new Point(12, 12);
            lblDocument.Size = new Size(440, 20);
            lblDocument.Name = "lblDocument";
            lblFileName.Location = new Point(12, 44);
            lblFileName.Size = new Size(90, 20);
            lblFileName.Text = "File Name";
            lblFileName.Name = "lblFileName";
            txtFileName.Location = new Point(108, 41);
            txtFileName.Size = new Size(308, 20);
            txtFileName.ReadOnly = true;
            txtFileName.Name = "txtFileName";
            btnBrowse.Location = new Point(422, 40);
            btnBrowse.Size = new Size(30, 22);
            btnBrowse.Text = "...";
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            lblType.Location = new Point(12, 76);
            lblType.Size = new Size(90, 20);
            lblType.Text = "Type";
            lblType.Name = "lblType";
            txtType.Location = new Point(108, 73);
            txtType.Size = new Size(344, 20);
            txtType.MaxLength = 255;
            txtType.Name = "txtType";
            lblPurpose.Location = new Point(12, 108);
            lblPurpose.Size = new Size(90, 20);
            lblPurpose.Text = "Purpose";
            lblPurpose.Name = "lblPurpose";
            cboPurpose.Location = new Point(108, 105);
            cboPurpose.Size = new Size(344, 21);
            cboPurpose.Name = "cboPurpose";
            btnOK.Location = new Point(296, 144);
            btnOK.Size = new Size(75, 25);
            btnOK.Text = "OK";
            btnOK.Name = "btnOK";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(377, 144);
            btnCancel.Size = new Size(75, 25);
            btnCancel.Text = "Cancel";
            btnCancel.Name = "btnCancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(464, 181);
            Controls.AddRange(new Control[] { lblDocument, lblFileName, txtFileName, btnBrowse, lblType, txtType, lblPurpose, cboPurpose, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "frmAddAssoicated";
            Text = "Add Associated File";
            Load += new EventHandler(frmAddAssoicated_Load);
            FormClosed += new FormClosedEventHandler(frmAddAssoicated_FormClosed);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Runs at Show, after the caller has set the public fields, so the prefill and purpose
        /// lock see them.
        /// </summary>
        private void frmAddAssoicated_Load(object sender, EventArgs e)
        {
            try
            {
                txtFileName.Text = sBrowsed;
                // A working copy recorded for commenting is attached as it is.
                btnBrowse.Enabled = !bFromWorkingCopy;
                if (bReplace)
                {
                    Text = "Replace Associated File";
                    lblDocument.Text = string.Empty;
                    if (oDrAssoDtls != null)
                    {
                        txtType.Text = oDrAssoDtls["Type"].ToString();
                        cboPurpose.Text = oDrAssoDtls["Purpose"].ToString();
                    }
                }
                else
                {
                    // For example, sRevNo "2", sUserRevNo "B" and version 3 give "Revision 2 (B),
                    // version 3". The parenthesis is dropped when the user revision is empty or
                    // equal to sRevNo.
                    lblDocument.Text = "Revision " + sRevNo + (sUserRevNo.Length > 0 && sUserRevNo != sRevNo ? " (" + sUserRevNo + ")" : "") + ", version " + iVersionNo.ToString();
                }
                // This comes after the prefill from oDrAssoDtls, so a fixed purpose overrides the
                // stored one.
                if (isConsFile)
                    cboPurpose.Text = "Consolidated File";
                else if (isReviewFile)
                    cboPurpose.Text = "Reviewed File";
                cboPurpose.Enabled = !(isConsFile || isReviewFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // A failure while logging is swallowed, so the dialog still opens after the
                // message.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", "frmAddAssoicated", " Document"); }
                catch { }
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog oDlg = new OpenFileDialog())
            {
                // The picker opens on the current path. Cancelling it leaves the path unchanged.
                oDlg.FileName = txtFileName.Text;
                if (oDlg.ShowDialog(this) == DialogResult.OK)
                    txtFileName.Text = oDlg.FileName;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string sErrMsg = string.Empty;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // An empty path also fails here. The return inside try still runs finally, so the
                // cursor is reset.
                if (!File.Exists(txtFileName.Text))
                {
                    MessageBox.Show("The file '" + txtFileName.Text + "' does not exist.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Copied before dispatching, because saving, the SQL and the write-back all read
                // sBrowsed, not the text box.
                sBrowsed = txtFileName.Text;
                // Both handlers return 1 on success. Anything else is rethrown with their message,
                // shown below, and leaves the dialog open for another try.
                if ((bReplace ? ReplaceAssociated(ref sErrMsg) : AddAssociated(ref sErrMsg)) != 1)
                    throw new Exception(sErrMsg);
                // Set before Close so that FormClosed keeps oDrAssoDtls.
                bDialogResultOK = true;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", "frmAddAssoicated", " Document"); }
                catch { }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel carries DialogResult.Cancel, so the caller sees Cancel.
            Close();
        }

        // A dialog closed without OK hands no replaced details back.
        private void frmAddAssoicated_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (bReplace && !bDialogResultOK) oDrAssoDtls = null;
        }

        private string Description()
        {
            // For example, "  Markup " gives "Markup". Blank text gives "Attached by " followed by
            // the user name.
            return txtType.Text.Trim().Length > 0 ? txtType.Text.Trim() : "Attached by " + oTools.UserName;
        }

        // The browsed file goes into the vault (as a squad-check comment or an attachment); its FILE_ID.
        private int SaveBrowsedFile(ref string rsErr)
        {
            // Save fills iFileId by ref. A result other than 1 throws rsErr, which the calling
            // handler catches and turns into -1.
            int iFileId = -1;
            FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
            if (oFileManager.Save(ref iFileId, sBrowsed, ref rsErr, false, iAssoicatedType == (int)Nucleus_GateWay.AssociationType.SquadCheck ?
                NucleusEnumerators.Document.DocumentType.SQUADCHKCOMMENT : NucleusEnumerators.Document.DocumentType.ATTACHMENT) != 1)
                throw new Exception(rsErr);
            return iFileId;
        }

        // The file goes into the vault, then the gateway records the association (AddAssoDocument);
        // the new DOC_INFO_ASSO row with its file name is read back into oDs.
        private int AddAssociated(ref string rsErr)
        {
            // Both start null: the gateway schema call fills oDsInput, and RunSql creates
            // oDsResult.
            DataSet oDsInput = null;
            DataSet oDsResult = null;
            try
            {
                int iFileId = SaveBrowsedFile(ref rsErr);

                Nucleus_GateWay.cDocument oDocument = new Nucleus_GateWay.cDocument(ref oTools);
                if (oDocument.GetSchemaAddAssoDocument(ref oDsInput, ref rsErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                    throw new Exception(rsErr);
                // INPUT_MAIN and INPUT_DOC_ATTACHMENTS each get one row with PROCESS_ID 1 and the
                // same MAIN_DOC_ID.
                DataRow oDr = oDsInput.Tables["INPUT_MAIN"].NewRow();
                oDr["PROCESS_ID"] = 1;
                oDr["MAIN_DOC_ID"] = iDocID;
                if (iRevNo >= 0) oDr["MAIN_DOC_REV_NO"] = iRevNo;
                oDsInput.Tables["INPUT_MAIN"].Rows.Add(oDr);
                oDr = oDsInput.Tables["INPUT_DOC_ATTACHMENTS"].NewRow();
                oDr["PROCESS_ID"] = 1;
                oDr["MAIN_DOC_ID"] = iDocID;
                if (iRevNo >= 0) oDr["MAIN_DOC_REV_NO"] = iRevNo;
                oDr["ASSO_TYPE"] = iAssoicatedType;
                // The share type comes from oTools for the association type, not from the dialog.
                oDr["SHARE_TYPE"] = oTools.GetDefaultCommentShareType(iAssoicatedType);
                oDr["FILE_ID"] = iFileId;
                oDr["FILE_NAME"] = Path.GetFileName(sBrowsed);
                oDr["DESCRIPTION"] = Description();
                // A blank purpose leaves ASSO_PURPOSE unset instead of storing an empty string.
                if (cboPurpose.Text.Trim().Length > 0) oDr["ASSO_PURPOSE"] = cboPurpose.Text.Trim();
                oDr["RUN_ID"] = iRunId;
                oDr["ROUTING_ID"] = iRoutingId;
                oDr["ROUTING_SUB_ID"] = iRoutingSubId;
                oDsInput.Tables["INPUT_DOC_ATTACHMENTS"].Rows.Add(oDr);
                oDsInput.AcceptChanges();
                if (oDocument.AddAssoDocument(ref oDsInput, ref rsErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                    throw new Exception(rsErr);
                // The new association id is read back from the same input row after
                // AddAssoDocument succeeds.
                int iAssoId = oTools.ConvertToInt(oDsInput.Tables["INPUT_DOC_ATTACHMENTS"].Rows[0]["ASSO_ID"].ToString());

                // The LEFT JOIN still returns the association row when FILE_INDEX has no match.
                // RunSql upper-cases the column names.
                if (RunSql("SELECT A.DOC_ID_ASSO, A.LINK_OBJECT_ID, A.LINK_OBJECT_INT_REV_NO, A.LINK_OBJECT_VER_NO, A.ASSOCIATION_TYPE, A.FILE_ID, A.DESCRIPTION, " +
                           "A.ASSOC_PURPOSE, A.CREATED_BY, A.CREATED_ON, F.ORIGINAL_F_NAME, F.FILE_TYPE FROM DOC_INFO_ASSO A LEFT JOIN FILE_INDEX F ON F.FILE_ID = A.FILE_ID " +
                           "WHERE A.DOC_ID_ASSO = @p0", ref oDsResult, ref rsErr, iAssoId) != 1)
                    throw new Exception(rsErr);
                // The recorded working copy for commenting, once attached, is no longer recorded.
                if (bFromWorkingCopy && iAssoicatedType == (int)Nucleus_GateWay.AssociationType.Comment)
                {
                    // The delete matches PATH against sBrowsed exactly, as well as the login name
                    // and document id.
                    DataSet oDsDel = null;
                    if (RunSql("DELETE FROM DOCUMENT_COMMENTING WHERE LOGIN_NAME = @p0 AND IDOC_ID = @p1 AND PATH = @p2", ref oDsDel, ref rsErr, oTools.LoginName, iDocID, sBrowsed) != 1)
                        throw new Exception(rsErr);
                }
                // Reached only after every step has succeeded, so a failed add leaves the caller's
                // oDs untouched.
                oDs = oDsResult;
                return 1;
            }
            catch (Exception ex)
            {
                // The message goes back through rsErr for btnOK_Click to show, and the full
                // exception is logged here.
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "frmAddAssoicated", " Document");
                return -1;
            }
        }

        // The new file goes into the vault and takes the place of the association's file
        // (ReplaceAssoDocument keeps the old one as a version); type and purpose are updated.
        private int ReplaceAssociated(ref string rsErr)
        {
            DataSet oDsInput = null;
            DataSet oDsResult = null;
            try
            {
                int iFileId = SaveBrowsedFile(ref rsErr);

                Nucleus_GateWay.cDocument oDocument = new Nucleus_GateWay.cDocument(ref oTools);
                if (oDocument.GetSchemaReplaceAssoDocument(ref oDsInput, ref rsErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                    throw new Exception(rsErr);
                // ASSO_IDOC_ID names the association being replaced, and NEW_FILE_ID is the file
                // just saved.
                DataRow oDr = oDsInput.Tables["INPUT_MAIN"].NewRow();
                oDr["PROCESS_ID"] = 1;
                oDr["PARENT_IDOC_ID"] = iDocID;
                oDr["ASSO_IDOC_ID"] = iReplacedSource;
                oDr["ASSO_TYPE"] = iAssoicatedType;
                oDr["NEW_FILE_ID"] = iFileId;
                oDsInput.Tables["INPUT_MAIN"].Rows.Add(oDr);
                oDsInput.AcceptChanges();
                if (oDocument.ReplaceAssoDocument(ref oDsInput, ref rsErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                    throw new Exception(rsErr);

                // Parameters map by position: @p0 is the association id, @p1 the description and
                // @p2 the purpose. A blank purpose becomes DBNull and clears ASSOC_PURPOSE.
                // RETURNING gives the adapter a result set to fill.
                if (RunSql("UPDATE DOC_INFO_ASSO SET DESCRIPTION = @p1, ASSOC_PURPOSE = @p2 WHERE DOC_ID_ASSO = @p0 RETURNING DOC_ID_ASSO",
                           ref oDsResult, ref rsErr, iReplacedSource, Description(), cboPurpose.Text.Trim().Length > 0 ? cboPurpose.Text.Trim() : null) != 1)
                    throw new Exception(rsErr);

                // The caller's row gets the full path and the trimmed type as typed, not the
                // "Attached by" fallback stored in DESCRIPTION.
                if (oDrAssoDtls != null)
                {
                    oDrAssoDtls["File Name"] = sBrowsed;
                    oDrAssoDtls["Type"] = txtType.Text.Trim();
                    oDrAssoDtls["Purpose"] = cboPurpose.Text.Trim();
                }
                return 1;
            }
            catch (Exception ex)
            {
                // The message goes back through rsErr and the exception is logged. The -1 keeps
                // the dialog open.
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "frmAddAssoicated", " Document");
                return -1;
            }
        }

        /// <summary>
        /// Each value becomes parameter pN, where N is its index in aoValues, and a null value
        /// becomes DBNull. The result rows are appended as a new table.
        /// </summary>
        private int RunSql(string sSql, ref DataSet roDs, ref string rsErr, params object[] aoValues)
        {
            try
            {
                using (NpgsqlConnection oConn = new NpgsqlConnection(oTools.ConnectionString))
                using (NpgsqlCommand oCmd = new NpgsqlCommand(sSql, oConn))
                {
                    for (int i = 0; i < aoValues.Length; i++)
                        oCmd.Parameters.Add(new NpgsqlParameter("p" + i.ToString(), aoValues[i] ?? DBNull.Value));
                    oConn.Open();
                    // A null DataSet is created, and an existing one gains a table named "Table",
                    // then "Table1", "Table2", and so on.
                    if (roDs == null) roDs = new DataSet();
                    DataTable oDt = new DataTable("Table" + (roDs.Tables.Count == 0 ? "" : roDs.Tables.Count.ToString()));
                    using (NpgsqlDataAdapter oDa = new NpgsqlDataAdapter(oCmd)) oDa.Fill(oDt);
                    // Column names are upper-cased so callers can index them the same way
                    // regardless of how the query spells them.
                    foreach (DataColumn oCol in oDt.Columns) oCol.ColumnName = oCol.ColumnName.ToUpperInvariant();
                    roDs.Tables.Add(oDt);
                }
                // Returns 1 even when no row matched, such as an UPDATE or DELETE that changed
                // nothing.
                return 1;
            }
            catch (Exception ex)
            {
                // Errors are not logged here. The callers log them after receiving -1.
                rsErr = ex.Message;
                return -1;
            }
        }
    }
}
