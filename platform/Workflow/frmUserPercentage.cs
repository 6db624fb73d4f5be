/*
 * Lets a user read and set the completion percentage of one routing row, identified by routing id
 * and sub id. The constructor loads the stored value into a 0 to 100 spinner. OK writes the value
 * back, records it in iEndPercent and hides the form, so the caller can still read that property.
 */
using System;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>How far the user has got with his part of a routing (PERCENT_USER_COMPLETED).</summary>
    public class frmUserPercentage : Form
    {
        private Tools oTools;
        private readonly int iRoutingId, iRoutingSubId;
        private readonly NumericUpDown nudPercent = new NumericUpDown { Minimum = 0, Maximum = 100, Dock = DockStyle.Top };

        /// <summary>The percentage saved, or -1 when cancelled.</summary>
        public int iEndPercent { get; private set; } = -1;

        public frmUserPercentage(int iRunId, int iRoutingId, int iRoutingSubId, int iObjectId, string sObjectType, ref Tools roTools)
        {
            oTools = roTools;
            this.iRoutingId = iRoutingId;
            this.iRoutingSubId = iRoutingSubId;
            Text = "Percentage completed";
            Width = 280; Height = 120;
            StartPosition = FormStartPosition.CenterParent;
            Button btnOK = new Button { Text = "OK", Dock = DockStyle.Bottom };
            Controls.Add(nudPercent);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            int iNow = new cWFData(oTools).Int("SELECT PERCENT_USER_COMPLETED FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID=@g AND ROUTING_SUB_ID=@u", "g", iRoutingId, "u", iRoutingSubId);
            // NumericUpDown throws when Value lies outside Minimum and Maximum, so the stored
            // value is clamped first: 130 shows as 100, and -5 shows as 0.
            nudPercent.Value = Math.Max(0, Math.Min(100, iNow));
            btnOK.Click += btnOK_Click;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                new cWFData(oTools).Exec("UPDATE WF_RUN_ROUTING_HISTORY SET PERCENT_USER_COMPLETED=@p WHERE ROUTING_ID=@g AND ROUTING_SUB_ID=@u",
                    "p", (int)nudPercent.Value, "g", iRoutingId, "u", iRoutingSubId);
                // Set only after the update ran without an exception. On an error the form stays
                // open and iEndPercent keeps -1.
                iEndPercent = (int)nudPercent.Value;
                Hide();
            }
            catch (Exception ex)
            {
                cWFData.Log(oTools, ex, "frmUserPercentage");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
