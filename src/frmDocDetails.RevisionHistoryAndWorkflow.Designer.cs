using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace Document
    {
    public partial class frmDocDetails : Form
        {
        /// <summary>
        /// Configures revision-history, workflow and grid controls; captions and layout come from
        /// the form's resources, and each FieldName binds a data column.
        /// </summary>
        private void InitializeComponentPart4()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocDetails));
            this.tlcApprovalStatusCodeRH.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcApprovalStatusCodeRH.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcApprovalStatusDescRH, "tlcApprovalStatusDescRH");
            this.tlcApprovalStatusDescRH.FieldName = "DESCRIPTION";
            this.tlcApprovalStatusDescRH.Name = "tlcApprovalStatusDescRH";
            this.tlcApprovalStatusDescRH.OptionsColumn.AllowEdit = false;
            this.tlcApprovalStatusDescRH.OptionsColumn.AllowFocus = false;
            this.tlcApprovalStatusDescRH.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcApprovalStatusDescRH.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcApprovalStatusCodeInterRH, "tlcApprovalStatusCodeInterRH");
            this.tlcApprovalStatusCodeInterRH.FieldName = "APP_STAT_CODE";
            this.tlcApprovalStatusCodeInterRH.Name = "tlcApprovalStatusCodeInterRH";
            this.tlcApprovalStatusCodeInterRH.OptionsColumn.AllowEdit = false;
            this.tlcApprovalStatusCodeInterRH.OptionsColumn.AllowFocus = false;
            this.tlcApprovalStatusCodeInterRH.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcApprovalStatusCodeInterRH.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcReleasedBy, "tlcReleasedBy");
            this.tlcReleasedBy.FieldName = "RELEASED_BY";
            this.tlcReleasedBy.Name = "tlcReleasedBy";
            this.tlcReleasedBy.OptionsColumn.AllowEdit = false;
            this.tlcReleasedBy.OptionsColumn.AllowFocus = false;
            this.tlcReleasedBy.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcReleasedBy.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcReleasedOn, "tlcReleasedOn");
            this.tlcReleasedOn.FieldName = "RELEASED_ON";
            this.tlcReleasedOn.Name = "tlcReleasedOn";
            this.tlcReleasedOn.OptionsColumn.AllowEdit = false;
            this.tlcReleasedOn.OptionsColumn.AllowFocus = false;
            this.tlcReleasedOn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcReleasedOn.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcExternalAgencyTransmittalNumber, "tlcExternalAgencyTransmittalNumber");
            this.tlcExternalAgencyTransmittalNumber.FieldName = "EXT_AGENCY_TRN_NO";
            this.tlcExternalAgencyTransmittalNumber.Name = "tlcExternalAgencyTransmittalNumber";
            this.tlcExternalAgencyTransmittalNumber.OptionsColumn.AllowEdit = false;
            this.tlcExternalAgencyTransmittalNumber.OptionsColumn.AllowFocus = false;
            this.tlcExternalAgencyTransmittalNumber.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcExternalAgencyTransmittalNumber.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcExternalAgencyTransmittalReceiptDate, "tlcExternalAgencyTransmittalReceiptDate");
            this.tlcExternalAgencyTransmittalReceiptDate.FieldName = "EXT_AGENCY_TRN_RCPT_DATE";
            this.tlcExternalAgencyTransmittalReceiptDate.Name = "tlcExternalAgencyTransmittalReceiptDate";
            this.tlcExternalAgencyTransmittalReceiptDate.OptionsColumn.AllowEdit = false;
            this.tlcExternalAgencyTransmittalReceiptDate.OptionsColumn.AllowFocus = false;
            this.tlcExternalAgencyTransmittalReceiptDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcExternalAgencyTransmittalReceiptDate.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcObsStatusRH, "tlcObsStatusRH");
            this.tlcObsStatusRH.FieldName = "OBSOLETE_STATUS";
            this.tlcObsStatusRH.Name = "tlcObsStatusRH";
            resources.ApplyResources(this.tlcRHFileIcon, "tlcRHFileIcon");
            this.tlcRHFileIcon.ColumnEdit = ricboIcon;
            this.tlcRHFileIcon.FieldName = "FILE_ICONS";
            this.tlcRHFileIcon.Name = "tlcRHFileIcon";
            this.tlcRHFileIcon.OptionsColumn.AllowEdit = false;
            this.tlcRHFileIcon.OptionsColumn.AllowFocus = false;
            this.tlcRHFileIcon.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRHFileIcon.OptionsColumn.FixedWidth = true;
            this.tlcRHFileIcon.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.ricboIcon, "ricboIcon");
            this.ricboIcon.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("ricboIcon.Buttons")) });
            this.ricboIcon.LargeImages = this.imgRHFileIcon;
            this.ricboIcon.Name = "ricboIcon";
            this.ricboIcon.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.ricboIcon.SmallImages = this.imgRHFileIcon;
            this.imgRHFileIcon.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imgRHFileIcon, "imgRHFileIcon");
            this.imgRHFileIcon.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tlcAssoType
            // 
            resources.ApplyResources(this.tlcAssoType, "tlcAssoType");
            this.tlcAssoType.FieldName = "ASSOCIATION_TYPE";
            this.tlcAssoType.Name = "tlcAssoType";
            this.tlcAssoType.OptionsColumn.AllowEdit = false;
            // 
            // tlcFileId
            // 
            resources.ApplyResources(this.tlcFileId, "tlcFileId");
            this.tlcFileId.FieldName = "FILE_ID";
            this.tlcFileId.Name = "tlcFileId";
            this.tlcFileId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcFileId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcParentFileId
            // 
            resources.ApplyResources(this.tlcParentFileId, "tlcParentFileId");
            this.tlcParentFileId.FieldName = "PARENT_FILE_ID";
            this.tlcParentFileId.Name = "tlcParentFileId";
            // 
            // tlcgeno_key
            // 
            resources.ApplyResources(this.tlcgeno_key, "tlcgeno_key");
            this.tlcgeno_key.FieldName = "GENO_KEY";
            this.tlcgeno_key.Name = "tlcgeno_key";
            // 
            // tlcProjectId
            // 
            resources.ApplyResources(this.tlcProjectId, "tlcProjectId");
            this.tlcProjectId.FieldName = "ORDER_ID";
            this.tlcProjectId.Name = "tlcProjectId";
            // 
            // tlc_Client_Doc_no
            // 
            resources.ApplyResources(this.tlc_Client_Doc_no, "tlc_Client_Doc_no");
            this.tlc_Client_Doc_no.FieldName = "CLIENT_DOC_NO";
            this.tlc_Client_Doc_no.Name = "tlc_Client_Doc_no";
            // 
            // tlc_User_rev_no
            // 
            resources.ApplyResources(this.tlc_User_rev_no, "tlc_User_rev_no");
            this.tlc_User_rev_no.FieldName = "treeListColumn28";
            this.tlc_User_rev_no.Name = "tlc_User_rev_no";
            // 
            // tlc_TRANS_REV
            // 
            resources.ApplyResources(this.tlc_TRANS_REV, "tlc_TRANS_REV");
            this.tlc_TRANS_REV.FieldName = "TRANS_REV";
            this.tlc_TRANS_REV.Name = "tlc_TRANS_REV";
            this.tlc_TRANS_REV.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcrevisedon
            // 
            resources.ApplyResources(this.gcrevisedon, "gcrevisedon");
            this.gcrevisedon.FieldName = "REVISED_ON";
            this.gcrevisedon.Name = "gcrevisedon";
            // 
            // label12
            // 
            this.label12.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // tpLH
            //
            this.tpLH.Controls.Add(this.tsIssuePurposeHistory);
            this.tpLH.Controls.Add(this.xtlLcsRev);
            this.tpLH.Controls.Add(this.label1);
            resources.ApplyResources(this.tpLH, "tpLH");
            this.tpLH.Name = "tpLH";
            this.tpLH.UseVisualStyleBackColor = true;
            // 
            // tsIssuePurposeHistory
            // 
            this.tsIssuePurposeHistory.Items.AddRange(new ToolStripItem[] {
            this.tsbCompareLatestIPH,
            this.tsbCompareIPH,
            this.tsbAnnotationsIPH,
            this.tsbViewSpecterIPH,
            this.tsbCopyOutIPH,
            this.tsbViewIPH});
            resources.ApplyResources(this.tsIssuePurposeHistory, "tsIssuePurposeHistory");
            this.tsIssuePurposeHistory.Name = "tsIssuePurposeHistory";
            // 
            // tsbCompareLatestIPH
            // 
            resources.ApplyResources(this.tsbCompareLatestIPH, "tsbCompareLatestIPH");
            this.tsbCompareLatestIPH.Name = "tsbCompareLatestIPH";
            this.tsbCompareLatestIPH.Click += new System.EventHandler(this.tsbCompareLatestIPH_Click);
            // 
            // tsbCompareIPH
            // 
            resources.ApplyResources(this.tsbCompareIPH, "tsbCompareIPH");
            this.tsbCompareIPH.Name = "tsbCompareIPH";
            this.tsbCompareIPH.Click += new System.EventHandler(this.tsbCompareIPH_Click);
            // 
            // tsbAnnotationsIPH
            // 
            resources.ApplyResources(this.tsbAnnotationsIPH, "tsbAnnotationsIPH");
            this.tsbAnnotationsIPH.Name = "tsbAnnotationsIPH";
            this.tsbAnnotationsIPH.Click += new System.EventHandler(this.tsbAnnotationsIPH_Click);
            // 
            // tsbViewSpecterIPH
            // 
            resources.ApplyResources(this.tsbViewSpecterIPH, "tsbViewSpecterIPH");
            this.tsbViewSpecterIPH.Name = "tsbViewSpecterIPH";
            this.tsbViewSpecterIPH.Click += new System.EventHandler(this.tsbViewSpecterIPH_Click);
            // 
            // tsbCopyOutIPH
            // 
            resources.ApplyResources(this.tsbCopyOutIPH, "tsbCopyOutIPH");
            this.tsbCopyOutIPH.Name = "tsbCopyOutIPH";
            this.tsbCopyOutIPH.Click += new System.EventHandler(this.tsbCopyOutIPH_Click);
            // 
            // tsbViewIPH
            // 
            resources.ApplyResources(this.tsbViewIPH, "tsbViewIPH");
            this.tsbViewIPH.Name = "tsbViewIPH";
            this.tsbViewIPH.Click += new System.EventHandler(this.tsbViewIPH_Click);
            // 
            // xtlLcsRev
            // 
            this.xtlLcsRev.AllowDrop = true;
            this.xtlLcsRev.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn16,
            this.treeListColumn17,
            this.treeListColumn18,
            this.treeListColumn23,
            this.treeListColumn26,
            this.tlcDocStatus,
            this.treeListColumn19,
            this.treeListColumn24,
            this.treeListColumn20,
            this.treeListColumn21,
            this.treeListColumn22,
            this.treeListColumn27,
            this.treeListColumn28,
            this.grdRevisedon});
            resources.ApplyResources(this.xtlLcsRev, "xtlLcsRev");
            this.xtlLcsRev.Name = "xtlLcsRev";
            this.xtlLcsRev.OptionsBehavior.PopulateServiceColumns = true;
            this.xtlLcsRev.OptionsMenu.EnableColumnMenu = false;
            this.xtlLcsRev.OptionsMenu.EnableFooterMenu = false;
            this.xtlLcsRev.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlLcsRev.OptionsSelection.MultiSelect = true;
            this.xtlLcsRev.OptionsView.ShowRoot = false;
            this.xtlLcsRev.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.xtlLcsRev_NodeCellStyle);
            this.xtlLcsRev.SelectionChanged += new System.EventHandler(this.xtlLcsRev_SelectionChanged);
            // 
            // treeListColumn16
            // 
            resources.ApplyResources(this.treeListColumn16, "treeListColumn16");
            this.treeListColumn16.FieldName = "IDOC_ID";
            this.treeListColumn16.Name = "treeListColumn16";
            this.treeListColumn16.OptionsColumn.AllowEdit = false;
            this.treeListColumn16.OptionsColumn.AllowFocus = false;
            this.treeListColumn16.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn16.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn17
            // 
            resources.ApplyResources(this.treeListColumn17, "treeListColumn17");
            this.treeListColumn17.FieldName = "DOC_NO";
            this.treeListColumn17.Name = "treeListColumn17";
            this.treeListColumn17.OptionsColumn.AllowEdit = false;
            this.treeListColumn17.OptionsColumn.AllowFocus = false;
            this.treeListColumn17.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn17.OptionsColumn.ReadOnly = true;
            this.treeListColumn17.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn18
            // 
            resources.ApplyResources(this.treeListColumn18, "treeListColumn18");
            this.treeListColumn18.FieldName = "DOC_DESCRIPTION";
            this.treeListColumn18.Name = "treeListColumn18";
            this.treeListColumn18.OptionsColumn.AllowEdit = false;
            this.treeListColumn18.OptionsColumn.AllowFocus = false;
            this.treeListColumn18.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn18.OptionsColumn.ReadOnly = true;
            this.treeListColumn18.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn23
            // 
            this.treeListColumn23.AppearanceCell.Options.UseTextOptions = true;
            this.treeListColumn23.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.treeListColumn23, "treeListColumn23");
            this.treeListColumn23.FieldName = "REV_NO_VALUE";
            this.treeListColumn23.Name = "treeListColumn23";
            this.treeListColumn23.OptionsColumn.AllowEdit = false;
            this.treeListColumn23.OptionsColumn.AllowFocus = false;
            this.treeListColumn23.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn23.OptionsColumn.ReadOnly = true;
            this.treeListColumn23.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn26
            // 
            resources.ApplyResources(this.treeListColumn26, "treeListColumn26");
            this.treeListColumn26.FieldName = "REVISION_REMARKS";
            this.treeListColumn26.Name = "treeListColumn26";
            this.treeListColumn26.OptionsColumn.AllowEdit = false;
            this.treeListColumn26.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn26.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocStatus
            // 
            resources.ApplyResources(this.tlcDocStatus, "tlcDocStatus");
            this.tlcDocStatus.FieldName = "STATUS_CAPTION";
            this.tlcDocStatus.Name = "tlcDocStatus";
            this.tlcDocStatus.OptionsColumn.AllowEdit = false;
            this.tlcDocStatus.OptionsColumn.AllowMove = false;
            this.tlcDocStatus.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocStatus.OptionsColumn.ReadOnly = true;
            this.tlcDocStatus.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn19
            // 
            resources.ApplyResources(this.treeListColumn19, "treeListColumn19");
            this.treeListColumn19.FieldName = "USER_REV_NO_VALUE";
            this.treeListColumn19.Name = "treeListColumn19";
            this.treeListColumn19.OptionsColumn.AllowEdit = false;
            this.treeListColumn19.OptionsColumn.AllowFocus = false;
            this.treeListColumn19.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn19.OptionsColumn.ReadOnly = true;
            this.treeListColumn19.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn24
            // 
            resources.ApplyResources(this.treeListColumn24, "treeListColumn24");
            this.treeListColumn24.FieldName = "STATUS_DESC";
            this.treeListColumn24.Name = "treeListColumn24";
            this.treeListColumn24.OptionsColumn.AllowEdit = false;
            this.treeListColumn24.OptionsColumn.AllowMove = false;
            this.treeListColumn24.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn24.OptionsColumn.ReadOnly = true;
            this.treeListColumn24.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn20
            // 
            resources.ApplyResources(this.treeListColumn20, "treeListColumn20");
            this.treeListColumn20.FieldName = "APP_STAT_CODE";
            this.treeListColumn20.Name = "treeListColumn20";
            this.treeListColumn20.OptionsColumn.AllowEdit = false;
            this.treeListColumn20.OptionsColumn.AllowMove = false;
            this.treeListColumn20.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn20.OptionsColumn.ReadOnly = true;
            this.treeListColumn20.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn21
            // 
            resources.ApplyResources(this.treeListColumn21, "treeListColumn21");
            this.treeListColumn21.FieldName = "DESCRIPTION";
            this.treeListColumn21.Name = "treeListColumn21";
            this.treeListColumn21.OptionsColumn.AllowEdit = false;
            this.treeListColumn21.OptionsColumn.AllowMove = false;
            this.treeListColumn21.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn21.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn22
            // 
            resources.ApplyResources(this.treeListColumn22, "treeListColumn22");
            this.treeListColumn22.FieldName = "CLIENT_APPR_CODE";
            this.treeListColumn22.Name = "treeListColumn22";
            this.treeListColumn22.OptionsColumn.AllowEdit = false;
            this.treeListColumn22.OptionsColumn.AllowMove = false;
            this.treeListColumn22.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn22.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn27
            // 
            resources.ApplyResources(this.treeListColumn27, "treeListColumn27");
            this.treeListColumn27.FieldName = "DOC_REVISED_ON";
            this.treeListColumn27.Name = "treeListColumn27";
            this.treeListColumn27.OptionsColumn.AllowEdit = false;
            // 
            // treeListColumn28
            // 
            resources.ApplyResources(this.treeListColumn28, "treeListColumn28");
            this.treeListColumn28.FieldName = "CLIENT_DOC_NO";
            this.treeListColumn28.Name = "treeListColumn28";
            // 
            // grdRevisedon
            // 
            resources.ApplyResources(this.grdRevisedon, "grdRevisedon");
            this.grdRevisedon.FieldName = "DOC_REVISED_ON";
            this.grdRevisedon.Name = "grdRevisedon";
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbWF
            // 
            this.tbWF.BackColor = System.Drawing.SystemColors.Control;
            this.tbWF.Controls.Add(this.panel5);
            this.tbWF.Controls.Add(this.panel4);
            this.tbWF.Controls.Add(this.panel3);
            resources.ApplyResources(this.tbWF, "tbWF");
            this.tbWF.Name = "tbWF";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.pnlWF);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // pnlWF
            // 
            this.pnlWF.Controls.Add(this.gbLegends);
            this.pnlWF.Controls.Add(this.afWFPreview);
            resources.ApplyResources(this.pnlWF, "pnlWF");
            this.pnlWF.Name = "pnlWF";
            // 
            // gbLegends
            // 
            resources.ApplyResources(this.gbLegends, "gbLegends");
            this.gbLegends.Controls.Add(this.lblUnguidedRecall);
            this.gbLegends.Controls.Add(this.lblGuidedUnprocsedTxt);
            this.gbLegends.Controls.Add(this.lblUnguidedFwd);
            this.gbLegends.Controls.Add(this.lblGuidedCurrTxt);
            this.gbLegends.Controls.Add(this.lblUnguidedClosed);
            this.gbLegends.Controls.Add(this.lblGuidedCurrImage);
            this.gbLegends.Controls.Add(this.lblUnguidedOpen);
            this.gbLegends.Controls.Add(this.lblGuidedCompletedTxt);
            this.gbLegends.Controls.Add(this.lblGuidedUnProcesdImage);
            this.gbLegends.Controls.Add(this.lblGuidedCompletdImg);
            this.gbLegends.Name = "gbLegends";
            this.gbLegends.TabStop = false;
            // 
            // lblUnguidedRecall
            // 
            resources.ApplyResources(this.lblUnguidedRecall, "lblUnguidedRecall");
            this.lblUnguidedRecall.Name = "lblUnguidedRecall";
            // 
            // lblGuidedUnprocsedTxt
            // 
            resources.ApplyResources(this.lblGuidedUnprocsedTxt, "lblGuidedUnprocsedTxt");
            this.lblGuidedUnprocsedTxt.Name = "lblGuidedUnprocsedTxt";
            // 
            // lblUnguidedFwd
            // 
            resources.ApplyResources(this.lblUnguidedFwd, "lblUnguidedFwd");
            this.lblUnguidedFwd.Name = "lblUnguidedFwd";
            // 
            // lblGuidedCurrTxt
            // 
            resources.ApplyResources(this.lblGuidedCurrTxt, "lblGuidedCurrTxt");
            this.lblGuidedCurrTxt.Name = "lblGuidedCurrTxt";
            // 
            // lblUnguidedClosed
            // 
            resources.ApplyResources(this.lblUnguidedClosed, "lblUnguidedClosed");
            this.lblUnguidedClosed.Name = "lblUnguidedClosed";
            // 
            // lblGuidedCurrImage
            // 
            this.lblGuidedCurrImage.BackColor = System.Drawing.Color.LightBlue;
            this.lblGuidedCurrImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblGuidedCurrImage.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.lblGuidedCurrImage, "lblGuidedCurrImage");
            this.lblGuidedCurrImage.Name = "lblGuidedCurrImage";
            // 
            // lblUnguidedOpen
            // 
            resources.ApplyResources(this.lblUnguidedOpen, "lblUnguidedOpen");
            this.lblUnguidedOpen.Name = "lblUnguidedOpen";
            // 
            // lblGuidedCompletedTxt
            // 
            resources.ApplyResources(this.lblGuidedCompletedTxt, "lblGuidedCompletedTxt");
            this.lblGuidedCompletedTxt.Name = "lblGuidedCompletedTxt";
            // 
            // lblGuidedUnProcesdImage
            // 
            this.lblGuidedUnProcesdImage.BackColor = System.Drawing.Color.OrangeRed;
            this.lblGuidedUnProcesdImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.lblGuidedUnProcesdImage, "lblGuidedUnProcesdImage");
            this.lblGuidedUnProcesdImage.Name = "lblGuidedUnProcesdImage";
            // 
            // lblGuidedCompletdImg
            // 
            this.lblGuidedCompletdImg.BackColor = System.Drawing.Color.DarkRed;
            this.lblGuidedCompletdImg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.lblGuidedCompletdImg, "lblGuidedCompletdImg");
            this.lblGuidedCompletdImg.Name = "lblGuidedCompletdImg";
            // 
            // afWFPreview
            // 
            resources.ApplyResources(this.afWFPreview, "afWFPreview");
            this.afWFPreview.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.afWFPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.afWFPreview.CanChangeDst = false;
            this.afWFPreview.CanChangeOrg = false;
            this.afWFPreview.CanDrawLink = false;
            this.afWFPreview.CanDrawNode = false;
            this.afWFPreview.CanLabelEdit = false;
            this.afWFPreview.CanMoveNode = false;
            this.afWFPreview.CanMultiLink = false;
            this.afWFPreview.CanReflexLink = false;
            this.afWFPreview.CanSizeNode = false;
            this.afWFPreview.CanStretchLink = false;
            this.afWFPreview.MultiSel = false;
            this.afWFPreview.Name = "afWFPreview";
            this.afWFPreview.PageUnit = System.Drawing.GraphicsUnit.Pixel;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.pnlOptions);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // pnlOptions
            // 
            this.pnlOptions.BackColor = System.Drawing.SystemColors.Control;
            this.pnlOptions.Controls.Add(this.lklShowWorkflow);
            this.pnlOptions.Controls.Add(this.lblShowLegends);
            this.pnlOptions.Controls.Add(this.label22);
            this.pnlOptions.Controls.Add(this.ztZoom);
            resources.ApplyResources(this.pnlOptions, "pnlOptions");
            this.pnlOptions.Name = "pnlOptions";
            // 
            // lklShowWorkflow
            // 
            resources.ApplyResources(this.lklShowWorkflow, "lklShowWorkflow");
            this.lklShowWorkflow.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lklShowWorkflow.LinkColor = System.Drawing.Color.Blue;
            this.lklShowWorkflow.Name = "lklShowWorkflow";
            this.lklShowWorkflow.TabStop = true;
            this.lklShowWorkflow.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklShowWorkflow_LinkClicked);
            // 
            // lblShowLegends
            // 
            resources.ApplyResources(this.lblShowLegends, "lblShowLegends");
            this.lblShowLegends.Name = "lblShowLegends";
            this.lblShowLegends.Click += new System.EventHandler(this.lblShowLegends_Click);
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // ztZoom
            // 
            resources.ApplyResources(this.ztZoom, "ztZoom");
            this.ztZoom.Name = "ztZoom";
            this.ztZoom.Properties.Maximum = 200;
            this.ztZoom.Properties.Middle = 5;
            this.ztZoom.Properties.Minimum = iXTLAD_LAST_MODIFIED_ON;
            this.ztZoom.Properties.ScrollThumbStyle = DevExpress.XtraEditors.Repository.ScrollThumbStyle.ArrowDownRight;
            this.ztZoom.Value = 100;
            this.ztZoom.ValueChanged += new System.EventHandler(this.ztZoom_ValueChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tsWorkflowDetails);
            this.panel3.Controls.Add(this.lblWF_Dtls);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // tsWorkflowDetails
            // 
            this.tsWorkflowDetails.Items.AddRange(new ToolStripItem[] {
            this.tsbSendWD,
            this.tsbFwdForInformationWD,
            this.tsbAssignWrokflowWD,
            this.tsbFlushWorkflowWD,
            this.tsbReassignUserWD});
            resources.ApplyResources(this.tsWorkflowDetails, "tsWorkflowDetails");
            this.tsWorkflowDetails.Name = "tsWorkflowDetails";
            // 
            // tsbSendWD
            // 
            this.tsbSendWD.Image = global::Document.Properties.Resources.navBarItemRoute_SmallImage;
            resources.ApplyResources(this.tsbSendWD, "tsbSendWD");
            this.tsbSendWD.Name = "tsbSendWD";
            this.tsbSendWD.Click += new System.EventHandler(this.tsbSendWD_Click);
            // 
            // tsbFwdForInformationWD
            // 
            this.tsbFwdForInformationWD.Image = global::Document.Properties.Resources.nbiForward_SmallImage;
            resources.ApplyResources(this.tsbFwdForInformationWD, "tsbFwdForInformationWD");
            this.tsbFwdForInformationWD.Name = "tsbFwdForInformationWD";
            this.tsbFwdForInformationWD.Click += new System.EventHandler(this.tsbFwdForInformationWD_Click);
            // 
            // tsbAssignWrokflowWD
            // 
            this.tsbAssignWrokflowWD.Image = global::Document.Properties.Resources.nbiShowWF1;
            resources.ApplyResources(this.tsbAssignWrokflowWD, "tsbAssignWrokflowWD");
            this.tsbAssignWrokflowWD.Name = "tsbAssignWrokflowWD";
            this.tsbAssignWrokflowWD.Click += new System.EventHandler(this.tsbAssignWrokflowWD_Click);
            // 
            // tsbFlushWorkflowWD
            // 
            this.tsbFlushWorkflowWD.Image = global::Document.Properties.Resources.tsmDetach3_Image;
            resources.ApplyResources(this.tsbFlushWorkflowWD, "tsbFlushWorkflowWD");
            this.tsbFlushWorkflowWD.Name = "tsbFlushWorkflowWD";
            this.tsbFlushWorkflowWD.Click += new System.EventHandler(this.tsbFlushWorkflowWD_Click);
            // 
            // tsbReassignUserWD
            // 
            this.tsbReassignUserWD.Image = global::Document.Properties.Resources.nbiReassignUser_SmallImage;
            resources.ApplyResources(this.tsbReassignUserWD, "tsbReassignUserWD");
            this.tsbReassignUserWD.Name = "tsbReassignUserWD";
            this.tsbReassignUserWD.Click += new System.EventHandler(this.tsbReassignUserWD_Click);
            // 
            // lblWF_Dtls
            // 
            resources.ApplyResources(this.lblWF_Dtls, "lblWF_Dtls");
            this.lblWF_Dtls.Name = "lblWF_Dtls";
            // 
            // tpDocUsageInformation
            // 
            resources.ApplyResources(this.tpDocUsageInformation, "tpDocUsageInformation");
            this.tpDocUsageInformation.Name = "tpDocUsageInformation";
            this.tpDocUsageInformation.UseVisualStyleBackColor = true;
            this.tpDocUsageInformation.Leave += new System.EventHandler(this.tpDocUsageInformation_Leave);
            // 
            // imageListForbuttons
            // 
            this.imageListForbuttons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListForbuttons.ImageStream")));
            this.imageListForbuttons.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListForbuttons.Images.SetKeyName(0, "DISK04.ICO");
            this.imageListForbuttons.Images.SetKeyName(1, "Search01.ICO");
            this.imageListForbuttons.Images.SetKeyName(2, "delete_16x.ico");
            this.imageListForbuttons.Images.SetKeyName(3, "DISKS04.ICO");
            this.imageListForbuttons.Images.SetKeyName(4, "navBarItemCopy.SmallImage.png");
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // treeListColumn5
            // 
            resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
            this.treeListColumn5.FieldName = "treeListColumn5";
            this.treeListColumn5.Name = "treeListColumn5";
            // 
            // treeListColumn6
            // 
            resources.ApplyResources(this.treeListColumn6, "treeListColumn6");
            this.treeListColumn6.FieldName = "treeListColumn6";
            this.treeListColumn6.Name = "treeListColumn6";
            // 
            // tlcDesc
            // 
            resources.ApplyResources(this.tlcDesc, "tlcDesc");
            this.tlcDesc.FieldName = "treeListColumn6";
            this.tlcDesc.Name = "tlcDesc";
            // 
            // treeListColumn7
            // 
            resources.ApplyResources(this.treeListColumn7, "treeListColumn7");
            this.treeListColumn7.FieldName = "treeListColumn7";
            this.treeListColumn7.Name = "treeListColumn7";
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "treeListColumn1";
            this.treeListColumn1.Name = "treeListColumn1";
            // 
            // treeListColumn2
            // 
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.FieldName = "treeListColumn2";
            this.treeListColumn2.Name = "treeListColumn2";
            // 
            // treeListColumn3
            // 
            resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
            this.treeListColumn3.FieldName = "treeListColumn3";
            this.treeListColumn3.Name = "treeListColumn3";
            // 
            // treeListColumn4
            // 
            resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
            this.treeListColumn4.FieldName = "treeListColumn4";
            this.treeListColumn4.Name = "treeListColumn4";
            // 
            // treeListColumn8
            // 
            resources.ApplyResources(this.treeListColumn8, "treeListColumn8");
            this.treeListColumn8.FieldName = "treeListColumn8";
            this.treeListColumn8.Name = "treeListColumn8";
            // 
            // treeListColumn9
            // 
            resources.ApplyResources(this.treeListColumn9, "treeListColumn9");
            this.treeListColumn9.FieldName = "treeListColumn9";
            this.treeListColumn9.Name = "treeListColumn9";
            // 
            // treeListColumn10
            // 
            resources.ApplyResources(this.treeListColumn10, "treeListColumn10");
            this.treeListColumn10.FieldName = "treeListColumn10";
            this.treeListColumn10.Name = "treeListColumn10";
            // 
            // treeListColumn11
            // 
            resources.ApplyResources(this.treeListColumn11, "treeListColumn11");
            this.treeListColumn11.FieldName = "treeListColumn11";
            this.treeListColumn11.Name = "treeListColumn11";
            // 
            // treeListColumn12
            // 
            resources.ApplyResources(this.treeListColumn12, "treeListColumn12");
            this.treeListColumn12.FieldName = "treeListColumn12";
            this.treeListColumn12.Name = "treeListColumn12";
            // 
            // treeListColumn13
            // 
            resources.ApplyResources(this.treeListColumn13, "treeListColumn13");
            this.treeListColumn13.FieldName = "treeListColumn13";
            this.treeListColumn13.Name = "treeListColumn13";
            // 
            // treeListColumn14
            // 
            resources.ApplyResources(this.treeListColumn14, "treeListColumn14");
            this.treeListColumn14.FieldName = "treeListColumn14";
            this.treeListColumn14.Name = "treeListColumn14";
            // 
            // tlcFileType
            // 
            resources.ApplyResources(this.tlcFileType, "tlcFileType");
            this.tlcFileType.FieldName = "treeListColumn14";
            this.tlcFileType.Name = "tlcFileType";
            // 
            // treeListColumn15
            // 
            resources.ApplyResources(this.treeListColumn15, "treeListColumn15");
            this.treeListColumn15.FieldName = "Internal Rev. No";
            this.treeListColumn15.Name = "treeListColumn15";
            this.treeListColumn15.OptionsColumn.AllowEdit = false;
            this.treeListColumn15.OptionsColumn.AllowFocus = false;
            this.treeListColumn15.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // grdChildViewRequests
            // 
            this.grdChildViewRequests.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grdcDocumentIDAssociatedInReq,
            this.grdcReqCode,
            this.grdReqStatusCode,
            this.grdcHasAttachments,
            this.grdcChangeReq,
            this.grdReqStatusDesc,
            this.grdcReason,
            this.grdcPriority,
            this.grdcRemarks,
            this.grdcRequestedBy,
            this.grdcRequestedOn,
            this.grdcAcceptedRejectedBy,
            this.grdcAcceptedRejectedOn,
            this.grdcCauseCode,
            this.grdcCauseDesc,
            this.grdcCancelRejectedBy,
            this.grdcCancelRejectedOn,
            this.grdcLastEditedBy,
            this.grdcLastEditedOn});
            this.grdChildViewRequests.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.grdChildViewRequests.Name = "grdChildViewRequests";
            this.grdChildViewRequests.OptionsCustomization.AllowColumnMoving = false;
            this.grdChildViewRequests.OptionsCustomization.AllowFilter = false;
            this.grdChildViewRequests.OptionsDetail.ShowDetailTabs = false;
            this.grdChildViewRequests.OptionsMenu.EnableColumnMenu = false;
            this.grdChildViewRequests.OptionsMenu.EnableFooterMenu = false;
            this.grdChildViewRequests.OptionsNavigation.AutoFocusNewRow = true;
            this.grdChildViewRequests.OptionsView.ColumnAutoWidth = false;
            this.grdChildViewRequests.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.grdChildViewRequests.OptionsView.ShowGroupPanel = false;
            this.grdChildViewRequests.OptionsView.ShowIndicator = false; 
            
            // 
            // grdcDocumentIDAssociatedInReq
            // 
            resources.ApplyResources(this.grdcDocumentIDAssociatedInReq, "grdcDocumentIDAssociatedInReq");
            this.grdcDocumentIDAssociatedInReq.FieldName = "OBJECT_ID";
            this.grdcDocumentIDAssociatedInReq.Name = "grdcDocumentIDAssociatedInReq";
            this.grdcDocumentIDAssociatedInReq.OptionsColumn.AllowEdit = false;
            this.grdcDocumentIDAssociatedInReq.OptionsColumn.AllowFocus = false;
            this.grdcDocumentIDAssociatedInReq.OptionsColumn.ReadOnly = true;
            this.grdcDocumentIDAssociatedInReq.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcReqCode
            // 
            resources.ApplyResources(this.grdcReqCode, "grdcReqCode");
            this.grdcReqCode.FieldName = "REQUEST_ID";
            this.grdcReqCode.Name = "grdcReqCode";
            this.grdcReqCode.OptionsColumn.AllowEdit = false;
            this.grdcReqCode.OptionsColumn.AllowFocus = false;
            this.grdcReqCode.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdcReqCode.OptionsColumn.AllowIncrementalSearch = false;
            this.grdcReqCode.OptionsColumn.ReadOnly = true;
            this.grdcReqCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdReqStatusCode
            // 
            this.grdReqStatusCode.ColumnEdit = this.rpoImageStatus;
            this.grdReqStatusCode.FieldName = "REQUEST_STATUS";
            this.grdReqStatusCode.Name = "grdReqStatusCode";
            this.grdReqStatusCode.OptionsColumn.AllowEdit = false;
            this.grdReqStatusCode.OptionsColumn.AllowFocus = false;
            this.grdReqStatusCode.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdReqStatusCode.OptionsColumn.AllowIncrementalSearch = false;
            this.grdReqStatusCode.OptionsColumn.AllowMove = false;
            this.grdReqStatusCode.OptionsColumn.AllowSize = false;
            this.grdReqStatusCode.OptionsColumn.FixedWidth = true;
            this.grdReqStatusCode.OptionsColumn.ReadOnly = true;
            this.grdReqStatusCode.OptionsColumn.ShowCaption = false;
            this.grdReqStatusCode.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.grdReqStatusCode, "grdReqStatusCode");
            resources.ApplyResources(this.rpoImageStatus, "rpoImageStatus");
            this.rpoImageStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("rpoImageStatus.Buttons")) });
            this.rpoImageStatus.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImageStatus.Items"), resources.GetObject("rpoImageStatus.Items1"), ((int)(resources.GetObject("rpoImageStatus.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImageStatus.Items3"), resources.GetObject("rpoImageStatus.Items4"), ((int)(resources.GetObject("rpoImageStatus.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImageStatus.Items6"), resources.GetObject("rpoImageStatus.Items7"), ((int)(resources.GetObject("rpoImageStatus.Items8"))))});
            this.rpoImageStatus.Name = "rpoImageStatus";
            // 
            // grdcHasAttachments
            // 
            this.grdcHasAttachments.ColumnEdit = this.rpoImages;
            this.grdcHasAttachments.FieldName = "HAS_ATTACHMENTS";
            resources.ApplyResources(this.grdcHasAttachments, "grdcHasAttachments");
            this.grdcHasAttachments.Name = "grdcHasAttachments";
            this.grdcHasAttachments.OptionsColumn.AllowEdit = false;
            this.grdcHasAttachments.OptionsColumn.AllowFocus = false;
            this.grdcHasAttachments.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdcHasAttachments.OptionsColumn.AllowIncrementalSearch = false;
            this.grdcHasAttachments.OptionsColumn.AllowMove = false;
            this.grdcHasAttachments.OptionsColumn.AllowSize = false;
            this.grdcHasAttachments.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.grdcHasAttachments.OptionsColumn.FixedWidth = true;
            this.grdcHasAttachments.OptionsColumn.ReadOnly = true;
            this.grdcHasAttachments.OptionsColumn.ShowCaption = false;
            this.grdcHasAttachments.OptionsColumn.ShowInCustomizationForm = false;
            this.grdcHasAttachments.OptionsFilter.AllowAutoFilter = false;
            this.grdcHasAttachments.OptionsFilter.AllowFilter = false;
            // 
            // rpoImages
            // 
            resources.ApplyResources(this.rpoImages, "rpoImages");
            this.rpoImages.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("rpoImages.Buttons")) });
            this.rpoImages.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImages.Items"), resources.GetObject("rpoImages.Items1"), ((int)(resources.GetObject("rpoImages.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImages.Items3"), resources.GetObject("rpoImages.Items4"), ((int)(resources.GetObject("rpoImages.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImages.Items6"), resources.GetObject("rpoImages.Items7"), ((int)(resources.GetObject("rpoImages.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImages.Items9"), resources.GetObject("rpoImages.Items10"), ((int)(resources.GetObject("rpoImages.Items11"))))});
            this.rpoImages.Name = "rpoImages";
            this.rpoImages.ReadOnly = true;
            // 
            // grdcChangeReq
            // 
            resources.ApplyResources(this.grdcChangeReq, "grdcChangeReq");
            this.grdcChangeReq.ColumnEdit = this.rpoMemoChange;
            this.grdcChangeReq.FieldName = "DESC_OF_CHANGE_NEEDED";
            this.grdcChangeReq.Name = "grdcChangeReq";
            this.grdcChangeReq.OptionsColumn.AllowEdit = false;
            this.grdcChangeReq.OptionsColumn.AllowFocus = false;
            this.grdcChangeReq.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.grdcChangeReq.OptionsColumn.ReadOnly = true;
            this.grdcChangeReq.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpoMemoChange
            // 
            resources.ApplyResources(this.rpoMemoChange, "rpoMemoChange");
            this.rpoMemoChange.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("rpoMemoChange.Buttons")) });
            this.rpoMemoChange.Name = "rpoMemoChange";
            this.rpoMemoChange.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.rpoMemoChange.ShowIcon = false;
            // 
            // grdReqStatusDesc
            // 
            resources.ApplyResources(this.grdReqStatusDesc, "grdReqStatusDesc");
            this.grdReqStatusDesc.FieldName = "REQUEST_STATUS_DESC";
            this.grdReqStatusDesc.Name = "grdReqStatusDesc";
            this.grdReqStatusDesc.OptionsColumn.AllowEdit = false;
            this.grdReqStatusDesc.OptionsColumn.AllowFocus = false;
            this.grdReqStatusDesc.OptionsColumn.ReadOnly = true;
            this.grdReqStatusDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcReason
            // 
            resources.ApplyResources(this.grdcReason, "grdcReason");
            this.grdcReason.ColumnEdit = this.rpoMemoReason;
            this.grdcReason.FieldName = "REASON_FOR_CHANGE";
            this.grdcReason.Name = "grdcReason";
            this.grdcReason.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.grdcReason.OptionsColumn.ReadOnly = true;
            this.grdcReason.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpoMemoReason
            // 
            resources.ApplyResources(this.rpoMemoReason, "rpoMemoReason");
            this.rpoMemoReason.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("rpoMemoReason.Buttons")) });
            this.rpoMemoReason.Name = "rpoMemoReason";
            this.rpoMemoReason.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.rpoMemoReason.ShowIcon = false;
            // 
            // grdcPriority
            // 
            resources.ApplyResources(this.grdcPriority, "grdcPriority");
            this.grdcPriority.FieldName = "PRIORITY";
            this.grdcPriority.Name = "grdcPriority";
            this.grdcPriority.OptionsColumn.AllowEdit = false;
            this.grdcPriority.OptionsColumn.AllowFocus = false;
            this.grdcPriority.OptionsColumn.ReadOnly = true;
            this.grdcPriority.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcRemarks
            // 
            resources.ApplyResources(this.grdcRemarks, "grdcRemarks");
            this.grdcRemarks.ColumnEdit = this.rpoMemoRemarks;
            this.grdcRemarks.FieldName = "REQUEST_REMARKS";
            this.grdcRemarks.Name = "grdcRemarks";
            this.grdcRemarks.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.grdcRemarks.OptionsColumn.ReadOnly = true;
            this.grdcRemarks.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpoMemoRemarks
            // 
            resources.ApplyResources(this.rpoMemoRemarks, "rpoMemoRemarks");
            this.rpoMemoRemarks.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("rpoMemoRemarks.Buttons")) });
            this.rpoMemoRemarks.Name = "rpoMemoRemarks";
            this.rpoMemoRemarks.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.rpoMemoRemarks.ShowIcon = false;
            // 
            // grdcRequestedBy
            // 
            resources.ApplyResources(this.grdcRequestedBy, "grdcRequestedBy");
            this.grdcRequestedBy.FieldName = "REQUEST_BY";
            this.grdcRequestedBy.Name = "grdcRequestedBy";
            this.grdcRequestedBy.OptionsColumn.AllowEdit = false;
            this.grdcRequestedBy.OptionsColumn.AllowFocus = false;
            this.grdcRequestedBy.OptionsColumn.ReadOnly = true;
            this.grdcRequestedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcRequestedOn
            // 
            resources.ApplyResources(this.grdcRequestedOn, "grdcRequestedOn");
            this.grdcRequestedOn.FieldName = "REQUEST_ON";
            this.grdcRequestedOn.Name = "grdcRequestedOn";
            this.grdcRequestedOn.OptionsColumn.AllowEdit = false;
            this.grdcRequestedOn.OptionsColumn.AllowFocus = false;
            this.grdcRequestedOn.OptionsColumn.ReadOnly = true;
            this.grdcRequestedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcAcceptedRejectedBy
            // 
            resources.ApplyResources(this.grdcAcceptedRejectedBy, "grdcAcceptedRejectedBy");
            this.grdcAcceptedRejectedBy.FieldName = "ACCEPTED_REJECTED_BY";
            this.grdcAcceptedRejectedBy.Name = "grdcAcceptedRejectedBy";
            this.grdcAcceptedRejectedBy.OptionsColumn.AllowEdit = false;
            this.grdcAcceptedRejectedBy.OptionsColumn.AllowFocus = false;
            this.grdcAcceptedRejectedBy.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdcAcceptedRejectedBy.OptionsColumn.ReadOnly = true;
            this.grdcAcceptedRejectedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcAcceptedRejectedOn
            // 
            resources.ApplyResources(this.grdcAcceptedRejectedOn, "grdcAcceptedRejectedOn");
            this.grdcAcceptedRejectedOn.FieldName = "ACCEPTED_REJECTED_ON";
            this.grdcAcceptedRejectedOn.Name = "grdcAcceptedRejectedOn";
            this.grdcAcceptedRejectedOn.OptionsColumn.AllowEdit = false;
            this.grdcAcceptedRejectedOn.OptionsColumn.AllowFocus = false;
            this.grdcAcceptedRejectedOn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdcAcceptedRejectedOn.OptionsColumn.ReadOnly = true;
            this.grdcAcceptedRejectedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcCauseCode
            // 
            resources.ApplyResources(this.grdcCauseCode, "grdcCauseCode");
            this.grdcCauseCode.FieldName = "CAUSE_CODE";
            this.grdcCauseCode.Name = "grdcCauseCode";
            this.grdcCauseCode.OptionsColumn.AllowEdit = false;
            this.grdcCauseCode.OptionsColumn.AllowFocus = false;
            this.grdcCauseCode.OptionsColumn.ReadOnly = true;
            this.grdcCauseCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcCauseDesc
            // 
            resources.ApplyResources(this.grdcCauseDesc, "grdcCauseDesc");
            this.grdcCauseDesc.FieldName = "CAUSE_DESCR";
            this.grdcCauseDesc.Name = "grdcCauseDesc";
            this.grdcCauseDesc.OptionsColumn.AllowEdit = false;
            this.grdcCauseDesc.OptionsColumn.AllowFocus = false;
            this.grdcCauseDesc.OptionsColumn.ReadOnly = true;
            this.grdcCauseDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcCancelRejectedBy
            // 
            resources.ApplyResources(this.grdcCancelRejectedBy, "grdcCancelRejectedBy");
            this.grdcCancelRejectedBy.FieldName = "CANCEL_REJECTION_BY";
            this.grdcCancelRejectedBy.Name = "grdcCancelRejectedBy";
            this.grdcCancelRejectedBy.OptionsColumn.AllowEdit = false;
            this.grdcCancelRejectedBy.OptionsColumn.AllowFocus = false;
            this.grdcCancelRejectedBy.OptionsColumn.ReadOnly = true;
            this.grdcCancelRejectedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcCancelRejectedOn
            // 
            resources.ApplyResources(this.grdcCancelRejectedOn, "grdcCancelRejectedOn");
            this.grdcCancelRejectedOn.FieldName = "CANCEL_REJECTION_ON";
            this.grdcCancelRejectedOn.Name = "grdcCancelRejectedOn";
            this.grdcCancelRejectedOn.OptionsColumn.AllowEdit = false;
            this.grdcCancelRejectedOn.OptionsColumn.AllowFocus = false;
            this.grdcCancelRejectedOn.OptionsColumn.ReadOnly = true;
            this.grdcCancelRejectedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcLastEditedBy
            // 
            resources.ApplyResources(this.grdcLastEditedBy, "grdcLastEditedBy");
            this.grdcLastEditedBy.FieldName = "LAST_EDITED_BY";
            this.grdcLastEditedBy.Name = "grdcLastEditedBy";
            this.grdcLastEditedBy.OptionsColumn.AllowEdit = false;
            this.grdcLastEditedBy.OptionsColumn.AllowFocus = false;
            this.grdcLastEditedBy.OptionsColumn.ReadOnly = true;
            this.grdcLastEditedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcLastEditedOn
            // 
            resources.ApplyResources(this.grdcLastEditedOn, "grdcLastEditedOn");
            this.grdcLastEditedOn.FieldName = "LAST_EDITED_ON";
            this.grdcLastEditedOn.Name = "grdcLastEditedOn";
            this.grdcLastEditedOn.OptionsColumn.AllowEdit = false;
            this.grdcLastEditedOn.OptionsColumn.AllowFocus = false;
            this.grdcLastEditedOn.OptionsColumn.ReadOnly = true;
            this.grdcLastEditedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdChildViewAttachments
            // 
            this.grdChildViewAttachments.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grdcAssociatedDocumentId,
            this.grdcDocumentIDInAttachments,
            this.grdcRequest_Id,
            this.grdcInOut,
            this.grdcFileName,
            this.grdcCheckOutBy,
            this.grdcCheckOutOn,
            this.grdcAttachmentType,
            this.grdcVaultFileName});
            this.grdChildViewAttachments.Name = "grdChildViewAttachments";
            this.grdChildViewAttachments.OptionsBehavior.Editable = false;
            this.grdChildViewAttachments.OptionsCustomization.AllowColumnMoving = false;
            this.grdChildViewAttachments.OptionsCustomization.AllowFilter = false;
            this.grdChildViewAttachments.OptionsMenu.EnableColumnMenu = false;
            this.grdChildViewAttachments.OptionsMenu.EnableFooterMenu = false;
            this.grdChildViewAttachments.OptionsMenu.EnableGroupPanelMenu = false;
            this.grdChildViewAttachments.OptionsSelection.MultiSelect = true;
            this.grdChildViewAttachments.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.grdChildViewAttachments.OptionsView.ShowGroupPanel = false;
            this.grdChildViewAttachments.OptionsView.ShowIndicator = false;
          
            
            // 
            // grdcAssociatedDocumentId
            // 
            resources.ApplyResources(this.grdcAssociatedDocumentId, "grdcAssociatedDocumentId");
            this.grdcAssociatedDocumentId.FieldName = "DOC_ID_ASSO";
            this.grdcAssociatedDocumentId.Name = "grdcAssociatedDocumentId";
            this.grdcAssociatedDocumentId.OptionsColumn.AllowEdit = false;
            this.grdcAssociatedDocumentId.OptionsColumn.AllowFocus = false;
            this.grdcAssociatedDocumentId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcDocumentIDInAttachments
            // 
            resources.ApplyResources(this.grdcDocumentIDInAttachments, "grdcDocumentIDInAttachments");
            this.grdcDocumentIDInAttachments.FieldName = "LINK_OBJECT_VER_NO";
            this.grdcDocumentIDInAttachments.Name = "grdcDocumentIDInAttachments";
            this.grdcDocumentIDInAttachments.OptionsColumn.AllowEdit = false;
            this.grdcDocumentIDInAttachments.OptionsColumn.AllowFocus = false;
            this.grdcDocumentIDInAttachments.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcRequest_Id
            // 
            resources.ApplyResources(this.grdcRequest_Id, "grdcRequest_Id");
            this.grdcRequest_Id.FieldName = "LINK_OBJECT_INT_REV_NO";
            this.grdcRequest_Id.Name = "grdcRequest_Id";
            this.grdcRequest_Id.OptionsColumn.AllowFocus = false;
            // 
            // grdcInOut
            // 
            this.grdcInOut.ColumnEdit = this.rpoImages;
            this.grdcInOut.FieldName = "IN_OUT";
            this.grdcInOut.Name = "grdcInOut";
            this.grdcInOut.OptionsColumn.AllowEdit = false;
            this.grdcInOut.OptionsColumn.AllowFocus = false;
            this.grdcInOut.OptionsColumn.AllowMove = false;
            this.grdcInOut.OptionsColumn.AllowSize = false;
            this.grdcInOut.OptionsColumn.FixedWidth = true;
            this.grdcInOut.OptionsColumn.ReadOnly = true;
            this.grdcInOut.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.grdcInOut, "grdcInOut");
            // 
            // grdcFileName
            // 
            resources.ApplyResources(this.grdcFileName, "grdcFileName");
            this.grdcFileName.FieldName = "ORIGINAL_F_NAME";
            this.grdcFileName.Name = "grdcFileName";
            this.grdcFileName.OptionsColumn.AllowEdit = false;
            this.grdcFileName.OptionsColumn.AllowFocus = false;
            this.grdcFileName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcCheckOutBy
            // 
            resources.ApplyResources(this.grdcCheckOutBy, "grdcCheckOutBy");
            this.grdcCheckOutBy.FieldName = "C_OUT_BY";
            this.grdcCheckOutBy.Name = "grdcCheckOutBy";
            this.grdcCheckOutBy.OptionsColumn.AllowEdit = false;
            this.grdcCheckOutBy.OptionsColumn.AllowFocus = false;
            this.grdcCheckOutBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcCheckOutOn
            // 
            resources.ApplyResources(this.grdcCheckOutOn, "grdcCheckOutOn");
            this.grdcCheckOutOn.FieldName = "C_OUT_ON";
            this.grdcCheckOutOn.Name = "grdcCheckOutOn";
            this.grdcCheckOutOn.OptionsColumn.AllowEdit = false;
            this.grdcCheckOutOn.OptionsColumn.AllowFocus = false;
            this.grdcCheckOutOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcAttachmentType
            // 
            resources.ApplyResources(this.grdcAttachmentType, "grdcAttachmentType");
            this.grdcAttachmentType.FieldName = "ATTACHMENT_TYPE";
            this.grdcAttachmentType.Name = "grdcAttachmentType";
            this.grdcAttachmentType.OptionsColumn.AllowFocus = false;
            // 
            // grdcVaultFileName
            // 
            resources.ApplyResources(this.grdcVaultFileName, "grdcVaultFileName");
            this.grdcVaultFileName.FieldName = "FILE_ID";
            this.grdcVaultFileName.Name = "grdcVaultFileName";
            this.grdcVaultFileName.OptionsColumn.AllowEdit = false;
            // 
            // grdMainViewSheets
            // 
            this.grdMainViewSheets.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grdcObjectID,
            this.grdcObjNo,
            this.grdObjType,
            this.grdcDesc,
            this.grdUserRevNo,
            this.grdcIntRev,
            this.grdcSheetNo,
            this.grdcLCSRevNo,
            this.grdcWFTeam,
            this.grdcParentID,
            this.grdcEXPECT_COMP_DATE,
            this.grdcObjTypeString});
            this.grdMainViewSheets.Name = "grdMainViewSheets";
            this.grdMainViewSheets.OptionsBehavior.AutoSelectAllInEditor = false;
            this.grdMainViewSheets.OptionsCustomization.AllowColumnMoving = false;
            this.grdMainViewSheets.OptionsCustomization.AllowFilter = false;
            this.grdMainViewSheets.OptionsCustomization.AllowGroup = false;
            this.grdMainViewSheets.OptionsFilter.AllowColumnMRUFilterList = false;
            this.grdMainViewSheets.OptionsMenu.EnableColumnMenu = false;
            this.grdMainViewSheets.OptionsView.GroupDrawMode = DevExpress.XtraGrid.Views.Grid.GroupDrawMode.Office2003;
            this.grdMainViewSheets.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.grdMainViewSheets.OptionsView.ShowGroupPanel = false;
            this.grdMainViewSheets.OptionsView.ShowIndicator = false;
           
            // 
            // grdcObjectID
            // 
            resources.ApplyResources(this.grdcObjectID, "grdcObjectID");
            this.grdcObjectID.FieldName = "OBJECT_ID";
            this.grdcObjectID.Name = "grdcObjectID";
            this.grdcObjectID.OptionsColumn.AllowEdit = false;
            this.grdcObjectID.OptionsColumn.AllowFocus = false;
            this.grdcObjectID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcObjNo
            // 
            resources.ApplyResources(this.grdcObjNo, "grdcObjNo");
            this.grdcObjNo.FieldName = "OBJECT_NO";
            this.grdcObjNo.Name = "grdcObjNo";
            this.grdcObjNo.OptionsColumn.AllowEdit = false;
            this.grdcObjNo.OptionsColumn.AllowFocus = false;
            this.grdcObjNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdObjType
            // 
            resources.ApplyResources(this.grdObjType, "grdObjType");
            this.grdObjType.FieldName = "OBJECT_TYPE";
            this.grdObjType.Name = "grdObjType";
            this.grdObjType.OptionsColumn.AllowEdit = false;
            // 
            // grdcDesc
            // 
            resources.ApplyResources(this.grdcDesc, "grdcDesc");
            this.grdcDesc.FieldName = "DESCRIPTION";
            this.grdcDesc.Name = "grdcDesc";
            this.grdcDesc.OptionsColumn.AllowEdit = false;
            this.grdcDesc.OptionsColumn.AllowFocus = false;
            this.grdcDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdUserRevNo
            // 
            resources.ApplyResources(this.grdUserRevNo, "grdUserRevNo");
            this.grdUserRevNo.FieldName = "USER_REV_NO";
            this.grdUserRevNo.Name = "grdUserRevNo";
            this.grdUserRevNo.OptionsColumn.AllowEdit = false;
            this.grdUserRevNo.OptionsColumn.AllowFocus = false;
            // 
            // grdcIntRev
            // 
            resources.ApplyResources(this.grdcIntRev, "grdcIntRev");
            this.grdcIntRev.FieldName = "REVISION_NO";
            this.grdcIntRev.Name = "grdcIntRev";
            this.grdcIntRev.OptionsColumn.AllowEdit = false;
            this.grdcIntRev.OptionsColumn.AllowFocus = false;
            // 
            // grdcSheetNo
            // 
            resources.ApplyResources(this.grdcSheetNo, "grdcSheetNo");
            this.grdcSheetNo.FieldName = "SHEET_NO";
            this.grdcSheetNo.Name = "grdcSheetNo";
            this.grdcSheetNo.OptionsColumn.AllowEdit = false;
            this.grdcSheetNo.OptionsColumn.AllowFocus = false;
            this.grdcSheetNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcLCSRevNo
            // 
            resources.ApplyResources(this.grdcLCSRevNo, "grdcLCSRevNo");
            this.grdcLCSRevNo.FieldName = "LCS_USER_REV_NO";
            this.grdcLCSRevNo.Name = "grdcLCSRevNo";
            this.grdcLCSRevNo.OptionsColumn.AllowEdit = false;
            // 
            // grdcWFTeam
            // 
            resources.ApplyResources(this.grdcWFTeam, "grdcWFTeam");
            this.grdcWFTeam.FieldName = "RESOURCES";
            this.grdcWFTeam.Name = "grdcWFTeam";
            this.grdcWFTeam.OptionsColumn.AllowEdit = false;
            // 
            // grdcParentID
            // 
            resources.ApplyResources(this.grdcParentID, "grdcParentID");
            this.grdcParentID.FieldName = "PARENT_OBJECT_ID";
            this.grdcParentID.Name = "grdcParentID";
            this.grdcParentID.OptionsColumn.AllowEdit = false;
            // 
            // grdcEXPECT_COMP_DATE
            // 
            resources.ApplyResources(this.grdcEXPECT_COMP_DATE, "grdcEXPECT_COMP_DATE");
            this.grdcEXPECT_COMP_DATE.ColumnEdit = this.rpiExpect_Com_date;
            this.grdcEXPECT_COMP_DATE.FieldName = "EXPECT_COMP_DATE";
            this.grdcEXPECT_COMP_DATE.Name = "grdcEXPECT_COMP_DATE";
            this.grdcEXPECT_COMP_DATE.OptionsColumn.AllowEdit = false;
            this.grdcEXPECT_COMP_DATE.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.grdcEXPECT_COMP_DATE.OptionsColumn.AllowMove = false;
            this.grdcEXPECT_COMP_DATE.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpiExpect_Com_date
            // 
            resources.ApplyResources(this.rpiExpect_Com_date, "rpiExpect_Com_date");
            this.rpiExpect_Com_date.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("rpiExpect_Com_date.Buttons")) });
            this.rpiExpect_Com_date.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            this.rpiExpect_Com_date.Name = "rpiExpect_Com_date"; 
            
            // 
            // grdcObjTypeString
            // 
            resources.ApplyResources(this.grdcObjTypeString, "grdcObjTypeString");
            this.grdcObjTypeString.FieldName = "S_OBJECT_TYPE";
            this.grdcObjTypeString.Name = "grdcObjTypeString";
            this.grdcObjTypeString.OptionsColumn.AllowEdit = false;
            // 
            // rpiObjType
            // 
            resources.ApplyResources(this.rpiObjType, "rpiObjType");
            this.rpiObjType.Name = "rpiObjType";
            // 
            // gridView8
            // 
            this.gridView8.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gdcOrderId,
            this.gdcOrderNo,
            this.gdcOrderName});
            this.gridView8.Name = "gridView8";
            this.gridView8.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView8.OptionsBehavior.Editable = false;
            this.gridView8.OptionsCustomization.AllowColumnMoving = false; 
            }
        }
    }
