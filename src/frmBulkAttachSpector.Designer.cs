using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Media;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid;
using System.Diagnostics.CodeAnalysis;

namespace Document
{
    public partial class frmBulkAttachSpector : Form
    {
        /// <summary>
        /// Builds the form's controls inside BeginInit/EndInit and SuspendLayout/ResumeLayout
        /// pairs. Both grid views bind the ICHK replace column to check edits storing 1 or 0, not
        /// booleans, and each groups by one column.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Document.frmBulkAttachSpector));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gvSpectorUtility = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdcolumnFilename = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdMatchinFilesInWrench = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repMatchSpectorinWrench = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.grdcolimnDocno = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcolumnDocDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcClientDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcolReplace = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.grdcolStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBulkSpector = new DevExpress.XtraGrid.GridControl();
            this.gvSpectorFromMenu = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdClmTask = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gdrcolumnDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdDocDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcolumnfileinwr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcolumnClientDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcolumnMatching = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repbtnMatchinSpector = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.grdcolumnreplace = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repICHKSpemenu = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.grdcolumnStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPurpose = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiPurpose = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnMatchFile = new System.Windows.Forms.Button();
            this.btnSelectFolder = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbtnMatchingOption = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmAttachSingleFileToAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMatchFileName = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMatchDocumentNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMatchClientDocNo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAdvancedOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnSelectMoreDocuments = new System.Windows.Forms.ToolStripButton();
            this.tsbtnSelectFolder = new System.Windows.Forms.ToolStripButton();
            this.tsbtnSelectFile = new System.Windows.Forms.ToolStripButton();
            this.tsbtnSearctInWrench = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnSave = new System.Windows.Forms.ToolStripButton();
            this.tsbtnClear = new System.Windows.Forms.ToolStripButton();
            this.Cancel = new System.Windows.Forms.ToolStripButton();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.spltcMain = new System.Windows.Forms.SplitContainer();
            this.grbbxNumberingOptiion = new System.Windows.Forms.GroupBox();
            this.pnlNumberingOptions = new System.Windows.Forms.Panel();
            this.cmbBasicOptions = new System.Windows.Forms.ComboBox();
            this.lnklblAdvancedOption = new System.Windows.Forms.LinkLabel();
            this.rdbtnAdvancedOption = new System.Windows.Forms.RadioButton();
            this.rdbtnBasicOptions = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.gvSpectorUtility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repMatchSpectorinWrench)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcBulkSpector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSpectorFromMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repbtnMatchinSpector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repICHKSpemenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPurpose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spltcMain)).BeginInit();
            this.spltcMain.Panel1.SuspendLayout();
            this.spltcMain.Panel2.SuspendLayout();
            this.spltcMain.SuspendLayout();
            this.grbbxNumberingOptiion.SuspendLayout();
            this.pnlNumberingOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // gvSpectorUtility
            // 
            this.gvSpectorUtility.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grdcolumnFilename,
            this.grdMatchinFilesInWrench,
            this.grdcolimnDocno,
            this.grdcolumnDocDesc,
            this.grdcClientDocNo,
            this.grdcolReplace,
            this.grdcolStatus});
            this.gvSpectorUtility.GridControl = this.gcBulkSpector;
            this.gvSpectorUtility.GroupCount = 1;
            resources.ApplyResources(this.gvSpectorUtility, "gvSpectorUtility");
            this.gvSpectorUtility.GroupRowHeight = 5;
            this.gvSpectorUtility.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gvSpectorUtility.GroupSummary"))), resources.GetString("gvSpectorUtility.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gvSpectorUtility.GroupSummary2"))), resources.GetString("gvSpectorUtility.GroupSummary3"))});
            this.gvSpectorUtility.Name = "gvSpectorUtility";
            this.gvSpectorUtility.OptionsCustomization.AllowFilter = false;
            this.gvSpectorUtility.OptionsFilter.ShowAllTableValuesInFilterPopup = true;
            this.gvSpectorUtility.OptionsView.ShowAutoFilterRow = true;
            this.gvSpectorUtility.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.grdcolStatus, DevExpress.Data.ColumnSortOrder.Descending)});
            this.gvSpectorUtility.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gvSpectorUtility.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.gvSpectorUtility_CustomDrawColumnHeader);
            this.gvSpectorUtility.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gvSpectorUtility_MouseUp);
            // 
            // grdcolumnFilename
            // 
            resources.ApplyResources(this.grdcolumnFilename, "grdcolumnFilename");
            this.grdcolumnFilename.FieldName = "MATCH_ASSO_FILE";
            this.grdcolumnFilename.Name = "grdcolumnFilename";
            this.grdcolumnFilename.OptionsColumn.AllowEdit = false;
            this.grdcolumnFilename.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            // 
            // grdMatchinFilesInWrench
            // 
            resources.ApplyResources(this.grdMatchinFilesInWrench, "grdMatchinFilesInWrench");
            this.grdMatchinFilesInWrench.ColumnEdit = this.repMatchSpectorinWrench;
            this.grdMatchinFilesInWrench.FieldName = "ORIGINAL_F_NAME";
            this.grdMatchinFilesInWrench.Name = "grdMatchinFilesInWrench";
            this.grdMatchinFilesInWrench.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdMatchinFilesInWrench.OptionsColumn.ReadOnly = true;
            // 
            // repMatchSpectorinWrench
            // 
            resources.ApplyResources(this.repMatchSpectorinWrench, "repMatchSpectorinWrench");
            this.repMatchSpectorinWrench.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repMatchSpectorinWrench.Name = "repMatchSpectorinWrench";
            this.repMatchSpectorinWrench.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repMatchSpectorinWrench_ButtonClick_1);
            // 
            // grdcolimnDocno
            // 
            resources.ApplyResources(this.grdcolimnDocno, "grdcolimnDocno");
            this.grdcolimnDocno.FieldName = "DOC_NO";
            this.grdcolimnDocno.Name = "grdcolimnDocno";
            this.grdcolimnDocno.OptionsColumn.AllowEdit = false;
            this.grdcolimnDocno.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            // 
            // grdcolumnDocDesc
            // 
            resources.ApplyResources(this.grdcolumnDocDesc, "grdcolumnDocDesc");
            this.grdcolumnDocDesc.FieldName = "DOC_DESC";
            this.grdcolumnDocDesc.Name = "grdcolumnDocDesc";
            this.grdcolumnDocDesc.OptionsColumn.AllowEdit = false;
            this.grdcolumnDocDesc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            // 
            // grdcClientDocNo
            // 
            resources.ApplyResources(this.grdcClientDocNo, "grdcClientDocNo");
            this.grdcClientDocNo.FieldName = "CLIENT_DOC_NO";
            this.grdcClientDocNo.Name = "grdcClientDocNo";
            this.grdcClientDocNo.OptionsColumn.AllowEdit = false;
            this.grdcClientDocNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdcClientDocNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.grdcClientDocNo.OptionsColumn.ReadOnly = true;
            this.grdcClientDocNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcolReplace
            // 
            this.grdcolReplace.AppearanceHeader.Options.UseTextOptions = true;
            this.grdcolReplace.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.grdcolReplace, "grdcolReplace");
            this.grdcolReplace.ColumnEdit = this.repositoryItemCheckEdit3;
            this.grdcolReplace.FieldName = "ICHK";
            this.grdcolReplace.MinWidth = 50;
            this.grdcolReplace.Name = "grdcolReplace";
            this.grdcolReplace.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grdcolReplace.OptionsColumn.AllowMove = false;
            this.grdcolReplace.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // repositoryItemCheckEdit3
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit3, "repositoryItemCheckEdit3");
            this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            this.repositoryItemCheckEdit3.ValueChecked = 1;
            this.repositoryItemCheckEdit3.ValueUnchecked = 0;
            // 
            // grdcolStatus
            // 
            resources.ApplyResources(this.grdcolStatus, "grdcolStatus");
            this.grdcolStatus.FieldName = "STATUS";
            this.grdcolStatus.Name = "grdcolStatus";
            this.grdcolStatus.OptionsColumn.AllowEdit = false;
            this.grdcolStatus.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdcolStatus.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // gcBulkSpector
            // 
            resources.ApplyResources(this.gcBulkSpector, "gcBulkSpector");
            gridLevelNode1.LevelTemplate = this.gvSpectorUtility;
            gridLevelNode1.RelationName = "Level1";
            this.gcBulkSpector.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gcBulkSpector.MainView = this.gvSpectorFromMenu;
            this.gcBulkSpector.Name = "gcBulkSpector";
            this.gcBulkSpector.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repICHKSpemenu,
            this.repositoryItemCheckEdit2,
            this.repMatchSpectorinWrench,
            this.repbtnMatchinSpector,
            this.repositoryItemCheckEdit3,
            this.rpiPurpose});
            this.gcBulkSpector.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSpectorFromMenu,
            this.gridView2,
            this.gvSpectorUtility});
            this.gcBulkSpector.Click += new System.EventHandler(this.gcBulkSpector_Click);
            // 
            // gvSpectorFromMenu
            // 
            this.gvSpectorFromMenu.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grdClmTask,
            this.gdrcolumnDocNo,
            this.grdDocDesc,
            this.grdcolumnfileinwr,
            this.grdcolumnClientDocNo,
            this.grdcolumnMatching,
            this.grdcolumnreplace,
            this.grdcolumnStatus,
            this.gcPurpose});
            this.gvSpectorFromMenu.GridControl = this.gcBulkSpector;
            this.gvSpectorFromMenu.GroupCount = 1;
            resources.ApplyResources(this.gvSpectorFromMenu, "gvSpectorFromMenu");
            this.gvSpectorFromMenu.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gvSpectorFromMenu.GroupSummary"))), resources.GetString("gvSpectorFromMenu.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gvSpectorFromMenu.GroupSummary2"))), resources.GetString("gvSpectorFromMenu.GroupSummary3"))});
            this.gvSpectorFromMenu.Name = "gvSpectorFromMenu";
            this.gvSpectorFromMenu.OptionsFilter.ShowAllTableValuesInFilterPopup = true;
            this.gvSpectorFromMenu.OptionsMenu.EnableColumnMenu = false;
            this.gvSpectorFromMenu.OptionsMenu.EnableFooterMenu = false;
            this.gvSpectorFromMenu.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvSpectorFromMenu.OptionsView.ShowAutoFilterRow = true;
            this.gvSpectorFromMenu.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.grdcolumnStatus, DevExpress.Data.ColumnSortOrder.Descending)});
            this.gvSpectorFromMenu.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gvSpectorFromMenu.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.gvSpectorFromMenu_CustomDrawColumnHeader);
            this.gvSpectorFromMenu.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gvSpectorFromMenu_ShowingEditor);
            this.gvSpectorFromMenu.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gvSpectorFromMenu_MouseUp);
            // 
            // grdClmTask
            // 
            resources.ApplyResources(this.grdClmTask, "grdClmTask");
            this.grdClmTask.FieldName = "TASK_NAME";
            this.grdClmTask.Name = "grdClmTask";
            this.grdClmTask.OptionsColumn.AllowEdit = false;
            this.grdClmTask.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdClmTask.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // 
            // gdrcolumnDocNo
            // 
            resources.ApplyResources(this.gdrcolumnDocNo, "gdrcolumnDocNo");
            this.gdrcolumnDocNo.ColumnEdit = this.repMatchSpectorinWrench;
            this.gdrcolumnDocNo.FieldName = "DOC_NO";
            this.gdrcolumnDocNo.Name = "gdrcolumnDocNo";
            this.gdrcolumnDocNo.OptionsColumn.AllowEdit = false;
            this.gdrcolumnDocNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            // 
            // grdDocDesc
            // 
            resources.ApplyResources(this.grdDocDesc, "grdDocDesc");
            this.grdDocDesc.FieldName = "DOC_DESC";
            this.grdDocDesc.Name = "grdDocDesc";
            this.grdDocDesc.OptionsColumn.AllowEdit = false;
            this.grdDocDesc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            // 
            // grdcolumnfileinwr
            // 
            resources.ApplyResources(this.grdcolumnfileinwr, "grdcolumnfileinwr");
            this.grdcolumnfileinwr.FieldName = "ORIGINAL_F_NAME";
            this.grdcolumnfileinwr.Name = "grdcolumnfileinwr";
            this.grdcolumnfileinwr.OptionsColumn.AllowEdit = false;
            this.grdcolumnfileinwr.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            // 
            // grdcolumnClientDocNo
            // 
            resources.ApplyResources(this.grdcolumnClientDocNo, "grdcolumnClientDocNo");
            this.grdcolumnClientDocNo.FieldName = "CLIENT_DOC_NO";
            this.grdcolumnClientDocNo.Name = "grdcolumnClientDocNo";
            this.grdcolumnClientDocNo.OptionsColumn.AllowEdit = false;
            this.grdcolumnClientDocNo.OptionsColumn.AllowFocus = false;
            this.grdcolumnClientDocNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdcolumnClientDocNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.grdcolumnClientDocNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcolumnMatching
            // 
            this.grdcolumnMatching.AppearanceHeader.Options.UseTextOptions = true;
            this.grdcolumnMatching.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.grdcolumnMatching, "grdcolumnMatching");
            this.grdcolumnMatching.ColumnEdit = this.repbtnMatchinSpector;
            this.grdcolumnMatching.FieldName = "MATCH_ASSO_FILE";
            this.grdcolumnMatching.MinWidth = 40;
            this.grdcolumnMatching.Name = "grdcolumnMatching";
            this.grdcolumnMatching.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grdcolumnMatching.OptionsColumn.AllowMove = false;
            this.grdcolumnMatching.OptionsColumn.ReadOnly = true;
            // 
            // repbtnMatchinSpector
            // 
            resources.ApplyResources(this.repbtnMatchinSpector, "repbtnMatchinSpector");
            this.repbtnMatchinSpector.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repbtnMatchinSpector.Name = "repbtnMatchinSpector";
            this.repbtnMatchinSpector.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repbtnMatchinSpector_ButtonClick_1);
            // 
            // grdcolumnreplace
            // 
            this.grdcolumnreplace.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.grdcolumnreplace.AppearanceHeader.Options.UseTextOptions = true;
            this.grdcolumnreplace.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.grdcolumnreplace, "grdcolumnreplace");
            this.grdcolumnreplace.ColumnEdit = this.repICHKSpemenu;
            this.grdcolumnreplace.FieldName = "ICHK";
            this.grdcolumnreplace.MinWidth = 40;
            this.grdcolumnreplace.Name = "grdcolumnreplace";
            this.grdcolumnreplace.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grdcolumnreplace.OptionsColumn.AllowMove = false;
            this.grdcolumnreplace.OptionsColumn.AllowSize = false;
            this.grdcolumnreplace.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // repICHKSpemenu
            // 
            resources.ApplyResources(this.repICHKSpemenu, "repICHKSpemenu");
            this.repICHKSpemenu.Name = "repICHKSpemenu";
            this.repICHKSpemenu.ValueChecked = 1;
            this.repICHKSpemenu.ValueUnchecked = 0;
            // 
            // grdcolumnStatus
            // 
            resources.ApplyResources(this.grdcolumnStatus, "grdcolumnStatus");
            this.grdcolumnStatus.FieldName = "STATUS";
            this.grdcolumnStatus.Name = "grdcolumnStatus";
            this.grdcolumnStatus.OptionsColumn.AllowEdit = false;
            this.grdcolumnStatus.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdcolumnStatus.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // gcPurpose
            // 
            resources.ApplyResources(this.gcPurpose, "gcPurpose");
            this.gcPurpose.ColumnEdit = this.rpiPurpose;
            this.gcPurpose.FieldName = "ASSOC_PURPOSE";
            this.gcPurpose.Name = "gcPurpose";
            // 
            // rpiPurpose
            // 
            resources.ApplyResources(this.rpiPurpose, "rpiPurpose");
            this.rpiPurpose.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiPurpose.Name = "rpiPurpose";
            this.rpiPurpose.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiPurpose_ButtonClick);
            // 
            // repositoryItemCheckEdit2
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.gcBulkSpector;
            this.gridView2.Name = "gridView2";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnMatchFile
            // 
            resources.ApplyResources(this.btnMatchFile, "btnMatchFile");
            this.btnMatchFile.Name = "btnMatchFile";
            this.btnMatchFile.UseVisualStyleBackColor = true;
            this.btnMatchFile.Click += new System.EventHandler(this.btnMatchFile_Click);
            // 
            // btnSelectFolder
            // 
            resources.ApplyResources(this.btnSelectFolder, "btnSelectFolder");
            this.btnSelectFolder.Name = "btnSelectFolder";
            this.btnSelectFolder.UseVisualStyleBackColor = true;
            this.btnSelectFolder.Click += new System.EventHandler(this.btnSelectFolder_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnMatchingOption,
            this.toolStripSeparator2,
            this.tsbtnSelectMoreDocuments,
            this.tsbtnSelectFolder,
            this.tsbtnSelectFile,
            this.tsbtnSearctInWrench,
            this.toolStripSeparator1,
            this.tsbtnSave,
            this.tsbtnClear,
            this.Cancel,
            this.tsbHelp});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsbtnMatchingOption
            // 
            this.tsbtnMatchingOption.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAttachSingleFileToAll,
            this.tsmMatchFileName,
            this.tsmMatchDocumentNumber,
            this.tsmMatchClientDocNo,
            this.tsmAdvancedOptions});
            resources.ApplyResources(this.tsbtnMatchingOption, "tsbtnMatchingOption");
            this.tsbtnMatchingOption.Name = "tsbtnMatchingOption";
            this.tsbtnMatchingOption.Click += new System.EventHandler(this.tsbtnMatchingOption_Click);
            // 
            // tsmAttachSingleFileToAll
            // 
            this.tsmAttachSingleFileToAll.Name = "tsmAttachSingleFileToAll";
            resources.ApplyResources(this.tsmAttachSingleFileToAll, "tsmAttachSingleFileToAll");
            this.tsmAttachSingleFileToAll.Click += new System.EventHandler(this.tsmAttachSingleFileToAll_Click);
            // 
            // tsmMatchFileName
            // 
            this.tsmMatchFileName.Name = "tsmMatchFileName";
            resources.ApplyResources(this.tsmMatchFileName, "tsmMatchFileName");
            this.tsmMatchFileName.Click += new System.EventHandler(this.tsmMatchFileName_Click);
            // 
            // tsmMatchDocumentNumber
            // 
            this.tsmMatchDocumentNumber.Name = "tsmMatchDocumentNumber";
            resources.ApplyResources(this.tsmMatchDocumentNumber, "tsmMatchDocumentNumber");
            this.tsmMatchDocumentNumber.Click += new System.EventHandler(this.tsmMatchDocumentNumber_Click);
            // 
            // tsmMatchClientDocNo
            // 
            this.tsmMatchClientDocNo.Name = "tsmMatchClientDocNo";
            resources.ApplyResources(this.tsmMatchClientDocNo, "tsmMatchClientDocNo");
            this.tsmMatchClientDocNo.Click += new System.EventHandler(this.tsmMatchClientDocNo_Click);
            // 
            // tsmAdvancedOptions
            // 
            this.tsmAdvancedOptions.Name = "tsmAdvancedOptions";
            resources.ApplyResources(this.tsmAdvancedOptions, "tsmAdvancedOptions");
            this.tsmAdvancedOptions.Click += new System.EventHandler(this.tsmAdvancedOptions_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsbtnSelectMoreDocuments
            // 
            resources.ApplyResources(this.tsbtnSelectMoreDocuments, "tsbtnSelectMoreDocuments");
            this.tsbtnSelectMoreDocuments.Name = "tsbtnSelectMoreDocuments";
            // 
            // tsbtnSelectFolder
            // 
            resources.ApplyResources(this.tsbtnSelectFolder, "tsbtnSelectFolder");
            this.tsbtnSelectFolder.Name = "tsbtnSelectFolder";
            this.tsbtnSelectFolder.Click += new System.EventHandler(this.tsbtnSelectFolder_Click);
            // 
            // tsbtnSelectFile
            // 
            resources.ApplyResources(this.tsbtnSelectFile, "tsbtnSelectFile");
            this.tsbtnSelectFile.Name = "tsbtnSelectFile";
            this.tsbtnSelectFile.Click += new System.EventHandler(this.tsbtnSelectFile_Click);
            // 
            // tsbtnSearctInWrench
            // 
            resources.ApplyResources(this.tsbtnSearctInWrench, "tsbtnSearctInWrench");
            this.tsbtnSearctInWrench.Name = "tsbtnSearctInWrench";
            this.tsbtnSearctInWrench.Click += new System.EventHandler(this.tsbtnSearctInWrench_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsbtnSave
            // 
            resources.ApplyResources(this.tsbtnSave, "tsbtnSave");
            this.tsbtnSave.Name = "tsbtnSave";
            this.tsbtnSave.Click += new System.EventHandler(this.tsbtnSave_Click);
            this.tsbtnSave.DisplayStyleChanged += new System.EventHandler(this.tsbtnSave_DisplayStyleChanged);
            // 
            // tsbtnClear
            // 
            resources.ApplyResources(this.tsbtnClear, "tsbtnClear");
            this.tsbtnClear.Name = "tsbtnClear";
            this.tsbtnClear.Click += new System.EventHandler(this.tsbtnClear_Click);
            // 
            // Cancel
            // 
            resources.ApplyResources(this.Cancel, "Cancel");
            this.Cancel.Name = "Cancel";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // spltcMain
            // 
            resources.ApplyResources(this.spltcMain, "spltcMain");
            this.spltcMain.Name = "spltcMain";
            // 
            // spltcMain.Panel1
            // 
            this.spltcMain.Panel1.Controls.Add(this.grbbxNumberingOptiion);
            // 
            // spltcMain.Panel2
            // 
            this.spltcMain.Panel2.Controls.Add(this.gcBulkSpector);
            this.spltcMain.Panel2.Controls.Add(this.btnMatchFile);
            this.spltcMain.Panel2.Controls.Add(this.btnCancel);
            this.spltcMain.Panel2.Controls.Add(this.btnSave);
            this.spltcMain.Panel2.Controls.Add(this.btnSelectFolder);
            // 
            // grbbxNumberingOptiion
            // 
            this.grbbxNumberingOptiion.Controls.Add(this.pnlNumberingOptions);
            resources.ApplyResources(this.grbbxNumberingOptiion, "grbbxNumberingOptiion");
            this.grbbxNumberingOptiion.Name = "grbbxNumberingOptiion";
            this.grbbxNumberingOptiion.TabStop = false;
            // 
            // pnlNumberingOptions
            // 
            this.pnlNumberingOptions.Controls.Add(this.cmbBasicOptions);
            this.pnlNumberingOptions.Controls.Add(this.lnklblAdvancedOption);
            this.pnlNumberingOptions.Controls.Add(this.rdbtnAdvancedOption);
            this.pnlNumberingOptions.Controls.Add(this.rdbtnBasicOptions);
            resources.ApplyResources(this.pnlNumberingOptions, "pnlNumberingOptions");
            this.pnlNumberingOptions.Name = "pnlNumberingOptions";
            // 
            // cmbBasicOptions
            // 
            this.cmbBasicOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBasicOptions.FormattingEnabled = true;
            this.cmbBasicOptions.Items.AddRange(new object[] {
            resources.GetString("cmbBasicOptions.Items"),
            resources.GetString("cmbBasicOptions.Items1"),
            resources.GetString("cmbBasicOptions.Items2"),
            resources.GetString("cmbBasicOptions.Items3")});
            resources.ApplyResources(this.cmbBasicOptions, "cmbBasicOptions");
            this.cmbBasicOptions.Name = "cmbBasicOptions";
            // 
            // lnklblAdvancedOption
            // 
            resources.ApplyResources(this.lnklblAdvancedOption, "lnklblAdvancedOption");
            this.lnklblAdvancedOption.Name = "lnklblAdvancedOption";
            this.lnklblAdvancedOption.TabStop = true;
            this.lnklblAdvancedOption.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklblAdvancedOption_LinkClicked);
            // 
            // rdbtnAdvancedOption
            // 
            resources.ApplyResources(this.rdbtnAdvancedOption, "rdbtnAdvancedOption");
            this.rdbtnAdvancedOption.Name = "rdbtnAdvancedOption";
            this.rdbtnAdvancedOption.UseVisualStyleBackColor = true;
            // 
            // rdbtnBasicOptions
            // 
            resources.ApplyResources(this.rdbtnBasicOptions, "rdbtnBasicOptions");
            this.rdbtnBasicOptions.Checked = true;
            this.rdbtnBasicOptions.Name = "rdbtnBasicOptions";
            this.rdbtnBasicOptions.TabStop = true;
            this.rdbtnBasicOptions.UseVisualStyleBackColor = true;
            this.rdbtnBasicOptions.CheckedChanged += new System.EventHandler(this.rdbtnBasicOptions_CheckedChanged);
            // 
            // frmBulkAttachSpector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.spltcMain);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBulkAttachSpector";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBulkAttachSpector_FormClosing);
            this.Load += new System.EventHandler(this.frmBulkAttachSpector_Load);
            this.Resize += new System.EventHandler(this.frmBulkAttachSpector_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.gvSpectorUtility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repMatchSpectorinWrench)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcBulkSpector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSpectorFromMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repbtnMatchinSpector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repICHKSpemenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPurpose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.spltcMain.Panel1.ResumeLayout(false);
            this.spltcMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spltcMain)).EndInit();
            this.spltcMain.ResumeLayout(false);
            this.grbbxNumberingOptiion.ResumeLayout(false);
            this.pnlNumberingOptions.ResumeLayout(false);
            this.pnlNumberingOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
