using System;
using System.Windows.Forms;

namespace Document
{
    public partial class frmMultipleReplace : Form
    {
        /// <summary>
        /// Check editors here store 1/0 rather than true/false, so bound data must use integers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMultipleReplace));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.SELECT_REPLACE_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ripDockReplace = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.DOC_NO_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DOC_DESCRIPTION_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.LINK_TYPE_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SelectFile = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ripbtnselectfile = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.grdAddAsFolder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiAddAsFolder = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.IDOC_ID_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ORIGINAL_F_NAME_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TASK_NAME_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.REPLACE_COMMENT_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TASK_ID_M = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUser_Revision_Number = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiInternal_Rev_No = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.grdMulTilpReplace = new DevExpress.XtraGrid.GridControl();
            this.conMnuDeleteEntry = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.TASK_ID_PA = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TASK_NAME_PA = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SELECT_STAGE_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ripbtnselectstage = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ROUTING_REQ_PA = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ripRoutRequiredTask = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.SELECT_ALL_DOC = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ripSelectDocOnTask = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.STAGE_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.COMMENT_ROUT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.REQ_ROUT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ALTER_DATE_ROUT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SUBJ_ROUT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiInternalRevNo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.richkSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.ribtnSelectFile = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.rpiAddFolder = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.ricboUserRevNo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.rpiAsAddFolder = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.richkSelect1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.ricboUserRevNo1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.ribtnSelectFile1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.rpiAsFolder = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.riChkRoute = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.riBtnStageSelection = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemButtonEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsBtnMatchingOption = new System.Windows.Forms.ToolStripButton();
            this.tsbtnSelectFolder = new System.Windows.Forms.ToolStripButton();
            this.tsBtnAutoLink = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnASFiles = new System.Windows.Forms.Button();
            this.txtChkInCmnts = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblResultCount = new System.Windows.Forms.Label();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.xtlMultipleReplace = new DevExpress.XtraTreeList.TreeList();
            this.SEL_REP = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.DOC_NOT = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.DOC_DESCRIPTIONT = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.LINK_TYPET = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.REPLACE_FILE_NAMET = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.IDOC_IDT = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ORIGINAL_F_NAMET = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.TASK_NAMET = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.REPLACE_COMMENTT = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.chkSelectAllT = new System.Windows.Forms.CheckBox();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.SELECT_REPLACE = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.bandedGridColumn1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.chkSelectAllRout = new System.Windows.Forms.CheckBox();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdAddFolder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdReplaceRelDocuments = new DevExpress.XtraGrid.GridControl();
            this.gvReplaceRelDocs = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSelect = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocumentnumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserRevisionNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSelectFile = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdAddAs = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReplaceComments = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLINK_TYPE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIDOC_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcREVISION_NO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcREV_SERIES_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDOC_STATUS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiChk = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.grdWSReplaceDocuments = new DevExpress.XtraGrid.GridControl();
            this.gridView5 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn21 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSend = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiSend = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumn22 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn23 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn24 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn25 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdAdAsFolder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdAAsFolder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn26 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn27 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn28 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserRevision_Number = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiInternalRev_No = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.riBtnStageSelection1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.ricmbInternalRevNo = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
            this.gvWSDocuments = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSelect1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocumentnumber1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocDescription1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserRevisionNumber1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSelectFile1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdAsFolder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFileName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReplaceComments1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRoute = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLINK_TYPE1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIDOC_ID1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcREV_SERIES_ID1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcREVISION_NO1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDOC_STATUS1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcStageSelection = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSTAGE_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCOMMENT_ROUT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcREQ_ROUT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcALTER_DATE_ROUT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSUBJ_ROUT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkAllRouteWsDoc = new System.Windows.Forms.CheckBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.chkSendNotifications = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripDockReplace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripbtnselectfile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAddAsFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiInternal_Rev_No)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMulTilpReplace)).BeginInit();
            this.conMnuDeleteEntry.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripbtnselectstage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripRoutRequiredTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripSelectDocOnTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiInternalRevNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribtnSelectFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAddFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboUserRevNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAsAddFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkSelect1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboUserRevNo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribtnSelectFile1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAsFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riChkRoute)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnStageSelection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlMultipleReplace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReplaceRelDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReplaceRelDocs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdWSReplaceDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiInternalRev_No)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnStageSelection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricmbInternalRevNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvWSDocuments)).BeginInit();
            this.SuspendLayout();
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.SELECT_REPLACE_M,
            this.DOC_NO_M,
            this.DOC_DESCRIPTION_M,
            this.LINK_TYPE_M,
            this.SelectFile,
            this.grdAddAsFolder,
            this.IDOC_ID_M,
            this.ORIGINAL_F_NAME_M,
            this.TASK_NAME_M,
            this.REPLACE_COMMENT_M,
            this.TASK_ID_M,
            this.gcUser_Revision_Number});
            this.gridView2.GridControl = this.grdMulTilpReplace;
            this.gridView2.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem((DevExpress.Data.SummaryItemType)(resources.GetObject("gridView2.GroupSummary")), resources.GetString("gridView2.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gridView2.GroupSummary2"))), resources.GetString("gridView2.GroupSummary3"))});
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsCustomization.AllowColumnMoving = false;
            this.gridView2.OptionsCustomization.AllowFilter = false;
            this.gridView2.OptionsFilter.ShowAllTableValuesInFilterPopup = true;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            this.gridView2.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView2_SelectionChanged);
            this.gridView2.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView2_FocusedRowChanged);
            this.gridView2.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.gridView2_FocusedColumnChanged);
            // 
            // SELECT_REPLACE_M
            // 
            resources.ApplyResources(this.SELECT_REPLACE_M, "SELECT_REPLACE_M");
            this.SELECT_REPLACE_M.ColumnEdit = this.ripDockReplace;
            this.SELECT_REPLACE_M.FieldName = "SELECT_REPLACE";
            this.SELECT_REPLACE_M.Name = "SELECT_REPLACE_M";
            this.SELECT_REPLACE_M.OptionsColumn.AllowMove = false;
            // 
            // ripDockReplace
            // 
            resources.ApplyResources(this.ripDockReplace, "ripDockReplace");
            this.ripDockReplace.Name = "ripDockReplace";
            this.ripDockReplace.ValueChecked = ((object)(1));
            this.ripDockReplace.ValueUnchecked = ((object)(0));
            // 
            // DOC_NO_M
            // 
            resources.ApplyResources(this.DOC_NO_M, "DOC_NO_M");
            this.DOC_NO_M.FieldName = "DOC_NO";
            this.DOC_NO_M.Name = "DOC_NO_M";
            this.DOC_NO_M.OptionsColumn.AllowEdit = false;
            this.DOC_NO_M.OptionsColumn.AllowMove = false;
            // 
            // DOC_DESCRIPTION_M
            // 
            resources.ApplyResources(this.DOC_DESCRIPTION_M, "DOC_DESCRIPTION_M");
            this.DOC_DESCRIPTION_M.FieldName = "DOC_DESCRIPTION";
            this.DOC_DESCRIPTION_M.Name = "DOC_DESCRIPTION_M";
            this.DOC_DESCRIPTION_M.OptionsColumn.AllowEdit = false;
            this.DOC_DESCRIPTION_M.OptionsColumn.AllowMove = false;
            // 
            // LINK_TYPE_M
            // 
            resources.ApplyResources(this.LINK_TYPE_M, "LINK_TYPE_M");
            this.LINK_TYPE_M.FieldName = "LINK_TYPE";
            this.LINK_TYPE_M.Name = "LINK_TYPE_M";
            this.LINK_TYPE_M.OptionsColumn.AllowEdit = false;
            this.LINK_TYPE_M.OptionsColumn.AllowMove = false;
            // 
            // SelectFile
            // 
            resources.ApplyResources(this.SelectFile, "SelectFile");
            this.SelectFile.ColumnEdit = this.ripbtnselectfile;
            this.SelectFile.FieldName = "REPLACE_FILE_NAME";
            this.SelectFile.Name = "SelectFile";
            this.SelectFile.OptionsColumn.AllowMove = false;
            // 
            // ripbtnselectfile
            // 
            resources.ApplyResources(this.ripbtnselectfile, "ripbtnselectfile");
            this.ripbtnselectfile.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ripbtnselectfile.Name = "ripbtnselectfile";
            this.ripbtnselectfile.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ripbtnselectfile_ButtonClick_1);
            // 
            // grdAddAsFolder
            // 
            resources.ApplyResources(this.grdAddAsFolder, "grdAddAsFolder");
            this.grdAddAsFolder.ColumnEdit = this.rpiAddAsFolder;
            this.grdAddAsFolder.FieldName = "FILE_COMPOSITION";
            this.grdAddAsFolder.Name = "grdAddAsFolder";
            this.grdAddAsFolder.OptionsColumn.AllowMove = false;
            // 
            // rpiAddAsFolder
            // 
            resources.ApplyResources(this.rpiAddAsFolder, "rpiAddAsFolder");
            this.rpiAddAsFolder.Name = "rpiAddAsFolder";
            this.rpiAddAsFolder.ValueChecked = ((object)(1));
            this.rpiAddAsFolder.ValueUnchecked = ((object)(0));
            // 
            // IDOC_ID_M
            // 
            resources.ApplyResources(this.IDOC_ID_M, "IDOC_ID_M");
            this.IDOC_ID_M.FieldName = "IDOC_ID";
            this.IDOC_ID_M.Name = "IDOC_ID_M";
            this.IDOC_ID_M.OptionsColumn.AllowEdit = false;
            this.IDOC_ID_M.OptionsColumn.AllowMove = false;
            // 
            // ORIGINAL_F_NAME_M
            // 
            resources.ApplyResources(this.ORIGINAL_F_NAME_M, "ORIGINAL_F_NAME_M");
            this.ORIGINAL_F_NAME_M.FieldName = "ORIGINAL_F_NAME";
            this.ORIGINAL_F_NAME_M.Name = "ORIGINAL_F_NAME_M";
            this.ORIGINAL_F_NAME_M.OptionsColumn.AllowEdit = false;
            this.ORIGINAL_F_NAME_M.OptionsColumn.AllowMove = false;
            // 
            // TASK_NAME_M
            // 
            resources.ApplyResources(this.TASK_NAME_M, "TASK_NAME_M");
            this.TASK_NAME_M.FieldName = "TASK_NAME";
            this.TASK_NAME_M.Name = "TASK_NAME_M";
            this.TASK_NAME_M.OptionsColumn.AllowEdit = false;
            this.TASK_NAME_M.OptionsColumn.AllowMove = false;
            // 
            // REPLACE_COMMENT_M
            // 
            resources.ApplyResources(this.REPLACE_COMMENT_M, "REPLACE_COMMENT_M");
            this.REPLACE_COMMENT_M.FieldName = "REPLACE_COMMENT";
            this.REPLACE_COMMENT_M.Name = "REPLACE_COMMENT_M";
            this.REPLACE_COMMENT_M.OptionsColumn.AllowMove = false;
            // 
            // TASK_ID_M
            // 
            resources.ApplyResources(this.TASK_ID_M, "TASK_ID_M");
            this.TASK_ID_M.FieldName = "TASK_ID";
            this.TASK_ID_M.Name = "TASK_ID_M";
            this.TASK_ID_M.OptionsColumn.AllowEdit = false;
            this.TASK_ID_M.OptionsColumn.AllowMove = false;
            // 
            // gcUser_Revision_Number
            // 
            resources.ApplyResources(this.gcUser_Revision_Number, "gcUser_Revision_Number");
            this.gcUser_Revision_Number.ColumnEdit = this.rpiInternal_Rev_No;
            this.gcUser_Revision_Number.FieldName = "REV_NO_VALUE";
            this.gcUser_Revision_Number.Name = "gcUser_Revision_Number";
            // 
            // rpiInternal_Rev_No
            // 
            resources.ApplyResources(this.rpiInternal_Rev_No, "rpiInternal_Rev_No");
            this.rpiInternal_Rev_No.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiInternal_Rev_No.Buttons"))))});
            this.rpiInternal_Rev_No.Name = "rpiInternal_Rev_No";
            // 
            // grdMulTilpReplace
            // 
            this.grdMulTilpReplace.ContextMenuStrip = this.conMnuDeleteEntry;
            gridLevelNode1.LevelTemplate = this.gridView2;
            gridLevelNode1.RelationName = "Document(s)";
            this.grdMulTilpReplace.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            resources.ApplyResources(this.grdMulTilpReplace, "grdMulTilpReplace");
            this.grdMulTilpReplace.MainView = this.gridView1;
            this.grdMulTilpReplace.Name = "grdMulTilpReplace";
            this.grdMulTilpReplace.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiInternalRevNo,
            this.rpiInternal_Rev_No});
            this.grdMulTilpReplace.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gridView2});
            this.grdMulTilpReplace.Click += new System.EventHandler(this.grdMulTilpReplace_Click);
            // 
            // conMnuDeleteEntry
            // 
            this.conMnuDeleteEntry.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmDelete});
            this.conMnuDeleteEntry.Name = "conMnuDeleteEntry";
            resources.ApplyResources(this.conMnuDeleteEntry, "conMnuDeleteEntry");
            this.conMnuDeleteEntry.Opening += new System.ComponentModel.CancelEventHandler(this.conMnuDeleteEntry_Opening);
            // 
            // tsmDelete
            // 
            this.tsmDelete.Image = global::Document.Properties.Resources.Delete;
            this.tsmDelete.Name = "tsmDelete";
            resources.ApplyResources(this.tsmDelete, "tsmDelete");
            this.tsmDelete.Click += new System.EventHandler(this.tsmDelete_Click);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.TASK_ID_PA,
            this.TASK_NAME_PA,
            this.SELECT_STAGE_NAME,
            this.ROUTING_REQ_PA,
            this.SELECT_ALL_DOC,
            this.STAGE_ID,
            this.COMMENT_ROUT,
            this.REQ_ROUT,
            this.ALTER_DATE_ROUT,
            this.SUBJ_ROUT});
            this.gridView1.GridControl = this.grdMulTilpReplace;
            resources.ApplyResources(this.gridView1, "gridView1");
            this.gridView1.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem((DevExpress.Data.SummaryItemType)(resources.GetObject("gridView1.GroupSummary")), resources.GetString("gridView1.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gridView1.GroupSummary2"))), resources.GetString("gridView1.GroupSummary3"))});
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // TASK_ID_PA
            // 
            resources.ApplyResources(this.TASK_ID_PA, "TASK_ID_PA");
            this.TASK_ID_PA.FieldName = "TASK_ID";
            this.TASK_ID_PA.Name = "TASK_ID_PA";
            this.TASK_ID_PA.OptionsColumn.AllowMove = false;
            this.TASK_ID_PA.OptionsColumn.AllowSize = false;
            // 
            // TASK_NAME_PA
            // 
            resources.ApplyResources(this.TASK_NAME_PA, "TASK_NAME_PA");
            this.TASK_NAME_PA.FieldName = "TASK_NAME";
            this.TASK_NAME_PA.Name = "TASK_NAME_PA";
            this.TASK_NAME_PA.OptionsColumn.AllowEdit = false;
            this.TASK_NAME_PA.OptionsColumn.AllowMove = false;
            this.TASK_NAME_PA.OptionsColumn.AllowSize = false;
            // 
            // SELECT_STAGE_NAME
            // 
            resources.ApplyResources(this.SELECT_STAGE_NAME, "SELECT_STAGE_NAME");
            this.SELECT_STAGE_NAME.ColumnEdit = this.ripbtnselectstage;
            this.SELECT_STAGE_NAME.FieldName = "SELECT_STAGE_NAME";
            this.SELECT_STAGE_NAME.Name = "SELECT_STAGE_NAME";
            this.SELECT_STAGE_NAME.OptionsColumn.AllowSize = false;
            // 
            // ripbtnselectstage
            // 
            resources.ApplyResources(this.ripbtnselectstage, "ripbtnselectstage");
            this.ripbtnselectstage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ripbtnselectstage.Name = "ripbtnselectstage";
            this.ripbtnselectstage.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ripbtnselectstage_ButtonClick_1);
            // 
            // ROUTING_REQ_PA
            // 
            resources.ApplyResources(this.ROUTING_REQ_PA, "ROUTING_REQ_PA");
            this.ROUTING_REQ_PA.ColumnEdit = this.ripRoutRequiredTask;
            this.ROUTING_REQ_PA.FieldName = "ROUTING_REQ";
            this.ROUTING_REQ_PA.Name = "ROUTING_REQ_PA";
            this.ROUTING_REQ_PA.OptionsColumn.AllowSize = false;
            // 
            // ripRoutRequiredTask
            // 
            resources.ApplyResources(this.ripRoutRequiredTask, "ripRoutRequiredTask");
            this.ripRoutRequiredTask.Name = "ripRoutRequiredTask";
            this.ripRoutRequiredTask.ValueChecked = ((object)(1));
            this.ripRoutRequiredTask.ValueUnchecked = ((object)(0));
            // 
            // SELECT_ALL_DOC
            // 
            resources.ApplyResources(this.SELECT_ALL_DOC, "SELECT_ALL_DOC");
            this.SELECT_ALL_DOC.ColumnEdit = this.ripSelectDocOnTask;
            this.SELECT_ALL_DOC.FieldName = "SELECT_ALL_DOC";
            this.SELECT_ALL_DOC.Name = "SELECT_ALL_DOC";
            this.SELECT_ALL_DOC.OptionsColumn.AllowMove = false;
            this.SELECT_ALL_DOC.OptionsColumn.AllowSize = false;
            // 
            // ripSelectDocOnTask
            // 
            resources.ApplyResources(this.ripSelectDocOnTask, "ripSelectDocOnTask");
            this.ripSelectDocOnTask.Name = "ripSelectDocOnTask";
            this.ripSelectDocOnTask.ValueChecked = ((object)(1));
            this.ripSelectDocOnTask.ValueUnchecked = ((object)(0));
            // 
            // STAGE_ID
            // 
            resources.ApplyResources(this.STAGE_ID, "STAGE_ID");
            this.STAGE_ID.FieldName = "STAGE_ID";
            this.STAGE_ID.Name = "STAGE_ID";
            this.STAGE_ID.OptionsColumn.AllowMove = false;
            this.STAGE_ID.OptionsColumn.AllowSize = false;
            // 
            // COMMENT_ROUT
            // 
            resources.ApplyResources(this.COMMENT_ROUT, "COMMENT_ROUT");
            this.COMMENT_ROUT.FieldName = "COMMENT_ROUT";
            this.COMMENT_ROUT.Name = "COMMENT_ROUT";
            this.COMMENT_ROUT.OptionsColumn.AllowSize = false;
            // 
            // REQ_ROUT
            // 
            resources.ApplyResources(this.REQ_ROUT, "REQ_ROUT");
            this.REQ_ROUT.FieldName = "REQ_ROUT";
            this.REQ_ROUT.Name = "REQ_ROUT";
            this.REQ_ROUT.OptionsColumn.AllowMove = false;
            this.REQ_ROUT.OptionsColumn.AllowSize = false;
            // 
            // ALTER_DATE_ROUT
            // 
            resources.ApplyResources(this.ALTER_DATE_ROUT, "ALTER_DATE_ROUT");
            this.ALTER_DATE_ROUT.FieldName = "ALTER_DATE_ROUT";
            this.ALTER_DATE_ROUT.Name = "ALTER_DATE_ROUT";
            this.ALTER_DATE_ROUT.OptionsColumn.AllowMove = false;
            this.ALTER_DATE_ROUT.OptionsColumn.AllowSize = false;
            // 
            // SUBJ_ROUT
            // 
            resources.ApplyResources(this.SUBJ_ROUT, "SUBJ_ROUT");
            this.SUBJ_ROUT.FieldName = "SUBJ_ROUT";
            this.SUBJ_ROUT.Name = "SUBJ_ROUT";
            this.SUBJ_ROUT.OptionsColumn.AllowMove = false;
            this.SUBJ_ROUT.OptionsColumn.AllowSize = false;
            // 
            // rpiInternalRevNo
            // 
            resources.ApplyResources(this.rpiInternalRevNo, "rpiInternalRevNo");
            this.rpiInternalRevNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiInternalRevNo.Buttons"))))});
            this.rpiInternalRevNo.Name = "rpiInternalRevNo";
            // 
            // richkSelect
            // 
            resources.ApplyResources(this.richkSelect, "richkSelect");
            this.richkSelect.Name = "richkSelect";
            this.richkSelect.ValueChecked = ((object)(1));
            this.richkSelect.ValueUnchecked = ((object)(0));
            // 
            // ribtnSelectFile
            // 
            resources.ApplyResources(this.ribtnSelectFile, "ribtnSelectFile");
            this.ribtnSelectFile.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ribtnSelectFile.Name = "ribtnSelectFile";
            this.ribtnSelectFile.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribtnSelectFile_ButtonClick);
            // 
            // rpiAddFolder
            // 
            resources.ApplyResources(this.rpiAddFolder, "rpiAddFolder");
            this.rpiAddFolder.Name = "rpiAddFolder";
            this.rpiAddFolder.ValueChecked = ((object)(1));
            this.rpiAddFolder.ValueUnchecked = ((object)(0));
            // 
            // ricboUserRevNo
            // 
            resources.ApplyResources(this.ricboUserRevNo, "ricboUserRevNo");
            this.ricboUserRevNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricboUserRevNo.Buttons"))))});
            this.ricboUserRevNo.Name = "ricboUserRevNo";
            this.ricboUserRevNo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // rpiAsAddFolder
            // 
            resources.ApplyResources(this.rpiAsAddFolder, "rpiAsAddFolder");
            this.rpiAsAddFolder.Name = "rpiAsAddFolder";
            this.rpiAsAddFolder.ValueChecked = ((object)(1));
            this.rpiAsAddFolder.ValueUnchecked = ((object)(0));
            // 
            // richkSelect1
            // 
            resources.ApplyResources(this.richkSelect1, "richkSelect1");
            this.richkSelect1.Name = "richkSelect1";
            this.richkSelect1.ValueChecked = ((object)(1));
            this.richkSelect1.ValueUnchecked = ((object)(0));
            // 
            // ricboUserRevNo1
            // 
            resources.ApplyResources(this.ricboUserRevNo1, "ricboUserRevNo1");
            this.ricboUserRevNo1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricboUserRevNo1.Buttons"))))});
            this.ricboUserRevNo1.Name = "ricboUserRevNo1";
            this.ricboUserRevNo1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // ribtnSelectFile1
            // 
            resources.ApplyResources(this.ribtnSelectFile1, "ribtnSelectFile1");
            this.ribtnSelectFile1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ribtnSelectFile1.Name = "ribtnSelectFile1";
            this.ribtnSelectFile1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ribtnSelectFile1_ButtonClick);
            // 
            // rpiAsFolder
            // 
            resources.ApplyResources(this.rpiAsFolder, "rpiAsFolder");
            this.rpiAsFolder.Name = "rpiAsFolder";
            this.rpiAsFolder.ValueChecked = ((object)(1));
            this.rpiAsFolder.ValueUnchecked = ((object)(0));
            // 
            // riChkRoute
            // 
            resources.ApplyResources(this.riChkRoute, "riChkRoute");
            this.riChkRoute.Name = "riChkRoute";
            this.riChkRoute.ValueChecked = ((object)(1));
            this.riChkRoute.ValueUnchecked = ((object)(0));
            // 
            // riBtnStageSelection
            // 
            resources.ApplyResources(this.riBtnStageSelection, "riBtnStageSelection");
            this.riBtnStageSelection.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnStageSelection.Name = "riBtnStageSelection";
            // 
            // repositoryItemCheckEdit2
            // 
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // repositoryItemButtonEdit2
            // 
            this.repositoryItemButtonEdit2.Name = "repositoryItemButtonEdit2";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnMatchingOption,
            this.tsbtnSelectFolder,
            this.tsBtnAutoLink,
            this.tsbHelp});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // tsBtnMatchingOption
            // 
            resources.ApplyResources(this.tsBtnMatchingOption, "tsBtnMatchingOption");
            this.tsBtnMatchingOption.Name = "tsBtnMatchingOption";
            this.tsBtnMatchingOption.Click += new System.EventHandler(this.tsBtnMatchingOption_Click);
            // 
            // tsbtnSelectFolder
            // 
            resources.ApplyResources(this.tsbtnSelectFolder, "tsbtnSelectFolder");
            this.tsbtnSelectFolder.Name = "tsbtnSelectFolder";
            this.tsbtnSelectFolder.Click += new System.EventHandler(this.tsbtnSelectFolder_Click);
            // 
            // tsBtnAutoLink
            // 
            resources.ApplyResources(this.tsBtnAutoLink, "tsBtnAutoLink");
            this.tsBtnAutoLink.Name = "tsBtnAutoLink";
            this.tsBtnAutoLink.Click += new System.EventHandler(this.tsBtnAutoLink_Click);
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnASFiles);
            this.groupBox1.Controls.Add(this.txtChkInCmnts);
            this.groupBox1.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // btnASFiles
            // 
            resources.ApplyResources(this.btnASFiles, "btnASFiles");
            this.btnASFiles.Name = "btnASFiles";
            this.btnASFiles.UseVisualStyleBackColor = true;
            this.btnASFiles.Click += new System.EventHandler(this.btnASFiles_Click);
            // 
            // txtChkInCmnts
            // 
            resources.ApplyResources(this.txtChkInCmnts, "txtChkInCmnts");
            this.txtChkInCmnts.Name = "txtChkInCmnts";
            this.txtChkInCmnts.TextChanged += new System.EventHandler(this.txtChkInCmnts_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lblResultCount
            // 
            resources.ApplyResources(this.lblResultCount, "lblResultCount");
            this.lblResultCount.Name = "lblResultCount";
            // 
            // chkSelectAll
            // 
            resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            this.chkSelectAll.CheckStateChanged += new System.EventHandler(this.chkSelectAll_CheckStateChanged);
            // 
            // xtlMultipleReplace
            // 
            this.xtlMultipleReplace.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.SEL_REP,
            this.DOC_NOT,
            this.DOC_DESCRIPTIONT,
            this.LINK_TYPET,
            this.REPLACE_FILE_NAMET,
            this.IDOC_IDT,
            this.ORIGINAL_F_NAMET,
            this.TASK_NAMET,
            this.REPLACE_COMMENTT});
            resources.ApplyResources(this.xtlMultipleReplace, "xtlMultipleReplace");
            this.xtlMultipleReplace.Name = "xtlMultipleReplace";
            // 
            // SEL_REP
            // 
            resources.ApplyResources(this.SEL_REP, "SEL_REP");
            this.SEL_REP.FieldName = "SELECT_REPLACE";
            this.SEL_REP.Name = "SEL_REP";
            this.SEL_REP.OptionsColumn.AllowMove = false;
            this.SEL_REP.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // DOC_NOT
            // 
            resources.ApplyResources(this.DOC_NOT, "DOC_NOT");
            this.DOC_NOT.FieldName = "DOC_NO";
            this.DOC_NOT.Name = "DOC_NOT";
            this.DOC_NOT.OptionsColumn.AllowEdit = false;
            this.DOC_NOT.OptionsColumn.AllowMove = false;
            this.DOC_NOT.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // DOC_DESCRIPTIONT
            // 
            resources.ApplyResources(this.DOC_DESCRIPTIONT, "DOC_DESCRIPTIONT");
            this.DOC_DESCRIPTIONT.FieldName = "DOC_DESCRIPTION";
            this.DOC_DESCRIPTIONT.Name = "DOC_DESCRIPTIONT";
            this.DOC_DESCRIPTIONT.OptionsColumn.AllowEdit = false;
            this.DOC_DESCRIPTIONT.OptionsColumn.AllowMove = false;
            this.DOC_DESCRIPTIONT.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // LINK_TYPET
            // 
            resources.ApplyResources(this.LINK_TYPET, "LINK_TYPET");
            this.LINK_TYPET.FieldName = "LINK_TYPE";
            this.LINK_TYPET.Name = "LINK_TYPET";
            this.LINK_TYPET.OptionsColumn.AllowEdit = false;
            this.LINK_TYPET.OptionsColumn.AllowMove = false;
            this.LINK_TYPET.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // REPLACE_FILE_NAMET
            // 
            resources.ApplyResources(this.REPLACE_FILE_NAMET, "REPLACE_FILE_NAMET");
            this.REPLACE_FILE_NAMET.FieldName = "REPLACE_FILE_NAME";
            this.REPLACE_FILE_NAMET.Name = "REPLACE_FILE_NAMET";
            this.REPLACE_FILE_NAMET.OptionsColumn.AllowMove = false;
            this.REPLACE_FILE_NAMET.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // IDOC_IDT
            // 
            resources.ApplyResources(this.IDOC_IDT, "IDOC_IDT");
            this.IDOC_IDT.FieldName = "IDOC_ID";
            this.IDOC_IDT.Name = "IDOC_IDT";
            this.IDOC_IDT.OptionsColumn.AllowEdit = false;
            this.IDOC_IDT.OptionsColumn.AllowMove = false;
            this.IDOC_IDT.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // ORIGINAL_F_NAMET
            // 
            resources.ApplyResources(this.ORIGINAL_F_NAMET, "ORIGINAL_F_NAMET");
            this.ORIGINAL_F_NAMET.FieldName = "ORIGINAL_F_NAME";
            this.ORIGINAL_F_NAMET.Name = "ORIGINAL_F_NAMET";
            this.ORIGINAL_F_NAMET.OptionsColumn.AllowEdit = false;
            this.ORIGINAL_F_NAMET.OptionsColumn.AllowMove = false;
            this.ORIGINAL_F_NAMET.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // TASK_NAMET
            // 
            resources.ApplyResources(this.TASK_NAMET, "TASK_NAMET");
            this.TASK_NAMET.FieldName = "TASK_NAME";
            this.TASK_NAMET.Name = "TASK_NAMET";
            this.TASK_NAMET.OptionsColumn.AllowEdit = false;
            this.TASK_NAMET.OptionsColumn.AllowMove = false;
            this.TASK_NAMET.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // REPLACE_COMMENTT
            // 
            resources.ApplyResources(this.REPLACE_COMMENTT, "REPLACE_COMMENTT");
            this.REPLACE_COMMENTT.FieldName = "REPLACE_COMMENT";
            this.REPLACE_COMMENTT.Name = "REPLACE_COMMENTT";
            this.REPLACE_COMMENTT.OptionsColumn.AllowMove = false;
            this.REPLACE_COMMENTT.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // chkSelectAllT
            // 
            resources.ApplyResources(this.chkSelectAllT, "chkSelectAllT");
            this.chkSelectAllT.Name = "chkSelectAllT";
            this.chkSelectAllT.UseVisualStyleBackColor = true;
            this.chkSelectAllT.CheckStateChanged += new System.EventHandler(this.chkSelectAllT_CheckStateChanged);
            // 
            // gridBand1
            // 
            resources.ApplyResources(this.gridBand1, "gridBand1");
            // 
            // SELECT_REPLACE
            // 
            resources.ApplyResources(this.SELECT_REPLACE, "SELECT_REPLACE");
            this.SELECT_REPLACE.FieldName = "SELECT_REPLACE";
            this.SELECT_REPLACE.MinWidth = 65;
            this.SELECT_REPLACE.Name = "SELECT_REPLACE";
            this.SELECT_REPLACE.OptionsColumn.AllowMove = false;
            this.SELECT_REPLACE.OptionsColumn.AllowSize = false;
            this.SELECT_REPLACE.OptionsColumn.FixedWidth = true;
            this.SELECT_REPLACE.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // bandedGridColumn1
            // 
            this.bandedGridColumn1.Name = "bandedGridColumn1";
            // 
            // chkSelectAllRout
            // 
            resources.ApplyResources(this.chkSelectAllRout, "chkSelectAllRout");
            this.chkSelectAllRout.Name = "chkSelectAllRout";
            this.chkSelectAllRout.UseVisualStyleBackColor = true;
            this.chkSelectAllRout.CheckStateChanged += new System.EventHandler(this.chkSelectAllRout_CheckStateChanged);
            // 
            // gridView3
            // 
            this.gridView3.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4,
            this.gridColumn5,
            this.grdAddFolder,
            this.gridColumn6,
            this.gridColumn7,
            this.gridColumn9});
            this.gridView3.GridControl = this.grdReplaceRelDocuments;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsFilter.ShowAllTableValuesInFilterPopup = true;
            this.gridView3.OptionsView.ShowDetailButtons = false;
            this.gridView3.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.ColumnEdit = this.richkSelect;
            this.gridColumn1.FieldName = "SELECT_REPLACE";
            this.gridColumn1.Name = "gridColumn1";
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "DOC_NO";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn3
            // 
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.FieldName = "DOC_DESCRIPTION";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "LINK_TYPE";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn5
            // 
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.ColumnEdit = this.ribtnSelectFile;
            this.gridColumn5.FieldName = "REPLACE_FILE_NAME";
            this.gridColumn5.Name = "gridColumn5";
            // 
            // grdAddFolder
            // 
            resources.ApplyResources(this.grdAddFolder, "grdAddFolder");
            this.grdAddFolder.ColumnEdit = this.rpiAddFolder;
            this.grdAddFolder.FieldName = "FILE_COMPOSITION";
            this.grdAddFolder.Name = "grdAddFolder";
            // 
            // gridColumn6
            // 
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.FieldName = "IDOC_ID";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn7
            // 
            resources.ApplyResources(this.gridColumn7, "gridColumn7");
            this.gridColumn7.FieldName = "ORIGINAL_F_NAME";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn9
            // 
            resources.ApplyResources(this.gridColumn9, "gridColumn9");
            this.gridColumn9.FieldName = "REPLACE_COMMENT";
            this.gridColumn9.Name = "gridColumn9";
            // 
            // grdReplaceRelDocuments
            // 
            this.grdReplaceRelDocuments.ContextMenuStrip = this.conMnuDeleteEntry;
            resources.ApplyResources(this.grdReplaceRelDocuments, "grdReplaceRelDocuments");
            this.grdReplaceRelDocuments.MainView = this.gvReplaceRelDocs;
            this.grdReplaceRelDocuments.Name = "grdReplaceRelDocuments";
            this.grdReplaceRelDocuments.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiChk});
            this.grdReplaceRelDocuments.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvReplaceRelDocs,
            this.gridView3});
            // 
            // gvReplaceRelDocs
            // 
            this.gvReplaceRelDocs.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSelect,
            this.gcDocumentnumber,
            this.gcDocDescription,
            this.gcUserRevisionNumber,
            this.gcSelectFile,
            this.grdAddAs,
            this.gcFileName,
            this.gcReplaceComments,
            this.gcLINK_TYPE,
            this.gcIDOC_ID,
            this.gcREVISION_NO,
            this.gcREV_SERIES_ID,
            this.gcDOC_STATUS});
            this.gvReplaceRelDocs.GridControl = this.grdReplaceRelDocuments;
            this.gvReplaceRelDocs.Name = "gvReplaceRelDocs";
            this.gvReplaceRelDocs.OptionsView.ColumnAutoWidth = false;
            this.gvReplaceRelDocs.OptionsView.ShowGroupPanel = false;
            this.gvReplaceRelDocs.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvReplaceRelDocs_SelectionChanged);
            this.gvReplaceRelDocs.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvReplaceRelDocs_FocusedRowChanged);
            this.gvReplaceRelDocs.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.gvReplaceRelDocs_FocusedColumnChanged);
            this.gvReplaceRelDocs.LostFocus += new System.EventHandler(this.gvReplaceRelDocs_LostFocus);
            // 
            // gcSelect
            // 
            resources.ApplyResources(this.gcSelect, "gcSelect");
            this.gcSelect.ColumnEdit = this.richkSelect;
            this.gcSelect.FieldName = "SELECT_REPLACE";
            this.gcSelect.Name = "gcSelect";
            this.gcSelect.OptionsColumn.AllowMove = false;
            this.gcSelect.OptionsColumn.AllowSize = false;
            // 
            // gcDocumentnumber
            // 
            resources.ApplyResources(this.gcDocumentnumber, "gcDocumentnumber");
            this.gcDocumentnumber.FieldName = "DOC_NO";
            this.gcDocumentnumber.Name = "gcDocumentnumber";
            this.gcDocumentnumber.OptionsColumn.AllowEdit = false;
            this.gcDocumentnumber.OptionsColumn.AllowMove = false;
            // 
            // gcDocDescription
            // 
            resources.ApplyResources(this.gcDocDescription, "gcDocDescription");
            this.gcDocDescription.FieldName = "DOC_DESCRIPTION";
            this.gcDocDescription.Name = "gcDocDescription";
            this.gcDocDescription.OptionsColumn.AllowEdit = false;
            // 
            // gcUserRevisionNumber
            // 
            resources.ApplyResources(this.gcUserRevisionNumber, "gcUserRevisionNumber");
            this.gcUserRevisionNumber.ColumnEdit = this.rpiInternalRevNo;
            this.gcUserRevisionNumber.FieldName = "REV_NO_VALUE";
            this.gcUserRevisionNumber.Name = "gcUserRevisionNumber";
            // 
            // gcSelectFile
            // 
            resources.ApplyResources(this.gcSelectFile, "gcSelectFile");
            this.gcSelectFile.ColumnEdit = this.ribtnSelectFile;
            this.gcSelectFile.FieldName = "REPLACE_FILE_NAME";
            this.gcSelectFile.Name = "gcSelectFile";
            this.gcSelectFile.OptionsColumn.ReadOnly = true;
            // 
            // grdAddAs
            // 
            resources.ApplyResources(this.grdAddAs, "grdAddAs");
            this.grdAddAs.ColumnEdit = this.rpiAsAddFolder;
            this.grdAddAs.FieldName = "FILE_COMPOSITION";
            this.grdAddAs.Name = "grdAddAs";
            // 
            // gcFileName
            // 
            resources.ApplyResources(this.gcFileName, "gcFileName");
            this.gcFileName.FieldName = "ORIGINAL_F_NAME";
            this.gcFileName.Name = "gcFileName";
            this.gcFileName.OptionsColumn.AllowEdit = false;
            // 
            // gcReplaceComments
            // 
            resources.ApplyResources(this.gcReplaceComments, "gcReplaceComments");
            this.gcReplaceComments.FieldName = "REPLACE_COMMENT";
            this.gcReplaceComments.Name = "gcReplaceComments";
            this.gcReplaceComments.OptionsColumn.AllowEdit = false;
            // 
            // gcLINK_TYPE
            // 
            resources.ApplyResources(this.gcLINK_TYPE, "gcLINK_TYPE");
            this.gcLINK_TYPE.FieldName = "LINK_TYPE";
            this.gcLINK_TYPE.Name = "gcLINK_TYPE";
            this.gcLINK_TYPE.OptionsColumn.AllowMove = false;
            // 
            // gcIDOC_ID
            // 
            resources.ApplyResources(this.gcIDOC_ID, "gcIDOC_ID");
            this.gcIDOC_ID.FieldName = "IDOC_ID";
            this.gcIDOC_ID.Name = "gcIDOC_ID";
            this.gcIDOC_ID.OptionsColumn.AllowMove = false;
            // 
            // gcREVISION_NO
            // 
            resources.ApplyResources(this.gcREVISION_NO, "gcREVISION_NO");
            this.gcREVISION_NO.FieldName = "INT_REV_NO";
            this.gcREVISION_NO.Name = "gcREVISION_NO";
            this.gcREVISION_NO.OptionsColumn.AllowMove = false;
            // 
            // gcREV_SERIES_ID
            // 
            resources.ApplyResources(this.gcREV_SERIES_ID, "gcREV_SERIES_ID");
            this.gcREV_SERIES_ID.FieldName = "REV_SERIES_ID";
            this.gcREV_SERIES_ID.Name = "gcREV_SERIES_ID";
            this.gcREV_SERIES_ID.OptionsColumn.AllowMove = false;
            // 
            // gcDOC_STATUS
            // 
            resources.ApplyResources(this.gcDOC_STATUS, "gcDOC_STATUS");
            this.gcDOC_STATUS.FieldName = "DOC_STATUS";
            this.gcDOC_STATUS.Name = "gcDOC_STATUS";
            this.gcDOC_STATUS.OptionsColumn.AllowMove = false;
            // 
            // rpiChk
            // 
            resources.ApplyResources(this.rpiChk, "rpiChk");
            this.rpiChk.Name = "rpiChk";
            this.rpiChk.ValueChecked = ((object)(1));
            this.rpiChk.ValueUnchecked = ((object)(0));
            // 
            // grdWSReplaceDocuments
            // 
            this.grdWSReplaceDocuments.ContextMenuStrip = this.conMnuDeleteEntry;
            gridLevelNode2.RelationName = "Level1";
            this.grdWSReplaceDocuments.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode2});
            resources.ApplyResources(this.grdWSReplaceDocuments, "grdWSReplaceDocuments");
            this.grdWSReplaceDocuments.MainView = this.gridView5;
            this.grdWSReplaceDocuments.Name = "grdWSReplaceDocuments";
            this.grdWSReplaceDocuments.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riBtnStageSelection1,
            this.ricmbInternalRevNo,
            this.rpiSend,
            this.rpiInternalRev_No});
            this.grdWSReplaceDocuments.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView5,
            this.gvWSDocuments});
            this.grdWSReplaceDocuments.Click += new System.EventHandler(this.grdWSReplaceDocuments_Click);
            // 
            // gridView5
            // 
            this.gridView5.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn21,
            this.gcSend,
            this.gridColumn22,
            this.gridColumn23,
            this.gridColumn24,
            this.gridColumn25,
            this.grdAdAsFolder,
            this.grdAAsFolder,
            this.gridColumn26,
            this.gridColumn27,
            this.gridColumn28,
            this.gcUserRevision_Number});
            this.gridView5.GridControl = this.grdWSReplaceDocuments;
            this.gridView5.Name = "gridView5";
            this.gridView5.OptionsCustomization.AllowFilter = false;
            this.gridView5.OptionsFilter.ShowAllTableValuesInFilterPopup = true;
            this.gridView5.OptionsView.ShowDetailButtons = false;
            this.gridView5.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView5.OptionsView.ShowGroupPanel = false;
            this.gridView5.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView5_SelectionChanged);
            this.gridView5.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView5_FocusedRowChanged);
            this.gridView5.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.gridView5_FocusedColumnChanged);
            // 
            // gridColumn21
            // 
            resources.ApplyResources(this.gridColumn21, "gridColumn21");
            this.gridColumn21.ColumnEdit = this.richkSelect1;
            this.gridColumn21.FieldName = "SELECT_REPLACE";
            this.gridColumn21.Name = "gridColumn21";
            this.gridColumn21.OptionsColumn.AllowMove = false;
            // 
            // gcSend
            // 
            resources.ApplyResources(this.gcSend, "gcSend");
            this.gcSend.ColumnEdit = this.rpiSend;
            this.gcSend.FieldName = "CHK_ROUTE";
            this.gcSend.Name = "gcSend";
            this.gcSend.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpiSend
            // 
            resources.ApplyResources(this.rpiSend, "rpiSend");
            this.rpiSend.Name = "rpiSend";
            this.rpiSend.ValueChecked = ((object)(1));
            this.rpiSend.ValueUnchecked = ((object)(0));
            // 
            // gridColumn22
            // 
            resources.ApplyResources(this.gridColumn22, "gridColumn22");
            this.gridColumn22.FieldName = "DOC_NO";
            this.gridColumn22.Name = "gridColumn22";
            this.gridColumn22.OptionsColumn.AllowEdit = false;
            this.gridColumn22.OptionsColumn.AllowMove = false;
            // 
            // gridColumn23
            // 
            resources.ApplyResources(this.gridColumn23, "gridColumn23");
            this.gridColumn23.FieldName = "DOC_DESCRIPTION";
            this.gridColumn23.Name = "gridColumn23";
            this.gridColumn23.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn24
            // 
            resources.ApplyResources(this.gridColumn24, "gridColumn24");
            this.gridColumn24.FieldName = "LINK_TYPE";
            this.gridColumn24.Name = "gridColumn24";
            this.gridColumn24.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn25
            // 
            resources.ApplyResources(this.gridColumn25, "gridColumn25");
            this.gridColumn25.ColumnEdit = this.ribtnSelectFile1;
            this.gridColumn25.FieldName = "REPLACE_FILE_NAME";
            this.gridColumn25.Name = "gridColumn25";
            // 
            // grdAdAsFolder
            // 
            resources.ApplyResources(this.grdAdAsFolder, "grdAdAsFolder");
            this.grdAdAsFolder.ColumnEdit = this.rpiAsFolder;
            this.grdAdAsFolder.FieldName = "FILE_COMPOSITION";
            this.grdAdAsFolder.Name = "grdAdAsFolder";
            // 
            // grdAAsFolder
            // 
            resources.ApplyResources(this.grdAAsFolder, "grdAAsFolder");
            this.grdAAsFolder.ColumnEdit = this.rpiAsFolder;
            this.grdAAsFolder.FieldName = "FILE_COMPOSITION";
            this.grdAAsFolder.Name = "grdAAsFolder";
            // 
            // gridColumn26
            // 
            resources.ApplyResources(this.gridColumn26, "gridColumn26");
            this.gridColumn26.FieldName = "IDOC_ID";
            this.gridColumn26.Name = "gridColumn26";
            this.gridColumn26.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn27
            // 
            resources.ApplyResources(this.gridColumn27, "gridColumn27");
            this.gridColumn27.FieldName = "ORIGINAL_F_NAME";
            this.gridColumn27.Name = "gridColumn27";
            this.gridColumn27.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn28
            // 
            resources.ApplyResources(this.gridColumn28, "gridColumn28");
            this.gridColumn28.FieldName = "REPLACE_COMMENT";
            this.gridColumn28.Name = "gridColumn28";
            // 
            // gcUserRevision_Number
            // 
            resources.ApplyResources(this.gcUserRevision_Number, "gcUserRevision_Number");
            this.gcUserRevision_Number.ColumnEdit = this.rpiInternalRev_No;
            this.gcUserRevision_Number.FieldName = "REV_NO_VALUE";
            this.gcUserRevision_Number.Name = "gcUserRevision_Number";
            // 
            // rpiInternalRev_No
            // 
            resources.ApplyResources(this.rpiInternalRev_No, "rpiInternalRev_No");
            this.rpiInternalRev_No.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiInternalRev_No.Buttons"))))});
            this.rpiInternalRev_No.Name = "rpiInternalRev_No";
            // 
            // riBtnStageSelection1
            // 
            resources.ApplyResources(this.riBtnStageSelection1, "riBtnStageSelection1");
            this.riBtnStageSelection1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riBtnStageSelection1.Name = "riBtnStageSelection1";
            this.riBtnStageSelection1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.riBtnStageSelection1_ButtonClick);
            // 
            // ricmbInternalRevNo
            // 
            resources.ApplyResources(this.ricmbInternalRevNo, "ricmbInternalRevNo");
            this.ricmbInternalRevNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricmbInternalRevNo.Buttons"))))});
            this.ricmbInternalRevNo.Name = "ricmbInternalRevNo";
            // 
            // gvWSDocuments
            // 
            this.gvWSDocuments.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSelect1,
            this.gcDocumentnumber1,
            this.gcDocDescription1,
            this.gcUserRevisionNumber1,
            this.gcSelectFile1,
            this.grdAsFolder,
            this.gcFileName1,
            this.gcReplaceComments1,
            this.gcRoute,
            this.gcLINK_TYPE1,
            this.gcIDOC_ID1,
            this.gcREV_SERIES_ID1,
            this.gcREVISION_NO1,
            this.gcDOC_STATUS1,
            this.gcStageSelection,
            this.gcSTAGE_ID,
            this.gcCOMMENT_ROUT,
            this.gcREQ_ROUT,
            this.gcALTER_DATE_ROUT,
            this.gcSUBJ_ROUT});
            this.gvWSDocuments.GridControl = this.grdWSReplaceDocuments;
            this.gvWSDocuments.Name = "gvWSDocuments";
            this.gvWSDocuments.OptionsView.ShowGroupPanel = false;
            this.gvWSDocuments.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvWSDocuments_SelectionChanged);
            this.gvWSDocuments.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvWSDocuments_FocusedRowChanged);
            this.gvWSDocuments.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.gvWSDocuments_FocusedColumnChanged);
            this.gvWSDocuments.LostFocus += new System.EventHandler(this.gvWSDocuments_LostFocus);
            // 
            // gcSelect1
            // 
            resources.ApplyResources(this.gcSelect1, "gcSelect1");
            this.gcSelect1.ColumnEdit = this.richkSelect1;
            this.gcSelect1.FieldName = "SELECT_REPLACE";
            this.gcSelect1.Name = "gcSelect1";
            this.gcSelect1.OptionsColumn.AllowMove = false;
            this.gcSelect1.OptionsColumn.AllowSize = false;
            // 
            // gcDocumentnumber1
            // 
            resources.ApplyResources(this.gcDocumentnumber1, "gcDocumentnumber1");
            this.gcDocumentnumber1.FieldName = "DOC_NO";
            this.gcDocumentnumber1.Name = "gcDocumentnumber1";
            this.gcDocumentnumber1.OptionsColumn.AllowMove = false;
            this.gcDocumentnumber1.OptionsColumn.AllowSize = false;
            // 
            // gcDocDescription1
            // 
            resources.ApplyResources(this.gcDocDescription1, "gcDocDescription1");
            this.gcDocDescription1.FieldName = "DOC_DESCRIPTION";
            this.gcDocDescription1.Name = "gcDocDescription1";
            this.gcDocDescription1.OptionsColumn.AllowMove = false;
            this.gcDocDescription1.OptionsColumn.AllowSize = false;
            // 
            // gcUserRevisionNumber1
            // 
            resources.ApplyResources(this.gcUserRevisionNumber1, "gcUserRevisionNumber1");
            this.gcUserRevisionNumber1.ColumnEdit = this.ricboUserRevNo1;
            this.gcUserRevisionNumber1.FieldName = "USER_REV_NO";
            this.gcUserRevisionNumber1.Name = "gcUserRevisionNumber1";
            this.gcUserRevisionNumber1.OptionsColumn.AllowMove = false;
            this.gcUserRevisionNumber1.OptionsColumn.AllowSize = false;
            this.gcUserRevisionNumber1.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcSelectFile1
            // 
            resources.ApplyResources(this.gcSelectFile1, "gcSelectFile1");
            this.gcSelectFile1.ColumnEdit = this.ribtnSelectFile1;
            this.gcSelectFile1.FieldName = "REPLACE_FILE_NAME";
            this.gcSelectFile1.Name = "gcSelectFile1";
            this.gcSelectFile1.OptionsColumn.AllowMove = false;
            this.gcSelectFile1.OptionsColumn.AllowSize = false;
            // 
            // grdAsFolder
            // 
            resources.ApplyResources(this.grdAsFolder, "grdAsFolder");
            this.grdAsFolder.ColumnEdit = this.rpiAsFolder;
            this.grdAsFolder.FieldName = "FILE_COMPOSITION";
            this.grdAsFolder.Name = "grdAsFolder";
            this.grdAsFolder.OptionsColumn.AllowMove = false;
            this.grdAsFolder.OptionsColumn.AllowSize = false;
            // 
            // gcFileName1
            // 
            resources.ApplyResources(this.gcFileName1, "gcFileName1");
            this.gcFileName1.FieldName = "ORIGINAL_F_NAME";
            this.gcFileName1.Name = "gcFileName1";
            this.gcFileName1.OptionsColumn.AllowMove = false;
            this.gcFileName1.OptionsColumn.AllowSize = false;
            // 
            // gcReplaceComments1
            // 
            resources.ApplyResources(this.gcReplaceComments1, "gcReplaceComments1");
            this.gcReplaceComments1.FieldName = "REPLACE_COMMENT";
            this.gcReplaceComments1.Name = "gcReplaceComments1";
            this.gcReplaceComments1.OptionsColumn.AllowMove = false;
            this.gcReplaceComments1.OptionsColumn.AllowSize = false;
            // 
            // gcRoute
            // 
            resources.ApplyResources(this.gcRoute, "gcRoute");
            this.gcRoute.ColumnEdit = this.riChkRoute;
            this.gcRoute.FieldName = "CHK_ROUTE";
            this.gcRoute.Name = "gcRoute";
            this.gcRoute.OptionsColumn.AllowMove = false;
            this.gcRoute.OptionsColumn.AllowSize = false;
            // 
            // gcLINK_TYPE1
            // 
            resources.ApplyResources(this.gcLINK_TYPE1, "gcLINK_TYPE1");
            this.gcLINK_TYPE1.FieldName = "LINK_TYPE";
            this.gcLINK_TYPE1.Name = "gcLINK_TYPE1";
            // 
            // gcIDOC_ID1
            // 
            resources.ApplyResources(this.gcIDOC_ID1, "gcIDOC_ID1");
            this.gcIDOC_ID1.FieldName = "IDOC_ID";
            this.gcIDOC_ID1.Name = "gcIDOC_ID1";
            // 
            // gcREV_SERIES_ID1
            // 
            resources.ApplyResources(this.gcREV_SERIES_ID1, "gcREV_SERIES_ID1");
            this.gcREV_SERIES_ID1.FieldName = "REV_SERIES_ID";
            this.gcREV_SERIES_ID1.Name = "gcREV_SERIES_ID1";
            // 
            // gcREVISION_NO1
            // 
            resources.ApplyResources(this.gcREVISION_NO1, "gcREVISION_NO1");
            this.gcREVISION_NO1.FieldName = "REVISION_NO";
            this.gcREVISION_NO1.Name = "gcREVISION_NO1";
            // 
            // gcDOC_STATUS1
            // 
            resources.ApplyResources(this.gcDOC_STATUS1, "gcDOC_STATUS1");
            this.gcDOC_STATUS1.FieldName = "DOC_STATUS";
            this.gcDOC_STATUS1.Name = "gcDOC_STATUS1";
            // 
            // gcStageSelection
            // 
            resources.ApplyResources(this.gcStageSelection, "gcStageSelection");
            this.gcStageSelection.ColumnEdit = this.riBtnStageSelection1;
            this.gcStageSelection.FieldName = "SELECT_STAGE_NAME";
            this.gcStageSelection.Name = "gcStageSelection";
            this.gcStageSelection.OptionsColumn.AllowMove = false;
            this.gcStageSelection.OptionsColumn.AllowSize = false;
            // 
            // gcSTAGE_ID
            // 
            resources.ApplyResources(this.gcSTAGE_ID, "gcSTAGE_ID");
            this.gcSTAGE_ID.FieldName = "STAGE_ID";
            this.gcSTAGE_ID.Name = "gcSTAGE_ID";
            // 
            // gcCOMMENT_ROUT
            // 
            resources.ApplyResources(this.gcCOMMENT_ROUT, "gcCOMMENT_ROUT");
            this.gcCOMMENT_ROUT.FieldName = "COMMENT_ROUT";
            this.gcCOMMENT_ROUT.Name = "gcCOMMENT_ROUT";
            // 
            // gcREQ_ROUT
            // 
            resources.ApplyResources(this.gcREQ_ROUT, "gcREQ_ROUT");
            this.gcREQ_ROUT.Name = "gcREQ_ROUT";
            // 
            // gcALTER_DATE_ROUT
            // 
            resources.ApplyResources(this.gcALTER_DATE_ROUT, "gcALTER_DATE_ROUT");
            this.gcALTER_DATE_ROUT.FieldName = "ALTER_DATE_ROUT";
            this.gcALTER_DATE_ROUT.Name = "gcALTER_DATE_ROUT";
            // 
            // gcSUBJ_ROUT
            // 
            resources.ApplyResources(this.gcSUBJ_ROUT, "gcSUBJ_ROUT");
            this.gcSUBJ_ROUT.FieldName = "SUBJ_ROUT";
            this.gcSUBJ_ROUT.Name = "gcSUBJ_ROUT";
            // 
            // chkAllRouteWsDoc
            // 
            resources.ApplyResources(this.chkAllRouteWsDoc, "chkAllRouteWsDoc");
            this.chkAllRouteWsDoc.Name = "chkAllRouteWsDoc";
            this.chkAllRouteWsDoc.UseVisualStyleBackColor = true;
            this.chkAllRouteWsDoc.CheckedChanged += new System.EventHandler(this.chkAllRouteWsDoc_CheckedChanged);
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            // 
            // chkSendNotifications
            // 
            resources.ApplyResources(this.chkSendNotifications, "chkSendNotifications");
            this.chkSendNotifications.Checked = true;
            this.chkSendNotifications.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSendNotifications.Name = "chkSendNotifications";
            this.chkSendNotifications.UseVisualStyleBackColor = true;
            // 
            // frmMultipleReplace
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkSendNotifications);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblResultCount);
            this.Controls.Add(this.chkAllRouteWsDoc);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.chkSelectAllRout);
            this.Controls.Add(this.chkSelectAllT);
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.xtlMultipleReplace);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.grdWSReplaceDocuments);
            this.Controls.Add(this.grdMulTilpReplace);
            this.Controls.Add(this.grdReplaceRelDocuments);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMultipleReplace";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMultipleReplace_FormClosing);
            this.Load += new System.EventHandler(this.frmMultipleReplace_Load);
            this.Resize += new System.EventHandler(this.frmMultipleReplace_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripDockReplace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripbtnselectfile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAddAsFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiInternal_Rev_No)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMulTilpReplace)).EndInit();
            this.conMnuDeleteEntry.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripbtnselectstage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripRoutRequiredTask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ripSelectDocOnTask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiInternalRevNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribtnSelectFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAddFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboUserRevNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAsAddFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkSelect1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboUserRevNo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribtnSelectFile1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAsFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riChkRoute)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnStageSelection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlMultipleReplace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReplaceRelDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReplaceRelDocs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdWSReplaceDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiInternalRev_No)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnStageSelection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricmbInternalRevNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvWSDocuments)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
