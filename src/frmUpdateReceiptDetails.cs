/*
 * Edits the external agency transaction number and receipt date of one document, identified by the
 * id given to the constructor. On load it reads the stored values from DOC_INFO through
 * oTools.GetData and fills the text box and date picker. OK validates the number and asks for
 * confirmation. It then fetches an update schema from Nucleus_GateWay.cDocument, fills one
 * INPUT_MAIN row and calls UpdateDocument, closing the form only when that succeeds. Errors are
 * shown using MsgManager message codes and written to oTools.ErrorLog.
 */
#region NameSpaces

using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Shared;
using WMsg;


#endregion

namespace Document
{
    public partial class frmUpdateReceiptDetails : System.Windows.Forms.Form
    {
        #region Variables Declaration

        /// <summary>
        /// Not read by the update, which declares its own local iRet.
        /// </summary>
        int iRet = -1;
        string[] sSql = new string[1];
        string[] sStat = new string[1];
        string ErrorOnFailure = string.Empty;
        Shared.Tools oTools;

        public frmUpdateReceiptDetails(ref Shared.Tools roTools)
        {
            oTools = roTools;
            InitializeComponent();
           
        }

        int iDocid1 = 0;
        string sErr = "";

        #endregion

        string sEATnumber;
        string sEATdate;

        /// <summary>
        /// The other constructor leaves iDocid1 at 0, so load then queries IDOC_ID=0 and the update
        /// targets document 0.
        /// </summary>
        public frmUpdateReceiptDetails(ref Shared.Tools roTools, int iDocid)
        {
            oTools = roTools;
            InitializeComponent();
            this.iDocid1 = iDocid;
        }


        #region UDF

        public void updateReceiptDetails()
        {
            StringBuilder sb = new StringBuilder();

            #region TRY
            try
            {

                sEATnumber = oTools.CompileSQL(txtEATnumber.Text.ToString().Trim());

                // Formatted as yyyy/MM/dd under the en-US culture so the separators stay '/'
                // whatever the user's locale; an unchecked picker turns it into an empty string,
                // and the date column is then left unset in the update row.
                sEATdate = dtpDate.Value.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));

                if (dtpDate.Checked == false)
                {
                    sEATdate = string.Empty;
                }

                // An empty number stops before any database call and keeps the form open; the user
                // must also answer Yes to the confirmation before anything is written.
                if (sEATnumber.Length == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2501"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else
                {
                    if (MessageBox.Show(MsgManager.GetMessage("M_811"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        DataSet ds = new DataSet();

                        Nucleus_GateWay.cDocument oDoc = new Nucleus_GateWay.cDocument(ref oTools);

                        NucleusEnumerators.ReturnCode_Nucleus iRet = NucleusEnumerators.ReturnCode_Nucleus.DATABASEERROR;

                        iRet = oDoc.GetSchemaUpdateDocument(ref ds, ref sErr);

                        // Only DATABASEERROR counts as failure, here and after UpdateDocument; any
                        // other return code carries on.
                        if (iRet == NucleusEnumerators.ReturnCode_Nucleus.DATABASEERROR)
                        {
                            oDoc = null;
                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_5988") + sErr, 1100154, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }

                        // INPUT_MAIN and these columns must exist in the schema
                        // GetSchemaUpdateDocument returns; if one is missing, the code throws and
                        // lands in the catch below.
                        DataRow dr = ds.Tables["INPUT_MAIN"].NewRow();
                        dr["PROCESS_ID"] = 1;
                        dr["IDOC_ID"] = this.iDocid1;
                        dr["EXT_AGENCY_TRN_NO"] = sEATnumber;
                        if (sEATdate.Length > 0)
                            dr["EXT_AGENCY_TRN_RCPT_DATE"] = sEATdate.ToString();
                        ds.Tables["INPUT_MAIN"].Rows.Add(dr);

                        iRet = NucleusEnumerators.ReturnCode_Nucleus.DATABASEERROR;
                        iRet = oDoc.UpdateDocument(ref ds, ref sErr, false);

                        if (iRet == NucleusEnumerators.ReturnCode_Nucleus.DATABASEERROR)
                        {
                            oDoc = null;
                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4375") + sErr, 1100154, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }

                        oDoc = null;

                        MessageBox.Show(MsgManager.GetMessage("M_3109"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        // Reached only after a successful update; every failure path returns with
                        // the form still open, so the user can try again.
                        Close();
                    }
                }
            }catch (Exception ex)
            {
                // Logging failures are swallowed after the message has been shown.
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_523") + Environment.NewLine + ex.Message, 1100156, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            #endregion
            #region FINALLY
            finally
            {
                sb = null;
            }
            #endregion
        }

        #endregion

        private void EATnumber_Click(object sender, EventArgs e)
        {

        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // updateReceiptDetails catches its own exceptions, so this catch only sees what
                // escapes that handler.
                updateReceiptDetails();
            }
            catch (Exception ex)
            {
                MessageBox.Show(oTools.GetMessage(iDocid1 + MsgManager.GetMessage("M_1726") + Environment.NewLine + ex.Message, 1100156, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmUpdateReceiptDetails_Load(object sender, EventArgs e)
        {
            this.CenterToParent();

            try
            {
                DataSet ds = new DataSet();

               // Starts unchecked, so with no stored date the receipt date stays empty unless the
               // user ticks the box.
               dtpDate.Checked = false;

                // Reads the two editable columns for this document; no row means load throws and
                // the fields stay blank.
                sSql[0] = "*, SELECT EXT_AGENCY_TRN_NO, EXT_AGENCY_TRN_RCPT_DATE FROM DOC_INFO WHERE IDOC_ID=" + this.iDocid1;


                // GetData results below 1 are failures and are rethrown with its error text.
                if (oTools.GetData(oTools.Native, sSql, ref ds, ref ErrorOnFailure) < 1)
                    throw new Exception(ErrorOnFailure);

                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                    throw new Exception(oTools.GetMessage("Failed to read configuration details", 1100312, true));

                txtEATnumber.Text = ds.Tables[0].Rows[0]["EXT_AGENCY_TRN_NO"].ToString();
                // A blank stored date leaves the picker at its default value; otherwise the stored
                // text is parsed by Convert.ToDateTime under the current culture.
                if (ds.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString().Trim().Length > 0)
                    dtpDate.Value = Convert.ToDateTime(ds.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString());

                DateTime maxdate = dtpDate.Value;

                #region CWEI Manager

                #region CWEI Manager
                Shared.CWEIManager CweiManager = null;
                object oRequestProcessorForm = null;
                string sErr = string.Empty;
                // CweiManager was just set to null, so this block always runs: it passes this
                // assembly's module name, the form name and the form itself to Initialise, and the
                // result is not acted on.
                if (CweiManager == null)
                {
                    CweiManager = new Shared.CWEIManager(ref oTools);
                    oRequestProcessorForm = (System.Windows.Forms.Form)this;
                    sErr = string.Empty;

                    if (CweiManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oRequestProcessorForm, ref sErr) == 1) { }
                }
                #endregion
                #endregion

             }
            catch (Exception ex)
            {
                // Load errors are only logged; no message is shown, and the form opens with
                // whatever was filled before the failure.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        
    }
}
