/*
 * Builds and starts the form's document search. Ticked criteria rows come from oDsLocal, or from
 * the oDsLocalMoreResults snapshot when iMoreresults asks for the next page, and each FIELD/VALUE
 * pair becomes a local filter value plus an entry in the readable sWCriteria summary. Dates are
 * reformatted and year-checked before any SQL is written. Two statements follow: a row query
 * capped by nudMaxRecords and a COUNT query over the same joins and filters. All joins go before
 * the fixed WHERE, and every later fragment starts with And. Dashboard and wrench-document calls
 * run them at once, while other calls pass them to a background thread.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Data.SqlTypes;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using System.Linq;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using static Shared.Enumerators.Document;

using Shared;
using WSecurity;
using WBizLogics;
using System.Threading;
using Lassalle.Flow;
using DevExpress.XtraGrid.Views.Grid;
using static Shared.Enumerators.ControlData;

namespace Document
{
    public partial class frmAdvancedSearch : System.Windows.Forms.Form, IDocumentSearch
    {

        /// <summary>
        /// Takes no arguments and returns nothing. Its inputs are the form's controls and fields,
        /// and its effects are the grid contents, sWCriteria, sDocSearch and shared search fields
        /// such as keywordSearchCriteria. It reads and writes WinForms controls directly, so it has
        /// to run on the UI thread that owns them, and only the query execution at the end is moved
        /// to another thread.
        /// </summary>
        private void SearchDocumentsOld()
        {
            // Holds return codes. GetPersonalFolderRules must return exactly 1 or the search
            // throws, and the synchronous GetData calls near the end show results only when their
            // value, cast to Int32, is positive.
            int iRet = -1;
            // Document-status selector that decides the DOC_STATUS filter. It is set to 5 before
            // the criteria are read, and a DOC_STATUS row maps Work In Progress to 0, Issued to 1,
            // Released to 3, Obsolete to 4 and <ALL> to 5. Every value except 5 adds an equality
            // test on DOC_INFO.DOC_STATUS.
            int iSql = 0;
            // Stays -1 unless a FILE_COMPOSITION row is present. Only the value 1 produces a
            // FILE_COMPOSITION condition. A row whose text does not parse leaves it at 0, because
            // TryParse writes 0 on failure, so such a row adds summary text but no filter.
            int iFileCompo = -1;
            // Upload-status mode taken from the ATTACHMENT_MODE row. At -1 there is no filter, 0
            // keeps files whose UPLOAD_STATUS is neither 0 nor 3, and 1 keeps files whose
            // UPLOAD_STATUS is 0 or 3.
            int iAttachmentStatus = -1;
            // Reply filter taken from the IS_REPLIED row. At -1 nothing is added, 1 keeps
            // correspondence that requires a reply and already has one recorded in
            // DOC_CORRESPONDENCE_DET, and 0 keeps correspondence that requires a reply and has
            // none recorded.
            int iIsReplied = -1;
            // Reused for several Select calls: first the ticked criteria rows, then the rows with
            // a non-empty VALUE, taken from either the working copy or the paging snapshot.
            DataRow[] oRows = null;
            DataRow oRow = null;
            // These three fields are shared with code outside this method and are cleared on every
            // run, so a keyword from an earlier search does not leak into this one.
            // keywordsearchJoinOperator is not reset with them. It is assigned below only when the
            // keyword contains a plus sign, and otherwise keeps whatever value the field already
            // holds.
            keywordSearchCriteria = string.Empty;
            anyCriteriaIncludedInNormalSearch = false;
            anyCriteriaIncludedInKeywordSearch = false;

            // Text criteria collected from the FIELD/VALUE rows. An empty string means the
            // criterion was not given, and each non-empty one later adds one And condition to
            // sWhereAdd.
            string sPartNumber1 = "";
            string sDocNumber1 = "";
            string sDocDescription1 = "";
            string sGenealogy1 = "";
            string sCateDesc1 = "";
            string sStatusCode1 = "";
            string sDescr1 = "";
            string sWorkflowTeam1 = "";
            string sDocumentOrigin1 = "";
            string sFileType1 = "";
            string sFileName1 = "";
            string sSheetSize1 = "";
            string sSheetNumber1 = "";
            string sProjectType1 = "";
            string sAreaCode1 = "";
            string sSystemCode1 = "";
            string sCusomerCode1 = "";
            string sCustomerName1 = "";
            string sCheckOutBy1 = "";
            // Date criteria such as these hold the reformatted text, not the raw input, and an
            // empty string means that bound is open. When both bounds of a pair are set the
            // condition becomes BETWEEN; when only one is set it becomes a single >= or <=
            // comparison.
            string sCheckOutStart1 = "";
            string sCheckOutEnd1 = "";
            string sCheckOutPC1 = "";
            string sLastEditedBy1 = "";
            string sLastEditedOnStart1 = "";
            string sLastEditedOnEnd1 = "";
            string sReleasedBy1 = "";
            string sReleasedOnStart1 = "";
            string sReleasedOnEnd1 = "";
            // Transmittal release bounds are kept apart from the release bounds above because they
            // filter DOC_INFO.RELEASED_ON, while the others filter DOC_INFO.APPROVED_ON.
            string sTransmittalReleasedOnStart1 = "";
            string sTransmittalReleasedOnEnd1 = "";

            // Created-on bounds follow the same start and end pairing as the other date criteria
            // and end up on DOC_INFO.CREATED_ON.
            string sCreatedBy1 = "";
            string sCreatedOnStart1 = "";
            string sCreatedOnEnd1 = "";
            // Contains-style flags use three states. "0" leaves the search unfiltered. "1" comes
            // from Yes and adds the CreateCriteaForAsciationStatus fragment for the matching
            // AssoicationStatus. "2" comes from No and adds the
            // CreateCriteaForAsciationStatusForNo fragment.
            string sContainsSpecterFiles1 = "0";
            string sContainsAttachments1 = "0";
            string sContainsClientComments1 = "0";
            string sContainsMarkups1 = "0";
            string sContainsComments1 = "0";

            // sMsg carries error text back from helper calls by reference. It becomes the message
            // of the exception thrown when loading the personal folders fails.
            string sMsg = "";
            // Filled by ValidateAndGenerateCustQuery. sCustSQL is appended together with
            // msSQLViewJoins in the Advanced views, and strAsciAssociationAddendum is used in the
            // other views. sCustWhere is appended after the built filters in both statements.
            string sCustSQL = "";
            string sCustWhere = "";
            string strAsciAssociationAddendum = string.Empty;
            // Row-cap text for the two database kinds. One of these two strings always stays empty
            // depending on oTools.DB_Type, so the cap is written either as TOP in the select list
            // or as a rownum condition among the WHERE terms.
            string strMaxRowSearchResultString = "";
            string strMaxRowSearchCondition = "";
            // Accumulates every optional filter. Each fragment starts with And because it is
            // appended after the fixed WHERE clause and its mandatory conditions.
            string sWhereAdd = "";
            // sRevision1 filters the internal revision by exact match. sRevisionNumber1, declared
            // further down, filters the user revision by prefix.
            string sRevision1 = "";
            // Holds the transmittal number after it has passed through CompileSQL. A non-empty
            // value adds the transmittal joins, two result columns and an exact-match filter.
            string sTransmittalRefNo = string.Empty;

            string sRevisionNumber1 = "";
            string sContainsSquadCheckComments1 = "0";

            // oTools.GetData takes an array of statements. This one-element array carries the
            // single statement that is run before the criteria are read.
            string[] sSQL = new string[1];

            // Mail criteria keep the VALUE text exactly as entered, without Trim, and are matched
            // by prefix against DOC_CORRESPONDENCE columns.
            string sMAIL_FROM1 = string.Empty;
            string sMAIL_TO1 = string.Empty;
            string sMAIL_CC1 = string.Empty;
            string sMAIL_RECEIPT_DATE1 = string.Empty;
            string sMAIL_SUBJECT1 = string.Empty;
            string sMAIL_BODY1 = string.Empty;

            // External reference numbers, matched as prefixes against the DOC_INFO columns of the
            // same names.
            string sClient_Doc_No = string.Empty;
            string sVendor_Doc_No = string.Empty;
            string sExt_Agency_Trn_No = string.Empty;
            string sExt_Agency_Trn_Rcpt_Date_From = string.Empty;

            string sExt_Agency_Trn_Rcpt_Date_To = string.Empty;

            // Obsolescence criteria filter DOC_INFO.OBSOLETE_BY by prefix and DOC_INFO.OBSOLETE_ON
            // by range.
            string sObsolete_By = string.Empty;
            string sObsolete_Date_From = string.Empty;
            string sObsolete_Date_To = string.Empty;

            string sEndOfLifeDateFrom = string.Empty;
            string sEndOfLifeDateTo = string.Empty;
            // Integer criteria use -1 for "not given". iDocType is compared with DocumentType
            // values when the filter is built, so the numbers assigned while reading rows have to
            // agree with that enum.
            int iOnlyCorrespondence = -1;
            int iDocType = -1;
            int iCorrespType = -1;
            // Empty when no RPLY_REQ row was read, and "1" or "0" otherwise. Only an empty value
            // skips the reply-required block completely.
            string sReplyRequired = string.Empty;
            // Correspondence reply dates. Receive-back and expected-reply values use a day-first
            // pattern with a 12-hour clock, while letter, issue, receipt and actual-reply values
            // use a year-first pattern.
            string sReceiveBackDateFromOut = string.Empty;
            string sReceiveBackDateToOut = string.Empty;

            string sExpectedReceiveDateFromOut = string.Empty;
            string sExpectedReceiveDateToOut = string.Empty;
            string sReplyExpectedFrom = string.Empty;
            string sReplyReceivedBy = string.Empty;
            string sLetterDateFrom = string.Empty;
            string sLetterDateTo = string.Empty;
            string sIssueReceiptDateFrom = string.Empty;
            string sIssueReceiptDateTo = string.Empty;
            string sReceiptDateFromOut = string.Empty;
            string sReceiptDateToOut = string.Empty;
            string sReplyReceiptDateFromOut = string.Empty;
            string sReplyReceiptDateToOut = string.Empty;
            string sRefNo = string.Empty;
            string sToBeRepliedBy = string.Empty;
            // Tail of the row query. Any keyword-match condition, the paging condition and the
            // ORDER BY clause are gathered here and appended last.
            string sOrderBy = string.Empty;
            // sTemp and sTempF are scratch strings. sTemp first carries the dashboard join and is
            // then overwritten with the document-type exclusion. sTempF carries the correspondence
            // visibility test.
            string sTemp = string.Empty;
            string sTempF = string.Empty;
            // sPersonalFolderRules holds the rule description of the chosen smart folder.
            // GetPersonalFolderRules turns it into sPMTempFCaption, the SQL text appended to the
            // WHERE of the folder subquery.
            string sPersonalFolderRules = string.Empty;
            string sPMTempFCaption = string.Empty;
            string sPFRulesMsg = string.Empty;

            // Form field that decides whether the smart-folder subquery is joined. It is cleared
            // on each run and set only when a PERSONAL_FOLDERS row resolves to a folder name.
            sDocPersonalFolder = string.Empty;

            // oDs receives results from the synchronous GetData calls or, on the threaded path,
            // the data set held by the worker object. oDsPfRules receives the output of the first
            // statement sent to GetData.
            DataSet oDs = new DataSet();
            DataSet oDsPf = new DataSet();
            DataSet oDsPfRules = new DataSet();
            DataSet oDsLocalFinal = new DataSet();
            DataRow[] oRowsResults = null;
            // Passed to EnableAll on every exit that reaches it. It becomes true only when the
            // user declines the empty-search prompt.
            bool bCancel = false;
            // The status text and wait cursor are set before the grid is cleared. The matching
            // oTools.Msg() call with no argument and the default cursor come after the try block.
            oTools.Msg(WMsg.MsgManager.GetMessage("M_17083"));
            Cursor.Current = Cursors.WaitCursor;
            DocumentBrand iViewRights = DocumentBrand.Blank;
            iViewRights = DocumentBrand.Vendor;

            // Holds the area-code join when an area code is given and stays empty otherwise.
            String strWhereAdd = String.Empty;

            isDocSearchInProgress = true;
            // The preview browser gets caption text from the message manager in place of any
            // document it showed before.
            webPreview.DocumentText = WMsg.MsgManager.GetCaptions("M_8297");

            try
            {

                // Detaching the grid first removes the old rows before the query is built and run.
                grdSR.DataSource = null;
                lblMessage.Text = WMsg.MsgManager.GetMessage("M_17083");
                lblMessage.Refresh();
                // Switches to the first results tab and moves focus to the property grid before
                // PostEditor runs. All of this happens before oDsLocal is committed and copied, so
                // the criteria read below reflect the grid as it stands after these calls.
                xTabSearchResults.SelectedTabPageIndex = 0;
                GCDocProperty.Focus();
                PostEditor();
                iSearchActive = 1;
                // Commits pending changes so that the row states in oDsLocal are settled before
                // its schema and ticked rows are copied.
                oDsLocal.AcceptChanges();

                // Clone copies only the table structure, giving an empty working set that receives
                // just the ticked criteria rows.
                DataSet oDsLocalTemp = oDsLocal.Clone();

                //Get only the checked OD_TYPE
                if (oDsLocal != null && oDsLocal.Tables.Count > 0)
                {

                    // ICHK=1 marks criteria the user ticked. Unticked rows never reach the search,
                    // even when they hold a VALUE.
                    oRows = oDsLocal.Tables[0].Select("ICHK=1");
                    // CopyToDataTable throws when given no rows, so the copy is attempted only
                    // when at least one criterion is ticked.
                    if (oRows.Length > 0)
                    {
                        DataTable oTable = new DataTable();
                        oTable = oRows.CopyToDataTable();
                        // Merging into the empty clone leaves oDsLocal untouched. Later steps,
                        // such as adding a PERSONAL_FOLDERS row, change only this copy.
                        oDsLocalTemp.Tables[0].Merge(oTable);
                    }
                }

                // When IsEmptySearch reports no criteria, the user is asked to confirm. The
                // question is skipped when chkSearch is ticked or when iIsCallFromDashboard is 1,
                // and the search then goes ahead unfiltered.
                if (IsEmptySearch())
                {
                    if (chkSearch.Checked == false)
                    {
                        if (iIsCallFromDashboard != 1)
                        {
                            // Both filter areas are disabled while the question is on screen.
                            // EnableAll brings them back on every exit path that reaches it.
                            DisableFilterForDocSearch();
                            DisableFilterForAttSearch();
                            // Button2, the No button, is the default, so pressing Enter cancels
                            // the unfiltered search.
                            if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7670"), 713016, false),
                                oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) ==
                                DialogResult.No)
                            {

                                // Declining cancels the search. bCancel is set, the status text is
                                // cleared, and the same tidy-up as at the end of the method runs
                                // before returning.
                                bCancel = true;
                                lblMessage.Text = string.Empty;
                                oTools.Msg();
                                Cursor.Current = Cursors.Default;
                                EnableAll(bCancel);
                                return;
                            }
                        }
                    }
                }

                // A content search needs at least one row in oDsContent. Without one the search
                // stops here with a warning; the IDOC_ID list near the end is built from that
                // table.
                if (isContentSearch && (oDsContent == null || oDsContent.Tables.Count < 1 || oDsContent.Tables[0].Rows.Count < 1))
                {
                    DisableFilterForDocSearch();
                    DisableFilterForAttSearch();
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3206"), 713032, true), oTools.ApplicationName,
                                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    oTools.Msg();
                    Cursor.Current = Cursors.Default;
                    EnableAll(bCancel);
                    return;
                }

                // When more results are requested and ContrlStatus is false, the default result
                // count is reloaded. Otherwise ContrlStatus is reset to false, so the next such
                // request takes the reload branch.
                if (bIsMoreSearch && !ContrlStatus)
                {
                    Load_DefaultNumberOfSearchResults();
                }
                else
                {
                    ContrlStatus = false;
                }


                // Runs a trivial SELECT 1 through GetData into oDsPfRules. Like every statement
                // sent to GetData in this method, the text carries the leading "*, " prefix.
                sSQL[0] = "*, SELECT 1";

                oTools.GetData(oTools.Native, sSQL, ref oDsPfRules, ref sMsg);
                // sMsg is cleared because GetAllPersonalFoldersAndRules and the final GetData
                // calls reuse the same variable, and a message left here must not be reported as
                // theirs.
                sMsg = string.Empty;


                #region Document Status Filter

                string sDocStatusFilter = string.Empty;
                // Document data filter by required type preferences for Correspondence
                if (eCorrespondenceDisplayMode != 0)
                {
                    // A non-zero eCorrespondenceDisplayMode narrows results by DOC_TYPE: External
                    // excludes correspondence, and any other non-zero mode keeps only
                    // correspondence. The fragment is stored here and joins sWhereAdd with the
                    // other filters later.
                    if (eCorrespondenceDisplayMode == CorrespondenceDisplayMode.External)
                        sDocStatusFilter = " AND DOC_TYPE <> " + (Int32)DocumentType.Correspondence + " ";
                    else
                        sDocStatusFilter = " AND DOC_TYPE = " + (Int32)DocumentType.Correspondence + " ";
                }
                #endregion

                // The row cap follows the database type. For a cap of 500, Oracle gets " AND
                // rownum <= 500 " among the WHERE terms and an empty select prefix. Other
                // databases get " TOP 500 " right after SELECT DISTINCT and no WHERE condition.
                if (oTools.DB_Type == DatabaseType.Oracle)
                {
                    strMaxRowSearchResultString = "";
                    strMaxRowSearchCondition = " AND rownum <= " + System.Convert.ToInt32(nudMaxRecords.Value) + " ";
                }
                else
                {
                    strMaxRowSearchResultString = " TOP " + System.Convert.ToInt32(nudMaxRecords.Value) + " ";
                    strMaxRowSearchCondition = "";
                }

                // Fills the three custom-query strings by reference, passing false as the last
                // argument. Their values are used only when the statements are assembled further
                // down.
                ValidateAndGenerateCustQuery(ref strAsciAssociationAddendum, ref sCustWhere, ref sCustSQL, false);

                // Resets the status selector to 5, which adds no DOC_STATUS condition unless a
                // DOC_STATUS row says otherwise.
                iSql = 5;
                // On a fresh search, where iMoreresults is 0, the working criteria are saved as
                // oDsLocalMoreResults. A later request for more results reads that snapshot
                // instead of the grid, so paging keeps the original criteria even if the user has
                // since edited them.
                if (iMoreresults == 0)
                {
                    oDsLocalTemp.AcceptChanges();
                    oDsLocalMoreResults = null;
                    oDsLocalMoreResults = oDsLocalTemp.Clone();
                    oDsLocalMoreResults = oDsLocalTemp.Copy();
                    oDsLocalMoreResults.AcceptChanges();
                }

                // sWCriteria is rebuilt from scratch as a semicolon-separated summary, for example
                // "Document number=AB;File Type=dwg;", describing the criteria in use.
                sWCriteria = string.Empty;


                if (iMoreresults == 0)
                {

                    // With blShowPersonalFolderOnly set, a PERSONAL_FOLDERS criterion is forced. A
                    // row with VALUE ALL is added when none exists, and an existing row with a
                    // blank VALUE is set to ALL.
                    if (oTools.blShowPersonalFolderOnly == true)
                    {
                        if (oDsLocalTemp.Tables[0].Select("FIELD = 'PERSONAL_FOLDERS'").Length < 1)
                        {
                            // The new row sets only FIELD and VALUE. Its other columns, ICHK
                            // included, take the defaults defined by the table schema.
                            oRow = oDsLocalTemp.Tables[0].NewRow();
                            oRow["FIELD"] = "PERSONAL_FOLDERS";
                            oRow["VALUE"] = "ALL";
                            oDsLocalTemp.Tables[0].Rows.Add(oRow);
                        }

                        // Select is evaluated three times here. Each call returns the live
                        // matching rows, so the assignment changes the row held in oDsLocalTemp
                        // itself.
                        if (oDsLocalTemp.Tables[0].Select("FIELD = 'PERSONAL_FOLDERS'").Length > 0 &&
                            oDsLocalTemp.Tables[0].Select("FIELD = 'PERSONAL_FOLDERS'")[0]["VALUE"].ToString().Trim().Length < 1)
                            oDsLocalTemp.Tables[0].Select("FIELD = 'PERSONAL_FOLDERS'")[0]["VALUE"] = "ALL";
                    }


                    // Only ticked rows with a non-null, non-empty VALUE are read. The filter runs
                    // inside the DataTable, so a VALUE made only of spaces still passes here and
                    // is dropped by the Trim check inside the loop.
                    oRows = oDsLocalTemp.Tables[0].Select("ICHK=1 and VALUE is not null and VALUE<>'' ");
                    if (oRows != null)
                    {
                        if (oRows.Length > 0)
                        {

                            // Rows are handled in table order. If the same FIELD appears twice,
                            // the later row overwrites the variable, while both rows add text to
                            // sWCriteria.
                            for (int i = 0; i < oRows.Length; i++)
                            {

                                oRow = oRows[i];

                                if (oRow["VALUE"].ToString().Trim() != "")
                                {

                                    // Each FIELD key is compared after Trim and must match
                                    // exactly, case included. A key that matches none of the
                                    // branches is ignored without error.
                                    if (oRow["FIELD"].ToString().Trim().Equals("FULLTEXTSEARCH"))
                                    {
                                        // The keyword row turns on the full-text joins and the
                                        // keyword-match test instead of adding a normal filter.
                                        anyCriteriaIncludedInKeywordSearch = true;
                                        keywordSearchCriteria = oRow["VALUE"].ToString().Trim();
                                        if (keywordSearchCriteria.Contains("+"))
                                        {
                                            // A plus sign becomes a space and selects
                                            // FREETEXTTABLE, and % becomes *. For example,
                                            // "pump+valve%" ends up as "pump valve*".
                                            keywordSearchCriteria = keywordSearchCriteria.Replace("+", " ");
                                            keywordsearchJoinOperator = "FREETEXTTABLE";
                                        }

                                        if (keywordSearchCriteria.Contains("%"))
                                        {
                                            keywordSearchCriteria = keywordSearchCriteria.Replace("%", "*");
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("DOC_NO"))
                                    {
                                        // The document number is later matched as a prefix, so
                                        // "AB-1" finds AB-1, AB-10 and AB-100.
                                        sDocNumber1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Document number=" + sDocNumber1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("REVISION_NO"))
                                    {
                                        // The internal revision is matched exactly against
                                        // DOC_INFO.REV_NO_VALUE, not as a prefix.
                                        sRevision1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Internal Revision Number=" + sRevision1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("DOC_DESCRIPTION"))
                                    {
                                        // The description is prefix-matched, and the value also
                                        // passes through oTools.CompileValueFilter, as the
                                        // document number does.
                                        sDocDescription1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Document Description=" + sDocDescription1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("GENO_KEY"))
                                    {
                                        // The typed genealogy text only decides whether a
                                        // genealogy filter is added. Which filter is used depends
                                        // on iSelectedIndex, iGeno and sGenealogyString when the
                                        // WHERE is built.
                                        sGenealogy1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Document Genealogy=" + sGenealogy1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CATE_DESC"))
                                    {
                                        // Stored without adding anything to sWCriteria.
                                        sCateDesc1 = oRow["VALUE"].ToString().Trim();
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("STATUS_CODE"))
                                    {
                                        // Later matched as a prefix of the project's own lifecycle
                                        // description when one exists, and of the general
                                        // description otherwise.
                                        sStatusCode1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Lifecycle Status=" + sStatusCode1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("DESCR"))
                                    {
                                        sDescr1 = oRow["VALUE"].ToString().Trim();
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("WF_TEAM_ID"))
                                    {
                                        // Only recorded in the summary. The workflow-team filter
                                        // itself is driven by the iCriteria_WF_Team_Id field.
                                        sWorkflowTeam1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Workflow Team=" + sWorkflowTeam1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CODE"))
                                    {
                                        // Later matched as a prefix of DOC_ORG_MSTR.CODE.
                                        sDocumentOrigin1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Document Origin=" + sDocumentOrigin1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("DOC_STATUS"))
                                    {
                                        // Status words must match exactly as written. Any other
                                        // text leaves iSql at its current value and adds no
                                        // summary entry.
                                        if (oRow["VALUE"].ToString().Trim().Equals("Work In Progress"))
                                        {
                                            iSql = 0;
                                            sWCriteria += "Document Status= Work In Progress;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("Issued"))
                                        {
                                            iSql = 1;
                                            sWCriteria += "Document Status= Issued;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("Released"))
                                        {
                                            iSql = 3;
                                            sWCriteria += "Document Status= Released;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("Obsolete"))
                                        {
                                            iSql = 4;
                                            sWCriteria += "Document Status= Obsolete;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("<ALL>"))
                                        {
                                            // <ALL> is recorded in the summary and leaves status
                                            // unfiltered.
                                            iSql = 5;
                                            sWCriteria += "Document Status= <ALL>;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            iSql = 5;
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("FILE_TYPE"))
                                    {
                                        // The file type is prefix-matched against
                                        // FILE_INDEX.FILE_TYPE.
                                        sFileType1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "File Type=" + sFileType1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("FILE_COMPOSITION"))
                                    {

                                        // The parsed number, not the text, decides the filter. In
                                        // this loop the summary says Yes whenever the row is
                                        // present.
                                        Int32.TryParse(oRow["VALUE"].ToString(), out iFileCompo);
                                        sWCriteria += "Search For Folders=Yes;";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("ORIGINAL_F_NAME"))
                                    {
                                        // The file name is prefix-matched against
                                        // FILE_INDEX.ORIGINAL_F_NAME.
                                        sFileName1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "File Name=" + sFileName1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("SHT_DESC"))
                                    {
                                        // The sheet size is matched against the description in
                                        // DOC_SIZE_MSTR.SHT_DESC, not against the stored size
                                        // code.
                                        sSheetSize1 = oRow["VALUE"].ToString().Trim().Trim();
                                        sWCriteria = sWCriteria + "Sheet Size=" + sSheetSize1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Equals("SHEET_NO"))
                                    {
                                        // This key and a few others, such as ORDER_NO and
                                        // COUT_START, are compared without Trim on FIELD, so a
                                        // padded key would not match them.
                                        sSheetNumber1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Sheet Number=" + sSheetNumber1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Equals("ORDER_NO"))
                                    {
                                        // sProjID1 is a form field, not a local, so it is not
                                        // cleared at the start. It also feeds the correspondence
                                        // restriction used when adding documents. A value of NONE,
                                        // in any case, matches documents without a project.
                                        sProjID1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Project ID=" + sProjID1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("ORDER_TYPE_DESC"))
                                    {
                                        // Prefix-matched against ORDER_TYPE_MSTR.ORDER_TYPE_DESC.
                                        sProjectType1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Project Type=" + sProjectType1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("AREACODE_ID"))
                                    {
                                        // The area code never becomes a WHERE condition. Instead
                                        // it adds an INNER JOIN on WBS objects whose area code
                                        // starts with this text.
                                        sAreaCode1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Area Code=" + sAreaCode1 + ";";

                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("GROUP_CODE"))
                                    {
                                        // Later matched against GROUP_CODE from the STRUC derived
                                        // table.
                                        sSystemCode1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "System Code=" + sSystemCode1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CUSTOMER_CODE"))
                                    {
                                        // Customer code and name are prefix-matched against
                                        // CUSTOMER_MSTR, which is reached through the document's
                                        // project.
                                        sCusomerCode1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Customer Code=" + sCusomerCode1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("NAME"))
                                    {
                                        sCustomerName1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Customer Name=" + sCustomerName1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("COUT_BY"))
                                    {
                                        // Check-out user and check-out PC are prefix-matched
                                        // against FILE_INDEX, so these criteria look at the file
                                        // record rather than the document.
                                        sCheckOutBy1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Check out by=" + sCheckOutBy1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Equals("COUT_START"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            // Convert.ToDateTime parses with the current culture
                                            // and throws on unreadable text, which ends the search
                                            // through the catch block. The value is rewritten with
                                            // en-US formatting as four-digit year, two-digit month
                                            // and day, and 24-hour time.
                                            sCheckOutStart1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            // The summary keeps what the user typed, while the SQL
                                            // uses the reformatted value.
                                            sWCriteria = sWCriteria + "Check out Start=" + oRow["VALUE"].ToString().Trim() + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("COUT_END"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            // End bound of the check-out range. When the start is
                                            // empty it becomes a single <= test on
                                            // FILE_INDEX.COUT_ON.
                                            sCheckOutEnd1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Check out End=" + oRow["VALUE"].ToString().Trim() + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("COUT_MCID"))
                                    {
                                        sCheckOutPC1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Check out PC=" + sCheckOutPC1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("LAST_CHECKED_IN_BY"))
                                    {
                                        // Prefix-matched against DOC_INFO.LAST_EDITED_BY.
                                        sLastEditedBy1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Last Edited/Checked in By=" + sLastEditedBy1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Equals("LAST_CHECKED_IN_ON"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            // Lower bound for DOC_INFO.LAST_EDITED_ON. The
                                            // LAST_CHECKED_IN_END row supplies the upper bound.
                                            sLastEditedOnStart1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Last Edited/Checked in Start=" + oRow["VALUE"].ToString().Trim() + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("LAST_CHECKED_IN_END"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            sLastEditedOnEnd1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Last Edited/Checked in End=" + oRow["VALUE"].ToString().Trim() + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("RELEASED_BY"))
                                    {
                                        // The summary calls this a transmittal release, but the
                                        // value is prefix-matched against DOC_INFO.RELEASED_BY.
                                        sReleasedBy1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Last Transmittal Released By=" + sReleasedBy1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("RELEASED_START"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            // RELEASED_START and RELEASED_END filter
                                            // DOC_INFO.APPROVED_ON. The TRANSMITTAL_RELEASED pair
                                            // below filters DOC_INFO.RELEASED_ON.
                                            sReleasedOnStart1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Released Start=" + oRow["VALUE"].ToString().Trim() + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("RELEASED_END"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            sReleasedOnEnd1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Released End=" + oRow["VALUE"].ToString().Trim() + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("TRANSMITTAL_RELEASED_START"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            // Transmittal release bounds are parsed and
                                            // reformatted like the other dates.
                                            sTransmittalReleasedOnStart1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Last Transmittal Released Start=" + oRow["VALUE"].ToString().Trim() + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("TRANSMITTAL_RELEASED_END"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            sTransmittalReleasedOnEnd1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Last Transmittal Released End=" + oRow["VALUE"].ToString().Trim() + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("TRANSMITTAL_REF_NO"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Length > 0)
                                        {
                                            // Passed through oTools.CompileSQL as soon as it is
                                            // read. It is later placed unchanged in an exact
                                            // TM.TRANS_REF_NO comparison, and its presence adds
                                            // the transmittal joins and two result columns.
                                            sTransmittalRefNo = oTools.CompileSQL(oRow["VALUE"].ToString().Trim());
                                            sWCriteria = sWCriteria + "Transmittal No = " + oRow["VALUE"].ToString().Trim() + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CREATED_BY"))
                                    {
                                        // Prefix-matched against DOC_INFO.CREATED_BY.
                                        sCreatedBy1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Created By=" + sCreatedBy1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CREATED_START"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            // The created-on bounds filter DOC_INFO.CREATED_ON.
                                            sCreatedOnStart1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Created Start=" + oRow["VALUE"].ToString().Trim() + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CREATED_END"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            sCreatedOnEnd1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Created End=" + oRow["VALUE"].ToString().Trim() + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CONTAINS_SPECTER"))
                                    {
                                        // Only the exact words Yes and No change the flag. Any
                                        // other value leaves it at "0" and adds no summary text,
                                        // and the same rule holds for the other CONTAINS rows.
                                        if (oRow["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                        {
                                            sContainsSpecterFiles1 = "1";
                                            sWCriteria += "Contains Specter Files=Yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Trim().Equals("No"))
                                        {
                                            sContainsSpecterFiles1 = "2";
                                            sWCriteria += "Contains Specter Files=No;";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CONTAINS_ATTACHMENT"))
                                    {
                                        // Yes here filters on the Attachments association status,
                                        // which the summary labels as related files.
                                        if (oRow["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                        {
                                            sContainsAttachments1 = "1";
                                            sWCriteria += "Contains Related Files=Yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Trim().Equals("No"))
                                        {
                                            sContainsAttachments1 = "2";
                                            sWCriteria += "Contains Related Files=No;";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CONTAINS_CLIENT_COMMENT"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                        {
                                            sContainsClientComments1 = "1";
                                            sWCriteria += "Contains Client Comments=Yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Trim().Equals("No"))
                                        {
                                            sContainsClientComments1 = "2";
                                            sWCriteria += "Contains Client Comments=No;";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CONTAINS_MARKUP"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                        {
                                            sContainsMarkups1 = "1";
                                            sWCriteria += "Contains Markups=Yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Trim().Equals("No"))
                                        {
                                            sContainsMarkups1 = "2";
                                            sWCriteria += "Contains Markups=No;";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CONTAINS_COMMENT"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                        {
                                            sContainsComments1 = "1";
                                            sWCriteria += "Contains Comments=Yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Trim().Equals("No"))
                                        {
                                            sContainsComments1 = "2";
                                            sWCriteria += "Contains Comments=No;";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("PART_NO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // The part number is prefix-matched against
                                            // PART_MASTER.PART_NO through the PD and PM joins.
                                            sPartNumber1 = oRow["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Part Number=" + sPartNumber1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CONTAINS_SQUADCHECK"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                        {
                                            sContainsSquadCheckComments1 = "1";
                                            sWCriteria += "Contains Squad Check Comments=Yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Trim().Equals("No"))
                                        {
                                            sContainsSquadCheckComments1 = "2";
                                            sWCriteria += "Contains Squad Check Comments=No;";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("LCS_USER_REV_NO"))
                                    {
                                        // The revision number is matched against the user
                                        // revision, and against the internal revision only for
                                        // documents that have no user revision.
                                        sRevisionNumber1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Revision Number=" + sRevisionNumber1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("ATTACHMENT_MODE"))
                                    {
                                        // A blank or null mode resets the status to -1 but still
                                        // adds "Attachment Mode=-1;" to the summary.
                                        if (oRow["VALUE"] == DBNull.Value)
                                        {
                                            iAttachmentStatus = -1;
                                            sWCriteria = sWCriteria + "Attachment Mode=" + iAttachmentStatus.ToString() + ";";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            iAttachmentStatus = -1;
                                            sWCriteria = sWCriteria + "Attachment Mode=" + iAttachmentStatus.ToString() + ";";
                                        }
                                        else
                                        {
                                            // The mode text is compared with the sATTACHMENT_MODE
                                            // constants. Text that matches none of them leaves
                                            // iAttachmentStatus unchanged and adds nothing to the
                                            // summary.
                                            switch (oRow["VALUE"].ToString().Trim())
                                            {
                                                case sATTACHMENT_MODE_ALLTYPES:
                                                    sWCriteria += "Attachment Mode=<ALL Types>;";
                                                    iAttachmentStatus = -1;
                                                    break;
                                                case sATTACHMENT_MODE_ELECTRONIC:
                                                    sWCriteria += "Attachment Mode=With Physical File;";
                                                    iAttachmentStatus = 0;
                                                    break;
                                                case sATTACHMENT_MODE_MANUVAL:
                                                    sWCriteria += "Attachment Mode=Without Physical File;";
                                                    iAttachmentStatus = 1;
                                                    break;

                                            }
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("MAIL_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // The emptiness test uses the trimmed value, but the
                                            // stored criterion keeps the original spacing.
                                            sMAIL_FROM1 = oRow["VALUE"].ToString();
                                            sWCriteria = sWCriteria + "From=" + sMAIL_FROM1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("MAIL_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sMAIL_TO1 = oRow["VALUE"].ToString();
                                            sWCriteria = sWCriteria + "To=" + sMAIL_TO1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("MAIL_CC"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sMAIL_CC1 = oRow["VALUE"].ToString();
                                            sWCriteria = sWCriteria + "CC=" + sMAIL_CC1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("MAIL_RECEIPT_DATE"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // Reformatted as day, abbreviated month, year and
                                            // 12-hour time. It is later parsed back and compared
                                            // by whole day only, through CONVERT style 106 on the
                                            // database side.
                                            sMAIL_RECEIPT_DATE1 = Convert.ToDateTime(oRow["VALUE"].ToString()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Received Date=" + oRow["VALUE"].ToString().Trim() + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("MAIL_SUBJECT"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // Subject and body are prefix matches, so the text has
                                            // to match from the first character of the stored
                                            // value.
                                            sMAIL_SUBJECT1 = oRow["VALUE"].ToString();
                                            sWCriteria = sWCriteria + "Subject=" + sMAIL_SUBJECT1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("MAIL_BODY"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sMAIL_BODY1 = oRow["VALUE"].ToString();
                                            sWCriteria = sWCriteria + "Body=" + sMAIL_BODY1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CLIENT_DOC_NO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // Client and vendor numbers are prefix-matched against
                                            // DOC_INFO and also pass through
                                            // oTools.CompileValueFilter, as the document number
                                            // does.
                                            sClient_Doc_No = oRow["VALUE"].ToString();
                                            sWCriteria = sWCriteria + "Client Document Number=" + sClient_Doc_No + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("VENDOR_DOC_NO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sVendor_Doc_No = oRow["VALUE"].ToString();
                                            sWCriteria = sWCriteria + "Vendor Document Number=" + sVendor_Doc_No + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("EXT_AGENCY_TRN_NO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // Prefix-matched against DOC_INFO.EXT_AGENCY_TRN_NO.
                                            sExt_Agency_Trn_No = oRow["VALUE"].ToString();
                                            sWCriteria = sWCriteria + "Contractor Transmittal Number=" + sExt_Agency_Trn_No + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("EXT_AGENCY_TRN_RCPT_DATE_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // Contractor transmittal dates put the four-digit year
                                            // first and an abbreviated month name in the middle.
                                            // The same text goes into both the summary and the SQL
                                            // literal.
                                            sExt_Agency_Trn_Rcpt_Date_From = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Contractor Transmittal Date(From)=" + sExt_Agency_Trn_Rcpt_Date_From + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("EXT_AGENCY_TRN_RCPT_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sExt_Agency_Trn_Rcpt_Date_To = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Contractor Transmittal Date(To)=" + sExt_Agency_Trn_Rcpt_Date_To + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("OBSOLETE_BY"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // Prefix-matched against DOC_INFO.OBSOLETE_BY.
                                            sObsolete_By = oRow["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Obsolete By=" + sObsolete_By + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("OBSOLETE_DATE_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // Lower bound for DOC_INFO.OBSOLETE_ON.
                                            sObsolete_Date_From = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Obsolete Date(From=" + sObsolete_Date_From + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("OBSOLETE_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sObsolete_Date_To = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Obsolete Date (To)=" + sObsolete_Date_To + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("END_OF_LIFE_DATE_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // Bounds for DOC_INFO.END_OF_LIFE, reformatted with
                                            // the year-first numeric pattern.
                                            sEndOfLifeDateFrom = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "End Of Life Date(From)=" + sEndOfLifeDateFrom + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("END_OF_LIFE_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sEndOfLifeDateTo = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "End Of Life Date(To)=" + sEndOfLifeDateTo + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("ONLY_CORRESPONDENCE"))
                                    {
                                        // "1" restricts the results to correspondence. "0" is
                                        // recorded but adds no condition.
                                        if (oRow["VALUE"].ToString().Trim().Equals("1"))
                                        {
                                            iOnlyCorrespondence = 1;
                                            sWCriteria += "Search only Correspondence=Yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("0"))
                                        {
                                            iOnlyCorrespondence = 0;
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("DOC_TYPE"))
                                    {
                                        // Document type labels become the numbers 1, 3, 2 and 5,
                                        // or 0 for <ALL>. The filter compares these with the
                                        // DocumentType enum, so they must agree with its values
                                        // for a label to produce a condition.
                                        if (oRow["VALUE"].ToString().Trim().Equals("Main Document"))
                                        {
                                            iDocType = 1;
                                            sWCriteria += "Document Type= Main Document;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("Squad Check Comment"))
                                        {
                                            iDocType = 3;
                                            sWCriteria += "Document Type= Squad Check Comment;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("Correspondence"))
                                        {
                                            iDocType = 2;
                                            sWCriteria += "Document Type= Correspondence;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("Client Comment"))
                                        {
                                            iDocType = 5;
                                            sWCriteria += "Document Type= Client Comment;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("<ALL>"))
                                        {
                                            // <ALL> becomes 0, which later allows the four listed
                                            // document types together.
                                            iDocType = 0;
                                            sWCriteria += "Document Type= <ALL>;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            iDocType = -1;
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CORRESPONDENCE_TYPE"))
                                    {
                                        // Incoming and Outgoing map to MAIL_DIRECTION 0 and 1.
                                        // <ALL> maps to 2, which restricts to correspondence
                                        // without testing direction. Outgoing also suppresses the
                                        // to-be-replied-by and receipt-date filters.
                                        if (oRow["VALUE"].ToString().Trim().Equals("Incoming"))
                                        {
                                            iCorrespType = 0;
                                            sWCriteria += "Correspondence Type=Incoming;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("Outgoing"))
                                        {
                                            iCorrespType = 1;
                                            sWCriteria += "Correspondence Type=Outgoing;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("<ALL>"))
                                        {
                                            iCorrespType = 2;
                                            sWCriteria += "Correspondence Type=<ALL>;";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("RPLY_REQ"))
                                    {
                                        // Reply required is stored as text. "0" is kept so the
                                        // reply-required block still runs when expected-reply
                                        // dates are given.
                                        if (oRow["VALUE"].ToString().Trim().Equals("1"))
                                        {
                                            sReplyRequired = "1";
                                            sWCriteria += "Reply Required=yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("0"))
                                        {
                                            sReplyRequired = "0";
                                        }

                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("RPLY_EXP_DATE_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // Receive-back dates are reformatted as day,
                                            // abbreviated month, year and 12-hour time, and filter
                                            // EXPECTED_REPLY_RECEIPT_DATE.
                                            sReceiveBackDateFromOut = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Receive Back Date (From)=" + sReceiveBackDateFromOut + ";";
                                        }

                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("RPLY_EXP_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sReceiveBackDateToOut = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Receive Back Date (To)=" + sReceiveBackDateToOut + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("EXPT_REPLAY_DATE_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // Expected-reply dates filter
                                            // DOC_CORRESPONDENCE.EXPECTED_REPLY_DATE. If an
                                            // RPLY_REQ row was also read, setting any of these
                                            // four reply dates forces REPLY_REQUIRED = 1.
                                            sExpectedReceiveDateFromOut = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Expected Reply (From)=" + sExpectedReceiveDateFromOut + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("EXPT_REPLAY_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sExpectedReceiveDateToOut = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Expected Reply (To)=" + sExpectedReceiveDateToOut + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("REPLAY_EXPECTED_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // Prefix-matched against
                                            // DOC_CORRESPONDENCE.REPLAY_EXPECTED_FROM.
                                            sReplyExpectedFrom = oRow["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Reply Expected From=" + sReplyExpectedFrom + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("REPLY_RECEIVED_BY"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // Prefix-matched against
                                            // DOC_CORRESPONDENCE.REPLY_RECEIVED_BY.
                                            sReplyReceivedBy = oRow["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Reply to be Received By=" + sReplyReceivedBy + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("LETTER_DATE_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // Letter dates use the year, abbreviated month and day
                                            // pattern, and bound DOC_CORRESPONDENCE.LETTER_DATE.
                                            sLetterDateFrom = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Letter Date(From)=" + sLetterDateFrom + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("LETTER_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sLetterDateTo = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Letter Date (To)=" + sLetterDateTo + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("ISSUE_RECEIPT_DATE_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // Issue dates bound
                                            // DOC_CORRESPONDENCE.CORR_ISSUE_DATE.
                                            sIssueReceiptDateFrom = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Issue Date (From)=" + sIssueReceiptDateFrom + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("ISSUE_RECEIPT_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sIssueReceiptDateTo = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Issue Date (To)=" + sIssueReceiptDateTo + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("RECEIPT_DATE_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // Receipt dates bound
                                            // DOC_CORRESPONDENCE.CORR_RECEIPT_DATE, except for
                                            // Outgoing correspondence.
                                            sReceiptDateFromOut = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Receipt Date (From)=" + sReceiptDateFromOut + ";";
                                        }

                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("RECEIPT_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sReceiptDateToOut = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Receipt Date (To)=" + sReceiptDateToOut + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("REPLAY_RECEIPT_DATE_FROM"))
                                    {

                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // Actual reply dates bound
                                            // DOC_CORRESPONDENCE.REPLAY_RECEIPT_DATE.
                                            sReplyReceiptDateFromOut = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Actual Reply Date(From)=" + sReplyReceiptDateFromOut + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("REPLAY_RECEIPT_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sReplyReceiptDateToOut = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Actual Reply Date(To)=" + sReplyReceiptDateToOut + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("IS_REPLIED"))
                                    {
                                        // Yes and No set iIsReplied to 1 and 0. Both values also
                                        // require REPLY_REQUIRED=1 in the filter.
                                        if (oRow["VALUE"].ToString().Trim().Equals("Yes"))
                                        {
                                            iIsReplied = 1;
                                            sWCriteria += "Replied= Yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("No"))
                                        {
                                            iIsReplied = 0;
                                            sWCriteria += "Replied= No;";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CORRESPONDENCE_REF_NO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // The reference number is matched exactly against the
                                            // DOC_NO of another correspondence document, whose
                                            // CORR_ID must be the parent of the matched rows.
                                            sRefNo = oRow["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Correspondence Reference Number=" + sRefNo + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("TO_BE_REPLIED_BY"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // Prefix-matched, unless the correspondence type is
                                            // Outgoing.
                                            sToBeRepliedBy = oRow["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "To Be Replied By=" + sToBeRepliedBy + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("PERSONAL_FOLDERS"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            // An explicit folder id list other than "0" is looked
                                            // up in oDsPersonalFolder to get the rule description
                                            // and folder name.
                                            if (sPersonalFolderId.Trim().Length > 0 && !sPersonalFolderId.Trim().Equals("0"))
                                            {
                                                // sPersonalFolderId is placed inside an IN list, so
                                                // it holds one id or several ids separated by
                                                // commas.
                                                oRowsResults = oDsPersonalFolder.Tables[0].Select("FOLDER_ID IN  (" + sPersonalFolderId + ")");
                                                if (oRowsResults.Length > 0)
                                                {
                                                    // Only the first matching folder row is used, even
                                                    // when the id list names several folders.
                                                    sPersonalFolderRules = oRowsResults[0]["RULE_DESC"].ToString();
                                                    sDocPersonalFolder = oRowsResults[0]["FOLDER_NAME"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                // Without an id, GetAllPersonalFoldersAndRules fills
                                                // the folder name, rules and id by reference. A
                                                // negative return aborts the search with its message
                                                // through the catch block.
                                                if (GetAllPersonalFoldersAndRules(ref sDocPersonalFolder, ref sPersonalFolderRules, ref sPersonalFolderId, ref sMsg) < 0)
                                                    throw (new Exception(sMsg));
                                            }

                                            // The folder name goes into the summary only when one
                                            // was found. An empty name also means the folder
                                            // subquery is not joined later.
                                            if (sDocPersonalFolder.Length > 0)
                                                sWCriteria = sWCriteria + "Smart Folders=" + sDocPersonalFolder + ";";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Paging path. The saved snapshot supplies the criteria, so the next page is
                    // filtered like the first. Its branches mirror the first loop and must be kept
                    // in step with it when a criterion is added or changed.
                    oRows = oDsLocalMoreResults.Tables[0].Select("ICHK=1 and VALUE is not null and VALUE<>'' ");
                    if (oRows != null)
                    {
                        if (oRows.Length > 0)
                        {

                            for (int i = 0; i < oRows.Length; i++)
                            {

                                oRow = oRows[i];

                                if (oRow["VALUE"].ToString().Trim() != "")
                                {

                                    if (oRow["FIELD"].ToString().Trim().Equals("FULLTEXTSEARCH"))
                                    {
                                        anyCriteriaIncludedInKeywordSearch = true;
                                        keywordSearchCriteria = oRow["VALUE"].ToString().Trim();
                                        if (keywordSearchCriteria.Contains("+"))
                                        {
                                            keywordSearchCriteria = keywordSearchCriteria.Replace("+", " ");
                                            keywordsearchJoinOperator = "FREETEXTTABLE";
                                        }

                                        if (keywordSearchCriteria.Contains("%"))
                                        {
                                            keywordSearchCriteria = keywordSearchCriteria.Replace("%", "*");
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("DOC_NO"))
                                    {
                                        sDocNumber1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Document number=" + sDocNumber1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("REVISION_NO"))
                                    {
                                        sRevision1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Internal Revision Number=" + sRevision1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("DOC_DESCRIPTION"))
                                    {
                                        sDocDescription1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Document Description=" + sDocDescription1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("GENO_KEY"))
                                    {
                                        sGenealogy1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Document Genealogy=" + sGenealogy1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CATE_DESC"))
                                    {
                                        sCateDesc1 = oRow["VALUE"].ToString().Trim();
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("STATUS_CODE"))
                                    {
                                        sStatusCode1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Lifecycle Status=" + sStatusCode1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("DESCR"))
                                    {
                                        sDescr1 = oRow["VALUE"].ToString().Trim();
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("WF_TEAM_ID"))
                                    {
                                        sWorkflowTeam1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Workflow Team=" + sWorkflowTeam1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CODE"))
                                    {
                                        sDocumentOrigin1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Document Origin=" + sDocumentOrigin1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("DOC_STATUS"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Equals("Work In Progress"))
                                        {
                                            iSql = 0;
                                            sWCriteria += "Document Status= Work In Progress;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("Issued"))
                                        {
                                            iSql = 1;
                                            sWCriteria += "Document Status= Issued;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("Released"))
                                        {
                                            iSql = 3;
                                            sWCriteria += "Document Status= Released;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("Obsolete"))
                                        {
                                            // In this loop Obsolete sets the status code but adds
                                            // no summary text.
                                            iSql = 4;
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("<ALL>"))
                                        {
                                            iSql = 5;
                                            sWCriteria += "Document Status= <ALL>;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            iSql = 5;
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("FILE_TYPE"))
                                    {
                                        sFileType1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "File Type=" + sFileType1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("FILE_COMPOSITION"))
                                    {

                                        Int32.TryParse(oRow["VALUE"].ToString(), out iFileCompo);
                                        // Here the summary records the parsed number rather than
                                        // Yes.
                                        sWCriteria = sWCriteria + "Search For Folders=" + iFileCompo.ToString() + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("ORIGINAL_F_NAME"))
                                    {
                                        sFileName1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "File Name=" + sFileName1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("SHT_DESC"))
                                    {
                                        sSheetSize1 = oRow["VALUE"].ToString().Trim().Trim();
                                        sWCriteria = sWCriteria + "Sheet Size=" + sSheetSize1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Equals("SHEET_NO"))
                                    {
                                        sSheetNumber1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Sheet Number=" + sSheetNumber1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Equals("ORDER_NO"))
                                    {
                                        // On the paging path sProjID1 is set again from the
                                        // snapshot, so the project filter stays the same across
                                        // pages.
                                        sProjID1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Project ID=" + sProjID1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("ORDER_TYPE_DESC"))
                                    {
                                        sProjectType1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Project Type=" + sProjectType1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("AREACODE_ID"))
                                    {
                                        sAreaCode1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Area Code=" + sAreaCode1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("GROUP_CODE"))
                                    {
                                        sSystemCode1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "System Code=" + sSystemCode1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CUSTOMER_CODE"))
                                    {
                                        sCusomerCode1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Customer Code=" + sCusomerCode1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("NAME"))
                                    {
                                        sCustomerName1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Customer Name=" + sCustomerName1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("COUT_BY"))
                                    {
                                        sCheckOutBy1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Check out by=" + sCheckOutBy1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Equals("COUT_START"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            sCheckOutStart1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            // In this loop most date summaries record the
                                            // reformatted value instead of the typed text.
                                            sWCriteria = sWCriteria + "Check out Start=" + sCheckOutStart1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("COUT_END"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            sCheckOutEnd1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Check out End=" + sCheckOutEnd1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("COUT_MCID"))
                                    {
                                        sCheckOutPC1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Check out PC=" + sCheckOutPC1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("LAST_CHECKED_IN_BY"))
                                    {
                                        sLastEditedBy1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Last Edited/Checked in By=" + sLastEditedBy1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Equals("LAST_CHECKED_IN_ON"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            sLastEditedOnStart1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Last Edited/Checked in Start=" + sLastEditedOnStart1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("LAST_CHECKED_IN_END"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            sLastEditedOnEnd1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Last Edited/Checked in End=" + oRow["VALUE"].ToString().Trim() + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("RELEASED_BY"))
                                    {
                                        sReleasedBy1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Last Transmittal Released By=" + sReleasedBy1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("RELEASED_START"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            sReleasedOnStart1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Released Start=" + sReleasedOnStart1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("RELEASED_END"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            sReleasedOnEnd1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Released End=" + sReleasedOnEnd1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("TRANSMITTAL_RELEASED_START"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            sTransmittalReleasedOnStart1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Last Transmittal Released Start=" + sTransmittalReleasedOnStart1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("TRANSMITTAL_RELEASED_END"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            sTransmittalReleasedOnEnd1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Last Transmittal Released End=" + sTransmittalReleasedOnEnd1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("TRANSMITTAL_REF_NO"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Length > 0)
                                        {
                                            // The transmittal number is compiled again from the
                                            // snapshot value, so the exact-match filter is the
                                            // same on every page.
                                            sTransmittalRefNo = oTools.CompileSQL(oRow["VALUE"].ToString().Trim());
                                            sWCriteria = sWCriteria + "Transmittal No = " + oRow["VALUE"].ToString().Trim() + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CREATED_BY"))
                                    {
                                        sCreatedBy1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Created By=" + sCreatedBy1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CREATED_START"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            sCreatedOnStart1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Created Start=" + sCreatedOnStart1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CREATED_END"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            sCreatedOnEnd1 = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Created End=" + sCreatedOnEnd1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CONTAINS_SPECTER"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                        {
                                            sContainsSpecterFiles1 = "1";
                                            sWCriteria += "Contains Specter Files=Yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Trim().Equals("No"))
                                        {
                                            sContainsSpecterFiles1 = "2";
                                            sWCriteria += "Contains Specter Files=No;";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CONTAINS_ATTACHMENT"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                        {
                                            sContainsAttachments1 = "1";
                                            sWCriteria += "Contains Related Files=Yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Trim().Equals("No"))
                                        {
                                            sContainsAttachments1 = "2";
                                            sWCriteria += "Contains Related Files=No;";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CONTAINS_CLIENT_COMMENT"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                        {
                                            sContainsClientComments1 = "1";
                                            sWCriteria += "Contains Client Comments=Yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Trim().Equals("No"))
                                        {
                                            sContainsClientComments1 = "2";
                                            sWCriteria += "Contains Client Comments=No;";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CONTAINS_MARKUP"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                        {
                                            sContainsMarkups1 = "1";
                                            sWCriteria += "Contains Markups=Yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Trim().Equals("No"))
                                        {
                                            sContainsMarkups1 = "2";
                                            sWCriteria += "Contains Markups=No;";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CONTAINS_COMMENT"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                        {
                                            sContainsComments1 = "1";
                                            sWCriteria += "Contains Comments=Yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Trim().Equals("No"))
                                        {
                                            sContainsComments1 = "2";
                                            sWCriteria += "Contains Comments=No;";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("PART_NO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sPartNumber1 = oRow["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Part Number=" + sPartNumber1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CONTAINS_SQUADCHECK"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Trim().Equals("Yes"))
                                        {
                                            sContainsSquadCheckComments1 = "1";
                                            sWCriteria += "Contains Squad Check Comments=Yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Trim().Equals("No"))
                                        {
                                            sContainsSquadCheckComments1 = "2";
                                            sWCriteria += "Contains Squad Check Comments=No;";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("LCS_USER_REV_NO"))
                                    {
                                        sRevisionNumber1 = oRow["VALUE"].ToString().Trim();
                                        sWCriteria = sWCriteria + "Revision Number=" + sRevisionNumber1 + ";";
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("ATTACHMENT_MODE"))
                                    {
                                        if (oRow["VALUE"] == DBNull.Value)
                                        {
                                            iAttachmentStatus = -1;
                                            sWCriteria = sWCriteria + "Attachment Mode=" + iAttachmentStatus.ToString() + ";";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            iAttachmentStatus = -1;
                                            sWCriteria = sWCriteria + "Attachment Mode=" + iAttachmentStatus.ToString() + ";";
                                        }
                                        else
                                        {
                                            switch (oRow["VALUE"].ToString().Trim())
                                            {
                                                case sATTACHMENT_MODE_ALLTYPES:
                                                    sWCriteria += "Attachment Mode=<ALL Types>;";
                                                    iAttachmentStatus = -1;
                                                    break;
                                                case sATTACHMENT_MODE_ELECTRONIC:
                                                    sWCriteria += "Attachment Mode=With Physical File;";
                                                    iAttachmentStatus = 0;
                                                    break;
                                                case sATTACHMENT_MODE_MANUVAL:
                                                    sWCriteria += "Attachment Mode=Without Physical File;";
                                                    iAttachmentStatus = 1;
                                                    break;
                                            }
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("MAIL_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sMAIL_FROM1 = oRow["VALUE"].ToString();
                                            sWCriteria = sWCriteria + "From=" + sMAIL_FROM1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("MAIL_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sMAIL_TO1 = oRow["VALUE"].ToString();
                                            sWCriteria = sWCriteria + "To=" + sMAIL_TO1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("MAIL_CC"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sMAIL_CC1 = oRow["VALUE"].ToString();
                                            sWCriteria = sWCriteria + "CC=" + sMAIL_CC1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("MAIL_RECEIPT_DATE"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sMAIL_RECEIPT_DATE1 = Convert.ToDateTime(oRow["VALUE"].ToString()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Received Date=" + sMAIL_RECEIPT_DATE1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("MAIL_SUBJECT"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sMAIL_SUBJECT1 = oRow["VALUE"].ToString();
                                            sWCriteria = sWCriteria + "Subject=" + sMAIL_SUBJECT1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("MAIL_BODY"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sMAIL_BODY1 = oRow["VALUE"].ToString();
                                            sWCriteria = sWCriteria + "Body=" + sMAIL_BODY1 + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CLIENT_DOC_NO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sClient_Doc_No = oRow["VALUE"].ToString();
                                            sWCriteria = sWCriteria + "Client Document Number=" + sClient_Doc_No + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("VENDOR_DOC_NO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sVendor_Doc_No = oRow["VALUE"].ToString();
                                            sWCriteria = sWCriteria + "Vendor Document Number=" + sVendor_Doc_No + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("EXT_AGENCY_TRN_NO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sExt_Agency_Trn_No = oRow["VALUE"].ToString();
                                            sWCriteria = sWCriteria + "Contractor Transmittal Number=" + sExt_Agency_Trn_No + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("EXT_AGENCY_TRN_RCPT_DATE_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sExt_Agency_Trn_Rcpt_Date_From = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Contractor Transmittal Date(From)=" + sExt_Agency_Trn_Rcpt_Date_From + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("EXT_AGENCY_TRN_RCPT_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sExt_Agency_Trn_Rcpt_Date_To = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Contractor Transmittal Date(To)=" + sExt_Agency_Trn_Rcpt_Date_To + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CORRESPONDENCE_TYPE"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Equals("Incoming"))
                                        {
                                            iCorrespType = 0;
                                            sWCriteria += "Correspondence Type=Incoming;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("Outgoing"))
                                        {
                                            iCorrespType = 1;
                                            sWCriteria += "Correspondence Type=Outgoing;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("<ALL>"))
                                        {
                                            iCorrespType = 2;
                                            sWCriteria += "Correspondence Type= <ALL>;";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("OBSOLETE_BY"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sObsolete_By = oRow["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Obsolete By=" + sObsolete_By + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("OBSOLETE_DATE_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sObsolete_Date_From = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Obsolete Date(From=" + sObsolete_Date_From + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("OBSOLETE_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sObsolete_Date_To = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Obsolete Date (To)=" + sObsolete_Date_To + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("END_OF_LIFE_DATE_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sEndOfLifeDateFrom = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "End Of Life Date(From)=" + sEndOfLifeDateFrom + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("END_OF_LIFE_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sEndOfLifeDateTo = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "End Of Life Date(To)=" + sEndOfLifeDateTo + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("ONLY_CORRESPONDENCE"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Equals("1"))
                                        {
                                            iOnlyCorrespondence = 1;
                                            sWCriteria += "Search only Correspondence=Yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("0"))
                                        {
                                            iOnlyCorrespondence = 0;
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("DOC_TYPE"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Equals("Main Document"))
                                        {
                                            iDocType = 1;
                                            sWCriteria += "Document Type= Main Document;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("Squad Check Comment"))
                                        {
                                            iDocType = 3;
                                            sWCriteria += "Document Type= Squad Check Comment;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("Correspondence"))
                                        {
                                            iDocType = 2;
                                            sWCriteria += "Document Type= Correspondence;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("Client Comment"))
                                        {
                                            iDocType = 5;
                                            sWCriteria += "Document Type= Client Comment;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("<ALL>"))
                                        {
                                            iDocType = 0;
                                            sWCriteria += "Document Type= <ALL>;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals(""))
                                        {
                                            iDocType = -1;
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("RPLY_REQ"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Equals("1"))
                                        {
                                            sReplyRequired = "1";
                                            sWCriteria += "Reply Required=Yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("0"))
                                        {
                                            sReplyRequired = "0";
                                        }

                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("RPLY_EXP_DATE_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sReceiveBackDateFromOut = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Receive Back Date (From)=" + sReceiveBackDateFromOut + ";";
                                        }

                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("RPLY_EXP_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sReceiveBackDateToOut = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Receive Back Date (To)=" + sReceiveBackDateToOut + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("EXPT_REPLAY_DATE_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sExpectedReceiveDateFromOut = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Expected Reply (From)=" + sExpectedReceiveDateFromOut + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("EXPT_REPLAY_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sExpectedReceiveDateToOut = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Expected Reply (To)=" + sExpectedReceiveDateToOut + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("REPLAY_EXPECTED_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sReplyExpectedFrom = oRow["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Reply Expected From=" + sReplyExpectedFrom + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("REPLY_RECEIVED_BY"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sReplyReceivedBy = oRow["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Reply to be Received By=" + sReplyReceivedBy + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("LETTER_DATE_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sLetterDateFrom = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Letter Date(From)=" + sLetterDateFrom + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("LETTER_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sLetterDateTo = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Letter Date (To)=" + sLetterDateTo + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("ISSUE_RECEIPT_DATE_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sIssueReceiptDateFrom = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Issue Date (From)=" + sIssueReceiptDateFrom + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("ISSUE_RECEIPT_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sIssueReceiptDateTo = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Issue Date (To)=" + sIssueReceiptDateTo + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("RECEIPT_DATE_FROM"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sReceiptDateFromOut = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Receipt Date (From)=" + sReceiptDateFromOut + ";";
                                        }

                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("RECEIPT_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sReceiptDateToOut = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Receipt Date (To)=" + sReceiptDateToOut + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("REPLAY_RECEIPT_DATE_FROM"))
                                    {

                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sReplyReceiptDateFromOut = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Actual Reply Date(From)=" + sReplyReceiptDateFromOut + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("REPLAY_RECEIPT_DATE_TO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sReplyReceiptDateToOut = Convert.ToDateTime(oRow["VALUE"].ToString().Trim()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                            sWCriteria = sWCriteria + "Actual Reply Date(To)=" + sReplyReceiptDateToOut + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("IS_REPLIED"))
                                    {
                                        if (oRow["VALUE"].ToString().Trim().Equals("Yes"))
                                        {
                                            iIsReplied = 1;
                                            sWCriteria += "Replied= Yes;";
                                        }
                                        else if (oRow["VALUE"].ToString().Trim().Equals("No"))
                                        {
                                            iIsReplied = 0;
                                            sWCriteria += "Replied= No;";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("CORRESPONDENCE_REF_NO"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sRefNo = oRow["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "Correspondence Reference Number=" + sRefNo + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("TO_BE_REPLIED_BY"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            sToBeRepliedBy = oRow["VALUE"].ToString().Trim();
                                            sWCriteria = sWCriteria + "To Be Replied By=" + sToBeRepliedBy + ";";
                                        }
                                    }
                                    else if (oRow["FIELD"].ToString().Trim().Equals("PERSONAL_FOLDERS"))
                                    {
                                        if (!oRow["VALUE"].ToString().Trim().Trim().Equals(""))
                                        {
                                            if (sPersonalFolderId.Trim().Length > 0)
                                            {
                                                oRowsResults = oDsPersonalFolder.Tables[0].Select("FOLDER_ID IN (" + sPersonalFolderId + ")");
                                                if (oRowsResults.Length > 0)
                                                {
                                                    sPersonalFolderRules = oRowsResults[0]["RULE_DESC"].ToString();
                                                    sDocPersonalFolder = oRowsResults[0]["FOLDER_NAME"].ToString();
                                                }
                                            }
                                            else
                                            {
                                                // A failure to load all folders aborts a paging
                                                // request in the same way it aborts a fresh search.
                                                if (GetAllPersonalFoldersAndRules(ref sDocPersonalFolder, ref sPersonalFolderRules, ref sPersonalFolderId, ref sMsg) < 0)
                                                    throw (new Exception(sMsg));
                                            }

                                            if (sDocPersonalFolder.Length > 0)
                                                sWCriteria = sWCriteria + "Smart Folders=" + sDocPersonalFolder + ";";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Turns the smart-folder rule description and id into sPMTempFCaption, the SQL
                // fragment used inside the folder subquery. It runs even when no folder was
                // chosen, and any return other than 1 aborts the search with sPFRulesMsg.
                iRet = GetPersonalFolderRules(sPersonalFolderRules, sPersonalFolderId, ref sPMTempFCaption, ref sPFRulesMsg);
                if (iRet != 1)
                    throw new Exception(sPFRulesMsg);


                // Each reformatted date is parsed again and rejected if its year is before 1800,
                // with a message specific to the field. Returning here leaves the method without
                // reaching the oTools.Msg, cursor and EnableAll calls after the try block.
                if (sCheckOutStart1.Length > 0)
                {
                    if (Convert.ToDateTime(sCheckOutStart1).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3005"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // Check-out end bound, reported with its own message key.
                if (sCheckOutEnd1.Length > 0)
                {
                    if (Convert.ToDateTime(sCheckOutEnd1).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3004"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                // The last-edited bounds are checked start first, then end, so only the first
                // rejected bound is reported.
                if (sLastEditedOnStart1.Length > 0)
                {
                    if (Convert.ToDateTime(sLastEditedOnStart1).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3027"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sLastEditedOnEnd1.Length > 0)
                {
                    if (Convert.ToDateTime(sLastEditedOnEnd1).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3026"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // The release bounds, which filter APPROVED_ON, are checked in the same way.
                if (sReleasedOnStart1.Length > 0)
                {
                    if (Convert.ToDateTime(sReleasedOnStart1).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3029"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sReleasedOnEnd1.Length > 0)
                {
                    if (Convert.ToDateTime(sReleasedOnEnd1).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3028"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // The created-on bounds are checked with their own pair of message keys.
                if (sCreatedOnStart1.Length > 0)
                {
                    if (Convert.ToDateTime(sCreatedOnStart1).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3011"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }


                if (sCreatedOnEnd1.Length > 0)
                {
                    if (Convert.ToDateTime(sCreatedOnEnd1).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3008"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // The mail receipt date was written with a 12-hour clock and AM/PM marker, and is
                // parsed back here with the current culture.
                if (sMAIL_RECEIPT_DATE1.Length > 0)
                {
                    if (Convert.ToDateTime(sMAIL_RECEIPT_DATE1).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3043"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // Letter dates in the year-first, abbreviated-month pattern are parsed back by
                // Convert.ToDateTime at this point.
                if (sLetterDateFrom.Length > 0)
                {
                    if (Convert.ToDateTime(sLetterDateFrom).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3034"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sLetterDateTo.Length > 0)
                {
                    if (Convert.ToDateTime(sLetterDateTo).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3033"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // The actual-reply dates are checked before the expected-reply and receipt dates
                // that follow.
                if (sReplyReceiptDateFromOut.Length > 0)
                {
                    if (Convert.ToDateTime(sReplyReceiptDateFromOut).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2999"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sReplyReceiptDateToOut.Length > 0)
                {
                    if (Convert.ToDateTime(sReplyReceiptDateToOut).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3000"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // Expected-reply values use an abbreviated month name, so parsing them does not
                // depend on the day and month order of the current culture.
                if (sExpectedReceiveDateFromOut.Length > 0)
                {
                    if (Convert.ToDateTime(sExpectedReceiveDateFromOut).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3016"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sExpectedReceiveDateToOut.Length > 0)
                {
                    if (Convert.ToDateTime(sExpectedReceiveDateToOut).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3017"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // Receipt dates in the year-first pattern are checked here.
                if (sReceiptDateFromOut.Length > 0)
                {
                    if (Convert.ToDateTime(sReceiptDateFromOut).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3039"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sReceiptDateToOut.Length > 0)
                {
                    if (Convert.ToDateTime(sReceiptDateToOut).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3040"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // Receive-back dates from the day-first pattern are checked next.
                if (sReceiveBackDateFromOut.Length > 0)
                {
                    if (Convert.ToDateTime(sReceiveBackDateFromOut).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3041"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sReceiveBackDateToOut.Length > 0)
                {
                    if (Convert.ToDateTime(sReceiveBackDateToOut).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3042"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // Issue date bounds are checked before the contractor transmittal dates.
                if (sIssueReceiptDateFrom.Length > 0)
                {
                    if (Convert.ToDateTime(sIssueReceiptDateFrom).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3020"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sIssueReceiptDateTo.Length > 0)
                {
                    if (Convert.ToDateTime(sIssueReceiptDateTo).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3021"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // Contractor transmittal dates, formatted year first with an abbreviated month,
                // are checked here.
                if (sExt_Agency_Trn_Rcpt_Date_From.Length > 0)
                {
                    if (Convert.ToDateTime(sExt_Agency_Trn_Rcpt_Date_From).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3018"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sExt_Agency_Trn_Rcpt_Date_To.Length > 0)
                {
                    if (Convert.ToDateTime(sExt_Agency_Trn_Rcpt_Date_To).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3019"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // End-of-life bounds follow, and the obsolete bounds come last.
                if (sEndOfLifeDateFrom.Length > 0)
                {
                    if (Convert.ToDateTime(sEndOfLifeDateFrom).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3013"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sEndOfLifeDateTo.Length > 0)
                {
                    if (Convert.ToDateTime(sEndOfLifeDateTo).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3014"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // The obsolete-date bounds use the numeric year-first pattern.
                if (sObsolete_Date_From.Length > 0)
                {
                    if (Convert.ToDateTime(sObsolete_Date_From).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3035"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (sObsolete_Date_To.Length > 0)
                {
                    if (Convert.ToDateTime(sObsolete_Date_To).Year < 1800)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3036"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // sSQLFields is taken from sViewColumns straight after this call, so the call has
                // to come first.
                ReadVisibleColumns();

                // Uses the same "*, " prefix as the first statement. When TOP is used, it goes
                // between DISTINCT and the field list.
                string sSQLSelect = "*, SELECT DISTINCT ";
                string sSQLFields = sViewColumns;

                if (sTransmittalRefNo.Length > 0)
                {
                    // With a transmittal number, the transmittal id and reference columns are
                    // added to the select list. Their TD and TM aliases come from joins added
                    // further down.
                    sSQLFields += " ,TD.TRANS_ID AS TRANSMITTAL_ID,TM.TRANS_REF_NO AS TRANSMITTAL_REF_NO ";
                }
                string sSQLViewFieldNames = string.Empty;
                // In the Advanced and AdvancedResource views, extra field names from
                // msSQLViewFieldNames are added with a leading comma, for example ",X.COL" after
                // the base fields. They go into the row query only, not the count query.
                if (MiCorrentView == SearchView.Advanced || MiCorrentView == SearchView.AdvancedResource)
                    if (msSQLViewFieldNames.Trim().Length > 0)
                        sSQLViewFieldNames = sSQLViewFieldNames + "," + msSQLViewFieldNames;

                // The FROM clause starts from ORDER_TYPE and right-joins ORDER_MASTER, so every
                // project row is kept at that point. The documents are attached further on.
                string strTablesNames = "  FROM ORDER_TYPE  ";

                strTablesNames += "RIGHT OUTER JOIN ORDER_MASTER ON ORDER_TYPE.ORDER_ID = ORDER_MASTER.ORDER_ID ";

                // oS produces the project-resource security join and extra conditions for the
                // current login, returned through sJoin and sTempWhere.
                WSecurity.CSecurity oS = new WSecurity.CSecurity(ref oTools);
                string sJoin = string.Empty;
                string sTempWhere = string.Empty;
                if (oTools.ProjectSecurity == 1)
                {
                    oS.ProjectViewResourcesSecurity(ref sJoin, ref sTempWhere, "LEFT OUTER JOIN", oTools.LoginName.ToString(), "ORDER_MASTER");

                    // ORDER_RESOURCES is joined so that the WHERE can test
                    // ORDER_RESOURCES.LOGIN_NAME. The sJoin text from the security call follows
                    // it.
                    strTablesNames += " RIGHT OUTER JOIN ORDER_RESOURCES ON ORDER_RESOURCES.ORDER_ID=ORDER_MASTER.ORDER_ID ";
                    strTablesNames += sJoin;

                }

                // The main join chain. The ON clause just before DOC_CORRESPONDENCE closes the
                // RIGHT OUTER JOIN of DOC_INFO and its nested joins, so documents are kept even
                // without a matching project. Joins such as recipients, part documents and
                // workflow stages can give several rows per document, which SELECT DISTINCT
                // collapses. LATEST_TRANS picks the newest transmittal of the current revision.
                strTablesNames = $@" {strTablesNames} LEFT OUTER JOIN 
                    ORDER_TYPE_MSTR ON ORDER_TYPE.ORDER_TYPE_ID = ORDER_TYPE_MSTR.ORDER_TYPE_ID 
                    INNER JOIN CUSTOMER_MSTR ON ORDER_MASTER.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE RIGHT OUTER JOIN 
                    DOC_INFO LEFT OUTER JOIN 
                    DP_LEVEL_DOC ON DOC_INFO.GENO_KEY = DP_LEVEL_DOC.GENO_KEY LEFT OUTER JOIN 
                    GENEALOGY ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY LEFT OUTER JOIN 
                    DOC_ORG_MSTR ON DP_LEVEL_DOC.DOC_ORIGIN_CODE = DOC_ORG_MSTR.ID LEFT JOIN 
                    DOC_SIZE_MSTR ON DOC_INFO.SHEET_SIZE = DOC_SIZE_MSTR.SHT_SIZE ON 
                    ORDER_MASTER.ORDER_ID = DOC_INFO.ORDER_ID 

                    LEFT OUTER JOIN DOC_CORRESPONDENCE ON 
                    DOC_INFO.IDOC_ID=DOC_CORRESPONDENCE.IDOC_ID 
                    LEFT OUTER JOIN DOC_CORRESPONDENCE_DET ON DOC_CORRESPONDENCE_DET.CORR_ID=DOC_CORRESPONDENCE.CORR_ID 
                    LEFT JOIN CORRESPONDENCE_RECIPIENTS DCR ON DCR.CORR_ID=DOC_CORRESPONDENCE.CORR_ID
                    LEFT OUTER JOIN USER_MSTR UREPLY_RECEIVED ON UREPLY_RECEIVED.LOGIN_NAME = DOC_CORRESPONDENCE.REPLY_RECEIVED_BY 
                    LEFT JOIN FILE_INDEX ON FILE_INDEX.FILE_ID=DOC_INFO.FILE_ID 
                    LEFT JOIN PART_DOCUMENTS PD ON PD.IDOC_ID=DOC_INFO.IDOC_ID 
                    LEFT JOIN PART_MASTER PM ON PM.PART_ID = PD.PART_ID 
                    LEFT JOIN LIFECYCLE_STATUS_MASTER LCS on LCS.STATUS_CODE=DOC_INFO.LCS_CODE 
                    LEFT OUTER JOIN APPROV_STAT_MSTR ON APPROV_STAT_MSTR.APP_STAT_CODE =DOC_INFO.APP_STAT_CODE 
                    LEFT OUTER JOIN LIFECYCLE_STATUS_MASTER ON DOC_INFO.LCS_CODE = LIFECYCLE_STATUS_MASTER.STATUS_CODE 
                    LEFT OUTER JOIN INT_STAT_MSTR on DOC_INFO.INT_APPR_STATUS_CODE=INT_STAT_MSTR.INTR_STAT_CODE 
                    LEFT OUTER JOIN ORDER_INT_STATUS_CODES ON ORDER_INT_STATUS_CODES.ORDER_ID=DOC_INFO.ORDER_ID AND ORDER_INT_STATUS_CODES.INT_STATUS_CODE=DOC_INFO.INT_APPR_STATUS_CODE 
                    LEFT OUTER JOIN ORDER_LCS ON ORDER_LCS.ORDER_ID= DOC_INFO.ORDER_ID AND  DOC_INFO.LCS_CODE= ORDER_LCS.STATUS_CODE
                    LEFT OUTER JOIN (SELECT COUNT(IDOC_ID) AS DOC_COUNT,IDOC_ID FROM DOC_REF_DOC GROUP BY IDOC_ID) AS DRD ON DRD.IDOC_ID=DOC_INFO.IDOC_ID 
                    LEFT OUTER JOIN (SELECT COUNT(IDOC_ID) AS XREF_COUNT ,IDOC_ID,INT_REV_NO from DOC_INFO_LINKS  GROUP BY IDOC_ID,INT_REV_NO) AS DXREF ON DXREF.IDOC_ID=DOC_INFO.IDOC_ID  AND DXREF.INT_REV_NO =DOC_INFO.INT_REV_NO 

                    LEFT JOIN (SELECT DISTINCT WBS_OBJECTS.OBJECT_ID, ORDER_SYSTEM.SYSTEM_CODE GROUP_CODE , PART_GROUP_MSTR.GROUP_DESC 
                    FROM WBS_OBJECTS INNER JOIN WBS_DETAILS ON WBS_DETAILS.TASK_ID = WBS_OBJECTS.TASK_ID 
                    INNER JOIN ORDER_SYSTEM ON WBS_DETAILS.SYSTEM_ID = ORDER_SYSTEM.ORD_SYS_ID
                    INNER JOIN PART_GROUP_MSTR on  PART_GROUP_MSTR.GROUP_CODE =ORDER_SYSTEM.SYSTEM_CODE  
                    WHERE 
                    WBS_OBJECTS.OBJECT_TYPE =0 AND WBS_OBJECTS.LINK_TYPE =0  
                    AND WBS_DETAILS.SYSTEM_ID IS NOT NULL) STRUC ON STRUC.OBJECT_ID = DOC_INFO.IDOC_ID
                    OUTER APPLY (select top 1 TDD.TRANS_ID as LATEST_TRANS_ID, TM.TRANS_REF_NO as LATEST_TRANS_REFNO from TRANS_DOC_DET TDD 
                                    inner join TRANSMITTAL_MST TM on TDD.TRANS_ID = TM.TRANS_ID 
                                    where TDD.IDOC_ID = DOC_INFO.IDOC_ID and TDD.INT_REV_NO = DOC_INFO.INT_REV_NO order by TM.CREATED_ON desc)
                    LATEST_TRANS
                    LEFT JOIN WF_RUN WR1 ON DOC_INFO.IDOC_ID = WR1.OBJECT_ID AND WR1.OBJECT_TYPE= N'DOC'
                    LEFT JOIN WF_RUN_STAGE_STATUS WFRSS ON WR1.RUN_ID=WFRSS.RUN_ID AND WFRSS.STATUS=0 
                    LEFT JOIN WF_TEAM_STAGE_DET WFTD ON WFTD.STAGE_ID=WFRSS.STAGE_ID AND WFTD.WF_TEAM_ID=WR1.WF_TEAM_ID      
                    ";

                // When a smart folder was resolved, results are limited to the ids produced by a
                // subquery filtered by the folder rules. The rule text is scanned for alias names,
                // so only the joins it refers to are added.
                if (sDocPersonalFolder.Length > 0)
                {
                    string sPFToAdd = string.Empty;
                    if (sPMTempFCaption.Trim().Length > 0)
                    {
                        // Each alias found in the rule text needs its own WF_RUN and
                        // routing-history pair. These joins end up inside the folder subquery, so
                        // the names WR and WR1 do not clash with WR1 in the outer query.
                        if (sPMTempFCaption.Contains("WRRH.SENT_TO"))
                        {
                            sPFToAdd = $@" {sPFToAdd} LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=DOC_INFO.IDOC_ID AND WR.STATUS=0
                                                            LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH ON WR.RUN_ID=WRRH.RUN_ID AND WRRH.STATUS=0 AND WR.OBJECT_TYPE = N'DOC'";
                        }
                        if (sPMTempFCaption.Contains("WRRH1.SENT_BY"))
                        {
                            sPFToAdd = $@" {sPFToAdd} LEFT JOIN WF_RUN WR1 ON WR1.OBJECT_ID=DOC_INFO.IDOC_ID 
                                            LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH1 ON WR1.RUN_ID=WRRH1.RUN_ID AND WR1.OBJECT_TYPE = N'DOC'";
                        }
                        if (sPMTempFCaption.Contains("WRRH2.REQUEST"))
                        {
                            sPFToAdd = $@" {sPFToAdd} LEFT JOIN WF_RUN WR2 ON WR2.OBJECT_ID=DOC_INFO.IDOC_ID 
                                            LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH2 ON WR2.RUN_ID=WRRH2.RUN_ID AND WR2.OBJECT_TYPE = N'DOC'";
                        }
                        // The WFTS join refers to WR and WRRH, so those two are added here only if
                        // the SENT_TO branch has not already added them.
                        if (sPMTempFCaption.Contains("WFTS.STAGE_NAME"))
                        {
                            if (!sPFToAdd.Contains("WF_RUN WR"))
                            {
                                sPFToAdd += " LEFT JOIN WF_RUN WR ON WR.OBJECT_ID=DOC_INFO.IDOC_ID AND WR.STATUS=0";
                            }
                            if (!sPFToAdd.Contains("WF_RUN_ROUTING_HISTORY WRRH"))
                            {
                                sPFToAdd += " LEFT JOIN WF_RUN_ROUTING_HISTORY WRRH ON WR.RUN_ID=WRRH.RUN_ID AND WRRH.STATUS=0 AND WR.OBJECT_TYPE =  N'DOC'";
                            }
                            sPFToAdd += " LEFT JOIN WF_TEAM_STAGE_DET WFTS ON WRRH.SENT_TO_STAGE_ID=WFTS.STAGE_ID AND WR.WF_TEAM_ID=WFTS.WF_TEAM_ID";
                        }

                        // A rule that mentions CUSTOM_OBJECT_CHAR_DETAILS gets a join to
                        // CUSTOM_DOC_CHAR_DETAILS for the document's current revision.
                        if (sPMTempFCaption.Contains("CUSTOM_OBJECT_CHAR_DETAILS"))
                        {
                            if (!sPFToAdd.Contains("CUSTOM_OBJECT_CHAR_DETAILS"))
                            {
                                sPFToAdd = sPFToAdd + " LEFT JOIN CUSTOM_DOC_CHAR_DETAILS ON CUSTOM_DOC_CHAR_DETAILS.OBJECT_ID=DOC_INFO.IDOC_ID " +
                                                      " AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_TYPE=0 AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_REV_NO=DOC_INFO.INT_REV_NO ";
                            }
                        }
                    }
                    // The folder subquery repeats many of the outer joins under its own aliases so
                    // that the rule fragment can refer to them. EPS joins send-to entries for the
                    // folder ids in sPersonalFolderId with FOLDER_TYPE 0.
                    strTablesNames = $@" {strTablesNames} INNER JOIN 
                         (SELECT Distinct DOC_INFO.IDOC_ID OBJECT_ID  FROM DOC_INFO LEFT JOIN ORDER_MASTER OM ON DOC_INFO.ORDER_ID=OM.ORDER_ID 
                          OUTER APPLY 
                          (SELECT TOP 1 TM.TRANS_REF_NO AS TRANS_REF_NO_CT, CONVERT(DATETIME,CONVERT(VARCHAR,TM.CREATED_ON,106))  AS CREATED_ON_CT,
                          CONVERT(DATETIME,CONVERT(VARCHAR,TM.RELEASED_ON,106)) AS RELEASED_ON_CT, TM.TRANS_TYPE_CODE AS TRANS_TYPE_CODE_CT  
                          FROM TRANS_DOC_DET TDD LEFT OUTER JOIN TRANSMITTAL_MST TM ON TM.TRANS_ID=TDD.TRANS_ID  WHERE TDD.IDOC_ID = DOC_INFO.IDOC_ID  
                          AND TDD.INT_REV_NO = DOC_INFO.INT_REV_NO ORDER BY TM.CREATED_ON DESC ) AS TRANSMITTAL_DETIALS 
                          LEFT JOIN GENEALOGY G ON DOC_INFO.GENO_KEY=G.GENO_KEY  LEFT JOIN GENEALOGY G1 ON OM.GENO_KEY=G1.GENO_KEY  
                          LEFT JOIN FILE_INDEX ON DOC_INFO.FILE_ID = FILE_INDEX.FILE_ID 
                          LEFT OUTER JOIN INT_STAT_MSTR on DOC_INFO.INT_APPR_STATUS_CODE=INT_STAT_MSTR.INTR_STAT_CODE 
                          LEFT OUTER JOIN ORDER_INT_STATUS_CODES ON ORDER_INT_STATUS_CODES.ORDER_ID=DOC_INFO.ORDER_ID AND ORDER_INT_STATUS_CODES.INT_STATUS_CODE=DOC_INFO.INT_APPR_STATUS_CODE 
                          LEFT OUTER JOIN DOC_CORRESPONDENCE ON DOC_INFO.IDOC_ID = DOC_CORRESPONDENCE.IDOC_ID
                          LEFT JOIN CORRESPONDENCE_RECIPIENTS DCR ON DCR.CORR_ID=DOC_CORRESPONDENCE.CORR_ID 
                          LEFT OUTER JOIN USER_MSTR ON USER_MSTR.LOGIN_NAME = DOC_CORRESPONDENCE.REPLY_RECEIVED_BY 
                          LEFT OUTER JOIN ORDER_LCS ON ORDER_LCS.ORDER_ID=OM.ORDER_ID AND  DOC_INFO.LCS_CODE= ORDER_LCS.STATUS_CODE 
                          LEFT OUTER JOIN ORDER_APP_STATUS_CODES ON  DOC_INFO.APP_STAT_CODE = ORDER_APP_STATUS_CODES.APP_STAT_CODE and DOC_INFO.ORDER_ID = ORDER_APP_STATUS_CODES.ORDER_ID 
                          LEFT OUTER JOIN  DP_LEVEL_DOC_APPR_MAP DM ON DOC_INFO.GENO_KEY = DM.GENO_KEY and DM.APP_STAT_CODE = DOC_INFO.APP_STAT_CODE 
                          LEFT OUTER JOIN DOC_SIZE_MSTR ON SHT_SIZE=DOC_INFO.SHEET_SIZE  
                          LEFT OUTER JOIN APPROV_STAT_MSTR ON DOC_INFO.APP_STAT_CODE=APPROV_STAT_MSTR.APP_STAT_CODE  
                          LEFT OUTER JOIN (SELECT COUNT(IDOC_ID) AS DOC_COUNT,IDOC_ID FROM DOC_REF_DOC GROUP BY IDOC_ID) AS DRD ON DRD.IDOC_ID=DOC_INFO.IDOC_ID 
                          LEFT OUTER JOIN (SELECT COUNT(IDOC_ID) AS XREF_COUNT ,IDOC_ID,INT_REV_NO from DOC_INFO_LINKS  GROUP BY IDOC_ID,INT_REV_NO) AS DXREF ON DXREF.IDOC_ID=DOC_INFO.IDOC_ID  AND DXREF.INT_REV_NO =DOC_INFO.INT_REV_NO   
                          LEFT  JOIN (SELECT  OBJECT_ID ,ORDER_SYSTEM.SYSTEM_CODE,PART_GROUP_MSTR.GROUP_DESC  DESCRIPTION FROM   WBS_OBJECTS 
                          INNER JOIN  WBS_DETAILS ON WBS_DETAILS.TASK_ID = WBS_OBJECTS.TASK_ID  
                          INNER JOIN ORDER_SYSTEM  ON WBS_DETAILS.SYSTEM_ID =  ORDER_SYSTEM.ORD_SYS_ID  
                          INNER JOIN PART_GROUP_MSTR on PART_GROUP_MSTR.GROUP_CODE = ORDER_SYSTEM.SYSTEM_CODE  WHERE WBS_OBJECTS.OBJECT_TYPE =0 AND WBS_OBJECTS.LINK_TYPE =0 AND WBS_DETAILS.SYSTEM_ID IS NOT NULL  ) AS TEMP_TABLE ON TEMP_TABLE.OBJECT_ID=DOC_INFO.IDOC_ID  
                          LEFT   JOIN EXPLORER_PF_SEND_TO EPS ON EPS.FOLDER_ID IN ({sPersonalFolderId}) AND EPS.FOLDER_TYPE= 0 AND EPS.OBJECT_ID=  DOC_INFO.IDOC_ID 
                                                    LEFT JOIN DOC_INFO_ASSO DIA ON DIA.LINK_OBJECT_ID = DOC_INFO.IDOC_ID  
                          LEFT JOIN DOC_INFO DI2 ON DI2.IDOC_ID = DIA.LINK_OBJECT_ID ";
                    // For a positive iAttachmentType, the association type must equal it, using
                    // the DIA alias from inside the subquery.
                    if (iAttachmentType > 0)
                    {
                        if (iAttachmentType != -1)
                            sPMTempFCaption = sPMTempFCaption + " And DIA.ASSOCIATION_TYPE = " + iAttachmentType;
                        else
                            sPMTempFCaption = sPMTempFCaption + " AND DIA.ASSOCIATION_TYPE IN(0,1,6,10,11,4) ";
                    }

                    // Rule-driven joins are appended last, after the fixed joins and before the
                    // subquery's WHERE.
                    if (sPFToAdd.Trim().Length > 0)
                    {
                        strTablesNames += sPFToAdd;
                    }

                    // The subquery's WHERE excludes document types 3 and 5 and dependent
                    // documents. sPMTempFCaption follows after only a space, so it has to read as
                    // a continuation of that WHERE, such as an AND clause. The result is joined
                    // back on IDOC_ID as PF.
                    strTablesNames = strTablesNames + "  WHERE FILE_INDEX.DOC_TYPE <> 3 and FILE_INDEX.DOC_TYPE <> 5 AND DOC_INFO.IS_DEPENDENT=0  " + sPMTempFCaption + " )PF on PF.OBJECT_ID=DOC_INFO.IDOC_ID ";
                }

                if (sTransmittalRefNo.Length > 0)
                {
                    // The transmittal joins can give one row per transmittal of a document, and
                    // the exact TM.TRANS_REF_NO filter then keeps only the matching one.
                    strTablesNames = strTablesNames + " LEFT JOIN TRANS_DOC_DET TD ON TD.IDOC_ID = DOC_INFO.IDOC_ID LEFT JOIN TRANSMITTAL_MST TM ON TD.TRANS_ID = TM.TRANS_ID ";
                }

                if (anyCriteriaIncludedInKeywordSearch.Equals(true))
                {
                    // Each searched table gets a LEFT JOIN to the full-text rowset function over
                    // chosen columns, joined on its [KEY] column. The keyword sits inside double
                    // quotes within an N'' literal. A document qualifies when any of these joins,
                    // or the team-name join below, finds a match.
                    strTablesNames = $@" {strTablesNames} LEFT JOIN {keywordsearchJoinOperator} (ORDER_MASTER,(ORDER_NO,ORDER_DESCRIPTION,ORDER_SHORT_DESCRIPTION),N'""{
                                        oTools.CompileSQL(keywordSearchCriteria)
                                        }""') OMF
                                        ON ORDER_MASTER.ORDER_ID = OMF.[KEY]

                                        LEFT JOIN {keywordsearchJoinOperator} (DOC_INFO, (DOC_NO,DOC_DESCRIPTION,CLIENT_DOC_NO,VENDOR_DOC_NO,
                                        CREATED_BY,OBSOLETE_BY,EXT_AGENCY_TRN_NO),N'""{
                                            oTools.CompileSQL(keywordSearchCriteria)
                                            }""') DIF
                                        ON DOC_INFO.IDOC_ID =  DIF.[KEY]

                                        LEFT JOIN {keywordsearchJoinOperator} (FILE_INDEX, ( FILE_TYPE,ORIGINAL_F_NAME,COUT_BY,COUT_MCID),N'""{
                                            oTools.CompileSQL(keywordSearchCriteria)
                                            }""') FIF
                                        ON FILE_INDEX.FILE_ID =  FIF.[KEY]

                                        LEFT JOIN {keywordsearchJoinOperator} (DOC_CORRESPONDENCE,(MAIL_FROM,MAIL_TO,MAIL_CC,MAIL_SUBJECT,REPLAY_EXPECTED_FROM,
                                        TO_BE_REPLIED_BY,REPLY_RECEIVED_BY),N'""{
                                            oTools.CompileSQL(keywordSearchCriteria)
                                            }""') DCF
                                        ON DOC_CORRESPONDENCE.CORR_ID = DCF.[KEY]

                                        LEFT JOIN {keywordsearchJoinOperator} (DOC_ORG_MSTR,(CODE,DESCR),N'""{
                                            oTools.CompileSQL(keywordSearchCriteria)
                                            }""') DOMF
                                        ON DOC_ORG_MSTR.CODE = DOMF.[KEY]

                                        LEFT JOIN {keywordsearchJoinOperator} (GENEALOGY,(GENEALOGY_STRING),N'""{
                                            oTools.CompileSQL(keywordSearchCriteria)
                                            }""') GF
                                        ON GENEALOGY.GENO_KEY = GF.[KEY]

                                        LEFT JOIN {keywordsearchJoinOperator} (LIFECYCLE_STATUS_MASTER,(STATUS_CODE,STATUS_DESC),N'""{
                                            oTools.CompileSQL(keywordSearchCriteria)
                                            }""')LSMF
                                        ON LIFECYCLE_STATUS_MASTER.STATUS_CODE = LSMF.[KEY]

                                        LEFT JOIN {keywordsearchJoinOperator} (CUSTOMER_MSTR,(CUSTOMER_CODE,NAME),N'""{
                                            oTools.CompileSQL(keywordSearchCriteria)
                                            }""')CMF
                                        ON CUSTOMER_MSTR.CUSTOMER_CODE = CMF.[KEY]

                                        LEFT JOIN {keywordsearchJoinOperator} (DOC_SIZE_MSTR,(SHT_DESC),N'""{
                                            oTools.CompileSQL(keywordSearchCriteria)
                                            }""')DSMF
                                        ON DOC_SIZE_MSTR.SHT_SIZE = DSMF.[KEY]";
                }


                #region Include the Workflow Team constraint in the Search
                // The WFT apply collects workflow team ids from runs on the document itself and
                // from runs on WBS tasks linked to it. With a team id it keeps only that team, and
                // the WHERE later adds WFT.WF_TEAM_ID so documents without that team drop out.
                // Otherwise it only supplies teams for the WFTM join.
                if (iCriteria_WF_Team_Id > 0)
                    strTablesNames = strTablesNames + " OUTER APPLY (SELECT WR_D.WF_TEAM_ID FROM DOC_INFO DI1 " +
                                                      " INNER JOIN WF_RUN WR_D ON WR_D.OBJECT_TYPE = 'DOC' " +
                                                      " AND WR_D.OBJECT_ID = DI1.IDOC_ID " +
                                                      " WHERE DI1.IDOC_ID= DOC_INFO.IDOC_ID AND WR_D.WF_TEAM_ID =  " + iCriteria_WF_Team_Id.ToString() +
                                                      " UNION " +
                                                      " SELECT WR_T.WF_TEAM_ID FROM DOC_INFO DI2" +
                                                      " INNER JOIN WBS_OBJECTS ON WBS_OBJECTS.OBJECT_ID = DI2.IDOC_ID " +
                                                      " AND WBS_OBJECTS.OBJECT_TYPE =0 AND WBS_OBJECTS.LINK_TYPE = 0" +
                                                      " INNER JOIN WF_RUN WR_T ON WR_T.OBJECT_TYPE = 'TSK' " +
                                                      " AND WR_T.OBJECT_ID = WBS_OBJECTS.TASK_ID " +
                                                      " WHERE DI2.IDOC_ID= DOC_INFO.IDOC_ID AND WR_T.WF_TEAM_ID = " + iCriteria_WF_Team_Id.ToString() + ") WFT ";
                else
                    strTablesNames = strTablesNames + " OUTER APPLY (SELECT WR_D.WF_TEAM_ID FROM DOC_INFO DI1 " +
                                                      " INNER JOIN WF_RUN WR_D ON WR_D.OBJECT_TYPE = 'DOC' " +
                                                      " AND WR_D.OBJECT_ID = DI1.IDOC_ID " +
                                                      " WHERE DI1.IDOC_ID= DOC_INFO.IDOC_ID " +
                                                      " UNION " +
                                                      " SELECT WR_T.WF_TEAM_ID FROM DOC_INFO DI2" +
                                                      " INNER JOIN WBS_OBJECTS ON WBS_OBJECTS.OBJECT_ID = DI2.IDOC_ID " +
                                                      " AND WBS_OBJECTS.OBJECT_TYPE =0 AND WBS_OBJECTS.LINK_TYPE = 0" +
                                                      " INNER JOIN WF_RUN WR_T ON WR_T.OBJECT_TYPE = 'TSK' " +
                                                      " AND WR_T.OBJECT_ID = WBS_OBJECTS.TASK_ID " +
                                                      " WHERE DI2.IDOC_ID= DOC_INFO.IDOC_ID) WFT ";

                // WFTM gives the team name for each WFT row. When a keyword is given, team names
                // are searched too, through WTMF.
                strTablesNames = strTablesNames + " LEFT JOIN WF_TEAM_MST WFTM ON WFTM.WF_TEAM_ID = WFT.WF_TEAM_ID ";
                if (anyCriteriaIncludedInKeywordSearch.Equals(true))
                {
                    strTablesNames = $@" {strTablesNames} LEFT JOIN {keywordsearchJoinOperator} (WF_TEAM_MST,(WF_TEAM_NAME),N'""{
                                            oTools.CompileSQL(keywordSearchCriteria)
                                        }""')WTMF
                                ON WFTM.WF_TEAM_ID = WTMF.[KEY] ";
                }

                #endregion
                // strSQLAll[0] fetches the rows and strSQLAll[1] counts them. Both share the table
                // text, and from here on most fragments are appended to both, so the count
                // reflects all matching rows without the cap.
                string[] strSQLAll = new String[2];
                strSQLAll[0] = sSQLSelect + strMaxRowSearchResultString + sSQLFields + sSQLViewFieldNames + strTablesNames;

                // The count wraps SELECT DISTINCT in a derived table, closed as A at the very end,
                // so rows repeated by the joins are not counted twice.
                strSQLAll[1] = "*, SELECT COUNT(*) AS ICOUNT FROM ( SELECT DISTINCT " + sSQLFields + strTablesNames;

                if (!sAreaCode1.Trim().Equals(""))
                {

                    // The area subquery keeps WBS objects of object type 0 and link type 0 whose
                    // task area code starts with the criterion. As an INNER JOIN it removes
                    // documents that have no such area.
                    if (IsOracle())
                    {
                        strWhereAdd = " INNER JOIN ( SELECT  OBJECT_ID FROM WBS_OBJECTS " +
                                                               " INNER JOIN  WBS_DETAILS ON WBS_DETAILS.TASK_ID = WBS_OBJECTS.TASK_ID " +
                                                               "  INNER JOIN ORDER_AREA ON WBS_DETAILS.AREACODE_ID =  ORDER_AREA.ORD_AREA_ID" +
                                                               " WHERE WBS_OBJECTS.OBJECT_TYPE =0 AND WBS_OBJECTS.LINK_TYPE =0 " +
                                                               " AND UPPER(ORDER_AREA.AREA_CODE) LIKE  N'" + oTools.CompileSQL(sAreaCode1) + "%' )  AREA_CODES " +
                                                               "ON AREA_CODES.OBJECT_ID = DOC_INFO.IDOC_ID ";
                    }
                    else
                    {
                        strWhereAdd = " INNER JOIN ( SELECT  OBJECT_ID " +
                                                               "FROM WBS_OBJECTS " +
                                                               "INNER JOIN  WBS_DETAILS ON WBS_DETAILS.TASK_ID = WBS_OBJECTS.TASK_ID " +
                                                               "INNER JOIN ORDER_AREA ON WBS_DETAILS.AREACODE_ID =  ORDER_AREA.ORD_AREA_ID" +
                                                               " WHERE WBS_OBJECTS.OBJECT_TYPE =0 AND WBS_OBJECTS.LINK_TYPE =0 AND ORDER_AREA.AREA_CODE LIKE  N'" + oTools.CompileSQL(sAreaCode1) + "%' )  AREA_CODES " +
                                                               "ON AREA_CODES.OBJECT_ID = DOC_INFO.IDOC_ID ";
                    }

                    // strWhereAdd is non-empty whenever an area code was given. It is appended as
                    // a join before any WHERE text.
                    if (strWhereAdd != "")
                    {
                        strSQLAll[0] = strSQLAll[0] + strWhereAdd;
                        strSQLAll[1] = strSQLAll[1] + strWhereAdd;
                    }
                }

                // Advanced views add their own view joins and the custom SQL, and the other views
                // add the association addendum instead.
                if (MiCorrentView == SearchView.Advanced || MiCorrentView == SearchView.AdvancedResource)
                {
                    strSQLAll[0] = strSQLAll[0] + msSQLViewJoins + " " + sCustSQL + " ";
                    strSQLAll[1] = strSQLAll[1] + msSQLViewJoins + " " + sCustSQL + " ";

                }
                else
                {
                    strSQLAll[0] = strSQLAll[0] + strAsciAssociationAddendum;
                    strSQLAll[1] = strSQLAll[1] + strAsciAssociationAddendum;
                }
                if (iIsCallFromDashboard == 1)
                {
                    // A dashboard call limits results to the ids stored in DASHBOARD_SEARCH_IDS
                    // for the current login id.
                    sTemp = " INNER JOIN DASHBOARD_SEARCH_IDS ON DASHBOARD_SEARCH_IDS.IDOC_ID = DOC_INFO.IDOC_ID AND DASHBOARD_SEARCH_IDS.LOGIN_ID =" + oTools.sLogin_ID;
                    strSQLAll[0] = strSQLAll[0] + sTemp;
                    strSQLAll[1] = strSQLAll[1] + sTemp;
                }

                // sTemp excludes squad-check and client-comment files, with the enum numbers
                // written as N'' literals.
                sTemp = " FILE_INDEX.DOC_TYPE <>  N'" + (Int32)DocumentType.SquadCheckComment + "' and FILE_INDEX.DOC_TYPE <>  N'" + (Int32)DocumentType.ClientComment + "' ";
                // sTempF limits correspondence. A document with a correspondence record is shown
                // when its creator shares a user group with the login, or when a recipient shares
                // such a group and the correspondence is Issued. Documents without a
                // correspondence record always pass this part.
                sTempF = " ((DOC_CORRESPONDENCE.IDOC_ID IS NOT NULL AND DOC_INFO.CREATED_BY IN (SELECT UIG1.LOGIN_NAME FROM USERS_IN_GROUP UIG1 INNER JOIN USERS_IN_GROUP UIG2 ON UIG1.GROUP_CODE = UIG2.GROUP_CODE WHERE UIG2.LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + @"'))
                OR (DCR.RECIPIENTS IN (SELECT UIG1.LOGIN_NAME FROM USERS_IN_GROUP UIG1 INNER JOIN USERS_IN_GROUP UIG2 ON UIG1.GROUP_CODE = UIG2.GROUP_CODE WHERE UIG2.LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + @"') AND DOC_CORRESPONDENCE.CORR_STATUS=" + (Int32)CorrStatus.Issued + @")
                OR DOC_CORRESPONDENCE.IDOC_ID IS NULL) ";
                // With project security, documents must belong to a project where the login is a
                // resource, or be created by the login. The sTempWhere text from the security call
                // is added inside the same parentheses.
                if (oTools.ProjectSecurity == 1)
                {
                    if (oTools.ProjectSecurity == 1 && oTools.ShowProjIndependentDocs != 1)
                    {
                        strSQLAll[0] = strSQLAll[0] + " WHERE " + sTempF + " and (ORDER_RESOURCES.LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' OR DOC_INFO.CREATED_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "'" + sTempWhere + " )  AND  " + sTemp;
                        strSQLAll[1] = strSQLAll[1] + " WHERE " + sTempF + " and (ORDER_RESOURCES.LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' OR DOC_INFO.CREATED_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "'" + sTempWhere + " )  AND  " + sTemp;
                    }
                    if (oTools.ProjectSecurity == 1 && oTools.ShowProjIndependentDocs == 1)
                    {
                        // With ShowProjIndependentDocs set, documents whose ORDER_ID is null or
                        // not positive are also accepted; ISNULL turns null into -2 so it passes
                        // the <= 0 test. Because AND binds before OR, this alternative sits beside
                        // the resource and document-type tests rather than under them.
                        strSQLAll[0] = strSQLAll[0] + " WHERE " + sTempF + " and ((ORDER_RESOURCES.LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' OR DOC_INFO.CREATED_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "'" + sTempWhere + " )  AND  " + sTemp + "  OR ISNULL(DOC_INFO.ORDER_ID,-2) <= 0 )";
                        strSQLAll[1] = strSQLAll[1] + " WHERE " + sTempF + " and ((ORDER_RESOURCES.LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' OR DOC_INFO.CREATED_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "'" + sTempWhere + " )  AND  " + sTemp + "  OR ISNULL(DOC_INFO.ORDER_ID,-2) <= 0 )";
                    }
                }
                else
                {
                    // Without project security, only the correspondence visibility and
                    // document-type conditions are applied.
                    strSQLAll[0] = strSQLAll[0] + " WHERE   " + sTempF + " and " + sTemp;
                    strSQLAll[1] = strSQLAll[1] + " WHERE  " + sTempF + " and " + sTemp;
                }
                // Dependent documents are always excluded. This closes the fixed WHERE, and every
                // fragment after it starts with And.
                strSQLAll[0] = strSQLAll[0] + "AND DOC_INFO.IS_DEPENDENT=0 ";
                strSQLAll[1] = strSQLAll[1] + "AND DOC_INFO.IS_DEPENDENT=0 ";

                // When adding documents, or when called from task correspondence, results are
                // limited to correspondence. For a project without a task, they are also limited
                // to the project in sProjID1 when one is given. Only the row query gets these
                // conditions; the count query is not changed.
                if (iCallForAddDocument == 1 || bIsFromTask_Corres)
                {
                    if (iProjectId == 0)
                    {
                        strSQLAll[0] = strSQLAll[0] + strAsciAssociationAddendum + " AND  FILE_INDEX.DOC_TYPE = " + (Int32)DocumentType.Correspondence + "";
                    }
                    else
                    {
                        if (iTaskID == 0)
                        {
                            if (sProjID1 != string.Empty)
                            {
                                strSQLAll[0] = strSQLAll[0] + strAsciAssociationAddendum + " AND  FILE_INDEX.DOC_TYPE = " + (Int32)DocumentType.Correspondence + " And ORDER_MASTER.ORDER_NO = N'" + oTools.CompileSQL(sProjID1) + "'";
                            }
                            else
                            {
                                strSQLAll[0] = strSQLAll[0] + strAsciAssociationAddendum + " AND  FILE_INDEX.DOC_TYPE = " + (Int32)DocumentType.Correspondence + "";
                            }
                        }
                        else
                        {
                            strSQLAll[0] = strSQLAll[0] + strAsciAssociationAddendum + " AND  FILE_INDEX.DOC_TYPE = " + (Int32)DocumentType.Correspondence + "  ";

                        }
                    }

                }

                #region Add the where constraints to the SQL query
                // On Oracle both sides are upper-cased to match regardless of case. Otherwise the
                // value goes in as typed and the database collation decides how case is handled.
                // The trailing % makes it a prefix match.
                if (sDocNumber1.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_INFO.DOC_NO) like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sDocNumber1).ToUpper()) + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_INFO.DOC_NO like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sDocNumber1)) + "%' ";
                }

                // The revision uses = rather than LIKE, so "B" finds only revision B.
                if (sRevision1.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_INFO.REV_NO_VALUE) =  N'" + oTools.CompileSQL(sRevision1).ToUpper() + "' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_INFO.REV_NO_VALUE =  N'" + oTools.CompileSQL(sRevision1) + "' ";
                }

                if (sDocDescription1.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_INFO.DOC_DESCRIPTION) like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sDocDescription1).ToUpper()) + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_INFO.DOC_DESCRIPTION like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sDocDescription1)) + "%' ";
                }

                if (sGenealogy1.Trim().Equals("") == false)
                {
                    // A genealogy chosen from the list (iSelectedIndex 1 with an iGeno other than
                    // -1) is matched by key. Otherwise, an empty sGenealogyString means free text,
                    // matched as a prefix of GENEALOGY_STRING, and a non-empty one means the key
                    // in iDocGen is used.
                    if (iSelectedIndex == 1 && iGeno != -1)
                    {
                        if (IsOracle())
                            sWhereAdd = sWhereAdd + "And UPPER(GENEALOGY.GENO_KEY) =  N'" + iGeno.ToString() + "' ";
                        else
                            sWhereAdd = sWhereAdd + "And GENEALOGY.GENO_KEY = " + iGeno.ToString() + " ";
                    }
                    else
                    {
                        if (sGenealogyString.Trim().Equals(""))
                        {
                            if (IsOracle())
                                sWhereAdd = sWhereAdd + "AND DOC_INFO.GENO_KEY IN " +
                                " (SELECT GENO_KEY FROM GENEALOGY WHERE GENEALOGY_STRING LIKE  N'" + oTools.CompileSQL(sGenealogy1.Trim()) + "%')";
                            else
                                sWhereAdd = sWhereAdd + "AND DOC_INFO.GENO_KEY IN " +
                                " (SELECT GENO_KEY FROM GENEALOGY WHERE GENEALOGY_STRING LIKE  N'" + oTools.HandleWildCharsInWhereClause(oTools.CompileSQL(sGenealogy1.Trim())) + "%')";
                        }
                        else
                        {
                            sWhereAdd = sWhereAdd + "And GENEALOGY.GENO_KEY = " + iDocGen.ToString() + " ";
                        }

                    }
                }

                if (sStatusCode1.Trim().Equals("") == false)
                {
                    // The CASE picks the project's own lifecycle description when ORDER_LCS has
                    // one, and falls back to LIFECYCLE_STATUS_MASTER through the LCS alias.
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(CASE WHEN ORDER_LCS.STATUS_DESC IS NOT NULL THEN ORDER_LCS.STATUS_DESC ELSE LCS.STATUS_DESC END) like  N'" + oTools.CompileSQL(sStatusCode1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And CASE WHEN ORDER_LCS.STATUS_DESC IS NOT NULL THEN ORDER_LCS.STATUS_DESC ELSE LCS.STATUS_DESC END like  N'" + oTools.CompileSQL(sStatusCode1) + "%' ";
                }

                if (sDocumentOrigin1.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_ORG_MSTR.CODE) like  N'" + oTools.CompileSQL(sDocumentOrigin1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_ORG_MSTR.CODE like  N'" + oTools.CompileSQL(sDocumentOrigin1) + "%' ";
                }

                // Codes other than 5 add a DOC_STATUS equality; for example, Released gives "And
                // DOC_INFO.DOC_STATUS = 3". Code 5 leaves status unfiltered.
                if (iSql != 4 && iSql != 5)
                {
                    sWhereAdd = sWhereAdd + "And DOC_INFO.DOC_STATUS = " + iSql.ToString() + " ";
                }
                else if (iSql == 4)
                {
                    sWhereAdd = sWhereAdd + "And DOC_INFO.DOC_STATUS = " + iSql.ToString() + " ";
                }

                if (sFileType1.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(FILE_INDEX.FILE_TYPE) like  N'" + oTools.CompileSQL(sFileType1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And FILE_INDEX.FILE_TYPE like  N'" + oTools.CompileSQL(sFileType1) + "%' ";
                }

                // Only iFileCompo equal to 1 filters FILE_COMPOSITION. 0, -1 or any other parsed
                // number adds nothing.
                if (iFileCompo == 1)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "AND UPPER(DOC_INFO.FILE_COMPOSITION) = " + iFileCompo.ToString();
                    else
                        sWhereAdd = sWhereAdd + "AND DOC_INFO.FILE_COMPOSITION = " + iFileCompo.ToString();

                }

                if (sFileName1.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(FILE_INDEX.ORIGINAL_F_NAME) like  N'" + oTools.CompileSQL(sFileName1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And FILE_INDEX.ORIGINAL_F_NAME like  N'" + oTools.CompileSQL(sFileName1) + "%' ";
                }

                if (sSheetSize1.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_SIZE_MSTR.SHT_DESC) like  N'" + oTools.CompileSQL(sSheetSize1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_SIZE_MSTR.SHT_DESC like  N'" + oTools.CompileSQL(sSheetSize1) + "%' ";
                }

                if (sSheetNumber1.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_INFO.SHEET_NO) like  N'" + oTools.CompileSQL(sSheetNumber1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_INFO.SHEET_NO like  N'" + oTools.CompileSQL(sSheetNumber1) + "%' ";
                }

                if (sProjID1.Trim().Equals("") == false)
                {
                    // NONE, in any case, means documents without a project (ORDER_ID not
                    // positive). A supplied order number in sOrderNumber_Supplied replaces the
                    // prefix match with an exact one.
                    if (sProjID1.ToUpper() == "NONE")
                    {
                        sWhereAdd = sWhereAdd + "And DOC_INFO.ORDER_ID <= 0 ";
                    }

                    else
                    {
                        if (sOrderNumber_Supplied.Trim().Equals(""))
                        {
                            // On databases other than Oracle, each [ in the project id is replaced
                            // by %, so "AB[1" becomes LIKE N'AB%1%'.
                            if (IsOracle())
                                sWhereAdd = sWhereAdd + "And UPPER(ORDER_MASTER.ORDER_NO) like  N'" + oTools.CompileSQL(sProjID1).ToUpper() + "%' ";
                            else
                                sWhereAdd = sWhereAdd + "And ORDER_MASTER.ORDER_NO like  N'" + oTools.CompileSQL(sProjID1.Replace("[", "%")) + "%' ";
                        }
                        else
                        {

                            sWhereAdd = sWhereAdd + "And ORDER_MASTER.ORDER_NO =  N'" + oTools.CompileSQL(sOrderNumber_Supplied) + "' ";
                        }
                    }

                }

                if (sProjectType1.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(ORDER_TYPE_MSTR.ORDER_TYPE_DESC) like  N'" + oTools.CompileSQL(sProjectType1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And ORDER_TYPE_MSTR.ORDER_TYPE_DESC like  N'" + oTools.CompileSQL(sProjectType1) + "%' ";
                }

                if (sCusomerCode1.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(CUSTOMER_MSTR.CUSTOMER_CODE) like  N'" + oTools.CompileSQL(sCusomerCode1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And CUSTOMER_MSTR.CUSTOMER_CODE like  N'" + oTools.CompileSQL(sCusomerCode1) + "%' ";
                }

                if (sCustomerName1.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(CUSTOMER_MSTR.NAME) like  N'" + oTools.CompileSQL(sCustomerName1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And CUSTOMER_MSTR.NAME like  N'" + oTools.CompileSQL(sCustomerName1) + "%' ";
                }

                if (sCheckOutBy1.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(FILE_INDEX.COUT_BY) like  N'" + oTools.CompileSQL(sCheckOutBy1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And FILE_INDEX.COUT_BY like  N'" + oTools.CompileSQL(sCheckOutBy1) + "%' ";
                }

                // Ranges follow one pattern: start only gives >=, end only gives <=, and both give
                // BETWEEN. The values are the reformatted strings, which the database compares as
                // N'' literals.
                if (sCheckOutStart1.Trim().Equals("") == false || sCheckOutEnd1.Trim().Equals("") == false)
                {


                    if (sCheckOutStart1.Trim().Equals("") == false && sCheckOutEnd1.Trim().Equals(""))
                    {
                        sWhereAdd = sWhereAdd + "And FILE_INDEX.COUT_ON >=  N'" + sCheckOutStart1 + "' ";
                    }
                    else if (sCheckOutStart1.Trim().Equals("") == true && sCheckOutEnd1.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + "And FILE_INDEX.COUT_ON <=  N'" + sCheckOutEnd1 + "' ";
                    }
                    else if (sCheckOutStart1.Trim().Equals("") == false && sCheckOutEnd1.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + "And FILE_INDEX.COUT_ON between  N'" + sCheckOutStart1 + "' and  N'" + sCheckOutEnd1 + "' ";
                    }
                }

                if (sCheckOutPC1.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(FILE_INDEX.COUT_MCID) like  N'" + oTools.CompileSQL(sCheckOutPC1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And FILE_INDEX.COUT_MCID like  N'" + oTools.CompileSQL(sCheckOutPC1) + "%' ";
                }

                if (sLastEditedBy1.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_INFO.LAST_EDITED_BY) like  N'" + oTools.CompileSQL(sLastEditedBy1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_INFO.LAST_EDITED_BY like  N'" + oTools.CompileSQL(sLastEditedBy1) + "%' ";
                }

                if (sLastEditedOnStart1.Trim().Equals("") == false || sLastEditedOnEnd1.Trim().Equals("") == false)
                {

                    if (sLastEditedOnStart1.Trim().Equals("") == false && sLastEditedOnEnd1.Trim().Equals(""))
                    {
                        sWhereAdd = sWhereAdd + "And DOC_INFO.LAST_EDITED_ON >=  N'" + sLastEditedOnStart1 + "' ";
                    }
                    else if (sLastEditedOnStart1.Trim().Equals("") == true && sLastEditedOnEnd1.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + "And DOC_INFO.LAST_EDITED_ON <=  N'" + sLastEditedOnEnd1 + "' ";
                    }
                    else if (sLastEditedOnStart1.Trim().Equals("") == false && sLastEditedOnEnd1.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + "And DOC_INFO.LAST_EDITED_ON between  N'" + sLastEditedOnStart1 + "' and  N'" + sLastEditedOnEnd1 + "' ";
                    }
                }

                if (sSystemCode1.Trim().Equals("") == false)
                {
                    // GROUP_CODE is written without a table name and refers to the column exposed
                    // by the STRUC derived table.
                    sWhereAdd = sWhereAdd + " AND GROUP_CODE like  N'" + oTools.CompileSQL(sSystemCode1) + "%' ";
                }
                if (sReleasedBy1.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_INFO.RELEASED_BY) like  N'" + oTools.CompileSQL(sReleasedBy1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_INFO.RELEASED_BY like  N'" + oTools.CompileSQL(sReleasedBy1) + "%' ";
                }

                if (sReleasedOnStart1.Trim().Equals("") == false || sReleasedOnEnd1.Trim().Equals("") == false)
                {

                    if (sReleasedOnStart1.Trim().Equals("") == false && sReleasedOnEnd1.Trim().Equals(""))
                    {
                        // The release range filters DOC_INFO.APPROVED_ON.
                        sWhereAdd = sWhereAdd + "And DOC_INFO.APPROVED_ON >=  N'" + sReleasedOnStart1 + "' ";
                    }
                    else if (sReleasedOnStart1.Trim().Equals("") == true && sReleasedOnEnd1.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + "And DOC_INFO.APPROVED_ON <=  N'" + sReleasedOnEnd1 + "' ";
                    }
                    else if (sReleasedOnStart1.Trim().Equals("") == false && sReleasedOnEnd1.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + "And DOC_INFO.APPROVED_ON between  N'" + sReleasedOnStart1 + "' and  N'" + sReleasedOnEnd1 + "' ";
                    }
                }

                if (sTransmittalReleasedOnStart1.Trim().Equals("") == false || sTransmittalReleasedOnEnd1.Trim().Equals("") == false)
                {
                    if (sTransmittalReleasedOnStart1.Trim().Equals("") == false && sTransmittalReleasedOnEnd1.Trim().Equals(""))
                    {
                        // The transmittal release range filters DOC_INFO.RELEASED_ON.
                        sWhereAdd = sWhereAdd + "And DOC_INFO.RELEASED_ON >=  N'" + sTransmittalReleasedOnStart1 + "' ";
                    }
                    else if (sTransmittalReleasedOnStart1.Trim().Equals("") == true && sTransmittalReleasedOnEnd1.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + "And DOC_INFO.RELEASED_ON <=  N'" + sTransmittalReleasedOnEnd1 + "' ";
                    }
                    else if (sTransmittalReleasedOnStart1.Trim().Equals("") == false && sTransmittalReleasedOnEnd1.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + "And DOC_INFO.RELEASED_ON BETWEEN  N'" + sTransmittalReleasedOnStart1 + "' and  N'" + sTransmittalReleasedOnEnd1 + "' ";
                    }
                }

                if (sObsolete_By.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_INFO.OBSOLETE_BY) like  N'" + oTools.CompileSQL(sObsolete_By).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_INFO.OBSOLETE_BY like  N'" + oTools.CompileSQL(sObsolete_By) + "%' ";
                }

                if (sObsolete_Date_From.Trim().Equals("") == false || sObsolete_Date_To.Trim().Equals("") == false)
                {
                    if (sObsolete_Date_From.Trim().Equals("") == false && sObsolete_Date_To.Trim().Equals(""))
                    {
                        sWhereAdd = sWhereAdd + "And DOC_INFO.OBSOLETE_ON >=  N'" + sObsolete_Date_From + "' ";
                    }
                    else if (sObsolete_Date_From.Trim().Equals("") == true && sObsolete_Date_To.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + "And DOC_INFO.OBSOLETE_ON <=  N'" + sObsolete_Date_To + "' ";
                    }
                    else if (sObsolete_Date_From.Trim().Equals("") == false && sObsolete_Date_To.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + "And DOC_INFO.OBSOLETE_ON between  N'" + sObsolete_Date_From + "' and  N'" + sObsolete_Date_To + "' ";
                    }
                }

                if (sEndOfLifeDateFrom.Trim().Equals("") == false || sEndOfLifeDateTo.Trim().Equals("") == false)
                {
                    if (sEndOfLifeDateFrom.Trim().Equals("") == false && sEndOfLifeDateTo.Trim().Equals(""))
                    {
                        sWhereAdd = sWhereAdd + "And DOC_INFO.END_OF_LIFE >=  N'" + sEndOfLifeDateFrom + "' ";
                    }
                    else if (sEndOfLifeDateFrom.Trim().Equals("") == true && sEndOfLifeDateTo.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + "And DOC_INFO.END_OF_LIFE <=  N'" + sEndOfLifeDateTo + "' ";
                    }
                    else if (sEndOfLifeDateFrom.Trim().Equals("") == false && sEndOfLifeDateTo.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + "And DOC_INFO.END_OF_LIFE between  N'" + sEndOfLifeDateFrom + "' and  N'" + sEndOfLifeDateTo + "' ";
                    }
                }

                if (sCreatedBy1.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_INFO.CREATED_BY) like  N'" + oTools.CompileSQL(sCreatedBy1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_INFO.CREATED_BY like  N'" + oTools.CompileSQL(sCreatedBy1) + "%' ";
                }

                if (sCreatedOnStart1.Trim().Equals("") == false || sCreatedOnEnd1.Trim().Equals("") == false)
                {
                    if (sCreatedOnStart1.Trim().Equals("") == false && sCreatedOnEnd1.Trim().Equals(""))
                    {
                        sWhereAdd = sWhereAdd + "And DOC_INFO.CREATED_ON >=  N'" + sCreatedOnStart1 + "' ";
                    }
                    else if (sCreatedOnStart1.Trim().Equals("") == true && sCreatedOnEnd1.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + "And DOC_INFO.CREATED_ON <=  N'" + sCreatedOnEnd1 + "' ";
                    }
                    else if (sCreatedOnStart1.Trim().Equals("") == false && sCreatedOnEnd1.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + "And DOC_INFO.CREATED_ON between  N'" + sCreatedOnStart1 + "' and  N'" + sCreatedOnEnd1 + "' ";
                    }
                }

                // Mode 0 keeps files whose UPLOAD_STATUS is other than 0 and 3, and mode 1 keeps
                // those with 0 or 3. Mode -1 adds nothing.
                if (iAttachmentStatus != -1)
                {
                    if (iAttachmentStatus == 0)
                    {
                        sWhereAdd = sWhereAdd + "And ((FILE_INDEX.UPLOAD_STATUS <> 0 AND FILE_INDEX.UPLOAD_STATUS<>3)) ";

                    }
                    else if (iAttachmentStatus == 1)
                    {
                        sWhereAdd = sWhereAdd + "And (FILE_INDEX.UPLOAD_STATUS = 0 OR FILE_INDEX.UPLOAD_STATUS=3) ";
                    }
                }


                // Each association flag appends the fragment returned by the helper for its
                // AssoicationStatus. The helpers' text is appended as is, so it has to begin with
                // a connective like the other fragments.
                if (sContainsSpecterFiles1.Equals("1"))
                {
                    sWhereAdd = sWhereAdd + CreateCriteaForAsciationStatus(AssoicationStatus.Specter);
                }
                else if (sContainsSpecterFiles1.Equals("2"))
                {
                    sWhereAdd = sWhereAdd + CreateCriteaForAsciationStatusForNo(AssoicationStatus.Specter);
                }

                if (sContainsAttachments1.Equals("1"))
                {
                    sWhereAdd = sWhereAdd + CreateCriteaForAsciationStatus(AssoicationStatus.Attachments);
                }
                else if (sContainsAttachments1.Equals("2"))
                {
                    sWhereAdd = sWhereAdd + CreateCriteaForAsciationStatusForNo(AssoicationStatus.Attachments);
                }

                if (sContainsClientComments1.Equals("1"))
                {
                    sWhereAdd = sWhereAdd + CreateCriteaForAsciationStatus(AssoicationStatus.BlueslipComments);
                }
                else if (sContainsClientComments1.Equals("2"))
                {
                    sWhereAdd = sWhereAdd + CreateCriteaForAsciationStatusForNo(AssoicationStatus.BlueslipComments);
                }

                if (sContainsMarkups1.Equals("1"))
                {
                    sWhereAdd = sWhereAdd + CreateCriteaForAsciationStatus(AssoicationStatus.Markup);
                }
                else if (sContainsMarkups1.Equals("2"))
                {
                    sWhereAdd = sWhereAdd + CreateCriteaForAsciationStatusForNo(AssoicationStatus.Markup);
                }

                if (sContainsComments1.Equals("1"))
                {
                    sWhereAdd = sWhereAdd + CreateCriteaForAsciationStatus(AssoicationStatus.Remark);
                }
                else if (sContainsComments1.Equals("2"))
                {
                    sWhereAdd = sWhereAdd + CreateCriteaForAsciationStatusForNo(AssoicationStatus.Remark);
                }

                if (sContainsSquadCheckComments1.Trim().Equals("1"))
                {
                    sWhereAdd = sWhereAdd + CreateCriteaForAsciationStatus(AssoicationStatus.SquadCheck);
                }
                else if (sContainsSquadCheckComments1.Trim().Equals("2"))
                {
                    sWhereAdd = sWhereAdd + CreateCriteaForAsciationStatusForNo(AssoicationStatus.SquadCheck);
                }

                // The correspondence display filter built near the start joins the other
                // conditions here.
                if (eCorrespondenceDisplayMode != 0)
                {
                    sWhereAdd = sWhereAdd + sDocStatusFilter;
                }


                // The reference subquery has to return a single CORR_ID for the = comparison, and
                // a PARENT_CORR_ID of -1 is excluded.
                if (sRefNo.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "AND DOC_CORRESPONDENCE_DET.PARENT_CORR_ID = (SELECT DC.CORR_ID FROM DOC_CORRESPONDENCE DC " +
                                                "INNER JOIN DOC_INFO DI ON DI.IDOC_ID = DC.IDOC_ID WHERE UPPER(DI.DOC_NO)=  N'" + oTools.CompileSQL(sRefNo) + "') AND " +
                                                "DOC_CORRESPONDENCE_DET.PARENT_CORR_ID<>-1";
                    else
                        sWhereAdd = sWhereAdd + "AND DOC_CORRESPONDENCE_DET.PARENT_CORR_ID = (SELECT DC.CORR_ID FROM DOC_CORRESPONDENCE DC " +
                                                "INNER JOIN DOC_INFO DI ON DI.IDOC_ID = DC.IDOC_ID WHERE DI.DOC_NO =  N'" + oTools.CompileSQL(sRefNo) + "') AND " +
                                                "DOC_CORRESPONDENCE_DET.PARENT_CORR_ID<>-1";
                }

                // Skipped when the correspondence type is Outgoing (iCorrespType 1).
                if (sToBeRepliedBy != string.Empty && sToBeRepliedBy.Length > 0)
                {
                    if (iCorrespType != 1)
                        sWhereAdd = sWhereAdd + "And DOC_CORRESPONDENCE.TO_BE_REPLIED_BY like  N'" + oTools.CompileSQL(sToBeRepliedBy) + "%' ";

                }
                if (sMAIL_FROM1 != string.Empty)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_CORRESPONDENCE.MAIL_FROM) like  N'" + oTools.CompileSQL(sMAIL_FROM1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_CORRESPONDENCE.MAIL_FROM like  N'" + oTools.CompileSQL(sMAIL_FROM1) + "%' ";
                }

                if (sMAIL_TO1 != string.Empty)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_CORRESPONDENCE.MAIL_TO) like  N'" + oTools.CompileSQL(sMAIL_TO1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_CORRESPONDENCE.MAIL_TO like  N'" + oTools.CompileSQL(sMAIL_TO1) + "%' ";
                }

                if (sMAIL_CC1 != string.Empty)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_CORRESPONDENCE.MAIL_CC) like  N'" + oTools.CompileSQL(sMAIL_CC1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_CORRESPONDENCE.MAIL_CC like  N'" + oTools.CompileSQL(sMAIL_CC1) + "%' ";
                }

                if (sMAIL_RECEIPT_DATE1 != string.Empty)
                {
                    // Compares whole days. Style 106 gives day, abbreviated month and year, and
                    // the criterion is reformatted the same way, so the time part is ignored.
                    sWhereAdd = sWhereAdd + "And CONVERT(varchar,DOC_CORRESPONDENCE.MAIL_RECEIPT_DATE,106) =  N'" + Convert.ToDateTime(sMAIL_RECEIPT_DATE1).ToString("dd MMM yyyy", CultureInfo.CreateSpecificCulture("en-US")) + "' ";
                }

                if (sMAIL_SUBJECT1 != string.Empty)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_CORRESPONDENCE.MAIL_SUBJECT) like  N'" + oTools.CompileSQL(sMAIL_SUBJECT1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_CORRESPONDENCE.MAIL_SUBJECT like  N'" + oTools.CompileSQL(sMAIL_SUBJECT1) + "%' ";
                }

                if (sMAIL_BODY1 != string.Empty)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_CORRESPONDENCE.MAIL_BODY) like  N'" + oTools.CompileSQL(sMAIL_BODY1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_CORRESPONDENCE.MAIL_BODY like  N'" + oTools.CompileSQL(sMAIL_BODY1) + "%' ";
                }

                // Client and vendor numbers also go through CompileValueFilter, like the document
                // number and description.
                if (sClient_Doc_No.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_INFO.CLIENT_DOC_NO) like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sClient_Doc_No).ToUpper()) + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_INFO.CLIENT_DOC_NO like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sClient_Doc_No)) + "%' ";
                }

                if (sVendor_Doc_No.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_INFO.VENDOR_DOC_NO) like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sVendor_Doc_No).ToUpper()) + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_INFO.VENDOR_DOC_NO like  N'" + oTools.CompileValueFilter(oTools.CompileSQL(sVendor_Doc_No)) + "%' ";
                }

                if (sExt_Agency_Trn_No.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_INFO.EXT_AGENCY_TRN_NO) like  N'" + oTools.CompileSQL(sExt_Agency_Trn_No).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_INFO.EXT_AGENCY_TRN_NO like  N'" + oTools.CompileSQL(sExt_Agency_Trn_No) + "%' ";
                }

                if (sExt_Agency_Trn_Rcpt_Date_From.Trim().Equals("") == false || sExt_Agency_Trn_Rcpt_Date_To.Trim().Equals("") == false)
                {
                    if (sExt_Agency_Trn_Rcpt_Date_From.Trim().Equals("") == false && sExt_Agency_Trn_Rcpt_Date_To.Trim().Equals(""))
                    {
                        sWhereAdd = sWhereAdd + " And DOC_INFO.EXT_AGENCY_TRN_RCPT_DATE >=  N'" + sExt_Agency_Trn_Rcpt_Date_From + "' ";
                    }
                    else if (sExt_Agency_Trn_Rcpt_Date_From.Trim().Equals("") == true && sExt_Agency_Trn_Rcpt_Date_To.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + " And DOC_INFO.EXT_AGENCY_TRN_RCPT_DATE <=  N'" + sExt_Agency_Trn_Rcpt_Date_To + "' ";
                    }
                    else if (sExt_Agency_Trn_Rcpt_Date_From.Trim().Equals("") == false && sExt_Agency_Trn_Rcpt_Date_To.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + " And DOC_INFO.EXT_AGENCY_TRN_RCPT_DATE  between  N'" + sExt_Agency_Trn_Rcpt_Date_From + "' and  N'" + sExt_Agency_Trn_Rcpt_Date_To + "' ";
                    }
                }

                // Because AND binds before OR, this reads: the user revision starts with the
                // value, or the internal revision starts with it and there is no user revision.
                if (sRevisionNumber1.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And (UPPER(DOC_INFO.USER_REV_NO_VALUE) like  N'" + oTools.CompileSQL(sRevisionNumber1).ToUpper() +
                                   "%'OR UPPER(DOC_INFO.REV_NO_VALUE)LIKE  N'" + oTools.CompileSQL(sRevisionNumber1).ToUpper() + "%'" +
                                   "AND(DOC_INFO.USER_REV_NO_VALUE IS NULL))";
                    else
                        sWhereAdd = sWhereAdd + "And (DOC_INFO.USER_REV_NO_VALUE like  N'" + oTools.CompileSQL(sRevisionNumber1) +
                                    "%'OR UPPER(DOC_INFO.REV_NO_VALUE)LIKE  N'" + oTools.CompileSQL(sRevisionNumber1).ToUpper() + "%'" +
                                    "AND(DOC_INFO.USER_REV_NO_VALUE IS NULL))";

                }

                // Incoming and Outgoing filter MAIL_DIRECTION 0 and 1. <ALL>, stored as 2, only
                // requires the correspondence file type.
                if (iCorrespType != -1)
                {
                    if (iCorrespType == 0)
                    {
                        sWhereAdd = sWhereAdd + "And DOC_CORRESPONDENCE.MAIL_DIRECTION = 0 ";
                    }
                    else if (iCorrespType == 1)
                    {
                        sWhereAdd = sWhereAdd + "And DOC_CORRESPONDENCE.MAIL_DIRECTION = 1 ";
                    }
                    else if (iCorrespType == 2)
                    {
                        sWhereAdd = sWhereAdd + "And FILE_INDEX.DOC_TYPE  = " + (Int32)DocumentType.Correspondence + " ";
                    }
                }
                // Only 1 restricts the results to correspondence; 0 adds nothing.
                if (iOnlyCorrespondence != -1)
                {
                    if (iOnlyCorrespondence == 1)
                    {
                        sWhereAdd = sWhereAdd + "And FILE_INDEX.DOC_TYPE  = " + (Int32)DocumentType.Correspondence;
                    }
                }
                // A single document type adds an equality on FILE_INDEX.DOC_TYPE. The value 0,
                // from <ALL>, adds an OR over main documents, squad-check comments, correspondence
                // and client comments.
                if (iDocType != -1)
                {
                    if (iDocType == (Int32)DocumentType.MainDocument)
                    {
                        sWhereAdd = sWhereAdd + "And FILE_INDEX.DOC_TYPE  = " + (Int32)DocumentType.MainDocument;
                    }
                    else if (iDocType == (Int32)DocumentType.SquadCheckComment)
                    {
                        sWhereAdd = sWhereAdd + "And FILE_INDEX.DOC_TYPE  = " + (Int32)DocumentType.SquadCheckComment;
                    }
                    else if (iDocType == (Int32)DocumentType.Correspondence)
                    {
                        sWhereAdd = sWhereAdd + "And FILE_INDEX.DOC_TYPE  = " + (Int32)DocumentType.Correspondence;
                    }
                    else if (iDocType == (Int32)DocumentType.ClientComment)
                    {
                        sWhereAdd = sWhereAdd + "And FILE_INDEX.DOC_TYPE  = " + (Int32)DocumentType.ClientComment;
                    }
                    else if (iDocType == 0)
                    {
                        sWhereAdd = sWhereAdd + "And (FILE_INDEX.DOC_TYPE  = " + (Int32)DocumentType.MainDocument + " OR FILE_INDEX.DOC_TYPE  = " + (Int32)DocumentType.SquadCheckComment + " OR FILE_INDEX.DOC_TYPE  = " + (Int32)DocumentType.Correspondence + " OR FILE_INDEX.DOC_TYPE  = " + (Int32)DocumentType.ClientComment + ")";
                    }
                }

                // Part numbers are matched through the PD and PM joins, so a document linked to
                // several parts can match on any of them.
                if (sPartNumber1 != string.Empty)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(PM.PART_NO) like  N'" + oTools.CompileSQL(sPartNumber1).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And PM.PART_NO like  N'" + oTools.CompileSQL(sPartNumber1) + "%' ";
                }

                // Receive-back dates filter EXPECTED_REPLY_RECEIPT_DATE, and the expected-reply
                // block below filters EXPECTED_REPLY_DATE.
                if (sReceiveBackDateFromOut.Trim().Equals("") == false || sReceiveBackDateToOut.Trim().Equals("") == false)
                {
                    if (sReceiveBackDateFromOut.Trim().Equals("") == false && sReceiveBackDateToOut.Trim().Equals(""))
                    {
                        sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.EXPECTED_REPLY_RECEIPT_DATE >=  N'" + sReceiveBackDateFromOut + "' ";
                    }
                    else if (sReceiveBackDateFromOut.Trim().Equals("") == true && sReceiveBackDateToOut.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.EXPECTED_REPLY_RECEIPT_DATE  <=  N'" + sReceiveBackDateToOut + "' ";
                    }
                    else if (sReceiveBackDateFromOut.Trim().Equals("") == false && sReceiveBackDateToOut.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.EXPECTED_REPLY_RECEIPT_DATE  between  N'" + sReceiveBackDateFromOut + "' and  N'" + sReceiveBackDateToOut + "' ";
                    }
                }

                if (sExpectedReceiveDateFromOut.Trim().Equals("") == false || sExpectedReceiveDateToOut.Trim().Equals("") == false)
                {
                    if (sExpectedReceiveDateFromOut.Trim().Equals("") == false && sExpectedReceiveDateToOut.Trim().Equals(""))
                    {
                        sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.EXPECTED_REPLY_DATE >=  N'" + sExpectedReceiveDateFromOut + "' ";
                    }
                    else if (sExpectedReceiveDateFromOut.Trim().Equals("") == true && sExpectedReceiveDateToOut.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.EXPECTED_REPLY_DATE <=  N'" + sExpectedReceiveDateToOut + "' ";
                    }
                    else if (sExpectedReceiveDateFromOut.Trim().Equals("") == false && sExpectedReceiveDateToOut.Trim() != "")
                    {
                        sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.EXPECTED_REPLY_DATE  between  N'" + sExpectedReceiveDateFromOut + "' and  N'" + sExpectedReceiveDateToOut + "' ";
                    }
                }


                // When an RPLY_REQ row was read, setting any of the four receive-back or
                // expected-reply dates forces REPLY_REQUIRED = 1. Otherwise only a value of "1"
                // adds that test, and "0" adds nothing.
                if (sReplyRequired != string.Empty)
                {
                    if ((!(sReceiveBackDateFromOut.Trim().Equals("") && sReceiveBackDateToOut.Trim().Equals("") && sExpectedReceiveDateFromOut.Trim().Equals("")) ||
                        !(sExpectedReceiveDateToOut.Trim().Equals(""))))
                        sWhereAdd = sWhereAdd + "And DOC_CORRESPONDENCE.REPLY_REQUIRED = 1";
                    else if (sReplyRequired == "1")
                        sWhereAdd = sWhereAdd + "And DOC_CORRESPONDENCE.REPLY_REQUIRED = " + Convert.ToInt32(sReplyRequired);
                }

                // Unlike the earlier ranges, these tests are not wrapped in an outer check that
                // either bound is set. When both are empty, none of the three branches matches.
                if (sLetterDateFrom.Trim().Equals("") == false && sLetterDateTo.Trim().Equals(""))
                {
                    sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.LETTER_DATE >=  N'" + sLetterDateFrom + "' ";
                }
                else if (sLetterDateFrom.Trim().Equals("") == true && sLetterDateTo.Trim() != "")
                {
                    sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.LETTER_DATE  <=  N'" + sLetterDateTo + "' ";
                }
                else if (sLetterDateFrom.Trim().Equals("") == false && sLetterDateTo.Trim() != "")
                {
                    sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.LETTER_DATE  between  N'" + sLetterDateFrom + "' and  N'" + sLetterDateTo + "' ";
                }

                if (sIssueReceiptDateFrom.Trim().Equals("") == false && sIssueReceiptDateTo.Trim().Equals(""))
                {
                    sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.CORR_ISSUE_DATE >=  N'" + sIssueReceiptDateFrom + "' ";
                }
                else if (sIssueReceiptDateFrom.Trim().Equals("") == true && sIssueReceiptDateTo.Trim() != "")
                {
                    sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.CORR_ISSUE_DATE  <=  N'" + sIssueReceiptDateTo + "' ";
                }
                else if (sIssueReceiptDateFrom.Trim().Equals("") == false && sIssueReceiptDateTo.Trim() != "")
                {
                    sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.CORR_ISSUE_DATE  between  N'" + sIssueReceiptDateFrom + "' and  N'" + sIssueReceiptDateTo + "' ";
                }

                // Receipt dates are ignored for Outgoing correspondence.
                if (sReceiptDateFromOut.Trim().Equals("") == false && sReceiptDateToOut.Trim().Equals(""))
                {
                    if (iCorrespType != 1)
                        sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.CORR_RECEIPT_DATE >=  N'" + sReceiptDateFromOut + "' ";
                }
                else if (sReceiptDateFromOut.Trim().Equals("") == true && sReceiptDateToOut.Trim() != "")
                {
                    if (iCorrespType != 1)
                        sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.CORR_RECEIPT_DATE  <=  N'" + sReceiptDateToOut + "' ";
                }
                else if (sReceiptDateFromOut.Trim().Equals("") == false && sReceiptDateToOut.Trim() != "")
                {
                    if (iCorrespType != 1)
                        sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.CORR_RECEIPT_DATE  between  N'" + sReceiptDateFromOut + "' and  N'" + sReceiptDateToOut + "' ";
                }

                if (sReplyExpectedFrom.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_CORRESPONDENCE.REPLAY_EXPECTED_FROM) like  N'" + oTools.CompileSQL(sReplyExpectedFrom).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_CORRESPONDENCE.REPLAY_EXPECTED_FROM like  N'" + oTools.CompileSQL(sReplyExpectedFrom) + "%' ";
                }

                if (sReplyReceivedBy.Trim().Equals("") == false)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And UPPER(DOC_CORRESPONDENCE.REPLY_RECEIVED_BY) like  N'" + oTools.CompileSQL(sReplyReceivedBy).ToUpper() + "%' ";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_CORRESPONDENCE.REPLY_RECEIVED_BY like  N'" + oTools.CompileSQL(sReplyReceivedBy) + "%' ";
                }

                if (sReplyReceiptDateFromOut.Trim().Equals("") == false && sReplyReceiptDateToOut.Trim().Equals(""))
                {
                    sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.REPLAY_RECEIPT_DATE >=  N'" + sReplyReceiptDateFromOut + "' ";
                }
                else if (sReplyReceiptDateFromOut.Trim().Equals("") == true && sReplyReceiptDateToOut.Trim() != "")
                {
                    sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.REPLAY_RECEIPT_DATE  <=  N'" + sReplyReceiptDateToOut + "' ";
                }
                else if (sReplyReceiptDateFromOut.Trim().Equals("") == false && sReplyReceiptDateToOut.Trim() != "")
                {
                    sWhereAdd = sWhereAdd + " And DOC_CORRESPONDENCE.REPLAY_RECEIPT_DATE  between  N'" + sReplyReceiptDateFromOut + "' and  N'" + sReplyReceiptDateToOut + "' ";
                }

                // A replied correspondence is one whose CORR_ID appears as a PARENT_CORR_ID in
                // DOC_CORRESPONDENCE_DET. Both branches also require REPLY_REQUIRED=1.
                if (iIsReplied == 1)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And DOC_CORRESPONDENCE.REPLY_REQUIRED=1 and DOC_CORRESPONDENCE.CORR_ID IN (SELECT PARENT_CORR_ID FROM DOC_CORRESPONDENCE_DET)";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_CORRESPONDENCE.REPLY_REQUIRED=1 and DOC_CORRESPONDENCE.CORR_ID IN (SELECT PARENT_CORR_ID FROM DOC_CORRESPONDENCE_DET)";
                }
                else if (iIsReplied == 0)
                {
                    if (IsOracle())
                        sWhereAdd = sWhereAdd + "And DOC_CORRESPONDENCE.REPLY_REQUIRED=1 and DOC_CORRESPONDENCE.CORR_ID NOT IN (SELECT PARENT_CORR_ID FROM DOC_CORRESPONDENCE_DET)";
                    else
                        sWhereAdd = sWhereAdd + "And DOC_CORRESPONDENCE.REPLY_REQUIRED=1 and DOC_CORRESPONDENCE.CORR_ID NOT IN (SELECT PARENT_CORR_ID FROM DOC_CORRESPONDENCE_DET)";
                }

                // Content-search hits become an IN list of quoted ids; for example, rows 12 and 40
                // give " And DOC_INFO.IDOC_ID IN( N'12', N'40')". Without an IDOC_ID column, no
                // condition is added.
                if (isContentSearch)
                {
                    string sIDOC_ID = string.Empty;
                    if (oDsContent.Tables[0].Columns.Contains("IDOC_ID"))
                    {
                        foreach (DataRow oRowLocal in oDsContent.Tables[0].Rows)
                        {
                            if (sIDOC_ID == string.Empty)
                            {
                                sIDOC_ID = oRowLocal["IDOC_ID"].ToString();
                            }
                            else
                            {
                                sIDOC_ID = sIDOC_ID + "', N'" + oRowLocal["IDOC_ID"].ToString();
                            }

                        }
                        sWhereAdd = sWhereAdd + " And  DOC_INFO.IDOC_ID IN( N'" + sIDOC_ID + "')";
                    }
                }

                // Pairs with the team-restricted WFT apply. Documents with no row for this team
                // have a null WF_TEAM_ID and fail the test.
                if (iCriteria_WF_Team_Id > 0)
                {
                    sWhereAdd = sWhereAdd + " AND  WFT.WF_TEAM_ID = " + iCriteria_WF_Team_Id;
                }

                if (sTransmittalRefNo.Length > 0)
                {
                    // sTransmittalRefNo already passed through CompileSQL when it was read, so it
                    // is placed here directly.
                    sWhereAdd = sWhereAdd + " AND TM.TRANS_REF_NO =  N'" + sTransmittalRefNo + "'";
                }

                #endregion


                string sWhereAdd2 = string.Empty;

                // A document matches the keyword when any full-text join found its key. The
                // condition goes at the front of sOrderBy for the row query, and is appended
                // separately to the count query, which does not use sOrderBy.
                if (anyCriteriaIncludedInKeywordSearch.Equals(true))
                {
                    sWhereAdd2 = $@" AND (OMF.[KEY] IS NOT NULL  OR DIF.[KEY] IS  NOT NULL OR FIF.[KEY] IS NOT NULL OR DCF.[KEY] IS NOT NULL
                            OR DOMF.[KEY] IS NOT NULL OR GF.[KEY] IS NOT NULL OR LSMF.[KEY] IS NOT NULL OR WTMF.[KEY] IS NOT NULL
                            OR  CMF.[KEY] IS NOT NULL OR DSMF.[KEY] IS NOT NULL) ";
                    sOrderBy = sWhereAdd2 + sOrderBy;
                }

                // Paging works by id. With iMoreresults 1, only ids above iLDocid are fetched, in
                // ascending id order, so with a cap of 500 each page continues after the id held
                // in iLDocid.
                if (iMoreresults == 1)
                {
                    sOrderBy = $@" {sOrderBy} AND DOC_INFO.IDOC_ID > " + iLDocid.ToString() + "ORDER BY DOC_INFO.IDOC_ID ASC";
                }
                else
                {
                    // A fresh search also orders by ascending IDOC_ID, so pages line up with the
                    // id-based continuation.
                    sOrderBy = $@"{sOrderBy} ORDER BY DOC_INFO.IDOC_ID ASC";
                }

                string filter_DOC_STATUS = string.Empty;

                // For non-workflow document lookups, status 3 is excluded, along with documents
                // linked to parts, WBS objects or workflow runs.
                if (bCalledForNonWFDocs == true)
                {
                    filter_DOC_STATUS = " AND DOC_INFO.DOC_STATUS<> " + 3 +
                                        " AND NOT EXISTS(SELECT IDOC_ID as OBJECT_ID FROM PART_DOCUMENTS WHERE PART_DOCUMENTS.IDOC_ID =DOC_INFO.IDOC_ID" +
                                        "  UNION SELECT OBJECT_ID FROM WBS_OBJECTS WHERE WBS_OBJECTS.OBJECT_ID =DOC_INFO.IDOC_ID AND OBJECT_TYPE=0" +
                                        @" UNION SELECT OBJECT_ID FROM WF_RUN WHERE WF_RUN.OBJECT_ID =DOC_INFO.IDOC_ID AND OBJECT_TYPE='DOC')";
                }

                // The row query's order is: filters, then the Oracle rownum cap, sFilterList, the
                // custom WHERE, the status filter, and finally the tail holding the keyword test,
                // paging and ORDER BY.
                strSQLAll[0] = strSQLAll[0] + sWhereAdd + strMaxRowSearchCondition + sFilterList + sCustWhere + filter_DOC_STATUS + sOrderBy;
                // The count query gets the same filters but no cap, paging or ORDER BY, followed
                // by the keyword test and the closing parenthesis of the derived table.
                strSQLAll[1] = strSQLAll[1] + sWhereAdd + sFilterList + sCustWhere + filter_DOC_STATUS + sWhereAdd2 + " )A";

                // Dashboard calls run both statements at once and show the results only when
                // GetData returns a positive value.
                if (iIsCallFromDashboard == 1)
                {
                    iRet = (Int32)oTools.GetData(oTools.Native, strSQLAll, ref oDs, ref sMsg);
                    if (iRet > 0)
                    {

                        ShowSearchResults(oDs);
                    }
                }
                else if (ilsCallFromWrenchDocuments == 1)
                {
                    // Wrench-document calls take the same synchronous path.
                    iRet = (Int32)oTools.GetData(oTools.Native, strSQLAll, ref oDs, ref sMsg);
                    if (iRet > 0)
                    {
                        ShowSearchResults(oDs);
                    }
                }
                else
                {
                    // Other calls keep the statements in sDocSearch and run them on a worker
                    // thread instead of the UI thread.
                    sDocSearch = new string[strSQLAll.Length];
                    sDocSearch = strSQLAll;

                    // A worker still running from an earlier search is stopped and dropped before
                    // a new one starts.
                    if (newThrd != null)
                    {
                        if (newThrd.IsAlive)
                        {
                            newThrd.Abort();
                            newThrd = null;
                        }
                    }

                    if (mt != null)
                    {
                        mt = null;
                    }

                    // StartProgress is set before the thread starts.
                    StartProgress = true;
                    Cursor.Current = Cursors.WaitCursor;
                    // mt is built from both statements, oTools and the form, and its run method is
                    // the thread's entry point.
                    mt = new MyThread(strSQLAll, ref oTools, this);

                    newThrd = new Thread(mt.run);
                    // As a background thread, it does not keep the process alive when the
                    // application exits.
                    newThrd.IsBackground = true;
                    newThrd.Start();

                    Cursor.Current = Cursors.WaitCursor;

                    if (mt != null)
                    {
                        oDs = mt.oDs;
                    }

                }
            }

            catch (Exception ex)
            {
                // Any exception while building or running the search is shown as an error box,
                // including a date Convert.ToDateTime cannot parse or a folder-rule failure. The
                // tidy-up below still runs.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Clears the status text, restores the cursor and re-enables the filters. This runs
            // after success, after a caught exception and right after the threaded hand-off, while
            // the worker may still be running.
            oTools.Msg();
            Cursor.Current = Cursors.Default;
            EnableAll(bCancel);

        }

    }

}
