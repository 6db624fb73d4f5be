using System;

namespace Document
{
    partial class frmDocumentUsageInformation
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocumentUsageInformation));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode3 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode4 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode5 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode6 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode7 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode8 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode9 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode10 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode11 = new DevExpress.XtraGrid.GridLevelNode();
            gridView8 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gdcOrderId = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcOrderNo = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcOrderName = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcRevisionNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            gridView9 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gdcTaskId = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            ricTaskStatus = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            imlTasks = new System.Windows.Forms.ImageList();
            gdcTaskName = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcWbsRefNo = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcWBSId = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcLinkType = new DevExpress.XtraGrid.Columns.GridColumn();
            gdTaskDocRevisionNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            gridView10 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gdcGroupCaption = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcMailDirection = new DevExpress.XtraGrid.Columns.GridColumn();
            ricMailDirection = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            imglstCorr = new System.Windows.Forms.ImageList();
            gdcDocumentNo = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcDocId = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcSubject = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcReceivedDate = new DevExpress.XtraGrid.Columns.GridColumn();
            grvExpectedRecDate = new DevExpress.XtraGrid.Columns.GridColumn();
            gvReplayRequired = new DevExpress.XtraGrid.Columns.GridColumn();
            gvExpectedFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            grdType = new DevExpress.XtraGrid.Columns.GridColumn();
            gvLetterDate = new DevExpress.XtraGrid.Columns.GridColumn();
            gvtoberepliedby = new DevExpress.XtraGrid.Columns.GridColumn();
            gvActualReplay = new DevExpress.XtraGrid.Columns.GridColumn();
            gvReceiptDate = new DevExpress.XtraGrid.Columns.GridColumn();
            gvIssueDate = new DevExpress.XtraGrid.Columns.GridColumn();
            gridView11 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gdcPartId = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcPartNo = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcPartDescr = new DevExpress.XtraGrid.Columns.GridColumn();
            gcPartDocRevisionNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gdcXIdocId = new DevExpress.XtraGrid.Columns.GridColumn();
            gcIcons = new DevExpress.XtraGrid.Columns.GridColumn();
            ricboIcon = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            imlFileIcons = new System.Windows.Forms.ImageList();
            gdcXDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcDocDescr = new DevExpress.XtraGrid.Columns.GridColumn();
            gdXRefDocRevisionNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gdcBOMId = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcBomPartId = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcBomPartNo = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcBomPartDescr = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcBOMType = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcBOMGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcBOMUsage = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcBOMStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            gdcBOMRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            grdBOM_CATEGORY_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            gcBomDocRevisionNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn12 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn13 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn14 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn15 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridView4 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridView5 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gcRefDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            gcRefDocDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            gcRefSheetNo = new DevExpress.XtraGrid.Columns.GridColumn();
            gcRefRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            gcRefIdocID = new DevExpress.XtraGrid.Columns.GridColumn();
            gridView6 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gcCrId = new DevExpress.XtraGrid.Columns.GridColumn();
            gcCrRefNo = new DevExpress.XtraGrid.Columns.GridColumn();
            gcDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            gcRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            gcStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            gcApprovedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            gcApprovedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            gcCNRefNo = new DevExpress.XtraGrid.Columns.GridColumn();
            gridView12 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gcCnId = new DevExpress.XtraGrid.Columns.GridColumn();
            gcCnRefrNo = new DevExpress.XtraGrid.Columns.GridColumn();
            gcCNDocumentNo = new DevExpress.XtraGrid.Columns.GridColumn();
            gcCNRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            gcCNStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            gcCnApprovedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            gcCnApprovedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            gcCNCRRefNo = new DevExpress.XtraGrid.Columns.GridColumn();
            gridView7 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gdcProject = new DevExpress.XtraGrid.Columns.GridColumn();
            btnOK = new System.Windows.Forms.Button();
            xtlProjects = new DevExpress.XtraTreeList.TreeList();
            tlcOrderID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            tlcProjectID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            tlcProjectName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            xtlTasks = new DevExpress.XtraTreeList.TreeList();
            tlcTaskID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            tlcTaskName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            tlcWBSRefNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            tlcStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            tsmUsageInformation = new System.Windows.Forms.ToolStrip();
            tsbOpen = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)gridView8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ricTaskStatus).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ricMailDirection).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView11).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ricboIcon).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView12).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xtlProjects).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xtlTasks).BeginInit();
            groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            tsmUsageInformation.SuspendLayout();
            SuspendLayout();
            // 
            // gridView8
            // 
            gridView8.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gdcOrderId, gdcOrderNo, gdcOrderName, gdcRevisionNumber });
            gridView8.GridControl = gridControl1;
            gridView8.Name = "gridView8";
            gridView8.OptionsBehavior.AutoPopulateColumns = false;
            gridView8.OptionsBehavior.Editable = false;
            gridView8.OptionsCustomization.AllowColumnMoving = false;
            gridView8.OptionsCustomization.AllowFilter = false;
            gridView8.OptionsDetail.ShowDetailTabs = false;
            gridView8.OptionsMenu.EnableColumnMenu = false;
            gridView8.OptionsMenu.EnableFooterMenu = false;
            gridView8.OptionsMenu.EnableGroupPanelMenu = false;
            gridView8.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            gridView8.OptionsView.ShowGroupPanel = false;
            gridView8.DoubleClick += new EventHandler(gridView8_DoubleClick);
            // 
            // gdcOrderId
            // 
            resources.ApplyResources(gdcOrderId, "gdcOrderId");
            gdcOrderId.FieldName = "ORDER_ID";
            gdcOrderId.Name = "gdcOrderId";
            // 
            // gdcOrderNo
            // 
            resources.ApplyResources(gdcOrderNo, "gdcOrderNo");
            gdcOrderNo.FieldName = "ORDER_NO";
            gdcOrderNo.Name = "gdcOrderNo";            
            // 
            // gdcOrderName
            // 
            resources.ApplyResources(gdcOrderName, "gdcOrderName");
            gdcOrderName.FieldName = "ORDER_DESCRIPTION";
            gdcOrderName.Name = "gdcOrderName";
            // 
            // gdcRevisionNumber
            // 
            resources.ApplyResources(gdcRevisionNumber, "gdcRevisionNumber");
            gdcRevisionNumber.FieldName = "REV_NO_VALUE";
            gdcRevisionNumber.Name = "gdcRevisionNumber";
            // 
            // gridControl1
            // 
            resources.ApplyResources(gridControl1, "gridControl1");
            gridLevelNode1.LevelTemplate = gridView8;
            gridLevelNode1.RelationName = "DocProject";
            gridLevelNode2.LevelTemplate = gridView9;
            gridLevelNode2.RelationName = "DocTask";
            gridLevelNode3.LevelTemplate = gridView10;
            gridLevelNode3.RelationName = "DocCorrespondence";
            gridLevelNode4.LevelTemplate = gridView11;
            gridLevelNode4.RelationName = "DocPart";
            gridLevelNode5.LevelTemplate = gridView1;
            gridLevelNode5.RelationName = "DocXref";
            gridLevelNode6.LevelTemplate = gridView2;
            gridLevelNode6.RelationName = "DocBOM";
            gridLevelNode7.LevelTemplate = gridView3;
            gridLevelNode7.RelationName = "DocTransmittal";
            gridLevelNode8.LevelTemplate = gridView4;
            gridLevelNode8.RelationName = "DocMOM";
            gridLevelNode9.LevelTemplate = gridView5;
            gridLevelNode9.RelationName = "DocReferenced";
            gridLevelNode10.LevelTemplate = gridView6;
            gridLevelNode10.RelationName = "DocCR";
            gridLevelNode11.LevelTemplate = gridView12;
            gridLevelNode11.RelationName = "DocCN";
            gridControl1.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] { gridLevelNode1, gridLevelNode2, gridLevelNode3, gridLevelNode4, gridLevelNode5, gridLevelNode6, gridLevelNode7, gridLevelNode8, gridLevelNode9, gridLevelNode10, gridLevelNode11 });
            gridControl1.MainView = gridView7;
            gridControl1.Name = "gridControl1";
            gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { ricTaskStatus, ricMailDirection, ricboIcon });
            gridControl1.ShowOnlyPredefinedDetails = true;
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView9, gridView10, gridView11, gridView1, gridView2, gridView3, gridView4, gridView5, gridView6, gridView12, gridView7, gridView8 });
            // 
            // gridView9
            // 
            gridView9.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gdcTaskId, gdcStatus, gdcTaskName, gdcWbsRefNo, gdcWBSId, gdcLinkType, gdTaskDocRevisionNumber });
            gridView9.GridControl = gridControl1;
            gridView9.Name = "gridView9";
            gridView9.OptionsBehavior.AutoPopulateColumns = false;
            gridView9.OptionsBehavior.Editable = false;
            gridView9.OptionsCustomization.AllowColumnMoving = false;
            gridView9.OptionsCustomization.AllowFilter = false;
            gridView9.OptionsDetail.ShowDetailTabs = false;
            gridView9.OptionsMenu.EnableColumnMenu = false;
            gridView9.OptionsMenu.EnableFooterMenu = false;
            gridView9.OptionsMenu.EnableGroupPanelMenu = false;
            gridView9.OptionsView.ShowGroupPanel = false;
            gridView9.DoubleClick += new EventHandler(gridView9_DoubleClick);
            // 
            // gdcTaskId
            // 
            resources.ApplyResources(gdcTaskId, "gdcTaskId");
            gdcTaskId.FieldName = "TASK_ID";
            gdcTaskId.Name = "gdcTaskId";
            // 
            // gdcStatus
            // 
            gdcStatus.ColumnEdit = ricTaskStatus;
            gdcStatus.FieldName = "STATUS";
            gdcStatus.Name = "gdcStatus";
            resources.ApplyResources(gdcStatus, "gdcStatus");
            // 
            // ricTaskStatus
            // 
            resources.ApplyResources(ricTaskStatus, "ricTaskStatus");
            ricTaskStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("ricTaskStatus.Buttons"))) });
            ricTaskStatus.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] { new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricTaskStatus.Items"), resources.GetObject("ricTaskStatus.Items1"), ((int)(resources.GetObject("ricTaskStatus.Items2")))), new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricTaskStatus.Items3"), resources.GetObject("ricTaskStatus.Items4"), ((int)(resources.GetObject("ricTaskStatus.Items5")))), new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricTaskStatus.Items6"), resources.GetObject("ricTaskStatus.Items7"), ((int)(resources.GetObject("ricTaskStatus.Items8")))), new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricTaskStatus.Items9"), resources.GetObject("ricTaskStatus.Items10"), ((int)(resources.GetObject("ricTaskStatus.Items11")))), new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricTaskStatus.Items12"), resources.GetObject("ricTaskStatus.Items13"), ((int)(resources.GetObject("ricTaskStatus.Items14")))) });
            ricTaskStatus.Name = "ricTaskStatus";
            ricTaskStatus.SmallImages = imlTasks;
            // 
            // imlTasks
            // 
            imlTasks.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTasks.ImageStream")));
            imlTasks.TransparentColor = System.Drawing.Color.Transparent;
            imlTasks.Images.SetKeyName(0, "");
            imlTasks.Images.SetKeyName(1, "");
            imlTasks.Images.SetKeyName(2, "");
            imlTasks.Images.SetKeyName(3, "");
            imlTasks.Images.SetKeyName(4, "");
            imlTasks.Images.SetKeyName(5, "");
            imlTasks.Images.SetKeyName(6, "warning.ico");
            imlTasks.Images.SetKeyName(7, "milestone3.ico");
            imlTasks.Images.SetKeyName(8, "");
            imlTasks.Images.SetKeyName(9, "");
            imlTasks.Images.SetKeyName(10, "");
            imlTasks.Images.SetKeyName(11, "user.ico");
            imlTasks.Images.SetKeyName(12, "");
            imlTasks.Images.SetKeyName(13, "");
            imlTasks.Images.SetKeyName(14, "user.ico");
            imlTasks.Images.SetKeyName(15, "delay.ico");
            imlTasks.Images.SetKeyName(16, "");
            // 
            // gdcTaskName
            // 
            resources.ApplyResources(gdcTaskName, "gdcTaskName");
            gdcTaskName.FieldName = "TASK_NAME";
            gdcTaskName.Name = "gdcTaskName";
            // 
            // gdcWbsRefNo
            // 
            resources.ApplyResources(gdcWbsRefNo, "gdcWbsRefNo");
            gdcWbsRefNo.FieldName = "WBS_REF_NO";
            gdcWbsRefNo.Name = "gdcWbsRefNo";
            // 
            // gdcWBSId
            // 
            resources.ApplyResources(gdcWBSId, "gdcWBSId");
            gdcWBSId.FieldName = "WBS_ID";
            gdcWBSId.Name = "gdcWBSId";
            // 
            // gdcLinkType
            // 
            resources.ApplyResources(gdcLinkType, "gdcLinkType");
            gdcLinkType.FieldName = "LINK_TYPE";
            gdcLinkType.Name = "gdcLinkType";
            // 
            // gdTaskDocRevisionNumber
            // 
            resources.ApplyResources(gdTaskDocRevisionNumber, "gdTaskDocRevisionNumber");
            gdTaskDocRevisionNumber.FieldName = "REV_NO_VALUE";
            gdTaskDocRevisionNumber.Name = "gdTaskDocRevisionNumber";
            // 
            // gridView10
            // 
            gridView10.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gdcGroupCaption, gdcMailDirection, gdcDocumentNo, gdcDocId, gdcSubject, gdcReceivedDate, grvExpectedRecDate, gvReplayRequired, gvExpectedFrom, grdType, gvLetterDate, gvtoberepliedby, gvActualReplay, gvReceiptDate, gvIssueDate });
            gridView10.GridControl = gridControl1;
            gridView10.Name = "gridView10";
            gridView10.OptionsBehavior.AutoPopulateColumns = false;
            gridView10.OptionsBehavior.Editable = false;
            gridView10.OptionsCustomization.AllowColumnMoving = false;
            gridView10.OptionsCustomization.AllowFilter = false;
            gridView10.OptionsDetail.ShowDetailTabs = false;
            gridView10.OptionsMenu.EnableColumnMenu = false;
            gridView10.OptionsMenu.EnableFooterMenu = false;
            gridView10.OptionsMenu.EnableGroupPanelMenu = false;
            gridView10.OptionsView.ColumnAutoWidth = false;
            gridView10.OptionsView.ShowGroupPanel = false;
            gridView10.MouseDown += new System.Windows.Forms.MouseEventHandler(gridView10_MouseDown);
            gridView10.DoubleClick += new EventHandler(gridView10_DoubleClick);
            // 
            // gdcGroupCaption
            // 
            resources.ApplyResources(gdcGroupCaption, "gdcGroupCaption");
            gdcGroupCaption.FieldName = "GROUP_CAPTION";
            gdcGroupCaption.Name = "gdcGroupCaption";
            // 
            // gdcMailDirection
            // 
            resources.ApplyResources(gdcMailDirection, "gdcMailDirection");
            gdcMailDirection.ColumnEdit = ricMailDirection;
            gdcMailDirection.FieldName = "MAIL_DIRECTION";
            gdcMailDirection.Name = "gdcMailDirection";
            // 
            // ricMailDirection
            // 
            resources.ApplyResources(ricMailDirection, "ricMailDirection");
            ricMailDirection.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("ricMailDirection.Buttons"))) });
            ricMailDirection.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] { new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricMailDirection.Items"), resources.GetObject("ricMailDirection.Items1"), ((int)(resources.GetObject("ricMailDirection.Items2")))), new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricMailDirection.Items3"), resources.GetObject("ricMailDirection.Items4"), ((int)(resources.GetObject("ricMailDirection.Items5")))) });
            ricMailDirection.Name = "ricMailDirection";
            ricMailDirection.SmallImages = imglstCorr;
            // 
            // imglstCorr
            // 
            imglstCorr.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstCorr.ImageStream")));
            imglstCorr.TransparentColor = System.Drawing.Color.Transparent;
            imglstCorr.Images.SetKeyName(0, "Actions-go-previous-icon16x16_outgoing.png");
            imglstCorr.Images.SetKeyName(1, "Actions-go-next-icon16x16_ Incoming.png");
            imglstCorr.Images.SetKeyName(2, "SheetType01.ICO");
            // 
            // gdcDocumentNo
            // 
            resources.ApplyResources(gdcDocumentNo, "gdcDocumentNo");
            gdcDocumentNo.FieldName = "DOC_NO";
            gdcDocumentNo.Name = "gdcDocumentNo";
            // 
            // gdcDocId
            // 
            resources.ApplyResources(gdcDocId, "gdcDocId");
            gdcDocId.FieldName = "IDOC_ID";
            gdcDocId.Name = "gdcDocId";
            // 
            // gdcSubject
            // 
            resources.ApplyResources(gdcSubject, "gdcSubject");
            gdcSubject.FieldName = "MAIL_SUBJECT";
            gdcSubject.Name = "gdcSubject";
            // 
            // gdcReceivedDate
            // 
            resources.ApplyResources(gdcReceivedDate, "gdcReceivedDate");
            gdcReceivedDate.FieldName = "MAIL_RECEIPT_DATE";
            gdcReceivedDate.Name = "gdcReceivedDate";
            // 
            // grvExpectedRecDate
            // 
            resources.ApplyResources(grvExpectedRecDate, "grvExpectedRecDate");
            grvExpectedRecDate.FieldName = "EXPECTED_REPLY_OR_RECEIVE_BACK_DATE";
            grvExpectedRecDate.MinWidth = 175;
            grvExpectedRecDate.Name = "grvExpectedRecDate";
            grvExpectedRecDate.OptionsColumn.AllowEdit = false;
            grvExpectedRecDate.OptionsColumn.AllowMove = false;
            grvExpectedRecDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            grvExpectedRecDate.OptionsColumn.ShowInCustomizationForm = false;
            grvExpectedRecDate.OptionsFilter.AllowAutoFilter = false;
            grvExpectedRecDate.OptionsFilter.AllowFilter = false;
            // 
            // gvReplayRequired
            // 
            resources.ApplyResources(gvReplayRequired, "gvReplayRequired");
            gvReplayRequired.FieldName = "REPLAY_REQ";
            gvReplayRequired.MinWidth = 50;
            gvReplayRequired.Name = "gvReplayRequired";
            gvReplayRequired.OptionsColumn.AllowEdit = false;
            gvReplayRequired.OptionsColumn.AllowMove = false;
            gvReplayRequired.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            gvReplayRequired.OptionsColumn.ShowInCustomizationForm = false;
            gvReplayRequired.OptionsFilter.AllowAutoFilter = false;
            gvReplayRequired.OptionsFilter.AllowFilter = false;
            // 
            // gvExpectedFrom
            // 
            resources.ApplyResources(gvExpectedFrom, "gvExpectedFrom");
            gvExpectedFrom.FieldName = "REPLAY_EXPECTED_FROM";
            gvExpectedFrom.MinWidth = 200;
            gvExpectedFrom.Name = "gvExpectedFrom";
            gvExpectedFrom.OptionsColumn.AllowEdit = false;
            gvExpectedFrom.OptionsColumn.AllowMove = false;
            gvExpectedFrom.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            gvExpectedFrom.OptionsColumn.ShowInCustomizationForm = false;
            gvExpectedFrom.OptionsFilter.AllowAutoFilter = false;
            gvExpectedFrom.OptionsFilter.AllowFilter = false;
            // 
            // grdType
            // 
            resources.ApplyResources(grdType, "grdType");
            grdType.FieldName = "MAIL_DIR";
            grdType.MinWidth = 50;
            grdType.Name = "grdType";
            grdType.OptionsColumn.AllowEdit = false;
            grdType.OptionsColumn.AllowMove = false;
            grdType.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            grdType.OptionsColumn.ShowInCustomizationForm = false;
            grdType.OptionsFilter.AllowAutoFilter = false;
            grdType.OptionsFilter.AllowFilter = false;
            // 
            // gvLetterDate
            // 
            resources.ApplyResources(gvLetterDate, "gvLetterDate");
            gvLetterDate.FieldName = "LETTER_DATE";
            gvLetterDate.MinWidth = 125;
            gvLetterDate.Name = "gvLetterDate";
            gvLetterDate.OptionsColumn.AllowEdit = false;
            gvLetterDate.OptionsColumn.AllowMove = false;
            gvLetterDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            gvLetterDate.OptionsColumn.ShowInCustomizationForm = false;
            gvLetterDate.OptionsFilter.AllowAutoFilter = false;
            gvLetterDate.OptionsFilter.AllowFilter = false;
            // 
            // gvtoberepliedby
            // 
            resources.ApplyResources(gvtoberepliedby, "gvtoberepliedby");
            gvtoberepliedby.FieldName = "TO_BE_REPLIED_BY";
            gvtoberepliedby.MinWidth = 200;
            gvtoberepliedby.Name = "gvtoberepliedby";
            gvtoberepliedby.OptionsColumn.AllowEdit = false;
            gvtoberepliedby.OptionsColumn.AllowMove = false;
            gvtoberepliedby.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            gvtoberepliedby.OptionsColumn.ShowInCustomizationForm = false;
            gvtoberepliedby.OptionsFilter.AllowAutoFilter = false;
            gvtoberepliedby.OptionsFilter.AllowFilter = false;
            // 
            // gvActualReplay
            // 
            resources.ApplyResources(gvActualReplay, "gvActualReplay");
            gvActualReplay.FieldName = "REPLAY_RECEIPT_DATE";
            gvActualReplay.MinWidth = 125;
            gvActualReplay.Name = "gvActualReplay";
            gvActualReplay.OptionsColumn.AllowEdit = false;
            gvActualReplay.OptionsColumn.AllowMove = false;
            gvActualReplay.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            gvActualReplay.OptionsColumn.ShowInCustomizationForm = false;
            gvActualReplay.OptionsFilter.AllowAutoFilter = false;
            gvActualReplay.OptionsFilter.AllowFilter = false;
            // 
            // gvReceiptDate
            // 
            resources.ApplyResources(gvReceiptDate, "gvReceiptDate");
            gvReceiptDate.FieldName = "CORR_RECEIPT_DATE";
            gvReceiptDate.MinWidth = 125;
            gvReceiptDate.Name = "gvReceiptDate";
            gvReceiptDate.OptionsColumn.AllowEdit = false;
            gvReceiptDate.OptionsColumn.AllowMove = false;
            gvReceiptDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            gvReceiptDate.OptionsColumn.ShowInCustomizationForm = false;
            gvReceiptDate.OptionsFilter.AllowAutoFilter = false;
            gvReceiptDate.OptionsFilter.AllowFilter = false;
            // 
            // gvIssueDate
            // 
            resources.ApplyResources(gvIssueDate, "gvIssueDate");
            gvIssueDate.FieldName = "CORR_ISSUE_DATE";
            gvIssueDate.MinWidth = 125;
            gvIssueDate.Name = "gvIssueDate";
            gvIssueDate.OptionsColumn.AllowEdit = false;
            gvIssueDate.OptionsColumn.AllowMove = false;
            gvIssueDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            gvIssueDate.OptionsColumn.ShowInCustomizationForm = false;
            gvIssueDate.OptionsFilter.AllowAutoFilter = false;
            gvIssueDate.OptionsFilter.AllowFilter = false;
            // 
            // gridView11
            // 
            gridView11.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gdcPartId, gdcPartNo, gdcPartDescr, gcPartDocRevisionNumber });
            gridView11.GridControl = gridControl1;
            gridView11.Name = "gridView11";
            gridView11.OptionsBehavior.AutoPopulateColumns = false;
            gridView11.OptionsBehavior.Editable = false;
            gridView11.OptionsCustomization.AllowColumnMoving = false;
            gridView11.OptionsCustomization.AllowFilter = false;
            gridView11.OptionsDetail.ShowDetailTabs = false;
            gridView11.OptionsMenu.EnableColumnMenu = false;
            gridView11.OptionsMenu.EnableFooterMenu = false;
            gridView11.OptionsMenu.EnableGroupPanelMenu = false;
            gridView11.OptionsView.ShowGroupPanel = false;
            gridView11.DoubleClick += new EventHandler(gridView11_DoubleClick);
            // 
            // gdcPartId
            // 
            resources.ApplyResources(gdcPartId, "gdcPartId");
            gdcPartId.FieldName = "PART_ID";
            gdcPartId.Name = "gdcPartId";
            // 
            // gdcPartNo
            // 
            resources.ApplyResources(gdcPartNo, "gdcPartNo");
            gdcPartNo.FieldName = "PART_NO";
            gdcPartNo.Name = "gdcPartNo";
            // 
            // gdcPartDescr
            // 
            resources.ApplyResources(gdcPartDescr, "gdcPartDescr");
            gdcPartDescr.FieldName = "PART_DESC";
            gdcPartDescr.Name = "gdcPartDescr";
            // 
            // gcPartDocRevisionNumber
            // 
            resources.ApplyResources(gcPartDocRevisionNumber, "gcPartDocRevisionNumber");
            gcPartDocRevisionNumber.FieldName = "REV_NO_VALUE";
            gcPartDocRevisionNumber.Name = "gcPartDocRevisionNumber";
            // 
            // gridView1
            // 
            gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gdcXIdocId, gcIcons, gdcXDocNo, gdcDocDescr, gdXRefDocRevisionNumber });
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.Editable = false;
            gridView1.OptionsDetail.ShowDetailTabs = false;
            gridView1.OptionsView.ShowGroupPanel = false;
            gridView1.DoubleClick += new EventHandler(gridView1_DoubleClick);
            // 
            // gdcXIdocId
            // 
            resources.ApplyResources(gdcXIdocId, "gdcXIdocId");
            gdcXIdocId.FieldName = "IDOC_ID";
            gdcXIdocId.Name = "gdcXIdocId";
            gdcXIdocId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcIcons
            // 
            resources.ApplyResources(gcIcons, "gcIcons");
            gcIcons.ColumnEdit = ricboIcon;
            gcIcons.FieldName = "FILE_ICONS";
            gcIcons.Name = "gcIcons";
            // 
            // ricboIcon
            // 
            resources.ApplyResources(ricboIcon, "ricboIcon");
            ricboIcon.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("ricboIcon.Buttons"))) });
            ricboIcon.Name = "ricboIcon";
            ricboIcon.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            ricboIcon.SmallImages = imlFileIcons;
            // 
            // imlFileIcons
            // 
            imlFileIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(imlFileIcons, "imlFileIcons");
            imlFileIcons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // gdcXDocNo
            // 
            resources.ApplyResources(gdcXDocNo, "gdcXDocNo");
            gdcXDocNo.FieldName = "DOC_NO";
            gdcXDocNo.Name = "gdcXDocNo";
            // 
            // gdcDocDescr
            // 
            resources.ApplyResources(gdcDocDescr, "gdcDocDescr");
            gdcDocDescr.FieldName = "DOC_DESCRIPTION";
            gdcDocDescr.Name = "gdcDocDescr";
            // 
            // gdXRefDocRevisionNumber
            // 
            resources.ApplyResources(gdXRefDocRevisionNumber, "gdXRefDocRevisionNumber");
            gdXRefDocRevisionNumber.FieldName = "REV_NO_VALUE";
            gdXRefDocRevisionNumber.Name = "gdXRefDocRevisionNumber";
            // 
            // gridView2
            // 
            gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gdcBOMId, gdcBomPartId, gdcBomPartNo, gdcBomPartDescr, gdcBOMType, gdcBOMGroup, gdcBOMUsage, gdcBOMStatus, gdcBOMRevNo, grdBOM_CATEGORY_ID, gcBomDocRevisionNumber });
            gridView2.GridControl = gridControl1;
            gridView2.Name = "gridView2";
            gridView2.OptionsBehavior.Editable = false;
            gridView2.OptionsDetail.ShowDetailTabs = false;
            gridView2.OptionsView.ColumnAutoWidth = false;
            gridView2.OptionsView.ShowGroupPanel = false;
            gridView2.DoubleClick += new EventHandler(gridView2_DoubleClick);
            // 
            // gdcBOMId
            // 
            resources.ApplyResources(gdcBOMId, "gdcBOMId");
            gdcBOMId.FieldName = "BOM_ID";
            gdcBOMId.Name = "gdcBOMId";
            // 
            // gdcBomPartId
            // 
            resources.ApplyResources(gdcBomPartId, "gdcBomPartId");
            gdcBomPartId.FieldName = "PART_ID";
            gdcBomPartId.Name = "gdcBomPartId";
            // 
            // gdcBomPartNo
            // 
            resources.ApplyResources(gdcBomPartNo, "gdcBomPartNo");
            gdcBomPartNo.FieldName = "PART_NO";
            gdcBomPartNo.Name = "gdcBomPartNo";
            // 
            // gdcBomPartDescr
            // 
            resources.ApplyResources(gdcBomPartDescr, "gdcBomPartDescr");
            gdcBomPartDescr.FieldName = "PART_DESC";
            gdcBomPartDescr.Name = "gdcBomPartDescr";
            // 
            // gdcBOMType
            // 
            resources.ApplyResources(gdcBOMType, "gdcBOMType");
            gdcBOMType.FieldName = "BOM_TYPE";
            gdcBOMType.Name = "gdcBOMType";
            // 
            // gdcBOMGroup
            // 
            resources.ApplyResources(gdcBOMGroup, "gdcBOMGroup");
            gdcBOMGroup.FieldName = "BOM_GROUP";
            gdcBOMGroup.Name = "gdcBOMGroup";
            // 
            // gdcBOMUsage
            // 
            resources.ApplyResources(gdcBOMUsage, "gdcBOMUsage");
            gdcBOMUsage.FieldName = "BOM_USAGE";
            gdcBOMUsage.Name = "gdcBOMUsage";
            // 
            // gdcBOMStatus
            // 
            resources.ApplyResources(gdcBOMStatus, "gdcBOMStatus");
            gdcBOMStatus.FieldName = "BOM_STATUS_DESC";
            gdcBOMStatus.Name = "gdcBOMStatus";
            // 
            // gdcBOMRevNo
            // 
            resources.ApplyResources(gdcBOMRevNo, "gdcBOMRevNo");
            gdcBOMRevNo.FieldName = "EXTERNAL_REV_NO";
            gdcBOMRevNo.Name = "gdcBOMRevNo";
            // 
            // grdBOM_CATEGORY_ID
            // 
            resources.ApplyResources(grdBOM_CATEGORY_ID, "grdBOM_CATEGORY_ID");
            grdBOM_CATEGORY_ID.FieldName = "BOM_CATEGORY_ID";
            grdBOM_CATEGORY_ID.Name = "grdBOM_CATEGORY_ID";
            // 
            // gcBomDocRevisionNumber
            // 
            resources.ApplyResources(gcBomDocRevisionNumber, "gcBomDocRevisionNumber");
            gcBomDocRevisionNumber.FieldName = "REV_NO_VALUE";
            gcBomDocRevisionNumber.Name = "gcBomDocRevisionNumber";
            // 
            // gridView3
            // 
            gridView3.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumn1, gridColumn2, gridColumn8, gridColumn3, gridColumn4, gridColumn5, gridColumn9, gridColumn10, gridColumn11, gridColumn12, gridColumn13, gridColumn14, gridColumn15 });
            gridView3.GridControl = gridControl1;
            gridView3.Name = "gridView3";
            gridView3.OptionsBehavior.Editable = false;
            gridView3.OptionsCustomization.AllowFilter = false;
            gridView3.OptionsDetail.ShowDetailTabs = false;
            gridView3.OptionsView.ColumnAutoWidth = false;
            gridView3.OptionsView.ShowGroupPanel = false;
            gridView3.DoubleClick += new EventHandler(gridView3_DoubleClick);
            // 
            // gridColumn1
            // 
            resources.ApplyResources(gridColumn1, "gridColumn1");
            gridColumn1.FieldName = "TRANS_ID";
            gridColumn1.Name = "gridColumn1";
            gridColumn1.OptionsColumn.AllowEdit = false;
            gridColumn1.OptionsColumn.AllowMove = false;
            // 
            // gridColumn2
            // 
            resources.ApplyResources(gridColumn2, "gridColumn2");
            gridColumn2.FieldName = "TRANS_REF_NO";
            gridColumn2.Name = "gridColumn2";
            gridColumn2.OptionsColumn.AllowEdit = false;
            gridColumn2.OptionsColumn.AllowShowHide = false;
            // 
            // gridColumn8
            // 
            resources.ApplyResources(gridColumn8, "gridColumn8");
            gridColumn8.FieldName = "DOC_NO";
            gridColumn8.Name = "gridColumn8";
            gridColumn8.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn3
            // 
            resources.ApplyResources(gridColumn3, "gridColumn3");
            gridColumn3.FieldName = "INT_REV_NO";
            gridColumn3.Name = "gridColumn3";
            gridColumn3.OptionsColumn.AllowEdit = false;
            gridColumn3.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn4
            // 
            resources.ApplyResources(gridColumn4, "gridColumn4");
            gridColumn4.FieldName = "REV_NO_VALUE";
            gridColumn4.Name = "gridColumn4";
            gridColumn4.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn5
            // 
            resources.ApplyResources(gridColumn5, "gridColumn5");
            gridColumn5.FieldName = "RELEASED_ON";
            gridColumn5.Name = "gridColumn5";
            gridColumn5.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn9
            // 
            resources.ApplyResources(gridColumn9, "gridColumn9");
            gridColumn9.FieldName = "CREATED_ON";
            gridColumn9.Name = "gridColumn9";
            // 
            // gridColumn10
            // 
            resources.ApplyResources(gridColumn10, "gridColumn10");
            gridColumn10.FieldName = "RECIVE_BACK_ON";
            gridColumn10.Name = "gridColumn10";
            // 
            // gridColumn11
            // 
            resources.ApplyResources(gridColumn11, "gridColumn11");
            gridColumn11.FieldName = "USER_REV_NO_VALUE";
            gridColumn11.Name = "gridColumn11";
            // 
            // gridColumn12
            // 
            resources.ApplyResources(gridColumn12, "gridColumn12");
            gridColumn12.FieldName = "APP_STAT_CODE";
            gridColumn12.Name = "gridColumn12";
            // 
            // gridColumn13
            // 
            resources.ApplyResources(gridColumn13, "gridColumn13");
            gridColumn13.FieldName = "CLIENT_REF";
            gridColumn13.Name = "gridColumn13";
            // 
            // gridColumn14
            // 
            resources.ApplyResources(gridColumn14, "gridColumn14");
            gridColumn14.FieldName = "STATUS_DESC";
            gridColumn14.Name = "gridColumn14";
            // 
            // gridColumn15
            // 
            resources.ApplyResources(gridColumn15, "gridColumn15");
            gridColumn15.FieldName = "LCS_CODE";
            gridColumn15.Name = "gridColumn15";
            // 
            // gridView4
            // 
            gridView4.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumn6, gridColumn7 });
            gridView4.GridControl = gridControl1;
            gridView4.Name = "gridView4";
            gridView4.OptionsBehavior.Editable = false;
            gridView4.OptionsDetail.ShowDetailTabs = false;
            gridView4.OptionsView.ShowGroupPanel = false;
            gridView4.DoubleClick += new EventHandler(gridView4_DoubleClick);
            // 
            // gridColumn6
            // 
            resources.ApplyResources(gridColumn6, "gridColumn6");
            gridColumn6.FieldName = "MOM_REF_NO";
            gridColumn6.Name = "gridColumn6";
            // 
            // gridColumn7
            // 
            resources.ApplyResources(gridColumn7, "gridColumn7");
            gridColumn7.FieldName = "MOM_ID";
            gridColumn7.Name = "gridColumn7";
            // 
            // gridView5
            // 
            gridView5.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gcRefDocNo, gcRefDocDesc, gcRefSheetNo, gcRefRevNo, gcRefIdocID });
            gridView5.GridControl = gridControl1;
            gridView5.Name = "gridView5";
            gridView5.OptionsBehavior.Editable = false;
            gridView5.OptionsDetail.ShowDetailTabs = false;
            gridView5.OptionsView.ShowGroupPanel = false;
            gridView5.DoubleClick += new EventHandler(gridView5_DoubleClick_1);
            // 
            // gcRefDocNo
            // 
            resources.ApplyResources(gcRefDocNo, "gcRefDocNo");
            gcRefDocNo.FieldName = "DOC_NO";
            gcRefDocNo.Name = "gcRefDocNo";
            gcRefDocNo.OptionsColumn.AllowEdit = false;
            gcRefDocNo.OptionsColumn.AllowMove = false;
            gcRefDocNo.OptionsColumn.AllowShowHide = false;
            gcRefDocNo.OptionsFilter.AllowFilter = false;
            // 
            // gcRefDocDesc
            // 
            resources.ApplyResources(gcRefDocDesc, "gcRefDocDesc");
            gcRefDocDesc.FieldName = "DOC_DESCRIPTION";
            gcRefDocDesc.Name = "gcRefDocDesc";
            gcRefDocDesc.OptionsColumn.AllowMove = false;
            gcRefDocDesc.OptionsColumn.AllowShowHide = false;
            gcRefDocDesc.OptionsFilter.AllowFilter = false;
            // 
            // gcRefSheetNo
            // 
            resources.ApplyResources(gcRefSheetNo, "gcRefSheetNo");
            gcRefSheetNo.FieldName = "SHEET_NO";
            gcRefSheetNo.Name = "gcRefSheetNo";
            gcRefSheetNo.OptionsColumn.AllowEdit = false;
            gcRefSheetNo.OptionsColumn.AllowMove = false;
            gcRefSheetNo.OptionsColumn.AllowShowHide = false;
            gcRefSheetNo.OptionsFilter.AllowFilter = false;
            // 
            // gcRefRevNo
            // 
            resources.ApplyResources(gcRefRevNo, "gcRefRevNo");
            gcRefRevNo.FieldName = "USER_REV_NO";
            gcRefRevNo.Name = "gcRefRevNo";
            gcRefRevNo.OptionsColumn.AllowMove = false;
            gcRefRevNo.OptionsColumn.AllowShowHide = false;
            gcRefRevNo.OptionsFilter.AllowFilter = false;
            // 
            // gcRefIdocID
            // 
            resources.ApplyResources(gcRefIdocID, "gcRefIdocID");
            gcRefIdocID.FieldName = "IDOC_ID";
            gcRefIdocID.Name = "gcRefIdocID";
            gcRefIdocID.OptionsColumn.AllowEdit = false;
            gcRefIdocID.OptionsColumn.ShowInCustomizationForm = false;
            gcRefIdocID.OptionsFilter.AllowFilter = false;
            // 
            // gridView6
            // 
            gridView6.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gcCrId, gcCrRefNo, gcDocNo, gcRevNo, gcStatus, gcApprovedBy, gcApprovedOn, gcCNRefNo });
            gridView6.GridControl = gridControl1;
            gridView6.Name = "gridView6";
            gridView6.OptionsBehavior.Editable = false;
            gridView6.OptionsBehavior.ReadOnly = true;
            gridView6.OptionsCustomization.AllowColumnMoving = false;
            gridView6.OptionsCustomization.AllowGroup = false;
            gridView6.OptionsCustomization.AllowQuickHideColumns = false;
            gridView6.OptionsDetail.ShowDetailTabs = false;
            gridView6.OptionsView.ShowGroupPanel = false;
            gridView6.DoubleClick += new EventHandler(gridView6_DoubleClick);
            // 
            // gcCrId
            // 
            resources.ApplyResources(gcCrId, "gcCrId");
            gcCrId.FieldName = "CR_ID";
            gcCrId.Name = "gcCrId";
            gcCrId.OptionsColumn.AllowEdit = false;
            gcCrId.OptionsColumn.ReadOnly = true;
            // 
            // gcCrRefNo
            // 
            resources.ApplyResources(gcCrRefNo, "gcCrRefNo");
            gcCrRefNo.FieldName = "CR_REF_NO";
            gcCrRefNo.Name = "gcCrRefNo";
            gcCrRefNo.OptionsColumn.AllowEdit = false;
            gcCrRefNo.OptionsColumn.ReadOnly = true;
            // 
            // gcDocNo
            // 
            resources.ApplyResources(gcDocNo, "gcDocNo");
            gcDocNo.FieldName = "DOC_NO";
            gcDocNo.Name = "gcDocNo";
            gcDocNo.OptionsColumn.AllowEdit = false;
            gcDocNo.OptionsColumn.ReadOnly = true;
            // 
            // gcRevNo
            // 
            resources.ApplyResources(gcRevNo, "gcRevNo");
            gcRevNo.FieldName = "REVISION_NO";
            gcRevNo.Name = "gcRevNo";
            gcRevNo.OptionsColumn.AllowEdit = false;
            gcRevNo.OptionsColumn.ReadOnly = true;
            // 
            // gcStatus
            // 
            resources.ApplyResources(gcStatus, "gcStatus");
            gcStatus.FieldName = "STATUS";
            gcStatus.Name = "gcStatus";
            gcStatus.OptionsColumn.AllowEdit = false;
            gcStatus.OptionsColumn.ReadOnly = true;
            // 
            // gcApprovedBy
            // 
            resources.ApplyResources(gcApprovedBy, "gcApprovedBy");
            gcApprovedBy.FieldName = "APPROVED_BY";
            gcApprovedBy.Name = "gcApprovedBy";
            gcApprovedBy.OptionsColumn.AllowEdit = false;
            gcApprovedBy.OptionsColumn.ReadOnly = true;
            // 
            // gcApprovedOn
            // 
            resources.ApplyResources(gcApprovedOn, "gcApprovedOn");
            gcApprovedOn.FieldName = "APPROVED_ON";
            gcApprovedOn.Name = "gcApprovedOn";
            gcApprovedOn.OptionsColumn.AllowEdit = false;
            gcApprovedOn.OptionsColumn.ReadOnly = true;
            // 
            // gcCNRefNo
            // 
            resources.ApplyResources(gcCNRefNo, "gcCNRefNo");
            gcCNRefNo.FieldName = "DCN_REF_NO";
            gcCNRefNo.Name = "gcCNRefNo";
            gcCNRefNo.OptionsColumn.AllowEdit = false;
            gcCNRefNo.OptionsColumn.ReadOnly = true;
            // 
            // gridView12
            // 
            gridView12.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gcCnId, gcCnRefrNo, gcCNDocumentNo, gcCNRevNo, gcCNStatus, gcCnApprovedBy, gcCnApprovedOn, gcCNCRRefNo });
            gridView12.GridControl = gridControl1;
            gridView12.Name = "gridView12";
            gridView12.OptionsBehavior.Editable = false;
            gridView12.OptionsBehavior.ReadOnly = true;
            gridView12.OptionsCustomization.AllowColumnMoving = false;
            gridView12.OptionsCustomization.AllowGroup = false;
            gridView12.OptionsCustomization.AllowQuickHideColumns = false;
            gridView12.OptionsDetail.ShowDetailTabs = false;
            gridView12.OptionsView.ShowGroupPanel = false;
            gridView12.DoubleClick += new EventHandler(gridView12_DoubleClick);
            // 
            // gcCnId
            // 
            resources.ApplyResources(gcCnId, "gcCnId");
            gcCnId.FieldName = "DCN_ID";
            gcCnId.Name = "gcCnId";
            gcCnId.OptionsColumn.AllowEdit = false;
            gcCnId.OptionsColumn.ReadOnly = true;
            // 
            // gcCnRefrNo
            // 
            resources.ApplyResources(gcCnRefrNo, "gcCnRefrNo");
            gcCnRefrNo.FieldName = "DCN_REF_NO";
            gcCnRefrNo.Name = "gcCnRefrNo";
            gcCnRefrNo.OptionsColumn.AllowEdit = false;
            gcCnRefrNo.OptionsColumn.ReadOnly = true;
            // 
            // gcCNDocumentNo
            // 
            resources.ApplyResources(gcCNDocumentNo, "gcCNDocumentNo");
            gcCNDocumentNo.FieldName = "DOC_NO";
            gcCNDocumentNo.Name = "gcCNDocumentNo";
            gcCNDocumentNo.OptionsColumn.AllowEdit = false;
            gcCNDocumentNo.OptionsColumn.ReadOnly = true;
            // 
            // gcCNRevNo
            // 
            resources.ApplyResources(gcCNRevNo, "gcCNRevNo");
            gcCNRevNo.FieldName = "REVISION_NO";
            gcCNRevNo.Name = "gcCNRevNo";
            gcCNRevNo.OptionsColumn.AllowEdit = false;
            gcCNRevNo.OptionsColumn.ReadOnly = true;
            // 
            // gcCNStatus
            // 
            resources.ApplyResources(gcCNStatus, "gcCNStatus");
            gcCNStatus.FieldName = "STATUS";
            gcCNStatus.Name = "gcCNStatus";
            gcCNStatus.OptionsColumn.AllowEdit = false;
            gcCNStatus.OptionsColumn.ReadOnly = true;
            // 
            // gcCnApprovedBy
            // 
            resources.ApplyResources(gcCnApprovedBy, "gcCnApprovedBy");
            gcCnApprovedBy.FieldName = "APPROVED_BY";
            gcCnApprovedBy.Name = "gcCnApprovedBy";
            gcCnApprovedBy.OptionsColumn.AllowEdit = false;
            gcCnApprovedBy.OptionsColumn.ReadOnly = true;
            // 
            // gcCnApprovedOn
            // 
            resources.ApplyResources(gcCnApprovedOn, "gcCnApprovedOn");
            gcCnApprovedOn.FieldName = "APPROVED_ON";
            gcCnApprovedOn.Name = "gcCnApprovedOn";
            gcCnApprovedOn.OptionsColumn.AllowEdit = false;
            gcCnApprovedOn.OptionsColumn.ReadOnly = true;
            // 
            // gcCNCRRefNo
            // 
            resources.ApplyResources(gcCNCRRefNo, "gcCNCRRefNo");
            gcCNCRRefNo.FieldName = "CR_REF_NO";
            gcCNCRRefNo.Name = "gcCNCRRefNo";
            gcCNCRRefNo.OptionsColumn.AllowEdit = false;
            gcCNCRRefNo.OptionsColumn.ReadOnly = true;
            // 
            // gridView7
            // 
            gridView7.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gdcProject });
            gridView7.GridControl = gridControl1;
            gridView7.Name = "gridView7";
            gridView7.OptionsBehavior.AutoPopulateColumns = false;
            gridView7.OptionsBehavior.Editable = false;
            gridView7.OptionsCustomization.AllowColumnMoving = false;
            gridView7.OptionsCustomization.AllowFilter = false;
            gridView7.OptionsDetail.ShowDetailTabs = false;
            gridView7.OptionsView.ShowGroupPanel = false;
            // 
            // gdcProject
            // 
            resources.ApplyResources(gdcProject, "gdcProject");
            gdcProject.FieldName = "Project";
            gdcProject.Name = "gdcProject";
            // 
            // btnOK
            // 
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.Name = "btnOK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // xtlProjects
            // 
            xtlProjects.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { tlcOrderID, tlcProjectID, tlcProjectName });
            resources.ApplyResources(xtlProjects, "xtlProjects");
            xtlProjects.Name = "xtlProjects";
            xtlProjects.OptionsMenu.EnableColumnMenu = false;
            xtlProjects.OptionsMenu.EnableFooterMenu = false;
            xtlProjects.OptionsView.ShowRoot = false;
            // 
            // tlcOrderID
            // 
            tlcOrderID.FieldName = "ORDER_ID";
            tlcOrderID.Name = "tlcOrderID";
            // 
            // tlcProjectID
            // 
            resources.ApplyResources(tlcProjectID, "tlcProjectID");
            tlcProjectID.FieldName = "ORDER_NO";
            tlcProjectID.Name = "tlcProjectID";
            tlcProjectID.OptionsColumn.AllowEdit = false;
            tlcProjectID.OptionsColumn.AllowMoveToCustomizationForm = false;
            tlcProjectID.OptionsColumn.AllowSort = false;
            tlcProjectID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcProjectName
            // 
            resources.ApplyResources(tlcProjectName, "tlcProjectName");
            tlcProjectName.FieldName = "ORDER_DESCRIPTION";
            tlcProjectName.Name = "tlcProjectName";
            tlcProjectName.OptionsColumn.AllowEdit = false;
            tlcProjectName.OptionsColumn.AllowMoveToCustomizationForm = false;
            tlcProjectName.OptionsColumn.AllowSort = false;
            tlcProjectName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // xtlTasks
            // 
            xtlTasks.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { tlcTaskID, tlcTaskName, tlcWBSRefNo, tlcStatus });
            resources.ApplyResources(xtlTasks, "xtlTasks");
            xtlTasks.Name = "xtlTasks";
            xtlTasks.OptionsMenu.EnableColumnMenu = false;
            xtlTasks.OptionsMenu.EnableFooterMenu = false;
            xtlTasks.OptionsView.ShowRoot = false;
            // 
            // tlcTaskID
            // 
            tlcTaskID.FieldName = "TASK_ID";
            tlcTaskID.Name = "tlcTaskID";
            // 
            // tlcTaskName
            // 
            resources.ApplyResources(tlcTaskName, "tlcTaskName");
            tlcTaskName.FieldName = "TASK_NAME";
            tlcTaskName.Name = "tlcTaskName";
            tlcTaskName.OptionsColumn.AllowEdit = false;
            tlcTaskName.OptionsColumn.AllowMoveToCustomizationForm = false;
            tlcTaskName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcWBSRefNo
            // 
            resources.ApplyResources(tlcWBSRefNo, "tlcWBSRefNo");
            tlcWBSRefNo.FieldName = "WBS_REF_NO";
            tlcWBSRefNo.Name = "tlcWBSRefNo";
            tlcWBSRefNo.OptionsColumn.AllowEdit = false;
            tlcWBSRefNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            tlcWBSRefNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcStatus
            // 
            tlcStatus.FieldName = "STATUS";
            resources.ApplyResources(tlcStatus, "tlcStatus");
            tlcStatus.Name = "tlcStatus";
            tlcStatus.OptionsColumn.AllowEdit = false;
            tlcStatus.OptionsColumn.AllowMoveToCustomizationForm = false;
            tlcStatus.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.panel1);
            groupBox1.Controls.Add(tsmUsageInformation);
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            groupBox1.Enter += new EventHandler(groupBox1_Enter);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(gridControl1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tsmUsageInformation
            // 
            tsmUsageInformation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsbOpen });
            resources.ApplyResources(tsmUsageInformation, "tsmUsageInformation");
            tsmUsageInformation.Name = "tsmUsageInformation";
            // 
            // tsbOpen
            // 
            tsbOpen.Image = global::Document.Properties.Resources.btnOpenForEdit2;
            resources.ApplyResources(tsbOpen, "tsbOpen");
            tsbOpen.Name = "tsbOpen";
            tsbOpen.Click += new EventHandler(tsbOpen_Click);
            // 
            // frmDocumentUsageInformation
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(groupBox1);
            Controls.Add(xtlProjects);
            Controls.Add(xtlTasks);
            Controls.Add(btnOK);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmDocumentUsageInformation";
            ShowInTaskbar = false;
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(frmDocumentUsageInformation_FormClosing);
            Load += new EventHandler(frmDocumentUsageInformation_Load);
            ((System.ComponentModel.ISupportInitialize)gridView8).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView9).EndInit();
            ((System.ComponentModel.ISupportInitialize)ricTaskStatus).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView10).EndInit();
            ((System.ComponentModel.ISupportInitialize)ricMailDirection).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView11).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)ricboIcon).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView2).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView3).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView4).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView5).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView6).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView12).EndInit();            
            ((System.ComponentModel.ISupportInitialize)gridView7).EndInit();            
            ((System.ComponentModel.ISupportInitialize)xtlProjects).EndInit();            
            ((System.ComponentModel.ISupportInitialize)xtlTasks).EndInit();            
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            tsmUsageInformation.ResumeLayout(false);
            tsmUsageInformation.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnOK;
        private DevExpress.XtraTreeList.TreeList xtlProjects;
        private DevExpress.XtraTreeList.TreeList xtlTasks;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOrderID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcProjectName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcProjectID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTaskName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWBSRefNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcStatus;
        private System.Windows.Forms.ImageList imglstCorr;
        internal System.Windows.Forms.ImageList imlTasks;
        private System.Windows.Forms.GroupBox groupBox1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView8;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView9;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView10;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView11;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView7;
        private DevExpress.XtraGrid.Columns.GridColumn gdcOrderId;
        private DevExpress.XtraGrid.Columns.GridColumn gdcOrderNo;
        private DevExpress.XtraGrid.Columns.GridColumn gdcOrderName;
        private DevExpress.XtraGrid.Columns.GridColumn gdcTaskId;
        private DevExpress.XtraGrid.Columns.GridColumn gdcStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gdcTaskName;
        private DevExpress.XtraGrid.Columns.GridColumn gdcWbsRefNo;
        private DevExpress.XtraGrid.Columns.GridColumn gdcWBSId;
        private DevExpress.XtraGrid.Columns.GridColumn gdcLinkType;
        private DevExpress.XtraGrid.Columns.GridColumn gdcGroupCaption;
        private DevExpress.XtraGrid.Columns.GridColumn gdcMailDirection;
        private DevExpress.XtraGrid.Columns.GridColumn gdcDocumentNo;
        private DevExpress.XtraGrid.Columns.GridColumn gdcDocId;
        private DevExpress.XtraGrid.Columns.GridColumn gdcSubject;
        private DevExpress.XtraGrid.Columns.GridColumn gdcReceivedDate;
        private DevExpress.XtraGrid.Columns.GridColumn gdcPartId;
        private DevExpress.XtraGrid.Columns.GridColumn gdcPartNo;
        private DevExpress.XtraGrid.Columns.GridColumn gdcPartDescr;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ricTaskStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ricMailDirection;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn gdcXIdocId;
        private DevExpress.XtraGrid.Columns.GridColumn gdcXDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn gdcDocDescr;
        private DevExpress.XtraGrid.Columns.GridColumn gdcBOMId;
        private DevExpress.XtraGrid.Columns.GridColumn gdcBomPartId;
        private DevExpress.XtraGrid.Columns.GridColumn gdcBomPartNo;
        private DevExpress.XtraGrid.Columns.GridColumn gdcBomPartDescr;
        private DevExpress.XtraGrid.Columns.GridColumn gdcBOMType;
        private DevExpress.XtraGrid.Columns.GridColumn gdcBOMGroup;
        private DevExpress.XtraGrid.Columns.GridColumn gdcBOMUsage;
        private DevExpress.XtraGrid.Columns.GridColumn gdcBOMStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gdcBOMRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn grvExpectedRecDate;
        private DevExpress.XtraGrid.Columns.GridColumn gvReplayRequired;
        private DevExpress.XtraGrid.Columns.GridColumn gvExpectedFrom;
        private DevExpress.XtraGrid.Columns.GridColumn grdType;
        private DevExpress.XtraGrid.Columns.GridColumn gvLetterDate;
        private DevExpress.XtraGrid.Columns.GridColumn gvtoberepliedby;
        private DevExpress.XtraGrid.Columns.GridColumn gvActualReplay;
        private DevExpress.XtraGrid.Columns.GridColumn gvReceiptDate;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
        private DevExpress.XtraGrid.Columns.GridColumn grdBOM_CATEGORY_ID;
        private DevExpress.XtraGrid.Columns.GridColumn gvIssueDate;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView5;
        private DevExpress.XtraGrid.Columns.GridColumn gcRefDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcRefDocDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcRefRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcRefSheetNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcRefIdocID;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
        private System.Windows.Forms.ImageList imlFileIcons;
        private DevExpress.XtraGrid.Columns.GridColumn gcIcons;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ricboIcon;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView6;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView12;
        private DevExpress.XtraGrid.Columns.GridColumn gcCrId;
        private DevExpress.XtraGrid.Columns.GridColumn gcCrRefNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcApprovedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcApprovedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcCNRefNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcCnId;
        private DevExpress.XtraGrid.Columns.GridColumn gcCnRefrNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcCNDocumentNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcCNRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcCNStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcCnApprovedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcCnApprovedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcCNCRRefNo;
        private System.Windows.Forms.ContextMenuStrip cmnuUsage;
        private System.Windows.Forms.ToolStripMenuItem tsmDetach;
        private DevExpress.XtraGrid.Columns.GridColumn gdcProject;
        private DevExpress.XtraGrid.Columns.GridColumn gdcRevisionNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gdTaskDocRevisionNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcPartDocRevisionNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gdXRefDocRevisionNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcBomDocRevisionNumber;
        private System.Windows.Forms.ToolStrip tsmUsageInformation;
        private System.Windows.Forms.ToolStripButton tsbOpen;
        private System.Windows.Forms.Panel panel1;
    }
}
