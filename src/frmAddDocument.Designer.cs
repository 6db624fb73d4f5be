using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList.Columns;

namespace Document
{
    partial class frmAddDocument
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddDocument));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.cmbGenealogySearch = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnSearchGenealogy = new System.Windows.Forms.Button();
            this.pnlPartGeno = new System.Windows.Forms.Panel();
            this.chkPartBasedGenealogys = new System.Windows.Forms.CheckBox();
            this.xtlGenealogy = new DevExpress.XtraTreeList.TreeList();
            this.tlcGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcParentgenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlclevelNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlclevelcode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcleveldesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcIshidden = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSelectItem = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.pnlBasicButtons = new System.Windows.Forms.Panel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnOKClose = new System.Windows.Forms.Button();
            this.nbcDocuments = new DevExpress.XtraNavBar.NavBarControl();
            this.xnbgFileOptions = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupControlContainer7 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.pnlfileOptions = new System.Windows.Forms.Panel();
            this.splconFileOptions = new System.Windows.Forms.SplitContainer();
            this.pnlFileandFolders = new System.Windows.Forms.Panel();
            this.btnInherit = new System.Windows.Forms.Button();
            this.btnPersonalFolderClear = new System.Windows.Forms.Button();
            this.btnPersonalFolder = new System.Windows.Forms.Button();
            this.txtPersonalFolder = new System.Windows.Forms.TextBox();
            this.btnFileClear = new System.Windows.Forms.Button();
            this.txtFN = new System.Windows.Forms.TextBox();
            this.btnSelectFile = new System.Windows.Forms.Button();
            this.btnFDPreview = new System.Windows.Forms.Button();
            this.grpCorrOptions = new System.Windows.Forms.GroupBox();
            this.label54 = new System.Windows.Forms.Label();
            this.chkSelectMail = new System.Windows.Forms.CheckBox();
            this.chkPersonalFolder = new System.Windows.Forms.CheckBox();
            this.lblShowAttachment = new System.Windows.Forms.Label();
            this.lblSenderName1 = new System.Windows.Forms.Label();
            this.lblSentOn = new System.Windows.Forms.Label();
            this.pnlAttachment = new System.Windows.Forms.Panel();
            this.xtlAttachment = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn19 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.treeListColumn20 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.navBarGroupControlContainer8 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.pnlDocProperties = new System.Windows.Forms.Panel();
            this.grdDocProperties = new DevExpress.XtraGrid.GridControl();
            this.grdviewDoc = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPropertyValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn12 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn13 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiButton = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.rpiCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.rpiComboAuto = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.rpiNumeric = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.rpiCheck = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.rpiDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.rpiText = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.rpiCmbYesNo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.rpicboPublish = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.rpiIncomingOutgoin = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.rpiComboWrench = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grpDocLevels = new System.Windows.Forms.GroupBox();
            this.lblDocLev = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.nbgWorkflow = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.pnlWorkflow = new System.Windows.Forms.Panel();
            this.lblTransmittalNeededforWIPDocumnets = new System.Windows.Forms.Label();
            this.chkAddAsReleased = new System.Windows.Forms.CheckBox();
            this.lblGuidedAssign = new System.Windows.Forms.LinkLabel();
            this.chkStartWorkflow = new System.Windows.Forms.CheckBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.nbgccLinkProperties = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbMainDoc = new System.Windows.Forms.GroupBox();
            this.txtSheetNo = new System.Windows.Forms.TextBox();
            this.btnBrowseDocNo = new System.Windows.Forms.Button();
            this.txtMainDocNo = new System.Windows.Forms.TextBox();
            this.lblSheetNo = new System.Windows.Forms.Label();
            this.lblMainDocument = new System.Windows.Forms.Label();
            this.xnbgLinkProperties = new DevExpress.XtraNavBar.NavBarGroup();
            this.xnbgDocumentProperties = new DevExpress.XtraNavBar.NavBarGroup();
            this.xnbgWorkflowOptions = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbrDocumentProperties = new DevExpress.XtraNavBar.NavBarControl();
            this.nbgOptions = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupControlContainer12 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.navBarViewOptions = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarNotifcation = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiPersonalizeView = new DevExpress.XtraNavBar.NavBarItem();
            this.navItNotification = new DevExpress.XtraNavBar.NavBarItem();
            this.navitMatchingTasks = new DevExpress.XtraNavBar.NavBarItem();
            this.navFileoptions = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.chkSelectFolder = new DevExpress.XtraEditors.CheckEdit();
            this.chkTemplates = new DevExpress.XtraEditors.CheckEdit();
            this.chkOutlook = new DevExpress.XtraEditors.CheckEdit();
            this.chkWDocs = new DevExpress.XtraEditors.CheckEdit();
            this.chkSelectFile = new DevExpress.XtraEditors.CheckEdit();
            this.navViewOptions = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.navBarGroupFileOptions = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupViewOptions = new DevExpress.XtraNavBar.NavBarGroup();
            this.navItfileorfolder = new DevExpress.XtraNavBar.NavBarItem();
            this.navItOutlook = new DevExpress.XtraNavBar.NavBarItem();
            this.navItTemplates = new DevExpress.XtraNavBar.NavBarItem();
            this.navItWrenchDocument = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroupControlContainer1 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.panel8 = new System.Windows.Forms.Panel();
            this.nbrGDocProperties = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiBasicOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navItCorrespondence = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiTemplates = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiWrenchDocument = new DevExpress.XtraNavBar.NavBarItem();
            this.splDocuments = new DevExpress.XtraEditors.SplitterControl();
            this.pnlNavBar = new System.Windows.Forms.Panel();
            this.imgImages16 = new System.Windows.Forms.ImageList(this.components);
            this.imgImages32 = new System.Windows.Forms.ImageList(this.components);
            this.tlpfilePath = new DevExpress.Utils.ToolTipController(this.components);
            this.ttDocument = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlPartGeno.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlGenealogy)).BeginInit();
            this.pnlBasicButtons.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbcDocuments)).BeginInit();
            this.nbcDocuments.SuspendLayout();
            this.navBarGroupControlContainer7.SuspendLayout();
            this.pnlfileOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splconFileOptions)).BeginInit();
            this.splconFileOptions.Panel1.SuspendLayout();
            this.splconFileOptions.Panel2.SuspendLayout();
            this.splconFileOptions.SuspendLayout();
            this.pnlFileandFolders.SuspendLayout();
            this.grpCorrOptions.SuspendLayout();
            this.pnlAttachment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlAttachment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.navBarGroupControlContainer8.SuspendLayout();
            this.pnlDocProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDocProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdviewDoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboAuto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCmbYesNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpicboPublish)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiIncomingOutgoin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboWrench)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.grpDocLevels.SuspendLayout();
            this.nbgWorkflow.SuspendLayout();
            this.pnlWorkflow.SuspendLayout();
            this.nbgccLinkProperties.SuspendLayout();
            this.panel1.SuspendLayout();
            this.gbMainDoc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbrDocumentProperties)).BeginInit();
            this.nbrDocumentProperties.SuspendLayout();
            this.navBarGroupControlContainer12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBarViewOptions)).BeginInit();
            this.navBarViewOptions.SuspendLayout();
            this.navFileoptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSelectFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTemplates.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOutlook.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWDocs.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSelectFile.Properties)).BeginInit();
            this.navBarGroupControlContainer1.SuspendLayout();
            this.panel8.SuspendLayout();
            this.pnlNavBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.cmbGenealogySearch);
            this.splitContainer2.Panel1.Controls.Add(this.panel2);
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.pnlPartGeno);
            this.splitContainer2.Panel2.Controls.Add(this.xtlGenealogy);
            // 
            // cmbGenealogySearch
            // 
            this.cmbGenealogySearch.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.cmbGenealogySearch, "cmbGenealogySearch");
            this.cmbGenealogySearch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cmbGenealogySearch.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbGenealogySearch.FormattingEnabled = true;
            this.cmbGenealogySearch.Name = "cmbGenealogySearch";
            this.cmbGenealogySearch.TextUpdate += new System.EventHandler(this.cmbGenealogySearch_TextUpdate);
            this.cmbGenealogySearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbGenealogySearch_KeyDown);
            this.cmbGenealogySearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbGenealogySearch_KeyPress);
            this.cmbGenealogySearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cmbGenealogySearch_KeyUp);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnSearchGenealogy);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // btnSearchGenealogy
            // 
            resources.ApplyResources(this.btnSearchGenealogy, "btnSearchGenealogy");
            this.btnSearchGenealogy.Name = "btnSearchGenealogy";
            this.btnSearchGenealogy.UseVisualStyleBackColor = true;
            this.btnSearchGenealogy.Click += new System.EventHandler(this.btnSearchGenealogy_Click);
            // 
            // pnlPartGeno
            // 
            this.pnlPartGeno.Controls.Add(this.chkPartBasedGenealogys);
            resources.ApplyResources(this.pnlPartGeno, "pnlPartGeno");
            this.pnlPartGeno.Name = "pnlPartGeno";
            // 
            // chkPartBasedGenealogys
            // 
            resources.ApplyResources(this.chkPartBasedGenealogys, "chkPartBasedGenealogys");
            this.chkPartBasedGenealogys.Name = "chkPartBasedGenealogys";
            this.chkPartBasedGenealogys.UseVisualStyleBackColor = true;
            this.chkPartBasedGenealogys.CheckedChanged += new System.EventHandler(this.chkPartBasedGenealogys_CheckedChanged);
            // 
            // xtlGenealogy
            // 
            this.xtlGenealogy.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcGenoKey,
            this.tlcParentgenoKey,
            this.tlcObject,
            this.tlclevelNumber,
            this.tlclevelcode,
            this.tlcleveldesc,
            this.tlcIshidden,
            this.tlcSelectItem});
            resources.ApplyResources(this.xtlGenealogy, "xtlGenealogy");
            this.xtlGenealogy.Name = "xtlGenealogy";
            this.xtlGenealogy.OptionsMenu.EnableColumnMenu = false;
            this.xtlGenealogy.OptionsMenu.EnableFooterMenu = false;
            this.xtlGenealogy.OptionsView.ShowColumns = false;
            this.xtlGenealogy.OptionsView.ShowHorzLines = false;
            this.xtlGenealogy.OptionsView.ShowIndicator = false;
            this.xtlGenealogy.MouseClick += new System.Windows.Forms.MouseEventHandler(this.xtlGenealogy_MouseClick);
            // 
            // tlcGenoKey
            // 
            resources.ApplyResources(this.tlcGenoKey, "tlcGenoKey");
            this.tlcGenoKey.FieldName = "GENO_KEY";
            this.tlcGenoKey.Name = "tlcGenoKey";
            this.tlcGenoKey.OptionsColumn.AllowEdit = false;
            this.tlcGenoKey.OptionsColumn.AllowFocus = false;
            this.tlcGenoKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcGenoKey.OptionsColumn.AllowSort = false;
            this.tlcGenoKey.OptionsColumn.FixedWidth = true;
            this.tlcGenoKey.OptionsColumn.ReadOnly = true;
            this.tlcGenoKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcParentgenoKey
            // 
            resources.ApplyResources(this.tlcParentgenoKey, "tlcParentgenoKey");
            this.tlcParentgenoKey.FieldName = "PARENT_GENO_KEY";
            this.tlcParentgenoKey.Name = "tlcParentgenoKey";
            this.tlcParentgenoKey.OptionsColumn.AllowEdit = false;
            this.tlcParentgenoKey.OptionsColumn.AllowFocus = false;
            this.tlcParentgenoKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcParentgenoKey.OptionsColumn.AllowSort = false;
            this.tlcParentgenoKey.OptionsColumn.FixedWidth = true;
            this.tlcParentgenoKey.OptionsColumn.ReadOnly = true;
            this.tlcParentgenoKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcObject
            // 
            resources.ApplyResources(this.tlcObject, "tlcObject");
            this.tlcObject.FieldName = "OBJECT";
            this.tlcObject.Name = "tlcObject";
            this.tlcObject.OptionsColumn.AllowEdit = false;
            this.tlcObject.OptionsColumn.AllowFocus = false;
            this.tlcObject.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcObject.OptionsColumn.AllowSort = false;
            this.tlcObject.OptionsColumn.FixedWidth = true;
            this.tlcObject.OptionsColumn.ReadOnly = true;
            this.tlcObject.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlclevelNumber
            // 
            resources.ApplyResources(this.tlclevelNumber, "tlclevelNumber");
            this.tlclevelNumber.FieldName = "LEVEL_NUMBER";
            this.tlclevelNumber.Name = "tlclevelNumber";
            this.tlclevelNumber.OptionsColumn.AllowEdit = false;
            this.tlclevelNumber.OptionsColumn.AllowFocus = false;
            this.tlclevelNumber.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlclevelNumber.OptionsColumn.AllowSort = false;
            this.tlclevelNumber.OptionsColumn.FixedWidth = true;
            this.tlclevelNumber.OptionsColumn.ReadOnly = true;
            this.tlclevelNumber.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlclevelcode
            // 
            resources.ApplyResources(this.tlclevelcode, "tlclevelcode");
            this.tlclevelcode.FieldName = "LEVEL_CODE";
            this.tlclevelcode.Name = "tlclevelcode";
            this.tlclevelcode.OptionsColumn.AllowEdit = false;
            this.tlclevelcode.OptionsColumn.AllowFocus = false;
            this.tlclevelcode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlclevelcode.OptionsColumn.ReadOnly = true;
            this.tlclevelcode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcleveldesc
            // 
            resources.ApplyResources(this.tlcleveldesc, "tlcleveldesc");
            this.tlcleveldesc.FieldName = "LEVEL_DESCRIPTION";
            this.tlcleveldesc.Name = "tlcleveldesc";
            this.tlcleveldesc.OptionsColumn.AllowEdit = false;
            this.tlcleveldesc.OptionsColumn.AllowFocus = false;
            this.tlcleveldesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcleveldesc.OptionsColumn.ReadOnly = true;
            this.tlcleveldesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcIshidden
            // 
            resources.ApplyResources(this.tlcIshidden, "tlcIshidden");
            this.tlcIshidden.FieldName = "IS_HIDDEN_IN_TREE";
            this.tlcIshidden.Name = "tlcIshidden";
            this.tlcIshidden.OptionsColumn.AllowEdit = false;
            this.tlcIshidden.OptionsColumn.AllowFocus = false;
            this.tlcIshidden.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcIshidden.OptionsColumn.AllowSort = false;
            this.tlcIshidden.OptionsColumn.FixedWidth = true;
            this.tlcIshidden.OptionsColumn.ReadOnly = true;
            this.tlcIshidden.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSelectItem
            // 
            resources.ApplyResources(this.tlcSelectItem, "tlcSelectItem");
            this.tlcSelectItem.FieldName = "GENEALOGY_COMBINATION";
            this.tlcSelectItem.Name = "tlcSelectItem";
            this.tlcSelectItem.OptionsColumn.AllowEdit = false;
            this.tlcSelectItem.OptionsColumn.AllowFocus = false;
            this.tlcSelectItem.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSelectItem.OptionsColumn.ReadOnly = true;
            this.tlcSelectItem.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // pnlBasicButtons
            // 
            this.pnlBasicButtons.Controls.Add(this.pnlButtons);
            resources.ApplyResources(this.pnlBasicButtons, "pnlBasicButtons");
            this.pnlBasicButtons.Name = "pnlBasicButtons";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnHelp);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnExit);
            this.pnlButtons.Controls.Add(this.btnOKClose);
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.Name = "pnlButtons";
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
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
            // nbcDocuments
            // 
            this.nbcDocuments.ActiveGroup = this.xnbgFileOptions;
            this.nbcDocuments.AllowSelectedLink = true;
            this.nbcDocuments.ContentButtonHint = null;
            this.nbcDocuments.Controls.Add(this.navBarGroupControlContainer8);
            this.nbcDocuments.Controls.Add(this.navBarGroupControlContainer7);
            this.nbcDocuments.Controls.Add(this.nbgWorkflow);
            this.nbcDocuments.Controls.Add(this.nbgccLinkProperties);
            resources.ApplyResources(this.nbcDocuments, "nbcDocuments");
            this.nbcDocuments.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.xnbgFileOptions,
            this.xnbgLinkProperties,
            this.xnbgDocumentProperties,
            this.xnbgWorkflowOptions});
            this.nbcDocuments.Name = "nbcDocuments";
            this.nbcDocuments.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            this.nbcDocuments.View = new DevExpress.XtraNavBar.ViewInfo.AdvExplorerBarViewInfoRegistrator();
            this.nbcDocuments.GroupExpanded += new DevExpress.XtraNavBar.NavBarGroupEventHandler(this.nbcDocuments_GroupExpanded);
            this.nbcDocuments.GroupCollapsed += new DevExpress.XtraNavBar.NavBarGroupEventHandler(this.nbcDocuments_GroupCollapsed);
            this.nbcDocuments.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nbcDocuments_MouseDown);
            // 
            // xnbgFileOptions
            // 
            resources.ApplyResources(this.xnbgFileOptions, "xnbgFileOptions");
            this.xnbgFileOptions.ControlContainer = this.navBarGroupControlContainer7;
            this.xnbgFileOptions.Expanded = true;
            this.xnbgFileOptions.GroupClientHeight = 230;
            this.xnbgFileOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.xnbgFileOptions.Name = "xnbgFileOptions";
            this.xnbgFileOptions.NavigationPaneVisible = false;
            // 
            // navBarGroupControlContainer7
            // 
            this.navBarGroupControlContainer7.Controls.Add(this.pnlfileOptions);
            this.navBarGroupControlContainer7.Name = "navBarGroupControlContainer7";
            resources.ApplyResources(this.navBarGroupControlContainer7, "navBarGroupControlContainer7");
            // 
            // pnlfileOptions
            // 
            this.pnlfileOptions.BackColor = System.Drawing.SystemColors.Control;
            this.pnlfileOptions.Controls.Add(this.splconFileOptions);
            resources.ApplyResources(this.pnlfileOptions, "pnlfileOptions");
            this.pnlfileOptions.Name = "pnlfileOptions";
            // 
            // splconFileOptions
            // 
            resources.ApplyResources(this.splconFileOptions, "splconFileOptions");
            this.splconFileOptions.Name = "splconFileOptions";
            // 
            // splconFileOptions.Panel1
            // 
            this.splconFileOptions.Panel1.Controls.Add(this.pnlFileandFolders);
            // 
            // splconFileOptions.Panel2
            // 
            this.splconFileOptions.Panel2.Controls.Add(this.grpCorrOptions);
            this.splconFileOptions.Panel2.Controls.Add(this.pnlAttachment);
            // 
            // pnlFileandFolders
            // 
            this.pnlFileandFolders.AllowDrop = true;
            this.pnlFileandFolders.BackColor = System.Drawing.SystemColors.Control;
            this.pnlFileandFolders.Controls.Add(this.btnInherit);
            this.pnlFileandFolders.Controls.Add(this.btnPersonalFolderClear);
            this.pnlFileandFolders.Controls.Add(this.btnPersonalFolder);
            this.pnlFileandFolders.Controls.Add(this.txtPersonalFolder);
            this.pnlFileandFolders.Controls.Add(this.btnFileClear);
            this.pnlFileandFolders.Controls.Add(this.txtFN);
            this.pnlFileandFolders.Controls.Add(this.btnSelectFile);
            this.pnlFileandFolders.Controls.Add(this.btnFDPreview);
            resources.ApplyResources(this.pnlFileandFolders, "pnlFileandFolders");
            this.pnlFileandFolders.Name = "pnlFileandFolders";
            this.pnlFileandFolders.DragDrop += new System.Windows.Forms.DragEventHandler(this.File_DragDrop);
            this.pnlFileandFolders.DragEnter += new System.Windows.Forms.DragEventHandler(this.pnlFileandFolders_DragEnter);
            // 
            // btnInherit
            // 
            resources.ApplyResources(this.btnInherit, "btnInherit");
            this.btnInherit.Name = "btnInherit";
            this.btnInherit.UseVisualStyleBackColor = true;
            this.btnInherit.Click += new System.EventHandler(this.btnInherit_Click);
            // 
            // btnPersonalFolderClear
            // 
            resources.ApplyResources(this.btnPersonalFolderClear, "btnPersonalFolderClear");
            this.btnPersonalFolderClear.Name = "btnPersonalFolderClear";
            this.btnPersonalFolderClear.Click += new System.EventHandler(this.btnPersonalFolderClear_Click);
            // 
            // btnPersonalFolder
            // 
            resources.ApplyResources(this.btnPersonalFolder, "btnPersonalFolder");
            this.btnPersonalFolder.Name = "btnPersonalFolder";
            this.btnPersonalFolder.Click += new System.EventHandler(this.btnPersonalFolder_Click);
            // 
            // txtPersonalFolder
            // 
            this.txtPersonalFolder.AllowDrop = true;
            this.txtPersonalFolder.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtPersonalFolder, "txtPersonalFolder");
            this.txtPersonalFolder.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txtPersonalFolder.Name = "txtPersonalFolder";
            this.txtPersonalFolder.ReadOnly = true;
            this.txtPersonalFolder.TabStop = false;
            this.txtPersonalFolder.TextChanged += new System.EventHandler(this.txtPersonalFolder_TextChanged);
            // 
            // btnFileClear
            // 
            resources.ApplyResources(this.btnFileClear, "btnFileClear");
            this.btnFileClear.Name = "btnFileClear";
            this.btnFileClear.Click += new System.EventHandler(this.btnFileClear_Click);
            // 
            // txtFN
            // 
            this.txtFN.AllowDrop = true;
            this.txtFN.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.txtFN, "txtFN");
            this.txtFN.ForeColor = System.Drawing.SystemColors.GrayText;
            this.txtFN.Name = "txtFN";
            this.txtFN.ReadOnly = true;
            this.txtFN.TabStop = false;
            this.txtFN.TextChanged += new System.EventHandler(this.txtFN_TextChanged);
            this.txtFN.DragDrop += new System.Windows.Forms.DragEventHandler(this.File_DragDrop);
            this.txtFN.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtFN_DragEnter);
            this.txtFN.MouseEnter += new System.EventHandler(this.txtFN_MouseEnter);
            // 
            // btnSelectFile
            // 
            resources.ApplyResources(this.btnSelectFile, "btnSelectFile");
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
            this.btnSelectFile.MouseEnter += new System.EventHandler(this.btnSelectFile_MouseEnter);
            // 
            // btnFDPreview
            // 
            resources.ApplyResources(this.btnFDPreview, "btnFDPreview");
            this.btnFDPreview.Name = "btnFDPreview";
            this.btnFDPreview.Click += new System.EventHandler(this.btnFDPreview_Click);
            // 
            // grpCorrOptions
            // 
            this.grpCorrOptions.Controls.Add(this.label54);
            this.grpCorrOptions.Controls.Add(this.chkSelectMail);
            this.grpCorrOptions.Controls.Add(this.chkPersonalFolder);
            this.grpCorrOptions.Controls.Add(this.lblShowAttachment);
            this.grpCorrOptions.Controls.Add(this.lblSenderName1);
            this.grpCorrOptions.Controls.Add(this.lblSentOn);
            resources.ApplyResources(this.grpCorrOptions, "grpCorrOptions");
            this.grpCorrOptions.Name = "grpCorrOptions";
            this.grpCorrOptions.TabStop = false;
            this.grpCorrOptions.DragDrop += new System.Windows.Forms.DragEventHandler(this.grpCorrOptions_DragDrop);
            this.grpCorrOptions.DragEnter += new System.Windows.Forms.DragEventHandler(this.grpCorrOptions_DragEnter);
            // 
            // label54
            // 
            this.label54.AllowDrop = true;
            resources.ApplyResources(this.label54, "label54");
            this.label54.Name = "label54";
            // 
            // chkSelectMail
            // 
            this.chkSelectMail.AllowDrop = true;
            resources.ApplyResources(this.chkSelectMail, "chkSelectMail");
            this.chkSelectMail.Name = "chkSelectMail";
            this.chkSelectMail.UseVisualStyleBackColor = true;
            // 
            // chkPersonalFolder
            // 
            this.chkPersonalFolder.AllowDrop = true;
            resources.ApplyResources(this.chkPersonalFolder, "chkPersonalFolder");
            this.chkPersonalFolder.Name = "chkPersonalFolder";
            this.chkPersonalFolder.UseVisualStyleBackColor = true;
            // 
            // lblShowAttachment
            // 
            resources.ApplyResources(this.lblShowAttachment, "lblShowAttachment");
            this.lblShowAttachment.Name = "lblShowAttachment";
            // 
            // lblSenderName1
            // 
            this.lblSenderName1.AllowDrop = true;
            resources.ApplyResources(this.lblSenderName1, "lblSenderName1");
            this.lblSenderName1.Name = "lblSenderName1";
            // 
            // lblSentOn
            // 
            this.lblSentOn.AllowDrop = true;
            resources.ApplyResources(this.lblSentOn, "lblSentOn");
            this.lblSentOn.Name = "lblSentOn";
            // 
            // pnlAttachment
            // 
            this.pnlAttachment.Controls.Add(this.xtlAttachment);
            resources.ApplyResources(this.pnlAttachment, "pnlAttachment");
            this.pnlAttachment.Name = "pnlAttachment";
            // 
            // xtlAttachment
            // 
            this.xtlAttachment.AllowDrop = true;
            this.xtlAttachment.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn19,
            this.treeListColumn20});
            resources.ApplyResources(this.xtlAttachment, "xtlAttachment");
            this.xtlAttachment.Name = "xtlAttachment";
            this.xtlAttachment.OptionsMenu.EnableColumnMenu = false;
            this.xtlAttachment.OptionsMenu.EnableFooterMenu = false;
            this.xtlAttachment.OptionsView.ShowHorzLines = false;
            this.xtlAttachment.OptionsView.ShowIndicator = false;
            this.xtlAttachment.OptionsView.ShowRoot = false;
            this.xtlAttachment.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.xtlAttachment.DragDrop += new System.Windows.Forms.DragEventHandler(this.xtlAttachment_DragDrop);
            this.xtlAttachment.DragEnter += new System.Windows.Forms.DragEventHandler(this.xtlAttachment_DragEnter);
            // 
            // treeListColumn19
            // 
            this.treeListColumn19.ColumnEdit = this.repositoryItemCheckEdit1;
            this.treeListColumn19.FieldName = "SelectAttachment";
            this.treeListColumn19.Name = "treeListColumn19";
            this.treeListColumn19.OptionsColumn.AllowMove = false;
            this.treeListColumn19.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn19.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.treeListColumn19, "treeListColumn19");
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.ValueChecked = 1;
            this.repositoryItemCheckEdit1.ValueUnchecked = 0;
            // 
            // treeListColumn20
            // 
            resources.ApplyResources(this.treeListColumn20, "treeListColumn20");
            this.treeListColumn20.FieldName = "FileName";
            this.treeListColumn20.Name = "treeListColumn20";
            this.treeListColumn20.OptionsColumn.AllowEdit = false;
            this.treeListColumn20.OptionsColumn.AllowFocus = false;
            this.treeListColumn20.OptionsColumn.AllowMove = false;
            this.treeListColumn20.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn20.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // navBarGroupControlContainer8
            // 
            this.navBarGroupControlContainer8.Controls.Add(this.pnlDocProperties);
            this.navBarGroupControlContainer8.Controls.Add(this.groupBox4);
            this.navBarGroupControlContainer8.Name = "navBarGroupControlContainer8";
            resources.ApplyResources(this.navBarGroupControlContainer8, "navBarGroupControlContainer8");
            // 
            // pnlDocProperties
            // 
            this.pnlDocProperties.Controls.Add(this.grdDocProperties);
            this.pnlDocProperties.Controls.Add(this.grpDocLevels);
            resources.ApplyResources(this.pnlDocProperties, "pnlDocProperties");
            this.pnlDocProperties.Name = "pnlDocProperties";
            // 
            // grdDocProperties
            // 
            resources.ApplyResources(this.grdDocProperties, "grdDocProperties");
            this.grdDocProperties.MainView = this.grdviewDoc;
            this.grdDocProperties.Name = "grdDocProperties";
            this.grdDocProperties.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiButton,
            this.rpiCombo,
            this.rpiComboAuto,
            this.rpiNumeric,
            this.rpiCheck,
            this.rpiDate,
            this.rpiText,
            this.rpiCmbYesNo,
            this.rpicboPublish,
            this.rpiIncomingOutgoin,
            this.rpiComboWrench});
            this.grdDocProperties.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdviewDoc,
            this.gridView2});
            // 
            // grdviewDoc
            // 
            this.grdviewDoc.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn9,
            this.gridColumn10,
            this.gcPropertyValue,
            this.gridColumn12,
            this.gridColumn13});
            this.grdviewDoc.GridControl = this.grdDocProperties;
            this.grdviewDoc.GroupCount = 1;
            resources.ApplyResources(this.grdviewDoc, "grdviewDoc");
            this.grdviewDoc.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("grdviewDoc.GroupSummary"))), resources.GetString("grdviewDoc.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("grdviewDoc.GroupSummary2"))), resources.GetString("grdviewDoc.GroupSummary3"))});
            this.grdviewDoc.Name = "grdviewDoc";
            this.grdviewDoc.OptionsDetail.EnableDetailToolTip = true;
            this.grdviewDoc.OptionsFilter.AllowFilterEditor = false;
            this.grdviewDoc.OptionsMenu.EnableColumnMenu = false;
            this.grdviewDoc.OptionsMenu.EnableFooterMenu = false;
            this.grdviewDoc.OptionsMenu.EnableGroupPanelMenu = false;
            this.grdviewDoc.OptionsView.ShowColumnHeaders = false;
            this.grdviewDoc.OptionsView.ShowGroupPanel = false;
            this.grdviewDoc.OptionsView.ShowIndicator = false;
            this.grdviewDoc.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn9, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.grdviewDoc.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grdviewDoc_FocusedRowChanged);
            this.grdviewDoc.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.grdviewDoc_ValidateRow);
            // 
            // gridColumn9
            // 
            resources.ApplyResources(this.gridColumn9, "gridColumn9");
            this.gridColumn9.FieldName = "GROUP_DESCRIPTION";
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.OptionsColumn.AllowEdit = false;
            this.gridColumn9.OptionsColumn.AllowMove = false;
            this.gridColumn9.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn10
            // 
            resources.ApplyResources(this.gridColumn10, "gridColumn10");
            this.gridColumn10.FieldName = "FIELD_DESCRIPTION";
            this.gridColumn10.Name = "gridColumn10";
            this.gridColumn10.OptionsColumn.AllowEdit = false;
            this.gridColumn10.OptionsColumn.AllowMove = false;
            this.gridColumn10.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumn10.OptionsColumn.TabStop = false;
            this.gridColumn10.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn10.OptionsFilter.AllowFilter = false;
            this.gridColumn10.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Like;
            // 
            // gcPropertyValue
            // 
            this.gcPropertyValue.AppearanceCell.Options.UseTextOptions = true;
            this.gcPropertyValue.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gcPropertyValue, "gcPropertyValue");
            this.gcPropertyValue.FieldName = "DEFAULT_VALUE";
            this.gcPropertyValue.Name = "gcPropertyValue";
            this.gcPropertyValue.OptionsColumn.AllowMove = false;
            this.gcPropertyValue.OptionsColumn.ShowInCustomizationForm = false;
            this.gcPropertyValue.OptionsFilter.AllowAutoFilter = false;
            this.gcPropertyValue.OptionsFilter.AllowFilter = false;
            // 
            // gridColumn12
            // 
            resources.ApplyResources(this.gridColumn12, "gridColumn12");
            this.gridColumn12.FieldName = "FIELD_NAME";
            this.gridColumn12.Name = "gridColumn12";
            this.gridColumn12.OptionsColumn.AllowEdit = false;
            this.gridColumn12.OptionsColumn.AllowMove = false;
            this.gridColumn12.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn13
            // 
            resources.ApplyResources(this.gridColumn13, "gridColumn13");
            this.gridColumn13.FieldName = "KEY_FIELD";
            this.gridColumn13.Name = "gridColumn13";
            this.gridColumn13.OptionsColumn.AllowMove = false;
            // 
            // rpiButton
            // 
            resources.ApplyResources(this.rpiButton, "rpiButton");
            this.rpiButton.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiButton.Buttons"))), resources.GetString("rpiButton.Buttons1"), ((int)(resources.GetObject("rpiButton.Buttons2"))), ((bool)(resources.GetObject("rpiButton.Buttons3"))), ((bool)(resources.GetObject("rpiButton.Buttons4"))), ((bool)(resources.GetObject("rpiButton.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiButton.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("rpiButton.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("rpiButton.Buttons8"), resources.GetObject("rpiButton.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiButton.Buttons10"))), ((bool)(resources.GetObject("rpiButton.Buttons11")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiButton.Buttons12"))), resources.GetString("rpiButton.Buttons13"), ((int)(resources.GetObject("rpiButton.Buttons14"))), ((bool)(resources.GetObject("rpiButton.Buttons15"))), ((bool)(resources.GetObject("rpiButton.Buttons16"))), ((bool)(resources.GetObject("rpiButton.Buttons17"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiButton.Buttons18"))), ((System.Drawing.Image)(resources.GetObject("rpiButton.Buttons19"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, resources.GetString("rpiButton.Buttons20"), resources.GetObject("rpiButton.Buttons21"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiButton.Buttons22"))), ((bool)(resources.GetObject("rpiButton.Buttons23"))))});
            this.rpiButton.Name = "rpiButton";
            this.rpiButton.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiButton_ButtonClick);
            this.rpiButton.EditValueChanged += new System.EventHandler(this.rpiButton_EditValueChanged);
            // 
            // rpiCombo
            // 
            resources.ApplyResources(this.rpiCombo, "rpiCombo");
            this.rpiCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCombo.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCombo.Buttons1"))), resources.GetString("rpiCombo.Buttons2"), ((int)(resources.GetObject("rpiCombo.Buttons3"))), ((bool)(resources.GetObject("rpiCombo.Buttons4"))), ((bool)(resources.GetObject("rpiCombo.Buttons5"))), ((bool)(resources.GetObject("rpiCombo.Buttons6"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiCombo.Buttons7"))), ((System.Drawing.Image)(resources.GetObject("rpiCombo.Buttons8"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, resources.GetString("rpiCombo.Buttons9"), resources.GetObject("rpiCombo.Buttons10"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiCombo.Buttons11"))), ((bool)(resources.GetObject("rpiCombo.Buttons12"))))});
            this.rpiCombo.DropDownRows = 50;
            this.rpiCombo.Name = "rpiCombo";
            this.rpiCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.rpiCombo.SelectedValueChanged += new System.EventHandler(this.rpiCombo_SelectedValueChanged);
            this.rpiCombo.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiCombo_ButtonPressed);
            this.rpiCombo.Leave += new System.EventHandler(this.rpiCombo_Leave);
            // 
            // rpiComboAuto
            // 
            resources.ApplyResources(this.rpiComboAuto, "rpiComboAuto");
            this.rpiComboAuto.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboAuto.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboAuto.Buttons1"))), resources.GetString("rpiComboAuto.Buttons2"), ((int)(resources.GetObject("rpiComboAuto.Buttons3"))), ((bool)(resources.GetObject("rpiComboAuto.Buttons4"))), ((bool)(resources.GetObject("rpiComboAuto.Buttons5"))), ((bool)(resources.GetObject("rpiComboAuto.Buttons6"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiComboAuto.Buttons7"))), ((System.Drawing.Image)(resources.GetObject("rpiComboAuto.Buttons8"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject4, resources.GetString("rpiComboAuto.Buttons9"), resources.GetObject("rpiComboAuto.Buttons10"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiComboAuto.Buttons11"))), ((bool)(resources.GetObject("rpiComboAuto.Buttons12"))))});
            this.rpiComboAuto.Name = "rpiComboAuto";
            this.rpiComboAuto.SelectedValueChanged += new System.EventHandler(this.rpiComboAuto_SelectedValueChanged);
            this.rpiComboAuto.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.rpiComboAuto_QueryPopUp);
            this.rpiComboAuto.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiComboAuto_ButtonClick);
            this.rpiComboAuto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rpiComboAuto_KeyDown);
            // 
            // rpiNumeric
            // 
            resources.ApplyResources(this.rpiNumeric, "rpiNumeric");
            this.rpiNumeric.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiNumeric.IsFloatValue = false;
            this.rpiNumeric.Mask.EditMask = resources.GetString("rpiNumeric.Mask.EditMask");
            this.rpiNumeric.Name = "rpiNumeric";
            // 
            // rpiCheck
            // 
            resources.ApplyResources(this.rpiCheck, "rpiCheck");
            this.rpiCheck.Name = "rpiCheck";
            // 
            // rpiDate
            // 
            resources.ApplyResources(this.rpiDate, "rpiDate");
            this.rpiDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDate.Buttons"))))});
            this.rpiDate.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiDate.DisplayFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.rpiDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpiDate.EditFormat.FormatString = "dd-MM-yyyy HH:mm";
            this.rpiDate.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpiDate.Mask.EditMask = resources.GetString("rpiDate.Mask.EditMask");
            this.rpiDate.Name = "rpiDate";
            this.rpiDate.EditValueChanged += new System.EventHandler(this.rpiDate_EditValueChanged);
            this.rpiDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rpiDate_EditValueChanging);
            this.rpiDate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rpiDate_ParseEditValue);
            this.rpiDate.Leave += new System.EventHandler(this.rpiDate_Leave);
            // 
            // rpiText
            // 
            resources.ApplyResources(this.rpiText, "rpiText");
            this.rpiText.Name = "rpiText";
            // 
            // rpiCmbYesNo
            // 
            resources.ApplyResources(this.rpiCmbYesNo, "rpiCmbYesNo");
            this.rpiCmbYesNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCmbYesNo.Buttons"))))});
            this.rpiCmbYesNo.Items.AddRange(new object[] {
            resources.GetString("rpiCmbYesNo.Items"),
            resources.GetString("rpiCmbYesNo.Items1")});
            this.rpiCmbYesNo.Name = "rpiCmbYesNo";
            this.rpiCmbYesNo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.rpiCmbYesNo.SelectedValueChanged += new System.EventHandler(this.rpiCmbYesNo_SelectedValueChanged);
            // 
            // rpicboPublish
            // 
            resources.ApplyResources(this.rpicboPublish, "rpicboPublish");
            this.rpicboPublish.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpicboPublish.Buttons"))))});
            this.rpicboPublish.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicboPublish.Items"), resources.GetObject("rpicboPublish.Items1"), ((int)(resources.GetObject("rpicboPublish.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicboPublish.Items3"), resources.GetObject("rpicboPublish.Items4"), ((int)(resources.GetObject("rpicboPublish.Items5"))))});
            this.rpicboPublish.Name = "rpicboPublish";
            // 
            // rpiIncomingOutgoin
            // 
            resources.ApplyResources(this.rpiIncomingOutgoin, "rpiIncomingOutgoin");
            this.rpiIncomingOutgoin.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiIncomingOutgoin.Buttons"))))});
            this.rpiIncomingOutgoin.Items.AddRange(new object[] {
            resources.GetString("rpiIncomingOutgoin.Items"),
            resources.GetString("rpiIncomingOutgoin.Items1")});
            this.rpiIncomingOutgoin.Name = "rpiIncomingOutgoin";
            this.rpiIncomingOutgoin.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.rpiIncomingOutgoin.SelectedValueChanged += new System.EventHandler(this.rpiIncomingOutgoin_SelectedValueChanged);
            // 
            // rpiComboWrench
            // 
            resources.ApplyResources(this.rpiComboWrench, "rpiComboWrench");
            this.rpiComboWrench.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboWrench.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboWrench.Buttons1"))))});
            this.rpiComboWrench.Name = "rpiComboWrench";
            this.rpiComboWrench.SelectedValueChanged += new System.EventHandler(this.rpiComboWrench_SelectedValueChanged);
            this.rpiComboWrench.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.rpiComboWrench_QueryPopUp);
            this.rpiComboWrench.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiComboWrench_ButtonClick);
            this.rpiComboWrench.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rpiComboWrench_KeyDown);
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.grdDocProperties;
            this.gridView2.Name = "gridView2";
            // 
            // grpDocLevels
            // 
            this.grpDocLevels.Controls.Add(this.lblDocLev);
            resources.ApplyResources(this.grpDocLevels, "grpDocLevels");
            this.grpDocLevels.Name = "grpDocLevels";
            this.grpDocLevels.TabStop = false;
            // 
            // lblDocLev
            // 
            resources.ApplyResources(this.lblDocLev, "lblDocLev");
            this.lblDocLev.Name = "lblDocLev";
            // 
            // groupBox4
            // 
            this.groupBox4.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // nbgWorkflow
            // 
            this.nbgWorkflow.Controls.Add(this.pnlWorkflow);
            this.nbgWorkflow.Controls.Add(this.groupBox7);
            this.nbgWorkflow.Name = "nbgWorkflow";
            resources.ApplyResources(this.nbgWorkflow, "nbgWorkflow");
            // 
            // pnlWorkflow
            // 
            this.pnlWorkflow.BackColor = System.Drawing.SystemColors.Control;
            this.pnlWorkflow.Controls.Add(this.lblTransmittalNeededforWIPDocumnets);
            this.pnlWorkflow.Controls.Add(this.chkAddAsReleased);
            this.pnlWorkflow.Controls.Add(this.lblGuidedAssign);
            this.pnlWorkflow.Controls.Add(this.chkStartWorkflow);
            resources.ApplyResources(this.pnlWorkflow, "pnlWorkflow");
            this.pnlWorkflow.Name = "pnlWorkflow";
            // 
            // lblTransmittalNeededforWIPDocumnets
            // 
            resources.ApplyResources(this.lblTransmittalNeededforWIPDocumnets, "lblTransmittalNeededforWIPDocumnets");
            this.lblTransmittalNeededforWIPDocumnets.Name = "lblTransmittalNeededforWIPDocumnets";
            // 
            // chkAddAsReleased
            // 
            resources.ApplyResources(this.chkAddAsReleased, "chkAddAsReleased");
            this.chkAddAsReleased.BackColor = System.Drawing.Color.Transparent;
            this.chkAddAsReleased.Name = "chkAddAsReleased";
            this.chkAddAsReleased.UseVisualStyleBackColor = false;
            this.chkAddAsReleased.CheckedChanged += new System.EventHandler(this.chkAddAsReleased_CheckedChanged);
            // 
            // lblGuidedAssign
            // 
            resources.ApplyResources(this.lblGuidedAssign, "lblGuidedAssign");
            this.lblGuidedAssign.BackColor = System.Drawing.Color.Transparent;
            this.lblGuidedAssign.Name = "lblGuidedAssign";
            this.lblGuidedAssign.TabStop = true;
            this.lblGuidedAssign.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblGuidedAssign_LinkClicked);
            // 
            // chkStartWorkflow
            // 
            resources.ApplyResources(this.chkStartWorkflow, "chkStartWorkflow");
            this.chkStartWorkflow.BackColor = System.Drawing.Color.Transparent;
            this.chkStartWorkflow.Name = "chkStartWorkflow";
            this.chkStartWorkflow.UseVisualStyleBackColor = false;
            // 
            // groupBox7
            // 
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // nbgccLinkProperties
            // 
            this.nbgccLinkProperties.Controls.Add(this.panel1);
            this.nbgccLinkProperties.Name = "nbgccLinkProperties";
            resources.ApplyResources(this.nbgccLinkProperties, "nbgccLinkProperties");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbMainDoc);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // gbMainDoc
            // 
            this.gbMainDoc.Controls.Add(this.txtSheetNo);
            this.gbMainDoc.Controls.Add(this.btnBrowseDocNo);
            this.gbMainDoc.Controls.Add(this.txtMainDocNo);
            this.gbMainDoc.Controls.Add(this.lblSheetNo);
            this.gbMainDoc.Controls.Add(this.lblMainDocument);
            resources.ApplyResources(this.gbMainDoc, "gbMainDoc");
            this.gbMainDoc.Name = "gbMainDoc";
            this.gbMainDoc.TabStop = false;
            // 
            // txtSheetNo
            // 
            resources.ApplyResources(this.txtSheetNo, "txtSheetNo");
            this.txtSheetNo.Name = "txtSheetNo";
            // 
            // btnBrowseDocNo
            // 
            resources.ApplyResources(this.btnBrowseDocNo, "btnBrowseDocNo");
            this.btnBrowseDocNo.Name = "btnBrowseDocNo";
            this.btnBrowseDocNo.UseVisualStyleBackColor = true;
            this.btnBrowseDocNo.Click += new System.EventHandler(this.btnBrowseDocNo_Click);
            // 
            // txtMainDocNo
            // 
            resources.ApplyResources(this.txtMainDocNo, "txtMainDocNo");
            this.txtMainDocNo.Name = "txtMainDocNo";
            this.txtMainDocNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMainDocNo_KeyDown);
            // 
            // lblSheetNo
            // 
            resources.ApplyResources(this.lblSheetNo, "lblSheetNo");
            this.lblSheetNo.Name = "lblSheetNo";
            // 
            // lblMainDocument
            // 
            resources.ApplyResources(this.lblMainDocument, "lblMainDocument");
            this.lblMainDocument.Name = "lblMainDocument";
            // 
            // xnbgLinkProperties
            // 
            this.xnbgLinkProperties.ControlContainer = this.nbgccLinkProperties;
            this.xnbgLinkProperties.Expanded = true;
            this.xnbgLinkProperties.GroupClientHeight = 118;
            this.xnbgLinkProperties.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.xnbgLinkProperties.Name = "xnbgLinkProperties";
            resources.ApplyResources(this.xnbgLinkProperties, "xnbgLinkProperties");
            // 
            // xnbgDocumentProperties
            // 
            this.xnbgDocumentProperties.ControlContainer = this.navBarGroupControlContainer8;
            this.xnbgDocumentProperties.Expanded = true;
            this.xnbgDocumentProperties.GroupClientHeight = 297;
            this.xnbgDocumentProperties.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.xnbgDocumentProperties.Name = "xnbgDocumentProperties";
            resources.ApplyResources(this.xnbgDocumentProperties, "xnbgDocumentProperties");
            // 
            // xnbgWorkflowOptions
            // 
            this.xnbgWorkflowOptions.ControlContainer = this.nbgWorkflow;
            this.xnbgWorkflowOptions.Expanded = true;
            this.xnbgWorkflowOptions.GroupClientHeight = 100;
            this.xnbgWorkflowOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.xnbgWorkflowOptions.Name = "xnbgWorkflowOptions";
            resources.ApplyResources(this.xnbgWorkflowOptions, "xnbgWorkflowOptions");
            // 
            // nbrDocumentProperties
            // 
            this.nbrDocumentProperties.ActiveGroup = this.nbgOptions;
            this.nbrDocumentProperties.ContentButtonHint = null;
            this.nbrDocumentProperties.Controls.Add(this.navBarGroupControlContainer1);
            this.nbrDocumentProperties.Controls.Add(this.navBarGroupControlContainer12);
            resources.ApplyResources(this.nbrDocumentProperties, "nbrDocumentProperties");
            this.nbrDocumentProperties.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.None;
            this.nbrDocumentProperties.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.nbrGDocProperties,
            this.nbgOptions});
            this.nbrDocumentProperties.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.nbiBasicOptions,
            this.navItCorrespondence,
            this.nbiTemplates,
            this.nbiWrenchDocument});
            this.nbrDocumentProperties.Name = "nbrDocumentProperties";
            this.nbrDocumentProperties.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth2")));
            this.nbrDocumentProperties.OptionsNavPane.ShowOverflowPanel = false;
            this.nbrDocumentProperties.OptionsNavPane.ShowSplitter = false;
            this.nbrDocumentProperties.View = new DevExpress.XtraNavBar.ViewInfo.NavigationPaneViewInfoRegistrator();
            this.nbrDocumentProperties.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nbrDocumentProperties_MouseDown);
            // 
            // nbgOptions
            // 
            this.nbgOptions.ControlContainer = this.navBarGroupControlContainer12;
            this.nbgOptions.Expanded = true;
            this.nbgOptions.GroupClientHeight = 80;
            this.nbgOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbgOptions.Name = "nbgOptions";
            resources.ApplyResources(this.nbgOptions, "nbgOptions");
            // 
            // navBarGroupControlContainer12
            // 
            this.navBarGroupControlContainer12.Controls.Add(this.navBarViewOptions);
            this.navBarGroupControlContainer12.Name = "navBarGroupControlContainer12";
            resources.ApplyResources(this.navBarGroupControlContainer12, "navBarGroupControlContainer12");
            // 
            // navBarViewOptions
            // 
            this.navBarViewOptions.ActiveGroup = this.navBarNotifcation;
            this.navBarViewOptions.ContentButtonHint = null;
            this.navBarViewOptions.Controls.Add(this.navFileoptions);
            this.navBarViewOptions.Controls.Add(this.navViewOptions);
            resources.ApplyResources(this.navBarViewOptions, "navBarViewOptions");
            this.navBarViewOptions.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.AllowDrop;
            this.navBarViewOptions.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroupFileOptions,
            this.navBarGroupViewOptions,
            this.navBarNotifcation});
            this.navBarViewOptions.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.navItfileorfolder,
            this.navItOutlook,
            this.navItTemplates,
            this.navItWrenchDocument,
            this.navItNotification,
            this.nbiPersonalizeView,
            this.navitMatchingTasks});
            this.navBarViewOptions.Name = "navBarViewOptions";
            this.navBarViewOptions.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth1")));
            this.navBarViewOptions.OptionsNavPane.ShowExpandButton = false;
            this.navBarViewOptions.OptionsNavPane.ShowOverflowPanel = false;
            this.navBarViewOptions.OptionsNavPane.ShowSplitter = false;
            this.navBarViewOptions.View = new DevExpress.XtraNavBar.ViewInfo.AdvExplorerBarViewInfoRegistrator();
            this.navBarViewOptions.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarViewOptions_LinkClicked);
            // 
            // navBarNotifcation
            // 
            resources.ApplyResources(this.navBarNotifcation, "navBarNotifcation");
            this.navBarNotifcation.Expanded = true;
            this.navBarNotifcation.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.navBarNotifcation.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiPersonalizeView),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navItNotification),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navitMatchingTasks)});
            this.navBarNotifcation.Name = "navBarNotifcation";
            // 
            // nbiPersonalizeView
            // 
            resources.ApplyResources(this.nbiPersonalizeView, "nbiPersonalizeView");
            this.nbiPersonalizeView.Name = "nbiPersonalizeView";
            this.nbiPersonalizeView.SmallImage = global::Document.Properties.Resources.Personalize_icon16x161;
            this.nbiPersonalizeView.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiPersonlizeClicked);
            // 
            // navItNotification
            // 
            resources.ApplyResources(this.navItNotification, "navItNotification");
            this.navItNotification.Name = "navItNotification";
            this.navItNotification.SmallImage = global::Document.Properties.Resources.Auto_Route_Mail_16x16;
            this.navItNotification.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navItNotification_LinkClicked);
            // 
            // navitMatchingTasks
            // 
            resources.ApplyResources(this.navitMatchingTasks, "navitMatchingTasks");
            this.navitMatchingTasks.Name = "navitMatchingTasks";
            this.navitMatchingTasks.SmallImage = global::Document.Properties.Resources.task_16X161;
            this.navitMatchingTasks.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navitMatchingTasks_LinkClicked);
            // 
            // navFileoptions
            // 
            this.navFileoptions.Controls.Add(this.chkSelectFolder);
            this.navFileoptions.Controls.Add(this.chkTemplates);
            this.navFileoptions.Controls.Add(this.chkOutlook);
            this.navFileoptions.Controls.Add(this.chkWDocs);
            this.navFileoptions.Controls.Add(this.chkSelectFile);
            this.navFileoptions.Name = "navFileoptions";
            resources.ApplyResources(this.navFileoptions, "navFileoptions");
            // 
            // chkSelectFolder
            // 
            resources.ApplyResources(this.chkSelectFolder, "chkSelectFolder");
            this.chkSelectFolder.Name = "chkSelectFolder";
            this.chkSelectFolder.Properties.Appearance.Options.UseBackColor = true;
            this.chkSelectFolder.Properties.Caption = resources.GetString("chkSelectFolder.Properties.Caption");
            this.chkSelectFolder.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.chkSelectFolder.Properties.RadioGroupIndex = 0;
            this.chkSelectFolder.TabStop = false;
            this.chkSelectFolder.CheckedChanged += new System.EventHandler(this.FileOptions_CheckEdit_CheckedChanged);
            this.chkSelectFolder.Click += new System.EventHandler(this.chkSelectFolder_Click);
            this.chkSelectFolder.Validating += new System.ComponentModel.CancelEventHandler(this.chkSelectFolder_Validating);
            // 
            // chkTemplates
            // 
            resources.ApplyResources(this.chkTemplates, "chkTemplates");
            this.chkTemplates.Name = "chkTemplates";
            this.chkTemplates.Properties.Appearance.Options.UseBackColor = true;
            this.chkTemplates.Properties.Caption = resources.GetString("chkTemplates.Properties.Caption");
            this.chkTemplates.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.chkTemplates.Properties.RadioGroupIndex = 0;
            this.chkTemplates.TabStop = false;
            this.chkTemplates.CheckedChanged += new System.EventHandler(this.FileOptions_CheckEdit_CheckedChanged);
            this.chkTemplates.Click += new System.EventHandler(this.chkTemplates_Click);
            this.chkTemplates.Validating += new System.ComponentModel.CancelEventHandler(this.chkTemplates_Validating);
            // 
            // chkOutlook
            // 
            resources.ApplyResources(this.chkOutlook, "chkOutlook");
            this.chkOutlook.Name = "chkOutlook";
            this.chkOutlook.Properties.Appearance.Options.UseBackColor = true;
            this.chkOutlook.Properties.Caption = resources.GetString("chkOutlook.Properties.Caption");
            this.chkOutlook.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.chkOutlook.Properties.RadioGroupIndex = 0;
            this.chkOutlook.TabStop = false;
            this.chkOutlook.CheckedChanged += new System.EventHandler(this.FileOptions_CheckEdit_CheckedChanged);
            this.chkOutlook.Click += new System.EventHandler(this.chkOutlook_Click);
            this.chkOutlook.Validating += new System.ComponentModel.CancelEventHandler(this.chkOutlook_Validating);
            // 
            // chkWDocs
            // 
            resources.ApplyResources(this.chkWDocs, "chkWDocs");
            this.chkWDocs.Name = "chkWDocs";
            this.chkWDocs.Properties.Appearance.Options.UseBackColor = true;
            this.chkWDocs.Properties.Caption = resources.GetString("chkWDocs.Properties.Caption");
            this.chkWDocs.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.chkWDocs.Properties.RadioGroupIndex = 0;
            this.chkWDocs.TabStop = false;
            this.chkWDocs.CheckedChanged += new System.EventHandler(this.FileOptions_CheckEdit_CheckedChanged);
            this.chkWDocs.Click += new System.EventHandler(this.chkWDocs_Click);
            this.chkWDocs.Validating += new System.ComponentModel.CancelEventHandler(this.chkWDocs_Validating);
            // 
            // chkSelectFile
            // 
            resources.ApplyResources(this.chkSelectFile, "chkSelectFile");
            this.chkSelectFile.Name = "chkSelectFile";
            this.chkSelectFile.Properties.Appearance.Options.UseBackColor = true;
            this.chkSelectFile.Properties.Caption = resources.GetString("chkSelectFile.Properties.Caption");
            this.chkSelectFile.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.chkSelectFile.Properties.RadioGroupIndex = 0;
            this.chkSelectFile.TabStop = false;
            this.chkSelectFile.CheckedChanged += new System.EventHandler(this.FileOptions_CheckEdit_CheckedChanged);
            this.chkSelectFile.Click += new System.EventHandler(this.chkSelectFile_Click);
            this.chkSelectFile.Validating += new System.ComponentModel.CancelEventHandler(this.chkSelectFile_Validating);
            // 
            // navViewOptions
            // 
            resources.ApplyResources(this.navViewOptions, "navViewOptions");
            this.navViewOptions.Name = "navViewOptions";
            // 
            // navBarGroupFileOptions
            // 
            resources.ApplyResources(this.navBarGroupFileOptions, "navBarGroupFileOptions");
            this.navBarGroupFileOptions.ControlContainer = this.navFileoptions;
            this.navBarGroupFileOptions.Expanded = true;
            this.navBarGroupFileOptions.GroupClientHeight = 112;
            this.navBarGroupFileOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroupFileOptions.Name = "navBarGroupFileOptions";
            // 
            // navBarGroupViewOptions
            // 
            resources.ApplyResources(this.navBarGroupViewOptions, "navBarGroupViewOptions");
            this.navBarGroupViewOptions.ControlContainer = this.navViewOptions;
            this.navBarGroupViewOptions.GroupClientHeight = 80;
            this.navBarGroupViewOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroupViewOptions.Name = "navBarGroupViewOptions";
            // 
            // navItfileorfolder
            // 
            resources.ApplyResources(this.navItfileorfolder, "navItfileorfolder");
            this.navItfileorfolder.Name = "navItfileorfolder";
            // 
            // navItOutlook
            // 
            resources.ApplyResources(this.navItOutlook, "navItOutlook");
            this.navItOutlook.Name = "navItOutlook";
            // 
            // navItTemplates
            // 
            resources.ApplyResources(this.navItTemplates, "navItTemplates");
            this.navItTemplates.Name = "navItTemplates";
            // 
            // navItWrenchDocument
            // 
            resources.ApplyResources(this.navItWrenchDocument, "navItWrenchDocument");
            this.navItWrenchDocument.Name = "navItWrenchDocument";
            // 
            // navBarGroupControlContainer1
            // 
            this.navBarGroupControlContainer1.Controls.Add(this.panel8);
            resources.ApplyResources(this.navBarGroupControlContainer1, "navBarGroupControlContainer1");
            this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.splitContainer2);
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Name = "panel8";
            // 
            // nbrGDocProperties
            // 
            this.nbrGDocProperties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("nbrGDocProperties.Appearance.Font")));
            resources.ApplyResources(this.nbrGDocProperties, "nbrGDocProperties");
            this.nbrGDocProperties.ControlContainer = this.navBarGroupControlContainer1;
            this.nbrGDocProperties.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.AllowDrag;
            this.nbrGDocProperties.GroupClientHeight = 184;
            this.nbrGDocProperties.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbrGDocProperties.Name = "nbrGDocProperties";
            // 
            // nbiBasicOptions
            // 
            resources.ApplyResources(this.nbiBasicOptions, "nbiBasicOptions");
            this.nbiBasicOptions.Name = "nbiBasicOptions";
            // 
            // navItCorrespondence
            // 
            resources.ApplyResources(this.navItCorrespondence, "navItCorrespondence");
            this.navItCorrespondence.Name = "navItCorrespondence";
            // 
            // nbiTemplates
            // 
            resources.ApplyResources(this.nbiTemplates, "nbiTemplates");
            this.nbiTemplates.Name = "nbiTemplates";
            // 
            // nbiWrenchDocument
            // 
            resources.ApplyResources(this.nbiWrenchDocument, "nbiWrenchDocument");
            this.nbiWrenchDocument.Name = "nbiWrenchDocument";
            // 
            // splDocuments
            // 
            resources.ApplyResources(this.splDocuments, "splDocuments");
            this.splDocuments.Name = "splDocuments";
            this.splDocuments.TabStop = false;
            // 
            // pnlNavBar
            // 
            this.pnlNavBar.Controls.Add(this.nbcDocuments);
            resources.ApplyResources(this.pnlNavBar, "pnlNavBar");
            this.pnlNavBar.Name = "pnlNavBar";
            // 
            // imgImages16
            // 
            this.imgImages16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgImages16.ImageStream")));
            this.imgImages16.TransparentColor = System.Drawing.Color.Transparent;
            this.imgImages16.Images.SetKeyName(0, "folder-yellow-icon16X16.png");
            this.imgImages16.Images.SetKeyName(1, "Ok-icon16x16.png");
            this.imgImages16.Images.SetKeyName(2, "icon2.ico");
            this.imgImages16.Images.SetKeyName(3, "32Wrench.ico");
            // 
            // imgImages32
            // 
            this.imgImages32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgImages32.ImageStream")));
            this.imgImages32.TransparentColor = System.Drawing.Color.Transparent;
            this.imgImages32.Images.SetKeyName(0, "32Wrench.ico");
            this.imgImages32.Images.SetKeyName(1, "icon2.ico");
            this.imgImages32.Images.SetKeyName(2, "Task.ico");
            this.imgImages32.Images.SetKeyName(3, "part-32x32.png");
            this.imgImages32.Images.SetKeyName(4, "CR 32x32.png");
            this.imgImages32.Images.SetKeyName(5, "CN-32x32.png");
            this.imgImages32.Images.SetKeyName(6, "Projects.ico");
            this.imgImages32.Images.SetKeyName(7, "WBS.ico");
            this.imgImages32.Images.SetKeyName(8, "BOM.ico");
            this.imgImages32.Images.SetKeyName(9, "Product Structure.ico");
            this.imgImages32.Images.SetKeyName(10, "MOM.ico");
            this.imgImages32.Images.SetKeyName(11, "Open.ico");
            this.imgImages32.Images.SetKeyName(12, "close.ico");
            this.imgImages32.Images.SetKeyName(13, "Configuration settingsl.ico");
            this.imgImages32.Images.SetKeyName(14, "desktop.ico");
            this.imgImages32.Images.SetKeyName(15, "mail.ico");
            this.imgImages32.Images.SetKeyName(16, "Reminders.ico");
            this.imgImages32.Images.SetKeyName(17, "Search.ico");
            this.imgImages32.Images.SetKeyName(18, "Stickies-32x32_1.png");
            this.imgImages32.Images.SetKeyName(19, "Transmittal.ico");
            this.imgImages32.Images.SetKeyName(20, "mydocument.gif");
            this.imgImages32.Images.SetKeyName(21, "Part.ico");
            this.imgImages32.Images.SetKeyName(22, "PART_LINK");
            this.imgImages32.Images.SetKeyName(23, "CN.ico");
            this.imgImages32.Images.SetKeyName(24, "Custome report-32x32.png");
            this.imgImages32.Images.SetKeyName(25, "CR.ico");
            this.imgImages32.Images.SetKeyName(26, "PART_LINK32.png");
            this.imgImages32.Images.SetKeyName(27, "FO-32.png");
            this.imgImages32.Images.SetKeyName(28, "Personal Folders-32.png");
            this.imgImages32.Images.SetKeyName(29, "Enquiry32x32.ico");
            this.imgImages32.Images.SetKeyName(30, "folder-yellow-icon32X32.png");
            this.imgImages32.Images.SetKeyName(31, "gen 32.png");
            this.imgImages32.Images.SetKeyName(32, "CheckOut.png");
            // 
            // tlpfilePath
            // 
            this.tlpfilePath.Rounded = true;
            this.tlpfilePath.ShowBeak = true;
            // 
            // frmAddDocument
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlNavBar);
            this.Controls.Add(this.splDocuments);
            this.Controls.Add(this.nbrDocumentProperties);
            this.Controls.Add(this.pnlBasicButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddDocument";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmAddDocument_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAddDocument_FormClosing);
            this.Load += new System.EventHandler(this.frmAddDocument_Load);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlPartGeno.ResumeLayout(false);
            this.pnlPartGeno.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlGenealogy)).EndInit();
            this.pnlBasicButtons.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nbcDocuments)).EndInit();
            this.nbcDocuments.ResumeLayout(false);
            this.navBarGroupControlContainer7.ResumeLayout(false);
            this.pnlfileOptions.ResumeLayout(false);
            this.splconFileOptions.Panel1.ResumeLayout(false);
            this.splconFileOptions.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splconFileOptions)).EndInit();
            this.splconFileOptions.ResumeLayout(false);
            this.pnlFileandFolders.ResumeLayout(false);
            this.pnlFileandFolders.PerformLayout();
            this.grpCorrOptions.ResumeLayout(false);
            this.pnlAttachment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlAttachment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.navBarGroupControlContainer8.ResumeLayout(false);
            this.pnlDocProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDocProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdviewDoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboAuto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCmbYesNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpicboPublish)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiIncomingOutgoin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboWrench)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.grpDocLevels.ResumeLayout(false);
            this.nbgWorkflow.ResumeLayout(false);
            this.pnlWorkflow.ResumeLayout(false);
            this.pnlWorkflow.PerformLayout();
            this.nbgccLinkProperties.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.gbMainDoc.ResumeLayout(false);
            this.gbMainDoc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nbrDocumentProperties)).EndInit();
            this.nbrDocumentProperties.ResumeLayout(false);
            this.navBarGroupControlContainer12.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navBarViewOptions)).EndInit();
            this.navBarViewOptions.ResumeLayout(false);
            this.navFileoptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSelectFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTemplates.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOutlook.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWDocs.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSelectFile.Properties)).EndInit();
            this.navBarGroupControlContainer1.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.pnlNavBar.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ComboBox cmbGenealogySearch;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnSearchGenealogy;
        private System.Windows.Forms.Panel pnlPartGeno;
        private System.Windows.Forms.CheckBox chkPartBasedGenealogys;
        private DevExpress.XtraTreeList.TreeList xtlGenealogy;
        private TreeListColumn tlcGenoKey;
        private TreeListColumn tlcParentgenoKey;
        private TreeListColumn tlcObject;
        private TreeListColumn tlclevelNumber;
        private TreeListColumn tlclevelcode;
        private TreeListColumn tlcleveldesc;
        private TreeListColumn tlcIshidden;
        private TreeListColumn tlcSelectItem;
        private System.Windows.Forms.Panel pnlBasicButtons;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnOKClose;
        private NavBarControl nbcDocuments;
        private NavBarGroup xnbgFileOptions;
        private NavBarGroupControlContainer navBarGroupControlContainer7;
        private System.Windows.Forms.Panel pnlfileOptions;
        private System.Windows.Forms.SplitContainer splconFileOptions;
        private System.Windows.Forms.Panel pnlFileandFolders;
        private System.Windows.Forms.Button btnPersonalFolderClear;
        private System.Windows.Forms.Button btnPersonalFolder;
        private System.Windows.Forms.TextBox txtPersonalFolder;
        private System.Windows.Forms.Button btnFileClear;
        private System.Windows.Forms.TextBox txtFN;
        private System.Windows.Forms.Button btnSelectFile;
        private System.Windows.Forms.Button btnFDPreview;
        private System.Windows.Forms.GroupBox grpCorrOptions;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.CheckBox chkSelectMail;
        private System.Windows.Forms.CheckBox chkPersonalFolder;
        private System.Windows.Forms.Label lblShowAttachment;
        private System.Windows.Forms.Label lblSenderName1;
        private System.Windows.Forms.Label lblSentOn;
        private System.Windows.Forms.Panel pnlAttachment;
        private DevExpress.XtraTreeList.TreeList xtlAttachment;
        private TreeListColumn treeListColumn19;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private TreeListColumn treeListColumn20;
        private NavBarGroupControlContainer navBarGroupControlContainer8;
        private System.Windows.Forms.Panel pnlDocProperties;
        private DevExpress.XtraGrid.GridControl grdDocProperties;
        private DevExpress.XtraGrid.Views.Grid.GridView grdviewDoc;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn gcPropertyValue;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCombo;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiComboAuto;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiNumeric;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiCheck;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rpiText;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCmbYesNo;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpicboPublish;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiIncomingOutgoin;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiComboWrench;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private System.Windows.Forms.GroupBox grpDocLevels;
        private System.Windows.Forms.Label lblDocLev;
        private System.Windows.Forms.GroupBox groupBox4;
        private NavBarGroupControlContainer nbgWorkflow;
        private System.Windows.Forms.Panel pnlWorkflow;
        private System.Windows.Forms.Label lblTransmittalNeededforWIPDocumnets;
        private System.Windows.Forms.CheckBox chkAddAsReleased;
        private System.Windows.Forms.LinkLabel lblGuidedAssign;
        private System.Windows.Forms.CheckBox chkStartWorkflow;
        private System.Windows.Forms.GroupBox groupBox7;
        private NavBarGroupControlContainer nbgccLinkProperties;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbMainDoc;
        private System.Windows.Forms.TextBox txtSheetNo;
        private System.Windows.Forms.Button btnBrowseDocNo;
        private System.Windows.Forms.TextBox txtMainDocNo;
        private System.Windows.Forms.Label lblSheetNo;
        private System.Windows.Forms.Label lblMainDocument;
        private NavBarGroup xnbgLinkProperties;
        private NavBarGroup xnbgDocumentProperties;
        private NavBarGroup xnbgWorkflowOptions;
        private NavBarControl nbrDocumentProperties;
        private NavBarGroup nbgOptions;
        private NavBarGroupControlContainer navBarGroupControlContainer12;
        private NavBarControl navBarViewOptions;
        private NavBarGroup navBarNotifcation;
        private NavBarItem nbiPersonalizeView;
        private NavBarItem navItNotification;
        private NavBarItem navitMatchingTasks;
        private NavBarGroupControlContainer navFileoptions;
        private DevExpress.XtraEditors.CheckEdit chkSelectFolder;
        private DevExpress.XtraEditors.CheckEdit chkTemplates;
        private DevExpress.XtraEditors.CheckEdit chkOutlook;
        private DevExpress.XtraEditors.CheckEdit chkWDocs;
        private DevExpress.XtraEditors.CheckEdit chkSelectFile;
        private NavBarGroupControlContainer navViewOptions;
        private NavBarGroup navBarGroupFileOptions;
        private NavBarGroup navBarGroupViewOptions;
        private NavBarItem navItfileorfolder;
        private NavBarItem navItOutlook;
        private NavBarItem navItTemplates;
        private NavBarItem navItWrenchDocument;
        private NavBarGroupControlContainer navBarGroupControlContainer1;
        private System.Windows.Forms.Panel panel8;
        private NavBarGroup nbrGDocProperties;
        private NavBarItem nbiBasicOptions;
        private NavBarItem navItCorrespondence;
        private NavBarItem nbiTemplates;
        private NavBarItem nbiWrenchDocument;
        private DevExpress.XtraEditors.SplitterControl splDocuments;
        private System.Windows.Forms.Panel pnlNavBar;
        private DevExpress.Utils.ToolTipController tlpfilePath;
        private System.Windows.Forms.ToolTip ttDocument;
        private System.Windows.Forms.Button btnInherit;
    }
}
