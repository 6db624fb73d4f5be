/*
 * Applies one approval code to a list of documents without showing a window of its own. ShowDialog
 * parses DocumentID, reads the allowed codes through CWTools, lets the user pick in frmPickList,
 * and updates all the documents in one statement. It returns OK after the update, and Cancel when
 * nothing was picked or an error was shown.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Search;
using Shared;

namespace WorkspaceCustomer
{
    // Sets one approval status on several documents (DocumentID: their ids, comma separated).
    public class frmMultipleCustumerWS : Form
    {
        private Tools oTools;
        private readonly DataSet oDsDocs;
        public string DocumentID = string.Empty;
        public int CalledForDocument;
        public int OrderID = -2;
        public bool SelectedSameProject;

        public frmMultipleCustumerWS(DataSet oDs, ref Tools roTools)
        {
            oTools = roTools;
            oDsDocs = oDs;
            Text = "Approval status";
        }

        public new DialogResult ShowDialog()
        {
            try
            {
                // Empty entries are dropped: "12, 15,,20" gives 12, 15 and 20. A non-numeric id
                // throws and ends in the error message.
                int[] aiDocs = DocumentID.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => Convert.ToInt32(s.Trim())).ToArray();
                int iGeno = -1;
                DataTable oDtGeno = SmallDb.Query(oTools, "SELECT DISTINCT GENO_KEY FROM DOC_INFO WHERE IDOC_ID = ANY(@p0)", (object)aiDocs).Tables[0];
                // The genealogy is used only when all the documents share exactly one; mixed or
                // missing genealogies give -1.
                if (oDtGeno.Rows.Count == 1 && oDtGeno.Rows[0][0] != DBNull.Value) iGeno = Convert.ToInt32(oDtGeno.Rows[0][0]);
                // The project's codes are used only when the caller says all the documents are in
                // one project.
                DataTable oDt = new CWTools(ref oTools).ApprovalCodes(SelectedSameProject ? OrderID : -2, iGeno);
                DataTable oDtChosen = frmPickList.Pick(oDt, Text, false);
                if (oDtChosen == null || oDtChosen.Rows.Count == 0) return DialogResult = DialogResult.Cancel;
                // The cast keeps the array as the single value bound to @p0.
                SmallDb.Exec(oTools, "UPDATE DOC_INFO SET APP_STAT_CODE = @p1 WHERE IDOC_ID = ANY(@p0)", (object)aiDocs, Convert.ToString(oDtChosen.Rows[0]["APP_STAT_CODE"]));
                return DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "ShowDialog", "frmMultipleCustumerWS", " WorkspaceCustomer");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return DialogResult.Cancel;
            }
        }
    }
}
