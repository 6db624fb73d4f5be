namespace Document
{
    partial class frmDocDetails
    {
#region Windows Form Designer generated code
	void InitializeComponentPart2()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocDetails));
		DevExpress.Utils.SerializableAppearanceObject rpiButton_appearance = new DevExpress.Utils.SerializableAppearanceObject();
		DevExpress.Utils.SerializableAppearanceObject rpiButton_appearanceFocused = new DevExpress.Utils.SerializableAppearanceObject();

        this.trLstMailTo.OptionsColumn.ShowInCustomizationForm = false;
        resources.ApplyResources(this.trLstMailRcvdDate, "trLstMailRcvdDate");
        this.trLstMailRcvdDate.FieldName = "MAIL_RECEIPT_DATE";
        this.trLstMailRcvdDate.Name = "trLstMailRcvdDate";
        this.trLstMailRcvdDate.OptionsColumn.AllowEdit = false;
        this.trLstMailRcvdDate.OptionsColumn.AllowMove = false;
        this.trLstMailRcvdDate.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.trLstMailRcvdDate.OptionsColumn.ShowInCustomizationForm = false;
        resources.ApplyResources(this.trLstMailRcvdBckDate, "trLstMailRcvdBckDate");
        this.trLstMailRcvdBckDate.FieldName = "EXPECTED_REPLY_OR_RECEIVE_BACK_DATE";
        this.trLstMailRcvdBckDate.Name = "trLstMailRcvdBckDate";
        this.trLstMailRcvdBckDate.OptionsColumn.AllowEdit = false;
        this.trLstMailRcvdBckDate.OptionsColumn.AllowMove = false;
        this.trLstMailRcvdBckDate.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.trLstMailRcvdBckDate.OptionsColumn.ShowInCustomizationForm = false;
        resources.ApplyResources(this.trLstGrpCptn, "trLstGrpCptn");
        this.trLstGrpCptn.FieldName = "GROUP_CAPTION";
        this.trLstGrpCptn.Name = "trLstGrpCptn";
        this.trLstGrpCptn.OptionsColumn.AllowEdit = false;
        this.trLstGrpCptn.OptionsColumn.AllowMove = false;
        this.trLstGrpCptn.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.trLstGrpCptn.OptionsColumn.ShowInCustomizationForm = false;
        resources.ApplyResources(this.trLstInOut, "trLstInOut");
        this.trLstInOut.FieldName = "IN_OUT";
        this.trLstInOut.Name = "trLstInOut";
        this.trLstInOut.OptionsColumn.AllowEdit = false;
        this.trLstInOut.OptionsColumn.AllowMove = false;
        this.trLstInOut.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.trLstInOut.OptionsColumn.ShowInCustomizationForm = false;
        resources.ApplyResources(this.trLstMailDirection, "trLstMailDirection");
        this.trLstMailDirection.ColumnEdit = this.repICDirection;
        this.trLstMailDirection.FieldName = "MAIL_DIRECTION";
        this.trLstMailDirection.Name = "trLstMailDirection";
        this.trLstMailDirection.OptionsColumn.AllowEdit = false;
        this.trLstMailDirection.OptionsColumn.AllowMove = false;
        this.trLstMailDirection.OptionsColumn.ShowInCustomizationForm = false;
        resources.ApplyResources(this.repICDirection, "repICDirection");
        this.repICDirection.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repICDirection.Items"), resources.GetObject("repICDirection.Items1"), ((int)(resources.GetObject("repICDirection.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repICDirection.Items3"), resources.GetObject("repICDirection.Items4"), ((int)(resources.GetObject("repICDirection.Items5"))))});
        this.repICDirection.Name = "repICDirection";
        this.repICDirection.SmallImages = this.imglstCorr;
        this.imglstCorr.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstCorr.ImageStream")));
        this.imglstCorr.TransparentColor = System.Drawing.Color.Transparent;
        this.imglstCorr.Images.SetKeyName(0, "Actions-go-next-icon16x16_ Incoming.png");
        this.imglstCorr.Images.SetKeyName(1, "Actions-go-previous-icon16x16_outgoing.png");
        this.imglstCorr.Images.SetKeyName(2, "SheetType01.ICO");
        this.imglstCorr.Images.SetKeyName(3, "email-send-32x32.png");
        this.imglstCorr.Images.SetKeyName(4, "email-receive-32x32.png");
        resources.ApplyResources(this.trLstMailAttachment, "trLstMailAttachment");
        this.trLstMailAttachment.ColumnEdit = this.repICAttachement;
        this.trLstMailAttachment.FieldName = "HAS_ATTACHMENT";
        this.trLstMailAttachment.Name = "trLstMailAttachment";
        this.trLstMailAttachment.OptionsColumn.AllowEdit = false;
        this.trLstMailAttachment.OptionsColumn.AllowMove = false;
        this.trLstMailAttachment.OptionsColumn.AllowMoveToCustomizationForm = false;
        this.trLstMailAttachment.OptionsColumn.ShowInCustomizationForm = false;
        resources.ApplyResources(this.repICAttachement, "repICAttachement");
        this.repICAttachement.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repICAttachement.Buttons"))))});
        this.repICAttachement.Name = "repICAttachement";
        resources.ApplyResources(this.trLstCorrStatus, "trLstCorrStatus");
        this.trLstCorrStatus.ColumnEdit = this.repICCorStatus;
        this.trLstCorrStatus.FieldName = "IN_OUT";
        this.trLstCorrStatus.Name = "trLstCorrStatus";
        this.trLstCorrStatus.OptionsColumn.AllowEdit = false;
        this.trLstCorrStatus.OptionsColumn.AllowMove = false;
        this.trLstCorrStatus.OptionsColumn.ShowInCustomizationForm = false;
        resources.ApplyResources(this.repICCorStatus, "repICCorStatus");
        this.repICCorStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repICCorStatus.Buttons"))))});
        this.repICCorStatus.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repICCorStatus.Items"), resources.GetString("repICCorStatus.Items1"), ((int)(resources.GetObject("repICCorStatus.Items2"))))});
        this.repICCorStatus.Name = "repICCorStatus";
        this.repICCorStatus.SmallImages = this.imlINOUT;
        this.imlINOUT.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlINOUT.ImageStream")));
        this.imlINOUT.TransparentColor = System.Drawing.Color.Transparent;
        this.imlINOUT.Images.SetKeyName(0, "files_text.ico");
        this.imlINOUT.Images.SetKeyName(1, "check out.ico");
        this.imlINOUT.Images.SetKeyName(2, "Paste.ico");
        this.cmnuCorr.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmCorrView,
            this.toolStripSeparator8,
            this.tsmCorrShowDetails,
            this.toolStripSeparator9,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.tsmCorrCopyOut,
            this.toolStripMenuItem8,
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12,
            this.tsmAddReplyNew,
            this.tsmAddReplyExisting});
        this.cmnuCorr.Name = "cmnuRD";
        resources.ApplyResources(this.cmnuCorr, "cmnuCorr");
        resources.ApplyResources(this.tsmCorrView, "tsmCorrView");
        this.tsmCorrView.Name = "tsmCorrView";
        this.tsmCorrView.Click += new System.EventHandler(this.tsmCorrView_Click);
        this.toolStripSeparator8.Name = "toolStripSeparator8";
        resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
        resources.ApplyResources(this.tsmCorrShowDetails, "tsmCorrShowDetails");
        this.tsmCorrShowDetails.Name = "tsmCorrShowDetails";
        this.tsmCorrShowDetails.Click += new System.EventHandler(this.tsmCorrShowDetails_Click);
        this.toolStripSeparator9.Name = "toolStripSeparator9";
        resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
        resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
        this.toolStripMenuItem3.Name = "toolStripMenuItem3";
        resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
        this.toolStripMenuItem4.Name = "toolStripMenuItem4";
        resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
        this.toolStripMenuItem5.Name = "toolStripMenuItem5";
        this.toolStripMenuItem6.Image = global::Document.Properties.Resources.DISK04;
        this.toolStripMenuItem6.Name = "toolStripMenuItem6";
        resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
        resources.ApplyResources(this.tsmCorrCopyOut, "tsmCorrCopyOut");
        this.tsmCorrCopyOut.Name = "tsmCorrCopyOut";
        this.tsmCorrCopyOut.Click += new System.EventHandler(this.tsmCorrCopyOut_Click);
        resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
        this.toolStripMenuItem8.Name = "toolStripMenuItem8";
        resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
        this.toolStripMenuItem9.Name = "toolStripMenuItem9";
        resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
        this.toolStripMenuItem10.Name = "toolStripMenuItem10";
        resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
        this.toolStripMenuItem11.Name = "toolStripMenuItem11";
        resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
        this.toolStripMenuItem12.Name = "toolStripMenuItem12";
        resources.ApplyResources(this.tsmAddReplyNew, "tsmAddReplyNew");
        this.tsmAddReplyNew.Name = "tsmAddReplyNew";
        this.tsmAddReplyNew.Click += new System.EventHandler(this.tsmAddReplyNew_Click);
        resources.ApplyResources(this.tsmAddReplyExisting, "tsmAddReplyExisting");
        this.tsmAddReplyExisting.Name = "tsmAddReplyExisting";
        this.tsmAddReplyExisting.Click += new System.EventHandler(this.tsmAddReplyExisting_Click);
        resources.ApplyResources(this.repICCorFileType, "repICCorFileType");
        this.repICCorFileType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repICCorFileType.Buttons"))))});
        this.repICCorFileType.Name = "repICCorFileType";
        this.repICCorFileType.SmallImages = this.imlINOUT;
        this.cmnuRD.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmViewRD,
            this.tsmShowDetailsRD,
            this.toolStripSeparator2,
            this.tsmAddRD,
            this.tsmRemoveRD,
            this.toolStripSeparator1,
            this.tsmCopyRD,
            this.tsmCheckOutRef,
            this.tsmCheckInRef});
        this.cmnuRD.Name = "cmnuRD";
        resources.ApplyResources(this.cmnuRD, "cmnuRD");
        this.cmnuRD.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuRD_Opening);
        resources.ApplyResources(this.tsmViewRD, "tsmViewRD");
        this.tsmViewRD.Name = "tsmViewRD";
        this.tsmViewRD.Click += new System.EventHandler(this.tsmViewRD_Click);
        resources.ApplyResources(this.tsmShowDetailsRD, "tsmShowDetailsRD");
        this.tsmShowDetailsRD.Name = "tsmShowDetailsRD";
        this.tsmShowDetailsRD.Click += new System.EventHandler(this.tsmShowDetailsRD_Click);
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
        this.tsmAddRD.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmNewDoc,
            this.tsmExistingDoc});
        resources.ApplyResources(this.tsmAddRD, "tsmAddRD");
        this.tsmAddRD.Name = "tsmAddRD";
        this.tsmAddRD.Click += new System.EventHandler(this.tsmAddRD_Click);
        this.tsmNewDoc.Name = "tsmNewDoc";
        resources.ApplyResources(this.tsmNewDoc, "tsmNewDoc");
        this.tsmNewDoc.Click += new System.EventHandler(this.tsmNewDoc_Click);
        this.tsmExistingDoc.Name = "tsmExistingDoc";
        resources.ApplyResources(this.tsmExistingDoc, "tsmExistingDoc");
        this.tsmExistingDoc.Click += new System.EventHandler(this.tsmExistingDoc_Click);
        resources.ApplyResources(this.tsmRemoveRD, "tsmRemoveRD");
        this.tsmRemoveRD.Name = "tsmRemoveRD";
        this.tsmRemoveRD.Click += new System.EventHandler(this.tsmRemoveRD_Click);
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
        resources.ApplyResources(this.tsmCopyRD, "tsmCopyRD");
        this.tsmCopyRD.Name = "tsmCopyRD";
        this.tsmCopyRD.Click += new System.EventHandler(this.tsmCopyRD_Click);
        this.tsmCheckOutRef.Image = global::Document.Properties.Resources.tsbtnCheckout_Image;
        this.tsmCheckOutRef.Name = "tsmCheckOutRef";
        resources.ApplyResources(this.tsmCheckOutRef, "tsmCheckOutRef");
        this.tsmCheckOutRef.Click += new System.EventHandler(this.tsmCheckOutRef_Click);
        this.tsmCheckInRef.Image = global::Document.Properties.Resources.tsbtnCheckin_Image;
        this.tsmCheckInRef.Name = "tsmCheckInRef";
        resources.ApplyResources(this.tsmCheckInRef, "tsmCheckInRef");
        this.tsmCheckInRef.Click += new System.EventHandler(this.tsmCheckInRef_Click);
        this.tcDoc.AllowDrop = true;
		this.tcDoc.Controls.Add(this.tpDD);
		this.tcDoc.Controls.Add(this.tpAtt);
		this.tcDoc.Controls.Add(this.tpCheckList);
        this.tcDoc.Controls.Add(this.tpVH);
        this.tcDoc.Controls.Add(this.tpRH);
        this.tcDoc.Controls.Add(this.tpLH);
        this.tcDoc.Controls.Add(this.tbWF);
        this.tcDoc.Controls.Add(this.tpDocUsageInformation);
        resources.ApplyResources(this.tcDoc, "tcDoc");
        this.tcDoc.Name = "tcDoc";
        this.tcDoc.SelectedIndex = 0;
        this.tcDoc.SelectedIndexChanged += new System.EventHandler(this.tcDoc_SelectedIndexChanged);
        this.tcDoc.Click += new System.EventHandler(this.tcDoc_Click);
        this.tcDoc.DragOver += new System.Windows.Forms.DragEventHandler(this.tcDoc_DragOver);
        this.tpDD.Controls.Add(this.grdDocProperties);
		this.tpDD.Controls.Add(this.navBarControl1);
		resources.ApplyResources(this.tpDD, "tpDD");
        this.tpDD.Name = "tpDD";
        this.tpDD.UseVisualStyleBackColor = true;
        resources.ApplyResources(this.grdDocProperties, "grdDocProperties");
        this.grdDocProperties.MainView = this.grdviewDoc;
        this.grdDocProperties.Name = "grdDocProperties";
        this.grdDocProperties.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiButton,
            this.rpiCombo,
            this.rpiNumeric,
            this.rpiCheck,
            this.rpiDate,
            this.rpiText,
            this.rpiCmbYesNo,
            this.rpicboPublish,
            this.rpiIncomingOutgoin,
            this.rpiComboAuto,
            this.rpiComboWrench});
        this.grdDocProperties.ToolTipController = this.ttDocDetails;
        this.grdDocProperties.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdviewDoc,
            this.cardView1});
        this.grdviewDoc.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn8,
            this.gridColumn9,
            this.gridColumn10,
            this.gridColumn11,
            this.gridColumn12});
        this.grdviewDoc.GridControl = this.grdDocProperties;
        this.grdviewDoc.GroupCount = 1;
        resources.ApplyResources(this.grdviewDoc, "grdviewDoc");
        this.grdviewDoc.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("grdviewDoc.GroupSummary"))), resources.GetString("grdviewDoc.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("grdviewDoc.GroupSummary2"))), resources.GetString("grdviewDoc.GroupSummary3"))});
        this.grdviewDoc.Name = "grdviewDoc";
        this.grdviewDoc.OptionsDetail.EnableDetailToolTip = true;
        this.grdviewDoc.OptionsMenu.EnableColumnMenu = false;
        this.grdviewDoc.OptionsMenu.EnableFooterMenu = false;
        this.grdviewDoc.OptionsMenu.EnableGroupPanelMenu = false;
        this.grdviewDoc.OptionsView.ShowGroupPanel = false;
        this.grdviewDoc.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn8, DevExpress.Data.ColumnSortOrder.Ascending)});
        this.grdviewDoc.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grdviewDoc_FocusedRowChanged);
        this.grdviewDoc.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.grdviewDoc_CellValueChanged);
        this.grdviewDoc.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.grdviewDoc_CellValueChanging);
        this.grdviewDoc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdviewDoc_KeyDown);
        this.grdviewDoc.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdviewDoc_KeyUp);
        this.grdviewDoc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdviewDoc_MouseDown);
        this.grdviewDoc.DoubleClick += new System.EventHandler(this.grdviewDoc_DoubleClick);
        resources.ApplyResources(this.gridColumn8, "gridColumn8");
        this.gridColumn8.FieldName = "GROUP_NAME";
        this.gridColumn8.Name = "gridColumn8";
        this.gridColumn8.OptionsColumn.AllowEdit = false;
        this.gridColumn8.OptionsColumn.AllowMove = false;
        this.gridColumn8.OptionsColumn.ShowInCustomizationForm = false;
        resources.ApplyResources(this.gridColumn9, "gridColumn9");
        this.gridColumn9.FieldName = "FIELD_DESC";
        this.gridColumn9.Name = "gridColumn9";
        this.gridColumn9.OptionsColumn.AllowEdit = false;
        this.gridColumn9.OptionsColumn.AllowMove = false;
        this.gridColumn9.OptionsColumn.ShowInCustomizationForm = false;
        this.gridColumn9.OptionsColumn.TabStop = false;
        this.gridColumn9.OptionsFilter.AllowAutoFilter = false;
        this.gridColumn9.OptionsFilter.AllowFilter = false;
        this.gridColumn9.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Like;
        this.gridColumn10.AppearanceCell.Options.UseTextOptions = true;
        this.gridColumn10.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        resources.ApplyResources(this.gridColumn10, "gridColumn10");
        this.gridColumn10.FieldName = "VALUE";
        this.gridColumn10.Name = "gridColumn10";
        this.gridColumn10.OptionsColumn.AllowMove = false;
        this.gridColumn10.OptionsColumn.ShowInCustomizationForm = false;
        this.gridColumn10.OptionsFilter.AllowAutoFilter = false;
        this.gridColumn10.OptionsFilter.AllowFilter = false;
        resources.ApplyResources(this.gridColumn11, "gridColumn11");
        this.gridColumn11.FieldName = "FIELD_NAME";
        this.gridColumn11.Name = "gridColumn11";
        this.gridColumn11.OptionsColumn.AllowEdit = false;
        this.gridColumn11.OptionsColumn.AllowFocus = false;
        this.gridColumn11.OptionsColumn.AllowMove = false;
        this.gridColumn11.OptionsColumn.ShowInCustomizationForm = false;
        resources.ApplyResources(this.gridColumn12, "gridColumn12");
        this.gridColumn12.FieldName = "KEY_FIELD";
        this.gridColumn12.Name = "gridColumn12";
        this.gridColumn12.OptionsColumn.AllowMove = false;
        resources.ApplyResources(this.rpiButton, "rpiButton");
        this.rpiButton.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiButton.Buttons"))), resources.GetString("rpiButton.Buttons1"), ((int)(resources.GetObject("rpiButton.Buttons2"))), ((bool)(resources.GetObject("rpiButton.Buttons3"))), ((bool)(resources.GetObject("rpiButton.Buttons4"))), ((bool)(resources.GetObject("rpiButton.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiButton.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("rpiButton.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), rpiButton_appearance, resources.GetString("rpiButton.Buttons8"), resources.GetObject("rpiButton.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiButton.Buttons10"))), ((bool)(resources.GetObject("rpiButton.Buttons11")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiButton.Buttons12"))), resources.GetString("rpiButton.Buttons13"), ((int)(resources.GetObject("rpiButton.Buttons14"))), ((bool)(resources.GetObject("rpiButton.Buttons15"))), ((bool)(resources.GetObject("rpiButton.Buttons16"))), ((bool)(resources.GetObject("rpiButton.Buttons17"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiButton.Buttons18"))), ((System.Drawing.Image)(resources.GetObject("rpiButton.Buttons19"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), rpiButton_appearanceFocused, resources.GetString("rpiButton.Buttons20"), resources.GetObject("rpiButton.Buttons21"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiButton.Buttons22"))), ((bool)(resources.GetObject("rpiButton.Buttons23"))))});
        this.rpiButton.MaxLength = 1000;
        this.rpiButton.Name = "rpiButton";
        this.rpiButton.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiButton_ButtonClick);
        this.rpiButton.EditValueChanged += new System.EventHandler(this.rpiButton_EditValueChanged);
        this.rpiButton.Leave += new System.EventHandler(this.rpiButton_Leave);
        resources.ApplyResources(this.rpiCombo, "rpiCombo");
        this.rpiCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCombo.Buttons"))))});
        this.rpiCombo.DropDownRows = 50;
        this.rpiCombo.Name = "rpiCombo";
        this.rpiCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        this.rpiCombo.SelectedValueChanged += new System.EventHandler(this.rpiCombo_SelectedValueChanged);
        this.rpiCombo.Leave += new System.EventHandler(this.rpiCombo_Leave);
        resources.ApplyResources(this.rpiNumeric, "rpiNumeric");
        this.rpiNumeric.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
        this.rpiNumeric.IsFloatValue = false;
        this.rpiNumeric.Mask.EditMask = resources.GetString("rpiNumeric.Mask.EditMask");
        this.rpiNumeric.Name = "rpiNumeric";
        this.rpiNumeric.EditValueChanged += new System.EventHandler(this.rpiNumeric_EditValueChanged);
        this.rpiNumeric.Leave += new System.EventHandler(this.rpiNumeric_Leave);
        resources.ApplyResources(this.rpiCheck, "rpiCheck");
        this.rpiCheck.Name = "rpiCheck";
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
        this.rpiDate.DateTimeChanged += new System.EventHandler(this.rpiDate_DateTimeChanged);
        this.rpiDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rpiDate_EditValueChanging);
        this.rpiDate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rpiDate_ParseEditValue);
        this.rpiDate.Click += new System.EventHandler(this.rpiDate_Click);
        this.rpiDate.Leave += new System.EventHandler(this.rpiDate_Leave);
        resources.ApplyResources(this.rpiText, "rpiText");
        this.rpiText.MaxLength = 1000;
        this.rpiText.Name = "rpiText";
        this.rpiText.Leave += new System.EventHandler(this.rpiText_Leave);
        resources.ApplyResources(this.rpiCmbYesNo, "rpiCmbYesNo");
        this.rpiCmbYesNo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCmbYesNo.Buttons"))))});
        this.rpiCmbYesNo.Items.AddRange(new object[] {
            resources.GetString("rpiCmbYesNo.Items"),
            resources.GetString("rpiCmbYesNo.Items1")});
        this.rpiCmbYesNo.Name = "rpiCmbYesNo";
        this.rpiCmbYesNo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        this.rpiCmbYesNo.Leave += new System.EventHandler(this.rpiCmbYesNo_Leave);
        resources.ApplyResources(this.rpicboPublish, "rpicboPublish");
        this.rpicboPublish.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpicboPublish.Buttons"))))});
        this.rpicboPublish.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicboPublish.Items"), resources.GetObject("rpicboPublish.Items1"), ((int)(resources.GetObject("rpicboPublish.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpicboPublish.Items3"), resources.GetObject("rpicboPublish.Items4"), ((int)(resources.GetObject("rpicboPublish.Items5"))))});
        this.rpicboPublish.Name = "rpicboPublish";
        resources.ApplyResources(this.rpiIncomingOutgoin, "rpiIncomingOutgoin");
        this.rpiIncomingOutgoin.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiIncomingOutgoin.Buttons"))))});
        this.rpiIncomingOutgoin.Items.AddRange(new object[] {
            resources.GetString("rpiIncomingOutgoin.Items"),
            resources.GetString("rpiIncomingOutgoin.Items1")});
        this.rpiIncomingOutgoin.Name = "rpiIncomingOutgoin";
        this.rpiIncomingOutgoin.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        this.rpiIncomingOutgoin.SelectedValueChanged += new System.EventHandler(this.rpiIncomingOutgoin_SelectedValueChanged);
        resources.ApplyResources(this.rpiComboAuto, "rpiComboAuto");
        this.rpiComboAuto.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboAuto.Buttons"))))});
        this.rpiComboAuto.Name = "rpiComboAuto";
        this.rpiComboAuto.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
        this.rpiComboAuto.SelectedValueChanged += new System.EventHandler(this.rpiComboAuto_SelectedValueChanged);
        this.rpiComboAuto.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.rpiComboAuto_QueryPopUp);
        this.rpiComboAuto.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiComboAuto_ButtonClick);
        this.rpiComboAuto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rpiComboAuto_KeyDown);
        resources.ApplyResources(this.rpiComboWrench, "rpiComboWrench");
        this.rpiComboWrench.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboWrench.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboWrench.Buttons1"))))});
        this.rpiComboWrench.Name = "rpiComboWrench";
        this.rpiComboWrench.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
        this.rpiComboWrench.SelectedValueChanged += new System.EventHandler(this.rpiComboWrench_SelectedValueChanged);
        this.rpiComboWrench.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.rpiComboWrench_QueryPopUp);
        this.rpiComboWrench.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiComboWrench_ButtonClick);
        this.rpiComboWrench.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rpiComboWrench_KeyDown);
        this.ttDocDetails.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ttDocDetails_GetActiveObjectInfo);
        this.cardView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn13,
            this.gridColumn14,
            this.gridColumn15,
            this.gridColumn16,
            this.gridColumn17});
        this.cardView1.FocusedCardTopFieldIndex = 0;
        this.cardView1.GridControl = this.grdDocProperties;
        this.cardView1.GroupCount = 1;
        this.cardView1.Name = "cardView1";
        this.cardView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn13, DevExpress.Data.ColumnSortOrder.Ascending)});
        this.cardView1.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
        resources.ApplyResources(this.gridColumn13, "gridColumn13");
        this.gridColumn13.FieldName = "GROUP_NAME";
        this.gridColumn13.Name = "gridColumn13";
        this.gridColumn13.OptionsColumn.AllowEdit = false;
        this.gridColumn13.OptionsColumn.AllowMove = false;
        this.gridColumn13.OptionsColumn.ShowInCustomizationForm = false;
        resources.ApplyResources(this.gridColumn14, "gridColumn14");
        this.gridColumn14.FieldName = "FIELD_DESC";
        this.gridColumn14.Name = "gridColumn14";
        this.gridColumn14.OptionsColumn.AllowEdit = false;
        this.gridColumn14.OptionsColumn.AllowMove = false;
        this.gridColumn14.OptionsColumn.ShowInCustomizationForm = false;
        this.gridColumn14.OptionsFilter.AllowAutoFilter = false;
        this.gridColumn14.OptionsFilter.AllowFilter = false;
        this.gridColumn14.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Like;
        this.gridColumn15.AppearanceCell.Options.UseTextOptions = true;
        this.gridColumn15.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        resources.ApplyResources(this.gridColumn15, "gridColumn15");
        this.gridColumn15.FieldName = "VALUE";
        this.gridColumn15.Name = "gridColumn15";
        this.gridColumn15.OptionsColumn.AllowMove = false;
        this.gridColumn15.OptionsColumn.ShowInCustomizationForm = false;
        this.gridColumn15.OptionsFilter.AllowAutoFilter = false;
        this.gridColumn15.OptionsFilter.AllowFilter = false;
        resources.ApplyResources(this.gridColumn16, "gridColumn16");
        this.gridColumn16.FieldName = "FIELD_NAME";
        this.gridColumn16.Name = "gridColumn16";
        this.gridColumn16.OptionsColumn.AllowEdit = false;
        this.gridColumn16.OptionsColumn.AllowMove = false;
        this.gridColumn16.OptionsColumn.ShowInCustomizationForm = false;
        resources.ApplyResources(this.gridColumn17, "gridColumn17");
        this.gridColumn17.FieldName = "KEY_FIELD";
        this.gridColumn17.Name = "gridColumn17";
        this.gridColumn17.OptionsColumn.AllowMove = false;
        this.navBarControl1.ActiveGroup = this.navBarGroupDocOptions;
		this.navBarControl1.ContentButtonHint = null;
		this.navBarControl1.Controls.Add(this.navBarGroupControlContainer1);
        this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroupDocOptions,
            this.navBarGroupDocOperations,
            this.navBarGroupRoutingOptions,
            this.navBarGroupPrintScanOption,
            this.navBarGroupAdvancedOptions,
            this.navBarGroupOtherOptions,
            this.nbgCommentingOptions,
            this.nbgViewOptions,
            this.nbgInformation});
        this.navBarControl1.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.navBarItemCopy,
            this.navBarItemView,
            this.navBarItemCheckOut,
            this.navBarItemUndoCheckout,
            this.navBarItemUpdateDocDetails,
            this.navBarItemCustomDocumentDetails,
            this.navBarItemShowWorkflow,
            this.navBarItemShowAnnotations,
            this.navBarItemUpdateApprovalStatusCode,
            this.navBarItemDelete,
            this.navBarItemOpenContainingFolder,
            this.navBarItemOpenCheckedOutFile,
            this.navBarItemRoute,
            this.navBarItemReplicationStatus,
            this.navBarItemExternallyReferencedDocuments,
            this.navReplace,
            this.navBarItemUpdateReceipt,
            this.navBarItemUsageInformation,
            this.navBarItemReDisk,
            this.navBarItemReWrench,
            this.nbiRevise,
            this.nbiUpdateTemplate,
            this.nbiAssignWorkflow,
            this.nbiFlushWorkflow,
            this.navBarItemReassignResource,
            this.nbiReleaseDocument,
            this.navBarItemPrint,
            this.navBarItemScan,
            this.nbiAddSignature,
            this.navObsoleteDocument,
            this.navBarItemRevoke,
            this.nbiPrint,
            this.nbiOpenWith,
            this.nbiSendMail,
            this.nbiHelp,
            this.nbiCreateSpecter,
            this.nbiFileSize,
            this.nbiForward,
            this.navBarReplaceTemplate,
            this.nbiSendNotification,
            this.nbiPersonalizeView,
            this.nbiGeneralTransmittal,
            this.navBarSendPFolder,
            this.nbiSignHistory,
            this.navBarItemViewSpecter,
            this.nbiConfigure,
            this.nbiOpenDocument,
            this.nbiAttachComments,
            this.nbiAddStamp,
            this.nbiConsolidatedComment,
            this.nvCorrespondenceDetails,
            this.nbiAttachAndApprove,
            this.nbiCancelCommentingReview});
        resources.ApplyResources(this.navBarControl1, "navBarControl1");
        this.navBarControl1.Name = "navBarControl1";
		this.navBarControl1.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
        this.navBarControl1.SmallImages = this.imageList1;
        this.navBarControl1.View = new DevExpress.XtraNavBar.ViewInfo.XPExplorerBarViewInfoRegistrator();
        resources.ApplyResources(this.navBarGroupDocOptions, "navBarGroupDocOptions");
        this.navBarGroupDocOptions.Expanded = true;
        this.navBarGroupDocOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
        this.navBarGroupDocOptions.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemView),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemViewSpecter),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiOpenWith),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemCheckOut),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navReplace),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarReplaceTemplate),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemCopy),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSendMail),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiGeneralTransmittal),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarSendPFolder),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemDelete),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiReleaseDocument),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navObsoleteDocument),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemRevoke),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSendNotification),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddSignature),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiPrint),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddStamp),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAttachAndApprove)});
        this.navBarGroupDocOptions.Name = "navBarGroupDocOptions";
        this.navBarItemView.CanDrag = false;
        resources.ApplyResources(this.navBarItemView, "navBarItemView");
        this.navBarItemView.Name = "navBarItemView";
        this.navBarItemView.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemView_LinkClicked);
        this.navBarItemViewSpecter.CanDrag = false;
        resources.ApplyResources(this.navBarItemViewSpecter, "navBarItemViewSpecter");
        this.navBarItemViewSpecter.Name = "navBarItemViewSpecter";
        this.navBarItemViewSpecter.SmallImage = global::Document.Properties.Resources.PDF_icon16x16;
        this.navBarItemViewSpecter.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemViewSpecter_LinkClicked);
        this.nbiOpenWith.CanDrag = false;
        resources.ApplyResources(this.nbiOpenWith, "nbiOpenWith");
        this.nbiOpenWith.Name = "nbiOpenWith";
        this.nbiOpenWith.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiOpenWith_LinkClicked);
        this.navBarItemCheckOut.CanDrag = false;
        resources.ApplyResources(this.navBarItemCheckOut, "navBarItemCheckOut");
        this.navBarItemCheckOut.Name = "navBarItemCheckOut";
        this.navBarItemCheckOut.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemCheckOut_LinkClicked);
        this.navReplace.CanDrag = false;
        resources.ApplyResources(this.navReplace, "navReplace");
        this.navReplace.Name = "navReplace";
        this.navReplace.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navReplace_LinkClicked);
        this.navBarReplaceTemplate.CanDrag = false;
        resources.ApplyResources(this.navBarReplaceTemplate, "navBarReplaceTemplate");
        this.navBarReplaceTemplate.Name = "navBarReplaceTemplate";
        this.navBarReplaceTemplate.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarReplaceTemplate_LinkClicked);
        this.navBarItemCopy.CanDrag = false;
        resources.ApplyResources(this.navBarItemCopy, "navBarItemCopy");
        this.navBarItemCopy.Name = "navBarItemCopy";
        this.navBarItemCopy.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemCopy_LinkClicked);
        this.nbiSendMail.CanDrag = false;
        resources.ApplyResources(this.nbiSendMail, "nbiSendMail");
        this.nbiSendMail.Name = "nbiSendMail";
        this.nbiSendMail.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSendMail_LinkClicked);
        this.nbiGeneralTransmittal.CanDrag = false;
        resources.ApplyResources(this.nbiGeneralTransmittal, "nbiGeneralTransmittal");
        this.nbiGeneralTransmittal.Name = "nbiGeneralTransmittal";
        this.nbiGeneralTransmittal.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiGeneralTransmittal_LinkClicked);
        this.navBarSendPFolder.CanDrag = false;
        resources.ApplyResources(this.navBarSendPFolder, "navBarSendPFolder");
        this.navBarSendPFolder.Name = "navBarSendPFolder";
        this.navBarSendPFolder.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarSendPFolder_LinkClicked);
        this.navBarItemDelete.CanDrag = false;
        resources.ApplyResources(this.navBarItemDelete, "navBarItemDelete");
        this.navBarItemDelete.Name = "navBarItemDelete";
        this.navBarItemDelete.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemDelete_LinkClicked);
        this.nbiReleaseDocument.CanDrag = false;
        resources.ApplyResources(this.nbiReleaseDocument, "nbiReleaseDocument");
        this.nbiReleaseDocument.Name = "nbiReleaseDocument";
        this.nbiReleaseDocument.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiReleaseDocument_LinkClicked);
        this.navObsoleteDocument.CanDrag = false;
        resources.ApplyResources(this.navObsoleteDocument, "navObsoleteDocument");
        this.navObsoleteDocument.Name = "navObsoleteDocument";
        this.navObsoleteDocument.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navObsoleteDocument_LinkClicked);
        this.navBarItemRevoke.CanDrag = false;
        resources.ApplyResources(this.navBarItemRevoke, "navBarItemRevoke");
        this.navBarItemRevoke.Name = "navBarItemRevoke";
        this.navBarItemRevoke.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemRevoke_LinkClicked);
        this.nbiSendNotification.CanDrag = false;
        resources.ApplyResources(this.nbiSendNotification, "nbiSendNotification");
        this.nbiSendNotification.Name = "nbiSendNotification";
        this.nbiSendNotification.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSendNotification_LinkClicked);
        this.nbiAddSignature.CanDrag = false;
        resources.ApplyResources(this.nbiAddSignature, "nbiAddSignature");
        this.nbiAddSignature.Name = "nbiAddSignature";
        this.nbiAddSignature.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAddSignature_LinkClicked);
        this.nbiPrint.CanDrag = false;
        resources.ApplyResources(this.nbiPrint, "nbiPrint");
        this.nbiPrint.Name = "nbiPrint";
        this.nbiPrint.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiPrint_LinkClicked);
        this.nbiAddStamp.CanDrag = false;
        resources.ApplyResources(this.nbiAddStamp, "nbiAddStamp");
        this.nbiAddStamp.Name = "nbiAddStamp";
        this.nbiAddStamp.SmallImage = global::Document.Properties.Resources.Postage_stamp;
        this.nbiAddStamp.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAddStamp_LinkClicked);
        resources.ApplyResources(this.nbiAttachAndApprove, "nbiAttachAndApprove");
        this.nbiAttachAndApprove.Name = "nbiAttachAndApprove";
        this.nbiAttachAndApprove.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAttachAndApprove_LinkClicked);
        this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
        resources.ApplyResources(this.navBarGroupControlContainer1, "navBarGroupControlContainer1");
        resources.ApplyResources(this.navBarGroupDocOperations, "navBarGroupDocOperations");
        this.navBarGroupDocOperations.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
        this.navBarGroupDocOperations.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemReDisk),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemReWrench)});
        this.navBarGroupDocOperations.Name = "navBarGroupDocOperations";
        this.navBarItemReDisk.CanDrag = false;
        resources.ApplyResources(this.navBarItemReDisk, "navBarItemReDisk");
        this.navBarItemReDisk.Name = "navBarItemReDisk";
        this.navBarItemReDisk.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemReDisk_LinkClicked);
        this.navBarItemReWrench.CanDrag = false;
        resources.ApplyResources(this.navBarItemReWrench, "navBarItemReWrench");
        this.navBarItemReWrench.Name = "navBarItemReWrench";
        this.navBarItemReWrench.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemReWrenc_LinkClicked);
        resources.ApplyResources(this.navBarGroupRoutingOptions, "navBarGroupRoutingOptions");
        this.navBarGroupRoutingOptions.Expanded = true;
        this.navBarGroupRoutingOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
        this.navBarGroupRoutingOptions.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemRoute),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiForward),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemShowWorkflow),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAssignWorkflow),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiFlushWorkflow),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemReassignResource),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemUpdateApprovalStatusCode)});
        this.navBarGroupRoutingOptions.Name = "navBarGroupRoutingOptions";
        this.navBarItemRoute.CanDrag = false;
        resources.ApplyResources(this.navBarItemRoute, "navBarItemRoute");
        this.navBarItemRoute.Name = "navBarItemRoute";
        this.navBarItemRoute.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemRoute_LinkClicked);
        this.nbiForward.CanDrag = false;
        resources.ApplyResources(this.nbiForward, "nbiForward");
        this.nbiForward.Name = "nbiForward";
        this.nbiForward.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiForward_LinkClicked);
        this.navBarItemShowWorkflow.CanDrag = false;
        resources.ApplyResources(this.navBarItemShowWorkflow, "navBarItemShowWorkflow");
        this.navBarItemShowWorkflow.Name = "navBarItemShowWorkflow";
        this.navBarItemShowWorkflow.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemShowWorkflow_LinkClicked);
        this.nbiAssignWorkflow.CanDrag = false;
        resources.ApplyResources(this.nbiAssignWorkflow, "nbiAssignWorkflow");
        this.nbiAssignWorkflow.Name = "nbiAssignWorkflow";
        this.nbiAssignWorkflow.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAssignWorkflow_LinkClicked);
        this.nbiFlushWorkflow.CanDrag = false;
        resources.ApplyResources(this.nbiFlushWorkflow, "nbiFlushWorkflow");
        this.nbiFlushWorkflow.Name = "nbiFlushWorkflow";
        this.nbiFlushWorkflow.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiFlushWorkflow_LinkClicked);
        this.navBarItemReassignResource.CanDrag = false;
        resources.ApplyResources(this.navBarItemReassignResource, "navBarItemReassignResource");
        this.navBarItemReassignResource.Name = "navBarItemReassignResource";
        this.navBarItemReassignResource.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemReassignResource_LinkClicked);
        this.navBarItemUpdateApprovalStatusCode.CanDrag = false;
        resources.ApplyResources(this.navBarItemUpdateApprovalStatusCode, "navBarItemUpdateApprovalStatusCode");
        this.navBarItemUpdateApprovalStatusCode.Name = "navBarItemUpdateApprovalStatusCode";
        this.navBarItemUpdateApprovalStatusCode.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemUpdateApprovalStatusCode_LinkClicked);
        resources.ApplyResources(this.navBarGroupPrintScanOption, "navBarGroupPrintScanOption");
        this.navBarGroupPrintScanOption.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
        this.navBarGroupPrintScanOption.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemPrint),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemScan)});
        this.navBarGroupPrintScanOption.Name = "navBarGroupPrintScanOption";
        this.navBarItemPrint.CanDrag = false;
        resources.ApplyResources(this.navBarItemPrint, "navBarItemPrint");
        this.navBarItemPrint.Name = "navBarItemPrint";
        this.navBarItemPrint.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemPrint_LinkClicked);
        this.navBarItemScan.CanDrag = false;
        resources.ApplyResources(this.navBarItemScan, "navBarItemScan");
        this.navBarItemScan.Name = "navBarItemScan";
        this.navBarItemScan.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemScan_LinkClicked);
        resources.ApplyResources(this.navBarGroupAdvancedOptions, "navBarGroupAdvancedOptions");
        this.navBarGroupAdvancedOptions.Expanded = true;
        this.navBarGroupAdvancedOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
        this.navBarGroupAdvancedOptions.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nvCorrespondenceDetails),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemUndoCheckout),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemUpdateDocDetails),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemUpdateReceipt),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemCustomDocumentDetails),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemShowAnnotations),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemReplicationStatus),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemExternallyReferencedDocuments),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemUsageInformation),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiUpdateTemplate),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiCreateSpecter),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSignHistory),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiPersonalizeView)});
        this.navBarGroupAdvancedOptions.Name = "navBarGroupAdvancedOptions";
        resources.ApplyResources(this.nvCorrespondenceDetails, "nvCorrespondenceDetails");
        this.nvCorrespondenceDetails.Name = "nvCorrespondenceDetails";
        this.nvCorrespondenceDetails.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nvCorrespondenceDetails_LinkClicked);
        this.navBarItemUndoCheckout.CanDrag = false;
        resources.ApplyResources(this.navBarItemUndoCheckout, "navBarItemUndoCheckout");
        this.navBarItemUndoCheckout.Name = "navBarItemUndoCheckout";
        this.navBarItemUndoCheckout.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemUndoCheckout_LinkClicked);
        this.navBarItemUpdateDocDetails.CanDrag = false;
        resources.ApplyResources(this.navBarItemUpdateDocDetails, "navBarItemUpdateDocDetails");
        this.navBarItemUpdateDocDetails.Name = "navBarItemUpdateDocDetails";
        this.navBarItemUpdateDocDetails.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemUpdateDocDetails_LinkClicked);
        this.navBarItemUpdateReceipt.CanDrag = false;
        resources.ApplyResources(this.navBarItemUpdateReceipt, "navBarItemUpdateReceipt");
        this.navBarItemUpdateReceipt.Name = "navBarItemUpdateReceipt";
        this.navBarItemUpdateReceipt.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemUpdateReceipt_LinkClicked);
        this.navBarItemCustomDocumentDetails.CanDrag = false;
        resources.ApplyResources(this.navBarItemCustomDocumentDetails, "navBarItemCustomDocumentDetails");
        this.navBarItemCustomDocumentDetails.Name = "navBarItemCustomDocumentDetails";
        this.navBarItemCustomDocumentDetails.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemCustomDocumentDetails_LinkClicked);
        this.navBarItemShowAnnotations.CanDrag = false;
        resources.ApplyResources(this.navBarItemShowAnnotations, "navBarItemShowAnnotations");
        this.navBarItemShowAnnotations.Name = "navBarItemShowAnnotations";
        this.navBarItemShowAnnotations.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemShowAnnotations_LinkClicked);
        this.navBarItemReplicationStatus.CanDrag = false;
        resources.ApplyResources(this.navBarItemReplicationStatus, "navBarItemReplicationStatus");
        this.navBarItemReplicationStatus.Name = "navBarItemReplicationStatus";
        this.navBarItemReplicationStatus.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemReplicationStatus_LinkClicked);
        this.navBarItemExternallyReferencedDocuments.CanDrag = false;
        resources.ApplyResources(this.navBarItemExternallyReferencedDocuments, "navBarItemExternallyReferencedDocuments");
        this.navBarItemExternallyReferencedDocuments.Name = "navBarItemExternallyReferencedDocuments";
        this.navBarItemExternallyReferencedDocuments.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemExternallyReferencedDocuments_LinkClicked);
        this.navBarItemUsageInformation.CanDrag = false;
        resources.ApplyResources(this.navBarItemUsageInformation, "navBarItemUsageInformation");
        this.navBarItemUsageInformation.Name = "navBarItemUsageInformation";
        this.navBarItemUsageInformation.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemUsageInformation_LinkClicked);
        this.nbiUpdateTemplate.CanDrag = false;
        resources.ApplyResources(this.nbiUpdateTemplate, "nbiUpdateTemplate");
        this.nbiUpdateTemplate.Name = "nbiUpdateTemplate";
        this.nbiUpdateTemplate.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiUpdateTemplate_LinkClicked);
        this.nbiCreateSpecter.CanDrag = false;
        resources.ApplyResources(this.nbiCreateSpecter, "nbiCreateSpecter");
        this.nbiCreateSpecter.Name = "nbiCreateSpecter";
        this.nbiCreateSpecter.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiCreateSpecter_LinkClicked);
        this.nbiSignHistory.CanDrag = false;
        resources.ApplyResources(this.nbiSignHistory, "nbiSignHistory");
        this.nbiSignHistory.Name = "nbiSignHistory";
        this.nbiSignHistory.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSignHistory_LinkClicked);
        this.nbiPersonalizeView.CanDrag = false;
        resources.ApplyResources(this.nbiPersonalizeView, "nbiPersonalizeView");
        this.nbiPersonalizeView.Name = "nbiPersonalizeView";
    }
#endregion
    }
}
