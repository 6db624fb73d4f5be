namespace Document
{
    partial class frmDocumentTemplates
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocumentTemplates));
            this.btnExit = new System.Windows.Forms.Button();
            this.btnOKClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.grdTemplates = new DevExpress.XtraGrid.GridControl();
            this.cmnuTemplate = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuTemplatePreview = new System.Windows.Forms.ToolStripMenuItem();
            this.gvMainView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiProjDependent = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.nmNoOfFiles = new System.Windows.Forms.NumericUpDown();
            this.lblNoOfFiles = new System.Windows.Forms.Label();
            this.cboFileNameLogic = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnPrieviewSelTemplate = new System.Windows.Forms.Button();
            this.btnRemoveSelTemplate = new System.Windows.Forms.Button();
            this.txtSelTemplateFile = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnBrowseTemplate = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.cboLookFor = new System.Windows.Forms.ComboBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnProject = new System.Windows.Forms.Button();
            this.label21 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblProject = new System.Windows.Forms.Label();
            this.cboSearchFor = new System.Windows.Forms.ComboBox();
            this.txtOrder = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ChkShowGenIndpendent = new System.Windows.Forms.CheckBox();
            this.ofdSD = new System.Windows.Forms.OpenFileDialog();
            this.panel1.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdTemplates)).BeginInit();
            this.cmnuTemplate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvMainView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiProjDependent)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmNoOfFiles)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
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
            // panel1
            // 
            this.panel1.Controls.Add(this.panel6);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.panel4);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.grdTemplates);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // grdTemplates
            // 
            this.grdTemplates.AllowDrop = true;
            this.grdTemplates.ContextMenuStrip = this.cmnuTemplate;
            resources.ApplyResources(this.grdTemplates, "grdTemplates");
            this.grdTemplates.MainView = this.gvMainView;
            this.grdTemplates.Name = "grdTemplates";
            this.grdTemplates.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiProjDependent});
            this.grdTemplates.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMainView});
            this.grdTemplates.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdTemplates_MouseDown);
            // 
            // cmnuTemplate
            // 
            this.cmnuTemplate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuTemplatePreview});
            this.cmnuTemplate.Name = "cmnuPuchList";
            resources.ApplyResources(this.cmnuTemplate, "cmnuTemplate");
            // 
            // mnuTemplatePreview
            // 
            this.mnuTemplatePreview.Name = "mnuTemplatePreview";
            resources.ApplyResources(this.mnuTemplatePreview, "mnuTemplatePreview");
            this.mnuTemplatePreview.Click += new System.EventHandler(this.mnuTemplatePreview_Click);
            // 
            // gvMainView
            // 
            this.gvMainView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn10,
            this.gridColumn9,
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn6,
            this.gridColumn7,
            this.gridColumn8});
            this.gvMainView.GridControl = this.grdTemplates;
            this.gvMainView.Name = "gvMainView";
            this.gvMainView.OptionsBehavior.Editable = false;
            this.gvMainView.OptionsCustomization.AllowFilter = false;
            this.gvMainView.OptionsCustomization.AllowRowSizing = true;
            this.gvMainView.OptionsMenu.EnableColumnMenu = false;
            this.gvMainView.OptionsMenu.EnableFooterMenu = false;
            this.gvMainView.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvMainView.OptionsView.ColumnAutoWidth = false;
            this.gvMainView.OptionsView.ShowAutoFilterRow = true;
            this.gvMainView.OptionsView.ShowGroupPanel = false;
            this.gvMainView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gvMainView_MouseDown);
            this.gvMainView.Click += new System.EventHandler(this.gvMainView_Click);
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "OBJECT";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowMove = false;
            this.gridColumn1.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "TEMPLATE_TYPE";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn2.OptionsColumn.AllowMove = false;
            this.gridColumn2.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn3
            // 
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.FieldName = "TEMPLATE_NAME";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowMove = false;
            this.gridColumn3.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn10
            // 
            resources.ApplyResources(this.gridColumn10, "gridColumn10");
            this.gridColumn10.FieldName = "GENEALOGY_STRING";
            this.gridColumn10.Name = "gridColumn10";
            // 
            // gridColumn9
            // 
            resources.ApplyResources(this.gridColumn9, "gridColumn9");
            this.gridColumn9.FieldName = "GENO_KEY";
            this.gridColumn9.Name = "gridColumn9";
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "ORIGINAL_F_NAME";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumn4.OptionsColumn.AllowMove = false;
            this.gridColumn4.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn5
            // 
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.FieldName = "TEMPLATE_ID";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowMove = false;
            this.gridColumn5.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn6
            // 
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.FieldName = "FILE_NAMING_LOGIC";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowMove = false;
            this.gridColumn6.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn7
            // 
            resources.ApplyResources(this.gridColumn7, "gridColumn7");
            this.gridColumn7.FieldName = "FILE_NAMING_LOGIC_STR";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowMove = false;
            this.gridColumn7.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn8
            // 
            resources.ApplyResources(this.gridColumn8, "gridColumn8");
            this.gridColumn8.FieldName = "EXT_FILE_ID";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.AllowMove = false;
            this.gridColumn8.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpiProjDependent
            // 
            resources.ApplyResources(this.rpiProjDependent, "rpiProjDependent");
            this.rpiProjDependent.Name = "rpiProjDependent";
            this.rpiProjDependent.ValueChecked = 1;
            this.rpiProjDependent.ValueUnchecked = 0;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.panel3);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.nmNoOfFiles);
            this.panel3.Controls.Add(this.lblNoOfFiles);
            this.panel3.Controls.Add(this.cboFileNameLogic);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.btnPrieviewSelTemplate);
            this.panel3.Controls.Add(this.btnRemoveSelTemplate);
            this.panel3.Controls.Add(this.txtSelTemplateFile);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.btnBrowseTemplate);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // nmNoOfFiles
            // 
            resources.ApplyResources(this.nmNoOfFiles, "nmNoOfFiles");
            this.nmNoOfFiles.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nmNoOfFiles.Name = "nmNoOfFiles";
            this.nmNoOfFiles.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblNoOfFiles
            // 
            resources.ApplyResources(this.lblNoOfFiles, "lblNoOfFiles");
            this.lblNoOfFiles.Name = "lblNoOfFiles";
            // 
            // cboFileNameLogic
            // 
            this.cboFileNameLogic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFileNameLogic.FormattingEnabled = true;
            this.cboFileNameLogic.Items.AddRange(new object[] {
            resources.GetString("cboFileNameLogic.Items"),
            resources.GetString("cboFileNameLogic.Items1")});
            resources.ApplyResources(this.cboFileNameLogic, "cboFileNameLogic");
            this.cboFileNameLogic.Name = "cboFileNameLogic";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnPrieviewSelTemplate
            // 
            resources.ApplyResources(this.btnPrieviewSelTemplate, "btnPrieviewSelTemplate");
            this.btnPrieviewSelTemplate.Name = "btnPrieviewSelTemplate";
            this.btnPrieviewSelTemplate.Click += new System.EventHandler(this.btnPrieviewSelTemplate_Click);
            // 
            // btnRemoveSelTemplate
            // 
            resources.ApplyResources(this.btnRemoveSelTemplate, "btnRemoveSelTemplate");
            this.btnRemoveSelTemplate.Name = "btnRemoveSelTemplate";
            this.btnRemoveSelTemplate.Click += new System.EventHandler(this.btnRemoveSelTemplate_Click);
            // 
            // txtSelTemplateFile
            // 
            this.txtSelTemplateFile.AllowDrop = true;
            resources.ApplyResources(this.txtSelTemplateFile, "txtSelTemplateFile");
            this.txtSelTemplateFile.Name = "txtSelTemplateFile";
            this.txtSelTemplateFile.ReadOnly = true;
            this.txtSelTemplateFile.TabStop = false;
            this.txtSelTemplateFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtSelTemplateFile_DragDrop);
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnBrowseTemplate
            // 
            resources.ApplyResources(this.btnBrowseTemplate, "btnBrowseTemplate");
            this.btnBrowseTemplate.Name = "btnBrowseTemplate";
            this.btnBrowseTemplate.Click += new System.EventHandler(this.btnBrowseTemplate_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.cboLookFor);
            this.panel4.Controls.Add(this.btnSearch);
            this.panel4.Controls.Add(this.btnProject);
            this.panel4.Controls.Add(this.label21);
            this.panel4.Controls.Add(this.label5);
            this.panel4.Controls.Add(this.lblProject);
            this.panel4.Controls.Add(this.cboSearchFor);
            this.panel4.Controls.Add(this.txtOrder);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // cboLookFor
            // 
            this.cboLookFor.FormattingEnabled = true;
            resources.ApplyResources(this.cboLookFor, "cboLookFor");
            this.cboLookFor.Name = "cboLookFor";
            this.cboLookFor.TextChanged += new System.EventHandler(this.cboLookFor_TextChanged);
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnProject
            // 
            resources.ApplyResources(this.btnProject, "btnProject");
            this.btnProject.Name = "btnProject";
            this.btnProject.UseVisualStyleBackColor = true;
            this.btnProject.Click += new System.EventHandler(this.btnProject_Click);
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // lblProject
            // 
            resources.ApplyResources(this.lblProject, "lblProject");
            this.lblProject.Name = "lblProject";
            // 
            // cboSearchFor
            // 
            this.cboSearchFor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cboSearchFor.FormattingEnabled = true;
            this.cboSearchFor.Items.AddRange(new object[] {
            resources.GetString("cboSearchFor.Items")});
            resources.ApplyResources(this.cboSearchFor, "cboSearchFor");
            this.cboSearchFor.Name = "cboSearchFor";
            // 
            // txtOrder
            // 
            resources.ApplyResources(this.txtOrder, "txtOrder");
            this.txtOrder.Name = "txtOrder";
            this.txtOrder.ReadOnly = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnOKClose);
            this.groupBox1.Controls.Add(this.ChkShowGenIndpendent);
            this.groupBox1.Controls.Add(this.btnExit);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // ChkShowGenIndpendent
            // 
            resources.ApplyResources(this.ChkShowGenIndpendent, "ChkShowGenIndpendent");
            this.ChkShowGenIndpendent.Name = "ChkShowGenIndpendent";
            this.ChkShowGenIndpendent.UseVisualStyleBackColor = true;
            this.ChkShowGenIndpendent.CheckedChanged += new System.EventHandler(this.ChkShowGenIndpendent_CheckedChanged);
            // 
            // frmDocumentTemplates
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDocumentTemplates";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmDocumentTemplates_Load);
            this.panel1.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdTemplates)).EndInit();
            this.cmnuTemplate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvMainView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiProjDependent)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmNoOfFiles)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnOKClose;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cboSearchFor;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ComboBox cboLookFor;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraGrid.GridControl grdTemplates;
        private DevExpress.XtraGrid.Views.Grid.GridView gvMainView;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiProjDependent;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ComboBox cboFileNameLogic;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnPrieviewSelTemplate;
        private System.Windows.Forms.Button btnRemoveSelTemplate;
        private System.Windows.Forms.TextBox txtSelTemplateFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnBrowseTemplate;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.OpenFileDialog ofdSD;
        private System.Windows.Forms.ContextMenuStrip cmnuTemplate;
        private System.Windows.Forms.ToolStripMenuItem mnuTemplatePreview;
        private System.Windows.Forms.CheckBox ChkShowGenIndpendent;
        private System.Windows.Forms.NumericUpDown nmNoOfFiles;
        private System.Windows.Forms.Label lblNoOfFiles;
        private System.Windows.Forms.TextBox txtOrder;
        private System.Windows.Forms.Label lblProject;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnProject;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
