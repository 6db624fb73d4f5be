/*
 * Checks a document's recorded check-out transport state before it is checked out or the check-out
 * is undone, and on user confirmation clears a failed earlier check-out from the database and from
 * the cached transport table in oTools. CheckOut runs a bulk check-out: it validates every
 * selected row locally and builds one gateway request. It then merges the gateway results back
 * into that request table, downloads or unzips each file the server accepted, and undoes the
 * server check-out for rows whose local steps failed. Outcomes go back to the caller through
 * CAN_CHECKOUT and REASON on DSDocs rows: 0 means refused or rejected, 1 means done, and 2 means
 * checked out on the server but failed locally.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Data;
using System.Collections.Generic;
using Nucleus_GateWay;
using Shared;

namespace Document
{
    public partial class DocumentTools: IDisposable
    {
        /// <summary>
        /// Result codes: 1 lets the operation go ahead, 0 blocks it with a message, 2 and 3 ask
        /// whether to continue a check-out or an undo after an unsuccessful earlier check-out, and
        /// -1 signals an error. The lookups filter on the CheckOut operation type whatever
        /// eFileOperationType is, so eFileOperationType only chooses the prompt text. Any exception
        /// is logged and returns -1, and sMsg may then be empty.
        /// </summary>
        private int ValidateTransportStatus(int iDocID, DataSet oDocDetails, Enumerators.FileOperationType eFileOperationType, ref string sMsg)
        {
            int retValue = 0;
            try
            {
                sMsg = String.Empty;
                System.Data.DataRow[] drTransop = null;


                // With no cached transport data at all, nothing can block the operation, so the
                // result is 1.
                if (oTools.oDsDocTransportInfo != null && oTools.oDsDocTransportInfo.Tables.Count > 0 && oTools.oDsDocTransportInfo.Tables[0].Rows.Count > 0)
                {
                    // The filter is built by concatenating the integer document id and the enum's
                    // numeric value into a DataTable expression, for example IDOC_ID = 42 with the
                    // CheckOut type number.
                    drTransop = oTools.oDsDocTransportInfo.Tables[0].Select("IDOC_ID = " + iDocID.ToString() + "AND FILE_OPERATION_TYPE = " + Convert.ToInt16(Enumerators.FileOperationType.CheckOut).ToString());

                    if (drTransop != null)
                    {
                        // No check-out transport record for this document means there is nothing
                        // pending or failed, so the operation may go ahead.
                        if ((drTransop.Length == 0))
                            retValue = 1;
                        else
                        {
                            // Rows with OPERATION_STATUS 0 are treated as a check-out still
                            // running, and the caller is told to wait (result 0).
                            drTransop = oTools.oDsDocTransportInfo.Tables[0].Select("IDOC_ID = " + iDocID.ToString() + "AND FILE_OPERATION_TYPE = " + Convert.ToInt16(Enumerators.FileOperationType.CheckOut).ToString() + "AND OPERATION_STATUS = 0");
                            if (drTransop != null && drTransop.Length != 0)
                            {
                                sMsg = "Document Check out is in progress";
                                retValue = 0;
                            }
                            else
                            {
                                // Only rows with OPERATION_STATUS 1 lead on to the detail checks.
                                // A record with any other status yields 1.
                                drTransop = oTools.oDsDocTransportInfo.Tables[0].Select("IDOC_ID = " + iDocID.ToString() + "AND FILE_OPERATION_TYPE = " + Convert.ToInt16(Enumerators.FileOperationType.CheckOut).ToString() + "AND OPERATION_STATUS = 1");
                                if (drTransop != null && drTransop.Length != 0)
                                {
                                    // The decision rests on the first row of the document details
                                    // table. Without that row the message is looked up by its code
                                    // and -1 is returned.
                                    if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0 && oDocDetails.Tables[0].Rows[0] != null)
                                    {
                                        // A blank COUT_BY means the document is not marked as
                                        // checked out, so the status-1 record does not block
                                        // anything and the result is 1.
                                        if (oDocDetails.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Length > 0)
                                        {
                                            // COUT_BY is set but COUT_PATH is blank, which this
                                            // code takes as a check-out that never finished. For
                                            // any operation type other than CheckOut or
                                            // UndoCheckOut, the result stays 0 and sMsg has only
                                            // the first sentence.
                                            if ((oDocDetails.Tables[0].Rows[0]["COUT_PATH"].ToString().Trim().Length > 0) == false)
                                            {
                                                sMsg = "Previous Check out was not successful.";
                                                // The question text is appended to the first
                                                // sentence, so the caller can show one Yes/No
                                                // prompt.
                                                if (eFileOperationType == Enumerators.FileOperationType.CheckOut)
                                                {
                                                    sMsg += "This operation will download the file for editing. Do you want to continue?";
                                                    retValue = 2;
                                                }
                                                else if (eFileOperationType == Enumerators.FileOperationType.UndoCheckOut)
                                                {
                                                    sMsg += "This operation will undo the check out. Do you want to continue?";
                                                    retValue = 3;
                                                }
                                            }
                                            else
                                            {
                                                retValue = 1;
                                            }
                                        }
                                        else
                                        {
                                            retValue = 1;
                                        }                                        
                                    }
                                    else
                                    {
                                        retValue = -1;
                                        sMsg = WMsg.MsgManager.GetMessage("M_5971");
                                    }
                                }
                                else
                                    retValue = 1;                                
                            }
                        }
                    }
                    else
                        retValue = 1;
                }
                else
                    retValue = 1;
            }
            catch (Exception exp)
            {
                try
                {
                    // Logging sits in its own try so that a failure while logging cannot replace
                    // the -1 result.
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                retValue = -1;
            }
            finally
            {
            }
            // Every branch assigns retValue, and it starts at 0 for the one case (an unrecognised
            // operation type) that sets no code.
            return retValue;
        }

        /// <summary>
        /// Turns the validation code into UI and data actions. A return of 1 means the caller may
        /// proceed with a check-out, 0 means stop quietly (user said No, or an undo was already
        /// handled by clearing the state), and -1 means blocked or failed. The ref error string is
        /// only reset on the 0 and No paths, and on other paths its incoming value is left as it
        /// was.
        /// </summary>
        public int HandlePrevFileTransportStatus(int iDocID, DataSet oDocDetails, Enumerators.FileOperationType eFileOperationType, ref string sErr_HandlePrevFileTransportStatus)
        {
            int retValue = 0;
            try
            {
                // Validation runs on a fresh DocumentTools instance that shares the same oTools,
                // so it reads the same cached oDsDocTransportInfo.
                Document.DocumentTools objDocTools = new Document.DocumentTools(ref oTools);
                string sValidateMsg = String.Empty;
                int iValidateTransportStatus = 0;

                iValidateTransportStatus = objDocTools.ValidateTransportStatus(iDocID, oDocDetails, eFileOperationType, ref sValidateMsg);

                // A negative code becomes an exception that is caught below, logged, and turned
                // into -1. No message box is shown in that case.
                if (iValidateTransportStatus < 0)
                    throw new Exception(sValidateMsg);
                else if (iValidateTransportStatus == 0)
                {
                    // Code 0 is the in-progress case: the user is warned with OK only and the
                    // operation is refused with -1.
                    MessageBox.Show(sValidateMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    sErr_HandlePrevFileTransportStatus = String.Empty;
                    retValue = -1;
                }
                else if (iValidateTransportStatus == 1)
                    retValue = 1;
                else if (iValidateTransportStatus == 2 || iValidateTransportStatus == 3)
                {
                    // Codes 2 and 3 need explicit consent before the stale check-out state is
                    // wiped.
                    if (MessageBox.Show(sValidateMsg, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                    {
                        if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0 && oDocDetails.Tables[0].Rows[0] != null)
                        {
                            String[] sArrQuery = new String[1];
                            String[] sTableNames = new String[1];
                            String sErr_UpdateCheckOut = String.Empty;
                            int iReturn = -1;
                            // Clears the four check-out columns of FILE_INDEX for every file
                            // linked to this document through Doc_info. The document id is an int,
                            // so only digits reach the SQL text.
                            sArrQuery[0] = "Update FILE_INDEX Set COUT_BY = null, COUT_ON = null, COUT_MCID = null, COUT_PATH = null Where FILE_ID in(select FILE_ID from Doc_info DI where IDOC_ID=  " + iDocID.ToString() + ")";
                            // A failure of the update is logged in this inner catch, and the
                            // method still goes on to remove the cached transport rows and return
                            // the success code below.
                            try
                            {
                                // ExecuteSQL must return 1 for success. Any other value raises the
                                // error text it filled in, which the inner catch logs.
                                iReturn = this.oTools.ExecuteSQL(oTools.Native, sArrQuery, ref sTableNames, ref sErr_UpdateCheckOut);

                                if (iReturn != 1)
                                {
                                    throw new Exception(sErr_UpdateCheckOut);
                                }

                                // The in-memory details row is cleared to match the database, so
                                // later reads of COUT_BY and COUT_PATH see an unchecked-out
                                // document without a reload.
                                oDocDetails.Tables[0].Rows[0]["COUT_BY"] = System.DBNull.Value;
                                oDocDetails.Tables[0].Rows[0]["COUT_BY_USER_NAME"] = System.DBNull.Value;
                                oDocDetails.Tables[0].Rows[0]["COUT_ON"] = System.DBNull.Value;
                                oDocDetails.Tables[0].Rows[0]["COUT_MCID"] = System.DBNull.Value;
                                oDocDetails.Tables[0].Rows[0]["COUT_PATH"] = System.DBNull.Value;
                                // AcceptChanges marks these edits as the original values, so the
                                // DataSet does not report them as pending changes.
                                oDocDetails.AcceptChanges();
                            }
                            catch (Exception expup)
                            {
                                oTools.ErrorLog(expup.ToString(), expup.Message, "HandlePrevFileTransportStatus", "frmDocDetails", "Document");
                            }                             
                            // Dropping every cached transport row for the document, of any
                            // operation type, makes a later ValidateTransportStatus call return 1
                            // for it.
                            if (oTools.oDsDocTransportInfo != null && oTools.oDsDocTransportInfo.Tables.Count > 0 && oTools.oDsDocTransportInfo.Tables[0].Rows.Count > 0)
                            {
                                System.Data.DataRow[] drTransop = null;
                                // Select returns a snapshot array, so removing rows from the table
                                // inside the loop does not disturb the iteration over that array.
                                drTransop = oTools.oDsDocTransportInfo.Tables[0].Select("IDOC_ID = " + iDocID.ToString());
                                if (drTransop != null && drTransop.Length != 0)
                                {
                                    for (int i = 0; i < drTransop.Length; i++)
                                    {
                                        if (drTransop[i] != null)
                                            oTools.oDsDocTransportInfo.Tables[0].Rows.Remove(drTransop[i]);
                                        oTools.oDsDocTransportInfo.AcceptChanges();
                                    }
                                }
                            }
                         }
                        else
                        {
                            // Consent was given but there is no details row to clear, so this is
                            // reported as an error and the method returns -1.
                            sValidateMsg = "Failed to show document details.";
                            throw new Exception(sValidateMsg);
                        }

                        // After clearing, a confirmed check-out (2) may continue (1), while a
                        // confirmed undo (3) is finished because the clearing already did the
                        // undo, so the caller stops (0).
                        if (iValidateTransportStatus == 2)
                            retValue = 1;
                        else if (iValidateTransportStatus == 3)
                            retValue = 0;
                    }
                    else
                    {
                        // The user declined, so nothing is changed and the caller stops without an
                        // error text.
                        sErr_HandlePrevFileTransportStatus = String.Empty;
                        retValue = 0;
                    }
                }
            }
            catch (Exception exp)
            {
                // Every failure in this method, including the negative validation code, ends here
                // as -1 after logging.
                oTools.ErrorLog(exp.ToString(), exp.Message, "HandlePrevFileTransportStatus", "frmDocDetails", "Document");
                retValue = -1;
            }
            return retValue;
        }


        /// <summary>
        /// DSDocs.Tables[0] holds one row per candidate document and is both input and output:
        /// CAN_CHECKOUT, REASON and RESET_XREF are written back per row. The method returns 1 once
        /// the whole batch has been processed, even if some rows failed. It returns -1 with a
        /// warning box when an unexpected exception stops the batch, for example a failed schema
        /// fetch, a failed undo call or a non-numeric ICHK.
        /// </summary>
        public int CheckOut(ref System.Data.DataSet DSDocs, ref string sErr)
        {
            string sFileStatus = string.Empty;
            string sPath = "";
            string sDocNo = "";
            string sMachine = "";
            string sZipPath = "";
            string sOn = string.Empty;
            string sErr_UnZip = string.Empty;
            string sErr_CheckOut = string.Empty;
            int iErr = -1;
            int iToBeWatched = -1; 
            int iResRet = 0;
            int iReturn_UnZip = -1;
            int iProcessID = 0;
            DataSet _DSUserRevSeriesDetails = new DataSet();
            DataSet _DSRevSeriesDetails = new DataSet();
            DataSet _DScopyBulkInputOutput = null;
            DataSet _DSUNDO_CheckOutBulkInputOutput = null;
            DataSet _DSCheckOutOutput = new DataSet();
            DataRow drNewRow = null;
            int iRetRevDetails;
            int iRetRevDetails1;
            int iFileComposition = 0;
            string sErrMsg = string.Empty;
            DataRow[] drNucErr = null;
            Shared.NucleusEnumerators.ReturnCode_Nucleus iRetVal;
            // A separate DocumentTools instance on the same oTools is used for copying external
            // links. bulkUserApplication handles extension changes and xref clearing during the
            // download phase.
            Document.DocumentTools objDocTools = new Document.DocumentTools(ref oTools);
            Utilities.DocumentTools bulkUserApplication = new Utilities.DocumentTools(ref oTools);
            try
            {

                // The security object is created only once and is kept across calls.
                if ((Object)oCsecurity == null)
                    oCsecurity = new WSecurity.CSecurity(ref oTools);

                bSecurity = false;

                // RESET_XREF carries the Copy_ExternalLinks result from validation to the download
                // loop, where a value of 2 triggers ClearXrefPath.
                if (!DSDocs.Tables[0].Columns.Contains("RESET_XREF"))
                    DSDocs.Tables[0].Columns.Add("RESET_XREF", typeof(int));

                // The machine name is written to the MAC_ID of each request row and to COUT_MCID
                // on success.
                sMachine = SystemInformation.ComputerName;

                Nucleus_GateWay.cDocument cDocument = new Nucleus_GateWay.cDocument(ref oTools);
                
                // Fetches the empty bulkCheckout request/response schema. INPUT_MAIN in this
                // DataSet collects one row per document that passes the local checks.
                iRetVal = cDocument.GetSchema_Document(Shared.NucleusEnumerators.Document.Operations.bulkCheckout, ref _DScopyBulkInputOutput, ref sErr_CheckOut);
                if (iRetVal != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new Exception(sErr_CheckOut);
                }

                cDocument = new Nucleus_GateWay.cDocument(ref oTools);
                DataSet Ds_UserCheckoutPrereqInput = new DataSet();
                
                DataRow[] drCheckoutGeneralPrereq = null;
                DataRow[] drCheckoutUserDetails = null;

                if (DSDocs != null && DSDocs.Tables.Count > 0 && DSDocs.Tables[0].Rows.Count > 0)
                {
                    string sErr_CheckoutPrerequisites = string.Empty;
                    // The prerequisite schema is filled and then extended with one INPUT_MAIN row
                    // per DSDocs row. PROCESS_ID counts from 1 in table order, so the third
                    // document gets 3.
                    cDocument.GetSchemaCheckoutPrerequisites(ref Ds_UserCheckoutPrereqInput, ref sErr_CheckoutPrerequisites);
                    
                    DataRow drNew = null;                    

                    for (int i = 0; i < DSDocs.Tables[0].Rows.Count; i++)
                    {
                        drNew = Ds_UserCheckoutPrereqInput.Tables["INPUT_MAIN"].NewRow();
                        drNew["IDOC_ID"] = DSDocs.Tables[0].Rows[i]["IDOC_ID"];
                        drNew["PROCESS_ID"] = (i + 1);
                        Ds_UserCheckoutPrereqInput.Tables["INPUT_MAIN"].Rows.Add(drNew);
                    }                    

                    // The prerequisite results are read later from the second table (Tables[1]),
                    // matched by IDOC_ID, to get REVISION_REQUIRED and USER_REVISION_REQUIRED. The
                    // return code and error text of this call are not checked.
                    cDocument.CheckoutPrerequisites(ref Ds_UserCheckoutPrereqInput, ref sErr_CheckoutPrerequisites);
                }
                drCheckoutGeneralPrereq = null;
                drCheckoutUserDetails = null;
                _DSUserRevSeriesDetails = new DataSet();
                _DSRevSeriesDetails = new DataSet();
                iRetRevDetails = -1;
                iRetRevDetails1 = -1;
                string sErr_GetRevisionSeriesDetailsForDocuments = string.Empty;


                // Per-document validation. Each rejection sets CAN_CHECKOUT 0 with a REASON and
                // adds no request row. Only rows that end with CAN_CHECKOUT 1 are added to
                // INPUT_MAIN.
                foreach (DataRow oDr in DSDocs.Tables[0].Rows)
                {
                    drNewRow = null;
                    // FILE_COMPOSITION 1 marks a folder that travels as a zip, and 0 marks a
                    // single file. A blank or non-numeric value parses to 0.
                    int.TryParse(oDr["FILE_COMPOSITION"].ToString(), out iFileComposition);

                    ////Document is not selected from the grid
                    if (oDr["ICHK"].ToString().Length > 0 && (Convert.ToInt16(oDr["ICHK"].ToString().Trim()) == 0))
                    {
                        // An empty ICHK is not treated as unselected; only a numeric 0 skips the
                        // row.
                        oDr["CAN_CHECKOUT"] = 0;
                        oDr["REASON"] = "Document is not selected for 'Check Out' ";
                        DSDocs.AcceptChanges();
                        continue;
                    }

                    if (iFileComposition == 1)
                    {
                        // For a folder, COUT_PATH is the target folder itself, so either a folder
                        // or a file of that exact name already existing at that path rejects the
                        // row.
                        string sCheckoutPath = oDr["COUT_PATH"].ToString();

                        //// first point when check out folder
                        if (System.IO.Directory.Exists(sCheckoutPath))
                        {
                            oDr["CAN_CHECKOUT"] = 0;
                            oDr["REASON"] = "The check out path you have selected already contains a folder with the same name.Please select another location ";
                            DSDocs.AcceptChanges();
                            continue;
                        }

                        ////Second Point When Check out  File
                        System.IO.FileInfo fileInfo = new System.IO.FileInfo(sCheckoutPath);
                        if (fileInfo.Exists)
                        {
                            oDr["CAN_CHECKOUT"] = 0;
                            oDr["REASON"] = "The check out path you have selected already contains a file with the same name.Please select another location ";
                            DSDocs.AcceptChanges();
                            continue;
                        }
                    }

                    Workflow.cWorkFlow objWorkflow = new Workflow.cWorkFlow(ref oTools);
                    FileManager.FileManager objFileManager = new FileManager.FileManager(ref oTools);
                    sErrMsg = string.Empty;
                    int iRes;
                    // A return of -1 refuses this document with the text CheckEditReleasedTransSec
                    // puts into sErrMsg.
                    iRes = CheckEditReleasedTransSec(Convert.ToInt32(oDr["IDOC_ID"].ToString()), ref sErrMsg);
                    if (iRes == -1)
                    {
                        oDr["REASON"] = sErrMsg;
                        oDr["CAN_CHECKOUT"] = 0;
                        DSDocs.AcceptChanges();
                    }
                    else
                    {
                        int iFileID = -1;
                        iFileID = Convert.ToInt32(oDr["FILE_ID"].ToString());
                                                
                        sDocNo = oDr["ORIGINAL_F_NAME"].ToString();
                        sMachine = SystemInformation.ComputerName;
                        // sPath is the parent directory of COUT_PATH. For example,
                        // C:\Work\Plan.dwg gives C:\Work. A blank COUT_PATH gives an empty string,
                        // which leads to the "specify a path" reason.
                        sPath = string.IsNullOrWhiteSpace(oDr["COUT_PATH"].ToString()) ? string.Empty : System.IO.Path.GetDirectoryName(oDr["COUT_PATH"].ToString());
                        if (string.IsNullOrEmpty(sPath))
                        {
                            oDr["CAN_CHECKOUT"] = 0;
                            oDr["REASON"] = "Please specify a check out path";
                            DSDocs.AcceptChanges();
                        }
                        else
                        {
                            // CAN_CHECKOUT is set optimistically here and is reset to 0 by any
                            // later check that fails.
                            oDr["CAN_CHECKOUT"] = 1;
                            ////Check if the directory path exists
                            if (!System.IO.Directory.Exists(sPath))
                            {
                                oDr["CAN_CHECKOUT"] = 0;
                                oDr["REASON"] = "The specified directory not found.";
                                DSDocs.AcceptChanges();
                            }
                            else
                            {
                                //If the document exist in the same folder as that of the document to be checked out 
                                if (System.IO.File.Exists(oDr["COUT_PATH"].ToString()))
                                {
                                    // An existing target file that can be written (possibly after
                                    // its read-only flag is handled) may be overwritten if the
                                    // user agrees. If it cannot be written, it is treated as open
                                    // in an editor and the row is refused.
                                    if (this.oTools.CanWriteForReadOnly(oDr["COUT_PATH"].ToString(), ref sErr))
                                    {
                                        Utilities.DocumentTools docsDocTool = new Utilities.DocumentTools(ref oTools);
                                        // Any answer other than 1 from the overwrite prompt keeps
                                        // the local file and refuses this document.
                                        if (docsDocTool.PromptOnOverWrite() != 1)
                                        {
                                            oDr["CAN_CHECKOUT"] = 0;
                                            oDr["REASON"] = "A file with same name exists in the specified location";
                                            DSDocs.AcceptChanges();
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        oDr["CAN_CHECKOUT"] = 0;
                                        oDr["REASON"] = "A file with same name exists in the specified path and is opened in your editor.  Please close the file and try again";
                                        DSDocs.AcceptChanges();
                                        continue;
                                    }
                                }
                                ///get server date
                                iErr = this.oTools.GetDate(ref sOn, ref sErr);
                                if (iErr != 1)
                                {

                                    oDr["REASON"] = "Failed to get server date.";
                                    oDr["CAN_CHECKOUT"] = 0;
                                    DSDocs.AcceptChanges();
                                }
                                else
                                {
                                    // The date is normalised to yyyy/MM/dd HH:mm with the en-US
                                    // culture, so the stored text does not depend on the client's
                                    // regional settings.
                                    sOn = System.Convert.ToDateTime(sOn).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                    sZipPath = oDr["COUT_PATH"].ToString();

                                    // Linked external files are copied into the check-out
                                    // directory before the main file. A result of 0 or less
                                    // refuses the row with the error text, flattened to one line.
                                    // A positive result is kept in RESET_XREF.
                                    iErr = objDocTools.Copy_ExternalLinks(Convert.ToInt32(oDr["IDOC_ID"]), System.Type.Missing, -1, System.IO.Path.GetDirectoryName(sZipPath), DocumentTools.CopyPurpose.Checkout, true, ref sErr);

                                    if (iErr <= 0)
                                    {
                                        oDr["CAN_CHECKOUT"] = 0;
                                        oDr["REASON"] = sErr.ToString().Replace("\n", "");
                                        DSDocs.AcceptChanges();
                                        continue;
                                    }

                                    oDr["CAN_CHECKOUT"] = 1;
                                    oDr["RESET_XREF"] = iErr;

                                    // Rows flagged TO_BE_WATCHED get an entry in a per-user XML
                                    // file under LocalUserAppDataPath, which is read, extended and
                                    // written back in full for each such row.
                                    int.TryParse(oDr["TO_BE_WATCHED"].ToString(), out iToBeWatched);

                                    if (iToBeWatched == 1)
                                    {
                                        DataSet oDscheckoutFileInformation = new DataSet();
                                        DataRow oDrFileInfo;
                                        string sFileInfo = String.Empty;
                                        sFileInfo = System.IO.Path.Combine(oTools.LocalUserAppDataPath, "WrenchFileWatcher.xml");

                                        if (System.IO.File.Exists(sFileInfo))
                                        {
                                            // An existing file is loaded as it is, so earlier
                                            // entries are kept and the new row is appended after
                                            // them.
                                            oDscheckoutFileInformation.ReadXml(sFileInfo);
                                        }

                                        // When the file is missing or has no tables, a FILE_INFO
                                        // table with the seven columns is built so that the row
                                        // below has columns to fill.
                                        if (oDscheckoutFileInformation == null || oDscheckoutFileInformation.Tables.Count < 1)
                                        {
                                            System.Data.DataTable tbl = new System.Data.DataTable();
                                            tbl.TableName = "FILE_INFO";
                                            oDscheckoutFileInformation.Tables.Add(tbl);

                                            if (!oDscheckoutFileInformation.Tables["FILE_INFO"].Columns.Contains("FILE_PATH"))
                                                oDscheckoutFileInformation.Tables["FILE_INFO"].Columns.Add("FILE_PATH", typeof(System.String));

                                            if (!oDscheckoutFileInformation.Tables["FILE_INFO"].Columns.Contains("FILE_NAME"))
                                                oDscheckoutFileInformation.Tables["FILE_INFO"].Columns.Add("FILE_NAME", typeof(System.String));

                                            if (!oDscheckoutFileInformation.Tables["FILE_INFO"].Columns.Contains("CHECKOUT_PATH"))
                                                oDscheckoutFileInformation.Tables["FILE_INFO"].Columns.Add("CHECKOUT_PATH", typeof(System.String));

                                            if (!oDscheckoutFileInformation.Tables["FILE_INFO"].Columns.Contains("SERVER_URL"))
                                                oDscheckoutFileInformation.Tables["FILE_INFO"].Columns.Add("SERVER_URL", typeof(System.String));

                                            if (!oDscheckoutFileInformation.Tables["FILE_INFO"].Columns.Contains("SERVER_ID"))
                                                oDscheckoutFileInformation.Tables["FILE_INFO"].Columns.Add("SERVER_ID", typeof(System.Int32));

                                            if (!oDscheckoutFileInformation.Tables["FILE_INFO"].Columns.Contains("FILE_ID"))
                                                oDscheckoutFileInformation.Tables["FILE_INFO"].Columns.Add("FILE_ID", typeof(System.Int32));

                                            if (!oDscheckoutFileInformation.Tables["FILE_INFO"].Columns.Contains("COUT_BY"))
                                                oDscheckoutFileInformation.Tables["FILE_INFO"].Columns.Add("COUT_BY", typeof(System.String));

                                        }
                                        if (oDscheckoutFileInformation != null && oDscheckoutFileInformation.Tables.Count > 0)
                                        {
                                            // The existing-file branch assumes the XML already
                                            // holds a FILE_INFO table, because the row is created
                                            // from that table by name.
                                            oDrFileInfo = oDscheckoutFileInformation.Tables["FILE_INFO"].NewRow();

                                            oDrFileInfo["FILE_PATH"] = oDr["COUT_PATH"].ToString();
                                            oDrFileInfo["FILE_NAME"] = oDr["ORIGINAL_F_NAME"].ToString();
                                            oDrFileInfo["CHECKOUT_PATH"] = oDr["COUT_PATH"].ToString();
                                            oDrFileInfo["SERVER_URL"] = this.oTools.ServerURL;
                                            oDrFileInfo["SERVER_ID"] = this.oTools.ServerID;
                                            oDrFileInfo["FILE_ID"] = Convert.ToInt32(oDr["FILE_ID"].ToString());

                                            oDrFileInfo["COUT_BY"] = oTools.CompileSQL(oTools.LoginName);

                                            oDscheckoutFileInformation.Tables["FILE_INFO"].Rows.Add(oDrFileInfo);

                                            // The whole DataSet is written back, replacing the
                                            // file on disk with all entries including the new one.
                                            oDscheckoutFileInformation.WriteXml(sFileInfo);
                                            oDscheckoutFileInformation = null;
                                            oDrFileInfo = null;
                                        }
                                    }

                                    // Only rows still marked 1 after all the checks above are sent
                                    // to the gateway.
                                    if (oDr["CAN_CHECKOUT"].ToString().Equals("1"))
                                    {
                                        // iProcessID numbers only the accepted rows. For example,
                                        // if the 1st and 3rd documents pass, they get 1 and 2,
                                        // which differs from the prerequisite numbering.
                                        iProcessID = iProcessID + 1;
                                        drNewRow = _DScopyBulkInputOutput.Tables["INPUT_MAIN"].NewRow();
                                        drNewRow["PROCESS_ID"] = iProcessID;
                                        drNewRow["FILE_ID"] = oDr["FILE_ID"];
                                        drNewRow["MAC_ID"] = sMachine;
                                        drNewRow["COUT_PATH"] = oDr["COUT_PATH"];
                                        drNewRow["COUT_COMMENT"] = oDr["COUT_COMMENT"];

                                        // Revision fields are filled only when the prerequisite
                                        // call produced input rows. Otherwise the request row goes
                                        // out without them.
                                        if (Ds_UserCheckoutPrereqInput != null && Ds_UserCheckoutPrereqInput.Tables.Count > 0 && Ds_UserCheckoutPrereqInput.Tables[0].Rows.Count > 0)
                                        {
                                            drCheckoutGeneralPrereq = null;
                                            drCheckoutUserDetails = null;
                                            // Prerequisite results are matched by IDOC_ID, and
                                            // only the first matching row is used.
                                            if (Ds_UserCheckoutPrereqInput.Tables.Count > 1 && Ds_UserCheckoutPrereqInput.Tables[1].Rows.Count > 0)
                                                drCheckoutUserDetails = Ds_UserCheckoutPrereqInput.Tables[1].Select("IDOC_ID=" + oDr["IDOC_ID"]?.ToString());

                                            // A blank or null REVISION_REQUIRED is sent as 0. If
                                            // no prerequisite row matched, 0 is sent as well.
                                            if (drCheckoutUserDetails == null || drCheckoutUserDetails.Length == 0 || drCheckoutUserDetails[0]["REVISION_REQUIRED"] == System.DBNull.Value || drCheckoutUserDetails[0]["REVISION_REQUIRED"].ToString() == "")
                                                drNewRow["REV_REQUIRED"] = 0;
                                            else
                                                drNewRow["REV_REQUIRED"] = drCheckoutUserDetails[0]["REVISION_REQUIRED"];

                                            // The current revision indexes come from the first
                                            // DSDocs row with the same IDOC_ID, which is oDr
                                            // itself unless the batch repeats a document.
                                            if (DSDocs != null && DSDocs.Tables.Count > 0 && DSDocs.Tables[0].Rows.Count > 0)
                                                drCheckoutGeneralPrereq = DSDocs.Tables[0].Select("IDOC_ID=" + oDr["IDOC_ID"]?.ToString());

                                            if (drCheckoutGeneralPrereq != null && drCheckoutGeneralPrereq.Length != 0)
                                            {
                                                DataRow[] drCheckedout = null;
                                                int iNextRevIndex;
                                                // A DBNull series id turns into an empty string, so
                                                // TryParse yields 0. The lookup then runs with
                                                // series id 0.
                                                int.TryParse(oDr["USER_REV_SERIES_ID"] != null ? oDr["USER_REV_SERIES_ID"].ToString() : "-1", out iRetRevDetails);
                                                GetRevisionSeriesDetailsForDocument(iRetRevDetails, ref _DSUserRevSeriesDetails, ref sErr_GetRevisionSeriesDetailsForDocuments);

                                                if (_DSUserRevSeriesDetails != null && _DSUserRevSeriesDetails.Tables.Count > 0 && _DSUserRevSeriesDetails.Tables[0].Rows.Count > 0)
                                                {
                                                    if (drCheckoutUserDetails != null && drCheckoutUserDetails.Length != 0 && drCheckoutUserDetails[0]["USER_REVISION_REQUIRED"] != System.DBNull.Value && drCheckoutUserDetails[0]["USER_REVISION_REQUIRED"].ToString() == "1")
                                                    {
                                                        // When a new user revision is required, the next
                                                        // index is the current one plus 1. For example,
                                                        // USER_REV_NO_INDEX 3 looks up INTERNAL_REV_NO '4'.
                                                        // Otherwise the current index itself is looked up. A
                                                        // non-numeric index parses to 0 and looks up '1'.
                                                        int.TryParse(drCheckoutGeneralPrereq[0]["USER_REV_NO_INDEX"]?.ToString(), out iNextRevIndex);
                                                        drCheckedout = _DSUserRevSeriesDetails.Tables[0].Select("INTERNAL_REV_NO = '" + (iNextRevIndex + 1).ToString() + "'");
                                                    }
                                                    else
                                                        drCheckedout = _DSUserRevSeriesDetails.Tables[0].Select("INTERNAL_REV_NO = '" + drCheckoutGeneralPrereq[0]["USER_REV_NO_INDEX"]?.ToString() + "'");
                                                }
                                                // The matching series entry supplies both the
                                                // displayed value (EXTERNAL_REV_NO) and the index
                                                // (INTERNAL_REV_NO). With no match, the user
                                                // revision fields stay unset.
                                                if (drCheckedout != null && drCheckedout.Length != 0)
                                                {
                                                    drNewRow["USER_REV_NO_VALUE"] = drCheckedout[0]["EXTERNAL_REV_NO"];
                                                    drNewRow["USER_REV_NO_INDEX"] = drCheckedout[0]["INTERNAL_REV_NO"];
                                                }
                                                drCheckedout = null;

                                                // The main revision series follows the same steps as
                                                // the user series, driven by REVISION_REQUIRED and
                                                // REV_NO_INDEX.
                                                int.TryParse(oDr["REV_SERIES_ID"] != null ? oDr["REV_SERIES_ID"].ToString() : "-1", out iRetRevDetails1);
                                                GetRevisionSeriesDetailsForDocument(iRetRevDetails1, ref _DSRevSeriesDetails, ref sErr_GetRevisionSeriesDetailsForDocuments);

                                                if (_DSRevSeriesDetails != null && _DSRevSeriesDetails.Tables.Count > 0 && _DSRevSeriesDetails.Tables[0].Rows.Count > 0)
                                                {
                                                    if (drCheckoutUserDetails != null && drCheckoutUserDetails.Length != 0 && drCheckoutUserDetails[0]["REVISION_REQUIRED"] != System.DBNull.Value && drCheckoutUserDetails[0]["REVISION_REQUIRED"].ToString() == "1")
                                                    {
                                                        int.TryParse(drCheckoutGeneralPrereq[0]["REV_NO_INDEX"]?.ToString(), out iNextRevIndex);
                                                        drCheckedout = _DSRevSeriesDetails.Tables[0].Select("INTERNAL_REV_NO = '" + (iNextRevIndex + 1).ToString() + "'");
                                                    }
                                                    else
                                                        drCheckedout = _DSRevSeriesDetails.Tables[0].Select("INTERNAL_REV_NO = '" + drCheckoutGeneralPrereq[0]["REV_NO_INDEX"]?.ToString() + "'");
                                                }
                                                if (drCheckedout != null && drCheckedout.Length != 0)
                                                {
                                                    drNewRow["REV_NO_VALUE"] = drCheckedout[0]["EXTERNAL_REV_NO"];
                                                    drNewRow["REV_NO_INDEX"] = drCheckedout[0]["INTERNAL_REV_NO"];
                                                }

                                            }
                                        }

                                        // AcceptChanges after each add leaves the request rows in
                                        // the Unchanged state before they are passed to the
                                        // gateway.
                                        _DScopyBulkInputOutput.Tables["INPUT_MAIN"].Rows.Add(drNewRow);
                                        _DScopyBulkInputOutput.AcceptChanges();
                                    }
                                }
                            }
                        }
                    }
                }
                // The gateway is called only when at least one document passed local validation.
                if (_DScopyBulkInputOutput.Tables["INPUT_MAIN"].Rows.Count > 0)
                {
                    // A failed bulk call does not abort the batch. Per-row results are read from
                    // _PROCESS_STATUS_ and _NUCLEUS_ERROR_MESSAGE_ in INPUT_MAIN, which the
                    // gateway fills in.
                    if (cDocument.CheckOut(ref _DScopyBulkInputOutput, ref _DSCheckOutOutput, ref sErr_CheckOut) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        drNucErr = null;
                        // Rows with status -1 were rejected by the server, and their message is
                        // copied onto the DSDocs row with the same FILE_ID.
                        drNucErr = _DScopyBulkInputOutput.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = -1");
                        if (drNucErr != null && drNucErr.Length != 0)
                        {
                            for (int j = 0; j < drNucErr.Length; j++)
                            {
                                drCheckoutUserDetails = null;
                                drCheckoutUserDetails = DSDocs.Tables[0].Select("FILE_ID = " + drNucErr[j]["FILE_ID"]);
                                if (drCheckoutUserDetails != null && drCheckoutUserDetails.Length != 0)
                                {
                                    drCheckoutUserDetails[0]["REASON"] = drNucErr[j]["_NUCLEUS_ERROR_MESSAGE_"];
                                    drCheckoutUserDetails[0]["CAN_CHECKOUT"] = 0;
                                }

                            }
                        }
                    }
                }


                // With no request rows, INPUT_MAIN is emptied of its schema and becomes a plain
                // copy of the DSDocs table. It then has no _PROCESS_STATUS_ column, so the result
                // and download steps below do nothing.
                if (_DScopyBulkInputOutput.Tables["INPUT_MAIN"].Rows.Count == 0)
                {
                    _DScopyBulkInputOutput.Tables["INPUT_MAIN"].Constraints.Clear();
                    _DScopyBulkInputOutput.Tables["INPUT_MAIN"].Columns.Clear();
                    _DScopyBulkInputOutput.Tables["INPUT_MAIN"].Merge(DSDocs.Tables[0]);
                }
                else
                {
                    _DScopyBulkInputOutput.Tables["INPUT_MAIN"].Constraints.Clear();
                    // A FILE_ID primary key makes Merge combine each DSDocs row with its request
                    // row. The request row thereby gains columns such as IDOC_ID, FILE_URL,
                    // FILE_COMPOSITION and RESET_XREF needed by the download loop, and DSDocs rows
                    // with no request row are added as new rows.
                    _DScopyBulkInputOutput.Tables["INPUT_MAIN"].PrimaryKey = new DataColumn[] { _DScopyBulkInputOutput.Tables["INPUT_MAIN"].Columns["FILE_ID"] };
                    try
                    {
                        // Merge errors are swallowed, so the steps below work with whatever the
                        // merge produced.
                        _DScopyBulkInputOutput.Tables["INPUT_MAIN"].Merge(DSDocs.Tables[0]);
                    }
                    catch { }
                }

                DataRow[] dRows = null;
                // dRows holds the rows whose status is not -1. These are the rows the download
                // loop works on.
                if ((_DScopyBulkInputOutput.Tables["INPUT_MAIN"].Columns.Contains("_PROCESS_STATUS_")))
                {
                    dRows = _DScopyBulkInputOutput.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> -1");
                }
                if (_DScopyBulkInputOutput.Tables["INPUT_MAIN"].Columns.Contains("_PROCESS_STATUS_"))
                {
                    // Rows whose status is anything but 1 are reported as failed on every DSDocs
                    // row with the same IDOC_ID, with the gateway message as the reason.
                    DataRow[] drErrorDocs = _DScopyBulkInputOutput.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> 1");
                    int iIDOC_ID = -1;
                    int iDSDocs_IDOC_ID = -1;

                    if (drErrorDocs != null && drErrorDocs.Length != 0)
                    {
                        for (int index_ErrDoc = 0; index_ErrDoc < drErrorDocs.Length; index_ErrDoc++)
                        {
                            // Both ids go through TryParse, so a blank IDOC_ID becomes 0 on either
                            // side.
                            int.TryParse(drErrorDocs[index_ErrDoc]["IDOC_ID"].ToString(), out iIDOC_ID);
                            for (int j = 0; j < DSDocs.Tables[0].Rows.Count; j++)
                            {
                                int.TryParse(DSDocs.Tables[0].Rows[j]["IDOC_ID"].ToString(), out iDSDocs_IDOC_ID);
                                if (iIDOC_ID == iDSDocs_IDOC_ID)
                                {
                                    DSDocs.Tables[0].Rows[j]["CAN_CHECKOUT"] = 0;
                                    DSDocs.Tables[0].Rows[j]["REASON"] = drErrorDocs[index_ErrDoc]["_NUCLEUS_ERROR_MESSAGE_"].ToString();
                                    DSDocs.AcceptChanges();
                                }
                            }


                        }
                    }
                }

                // Download phase. Any row that fails here is set to CAN_CHECKOUT 2, because the
                // server already holds it as checked out, and the server check-out is undone after
                // the loop.
                if (dRows != null && dRows.Length != 0)
                {
                    Nucleus_GateWay.cFileManager objnFileManager = new Nucleus_GateWay.cFileManager(ref oTools);
                    for (int i = 0; i < dRows.Length; i++)
                    {
                        sZipPath = "";
                        sFileStatus = "";
                        sErr_UnZip = "";

                        int.TryParse(dRows[i]["FILE_COMPOSITION"].ToString(), out iFileComposition);

                        // FILE_URL is the download source and COUT_PATH the local target.
                        sFileStatus = dRows[i]["FILE_URL"].ToString();
                        sZipPath = dRows[i]["COUT_PATH"].ToString();

                        // A folder downloads as an archive: C:\Work\Plans becomes
                        // C:\Work\Plans.zip, and a path already ending in .zip is kept.
                        if (iFileComposition == 1)
                        {
                            if (!sZipPath.EndsWith(".zip"))
                                sZipPath = sZipPath + ".zip";
                        }
                        int iFileID = 0;
                        int.TryParse(dRows[i]["FILE_ID"].ToString(), out iFileID);

                        // For a single file, ChangeExtension_ExistingFile deals with a file
                        // already at the target. Any error text it returns stops this row before
                        // the download.
                        if (iFileComposition == 0)
                        {
                            sErrMsg = string.Empty;
                            // A single-file target is only checked for an error message here,
                            // while the return value is not used.
                            bulkUserApplication.ChangeExtension_ExistingFile(sZipPath, ref sErrMsg);
                            if (sErrMsg.Length > 0)
                            {
                                dRows[i]["CAN_CHECKOUT"] = 2;
                                dRows[i]["REASON"] = sErrMsg.ToString();
                                DSDocs.AcceptChanges();
                                continue;
                            }

                        }

                        // DownloadFile must return 1. On failure the reason is written both to the
                        // merged row and to the DSDocs row found by FILE_ID, because the undo step
                        // below reads the merged row.
                        if (objnFileManager.DownloadFile(sFileStatus, sZipPath, ref sErr_CheckOut, iFileID, null) != 1)
                        {
                            drNucErr = null;
                            dRows[i]["REASON"] = sErr_CheckOut;
                            dRows[i]["CAN_CHECKOUT"] = 2;
                            drNucErr = DSDocs.Tables[0].Select("FILE_ID = " + dRows[i]["FILE_ID"]);
                            if (drNucErr != null && drNucErr.Length != 0)
                            {
                                drNucErr[0]["REASON"] = sErr_CheckOut;
                                drNucErr[0]["CAN_CHECKOUT"] = 2;
                            }
                            continue;
                        }
                        else
                        {
                            // Unzipping needs a new, empty folder. Deriving it: C:\Work\Plans.zip
                            // minus its last four characters gives C:\Work\Plans.
                            if (iFileComposition == 1)
                            {
                                #region "Unzip Path"
                                string sUnzipPath = string.Empty;
                                sUnzipPath = sZipPath;
                                if (sZipPath.EndsWith(".zip"))
                                {
                                    sUnzipPath = sUnzipPath.Remove(sZipPath.Length - 4);// sZipPath - ".zip"
                                }
                                ////check if the folder with same name exist in the checkout  path
                                if (!System.IO.Directory.Exists(sUnzipPath))
                                {
                                    // If a folder appeared at that path after validation, the row
                                    // fails with 2 instead of unzipping into it.
                                    System.IO.Directory.CreateDirectory(sUnzipPath);
                                }
                                else
                                {
                                    dRows[i]["REASON"] = "The check out path you have selected already contains a folder with the same name.Please select another location.";
                                    dRows[i]["CAN_CHECKOUT"] = 2;
                                    DSDocs.AcceptChanges();
                                    continue;
                                }

                                try
                                {
                                    // A non-empty error text counts as failure whatever the return
                                    // code is. iReturn_UnZip itself is not checked.
                                    iReturn_UnZip = oTools.UnZipFolder(sZipPath, System.IO.Path.GetFullPath(sUnzipPath), ref sErr_UnZip);
                                    if (sErr_UnZip != string.Empty)
                                    {
                                        dRows[i]["REASON"] = sErr_UnZip;
                                        dRows[i]["CAN_CHECKOUT"] = 2;
                                        DSDocs.AcceptChanges();
                                        continue;
                                    }
                                }
                                catch (Exception expUnzip)
                                {
                                    // A failure to load an assembly during unzip gets a fixed
                                    // message about a missing client prerequisite. Other
                                    // exceptions pass their own message.
                                    if (expUnzip.Message.Contains("Could not load file or assembly"))
                                        dRows[i]["REASON"] = "Not able to perform the operation. To perform this operation  \"J#\" is a prerequisite in the client machine. Please install and try again. Note: Visit www.microsoft.com for downloading it online.";
                                    else
                                        dRows[i]["REASON"] = expUnzip.Message;

                                    dRows[i]["CAN_CHECKOUT"] = 2;
                                    DSDocs.AcceptChanges();
                                    continue;
                                }

                                // After a successful unzip the archive is deleted, and from here
                                // on sZipPath names the unzipped folder, which is stored as
                                // COUT_PATH.
                                System.IO.FileInfo FileInfo = new System.IO.FileInfo(sZipPath);
                                if (FileInfo.Exists)
                                {
                                    FileInfo.Delete();
                                }
                                sZipPath = sUnzipPath;
                                #endregion
                            }

                            #region "For ODMA|NonCachePath"

                            // RESET_XREF 2, carried over from Copy_ExternalLinks, means reference
                            // paths in the checked-out copy must be cleared. ClearXrefPath must
                            // return 1, or the row fails with message M_6083.
                            int.TryParse(dRows[i]["RESET_XREF"].ToString(), out iResRet);
                            if (iResRet == 2)
                            {
                                int iIdocID = 0;
                                int.TryParse(dRows[i]["IDOC_ID"].ToString(), out iIdocID);
                                if (bulkUserApplication.ClearXrefPath(sZipPath, iIdocID) != 1)
                                {
                                    dRows[i]["CAN_CHECKOUT"] = 2;
                                    dRows[i]["REASON"] = WMsg.MsgManager.GetMessage("M_6083");
                                    DSDocs.AcceptChanges();
                                    continue;
                                }
                            }
                            #endregion

                            // The success values are written to the merged INPUT_MAIN row, and the
                            // caller's DSDocs is refreshed through Refresh_CheckOutStatus below.
                            dRows[i]["CAN_CHECKOUT"] = 1;
                            dRows[i]["COUT_BY"] = this.oTools.LoginName;
                            dRows[i]["COUT_ON"] = sOn;
                            dRows[i]["COUT_MCID"] = sMachine;
                            dRows[i]["COUT_PATH"] = sZipPath;
                            // Reassigning the comment through ToString turns a DBNull comment into
                            // an empty string.
                            dRows[i]["COUT_COMMENT"] = dRows[i]["COUT_COMMENT"].ToString();
                        }
                    }
                    drNucErr = null;
                    // Rows marked 2 are checked out on the server but missing locally, so they are
                    // collected for a bulk undo so that the server state matches the files on
                    // disk.
                    drNucErr = _DScopyBulkInputOutput.Tables["INPUT_MAIN"].Select("CAN_CHECKOUT = 2");
                    if (drNucErr != null && drNucErr.Length != 0)
                    {
                        // A failed schema fetch or a failed undo call throws, which ends the
                        // method with -1 and a warning box even though other rows may have
                        // succeeded.
                        iRetVal = cDocument.GetSchema_Document(Shared.NucleusEnumerators.Document.Operations.bulkUndoCheckOut, ref _DSUNDO_CheckOutBulkInputOutput, ref sErr_CheckOut);
                        if (iRetVal != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                        {
                            throw new Exception(sErr_CheckOut);
                        }
                        for (int j = 0; j < drNucErr.Length; j++)
                        {
                            drCheckoutUserDetails = DSDocs.Tables[0].Select("FILE_ID = " + drNucErr[j]["FILE_ID"]);
                            if (drCheckoutUserDetails != null && drCheckoutUserDetails.Length != 0)
                            {
                                drCheckoutUserDetails[0]["REASON"] = drNucErr[j]["REASON"];
                                drCheckoutUserDetails[0]["CAN_CHECKOUT"] = 2;
                            }
                            // Undo request rows are numbered from 1 in the order of the failed
                            // rows and carry only the FILE_ID.
                            drNewRow = _DSUNDO_CheckOutBulkInputOutput.Tables["INPUT_MAIN"].NewRow();
                            drNewRow["PROCESS_ID"] = j + 1;
                            drNewRow["FILE_ID"] = drNucErr[j]["FILE_ID"];
                            _DSUNDO_CheckOutBulkInputOutput.Tables["INPUT_MAIN"].Rows.Add(drNewRow);

                            _DSUNDO_CheckOutBulkInputOutput.AcceptChanges();
                        }

                        if (cDocument.UndoCheckOut(ref _DSUNDO_CheckOutBulkInputOutput, ref sErr_CheckOut) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                        {
                            throw new Exception(sErr_CheckOut);
                        }
                    }
                }

                // The check-out status on the caller's table is refreshed before reporting
                // success.
                oTools.Refresh_CheckOutStatus(DSDocs.Tables[0]);
                return 1;
            }
            catch (Exception exp)
            {
                // exp.ToString() always contains at least the exception type name, so in practice
                // the warning box is always shown.
                if (!exp.ToString().Equals(string.Empty))
                {
                    System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                // -1 only means the batch was stopped early. Per-row results written before the
                // exception stay in DSDocs.
                return -1;
            }
            finally
            {
            }
        }
    }
}
