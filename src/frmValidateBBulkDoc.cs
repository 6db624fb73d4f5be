/*
 * Presents one checklist entry per row of the caller's status summary and turns the ticked entries
 * into a filter. The filter works on the _PROCESS_STATUS_ and _ADD_REVISION_ columns of
 * INPUT_MAIN. Entries with status -1 show but can never be ticked. OK builds the filter into
 * sCondition; Cancel clears it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;

namespace Document
{
    // What a bulk add would do (new documents, new or old revisions, files of existing revisions,
    // documents that can't be added): the user ticks what is to be added. Condition selects those
    // rows of INPUT_MAIN (_PROCESS_STATUS_, _ADD_REVISION_); it stays empty when nothing is to be added.
    public class frmValidateBBulkDoc : Form
    {
        private Tools oTools;
        private DataSet oDsStatus;
        private string sCondition = string.Empty;

        private Label lblMessage;
        private CheckedListBox clbStatus;
        private Button btnOK;
        private Button btnCancel;

        public frmValidateBBulkDoc(ref Tools roTools, DataSet oDsStatusSummary)
        {
            oTools = roTools;
            // The summary's first table must have _PROCESS_STATUS_ and COMMENTS columns; the form
            // only reads it.
            oDsStatus = oDsStatusSummary;
            InitializeComponent();
        }

        public string Condition
        {
            get { return sCondition; }
        }

        private void InitializeComponent()
        {
            lblMessage = new Label();
            clbStatus = new CheckedListBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            lblMessage.Location = new Point(12, 12);
            lblMessage.Size = new Size(440, 20);
            lblMessage.Text = "Select the documents to be added:";
            lblMessage.Name = "lblMessage";
            clbStatus.Location = new Point(12, 36);
            clbStatus.Size = new Size(440, 124);
            clbStatus.CheckOnClick = true;
            clbStatus.Name = "clbStatus";
            clbStatus.ItemCheck += new ItemCheckEventHandler(clbStatus_ItemCheck);
            btnOK.Location = new Point(296, 170);
            btnOK.Size = new Size(75, 25);
            btnOK.Text = "OK";
            btnOK.Name = "btnOK";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(377, 170);
            btnCancel.Size = new Size(75, 25);
            btnCancel.Text = "Cancel";
            btnCancel.Name = "btnCancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(464, 207);
            Controls.AddRange(new Control[] { lblMessage, clbStatus, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "frmValidateBBulkDoc";
            Text = "Bulk Document Validation";
            Load += new EventHandler(frmValidateBBulkDoc_Load);
            ResumeLayout(false);
        }

        private class StatusItem
        {
            public int iStatus;
            public string sComments;
            /// <summary>
            /// The checklist shows each item through ToString, so the COMMENTS text is the visible
            /// label.
            /// </summary>
            public override string ToString() { return sComments; }
        }

        private void frmValidateBBulkDoc_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (DataRow oDr in oDsStatus.Tables[0].Rows)
                {
                    StatusItem oItem = new StatusItem { iStatus = oTools.ConvertToInt(oDr["_PROCESS_STATUS_"].ToString()), sComments = oDr["COMMENTS"].ToString() };
                    // Every addable entry starts ticked, so by default the user only has to
                    // untick.
                    clbStatus.Items.Add(oItem, oItem.iStatus != -1);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", "frmValidateBBulkDoc", " Document"); }
                catch { }
            }
        }

        // The documents that can't be added stay unticked.
        private void clbStatus_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Forcing NewValue also stops CheckOnClick from ticking the entry with a mouse click.
            if (((StatusItem)clbStatus.Items[e.Index]).iStatus == -1) e.NewValue = CheckState.Unchecked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            List<string> lstCond = new List<string>();
            foreach (StatusItem oItem in clbStatus.CheckedItems)
            {
                // Status 1 selects on _PROCESS_STATUS_ alone. Statuses 0, 2 and 3 need
                // _PROCESS_STATUS_ '-1' with _ADD_REVISION_ '1', '2' and '3'. Any other value adds
                // nothing.
                switch (oItem.iStatus)
                {
                    case 1: lstCond.Add("_PROCESS_STATUS_ = '1'"); break;
                    case 2: lstCond.Add("(_PROCESS_STATUS_ = '-1' AND _ADD_REVISION_ = '2')"); break;
                    case 0: lstCond.Add("(_PROCESS_STATUS_ = '-1' AND _ADD_REVISION_ = '1')"); break;
                    case 3: lstCond.Add("(_PROCESS_STATUS_ = '-1' AND _ADD_REVISION_ = '3')"); break;
                }
            }
            // For example, ticking statuses 1 and 2 gives "_PROCESS_STATUS_ = '1' OR
            // (_PROCESS_STATUS_ = '-1' AND _ADD_REVISION_ = '2')"; ticking nothing gives an empty
            // string.
            sCondition = string.Join(" OR ", lstCond);
            // DialogResult is never set, so only Condition tells OK with ticks apart from Cancel.
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            sCondition = string.Empty;
            Close();
        }
    }
}
