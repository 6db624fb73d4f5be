/*
 * Shows a modal print request for one document, identified by iDocID, and returns the chosen
 * purpose, copy count, comments and linked parts through its properties. On load it reads the
 * purpose list, the copy limits, the document's own details, any open request for the same
 * revision, and the parts linked to the document; the parts fill a checkbox grid in a popup. Send
 * checks the inputs against the configured limits and the count of open requests, then copies the
 * results into fields and hides the form. Closing is turned into hiding, so the caller reads the
 * properties after the dialog returns and uses bCancelClick to tell Send from Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Shared;
using Nucleus_GateWay;
using static Shared.NucleusEnumerators.Document;
using static Shared.NucleusEnumerators;
using static Shared.NucleusEnumerators.Project;
using WMsg;

namespace Document
{
    public partial class frmPrintRequest : System.Windows.Forms.Form
    {
        #region Members

        private DataSet oDs = new DataSet();
        /// <summary>
        /// Shared tools object passed in by the constructor; every query, message lookup,
        /// localisation call and error log goes through it.
        /// </summary>
        private Tools oTools;
        /// <summary>
        /// Read by the caller after the dialog ends: false only when the form was hidden after a
        /// successful Send.
        /// </summary>
        public bool bCancelClick = false;
        private bool bSendClick = false;
        /// <summary>
        /// Document key used by every query; it must be set before the form is shown, because the
        /// Load handler reads it.
        /// </summary>
        public int iDocID = 0;

        private int iPrintPurpose = 0;
        private int iNoOfCopies = 0;
        private int iDefaultCopies = 0;
        /// <summary>
        /// Copy and open-request limits from SYS_CONFIG. If that read fails they stay 0, and Send
        /// then refuses every request, since the copy control never goes below 1 and any open count
        /// is at least 0.
        /// </summary>
        private int iMaxcopies = 0;
        private int iMaxOpenRequest = 0;
        private string sPrintComments = "";
        /// <summary>
        /// Part rows bound to the grid; the grid's checkboxes write their SELECTION values straight
        /// into this table.
        /// </summary>
        private DataSet oDsPartNumbers = null;
        private DataTable dtPartDetails = null;
        /// <summary>
        /// Stays -1 unless an existing open or in-progress request is found for this document
        /// revision, in which case it holds that request's REQUEST_ID.
        /// </summary>
        private int iRequestID = -1;

        #endregion Members

        #region Properties

        public int PrintPurpose
        {
            set { iPrintPurpose = value; }
            get { return iPrintPurpose; }
        }

        public int NoOfCopies
        {
            set { iNoOfCopies = value; }
            get { return iNoOfCopies; }
        }

        public string PrintCOmments
        {
            set { sPrintComments = value; }
            get { return sPrintComments; }
        }

        /// <summary>
        /// Stays null unless Send found at least one part row; when set, it holds every part row
        /// with columns renamed for object linking, and SELECTION marks which rows were chosen.
        /// </summary>
        public DataTable ObjectDetails
        {
            set { dtPartDetails = value; }
            get { return dtPartDetails; }
        }

        public int RequestID
        {
            set { iRequestID = value; }
            get { return iRequestID; }
        }

        #endregion Properties

        #region Functions

        /// <summary>
        /// Reads the single SYS_CONFIG row for the default copies, the maximum copies, the maximum
        /// open requests and the default purpose description. Returns 1 when the values were
        /// applied; on a query failure or an exception it returns a non-success code after showing
        /// a warning. The purpose combo must already be filled, because the default purpose is
        /// chosen by matching its display text.
        /// </summary>
        private int FillDefaultCopies()
        {
            int retVal = -1;
            string Msg = "";
            string[] cmdStr = new string[1];

            DataSet dsTemp = new DataSet();
            dsTemp = null;

            try
            {
                cmdStr[0] = "*,SELECT SYS_CONFIG.PR_DEFAULT_COPIES,SYS_CONFIG.PR_MAX_COPIES,SYS_CONFIG.PR_MAX_OPEN_REQ, SYS_CONFIG.PR_DEFAULT_PURPOSE,PRINT_PURPOSE_MSTR.PURPOSE_DESC FROM SYS_CONFIG LEFT OUTER JOIN PRINT_PURPOSE_MSTR ON SYS_CONFIG.PR_DEFAULT_PURPOSE = PRINT_PURPOSE_MSTR.PURPOSE_ID";
                retVal = oTools.GetData(oTools.Native, cmdStr, ref dsTemp, ref Msg);

                if (retVal != (int)Constants.RETURN_SUCCESS)
                {
                    MessageBox.Show(Msg,oTools.ApplicationName ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return retVal;
                }

                // When no table comes back, the warning is shown but retVal still holds the
                // success code from GetData, so callers can't tell this case from success by the
                // return value alone.
                if (dsTemp == null || dsTemp.Tables.Count.Equals(0))
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1473"), 702060, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return retVal;
                }

                if (dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                {
                    // The control accepts only 1 to 10, so a configured default outside that range
                    // throws here; the catch below then returns -1 and the limits after this line
                    // stay unread.
                    nudNoOfCopies.Value = System.Convert.ToInt32(dsTemp.Tables[0].Rows[0]["PR_DEFAULT_COPIES"]);
                    iDefaultCopies = System.Convert.ToInt32(nudNoOfCopies.Value);
                    iMaxcopies = System.Convert.ToInt32(dsTemp.Tables[0].Rows[0]["PR_MAX_COPIES"]);
                    iMaxOpenRequest = System.Convert.ToInt32(dsTemp.Tables[0].Rows[0]["PR_MAX_OPEN_REQ"]);

                    // A null description converts to an empty string, so in that case the combo is
                    // left with no selection and Send will ask for a purpose.
                    if (dsTemp.Tables[0].Rows[0]["PURPOSE_DESC"].ToString().Equals(DBNull.Value) || dsTemp.Tables[0].Rows[0]["PURPOSE_DESC"].ToString().Equals(""))
                    {
                        cboPrintPurpose.SelectedIndex = -1;
                    }
                    else
                    {
                        // Setting Text selects the list item whose display text matches, so a
                        // description that is not in the purpose list leaves nothing selected.
                        cboPrintPurpose.Text = dsTemp.Tables[0].Rows[0]["PURPOSE_DESC"].ToString();
                    }
                }
                else
                {
                    return retVal;
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                retVal = -1;
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document"); }
                catch { }
                return retVal;
            }

            retVal = 1;
            return retVal;
        }

        /// <summary>
        /// Counts PRINT_MANAGER rows with PRINT_STATUS 0 across all documents, not just this one.
        /// On success the count itself is returned, so Send treats any negative value as failure
        /// and anything else as the count.
        /// </summary>
        private int FindNoofOpenReq()
        {
            int retVal = -1;
            string Msg = "";
            string[] cmdStr = new string[1];
            DataSet dsTemp = new DataSet();

            try
            {
                cmdStr[0] = "*,SELECT COUNT(*)AS ICOUNT FROM PRINT_MANAGER WHERE PRINT_STATUS = 0";
                retVal = oTools.GetData(oTools.Native, cmdStr, ref dsTemp, ref Msg);

                if (retVal == (int)Constants.RETURN_SUCCESS)
                {
                    retVal = Convert.ToInt32(dsTemp.Tables[0].Rows[0][0]);
                    return retVal;
                }
                
                else if (retVal < 0)
                {
                    MessageBox.Show(Msg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return retVal;                    
                }

                if (dsTemp.Tables[0].Rows[0][0] == System.DBNull.Value)
                {
                    retVal = 0;
                }
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document"); }
                catch { }
            }

            return retVal;
        }

        /// <summary>
        /// Binds the purpose combo to PRINT_PURPOSE_MSTR, showing PURPOSE_DESC and giving
        /// PURPOSE_ID as the value. Returns 1 on success; the later default and existing-request
        /// selections rely on this binding being in place.
        /// </summary>
        private int FillPrintPurposeCombo()
        {
            int retVal = -1;
            string Msg = "";
            string[] cmdStr = new string[1];
            DataSet dsTemp = new DataSet();

            try
            {
                cmdStr[0] = "*, SELECT PURPOSE_ID,PURPOSE_DESC FROM PRINT_PURPOSE_MSTR";
                retVal = oTools.GetData(oTools.Native, cmdStr, ref dsTemp, ref Msg);

                if (retVal != (int)Constants.RETURN_SUCCESS)
                {
                    MessageBox.Show(Msg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return retVal;
                }
                if (dsTemp == null || dsTemp.Tables.Count.Equals(0))
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1479"), 702061, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return retVal;
                }

                cboPrintPurpose.DataSource = dsTemp.Tables[0];
                cboPrintPurpose.ValueMember = "PURPOSE_ID";
                cboPrintPurpose.DisplayMember = "PURPOSE_DESC";
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                retVal = -1;
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document"); }
                catch { }
                return retVal;
            }

            retVal = 1;
            return retVal;
        }

        /// <summary>
        /// Fills the read-only document fields from the first row of the document details, then
        /// looks for a request on the same document and internal revision whose print_status is 0
        /// or 1. If one exists, its comment, purpose and copy count are shown and those inputs are
        /// locked, and its REQUEST_ID is kept so the part query narrows to that request. Errors
        /// here are only logged, with no message shown.
        /// </summary>
        private void PopulateDocumentDetails()
        {
            int retVal = -1;
            string Msg = "";
            string[] cmdStr = new string[1];
            DataSet dsTemp = new DataSet();

            cDocument oDocument = new cDocument(ref oTools);
            DataSet oResDs = new DataSet();

            DataTable dtTemp = new DataTable();

           List<DocumentProperties> Columns = new List<DocumentProperties>();
           string sArguments = string.Empty;

            try
            {
                Columns.Add(DocumentProperties.DocNumber); //DOC_NO

                if (oDocument.GetDocumentDetails(iDocID, -1, Columns, ref oResDs, ref sArguments) != ReturnCode_Nucleus.SUCCESS)
                {
                    throw new Exception(sArguments);
                }

                // The result table is copied into a separate DataSet before its first row is read
                // for the display fields and the internal revision.
                dtTemp = oResDs.Tables[0].Copy();
                dsTemp.Tables.Add(dtTemp);
                dsTemp.AcceptChanges();

                txtDocNo.Text = dsTemp.Tables[0].Rows[0]["DOC_NO"].ToString();
                txtDocDesc.Text = dsTemp.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
                txtRevNo.Text = dsTemp.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();
                txtSheetNo.Text = dsTemp.Tables[0].Rows[0]["SHEET_NO"].ToString();
                txtFileName.Text = dsTemp.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                txtDocCategory.Text = dsTemp.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();

                DataSet dsRequest = new DataSet();

                cmdStr[0] = "*,SELECT * FROM PRINT_MANAGER WHERE IDOC_ID=" + iDocID + " and REV_NO=" + int.Parse(dsTemp.Tables[0].Rows[0]["INT_REV_NO"].ToString()) + " and ( print_status=0 or print_status=1)";
                retVal = oTools.GetData(oTools.Native, cmdStr, ref dsRequest, ref Msg);
                if (retVal != (int)Constants.RETURN_SUCCESS)
                {
                    throw new Exception(oTools.GetMessage("Failed to Print request details", 702062, true));
                }

                if (dsRequest != null && dsRequest.Tables[0].Rows.Count > 0 && dsRequest.Tables[0].Rows.Count > 0)
                {
                    txtComments.Text = dsRequest.Tables[0].Rows[0]["PRINT_COMMENT"].ToString();
                    // Selecting by value needs the purpose combo to be bound already; a
                    // PURPOSE_CODE missing from the list leaves no selection.
                    cboPrintPurpose.SelectedValue = int.Parse(dsRequest.Tables[0].Rows[0]["PURPOSE_CODE"].ToString());
                    nudNoOfCopies.Value = int.Parse(dsRequest.Tables[0].Rows[0]["COPIES"].ToString());
                    txtComments.Enabled = false;
                    cboPrintPurpose.Enabled = false;
                    nudNoOfCopies.Enabled = false;
                    // TryParse writes 0 into iRequestID when REQUEST_ID is not numeric, and 0 does
                    // not narrow the part query, which only filters when the value is greater than
                    // 0.
                    int.TryParse(dsRequest.Tables[0].Rows[0]["REQUEST_ID"].ToString(), out iRequestID);
                }
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "PopulateDocumentDetails", this.Name, "Document");
            }
        }

        /// <summary>
        /// Loads the parts linked to this document with LINK_TYPE 0, each with its internal and
        /// external revision. SELECTION is 1 when a PRINT_DOC_OBJECT_LINK row exists for that part
        /// and revision, otherwise 0, and that column drives both the grid checkboxes and the popup
        /// text.
        /// </summary>
        private void PopulatecboPartNumber()
        {
            int retVal = -1;
            string Msg = "";
            string[] CmdStr = new string[1];
            oDsPartNumbers = new DataSet();

            try
            {
                CmdStr[0] = "*, SELECT distinct PM.PART_NO, PM.PART_ID,PM.INT_REV_NO,RSDM.EXTERNAL_REV_NO , (case when PDOL.REQUEST_ID is null then 0 else 1 end) as SELECTION " +
                                                " from PRINT_MANAGER PRM " +
                                                " right join  PART_DOCUMENTS PD on pd.IDOC_ID=prm.IDOC_ID" +
                                                " right join PART_MASTER PM on pm.PART_ID= pd.PART_ID " +                                               
                                                " INNER JOIN REV_SERIES_HDR_MST RSHM ON RSHM.REV_SERIES_ID = PM.REV_SERIES_ID  " +
                                                " INNER JOIN REV_SERIES_DTL_MSTR RSDM ON RSDM.REV_SERIES_ID = RSHM.REV_SERIES_ID AND RSDM.INTERNAL_REV_NO = PM.INT_REV_NO " +
                                                " LEFT JOIN PRINT_DOC_OBJECT_LINK PDOL on " +
                                                " PDOL.OBJECT_ID = PM.PART_ID AND PDOL.OBJECT_REV_NO =PM.INT_REV_NO"+
                                                " WHERE PD.LINK_TYPE = 0 AND PD.IDOC_ID = "+ iDocID + "";
                // An existing request found by PopulateDocumentDetails narrows the rows to that
                // request's PRINT_MANAGER entries, so this method has to run after that one.
                if (iRequestID > 0)
                {
                    CmdStr[0] += " AND PRM.REQUEST_ID=" + iRequestID;
                }
                retVal = oTools.GetData(oTools.Native, CmdStr, ref oDsPartNumbers, ref Msg);
                if (retVal != (int)Constants.RETURN_SUCCESS)
                {
                    throw new Exception(oTools.GetMessage("Failed to read part details", 702062, true));
                }

                if (oDsPartNumbers != null && oDsPartNumbers.Tables.Count != 0)
                {
                    // Binding to DefaultView means checkbox edits change the rows of
                    // oDsPartNumbers itself, which the popup handlers and Send then read.
                    grdPartNumber.DataSource = oDsPartNumbers.Tables[0].DefaultView;
                    
                }                   
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "PopulatecboPartNumber", this.Name, " Document"); }
                catch { }
            }
        }
        #endregion Functions

        #region Constructors

        /// <summary>
        /// Keeps the caller's Tools instance; the form does no data access until Load.
        /// </summary>
        public frmPrintRequest(ref Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Shows a status message and wait cursor, localises the form, then loads data in a fixed
        /// order. The purpose list comes first because later steps select from it, and document
        /// details come before parts because they set iRequestID. The return codes of these steps
        /// are ignored, and any exception is swallowed so the form still opens.
        /// </summary>
        private void frmPrintRequest_Load(object sender, EventArgs e)
        {
           
            oTools.Msg("Initialising...");
            Cursor.Current = Cursors.WaitCursor;
            WidowsXP.XPVisualize(this);

            oTools.Localize(this, Shared.Enumerators.FormID.NewPrintRequest);

            try
            {
                FillPrintPurposeCombo();
                FillDefaultCopies();
                PopulateDocumentDetails();
                PopulatecboPartNumber();

                CWEIManager cweiMgr = null;
                object iPlugin = null;
                cweiMgr = new CWEIManager(ref oTools);
                iPlugin = this;
                string sCustomization = string.Empty;
                // Hands the module name, the form name and the form itself to
                // CWEIManager.Initialise; the result is not acted on.
                if (cweiMgr.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref iPlugin, ref sCustomization) != 1)
                {
                }
            }
            catch
            { }

            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Checks the inputs in order: a purpose is chosen, at least one copy, non-blank comments,
        /// copies no more than iMaxcopies, and fewer open requests than iMaxOpenRequest. For
        /// example, with a maximum of 5 and 5 open requests it refuses. Each failure shows a
        /// message and returns with the form still open; on success the values move into the
        /// property fields and the form hides.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {           
            int retVal = 0;
            try
            {
                if (cboPrintPurpose.SelectedIndex < 0)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_2876"), 702063, true),oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (nudNoOfCopies.Value <= 0)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_2234"), 702064, true),oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (txtComments.Text.ToString().Trim().Equals(""))
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_2953"), 702065, true),oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The configured maximum can be lower than the control's own limit of 10, so this
                // check is made separately from the control's range.
                if (nudNoOfCopies.Value > iMaxcopies)
                {
                    string sMsg = "Maximum number of copies allowed is " + iMaxcopies;
                    MessageBox.Show(oTools.GetMessage(sMsg, 702066, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);                    
                    return;
                }

                retVal = FindNoofOpenReq();
                if (retVal < 0)
                {
                    // A negative value means the count query failed; FindNoofOpenReq has already
                    // shown a warning.
                    return;
                }

                if (retVal >= iMaxOpenRequest)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3862"), 702067, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);                    
                    return;
                }

                iPrintPurpose = Convert.ToInt32(cboPrintPurpose.SelectedValue);
                iNoOfCopies = Convert.ToInt32(nudNoOfCopies.Value);
                sPrintComments = txtComments.Text.ToString().Trim();

                if (oDsPartNumbers != null && oDsPartNumbers.Tables.Count > 0 && oDsPartNumbers.Tables[0].Rows.Count > 0)
                {
                    DataTable oDTTemp = new DataTable();

                    // Renames columns in place on the table bound to the grid, so the caller
                    // receives the columns as OBJECT_ID and OBJECT_REV_NO, together with PART_NO,
                    // EXTERNAL_REV_NO and SELECTION.
                    oDsPartNumbers.Tables[0].Columns["PART_ID"].ColumnName = "OBJECT_ID";
                    oDsPartNumbers.Tables[0].Columns["INT_REV_NO"].ColumnName = "OBJECT_REV_NO";

                    DataColumn column = new DataColumn("OBJECT_TYPE", System.Type.GetType("System.Int32"));
                    // Every existing row takes this default of 2 for OBJECT_TYPE when the column
                    // is added.
                    column.DefaultValue = 2;

                    oDsPartNumbers.Tables[0].Columns.Add(column);
                    oDsPartNumbers.Tables[0].AcceptChanges();
                    dtPartDetails = oDsPartNumbers.Tables[0];
                }               

                // Set before hiding, so the FormClosing handler reports Send and not Cancel if the
                // form is later closed.
                bSendClick = true;
                this.Hide();
            }

            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message,oTools.ApplicationName, MessageBoxButtons.OK,MessageBoxIcon.Warning);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document"); }
                catch { }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            bCancelClick = true;
            this.Hide();
        }

        /// <summary>
        /// Closing is always cancelled and turned into a hide, so the instance and its property
        /// values stay available to the caller. bCancelClick becomes false only when Send had
        /// already succeeded.
        /// </summary>
        private void frmPrintRequest_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bSendClick)
            {
                bCancelClick = false;
            }
            else
            {
                bCancelClick = true;
            }
            e.Cancel = true;
            this.Hide();
        }

        /// <summary>
        /// Moves the value by one and back, so it ends where it began; with the range 1 to 10, the
        /// branch is chosen so the step in between stays in range. For example, 10 goes to 9 and
        /// back to 10, while 1 goes to 2 and back to 1. If a set fails, the catch resets the value
        /// to 1.
        /// </summary>
        private void nudNoOfCopies_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if(nudNoOfCopies.Value > (nudNoOfCopies.Maximum - 1))
                {
                    nudNoOfCopies.Value = nudNoOfCopies.Value - 1;
                    nudNoOfCopies.Value = nudNoOfCopies.Value + 1;
                }
                else
                {
                    if (nudNoOfCopies.Value > nudNoOfCopies.Minimum + 1)
                     {                        
                        nudNoOfCopies.Value = nudNoOfCopies.Value + 1;
                        nudNoOfCopies.Value = nudNoOfCopies.Value - 1;
                     }
                    else
                    {                        
                        nudNoOfCopies.Value = nudNoOfCopies.Value + 1;
                        nudNoOfCopies.Value = nudNoOfCopies.Value - 1;
                    }
                }
            }
            catch
            {
            nudNoOfCopies.Value = 1;
        }
        }

        /// <summary>
        /// Builds the popup's display text and tooltip from the rows whose SELECTION is 1, written
        /// as "PART_NO (EXTERNAL_REV_NO)" and joined with ", ". For example, two chosen parts give
        /// "P1 (A), P2 (B)", and no chosen parts give an empty string.
        /// </summary>
        private void popupCEditPartNo_QueryDisplayText(object sender, DevExpress.XtraEditors.Controls.QueryDisplayTextEventArgs e)
        {
            try
            {
                if (oDsPartNumbers != null && oDsPartNumbers.Tables.Count > 0)
                {
                    string sTemp = string.Empty;
                    DataRow[] oRow = null;
                    
                    oRow = oDsPartNumbers.Tables[0].Select("SELECTION=1");
                    for (int i = 0; i < oRow.Length; i++)
                    {
                        if (sTemp == string.Empty)
                        {
                            sTemp = oRow[i]["PART_NO"].ToString() + " (" + oRow[i]["EXTERNAL_REV_NO"].ToString() + ")";
                        }
                        else
                        {
                            sTemp = sTemp + ", " + oRow[i]["PART_NO"].ToString() + " (" + oRow[i]["EXTERNAL_REV_NO"].ToString() + ")";
                        }
                       
                    }
                    e.DisplayText = sTemp;
                    popupCEditPartNo.ToolTip = sTemp;
                }

            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);               
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "popupCEditPartNo_QueryDisplayText", this.Name, " Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Rebuilds the same part list text when the popup closes and writes it into the editor
        /// text and tooltip. AcceptChanges first commits the checkbox edits made in the grid.
        /// </summary>
        private void popupCEditPartNo_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
        {
            try
            {
                if (oDsPartNumbers != null && oDsPartNumbers.Tables.Count > 0)
                {
                    string sTemp = string.Empty;
                    DataRow[] oRow = null;
                    oDsPartNumbers.AcceptChanges();
                    oRow = oDsPartNumbers.Tables[0].Select("SELECTION=1");
                    for (int i = 0; i < oRow.Length; i++)
                    {
                        if (sTemp == string.Empty)
                        {
                            sTemp = oRow[i]["PART_NO"].ToString() + " (" + oRow[i]["EXTERNAL_REV_NO"].ToString() + ")";
                        }
                        else
                        {
                            sTemp = sTemp + ", " + oRow[i]["PART_NO"].ToString() + " (" + oRow[i]["EXTERNAL_REV_NO"].ToString() + ")";
                        }
                        
                    }
                    popupCEditPartNo.Text = sTemp;
                    popupCEditPartNo.ToolTip = sTemp;
                }
            }
            catch
            { }
        }

        private void popupCEditPartNo_EditValueChanged(object sender, EventArgs e)
        {

        }

        private void popupCEditPartNo_Leave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// PostEditor pushes the checkbox value into its row as soon as it changes, so a Select on
        /// SELECTION=1 sees it before the popup closes. The check editor stores 1 and 0, matching
        /// that filter.
        /// </summary>
        private void repositoryItemCheckEdit2_EditValueChanged(object sender, EventArgs e)
        {
            grdvewPartNo.PostEditor();
            grdPartNumber.Refresh();
        }

        #endregion Events

        /// <summary>
        /// Replaces oDsPartNumbers with a new DataSet and runs GetData with CmdStr as it is created
        /// here; a failure is shown and logged.
        /// </summary>
        private void DisableUnwantedControlls()
        {
            int retVal = -1;
            string Msg = "";
            string[] CmdStr = new string[1];
            oDsPartNumbers = new DataSet();

            try
            {
                retVal = oTools.GetData(oTools.Native, CmdStr, ref oDsPartNumbers, ref Msg);
                if (retVal != (int)Constants.RETURN_SUCCESS)
                {
                    throw new Exception(oTools.GetMessage("Failed to read part details", 702062, true));
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "DisableUnwantedControlls", this.Name, " Document"); }
                catch { }
            }
        }

    }
}
