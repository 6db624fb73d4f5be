/*
 * Loads and saves one stored block insertion point, rotation angle and X/Y/Z scale set for the
 * document id given to the constructor. On load, ShowInsertionPoints reads that document's row
 * into the numeric controls, and then Localise and a CWEIManager customise the form; exceptions
 * from those last two steps are swallowed. OK runs SaveInsertionPoints, which either inserts or
 * updates the row in one statement and closes the form only when the write succeeds. Cancel closes
 * without writing. Both data methods show failures in a message box titled with the application
 * name.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Document
{
    public partial class frmBlockInsertionPoints : Form
    {
        #region PRIVATE_DECLARATIONS
        /// <summary>
        /// Supplied by the caller; gives every data method its database access, the login name and
        /// the application name.
        /// </summary>
        private Shared.Tools oTools;

        #endregion

        #region PROPERTY_DEBCLARATIONS

        /// <summary>
        /// Keys the BLOCK_INSERT_POSITION row that is read and written; stays -1 until the
        /// constructor sets it.
        /// </summary>
        private int iDoc_ID = -1;
        #endregion
        public frmBlockInsertionPoints(int Doc_ID, ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
            iDoc_ID = Doc_ID;
        }
        private void frmBlockInsertionPoints_Load(object sender, EventArgs e)
        {
            try
            {
                ShowInsertionPoints();
                Localise();

                Shared.CWEIManager objWEIManager = null;
                objWEIManager = new Shared.CWEIManager(ref oTools);

                object objParent = null;
                objParent = this;
                string strError = string.Empty;
                // A result other than 1 changes nothing, and the form opens as it is.
                if (objWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref objParent, ref strError) != 1)
                { }
            }
            catch
            {}
        }
        /// <summary>
        /// The dialog is not closed here: SaveInsertionPoints closes it only after a successful
        /// write, so a failed save keeps the entered values on screen.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            SaveInsertionPoints();
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Leaves any stored row unchanged.
            this.Close();
        }

        private void SaveInsertionPoints()
        {
            string[] strSQL = new string[1];
            string[] strParameters = new string[1];
            string strError = string.Empty;
            int nRetVal = -1;

            try
            {
                // Doubles single quotes so the name stays inside the N'...' literal, so a'b
                // becomes a''b. A null login becomes an empty string.
                string strLoginName = (oTools.LoginName ?? string.Empty).Replace("'", "''");

                // Upsert in one batch: with no row for this IDOC_ID it inserts all ten columns,
                // otherwise it updates the same columns in place. DONOT_SHOW is 1 only for
                // CheckState.Checked and 0 in every other state. Values come from
                // decimal.ToString, so X = 12 and a scale of 1 add "12," and "1,".
                strSQL[0] = " IF NOT EXISTS (SELECT * FROM  BLOCK_INSERT_POSITION"
                        + " WHERE IDOC_ID = " + this.iDoc_ID.ToString() + ") "

                        + " INSERT INTO BLOCK_INSERT_POSITION (LOGIN_NAME, INSERT_POINT_X, INSERT_POINT_Y, "
                        + " INSERT_POINT_Z, ROTATION_ANGLE, Scale_X, Scale_Y, Scale_Z, IDOC_ID, DONOT_SHOW)"
                        + " VALUES "
                        +" ( N'" + strLoginName + "',"
                        + this.nudInsertionPointX.Value.ToString() + ","
                        + this.nudInsertionPointY.Value.ToString() + ","
                        + this.nudInsertionPointZ.Value.ToString() + ","
                        + this.nudAngleOfRotation.Value.ToString() + ","
                        + this.nudXScale.Value.ToString() + ","
                        + this.nudYScale.Value.ToString() + ","
                        + this.nudZScale.Value.ToString() + ","
                        + this.iDoc_ID.ToString() + ","
                        + ((this.chkDoNotShow.CheckState == CheckState.Checked) ? (1).ToString() : (0).ToString())
                        + ") "
                        + " ELSE "
                        + " UPDATE BLOCK_INSERT_POSITION SET LOGIN_NAME =  N'" + strLoginName + "', "
                        + " INSERT_POINT_X = " + this.nudInsertionPointX.Value.ToString() + ", "
                        + " INSERT_POINT_Y = " + this.nudInsertionPointY.Value.ToString() + ", "
                        + " INSERT_POINT_Z = " + this.nudInsertionPointZ.Value.ToString() + ", "
                        + " ROTATION_ANGLE = " + this.nudAngleOfRotation.Value.ToString() + ", "
                        + " Scale_X = " + this.nudXScale.Value.ToString() + ", "
                        + " Scale_Y = " + this.nudYScale.Value.ToString() + ", "
                        + " Scale_Z = " + this.nudZScale.Value.ToString() + ", "
                        + " IDOC_ID = " + this.iDoc_ID.ToString() + ", "
                        + " DONOT_SHOW = " + ((this.chkDoNotShow.CheckState == CheckState.Checked) ? (1).ToString() : (0).ToString())
                        + " WHERE IDOC_ID = " + this.iDoc_ID.ToString();

                // Only a return of 1 counts as success. strError is not shown; the user sees the
                // fixed message below.
                nRetVal = oTools.ExecuteSQL(oTools.Native, strSQL, ref strParameters, ref strError);
                if (nRetVal != 1)
                    throw new Exception("Failed to update block insertion points");


                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ShowInsertionPoints()
        {
            string strError = string.Empty;
            string[] strSQL = new string[1];
            System.Data.DataSet objTemplates = new System.Data.DataSet();

            int nRetVal = -1;

            try
            {
                // Reads the stored row for this document id.
                strSQL[0] = "*,SELECT LOGIN_NAME, INSERT_POINT_X, INSERT_POINT_Y, INSERT_POINT_Z, ROTATION_ANGLE, Scale_X, Scale_Y, "
                          + " Scale_Z, IDOC_ID, DONOT_SHOW FROM BLOCK_INSERT_POSITION WHERE IDOC_ID = " + this.iDoc_ID.ToString();

                nRetVal = oTools.GetData(oTools.Native, strSQL, ref objTemplates, ref strError);
                if (nRetVal != 1)
                    throw new Exception("Failed to fetch block insertion points");

                // With no row, the controls keep their designer defaults: position and angle 0,
                // each scale 1. Only the first row is used. LOGIN_NAME, IDOC_ID and DONOT_SHOW are
                // not applied, so the check box starts unchecked.
                if (objTemplates != null && objTemplates.Tables.Count > 0 && objTemplates.Tables[0].Rows.Count > 0)
                {
                    // Each value is parsed from its text as an Int32. A value outside the
                    // control's range (0–10000, angle 0–360) makes the Value setter throw. The
                    // catch below then reports it, and the remaining controls keep their earlier
                    // values.
                    this.nudInsertionPointX.Value = Convert.ToInt32(objTemplates.Tables[0].Rows[0]["INSERT_POINT_X"].ToString());
                    this.nudInsertionPointY.Value = Convert.ToInt32(objTemplates.Tables[0].Rows[0]["INSERT_POINT_Y"].ToString());
                    this.nudInsertionPointZ.Value = Convert.ToInt32(objTemplates.Tables[0].Rows[0]["INSERT_POINT_Z"].ToString());
                    this.nudAngleOfRotation.Value = Convert.ToInt32(objTemplates.Tables[0].Rows[0]["ROTATION_ANGLE"].ToString());
                    this.nudXScale.Value = Convert.ToInt32(objTemplates.Tables[0].Rows[0]["Scale_X"].ToString());
                    this.nudYScale.Value = Convert.ToInt32(objTemplates.Tables[0].Rows[0]["Scale_Y"].ToString());
                    this.nudZScale.Value = Convert.ToInt32(objTemplates.Tables[0].Rows[0]["Scale_Z"].ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Passes this form, keyed by the executing assembly's name, to CustomiseUI. A result other
        /// than 1, or any exception, is ignored, and the form keeps its designer text.
        /// </summary>
        private void Localise()
        {
            Shared.CGuiApi objTools = new Shared.CGuiApi();
            Form objFormParent = null;
            string strErrMsg = string.Empty;

            try
            {
                objFormParent = this;
                if (objTools.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref objFormParent, ref strErrMsg) != 1)
                { }
            }
            catch
            { }
        }

    }
}
