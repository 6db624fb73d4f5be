namespace Document
{
     partial class frmAdvancedSearch
    {
         #region Windows Form Designer generated code
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdvancedSearch));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            ((System.ComponentModel.ISupportInitialize)(this.RITEComboDocStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEOrderNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEOrderType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITECustName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITECheckOutBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEDateChkOutStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEDateChkOutStart.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEDateChkOutEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEDateChkOutEnd.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEChkOutPc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEApprovedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEApprovedStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEApprovedStart.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEApprovedEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEApprovedEnd.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITECreatedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITECreatedStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITECreatedStart.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITECreatedEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITECreatedEnd.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEFileType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITESheetSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITESheetNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITERevisionSeries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITECustCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITESheetNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEDocCateCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEDocTypeCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEDocCateT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEDocTypeT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEDocOriginPick)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riteCommon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riteCommon.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RIITECustomerName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riiVendorCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riiVendorName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEIsEmptyFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riiUserRevNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkContainsSpecter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkContainsAttachment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkContainsMarkup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkContainsComment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEReleasedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEReleasedStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEReleasedStart.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEReleasedEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEReleasedEnd.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEAreaCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEClientDocNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEVendorDocNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkContainsSquadCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITELastCheckeinBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITELastCheckedStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITELastCheckedStart.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITELastCheckedEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITELastCheckedEnd.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPartNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEExternalAgncyTransmNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riLCSUserRevNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITESystemCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEchkSearchFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEObsoleteBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEObsoleteDateForm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEObsoleteDateForm.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEObsoleteDateEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEObsoleteDateEnd.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEEndOfLifeFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEEndOfLifeFrom.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEEndOFLifeTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEEndOFLifeTo.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITETransmittalReleasedStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITETransmittalReleasedStart.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITETransmittalReleasedEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITETransmittalReleasedEnd.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITE_WF_Team)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkContainsClientComment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEComboPersonalFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEbtnEdoitPersonalFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rIBETransNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEBTFullTextSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riteCmboContainsAttachment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riteCmboContainsSpecter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riteCmboContainsMarkUps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riteCmboContainsComments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riteCmboContainsClientComments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riteCmboContainsSqdCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEMailRcvdDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEMailRcvdDate.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITECorrespondanceType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEReplyRequired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEReplyExpDateFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEReplyExpDateFrom.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEReplyExpDateTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEReplyExpDateTo.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEReplayExpectedFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEDToBeRepliedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITELetterDateFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITELetterDateFrom.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITELetterDateTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITELetterDateTo.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEReceiptDateFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEReceiptDateFrom.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEReceiptDateTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEReceiptDateTo.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEREplayDateFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEREplayDateFrom.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEREplayDateTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEREplayDateTo.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITERepliedCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEMAIL_FROM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEMAIL_TO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEMAIL_CC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEMAIL_SUBJECT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEMAIL_BODY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richkCorrespondence)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITECorrespRefNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIReceiptDateFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIReceiptDateFrom.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIReceiptDateTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIReceiptDateTo.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIExpectedReplyDateFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIExpectedReplyDateFrom.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIExpectedReplyDateTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIExpectedReplyDateTo.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIReplyToBeRepliedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEExtAgncyRecptDateFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEExtAgncyRecptDateFrom.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEExtAgncyRecptDateTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEExtAgncyRecptDateTo.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiBtnOrderID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTextValueGC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riNumberEditGC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riTextEditGC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDateEditGC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDateEditGC.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribtnLov)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEOrginName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEMailRcvdDateEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEMailRcvdDateEnd.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIExpectedReceiveBackDateStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIExpectedReceiveBackDateStart.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIExpectedReceiveBackDateEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIExpectedReceiveBackDateEnd.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAppReqDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEInternalAppStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEInternalAppStatusCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RITEAppStatusCodeINTERNAL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIExpectedReceiptDateStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIExpectedReceiptDateStart.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIExpectedReceiptDateEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIExpectedReceiptDateEnd.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIFinalReleasedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPILastTransReleasedOnStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPILastTransReleasedOnStart.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPILastTransReleasedOnEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPILastTransReleasedOnEnd.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIINoOfSheets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIPriority)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIReceivedBackOnStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIReceivedBackOnStart.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIReceivedBackOnEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIReceivedBackOnEnd.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIReceivedOnStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIReceivedOnStart.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIReceivedOnEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIReceivedOnEnd.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIRevokedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIRevokedOnStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIRevokedOnStart.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIRevokedOnEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIRevokedOnEnd.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPISentOnStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPISentOnStart.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPISentOnEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPISentOnEnd.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RPIVersionNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiStringOperator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiIntOperator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateOperatorStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiLovOperator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiWrenchPropLovOperator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDocStatusAdv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSheetSizeAdv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPriorityAdv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiTextOperator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCorrType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiOrigintype)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiPersonalFolderOperator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAppStatCodeClient)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAppStatDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateStart.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateEnd.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDateOperatorEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiWrenchLovListOperator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDocTypeAdv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView90)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView85)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView82)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView79)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView78)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView77)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView76)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView71)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView70)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView68)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView67)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView58)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView54)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView53)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView39)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView44)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView45)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView46)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView47)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView48)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView49)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView50)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView51)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView52)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView55)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView56)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView57)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView59)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView60)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView61)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView62)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView63)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView64)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView65)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView66)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView69)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView72)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView73)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView74)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView75)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView80)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView81)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView83)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView84)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView86)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView87)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView88)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView89)).BeginInit();
            this.panel6.SuspendLayout();
            ((System.Windows.Forms.Control)this.navBarGroupControlContainer3).SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.Windows.Forms.Control)this.navBarGroupControlContainer6).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdAttachSearchOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAttach)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptAssoType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptDateAttachOn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptDateAttachOn.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptDateLastEditAttach)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptDateLastEditAttach.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptAssoPurpose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptAssoFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptAssoCreatedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rptAssoEditedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiAssoType)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView92)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit4.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit5.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit6.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit7.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit8.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit9.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit10.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit11.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView183)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView184)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView185)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView186)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView187)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView188)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView189)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView190)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView191)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView192)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView193)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView194)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView195)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView196)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView197)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView198)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView199)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView200)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView201)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView202)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView203)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView204)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView205)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView206)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView207)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView208)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView209)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView210)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView211)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView212)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView213)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView214)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView215)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView216)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView217)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView218)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView219)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView220)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView221)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView222)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView223)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView224)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView225)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView226)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView227)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView228)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView229)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView230)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView231)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView232)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView233)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView234)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView235)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView236)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView237)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView238)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView239)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView240)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView241)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView242)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView243)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView244)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView245)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView246)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView247)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView248)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView249)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView250)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView251)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView252)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView253)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView254)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView255)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView256)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView257)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView258)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView259)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView260)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView261)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView262)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView263)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView264)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView265)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView266)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView267)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView268)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView269)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView270)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView271)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView272)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            ((System.Windows.Forms.Control)this.panelMain).Controls.Add((System.Windows.Forms.Control)this.panel1);
            ((System.Windows.Forms.Control)this.panelMain).Controls.Add((System.Windows.Forms.Control)this.nbrDocPreview);
            ((System.Windows.Forms.Control)this.panelMain).Controls.Add((System.Windows.Forms.Control)this.nbrDocumentProperties);
            ((System.Windows.Forms.Control)this.panelMain).Controls.Add((System.Windows.Forms.Control)this.toolStrip1);
            resources.ApplyResources(this.panelMain, "panelMain");
            ((System.Windows.Forms.Control)this.panelMain).Name = "panelMain";
            // 
            // panel1
            // 
            this.panel1.Controls.Add((System.Windows.Forms.Control)this.panel4);
            this.panel1.Controls.Add((System.Windows.Forms.Control)this.panel3);
            this.panel1.Controls.Add((System.Windows.Forms.Control)this.panel2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel4
            // 
            this.panel4.Controls.Add((System.Windows.Forms.Control)this.xTabSearchResults);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // xTabSearchResults
            // 
            resources.ApplyResources(this.xTabSearchResults, "xTabSearchResults");
            ((System.Windows.Forms.Control)this.xTabSearchResults).Name = "xTabSearchResults";
            this.xTabSearchResults.SelectedTabPage = this.xTabDocument;
            this.xTabSearchResults.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xTabDocument,
            this.xTabAttachments});
            this.xTabSearchResults.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xTabSearchResults_SelectedPageChanged);
            // 
            // xTabDocument
            // 
            ((System.Windows.Forms.Control)this.xTabDocument).Controls.Add((System.Windows.Forms.Control)this.panel9);
            ((System.Windows.Forms.Control)this.xTabDocument).Name = "xTabDocument";
            resources.ApplyResources(this.xTabDocument, "xTabDocument");
            // 
            // panel9
            // 
            this.panel9.Controls.Add((System.Windows.Forms.Control)this.panel11);
            this.panel9.Controls.Add((System.Windows.Forms.Control)this.panel10);
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.Name = "panel9";
            // 
            // panel11
            // 
            this.panel11.Controls.Add((System.Windows.Forms.Control)this.pbWorkInProgress);
            this.panel11.Controls.Add((System.Windows.Forms.Control)this.grdSR);
            resources.ApplyResources(this.panel11, "panel11");
            this.panel11.Name = "panel11";
            // 
            // pbWorkInProgress
            // 
            resources.ApplyResources(this.pbWorkInProgress, "pbWorkInProgress");
            this.pbWorkInProgress.Name = "pbWorkInProgress";
            this.pbWorkInProgress.TabStop = false;
            // 
            // grdSR
            // 
            this.grdSR.ContextMenuStrip = this.cmnuSearch;
            resources.ApplyResources(this.grdSR, "grdSR");
            gridLevelNode1.RelationName = "Level1";
            gridLevelNode2.RelationName = "Level2";
            this.grdSR.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1,
            gridLevelNode2});
            this.grdSR.MainView = this.gridViewSR;
            ((System.Windows.Forms.Control)this.grdSR).Name = "grdSR";
            ((DevExpress.XtraEditors.Container.EditorContainer)this.grdSR).RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.reprogressBar,
            this.ricboIcon,
            this.riicAssociation,
            this.repChk,
            this.ricboStatus,
            this.riicFileTypes,
            this.riicAssociationStatus,
            this.rpiDate});
            ((DevExpress.XtraEditors.Container.EditorContainer)this.grdSR).ToolTipController = this.toolTipController;
            this.grdSR.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSR});
            this.grdSR.Click += new System.EventHandler(this.grdSR_Click);
            this.grdSR.DoubleClick += new System.EventHandler(this.grdSR_DoubleClick);
            // 
            // cmnuSearch
            // 
            this.cmnuSearch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmView,
            this.tsmShowDetails,
            this.tsmCheckIn,
            this.tsmCheckOut,
            this.tsmShowWorkflow,
            this.tsmReleaseDocs,
            this.tsmConfigure,
            this.tsmOpenWith,
            this.tsmReplace,
            this.tsmCopy,
            this.tsmSendMail,
            this.tsmRoute,
            this.tsmSendACopy,
            this.tsmAssignWorkflow,
            this.tsmFlushWorkflow,
            this.tsmCorresReplay,
            this.tsmIAttachments,
            this.tsmAddRef,
            this.tsmBulkCopyoutAttach,
            this.tsmViewSpecter,
            this.tsmCreatePDFrequest,
            this.tsmRemove,
            this.tsmSendTo,
            this.tsmUpdateDocProp,
            this.mnuCreateTransmittal,
            this.tsmBulkPrint,
            this.tsmExportToExcel,
            this.tsmPrintRequest,
            this.tsmScanRequest,
            this.tsmReplicationRequest,
            this.mnuSendNotification,
            this.tsmReAssign,
            this.tsmOpenForCommenting,
            this.tsmCreateDocumentLink,
            this.tsmAttachComments,
            this.tsmCopyConsolidatedFile,
            this.tsmBulkAttachCComment,
            this.tsmViewComments,
            this.tsmOpenCheckoutFile,
            this.tsmCancelCommentingReview,
            this.toolStripSeparator1,
            this.tsmViewSeperator,
            this.toolStripSeparator2,
            this.toolStripSeparator3,
            this.toolStripSeparator4,
            this.toolStripSeparator5,
            this.toolStripSeparator7,
            this.toolStripSeparator8});
            this.cmnuSearch.Name = "cmnuSearch";
            resources.ApplyResources(this.cmnuSearch, "cmnuSearch");
            this.cmnuSearch.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuSearch_Opening);
            this.cmnuSearch.Click += new System.EventHandler(this.cmnuSearch_Click);
            // 
            // tsmView
            // 
            resources.ApplyResources(this.tsmView, "tsmView");
            this.tsmView.Name = "tsmView";
            this.tsmView.Click += new System.EventHandler(this.tsmView_Click);
            // 
            // tsmShowDetails
            // 
            resources.ApplyResources(this.tsmShowDetails, "tsmShowDetails");
            this.tsmShowDetails.Name = "tsmShowDetails";
            this.tsmShowDetails.Click += new System.EventHandler(this.tsmShowDetails_Click);
            // 
            // tsmCheckIn
            // 
            resources.ApplyResources(this.tsmCheckIn, "tsmCheckIn");
            this.tsmCheckIn.Name = "tsmCheckIn";
            this.tsmCheckIn.Click += new System.EventHandler(this.tsmCheckIn_Click);
            // 
            // tsmCheckOut
            // 
            resources.ApplyResources(this.tsmCheckOut, "tsmCheckOut");
            this.tsmCheckOut.Name = "tsmCheckOut";
            this.tsmCheckOut.Click += new System.EventHandler(this.tsmCheckOut_Click);
            // 
            // tsmShowWorkflow
            // 
            resources.ApplyResources(this.tsmShowWorkflow, "tsmShowWorkflow");
            this.tsmShowWorkflow.Name = "tsmShowWorkflow";
            this.tsmShowWorkflow.Click += new System.EventHandler(this.tsmShowWorkflow_Click);
            // 
            // tsmReleaseDocs
            // 
            resources.ApplyResources(this.tsmReleaseDocs, "tsmReleaseDocs");
            this.tsmReleaseDocs.Name = "tsmReleaseDocs";
            this.tsmReleaseDocs.Click += new System.EventHandler(this.tsmReleaseDocs_Click);
            // 
            // tsmConfigure
            // 
            this.tsmConfigure.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tsmConfigure, "tsmConfigure");
            this.tsmConfigure.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.tsmConfigure.Name = "tsmConfigure";
            this.tsmConfigure.Click += new System.EventHandler(this.tsmConfigure_Click);
            // 
            // tsmOpenWith
            // 
            resources.ApplyResources(this.tsmOpenWith, "tsmOpenWith");
            this.tsmOpenWith.Name = "tsmOpenWith";
            this.tsmOpenWith.Click += new System.EventHandler(this.tsmOpenWith_Click);
            // 
            // tsmReplace
            // 
            resources.ApplyResources(this.tsmReplace, "tsmReplace");
            this.tsmReplace.Name = "tsmReplace";
            this.tsmReplace.Click += new System.EventHandler(this.tsmReplace_Click);
            // 
            // tsmCopy
            // 
            resources.ApplyResources(this.tsmCopy, "tsmCopy");
            this.tsmCopy.Name = "tsmCopy";
            this.tsmCopy.Click += new System.EventHandler(this.tsmCopy_Click);
            // 
            // tsmSendMail
            // 
            this.tsmSendMail.Image = global::Document.Properties.Resources.Sent_Mail_icon162;
            this.tsmSendMail.Name = "tsmSendMail";
            resources.ApplyResources(this.tsmSendMail, "tsmSendMail");
            this.tsmSendMail.Click += new System.EventHandler(this.tsmSendMail_Click);
            // 
            // tsmRoute
            // 
            resources.ApplyResources(this.tsmRoute, "tsmRoute");
            this.tsmRoute.Name = "tsmRoute";
            this.tsmRoute.Click += new System.EventHandler(this.tsmRoute_Click);
            // 
            // tsmSendACopy
            // 
            resources.ApplyResources(this.tsmSendACopy, "tsmSendACopy");
            this.tsmSendACopy.Name = "tsmSendACopy";
            this.tsmSendACopy.Click += new System.EventHandler(this.tsmSendACopy_Click);
            // 
            // tsmAssignWorkflow
            // 
            resources.ApplyResources(this.tsmAssignWorkflow, "tsmAssignWorkflow");
            this.tsmAssignWorkflow.Name = "tsmAssignWorkflow";
            this.tsmAssignWorkflow.Click += new System.EventHandler(this.tsmAssignWorkflow_Click);
            // 
            // tsmFlushWorkflow
            // 
            resources.ApplyResources(this.tsmFlushWorkflow, "tsmFlushWorkflow");
            this.tsmFlushWorkflow.Name = "tsmFlushWorkflow";
            this.tsmFlushWorkflow.Click += new System.EventHandler(this.tsmFlushWorkflow_Click);
            // 
            // tsmCorresReplay
            // 
            this.tsmCorresReplay.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmNewCorresReplay,
            this.tsmExistingCorresReply});
            this.tsmCorresReplay.Name = "tsmCorresReplay";
            resources.ApplyResources(this.tsmCorresReplay, "tsmCorresReplay");
            this.tsmCorresReplay.Click += new System.EventHandler(this.tsmCorresReplay_Click);
            // 
            // tsmNewCorresReplay
            // 
            this.tsmNewCorresReplay.Name = "tsmNewCorresReplay";
            resources.ApplyResources(this.tsmNewCorresReplay, "tsmNewCorresReplay");
            this.tsmNewCorresReplay.Click += new System.EventHandler(this.tsmNewCorresReplay_Click);
            // 
            // tsmExistingCorresReply
            // 
            this.tsmExistingCorresReply.Name = "tsmExistingCorresReply";
            resources.ApplyResources(this.tsmExistingCorresReply, "tsmExistingCorresReply");
            this.tsmExistingCorresReply.Click += new System.EventHandler(this.tsmExistingCorresReply_Click);
            // 
            // tsmIAttachments
            // 
            this.tsmIAttachments.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmSpectorFile,
            this.tsmIAttachments1,
            this.tsmComments,
            this.tsmMarkups,
            this.tsmsquadCheckComments});
            this.tsmIAttachments.Name = "tsmIAttachments";
            resources.ApplyResources(this.tsmIAttachments, "tsmIAttachments");
            // 
            // tsmSpectorFile
            // 
            resources.ApplyResources(this.tsmSpectorFile, "tsmSpectorFile");
            this.tsmSpectorFile.Name = "tsmSpectorFile";
            this.tsmSpectorFile.Click += new System.EventHandler(this.tsmSpectorFile_Click);
            // 
            // tsmIAttachments1
            // 
            resources.ApplyResources(this.tsmIAttachments1, "tsmIAttachments1");
            this.tsmIAttachments1.Name = "tsmIAttachments1";
            this.tsmIAttachments1.Click += new System.EventHandler(this.tsmIAttachments_Click);
            // 
            // tsmComments
            // 
            resources.ApplyResources(this.tsmComments, "tsmComments");
            this.tsmComments.Name = "tsmComments";
            this.tsmComments.Click += new System.EventHandler(this.tsmComments_Click);
            // 
            // tsmMarkups
            // 
            resources.ApplyResources(this.tsmMarkups, "tsmMarkups");
            this.tsmMarkups.Name = "tsmMarkups";
            this.tsmMarkups.Click += new System.EventHandler(this.tsmMarkups_Click);
            // 
            // tsmsquadCheckComments
            // 
            resources.ApplyResources(this.tsmsquadCheckComments, "tsmsquadCheckComments");
            this.tsmsquadCheckComments.Name = "tsmsquadCheckComments";
            this.tsmsquadCheckComments.Click += new System.EventHandler(this.tsmsquadCheckComments_Click);
            // 
            // tsmAddRef
            // 
            this.tsmAddRef.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNewRef,
            this.tsmiExstngRef});
            this.tsmAddRef.Image = global::Document.Properties.Resources.DISK04;
            this.tsmAddRef.Name = "tsmAddRef";
            resources.ApplyResources(this.tsmAddRef, "tsmAddRef");
            // 
            // tsmiNewRef
            // 
            this.tsmiNewRef.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAddSingleRefDoc,
            this.tsmAddMultipleRefDoc});
            this.tsmiNewRef.Name = "tsmiNewRef";
            resources.ApplyResources(this.tsmiNewRef, "tsmiNewRef");
            // 
            // tsmAddSingleRefDoc
            // 
            this.tsmAddSingleRefDoc.Name = "tsmAddSingleRefDoc";
            resources.ApplyResources(this.tsmAddSingleRefDoc, "tsmAddSingleRefDoc");
            this.tsmAddSingleRefDoc.Click += new System.EventHandler(this.tsmAddSingleRefDoc_Click);
            // 
            // tsmAddMultipleRefDoc
            // 
            this.tsmAddMultipleRefDoc.Name = "tsmAddMultipleRefDoc";
            resources.ApplyResources(this.tsmAddMultipleRefDoc, "tsmAddMultipleRefDoc");
            this.tsmAddMultipleRefDoc.Click += new System.EventHandler(this.tsmAddMultipleRefDoc_Click);
            // 
            // tsmiExstngRef
            // 
            this.tsmiExstngRef.Name = "tsmiExstngRef";
            resources.ApplyResources(this.tsmiExstngRef, "tsmiExstngRef");
            this.tsmiExstngRef.Click += new System.EventHandler(this.tsmiExstngRef_Click);
            // 
            // tsmBulkCopyoutAttach
            // 
            this.tsmBulkCopyoutAttach.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCopyOutSpecters,
            this.tsmiCopyOutRelatedFiles,
            this.tsmiCopyOutComments,
            this.tsmiCopyOutReferenceDocuments,
            this.tsmiCopyOutSquadCheckComments,
            this.tsmiCopyOutClientComments});
            resources.ApplyResources(this.tsmBulkCopyoutAttach, "tsmBulkCopyoutAttach");
            this.tsmBulkCopyoutAttach.Name = "tsmBulkCopyoutAttach";
            // 
            // tsmiCopyOutSpecters
            // 
            this.tsmiCopyOutSpecters.Name = "tsmiCopyOutSpecters";
            resources.ApplyResources(this.tsmiCopyOutSpecters, "tsmiCopyOutSpecters");
            this.tsmiCopyOutSpecters.Click += new System.EventHandler(this.tsmiCopyOutSpecters_Click);
            // 
            // tsmiCopyOutRelatedFiles
            // 
            this.tsmiCopyOutRelatedFiles.Name = "tsmiCopyOutRelatedFiles";
            resources.ApplyResources(this.tsmiCopyOutRelatedFiles, "tsmiCopyOutRelatedFiles");
            this.tsmiCopyOutRelatedFiles.Click += new System.EventHandler(this.tsmiCopyOutRelatedFiles_Click);
            // 
            // tsmiCopyOutComments
            // 
            this.tsmiCopyOutComments.Name = "tsmiCopyOutComments";
            resources.ApplyResources(this.tsmiCopyOutComments, "tsmiCopyOutComments");
            this.tsmiCopyOutComments.Click += new System.EventHandler(this.tsmiCopyOutComments_Click);
            // 
            // tsmiCopyOutReferenceDocuments
            // 
            this.tsmiCopyOutReferenceDocuments.Name = "tsmiCopyOutReferenceDocuments";
            resources.ApplyResources(this.tsmiCopyOutReferenceDocuments, "tsmiCopyOutReferenceDocuments");
            this.tsmiCopyOutReferenceDocuments.Click += new System.EventHandler(this.tsmiCopyOutReferenceDocuments_Click);
            // 
            // tsmiCopyOutSquadCheckComments
            // 
            this.tsmiCopyOutSquadCheckComments.Name = "tsmiCopyOutSquadCheckComments";
            resources.ApplyResources(this.tsmiCopyOutSquadCheckComments, "tsmiCopyOutSquadCheckComments");
            this.tsmiCopyOutSquadCheckComments.Click += new System.EventHandler(this.tsmiCopyOutSquadCheckComments_Click);
            // 
            // tsmiCopyOutClientComments
            // 
            this.tsmiCopyOutClientComments.Name = "tsmiCopyOutClientComments";
            resources.ApplyResources(this.tsmiCopyOutClientComments, "tsmiCopyOutClientComments");
            this.tsmiCopyOutClientComments.Click += new System.EventHandler(this.tsmiCopyOutClientComments_Click);
            // 
            // tsmViewSpecter
            // 
            resources.ApplyResources(this.tsmViewSpecter, "tsmViewSpecter");
            this.tsmViewSpecter.Name = "tsmViewSpecter";
            this.tsmViewSpecter.Click += new System.EventHandler(this.tsmViewSpecter_Click);
            // 
            // tsmCreatePDFrequest
            // 
            this.tsmCreatePDFrequest.Image = global::Document.Properties.Resources.Adobe_PDF_Document_icon16x16;
            this.tsmCreatePDFrequest.Name = "tsmCreatePDFrequest";
            resources.ApplyResources(this.tsmCreatePDFrequest, "tsmCreatePDFrequest");
            this.tsmCreatePDFrequest.Click += new System.EventHandler(this.tsmCreatePDFrequest_Click);
            // 
            // tsmRemove
            // 
            resources.ApplyResources(this.tsmRemove, "tsmRemove");
            this.tsmRemove.Name = "tsmRemove";
            this.tsmRemove.Click += new System.EventHandler(this.tsmRemove_Click);
            // 
            // tsmSendTo
            // 
            this.tsmSendTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.desktopCreateShortcutToolStripMenuItem,
            this.personalFolderToolStripMenuItem});
            this.tsmSendTo.Name = "tsmSendTo";
            resources.ApplyResources(this.tsmSendTo, "tsmSendTo");
            // 
            // desktopCreateShortcutToolStripMenuItem
            // 
            this.desktopCreateShortcutToolStripMenuItem.Name = "desktopCreateShortcutToolStripMenuItem";
            resources.ApplyResources(this.desktopCreateShortcutToolStripMenuItem, "desktopCreateShortcutToolStripMenuItem");
            this.desktopCreateShortcutToolStripMenuItem.Click += new System.EventHandler(this.desktopCreateShortcutToolStripMenuItem_Click);
            // 
            // personalFolderToolStripMenuItem
            // 
            this.personalFolderToolStripMenuItem.Name = "personalFolderToolStripMenuItem";
            resources.ApplyResources(this.personalFolderToolStripMenuItem, "personalFolderToolStripMenuItem");
            this.personalFolderToolStripMenuItem.Click += new System.EventHandler(this.personalFolderToolStripMenuItem_Click);
            // 
            // tsmUpdateDocProp
            // 
            resources.ApplyResources(this.tsmUpdateDocProp, "tsmUpdateDocProp");
            this.tsmUpdateDocProp.Name = "tsmUpdateDocProp";
            this.tsmUpdateDocProp.Click += new System.EventHandler(this.tsmUpdateDocProp_Click);
            // 
            // mnuCreateTransmittal
            // 
            this.mnuCreateTransmittal.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmGeneralTrans,
            this.tsmReleaseTrans,
            this.tsmFinalReleaseTrans});
            this.mnuCreateTransmittal.Image = global::Document.Properties.Resources.General_Transmittal;
            this.mnuCreateTransmittal.Name = "mnuCreateTransmittal";
            resources.ApplyResources(this.mnuCreateTransmittal, "mnuCreateTransmittal");
            this.mnuCreateTransmittal.Click += new System.EventHandler(this.mnuCreateTransmittal_Click);
            // 
            // tsmGeneralTrans
            // 
            this.tsmGeneralTrans.Name = "tsmGeneralTrans";
            resources.ApplyResources(this.tsmGeneralTrans, "tsmGeneralTrans");
            this.tsmGeneralTrans.Click += new System.EventHandler(this.tsmGeneralTrans_Click);
            // 
            // tsmReleaseTrans
            // 
            this.tsmReleaseTrans.Name = "tsmReleaseTrans";
            resources.ApplyResources(this.tsmReleaseTrans, "tsmReleaseTrans");
            this.tsmReleaseTrans.Click += new System.EventHandler(this.tsmReleaseTrans_Click);
            // 
            // tsmFinalReleaseTrans
            // 
            this.tsmFinalReleaseTrans.Name = "tsmFinalReleaseTrans";
            resources.ApplyResources(this.tsmFinalReleaseTrans, "tsmFinalReleaseTrans");
            this.tsmFinalReleaseTrans.Click += new System.EventHandler(this.tsmFinalReleaseTrans_Click);
            // 
            // tsmBulkPrint
            // 
            resources.ApplyResources(this.tsmBulkPrint, "tsmBulkPrint");
            this.tsmBulkPrint.Name = "tsmBulkPrint";
            this.tsmBulkPrint.Click += new System.EventHandler(this.tsmBulkPrint_Click);
            // 
            // tsmExportToExcel
            // 
            resources.ApplyResources(this.tsmExportToExcel, "tsmExportToExcel");
            this.tsmExportToExcel.Name = "tsmExportToExcel";
            this.tsmExportToExcel.Click += new System.EventHandler(this.tsmExportToExcel_Click);
            // 
            // tsmPrintRequest
            // 
            resources.ApplyResources(this.tsmPrintRequest, "tsmPrintRequest");
            this.tsmPrintRequest.Name = "tsmPrintRequest";
            this.tsmPrintRequest.Click += new System.EventHandler(this.tsmPrintRequest_Click);
            // 
            // tsmScanRequest
            // 
            resources.ApplyResources(this.tsmScanRequest, "tsmScanRequest");
            this.tsmScanRequest.Name = "tsmScanRequest";
            this.tsmScanRequest.Click += new System.EventHandler(this.tsmScanRequest_Click);
        }

        #endregion
    }
}
