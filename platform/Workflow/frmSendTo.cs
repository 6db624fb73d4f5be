using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>Sending several workspace rows at once to their next stages, with one comment; the rows that fail are listed.</summary>
    public class frmSendTo : Form
    {
        private Tools oTools;
        private DataSet oDsObjects;
        private readonly string sObjectType;
        private readonly TextBox txtComments = new TextBox { Multiline = true, Dock = DockStyle.Fill };

        public frmSendTo(ref Tools roTools, ref DataSet roDsObjects, string sObjectType, bool bForInformation, NucleusEnumerators.Nucleus_Objects eObject)
        {
            oTools = roTools;
            oDsObjects = roDsObjects;
            this.sObjectType = sObjectType;
            Text = "Send";
            Width = 380; Height = 200;
            StartPosition = FormStartPosition.CenterParent;
            Button btnSend = new Button { Text = "Send", Dock = DockStyle.Bottom };
            Controls.Add(txtComments);
            Controls.Add(new Label { Text = "Comments", Dock = DockStyle.Top });
            Controls.Add(btnSend);
            btnSend.Click += btnSend_Click;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            cWorkFlow oWF = new cWorkFlow(ref oTools);
            cSendObjects oSend = new cSendObjects(ref oTools);
            string sFailed = "";
            foreach (DataRow oRow in oDsObjects.Tables[0].Rows)
            {
                string sErr = "";
                int iRunId = -1, iRoutingId = -1;
                if (!oWF.RowRouting(oRow, sObjectType, ref iRunId, ref iRoutingId)) sErr = "The object has no workflow.";
                else if (oSend.Send(iRunId, iRoutingId, -1, txtComments.Text, ref sErr) == 1) continue;
                sFailed += (oRow.Table.Columns.Contains("DOC_NO") ? oRow["DOC_NO"] + ": " : "") + sErr + Environment.NewLine;
            }
            if (sFailed.Length > 0) MessageBox.Show(sFailed, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
