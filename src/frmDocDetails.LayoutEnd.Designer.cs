using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using System.Data.SqlClient;

namespace Document
{
    public partial class frmDocDetails : System.Windows.Forms.Form
    {

        #region Initialize & Properties
        /// <summary>
        /// Must run after the other setup steps, since it ends initialization and resumes layout
        /// for the form's grids, editors and panels.
        /// </summary>
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocDetails));
            this.gridView8.OptionsCustomization.AllowColumnResizing = false;
            this.gridView8.OptionsCustomization.AllowFilter = false;
            this.gridView8.OptionsMenu.EnableColumnMenu = false;
            this.gridView8.OptionsMenu.EnableFooterMenu = false;
            this.gridView8.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView8.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView8.OptionsView.ShowGroupPanel = false;
            resources.ApplyResources(gdcOrderId, "gdcOrderId");
            this.gdcOrderId.FieldName = "ORDER_ID";
            this.gdcOrderId.Name = "gdcOrderId";
            resources.ApplyResources(gdcOrderNo, "gdcOrderNo");
            this.gdcOrderNo.FieldName = "ORDER_NO";
            this.gdcOrderNo.Name = "gdcOrderNo";
            resources.ApplyResources(gdcOrderName, "gdcOrderName");
            this.gdcOrderName.FieldName = "ORDER_DESCRIPTION";
            this.gdcOrderName.Name = "gdcOrderName";
            this.gridView9.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gdcTaskId,
            this.gdcStatus,
            this.gdcTaskName,
            this.gdcWbsRefNo,
            this.gdcWBSId,
            this.gdcLinkType});
            this.gridView9.Name = "gridView9";
            this.gridView9.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView9.OptionsBehavior.Editable = false;
            this.gridView9.OptionsCustomization.AllowColumnMoving = false;
            this.gridView9.OptionsCustomization.AllowColumnResizing = false;
            this.gridView9.OptionsCustomization.AllowFilter = false;
            this.gridView9.OptionsMenu.EnableColumnMenu = false;
            this.gridView9.OptionsMenu.EnableFooterMenu = false;
            this.gridView9.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView9.OptionsView.ShowGroupPanel = false;
            resources.ApplyResources(gdcTaskId, "gdcTaskId");
            this.gdcTaskId.FieldName = "TASK_ID";
            this.gdcTaskId.Name = "gdcTaskId";
            this.gdcStatus.ColumnEdit = this.ricTaskStatus;
            this.gdcStatus.FieldName = "STATUS";
            this.gdcStatus.Name = "gdcStatus";
            resources.ApplyResources(gdcStatus, "gdcStatus");
            resources.ApplyResources(ricTaskStatus, "ricTaskStatus");
            this.ricTaskStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricTaskStatus.Buttons")))) });
            this.ricTaskStatus.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] { new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricTaskStatus.Items"), resources.GetObject("ricTaskStatus.Items1"), ((int)(resources.GetObject("ricTaskStatus.Items2")))), new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricTaskStatus.Items3"), resources.GetObject("ricTaskStatus.Items4"), ((int)(resources.GetObject("ricTaskStatus.Items5")))), new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricTaskStatus.Items6"), resources.GetObject("ricTaskStatus.Items7"), ((int)(resources.GetObject("ricTaskStatus.Items8")))), new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricTaskStatus.Items9"), resources.GetObject("ricTaskStatus.Items10"), ((int)(resources.GetObject("ricTaskStatus.Items11")))), new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricTaskStatus.Items12"), resources.GetObject("ricTaskStatus.Items13"), ((int)(resources.GetObject("ricTaskStatus.Items14"))))});
            this.ricTaskStatus.Name = "ricTaskStatus";
            resources.ApplyResources(gdcTaskName, "gdcTaskName");
            this.gdcTaskName.FieldName = "TASK_NAME";
            this.gdcTaskName.Name = "gdcTaskName";
            resources.ApplyResources(gdcWbsRefNo, "gdcWbsRefNo");
            this.gdcWbsRefNo.FieldName = "WBS_REF_NO";
            this.gdcWbsRefNo.Name = "gdcWbsRefNo";
            resources.ApplyResources(gdcWBSId, "gdcWBSId");
            this.gdcWBSId.FieldName = "WBS_ID";
            this.gdcWBSId.Name = "gdcWBSId";
            resources.ApplyResources(gdcLinkType, "gdcLinkType");
            this.gdcLinkType.FieldName = "LINK_TYPE";
            this.gdcLinkType.Name = "gdcLinkType";
            this.gridView10.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gdcGroupCaption,
            this.gdcMailDirection,
            this.gdcDocumentNo,
            this.gdcDocId,
            this.gdcSubject,
            this.gdcReceivedDate,
            this.grvReciptDate,
            this.gvReplayRequired,
            this.gvExpectedFrom,
            this.grdType,
            this.gvLetterDate,
            this.gvtoberepliedby,
            this.gvActualReplay,
            this.gvReceiptDate});
            this.gridView10.Name = "gridView10";
            this.gridView10.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView10.OptionsBehavior.Editable = false;
            this.gridView10.OptionsCustomization.AllowColumnMoving = false;
            this.gridView10.OptionsCustomization.AllowColumnResizing = false;
            this.gridView10.OptionsCustomization.AllowFilter = false;
            this.gridView10.OptionsMenu.EnableColumnMenu = false;
            this.gridView10.OptionsMenu.EnableFooterMenu = false;
            this.gridView10.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView10.OptionsView.ColumnAutoWidth = false;
            this.gridView10.OptionsView.ShowGroupPanel = false;
            resources.ApplyResources(gdcGroupCaption, "gdcGroupCaption");
            this.gdcGroupCaption.FieldName = "GROUP_CAPTION";
            this.gdcGroupCaption.Name = "gdcGroupCaption";
            this.gdcMailDirection.ColumnEdit = this.ricMailDirection;
            this.gdcMailDirection.FieldName = "MAIL_DIRECTION";
            this.gdcMailDirection.Name = "gdcMailDirection";
            resources.ApplyResources(gdcMailDirection, "gdcMailDirection");
            resources.ApplyResources(ricMailDirection, "ricMailDirection");
            this.ricMailDirection.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricMailDirection.Buttons")))) });
            this.ricMailDirection.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] { new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricMailDirection.Items"), resources.GetObject("ricMailDirection.Items1"), ((int)(resources.GetObject("ricMailDirection.Items2")))), new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("ricMailDirection.Items3"), resources.GetObject("ricMailDirection.Items4"), ((int)(resources.GetObject("ricMailDirection.Items5"))))});
            this.ricMailDirection.Name = "ricMailDirection";
            resources.ApplyResources(gdcDocumentNo, "gdcDocumentNo");
            this.gdcDocumentNo.FieldName = "DOC_NO";
            this.gdcDocumentNo.Name = "gdcDocumentNo";
            resources.ApplyResources(gdcDocId, "gdcDocId");
            this.gdcDocId.FieldName = "IDOC_ID";
            this.gdcDocId.Name = "gdcDocId";
            resources.ApplyResources(gdcSubject, "gdcSubject");
            this.gdcSubject.FieldName = "MAIL_SUBJECT";
            this.gdcSubject.Name = "gdcSubject";
            resources.ApplyResources(gdcReceivedDate, "gdcReceivedDate");
            this.gdcReceivedDate.FieldName = "MAIL_RECEIPT_DATE";
            this.gdcReceivedDate.Name = "gdcReceivedDate";
            resources.ApplyResources(this.grvReciptDate, "grvReciptDate");
            this.grvReciptDate.FieldName = "CORR_RECEIPT_DATE";
            this.grvReciptDate.MinWidth = 175;
            this.grvReciptDate.Name = "grvReciptDate";
            this.grvReciptDate.OptionsColumn.AllowEdit = false;
            this.grvReciptDate.OptionsColumn.AllowMove = false;
            this.grvReciptDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.grvReciptDate.OptionsColumn.ShowInCustomizationForm = false;
            this.grvReciptDate.OptionsFilter.AllowAutoFilter = false;
            this.grvReciptDate.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.gvReplayRequired, "gvReplayRequired");
            this.gvReplayRequired.FieldName = "REPLAY_REQ";
            this.gvReplayRequired.MinWidth = 50;
            this.gvReplayRequired.Name = "gvReplayRequired";
            this.gvReplayRequired.OptionsColumn.AllowEdit = false;
            this.gvReplayRequired.OptionsColumn.AllowMove = false;
            this.gvReplayRequired.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gvReplayRequired.OptionsColumn.ShowInCustomizationForm = false;
            this.gvReplayRequired.OptionsFilter.AllowAutoFilter = false;
            this.gvReplayRequired.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.gvExpectedFrom, "gvExpectedFrom");
            this.gvExpectedFrom.FieldName = "REPLAY_EXPECTED_FROM";
            this.gvExpectedFrom.MinWidth = 200;
            this.gvExpectedFrom.Name = "gvExpectedFrom";
            this.gvExpectedFrom.OptionsColumn.AllowEdit = false;
            this.gvExpectedFrom.OptionsColumn.AllowMove = false;
            this.gvExpectedFrom.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gvExpectedFrom.OptionsColumn.ShowInCustomizationForm = false;
            this.gvExpectedFrom.OptionsFilter.AllowAutoFilter = false;
            this.gvExpectedFrom.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.grdType, "grdType");
            this.grdType.FieldName = "MAIL_DIR";
            this.grdType.MinWidth = 50;
            this.grdType.Name = "grdType";
            this.grdType.OptionsColumn.AllowEdit = false;
            this.grdType.OptionsColumn.AllowMove = false;
            this.grdType.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.grdType.OptionsColumn.ShowInCustomizationForm = false;
            this.grdType.OptionsFilter.AllowAutoFilter = false;
            this.grdType.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.gvLetterDate, "gvLetterDate");
            this.gvLetterDate.FieldName = "LETTER_DATE";
            this.gvLetterDate.MinWidth = 125;
            this.gvLetterDate.Name = "gvLetterDate";
            this.gvLetterDate.OptionsColumn.AllowEdit = false;
            this.gvLetterDate.OptionsColumn.AllowMove = false;
            this.gvLetterDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gvLetterDate.OptionsColumn.ShowInCustomizationForm = false;
            this.gvLetterDate.OptionsFilter.AllowAutoFilter = false;
            this.gvLetterDate.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.gvtoberepliedby, "gvtoberepliedby");
            this.gvtoberepliedby.FieldName = "REPLY_RECEIVED_BY";
            this.gvtoberepliedby.MinWidth = 200;
            this.gvtoberepliedby.Name = "gvtoberepliedby";
            this.gvtoberepliedby.OptionsColumn.AllowEdit = false;
            this.gvtoberepliedby.OptionsColumn.AllowMove = false;
            this.gvtoberepliedby.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gvtoberepliedby.OptionsColumn.ShowInCustomizationForm = false;
            this.gvtoberepliedby.OptionsFilter.AllowAutoFilter = false;
            this.gvtoberepliedby.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.gvActualReplay, "gvActualReplay");
            this.gvActualReplay.FieldName = "REPLAY_RECEIPT_DATE";
            this.gvActualReplay.MinWidth = 125;
            this.gvActualReplay.Name = "gvActualReplay";
            this.gvActualReplay.OptionsColumn.AllowEdit = false;
            this.gvActualReplay.OptionsColumn.AllowMove = false;
            this.gvActualReplay.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gvActualReplay.OptionsColumn.ShowInCustomizationForm = false;
            this.gvActualReplay.OptionsFilter.AllowAutoFilter = false;
            this.gvActualReplay.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.gvReceiptDate, "gvReceiptDate");
            this.gvReceiptDate.FieldName = "CORR_ISSUE_DATE";
            this.gvReceiptDate.MinWidth = 125;
            this.gvReceiptDate.Name = "gvReceiptDate";
            this.gvReceiptDate.OptionsColumn.AllowEdit = false;
            this.gvReceiptDate.OptionsColumn.AllowMove = false;
            this.gvReceiptDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gvReceiptDate.OptionsColumn.ShowInCustomizationForm = false;
            this.gvReceiptDate.OptionsFilter.AllowAutoFilter = false;
            this.gvReceiptDate.OptionsFilter.AllowFilter = false;
            this.gridView11.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gdcPartId,
            this.gdcPartNo,
            this.gdcPartDescr});
            this.gridView11.Name = "gridView11";
            this.gridView11.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView11.OptionsBehavior.Editable = false;
            this.gridView11.OptionsCustomization.AllowColumnMoving = false;
            this.gridView11.OptionsCustomization.AllowColumnResizing = false;
            this.gridView11.OptionsCustomization.AllowFilter = false;
            this.gridView11.OptionsMenu.EnableColumnMenu = false;
            this.gridView11.OptionsMenu.EnableFooterMenu = false;
            this.gridView11.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView11.OptionsView.ShowGroupPanel = false;
            resources.ApplyResources(this.gdcPartId, "gdcPartId");
            this.gdcPartId.FieldName = "PART_ID";
            this.gdcPartId.Name = "gdcPartId";
            resources.ApplyResources(this.gdcPartNo, "gdcPartNo");
            this.gdcPartNo.FieldName = "PART_NO";
            this.gdcPartNo.Name = "gdcPartNo";
            resources.ApplyResources(this.gdcPartDescr, "gdcPartDescr");
            this.gdcPartDescr.FieldName = "PART_DESCR";
            this.gdcPartDescr.Name = "gdcPartDescr";
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gdcXIdocId,
            this.gdcXDocNo,
            this.gdcDocDescr});
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            resources.ApplyResources(this.gdcXIdocId, "gdcXIdocId");
            this.gdcXIdocId.FieldName = "IDOC_ID";
            this.gdcXIdocId.Name = "gdcXIdocId";
            resources.ApplyResources(this.gdcXDocNo, "gdcXDocNo");
            this.gdcXDocNo.FieldName = "DOC_NO";
            this.gdcXDocNo.Name = "gdcXDocNo";
            resources.ApplyResources(this.gdcDocDescr, "gdcDocDescr");
            this.gdcDocDescr.FieldName = "DOC_DESCRIPTION";
            this.gdcDocDescr.Name = "gdcDocDescr";
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gdcBOMId,
            this.gdcBomPartId,
            this.gdcBomPartNo,
            this.gdcBomPartDescr,
            this.gdcBOMType,
            this.gdcBOMGroup,
            this.gdcBOMUsage,
            this.gdcBOMStatus,
            this.gdcBOMRevNo});
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.Editable = false;
            this.gridView2.OptionsView.ColumnAutoWidth = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            resources.ApplyResources(this.gdcBOMId, "gdcBOMId");
            this.gdcBOMId.FieldName = "BOM_ID";
            this.gdcBOMId.Name = "gdcBOMId";
            resources.ApplyResources(this.gdcBomPartId, "gdcBomPartId");
            this.gdcBomPartId.FieldName = "PART_ID";
            this.gdcBomPartId.Name = "gdcBomPartId";
            resources.ApplyResources(this.gdcBomPartNo, "gdcBomPartNo");
            this.gdcBomPartNo.FieldName = "PART_NO";
            this.gdcBomPartNo.Name = "gdcBomPartNo";
            resources.ApplyResources(this.gdcBomPartDescr, "gdcBomPartDescr");
            this.gdcBomPartDescr.FieldName = "PART_DESC";
            this.gdcBomPartDescr.Name = "gdcBomPartDescr";
            resources.ApplyResources(this.gdcBOMType, "gdcBOMType");
            this.gdcBOMType.FieldName = "BOM_TYPE";
            this.gdcBOMType.Name = "gdcBOMType";
            resources.ApplyResources(this.gdcBOMGroup, "gdcBOMGroup");
            this.gdcBOMGroup.FieldName = "BOM_GROUP";
            this.gdcBOMGroup.Name = "gdcBOMGroup";
            resources.ApplyResources(this.gdcBOMUsage, "gdcBOMUsage");
            this.gdcBOMUsage.FieldName = "BOM_USAGE";
            this.gdcBOMUsage.Name = "gdcBOMUsage";
            resources.ApplyResources(this.gdcBOMStatus, "gdcBOMStatus");
            this.gdcBOMStatus.FieldName = "BOM_STATUS";
            this.gdcBOMStatus.Name = "gdcBOMStatus";
            resources.ApplyResources(this.gdcBOMRevNo, "gdcBOMRevNo");
            this.gdcBOMRevNo.FieldName = "EXTERNAL_REV_NO";
            this.gdcBOMRevNo.Name = "gdcBOMRevNo";
            this.gridView3.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4,
            this.gridColumn5});
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsBehavior.Editable = false;
            this.gridView3.OptionsCustomization.AllowColumnMoving = false;
            this.gridView3.OptionsCustomization.AllowColumnResizing = false;
            this.gridView3.OptionsCustomization.AllowFilter = false;
            this.gridView3.OptionsView.ColumnAutoWidth = false;
            this.gridView3.OptionsView.ShowGroupPanel = false;
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "TRANS_ID";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowMove = false;
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "TRANS_REF_NO";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.AllowMove = false;
            resources.ApplyResources(this.gridColumn3, "gridColumn3");
            this.gridColumn3.FieldName = "DOC_REV_NO";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.OptionsColumn.AllowMove = false;
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "USER_REV_NO";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.OptionsColumn.AllowMove = false;
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.FieldName = "RELEASED_ON";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowEdit = false;
            this.gridColumn5.OptionsColumn.AllowMove = false;
            this.gridView4.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn6,
            this.gridColumn7});
            this.gridView4.Name = "gridView4";
            this.gridView4.OptionsBehavior.Editable = false;
            this.gridView4.OptionsView.ShowGroupPanel = false;
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.FieldName = "MOM_REF_NO";
            this.gridColumn6.Name = "gridColumn6";
            resources.ApplyResources(this.gridColumn7, "gridColumn7");
            this.gridColumn7.FieldName = "MOM_ID";
            this.gridColumn7.Name = "gridColumn7";
            this.gridView7.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gdcProject});
            this.gridView7.Name = "gridView7";
            this.gridView7.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView7.OptionsBehavior.Editable = false;
            this.gridView7.OptionsCustomization.AllowColumnMoving = false;
            this.gridView7.OptionsCustomization.AllowColumnResizing = false;
            this.gridView7.OptionsCustomization.AllowFilter = false;
            this.gridView7.OptionsMenu.EnableColumnMenu = false;
            this.gridView7.OptionsMenu.EnableFooterMenu = false;
            this.gridView7.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView7.OptionsView.ShowGroupPanel = false;
            this.gdcProject.FieldName = "Project";
            this.gdcProject.Name = "gdcProject";
            resources.ApplyResources(this.gdcProject, "gdcProject");
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.Name = "btnApply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.imlFileIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imlFileIcons, "imlFileIcons");
            this.imlFileIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.cmnuReferenceMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmRefView,
            this.tsmRefShow,
            this.tsmGetLatest,
            this.toolStripSeparator6,
            this.tsmRefAdd,
            this.tsmRefRemove,
            this.toolStripSeparator7,
            this.tsmRefCopyOut,
            this.tsmRefCheckOut,
            this.tsmRefCheckIn,
            this.tsmReplaceRD});
            this.cmnuReferenceMenu.Name = "cmnuRD";
            resources.ApplyResources(this.cmnuReferenceMenu, "cmnuReferenceMenu");
            resources.ApplyResources(this.tsmRefView, "tsmRefView");
            this.tsmRefView.Name = "tsmRefView";
            this.tsmRefView.Click += new System.EventHandler(this.tsmRefView_Click);
            resources.ApplyResources(this.tsmRefShow, "tsmRefShow");
            this.tsmRefShow.Name = "tsmRefShow";
            this.tsmRefShow.Click += new System.EventHandler(this.tsmRefShow_Click);
            resources.ApplyResources(this.tsmGetLatest, "tsmGetLatest");
            this.tsmGetLatest.Name = "tsmGetLatest";
            this.tsmGetLatest.Click += new System.EventHandler(this.tsmGetLatest_Click);
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            this.tsmRefAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmRefAddNew,
            this.tsmRefFromWrench});
            resources.ApplyResources(this.tsmRefAdd, "tsmRefAdd");
            this.tsmRefAdd.Name = "tsmRefAdd";
            this.tsmRefAddNew.Name = "tsmRefAddNew";
            resources.ApplyResources(this.tsmRefAddNew, "tsmRefAddNew");
            this.tsmRefAddNew.Click += new System.EventHandler(this.tsmRefAddNew_Click);
            this.tsmRefFromWrench.Name = "tsmRefFromWrench";
            resources.ApplyResources(this.tsmRefFromWrench, "tsmRefFromWrench");
            this.tsmRefFromWrench.Click += new System.EventHandler(this.tsmRefFromWrench_Click);
            resources.ApplyResources(this.tsmRefRemove, "tsmRefRemove");
            this.tsmRefRemove.Name = "tsmRefRemove";
            this.tsmRefRemove.Click += new System.EventHandler(this.tsmRefRemove_Click);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            resources.ApplyResources(this.tsmRefCopyOut, "tsmRefCopyOut");
            this.tsmRefCopyOut.Name = "tsmRefCopyOut";
            this.tsmRefCopyOut.Click += new System.EventHandler(this.tsmRefCopyOut_Click);
            this.tsmRefCheckOut.Image = global::Document.Properties.Resources.tsbtnCheckout_Image;
            this.tsmRefCheckOut.Name = "tsmRefCheckOut";
            resources.ApplyResources(this.tsmRefCheckOut, "tsmRefCheckOut");
            this.tsmRefCheckOut.Click += new System.EventHandler(this.tsmRefCheckOut_Click);
            this.tsmRefCheckIn.Image = global::Document.Properties.Resources.tsbtnCheckin_Image;
            this.tsmRefCheckIn.Name = "tsmRefCheckIn";
            resources.ApplyResources(this.tsmRefCheckIn, "tsmRefCheckIn");
            this.tsmRefCheckIn.Click += new System.EventHandler(this.tsmRefCheckIn_Click);
            this.tsmReplaceRD.Image = global::Document.Properties.Resources.Replace1;
            this.tsmReplaceRD.Name = "tsmReplaceRD";
            resources.ApplyResources(this.tsmReplaceRD, "tsmReplaceRD");
            this.tsmReplaceRD.Click += new System.EventHandler(this.tsmReplaceRD_Click_1);
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnExit;
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.tcDoc);
            this.Controls.Add(this.btnOk);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDocDetails";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Activated += new System.EventHandler(this.frmDocDetails_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDocDetails_FormClosing);
            this.Load += new System.EventHandler(this.frmDocDetails_Load);
            this.VisibleChanged += new System.EventHandler(this.frmDocDetails_VisibleChanged);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.frmDocDetails_DragEnter);
            this.Resize += new System.EventHandler(this.frmDocDetails_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlRD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricbo_Icon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlAttachDocDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repICDirection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repICAttachement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repICCorStatus)).EndInit();
            this.cmnuCorr.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.repICCorFileType)).EndInit();
            this.cmnuRD.ResumeLayout(false);
            this.tcDoc.ResumeLayout(false);
            this.tpDD.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDocProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdviewDoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCmbYesNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpicboPublish)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiIncomingOutgoin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboAuto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboWrench)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            this.navBarControl1.ResumeLayout(false);
            this.tpAtt.ResumeLayout(false);
            this.tpAtt.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.tsAttRev.ResumeLayout(false);
            this.tsAttRev.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tsAssociationTypes.ResumeLayout(false);
            this.tsAssociationTypes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlDocRev)).EndInit();
            this.cmnuRevisionDetails.ResumeLayout(false);
            this.tsReferenceDoc.ResumeLayout(false);
            this.tsReferenceDoc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlAD)).EndInit();
            this.cmnuAD.ResumeLayout(false);
            this.tpCheckList.ResumeLayout(false);
            this.tpVH.ResumeLayout(false);
            this.tpVH.PerformLayout();
            this.tsVersionHistory.ResumeLayout(false);
            this.tsVersionHistory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlOV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboOVIcon)).EndInit();
            this.tpRH.ResumeLayout(false);
            this.tpRH.PerformLayout();
            this.tsRevisionHistory.ResumeLayout(false);
            this.tsRevisionHistory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlOR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboIcon)).EndInit();
            this.tpLH.ResumeLayout(false);
            this.tpLH.PerformLayout();
            this.tsIssuePurposeHistory.ResumeLayout(false);
            this.tsIssuePurposeHistory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlLcsRev)).EndInit();
            this.tbWF.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.pnlWF.ResumeLayout(false);
            this.gbLegends.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.pnlOptions.ResumeLayout(false);
            this.pnlOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ztZoom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ztZoom)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tsWorkflowDetails.ResumeLayout(false);
            this.tsWorkflowDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdChildViewRequests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoImageStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoMemoChange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoMemoReason)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoMemoRemarks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdChildViewAttachments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMainViewSheets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiExpect_Com_date.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiExpect_Com_date)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiObjType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricTaskStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricMailDirection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView7)).EndInit();
            this.cmnuReferenceMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }



        #endregion


    }

}
