using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;

namespace Document
{
    public partial class frmReferenceHandler : Form
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReferenceHandler));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.chkClearReset = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnFetch = new System.Windows.Forms.Button();
            this.btnBuildBom = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblFetchOptionDesc = new System.Windows.Forms.Label();
            this.lblFetchModeDesc = new System.Windows.Forms.Label();
            this.lblFetchOption = new System.Windows.Forms.Label();
            this.lblFetchMode = new System.Windows.Forms.Label();
            this.lnklblLinkOptions = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtMainFilename = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.navBarOptions = new DevExpress.XtraNavBar.NavBarControl();
            this.nvBrOptions = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarAddFromWrench = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarAddFromDisk = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarRemove = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarSave = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarCheckIn = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarPurge = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarAudit = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiOpenWith = new DevExpress.XtraNavBar.NavBarItem();
            this.xtlXrefs = new DevExpress.XtraTreeList.TreeList();
            this.tcSL_NO = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcIDOC_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcRevision_no = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcFileName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcIcons = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ricboIcon = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imlFileIcons = new System.Windows.Forms.ImageList();
            this.tcFilePath = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcWFTeamName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcPartID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcPart_no = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiPartNo = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.tcQuantity = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcFileExists = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiFileExists = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tcIS_ROOT = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcWRENCH_STATUS = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiWrenchStatus = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tcIS_FIRST_LEVEL = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcRequired = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiRequired = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tcHAS_CHILD = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiHasXrefs = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tcCOUT_BY = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcMESSAGE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcParentSLNO = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcWF_TEAM_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcDependent = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiDependent = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tcCIRCULAR_REF = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tcDOC_GEN = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiDocGen = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.tcDOC_NO = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcDOC_DESC = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcSHEET_NO = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcNO_OF_SHEETS = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcSHEET_SIZE = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcREV_SER_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcREV_NO = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcSHEET_SIZE_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcCheck_In = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiCheckIn = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tcReplace = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiReplace = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tcISCout = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cmuXrefs = new System.Windows.Forms.ContextMenuStrip();
            this.mnuAddFromWrench = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddFromDisk = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuRemoveXref = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmOpenWith = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveXref = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCheckInXref = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPurge = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAudit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.repPartNo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemButtonEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.toolTip1 = new System.Windows.Forms.ToolTip();
            this.chkPurgeAll = new System.Windows.Forms.CheckBox();
            this.chkAudit = new System.Windows.Forms.CheckBox();
            this.ofdSD = new System.Windows.Forms.OpenFileDialog();
            this.chkCheckIn = new System.Windows.Forms.CheckBox();
            this.imgImages32 = new System.Windows.Forms.ImageList();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBarOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlXrefs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPartNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiFileExists)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiWrenchStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRequired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiHasXrefs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDependent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDocGen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheckIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiReplace)).BeginInit();
            this.cmuXrefs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repPartNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.chkClearReset, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnCancel, 6, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnOK, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnFetch, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnBuildBom, 3, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // chkClearReset
            // 
            resources.ApplyResources(this.chkClearReset, "chkClearReset");
            this.chkClearReset.Name = "chkClearReset";
            this.chkClearReset.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.toolTip1.SetToolTip(this.btnCancel, resources.GetString("btnCancel.ToolTip"));
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.toolTip1.SetToolTip(this.btnOK, resources.GetString("btnOK.ToolTip"));
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnFetch
            // 
            resources.ApplyResources(this.btnFetch, "btnFetch");
            this.btnFetch.Name = "btnFetch";
            this.toolTip1.SetToolTip(this.btnFetch, resources.GetString("btnFetch.ToolTip"));
            this.btnFetch.UseVisualStyleBackColor = true;
            this.btnFetch.Click += new System.EventHandler(this.btnFetch_Click);
            // 
            // btnBuildBom
            // 
            resources.ApplyResources(this.btnBuildBom, "btnBuildBom");
            this.btnBuildBom.Name = "btnBuildBom";
            this.btnBuildBom.UseVisualStyleBackColor = true;
            this.btnBuildBom.Click += new System.EventHandler(this.btnBuildBom_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblFetchOptionDesc);
            this.groupBox1.Controls.Add(this.lblFetchModeDesc);
            this.groupBox1.Controls.Add(this.lblFetchOption);
            this.groupBox1.Controls.Add(this.lblFetchMode);
            this.groupBox1.Controls.Add(this.lnklblLinkOptions);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtMainFilename);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lblFetchOptionDesc
            // 
            resources.ApplyResources(this.lblFetchOptionDesc, "lblFetchOptionDesc");
            this.lblFetchOptionDesc.Name = "lblFetchOptionDesc";
            // 
            // lblFetchModeDesc
            // 
            resources.ApplyResources(this.lblFetchModeDesc, "lblFetchModeDesc");
            this.lblFetchModeDesc.Name = "lblFetchModeDesc";
            // 
            // lblFetchOption
            // 
            resources.ApplyResources(this.lblFetchOption, "lblFetchOption");
            this.lblFetchOption.Name = "lblFetchOption";
            // 
            // lblFetchMode
            // 
            resources.ApplyResources(this.lblFetchMode, "lblFetchMode");
            this.lblFetchMode.Name = "lblFetchMode";
            // 
            // lnklblLinkOptions
            // 
            resources.ApplyResources(this.lnklblLinkOptions, "lnklblLinkOptions");
            this.lnklblLinkOptions.Name = "lnklblLinkOptions";
            this.lnklblLinkOptions.TabStop = true;
            this.lnklblLinkOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklblLinkOptions_LinkClicked);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtMainFilename
            // 
            resources.ApplyResources(this.txtMainFilename, "txtMainFilename");
            this.txtMainFilename.Name = "txtMainFilename";
            this.txtMainFilename.ReadOnly = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.navBarOptions);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.xtlXrefs);
            // 
            // navBarOptions
            // 
            this.navBarOptions.ActiveGroup = this.nvBrOptions;
            this.navBarOptions.ContentButtonHint = null;
            resources.ApplyResources(this.navBarOptions, "navBarOptions");
            this.navBarOptions.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.nvBrOptions});
            this.navBarOptions.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.navBarAddFromWrench,
            this.navBarAddFromDisk,
            this.navBarRemove,
            this.navBarSave,
            this.navBarCheckIn,
            this.navBarPurge,
            this.navBarAudit,
            this.nbiOpenWith});
            this.navBarOptions.Name = "navBarOptions";
            this.navBarOptions.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            this.navBarOptions.View = new DevExpress.XtraNavBar.ViewInfo.XPExplorerBarViewInfoRegistrator();
            // 
            // nvBrOptions
            // 
            resources.ApplyResources(this.nvBrOptions, "nvBrOptions");
            this.nvBrOptions.Expanded = true;
            this.nvBrOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsList;
            this.nvBrOptions.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarAddFromWrench),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarAddFromDisk),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarRemove),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarSave),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarCheckIn),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarPurge),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarAudit),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiOpenWith)});
            this.nvBrOptions.Name = "nvBrOptions";
            // 
            // navBarAddFromWrench
            // 
            resources.ApplyResources(this.navBarAddFromWrench, "navBarAddFromWrench");
            this.navBarAddFromWrench.Name = "navBarAddFromWrench";
            this.navBarAddFromWrench.SmallImage = global::Document.Properties.Resources.add_exisitng16x16;
            this.navBarAddFromWrench.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarAddFromWrench_LinkClicked);
            // 
            // navBarAddFromDisk
            // 
            resources.ApplyResources(this.navBarAddFromDisk, "navBarAddFromDisk");
            this.navBarAddFromDisk.Name = "navBarAddFromDisk";
            this.navBarAddFromDisk.SmallImage = global::Document.Properties.Resources.add_existing16x161;
            this.navBarAddFromDisk.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarAddFromDisk_LinkClicked);
            // 
            // navBarRemove
            // 
            resources.ApplyResources(this.navBarRemove, "navBarRemove");
            this.navBarRemove.Name = "navBarRemove";
            this.navBarRemove.SmallImage = global::Document.Properties.Resources.delete_16x;
            this.navBarRemove.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarRemove_LinkClicked);
            // 
            // navBarSave
            // 
            resources.ApplyResources(this.navBarSave, "navBarSave");
            this.navBarSave.Name = "navBarSave";
            this.navBarSave.SmallImage = global::Document.Properties.Resources.DISK04;
            this.navBarSave.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarSave_LinkClicked);
            // 
            // navBarCheckIn
            // 
            resources.ApplyResources(this.navBarCheckIn, "navBarCheckIn");
            this.navBarCheckIn.Name = "navBarCheckIn";
            this.navBarCheckIn.SmallImage = global::Document.Properties.Resources.cmnucheckIn2_Image;
            this.navBarCheckIn.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarCheckIn_LinkClicked);
            // 
            // navBarPurge
            // 
            resources.ApplyResources(this.navBarPurge, "navBarPurge");
            this.navBarPurge.Name = "navBarPurge";
            this.navBarPurge.SmallImage = global::Document.Properties.Resources.purge_16X16;
            this.navBarPurge.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarPurge_LinkClicked);
            // 
            // navBarAudit
            // 
            resources.ApplyResources(this.navBarAudit, "navBarAudit");
            this.navBarAudit.Name = "navBarAudit";
            this.navBarAudit.SmallImage = global::Document.Properties.Resources.audit16x16;
            this.navBarAudit.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarAudit_LinkClicked);
            // 
            // nbiOpenWith
            // 
            resources.ApplyResources(this.nbiOpenWith, "nbiOpenWith");
            this.nbiOpenWith.Name = "nbiOpenWith";
            this.nbiOpenWith.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiOpenWith_LinkClicked);
            // 
            // xtlXrefs
            // 
            this.xtlXrefs.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tcSL_NO,
            this.tcIDOC_ID,
            this.tcRevision_no,
            this.tcFileName,
            this.tcIcons,
            this.tcFilePath,
            this.tcWFTeamName,
            this.tcPartID,
            this.tcPart_no,
            this.tcQuantity,
            this.tcFileExists,
            this.tcIS_ROOT,
            this.tcWRENCH_STATUS,
            this.tcIS_FIRST_LEVEL,
            this.tcRequired,
            this.tcHAS_CHILD,
            this.tcCOUT_BY,
            this.tcMESSAGE,
            this.tcParentSLNO,
            this.tcWF_TEAM_ID,
            this.tcDependent,
            this.tcCIRCULAR_REF,
            this.tcDOC_GEN,
            this.tcDOC_NO,
            this.tcDOC_DESC,
            this.tcSHEET_NO,
            this.tcNO_OF_SHEETS,
            this.tcSHEET_SIZE,
            this.tcREV_SER_ID,
            this.tcREV_NO,
            this.tcSHEET_SIZE_ID,
            this.tcCheck_In,
            this.tcReplace,
            this.tcISCout});
            this.xtlXrefs.ContextMenuStrip = this.cmuXrefs;
            resources.ApplyResources(this.xtlXrefs, "xtlXrefs");
            this.xtlXrefs.Name = "xtlXrefs";
            this.xtlXrefs.OptionsBehavior.ImmediateEditor = false;
            this.xtlXrefs.OptionsMenu.EnableColumnMenu = false;
            this.xtlXrefs.OptionsMenu.EnableFooterMenu = false;
            this.xtlXrefs.OptionsView.AutoWidth = false;
            this.xtlXrefs.OptionsView.ShowFocusedFrame = false;
            this.xtlXrefs.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiFileExists,
            this.rpiWrenchStatus,
            this.rpiRequired,
            this.rpiHasXrefs,
            this.repPartNo,
            this.rpiPartNo,
            this.repositoryItemButtonEdit2,
            this.repositoryItemCheckEdit1,
            this.rpiDependent,
            this.rpiDocGen,
            this.rpiCheckIn,
            this.rpiReplace,
            this.ricboIcon});
            this.xtlXrefs.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.xtlXrefs_NodeCellStyle);
            this.xtlXrefs.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlXrefs_FocusedNodeChanged);
            this.xtlXrefs.SelectionChanged += new System.EventHandler(this.xtlXrefs_SelectionChanged);
            this.xtlXrefs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.xtlXrefs_MouseDown);
            this.xtlXrefs.MouseMove += new System.Windows.Forms.MouseEventHandler(this.xtlXrefs_MouseMove);
            this.xtlXrefs.MouseUp += new System.Windows.Forms.MouseEventHandler(this.xtlXrefs_MouseUp);
            // 
            // tcSL_NO
            // 
            this.tcSL_NO.FieldName = "SL_NO";
            this.tcSL_NO.Name = "tcSL_NO";
            this.tcSL_NO.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcIDOC_ID
            // 
            this.tcIDOC_ID.FieldName = "IDOC_ID";
            this.tcIDOC_ID.Name = "tcIDOC_ID";
            this.tcIDOC_ID.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcRevision_no
            // 
            this.tcRevision_no.FieldName = "REVISION_NO";
            this.tcRevision_no.Name = "tcRevision_no";
            this.tcRevision_no.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcFileName
            // 
            resources.ApplyResources(this.tcFileName, "tcFileName");
            this.tcFileName.FieldName = "FILE_NAME";
            this.tcFileName.Name = "tcFileName";
            this.tcFileName.OptionsColumn.AllowEdit = false;
            this.tcFileName.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcIcons
            // 
            resources.ApplyResources(this.tcIcons, "tcIcons");
            this.tcIcons.ColumnEdit = this.ricboIcon;
            this.tcIcons.FieldName = "FILE_ICONS";
            this.tcIcons.Name = "tcIcons";
            this.tcIcons.OptionsColumn.AllowEdit = false;
            this.tcIcons.OptionsColumn.AllowFocus = false;
            this.tcIcons.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tcIcons.OptionsColumn.FixedWidth = true;
            this.tcIcons.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ricboIcon
            // 
            resources.ApplyResources(this.ricboIcon, "ricboIcon");
            this.ricboIcon.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricboIcon.Buttons"))))});
            this.ricboIcon.LargeImages = this.imlFileIcons;
            this.ricboIcon.Name = "ricboIcon";
            this.ricboIcon.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.ricboIcon.SmallImages = this.imlFileIcons;
            // 
            // imlFileIcons
            // 
            this.imlFileIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imlFileIcons, "imlFileIcons");
            this.imlFileIcons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tcFilePath
            // 
            resources.ApplyResources(this.tcFilePath, "tcFilePath");
            this.tcFilePath.FieldName = "FILE_PATH";
            this.tcFilePath.Name = "tcFilePath";
            this.tcFilePath.OptionsColumn.AllowEdit = false;
            this.tcFilePath.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcWFTeamName
            // 
            resources.ApplyResources(this.tcWFTeamName, "tcWFTeamName");
            this.tcWFTeamName.FieldName = "WF_TEAM_NAME";
            this.tcWFTeamName.Name = "tcWFTeamName";
            this.tcWFTeamName.OptionsColumn.AllowEdit = false;
            this.tcWFTeamName.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcPartID
            // 
            resources.ApplyResources(this.tcPartID, "tcPartID");
            this.tcPartID.FieldName = "PART_ID";
            this.tcPartID.Name = "tcPartID";
            this.tcPartID.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcPart_no
            // 
            resources.ApplyResources(this.tcPart_no, "tcPart_no");
            this.tcPart_no.ColumnEdit = this.rpiPartNo;
            this.tcPart_no.FieldName = "PART_NO";
            this.tcPart_no.Name = "tcPart_no";
            this.tcPart_no.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tcPart_no.OptionsColumn.ReadOnly = true;
            // 
            // rpiPartNo
            // 
            resources.ApplyResources(this.rpiPartNo, "rpiPartNo");
            this.rpiPartNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiPartNo.Name = "rpiPartNo";
            this.rpiPartNo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.rpiPartNo.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiPartNo_ButtonClick);
            this.rpiPartNo.Leave += new System.EventHandler(this.rpiPartNo_Leave);
            // 
            // tcQuantity
            // 
            resources.ApplyResources(this.tcQuantity, "tcQuantity");
            this.tcQuantity.FieldName = "QUANTITY";
            this.tcQuantity.Name = "tcQuantity";
            this.tcQuantity.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcFileExists
            // 
            resources.ApplyResources(this.tcFileExists, "tcFileExists");
            this.tcFileExists.ColumnEdit = this.rpiFileExists;
            this.tcFileExists.FieldName = "READ_STATUS";
            this.tcFileExists.Name = "tcFileExists";
            this.tcFileExists.OptionsColumn.AllowEdit = false;
            this.tcFileExists.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // rpiFileExists
            // 
            resources.ApplyResources(this.rpiFileExists, "rpiFileExists");
            this.rpiFileExists.Name = "rpiFileExists";
            this.rpiFileExists.ValueChecked = ((object)(1));
            this.rpiFileExists.ValueUnchecked = ((object)(0));
            this.rpiFileExists.CheckStateChanged += new System.EventHandler(this.rpiFileExists_CheckStateChanged);
            // 
            // tcIS_ROOT
            // 
            this.tcIS_ROOT.FieldName = "IS_ROOT";
            this.tcIS_ROOT.Name = "tcIS_ROOT";
            this.tcIS_ROOT.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcWRENCH_STATUS
            // 
            resources.ApplyResources(this.tcWRENCH_STATUS, "tcWRENCH_STATUS");
            this.tcWRENCH_STATUS.ColumnEdit = this.rpiWrenchStatus;
            this.tcWRENCH_STATUS.FieldName = "WRENCH_STATUS";
            this.tcWRENCH_STATUS.Name = "tcWRENCH_STATUS";
            this.tcWRENCH_STATUS.OptionsColumn.AllowEdit = false;
            this.tcWRENCH_STATUS.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // rpiWrenchStatus
            // 
            resources.ApplyResources(this.rpiWrenchStatus, "rpiWrenchStatus");
            this.rpiWrenchStatus.Name = "rpiWrenchStatus";
            this.rpiWrenchStatus.ValueChecked = ((object)(1));
            this.rpiWrenchStatus.ValueUnchecked = ((object)(0));
            this.rpiWrenchStatus.CheckStateChanged += new System.EventHandler(this.rpiWrenchStatus_CheckStateChanged);
            // 
            // tcIS_FIRST_LEVEL
            // 
            this.tcIS_FIRST_LEVEL.FieldName = "IS_FIRST_LEVEL";
            this.tcIS_FIRST_LEVEL.Name = "tcIS_FIRST_LEVEL";
            this.tcIS_FIRST_LEVEL.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcRequired
            // 
            resources.ApplyResources(this.tcRequired, "tcRequired");
            this.tcRequired.ColumnEdit = this.rpiRequired;
            this.tcRequired.FieldName = "REQUIRED";
            this.tcRequired.Name = "tcRequired";
            this.tcRequired.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // rpiRequired
            // 
            resources.ApplyResources(this.rpiRequired, "rpiRequired");
            this.rpiRequired.Name = "rpiRequired";
            this.rpiRequired.ValueChecked = ((object)(1));
            this.rpiRequired.ValueUnchecked = ((object)(0));
            this.rpiRequired.CheckStateChanged += new System.EventHandler(this.rpiRequired_CheckStateChanged);
            // 
            // tcHAS_CHILD
            // 
            resources.ApplyResources(this.tcHAS_CHILD, "tcHAS_CHILD");
            this.tcHAS_CHILD.ColumnEdit = this.rpiHasXrefs;
            this.tcHAS_CHILD.FieldName = "HAS_CHILD";
            this.tcHAS_CHILD.Name = "tcHAS_CHILD";
            this.tcHAS_CHILD.OptionsColumn.AllowEdit = false;
            this.tcHAS_CHILD.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // rpiHasXrefs
            // 
            resources.ApplyResources(this.rpiHasXrefs, "rpiHasXrefs");
            this.rpiHasXrefs.Name = "rpiHasXrefs";
            this.rpiHasXrefs.ValueChecked = ((object)(1));
            this.rpiHasXrefs.ValueUnchecked = ((object)(0));
            this.rpiHasXrefs.CheckStateChanged += new System.EventHandler(this.rpiHasXrefs_CheckStateChanged);
            // 
            // tcCOUT_BY
            // 
            resources.ApplyResources(this.tcCOUT_BY, "tcCOUT_BY");
            this.tcCOUT_BY.FieldName = "COUT_BY";
            this.tcCOUT_BY.Name = "tcCOUT_BY";
            this.tcCOUT_BY.OptionsColumn.AllowEdit = false;
            this.tcCOUT_BY.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcMESSAGE
            // 
            resources.ApplyResources(this.tcMESSAGE, "tcMESSAGE");
            this.tcMESSAGE.FieldName = "MESSAGE";
            this.tcMESSAGE.Name = "tcMESSAGE";
            this.tcMESSAGE.OptionsColumn.AllowEdit = false;
            this.tcMESSAGE.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcParentSLNO
            // 
            this.tcParentSLNO.FieldName = "PARENT_SL_NO";
            this.tcParentSLNO.Name = "tcParentSLNO";
            this.tcParentSLNO.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcWF_TEAM_ID
            // 
            resources.ApplyResources(this.tcWF_TEAM_ID, "tcWF_TEAM_ID");
            this.tcWF_TEAM_ID.FieldName = "WF_TEAM_ID";
            this.tcWF_TEAM_ID.Name = "tcWF_TEAM_ID";
            this.tcWF_TEAM_ID.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcDependent
            // 
            resources.ApplyResources(this.tcDependent, "tcDependent");
            this.tcDependent.ColumnEdit = this.rpiDependent;
            this.tcDependent.FieldName = "IS_DEPENDENT";
            this.tcDependent.Name = "tcDependent";
            this.tcDependent.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // rpiDependent
            // 
            resources.ApplyResources(this.rpiDependent, "rpiDependent");
            this.rpiDependent.Name = "rpiDependent";
            this.rpiDependent.ValueChecked = ((object)(1));
            this.rpiDependent.ValueUnchecked = ((object)(0));
            this.rpiDependent.CheckedChanged += new System.EventHandler(this.rpiDependent_CheckedChanged);
            this.rpiDependent.CheckStateChanged += new System.EventHandler(this.rpiDependent_CheckStateChanged);
            // 
            // tcCIRCULAR_REF
            // 
            resources.ApplyResources(this.tcCIRCULAR_REF, "tcCIRCULAR_REF");
            this.tcCIRCULAR_REF.ColumnEdit = this.repositoryItemCheckEdit1;
            this.tcCIRCULAR_REF.FieldName = "CIRCULAR_REF";
            this.tcCIRCULAR_REF.Name = "tcCIRCULAR_REF";
            this.tcCIRCULAR_REF.OptionsColumn.AllowEdit = false;
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.ValueChecked = ((object)(1));
            this.repositoryItemCheckEdit1.ValueUnchecked = ((object)(0));
            // 
            // tcDOC_GEN
            // 
            resources.ApplyResources(this.tcDOC_GEN, "tcDOC_GEN");
            this.tcDOC_GEN.ColumnEdit = this.rpiDocGen;
            this.tcDOC_GEN.FieldName = "GENO_NAME";
            this.tcDOC_GEN.Name = "tcDOC_GEN";
            this.tcDOC_GEN.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tcDOC_GEN.OptionsColumn.ReadOnly = true;
            // 
            // rpiDocGen
            // 
            resources.ApplyResources(this.rpiDocGen, "rpiDocGen");
            this.rpiDocGen.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiDocGen.Name = "rpiDocGen";
            this.rpiDocGen.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.rpiDocGen.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiDocGen_ButtonClick);
            // 
            // tcDOC_NO
            // 
            resources.ApplyResources(this.tcDOC_NO, "tcDOC_NO");
            this.tcDOC_NO.FieldName = "DOC_NO";
            this.tcDOC_NO.Name = "tcDOC_NO";
            this.tcDOC_NO.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcDOC_DESC
            // 
            resources.ApplyResources(this.tcDOC_DESC, "tcDOC_DESC");
            this.tcDOC_DESC.FieldName = "DOC_DESC";
            this.tcDOC_DESC.Name = "tcDOC_DESC";
            this.tcDOC_DESC.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcSHEET_NO
            // 
            resources.ApplyResources(this.tcSHEET_NO, "tcSHEET_NO");
            this.tcSHEET_NO.FieldName = "SHEET_NO";
            this.tcSHEET_NO.Name = "tcSHEET_NO";
            this.tcSHEET_NO.OptionsColumn.AllowEdit = false;
            this.tcSHEET_NO.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcNO_OF_SHEETS
            // 
            resources.ApplyResources(this.tcNO_OF_SHEETS, "tcNO_OF_SHEETS");
            this.tcNO_OF_SHEETS.FieldName = "NO_OF_SHEETS";
            this.tcNO_OF_SHEETS.Name = "tcNO_OF_SHEETS";
            this.tcNO_OF_SHEETS.OptionsColumn.AllowEdit = false;
            this.tcNO_OF_SHEETS.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcSHEET_SIZE
            // 
            resources.ApplyResources(this.tcSHEET_SIZE, "tcSHEET_SIZE");
            this.tcSHEET_SIZE.FieldName = "SHEET_SIZE";
            this.tcSHEET_SIZE.Name = "tcSHEET_SIZE";
            this.tcSHEET_SIZE.OptionsColumn.AllowEdit = false;
            this.tcSHEET_SIZE.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // tcREV_SER_ID
            // 
            resources.ApplyResources(this.tcREV_SER_ID, "tcREV_SER_ID");
            this.tcREV_SER_ID.FieldName = "REV_SERIES_ID";
            this.tcREV_SER_ID.Name = "tcREV_SER_ID";
            // 
            // tcREV_NO
            // 
            resources.ApplyResources(this.tcREV_NO, "tcREV_NO");
            this.tcREV_NO.FieldName = "REVISION_NO";
            this.tcREV_NO.Name = "tcREV_NO";
            // 
            // tcSHEET_SIZE_ID
            // 
            resources.ApplyResources(this.tcSHEET_SIZE_ID, "tcSHEET_SIZE_ID");
            this.tcSHEET_SIZE_ID.FieldName = "SHEET_SIZE_ID";
            this.tcSHEET_SIZE_ID.Name = "tcSHEET_SIZE_ID";
            // 
            // tcCheck_In
            // 
            resources.ApplyResources(this.tcCheck_In, "tcCheck_In");
            this.tcCheck_In.ColumnEdit = this.rpiCheckIn;
            this.tcCheck_In.FieldName = "CHECK_IN";
            this.tcCheck_In.Name = "tcCheck_In";
            this.tcCheck_In.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // rpiCheckIn
            // 
            resources.ApplyResources(this.rpiCheckIn, "rpiCheckIn");
            this.rpiCheckIn.Name = "rpiCheckIn";
            this.rpiCheckIn.ValueChecked = ((object)(1));
            this.rpiCheckIn.ValueUnchecked = ((object)(0));
            this.rpiCheckIn.CheckStateChanged += new System.EventHandler(this.rpiCheckIn_CheckStateChanged);
            // 
            // tcReplace
            // 
            resources.ApplyResources(this.tcReplace, "tcReplace");
            this.tcReplace.ColumnEdit = this.rpiReplace;
            this.tcReplace.FieldName = "REPLACE";
            this.tcReplace.Name = "tcReplace";
            this.tcReplace.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // rpiReplace
            // 
            resources.ApplyResources(this.rpiReplace, "rpiReplace");
            this.rpiReplace.Name = "rpiReplace";
            this.rpiReplace.ValueChecked = ((object)(1));
            this.rpiReplace.ValueUnchecked = ((object)(0));
            this.rpiReplace.CheckStateChanged += new System.EventHandler(this.rpiReplace_CheckStateChanged);
            // 
            // tcISCout
            // 
            resources.ApplyResources(this.tcISCout, "tcISCout");
            this.tcISCout.FieldName = "IS_COUT";
            this.tcISCout.Name = "tcISCout";
            // 
            // cmuXrefs
            // 
            this.cmuXrefs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddFromWrench,
            this.mnuAddFromDisk,
            this.toolStripMenuItem1,
            this.mnuRemoveXref,
            this.toolStripMenuItem2,
            this.tsmOpenWith,
            this.mnuSaveXref,
            this.mnuCheckInXref,
            this.mnuPurge,
            this.mnuAudit,
            this.toolStripSeparator1,
            this.mnuCopy,
            this.mnuPaste});
            this.cmuXrefs.Name = "cmuXrefs";
            resources.ApplyResources(this.cmuXrefs, "cmuXrefs");
            this.cmuXrefs.Opening += new System.ComponentModel.CancelEventHandler(this.cmuXrefs_Opening);
            // 
            // mnuAddFromWrench
            // 
            this.mnuAddFromWrench.Image = global::Document.Properties.Resources.add_exisitng16x16;
            this.mnuAddFromWrench.Name = "mnuAddFromWrench";
            resources.ApplyResources(this.mnuAddFromWrench, "mnuAddFromWrench");
            this.mnuAddFromWrench.Click += new System.EventHandler(this.mnuAddFromWrench_Click);
            // 
            // mnuAddFromDisk
            // 
            this.mnuAddFromDisk.Image = global::Document.Properties.Resources.add_existing16x16;
            this.mnuAddFromDisk.Name = "mnuAddFromDisk";
            resources.ApplyResources(this.mnuAddFromDisk, "mnuAddFromDisk");
            this.mnuAddFromDisk.Click += new System.EventHandler(this.mnuAddFromDisk_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // mnuRemoveXref
            // 
            this.mnuRemoveXref.Image = global::Document.Properties.Resources.delete_16x;
            this.mnuRemoveXref.Name = "mnuRemoveXref";
            resources.ApplyResources(this.mnuRemoveXref, "mnuRemoveXref");
            this.mnuRemoveXref.Click += new System.EventHandler(this.mnuRemoveXref_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // tsmOpenWith
            // 
            resources.ApplyResources(this.tsmOpenWith, "tsmOpenWith");
            this.tsmOpenWith.Name = "tsmOpenWith";
            this.tsmOpenWith.Click += new System.EventHandler(this.tsmOpenWith_Click);
            // 
            // mnuSaveXref
            // 
            this.mnuSaveXref.Image = global::Document.Properties.Resources.DISK04;
            this.mnuSaveXref.Name = "mnuSaveXref";
            resources.ApplyResources(this.mnuSaveXref, "mnuSaveXref");
            this.mnuSaveXref.Click += new System.EventHandler(this.mnuSaveXref_Click);
            // 
            // mnuCheckInXref
            // 
            this.mnuCheckInXref.Image = global::Document.Properties.Resources.cmnucheckIn2_Image;
            this.mnuCheckInXref.Name = "mnuCheckInXref";
            resources.ApplyResources(this.mnuCheckInXref, "mnuCheckInXref");
            this.mnuCheckInXref.Click += new System.EventHandler(this.mnuCheckInXref_Click);
            // 
            // mnuPurge
            // 
            this.mnuPurge.Image = global::Document.Properties.Resources.purge_16X16;
            this.mnuPurge.Name = "mnuPurge";
            resources.ApplyResources(this.mnuPurge, "mnuPurge");
            this.mnuPurge.Click += new System.EventHandler(this.mnuPurge_Click);
            // 
            // mnuAudit
            // 
            this.mnuAudit.Image = global::Document.Properties.Resources.audit16x16;
            this.mnuAudit.Name = "mnuAudit";
            resources.ApplyResources(this.mnuAudit, "mnuAudit");
            this.mnuAudit.Click += new System.EventHandler(this.mnuAudit_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // mnuCopy
            // 
            this.mnuCopy.Name = "mnuCopy";
            resources.ApplyResources(this.mnuCopy, "mnuCopy");
            this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
            // 
            // mnuPaste
            // 
            this.mnuPaste.Name = "mnuPaste";
            resources.ApplyResources(this.mnuPaste, "mnuPaste");
            this.mnuPaste.Click += new System.EventHandler(this.mnuPaste_Click);
            // 
            // repPartNo
            // 
            resources.ApplyResources(this.repPartNo, "repPartNo");
            this.repPartNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repPartNo.Buttons"))))});
            this.repPartNo.Items.AddRange(new object[] {
            resources.GetString("repPartNo.Items")});
            this.repPartNo.Name = "repPartNo";
            // 
            // repositoryItemButtonEdit2
            // 
            resources.ApplyResources(this.repositoryItemButtonEdit2, "repositoryItemButtonEdit2");
            this.repositoryItemButtonEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit2.Name = "repositoryItemButtonEdit2";
            // 
            // chkPurgeAll
            // 
            resources.ApplyResources(this.chkPurgeAll, "chkPurgeAll");
            this.chkPurgeAll.Name = "chkPurgeAll";
            this.toolTip1.SetToolTip(this.chkPurgeAll, resources.GetString("chkPurgeAll.ToolTip"));
            this.chkPurgeAll.UseVisualStyleBackColor = true;
            // 
            // chkAudit
            // 
            resources.ApplyResources(this.chkAudit, "chkAudit");
            this.chkAudit.Name = "chkAudit";
            this.toolTip1.SetToolTip(this.chkAudit, resources.GetString("chkAudit.ToolTip"));
            this.chkAudit.UseVisualStyleBackColor = true;
            // 
            // ofdSD
            // 
            this.ofdSD.RestoreDirectory = true;
            // 
            // chkCheckIn
            // 
            resources.ApplyResources(this.chkCheckIn, "chkCheckIn");
            this.chkCheckIn.Name = "chkCheckIn";
            this.chkCheckIn.UseVisualStyleBackColor = true;
            this.chkCheckIn.CheckedChanged += new System.EventHandler(this.chkCheckIn_CheckedChanged);
            // 
            // imgImages32
            // 
            this.imgImages32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgImages32.ImageStream")));
            this.imgImages32.TransparentColor = System.Drawing.Color.Transparent;
            this.imgImages32.Images.SetKeyName(0, "32Wrench.ico");
            this.imgImages32.Images.SetKeyName(1, "icon2.ico");
            this.imgImages32.Images.SetKeyName(2, "tasks-icon 32.png");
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
            this.imgImages32.Images.SetKeyName(14, "Transmittal-icon32x32.png");
            this.imgImages32.Images.SetKeyName(15, "mail.ico");
            this.imgImages32.Images.SetKeyName(16, "Reminders.ico");
            this.imgImages32.Images.SetKeyName(17, "Custome report-32x32.png");
            this.imgImages32.Images.SetKeyName(18, "Stickies-32x32_1.png");
            this.imgImages32.Images.SetKeyName(19, "Transmittal.ico");
            this.imgImages32.Images.SetKeyName(20, "mydocument.gif");
            this.imgImages32.Images.SetKeyName(21, "Part.ico");
            this.imgImages32.Images.SetKeyName(22, "PART_LINK");
            this.imgImages32.Images.SetKeyName(23, "CN.ico");
            this.imgImages32.Images.SetKeyName(24, "Search.ico");
            this.imgImages32.Images.SetKeyName(25, "CR.ico");
            this.imgImages32.Images.SetKeyName(26, "PART_LINK32.png");
            this.imgImages32.Images.SetKeyName(27, "FO-32.png");
            this.imgImages32.Images.SetKeyName(28, "Personal Folders-32.png");
            this.imgImages32.Images.SetKeyName(29, "Enquiry32x32.ico");
            this.imgImages32.Images.SetKeyName(30, "folder-yellow-icon32X32.png");
            this.imgImages32.Images.SetKeyName(31, "folder_files.ico");
            this.imgImages32.Images.SetKeyName(32, "CheckOut.png");
            // 
            // frmReferenceHandler
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkCheckIn);
            this.Controls.Add(this.chkAudit);
            this.Controls.Add(this.chkPurgeAll);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReferenceHandler";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmReferenceHandler_FormClosing);
            this.Load += new System.EventHandler(this.frmReferenceHandler_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navBarOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlXrefs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPartNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiFileExists)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiWrenchStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRequired)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiHasXrefs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDependent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDocGen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheckIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiReplace)).EndInit();
            this.cmuXrefs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.repPartNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
