/*
 * Edits the watermark settings kept for each document status. On load, LoadData asks
 * oTools.GetData for three result sets in oDsData: statuses, watermark properties, and the stored
 * settings joined to their status description. It binds the first two to combo boxes, and
 * SetValues fills the editing controls from the settings row for the chosen status, or from fixed
 * defaults. SaveSettings deletes that status's stored row and inserts one built from the controls
 * in a single oTools.ExecuteSQL call, and OK closes the dialog only if bSaveFailed stays false.
 * Every event handler catches its exceptions, passes them to oTools.ErrorLog and ignores any
 * failure of the logging call itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace Document
{
    public class frmWaterMark : Form
    {
        #region "-------------------------- Variables -------------------------- "

        /// <summary>
        /// Holds the GetData results by index: table 0 statuses, table 1 watermark properties,
        /// table 2 stored settings. Only LoadData fills it, and SetValues reads table 2 from it on
        /// each status change.
        /// </summary>
        DataSet oDsData = new DataSet();
        /// <summary>
        /// Set by the constructor and used for queries, statement execution, text escaping in
        /// CompileSQL and error logging.
        /// </summary>
        Shared.Tools oTools;
        /// <summary>
        /// Set when the last save failed, so OK keeps the dialog open.
        /// </summary>
        bool bSaveFailed = false;

        #endregion

        #region "-------------------------- User defined Methods -------------------------- "

        /// <summary>
        /// Constructor Code.
        /// </summary>
        /// <param name="roTools"></param>
        public frmWaterMark(ref Shared.Tools roTools)
        {
            // The Load handler is wired here but runs only when the form is shown, after oTools
            // below is assigned.
            InitializeComponent();
            oTools = roTools;
        }

        #endregion

        #region "-------------------------- Event Methods -------------------------- "

        private void btnSelectFont_Click(object sender, System.EventArgs e)
        {
            try
            {
                PickFont();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmWaterMark_btnSelectFont_Click", this.Name, " Document");
                }
                catch { }
            }
        }
        /// <summary>
        /// Shows a new FontDialog each time and leaves every field unchanged on Cancel. The style
        /// is stored as FontStyle text, for example "Bold, Italic". Convert.ToInt32 on the float
        /// size rounds to the nearest whole number, with halves going to the even neighbour: 10.5
        /// becomes 10 and 11.5 becomes 12. nudWMFontSize keeps the default Maximum of 100, so
        /// choosing 120 pt throws at the size line after name and style are already updated; the
        /// catch logs it.
        /// </summary>
        private void PickFont()
        {
            try
            {
                FontDialog dlg = new FontDialog();
                dlg.FontMustExist = true;
                dlg.AllowScriptChange = false;
                dlg.ShowEffects = false;

                if (dlg.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                txtFontName.Text = dlg.Font.Name;
                txtWMFontStyle.Text = dlg.Font.Style.ToString();
                nudWMFontSize.Value = (decimal)Convert.ToInt32(dlg.Font.Size);

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmWaterMark_PickFont", this.Name, " Document");
                }
                catch { }

            }
        }

        /// <summary>
        /// Mirrors the trackbar value (0 to 100) into the disabled txtOpacity, which is the field
        /// SaveSettings parses. Scroll fires only on user movement, so SetValues sets both controls
        /// itself.
        /// </summary>
        private void tbOpacity_Scroll(object sender, EventArgs e)
        {
            try
            {
                txtOpacity.Text = tbOpacity.Value.ToString();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmWaterMark_tbOpacity_Scroll", this.Name, " Document");
                }
                catch { }

            }
        }

        private void frmWaterMark_Load(object sender, System.EventArgs e)
        {
            try
            {
                LoadData();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmWaterMark_frmWaterMark_Load", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Fills three of the five query slots and passes the whole array to GetData. The later
        /// code expects one result table per filled slot, in the same order.
        /// </summary>
        private void LoadData()
        {
            try
            {
                String[] pSearchSQLS = new String[5];
                String sMessage = String.Empty;
                Int32 iRet = 0;



                pSearchSQLS[0] = String.Format("*, SELECT STATUS_TYPE_ID , STATUS_DESC FROM DOCUMENT_STATUS_TYPE");
                pSearchSQLS[1] = String.Format("*, SELECT WM_PROPERTY_ID , WM_PROPERTY_DESC FROM WATERMARK_PROPERTIES");
                pSearchSQLS[2] = String.Format("*, SELECT FONT_NAME,FONT_SIZE,FONT_STYLE, FONT_COLOR,TEXT,POSITION,ALIGNMENT,OPACITY,DT.STATUS_DESC FROM WATERMARK_SETTING WM" +
                                               " INNER JOIN DOCUMENT_STATUS_TYPE DT ON DT.STATUS_TYPE_ID=WM.STATUS_TYPE_ID");


                iRet = oTools.GetData(oTools.Native, pSearchSQLS, ref oDsData, ref sMessage);

                // Each binding is guarded by its own table count, so a missing or empty result set
                // leaves that combo unbound.
                if (oDsData != null && oDsData.Tables.Count > 0 && oDsData.Tables[0].Rows.Count > 0)
                {
                    cboDocumentStatus.DataSource = oDsData.Tables[0];
                    cboDocumentStatus.DisplayMember = "STATUS_DESC";
                    cboDocumentStatus.ValueMember = "STATUS_TYPE_ID";

                }
                if (oDsData != null && oDsData.Tables.Count > 1 && oDsData.Tables[1].Rows.Count > 0)
                {
                    cboProperties.DataSource = oDsData.Tables[1];
                    cboProperties.DisplayMember = "WM_PROPERTY_DESC";
                    cboProperties.ValueMember = "WM_PROPERTY_ID";
                }

                // Selecting Footer raises cboPstn_SelectedIndexChanged, which fills cboAlign. That
                // must happen before SetValues, because a DropDownList combo accepts only text
                // that matches one of its items.
                cboPstn.SelectedIndex = 2;
                SetValues();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmWaterMark_FormLoad", this.Name, " Document");
                }
                catch { }
            }
        }
        /// <summary>
        /// Uses the first row of table 2 whose STATUS_DESC equals the selected status. If no row
        /// matches, or table 2 is missing or empty, it uses the default values instead. A failing
        /// conversion stops partway, so the fields set before it keep their new values and the
        /// later ones keep their old ones.
        /// </summary>
        private void SetValues()
        {
            try
            {
                if (oDsData != null && oDsData.Tables.Count > 2 && oDsData.Tables[2].Rows.Count > 0)
                {
                    string selexpress = string.Empty;
                    if (cboDocumentStatus.Text.Length > 0)
                        selexpress = "STATUS_DESC ='" + cboDocumentStatus.Text.Replace("'", "''") + "'";
                    else
                        selexpress = "STATUS_DESC ='Work in progress'";

                    DataRow[] diliveryRows = oDsData.Tables[2].Select(selexpress);
                    if (diliveryRows != null && diliveryRows.Length != 0)
                    {
                        txtFontName.Text = diliveryRows[0]["FONT_NAME"].ToString();
                        txtOpacity.Text = diliveryRows[0]["OPACITY"].ToString();
                        txtText.Text = diliveryRows[0]["TEXT"].ToString();
                        txtWMFontStyle.Text = diliveryRows[0]["FONT_STYLE"].ToString();
                        // FONT_COLOR holds an OLE colour integer, the same form SaveSettings
                        // writes with ColorTranslator.ToOle. A null value makes Convert.ToInt32
                        // throw, which ends in the catch.
                        cpWMfontColor.Color = ColorTranslator.FromOle(Convert.ToInt32(diliveryRows[0]["FONT_COLOR"]));
                        nudWMFontSize.Value = Convert.ToDecimal(diliveryRows[0]["FONT_SIZE"]);
                        // Position is set before alignment because changing the position rebuilds
                        // the cboAlign list and resets its selection.
                        cboPstn.Text = diliveryRows[0]["POSITION"].ToString();
                        cboAlign.Text = diliveryRows[0]["ALIGNMENT"].ToString();
                        // tbOpacity accepts only 0 to 100; a stored value outside that range
                        // throws here after the text box has already been set.
                        tbOpacity.Value = int.Parse(diliveryRows[0]["OPACITY"].ToString());
                    }
                    else
                    {
                        txtFontName.Text = "Calibri";
                        txtWMFontStyle.Text = "Normal";
                        nudWMFontSize.Value = 12;
                        cpWMfontColor.Color = ColorTranslator.FromOle(Convert.ToInt32("8421504"));
                        txtText.Text = "";
                        // If the index is already 2, no SelectedIndexChanged fires and cboAlign
                        // keeps its current items and selection.
                        cboPstn.SelectedIndex = 2;
                        txtOpacity.Text = "100";
                        tbOpacity.Value = 100;
                    }

                }
                else
                {
                    txtFontName.Text = "Calibri";
                    txtWMFontStyle.Text = "Normal";
                    nudWMFontSize.Value = 12;
                    cpWMfontColor.Color = ColorTranslator.FromOle(Convert.ToInt32("8421504"));
                    txtText.Text = "";
                    cboPstn.SelectedIndex = 2;
                    txtOpacity.Text = "100";
                    tbOpacity.Value = 100;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmWaterMark_SetValues", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Index 0 (Middle of page) offers Horizontal and Diagonal; indexes 1 and 2 (Header,
        /// Footer) offer Center, Left and Right. Each rebuild selects the first item, so an earlier
        /// alignment choice is lost. Index -1 leaves the list unchanged.
        /// </summary>
        private void cboPstn_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (cboPstn.SelectedIndex == 0)
                {
                    cboAlign.Items.Clear();
                    cboAlign.Items.Add("Horizontal");
                    cboAlign.Items.Add("Diagonal");
                    cboAlign.SelectedIndex = 0;
                }
                if (cboPstn.SelectedIndex == 1 || cboPstn.SelectedIndex == 2)
                {
                    cboAlign.Items.Clear();
                    cboAlign.Items.Add("Center");
                    cboAlign.Items.Add("Left");
                    cboAlign.Items.Add("Right");
                    cboAlign.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmWaterMark_cboPstn_SelectedIndexChanged", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Appends the selected property as a "&lt;&lt;name&gt;&gt;" token. Nothing is inserted
        /// while the first property is selected.
        /// </summary>
        private void btnInsertTrans_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtText.Text == "" && cboProperties.SelectedIndex != 0)
                    txtText.Text = "<<" + cboProperties.Text + ">>";
                else if (txtText.Text.Length < 256 && cboProperties.SelectedIndex != 0)
                {
                    String sTempStr = String.Empty;
                    sTempStr = txtText.Text;
                    txtText.Text = txtText.Text + "<<" + cboProperties.Text + ">>";

                    // MaxLength limits only typing, not assignments in code, so the length is
                    // checked by hand. For example, 250 characters plus "<<Author>>" (10) gives
                    // 260, so the text goes back to its 250 characters. Text already at 256 skips
                    // the else-if branch entirely.
                    if (txtText.Text.Length > 256) // if it exceeds the maxLength of txtText.Text, loses the last added item
                        txtText.Text = sTempStr;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmWaterMark_btnInsertTrans_Click", this.Name, " Document");
                }
                catch { }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveSettings();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmWaterMark_btnSave_Click", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Sends the delete and the insert together in one ExecuteSQL call, so the stored row for a
        /// status is replaced rather than added to. Any return value other than 1 counts as failure
        /// and is rethrown with the returned message so it reaches the catch.
        /// </summary>
        private void SaveSettings()
        {
            try
            {

                String[] pSearchSQLS = new String[5];
                String sMessage = String.Empty;
                String[] pErrMsgs = new String[1];
                Int32 iRet = 0;
                // Cleared at the start so an earlier failure doesn't keep OK from closing after a
                // later successful save.
                bSaveFailed = false;

                // Quotes are doubled for SQL string literals; the watermark text goes through
                // oTools.CompileSQL instead.
                pSearchSQLS[0] = "DELETE FROM WATERMARK_SETTING WHERE STATUS_TYPE_ID = (SELECT STATUS_TYPE_ID FROM DOCUMENT_STATUS_TYPE WHERE STATUS_DESC =  N'" + cboDocumentStatus.Text.Replace("'", "''") + "' )";


                // The font size is formatted with the invariant culture, so the decimal mark is
                // always '.'. The new WM_SETTINGS_ID is the table maximum plus 1, or 1 when the
                // table is empty. The INSERT selects from DOCUMENT_STATUS_TYPE, so if no status
                // matches the description no row is inserted. int.Parse throws on non-numeric
                // opacity text, which counts as a failed save.
                pSearchSQLS[1] = "INSERT INTO WATERMARK_SETTING (FONT_NAME,FONT_SIZE,FONT_STYLE,FONT_COLOR,TEXT,POSITION,ALIGNMENT,OPACITY,WM_SETTINGS_ID,STATUS_TYPE_ID)" +
                "(SELECT  N'" + txtFontName.Text.Replace("'", "''") + "'," + nudWMFontSize.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", N'" + txtWMFontStyle.Text.Replace("'", "''") + "', N'" + ColorTranslator.ToOle(cpWMfontColor.Color).ToString() + "', N'" + oTools.CompileSQL(txtText.Text) + "', N'" + cboPstn.Text.Replace("'", "''") + "', N'" + cboAlign.Text.Replace("'", "''") + "'," + int.Parse(txtOpacity.Text).ToString() + ",ISNULL((SELECT MAX(WM_SETTINGS_ID) FROM WATERMARK_SETTING),0)+1,DT.STATUS_TYPE_ID FROM DOCUMENT_STATUS_TYPE DT WHERE DT.STATUS_DESC =  N'" + cboDocumentStatus.Text.Replace("'", "''") + "')";

                iRet = oTools.ExecuteSQL(oTools.Native, pSearchSQLS, ref pErrMsgs, ref sMessage);
                if (iRet != 1) throw new Exception(sMessage);


            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmWaterMark_SaveSettings", this.Name, " Document");
                }
                catch { }
                // Read by btnOk_Click to decide whether to close.
                bSaveFailed = true;
                MessageBox.Show(this, "The watermark settings could not be saved.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // SaveSettings logs and reports its own failures and does not rethrow; the dialog
                // stays open when the save failed.
                SaveSettings();
                if (!bSaveFailed)
                    this.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmWaterMark_btnOk_Click", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Closes without saving the current edits; anything already stored with Save stays in the
        /// database.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmWaterMark_btnCancel_Click", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Reloads the controls from table 2 in memory, which discards any unsaved edits for the
        /// previously selected status.
        /// </summary>
        private void cboDocumentStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SetValues();

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmWaterMark_cboDocumentStatus_SelectedIndexChanged", this.Name, " Document");
                }
                catch { }
            }
        }

        private void txtText_MouseHover(object sender, EventArgs e)
        {
            try
            {
                 // The tooltip shows the whole text, which can be longer than the visible width of
                 // the box.
                 toolTip1.SetToolTip(this.txtText, this.txtText.Text);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmWaterMark_txtText_MouseHover", this.Name, " Document");
                }
                catch { }
            }
        }

        #endregion

        #region " -------------------------- Generated Code -------------------------- "

        #region " Windows Form Designer generated code "

        #region "-------------------------- Windows designer variables -------------------------- "

        /// <summary>
        /// Owns toolTip1, which is created with this container, so Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region "-------------------------- Disposing methods -------------------------- "

        /// <summary>
        /// Clean up any resources being used.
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

        #endregion

        #region "-------------------------- Initialize Components -------------------------- "

        /// <summary>
        /// The watermark editor lives in groupBox1 inside panel2 (docked top, 351 px high). panel3,
        /// with the document-property tree lists, and lambEditor fill the same 761 by 356 client
        /// area. The nudWMFontSize Minimum of 1 and the tbOpacity range of 0 to 100 set here bound
        /// the values SetValues and PickFont may assign.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWaterMark));
            this.lambEditor = new WrenchEditorControl.LAMBEditor();
            this.cboPosition = new System.Windows.Forms.Panel();
            this.tlcFiledID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcAlignment = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiAlignment = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.btnHdrOut = new System.Windows.Forms.Button();
            this.btnHdrIn = new System.Windows.Forms.Button();
            this.xtlDocumentFields = new DevExpress.XtraTreeList.TreeList();
            this.tlcFieldName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcFieldLDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcFieldLID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcFildDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.cboAlign = new System.Windows.Forms.ComboBox();
            this.cboDocumentStatus = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cboPstn = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtText = new System.Windows.Forms.TextBox();
            this.lblText = new System.Windows.Forms.Label();
            this.cpWMfontColor = new DevExpress.XtraEditors.ColorEdit();
            this.label17 = new System.Windows.Forms.Label();
            this.txtWMFontStyle = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.lblFontSize = new System.Windows.Forms.Label();
            this.nudWMFontSize = new System.Windows.Forms.NumericUpDown();
            this.btnSelectFont = new System.Windows.Forms.Button();
            this.txtFontName = new System.Windows.Forms.TextBox();
            this.lblFontName = new System.Windows.Forms.Label();
            this.btnInsertTrans = new System.Windows.Forms.Button();
            this.lblProperties = new System.Windows.Forms.Label();
            this.tbOpacity = new System.Windows.Forms.TrackBar();
            this.cboProperties = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtOpacity = new System.Windows.Forms.TextBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.gbDocProperties = new System.Windows.Forms.GroupBox();
            this.btnSort = new System.Windows.Forms.Button();
            this.btnInsertTable = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.xtlSelectedDocProperties = new DevExpress.XtraTreeList.TreeList();
            this.tlcFildName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.rpiAlignment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlDocumentFields)).BeginInit();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cpWMfontColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWMFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbOpacity)).BeginInit();
            this.panel3.SuspendLayout();
            this.gbDocProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlSelectedDocProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // lambEditor
            // 
            this.lambEditor.AutoScroll = true;
            this.lambEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lambEditor.DocumentText = resources.GetString("lambEditor.DocumentText");
            this.lambEditor.EditorBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lambEditor.EditorForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lambEditor.FontSize = WrenchEditorControl.FontSize.Size12;
            this.lambEditor.Location = new System.Drawing.Point(0, 0);
            this.lambEditor.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.lambEditor.Name = "lambEditor";
            this.lambEditor.Size = new System.Drawing.Size(761, 356);
            this.lambEditor.TabIndex = 41;
            this.lambEditor.URI = null;
            // 
            // cboPosition
            // 
            this.cboPosition.Dock = System.Windows.Forms.DockStyle.Right;
            this.cboPosition.Location = new System.Drawing.Point(750, 0);
            this.cboPosition.Name = "cboPosition";
            this.cboPosition.Size = new System.Drawing.Size(11, 351);
            this.cboPosition.TabIndex = 41;
            // 
            // tlcFiledID
            // 
            this.tlcFiledID.Caption = "ID";
            this.tlcFiledID.FieldName = "FIELD_ID";
            this.tlcFiledID.Name = "tlcFiledID";
            this.tlcFiledID.OptionsColumn.AllowEdit = false;
            // 
            // tlcAlignment
            // 
            this.tlcAlignment.Caption = "Alignment";
            this.tlcAlignment.ColumnEdit = this.rpiAlignment;
            this.tlcAlignment.FieldName = "ALIGNMENT";
            this.tlcAlignment.Name = "tlcAlignment";
            this.tlcAlignment.OptionsColumn.AllowMove = false;
            this.tlcAlignment.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcAlignment.OptionsColumn.ShowInCustomizationForm = false;
            this.tlcAlignment.Visible = true;
            this.tlcAlignment.VisibleIndex = 1;
            // 
            // rpiAlignment
            // 
            this.rpiAlignment.AutoHeight = false;
            this.rpiAlignment.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.rpiAlignment.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Left", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Center", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Right", 2, -1)});
            this.rpiAlignment.Name = "rpiAlignment";
            // 
            // btnHdrOut
            // 
            this.btnHdrOut.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnHdrOut.Location = new System.Drawing.Point(255, 151);
            this.btnHdrOut.Name = "btnHdrOut";
            this.btnHdrOut.Size = new System.Drawing.Size(31, 23);
            this.btnHdrOut.TabIndex = 4;
            this.btnHdrOut.UseVisualStyleBackColor = true;
            // 
            // btnHdrIn
            // 
            this.btnHdrIn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnHdrIn.Location = new System.Drawing.Point(255, 122);
            this.btnHdrIn.Name = "btnHdrIn";
            this.btnHdrIn.Size = new System.Drawing.Size(31, 23);
            this.btnHdrIn.TabIndex = 3;
            this.btnHdrIn.UseVisualStyleBackColor = true;
            // 
            // xtlDocumentFields
            // 
            this.xtlDocumentFields.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcFieldName,
            this.tlcFieldLDesc,
            this.tlcFieldLID});
            this.xtlDocumentFields.Location = new System.Drawing.Point(7, 19);
            this.xtlDocumentFields.Name = "xtlDocumentFields";
            this.xtlDocumentFields.OptionsBehavior.KeepSelectedOnClick = false;
            this.xtlDocumentFields.OptionsMenu.EnableColumnMenu = false;
            this.xtlDocumentFields.OptionsMenu.EnableFooterMenu = false;
            this.xtlDocumentFields.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlDocumentFields.OptionsSelection.MultiSelect = true;
            this.xtlDocumentFields.OptionsView.ShowRoot = false;
            this.xtlDocumentFields.Size = new System.Drawing.Size(243, 236);
            this.xtlDocumentFields.TabIndex = 1;
            // 
            // tlcFieldName
            // 
            this.tlcFieldName.Caption = "Name";
            this.tlcFieldName.FieldName = "FIELD_NAME";
            this.tlcFieldName.Name = "tlcFieldName";
            this.tlcFieldName.OptionsColumn.AllowEdit = false;
            this.tlcFieldName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcFieldName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcFieldLDesc
            // 
            this.tlcFieldLDesc.Caption = "Available properties";
            this.tlcFieldLDesc.FieldName = "FIELD_CAPTION";
            this.tlcFieldLDesc.Name = "tlcFieldLDesc";
            this.tlcFieldLDesc.OptionsColumn.AllowEdit = false;
            this.tlcFieldLDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcFieldLDesc.OptionsColumn.ShowInCustomizationForm = false;
            this.tlcFieldLDesc.Visible = true;
            this.tlcFieldLDesc.VisibleIndex = 0;
            // 
            // tlcFieldLID
            // 
            this.tlcFieldLID.Caption = "ID";
            this.tlcFieldLID.FieldName = "FIELD_ID";
            this.tlcFieldLID.Name = "tlcFieldLID";
            this.tlcFieldLID.OptionsColumn.AllowEdit = false;
            // 
            // tlcFildDesc
            // 
            this.tlcFildDesc.Caption = "Selected Properties";
            this.tlcFildDesc.FieldName = "FIELD_CAPTION";
            this.tlcFildDesc.Name = "tlcFildDesc";
            this.tlcFildDesc.OptionsColumn.AllowEdit = false;
            this.tlcFildDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcFildDesc.OptionsColumn.ShowInCustomizationForm = false;
            this.tlcFildDesc.Visible = true;
            this.tlcFildDesc.VisibleIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.panel5);
            this.panel2.Controls.Add(this.cboPosition);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(761, 351);
            this.panel2.TabIndex = 43;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Controls.Add(this.btnOk);
            this.groupBox1.Controls.Add(this.btnSave);
            this.groupBox1.Controls.Add(this.cboAlign);
            this.groupBox1.Controls.Add(this.cboDocumentStatus);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cboPstn);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtText);
            this.groupBox1.Controls.Add(this.lblText);
            this.groupBox1.Controls.Add(this.cpWMfontColor);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.txtWMFontStyle);
            this.groupBox1.Controls.Add(this.label25);
            this.groupBox1.Controls.Add(this.lblFontSize);
            this.groupBox1.Controls.Add(this.nudWMFontSize);
            this.groupBox1.Controls.Add(this.btnSelectFont);
            this.groupBox1.Controls.Add(this.txtFontName);
            this.groupBox1.Controls.Add(this.lblFontName);
            this.groupBox1.Controls.Add(this.btnInsertTrans);
            this.groupBox1.Controls.Add(this.lblProperties);
            this.groupBox1.Controls.Add(this.tbOpacity);
            this.groupBox1.Controls.Add(this.cboProperties);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtOpacity);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(11, 0);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.groupBox1.Size = new System.Drawing.Size(739, 351);
            this.groupBox1.TabIndex = 46;
            this.groupBox1.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(527, 321);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(63, 23);
            this.btnCancel.TabIndex = 86;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(458, 321);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(63, 23);
            this.btnOk.TabIndex = 85;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(389, 321);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(63, 23);
            this.btnSave.TabIndex = 45;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cboAlign
            // 
            this.cboAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAlign.FormattingEnabled = true;
            this.cboAlign.Location = new System.Drawing.Point(291, 286);
            this.cboAlign.Name = "cboAlign";
            this.cboAlign.Size = new System.Drawing.Size(80, 21);
            this.cboAlign.TabIndex = 84;
            // 
            // cboDocumentStatus
            // 
            this.cboDocumentStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDocumentStatus.FormattingEnabled = true;
            this.cboDocumentStatus.Location = new System.Drawing.Point(103, 23);
            this.cboDocumentStatus.Name = "cboDocumentStatus";
            this.cboDocumentStatus.Size = new System.Drawing.Size(182, 21);
            this.cboDocumentStatus.TabIndex = 81;
            this.cboDocumentStatus.SelectedIndexChanged += new System.EventHandler(this.cboDocumentStatus_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(13, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 13);
            this.label1.TabIndex = 82;
            this.label1.Text = "Document Status";
            // 
            // cboPstn
            // 
            this.cboPstn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPstn.FormattingEnabled = true;
            this.cboPstn.Items.AddRange(new object[] {
            "Middle of page",
            "Header",
            "Footer"});
            this.cboPstn.Location = new System.Drawing.Point(103, 286);
            this.cboPstn.Name = "cboPstn";
            this.cboPstn.Size = new System.Drawing.Size(182, 21);
            this.cboPstn.TabIndex = 80;
            this.cboPstn.SelectedIndexChanged += new System.EventHandler(this.cboPstn_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(13, 289);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 13);
            this.label2.TabIndex = 79;
            this.label2.Text = "Position:";
            // 
            // txtText
            // 
            this.txtText.BackColor = System.Drawing.Color.White;
            this.txtText.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtText.Location = new System.Drawing.Point(103, 211);
            this.txtText.MaxLength = 256;
            this.txtText.Name = "txtText";
            this.txtText.Size = new System.Drawing.Size(392, 21);
            this.txtText.TabIndex = 78;
            this.txtText.MouseHover += new System.EventHandler(this.txtText_MouseHover);
            // 
            // lblText
            // 
            this.lblText.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblText.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblText.Location = new System.Drawing.Point(13, 217);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(80, 15);
            this.lblText.TabIndex = 77;
            this.lblText.Text = "Text:";
            // 
            // cpWMfontColor
            // 
            this.cpWMfontColor.EditValue = System.Drawing.Color.Empty;
            this.cpWMfontColor.Location = new System.Drawing.Point(103, 143);
            this.cpWMfontColor.Name = "cpWMfontColor";
            this.cpWMfontColor.Size = new System.Drawing.Size(318, 20);
            this.cpWMfontColor.TabIndex = 75;
            // 
            // label17
            // 
            this.label17.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label17.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label17.Location = new System.Drawing.Point(13, 146);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(67, 15);
            this.label17.TabIndex = 76;
            this.label17.Text = "Font Color:";
            // 
            // txtWMFontStyle
            // 
            this.txtWMFontStyle.BackColor = System.Drawing.SystemColors.Control;
            this.txtWMFontStyle.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtWMFontStyle.Location = new System.Drawing.Point(306, 105);
            this.txtWMFontStyle.MaxLength = 64;
            this.txtWMFontStyle.Name = "txtWMFontStyle";
            this.txtWMFontStyle.ReadOnly = true;
            this.txtWMFontStyle.Size = new System.Drawing.Size(154, 21);
            this.txtWMFontStyle.TabIndex = 73;
            // 
            // label25
            // 
            this.label25.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label25.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label25.Location = new System.Drawing.Point(190, 108);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(132, 15);
            this.label25.TabIndex = 74;
            this.label25.Text = "Watermark Font Style:";
            // 
            // lblFontSize
            // 
            this.lblFontSize.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblFontSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFontSize.Location = new System.Drawing.Point(13, 111);
            this.lblFontSize.Name = "lblFontSize";
            this.lblFontSize.Size = new System.Drawing.Size(75, 15);
            this.lblFontSize.TabIndex = 72;
            this.lblFontSize.Text = "Font Size:";
            // 
            // nudWMFontSize
            // 
            this.nudWMFontSize.Location = new System.Drawing.Point(103, 106);
            this.nudWMFontSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudWMFontSize.Name = "nudWMFontSize";
            this.nudWMFontSize.Size = new System.Drawing.Size(54, 20);
            this.nudWMFontSize.TabIndex = 71;
            this.nudWMFontSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btnSelectFont
            // 
            this.btnSelectFont.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSelectFont.Location = new System.Drawing.Point(432, 64);
            this.btnSelectFont.Name = "btnSelectFont";
            this.btnSelectFont.Size = new System.Drawing.Size(28, 23);
            this.btnSelectFont.TabIndex = 69;
            this.btnSelectFont.Text = "...";
            this.btnSelectFont.Click += new System.EventHandler(this.btnSelectFont_Click);
            // 
            // txtFontName
            // 
            this.txtFontName.BackColor = System.Drawing.SystemColors.Control;
            this.txtFontName.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.txtFontName.Location = new System.Drawing.Point(103, 66);
            this.txtFontName.MaxLength = 64;
            this.txtFontName.Name = "txtFontName";
            this.txtFontName.ReadOnly = true;
            this.txtFontName.Size = new System.Drawing.Size(318, 21);
            this.txtFontName.TabIndex = 68;
            // 
            // lblFontName
            // 
            this.lblFontName.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblFontName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFontName.Location = new System.Drawing.Point(13, 69);
            this.lblFontName.Name = "lblFontName";
            this.lblFontName.Size = new System.Drawing.Size(80, 15);
            this.lblFontName.TabIndex = 70;
            this.lblFontName.Text = "Font Name:";
            // 
            // btnInsertTrans
            // 
            this.btnInsertTrans.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnInsertTrans.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnInsertTrans.Location = new System.Drawing.Point(291, 249);
            this.btnInsertTrans.Name = "btnInsertTrans";
            this.btnInsertTrans.Size = new System.Drawing.Size(80, 23);
            this.btnInsertTrans.TabIndex = 17;
            this.btnInsertTrans.Text = "&Insert";
            this.btnInsertTrans.UseVisualStyleBackColor = true;
            this.btnInsertTrans.Click += new System.EventHandler(this.btnInsertTrans_Click);
            // 
            // lblProperties
            // 
            this.lblProperties.AutoSize = true;
            this.lblProperties.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblProperties.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProperties.Location = new System.Drawing.Point(13, 255);
            this.lblProperties.Name = "lblProperties";
            this.lblProperties.Size = new System.Drawing.Size(63, 13);
            this.lblProperties.TabIndex = 16;
            this.lblProperties.Text = "Properties :";
            // 
            // tbOpacity
            // 
            this.tbOpacity.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tbOpacity.Location = new System.Drawing.Point(103, 174);
            this.tbOpacity.Maximum = 100;
            this.tbOpacity.Name = "tbOpacity";
            this.tbOpacity.Size = new System.Drawing.Size(142, 45);
            this.tbOpacity.TabIndex = 62;
            this.tbOpacity.Value = 100;
            this.tbOpacity.Scroll += new System.EventHandler(this.tbOpacity_Scroll);
            // 
            // cboProperties
            // 
            this.cboProperties.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProperties.FormattingEnabled = true;
            this.cboProperties.Location = new System.Drawing.Point(103, 251);
            this.cboProperties.Name = "cboProperties";
            this.cboProperties.Size = new System.Drawing.Size(182, 21);
            this.cboProperties.TabIndex = 15;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(13, 181);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 66;
            this.label3.Tag = "";
            this.label3.Text = "Opacity";
            // 
            // txtOpacity
            // 
            this.txtOpacity.BackColor = System.Drawing.SystemColors.Control;
            this.txtOpacity.Enabled = false;
            this.txtOpacity.Location = new System.Drawing.Point(261, 174);
            this.txtOpacity.MaxLength = 4;
            this.txtOpacity.Name = "txtOpacity";
            this.txtOpacity.Size = new System.Drawing.Size(84, 20);
            this.txtOpacity.TabIndex = 67;
            this.txtOpacity.Text = "100";
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(11, 351);
            this.panel5.TabIndex = 42;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gbDocProperties);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(761, 356);
            this.panel3.TabIndex = 44;
            // 
            // gbDocProperties
            // 
            this.gbDocProperties.Controls.Add(this.btnSort);
            this.gbDocProperties.Controls.Add(this.btnInsertTable);
            this.gbDocProperties.Controls.Add(this.btnDown);
            this.gbDocProperties.Controls.Add(this.btnUp);
            this.gbDocProperties.Controls.Add(this.xtlSelectedDocProperties);
            this.gbDocProperties.Controls.Add(this.btnHdrOut);
            this.gbDocProperties.Controls.Add(this.btnHdrIn);
            this.gbDocProperties.Controls.Add(this.xtlDocumentFields);
            this.gbDocProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbDocProperties.Location = new System.Drawing.Point(0, 0);
            this.gbDocProperties.Name = "gbDocProperties";
            this.gbDocProperties.Size = new System.Drawing.Size(761, 356);
            this.gbDocProperties.TabIndex = 2;
            this.gbDocProperties.TabStop = false;
            this.gbDocProperties.Text = "Include Document Properties ";
            // 
            // btnSort
            // 
            this.btnSort.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnSort.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSort.Location = new System.Drawing.Point(439, 262);
            this.btnSort.Name = "btnSort";
            this.btnSort.Size = new System.Drawing.Size(93, 23);
            this.btnSort.TabIndex = 21;
            this.btnSort.Text = "Sort";
            this.btnSort.UseVisualStyleBackColor = true;
            // 
            // btnInsertTable
            // 
            this.btnInsertTable.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnInsertTable.Location = new System.Drawing.Point(537, 23);
            this.btnInsertTable.Name = "btnInsertTable";
            this.btnInsertTable.Size = new System.Drawing.Size(48, 24);
            this.btnInsertTable.TabIndex = 8;
            this.btnInsertTable.Text = "Insert";
            this.btnInsertTable.UseVisualStyleBackColor = true;
            // 
            // btnDown
            // 
            this.btnDown.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDown.Location = new System.Drawing.Point(540, 151);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(31, 23);
            this.btnDown.TabIndex = 7;
            this.btnDown.UseVisualStyleBackColor = true;
            // 
            // btnUp
            // 
            this.btnUp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnUp.Location = new System.Drawing.Point(540, 122);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(31, 23);
            this.btnUp.TabIndex = 6;
            this.btnUp.UseVisualStyleBackColor = true;
            // 
            // xtlSelectedDocProperties
            // 
            this.xtlSelectedDocProperties.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcFildName,
            this.tlcFildDesc,
            this.tlcFiledID,
            this.tlcAlignment});
            this.xtlSelectedDocProperties.Location = new System.Drawing.Point(289, 19);
            this.xtlSelectedDocProperties.Name = "xtlSelectedDocProperties";
            this.xtlSelectedDocProperties.OptionsBehavior.KeepSelectedOnClick = false;
            this.xtlSelectedDocProperties.OptionsMenu.EnableColumnMenu = false;
            this.xtlSelectedDocProperties.OptionsMenu.EnableFooterMenu = false;
            this.xtlSelectedDocProperties.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlSelectedDocProperties.OptionsSelection.MultiSelect = true;
            this.xtlSelectedDocProperties.OptionsView.ShowRoot = false;
            this.xtlSelectedDocProperties.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiAlignment});
            this.xtlSelectedDocProperties.Size = new System.Drawing.Size(243, 236);
            this.xtlSelectedDocProperties.TabIndex = 5;
            // 
            // tlcFildName
            // 
            this.tlcFildName.Caption = "Name";
            this.tlcFildName.FieldName = "FIELD_NAME";
            this.tlcFildName.Name = "tlcFildName";
            this.tlcFildName.OptionsColumn.AllowEdit = false;
            this.tlcFildName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcFildName.OptionsColumn.ShowInCustomizationForm = false;
            //
            // frmWaterMark
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(761, 356);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.lambEditor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "frmWaterMark";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Watermark";
            this.Load += new System.EventHandler(this.frmWaterMark_Load);
            ((System.ComponentModel.ISupportInitialize)(this.rpiAlignment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlDocumentFields)).EndInit();
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cpWMfontColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWMFontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbOpacity)).EndInit();
            this.panel3.ResumeLayout(false);
            this.gbDocProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlSelectedDocProperties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region "-------------------------- Component Variables -------------------------- "

        WrenchEditorControl.LAMBEditor lambEditor;

        /// <summary>
        /// A Panel 11 px wide docked right inside panel2, matching panel5 docked left, with
        /// groupBox1 filling the space between them.
        /// </summary>
        System.Windows.Forms.Panel cboPosition;

        DevExpress.XtraTreeList.Columns.TreeListColumn tlcFiledID;
        DevExpress.XtraTreeList.Columns.TreeListColumn tlcAlignment;
        DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiAlignment;
        System.Windows.Forms.Button btnHdrOut;
        System.Windows.Forms.Button btnHdrIn;

        DevExpress.XtraTreeList.TreeList xtlDocumentFields;
        DevExpress.XtraTreeList.Columns.TreeListColumn tlcFieldName;
        DevExpress.XtraTreeList.Columns.TreeListColumn tlcFieldLDesc;
        DevExpress.XtraTreeList.Columns.TreeListColumn tlcFieldLID;
        DevExpress.XtraTreeList.Columns.TreeListColumn tlcFildDesc;

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox1;


        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button btnInsertTrans;
        private System.Windows.Forms.Label lblProperties;
        private System.Windows.Forms.ComboBox cboProperties;

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox gbDocProperties;

        private System.Windows.Forms.Button btnSort;
        private System.Windows.Forms.Button btnInsertTable;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private DevExpress.XtraTreeList.TreeList xtlSelectedDocProperties;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFildName;
        private System.Windows.Forms.TrackBar tbOpacity;
        private System.Windows.Forms.TextBox txtOpacity;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.ColorEdit cpWMfontColor;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtWMFontStyle;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label lblFontSize;
        private System.Windows.Forms.NumericUpDown nudWMFontSize;
        private System.Windows.Forms.Button btnSelectFont;
        private System.Windows.Forms.TextBox txtFontName;
        private System.Windows.Forms.Label lblFontName;
        private System.Windows.Forms.TextBox txtText;
        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.ComboBox cboPstn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ComboBox cboAlign;
        private System.Windows.Forms.ComboBox cboDocumentStatus;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FontDialog fdCS;
        private System.Windows.Forms.ToolTip toolTip1;

        #endregion

        #endregion

        #endregion
    }
}
