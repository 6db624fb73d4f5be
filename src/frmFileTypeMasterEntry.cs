/*
 * Lets the user create or edit one file type record. The caller passes a DataRow and a DataSet:
 * Tables[0] holds the existing file types and Tables[1] the viewer choices. On load, FillValues
 * binds the viewer combo to Tables[1] and, when the row already has an id and a viewer setting,
 * copies its values into the controls and fields, which puts OK into update mode. The signature
 * and application pickers open child dialogs and keep their results in private fields. OK
 * validates the type against Tables[0], then calls CreateFileType or UpdateFileType, which fill
 * the shared row and run one SQL statement through Tools.
 */
using System;
using System.Data;
using System.Windows.Forms;
using WMsg;
using Shared;

namespace Document
{
    public partial class frmFileTypeMasterEntry : Form
    {
        #region Variables And Objects
        /// <summary>
        /// Tools class is used as Global object
        /// through out the form usage
        /// </summary>
        private Tools oTools;

        /// <summary>
        /// File type row being created or edited,
        /// shared with the caller window
        /// </summary>
        private DataRow oRowUpdate = null;

        /// <summary>
        /// Replaced by the caller's DataSet in the constructor; Tables[0] is searched for duplicate
        /// FILE_TYPE values and receives newly created rows, and Tables[1] feeds the viewer combo
        /// through its VIEWER_NAME and VIEWER_ID columns.
        /// </summary>
        private DataSet oDsFileTypesettings = new DataSet();

        /// <summary>
        /// Local variable to specify open mode of file setting
        /// </summary>
        int iFileTypeID = 0;
        string sAppName = string.Empty;
        /// <summary>
        /// Signature state taken either from the loaded row or from the signature picker;
        /// CreateFileType and UpdateFileType copy it into the row, and an empty sSignatureId there
        /// counts as no signature, so SIGNATURE_ID 0 is stored.
        /// </summary>
        string sSignature = string.Empty;
        string sSignatureId = string.Empty;
        string sFileFormat = string.Empty;
        /// <summary>
        /// Numeric VIEWER_ID values that are also stored in IS_WIN_SETTING; only 1, 2 and 3 enable
        /// the custom application picker, and 2 also disables the application name box when an
        /// existing row is loaded.
        /// </summary>
        public enum ViewerSettings
        {
            UseOnlyWrenchViewer_Desktop = 0,
            UseWwrenchViewerIfavailable_Desktop = 1,
            Nativeapplication = 2,
            UseViewerOnlyIfNativeApplicationIsNotAvailable_Desktop = 3,
            Useonlywrenchviewer_Webviewer = 4,
            Usewrenchviewerifavailable_Webviewer = 5,
            Usevieweronlyifnativeapplicationisnotavailable_Webviewer = 6,
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Class Constructor which will accepts three arguments
        /// and all are passed by reference
        /// Shared.Tools object - to get the common tools object
        /// which is required through out the life time of the form
        /// </summary>
        /// <param name="roTools">
        /// Shared.Tools object is passed by reference
        /// so it holds the most updated value through out the form
        /// usage
        /// </param>
        /// <param name="oRowData">
        /// DataRow object type is passed by reference so that we can retain the changes
        /// and pass values to caller window.
        /// </param>
        /// <param name="oDsFileType">
        /// DataSet object is passed by reference so that to get the file types and the
        /// viewer settings into this form
        /// </param>
        public frmFileTypeMasterEntry(ref Tools roTools, ref DataRow oRowData, ref DataSet oDsFileType)
        {
            // The row and the DataSet are kept as references, so every edit made here is seen by
            // the caller without copying anything back.
            oRowUpdate = oRowData;
            oDsFileTypesettings = oDsFileType;

            oTools = roTools;
            // The fields are set before InitializeComponent; the Load handler later reads them
            // through FillValues.
            InitializeComponent();
        }
        #endregion

        #region OK

        /// <summary>
        /// Event: Click of this button invokes when user clicks the OK button of the form
        /// form specified actions as follows
        /// 1. Set the local DataRow object with controls data
        /// 2. Check whether it is new record or an old one , by calling appropriate methods
        /// to update the row of the local DataRow object
        /// 3. Close the form so that user cannot access the same form multiple times
        /// </summary>
        /// <param name="sender">Conventional .NET based object parameter</param>
        /// <param name="e">.NET based event object</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Holds either a localised message that is thrown as an exception or the error text
            // returned by the create or update helper.
            string sMsg = string.Empty;
            try
            {
                // Input made only of spaces counts as empty; the dialog stays open and focus
                // returns to the file type box.
                if (txtFileType.Text.Trim() == "")
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2448"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtFileType.Focus();
                    return;

                }
                // With no row from the caller nothing is validated or saved, and the dialog stays
                // open without a message.
                if (oRowUpdate != null)
                {
                    // Stores the type in upper case with one leading dot, so "pdf" and ".pdf" both
                    // become ".PDF"; Substring cannot fail here because the check above ensures at
                    // least one non-space character.
                    if (txtFileType.Text.Trim().Substring(0, 1) == ".")
                    {
                        oRowUpdate["FILE_TYPE"] = txtFileType.Text.Trim().ToUpper();
                    }
                    else
                        oRowUpdate["FILE_TYPE"] = "." + txtFileType.Text.Trim().ToUpper();

                    // Searches Tables[0] for both the typed form and the typed form with a dot in
                    // front; single quotes are doubled so the DataTable filter expression stays
                    // valid.
                    DataRow[] foundRows1 = oDsFileTypesettings.Tables[0].Select("FILE_TYPE = '" + txtFileType.Text.Trim().ToUpper().Replace("'", "''") + "'" + "OR FILE_TYPE = '." + txtFileType.Text.Trim().ToUpper().Replace("'", "''") + "'");
                    // A single match is accepted, for example the row being edited matching
                    // itself, so the signature rules only apply when two or more rows share the
                    // type.
                    if (foundRows1.Length > 1)
                    {
                        foreach (DataRow dr in foundRows1)
                        {
                            // Another row with the same type and no signature blocks this entry if
                            // it has no signature either, because two unsigned rows of one type
                            // cannot be told apart.
                            if (dr["FILE_TYPE_ID"].ToString().Trim() != oRowUpdate["FILE_TYPE_ID"].ToString().Trim())
                            {
                                if ((dr["SIGNATURE"].ToString().Trim() == "" || dr["SIGNATURE"].ToString().Trim() == null) && txtSignature.Text == string.Empty)
                                {
                                    sMsg = MsgManager.GetMessage("M_6240");
                                    throw new Exception(sMsg);
                                }
                            }
                        }
                        // When duplicates exist, this entry must carry a signature even if every
                        // other row has one; two signed ".PDF" rows still require a signature
                        // here.
                        if (txtSignature.Text == "" || txtSignature.Text == null)
                        {
                            sMsg = MsgManager.GetMessage("M_6229") + txtFileType.Text; 
                            throw new Exception(sMsg);
                        }
                    }

                    // The chosen VIEWER_ID is written into the row before the helper builds its
                    // SQL from IS_WIN_SETTING.
                    oRowUpdate["IS_WIN_SETTING"] = cboSelectViewer.SelectedValue;
                    
                    // iFileTypeID stays 0 unless FillValues loaded an existing row, so 0 selects
                    // the insert path.
                    if (iFileTypeID == 0)
                    {
                        if (CreateFileType(ref oRowUpdate, ref sMsg) == 1)//Created Successfully
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_119"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // Close only asks the form to close, so the handler goes on and
                            // appends the row to Tables[0]; by then CreateFileType has set
                            // FILE_TYPE_ID on it.
                            Close();
                            oDsFileTypesettings.Tables[0].Rows.Add(oRowUpdate);
                        }
                        else
                        {
                            // Database duplicate-key texts become one localised message, and the
                            // dialog stays open; any other error is rethrown so the catch below
                            // shows or logs it.
                            if (sMsg.Contains("Duplicate value") ||
                                    sMsg.Contains("duplicate key"))
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_889"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                throw new Exception(sMsg);
                            }
                        }
                    }
                    else
                    {
                        if (UpdateFileType(ref oRowUpdate, ref sMsg) == 1)//Updated Successfully
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_4372"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            Close();
                        }
                        else
                        {
                            // A failed update reverts the row to its last accepted values, which
                            // undoes FILE_TYPE, IS_WIN_SETTING and the fields set by
                            // UpdateFileType.
                            oRowUpdate.RejectChanges();
                            if (sMsg.Contains("Duplicate value") ||
                                   sMsg.Contains("duplicate key"))
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_889"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                throw new Exception(sMsg);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only this exact message closes the dialog after it is shown; every other message
                // leaves the dialog open so the user can correct the entry.
                if (ex.Message == "Same File Type With no signature already entered.\n\rPlease enter the Signature For That Filetype.")
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Close();
                }
                else
                {
                    // Any non-empty message, including the validation messages thrown above, is
                    // shown to the user; an empty message is logged instead, and a failure while
                    // logging is ignored.
                    if (ex.Message != "")
                        MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    else
                    {
                        try
                        {
                            oTools.ErrorLog(ex.ToString(), ex.Message, "btnOK_Click", this.Name, "Masters");
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        #endregion

        #region Cancel

        /// <summary>
        /// Event: Click of this button invokes when user clicks the cancel
        /// button of the form form specified actions as follows
        /// 1. Close the form so that user cannot access the same form multiple times
        /// </summary>
        /// <param name="sender">Conventional .NET based object parameter</param>
        /// <param name="e">.NET based event object</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Form Load

        /// <summary>
        /// Event: Load this event invokes when user load the form
        /// form specified actions as follows
        /// 1. Call the FillValues() method so to fill the form controls
        /// </summary>
        /// <param name="sender">Conventional .NET based object parameter</param>
        /// <param name="e">.NET based event object</param>
        private void frmFileTypeMasterEntry_Load(object sender, EventArgs e)
        {
            try
            {
                // The checkbox is never shown; the viewer combo carries the setting that is saved
                // in IS_WIN_SETTING.
                chkIsWinSetting.Visible = false;
                FillValues();
                // CWEIManager is initialised with the module name and the form name; its result
                // and any exception are ignored, so the form opens even if it fails.
                CWEIManager oManager = null;
                Object oParent = null;
                oManager = new CWEIManager(ref oTools);
                oParent = this;
                string sErr = string.Empty;
                if (oManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oParent, ref sErr) != 1)
                {
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Fill Values

        /// <summary>
        /// FillValues() - User-defined method
        /// this holds the sequence of actions needed to perform
        /// to fill controls on this form
        /// Steps:
        /// 1. First get the viewer settings
        ///    from DataSet - after binding it to Combobox
        /// 2. Update old values if any
        /// </summary>
        private void FillValues()
        {
            try
            {
                // Tables[1] must have at least one row, because setting SelectedIndex to 0 on an
                // empty list throws; the catch below then shows and logs the error.
                cboSelectViewer.DataSource = oDsFileTypesettings.Tables[1].DefaultView;
                cboSelectViewer.DisplayMember = "VIEWER_NAME";
                cboSelectViewer.ValueMember = "VIEWER_ID";
                cboSelectViewer.SelectedIndex = 0;
                // A row counts as existing only when FILE_TYPE_ID and IS_WIN_SETTING are both
                // non-empty; a new row leaves the defaults and iFileTypeID at 0.
                if (oRowUpdate != null && oRowUpdate["FILE_TYPE_ID"].ToString() != string.Empty
                    && oRowUpdate["FILE_TYPE_ID"].ToString() != string.Empty && oRowUpdate["IS_WIN_SETTING"].ToString() != string.Empty)
                {
                    txtFileType.Text = oRowUpdate["FILE_TYPE"].ToString().ToUpper();
                    // A non-numeric FILE_TYPE_ID throws here and is reported by the catch below.
                    iFileTypeID = Convert.ToInt32(oRowUpdate["FILE_TYPE_ID"].ToString());

                    // SelectedValue is set before txtcustomAppName is filled because the change
                    // handler clears that box for modes other than 1, 2 and 3; filling it
                    // afterwards keeps the stored name.
                    cboSelectViewer.SelectedValue = Convert.ToInt32(oRowUpdate["IS_WIN_SETTING"].ToString());
                    if (int.Parse(oRowUpdate["IS_WIN_SETTING"].ToString()) == (int)ViewerSettings.Nativeapplication)
                    {
                        txtcustomAppName.Enabled = false;
                    }
                    txtcustomAppName.Text = oRowUpdate["APPLICATION_NAME"].ToString().ToUpper();
                    // The signature box shows FILE_FORMAT, and SIGNATURE, SIGNATURE_ID and
                    // FILE_FORMAT are kept in fields, so an unchanged signature is written back
                    // with the same values on save.
                    txtSignature.Text = oRowUpdate["FILE_FORMAT"].ToString();
                    sSignature = oRowUpdate["SIGNATURE"].ToString().ToUpper();
                    sSignatureId = oRowUpdate["SIGNATURE_ID"].ToString();
                    sFileFormat = oRowUpdate["FILE_FORMAT"].ToString().ToUpper();
                }

                // Same enable rule as cboSelectViewer_SelectedIndexChanged, except that the
                // application name is not cleared; it runs after loading so the buttons match the
                // loaded mode.
                if (int.Parse(cboSelectViewer.SelectedValue.ToString()) == (int)ViewerSettings.UseWwrenchViewerIfavailable_Desktop
                    || int.Parse(cboSelectViewer.SelectedValue.ToString()) == (int)ViewerSettings.Nativeapplication
                    || int.Parse(cboSelectViewer.SelectedValue.ToString()) == (int)ViewerSettings.UseViewerOnlyIfNativeApplicationIsNotAvailable_Desktop)
                {
                    btncustomSelect.Enabled = true;
                    if(txtcustomAppName.Text!="")
                        btnClear.Enabled=true;
                }
                else
                {
                    btncustomSelect.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FillValues", this.Name, "Masters");
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Create Record


        /// <summary>
        /// CreateFileType() - User defined method
        /// which will get the next file type id
        /// by invoking global tool method - and then
        /// insert the file type record
        /// </summary>
        /// <param name="oRowInsert">DataRow object is passed by reference to retain the changes at caller form
        /// so that later we can refresh the grid's data with the changes update</param>
        /// <param name="rsErr">String value passed by reference - to retain the error message captured - if any
        /// at the time of insertion of row with changed data.
        /// If error message is retained, explicitly we return -1 - else 1, indicating refresh is a must in grid</param>
        /// <returns>Integer indicating status and reference message</returns>
        private int CreateFileType(ref DataRow oRowInsert, ref string rsErr)
        {
            // Single-element arrays, because ExecuteSQL takes a batch of statements and table
            // names.
            string[] sSql = new string[1];
            string[] sTables = new string[1];
            string sNextkey = "";
            int nRows;
            int iNextID = 0;
            try
            {
                if (oRowInsert != null)
                {
                    if (oRowInsert["FILE_TYPE"].ToString() == "")
                    {
                        rsErr = MsgManager.GetMessage("M_6239");
                        return -1;
                    }
                    // Matches the stored dotted form exactly; the new row is not yet in Tables[0],
                    // so any match is a different record.
                    DataRow[] foundRow = oDsFileTypesettings.Tables[0].Select("FILE_TYPE = '" + oRowInsert["FILE_TYPE"].ToString().ToUpper().Replace("'", "''") + "'");

                    // An existing record with the same type needs a signature from the picker or
                    // the loaded row; without one the insert is refused before an id is used.
                    if (foundRow.Length != 0 && sSignatureId == "")
                    {
                        rsErr = MsgManager.GetMessage("M_6230");
                        return -1;

                    }

                    // Takes the next id from the NEXT_FILE_TYPE_ID counter in SYS_COUNTERS; a
                    // result of -1 means failure, with the error text in sNextkey, which is thrown
                    // so the catch returns -1.
                    nRows = oTools.GetNextID("NEXT_FILE_TYPE_ID", "SYS_COUNTERS", ref iNextID, ref sNextkey);
                    if (nRows == -1)
                    {
                        throw new Exception(sNextkey);
                    }
                    // The insert runs only when the id is positive.
                    if (iNextID > 0)
                    {
                        // btnOK_Click passes oRowUpdate as oRowInsert, so writing to either name
                        // changes the same row.
                        oRowInsert["APPLICATION_NAME"] = (txtcustomAppName.Text.Trim().Length > 0 ? txtcustomAppName.Text : string.Empty);
                        oRowUpdate["FILE_FORMAT"] = (sFileFormat.Trim().Length > 0 ? sFileFormat : string.Empty);
                        // SIGNATURE_ID becomes 0 when the id is empty or not positive, so "12"
                        // gives 12 and "-3" gives 0; a non-numeric value throws and the catch
                        // returns -1.
                        if (sSignatureId != "")
                            oRowUpdate["SIGNATURE_ID"] = (int.Parse(sSignatureId) > 0 ? int.Parse(sSignatureId) : int.Parse("0"));
                        else
                            oRowUpdate["SIGNATURE_ID"] = int.Parse("0");
                        oRowUpdate["SIGNATURE"] = (sSignature.Trim().Length > 0 ? sSignature : string.Empty);
                        // Text values go through CompileSQL and get an N prefix, IS_WIN_SETTING is
                        // inserted as a bare number and SIGNATURE_ID as a quoted string;
                        // FILE_FORMAT and SIGNATURE are set only on the row and are not part of
                        // this statement.
                        sSql[0] = "Insert into FILE_TYPE_MASTER (FILE_TYPE_ID,FILE_TYPE,  "
                        + "IS_WIN_SETTING, APPLICATION_NAME, SIGNATURE_ID) Values ("
                        + iNextID + ", N'" + oTools.CompileSQL(oRowInsert["FILE_TYPE"].ToString().ToUpper()) + "'," + oRowInsert["IS_WIN_SETTING"] + ",  N'"
                        + oTools.CompileSQL(oRowInsert["APPLICATION_NAME"].ToString()) + "',  N'"
                        + oRowInsert["SIGNATURE_ID"].ToString() + "' )";
                        // ExecuteSQL returns -1 on failure and puts the database message in
                        // sNextkey, which is passed back through rsErr.
                        nRows = oTools.ExecuteSQL(oTools.Native, sSql, ref sTables, ref sNextkey);
                        if (nRows == -1)
                        {
                            rsErr = sNextkey;
                            // This specific database text is replaced by the localised message
                            // that btnOK_Click also uses for unsigned duplicates.
                            if (sNextkey.Contains("Specified value is already existing. Please enter a new value and try again."))
                                rsErr = MsgManager.GetMessage("M_6240");
                            return -1;
                        }
                        // The id is written to the row only after a successful insert, so a failed
                        // insert leaves FILE_TYPE_ID as it was.
                        oRowInsert["FILE_TYPE_ID"] = iNextID;
                        return 1;
                    }
                }
            }
            catch (Exception ex)
            {

                sNextkey = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CreateFileType", this.Name, "Masters");
                }
                catch
                {
                }
                return -1;
            }

            finally
            {
                // Runs on every return path, including the early returns inside the try block.
                sSql = null;
                sTables = null;
            }
            return 1;
        }
        #endregion

        #region Update Record

        /// <summary>
        /// UpdateFileType() - User defined method
        /// which will validate the file type
        /// and then update the file type record
        /// </summary>
        /// <param name="oRowInsert">DataRow object is passed by reference to retain the changes at caller form
        /// so that later we can refresh the grid's data with the changes update</param>
        /// <param name="rsErr">String value passed by reference - to retain the error message captured - if any
        /// at the time of updation of row with changed data.
        /// If error message is retained, explicitly we return -1 - else 1, indicating refresh is a must in grid</param>
        /// <returns>Integer indicating status and reference message</returns>
        private int UpdateFileType(ref DataRow oRowInsert, ref string rsErr)
        {
            string[] sSql = new string[1];
            string[] sTables = new string[1];
            string sMsg = "";

            try
            {
                if (oRowInsert != null)
                {
                    // Rejects a missing id; an empty FILE_TYPE_ID makes Convert.ToInt32 throw, and
                    // the catch then returns -1.
                    if (Convert.ToInt32(oRowInsert["FILE_TYPE_ID"].ToString()) == 0)
                    {
                        rsErr = MsgManager.GetMessage("M_6329");
                        return -1;
                    }
                    if (oRowInsert["FILE_TYPE"].ToString() == "")
                    {
                        rsErr = MsgManager.GetMessage("M_6239");
                        return -1;
                    }
                    int i;
                    // When the edited row belongs to Tables[0] it matches itself, so only more
                    // than one match means another record, unlike the check in CreateFileType.
                    DataRow[] FileType = oDsFileTypesettings.Tables[0].Select("FILE_TYPE = '" + oRowInsert["FILE_TYPE"].ToString().ToUpper().Replace("'", "''") + "'");
                    if (FileType.Length > 1 && sSignatureId == "")
                    {
                        rsErr = MsgManager.GetMessage("M_6230");
                        return -1;
                    }
                    // Same row values as in CreateFileType: an empty application name, file format
                    // or signature stays empty, and a missing or non-positive signature id becomes
                    // 0.
                    oRowInsert["APPLICATION_NAME"] = (txtcustomAppName.Text.Trim().Length > 0 ? txtcustomAppName.Text : string.Empty);
                     oRowUpdate["FILE_FORMAT"] = (sFileFormat.Trim().Length > 0 ? sFileFormat : string.Empty);
                    if (sSignatureId != "")
                        oRowUpdate["SIGNATURE_ID"] = (int.Parse(sSignatureId) > 0 ? int.Parse(sSignatureId) : int.Parse("0"));
                    else
                        oRowUpdate["SIGNATURE_ID"] = int.Parse("0");
                    oRowUpdate["SIGNATURE"] = (sSignature.Trim().Length > 0 ? sSignature : string.Empty);
                    // Rewrites type, viewer, application and signature id for the record chosen by
                    // FILE_TYPE_ID, quoting values the same way as the insert.
                    sSql[0] = "update FILE_TYPE_MASTER set FILE_TYPE=  N'" +
                        oTools.CompileSQL(oRowInsert["FILE_TYPE"].ToString().ToUpper()) +
                        "', IS_WIN_SETTING =" + oRowInsert["IS_WIN_SETTING"] +
                        ", APPLICATION_NAME =  N'" + oTools.CompileSQL(oRowInsert["APPLICATION_NAME"].ToString()) +
                        "', SIGNATURE_ID =  N'" + oRowInsert["SIGNATURE_ID"] +
                         "' where FILE_TYPE_ID=" + oRowInsert["FILE_TYPE_ID"];

                    // ExecuteSQL returns -1 on failure and puts the database text in sMsg.
                    i = oTools.ExecuteSQL(oTools.Native, sSql, ref sTables, ref sMsg);

                    if (i == -1)
                    {
                        rsErr = sMsg;
                        return -1;
                    }
                    return 1;
                }
            }
            catch (Exception ex)
            {

                sMsg = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "UpdateFileType", this.Name, "Masters");
                }
                catch
                {
                }
                return -1;
            }

            finally
            {
                sSql = null;
                sTables = null;
            }
            return 1;
        }
        #endregion

        private void frmFileTypeMasterEntry_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Opens the application picker as a modal dialog; an empty ApplicationName is taken to
        /// mean nothing was chosen, and the current name is kept.
        /// </summary>
        private void btncustomSelect_Click(object sender, EventArgs e)
        {
            frmFileApplications objForm = new frmFileApplications(ref oTools);
            objForm.StartPosition = FormStartPosition.CenterScreen;
            objForm.ShowDialog();
            if (objForm.ApplicationName != "")
            {
                txtcustomAppName.Text = objForm.ApplicationName;
                btnClear.Enabled = true;
            }
        }

        /// <summary>
        /// Clears only the custom application; the signature fields are left unchanged.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            txtcustomAppName.Text = "";
            btnClear.Enabled = false;
        }

        /// <summary>
        /// An empty FileType from the picker means nothing was chosen; otherwise all four signature
        /// values are replaced together so they stay consistent.
        /// </summary>
        private void btnBrowseSample_Click(object sender, EventArgs e)
        {
            frmFileSignatures objForm = new frmFileSignatures(ref oTools);
            objForm.StartPosition = FormStartPosition.CenterScreen;
            objForm.ShowDialog();
            if (objForm.FileType != "")
            {
                txtSignature.Text = objForm.FileFormat;
                sFileFormat = objForm.FileFormat;
                sSignatureId = objForm.SignatureId;
                sSignature = objForm.FileType;
                btnClear.Enabled = true;
            }
        }

        /// <summary>
        /// Resets every signature value, so the next save writes SIGNATURE_ID 0 and an empty
        /// signature, and the duplicate checks then treat the entry as unsigned.
        /// </summary>
        private void btnClearSignature_Click(object sender, EventArgs e)
        {
            txtSignature.Text = "";
            sFileFormat = "";
            sSignatureId = "";
            sSignature = "";
        }

        /// <summary>
        /// Modes 1, 2 and 3 allow a custom application; any other mode clears the name so a hidden
        /// value is not saved, and a SelectedValue that does not parse as a number is only logged.
        /// </summary>
        private void cboSelectViewer_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (int.Parse(cboSelectViewer.SelectedValue.ToString()) == (int)ViewerSettings.UseWwrenchViewerIfavailable_Desktop
                    || int.Parse(cboSelectViewer.SelectedValue.ToString()) == (int)ViewerSettings.Nativeapplication
                    || int.Parse(cboSelectViewer.SelectedValue.ToString()) == (int)ViewerSettings.UseViewerOnlyIfNativeApplicationIsNotAvailable_Desktop)
                {
                    btncustomSelect.Enabled = true;
                    if (txtcustomAppName.Text != "")
                        btnClear.Enabled = true;
                }
                else
                {
                    txtcustomAppName.Text = "";
                    btncustomSelect.Enabled = false;
                    btnClear.Enabled = false;
                }
            }
            catch(Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "cboSelectViewer_SelectedIndexChanged", this.Name, "Document");
            }
        }
    }
}
