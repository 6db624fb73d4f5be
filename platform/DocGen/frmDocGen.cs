/*
 * Lets the user pick a numbering template of the project in the first DOC_INFO row; a single
 * template is taken without asking, and the choice ends up in oDsTemplateDetails.
 */
using System;
using System.Data;
using Search;
using Shared;
using System.Windows.Forms;

namespace DocGen
{
    // Chooses the numbering template of the project of the DOC_INFO row; oDsTemplateDetails.Tables[0] holds the choice (TMPL_ID, TMPL_DESC).
    public class frmDocGen : Form
    {
        private Tools oTools;
        private readonly DataSet oDsDocInfo;
        public DataSet oDsTemplateDetails;

        public frmDocGen(DataSet dsDocInfo, ref DataSet roDsTemplateDetails, bool bSelectTemplate, ref Tools roTools)
        {
            oTools = roTools;
            oDsDocInfo = dsDocInfo;
            // The ref argument is only copied here; the choice is stored as a new DataSet in this
            // field, so callers read it from the field.
            oDsTemplateDetails = roDsTemplateDetails;
            Text = "Numbering template";
        }

        public new DialogResult ShowDialog()
        {
            try
            {
                int iOrderId = -1;
                if (oDsDocInfo != null && oDsDocInfo.Tables.Count > 0 && oDsDocInfo.Tables[0].Rows.Count > 0 && oDsDocInfo.Tables[0].Columns.Contains("ORDER_ID") && oDsDocInfo.Tables[0].Rows[0]["ORDER_ID"] != DBNull.Value)
                    iOrderId = Convert.ToInt32(oDsDocInfo.Tables[0].Rows[0]["ORDER_ID"]);
                DataTable oDt = Generator.ProjectTemplates(oTools, iOrderId);
                // With exactly one template no list is shown; with none, the picker gets an empty
                // table.
                DataTable oDtChosen = oDt.Rows.Count == 1 ? oDt : frmPickList.Pick(oDt, Text, false);
                if (oDtChosen == null || oDtChosen.Rows.Count == 0) return DialogResult = DialogResult.Cancel;
                oDsTemplateDetails = new DataSet();
                // A copy is added because the query's table already belongs to another DataSet,
                // and a table can be in only one.
                oDsTemplateDetails.Tables.Add(oDtChosen.Copy());
                return DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "ShowDialog", "frmDocGen", " DocGen");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return DialogResult.Cancel;
            }
        }
    }
}
