/*
 * Sets a relation and a weightage on every row of the first table of the DataSet that the caller
 * hands in, working on that same DataSet object. On load the form selects the first relation and
 * passes itself to CWEIManager.Initialise. OK writes the chosen values into each row, marks the
 * row with VALUE_CHANGED = 1, accepts the changes and hides the form. Exit closes it. Errors are
 * written through Tools.ErrorLog.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using Utilities;
using System.Reflection;
using System.Security.Permissions;


namespace Document
{
    public partial class frmTaskProperties : Form
    {
        #region Class Level Declaration
        Shared.Tools oTools;
        System.Data.DataSet oDsInput;
        #endregion
        #region Constructor
        /// <summary>
        /// Both references are kept as given, so edits made by OK land in the caller's DataSet
        /// rather than in a copy.
        /// </summary>
        public frmTaskProperties(ref Tools roTools, ref System.Data.DataSet roDs)
        {
            InitializeComponent();
            oTools = roTools;
            oDsInput = roDs; 
        } 
        #endregion

        #region Events
        private void btnOKClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing is written when the DataSet is null, has no tables, or its first table
                // has no rows, but the form is still hidden below.
                if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                {
                    foreach (System.Data.DataRow dr in oDsInput.Tables[0].Rows)
                    {
                        // In a DropDownList combo, Text is empty only when no item is selected,
                        // and then "Link" is stored.
                        if (cboRelation.Text != string.Empty)
                        {
                            dr["RELATION"] = cboRelation.Text.ToString();
                        }
                        else
                        {
                            dr["RELATION"] = "Link"; 
                        }
                        if (txtWeightage.Value.ToString() != string.Empty)
                        {
                            // Convert.ToInt32 rounds a decimal to the nearest integer and rounds
                            // halves to even, so 2.5 becomes 2. The control's minimum keeps the
                            // value at 1 or more.
                            dr["WEIGHTAGE"] = Convert.ToInt32(txtWeightage.Value);
                        }
                        else
                        { 
                            dr["WEIGHTAGE"] = 1; 
                        }
                        dr["VALUE_CHANGED"] = 1;
                    }
                    // AcceptChanges resets every row to Unchanged, so afterwards VALUE_CHANGED,
                    // not RowState, marks the edited rows.
                    oDsInput.AcceptChanges();
                }
                this.Hide();
            }
            catch (Exception exp)
            {
                try
                {
                    // A failure while logging is swallowed so that the message box below still
                    // appears.
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " Document");
                    
                }
                catch
                {
                }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1705")
                    , oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
            }
        }
        private void btnExit_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " Document");


                }
                catch
                {
                }
            }
            finally
            {
            }
        }
        private void frmTaskProperties_Load(object sender, EventArgs e)
        {
            try
            {
                // Selecting the first item gives OK a non-empty relation by default.
                if (cboRelation.Items.Count > 0)
                {
                    cboRelation.SelectedIndex = 0;
                }
                CWEIManager cWEIManager = null;
                object objIWex = null;
                cWEIManager = new CWEIManager(ref oTools);
                objIWex = this;
                string sMLFile = string.Empty;
                // Passes the form itself, the file name of the executing module and the form's
                // Name.
                cWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref objIWex, ref sMLFile);
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }
        #endregion
    }
}
