using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Npgsql;
using Shared;

namespace Document
{
    /// <summary>
    /// Attaches a file to a document revision as an associated file of one type (comment, markup, spector ...),
    /// or, opened with the association to replace, puts the file in place of that association's file.
    /// The saved association comes back in oDs (DOC_ID_ASSO, FILE_ID); a cancelled dialog leaves oDs empty.
    /// </summary>
    public class frmAddAssoicated : Form
    {
        private Tools oTools;
        private int iAssoType, iDocId, iDocRevNo = -1, iVersionNo = -1, iRunId = -1, iRoutingId = -1, iRoutingSubId = -1;
        private int iReplacedSource = -1, iAssoFileId = -1;
        private bool bReplace = false, bDocRefDropDown = false;
        private string sFilePath = string.Empty, sDocNumber = string.Empty, sDocVerNo = string.Empty;
        private DataSet oDsResult;
        private TextBox txtDocument, txtFileName, txtType, txtPurpose;
        private Button btnOK, btnCancel;

        public DataSet oDs { get { return oDsResult ?? (oDsResult = new DataSet()); } set { oDsResult = value; } }
        public bool isConsFile { get; set; }
        public bool isReviewFile { get; set; }
        /// <summary>In replace mode: "Type", "File Name" and "Purpose" in, the chosen values out; null when cancelled.</summary>
        public DataRow oDrAssoDtls { get; set; }
        public bool bDialogResultOK { get; set; }

        public frmAddAssoicated(int iAssoicatedType, int viDocId, int viDocRevNo, string vsDocNumber, string vsDocVerNo, int viVersionNo,
                                int viRunId, int viRoutingId, int viRoutingSubId, bool vbDocRefDropDown, ref Tools roTools, string vsFilePath)
        {
            oTools = roTools;
            iAssoType = iAssoicatedType;
            iDocId = viDocId;
            iDocRevNo = viDocRevNo;
            sDocNumber = vsDocNumber;
            sDocVerNo = vsDocVerNo;
            iVersionNo = viVersionNo;
            iRunId = viRunId;
            iRoutingId = viRoutingId;
            iRoutingSubId = viRoutingSubId;
            bDocRefDropDown = vbDocRefDropDown;
            sFilePath = vsFilePath;
            InitializeComponent();
        }

        public frmAddAssoicated(int iAssoicatedType, int viDocId, int viDocRevNo, string vsDocNumber, string vsDocVerNo, int viVersionNo,
                                int viRunId, int viRoutingId, int viRoutingSubId, ref Tools roTools, string vsFilePath)
            : this(iAssoicatedType, viDocId, viDocRevNo, vsDocNumber, vsDocVerNo, viVersionNo, viRunId, viRoutingId, viRoutingSubId, false, ref roTools, vsFilePath)
        {
        }

        /// <summary>Replace mode: the file of association viReplacedSource (DOC_ID_ASSO, now holding file viAssoFileId) becomes vsFilePath.</summary>
        public frmAddAssoicated(int iAssoicatedType, int viDocId, int viReplacedSource, int viAssoFileId, bool vbReplace, ref Tools roTools, string vsFilePath)
        {
            oTools = roTools;
            iAssoType = iAssoicatedType;
            iDocId = viDocId;
            iReplacedSource = viReplacedSource;
            iAssoFileId = viAssoFileId;
            bReplace = vbReplace;
            sFilePath = vsFilePath;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            TableLayoutPanel tlpMain = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 5, Padding = new Padding(8) };
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            txtDocument = new TextBox { Name = "txtDocument", ReadOnly = true, Dock = DockStyle.Fill };
            txtFileName = new TextBox { Name = "txtFileName", ReadOnly = true, Dock = DockStyle.Fill };
            txtType = new TextBox { Name = "txtType", Dock = DockStyle.Fill };
            txtPurpose = new TextBox { Name = "txtPurpose", Dock = DockStyle.Fill };
            string[] asLabels = { "Document", "File", "Type", "Purpose" };
            Control[] aoFields = { txtDocument, txtFileName, txtType, txtPurpose };
            for (int i = 0; i < asLabels.Length; i++)
            {
                tlpMain.Controls.Add(new Label { Text = asLabels[i], AutoSize = true, Anchor = AnchorStyles.Left }, 0, i);
                tlpMain.Controls.Add(aoFields[i], 1, i);
            }
            btnOK = new Button { Name = "btnOK", Text = "OK" };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            pnlButtons.Controls.Add(btnCancel);
            pnlButtons.Controls.Add(btnOK);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            Controls.Add(tlpMain);
            Controls.Add(pnlButtons);
            Name = "frmAddAssoicated";
            Text = "Associated File";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(460, 170);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Load += new EventHandler(frmAddAssoicated_Load);
        }

        private void frmAddAssoicated_Load(object sender, EventArgs e)
        {
            txtDocument.Text = bReplace ? iDocId.ToString() : sDocNumber + (sDocVerNo == string.Empty ? "" : " (" + sDocVerNo + ")");
            txtFileName.Text = sFilePath;
            if (bReplace && oDrAssoDtls != null)
            {
                txtType.Text = oDrAssoDtls["Type"].ToString();
                txtPurpose.Text = oDrAssoDtls["Purpose"].ToString();
            }
            else if (isConsFile || isReviewFile)
            {
                txtPurpose.Text = isConsFile ? "Consolidated File" : "Reviewed File";
                txtPurpose.ReadOnly = true;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if ((bReplace ? ReplaceFile(ref sErr) : AddFile(ref sErr)) != 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                bDialogResultOK = true;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "frmAddAssoicated", " Document");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (bReplace) oDrAssoDtls = null;
            oDsResult = new DataSet();
        }

        /// <summary>Puts the file into the vault and records it as a new association of the document revision (DOC_INFO_ASSO).</summary>
        private int AddFile(ref string rsErr)
        {
            int iFileId = -1, iAssoId = -1;
            FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
            if (oFileManager.Save(ref iFileId, sFilePath, ref rsErr, false, NucleusEnumerators.Document.DocumentType.ATTACHMENT) != 1) return -1;
            if (oTools.GetNextID("NEXT_DOC_ID_ASSO", "SYS_COUNTERS", ref iAssoId, ref rsErr) != 1) return -1;
            using (NpgsqlConnection oConn = new NpgsqlConnection(oTools.ConnectionString))
            using (NpgsqlCommand oCmd = new NpgsqlCommand("INSERT INTO DOC_INFO_ASSO (DOC_ID_ASSO, LINK_OBJECT_ID, LINK_OBJECT_TYPE, LINK_OBJECT_INT_REV_NO, LINK_OBJECT_VER_NO, ASSOCIATION_TYPE, FILE_ID, " +
                "ASSOC_PURPOSE, DESCRIPTION, RUN_ID, ROUTING_ID, ROUTING_SUB_ID, CREATED_BY, CREATED_ON) SELECT @asso, IDOC_ID, '0', COALESCE(@rev, INT_REV_NO), COALESCE(@ver, VERSION_NO), @type, @file, " +
                "@purpose, @descr, @run, @routing, @routingsub, @login, now() FROM DOC_INFO WHERE IDOC_ID = @doc", oConn))
            {
                oCmd.Parameters.Add(new NpgsqlParameter("asso", iAssoId));
                oCmd.Parameters.Add(new NpgsqlParameter("rev", NpgsqlTypes.NpgsqlDbType.Integer) { Value = iDocRevNo >= 0 ? (object)iDocRevNo : DBNull.Value });
                oCmd.Parameters.Add(new NpgsqlParameter("ver", NpgsqlTypes.NpgsqlDbType.Integer) { Value = iVersionNo >= 0 ? (object)iVersionNo : DBNull.Value });
                oCmd.Parameters.Add(new NpgsqlParameter("type", iAssoType));
                oCmd.Parameters.Add(new NpgsqlParameter("file", iFileId));
                oCmd.Parameters.Add(new NpgsqlParameter("purpose", txtPurpose.Text.Trim()));
                oCmd.Parameters.Add(new NpgsqlParameter("descr", txtType.Text.Trim()));
                oCmd.Parameters.Add(new NpgsqlParameter("run", NpgsqlTypes.NpgsqlDbType.Integer) { Value = iRunId > 0 ? (object)iRunId : DBNull.Value });
                oCmd.Parameters.Add(new NpgsqlParameter("routing", NpgsqlTypes.NpgsqlDbType.Integer) { Value = iRoutingId > 0 ? (object)iRoutingId : DBNull.Value });
                oCmd.Parameters.Add(new NpgsqlParameter("routingsub", NpgsqlTypes.NpgsqlDbType.Integer) { Value = iRoutingSubId > 0 ? (object)iRoutingSubId : DBNull.Value });
                oCmd.Parameters.Add(new NpgsqlParameter("login", oTools.LoginName));
                oCmd.Parameters.Add(new NpgsqlParameter("doc", iDocId));
                oConn.Open();
                if (oCmd.ExecuteNonQuery() != 1)
                {
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 700002, true);
                    return -1;
                }
            }
            DataSet oDsAsso = new DataSet();
            DataTable oDt = oDsAsso.Tables.Add("ASSOCIATED");
            oDt.Columns.Add("DOC_ID_ASSO", typeof(int));
            oDt.Columns.Add("FILE_ID", typeof(int));
            oDt.Columns.Add("ASSOCIATION_TYPE", typeof(int));
            oDt.Columns.Add("ORIGINAL_F_NAME", typeof(string));
            oDt.Rows.Add(iAssoId, iFileId, iAssoType, Path.GetFileName(sFilePath));
            oDsAsso.AcceptChanges();
            oDsResult = oDsAsso;
            return 1;
        }

        /// <summary>Puts the file into the vault and makes it the file of association iReplacedSource; the old file is kept in DOC_INFO_ASSO_VER.</summary>
        private int ReplaceFile(ref string rsErr)
        {
            int iFileId = -1;
            FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
            if (oFileManager.Save(ref iFileId, sFilePath, ref rsErr, false, NucleusEnumerators.Document.DocumentType.ATTACHMENT) != 1) return -1;
            using (NpgsqlConnection oConn = new NpgsqlConnection(oTools.ConnectionString))
            {
                oConn.Open();
                using (NpgsqlTransaction oTrans = oConn.BeginTransaction())
                {
                    using (NpgsqlCommand oCmd = new NpgsqlCommand("INSERT INTO DOC_INFO_ASSO_VER (DOC_ID_ASSO, FILE_ID, ASSO_VER_NO, ASSOC_PURPOSE, LINK_OBJECT_INT_REV_NO, CREATED_BY, CREATED_ON, LAST_EDITED_BY, LAST_EDITED_ON) " +
                        "SELECT DOC_ID_ASSO, FILE_ID, (SELECT COALESCE(MAX(ASSO_VER_NO), 0) + 1 FROM DOC_INFO_ASSO_VER WHERE DOC_ID_ASSO = @asso), ASSOC_PURPOSE, LINK_OBJECT_INT_REV_NO, CREATED_BY, CREATED_ON, @login, now() " +
                        "FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO = @asso", oConn, oTrans))
                    {
                        oCmd.Parameters.Add(new NpgsqlParameter("asso", iReplacedSource));
                        oCmd.Parameters.Add(new NpgsqlParameter("login", oTools.LoginName));
                        oCmd.ExecuteNonQuery();
                    }
                    using (NpgsqlCommand oCmd = new NpgsqlCommand("UPDATE DOC_INFO_ASSO SET FILE_ID = @file, DESCRIPTION = @descr, ASSOC_PURPOSE = @purpose, LAST_EDITED_BY = @login, LAST_EDITED_ON = now() WHERE DOC_ID_ASSO = @asso", oConn, oTrans))
                    {
                        oCmd.Parameters.Add(new NpgsqlParameter("file", iFileId));
                        oCmd.Parameters.Add(new NpgsqlParameter("descr", txtType.Text.Trim()));
                        oCmd.Parameters.Add(new NpgsqlParameter("purpose", txtPurpose.Text.Trim()));
                        oCmd.Parameters.Add(new NpgsqlParameter("login", oTools.LoginName));
                        oCmd.Parameters.Add(new NpgsqlParameter("asso", iReplacedSource));
                        oCmd.ExecuteNonQuery();
                    }
                    oTrans.Commit();
                }
            }
            if (oDrAssoDtls != null)
            {
                oDrAssoDtls["File Name"] = sFilePath;
                oDrAssoDtls["Type"] = txtType.Text.Trim();
                oDrAssoDtls["Purpose"] = txtPurpose.Text.Trim();
            }
            return 1;
        }
    }
}
