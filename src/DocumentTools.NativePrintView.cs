/*
 * Prints and views stored documents from the desktop client. PrintInNativeApplication asks whether
 * to print natively and loads the rows for the given document IDs. It then runs a print-permission
 * check, letting the user drop denied documents or cancel, and resolves a printer per sheet size.
 * Each file is copied to the temp folder and printed, successes are logged and failures are listed
 * in a details dialog. View runs security, cache-setting and association lookups around
 * ViewDocuments, and may switch to an associated document. View sets the shared
 * Shared.Config.ShowPrintIconInAutovue flag and resets it in its finally block; bulk printing
 * toggles window buttons through EnableDisableButton.
 */
#region Using Directives
using System;
using System.Data;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Shared;
using static Shared.Enumerators;
using WMsg;
using Nucleus_GateWay;
using System.Text;
#endregion

namespace Document
{
    /// <summary>
    ///   Implements the document external methods.
    /// </summary> 
    public partial class DocumentTools : IDisposable
    {
        #region "Private Methods"

        /// <summary>
        /// Prints every document whose IDOC_ID is in oALDocIDs. It returns the ShowRememberMessage
        /// result when nothing changed, 1 on the early exits where nothing more is printed, -1 with
        /// sErr set when an exception is caught, and otherwise the last value stored in iRet.
        /// </summary>
        public int PrintInNativeApplication(System.Collections.ArrayList oALDocIDs, ref String sErr)
        {
            DataSet odsPrinters = new DataSet();
            bool bChanged = false;
            int iRet = -1;
            // A second instance of this class is used for the printer lookup and for toggling
            // buttons during a bulk print.
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
            Utilities.DocumentTools oUDTools = new Utilities.DocumentTools(ref oTools);
            FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
            // ocDoc collects a log row for each successfully printed document in odsLogOpsSchema,
            // and these rows are written once after the print loop.
            Nucleus_GateWay.cDocument ocDoc = new Nucleus_GateWay.cDocument(ref oTools);
            DataSet odsLogOpsSchema = new DataSet();
            try
            {
                // bChanged is filled by reference from the PrintNative remember-message dialog; a
                // negative result is turned into an exception so the catch block logs it and
                // returns -1.
                iRet = oUDTools.ShowRememberMessage(false, Shared.Enumerators.MessagesDialog.MessageType.PrintNative, ref bChanged);
                if (iRet < 0)
                    throw new Exception("Error Occurred");
                // When the dialog reports no change, the method returns here before any query or
                // print.
                if (!bChanged)
                    return iRet;

                DataRow odr;
                String[] sSQLs = null;
                int iDocID = 0;
                string sPrinterName = string.Empty;
                System.Text.StringBuilder osbSQL = new System.Text.StringBuilder();
                DataSet odsDocInfo = new DataSet();
                string sReturn = string.Empty;

                // The WHERE clause starts from a seed IDOC_ID of -999 so that every real ID can be
                // appended with OR; for IDs {12, 15} it ends with "= -999 OR DOC_INFO.IDOC_ID = 12
                // OR DOC_INFO.IDOC_ID = 15".
                osbSQL.Append("*, SELECT DOC_INFO.IDOC_ID, DOC_INFO.DOC_STATUS, DOC_INFO.FILE_ID, FILE_INDEX.ORIGINAL_F_NAME, " +
                   "DOC_INFO.DOC_NO, DOC_INFO.INT_REV_NO, DOC_INFO.VERSION_NO,DOC_INFO.DOC_DESCRIPTION, DOC_INFO.GENO_KEY, GENEALOGY.GENEALOGY_STRING , " +
                   "DOC_INFO.SHEET_SIZE ,DOC_INFO.NO_OF_SHEETS,DOC_INFO.SHEET_NO " +
                   "FROM DOC_INFO INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID " +
                   "LEFT OUTER JOIN GENEALOGY ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY Where DOC_INFO.IDOC_ID = " + (-999).ToString() + " ");

                for (int i = 0; i < oALDocIDs.Count; i++)
                {
                    // If an entry does not parse, TryParse sets iDocID to 0, so "OR
                    // DOC_INFO.IDOC_ID = 0" is appended for it.
                    int.TryParse(oALDocIDs[i].ToString().Trim(), out iDocID);
                    osbSQL.Append(" OR DOC_INFO.IDOC_ID = " + iDocID.ToString());
                }

                sSQLs = new string[] { osbSQL.ToString() };
                // GetData puts the result in table 0 of odsDocInfo. Any result other than 1 shows
                // a message and is rethrown, so the catch block returns -1.
                iRet = oTools.GetData(oTools.Native, sSQLs, ref odsDocInfo, ref sErr);
                if (iRet != 1)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1399"), 700027, true) + "" + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    throw new Exception(sErr);
                }

                if (odsDocInfo != null && odsDocInfo.Tables.Count > 0 && odsDocInfo.Tables[0].Rows.Count > 0)
                {
                    WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                    bool bPermission = false;

                    // The security check runs on a copy. The columns can then be renamed and
                    // removed while odsDocInfo keeps FILE_ID, ORIGINAL_F_NAME and IDOC_ID for
                    // printing.
                    DataSet odsClone = odsDocInfo.Copy();
                    if (odsClone.Tables[0].Columns.Contains("IDOC_ID"))
                    {
                        // The code below reads the rows by OBJECT_ID, so IDOC_ID is renamed before
                        // the check.
                        odsClone.Tables[0].Columns["IDOC_ID"].ColumnName = "OBJECT_ID";
                        odsClone.Tables[0].AcceptChanges();
                        // Keeps only DOC_NO, OBJECT_ID, GENEALOGY_STRING and DOC_DESCRIPTION.
                        // After each removal, iColumn is decremented because the remaining columns
                        // shift left into the freed index.
                        for (int iColumn = 0; iColumn < odsClone.Tables[0].Columns.Count; iColumn++)
                        {
                            if (odsClone.Tables[0].Columns[iColumn].ColumnName == "DOC_NO" || odsClone.Tables[0].Columns[iColumn].ColumnName == "OBJECT_ID"
                                || odsClone.Tables[0].Columns[iColumn].ColumnName == "GENEALOGY_STRING" || odsClone.Tables[0].Columns[iColumn].ColumnName == "DOC_DESCRIPTION")
                                continue;
                            odsClone.Tables[0].Columns.Remove(odsClone.Tables[0].Columns[iColumn]);
                            iColumn--;
                            odsClone.Tables[0].AcceptChanges();
                        }
                    }

                    DataSet odsError = null;
                    // odsClone is passed by reference. After the call its rows are read for
                    // OBJECT_PERMISSION and SEC_MESSAGE, and a row with OBJECT_PERMISSION 0 is
                    // treated as denied.
                    bPermission = oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, ref odsClone, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Print);
                    if (!bPermission)
                    {
                        if (odsClone != null && odsClone.Tables.Count > 0 && odsClone.Tables[0].Rows.Count > 0)
                        {

                            // find documents to rule out
                            DataRow[] odra = odsClone.Tables[0].Select("OBJECT_PERMISSION = 0");
                            string sMessage;

                            // When every row is denied, the first row's SEC_MESSAGE is shown and 1
                            // is returned without printing anything.
                            if (odra.Length == odsClone.Tables[0].Rows.Count)
                            {
                                sMessage = "Failed to print the document, as per the genealogy settings you do not have 'Print' permission in the document genealogy";
                                sMessage = odra[0]["SEC_MESSAGE"].ToString();
                                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                iRet = 1;
                                return iRet;
                            }
                            else
                            {
                                if (odra.Length != 0)
                                {
                                    // Clone copies only the schema, and Merge then adds just the
                                    // denied rows to it.
                                    odsError = odsClone.Clone();
                                    odsError.Merge(odra);
                                    odsError.AcceptChanges();
                                }
                            }


                            // Trims the error table to the four columns shown to the user, using
                            // the same decrement-after-remove pattern. Constraints are cleared
                            // first so a column that is part of a constraint can be removed, and a
                            // failed removal is ignored.
                            for (int j = 0; j < odsError.Tables[0].Columns.Count; j++)
                            {
                                if (odsError.Tables[0].Columns[j].ColumnName == "DOC_NO" || odsError.Tables[0].Columns[j].ColumnName == "DOC_DESCRIPTION"
                                    || odsError.Tables[0].Columns[j].ColumnName == "GENEALOGY_STRING" || odsError.Tables[0].Columns[j].ColumnName == "SEC_MESSAGE")
                                    continue;
                                if (odsError.Tables[0].Columns.Contains(odsError.Tables[0].Columns[j].ToString()))
                                {
                                    try
                                    {
                                        odsError.Tables[0].Constraints.Clear();
                                        odsError.Tables[0].Columns.Remove(odsError.Tables[0].Columns[j]);
                                        j--; odsError.Tables[0].AcceptChanges();
                                    }
                                    catch { }
                                }
                            }
                            // These renames set the column headers that the details dialog shows.
                            if (odsError.Tables[0].Columns.Contains("SEC_MESSAGE"))
                                odsError.Tables[0].Columns["SEC_MESSAGE"].ColumnName = "Error Message";
                            if (odsError.Tables[0].Columns.Contains("DOC_NO"))
                                odsError.Tables[0].Columns["DOC_NO"].ColumnName = "Document Number";
                            if (odsError.Tables[0].Columns.Contains("GENEALOGY_STRING"))
                                odsError.Tables[0].Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";
                            if (odsError.Tables[0].Columns.Contains("DOC_DESCRIPTION"))
                                odsError.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "Document Description";
                            odsError.Tables[0].AcceptChanges();

                            sReturn = "Failed to print few document;\n As per the genealogy settings you do not have 'Print' permission for those document genealogy .Do you continue with other documents? ";

                            // Lists the denied documents and asks whether to continue. Cancel
                            // returns 1, and any other result goes on with the permitted
                            // documents.
                            Utilities.frmMessageDetails oMsg = new Utilities.frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                            oMsg.sShowMessage = sReturn;
                            oMsg.UIFrom = "BulkPrint";
                            oMsg.oDsValues = odsError;
                            oMsg.ShowDialog();
                            if (oMsg.DialogResult == "Cancel")
                            {
                                iRet = 1;
                                return iRet;
                            }
                            string sIDS = string.Empty;
                            // Builds a comma list of denied OBJECT_IDs, for example "12,15", for
                            // the IN filter below. OBJECT_PERMISSION is checked for DBNull and
                            // empty text before Convert.ToInt16 is called.
                            foreach (DataRow oRow in odsClone.Tables[0].Rows)
                            {
                                if (oRow["OBJECT_PERMISSION"] != System.DBNull.Value && oRow["OBJECT_PERMISSION"].ToString().Length > 0 && Convert.ToInt16(oRow["OBJECT_PERMISSION"].ToString()) == 0)
                                {
                                    if (sIDS.Length == 0)
                                        sIDS = oRow["OBJECT_ID"].ToString();
                                    else
                                        sIDS = sIDS + "," + oRow["OBJECT_ID"].ToString();
                                }
                            }
                            // The filter runs against odsDocInfo, where the column still has its
                            // original name IDOC_ID.
                            DataRow[] oRows = odsDocInfo.Tables[0].Select("IDOC_ID IN (" + sIDS + ")");
                            if (oRows.Length != 0)
                            {
                                foreach (DataRow oRemoveRow in oRows)
                                {
                                    odsDocInfo.Tables[0].Rows.Remove(oRemoveRow);
                                }
                            }
                            odsDocInfo.AcceptChanges();
                            // If every document was removed, there is nothing to print and 1 is
                            // returned.
                            if (odsDocInfo.Tables[0].Rows.Count == 0)
                            {
                                iRet = 1;
                                return iRet;
                            }
                        }
                    }
                }

                // Check for printer availability
                iRet = (bChanged) ? oDocTools.GetPrintersForSheetSizeFornativeApp(ref odsDocInfo, ref sErr) : oDocTools.GetPrintersForSheetSize(ref odsDocInfo, ref sErr);
                if (iRet != 1)
                    throw new Exception(sErr);
                // The printer lookup may leave no rows; in that case the method returns 1 without
                // printing.
                if (odsDocInfo == null || odsDocInfo.Tables.Count == 0 || odsDocInfo.Tables[0].Rows.Count == 0)
                    return 1;
                // Collects one row per document that failed to print. It uses display headers plus
                // IDOC_ID, and the dialog at the end shows it.
                DataSet odsNotPrinted = new DataSet();
                odsNotPrinted.Tables.Add();
                odsNotPrinted.Tables[0].Columns.Add("Document Number", typeof(string));
                odsNotPrinted.Tables[0].Columns.Add("Document Description", typeof(string));
                odsNotPrinted.Tables[0].Columns.Add("Printer Name", typeof(string));
                odsNotPrinted.Tables[0].Columns.Add("Failure Reason", typeof(string));
                odsNotPrinted.Tables[0].Columns.Add("IDOC_ID", typeof(int));

                CreatePS.CreateFile oCreateFile = new CreatePS.CreateFile();
                // One plain CreateFile instance and one built for bulk printing; which one is used
                // for each row depends on Shared.Config.sPrintYes.
                CreatePS.CreateFile oCreateFilebulk = new CreatePS.CreateFile(null, "bulkPrint");
                // In bulk mode the window buttons are disabled during the loop. They are enabled
                // again after the loop, and also in the catch block if an exception escapes.
                if (Shared.Config.bULkPrint)
                {
                    oDocTools.EnableDisableButton(oTools, false);
                }
                foreach (DataRow dr in odsDocInfo.Tables[0].Rows)
                {
                    // Each file is copied by FILE_ID to the temp folder under its original file
                    // name and printed from there.
                    string sPath = System.IO.Path.GetTempPath() + dr["ORIGINAL_F_NAME"].ToString();
                    int iFileID = Convert.ToInt32(dr["FILE_ID"].ToString());
                    oFileManager.Copy(iFileID, sPath, ref sErr, default(int?));
                    sPrinterName = dr["PRINTER_NAME"].ToString();
                    // An empty sPrintYes selects PrintToDevice. Otherwise PrintBulkPC is used, and
                    // it overwrites sErr through its out parameter.
                    if (string.IsNullOrEmpty(Shared.Config.sPrintYes))
                    {
                        iRet = oCreateFile.PrintToDevice(sPath, sPrinterName, ref sErr);
                    }
                    else
                    {
                        // Bulk mode passes this row's IDOC_ID.
                        iRet = oCreateFilebulk.PrintBulkPC(sPath, sPrinterName, Convert.ToInt32(dr["IDOC_ID"].ToString()), out sErr);
                    }

                    // A negative print result adds a failure row whose reason is the current sErr.
                    if (iRet < 0)
                    {
                        // Adding the details of failed printing doc to a DS, to show the details to user via message details.
                        DataRow odrFailure = odsNotPrinted.Tables[0].NewRow();
                        odrFailure["Document Number"] = dr["DOC_NO"];
                        odrFailure["Document Description"] = dr["DOC_DESCRIPTION"];
                        odrFailure["Printer Name"] = dr["PRINTER_NAME"];
                        odrFailure["Failure Reason"] = sErr;
                        odrFailure["IDOC_ID"] = dr["IDOC_ID"];
                        odsNotPrinted.Tables[0].Rows.Add(odrFailure);
                    }
                    else
                    {
                        // For each successful print, a row is appended to the INPUT_MAIN table of
                        // the log schema. The row has PROCESS_ID 1, OPERATION_TYPE 16, this
                        // IDOC_ID and a null FILE_ID.
                        ocDoc.GetSchemaLogOperation(ref odsLogOpsSchema, ref sErr);
                        if (odsLogOpsSchema != null && odsLogOpsSchema.Tables.Count > 0 && odsLogOpsSchema.Tables.Contains("INPUT_MAIN"))
                        {
                            odr = null;
                            odr = odsLogOpsSchema.Tables["INPUT_MAIN"].NewRow();
                            odr["PROCESS_ID"] = 1;
                            odr["OPERATION_TYPE"] = 16;
                            odr["IDOC_ID"] = dr["IDOC_ID"];
                            odr["FILE_ID"] = DBNull.Value;
                            odr["DESCRIPTION"] = "Document Printed";
                            odsLogOpsSchema.Tables["INPUT_MAIN"].Rows.Add(odr);
                        }
                    }
                }
                if (Shared.Config.bULkPrint)
                {
                    oDocTools.EnableDisableButton(oTools, true);
                }

                // Writes all the collected log rows in one call after the loop.
                ocDoc.LogOperation(ref odsLogOpsSchema, ref sErr);
                ocDoc = null;
                odsLogOpsSchema = null;

                // Offers the failure details. Cancel and Yes both return 1, and any other result
                // falls through to return the last iRet.
                if (odsNotPrinted != null && odsNotPrinted.Tables.Count > 0 && odsNotPrinted.Tables[0].Rows.Count > 0)
                {
                    sReturn = "Failed to print few document,Do you want to see the details? ";
                    Utilities.frmMessageDetails oMsg = new Utilities.frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                    oMsg.sShowMessage = sReturn;
                    oMsg.UIFrom = "BulkPrint";
                    oMsg.oDsValues = odsNotPrinted;
                    oMsg.ShowDialog();
                    if (oMsg.DialogResult == "Cancel")
                    {
                        iRet = 1;
                        return iRet;
                    }
                    if (oMsg.DialogResult == "Yes")
                    {
                        iRet = 1;
                        return iRet;
                    }
                }
            }
            catch (Exception Ex)
            {
                // Restores the buttons disabled for bulk printing, logs the exception, and reports
                // it through sErr with -1.
                if (Shared.Config.bULkPrint)
                {
                    oUDTools.EnableDisableButton(oTools, true);
                }
                sErr = Ex.Message;

                oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document");

                iRet = -1;
            }
            return iRet;
        }
        #endregion

        #region "Public Methods"

        /// <summary>
        /// This function will checkup autovue is installed or not.
        /// </summary>
        public int CheckAutovueInstalled()
        {
            // Builds the AutoVue print form with an empty DataSet and returns 1 if construction
            // succeeds. A COMException leaves -1 whatever its code, while other exception types
            // are not caught here.
            int iRetVal = -1;
            DataSet odsPrint = new DataSet();
            try
            {
                // Calling the constructor for FrmAutoVuePrint  , to check autovue is installed or not
                AutoVue.frmAutoVuePrint frmAutovuePrint = new AutoVue.frmAutoVuePrint(ref oTools, odsPrint);
                iRetVal = 1;
            }
            catch (COMException oCE)
            {
                if (oCE.ErrorCode == -2147221164)
                {
                    iRetVal = -1;
                }
            }
            return iRetVal;
        }

        /// <summary>
        /// Opens document viDocID, optionally at iRevNo or iVersionNo. It returns ViewDocuments'
        /// result, the result of an associated-document view, or -1 with rsErr set on failure.
        /// </summary>
        public int View(int viDocID, ref string rsErr, int iRevNo = -1, int iVersionNo = -1)
        {
            int iRepDocID = -1;
            int iRet = -1;
            int iPdf = 0;
            int iLMed = 0;
            int iMsgDontShow = -1;
            string sReturn = String.Empty;
            DataSet odsAssociatedDocs = null;
            DataSet ods = new DataSet();
            DataSet odsResults = new DataSet();

            string[] saSql = new string[3];

            bool bExternaluser = false;
            int iDontShow = 0;
            WSecurity.Tools oSMTools = new WSecurity.Tools(ref oTools);

            Utilities.DocumentTools oDOCTools = new Utilities.DocumentTools(ref oTools);
            FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);

            Nucleus_GateWay.cDocument ocDoc = new Nucleus_GateWay.cDocument(ref oTools);
            try
            {
                // The three statements run together. The first finds revision rows linked to
                // viDocID as DOC_ID_ASSO, the second reads this login's DOCUMENT_VIEW setting, and
                // the third repeats the first against DOC_INFO.
                saSql[0] = "*,SELECT DR.IDOC_ID, DR.INT_REV_NO as REVISION_NO FROM DOC_INFO_REV DR INNER JOIN DOC_INFO_ASSO DA  ON DR.IDOC_ID = DA.LINK_OBJECT_ID AND DA.LINK_OBJECT_INT_REV_NO = DR.INT_REV_NO " +
                                     "WHERE DA.DOC_ID_ASSO = " + viDocID.ToString();
                // The login name passes through CompileSQL before it is placed inside the N''
                // literal.
                saSql[1] = "*, SELECT DOCUMENT_VIEW FROM MESSAGE_SETTING where LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                saSql[2] = "*,SELECT DR.IDOC_ID, DR.INT_REV_NO as REVISION_NO FROM DOC_INFO DR INNER JOIN DOC_INFO_ASSO DA  ON DR.IDOC_ID = DA.LINK_OBJECT_ID AND DA.LINK_OBJECT_INT_REV_NO = DR.INT_REV_NO " +
                                  "WHERE DA.DOC_ID_ASSO = " + viDocID.ToString();

                iRet = oTools.GetData(oTools.Native, saSql, ref odsResults, ref rsErr);
                if (iRet != 1)
                {
                    return iRet;
                }

                // bExternaluser depends only on whether the first result table has rows; when it
                // is set, both security checks below are skipped.
                if (odsResults != null && odsResults.Tables.Count > 0 && odsResults.Tables[0].Rows.Count > 0)
                {
                    bExternaluser = true;
                }
                else
                {
                    bExternaluser = false;
                }

                Nucleus_GateWay.cUtilities ocUtils = new Nucleus_GateWay.cUtilities(ref oTools);
                NucleusEnumerators.ReturnCode_Nucleus rCode = NucleusEnumerators.ReturnCode_Nucleus.Failure;
                int iCacheType = -1;
                int iCacheItemType = -1;
                string sValue = string.Empty;
                string sCacheItemName = string.Empty;
                // Looks up the cached "Document View" message setting. Any value other than
                // Show_Again, a missing row, or a failed lookup all set iDontShow to MSG_NOTSHOW.
                // A CACHE_VALUE that is not a MessageSetting name makes Enum.Parse throw, and the
                // catch block then returns -1.
                iCacheType = 42;
                iCacheItemType = 1;
                sCacheItemName = "Document View";
                int iValue = -1;
                DataSet odsCacheResults = new DataSet();
                rCode = ocUtils.GetCacheDetails(ref odsCacheResults, iCacheType, iCacheItemType, sCacheItemName, ref sReturn);
                if (rCode == NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    if (odsCacheResults != null && odsCacheResults.Tables.Count > 0 &&
                        odsCacheResults.Tables[0].Rows.Count > 0)
                    {
                        sValue = odsCacheResults.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
                        iValue = (int)Enum.Parse(typeof(Shared.NucleusEnumerators.Utilities.MessageSetting), sValue);
                        if (iValue != (int)NucleusEnumerators.Utilities.MessageSetting.Show_Again)
                        {
                            iDontShow = (int)NucleusEnumerators.ErrorsWarnings.Nucleus_ErrorsWarnings.MSG_NOTSHOW;
                        }
                        else
                        {
                            iDontShow = iValue;
                        }

                    }
                    else
                    {
                        iDontShow = (int)NucleusEnumerators.ErrorsWarnings.Nucleus_ErrorsWarnings.MSG_NOTSHOW;
                    }
                }
                else
                {
                    iDontShow = (int)NucleusEnumerators.ErrorsWarnings.Nucleus_ErrorsWarnings.MSG_NOTSHOW;
                }

                if (!bExternaluser)
                {
                    // oCsecurity and bSecurity are fields of this class, and the CSecurity
                    // instance is created on first use and then kept.
                    if (oCsecurity == null)
                        oCsecurity = new WSecurity.CSecurity(ref oTools);
                    bSecurity = false;
                    bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, viDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Print, ref rsErr);
                    // A denied Print check with a message hides the AutoVue print icon for this
                    // view. The finally block sets the flag back to true.
                    if (!bSecurity && rsErr != string.Empty)
                    {
                        Shared.Config.ShowPrintIconInAutovue = false;
                    }
                }

                sReturn = string.Empty;
                // Records the document in the user's recent items under the Doc_View menu entry
                // before it is opened.
                oTools.saveRecentItems(viDocID, 1, (int)ControlSettings.Menu_Entries.Doc_View, (string)null, null, oTools.LoginName, ref rsErr);

                // ViewDocuments fills ods with details. Only a result of 0 leads into the checks
                // below; any other value is returned unchanged.
                iRet = ViewDocuments(viDocID, iRevNo, iVersionNo, ref ods, ref rsErr);
                if (iRet == 0)
                {
                    if (!bExternaluser)
                    {
                        sReturn = string.Empty;
                        if (oCsecurity == null)
                            oCsecurity = new WSecurity.CSecurity(ref oTools);
                        bSecurity = false;
                        // A denied Open check with a message offers the details grid built from
                        // ods and returns -1.
                        bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, viDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Open, ref sReturn);
                        if (!bSecurity && sReturn != string.Empty)
                        {
                            if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                            {
                                if (MessageBox.Show("Failed to view document, Do you want to see the details?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                                {
                                    Utilities.frmHelpGrid oFrm = new Utilities.frmHelpGrid("The following documents does not have rights please contact Administrator ", ods, "IDOC_ID");
                                    oFrm.ShowDialog();
                                }
                            }
                            iRet = -1;
                            return iRet;
                        }
                    }

                    // Fills iRepDocID, iPdf and iLMed. When iRepDocID stays -1, the details dialog
                    // is offered, but execution continues.
                    iRet = oDOCTools.Get_SpecterFileConfiguration(viDocID, -1, ref iRepDocID, ref iPdf, ref iLMed, ref sReturn);

                    if (iRepDocID == -1)
                    {

                        if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                        {
                            if (MessageBox.Show("Failed to view document, Do you want to see the details?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                            {
                                Utilities.frmHelpGrid oFrm = new Utilities.frmHelpGrid("The following documents does not have rights please contact Administrator ", ods, "IDOC_ID");
                                oFrm.ShowDialog();
                            }
                        }

                    }
                    if (iRepDocID > 0)
                    {
                        //To Display Message if 'DontShow' Is inactive
                        if (iDontShow == Convert.ToInt32(Shared.NucleusEnumerators.ErrorsWarnings.Nucleus_ErrorsWarnings.MSG_NOTSHOW))
                        {
                            Utilities.frmMessageDetails oMsg = new Utilities.frmMessageDetails(MessageBoxIcon.Question, ref oTools);
                            string sDetailMsg = "You do not have enough rights to view the original document.";
                            oMsg.sShowMessage = sDetailMsg + " Do you want to view the specter ?";
                            oMsg.sDetailedMsg = sDetailMsg;
                            oMsg.UIFrom = "DOCUMENT_VIEW";
                            oMsg.oDsDetails = ods;
                            oMsg.bISFromNucleus = true;
                            oMsg.ShowDialog();
                            iMsgDontShow = oMsg.iDontShow;
                            iValue = oMsg.iResult;

                            // If the user chose not to be asked again with a positive result, that
                            // result's MessageSetting name is saved as CACHE_VALUE for the
                            // "Document View" item, the same item name the lookup above reads.
                            if (iMsgDontShow == 1 && iValue > 0) // 1 Indicates User selected 'Don't show again' from Message Details Form
                            {

                                DataSet odsInput = null;
                                DataRow odr = null;
                                string sConstruct = string.Empty;
                                NucleusEnumerators.ReturnCode_Nucleus rCodes = NucleusEnumerators.ReturnCode_Nucleus.Failure;
                                odsInput = new DataSet();
                                // If the cache schema cannot be fetched, the error is shown and
                                // the view stops with -1. A failed CreateCache below instead shows
                                // a message and returns 1.
                                if (ocUtils.GetSchemaCreateCache(ref odsInput, ref sReturn) == NucleusEnumerators.ReturnCode_Nucleus.Failure)
                                {
                                    MessageBox.Show(sReturn, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return -1;
                                }
                                odr = odsInput.Tables["INPUT_MAIN"].NewRow();
                                odr["PROCESS_ID"] = 1;
                                odr["CACHE_TYPE"] = (int)Shared.NucleusEnumerators.Nucleus_CacheTypes.Umsg_settings;
                                odr["CACHE_ITEM_TYPE"] = 1;
                                sConstruct = string.Empty;
                                sConstruct = Enum.GetName(typeof(Shared.NucleusEnumerators.Utilities.MessageSetting), iValue);
                                odr["CACHE_VALUE"] = sConstruct;
                                odr["CACHE_ITEM_ID"] = "Document View";
                                odsInput.Tables["INPUT_MAIN"].Rows.Add(odr);
                                odsInput.AcceptChanges();
                                if (odsInput.Tables["INPUT_MAIN"].Rows.Count > 0)
                                {
                                    rCodes = ocUtils.CreateCache(ref odsInput, ref sReturn);
                                    if (rCodes != NucleusEnumerators.ReturnCode_Nucleus.Success)
                                    {
                                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1596"), 700027, true) + sReturn, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        return 1;
                                    }
                                }
                            }
                            // No or Cancel ends the view with 1; the form is disposed on both this
                            // path and the continuing one.
                            if (oMsg.DialogResult == "No" || oMsg.DialogResult == "Cancel")
                            {
                                oMsg.Dispose();
                                return 1;
                            }
                            oMsg.Dispose();
                        }
                    }
                    System.Text.StringBuilder osbSQL = new System.Text.StringBuilder();
                    // Two statements separated by ';' replace saSql[0]. They read the transient
                    // document associations, newest LINK_OBJECT_VER_NO first, and this document's
                    // FILE_ID. saSql[1] and saSql[2] still hold the earlier queries and are sent
                    // again.
                    osbSQL.Append("*, SELECT DOC_ID_ASSO,AUTO_ATTACH FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = " + viDocID.ToString() + " AND " +
                        "ISNULL(LINK_OBJECT_TYPE,0) = N'" + Convert.ToInt32(NucleusEnumerators.Nucleus_LinkObjectTypes.Document).ToString() +
                        "' AND ASSOCIATION_TYPE = " + Convert.ToInt32(NucleusEnumerators.Nucleus_AssociationTypes.Trancient).ToString() + " ORDER BY LINK_OBJECT_VER_NO DESC");
                    osbSQL.Append(";");
                    osbSQL.Append("SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID=" + viDocID.ToString());
                    saSql[0] = osbSQL.ToString();

                    iRet = oTools.GetData(oTools.Native, saSql, ref odsAssociatedDocs, ref rsErr);
                    if (iRet != 1)
                    {
                        return iRet;
                    }
                    int iAutoAttach = -1;
                    int iFileID = -1;
                    // The code needs at least two result tables: Tables[0] for associations and
                    // Tables[1] for the FILE_ID.
                    if (odsAssociatedDocs != null && odsAssociatedDocs.Tables.Count > 1)
                    {
                        if (odsAssociatedDocs.Tables[0].Rows.Count > 0)
                        {
                            // The first AUTO_ATTACH = 1 row, which is the highest version because
                            // of the ORDER BY, replaces iRepDocID with its DOC_ID_ASSO.
                            DataRow[] sFilter = odsAssociatedDocs.Tables[0].Select("AUTO_ATTACH = 1");
                            if (sFilter.Length > 0)
                            {
                                int.TryParse(sFilter[0]["AUTO_ATTACH"].ToString(), out iAutoAttach);
                                int.TryParse(sFilter[0]["DOC_ID_ASSO"].ToString(), out iRepDocID);
                            }
                        }
                        // An auto-attached association is opened instead of the file, and any
                        // result other than 1 becomes -1.
                        if (iAutoAttach.Equals(1))
                        {
                            iRet = oDOCTools.View_Associated(iRepDocID, ref rsErr);
                            if (iRet != 1)
                                return -1;
                        }
                        else
                        {
                            if (odsAssociatedDocs.Tables[1].Rows.Count > 0)
                            {
                                int.TryParse(odsAssociatedDocs.Tables[1].Rows[0]["FILE_ID"].ToString(), out iFileID);
                                Shared.Enumerators.ControlSettings.ViewerSettings eViewerAppToUse = ControlSettings.ViewerSettings.Native;
                                // GetViewer picks the viewer for the file. With AutoVue, No
                                // returns -1 with an empty error, and Yes sets -1 with message
                                // M_6216 and falls through to the final return.
                                oFileManager.GetViewer(viDocID, -1, -1, ControlSettings.ViewMode.FILE, ref eViewerAppToUse, ref sReturn);
                                if (ControlSettings.ViewerSettings.AutoVue == eViewerAppToUse)
                                {
                                    if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_3888"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                                    {
                                        iRet = -1;
                                        rsErr = string.Empty;
                                        return iRet;
                                    }
                                    iRet = -1;
                                    rsErr = WMsg.MsgManager.GetMessage("M_6216");
                                }
                                else
                                {
                                    if (odsAssociatedDocs.Tables[0].Rows.Count > 0)
                                    {
                                        // Associations without auto-attach decide the next step.
                                        // More than one opens the document details, exactly one
                                        // views iRepDocID from the specter configuration when it
                                        // is positive, and none returns -1.
                                        DataRow[] sFilter_Specter = odsAssociatedDocs.Tables[0].Select("AUTO_ATTACH <> 1");
                                        if (sFilter_Specter.Length > 1)
                                        {
                                            DocumentTools oDocTools = new DocumentTools(ref oTools);
                                            oDocTools.ShowMyDocDetails(viDocID);
                                        }
                                        else if (sFilter_Specter.Length == 1)
                                        {
                                            if (iRepDocID > 0)
                                            {
                                                iRet = oDOCTools.View_Associated(iRepDocID, ref rsErr);
                                                if (iRet != 1)
                                                    return iRet;
                                            }
                                            else
                                            {
                                                iRet = -1;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        iRet = -1;
                                        return iRet;
                                    }
                                    return iRet;
                                }
                            }
                        }
                    }
                }
                // Both branches return iRet unchanged.
                if (iRet == -1)
                {
                    return iRet;
                }
                return iRet;
            }
            catch (Exception oEx)
            {

                // Logging is wrapped in its own try so that a logging failure cannot replace the
                // -1 result.
                rsErr = oEx.Message;
                iRet = -1;
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                }
                catch { }
            }
            finally
            {
                saSql = null;
                oDOCTools = null;
                oFileManager = null;
                oSMTools = null;
                odsAssociatedDocs = null;
                ods = null;
                ocDoc = null;
                // The finally block runs on every exit, including the early returns. It sets the
                // shared print-icon flag back to true after the security check above may have
                // cleared it.
                Shared.Config.ShowPrintIconInAutovue = true;
            }
            return iRet;

        }

        #endregion

        /// <summary>
        /// Enables or disables the buttons of the open windows while a bulk print runs.
        /// </summary>
        public void EnableDisableButton(Tools roTools, bool bEnable)
        {
            // Delegates to Utilities.DocumentTools built on this instance's oTools, passing
            // roTools and bEnable through.
            new Utilities.DocumentTools(ref oTools).EnableDisableButton(roTools, bEnable);
        }
    }
}
