/*
 * Shows a dialog that asks the user to pick one of two radio options and reports the choice
 * through public fields rather than a return value. Load selects the grid option, applies UI
 * customisation and initialises a CWEIManager, ignoring any errors. OK stores the choice in
 * iViewType and hides the form. Exit, or any close before OK, sets bClose so the caller can treat
 * the dialog as cancelled.
 */
using System;
using System.Windows.Forms;
using Shared;

namespace Document
{
    public partial class frmBulkcustompropetiesoption : Form
    {
        #region variable Declarations

        private Shared.Tools oTools;
        /// <summary>
        /// 0 when optGridView is checked, 1 otherwise; the caller reads it once the form is hidden.
        /// </summary>
        public int iViewType = 0;
        /// <summary>
        /// True when the dialog ends without OK being pressed, whether through Exit or a window
        /// close.
        /// </summary>
        public bool bClose = false;
        /// <summary>
        /// Set only by OK, so FormClosing can tell a confirmed dialog from a cancelled one.
        /// </summary>
        private bool bformUsed = false;
        #endregion variable Declarations


        #region Constructor

        public frmBulkcustompropetiesoption(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }
        #endregion Constructor

        #region Form Events
        private void frmBulkcustompropetiesoption_Load(object sender, EventArgs e)
        {
            try
            {
                // Defaults the choice so that iViewType is 0 unless the user picks the other
                // option.
                optGridView.Checked = true;
                Localise();

                CWEIManager cWEIManager = null;
                object formInstance = null;

                cWEIManager = new CWEIManager(ref oTools);
                formInstance = this;
                string testMode = string.Empty;

                if (cWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref formInstance, ref testMode) == 1)
                {

                }
            }
            catch
            {
            }
        }

        private void btnOKClose_Click(object sender, EventArgs e)
        {
            try
            {
                if (optGridView.Checked == true)
                {
                    iViewType = 0;

                }
                else
                {
                    // Any state other than optGridView checked maps to 1, which here means
                    // optGenerateExcelTemplate.
                    iViewType = 1;
                }
                bformUsed = true;
                // Hide keeps the instance and its fields readable, and bformUsed stops a later
                // close from setting bClose.
                this.Hide();
               
            }
            catch (Exception oException)
            {
                try
                {

                    oTools.ErrorLog(oException.ToString(), oException.Message, " ", this.Name," Document");

                }
                catch
                {
                }
            }
            finally { }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            try
            {
                bClose = true;
                // Close raises FormClosing, which leaves bClose true.
                this.Close();
               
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
            finally { }
        }

        private void frmBulkcustompropetiesoption_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // After OK, closing keeps bClose false, so the earlier selection stands.
                if (!bformUsed)
                {
                    bClose = true;
                }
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
            finally { }
        }
        #endregion Form Events
        #region Form UI Methods

        private void Localise()
        {
            Shared.CGuiApi oGUIApi = new Shared.CGuiApi();
            Form oForm = null;
            string strItemCap = "";

            try
            {
                oForm = this;
                if (oGUIApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref oForm, ref strItemCap) == 1)
                {
                }
            }
            catch
            {
            }
        }
        #endregion Form UI Methods


    }
}
