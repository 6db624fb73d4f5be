/*
 * Builds a document search request from the criteria grid, the attachment options, the
 * content-search box and several form fields, then runs it through cSearch and hands the results
 * back to the form. SearchDocuments asks cSearch for an empty request DataSet and copies the
 * checked grid rows into oDsInp. It turns each criterion into rows of INPUT_CRITERIA_DETAILS while
 * appending a readable summary to sWCriteria, then adds keyword, personal-folder, content,
 * filter-column and paging rows. Depending on the caller, the request runs synchronously and is
 * shown at once, or runs asynchronously with this form registered on oTools. When the
 * combined-search box is checked on a first page, a second request without the attachment criteria
 * and attachment columns is built and run as well.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

//External Component
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;


using Nucleus_GateWay;
using Shared;


namespace Document
{
    public partial class frmAdvancedSearch : System.Windows.Forms.Form, Shared.IDocumentSearch
    {
        #region Search
        /// <summary>
        /// Runs one page of a document search. eSearchType starts as Content by default and is
        /// switched to Attachments for a combined first-page search; the final value is what
        /// ManageControls receives in the finally block. Every early return sets bIsOperationFail
        /// before leaving, and so do both synchronous caller paths. Only the asynchronous path that
        /// reaches the end of the try block leaves it false, and only then do iSearchCount and
        /// iSearchCountIncrement keep their values.
        /// </summary>
        private void SearchDocuments(Shared.NucleusEnumerators.Document.SearchType eSearchType = Shared.NucleusEnumerators.Document.SearchType.Content)
        {
            int iRetVal = -1;
            int iRow = 0;
            int distanceUnitFiledSEQ = -1;
            int distanveValueColHeader = -1;
            DataRow[] oDrs = null;
            DataRow oDr = null;
            int iCount = 0;
            
            // These three fields are reset at the start of every search, so nothing from a
            // previous run carries into the criteria built here.
            keywordSearchCriteria = string.Empty;
            anyCriteriaIncludedInNormalSearch = false;
            anyCriteriaIncludedInKeywordSearch = false;

            string sID = "";
            string sProjectID = "";
            string sCondition = "";
            string sValue = "";
            string sDocType = "";
            string sDocStatus = "";
            string sCorresType = "";
            string sUser = "";
            string sDocPurpose = "";
            string sClientComment = "";
            string sAssocType = "";
            string sDocSearchString = "";
            string sTemp = "";
            string sCustomValue = "";
            string sAutoCAD = "";
            string sNative = "";
            int iIChk = 0;
            string sMultyValue = "";
            string sDistUnit = "";
            string sDistValueFrom = "";

            string sDistValueTo = "";
            string sAttachedToDocs = string.Empty;
            string sFullTextSearchValue = "";
            string sMsg = "";
            string sReleateIDoc_Ids = string.Empty;
            string dispatchStatusDec = string.Empty;

            string[] args = new string[1];
            string[] toArgs = new string[2];
            string[] args1 = new string[1];
            string[] drArgs = null;

            string sDocCategory =string.Empty;
            string sJOInspected = string.Empty;
            string sJOInspectionStatus = string.Empty;
            string sJOStatus = string.Empty;
            string sJOObservationCount = string.Empty;
            string sJOObservationStatus = string.Empty;

            string sJOWorkLocations = string.Empty;

            string sSpecterSearch = string.Empty;
            string sContAttachment =string.Empty;
            string sContClientComment =string.Empty;
            string sContMarkup = string.Empty;
            string sContComment = string.Empty;
            string sIsReplied = string.Empty;
            int iContSquadcheck = -1;
            string sContSquadcheck = string.Empty;
            string sOrderNumber = string.Empty;
            string sContRevMarkUp = string.Empty;

            System.Text.StringBuilder oSbChekList = new StringBuilder();
            string sChekListMajorNames = string.Empty;
            string sChekListSubNames = string.Empty;
            string sChekListObsDecpns = string.Empty;
            string sDocumentNumber = string.Empty;
            string sDocDescription = string.Empty;
            string sDisciplineCode = string.Empty;
            string sSubDisciplineCode = string.Empty;
            // sDocPersonalFolder is a form field, not a local, and it is likewise cleared on every
            // call.
            sDocPersonalFolder = string.Empty;
            string sPartialDocNo = string.Empty;

            DataSet oDsViewCols = new DataSet();
            DataSet oDsPersLookup = null;
            DataSet oDsInp = new DataSet();
            DataTable oDtCriteria = new DataTable();
            DataTable oDtAttachmentCriteria = new DataTable();
            DateTime dtTemp;
            bool bIsOperationFail = false;
            DataRow[] oDrRows = null;
            DataTable oDtTempCriteria = null;
            DataTable oDtTempFilter = null;
            DataRow oDrTempCriteria = null;
            DataTable oDtPersDelegate = null;
            // loDsSchemaSearch stays empty until GetSchemaSearch fills it with the request tables
            // that are looked up by name later on, such as INPUT_MAIN, INPUT_CRITERIA_DETAILS and
            // INPUT_FILTER_FIELDS.
            DataSet loDsSchemaSearch = new DataSet();
            DataSet oDsInp1 = new DataSet();
            // Every request row written below carries this PROCESS_ID, so all the criteria,
            // filter, folder and main rows of one call belong together under the value 1.
            int ProcessId = 1;
            string sExceptionReferenceDocuments = string.Empty;

            // The status-bar message and the wait cursor are set before any work starts; the
            // finally block clears the message with oTools.Msg() and restores the default cursor
            // on every exit path, including early returns and exceptions.
            oTools.Msg(WMsg.MsgManager.GetMessage("M_17083"));
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // PostEditor pushes any cell still being edited in gvDocProperty into its data source,
            // and AcceptChanges then commits it in oDsLocal. Without this, a value typed but not
            // yet committed would be missing when checked rows are selected from oDsLocal below.
            gvDocProperty.PostEditor();
            oDsLocal.AcceptChanges();
            // The preview pane is reset to a fixed caption, so a preview from the previous result
            // set is not shown beside the new results.
            webPreview.DocumentText = WMsg.MsgManager.GetCaptions("M_8297");

            cDocument oDoc = null;
            cDocument oDoc1 = null;
            cSearch oSearch = null;
            cSearch oSearch1 = null;

            try
            {
                // bErrorShownOnce is reset per search, so an error display limited to once applies
                // within one search, not across searches.
                bErrorShownOnce = false;
               
                bool bIsAdvanceSearch = false;
                // bIsAdvanceSearch is true only while the advanced-search group is active in the
                // navigation bar. Later it decides whether a row's own OPERATOR_ORG text is used
                // in the sWCriteria summary and it is passed to every GetOperatorID call.
                if (nbrDocumentProperties.ActiveGroup == nbrAdvanceSearch)
                {
                    bIsAdvanceSearch = true;

                    // bWrongOpertor works as a one-shot flag: when it is set, the search is
                    // abandoned silently and the flag is cleared, so the next attempt proceeds
                    // normally.
                    if (bWrongOpertor)
                    {
                        bWrongOpertor = false;
                        bIsOperationFail = true;

                        lblMessage.Text = string.Empty;
                        return;
                    }
                }

                lblMessage.Text = WMsg.MsgManager.GetMessage("M_17083");
                lblMessage.Refresh();

                // The flag is true for a content search, and it is forced true whenever the
                // combined-search box is checked, whatever search type was passed in.
                if (eSearchType == NucleusEnumerators.Document.SearchType.Content)
                    isDocSearchInProgress = true;
                else
                    isDocSearchInProgress = false;

                if (chkSearch.Checked)
                {
                    isDocSearchInProgress = true;
                }

                // Focusing the grid control and calling the form's PostEditor commits any further
                // pending edit, and AcceptChanges then makes those values visible to the Select
                // calls that follow. iSearchActive is set to 1 before any validation runs.
                GCDocProperty.Focus();
                PostEditor();
                iSearchActive = 1;
                oDsLocal.AcceptChanges();

                // ValidateSearchOperator must return 1 to continue. Any other result aborts the
                // search, and the returned message is shown only when it is not empty.
                if (ValidateSearchOperator(ref sMsg) != 1)
                {
                    bIsOperationFail = true;
                    lblMessage.Text = string.Empty;

                    if (sMsg.Length > 0)
                        System.Windows.Forms.MessageBox.Show(sMsg,
                            oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Warning);

                    return;
                }

                // A checked combined-search box on a first page (iMoreresults 0) marks two
                // searches with iSearchCount 2 and switches this run to the attachment path. The
                // second, document-only request is derived from it further down. Paging calls,
                // where iMoreresults is not 0, run a single search.
                if (chkSearch.Checked && iMoreresults == 0)
                {
                    iSearchCount = 2;
                    eSearchType = NucleusEnumerators.Document.SearchType.Attachments;
                }
                else
                    iSearchCount = 1;

                oDoc = new cDocument(ref oTools);

                oSearch = new cSearch(ref oTools);

                // GetSchemaSearch fills loDsSchemaSearch with the request tables for a DOCUMENT
                // search. A result of -1 stops the search with the returned message.
                iRetVal = (int)oSearch.GetSchemaSearch(ref loDsSchemaSearch, NucleusEnumerators.Search.SearchableObject.DOCUMENT, ref sMsg);

                
                if (iRetVal == -1)
                {
                    bIsOperationFail = true;

                    System.Windows.Forms.MessageBox.Show(sMsg,
                        oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    return;
                }

                // Clone copies only the structure of oDsLocal, so oDsInp starts empty and receives
                // just the checked rows merged below.
                oDsInp = oDsLocal.Clone();

                if (oDsLocal != null && oDsLocal.Tables.Count > 0)
                {
                    // ICHK=1 marks the rows the user ticked in the criteria grid; unticked rows
                    // never reach the request.
                    oDrs = oDsLocal.Tables[0].Select("ICHK=1");

                    oDtTempCriteria = new DataTable();
                    // CopyToDataTable throws InvalidOperationException when no row has ICHK=1, so
                    // the merge runs only when at least one row is checked.
                    if (oDrs.Length > 0)
                    {
                        oDtTempCriteria = oDrs.CopyToDataTable();
                        oDsInp.Tables[0].Merge(oDtTempCriteria);
                    }
                }

                // For an attachment search, the attachment options table is copied and merged into
                // the same criteria table as the document criteria, so the loop below handles both
                // kinds of rows.
                if (eSearchType == NucleusEnumerators.Document.SearchType.Attachments)
                {
                    oDtAttachmentCriteria = null;
                    oDtAttachmentCriteria = new DataTable();

                    oDsAttachementOptions.AcceptChanges();

                    if (oDsAttachementOptions != null && oDsAttachementOptions.Tables.Count > 0)
                    {
                        oDtAttachmentCriteria = oDsAttachementOptions.Tables[0].Copy();

                        // Each missing column is added as an expression column with a constant
                        // expression, so every row of the copy reads ICHK 1, SEARCH_TYPE 4 and
                        // OBJECT_SUB_TYPE 4. That guarantees the attachment rows pass the ICHK=1
                        // and OBJECT_SUB_TYPE=4 test in the criteria select below.
                        if (!oDtAttachmentCriteria.Columns.Contains("ICHK"))
                            oDtAttachmentCriteria.Columns.Add("ICHK", typeof(int), "1");
                        if (!oDtAttachmentCriteria.Columns.Contains("SEARCH_TYPE"))
                            oDtAttachmentCriteria.Columns.Add("SEARCH_TYPE", typeof(int), "4");
                        if (!oDtAttachmentCriteria.Columns.Contains("OBJECT_SUB_TYPE"))
                            oDtAttachmentCriteria.Columns.Add("OBJECT_SUB_TYPE", typeof(int), "4");

                        // When oDsInp has no table, the copy becomes its first table; otherwise
                        // its rows are merged into table 0 beside the document criteria.
                        if (oDsInp == null || oDsInp.Tables.Count == 0)
                            oDsInp.Tables.Add(oDtAttachmentCriteria);
                        else
                            oDsInp.Tables[0].Merge(oDtAttachmentCriteria);

                        oDsInp.AcceptChanges();
                    }
                }

                // The empty-search question is asked only when no content text is entered,
                // IsEmptySearch reports true, the combined box is unchecked and the call does not
                // come from the dashboard. The answer defaults to No, and No ends the search after
                // disabling both result filters.
                if (txtContSearch.Text.Length == 0)
                {
                    if (IsEmptySearch()==true)
                    {
                        if (!chkSearch.Checked)
                        {
                            if (iIsCallFromDashboard != 1)
                            {
                                DisableFilterForDocSearch(); 
                                DisableFilterForAttSearch();

                                if (System.Windows.Forms.MessageBox.Show(
                                    oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7670"),
                                                        713016, false
                                                        )
                                    , oTools.ApplicationName
                                    , MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                                        == DialogResult.No)
                                {
                                    bIsOperationFail = true;
                                    lblMessage.Text = string.Empty;

                                    return;
                                }
                            }
                        }
                    }
                }

                // A content search needs at least one row in the first table of oDsContent. With
                // no table or no rows, both filters are disabled and the search stops with a
                // warning.
                if (isContentSearch &&
                    (oDsContent == null || oDsContent.Tables.Count < 1 || oDsContent.Tables[0].Rows.Count<1)
                    )
                {

                    DisableFilterForDocSearch(); 
                    DisableFilterForAttSearch();

                    bIsOperationFail = true;

                    System.Windows.Forms.MessageBox.Show(
                            oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3206"),
                                                713032, true
                                                )
                            , oTools.ApplicationName
                            , System.Windows.Forms.MessageBoxButtons.OK
                            , System.Windows.Forms.MessageBoxIcon.Warning
                            );

                    return;
                }
                // On a "more results" request, the default number of results is reloaded unless
                // ContrlStatus is set. In the other case ContrlStatus is cleared, so it affects
                // only one call.
                if (bIsMoreSearch && !ContrlStatus)
                {
                    Load_DefaultNumberOfSearchResults();
                }
                else
                {
                    ContrlStatus = false;
                }

                // sWCriteria is rebuilt from scratch on each search; every criterion below appends
                // one "name operator value;" segment to it.
                sMsg = string.Empty;
                sWCriteria = string.Empty;

               
                // Custom-property criteria are written into loDsSchemaSearch first. iCount is
                // passed by reference, so the numbering continued in the loop below starts after
                // the custom rows. Any result other than 1 aborts with the returned message.
                iRetVal = FillCustomPropertySearchData(ref loDsSchemaSearch, ProcessId, ref iCount, ref sMsg);

                if (iRetVal !=1)
                {
                    bIsOperationFail = true;

                    System.Windows.Forms.MessageBox.Show(sMsg,
                        oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);

                    return;
                }

                oDtCriteria = new DataTable();
                oDtTempCriteria = new DataTable();
                oDrTempCriteria = null;

                string sAttachementDistances = string.Empty;
                DataRow[] oDrCriteriaRows = null;

                // The select keeps checked rows that either have a value or use IS EMPTY or IS
                // ANY, which need none, and whose OBJECT_SUB_TYPE is 0, 1 or 4. FULLTEXTSEARCH and
                // PERSONAL_FOLDERS rows are left out here because they go to their own request
                // tables further down.
                oDrCriteriaRows = oDsInp.Tables[0].Select("ICHK=1 AND (ISNULL(VALUE,'') <> '' OR (OPERATOR_ORG='IS EMPTY'  OR OPERATOR_ORG='IS ANY' ) ) AND FIELD <> 'FULLTEXTSEARCH' AND FIELD <> 'PERSONAL_FOLDERS' AND (OBJECT_SUB_TYPE=4 OR OBJECT_SUB_TYPE=0 OR  OBJECT_SUB_TYPE=1)");

                if (oDrCriteriaRows.Length != 0)
                {
                    oDtCriteria = oDrCriteriaRows.CopyToDataTable();

                    if (oDtCriteria != null && oDtCriteria.Rows.Count > 0)
                    {
                        // oDtTempCriteria now refers to the request's own INPUT_CRITERIA_DETAILS
                        // table, not a copy, so every row added to it in the loop goes straight
                        // into loDsSchemaSearch.
                        oDtTempCriteria = loDsSchemaSearch.Tables["INPUT_CRITERIA_DETAILS"];
                        string[] arrExtension;
                        string sExtensions = string.Empty;
                        string sOperator = string.Empty;
                        // "#ENT#" is the delimiter between the entries of an INTERNAL_VALUE list.
                        // It is used with RemoveEmptyEntries, so doubled or trailing delimiters
                        // produce no blank rows.
                        string[] paramValues = new string[] { "#ENT#" };

                        for (int i = 0; i < oDtCriteria.Rows.Count; i++)
                        {
                            // iCount goes up once per selected criteria row, before any skip, and
                            // is passed to every GetOperatorID call for that row. A row skipped
                            // further down still uses up its number.
                            iCount++;

                            arrExtension = null;
                            sExtensions = string.Empty;
                            sOperator = string.Empty;

                            #region TO HANDLE MULTIPLE RECORD FOR ATTACHMENTS

                            // In attachment searches, an empty CRITERIA_FIELD_NAME is filled from
                            // FIELD; the combined-search clean-up later matches criteria by that
                            // name. The two attachment date fields are forced to data type 3 so
                            // they go through the date handling below.
                            if (eSearchType == NucleusEnumerators.Document.SearchType.Attachments)
                            {
                                if (oDtCriteria.Rows[i]["FIELD"].ToString().Length > 0 && oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString().Length == 0)
                                    oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"] = oDtCriteria.Rows[i]["FIELD"];

                                if (oDtCriteria.Rows[i]["FIELD"].ToString().Equals("CREATED_ON_ATTACH") || oDtCriteria.Rows[i]["FIELD"].ToString().Equals("LAST_EDITED_ON_ATTACH"))
                                    oDtCriteria.Rows[i]["CRITERIA_DATA_TYPE"] = 3;
                            }

                            #endregion

                            // A RPLY_REQ row with value "-1" adds neither a criteria row nor a
                            // summary segment.
                            if (oDtCriteria.Rows[i]["FIELD"].ToString().Equals("RPLY_REQ") && oDtCriteria.Rows[i]["VALUE"].ToString().Equals("-1"))
                            {
                                continue;
                            }

                            // CRITERIA_DATA_TYPE "3" marks date criteria. Their rows carry a value
                            // formatted as "yyyy/MM/dd HH:mm" in the en-US culture and operator 4
                            // or 5. A value that Convert.ToDateTime cannot parse throws, and the
                            // outer catch reports it.
                            if (oDtCriteria.Rows[i]["CRITERIA_DATA_TYPE"].ToString().Equals("3"))
                            {
                                if (oDtCriteria.Rows[i]["VALUE"].ToString().Trim().Length > 0)
                                {
                                    // These three fields hold one date that is widened to a whole
                                    // day: one row with operator 4 carries the entered value, and
                                    // one row with operator 5 carries midnight of the next day.
                                    // For example, a day D entered at 00:00 gives "D 00:00" with 4
                                    // and "D+1 00:00" with 5.
                                    if (oDtCriteria.Rows[i]["FIELD"].ToString().Equals("MAIL_RECEIPT_DATE") ||
                                        oDtCriteria.Rows[i]["FIELD"].ToString().Equals("CREATED_ON_ATTACH") || oDtCriteria.Rows[i]["FIELD"].ToString().Equals("LAST_EDITED_ON_ATTACH"))
                                    {
                                        oDrTempCriteria = oDtTempCriteria.NewRow();
                                        oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                        oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString();
                                        oDrTempCriteria["FIELD_VALUE"] = Convert.ToDateTime(oDtCriteria.Rows[i]["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                        oDrTempCriteria["OPERATOR"] = 4;

                                        oDtTempCriteria.Rows.Add(oDrTempCriteria);

                                        // TryParse reads the same text again into dtTemp;
                                        // dtTemp.Date.AddDays(1) then gives midnight of the
                                        // following day, whatever time was entered.
                                        DateTime.TryParse(oDtCriteria.Rows[i]["VALUE"].ToString(), out dtTemp);
                                        oDrTempCriteria = oDtTempCriteria.NewRow();
                                        oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                        oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString();
                                        oDrTempCriteria["FIELD_VALUE"] = Convert.ToDateTime(dtTemp.Date.AddDays(1)).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                        oDrTempCriteria["OPERATOR"] = 5;

                                        oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                    }
                                    else
                                    {
                                        // Other date fields are one end of a range chosen by the
                                        // suffix of FIELD. Names ending in START, ON or FROM give
                                        // a single operator 4 row with the value as entered.
                                        if (oDtCriteria.Rows[i]["FIELD"].ToString().EndsWith("START") || oDtCriteria.Rows[i]["FIELD"].ToString().EndsWith("ON") || oDtCriteria.Rows[i]["FIELD"].ToString().EndsWith("FROM"))
                                        {
                                            oDrTempCriteria = oDtTempCriteria.NewRow();
                                            oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                            oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString();
                                            oDrTempCriteria["FIELD_VALUE"] = Convert.ToDateTime(oDtCriteria.Rows[i]["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            oDrTempCriteria["OPERATOR"] = 4;

                                            oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                        }

                                        // Names ending in END or TO give an operator 5 row. When
                                        // the hour is 0 the time is replaced by 23:59:59, so a
                                        // bare date covers that whole day. Only the hour is
                                        // checked, so 00:30 is also turned into 23:59:59, while
                                        // 01:00 is kept as "yyyy/MM/dd 01:00".
                                        if (oDtCriteria.Rows[i]["FIELD"].ToString().EndsWith("END") || oDtCriteria.Rows[i]["FIELD"].ToString().EndsWith("TO"))
                                        {
                                            DateTime.TryParse(oDtCriteria.Rows[i]["VALUE"].ToString(), out dtTemp);

                                            // VALUE in the criteria copy is rewritten as well, so
                                            // the sWCriteria summary built after this block shows
                                            // the adjusted end value, for example "... <=
                                            // yyyy/MM/dd 23:59:59;".
                                            if (dtTemp.TimeOfDay.Hours.Equals(0))
                                                oDtCriteria.Rows[i]["VALUE"] = dtTemp.ToString("yyyy/MM/dd", CultureInfo.CreateSpecificCulture("en-US")) + " 23:59:59";
                                            else
                                                oDtCriteria.Rows[i]["VALUE"] = Convert.ToDateTime(oDtCriteria.Rows[i]["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                                            oDrTempCriteria = oDtTempCriteria.NewRow();
                                            oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                            oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString();

                                            if (dtTemp.TimeOfDay.Hours.Equals(0))
                                                oDrTempCriteria["FIELD_VALUE"] = dtTemp.ToString("yyyy/MM/dd", CultureInfo.CreateSpecificCulture("en-US")) + " 23:59:59";
                                            else
                                                oDrTempCriteria["FIELD_VALUE"] = Convert.ToDateTime(oDtCriteria.Rows[i]["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                                            oDrTempCriteria["OPERATOR"] = 5;

                                            oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                        }
                                    }
                                }
                            }

                            // Each non-date criterion adds one summary segment to sWCriteria. The
                            // form depends on whether the field is multi-valued, whether this is
                            // an advanced search and which operator text the row carries.
                            if (!oDtCriteria.Rows[i]["CRITERIA_DATA_TYPE"].ToString().Equals("3"))
                            {
                                // For the listed list-style fields with MULTY_VALUE 1 and no
                                // operator, the summary reads as a list even in basic mode, for
                                // example "Status Any of (Released, Issued);".
                                if (oTools.ConvertToInt(oDtCriteria.Rows[i]["MULTY_VALUE"].ToString()) == 1 
                                    && oDtCriteria.Rows[i]["OPERATOR_ORG"].ToString().Trim().Length == 0
                                    &&(oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString() == "AGEING_DAYS_PRIORITY"
                                    ||oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString() == "CORRESPONDENCE_TYPE"
                                    ||oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString() == "SHT_DESC"
                                    ||oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString() == "DOC_STATUS"
                                    ||oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString() == "DOC_TYPE"
                                    ||oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString() == "ASSOCIATION_TYPE"
                                    || oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString() == "DOC_ORIGIN_CODE_DESC"
                                    )
                                  )
                                {
                                    sWCriteria = sWCriteria + oDtCriteria.Rows[i]["NAME"].ToString() + " Any of (" + oDtCriteria.Rows[i]["VALUE"].ToString().Trim() + ");";
                                }
                                else
                                {
                                    // In advanced mode, the row's own operator text is used. The
                                    // three list operators wrap the value in parentheses ("Type
                                    // ANY OF (a, b);"); any other operator is written plainly
                                    // ("Name CONTAINS abc;").
                                    if (bIsAdvanceSearch && oDtCriteria.Rows[i]["OPERATOR_ORG"].ToString().Trim().Length > 0)
                                    {
                                        if (oDtCriteria.Rows[i]["OPERATOR_ORG"].ToString().Trim().ToUpper() == "ANY OF"
                                        || oDtCriteria.Rows[i]["OPERATOR_ORG"].ToString().Trim().ToUpper() == "NOT ANY OF"
                                        || oDtCriteria.Rows[i]["OPERATOR_ORG"].ToString().Trim().ToUpper() == "ALL OF"
                                        )
                                        {
                                            sWCriteria = sWCriteria + oDtCriteria.Rows[i]["NAME"].ToString() + " " + oDtCriteria.Rows[i]["OPERATOR_ORG"].ToString().Trim() + " (" + oDtCriteria.Rows[i]["VALUE"].ToString().Trim() + ");";
                                        }
                                        else
                                        {
                                            sWCriteria = sWCriteria + oDtCriteria.Rows[i]["NAME"].ToString() + " " + oDtCriteria.Rows[i]["OPERATOR_ORG"].ToString().Trim() + " " + oDtCriteria.Rows[i]["VALUE"].ToString().Trim() + ";";
                                        }
                                    }
                                    else
                                    {
                                        // Without an advanced operator, the summary defaults to
                                        // equality, for example NAME "Doc No" and VALUE "A1" give
                                        // "Doc No = A1;".
                                        sWCriteria = sWCriteria + oDtCriteria.Rows[i]["NAME"].ToString() + " = " + oDtCriteria.Rows[i]["VALUE"].ToString().Trim() + ";";
                                    }
                                }
                            }
                            else
                            {
                                // Date criteria pick the comparison sign from the same FIELD
                                // suffixes as the date rows above: ">=" for START, ON or FROM,
                                // "<=" for END or TO, and "=" otherwise.
                                if (oDtCriteria.Rows[i]["FIELD"].ToString().EndsWith("START") || oDtCriteria.Rows[i]["FIELD"].ToString().EndsWith("ON") || oDtCriteria.Rows[i]["FIELD"].ToString().EndsWith("FROM"))
                                {
                                    sWCriteria = sWCriteria + oDtCriteria.Rows[i]["NAME"].ToString() + " >= " + oDtCriteria.Rows[i]["VALUE"].ToString().Trim() + ";";
                                }
                                else if (oDtCriteria.Rows[i]["FIELD"].ToString().EndsWith("END") || oDtCriteria.Rows[i]["FIELD"].ToString().EndsWith("TO"))
                                {
                                    sWCriteria = sWCriteria + oDtCriteria.Rows[i]["NAME"].ToString() + " <= " + oDtCriteria.Rows[i]["VALUE"].ToString().Trim() + ";";
                                }
                                else
                                {
                                    sWCriteria = sWCriteria + oDtCriteria.Rows[i]["NAME"].ToString() + " = " + oDtCriteria.Rows[i]["VALUE"].ToString().Trim() + ";";
                                }
                            }
                            
                            #region MULTISELECT CONDITION
                            // Date criteria already got their request rows above, so the
                            // multi-select section below is skipped for them.
                            if (oDtCriteria.Rows[i]["CRITERIA_DATA_TYPE"].ToString().Equals("3"))
                            {
                                continue;
                            }

                            sOperator = oDtCriteria.Rows[i]["OPERATOR_ORG"].ToString();

                            // When a row carries INTERNAL_VALUE and its operator is not one of the
                            // text operators STARTS WITH, ENDS WITH, CONTAINS or IS EMPTY, the
                            // internal ids are sent instead of the display text. Text-operator
                            // rows fall through to the branches below, which use VALUE.
                            if (oDtCriteria.Rows[i]["INTERNAL_VALUE"].ToString().Length > 0 && (sOperator.ToUpper().Trim() != "STARTS WITH" && sOperator.ToUpper().Trim() != "ENDS WITH" && sOperator.ToUpper().Trim() != "CONTAINS" && sOperator.ToUpper().Trim() != "IS EMPTY"))
                            {
                                sExtensions = oDtCriteria.Rows[i]["INTERNAL_VALUE"].ToString();

                                // Each entry becomes its own request row; for example "12#ENT#15"
                                // gives two rows with FIELD_VALUE "12" and "15".
                                arrExtension = sExtensions.Split(paramValues, StringSplitOptions.RemoveEmptyEntries);

                                for (int j = 0; j < arrExtension.Length; j++)
                                {
                                    sExtensions = arrExtension[j].ToString().Trim();

                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;

                                    // KEY_CRITERIA_FIELD_NAME, when present, names the column the
                                    // ids belong to; otherwise the ordinary criteria field name is
                                    // used.
                                    if (oDtCriteria.Rows[i]["KEY_CRITERIA_FIELD_NAME"].ToString().Length > 0)
                                        oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["KEY_CRITERIA_FIELD_NAME"];
                                    else
                                        oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"];

                                    oDrTempCriteria["FIELD_VALUE"] = sExtensions;

                                    // GetOperatorID receives the criteria row, its number and the
                                    // advanced flag, and completes the new request row through the
                                    // ref parameter before it is added. Every branch below follows
                                    // the same order: fill PROCESS_ID, FIELD_NAME and FIELD_VALUE,
                                    // call GetOperatorID, then add the row.
                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                }
                            }
                            else if (sOperator.ToUpper().Trim() == "IS EMPTY")
                            {
                                oDrTempCriteria = oDtTempCriteria.NewRow();
                                oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString();
                                oDrTempCriteria["FIELD_VALUE"] = string.Empty;
                                GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                oDtTempCriteria.Rows.Add(oDrTempCriteria);
                            }
                            else if (oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString().Equals("DOC_STATUS"))
                            {
                                if (sOperator.ToUpper() == "IS EMPTY")
                                {
                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                    oDrTempCriteria["FIELD_NAME"] = "DOC_STATUS";
                                    oDrTempCriteria["FIELD_VALUE"] = string.Empty;
                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                }
                                else
                                {
                                    // The status text is normalised by turning ", " into ","
                                    // before splitting. For example, "Released, Issued" becomes
                                    // ["Released", "Issued"], and the branches below add rows with
                                    // values 3 and 1.
                                    sExtensions = oDtCriteria.Rows[i]["VALUE"].ToString();
                                    sExtensions = sExtensions.Replace(", ", ",");
                                    arrExtension = sExtensions.Split(new char[] { ',' });

                                    // When the value splits into exactly four pieces, no
                                    // DOC_STATUS row is added for this criterion and the loop
                                    // moves to the next one.
                                    if (arrExtension.Length == 4)
                                    {
                                        continue;
                                    }

                                    // Each label is matched exactly against the split pieces and
                                    // mapped to its code: Work In Progress 0, Obsolete 4, Released
                                    // 3 and Issued 1. A label not in this list adds nothing.
                                    if (arrExtension.Contains("Work In Progress"))
                                    {
                                        oDrTempCriteria = oDtTempCriteria.NewRow();
                                        oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                        oDrTempCriteria["FIELD_NAME"] = "DOC_STATUS";
                                        oDrTempCriteria["FIELD_VALUE"] = 0;
                                        GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                        oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                    }
                                    if (arrExtension.Contains("Obsolete"))
                                    {
                                        oDrTempCriteria = oDtTempCriteria.NewRow();
                                        oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                        oDrTempCriteria["FIELD_NAME"] = "DOC_STATUS";
                                        oDrTempCriteria["FIELD_VALUE"] = 4;
                                        GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                        oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                    }
                                    if (arrExtension.Contains("Released"))
                                    {
                                        oDrTempCriteria = oDtTempCriteria.NewRow();
                                        oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                        oDrTempCriteria["FIELD_NAME"] = "DOC_STATUS";
                                        oDrTempCriteria["FIELD_VALUE"] = 3;
                                        GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                        oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                    }
                                    if (arrExtension.Contains("Issued"))
                                    {
                                        oDrTempCriteria = oDtTempCriteria.NewRow();
                                        oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                        oDrTempCriteria["FIELD_NAME"] = "DOC_STATUS";
                                        oDrTempCriteria["FIELD_VALUE"] = 1;
                                        GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                        oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                    }
                                }
                            }
                            else if (oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString().Trim().Equals("CONTAINS_SPECTER") || oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString().Trim().Equals("CONTAINS_ATTACHMENT")
                                || oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString().Trim().Equals("CONTAINS_CLIENT_COMMENT")
                                || oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString().Trim().Equals("CONTAINS_MARKUP")
                                || oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString().Trim().Equals("CONTAINS_COMMENT") 
                                || oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString().Trim().Equals("CONTAINS_SQUADCHECK")
                                )
                            {
                                // The CONTAINS_ flag fields accept only "Yes", mapped to 1, and
                                // "No", mapped to 2. Any other value adds no request row, although
                                // a summary segment was already written.
                                if (oDtCriteria.Rows[i]["VALUE"].ToString().Trim().Equals("Yes"))
                                {
                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                    oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString();

                                    oDrTempCriteria["FIELD_VALUE"] = 1;
                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                }
                                else if (oDtCriteria.Rows[i]["VALUE"].ToString().Trim().Equals("No"))
                                {
                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                    oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString();
                                    oDrTempCriteria["FIELD_VALUE"] = 2;
                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                }
                            }
                            else if (oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString().Equals("CORRESPONDENCE_TYPE"))
                            {
                                // Contains is checked on the whole value, so "Incoming, Outgoing"
                                // adds two rows, 0 and 1, for the same field.
                                if (oDtCriteria.Rows[i]["VALUE"].ToString().Contains("Incoming"))
                                {
                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                    oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString();
                                    oDrTempCriteria["FIELD_VALUE"] = 0;
                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                }
                                if (oDtCriteria.Rows[i]["VALUE"].ToString().Contains("Outgoing"))
                                {
                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                    oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString();
                                    oDrTempCriteria["FIELD_VALUE"] = 1;
                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                }
                            }
                            else if (oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString().Equals("DOC_TYPE"))
                            {
                                if (sOperator.ToUpper() == "IS EMPTY")
                                {
                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                    oDrTempCriteria["FIELD_NAME"] = "DOC_TYPE";
                                    oDrTempCriteria["FIELD_VALUE"] = string.Empty;
                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);
                                   
                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                }
                                else
                                {
                                    // Document types use the same comma normalising as the status
                                    // list and map Main Document 1, Correspondence 2, Squad Check
                                    // Comment 3 and Client Comment 5.
                                    sExtensions = oDtCriteria.Rows[i]["VALUE"].ToString();
                                    sExtensions = sExtensions.Replace(", ", ",");
                                    arrExtension = sExtensions.Split(new char[] { ',' });

                                    if (arrExtension.Contains("Main Document"))
                                    {
                                        oDrTempCriteria = oDtTempCriteria.NewRow();
                                        oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                        oDrTempCriteria["FIELD_NAME"] = "DOC_TYPE";
                                        oDrTempCriteria["FIELD_VALUE"] = 1;
                                        GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                        oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                    }
                                    if (arrExtension.Contains("Correspondence"))
                                    {
                                        oDrTempCriteria = oDtTempCriteria.NewRow();
                                        oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                        oDrTempCriteria["FIELD_NAME"] = "DOC_TYPE";
                                        oDrTempCriteria["FIELD_VALUE"] = 2;
                                        GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                        oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                    }
                                    if (arrExtension.Contains("Squad Check Comment"))
                                    {
                                        oDrTempCriteria = oDtTempCriteria.NewRow();
                                        oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                        oDrTempCriteria["FIELD_NAME"] = "DOC_TYPE";
                                        oDrTempCriteria["FIELD_VALUE"] = 3;
                                        GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                        oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                    }
                                    if (arrExtension.Contains("Client Comment"))
                                    {
                                        oDrTempCriteria = oDtTempCriteria.NewRow();
                                        oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                        oDrTempCriteria["FIELD_NAME"] = "DOC_TYPE";
                                        oDrTempCriteria["FIELD_VALUE"] = 5;
                                        GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                        oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                    }
                                }
                            }
                            else if (oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString().Equals("SHT_DESC"))
                            {
                                // SHT_DESC is split on commas only. Every piece, including any
                                // empty piece from a trailing comma, becomes its own criteria row
                                // with its text trimmed.
                                sExtensions = oDtCriteria.Rows[i]["VALUE"].ToString().Trim();
                                string[] dispatch = sExtensions.Split(new char[] { ',' });
                                if (dispatch.Length > 0)
                                {
                                    for (int dp = 0; dp < dispatch.Length; dp++)
                                    {
                                        oDrTempCriteria = oDtTempCriteria.NewRow();
                                        oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                        oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString();
                                        oDrTempCriteria["FIELD_VALUE"] = dispatch[dp].Trim();
                                        GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                        oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                    }
                                }
                            }
                            else if (oDtCriteria.Rows[i]["FIELD"].ToString().Equals("ATTACHMENT_MODE"))
                            {
                                // This branch tests FIELD, not CRITERIA_FIELD_NAME. The value is
                                // compared by Contains with the form's two mode texts, giving 0
                                // and 1, so a value holding both texts adds both rows.
                                if (oDtCriteria.Rows[i]["VALUE"].ToString().Trim().Contains(sATTACHMENT_MODE_ELECTRONIC))
                                {
                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                    oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString();
                                    oDrTempCriteria["FIELD_VALUE"] = 0;
                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                }
                                if (oDtCriteria.Rows[i]["VALUE"].ToString().Trim().Contains(sATTACHMENT_MODE_MANUVAL))
                                {
                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                    oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString();
                                    oDrTempCriteria["FIELD_VALUE"] = 1;
                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                }
                            }
                            else if (oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString().Equals("IS_REPLIED"))
                            {
                                // IS_REPLIED maps "Yes" to 1 and "No" to 0; unlike the CONTAINS_
                                // fields, "No" here is sent as 0.
                                if (oDtCriteria.Rows[i]["VALUE"].ToString().Trim().Equals("Yes"))
                                {
                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                    oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString();

                                    oDrTempCriteria["FIELD_VALUE"] = 1;
                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                }
                                else if (oDtCriteria.Rows[i]["VALUE"].ToString().Trim().Equals("No"))
                                {
                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                    oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString();

                                    oDrTempCriteria["FIELD_VALUE"] = 0;
                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                }
                            }
                            else if (oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString().Trim().Equals("ASSOCIATION_TYPE"))
                            {
                                // Association types are sent only for attachment searches; in
                                // other searches this criterion adds no request row.
                                if (eSearchType == NucleusEnumerators.Document.SearchType.Attachments)
                                {
                                    // Multi-selection in the association result grid is switched
                                    // off first and turned back on only when "Referenced
                                    // Documents" is among the selected types, so it follows the
                                    // current criteria on each search.
                                    gridAssoResultView.OptionsSelection.MultiSelect = false;

                                    if (oDtCriteria.Rows[i]["VALUE"] != null
                                        && oDtCriteria.Rows[i]["VALUE"].ToString().Trim() != "")
                                    {
                                        string[] filterString = null;
                                        if (oDtCriteria.Rows[i]["VALUE"] != null
                                            && oDtCriteria.Rows[i]["VALUE"].ToString().Trim() != "")
                                            filterString = oDtCriteria.Rows[i]["VALUE"].ToString().Trim().Split(new char[] { ',' });

                                        if (filterString != null && filterString.Length > 0)
                                        {
                                            // Each comma piece is trimmed and mapped to its code:
                                            // Referenced Documents 13, Related Files 6, Comments
                                            // 1, Markups 0, Squad Check 10, Client Comments 11 and
                                            // Specter 4. Unknown pieces are ignored.
                                            for (int fil = 0; fil < filterString.Length; fil++)
                                            {
                                                if (filterString[fil].ToString().Trim() == "Referenced Documents")
                                                {
                                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                                    oDrTempCriteria["FIELD_NAME"] = "ASSOCIATION_TYPE";
                                                    oDrTempCriteria["FIELD_VALUE"] = 13;
                                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                                    gridAssoResultView.OptionsSelection.MultiSelect = true;
                                                }
                                                if (filterString[fil].ToString().Trim() == "Related Files")
                                                {
                                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                                    oDrTempCriteria["FIELD_NAME"] = "ASSOCIATION_TYPE";
                                                    oDrTempCriteria["FIELD_VALUE"] = 6;
                                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                                }
                                                if (filterString[fil].ToString().Trim() == "Comments")
                                                {
                                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                                    oDrTempCriteria["FIELD_NAME"] = "ASSOCIATION_TYPE";
                                                    oDrTempCriteria["FIELD_VALUE"] = 1;
                                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                                }
                                                if (filterString[fil].ToString().Trim() == "Markups")
                                                {
                                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                                    oDrTempCriteria["FIELD_NAME"] = "ASSOCIATION_TYPE";
                                                    oDrTempCriteria["FIELD_VALUE"] = 0;
                                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                                }
                                                if (filterString[fil].ToString().Trim() == "Squad Check")
                                                {
                                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                                    oDrTempCriteria["FIELD_NAME"] = "ASSOCIATION_TYPE";
                                                    oDrTempCriteria["FIELD_VALUE"] = 10;
                                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                                }
                                                if (filterString[fil].ToString().Trim() == "Client Comments")
                                                {
                                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                                    oDrTempCriteria["FIELD_NAME"] = "ASSOCIATION_TYPE";
                                                    oDrTempCriteria["FIELD_VALUE"] = 11;
                                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                                }
                                                if (filterString[fil].ToString().Trim() == "Specter")
                                                {
                                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                                    oDrTempCriteria["FIELD_NAME"] = "ASSOCIATION_TYPE";
                                                    oDrTempCriteria["FIELD_VALUE"] = 4;
                                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"].ToString().Equals("AGEING_DAYS_PRIORITY") && oDtCriteria.Rows[i]["VALUE"].ToString().Trim().Length > 0)
                            {
                                // Priority uses Contains on the trimmed value, so "High, Low" adds
                                // rows 1 and 3; Medium maps to 2.
                                if (oDtCriteria.Rows[i]["VALUE"].ToString().Trim().Contains("High"))
                                {
                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                    oDrTempCriteria["FIELD_NAME"] = "AGEING_DAYS_PRIORITY";
                                    oDrTempCriteria["FIELD_VALUE"] = 1;
                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                }
                                if (oDtCriteria.Rows[i]["VALUE"].ToString().Trim().Contains("Medium"))
                                {
                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                    oDrTempCriteria["FIELD_NAME"] = "AGEING_DAYS_PRIORITY";
                                    oDrTempCriteria["FIELD_VALUE"] = 2;
                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                }
                                if (oDtCriteria.Rows[i]["VALUE"].ToString().Trim().Contains("Low"))
                                {
                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                    oDrTempCriteria["FIELD_NAME"] = "AGEING_DAYS_PRIORITY";
                                    oDrTempCriteria["FIELD_VALUE"] = 3;
                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                }
                            }
                            else
                            {
                                // Any other field: a list operator splits VALUE on commas into one
                                // trimmed row per piece, for example "a, b" gives rows "a" and
                                // "b". Any other operator sends the whole VALUE in one row.
                                if (oDtCriteria.Rows[i]["OPERATOR_ORG"].ToString().Trim().ToUpper() == "ANY OF"
                                    || oDtCriteria.Rows[i]["OPERATOR_ORG"].ToString().Trim().ToUpper() == "NOT ANY OF"
                                    || oDtCriteria.Rows[i]["OPERATOR_ORG"].ToString().Trim().ToUpper() == "ALL OF"
                                    )
                                {
                                    sExtensions = oDtCriteria.Rows[i]["VALUE"].ToString();

                                    arrExtension = sExtensions.Split(new char[] { ',' });

                                    for (int j = 0; j < arrExtension.Length; j++)
                                    {
                                        sExtensions = arrExtension[j].ToString().Trim();

                                        oDrTempCriteria = oDtTempCriteria.NewRow();
                                        oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                        oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"];
                                        oDrTempCriteria["FIELD_VALUE"] = sExtensions;
                                        GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                        oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                    }
                                }
                                else
                                {
                                    oDrTempCriteria = oDtTempCriteria.NewRow();
                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                    oDrTempCriteria["FIELD_NAME"] = oDtCriteria.Rows[i]["CRITERIA_FIELD_NAME"];
                                    oDrTempCriteria["FIELD_VALUE"] = oDtCriteria.Rows[i]["VALUE"].ToString();
                                    GetOperatorID(oDtCriteria.Rows[i], iCount, ref oDrTempCriteria, bIsAdvanceSearch);

                                    oDtTempCriteria.Rows.Add(oDrTempCriteria);
                                }
                            }
                            #endregion
                        }

                        // For task-related items, an extra DOC_TYPE 2 row with operator 3 is
                        // added. This happens only inside this block, so only when at least one
                        // criteria row was selected.
                        if (bFromTaskRealtedItem)
                        {
                            oDrTempCriteria = loDsSchemaSearch.Tables["INPUT_CRITERIA_DETAILS"].NewRow();

                            oDrTempCriteria["PROCESS_ID"] = ProcessId;
                            oDrTempCriteria["FIELD_NAME"] = "DOC_TYPE";
                            oDrTempCriteria["FIELD_VALUE"] = 2;
                            oDrTempCriteria["OPERATOR"] = 3;

                            oDtTempCriteria.Rows.Add(oDrTempCriteria);
                        }

                        if (oDtTempCriteria.Rows.Count > 0)
                            loDsSchemaSearch.Tables["INPUT_CRITERIA_DETAILS"].Merge(oDtTempCriteria);
                    }
                }
              
                // Checked full-text rows with a value are copied to the keyword-search table
                // instead of the general criteria table.
                if (oDsInp.Tables[0].Select("ICHK=1 AND ISNULL(VALUE,'') <> '' AND FIELD ='FULLTEXTSEARCH'").Length != 0)
                {
                    oDtTempCriteria = oDsInp.Tables[0].Select("ICHK=1 AND ISNULL(VALUE,'') <> '' AND FIELD = 'FULLTEXTSEARCH'").CopyToDataTable();

                    // PROCESS_ID is added as a constant expression column so each copied keyword
                    // row carries ProcessId like the other request rows.
                    if (!oDtTempCriteria.Columns.Contains("PROCESS_ID"))
                        oDtTempCriteria.Columns.Add("PROCESS_ID", typeof(int), ProcessId.ToString());

                    loDsSchemaSearch.Tables["INPUT_KEYWORD_SERACH_CRITERIA_DETAILS"].Merge(oDtTempCriteria);
                }

                // Only the first checked PERSONAL_FOLDERS row is read; its folders become rows in
                // INPUT_PERSONAL_FOLDER_CRITERIA_DETAILS.
                if (oDsInp.Tables[0].Select("ICHK=1 AND ISNULL(VALUE,'') <> '' AND FIELD ='PERSONAL_FOLDERS'").Length != 0)
                {
                    oDtTempCriteria = oDsInp.Tables[0].Select("ICHK=1 AND ISNULL(VALUE,'') <> '' AND FIELD = 'PERSONAL_FOLDERS'").CopyToDataTable();

                    string[] drArgsFolder;
                            
                    string sTempFolder = string.Empty;
                    string[] paramValuesFolder = new string[] { "#ENT#" };

                    // When INTERNAL_VALUE holds folder ids, each "#ENT#"-separated id becomes one
                    // FOLDER_ID row without a database lookup.
                    sTempFolder = oDtTempCriteria.Rows[0]["INTERNAL_VALUE"].ToString();

                    if (sTempFolder.Length > 0)
                    {

                        drArgsFolder = sTempFolder.Split(paramValuesFolder, StringSplitOptions.RemoveEmptyEntries);
                        

                        for (int k = 0; k < drArgsFolder.Length; k++)
                        {
                            sTempFolder = drArgsFolder[k].ToString().Trim();

                            oDrTempCriteria = loDsSchemaSearch.Tables["INPUT_PERSONAL_FOLDER_CRITERIA_DETAILS"].NewRow();

                            oDrTempCriteria["PROCESS_ID"] = ProcessId;

                            oDrTempCriteria["FOLDER_ID"] = sTempFolder;

                            loDsSchemaSearch.Tables["INPUT_PERSONAL_FOLDER_CRITERIA_DETAILS"].Rows.Add(oDrTempCriteria);
                        }

                    }
                    else
                    {
                        // With no internal ids, the folder text in VALUE is resolved to a
                        // FOLDER_ID through a database lookup limited to folders created by the
                        // logged-in user.
                        sTempFolder = oDtTempCriteria.Rows[0]["VALUE"].ToString();

                        if (sTempFolder.Length > 0)
                        {
                                    // Both the folder text and the login name go through
                                    // oTools.CompileSQL before they are placed in the N'...'
                                    // literals of the lookup text.
                                    sTemp = "*, SELECT FOLDER_ID FROM PERSONAL_FOLDER WHERE FOLDER_STRING = N'" + oTools.CompileSQL(sTempFolder) + "'" +
                                          "AND CREATED_USER_ID =dbo.fnGETUSERID( N'" + oTools.CompileSQL(oTools.LoginName.ToString()) + "')";

                                    sTempFolder=string.Empty;

                                    oTools.GetFieldValue(sTemp,ref sTempFolder,ref sMsg);

                                    sMsg=string.Empty;

                                    // The lookup result is used only when it converts to a number
                                    // above 0; otherwise no folder row is added and the lookup
                                    // message is discarded.
                                    if (oTools.ConvertToInt(sTempFolder) > 0)
                                    {

                                        oDrTempCriteria = loDsSchemaSearch.Tables["INPUT_PERSONAL_FOLDER_CRITERIA_DETAILS"].NewRow();

                                        oDrTempCriteria["PROCESS_ID"] = ProcessId;

                                        oDrTempCriteria["FOLDER_ID"] = sTempFolder;

                                        loDsSchemaSearch.Tables["INPUT_PERSONAL_FOLDER_CRITERIA_DETAILS"].Rows.Add(oDrTempCriteria);
                                    }
                        }
                    }
                    
                    // The folder criterion adds its summary segment with the same rules as the
                    // other criteria: the row's own operator in advanced mode, otherwise "=".
                    if (bIsAdvanceSearch && oDtTempCriteria.Rows[0]["OPERATOR_ORG"].ToString().Trim().Length > 0)
                    {
                        if (oDtTempCriteria.Rows[0]["OPERATOR_ORG"].ToString().Trim().ToUpper() == "ANY OF"
                                        || oDtTempCriteria.Rows[0]["OPERATOR_ORG"].ToString().Trim().ToUpper() == "NOT ANY OF"
                                        || oDtTempCriteria.Rows[0]["OPERATOR_ORG"].ToString().Trim().ToUpper() == "ALL OF"
                                        )
                        {
                            sWCriteria = sWCriteria + oDtTempCriteria.Rows[0]["NAME"].ToString() + " " + oDtTempCriteria.Rows[0]["OPERATOR_ORG"].ToString().Trim() + " (" + oDtTempCriteria.Rows[0]["VALUE"].ToString().Trim() + ");";
                        }
                        else
                        {
                            sWCriteria = sWCriteria + oDtTempCriteria.Rows[0]["NAME"].ToString() + " " + oDtTempCriteria.Rows[0]["OPERATOR_ORG"].ToString().Trim() + " " + oDtTempCriteria.Rows[0]["VALUE"].ToString().Trim() + ";";
                        }
                    }
                    else
                    {
                        sWCriteria = sWCriteria + oDtTempCriteria.Rows[0]["NAME"].ToString() + " = " + oDtTempCriteria.Rows[0]["VALUE"].ToString().Trim() + ";";
                    }
                    
                }

                // Content text entered in the box replaces all other criteria. A content row is
                // added, and then the folder, keyword, criteria and custom-criteria tables are
                // emptied, even though they were filled above.
                if (txtContSearch.Text.Length > 0)
                {
                    oDrTempCriteria = loDsSchemaSearch.Tables["INPUT_CONTENT_SEARCH_CRITERIA_DETAILS"].NewRow();

                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                    oDrTempCriteria["VALUE"] = txtContSearch.Text;

                    loDsSchemaSearch.Tables["INPUT_CONTENT_SEARCH_CRITERIA_DETAILS"].Rows.Add(oDrTempCriteria);

                    loDsSchemaSearch.Tables["INPUT_PERSONAL_FOLDER_CRITERIA_DETAILS"].Rows.Clear();

                    loDsSchemaSearch.Tables["INPUT_KEYWORD_SERACH_CRITERIA_DETAILS"].Rows.Clear();
                    loDsSchemaSearch.Tables["INPUT_CRITERIA_DETAILS"].Rows.Clear();
                    loDsSchemaSearch.Tables["INPUT_CUST_CRITERIA_DETAILS"].Rows.Clear();
                }

                // This DOC_TYPE 2 row is added after the clearing above, so it stays in the
                // request even for a content search. It is sent without an OPERATOR value.
                if (iCallForAddDocument == 1 || bIsFromTask_Corres)
                {
                        oDrTempCriteria = loDsSchemaSearch.Tables["INPUT_CRITERIA_DETAILS"].NewRow();
                        oDrTempCriteria["PROCESS_ID"] = ProcessId;
                        oDrTempCriteria["FIELD_NAME"] = "DOC_TYPE";
                        oDrTempCriteria["FIELD_VALUE"] = 2;
                        loDsSchemaSearch.Tables["INPUT_CRITERIA_DETAILS"].Rows.Add(oDrTempCriteria);
                }

                // A new search starts at page 1, and each "more results" call asks for the next
                // page, for example a third call gives page 3.
                if (iMoreresults == 0)
                    iPageCount = 1;
                else
                    iPageCount++;

                // When only personal folders may be shown, oDsInp is given a PERSONAL_FOLDERS row
                // with value "ALL" if none exists, and an existing row with a blank value is set
                // to "ALL".
                if (oTools.blShowPersonalFolderOnly)
                {
                    if (oDsInp.Tables[0].Select("FIELD = 'PERSONAL_FOLDERS'").Length < 1)
                    {
                        oDr = oDsInp.Tables[0].NewRow();
                        oDr["ICHK"] = "1";
                        oDr["FIELD"] = "PERSONAL_FOLDERS";
                        oDr["VALUE"] = "ALL";

                        oDsInp.Tables[0].Rows.Add(oDr);
                    }

                    if (oDsInp.Tables[0].Select("FIELD = 'PERSONAL_FOLDERS'").Length != 0
                        && oDsInp.Tables[0].Select("FIELD = 'PERSONAL_FOLDERS'")[0]["VALUE"].ToString().Trim().Length < 1)
                        oDsInp.Tables[0].Select("FIELD = 'PERSONAL_FOLDERS'")[0]["VALUE"] = "ALL";
                }

                #region COLUMNN FILTER NUCLUES

                ReadVisibleColumnsNucleus();

                // sViewColumns is read after ReadVisibleColumnsNucleus and split on commas; each
                // non-empty name becomes a requested result field.
                args1 = sViewColumns.ToString().Split(new char[] { ',' });
                for (int j = 0; j < args1.Length; j++)
                {
                    // The Select on FIELD_NAME keeps INPUT_FILTER_FIELDS free of duplicates, so a
                    // column listed twice is requested once.
                    if (args1[j].ToString().Length > 0 && loDsSchemaSearch.Tables["INPUT_FILTER_FIELDS"].Select("FIELD_NAME = '" + oTools.CompileSQL(args1[j].ToString()) + "'").Length == 0)
                    {
                        oDrTempCriteria = loDsSchemaSearch.Tables["INPUT_FILTER_FIELDS"].NewRow();
                        oDrTempCriteria["PROCESS_ID"] = ProcessId;
                        oDrTempCriteria["FIELD_NAME"] = args1[j];

                        loDsSchemaSearch.Tables["INPUT_FILTER_FIELDS"].Rows.Add(oDrTempCriteria);
                    }
                }

                // Attachment searches also request every visible, captioned column of the
                // association result grid that is not yet listed.
                if (eSearchType == NucleusEnumerators.Document.SearchType.Attachments)
                {
                    // On a combined first-page search, oDtTempFilter records which columns came
                    // only from the attachment grid, so they can be removed from the second
                    // request.
                    if (chkSearch.Checked && iMoreresults == 0)
                        oDtTempFilter = loDsSchemaSearch.Tables["INPUT_FILTER_FIELDS"].Clone();

                    DevExpress.XtraGrid.Columns.GridColumnReadOnlyCollection oAttGridColl = gridAssoResultView.VisibleColumns;
                    for (int j = 0; j < oAttGridColl.Count; j++)
                    {
                        if (oAttGridColl[j].Caption.ToString().Trim() != string.Empty && oAttGridColl[j].Visible)
                        {
                            if (loDsSchemaSearch.Tables["INPUT_FILTER_FIELDS"].Select("FIELD_NAME='" + oTools.CompileSQL(oAttGridColl[j].FieldName) + "'").Length == 0)
                            {
                                oDrTempCriteria = loDsSchemaSearch.Tables["INPUT_FILTER_FIELDS"].NewRow();
                                oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                oDrTempCriteria["FIELD_NAME"] = oAttGridColl[j].FieldName;

                                loDsSchemaSearch.Tables["INPUT_FILTER_FIELDS"].Rows.Add(oDrTempCriteria);


                                if (chkSearch.Checked && iMoreresults == 0)
                                {
                                    oDrTempCriteria = oDtTempFilter.NewRow();
                                    oDrTempCriteria["PROCESS_ID"] = ProcessId;
                                    oDrTempCriteria["FIELD_NAME"] = oAttGridColl[j].FieldName;

                                    oDtTempFilter.Rows.Add(oDrTempCriteria);
                                }
                            }
                        }
                    }
                    oAttGridColl = null;

                }
                #endregion

                // INPUT_MAIN holds the paging settings: the row count from the maximum-records box
                // and the page number worked out above.
                oDrTempCriteria = loDsSchemaSearch.Tables["INPUT_MAIN"].NewRow();

                oDrTempCriteria["PROCESS_ID"] = ProcessId;
                oDrTempCriteria["ROW_COUNT"] = nudMaxRecords.Value;
                oDrTempCriteria["PAGE_NUMBER"] = iPageCount;

                // SEARCH_PURPOSE is 1 for dashboard calls and 2 for non-workflow documents. If
                // both apply, 2 wins because it is written second.
                if(iIsCallFromDashboard==1)
                    oDrTempCriteria["SEARCH_PURPOSE"] = 1;

                if (bCalledForNonWFDocs)
                    oDrTempCriteria["SEARCH_PURPOSE"] = 2;


                loDsSchemaSearch.Tables["INPUT_MAIN"].Rows.Add(oDrTempCriteria);
                

                // The second request for a combined search is derived here, after INPUT_MAIN is
                // filled, so it shares the paging row with the first.
                if (chkSearch.Checked && iMoreresults == 0)
                {
                    DataRow[] oDrArgs = null;

                    // DataSet.Copy copies structure and data, so removing rows from oDsInp1 leaves
                    // loDsSchemaSearch unchanged.
                    oDsInp1 = loDsSchemaSearch.Copy();

                    if (oDtAttachmentCriteria != null && oDtAttachmentCriteria.Rows.Count > 0)
                    {
                        for (int k = 0; k < oDtAttachmentCriteria.Rows.Count; k++)
                        {
                            // Criteria rows whose FIELD_NAME equals an attachment option's FIELD
                            // are removed; this matches because the attachment rows had
                            // CRITERIA_FIELD_NAME defaulted from FIELD in the loop above.
                            oDrArgs = oDsInp1.Tables["INPUT_CRITERIA_DETAILS"].Select("FIELD_NAME='" + oDtAttachmentCriteria.Rows[k]["FIELD"].ToString() + "'");

                            if (oDrArgs != null && oDrArgs.Length != 0)
                            {
                                for (int j = 0; j < oDrArgs.Length; j++)
                                    oDsInp1.Tables["INPUT_CRITERIA_DETAILS"].Rows.Remove(oDrArgs[j]);
                            }
                        }

                    }

                    if (oDtTempFilter != null && oDtTempFilter.Rows.Count > 0)
                    {
                        for (int k = 0; k < oDtTempFilter.Rows.Count; k++)
                        {
                            // The attachment-only result columns recorded in oDtTempFilter are
                            // removed too, so the second request asks for the document columns
                            // only.
                            oDrArgs = oDsInp1.Tables["INPUT_FILTER_FIELDS"].Select("FIELD_NAME='" + oDtTempFilter.Rows[k]["FIELD_NAME"].ToString() + "'");

                            if (oDrArgs != null && oDrArgs.Length != 0)
                            {
                                for (int j = 0; j < oDrArgs.Length; j++)
                                    oDsInp1.Tables["INPUT_FILTER_FIELDS"].Rows.Remove(oDrArgs[j]);
                            }
                        }

                    }

                }

                // sSearchCondition joins the supplied order number, genealogy string, document
                // number and sheet number as N'...' equality tests with AND. For example, with
                // only a document number "D1" and a sheet "2" it becomes " DOC_NO= N'D1'  AND
                // SHEET_NO= N'2' ".
                string sSearchCondition = string.Empty;

                if (iIsCallFromDashboard != 1)
                {
                    if (!sOrderNumber_Supplied.Trim().Equals(""))
                        sSearchCondition = sSearchCondition + " ORDER_NO= N'" + oTools.CompileSQL(sOrderNumber_Supplied) + "' ";

                    if (!sGenealogyString.Trim().Equals(""))
                    {
                        if (sSearchCondition.Trim().Length > 0)
                            sSearchCondition += " AND ";

                        sSearchCondition = sSearchCondition + " GENEALOGY_STRING= N'" + oTools.CompileSQL(sGenealogyString) + "' ";
                    }

                    if (!DocumentNumber.Trim().Equals(string.Empty))
                    {
                        if (sSearchCondition.Trim().Length > 0)
                            sSearchCondition += " AND ";

                        sSearchCondition = sSearchCondition + " DOC_NO= N'" + oTools.CompileSQL(DocumentNumber) + "' ";
                    }

                    if (!sSheetNumber.Trim().Equals(string.Empty))
                    {
                        if (sSearchCondition.Trim().Length > 0)
                            sSearchCondition += " AND ";

                        sSearchCondition = sSearchCondition + " SHEET_NO= N'" + oTools.CompileSQL(sSheetNumber) + "' ";
                    }

                    // Calls from the CR or CN modules also require DOC_STATUS=3, the same code the
                    // status list above maps from "Released".
                    if (sFromModule == "CR" || sFromModule == "CN")
                    {
                        if (sSearchCondition.Trim().Length > 0)
                            sSearchCondition += " AND ";

                        sSearchCondition += " DOC_STATUS=3 ";
                    }
                }

                // Dashboard calls search synchronously and restrict the result to the ids in
                // sSelectedIDocIds; sSearchCondition is not used on this path.
                if (iIsCallFromDashboard == 1)
                {
                    oTools.iDocAsyncCallCount = iDocSearchAsyncCallCount;

                    iRetVal = (int)oSearch.ObjectSearch(ref loDsSchemaSearch, NucleusEnumerators.Search.SearchableObject.DOCUMENT, NucleusEnumerators.Search.SearchResultMode.PAGE_SEARCH, "IDOC_ID IN("+sSelectedIDocIds+")", ref oDs, ref sMsg);


                    if (iRetVal == -1)
                    {
                        bIsOperationFail = true;

                        System.Windows.Forms.MessageBox.Show(sMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                        return;
                    }

                    // The first result set is shown with the current search type, which is
                    // Attachments for a combined search.
                    ShowSearchResultsNuclues(oDs, string.Empty, eSearchType);

                    // For a combined first-page search, the stripped request runs next with an
                    // empty condition, and its results are shown as a content search.
                    if (chkSearch.Checked && iMoreresults == 0)
                    {
                        iRetVal = (int)oSearch.ObjectSearch(ref oDsInp1, NucleusEnumerators.Search.SearchableObject.DOCUMENT, NucleusEnumerators.Search.SearchResultMode.PAGE_SEARCH, string.Empty, ref oDs, ref sMsg);


                        if (iRetVal == -1)
                        {
                            bIsOperationFail = true;

                            System.Windows.Forms.MessageBox.Show(sMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                            return;
                        }

                        ShowSearchResultsNuclues(oDs, string.Empty, NucleusEnumerators.Document.SearchType.Content);
                    }

                    // bIsOperationFail is set even after a successful display, so the finally
                    // block resets the search counters and passes true to ManageControls.
                    bIsOperationFail = true;
                    return;
                }
                else if (ilsCallFromWrenchDocuments == 1)
                {
                    // Wrench-document calls also search synchronously but apply sSearchCondition,
                    // to the second request as well.
                    oTools.iDocAsyncCallCount = iDocSearchAsyncCallCount;

                    iRetVal = (int)oSearch.ObjectSearch(ref loDsSchemaSearch, NucleusEnumerators.Search.SearchableObject.DOCUMENT, NucleusEnumerators.Search.SearchResultMode.PAGE_SEARCH, sSearchCondition, ref oDs, ref sMsg);

                    if (iRetVal == -1)
                    {
                        bIsOperationFail = true;

                        System.Windows.Forms.MessageBox.Show(sMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                        return;
                    }

                    ShowSearchResultsNuclues(oDs, string.Empty, eSearchType);

                    if (chkSearch.Checked && iMoreresults == 0)
                    {
                        iRetVal = (int)oSearch.ObjectSearch(ref oDsInp1, NucleusEnumerators.Search.SearchableObject.DOCUMENT, NucleusEnumerators.Search.SearchResultMode.PAGE_SEARCH, sSearchCondition, ref oDs, ref sMsg);


                        if (iRetVal == -1)
                        {
                            bIsOperationFail = true;

                            System.Windows.Forms.MessageBox.Show(sMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                            return;
                        }

                        ShowSearchResultsNuclues(oDs, string.Empty, NucleusEnumerators.Document.SearchType.Content);
                    }

                    bIsOperationFail = true;
                    return;
                }
                else
                {
                    // The default path is asynchronous. The call count is copied to oTools and
                    // this form, which implements IDocumentSearch, is registered as
                    // oTools.oDocSearch before the search starts.
                    oTools.iDocAsyncCallCount = iDocSearchAsyncCallCount;
                    oTools.oDocSearch = null;
                    oTools.oDocSearch = this;

                    // ObjectSearchAsync receives the request and oDs by reference; no return value
                    // is checked here, and no results are shown in this method on this path.
                    oSearch.ObjectSearchAsync(ref loDsSchemaSearch, ref oDs, NucleusEnumerators.Search.SearchableObject.DOCUMENT, sSearchCondition, NucleusEnumerators.Search.SearchResultMode.PAGE_SEARCH, ref sMsg);

                    if (chkSearch.Checked && iMoreresults == 0)
                    {
                        // The second, stripped request of a combined search runs on a separate
                        // cSearch instance but with the same oDs reference.
                        oSearch1 = new cSearch(ref oTools);
                        oSearch1.ObjectSearchAsync(ref oDsInp1, ref oDs, NucleusEnumerators.Search.SearchableObject.DOCUMENT, sSearchCondition, NucleusEnumerators.Search.SearchResultMode.PAGE_SEARCH, ref sMsg);
                    }
                }
            }
            catch (Exception eX)
            {
                // Any exception in the steps above marks the search as failed and shows only the
                // exception message in a warning box.
                bIsOperationFail = true;

                System.Windows.Forms.MessageBox.Show(eX.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            finally
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                // After a failed or synchronous search, both search counters return to 0; after an
                // asynchronous start they keep their values, for example iSearchCount 2 for a
                // combined search.
                if (bIsOperationFail)
                {
                    iSearchCount = 0;
                    iSearchCountIncrement = 0;
                }

                // ManageControls runs on every exit path with the failure flag and the search type
                // in effect at that point.
                ManageControls(bIsOperationFail, eSearchType);
                // Local references to the documents, rows, tables and datasets are cleared before
                // the method returns.
                oDoc = null;
                oDoc1 = null;

                oDrs = null;
                oDr = null;

                oDtCriteria = null;
                oDtTempCriteria = null;

                drArgs = null;
                oDsInp = null;
                oDsPersLookup = null;


            }
        }
        #endregion
    }
}
