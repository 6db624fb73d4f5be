namespace Document {
    public partial class frmAdvancedSearch : global::System.Windows.Forms.Form, global::Shared.IDocumentSearch {

        private void InitializeComponentPart4() {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frmAdvancedSearch));
            ((global::DevExpress.XtraEditors.Container.EditorContainer)(this.GCDocProperty)).RepositoryItems.AddRange(new global::DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.RITEDocNum,
            this.RITEDocDesc,
            this.RITEDocCat,
            this.RITEDocType,
            this.RITEDocOrigin,
            this.RITEComboDocStatus,
            this.RITEFileName,
            this.RITEOrderNo,
            this.RITEOrderType,
            this.RITECustName,
            this.RITECheckOutBy,
            this.RITEDateChkOutStart,
            this.RITEDateChkOutEnd,
            this.RITEChkOutPc,
            this.RITEApprovedBy,
            this.RITEApprovedStart,
            this.RITEApprovedEnd,
            this.RITECreatedBy,
            this.RITECreatedStart,
            this.RITECreatedEnd,
            this.RITEFileType,
            this.RITESheetSize,
            this.RITESheetNumber,
            this.RITERevisionSeries,
            this.RITECustCode,
            this.RITESheetNo,
            this.RITEDocCateCode,
            this.RITEDocTypeCode,
            this.RITEDocCateT,
            this.RITEDocTypeT,
            this.RITEDocOriginPick,
            this.riteCommon,
            this.RIITECustomerName,
            this.riiVendorCode,
            this.riiVendorName,
            this.RITEIsEmptyFile,
            this.riiUserRevNo,
            this.richkContainsSpecter,
            this.richkContainsAttachment,
            this.richkContainsMarkup,
            this.richkContainsComment,
            this.RITEReleasedBy,
            this.RITEReleasedStart,
            this.RITEReleasedEnd,
            this.RITEAreaCode,
            this.RITEClientDocNum,
            this.RITEVendorDocNum,
            this.richkContainsSquadCheck,
            this.RITELastCheckeinBy,
            this.RITELastCheckedStart,
            this.RITELastCheckedEnd,
            this.rpiPartNo,
            this.RITEExternalAgncyTransmNo,
            this.riLCSUserRevNo,
            this.RITESystemCode,
            this.RITEchkSearchFolder,
            this.RITEObsoleteBy,
            this.RITEObsoleteDateForm,
            this.RITEObsoleteDateEnd,
            this.RITEEndOfLifeFrom,
            this.RITEEndOFLifeTo,
            this.RITETransmittalReleasedStart,
            this.RITETransmittalReleasedEnd,
            this.RITE_WF_Team,
            this.richkContainsClientComment,
            this.RITEComboPersonalFolder,
            this.RITEbtnEdoitPersonalFolder,
            this.rIBETransNo,
            this.RITEBTFullTextSearch,
            this.riteCmboContainsAttachment,
            this.riteCmboContainsSpecter,
            this.riteCmboContainsMarkUps,
            this.riteCmboContainsComments,
            this.riteCmboContainsClientComments,
             this.riteCmboContainsSqdCheck,
            this.RITEMailRcvdDate,
            this.RITECorrespondanceType,
            this.RITEReplyRequired,
            this.RITEReplyExpDateFrom,
            this.RITEReplyExpDateTo,
            this.RITEReplayExpectedFrom,
            this.RITEDToBeRepliedBy,
            this.RITELetterDateFrom,
            this.RITELetterDateTo,
            this.RITEReceiptDateFrom,
            this.RITEReceiptDateTo,
            this.RITEREplayDateFrom,
            this.RITEREplayDateTo,
            this.RITERepliedCombo,
            this.RITEMAIL_FROM,
            this.RITEMAIL_TO,
            this.RITEMAIL_CC,
            this.RITEMAIL_SUBJECT,
            this.RITEMAIL_BODY,
            this.richkCorrespondence,
            this.RITECorrespRefNum,
            this.RPIReceiptDateFrom,
            this.RPIReceiptDateTo,
            this.RPIExpectedReplyDateFrom,
            this.RPIExpectedReplyDateTo,
            this.RPIReplyToBeRepliedBy,
            this.RITEExtAgncyRecptDateFrom,
            this.RITEExtAgncyRecptDateTo,
            this.rpiBtnOrderID,
            this.riTextValueGC,
            this.riNumberEditGC,
            this.riTextEditGC,
            this.riDateEditGC,
            this.ribtnLov,
            this.RITEOrginName,
            this.RITEMailRcvdDateEnd,
            this.RPIExpectedReceiveBackDateStart,
            this.RPIExpectedReceiveBackDateEnd,
            this.rpiAppReqDesc,
            this.RITEInternalAppStatus,
            this.RITEInternalAppStatusCode,
            this.RITEAppStatusCodeINTERNAL,
            this.RPIExpectedReceiptDateStart,
            this.RPIExpectedReceiptDateEnd,
            this.RPIFinalReleasedBy,
            this.RPILastTransReleasedOnStart,
            this.RPILastTransReleasedOnEnd,
            this.RPIINoOfSheets,
            this.RPIPriority,
            this.RPIReceivedBackOnStart,
            this.RPIReceivedBackOnEnd,
            this.RPIReceivedOnStart,
            this.RPIReceivedOnEnd,
            this.RPIRevokedBy,
            this.RPIRevokedOnStart,
            this.RPIRevokedOnEnd,
            this.RPISentOnStart,
            this.RPISentOnEnd,
            this.RPIVersionNo,
            this.rpiStringOperator,
            this.rpiIntOperator,
            this.rpiDateOperatorStart,
            this.rpiLovOperator,
            this.rpiWrenchPropLovOperator,
            this.rpiDocStatusAdv,
            this.rpiSheetSizeAdv,
            this.rpiPriorityAdv,
            this.rpiTextOperator,
            this.rpiCorrType,
            this.rpiOrigintype,
            this.rpiPersonalFolderOperator,
            this.rpiAppStatCodeClient,
            this.rpiAppStatDesc,
            this.rpiDateStart,
            this.rpiDateEnd,
            this.rpiDateOperatorEnd,
            this.rpiWrenchLovListOperator,
            this.rpiDocTypeAdv});
            ((global::DevExpress.XtraEditors.Container.EditorContainer)(this.GCDocProperty)).ToolTipController = this.toolTipController;
            this.GCDocProperty.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvDocProperty,
            this.gridView90,
            this.gridView85,
            this.gridView82,
            this.gridView79,
            this.gridView78,
            this.gridView77,
            this.gridView76,
            this.gridView71,
            this.gridView70,
            this.gridView68,
            this.gridView67,
            this.gridView58,
            this.gridView54,
            this.gridView53,
            this.gridView42,
            this.gridView38,
            this.gridView35,
            this.gridView33,
            this.gridView31,
            this.gridView21,
            this.gridView19,
            this.gridView18,
            this.gridView14,
            this.gridView6,
            this.gridView1,
            this.gridView2,
            this.gridView3,
            this.gridView4,
            this.gridView5,
            this.gridView7,
            this.gridView8,
            this.gridView9,
            this.gridView10,
            this.gridView11,
            this.gridView12,
            this.gridView13,
            this.gridView15,
            this.gridView16,
            this.gridView17,
            this.gridView20,
            this.gridView22,
            this.gridView23,
            this.gridView24,
            this.gridView25,
            this.gridView26,
            this.gridView27,
            this.gridView28,
            this.gridView29,
            this.gridView30,
            this.gridView32,
            this.gridView34,
            this.gridView36,
            this.gridView37,
            this.gridView39,
            this.gridView40,
            this.gridView41,
            this.gridView43,
            this.gridView44,
            this.gridView45,
            this.gridView46,
            this.gridView47,
            this.gridView48,
            this.gridView49,
            this.gridView50,
            this.gridView51,
            this.gridView52,
            this.gridView55,
            this.gridView56,
            this.gridView57,
            this.gridView59,
            this.gridView60,
            this.gridView61,
            this.gridView62,
            this.gridView63,
            this.gridView64,
            this.gridView65,
            this.gridView66,
            this.gridView69,
            this.gridView72,
            this.gridView73,
            this.gridView74,
            this.gridView75,
            this.gridView80,
            this.gridView81,
            this.gridView83,
            this.gridView84,
            this.gridView86,
            this.gridView87,
            this.gridView88,
            this.gridView89});
            ((global::DevExpress.XtraGrid.Views.Base.ColumnView)(this.gvDocProperty)).Columns.AddRange(new global::DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcName,
            this.gcField,
            this.gcOperator,
            this.gcValue});
            ((global::DevExpress.XtraGrid.Views.Base.BaseView)(this.gvDocProperty)).GridControl = this.GCDocProperty;
            ((global::DevExpress.XtraGrid.Views.Base.BaseView)(this.gvDocProperty)).Name = "gvDocProperty";
            this.gvDocProperty.OptionsCustomization.AllowColumnMoving = false;
            this.gvDocProperty.OptionsCustomization.AllowGroup = false;
            ((global::DevExpress.XtraGrid.Views.Base.ColumnView)(this.gvDocProperty)).OptionsFilter.AllowColumnMRUFilterList = false;
            ((global::DevExpress.XtraGrid.Views.Base.ColumnView)(this.gvDocProperty)).OptionsFilter.AllowMRUFilterList = false;
            this.gvDocProperty.OptionsMenu.EnableColumnMenu = false;
            this.gvDocProperty.OptionsMenu.EnableFooterMenu = false;
            this.gvDocProperty.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvDocProperty.OptionsView.ShowGroupPanel = false;
            ((global::DevExpress.XtraGrid.Views.Base.ColumnView)(this.gvDocProperty)).ShowButtonMode = global::DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            ((global::DevExpress.XtraGrid.Views.Base.ColumnView)(this.gvDocProperty)).ShowingEditor += new global::System.ComponentModel.CancelEventHandler(this.gvDocProperty_ShowingEditor);
            ((global::DevExpress.XtraGrid.Views.Base.ColumnView)(this.gvDocProperty)).FocusedRowChanged += new global::DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvDocProperty_FocusedRowChanged);
            ((global::DevExpress.XtraGrid.Views.Base.ColumnView)(this.gvDocProperty)).CellValueChanged += new global::DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvDocProperty_CellValueChanged);
            ((global::DevExpress.XtraGrid.Views.Base.ColumnView)(this.gvDocProperty)).CellValueChanging += new global::DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvDocProperty_CellValueChanging);
            // 
            // gcName
            // 
            resources.ApplyResources(this.gcName, "gcName");
            this.gcName.FieldName = "NAME";
            this.gcName.Name = "gcName";
            this.gcName.OptionsColumn.AllowEdit = false;
            this.gcName.OptionsColumn.AllowFocus = false;
            this.gcName.OptionsColumn.AllowIncrementalSearch = false;
            this.gcName.OptionsColumn.AllowMove = false;
            this.gcName.OptionsColumn.ShowInCustomizationForm = false;
            this.gcName.OptionsFilter.AllowAutoFilter = false;
            this.gcName.OptionsFilter.AllowFilter = false;
            // 
            // gcField
            // 
            resources.ApplyResources(this.gcField, "gcField");
            this.gcField.FieldName = "FIELD";
            this.gcField.Name = "gcField";
            this.gcField.OptionsColumn.AllowEdit = false;
            this.gcField.OptionsColumn.AllowFocus = false;
            this.gcField.OptionsColumn.AllowIncrementalSearch = false;
            this.gcField.OptionsColumn.AllowMove = false;
            this.gcField.OptionsColumn.ShowInCustomizationForm = false;
            this.gcField.OptionsFilter.AllowAutoFilter = false;
            this.gcField.OptionsFilter.AllowFilter = false;
            // 
            // gcOperator
            // 
            resources.ApplyResources(this.gcOperator, "gcOperator");
            this.gcOperator.FieldName = "OPERATOR_ORG";
            this.gcOperator.Name = "gcOperator";
            this.gcOperator.OptionsColumn.AllowSort = global::DevExpress.Utils.DefaultBoolean.False;
            // 
            // gcValue
            // 
            resources.ApplyResources(this.gcValue, "gcValue");
            this.gcValue.FieldName = "VALUE";
            this.gcValue.Name = "gcValue";
            this.gcValue.OptionsColumn.AllowIncrementalSearch = false;
            this.gcValue.OptionsColumn.AllowMove = false;
            this.gcValue.OptionsColumn.AllowSort = global::DevExpress.Utils.DefaultBoolean.False;
            this.gcValue.OptionsColumn.ShowInCustomizationForm = false;
            this.gcValue.OptionsFilter.AllowAutoFilter = false;
            this.gcValue.OptionsFilter.AllowFilter = false;
            // 
            // RITEDocNum
            // 
            this.RITEDocNum.AllowNullInput = global::DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.RITEDocNum, "RITEDocNum");
            this.RITEDocNum.Name = "RITEDocNum";
            this.RITEDocNum.Enter += new global::System.EventHandler(this.RITEDocNum_Enter);
            this.RITEDocNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEDocNum_KeyDown);
            // 
            // RITEDocDesc
            // 
            resources.ApplyResources(this.RITEDocDesc, "RITEDocDesc");
            this.RITEDocDesc.Name = "RITEDocDesc";
            this.RITEDocDesc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEDocDesc_KeyDown);
            // 
            // RITEDocCat
            // 
            resources.ApplyResources(this.RITEDocCat, "RITEDocCat");
            this.RITEDocCat.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEDocCat.Buttons"))))});
            this.RITEDocCat.MaxLength = 32;
            this.RITEDocCat.Name = "RITEDocCat";
            this.RITEDocCat.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEDocCat_KeyDown);
            // 
            // RITEDocType
            // 
            resources.ApplyResources(this.RITEDocType, "RITEDocType");
            this.RITEDocType.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEDocType.Buttons"))))});
            this.RITEDocType.MaxLength = 32;
            this.RITEDocType.Name = "RITEDocType";
            this.RITEDocType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEDocType_KeyDown);
            // 
            // RITEDocOrigin
            // 
            resources.ApplyResources(this.RITEDocOrigin, "RITEDocOrigin");
            this.RITEDocOrigin.Name = "RITEDocOrigin";
            this.RITEDocOrigin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEDocOrigin_KeyDown);
            // 
            // RITEComboDocStatus
            // 
            resources.ApplyResources(this.RITEComboDocStatus, "RITEComboDocStatus");
            this.RITEComboDocStatus.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEComboDocStatus.Buttons"))))});
            this.RITEComboDocStatus.Items.AddRange(new object[] {
            resources.GetString("RITEComboDocStatus.Items"),
            resources.GetString("RITEComboDocStatus.Items1"),
            resources.GetString("RITEComboDocStatus.Items2"),
            resources.GetString("RITEComboDocStatus.Items3")});
            this.RITEComboDocStatus.Name = "RITEComboDocStatus";
            this.RITEComboDocStatus.TextEditStyle = global::DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.RITEComboDocStatus.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEComboDocStatus_KeyDown);
            // 
            // RITEFileName
            // 
            resources.ApplyResources(this.RITEFileName, "RITEFileName");
            this.RITEFileName.Name = "RITEFileName";
            this.RITEFileName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEFileName_KeyDown);
            // 
            // RITEOrderNo
            // 
            resources.ApplyResources(this.RITEOrderNo, "RITEOrderNo");
            this.RITEOrderNo.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEOrderNo.Buttons"))))});
            this.RITEOrderNo.Name = "RITEOrderNo";
            this.RITEOrderNo.ButtonClick += new global::DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEOrderNo_ButtonClick);
            this.RITEOrderNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEOrderNo_KeyDown);
            // 
            // RITEOrderType
            // 
            resources.ApplyResources(this.RITEOrderType, "RITEOrderType");
            this.RITEOrderType.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEOrderType.Buttons"))))});
            this.RITEOrderType.Name = "RITEOrderType";
            this.RITEOrderType.ButtonClick += new global::DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEOrderType_ButtonClick);
            this.RITEOrderType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEOrderType_KeyDown);
            // 
            // RITECustName
            // 
            resources.ApplyResources(this.RITECustName, "RITECustName");
            this.RITECustName.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITECustName.Buttons"))))});
            this.RITECustName.Name = "RITECustName";
            this.RITECustName.ButtonClick += new global::DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITECustName_ButtonClick);
            this.RITECustName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITECustName_KeyDown);
            // 
            // RITECheckOutBy
            // 
            resources.ApplyResources(this.RITECheckOutBy, "RITECheckOutBy");
            this.RITECheckOutBy.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITECheckOutBy.Buttons"))))});
            this.RITECheckOutBy.Name = "RITECheckOutBy";
            this.RITECheckOutBy.ButtonClick += new global::DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITECheckOutBy_ButtonClick);
            this.RITECheckOutBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITECheckOutBy_KeyDown);
            // 
            // RITEDateChkOutStart
            // 
            this.RITEDateChkOutStart.AllowNullInput = global::DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.RITEDateChkOutStart, "RITEDateChkOutStart");
            this.RITEDateChkOutStart.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEDateChkOutStart.Buttons"))))});
            this.RITEDateChkOutStart.CalendarTimeProperties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEDateChkOutStart.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RITEDateChkOutStart.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
            this.RITEDateChkOutStart.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RITEDateChkOutStart.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
            this.RITEDateChkOutStart.Mask.EditMask = resources.GetString("RITEDateChkOutStart.Mask.EditMask");
            this.RITEDateChkOutStart.Name = "RITEDateChkOutStart";
            this.RITEDateChkOutStart.ParseEditValue += new global::DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEDateChkOutStart_ParseEditValue);
            this.RITEDateChkOutStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEDateChkOutStart_KeyDown);
            // 
            // RITEDateChkOutEnd
            // 
            resources.ApplyResources(this.RITEDateChkOutEnd, "RITEDateChkOutEnd");
            this.RITEDateChkOutEnd.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEDateChkOutEnd.Buttons"))))});
            this.RITEDateChkOutEnd.CalendarTimeProperties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEDateChkOutEnd.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RITEDateChkOutEnd.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
            this.RITEDateChkOutEnd.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RITEDateChkOutEnd.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
            this.RITEDateChkOutEnd.Mask.EditMask = resources.GetString("RITEDateChkOutEnd.Mask.EditMask");
            this.RITEDateChkOutEnd.Name = "RITEDateChkOutEnd";
            this.RITEDateChkOutEnd.ParseEditValue += new global::DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEDateChkOutEnd_ParseEditValue);
            this.RITEDateChkOutEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEDateChkOutEnd_KeyDown);
            // 
            // RITEChkOutPc
            // 
            resources.ApplyResources(this.RITEChkOutPc, "RITEChkOutPc");
            this.RITEChkOutPc.MaxLength = 128;
            this.RITEChkOutPc.Name = "RITEChkOutPc";
            this.RITEChkOutPc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEChkOutPc_KeyDown);
            // 
            // RITEApprovedBy
            // 
            resources.ApplyResources(this.RITEApprovedBy, "RITEApprovedBy");
            this.RITEApprovedBy.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEApprovedBy.Buttons"))))});
            this.RITEApprovedBy.Name = "RITEApprovedBy";
            this.RITEApprovedBy.ButtonClick += new global::DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEApprovedBy_ButtonClick);
            this.RITEApprovedBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEApprovedBy_KeyDown);
            // 
            // RITEApprovedStart
            // 
            resources.ApplyResources(this.RITEApprovedStart, "RITEApprovedStart");
            this.RITEApprovedStart.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEApprovedStart.Buttons"))))});
            this.RITEApprovedStart.CalendarTimeProperties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEApprovedStart.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RITEApprovedStart.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
            this.RITEApprovedStart.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RITEApprovedStart.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
            this.RITEApprovedStart.Mask.EditMask = resources.GetString("RITEApprovedStart.Mask.EditMask");
            this.RITEApprovedStart.Name = "RITEApprovedStart";
            this.RITEApprovedStart.ParseEditValue += new global::DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEApprovedStart_ParseEditValue);
            this.RITEApprovedStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEApprovedStart_KeyDown);
            // 
            // RITEApprovedEnd
            // 
            resources.ApplyResources(this.RITEApprovedEnd, "RITEApprovedEnd");
            this.RITEApprovedEnd.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEApprovedEnd.Buttons"))))});
            this.RITEApprovedEnd.CalendarTimeProperties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEApprovedEnd.DisplayFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RITEApprovedEnd.DisplayFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
            this.RITEApprovedEnd.EditFormat.FormatString = "dd-MMM-yyyy hh:mm tt";
            this.RITEApprovedEnd.EditFormat.FormatType = global::DevExpress.Utils.FormatType.Custom;
            this.RITEApprovedEnd.Mask.EditMask = resources.GetString("RITEApprovedEnd.Mask.EditMask");
            this.RITEApprovedEnd.Name = "RITEApprovedEnd";
            this.RITEApprovedEnd.ParseEditValue += new global::DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEApprovedEnd_ParseEditValue);
            this.RITEApprovedEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEApprovedEnd_KeyDown);
            this.RITEApprovedEnd.Leave += new global::System.EventHandler(this.RITEApprovedEnd_Leave);
            // 
            // RITECreatedBy
            // 
            resources.ApplyResources(this.RITECreatedBy, "RITECreatedBy");
            this.RITECreatedBy.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITECreatedBy.Buttons"))))});
            this.RITECreatedBy.Name = "RITECreatedBy";
            this.RITECreatedBy.ButtonClick += new global::DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITECreatedBy_ButtonClick);
            this.RITECreatedBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITECreatedBy_KeyDown);
            // 
            // RITECreatedStart
            // 
            resources.ApplyResources(this.RITECreatedStart, "RITECreatedStart");
            this.RITECreatedStart.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITECreatedStart.Buttons"))))});
            this.RITECreatedStart.CalendarTimeProperties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITECreatedStart.Name = "RITECreatedStart";
            this.RITECreatedStart.ParseEditValue += new global::DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITECreatedStart_ParseEditValue);
            this.RITECreatedStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITECreatedStart_KeyDown);
            this.RITECreatedStart.Leave += new global::System.EventHandler(this.RITECreatedStart_Leave);
            // 
            // RITECreatedEnd
            // 
            resources.ApplyResources(this.RITECreatedEnd, "RITECreatedEnd");
            this.RITECreatedEnd.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITECreatedEnd.Buttons"))))});
            this.RITECreatedEnd.CalendarTimeProperties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITECreatedEnd.Name = "RITECreatedEnd";
            this.RITECreatedEnd.ParseEditValue += new global::DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITECreatedEnd_ParseEditValue);
            this.RITECreatedEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITECreatedEnd_KeyDown);
            this.RITECreatedEnd.Leave += new global::System.EventHandler(this.RITECreatedEnd_Leave);
            // 
            // RITEFileType
            // 
            resources.ApplyResources(this.RITEFileType, "RITEFileType");
            this.RITEFileType.Name = "RITEFileType";
            this.RITEFileType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEFileType_KeyDown);
            // 
            // RITESheetSize
            // 
            resources.ApplyResources(this.RITESheetSize, "RITESheetSize");
            this.RITESheetSize.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITESheetSize.Buttons"))))});
            this.RITESheetSize.Name = "RITESheetSize";
            this.RITESheetSize.TextEditStyle = global::DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.RITESheetSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITESheetSize_KeyDown);
            // 
            // RITESheetNumber
            // 
            resources.ApplyResources(this.RITESheetNumber, "RITESheetNumber");
            this.RITESheetNumber.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITESheetNumber.IsFloatValue = false;
            this.RITESheetNumber.Mask.EditMask = resources.GetString("RITESheetNumber.Mask.EditMask");
            this.RITESheetNumber.Name = "RITESheetNumber";
            this.RITESheetNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITESheetNumber_KeyDown);
            // 
            // RITERevisionSeries
            // 
            resources.ApplyResources(this.RITERevisionSeries, "RITERevisionSeries");
            this.RITERevisionSeries.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITERevisionSeries.IsFloatValue = false;
            this.RITERevisionSeries.Mask.EditMask = resources.GetString("RITERevisionSeries.Mask.EditMask");
            this.RITERevisionSeries.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.RITERevisionSeries.Name = "RITERevisionSeries";
            this.RITERevisionSeries.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITERevisionSeries_KeyDown);
            // 
            // RITECustCode
            // 
            resources.ApplyResources(this.RITECustCode, "RITECustCode");
            this.RITECustCode.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITECustCode.Buttons"))))});
            this.RITECustCode.Name = "RITECustCode";
            this.RITECustCode.ButtonClick += new global::DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITECustCode_ButtonClick);
            this.RITECustCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITECustCode_KeyDown);
            // 
            // RITESheetNo
            // 
            resources.ApplyResources(this.RITESheetNo, "RITESheetNo");
            this.RITESheetNo.MaxLength = 16;
            this.RITESheetNo.Name = "RITESheetNo";
            this.RITESheetNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITESheetNo_KeyDown);
            // 
            // RITEDocCateCode
            // 
            resources.ApplyResources(this.RITEDocCateCode, "RITEDocCateCode");
            this.RITEDocCateCode.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEDocCateCode.Buttons"))))});
            this.RITEDocCateCode.MaxLength = 400;
            this.RITEDocCateCode.Name = "RITEDocCateCode";
            this.RITEDocCateCode.ButtonClick += new global::DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEDocCateCode_ButtonClick);
            this.RITEDocCateCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEDocCateCode_KeyDown);
            // 
            // RITEDocTypeCode
            // 
            resources.ApplyResources(this.RITEDocTypeCode, "RITEDocTypeCode");
            this.RITEDocTypeCode.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEDocTypeCode.Buttons"))))});
            this.RITEDocTypeCode.MaxLength = 16;
            this.RITEDocTypeCode.Name = "RITEDocTypeCode";
            this.RITEDocTypeCode.ButtonClick += new global::DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEDocTypeCode_ButtonClick);
            this.RITEDocTypeCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEDocTypeCode_KeyDown);
            // 
            // RITEDocCateT
            // 
            resources.ApplyResources(this.RITEDocCateT, "RITEDocCateT");
            this.RITEDocCateT.MaxLength = 32;
            this.RITEDocCateT.Name = "RITEDocCateT";
            this.RITEDocCateT.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEDocCateT_KeyDown);
            // 
            // RITEDocTypeT
            // 
            resources.ApplyResources(this.RITEDocTypeT, "RITEDocTypeT");
            this.RITEDocTypeT.Name = "RITEDocTypeT";
            this.RITEDocTypeT.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEDocTypeT_KeyDown);
            // 
            // RITEDocOriginPick
            // 
            resources.ApplyResources(this.RITEDocOriginPick, "RITEDocOriginPick");
            this.RITEDocOriginPick.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEDocOriginPick.Buttons"))))});
            this.RITEDocOriginPick.Name = "RITEDocOriginPick";
            this.RITEDocOriginPick.ButtonClick += new global::DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEDocOriginPick_ButtonClick);
            this.RITEDocOriginPick.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEDocOriginPick_KeyDown);
            // 
            // riteCommon
            // 
            resources.ApplyResources(this.riteCommon, "riteCommon");
            this.riteCommon.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riteCommon.Buttons"))))});
            this.riteCommon.CalendarTimeProperties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.riteCommon.Name = "riteCommon";
            this.riteCommon.ParseEditValue += new global::DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.riteCommon_ParseEditValue);
            this.riteCommon.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riteCommon_KeyDown);
            // 
            // RIITECustomerName
            // 
            resources.ApplyResources(this.RIITECustomerName, "RIITECustomerName");
            this.RIITECustomerName.MaxLength = 64;
            this.RIITECustomerName.Name = "RIITECustomerName";
            this.RIITECustomerName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RIITECustomerName_KeyDown);
            // 
            // riiVendorCode
            // 
            resources.ApplyResources(this.riiVendorCode, "riiVendorCode");
            this.riiVendorCode.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riiVendorCode.Buttons"))))});
            this.riiVendorCode.MaxLength = 16;
            this.riiVendorCode.Name = "riiVendorCode";
            this.riiVendorCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riiVendorCode_KeyDown);
            // 
            // riiVendorName
            // 
            resources.ApplyResources(this.riiVendorName, "riiVendorName");
            this.riiVendorName.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riiVendorName.Buttons"))))});
            this.riiVendorName.MaxLength = 64;
            this.riiVendorName.Name = "riiVendorName";
            this.riiVendorName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riiVendorName_KeyDown);
            // 
            // RITEIsEmptyFile
            // 
            resources.ApplyResources(this.RITEIsEmptyFile, "RITEIsEmptyFile");
            this.RITEIsEmptyFile.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEIsEmptyFile.Buttons"))))});
            this.RITEIsEmptyFile.Items.AddRange(new object[] {
            resources.GetString("RITEIsEmptyFile.Items"),
            resources.GetString("RITEIsEmptyFile.Items1"),
            resources.GetString("RITEIsEmptyFile.Items2")});
            this.RITEIsEmptyFile.Name = "RITEIsEmptyFile";
            this.RITEIsEmptyFile.TextEditStyle = global::DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.RITEIsEmptyFile.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEIsEmptyFile_KeyDown);
            // 
            // riiUserRevNo
            // 
            resources.ApplyResources(this.riiUserRevNo, "riiUserRevNo");
            this.riiUserRevNo.MaxLength = 16;
            this.riiUserRevNo.Name = "riiUserRevNo";
            this.riiUserRevNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riiUserRevNo_KeyDown);
            // 
            // richkContainsSpecter
            // 
            resources.ApplyResources(this.richkContainsSpecter, "richkContainsSpecter");
            this.richkContainsSpecter.Name = "richkContainsSpecter";
            this.richkContainsSpecter.ValueChecked = "1";
            this.richkContainsSpecter.ValueUnchecked = "0";
            this.richkContainsSpecter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richkContainsSpecter_KeyDown);
            // 
            // richkContainsAttachment
            // 
            resources.ApplyResources(this.richkContainsAttachment, "richkContainsAttachment");
            this.richkContainsAttachment.Name = "richkContainsAttachment";
            this.richkContainsAttachment.ValueChecked = "1";
            this.richkContainsAttachment.ValueUnchecked = "0";
            this.richkContainsAttachment.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richkContainsAttachment_KeyDown);
            // 
            // richkContainsMarkup
            // 
            resources.ApplyResources(this.richkContainsMarkup, "richkContainsMarkup");
            this.richkContainsMarkup.Name = "richkContainsMarkup";
            this.richkContainsMarkup.ValueChecked = "1";
            this.richkContainsMarkup.ValueUnchecked = "0";
            this.richkContainsMarkup.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richkContainsMarkup_KeyDown);
            // 
            // richkContainsComment
            // 
            resources.ApplyResources(this.richkContainsComment, "richkContainsComment");
            this.richkContainsComment.Name = "richkContainsComment";
            this.richkContainsComment.ValueChecked = "1";
            this.richkContainsComment.ValueUnchecked = "0";
            this.richkContainsComment.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richkContainsComment_KeyDown);
            // 
            // RITEReleasedBy
            // 
            resources.ApplyResources(this.RITEReleasedBy, "RITEReleasedBy");
            this.RITEReleasedBy.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEReleasedBy.Buttons"))))});
            this.RITEReleasedBy.Name = "RITEReleasedBy";
            this.RITEReleasedBy.ButtonClick += new global::DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEReleasedBy_ButtonClick);
            this.RITEReleasedBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEReleasedBy_KeyDown);
            // 
            // RITEReleasedStart
            // 
            resources.ApplyResources(this.RITEReleasedStart, "RITEReleasedStart");
            this.RITEReleasedStart.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEReleasedStart.Buttons"))))});
            this.RITEReleasedStart.CalendarTimeProperties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEReleasedStart.Name = "RITEReleasedStart";
            this.RITEReleasedStart.ParseEditValue += new global::DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEReleasedStart_ParseEditValue);
            this.RITEReleasedStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEReleasedStart_KeyDown);
            this.RITEReleasedStart.Leave += new global::System.EventHandler(this.RITEReleasedStart_Leave);
            // 
            // RITEReleasedEnd
            // 
            resources.ApplyResources(this.RITEReleasedEnd, "RITEReleasedEnd");
            this.RITEReleasedEnd.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEReleasedEnd.Buttons"))))});
            this.RITEReleasedEnd.CalendarTimeProperties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEReleasedEnd.Name = "RITEReleasedEnd";
            this.RITEReleasedEnd.ParseEditValue += new global::DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEReleasedEnd_ParseEditValue);
            this.RITEReleasedEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEReleasedEnd_KeyDown);
            this.RITEReleasedEnd.Leave += new global::System.EventHandler(this.RITEReleasedEnd_Leave);
            // 
            // RITEAreaCode
            // 
            resources.ApplyResources(this.RITEAreaCode, "RITEAreaCode");
            this.RITEAreaCode.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEAreaCode.Buttons"))))});
            this.RITEAreaCode.Name = "RITEAreaCode";
            this.RITEAreaCode.ButtonClick += new global::DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEAreaCode_ButtonClick);
            this.RITEAreaCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEAreaCode_KeyDown);
            // 
            // RITEClientDocNum
            // 
            resources.ApplyResources(this.RITEClientDocNum, "RITEClientDocNum");
            this.RITEClientDocNum.Name = "RITEClientDocNum";
            this.RITEClientDocNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEClientDocNum_KeyDown);
            // 
            // RITEVendorDocNum
            // 
            resources.ApplyResources(this.RITEVendorDocNum, "RITEVendorDocNum");
            this.RITEVendorDocNum.Name = "RITEVendorDocNum";
            this.RITEVendorDocNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEVendorDocNum_KeyDown);
            // 
            // richkContainsSquadCheck
            // 
            resources.ApplyResources(this.richkContainsSquadCheck, "richkContainsSquadCheck");
            this.richkContainsSquadCheck.Name = "richkContainsSquadCheck";
            this.richkContainsSquadCheck.ValueChecked = "1";
            this.richkContainsSquadCheck.ValueUnchecked = "0";
            this.richkContainsSquadCheck.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richkContainsSquadCheck_KeyDown);
            // 
            // RITELastCheckeinBy
            // 
            resources.ApplyResources(this.RITELastCheckeinBy, "RITELastCheckeinBy");
            this.RITELastCheckeinBy.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITELastCheckeinBy.Buttons"))))});
            this.RITELastCheckeinBy.Name = "RITELastCheckeinBy";
            this.RITELastCheckeinBy.ButtonClick += new global::DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITELastCheckeinBy_ButtonClick);
            this.RITELastCheckeinBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITELastCheckeinBy_KeyDown);
            // 
            // RITELastCheckedStart
            // 
            resources.ApplyResources(this.RITELastCheckedStart, "RITELastCheckedStart");
            this.RITELastCheckedStart.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITELastCheckedStart.Buttons"))))});
            this.RITELastCheckedStart.CalendarTimeProperties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITELastCheckedStart.Name = "RITELastCheckedStart";
            this.RITELastCheckedStart.ParseEditValue += new global::DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITELastCheckedStart_ParseEditValue);
            this.RITELastCheckedStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITELastCheckedStart_KeyDown);
            this.RITELastCheckedStart.Leave += new global::System.EventHandler(this.RITELastCheckedStart_Leave);
            // 
            // RITELastCheckedEnd
            // 
            resources.ApplyResources(this.RITELastCheckedEnd, "RITELastCheckedEnd");
            this.RITELastCheckedEnd.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITELastCheckedEnd.Buttons"))))});
            this.RITELastCheckedEnd.CalendarTimeProperties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITELastCheckedEnd.Name = "RITELastCheckedEnd";
            this.RITELastCheckedEnd.ParseEditValue += new global::DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITELastCheckedEnd_ParseEditValue);
            this.RITELastCheckedEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITELastCheckedEnd_KeyDown);
            this.RITELastCheckedEnd.Leave += new global::System.EventHandler(this.RITELastCheckedEnd_Leave);
            // 
            // rpiPartNo
            // 
            resources.ApplyResources(this.rpiPartNo, "rpiPartNo");
            this.rpiPartNo.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiPartNo.Buttons"))))});
            this.rpiPartNo.Name = "rpiPartNo";
            this.rpiPartNo.ButtonClick += new global::DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiPartNo_ButtonClick);
            this.rpiPartNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rpiPartNo_KeyDown);
            // 
            // RITEExternalAgncyTransmNo
            // 
            resources.ApplyResources(this.RITEExternalAgncyTransmNo, "RITEExternalAgncyTransmNo");
            this.RITEExternalAgncyTransmNo.MaxLength = 50;
            this.RITEExternalAgncyTransmNo.Name = "RITEExternalAgncyTransmNo";
            this.RITEExternalAgncyTransmNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEExternalAgncyTransmNo_KeyDown);
            // 
            // riLCSUserRevNo
            // 
            resources.ApplyResources(this.riLCSUserRevNo, "riLCSUserRevNo");
            this.riLCSUserRevNo.MaxLength = 50;
            this.riLCSUserRevNo.Name = "riLCSUserRevNo";
            this.riLCSUserRevNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.riLCSUserRevNo_KeyDown);
            // 
            // RITESystemCode
            // 
            resources.ApplyResources(this.RITESystemCode, "RITESystemCode");
            this.RITESystemCode.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITESystemCode.Buttons"))))});
            this.RITESystemCode.Name = "RITESystemCode";
            this.RITESystemCode.ButtonClick += new global::DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITESystemCode_ButtonClick);
            this.RITESystemCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITESystemCode_KeyDown);
            // 
            // RITEchkSearchFolder
            // 
            resources.ApplyResources(this.RITEchkSearchFolder, "RITEchkSearchFolder");
            this.RITEchkSearchFolder.Name = "RITEchkSearchFolder";
            this.RITEchkSearchFolder.NullStyle = global::DevExpress.XtraEditors.Controls.StyleIndeterminate.Grayed;
            this.RITEchkSearchFolder.ValueChecked = "1";
            this.RITEchkSearchFolder.ValueUnchecked = "0";
            this.RITEchkSearchFolder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEchkSearchFolder_KeyDown);
            // 
            // RITEObsoleteBy
            // 
            resources.ApplyResources(this.RITEObsoleteBy, "RITEObsoleteBy");
            this.RITEObsoleteBy.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(),
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEObsoleteBy.Buttons"))))});
            this.RITEObsoleteBy.Name = "RITEObsoleteBy";
            this.RITEObsoleteBy.ButtonClick += new global::DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RITEObsoleteBy_ButtonClick);
            this.RITEObsoleteBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEObsoleteBy_KeyDown);
            // 
            // RITEObsoleteDateForm
            // 
            resources.ApplyResources(this.RITEObsoleteDateForm, "RITEObsoleteDateForm");
            this.RITEObsoleteDateForm.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEObsoleteDateForm.Buttons"))))});
            this.RITEObsoleteDateForm.CalendarTimeProperties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEObsoleteDateForm.Name = "RITEObsoleteDateForm";
            this.RITEObsoleteDateForm.ParseEditValue += new global::DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEObsoleteDateForm_ParseEditValue);
            this.RITEObsoleteDateForm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEObsoleteDateForm_KeyDown);
            this.RITEObsoleteDateForm.Leave += new global::System.EventHandler(this.RITEObsoleteDateForm_Leave);
            // 
            // RITEObsoleteDateEnd
            // 
            resources.ApplyResources(this.RITEObsoleteDateEnd, "RITEObsoleteDateEnd");
            this.RITEObsoleteDateEnd.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEObsoleteDateEnd.Buttons"))))});
            this.RITEObsoleteDateEnd.CalendarTimeProperties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEObsoleteDateEnd.Name = "RITEObsoleteDateEnd";
            this.RITEObsoleteDateEnd.ParseEditValue += new global::DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEObsoleteDateEnd_ParseEditValue);
            this.RITEObsoleteDateEnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEObsoleteDateEnd_KeyDown);
            this.RITEObsoleteDateEnd.Leave += new global::System.EventHandler(this.RITEObsoleteDateEnd_Leave);
            // 
            // RITEEndOfLifeFrom
            // 
            resources.ApplyResources(this.RITEEndOfLifeFrom, "RITEEndOfLifeFrom");
            this.RITEEndOfLifeFrom.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEEndOfLifeFrom.Buttons"))))});
            this.RITEEndOfLifeFrom.CalendarTimeProperties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEEndOfLifeFrom.Name = "RITEEndOfLifeFrom";
            this.RITEEndOfLifeFrom.ParseEditValue += new global::DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEEndOfLifeFrom_ParseEditValue);
            this.RITEEndOfLifeFrom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEEndOfLifeFrom_KeyDown);
            this.RITEEndOfLifeFrom.Leave += new global::System.EventHandler(this.RITEEndOfLifeFrom_Leave);
            // 
            // RITEEndOFLifeTo
            // 
            resources.ApplyResources(this.RITEEndOFLifeTo, "RITEEndOFLifeTo");
            this.RITEEndOFLifeTo.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITEEndOFLifeTo.Buttons"))))});
            this.RITEEndOFLifeTo.CalendarTimeProperties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITEEndOFLifeTo.Name = "RITEEndOFLifeTo";
            this.RITEEndOFLifeTo.ParseEditValue += new global::DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITEEndOFLifeTo_ParseEditValue);
            this.RITEEndOFLifeTo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITEEndOFLifeTo_KeyDown);
            this.RITEEndOFLifeTo.Leave += new global::System.EventHandler(this.RITEEndOFLifeTo_Leave);
            // 
            // RITETransmittalReleasedStart
            // 
            resources.ApplyResources(this.RITETransmittalReleasedStart, "RITETransmittalReleasedStart");
            this.RITETransmittalReleasedStart.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITETransmittalReleasedStart.Buttons"))))});
            this.RITETransmittalReleasedStart.CalendarTimeProperties.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton()});
            this.RITETransmittalReleasedStart.Name = "RITETransmittalReleasedStart";
            this.RITETransmittalReleasedStart.ParseEditValue += new global::DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.RITETransmittalReleasedStart_ParseEditValue);
            this.RITETransmittalReleasedStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RITETransmittalReleasedStart_KeyDown);
            this.RITETransmittalReleasedStart.Leave += new global::System.EventHandler(this.RITETransmittalReleasedStart_Leave);
            // 
            // RITETransmittalReleasedEnd
            // 
            resources.ApplyResources(this.RITETransmittalReleasedEnd, "RITETransmittalReleasedEnd");
            this.RITETransmittalReleasedEnd.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
            new global::DevExpress.XtraEditors.Controls.EditorButton(((global::DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RITETransmittalReleasedEnd.Buttons"))))});
        }

    }
}
