/*
 * Applies the user's edits to many documents in one pass and writes each row's result into the
 * grid's IS_SUCCESS and COMMENTS columns. UpdateDocument copies the ticked rows of the shared
 * oDsUpdateDetails table and renames their columns to the bulk-update schema. It adds
 * comment-document, correspondence and custom-property rows, then sends the main rows to
 * BulkUpdate in windows of about 500. The results are renamed back and merged into the grid. File
 * replacement, client comment filing, template refresh, obsolescence mails, notifications and
 * title blocks then run only for rows that succeeded. Succeeded rows are finally removed, and the
 * form closes once the grid is empty.
 */
namespace Document
{
    #region NameSpaces

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.ViewInfo;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;

    using HtmlAgilityPack;
    using NumberGenerator;
    using Nucleus_GateWay;
    using Shared;
    using Utilities;
    using WMsg;
    using Workflow; using cWorkFlow = Workflow.cWorkFlow;
    using WSecurity;
    using CustomProperties;
    using Shared = Shared.Tools;
    using DocumentType = Shared.NucleusEnumerators.Document.DocumentType;
    using Microsoft.Win32;

    #endregion

    public partial class frmBulkDocumentUpdate : Form
    {
    #region UpdateDocument

    /// <summary>
    /// Returns nothing. The outcome is a status of 1 or -1 in IS_SUCCESS and a message in COMMENTS
    /// on the rows of oDsUpdateDetails.Tables[0], or a message box. SELECTED, IDOC_ID, IS_OBSOLETE
    /// and CLIENT_COMMENTS are used in filter expressions or a column expression that no local
    /// catch covers, so a table lacking one of them ends the run through the outer handler. The
    /// other helpers in this class must be called in the order shown:
    /// UpdateRevNoForHistoryOnURNChange before the ticked rows are copied, and
    /// GetDefClientCommentGenoKey before comment rows are built.
    /// </summary>
    private void UpdateDocument()
    {
        // Holds the choice read back from the custom property option dialog near the end. It stays
        // -1 unless that dialog is shown.
        int iViewType = -1;

        #region Local Declarations

        // Reused for several return codes, where 1 means success for PrepareCustomCharacteristics
        // and GetData. The title-block step later reuses it to hold a document id.
        int iOutput = -1;
        int idoc_Id = 0;
        // Passed by reference to ManageFile. It keeps -1, or the value left by an earlier row,
        // when no added comment document matches the current row.
        int iFileId = -1;
        int iTemplateDocId = -1;

        string strMessage = string.Empty;
        string strCompMessage = string.Empty;
        string strBulkMessage = string.Empty;
        // Receives the upload location from each UploadFile call. It is overwritten per file and
        // stored as TEMP_FILE_URL for replaced files.
        string strP6 = string.Empty;
        string strTitleNo = string.Empty;
        // Holds, in turn, a client comment path and a replacement file path. When a folder is
        // zipped, it holds the archive path.
        string strURN = string.Empty;
        string strLOVCustProps = string.Empty;
        string strLOVCustPropsValue = string.Empty;
        string strPropertiesName = string.Empty;
        string strMandatoryProperties = string.Empty;
        string[] strSQLQueries = null;
        StringBuilder sbIDOCIDs = null;
        StringBuilder sbSQLQuery = null;
        DataRow[] drCustomProps = null;
        DataRow[] drCltSelectedRows = null;
        DataRow[] drTempRows = null;
        DataRow[] drDAR = null;
        DataRow[] drInputMain = null;
        DataRow[] drCustom = null;
        DataRow[] drCustOut = null;
        DataSet dsOutput = null;
        // Receives the bulk-update schema. After the batch loop it is replaced by the accumulated
        // results, which the later steps read for FILE_ID, IDOC_ID and status.
        DataSet dsAjaxt_Local = new DataSet();
        // Receives a copy of the ticked grid rows. Its first table has its columns renamed to the
        // bulk-update names before being merged into INPUT_MAIN.
        DataSet dsInput_Mail = new DataSet();
        DataSet dsUpdateTemplate = new DataSet();

        DataTable dtCltSelectedRows = new DataTable();
        DataTable dtReplace = new DataTable();
        DataTable dtCltSelectedCommentRows = new DataTable();
        DataTable dtCltCommentUploadRows = new DataTable();
        DataTable dtMandtPropsCustoms = new DataTable();
        DataTable dtSelectedMandatoryCustom = null;
        DataTable dtNoValPropCustoms = new DataTable();
        DataTable dtCustomViewUpdateDetails = new DataTable();
        DataTable dtCollCustomPropertyTbl = new DataTable();

        DataSet dtCustomClass = new DataSet();
        DataSet datSetCustomLOV = new DataSet();
        DataSet dsCustomLOV = null;
        DataSet ds_PreparedCustomValues = new DataSet();
        // Filled with the Replace schema only when at least one row names a replacement file.
        DataSet ds_Documents = new DataSet();

        bool bCommentsUpdated = false;
        bool bIsConfidential = false;
        bool bIsSave = true;
        bool blNoURN = false;
        bool bIsSuccess = true;
        // Cleared by any row with a missing mandatory value or an invalid list entry. When
        // cleared, the method returns before anything is sent.
        bool bIsMandatoryCustomsValid = true;

        // Created on first need and shared by comment filing and title-block updates, so at most
        // one instance exists per run.
        DocumentTools docTools = null;
        // Every helper receives the form's oTools by reference, so they all use the same
        // connection settings and error log.
        NumberGen oNumberGen = new NumberGen(ref oTools);
        Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
        cDocument oDocument = new cDocument(ref oTools);
        NucleusEnumerators.ReturnCode_Nucleus res = NucleusEnumerators.ReturnCode_Nucleus.None;
        cFileManager oFileManager = new cFileManager(ref oTools);
        cWorkFlow oWorkFlow = new cWorkFlow(ref oTools);
        Custom oCustom = new Custom(ref oTools);
        int iCompressedSize = 0;
        // Receives the encryption flag from each UploadFile call. It is written to IS_ENCRYPTED
        // and passed to ManageFile.
        int encr = 0;

        #endregion

        // This is reset at the start, so only a run in which every selected row succeeded and the
        // grid emptied closes the form.
        bClearRowAndClose = false;

        // Any exception in the steps below ends the run with a warning box and a log entry. The
        // early returns leave without a message, and the finally block runs on every path.
        try
        {
            // Restored to the default cursor in the finally block.
            Cursor.Current = Cursors.WaitCursor;
            // PostEditor pushes a cell still being edited into the data source, so the value is
            // included in the update.
            this.gvDocuments.PostEditor();

            // COMMENTS is dropped and re-added so messages from an earlier run are cleared and the
            // column is a string.
            if (oDsUpdateDetails.Tables[0].Columns.Contains("COMMENTS"))
            {
                oDsUpdateDetails.Tables[0].Columns.Remove("COMMENTS");
                oDsUpdateDetails.Tables[0].Columns.Add("COMMENTS", typeof(string));
            }
            // This default applies only to rows added later. Existing rows keep DBNull, which
            // reads as "" through ToString in the message concatenation below.
            oDsUpdateDetails.Tables[0].Columns["COMMENTS"].DefaultValue = string.Empty;

            // AcceptChanges commits all pending grid edits, so every row starts this run unchanged
            // and later Merge and Select calls see the edited values as current.
            oDsUpdateDetails.AcceptChanges();


            #region PrepareCustomCharacteristics

            // Any result other than 1 aborts the update, with the returned message shown by the
            // outer handler.
            iOutput = PrepareCustomCharacteristics(ref oDsUpdateDetails, ref oDsCustomChar, ref oDsCustomDocDetails,ref strCompMessage,true);

            if (iOutput != 1)
                throw new Exception(strCompMessage);

            #endregion

            #region PrepareBulkDocumentData

            // Every step from here to the title blocks runs only when the grid table has rows. The
            // else branch at the end raises M_17285 otherwise.
            if (oDsUpdateDetails != null && oDsUpdateDetails.Tables.Count > 0 && oDsUpdateDetails.Tables[0].Rows.Count > 0)
            {
                #region Prepare Schema for BulkUpdate
                // PROCESS_ID mirrors IDOC_ID as an expression column. It links main rows to added
                // comment and property rows in the batch.
                if (!oDsUpdateDetails.Tables[0].Columns.Contains("PROCESS_ID"))
                    oDsUpdateDetails.Tables[0].Columns.Add("PROCESS_ID",typeof(int),"IDOC_ID");
                else if(oDsUpdateDetails.Tables[0].Select("PROCESS_ID <> null").Length == 0)
                {
                    // Re-adding the column rebinds it to the IDOC_ID expression, so every row's
                    // PROCESS_ID again equals its IDOC_ID.
                    oDsUpdateDetails.Tables[0].Columns.Remove("PROCESS_ID");
                    oDsUpdateDetails.Tables[0].Columns.Add("PROCESS_ID", typeof(int), "IDOC_ID");
                }

                // A false result ends the update without any message from this method.
                if (!this.UpdateRevNoForHistoryOnURNChange(ref oDsUpdateDetails))
                    return;


                // Only ticked rows are processed. With none ticked the method returns quietly, and
                // the cursor is still restored in finally.
                drDAR = oDsUpdateDetails.Tables[0].Select("SELECTED=1");
                if (drDAR.Length == 0)
                    return;
                
                // The later steps address the tables filled here by name: INPUT_MAIN,
                // INPUT_DOC_ADD, DOCUMENT_CUSTOM_PROPERTY and INPUT_DOC_CORRESPONDENCE. The return
                // code in res is not read.
                res = oDocument.GetSchema_BulkUpdate(ref dsAjaxt_Local, ref strBulkMessage);

                try {
                    // If this merge fails, dsInput_Mail has no table. The next line then throws
                    // into the outer handler.
                    dsInput_Mail.Merge(drDAR);
                } catch (Exception) { }

                // The grid's column names are renamed to the bulk-update schema names before the
                // merge. The order matters: REV_NO_VALUE must become USER_REV_NO_VALUE before
                // REV_NO can take the name REV_NO_VALUE. The same holds for SHEET_SIZE →
                // SHEET_SIZE1 before SHEETSIZE_ID → SHEET_SIZE, and for ORDER_ID → ORDER_ID1
                // before PROJECT_ID → ORDER_ID. Each rename is skipped when its target name is
                // already taken.
                if (dsInput_Mail.Tables[0].Columns.Contains("IS_SUCCESS") && !dsInput_Mail.Tables[0].Columns.Contains("_PROCESS_STATUS_"))
                    dsInput_Mail.Tables[0].Columns["IS_SUCCESS"].ColumnName = "_PROCESS_STATUS_";
                // The grid's COMMENTS column is sent under the error-message name. After
                // BulkUpdate that column comes back as COMMENTS, so the procedure's messages
                // replace the grid's old text.
                if (dsInput_Mail.Tables[0].Columns.Contains("COMMENTS") && !dsInput_Mail.Tables[0].Columns.Contains("_NUCLEUS_ERROR_MESSAGE_"))
                    dsInput_Mail.Tables[0].Columns["COMMENTS"].ColumnName = "_NUCLEUS_ERROR_MESSAGE_";
                if (dsInput_Mail.Tables[0].Columns.Contains("DOCUMENT_NO") && !dsInput_Mail.Tables[0].Columns.Contains("DOC_NO"))
                    dsInput_Mail.Tables[0].Columns["DOCUMENT_NO"].ColumnName = "DOC_NO";
                if (dsInput_Mail.Tables[0].Columns.Contains("REV_NO_VALUE") && !dsInput_Mail.Tables[0].Columns.Contains("USER_REV_NO_VALUE"))
                    dsInput_Mail.Tables[0].Columns["REV_NO_VALUE"].ColumnName = "USER_REV_NO_VALUE";
                if (dsInput_Mail.Tables[0].Columns.Contains("REV_NO") && !dsInput_Mail.Tables[0].Columns.Contains("REV_NO_VALUE"))
                    dsInput_Mail.Tables[0].Columns["REV_NO"].ColumnName = "REV_NO_VALUE";
                if (dsInput_Mail.Tables[0].Columns.Contains("REV_NO_ID") && !dsInput_Mail.Tables[0].Columns.Contains("INT_REV_NO"))
                    dsInput_Mail.Tables[0].Columns["REV_NO_ID"].ColumnName = "INT_REV_NO";
                if (dsInput_Mail.Tables[0].Columns.Contains("REV_ID") && !dsInput_Mail.Tables[0].Columns.Contains("REV_SERIES_ID"))
                    dsInput_Mail.Tables[0].Columns["REV_ID"].ColumnName = "REV_SERIES_ID";
                if (dsInput_Mail.Tables[0].Columns.Contains("USER_INT_REV_ID") && !dsInput_Mail.Tables[0].Columns.Contains("USER_REV_NO_INDEX"))
                    dsInput_Mail.Tables[0].Columns["USER_INT_REV_ID"].ColumnName = "USER_REV_NO_INDEX";
                if (dsInput_Mail.Tables[0].Columns.Contains("LCS_REV_ID") && !dsInput_Mail.Tables[0].Columns.Contains("USER_REV_SERIES_ID"))
                    dsInput_Mail.Tables[0].Columns["LCS_REV_ID"].ColumnName = "USER_REV_SERIES_ID";
                if (dsInput_Mail.Tables[0].Columns.Contains("DOCUMENT_DESC") && !dsInput_Mail.Tables[0].Columns.Contains("DOC_DESCRIPTION"))
                    dsInput_Mail.Tables[0].Columns["DOCUMENT_DESC"].ColumnName = "DOC_DESCRIPTION";
                // When both names exist, the existing GENO_KEY is dropped so that the genealogy id
                // is the value sent under GENO_KEY.
                if (dsInput_Mail.Tables[0].Columns.Contains("DOCUMENT_GENEALOGYID") && dsInput_Mail.Tables[0].Columns.Contains("GENO_KEY"))
                {
                    dsInput_Mail.Tables[0].Columns.Remove("GENO_KEY");
                    dsInput_Mail.Tables[0].Columns["DOCUMENT_GENEALOGYID"].ColumnName = "GENO_KEY";
                }
                else if (dsInput_Mail.Tables[0].Columns.Contains("DOCUMENT_GENEALOGYID") && !dsInput_Mail.Tables[0].Columns.Contains("GENO_KEY"))
                    dsInput_Mail.Tables[0].Columns["DOCUMENT_GENEALOGYID"].ColumnName = "GENO_KEY";
                if (dsInput_Mail.Tables[0].Columns.Contains("SHEET_SIZE") && !dsInput_Mail.Tables[0].Columns.Contains("SHEET_SIZE1"))
                    dsInput_Mail.Tables[0].Columns["SHEET_SIZE"].ColumnName = "SHEET_SIZE1";
                if (dsInput_Mail.Tables[0].Columns.Contains("SHEETSIZE_ID") && !dsInput_Mail.Tables[0].Columns.Contains("SHEET_SIZE"))
                    dsInput_Mail.Tables[0].Columns["SHEETSIZE_ID"].ColumnName = "SHEET_SIZE";
                if (dsInput_Mail.Tables[0].Columns.Contains("ORDER_ID") && !dsInput_Mail.Tables[0].Columns.Contains("ORDER_ID1"))
                    dsInput_Mail.Tables[0].Columns["ORDER_ID"].ColumnName = "ORDER_ID1";
                if (dsInput_Mail.Tables[0].Columns.Contains("PROJECT_ID") && !dsInput_Mail.Tables[0].Columns.Contains("ORDER_ID"))
                    dsInput_Mail.Tables[0].Columns["PROJECT_ID"].ColumnName = "ORDER_ID";
                // These three renames also feed the correspondence rows built below. The date
                // formatting there reads EXPECTED_REPLY_RECEIPT_DATE under its new name.
                if (dsInput_Mail.Tables[0].Columns.Contains("TOBEREPLY_BY") && !dsInput_Mail.Tables[0].Columns.Contains("REPLY_RECEIVED_BY"))
                    dsInput_Mail.Tables[0].Columns["TOBEREPLY_BY"].ColumnName = "REPLY_RECEIVED_BY";
                if (dsInput_Mail.Tables[0].Columns.Contains("EXPECTED_REV_DATE") && !dsInput_Mail.Tables[0].Columns.Contains("EXPECTED_REPLY_RECEIPT_DATE"))
                    dsInput_Mail.Tables[0].Columns["EXPECTED_REV_DATE"].ColumnName = "EXPECTED_REPLY_RECEIPT_DATE";
                if (dsInput_Mail.Tables[0].Columns.Contains("REPLY_EXPECTED_FROM") && !dsInput_Mail.Tables[0].Columns.Contains("REPLAY_EXPECTED_FROM"))
                    dsInput_Mail.Tables[0].Columns["REPLY_EXPECTED_FROM"].ColumnName = "REPLAY_EXPECTED_FROM";



                // Declared outside the try so the obsolete-row step after it can reuse the
                // variable.
                DataRow[] ddataRowCor;
                try
                {
                    // MissingSchemaAction.Ignore drops every column the bulk-update schema does
                    // not know. A grid column that was not renamed above reaches the procedure
                    // only if its name already matches.
                    dsAjaxt_Local.Tables["INPUT_MAIN"].Merge(dsInput_Mail.Tables[0],false, MissingSchemaAction.Ignore);
                    DataRow[] drDoccorrespondence;

                    if (dsAjaxt_Local.Tables["INPUT_MAIN"].Columns.Contains("NO_OF_SHEETS"))
                    {
                        // Null sheet counts are sent as empty strings rather than as nulls.
                        DataRow[] drADG = dsAjaxt_Local.Tables["INPUT_MAIN"].Select("NO_OF_SHEETS  is null OR NO_OF_SHEETS=''");
                        if (drADG != null && drADG.Length != 0)
                        {
                            for (int i = 0; i < drADG.Length; i++)
                            {
                                drADG[i]["NO_OF_SHEETS"] = string.Empty;
                            }
                        }
                    }

                    // Rows with GENO_TYPE 1 are also sent as correspondence records, in addition
                    // to INPUT_MAIN.
                    drDoccorrespondence = dsInput_Mail.Tables[0].Select("GENO_TYPE=1");
                    if (drDoccorrespondence.Length>0)
                    {
                        DataTable dDoccorrespondencetable = new DataTable();
                        // Clone copies the renamed schema, so ImportRow keeps every column of the
                        // correspondence rows. The Merge with Ignore then keeps only the columns
                        // the correspondence table knows.
                        dDoccorrespondencetable = dsInput_Mail.Tables[0].Clone();
                        for (int i = 0; i < drDoccorrespondence.Length; i++)
                        {
                            dDoccorrespondencetable.ImportRow((drDoccorrespondence[i]));
                        }
                        dsAjaxt_Local.Tables["INPUT_DOC_CORRESPONDENCE"].Merge(dDoccorrespondencetable,false ,MissingSchemaAction.Ignore);
                    }
                }
                catch { }

                if (dsAjaxt_Local != null && dsAjaxt_Local.Tables.Count > 0 && dsAjaxt_Local.Tables.Contains("INPUT_DOC_CORRESPONDENCE") && dsAjaxt_Local.Tables["INPUT_DOC_CORRESPONDENCE"].Rows.Count > 0)
                {

                    // Correspondence dates are re-sent as text in the "yyyy/MMM/dd HH:mm" pattern
                    // under en-US, so the month abbreviation is English whatever the user's
                    // culture.
                    foreach (DataRow dr in dsAjaxt_Local.Tables["INPUT_DOC_CORRESPONDENCE"].Rows)
                    {
                        // These five columns are read by name outside any local catch. A
                        // correspondence table lacking one of them ends the run through the outer
                        // handler.
                        if (dr["EXPECTED_REPLY_RECEIPT_DATE"] != System.DBNull.Value && dr["EXPECTED_REPLY_RECEIPT_DATE"] != null && dr["EXPECTED_REPLY_RECEIPT_DATE"].ToString().Length > 0)
                            dr["EXPECTED_REPLY_RECEIPT_DATE"] = Convert.ToDateTime(dr["EXPECTED_REPLY_RECEIPT_DATE"]).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                        if (dr["LETTER_DATE"] != System.DBNull.Value && dr["LETTER_DATE"] != null && dr["LETTER_DATE"].ToString().Length > 0)
                            dr["LETTER_DATE"] = Convert.ToDateTime(dr["LETTER_DATE"]).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                        if (dr["CORR_ISSUE_DATE"] != System.DBNull.Value && dr["CORR_ISSUE_DATE"] != null && dr["CORR_ISSUE_DATE"].ToString().Length > 0)
                            dr["CORR_ISSUE_DATE"] = Convert.ToDateTime(dr["CORR_ISSUE_DATE"]).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                        if (dr["CORR_RECEIPT_DATE"] != System.DBNull.Value && dr["CORR_RECEIPT_DATE"] != null && dr["CORR_RECEIPT_DATE"].ToString().Length > 0)
                            dr["CORR_RECEIPT_DATE"] = Convert.ToDateTime(dr["CORR_RECEIPT_DATE"]).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                        if (dr["EXPECTED_REPLY_DATE"] != System.DBNull.Value && dr["EXPECTED_REPLY_DATE"] != null && dr["EXPECTED_REPLY_DATE"].ToString().Length > 0)
                            dr["EXPECTED_REPLY_DATE"] = Convert.ToDateTime(dr["EXPECTED_REPLY_DATE"]).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                        // Committing each row records the reformatted text as the row's current,
                        // unchanged value.
                        dr.AcceptChanges();
                    }
                }
                // Null ids are sent as empty strings, and dates are sent as English-month text or
                // as empty strings. A value Convert.ToDateTime cannot parse ends this loop for all
                // later rows, and the empty catch gives no message.
                try
                {
                    if (dsAjaxt_Local != null && dsAjaxt_Local.Tables.Count > 0 && dsAjaxt_Local.Tables["INPUT_MAIN"].Rows.Count >0) {
                        for (int i = 0; i < dsAjaxt_Local.Tables["INPUT_MAIN"].Rows.Count; i++) {
                            if (dsAjaxt_Local.Tables["INPUT_MAIN"].Columns.Contains("AREACODE_ID")) {
                                if (dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["AREACODE_ID"] == DBNull.Value)
                                    dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["AREACODE_ID"] = string.Empty; 
                            }
                            if (dsAjaxt_Local.Tables["INPUT_MAIN"].Columns.Contains("SYSTEM_ID")) {
                                if (dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["SYSTEM_ID"] == DBNull.Value)
                                    dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["SYSTEM_ID"] = string.Empty;
                            }
                            if (dsAjaxt_Local.Tables["INPUT_MAIN"].Columns.Contains("EXPECTED_RCPT_DATE")) {
                                if (dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["EXPECTED_RCPT_DATE"] != System.DBNull.Value && dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["EXPECTED_RCPT_DATE"] != null && dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["EXPECTED_RCPT_DATE"].ToString().Length > 0)
                                    dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["EXPECTED_RCPT_DATE"] = Convert.ToDateTime(dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["EXPECTED_RCPT_DATE"]).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                else
                                    dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["EXPECTED_RCPT_DATE"] = String.Empty;
                            }

                            if (dsAjaxt_Local.Tables["INPUT_MAIN"].Columns.Contains("EXT_AGENCY_TRN_RCPT_DATE")) {
                                if (dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["EXT_AGENCY_TRN_RCPT_DATE"] != System.DBNull.Value && dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["EXT_AGENCY_TRN_RCPT_DATE"] != null && dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["EXT_AGENCY_TRN_RCPT_DATE"].ToString().Length > 0)
                                    dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["EXT_AGENCY_TRN_RCPT_DATE"] = Convert.ToDateTime(dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["EXT_AGENCY_TRN_RCPT_DATE"]).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                else
                                    dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["EXT_AGENCY_TRN_RCPT_DATE"] = String.Empty;

                            }
                            if (dsAjaxt_Local.Tables["INPUT_MAIN"].Columns.Contains("RECIVE_BACK_ON"))
                            {

                                if (dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["RECIVE_BACK_ON"] != System.DBNull.Value && dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["RECIVE_BACK_ON"] != null && dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["RECIVE_BACK_ON"].ToString().Length > 0)
                                    dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["RECIVE_BACK_ON"] = Convert.ToDateTime(dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["RECIVE_BACK_ON"]).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                else
                                    dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["RECIVE_BACK_ON"] = String.Empty;
                            }
                            if (dsAjaxt_Local.Tables["INPUT_MAIN"].Columns.Contains("END_OF_LIFE"))
                            {

                                if (dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["END_OF_LIFE"] != System.DBNull.Value && dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["END_OF_LIFE"] != null && dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["END_OF_LIFE"].ToString().Length > 0)
                                    dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["END_OF_LIFE"] = Convert.ToDateTime(dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["END_OF_LIFE"]).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                else
                                    dsAjaxt_Local.Tables["INPUT_MAIN"].Rows[i]["END_OF_LIFE"] = String.Empty;
                            }
                        }//End For
                    }
                    
                }catch(Exception ex){}

                // Obsolete rows get an END_OF_LIFE one day in the past. The row's IDOC_ID must
                // exist in the first table of the bulk schema, because tempRows[0] is read without
                // a length check.
                ddataRowCor = dsInput_Mail.Tables[0].Select("IS_OBSOLETE = 1");
                if (ddataRowCor != null && ddataRowCor.Length != 0)
                {
                    for (int k = 0; k < ddataRowCor.Length; k++)
                    {
                        if (ddataRowCor[k]["IS_OBSOLETE"].ToString().Equals("1"))
                        {
                            // The filter is built from the id's text, so an empty IDOC_ID gives an
                            // invalid expression and throws to the outer handler.
                            DataRow[] tempRows = dsAjaxt_Local.Tables[0].Select("IDOC_ID=" + ddataRowCor[k]["IDOC_ID"].ToString());
                            DateTime dtRelDate = DateTime.Now.AddDays(-1);
                            tempRows[0]["END_OF_LIFE"] = dtRelDate.ToString("yyyy/MM/dd hh:mm:ss");
                        }
                    }
                    // Commits the END_OF_LIFE values so they are sent as unchanged data like the
                    // rest of INPUT_MAIN.
                    dsAjaxt_Local.AcceptChanges();
                }

                #endregion

                #region Prepare Comments Data
                if (dsInput_Mail.Tables[0].Select("ISNULL(CLIENT_COMMENTS,'') <> ''").Length != 0)
                {
                    // This must run before the rows are copied, so that DEF_GENO_KEY_COMMENT
                    // exists in the copy.
                    this.GetDefClientCommentGenoKey(ref dsInput_Mail);
                    // The enclosing check guarantees at least one match, which the parameterless
                    // CopyToDataTable needs because it throws on an empty sequence.
                    dtCltSelectedCommentRows = dsInput_Mail.Tables[0].Select("ISNULL(CLIENT_COMMENTS,'') <> ''").CopyToDataTable<DataRow>();
                    if (dtCltSelectedCommentRows != null && dtCltSelectedCommentRows.Rows.Count > 0)
                    {
                        if (!dtCltSelectedCommentRows.Columns.Contains("DOC_TYPE"))
                            dtCltSelectedCommentRows.Columns.Add("DOC_TYPE", typeof(string));

                        // Passed by reference and raised before each call, so
                        // GetClientCommentDocNo sees 1 for the first comment, 2 for the second,
                        // and so on.
                        int iCount = 0;
                        string sDocNo = string.Empty;
                        string sDocDesc = string.Empty;
                        DataRow drComments = null;

                        for (int i = 0; i < dtCltSelectedCommentRows.Rows.Count; i++)
                        {
                            iCount++;
                            // strURN now holds the comment file path. It is read again by the
                            // client-comment upload further down.
                            strURN = dtCltSelectedCommentRows.Rows[i]["CLIENT_COMMENTS"].ToString();
                            // sDocNo and sDocDesc are passed by reference and are not reset
                            // between rows. Each comment row gets whatever the call leaves in
                            // them, and iOutput is not checked.
                            iOutput = oDocumentTools.GetClientCommentDocNo(dtCltSelectedCommentRows.Rows[i]["CLIENT_REF"].ToString(), dtCltSelectedCommentRows.Rows[i]["PROJECT_NO"].ToString(), ref iCount, ref sDocNo, ref sDocDesc, ref strCompMessage);

                            // Each comment document is linked to its main row through PROCESS_ID,
                            // which equals the main row's IDOC_ID.
                            drComments = dsAjaxt_Local.Tables["INPUT_DOC_ADD"].NewRow();
                            drComments["PROCESS_ID"] = dtCltSelectedCommentRows.Rows[i]["PROCESS_ID"];
                            // Marks the added row as a comment document, not a regular document.
                            drComments["DOC_TYPE"] = (int)DocumentType.Comment;

                            // A default comment genealogy key from GetDefClientCommentGenoKey
                            // takes precedence over the document's own key.
                            if (dtCltSelectedCommentRows.Columns.Contains("DEF_GENO_KEY_COMMENT") && dtCltSelectedCommentRows.Rows[i]["DEF_GENO_KEY_COMMENT"] != DBNull.Value)
                                drComments["GENO_KEY"] = dtCltSelectedCommentRows.Rows[i]["DEF_GENO_KEY_COMMENT"];
                            else
                                drComments["GENO_KEY"] = dtCltSelectedCommentRows.Rows[i]["GENO_KEY"];
                            drComments["DOC_NO"] = sDocNo.ToString();
                            drComments["DOC_DESCRIPTION"] = sDocDesc.ToString();
                            drComments["SHEET_NO"] = dtCltSelectedCommentRows.Rows[i]["SHEET_NO"];

                            // An empty sheet count is stored as DBNull on the comment row, while
                            // INPUT_MAIN rows were given empty strings above.
                            if ((dtCltSelectedCommentRows.Rows[i]["NO_OF_SHEETS"]).ToString() == null || (dtCltSelectedCommentRows.Rows[i]["NO_OF_SHEETS"]).ToString() == "")
                            {
                                drComments["NO_OF_SHEETS"]= DBNull.Value;
                            }
                            else
                            {
                                drComments["NO_OF_SHEETS"] = (dtCltSelectedCommentRows.Rows[i]["NO_OF_SHEETS"]).ToString();
                            }
                            
                            // After the renames above, SHEET_SIZE holds the former SHEETSIZE_ID
                            // value, so it parses as an integer. A non-numeric value throws to the
                            // outer handler.
                            if (dtCltSelectedCommentRows.Rows[i]["SHEET_SIZE"].ToString().Length > 0)
                                drComments["SHEET_SIZE"] = Convert.ToInt32(dtCltSelectedCommentRows.Rows[i]["SHEET_SIZE"].ToString());
                            drComments["ORDER_ID"] = dtCltSelectedCommentRows.Rows[i]["ORDER_ID"];
                            drComments["REV_SERIES_ID"] = dtCltSelectedCommentRows.Rows[i]["REV_SERIES_ID"];
                            // Comment documents are added at revision index 0, released and
                            // uncompressed, whatever the parent document's revision or
                            // composition.
                            drComments["REV_NO_INDEX"] = 0;
                            drComments["IS_RELEASED"] = 1;
                            drComments["FILE_COMPOSITION"] = 0;

                            dsAjaxt_Local.Tables["INPUT_DOC_ADD"].Rows.Add(drComments);
                        }

                        // All comment rows got the same number from GetClientCommentDocNo. The
                        // later rows get consecutive sequence numbers after the last '/' segment,
                        // so "X/Y/7" for three rows becomes X/Y/7, X/Y/8, X/Y/9. Only the first
                        // two segments are kept when rebuilding. A non-numeric last segment parses
                        // as 0, and fewer than two segments throws.
                        if (dsAjaxt_Local != null && dsAjaxt_Local.Tables.Contains("INPUT_DOC_ADD") && dsAjaxt_Local.Tables["INPUT_DOC_ADD"].Rows.Count > 1)
                        {
                            string tempDocNo = dsAjaxt_Local.Tables["INPUT_DOC_ADD"].Rows[0]["DOC_NO"].ToString();
                            DataRow[] drSimilarDocNo = null;
                            drSimilarDocNo = dsAjaxt_Local.Tables["INPUT_DOC_ADD"].Select("DOC_NO = '" + tempDocNo + "'");

                            if (drSimilarDocNo.Length == dsAjaxt_Local.Tables["INPUT_DOC_ADD"].Rows.Count)
                            {
                                string[] strDocSeq = null;
                                int DocSeqNo = 0;
                                strDocSeq = tempDocNo.Split('/');
                                int.TryParse(strDocSeq[strDocSeq.Length - 1].ToString(), out DocSeqNo);

                                for (int i = 1; i < dsAjaxt_Local.Tables["INPUT_DOC_ADD"].Rows.Count; i++)
                                {
                                    DocSeqNo = DocSeqNo + 1;
                                    dsAjaxt_Local.Tables["INPUT_DOC_ADD"].Rows[i]["DOC_NO"] = strDocSeq[0].ToString() + "/" + strDocSeq[1].ToString() + "/" + DocSeqNo.ToString();
                                }
                            }
                            // Commits the renumbered DOC_NO values.
                            dsAjaxt_Local.AcceptChanges();
                        }


                    }
                }
                #endregion

                #region Prepare Mandatory CP Data

                // Both strings are cleared again here so nothing from earlier steps leaks into the
                // mandatory-property messages.
                strPropertiesName = string.Empty;
                strMandatoryProperties = string.Empty;

                // Custom property columns are those whose names contain "CHAR_". Names that also
                // contain "LOV_ID" are left out.
                string[] strArrPropertiesName = (from p in oDsUpdateDetails.Tables[0].Columns.Cast<DataColumn>() select p.ColumnName).ToArray();

                List<string> li = new List<string>();

                for (int i = 0; i < strArrPropertiesName.Length; i++)
                {
                    if (strArrPropertiesName[i].Contains("CHAR_"))
                    {
                        if (!strArrPropertiesName[i].Contains("LOV_ID"))
                        {
                            li.Add(strArrPropertiesName[i]);
                        }
                    }
                }
                // The four lookup queries run only when the grid has at least one custom property
                // column. Without one, the update goes straight to BulkUpdate.
                if (li.Count > 0)
                {
                    string[] strArrQueries = new string[4];
                    strMessage = string.Empty;

                    int CharId = 0;
                    int classID = 0;
                    int orderid = 0;
                    int ProjectId = 0;
                    int iRecSno = 0;
                    int iLovType = 0;
                    int iDataType = 0;
                    string strCharname = string.Empty;
                    string strFieldName = string.Empty;
                    string strID = string.Empty;
                    string[] dArray = null;
                    bool blisOrder = false;
                    DataRow[] drCus;
                    DataRow[] dr2;
                    DataRow row;
                    DataRow drProper;
                    DataSet ds1 = new DataSet();
                    DataRow[] drCharInfo = null;
                    // Mandatory properties are read per object type class and genealogy key.
                    strArrQueries[0] = @"*,SELECT CM.CHAR_ID,COT.FIELD_NAME,CM.CHAR_NAME, CM.LOV_TYPE,CM.DATA_TYPE,CM.DEFAULT_VALUE,CCM.IS_MANDATORY,CCL.OBJ_TYPE_ID AS GENO_KEY
                                    FROM CUSTOM_CHAR_MSTR CM
                                    INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0
                                    INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CM.CHAR_ID=CCM.CHAR_ID
                                    INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CCL ON CCL.CLASS_ID=CCM.CLASS_ID AND CCL.OBJ_TYPE=0
                                WHERE COT.FIELD_NAME IN( N'" + string.Join("', N'", li) + @"')";

                    // Second result set: the master value list for every class and property. It is
                    // used when the project has no list of its own.
                    strArrQueries[1] = @"*,SELECT LOV_ID,CLASS_ID,CHAR_ID,LOV_VALUE,LOV_DISPLAY FROM CUSTOM_LOV_MSTR";

                    // Third result set: the class of each list-type property per genealogy key. It
                    // resolves classID below.
                    strArrQueries[2] = @"*,SELECT  CM.CHAR_ID,CM.CHAR_NAME,CCM.CLASS_ID,CCL.OBJ_TYPE_ID AS GENO_KEY,COT.FIELD_NAME  FROM CUSTOM_CHAR_MSTR CM
                                    INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0
                                    INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CM.CHAR_ID=CCM.CHAR_ID
                                    INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CCL ON CCL.CLASS_ID=CCM.CLASS_ID AND CCL.OBJ_TYPE=0
                                    WHERE CM.LOV_TYPE=1";
                    // Fourth result set: project-specific value lists. Their ORDER_ID is compared
                    // with the row's PROJECT_ID.
                    strArrQueries[3] = @"*,  SELECT CLM.LOV_ID,CCM.CLASS_ID,CLM.CHAR_ID, CPV.ORDER_ID,CLM.LOV_VALUE, CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY
                                FROM CUSTOM_LOV_MSTR CLM 
                                INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID=CLM.CHAR_ID  
                                INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID AND  CCM.CHAR_ID=CLM.CHAR_ID  
                                INNER JOIN CUSTOM_PROJECT_LOV CPV on CPV.LOV_ID=CLM.LOV_ID ";

                    // The code reads the results as Tables[0] to Tables[3] in the order of the
                    // four queries.
                    iOutput = oTools.GetData(oTools.Native, strArrQueries, ref datSetCustomLOV, ref strMessage);

                    // A failed lookup aborts the whole update before anything is sent, and
                    // strMessage is shown as the warning.
                    if (iOutput != 1)
                        throw new Exception(strMessage);

                    // All four result sets are indexed by position below, so the check runs only
                    // when exactly four come back.
                    if (datSetCustomLOV != null && datSetCustomLOV.Tables.Count == 4)
                    {
                        // Validation works on a copy of the ticked rows. Failures and messages are
                        // merged back into the grid table afterwards.
                        dtMandtPropsCustoms = oDsUpdateDetails.Tables[0].Clone();

                        drTempRows = oDsUpdateDetails.Tables[0].Select("SELECTED=1");
                        if (drTempRows.Length > 0)
                        {
                            // OverwriteChanges loads the copies as unchanged rows that carry the
                            // grid's current values.
                            drTempRows.CopyToDataTable<DataRow>(dtMandtPropsCustoms, LoadOption.OverwriteChanges);
                        }

                        for (int i = 0; i < dtMandtPropsCustoms.Rows.Count; i++)
                        {
                            row = null;
                            row = dtMandtPropsCustoms.Rows[i];
                            ProjectId = 0;
                            orderid = 0;
                            iRecSno = 0;
                            // The document id becomes both PROCESS_ID and OBJECT_ID of every
                            // property row. This ties each row to its main row, whose PROCESS_ID
                            // mirrors IDOC_ID.
                            iRecSno = oTools.ConvertToInt(row["IDOC_ID"].ToString());
                            // The genealogy id is compared with GENO_KEY in the property lookups.
                            orderid = oTools.ConvertToInt(row["DOCUMENT_GENEALOGYID"].ToString());
                            // Compared with ORDER_ID in the project value lists. A missing or
                            // unparsable value gives 0, and then the master list is used.
                            ProjectId = oTools.ConvertToInt(row["PROJECT_ID"].ToString());

                            string CustomField = string.Empty;
                            string LOVDisplay = string.Empty;
                            // Reset per row, so each row's message lists only its own missing
                            // properties.
                            strMandatoryProperties = string.Empty;
                            for (int iMandtCus = 0; iMandtCus < li.Count; iMandtCus++)
                            {
                                classID = 0;
                                CharId = 0;
                                iLovType = 0;
                                blisOrder = false;
                                CustomField = li[iMandtCus].ToString();
                                strLOVCustPropsValue = string.Empty;
                                // A DBNull cell reads as an empty string, so it is treated as a
                                // blank value.
                                strLOVCustPropsValue = row[CustomField].ToString();

                                // "Not Applicable" is skipped only when the field is not defined
                                // for this genealogy key. Otherwise it is validated like any other
                                // value and must exist in the value list.
                                if (strLOVCustPropsValue.Equals("Not Applicable"))
                                {
                                    drCharInfo = datSetCustomLOV.Tables[0].Select("FIELD_NAME ='" + CustomField + "'  AND GENO_KEY=" + orderid);
                                    if (drCharInfo.Length == 0)
                                    {
                                        continue;
                                    }
                                }

                                // A blank value only fails when the property is mandatory for this
                                // genealogy key. A blank optional value falls through and is
                                // stored as an empty CHAR_VALUE with no LOV_ID, even for list-type
                                // properties.
                                if (strLOVCustPropsValue.Trim().Length == 0)
                                {
                                    drCharInfo = datSetCustomLOV.Tables[0].Select("FIELD_NAME ='" + CustomField + "' AND IS_MANDATORY=1 AND GENO_KEY=" + orderid);
                                    if (drCharInfo.Length > 0)
                                    {
                                        // Names are collected as a comma-separated list. Two
                                        // missing properties A and B give the message "Mandatory
                                        // custom properties (A,B)  not supplied."
                                        if (strMandatoryProperties != string.Empty && strMandatoryProperties.Length > 0)
                                            strMandatoryProperties = strMandatoryProperties + "," + drCharInfo[0]["CHAR_NAME"].ToString();
                                        else
                                            strMandatoryProperties = drCharInfo[0]["CHAR_NAME"].ToString();

                                        // The row is marked failed, but the loop goes on to the
                                        // row's other properties so every missing one is listed.
                                        row["IS_SUCCESS"] = -1;
                                        bIsMandatoryCustomsValid = false;
                                        continue;
                                    }
                                }

                                // Property details are taken from the first row matching the field
                                // name alone, without the genealogy key. CHAR_ID, LOV_TYPE and
                                // DATA_TYPE are assumed to be the same for every class that uses
                                // the field.
                                drCharInfo = datSetCustomLOV.Tables[0].Select("FIELD_NAME ='" + CustomField + "'");
                                if (drCharInfo.Length > 0)
                                {

                                    CharId = oTools.ConvertToInt(drCharInfo[0]["CHAR_ID"].ToString());
                                    strCharname = drCharInfo[0]["CHAR_NAME"].ToString();
                                    iLovType = oTools.ConvertToInt(drCharInfo[0]["LOV_TYPE"].ToString());
                                    iDataType = oTools.ConvertToInt(drCharInfo[0]["DATA_TYPE"].ToString());
                                    strFieldName = drCharInfo[0]["FIELD_NAME"].ToString();

                                    // Only list-type properties (LOV_TYPE 1) with a value are
                                    // checked against a value list. Every other case, including a
                                    // blank optional value, goes to the else branch and is stored
                                    // as typed.
                                    if (iLovType == 1 && strLOVCustPropsValue.Trim().Length > 0)
                                    {
                                        // The first class found for this property and genealogy
                                        // key is used.
                                        drCus = datSetCustomLOV.Tables[2].Select("CHAR_ID=" + CharId + " AND GENO_KEY=" + orderid);
                                        if (drCus.Length > 0)
                                        {
                                            classID = oTools.ConvertToInt(drCus[0]["CLASS_ID"].ToString());
                                        }

                                        // A list-type property with no class for this genealogy
                                        // key is skipped without a message. No property row is
                                        // written for it.
                                        if (classID <= 0)
                                            continue;

                                        // When the project has its own value list for this class
                                        // and property, entered values are checked only against
                                        // that list (table 3). Otherwise they are checked against
                                        // the master list (table 1).
                                        if (ProjectId > 0)
                                        {
                                            dr2 = datSetCustomLOV.Tables[3].Select("CLASS_ID=" + classID + " AND CHAR_ID=" + CharId + "AND ORDER_ID=" + ProjectId);

                                            if (dr2.Length > 0)
                                                blisOrder = true;
                                        }

                                        // Multi-valued list entries are comma separated, and empty
                                        // entries are dropped. "A,,B" gives two property rows, A
                                        // and B. The first invalid entry stops the loop, but rows
                                        // already added for earlier valid entries stay.
                                        dArray = strLOVCustPropsValue.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                                        for (int j = 0; j < dArray.Length; j++)
                                        {

                                            // Entries are matched on LOV_DISPLAY and are not
                                            // trimmed after splitting, so "A, B" looks up " B"
                                            // with its leading space.
                                            if (blisOrder)
                                                dr2 = datSetCustomLOV.Tables[3].Select(" CHAR_ID = " + CharId + " AND CLASS_ID=" + classID + " AND ORDER_ID=" + ProjectId + " AND LOV_DISPLAY='" + oTools.CompileSQL(dArray[j].ToString()) + "'");
                                            else
                                                dr2 = datSetCustomLOV.Tables[1].Select(" CHAR_ID = " + CharId + " AND CLASS_ID=" + classID + " AND LOV_DISPLAY='" + oTools.CompileSQL(dArray[j].ToString()) + "'");

                                            if (dr2.Length > 0)
                                            {
                                                drProper = dsAjaxt_Local.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
                                                drProper["PROCESS_ID"] = iRecSno;
                                                drProper["OBJECT_ID"] = iRecSno;
                                                drProper["OBJECT_TYPE"] = (int)NucleusEnumerators.CustomProperties.ObjectType.Document;
                                                drProper["CHAR_FIELD"] = strFieldName;
                                           
                                                // CHAR_VALUE stores the display text as entered, and
                                                // LOV_ID carries the id of the matched list entry.
                                                drProper["CHAR_VALUE"] = dArray[j].ToString();
                                                drProper["LOV_ID"] = dr2[0]["LOV_ID"];
                                                dsAjaxt_Local.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(drProper);
                                            }

                                            else
                                            {
                                                // DBNull reads as an empty string, so notes
                                                // accumulate. Invalid entries for properties X and Y
                                                // give "Invalid LOV given for X. Invalid LOV given
                                                // for Y. ".
                                                row["COMMENTS"] = row["COMMENTS"]?.ToString() + "Invalid LOV given for " + strCharname + ". ";
                                                row["IS_SUCCESS"] = -1;
                                                bIsMandatoryCustomsValid = false;
                                                // The break ends only this property's entries. The
                                                // row's remaining properties are still checked.
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Non-list properties, and blank optional list properties,
                                        // get one property row holding the value as typed.
                                        drProper = dsAjaxt_Local.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
                                        drProper["PROCESS_ID"] = iRecSno;
                                        drProper["OBJECT_ID"] = iRecSno;
                                        drProper["OBJECT_TYPE"] = (int)NucleusEnumerators.CustomProperties.ObjectType.Document;
                                        drProper["CHAR_FIELD"] = strFieldName;
                                        // Date-typed properties (DATA_TYPE 3) are parsed and
                                        // re-sent as "yyyy/MM/dd HH:mm". A value
                                        // Convert.ToDateTime cannot parse throws to the outer
                                        // handler and aborts the whole update.
                                        if (iDataType == 3 && strLOVCustPropsValue.Trim().Length > 0)
                                            drProper["CHAR_VALUE"] = Convert.ToDateTime(strLOVCustPropsValue).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                        else
                                            drProper["CHAR_VALUE"] = strLOVCustPropsValue;
                                        dsAjaxt_Local.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(drProper);

                                    }
                                }
                            }
                            if (strMandatoryProperties != string.Empty)
                            {
                                // This overwrites COMMENTS, so an "Invalid LOV" note added earlier
                                // for the same row is replaced whenever a mandatory value is also
                                // missing.
                                row["COMMENTS"] = "Mandatory custom properties (" + strMandatoryProperties + ")  not supplied.";
                            }
                        }

                        // A single row with a missing mandatory value or an invalid list value
                        // blocks the whole run. Nothing is sent, and the messages are merged back
                        // into the grid for correction.
                        if (!bIsMandatoryCustomsValid)
                        {
                            // The copied rows, with their IS_SUCCESS and COMMENTS, are merged back
                            // so the user sees which rows to correct.
                            oDsUpdateDetails.Tables[0].Merge(dtMandtPropsCustoms);
                            // COMMENTS is shown as the second column and focused so the messages
                            // are visible at once.
                            this.COMMENTS.Visible = true;
                            this.COMMENTS.VisibleIndex = 1;
                            this.gvDocuments.FocusedColumn = this.COMMENTS;
                            System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_9328"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // Nothing has been sent at this point, and the finally block restores
                            // the cursor.
                            return;
                        }
                        else {
                            try {
                                // On the valid path the copies change nothing, and any merge error
                                // is ignored.
                                oDsUpdateDetails.Tables[0].Merge(dtMandtPropsCustoms);
                            } catch {}
                        }

                    }

                }

                #endregion

                #region Call "BulkUpdate" & "Update" Procedures
                // Collects the results of every batch. It replaces dsAjaxt_Local once the loop
                // ends.
                DataSet outputTables = new DataSet();
                // With 500 rows or fewer, a single call sends everything.
                Int32 iRecordCount = dsAjaxt_Local.Tables["INPUT_MAIN"].Rows.Count;
                Int32 iTotRecCount = iRecordCount;
                Int32 iStartRow = 0;
                Int32 iEndRow = 0;
                Int32 i_End = 0;
                iStartRow = iTotRecCount;
                // The lower bound of the current window starts at 0, below the first SLNO.
                i_End = iEndRow;
                // Sets the upper bound of the first window. 320 rows give one window of SLNO 0 to
                // 320, and 1200 rows give a first window ending at 500.
                if (iRecordCount > 500)
                    iStartRow = 500;
                else
                    iStartRow = iTotRecCount;

                DataSet InpMain = new DataSet();
                // The full input is copied, and SLNO numbers its first table from 1 so it can be
                // cut into windows.
                InpMain = dsAjaxt_Local.Copy();

                if (!InpMain.Tables[0].Columns.Contains("SLNO"))
                    InpMain.Tables[0].Columns.Add("SLNO", typeof(Int32));

                Int32 ipCnt = 1;
                foreach (DataRow dr in InpMain.Tables[0].Rows)
                {
                    dr["SLNO"] = ipCnt;
                    ipCnt++;
                }
                // Only Tables[0] is cleared and refilled for each batch. INPUT_DOC_ADD,
                // DOCUMENT_CUSTOM_PROPERTY and INPUT_DOC_CORRESPONDENCE keep their full contents
                // and go with every BulkUpdate call.
                dsAjaxt_Local.Tables[0].Rows.Clear();
                iRecordCount = iTotRecCount;

                // With no INPUT_MAIN rows both bounds are 0. The window then selects nothing and
                // the loop ends without calling BulkUpdate.
                while (iStartRow <= iRecordCount)
                {
                    dsAjaxt_Local.Tables[0].Rows.Clear();
                    // Ends the loop once the lower bound passes the clamped upper bound. With 1200
                    // rows, after the third batch the bounds are 1201 and 1200.
                    if (i_End > iStartRow)
                    {
                        break;
                    }

                    // Batches are cut by SLNO, which is numbered from 1. With 1200 rows the calls
                    // send SLNO 0–500 (rows 1–500), then 501–1001, then 1002–1200. The loop stops
                    // when a window selects no rows.
                    drInputMain = InpMain.Tables[0].Select("SLNO>=" + i_End.ToString() + " AND SLNO <=" + iStartRow.ToString());
                    foreach (DataRow dr in drInputMain)
                    {
                        dsAjaxt_Local.Tables[0].ImportRow(dr);
                    }

                    if (dsAjaxt_Local.Tables[0].Rows.Count == 0)
                    {
                        break;
                    }

                    // Each call returns its results in dsAjaxt_Local: a status and message per
                    // INPUT_MAIN row, plus FILE_ID and IDOC_ID on the added comment rows. The code
                    // reads these later, and res is not read.
                    res = oDocument.BulkUpdate(ref dsAjaxt_Local, ref strBulkMessage);
                    if (i_End == 1)
                    {
                        outputTables = dsAjaxt_Local.Clone();
                        outputTables.Merge(dsAjaxt_Local);
                    }
                    else
                    {
                        // The first Merge into the empty outputTables creates its tables from the
                        // batch. Later batches append their rows to them.
                        outputTables.Merge(dsAjaxt_Local);
                    }
                    // The next window starts just above the last SLNO sent and spans 501 values.
                    i_End = iStartRow + 1;
                    iStartRow = i_End + 500;

                    // Clamping keeps the last window inside the row count. Without it the loop
                    // condition would fail before the final partial window is sent.
                    if (iStartRow > iRecordCount)
                        iStartRow = iRecordCount;
                }

                // From here on, dsAjaxt_Local holds the merged results of all batches, not the
                // input sent.
                dsAjaxt_Local = outputTables;

                // The names are mapped back to the grid's names so the results can merge into
                // oDsUpdateDetails. ORDER_ID must become PROJECT_ID before ORDER_ID1 can return to
                // ORDER_ID. REV_NO_VALUE must become REV_NO before USER_REV_NO_VALUE can take
                // REV_NO_VALUE.
                if (dsAjaxt_Local.Tables[0].Columns.Contains("DOC_NO") && !dsAjaxt_Local.Tables[0].Columns.Contains("DOCUMENT_NO"))
                    dsAjaxt_Local.Tables[0].Columns["DOC_NO"].ColumnName = "DOCUMENT_NO";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("REV_NO_VALUE") && !dsAjaxt_Local.Tables[0].Columns.Contains("REV_NO"))
                    dsAjaxt_Local.Tables[0].Columns["REV_NO_VALUE"].ColumnName = "REV_NO";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("REV_SERIES_ID") && !dsAjaxt_Local.Tables[0].Columns.Contains("REV_ID"))
                    dsAjaxt_Local.Tables[0].Columns["REV_SERIES_ID"].ColumnName = "REV_ID";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("USER_REV_NO_VALUE") && !dsAjaxt_Local.Tables[0].Columns.Contains("REV_NO_VALUE"))
                    dsAjaxt_Local.Tables[0].Columns["USER_REV_NO_VALUE"].ColumnName = "REV_NO_VALUE";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("USER_REV_NO_INDEX") && !dsAjaxt_Local.Tables[0].Columns.Contains("USER_INT_REV_ID"))
                    dsAjaxt_Local.Tables[0].Columns["USER_REV_NO_INDEX"].ColumnName = "USER_INT_REV_ID";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("USER_REV_SERIES_ID") && !dsAjaxt_Local.Tables[0].Columns.Contains("LCS_REV_ID"))
                    dsAjaxt_Local.Tables[0].Columns["USER_REV_SERIES_ID"].ColumnName = "LCS_REV_ID";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("DOC_DESCRIPTION") && !dsAjaxt_Local.Tables[0].Columns.Contains("DOCUMENT_DESC"))
                    dsAjaxt_Local.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "DOCUMENT_DESC";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("GENO_KEY") && !dsAjaxt_Local.Tables[0].Columns.Contains("DOCUMENT_GENEALOGYID"))
                    dsAjaxt_Local.Tables[0].Columns["GENO_KEY"].ColumnName = "DOCUMENT_GENEALOGYID";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("SHEET_SIZE1") && !dsAjaxt_Local.Tables[0].Columns.Contains("SHEET_SIZE"))
                    dsAjaxt_Local.Tables[0].Columns["SHEET_SIZE1"].ColumnName = "SHEET_SIZE";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("SHEET_SIZE") && !dsAjaxt_Local.Tables[0].Columns.Contains("SHEETSIZE_ID"))
                    dsAjaxt_Local.Tables[0].Columns["SHEET_SIZE"].ColumnName = "SHEETSIZE_ID";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("_PROCESS_STATUS_") && !dsAjaxt_Local.Tables[0].Columns.Contains("IS_SUCCESS"))
                    dsAjaxt_Local.Tables[0].Columns["_PROCESS_STATUS_"].ColumnName = "IS_SUCCESS";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("_NUCLEUS_ERROR_MESSAGE_") && !dsAjaxt_Local.Tables[0].Columns.Contains("COMMENTS"))
                    dsAjaxt_Local.Tables[0].Columns["_NUCLEUS_ERROR_MESSAGE_"].ColumnName = "COMMENTS";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("ORDER_ID") && !dsAjaxt_Local.Tables[0].Columns.Contains("PROJECT_ID"))
                    dsAjaxt_Local.Tables[0].Columns["ORDER_ID"].ColumnName = "PROJECT_ID";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("ORDER_ID1") && !dsAjaxt_Local.Tables[0].Columns.Contains("ORDER_ID"))
                    dsAjaxt_Local.Tables[0].Columns["ORDER_ID1"].ColumnName = "ORDER_ID";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("INT_REV_NO") && !dsAjaxt_Local.Tables[0].Columns.Contains("REV_NO_ID"))
                    dsAjaxt_Local.Tables[0].Columns["INT_REV_NO"].ColumnName = "REV_NO_ID";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("_PROCESS_STATUS_") && !dsAjaxt_Local.Tables[0].Columns.Contains("IS_SUCCESS"))
                    dsAjaxt_Local.Tables[0].Columns["_PROCESS_STATUS_"].ColumnName = "IS_SUCCESS";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("_NUCLEUS_ERROR_MESSAGE_") && !dsAjaxt_Local.Tables[0].Columns.Contains("COMMENTS"))
                    dsAjaxt_Local.Tables[0].Columns["_NUCLEUS_ERROR_MESSAGE_"].ColumnName = "COMMENTS";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("REPLY_RECEIVED_BY") && !dsAjaxt_Local.Tables[0].Columns.Contains("TOBEREPLY_BY"))
                    dsAjaxt_Local.Tables[0].Columns["REPLY_RECEIVED_BY"].ColumnName = "TOBEREPLY_BY";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("EXPECTED_REPLY_RECEIPT_DATE") && !dsAjaxt_Local.Tables[0].Columns.Contains("EXPECTED_REV_DATE"))
                    dsAjaxt_Local.Tables[0].Columns["EXPECTED_REPLY_RECEIPT_DATE"].ColumnName = "EXPECTED_REV_DATE";
                if (dsAjaxt_Local.Tables[0].Columns.Contains("REPLAY_EXPECTED_FROM") && !dsAjaxt_Local.Tables[0].Columns.Contains("REPLY_EXPECTED_FROM"))
                    dsAjaxt_Local.Tables[0].Columns["REPLAY_EXPECTED_FROM"].ColumnName = "REPLY_EXPECTED_FROM";

                try
                {
                    // Only each document's id, status and message are merged back into the grid.
                    DataTable dtoutput = dsAjaxt_Local.Tables["INPUT_MAIN"].DefaultView.ToTable(true, new string[] { "IDOC_ID", "IS_SUCCESS", "COMMENTS" });
                    // MissingSchemaAction.Ignore keeps the grid's own schema, so only the three
                    // columns' values reach the grid rows.
                    oDsUpdateDetails.Tables[0].Merge(dtoutput, false, MissingSchemaAction.Ignore);
                }
                catch { }                   

                #endregion

                #region Call "ReplaceFile" with ZIP
                // Only rows that succeeded in the bulk update, are ticked and name a replacement
                // file get their file replaced.
                dtReplace = oDsUpdateDetails.Tables[0].Clone();

                try
                {
                    // The copy is wrapped in a catch, so a missing column or an empty selection
                    // leaves dtReplace empty and skips file replacement.
                    oDsUpdateDetails.Tables[0].Select("ISNULL(REPLACE_FILE_NAME,'') <> '' AND IS_SUCCESS = 1 AND SELECTED=1").CopyToDataTable<DataRow>(dtReplace, LoadOption.OverwriteChanges);
                }
                catch{}
                if (dtReplace != null && dtReplace.Rows.Count > 0)
                {
                    // These columns receive each upload's results: location, file name,
                    // composition and encryption flag.
                    if (!dtReplace.Columns.Contains("TEMP_FILE_URL"))
                        dtReplace.Columns.Add("TEMP_FILE_URL", typeof(string));
                    if (!dtReplace.Columns.Contains("ORIGINAL_F_NAME"))
                        dtReplace.Columns.Add("ORIGINAL_F_NAME", typeof(string));
                    if (!dtReplace.Columns.Contains("FILE_COMPOSITION"))
                        dtReplace.Columns.Add("FILE_COMPOSITION", typeof(string));
                    if (!dtReplace.Columns.Contains("IS_ENCRYPTED"))
                        dtReplace.Columns.Add("IS_ENCRYPTED", typeof(int));


					// The clone carries PROCESS_ID as an expression column, which is read-only. It
					// is rebuilt as a plain int column so it can be assigned during upload.
					if (!dtReplace.Columns.Contains("PROCESS_ID"))
					{
						dtReplace.Columns.Add("PROCESS_ID", typeof(int));
					}
					else
					{
						dtReplace.Columns.Remove("PROCESS_ID");
						dtReplace.Columns.Add("PROCESS_ID", typeof(int));
					}


					// Stays 0 when FILE_COMPOSITION is empty or not a number, so the path is then
					// uploaded as a file without zipping.
					int iCompression = -1;
                    string strCompressedfile = string.Empty;
                    double iActual_Orig_Size = 0;
                    // The return code is not read. INPUT_MAIN of ds_Documents is expected to exist
                    // when rows are merged into it below.
                    res = oDocument.GetSchemaReplace(ref ds_Documents, ref strBulkMessage);
                    int orderByLocal = 0;
                    for (int i = 0; i < dtReplace.Rows.Count; i++)
                    {
                        strURN = string.Empty;
                        strURN = dtReplace.Rows[i]["REPLACE_FILE_NAME"].ToString();

                     // The document's genealogy id goes to UploadFile. An unparsable id passes 0.
                     int.TryParse(dtReplace.Rows[i]["DOCUMENT_GENEALOGYID"].ToString(), out orderByLocal);
            
                        int.TryParse(dtReplace.Rows[i]["FILE_COMPOSITION"].ToString(), out iCompression);


                        // FILE_COMPOSITION 1 means a folder is zipped before upload. "Set1" is
                        // zipped to "Set1.zip", and "Set1.zip" is read as folder "Set1". The
                        // ".zip" check is case-sensitive.
                        if (iCompression == 1)
                        {

                            strCompressedfile = string.Empty;
                            strCompressedfile = strURN;
                            if (!strURN.EndsWith(".zip"))
                            {
                                strURN += ".zip";
                            }
                            else
                            {
                                strCompressedfile = strCompressedfile.Remove(strCompressedfile.Length - 4, 4);
                            }

                            iActual_Orig_Size = 0;
                            // A path that is neither a file nor a folder measures 0, so it passes
                            // the size check and ZipFolder reports the problem.
                            iActual_Orig_Size = GetTotalSize(strCompressedfile);

                            // A folder whose GetTotalSize exceeds 1024 is rejected with M_6246
                            // before zipping.
                            if (iActual_Orig_Size > 1024)
                            {

                                strMessage = MsgManager.GetMessage("M_6246");
                                dtReplace.Rows[i]["COMMENTS"] = strMessage.ToString();
                                dtReplace.Rows[i]["IS_SUCCESS"] = -1;
                                continue;
                            }


                            try
                            {
                                // ZipFolder reports failure through strMessage as well as by
                                // throwing, so both paths mark the row failed and skip its upload.
                                oTools.ZipFolder(strCompressedfile, strURN, ref strMessage);
                                if (strMessage.Length > 0)
                                {
                                    dtReplace.Rows[i]["COMMENTS"] = strMessage.ToString();
                                    dtReplace.Rows[i]["IS_SUCCESS"] = -1;
                                    continue;
                                }
                            }
                            catch (Exception ex)
                            {

                                if (ex.Message.Length > 0)
                                {

                                    // A failure to load an assembly while zipping is reported as a
                                    // client prerequisite rather than as the raw exception text.
                                    if (ex.Message.Contains("Could not load file or assembly"))
                                        strMessage = MsgManager.GetMessage("M_6543") + " \"J#\" is a prerequisite in the client machine. Please install and try again. Note: Visit www.microsoft.com for downloading it online.";
                                    else
                                        strMessage = ex.Message;
                                }
                                dtReplace.Rows[i]["COMMENTS"] = strMessage.ToString();
                                dtReplace.Rows[i]["IS_SUCCESS"] = -1;
                                continue;
                            }
                        }
						// PROCESS_ID is set only for rows that reach the upload, which is why
						// unset rows are given -1 before the key is built.
						dtReplace.Rows[i]["PROCESS_ID"] = dtReplace.Rows[i]["IDOC_ID"];
                        // A result below 1 is a failed upload with strMessage explaining why. On
                        // success strP6 and encr describe the stored file.
                        if (oFileManager.UploadFile(strURN, ref strP6, ref encr, ref strMessage, orderByLocal, null) < 1)
                        {
                            dtReplace.Rows[i]["COMMENTS"] = strMessage.ToString();
                            dtReplace.Rows[i]["IS_SUCCESS"] = -1;

                            // The temporary zip is deleted whether or not the upload succeeded.
                            // Deletion errors are ignored.
                            if (iCompression == 1)
                            {
                                try
                                {
                                    if (File.Exists(strURN))
                                        File.Delete(strURN);
                                }
                                catch { }
                            }
                        }
                        else
                        {
                            if (iCompression == 1)
                            {
                                try
                                {
                                    if (File.Exists(strURN))
                                        File.Delete(strURN);
                                }
                                catch { }
                            }
                            // For "Set1.zip" the row gets ORIGINAL_F_NAME "Set1.zip" and FILE_TYPE
                            // ".zip", since GetExtension keeps the dot.
                            dtReplace.Rows[i]["TEMP_FILE_URL"] = strP6.ToString();
                            dtReplace.Rows[i]["ORIGINAL_F_NAME"] = Path.GetFileName(strURN);
                            dtReplace.Rows[i]["FILE_TYPE"] = Path.GetExtension(strURN);
                            dtReplace.Rows[i]["IS_ENCRYPTED"] = encr;
                            // For zipped rows the file name becomes the archive path, so Replace
                            // receives the .zip name.
                            if(iCompression == 1)
                                dtReplace.Rows[i]["REPLACE_FILE_NAME"] = strURN;
                        }
                    }
                    // Replace is called only when at least one row is still marked 1 after zipping
                    // and upload. Otherwise the failures are merged straight back.
                    if (dtReplace.Select("IS_SUCCESS = 1 ").Length != 0)
                    {
                        dtReplace.PrimaryKey = null;
                        // Rows that never reached upload have no PROCESS_ID. They get -1 before
                        // the column becomes the primary key.
                        DataRow[] drPID = dtReplace.Select("PROCESS_ID IS NULL");
                        for (int i = 0; i < drPID.Length; i++)
                        {
                            drPID[i]["PROCESS_ID"] = -1;
                        }
                        // The key on PROCESS_ID lets the Replace results merge onto the matching
                        // dtReplace rows further down.
                        dtReplace.PrimaryKey = new DataColumn[] { dtReplace.Columns["PROCESS_ID"] };
                        dtReplace.AcceptChanges();

                        // COMMENTS must be renamed to the error column first, which frees the name
                        // for REPLACE_COMMENT. REPLACE_FILE_NAME becomes SOURCE_LOCATION for the
                        // Replace schema.
                        if (dtReplace.Columns.Contains("COMMENTS") && !dtReplace.Columns.Contains("_NUCLEUS_ERROR_MESSAGE_"))
                            dtReplace.Columns["COMMENTS"].ColumnName = "_NUCLEUS_ERROR_MESSAGE_";
                        if (dtReplace.Columns.Contains("IS_SUCCESS") && !dtReplace.Columns.Contains("_PROCESS_STATUS_"))
                            dtReplace.Columns["IS_SUCCESS"].ColumnName = "_PROCESS_STATUS_";
                        if (dtReplace.Columns.Contains("REPLACE_COMMENT") && !dtReplace.Columns.Contains("COMMENTS"))
                            dtReplace.Columns["REPLACE_COMMENT"].ColumnName = "COMMENTS";
                        if (dtReplace.Columns.Contains("REPLACE_FILE_NAME") && !dtReplace.Columns.Contains("SOURCE_LOCATION"))
                            dtReplace.Columns["REPLACE_FILE_NAME"].ColumnName = "SOURCE_LOCATION";

                        try {
                            // Only rows not already failed by zipping or upload are passed to
                            // Replace.
                            ds_Documents.Tables["INPUT_MAIN"].Merge(dtReplace.Select("_PROCESS_STATUS_ <> -1").CopyToDataTable<DataRow>(),false, MissingSchemaAction.Ignore);
                        } catch { }

                        if (ds_Documents != null && ds_Documents.Tables.Count > 0 && ds_Documents.Tables["INPUT_MAIN"].Rows.Count > 0)
                            res = oDocument.Replace(ref ds_Documents, ref strBulkMessage);

                        if (ds_Documents != null && ds_Documents.Tables.Count > 0 && ds_Documents.Tables[0].Rows.Count > 0)
                        {
                            // Replaced rows get a success note and lose their source path and
                            // composition, so the grid no longer shows a pending replacement for
                            // them.
                            DataRow[] drReplacedRows = ds_Documents.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_= 1");
                            for (int i = 0; i < drReplacedRows.Length; i++)
                            {

                                drReplacedRows[i]["_NUCLEUS_ERROR_MESSAGE_"] = "Document Updated Successfully";
                                drReplacedRows[i]["SOURCE_LOCATION"] = DBNull.Value;
                                drReplacedRows[i]["FILE_COMPOSITION"] =DBNull.Value;
                            }
                        }

                        // This is the reverse of the renames above, in the opposite order.
                        // COMMENTS becomes REPLACE_COMMENT before the error column takes the name
                        // COMMENTS again.
                        if (ds_Documents.Tables["INPUT_MAIN"].Columns.Contains("COMMENTS") && !ds_Documents.Tables["INPUT_MAIN"].Columns.Contains("REPLACE_COMMENT"))
                            ds_Documents.Tables["INPUT_MAIN"].Columns["COMMENTS"].ColumnName = "REPLACE_COMMENT";
                        if (ds_Documents.Tables["INPUT_MAIN"].Columns.Contains("SOURCE_LOCATION") && !ds_Documents.Tables["INPUT_MAIN"].Columns.Contains("REPLACE_FILE_NAME"))
                            ds_Documents.Tables["INPUT_MAIN"].Columns["SOURCE_LOCATION"].ColumnName = "REPLACE_FILE_NAME";
                        if (ds_Documents.Tables["INPUT_MAIN"].Columns.Contains("FILE_COMPOSITION") && !ds_Documents.Tables["INPUT_MAIN"].Columns.Contains("FILE_COMPOSITION"))
                            ds_Documents.Tables["INPUT_MAIN"].Columns["FILE_COMPOSITION"].ColumnName = "FILE_COMPOSITION";


                        if (ds_Documents.Tables["INPUT_MAIN"].Columns.Contains("_NUCLEUS_ERROR_MESSAGE_") && !ds_Documents.Tables["INPUT_MAIN"].Columns.Contains("COMMENTS"))
                            ds_Documents.Tables["INPUT_MAIN"].Columns["_NUCLEUS_ERROR_MESSAGE_"].ColumnName = "COMMENTS";
                        if (ds_Documents.Tables["INPUT_MAIN"].Columns.Contains("_PROCESS_STATUS_") && !ds_Documents.Tables["INPUT_MAIN"].Columns.Contains("IS_SUCCESS"))
                            ds_Documents.Tables["INPUT_MAIN"].Columns["_PROCESS_STATUS_"].ColumnName = "IS_SUCCESS";


                        // dtReplace is renamed back in the same order as ds_Documents, so both use
                        // the grid's names when they are merged.
                        if (dtReplace.Columns.Contains("_PROCESS_STATUS_") && !dtReplace.Columns.Contains("IS_SUCCESS"))
                            dtReplace.Columns["_PROCESS_STATUS_"].ColumnName = "IS_SUCCESS";
                        if (dtReplace.Columns.Contains("COMMENTS") && !dtReplace.Columns.Contains("REPLACE_COMMENT"))
                            dtReplace.Columns["COMMENTS"].ColumnName = "REPLACE_COMMENT";
                        if (dtReplace.Columns.Contains("SOURCE_LOCATION") && !dtReplace.Columns.Contains("REPLACE_FILE_NAME"))
                            dtReplace.Columns["SOURCE_LOCATION"].ColumnName = "REPLACE_FILE_NAME";
                        if (dtReplace.Columns.Contains("_NUCLEUS_ERROR_MESSAGE_") && !dtReplace.Columns.Contains("COMMENTS"))
                            dtReplace.Columns["_NUCLEUS_ERROR_MESSAGE_"].ColumnName = "COMMENTS";

                        try
                        {
                            // Replace results are matched to dtReplace by PROCESS_ID. The key is
                            // then switched to IDOC_ID so the rows merge into the grid table.
                            dtReplace.Merge(ds_Documents.Tables["INPUT_MAIN"]);

                            dtReplace.PrimaryKey = null;
                            dtReplace.PrimaryKey = new DataColumn[] { dtReplace.Columns["IDOC_ID"] };
                            dtReplace.AcceptChanges();
                            // This carries the replacement status and messages into the grid rows,
                            // now keyed by document id.
                            oDsUpdateDetails.Tables[0].Merge(dtReplace);
                        }
                        catch { }
                        
                    }
                    else
                    {
                        try
                        {
                            // No row reached Replace, so only the zip and upload failures are
                            // merged into the grid.
                            dtReplace.PrimaryKey = null;
                            dtReplace.PrimaryKey = new DataColumn[] { dtReplace.Columns["IDOC_ID"] };
                            dtReplace.AcceptChanges();
                            oDsUpdateDetails.Tables[0].Merge(dtReplace);
                        }
                        catch { }
                        
                    }
                }
                #endregion

                #region Call "UploadFile" & "MessageService"

                // Reset so the later selection of comment rows starts empty.
                drCltSelectedRows = null;
                // Client comment files are uploaded only for rows whose update succeeded.
                if (oDsUpdateDetails.Tables[0].Select("IS_SUCCESS = 1 AND ISNULL(CLIENT_COMMENTS,'') <> '' AND SELECTED=1").Length != 0)
                    dtCltCommentUploadRows = oDsUpdateDetails.Tables[0].Select("IS_SUCCESS = 1 AND ISNULL(CLIENT_COMMENTS,'') <> '' AND SELECTED=1").CopyToDataTable<DataRow>();
                if (dtCltCommentUploadRows != null && dtCltCommentUploadRows.Rows.Count > 0)
                {
                    for (int i = 0; i < dtCltCommentUploadRows.Rows.Count; i++)
                    {
                        strURN = dtCltCommentUploadRows.Rows[i]["CLIENT_COMMENTS"].ToString();
                        // Comment files are uploaded with -1 in place of a genealogy id, unlike
                        // replacement files.
                        if (oFileManager.UploadFile(strURN, ref strP6, ref encr, ref strMessage, -1, null) < 1)
                        {
                            dtCltCommentUploadRows.Rows[i]["COMMENTS"] = strMessage.ToString();
                            dtCltCommentUploadRows.Rows[i]["IS_SUCCESS"] = -1;
                        }
                        else
                        {

                            if (dsAjaxt_Local != null && dsAjaxt_Local.Tables.Contains("INPUT_DOC_ADD") && dsAjaxt_Local.Tables["INPUT_DOC_ADD"].Rows.Count > 0)
                            {
                                // The FILE_ID of the added comment document is looked up by the
                                // row's PROCESS_ID.
                                drInputMain = dsAjaxt_Local.Tables["INPUT_DOC_ADD"].Select("PROCESS_ID =" + Convert.ToInt32(dtCltCommentUploadRows.Rows[i]["PROCESS_ID"].ToString()).ToString());

                                if (drInputMain != null && drInputMain.Length > 0)
                                {
                                    // When the lookup finds nothing, iFileId keeps -1 or the id
                                    // left by the previous comment row.
                                    int.TryParse(drInputMain[0]["FILE_ID"].ToString(), out iFileId);
                                }
                            }
                            string strOriginalFileName = string.Empty;
                            if (strURN.Length > 0)
                            {
                                if (docTools == null)
                                    docTools = new DocumentTools(ref oTools);
                                    string fileName;
                                    string cleanedPath;
                                    // Only the original file name is used. It is passed to
                                    // ManageFile with the stored location and encryption flag.
                                    docTools.GetOriginalFileName(strURN, out fileName, out strOriginalFileName, out cleanedPath);
                            }
                            // Only an Error status marks the row failed. Other statuses count as
                            // filed.
                            if ((int)oDocument.ManageFile(ref iFileId, Path.GetFileName(strURN), strP6, strURN, encr, ref strMessage, strOriginalFileName) == (int)NucleusEnumerators.CustomProperties.CustomPropertyStatus.Error)
                            {
                                dtCltCommentUploadRows.Rows[i]["COMMENTS"] = strMessage.ToString();
                                dtCltCommentUploadRows.Rows[i]["IS_SUCCESS"] = -1;
                            }
                        }
                    }
                    if (dtCltCommentUploadRows != null && dtCltCommentUploadRows.Rows.Count > 0)
                        oDsUpdateDetails.Tables[0].Merge(dtCltCommentUploadRows);

                }

                if (oDsUpdateDetails != null && oDsUpdateDetails.Tables.Count > 0 && oDsUpdateDetails.Tables[0].Rows.Count > 0)
                {
                    // Comment paths are cleared after filing, on the rows that succeeded.
                    drCltSelectedRows = oDsUpdateDetails.Tables[0].Select("IS_SUCCESS = 1 AND ISNULL(CLIENT_COMMENTS,'') <> '' AND SELECTED=1");
                    if (drCltSelectedRows != null && drCltSelectedRows.Length > 0)
                    {
                        for (int i = 0; i < drCltSelectedRows.Length; i++)
                        {
                            // Clearing the path means these rows no longer match the
                            // CLIENT_COMMENTS filters used in this method.
                            drCltSelectedRows[i]["CLIENT_COMMENTS"] = DBNull.Value;
                        }
                    }
                }

                #endregion

                #region Call "Update Obsolete" & "Update Obsolete Mails"

                sbIDOCIDs = new StringBuilder();
                DataRow[] drSuccessIds = oDsUpdateDetails.Tables[0].Select("IS_SUCCESS=1");
                for (int i = 0; i < drSuccessIds.Length; i++)
                {
                    // Ids come through TryParse, so the IN list holds only integers. An
                    // unparseable id becomes 0.
                    int.TryParse(drSuccessIds[i]["IDOC_ID"].ToString(), out idoc_Id);
                    if (sbIDOCIDs.Length > 0) sbIDOCIDs.Append(",");
                    // The ids are joined without spaces, so documents 12 and 15 give "12,15" for
                    // the IN list of the template query.
                    sbIDOCIDs.Append(idoc_Id);
                }
                    // Only documents with a template are refreshed. A failure here is swallowed so
                    // the obsolescence mails below still go out.
                    try
                    {
                        if (sbIDOCIDs.Length > 0)
                        {
                            strSQLQueries = new string[1];
                            sbSQLQuery = new StringBuilder();
                            dsOutput = new DataSet();
                            // The left join adds the workflow team when a run exists. A document
                            // with no run still appears, with WF_TEAM_ID null.
                            sbSQLQuery.Append("*, SELECT IDOC_ID as OBJECT_ID,'DOC' as OBJECT_TYPE ,WF_TEAM_ID from DOC_INFO ");
                            sbSQLQuery.Append(" LEFT JOIN WF_RUN ON OBJECT_ID=IDOC_ID AND OBJECT_TYPE='DOC' ");
                            sbSQLQuery.Append(" where TEMPLATE_ID is not null and TEMPLATE_ID>0 and  IDOC_ID in(");
                            sbSQLQuery.Append(sbIDOCIDs.ToString());
                            sbSQLQuery.Append(")");
                            strSQLQueries[0] = sbSQLQuery.ToString();
                            iOutput = oTools.GetData(oTools.Native, strSQLQueries, ref dsOutput, ref strMessage);
                            if (iOutput == 1)
                            {
                                if (dsOutput != null && dsOutput.Tables.Count > 0 && dsOutput.Tables[0].Rows.Count > 0)
                                {
                                    // The template refresh gets the result rows together with
                                    // empty or null helper data. Its outcome is not inspected.
                                    oDocumentTools.Upd_Template(dsOutput, true, "",dsUpdateTemplate,ref dsCustomLOV,ref iTemplateDocId,bIsConfidential,ref blNoURN,null);
                                }
                            }

                            // Cleared so the obsolete-mail step below starts with no leftover
                            // query state.
                            dsOutput = null;
                            sbSQLQuery = null;
                            sbIDOCIDs = null;
                            strSQLQueries = null;
                        }
                    }
                    catch { }
                    // Only documents that both succeeded and are flagged obsolete get a mail.
                    DataRow[] drObsoleteRows = oDsUpdateDetails.Tables[0].Select("IS_SUCCESS =1 AND IS_OBSOLETE =1");
                    for (int i = 0; i < drObsoleteRows.Length; i++)
                    {
                        int.TryParse(drObsoleteRows[i]["IDOC_ID"].ToString(), out idoc_Id);
                        // Each successful obsolete row gets its own mail. The result is not
                        // checked.
                        iOutput = oDocumentTools.SendMail(idoc_Id, 0, true,ref strMessage);
                    }
                
                // This reads the added comment documents from the accumulated BulkUpdate results,
                // which carry the server-side ids.
                if (dsAjaxt_Local.Tables["INPUT_DOC_ADD"].Rows.Count > 0)
                {
                    drInputMain = null;
                    drCustom = null;
                    dtCustomViewUpdateDetails = new DataTable();
                    dtCustomViewUpdateDetails.Columns.Add("OBJECT_ID", typeof(int));
                    // IS_SUCCESS here is the procedure's status column under its restored grid
                    // name.
                    drInputMain = dsAjaxt_Local.Tables["INPUT_MAIN"].Select("IS_SUCCESS =1");
                    if (drInputMain != null && drInputMain.Length > 0)
                    {
                        for (int j = 0; j < drInputMain.Length; j++)
                        {
                            // Each successful main row is matched to its added comment document by
                            // PROCESS_ID, and the first match's IDOC_ID is notified. An empty
                            // PROCESS_ID makes int.Parse throw.
                            drCustom = dsAjaxt_Local.Tables["INPUT_DOC_ADD"].Select("PROCESS_ID=" + int.Parse(drInputMain[j]["PROCESS_ID"].ToString()));
                            if (drCustom != null && drCustom.Length > 0)
                            {
                                DataRow dr = dtCustomViewUpdateDetails.NewRow();
                                // The notification uses the id of the added comment document, not
                                // the id of the main document.
                                dr["OBJECT_ID"] = drCustom[0]["IDOC_ID"];
                                dtCustomViewUpdateDetails.Rows.Add(dr);
                            }
                        }

                    }
                    if (dtCustomViewUpdateDetails != null && dtCustomViewUpdateDetails.Rows.Count > 0)
                        iOutput = oWorkFlow.SendClientCommNotification(1, true, dtCustomViewUpdateDetails, ref strMessage);
                }

                #endregion

                #region Call "UpdateTitleBlock"
                
                drCustOut = null;
                iOutput = -1;
                // Title blocks are refreshed only for rows that succeeded and are flagged as
                // needing a template update.
                if (oDsUpdateDetails.Tables[0].Columns.Contains("IS_SUCCESS") && oDsUpdateDetails.Tables[0].Select("IS_SUCCESS = 1 AND NEED_UPDATE_TEMPLATE = 1").Length != 0)
                {
                    if (docTools == null)
                        docTools = new DocumentTools(ref oTools);

                    drCustOut = oDsUpdateDetails.Tables[0].Select("IS_SUCCESS = 1 AND NEED_UPDATE_TEMPLATE = 1");
                    for (int i = 0; i < drCustOut.Length; i++)
                    {
                        bIsSave = true;
                        // iOutput is reused here to hold the IDOC_ID for UpdateTitleBlock.
                        int.TryParse(drCustOut[i]["IDOC_ID"].ToString(), out iOutput);
                        // The flag is set before every call, and bIsSave is reset for each row.
                        docTools.iFromBulkUpdate = 1;
                        // bIsSave and strMessage are filled by the call but not read, so a
                        // title-block failure does not change the row's status.
                        docTools.UpdateTitleBlock(iOutput, ref bIsSave, ref strMessage);
                        
                    }
                    
                }

                #endregion
            }
            #endregion 
            
            else
            {
                // No rows at all is shown as a warning through the outer handler.
                throw new Exception(MsgManager.GetMessage("M_17285"));
            }

            #region Set Datasource
            // Rebinding the grid shows the statuses and messages merged in above.
            grdDocuments.DataSource = oDsUpdateDetails.Tables[0].DefaultView;
            #endregion

            #region Call "ExplorerViewOperations".....Window Control UI
            // When every ticked row succeeded, those rows leave the grid. The form closes once
            // nothing is left.
            if (oDsUpdateDetails.Tables[0].Select("SELECTED=1").Length == oDsUpdateDetails.Tables[0].Select("IS_SUCCESS=1 AND SELECTED = 1").Length)
            {
                // The success message is shown before the rows are removed, so the user sees it
                // while the grid still lists them.
                System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_878"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                DataRow[] drSucessRows = oDsUpdateDetails.Tables[0].Select("IS_SUCCESS=1 AND SELECTED = 1");

                foreach (DataRow dr in drSucessRows)
                {
                    // Delete only marks each row. AcceptChanges below removes them from the table.
                    dr.Delete();
                }
                oDsUpdateDetails.AcceptChanges();

                // Set whenever every ticked row succeeded, even when unticked rows remain in the
                // grid.
                BSuccess = true;
                foreach (DataRow oRow in oDsUpdateDetails.Tables[0].Rows)
                {
                    if (oDsUpdateDetails.Tables[0].Columns.Contains("MODIFY"))
                    {
                        // Clears the edit marker on the rows left in the grid so they no longer
                        // appear modified.
                        oRow["MODIFY"] = System.DBNull.Value;
                        oDsUpdateDetails.AcceptChanges();
                    }
                }

                // True only when no rows remain, which is the one case where the form closes.
                if (oDsUpdateDetails.Tables[0].Rows.Count > 0 == false)
                {
                    UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.RefreshTreeViewNode);
                    COMMENTS.Visible = true;
                    COMMENTS.VisibleIndex = 1;
                    this.gvDocuments.FocusedColumn = this.COMMENTS;
                    // Set before Close so the tree refresh at the end of the method is skipped.
                    bClearRowAndClose = true;
                    this.Close();
                }
            }

            else
            {
                // Successful rows are removed, so only failed rows stay visible with their
                // messages.
                DataRow[] dr = null;
                DataRow[] drCustomFailColl = null;
                // Successful ticked rows are removed even when others failed.
                dr = oDsUpdateDetails.Tables[0].Select("IS_SUCCESS=1 AND SELECTED = 1");
                foreach (DataRow dr1 in dr)
                {
                    dr1.Delete();
                }
            
                oDsUpdateDetails.AcceptChanges();

                drCustomFailColl = oDsUpdateDetails.Tables[0].Select("IS_CUST_FAIL=0");


                // The custom property option dialog is offered only when no remaining row has
                // IS_CUST_FAIL 0, and never in PartOfDoc mode.
                if(oDsUpdateDetails.Tables[0].Select("IS_CUST_FAIL=0").Length == 0)
                {
                    
                    if (iUpdateCustomMode == (int)enumDocType.PartOfDoc)
                    {
                        System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_3543"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.gvDocuments.FocusedColumn = this.COMMENTS;
                        return;
                    }

                    bool bClosePressed = false;
                    // The dialog is modal, and its choice is read back through iViewType and
                    // bClose after it closes.
                    frmBulkcustompropetiesoption oSelectBulkCP = new frmBulkcustompropetiesoption(ref oTools);
                    
                    oSelectBulkCP.StartPosition = FormStartPosition.CenterScreen;
                    oSelectBulkCP.ShowDialog();

                    iViewType = oSelectBulkCP.iViewType;
                    // bClose set means the dialog was dismissed without a choice. View type 1
                    // generates a template and 0 creates a view.
                    bClosePressed = oSelectBulkCP.bClose;

                    if (!bClosePressed)
                    {
                        if (iViewType == 1)
                        {
                            // View type 1 generates a template, called here with 0 as its
                            // argument.
                            this.GenerateTemplate(0);
                        }
                        else if (iViewType == 0)
                        {
                          
                            this.ViewCreation();
                        }
                    }

                }
                else
                {
                    // At least one remaining row has IS_CUST_FAIL 0, so only M_3543 is shown and
                    // the dialog is not offered.
                    System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_3543"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.gvDocuments.FocusedColumn = this.COMMENTS;
                }
            }

            // The form stayed open, so the tree is refreshed and COMMENTS is shown for the
            // remaining rows.
            if (!this.bClearRowAndClose)
            {
                UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.RefreshTreeViewNode);
                this.COMMENTS.Visible = true;
                this.COMMENTS.VisibleIndex = 1;
                this.gvDocuments.FocusedColumn = this.COMMENTS;
            }
            #endregion
        }catch(Exception ex)
            {
                // Batches already sent by BulkUpdate are not undone. Logging failures are
                // swallowed so the message box remains the only report.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    // The full exception text goes to the log, while the user sees only the
                    // message.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Update Documents ", this.Name, " Document");
                }
                catch { }
            }


        finally
        {

            // These assignments touch only locals. oDsUpdateDetails and the grid keep whatever
            // state the run reached.
            strLOVCustProps = null;
            strLOVCustPropsValue = null;
            strMandatoryProperties = null;
            dtCltSelectedRows = null;
            dtReplace = null;
            dtCltSelectedCommentRows = null;
            dtMandtPropsCustoms = null;
            dtSelectedMandatoryCustom = null;
            dtNoValPropCustoms = null;
            dtCustomViewUpdateDetails = null;
            sbIDOCIDs = null;
            sbSQLQuery = null;
            drCustomProps = null;
            drCltSelectedRows = null;
            drTempRows = null;
            drDAR = null;
            drInputMain = null;
            drCustom = null;
            drCustOut = null;
            dsOutput = null;


            dsAjaxt_Local = null;
            dsInput_Mail = null;
            dsUpdateTemplate = null;
            dtCustomClass = null;
            datSetCustomLOV = null;
            dsCustomLOV = null;
            ds_PreparedCustomValues = null;
            ds_Documents = null;

            oNumberGen = null;
            oDocumentTools = null;
            oDocument = null;
            oFileManager = null;
            oWorkFlow = null;
            oCustom = null;

            bCommentsUpdated = false;
            bIsConfidential = false;
            bIsSave = true;
            blNoURN = false;
            bIsSuccess = true;
            bIsMandatoryCustomsValid = true;


            // The cursor is restored on every exit path, including the early returns.
            Cursor.Current = Cursors.Default;
        }
    }
    #endregion

        /// <summary>
        /// Size in bytes of a file, or of all files of a folder.
        /// </summary>
        private long GetTotalSize(string sPath)
        {
            // A path naming a file returns that file's length.
            if (System.IO.File.Exists(sPath)) return new System.IO.FileInfo(sPath).Length;
            // A path that exists as neither file nor folder measures 0.
            if (!System.IO.Directory.Exists(sPath)) return 0;
            long lSize = 0;
            // AllDirectories includes sub-folders. A folder with files of 600 and 500 bytes
            // returns 1100.
            foreach (string sFile in System.IO.Directory.GetFiles(sPath, "*", System.IO.SearchOption.AllDirectories))
                lSize += new System.IO.FileInfo(sFile).Length;
            return lSize;
        }

        /// <summary>
        /// The internal revision of each edited row follows its revision number, so the history records the revision the user gave.
        /// </summary>
        private bool UpdateRevNoForHistoryOnURNChange(ref DataSet roDsUpdate)
        {
            try
            {
                // Without a REV_NO_INDEX column there is nothing to align, and the update may go
                // on.
                if (!roDsUpdate.Tables[0].Columns.Contains("REV_NO_INDEX")) return true;
                // Only rows flagged VALUE_CHANGED are examined, ticked or not.
                foreach (DataRow oDr in roDsUpdate.Tables[0].Select("VALUE_CHANGED=1"))
                {
                    int iSeries = 0;
                    // Rows whose revision series is not numeric or whose revision number is empty
                    // are left unchanged.
                    if (!int.TryParse(oDr["REV_ID"].ToString(), out iSeries) || oDr["REV_NO"].ToString().Length == 0) continue;
                    // The series id and revision number fill @p0 and @p1. Series 4 with revision
                    // "B" looks up the internal number of "B" in series 4.
                    DataTable oDt = GetParamData("SELECT INTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID = @p0 AND EXTERNAL_REV_NO = @p1", iSeries, oDr["REV_NO"].ToString());
                    // When the series has no such revision, REV_NO_INDEX keeps its current value.
                    if (oDt.Rows.Count > 0) oDr["REV_NO_INDEX"] = oDt.Rows[0]["INTERNAL_REV_NO"];
                }
                // Commits the new indexes, so the later copy of ticked rows carries them as
                // current values.
                roDsUpdate.AcceptChanges();
                return true;
            }
            catch (Exception ex)
            {
                // A failure is shown and logged here, and the false result makes UpdateDocument
                // return without further messages.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                return false;
            }
        }

        /// <summary>
        /// Client comments are filed under the comment class of the document's class, else under the configured one.
        /// </summary>
        private void GetDefClientCommentGenoKey(ref DataSet roDsInput)
        {
            // This runs on the renamed copy, so GENO_KEY here holds the value that was
            // DOCUMENT_GENEALOGYID in the grid.
            DataTable oDt = roDsInput.Tables[0];
            if (!oDt.Columns.Contains("DEF_GENO_KEY_COMMENT")) oDt.Columns.Add("DEF_GENO_KEY_COMMENT", typeof(int));
            // The configured fallback is read once for all rows.
            DataTable oDtConfig = GetParamData("SELECT DEF_GENO_KEY_COMMENT FROM CONFIG_DOC");
            // Every row is resolved, including rows without a comment, with one level query per
            // row.
            foreach (DataRow oDr in oDt.Rows)
            {
                int iGeno = 0, iComment = 0;
                // A missing or non-numeric key becomes 0.
                int.TryParse(oDr["GENO_KEY"].ToString(), out iGeno);
                DataTable oDtLevel = GetParamData("SELECT DEF_GENO_KEY_COMMENT FROM DP_LEVEL_DOC WHERE GENO_KEY = @p0", iGeno);
                // The configured value applies when the level has no row, its value is not
                // numeric, or it is 0 or less. A level value of 0 with a configured 7 gives 7.
                if (oDtLevel.Rows.Count == 0 || !int.TryParse(oDtLevel.Rows[0][0].ToString(), out iComment) || iComment <= 0)
                    if (oDtConfig.Rows.Count > 0) int.TryParse(oDtConfig.Rows[0][0].ToString(), out iComment);
                // When neither source gives a positive value, the column stays DBNull, and the
                // caller then uses the document's own GENO_KEY.
                if (iComment > 0) oDr["DEF_GENO_KEY_COMMENT"] = iComment;
            }
        }
    }
}
