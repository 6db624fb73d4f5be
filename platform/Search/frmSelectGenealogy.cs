/*
 * Turns a comma-separated list of genealogy keys into a single choice. ShowDialog queries those
 * GENEALOGY rows, lets the user pick one in frmPickList, and stores its GENO_KEY in sGenoKey. The
 * form itself is never displayed.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;

namespace Search
{
    // Chooses among the genealogies whose keys are given (comma separated); sGenoKey is the chosen key, empty when closed.
    public class frmSelectGenealogy : Form
    {
        private Tools oTools;
        private readonly string sGenoKeys;
        public string sGenoKey = string.Empty;

        public frmSelectGenealogy(ref Tools roTools, string sGenoKeyList)
        {
            oTools = roTools;
            sGenoKeys = sGenoKeyList ?? string.Empty;
            Text = "Genealogy";
        }

        /// <summary>
        /// Hides Form.ShowDialog, so it runs only when called through a frmSelectGenealogy
        /// reference; a call through a Form reference would show the empty form instead.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            try
            {
                // Blank entries are dropped and the rest are trimmed, so "12, 7,,3" gives [12, 7,
                // 3]. A non-numeric entry throws, and the catch returns Cancel.
                int[] aiKeys = sGenoKeys.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => Convert.ToInt32(s.Trim())).ToArray();
                DataTable oDt = SmallDb.Query(oTools, "SELECT GENO_KEY, GENEALOGY_STRING, LEVEL_DESCRIPTION FROM GENEALOGY WHERE GENO_KEY = ANY(@p0) ORDER BY GENEALOGY_STRING", (object)aiKeys).Tables[0];
                DataTable oDtChosen = frmPickList.Pick(oDt, Text, false);
                sGenoKey = oDtChosen != null && oDtChosen.Rows.Count > 0 ? Convert.ToString(oDtChosen.Rows[0]["GENO_KEY"]) : string.Empty;
                return sGenoKey.Length > 0 ? DialogResult.OK : DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "ShowDialog", "frmSelectGenealogy", " Search");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return DialogResult.Cancel;
            }
        }
    }
}
