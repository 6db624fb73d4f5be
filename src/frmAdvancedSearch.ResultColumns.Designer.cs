using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml.XPath;

using DevExpress.XtraNavBar;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

using Shared;
namespace Document
{
public partial class frmAdvancedSearch : System.Windows.Forms.Form, IDocumentSearch
{
    /// <summary>
    /// Applies localized texts and layout from the form's resources; grid columns bind by
    /// FieldName, so renamed result columns display empty.
    /// </summary>
    private void InitializeComponentPart3()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdvancedSearch));
        resources.ApplyResources(this.tsmReplicationRequest, "tsmReplicationRequest");
        this.tsmReplicationRequest.Name = "tsmReplicationRequest";
        this.tsmReplicationRequest.Click += new System.EventHandler(this.tsmReplicationRequest_Click);
        // 
        // mnuSendNotification
        // 
        resources.ApplyResources(this.mnuSendNotification, "mnuSendNotification");
        this.mnuSendNotification.Name = "mnuSendNotification";
        this.mnuSendNotification.Click += new System.EventHandler(this.mnuSendNotification_Click);
        // 
        // tsmReAssign
        // 
        this.tsmReAssign.Image = global::Document.Properties.Resources.nbiReassignUser1;
        this.tsmReAssign.Name = "tsmReAssign";
        resources.ApplyResources(this.tsmReAssign, "tsmReAssign");
        this.tsmReAssign.Click += new System.EventHandler(this.tsmReAssign_Click);
        // 
        // tsmOpenForCommenting
        // 
        this.tsmOpenForCommenting.Image = global::Document.Properties.Resources.navBarItemView1;
        this.tsmOpenForCommenting.Name = "tsmOpenForCommenting";
        resources.ApplyResources(this.tsmOpenForCommenting, "tsmOpenForCommenting");
        this.tsmOpenForCommenting.Click += new System.EventHandler(this.tsmOpenForCommenting_Click);
        // 
        // tsmCreateDocumentLink
        // 
        this.tsmCreateDocumentLink.Name = "tsmCreateDocumentLink";
        resources.ApplyResources(this.tsmCreateDocumentLink, "tsmCreateDocumentLink");
        this.tsmCreateDocumentLink.Click += new System.EventHandler(this.tsmCreateDocumentLink_Click);
        // 
        // tsmAttachComments
        // 
        this.tsmAttachComments.Image = global::Document.Properties.Resources.Bulk_Attach_Comments;
        this.tsmAttachComments.Name = "tsmAttachComments";
        resources.ApplyResources(this.tsmAttachComments, "tsmAttachComments");
        this.tsmAttachComments.Click += new System.EventHandler(this.tsmAttachComments_Click);
        // 
        // tsmCopyConsolidatedFile
        // 
        this.tsmCopyConsolidatedFile.Name = "tsmCopyConsolidatedFile";
        resources.ApplyResources(this.tsmCopyConsolidatedFile, "tsmCopyConsolidatedFile");
        this.tsmCopyConsolidatedFile.Click += new System.EventHandler(this.tsmCopyConsolidatedFile_Click);
        // 
        // tsmBulkAttachCComment
        // 
        this.tsmBulkAttachCComment.Name = "tsmBulkAttachCComment";
        resources.ApplyResources(this.tsmBulkAttachCComment, "tsmBulkAttachCComment");
        this.tsmBulkAttachCComment.Click += new System.EventHandler(this.tsmBulkAttachCComment_Click);
        // 
        // tsmViewComments
        // 
        this.tsmViewComments.Image = global::Document.Properties.Resources.comment2;
        this.tsmViewComments.Name = "tsmViewComments";
        resources.ApplyResources(this.tsmViewComments, "tsmViewComments");
        this.tsmViewComments.Click += new System.EventHandler(this.tsmViewComments_Click);
        // 
        // tsmOpenCheckoutFile
        // 
        this.tsmOpenCheckoutFile.Name = "tsmOpenCheckoutFile";
        resources.ApplyResources(this.tsmOpenCheckoutFile, "tsmOpenCheckoutFile");
        this.tsmOpenCheckoutFile.Click += new System.EventHandler(this.tsmOpenCheckoutFile_Click);
        // 
        // tsmCancelCommentingReview
        // 
        this.tsmCancelCommentingReview.Image = global::Document.Properties.Resources.CancelCommentingReview16X162;
        this.tsmCancelCommentingReview.Name = "tsmCancelCommentingReview";
        resources.ApplyResources(this.tsmCancelCommentingReview, "tsmCancelCommentingReview");
        this.tsmCancelCommentingReview.Click += new System.EventHandler(this.tsmCancelCommentingReview_Click);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
        // 
        // tsmViewSeperator
        // 
        this.tsmViewSeperator.Name = "tsmViewSeperator";
        resources.ApplyResources(this.tsmViewSeperator, "tsmViewSeperator");
        // 
        // toolStripSeparator2
        // 
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
        // 
        // toolStripSeparator3
        // 
        this.toolStripSeparator3.Name = "toolStripSeparator3";
        resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
        // 
        // toolStripSeparator4
        // 
        this.toolStripSeparator4.Name = "toolStripSeparator4";
        resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
        // 
        // toolStripSeparator5
        // 
        this.toolStripSeparator5.Name = "toolStripSeparator5";
        resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
        // 
        // toolStripSeparator7
        // 
        this.toolStripSeparator7.Name = "toolStripSeparator7";
        resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
        // 
        // toolStripSeparator8
        // 
        this.toolStripSeparator8.Name = "toolStripSeparator8";
        resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
        // 
        // gridViewSR
        // 
        this.gridViewSR.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
        this.gcDocNo,
        this.gcDocDesc,
        this.gcLCSRevNo,
        this.gcLifeCycleStatus,
        this.gcVersionNo,
        this.gcOrderNo,
        this.gcDocumentGenealogy,
        this.gcFileName,
        this.gcFileType,
        this.gcCheckoutBy,
        this.gcCheckoutOn,
        this.gcCheckoutPC,
        this.gcCheckoutPath,
        this.gcCheckedInBy,
        this.gcChekedInon,
        this.gcStatus,
        this.gcSheetNo,
        this.gcUserRevNo,
        this.gcCreatedBy,
        this.gcCreatedOn,
        this.gcReleasedOn,
        this.gcReleasedBy,
        this.gcWfCompletedBy,
        this.gcWfCompletedOn,
        this.gcPercentage,
        this.gcAreaCode,
        this.gcSystemCode,
        this.gcSystemDesc,
        this.gridColumn3,
        this.gcReplayReq,
        this.gcExpectedReceiveBackDate,
        this.gcActualReplayFrom,
        this.gridColumn4,
        this.gcActualReplay,
        this.gcLetterDate,
        this.gcReceiptDate,
        this.gcIcons,
        this.gcSheetSize,
        this.grProjDesc,
        this.gcClientDoc,
        this.gcVendorNo,
        this.gcExtAgeTransNo,
        this.gcExtAgeTransRcptDate,
        this.gcIntApprStatusCode,
        this.gcInternalStatusDescription,
        this.gcApprovalStatusCodeInt,
        this.gcApprovalStatusCodeClient,
        this.gcApprovalStatusDescription,
        this.gcPublish,
        this.gcExpRcptDate,
        this.gcExpectedReply,
        this.gcReceipt_Date,
        this.gcToBeRepliedBY,
        this.gcAssociation,
        this.gcSelect,
        this.gcObsoleteBy,
        this.gcObsoleteOn,
        this.gcRevokeBy,
        this.gcRevokeOn,
        this.gcEndOfLife,
        this.gcCrRefNo,
        this.gcCnRefNo,
        this.gcWF_Team,
        this.gcMailFrom,
        this.gridColumn7,
        this.gcReceivedBackOn,
        this.gcLatestTransNo,
        this.gcClientRefNo,
        this.gcWfStage,
        this.gcWfStageResources,
        this.gcApprovalRequirementDescription,
        this.gcExpReceiveBackDate,
        this.gcSubmittalNumber,
        this.gcPrevAppStatCodeInt,
        this.gcPrevAppStatCodeClient,
        this.gcPrevAppStatCode});
        this.gridViewSR.GridControl = this.grdSR;
        resources.ApplyResources(this.gridViewSR, "gridViewSR");
        this.gridViewSR.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
        new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridViewSR.GroupSummary"))), resources.GetString("gridViewSR.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gridViewSR.GroupSummary2"))), resources.GetString("gridViewSR.GroupSummary3"))});
        this.gridViewSR.Name = "gridViewSR";
        this.gridViewSR.OptionsMenu.EnableFooterMenu = false;
        this.gridViewSR.OptionsMenu.EnableGroupPanelMenu = false;
        this.gridViewSR.OptionsMenu.ShowGroupSummaryEditorItem = true;
        this.gridViewSR.OptionsSelection.MultiSelect = true;
        this.gridViewSR.OptionsView.ColumnAutoWidth = false;
        this.gridViewSR.OptionsView.ShowAutoFilterRow = true;
        this.gridViewSR.OptionsView.ShowGroupPanel = false;
        this.gridViewSR.ShowCustomizationForm += new System.EventHandler(this.gridViewSR_ShowCustomizationForm);
        this.gridViewSR.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewSR_FocusedRowChanged);
        // 
        // gcDocNo
        // 
        resources.ApplyResources(this.gcDocNo, "gcDocNo");
        this.gcDocNo.FieldName = "DOC_NO";
        this.gcDocNo.Name = "gcDocNo";
        this.gcDocNo.OptionsColumn.AllowEdit = false;
        this.gcDocNo.OptionsColumn.AllowFocus = false;
        this.gcDocNo.OptionsColumn.AllowMove = false;
        this.gcDocNo.OptionsColumn.ReadOnly = true;
        // 
        // gcDocDesc
        // 
        resources.ApplyResources(this.gcDocDesc, "gcDocDesc");
        this.gcDocDesc.FieldName = "DOC_DESCRIPTION";
        this.gcDocDesc.Name = "gcDocDesc";
        this.gcDocDesc.OptionsColumn.AllowEdit = false;
        this.gcDocDesc.OptionsColumn.AllowFocus = false;
        this.gcDocDesc.OptionsColumn.ReadOnly = true;
        // 
        // gcLCSRevNo
        // 
        resources.ApplyResources(this.gcLCSRevNo, "gcLCSRevNo");
        this.gcLCSRevNo.FieldName = "USER_REV_NO_VALUE";
        this.gcLCSRevNo.Name = "gcLCSRevNo";
        this.gcLCSRevNo.OptionsColumn.AllowEdit = false;
        // 
        // gcLifeCycleStatus
        // 
        resources.ApplyResources(this.gcLifeCycleStatus, "gcLifeCycleStatus");
        this.gcLifeCycleStatus.FieldName = "STATUS_DESC";
        this.gcLifeCycleStatus.Name = "gcLifeCycleStatus";
        this.gcLifeCycleStatus.OptionsColumn.AllowEdit = false;
        // 
        // gcVersionNo
        // 
        resources.ApplyResources(this.gcVersionNo, "gcVersionNo");
        this.gcVersionNo.FieldName = "VERSION_NO";
        this.gcVersionNo.Name = "gcVersionNo";
        this.gcVersionNo.OptionsColumn.AllowEdit = false;
        // 
        // gcOrderNo
        // 
        resources.ApplyResources(this.gcOrderNo, "gcOrderNo");
        this.gcOrderNo.FieldName = "ORDER_NO";
        this.gcOrderNo.Name = "gcOrderNo";
        this.gcOrderNo.OptionsColumn.AllowEdit = false;
        this.gcOrderNo.OptionsColumn.AllowFocus = false;
        this.gcOrderNo.OptionsColumn.ReadOnly = true;
        // 
        // gcDocumentGenealogy
        // 
        resources.ApplyResources(this.gcDocumentGenealogy, "gcDocumentGenealogy");
        this.gcDocumentGenealogy.FieldName = "GENEALOGY_STRING";
        this.gcDocumentGenealogy.Name = "gcDocumentGenealogy";
        this.gcDocumentGenealogy.OptionsColumn.AllowEdit = false;
        this.gcDocumentGenealogy.OptionsColumn.AllowFocus = false;
        this.gcDocumentGenealogy.OptionsColumn.ReadOnly = true;
        // 
        // gcFileName
        // 
        resources.ApplyResources(this.gcFileName, "gcFileName");
        this.gcFileName.FieldName = "ORIGINAL_F_NAME";
        this.gcFileName.Name = "gcFileName";
        this.gcFileName.OptionsColumn.AllowEdit = false;
        this.gcFileName.OptionsColumn.AllowFocus = false;
        this.gcFileName.OptionsColumn.ReadOnly = true;
        // 
        // gcFileType
        // 
        resources.ApplyResources(this.gcFileType, "gcFileType");
        this.gcFileType.FieldName = "FILE_TYPE";
        this.gcFileType.Name = "gcFileType";
        this.gcFileType.OptionsColumn.AllowEdit = false;
        this.gcFileType.OptionsColumn.AllowFocus = false;
        this.gcFileType.OptionsColumn.ReadOnly = true;
        // 
        // gcCheckoutBy
        // 
        resources.ApplyResources(this.gcCheckoutBy, "gcCheckoutBy");
        this.gcCheckoutBy.FieldName = "COUT_BY";
        this.gcCheckoutBy.Name = "gcCheckoutBy";
        this.gcCheckoutBy.OptionsColumn.AllowEdit = false;
        this.gcCheckoutBy.OptionsColumn.AllowFocus = false;
        this.gcCheckoutBy.OptionsColumn.ReadOnly = true;
        // 
        // gcCheckoutOn
        // 
        resources.ApplyResources(this.gcCheckoutOn, "gcCheckoutOn");
        this.gcCheckoutOn.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
        this.gcCheckoutOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        this.gcCheckoutOn.FieldName = "COUT_ON";
        this.gcCheckoutOn.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
        this.gcCheckoutOn.Name = "gcCheckoutOn";
        this.gcCheckoutOn.OptionsColumn.AllowEdit = false;
        this.gcCheckoutOn.OptionsColumn.AllowFocus = false;
        this.gcCheckoutOn.OptionsColumn.ReadOnly = true;
        // 
        // gcCheckoutPC
        // 
        resources.ApplyResources(this.gcCheckoutPC, "gcCheckoutPC");
        this.gcCheckoutPC.FieldName = "COUT_MCID";
        this.gcCheckoutPC.Name = "gcCheckoutPC";
        this.gcCheckoutPC.OptionsColumn.AllowEdit = false;
        this.gcCheckoutPC.OptionsColumn.AllowFocus = false;
        this.gcCheckoutPC.OptionsColumn.ReadOnly = true;
        // 
        // gcCheckoutPath
        // 
        resources.ApplyResources(this.gcCheckoutPath, "gcCheckoutPath");
        this.gcCheckoutPath.FieldName = "COUT_PATH";
        this.gcCheckoutPath.Name = "gcCheckoutPath";
        this.gcCheckoutPath.OptionsColumn.AllowEdit = false;
        this.gcCheckoutPath.OptionsColumn.AllowFocus = false;
        this.gcCheckoutPath.OptionsColumn.ReadOnly = true;
        // 
        // gcCheckedInBy
        // 
        resources.ApplyResources(this.gcCheckedInBy, "gcCheckedInBy");
        this.gcCheckedInBy.FieldName = "LAST_EDITED_BY";
        this.gcCheckedInBy.Name = "gcCheckedInBy";
        this.gcCheckedInBy.OptionsColumn.AllowEdit = false;
        this.gcCheckedInBy.OptionsColumn.AllowFocus = false;
        this.gcCheckedInBy.OptionsColumn.ReadOnly = true;
        // 
        // gcChekedInon
        // 
        resources.ApplyResources(this.gcChekedInon, "gcChekedInon");
        this.gcChekedInon.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
        this.gcChekedInon.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        this.gcChekedInon.FieldName = "LAST_EDITED_ON";
        this.gcChekedInon.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
        this.gcChekedInon.Name = "gcChekedInon";
        this.gcChekedInon.OptionsColumn.AllowEdit = false;
        this.gcChekedInon.OptionsColumn.AllowFocus = false;
        this.gcChekedInon.OptionsColumn.ReadOnly = true;
        // 
        // gcStatus
        // 
        resources.ApplyResources(this.gcStatus, "gcStatus");
        this.gcStatus.FieldName = "STATUS_DISPLAY";
        this.gcStatus.Name = "gcStatus";
        this.gcStatus.OptionsColumn.AllowEdit = false;
        this.gcStatus.OptionsColumn.AllowFocus = false;
        this.gcStatus.OptionsColumn.ReadOnly = true;
        // 
        // gcSheetNo
        // 
        resources.ApplyResources(this.gcSheetNo, "gcSheetNo");
        this.gcSheetNo.FieldName = "SHEET_NO";
        this.gcSheetNo.Name = "gcSheetNo";
        this.gcSheetNo.OptionsColumn.AllowEdit = false;
        this.gcSheetNo.OptionsColumn.AllowFocus = false;
        this.gcSheetNo.OptionsColumn.ReadOnly = true;
        // 
        // gcUserRevNo
        // 
        resources.ApplyResources(this.gcUserRevNo, "gcUserRevNo");
        this.gcUserRevNo.FieldName = "REV_NO_VALUE";
        this.gcUserRevNo.Name = "gcUserRevNo";
        this.gcUserRevNo.OptionsColumn.AllowEdit = false;
        this.gcUserRevNo.OptionsColumn.AllowFocus = false;
        this.gcUserRevNo.OptionsColumn.ReadOnly = true;
        // 
        // gcCreatedBy
        // 
        resources.ApplyResources(this.gcCreatedBy, "gcCreatedBy");
        this.gcCreatedBy.FieldName = "CREATED_BY";
        this.gcCreatedBy.Name = "gcCreatedBy";
        this.gcCreatedBy.OptionsColumn.AllowEdit = false;
        // 
        // gcCreatedOn
        // 
        resources.ApplyResources(this.gcCreatedOn, "gcCreatedOn");
        this.gcCreatedOn.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
        this.gcCreatedOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        this.gcCreatedOn.FieldName = "CREATED_ON";
        this.gcCreatedOn.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
        this.gcCreatedOn.Name = "gcCreatedOn";
        this.gcCreatedOn.OptionsColumn.AllowEdit = false;
        // 
        // gcReleasedOn
        // 
        resources.ApplyResources(this.gcReleasedOn, "gcReleasedOn");
        this.gcReleasedOn.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
        this.gcReleasedOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        this.gcReleasedOn.FieldName = "RELEASED_ON";
        this.gcReleasedOn.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
        this.gcReleasedOn.Name = "gcReleasedOn";
        this.gcReleasedOn.OptionsColumn.AllowEdit = false;
        // 
        // gcReleasedBy
        // 
        resources.ApplyResources(this.gcReleasedBy, "gcReleasedBy");
        this.gcReleasedBy.FieldName = "RELEASED_BY";
        this.gcReleasedBy.Name = "gcReleasedBy";
        this.gcReleasedBy.OptionsColumn.AllowEdit = false;
        // 
        // gcWfCompletedBy
        // 
        resources.ApplyResources(this.gcWfCompletedBy, "gcWfCompletedBy");
        this.gcWfCompletedBy.FieldName = "APPROVED_BY";
        this.gcWfCompletedBy.Name = "gcWfCompletedBy";
        this.gcWfCompletedBy.OptionsColumn.AllowEdit = false;
        // 
        // gcWfCompletedOn
        // 
        resources.ApplyResources(this.gcWfCompletedOn, "gcWfCompletedOn");
        this.gcWfCompletedOn.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
        this.gcWfCompletedOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        this.gcWfCompletedOn.FieldName = "APPROVED_ON";
        this.gcWfCompletedOn.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
        this.gcWfCompletedOn.Name = "gcWfCompletedOn";
        this.gcWfCompletedOn.OptionsColumn.AllowEdit = false;
        // 
        // gcPercentage
        // 
        resources.ApplyResources(this.gcPercentage, "gcPercentage");
        this.gcPercentage.ColumnEdit = this.reprogressBar;
        this.gcPercentage.FieldName = "PERCENTAGE_COMPLETED_DOC";
        this.gcPercentage.Name = "gcPercentage";
        // 
        // reprogressBar
        // 
        this.reprogressBar.Name = "reprogressBar";
        this.reprogressBar.ShowTitle = true;
        // 
        // gcAreaCode
        // 
        resources.ApplyResources(this.gcAreaCode, "gcAreaCode");
        this.gcAreaCode.FieldName = "AREA_CODE";
        this.gcAreaCode.Name = "gcAreaCode";
        this.gcAreaCode.OptionsColumn.AllowEdit = false;
        // 
        // gcSystemCode
        // 
        resources.ApplyResources(this.gcSystemCode, "gcSystemCode");
        this.gcSystemCode.FieldName = "GROUP_CODE";
        this.gcSystemCode.Name = "gcSystemCode";
        // 
        // gcSystemDesc
        // 
        resources.ApplyResources(this.gcSystemDesc, "gcSystemDesc");
        this.gcSystemDesc.FieldName = "GROUP_DESC";
        this.gcSystemDesc.Name = "gcSystemDesc";
        // 
        // gridColumn3
        // 
        resources.ApplyResources(this.gridColumn3, "gridColumn3");
        this.gridColumn3.FieldName = "MAIL_DIRECTION_DISPLAY";
        this.gridColumn3.MinWidth = 200;
        this.gridColumn3.Name = "gridColumn3";
        this.gridColumn3.OptionsColumn.AllowEdit = false;
        this.gridColumn3.OptionsColumn.AllowFocus = false;
        this.gridColumn3.OptionsColumn.ReadOnly = true;
        // 
        // gcReplayReq
        // 
        resources.ApplyResources(this.gcReplayReq, "gcReplayReq");
        this.gcReplayReq.FieldName = "REPLY_REQUIRED_DISPLAY";
        this.gcReplayReq.MinWidth = 30;
        this.gcReplayReq.Name = "gcReplayReq";
        this.gcReplayReq.OptionsColumn.AllowEdit = false;
        this.gcReplayReq.OptionsColumn.AllowFocus = false;
        this.gcReplayReq.OptionsColumn.ReadOnly = true;
        // 
        // gcExpectedReceiveBackDate
        // 
        resources.ApplyResources(this.gcExpectedReceiveBackDate, "gcExpectedReceiveBackDate");
        this.gcExpectedReceiveBackDate.FieldName = "EXPECTED_REPLY_RECEIPT_DATE";
        this.gcExpectedReceiveBackDate.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
        this.gcExpectedReceiveBackDate.MinWidth = 200;
        this.gcExpectedReceiveBackDate.Name = "gcExpectedReceiveBackDate";
        this.gcExpectedReceiveBackDate.OptionsColumn.AllowEdit = false;
        this.gcExpectedReceiveBackDate.OptionsColumn.AllowFocus = false;
        this.gcExpectedReceiveBackDate.OptionsColumn.ReadOnly = true;
        // 
        // gcActualReplayFrom
        // 
        resources.ApplyResources(this.gcActualReplayFrom, "gcActualReplayFrom");
        this.gcActualReplayFrom.FieldName = "REPLAY_EXPECTED_FROM";
        this.gcActualReplayFrom.MinWidth = 150;
        this.gcActualReplayFrom.Name = "gcActualReplayFrom";
        this.gcActualReplayFrom.OptionsColumn.AllowEdit = false;
        this.gcActualReplayFrom.OptionsColumn.AllowFocus = false;
        this.gcActualReplayFrom.OptionsColumn.ReadOnly = true;
        // 
        // gridColumn4
        // 
        resources.ApplyResources(this.gridColumn4, "gridColumn4");
        this.gridColumn4.FieldName = "REPLY_RECEIVED_BY";
        this.gridColumn4.MinWidth = 150;
        this.gridColumn4.Name = "gridColumn4";
        this.gridColumn4.OptionsColumn.AllowEdit = false;
        this.gridColumn4.OptionsColumn.AllowFocus = false;
        this.gridColumn4.OptionsColumn.ReadOnly = true;
        // 
        // gcActualReplay
        // 
        resources.ApplyResources(this.gcActualReplay, "gcActualReplay");
        this.gcActualReplay.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
        this.gcActualReplay.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        this.gcActualReplay.FieldName = "REPLAY_RECEIPT_DATE";
        this.gcActualReplay.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
        this.gcActualReplay.MinWidth = 125;
        this.gcActualReplay.Name = "gcActualReplay";
        this.gcActualReplay.OptionsColumn.AllowEdit = false;
        this.gcActualReplay.OptionsColumn.AllowFocus = false;
        this.gcActualReplay.OptionsColumn.ReadOnly = true;
        // 
        // gcLetterDate
        // 
        resources.ApplyResources(this.gcLetterDate, "gcLetterDate");
        this.gcLetterDate.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
        this.gcLetterDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        this.gcLetterDate.FieldName = "LETTER_DATE";
        this.gcLetterDate.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
        this.gcLetterDate.MinWidth = 125;
        this.gcLetterDate.Name = "gcLetterDate";
        this.gcLetterDate.OptionsColumn.AllowEdit = false;
        this.gcLetterDate.OptionsColumn.AllowFocus = false;
        this.gcLetterDate.OptionsColumn.ReadOnly = true;
        // 
        // gcReceiptDate
        // 
        resources.ApplyResources(this.gcReceiptDate, "gcReceiptDate");
        this.gcReceiptDate.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
        this.gcReceiptDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        this.gcReceiptDate.FieldName = "CORR_ISSUE_DATE";
        this.gcReceiptDate.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
        this.gcReceiptDate.MinWidth = 125;
        this.gcReceiptDate.Name = "gcReceiptDate";
        this.gcReceiptDate.OptionsColumn.AllowEdit = false;
        this.gcReceiptDate.OptionsColumn.AllowFocus = false;
        this.gcReceiptDate.OptionsColumn.ReadOnly = true;
        // 
        // gcIcons
        // 
        resources.ApplyResources(this.gcIcons, "gcIcons");
        this.gcIcons.ColumnEdit = this.ricboIcon;
        this.gcIcons.FieldName = "FILE_ICONS";
        this.gcIcons.Name = "gcIcons";
        this.gcIcons.OptionsColumn.AllowEdit = false;
        this.gcIcons.OptionsColumn.AllowFocus = false;
        this.gcIcons.OptionsColumn.AllowMove = false;
        this.gcIcons.OptionsColumn.ReadOnly = true;
        // 
        // ricboIcon
        // 
        resources.ApplyResources(this.ricboIcon, "ricboIcon");
        this.ricboIcon.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricboIcon.Buttons"))))});
        this.ricboIcon.Name = "ricboIcon";
        this.ricboIcon.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
        this.ricboIcon.SmallImages = this.imlFileIcons;
        this.ricboIcon.Sorted = true;
        // 
        // imlFileIcons
        // 
        this.imlFileIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
        resources.ApplyResources(this.imlFileIcons, "imlFileIcons");
        this.imlFileIcons.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // gcSheetSize
        // 
        resources.ApplyResources(this.gcSheetSize, "gcSheetSize");
        this.gcSheetSize.FieldName = "SHT_DESC";
        this.gcSheetSize.Name = "gcSheetSize";
        this.gcSheetSize.OptionsColumn.AllowEdit = false;
        // 
        // grProjDesc
        // 
        resources.ApplyResources(this.grProjDesc, "grProjDesc");
        this.grProjDesc.FieldName = "ORDER_DESCRIPTION";
        this.grProjDesc.Name = "grProjDesc";
        this.grProjDesc.OptionsColumn.AllowEdit = false;
        // 
        // gcClientDoc
        // 
        resources.ApplyResources(this.gcClientDoc, "gcClientDoc");
        this.gcClientDoc.FieldName = "CLIENT_DOC_NO";
        this.gcClientDoc.Name = "gcClientDoc";
        this.gcClientDoc.OptionsColumn.AllowEdit = false;
        // 
        // gcVendorNo
        // 
        resources.ApplyResources(this.gcVendorNo, "gcVendorNo");
        this.gcVendorNo.FieldName = "VENDOR_DOC_NO";
        this.gcVendorNo.Name = "gcVendorNo";
        this.gcVendorNo.OptionsColumn.AllowEdit = false;
        // 
        // gcExtAgeTransNo
        // 
        resources.ApplyResources(this.gcExtAgeTransNo, "gcExtAgeTransNo");
        this.gcExtAgeTransNo.FieldName = "EXT_AGENCY_TRN_NO";
        this.gcExtAgeTransNo.Name = "gcExtAgeTransNo";
        this.gcExtAgeTransNo.OptionsColumn.AllowEdit = false;
        this.gcExtAgeTransNo.OptionsFilter.ImmediateUpdateAutoFilter = false;
        // 
        // gcExtAgeTransRcptDate
        // 
        resources.ApplyResources(this.gcExtAgeTransRcptDate, "gcExtAgeTransRcptDate");
        this.gcExtAgeTransRcptDate.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
        this.gcExtAgeTransRcptDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        this.gcExtAgeTransRcptDate.FieldName = "EXT_AGENCY_TRN_RCPT_DATE";
        this.gcExtAgeTransRcptDate.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
        this.gcExtAgeTransRcptDate.Name = "gcExtAgeTransRcptDate";
        this.gcExtAgeTransRcptDate.OptionsColumn.AllowEdit = false;
        this.gcExtAgeTransRcptDate.OptionsFilter.ImmediateUpdateAutoFilter = false;
        // 
        // gcIntApprStatusCode
        // 
        resources.ApplyResources(this.gcIntApprStatusCode, "gcIntApprStatusCode");
        this.gcIntApprStatusCode.FieldName = "INT_APPR_STATUS_CODE";
        this.gcIntApprStatusCode.Name = "gcIntApprStatusCode";
        this.gcIntApprStatusCode.OptionsColumn.AllowEdit = false;
        this.gcIntApprStatusCode.OptionsFilter.ImmediateUpdateAutoFilter = false;
        // 
        // gcInternalStatusDescription
        // 
        resources.ApplyResources(this.gcInternalStatusDescription, "gcInternalStatusDescription");
        this.gcInternalStatusDescription.FieldName = "INTR_STAT_DESC";
        this.gcInternalStatusDescription.Name = "gcInternalStatusDescription";
        this.gcInternalStatusDescription.OptionsColumn.AllowEdit = false;
        // 
        // gcApprovalStatusCodeInt
        // 
        resources.ApplyResources(this.gcApprovalStatusCodeInt, "gcApprovalStatusCodeInt");
        this.gcApprovalStatusCodeInt.FieldName = "APP_STAT_CODE";
        this.gcApprovalStatusCodeInt.Name = "gcApprovalStatusCodeInt";
        this.gcApprovalStatusCodeInt.OptionsColumn.AllowEdit = false;
        // 
        // gcApprovalStatusCodeClient
        // 
        resources.ApplyResources(this.gcApprovalStatusCodeClient, "gcApprovalStatusCodeClient");
        this.gcApprovalStatusCodeClient.FieldName = "CLIENT_CODE";
        this.gcApprovalStatusCodeClient.Name = "gcApprovalStatusCodeClient";
        this.gcApprovalStatusCodeClient.OptionsColumn.AllowEdit = false;
        // 
        // gcApprovalStatusDescription
        // 
        resources.ApplyResources(this.gcApprovalStatusDescription, "gcApprovalStatusDescription");
        this.gcApprovalStatusDescription.FieldName = "APP_STATUS_DESCRIPTION";
        this.gcApprovalStatusDescription.Name = "gcApprovalStatusDescription";
        this.gcApprovalStatusDescription.OptionsColumn.AllowEdit = false;
        // 
        // gcPublish
        // 
        resources.ApplyResources(this.gcPublish, "gcPublish");
        this.gcPublish.FieldName = "IS_PUBLISHED";
        this.gcPublish.Name = "gcPublish";
        this.gcPublish.OptionsColumn.AllowEdit = false;
        // 
        // gcExpRcptDate
        // 
        resources.ApplyResources(this.gcExpRcptDate, "gcExpRcptDate");
        this.gcExpRcptDate.FieldName = "EXPECTED_RCPT_DATE";
        this.gcExpRcptDate.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
        this.gcExpRcptDate.Name = "gcExpRcptDate";
        this.gcExpRcptDate.OptionsColumn.AllowEdit = false;
        this.gcExpRcptDate.OptionsFilter.ImmediateUpdateAutoFilter = false;
        // 
        // gcExpectedReply
        // 
        resources.ApplyResources(this.gcExpectedReply, "gcExpectedReply");
        this.gcExpectedReply.FieldName = "EXPECTED_REPLY_DATE";
        this.gcExpectedReply.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
        this.gcExpectedReply.Name = "gcExpectedReply";
        this.gcExpectedReply.OptionsColumn.AllowEdit = false;
        this.gcExpectedReply.OptionsColumn.AllowFocus = false;
        // 
        // gcReceipt_Date
        // 
        resources.ApplyResources(this.gcReceipt_Date, "gcReceipt_Date");
        this.gcReceipt_Date.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
        this.gcReceipt_Date.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        this.gcReceipt_Date.FieldName = "CORR_RECEIPT_DATE";
        this.gcReceipt_Date.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
        this.gcReceipt_Date.Name = "gcReceipt_Date";
        this.gcReceipt_Date.OptionsColumn.AllowEdit = false;
        this.gcReceipt_Date.OptionsColumn.AllowFocus = false;
        // 
        // gcToBeRepliedBY
        // 
        resources.ApplyResources(this.gcToBeRepliedBY, "gcToBeRepliedBY");
        this.gcToBeRepliedBY.FieldName = "TO_BE_REPLIED_BY";
        this.gcToBeRepliedBY.Name = "gcToBeRepliedBY";
        this.gcToBeRepliedBY.OptionsColumn.AllowEdit = false;
        this.gcToBeRepliedBY.OptionsColumn.AllowFocus = false;
        // 
        // gcAssociation
        // 
        this.gcAssociation.ColumnEdit = this.riicAssociation;
        this.gcAssociation.FieldName = "HAS_FILES_ATTACHED";
        this.gcAssociation.Name = "gcAssociation";
        this.gcAssociation.OptionsColumn.AllowEdit = false;
        this.gcAssociation.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
        this.gcAssociation.OptionsColumn.ReadOnly = true;
        resources.ApplyResources(this.gcAssociation, "gcAssociation");
        // 
        // riicAssociation
        // 
        resources.ApplyResources(this.riicAssociation, "riicAssociation");
        this.riicAssociation.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicAssociation.Buttons"))))});
        this.riicAssociation.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicAssociation.Items"), resources.GetObject("riicAssociation.Items1"), ((int)(resources.GetObject("riicAssociation.Items2"))))});
        this.riicAssociation.Name = "riicAssociation";
        this.riicAssociation.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
        this.riicAssociation.SmallImages = this.imlIcons;
        // 
        // imlIcons
        // 
        this.imlIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIcons.ImageStream")));
        this.imlIcons.TransparentColor = System.Drawing.Color.Transparent;
        this.imlIcons.Images.SetKeyName(0, "0.png");
        this.imlIcons.Images.SetKeyName(1, "mail.gif");
        // 
        // gcSelect
        // 
        resources.ApplyResources(this.gcSelect, "gcSelect");
        this.gcSelect.ColumnEdit = this.repChk;
        this.gcSelect.FieldName = "ICHK";
        this.gcSelect.Name = "gcSelect";
        this.gcSelect.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
        this.gcSelect.OptionsColumn.AllowMove = false;
        this.gcSelect.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
        this.gcSelect.OptionsColumn.ShowInCustomizationForm = false;
        // 
        // repChk
        // 
        resources.ApplyResources(this.repChk, "repChk");
        this.repChk.Name = "repChk";
        this.repChk.ValueChecked = 1;
        this.repChk.ValueUnchecked = 0;
        // 
        // gcObsoleteBy
        // 
        resources.ApplyResources(this.gcObsoleteBy, "gcObsoleteBy");
        this.gcObsoleteBy.FieldName = "OBSOLETE_BY";
        this.gcObsoleteBy.Name = "gcObsoleteBy";
        this.gcObsoleteBy.OptionsColumn.AllowEdit = false;
        // 
        // gcObsoleteOn
        // 
        resources.ApplyResources(this.gcObsoleteOn, "gcObsoleteOn");
        this.gcObsoleteOn.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
        this.gcObsoleteOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        this.gcObsoleteOn.FieldName = "OBSOLETE_ON";
        this.gcObsoleteOn.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
        this.gcObsoleteOn.Name = "gcObsoleteOn";
        this.gcObsoleteOn.OptionsColumn.AllowEdit = false;
        // 
        // gcRevokeBy
        // 
        resources.ApplyResources(this.gcRevokeBy, "gcRevokeBy");
        this.gcRevokeBy.FieldName = "REVOKED_BY";
        this.gcRevokeBy.Name = "gcRevokeBy";
        this.gcRevokeBy.OptionsColumn.AllowEdit = false;
        // 
        // gcRevokeOn
        // 
        resources.ApplyResources(this.gcRevokeOn, "gcRevokeOn");
        this.gcRevokeOn.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
        this.gcRevokeOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        this.gcRevokeOn.FieldName = "REVOKED_ON";
        this.gcRevokeOn.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
        this.gcRevokeOn.Name = "gcRevokeOn";
        this.gcRevokeOn.OptionsColumn.AllowEdit = false;
        // 
        // gcEndOfLife
        // 
        resources.ApplyResources(this.gcEndOfLife, "gcEndOfLife");
        this.gcEndOfLife.FieldName = "END_OF_LIFE";
        this.gcEndOfLife.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
        this.gcEndOfLife.Name = "gcEndOfLife";
        this.gcEndOfLife.OptionsColumn.AllowEdit = false;
        // 
        // gcCrRefNo
        // 
        resources.ApplyResources(this.gcCrRefNo, "gcCrRefNo");
        this.gcCrRefNo.FieldName = "CR_REF_NO";
        this.gcCrRefNo.MinWidth = 150;
        this.gcCrRefNo.Name = "gcCrRefNo";
        this.gcCrRefNo.OptionsColumn.AllowEdit = false;
        // 
        // gcCnRefNo
        // 
        resources.ApplyResources(this.gcCnRefNo, "gcCnRefNo");
        this.gcCnRefNo.FieldName = "CN_REF_NO";
        this.gcCnRefNo.MinWidth = 150;
        this.gcCnRefNo.Name = "gcCnRefNo";
        this.gcCnRefNo.OptionsColumn.AllowEdit = false;
        // 
        // gcWF_Team
        // 
        resources.ApplyResources(this.gcWF_Team, "gcWF_Team");
        this.gcWF_Team.FieldName = "WF_TEAM_NAME";
        this.gcWF_Team.Name = "gcWF_Team";
        this.gcWF_Team.OptionsColumn.AllowEdit = false;
        this.gcWF_Team.OptionsColumn.AllowFocus = false;
        this.gcWF_Team.OptionsColumn.ReadOnly = true;
        // 
        // gcMailFrom
        // 
        resources.ApplyResources(this.gcMailFrom, "gcMailFrom");
        this.gcMailFrom.FieldName = "MAIL_FROM";
        this.gcMailFrom.Name = "gcMailFrom";
        this.gcMailFrom.OptionsColumn.AllowEdit = false;
        this.gcMailFrom.OptionsColumn.ReadOnly = true;
        // 
        // gridColumn7
        // 
        resources.ApplyResources(this.gridColumn7, "gridColumn7");
        this.gridColumn7.FieldName = "MAIL_TO";
        this.gridColumn7.Name = "gridColumn7";
        this.gridColumn7.OptionsColumn.AllowEdit = false;
        this.gridColumn7.OptionsColumn.ReadOnly = true;
        // 
        // gcReceivedBackOn
        // 
        resources.ApplyResources(this.gcReceivedBackOn, "gcReceivedBackOn");
        this.gcReceivedBackOn.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
        this.gcReceivedBackOn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        this.gcReceivedBackOn.FieldName = "RECIVE_BACK_ON";
        this.gcReceivedBackOn.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
        this.gcReceivedBackOn.Name = "gcReceivedBackOn";
        this.gcReceivedBackOn.OptionsColumn.AllowEdit = false;
        // 
        // gcLatestTransNo
        // 
        resources.ApplyResources(this.gcLatestTransNo, "gcLatestTransNo");
        this.gcLatestTransNo.FieldName = "LATEST_TRANS_REFNO";
        this.gcLatestTransNo.Name = "gcLatestTransNo";
        this.gcLatestTransNo.OptionsColumn.ReadOnly = true;
        // 
        // gcClientRefNo
        // 
        resources.ApplyResources(this.gcClientRefNo, "gcClientRefNo");
        this.gcClientRefNo.FieldName = "CLIENT_REF";
        this.gcClientRefNo.Name = "gcClientRefNo";
        this.gcClientRefNo.OptionsColumn.ReadOnly = true;
        // 
        // gcWfStage
        // 
        resources.ApplyResources(this.gcWfStage, "gcWfStage");
        this.gcWfStage.FieldName = "CURRENT_STAGE";
        this.gcWfStage.Name = "gcWfStage";
        this.gcWfStage.OptionsColumn.ReadOnly = true;
        // 
        // gcWfStageResources
        // 
        resources.ApplyResources(this.gcWfStageResources, "gcWfStageResources");
        this.gcWfStageResources.FieldName = "CURRENT_STAGE_RESOURCES";
        this.gcWfStageResources.Name = "gcWfStageResources";
        this.gcWfStageResources.OptionsColumn.ReadOnly = true;
        // 
        // gcApprovalRequirementDescription
        // 
        resources.ApplyResources(this.gcApprovalRequirementDescription, "gcApprovalRequirementDescription");
        this.gcApprovalRequirementDescription.FieldName = "APR_REQ_DESC";
        this.gcApprovalRequirementDescription.Name = "gcApprovalRequirementDescription";
        this.gcApprovalRequirementDescription.OptionsColumn.AllowEdit = false;
        // 
        // gcExpReceiveBackDate
        // 
        resources.ApplyResources(this.gcExpReceiveBackDate, "gcExpReceiveBackDate");
        this.gcExpReceiveBackDate.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
        this.gcExpReceiveBackDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
        this.gcExpReceiveBackDate.FieldName = "EXPECTED_RECEIVE_BACK_DATE";
        this.gcExpReceiveBackDate.MinWidth = 200;
        this.gcExpReceiveBackDate.Name = "gcExpReceiveBackDate";
        this.gcExpReceiveBackDate.OptionsColumn.AllowEdit = false;
        this.gcExpReceiveBackDate.OptionsColumn.AllowFocus = false;
        this.gcExpReceiveBackDate.OptionsColumn.ReadOnly = true;
        // 
        // gcSubmittalNumber
        // 
        resources.ApplyResources(this.gcSubmittalNumber, "gcSubmittalNumber");
        this.gcSubmittalNumber.FieldName = "SUBMITTAL_REF_NO";
        this.gcSubmittalNumber.Name = "gcSubmittalNumber";
        this.gcSubmittalNumber.OptionsColumn.AllowEdit = false;
        this.gcSubmittalNumber.OptionsColumn.AllowFocus = false;
        this.gcSubmittalNumber.OptionsColumn.ReadOnly = true;
        // 
        // gcPrevAppStatCodeInt
        // 
        resources.ApplyResources(this.gcPrevAppStatCodeInt, "gcPrevAppStatCodeInt");
        this.gcPrevAppStatCodeInt.FieldName = "PREV_APP_STAT_CODE";
        this.gcPrevAppStatCodeInt.Name = "gcPrevAppStatCodeInt";
        this.gcPrevAppStatCodeInt.OptionsColumn.AllowEdit = false;
        // 
        // gcPrevAppStatCodeClient
        // 
        resources.ApplyResources(this.gcPrevAppStatCodeClient, "gcPrevAppStatCodeClient");
        this.gcPrevAppStatCodeClient.FieldName = "PREV_CLIENT_CODE";
        this.gcPrevAppStatCodeClient.Name = "gcPrevAppStatCodeClient";
        this.gcPrevAppStatCodeClient.OptionsColumn.AllowEdit = false;
        // 
        // gcPrevAppStatCode
        // 
        resources.ApplyResources(this.gcPrevAppStatCode, "gcPrevAppStatCode");
        this.gcPrevAppStatCode.FieldName = "PREV_APP_STATUS_DESCRIPTION";
        this.gcPrevAppStatCode.Name = "gcPrevAppStatCode";
        this.gcPrevAppStatCode.OptionsColumn.AllowEdit = false;
        // 
        // ricboStatus
        // 
        resources.ApplyResources(this.ricboStatus, "ricboStatus");
        this.ricboStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricboStatus.Buttons"))))});
        this.ricboStatus.Name = "ricboStatus";
        this.ricboStatus.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
        // 
        // riicFileTypes
        // 
        resources.ApplyResources(this.riicFileTypes, "riicFileTypes");
        this.riicFileTypes.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicFileTypes.Buttons"))))});
        this.riicFileTypes.Name = "riicFileTypes";
        // 
        // riicAssociationStatus
        // 
        resources.ApplyResources(this.riicAssociationStatus, "riicAssociationStatus");
        this.riicAssociationStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicAssociationStatus.Buttons"))))});
        this.riicAssociationStatus.Name = "riicAssociationStatus";
        this.riicAssociationStatus.SmallImages = this.imlIcons;
        // 
        // rpiDate
        // 
        resources.ApplyResources(this.rpiDate, "rpiDate");
        this.rpiDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDate.Buttons"))))});
        this.rpiDate.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
        this.rpiDate.Name = "rpiDate";
        // 
        // toolTipController
        // 
        this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
        // 
        // panel10
        // 
        this.panel10.Controls.Add(this.tsgrdSR);
        resources.ApplyResources(this.panel10, "panel10");
        this.panel10.Name = "panel10";
        // 
        // tsgrdSR
        // 
        resources.ApplyResources(this.tsgrdSR, "tsgrdSR");
        this.tsgrdSR.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSrExpColl});
        this.tsgrdSR.Name = "tsgrdSR";
        // 
        // tsbSrExpColl
        // 
        this.tsbSrExpColl.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.tsbSrExpColl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        resources.ApplyResources(this.tsbSrExpColl, "tsbSrExpColl");
        this.tsbSrExpColl.Name = "tsbSrExpColl";
        this.tsbSrExpColl.Click += new System.EventHandler(this.tsbSrExpColl_Click);
        // 
        // xTabAttachments
        // 
        this.xTabAttachments.Controls.Add(this.panel12);
        this.xTabAttachments.Name = "xTabAttachments";
        resources.ApplyResources(this.xTabAttachments, "xTabAttachments");
        // 
        // panel12
        // 
        this.panel12.Controls.Add(this.panel14);
        this.panel12.Controls.Add(this.panel13);
        resources.ApplyResources(this.panel12, "panel12");
        this.panel12.Name = "panel12";
        // 
        // panel14
        // 
        this.panel14.Controls.Add(this.pbWorkinProgress_Asso);
        this.panel14.Controls.Add(this.grdAttachement);
        resources.ApplyResources(this.panel14, "panel14");
        this.panel14.Name = "panel14";
        // 
        // pbWorkinProgress_Asso
        // 
        resources.ApplyResources(this.pbWorkinProgress_Asso, "pbWorkinProgress_Asso");
        this.pbWorkinProgress_Asso.Name = "pbWorkinProgress_Asso";
        this.pbWorkinProgress_Asso.TabStop = false;
        // 
        // grdAttachement
        // 
        this.grdAttachement.ContextMenuStrip = this.cmnuAttachSearch;
        resources.ApplyResources(this.grdAttachement, "grdAttachement");
        this.grdAttachement.MainView = this.gridAssoResultView;
        this.grdAttachement.Name = "grdAttachement";
        this.grdAttachement.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridAssoResultView});
        this.grdAttachement.DoubleClick += new System.EventHandler(this.grdAttachement_DoubleClick);
        // 
        // cmnuAttachSearch
        // 
        this.cmnuAttachSearch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmViewAsso,
            this.tsmGoToOriginalDoc,
            this.tsmCopyOutAsso,
            this.tsmReplaceAsso,
            this.tsmShowDetAsso});
        this.cmnuAttachSearch.Name = "cmnuAttachSearch";
        resources.ApplyResources(this.cmnuAttachSearch, "cmnuAttachSearch");
        this.cmnuAttachSearch.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuAttachSearch_Opening);
        // 
        // tsmViewAsso
        // 
        resources.ApplyResources(this.tsmViewAsso, "tsmViewAsso");
        this.tsmViewAsso.Name = "tsmViewAsso";
        this.tsmViewAsso.Click += new System.EventHandler(this.tsmViewAsso_Click);
        // 
        // tsmGoToOriginalDoc
        // 
        resources.ApplyResources(this.tsmGoToOriginalDoc, "tsmGoToOriginalDoc");
        this.tsmGoToOriginalDoc.Name = "tsmGoToOriginalDoc";
        this.tsmGoToOriginalDoc.Click += new System.EventHandler(this.tsmGoToOriginalDoc_Click);
        // 
        // tsmCopyOutAsso
        // 
        resources.ApplyResources(this.tsmCopyOutAsso, "tsmCopyOutAsso");
        this.tsmCopyOutAsso.Name = "tsmCopyOutAsso";
        this.tsmCopyOutAsso.Click += new System.EventHandler(this.tsmCopyOutAsso_Click);
        // 
        // tsmReplaceAsso
        // 
        resources.ApplyResources(this.tsmReplaceAsso, "tsmReplaceAsso");
        this.tsmReplaceAsso.Name = "tsmReplaceAsso";
        this.tsmReplaceAsso.Click += new System.EventHandler(this.tsmReplaceAsso_Click);
        // 
        // tsmShowDetAsso
        // 
        resources.ApplyResources(this.tsmShowDetAsso, "tsmShowDetAsso");
        this.tsmShowDetAsso.Name = "tsmShowDetAsso";
        this.tsmShowDetAsso.Click += new System.EventHandler(this.tsmShowDetAsso_Click);
        // 
        // gridAssoResultView
        // 
        this.gridAssoResultView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
        this.grdDocNo,
        this.grdClRevNo,
        this.grdClUserRevNo,
        this.grdClFileName,
        this.grdClAssociation,
        this.grdClDescAssoPurpose,
        this.grdDocIdAsso,
        this.grdIdocId,
        this.gridColumn6,
        this.grdDocDesc,
        this.grdDocStatus,
        this.grdOrderNo});
        this.gridAssoResultView.GridControl = this.grdAttachement;
        this.gridAssoResultView.GroupCount = 1;
        this.gridAssoResultView.Name = "gridAssoResultView";
        this.gridAssoResultView.OptionsBehavior.Editable = false;
        this.gridAssoResultView.OptionsView.ColumnAutoWidth = false;
        this.gridAssoResultView.OptionsView.ShowAutoFilterRow = true;
        this.gridAssoResultView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
        new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.grdDocNo, DevExpress.Data.ColumnSortOrder.Ascending)});
        // 
        // grdDocNo
        // 
        resources.ApplyResources(this.grdDocNo, "grdDocNo");
        this.grdDocNo.FieldName = "DOC_NO";
        this.grdDocNo.Name = "grdDocNo";
        // 
        // grdClRevNo
        // 
        resources.ApplyResources(this.grdClRevNo, "grdClRevNo");
        this.grdClRevNo.FieldName = "REV_NO_VALUE";
        this.grdClRevNo.Name = "grdClRevNo";
        // 
        // grdClUserRevNo
        // 
        resources.ApplyResources(this.grdClUserRevNo, "grdClUserRevNo");
        this.grdClUserRevNo.FieldName = "USER_REV_NO_VALUE";
        this.grdClUserRevNo.Name = "grdClUserRevNo";
        // 
        // grdClFileName
        // 
        resources.ApplyResources(this.grdClFileName, "grdClFileName");
        this.grdClFileName.FieldName = "ORIGINAL_F_NAME_ATTACH";
        this.grdClFileName.Name = "grdClFileName";
        // 
        // grdClAssociation
        // 
        resources.ApplyResources(this.grdClAssociation, "grdClAssociation");
        this.grdClAssociation.FieldName = "ASSOC_PURPOSE";
        this.grdClAssociation.Name = "grdClAssociation";
        // 
        // grdClDescAssoPurpose
        // 
        resources.ApplyResources(this.grdClDescAssoPurpose, "grdClDescAssoPurpose");
        this.grdClDescAssoPurpose.FieldName = "DESCRIPTION";
        this.grdClDescAssoPurpose.Name = "grdClDescAssoPurpose";
        // 
        // grdDocIdAsso
        // 
        resources.ApplyResources(this.grdDocIdAsso, "grdDocIdAsso");
        this.grdDocIdAsso.FieldName = "DOC_ID_ASSO";
        this.grdDocIdAsso.Name = "grdDocIdAsso";
        this.grdDocIdAsso.OptionsColumn.ShowInCustomizationForm = false;
        // 
        // grdIdocId
        // 
        resources.ApplyResources(this.grdIdocId, "grdIdocId");
        this.grdIdocId.FieldName = "LINK_OBJECT_ID";
        this.grdIdocId.Name = "grdIdocId";
        this.grdIdocId.OptionsColumn.ShowInCustomizationForm = false;
        // 
        // gridColumn6
        // 
        resources.ApplyResources(this.gridColumn6, "gridColumn6");
        this.gridColumn6.FieldName = "ASSO_VER_NO";
        this.gridColumn6.Name = "gridColumn6";
        this.gridColumn6.OptionsColumn.ShowInCustomizationForm = false;
        // 
        // grdDocDesc
        // 
        resources.ApplyResources(this.grdDocDesc, "grdDocDesc");
        this.grdDocDesc.FieldName = "DOC_DESCRIPTION";
        this.grdDocDesc.Name = "grdDocDesc";
        // 
        // grdDocStatus
        // 
        resources.ApplyResources(this.grdDocStatus, "grdDocStatus");
        this.grdDocStatus.FieldName = "STATUS_DISPLAY";
        this.grdDocStatus.Name = "grdDocStatus";
        // 
        // grdOrderNo
        // 
        resources.ApplyResources(this.grdOrderNo, "grdOrderNo");
        this.grdOrderNo.FieldName = "ORDER_NO";
        this.grdOrderNo.Name = "grdOrderNo";
        // 
        // panel13
        // 
        this.panel13.Controls.Add(this.toolStrip2);
        resources.ApplyResources(this.panel13, "panel13");
        this.panel13.Name = "panel13";
        // 
        // toolStrip2
        // 
        resources.ApplyResources(this.toolStrip2, "toolStrip2");
        this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAssoUpDown});
        this.toolStrip2.Name = "toolStrip2";
        // 
        // tsbAssoUpDown
        // 
        this.tsbAssoUpDown.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.tsbAssoUpDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        resources.ApplyResources(this.tsbAssoUpDown, "tsbAssoUpDown");
        this.tsbAssoUpDown.Name = "tsbAssoUpDown";
        this.tsbAssoUpDown.Click += new System.EventHandler(this.tsbAssoUpDown_Click);
        // 
        // panel3
        // 
        this.panel3.Controls.Add(this.chkSearch);
        this.panel3.Controls.Add(this.chkPreview);
        this.panel3.Controls.Add(this.lnklblMoreDtls);
        resources.ApplyResources(this.panel3, "panel3");
        this.panel3.Name = "panel3";
        // 
        // chkSearch
        // 
        resources.ApplyResources(this.chkSearch, "chkSearch");
        this.chkSearch.Name = "chkSearch";
        this.chkSearch.UseVisualStyleBackColor = true;
        this.chkSearch.CheckedChanged += new System.EventHandler(this.chkSearch_CheckedChanged);
        // 
        // chkPreview
        // 
        resources.ApplyResources(this.chkPreview, "chkPreview");
        this.chkPreview.Name = "chkPreview";
        this.chkPreview.UseVisualStyleBackColor = true;
        this.chkPreview.CheckedChanged += new System.EventHandler(this.chkPreview_CheckedChanged);
        // 
        // lnklblMoreDtls
        // 
        resources.ApplyResources(this.lnklblMoreDtls, "lnklblMoreDtls");
        this.lnklblMoreDtls.Name = "lnklblMoreDtls";
        this.lnklblMoreDtls.TabStop = true;
        this.lnklblMoreDtls.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklblMoreDtls_LinkClicked);
        // 
        // panel2
        // 
        this.panel2.Controls.Add(this.panel5);
        resources.ApplyResources(this.panel2, "panel2");
        this.panel2.Name = "panel2";
        // 
        // panel5
        // 
        this.panel5.Controls.Add(this.label3);
        this.panel5.Controls.Add(this.chkShowCustomView);
        this.panel5.Controls.Add(this.lblMessage);
        this.panel5.Controls.Add(this.nudMaxRecords);
        resources.ApplyResources(this.panel5, "panel5");
        this.panel5.Name = "panel5";
        // 
        // label3
        // 
        resources.ApplyResources(this.label3, "label3");
        this.label3.Name = "label3";
        // 
        // chkShowCustomView
        // 
        resources.ApplyResources(this.chkShowCustomView, "chkShowCustomView");
        this.chkShowCustomView.Name = "chkShowCustomView";
        this.chkShowCustomView.UseVisualStyleBackColor = true;
        this.chkShowCustomView.CheckedChanged += new System.EventHandler(this.chkShowCustomView_CheckedChanged);
        // 
        // lblMessage
        // 
        resources.ApplyResources(this.lblMessage, "lblMessage");
        this.lblMessage.Name = "lblMessage";
        // 
        // nudMaxRecords
        // 
        resources.ApplyResources(this.nudMaxRecords, "nudMaxRecords");
        this.nudMaxRecords.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
        this.nudMaxRecords.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        this.nudMaxRecords.Name = "nudMaxRecords";
        this.nudMaxRecords.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
        this.nudMaxRecords.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nudMaxRecords_KeyDown);
        // 
        // nbrDocPreview
        // 
        this.nbrDocPreview.ActiveGroup = this.nbrGDocPreview;
        this.nbrDocPreview.ContentButtonHint = null;
        this.nbrDocPreview.Controls.Add(this.navBarGroupControlContainer5);
        resources.ApplyResources(this.nbrDocPreview, "nbrDocPreview");
        this.nbrDocPreview.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.Default | DevExpress.XtraNavBar.NavBarDragDrop.AllowDrag
            | DevExpress.XtraNavBar.NavBarDragDrop.AllowDrop | DevExpress.XtraNavBar.NavBarDragDrop.AllowOuterDrop;
        this.nbrDocPreview.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.nbrGDocPreview});
        this.nbrDocPreview.Name = "nbrDocPreview";
        this.nbrDocPreview.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
        this.nbrDocPreview.OptionsNavPane.NavPaneState = DevExpress.XtraNavBar.NavPaneState.Collapsed;
        this.nbrDocPreview.View = new DevExpress.XtraNavBar.ViewInfo.NavigationPaneViewInfoRegistrator();
        this.nbrDocPreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nbrDocPreview_MouseDown);
        // 
        // nbrGDocPreview
        // 
        resources.ApplyResources(this.nbrGDocPreview, "nbrGDocPreview");
        this.nbrGDocPreview.ControlContainer = this.navBarGroupControlContainer5;
        this.nbrGDocPreview.Expanded = true;
        this.nbrGDocPreview.GroupClientHeight = 80;
        this.nbrGDocPreview.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
        this.nbrGDocPreview.Name = "nbrGDocPreview";
        // 
        // navBarGroupControlContainer5
        // 
        this.navBarGroupControlContainer5.Controls.Add(this.webPreview);
        this.navBarGroupControlContainer5.Name = "navBarGroupControlContainer5";
        resources.ApplyResources(this.navBarGroupControlContainer5, "navBarGroupControlContainer5");
        // 
        // webPreview
        // 
        resources.ApplyResources(this.webPreview, "webPreview");
        this.webPreview.Name = "webPreview";
        // 
        // nbrDocumentProperties
        // 
        this.nbrDocumentProperties.ActiveGroup = this.nbrGDocProperties;
        this.nbrDocumentProperties.ContentButtonHint = null;
        this.nbrDocumentProperties.Controls.Add(this.navBarGroupControlContainer1);
        this.nbrDocumentProperties.Controls.Add(this.navBarGroupControlContainer3);
        this.nbrDocumentProperties.Controls.Add(this.navBarGroupControlContainer6);
        this.nbrDocumentProperties.Controls.Add(this.navBarGroupControlContainer2);
        resources.ApplyResources(this.nbrDocumentProperties, "nbrDocumentProperties");
        this.nbrDocumentProperties.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.Default | DevExpress.XtraNavBar.NavBarDragDrop.AllowDrag
            | DevExpress.XtraNavBar.NavBarDragDrop.AllowDrop | DevExpress.XtraNavBar.NavBarDragDrop.AllowOuterDrop;
        this.nbrDocumentProperties.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.nbrGDocProperties,
            this.nbrAdvanceSearch,
            this.nbrGContentSearch,
            this.nbrGAttachSearch});
        this.nbrDocumentProperties.Name = "nbrDocumentProperties";
        this.nbrDocumentProperties.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth1")));
        this.nbrDocumentProperties.View = new DevExpress.XtraNavBar.ViewInfo.NavigationPaneViewInfoRegistrator();
        this.nbrDocumentProperties.ActiveGroupChanged += new DevExpress.XtraNavBar.NavBarGroupEventHandler(this.nbrDocumentProperties_ActiveGroupChanged);
        this.nbrDocumentProperties.Click += new System.EventHandler(this.nbrDocumentProperties_Click);
        this.nbrDocumentProperties.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nbrDocumentProperties_MouseDown);
        // 
        // nbrGDocProperties
        // 
        resources.ApplyResources(this.nbrGDocProperties, "nbrGDocProperties");
        this.nbrGDocProperties.ControlContainer = this.navBarGroupControlContainer1;
        this.nbrGDocProperties.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.AllowDrag;
        this.nbrGDocProperties.Expanded = true;
        this.nbrGDocProperties.GroupClientHeight = 184;
        this.nbrGDocProperties.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
        this.nbrGDocProperties.Name = "nbrGDocProperties";
        this.nbrGDocProperties.SmallImage = global::Document.Properties.Resources.Search_Property_16;
        this.nbrGDocProperties.ItemChanged += new System.EventHandler(this.nbrGDocProperties_ItemChanged);
        // 
        // navBarGroupControlContainer1
        // 
        this.navBarGroupControlContainer1.Controls.Add(this.panel8);
        this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
        resources.ApplyResources(this.navBarGroupControlContainer1, "navBarGroupControlContainer1");
        // 
        // panel8
        // 
        this.panel8.Controls.Add(this.panel7);
        this.panel8.Controls.Add(this.panel6);
        resources.ApplyResources(this.panel8, "panel8");
        this.panel8.Name = "panel8";
        // 
        // panel7
        // 
        this.panel7.Controls.Add(this.txtDocNo);
        this.panel7.Controls.Add(this.GCDocProperty);
        resources.ApplyResources(this.panel7, "panel7");
        this.panel7.Name = "panel7";
        // 
        // txtDocNo
        // 
        resources.ApplyResources(this.txtDocNo, "txtDocNo");
        this.txtDocNo.Name = "txtDocNo";
        this.txtDocNo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtDocNo_MouseClick);
        this.txtDocNo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtDocNo_KeyUp);
        // 
        // GCDocProperty
        // 
        resources.ApplyResources(this.GCDocProperty, "GCDocProperty");
        this.GCDocProperty.MainView = this.gvDocProperty;
        this.GCDocProperty.Name = "GCDocProperty";
        DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
        gridLevelNode1.RelationName = "Level1";
        this.GCDocProperty.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
    }
}
}
