/*
 * Edits the e-mail notification settings for one correspondence mail: whether a notice goes out on
 * the reply date, how many days before it or after it, the subject and message text, and the
 * recipients. On load, DisplayDetails fills the controls from CORR_NOTIFICATION and the recipients
 * from CORR_NOTIFICATION_USERS, but only when a mail id other than -1 was given.
 * btnCustMailUsers_Click lets the user pick recipients through CommomSearch. Both write the
 * recipient list into oDsUsers, and btnOK_Click reads that list through its default view to build
 * the INPUT_MAIN and INPUT_RESOURCES tables that it passes to
 * cDocument.CreateNotificationForCorrespondence.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Shared;
using Search;
using Nucleus_GateWay;
using Utilities;
using WMsg;

namespace Document
{
    public partial class frmCorrNotification : Form
    {
        #region Global variants

        /// <summary>
        /// Shared tool instance received by reference from the caller; it is used for every query,
        /// every error log entry and the application name shown in message boxes.
        /// </summary>
        Tools oTools;
        /// <summary>
        /// Recipient list shared by DisplayDetails, btnCustMailUsers_Click and btnOK_Click;
        /// btnOK_Click reads Tables[0] through its DefaultView, so any row filter set on it decides
        /// which users are sent.
        /// </summary>
        private DataSet oDsUsers = new DataSet();
        /// <summary>
        /// Used as CORR_ID in both DisplayDetails queries; the value -1 means there are no stored
        /// settings to load.
        /// </summary>
        private int iMailId = -1;
        /// <summary>
        /// Sent as IDOC_ID in the INPUT_MAIN row when the notification is saved.
        /// </summary>
        private int iDocID = -1;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor to initialize variables
        /// </summary>
        /// <param name="roTools">Shared.Tools instance</param>
        /// <param name="iMail_Id">iMail_Id</param>
        /// <param name="iDoc_Id">Document Id</param>
        /// 
        public frmCorrNotification(ref Tools roTools,int iMail_Id, int iDoc_Id)
        {
            // The ids are stored before InitializeComponent; they are read later, in the Load
            // event, not while the controls are being built.
            oTools = roTools;
            iMailId = iMail_Id;
            iDocID = iDoc_Id;
            InitializeComponent();
        }
        #endregion

        #region Methods
        #region Events
        /// <summary>
        /// To Display configured users to send correspondence mail
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCustMailUsers_Click(object sender, EventArgs e)
        {
            int iRetValue = -1;
            string strMessage = string.Empty;
            try
            {
                // oDsUsers is passed by reference, so the selector can read the current recipients
                // and replace the whole set.
                CommomSearch oMails = new CommomSearch(ref oTools);
                iRetValue = oMails.Get_SelectUsers(ref oDsUsers, ref strMessage, false, null);
                // Any return other than 1 counts as failure: a non-empty message is shown, and the
                // tree keeps whatever it showed before.
                if (iRetValue != 1)
                {
                    if (strMessage != string.Empty && strMessage.Length > 0)
                        MessageBox.Show(strMessage, oTools.ApplicationName, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                }
                if (iRetValue == 1)
                {
                    if (oDsUsers != null && oDsUsers.Tables.Count > 0 && oDsUsers.Tables[0].Rows.Count > 0)
                    {
                        // Only rows whose ROW_STATUS is A, O or U stay visible; users loaded by
                        // DisplayDetails carry 'O', so they pass this filter.
                        oDsUsers.Tables[0].DefaultView.RowFilter = 
                            "ROW_STATUS='A' OR ROW_STATUS='O' OR ROW_STATUS='U'";

                        // ToTable copies only the rows that pass the filter into a new table, and
                        // the tree is bound to that copy; oDsUsers keeps the unfiltered rows under
                        // its filtered view.
                        DataTable oDT = new DataTable();
                        oDT = oDsUsers.Tables[0].DefaultView.ToTable();

                        //Fill Correspondence Mail 
                        xtlCustMailRes.DataSource = oDT.DefaultView;
                        xtlCustMailRes.KeyFieldName = "LOGIN_NAMe";
                    }
                    else
                        xtlCustMailRes.DataSource = null;
                }
                xtlCustMailRes.Refresh();
            }
            catch (Exception ex)
            {
                // Errors are shown to the user first and then logged; a failure while logging is
                // ignored so that it cannot hide the first error.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnCustMailUsers_Click", Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Load form event, display details if the notification has configured
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmCorrNotification_Load(object sender, EventArgs e)
        {
            try
            {
                // Both counters start disabled; this must come before DisplayDetails, because
                // ticking a stored box there raises CheckedChanged, which enables the matching
                // counter again.
                nudDaysWhenDelayed.Enabled = false;
                nudDaysBeforeReplyDate.Enabled = false;
                // -1 is the constructor's default for iMailId, so a form opened for a new
                // notification skips loading stored values.
                if (iMailId != -1)
                {
                    DisplayDetails();
                }
                CWEIManager oManager = null;
                object roInitialise = null;
                oManager = new CWEIManager(ref oTools);
                roInitialise = this;
                string strError = string.Empty;

                // Passes the module name and form name together with the form itself; the return
                // code and strError are not acted on, and any exception is swallowed.
                if (oManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref roInitialise, ref strError) != 1)
                {
                    
                }
            }
            catch { }
        }

        /// <summary>
        /// To display the stored notifications values if the notification is already configured for the selected correspondence
        /// </summary>
        private void DisplayDetails()
        {
            string[] strarrQuery = new string[1];
            int iRetValue = -1;
            string strMessage = string.Empty;
            DataSet oDSet = new DataSet();
            try
            {
                // Only the first row returned for this CORR_ID is read below.
                strarrQuery[0] = "*,SELECT * FROM CORR_NOTIFICATION WHERE CORR_ID =" + iMailId;
                iRetValue = oTools.GetData(oTools.Native, strarrQuery, ref oDSet, ref strMessage);
                // Any code other than -1 is taken as usable; the row checks below still guard
                // against an empty result.
                if (iRetValue != -1)
                {
                    if (oDSet != null && oDSet.Tables.Count > 0 && oDSet.Tables[0].Rows.Count > 0)
                    {
                        // A DBNull column gives an empty string through ToString, so the empty
                        // check skips null values before Convert.ToInt32 runs.
                        if (oDSet.Tables[0].Rows[0]["ON_REPLY_DATE"].ToString() != string.Empty &&
                            Convert.ToInt32(oDSet.Tables[0].Rows[0]["ON_REPLY_DATE"].ToString()) == 1)
                        {
                            chkOnReplyDate.Checked = true;
                        }
                        if (oDSet.Tables[0].Rows[0]["DAYS_AFTER_REPLY_DATE"].ToString() != string.Empty &&
                            Convert.ToInt32(oDSet.Tables[0].Rows[0]["DAYS_AFTER_REPLY_DATE"].ToString()) > 0)
                        {
                            // The stored value must lie within the counter's range of 1 to 1000;
                            // otherwise setting Value throws, the catch below logs the error, and
                            // the subject, message and users are not loaded. The value is set
                            // before the box is ticked, and the handler only enables the counter,
                            // so the stored number stays, for example 5.
                            nudDaysWhenDelayed.Value = 
                                Convert.ToInt32(oDSet.Tables[0].Rows[0]["DAYS_AFTER_REPLY_DATE"].ToString());
                            chkWhenDelayed.Checked = true;
                        }
                        if (oDSet.Tables[0].Rows[0]["DAYS_BEFORE_REPLY_DATE"].ToString() != string.Empty &&
                            Convert.ToInt32(oDSet.Tables[0].Rows[0]["DAYS_BEFORE_REPLY_DATE"].ToString()) > 0)
                        {
                            nudDaysBeforeReplyDate.Value = 
                                Convert.ToInt32(oDSet.Tables[0].Rows[0]["DAYS_BEFORE_REPLY_DATE"].ToString());
                            chkBeforeReplyDate.Checked = true;
                        }
                        // MESSGE is the column name read here, while btnOK_Click writes MESSAGE
                        // into the input schema.
                        txtSubject.Text = oDSet.Tables[0].Rows[0]["SUBJECT"].ToString();
                        txtMessage.Text = oDSet.Tables[0].Rows[0]["MESSGE"].ToString();
                    }
                }
                // Stored recipients are tagged with ROW_STATUS 'O' so that they survive the filter
                // btnCustMailUsers_Click applies later.
                strarrQuery[0] = "*,SELECT CORR_NOTIFICATION_USERS.LOGIN_NAME,USER_NAME,'O' as ROW_STATUS" +
                    " FROM CORR_NOTIFICATION_USERS INNER JOIN USER_MSTR ON CORR_NOTIFICATION_USERS.LOGIN_NAME=USER_MSTR.LOGIN_NAME" +
                    " WHERE CORR_ID=" + iMailId;
                // This query replaces the contents of oDsUsers, so btnOK_Click will resend exactly
                // these users unless the selector is opened again.
                iRetValue = oTools.GetData(oTools.Native, strarrQuery, ref oDsUsers, ref strMessage);
                if (iRetValue == 1)
                {
                    if (oDsUsers != null && oDsUsers.Tables.Count > 0 && oDsUsers.Tables[0].Rows.Count > 0)
                    {
                        xtlCustMailRes.DataSource = oDsUsers.Tables[0].DefaultView;
                        xtlCustMailRes.KeyFieldName = "LOGIN_NAMe";
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DisplayDetails", Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Event to enable/disable days(when delayed) control to modify based on check box click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkWhenDelayed_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Unticking resets the counter to 1, its Minimum; btnOK_Click sends 0 for an
                // unticked option anyway, so this value is only what shows on screen.
                if (chkWhenDelayed.Checked)
                {
                    nudDaysWhenDelayed.Enabled = true;
                }
                else
                {
                    nudDaysWhenDelayed.Enabled = false;
                    nudDaysWhenDelayed.Value = 1;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "chkWhenDelayed_CheckedChanged", Name, "Document");
                }
                catch { }
            }
        }
        /// <summary>
        /// Event to enable/disable days(before reply date) control to modify based on check box click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkBeforeReplyDate_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkBeforeReplyDate.Checked)
                {
                    nudDaysBeforeReplyDate.Enabled = true;
                }
                else
                {
                    // Mirrors chkWhenDelayed_CheckedChanged: disabled and reset to 1 while
                    // unticked, enabled while ticked.
                    nudDaysBeforeReplyDate.Enabled = false;
                    nudDaysBeforeReplyDate.Value = 1;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "chkBeforeReplyDate_CheckedChanged", Name, "Document");
                }
                catch { }
            }
        }
        /// <summary>
        /// Event to save and Close the form With Values entered 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The check box is saved as the integer 1 or 0 in ON_REPLY_DATE, matching the ==1 test
            // in DisplayDetails.
            int iOnReplyDate = 0;
            try
            {
                if (chkOnReplyDate.Checked)
                    iOnReplyDate = 1;
               
                int iRetVal = -1;
                string strMessage = string.Empty;
                int iSelectedOption = -1;
                string strErrMsg = string.Empty;
                string strHeaderValue = string.Empty;
                string strMessageReturn = string.Empty;

                DataSet oDS_Input = new DataSet();
                DataSet oDSDesp = new DataSet();
                DataRow oDRow = null;

                cDocument oDocument = new cDocument(ref oTools);
                NucleusEnumerators.ReturnCode_Nucleus iReturnValue;

                // The empty input DataSet comes from the schema call, so the INPUT_MAIN and
                // INPUT_RESOURCES tables filled below must exist in it; a failed call stops the
                // save through the catch.
                iReturnValue = oDocument.GetSchemaNotificationForCorrespondence(ref oDS_Input, ref strErrMsg);
                if (iReturnValue != NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new Exception(strErrMsg);
                }
                oDRow = oDS_Input.Tables["INPUT_MAIN"].NewRow();
                oDRow["PROCESS_ID"] = 1;
                oDRow["IDOC_ID"] = iDocID;
                // An unticked option is saved as 0, and DisplayDetails only ticks a box for values
                // above 0. For example, ticked with 3 gives 3, and unticked gives 0 whatever the
                // counter shows.
                oDRow["DAYS_BEFORE_REPLY_DATE"] = chkBeforeReplyDate.Checked ? nudDaysBeforeReplyDate.Value : 0m;
                oDRow["DAYS_AFTER_REPLY_DATE"] = chkWhenDelayed.Checked ? nudDaysWhenDelayed.Value : 0m;
                // Subject and message text go through oTools.CompileSQL before they are placed in
                // the row.
                oDRow["SUBJECT"] = oTools.CompileSQL(txtSubject.Text);
                oDRow["MESSAGE"] = oTools.CompileSQL(txtMessage.Text);
                oDRow["ON_REPLY_DATE"] = iOnReplyDate;
                oDS_Input.Tables["INPUT_MAIN"].Rows.Add(oDRow);
                oDS_Input.AcceptChanges();

                // One INPUT_RESOURCES row is added per visible row of the recipient view, all with
                // the same PROCESS_ID 1 as the main row; for example, three users left by the
                // filter give three rows.
                for (int iInd = 0; iInd < oDsUsers.Tables[0].DefaultView.Count; iInd++)
                {
                    oDRow = null;
                    oDRow = oDS_Input.Tables["INPUT_RESOURCES"].NewRow();
                    oDRow["PROCESS_ID"] = 1;
                    oDRow["LOGIN_NAME"] = oDsUsers.Tables[0].DefaultView[iInd]["LOGIN_NAME"].ToString();
                    oDS_Input.Tables["INPUT_RESOURCES"].Rows.Add(oDRow);
                    oDS_Input.AcceptChanges();
                }
                // The same DataSet is passed by reference, so the call can add a PROCESS_DETAILS
                // table to it, which the branches below inspect.
                iReturnValue = oDocument.CreateNotificationForCorrespondence(ref oDS_Input, ref strErrMsg);
                if (iReturnValue == NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    // The success message text is fetched but not displayed; iRetVal = 1 is what
                    // makes the form close.
                    strMessage = MsgManager.GetMessage("M_6553");
                    DocumentTools oDocTools = new DocumentTools(ref oTools);
                    oDocTools = null;
                    iRetVal = 1;
                }
                else
                {
                    Nucleus_GateWay.cUtilities oUTL = new Nucleus_GateWay.cUtilities(ref oTools);
                    //If any Warning while executing
                    if (iReturnValue == NucleusEnumerators.ReturnCode_Nucleus.Failure &&
                        oDS_Input != null && oDS_Input.Tables.Count > 1 &&
                        oDS_Input.Tables.Contains("PROCESS_DETAILS") && oDS_Input.Tables["PROCESS_DETAILS"].Rows.Count > 1)
                    {
                        // This branch runs only for Failure when PROCESS_DETAILS has more than one
                        // row; a Failure with fewer rows falls through to the message check
                        // further down.
                        oDSDesp = new DataSet();
                        oDSDesp.Merge(oDS_Input.Tables["PROCESS_DETAILS"]);

                        strHeaderValue = "Notification not send for the following correspondence document";
                        iRetVal = oUTL.CreateErrorTable(ref oDSDesp, ref strMessageReturn);
                        if (iRetVal == -1 && strMessageReturn.Length > 0)
                        {
                            throw new Exception(strMessageReturn);
                        }
                        if (oDSDesp != null && oDSDesp.Tables.Count > 0 && oDSDesp.Tables[0].Rows.Count > 0)
                        {
                            oUTL.ShowHelpWindow(oDSDesp, strHeaderValue, 0, ref iSelectedOption);
                        }
                    }
                    else if (iReturnValue == NucleusEnumerators.ReturnCode_Nucleus.Error && oDS_Input != null &&
                        oDS_Input.Tables.Count > 1 &&
                        oDS_Input.Tables.Contains("PROCESS_DETAILS") && oDS_Input.Tables["PROCESS_DETAILS"].Rows.Count > 0)
                    {
                        //Errors occurred while creating the notification
                        oDSDesp = new DataSet();
                        // This branch runs for Error when PROCESS_DETAILS has at least one row; an
                        // Error without details shows nothing and leaves the form open.
                        oDSDesp.Merge(oDS_Input.Tables["PROCESS_DETAILS"]);
                        strHeaderValue = "Create notification status for the following documents.";

                        iRetVal = oUTL.CreateErrorTable(ref oDSDesp, ref strMessageReturn);
                        if (iRetVal == -1 && strMessageReturn.Length > 0)
                        {
                            throw new Exception(strMessageReturn);
                        }
                        if (oDSDesp != null && oDSDesp.Tables.Count > 0 && oDSDesp.Tables[0].Rows.Count > 0)
                        {
                            oUTL.ShowHelpWindow(oDSDesp, strHeaderValue, 0, ref iSelectedOption);
                        }
                    }
                    else if (iReturnValue == NucleusEnumerators.ReturnCode_Nucleus.Failure && strErrMsg.Length > 0)
                    {
                        //Other than Warning and Error
                        throw new Exception(strErrMsg);
                    }
                }
                // iRetVal is also set by CreateErrorTable in the two detail branches, so the form
                // closes after a detail table is shown if that call returned 1. For example,
                // Failure with three detail rows and a CreateErrorTable result of 1 shows the
                // window and then closes.
                if (iRetVal == 1)
                    Close();
            }
            catch (Exception ex)
            {
                // Any error while building or saving keeps the form open with its values, so the
                // user can retry.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnOK_Click", Name, "Document");
                }
                catch { }
            }
            
        }
        /// <summary>
        /// To Close Form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Validation Event Occurs while click, used to update the value in the control
        /// </summary>
        /// <param name="roNumericUpDown">NumericUpDown</param>
        private void ValidateNumericUpDownControl(ref NumericUpDown roNumericUpDown)
        {
            try
            {
                // Writes the value twice so that the net value is unchanged but the control is
                // refreshed; the order keeps each step inside the range, because a value outside
                // Minimum and Maximum would throw. At Maximum 1000 it goes 1000, then 999, then
                // 1000.
                if (roNumericUpDown.Value == roNumericUpDown.Maximum)
                {
                    roNumericUpDown.Value = roNumericUpDown.Value - 1;
                    roNumericUpDown.Value = roNumericUpDown.Value + 1;
                }
                else if (roNumericUpDown.Value == roNumericUpDown.Minimum)
                {
                    // At Minimum 1 it steps up first: 1, then 2, then 1.
                    roNumericUpDown.Value = roNumericUpDown.Value + 1;
                    roNumericUpDown.Value = roNumericUpDown.Value - 1;
                }
                else
                {
                    // Values inside the range can step either way; for example, 5 goes to 6, then
                    // back to 5.
                    roNumericUpDown.Value = roNumericUpDown.Value + 1;
                    roNumericUpDown.Value = roNumericUpDown.Value - 1;
                }
            }
            catch { }
        }

        private void nudDaysWhenDelayed_Validating(object sender, CancelEventArgs e)
        {
            // The field is passed by reference, so the helper acts directly on this counter; the
            // event is never cancelled, so focus can always leave.
            ValidateNumericUpDownControl(ref nudDaysWhenDelayed);
        }

        private void nudDaysBeforeReplyDate_Validating(object sender, CancelEventArgs e)
        {
            ValidateNumericUpDownControl(ref nudDaysBeforeReplyDate);
        }
        #endregion
        #endregion
       
    }
}
