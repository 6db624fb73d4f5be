/*
 * ShowDialog hides Form.ShowDialog and never shows this form. Instead it lists every WF_MST
 * workflow in frmPickRows for a single choice and stores the chosen row in oDsRes.
 */
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Workflow
{
    /// <summary>Choosing a workflow (WF_MST); oDsRes holds the chosen row (WF_ID, WF_NAME), null when cancelled.</summary>
    public class frmSelWorkFlow : Form
    {
        private Tools oTools;
        public DataSet oDsRes { get; private set; }

        public frmSelWorkFlow(int iMode, ref Tools roTools)
        {
            oTools = roTools;
        }

        public new DialogResult ShowDialog()
        {
            DataTable oPicked = frmPickRows.Pick("Workflow", new cWFData(oTools).Table("SELECT WF_ID, WF_NAME FROM WF_MST ORDER BY WF_NAME"), false);
            // An OK with nothing picked counts as a cancel too, and oDsRes keeps its previous
            // value.
            if (oPicked == null || oPicked.Rows.Count == 0) return DialogResult.Cancel;
            oDsRes = new DataSet();
            oDsRes.Tables.Add(oPicked);
            return DialogResult.OK;
        }
    }
}
