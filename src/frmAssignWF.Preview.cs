/*
 * Opens the workflow team display for the team whose id is stored in the team text box's Tag,
 * through a CommonSearch built on the form's shared tool object; errors are shown to the user or
 * logged.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using DevExpress.XtraGrid.Views.Base;
using Shared;


namespace Document
{
    public partial class frmAssignWF : System.Windows.Forms.Form
    {
        private void btnPreview_Click(object sender, System.EventArgs e)
        {
            int i = -1;
            string s_Err = string.Empty;
            Workflow.CommonSearch oWFRoute = new Workflow.CommonSearch(ref oTools);

            try
            {
                if (oWFRoute != null)
                {
                    oWFRoute.ICalledFrom = 0;
                }
                // A missing or empty Tag does nothing; a non-numeric Tag makes Convert.ToInt32
                // throw, which the catch below logs.
                if (txtWFTeam.Tag != null && txtWFTeam.Tag.ToString().Length > 0)
                {
                    i = oWFRoute.Show_WFTeam(Convert.ToInt32(txtWFTeam.Tag.ToString()), ref s_Err);

                    // A result other than 1 with empty error text shows no message.
                    if (i != 1 && s_Err.Length > 0)
                    {
                        System.Windows.Forms.MessageBox.Show(s_Err, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ee)
            {
                // Logging is wrapped in its own try so a failing log call cannot escape the click
                // handler.
                try 
                {
                    oTools.ErrorLog(ee.ToString(), ee.Message, "btnPreview_Click", this.Name, "Documents");
                }
                catch 
                { }
            }
            finally
            {
                oWFRoute = null;
            }
        }
    }
}
