/*
 * Small modal dialogs built on frmDialogBase, which gives each an OK / Cancel strip, a grid
 * factory and a parameterized PostgreSQL query helper. Each subclass adds its body control, fills
 * it in the constructor and hooks btnOK.Click. Because btnOK carries DialogResult OK, that handler
 * runs and then the dialog closes, so results are left in public properties or written into tables
 * the caller passed in. Only frmConfigureDetails writes to the database, in one transaction, and
 * frmHelpwithExport writes a CSV file. Query failures in the constructors are logged through
 * Tools.ErrorLog and leave the dialog empty.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Npgsql;
using Shared;

namespace WMsg
{
    /// <summary>A dialog with a body and OK / Cancel at its foot.</summary>
    public class frmDialogBase : Form
    {
        protected Tools oTools;
        /// <summary>
        /// Docked at the bottom. A body control docked to Fill must be brought to the front after
        /// being added, so it is laid out last and takes only the space above this strip.
        /// </summary>
        protected Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
        /// <summary>
        /// DialogResult OK closes the dialog after the Click handlers that subclasses attach have
        /// run; a subclass sets it to None to keep the dialog open.
        /// </summary>
        protected Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Top };
        protected Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Top };

        protected frmDialogBase(ref Tools roTools, string sTitle, Size oSize)
        {
            oTools = roTools;
            Text = sTitle;
            ClientSize = oSize;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            pnlButtons.Width = oSize.Width;
            // Both buttons are placed from the right edge: with a width of 500, OK sits at x 330
            // and Cancel at x 415.
            btnOK.Location = new Point(oSize.Width - 170, 8);
            btnCancel.Location = new Point(oSize.Width - 85, 8);
            pnlButtons.Controls.AddRange(new Control[] { btnOK, btnCancel });
            Controls.Add(pnlButtons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        protected DataTable Query(string sSql, params object[] aoArgs)
        {
            DataTable oDt = new DataTable();
            using (var oConn = new NpgsqlConnection(oTools.ConnectionString))
            using (var oAdp = new NpgsqlDataAdapter(sSql, oConn))
            {
                for (int i = 0; i + 1 < aoArgs.Length; i += 2) oAdp.SelectCommand.Parameters.AddWithValue((string)aoArgs[i], aoArgs[i + 1] ?? DBNull.Value);
                oAdp.Fill(oDt);
            }
            return oDt;
        }

        /// <summary>
        /// Grids made here select one whole row at a time and let the user neither add nor delete
        /// rows.
        /// </summary>
        protected DataGridView NewGrid(bool bReadOnly)
        {
            return new DataGridView { Dock = DockStyle.Fill, ReadOnly = bReadOnly, AllowUserToAddRows = false, AllowUserToDeleteRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        }
    }

    /// <summary>Chooses a file signature (FILE_SIGNATURES) for a file type.</summary>
    public class frmFileSignatures : frmDialogBase
    {
        private DataGridView grdSignatures;
        /// <summary>
        /// Set from the current row on OK; if no row was current they stay empty, though the dialog
        /// still closes with OK.
        /// </summary>
        public string FileType { get; set; } = "";
        public string SignatureId { get; set; } = "";
        public string FileFormat { get; set; } = "";

        public frmFileSignatures(ref Tools roTools) : base(ref roTools, "File signatures", new Size(500, 350))
        {
            grdSignatures = NewGrid(true);
            Controls.Add(grdSignatures);
            grdSignatures.BringToFront();
            try { grdSignatures.DataSource = Query("SELECT * FROM FILE_SIGNATURES ORDER BY FILE_TYPE"); }
            catch (Exception ex) { oTools.ErrorLog(ex.ToString(), ex.Message, "frmFileSignatures", Name, "WMsg"); }
            // A double-click takes the row as OK would and closes the dialog.
            grdSignatures.CellDoubleClick += (s, e) => { btnOK.PerformClick(); };
            btnOK.Click += (s, e) =>
            {
                DataRowView oRow = grdSignatures.CurrentRow == null ? null : grdSignatures.CurrentRow.DataBoundItem as DataRowView;
                if (oRow == null) return;
                FileType = oRow["FILE_TYPE"].ToString();
                SignatureId = oRow["SIGNATURE_ID"].ToString();
                FileFormat = oRow["SIGNATURE"].ToString();
            };
        }
    }

    /// <summary>Chooses the application that opens a file type: one already named in FILE_TYPE_MASTER or a new name.</summary>
    public class frmFileApplications : frmDialogBase
    {
        private ListBox lstApplications = new ListBox { Dock = DockStyle.Fill };
        private TextBox txtApplication = new TextBox { Dock = DockStyle.Top };
        public string ApplicationName { get; set; } = "";

        public frmFileApplications(ref Tools roTools) : base(ref roTools, "Applications", new Size(400, 320))
        {
            Controls.Add(lstApplications);
            Controls.Add(txtApplication);
            // Bringing the list to the front makes it fill the space between the text box at the
            // top and the button strip.
            lstApplications.BringToFront();
            try
            {
                foreach (DataRow oRow in Query("SELECT DISTINCT APPLICATION_NAME FROM FILE_TYPE_MASTER WHERE APPLICATION_NAME IS NOT NULL ORDER BY APPLICATION_NAME").Rows)
                    lstApplications.Items.Add(oRow[0].ToString());
            }
            catch (Exception ex) { oTools.ErrorLog(ex.ToString(), ex.Message, "frmFileApplications", Name, "WMsg"); }
            // Choosing a listed name copies it into the text box, where it can be edited or
            // replaced by a new name.
            lstApplications.SelectedIndexChanged += (s, e) => { if (lstApplications.SelectedItem != null) txtApplication.Text = lstApplications.SelectedItem.ToString(); };
            // The name is returned trimmed, so an empty box returns an empty name.
            btnOK.Click += (s, e) => { ApplicationName = txtApplication.Text.Trim(); };
        }
    }

    /// <summary>Sets custom property values (the CHAR_ columns) on all the selected documents at once.</summary>
    public class frmBulkUpdateCustomProperties : frmDialogBase
    {
        private DataGridView grdProperties;
        /// <summary>
        /// The caller's table of selected documents; OK writes the entered values into it directly.
        /// </summary>
        private DataTable dtSelected;
        private DataTable dtProperties;
        public int iFolder_ID { get; set; }
        public DataSet oDsCustomLov { get; set; }

        public frmBulkUpdateCustomProperties(ref Tools roTools, string sGenoKeys, int iMode, ref DataTable rdtSelectedDocuments) : base(ref roTools, "Update custom properties", new Size(520, 380))
        {
            dtSelected = rdtSelectedDocuments;
            grdProperties = NewGrid(false);
            Controls.Add(grdProperties);
            grdProperties.BringToFront();
            dtProperties = new DataTable();
            dtProperties.Columns.Add("FIELD_NAME", typeof(string));
            dtProperties.Columns.Add("PROPERTY", typeof(string));
            dtProperties.Columns.Add("VALUE", typeof(string));
            try
            {
                // The properties offered are the selected documents' columns whose name starts
                // with CHAR_, in any letter case; CUSTOM_CHAR_MSTR then supplies a display name
                // for each one it knows.
                string[] asFields = dtSelected.Columns.Cast<DataColumn>().Select(c => c.ColumnName).Where(c => c.StartsWith("CHAR_", StringComparison.OrdinalIgnoreCase)).ToArray();
                DataTable oDtChars = Query("SELECT CHAR_ID, CHAR_NAME, FIELD_NAME FROM CUSTOM_CHAR_MSTR WHERE FIELD_NAME = ANY(@fields) ORDER BY CHAR_NAME", "fields", asFields);
                // One row per property with an empty VALUE for the user to fill; FIELD_NAME ties
                // it back to its document column.
                foreach (DataRow oRow in oDtChars.Rows) dtProperties.Rows.Add(oRow["FIELD_NAME"], oRow["CHAR_NAME"], "");
                oDsCustomLov = new DataSet();
                // The list-of-values rows of those properties, found by CHAR_ID, are kept for the
                // caller in oDsCustomLov under the table name CUSTOM_LOV.
                DataTable oDtLov = Query("SELECT L.* FROM CUSTOM_LOV_MSTR L WHERE L.CHAR_ID = ANY(@ids)", "ids", oDtChars.Rows.Cast<DataRow>().Select(r => oTools.ConvertToInt(r["CHAR_ID"])).ToArray());
                oDtLov.TableName = "CUSTOM_LOV";
                oDsCustomLov.Tables.Add(oDtLov);
            }
            catch (Exception ex) { oTools.ErrorLog(ex.ToString(), ex.Message, "frmBulkUpdateCustomProperties", Name, "WMsg"); }
            grdProperties.DataSource = dtProperties;
            grdProperties.Columns["FIELD_NAME"].Visible = false;
            grdProperties.Columns["PROPERTY"].ReadOnly = true;
            btnOK.Click += (s, e) =>
            {
                grdProperties.EndEdit();
                foreach (DataRow oProperty in dtProperties.Rows)
                {
                    string sValue = oProperty["VALUE"].ToString();
                    // An empty value leaves that property unchanged on every document, so this
                    // dialog only sets values and cannot clear them.
                    if (sValue.Length == 0) continue;
                    // Example: VALUE "A" on the row for CHAR_3 sets CHAR_3 to "A" on every
                    // selected document.
                    foreach (DataRow oDoc in dtSelected.Rows) oDoc[oProperty["FIELD_NAME"].ToString()] = sValue;
                }
            };
        }
    }

    /// <summary>A message with the rows it concerns, which can be exported to a CSV file.</summary>
    public class frmHelpwithExport : frmDialogBase
    {
        public frmHelpwithExport(string sMessage, DataSet oDsDetails, string sHiddenColumn, ref Tools roTools) : base(ref roTools, roTools.ApplicationName, new Size(700, 420))
        {
            DataGridView grdDetails = NewGrid(true);
            Label lblMessage = new Label { Dock = DockStyle.Top, Height = 48, Text = sMessage, Padding = new Padding(6) };
            Controls.Add(grdDetails);
            Controls.Add(lblMessage);
            grdDetails.BringToFront();
            // Without details an empty table is shown, and an export then writes only an empty
            // header line.
            DataTable oDt = oDsDetails != null && oDsDetails.Tables.Count > 0 ? oDsDetails.Tables[0] : new DataTable();
            grdDetails.DataSource = oDt;
            if (!string.IsNullOrEmpty(sHiddenColumn) && grdDetails.Columns.Contains(sHiddenColumn)) grdDetails.Columns[sHiddenColumn].Visible = false;
            btnOK.Text = "Export...";
            // With DialogResult None the dialog stays open after an export; Close is the way out.
            btnOK.DialogResult = DialogResult.None;
            btnCancel.Text = "Close";
            btnOK.Click += (s, e) =>
            {
                using (SaveFileDialog oDlg = new SaveFileDialog { Filter = "CSV files (*.csv)|*.csv", FileName = "Details.csv" })
                {
                    if (oDlg.ShowDialog(this) != DialogResult.OK) return;
                    StringBuilder sb = new StringBuilder();
                    // The hidden column is left out of the file too; with no hidden column named,
                    // every column is kept.
                    var aoColumns = oDt.Columns.Cast<DataColumn>().Where(c => c.ColumnName != sHiddenColumn).ToList();
                    sb.AppendLine(string.Join(",", aoColumns.Select(c => Csv(c.ColumnName))));
                    foreach (DataRow oRow in oDt.Rows) sb.AppendLine(string.Join(",", aoColumns.Select(c => Csv(oRow[c].ToString()))));
                    File.WriteAllText(oDlg.FileName, sb.ToString());
                }
            };
        }

        /// <summary>
        /// Every field is quoted and its inner quotes doubled, so commas and line breaks stay
        /// inside one field: He said "hi" becomes "He said ""hi""", and a null becomes an empty
        /// quoted field.
        /// </summary>
        private static string Csv(string s) { return "\"" + (s ?? "").Replace("\"", "\"\"") + "\""; }
    }

    /// <summary>How a mail is added: 1 the mail without attachments, 2 the mail only, 3 the attachments as documents, 4 the mail and its attachments linked.
    /// 3 and 4 need the right to add documents.</summary>
    public class frmPromptMailChoice : frmDialogBase
    {
        /// <summary>
        /// 1 to 4 as in the summary; 2 unless the user picks another.
        /// </summary>
        public int iChoice { get; set; } = -1;

        public frmPromptMailChoice(ref Tools roTools, bool bCanAddDocuments) : base(ref roTools, "Add mail", new Size(380, 190))
        {
            string[] asChoices = { "The mail, without its attachments", "The mail only", "The attachments as separate documents", "The mail and its attachments as linked documents" };
            FlowLayoutPanel pnlChoices = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            for (int i = 0; i < asChoices.Length; i++)
            {
                // Copied on each pass, because the lambda below would otherwise capture the shared
                // loop variable and see its final value.
                int iValue = i + 1;
                // Choices 3 and 4 are disabled without the right to add documents, and choice 2
                // starts checked.
                RadioButton rb = new RadioButton { Text = asChoices[i], AutoSize = true, Enabled = iValue <= 2 || bCanAddDocuments, Checked = iValue == 2 };
                rb.CheckedChanged += (s, e) => { if (rb.Checked) iChoice = iValue; };
                pnlChoices.Controls.Add(rb);
            }
            // Checked was set in the initializer before the handler was attached, so the handler
            // never saw it; the default is set here to match.
            iChoice = 2;
            Controls.Add(pnlChoices);
            pnlChoices.BringToFront();
        }
    }

    /// <summary>Which menu items of a screen the user sees (FORM_MENU_MSTR / MENU_ITEM_DETAILS of the login).</summary>
    public class frmConfigureDetails : frmDialogBase
    {
        private CheckedListBox lstItems = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public frmConfigureDetails(ref ContextMenuStrip rcmnu, ref object[] raoItems, ref Tools roTools, ref string rsProject, ref string rsMenuName, ref string rsFormName, Enumerators.ConfigureDetail eObject)
            : base(ref roTools, "Configure menu", new Size(360, 420))
        {
            // Copied to locals because a lambda cannot use ref parameters.
            string sProject = rsProject, sMenuName = rsMenuName, sFormName = rsFormName;
            Controls.Add(lstItems);
            lstItems.BringToFront();
            // Separators are left out, so index i of lstItems and of aoItems names the same menu
            // item throughout.
            var aoItems = rcmnu.Items.Cast<ToolStripItem>().Where(i => !(i is ToolStripSeparator)).ToList();
            // Each item is listed by its text without the & mnemonic markers, and starts checked
            // when it is currently available.
            foreach (ToolStripItem oItem in aoItems) lstItems.Items.Add(oItem.Text.Replace("&", ""), oItem.Available);
            btnOK.Click += (s, e) =>
            {
                try
                {
                    using (var oConn = new NpgsqlConnection(oTools.ConnectionString))
                    {
                        oConn.Open();
                        object oMenuId;
                        // The casts to citext make login, form, project and menu name match
                        // regardless of letter case.
                        using (var oCmd = new NpgsqlCommand("SELECT MENU_ID FROM FORM_MENU_MSTR WHERE LOGIN_NAME = CAST(@login AS citext) AND FORM_NAME = CAST(@form AS citext) AND PROJECT = CAST(@project AS citext) AND MENU_NAME = CAST(@menu AS citext) AND OBJECT = @object", oConn))
                        {
                            oCmd.Parameters.AddWithValue("login", oTools.LoginName ?? "");
                            oCmd.Parameters.AddWithValue("form", sFormName ?? "");
                            oCmd.Parameters.AddWithValue("project", sProject ?? "");
                            oCmd.Parameters.AddWithValue("menu", sMenuName ?? "");
                            oCmd.Parameters.AddWithValue("object", (int)eObject);
                            oMenuId = oCmd.ExecuteScalar();
                        }
                        using (var oTrans = oConn.BeginTransaction())
                        {
                            // With no FORM_MENU_MSTR row for this screen, nothing is stored, the
                            // empty transaction commits, and the choice applies only to the open
                            // menu.
                            if (oMenuId != null)
                            {
                                // The menu's rows are replaced as a whole: all deleted, then one
                                // inserted per item, inside one transaction, so a failure before
                                // Commit leaves the old rows.
                                using (var oCmd = new NpgsqlCommand("DELETE FROM MENU_ITEM_DETAILS WHERE MENU_ID = @id", oConn, oTrans))
                                {
                                    oCmd.Parameters.AddWithValue("id", oMenuId);
                                    oCmd.ExecuteNonQuery();
                                }
                                for (int i = 0; i < aoItems.Count; i++)
                                    using (var oCmd = new NpgsqlCommand("INSERT INTO MENU_ITEM_DETAILS (MENU_ID, MENU_ITEM_NAME, VISIBLE, SL_NO, MENU_ORDER, IS_DENIED) VALUES (@id, @name, @visible, @sl, @sl, 0)", oConn, oTrans))
                                    {
                                        oCmd.Parameters.AddWithValue("id", oMenuId);
                                        // Rows store the item's Name, not the text shown in the
                                        // list.
                                        oCmd.Parameters.AddWithValue("name", aoItems[i].Name);
                                        oCmd.Parameters.AddWithValue("visible", lstItems.GetItemChecked(i) ? 1 : 0);
                                        // SL_NO and MENU_ORDER both take the 1-based position, so
                                        // the third item gets 3.
                                        oCmd.Parameters.AddWithValue("sl", i + 1);
                                        oCmd.ExecuteNonQuery();
                                    }
                            }
                            oTrans.Commit();
                        }
                    }
                    // The open menu changes only after the commit. On an exception the message is
                    // shown and the menu stays as it was, though the dialog still closes.
                    for (int i = 0; i < aoItems.Count; i++) aoItems[i].Visible = lstItems.GetItemChecked(i);
                }
                catch (Exception ex)
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnOK_Click", Name, "WMsg");
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            };
        }
    }

    /// <summary>Which files of the documents are sent by mail: odsDistribution comes in with the documents and goes out with
    /// one row (GENO_KEY, DOC_TYPE, NEED_REF_DOC) per kind of file chosen; bFormClose is true when the user confirmed.</summary>
    public class frmDistributionOptions : frmDialogBase
    {
        public DataSet odsDistribution { get; set; }
        public string sPurpose { get; set; } = "";
        public bool bFormClose { get; set; }

        public frmDistributionOptions(ref Tools roTools) : base(ref roTools, "Distribution options", new Size(340, 250))
        {
            // Each kind holds its text, its DocumentType and whether it starts checked; only
            // Document does.
            var aoKinds = new[]
            {
                Tuple.Create("Document", NucleusEnumerators.Document.DocumentType.DOCUMENT, true),
                Tuple.Create("Spectre files", NucleusEnumerators.Document.DocumentType.SPECTERFILE, false),
                Tuple.Create("Attachments", NucleusEnumerators.Document.DocumentType.ATTACHMENT, false),
                Tuple.Create("Comments", NucleusEnumerators.Document.DocumentType.COMMENT, false),
                Tuple.Create("Client comments", NucleusEnumerators.Document.DocumentType.CLIENTCOMMENT, false),
                Tuple.Create("Squad check comments", NucleusEnumerators.Document.DocumentType.SQUADCHKCOMMENT, false),
            };
            CheckedListBox lstKinds = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            foreach (var oKind in aoKinds) lstKinds.Items.Add(oKind.Item1, oKind.Item3);
            Controls.Add(lstKinds);
            lstKinds.BringToFront();
            btnOK.Click += (s, e) =>
            {
                DataSet oDs = new DataSet();
                // The new set replaces odsDistribution, so the documents it came in with are not
                // kept in it.
                DataTable oDt = oDs.Tables.Add("MAIL_CACHE");
                oDt.Columns.Add("GENO_KEY", typeof(int));
                oDt.Columns.Add("DOC_TYPE", typeof(int));
                oDt.Columns.Add("NEED_REF_DOC", typeof(int));
                for (int i = 0; i < aoKinds.Length; i++)
                    if (lstKinds.GetItemChecked(i)) oDt.Rows.Add(0, (int)aoKinds[i].Item2, 0);
                // AcceptChanges leaves the rows Unchanged rather than Added.
                oDs.AcceptChanges();
                odsDistribution = oDs;
                // bFormClose is set only here, so it stays false when the dialog is cancelled.
                bFormClose = true;
            };
        }
    }

    /// <summary>The internal response (status code, its description, the external transmittal number, the receipt or expected date) given to the checked rows (ICHK 1) of oDs.</summary>
    public class frmUpdateInternalResponse : frmDialogBase
    {
        public string ObjType { get; set; } = "";

        public frmUpdateInternalResponse(ref Tools roTools, ref DataSet oDs) : base(ref roTools, "Internal response", new Size(380, 200))
        {
            // Held in a local because the lambdas below cannot use the ref parameter; it is the
            // same DataSet, so OK edits the caller's rows.
            DataSet oDsRows = oDs;
            TableLayoutPanel pnlFields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            TextBox txtCode = new TextBox { Width = 165 };
            TextBox txtDescription = new TextBox { Width = 200 };
            Button btnCode = new Button { Text = "...", Width = 30 };
            // Stays null until the code button has found a status, so a code typed by hand never
            // changes REVISION_REQUIRED.
            string sRevisionRequired = null;
            FlowLayoutPanel pnlCode = new FlowLayoutPanel { AutoSize = true, Margin = Padding.Empty };
            pnlCode.Controls.AddRange(new Control[] { txtCode, btnCode });
            // the internal status codes of the documents' project, as the grid's status button offers them
            btnCode.Click += (s, e) =>
            {
                DataSet oDsCodes = null;
                string sErr = "";
                DataTable oDtRows = oDsRows != null && oDsRows.Tables.Count > 0 ? oDsRows.Tables[0] : null;
                // The order is taken from the first row's document; it is -1 without rows, without
                // IDOC_ID or without a DOC_INFO row.
                DataTable oDtOrder = oDtRows != null && oDtRows.Rows.Count > 0 && oDtRows.Columns.Contains("IDOC_ID") ? Query("SELECT ORDER_ID FROM DOC_INFO WHERE IDOC_ID = @d", "d", oTools.ConvertToInt(oDtRows.Rows[0]["IDOC_ID"])) : null;
                int iOrderId = oDtOrder != null && oDtOrder.Rows.Count > 0 ? oTools.ConvertToInt(oDtOrder.Rows[0][0]) : -1;
                // A failed call or an empty list leaves the fields as they were; otherwise the
                // first status returned fills the code and description.
                if (new Search.CommomSearch(ref oTools).Get_InternalStatus(ref oDsCodes, ref sErr, iOrderId) != 1 || oDsCodes.Tables[0].Rows.Count == 0) return;
                txtCode.Text = oDsCodes.Tables[0].Rows[0]["INTR_STAT_CODE"].ToString();
                txtDescription.Text = oDsCodes.Tables[0].Rows[0]["INTR_STAT_DESC"].ToString();
                // Any value other than "1" counts as no revision required and gives "0".
                sRevisionRequired = oDsCodes.Tables[0].Rows[0]["REVISION_REQUIRED"].ToString() == "1" ? "1" : "0";
            };
            TextBox txtExtTransNo = new TextBox { Width = 200 };
            // The date is applied only when the picker's check box is ticked, and it starts
            // unticked.
            DateTimePicker dtpReceipt = new DateTimePicker { Width = 200, ShowCheckBox = true, Checked = false };
            // The panel has two columns, so each label and its field fill one row.
            pnlFields.Controls.Add(new Label { Text = "Status code", AutoSize = true }); pnlFields.Controls.Add(pnlCode);
            pnlFields.Controls.Add(new Label { Text = "Status", AutoSize = true }); pnlFields.Controls.Add(txtDescription);
            pnlFields.Controls.Add(new Label { Text = "External transmittal no.", AutoSize = true }); pnlFields.Controls.Add(txtExtTransNo);
            pnlFields.Controls.Add(new Label { Text = "Receipt date", AutoSize = true }); pnlFields.Controls.Add(dtpReceipt);
            Controls.Add(pnlFields);
            pnlFields.BringToFront();
            btnOK.Click += (s, e) =>
            {
                if (oDsRows == null || oDsRows.Tables.Count == 0) return;
                DataTable oDt = oDsRows.Tables[0];
                // the internal response (DOI, TKI) gives the date a reply is expected, the receipt details the date the external transmittal came in
                string sDateField = ObjType == "DOI" || ObjType == "TKI" ? "EXPECTED_RCPT_DATE" : "EXT_AGENCY_TRN_RCPT_DATE";
                foreach (DataRow oRow in oDt.Rows)
                {
                    // When the table has ICHK only checked rows are changed; without it every row
                    // is.
                    if (oDt.Columns.Contains("ICHK") && oRow["ICHK"].ToString() != "1") continue;
                    // Each field is written only when it is filled in and the table has its
                    // column, so blank fields keep the rows' current values.
                    if (txtCode.Text.Length > 0 && oDt.Columns.Contains("INT_APPR_STATUS_CODE")) oRow["INT_APPR_STATUS_CODE"] = txtCode.Text;
                    if (txtDescription.Text.Length > 0 && oDt.Columns.Contains("INTR_STAT_DESC")) oRow["INTR_STAT_DESC"] = txtDescription.Text;
                    if (sRevisionRequired != null && txtCode.Text.Length > 0 && oDt.Columns.Contains("REVISION_REQUIRED")) oRow["REVISION_REQUIRED"] = sRevisionRequired;
                    if (txtExtTransNo.Text.Length > 0 && oDt.Columns.Contains("EXT_AGENCY_TRN_NO")) oRow["EXT_AGENCY_TRN_NO"] = txtExtTransNo.Text;
                    // A DateTime column gets the date without its time; any other column gets the
                    // date as text in oTools.sLocalDateFormat.
                    if (dtpReceipt.Checked && oDt.Columns.Contains(sDateField)) oRow[sDateField] = oDt.Columns[sDateField].DataType == typeof(DateTime) ? (object)dtpReceipt.Value.Date : dtpReceipt.Value.ToString(oTools.sLocalDateFormat);
                }
            };
        }
    }
}
