/*
 * Picks one list value of a characteristic through frmPickList and returns its display text in
 * sSelectedValue.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Search;
using Shared;

namespace CustomProperties
{
    // Chooses one list value of a characteristic; sSelectedValue is its display text.
    public class frmSearchWrenchLOV : Form
    {
        private Tools oTools;
        private readonly int iClassId;
        private readonly int iCharId;
        public string sSelectedValue = string.Empty;

        public frmSearchWrenchLOV(ref Tools roTools, int iClass, int iChar)
        {
            oTools = roTools;
            iClassId = iClass;
            iCharId = iChar;
            Text = "List of values";
        }

        public new DialogResult ShowDialog()
        {
            // This hides Form.ShowDialog, so it runs only when called through a frmSearchWrenchLOV
            // reference; the form itself is never displayed.
            DataSet oDs = null;
            string sErr = string.Empty;
            if (new Custom(ref oTools).LoadWrenchLov(iClassId, iCharId, ref oDs, ref sErr) != 1)
            {
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return DialogResult = DialogResult.Cancel;
            }
            DataTable oDtChosen = frmPickList.Pick(oDs.Tables[0], Text, false);
            // A null or empty pick counts as Cancel; with several rows only the first is used.
            if (oDtChosen == null || oDtChosen.Rows.Count == 0) return DialogResult = DialogResult.Cancel;
            sSelectedValue = Convert.ToString(oDtChosen.Rows[0]["LOV_DISPLAY"]);
            return DialogResult = DialogResult.OK;
        }
    }
}
