/*
 * Builds a settings dialog that reads print and viewer defaults from SYS_CONFIG and a list of
 * paper-size scale factors, shows them in combo boxes, check boxes, a copies spinner, orientation
 * radio buttons and a DevExpress grid, and writes the edited values back with one UPDATE when OK
 * is pressed. The Load handler calls LoadDefaultSettings, which first fills the combo items and
 * then runs both queries through oTools.GetData. Table 0 of the result feeds the grid, and the
 * first row of table 1 sets the other controls. The scale-factor DataSet and a selected row are
 * handed by reference to frmScaleFactor, which is opened either from the button with no row or
 * from a grid double-click with the clicked row.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace Document
{
    public class frmViewerDefaults : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared helper received from the caller; supplies data access, the admin-group flag and
        /// the application name used as every message box caption.
        /// </summary>
        Shared.Tools oTools;
        /// <summary>
        /// Copy of the loaded data: table 0 is the grid source and table 1 holds the SYS_CONFIG
        /// values. It is passed by ref to frmScaleFactor, so that form can replace the instance
        /// this form holds.
        /// </summary>
        DataSet oDsScalefactor = new DataSet();
        /// <summary>
        /// Row handed to frmScaleFactor; null means no grid row was chosen.
        /// </summary>
        System.Data.DataRow oRow = null;
        private System.Windows.Forms.Button btnScalefactor;
        private System.Windows.Forms.ComboBox cboPrintUnits;
        private System.Windows.Forms.Label lblPrintingUnits;
        private System.Windows.Forms.Label lblPageArea;
        private System.Windows.Forms.Label lblDocumentPages;
        private System.Windows.Forms.Label lblNumberofCopies;
        private System.Windows.Forms.ComboBox cboPageArea;
        private System.Windows.Forms.ComboBox cboDocumentPages;
        private System.Windows.Forms.CheckBox chkForceAllColorsBlack;
        private System.Windows.Forms.CheckBox chkOutPutSinglePage;
        private System.Windows.Forms.NumericUpDown nupdNumberOfCopies;
        private System.Windows.Forms.GroupBox gball;
        private DevExpress.XtraGrid.GridControl grdscalefactors;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.Button btnConfigure;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private DevExpress.XtraGrid.Columns.GridColumn SHEET_SIZE;
        private DevExpress.XtraGrid.Columns.GridColumn UNITS;
        private DevExpress.XtraGrid.Columns.GridColumn PER_MILLIMETER;
        private DevExpress.XtraGrid.Columns.GridColumn FILE_TYPE;
        private DevExpress.XtraGrid.Columns.GridColumn SHT_DESC;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private DevExpress.XtraGrid.Columns.GridColumn PEN_NAME;
        private DevExpress.XtraGrid.Columns.GridColumn PEN_ID;
        private System.Windows.Forms.RadioButton rdoLandScape;
        private System.Windows.Forms.RadioButton rdoPortrait;
        private System.Windows.Forms.Label lblOrientation;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent runs before oTools is assigned, so nothing in it may touch oTools.
        /// The Load handler does use it, so the form must be built with a usable tools object
        /// before it is shown.
        /// </summary>
        public frmViewerDefaults(ref Shared.Tools roTools)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            oTools = roTools;
        }

        /// <summary>
        /// The empty catch means any exception while loading, including one from
        /// LoadDefaultSettings, is dropped, and the form opens with whatever controls were filled
        /// before the exception.
        /// </summary>
        private void frmViewerDefaults_Load(object sender, System.EventArgs e)
        {
            try
            {
                LoadDefaultSettings();
                Shared.CWEIManager oWEIManagerForm;
                object rowindow;
                oWEIManagerForm = new Shared.CWEIManager(ref oTools);
                rowindow = this;

                string strEr = string.Empty;
                // Initialise is given the executing module's file name, this form's Name and the
                // form itself as an object reference. The empty branch means its return value does
                // not change anything here.
                if (oWEIManagerForm.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref rowindow, ref strEr) == 1)
                {
                }
            }
            catch { }
        }

        /// <summary>
        /// PrintingUnits must run first, because setting SelectedItem on a DropDownList combo only
        /// selects a value already present in Items; otherwise nothing would match.
        /// </summary>
        private void LoadDefaultSettings()
        {
            PrintingUnits();
            string[] strQueries = new string[2];
            string strErrMsg = string.Empty;
            DataSet oDsData = new DataSet();

            // Joins configured paper sizes to their sheet descriptions. The left join keeps sizes
            // that have no pen setting, and these show PEN_NAME 'Default' and PEN_ID 0 instead of
            // nulls.
            strQueries[0] = " *,SELECT     CONFIG_PRINT_PAPERSIZE.SHEET_SIZE, CONFIG_PRINT_PAPERSIZE.UNITS, CONFIG_PRINT_PAPERSIZE.PER_MILLIMETER, " +
                        " CONFIG_PRINT_PAPERSIZE.FILE_TYPE, DOC_SIZE_MSTR.SHT_DESC , CASE WHEN PSM.PEN_NAME IS NULL THEN 'Default'" +
                        "ELSE PSM.PEN_NAME END AS PEN_NAME " +
                        " , CASE WHEN CONFIG_PRINT_PAPERSIZE.PEN_ID IS NULL THEN 0 ELSE CONFIG_PRINT_PAPERSIZE.PEN_ID END AS PEN_ID " +
                        "   FROM CONFIG_PRINT_PAPERSIZE " +
                        "INNER JOIN DOC_SIZE_MSTR ON CONFIG_PRINT_PAPERSIZE.SHEET_SIZE = DOC_SIZE_MSTR.SHT_SIZE " +
                        "LEFT JOIN PEN_SETTINGS_MSTR PSM ON PSM.PEN_ID = CONFIG_PRINT_PAPERSIZE.PEN_ID ";

            strQueries[1] = " *,SELECT PRINTING_UNITS,PAGE_AREA,DOCUMENT_PAGES,NUMBER_COPIES," +
                                " FORCE_COLOR_TOBLACK,OUTPUT_SINGLE_PAGE,PREVIEW_ORIENTATION FROM SYS_CONFIG";

            // GetData reports failure with -1; any other return takes the success path. The grid
            // binds to the copy, not to oDsData.
            if (oTools.GetData(oTools.Native, strQueries, ref oDsData, ref strErrMsg) != -1)
            {
                oDsScalefactor = oDsData.Copy();

                grdscalefactors.DataSource = oDsScalefactor.Tables[0].DefaultView;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_14") + strErrMsg, oTools.ApplicationName,
                                           MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            if (oDsScalefactor.Tables != null && oDsScalefactor.Tables[1] != null && oDsScalefactor.Tables[1].Rows.Count > 0)
            {
                // Stored codes map as 0 Automatic, 1 Point, 2 Twips. Any other value leaves the
                // combo with no selection.
                if (oDsScalefactor.Tables[1].Rows[0]["PRINTING_UNITS"] != System.DBNull.Value)
                {
                    if (Convert.ToInt32(oDsScalefactor.Tables[1].Rows[0]["PRINTING_UNITS"]) == 0)
                        cboPrintUnits.SelectedItem = Shared.Enumerators.AutoView.PrintingUnits.Automatic;
                    if (Convert.ToInt32(oDsScalefactor.Tables[1].Rows[0]["PRINTING_UNITS"]) == 1)
                        cboPrintUnits.SelectedItem = Shared.Enumerators.AutoView.PrintingUnits.Point;
                    if (Convert.ToInt32(oDsScalefactor.Tables[1].Rows[0]["PRINTING_UNITS"]) == 2)
                        cboPrintUnits.SelectedItem = Shared.Enumerators.AutoView.PrintingUnits.Twips;
                }
                if (oDsScalefactor.Tables[1].Rows[0]["PAGE_AREA"] != System.DBNull.Value)
                {
                    // 1 selects MarginArea and 0 selects PageArea; other codes leave it
                    // unselected.
                    if (Convert.ToInt32(oDsScalefactor.Tables[1].Rows[0]["PAGE_AREA"]) == 1)
                        cboPageArea.SelectedItem = Shared.Enumerators.AutoView.PageArea.MarginArea;
                    else if (Convert.ToInt32(oDsScalefactor.Tables[1].Rows[0]["PAGE_AREA"]) == 0)
                        cboPageArea.SelectedItem = Shared.Enumerators.AutoView.PageArea.PageArea;
                }
                if (oDsScalefactor.Tables[1].Rows[0]["DOCUMENT_PAGES"] != System.DBNull.Value)
                {
                    // 0 selects ALL and 1 selects Composite; other codes leave it unselected.
                    if (Convert.ToInt32(oDsScalefactor.Tables[1].Rows[0]["DOCUMENT_PAGES"]) == 0)
                        cboDocumentPages.SelectedItem = Shared.Enumerators.AutoView.DocumentPages.ALL;
                    else if (Convert.ToInt32(oDsScalefactor.Tables[1].Rows[0]["DOCUMENT_PAGES"]) == 1)
                        cboDocumentPages.SelectedItem = Shared.Enumerators.AutoView.DocumentPages.Composite;
                }

                // NumericUpDown throws when the value lies outside its Minimum and Maximum, so an
                // out-of-range stored count ends loading here.
                if (oDsScalefactor.Tables[1].Rows[0]["NUMBER_COPIES"] != System.DBNull.Value)
                    nupdNumberOfCopies.Value = Convert.ToInt32(oDsScalefactor.Tables[1].Rows[0]["NUMBER_COPIES"]);

                // Only 0 clears the box; any non-zero value, for example 2, checks it.
                if (oDsScalefactor.Tables[1].Rows[0]["FORCE_COLOR_TOBLACK"] != System.DBNull.Value)
                    if (Convert.ToInt32(oDsScalefactor.Tables[1].Rows[0]["FORCE_COLOR_TOBLACK"]) == 0)
                        chkForceAllColorsBlack.Checked = false;
                    else
                        chkForceAllColorsBlack.Checked = true;

                if (oDsScalefactor.Tables[1].Rows[0]["OUTPUT_SINGLE_PAGE"] != System.DBNull.Value)
                    if (Convert.ToInt32(oDsScalefactor.Tables[1].Rows[0]["OUTPUT_SINGLE_PAGE"]) == 0)
                        chkOutPutSinglePage.Checked = false;
                    else
                        chkOutPutSinglePage.Checked = true;

                // Only an exact "P" gives portrait. Lowercase "p", any other text, null or empty
                // all select landscape.
                if (oDsScalefactor.Tables[1].Rows[0]["PREVIEW_ORIENTATION"] != System.DBNull.Value && oDsScalefactor.Tables[1].Rows[0]["PREVIEW_ORIENTATION"].ToString() != string.Empty)
                {
                    if (oDsScalefactor.Tables[1].Rows[0]["PREVIEW_ORIENTATION"].ToString() == "P")
                        rdoPortrait.Checked = true;
                    else
                        rdoLandScape.Checked = true;
                }
                else
                    rdoLandScape.Checked = true;
            }
        }

        /// <summary>
        /// Adds the enum values themselves as items, not strings, so btnOk_Click can cast
        /// SelectedItem back to int. Each call appends again, so calling it twice would list every
        /// option twice.
        /// </summary>
        private void PrintingUnits()
        {
            try
            {
                cboPrintUnits.Items.Add(Shared.Enumerators.AutoView.PrintingUnits.Automatic);
                cboPrintUnits.Items.Add(Shared.Enumerators.AutoView.PrintingUnits.Point);
                cboPrintUnits.Items.Add(Shared.Enumerators.AutoView.PrintingUnits.Twips);

                cboPageArea.Items.Add(Shared.Enumerators.AutoView.PageArea.PageArea);
                cboPageArea.Items.Add(Shared.Enumerators.AutoView.PageArea.MarginArea);

                cboDocumentPages.Items.Add(Shared.Enumerators.AutoView.DocumentPages.ALL);
                cboDocumentPages.Items.Add(Shared.Enumerators.AutoView.DocumentPages.Composite);
            }
            catch { }
        }

        /// <summary>
        /// Clearing oRow stops a row left over from an earlier double-click from being passed, so
        /// frmScaleFactor opens with no row.
        /// </summary>
        private void btnScalefactor_Click(object sender, System.EventArgs e)
        {
            oRow = null;

            frmScaleFactor oFrmscalefactor = new frmScaleFactor(ref oTools, ref oDsScalefactor, ref oRow);
            oFrmscalefactor.ShowDialog();
        }

        private void btnConfigure_Click(object sender, System.EventArgs e)
        {
            // Only members of the admin group may open the sheet-size-to-printer mapping; everyone
            // else gets message M_4846.
            if (oTools.bAdminGroupUser)
            {
                frmSheetSizePrinterMap oFrmSheetSizePrinterMap = new frmSheetSizePrinterMap(ref oTools);
                oFrmSheetSizePrinterMap.ShowDialog();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_4846"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// The two check boxes become 1 or 0 and the orientation becomes "P" or "L", matching the
        /// codes LoadDefaultSettings reads back.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            int iForcecolorBalck = 0;
            int SingleDocument = 0;

            if (chkForceAllColorsBlack.Checked)
                iForcecolorBalck = 1;
            if (chkOutPutSinglePage.Checked)
                SingleDocument = 1;

            string[] strQueries = new string[1];

            int bRet = -1;

            string strErrMsg = string.Empty;

            string[] strqry = new string[1];

            string strOrientation = string.Empty;
            if (rdoPortrait.Checked)
            { strOrientation = "P"; }
            else
            { strOrientation = "L"; }

            try
            {
                // The UPDATE has no WHERE clause, so it applies to every SYS_CONFIG row. If a
                // combo has no selection, casting the null SelectedItem throws, and the catch
                // below shows the message. For example, a stored PRINTING_UNITS of 3 loads no
                // selection, so pressing OK fails until an item is chosen.
                strQueries[0] = " update " +

                                 " SYS_CONFIG set PRINTING_UNITS=" + (int)cboPrintUnits.SelectedItem + ",PAGE_AREA = " + (int)cboPageArea.SelectedItem +
                                ",DOCUMENT_PAGES = " + (int)cboDocumentPages.SelectedItem + ",NUMBER_COPIES =" +
                                Convert.ToInt32(nupdNumberOfCopies.Value) +
                                ",FORCE_COLOR_TOBLACK = " + iForcecolorBalck.ToString() + ",OUTPUT_SINGLE_PAGE=" + SingleDocument.ToString() + " " +
                                "" + ",PREVIEW_ORIENTATION =  N'" + strOrientation + "'";

                bRet = oTools.ExecuteSQL("NATIVE", strQueries, ref strqry, ref strErrMsg);

                // Only a return of 1 counts as success. Any other result leaves the window open
                // and shows the database error message.
                if (bRet != 1)
                {
                    System.Windows.Forms.MessageBox.Show(strErrMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_4372"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // The form closes only after a confirmed save; on error it stays open so the
                    // user can retry.
                    Close();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The first selected row is opened for editing. With no selection the returned array is
        /// empty, so indexing [0] throws and the empty catch ignores the click.
        /// </summary>
        private void grdscalefactors_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView View = grdscalefactors.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

                if (View.GetSelectedRows() != null)
                {
                    oRow = View.GetDataRow(View.GetSelectedRows()[0]);
                    frmScaleFactor oFrmscalefactor = new frmScaleFactor(ref oTools, ref oDsScalefactor, ref oRow);
                    oFrmscalefactor.ShowDialog();
                }
            }
            catch { }
        }

        /// <summary>
        /// Releases designer components before the base Form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);

        }

        /// <summary>
        /// Most captions, sizes and positions come from the form's resource file through
        /// ApplyResources; the code here creates controls, nests them in group boxes, sets grid
        /// column options and hooks the Click, DoubleClick and Load events.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmViewerDefaults));
            this.btnScalefactor = new System.Windows.Forms.Button();
            this.cboPrintUnits = new System.Windows.Forms.ComboBox();
            this.lblPrintingUnits = new System.Windows.Forms.Label();
            this.lblPageArea = new System.Windows.Forms.Label();
            this.lblDocumentPages = new System.Windows.Forms.Label();
            this.lblNumberofCopies = new System.Windows.Forms.Label();
            this.cboPageArea = new System.Windows.Forms.ComboBox();
            this.cboDocumentPages = new System.Windows.Forms.ComboBox();
            this.chkForceAllColorsBlack = new System.Windows.Forms.CheckBox();
            this.chkOutPutSinglePage = new System.Windows.Forms.CheckBox();
            this.nupdNumberOfCopies = new System.Windows.Forms.NumericUpDown();
            this.gball = new System.Windows.Forms.GroupBox();
            this.rdoLandScape = new System.Windows.Forms.RadioButton();
            this.rdoPortrait = new System.Windows.Forms.RadioButton();
            this.lblOrientation = new System.Windows.Forms.Label();
            this.btnConfigure = new System.Windows.Forms.Button();
            this.grdscalefactors = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.SHEET_SIZE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.UNITS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.PER_MILLIMETER = new DevExpress.XtraGrid.Columns.GridColumn();
            this.FILE_TYPE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SHT_DESC = new DevExpress.XtraGrid.Columns.GridColumn();
            this.PEN_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.PEN_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.nupdNumberOfCopies)).BeginInit();
            this.gball.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdscalefactors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnScalefactor
            // 
            resources.ApplyResources(this.btnScalefactor, "btnScalefactor");
            this.btnScalefactor.Name = "btnScalefactor";
            this.btnScalefactor.UseVisualStyleBackColor = true;
            this.btnScalefactor.Click += new System.EventHandler(this.btnScalefactor_Click);
            // 
            // cboPrintUnits
            // 
            this.cboPrintUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrintUnits.FormattingEnabled = true;
            resources.ApplyResources(this.cboPrintUnits, "cboPrintUnits");
            this.cboPrintUnits.Name = "cboPrintUnits";
            // 
            // lblPrintingUnits
            // 
            resources.ApplyResources(this.lblPrintingUnits, "lblPrintingUnits");
            this.lblPrintingUnits.Name = "lblPrintingUnits";
            // 
            // lblPageArea
            // 
            resources.ApplyResources(this.lblPageArea, "lblPageArea");
            this.lblPageArea.Name = "lblPageArea";
            // 
            // lblDocumentPages
            // 
            resources.ApplyResources(this.lblDocumentPages, "lblDocumentPages");
            this.lblDocumentPages.Name = "lblDocumentPages";
            // 
            // lblNumberofCopies
            // 
            resources.ApplyResources(this.lblNumberofCopies, "lblNumberofCopies");
            this.lblNumberofCopies.Name = "lblNumberofCopies";
            // 
            // cboPageArea
            // 
            this.cboPageArea.DisplayMember = "1";
            this.cboPageArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPageArea.FormattingEnabled = true;
            resources.ApplyResources(this.cboPageArea, "cboPageArea");
            this.cboPageArea.Name = "cboPageArea";
            // 
            // cboDocumentPages
            // 
            this.cboDocumentPages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDocumentPages.FormattingEnabled = true;
            resources.ApplyResources(this.cboDocumentPages, "cboDocumentPages");
            this.cboDocumentPages.Name = "cboDocumentPages";
            // 
            // chkForceAllColorsBlack
            // 
            resources.ApplyResources(this.chkForceAllColorsBlack, "chkForceAllColorsBlack");
            this.chkForceAllColorsBlack.Name = "chkForceAllColorsBlack";
            this.chkForceAllColorsBlack.UseVisualStyleBackColor = true;
            // 
            // chkOutPutSinglePage
            // 
            resources.ApplyResources(this.chkOutPutSinglePage, "chkOutPutSinglePage");
            this.chkOutPutSinglePage.Name = "chkOutPutSinglePage";
            this.chkOutPutSinglePage.UseVisualStyleBackColor = true;
            // 
            // nupdNumberOfCopies
            // 
            resources.ApplyResources(this.nupdNumberOfCopies, "nupdNumberOfCopies");
            this.nupdNumberOfCopies.Name = "nupdNumberOfCopies";
            this.nupdNumberOfCopies.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // gball
            // 
            this.gball.Controls.Add(this.rdoLandScape);
            this.gball.Controls.Add(this.rdoPortrait);
            this.gball.Controls.Add(this.lblOrientation);
            this.gball.Controls.Add(this.lblPrintingUnits);
            this.gball.Controls.Add(this.nupdNumberOfCopies);
            this.gball.Controls.Add(this.cboPrintUnits);
            this.gball.Controls.Add(this.chkOutPutSinglePage);
            this.gball.Controls.Add(this.lblPageArea);
            this.gball.Controls.Add(this.chkForceAllColorsBlack);
            this.gball.Controls.Add(this.lblDocumentPages);
            this.gball.Controls.Add(this.cboDocumentPages);
            this.gball.Controls.Add(this.lblNumberofCopies);
            this.gball.Controls.Add(this.cboPageArea);
            resources.ApplyResources(this.gball, "gball");
            this.gball.Name = "gball";
            this.gball.TabStop = false;
            // 
            // rdoLandScape
            // 
            resources.ApplyResources(this.rdoLandScape, "rdoLandScape");
            this.rdoLandScape.Name = "rdoLandScape";
            this.rdoLandScape.TabStop = true;
            this.rdoLandScape.UseVisualStyleBackColor = true;
            // 
            // rdoPortrait
            // 
            resources.ApplyResources(this.rdoPortrait, "rdoPortrait");
            this.rdoPortrait.Name = "rdoPortrait";
            this.rdoPortrait.TabStop = true;
            this.rdoPortrait.UseVisualStyleBackColor = true;
            // 
            // lblOrientation
            // 
            resources.ApplyResources(this.lblOrientation, "lblOrientation");
            this.lblOrientation.Name = "lblOrientation";
            // 
            // btnConfigure
            // 
            resources.ApplyResources(this.btnConfigure, "btnConfigure");
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.UseVisualStyleBackColor = true;
            this.btnConfigure.Click += new System.EventHandler(this.btnConfigure_Click);
            // 
            // grdscalefactors
            // 
            resources.ApplyResources(this.grdscalefactors, "grdscalefactors");
            this.grdscalefactors.MainView = this.gridView1;
            this.grdscalefactors.Name = "grdscalefactors";
            this.grdscalefactors.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.grdscalefactors.DoubleClick += new System.EventHandler(this.grdscalefactors_DoubleClick);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.SHEET_SIZE,
            this.UNITS,
            this.PER_MILLIMETER,
            this.FILE_TYPE,
            this.SHT_DESC,
            this.PEN_NAME,
            this.PEN_ID});
            this.gridView1.GridControl = this.grdscalefactors;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // SHEET_SIZE
            // 
            resources.ApplyResources(this.SHEET_SIZE, "SHEET_SIZE");
            this.SHEET_SIZE.FieldName = "SHEET_SIZE";
            this.SHEET_SIZE.Name = "SHEET_SIZE";
            this.SHEET_SIZE.OptionsColumn.AllowEdit = false;
            this.SHEET_SIZE.OptionsColumn.AllowMove = false;
            this.SHEET_SIZE.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.SHEET_SIZE.OptionsColumn.ShowInCustomizationForm = false;
            this.SHEET_SIZE.OptionsFilter.AllowAutoFilter = false;
            this.SHEET_SIZE.OptionsFilter.AllowFilter = false;
            // 
            // UNITS
            // 
            resources.ApplyResources(this.UNITS, "UNITS");
            this.UNITS.FieldName = "UNITS";
            this.UNITS.Name = "UNITS";
            this.UNITS.OptionsColumn.AllowEdit = false;
            this.UNITS.OptionsColumn.AllowMove = false;
            this.UNITS.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.UNITS.OptionsColumn.ShowInCustomizationForm = false;
            this.UNITS.OptionsFilter.AllowAutoFilter = false;
            this.UNITS.OptionsFilter.AllowFilter = false;
            // 
            // PER_MILLIMETER
            // 
            resources.ApplyResources(this.PER_MILLIMETER, "PER_MILLIMETER");
            this.PER_MILLIMETER.FieldName = "PER_MILLIMETER";
            this.PER_MILLIMETER.Name = "PER_MILLIMETER";
            this.PER_MILLIMETER.OptionsColumn.AllowEdit = false;
            this.PER_MILLIMETER.OptionsColumn.AllowMove = false;
            this.PER_MILLIMETER.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.PER_MILLIMETER.OptionsColumn.ShowInCustomizationForm = false;
            this.PER_MILLIMETER.OptionsFilter.AllowAutoFilter = false;
            this.PER_MILLIMETER.OptionsFilter.AllowFilter = false;
            // 
            // FILE_TYPE
            // 
            resources.ApplyResources(this.FILE_TYPE, "FILE_TYPE");
            this.FILE_TYPE.FieldName = "FILE_TYPE";
            this.FILE_TYPE.Name = "FILE_TYPE";
            this.FILE_TYPE.OptionsColumn.AllowEdit = false;
            this.FILE_TYPE.OptionsColumn.AllowMove = false;
            this.FILE_TYPE.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.FILE_TYPE.OptionsColumn.ShowInCustomizationForm = false;
            this.FILE_TYPE.OptionsFilter.AllowAutoFilter = false;
            this.FILE_TYPE.OptionsFilter.AllowFilter = false;
            // 
            // SHT_DESC
            // 
            resources.ApplyResources(this.SHT_DESC, "SHT_DESC");
            this.SHT_DESC.FieldName = "SHT_DESC";
            this.SHT_DESC.Name = "SHT_DESC";
            this.SHT_DESC.OptionsColumn.AllowEdit = false;
            this.SHT_DESC.OptionsColumn.AllowMove = false;
            this.SHT_DESC.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.SHT_DESC.OptionsColumn.ShowInCustomizationForm = false;
            this.SHT_DESC.OptionsFilter.AllowAutoFilter = false;
            this.SHT_DESC.OptionsFilter.AllowFilter = false;
            // 
            // PEN_NAME
            // 
            resources.ApplyResources(this.PEN_NAME, "PEN_NAME");
            this.PEN_NAME.FieldName = "PEN_NAME";
            this.PEN_NAME.Name = "PEN_NAME";
            this.PEN_NAME.OptionsColumn.AllowEdit = false;
            this.PEN_NAME.OptionsColumn.AllowMove = false;
            this.PEN_NAME.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.PEN_NAME.OptionsColumn.ShowInCustomizationForm = false;
            this.PEN_NAME.OptionsFilter.AllowAutoFilter = false;
            this.PEN_NAME.OptionsFilter.AllowFilter = false;
            // 
            // PEN_ID
            // 
            resources.ApplyResources(this.PEN_ID, "PEN_ID");
            this.PEN_ID.Name = "PEN_ID";
            this.PEN_ID.OptionsColumn.AllowEdit = false;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.grdscalefactors);
            this.groupBox1.Controls.Add(this.btnScalefactor);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox1);
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Controls.Add(this.gball);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // frmViewerDefaults
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnConfigure);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmViewerDefaults";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmViewerDefaults_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nupdNumberOfCopies)).EndInit();
            this.gball.ResumeLayout(false);
            this.gball.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdscalefactors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
