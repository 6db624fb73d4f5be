/*
 * Lets the user build the preview header or footer format stored in SYS_CONFIG by choosing
 * placeholder names from a list. On load the form reads both the header and footer columns, shows
 * the one chosen by isHeader in a read-only text box, and fills the list according to
 * oTools.IntegratePart. Insert and double-click append a bracketed placeholder, Delete clears the
 * text, and OK writes it back through oTools and then closes. isHeader must be set before the form
 * is shown, because both Load and OK branch on it.
 */
namespace Document
{
    using System.Windows.Forms;
    using System;
    using System.Data;
    using Shared;

    public partial class frmHeaderSettings : Form
    {
        /// <summary>
        /// Supplies data access, SQL execution and error logging to every handler; it is assigned
        /// only by the constructor that takes a Tools reference.
        /// </summary>
        private Shared.Tools oTools = null;
        /// <summary>
        /// Defaults to header mode; setting it to false makes the form edit the footer format
        /// instead.
        /// </summary>
        private bool bIsHeader = true;
        public bool isHeader
        {
            get
            {
                return bIsHeader;
            }
            set
            {
                bIsHeader = value;
            }
        }
        
        /// <summary>
        /// Constructor passes the Tools object to it
        /// </summary>
        /// <param name="roTools"></param>
        public frmHeaderSettings(ref Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;

        }
        public frmHeaderSettings()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Insert button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnInsert_Click(object sender, EventArgs e)
        {
            try
            {
                // The list is bound to a string array in Load, so ToString on the selected item
                // returns the property name.
                string sProperty = lstbxProperties.SelectedItem.ToString();
                // Wraps the name in angle brackets with a space on each side; for example, text
                // "Page" plus "Time" gives "Page <Time> ".
                txtHeaderText.Text = txtHeaderText.Text + " <" + sProperty + "> ";
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "btnInsert_Click", this.Name, "Document");
            }
        }
        /// <summary>
        /// On load of the control populates the properties.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmHeaderSettings_Load(object sender, EventArgs e)
        {
            string[] strQuery = new string[1];
            DataSet dsHeader = new DataSet();
            string strErrMsg = string.Empty;
            int iRetVal = -1;
            // This full list is used when parts are integrated; the document-only list below
            // leaves out the two part entries.
            string[] strarrProperty = { "Document Number","Part Number", "Login Name", "Time", "Document Internal Revision Number","Part Revision Number", "Page No (%p)", "Page No (%p of %n)" };
            string[] strarrDocOnlyProperty = { "Document Number", "Login Name", "Time", "Document Internal Revision Number", "Page No (%p)", "Page No (%p of %n)" };
            
            try
            {
                // Both columns are fetched in one query; isHeader decides below which one fills
                // the text box.
                strQuery[0] = "*,SELECT PREVIEW_HEADER_FORMAT,PREVIEW_FOOTER_FORMAT FROM SYS_CONFIG";
                iRetVal = oTools.GetData(oTools.Native, strQuery, ref dsHeader, ref strErrMsg);
                // Only the first row of the first table is read; with no rows the text box keeps
                // its designer default.
                if ((dsHeader != null) && (dsHeader.Tables.Count > 0) && (dsHeader.Tables[0].Rows.Count > 0))
                {
                    if ((dsHeader.Tables[0].Columns.Contains("PREVIEW_HEADER_FORMAT")) && isHeader)
                    {
                        // A DBNull value leaves the existing text unchanged rather than setting it
                        // to an empty string.
                        if (!(dsHeader.Tables[0].Rows[0]["PREVIEW_HEADER_FORMAT"] == DBNull.Value))
                            txtHeaderText.Text = dsHeader.Tables[0].Rows[0]["PREVIEW_HEADER_FORMAT"].ToString();
                    }
                    if ((dsHeader.Tables[0].Columns.Contains("PREVIEW_FOOTER_FORMAT")) && !isHeader)
                    {
                        // Footer captions are applied only when the footer column is returned, so
                        // a missing column leaves the header captions in place.
                        lblHeader.Text = "Footer:";
                        this.Text = "Preview Footer";
                        if (!(dsHeader.Tables[0].Rows[0]["PREVIEW_FOOTER_FORMAT"] == DBNull.Value))
                            txtHeaderText.Text = dsHeader.Tables[0].Rows[0]["PREVIEW_FOOTER_FORMAT"].ToString();
                    }
                }
                // Any IntegratePart value other than 1 or 0 leaves the list unbound and empty.
                if (oTools.IntegratePart == 1)
                {
                    lstbxProperties.DataSource = strarrProperty;
                }
                else if (oTools.IntegratePart == 0)
                {
                    lstbxProperties.DataSource = strarrDocOnlyProperty;
                }
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "frmHeaderSettings_Load", this.Name, "Document");
            }
        }
        /// <summary>
        /// Button OK's click event. Saves the text as header or footer format in table SYS_CONFIG 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string[] strQuery = new string[1];
            string[] strResult = new string[1];
            int iRetVal = -1;
            string strErrMsg = string.Empty;

            try
            {
                // Exactly one branch runs, so strQuery[0] holds a single UPDATE for the column
                // that matches the current mode. The UPDATE has no WHERE clause, so every
                // SYS_CONFIG row gets the new format, while Load reads back only the first row.
                if(isHeader)
                    strQuery[0] = "update SYS_CONFIG set PREVIEW_HEADER_FORMAT =  N'" + oTools.CompileSQL(txtHeaderText.Text) + "'";
                if(!isHeader)
                    strQuery[0] = "update SYS_CONFIG set PREVIEW_FOOTER_FORMAT =  N'" + oTools.CompileSQL(txtHeaderText.Text) + "'";
                // ExecuteSQL reports failure through strErrMsg, which is checked instead of the
                // return value.
                iRetVal = oTools.ExecuteSQL(oTools.Native, strQuery, ref strResult, ref strErrMsg);
                if (!string.IsNullOrEmpty(strErrMsg))
                {
                    oTools.ErrorLog(strErrMsg, strErrMsg, "btnOk_Click", this.Name, "Document");
                    return;
                }
                
                // This is reached only if ExecuteSQL does not throw and reports no error. If it
                // fails, the form stays open and the error is logged.
                Close();

            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "btnOk_Click", this.Name, "Document");
            }
        }
        /// <summary>
        ///  Button Cancel's click event. Closes the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing here discards any edits, because SYS_CONFIG is written only in
                // btnOk_Click.
                Close();
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "btnCancel_Click", this.Name, "Document");
            }
        }
        /// <summary>
        ///  Button Delete's click event. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // The text box is read-only, so clearing it here is the only way to remove
                // placeholders, and the change is kept only if OK is pressed afterwards.
                txtHeaderText.Text = "";
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "btnDelete_Click", this.Name, "Document");
            }
        }
        
        private void lstbxProperties_DoubleClick(object sender, EventArgs e)
        {
           try
           {
                   // Same append as btnInsert_Click, so double-clicking an item inserts it without
                   // pressing Insert.
                   string sProperty = lstbxProperties.SelectedItem.ToString();
                   txtHeaderText.Text = txtHeaderText.Text + " <" + sProperty + "> ";
           }
           catch (Exception ex)
           {
                oTools.ErrorLog(ex.ToString(), ex.Message, "lstbxProperties_DoubleClick", this.Name, "Document");
           }
        }
    }
}
