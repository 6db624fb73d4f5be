using CustomizedControls;
namespace Document
{
    partial class frmAssignWF
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAssignWF));
            this.tcWF = new System.Windows.Forms.TabControl();
            this.tpPWF = new System.Windows.Forms.TabPage();
            this.label10 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.chkBypassOnStartWf = new System.Windows.Forms.CheckBox();
            this.lblshowDetails = new System.Windows.Forms.LinkLabel();
            this.lblHideDetails = new System.Windows.Forms.LinkLabel();
            this.gbGUccRes = new System.Windows.Forms.GroupBox();
            this.btnGURemovecc = new System.Windows.Forms.Button();
            this.xtlCCRes = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn39 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn40 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn41 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn42 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn43 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn44 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn45 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn46 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn47 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn12 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiUnCritera = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemSpinEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemCheckEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.txtPWFCcUsers = new CustomizedControls.WRichTextBox();
            this.btnGUccRes = new System.Windows.Forms.Button();
            this.pblCorrespondance = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.gbGURes = new System.Windows.Forms.GroupBox();
            this.btnGURemoveRes = new System.Windows.Forms.Button();
            this.pnlMessage = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.xtlResource = new DevExpress.XtraTreeList.TreeList();
            this.ResTeamId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ResStageId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ResLoginName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ResUserName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.resGroupCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.resGroupName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ResLastEditedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ResLastEditedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.RowNum = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.Sequence = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riseSequence = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.SendMailUser = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ricSendMailUser = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.LockSequence = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.chkLockSequence = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.txtPWFStageUsers = new CustomizedControls.WRichTextBox();
            this.btnGUStageUsers = new System.Windows.Forms.Button();
            this.lblWorkStages = new System.Windows.Forms.Label();
            this.cboWorkflowStages = new System.Windows.Forms.ComboBox();
            this.btnPreview = new System.Windows.Forms.Button();
            this.btnSelectWFT = new System.Windows.Forms.Button();
            this.lblWorkTeam = new System.Windows.Forms.Label();
            this.txtWFTeam = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tpMWF = new System.Windows.Forms.TabPage();
            this.cboUnGuidedWFStage = new System.Windows.Forms.ComboBox();
            this.lblNextStage = new System.Windows.Forms.Label();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.label6 = new System.Windows.Forms.Label();
            this.gbUNccRes = new System.Windows.Forms.GroupBox();
            this.btnUNccRemove = new System.Windows.Forms.Button();
            this.xtlUNccRes = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn7 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn8 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn11 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn13 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiCritera = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.txtMWFCcUsers = new CustomizedControls.WRichTextBox();
            this.btnUNccRes = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.chkDefaultMailUnguided = new System.Windows.Forms.CheckBox();
            this.cboApproveType = new System.Windows.Forms.ComboBox();
            this.gbUNRes = new System.Windows.Forms.GroupBox();
            this.btnRemove = new System.Windows.Forms.Button();
            this.xtlUsers = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSeq = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiSeq = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.tlcApproveType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.txtMWFStageUsers = new CustomizedControls.WRichTextBox();
            this.btnAddUser = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.txtMFMessage = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAssign = new System.Windows.Forms.Button();
            this.tcWF.SuspendLayout();
            this.tpPWF.SuspendLayout();
            this.gbGUccRes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlCCRes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiUnCritera)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).BeginInit();
            this.pblCorrespondance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.gbGURes.SuspendLayout();
            this.pnlMessage.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlResource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseSequence)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricSendMailUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLockSequence)).BeginInit();
            this.tpMWF.SuspendLayout();
            this.gbUNccRes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUNccRes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCritera)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.gbUNRes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSeq)).BeginInit();
            this.SuspendLayout();
            // 
            // tcWF
            // 
            this.tcWF.Controls.Add(this.tpPWF);
            this.tcWF.Controls.Add(this.tpMWF);
            resources.ApplyResources(this.tcWF, "tcWF");
            this.tcWF.Multiline = true;
            this.tcWF.Name = "tcWF";
            this.tcWF.SelectedIndex = 0;
            this.tcWF.SelectedIndexChanged += new System.EventHandler(this.tcWF_SelectedIndexChanged);
            // 
            // tpPWF
            // 
            this.tpPWF.Controls.Add(this.label10);
            this.tpPWF.Controls.Add(this.linkLabel1);
            this.tpPWF.Controls.Add(this.chkBypassOnStartWf);
            this.tpPWF.Controls.Add(this.lblshowDetails);
            this.tpPWF.Controls.Add(this.lblHideDetails);
            this.tpPWF.Controls.Add(this.gbGUccRes);
            this.tpPWF.Controls.Add(this.gbGURes);
            this.tpPWF.Controls.Add(this.lblWorkStages);
            this.tpPWF.Controls.Add(this.cboWorkflowStages);
            this.tpPWF.Controls.Add(this.btnPreview);
            this.tpPWF.Controls.Add(this.btnSelectWFT);
            this.tpPWF.Controls.Add(this.lblWorkTeam);
            this.tpPWF.Controls.Add(this.txtWFTeam);
            this.tpPWF.Controls.Add(this.label11);
            resources.ApplyResources(this.tpPWF, "tpPWF");
            this.tpPWF.Name = "tpPWF";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // chkBypassOnStartWf
            // 
            resources.ApplyResources(this.chkBypassOnStartWf, "chkBypassOnStartWf");
            this.chkBypassOnStartWf.Name = "chkBypassOnStartWf";
            this.chkBypassOnStartWf.UseVisualStyleBackColor = true;
            this.chkBypassOnStartWf.CheckStateChanged += new System.EventHandler(this.chkBypassOnStartWf_CheckStateChanged);
            // 
            // lblshowDetails
            // 
            resources.ApplyResources(this.lblshowDetails, "lblshowDetails");
            this.lblshowDetails.Name = "lblshowDetails";
            this.lblshowDetails.TabStop = true;
            this.lblshowDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblshowDetails_LinkClicked);
            // 
            // lblHideDetails
            // 
            resources.ApplyResources(this.lblHideDetails, "lblHideDetails");
            this.lblHideDetails.Name = "lblHideDetails";
            this.lblHideDetails.TabStop = true;
            this.lblHideDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblHideDetails_LinkClicked);
            // 
            // gbGUccRes
            // 
            this.gbGUccRes.Controls.Add(this.btnGURemovecc);
            this.gbGUccRes.Controls.Add(this.xtlCCRes);
            this.gbGUccRes.Controls.Add(this.txtPWFCcUsers);
            this.gbGUccRes.Controls.Add(this.btnGUccRes);
            this.gbGUccRes.Controls.Add(this.pblCorrespondance);
            this.gbGUccRes.Controls.Add(this.label14);
            this.gbGUccRes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbGUccRes.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.gbGUccRes, "gbGUccRes");
            this.gbGUccRes.Name = "gbGUccRes";
            this.gbGUccRes.TabStop = false;
            // 
            // btnGURemovecc
            // 
            resources.ApplyResources(this.btnGURemovecc, "btnGURemovecc");
            this.btnGURemovecc.Name = "btnGURemovecc";
            this.btnGURemovecc.UseVisualStyleBackColor = true;
            this.btnGURemovecc.Click += new System.EventHandler(this.btnGURemovecc_Click);
            // 
            // xtlCCRes
            // 
            this.xtlCCRes.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn39,
            this.treeListColumn40,
            this.treeListColumn41,
            this.treeListColumn42,
            this.treeListColumn43,
            this.treeListColumn44,
            this.treeListColumn45,
            this.treeListColumn46,
            this.treeListColumn47,
            this.treeListColumn12});
            this.xtlCCRes.KeyFieldName = "";
            resources.ApplyResources(this.xtlCCRes, "xtlCCRes");
            this.xtlCCRes.Name = "xtlCCRes";
            this.xtlCCRes.OptionsMenu.EnableColumnMenu = false;
            this.xtlCCRes.OptionsMenu.EnableFooterMenu = false;
            this.xtlCCRes.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlCCRes.OptionsView.ShowFocusedFrame = false;
            this.xtlCCRes.OptionsView.ShowRoot = false;
            this.xtlCCRes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEdit5,
            this.repositoryItemCheckEdit3,
            this.repositoryItemCheckEdit4,
            this.rpiUnCritera});
            // 
            // treeListColumn39
            // 
            resources.ApplyResources(this.treeListColumn39, "treeListColumn39");
            this.treeListColumn39.FieldName = "WF_TEAM_ID";
            this.treeListColumn39.Name = "treeListColumn39";
            this.treeListColumn39.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn39.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn40
            // 
            resources.ApplyResources(this.treeListColumn40, "treeListColumn40");
            this.treeListColumn40.FieldName = "STAGE_ID";
            this.treeListColumn40.Name = "treeListColumn40";
            this.treeListColumn40.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn40.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn41
            // 
            resources.ApplyResources(this.treeListColumn41, "treeListColumn41");
            this.treeListColumn41.FieldName = "LOGIN_NAME";
            this.treeListColumn41.Name = "treeListColumn41";
            this.treeListColumn41.OptionsColumn.AllowEdit = false;
            this.treeListColumn41.OptionsColumn.AllowMove = false;
            this.treeListColumn41.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn41.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn42
            // 
            resources.ApplyResources(this.treeListColumn42, "treeListColumn42");
            this.treeListColumn42.FieldName = "USER_NAME";
            this.treeListColumn42.Name = "treeListColumn42";
            this.treeListColumn42.OptionsColumn.AllowEdit = false;
            this.treeListColumn42.OptionsColumn.AllowMove = false;
            this.treeListColumn42.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn42.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn43
            // 
            resources.ApplyResources(this.treeListColumn43, "treeListColumn43");
            this.treeListColumn43.FieldName = "GROUP_CODE";
            this.treeListColumn43.Name = "treeListColumn43";
            this.treeListColumn43.OptionsColumn.AllowEdit = false;
            this.treeListColumn43.OptionsColumn.AllowMove = false;
            this.treeListColumn43.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn43.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn44
            // 
            resources.ApplyResources(this.treeListColumn44, "treeListColumn44");
            this.treeListColumn44.FieldName = "GROUP_DESC";
            this.treeListColumn44.Name = "treeListColumn44";
            this.treeListColumn44.OptionsColumn.AllowEdit = false;
            this.treeListColumn44.OptionsColumn.AllowMove = false;
            this.treeListColumn44.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn44.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn45
            // 
            resources.ApplyResources(this.treeListColumn45, "treeListColumn45");
            this.treeListColumn45.FieldName = "LAST_EDITED_BY";
            this.treeListColumn45.Name = "treeListColumn45";
            this.treeListColumn45.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn45.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn46
            // 
            resources.ApplyResources(this.treeListColumn46, "treeListColumn46");
            this.treeListColumn46.FieldName = "LAST_EDITED_ON";
            this.treeListColumn46.Name = "treeListColumn46";
            this.treeListColumn46.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn46.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn47
            // 
            resources.ApplyResources(this.treeListColumn47, "treeListColumn47");
            this.treeListColumn47.FieldName = "ROW_NUM";
            this.treeListColumn47.Name = "treeListColumn47";
            this.treeListColumn47.OptionsColumn.AllowMove = false;
            this.treeListColumn47.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn47.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn12
            // 
            resources.ApplyResources(this.treeListColumn12, "treeListColumn12");
            this.treeListColumn12.ColumnEdit = this.rpiUnCritera;
            this.treeListColumn12.FieldName = "CRITERIA";
            this.treeListColumn12.Name = "treeListColumn12";
            // 
            // rpiUnCritera
            // 
            resources.ApplyResources(this.rpiUnCritera, "rpiUnCritera");
            this.rpiUnCritera.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiUnCritera.Buttons"))))});
            this.rpiUnCritera.Items.AddRange(new object[] {
            resources.GetString("rpiUnCritera.Items"),
            resources.GetString("rpiUnCritera.Items1"),
            resources.GetString("rpiUnCritera.Items2")});
            this.rpiUnCritera.Name = "rpiUnCritera";
            // 
            // repositoryItemSpinEdit5
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit5, "repositoryItemSpinEdit5");
            this.repositoryItemSpinEdit5.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit5.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEdit5.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repositoryItemSpinEdit5.Name = "repositoryItemSpinEdit5";
            // 
            // repositoryItemCheckEdit3
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit3, "repositoryItemCheckEdit3");
            this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            this.repositoryItemCheckEdit3.ValueChecked = 1;
            this.repositoryItemCheckEdit3.ValueUnchecked = 0;
            // 
            // repositoryItemCheckEdit4
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit4, "repositoryItemCheckEdit4");
            this.repositoryItemCheckEdit4.Name = "repositoryItemCheckEdit4";
            this.repositoryItemCheckEdit4.ValueChecked = 1;
            this.repositoryItemCheckEdit4.ValueUnchecked = 0;
            // 
            // txtPWFCcUsers
            // 
            resources.ApplyResources(this.txtPWFCcUsers, "txtPWFCcUsers");
            this.txtPWFCcUsers.DisplayMember = "";
            this.txtPWFCcUsers.HookedKeys = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("txtPWFCcUsers.HookedKeys")));
            this.txtPWFCcUsers.KeySeparator = ";";
            this.txtPWFCcUsers.Name = "txtPWFCcUsers";
            this.txtPWFCcUsers.ParentControl = null;
            this.txtPWFCcUsers.SuggestionBoxLeft = 25;
            this.txtPWFCcUsers.SuggestionBoxWidth = 0;
            this.txtPWFCcUsers.ValueMember = "";
            this.txtPWFCcUsers.Click += new System.EventHandler(this.txtPWFCcUsers_Click);
            this.txtPWFCcUsers.TextChanged += new System.EventHandler(this.txtPWFCcUsers_TextChanged);
            this.txtPWFCcUsers.Enter += new System.EventHandler(this.txtPWFCcUsers_Enter);
            this.txtPWFCcUsers.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPWFCcUsers_KeyPress);
            this.txtPWFCcUsers.Validating += new System.ComponentModel.CancelEventHandler(this.txtPWFCcUsers_Validating);
            // 
            // btnGUccRes
            // 
            this.btnGUccRes.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.btnGUccRes, "btnGUccRes");
            this.btnGUccRes.Name = "btnGUccRes";
            this.btnGUccRes.Click += new System.EventHandler(this.btnGUccRes_Click);
            // 
            // pblCorrespondance
            // 
            this.pblCorrespondance.Controls.Add(this.pictureBox1);
            this.pblCorrespondance.Controls.Add(this.label1);
            resources.ApplyResources(this.pblCorrespondance, "pblCorrespondance");
            this.pblCorrespondance.Name = "pblCorrespondance";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label14
            // 
            this.label14.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // gbGURes
            // 
            this.gbGURes.Controls.Add(this.btnGURemoveRes);
            this.gbGURes.Controls.Add(this.pnlMessage);
            this.gbGURes.Controls.Add(this.xtlResource);
            this.gbGURes.Controls.Add(this.txtPWFStageUsers);
            this.gbGURes.Controls.Add(this.btnGUStageUsers);
            this.gbGURes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbGURes.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.gbGURes, "gbGURes");
            this.gbGURes.Name = "gbGURes";
            this.gbGURes.TabStop = false;
            // 
            // btnGURemoveRes
            // 
            resources.ApplyResources(this.btnGURemoveRes, "btnGURemoveRes");
            this.btnGURemoveRes.Name = "btnGURemoveRes";
            this.btnGURemoveRes.UseVisualStyleBackColor = true;
            this.btnGURemoveRes.Click += new System.EventHandler(this.btnGURemoveRes_Click);
            // 
            // pnlMessage
            // 
            this.pnlMessage.Controls.Add(this.panel2);
            this.pnlMessage.Controls.Add(this.label5);
            resources.ApplyResources(this.pnlMessage, "pnlMessage");
            this.pnlMessage.Name = "pnlMessage";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pictureBox3);
            this.panel2.Controls.Add(this.label4);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // xtlResource
            // 
            this.xtlResource.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.ResTeamId,
            this.ResStageId,
            this.ResLoginName,
            this.ResUserName,
            this.resGroupCode,
            this.resGroupName,
            this.ResLastEditedBy,
            this.ResLastEditedOn,
            this.RowNum,
            this.Sequence,
            this.SendMailUser,
            this.LockSequence});
            this.xtlResource.KeyFieldName = "";
            resources.ApplyResources(this.xtlResource, "xtlResource");
            this.xtlResource.Name = "xtlResource";
            this.xtlResource.OptionsMenu.EnableColumnMenu = false;
            this.xtlResource.OptionsMenu.EnableFooterMenu = false;
            this.xtlResource.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlResource.OptionsView.ShowFocusedFrame = false;
            this.xtlResource.OptionsView.ShowRoot = false;
            this.xtlResource.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riseSequence,
            this.ricSendMailUser,
            this.chkLockSequence});
            this.xtlResource.ShownEditor += new System.EventHandler(this.xtlResource_ShownEditor);
            this.xtlResource.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlResource_CellValueChanging);
            // 
            // ResTeamId
            // 
            resources.ApplyResources(this.ResTeamId, "ResTeamId");
            this.ResTeamId.FieldName = "WF_TEAM_ID";
            this.ResTeamId.Name = "ResTeamId";
            this.ResTeamId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.ResTeamId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ResStageId
            // 
            resources.ApplyResources(this.ResStageId, "ResStageId");
            this.ResStageId.FieldName = "STAGE_ID";
            this.ResStageId.Name = "ResStageId";
            this.ResStageId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.ResStageId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ResLoginName
            // 
            resources.ApplyResources(this.ResLoginName, "ResLoginName");
            this.ResLoginName.FieldName = "LOGIN_NAME";
            this.ResLoginName.Name = "ResLoginName";
            this.ResLoginName.OptionsColumn.AllowEdit = false;
            this.ResLoginName.OptionsColumn.AllowMove = false;
            this.ResLoginName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.ResLoginName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ResUserName
            // 
            resources.ApplyResources(this.ResUserName, "ResUserName");
            this.ResUserName.FieldName = "USER_NAME";
            this.ResUserName.Name = "ResUserName";
            this.ResUserName.OptionsColumn.AllowEdit = false;
            this.ResUserName.OptionsColumn.AllowMove = false;
            this.ResUserName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.ResUserName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // resGroupCode
            // 
            resources.ApplyResources(this.resGroupCode, "resGroupCode");
            this.resGroupCode.FieldName = "GROUP_CODE";
            this.resGroupCode.Name = "resGroupCode";
            this.resGroupCode.OptionsColumn.AllowEdit = false;
            this.resGroupCode.OptionsColumn.AllowMove = false;
            this.resGroupCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.resGroupCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // resGroupName
            // 
            resources.ApplyResources(this.resGroupName, "resGroupName");
            this.resGroupName.FieldName = "GROUP_DESC";
            this.resGroupName.Name = "resGroupName";
            this.resGroupName.OptionsColumn.AllowEdit = false;
            this.resGroupName.OptionsColumn.AllowMove = false;
            this.resGroupName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.resGroupName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ResLastEditedBy
            // 
            resources.ApplyResources(this.ResLastEditedBy, "ResLastEditedBy");
            this.ResLastEditedBy.FieldName = "LAST_EDITED_BY";
            this.ResLastEditedBy.Name = "ResLastEditedBy";
            this.ResLastEditedBy.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.ResLastEditedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ResLastEditedOn
            // 
            resources.ApplyResources(this.ResLastEditedOn, "ResLastEditedOn");
            this.ResLastEditedOn.FieldName = "LAST_EDITED_ON";
            this.ResLastEditedOn.Name = "ResLastEditedOn";
            this.ResLastEditedOn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.ResLastEditedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // RowNum
            // 
            resources.ApplyResources(this.RowNum, "RowNum");
            this.RowNum.FieldName = "ROW_NUM";
            this.RowNum.Name = "RowNum";
            this.RowNum.OptionsColumn.AllowMove = false;
            this.RowNum.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.RowNum.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // Sequence
            // 
            resources.ApplyResources(this.Sequence, "Sequence");
            this.Sequence.ColumnEdit = this.riseSequence;
            this.Sequence.FieldName = "SEQUENCE";
            this.Sequence.Name = "Sequence";
            this.Sequence.OptionsColumn.AllowMove = false;
            this.Sequence.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.Sequence.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // riseSequence
            // 
            resources.ApplyResources(this.riseSequence, "riseSequence");
            this.riseSequence.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riseSequence.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.riseSequence.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.riseSequence.Name = "riseSequence";
            // 
            // SendMailUser
            // 
            resources.ApplyResources(this.SendMailUser, "SendMailUser");
            this.SendMailUser.ColumnEdit = this.ricSendMailUser;
            this.SendMailUser.FieldName = "SEND_MAIL";
            this.SendMailUser.Name = "SendMailUser";
            this.SendMailUser.OptionsColumn.AllowMove = false;
            this.SendMailUser.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.SendMailUser.OptionsColumn.AllowSort = false;
            this.SendMailUser.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ricSendMailUser
            // 
            resources.ApplyResources(this.ricSendMailUser, "ricSendMailUser");
            this.ricSendMailUser.Name = "ricSendMailUser";
            this.ricSendMailUser.ValueChecked = 1;
            this.ricSendMailUser.ValueUnchecked = 0;
            // 
            // LockSequence
            // 
            resources.ApplyResources(this.LockSequence, "LockSequence");
            this.LockSequence.ColumnEdit = this.chkLockSequence;
            this.LockSequence.FieldName = "LOCK_SEQUENCE";
            this.LockSequence.Name = "LockSequence";
            this.LockSequence.OptionsColumn.AllowMove = false;
            this.LockSequence.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.LockSequence.OptionsColumn.AllowSort = false;
            this.LockSequence.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // chkLockSequence
            // 
            resources.ApplyResources(this.chkLockSequence, "chkLockSequence");
            this.chkLockSequence.Name = "chkLockSequence";
            this.chkLockSequence.ValueChecked = 1;
            this.chkLockSequence.ValueUnchecked = 0;
            // 
            // txtPWFStageUsers
            // 
            resources.ApplyResources(this.txtPWFStageUsers, "txtPWFStageUsers");
            this.txtPWFStageUsers.DisplayMember = "";
            this.txtPWFStageUsers.HookedKeys = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("txtPWFStageUsers.HookedKeys")));
            this.txtPWFStageUsers.KeySeparator = ";";
            this.txtPWFStageUsers.Name = "txtPWFStageUsers";
            this.txtPWFStageUsers.ParentControl = null;
            this.txtPWFStageUsers.SuggestionBoxLeft = 25;
            this.txtPWFStageUsers.SuggestionBoxWidth = 0;
            this.txtPWFStageUsers.ValueMember = "";
            this.txtPWFStageUsers.Click += new System.EventHandler(this.txtPWFStageUsers_Click);
            this.txtPWFStageUsers.TextChanged += new System.EventHandler(this.txtPWFStageUsers_TextChanged);
            this.txtPWFStageUsers.Enter += new System.EventHandler(this.txtPWFStageUsers_Enter);
            this.txtPWFStageUsers.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPWFStageUsers_KeyPress);
            this.txtPWFStageUsers.Validating += new System.ComponentModel.CancelEventHandler(this.txtPWFStageUsers_Validating);
            // 
            // btnGUStageUsers
            // 
            this.btnGUStageUsers.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.btnGUStageUsers, "btnGUStageUsers");
            this.btnGUStageUsers.Name = "btnGUStageUsers";
            this.btnGUStageUsers.Click += new System.EventHandler(this.btnStageUsers_Click);
            // 
            // lblWorkStages
            // 
            resources.ApplyResources(this.lblWorkStages, "lblWorkStages");
            this.lblWorkStages.Name = "lblWorkStages";
            // 
            // cboWorkflowStages
            // 
            this.cboWorkflowStages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWorkflowStages.FormattingEnabled = true;
            resources.ApplyResources(this.cboWorkflowStages, "cboWorkflowStages");
            this.cboWorkflowStages.Name = "cboWorkflowStages";
            this.cboWorkflowStages.SelectionChangeCommitted += new System.EventHandler(this.cboWorkflowStages_SelectionChangeCommitted);
            // 
            // btnPreview
            // 
            resources.ApplyResources(this.btnPreview, "btnPreview");
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // btnSelectWFT
            // 
            resources.ApplyResources(this.btnSelectWFT, "btnSelectWFT");
            this.btnSelectWFT.Name = "btnSelectWFT";
            this.btnSelectWFT.Click += new System.EventHandler(this.btnSelectWFT_Click);
            // 
            // lblWorkTeam
            // 
            resources.ApplyResources(this.lblWorkTeam, "lblWorkTeam");
            this.lblWorkTeam.Name = "lblWorkTeam";
            // 
            // txtWFTeam
            // 
            resources.ApplyResources(this.txtWFTeam, "txtWFTeam");
            this.txtWFTeam.Name = "txtWFTeam";
            this.txtWFTeam.ReadOnly = true;
            // 
            // label11
            // 
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // tpMWF
            // 
            this.tpMWF.Controls.Add(this.cboUnGuidedWFStage);
            this.tpMWF.Controls.Add(this.lblNextStage);
            this.tpMWF.Controls.Add(this.linkLabel2);
            this.tpMWF.Controls.Add(this.label6);
            this.tpMWF.Controls.Add(this.gbUNccRes);
            this.tpMWF.Controls.Add(this.groupBox1);
            this.tpMWF.Controls.Add(this.gbUNRes);
            resources.ApplyResources(this.tpMWF, "tpMWF");
            this.tpMWF.Name = "tpMWF";
            // 
            // cboUnGuidedWFStage
            // 
            this.cboUnGuidedWFStage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboUnGuidedWFStage, "cboUnGuidedWFStage");
            this.cboUnGuidedWFStage.FormattingEnabled = true;
            this.cboUnGuidedWFStage.Name = "cboUnGuidedWFStage";
            // 
            // lblNextStage
            // 
            resources.ApplyResources(this.lblNextStage, "lblNextStage");
            this.lblNextStage.Name = "lblNextStage";
            // 
            // linkLabel2
            // 
            resources.ApplyResources(this.linkLabel2, "linkLabel2");
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.TabStop = true;
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // gbUNccRes
            // 
            this.gbUNccRes.Controls.Add(this.btnUNccRemove);
            this.gbUNccRes.Controls.Add(this.xtlUNccRes);
            this.gbUNccRes.Controls.Add(this.txtMWFCcUsers);
            this.gbUNccRes.Controls.Add(this.btnUNccRes);
            this.gbUNccRes.Controls.Add(this.panel1);
            this.gbUNccRes.Controls.Add(this.label13);
            this.gbUNccRes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbUNccRes.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.gbUNccRes, "gbUNccRes");
            this.gbUNccRes.Name = "gbUNccRes";
            this.gbUNccRes.TabStop = false;
            // 
            // btnUNccRemove
            // 
            resources.ApplyResources(this.btnUNccRemove, "btnUNccRemove");
            this.btnUNccRemove.Name = "btnUNccRemove";
            this.btnUNccRemove.UseVisualStyleBackColor = true;
            this.btnUNccRemove.Click += new System.EventHandler(this.btnUNccRemove_Click);
            // 
            // xtlUNccRes
            // 
            this.xtlUNccRes.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn3,
            this.treeListColumn4,
            this.treeListColumn7,
            this.treeListColumn8,
            this.treeListColumn11,
            this.treeListColumn13});
            this.xtlUNccRes.KeyFieldName = "";
            resources.ApplyResources(this.xtlUNccRes, "xtlUNccRes");
            this.xtlUNccRes.Name = "xtlUNccRes";
            this.xtlUNccRes.OptionsMenu.EnableColumnMenu = false;
            this.xtlUNccRes.OptionsMenu.EnableFooterMenu = false;
            this.xtlUNccRes.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlUNccRes.OptionsView.ShowFocusedFrame = false;
            this.xtlUNccRes.OptionsView.ShowRoot = false;
            this.xtlUNccRes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEdit1,
            this.repositoryItemCheckEdit1,
            this.repositoryItemCheckEdit2,
            this.rpiCritera});
            // 
            // treeListColumn3
            // 
            resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
            this.treeListColumn3.FieldName = "LOGIN_NAME";
            this.treeListColumn3.Name = "treeListColumn3";
            this.treeListColumn3.OptionsColumn.AllowEdit = false;
            this.treeListColumn3.OptionsColumn.AllowMove = false;
            this.treeListColumn3.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn3.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn4
            // 
            resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
            this.treeListColumn4.FieldName = "USER_NAME";
            this.treeListColumn4.Name = "treeListColumn4";
            this.treeListColumn4.OptionsColumn.AllowEdit = false;
            this.treeListColumn4.OptionsColumn.AllowMove = false;
            this.treeListColumn4.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn4.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn7
            // 
            resources.ApplyResources(this.treeListColumn7, "treeListColumn7");
            this.treeListColumn7.FieldName = "GROUP_CODE";
            this.treeListColumn7.Name = "treeListColumn7";
            this.treeListColumn7.OptionsColumn.AllowEdit = false;
            this.treeListColumn7.OptionsColumn.AllowMove = false;
            this.treeListColumn7.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn7.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn8
            // 
            resources.ApplyResources(this.treeListColumn8, "treeListColumn8");
            this.treeListColumn8.FieldName = "GROUP_DESC";
            this.treeListColumn8.Name = "treeListColumn8";
            this.treeListColumn8.OptionsColumn.AllowEdit = false;
            this.treeListColumn8.OptionsColumn.AllowMove = false;
            this.treeListColumn8.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn8.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn11
            // 
            resources.ApplyResources(this.treeListColumn11, "treeListColumn11");
            this.treeListColumn11.FieldName = "ROW_NUM";
            this.treeListColumn11.Name = "treeListColumn11";
            this.treeListColumn11.OptionsColumn.AllowMove = false;
            this.treeListColumn11.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn11.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn13
            // 
            resources.ApplyResources(this.treeListColumn13, "treeListColumn13");
            this.treeListColumn13.ColumnEdit = this.rpiCritera;
            this.treeListColumn13.FieldName = "Closing Critera ";
            this.treeListColumn13.Name = "treeListColumn13";
            // 
            // rpiCritera
            // 
            resources.ApplyResources(this.rpiCritera, "rpiCritera");
            this.rpiCritera.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCritera.Buttons"))))});
            this.rpiCritera.Items.AddRange(new object[] {
            resources.GetString("rpiCritera.Items"),
            resources.GetString("rpiCritera.Items1"),
            resources.GetString("rpiCritera.Items2")});
            this.rpiCritera.Name = "rpiCritera";
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.ValueChecked = 1;
            this.repositoryItemCheckEdit1.ValueUnchecked = 0;
            // 
            // repositoryItemCheckEdit2
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            this.repositoryItemCheckEdit2.ValueChecked = 1;
            this.repositoryItemCheckEdit2.ValueUnchecked = 0;
            // 
            // txtMWFCcUsers
            // 
            resources.ApplyResources(this.txtMWFCcUsers, "txtMWFCcUsers");
            this.txtMWFCcUsers.DisplayMember = "";
            this.txtMWFCcUsers.HookedKeys = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("txtMWFCcUsers.HookedKeys")));
            this.txtMWFCcUsers.KeySeparator = ";";
            this.txtMWFCcUsers.Name = "txtMWFCcUsers";
            this.txtMWFCcUsers.ParentControl = null;
            this.txtMWFCcUsers.SuggestionBoxLeft = 25;
            this.txtMWFCcUsers.SuggestionBoxWidth = 0;
            this.txtMWFCcUsers.ValueMember = "";
            this.txtMWFCcUsers.Click += new System.EventHandler(this.txtMWFCcUsers_Click);
            this.txtMWFCcUsers.TextChanged += new System.EventHandler(this.txtMWFCcUsers_TextChanged);
            this.txtMWFCcUsers.Enter += new System.EventHandler(this.txtMWFCcUsers_Enter);
            this.txtMWFCcUsers.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMWFCcUsers_KeyPress);
            this.txtMWFCcUsers.Validating += new System.ComponentModel.CancelEventHandler(this.txtMWFCcUsers_Validating);
            // 
            // btnUNccRes
            // 
            this.btnUNccRes.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.btnUNccRes, "btnUNccRes");
            this.btnUNccRes.Name = "btnUNccRes";
            this.btnUNccRes.Click += new System.EventHandler(this.btnUNccRes_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Controls.Add(this.label12);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label13
            // 
            this.label13.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.chkDefaultMailUnguided);
            this.groupBox1.Controls.Add(this.cboApproveType);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // chkDefaultMailUnguided
            // 
            resources.ApplyResources(this.chkDefaultMailUnguided, "chkDefaultMailUnguided");
            this.chkDefaultMailUnguided.Name = "chkDefaultMailUnguided";
            this.chkDefaultMailUnguided.UseVisualStyleBackColor = true;
            // 
            // cboApproveType
            // 
            this.cboApproveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboApproveType.FormattingEnabled = true;
            this.cboApproveType.Items.AddRange(new object[] {
            resources.GetString("cboApproveType.Items"),
            resources.GetString("cboApproveType.Items1"),
            resources.GetString("cboApproveType.Items2")});
            resources.ApplyResources(this.cboApproveType, "cboApproveType");
            this.cboApproveType.Name = "cboApproveType";
            this.cboApproveType.SelectedIndexChanged += new System.EventHandler(this.cboApproveType_SelectedIndexChanged_1);
            // 
            // gbUNRes
            // 
            this.gbUNRes.Controls.Add(this.btnRemove);
            this.gbUNRes.Controls.Add(this.xtlUsers);
            this.gbUNRes.Controls.Add(this.txtMWFStageUsers);
            this.gbUNRes.Controls.Add(this.btnAddUser);
            resources.ApplyResources(this.gbUNRes, "gbUNRes");
            this.gbUNRes.Name = "gbUNRes";
            this.gbUNRes.TabStop = false;
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // xtlUsers
            // 
            this.xtlUsers.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn5,
            this.treeListColumn6,
            this.tlcSeq,
            this.tlcApproveType});
            resources.ApplyResources(this.xtlUsers, "xtlUsers");
            this.xtlUsers.Name = "xtlUsers";
            this.xtlUsers.OptionsMenu.EnableColumnMenu = false;
            this.xtlUsers.OptionsMenu.EnableFooterMenu = false;
            this.xtlUsers.OptionsView.ShowFocusedFrame = false;
            this.xtlUsers.OptionsView.ShowRoot = false;
            this.xtlUsers.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiSeq});
            // 
            // treeListColumn5
            // 
            resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
            this.treeListColumn5.FieldName = "LOGIN_NAME";
            this.treeListColumn5.Name = "treeListColumn5";
            this.treeListColumn5.OptionsColumn.AllowEdit = false;
            this.treeListColumn5.OptionsColumn.AllowFocus = false;
            this.treeListColumn5.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn5.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn6
            // 
            resources.ApplyResources(this.treeListColumn6, "treeListColumn6");
            this.treeListColumn6.FieldName = "USER_NAME";
            this.treeListColumn6.Name = "treeListColumn6";
            this.treeListColumn6.OptionsColumn.AllowEdit = false;
            this.treeListColumn6.OptionsColumn.AllowFocus = false;
            this.treeListColumn6.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn6.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSeq
            // 
            resources.ApplyResources(this.tlcSeq, "tlcSeq");
            this.tlcSeq.ColumnEdit = this.rpiSeq;
            this.tlcSeq.FieldName = "SEQUENCE";
            this.tlcSeq.Name = "tlcSeq";
            this.tlcSeq.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSeq.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpiSeq
            // 
            resources.ApplyResources(this.rpiSeq, "rpiSeq");
            this.rpiSeq.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiSeq.Mask.EditMask = resources.GetString("rpiSeq.Mask.EditMask");
            this.rpiSeq.MaxLength = 3;
            this.rpiSeq.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.rpiSeq.Name = "rpiSeq";
            // 
            // tlcApproveType
            // 
            resources.ApplyResources(this.tlcApproveType, "tlcApproveType");
            this.tlcApproveType.FieldName = "APPROVE_TYPE";
            this.tlcApproveType.Name = "tlcApproveType";
            this.tlcApproveType.OptionsColumn.AllowEdit = false;
            this.tlcApproveType.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcApproveType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // txtMWFStageUsers
            // 
            resources.ApplyResources(this.txtMWFStageUsers, "txtMWFStageUsers");
            this.txtMWFStageUsers.DisplayMember = "";
            this.txtMWFStageUsers.HookedKeys = ((System.Collections.Generic.List<System.Windows.Forms.Keys>)(resources.GetObject("txtMWFStageUsers.HookedKeys")));
            this.txtMWFStageUsers.KeySeparator = ";";
            this.txtMWFStageUsers.Name = "txtMWFStageUsers";
            this.txtMWFStageUsers.ParentControl = null;
            this.txtMWFStageUsers.SuggestionBoxLeft = 25;
            this.txtMWFStageUsers.SuggestionBoxWidth = 0;
            this.txtMWFStageUsers.ValueMember = "";
            this.txtMWFStageUsers.Click += new System.EventHandler(this.txtMWFStageUsers_Click);
            this.txtMWFStageUsers.TextChanged += new System.EventHandler(this.txtMWFStageUsers_TextChanged);
            this.txtMWFStageUsers.Enter += new System.EventHandler(this.txtMWFStageUsers_Enter);
            this.txtMWFStageUsers.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMWFStageUsers_KeyPress);
            this.txtMWFStageUsers.Validating += new System.ComponentModel.CancelEventHandler(this.txtMWFStageUsers_Validating);
            // 
            // btnAddUser
            // 
            resources.ApplyResources(this.btnAddUser, "btnAddUser");
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.Click += new System.EventHandler(this.btnAddUser_Click);
            // 
            // label7
            // 
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // txtMFMessage
            // 
            resources.ApplyResources(this.txtMFMessage, "txtMFMessage");
            this.txtMFMessage.Name = "txtMFMessage";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAssign
            // 
            resources.ApplyResources(this.btnAssign, "btnAssign");
            this.btnAssign.Name = "btnAssign";
            this.btnAssign.Click += new System.EventHandler(this.btnAssign_Click);
            // 
            // frmAssignWF
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnAssign);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tcWF);
            this.Controls.Add(this.txtMFMessage);
            this.Controls.Add(this.label7);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAssignWF";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAssignWF_FormClosing);
            this.Load += new System.EventHandler(this.frmAssignWF_Load);
            this.tcWF.ResumeLayout(false);
            this.tpPWF.ResumeLayout(false);
            this.tpPWF.PerformLayout();
            this.gbGUccRes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlCCRes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiUnCritera)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).EndInit();
            this.pblCorrespondance.ResumeLayout(false);
            this.pblCorrespondance.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.gbGURes.ResumeLayout(false);
            this.pnlMessage.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlResource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riseSequence)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricSendMailUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLockSequence)).EndInit();
            this.tpMWF.ResumeLayout(false);
            this.tpMWF.PerformLayout();
            this.gbUNccRes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlUNccRes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCritera)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbUNRes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSeq)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
