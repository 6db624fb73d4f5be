/*
 * Asks whether the document file or one of its mark-ups is opened for commenting. oDsSpecter must
 * be set before the form loads. Load then lists the mark-ups of Tables[0] and enables that option
 * only when there are some. Choose cuts Tables[0] down to the chosen mark-up and sets sIsDoc,
 * isShowMessage and the integer DialogResult, then hides the form.
 */
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>
    /// Choosing what to open for commenting: the document's file (oDsSpecter.Tables[1]) or one of its
    /// mark-ups (Tables[0], which keeps only the chosen one). sIsDoc "Yes"/"No"; DialogResult the OpenForCommentingOptions chosen, -1 when cancelled.
    /// </summary>
    public class frmSelectAttachFile : Form
    {
        private Tools oTools;
        private readonly RadioButton rbDocument = new RadioButton { Text = "Document file", Checked = true, Dock = DockStyle.Top };
        private readonly RadioButton rbMarkup = new RadioButton { Text = "Mark-up", Dock = DockStyle.Top };
        private readonly ListBox lstMarkups = new ListBox { Dock = DockStyle.Fill };
        private readonly CheckBox chkRemember = new CheckBox { Text = "Don't ask again", Dock = DockStyle.Bottom };

        public DataSet oDsSpecter { get; set; }
        public bool isShowMessage { get; private set; }
        public string sIsDoc { get; private set; } = "Yes";
        /// <summary>
        /// Hides Form.DialogResult, so assigning it does not end the dialog. It stays -1 unless OK
        /// was pressed with a valid choice.
        /// </summary>
        public new int DialogResult { get; private set; } = -1;

        public frmSelectAttachFile(ref Tools roTools)
        {
            oTools = roTools;
            Text = "Open for commenting";
            Width = 360; Height = 300;
            StartPosition = FormStartPosition.CenterParent;
            Button btnOK = new Button { Text = "OK", Dock = DockStyle.Bottom };
            Controls.Add(lstMarkups);
            Controls.Add(rbMarkup);
            Controls.Add(rbDocument);
            Controls.Add(chkRemember);
            Controls.Add(btnOK);
            btnOK.Click += (s, e) => Choose();
            Load += (s, e) =>
            {
                bool bMarkups = oDsSpecter != null && oDsSpecter.Tables.Count > 0 && oDsSpecter.Tables[0].Rows.Count > 0;
                rbMarkup.Enabled = bMarkups;
                if (bMarkups)
                    foreach (DataRow oRow in oDsSpecter.Tables[0].Rows)
                        lstMarkups.Items.Add(oRow.Table.Columns.Contains("FILE_NAME") ? oRow["FILE_NAME"] : oRow[0]);
            };
        }

        private void Choose()
        {
            if (rbMarkup.Checked)
            {
                // Mark-up chosen with no list entry selected: nothing changes and the form stays
                // up.
                if (lstMarkups.SelectedIndex < 0) return;
                DataTable oMarkups = oDsSpecter.Tables[0];
                // The loop runs backwards so that removing a row does not shift the rows still to
                // visit. With 3 rows and index 1 picked, it removes row 2, then row 0, leaving the
                // chosen row.
                for (int i = oMarkups.Rows.Count - 1; i >= 0; i--)
                    if (i != lstMarkups.SelectedIndex) oMarkups.Rows.RemoveAt(i);
                sIsDoc = "No";
            }
            else sIsDoc = "Yes";
            // Reports whether "Don't ask again" was ticked; this form itself does nothing more
            // with it.
            isShowMessage = chkRemember.Checked;
            DialogResult = (int)(rbMarkup.Checked ? NucleusEnumerators.Utilities.OpenForCommentingOptions.LATEST_SPECTOR : NucleusEnumerators.Utilities.OpenForCommentingOptions.CURRENT_FILE);
            // The form is hidden rather than closed; the outcome is read from the properties
            // above.
            Hide();
        }
    }
}
