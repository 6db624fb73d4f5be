using System;
using System.Data;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms;
using Shared;

namespace Document
{
    public partial class frmAdvancedSearch : Form , IDocumentSearch
    {
        private void frmAdvancedSearch_CustomRowCellEdit_Corres(object sender, CustomRowCellEditEventArgs e)
        {
        }

        private void frmAdvancedSearch_CustomRowCellEdit_Asso(object sender, CustomRowCellEditEventArgs e)
        {

            try
            {
                // Only the value column gets a per-row editor. Other columns keep the editor set
                // on the column.
                if (e.Column != gcAValue) return;
                DataRow drTemp = ((GridView)grdAttachSearchOptions.MainView).GetDataRow(e.RowHandle);
                // The FIELD text, trimmed, chooses the editor. Any field not listed keeps the
                // column's default editor.
                switch (drTemp["FIELD"].ToString().Trim())
                {
                    case "ASSOCIATION_TYPE":
                        e.RepositoryItem = rpiAssoType;
                        break;
                    case "ASSOC_PURPOSE":
                        e.RepositoryItem = rptAssoPurpose;
                        break;
                    case "ORIGINAL_F_NAME_ATTACH":
                        e.RepositoryItem = rptAssoFileName;
                        break;
                    case "CREATED_BY_ATTACH":
                        e.RepositoryItem = rptAssoCreatedBy;
                        // The repository item is shared by all rows, so this tag holds the handle
                        // from the most recent call for a created-by row.
                        rptAssoCreatedBy.Buttons[0].Tag = e.RowHandle;
                        break;
                    case "CREATED_ON_ATTACH":
                        e.RepositoryItem = rptDateAttachOn;
                        break;
                    case "LAST_EDITED_BY_ATTACH":
                        e.RepositoryItem = rptAssoEditedBy;
                        // Same as above: the tag keeps only the most recently assigned row handle.
                        rptAssoEditedBy.Buttons[0].Tag = e.RowHandle;
                        break;
                    case "LAST_EDITED_ON_ATTACH":
                        e.RepositoryItem = rptDateLastEditAttach;
                        break;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Errors are logged and swallowed. The inner catch keeps a logging failure
                    // from escaping the event handler.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", Name, " Document");
                }
                catch
                {
                }
            }
        }

#if OLD_SEARCH
        private void ManageSearchOld()
        {
            try
            {
                // While the stop button is visible, this call goes to KillSearchThread instead of
                // starting a search.
                if (tsbtnStopSearch.Visible == false)
                {
                    // Pending cell edits are posted first so CheckAttachSearch and the search read
                    // the values just typed.
                    PostEditor();
                    if (txtContSearch.Text.Trim() != string.Empty)
                        isContentSearch = true;
                    else
                        isContentSearch = false;
                    if (CheckAttachSearch())
                        isAttachSearch = true;
                    else
                        isAttachSearch = false;
                    if (isAttachSearch)
                    {
                        // An attachment search takes precedence and clears the content flag even
                        // when content text was entered.
                        isContentSearch = false;
                        SearchAttachements();
                    }
                    else
                    {
                        if (isContentSearch)
                        {
                            // Documents are searched only when ContentSearch returns 1.
                            if (ContentSearch() == 1)
                                SearchDocumentsOld();
                        }
                        else
                            SearchDocumentsOld();
                    }
                }
                else
                    KillSearchThread();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ManageSearch ", "frmAdvancedSearch", " Document");
                }
                catch
                {
                }
            }
        }
#endif
        private void ManageSearch()
        {
            try
            {
                // Posts edits before CheckAttachSearch reads the criteria grids.
                PostEditor();
                if (CheckAttachSearch())
                    isAttachSearch = true;
                else
                    isAttachSearch = false;
                 
                // Incremented before the search starts, so the new count is already in place when
                // SearchDocuments runs.
                iDocSearchAsyncCallCount++;
                // When checked, a category search runs even if attachment criteria are present.
                // isAttachSearch is still updated.
                if (chkSearch.Checked)
                {
                    SearchDocuments(NucleusEnumerators.Document.SearchType.BYCATEGORY);
                }
                else
                {
                    if (isAttachSearch)
                        SearchDocuments(NucleusEnumerators.Document.SearchType.BYATTACH);
                    else
                        SearchDocuments(NucleusEnumerators.Document.SearchType.BYCATEGORY);
                }              
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ManageSearch ", "frmAdvancedSearch", " Document");
                }
                catch { }
            }
        }
        /// <summary>
        /// Shows a search's results: the callback of cSearch.ObjectSearchAsync (through
        /// oTools.oDocSearch) and the synchronous paths of SearchDocuments. Document results go to
        /// grdSR, attachment results to grdAttachement; a "more results" page is added to the rows
        /// already shown.
        /// </summary>
        public void ShowSearchResultsNuclues(DataSet oDsResults, string sMessage, NucleusEnumerators.Document.SearchType eSearchType)
        {
            DataTable oDtResult = null;
            try
            {
                if (sMessage != null && sMessage.Length > 0)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (oDsResults != null && oDsResults.Tables.Count > 0)
                {
                    oDtResult = oDsResults.Tables[0];
                    if (!oDtResult.Columns.Contains("ICHK"))
                        oDtResult.Columns.Add("ICHK", typeof(int)).DefaultValue = 0;

                    if (eSearchType == NucleusEnumerators.Document.SearchType.BYATTACH || eSearchType == NucleusEnumerators.Document.SearchType.Attachments)
                    {
                        grdAttachement.DataSource = oDtResult;
                        xTabSearchResults.SelectedTabPage = xTabAttachments;
                    }
                    else
                    {
                        if (bIsMoreSearch && oDsSearchCopy != null && oDsSearchCopy.Tables.Count > 0)
                            oDsSearchCopy.Tables[0].Merge(oDtResult);
                        else
                            oDsSearchCopy = oDsResults.Copy();

                        grdSR.DataSource = oDsSearchCopy.Tables[0];
                        xTabSearchResults.SelectedTabPage = xTabDocument;

                        // A full page means there may be more rows to fetch.
                        lnklblMoreDtls.Visible = oDtResult.Rows.Count >= nudMaxRecords.Value;
                        lblMessage.Text = oDsSearchCopy.Tables[0].Rows.Count.ToString() + " " + oTools.GetMessage("document(s) found", 713101, false);
                    }
                    lblSearchCriteria.Text = sWCriteria + sWCustomCriteria;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowSearchResultsNuclues", "frmAdvancedSearch", " Document");
                }
                catch { }
            }
            finally
            {
                iSearchCountIncrement++;
                if (iSearchCountIncrement >= iSearchCount)
                {
                    iSearchCount = 0;
                    iSearchCountIncrement = 0;
                    ManageControls(true, eSearchType);
                }
            }
        }

        /// <summary>
        /// After a failed or finished search the screen is unlocked; while an asynchronous search
        /// runs, the search button is off and the stop button and progress picture show.
        /// </summary>
        private void ManageControls(bool bIsOperationFail, NucleusEnumerators.Document.SearchType eSearchType)
        {
            try
            {
                tsbtnSearch.Enabled = bIsOperationFail;
                tsbtnStopSearch.Visible = !bIsOperationFail;
                if (eSearchType == NucleusEnumerators.Document.SearchType.BYATTACH || eSearchType == NucleusEnumerators.Document.SearchType.Attachments)
                    pbWorkinProgress_Asso.Visible = !bIsOperationFail;
                else
                    pbWorkInProgress.Visible = !bIsOperationFail;
                if (bIsOperationFail)
                {
                    isDocSearchInProgress = false;
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ManageControls", "frmAdvancedSearch", " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Starts a new search from the first page.
        /// </summary>
        private void SearchResult()
        {
            oDsSearchCopy = null;
            iMoreresults = 0;
            bIsMoreSearch = false;
            ManageSearch();
        }

        /// <summary>
        /// True when no checked criterion has a value (or an IS EMPTY / IS ANY operator) and no
        /// attachment option has a value.
        /// </summary>
        private bool IsEmptySearch()
        {
            if (oDsLocal != null && oDsLocal.Tables.Count > 0 &&
                oDsLocal.Tables[0].Select("ICHK=1 AND ((VALUE is not null AND VALUE<>'') OR OPERATOR_ORG='IS EMPTY' OR OPERATOR_ORG='IS ANY')").Length > 0)
                return false;
            if (CheckAttachSearch())
                return false;
            return true;
        }

        /// <summary>
        /// True when an attachment option holds a value.
        /// </summary>
        private bool CheckAttachSearch()
        {
            if (oDsAttachementOptions == null || oDsAttachementOptions.Tables.Count == 0)
                return false;
            return oDsAttachementOptions.Tables[0].Select("VALUE is not null AND VALUE<>''").Length > 0;
        }

        /// <summary>
        /// A checked date criterion must hold a date; returns -1 with the message otherwise.
        /// </summary>
        private int ValidateSearchOperator(ref string rsMsg)
        {
            DateTime dtTemp;
            rsMsg = string.Empty;
            try
            {
                if (oDsLocal == null || oDsLocal.Tables.Count == 0) return 1;
                foreach (DataRow oDr in oDsLocal.Tables[0].Select("ICHK=1 AND VALUE is not null AND VALUE<>''"))
                {
                    if (oDr["CRITERIA_DATA_TYPE"].ToString().Equals("3") && !DateTime.TryParse(oDr["VALUE"].ToString(), out dtTemp))
                    {
                        rsMsg = oTools.GetMessage("Enter a valid date for ", 713102, false) + oDr["NAME"].ToString();
                        return -1;
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsMsg = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// In the advanced search group several picked values search with ANY OF, one with IS.
        /// </summary>
        private void SetSearchOperator(int iCount, ref DataRow roDataRow)
        {
            if (nbrDocumentProperties.ActiveGroup != nbrAdvanceSearch) return;
            if (iCount > 1)
                roDataRow["OPERATOR_ORG"] = "ANY OF";
            else if (roDataRow["OPERATOR_ORG"].ToString().Trim().Length == 0 || roDataRow["OPERATOR_ORG"].ToString().Trim().ToUpper() == "ANY OF")
                roDataRow["OPERATOR_ORG"] = "IS";
        }

        /// <summary>
        /// Clears a picked value from its criteria row and makes its editor editable again.
        /// </summary>
        private void ClearRowValues(ref DataRow roDataRow, ref RepositoryItemButtonEdit riEdit)
        {
            GridView oView = null;
            roDataRow["VALUE"] = string.Empty;
            roDataRow["INTERNAL_VALUE"] = string.Empty;
            riEdit.ReadOnly = false;
            oView = (GridView)GCDocProperty.FocusedView;
            if (oView != null && oView.ActiveEditor != null)
                oView.ActiveEditor.Text = string.Empty;
            oDsLocal.AcceptChanges();
            GCDocProperty.MainView.RefreshData();
        }

        private void Load_DefaultNumberOfSearchResults()
        {
            nudMaxRecords.Value = dDefaultMaxRecords;
        }

        private void DisableFilterForDocSearch()
        {
            gridViewSR.ActiveFilterString = string.Empty;
            gridViewSR.ActiveFilterEnabled = false;
        }

        private void DisableFilterForAttSearch()
        {
            gridAssoResultView.ActiveFilterString = string.Empty;
            gridAssoResultView.ActiveFilterEnabled = false;
        }

        /// <summary>
        /// The criteria grid: the document's own fields, then the custom properties of the
        /// document classes (OBJECT_SUB_TYPE CUSTOM_PROPERTIES), every row checked and empty.
        /// </summary>
        private int LoadSearchCriteria(ref string rsErr)
        {
            string[] sSql = new string[1];
            DataSet oDsChars = new DataSet();
            DataTable oDt = new DataTable();
            try
            {
                foreach (string sCol in new string[] { "FIELD", "NAME", "ORG_NAME", "VALUE", "INTERNAL_VALUE", "OPERATOR_ORG", "CRITERIA_FIELD_NAME", "KEY_CRITERIA_FIELD_NAME" })
                    oDt.Columns.Add(sCol, typeof(string));
                foreach (string sCol in new string[] { "ICHK", "OBJECT_SUB_TYPE", "CRITERIA_DATA_TYPE", "CRITERIA_TYPE", "CRITERIA_FIELD_SIZE", "MULTY_VALUE", "DATE_RANGE_TYPE", "CHAR_ID", "CLASS_ID", "SEARCH_TYPE", "ORDER", "IS_MASTER_DATA" })
                    oDt.Columns.Add(sCol, typeof(int));

                object[,] oFields = {
                    { "DOC_NO", "Document Number", "DOC_NO", 0 },
                    { "DOC_DESCRIPTION", "Description", "DOC_DESCRIPTION", 0 },
                    { "SHEET_NO", "Sheet Number", "SHEET_NO", 0 },
                    { "CLIENT_DOC_NO", "Client Document Number", "CLIENT_DOC_NO", 0 },
                    { "VENDOR_DOC_NO", "Vendor Document Number", "VENDOR_DOC_NO", 0 },
                    { "USER_REV_NO_VALUE", "Revision", "USER_REV_NO_VALUE", 0 },
                    { "CREATED_BY", "Created By", "CREATED_BY", 0 },
                    { "CREATED_ON_START", "Created On From", "CREATED_ON", 3 },
                    { "CREATED_ON_END", "Created On To", "CREATED_ON", 3 },
                    { "LAST_EDITED_BY", "Checked In By", "LAST_EDITED_BY", 0 },
                    { "RELEASED_BY", "Released By", "RELEASED_BY", 0 },
                };
                for (int i = 0; i < oFields.GetLength(0); i++)
                {
                    DataRow oDr = oDt.NewRow();
                    oDr["FIELD"] = oFields[i, 0];
                    oDr["NAME"] = oFields[i, 1];
                    oDr["ORG_NAME"] = oFields[i, 1];
                    oDr["CRITERIA_FIELD_NAME"] = oFields[i, 2];
                    oDr["CRITERIA_DATA_TYPE"] = oFields[i, 3];
                    oDr["OBJECT_SUB_TYPE"] = 0;
                    oDt.Rows.Add(oDr);
                }

                sSql[0] = "*,SELECT DISTINCT CC.CLASS_ID, CM.CHAR_ID, CM.CHAR_NAME, upper(CM.FIELD_NAME) AS FIELD_NAME, CM.DATA_TYPE, CM.LOV_TYPE, CM.FIELD_SIZE " +
                    "FROM CUSTOM_CLASS_CHAR_MSTR CC INNER JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID = CC.CHAR_ID ORDER BY CM.CHAR_NAME";
                if (oTools.GetData(oTools.Native, sSql, ref oDsChars, ref rsErr) != 1)
                    return -1;
                oDsCustomProperties = oDsChars.Copy();
                oDsCustomProperties.Tables[0].Columns.Add("CHAR_VALUE", typeof(string));
                foreach (DataRow oDrChar in oDsChars.Tables[0].Rows)
                {
                    if (oDt.Select("FIELD = '" + oTools.CompileSQL(oDrChar["FIELD_NAME"].ToString()) + "'").Length > 0) continue;
                    DataRow oDr = oDt.NewRow();
                    oDr["FIELD"] = oDrChar["FIELD_NAME"];
                    oDr["NAME"] = oDrChar["CHAR_NAME"];
                    oDr["ORG_NAME"] = oDrChar["CHAR_NAME"];
                    oDr["CRITERIA_FIELD_NAME"] = oDrChar["FIELD_NAME"];
                    oDr["CRITERIA_DATA_TYPE"] = oTools.ConvertToInt(oDrChar["DATA_TYPE"].ToString());
                    oDr["CRITERIA_TYPE"] = oTools.ConvertToInt(oDrChar["LOV_TYPE"].ToString());
                    oDr["CRITERIA_FIELD_SIZE"] = oTools.ConvertToInt(oDrChar["FIELD_SIZE"].ToString());
                    oDr["CHAR_ID"] = oDrChar["CHAR_ID"];
                    oDr["CLASS_ID"] = oDrChar["CLASS_ID"];
                    oDr["OBJECT_SUB_TYPE"] = (int)VWGLOBALCONSTANTS.ObjectSubType.CUSTOM_PROPERTIES;
                    oDt.Rows.Add(oDr);
                }

                for (int i = 0; i < oDt.Rows.Count; i++)
                {
                    oDt.Rows[i]["VALUE"] = string.Empty;
                    oDt.Rows[i]["ICHK"] = 1;
                    oDt.Rows[i]["ORDER"] = i + 1;
                    oDt.Rows[i]["MULTY_VALUE"] = 0;
                    oDt.Rows[i]["SEARCH_TYPE"] = (int)Attributes.Document;
                }
                oDsLocal = new DataSet();
                oDsLocal.Tables.Add(oDt);
                oDsLocal.AcceptChanges();

                oDsAttachementOptions = new DataSet();
                oDsAttachementOptions.Tables.Add(oDt.Clone());
                oDsAttachementOptions.AcceptChanges();

                GCDocProperty.MainView = gvDocProperty;
                GCDocProperty.DataSource = oDsLocal.Tables[0].DefaultView;
                grdAttachSearchOptions.DataSource = oDsAttachementOptions.Tables[0].DefaultView;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "LoadSearchCriteria", "frmAdvancedSearch", " Document");
                }
                catch { }
                return -1;
            }
        }

        private void PostEditor()
        {
            try
            {
                // Exceptions from posting are ignored so a failed post does not stop the search.
                gvDocProperty.PostEditor();
                gridViewAttach.PostEditor();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Maps a grid field name to its SELECT-list expression. Matching ignores case, but
        /// appended names keep the caller's casing. A null name throws inside the try, is logged,
        /// and null is returned.
        /// </summary>
        private string FormatColumns(string sFieldName)
        {
            string sValue = sFieldName;
            string sCaseStatement = string.Empty;
            try
            {
                switch (sFieldName.ToUpper())
                {
                    // Documents with doc_type 2 show an empty revision.
                    case "REV_NO_VALUE": sValue = " ( CASE file_index.doc_type WHEN 2 THEN '' ELSE doc_info.rev_no_value END ) AS REV_NO_VALUE "; break;
                    case "INT_APPR_STATUS_CODE": sValue = " Isnull(doc_info.INT_APPR_STATUS_CODE, '') as INT_APPR_STATUS_CODE "; break;
                    case "USER_REV_NO_STATUS": sValue = " Isnull(doc_info.user_rev_no_status, 0) AS USER_REV_NO_STATUS "; break;
                    // A checked-out file shows '.CHECKOUTICON'. Otherwise the upper-cased file
                    // type is shown, or '.UNKNOWN' when the type is null or empty. Example:
                    // cout_by empty and file_type '.pdf' gives '.PDF'.
                    case "FILE_ICONS": sValue = "  Upper(CASE Isnull(file_index.cout_by, '') WHEN '' THEN ( CASE Isnull(file_index.file_type, '') WHEN '' THEN '.UNKNOWN' ELSE file_index.file_type END )  ELSE '.CHECKOUTICON'  END)  AS FILE_ICONS  "; break;
                    case "AREA_CODE":
                        // AREA_CODE becomes a correlated subquery built in a fixed order: FROM and
                        // joins, then the optional keyword join, then WHERE, then the optional key
                        // filter, then the closing bracket and alias. The keyword join must come
                        // before WHERE and the key filter after it, or the SQL is invalid.
                        sCaseStatement = string.Format(@"(SELECT DISTINCT TOP 1 AREA_CODE FROM WBS_OBJECTS INNER JOIN WBS_DETAILS ON WBS_DETAILS.TASK_ID = WBS_OBJECTS.TASK_ID 
                    INNER JOIN ORDER_AREA ON WBS_DETAILS.AREACODE_ID = ORDER_AREA.ORD_AREA_ID ");
                    // The join and the OAF.[KEY] test below share this flag. If only one of them
                    // is emitted, the query either references OAF without joining it or stops
                    // filtering by keyword.
                    if (anyCriteriaIncludedInKeywordSearch.Equals(true))
                    {
                        // OAF has rows only for areas that match the compiled keyword criteria.
                        // With the LEFT JOIN and the later IS NOT NULL test, only matching areas
                        // remain, so a document with no matching area gets NULL for AREA_CODE.
                        sCaseStatement = string.Format(@" {0} LEFT JOIN {1} (ORDER_AREA,(AREA_CODE,AREA_DESCRIPTION),N'""{2}""') OAF
                                    ON ORDER_AREA.ORD_AREA_ID = OAF.[KEY]", sCaseStatement,
                                       keywordsearchJoinOperator,
                                       oTools.CompileSQL(keywordSearchCriteria));
                    }
                    // The subquery is tied to the outer DOC_INFO row. It counts only links with
                    // OBJECT_TYPE 0 and LINK_TYPE 0, a positive team and a set area. TOP 1 gives a
                    // single code even when several areas qualify.
                    sCaseStatement = string.Format(@" {0} WHERE DOC_INFO.IDOC_ID = WBS_OBJECTS.OBJECT_ID AND WBS_OBJECTS.OBJECT_TYPE =0 AND WBS_OBJECTS.LINK_TYPE =0 
                    AND ISNULL(WBS_DETAILS.WF_TEAM_ID,0) > 0 AND WBS_DETAILS.AREACODE_ID IS NOT NULL ", sCaseStatement);
                    if (anyCriteriaIncludedInKeywordSearch.Equals(true))
                        sCaseStatement = string.Format(@" {0} AND OAF.[KEY] IS NOT NULL", sCaseStatement);
                    sCaseStatement = string.Format(@" {0} ) AREA_CODE ", sCaseStatement);

                    sValue = sCaseStatement; break;
                    // This and several later cases use aliases that exist only in the outer
                    // query's joins: UREPLY_RECEIVED, ORDER_INT_STATUS_CODES, INT_STAT_MSTR,
                    // ORDER_LCS, LCS, ORDER_MASTER, WFTD, WFRSS and WR1. Selecting these columns
                    // fails if those joins are absent.
                    case "REPLY_RECEIVED_BY": sValue = " UREPLY_RECEIVED.user_name AS REPLY_RECEIVED_BY "; break;
                    // Returns 1 when the document has an association status above 0 or a positive
                    // DRD or DXREF count, otherwise 0. DRD and DXREF must be joined in the outer
                    // query. Example: association_status 0, doc_count NULL and xref_count 3 gives
                    // 1.
                    case "HAS_FILES_ATTACHED": sValue = " ( CASE WHEN doc_info.association_status = 0  AND DRD.doc_count IS NULL  AND DXREF.xref_count IS NULL THEN 0  WHEN doc_info.association_status > 0  OR DRD.doc_count > 0 OR DXREF.xref_count > 0 THEN 1 ELSE 0 END )  HAS_FILES_ATTACHED "; break;
                    case "IS_PUBLISHED": sValue = " ( CASE  WHEN doc_info.is_published = 1 THEN 'Yes'  ELSE 'No'  END )  IS_PUBLISHED "; break;
                    case "INTR_STAT_DESC": sValue = " ISNULL(ORDER_INT_STATUS_CODES.INT_STATUS_DESC,INT_STAT_MSTR.INTR_STAT_DESC) AS INTR_STAT_DESC "; break;

                    // An ORDER_ID of -2 looks up the client code through DP_LEVEL_DOC_APPR_MAP by
                    // GENO_KEY. Any other order uses that order's approval status codes.
                    case "CLIENT_CODE": sValue = " (CASE WHEN DOC_INFO.ORDER_ID=-2 THEN (SELECT DM.CLIENT_CODE FROM DP_LEVEL_DOC_APPR_MAP DM WHERE DOC_INFO.GENO_KEY = DM.GENO_KEY AND DM.APP_STAT_CODE = DOC_INFO.APP_STAT_CODE) ELSE (SELECT CLIENT_CODE FROM ORDER_APP_STATUS_CODES WHERE DOC_INFO.ORDER_ID = ORDER_APP_STATUS_CODES.ORDER_ID AND DOC_INFO.APP_STAT_CODE = ORDER_APP_STATUS_CODES.APP_STAT_CODE ) END)  CLIENT_CODE "; break;
                    case "STATUS_DESC": sValue = " CASE WHEN ORDER_LCS.STATUS_DESC IS NOT NULL THEN ORDER_LCS.STATUS_DESC ELSE LCS.STATUS_DESC END AS STATUS_DESC  "; break;
                    
                    // Takes the change request reference with the highest INT_REV_NO for this
                    // document. It is NULL when none is linked.
                    case "CR_REF_NO": sValue = " (SELECT TOP 1 cr_ref_no  FROM   cr_mst  INNER JOIN cr_objects   ON cr_objects.cr_id = cr_mst.cr_id WHERE  cr_objects.object_id = doc_info.idoc_id  AND cr_objects.object_type = 0  ORDER  BY cr_objects.INT_REV_NO DESC) CR_REF_NO "; break;
                    // Takes the reference whose header has the latest raised_on. It is NULL when
                    // none is linked.
                    case "CN_REF_NO": sValue = " (SELECT TOP 1 dcn_ref_no  FROM   dcn_mst  INNER JOIN dcn_objects  ON dcn_objects.dcn_id = dcn_mst.dcn_id  WHERE  dcn_objects.object_id = doc_info.idoc_id  AND dcn_objects.object_type = 0  ORDER  BY dcn_mst.raised_on DESC)  CN_REF_NO "; break;
                    case "CORR_ID":
                    case "REPLY_REQUIRED":
                    case "MAIL_DIRECTION":
                    case "EXPECTED_REPLY_RECEIPT_DATE ":
                    case "CORR_ISSUE_DATE":
                    case "EXPECTED_REPLY_DATE":
                        sValue = " doc_correspondence." + sFieldName;
                        break;
                    case "ORIGINAL_F_NAME":
                    case "COUT_PATH":
                        sValue = " file_index." + sFieldName.Trim();// FILE_INDEX.ORIGINAL_F_NAME
                        break;
                    case "INT_REV_NO":
                    case "FILE_ID":
                    case "GENO_KEY":
                    case "ORDER_ID":
                    case "IDOC_ID":
                    case "APPROVED_ON":
                    case "APPROVED_BY":
                    case "END_OF_LIFE":
                    case "REVOKED_BY":
                    case "REVOKED_ON":
                    case "RELEASED_ON":
                    case "RELEASED_BY":
                    case "LAST_EDITED_ON":
                    case "LAST_EDITED_BY":
                    case "CREATED_BY":
                    case "CREATED_ON":
                    case "APP_STAT_CODE":

                    case "DOC_NO":
                    case "DOC_DESCRIPTION":
                    case "CLIENT_DOC_NO":
                    case "VERSION_NO":
                    case "SHEET_NO":
                    case "SHEET_SIZE":
                    case "NO_OF_SHEETS":
                    case "VENDOR_DOC_NO":
                    case "USER_REV_NO_INDEX":
                    case "REV_SERIES_ID":
                    case "USER_REV_SERIES_ID":
                    case "DOC_STATUS":
                    case "CLIENT_REF":
                    case "RECIVE_BACK_ON":
                        // Qualified with doc_info so the name still resolves when a joined table
                        // has a column of the same name.
                        sValue = " doc_info." + sFieldName.Trim();
                        break;

                    // A constant 0 in every row, so the column always exists in the result set.
                    case "ICHK": sValue = " 0  AS ICHK "; break;
                    // Status 4 shows 'Obsolete' and 0 to 3 map to the labels listed. Any other
                    // value yields NULL.
                    case "STATUS_DISPLAY": sValue = " CASE WHEN (doc_info.DOC_STATUS= 4 )THEN 'Obsolete' ELSE CASE doc_info.DOC_STATUS WHEN 0 THEN 'Work in Progress' WHEN 1 THEN 'Issued' WHEN 2 THEN 'Workflow Completed' WHEN 3 THEN 'Released' END END AS STATUS_DISPLAY "; break;
                    case "IN_OUT": sValue = " CASE WHEN ISNULL(FILE_INDEX.COUT_PATH,'')='' THEN 'IN' ELSE 'OUT' END AS IN_OUT "; break;
                    case "REPLY_REQUIRED_DISPLAY": sValue = " CASE DOC_CORRESPONDENCE.REPLY_REQUIRED WHEN 1 THEN 'Yes' WHEN 0 THEN 'No' END AS REPLY_REQUIRED_DISPLAY "; break;
                    case "MAIL_DIRECTION_DISPLAY": sValue = " CASE DOC_CORRESPONDENCE.MAIL_DIRECTION WHEN 1 THEN 'Outgoing' WHEN 0 THEN 'Incoming' END AS MAIL_DIRECTION_DISPLAY "; break;
                    // Falls back to the internal revision when the user revision is null or empty.
                    case "USER_REV_NO_VALUE": sValue = " CASE WHEN ISNULL(DOC_INFO.USER_REV_NO_VALUE,'')='' THEN DOC_INFO.REV_NO_VALUE ELSE DOC_INFO.USER_REV_NO_VALUE END USER_REV_NO_VALUE "; break;

                    case "ORDER_DESCRIPTION": sValue = " ORDER_MASTER.ORDER_DESCRIPTION AS ORDER_DESCRIPTION "; break;

                    case "CURRENT_STAGE": sValue = " WFTD.STAGE_NAME CURRENT_STAGE "; break;

                    // Joins the stage's login names in sorted order, each prefixed with a comma.
                    // STUFF then removes the first character. Example: ",ann,bob" becomes
                    // "ann,bob".
                    case "CURRENT_STAGE_RESOURCES": sValue = " STUFF((SELECT (','+ WFRRL.LOGIN_NAME) FROM WF_RUN_STAGE_RES_LIST WFRRL WHERE WFRRL.STAGE_ID=WFRSS.STAGE_ID AND WFRRL.RUN_ID =  WR1.RUN_ID ORDER BY WFRRL.LOGIN_NAME FOR XML PATH ('')),1,1,'') AS CURRENT_STAGE_RESOURCES "; break;


                    // Unmapped names pass through unqualified, so they must resolve unambiguously
                    // in the outer query.
                    default: sValue = sFieldName; break;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FormatColumns ", "frmAdvancedSearch", " Document");
                }
                catch
                {
                }
            }
            // After an exception, this returns whatever sValue held when it was thrown, which is
            // usually the input name.
            return sValue;
        }
        /// <summary>
        /// Builds sViewColumns in this order: captioned visible columns, then grouped columns, then
        /// every entry of colArray. The skip list keeps the first two loops from repeating names
        /// that colArray already adds. STAGE_NAME is skipped but is not in colArray, so it is never
        /// added here.
        /// </summary>
        private void ReadVisibleColumns()
        {
            try
            {
                string[] colArray = { "IDOC_ID", "CORR_ID", "ORIGINAL_F_NAME", "INT_REV_NO", "FILE_ID", "FILE_ICONS", "DOC_NO", "DOC_DESCRIPTION", "CLIENT_DOC_NO", "VERSION_NO", "GENO_KEY",
                    "REV_NO_VALUE", "USER_REV_NO_VALUE","USER_REV_NO_INDEX", "USER_REV_SERIES_ID","USER_REV_NO_STATUS","DOC_STATUS","SHEET_NO",
                    "SHEET_SIZE","SHT_DESC","NO_OF_SHEETS",
                    "ORDER_ID", "ORDER_NO", "VENDOR_DOC_NO","GENEALOGY_STRING", "DOC_TYPE", "FILE_COMPOSITION","HAS_FILES_ATTACHED",
                "ICHK","COUT_PATH","REPLY_REQUIRED","MAIL_DIRECTION","STATUS_DISPLAY","IN_OUT","REPLY_REQUIRED_DISPLAY","MAIL_DIRECTION_DISPLAY","REV_SERIES_ID","APR_REQ_DESC","AREA_CODE"};
                sViewColumns = string.Empty;
                GridColumnReadOnlyCollection oColumns = gridViewSR.VisibleColumns;

                for (int iLoop = 0; iLoop < oColumns.Count; iLoop++)
                {
                    // Columns with a blank caption are left out even when visible.
                    if (oColumns[iLoop].Caption.ToString().Trim() != string.Empty && oColumns[iLoop].Visible)
                    {
                        if (oColumns[iLoop].FieldName.ToString() == "HAS_FILES_ATTACHED" || oColumns[iLoop].FieldName.ToString() == "ICHK"
                            || oColumns[iLoop].FieldName.ToString() == "CORR_ID" || oColumns[iLoop].FieldName.ToString() == "ORIGINAL_F_NAME"
                            || oColumns[iLoop].FieldName.ToString() == "INT_REV_NO" || oColumns[iLoop].FieldName.ToString() == "FILE_ID"
                            || oColumns[iLoop].FieldName.ToString() == "FILE_ICONS" || oColumns[iLoop].FieldName.ToString() == "DOC_NO" ||
                                oColumns[iLoop].FieldName.ToString() == "DOC_DESCRIPTION"
                            || oColumns[iLoop].FieldName.ToString() == "CLIENT_DOC_NO" || oColumns[iLoop].FieldName.ToString() == "VERSION_NO"
                            || oColumns[iLoop].FieldName.ToString() == "GENO_KEY" || oColumns[iLoop].FieldName.ToString() == "USER_REV_NO_VALUE" ||
                                oColumns[iLoop].FieldName.ToString() == "DOC_STATUS"
                            || oColumns[iLoop].FieldName.ToString() == "SHEET_NO" || oColumns[iLoop].FieldName.ToString() == "SHEET_SIZE" ||
                                oColumns[iLoop].FieldName.ToString() == "SHT_DESC"
                            || oColumns[iLoop].FieldName.ToString() == "NO_OF_SHEETS" || oColumns[iLoop].FieldName.ToString() == "ORDER_ID" ||
                                oColumns[iLoop].FieldName.ToString() == "ORDER_NO"
                            || oColumns[iLoop].FieldName.ToString() == "VENDOR_DOC_NO" || oColumns[iLoop].FieldName.ToString() == "GENEALOGY_STRING" ||
                                oColumns[iLoop].FieldName.ToString() == "DOC_TYPE"
                            || oColumns[iLoop].FieldName.ToString() == "FILE_COMPOSITION" || oColumns[iLoop].FieldName.ToString() == "STATUS_DISPLAY" ||
                                oColumns[iLoop].FieldName.ToString() == "COUT_PATH"
                            || oColumns[iLoop].FieldName.ToString() == "IDOC_ID"
                            || oColumns[iLoop].FieldName.ToString() == "REPLY_REQUIRED" || oColumns[iLoop].FieldName.ToString() == "MAIL_DIRECTION" ||
                                oColumns[iLoop].FieldName.ToString() == "IN_OUT"
                            || oColumns[iLoop].FieldName.ToString() == "REPLY_REQUIRED_DISPLAY" || oColumns[iLoop].FieldName.ToString() == "MAIL_DIRECTION_DISPLAY"
                            || oColumns[iLoop].FieldName.ToString() == "REV_SERIES_ID"
                            || oColumns[iLoop].FieldName.ToString() == "REV_NO_VALUE"
                            || oColumns[iLoop].FieldName.ToString() == "STAGE_NAME"
                            || oColumns[iLoop].FieldName.ToString() == "APR_REQ_DESC"
                            || oColumns[iLoop].FieldName.ToString() == "AREA_CODE"
                            )
                            continue;
                        sViewColumns = sViewColumns + FormatColumns(oColumns[iLoop].FieldName.ToString()) + ",";
                    }
                }

                // Grouped columns are read separately because XtraGrid leaves grouped columns out
                // of VisibleColumns by default. Without this loop, grouping by a column would drop
                // it from the query.
                oColumns = gridViewSR.GroupedColumns;

                for (int iLoop = 0; iLoop < oColumns.Count; iLoop++)
                {
                    if (oColumns[iLoop].FieldName.ToString().Trim() != string.Empty)
                    {
                        if (oColumns[iLoop].FieldName.ToString() == "HAS_FILES_ATTACHED" || oColumns[iLoop].FieldName.ToString() == "ICHK"
                            || oColumns[iLoop].FieldName.ToString() == "CORR_ID" || oColumns[iLoop].FieldName.ToString() == "ORIGINAL_F_NAME"
                            || oColumns[iLoop].FieldName.ToString() == "INT_REV_NO" || oColumns[iLoop].FieldName.ToString() == "FILE_ID" ||
                                oColumns[iLoop].FieldName.ToString() == "FILE_ICONS"
                            || oColumns[iLoop].FieldName.ToString() == "DOC_NO" || oColumns[iLoop].FieldName.ToString() == "DOC_DESCRIPTION" ||
                                oColumns[iLoop].FieldName.ToString() == "CLIENT_DOC_NO"
                            || oColumns[iLoop].FieldName.ToString() == "VERSION_NO" || oColumns[iLoop].FieldName.ToString() == "GENO_KEY" ||
                                oColumns[iLoop].FieldName.ToString() == "USER_REV_NO_VALUE"
                            || oColumns[iLoop].FieldName.ToString() == "DOC_STATUS" || oColumns[iLoop].FieldName.ToString() == "SHEET_NO" ||
                                oColumns[iLoop].FieldName.ToString() == "SHEET_SIZE" || oColumns[iLoop].FieldName.ToString() == "SHT_DESC"
                            || oColumns[iLoop].FieldName.ToString() == "NO_OF_SHEETS" || oColumns[iLoop].FieldName.ToString() == "ORDER_ID" ||
                                oColumns[iLoop].FieldName.ToString() == "ORDER_NO"
                            || oColumns[iLoop].FieldName.ToString() == "VENDOR_DOC_NO" || oColumns[iLoop].FieldName.ToString() == "GENEALOGY_STRING" ||
                                oColumns[iLoop].FieldName.ToString() == "DOC_TYPE"
                            || oColumns[iLoop].FieldName.ToString() == "FILE_COMPOSITION" || oColumns[iLoop].FieldName.ToString() == "STATUS_DISPLAY" ||
                                oColumns[iLoop].FieldName.ToString() == "COUT_PATH"
                            || oColumns[iLoop].FieldName.ToString() == "IDOC_ID"
                            || oColumns[iLoop].FieldName.ToString() == "REPLY_REQUIRED" || oColumns[iLoop].FieldName.ToString() == "MAIL_DIRECTION" ||
                                oColumns[iLoop].FieldName.ToString() == "IN_OUT"
                            || oColumns[iLoop].FieldName.ToString() == "REPLY_REQUIRED_DISPLAY" || oColumns[iLoop].FieldName.ToString() == "MAIL_DIRECTION_DISPLAY"
                            || oColumns[iLoop].FieldName.ToString() == "REV_SERIES_ID"
                            || oColumns[iLoop].FieldName.ToString() == "REV_NO_VALUE"
                            || oColumns[iLoop].FieldName.ToString() == "STAGE_NAME"
                            || oColumns[iLoop].FieldName.ToString() == "APR_REQ_DESC"
                            || oColumns[iLoop].FieldName.ToString() == "AREA_CODE"
                            )
                            continue;
                        sViewColumns = sViewColumns + FormatColumns(oColumns[iLoop].FieldName.ToString()) + ",";
                    }
                }
                for (int iLoop = 0; iLoop < colArray.Length; iLoop++)
                {
                    sViewColumns = sViewColumns + FormatColumns(colArray[iLoop]) + ",";
                }
                // colArray always adds entries, so the string is never empty at this point and
                // Substring cannot fail. Example: "a,b," becomes "a,b".
                if (sViewColumns.Substring(sViewColumns.Length - 1).Equals(","))
                {
                    sViewColumns = sViewColumns.Substring(0, sViewColumns.Length - 1);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ReadVisibleColumns", Name, "Document");
                }
                catch { }
            }

        }

        /// <summary>
        /// Same layout as ReadVisibleColumns, but it emits bare field names instead of
        /// FormatColumns expressions. DESCRIPTION is never taken from the grid.
        /// </summary>
        private void ReadVisibleColumnsNucleus()
        {
            try
            {
                string[] colArray = { "IDOC_ID", "CORR_ID", "ORIGINAL_F_NAME", "INT_REV_NO", "FILE_ID", "FILE_ICONS", "DOC_NO", "DOC_DESCRIPTION", "CLIENT_DOC_NO", "VERSION_NO", "GENO_KEY",
                    "REV_NO_VALUE", "USER_REV_NO_VALUE","USER_REV_NO_INDEX", "USER_REV_SERIES_ID","USER_REV_NO_STATUS","DOC_STATUS","SHEET_NO",
                    "SHEET_SIZE","SHT_DESC","NO_OF_SHEETS",
                    "ORDER_ID", "ORDER_NO", "VENDOR_DOC_NO","GENEALOGY_STRING", "DOC_TYPE", "FILE_COMPOSITION","HAS_FILES_ATTACHED",
                "ICHK","COUT_PATH","REPLY_REQUIRED","MAIL_DIRECTION","STATUS_DISPLAY","IN_OUT","REPLY_REQUIRED_DISPLAY","MAIL_DIRECTION_DISPLAY","REV_SERIES_ID","APR_REQ_DESC","AREA_CODE"};
                sViewColumns = string.Empty;
                GridColumnReadOnlyCollection oColumns = gridViewSR.VisibleColumns;

                for (int iLoop = 0; iLoop < oColumns.Count; iLoop++)
                {
                    if (oColumns[iLoop].Caption.ToString().Trim() != string.Empty && oColumns[iLoop].Visible)
                    {
                        if (oColumns[iLoop].FieldName.ToString() == "HAS_FILES_ATTACHED" || oColumns[iLoop].FieldName.ToString() == "ICHK"
                            || oColumns[iLoop].FieldName.ToString() == "CORR_ID" || oColumns[iLoop].FieldName.ToString() == "ORIGINAL_F_NAME"
                            || oColumns[iLoop].FieldName.ToString() == "INT_REV_NO" || oColumns[iLoop].FieldName.ToString() == "FILE_ID"
                            || oColumns[iLoop].FieldName.ToString() == "FILE_ICONS" || oColumns[iLoop].FieldName.ToString() == "DOC_NO" ||
                                oColumns[iLoop].FieldName.ToString() == "DOC_DESCRIPTION"
                            || oColumns[iLoop].FieldName.ToString() == "CLIENT_DOC_NO" || oColumns[iLoop].FieldName.ToString() == "VERSION_NO"
                            || oColumns[iLoop].FieldName.ToString() == "GENO_KEY" || oColumns[iLoop].FieldName.ToString() == "USER_REV_NO_VALUE" ||
                                oColumns[iLoop].FieldName.ToString() == "DOC_STATUS"
                            || oColumns[iLoop].FieldName.ToString() == "SHEET_NO" || oColumns[iLoop].FieldName.ToString() == "SHEET_SIZE" ||
                                oColumns[iLoop].FieldName.ToString() == "SHT_DESC"
                            || oColumns[iLoop].FieldName.ToString() == "NO_OF_SHEETS" || oColumns[iLoop].FieldName.ToString() == "ORDER_ID" ||
                                oColumns[iLoop].FieldName.ToString() == "ORDER_NO"
                            || oColumns[iLoop].FieldName.ToString() == "VENDOR_DOC_NO" || oColumns[iLoop].FieldName.ToString() == "GENEALOGY_STRING" ||
                                oColumns[iLoop].FieldName.ToString() == "DOC_TYPE"
                            || oColumns[iLoop].FieldName.ToString() == "FILE_COMPOSITION" || oColumns[iLoop].FieldName.ToString() == "STATUS_DISPLAY" ||
                                oColumns[iLoop].FieldName.ToString() == "COUT_PATH"
                            || oColumns[iLoop].FieldName.ToString() == "IDOC_ID"
                            || oColumns[iLoop].FieldName.ToString() == "REPLY_REQUIRED" || oColumns[iLoop].FieldName.ToString() == "MAIL_DIRECTION" ||
                                oColumns[iLoop].FieldName.ToString() == "IN_OUT"
                            || oColumns[iLoop].FieldName.ToString() == "REPLY_REQUIRED_DISPLAY" || oColumns[iLoop].FieldName.ToString() == "MAIL_DIRECTION_DISPLAY"
                            || oColumns[iLoop].FieldName.ToString() == "REV_SERIES_ID"
                            || oColumns[iLoop].FieldName.ToString() == "REV_NO_VALUE"
                            || oColumns[iLoop].FieldName.ToString() == "STAGE_NAME"
                            || oColumns[iLoop].FieldName.ToString() == "APR_REQ_DESC"
                            || oColumns[iLoop].FieldName.ToString() == "AREA_CODE"
                            )
                            continue;
                        // DESCRIPTION is excluded here and in the grouped loop, and colArray does
                        // not contain it.
                        if (!(oColumns[iLoop].FieldName.Equals("DESCRIPTION")))
                            sViewColumns = sViewColumns + oColumns[iLoop].FieldName.ToString() + ",";
                    }
                }

                oColumns = gridViewSR.GroupedColumns;

                for (int iLoop = 0; iLoop < oColumns.Count; iLoop++)
                {
                    if (oColumns[iLoop].FieldName.ToString().Trim() != string.Empty)
                    {
                        if (oColumns[iLoop].FieldName.ToString() == "HAS_FILES_ATTACHED" || oColumns[iLoop].FieldName.ToString() == "ICHK"
                            || oColumns[iLoop].FieldName.ToString() == "CORR_ID" || oColumns[iLoop].FieldName.ToString() == "ORIGINAL_F_NAME"
                            || oColumns[iLoop].FieldName.ToString() == "INT_REV_NO" || oColumns[iLoop].FieldName.ToString() == "FILE_ID" ||
                                oColumns[iLoop].FieldName.ToString() == "FILE_ICONS"
                            || oColumns[iLoop].FieldName.ToString() == "DOC_NO" || oColumns[iLoop].FieldName.ToString() == "DOC_DESCRIPTION" ||
                                oColumns[iLoop].FieldName.ToString() == "CLIENT_DOC_NO"
                            || oColumns[iLoop].FieldName.ToString() == "VERSION_NO" || oColumns[iLoop].FieldName.ToString() == "GENO_KEY" ||
                                oColumns[iLoop].FieldName.ToString() == "USER_REV_NO_VALUE"
                            || oColumns[iLoop].FieldName.ToString() == "DOC_STATUS" || oColumns[iLoop].FieldName.ToString() == "SHEET_NO" ||
                                oColumns[iLoop].FieldName.ToString() == "SHEET_SIZE" || oColumns[iLoop].FieldName.ToString() == "SHT_DESC"
                            || oColumns[iLoop].FieldName.ToString() == "NO_OF_SHEETS" || oColumns[iLoop].FieldName.ToString() == "ORDER_ID" ||
                                oColumns[iLoop].FieldName.ToString() == "ORDER_NO"
                            || oColumns[iLoop].FieldName.ToString() == "VENDOR_DOC_NO" || oColumns[iLoop].FieldName.ToString() == "GENEALOGY_STRING" ||
                                oColumns[iLoop].FieldName.ToString() == "DOC_TYPE"
                            || oColumns[iLoop].FieldName.ToString() == "FILE_COMPOSITION" || oColumns[iLoop].FieldName.ToString() == "STATUS_DISPLAY" ||
                                oColumns[iLoop].FieldName.ToString() == "COUT_PATH"
                            || oColumns[iLoop].FieldName.ToString() == "IDOC_ID"
                            || oColumns[iLoop].FieldName.ToString() == "REPLY_REQUIRED" || oColumns[iLoop].FieldName.ToString() == "MAIL_DIRECTION" ||
                                oColumns[iLoop].FieldName.ToString() == "IN_OUT"
                            || oColumns[iLoop].FieldName.ToString() == "REPLY_REQUIRED_DISPLAY" || oColumns[iLoop].FieldName.ToString() == "MAIL_DIRECTION_DISPLAY"
                            || oColumns[iLoop].FieldName.ToString() == "REV_SERIES_ID"
                            || oColumns[iLoop].FieldName.ToString() == "REV_NO_VALUE"
                            || oColumns[iLoop].FieldName.ToString() == "STAGE_NAME"
                            )
                            continue;
                        if (!(oColumns[iLoop].FieldName.Equals("DESCRIPTION")))
                            sViewColumns = sViewColumns + oColumns[iLoop].FieldName.ToString() + ",";
                    }
                }
                for (int iLoop = 0; iLoop < colArray.Length; iLoop++)
                {
                    sViewColumns = sViewColumns + colArray[iLoop] + ",";
                }
                if (sViewColumns.Substring(sViewColumns.Length - 1).Equals(","))
                {
                    sViewColumns = sViewColumns.Substring(0, sViewColumns.Length - 1);
                }

                // For transmittal callers, DOC_ORIGIN_NAME_DESC is appended once. Contains matches
                // any substring, so a longer name that includes it also prevents the append.
                if (bFromTransmittal)
                {
                    if (sViewColumns.Substring(sViewColumns.Length - 1).Equals(","))
                    {
                        sViewColumns = sViewColumns.Substring(0, sViewColumns.Length - 1);
                    }

                    if (sViewColumns.Contains("DOC_ORIGIN_NAME_DESC") == false)
                        sViewColumns += ",DOC_ORIGIN_NAME_DESC";
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ReadVisibleColumns", Name, "Document");
                }
                catch { }
            }

        }
    }
}
