using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Document.Properties;
namespace Document
{
    public partial class frmDocProperties : Form
    {
        /// <summary>
        /// Builds the dialog's controls and layout from the form's resource file; wires event
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocProperties));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.guDocProperties = new System.Windows.Forms.GroupBox();
            this.cmbOriginType = new System.Windows.Forms.ComboBox();
            this.txtSystemDesc = new System.Windows.Forms.TextBox();
            this.lblSystemDesc = new System.Windows.Forms.Label();
            this.btnGenealogyBrowse = new System.Windows.Forms.Button();
            this.btnSystemClear = new System.Windows.Forms.Button();
            this.txtGenealogy = new System.Windows.Forms.TextBox();
            this.btnGenealogyClear = new System.Windows.Forms.Button();
            this.btnSystemSearch = new System.Windows.Forms.Button();
            this.txtSystemCode = new System.Windows.Forms.TextBox();
            this.lblGenealogy = new System.Windows.Forms.Label();
            this.lblSystemCode = new System.Windows.Forms.Label();
            this.lblAreaDesc = new System.Windows.Forms.Label();
            this.txtAreaDesc = new System.Windows.Forms.TextBox();
            this.txtAreaCode = new System.Windows.Forms.TextBox();
            this.lblAreaCode = new System.Windows.Forms.Label();
            this.btnAreaClear = new System.Windows.Forms.Button();
            this.btnAreaSearch = new System.Windows.Forms.Button();
            this.btnClearOriginName = new System.Windows.Forms.Button();
            this.btnWorkflowBrowse = new System.Windows.Forms.Button();
            this.btnSelectOriginName = new System.Windows.Forms.Button();
            this.btnWorkflowClear = new System.Windows.Forms.Button();
            this.lnkNumberingOptions = new System.Windows.Forms.LinkLabel();
            this.txtOriginName = new System.Windows.Forms.TextBox();
            this.txtWorkflow = new System.Windows.Forms.TextBox();
            this.lblOriginName = new System.Windows.Forms.Label();
            this.txtOriginType = new System.Windows.Forms.TextBox();
            this.lblOriginType = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.dtpExternalAgncyRecptDate = new System.Windows.Forms.DateTimePicker();
            this.lnkApprovalStatusDetails = new System.Windows.Forms.LinkLabel();
            this.lblWorkflow = new System.Windows.Forms.Label();
            this.lnkAdvancedDetails = new System.Windows.Forms.LinkLabel();
            this.txtSheetNo = new System.Windows.Forms.TextBox();
            this.lblEndOfLife = new System.Windows.Forms.Label();
            this.dtpEndOfLife = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.txtExtAgncyTrnsmNum = new System.Windows.Forms.TextBox();
            this.lblFileName = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.txtSheetNo1 = new System.Windows.Forms.TextBox();
            this.txtVendorDocNo = new System.Windows.Forms.TextBox();
            this.txtDocNo = new System.Windows.Forms.TextBox();
            this.txtClientDocNo = new System.Windows.Forms.TextBox();
            this.cboSS = new System.Windows.Forms.ComboBox();
            this.txtOrder = new System.Windows.Forms.TextBox();
            this.nudNoSheets = new System.Windows.Forms.NumericUpDown();
            this.cboRevisionSeriesMap = new System.Windows.Forms.ComboBox();
            this.txtDocDesc = new System.Windows.Forms.TextBox();
            this.lblVenderDocNo = new System.Windows.Forms.Label();
            this.lblRevNo = new System.Windows.Forms.Label();
            this.lblSheetSize = new System.Windows.Forms.Label();
            this.lblSheetNo = new System.Windows.Forms.Label();
            this.txtSheetNo2 = new System.Windows.Forms.NumericUpDown();
            this.lblNumberOfSheets = new System.Windows.Forms.Label();
            this.lblDocNo = new System.Windows.Forms.Label();
            this.lblDocDesc = new System.Windows.Forms.Label();
            this.lblproject = new System.Windows.Forms.Label();
            this.lblClientDocNo = new System.Windows.Forms.Label();
            this.btnDelProj = new System.Windows.Forms.Button();
            this.btnPickOrder = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.gcOutgoing = new System.Windows.Forms.GroupBox();
            this.pnlOutCorrespondence = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.cboOutRepReq = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txtOutRExFrom = new System.Windows.Forms.TextBox();
            this.btnOutReplyExfrClear = new System.Windows.Forms.Button();
            this.btnOutReReceivedByClear = new System.Windows.Forms.Button();
            this.dtpOutissueDate = new System.Windows.Forms.DateTimePicker();
            this.lblOutissueDate = new System.Windows.Forms.Label();
            this.lblOutLetDate = new System.Windows.Forms.Label();
            this.dtpOutlettDate = new System.Windows.Forms.DateTimePicker();
            this.btnOutReplyExfrom = new System.Windows.Forms.Button();
            this.lblReExfrom = new System.Windows.Forms.Label();
            this.btnOutReReceivedBy = new System.Windows.Forms.Button();
            this.txtOutRetoReceivedBy = new System.Windows.Forms.TextBox();
            this.lblOutReTobeReBy = new System.Windows.Forms.Label();
            this.chkOutReplyreq = new System.Windows.Forms.CheckBox();
            this.lblOutReBaDate = new System.Windows.Forms.Label();
            this.dtpOutReceBackDate = new System.Windows.Forms.DateTimePicker();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.gcIncomming = new System.Windows.Forms.GroupBox();
            this.plinCorrespondence = new System.Windows.Forms.Panel();
            this.lblReplyReq = new System.Windows.Forms.Label();
            this.cboInReplyreq = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnInToBeRepliedByClear = new System.Windows.Forms.Button();
            this.dtpInReceiptDate = new System.Windows.Forms.DateTimePicker();
            this.lblInreceiptDate = new System.Windows.Forms.Label();
            this.lblInletterDate = new System.Windows.Forms.Label();
            this.dtpInletterDate = new System.Windows.Forms.DateTimePicker();
            this.btnInToBeRepliedBy = new System.Windows.Forms.Button();
            this.txtInTobeRepliedBy = new System.Windows.Forms.TextBox();
            this.lbltobeRepliedBy = new System.Windows.Forms.Label();
            this.chkInReplyreq = new System.Windows.Forms.CheckBox();
            this.lblInExReDate = new System.Windows.Forms.Label();
            this.dtpInExReplyDate = new System.Windows.Forms.DateTimePicker();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.gcCorrespondenceDetails = new System.Windows.Forms.GroupBox();
            this.pnlCorr = new System.Windows.Forms.Panel();
            this.lblProrevid = new System.Windows.Forms.Label();
            this.lblReVid = new System.Windows.Forms.Label();
            this.txtAddasreply = new System.Windows.Forms.TextBox();
            this.btnAddAsreplyclear = new System.Windows.Forms.Button();
            this.btnAddasreply = new System.Windows.Forms.Button();
            this.lblCorresrefno = new System.Windows.Forms.Label();
            this.txtRepExpectedfrom = new System.Windows.Forms.TextBox();
            this.dtpActReReceDate = new System.Windows.Forms.DateTimePicker();
            this.btnRepExpectFrClear = new System.Windows.Forms.Button();
            this.btnReplayClear = new System.Windows.Forms.Button();
            this.dtpReceiptDate = new System.Windows.Forms.DateTimePicker();
            this.lblreceiptDt = new System.Windows.Forms.Label();
            this.lblLetterDt = new System.Windows.Forms.Label();
            this.dtpLetterDate = new System.Windows.Forms.DateTimePicker();
            this.btnReplExpeFrom = new System.Windows.Forms.Button();
            this.lblReExpFrom = new System.Windows.Forms.Label();
            this.btnrepliedBy = new System.Windows.Forms.Button();
            this.txtrepliedby = new System.Windows.Forms.TextBox();
            this.lblrepliedby = new System.Windows.Forms.Label();
            this.lblCorrType = new System.Windows.Forms.Label();
            this.chkReplyReq = new System.Windows.Forms.CheckBox();
            this.lblExpectedReply = new System.Windows.Forms.Label();
            this.dtpRcvBackDate = new System.Windows.Forms.DateTimePicker();
            this.rbtOutgoing = new System.Windows.Forms.RadioButton();
            this.rbtIncoming = new System.Windows.Forms.RadioButton();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.lblAreplayDate = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.guLcsDetails = new System.Windows.Forms.GroupBox();
            this.btnLcsClear = new System.Windows.Forms.Button();
            this.cboUserRevNo = new System.Windows.Forms.ComboBox();
            this.lblLCSStatus = new System.Windows.Forms.TextBox();
            this.lblUserRev = new System.Windows.Forms.Label();
            this.btnLcsDetails = new System.Windows.Forms.Button();
            this.lbllifestatus = new System.Windows.Forms.Label();
            this.btnOKClose = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.guDocProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNoSheets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSheetNo2)).BeginInit();
            this.panel3.SuspendLayout();
            this.gcOutgoing.SuspendLayout();
            this.pnlOutCorrespondence.SuspendLayout();
            this.gcIncomming.SuspendLayout();
            this.plinCorrespondence.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel8.SuspendLayout();
            this.gcCorrespondenceDetails.SuspendLayout();
            this.pnlCorr.SuspendLayout();
            this.panel7.SuspendLayout();
            this.guLcsDetails.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.guDocProperties);
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel3);
            this.splitContainer1.Panel2.Controls.Add(this.panel5);
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            // 
            // guDocProperties
            // 
            this.guDocProperties.Controls.Add(this.cmbOriginType);
            this.guDocProperties.Controls.Add(this.txtSystemDesc);
            this.guDocProperties.Controls.Add(this.lblSystemDesc);
            this.guDocProperties.Controls.Add(this.btnGenealogyBrowse);
            this.guDocProperties.Controls.Add(this.btnSystemClear);
            this.guDocProperties.Controls.Add(this.txtGenealogy);
            this.guDocProperties.Controls.Add(this.btnGenealogyClear);
            this.guDocProperties.Controls.Add(this.btnSystemSearch);
            this.guDocProperties.Controls.Add(this.txtSystemCode);
            this.guDocProperties.Controls.Add(this.lblGenealogy);
            this.guDocProperties.Controls.Add(this.lblSystemCode);
            this.guDocProperties.Controls.Add(this.lblAreaDesc);
            this.guDocProperties.Controls.Add(this.txtAreaDesc);
            this.guDocProperties.Controls.Add(this.txtAreaCode);
            this.guDocProperties.Controls.Add(this.lblAreaCode);
            this.guDocProperties.Controls.Add(this.btnAreaClear);
            this.guDocProperties.Controls.Add(this.btnAreaSearch);
            this.guDocProperties.Controls.Add(this.btnClearOriginName);
            this.guDocProperties.Controls.Add(this.btnWorkflowBrowse);
            this.guDocProperties.Controls.Add(this.btnSelectOriginName);
            this.guDocProperties.Controls.Add(this.btnWorkflowClear);
            this.guDocProperties.Controls.Add(this.lnkNumberingOptions);
            this.guDocProperties.Controls.Add(this.txtOriginName);
            this.guDocProperties.Controls.Add(this.txtWorkflow);
            this.guDocProperties.Controls.Add(this.lblOriginName);
            this.guDocProperties.Controls.Add(this.txtOriginType);
            this.guDocProperties.Controls.Add(this.lblOriginType);
            this.guDocProperties.Controls.Add(this.label5);
            this.guDocProperties.Controls.Add(this.dtpExternalAgncyRecptDate);
            this.guDocProperties.Controls.Add(this.lnkApprovalStatusDetails);
            this.guDocProperties.Controls.Add(this.lblWorkflow);
            this.guDocProperties.Controls.Add(this.lnkAdvancedDetails);
            this.guDocProperties.Controls.Add(this.txtSheetNo);
            this.guDocProperties.Controls.Add(this.lblEndOfLife);
            this.guDocProperties.Controls.Add(this.dtpEndOfLife);
            this.guDocProperties.Controls.Add(this.label4);
            this.guDocProperties.Controls.Add(this.txtExtAgncyTrnsmNum);
            this.guDocProperties.Controls.Add(this.lblFileName);
            this.guDocProperties.Controls.Add(this.txtFileName);
            this.guDocProperties.Controls.Add(this.txtSheetNo1);
            this.guDocProperties.Controls.Add(this.txtVendorDocNo);
            this.guDocProperties.Controls.Add(this.txtDocNo);
            this.guDocProperties.Controls.Add(this.txtClientDocNo);
            this.guDocProperties.Controls.Add(this.cboSS);
            this.guDocProperties.Controls.Add(this.txtOrder);
            this.guDocProperties.Controls.Add(this.nudNoSheets);
            this.guDocProperties.Controls.Add(this.cboRevisionSeriesMap);
            this.guDocProperties.Controls.Add(this.txtDocDesc);
            this.guDocProperties.Controls.Add(this.lblVenderDocNo);
            this.guDocProperties.Controls.Add(this.lblRevNo);
            this.guDocProperties.Controls.Add(this.lblSheetSize);
            this.guDocProperties.Controls.Add(this.lblSheetNo);
            this.guDocProperties.Controls.Add(this.txtSheetNo2);
            this.guDocProperties.Controls.Add(this.lblNumberOfSheets);
            this.guDocProperties.Controls.Add(this.lblDocNo);
            this.guDocProperties.Controls.Add(this.lblDocDesc);
            this.guDocProperties.Controls.Add(this.lblproject);
            this.guDocProperties.Controls.Add(this.lblClientDocNo);
            this.guDocProperties.Controls.Add(this.btnDelProj);
            this.guDocProperties.Controls.Add(this.btnPickOrder);
            resources.ApplyResources(this.guDocProperties, "guDocProperties");
            this.guDocProperties.ForeColor = System.Drawing.SystemColors.ControlText;
            this.guDocProperties.Name = "guDocProperties";
            this.guDocProperties.TabStop = false;
            this.guDocProperties.Enter += new System.EventHandler(this.guDocProperties_Enter);
            // 
            // cmbOriginType
            // 
            this.cmbOriginType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOriginType.FormattingEnabled = true;
            resources.ApplyResources(this.cmbOriginType, "cmbOriginType");
            this.cmbOriginType.Name = "cmbOriginType";
            this.cmbOriginType.SelectedIndexChanged += new System.EventHandler(this.cmbOriginType_SelectedIndexChanged);
            // 
            // txtSystemDesc
            // 
            resources.ApplyResources(this.txtSystemDesc, "txtSystemDesc");
            this.txtSystemDesc.Name = "txtSystemDesc";
            this.txtSystemDesc.ReadOnly = true;
            this.txtSystemDesc.TabStop = false;
            // 
            // lblSystemDesc
            // 
            resources.ApplyResources(this.lblSystemDesc, "lblSystemDesc");
            this.lblSystemDesc.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSystemDesc.Name = "lblSystemDesc";
            // 
            // btnGenealogyBrowse
            // 
            resources.ApplyResources(this.btnGenealogyBrowse, "btnGenealogyBrowse");
            this.btnGenealogyBrowse.Name = "btnGenealogyBrowse";
            this.btnGenealogyBrowse.Click += new System.EventHandler(this.btnGenealogyBrowse_Click);
            // 
            // btnSystemClear
            // 
            resources.ApplyResources(this.btnSystemClear, "btnSystemClear");
            this.btnSystemClear.Name = "btnSystemClear";
            this.btnSystemClear.Click += new System.EventHandler(this.btnSystemClear_Click);
            // 
            // txtGenealogy
            // 
            resources.ApplyResources(this.txtGenealogy, "txtGenealogy");
            this.txtGenealogy.Name = "txtGenealogy";
            this.txtGenealogy.ReadOnly = true;
            this.txtGenealogy.TabStop = false;
            // 
            // btnGenealogyClear
            // 
            resources.ApplyResources(this.btnGenealogyClear, "btnGenealogyClear");
            this.btnGenealogyClear.Name = "btnGenealogyClear";
            this.btnGenealogyClear.Click += new System.EventHandler(this.btnGenealogyClear_Click);
            // 
            // btnSystemSearch
            // 
            resources.ApplyResources(this.btnSystemSearch, "btnSystemSearch");
            this.btnSystemSearch.Name = "btnSystemSearch";
            this.btnSystemSearch.Click += new System.EventHandler(this.btnSystemSearch_Click);
            // 
            // txtSystemCode
            // 
            resources.ApplyResources(this.txtSystemCode, "txtSystemCode");
            this.txtSystemCode.Name = "txtSystemCode";
            this.txtSystemCode.ReadOnly = true;
            this.txtSystemCode.TabStop = false;
            // 
            // lblGenealogy
            // 
            resources.ApplyResources(this.lblGenealogy, "lblGenealogy");
            this.lblGenealogy.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblGenealogy.Name = "lblGenealogy";
            // 
            // lblSystemCode
            // 
            resources.ApplyResources(this.lblSystemCode, "lblSystemCode");
            this.lblSystemCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSystemCode.Name = "lblSystemCode";
            // 
            // lblAreaDesc
            // 
            resources.ApplyResources(this.lblAreaDesc, "lblAreaDesc");
            this.lblAreaDesc.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAreaDesc.Name = "lblAreaDesc";
            // 
            // txtAreaDesc
            // 
            resources.ApplyResources(this.txtAreaDesc, "txtAreaDesc");
            this.txtAreaDesc.Name = "txtAreaDesc";
            this.txtAreaDesc.ReadOnly = true;
            this.txtAreaDesc.TabStop = false;
            // 
            // txtAreaCode
            // 
            resources.ApplyResources(this.txtAreaCode, "txtAreaCode");
            this.txtAreaCode.Name = "txtAreaCode";
            this.txtAreaCode.ReadOnly = true;
            this.txtAreaCode.TabStop = false;
            // 
            // lblAreaCode
            // 
            resources.ApplyResources(this.lblAreaCode, "lblAreaCode");
            this.lblAreaCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAreaCode.Name = "lblAreaCode";
            // 
            // btnAreaClear
            // 
            resources.ApplyResources(this.btnAreaClear, "btnAreaClear");
            this.btnAreaClear.Name = "btnAreaClear";
            this.btnAreaClear.Click += new System.EventHandler(this.btnAreaClear_Click);
            // 
            // btnAreaSearch
            // 
            resources.ApplyResources(this.btnAreaSearch, "btnAreaSearch");
            this.btnAreaSearch.Name = "btnAreaSearch";
            this.btnAreaSearch.Click += new System.EventHandler(this.btnAreaSearch_Click);
            // 
            // btnClearOriginName
            // 
            resources.ApplyResources(this.btnClearOriginName, "btnClearOriginName");
            this.btnClearOriginName.Name = "btnClearOriginName";
            this.btnClearOriginName.Click += new System.EventHandler(this.btnClearOriginName_Click);
            // 
            // btnWorkflowBrowse
            // 
            resources.ApplyResources(this.btnWorkflowBrowse, "btnWorkflowBrowse");
            this.btnWorkflowBrowse.Name = "btnWorkflowBrowse";
            this.btnWorkflowBrowse.Click += new System.EventHandler(this.btnWorkflowBrowse_Click);
            // 
            // btnSelectOriginName
            // 
            resources.ApplyResources(this.btnSelectOriginName, "btnSelectOriginName");
            this.btnSelectOriginName.Name = "btnSelectOriginName";
            this.btnSelectOriginName.Click += new System.EventHandler(this.btnSelectOriginName_Click);
            // 
            // btnWorkflowClear
            // 
            resources.ApplyResources(this.btnWorkflowClear, "btnWorkflowClear");
            this.btnWorkflowClear.Name = "btnWorkflowClear";
            this.btnWorkflowClear.Click += new System.EventHandler(this.btnWorkflowClear_Click);
            // 
            // lnkNumberingOptions
            // 
            resources.ApplyResources(this.lnkNumberingOptions, "lnkNumberingOptions");
            this.lnkNumberingOptions.Name = "lnkNumberingOptions";
            this.lnkNumberingOptions.TabStop = true;
            this.lnkNumberingOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkNumberingOptions_LinkClicked);
            // 
            // txtOriginName
            // 
            resources.ApplyResources(this.txtOriginName, "txtOriginName");
            this.txtOriginName.Name = "txtOriginName";
            this.txtOriginName.ReadOnly = true;
            // 
            // txtWorkflow
            // 
            resources.ApplyResources(this.txtWorkflow, "txtWorkflow");
            this.txtWorkflow.Name = "txtWorkflow";
            this.txtWorkflow.ReadOnly = true;
            this.txtWorkflow.TabStop = false;
            // 
            // lblOriginName
            // 
            resources.ApplyResources(this.lblOriginName, "lblOriginName");
            this.lblOriginName.Name = "lblOriginName";
            // 
            // txtOriginType
            // 
            resources.ApplyResources(this.txtOriginType, "txtOriginType");
            this.txtOriginType.Name = "txtOriginType";
            this.txtOriginType.ReadOnly = true;
            // 
            // lblOriginType
            // 
            resources.ApplyResources(this.lblOriginType, "lblOriginType");
            this.lblOriginType.Name = "lblOriginType";
            this.lblOriginType.Click += new System.EventHandler(this.lblOriginType_Click);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.label5.Click += new System.EventHandler(this.label5_Click);
            // 
            // dtpExternalAgncyRecptDate
            // 
            resources.ApplyResources(this.dtpExternalAgncyRecptDate, "dtpExternalAgncyRecptDate");
            this.dtpExternalAgncyRecptDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpExternalAgncyRecptDate.Name = "dtpExternalAgncyRecptDate";
            this.dtpExternalAgncyRecptDate.ShowCheckBox = true;
            this.dtpExternalAgncyRecptDate.ValueChanged += new System.EventHandler(this.dtpExternalAgncyRecptDate_ValueChanged);
            // 
            // lnkApprovalStatusDetails
            // 
            resources.ApplyResources(this.lnkApprovalStatusDetails, "lnkApprovalStatusDetails");
            this.lnkApprovalStatusDetails.Name = "lnkApprovalStatusDetails";
            this.lnkApprovalStatusDetails.TabStop = true;
            this.lnkApprovalStatusDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkApprovalStatusDetails_LinkClicked);
            // 
            // lblWorkflow
            // 
            resources.ApplyResources(this.lblWorkflow, "lblWorkflow");
            this.lblWorkflow.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblWorkflow.Name = "lblWorkflow";
            // 
            // lnkAdvancedDetails
            // 
            resources.ApplyResources(this.lnkAdvancedDetails, "lnkAdvancedDetails");
            this.lnkAdvancedDetails.Name = "lnkAdvancedDetails";
            this.lnkAdvancedDetails.TabStop = true;
            this.lnkAdvancedDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkAdvancedDetails_LinkClicked);
            // 
            // txtSheetNo
            // 
            resources.ApplyResources(this.txtSheetNo, "txtSheetNo");
            this.txtSheetNo.Name = "txtSheetNo";
            // 
            // lblEndOfLife
            // 
            resources.ApplyResources(this.lblEndOfLife, "lblEndOfLife");
            this.lblEndOfLife.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblEndOfLife.Name = "lblEndOfLife";
            // 
            // dtpEndOfLife
            // 
            this.dtpEndOfLife.Checked = false;
            resources.ApplyResources(this.dtpEndOfLife, "dtpEndOfLife");
            this.dtpEndOfLife.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEndOfLife.Name = "dtpEndOfLife";
            this.dtpEndOfLife.ShowCheckBox = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtExtAgncyTrnsmNum
            // 
            resources.ApplyResources(this.txtExtAgncyTrnsmNum, "txtExtAgncyTrnsmNum");
            this.txtExtAgncyTrnsmNum.Name = "txtExtAgncyTrnsmNum";
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.lblFileName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFileName.Name = "lblFileName";
            // 
            // txtFileName
            // 
            resources.ApplyResources(this.txtFileName, "txtFileName");
            this.txtFileName.Name = "txtFileName";
            // 
            // txtSheetNo1
            // 
            resources.ApplyResources(this.txtSheetNo1, "txtSheetNo1");
            this.txtSheetNo1.Name = "txtSheetNo1";
            // 
            // txtVendorDocNo
            // 
            resources.ApplyResources(this.txtVendorDocNo, "txtVendorDocNo");
            this.txtVendorDocNo.Name = "txtVendorDocNo";
            // 
            // txtDocNo
            // 
            resources.ApplyResources(this.txtDocNo, "txtDocNo");
            this.txtDocNo.Name = "txtDocNo";
            // 
            // txtClientDocNo
            // 
            resources.ApplyResources(this.txtClientDocNo, "txtClientDocNo");
            this.txtClientDocNo.Name = "txtClientDocNo";
            // 
            // cboSS
            // 
            this.cboSS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboSS, "cboSS");
            this.cboSS.FormattingEnabled = true;
            this.cboSS.Name = "cboSS";
            // 
            // txtOrder
            // 
            resources.ApplyResources(this.txtOrder, "txtOrder");
            this.txtOrder.Name = "txtOrder";
            this.txtOrder.ReadOnly = true;
            this.txtOrder.TabStop = false;
            // 
            // nudNoSheets
            // 
            resources.ApplyResources(this.nudNoSheets, "nudNoSheets");
            this.nudNoSheets.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.nudNoSheets.Name = "nudNoSheets";
            // 
            // cboRevisionSeriesMap
            // 
            this.cboRevisionSeriesMap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboRevisionSeriesMap, "cboRevisionSeriesMap");
            this.cboRevisionSeriesMap.FormattingEnabled = true;
            this.cboRevisionSeriesMap.Name = "cboRevisionSeriesMap";
            this.cboRevisionSeriesMap.SelectedIndexChanged += new System.EventHandler(this.cboRevisionSeriesMap_SelectedIndexChanged);
            // 
            // txtDocDesc
            // 
            resources.ApplyResources(this.txtDocDesc, "txtDocDesc");
            this.txtDocDesc.Name = "txtDocDesc";
            // 
            // lblVenderDocNo
            // 
            resources.ApplyResources(this.lblVenderDocNo, "lblVenderDocNo");
            this.lblVenderDocNo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblVenderDocNo.Name = "lblVenderDocNo";
            // 
            // lblRevNo
            // 
            resources.ApplyResources(this.lblRevNo, "lblRevNo");
            this.lblRevNo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblRevNo.Name = "lblRevNo";
            // 
            // lblSheetSize
            // 
            resources.ApplyResources(this.lblSheetSize, "lblSheetSize");
            this.lblSheetSize.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSheetSize.Name = "lblSheetSize";
            // 
            // lblSheetNo
            // 
            resources.ApplyResources(this.lblSheetNo, "lblSheetNo");
            this.lblSheetNo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSheetNo.Name = "lblSheetNo";
            // 
            // txtSheetNo2
            // 
            resources.ApplyResources(this.txtSheetNo2, "txtSheetNo2");
            this.txtSheetNo2.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.txtSheetNo2.Name = "txtSheetNo2";
            // 
            // lblNumberOfSheets
            // 
            resources.ApplyResources(this.lblNumberOfSheets, "lblNumberOfSheets");
            this.lblNumberOfSheets.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNumberOfSheets.Name = "lblNumberOfSheets";
            // 
            // lblDocNo
            // 
            resources.ApplyResources(this.lblDocNo, "lblDocNo");
            this.lblDocNo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDocNo.Name = "lblDocNo";
            // 
            // lblDocDesc
            // 
            resources.ApplyResources(this.lblDocDesc, "lblDocDesc");
            this.lblDocDesc.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDocDesc.Name = "lblDocDesc";
            // 
            // lblproject
            // 
            resources.ApplyResources(this.lblproject, "lblproject");
            this.lblproject.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblproject.Name = "lblproject";
            // 
            // lblClientDocNo
            // 
            resources.ApplyResources(this.lblClientDocNo, "lblClientDocNo");
            this.lblClientDocNo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblClientDocNo.Name = "lblClientDocNo";
            // 
            // btnDelProj
            // 
            resources.ApplyResources(this.btnDelProj, "btnDelProj");
            this.btnDelProj.Name = "btnDelProj";
            this.btnDelProj.Click += new System.EventHandler(this.btnDelProj_Click);
            // 
            // btnPickOrder
            // 
            resources.ApplyResources(this.btnPickOrder, "btnPickOrder");
            this.btnPickOrder.Name = "btnPickOrder";
            this.btnPickOrder.Click += new System.EventHandler(this.btnPickOrder_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gcOutgoing);
            this.panel3.Controls.Add(this.gcIncomming);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // gcOutgoing
            // 
            this.gcOutgoing.Controls.Add(this.pnlOutCorrespondence);
            resources.ApplyResources(this.gcOutgoing, "gcOutgoing");
            this.gcOutgoing.Name = "gcOutgoing";
            this.gcOutgoing.TabStop = false;
            // 
            // pnlOutCorrespondence
            // 
            this.pnlOutCorrespondence.Controls.Add(this.label6);
            this.pnlOutCorrespondence.Controls.Add(this.cboOutRepReq);
            this.pnlOutCorrespondence.Controls.Add(this.label3);
            this.pnlOutCorrespondence.Controls.Add(this.label8);
            this.pnlOutCorrespondence.Controls.Add(this.txtOutRExFrom);
            this.pnlOutCorrespondence.Controls.Add(this.btnOutReplyExfrClear);
            this.pnlOutCorrespondence.Controls.Add(this.btnOutReReceivedByClear);
            this.pnlOutCorrespondence.Controls.Add(this.dtpOutissueDate);
            this.pnlOutCorrespondence.Controls.Add(this.lblOutissueDate);
            this.pnlOutCorrespondence.Controls.Add(this.lblOutLetDate);
            this.pnlOutCorrespondence.Controls.Add(this.dtpOutlettDate);
            this.pnlOutCorrespondence.Controls.Add(this.btnOutReplyExfrom);
            this.pnlOutCorrespondence.Controls.Add(this.lblReExfrom);
            this.pnlOutCorrespondence.Controls.Add(this.btnOutReReceivedBy);
            this.pnlOutCorrespondence.Controls.Add(this.txtOutRetoReceivedBy);
            this.pnlOutCorrespondence.Controls.Add(this.lblOutReTobeReBy);
            this.pnlOutCorrespondence.Controls.Add(this.chkOutReplyreq);
            this.pnlOutCorrespondence.Controls.Add(this.lblOutReBaDate);
            this.pnlOutCorrespondence.Controls.Add(this.dtpOutReceBackDate);
            this.pnlOutCorrespondence.Controls.Add(this.checkBox5);
            resources.ApplyResources(this.pnlOutCorrespondence, "pnlOutCorrespondence");
            this.pnlOutCorrespondence.Name = "pnlOutCorrespondence";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cboOutRepReq
            // 
            this.cboOutRepReq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboOutRepReq, "cboOutRepReq");
            this.cboOutRepReq.FormattingEnabled = true;
            this.cboOutRepReq.Items.AddRange(new object[] {
            resources.GetString("cboOutRepReq.Items"),
            resources.GetString("cboOutRepReq.Items1")});
            this.cboOutRepReq.Name = "cboOutRepReq";
            this.cboOutRepReq.SelectedIndexChanged += new System.EventHandler(this.cboOutRepReq_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // txtOutRExFrom
            // 
            resources.ApplyResources(this.txtOutRExFrom, "txtOutRExFrom");
            this.txtOutRExFrom.Name = "txtOutRExFrom";
            // 
            // btnOutReplyExfrClear
            // 
            resources.ApplyResources(this.btnOutReplyExfrClear, "btnOutReplyExfrClear");
            this.btnOutReplyExfrClear.Name = "btnOutReplyExfrClear";
            this.btnOutReplyExfrClear.Click += new System.EventHandler(this.btnOutReplyExfrClear_Click);
            // 
            // btnOutReReceivedByClear
            // 
            resources.ApplyResources(this.btnOutReReceivedByClear, "btnOutReReceivedByClear");
            this.btnOutReReceivedByClear.Name = "btnOutReReceivedByClear";
            this.btnOutReReceivedByClear.Click += new System.EventHandler(this.btnOutReReceivedByClear_Click);
            // 
            // dtpOutissueDate
            // 
            this.dtpOutissueDate.Checked = false;
            resources.ApplyResources(this.dtpOutissueDate, "dtpOutissueDate");
            this.dtpOutissueDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpOutissueDate.Name = "dtpOutissueDate";
            this.dtpOutissueDate.ShowCheckBox = true;
            this.dtpOutissueDate.ValueChanged += new System.EventHandler(this.dateTimePicker6_ValueChanged);
            // 
            // lblOutissueDate
            // 
            resources.ApplyResources(this.lblOutissueDate, "lblOutissueDate");
            this.lblOutissueDate.Name = "lblOutissueDate";
            // 
            // lblOutLetDate
            // 
            resources.ApplyResources(this.lblOutLetDate, "lblOutLetDate");
            this.lblOutLetDate.Name = "lblOutLetDate";
            // 
            // dtpOutlettDate
            // 
            this.dtpOutlettDate.Checked = false;
            resources.ApplyResources(this.dtpOutlettDate, "dtpOutlettDate");
            this.dtpOutlettDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpOutlettDate.Name = "dtpOutlettDate";
            this.dtpOutlettDate.ShowCheckBox = true;
            // 
            // btnOutReplyExfrom
            // 
            resources.ApplyResources(this.btnOutReplyExfrom, "btnOutReplyExfrom");
            this.btnOutReplyExfrom.Name = "btnOutReplyExfrom";
            this.btnOutReplyExfrom.Click += new System.EventHandler(this.btnOutReplyExfrom_Click);
            // 
            // lblReExfrom
            // 
            resources.ApplyResources(this.lblReExfrom, "lblReExfrom");
            this.lblReExfrom.Name = "lblReExfrom";
            // 
            // btnOutReReceivedBy
            // 
            resources.ApplyResources(this.btnOutReReceivedBy, "btnOutReReceivedBy");
            this.btnOutReReceivedBy.Name = "btnOutReReceivedBy";
            this.btnOutReReceivedBy.Click += new System.EventHandler(this.btnOutReReceivedBy_Click);
            // 
            // txtOutRetoReceivedBy
            // 
            resources.ApplyResources(this.txtOutRetoReceivedBy, "txtOutRetoReceivedBy");
            this.txtOutRetoReceivedBy.Name = "txtOutRetoReceivedBy";
            this.txtOutRetoReceivedBy.ReadOnly = true;
            // 
            // lblOutReTobeReBy
            // 
            resources.ApplyResources(this.lblOutReTobeReBy, "lblOutReTobeReBy");
            this.lblOutReTobeReBy.Name = "lblOutReTobeReBy";
            // 
            // chkOutReplyreq
            // 
            resources.ApplyResources(this.chkOutReplyreq, "chkOutReplyreq");
            this.chkOutReplyreq.Name = "chkOutReplyreq";
            this.chkOutReplyreq.UseVisualStyleBackColor = true;
            this.chkOutReplyreq.CheckedChanged += new System.EventHandler(this.chkOutReplyreq_CheckedChanged);
            // 
            // lblOutReBaDate
            // 
            resources.ApplyResources(this.lblOutReBaDate, "lblOutReBaDate");
            this.lblOutReBaDate.Name = "lblOutReBaDate";
            // 
            // dtpOutReceBackDate
            // 
            resources.ApplyResources(this.dtpOutReceBackDate, "dtpOutReceBackDate");
            this.dtpOutReceBackDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpOutReceBackDate.Name = "dtpOutReceBackDate";
            this.dtpOutReceBackDate.ShowCheckBox = true;
            // 
            // checkBox5
            // 
            resources.ApplyResources(this.checkBox5, "checkBox5");
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.UseVisualStyleBackColor = true;
            // 
            // gcIncomming
            // 
            this.gcIncomming.Controls.Add(this.plinCorrespondence);
            resources.ApplyResources(this.gcIncomming, "gcIncomming");
            this.gcIncomming.Name = "gcIncomming";
            this.gcIncomming.TabStop = false;
            // 
            // plinCorrespondence
            // 
            this.plinCorrespondence.Controls.Add(this.lblReplyReq);
            this.plinCorrespondence.Controls.Add(this.cboInReplyreq);
            this.plinCorrespondence.Controls.Add(this.label1);
            this.plinCorrespondence.Controls.Add(this.label2);
            this.plinCorrespondence.Controls.Add(this.btnInToBeRepliedByClear);
            this.plinCorrespondence.Controls.Add(this.dtpInReceiptDate);
            this.plinCorrespondence.Controls.Add(this.lblInreceiptDate);
            this.plinCorrespondence.Controls.Add(this.lblInletterDate);
            this.plinCorrespondence.Controls.Add(this.dtpInletterDate);
            this.plinCorrespondence.Controls.Add(this.btnInToBeRepliedBy);
            this.plinCorrespondence.Controls.Add(this.txtInTobeRepliedBy);
            this.plinCorrespondence.Controls.Add(this.lbltobeRepliedBy);
            this.plinCorrespondence.Controls.Add(this.chkInReplyreq);
            this.plinCorrespondence.Controls.Add(this.lblInExReDate);
            this.plinCorrespondence.Controls.Add(this.dtpInExReplyDate);
            this.plinCorrespondence.Controls.Add(this.checkBox3);
            resources.ApplyResources(this.plinCorrespondence, "plinCorrespondence");
            this.plinCorrespondence.Name = "plinCorrespondence";
            // 
            // lblReplyReq
            // 
            resources.ApplyResources(this.lblReplyReq, "lblReplyReq");
            this.lblReplyReq.Name = "lblReplyReq";
            // 
            // cboInReplyreq
            // 
            this.cboInReplyreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboInReplyreq, "cboInReplyreq");
            this.cboInReplyreq.FormattingEnabled = true;
            this.cboInReplyreq.Items.AddRange(new object[] {
            resources.GetString("cboInReplyreq.Items"),
            resources.GetString("cboInReplyreq.Items1")});
            this.cboInReplyreq.Name = "cboInReplyreq";
            this.cboInReplyreq.SelectedIndexChanged += new System.EventHandler(this.cboInReplyreq_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnInToBeRepliedByClear
            // 
            resources.ApplyResources(this.btnInToBeRepliedByClear, "btnInToBeRepliedByClear");
            this.btnInToBeRepliedByClear.Name = "btnInToBeRepliedByClear";
            this.btnInToBeRepliedByClear.Click += new System.EventHandler(this.btnInToBeRepliedByClear_Click);
            // 
            // dtpInReceiptDate
            // 
            this.dtpInReceiptDate.Checked = false;
            resources.ApplyResources(this.dtpInReceiptDate, "dtpInReceiptDate");
            this.dtpInReceiptDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpInReceiptDate.Name = "dtpInReceiptDate";
            this.dtpInReceiptDate.ShowCheckBox = true;
            // 
            // lblInreceiptDate
            // 
            resources.ApplyResources(this.lblInreceiptDate, "lblInreceiptDate");
            this.lblInreceiptDate.Name = "lblInreceiptDate";
            // 
            // lblInletterDate
            // 
            resources.ApplyResources(this.lblInletterDate, "lblInletterDate");
            this.lblInletterDate.Name = "lblInletterDate";
            // 
            // dtpInletterDate
            // 
            this.dtpInletterDate.Checked = false;
            resources.ApplyResources(this.dtpInletterDate, "dtpInletterDate");
            this.dtpInletterDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpInletterDate.Name = "dtpInletterDate";
            this.dtpInletterDate.ShowCheckBox = true;
            // 
            // btnInToBeRepliedBy
            // 
            resources.ApplyResources(this.btnInToBeRepliedBy, "btnInToBeRepliedBy");
            this.btnInToBeRepliedBy.Name = "btnInToBeRepliedBy";
            this.btnInToBeRepliedBy.Click += new System.EventHandler(this.btnInToBeRepliedBy_Click);
            // 
            // txtInTobeRepliedBy
            // 
            resources.ApplyResources(this.txtInTobeRepliedBy, "txtInTobeRepliedBy");
            this.txtInTobeRepliedBy.Name = "txtInTobeRepliedBy";
            this.txtInTobeRepliedBy.ReadOnly = true;
            // 
            // lbltobeRepliedBy
            // 
            resources.ApplyResources(this.lbltobeRepliedBy, "lbltobeRepliedBy");
            this.lbltobeRepliedBy.Name = "lbltobeRepliedBy";
            // 
            // chkInReplyreq
            // 
            resources.ApplyResources(this.chkInReplyreq, "chkInReplyreq");
            this.chkInReplyreq.Name = "chkInReplyreq";
            this.chkInReplyreq.UseVisualStyleBackColor = true;
            this.chkInReplyreq.CheckedChanged += new System.EventHandler(this.chkInReplyreq_CheckedChanged);
            // 
            // lblInExReDate
            // 
            resources.ApplyResources(this.lblInExReDate, "lblInExReDate");
            this.lblInExReDate.Name = "lblInExReDate";
            // 
            // dtpInExReplyDate
            // 
            resources.ApplyResources(this.dtpInExReplyDate, "dtpInExReplyDate");
            this.dtpInExReplyDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpInExReplyDate.Name = "dtpInExReplyDate";
            this.dtpInExReplyDate.ShowCheckBox = true;
            // 
            // checkBox3
            // 
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.panel8);
            this.panel5.Controls.Add(this.panel7);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.gcCorrespondenceDetails);
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Name = "panel8";
            // 
            // gcCorrespondenceDetails
            // 
            this.gcCorrespondenceDetails.Controls.Add(this.pnlCorr);
            resources.ApplyResources(this.gcCorrespondenceDetails, "gcCorrespondenceDetails");
            this.gcCorrespondenceDetails.Name = "gcCorrespondenceDetails";
            this.gcCorrespondenceDetails.TabStop = false;
            // 
            // pnlCorr
            // 
            this.pnlCorr.Controls.Add(this.lblProrevid);
            this.pnlCorr.Controls.Add(this.lblReVid);
            this.pnlCorr.Controls.Add(this.txtAddasreply);
            this.pnlCorr.Controls.Add(this.btnAddAsreplyclear);
            this.pnlCorr.Controls.Add(this.btnAddasreply);
            this.pnlCorr.Controls.Add(this.lblCorresrefno);
            this.pnlCorr.Controls.Add(this.txtRepExpectedfrom);
            this.pnlCorr.Controls.Add(this.dtpActReReceDate);
            this.pnlCorr.Controls.Add(this.btnRepExpectFrClear);
            this.pnlCorr.Controls.Add(this.btnReplayClear);
            this.pnlCorr.Controls.Add(this.dtpReceiptDate);
            this.pnlCorr.Controls.Add(this.lblreceiptDt);
            this.pnlCorr.Controls.Add(this.lblLetterDt);
            this.pnlCorr.Controls.Add(this.dtpLetterDate);
            this.pnlCorr.Controls.Add(this.btnReplExpeFrom);
            this.pnlCorr.Controls.Add(this.lblReExpFrom);
            this.pnlCorr.Controls.Add(this.btnrepliedBy);
            this.pnlCorr.Controls.Add(this.txtrepliedby);
            this.pnlCorr.Controls.Add(this.lblrepliedby);
            this.pnlCorr.Controls.Add(this.lblCorrType);
            this.pnlCorr.Controls.Add(this.chkReplyReq);
            this.pnlCorr.Controls.Add(this.lblExpectedReply);
            this.pnlCorr.Controls.Add(this.dtpRcvBackDate);
            this.pnlCorr.Controls.Add(this.rbtOutgoing);
            this.pnlCorr.Controls.Add(this.rbtIncoming);
            this.pnlCorr.Controls.Add(this.checkBox1);
            this.pnlCorr.Controls.Add(this.lblAreplayDate);
            resources.ApplyResources(this.pnlCorr, "pnlCorr");
            this.pnlCorr.Name = "pnlCorr";
            // 
            // lblProrevid
            // 
            resources.ApplyResources(this.lblProrevid, "lblProrevid");
            this.lblProrevid.Name = "lblProrevid";
            // 
            // lblReVid
            // 
            resources.ApplyResources(this.lblReVid, "lblReVid");
            this.lblReVid.Name = "lblReVid";
            // 
            // txtAddasreply
            // 
            resources.ApplyResources(this.txtAddasreply, "txtAddasreply");
            this.txtAddasreply.Name = "txtAddasreply";
            // 
            // btnAddAsreplyclear
            // 
            resources.ApplyResources(this.btnAddAsreplyclear, "btnAddAsreplyclear");
            this.btnAddAsreplyclear.Name = "btnAddAsreplyclear";
            this.btnAddAsreplyclear.Click += new System.EventHandler(this.btnAddAsreplyclear_Click);
            // 
            // btnAddasreply
            // 
            resources.ApplyResources(this.btnAddasreply, "btnAddasreply");
            this.btnAddasreply.Name = "btnAddasreply";
            this.btnAddasreply.Click += new System.EventHandler(this.btnAddasreply_Click);
            // 
            // lblCorresrefno
            // 
            resources.ApplyResources(this.lblCorresrefno, "lblCorresrefno");
            this.lblCorresrefno.Name = "lblCorresrefno";
            // 
            // txtRepExpectedfrom
            // 
            resources.ApplyResources(this.txtRepExpectedfrom, "txtRepExpectedfrom");
            this.txtRepExpectedfrom.Name = "txtRepExpectedfrom";
            // 
            // dtpActReReceDate
            // 
            this.dtpActReReceDate.Checked = false;
            resources.ApplyResources(this.dtpActReReceDate, "dtpActReReceDate");
            this.dtpActReReceDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpActReReceDate.Name = "dtpActReReceDate";
            this.dtpActReReceDate.ShowCheckBox = true;
            // 
            // btnRepExpectFrClear
            // 
            resources.ApplyResources(this.btnRepExpectFrClear, "btnRepExpectFrClear");
            this.btnRepExpectFrClear.Name = "btnRepExpectFrClear";
            this.btnRepExpectFrClear.Click += new System.EventHandler(this.btnRepExpectFrClear_Click);
            // 
            // btnReplayClear
            // 
            resources.ApplyResources(this.btnReplayClear, "btnReplayClear");
            this.btnReplayClear.Name = "btnReplayClear";
            this.btnReplayClear.Click += new System.EventHandler(this.btnReplayClear_Click);
            // 
            // dtpReceiptDate
            // 
            this.dtpReceiptDate.Checked = false;
            resources.ApplyResources(this.dtpReceiptDate, "dtpReceiptDate");
            this.dtpReceiptDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpReceiptDate.Name = "dtpReceiptDate";
            this.dtpReceiptDate.ShowCheckBox = true;
            // 
            // lblreceiptDt
            // 
            resources.ApplyResources(this.lblreceiptDt, "lblreceiptDt");
            this.lblreceiptDt.Name = "lblreceiptDt";
            // 
            // lblLetterDt
            // 
            resources.ApplyResources(this.lblLetterDt, "lblLetterDt");
            this.lblLetterDt.Name = "lblLetterDt";
            // 
            // dtpLetterDate
            // 
            this.dtpLetterDate.Checked = false;
            resources.ApplyResources(this.dtpLetterDate, "dtpLetterDate");
            this.dtpLetterDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpLetterDate.Name = "dtpLetterDate";
            this.dtpLetterDate.ShowCheckBox = true;
            // 
            // btnReplExpeFrom
            // 
            resources.ApplyResources(this.btnReplExpeFrom, "btnReplExpeFrom");
            this.btnReplExpeFrom.Name = "btnReplExpeFrom";
            this.btnReplExpeFrom.Click += new System.EventHandler(this.btnReplExpeFrom_Click);
            // 
            // lblReExpFrom
            // 
            resources.ApplyResources(this.lblReExpFrom, "lblReExpFrom");
            this.lblReExpFrom.Name = "lblReExpFrom";
            // 
            // btnrepliedBy
            // 
            resources.ApplyResources(this.btnrepliedBy, "btnrepliedBy");
            this.btnrepliedBy.Name = "btnrepliedBy";
            this.btnrepliedBy.Click += new System.EventHandler(this.btnrepliedBy_Click);
            // 
            // txtrepliedby
            // 
            resources.ApplyResources(this.txtrepliedby, "txtrepliedby");
            this.txtrepliedby.Name = "txtrepliedby";
            this.txtrepliedby.ReadOnly = true;
            // 
            // lblrepliedby
            // 
            resources.ApplyResources(this.lblrepliedby, "lblrepliedby");
            this.lblrepliedby.Name = "lblrepliedby";
            // 
            // lblCorrType
            // 
            resources.ApplyResources(this.lblCorrType, "lblCorrType");
            this.lblCorrType.Name = "lblCorrType";
            // 
            // chkReplyReq
            // 
            resources.ApplyResources(this.chkReplyReq, "chkReplyReq");
            this.chkReplyReq.Name = "chkReplyReq";
            this.chkReplyReq.UseVisualStyleBackColor = true;
            this.chkReplyReq.CheckedChanged += new System.EventHandler(this.chkReplyReq_CheckedChanged);
            // 
            // lblExpectedReply
            // 
            resources.ApplyResources(this.lblExpectedReply, "lblExpectedReply");
            this.lblExpectedReply.Name = "lblExpectedReply";
            // 
            // dtpRcvBackDate
            // 
            resources.ApplyResources(this.dtpRcvBackDate, "dtpRcvBackDate");
            this.dtpRcvBackDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpRcvBackDate.Name = "dtpRcvBackDate";
            this.dtpRcvBackDate.ShowCheckBox = true;
            // 
            // rbtOutgoing
            // 
            resources.ApplyResources(this.rbtOutgoing, "rbtOutgoing");
            this.rbtOutgoing.Name = "rbtOutgoing";
            this.rbtOutgoing.UseVisualStyleBackColor = true;
            this.rbtOutgoing.CheckedChanged += new System.EventHandler(this.rbtOutgoing_CheckedChanged);
            // 
            // rbtIncoming
            // 
            resources.ApplyResources(this.rbtIncoming, "rbtIncoming");
            this.rbtIncoming.Name = "rbtIncoming";
            this.rbtIncoming.UseVisualStyleBackColor = true;
            this.rbtIncoming.CheckedChanged += new System.EventHandler(this.rbtIncoming_CheckedChanged);
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // lblAreplayDate
            // 
            resources.ApplyResources(this.lblAreplayDate, "lblAreplayDate");
            this.lblAreplayDate.Name = "lblAreplayDate";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.guLcsDetails);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // guLcsDetails
            // 
            this.guLcsDetails.Controls.Add(this.btnLcsClear);
            this.guLcsDetails.Controls.Add(this.cboUserRevNo);
            this.guLcsDetails.Controls.Add(this.lblLCSStatus);
            this.guLcsDetails.Controls.Add(this.lblUserRev);
            this.guLcsDetails.Controls.Add(this.btnLcsDetails);
            this.guLcsDetails.Controls.Add(this.lbllifestatus);
            resources.ApplyResources(this.guLcsDetails, "guLcsDetails");
            this.guLcsDetails.Name = "guLcsDetails";
            this.guLcsDetails.TabStop = false;
            // 
            // btnLcsClear
            // 
            resources.ApplyResources(this.btnLcsClear, "btnLcsClear");
            this.btnLcsClear.Name = "btnLcsClear";
            this.btnLcsClear.Click += new System.EventHandler(this.btnLcsClear_Click);
            // 
            // cboUserRevNo
            // 
            this.cboUserRevNo.FormattingEnabled = true;
            resources.ApplyResources(this.cboUserRevNo, "cboUserRevNo");
            this.cboUserRevNo.Name = "cboUserRevNo";
            this.cboUserRevNo.Leave += new System.EventHandler(this.cboUserRevNo_Leave);
            this.cboUserRevNo.Validated += new System.EventHandler(this.cboUserRevNo_Validated);
            // 
            // lblLCSStatus
            // 
            resources.ApplyResources(this.lblLCSStatus, "lblLCSStatus");
            this.lblLCSStatus.Name = "lblLCSStatus";
            this.lblLCSStatus.ReadOnly = true;
            this.lblLCSStatus.TabStop = false;
            // 
            // lblUserRev
            // 
            resources.ApplyResources(this.lblUserRev, "lblUserRev");
            this.lblUserRev.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblUserRev.Name = "lblUserRev";
            // 
            // btnLcsDetails
            // 
            resources.ApplyResources(this.btnLcsDetails, "btnLcsDetails");
            this.btnLcsDetails.Name = "btnLcsDetails";
            this.btnLcsDetails.Click += new System.EventHandler(this.btnLcsDetails_Click);
            // 
            // lbllifestatus
            // 
            resources.ApplyResources(this.lbllifestatus, "lbllifestatus");
            this.lbllifestatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbllifestatus.Name = "lbllifestatus";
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
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnOKClose);
            this.groupBox1.Controls.Add(this.btnExit);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // frmDocProperties
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDocProperties";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmDocProperties_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.guDocProperties.ResumeLayout(false);
            this.guDocProperties.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNoSheets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSheetNo2)).EndInit();
            this.panel3.ResumeLayout(false);
            this.gcOutgoing.ResumeLayout(false);
            this.pnlOutCorrespondence.ResumeLayout(false);
            this.pnlOutCorrespondence.PerformLayout();
            this.gcIncomming.ResumeLayout(false);
            this.plinCorrespondence.ResumeLayout(false);
            this.plinCorrespondence.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.gcCorrespondenceDetails.ResumeLayout(false);
            this.pnlCorr.ResumeLayout(false);
            this.pnlCorr.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.guLcsDetails.ResumeLayout(false);
            this.guLcsDetails.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
