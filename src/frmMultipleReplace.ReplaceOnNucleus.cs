/*
 * Replaces the stored files of the rows the user ticked (SELECT_REPLACE = 1) through the Nucleus
 * gateway objects, and reports each row's outcome. The form's dataset oDS is first checked for
 * obsolete documents, then copied into the working table dtInput, which gets status columns,
 * FILE_IDs, a replace schema and, per row, a validated, zipped or uploaded source file. Passing
 * rows go either to a submittal replace or to checkout prerequisites, revision lookups and a
 * document replace, and the results are merged back by PROCESS_ID. Failed rows are shown in an
 * error dialog and rSErr is set. sbDocId then carries the successful ids into optional mail
 * notifications and the template update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WMsg;
using Utilities;

namespace Document
{
    public partial class frmMultipleReplace : Form
    {

        #region Method

        /// <summary>
        /// Replace On Nucleus
        /// </summary>
        /// <param name="rSErr">Err</param>
        private void ReplaceOnNucleus(ref string rSErr)
        {
           
            // The finally block hides the progress display again on every exit, including the
            // early return when oDS holds no rows.
            ShowProgress(true);

            // Each gateway helper is built on the same shared oTools instance, which is passed by
            // reference.
            Nucleus_GateWay.cDocument oNucDoc = new Nucleus_GateWay.cDocument(ref oTools);
            Nucleus_GateWay.cFileManager oFileMgr = new Nucleus_GateWay.cFileManager(ref oTools);
            // Starts at the failure code, so the check after the schema switch treats an
            // unassigned result as a missing schema.
            Shared.NucleusEnumerators.ReturnCode_Nucleus iReturnCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.SchemaNotFound;
            Nucleus_GateWay.cSubmittal oNucSub = new Nucleus_GateWay.cSubmittal(ref oTools);
            Nucleus_GateWay.cUtilities oNucUtility = new Nucleus_GateWay.cUtilities(ref oTools);
            Utilities.DocumentTools DocTools = new Utilities.DocumentTools(ref oTools);
            // Holds live rows of dtInput, so writing to these rows changes dtInput itself.
            DataRow[] rowsSelected = null;
            DataSet oSchema = new DataSet();
            string stRetVal = string.Empty;
            string strUploadedPath = string.Empty;
            string stErrMsg = string.Empty;
            string stReplaceFile = string.Empty;
            string stEncryptedFilePath = string.Empty;
            // Reused for different keys: the IDOC_ID during the FILE_ID lookup, the GENO_KEY
            // during upload, and the IDOC_ID again when the successful ids are collected.
            int iReplaceDocId = 0;
            int iReplaceFileId = 0;
            int iEncrypted = 0;
            // Parsed from FILE_COMPOSITION; the value 1 marks a row whose source is a directory
            // that is zipped before upload, and any other value marks a single file.
            int iFolder = 0;
            double dTotSize = 0.0;
            // Filled only once, by the first row that reaches the upload step, and then reused for
            // every later upload in the run.
            DataSet dsPreReq = null;
            DataTable dtInput = new DataTable();
            DataSet dsErrorDataSet = new DataSet();
            int iCheckOut = 0;
            Object[] oUploadParams = new object[2];
            // Built twice: first as the IDOC_ID list for the FILE_ID query, then cleared and
            // refilled with the ids whose replace succeeded, for notifications and templates.
            StringBuilder sbDocId = new StringBuilder();
            StringBuilder sbWhere = new StringBuilder();
            string[] strSQLArray = null;
            string[] strQuery = new string[1];
            string oFolPath = string.Empty;

            try
            {

                #region Error Table Schema
                // The error dialog's table keeps only these four display columns; the later merge
                // with MissingSchemaAction.Ignore drops every other column of the renamed working
                // copy.
                dsErrorDataSet.Tables.Add("ERRORS");
                dsErrorDataSet.AcceptChanges();
                dsErrorDataSet.Tables[0].Columns.Add("Document Number", typeof(string));
                dsErrorDataSet.Tables[0].Columns.Add("Document Description", typeof(string));
                dsErrorDataSet.Tables[0].Columns.Add("Sheet Number", typeof(string));
                dsErrorDataSet.Tables[0].Columns.Add("Error Description", typeof(string));
                dsErrorDataSet.AcceptChanges();
                #endregion

                // Result code of the obsolete-document check; only the value 1 together with a
                // message shows the notice.
                int iDocId = 0;
                DataRow[] dRowSel;
                try
                {
                    DataSet dsSelectReplace = new DataSet();
                    DataTable dtSelectReplace = new DataTable();

                    // With no data there is nothing to replace, so the method returns at once; the
                    // finally block still runs.
                    if (oDS != null && oDS.Tables.Count != 0 && oDS.Tables[0].Rows.Count != 0)
                    {
                        // Filtering happens on a copy, so setting RowFilter on its DefaultView
                        // leaves the views of the form's own tables untouched.
                        dsSelectReplace = oDS.Copy();

                        // In folder mode the rows come from the second table of oDS and in
                        // document mode from the first; dtInput is built from the same table
                        // further down.
                        if (miObjectType ==Shared.Enumerators.BulkReplace.Folder)
                        {
                            dsSelectReplace.Tables[1].DefaultView.RowFilter = "SELECT_REPLACE =1";
                            // ToTable materialises only the rows that pass the filter, giving a
                            // standalone table of the ticked rows.
                            dtSelectReplace = dsSelectReplace.Tables[1].DefaultView.ToTable();
                        }
                        else
                        {
                            dsSelectReplace.Tables[0].DefaultView.RowFilter = "SELECT_REPLACE =1";
                            dtSelectReplace = dsSelectReplace.Tables[0].DefaultView.ToTable();
                        }

                        if (dtSelectReplace != null && dtSelectReplace.Rows.Count > 0)
                        {
                            // The filtered table is wrapped in a fresh DataSet because
                            // CheckObsoleteDocuments takes a DataSet; a table made by ToTable
                            // belongs to no set yet, so Tables.Add accepts it.
                            dsSelectReplace = null;
                            dsSelectReplace = new DataSet();
                            dsSelectReplace.Tables.Add(dtSelectReplace);
                            dsSelectReplace.AcceptChanges();
                            if (dsSelectReplace != null && dsSelectReplace.Tables.Count > 0 && dsSelectReplace.Tables[0].Rows.Count > 0)
                            {

                                Utilities.DocumentTools docTools = new Utilities.DocumentTools(ref oTools);
                                string strMessage = string.Empty;
                                iDocId = docTools.CheckObsoleteDocuments(dsSelectReplace, ref strMessage);
                                // The obsolete notice is informational only; the replace goes on
                                // afterwards whatever the user answers.
                                if (iDocId == 1 && strMessage.Length > 0)
                                {
                                    MessageBox.Show(strMessage, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                docTools = null;
                            }
                        }

                        dsSelectReplace = null;
                        dtSelectReplace = null;
                    }
                    else
                    {
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // A failure in the obsolete check is logged and swallowed, so the replace
                    // still proceeds; a failure of the logging itself is ignored too.
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                    }
                    catch { }
                }

                int iDocID = 0;

                // Clone copies only the schema and Merge then copies the rows, so dtInput is a
                // separate table whose edits below do not reach the grid data in oDS.
                if (miObjectType == Shared.Enumerators.BulkReplace.Folder)
                {
                    dtInput = oDS.Tables[1].Clone();
                    dtInput.Merge(oDS.Tables[1]);
                    if (oDS.Tables[1].PrimaryKey == null)
                    {
                        DataColumn[] keys = new DataColumn[1];
                        keys[0] = oDS.Tables[1].Columns["IDOC_ID"];
                        oDS.Tables[1].PrimaryKey = keys;
                    }
                }
                else
                {
                    dtInput = oDS.Tables[0].Clone();
                    dtInput.Merge(oDS.Tables[0]);
                    if (oDS.Tables[0].PrimaryKey == null)
                    {
                        DataColumn[] keys = new DataColumn[1];
                        keys[0] = oDS.Tables[0].Columns["IDOC_ID"];
                        oDS.Tables[1].PrimaryKey = keys;
                    }
                }
                #region Add Process_ID & Process_Status

                // Every row starts as failed with the "not selected" message, so rows the user did
                // not tick keep status -1; the error report later filters on SELECT_REPLACE = 1,
                // so those rows never show up as errors.
                if (dtInput != null && dtInput.Rows.Count > 0)
                {
                    if (!dtInput.Columns.Contains("PROCESS_ID"))
                        dtInput.Columns.Add("PROCESS_ID", typeof(int));

                    // In submittal mode the status column is created as text rather than int; the
                    // -1 and 1 written below are stored in whichever type the column has.
                    if (iFromSubmittal != 1)
                    {
                        if (!dtInput.Columns.Contains("_PROCESS_STATUS_"))
                            dtInput.Columns.Add("_PROCESS_STATUS_", typeof(int));
                    }
                    else
                    {
                        if (!dtInput.Columns.Contains("_PROCESS_STATUS_"))
                            dtInput.Columns.Add("_PROCESS_STATUS_", typeof(string));
                    }

                    if (!dtInput.Columns.Contains("_NUCLEUS_ERROR_MESSAGE_"))
                        dtInput.Columns.Add("_NUCLEUS_ERROR_MESSAGE_", typeof(string));

                    for (int rCnt = 0; rCnt < dtInput.Rows.Count; rCnt++)
                    {
                        // PROCESS_ID mirrors IDOC_ID, which lets gateway results be matched back
                        // to dtInput later with the filter IDOC_ID = PROCESS_ID.
                        dtInput.Rows[rCnt]["PROCESS_ID"] = dtInput.Rows[rCnt]["IDOC_ID"];
                        dtInput.Rows[rCnt]["_PROCESS_STATUS_"] = -1;
                        dtInput.Rows[rCnt]["_NUCLEUS_ERROR_MESSAGE_"] = "File is not selected .";
                    }
                }
                #endregion

                // Both checks throw into the outer catch, which shows the text, puts it in rSErr
                // and logs it; the second check rejects ticked rows that have no replacement file
                // name.
                rowsSelected = dtInput.Select("SELECT_REPLACE = 1");

                if (rowsSelected.Length == 0)
                    throw (new Exception("Select atleast one document to replace."));
                rowsSelected = dtInput.Select("SELECT_REPLACE = 1 AND REPLACE_FILE_NAME IS NOT NULL");
                if (rowsSelected.Length == 0)
                    throw (new Exception("Select a file to replace."));

                // The same filter is run again, and the resulting array drives the per-row upload
                // loop; every write to rowsSelected lands in dtInput.
                rowsSelected = dtInput.Select("SELECT_REPLACE = 1 AND REPLACE_FILE_NAME IS NOT NULL");
                if (rowsSelected.Length > 0)
                    {
                    // FILE_ID is looked up only when the source table lacks it; the id list covers
                    // every row of dtInput, ticked or not. Example: IDOC_IDs 10 and 11 give the
                    // clause "where IDOC_ID in(10,11)".
                    if (!dtInput.Columns.Contains("FILE_ID"))
                    {
                        dtInput.Columns.Add("FILE_ID", typeof(int));
                        for (int i = 0; i < dtInput.Rows.Count; i++)
                        {
                            // An IDOC_ID that does not parse leaves TryParse's 0 in iReplaceDocId,
                            // and that 0 is still appended to the list.
                            int.TryParse(dtInput.Rows[i]["IDOC_ID"].ToString(), out iReplaceDocId);
                            if (sbDocId.Length > 0)
                                sbDocId.Append(",");

                            sbDocId.Append(iReplaceDocId);
                        }

                        if (sbDocId.Length > 0)
                        {
                            sbWhere = new StringBuilder();

                            DataSet dsFileId = new DataSet();
                            sbWhere.Append("*, SELECT IDOC_ID,FILE_ID from DOC_INFO ");
                            sbWhere.Append(" where  IDOC_ID in(");
                            sbWhere.Append(sbDocId.ToString());
                            sbWhere.Append(")");
                            strSQLArray = new string[1];
                          
                            DataRow[] DrFile = null;

                            strSQLArray[0] = sbWhere.ToString();
                            // GetData returns 1 on success; any other result leaves every FILE_ID
                            // as DBNull and processing goes on.
                            iDocID = oTools.GetData(oTools.Native, strSQLArray, ref dsFileId, ref stErrMsg);
                            int iFileID = 0;
                            if (iDocID == 1 && dsFileId != null && dsFileId.Tables.Count > 0 && dsFileId.Tables[0].Rows.Count > 0)
                            {
                                for (int j = 0; j < dtInput.Rows.Count; j++)
                                {
                                    int.TryParse(dtInput.Rows[j]["IDOC_ID"].ToString(), out iReplaceDocId);
                                    // The first returned match for each IDOC_ID is used; rows
                                    // without a match keep a null FILE_ID.
                                    DrFile = dsFileId.Tables[0].Select("IDOC_ID=" + iReplaceDocId);

                                    if (DrFile != null && DrFile.Length > 0)
                                    {
                                        int.TryParse(DrFile[0]["FILE_ID"].ToString(), out iFileID);

                                        dtInput.Rows[j]["FILE_ID"] = iFileID;
                                    }
                                }
                            }
                            // The builder is emptied so that it can collect only the successfully
                            // replaced ids further down.
                            sbDocId = new StringBuilder();
                        }
                    }

                    // Submittal mode (iFromSubmittal = 1) asks for the submittal ReplaceFile
                    // schema, and every other value asks for the plain document replace schema;
                    // both fill oSchema and stRetVal.
                    switch (iFromSubmittal)
                    {
                        case 1:
                            {
                                iReturnCode = oNucSub.GetSchema(Shared.NucleusEnumerators.Submittal.Operations.ReplaceFile, ref oSchema, ref stRetVal);
                            }
                            break;
                        default:
                            {
                                iReturnCode = oNucDoc.GetSchemaReplace(ref oSchema, ref stRetVal);
                            }
                            break;

                    }

                    // Only SchemaNotFound counts as failure here; the gateway's message in
                    // stRetVal becomes the error the outer catch shows.
                    if (iReturnCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.SchemaNotFound)
                        throw (new Exception(stRetVal));

                    // These columns carry each row's upload result into the replace schema when
                    // the rows are merged into it.
                    if (!dtInput.Columns.Contains("TEMP_FILE_URL"))
                        dtInput.Columns.Add("TEMP_FILE_URL", typeof(string));
                    if (!dtInput.Columns.Contains("ORIGINAL_F_NAME"))
                        dtInput.Columns.Add("ORIGINAL_F_NAME", typeof(string));
                    if (!dtInput.Columns.Contains("FILE_COMPOSITION"))
                        dtInput.Columns.Add("FILE_COMPOSITION", typeof(string));
                    if (!dtInput.Columns.Contains("IS_ENCRYPTED"))
                        dtInput.Columns.Add("IS_ENCRYPTED", typeof(int));

                    // Each ticked row is first set to status 1; every failed check below puts it
                    // back to -1 with a reason and skips to the next row, so one bad row never
                    // stops the others.
                    for (int iRow = 0; iRow < rowsSelected.Length; iRow++)
                    {

                         rowsSelected[iRow]["_PROCESS_STATUS_"] = 1;

                        // Turns the display text into a flag: "Yes" becomes 1 and any other text
                        // becomes 0. The column test uses the first row's table, which is dtInput
                        // for every row.
                        if (rowsSelected[0].Table.Columns.Contains("IS_PUBLISHED"))
                        {
                            if (rowsSelected[iRow]["IS_PUBLISHED"].ToString().Equals("Yes"))
                                rowsSelected[iRow]["IS_PUBLISHED"] = 1;
                            else
                                rowsSelected[iRow]["IS_PUBLISHED"] = 0;
                        }
                        stReplaceFile = rowsSelected[iRow]["REPLACE_FILE_NAME"].ToString();
                        // GENO_KEY, not IDOC_ID, is the id later passed to the transfer-details
                        // and upload calls.
                        int.TryParse(rowsSelected[iRow]["GENO_KEY"].ToString(), out iReplaceDocId);
                        int.TryParse(rowsSelected[iRow]["FILE_COMPOSITION"].ToString(), out iFolder);

                        // Source checks run only outside submittal mode: a directory source must
                        // exist, and a file source must exist and must pass oTools.CanWrite, which
                        // here is reported as the file being open for editing.
                        if (iFromSubmittal != 1)
                        {
                            switch (iFolder)
                            {
                                case 1:
                                    { 
                                        if (!System.IO.Directory.Exists(stReplaceFile)) 
                                        {
                                            rowsSelected[iRow]["_NUCLEUS_ERROR_MESSAGE_"] = "Directory not available.";
                                            rowsSelected[iRow]["_PROCESS_STATUS_"] = -1;
                                            continue;
                                        }   
                                    }
                                    break;
                                default:
                                    {
                                        if (!System.IO.File.Exists(stReplaceFile))
                                        {
                                            rowsSelected[iRow]["_NUCLEUS_ERROR_MESSAGE_"] = "File not available.";
                                            rowsSelected[iRow]["_PROCESS_STATUS_"] = -1;
                                            continue;
                                        }

                                        if (!oTools.CanWrite(stReplaceFile, ref stErrMsg))
                                        {
                                            rowsSelected[iRow]["_NUCLEUS_ERROR_MESSAGE_"] = "Documents are selected for replace operation are open for editing.";
                                            rowsSelected[iRow]["_PROCESS_STATUS_"] = -1;
                                            continue;
                                        
                                        }
                                    }
                                    break;
                            }
                        }

                            // Folder sources are zipped in both modes. Example: "D:\A\Set" gives
                            // oFolPath "D:\A\Set" and archive "D:\A\Set.zip"; "D:\A\Set.zip" keeps
                            // that archive name and strips the last four characters to get the
                            // folder path "D:\A\Set".
                            if (iFolder == 1)
                            {
                              oFolPath = stReplaceFile;

                                if (!stReplaceFile.EndsWith(".zip"))
                                    stReplaceFile = stReplaceFile + ".zip";
                                else
                                    oFolPath = oFolPath.Remove(oFolPath.Length - 4, 4);

                                dTotSize = this.GetTotalSize(oFolPath);

                                if (dTotSize > 1024)
                                {
                                    stErrMsg = MsgManager.GetMessage("M_6246");
                                }
                                try
                                {
                                    // Any text left in stErrMsg after zipping fails the row. A
                                    // thrown assembly-load error is turned into a prerequisite
                                    // message, and any other exception uses its own message.
                                    oTools.ZipFolder(oFolPath, stReplaceFile, ref stErrMsg);
                                    if (stErrMsg.Length > 0)
                                    {
                                        rowsSelected[iRow]["_NUCLEUS_ERROR_MESSAGE_"] = stErrMsg.ToString();
                                        rowsSelected[iRow]["_PROCESS_STATUS_"] = -1;
                                        continue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // An exception with an empty message does not fail the row;
                                    // the loop then goes on to the upload as if zipping had
                                    // worked.
                                    if (ex.Message.Length > 0)
                                    {
                                        if (ex.Message.Contains("Could not load file or assembly"))
                                            stErrMsg = MsgManager.GetMessage("M_6543") + " \"J#\" is a prerequisite in the client machine. Please install and try again. Note: Visit www.microsoft.com for downloading it online.";
                                        else
                                            stErrMsg = ex.Message;
                                        rowsSelected[iRow]["_NUCLEUS_ERROR_MESSAGE_"] = stErrMsg.ToString();
                                        rowsSelected[iRow]["_PROCESS_STATUS_"] = -1;
                                        continue;
                                    }
                                }
                            }

                        if (iFromSubmittal != 1)
                        {
                            // The temporary upload path is requested once per run and reused for
                            // all rows.
                            if (strUploadedPath == string.Empty)
                            {
                                strUploadedPath = oFileMgr.GetTempFilePath(ref stRetVal);
                            }


                            //Get File transfer details
                            if (dsPreReq == null)
                            {
                                // Failing to get the transfer details aborts the whole operation
                                // through the outer catch, not just this row.
                                if (oFileMgr.GetDetailsForFileTransfer((int)Shared.Enumerators.TransferOperation.Upload, oTools.ServerID,
                                                iReplaceDocId, -1,
                                                ref dsPreReq, ref stRetVal) != 1)
                                {
                                    throw (new ApplicationException(stErrMsg));
                                }
                            }

                            // A result below 1 fails only this row with the gateway message. On
                            // success the call returns the uploaded path and the encryption flag
                            // used below.
                            if (oFileMgr.BulkUploadFile(stReplaceFile, ref stEncryptedFilePath, ref iEncrypted, ref dsPreReq, ref strUploadedPath, ref stRetVal, iReplaceDocId, null) < 1)
                            {
                                rowsSelected[iRow]["_NUCLEUS_ERROR_MESSAGE_"] = stRetVal.ToString();
                                rowsSelected[iRow]["_PROCESS_STATUS_"] = -1;
                                continue;
                            }
                         }

                        // In submittal mode no upload happens, so the values written here stay at
                        // their initial empty string and 0.
                        rowsSelected[iRow]["TEMP_FILE_URL"] = stEncryptedFilePath.ToString();
                        rowsSelected[iRow]["ORIGINAL_F_NAME"] = System.IO.Path.GetFileName(stReplaceFile);
                        // FILE_TYPE is not added above, so it must already exist in the source
                        // table; otherwise this indexer throws and the outer catch ends the run.
                        rowsSelected[iRow]["FILE_TYPE"] = System.IO.Path.GetExtension(stReplaceFile);
                        rowsSelected[iRow]["IS_ENCRYPTED"] = iEncrypted;
                        // Folder rows store the .zip path, so the archive, not the directory,
                        // becomes the row's source location.
                        if (iFolder==1)
                            rowsSelected[iRow]["REPLACE_FILE_NAME"] = stReplaceFile;
                    }

                    dtInput.AcceptChanges();
                    // The renames decide which columns reach the schema, because the merges below
                    // use MissingSchemaAction.Ignore and copy only the names that match.
                    // SOURCE_LOCATION is moved aside first so that REPLACE_FILE_NAME can take that
                    // name without a duplicate-column error.
                    if (dtInput.Columns.Contains("REPLACE_COMMENT"))
                        dtInput.Columns["REPLACE_COMMENT"].ColumnName = "COMMENTS";
                    if (dtInput.Columns.Contains("SOURCE_LOCATION"))
                        dtInput.Columns["SOURCE_LOCATION"].ColumnName = "SOURCE_LOCATION1";
                    if (dtInput.Columns.Contains("REPLACE_FILE_NAME"))
                        dtInput.Columns["REPLACE_FILE_NAME"].ColumnName = "SOURCE_LOCATION";
                    ShowProgress("Replacing..");
                    // The gateway is called only if at least one ticked row survived validation;
                    // otherwise control goes straight to the error report.
                    if (dtInput.Select("_PROCESS_STATUS_ <> -1 AND SELECT_REPLACE = 1 AND SOURCE_LOCATION IS NOT NULL").Length > 0)
                    {

                        // Submittal path: one INPUT_MAIN row per passing row links its PROCESS_ID
                        // to the form's iSubmittalId and the row's SUBMITTAL_FILE_ID.
                        if (iFromSubmittal == 1)
                        {
                            DataRow[] oRows = null;
                            DataRow oDr = null;
                            oRows = dtInput.Select("_PROCESS_STATUS_ <> -1 AND SELECT_REPLACE = 1 AND SOURCE_LOCATION IS NOT NULL");
                            if (oRows != null && oRows.Length > 0)
                            {
                                for (int iRow = 0; iRow < oRows.Length; iRow++)
                                {
                                    oDr = oSchema.Tables["INPUT_MAIN"].NewRow();
                                    oDr["PROCESS_ID"] = oRows[iRow]["PROCESS_ID"].ToString();
                                    oDr["SUBMITTAL_ID"] = iSubmittalId;
                                    oDr["SUBMITTAL_FILE_ID"] = oRows[iRow]["SUBMITTAL_FILE_ID"].ToString();
                                    oSchema.Tables["INPUT_MAIN"].Rows.Add(oDr);
                                }
                                oSchema.AcceptChanges();
                            }
                            // IDOC_ID is added to the detail table so that the ignore-schema merge
                            // keeps it for mapping results back.
                            if (!oSchema.Tables["INPUT_REPLACE_FILE_DETAILS"].Columns.Contains("IDOC_ID"))
                                oSchema.Tables["INPUT_REPLACE_FILE_DETAILS"].Columns.Add("IDOC_ID",typeof (int));


                            oSchema.Tables["INPUT_REPLACE_FILE_DETAILS"].Merge(dtInput.Select("_PROCESS_STATUS_ <> -1 AND SELECT_REPLACE = 1 AND SOURCE_LOCATION IS NOT NULL").CopyToDataTable<DataRow>(), false, MissingSchemaAction.Ignore);

                            // The return code is not tested here; the per-row outcome is read from
                            // the status columns the call leaves in oSchema.
                            iReturnCode = oNucSub.SubmittalOperations(Shared.NucleusEnumerators.Submittal.Operations.ReplaceFile, ref oSchema, ref stRetVal);


                            if (oSchema != null)
                            {
                                // INPUT_MAIN must be renamed before the detail table can take that
                                // name. After the swap, the shared code below reads the
                                // file-detail rows as INPUT_MAIN.
                                oSchema.Tables["INPUT_MAIN"].TableName = "SUBMITTAL_DETAILS";
                                oSchema.Tables["INPUT_REPLACE_FILE_DETAILS"].TableName = "INPUT_MAIN";
                                oSchema.AcceptChanges();
                                // The status columns, and NEW_FILE_ID when the gateway returned
                                // it, are projected from the submittal table and merged into the
                                // detail rows; Merge matches rows by primary key when one is set
                                // and appends them otherwise.
                                DataView view = new DataView(oSchema.Tables["SUBMITTAL_DETAILS"]);
                                if (oSchema.Tables["SUBMITTAL_DETAILS"].Columns.Contains("NEW_FILE_ID"))
                                {
                                    DataTable dtResultTable = view.ToTable(false, "PROCESS_ID", "_PROCESS_STATUS_", "_NUCLEUS_ERROR_MESSAGE_", "NEW_FILE_ID");

                                    oSchema.Tables["INPUT_MAIN"].Merge(dtResultTable);

                                }
                                else
                                {
                                    DataTable dtResultTable = view.ToTable(false, "PROCESS_ID", "_PROCESS_STATUS_", "_NUCLEUS_ERROR_MESSAGE_");

                                    oSchema.Tables["INPUT_MAIN"].Merge(dtResultTable);
                                }
                            }
                        }
                        else
                        {
                            #region CheckOut

                            // Document path: only rows that passed validation are merged into the
                            // replace schema, and columns unknown to the schema are dropped.
                            oSchema.Tables["INPUT_MAIN"].Merge(dtInput.Select("_PROCESS_STATUS_ <> -1 AND SELECT_REPLACE = 1 AND SOURCE_LOCATION IS NOT NULL").CopyToDataTable<DataRow>(), false, MissingSchemaAction.Ignore);


                            Nucleus_GateWay.cDocument DocOp = new Nucleus_GateWay.cDocument(ref oTools);
                            DataSet oDSCheckOut = new DataSet();
                            DataRow[] dRowRev = null;
                            DataRow[] DrRevNo = null;
                            DataRow[] drwRevNOValue = null;
                            DataRow[] DrDoc = null;

                            // Checkout prerequisites are requested for each schema row whose
                            // FILE_ID matches a dtInput row. PROCESS_ID here is just a 1-based
                            // counter, so three rows get 1, 2 and 3.
                            if (oSchema != null && oSchema.Tables.Count > 0 && oSchema.Tables[0].Rows.Count > 0)
                            {

                                string stCheckOutErr = string.Empty;
                                if (dtInput != null && dtInput.Rows.Count > 0)
                                {
                                    DocOp.GetSchemaCheckoutPrerequisites(ref oDSCheckOut, ref stCheckOutErr);
                                    DataRow odr = null;
                                    for (int ss = 0; ss < oSchema.Tables[0].Rows.Count; ss++)
                                    {
                                      DrDoc = null;
                                        DrDoc = dtInput.Select("FILE_ID = " + oSchema.Tables[0].Rows[ss]["FILE_ID"]?.ToString());
                                        if (DrDoc != null && DrDoc.Length > 0)
                                        {
                                            odr = oDSCheckOut.Tables["INPUT_MAIN"].NewRow();
                                            odr["IDOC_ID"] = DrDoc[0]["IDOC_ID"];
                                            odr["PROCESS_ID"] = ss + 1;
                                            oDSCheckOut.Tables["INPUT_MAIN"].Rows.Add(odr);
                                        }
                                    }

                                    // Fills oDSCheckOut; its second table is read below for
                                    // REVISION_REQUIRED and USER_REVISION_REQUIRED per IDOC_ID.
                                    DocOp.CheckoutPrerequisites(ref oDSCheckOut, ref stCheckOutErr);

                                    if (oDSCheckOut != null && oDSCheckOut.Tables.Count > 0 && oDSCheckOut.Tables[0].Rows.Count > 0)
                                    {
                                        int iMrevSeriesId = -1;
                                        int iDrevSeriesId = -1;
                                        DataSet dsMrevRules = new DataSet();
                                        DataSet dsDrevRules = new DataSet();
                                        string sErr = string.Empty;


                                        for (int j = 0; j < oSchema.Tables[0].Rows.Count; j++)
                                        {

                                            // These values are reset on each pass so that a lookup
                                            // result from the previous schema row cannot leak into
                                            // this one.
                                            DrDoc = null;
                                            iMrevSeriesId = -1;
                                            iDrevSeriesId = -1;
                                            dsMrevRules = new DataSet();
                                            dsDrevRules = new DataSet();
                                            sErr = string.Empty;
                                            DrRevNo = null;
                                            if (oSchema.Tables[0].Rows[j]["FILE_ID"] != null)
                                                DrDoc = dtInput.Select("FILE_ID = '" + oSchema.Tables[0].Rows[j]["FILE_ID"].ToString() + "'");
                                            if (oDSCheckOut.Tables.Count > 1 && oDSCheckOut.Tables[1].Rows.Count > 0) 
                                                DrRevNo = oDSCheckOut.Tables[1].Select("IDOC_ID=" + DrDoc[0]["IDOC_ID"]?.ToString());
                                            // REV_REQUIRED falls back to 0 when no prerequisite
                                            // row exists or its REVISION_REQUIRED is empty, and
                                            // otherwise copies that value.
                                            if (DrRevNo == null || DrRevNo.Length == 0 || DrRevNo[0]["REVISION_REQUIRED"] == DBNull.Value || DrRevNo[0]["REVISION_REQUIRED"].ToString() == "")
                                                oSchema.Tables[0].Rows[j]["REV_REQUIRED"] = 0;
                                            else
                                                oSchema.Tables[0].Rows[j]["REV_REQUIRED"] = DrRevNo[0]["REVISION_REQUIRED"];

                                            if (DrDoc != null && DrDoc.Length > 0)
                                            {

                                                drwRevNOValue = null;
                                                if (DrDoc[0]["USER_REV_SERIES_ID"] != null)
                                                    int.TryParse(DrDoc[0]["USER_REV_SERIES_ID"].ToString(), out iMrevSeriesId);
                                                // Loads the rules of the user revision series; each
                                                // rule row pairs an INTERNAL_REV_NO with an
                                                // EXTERNAL_REV_NO.
                                                GetRevisionSeriesDetailsForDocument(iMrevSeriesId, ref dsMrevRules, ref sErr);
                                                if (dsMrevRules != null && dsMrevRules.Tables.Count > 0 && dsMrevRules.Tables[0].Rows.Count > 0)
                                                {
                                                    if (!string.IsNullOrEmpty(DrDoc[0]["INT_REV_NO"]?.ToString()))
                                                    {
                                                        // When a user revision is required the next internal
                                                        // number is looked up, and otherwise the current
                                                        // one. Example: INT_REV_NO 2 with
                                                        // USER_REVISION_REQUIRED "1" selects INTERNAL_REV_NO
                                                        // = '3'.
                                                        if (DrRevNo != null && DrRevNo.Length > 0 && DrRevNo[0]["USER_REVISION_REQUIRED"] != DBNull.Value && DrRevNo[0]["USER_REVISION_REQUIRED"].ToString() == "1")
                                                            drwRevNOValue = dsMrevRules.Tables[0].Select("INTERNAL_REV_NO = '" + (Convert.ToInt32(DrDoc[0]["INT_REV_NO"].ToString()) + 1).ToString() + "'");
                                                        else
                                                            drwRevNOValue = dsMrevRules.Tables[0].Select("INTERNAL_REV_NO = '" + Convert.ToInt32(DrDoc[0]["INT_REV_NO"].ToString()).ToString() + "'");
                                                    }
                                                }
                                                // The matching rule's external label and internal
                                                // index become the row's new user revision; with no
                                                // match both stay as merged from dtInput.
                                                if (drwRevNOValue != null && drwRevNOValue.Length > 0)
                                                {
                                                    oSchema.Tables[0].Rows[j]["USER_REV_NO_VALUE"] = drwRevNOValue[0]["EXTERNAL_REV_NO"];
                                                    oSchema.Tables[0].Rows[j]["USER_REV_NO_INDEX"] = drwRevNOValue[0]["INTERNAL_REV_NO"];

                                                }


                                                //Dash Rev
                                                dRowRev = null;
                                                drwRevNOValue = null;
                                                // The same lookup is repeated for the dash revision
                                                // series, using REV_SERIES_ID and REV_NO_INDEX and
                                                // stepping by one when REVISION_REQUIRED is "1".
                                                if (DrDoc[0]["REV_SERIES_ID"] != null)
                                                    int.TryParse(DrDoc[0]["REV_SERIES_ID"].ToString(), out iDrevSeriesId);
                                                GetRevisionSeriesDetailsForDocument(iDrevSeriesId, ref dsDrevRules, ref sErr);
                                                if (dsDrevRules != null && dsDrevRules.Tables.Count > 0 && dsDrevRules.Tables[0].Rows.Count > 0)
                                                {
                                                    if (DrDoc[0]["REV_NO_INDEX"] != null)
                                                    {
                                                        if (DrRevNo != null && DrRevNo.Length > 0 && DrRevNo[0]["REVISION_REQUIRED"] != DBNull.Value && DrRevNo[0]["REVISION_REQUIRED"].ToString() == "1")
                                                            drwRevNOValue = dsDrevRules.Tables[0].Select("INTERNAL_REV_NO = '" + (Convert.ToInt32(DrDoc[0]["REV_NO_INDEX"].ToString()) + 1).ToString() + "'");
                                                        else
                                                            drwRevNOValue = dsDrevRules.Tables[0].Select("INTERNAL_REV_NO = '" + Convert.ToInt32(DrDoc[0]["REV_NO_INDEX"].ToString()).ToString() + "'");
                                                    }
                                                }
                                                if (drwRevNOValue != null && drwRevNOValue.Length > 0)
                                                {
                                                    oSchema.Tables[0].Rows[j]["REV_NO_VALUE"] = drwRevNOValue[0]["EXTERNAL_REV_NO"];
                                                    oSchema.Tables[0].Rows[j]["REV_NO_INDEX"] = drwRevNOValue[0]["INTERNAL_REV_NO"];

                                                }
                                            }
                                        }
                                    }
                                }

                            }
                            // If the replace reports failure but no row was marked -1, every row
                            // is marked failed with the gateway message, so the failure cannot
                            // show up as a success.
                            iReturnCode = oNucDoc.Replace(ref oSchema, ref stRetVal);
                            if (iReturnCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success && oSchema != null && oSchema.Tables["INPUT_MAIN"] != null
                                && oSchema.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = -1").Length == 0)
                            {
                                foreach (DataRow drFail in oSchema.Tables["INPUT_MAIN"].Rows)
                                {
                                    drFail["_PROCESS_STATUS_"] = -1;
                                    drFail["_NUCLEUS_ERROR_MESSAGE_"] = stRetVal;
                                }
                            }

                            ShowProgress("Replace completed.");

                            // For each replaced row, the local source is deleted only when the
                            // file's UPLOAD_STATUS is 2 and the logged-in user's
                            // LOCAL_FILE_DELETION is 1. For folder rows the source is the .zip, so
                            // the archive is removed and the directory is kept.
                            if (oSchema != null && oSchema.Tables.Count > 0 && oSchema.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < oSchema.Tables[0].Rows.Count; i++)
                                {
                                    if (Convert.ToInt32(oSchema.Tables[0].Rows[i]["_PROCESS_STATUS_"]) == 1)
                                    {
                                        string[] stateMenetSP = new string[2];
                                        string stRetVals = string.Empty;
                                        DataSet oDS = new DataSet();
                                        int iFileID = -1;
                                        int iUploadStatus = -1;
                                        int iDeleteFile = -1;
                                        String stPath = String.Empty;
                                        stPath = oSchema.Tables[0].Rows[i]["SOURCE_LOCATION"].ToString();
                                        int.TryParse(oSchema.Tables[0].Rows[i]["FILE_ID"].ToString(), out iFileID);
                                        stateMenetSP[0] = "*,SELECT UPLOAD_STATUS FROM FILE_INDEX WHERE FILE_ID =" + iFileID.ToString();
                                        stateMenetSP[1] = "*,SELECT LOCAL_FILE_DELETION FROM USER_MSTR WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";

                                        // If the status query fails, only this row's deletion is
                                        // skipped.
                                        if (oTools.GetData(oTools.Native, stateMenetSP, ref oDS, ref stRetVals) < 1)
                                        {
                                            continue;
                                        }

                                        if (oDS != null && oDS.Tables.Count > 1 && oDS.Tables[0].Rows.Count > 0 && oDS.Tables[1].Rows.Count > 0)
                                        {
                                            int.TryParse(oDS.Tables[0].Rows[0]["UPLOAD_STATUS"].ToString(), out iUploadStatus);
                                            int.TryParse(oDS.Tables[1].Rows[0]["LOCAL_FILE_DELETION"].ToString(), out iDeleteFile);
                                            if (iUploadStatus == 2 && iDeleteFile == 1)
                                                System.IO.File.Delete(stPath);
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                        // The gateway results are merged back into dtInput. Merge throws when
                        // same-named columns differ in type, so a text IS_PUBLISHED is moved aside
                        // to IS_PUBLISHED1 and an int column takes its name before merging again.
                        try
                        {
                            dtInput.Merge(oSchema.Tables["INPUT_MAIN"], false);
                            if (dtInput.Columns["IS_PUBLISHED"].DataType == typeof(string))//Inner try if IS_PUBLISHED is string
                            {
                                dtInput.Columns["IS_PUBLISHED"].ColumnName = "IS_PUBLISHED1";
                                dtInput.Columns.Add("IS_PUBLISHED", typeof(int));
                            }
                            dtInput.Merge(oSchema.Tables["INPUT_MAIN"], false);
                        }
                        catch
                        {
                            // The fallback repeats the merge while ignoring unknown columns; if
                            // that fails as well, dtInput keeps the statuses it had before the
                            // merge.
                            try
                            {
                                dtInput.Merge(oSchema.Tables["INPUT_MAIN"], false, MissingSchemaAction.Ignore);
                                if (dtInput.Columns["IS_PUBLISHED"].DataType == typeof(string))//Outer try if IS_PUBLISHED is string
                                {
                                    dtInput.Columns["IS_PUBLISHED"].ColumnName = "IS_PUBLISHED1";
                                    dtInput.Columns.Add("IS_PUBLISHED", typeof(int));
                                }
                                dtInput.Merge(oSchema.Tables["INPUT_MAIN"], false, MissingSchemaAction.Ignore);
                            }
                            catch { }
                        }
                        DataRow[] rows = null;
                        // Status -1 in the result table marks a row the gateway failed.
                        if (oSchema.Tables["INPUT_MAIN"].Columns.Contains("_PROCESS_STATUS_"))
                            rows = oSchema.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_=-1");//Process_status -1 shows error in processing particular record

                        DataRow[] rowsDTable = null;
                        if (rows != null && rows.Length > 0)
                        {
                            if (dtInput.Columns.Contains("IDOC_ID") && dtInput.Columns.Contains("_PROCESS_STATUS_") && dtInput.Columns.Contains("_NUCLEUS_ERROR_MESSAGE_") && oSchema.Tables["INPUT_MAIN"].Columns.Contains("PROCESS_ID"))
                            {
                                for (int j = 0; j < rows.Length; j++)
                                {
                                    rowsDTable = null;
                                    // PROCESS_ID was copied from IDOC_ID, so it finds the original
                                    // dtInput row, which then takes the failure status and the
                                    // gateway message.
                                    rowsDTable = dtInput.Select("IDOC_ID=" + rows[j]["PROCESS_ID"]?.ToString());
                                    if (rowsDTable != null && rowsDTable.Length > 0)
                                    {
                                        rowsDTable[0]["_PROCESS_STATUS_"] = -1;
                                        rowsDTable[0]["_NUCLEUS_ERROR_MESSAGE_"] = rows[j]["_NUCLEUS_ERROR_MESSAGE_"].ToString();
                                    }
                                }
                                dtInput.AcceptChanges();
                            }
                        }
                        // Collects the ids of every row that ended with status 1, comma-separated
                        // (for example "10,12"), for notifications and template updates.
                        if (dtInput.Select("_PROCESS_STATUS_ = 1").Length > 0)
                        {
                            DataRow[] rowsDocId = dtInput.Select("_PROCESS_STATUS_ = 1");
                            for (int i = 0; i < rowsDocId.Length; i++)
                            {
                                int.TryParse(rowsDocId[i]["IDOC_ID"].ToString(), out iReplaceDocId);
                                if (sbDocId.Length > 0)
                                    sbDocId.Append(",");
                                sbDocId.Append(iReplaceDocId);
                            }
                        }
                    }
                    if (dtInput.Select("_PROCESS_STATUS_ = -1").Length > 0)
                    {
                        DataRow[] RowErr = dtInput.Select("_PROCESS_STATUS_ = -1");
                        // In document mode each failed document gets CHK_ROUTE = -1 in the form's
                        // own oDS table; folder mode leaves oDS unchanged.
                        if (miObjectType == Shared.Enumerators.BulkReplace.Folder)
                        {

                        }
                        else if (miObjectType == Shared.Enumerators.BulkReplace.Document)
                        {
                            for (int i = 0; i < RowErr.Length; i++)
                            {
                                int.TryParse(RowErr[i]["IDOC_ID"].ToString(), out iReplaceDocId);
                                dRowSel = oDS.Tables[0].Select("IDOC_ID=" + iReplaceDocId.ToString());
                                if (dRowSel != null && dRowSel.Length > 0)
                                {
                                    dRowSel[0]["CHK_ROUTE"] = -1;
                                }
                            }


                        }

                        dsErrorDataSet.Tables[0].Rows.Clear();
                        DataTable dTable = new DataTable();
                        // The report is built from a copy, so the display renames do not touch
                        // dtInput. DOC_NO, DOC_DESCRIPTION and _NUCLEUS_ERROR_MESSAGE_ must exist,
                        // and SHEET_NO is optional.
                        dTable = dtInput.Copy();
                        dTable.TableName = "ERRORS";
                        dTable.Columns["DOC_NO"].ColumnName = "Document Number";
                        dTable.Columns["DOC_DESCRIPTION"].ColumnName = "Document Description";
                        if (dTable.Columns.Contains("SHEET_NO"))
                            dTable.Columns["SHEET_NO"].ColumnName = "Sheet Number";
                        dTable.Columns["_NUCLEUS_ERROR_MESSAGE_"].ColumnName = "Error Description";
                        try
                        {
                            DataTable dtLocalError = new DataTable();
                            DataRow[] drError = null;
                            // Only ticked rows are reported; unticked rows also carry -1 from the
                            // initial status, but they are filtered out here.
                            drError = dTable.Select("_PROCESS_STATUS_ = -1 AND SELECT_REPLACE = 1");
                            if (drError != null && drError.Length != 0)
                                dtLocalError = drError.CopyToDataTable<DataRow>();

                            dsErrorDataSet.Tables["ERRORS"].Merge(dtLocalError, true, MissingSchemaAction.Ignore);
                            if (dsErrorDataSet != null && dsErrorDataSet.Tables.Count > 0 && dsErrorDataSet.Tables[0].Rows.Count > 0)
                            {


                                // The dialog lists the failures, and rSErr then tells the caller
                                // the operation failed.
                                frmHelpwithExport FrmHE = new frmHelpwithExport("Please see the 'Error Description' column of the following documents to view the errors / warnings of the multiple document operation.", dsErrorDataSet, "IDOC_ID", ref oTools);
                                FrmHE.ShowDialog();
                                FrmHE.BringToFront();


                                rSErr = "Operation Failed.";

                            }
                            else
                            {
                                // Reached when every -1 row was unticked, so all ticked rows
                                // succeeded. With ShowUploadManager equal to 1 the two
                                // upload-manager messages are shown together, separated by a line
                                // break.
                                if (oTools.ShowUploadManager == 1)
                                    MessageBox.Show(MsgManager.GetMessage("M_9246") + "\r\n" + MsgManager.GetMessage("M_9239"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                else
                                    MessageBox.Show(MsgManager.GetMessage("M_3907"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                            }
                        }
                        catch { }

                    }
                    else
                    {

                        // No failures: submittal mode always shows M_3907, and document mode
                        // chooses between the upload-manager text and M_3907.
                        if (iFromSubmittal == 1)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_3907"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            if (oTools.ShowUploadManager == 1)
                                MessageBox.Show(MsgManager.GetMessage("M_9246")+"\r\n"+MsgManager.GetMessage("M_9239"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            else
                                MessageBox.Show(MsgManager.GetMessage("M_3907"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        }

                        
                    }
                    #region Send Notifications

                    // Notifications go out only when the box is ticked and at least one replace
                    // succeeded.
                    if (chkSendNotifications.Checked)
                    {

                        if (sbDocId.Length > 0)
                        {
                            DataSet dsReplaceRecords = null;
                            DataRow oDr = null;

                            String[] stDocIds = sbDocId.ToString().Split(',');

                            if (stDocIds.Length > 0)
                            {
                                string[] stErrMsg1 = new string[stDocIds.Length];
                                Nucleus_GateWay.cMail oGWMail = new Nucleus_GateWay.cMail(ref oTools);

                                Shared.NucleusEnumerators.ReturnCode_Nucleus rCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.SchemaNotFound;
                                // A failure to get the mail schema throws into the outer catch,
                                // which reports it but does not undo the completed replaces.
                                rCode = oGWMail.GetSchemaSendConsolidatedMail(Shared.Enumerators.Mail.ExternalMailList.ReplaceDocument, ref dsReplaceRecords, ref stErrMsg1);

                                if (rCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                                {
                                    throw (new Exception(WMsg.MsgManager.GetMessage("M_5988")));
                                }

                                if (dsReplaceRecords != null && dsReplaceRecords.Tables.Count > 0)
                                {
                                    // One INPUT_MAIN row per successful id, with a 1-based
                                    // PROCESS_ID.
                                    for (int i = 0; i < stDocIds.Length; i++)
                                    {
                                        oDr = dsReplaceRecords.Tables["INPUT_MAIN"].NewRow();
                                        oDr["PROCESS_ID"] = i + 1;
                                        oDr["IDOC_ID"] = stDocIds[i];
                                        dsReplaceRecords.Tables["INPUT_MAIN"].Rows.Add(oDr);
                                        dsReplaceRecords.AcceptChanges();
                                    }

                                    rCode = oGWMail.SendConsolidatedMail(Shared.Enumerators.Mail.ExternalMailList.ReplaceDocument, ref dsReplaceRecords, ref stErrMsg1);

                                    // When sending fails, the failed rows of a copy of the mail
                                    // input get their document number, revision and sheet filled
                                    // in from dtInput, so the dialog can name the documents.
                                    if (rCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                                    {
                                        DataRow[] oRowSel = null;
                                        DataRow[] oRows = null;
                                        DataRow odr = null;
                                        DataSet dsTable = new DataSet();
                                        dsTable = dsReplaceRecords.Copy();

                                        if (!dsTable.Tables[0].Columns.Contains("DOC_NO"))
                                            dsTable.Tables[0].Columns.Add("DOC_NO", typeof(string));
                                        if (!dsTable.Tables[0].Columns.Contains("REV_NO_VALUE"))
                                            dsTable.Tables[0].Columns.Add("REV_NO_VALUE", typeof(string));
                                        if (!dsTable.Tables[0].Columns.Contains("SHEET_NO"))
                                            dsTable.Tables[0].Columns.Add("SHEET_NO", typeof(string));

                                        oRowSel = dsTable.Tables[0].Select("_PROCESS_STATUS_ = -1");

                                        if (oRowSel != null && oRowSel.Length > 0)
                                        {
                                            for (int Cnt = 0; Cnt < oRowSel.Length; Cnt++)
                                            {
                                                // The lookup reads REV_NO_VALUE and SHEET_NO from
                                                // the matching dtInput row, so those columns must
                                                // exist in dtInput whenever a match is found.
                                                oRows = dtInput.Select("IDOC_ID='" + oRowSel[Cnt]["IDOC_ID"].ToString() + "'");
                                                if (oRows.Length > 0)
                                                {
                                                    oRowSel[Cnt]["DOC_NO"] = oRows[0]["DOC_NO"].ToString();
                                                    oRowSel[Cnt]["REV_NO_VALUE"] = oRows[0]["REV_NO_VALUE"].ToString();
                                                    oRowSel[Cnt]["SHEET_NO"] = oRows[0]["SHEET_NO"].ToString();
                                                }


                                            }

                                        

                                            if (dsTable != null && dsTable.Tables.Count > 0 && dsTable.Tables[0].Rows.Count > 0)
                                            {
                                                DataTable oDT = new DataTable();
                                                // ToTable with distinct set to true collapses rows
                                                // that repeat the same document, revision, sheet,
                                                // message and status into one.
                                                oDT = new DataView(dsTable.Tables[0]).ToTable(true, "DOC_NO", "REV_NO_VALUE", "SHEET_NO", "_NUCLEUS_ERROR_MESSAGE_", "_PROCESS_STATUS_");
                                                DataRow[] DrSel = null;
                                                DrSel = oDT.Select("_PROCESS_STATUS_ = '-1'");
                                                if (DrSel != null && DrSel.Length > 0)
                                                {
                                                    DataSet dsErrorDs = new DataSet();
                                                    dsErrorDs = new DataSet();
                                                    // Merging the selected rows creates a new table in
                                                    // the empty set, which is then given display column
                                                    // names; the status column is removed before showing
                                                    // it.
                                                    dsErrorDs.Merge(DrSel);

                                                    if (dsErrorDs.Tables[0].Columns.Contains("DOC_NO"))
                                                        dsErrorDs.Tables[0].Columns["DOC_NO"].ColumnName = "Document Number";

                                                    if (dsErrorDs.Tables[0].Columns.Contains("REV_NO_VALUE"))
                                                        dsErrorDs.Tables[0].Columns["REV_NO_VALUE"].ColumnName = "Revision Number";

                                                    if (dsErrorDs.Tables[0].Columns.Contains("SHEET_NO"))
                                                        dsErrorDs.Tables[0].Columns["SHEET_NO"].ColumnName = "Sheet Number";

                                                    if (dsErrorDs.Tables[0].Columns.Contains("_NUCLEUS_ERROR_MESSAGE_"))
                                                        dsErrorDs.Tables[0].Columns["_NUCLEUS_ERROR_MESSAGE_"].ColumnName = "Error Description";

                                                    if (dsErrorDs != null && dsErrorDs.Tables.Count > 0 && dsErrorDs.Tables[0].Rows.Count > 0)
                                                    {
                                                        dsErrorDs.Tables[0].Columns.Remove("_PROCESS_STATUS_");
                                                        frmHelpwithExport FrmHE = new frmHelpwithExport(MsgManager.GetMessage("M_9435"), dsErrorDs, "", ref oTools);
                                                        FrmHE.ShowDialog();
                                                        FrmHE.BringToFront();
                                                        rSErr = "Operation Failed.";
                                                    }
                                                }
                                            }
                                        }

                                    }

                                }

                            }
                        }

                    }

                    #endregion Send Notifications

                    #region Update Folder / Document Grid
                    // COMMENTS gets back its original name, undoing the rename done before the
                    // gateway call.
                    if (dtInput.Columns.Contains("COMMENTS"))
                        dtInput.Columns["COMMENTS"].ColumnName = "REPLACE_COMMENT";
                    if (miObjectType == Shared.Enumerators.BulkReplace.Folder)
                    {
                        // Folder mode hands the successful ids to Mapp_Template.
                        Mapp_Template(sbDocId);
                       
                        int iError = -1;
                        int iNewTaskId = -1;
                        DataRow dRowTemp = null;
                        DataSet dsNewTask = null;
                        DataTable dtMsg = new DataTable();
                        dtMsg.Columns.Add(new DataColumn("TASK_ID", typeof(int)));
                        dtMsg.Columns.Add(new DataColumn("TASK_NAME", typeof(string)));
                        dtMsg.Columns.Add(new DataColumn("REASON", typeof(string)));
                        dtMsg.AcceptChanges();

                        stErrMsg = string.Empty;




                    }
                    else if (miObjectType == Shared.Enumerators.BulkReplace.Document)
                    {
                        #region Update Template
                        // Document mode reads the successful documents that have a positive
                        // TEMPLATE_ID, with their workflow team from WF_RUN when a run exists, and
                        // passes them to Upd_Template.
                        if (sbDocId.Length > 0)
                        {
                            sbWhere = new StringBuilder();

                            DataSet dsTemplateTable = new DataSet();
                            sbWhere.Append("*, SELECT IDOC_ID as OBJECT_ID,'DOC' as OBJECT_TYPE ,WF_TEAM_ID from DOC_INFO ");
                            sbWhere.Append(" LEFT JOIN WF_RUN ON OBJECT_ID=IDOC_ID AND OBJECT_TYPE='DOC' ");
                            sbWhere.Append(" where TEMPLATE_ID is not null and TEMPLATE_ID>0 and  IDOC_ID in(");
                            sbWhere.Append(sbDocId.ToString());
                            sbWhere.Append(")");
                            strSQLArray = new string[1];
                            strSQLArray[0] = sbWhere.ToString();
                            iDocID = oTools.GetData(oTools.Native, strSQLArray, ref dsTemplateTable, ref stErrMsg);
                            // A failed query only shows a notice; the replace results are kept.
                            if (iDocID != 1)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_1383"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                if (dsTemplateTable != null && dsTemplateTable.Tables.Count > 0 && dsTemplateTable.Tables[0].Rows.Count > 0)
                                {
                                    DataSet dsTable = new DataSet();
                                    Utilities.DocumentTools docTool = new Utilities.DocumentTools(ref oTools);
                                    int iRes = -1;
                                    bool bIsBulk = false;
                                    DataSet oDsXmlmeta = null;
                                    bool bNoRelation = false;
                                    docTool.Upd_Template(dsTemplateTable, true, "", dsTable, ref oDsXmlmeta, ref iRes, bIsBulk, ref bNoRelation);
                                }
                            }
                            // Both references are cleared after use; the next query in this method
                            // builds new ones.
                            sbWhere = null;
                            strSQLArray = null;
                        }

                        #endregion Update Template

                        stErrMsg = string.Empty;
                        int iError = -1;
                        DataRow dRowTemp = null;
                        DataSet dsMsg = null;
                        DataTable dtMsg = new DataTable();
                        dtMsg.Columns.Add(new DataColumn("IDOC_ID", typeof(int)));
                        dtMsg.Columns.Add(new DataColumn("DOC_NO", typeof(string)));
                        dtMsg.Columns.Add(new DataColumn("DOC_DESCRIPTION", typeof(string)));
                        dtMsg.Columns.Add(new DataColumn("REASON", typeof(string)));
                        dtMsg.AcceptChanges();
                        dtMsg.Columns["DOC_NO"].ColumnName = "Document Number ";
                        dtMsg.Columns["DOC_DESCRIPTION"].ColumnName = "Document Description";
                        dtMsg.Columns["REASON"].ColumnName = "Error Description";
                        dtMsg.AcceptChanges();
                        dsMsg = new DataSet();
                        dsMsg.Merge(dtMsg);

                        dsMsg.AcceptChanges();
                        this.Cursor = Cursors.Default;
                        // The grid is shown only when the message table holds rows.
                        if (dsMsg != null && dsMsg.Tables.Count > 0 && dsMsg.Tables[0].Rows.Count > 0)
                        {
                            Utilities.frmHelpGrid FrmHG = new frmHelpGrid("The following Document(s) could not be Sent.", dsMsg, "IDOC_ID");
                            FrmHG.ShowDialog();
                        }
                    }
                    #endregion Update Folder / Document Grid 
                }
                // Hides the progress display after normal completion; the finally block does the
                // same again on every path.
                ShowProgress(false);
            }
            catch (Exception excep)
            {
                // Any exception that escapes, including the validation throws above, lands here:
                // its message goes to rSErr and is shown to the user, then logged; a failure of
                // the logging is ignored.
                rSErr = excep.Message;
                MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, "ReplaceOnNucleus", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                // Drops the references to the gateway helpers and the schema, and always hides the
                // progress display, whichever way the method exits.
                oNucDoc = null;
                oFileMgr = null;
                oSchema = null;
                oNucUtility = null;
                DocTools = null;
                ShowProgress(false);

            }
        }
        #endregion

    }
}
