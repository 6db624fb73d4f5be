namespace Document
{
    partial class frmAdvanceNumberingOption
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdvanceNumberingOption));
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.spltcntrMain = new System.Windows.Forms.SplitContainer();
            this.grpHeading = new System.Windows.Forms.GroupBox();
            this.cmbBasic = new System.Windows.Forms.ComboBox();
            this.rdbAdvance = new System.Windows.Forms.RadioButton();
            this.rdbBasic = new System.Windows.Forms.RadioButton();
            this.grpbGridDetails = new System.Windows.Forms.GroupBox();
            this.btnSelectFile = new System.Windows.Forms.Button();
            this.grdSample = new DevExpress.XtraGrid.GridControl();
            this.gvSample = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcProperty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiProperty = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlAdvanced = new System.Windows.Forms.Panel();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAADD = new System.Windows.Forms.Button();
            this.grdAdNumdering = new DevExpress.XtraGrid.GridControl();
            this.gvAdvanced = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gclOBJECT_PROPERTIES = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiPropertiesCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gclNUMBER_FROM = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiFrom = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gclInsert = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gclCondition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCharTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiTo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcPositionFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiSpinPositionFrom = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gcTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPositionTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiSpinPositionTo = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gcIs = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcObject = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiObject = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcPropertyCombo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiProp = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.rpiPositionFrom = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.rpiProperties = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.rpiPositionTo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnPreview = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnOKClose = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spltcntrMain)).BeginInit();
            this.spltcntrMain.Panel1.SuspendLayout();
            this.spltcntrMain.Panel2.SuspendLayout();
            this.spltcntrMain.SuspendLayout();
            this.grpHeading.SuspendLayout();
            this.grpbGridDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiProperty)).BeginInit();
            this.pnlAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdAdNumdering)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvAdvanced)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPropertiesCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSpinPositionFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSpinPositionTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiObject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiProp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPositionFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPositionTo)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridView1
            // 
            this.gridView1.Name = "gridView1";
            // 
            // spltcntrMain
            // 
            resources.ApplyResources(this.spltcntrMain, "spltcntrMain");
            this.spltcntrMain.Name = "spltcntrMain";
            // 
            // spltcntrMain.Panel1
            // 
            this.spltcntrMain.Panel1.Controls.Add(this.grpHeading);
            // 
            // spltcntrMain.Panel2
            // 
            this.spltcntrMain.Panel2.Controls.Add(this.grpbGridDetails);
            // 
            // grpHeading
            // 
            this.grpHeading.Controls.Add(this.cmbBasic);
            this.grpHeading.Controls.Add(this.rdbAdvance);
            this.grpHeading.Controls.Add(this.rdbBasic);
            resources.ApplyResources(this.grpHeading, "grpHeading");
            this.grpHeading.Name = "grpHeading";
            this.grpHeading.TabStop = false;
            // 
            // cmbBasic
            // 
            this.cmbBasic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBasic.FormattingEnabled = true;
            this.cmbBasic.Items.AddRange(new object[] {
            resources.GetString("cmbBasic.Items"),
            resources.GetString("cmbBasic.Items1"),
            resources.GetString("cmbBasic.Items2")});
            resources.ApplyResources(this.cmbBasic, "cmbBasic");
            this.cmbBasic.Name = "cmbBasic";
            // 
            // rdbAdvance
            // 
            resources.ApplyResources(this.rdbAdvance, "rdbAdvance");
            this.rdbAdvance.Name = "rdbAdvance";
            this.rdbAdvance.UseVisualStyleBackColor = true;
            // 
            // rdbBasic
            // 
            resources.ApplyResources(this.rdbBasic, "rdbBasic");
            this.rdbBasic.Checked = true;
            this.rdbBasic.Name = "rdbBasic";
            this.rdbBasic.TabStop = true;
            this.rdbBasic.UseVisualStyleBackColor = true;
            this.rdbBasic.CheckedChanged += new System.EventHandler(this.rdbBasic_CheckedChanged);
            // 
            // grpbGridDetails
            // 
            this.grpbGridDetails.Controls.Add(this.btnSelectFile);
            this.grpbGridDetails.Controls.Add(this.grdSample);
            this.grpbGridDetails.Controls.Add(this.txtFileName);
            this.grpbGridDetails.Controls.Add(this.label1);
            this.grpbGridDetails.Controls.Add(this.pnlAdvanced);
            this.grpbGridDetails.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.grpbGridDetails, "grpbGridDetails");
            this.grpbGridDetails.Name = "grpbGridDetails";
            this.grpbGridDetails.TabStop = false;
            // 
            // btnSelectFile
            // 
            resources.ApplyResources(this.btnSelectFile, "btnSelectFile");
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
            // 
            // grdSample
            // 
            resources.ApplyResources(this.grdSample, "grdSample");
            this.grdSample.MainView = this.gvSample;
            this.grdSample.Name = "grdSample";
            this.grdSample.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiProperty});
            this.grdSample.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSample});
            // 
            // gvSample
            // 
            this.gvSample.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcProperty,
            this.gcValue});
            this.gvSample.GridControl = this.grdSample;
            this.gvSample.Name = "gvSample";
            this.gvSample.OptionsCustomization.AllowColumnMoving = false;
            this.gvSample.OptionsCustomization.AllowGroup = false;
            this.gvSample.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvSample.OptionsMenu.EnableFooterMenu = false;
            this.gvSample.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvSample.OptionsView.ColumnAutoWidth = false;
            this.gvSample.OptionsView.ShowGroupPanel = false;
            // 
            // gcProperty
            // 
            resources.ApplyResources(this.gcProperty, "gcProperty");
            this.gcProperty.ColumnEdit = this.rpiProperty;
            this.gcProperty.FieldName = "PROPERTY";
            this.gcProperty.Name = "gcProperty";
            this.gcProperty.OptionsColumn.AllowEdit = false;
            this.gcProperty.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcProperty.OptionsColumn.AllowMove = false;
            this.gcProperty.OptionsColumn.AllowShowHide = false;
            this.gcProperty.OptionsColumn.ReadOnly = true;
            // 
            // rpiProperty
            // 
            resources.ApplyResources(this.rpiProperty, "rpiProperty");
            this.rpiProperty.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiProperty.Buttons"))))});
            this.rpiProperty.DropDownRows = 8;
            this.rpiProperty.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items"), resources.GetString("rpiProperty.Items1"), ((int)(resources.GetObject("rpiProperty.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items3"), resources.GetString("rpiProperty.Items4"), ((int)(resources.GetObject("rpiProperty.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items6"), resources.GetString("rpiProperty.Items7"), ((int)(resources.GetObject("rpiProperty.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items9"), resources.GetString("rpiProperty.Items10"), ((int)(resources.GetObject("rpiProperty.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items12"), resources.GetString("rpiProperty.Items13"), ((int)(resources.GetObject("rpiProperty.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items15"), resources.GetString("rpiProperty.Items16"), ((int)(resources.GetObject("rpiProperty.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items18"), resources.GetString("rpiProperty.Items19"), ((int)(resources.GetObject("rpiProperty.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items21"), resources.GetString("rpiProperty.Items22"), ((int)(resources.GetObject("rpiProperty.Items23")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items24"), resources.GetString("rpiProperty.Items25"), ((int)(resources.GetObject("rpiProperty.Items26")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items27"), resources.GetString("rpiProperty.Items28"), ((int)(resources.GetObject("rpiProperty.Items29")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items30"), resources.GetString("rpiProperty.Items31"), ((int)(resources.GetObject("rpiProperty.Items32")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items33"), resources.GetString("rpiProperty.Items34"), ((int)(resources.GetObject("rpiProperty.Items35")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items36"), resources.GetString("rpiProperty.Items37"), ((int)(resources.GetObject("rpiProperty.Items38")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items39"), resources.GetString("rpiProperty.Items40"), ((int)(resources.GetObject("rpiProperty.Items41")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items42"), resources.GetString("rpiProperty.Items43"), ((int)(resources.GetObject("rpiProperty.Items44")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items45"), resources.GetString("rpiProperty.Items46"), ((int)(resources.GetObject("rpiProperty.Items47")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items48"), resources.GetString("rpiProperty.Items49"), ((int)(resources.GetObject("rpiProperty.Items50")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items51"), resources.GetString("rpiProperty.Items52"), ((int)(resources.GetObject("rpiProperty.Items53")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items54"), resources.GetString("rpiProperty.Items55"), ((int)(resources.GetObject("rpiProperty.Items56")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items57"), resources.GetString("rpiProperty.Items58"), ((int)(resources.GetObject("rpiProperty.Items59")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items60"), resources.GetString("rpiProperty.Items61"), ((int)(resources.GetObject("rpiProperty.Items62")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items63"), resources.GetString("rpiProperty.Items64"), ((int)(resources.GetObject("rpiProperty.Items65")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items66"), resources.GetString("rpiProperty.Items67"), ((int)(resources.GetObject("rpiProperty.Items68")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items69"), resources.GetString("rpiProperty.Items70"), ((int)(resources.GetObject("rpiProperty.Items71")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items72"), resources.GetString("rpiProperty.Items73"), ((int)(resources.GetObject("rpiProperty.Items74")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items75"), resources.GetString("rpiProperty.Items76"), ((int)(resources.GetObject("rpiProperty.Items77")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items78"), resources.GetString("rpiProperty.Items79"), ((int)(resources.GetObject("rpiProperty.Items80")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items81"), resources.GetString("rpiProperty.Items82"), ((int)(resources.GetObject("rpiProperty.Items83")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items84"), resources.GetString("rpiProperty.Items85"), ((int)(resources.GetObject("rpiProperty.Items86")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items87"), resources.GetString("rpiProperty.Items88"), ((int)(resources.GetObject("rpiProperty.Items89")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items90"), resources.GetString("rpiProperty.Items91"), ((int)(resources.GetObject("rpiProperty.Items92")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items93"), resources.GetString("rpiProperty.Items94"), ((int)(resources.GetObject("rpiProperty.Items95")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items96"), resources.GetString("rpiProperty.Items97"), ((int)(resources.GetObject("rpiProperty.Items98")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items99"), resources.GetString("rpiProperty.Items100"), ((int)(resources.GetObject("rpiProperty.Items101")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items102"), resources.GetString("rpiProperty.Items103"), ((int)(resources.GetObject("rpiProperty.Items104")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items105"), resources.GetString("rpiProperty.Items106"), ((int)(resources.GetObject("rpiProperty.Items107")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items108"), resources.GetString("rpiProperty.Items109"), ((int)(resources.GetObject("rpiProperty.Items110")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items111"), resources.GetString("rpiProperty.Items112"), ((int)(resources.GetObject("rpiProperty.Items113")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items114"), resources.GetString("rpiProperty.Items115"), ((int)(resources.GetObject("rpiProperty.Items116")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items117"), resources.GetString("rpiProperty.Items118"), ((int)(resources.GetObject("rpiProperty.Items119")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items120"), resources.GetString("rpiProperty.Items121"), ((int)(resources.GetObject("rpiProperty.Items122")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items123"), resources.GetString("rpiProperty.Items124"), ((int)(resources.GetObject("rpiProperty.Items125")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items126"), resources.GetString("rpiProperty.Items127"), ((int)(resources.GetObject("rpiProperty.Items128")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items129"), resources.GetString("rpiProperty.Items130"), ((int)(resources.GetObject("rpiProperty.Items131"))))});
            this.rpiProperty.Name = "rpiProperty";
            // 
            // gcValue
            // 
            resources.ApplyResources(this.gcValue, "gcValue");
            this.gcValue.FieldName = "VALUE";
            this.gcValue.Name = "gcValue";
            this.gcValue.OptionsColumn.AllowEdit = false;
            this.gcValue.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcValue.OptionsColumn.AllowMove = false;
            this.gcValue.OptionsColumn.ReadOnly = true;
            // 
            // txtFileName
            // 
            resources.ApplyResources(this.txtFileName, "txtFileName");
            this.txtFileName.Name = "txtFileName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // pnlAdvanced
            // 
            this.pnlAdvanced.BackColor = System.Drawing.Color.Transparent;
            this.pnlAdvanced.Controls.Add(this.btnRemove);
            this.pnlAdvanced.Controls.Add(this.btnAADD);
            this.pnlAdvanced.Controls.Add(this.grdAdNumdering);
            resources.ApplyResources(this.pnlAdvanced, "pnlAdvanced");
            this.pnlAdvanced.Name = "pnlAdvanced";
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAADD
            // 
            resources.ApplyResources(this.btnAADD, "btnAADD");
            this.btnAADD.Name = "btnAADD";
            this.btnAADD.UseVisualStyleBackColor = true;
            this.btnAADD.Click += new System.EventHandler(this.btnAADD_Click);
            // 
            // grdAdNumdering
            // 
            resources.ApplyResources(this.grdAdNumdering, "grdAdNumdering");
            this.grdAdNumdering.MainView = this.gvAdvanced;
            this.grdAdNumdering.Name = "grdAdNumdering";
            this.grdAdNumdering.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiProp,
            this.rpiPositionFrom,
            this.rpiObject,
            this.rpiProperties,
            this.rpiFrom,
            this.rpiPositionTo,
            this.rpiTo,
            this.rpiPropertiesCombo,
            this.rpiSpinPositionTo,
            this.rpiSpinPositionFrom});
            this.grdAdNumdering.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvAdvanced});
            // 
            // gvAdvanced
            // 
            this.gvAdvanced.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gclOBJECT_PROPERTIES,
            this.gclNUMBER_FROM,
            this.gclInsert,
            this.gclCondition,
            this.gcCharTo,
            this.gcPositionFrom,
            this.gcTo,
            this.gcPositionTo,
            this.gcIs,
            this.gcObject,
            this.gcPropertyCombo});
            this.gvAdvanced.GridControl = this.grdAdNumdering;
            this.gvAdvanced.Name = "gvAdvanced";
            this.gvAdvanced.OptionsView.ColumnAutoWidth = false;
            this.gvAdvanced.OptionsView.ShowGroupPanel = false;
            this.gvAdvanced.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvAdvanced_FocusedRowChanged);
            // 
            // gclOBJECT_PROPERTIES
            // 
            resources.ApplyResources(this.gclOBJECT_PROPERTIES, "gclOBJECT_PROPERTIES");
            this.gclOBJECT_PROPERTIES.ColumnEdit = this.rpiPropertiesCombo;
            this.gclOBJECT_PROPERTIES.FieldName = "OBJECT_PROPERTIES";
            this.gclOBJECT_PROPERTIES.Name = "gclOBJECT_PROPERTIES";
            // 
            // rpiPropertiesCombo
            // 
            resources.ApplyResources(this.rpiPropertiesCombo, "rpiPropertiesCombo");
            this.rpiPropertiesCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiPropertiesCombo.Buttons"))))});
            this.rpiPropertiesCombo.Items.AddRange(new object[] {
            resources.GetString("rpiPropertiesCombo.Items"),
            resources.GetString("rpiPropertiesCombo.Items1"),
            resources.GetString("rpiPropertiesCombo.Items2"),
            resources.GetString("rpiPropertiesCombo.Items3"),
            resources.GetString("rpiPropertiesCombo.Items4"),
            resources.GetString("rpiPropertiesCombo.Items5"),
            resources.GetString("rpiPropertiesCombo.Items6"),
            resources.GetString("rpiPropertiesCombo.Items7"),
            resources.GetString("rpiPropertiesCombo.Items8"),
            resources.GetString("rpiPropertiesCombo.Items9"),
            resources.GetString("rpiPropertiesCombo.Items10"),
            resources.GetString("rpiPropertiesCombo.Items11")});
            this.rpiPropertiesCombo.Name = "rpiPropertiesCombo";
            // 
            // gclNUMBER_FROM
            // 
            resources.ApplyResources(this.gclNUMBER_FROM, "gclNUMBER_FROM");
            this.gclNUMBER_FROM.ColumnEdit = this.rpiFrom;
            this.gclNUMBER_FROM.FieldName = "NUMBER_FROM";
            this.gclNUMBER_FROM.Name = "gclNUMBER_FROM";
            // 
            // rpiFrom
            // 
            resources.ApplyResources(this.rpiFrom, "rpiFrom");
            this.rpiFrom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiFrom.Buttons"))))});
            this.rpiFrom.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items"), resources.GetObject("rpiFrom.Items1"), ((int)(resources.GetObject("rpiFrom.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items3"), resources.GetObject("rpiFrom.Items4"), ((int)(resources.GetObject("rpiFrom.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items6"), resources.GetObject("rpiFrom.Items7"), ((int)(resources.GetObject("rpiFrom.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items9"), resources.GetObject("rpiFrom.Items10"), ((int)(resources.GetObject("rpiFrom.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items12"), resources.GetObject("rpiFrom.Items13"), ((int)(resources.GetObject("rpiFrom.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items15"), resources.GetObject("rpiFrom.Items16"), ((int)(resources.GetObject("rpiFrom.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items18"), resources.GetObject("rpiFrom.Items19"), ((int)(resources.GetObject("rpiFrom.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items21"), resources.GetObject("rpiFrom.Items22"), ((int)(resources.GetObject("rpiFrom.Items23")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items24"), resources.GetObject("rpiFrom.Items25"), ((int)(resources.GetObject("rpiFrom.Items26"))))});
            this.rpiFrom.Name = "rpiFrom";
            // 
            // gclInsert
            // 
            resources.ApplyResources(this.gclInsert, "gclInsert");
            this.gclInsert.FieldName = "NUMBER_LENGTH";
            this.gclInsert.Name = "gclInsert";
            this.gclInsert.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gclInsert.OptionsColumn.AllowMove = false;
            this.gclInsert.OptionsColumn.AllowShowHide = false;
            // 
            // gclCondition
            // 
            resources.ApplyResources(this.gclCondition, "gclCondition");
            this.gclCondition.FieldName = "Condition";
            this.gclCondition.Name = "gclCondition";
            this.gclCondition.OptionsColumn.AllowEdit = false;
            this.gclCondition.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcCharTo
            // 
            resources.ApplyResources(this.gcCharTo, "gcCharTo");
            this.gcCharTo.ColumnEdit = this.rpiTo;
            this.gcCharTo.FieldName = "NUMBER_TO";
            this.gcCharTo.Name = "gcCharTo";
            // 
            // rpiTo
            // 
            resources.ApplyResources(this.rpiTo, "rpiTo");
            this.rpiTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiTo.Buttons"))))});
            this.rpiTo.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items"), resources.GetObject("rpiTo.Items1"), ((int)(resources.GetObject("rpiTo.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items3"), resources.GetObject("rpiTo.Items4"), ((int)(resources.GetObject("rpiTo.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items6"), resources.GetObject("rpiTo.Items7"), ((int)(resources.GetObject("rpiTo.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items9"), resources.GetObject("rpiTo.Items10"), ((int)(resources.GetObject("rpiTo.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items12"), resources.GetObject("rpiTo.Items13"), ((int)(resources.GetObject("rpiTo.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items15"), resources.GetObject("rpiTo.Items16"), ((int)(resources.GetObject("rpiTo.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items18"), resources.GetObject("rpiTo.Items19"), ((int)(resources.GetObject("rpiTo.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items21"), resources.GetObject("rpiTo.Items22"), ((int)(resources.GetObject("rpiTo.Items23")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items24"), resources.GetObject("rpiTo.Items25"), ((int)(resources.GetObject("rpiTo.Items26"))))});
            this.rpiTo.Name = "rpiTo";
            // 
            // gcPositionFrom
            // 
            resources.ApplyResources(this.gcPositionFrom, "gcPositionFrom");
            this.gcPositionFrom.ColumnEdit = this.rpiSpinPositionFrom;
            this.gcPositionFrom.FieldName = "POSITION_FROM";
            this.gcPositionFrom.Name = "gcPositionFrom";
            this.gcPositionFrom.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcPositionFrom.OptionsColumn.AllowMove = false;
            this.gcPositionFrom.OptionsColumn.AllowShowHide = false;
            // 
            // rpiSpinPositionFrom
            // 
            resources.ApplyResources(this.rpiSpinPositionFrom, "rpiSpinPositionFrom");
            this.rpiSpinPositionFrom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiSpinPositionFrom.IsFloatValue = false;
            this.rpiSpinPositionFrom.Mask.EditMask = resources.GetString("rpiSpinPositionFrom.Mask.EditMask");
            this.rpiSpinPositionFrom.MaxValue = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.rpiSpinPositionFrom.Name = "rpiSpinPositionFrom";
            // 
            // gcTo
            // 
            resources.ApplyResources(this.gcTo, "gcTo");
            this.gcTo.FieldName = "TTO";
            this.gcTo.Name = "gcTo";
            this.gcTo.OptionsColumn.AllowEdit = false;
            this.gcTo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcTo.OptionsColumn.AllowMove = false;
            this.gcTo.OptionsColumn.AllowShowHide = false;
            this.gcTo.OptionsColumn.AllowSize = false;
            this.gcTo.OptionsColumn.FixedWidth = true;
            this.gcTo.OptionsColumn.ReadOnly = true;
            // 
            // gcPositionTo
            // 
            resources.ApplyResources(this.gcPositionTo, "gcPositionTo");
            this.gcPositionTo.ColumnEdit = this.rpiSpinPositionTo;
            this.gcPositionTo.FieldName = "POSITION_TO";
            this.gcPositionTo.Name = "gcPositionTo";
            this.gcPositionTo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcPositionTo.OptionsColumn.AllowMove = false;
            // 
            // rpiSpinPositionTo
            // 
            resources.ApplyResources(this.rpiSpinPositionTo, "rpiSpinPositionTo");
            this.rpiSpinPositionTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiSpinPositionTo.IsFloatValue = false;
            this.rpiSpinPositionTo.Mask.EditMask = resources.GetString("rpiSpinPositionTo.Mask.EditMask");
            this.rpiSpinPositionTo.MaxValue = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.rpiSpinPositionTo.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.rpiSpinPositionTo.Name = "rpiSpinPositionTo";
            // 
            // gcIs
            // 
            resources.ApplyResources(this.gcIs, "gcIs");
            this.gcIs.FieldName = "IIS";
            this.gcIs.Name = "gcIs";
            this.gcIs.OptionsColumn.AllowEdit = false;
            this.gcIs.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcIs.OptionsColumn.AllowMove = false;
            this.gcIs.OptionsColumn.AllowShowHide = false;
            this.gcIs.OptionsColumn.AllowSize = false;
            this.gcIs.OptionsColumn.FixedWidth = true;
            this.gcIs.OptionsColumn.ReadOnly = true;
            // 
            // gcObject
            // 
            resources.ApplyResources(this.gcObject, "gcObject");
            this.gcObject.ColumnEdit = this.rpiObject;
            this.gcObject.FieldName = "OBJECT";
            this.gcObject.Name = "gcObject";
            this.gcObject.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcObject.OptionsColumn.AllowMove = false;
            this.gcObject.OptionsColumn.AllowShowHide = false;
            // 
            // rpiObject
            // 
            resources.ApplyResources(this.rpiObject, "rpiObject");
            this.rpiObject.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiObject.Buttons"))))});
            this.rpiObject.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiObject.Items"), resources.GetString("rpiObject.Items1"), ((int)(resources.GetObject("rpiObject.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiObject.Items3"), resources.GetString("rpiObject.Items4"), ((int)(resources.GetObject("rpiObject.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiObject.Items6"), resources.GetString("rpiObject.Items7"), ((int)(resources.GetObject("rpiObject.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiObject.Items9"), resources.GetString("rpiObject.Items10"), ((int)(resources.GetObject("rpiObject.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiObject.Items12"), resources.GetString("rpiObject.Items13"), ((int)(resources.GetObject("rpiObject.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiObject.Items15"), resources.GetString("rpiObject.Items16"), ((int)(resources.GetObject("rpiObject.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiObject.Items18"), resources.GetString("rpiObject.Items19"), ((int)(resources.GetObject("rpiObject.Items20"))))});
            this.rpiObject.Name = "rpiObject";
            this.rpiObject.SelectedIndexChanged += new System.EventHandler(this.rpiObject_SelectedIndexChanged);
            // 
            // gcPropertyCombo
            // 
            resources.ApplyResources(this.gcPropertyCombo, "gcPropertyCombo");
            this.gcPropertyCombo.ColumnEdit = this.rpiPropertiesCombo;
            this.gcPropertyCombo.FieldName = "PROPERTY_COMBO";
            this.gcPropertyCombo.Name = "gcPropertyCombo";
            this.gcPropertyCombo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcPropertyCombo.OptionsColumn.AllowMove = false;
            this.gcPropertyCombo.OptionsColumn.AllowShowHide = false;
            // 
            // rpiProp
            // 
            resources.ApplyResources(this.rpiProp, "rpiProp");
            this.rpiProp.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiProp.Buttons"))))});
            this.rpiProp.Name = "rpiProp";
            // 
            // rpiPositionFrom
            // 
            resources.ApplyResources(this.rpiPositionFrom, "rpiPositionFrom");
            this.rpiPositionFrom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiPositionFrom.Buttons"))))});
            this.rpiPositionFrom.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items"), resources.GetObject("rpiPositionFrom.Items1"), ((int)(resources.GetObject("rpiPositionFrom.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items3"), resources.GetObject("rpiPositionFrom.Items4"), ((int)(resources.GetObject("rpiPositionFrom.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items6"), resources.GetObject("rpiPositionFrom.Items7"), ((int)(resources.GetObject("rpiPositionFrom.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items9"), resources.GetObject("rpiPositionFrom.Items10"), ((int)(resources.GetObject("rpiPositionFrom.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items12"), resources.GetObject("rpiPositionFrom.Items13"), ((int)(resources.GetObject("rpiPositionFrom.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items15"), resources.GetObject("rpiPositionFrom.Items16"), ((int)(resources.GetObject("rpiPositionFrom.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items18"), resources.GetObject("rpiPositionFrom.Items19"), ((int)(resources.GetObject("rpiPositionFrom.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items21"), resources.GetObject("rpiPositionFrom.Items22"), ((int)(resources.GetObject("rpiPositionFrom.Items23")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items24"), resources.GetObject("rpiPositionFrom.Items25"), ((int)(resources.GetObject("rpiPositionFrom.Items26")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items27"), resources.GetObject("rpiPositionFrom.Items28"), ((int)(resources.GetObject("rpiPositionFrom.Items29")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items30"), resources.GetObject("rpiPositionFrom.Items31"), ((int)(resources.GetObject("rpiPositionFrom.Items32"))))});
            this.rpiPositionFrom.Name = "rpiPositionFrom";
            this.rpiPositionFrom.SelectedIndexChanged += new System.EventHandler(this.rpiPositionFrom_SelectedIndexChanged);
            // 
            // rpiProperties
            // 
            resources.ApplyResources(this.rpiProperties, "rpiProperties");
            this.rpiProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiProperties.Buttons"))))});
            this.rpiProperties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items"), resources.GetString("rpiProperties.Items1"), ((int)(resources.GetObject("rpiProperties.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items3"), resources.GetString("rpiProperties.Items4"), ((int)(resources.GetObject("rpiProperties.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items6"), resources.GetString("rpiProperties.Items7"), ((int)(resources.GetObject("rpiProperties.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items9"), resources.GetString("rpiProperties.Items10"), ((int)(resources.GetObject("rpiProperties.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items12"), resources.GetString("rpiProperties.Items13"), ((int)(resources.GetObject("rpiProperties.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items15"), resources.GetString("rpiProperties.Items16"), ((int)(resources.GetObject("rpiProperties.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items18"), resources.GetString("rpiProperties.Items19"), ((int)(resources.GetObject("rpiProperties.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items21"), resources.GetString("rpiProperties.Items22"), ((int)(resources.GetObject("rpiProperties.Items23")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items24"), resources.GetString("rpiProperties.Items25"), ((int)(resources.GetObject("rpiProperties.Items26")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items27"), resources.GetString("rpiProperties.Items28"), ((int)(resources.GetObject("rpiProperties.Items29")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items30"), resources.GetString("rpiProperties.Items31"), ((int)(resources.GetObject("rpiProperties.Items32")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items33"), resources.GetString("rpiProperties.Items34"), ((int)(resources.GetObject("rpiProperties.Items35"))))});
            this.rpiProperties.Name = "rpiProperties";
            // 
            // rpiPositionTo
            // 
            resources.ApplyResources(this.rpiPositionTo, "rpiPositionTo");
            this.rpiPositionTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiPositionTo.Buttons"))))});
            this.rpiPositionTo.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items"), resources.GetObject("rpiPositionTo.Items1"), ((int)(resources.GetObject("rpiPositionTo.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items3"), resources.GetObject("rpiPositionTo.Items4"), ((int)(resources.GetObject("rpiPositionTo.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items6"), resources.GetObject("rpiPositionTo.Items7"), ((int)(resources.GetObject("rpiPositionTo.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items9"), resources.GetObject("rpiPositionTo.Items10"), ((int)(resources.GetObject("rpiPositionTo.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items12"), resources.GetObject("rpiPositionTo.Items13"), ((int)(resources.GetObject("rpiPositionTo.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items15"), resources.GetObject("rpiPositionTo.Items16"), ((int)(resources.GetObject("rpiPositionTo.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items18"), resources.GetObject("rpiPositionTo.Items19"), ((int)(resources.GetObject("rpiPositionTo.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items21"), resources.GetObject("rpiPositionTo.Items22"), ((int)(resources.GetObject("rpiPositionTo.Items23")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items24"), resources.GetObject("rpiPositionTo.Items25"), ((int)(resources.GetObject("rpiPositionTo.Items26")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items27"), resources.GetObject("rpiPositionTo.Items28"), ((int)(resources.GetObject("rpiPositionTo.Items29"))))});
            this.rpiPositionTo.Name = "rpiPositionTo";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnPreview);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnPreview
            // 
            resources.ApplyResources(this.btnPreview, "btnPreview");
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnExit);
            this.panel1.Controls.Add(this.btnOKClose);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnOKClose
            // 
            resources.ApplyResources(this.btnOKClose, "btnOKClose");
            this.btnOKClose.Name = "btnOKClose";
            this.btnOKClose.UseVisualStyleBackColor = true;
            this.btnOKClose.Click += new System.EventHandler(this.btnOKClose_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.spltcntrMain);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // frmAdvanceNumberingOption
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAdvanceNumberingOption";
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmAdvanceNumberingOption_FormClosed);
            this.Load += new System.EventHandler(this.frmAdvanceNumberingOption_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.spltcntrMain.Panel1.ResumeLayout(false);
            this.spltcntrMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spltcntrMain)).EndInit();
            this.spltcntrMain.ResumeLayout(false);
            this.grpHeading.ResumeLayout(false);
            this.grpHeading.PerformLayout();
            this.grpbGridDetails.ResumeLayout(false);
            this.grpbGridDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSample)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSample)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiProperty)).EndInit();
            this.pnlAdvanced.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdAdNumdering)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvAdvanced)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPropertiesCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSpinPositionFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSpinPositionTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiObject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiProp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPositionFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPositionTo)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.SplitContainer spltcntrMain;
        private System.Windows.Forms.GroupBox grpHeading;
        private System.Windows.Forms.ComboBox cmbBasic;
        private System.Windows.Forms.RadioButton rdbAdvance;
        private System.Windows.Forms.RadioButton rdbBasic;
        private System.Windows.Forms.GroupBox grpbGridDetails;
        private System.Windows.Forms.Button btnSelectFile;
        private DevExpress.XtraGrid.GridControl grdSample;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSample;
        private DevExpress.XtraGrid.Columns.GridColumn gcProperty;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiProperty;
        private DevExpress.XtraGrid.Columns.GridColumn gcValue;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlAdvanced;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAADD;
        private DevExpress.XtraGrid.GridControl grdAdNumdering;
        private DevExpress.XtraGrid.Views.Grid.GridView gvAdvanced;
        private DevExpress.XtraGrid.Columns.GridColumn gclOBJECT_PROPERTIES;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiPropertiesCombo;
        private DevExpress.XtraGrid.Columns.GridColumn gclNUMBER_FROM;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiFrom;
        private DevExpress.XtraGrid.Columns.GridColumn gclInsert;
        private DevExpress.XtraGrid.Columns.GridColumn gclCondition;
        private DevExpress.XtraGrid.Columns.GridColumn gcCharTo;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiTo;
        private DevExpress.XtraGrid.Columns.GridColumn gcPositionFrom;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiPositionFrom;
        private DevExpress.XtraGrid.Columns.GridColumn gcTo;
        private DevExpress.XtraGrid.Columns.GridColumn gcPositionTo;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiPositionTo;
        private DevExpress.XtraGrid.Columns.GridColumn gcIs;
        private DevExpress.XtraGrid.Columns.GridColumn gcObject;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiObject;
        private DevExpress.XtraGrid.Columns.GridColumn gcPropertyCombo;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiProp;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiProperties;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnOKClose;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiSpinPositionTo;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiSpinPositionFrom;

    }
}
