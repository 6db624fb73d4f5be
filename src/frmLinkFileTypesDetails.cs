/*
 * Backs a fixed-size dialog that adds a file-extension link type or edits an existing one, writing
 * it to the database and mirroring the change into a caller-supplied DataSet. The caller sets
 * Action, LinkTypeID, oDsLinkFileTypes and, when opened for a project, CalledFromProject and
 * OrderId before showing the form, because the Load handler reads them. On Load, HandleLoad fills
 * the controls from the matching DataSet row, and OK routes through SaveChanges to either
 * AddLinkType or UpdateLinkType, both of which validate through CommonValiations. Closing and
 * Cancel only hide the form, so the same instance and its fields outlive the dialog and can be
 * read afterwards, for example the new LinkTypeID.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using WSecurity;
using WMsg;


namespace Document
{
    public partial class frmLinkFileTypesDetails : Form
    {
        #region Variables

        /// <summary>
        /// Shared helper passed in by reference through the constructor; used for status messages,
        /// error logging, ID generation and SQL execution.
        /// </summary>
        Shared.Tools oTools;
        /// <summary>
        /// Chooses the load and save path: Properties loads an existing row and updates it, Add
        /// inserts a new one, and any other value saves nothing but still hides the form.
        /// </summary>
        public frmLinkFileTypes.OperationMode Action;        
        /// <summary>
        /// -999 means not yet set; Properties mode rejects anything below 1, and Add overwrites it
        /// with the ID returned by GetNextID.
        /// </summary>
        public int LinkTypeID = -999;
        /// <summary>
        /// Owned by the caller and changed in place: Tables[0] must hold one row per LINK_TYPE_ID,
        /// and saves add or edit that row and then AcceptChanges.
        /// </summary>
        public DataSet oDsLinkFileTypes;
        /// <summary>
        /// When true, the extension, file type, application and fetch-mode controls are disabled on
        /// Load, and UpdateLinkType writes only the per-order flags if OrderId is positive.
        /// </summary>
        bool bCalledFromProject = false;
        /// <summary>
        /// -1 until a caller sets it; only a value above 0 selects the per-order update path.
        /// </summary>
        int iOrderId = -1;
        

        #endregion

        #region Properties

        public bool CalledFromProject
        {
            get { return bCalledFromProject; }
            set { bCalledFromProject = value; }
        }

        public int OrderId
        {
            get { return iOrderId; }
            set { iOrderId = value; }
        }

        #endregion


        /// <summary>
        /// The Tools reference is stored after InitializeComponent; every handler relies on it
        /// being non-null.
        /// </summary>
        public frmLinkFileTypesDetails(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        private void frmLinkFileTypesDetails_Load(object sender, EventArgs e)
        {
            try
            {
                // Runs before the project lock below, so values loaded from the row are already in
                // place when the controls are disabled.
                HandleLoad();

                if (bCalledFromProject)
                {
                    txtExtension.Enabled = false;
                    txtFileType.Enabled = false;
                    cboAssoicatedApplication.Enabled = false;
                    cboFetchMode.Enabled = false;
                }

                //load configuration

                CWEIManager oCWEIManager = null;
                object oOwner = null;

                oCWEIManager = new CWEIManager(ref oTools);
                oOwner = this;
                string sErrorMsg = string.Empty;
                // Initialises the configuration manager with the running module's file name and
                // this form's name; a return other than 1 and any exception in this handler
                // produce no message, so the form still opens.
                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oOwner, ref sErrorMsg) != 1)
                {
                    //Load Error
                }
            }

            catch
            {
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SaveChanges();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Hiding rather than closing keeps the instance and its public fields usable by
                // the code that showed it.
                this.Hide();
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
            }
        }

        private void frmLinkFileTypesDetails_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Cancelling the close and hiding instead means the title-bar close behaves like
                // Cancel and never disposes the form.
                e.Cancel = true;
                this.Hide();
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
            }
        }

        private void txtExtension_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Uppercases and trims on each key press and moves the caret to the end so typing
                // continues after the last character.
                txtExtension.Text = txtExtension.Text.ToString().ToUpper().Trim();
                //set focus to the end of the text 
                txtExtension.SelectionStart = txtExtension.Text.ToString().Length;
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
            }
        }

        private void txtExtension_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Normalises every edit, including text set from code; typing "g" after ".dw"
                // gives ".DWG" with the caret at 4. A typed space is trimmed away at once, and the
                // re-entry caused by assigning Text finds the text already normalised.
                txtExtension.Text = txtExtension.Text.ToString().ToUpper().Trim();
                //set focus to the end of the text 
                txtExtension.SelectionStart = txtExtension.Text.ToString().Length;
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
            }
        }

        private void chkAllowLinking_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cboAssoicatedApplication_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                // Index 5 is the last of the six application entries; choosing it forces fetch
                // mode to its second entry and locks the combo, while any other entry unlocks it.
                if (cboAssoicatedApplication.SelectedIndex == 5)
                {
                    cboFetchMode.SelectedIndex = 1;
                    cboFetchMode.Enabled = false;
                }
                else
                {
                    cboFetchMode.Enabled = true;
                }
            }
            catch (Exception oException)
            {

                try
                {
                    oTools.ErrorLog(oException.ToString(), oException.Message, "cboAssoicatedApplication_SelectedIndexChanged", this.Name, " Document");
                }
                catch
                {
                }

            }
        }

        #region Functions

        private void HandleLoad()
        {
            try
            {
                // Shows a status message that the finally block always clears, even when loading
                // fails.
                oTools.Msg("Initialising...");               
                // Defaults for a new entry; setting the application index also fires its change
                // handler, which re-enables the fetch-mode combo.
                cboAssoicatedApplication.SelectedIndex = 0;
                cboFetchMode.SelectedIndex = 0;
                string sErrorMsg = string.Empty;

                WSecurity.Tools oSecurityTools = new WSecurity.Tools(ref this.oTools);

                if (Action == frmLinkFileTypes.OperationMode.Properties)
                {
                    txtExtension.ReadOnly = true;

                    // Guards against the -999 default, so a caller that opens Properties without
                    // an ID gets a message instead of a failed lookup.
                    if (LinkTypeID < 1)
                        throw new Exception("Supplied ID is invalid");

                    if (oDsLinkFileTypes == null || oDsLinkFileTypes.Tables.Count == 0)
                        throw new Exception("Supplied Data is invalid");

                    // Each Select below filters Tables[0] by this ID and takes the first match; if
                    // no row matches, indexing [0] throws and the catch shows the message.
                    string sFilter = "LINK_TYPE_ID = " + LinkTypeID.ToString();

                    int iAllowLinking = 0;
                    int iAssociatedApplication = 0;
                    int iIsXrefMandatory = 0;
                    int iSelect_Fetch = 0;
                    int iSelect_Mode = 0;


                    // A value that fails to parse, such as DBNull turned into an empty string,
                    // leaves the flag at 0, so the box stays unchecked or the first entry is
                    // chosen.
                    int.TryParse(oDsLinkFileTypes.Tables[0].Select(sFilter)[0]["ASSOCIATED_APPLICATION"].ToString(), out iAssociatedApplication);
                    int.TryParse(oDsLinkFileTypes.Tables[0].Select(sFilter)[0]["ALLOW_LINKING"].ToString(), out iAllowLinking);
                    int.TryParse(oDsLinkFileTypes.Tables[0].Select(sFilter)[0]["IS_XREF_MANDATORY"].ToString(), out iIsXrefMandatory);
                    int.TryParse(oDsLinkFileTypes.Tables[0].Select(sFilter)[0]["FETCH_MODE"].ToString(), out iSelect_Fetch);
                    int.TryParse(oDsLinkFileTypes.Tables[0].Select(sFilter)[0]["PROCESS_XREF_AUTOMATICALLY"].ToString(), out iSelect_Mode);

                   
                    // Assigning Text also fires txtExtension_TextChanged, which trims as well as
                    // uppercases.
                    txtExtension.Text = oDsLinkFileTypes.Tables[0].Select(sFilter)[0]["EXTENSION"].ToString().ToUpper();
                    txtFileType.Text = oDsLinkFileTypes.Tables[0].Select(sFilter)[0]["FILE_TYPE"].ToString();
                    chkAllowLinking.Checked = iAllowLinking == 1;
                    // Set before fetch mode on purpose: if the stored index is 5 the change
                    // handler forces and locks fetch mode, then the stored fetch value overwrites
                    // it while the combo stays disabled. An index outside the list throws and is
                    // reported by the catch.
                    cboAssoicatedApplication.SelectedIndex = iAssociatedApplication;
                    chkXrefMandatory.Checked = iIsXrefMandatory == 1;  
                    chkProcessAutomatically.Checked = iSelect_Mode == 1;
                    cboFetchMode.SelectedIndex = iSelect_Fetch;
                }
            }

            catch (Exception Ex)
            {
                // The message is shown first and then logged, so a logging failure cannot hide it
                // from the user.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
            }
            finally
            {
                oTools.Msg();
            }
        }

        private void SaveChanges()
        {
            try
            {
                oTools.Msg("Processing your request...");

                // The form is hidden only when the chosen save completes; a validation or database
                // error leaves it open for correction.
                if (Action == frmLinkFileTypes.OperationMode.Add)
                {
                    AddLinkType();
                }
                else if (Action == frmLinkFileTypes.OperationMode.Properties)
                {
                    UpdateLinkType();
                }

                this.Hide();
            }

            catch (Exception Ex)
            {
                // An exception with an empty message marks a save the user declined in
                // UpdateLinkType; no box is shown, but it is still logged below.
                if (!Ex.Message.Equals(string.Empty))
                    MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
            }
            finally
            {
                oTools.Msg();
            }

        }

        private void AddLinkType()
        {
            int iErrorCode = -1;
            string sErrorMsg = string.Empty;

            // Checked first so the [0] index in the dot check below never sees an empty string.
            if (txtExtension.Text.ToString().Trim().Equals(string.Empty))
            {
                txtExtension.Focus();
                throw new Exception("Please give a file extension");
            }

            // An empty result from CompileSQL is treated as rejected input and reported with the
            // pipe message.
            if (oTools.CompileSQL(txtExtension.Text.ToString()).Equals(string.Empty))
            {
                txtExtension.Focus();
                throw new Exception("Pipe character is not allowed");
            }

            if (txtExtension.Text.ToString().Trim()[0].ToString().Equals(".") == false)
            {
                txtExtension.Focus();
                throw new Exception("Extension should start with '.' character");
            }

            // Compares the untrimmed text exactly, which works because TextChanged keeps the box
            // uppercased and trimmed.
            if (txtExtension.Text.ToString().Equals(".TXT") == true)
            {
                throw new Exception("File type linking failed. File type linking is not allowed for .TXT files.");               
            }

            

            // Constructed but not used by this method.
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
             
            // File-type checks run after the extension checks, so the first failing field gets
            // focus and its message.
            CommonValiations();
            string sQuery = string.Empty;
            string[] sSQLArray = new string[1];
            string[] sCommandType = new string[1];

            // Fills LinkTypeID by reference with the next ID from the counter row whose MASTER_ID
            // is 41; -1 means failure and sErrorMsg carries the reason.
            iErrorCode = oTools.GetNextID("NEXT_ID", "MASTER_MST", ref LinkTypeID, "MASTER_ID", "41", ref sErrorMsg);
            if (iErrorCode == -1)
                throw new Exception(sErrorMsg);

            sSQLArray[0] = "INSERT INTO DOC_LINK_TYPES (LINK_TYPE_ID, EXTENSION, FILE_TYPE, ALLOW_LINKING, ASSOCIATED_APPLICATION,IS_XREF_MANDATORY,FETCH_MODE,PROCESS_XREF_AUTOMATICALLY) " +
                    "VALUES (" + LinkTypeID.ToString() + ",  N'" + oTools.CompileSQL(txtExtension.Text.ToString().ToUpper()) + "',  N'" + oTools.CompileSQL(txtFileType.Text.ToString()) + 
                    "', " + (chkAllowLinking.Checked ? 1 : 0).ToString() + ", " + cboAssoicatedApplication.SelectedIndex.ToString() + "," + (chkXrefMandatory.Checked ? 1 : 0).ToString() + "," + cboFetchMode.SelectedIndex.ToString() + 
                    "," + (chkProcessAutomatically.Checked ? 1 : 0).ToString() + ")";

           

            // Any result below 1 is a failure; the local DataSet is changed only after the insert
            // succeeds.
            iErrorCode = oTools.ExecuteSQL(oTools.Native, sSQLArray, ref sCommandType, ref sErrorMsg);
            if (iErrorCode < 1)
                throw new Exception(sErrorMsg);

            // Builds the matching in-memory row so the caller's list shows the new type without a
            // reload; its column values mirror the insert.
            DataRow oNewRow = oDsLinkFileTypes.Tables[0].NewRow();
            oNewRow["LINK_TYPE_ID"] = LinkTypeID;
            oNewRow["EXTENSION"] = txtExtension.Text.ToString().Trim().ToUpper();
            oNewRow["FILE_TYPE"] = txtFileType.Text.ToString().Trim();
            oNewRow["ALLOW_LINKING"] = chkAllowLinking.Checked ? 1 : 0;
            oNewRow["ASSOCIATED_APPLICATION"] = cboAssoicatedApplication.SelectedIndex;
            oNewRow["FETCH_MODE"] = cboFetchMode.SelectedIndex;
            oNewRow["PROCESS_XREF_AUTOMATICALLY"] = chkProcessAutomatically.Checked ? 1 : 0;

            int iAssociatedApplication = 0;
            int iFetch_Mode = 0;
            // Round-trips SelectedIndex through text, so the value equals the index; -1 with no
            // selection matches no branch and leaves DESCR unset.
            int.TryParse(cboAssoicatedApplication.SelectedIndex.ToString(), out iAssociatedApplication);
            int.TryParse(cboFetchMode.SelectedIndex.ToString(), out iFetch_Mode);


            // Maps indexes 0 to 5 to the display label of the same application entry; for example
            // index 2 gets the third label.
            if (iAssociatedApplication == 0)
            {
                oNewRow["DESCR"] = "Autocad";
            }
            else if (iAssociatedApplication == 1)
            {
                oNewRow["DESCR"] = "Microstation";
            }
            else if (iAssociatedApplication == 2)
            {
                oNewRow["DESCR"] = "Solid Edge";
            }
            else if(iAssociatedApplication == 3)
            {
                oNewRow["DESCR"] = "Solid Works";
            }
            else if (iAssociatedApplication == 4)
            {
                oNewRow["DESCR"] = "Pro E";
            }
            else if (iAssociatedApplication == 5)
            {
                oNewRow["DESCR"] = "Others";
            }
            
           
            oNewRow["IS_XREF_MANDATORY"] = chkXrefMandatory.Checked ? 1 : 0;

            // Fetch-mode display text: index 0 is "Automatic" and index 1 is "Express".
            if (iFetch_Mode == 1)
            {
                oNewRow["MODE"] = "Express";
            }
            else if (iFetch_Mode == 0)
            {
                oNewRow["MODE"] = "Automatic";
            }

            oDsLinkFileTypes.Tables[0].Rows.Add(oNewRow);
            // Accepting changes leaves the new row Unchanged, so the DataSet will not try to
            // insert it again.
            oDsLinkFileTypes.AcceptChanges();
        }

        private void UpdateLinkType()
        {
            try
            {
                CommonValiations();
                string sErrorMsg = string.Empty;

                

                string sQuery = string.Empty;
                string[] sSQLArray = new string[1];
                string[] sCommandType = new string[1];
                

                // In project mode with a real order, only the three flags are written to the
                // per-order table; the statement updates an existing order row or inserts one, so
                // repeat saves never duplicate it.
                if (CalledFromProject && OrderId > 0)
                {
                    sSQLArray[0] = " IF EXISTS(SELECT 1 FROM ORDER_DOC_LINK_TYPES "+
	                               " WHERE LINK_TYPE_ID ="+ LinkTypeID.ToString() +
                                   " AND ORDER_ID =" + OrderId.ToString() +
	                               "  ) "+
                                   "BEGIN "+
	                               "UPDATE ORDER_DOC_LINK_TYPES"+
	                               " SET ALLOW_LINKING = " + (chkAllowLinking.Checked ? 1 : 0).ToString() + 
                                   ", IS_XREF_MANDATORY = " + (chkXrefMandatory.Checked ? 1 : 0).ToString() +
                                   ", PROCESS_XREF_AUTOMATICALLY = " + (chkProcessAutomatically.Checked?1:0).ToString()+
                                   " WHERE LINK_TYPE_ID = " + LinkTypeID.ToString() + 
                                    "AND ORDER_ID = " + OrderId.ToString() +
	                                " END "+
                                    " ELSE "+
	                                " BEGIN " +
		                            " INSERT INTO ORDER_DOC_LINK_TYPES(ORDER_ID,LINK_TYPE_ID,ALLOW_LINKING,IS_XREF_MANDATORY,PROCESS_XREF_AUTOMATICALLY) "+
		                            " VALUES (" +  OrderId.ToString() + ", " +LinkTypeID.ToString() +
                                    ","+   (chkAllowLinking.Checked ? 1 : 0).ToString()+ ", "+
                                      (chkXrefMandatory.Checked ? 1 : 0).ToString() + ", " + (chkProcessAutomatically.Checked ? 1 : 0).ToString()+") " + "END " ;
                }
                else
                {
                    DocumentTools oDocumentManager = new DocumentTools(ref oTools);
                    // When files already use this extension the user must confirm; choosing No,
                    // which is the default button, throws an empty-message exception that
                    // SaveChanges logs without a message box.
                    if (oDocumentManager.IsFilesExists(txtExtension.Text.ToString().Trim()))
                        if (MessageBox.Show(MsgManager.GetMessage("M_3922"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            throw new Exception(string.Empty);

                

                // The global update writes every editable column except EXTENSION, which is
                // read-only in Properties mode.
                sSQLArray[0] = "UPDATE DOC_LINK_TYPES" +
                                " SET FILE_TYPE =  N'" + oTools.CompileSQL(txtFileType.Text.ToString()) + "', ALLOW_LINKING = " + (chkAllowLinking.Checked ? 1 : 0).ToString() +
                                ", IS_XREF_MANDATORY = " + (chkXrefMandatory.Checked ? 1 : 0).ToString() +
                                ", ASSOCIATED_APPLICATION = " + cboAssoicatedApplication.SelectedIndex.ToString() +
                                ", FETCH_MODE = " + cboFetchMode.SelectedIndex.ToString() +
                                ", PROCESS_XREF_AUTOMATICALLY = " + (chkProcessAutomatically.Checked?1:0).ToString()+
                                " WHERE LINK_TYPE_ID = " + LinkTypeID.ToString();
                }

                // Runs whichever statement was built above; a result below 1 aborts before the
                // local row is touched.
                if (oTools.ExecuteSQL(oTools.Native, sSQLArray, ref sCommandType, ref sErrorMsg) < 1)
                    throw new Exception(sErrorMsg);

                // Edits the caller's existing row in place, including file type, application and
                // fetch mode, even on the per-order path where the database got only the flags.
                DataRow oRow = oDsLinkFileTypes.Tables[0].Select("LINK_TYPE_ID = " + LinkTypeID.ToString())[0];
                oRow["LINK_TYPE_ID"] = LinkTypeID;
                oRow["EXTENSION"] = txtExtension.Text.ToString().Trim().ToUpper();
                oRow["FILE_TYPE"] = txtFileType.Text.ToString().Trim();
                oRow["ALLOW_LINKING"] = chkAllowLinking.Checked ? 1 : 0;
                oRow["ASSOCIATED_APPLICATION"] = cboAssoicatedApplication.SelectedIndex;
                oRow["FETCH_MODE"] = cboFetchMode.SelectedIndex;
                oRow["PROCESS_XREF_AUTOMATICALLY"] = chkProcessAutomatically.Checked ? 1 : 0;

                int iAssociatedApplication = 0;
                int iFetch_Mode = 0;
                // Same index-to-label mapping as AddLinkType, so both paths keep DESCR and MODE
                // consistent with the combos.
                int.TryParse(cboAssoicatedApplication.SelectedIndex.ToString(), out iAssociatedApplication);
                int.TryParse(cboFetchMode.SelectedIndex.ToString(), out iFetch_Mode);


                if (iAssociatedApplication == 0)
                {
                    oRow["DESCR"] = "Autocad";
                }
                else if (iAssociatedApplication == 1)
                {
                    oRow["DESCR"] = "Microstation";
                }
                else if (iAssociatedApplication == 2)
                {
                    oRow["DESCR"] = "Solid Edge";
                }
                else if (iAssociatedApplication == 3)
                {
                    oRow["DESCR"] = "Solid Works";
                }
                else if (iAssociatedApplication == 4)
                {
                    oRow["DESCR"] = "Pro E";
                }
                else if (iAssociatedApplication == 5)
                {
                    oRow["DESCR"] = "Others";
                }
               
                oRow["IS_XREF_MANDATORY"] = chkXrefMandatory.Checked ? 1 : 0;

                if (iFetch_Mode == 1)
                {
                    oRow["MODE"] = "Express";
                }
                else if (iFetch_Mode == 0)
                {
                    oRow["MODE"] = "Automatic";
                }
                // Commits the edits so the row no longer counts as Modified.
                oDsLinkFileTypes.AcceptChanges();
            }

            catch (Exception ex)
            {
                // Logged here and rethrown, so SaveChanges shows the message and logs the same
                // exception again.
                oTools.ErrorLog(ex.ToString(), ex.Message, "UpdateLinkType", this.Name, "Document");
                throw;
            }
        }

        /// <summary>
        /// Shared by add and update: the file type must be non-blank and must pass CompileSQL; each
        /// failure focuses the text box and throws for SaveChanges to report.
        /// </summary>
        private void CommonValiations()
        {
            if (txtFileType.Text.ToString().Trim().Equals(string.Empty))
            {
                txtFileType.Focus();
                throw new Exception("Please give a file type description");
            }

            if (oTools.CompileSQL(txtFileType.Text.ToString()).Equals(string.Empty))
            {
                txtFileType.Focus();
                throw new Exception("Pipe character is not allowed");
            }

          

        }

        #endregion
    }
}
