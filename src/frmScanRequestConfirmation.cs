/*
 * Asks the user a yes/no question and, on request, widens the dialog to show a tree list of the
 * documents passed in. The caller reads iUserSelection after the form closes. The details button
 * toggles between a compact 512x137 layout, also applied on load, and an 822x470 layout, and it
 * binds the documents on each click.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WMsg;

namespace Document
{
    /// <summary>
    /// Summary description for frmScanRequestConfirmation
    /// </summary>
    public partial class frmScanRequestConfirmation : System.Windows.Forms.Form
    {
        /// <summary>
        /// Stays -1 if the form closes any other way; No sets 0 and Yes sets 1.
        /// </summary>
        public int iUserSelection = (-1);

        private DataSet oDsErrorDocmts = null;

        public frmScanRequestConfirmation()
        {
            InitializeComponent();
        }


        public frmScanRequestConfirmation(DataSet OdsTemp)
        {
            InitializeComponent();

            oDsErrorDocmts = OdsTemp;
            // The list stays disabled until details are shown while the first table has rows.
            xtlDocDetails.Enabled = false;
        }

        private void btnNO_Click(object sender, EventArgs e)
        {
            iUserSelection = (int)0;
            this.Close();
        }

        private void btnYES_Click(object sender, EventArgs e)
        {
            iUserSelection = (int)1;
            this.Close();
        }

        private void btnShowDetails_Click(object sender, EventArgs e)
        {
            try
            {
                bool OnLoadFlag = false;
                // The button text is the toggle state: "<< &Show Details" means expanded, so this
                // branch collapses and sets OnLoadFlag so the expand branch below does not undo it
                // in the same click.
                if (btnShowDetails.Text == "<< &Show Details")
                {
                    btnShowDetails.Text = "&Show Details >>";
                    this.Width = 512;
                    this.Height = 137;
                    this.MaximumSize = new System.Drawing.Size(512, 137);
                    this.MinimumSize = new System.Drawing.Size(512, 137);
                    this.Location = new System.Drawing.Point(347, 310);
                    btnShowDetails.Location = new System.Drawing.Point(282, 65);
                    btnYES.Location = new System.Drawing.Point(120, 65);
                    btnNO.Location = new System.Drawing.Point(201, 65);
                    OnLoadFlag = true;
                }

                if (btnShowDetails.Text == "&Show Details >>" && OnLoadFlag == false)
                {
                    this.MaximumSize = new System.Drawing.Size(822, 470);
                    this.MinimumSize = new System.Drawing.Size(822, 470);
                    btnShowDetails.Text = "<< &Show Details";
                    this.Width = 822;
                    this.Height = 470;

                    this.Size = new System.Drawing.Size(822, 470);
                    this.Location = new System.Drawing.Point(29, 29);
                    btnShowDetails.Location = new System.Drawing.Point(704, 401);
                    btnYES.Location = new System.Drawing.Point(542, 401);
                    btnNO.Location = new System.Drawing.Point(623, 401);
                }

                Cursor.Current = Cursors.WaitCursor;

                // Binding happens on every click, expanded or not, but only when the first table
                // has rows; the tree keys on IDOC_ID and shows the DOC_NO, DOC_DESCRIPTION,
                // GENEALOGY_STRING and REASON fields.
                if (oDsErrorDocmts != null && oDsErrorDocmts.Tables.Count > 0 && oDsErrorDocmts.Tables[0].Rows.Count > 0)
                {
                    xtlDocDetails.Enabled = true;
                    xtlDocDetails.KeyFieldName = "IDOC_ID";
                    xtlDocDetails.DataSource = oDsErrorDocmts.Tables[0].DefaultView;
                }

                Cursor.Current = Cursors.Default;
            }
            catch (Exception)
            {
                // Any error is swallowed after the cursor is restored.
                Cursor.Current = Cursors.Default;
            }
        }

        private void frmScanRequestConfirmation_Load(object sender, EventArgs e)
        {
            try
            {
                // Starts in the compact layout whatever the designer size, with the three buttons
                // in one row at y 65.
                this.Width = 512;
                this.Height = 137;
                this.MaximumSize = new System.Drawing.Size(512, 137);
                this.MinimumSize = new System.Drawing.Size(512, 137);
                btnShowDetails.Location = new System.Drawing.Point(282, 65);
                btnYES.Location = new System.Drawing.Point(120, 65);
                btnNO.Location = new System.Drawing.Point(201, 65);
            }
            catch
            {
            }
        }
    }
}
