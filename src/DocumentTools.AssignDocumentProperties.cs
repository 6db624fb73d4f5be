/*
 * Adds a new document record, with its file, from the default property values configured for a
 * document genealogy. The gateway first supplies an empty ADD schema, and
 * ValidateDocumentPropeorties supplies the property defaults, genealogy settings and custom
 * characteristics. AssignDocumentProperties fills the schema's INPUT_MAIN row, an optional
 * correspondence row and the custom property rows. Values from an optional caller dataset override
 * some of them, and a template can generate the number. It then checks the file can be read, calls
 * AddDocument, saves the custom characteristics, passes a file transport row to the download
 * display and may assign a workflow. AdditionalDocInformationSchema builds an empty table with the
 * column names that AssignDocumentProperties reads from that optional caller dataset.
 */
using WMsg;
using System;
using Utilities;
using Shared;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CustomProperties;
using System.IO;
using FileManager;
using Nucleus_GateWay;
using NumberGenerator;
using Workflow; using cWorkFlow = Workflow.cWorkFlow;

namespace Document
{
    /// <summary>
    /// An instance of this class contains the methods to document related operation such as 
    /// add / update .... 
    /// </summary>
    public partial class DocumentTools : IDisposable
    {
        #region "Add document"

        /// <summary>
        /// method to assign new physical file for document
        /// </summary>
        /// <param name="iDocGenoKey">Document genealogy key</param>
        /// <param name="iDocIDGen">Document Id returned</param>
        /// <param name="sDOCNUMBER">Document number</param>
        /// <param name="sFileName">File name</param>
        /// <param name="eFileType">Type of the file</param>
        /// <param name="oDsAddInfo">Optional dataset to pass information to fill additional fields</param>
        /// <param name="rsErr">Error message string will be returned on error</param>
        /// <returns>1 on success, -1 on failure, -2 when the workflow assignment fails</returns>
        public int AssignDocumentProperties(int iDocGenoKey, ref int iDocIDGen, string sDOCNUMBER, string sFileName, Shared.Enumerators.AddFileType eFileType, DataSet oDsAddInfo, ref string rsErr)
        {
            // Every early return before the end hands back -1. The same variable is later reused
            // for the results of GetDate, GetRevisionSeriesForAddDoc, CopyFiletoTemp,
            // SaveCustomChar and the workflow assignment.
            int iRetVal = -1;
            // One-element array passed by ref to oTools.SaveCustomChar when the custom
            // characteristics are saved after the document is added.
            string[] sRetVal = new string[1];
            // Receives the FILE_ID that AddDocument writes back into INPUT_MAIN. That value is
            // then copied into the file transport row.
            int iOut = -1;

            bool bDataAvail = false;
            bool bCopiedToTemp = false;
            string sCopiedPath = string.Empty;
            string sFullInfo = string.Empty;
            string sErrMsg = string.Empty;

            NumberGen oNumGen = null;
            DocumentTools oThisTools = null;
            cWorkFlow oWFManager = null;
            MailTools oMailTools = null;
            Custom oCustom = null;
            
            // Filled by ValidateDocumentPropeorties. Table 0 holds property rows (FIELD_NAME,
            // DEFAULT_VALUE, DEFAULT_VALUE_INTERNAL, IS_CUSTOM and optionally VIEW_ID), table 1
            // holds genealogy settings, and table 2 holds custom characteristic rows.
            DataSet dsFilledValues = new DataSet();
            DataSet dsDocument = new DataSet();

            #region "Initalisation"
            // Value returned at the end. It becomes 1 only when the whole try block runs through;
            // if an exception is thrown it stays -1.
            int iResult = -1;
            int iDocumentID = -1;
            // These four values can only come from the optional oDsAddInfo row. Without that row
            // they keep these defaults, so no imported order, link type or task document is
            // assumed and workflow is not prevented.
            int iTaskId = 0;
            int iLinkType = -1;
            int iIsTaskDocument = 0;
            int iPreventWF = 0;
            string sImportedDocNo = string.Empty;
            string sImportedClientDocNo = string.Empty;
            string sImportedVendorDocNo = string.Empty;
            string sImportedSheetNo = string.Empty;
            sDOCNUMBER = string.Empty;
            string sTitle = string.Empty;
            string sOlrDate = string.Empty;
            string sExternalAgencyTrnNumber = string.Empty;
            string sExternalAgencyTrnDate = string.Empty;
            string sClientDocNo = string.Empty;
            string sVendorDocNo = string.Empty;
            string sRevNo = string.Empty;
            string sRevDetail = string.Empty;
            // "-1" is written to SHEET_NO only when no SHEET_NO property row exists and no sheet
            // number was imported. An existing property row replaces it even when its default is
            // empty.
            string sSheetNo = "-1";
            string sRevSeriesId = string.Empty;
            string sRevNoValue = string.Empty;
            string sUserRevID = string.Empty;
            int iUserRevID = -1;
            // Stays -2 when there is no ORDER_ID property row. It is written to ORDER_ID in
            // INPUT_MAIN for ordinary documents and is also passed to the workflow assignment.
            int iOrdID = -2; // default order number
            // -2 means no order was imported. Only values above 0 are preferred when the revision
            // series is looked up.
            int iImportedOrderId = -2;
            // -1 marks an unknown revision number. The USER_REV_NO_INDEX choice further down tests
            // iUserRevNo against -1.
            int iRevNo = -1;
            int iUserRevNo = -1;
            int iSheetSize = -1;
            int iOriginal = -1;
            int iReleaseStatus = 0;
            int iPercentComplete = 0;
            string sEOL = string.Empty;
            string sLCScode = string.Empty;
            string sLCScodeInt = string.Empty;
            string sPreparedBy = string.Empty;
            int iReleasedByID = -1;
            int iReceivedById = -1;
            int iStartWF = 0;
            int iAddAsReleased = 0;
            int iisCorrespondence = 0;
            int iReceiptDetails = 0;
            int iMailDirection = -1;
            string sCorrespondenceRefNo = string.Empty;
            string sCfType = string.Empty;
            string sCfDescription = string.Empty;
            string sExpReplyRecptDate = string.Empty;
            string sReplyReceivedById = string.Empty;
            string sReplayExpectedById = string.Empty;
            string sLetterDate = string.Empty;
            string sIssueDate = string.Empty;
            int iReplyRequired = -1;
            string sExpReplyDate = string.Empty;
            string sToBeRepliedById = string.Empty;
            string sReceiptDate = string.Empty;
            int iViewId = 0;
            int iWorkFlowTeamId = 0;
            string sNow = string.Empty;
            string sModFileTime = string.Empty;
            string sExt = string.Empty;
            #endregion


            try
            {

                #region "prep datasets"
                // The same gateway object fetches the ADD schema here and, at the end, performs
                // AddDocument on the dataset built from that schema.
                Nucleus_GateWay.cDocument oGate = new Nucleus_GateWay.cDocument(ref oTools);
                // If the schema cannot be fetched, the method returns -1 at once and leaves rsErr
                // unchanged.
                if (oGate.GetSchema_Document(NucleusEnumerators.Document.Operations.ADD, ref dsDocument, ref sErrMsg) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    return iRetVal;
                }

                // get the default custom properties based on view

                if (ValidateDocumentPropeorties(iDocGenoKey, ref dsFilledValues, ref sFullInfo) != 1)
                {
                    return iRetVal;
                }

                // Only the first row of the first table is read, and empty cells keep the
                // defaults. Each column read here must exist, or the indexer throws and the method
                // returns -1. A value that is present but not numeric makes Int32.TryParse yield
                // 0; for example, "x" in ORDER_ID gives 0, not -2.
                if (oDsAddInfo != null && oDsAddInfo.Tables.Count > 0 && oDsAddInfo.Tables[0].Rows.Count > 0)
                {
                    // An imported DOC_NO takes priority over both the property default and
                    // template generation. Storing it in sImportedDocNo is what makes the property
                    // loop skip number generation.
                    if (oDsAddInfo.Tables[0].Rows[0]["DOC_NO"].ToString().Length > 0)
                    {
                        sImportedDocNo = oDsAddInfo.Tables[0].Rows[0]["DOC_NO"].ToString();
                        sDOCNUMBER = oDsAddInfo.Tables[0].Rows[0]["DOC_NO"].ToString();
                    }

                    if (oDsAddInfo.Tables[0].Rows[0]["CLIENT_DOC_NO"].ToString().Length > 0)
                        sImportedClientDocNo = oDsAddInfo.Tables[0].Rows[0]["CLIENT_DOC_NO"].ToString();

                    if (oDsAddInfo.Tables[0].Rows[0]["VENDOR_DOC_NO"].ToString().Length > 0)
                        sImportedVendorDocNo = oDsAddInfo.Tables[0].Rows[0]["VENDOR_DOC_NO"].ToString();

                    if (oDsAddInfo.Tables[0].Rows[0]["SHEET_NO"].ToString().Length > 0)
                        sImportedSheetNo = oDsAddInfo.Tables[0].Rows[0]["SHEET_NO"].ToString();

                    if (oDsAddInfo.Tables[0].Rows[0]["TASK_ID"].ToString().Length > 0)
                        Int32.TryParse(oDsAddInfo.Tables[0].Rows[0]["TASK_ID"].ToString(), out iTaskId);

                    if (oDsAddInfo.Tables[0].Rows[0]["LINK_TYPE"].ToString().Length > 0)
                        Int32.TryParse(oDsAddInfo.Tables[0].Rows[0]["LINK_TYPE"].ToString(), out iLinkType);

                    if (oDsAddInfo.Tables[0].Rows[0]["ORDER_ID"].ToString().Length > 0)
                        Int32.TryParse(oDsAddInfo.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iImportedOrderId);

                    if (oDsAddInfo.Tables[0].Rows[0]["IS_TASKDOCUMENT"].ToString().Length > 0)
                        Int32.TryParse(oDsAddInfo.Tables[0].Rows[0]["IS_TASKDOCUMENT"].ToString(), out iIsTaskDocument);

                    if (oDsAddInfo.Tables[0].Rows[0]["PREVENT_WF"].ToString().Length > 0)
                        Int32.TryParse(oDsAddInfo.Tables[0].Rows[0]["PREVENT_WF"].ToString(), out iPreventWF);
                }
                #endregion

                #region "New document"
                //Add document
                if (dsFilledValues != null && dsFilledValues.Tables.Count > 0 && dsFilledValues.Tables[0].Rows.Count > 0)
                {
                    // VIEW_ID is read from the first property row only. When the column is absent,
                    // iViewId stays 0 and the row filters below do not filter by view.
                    if (dsFilledValues.Tables[0].Columns.Contains("VIEW_ID"))
                    {
                        Int32.TryParse(dsFilledValues.Tables[0].Rows[0]["VIEW_ID"].ToString(), out iViewId);
                    }
                    // The genealogy settings are 1/0 flags and are tested for 1 further down. An
                    // empty settings table leaves correspondence, release on add, workflow start,
                    // team and receipt details at 0.
                    if (dsFilledValues.Tables[1].Rows.Count > 0)
                    {
                        Int32.TryParse(dsFilledValues.Tables[1].Rows[0]["GENO_CORRES"].ToString(), out iisCorrespondence);
                        Int32.TryParse(dsFilledValues.Tables[1].Rows[0]["ADD_AS_RELEASED"].ToString(), out iAddAsReleased);
                        Int32.TryParse(dsFilledValues.Tables[1].Rows[0]["START_WORKFLOW"].ToString(), out iStartWF);
                        Int32.TryParse(dsFilledValues.Tables[1].Rows[0]["WORK_FLOW_TEAM_ID"].ToString(), out iWorkFlowTeamId);
                        Int32.TryParse(dsFilledValues.Tables[1].Rows[0]["RECEIPT_DETAILS"].ToString(), out iReceiptDetails);
                    }
                    DataRow[] rows = null;
                    if (dsFilledValues.Tables[0].Columns.Contains("VIEW_ID"))
                    {
                        // Selects the standard (non-custom) properties of the current view, with
                        // ISNULL treating a missing IS_CUSTOM as 0. For example, iViewId 5 gives
                        // the filter "ISNULL(IS_CUSTOM,0)= 0 AND VIEW_ID=5".
                        rows = dsFilledValues.Tables[0].Select("ISNULL(IS_CUSTOM,0)= 0 AND VIEW_ID=" + iViewId.ToString());
                    }
                    else
                    {
                        rows = dsFilledValues.Tables[0].Select("ISNULL(IS_CUSTOM,0)= 0 ");
                    }
                    // A view without any standard property rows aborts the add with -1.
                    if (rows == null || rows.Length == 0) return -1;

                    // Each row's FIELD_NAME is compared against a fixed set of names, and a row
                    // matching none of them is ignored. If the same field appears in two rows, the
                    // later row's value overwrites the earlier one.
                    foreach (DataRow oProperties in rows)
                    {
                        if (oProperties["FIELD_NAME"].ToString() == "DOC_NO")
                        {
                            // A number is chosen here only when none was imported. A non-blank
                            // DEFAULT_VALUE is used first; only otherwise is the numbering
                            // template tried.
                            if (sImportedDocNo.Length <= 0)
                            {
                                if (oProperties["DEFAULT_VALUE"].ToString().Trim().Length > 0)
                                {
                                    sDOCNUMBER = oProperties["DEFAULT_VALUE"].ToString();
                                }
                                else
                                {
                                    #region ' Generate Number '                              
                                    oNumGen = new NumberGen(ref oTools);
                                    int iTemplateID = 0;
                                    int iCanChangeNumberLogic = 0;
                                    // The template id and the CAN_CHANGE_NUM_LOGIC flag come from
                                    // the first genealogy settings row. A missing or non-numeric
                                    // value gives 0, which counts as no template.
                                    Int32.TryParse(dsFilledValues.Tables[1].Rows[0]["DOC_NUM_TMPL_ID"].ToString(), out iTemplateID);
                                    Int32.TryParse(dsFilledValues.Tables[1].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out iCanChangeNumberLogic);
                                    // Generation runs only when a template is configured and
                                    // either the number logic cannot be changed or
                                    // bCalledFromOutlookPlugin is set. For example, template 7
                                    // with CAN_CHANGE_NUM_LOGIC 1 and the flag unset skips
                                    // generation, so the number stays empty.
                                    if (iTemplateID > 0 && (iCanChangeNumberLogic == 0 || bCalledFromOutlookPlugin))
                                    {
                                        string iNumber = string.Empty;
                                        DataSet dsIfBlocks = new DataSet();
                                        // dsIfBlocks is built from the filled values, view,
                                        // genealogy and correspondence flag, and is passed to
                                        // Generate.
                                        MapValuesinManualBlocks(dsFilledValues, iViewId, iDocGenoKey, iisCorrespondence, ref dsIfBlocks);

                                        DataSet dsValues = new DataSet();
                                        int iTableNo = 0;
                                        if (bCalledFromOutlookPlugin)
                                        {
                                            oNumGen.bFromOutlookPlugin = true;
                                        }
                                        // Only a result of 1 replaces the number with the
                                        // generated value in iNumber. Any other result leaves
                                        // sDOCNUMBER as it was, usually empty.
                                        if (oNumGen.Generate(iTemplateID, "TEMPLATE", Type.Missing, ref iNumber, ref sFullInfo, dsIfBlocks, ref dsValues, ref iTableNo, false) == 1)
                                        {
                                            // assign the new number to document number column
                                            sDOCNUMBER = iNumber;
                                        }
                                    }
                                    // When bCalledFromOutlookPlugin is set, a missing template or
                                    // an empty number stops the add with a message in rsErr. Other
                                    // callers carry on and leave the empty number for the gateway
                                    // to handle.
                                    if (bCalledFromOutlookPlugin)
                                    {
                                        if (iTemplateID < 1)
                                        {
                                            rsErr = "Default numbering template is not configured for this genealogy.";
                                            return -1;
                                        }
                                        if (sDOCNUMBER.Length < 1)
                                        {
                                            rsErr = "Document number is mandatory for adding a correspondence.";
                                            return -1;
                                        }
                                    }
                                    #endregion
                                }
                            }
                        }
                        // NO_OF_SHEETS is parsed into iOriginal and written to NO_OF_SHEETS in
                        // INPUT_MAIN. A non-numeric default gives 0.
                        if (oProperties["FIELD_NAME"].ToString() == "DOC_DESCRIPTION") sTitle = oProperties["DEFAULT_VALUE"].ToString();
                        if (oProperties["FIELD_NAME"].ToString() == "NO_OF_SHEETS") Int32.TryParse(oProperties["DEFAULT_VALUE"].ToString(), out iOriginal);
                        // For ORDER_ID only the internal value becomes the order id used in
                        // INPUT_MAIN and in the workflow assignment. The display text goes into
                        // sOlrDate.
                        if (oProperties["FIELD_NAME"].ToString() == "ORDER_ID")
                        {
                            sOlrDate = oProperties["DEFAULT_VALUE"].ToString();
                            Int32.TryParse(oProperties["DEFAULT_VALUE_INTERNAL"].ToString(), out iOrdID);
                        }
                        // INT_REV_NO supplies the revision text, the internal revision number and
                        // its series id. Empty internal values keep the -1 defaults.
                        if (oProperties["FIELD_NAME"].ToString() == "INT_REV_NO")
                        {
                            sRevDetail = oProperties["DEFAULT_VALUE"].ToString();
                            if (oProperties["DEFAULT_VALUE_INTERNAL"].ToString().Length > 0) Int32.TryParse(oProperties["DEFAULT_VALUE_INTERNAL"].ToString(), out iRevNo);
                            if (oProperties["DEFAULT_VALUE_INTERNAL_ID"].ToString().Length > 0) Int32.TryParse(oProperties["DEFAULT_VALUE_INTERNAL_ID"].ToString(), out iUserRevID);
                        }
                        // REV_NO_VALUE supplies the user revision text, the user revision number
                        // and the id stored in iReleasedByID. All three may be replaced by the
                        // reconciliation after the loop.
                        if (oProperties["FIELD_NAME"].ToString() == "REV_NO_VALUE")
                        {
                            sUserRevID = oProperties["DEFAULT_VALUE"].ToString();
                            Int32.TryParse(oProperties["DEFAULT_VALUE_INTERNAL"].ToString(), out iUserRevNo);
                            Int32.TryParse(oProperties["DEFAULT_VALUE_INTERNAL_ID"].ToString(), out iReleasedByID);
                        }
                        if (oProperties["FIELD_NAME"].ToString() == "SHEET_NO") sSheetNo = oProperties["DEFAULT_VALUE"].ToString();
                        if (oProperties["FIELD_NAME"].ToString() == "SHEET_SIZE") Int32.TryParse(oProperties["DEFAULT_VALUE_INTERNAL"].ToString(), out iSheetSize);
                        if (oProperties["FIELD_NAME"].ToString() == "END_OF_LIFE")
                        {
                            // The end-of-life default is parsed with the current culture and
                            // rewritten as "dd/MMM/yyyy hh:mm tt" in en-US. A value that cannot be
                            // parsed throws, and the method then returns -1.
                            if (oProperties["DEFAULT_VALUE"].ToString().Length > 0) sEOL = Convert.ToDateTime(oProperties["DEFAULT_VALUE"].ToString()).ToString("dd/MMM/yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                        }
                        if (oProperties["FIELD_NAME"].ToString() == "CLIENT_DOC_NO") sClientDocNo = oProperties["DEFAULT_VALUE"].ToString();
                        if (oProperties["FIELD_NAME"].ToString() == "VENDOR_DOC_NO") sVendorDocNo = oProperties["DEFAULT_VALUE"].ToString();
                        if (oProperties["FIELD_NAME"].ToString() == "EXT_AGENCY_TRN_RCPT_DATE" && oProperties["DEFAULT_VALUE"].ToString().Length > 0) sExternalAgencyTrnDate = Convert.ToDateTime(oProperties["DEFAULT_VALUE"].ToString()).ToString("dd/MMM/yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                        if (oProperties["FIELD_NAME"].ToString() == "EXT_AGENCY_TRN_NO") sExternalAgencyTrnNumber = oProperties["DEFAULT_VALUE"].ToString();
                        if (oProperties["FIELD_NAME"].ToString() == "CORRESPONDENCE_REF_NO") sCorrespondenceRefNo = oProperties["DEFAULT_VALUE"].ToString();
                        if (oProperties["FIELD_NAME"].ToString() == "LCS_STATUS_CODE")
                        {
                            sLCScodeInt = oProperties["DEFAULT_VALUE_INTERNAL"].ToString();
                            sLCScode = oProperties["DEFAULT_VALUE"].ToString();
                        }
                        // The correspondence fields are captured here whatever the genealogy type,
                        // but they are only used when a correspondence row is built. Person fields
                        // keep the internal id, and dates keep the display text for re-parsing
                        // later.
                        if (oProperties["FIELD_NAME"].ToString() == "MAIL_DIRECTION") Int32.TryParse(oProperties["DEFAULT_VALUE_INTERNAL"].ToString(), out iMailDirection);
                        if (oProperties["FIELD_NAME"].ToString() == "EXPECTED_REPLY_RECEIPT_DATE") sExpReplyRecptDate = oProperties["DEFAULT_VALUE"].ToString();
                        if (oProperties["FIELD_NAME"].ToString() == "REPLY_RECEIVED_BY") sReplyReceivedById = oProperties["DEFAULT_VALUE_INTERNAL"].ToString();
                        if (oProperties["FIELD_NAME"].ToString() == "REPLAY_EXPECTED_FROM") sReplayExpectedById = oProperties["DEFAULT_VALUE_INTERNAL"].ToString();
                        if (oProperties["FIELD_NAME"].ToString() == "LETTER_DATE") sLetterDate = oProperties["DEFAULT_VALUE"].ToString();
                        if (oProperties["FIELD_NAME"].ToString() == "CORR_ISSUE_DATE") sIssueDate = oProperties["DEFAULT_VALUE"].ToString();
                        if (oProperties["FIELD_NAME"].ToString() == "REPLY_REQUIRED") Int32.TryParse(oProperties["DEFAULT_VALUE_INTERNAL"].ToString(), out iReplyRequired);
                        if (oProperties["FIELD_NAME"].ToString() == "EXPECTED_REPLY_DATE") sExpReplyDate = oProperties["DEFAULT_VALUE"].ToString();
                        if (oProperties["FIELD_NAME"].ToString() == "TO_BE_REPLIED_BY") sToBeRepliedById = oProperties["DEFAULT_VALUE_INTERNAL"].ToString();
                        if (oProperties["FIELD_NAME"].ToString() == "CORR_RECEIPT_DATE") sReceiptDate = oProperties["DEFAULT_VALUE"].ToString();
                    }
                    // After the loop, INT_REV_NO values take priority. A user revision text of "0"
                    // takes the revision detail, the user revision number becomes iRevNo, and
                    // iReleasedByID becomes iUserRevID. For example, iRevNo 2 with iUserRevNo 1
                    // gives iUserRevNo 2.
                    if (sUserRevID == "0" && sRevDetail != sUserRevID)
                    {
                        sUserRevID = sRevDetail;
                    }
                    if (iUserRevNo != iRevNo)
                    {
                        iUserRevNo = iRevNo;
                    }
                    if (iUserRevID != iReleasedByID)
                    {
                        iReleasedByID = iUserRevID;
                    }
                    // Without an INPUT_MAIN table in the schema the method returns -1.
                    if (dsDocument != null && dsDocument.Tables.Contains("INPUT_MAIN"))
                    {

                        // The current date comes from oTools.GetDate, and a failure aborts with
                        // -1. It is then normalised to the 24-hour "yyyy/MM/dd HH:mm" form that is
                        // also used for the correspondence dates.
                        iRetVal = oTools.GetDate(ref sNow, ref sFullInfo);
                        if (iRetVal != 1)
                        {
                            return -1;
                        }

                        sNow = Convert.ToDateTime(sNow).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));

                        #region "release date"
                        if (iAddAsReleased == 1)
                        {
                            sPreparedBy = oTools.LoginName;
                            sOlrDate = sNow;
                            iPercentComplete = 100;
                            if (bDataAvail)
                                iReleaseStatus = 0;
                            else
                                iReleaseStatus = 3;
                        }
                        else
                        {
                            iReleaseStatus = 0;
                            iPercentComplete = 0;
                        }
                        #endregion

                        if (sEOL.Length > 0)
                            iReleaseStatus = 3;
                        // GENO_CORRES = 1 marks the document as correspondence. The chosen type is
                        // written to DOC_TYPE as an int and also decides whether a correspondence
                        // row is built.
                        Shared.NucleusEnumerators.Document.DocumentType iDocType = Shared.NucleusEnumerators.Document.DocumentType.DOCUMENT;
                        if (iisCorrespondence == 1)
                        {
                            iDocType = Shared.NucleusEnumerators.Document.DocumentType.CORRESPONDENCE;
                        }

                        // get the modified date stamp of the file - physical file iS_PHYSICAL_FILE
                        string sFLastWrtTime = string.Empty;
                        if (sModFileTime.Length > 0)
                        {
                            sFLastWrtTime = System.IO.File.GetLastWriteTime(sFileName).ToString();
                            if (sFLastWrtTime.Length > 0)
                            {
                                sFLastWrtTime = Convert.ToDateTime(sFLastWrtTime).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                            }
                        }

                        sExt = System.IO.Path.GetExtension(sFileName);
                        DataRow[] arr = null;
                        // Revision series lookup key: an imported order id above 0 first, else a
                        // property order id above 0, else -2. For example, imported 0 and property
                        // 12 give 12.
                        int iRevisionId = -2;
                        DataSet oDsRev = new DataSet();
                        if (iImportedOrderId > 0)
                            iRevisionId = iImportedOrderId;
                        else if (iOrdID > 0)
                            iRevisionId = iOrdID;
                        // The lookup's return code is not tested; only returned rows matter. When
                        // rows exist, they override the series id and revision number taken from
                        // the properties. iReleasedByID, already copied from the earlier series
                        // id, is not changed.
                        iRetVal = GetRevisionSeriesForAddDoc(iDocGenoKey, iRevisionId, ref oDsRev, ref sFullInfo);
                        if (oDsRev != null && oDsRev.Tables.Count > 0 && oDsRev.Tables[0].Rows.Count > 0)
                        {
                            // If both series columns are present, REV_SERIES_ID is read last and
                            // wins. INTERNAL_REV_NO must exist as a column, or the indexer throws
                            // and the method returns -1.
                            if (oDsRev.Tables[0].Columns.Contains("REVISION_SERIES_ID"))
                                Int32.TryParse(oDsRev.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString(), out iUserRevID);
                            if (oDsRev.Tables[0].Columns.Contains("REV_SERIES_ID"))
                                Int32.TryParse(oDsRev.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iUserRevID);
                            Int32.TryParse(oDsRev.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString(), out iRevNo);
                        }
                        #region " Input_Main "
                        // A single INPUT_MAIN row is built with PROCESS_ID 1. Every column named
                        // in these assignments must exist in the gateway schema.
                        DataRow oNewDocInfo = dsDocument.Tables["INPUT_MAIN"].NewRow();
                        oNewDocInfo["PROCESS_ID"] = 1;
                        // An imported number wins. After the next check, sImportedDocNo holds the
                        // final trimmed number in both cases.
                        if (sImportedDocNo.Length > 0)
                        {
                            oNewDocInfo["DOC_NO"] = sImportedDocNo;
                            sDOCNUMBER = sImportedDocNo;
                        }
                        else
                            oNewDocInfo["DOC_NO"] = sDOCNUMBER.Trim();
                        if (sImportedDocNo.Length == 0)
                        {
                            sImportedDocNo = sDOCNUMBER.Trim();
                        }
                        oNewDocInfo["DOC_DESCRIPTION"] = sTitle.Trim();
                        oNewDocInfo["NO_OF_SHEETS"] = iOriginal;
                        if (sImportedSheetNo.Length > 0)
                            oNewDocInfo["SHEET_NO"] = sImportedSheetNo;
                        else
                            oNewDocInfo["SHEET_NO"] = sSheetNo;

                        // A task document linked with link type 0 is stored under the imported
                        // order id; every other document uses the order id from the properties.
                        if (iIsTaskDocument == 1 && iLinkType == 0)
                            oNewDocInfo["ORDER_ID"] = iImportedOrderId;
                        else
                            oNewDocInfo["ORDER_ID"] = iOrdID;
                        // Sheet size and end of life are written only when set, so the schema's
                        // own column defaults apply otherwise.
                        if (iSheetSize > 0)
                            oNewDocInfo["SHEET_SIZE"] = iSheetSize;
                        if (sEOL.Length > 0)
                            oNewDocInfo["END_OF_LIFE"] = sEOL;

                        // REV_SERIES_ID receives the possibly overridden series id from the
                        // revision lookup. USER_REV_SERIES_ID, set further down, can carry the id
                        // from the properties instead.
                        oNewDocInfo["REV_SERIES_ID"] = iUserRevID;
                        oNewDocInfo["USER_REV_NO_VALUE"] = sUserRevID.Trim();
                        if (sImportedClientDocNo.Length > 0)
                            oNewDocInfo["CLIENT_DOC_NO"] = sImportedClientDocNo;
                        else
                            oNewDocInfo["CLIENT_DOC_NO"] = sClientDocNo.Trim();
                        if (sImportedVendorDocNo.Length > 0)
                            oNewDocInfo["VENDOR_DOC_NO"] = sImportedVendorDocNo;
                        else
                            oNewDocInfo["VENDOR_DOC_NO"] = sVendorDocNo.Trim();
                        // The physical-file flag is set to 1 whether or not a file name was
                        // passed.
                        oNewDocInfo["IS_PHYSICAL_FILE_AVAILABLE"] = 1;

                        oNewDocInfo["DOC_TYPE"] = (int)iDocType;
                        // UPDATE_EXISTING maps to 1 and every other file type to 0. The same
                        // mapping is repeated in the file transport row.
                        if (eFileType == Enumerators.AddFileType.UPDATE_EXISTING)
                            oNewDocInfo["FILE_COMPOSITION"] = 1;
                        else
                            oNewDocInfo["FILE_COMPOSITION"] = 0;

                        oNewDocInfo["REV_NO_INDEX"] = iRevNo;
                        oNewDocInfo["GENO_KEY"] = iDocGenoKey;
                        oNewDocInfo["EXT_AGENCY_TRN_NO"] = sExternalAgencyTrnNumber;
                        if (sExternalAgencyTrnDate.Length > 0)
                            oNewDocInfo["EXT_AGENCY_TRN_RCPT_DATE"] = sExternalAgencyTrnDate;
                        if (sLCScodeInt.Length > 0)
                            oNewDocInfo["LCS_CODE"] = sLCScodeInt.ToString();
                        // The row is added and accepted at once. The later writes through Rows[0]
                        // reach this row only because the schema's INPUT_MAIN table is expected to
                        // start empty.
                        dsDocument.Tables["INPUT_MAIN"].Rows.Add(oNewDocInfo);
                        dsDocument.Tables["INPUT_MAIN"].AcceptChanges();

                        // A correspondence row is built only for correspondence genealogies, and
                        // only when the schema contains INPUT_DOC_CORRESPONDENCE.
                        if (iisCorrespondence == 1)
                        {
                            // When bCalledFromOutlookPlugin is set, all four correspondence dates
                            // are replaced by the current date, overriding any property defaults.
                            if (bCalledFromOutlookPlugin)
                            {
                                if (sNow.Length > 0)
                                {
                                    sExpReplyRecptDate = sNow;
                                    sLetterDate = sNow;
                                    sIssueDate = sNow;
                                    sReceiptDate = sNow;
                                }

                            }
                            if (dsDocument != null && dsDocument.Tables.Contains("INPUT_DOC_CORRESPONDENCE"))
                            {
                                // The oNewDocInfo variable is reused for the correspondence row;
                                // the INPUT_MAIN row stays reachable through its table.
                                oNewDocInfo = dsDocument.Tables["INPUT_DOC_CORRESPONDENCE"].NewRow();
                                oNewDocInfo["PROCESS_ID"] = 1;
                                oNewDocInfo["MAIL_DIRECTION"] = iMailDirection;
                                // Each date is re-parsed and written as "yyyy/MM/dd HH:mm", and
                                // empty dates leave the column unset. A value that cannot be
                                // parsed throws, and the method returns -1.
                                if (sExpReplyRecptDate.Length > 0)
                                    oNewDocInfo["EXPECTED_REPLY_RECEIPT_DATE"] = Convert.ToDateTime(sExpReplyRecptDate).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                oNewDocInfo["REPLY_RECEIVED_BY"] = sReplyReceivedById;
                                oNewDocInfo["REPLAY_EXPECTED_FROM"] = sReplayExpectedById;
                                if (sLetterDate.Length > 0)
                                    oNewDocInfo["LETTER_DATE"] = Convert.ToDateTime(sLetterDate).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                if (sIssueDate.Length > 0)
                                    oNewDocInfo["CORR_ISSUE_DATE"] = Convert.ToDateTime(sIssueDate).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                oNewDocInfo["REPLY_REQUIRED"] = iReplyRequired;
                                if (sReceiptDate.Length > 0)
                                    oNewDocInfo["CORR_RECEIPT_DATE"] = Convert.ToDateTime(sReceiptDate).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                                if (sToBeRepliedById.Length > 0)
                                    oNewDocInfo["TO_BE_REPLIED_BY"] = sToBeRepliedById;
                                if (sExpReplyDate.Length > 0)
                                    oNewDocInfo["EXPECTED_REPLY_DATE"] = Convert.ToDateTime(sExpReplyDate).ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));

                                // FETCH_MODE is written only when the schema has that column.
                                if (dsDocument.Tables["INPUT_DOC_CORRESPONDENCE"].Columns.Contains("FETCH_MODE"))
                                    oNewDocInfo["FETCH_MODE"] = 1;
                                dsDocument.Tables["INPUT_DOC_CORRESPONDENCE"].Rows.Add(oNewDocInfo);
                                dsDocument.Tables["INPUT_DOC_CORRESPONDENCE"].AcceptChanges();
                            }
                        }
                        #endregion             

                        #region "custom entries"
                        DataRow[] oCustomRows = null;

                        // ods is a separate dataset built by merging the custom characteristic
                        // table, so changes to it do not touch dsFilledValues. It feeds both the
                        // DOCUMENT_CUSTOM_PROPERTY rows and SaveCustomChar.
                        DataSet ods = new DataSet();
                        ods.Merge(dsFilledValues.Tables[2]);
                        // Custom property defaults (IS_CUSTOM = 1, same view rule as the standard
                        // properties) overwrite CHAR_VALUE of the characteristic with the same
                        // FIELD_NAME.
                        if (dsFilledValues.Tables[0].Columns.Contains("VIEW_ID"))
                        {
                            oCustomRows = dsFilledValues.Tables[0].Select("IS_CUSTOM=1 AND VIEW_ID=" + iViewId.ToString());
                        }
                        else
                        {
                            oCustomRows = dsFilledValues.Tables[0].Select("IS_CUSTOM=1 ");
                        }
                        if (oCustomRows != null && oCustomRows.Length != 0)
                        {
                            foreach (DataRow r in oCustomRows)
                            {
                                // The field name goes through oTools.CompileSQL before being
                                // quoted into the filter. Only the first matching row is updated;
                                // a name with no match is ignored.
                                arr = ods.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(r["FIELD_NAME"].ToString()) + "'");
                                if (arr != null && arr.Length != 0)
                                {
                                    arr[0]["CHAR_VALUE"] = r["DEFAULT_VALUE"].ToString();
                                }
                            }
                            ods.AcceptChanges();
                        }
                        #endregion

                        #region "doc properties"
                        // IS_RELEASED is set only when the genealogy adds documents as released;
                        // otherwise the schema default stays.
                        if (iAddAsReleased == 1)
                        {
                            dsDocument.Tables["INPUT_MAIN"].Rows[0]["IS_RELEASED"] = 1;
                        }

                        // Unless PREVENT_WF is 1, any team id of 1 or more is written as
                        // DOC_WF_TEAM_ID (both branches store the id itself). A team id of 0 or
                        // less leaves the column unset.
                        if (iWorkFlowTeamId > 1 && iPreventWF != 1)
                        {
                            dsDocument.Tables["INPUT_MAIN"].Rows[0]["DOC_WF_TEAM_ID"] = iWorkFlowTeamId;
                        }
                        else if (iWorkFlowTeamId == 1 && iPreventWF != 1)
                        {
                            dsDocument.Tables["INPUT_MAIN"].Rows[0]["DOC_WF_TEAM_ID"] = 1;
                        }

                        // The user revision columns are written only when the LCS status code has
                        // an internal value.
                        if (dsDocument != null && dsDocument.Tables.Contains("INPUT_MAIN"))
                        {
                            if (sLCScodeInt.Length > 0)
                            {
                                // A positive iReleasedByID is preferred over iUserRevID. After the
                                // reconciliation above, they can still differ if the revision
                                // lookup changed iUserRevID.
                                if (iReleasedByID > 0)
                                    dsDocument.Tables["INPUT_MAIN"].Rows[0]["USER_REV_SERIES_ID"] = iReleasedByID;
                                else
                                    dsDocument.Tables["INPUT_MAIN"].Rows[0]["USER_REV_SERIES_ID"] = iUserRevID;

                                // Because iUserRevNo was set to iRevNo before the revision lookup,
                                // this normally stores the property revision number. REV_NO_INDEX,
                                // by contrast, holds the number returned by the lookup.
                                if (iUserRevNo != -1)
                                    dsDocument.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_INDEX"] = iUserRevNo;
                                else
                                    dsDocument.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_INDEX"] = iRevNo;

                                if (sUserRevID.Length > 0)
                                    dsDocument.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_VALUE"] = sUserRevID.Trim();
                                else
                                    dsDocument.Tables["INPUT_MAIN"].Rows[0]["USER_REV_NO_VALUE"] = sRevDetail.Trim();

                                dsDocument.Tables["INPUT_MAIN"].AcceptChanges();
                            }
                        }
                        #endregion




                        // Checks that the file can be read and is not empty, copying it to the
                        // system temp folder first if it cannot be written. An empty file name
                        // passes; a failure returns -1 with the reason in sFullInfo, not rsErr.
                        iRetVal = CopyFiletoTemp(sFileName, ref bCopiedToTemp, ref sCopiedPath, ref sFullInfo);

                        if (iRetVal != 1)
                        {
                            return -1;
                        }


                        if (dsDocument != null && dsDocument.Tables.Count > 0 && dsDocument.Tables["INPUT_MAIN"].Rows.Count > 0)
                        {
                            // With no file name, a positive incoming iDocIDGen is written to
                            // WRENCH_DOC_ID.
                            if (sFileName.Length == 0)
                            {
                                if (iDocIDGen > 0)
                                    dsDocument.Tables["INPUT_MAIN"].Rows[0]["WRENCH_DOC_ID"] = iDocIDGen;
                            }

                            #region "custom properties"
                            // Each characteristic row with IS_OBSOLETE = 0 becomes one
                            // DOCUMENT_CUSTOM_PROPERTY row with OBJECT_TYPE 10. Exceptions in this
                            // block are ignored, so the add goes ahead without those rows.
                            try
                            {
                                DataRow[] oActiveChars = null;
                                DataRow oCharRow = null;
                                if (dsDocument.Tables.Contains("DOCUMENT_CUSTOM_PROPERTY"))
                                {
                                    if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                                    {
                                        oActiveChars = ods.Tables[0].Select("IS_OBSOLETE = 0");
                                        if (oActiveChars.Length != 0)
                                        {
                                            for (int iChar = 0; iChar < oActiveChars.Length; iChar++)
                                            {
                                                oCharRow = null;
                                                oCharRow = dsDocument.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
                                                oCharRow["PROCESS_ID"] = 1;
                                                oCharRow["OBJECT_ID"] = oActiveChars[iChar]["OBJ_TYPE_ID"];
                                                oCharRow["OBJECT_TYPE"] = 10;
                                                oCharRow["CHAR_FIELD"] = oActiveChars[iChar]["FIELD_NAME"];
                                                oCharRow["CHAR_VALUE"] = oActiveChars[iChar]["CHAR_VALUE"];
                                                dsDocument.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(oCharRow);
                                            }
                                        }
                                    }
                                }
                            }
                            catch { }
                            #endregion

                            // All schema tables are accepted together just before they are handed
                            // to the gateway.
                            dsDocument.AcceptChanges();
                            // A gateway result of -1 aborts the add. The gateway's message is
                            // copied into rsErr only when bCalledFromOutlookPlugin is set.
                            if ((int)oGate.AddDocument(ref dsDocument, ref sErrMsg, false, true) == -1)
                            {
                                if (bCalledFromOutlookPlugin)
                                {
                                    rsErr = sErrMsg;
                                }
                                return -1;
                            }
                            // On success rsErr is cleared, and the new document id and file id are
                            // read back from the INPUT_MAIN row the gateway filled. A value that
                            // cannot be parsed leaves 0 in iDocumentID and -1 in iOut.
                            rsErr = "";
                            Int32.TryParse(dsDocument.Tables["INPUT_MAIN"].Rows[0]["IDOC_ID"].ToString(), out iDocumentID);
                            Int32.TryParse(dsDocument.Tables["INPUT_MAIN"].Rows[0]["FILE_ID"].ToString(), out iOut);

                            FileManager.FileManager oFileMgr = new FileManager.FileManager(ref oTools); ;
                            string sBatchID = string.Empty;
                            DataSet ds = new DataSet();
                            DataRow drRow = null;
                            oTools.NoNeedToShowProgress = true;
                            // Builds the empty file transport dataset. A row for the file is added
                            // only when a file name was given, with operation type 0 and the
                            // original name and client path.
                            oTools.CreateDSFileTransport(ref ds, false);
                            if (sFileName.Length > 0)
                            {
                                drRow = ds.Tables[0].NewRow();
                                drRow["IDOC_ID"] = iDocumentID;
                                drRow["FILE_ID"] = iOut;
                                drRow["GENO_KEY"] = iDocGenoKey;
                                drRow["FILE_OPERATION_TYPE"] = 0;
                                if (eFileType == Enumerators.AddFileType.UPDATE_EXISTING)
                                    drRow["FILE_COMPOSITION"] = 1;
                                else
                                    drRow["FILE_COMPOSITION"] = 0;
                                drRow["ORIGINAL_F_NAME"] = Path.GetFileName(sFileName);
                                drRow["CLIENT_FILE_PATH"] = sFileName;
                                drRow["ASSOCIATED_DOC"] = 0;
                                ds.Tables[0].Rows.Add(drRow);
                            }
                            // The caller receives the new document id through the ref parameter
                            // even if later steps fail.
                            iDocIDGen = iDocumentID;

                            Utilities.DocumentTools oDTools = new Utilities.DocumentTools(ref oTools);


                            #region "custom char for doc"
                            // Custom characteristics are saved against the new document, at
                            // revision iRevNo, only when the id is positive and rows exist. A
                            // failure returns -1 even though the document has already been added.
                            if (iDocumentID > 0)
                            {
                                if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                                {
                                    iRetVal = oTools.SaveCustomChar(iDocumentID, 0, iRevNo, ref ods, ref sRetVal);
                                    if (iRetVal != 1)
                                    {
                                        return -1;
                                    }
                                }
                            }
                            #endregion

                            // all the file information and type are passed here
                            oDsFileCopy = ds;
                            // The transport dataset is stored in oDsFileCopy and, when it has a
                            // row, passed to ShowDownload. Exceptions from that display call are
                            // ignored.
                            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                            {
                                try
                                {
                                    oTools.oIShowObj.ShowDownload(ref oTools, ds);
                                }
                                catch { }
                            }
                            else
                            {

                            }

                            #region" assign workflow"
                            // A workflow is assigned only when the document was not added as
                            // released, START_WORKFLOW is 1, a team id above 0 is configured and
                            // PREVENT_WF is not 1.
                            if (iAddAsReleased == 0 && iStartWF == 1 && iWorkFlowTeamId > 0 && iPreventWF != 1)
                            {
                                DataSet dsAssign = new DataSet();
                                oWFManager = new cWorkFlow(ref oTools);
                                // A result of -1 makes the method return -2, which separates a
                                // workflow failure from a failed add; the document and its id
                                // already exist by then.
                                iRetVal = oWFManager.Assign(iDocumentID, "DOC", iWorkFlowTeamId, iOrdID, 0, 0, iDocGenoKey, 1, 0, dsAssign, string.Empty, 0, ref sFullInfo, false);
                                if (iRetVal == -1)
                                {
                                    return -2;
                                }
                            }

                            #endregion

                        }
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }
                #endregion
                // Reached only after every step above has completed without an early return.
                iResult = 1;
            }
            catch (Exception)
            {

            }
            // Returns 1 when everything completed, or -1 when an exception was thrown along the
            // way.
            return iResult;
        }


        /// <summary>
        /// To Copy Selected File To Temp
        /// </summary>
        private int CopyFiletoTemp(string sFileName, ref bool bCopiedToTemp, ref string sCopiedOutPath, ref string rsErr)
        {
            // Returns 1 when the file name is empty or the file opens with a non-zero length.
            // Otherwise it logs the exception, puts the message into rsErr and returns -1.
            string sFileDest = string.Empty;
            string sErr = string.Empty;
            FileStream fs = null;

            try
            {
                // sCopiedOutPath takes the trimmed path, and sFileDest keeps only the file name
                // for a possible temp copy. With an empty name the caller's value stays, and the
                // caller passes an empty string.
                if (sFileName.Length > 0)
                {
                    sCopiedOutPath = sFileName.Trim();
                    sFileDest = Path.GetFileName(sFileName.ToString());
                }

                if (sCopiedOutPath.Length > 0)
                {
                    // When CanWrite fails, the file is copied to the system temp folder. The path
                    // is passed by ref, so the open that follows reads whatever path the copy
                    // leaves in sCopiedOutPath, and bCopiedToTemp is set.
                    if (!oTools.CanWrite(sCopiedOutPath, ref sErr))
                    {
                        if (oTools.CopyFileToSystemTempFolder(ref sCopiedOutPath, sFileDest, ref sErr) == -1)
                            throw (new Exception(sErr));

                        fs = File.OpenRead(sCopiedOutPath);
                        bCopiedToTemp = true;
                    }
                    else
                        fs = File.OpenRead(sFileName);

                    // A zero-length file throws the message text for M_4562; it is caught below,
                    // logged, and turned into -1.
                    if (fs.Length == 0)
                        throw (new Exception(MsgManager.GetMessage("M_4562")));

                    if (fs != null) fs.Close();
                }

                return 1; //SUCCESS

            }
            catch (Exception exc)
            {
                // Logging is wrapped on its own, so a failing logger does not stop rsErr from
                // being set and -1 from being returned.
                try
                { oTools.ErrorLog(exc.ToString(), exc.Message, "CopyFiletoTemp", "", "Document"); }
                catch { }
                rsErr = exc.Message;
                return -1;
            }
            finally
            {
                // Runs on both the success and error paths, so the stream is closed even when the
                // length check throws.
                if (fs != null) fs.Close();
            }
        }

        public DataSet AdditionalDocInformationSchema()
        {
            // The caller fills a single row of this table and passes the dataset as oDsAddInfo.
            // AssignDocumentProperties reads only the first row, and a blank cell keeps that
            // method's default.
            DataSet oDS = new DataSet();
            oDS.Tables.Add();
            oDS.Tables[0].Columns.Add("DOC_NO", typeof(string));
            oDS.Tables[0].Columns.Add("CLIENT_DOC_NO", typeof(string));
            oDS.Tables[0].Columns.Add("VENDOR_DOC_NO", typeof(string));
            oDS.Tables[0].Columns.Add("ORDER_ID", typeof(int));
            oDS.Tables[0].Columns.Add("SHEET_NO", typeof(string));
            oDS.Tables[0].Columns.Add("PREVENT_WF", typeof(int));
            oDS.Tables[0].Columns.Add("LINK_TYPE", typeof(int));
            oDS.Tables[0].Columns.Add("WF_TEAM_ID", typeof(int));
            oDS.Tables[0].Columns.Add("TASK_ID", typeof(int));
            oDS.Tables[0].Columns.Add("IS_TASKDOCUMENT", typeof(int));
            oDS.Tables[0].Columns.Add("APP_REQ_CODE", typeof(string));
            oDS.AcceptChanges();
            return oDS;
        }
        #endregion

    }
}
