/*
 * Shows and saves one user's fetch setting for one file extension. The setting is a mode, which is
 * the combo index 0 or 1, and under mode 1 an option from 0 to 3 picked with four radio buttons.
 * Load reads FILE_PATH, FETCH_MODE and FETCH_OPTION from the first row of the form's working
 * DataSet, sets the controls, and may lock the mode to 1 after a DOC_LINK_TYPES lookup. OK updates
 * or inserts a USER_FETCH_MODE_SETTINGS row keyed on login name and extension, then copies the
 * working row back to the caller. The extension found at load is kept in a field and reused as the
 * key at OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Shared;


namespace Document
{
    /// <summary>
    /// All handlers share the Tools instance for database calls, the login name and error logging.
    /// </summary>
    public class frmFetchOptions : Form
    {
        private Tools oTools;
        private Label lblMainFile;
        private Label lblFetchMode;
        private Label lblFetchOptions;
        private ComboBox cboFetchMode;
        private TextBox txtbxMainFile;
        private GroupBox gpbFetchOptions;
        private RadioButton rdbDiffLevels;
        private RadioButton rdbFilesAndFolders;
        private RadioButton rdbFileFromSameFolderAndSub;
        private RadioButton rdbFileFromSameFolder;
        private Button btnOk;
        private Button btnCancel;
        public int igpbFetchOptions = 0;
        /// <summary>
        /// Upper-cased extension of FILE_PATH including its dot, so C:\docs\plan.docx gives .DOCX.
        /// It is set in Load and used as the FILE_TYPE and EXTENSION value in every query.
        /// </summary>
        string sFileExt = string.Empty;
        /// <summary>
        /// Working copy of the caller's row set. With the first constructor it stays a DataSet with
        /// no tables.
        /// </summary>
        DataSet oDsFetchDetails = new DataSet();
        /// <summary>
        /// The caller's DataSet, written only at OK. It is null with the first constructor.
        /// </summary>
        DataSet oDsCallerFetchDetails = null;
        private IContainer components = null;

        /// <summary>
        /// Without a DataSet, Load's read of Tables[0] throws and is logged, and OK skips the row
        /// update because the working DataSet has no tables.
        /// </summary>
        public frmFetchOptions(ref Tools roTools)
        {
            oTools = roTools;
            InitializeComponent();
        }

        /// <summary>
        /// The radio handlers and OK edit a copy of the caller's DataSet, and OK copies its row
        /// back into the caller's, where the caller reads FETCH_MODE and FETCH_OPTION after the
        /// dialog closes; Cancel leaves the caller's row as it was.
        /// </summary>
        public frmFetchOptions(ref Tools roTools, ref System.Data.DataSet roDsFetchDetails)
        {
            oDsCallerFetchDetails = roDsFetchDetails;
            // A null argument leaves the working set null, so Load's first read throws and is
            // logged, and OK skips the row update.
            oDsFetchDetails = roDsFetchDetails == null ? null : roDsFetchDetails.Copy();
            oTools = roTools;
            InitializeComponent();
        }

        private static string EscapeSql(string sValue)
        {
            // Doubles each single quote so the value stays inside the N'...' literal it is joined
            // into; for example, it's becomes it''s. Null is returned as null.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        private void frmFetchOptions_Load(object sender, EventArgs e)
        {
            string[] SQLArray = new string[1];
            string sErrorMsg = string.Empty;
            int iRetVal = -1;
            DataSet oRefFileDetailsDs = new DataSet();
            try
            {
                //fill the fetch details
                txtbxMainFile.Text = oDsFetchDetails.Tables[0].Rows[0]["FILE_PATH"].ToString();
                sFileExt = Path.GetExtension(txtbxMainFile.Text).ToUpper();
                int iFetchMode = 0;
                int iFetchOption = 0;
                // A failed parse, such as a non-numeric value, leaves 0, which selects mode 0 and
                // option 0.
                int.TryParse(oDsFetchDetails.Tables[0].Rows[0]["FETCH_MODE"].ToString(), out iFetchMode);
                int.TryParse(oDsFetchDetails.Tables[0].Rows[0]["FETCH_OPTION"].ToString(), out iFetchOption);
                // Only 0 and 1 are handled; any other mode leaves the combo unselected and the
                // group box as the designer set it. Setting SelectedIndex also raises
                // cboFetchMode_SelectedIndexChanged, which sets the same Enabled value.
                if (iFetchMode == 0)
                {
                    cboFetchMode.SelectedIndex = 0;
                    gpbFetchOptions.Enabled = false;
                }
                else if (iFetchMode == 1)
                {
                    cboFetchMode.SelectedIndex = 1;
                    gpbFetchOptions.Enabled = true;
                }
                // An option outside 0 to 3 leaves no radio checked.
                if (iFetchOption == 0)
                {
                    // Checking a radio button here raises its CheckedChanged, which writes the
                    // same option number back into the form's copy of the row during load.
                    rdbFileFromSameFolder.Checked = true;
                }
                else if (iFetchOption == 1)
                {
                    rdbFileFromSameFolderAndSub.Checked = true;
                }
                else if (iFetchOption == 2)
                {
                    rdbFilesAndFolders.Checked = true;
                }
                else if (iFetchOption == 3)
                {
                    rdbDiffLevels.Checked = true;
                }
                // Looks up the linking row for this extension, with the extension escaped before
                // it goes into the literal.
                SQLArray[0] = "*, SELECT  ASSOCIATED_APPLICATION FROM DOC_LINK_TYPES WHERE ALLOW_LINKING = 1 AND " +
                " EXTENSION =  N'" + EscapeSql(sFileExt) + "'";
                // A -1 result ends the load early, before the combo lock; the security setup still runs.
                iRetVal = oTools.GetData(oTools.Native, SQLArray, ref oRefFileDetailsDs, ref sErrorMsg);
                if (iRetVal == -1)
                    return;
                if (oRefFileDetailsDs != null && oRefFileDetailsDs.Tables.Count > 0 && oRefFileDetailsDs.Tables[0].Rows.Count > 0)
                {
                    // Only the first matching row is read. A DBNull here makes Convert throw,
                    // which is logged; the security setup still runs.
                    if(Convert.ToInt32(oRefFileDetailsDs.Tables[0].Rows[0]["ASSOCIATED_APPLICATION"])==4)
                    {
                        cboFetchMode.SelectedIndex = 1;
                        cboFetchMode.Enabled = false;
                    }
                }
            }
            catch (System.Exception exp)
            {
                try
                {   //Error Message
                    // A failure of the log call itself is swallowed, so no exception leaves Load
                    // from here.
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                try
                {
                    CWEIManager oCWeiCHk = null;
                    object oExtMenu = null;
                    //Code to apply security on this form
                    oCWeiCHk = new CWEIManager(ref oTools);
                    oExtMenu = this;
                    string sWEIErrMsg = string.Empty;
                    // Runs last, also after an early return or an exception in the steps above.
                    oCWeiCHk.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oExtMenu, ref sWEIErrMsg);
                }
                catch (System.Exception exp)
                {
                    try
                    {   //Error Message
                        oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Document");
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Saves the choice, updates the working row, copies it to the caller's first row, then
        /// closes. If the lookup returns -1, nothing is saved and the dialog stays open. An
        /// exception is logged and also leaves the dialog open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {

                int iRetVal = -1;
                int iFetchOption = 0;
                string sErrorMsg = string.Empty;
                string[] sSqlArray = new string[1];
                string[] sExecuteSQLArray = new string[1];
                DataSet oFetchDetailsDs = new DataSet();
                // Mode 0 always stores option 0, whatever radio is checked, and mode 1 with no
                // radio checked also gives 0. For example, mode 1 with rdbFilesAndFolders gives
                // option 2.
                if (cboFetchMode.SelectedIndex != 0)
                {
                    if (rdbFileFromSameFolder.Checked)
                    {
                        iFetchOption = 0;
                    }
                    else if (rdbFileFromSameFolderAndSub.Checked)
                    {
                        iFetchOption = 1;
                    }
                    else if (rdbFilesAndFolders.Checked)
                    {
                        iFetchOption = 2;
                    }
                    else if (rdbDiffLevels.Checked)
                    {
                        iFetchOption = 3;
                    }
                }
                // Checks for an existing setting row for the current login and this extension.
                sSqlArray[0] = "*, SELECT FETCH_MODE,FETCH_OPTION FROM USER_FETCH_MODE_SETTINGS WHERE LOGIN_NAME =  N'" +
                    EscapeSql(oTools.LoginName) + "' and FILE_TYPE=   N'" + EscapeSql(sFileExt) + "'";
                iRetVal = oTools.GetData(oTools.Native, sSqlArray, ref oFetchDetailsDs, ref sErrorMsg);
                if (iRetVal == -1)
                    return;
                // A found row is updated; otherwise a new row is inserted. For mode 1 and option 2
                // the update reads SET FETCH_MODE = 1 , FETCH_OPTION = 2 for this login and
                // extension.
                if (oFetchDetailsDs != null && oFetchDetailsDs.Tables.Count > 0 && oFetchDetailsDs.Tables[0].Rows.Count > 0)
                {
                    sSqlArray[0] = " UPDATE USER_FETCH_MODE_SETTINGS SET FETCH_MODE = " + cboFetchMode.SelectedIndex.ToString() + " , FETCH_OPTION = " + iFetchOption.ToString() +
                    " WHERE LOGIN_NAME =  N'" + EscapeSql(oTools.LoginName) + "' AND FILE_TYPE =  N'" + EscapeSql(sFileExt) + "'";
                }
                else
                {
                    sSqlArray[0] = " INSERT INTO USER_FETCH_MODE_SETTINGS " +
                    " (LOGIN_NAME,FETCH_MODE,FETCH_OPTION, FILE_TYPE ) VALUES ( N'" + EscapeSql(oTools.LoginName) + "'," +
                    cboFetchMode.SelectedIndex.ToString() + "," + iFetchOption.ToString() + ",  N'" + EscapeSql(sFileExt) + "' )";
                }
                iRetVal = oTools.ExecuteSQL(oTools.Native, sSqlArray, ref sExecuteSQLArray, ref sErrorMsg);
                // Only columns are checked, so Rows[0] must exist, as Load already relied on. The
                // values written mirror the SQL: FETCH_MODE is the combo index and FETCH_OPTION
                // follows the checked radio, or 0 under mode 0.
                if (oDsFetchDetails != null && oDsFetchDetails.Tables.Count > 0 && oDsFetchDetails.Tables[0].Columns.Count > 0)
                {
                    oDsFetchDetails.Tables[0].Rows[0]["FETCH_MODE"] = cboFetchMode.SelectedIndex;
                    if (cboFetchMode.SelectedIndex != 0)
                    {
                        if (rdbFileFromSameFolder.Checked)
                        {
                            oDsFetchDetails.Tables[0].Rows[0]["FETCH_OPTION"] = 0;
                        }
                        else if (rdbFileFromSameFolderAndSub.Checked)
                        {
                            oDsFetchDetails.Tables[0].Rows[0]["FETCH_OPTION"] = 1;
                        }
                        else if (rdbFilesAndFolders.Checked)
                        {
                            oDsFetchDetails.Tables[0].Rows[0]["FETCH_OPTION"] = 2;
                        }
                        else if (rdbDiffLevels.Checked)
                        {
                            oDsFetchDetails.Tables[0].Rows[0]["FETCH_OPTION"] = 3;
                        }
                    }
                    else
                    {
                        oDsFetchDetails.Tables[0].Rows[0]["FETCH_OPTION"] = 0;
                        // AcceptChanges marks the working rows unchanged. It affects only the
                        // working copy, since the next line copies values and not row state.
                        oDsFetchDetails.AcceptChanges();
                    }
                    // Replaces every column value of the caller's first row with the working row's
                    // values. This works because the copy has the same columns, and FILE_PATH goes
                    // back unchanged.
                    oDsCallerFetchDetails.Tables[0].Rows[0].ItemArray = oDsFetchDetails.Tables[0].Rows[0].ItemArray;

                }
                this.Close();


            }
            catch (System.Exception exp)
            {
                try
                {   //Error Message
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Closes without touching the caller's row, so edits made by the radio handlers stay in
        /// the working copy only.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Mode 0 disables the option group without clearing its radios, and OK ignores the radios
        /// in that mode.
        /// </summary>
        private void cboFetchMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try 
            {
                if (cboFetchMode.SelectedIndex == 0)
                {
                    gpbFetchOptions.Enabled = false;
                }
                else if (cboFetchMode.SelectedIndex == 1)
                {
                    gpbFetchOptions.Enabled = true;
                }
            }
            catch (System.Exception exp)
            {
                try
                {   //Error Message
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// The form's copy of the row changes as soon as a button is checked; the caller's row
        /// only on OK. CheckedChanged fires on the button being cleared as well as the one being
        /// set, hence the Checked test.
        /// </summary>
        private void rdbFileFromSameFolder_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The columns check guards against the first constructor's empty set, but a table
                // with no rows makes Rows[0] throw, which is logged.
                if (oDsFetchDetails != null && oDsFetchDetails.Tables.Count > 0 && oDsFetchDetails.Tables[0].Columns.Count > 0)
                {
                    if (rdbFileFromSameFolder.Checked)
                    {
                        oDsFetchDetails.Tables[0].Rows[0]["FETCH_OPTION"] = 0;
                    }
                }
            }
            catch (System.Exception exp)
            {
                try
                {   //Error Message
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Document");
                }
                catch { }
            }
        }

        private void rdbFileFromSameFolderAndSub_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Same pattern as rdbFileFromSameFolder_CheckedChanged, storing option 1.
                if (oDsFetchDetails != null && oDsFetchDetails.Tables.Count > 0 && oDsFetchDetails.Tables[0].Columns.Count > 0)
                {
                    if (rdbFileFromSameFolderAndSub.Checked)
                    {
                        oDsFetchDetails.Tables[0].Rows[0]["FETCH_OPTION"] = 1;
                    }
                }
            }
            catch (System.Exception exp)
            {
                try
                {   //Error Message
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Document");
                }
                catch { }
            }
        }

        private void rdbFilesAndFolders_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Same pattern, storing option 2.
                if (oDsFetchDetails != null && oDsFetchDetails.Tables.Count > 0 && oDsFetchDetails.Tables[0].Columns.Count > 0)
                {
                    if (rdbFilesAndFolders.Checked)
                    {
                        oDsFetchDetails.Tables[0].Rows[0]["FETCH_OPTION"] = 2;
                    }
                }
            }
            catch (System.Exception exp)
            {
                try
                {   //Error Message
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Document");
                }
                catch { }
            }
        }

        private void rdbDiffLevels_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Same pattern, storing option 3.
                if (oDsFetchDetails != null && oDsFetchDetails.Tables.Count > 0 && oDsFetchDetails.Tables[0].Columns.Count > 0)
                {
                    if (rdbDiffLevels.Checked)
                    {
                        oDsFetchDetails.Tables[0].Rows[0]["FETCH_OPTION"] = 3;
                    }
                }
            }
            catch (System.Exception exp)
            {
                try
                {   //Error Message
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Releases the designer container when disposing, then lets the base form release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and applies their texts, sizes and positions from the form's
        /// resources. The combo gets exactly two items, so indexes 0 and 1 match the stored modes,
        /// and DropDownList stops the user typing another value. The four radios share the group
        /// box, so checking one clears the others.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmFetchOptions));
            this.lblMainFile = new Label();
            this.lblFetchMode = new Label();
            this.lblFetchOptions = new Label();
            this.cboFetchMode = new ComboBox();
            this.txtbxMainFile = new TextBox();
            this.gpbFetchOptions = new GroupBox();
            this.rdbDiffLevels = new RadioButton();
            this.rdbFilesAndFolders = new RadioButton();
            this.rdbFileFromSameFolderAndSub = new RadioButton();
            this.rdbFileFromSameFolder = new RadioButton();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.gpbFetchOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMainFile
            // 
            resources.ApplyResources(this.lblMainFile, "lblMainFile");
            this.lblMainFile.Name = "lblMainFile";
            // 
            // lblFetchMode
            // 
            resources.ApplyResources(this.lblFetchMode, "lblFetchMode");
            this.lblFetchMode.Name = "lblFetchMode";
            // 
            // lblFetchOptions
            // 
            resources.ApplyResources(this.lblFetchOptions, "lblFetchOptions");
            this.lblFetchOptions.Name = "lblFetchOptions";
            // 
            // cboFetchMode
            // 
            this.cboFetchMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboFetchMode.FormattingEnabled = true;
            this.cboFetchMode.Items.AddRange(new object[] {
            resources.GetString("cboFetchMode.Items"),
            resources.GetString("cboFetchMode.Items1")});
            resources.ApplyResources(this.cboFetchMode, "cboFetchMode");
            this.cboFetchMode.Name = "cboFetchMode";
            this.cboFetchMode.SelectedIndexChanged += new EventHandler(this.cboFetchMode_SelectedIndexChanged);
            // 
            // txtbxMainFile
            // 
            this.txtbxMainFile.BackColor = SystemColors.Control;
            resources.ApplyResources(this.txtbxMainFile, "txtbxMainFile");
            this.txtbxMainFile.Name = "txtbxMainFile";
            // 
            // gpbFetchOptions
            // 
            this.gpbFetchOptions.Controls.Add(this.rdbDiffLevels);
            this.gpbFetchOptions.Controls.Add(this.rdbFilesAndFolders);
            this.gpbFetchOptions.Controls.Add(this.rdbFileFromSameFolderAndSub);
            this.gpbFetchOptions.Controls.Add(this.rdbFileFromSameFolder);
            resources.ApplyResources(this.gpbFetchOptions, "gpbFetchOptions");
            this.gpbFetchOptions.Name = "gpbFetchOptions";
            this.gpbFetchOptions.TabStop = false;
            // 
            // rdbDiffLevels
            // 
            resources.ApplyResources(this.rdbDiffLevels, "rdbDiffLevels");
            this.rdbDiffLevels.Name = "rdbDiffLevels";
            this.rdbDiffLevels.TabStop = true;
            this.rdbDiffLevels.UseVisualStyleBackColor = true;
            this.rdbDiffLevels.CheckedChanged += new EventHandler(this.rdbDiffLevels_CheckedChanged);
            // 
            // rdbFilesAndFolders
            // 
            resources.ApplyResources(this.rdbFilesAndFolders, "rdbFilesAndFolders");
            this.rdbFilesAndFolders.Name = "rdbFilesAndFolders";
            this.rdbFilesAndFolders.TabStop = true;
            this.rdbFilesAndFolders.UseVisualStyleBackColor = true;
            this.rdbFilesAndFolders.CheckedChanged += new EventHandler(this.rdbFilesAndFolders_CheckedChanged);
            // 
            // rdbFileFromSameFolderAndSub
            // 
            resources.ApplyResources(this.rdbFileFromSameFolderAndSub, "rdbFileFromSameFolderAndSub");
            this.rdbFileFromSameFolderAndSub.Name = "rdbFileFromSameFolderAndSub";
            this.rdbFileFromSameFolderAndSub.TabStop = true;
            this.rdbFileFromSameFolderAndSub.UseVisualStyleBackColor = true;
            this.rdbFileFromSameFolderAndSub.CheckedChanged += new EventHandler(this.rdbFileFromSameFolderAndSub_CheckedChanged);
            // 
            // rdbFileFromSameFolder
            // 
            resources.ApplyResources(this.rdbFileFromSameFolder, "rdbFileFromSameFolder");
            this.rdbFileFromSameFolder.Name = "rdbFileFromSameFolder";
            this.rdbFileFromSameFolder.TabStop = true;
            this.rdbFileFromSameFolder.UseVisualStyleBackColor = true;
            this.rdbFileFromSameFolder.CheckedChanged += new EventHandler(this.rdbFileFromSameFolder_CheckedChanged);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmFetchOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.gpbFetchOptions);
            this.Controls.Add(this.txtbxMainFile);
            this.Controls.Add(this.cboFetchMode);
            this.Controls.Add(this.lblFetchOptions);
            this.Controls.Add(this.lblFetchMode);
            this.Controls.Add(this.lblMainFile);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFetchOptions";
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.frmFetchOptions_Load);
            this.gpbFetchOptions.ResumeLayout(false);
            this.gpbFetchOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
