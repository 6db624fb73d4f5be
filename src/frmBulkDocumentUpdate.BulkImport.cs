/*
 * Applies a spreadsheet of document edits to the bulk-update grid. BulkImportDocuments first has
 * ValidateExcelValue check the sheet, then reads the current details of every listed IDOC_ID
 * through ShowDocDetails, writes sheet values over those rows and binds the result to
 * grdDocuments. ValidateExcelValue refuses the sheet unless each IDOC_ID is an integer, and it
 * rewrites any date cell that is present with the text oTools.ValidateDate hands back. The import
 * makes two passes over the sheet. The first maps fixed column names and resolves revision series,
 * sheet sizes, user names and stored values; the second copies any column whose header equals a
 * grid column's caption and turns list values into *_LOV_ID entries. Form state is shared:
 * iDocIDList and bCallfromExcelImp are set before ShowDocDetails, oDsUpdateDetails ends up holding
 * the edited rows shown in the grid, and oDsDocDeatils is refilled with the rows as read; both
 * methods return 1 on success and -1 with the reason in rsErr.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;

using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using Shared;
using static Shared.NucleusEnumerators;
using static Shared.NucleusEnumerators.Document;
using static Shared.NucleusEnumerators.Workflow;


using WSecurity;
using WMsg;

using System.IO;

using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using Workflow;
using Nucleus_GateWay;
using System.Windows.Forms.VisualStyles;

namespace Document
{
    public partial class frmBulkDocumentUpdate : Form
    {

        /// <summary>
        /// Returns 1 after the import completes. Returns -1 with rsErr set when the sheet is absent
        /// or empty, the user declines to replace rows already loaded, ValidateExcelValue fails, or
        /// any exception escapes; an escaping exception is logged through oTools.ErrorLog first.
        /// The caller's first table can change in place: a 'Unique ID' header is renamed and date
        /// cells are rewritten during validation.
        /// </summary>
        internal int BulkImportDocuments(DataSet oDsExcel, ref string rsErr)
        {
            int iRetValue = -1;
            // i indexes sheet rows in the first pass; iDocId holds the parsed IDOC_ID for the
            // stored-row lookups in both passes.
            int i = 0, iDocId;
            int iReturn;
            // sUserName is filled by getLoginNameFromUserName and is read only right after a
            // lookup that returned 1.
            string sRevNo = string.Empty, sUserName = string.Empty, sRevNoSeriesID = string.Empty;
            string strMessage = string.Empty;
            DataSet DSDocumentDetails = new DataSet();
            // dr holds the detail rows matched to the current sheet row in both passes; only dr[0]
            // is ever edited.
            DataRow[] dr = null;
            DataRow[] drSheet = null;
            // DocumentTools is built on the same oTools instance and is used here only to read the
            // sheet-size list.
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            int retval = 0;
            DataSet dsSheetInfo = new DataSet();
            // drw_altavik holds revision-series rows matched by series id and external revision
            // text; only its first row is read.
            DataRow[] drw_altavik = null;
            Nucleus_GateWay.cDocument ocDocument = null;
            List<DocumentRevisionSeriesDetails> rsIncludeFields = null;
            string[] sqlstring = new string[1];
                
            DataSet dsDocRevSeries = new DataSet();
            try
            {
                // The whole series-detail table is read once, up front, so the per-row lookup
                // keyed by LCS_REV_ID can match series that the sheet's REV_ID column does not
                // name. If the read leaves no rows, that lookup falls back to oDsRevSeries.
                sqlstring[0] = "*,SELECT REV_SERIES_ID,INTERNAL_REV_NO,EXTERNAL_REV_NO,EXTERNAL_REV_NO_MINOR FROM REV_SERIES_DTL_MSTR ";
                // Runs before the empty-sheet check, so this query is issued even for a sheet that
                // is then refused.
                retval = oTools.GetData(oTools.Native, sqlstring, ref dsDocRevSeries, ref strMessage);

                // The wait cursor is set again at several points; the finally block always puts
                // back the default.
                Cursor.Current = Cursors.WaitCursor;
                if (oDsExcel == null || oDsExcel.Tables.Count == 0 || oDsExcel.Tables[0].Rows.Count == 0)
                {
                    // M_7141 is the same message ValidateExcelValue gives for a missing IDOC_ID
                    // column.
                    rsErr = MsgManager.GetMessage("M_7141");
                    return -1;
                }
                // Headers are matched by exact name. A 'Unique ID' header is renamed here so that
                // ValidateExcelValue and both passes can key on IDOC_ID. The rename edits the
                // caller's DataTable in place and is skipped when IDOC_ID already exists.
                if (!oDsExcel.Tables[0].Columns.Contains("IDOC_ID"))
                { 
                    if(oDsExcel.Tables[0].Columns.Contains("Unique ID"))
                        oDsExcel.Tables[0].Columns["Unique ID"].ColumnName = "IDOC_ID";
                }

                // The user is asked only when the grid already holds rows. The default button is
                // No, so pressing Enter keeps the loaded rows and returns -1 with M_6609. Yes
                // shows M_8083 and empties both tables before the import.
                if (this.oDsUpdateDetails != null && this.oDsUpdateDetails.Tables.Count > 0 && this.oDsUpdateDetails.Tables[0].Rows.Count > 0)
                {
                    if (MessageBox.Show(this, oTools.GetMessage(MsgManager.GetMessage("M_7909"), 2300165, true), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    {
                        rsErr = MsgManager.GetMessage("M_6609");
                        return -1;
                    }
                    else
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_8083"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.oDsDocDeatils.Tables[0].Rows.Clear();
                        this.oDsUpdateDetails.Tables[0].Rows.Clear();
                    }
                }
                // AcceptChanges on both sets runs whether or not rows were cleared, so neither
                // carries pending row states into the import.
                oDsDocDeatils.AcceptChanges();
                oDsUpdateDetails.AcceptChanges();

                Cursor.Current = Cursors.WaitCursor;
                int rowCount = 0;
                int retVal = -1;
                // Validation must pass before any sheet value is used. It guarantees the IDOC_ID
                // column and integer ids, and it rewrites date cells in place.
                retVal = ValidateExcelValue(oDsExcel, ref strMessage);
              
                if (retVal != 1)
                {
                    rsErr = strMessage;
                    return -1;
                }
                else
                {
                    // ValidateExcelValue returns 1 only when IDOC_ID exists, so this test always
                    // holds here.
                    if (oDsExcel.Tables[0].Columns.Contains("IDOC_ID"))
                    {
                        // The list is rebuilt in sheet row order; a repeated IDOC_ID is added once
                        // per row.
                        iDocIDList.Clear();

                        for (int iRows = 0; iRows < oDsExcel.Tables[0].Rows.Count; iRows++)
                        {
                            // Convert.ToInt32 gets the same integers that int.TryParse accepted
                            // during validation.
                            iDocIDList.Add(Convert.ToInt32(oDsExcel.Tables[0].Rows[iRows]["IDOC_ID"].ToString()));
                        }
                        if (iDocIDList.Count > 0)
                        {
                            // bCallfromExcelImp is raised only around the ShowDocDetails call,
                            // which gets dsDocNewValue by ref; the flag is lowered again right
                            // after the call.
                            bCallfromExcelImp = true;
                            DataSet dsDocNewValue = new DataSet();
                            ShowDocDetails(ref dsDocNewValue);
                            bCallfromExcelImp = false;

                            // DSDocumentDetails keeps a copy of the rows as read. It supplies
                            // stored values in both passes and refills oDsDocDeatils at the end.
                            DSDocumentDetails = dsDocNewValue.Copy();
                        }
                    }
                }
                Cursor.Current = Cursors.Default;

                #region Document Series Number Validation
                int iRevSeriesId = 0;
                string sRevNoValue=string.Empty;
                // revision_ids gathers the sheet's numeric REV_ID values as a comma list for an IN
                // filter.
                string revision_ids = string.Empty;
                // iSeriesResult becomes 1 only when GetDocumentRevisionSeries reports Success.
                int iSeriesResult = -1;

                string[] sqlrevseries_string = new string[1];


                DataTable oDtRevIds = new DataTable();

                DataSet oDsRevSeries = new DataSet();

                // Takes the distinct REV_ID values from the sheet; ToTable(true, ...) drops
                // duplicates. The sheet must carry a REV_ID column, since ToTable throws without
                // it and the outer catch then returns -1.
                oDtRevIds = new DataView(oDsExcel.Tables[0]).ToTable(true, new string[] { "REV_ID"});

                if (oDtRevIds != null && oDtRevIds.Rows.Count > 0)
                {

                    for (int REVRow = 0; REVRow < oDtRevIds.Rows.Count; REVRow++)
                    {

                        int iRevId;
                        // Blank or non-numeric REV_ID values are skipped, so only integers enter
                        // the IN list. Example: distinct values 3, empty and 7 give revision_ids
                        // "3,7".
                        if (!int.TryParse(oDtRevIds.Rows[REVRow]["REV_ID"].ToString(), out iRevId))
                            continue;
                        if (revision_ids.Length > 0)

                            revision_ids = revision_ids + "," + oDtRevIds.Rows[REVRow]["REV_ID"].ToString();

                        else
                            revision_ids = oDtRevIds.Rows[REVRow]["REV_ID"].ToString();
                        
                    }
                }
                // With no numeric REV_ID the series is not read. oDsRevSeries then stays an empty
                // DataSet and both per-row revision lookups below are skipped.
                if (revision_ids.Length > 0)
                {
                    try
                    {

                    string strMessage1 = string.Empty;
                  

                    // The include list holds only DocumentRevisionSeriesDetails.ALL, so one call
                    // asks for every field.
                    rsIncludeFields = new List<DocumentRevisionSeriesDetails>();
                    // The cDocument instance shares oTools and is set to null again in the finally
                    // block.
                    ocDocument = new cDocument(ref oTools);

                    DataSet dsOutPut = new DataSet();

                    rsIncludeFields.Add(DocumentRevisionSeriesDetails.ALL);
                    if (
                 ocDocument.GetDocumentRevisionSeries(rsIncludeFields, ref dsOutPut, ref strMessage1)
                     == ReturnCode_Nucleus.Success)
                    {
                        // Success counts as a good read even when no row matches the sheet ids;
                        // oDsRevSeries then stays empty.
                        iSeriesResult = 1;

                        // Keeps only series rows whose REV_SERIES_ID is one of the sheet ids.
                        // Example: revision_ids "3,7" gives the filter REV_SERIES_ID IN(3,7 ).
                        DataRow[] drRevisionValidate = dsOutPut.Tables[0].Select("REV_SERIES_ID IN(" + revision_ids + " )");
                        if (drRevisionValidate != null && drRevisionValidate.Length > 0)
                        {
                            // Merge copies the matched rows into a fresh set, and its first table
                            // is what the per-row lookups read.
                            oDsRevSeries = new DataSet();
                            oDsRevSeries.Merge(drRevisionValidate);
                            oDsRevSeries.AcceptChanges();
                        }
                    }
                    // A failed series read is thrown into the catch below, which logs it and
                    // carries on. The same holds for an exception from the Select above. In both
                    // cases oDsRevSeries stays empty and the per-row revision matching is skipped.
                    if (iSeriesResult != 1)
                    {
                        // The thrown text is the method's strMessage, or M_5770 when that is
                        // blank.
                        if (strMessage.Trim().Length < 1)
                            strMessage = MsgManager.GetMessage("M_5770");

                        throw new Exception(strMessage);
                    }
                }
                catch (Exception ee)
                {
                    // Any exception here only resets iSeriesResult and is logged; the import goes
                    // on, and a failure of the logging itself is ignored.
                    iSeriesResult = -1;
                    try
                    {
                        oTools.ErrorLog(ee.ToString(), ee.Message, "GetAvailableRulesets", "WBSTools", "WorkBreakDown");
                    }
                    catch (Exception)
                    {
                    }
                }
                   
                }
                #endregion
                try
                {
                    // Sheet sizes come from DocumentTools. An exception is ignored, and when
                    // dsSheetInfo has no rows no SHEETSIZE_ID is mapped.
                    retval = oDocumentTools.GetSheetSize(ref dsSheetInfo, ref  strMessage);

                }
                catch { }
                Cursor.Current = Cursors.WaitCursor;
                // oDsDocDeatils is replaced by a copy of the rows as read. The first pass edits
                // matched rows of this copy in place, so DSDocumentDetails keeps the values as
                // read.
                oDsDocDeatils = new DataSet();
                oDsDocDeatils = DSDocumentDetails.Copy();

                
                #region EXCEL GRID IMPORT
                dr = null;
                // First pass: each sheet row edits the detail row with the same IDOC_ID, mapping
                // fixed column names.
                for (i = 0; i < oDsExcel.Tables[0].Rows.Count; i++)
                {

                    // A sheet row whose IDOC_ID is not among the read details is skipped without a
                    // message. A repeated IDOC_ID edits the same first match again, so the later
                    // sheet row wins.
                    dr = oDsDocDeatils.Tables[0].Select("IDOC_ID=" + oDsExcel.Tables[0].Rows[i]["IDOC_ID"].ToString());
                    if (dr.Length > 0)
                    {
                        // oDr is a live row of oDsDocDeatils, so each assignment below edits that
                        // table directly.
                        DataRow oDr = dr[0];
                        // Code added for Read the Document number and document description from Excel and assign the values 02-JUN-2014
                        #region "Order the Row Number"
                        int rowcount = oDsDocDeatils.Tables[0].Rows.Count;
                        // SRLNO is the table's current maximum plus one. Example: if the read rows
                        // carry no SRLNO, MAX is DBNull, the parse fails, drnum is 0 and the first
                        // matched row gets 1; the next matched row sees MAX 1 and gets 2. Rows the
                        // sheet does not match keep their SRLNO.
                        int drnum = 0;
                        if (oDsDocDeatils.Tables[0].Rows.Count > 0)
                            int.TryParse(oDsDocDeatils.Tables[0].Compute(" MAX(SRLNO) ", "").ToString(), out drnum);
                        if (drnum == 0)
                            oDr["SRLNO"] = 1;
                        else
                            oDr["SRLNO"] = drnum + 1;
                        #endregion

                        // Document summary Fields
                        oDr["COMMENTS"] = "";
                        // Each matched row is marked SELECTED = 1, and its COMMENTS were emptied
                        // just above.
                        oDr["SELECTED"] = 1;
                        if (oDsExcel.Tables[0].Columns.Contains("GENEALOGY_STRING"))
                            oDr["DOCUMENT_GENEALOGY"] = oDsExcel.Tables[0].Rows[i]["GENEALOGY_STRING"];
                        if (oDsExcel.Tables[0].Columns.Contains("GENO_KEY"))
                            oDr["DOCUMENT_GENEALOGYID"] = oDsExcel.Tables[0].Rows[i]["GENO_KEY"];
                        if (oDsExcel.Tables[0].Columns.Contains("APR_REQ_CODE"))
                            oDr["APR_REQ_CODE"] = oDsExcel.Tables[0].Rows[i]["APR_REQ_CODE"];
                        if (oDsExcel.Tables[0].Columns.Contains("APR_REQ_DESC"))
                            oDr["APR_REQ_DESC"] = oDsExcel.Tables[0].Rows[i]["APR_REQ_DESC"];
                        if (oDsExcel.Tables[0].Columns.Contains("DOC_ORIGIN"))
                            oDr["DOC_ORIGIN"] = oDsExcel.Tables[0].Rows[i]["DOC_ORIGIN"];
                        if (oDsExcel.Tables[0].Columns.Contains("DOC_ORIGIN_NAME"))
                            oDr["DOC_ORIGIN_NAME"] = oDsExcel.Tables[0].Rows[i]["DOC_ORIGIN_NAME"];
                        // IDOC_ID is written back from the sheet cell, which holds the value the
                        // row was found by.
                        if (oDsExcel.Tables[0].Columns.Contains("IDOC_ID"))
                            oDr["IDOC_ID"] = oDsExcel.Tables[0].Rows[i]["IDOC_ID"];
                        if (oDsExcel.Tables[0].Columns.Contains("DOCUMENT_NO"))
                            oDr["DOCUMENT_NO"] = oDsExcel.Tables[0].Rows[i]["DOCUMENT_NO"];
                        // DOC_DESCRIPTION wins when both headers exist; DESCRIPTION is read only
                        // when DOC_DESCRIPTION is absent.
                        if (oDsExcel.Tables[0].Columns.Contains("DOC_DESCRIPTION"))
                            oDr["DOCUMENT_DESC"] = oDsExcel.Tables[0].Rows[i]["DOC_DESCRIPTION"];
                        else if (oDsExcel.Tables[0].Columns.Contains("DESCRIPTION"))
                            oDr["DOCUMENT_DESC"] = oDsExcel.Tables[0].Rows[i]["DESCRIPTION"];
                        // A CLIENT_DOC_NO cell that exists but is blank takes the 'Client Document
                        // Number' column instead, if that column exists. Otherwise CLIENT_DOC_NO
                        // is copied when its column exists. Example: CLIENT_DOC_NO '' with 'Client
                        // Document Number' 'C-1' stores 'C-1'; without that second column the read
                        // value stays.
                        if (oDsExcel.Tables[0].Columns.Contains("CLIENT_DOC_NO") && oDsExcel.Tables[0].Rows[i]["CLIENT_DOC_NO"].ToString().Length == 0)
                        {
                            if (oDsExcel.Tables[0].Columns.Contains("Client Document Number"))
                            {
                                oDr["CLIENT_DOC_NO"] = oDsExcel.Tables[0].Rows[i]["Client Document Number"];
                            }
                        }
                        else
                        {
                            if (oDsExcel.Tables[0].Columns.Contains("CLIENT_DOC_NO"))
                                oDr["CLIENT_DOC_NO"] = oDsExcel.Tables[0].Rows[i]["CLIENT_DOC_NO"];
                        }
                        if (oDsExcel.Tables[0].Columns.Contains("VENDOR_DOC_NO"))
                            oDr["VENDOR_DOC_NO"] = oDsExcel.Tables[0].Rows[i]["VENDOR_DOC_NO"];
                        // REV_NO takes the sheet's REV_NO_VALUE text, while the REV_NO_VALUE field
                        // itself is filled from LCS_USER_REV_NO and USER_REV_NO_VALUE below.
                        if (oDsExcel.Tables[0].Columns.Contains("REV_NO_VALUE"))
                            oDr["REV_NO"] = oDsExcel.Tables[0].Rows[i]["REV_NO_VALUE"];
                        if (oDsExcel.Tables[0].Columns.Contains("REV_ID"))
                            oDr["REV_ID"] = oDsExcel.Tables[0].Rows[i]["REV_ID"];

                        if (oDsExcel.Tables[0].Columns.Contains("SHEET_SIZE"))
                        {
                            // The size text is copied first and then turned into an id: the
                            // dsSheetInfo row whose SHT_DESC equals the text gives SHT_SIZE for
                            // SHEETSIZE_ID. A blank cell, an unknown description or any error
                            // caught by the empty catch leaves SHEETSIZE_ID unchanged.
                            oDr["SHEET_SIZE"] = oDsExcel.Tables[0].Rows[i]["SHEET_SIZE"];
                            try
                            {
                                if (oDsExcel.Tables[0].Rows[i]["SHEET_SIZE"].ToString().Length > 0)
                                {
                                    if (dsSheetInfo != null && dsSheetInfo.Tables.Count > 0 && dsSheetInfo.Tables[0].Rows.Count > 0)
                                    {
                                        if (oDr.Table.Columns.Contains("SHEETSIZE_ID"))
                                        {
                                            // The cell text goes through oTools.CompileSQL before
                                            // it is quoted into the DataTable filter, and only the
                                            // first matching size is used.
                                            drSheet = dsSheetInfo.Tables[0].Select("SHT_DESC ='" + oTools.CompileSQL(oDsExcel.Tables[0].Rows[i]["SHEET_SIZE"].ToString()) + "'");
                                            if (drSheet.Length > 0)
                                            {
                                                // SHT_SIZE must parse as an integer. Otherwise
                                                // Convert.ToInt32 throws into the empty catch and
                                                // the id is left as it was.
                                                oDr["SHEETSIZE_ID"] = Convert.ToInt32(drSheet[0]["SHT_SIZE"].ToString());
                                            }
                                        }
                                    }
                                }
                            }
                            catch { }
                        }

                        if (oDsExcel.Tables[0].Columns.Contains("END_OF_LIFE"))
                            oDr["END_OF_LIFE"] = oDsExcel.Tables[0].Rows[i]["END_OF_LIFE"];
                        // The presence of these headers alone resets REV_NO_ID and REV_NO_INDEX to
                        // 0. REV_NO_INDEX can be set again by the series match and REV_NO_ID from
                        // the stored row.
                        if (oDsExcel.Tables[0].Columns.Contains("LCS_STATUS"))
                            oDr["REV_NO_ID"] = 0;
                        if (oDsExcel.Tables[0].Columns.Contains("LCS_USER_REV_NO"))
                            oDr["REV_NO_INDEX"] = 0;

                        // Replac action fields
                        if (oDsExcel.Tables[0].Columns.Contains("LCS_REV_ID"))
                            oDr["LCS_STATUS"] = oDsExcel.Tables[0].Rows[i]["LCS_STATUS"];

                        // LCS_USER_REV_NO and LCS_REV_ID are read without a column check, so a
                        // sheet lacking either header throws here and the import returns -1. The
                        // REV_NO_VALUE set here is replaced below when the sheet has
                        // USER_REV_NO_VALUE.
                        oDr["REV_NO_VALUE"] = oDsExcel.Tables[0].Rows[i]["LCS_USER_REV_NO"];

                        oDr["LCS_REV_ID"] = oDsExcel.Tables[0].Rows[i]["LCS_REV_ID"];

                        // USER_INT_REV_ID starts at 0 for each matched row. The user-revision
                        // lookup below may set it to the series' internal number or to "-1".
                        oDr["USER_INT_REV_ID"] =  0;

                        // The override, replace and old-index fields all start at 0 for an
                        // imported row.
                        oDr["bIsURN_OverRdn"] = 0;
                        oDr["bIsURN_OverRdnCopy"] = 0;
                        oDr["bIsLcsRevNoOverriden"] = 0;
                        oDr["IS_REPLACED"] = 0;
                        oDr["SELECT_REPLACE"] = 0;
                        oDr["OLD_USER_REV_INDEX"] = 0;



                        if (oDsExcel.Tables[0].Columns.Contains("SHEET_NO"))
                            oDr["SHEET_NO"] = oDsExcel.Tables[0].Rows[i]["SHEET_NO"];
                        // Project fields come from the sheet only when it has a 'Project Number'
                        // column; otherwise the stored row supplies them further down.
                        // PROJECT_DESC is emptied in either case.
                        if (oDsExcel.Tables[0].Columns.Contains("Project Number"))
                            oDr["PROJECT_NO"] = oDsExcel.Tables[0].Rows[i]["Project Number"];
                        oDr["PROJECT_DESC"] = "";
                        if (oDsExcel.Tables[0].Columns.Contains("ORDER_ID"))
                            oDr["PROJECT_ID"] = oDsExcel.Tables[0].Rows[i]["ORDER_ID"];
                        // IS_IMPORTED = 1 is set on every matched row, and ORGIN, TASK_ID,
                        // DOC_STATUS and the flags that follow start at 0. DOC_STATUS is later
                        // replaced by the stored value when it can be read.
                        oDr["IS_IMPORTED"] = 1;
                        oDr["ORGIN"] = 0;
                        oDr["TASK_ID"] = 0;
                        oDr["DOC_STATUS"] = 0;
                        oDr["IS_RECEIPT_STAGE"] = 0;
                        oDr["DOCUMENT_EDITED"] = 0;
                        oDr["IS_APP_STAT_MODIFIED"] = 0;
                        oDr["IS_CUST_FAIL"] = 0;
                        oDr["NEED_UPDATE_TEMPLATE"] = 0;

                        // Added code for correspondance - INT_APPR_STATUS_CODE -Start

                        if (oDsExcel.Tables[0].Columns.Contains("EXPECTED_REV_DATE"))
                            oDr["EXPECTED_REV_DATE"] = oDsExcel.Tables[0].Rows[i]["EXPECTED_REV_DATE"];
                        // Only a cell holding exactly the string "YES" counts, because Equals on
                        // the boxed value is case-sensitive. "Yes", an empty cell, DBNull or a
                        // missing column all give REPLY_REQUIRED 0 with caption "No".
                        if (oDsExcel.Tables[0].Columns.Contains("REPLY_REQUIRED") && oDsExcel.Tables[0].Rows[i]["REPLY_REQUIRED"].Equals("YES"))
                        {
                            oDr["REPLY_REQUIRED"] = 1;
                            oDr["REPLY_CAPTION"] = "Yes";

                        }
                        else
                        {
                            oDr["REPLY_REQUIRED"] = 0;
                            oDr["REPLY_CAPTION"] = "No";
                        }
                        if (oDsExcel.Tables[0].Columns.Contains("TOBEREPLY_BY"))
                            oDr["TOBEREPLY_BY"] = oDsExcel.Tables[0].Rows[i]["TOBEREPLY_BY"];
                        if (oDsExcel.Tables[0].Columns.Contains("LETTER_DATE"))
                            oDr["LETTER_DATE"] = oDsExcel.Tables[0].Rows[i]["LETTER_DATE"];
                        if (oDsExcel.Tables[0].Columns.Contains("TO_BE_REPLIED_BY"))
                            oDr["TO_BE_REPLIED_BY"] = oDsExcel.Tables[0].Rows[i]["TO_BE_REPLIED_BY"];
                        if (oDsExcel.Tables[0].Columns.Contains("EXPECTED_REPLY_DATE"))
                            oDr["EXPECTED_REPLY_DATE"] = oDsExcel.Tables[0].Rows[i]["EXPECTED_REPLY_DATE"];
                        if (oDsExcel.Tables[0].Columns.Contains("CORR_RECEIPT_DATE"))
                            oDr["CORR_RECEIPT_DATE"] = oDsExcel.Tables[0].Rows[i]["CORR_RECEIPT_DATE"];
                        if (oDsExcel.Tables[0].Columns.Contains("CORR_ISSUE_DATE"))
                            oDr["CORR_ISSUE_DATE"] = oDsExcel.Tables[0].Rows[i]["CORR_ISSUE_DATE"];
                        if (oDsExcel.Tables[0].Columns.Contains("REPLY_EXPECTED_FROM"))
                            oDr["REPLY_EXPECTED_FROM"] = oDsExcel.Tables[0].Rows[i]["REPLY_EXPECTED_FROM"];
                        // Each of the three user columns is resolved through
                        // getLoginNameFromUserName. A return of 1 stores sUserName; any other
                        // result, or a missing column, stores an empty name.
                        if (oDsExcel.Tables[0].Columns.Contains("REPLY_EXPECTED_FROM") && getLoginNameFromUserName(oDsExcel.Tables[0].Rows[i]["REPLY_EXPECTED_FROM"].ToString(), ref sUserName) == 1)
                            oDr["REPLY_EXPECTED_FROM_USER_NAME"] = sUserName;
                        else
                            oDr["REPLY_EXPECTED_FROM_USER_NAME"] = "";
                        if (oDsExcel.Tables[0].Columns.Contains("TO_BE_REPLIED_BY") && getLoginNameFromUserName(oDsExcel.Tables[0].Rows[i]["TO_BE_REPLIED_BY"].ToString(), ref sUserName) == 1)
                            oDr["TO_BE_REPLIED_BY_USERNAME"] = sUserName;
                        else
                            oDr["TO_BE_REPLIED_BY_USERNAME"] = "";
                        if (oDsExcel.Tables[0].Columns.Contains("TOBEREPLY_BY") && getLoginNameFromUserName(oDsExcel.Tables[0].Rows[i]["TOBEREPLY_BY"].ToString(), ref sUserName) == 1)
                            oDr["TOBEREPLY_BY_USER_NAME"] = sUserName;
                        else
                            oDr["TOBEREPLY_BY_USER_NAME"] = "";
                        oDr["PRO_INI"] = 0;

                        // REPLACE_FILE_NAME is copied here and again in the guarded block below.
                        // The FILE_COMPOSITION step reads the sheet cell, not this copy.
                        if (oDsExcel.Tables[0].Columns.Contains("REPLACE_FILE_NAME"))
                            oDr["REPLACE_FILE_NAME"] = oDsExcel.Tables[0].Rows[i]["REPLACE_FILE_NAME"];
                        // First series lookup: REV_ID plus REV_NO_VALUE picks the series row whose
                        // INTERNAL_REV_NO becomes REV_NO_INDEX. Example: REV_ID 5 with
                        // REV_NO_VALUE "C" matches REV_SERIES_ID 5 with EXTERNAL_REV_NO 'C'. With
                        // no match REV_NO_INDEX keeps its earlier value.
                        if (oDsRevSeries != null && oDsRevSeries.Tables.Count > 0 && oDsRevSeries.Tables[0].Rows.Count > 0)
                        {
                            // A blank or non-numeric REV_ID comes out of TryParse as 0.
                            if (oDsExcel.Tables[0].Columns.Contains("REV_ID"))
                                int.TryParse(oDsExcel.Tables[0].Rows[i]["REV_ID"].ToString(), out iRevSeriesId);
                            if (oDsExcel.Tables[0].Columns.Contains("REV_NO_VALUE"))
                                sRevNoValue = oDsExcel.Tables[0].Rows[i]["REV_NO_VALUE"].ToString();

                            // The revision text passes through oTools.CompileSQL before it is
                            // quoted, and only the first match is read.
                            drw_altavik = (oDsRevSeries.Tables[0].Select("REV_SERIES_ID = " + iRevSeriesId.ToString() + " and EXTERNAL_REV_NO = '" + oTools.CompileSQL(sRevNoValue) + "'"));


                            if (drw_altavik.Length != 0)
                            {
                                oDr["REV_NO_INDEX"] = drw_altavik[0]["INTERNAL_REV_NO"];
                            }
                        }
                        // Resolves the user revision. When LCS_REV_ID is above 0, the pair of
                        // LCS_REV_ID and USER_REV_NO_VALUE is looked up in the full series table
                        // read at the start, so any series can be named. Otherwise the pair of
                        // REV_ID and USER_REV_NO_VALUE is looked up only among the series listed
                        // in the sheet's REV_ID column. The same fallback applies when the full
                        // table has no rows. Example: LCS_REV_ID 4 with "B" matches the row with
                        // REV_SERIES_ID 4 and EXTERNAL_REV_NO 'B' and copies its INTERNAL_REV_NO.
                        // This block runs only when oDsRevSeries has rows; otherwise USER_INT_REV_ID
                        // stays 0.
                        if (oDsRevSeries != null && oDsRevSeries.Tables.Count > 0 && oDsRevSeries.Tables[0].Rows.Count > 0)
                        {
                            if (oDsExcel.Tables[0].Columns.Contains("REV_ID"))
                                int.TryParse(oDsExcel.Tables[0].Rows[i]["REV_ID"].ToString(), out iRevSeriesId);
                            if (oDsExcel.Tables[0].Columns.Contains("USER_REV_NO_VALUE"))
                                sRevNoValue = oDsExcel.Tables[0].Rows[i]["USER_REV_NO_VALUE"].ToString();
                            // iLcsRevSeriesId starts at -1, so a sheet without an LCS_REV_ID
                            // column takes the REV_ID path. A blank or non-numeric cell parses to
                            // 0 and takes the same path.
                            int iLcsRevSeriesId = -1;
                           
                            if (oDsExcel.Tables[0].Columns.Contains("LCS_REV_ID"))
                                int.TryParse(oDsExcel.Tables[0].Rows[i]["LCS_REV_ID"].ToString(), out iLcsRevSeriesId);
                            if (iLcsRevSeriesId > 0 && dsDocRevSeries != null && dsDocRevSeries.Tables.Count > 0 && dsDocRevSeries.Tables[0].Rows.Count > 0)
                            {
                                drw_altavik = (dsDocRevSeries.Tables[0].Select("REV_SERIES_ID = " + iLcsRevSeriesId.ToString() + " and EXTERNAL_REV_NO = '" + oTools.CompileSQL(sRevNoValue) + "'"));
                            }
                            else
                                drw_altavik = (oDsRevSeries.Tables[0].Select("REV_SERIES_ID = " + iRevSeriesId.ToString() + " and EXTERNAL_REV_NO = '" + oTools.CompileSQL(sRevNoValue) + "'"));


                                // A match stores the series' INTERNAL_REV_NO. No match sets
                                // LCS_REV_ID to 0, USER_INT_REV_ID to "-1" and USER_REV_NO_STATUS
                                // to "1"; the "-1" is tested further down and keeps LCS_REV_ID
                                // from being set again.
                                if (drw_altavik != null && drw_altavik.Length != 0)
                            {
                                oDr["USER_INT_REV_ID"] = drw_altavik[0]["INTERNAL_REV_NO"];
                            }
                            else
                            {
                                oDr["LCS_REV_ID"] = 0;
                                oDr["USER_INT_REV_ID"] = "-1";
                                oDr["USER_REV_NO_STATUS"] = "1";
                              

                            }
                        }
                        // USER_REV_NO_VALUE, when present, replaces the LCS_USER_REV_NO text set
                        // above. An assignment error, such as a failed type conversion, is ignored
                        // and the earlier value stays.
                        if (oDsExcel.Tables[0].Columns.Contains("USER_REV_NO_VALUE") && (oDsDocDeatils.Tables[0].Columns.Contains("REV_NO_VALUE")))
                        {
                            try
                            {
                                oDr["REV_NO_VALUE"] = oDsExcel.Tables[0].Rows[i]["USER_REV_NO_VALUE"];
                            }
                            catch
                            {
                            }
                        }
                        // Optional fields are copied only when both the sheet and the detail table
                        // have the column, each in its own try, so a failed conversion skips only
                        // that field. The stored-row copy below later overwrites
                        // INT_APPR_STATUS_CODE, EXPECTED_RCPT_DATE, EXT_AGENCY_TRN_NO,
                        // EXT_AGENCY_TRN_RCPT_DATE, APP_STAT_CODE, CLIENT_REF, RECIVE_BACK_ON and
                        // TEMPLATE_NAME. Those fields end with sheet values only if the
                        // grid-column pass writes them back by caption.
                        if (oDsExcel.Tables[0].Columns.Contains("INT_APPR_STATUS_CODE") && (oDsDocDeatils.Tables[0].Columns.Contains("INT_APPR_STATUS_CODE")))
                        {
                            try
                            {
                                oDr["INT_APPR_STATUS_CODE"] = oDsExcel.Tables[0].Rows[i]["INT_APPR_STATUS_CODE"];
                            }
                            catch
                            {
                            }
                        }
                        if (oDsExcel.Tables[0].Columns.Contains("EXPECTED_RCPT_DATE") && (oDsDocDeatils.Tables[0].Columns.Contains("EXPECTED_RCPT_DATE")))
                        {
                            try
                            {
                                oDr["EXPECTED_RCPT_DATE"] = oDsExcel.Tables[0].Rows[i]["EXPECTED_RCPT_DATE"];
                            }
                            catch
                            {
                            }
                        }
                        if (oDsExcel.Tables[0].Columns.Contains("EXT_AGENCY_TRN_NO") && (oDsDocDeatils.Tables[0].Columns.Contains("EXT_AGENCY_TRN_NO")))
                        {
                            try
                            {
                                oDr["EXT_AGENCY_TRN_NO"] = oDsExcel.Tables[0].Rows[i]["EXT_AGENCY_TRN_NO"];
                            }
                            catch
                            {
                            }
                        }
                        if (oDsExcel.Tables[0].Columns.Contains("EXT_AGENCY_TRN_RCPT_DATE") && (oDsDocDeatils.Tables[0].Columns.Contains("EXT_AGENCY_TRN_RCPT_DATE")))
                        {
                            try
                            {
                                oDr["EXT_AGENCY_TRN_RCPT_DATE"] = oDsExcel.Tables[0].Rows[i]["EXT_AGENCY_TRN_RCPT_DATE"];
                            }
                            catch
                            {
                            }
                        }
                        if (oDsExcel.Tables[0].Columns.Contains("APP_STAT_CODE") && (oDsDocDeatils.Tables[0].Columns.Contains("APP_STAT_CODE")))
                        {
                            try
                            {
                                oDr["APP_STAT_CODE"] = oDsExcel.Tables[0].Rows[i]["APP_STAT_CODE"];
                            }
                            catch
                            {
                            }
                        }
                        if (oDsExcel.Tables[0].Columns.Contains("CLIENT_REF") && (oDsDocDeatils.Tables[0].Columns.Contains("CLIENT_REF")))
                        {
                            try
                            {
                                oDr["CLIENT_REF"] = oDsExcel.Tables[0].Rows[i]["CLIENT_REF"];
                            }
                            catch
                            {
                            }
                        }
                        if (oDsExcel.Tables[0].Columns.Contains("RECIVE_BACK_ON") && (oDsDocDeatils.Tables[0].Columns.Contains("RECIVE_BACK_ON")))
                        {
                            try
                            {
                                oDr["RECIVE_BACK_ON"] = oDsExcel.Tables[0].Rows[i]["RECIVE_BACK_ON"];
                            }
                            catch
                            {
                            }
                        }
                        if (oDsExcel.Tables[0].Columns.Contains("TEMPLATE_NAME") && (oDsDocDeatils.Tables[0].Columns.Contains("TEMPLATE_NAME")))
                        {
                            try
                            {
                                oDr["TEMPLATE_NAME"] = oDsExcel.Tables[0].Rows[i]["TEMPLATE_NAME"];
                            }
                            catch
                            {
                            }
                        }
                        // CLIENT_COMMENTS, CLIENT_PURPOSE and REPLACE_FILE_NAME are not touched by
                        // the stored-row copy. The sheet values set here stand unless the
                        // grid-column pass changes them.
                        if (oDsExcel.Tables[0].Columns.Contains("CLIENT_COMMENTS") && (oDsDocDeatils.Tables[0].Columns.Contains("CLIENT_COMMENTS")))
                        {
                            try
                            {
                                oDr["CLIENT_COMMENTS"] = oDsExcel.Tables[0].Rows[i]["CLIENT_COMMENTS"];
                            }
                            catch
                            {
                            }
                        }
                        if (oDsExcel.Tables[0].Columns.Contains("CLIENT_PURPOSE") && (oDsDocDeatils.Tables[0].Columns.Contains("CLIENT_PURPOSE")))
                        {
                            try
                            {
                                oDr["CLIENT_PURPOSE"] = oDsExcel.Tables[0].Rows[i]["CLIENT_PURPOSE"];
                            }
                            catch
                            {
                            }
                        }
                        if (oDsExcel.Tables[0].Columns.Contains("REPLACE_FILE_NAME") && (oDsDocDeatils.Tables[0].Columns.Contains("REPLACE_FILE_NAME")))
                        {
                            try
                            {
                                oDr["REPLACE_FILE_NAME"] = oDsExcel.Tables[0].Rows[i]["REPLACE_FILE_NAME"];
                            }
                            catch
                            {
                            }
                        }
                        // Added code for correspondance - INT_APPR_STATUS_CODE -End
                        if (DSDocumentDetails != null && DSDocumentDetails.Tables.Count > 0 && DSDocumentDetails.Tables[0].Rows.Count > 0)
                        {
                            // DSDocumentDetails holds the same rows oDsDocDeatils was copied from,
                            // so the row matched above is found here by the same id.
                            if (oDsExcel.Tables[0].Columns.Contains("IDOC_ID"))
                                int.TryParse(oDsExcel.Tables[0].Rows[i]["IDOC_ID"].ToString(), out iDocId);
                            else
                                iDocId = -1;
                            DataRow[] drTemp = DSDocumentDetails.Tables[0].Select("IDOC_ID=" + iDocId.ToString());
                            if (drTemp.Length > 0)
                            {
                                // FILE_COMPOSITION starts from the stored value. A non-blank
                                // REPLACE_FILE_NAME that names an existing folder sets 1, one that
                                // names an existing file sets 0, and a path that is neither keeps
                                // the stored value.
                                oDr["FILE_COMPOSITION"] = drTemp[0]["FILE_COMPOSITION"];
                                if (oDsExcel.Tables[0].Columns.Contains("REPLACE_FILE_NAME") && oDsExcel.Tables[0].Rows[i]["REPLACE_FILE_NAME"].ToString().Trim().Length > 0)
                                {
                                    if (Directory.Exists(oDsExcel.Tables[0].Rows[i]["REPLACE_FILE_NAME"].ToString()))
                                        oDr["FILE_COMPOSITION"] = 1;
                                    else if (File.Exists(oDsExcel.Tables[0].Rows[i]["REPLACE_FILE_NAME"].ToString()))
                                        oDr["FILE_COMPOSITION"] = 0;
                                }

                                // Without a 'Project Number' column, PROJECT_NO and PROJECT_ID
                                // come from the stored row, each only if that column exists there.
                                if (!oDsExcel.Tables[0].Columns.Contains("Project Number"))
                                {
                                    if (drTemp[0].Table.Columns.Contains("PROJECT_NO"))
                                        oDr["PROJECT_NO"] = drTemp[0]["PROJECT_NO"];
                                    if (drTemp[0].Table.Columns.Contains("ORDER_ID"))
                                        oDr["PROJECT_ID"] = drTemp[0]["ORDER_ID"];
                                }
                                // LCS_STATUS ends as the stored value, replacing whatever the
                                // sheet supplied above.
                                oDr["LCS_STATUS"] = drTemp[0]["LCS_STATUS"];

                                // A stored non-empty LCS_REV_ID is kept when the user-revision
                                // match did not fail. Otherwise the sheet's REV_ID is used, again
                                // only when the match did not fail, and a failed match ("-1")
                                // leaves the 0 set earlier. When oDsRevSeries was empty,
                                // USER_INT_REV_ID is still 0, which counts as not failed. Both
                                // branches copy USER_REV_NO_VALUE into REV_NO_VALUE when both
                                // columns exist.
                                if (drTemp[0]["LCS_REV_ID"].ToString() != string.Empty && oDr["USER_INT_REV_ID"].ToString() != "-1")
                                {
                                    if (oDsExcel.Tables[0].Columns.Contains("USER_REV_NO_VALUE") && oDr.Table.Columns.Contains("REV_NO_VALUE"))
                                        oDr["REV_NO_VALUE"] = oDsExcel.Tables[0].Rows[i]["USER_REV_NO_VALUE"];
                                    oDr["LCS_REV_ID"] = drTemp[0]["LCS_REV_ID"];
                                }
                                else
                                {
                                    if (oDsExcel.Tables[0].Columns.Contains("USER_REV_NO_VALUE") && oDr.Table.Columns.Contains("REV_NO_VALUE"))
                                        oDr["REV_NO_VALUE"] = oDsExcel.Tables[0].Rows[i]["USER_REV_NO_VALUE"];
                                    if (oDsExcel.Tables[0].Columns.Contains("REV_ID") && oDr["USER_INT_REV_ID"].ToString() != "-1")
                                        oDr["LCS_REV_ID"] = oDsExcel.Tables[0].Rows[i]["REV_ID"];
                                }
                                // A NO_OF_SHEETS cell of "0" or non-numeric text keeps the stored
                                // count, other numbers replace it, and an empty cell ends as
                                // DBNull because the blank test runs last. Example: "12" stores
                                // 12, "0" or "abc" keep the stored count, and "" clears it.
                                if (oDsExcel.Tables[0].Columns.Contains("NO_OF_SHEETS"))
                                {
                                    if (oDsExcel.Tables[0].Rows[i]["NO_OF_SHEETS"].ToString() == "0" || !Shared.Tools.IsNumeric(oDsExcel.Tables[0].Rows[i]["NO_OF_SHEETS"].ToString()))
                                        oDr["NO_OF_SHEETS"] = drTemp[0]["NO_OF_SHEETS"];
                                    else
                                        oDr["NO_OF_SHEETS"] = oDsExcel.Tables[0].Rows[i]["NO_OF_SHEETS"];
                                    if (oDsExcel.Tables[0].Rows[i]["NO_OF_SHEETS"].ToString() == "")
                                    { 
                                        oDr["NO_OF_SHEETS"] = DBNull.Value;
                                    }
                                }
                                // These four fields come only from the stored row; the sheet
                                // cannot change them in this pass.
                                oDr["LCS_STATUS_CODE"] = drTemp[0]["LCS_STATUS_CODE"];
                                oDr["MAIL_DIRECTION"] = drTemp[0]["MAIL_DIRECTION"];
                                oDr["ORIGINAL_F_NAME"] = drTemp[0]["ORIGINAL_F_NAME"];
                                oDr["FILE_ID"] = drTemp[0]["FILE_ID"];

                                // Added code for correspondance - INT_APPR_STATUS_CODE -Start
                                oDr["INT_APPR_STATUS_CODE"] = drTemp[0]["INT_APPR_STATUS_CODE"];
                                oDr["INTR_STAT_DESC"] = drTemp[0]["INTR_STAT_DESC"];
                                oDr["EXPECTED_RCPT_DATE"] = drTemp[0]["EXPECTED_RCPT_DATE"];
                                oDr["EXT_AGENCY_TRN_NO"] = drTemp[0]["EXT_AGENCY_TRN_NO"];
                                oDr["EXT_AGENCY_TRN_RCPT_DATE"] = drTemp[0]["EXT_AGENCY_TRN_RCPT_DATE"];
                                oDr["APP_STAT_CODE"] = drTemp[0]["APP_STAT_CODE"];
                                // Added code for correspondance - INT_APPR_STATUS_CODE -End
                                oDr["CLIENT_CODE"] = drTemp[0]["CLIENT_CODE"];
                                // DESCRIPTION is taken from the stored row, while DOCUMENT_DESC
                                // above may come from the sheet's DESCRIPTION column.
                                oDr["DESCRIPTION"] = drTemp[0]["DESCRIPTION"];
                                oDr["CLIENT_REF"] = drTemp[0]["CLIENT_REF"];
                                oDr["RECIVE_BACK_ON"] = drTemp[0]["RECIVE_BACK_ON"];
                                oDr["REV_REQ"] = drTemp[0]["REV_REQ"];
                                oDr["TEMPLATE_NAME"] = drTemp[0]["TEMPLATE_NAME"];
                                oDr["AUTOCAD_SPACE_DESC"] = drTemp[0]["AUTOCAD_SPACE_DESC"];
                                oDr["GENO_TYPE"] = drTemp[0]["GENO_TYPE"];
                                oDr["IDOC_ID"] = drTemp[0]["IDOC_ID"];
                                // DOC_ORIGIN_TYPE and DOC_ORIGIN_TYPE_DESCR are read without a
                                // column check, so the sheet needs both headers. A blank cell
                                // keeps the stored value.
                                if (oDsExcel.Tables[0].Rows[i]["DOC_ORIGIN_TYPE"].ToString() != "")
                                    oDr["DOC_ORIGIN_TYPE"] = oDsExcel.Tables[0].Rows[i]["DOC_ORIGIN_TYPE"];
                                else
                                    oDr["DOC_ORIGIN_TYPE"] = drTemp[0]["DOC_ORIGIN_TYPE"];
                                if (oDsExcel.Tables[0].Rows[i]["DOC_ORIGIN_TYPE_DESCR"].ToString() != "")
                                    oDr["DOC_ORIGIN_TYPE_DESCR"] = oDsExcel.Tables[0].Rows[i]["DOC_ORIGIN_TYPE_DESCR"];
                                else
                                    oDr["DOC_ORIGIN_TYPE_DESCR"] = drTemp[0]["DOC_ORIGIN_TYPE_DESCR"];

                                // DOC_STATUS and REV_NO_ID are copied inside one try. If the first
                                // copy fails, DOC_STATUS keeps the 0 set above; if only the second
                                // fails, only DOC_STATUS is taken.
                                try
                                {
                                    oDr["DOC_STATUS"] = drTemp[0]["DOC_STATUS"];
                                    oDr["REV_NO_ID"] = drTemp[0]["REV_NO_ID"];
                                }
                                catch
                                { }
                                // USER_REV_NO_STATUS takes the stored value, replacing the "1" set
                                // when the user-revision match fails.
                                oDr["USER_REV_NO_STATUS"] = drTemp[0]["USER_REV_NO_STATUS"];

                                // GENO_TYPE decides the document kind. Equals(string.Empty) is
                                // false for DBNull, so a null cell enters here, fails to parse,
                                // gives 0 and becomes "Documents" with DOC_TYPE 1. Only the value
                                // 1 gives "Correspondence" with DOC_TYPE 2. An empty-string cell
                                // skips this block.
                                if (!drTemp[0]["GENO_TYPE"].Equals(string.Empty))
                                {
                                    int.TryParse(drTemp[0]["GENO_TYPE"].ToString(), out iReturn);
                                    if (iReturn == 1)
                                    {
                                        oDr["DOCUMENT_TYPE"] = "Correspondence";
                                        oDr["DOC_TYPE"] = 2;
                                        oDr["GENO_TYPE"] = 1;

                                        try
                                        {
                                            // A MAIL_DIRECTION of 0 gives INCOMING and any other
                                            // integer gives OUTGOING. A value that does not parse
                                            // becomes 0 and so INCOMING, while an empty-string
                                            // cell is skipped.
                                            if (!drTemp[0]["MAIL_DIRECTION"].Equals(string.Empty))
                                            {
                                                int.TryParse(drTemp[0]["MAIL_DIRECTION"].ToString(), out iReturn);
                                                if (iReturn == 0)
                                                    oDr["CORRESPONDENCE_TYPE"] = "INCOMING";
                                                else
                                                    oDr["CORRESPONDENCE_TYPE"] = "OUTGOING";
                                            }
                                        }
                                        catch { }
                                    }
                                    else
                                    {
                                        oDr["DOCUMENT_TYPE"] = "Documents";
                                        oDr["DOC_TYPE"] = 1;
                                        oDr["GENO_TYPE"] = 0;
                                    }
                                }
                                // WORKSPACE_CALL is set to 1 only when iCallFromWorkspace is 1;
                                // otherwise the stored value stays.
                                if(iCallFromWorkspace==1)
                                {
                                    oDr["WORKSPACE_CALL"]=1;
                                }
                                // An AUTOCAD_SPACE value from 0 to 3 is turned into its
                                // description, and other integers keep the AUTOCAD_SPACE_DESC
                                // copied above. A DBNull cell parses to 0 and so reads "Model
                                // Space".
                                if (!drTemp[0]["AUTOCAD_SPACE"].Equals(string.Empty))
                                {
                                    int outputvalue = 0;
                                    int.TryParse(drTemp[0]["AUTOCAD_SPACE"].ToString(), out outputvalue);
                                    switch (outputvalue)
                                    {
                                        case 0:
                                            oDr["AUTOCAD_SPACE_DESC"] = "Model Space";
                                            break;
                                        case 1:
                                            oDr["AUTOCAD_SPACE_DESC"] = "All Spaces";
                                            break;
                                        case 2:
                                            oDr["AUTOCAD_SPACE_DESC"] = "First Paper Space";
                                            break;
                                        case 3:
                                            oDr["AUTOCAD_SPACE_DESC"] = "Model Space & First Paper Space";
                                            break;
                                    }
                                }
                            }
                        }
                    }

                }
                #endregion
                // Commits the first pass, so the second pass starts from Unchanged rows.
                oDsDocDeatils.AcceptChanges();
                DataRow[] dr2 = null;
                String field_name_1 = String.Empty;
                // Second pass: for each sheet row, a grid column copies the sheet cell when its
                // Caption is a sheet header and its FieldName is a detail column. A grid column
                // whose caption is not a sheet header gets the stored value back from
                // DSDocumentDetails, even when the first pass set it from a fixed column name.
                // This happens only for columns listed in GridColCollection.
                for (int iExcelRow = 0; iExcelRow < oDsExcel.Tables[0].Rows.Count; iExcelRow++)
                {
                    // The IDOC_ID cell was validated as an integer, so iDocId is the id used in
                    // the first pass.
                    int.TryParse(oDsExcel.Tables[0].Rows[iExcelRow]["IDOC_ID"].ToString(), out iDocId);
                    dr = oDsDocDeatils.Tables[0].Select("IDOC_ID=" + iDocId.ToString() + " ");
                    // dr2 comes from the copy as read and supplies the values for the restore
                    // branch.
                    dr2 = DSDocumentDetails.Tables[0].Select("IDOC_ID=" + iDocId.ToString() + " ");
                    if (dr.Length > 0)
                    {

                        for (int grid_keys = 0; grid_keys < GridColCollection.Count; grid_keys++)
                        {

                            field_name_1 = GridColCollection[grid_keys].FieldName;
                            // Sheet headers are matched to grid captions, not to field names.
                            // Example: a grid column with FieldName DOCUMENT_NO and caption
                            // 'Document No' copies only from a sheet column headed 'Document No'.
                            if (dr[0].Table.Columns.Contains(GridColCollection[grid_keys].FieldName) && oDsExcel.Tables[0].Rows[iExcelRow].Table.Columns.Contains(GridColCollection[grid_keys].Caption))
                            {

                                 dr[0][GridColCollection[grid_keys].FieldName] =  oDsExcel.Tables[0].Rows[iExcelRow][GridColCollection[grid_keys].Caption];

                                // List values are resolved only when oDsLovMaster has rows. The
                                // first list row for the field decides the type, and only LOV_TYPE
                                // "1" is handled; other types keep the copied text with no id.
                                if (oDsLovMaster != null && oDsLovMaster.Tables.Count > 0 && oDsLovMaster.Tables[0].Rows.Count > 0)
                                {


                                    string[] asLovEntries = null;

                                    DataRow[] oDrLovField = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[grid_keys].FieldName + "'");
                                    if (oDrLovField.Length != 0)
                                    {
                                        if (oDrLovField[0]["LOV_TYPE"].ToString() == "1")

                                        {
                                            // The cell is split on commas without trimming, so
                                            // "Red, Blue" yields the entries "Red" and " Blue".
                                            asLovEntries = dr[0][GridColCollection[grid_keys].FieldName].ToString().Split(',');
                                            // A string column named FieldName + "_LOV_ID" is added
                                            // to the detail table the first time a field needs it,
                                            // and later rows reuse it.
                                            if (!oDsDocDeatils.Tables[0].Columns.Contains(GridColCollection[grid_keys].FieldName + "_LOV_ID"))
                                            {
                                                oDsDocDeatils.Tables[0].Columns.Add(GridColCollection[grid_keys].FieldName + "_LOV_ID", typeof(string));
                                            }

                                            // With a PROJECT_NO column and a non-blank project,
                                            // matches are first sought in that project's ORDER_NO
                                            // and then in any project. A row with a blank project
                                            // goes straight to project-free lookups. A table
                                            // without PROJECT_NO uses only the single-value lookup
                                            // further down.
                                            if (oDsDocDeatils.Tables[0].Columns.Contains("PROJECT_NO"))
                                            {
                                                if (dr[0]["PROJECT_NO"].ToString() != "")
                                                {
                                                    // More than one comma-separated entry takes the
                                                    // multi-value path; a single entry takes the
                                                    // single-value lookup in the else branch.
                                                    if (asLovEntries != null && asLovEntries.Length > 1)
                                                    {
                                                        string sQuotedEntries = string.Empty;
                                                        string sEntries = string.Empty;
                                                        string sLovIds = string.Empty, sLovValues = string.Empty;
                                                        DataRow[] oDrLovMatches;
                                                        // The entries become a quoted IN list for the
                                                        // filter. An entry already found in the list built
                                                        // so far is not added again. Example: "Red,Blue,Red"
                                                        // gives 'Red','Blue' in sQuotedEntries and Red,Blue in
                                                        // sEntries.
                                                        for (int lovcounter = 0; lovcounter < asLovEntries.Length; lovcounter++)
                                                        {
                                                            if (sQuotedEntries == "")
                                                            {
                                                                sQuotedEntries = "'" + oTools.CompileSQL(asLovEntries[lovcounter].ToString()) + "'";
                                                                sEntries = asLovEntries[lovcounter].ToString();

                                                            }
                                                            else
                                                            {
                                                                if (!("," + sEntries + ",").Contains("," + asLovEntries[lovcounter].ToString() + ","))
                                                                {
                                                                    sQuotedEntries = sQuotedEntries + ",'" + oTools.CompileSQL(asLovEntries[lovcounter].ToString()) + "'";
                                                                    sEntries = sEntries + "," + asLovEntries[lovcounter].ToString();
                                                                }
                                                            }

                                                        }
                                                        // Matches all entries within the project at once.
                                                        // Matched ids and values are joined in the order
                                                        // Select returns them, skipping a value already
                                                        // joined. The cell is then replaced by the matched
                                                        // values only, so an entry with no list row is
                                                        // dropped. Example: "Red,Green" with only Red listed
                                                        // gives cell "Red" and one LOV_ID.
                                                        oDrLovMatches = oDsLovMaster.Tables[0].Select("ORDER_NO = '" + oTools.CompileSQL(dr[0]["PROJECT_NO"].ToString()) + "' AND FIELD_NAME='" + GridColCollection[grid_keys].FieldName + "' AND LOV_VALUE IN(" + sQuotedEntries + ")");
                                                        // DataRow.ToString() returns the type name and is
                                                        // never empty, so only the match count decides this
                                                        // test.
                                                        if (oDrLovMatches.Length != 0 && oDrLovMatches[0].ToString() != "")
                                                        {
                                                            for (int lovcounter = 0; lovcounter < oDrLovMatches.Length; lovcounter++)
                                                            {
                                                                if (sLovIds == "")
                                                                {
                                                                    sLovIds = oDrLovMatches[lovcounter]["LOV_ID"].ToString();
                                                                    sLovValues = oDrLovMatches[lovcounter]["LOV_VALUE"].ToString();
                                                                }
                                                                else
                                                                {
                                                                    if (!("," + sLovValues + ",").Contains("," + oDrLovMatches[lovcounter]["LOV_VALUE"].ToString() + ","))
                                                                    {
                                                                        sLovIds = sLovIds + "," + oDrLovMatches[lovcounter]["LOV_ID"].ToString();
                                                                        sLovValues = sLovValues + "," + oDrLovMatches[lovcounter]["LOV_VALUE"].ToString();
                                                                    }
                                                                }

                                                            }

                                                            dr[0][GridColCollection[grid_keys].FieldName + "_LOV_ID"] = sLovIds;
                                                            dr[0][GridColCollection[grid_keys].FieldName] = sLovValues;

                                                        }
                                                        else
                                                        {
                                                            // With no project match, the same entries are sought
                                                            // across all projects and joined the same way. If
                                                            // nothing matches anywhere, the cell keeps the sheet
                                                            // text and the LOV_ID column is left unchanged.
                                                            DataRow[] oDrLovFallback = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[grid_keys].FieldName + "' AND LOV_VALUE IN(" + sQuotedEntries + ")");
                                                            if (oDrLovFallback.Length != 0 && oDrLovFallback[0].ToString() != "")
                                                            {
                                                                for (int lovcounter = 0; lovcounter < oDrLovFallback.Length; lovcounter++)
                                                                {
                                                                    if (sLovIds == "")
                                                                    {
                                                                        sLovIds = oDrLovFallback[lovcounter]["LOV_ID"].ToString();
                                                                        sLovValues = oDrLovFallback[lovcounter]["LOV_VALUE"].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        if (!("," + sLovValues + ",").Contains("," + oDrLovFallback[lovcounter]["LOV_VALUE"].ToString() + ","))
                                                                        {
                                                                            sLovIds = sLovIds + "," + oDrLovFallback[lovcounter]["LOV_ID"].ToString();
                                                                            sLovValues = sLovValues + "," + oDrLovFallback[lovcounter]["LOV_VALUE"].ToString();
                                                                        }
                                                                    }

                                                                }

                                                                dr[0][GridColCollection[grid_keys].FieldName + "_LOV_ID"] = sLovIds;
                                                                dr[0][GridColCollection[grid_keys].FieldName] = sLovValues;
                                                            }

                                                        }




                                                    }
                                                    else
                                                    {
                                                        // Single entry: the project match comes first, then
                                                        // any project. Only the LOV_ID column is set, and
                                                        // the cell text stays as the sheet gave it.
                                                        DataRow[] oDrProjectLov = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[grid_keys].FieldName + "' AND LOV_VALUE='" + oTools.CompileSQL(dr[0][GridColCollection[grid_keys].FieldName].ToString()) + "' AND ORDER_NO='" + oTools.CompileSQL(dr[0]["PROJECT_NO"].ToString()) + "'");
                                                        if (oDrProjectLov.Length != 0 && oDrProjectLov[0].ToString() != "")
                                                        {
                                                            dr[0][GridColCollection[grid_keys].FieldName + "_LOV_ID"] = oDrProjectLov[0]["LOV_ID"];
                                                        }
                                                        else
                                                        {
                                                            DataRow[] oDrAnyProjectLov = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[grid_keys].FieldName + "' AND LOV_VALUE='" + oTools.CompileSQL(dr[0][GridColCollection[grid_keys].FieldName].ToString()) + "'");
                                                            if (oDrAnyProjectLov.Length != 0 && oDrAnyProjectLov[0].ToString() != "")
                                                            {
                                                                dr[0][GridColCollection[grid_keys].FieldName + "_LOV_ID"] = oDrAnyProjectLov[0]["LOV_ID"];

                                                            }


                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // A blank project sends the multi-value path
                                                    // straight to a search across all projects.
                                                    if (asLovEntries != null && asLovEntries.Length > 1)
                                                    {
                                                        string sQuotedEntries = string.Empty;
                                                        string sEntries = string.Empty;
                                                        string sLovIds = string.Empty, sLovValues = string.Empty;
                                                        DataRow[] oDrLovMatches;
                                                        for (int lovcounter = 0; lovcounter < asLovEntries.Length; lovcounter++)
                                                        {
                                                            if (sQuotedEntries == "")
                                                            {
                                                                sQuotedEntries = "'" + oTools.CompileSQL(asLovEntries[lovcounter].ToString()) + "'";
                                                                sEntries = asLovEntries[lovcounter].ToString();

                                                            }
                                                            else
                                                            {
                                                                if (!("," + sEntries + ",").Contains("," + asLovEntries[lovcounter].ToString() + ","))
                                                                {
                                                                    sQuotedEntries = sQuotedEntries + ",'" + oTools.CompileSQL(asLovEntries[lovcounter].ToString()) + "'";
                                                                    sEntries = sEntries + "," + asLovEntries[lovcounter].ToString();
                                                                }
                                                            }

                                                        }
                                                        oDrLovMatches = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[grid_keys].FieldName + "' AND LOV_VALUE IN(" + sQuotedEntries + ")");
                                                        if (oDrLovMatches.Length != 0 && oDrLovMatches[0].ToString() != "")
                                                        {
                                                            for (int lovcounter = 0; lovcounter < oDrLovMatches.Length; lovcounter++)
                                                            {
                                                                if (sLovValues == "")
                                                                {
                                                                    sLovIds = oDrLovMatches[lovcounter]["LOV_ID"].ToString();
                                                                    sLovValues = oDrLovMatches[lovcounter]["LOV_VALUE"].ToString();
                                                                }
                                                                else
                                                                {
                                                                    if (!("," + sLovValues + ",").Contains("," + oDrLovMatches[lovcounter]["LOV_VALUE"].ToString() + ","))
                                                                    {
                                                                        sLovIds = sLovIds + "," + oDrLovMatches[lovcounter]["LOV_ID"].ToString();
                                                                        sLovValues = sLovValues + "," + oDrLovMatches[lovcounter]["LOV_VALUE"].ToString();
                                                                    }
                                                                }

                                                            }

                                                            dr[0][GridColCollection[grid_keys].FieldName + "_LOV_ID"] = sLovIds;
                                                            // Unlike the project path, the cell here keeps the
                                                            // de-duplicated sheet entries, including any without
                                                            // a list row, while the id list holds only matched
                                                            // ids. Example: "Red,Green,Red" with only Red listed
                                                            // stores "Red,Green" and Red's id.
                                                            dr[0][GridColCollection[grid_keys].FieldName] = sEntries;
                                                        }
                                                        else
                                                        {
                                                            // If no entry matches, the whole cell text is tried
                                                            // as one literal list value, commas included.
                                                            DataRow[] oDrLovFallback = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[grid_keys].FieldName + "' AND LOV_VALUE='" + oTools.CompileSQL(dr[0][GridColCollection[grid_keys].FieldName].ToString()) + "'");
                                                            if (oDrLovFallback.Length != 0 && oDrLovFallback[0].ToString() != "")
                                                            {
                                                                for (int lovcounter = 0; lovcounter < oDrLovFallback.Length; lovcounter++)
                                                                {
                                                                    if (sLovIds == "")
                                                                    {
                                                                        sLovIds = oDrLovFallback[lovcounter]["LOV_ID"].ToString();
                                                                        sLovValues = oDrLovFallback[lovcounter]["LOV_VALUE"].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        // In this fallback a value is skipped when its text
                                                                        // appears anywhere inside the joined values, not
                                                                        // only as a whole entry.
                                                                        if (!sLovValues.Contains(oDrLovFallback[lovcounter]["LOV_VALUE"].ToString()))
                                                                        {
                                                                            sLovIds = sLovIds + "," + oDrLovFallback[lovcounter]["LOV_ID"].ToString();
                                                                            sLovValues = sLovValues + "," + oDrLovFallback[lovcounter]["LOV_VALUE"].ToString();
                                                                        }
                                                                    }

                                                                }

                                                                dr[0][GridColCollection[grid_keys].FieldName + "_LOV_ID"] = sLovIds;
                                                                dr[0][GridColCollection[grid_keys].FieldName] = sLovValues;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Single entry with a blank project: a lookup by
                                                        // field and value across all projects sets only the
                                                        // LOV_ID column.
                                                        DataRow[] oDrLov = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[grid_keys].FieldName + "' AND LOV_VALUE='" + oTools.CompileSQL(dr[0][GridColCollection[grid_keys].FieldName].ToString()) + "'");
                                                        if (oDrLov.Length != 0 && oDrLov[0].ToString() != "")
                                                        {
                                                            dr[0][GridColCollection[grid_keys].FieldName + "_LOV_ID"] = oDrLov[0]["LOV_ID"];
                                                        }
                                                        else
                                                        {
                                                            DataRow[] oDrFieldLov = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[grid_keys].FieldName + "' AND LOV_VALUE='" + oTools.CompileSQL(dr[0][GridColCollection[grid_keys].FieldName].ToString()) + "'");
                                                            if (oDrFieldLov.Length != 0 && oDrFieldLov[0].ToString() != "")
                                                            {
                                                                dr[0][GridColCollection[grid_keys].FieldName + "_LOV_ID"] = oDrFieldLov[0]["LOV_ID"];
                                                            }
                                                        }
                                                    }
                                                }

                                            }
                                            else
                                            {
                                                // A detail table without a PROJECT_NO column
                                                // resolves the whole cell as one value, whether or
                                                // not it holds commas.
                                                DataRow[] oDrFieldLov = oDsLovMaster.Tables[0].Select("FIELD_NAME='" + GridColCollection[grid_keys].FieldName + "' AND LOV_VALUE='" + oTools.CompileSQL(dr[0][GridColCollection[grid_keys].FieldName].ToString()) + "'");
                                                if (oDrFieldLov.Length != 0 && oDrFieldLov[0].ToString() != "")
                                                {
                                                    dr[0][GridColCollection[grid_keys].FieldName + "_LOV_ID"] = oDrFieldLov[0]["LOV_ID"];
                                                }
                                            }

                                        }
                                    }
                                }



                            }
                            else if (dr2 != null && dr2[0].Table.Columns.Contains(GridColCollection[grid_keys].FieldName))
                            {
                                // Restore branch: the stored value replaces whatever the first
                                // pass wrote for this field.
                                dr[0][GridColCollection[grid_keys].FieldName] = dr2[0][GridColCollection[grid_keys].FieldName];
                            }
                        }


                    }
                }
                // Commits the second pass before the rows are copied for display.
                oDsDocDeatils.AcceptChanges();
                if (oDsDocDeatils != null && oDsDocDeatils.Tables.Count > 0 && oDsDocDeatils.Tables[0].Rows.Count > 0)
                {
                    // oDsUpdateDetails is replaced by a full copy of the edited rows and bound
                    // through its DefaultView, so grid edits go to that copy and not to
                    // oDsDocDeatils.
                    oDsUpdateDetails = null;
                    oDsUpdateDetails = new DataSet();
                    oDsUpdateDetails = oDsDocDeatils.Copy();
                    oDsUpdateDetails.AcceptChanges();
                    this.grdDocuments.DataSource = oDsUpdateDetails.Tables[0].DefaultView;
                    GridView main = null;
                    // The focused view's FocusedRowHandle is selected in gvDocuments; nothing is
                    // selected when FocusedView is null.
                    main = (GridView)(this.grdDocuments.FocusedView);
                    if (main != null)
                    {
                        int FocusedRowHandle = main.FocusedRowHandle; 
                        this.gvDocuments.SelectRow(FocusedRowHandle);
                    }
                    // oDsDocDeatils is emptied and refilled from DSDocumentDetails, so it ends
                    // with the rows as read and renumbered, while the grid shows the edited copy.
                    // SRLNO is written into each DSDocumentDetails row before it is imported.
                    // Example: three read rows get SRLNO 1, 2 and 3 in table order.
                    oDsDocDeatils.Tables[0].Rows.Clear();
                    if (DSDocumentDetails != null && DSDocumentDetails.Tables.Count > 0 && DSDocumentDetails.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow oDr in DSDocumentDetails.Tables[0].Rows)
                        {
                            int drnum = 0;
                            if (oDsDocDeatils.Tables[0].Rows.Count > 0)
                            {
                                // The first row sees an empty table and takes 1, so from then on
                                // MAX is a number that Convert.ToInt32 can read.
                                drnum = Convert.ToInt32(oDsDocDeatils.Tables[0].Compute(" MAX(SRLNO)", "").ToString());
                            }
                            if (drnum == 0)
                                oDr["SRLNO"] = 1;
                            else
                                oDr["SRLNO"] = drnum + 1;
                            // AcceptChanges on the source row before ImportRow makes the imported
                            // copy Unchanged, and the set is committed after each row as well.
                            oDr.AcceptChanges();
                            oDsDocDeatils.Tables[0].ImportRow(oDr);
                            oDsDocDeatils.AcceptChanges();
                        }
                    }
                    oDsDocDeatils.AcceptChanges();
                }

                // Reached only when no step threw. A sheet whose rows match no read detail still
                // returns 1, and the grid is bound only if the read produced rows.
                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    // The error is logged under this form's Name. A logging failure is ignored,
                    // and rsErr carries only the exception message.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "BulkImportDocuments", this.Name, "Document");
                }
                catch { }
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
                // The cursor is reset and the series objects are set to null on every exit,
                // including the early returns.
                Cursor.Current = Cursors.Default;
                ocDocument = null;
                rsIncludeFields = null;
              
            }
        }

        /// <summary>
        /// A sheet is taken when each row names a document of this update (IDOC_ID) and its dates are dates.
        /// </summary>
        private int ValidateExcelValue(DataSet oDsExcel, ref string rsErr)
        {
            // Date columns are checked only when they are present; cells that are blank after
            // trimming are skipped.
            string[] asDates = { "END_OF_LIFE", "LETTER_DATE", "EXPECTED_REPLY_DATE", "CORR_RECEIPT_DATE", "CORR_ISSUE_DATE", "EXT_AGENCY_TRN_RCPT_DATE", "EXPECTED_RCPT_DATE" };
            // Only the first table is checked; the caller passes a sheet already known to have
            // rows.
            DataTable oDt = oDsExcel.Tables[0];
            // Without IDOC_ID the sheet is refused with M_7141; any 'Unique ID' header was renamed
            // by the caller before this call.
            if (!oDt.Columns.Contains("IDOC_ID"))
            {
                rsErr = MsgManager.GetMessage("M_7141");
                return -1;
            }
            for (int i = 0; i < oDt.Rows.Count; i++)
            {
                int iDocId = 0;
                // Stops at the first IDOC_ID that is not an integer. The index is zero-based and 2
                // is added, so the first data row (i = 0) is reported as Row 2.
                if (!int.TryParse(oDt.Rows[i]["IDOC_ID"].ToString(), out iDocId))
                {
                    rsErr = "Row " + (i + 2).ToString() + ": Unique ID " + oDt.Rows[i]["IDOC_ID"].ToString() + " is not a document.";
                    return -1;
                }
                foreach (string sCol in asDates)
                {
                    if (!oDt.Columns.Contains(sCol) || oDt.Rows[i][sCol].ToString().Trim().Length == 0) continue;
                    string sValue = oDt.Rows[i][sCol].ToString();
                    // oTools.ValidateDate gets the text by ref, with the column name and the
                    // caller's rsErr. Any result other than 1 stops validation with -1 and leaves
                    // rsErr as that call left it, while rows already checked keep their rewritten
                    // dates.
                    if (oTools.ValidateDate(ref sValue, sCol, ref rsErr) != 1) return -1;
                    // The text ValidateDate handed back is written into the cell, so the import
                    // copies that form rather than the original text.
                    oDt.Rows[i][sCol] = sValue;
                }
            }
            // Returns 1 when every row passes; a table with no rows also passes.
            return 1;
        }
        }
}
