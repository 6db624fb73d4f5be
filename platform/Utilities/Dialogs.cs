/*
 * Small Windows Forms dialogs shared across the platform: messages with detail grids, yes/no
 * questions, a text prompt, help text, legends, a copy-finished notice and a busy indicator. Each
 * dialog builds its controls in code in its constructor. Those whose content depends on properties
 * the caller sets after construction fill themselves in their Load handler, so the caller must set
 * those properties before showing the form. Answers are kept in properties set by the button that
 * closed the form, and several dialogs hide the form's own DialogResult with a string holding the
 * pressed caption.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    /// <summary>A message with its details and the rows it concerns; the answer is the caption of the button pressed ("OK", "No", "Cancel", "Yes").</summary>
    public class frmMessageDetails : Form
    {
        public Label lblMessage;
        public TextBox txtDetails;
        public DataGridView grdValues;
        public CheckBox chkDontShow;
        public FlowLayoutPanel pnlButtons;
        private Tools oTools;
        private MessageBoxIcon eIcon;

        public string sShowMessage { get; set; } = string.Empty;
        public string sDetailedMsg { get; set; } = string.Empty;
        public string UIFrom { get; set; } = string.Empty;
        public DataSet oDsValues { get; set; }
        public DataSet oDsDetails { get; set; }
        public int iDoc_id { get; set; } = -1;
        public int iObsoleteOperation { get; set; }
        public bool NoChoice { get; set; }
        public bool ShowOKCancelOnly { get; set; }
        public bool bISFromNucleus { get; set; }
        /// <summary>True when the user answered No.</summary>
        public bool bNoclick { get; private set; }
        /// <summary>1 when "don't show again" was ticked.</summary>
        public int iDontShow { get; private set; }
        /// <summary>1 OK/Yes, 2 No, 3 Cancel.</summary>
        public int iResult { get; private set; }
        /// <summary>
        /// Hides Form.DialogResult, so assigning it in the button handlers sets this caption string
        /// and not the modal result. It stays empty when the form is closed without a button.
        /// </summary>
        public new string DialogResult { get; private set; } = string.Empty;

        public frmMessageDetails(MessageBoxIcon veIcon, ref Tools roTools)
        {
            oTools = roTools;
            eIcon = veIcon;
            // A null Tools is accepted here, and the title then falls back to "Message".
            Text = roTools != null ? roTools.ApplicationName : "Message";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 380);
            lblMessage = new Label { Left = 10, Top = 10, Width = 540, Height = 50 };
            txtDetails = new TextBox { Left = 10, Top = 65, Width = 540, Height = 50, Multiline = true, ReadOnly = true };
            grdValues = new DataGridView { Left = 10, Top = 120, Width = 540, Height = 190, ReadOnly = true, AllowUserToAddRows = false };
            chkDontShow = new CheckBox { Left = 10, Top = 318, Width = 300, Text = "Do not show this message again" };
            pnlButtons = new FlowLayoutPanel { Left = 250, Top = 340, Width = 300, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            Controls.AddRange(new Control[] { lblMessage, txtDetails, grdValues, chkDontShow, pnlButtons });
            // Filling waits for Load because the message, data and button-choice properties are
            // set by the caller after construction.
            Load += (s, e) => Fill();
        }

        private void Fill()
        {
            lblMessage.Text = sShowMessage;
            txtDetails.Text = sDetailedMsg;
            txtDetails.Visible = sDetailedMsg.Length > 0;
            // oDsValues wins when both data sets are set, and only the first table of the chosen
            // set is shown.
            DataSet oDs = oDsValues ?? oDsDetails;
            if (oDs != null && oDs.Tables.Count > 0) grdValues.DataSource = oDs.Tables[0];
            // The checkbox is shown only for bISFromNucleus, though every button still records its
            // state in iDontShow.
            chkDontShow.Visible = bISFromNucleus;
            // The first flag that is set picks the buttons, in this order: NoChoice, then
            // ShowOKCancelOnly, then bISFromNucleus. Because the panel lays out right to left, the
            // first button added sits rightmost, so the last case reads OK, No, Cancel from left
            // to right.
            if (NoChoice)
                AddButton("OK", 1);
            else if (ShowOKCancelOnly)
            {
                AddButton("Cancel", 3);
                AddButton("OK", 1);
            }
            else if (bISFromNucleus)
            {
                AddButton("No", 2);
                AddButton("Yes", 1);
            }
            else
            {
                AddButton("Cancel", 3);
                AddButton("No", 2);
                AddButton("OK", 1);
            }
        }

        private void AddButton(string sCaption, int iValue)
        {
            Button oBtn = new Button { Text = sCaption, Width = 80 };
            // Each button keeps its own caption and value in the closure; for example, No sets
            // iResult 2, bNoclick true and DialogResult "No".
            oBtn.Click += (s, e) =>
            {
                DialogResult = sCaption;
                iResult = iValue;
                bNoclick = iValue == 2;
                iDontShow = chkDontShow.Checked ? 1 : 0;
                Close();
            };
            pnlButtons.Controls.Add(oBtn);
        }
    }

    /// <summary>A message with the rows it concerns (a help grid).</summary>
    public class frmHelpGrid : Form
    {
        public Label lblMessage;
        public DataGridView grdDetails;
        public Button btnOk;

        public frmHelpGrid(string sMessage, DataSet oDs) : this(sMessage, oDs, "") { }

        /// <summary>sKeyColumn is the column kept out of sight (an id) unless it is the only one.</summary>
        public frmHelpGrid(string sMessage, DataSet oDs, string sKeyColumn)
        {
            Text = "Details";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 340);
            lblMessage = new Label { Left = 10, Top = 10, Width = 540, Height = 40, Text = sMessage };
            grdDetails = new DataGridView { Left = 10, Top = 55, Width = 540, Height = 240, ReadOnly = true, AllowUserToAddRows = false };
            // This OK button carries DialogResult OK, so pressing it closes the form when it is
            // shown modally.
            btnOk = new Button { Text = "OK", Left = 475, Top = 303, Width = 75, DialogResult = System.Windows.Forms.DialogResult.OK };
            Controls.AddRange(new Control[] { lblMessage, grdDetails, btnOk });
            AcceptButton = btnOk;
            // Without a data set, or with an empty one, the grid stays empty and there is nothing
            // to hide.
            if (oDs != null && oDs.Tables.Count > 0)
            {
                grdDetails.DataSource = oDs.Tables[0];
                // Columns are generated only when binding completes, so the key column can be
                // hidden only from this handler. A key that is the only column stays visible, so
                // the grid is never left blank.
                grdDetails.DataBindingComplete += (s, e) =>
                {
                    if (grdDetails.Columns.Contains(sKeyColumn) && grdDetails.Columns.Count > 1)
                        grdDetails.Columns[sKeyColumn].Visible = false;
                };
            }
        }
    }

    /// <summary>Every table of a data set, one tab each, under a message.</summary>
    public class frmHelpDataGrid : Form
    {
        public Label lblMessage;
        public TabControl tabTables;

        public frmHelpDataGrid(string sMessage, DataSet oDs)
        {
            Text = "Details";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(600, 400);
            lblMessage = new Label { Left = 10, Top = 10, Width = 580, Height = 40, Text = sMessage };
            tabTables = new TabControl { Left = 10, Top = 55, Width = 580, Height = 335 };
            // Needs a non-null data set. Each table gets a tab named by its TableName, including a
            // table with no rows.
            foreach (DataTable oDt in oDs.Tables)
            {
                TabPage oPage = new TabPage(oDt.TableName);
                oPage.Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = oDt, ReadOnly = true, AllowUserToAddRows = false });
                tabTables.TabPages.Add(oPage);
            }
            Controls.AddRange(new Control[] { lblMessage, tabTables });
        }
    }

    /// <summary>The documents an operation failed on (or their details).</summary>
    public class frmHelpMultipleDoc : frmHelpGrid
    {
        /// <summary>0 shows it as the failure help, 1 as details.</summary>
        public int Failure_OrShowDetails { get; set; }

        /// <summary>
        /// IDOC_ID is passed as the key, so it is hidden whenever the table has other columns.
        /// </summary>
        public frmHelpMultipleDoc(string sMessage, DataTable oDt, ref Tools roTools) : base(sMessage, ToDataSet(oDt), "IDOC_ID")
        {
            // The title is chosen on Load so that Failure_OrShowDetails can be set after
            // construction.
            Load += (s, e) => Text = Failure_OrShowDetails == 0 ? "Failed documents" : "Details";
        }

        private static DataSet ToDataSet(DataTable oDt)
        {
            DataSet oDs = new DataSet();
            // A DataTable can belong to only one DataSet, so a copy is added and the caller's
            // table stays where it is.
            oDs.Tables.Add(oDt.Copy());
            return oDs;
        }
    }

    /// <summary>A text to read (help, legends of fields).</summary>
    public class frmHelp : Form
    {
        public TextBox txtHelp;

        public frmHelp(string sText)
        {
            Text = "Help";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 360);
            txtHelp = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Text = sText };
            Controls.Add(txtHelp);
        }
    }

    /// <summary>What the colours and icons of the workspace grids mean.</summary>
    public class frmLegends : Form
    {
        public ListView lvLegends;
        public string SCalledFrom { get; set; } = string.Empty;

        public frmLegends()
        {
            Text = "Legends";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 260);
            lvLegends = new ListView { Dock = DockStyle.Fill, View = View.Details };
            lvLegends.Columns.Add("Legend", 340);
            Controls.Add(lvLegends);
            // Items are added on Load so that SCalledFrom, set after construction, can add the
            // workflow entry; the comparison is exact and case-sensitive.
            Load += (s, e) =>
            {
                lvLegends.Items.Add(new ListViewItem("Checked out by you") { BackColor = Color.LightGreen });
                lvLegends.Items.Add(new ListViewItem("Checked out by another user") { BackColor = Color.LightSalmon });
                lvLegends.Items.Add(new ListViewItem("Released") { BackColor = Color.LightBlue });
                lvLegends.Items.Add(new ListViewItem("Obsolete") { BackColor = Color.LightGray });
                if (SCalledFrom == "MYDOC")
                    lvLegends.Items.Add(new ListViewItem("Assigned to you in a workflow") { BackColor = Color.LightYellow });
            };
        }
    }

    /// <summary>Asks a question: iButtons 0 Yes/No with a "don't show again" box, 3 also "Yes to All"/"No to All". iMessageBoxResult 0 Yes, 1 No, 2 No to All, 3 Yes to All.</summary>
    public class frmMessageBox : Form
    {
        public Label lblMessage;
        public CheckBox chkDontShow;
        public FlowLayoutPanel pnlButtons;
        public string sFrom { get; set; } = string.Empty;
        public bool bIsFromNucleus { get; set; }
        public int iDontShow { get; private set; }
        /// <summary>
        /// Stays -1 when the form is closed without a button, for example from the title bar.
        /// </summary>
        public int iMessageBoxResult { get; private set; } = -1;

        public frmMessageBox(ref Tools roTools, int iButtons, string sMessage, ref int riResponse)
        {
            Text = roTools.ApplicationName;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(440, 150);
            lblMessage = new Label { Left = 10, Top = 10, Width = 420, Height = 60, Text = sMessage };
            // The checkbox is hidden in the four-button mode, where the user cannot tick it.
            chkDontShow = new CheckBox { Left = 10, Top = 75, Width = 300, Text = "Do not show this message again", Visible = iButtons != 3 };
            pnlButtons = new FlowLayoutPanel { Left = 10, Top = 105, Width = 420, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Controls.AddRange(new Control[] { lblMessage, chkDontShow, pnlButtons });
            // Buttons appear right to left in the order added, so with iButtons 3 the row reads
            // Yes, No, Yes to All, No to All from left to right. Any other value gives Yes and No
            // only.
            if (iButtons == 3)
            {
                AddButton("No to All", 2);
                AddButton("Yes to All", 3);
            }
            AddButton("No", 1);
            AddButton("Yes", 0);
        }

        private void AddButton(string sCaption, int iAnswer)
        {
            Button oBtn = new Button { Text = sCaption, Width = 80 };
            oBtn.Click += (s, e) =>
            {
                iMessageBoxResult = iAnswer;
                iDontShow = chkDontShow.Checked ? 1 : 0;
                Close();
            };
            pnlButtons.Controls.Add(oBtn);
        }
    }

    /// <summary>Warns that linked documents are not published; the answer is the button caption ("OK" or "Details >>").</summary>
    public class frmMessageBoxDetails : Form
    {
        public Label lblMessage;
        public CheckBox chkDontShow;
        /// <summary>
        /// Hides Form.DialogResult with the pressed caption; it stays empty when the form is closed
        /// without one of the two buttons.
        /// </summary>
        public new string DialogResult { get; private set; } = string.Empty;
        /// <summary>True when "don't show this again" was ticked.</summary>
        public bool isShowMessage { get; private set; }

        public frmMessageBoxDetails(MessageBoxIcon veIcon, ref Tools roTools)
        {
            Text = roTools.ApplicationName;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 150);
            lblMessage = new Label { Left = 10, Top = 10, Width = 400, Height = 60, Text = "Some of the linked documents are not published; their last published revisions are used." };
            chkDontShow = new CheckBox { Left = 10, Top = 75, Width = 300, Text = "Do not show this message again" };
            Controls.AddRange(new Control[] { lblMessage, chkDontShow });
            // The two buttons are placed 88 pixels apart, at 245 and 333.
            int iLeft = 245;
            foreach (string sCaption in new[] { "OK", "Details >>" })
            {
                Button oBtn = new Button { Text = sCaption, Left = iLeft, Top = 110, Width = 80 };
                // Each loop iteration captures its own caption, so OK reports "OK" and the other
                // button reports "Details >>".
                oBtn.Click += (s, e) =>
                {
                    DialogResult = sCaption;
                    isShowMessage = chkDontShow.Checked;
                    Close();
                };
                Controls.Add(oBtn);
                iLeft += 88;
            }
        }
    }

    /// <summary>Asks for a text (a comment); OK needs one unless bCommNotMandatory.</summary>
    public class frmInputBox : Form
    {
        public Label lblPrompt;
        public TextBox txtInput;
        public Button btnOk;
        public Button btnCancel;
        public bool bCommNotMandatory { get; set; }
        /// <summary>1 when called for obsolete or revoke (the comment is the reason).</summary>
        public int iWinCallObandRevoke { get; set; }
        public string PropInputText { get { return txtInput.Text; } set { txtInput.Text = value; } }

        public frmInputBox(ref Tools roTools, bool bMultiline)
        {
            Text = roTools.ApplicationName;
            StartPosition = FormStartPosition.CenterParent;
            // The multiline form is taller to make room for the 120-pixel text box.
            ClientSize = new Size(400, bMultiline ? 200 : 110);
            lblPrompt = new Label { Left = 10, Top = 10, Width = 380 };
            txtInput = new TextBox { Left = 10, Top = 32, Width = 380, Height = bMultiline ? 120 : 22, Multiline = bMultiline };
            // Buttons sit 35 pixels above the bottom of whichever height was chosen, so at 165 for
            // multiline and at 75 otherwise.
            btnOk = new Button { Text = "OK", Left = 230, Top = ClientSize.Height - 35, Width = 75 };
            btnCancel = new Button { Text = "Cancel", Left = 315, Top = ClientSize.Height - 35, Width = 75, DialogResult = System.Windows.Forms.DialogResult.Cancel };
            // OK has no DialogResult of its own, so the check can keep the form open. Setting the
            // base DialogResult to OK is what closes the modal dialog. Cancel closes without any
            // check.
            btnOk.Click += (s, e) =>
            {
                // When a comment is mandatory, whitespace alone counts as empty; the text itself
                // is returned untrimmed through PropInputText.
                if (!bCommNotMandatory && txtInput.Text.Trim().Length == 0)
                {
                    MessageBox.Show("Enter a comment.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                base.DialogResult = System.Windows.Forms.DialogResult.OK;
            };
            Controls.AddRange(new Control[] { lblPrompt, txtInput, btnOk, btnCancel });
            CancelButton = btnCancel;
        }
    }

    /// <summary>Says a copy is complete and offers to open the file or its folder, or the rows that failed.</summary>
    public class frmCopyComplete : Form
    {
        public Label lblMessage;
        public Button btnOpenFile;
        public Button btnOpenFolder;
        public Button btnDetails;
        public Button btnClose;
        private Tools oTools;
        private DataSet oDsFailed;
        private string SelectedPath;
        public bool bPartialSuccess { get; set; }
        public bool bCalledForGenerateTemplate { get; set; }

        /// <summary>
        /// This form passes no failure data, so Details stays disabled.
        /// </summary>
        public frmCopyComplete(ref Tools roTools, int iOption, string sPath) : this(ref roTools, iOption, null, sPath) { }

        public frmCopyComplete(ref Tools roTools, int iOption, DataSet oDsDetails, string sPath)
        {
            oTools = roTools;
            oDsFailed = oDsDetails;
            SelectedPath = sPath;
            Text = roTools.ApplicationName;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(440, 130);
            lblMessage = new Label { Left = 10, Top = 10, Width = 420, Height = 60 };
            btnOpenFile = new Button { Text = "Open File", Left = 10, Top = 90, Width = 95 };
            btnOpenFolder = new Button { Text = "Open Folder", Left = 115, Top = 90, Width = 95 };
            btnDetails = new Button { Text = "Details", Left = 220, Top = 90, Width = 95 };
            btnClose = new Button { Text = "Close", Left = 335, Top = 90, Width = 95, DialogResult = System.Windows.Forms.DialogResult.Cancel };
            // Open File and Open Folder close the dialog after acting; Details leaves it open so
            // the user can still open the file or the folder.
            btnOpenFile.Click += (s, e) => { string sErr = string.Empty; new DocumentTools(ref oTools).OpenFile(SelectedPath, ref sErr); Close(); };
            btnOpenFolder.Click += (s, e) => { new DocumentTools(ref oTools).OpenFolder(SelectedPath); Close(); };
            btnDetails.Click += (s, e) => new DocumentTools(ref oTools).CopyDetails(SelectedPath, oDsFailed);
            Controls.AddRange(new Control[] { lblMessage, btnOpenFile, btnOpenFolder, btnDetails, btnClose });
            CancelButton = btnClose;
            Load += (s, e) =>
            {
                // The generate-template wording takes precedence over partial success, and the
                // path follows on a new line.
                lblMessage.Text = (bCalledForGenerateTemplate ? "The template has been generated" : bPartialSuccess ? "The copy is partly complete" : "The copy is complete") + ":\r\n" + SelectedPath;
                // Enabled only for an existing file, so a folder path or a missing file disables
                // it.
                btnOpenFile.Enabled = System.IO.File.Exists(SelectedPath);
                // Details is enabled only when the first table of the failure data has at least
                // one row.
                btnDetails.Enabled = oDsFailed != null && oDsFailed.Tables.Count > 0 && oDsFailed.Tables[0].Rows.Count > 0;
            };
        }
    }

    /// <summary>Shown while a long operation runs.</summary>
    public class frmUtilitiesProcessing : Form
    {
        public Label lblProcessing;

        public frmUtilitiesProcessing()
        {
            // The form has no buttons and no close logic of its own, so it stays up until the
            // caller closes it.
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 60);
            Text = "Processing";
            lblProcessing = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "Processing, please wait..." };
            Controls.Add(lblProcessing);
        }
    }
}
