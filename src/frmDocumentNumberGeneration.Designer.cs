namespace Document
{
    public partial class frmDocumentNumberGeneration
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocumentNumberGeneration));
            this.rpiProperties = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.rpiFrom = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.rpiLength = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.rpiTo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.rpiPositionFrom = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.rpiPositionTo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.label20 = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtFileProject = new System.Windows.Forms.TextBox();
            this.txtTemplate = new System.Windows.Forms.TextBox();
            this.optCharFileName = new System.Windows.Forms.RadioButton();
            this.btnDocNumGen = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.optChatProject = new System.Windows.Forms.RadioButton();
            this.optGenerateAndUseForAll = new System.Windows.Forms.RadioButton();
            this.optGenearateForAll = new System.Windows.Forms.RadioButton();
            this.btnOKClose = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnNumberingOptions = new System.Windows.Forms.Panel();
            this.chkCanChange = new System.Windows.Forms.CheckBox();
            this.optionDocumentTemplate = new System.Windows.Forms.RadioButton();
            this.txtOrderID = new System.Windows.Forms.TextBox();
            this.pnlSheetNo = new System.Windows.Forms.Panel();
            this.txtShtNo = new System.Windows.Forms.TextBox();
            this.nuSheetNo = new System.Windows.Forms.NumericUpDown();
            this.chkSheetNo = new System.Windows.Forms.CheckBox();
            this.grSheetNo = new System.Windows.Forms.GroupBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.tbDocumentNumber = new System.Windows.Forms.TabControl();
            this.tbDocNumber = new System.Windows.Forms.TabPage();
            this.tbClientDocNo = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnclientTempClear = new System.Windows.Forms.Button();
            this.txtClientProjectID = new System.Windows.Forms.TextBox();
            this.lblClientProjectID = new System.Windows.Forms.Label();
            this.txtClientTemplate = new System.Windows.Forms.TextBox();
            this.btnClientGenTemplate = new System.Windows.Forms.Button();
            this.lblClientNumTemplate = new System.Windows.Forms.Label();
            this.optClientGenerateAndUseForAll = new System.Windows.Forms.RadioButton();
            this.optClientGenearateForAll = new System.Windows.Forms.RadioButton();
            this.tbVenderDocNo = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnVenderDocClear = new System.Windows.Forms.Button();
            this.txtVenderOrderNo = new System.Windows.Forms.TextBox();
            this.lblVenderProject = new System.Windows.Forms.Label();
            this.txtVenderTemplate = new System.Windows.Forms.TextBox();
            this.btnVendertemplate = new System.Windows.Forms.Button();
            this.lblNumtemplate = new System.Windows.Forms.Label();
            this.optVenderGenerateAndUseForAll = new System.Windows.Forms.RadioButton();
            this.optVenderGenearateForAll = new System.Windows.Forms.RadioButton();
            this.tbAdvancedOptions = new System.Windows.Forms.TabPage();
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
            this.gclNUMBER_FROM = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gclInsert = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gclCondition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCharTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPositionFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiPsotionFrom = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gcTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPositionTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiPsotionTo = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gcIs = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiProp = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnPreview = new System.Windows.Forms.Button();
            this.tlpGrid = new System.Windows.Forms.ToolTip();
            ((System.ComponentModel.ISupportInitialize)(this.rpiProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPositionFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPositionTo)).BeginInit();
            this.panel1.SuspendLayout();
            this.pnNumberingOptions.SuspendLayout();
            this.pnlSheetNo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nuSheetNo)).BeginInit();
            this.tbDocumentNumber.SuspendLayout();
            this.tbDocNumber.SuspendLayout();
            this.tbClientDocNo.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tbVenderDocNo.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tbAdvancedOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiProperty)).BeginInit();
            this.pnlAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdAdNumdering)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvAdvanced)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPsotionFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPsotionTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiProp)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rpiProperties
            // 
            resources.ApplyResources(this.rpiProperties, "rpiProperties");
            this.rpiProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiProperties.Buttons"))))});
            this.rpiProperties.DropDownRows = 8;
            this.rpiProperties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items"), ((object)(resources.GetString("rpiProperties.Items1"))), ((int)(resources.GetObject("rpiProperties.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items3"), ((object)(resources.GetString("rpiProperties.Items4"))), ((int)(resources.GetObject("rpiProperties.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items6"), ((object)(resources.GetString("rpiProperties.Items7"))), ((int)(resources.GetObject("rpiProperties.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items9"), ((object)(resources.GetString("rpiProperties.Items10"))), ((int)(resources.GetObject("rpiProperties.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items12"), ((object)(resources.GetString("rpiProperties.Items13"))), ((int)(resources.GetObject("rpiProperties.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items15"), ((object)(resources.GetString("rpiProperties.Items16"))), ((int)(resources.GetObject("rpiProperties.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items18"), ((object)(resources.GetString("rpiProperties.Items19"))), ((int)(resources.GetObject("rpiProperties.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items21"), ((object)(resources.GetString("rpiProperties.Items22"))), ((int)(resources.GetObject("rpiProperties.Items23")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperties.Items24"), ((object)(resources.GetString("rpiProperties.Items25"))), ((int)(resources.GetObject("rpiProperties.Items26"))))});
            this.rpiProperties.Name = "rpiProperties";
            // 
            // rpiFrom
            // 
            resources.ApplyResources(this.rpiFrom, "rpiFrom");
            this.rpiFrom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiFrom.Buttons"))))});
            this.rpiFrom.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items"), ((object)(resources.GetObject("rpiFrom.Items1"))), ((int)(resources.GetObject("rpiFrom.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items3"), ((object)(resources.GetObject("rpiFrom.Items4"))), ((int)(resources.GetObject("rpiFrom.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items6"), ((object)(resources.GetObject("rpiFrom.Items7"))), ((int)(resources.GetObject("rpiFrom.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items9"), ((object)(resources.GetObject("rpiFrom.Items10"))), ((int)(resources.GetObject("rpiFrom.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items12"), ((object)(resources.GetObject("rpiFrom.Items13"))), ((int)(resources.GetObject("rpiFrom.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items15"), ((object)(resources.GetObject("rpiFrom.Items16"))), ((int)(resources.GetObject("rpiFrom.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items18"), ((object)(resources.GetObject("rpiFrom.Items19"))), ((int)(resources.GetObject("rpiFrom.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items21"), ((object)(resources.GetObject("rpiFrom.Items22"))), ((int)(resources.GetObject("rpiFrom.Items23")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items24"), ((object)(resources.GetObject("rpiFrom.Items25"))), ((int)(resources.GetObject("rpiFrom.Items26")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items27"), ((object)(resources.GetObject("rpiFrom.Items28"))), ((int)(resources.GetObject("rpiFrom.Items29")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items30"), ((object)(resources.GetObject("rpiFrom.Items31"))), ((int)(resources.GetObject("rpiFrom.Items32")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiFrom.Items33"), ((object)(resources.GetObject("rpiFrom.Items34"))), ((int)(resources.GetObject("rpiFrom.Items35"))))});
            this.rpiFrom.Name = "rpiFrom";
            // 
            // rpiLength
            // 
            resources.ApplyResources(this.rpiLength, "rpiLength");
            this.rpiLength.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiLength.IsFloatValue = false;
            this.rpiLength.MaxValue = new decimal(new int[] {
            250,
            0,
            0,
            0});
            this.rpiLength.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.rpiLength.Name = "rpiLength";
            // 
            // rpiTo
            // 
            resources.ApplyResources(this.rpiTo, "rpiTo");
            this.rpiTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiTo.Buttons"))))});
            this.rpiTo.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items"), ((object)(resources.GetObject("rpiTo.Items1"))), ((int)(resources.GetObject("rpiTo.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items3"), ((object)(resources.GetObject("rpiTo.Items4"))), ((int)(resources.GetObject("rpiTo.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items6"), ((object)(resources.GetObject("rpiTo.Items7"))), ((int)(resources.GetObject("rpiTo.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items9"), ((object)(resources.GetObject("rpiTo.Items10"))), ((int)(resources.GetObject("rpiTo.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items12"), ((object)(resources.GetObject("rpiTo.Items13"))), ((int)(resources.GetObject("rpiTo.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items15"), ((object)(resources.GetObject("rpiTo.Items16"))), ((int)(resources.GetObject("rpiTo.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items18"), ((object)(resources.GetObject("rpiTo.Items19"))), ((int)(resources.GetObject("rpiTo.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items21"), ((object)(resources.GetObject("rpiTo.Items22"))), ((int)(resources.GetObject("rpiTo.Items23")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items24"), ((object)(resources.GetObject("rpiTo.Items25"))), ((int)(resources.GetObject("rpiTo.Items26")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items27"), ((object)(resources.GetObject("rpiTo.Items28"))), ((int)(resources.GetObject("rpiTo.Items29")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items30"), ((object)(resources.GetObject("rpiTo.Items31"))), ((int)(resources.GetObject("rpiTo.Items32")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiTo.Items33"), ((object)(resources.GetObject("rpiTo.Items34"))), ((int)(resources.GetObject("rpiTo.Items35"))))});
            this.rpiTo.Name = "rpiTo";
            // 
            // rpiPositionFrom
            // 
            resources.ApplyResources(this.rpiPositionFrom, "rpiPositionFrom");
            this.rpiPositionFrom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiPositionFrom.Buttons"))))});
            this.rpiPositionFrom.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items"), ((object)(resources.GetObject("rpiPositionFrom.Items1"))), ((int)(resources.GetObject("rpiPositionFrom.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items3"), ((object)(resources.GetObject("rpiPositionFrom.Items4"))), ((int)(resources.GetObject("rpiPositionFrom.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items6"), ((object)(resources.GetObject("rpiPositionFrom.Items7"))), ((int)(resources.GetObject("rpiPositionFrom.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items9"), ((object)(resources.GetObject("rpiPositionFrom.Items10"))), ((int)(resources.GetObject("rpiPositionFrom.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items12"), ((object)(resources.GetObject("rpiPositionFrom.Items13"))), ((int)(resources.GetObject("rpiPositionFrom.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items15"), ((object)(resources.GetObject("rpiPositionFrom.Items16"))), ((int)(resources.GetObject("rpiPositionFrom.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items18"), ((object)(resources.GetObject("rpiPositionFrom.Items19"))), ((int)(resources.GetObject("rpiPositionFrom.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items21"), ((object)(resources.GetObject("rpiPositionFrom.Items22"))), ((int)(resources.GetObject("rpiPositionFrom.Items23")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items24"), ((object)(resources.GetObject("rpiPositionFrom.Items25"))), ((int)(resources.GetObject("rpiPositionFrom.Items26")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items27"), ((object)(resources.GetObject("rpiPositionFrom.Items28"))), ((int)(resources.GetObject("rpiPositionFrom.Items29")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionFrom.Items30"), ((object)(resources.GetObject("rpiPositionFrom.Items31"))), ((int)(resources.GetObject("rpiPositionFrom.Items32"))))});
            this.rpiPositionFrom.Name = "rpiPositionFrom";
            this.rpiPositionFrom.SelectedIndexChanged += new System.EventHandler(this.rpiPositionFrom_SelectedIndexChanged);
            // 
            // rpiPositionTo
            // 
            resources.ApplyResources(this.rpiPositionTo, "rpiPositionTo");
            this.rpiPositionTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiPositionTo.Buttons"))))});
            this.rpiPositionTo.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items"), ((object)(resources.GetObject("rpiPositionTo.Items1"))), ((int)(resources.GetObject("rpiPositionTo.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items3"), ((object)(resources.GetObject("rpiPositionTo.Items4"))), ((int)(resources.GetObject("rpiPositionTo.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items6"), ((object)(resources.GetObject("rpiPositionTo.Items7"))), ((int)(resources.GetObject("rpiPositionTo.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items9"), ((object)(resources.GetObject("rpiPositionTo.Items10"))), ((int)(resources.GetObject("rpiPositionTo.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items12"), ((object)(resources.GetObject("rpiPositionTo.Items13"))), ((int)(resources.GetObject("rpiPositionTo.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items15"), ((object)(resources.GetObject("rpiPositionTo.Items16"))), ((int)(resources.GetObject("rpiPositionTo.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items18"), ((object)(resources.GetObject("rpiPositionTo.Items19"))), ((int)(resources.GetObject("rpiPositionTo.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items21"), ((object)(resources.GetObject("rpiPositionTo.Items22"))), ((int)(resources.GetObject("rpiPositionTo.Items23")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items24"), ((object)(resources.GetObject("rpiPositionTo.Items25"))), ((int)(resources.GetObject("rpiPositionTo.Items26")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiPositionTo.Items27"), ((object)(resources.GetObject("rpiPositionTo.Items28"))), ((int)(resources.GetObject("rpiPositionTo.Items29"))))});
            this.rpiPositionTo.Name = "rpiPositionTo";
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label20.Name = "label20";
            // 
            // txtFile
            // 
            resources.ApplyResources(this.txtFile, "txtFile");
            this.txtFile.Name = "txtFile";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.label5.Click += new System.EventHandler(this.label5_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.label4.Click += new System.EventHandler(this.label4_Click);
            // 
            // txtFileProject
            // 
            resources.ApplyResources(this.txtFileProject, "txtFileProject");
            this.txtFileProject.Name = "txtFileProject";
            // 
            // txtTemplate
            // 
            resources.ApplyResources(this.txtTemplate, "txtTemplate");
            this.txtTemplate.Name = "txtTemplate";
            this.txtTemplate.ReadOnly = true;
            // 
            // optCharFileName
            // 
            resources.ApplyResources(this.optCharFileName, "optCharFileName");
            this.optCharFileName.Name = "optCharFileName";
            this.optCharFileName.TabStop = true;
            this.optCharFileName.UseVisualStyleBackColor = true;
            this.optCharFileName.Click += new System.EventHandler(this.optCharFileName_Click);
            // 
            // btnDocNumGen
            // 
            resources.ApplyResources(this.btnDocNumGen, "btnDocNumGen");
            this.btnDocNumGen.Name = "btnDocNumGen";
            this.btnDocNumGen.Click += new System.EventHandler(this.btnDocNumGen_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Name = "label3";
            // 
            // optChatProject
            // 
            resources.ApplyResources(this.optChatProject, "optChatProject");
            this.optChatProject.Name = "optChatProject";
            this.optChatProject.TabStop = true;
            this.optChatProject.UseVisualStyleBackColor = true;
            this.optChatProject.CheckedChanged += new System.EventHandler(this.optChatProject_CheckedChanged);
            this.optChatProject.Click += new System.EventHandler(this.optChatProject_Click);
            // 
            // optGenerateAndUseForAll
            // 
            resources.ApplyResources(this.optGenerateAndUseForAll, "optGenerateAndUseForAll");
            this.optGenerateAndUseForAll.Name = "optGenerateAndUseForAll";
            this.optGenerateAndUseForAll.TabStop = true;
            this.optGenerateAndUseForAll.UseVisualStyleBackColor = true;
            this.optGenerateAndUseForAll.Click += new System.EventHandler(this.optGenerateAndUseForAll_Click);
            // 
            // optGenearateForAll
            // 
            resources.ApplyResources(this.optGenearateForAll, "optGenearateForAll");
            this.optGenearateForAll.Name = "optGenearateForAll";
            this.optGenearateForAll.TabStop = true;
            this.optGenearateForAll.UseVisualStyleBackColor = true;
            this.optGenearateForAll.Click += new System.EventHandler(this.optGenearateForAll_Click);
            // 
            // btnOKClose
            // 
            resources.ApplyResources(this.btnOKClose, "btnOKClose");
            this.btnOKClose.Name = "btnOKClose";
            this.btnOKClose.UseVisualStyleBackColor = true;
            this.btnOKClose.Click += new System.EventHandler(this.btnOKClose_Click);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnNumberingOptions);
            this.panel1.Controls.Add(this.txtOrderID);
            this.panel1.Controls.Add(this.label20);
            this.panel1.Controls.Add(this.optGenerateAndUseForAll);
            this.panel1.Controls.Add(this.optGenearateForAll);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // pnNumberingOptions
            // 
            this.pnNumberingOptions.Controls.Add(this.chkCanChange);
            this.pnNumberingOptions.Controls.Add(this.label4);
            this.pnNumberingOptions.Controls.Add(this.label5);
            this.pnNumberingOptions.Controls.Add(this.optionDocumentTemplate);
            this.pnNumberingOptions.Controls.Add(this.btnClear);
            this.pnNumberingOptions.Controls.Add(this.optCharFileName);
            this.pnNumberingOptions.Controls.Add(this.txtFile);
            this.pnNumberingOptions.Controls.Add(this.txtFileProject);
            this.pnNumberingOptions.Controls.Add(this.txtTemplate);
            this.pnNumberingOptions.Controls.Add(this.btnDocNumGen);
            this.pnNumberingOptions.Controls.Add(this.label3);
            this.pnNumberingOptions.Controls.Add(this.optChatProject);
            resources.ApplyResources(this.pnNumberingOptions, "pnNumberingOptions");
            this.pnNumberingOptions.Name = "pnNumberingOptions";
            // 
            // chkCanChange
            // 
            resources.ApplyResources(this.chkCanChange, "chkCanChange");
            this.chkCanChange.Name = "chkCanChange";
            // 
            // optionDocumentTemplate
            // 
            resources.ApplyResources(this.optionDocumentTemplate, "optionDocumentTemplate");
            this.optionDocumentTemplate.Name = "optionDocumentTemplate";
            this.optionDocumentTemplate.TabStop = true;
            this.optionDocumentTemplate.UseVisualStyleBackColor = true;
            this.optionDocumentTemplate.CheckedChanged += new System.EventHandler(this.optionDocumentTemplate_CheckedChanged);
            this.optionDocumentTemplate.Click += new System.EventHandler(this.optionDocumentTemplate_Click);
            // 
            // txtOrderID
            // 
            resources.ApplyResources(this.txtOrderID, "txtOrderID");
            this.txtOrderID.Name = "txtOrderID";
            this.txtOrderID.ReadOnly = true;
            // 
            // pnlSheetNo
            // 
            this.pnlSheetNo.Controls.Add(this.txtShtNo);
            this.pnlSheetNo.Controls.Add(this.nuSheetNo);
            this.pnlSheetNo.Controls.Add(this.chkSheetNo);
            this.pnlSheetNo.Controls.Add(this.grSheetNo);
            resources.ApplyResources(this.pnlSheetNo, "pnlSheetNo");
            this.pnlSheetNo.Name = "pnlSheetNo";
            // 
            // txtShtNo
            // 
            resources.ApplyResources(this.txtShtNo, "txtShtNo");
            this.txtShtNo.Name = "txtShtNo";
            // 
            // nuSheetNo
            // 
            resources.ApplyResources(this.nuSheetNo, "nuSheetNo");
            this.nuSheetNo.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.nuSheetNo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nuSheetNo.Name = "nuSheetNo";
            this.nuSheetNo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chkSheetNo
            // 
            resources.ApplyResources(this.chkSheetNo, "chkSheetNo");
            this.chkSheetNo.Checked = true;
            this.chkSheetNo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSheetNo.Name = "chkSheetNo";
            this.chkSheetNo.UseVisualStyleBackColor = true;
            this.chkSheetNo.CheckedChanged += new System.EventHandler(this.chkSheetNo_CheckedChanged);
            // 
            // grSheetNo
            // 
            resources.ApplyResources(this.grSheetNo, "grSheetNo");
            this.grSheetNo.Name = "grSheetNo";
            this.grSheetNo.TabStop = false;
            this.grSheetNo.Enter += new System.EventHandler(this.grSheetNo_Enter);
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // tbDocumentNumber
            // 
            this.tbDocumentNumber.Controls.Add(this.tbDocNumber);
            this.tbDocumentNumber.Controls.Add(this.tbClientDocNo);
            this.tbDocumentNumber.Controls.Add(this.tbVenderDocNo);
            this.tbDocumentNumber.Controls.Add(this.tbAdvancedOptions);
            resources.ApplyResources(this.tbDocumentNumber, "tbDocumentNumber");
            this.tbDocumentNumber.Name = "tbDocumentNumber";
            this.tbDocumentNumber.SelectedIndex = 0;
            this.tbDocumentNumber.SelectedIndexChanged += new System.EventHandler(this.tbDocumentNumber_SelectedIndexChanged);
            // 
            // tbDocNumber
            // 
            this.tbDocNumber.Controls.Add(this.panel1);
            resources.ApplyResources(this.tbDocNumber, "tbDocNumber");
            this.tbDocNumber.Name = "tbDocNumber";
            this.tbDocNumber.UseVisualStyleBackColor = true;
            // 
            // tbClientDocNo
            // 
            this.tbClientDocNo.Controls.Add(this.panel2);
            resources.ApplyResources(this.tbClientDocNo, "tbClientDocNo");
            this.tbClientDocNo.Name = "tbClientDocNo";
            this.tbClientDocNo.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnclientTempClear);
            this.panel2.Controls.Add(this.txtClientProjectID);
            this.panel2.Controls.Add(this.lblClientProjectID);
            this.panel2.Controls.Add(this.txtClientTemplate);
            this.panel2.Controls.Add(this.btnClientGenTemplate);
            this.panel2.Controls.Add(this.lblClientNumTemplate);
            this.panel2.Controls.Add(this.optClientGenerateAndUseForAll);
            this.panel2.Controls.Add(this.optClientGenearateForAll);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // btnclientTempClear
            // 
            resources.ApplyResources(this.btnclientTempClear, "btnclientTempClear");
            this.btnclientTempClear.Name = "btnclientTempClear";
            this.btnclientTempClear.Click += new System.EventHandler(this.btnclientTempClear_Click);
            // 
            // txtClientProjectID
            // 
            resources.ApplyResources(this.txtClientProjectID, "txtClientProjectID");
            this.txtClientProjectID.Name = "txtClientProjectID";
            this.txtClientProjectID.ReadOnly = true;
            // 
            // lblClientProjectID
            // 
            resources.ApplyResources(this.lblClientProjectID, "lblClientProjectID");
            this.lblClientProjectID.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblClientProjectID.Name = "lblClientProjectID";
            // 
            // txtClientTemplate
            // 
            resources.ApplyResources(this.txtClientTemplate, "txtClientTemplate");
            this.txtClientTemplate.Name = "txtClientTemplate";
            this.txtClientTemplate.ReadOnly = true;
            // 
            // btnClientGenTemplate
            // 
            resources.ApplyResources(this.btnClientGenTemplate, "btnClientGenTemplate");
            this.btnClientGenTemplate.Name = "btnClientGenTemplate";
            this.btnClientGenTemplate.Click += new System.EventHandler(this.btnClientGenTemplate_Click);
            // 
            // lblClientNumTemplate
            // 
            resources.ApplyResources(this.lblClientNumTemplate, "lblClientNumTemplate");
            this.lblClientNumTemplate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblClientNumTemplate.Name = "lblClientNumTemplate";
            // 
            // optClientGenerateAndUseForAll
            // 
            resources.ApplyResources(this.optClientGenerateAndUseForAll, "optClientGenerateAndUseForAll");
            this.optClientGenerateAndUseForAll.Name = "optClientGenerateAndUseForAll";
            this.optClientGenerateAndUseForAll.TabStop = true;
            this.optClientGenerateAndUseForAll.UseVisualStyleBackColor = true;
            this.optClientGenerateAndUseForAll.Click += new System.EventHandler(this.optClientGenerateAndUseForAll_Click);
            // 
            // optClientGenearateForAll
            // 
            resources.ApplyResources(this.optClientGenearateForAll, "optClientGenearateForAll");
            this.optClientGenearateForAll.Name = "optClientGenearateForAll";
            this.optClientGenearateForAll.TabStop = true;
            this.optClientGenearateForAll.UseVisualStyleBackColor = true;
            this.optClientGenearateForAll.Click += new System.EventHandler(this.optClientGenearateForAll_Click);
            // 
            // tbVenderDocNo
            // 
            this.tbVenderDocNo.Controls.Add(this.panel3);
            resources.ApplyResources(this.tbVenderDocNo, "tbVenderDocNo");
            this.tbVenderDocNo.Name = "tbVenderDocNo";
            this.tbVenderDocNo.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnVenderDocClear);
            this.panel3.Controls.Add(this.txtVenderOrderNo);
            this.panel3.Controls.Add(this.lblVenderProject);
            this.panel3.Controls.Add(this.txtVenderTemplate);
            this.panel3.Controls.Add(this.btnVendertemplate);
            this.panel3.Controls.Add(this.lblNumtemplate);
            this.panel3.Controls.Add(this.optVenderGenerateAndUseForAll);
            this.panel3.Controls.Add(this.optVenderGenearateForAll);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // btnVenderDocClear
            // 
            resources.ApplyResources(this.btnVenderDocClear, "btnVenderDocClear");
            this.btnVenderDocClear.Name = "btnVenderDocClear";
            this.btnVenderDocClear.Click += new System.EventHandler(this.btnVenderDocClear_Click);
            // 
            // txtVenderOrderNo
            // 
            resources.ApplyResources(this.txtVenderOrderNo, "txtVenderOrderNo");
            this.txtVenderOrderNo.Name = "txtVenderOrderNo";
            this.txtVenderOrderNo.ReadOnly = true;
            // 
            // lblVenderProject
            // 
            resources.ApplyResources(this.lblVenderProject, "lblVenderProject");
            this.lblVenderProject.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblVenderProject.Name = "lblVenderProject";
            // 
            // txtVenderTemplate
            // 
            resources.ApplyResources(this.txtVenderTemplate, "txtVenderTemplate");
            this.txtVenderTemplate.Name = "txtVenderTemplate";
            this.txtVenderTemplate.ReadOnly = true;
            // 
            // btnVendertemplate
            // 
            resources.ApplyResources(this.btnVendertemplate, "btnVendertemplate");
            this.btnVendertemplate.Name = "btnVendertemplate";
            this.btnVendertemplate.Click += new System.EventHandler(this.btnVendertemplate_Click);
            // 
            // lblNumtemplate
            // 
            resources.ApplyResources(this.lblNumtemplate, "lblNumtemplate");
            this.lblNumtemplate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNumtemplate.Name = "lblNumtemplate";
            // 
            // optVenderGenerateAndUseForAll
            // 
            resources.ApplyResources(this.optVenderGenerateAndUseForAll, "optVenderGenerateAndUseForAll");
            this.optVenderGenerateAndUseForAll.Name = "optVenderGenerateAndUseForAll";
            this.optVenderGenerateAndUseForAll.TabStop = true;
            this.optVenderGenerateAndUseForAll.UseVisualStyleBackColor = true;
            this.optVenderGenerateAndUseForAll.Click += new System.EventHandler(this.optVenderGenerateAndUseForAll_Click);
            // 
            // optVenderGenearateForAll
            // 
            resources.ApplyResources(this.optVenderGenearateForAll, "optVenderGenearateForAll");
            this.optVenderGenearateForAll.Name = "optVenderGenearateForAll";
            this.optVenderGenearateForAll.TabStop = true;
            this.optVenderGenearateForAll.UseVisualStyleBackColor = true;
            this.optVenderGenearateForAll.Click += new System.EventHandler(this.optVenderGenearateForAll_Click);
            // 
            // tbAdvancedOptions
            // 
            this.tbAdvancedOptions.Controls.Add(this.btnSelectFile);
            this.tbAdvancedOptions.Controls.Add(this.grdSample);
            this.tbAdvancedOptions.Controls.Add(this.txtFileName);
            this.tbAdvancedOptions.Controls.Add(this.label1);
            this.tbAdvancedOptions.Controls.Add(this.pnlAdvanced);
            this.tbAdvancedOptions.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.tbAdvancedOptions, "tbAdvancedOptions");
            this.tbAdvancedOptions.Name = "tbAdvancedOptions";
            this.tbAdvancedOptions.UseVisualStyleBackColor = true;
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
            this.gcProperty.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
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
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items"), ((object)(resources.GetString("rpiProperty.Items1"))), ((int)(resources.GetObject("rpiProperty.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items3"), ((object)(resources.GetString("rpiProperty.Items4"))), ((int)(resources.GetObject("rpiProperty.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items6"), ((object)(resources.GetString("rpiProperty.Items7"))), ((int)(resources.GetObject("rpiProperty.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items9"), ((object)(resources.GetString("rpiProperty.Items10"))), ((int)(resources.GetObject("rpiProperty.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items12"), ((object)(resources.GetString("rpiProperty.Items13"))), ((int)(resources.GetObject("rpiProperty.Items14")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items15"), ((object)(resources.GetString("rpiProperty.Items16"))), ((int)(resources.GetObject("rpiProperty.Items17")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items18"), ((object)(resources.GetString("rpiProperty.Items19"))), ((int)(resources.GetObject("rpiProperty.Items20")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items21"), ((object)(resources.GetString("rpiProperty.Items22"))), ((int)(resources.GetObject("rpiProperty.Items23")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiProperty.Items24"), ((object)(resources.GetString("rpiProperty.Items25"))), ((int)(resources.GetObject("rpiProperty.Items26"))))});
            this.rpiProperty.Name = "rpiProperty";
            // 
            // gcValue
            // 
            resources.ApplyResources(this.gcValue, "gcValue");
            this.gcValue.FieldName = "VALUE";
            this.gcValue.Name = "gcValue";
            this.gcValue.OptionsColumn.AllowEdit = false;
            this.gcValue.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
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
            this.pnlAdvanced.Controls.Add(this.pnlSheetNo);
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
            this.rpiPsotionTo,
            this.rpiPsotionFrom});
            this.tlpGrid.SetToolTip(this.grdAdNumdering, resources.GetString("grdAdNumdering.ToolTip"));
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
            this.gcIs});
            this.gvAdvanced.GridControl = this.grdAdNumdering;
            this.gvAdvanced.Name = "gvAdvanced";
            this.gvAdvanced.OptionsView.ColumnAutoWidth = false;
            this.gvAdvanced.OptionsView.ShowGroupPanel = false;
            this.gvAdvanced.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvAdvanced_FocusedRowChanged);
            this.gvAdvanced.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
            // 
            // gclOBJECT_PROPERTIES
            // 
            resources.ApplyResources(this.gclOBJECT_PROPERTIES, "gclOBJECT_PROPERTIES");
            this.gclOBJECT_PROPERTIES.ColumnEdit = this.rpiProperties;
            this.gclOBJECT_PROPERTIES.FieldName = "OBJECT_PROPERTIES";
            this.gclOBJECT_PROPERTIES.Name = "gclOBJECT_PROPERTIES";
            // 
            // gclNUMBER_FROM
            // 
            resources.ApplyResources(this.gclNUMBER_FROM, "gclNUMBER_FROM");
            this.gclNUMBER_FROM.ColumnEdit = this.rpiFrom;
            this.gclNUMBER_FROM.FieldName = "NUMBER_FROM";
            this.gclNUMBER_FROM.Name = "gclNUMBER_FROM";
            // 
            // gclInsert
            // 
            resources.ApplyResources(this.gclInsert, "gclInsert");
            this.gclInsert.ColumnEdit = this.rpiLength;
            this.gclInsert.FieldName = "NUMBER_LENGTH";
            this.gclInsert.Name = "gclInsert";
            this.gclInsert.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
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
            // gcPositionFrom
            // 
            resources.ApplyResources(this.gcPositionFrom, "gcPositionFrom");
            this.gcPositionFrom.ColumnEdit = this.rpiPsotionFrom;
            this.gcPositionFrom.FieldName = "POSITION_FROM";
            this.gcPositionFrom.Name = "gcPositionFrom";
            this.gcPositionFrom.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcPositionFrom.OptionsColumn.AllowMove = false;
            this.gcPositionFrom.OptionsColumn.AllowShowHide = false;
            // 
            // rpiPsotionFrom
            // 
            resources.ApplyResources(this.rpiPsotionFrom, "rpiPsotionFrom");
            this.rpiPsotionFrom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiPsotionFrom.IsFloatValue = false;
            this.rpiPsotionFrom.Mask.EditMask = resources.GetString("rpiPsotionFrom.Mask.EditMask");
            this.rpiPsotionFrom.MaxValue = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.rpiPsotionFrom.Name = "rpiPsotionFrom";
            // 
            // gcTo
            // 
            resources.ApplyResources(this.gcTo, "gcTo");
            this.gcTo.FieldName = "TTO";
            this.gcTo.Name = "gcTo";
            this.gcTo.OptionsColumn.AllowEdit = false;
            this.gcTo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcTo.OptionsColumn.AllowMove = false;
            this.gcTo.OptionsColumn.AllowShowHide = false;
            this.gcTo.OptionsColumn.AllowSize = false;
            this.gcTo.OptionsColumn.FixedWidth = true;
            this.gcTo.OptionsColumn.ReadOnly = true;
            // 
            // gcPositionTo
            // 
            resources.ApplyResources(this.gcPositionTo, "gcPositionTo");
            this.gcPositionTo.ColumnEdit = this.rpiPsotionTo;
            this.gcPositionTo.FieldName = "POSITION_TO";
            this.gcPositionTo.Name = "gcPositionTo";
            this.gcPositionTo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcPositionTo.OptionsColumn.AllowMove = false;
            // 
            // rpiPsotionTo
            // 
            resources.ApplyResources(this.rpiPsotionTo, "rpiPsotionTo");
            this.rpiPsotionTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiPsotionTo.IsFloatValue = false;
            this.rpiPsotionTo.Mask.EditMask = resources.GetString("rpiPsotionTo.Mask.EditMask");
            this.rpiPsotionTo.MaxValue = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.rpiPsotionTo.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.rpiPsotionTo.Name = "rpiPsotionTo";
            // 
            // gcIs
            // 
            resources.ApplyResources(this.gcIs, "gcIs");
            this.gcIs.FieldName = "IIS";
            this.gcIs.Name = "gcIs";
            this.gcIs.OptionsColumn.AllowEdit = false;
            this.gcIs.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcIs.OptionsColumn.AllowMove = false;
            this.gcIs.OptionsColumn.AllowShowHide = false;
            this.gcIs.OptionsColumn.AllowSize = false;
            this.gcIs.OptionsColumn.FixedWidth = true;
            this.gcIs.OptionsColumn.ReadOnly = true;
            // 
            // rpiProp
            // 
            resources.ApplyResources(this.rpiProp, "rpiProp");
            this.rpiProp.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiProp.Buttons"))))});
            this.rpiProp.Name = "rpiProp";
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
            // frmDocumentNumberGeneration
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbDocumentNumber);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnOKClose);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDocumentNumberGeneration";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmDocumentNumberGeneration_Load);
            ((System.ComponentModel.ISupportInitialize)(this.rpiProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPositionFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPositionTo)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnNumberingOptions.ResumeLayout(false);
            this.pnNumberingOptions.PerformLayout();
            this.pnlSheetNo.ResumeLayout(false);
            this.pnlSheetNo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nuSheetNo)).EndInit();
            this.tbDocumentNumber.ResumeLayout(false);
            this.tbDocNumber.ResumeLayout(false);
            this.tbClientDocNo.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tbVenderDocNo.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tbAdvancedOptions.ResumeLayout(false);
            this.tbAdvancedOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSample)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSample)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiProperty)).EndInit();
            this.pnlAdvanced.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdAdNumdering)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvAdvanced)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPsotionFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPsotionTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiProp)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
