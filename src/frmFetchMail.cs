/*
 * Collects a date range and an optional order, then passes them to DocumentTools.FetchMail. On
 * load both pickers show today in the user's date format; when an order is in play, the From date
 * moves to the user's last fetch time for that order. In order-independent mode it moves to the
 * last fetch time for the Genokey instead. The constructors, the option handler and the order
 * buttons set the shared fields iProjectID, blnProjectDependent, iGenokey, iTaskID and
 * miCalledFrom, and the fetch button reads them. A successful fetch closes the form with OK; any
 * failure shows a message box and leaves it open.
 */
using System;
using System.Windows.Forms;
using System.Data;


namespace Document
{
    public partial class frmFetchMail : Form
    {
        //Global Objects.
        Shared.Tools oTools;
        /// <summary>
        /// DocumentTools receives this folder only when it is positive; -1 means no folder is set.
        /// </summary>
        public int FolderID
        {
            get { return iFolderID; }
            set { iFolderID = value; }
        }


        //Global variabls.
        int iGenokey = 0, iProjectID = -2, iTaskID = 0, iFolderID = -1;
        bool blnProjectDependent = true;
        WBizLogics.CEnum.FetchMailFrom miCalledFrom = WBizLogics.CEnum.FetchMailFrom.Tools;

        /// <summary>
        /// The same DataSet instance is assigned to DocumentTools.oDsCorrespMapDetails when the
        /// fetch runs, so anything a caller puts in it beforehand reaches the fetch.
        /// </summary>
        public DataSet oDsMapField = new DataSet();

        /// <summary>
        /// iProjectID stays -2 and iTaskID stays 0, so Load takes the order from oTools.OrderID.
        /// </summary>
        public frmFetchMail(ref Shared.Tools roTools, int Genokey)
        {
            InitializeComponent();
            oTools = roTools;
            iGenokey = Genokey;
        }
        /// <summary>
        /// A ProjectID above 0 locks the order controls on load. -2 with TaskID 0 falls back to the
        /// current order. Any other pair, such as -2 with TaskID 5, leaves the order box empty.
        /// </summary>
        public frmFetchMail(ref Shared.Tools roTools, int ProjectID, int Genokey, int TaskID, WBizLogics.CEnum.FetchMailFrom CalledFrom)
        {
            InitializeComponent();
            oTools = roTools;
            iGenokey = Genokey;
            iProjectID = ProjectID;
            iTaskID = TaskID;
            miCalledFrom = CalledFrom;
        }
        private void frmFetchMail_Load(object sender, EventArgs e)
        {
            try
            {
                // Both pickers start at midnight today.
                dtpFrom.Value = System.Convert.ToDateTime(DateTime.Today.ToString());
                dtpFrom.Format = DateTimePickerFormat.Custom;
                dtpFrom.CustomFormat = oTools.sLocalDateFormat;

                dtpTo.Value = System.Convert.ToDateTime(DateTime.Today.ToString());
                dtpTo.Format = DateTimePickerFormat.Custom;
                dtpTo.CustomFormat = oTools.sLocalDateFormat;

                // A fixed order greys out the mode options and the order buttons, so the user can
                // neither switch to order-independent mode nor choose another order.
                if (iProjectID > 0)
                {
                    optProjectDependent.Enabled = false;
                    optProjectIndependent.Enabled = false;
                    txtProjectID.Enabled = false;
                    btnPickOrder.Enabled = false;
                    btnRemoveProjectID.Enabled = false;

                    fill_Default(iProjectID);
                }
                else if (iProjectID == -2 && iTaskID==0)
                {
                    // fill_Default assigns iProjectID whatever it is given. If oTools.OrderID is
                    // 0, iProjectID becomes 0 rather than -2, and nothing is shown.
                    fill_Default(oTools.OrderID);
                }
                Shared.CWEIManager m_oWIOManager = new Shared.CWEIManager(ref oTools);
                object m_oWEIform = this;
                string m_sErrorMsg = string.Empty;

                // Runs only after the defaults above are set. It passes this form by reference,
                // together with the module file name and the form name.
                m_oWIOManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref m_oWEIform, ref m_sErrorMsg);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Returns 1 when the order search succeeds, even if nothing was picked; in that case the
        /// current order is left as it was. Returns -1 when Get_Order returns anything but 1 or
        /// when something throws, and rsErr then holds the message. The first row's ORDER_ID
        /// becomes iProjectID and the Tag, and ORDER_NO is displayed.
        /// </summary>
        private int PickOrderNumber(ref string rsErr)
        {
            int iRetValue = -1;
            int iErrValue = -1;
            DataSet oOrderDS = new DataSet();
            try
            {
                Search.CommomSearch oorder = new Search.CommomSearch(ref oTools);
                iRetValue = oorder.Get_Order(ref oOrderDS, false, ref rsErr, "", false);
                if (iRetValue != 1)
                    return iErrValue;
                if (oOrderDS != null && oOrderDS.Tables.Count > 0 && oOrderDS.Tables[0].Rows.Count > 0)
                {
                    iProjectID = Convert.ToInt32(oOrderDS.Tables[0].Rows[0]["ORDER_ID"].ToString());
                    txtProjectID.Tag = oOrderDS.Tables[0].Rows[0]["ORDER_ID"].ToString();
                    txtProjectID.Text = oOrderDS.Tables[0].Rows[0]["ORDER_NO"].ToString();
                }
                iErrValue = 1;

            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    // A failure while logging is swallowed, so the caller still gets the original
                    // message in rsErr.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "PickOrderNumber", this.Name, "Document");
                }
                catch
                {

                }
            }
            return iErrValue;
        }
        private void btnPickOrder_Click(object sender, EventArgs e)
        {
            int iRetval = -1;
            string sErr = string.Empty;
            try
            {
                // A -1 result is rethrown so that the single catch below shows sErr.
                iRetval = PickOrderNumber(ref sErr);
                if (iRetval == -1)
                    throw (new Exception(sErr));

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }

        /// <summary>
        /// Only this option has a handler, but because the two options share a group box, its
        /// Checked value changes on either click. Choosing dependent reloads oTools.OrderID, which
        /// discards any order picked earlier. Choosing independent clears the order to -2 and loads
        /// the last fetch date for the Genokey.
        /// </summary>
        private void optProjectDependent_CheckedChanged(object sender, EventArgs e)
        {
            if (optProjectDependent.Checked)
            {
                btnPickOrder.Enabled = true;
                btnRemoveProjectID.Enabled = true;
                blnProjectDependent = true;
                fill_Default(oTools.OrderID);
            }
            else
            {
                btnPickOrder.Enabled = false;
                btnRemoveProjectID.Enabled = false;
                iProjectID = -2;
                txtProjectID.Tag = string.Empty;
                txtProjectID.Text = string.Empty;
                blnProjectDependent = false;
                LastFetchDate();
            }
        }

        /// <summary>
        /// The mode stays unchanged, so a fetch after this sends blnProjectDependent true with
        /// iProjectID -2.
        /// </summary>
        private void btnRemoveProjectID_Click(object sender, EventArgs e)
        {
            iProjectID = -2;
            txtProjectID.Tag = string.Empty;
            txtProjectID.Text = string.Empty;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void btnFetchMail_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string sErr = string.Empty;

            try
            {
                // Dropping the time parts makes the comparison by day alone. A From value of 14:30
                // on the same day as To becomes midnight, so equal days pass the check.
                dtpFrom.Value = dtpFrom.Value.Date;
                dtpTo.Value = dtpTo.Value.Date;

                if (dtpFrom.Value > dtpTo.Value)
                {
                    throw (new Exception("From date is greater than to date."));
                }

                DocumentTools oDocTool = new DocumentTools(ref oTools);
                // When FolderID is not positive, DocumentTools keeps whatever folder it already
                // has.
                if (FolderID > 0) oDocTool.FolderID = FolderID;
                oDocTool.oDsCorrespMapDetails = this.oDsMapField;
                // Both dates are passed as strings in the current culture's default format.
                iRetVal = oDocTool.FetchMail(blnProjectDependent, iProjectID, iGenokey, iTaskID, dtpFrom.Value.ToString(), dtpTo.Value.ToString(), miCalledFrom, ref sErr);
                // Any result other than 1 counts as failure; the message comes from sErr and the
                // dialog stays open for another try.
                if (iRetVal != 1)
                {
                    throw (new Exception(sErr));
                }

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // Cleared only after a successful fetch, so a retry keeps the caller's folder; the
                // caller must set FolderID again before the next dialog.
                if (this.DialogResult == System.Windows.Forms.DialogResult.OK) FolderID = -1;
            }
        }
        /// <summary>
        /// iProjectID is set to iOrderID unconditionally. Only when the order is positive are its
        /// number shown and the user's MAIL_FETCH_ON in ORDER_RESOURCES used to move the From date.
        /// </summary>
        private void fill_Default(int iOrderID)
        {

            string[] arrQry = new string[1];
            string sErr = string.Empty;
            int iRetval = -1;
            DataSet inDS = new DataSet();
            try
            {
                iProjectID = iOrderID;
                if (iProjectID > 0)
                {
                    arrQry[0] = "*,Select order_no from order_master where order_id = " + iProjectID.ToString();
                    iRetval = oTools.GetData(oTools.Native, arrQry, ref inDS, ref sErr);
                    // If the order lookup fails, the method shows the message and stops before the
                    // fetch date query, so From keeps its current value.
                    if (iRetval != 1)
                        throw (new Exception(sErr));

                    if (inDS != null && inDS.Tables.Count > 0 && inDS.Tables[0].Rows.Count > 0)
                    {
                        txtProjectID.Text = inDS.Tables[0].Rows[0]["order_no"].ToString();
                        // The Tag holds an int here, a string after PickOrderNumber, and an empty
                        // string after clearing.
                        txtProjectID.Tag = iProjectID;
                    }
                    // Single quotes in the login name are doubled so the SQL literal stays intact,
                    // and a null login is treated as empty.
                    arrQry[0] = "*,SELECT MAIL_FETCH_ON FROM ORDER_RESOURCES WHERE ORDER_ID=" + iProjectID + " AND LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
                    // Any positive return is accepted here, unlike the check for exactly 1 above.
                    // If no row comes back or the value does not parse, From is left unchanged.
                    if (oTools.GetData(oTools.Native, arrQry, ref inDS, ref sErr) > 0)
                    {
                        if (inDS != null && inDS.Tables.Count > 0 && inDS.Tables[0].Rows.Count > 0)
                        {
                            DateTime dtTo;
                            if (DateTime.TryParse(inDS.Tables[0].Rows[0]["MAIL_FETCH_ON"].ToString(), out dtTo))
                            {
                                dtpFrom.Value = dtTo;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Same fetch date lookup as in fill_Default, but keyed on the Genokey and login in
        /// GENO_FETCH_MAIL; used when the dialog is in order-independent mode.
        /// </summary>
        private void LastFetchDate()
        {
            string[] arrQry = new string[1];
            string sErr = string.Empty;
            DataSet inDS = new DataSet();
            try
            {
                arrQry[0] = "*,SELECT MAIL_FETCH_ON FROM GENO_FETCH_MAIL WHERE GENO_KEY=" + iGenokey.ToString() + " AND LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
                if (oTools.GetData(oTools.Native, arrQry, ref inDS, ref sErr) > 0)
                {
                    if (inDS != null && inDS.Tables.Count > 0 && inDS.Tables[0].Rows.Count > 0)
                    {
                        DateTime dtTo;
                        if (DateTime.TryParse(inDS.Tables[0].Rows[0]["MAIL_FETCH_ON"].ToString(), out dtTo))
                        {
                            dtpFrom.Value = dtTo;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    // A failure while logging is ignored, since the message box has already shown
                    // the error.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "LastFetchDate ", "frmFetchMail"," Document");
                }
                catch
                {
                
                }
            }
        }
    }
}
