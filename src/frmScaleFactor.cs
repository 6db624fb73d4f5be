/*
 * Dialog that adds, edits or deletes one row of CONFIG_PRINT_PAPERSIZE (sheet size, units,
 * per-millimetre value, file type, pen) and mirrors each successful database change into the
 * caller's DataSet. A null row passed to the constructor means add mode; a non-null row means edit
 * mode for that row. Load binds the sheet-size and pen combo boxes from one two-result query and,
 * in edit mode, fills the fields and locks sheet size and file type, which key the row. Add and
 * Save both run InsertValues, which builds an INSERT or an UPDATE depending on oRowEdit; Remove
 * deletes the edited row or only clears the inputs. The local table is changed only after
 * ExecuteSQL returns 1.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Reflection;
using Shared;

namespace Document
{
    public partial class frmScaleFactor : Form
    {
        /// <summary>
        /// oDsScalefactor is replaced by the caller's DataSet in the constructor, so rows added or
        /// deleted here appear in the caller's Tables[0]; oRowEdit being null is what selects add
        /// mode everywhere below.
        /// </summary>
        DataSet oDsScalefactor = new DataSet(); Shared.Tools oTools; DataRow oRowEdit = null;DataSet oDsPens =new DataSet();
        /// <summary>
        /// Tables[0] of the passed DataSet needs the columns SHEET_SIZE, UNITS, PER_MILLIMETER,
        /// FILE_TYPE, SHT_DESC, PEN_ID and PEN_NAME, since InsertValues writes all of them.
        /// </summary>
        public frmScaleFactor(ref Shared.Tools reoTools, ref DataSet oDsScalefactors, ref DataRow oRow)
        {
            InitializeComponent();
            oTools = reoTools;
            oDsScalefactor = oDsScalefactors;
            oRowEdit = oRow;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmScaleFactor_Load(object sender, EventArgs e)
        {
            try
            {
                string[] ssql = new string[2];
                string srerror=string.Empty;
                DataSet ODS=new DataSet();
                ssql[0] = " *,SELECT SHT_SIZE,SHT_DESC FROM DOC_SIZE_MSTR ; SELECT 0 PEN_ID , 'Default' PEN_NAME  UNION  SELECT PEN_ID , PEN_NAME FROM PEN_SETTINGS_MSTR ";
                // A return of -1 means the query failed; the combo boxes then stay unbound, but
                // the CWEIManager setup below still runs.
                if (oTools.GetData(oTools.Native, ssql, ref ODS, ref srerror) != -1)
                {
                    cboSheetSize.DataSource = ODS.Tables[0];
                    cboSheetSize.DisplayMember = "SHT_DESC";
                    cboSheetSize.ValueMember = "SHT_SIZE";
                    // The second result set carries an extra 'Default' row with PEN_ID 0 ahead of
                    // the stored pen settings.
                    cboPensettings.DataSource = ODS.Tables[1];
                    cboPensettings.DisplayMember = "PEN_NAME";
                    cboPensettings.ValueMember = "PEN_ID";
                    // SelectedValue is set only after DataSource and ValueMember, so the stored
                    // keys can match items in the bound lists.
                    if (oRowEdit != null)
                    {
                       int nPenID=-1;
                        cboSheetSize.SelectedValue = Convert.ToInt32(oRowEdit["SHEET_SIZE"]);
                        txtScaleFactor.Text = oRowEdit["UNITS"].ToString();
                        txtUnitsPer.Text = oRowEdit["PER_MILLIMETER"].ToString();
                        txtFileType.Text = oRowEdit["FILE_TYPE"].ToString();
                        btnAdd.Enabled = false;
                        txtFileType.Enabled = false;
                        cboSheetSize.Enabled = false;

                        // If PEN_ID is DBNull or not an integer, TryParse leaves nPenID at 0,
                        // which selects the 'Default' pen row.
                        int.TryParse(oRowEdit["PEN_ID"].ToString() , out nPenID);
                        cboPensettings.SelectedValue = nPenID;
                    }
                }

                CWEIManager oCWEIManager = null;
                object objParent;
                string sError = string.Empty;
                oCWEIManager = new CWEIManager(ref oTools);
                objParent = this;
                // Any return other than 1 ends Load here; any exception anywhere in Load is
                // swallowed with no message.
                if ( oCWEIManager.Initialise( Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref objParent, ref sError ) != 1)
                {
                    return;
                }
                ODS = null;
            }
            catch
            { return; }
        }
        private void btnAdd_Click(object sender, EventArgs e)
        {
            InsertValues(e);
        }
        /// <summary>
        /// Shared by Add and Save. In edit mode the Add button is disabled on load, so Save is the
        /// path that reaches the UPDATE branch.
        /// </summary>
        private void InsertValues(EventArgs e)
        {
            string sprError = string.Empty;
            string[] ssql = new string[1];
            string[] sErrorMsg = new string[1];
            int nRetVal = -1;
            try
            {
                if (txtFileType.Text != string.Empty)
                {
                    // A missing leading dot is added, so "pdf" is stored as ".pdf" while ".pdf" is
                    // kept as typed, apart from trimming.
                    if(txtFileType.Text.Trim().Substring(0,1) !=".")
                            txtFileType.Text ="."+ txtFileType.Text.Trim();
                    if (oRowEdit == null)
                    {
                        // Add mode checks sheet size (M_3338), then pen (M_3331), then that both
                        // numbers parse (M_933), and shows the first message that applies.
                        if (cboSheetSize.SelectedIndex != -1)
                        {
                            if (cboPensettings.SelectedIndex != -1)
                            {
                                if (Tools.IsNumeric(txtScaleFactor.Text) && Tools.IsNumeric(txtUnitsPer.Text))
                                {
                                    // The numbers are parsed with the current culture and written
                                    // with the invariant culture, so in a culture with a comma
                                    // separator "1,5" is sent as 1.5; the file type goes through
                                    // CompileSQL into an N'' literal.
                                    ssql[0] = "INSERT INTO CONFIG_PRINT_PAPERSIZE (SHEET_SIZE, UNITS,PER_MILLIMETER,FILE_TYPE,PEN_ID)VALUES ("
                              + cboSheetSize.SelectedValue?.ToString() + "," + Convert.ToDecimal(txtScaleFactor.Text).ToString(CultureInfo.InvariantCulture) + "," + Convert.ToDecimal(txtUnitsPer.Text).ToString(CultureInfo.InvariantCulture) + ", N'" + oTools.CompileSQL(txtFileType.Text) + "'," + cboPensettings.SelectedValue.ToString() + ")";
                                    nRetVal = oTools.ExecuteSQL("NATIVE", ssql, ref sErrorMsg, ref sprError);
                                    // Only a return of 1 counts as success; any other result is
                                    // reported as the sheet size already being specified for this
                                    // file type.
                                    if (nRetVal == 1)
                                    {
                                        // The new local row also stores the display texts SHT_DESC
                                        // and PEN_NAME taken from the combo boxes, so the caller's
                                        // table carries names without querying again.
                                        DataRow oRow = oDsScalefactor.Tables[0].NewRow();
                                        oRow["SHEET_SIZE"] = cboSheetSize.SelectedValue;
                                        oRow["UNITS"] = Convert.ToDecimal(txtScaleFactor.Text);
                                        oRow["PER_MILLIMETER"] = Convert.ToDecimal(txtUnitsPer.Text);
                                        oRow["FILE_TYPE"] = txtFileType.Text;
                                        oRow["SHT_DESC"] = cboSheetSize.Text;
                                        oRow["PEN_ID"] = cboPensettings.SelectedValue.ToString();
                                        oRow["PEN_NAME"] = cboPensettings.Text.ToString();
                                        oDsScalefactor.Tables[0].Rows.Add(oRow);
                                        // AcceptChanges marks the added row as unchanged, so the
                                        // DataSet shows no pending edits for a change that is
                                        // already in the database.
                                        oDsScalefactor.AcceptChanges();
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3510"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        // The form stays open after an insert and is cleared for
                                        // the next entry.
                                        cboSheetSize.SelectedIndex = -1;
                                        cboPensettings.SelectedIndex = -1;
                                        txtFileType.Text = string.Empty;
                                        txtScaleFactor.Text = string.Empty;
                                        txtUnitsPer.Text = string.Empty;
                                    }
                                    else
                                    {
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3509") + cboSheetSize.Text + " already specified for the Files Type " + txtFileType.Text, oTools.ApplicationName, MessageBoxButtons.OK,
                                                                   MessageBoxIcon.Warning);
                                    }
                                }
                                else
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_933"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3331"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        else
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_3338"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        
                    }
                    else
                    {
                       
                        // Edit mode checks the numbers before the pen, the reverse of add mode.
                        if (Tools.IsNumeric(txtScaleFactor.Text) && Tools.IsNumeric(txtUnitsPer.Text))
                        {
                             if (cboPensettings.SelectedIndex != -1)
                             {
                                 nRetVal = -1;
                                 ssql[0] = "update CONFIG_PRINT_PAPERSIZE set  UNITS=" + Convert.ToDouble(txtScaleFactor.Text).ToString(CultureInfo.InvariantCulture) + ",PER_MILLIMETER=" + Convert.ToDouble(txtUnitsPer.Text).ToString(CultureInfo.InvariantCulture) +" , PEN_ID = "+ cboPensettings.SelectedValue.ToString() +
                                 " where SHEET_SIZE = " + oRowEdit["SHEET_SIZE"]?.ToString() + " AND  FILE_TYPE =  N'" + oTools.CompileSQL(oRowEdit["FILE_TYPE"].ToString().Trim()) + "'";
                                 nRetVal = oTools.ExecuteSQL("NATIVE", ssql, ref sErrorMsg, ref sprError);
                                
                                 // If the update does not return 1, no message is shown and the
                                 // dialog stays open with the row unchanged.
                                 if (nRetVal == 1)
                                 {
                                     oRowEdit["UNITS"] = Convert.ToDouble(txtScaleFactor.Text);
                                     oRowEdit["PER_MILLIMETER"] = Convert.ToDouble(txtUnitsPer.Text);
                                     oRowEdit["PEN_ID"] = cboPensettings.SelectedValue.ToString(); ;
                                     oRowEdit["PEN_NAME"] = cboPensettings.Text.ToString(); ;
                                     oDsScalefactor.AcceptChanges();
                                     // The edited row is released before closing, so no later call
                                     // can still treat the form as editing it.
                                     oRowEdit = null;
                                     Close();
                                 }
                             }
                             else
                                 MessageBox.Show(WMsg.MsgManager.GetMessage("M_3331"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_933"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_921"), oTools.ApplicationName, MessageBoxButtons.OK,
                                                               MessageBoxIcon.Warning);
                }
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            InsertValues(e);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            removevalue();
        }
        /// <summary>
        /// Deletes the edited row by the same sheet-size and file-type key used for updates; with
        /// no edited row, it only clears the inputs.
        /// </summary>
        private void removevalue()
        {
            string sprError = string.Empty;
            string[] ssql = new string[1];
            string[] sErrorMsg = new string[1];
            int nRetVal = -1;
            if (oRowEdit != null)
            {
                ssql[0] = "DELETE FROM CONFIG_PRINT_PAPERSIZE WHERE SHEET_SIZE=" + Convert.ToInt32(oRowEdit["SHEET_SIZE"]).ToString() + " AND FILE_TYPE =  N'" + oTools.CompileSQL(oRowEdit["FILE_TYPE"].ToString().Trim()) + "'";
                nRetVal = oTools.ExecuteSQL("NATIVE", ssql, ref sErrorMsg, ref sprError);
                // A failed delete gives no message and leaves both the database row and the local
                // row in place.
                if (nRetVal == 1)
                {
                    // Delete followed by AcceptChanges removes the row from the caller's table,
                    // not just marking it deleted.
                    oRowEdit.Delete();
                    oDsScalefactor.AcceptChanges();
                    oRowEdit = null;
                    Close();
                    cboSheetSize.SelectedIndex = -1;
                    cboPensettings.SelectedIndex = -1;
                    txtFileType.Text = string.Empty;
                    txtScaleFactor.Text = string.Empty;
                    txtUnitsPer.Text = string.Empty;
                }
            }
            else
            {
                cboSheetSize.SelectedIndex = -1;
                cboPensettings.SelectedIndex = -1;
                txtFileType.Text = string.Empty;
                txtScaleFactor.Text = string.Empty;
                txtUnitsPer.Text = string.Empty;
            }

        }
    }
}
