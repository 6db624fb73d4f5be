/*
 * A dialog for viewing and editing per-color pen widths, grouped into named pen sets kept in the
 * PEN_SETTINGS_MSTR and PEN_SETTINGS tables, with PEN_SETTINGS_DEFAULT supplying the defaults.
 * Loading fills the pen combo with the saved sets plus a synthetic "Default" entry whose id is 0,
 * and binds the default widths to the grid. Picking a set loads its widths, filling colors it
 * lacks from the defaults. The units combo converts the grid's widths between inches and
 * millimeters in place, and saving converts them back to inches before rewriting the rows.
 * oDsCurPenSettings is the one dataset the grid, calculate and SavePen all work on, so each reload
 * must rebind the grid and reapply the unit conversion.
 */
namespace Document
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.Reflection;
    using System.Windows.Forms;
    using Shared;

    public class frmConfigurepensettings : Form
    {
        private Panel panel1;
        private GroupBox groupBox1;
        private ComboBox cboPens;
        private GroupBox groupBox3;
        private GroupBox groupBox2;
        private Label label1;
        private ComboBox cboUnits;
        private Button btnReset;
        private Button btnCancel;
        private Button btnDelete;
        private Button btnSave;
        private Button btnSaveAs;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.GridControl grdPenDetails;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraGrid.Columns.GridColumn PEN_WIDTH;
        private DevExpress.XtraGrid.Columns.GridColumn COLOR_INDEX;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private GroupBox groupBox4;
        private GroupBox groupBox5;

        /// <summary>
        /// Shared helper, passed in by the caller, used for every query, statement, id allocation
        /// and error log.
        /// </summary>
        private Tools oTools = null;
        /// <summary>
        /// Default widths, one row per COLOR_INDEX, all tagged PEN_ID 0. They are never bound
        /// directly, so a fresh copy can be taken whenever Default is chosen or a set is deleted.
        /// </summary>
        private DataSet oDsPenDefaults = new DataSet();
        /// <summary>
        /// Backing table of cboPens. SavePen adds a row when it creates a pen, and btnDelete_Click
        /// removes one.
        /// </summary>
        private DataSet oDsPens = new DataSet();
        /// <summary>
        /// The set bound to the grid. Its PEN_WIDTH values are in whichever unit cboUnits currently
        /// shows, not necessarily in the stored inches.
        /// </summary>
        private DataSet oDsCurPenSettings = new DataSet();

        private System.ComponentModel.IContainer components = null;

        public frmConfigurepensettings(ref Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        #region private methods

        /// <summary>
        /// LoadDetails binds the data before the units items exist. Setting SelectedIndex in code
        /// does not raise SelectionChangeCommitted, so no conversion runs and the grid starts in
        /// inches. Save and Delete start disabled because Default is selected. Any failure is
        /// logged and swallowed without a message.
        /// </summary>
        private void frmConfigurepensettings_Load(object sender, EventArgs e)
        {
            try
            {
                LoadDetails();
                btnSave.Enabled = false;
                btnDelete.Enabled = false;

                cboUnits.Items.Add("Inches");
                cboUnits.Items.Add("Millimeters");
                cboUnits.SelectedIndex = 0;

                CWEIManager oWEIManager = new CWEIManager(ref oTools);
                object oForm = this;
                string sErr = string.Empty;
                oWEIManager.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oForm, ref sErr);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmConfigurepensettings_Load", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns 1 on success, or -1 or GetData's own code on failure, after showing the user a
        /// message itself.
        /// </summary>
        private int LoadDetails()
        {
            string[] arrsStatements = new string[1];
            DataSet ods = new DataSet();
            string sErr = string.Empty;
            int iRet = -1;

            try
            {
                // Two result sets separated by ';'. The first is the pen list, with a literal id 0
                // "Default" row unioned in. The second is the defaults, with PEN_WIDTH_MIL derived
                // as width × 25.4; for example, 0.5 gives 12.7.
                arrsStatements[0] = "*, SELECT 0 PEN_ID , 'Default' PEN_NAME  UNION  SELECT PEN_ID , PEN_NAME FROM PEN_SETTINGS_MSTR  ; SELECT 0 PEN_ID ,COLOR_INDEX , PEN_WIDTH , PEN_WIDTH * 25.4 PEN_WIDTH_MIL  FROM PEN_SETTINGS_DEFAULT ";

                iRet = oTools.GetData(oTools.Native, arrsStatements, ref ods, ref sErr);

                if (iRet != 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return iRet;
                }

                // Both result sets are required; getting only one is treated as a failure.
                if (ods == null || ods.Tables.Count < 2)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_5984"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    iRet = -1;

                    return iRet;
                }

                //As data set cannot be assigend to component of other data set, for safety we are Copying
                oDsPenDefaults = new DataSet();
                oDsPens = new DataSet();
                oDsPens.Tables.Add(ods.Tables[0].Copy());
                oDsPenDefaults.Tables.Add(ods.Tables[1].Copy());

                cboPens.DataSource = oDsPens.Tables[0];
                cboPens.ValueMember = "PEN_ID";
                cboPens.DisplayMember = "PEN_NAME";

                //Load default
                oDsCurPenSettings = new DataSet();
                // The empty DataSet created just above is replaced at once. Copy duplicates the
                // rows, so grid edits do not reach oDsPenDefaults.
                oDsCurPenSettings = oDsPenDefaults.Copy();

                grdPenDetails.DataSource = oDsCurPenSettings.Tables[0].DefaultView;

                iRet = 1;
                return iRet;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "LoadDetails", this.Name, " Document");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                iRet = -1;
                return iRet;
            }
            finally
            {
                ods = null;
                arrsStatements = null;
            }
        }

        /// <summary>
        /// Raised only by a user pick, not when SelectedValue is set in code, which is why
        /// btnDelete_Click repeats this reload by hand.
        /// </summary>
        private void cboPens_SelectionChangeCommitted(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            int iRet = -1;
            int iPenId = -1;

            try
            {
                if (cboPens.SelectedIndex < 0)
                {
                    return;
                }

                // If parsing fails, TryParse yields 0, so an unreadable value is handled like the
                // Default entry.
                int.TryParse(cboPens.SelectedValue.ToString(), out iPenId);

                // Choosing Default discards any unsaved edits by taking a new copy of the
                // defaults.
                if (iPenId == 0)//user has select default
                {
                    btnSave.Enabled = false;
                    btnDelete.Enabled = false;
                    oDsCurPenSettings = new DataSet();
                    oDsCurPenSettings.Tables.Add(oDsPenDefaults.Tables[0].Copy());
                }
                else
                {
                    btnSave.Enabled = true;
                    btnDelete.Enabled = true;

                    iRet = GetPensDetails(iPenId, ref oDsCurPenSettings, ref sErr);

                    if (iRet != 1)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }

                // Rebinding is needed every time because oDsCurPenSettings now refers to a new
                // DataSet.
                grdPenDetails.DataSource = oDsCurPenSettings.Tables[0].DefaultView;

                // Freshly loaded widths are in inches. With Millimeters selected, calculate scales
                // them so the display matches the combo; for example, 0.02 becomes 0.508.
                if (cboUnits.SelectedIndex != 0)
                {
                    calculate();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "LoadDetails", this.Name, " Document");
                }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void cboPens_SelectedValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clears the width of the first selected row. SavePen skips rows with a null width, so
        /// saving drops that color from PEN_SETTINGS, and on the next load GetPensDetails fills it
        /// from the defaults again. With no row selected, the exception from indexes[0] is
        /// swallowed silently.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                int[] indexes = (grdPenDetails.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();

                (grdPenDetails.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(indexes[0])["PEN_WIDTH"] = DBNull.Value;

            }
            catch { }
        }

        /// <summary>
        /// Overwrites the selected pen's stored widths; the Default entry (id 0) cannot be saved
        /// over.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            int iPenId = -1;
            string sErr = string.Empty;

            try
            {
                if (cboPens.SelectedIndex < 0)
                {
                    return;
                }

                int.TryParse(cboPens.SelectedValue.ToString(), out iPenId);

                if (iPenId == 0)
                {
                    return; // cannot save the default
                }

                // SavePen signals failure with a value below 1 and fills sErr.
                if (SavePen(iPenId, string.Empty, oDsCurPenSettings, ref sErr) < 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3194"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "LoadDetails", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Asks for a name in frmPenSaving, then passes id -1 so SavePen allocates a new id and
        /// inserts a master row. The new pen joins the combo but does not become the selection.
        /// </summary>
        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            frmPenSaving frmPen = new frmPenSaving(ref oTools);
            string sErr = string.Empty;

            try
            {
                frmPen.ShowDialog();

                if (frmPen.Save && frmPen.Name != string.Empty)
                {
                    if (SavePen(-1, frmPen.Name, oDsCurPenSettings, ref sErr) < 1)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3194"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "LoadDetails", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                frmPen = null;
            }
        }

        /// <summary>
        /// Removes the selected pen, child width rows first and then the master row, sent together
        /// in one ExecuteSQL call.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            int iPenId = -1;
            string sErr = string.Empty;

            string[] arrsStmts = new string[2];
            string[] arrsRetIds = new string[2];

            int iRet = -1;

            try
            {
                if (cboPens.SelectedIndex < 0)
                {
                    return;
                }

                int.TryParse(cboPens.SelectedValue.ToString(), out iPenId);

                if (iPenId == 0)
                {
                    return; // cannot delete the default
                }

                arrsStmts = new string[2];
                arrsStmts[0] = "DELETE PEN_SETTINGS WHERE PEN_ID = " + iPenId;
                arrsStmts[1] = "DELETE PEN_SETTINGS_MSTR WHERE PEN_ID = " + iPenId;

                iRet = oTools.ExecuteSQL(oTools.Native, arrsStmts, ref arrsRetIds, ref sErr);

                if (iRet != 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                else
                {
                    // Delete only marks the row, and AcceptChanges then removes it from the
                    // combo's table.
                    DataRow[] odRow = oDsPens.Tables[0].Select("PEN_ID = " + cboPens.SelectedValue.ToString());
                    odRow[0].Delete();
                    oDsPens.AcceptChanges();

                    // Selecting Default in code raises no SelectionChangeCommitted, so the
                    // defaults are reloaded, converted and the buttons disabled explicitly below.
                    cboPens.SelectedValue = 0;

                    oDsCurPenSettings = oDsPenDefaults.Copy();
                    grdPenDetails.DataSource = oDsCurPenSettings.Tables[0].DefaultView;

                    if (cboUnits.SelectedIndex != 0)
                    {
                        calculate();
                    }

                    btnSave.Enabled = false;
                    btnDelete.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "LoadDetails", this.Name, " Document");
                }
                catch { }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Converts the current grid values to the newly chosen unit through calculate.
        /// </summary>
        private void cboUnits_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                calculate();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cboUnits_SelectionChangeCommitted", this.Name, " Document");
                }
                catch { }
            }
        }

        private void cboUnits_SelectedValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Replaces roDsPensettings with one table of COLOR_INDEX, PEN_WIDTH and PEN_WIDTH_MIL. The
        /// pen's saved rows come first, then default rows for every color the pen has no row for.
        /// Unlike the defaults table, it has no PEN_ID column. Returns 1 on success.
        /// </summary>
        private int GetPensDetails(int vipenId, ref DataSet roDsPensettings, ref string rsErr)
        {
            roDsPensettings = new DataSet();
            string[] arrsStatements = new string[1];
            string sErr = string.Empty;
            int iRet = -1;

            try
            {
                arrsStatements[0] = "*,SELECT PS.COLOR_INDEX,PS.PEN_WIDTH, PEN_WIDTH * 25.4 PEN_WIDTH_MIL  FROM PEN_SETTINGS PS WHERE  PS.PEN_ID =  " + vipenId +
                    " UNION  SELECT PD.COLOR_INDEX,PD.PEN_WIDTH ,PEN_WIDTH * 25.4 PEN_WIDTH_MIL  FROM PEN_SETTINGS_DEFAULT PD  WHERE COLOR_INDEX NOT IN (SELECT PS.COLOR_INDEX  FROM PEN_SETTINGS PS  WHERE  PS.PEN_ID = " + vipenId + " )";

                iRet = oTools.GetData(oTools.Native, arrsStatements, ref roDsPensettings, ref sErr);

                // The detail GetData put in the local sErr is dropped in favour of the generic
                // M_5984 text.
                if (iRet != 1)
                {
                    rsErr = WMsg.MsgManager.GetMessage("M_5984");
                    return iRet;
                }

                if (roDsPensettings == null || roDsPensettings.Tables.Count < 1)
                {
                    rsErr = WMsg.MsgManager.GetMessage("M_5984");

                    iRet = -1;
                    return iRet;
                }

                return iRet;

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "LoadDetails", this.Name, " Document");
                }
                catch { }
                rsErr = ex.Message;

                iRet = -1;
                return iRet;
            }
        }

        /// <summary>
        /// vipenId below 0 means a new pen: an id is drawn from the NEXT_PEN_ID counter in
        /// SYS_COUNTERS and a master row is inserted. It works on a copy of the table so that unit
        /// conversion for storage leaves the grid's displayed values alone.
        /// </summary>
        private int SavePen(int vipenId, string sPenName, DataSet roDsPensettings, ref string rsErr)
        {
            string[] arrsStatements = null;
            string[] arrsRetIds = null;
            DataSet objDs = new DataSet();
            double dPenWidth = -1;

            int iRet = -1;
            bool bNewPen = false;

            try
            {
                if (vipenId < 0)
                {
                    iRet = oTools.GetNextID("NEXT_PEN_ID", "SYS_COUNTERS", ref vipenId, ref rsErr);

                    if (iRet != 1)
                    {
                        return iRet;
                    }

                    bNewPen = true;
                }
                objDs.Tables.Add(roDsPensettings.Tables[0].Copy());

                // With Millimeters shown, widths are divided back to inches before saving; for
                // example, 12.7 becomes 0.5. A zero width is kept as 0.
                if (cboUnits.SelectedIndex != 0)
                {
                    foreach (DataRow dr in objDs.Tables[0].Rows)
                    {
                        if (dr["PEN_WIDTH"] != DBNull.Value && dr["PEN_WIDTH"].ToString() != string.Empty)
                        {
                            double.TryParse(dr["PEN_WIDTH"].ToString(), out dPenWidth);

                            if (dPenWidth != 0)
                            {
                                dr["PEN_WIDTH"] = (dPenWidth / 25.4);
                            }
                        }
                    }

                    oDsCurPenSettings.AcceptChanges();
                }

                // Only rows that still have a width are written, so cleared rows fall back to the
                // defaults.
                DataRow[] odRows = objDs.Tables[0].Select("PEN_WIDTH IS NOT NULL");

                if (odRows != null && odRows.Length > 0)
                {
                    // Slot 0 holds the master insert, slot 1 the delete of old widths, then one
                    // insert per row. For example, 3 widths need 5 slots. For an existing pen,
                    // slot 0 is left null.
                    arrsStatements = new string[odRows.Length + 2];

                    if (bNewPen)
                    {
                        // The name goes through oTools.CompileSQL and is written as an N'' Unicode
                        // literal.
                        arrsStatements[0] = "INSERT INTO PEN_SETTINGS_MSTR ( PEN_ID , PEN_NAME)VALUES (" + vipenId + ", N'" + oTools.CompileSQL(sPenName) + "')";
                    }

                    arrsStatements[1] = "DELETE PEN_SETTINGS WHERE PEN_ID = " + vipenId;

                    int iIndex = 2;

                    foreach (DataRow dr in odRows)
                    {
                        // InvariantCulture keeps the decimal point as '.' whatever the user's
                        // locale, so 0.5 never becomes "0,5" in the SQL.
                        arrsStatements[iIndex] = "INSERT INTO PEN_SETTINGS (PEN_ID , COLOR_INDEX , PEN_WIDTH )VALUES (" + vipenId + "," + Convert.ToString(dr["COLOR_INDEX"], CultureInfo.InvariantCulture) + "," + Convert.ToString(dr["PEN_WIDTH"], CultureInfo.InvariantCulture) + ")";

                        iIndex++;
                    }

                    iRet = oTools.ExecuteSQL(oTools.Native, arrsStatements, ref arrsRetIds, ref rsErr);

                    // A successful new pen is added to the combo's table so it can be picked
                    // without reloading.
                    if (iRet == 1 & bNewPen)
                    {
                        DataRow dtr = oDsPens.Tables[0].NewRow();
                        dtr["PEN_ID"] = vipenId;
                        dtr["PEN_NAME"] = sPenName;

                        oDsPens.Tables[0].Rows.Add(dtr);
                    }
                    return iRet;

                }
                else
                {
                    // With no widths left, a new pen still gets its master row. For an existing
                    // pen nothing is executed, its stored rows are left as they are, and 1 is
                    // returned.
                    if (bNewPen)
                    {
                        arrsStatements = new string[2];
                        arrsStatements[0] = "INSERT INTO PEN_SETTINGS_MSTR ( PEN_ID , PEN_NAME)VALUES (" + vipenId + ", N'" + oTools.CompileSQL(sPenName) + "')";
                        arrsStatements[1] = "DELETE PEN_SETTINGS WHERE PEN_ID= " + vipenId;

                        iRet = oTools.ExecuteSQL(oTools.Native, arrsStatements, ref arrsRetIds, ref rsErr);

                        if (iRet == 1 & bNewPen)
                        {
                            DataRow dtr = oDsPens.Tables[0].NewRow();
                            dtr["PEN_ID"] = vipenId;
                            dtr["PEN_NAME"] = sPenName;

                            oDsPens.Tables[0].Rows.Add(dtr);
                        }

                        return iRet;
                    }
                    else
                    {
                        iRet = 1;
                        return iRet;
                    }
                }

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SavePen", this.Name, " Document");
                }
                catch { }

                rsErr = ex.Message;
                iRet = -1;
                return iRet;
            }
        }

        /// <summary>
        /// Converts every non-empty PEN_WIDTH in place: ×25.4 when Millimeters (index 1) is
        /// selected, ÷25.4 otherwise. It assumes the values are currently in the other unit, so
        /// each call must follow a real unit flip or a fresh inch load; for example, 0.5 → 12.7 →
        /// 0.5. AcceptChanges then clears the edit state of the rows.
        /// </summary>
        private void calculate()
        {
            try
            {
                double dPenWidth = -1;

                if (cboUnits.SelectedIndex == 1)//Millmeters
                {
                    foreach (DataRow dr in oDsCurPenSettings.Tables[0].Rows)
                    {
                        if (dr["PEN_WIDTH"] != DBNull.Value && dr["PEN_WIDTH"].ToString() != string.Empty)
                        {
                            // A value that fails to parse becomes 0 here, and that 0 is what gets
                            // written back.
                            double.TryParse(dr["PEN_WIDTH"].ToString(), out dPenWidth);
                            dr["PEN_WIDTH"] = (dPenWidth * 25.4);
                        }
                    }

                    oDsCurPenSettings.AcceptChanges();
                }
                else //Inches
                {
                    foreach (DataRow dr in oDsCurPenSettings.Tables[0].Rows)
                    {

                        if (dr["PEN_WIDTH"] != DBNull.Value && dr["PEN_WIDTH"].ToString() != string.Empty)
                        {
                            double.TryParse(dr["PEN_WIDTH"].ToString(), out dPenWidth);

                            if (dPenWidth != 0)
                            {
                                dr["PEN_WIDTH"] = (dPenWidth / 25.4);
                            }
                        }
                    }

                    oDsCurPenSettings.AcceptChanges();
                }

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "cboUnits_SelectionChangeCommitted", this.Name, " Document");
                }
                catch { }
            }
        }

        #endregion

        /// <summary>
        /// Disposes designer-created components before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the controls. In the grid, PEN_WIDTH is edited through a spin editor
        /// limited to 8 characters and ±9999999 (the last int of the decimal is a sign flag), while
        /// COLOR_INDEX is read-only. Both grid columns bind by FieldName to the columns loaded into
        /// oDsCurPenSettings.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfigurepensettings));
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cboUnits = new System.Windows.Forms.ComboBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.grdPenDetails = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.PEN_WIDTH = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.COLOR_INDEX = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cboPens = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPenDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.groupBox4);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnReset);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.cboUnits);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cboUnits
            // 
            this.cboUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboUnits.FormattingEnabled = true;
            resources.ApplyResources(this.cboUnits, "cboUnits");
            this.cboUnits.Name = "cboUnits";
            this.cboUnits.SelectionChangeCommitted += new System.EventHandler(this.cboUnits_SelectionChangeCommitted);
            this.cboUnits.SelectedValueChanged += new System.EventHandler(this.cboUnits_SelectedValueChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.grdPenDetails);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // grdPenDetails
            // 
            resources.ApplyResources(this.grdPenDetails, "grdPenDetails");
            this.grdPenDetails.MainView = this.gridView1;
            this.grdPenDetails.Name = "grdPenDetails";
            this.grdPenDetails.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEdit1});
            this.grdPenDetails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gridView2});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.PEN_WIDTH,
            this.COLOR_INDEX});
            this.gridView1.GridControl = this.grdPenDetails;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // PEN_WIDTH
            // 
            resources.ApplyResources(this.PEN_WIDTH, "PEN_WIDTH");
            this.PEN_WIDTH.ColumnEdit = this.repositoryItemSpinEdit1;
            this.PEN_WIDTH.FieldName = "PEN_WIDTH";
            this.PEN_WIDTH.Name = "PEN_WIDTH";
            this.PEN_WIDTH.OptionsColumn.AllowMove = false;
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.MaxLength = 8;
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.MinValue = new decimal(new int[] {
            9999999,
            0,
            0,
            -2147483648});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // COLOR_INDEX
            // 
            resources.ApplyResources(this.COLOR_INDEX, "COLOR_INDEX");
            this.COLOR_INDEX.FieldName = "COLOR_INDEX";
            this.COLOR_INDEX.Name = "COLOR_INDEX";
            this.COLOR_INDEX.OptionsColumn.AllowEdit = false;
            this.COLOR_INDEX.OptionsColumn.AllowMove = false;
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.grdPenDetails;
            this.gridView2.Name = "gridView2";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cboPens);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cboPens
            // 
            this.cboPens.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPens.FormattingEnabled = true;
            resources.ApplyResources(this.cboPens, "cboPens");
            this.cboPens.Name = "cboPens";
            this.cboPens.SelectionChangeCommitted += new System.EventHandler(this.cboPens_SelectionChangeCommitted);
            this.cboPens.SelectedValueChanged += new System.EventHandler(this.cboPens_SelectedValueChanged);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnSaveAs
            // 
            resources.ApplyResources(this.btnSaveAs, "btnSaveAs");
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView3;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView3});
            // 
            // gridView3
            // 
            this.gridView3.GridControl = this.gridControl1;
            this.gridView3.Name = "gridView3";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.panel1);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // frmConfigurepensettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmConfigurepensettings";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmConfigurepensettings_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPenDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
