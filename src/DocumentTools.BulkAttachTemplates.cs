/*
 * Prepares data for bulk attaching documents and templates, and checks documents before they go
 * into a transmittal. Most methods fill or extend a caller-owned DataSet or DataTable in place,
 * adding columns when they are missing. Most return 1 on success or -1 on failure, with any
 * message in the ref error string. Queries are passed to oTools.GetData as one-element SQL arrays,
 * and most exceptions are written through oTools.ErrorLog. Bulk attach filters task rows by pin
 * value and by a document security check, then opens a modal form; the revision series lookup
 * falls back from order to genealogy to default; the template queries rank rows by their link to
 * the given order; the transmittal check marks each document with whether it or a connected task
 * has a workflow and rejects mixed selections.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Shared;
using WMsg;
using Utilities;
using System.Linq;
using System.Collections.Generic;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        /// <summary>
        /// This method Creates the Document Properties based on the file name used in case of Bulk Attach Document.
        /// </summary>
        /// <param name="oDsfileInfo">Contains the Bulk Attach Document Files selected</param>
        /// <param name="oDsAdNumOptions">Contains the Document number options</param>
        /// <param name="sErr">Message is returned in this it Error in it</param>
        /// <returns>-1 when error</returns>        
        public int CreateDocPropetiesBasedonFileName(ref DataSet oDsfileInfo, DataSet oDsAdNumOptions, ref string sErr)
        {
            // Returned as -1 by the input checks. After the loop it is forced to 1, so a row whose
            // name yields no properties does not fail the call. On an exception it holds whatever
            // the last GetDocPropertiesFromFileName call returned.
            int iRetVal = -1;
            string sFileName = string.Empty;
            string property = string.Empty;
            string sValue = string.Empty;
            string sDocNo = string.Empty;
            string sRev = string.Empty;
            string sSheet = string.Empty;
            string sTotalSheets = string.Empty;
            int iTotalSheets = 0;
            // Reused for every file row as the output of GetDocPropertiesFromFileName, which is
            // read below as rows with PROPERTY and VALUE columns.
            DataSet oDsFilePropInfo = new DataSet();
            try
            {
                // Both inputs need a first table with at least one row; otherwise -1 is returned,
                // neither DataSet is touched and sErr is not set.
                if (oDsfileInfo == null || oDsfileInfo.Tables.Count == 0 || oDsfileInfo.Tables[0].Rows.Count == 0)
                    return iRetVal;
                if (oDsAdNumOptions == null || oDsAdNumOptions.Tables.Count == 0 || oDsAdNumOptions.Tables[0].Rows.Count == 0)
                    return iRetVal;
                // The target columns are added as strings before the loop so parsed values can be
                // written by name; columns that already exist keep their type and data. Only
                // properties whose name matches a column of this table are copied, so adding a
                // column here is what lets a new property through.
                if (!oDsfileInfo.Tables[0].Columns.Contains("DOC_NO"))
                    oDsfileInfo.Tables[0].Columns.Add("DOC_NO", typeof(string));
                if (!oDsfileInfo.Tables[0].Columns.Contains("DOC_DESCRIPTION"))
                    oDsfileInfo.Tables[0].Columns.Add("DOC_DESCRIPTION", typeof(string));
                if (!oDsfileInfo.Tables[0].Columns.Contains("ORDER_NO"))
                    oDsfileInfo.Tables[0].Columns.Add("ORDER_NO", typeof(string));
                if (!oDsfileInfo.Tables[0].Columns.Contains("VENDOR_DOC_NO"))
                    oDsfileInfo.Tables[0].Columns.Add("VENDOR_DOC_NO", typeof(string));
                if (!oDsfileInfo.Tables[0].Columns.Contains("CLIENT_DOC_NO"))
                    oDsfileInfo.Tables[0].Columns.Add("CLIENT_DOC_NO", typeof(string));
                if (!oDsfileInfo.Tables[0].Columns.Contains("REV_NO"))
                    oDsfileInfo.Tables[0].Columns.Add("REV_NO", typeof(string));
                if (!oDsfileInfo.Tables[0].Columns.Contains("SHEET_NO"))
                    oDsfileInfo.Tables[0].Columns.Add("SHEET_NO", typeof(string));
                if (!oDsfileInfo.Tables[0].Columns.Contains("NO_OF_SHEETS"))
                    oDsfileInfo.Tables[0].Columns.Add("NO_OF_SHEETS", typeof(string));
                if (!oDsfileInfo.Tables[0].Columns.Contains("REV_NO_VALUE"))
                    oDsfileInfo.Tables[0].Columns.Add("REV_NO_VALUE", typeof(string));
                // Each row must have a FILE_NAME column. If it is missing, the exception is logged
                // and -1 returned, and rows handled earlier stay filled.
                foreach (DataRow dr in oDsfileInfo.Tables[0].Rows)
                {
                    sFileName = dr["FILE_NAME"].ToString();
                    iRetVal = GetDocPropertiesFromFileName(oDsAdNumOptions, ref oDsFilePropInfo, sFileName, ref sErr);
                    if (oDsFilePropInfo != null && oDsFilePropInfo.Tables.Count > 0 && oDsFilePropInfo.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < oDsFilePropInfo.Tables[0].Rows.Count; i++)
                        {
                            property = oDsFilePropInfo.Tables[0].Rows[i]["PROPERTY"].ToString();
                            // Example: a parsed row with PROPERTY 'REV_NO' and VALUE 'B' sets this
                            // row's REV_NO to 'B'; a PROPERTY that names no column is ignored.
                            if (oDsfileInfo.Tables[0].Columns.Contains(property))
                            {
                                dr[property] = oDsFilePropInfo.Tables[0].Rows[i]["VALUE"].ToString();
                            }
                        }
                    }
                }
                iRetVal = 1;
                return iRetVal;
            }
            catch (Exception ex)
            {
                try
                {
                    // The logging call is wrapped in its own try, so a failure while logging
                    // cannot escape and the method still returns iRetVal.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CreateDocPropetiesBasedonFileName", "DocumentTools", "Document");
                }
                catch { }
                return iRetVal;
            }
            finally
            {
               
            }
        }

        /// <summary>
        /// This method collects the Project IDs for the Project numbers in the given data.
        /// </summary>
        /// <param name="oDsObjectInfo"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int CollectProjectIDs(ref DataSet oDsObjectInfo, ref string rsErr)
        {
            int iRetVal = -1;
            string sOrderNos = string.Empty;
            string errMsg = string.Empty;
            string[] sqlArray = null;
            DataSet oDsOrderInfo = null;
            DataRow[] drFind = null;
            try
            {
                // A missing or empty table returns -1; rsErr is left as it was.
                if (oDsObjectInfo == null || oDsObjectInfo.Tables.Count == 0 || oDsObjectInfo.Tables[0].Rows.Count == 0)
                {
                    errMsg = MsgManager.GetMessage("M_6296");
                    return iRetVal;
                }
                // ORDER_ID is added as an integer column only when absent. New rows start with a
                // null ORDER_ID, which the final ISNULL filter treats as 0.
                if (!oDsObjectInfo.Tables[0].Columns.Contains("ORDER_ID"))
                    oDsObjectInfo.Tables[0].Columns.Add("ORDER_ID", typeof(Int32));
                // Builds a quoted IN list from the non-empty ORDER_NO values, each passed through
                // oTools.CompileSQL. Example: rows 'P1', '' and 'P2' give 'P1','P2'; a repeated
                // number is listed twice, which the IN clause accepts.
                foreach (DataRow dr in oDsObjectInfo.Tables[0].Rows)
                {
                    if (dr["ORDER_NO"].ToString().Length > 0)
                    {
                        if (sOrderNos.Length > 0)
                            sOrderNos = sOrderNos + ",'" + oTools.CompileSQL(dr["ORDER_NO"].ToString()) + "'";
                        else
                            sOrderNos = "'" + oTools.CompileSQL(dr["ORDER_NO"].ToString()) + "'";
                    }
                }
                // With no order numbers there is nothing to resolve, so 1 is returned without a
                // query and ORDER_ID is left as it was.
                if (sOrderNos.Length == 0)
                {
                    iRetVal = 1;
                    return iRetVal;
                }
                sqlArray = new string[1];
                sqlArray[0] = "*,SELECT ORDER_NO,ORDER_ID FROM ORDER_MASTER WHERE ORDER_NO IN(" + sOrderNos + ")";
                // A failed query copies its message into rsErr and returns -1 before any row is
                // changed.
                if (oTools.GetData(oTools.Native, sqlArray, ref oDsOrderInfo, ref errMsg) != 1)
                {
                    rsErr = errMsg;
                    return iRetVal;
                }
                if (oDsOrderInfo != null && oDsOrderInfo.Tables.Count > 0 && oDsOrderInfo.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in oDsOrderInfo.Tables[0].Rows)
                    {
                        // Each returned order is matched back to every input row with the same
                        // ORDER_NO, so several documents sharing one order all receive its ID.
                        drFind = oDsObjectInfo.Tables[0].Select("ORDER_NO ='" + oTools.CompileSQL(dr["ORDER_NO"].ToString()) + "'");
                        if (drFind != null && drFind.Length > 0)
                        {
                            foreach (DataRow row in drFind)
                            {
                                // ORDER_ID goes through its string form, so a value that is not an
                                // integer string throws here and ends in the catch with -1.
                                row["ORDER_ID"] = Convert.ToInt32(dr["ORDER_ID"].ToString());
                            }
                        }
                    }
                }
                // Rows whose order number was not found in ORDER_MASTER still have a null or 0
                // ORDER_ID, and their ORDER_NO is blanked so later steps see no order. Example:
                // 'P9', absent from ORDER_MASTER, becomes ''.
                drFind = oDsObjectInfo.Tables[0].Select("ISNULL(ORDER_ID,0) = 0");
                if (drFind != null && drFind.Length > 0)
                {
                    foreach (DataRow row in drFind)
                        row["ORDER_NO"] = string.Empty;
                }
                iRetVal = 1;
                return iRetVal;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CollectProjectIDs", "DocumentTools", "Document");
                }
                catch { }
                return iRetVal;
            }
            finally
            {

            }
        }



        /// <summary>
        /// Zips the folder of the given file path.
        /// </summary>        
        /// <param name="sFilePath"></param>
        /// <param name="sError"></param>
        /// <returns></returns>
        public int ZipFolder(string sFilePath, ref string sError)
        {
            string sErr = string.Empty;
            string sZipFilePath = string.Empty;
            double lCount = 0;
            int iSuccess = -1;

            try
            {
                // The lDirectorySize field is reset before the folder size is measured.
                lDirectorySize = 0;
                // The last four characters of the given path are dropped to get the folder path.
                // Example: 'C:\Work\Docs.xyz' becomes 'C:\Work\Docs'. A path shorter than four
                // characters throws, which is logged, and -1 is returned.
                sFilePath = sFilePath.Remove(sFilePath.Length - 4);
                lCount = GetTotalSize(sFilePath);
                // A total from GetTotalSize above 1024 is rejected with a message before any
                // archive is written; exactly 1024 is still allowed.
                if (lCount > 1024) { sError = MsgManager.GetMessage("M_6246"); return iSuccess; }

                System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(sFilePath);

                sZipFilePath = sFilePath;

                // The archive goes next to the folder and takes its name. Example: 'C:\Work\Docs'
                // has length 12 and name 'Docs', so Remove(12 - 4 - 1 = 7) leaves 'C:\Work', and
                // the result is 'C:\Work\Docs.zip'.
                sZipFilePath = sZipFilePath.Remove(sFilePath.Length - dirInfo.Name.Length - 1);
                sZipFilePath = sZipFilePath + "\\" + dirInfo.Name + ".zip";

                try
                {
                    // Success is judged only by the error string: an empty sErr after the call
                    // gives 1; otherwise the message is passed back through sError.
                    oTools.ZipFolder(sFilePath, sZipFilePath, ref sErr);
                    if (sErr.Length == 0) iSuccess = 1; else sError = sErr;


                }
                catch (Exception ex)
                {
                    // An assembly load failure gets a fixed install message. Any other exception
                    // here leaves sError unchanged and sets -1 without logging.
                    if (ex.ToString().Contains("Could not load file or assembly"))
                    {
                        sError = "Not able to perform the operation.\nTo perform this operation  \"J#\" is a prerequisite in the client machine. Please install and try again.\nNote: Visit www.microsoft.com for downloading it online.";
                    }
                    iSuccess = -1;
                }
            }

            catch (Exception ex)
            {
                try
                {
                    // Only exceptions raised before the zip call reach this handler, so iSuccess
                    // is still -1 when it is returned.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ZipFOlder", "DocumentTools", "Document");
                }
                catch { }
            }
            return iSuccess;
        }

        /// <summary>
        /// This method gets the Genealogy Series for the Document. Priority 
        /// is first to get the series from Project and then from 
        /// Genealogy and then finally from Series Master Default
        /// </summary>
        /// <param name="iGenoKey"></param>
        /// <param name="iOrderID"></param>
        /// <param name="oDsDocRevSeries"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int GetRevisionSeriesForAddDoc(int iGenoKey, int iOrderID, ref DataSet oDsDocRevSeries, ref string rsErr)
        {
            int iRetVal = -1;
            DataSet DsOrderDetails = new DataSet();
            string[] sSql = new string[1];
            int iGenealogySeriesID = 0;
            // Set to 1 by the first source that yields at least one row; each later source is
            // tried only while it is not 1.
            int iOrderRevValues = 0;

            try
            {
                // Check for the revision series of the project.
                if (iOrderID != -2)
                {
                    // Reached for any order ID except -2, including 0 and negative values. The
                    // project's DOC_REV_SERIES_ID is read first.
                    sSql[0] = "*,SELECT DOC_REV_SERIES_ID "
                        + " FROM ORDER_MASTER "
                        + " WHERE ORDER_ID =" + iOrderID.ToString();
                    iRetVal = oTools.GetData(oTools.Native, sSql, ref DsOrderDetails, ref rsErr);

                    if (iRetVal == 1 && 
                        DsOrderDetails != null && 
                        DsOrderDetails.Tables.Count > 0 
                        && DsOrderDetails.Tables[0].Rows.Count > 0)
                    {
                        // An empty or non-numeric DOC_REV_SERIES_ID parses to 0, and that 0 is
                        // still passed to GetRevisionSeriesDetailsForDocument; only a non-empty
                        // result counts as found.
                        int.TryParse(DsOrderDetails.Tables[0].Rows[0]["DOC_REV_SERIES_ID"].ToString(), out iGenealogySeriesID);
                        iRetVal = GetRevisionSeriesDetailsForDocument(iGenealogySeriesID, ref oDsDocRevSeries, ref rsErr);
                        if (iRetVal == 1 && oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0
                            && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                        {
                            iOrderRevValues = 1;
                        }
                    }
                }

                // If no order present or no revision series set for the project.
                // Then look for the revision series of the genealogy.
                if (iOrderRevValues != 1 && iGenoKey > 0)
                {
                    // Genealogy is tried only for a positive key. iGenealogySeriesID is passed by
                    // ref, so this call can replace the value read from the order.
                    iRetVal = GetGenealogyRevisionSeries(iGenoKey, ref iGenealogySeriesID, ref oDsDocRevSeries, ref rsErr);
                    if (iRetVal == 1 && oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0
                        && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                    {
                        iOrderRevValues = 1;
                    }
                }

                // If still no revision series, then take the default revsion series.
                if (!(iOrderRevValues == 1))
                {
                    // Get the Default Revison Series
                    iRetVal = DefaultRevisionSeries(ref oDsDocRevSeries);
                    // The return code of DefaultRevisionSeries is not tested; rows in the DataSet
                    // are what count as found.
                    if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0
                            && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                    {
                        iOrderRevValues = 1;
                    }

                }

                // Validate the results..

                if (iOrderRevValues == 1)
                {
                    // If even the default gave no rows, the method returns whatever
                    // DefaultRevisionSeries returned, not a forced -1, so callers should check the
                    // DataSet as well as the code.
                    iRetVal = 1;
                }


            }
            catch (Exception ex)
            {
                // Exceptions here are not logged; only the message goes back in rsErr, with -1.
                rsErr = ex.Message;
                iRetVal = -1;
            }
            finally
            {
                // DsOrderDetails is disposed on every path; oDsDocRevSeries belongs to the caller
                // and is left alive.
                DsOrderDetails.Dispose();
                sSql = null;
            }
            return iRetVal;
        }

        /// <summary>
        /// Bulk Attach Associated Doc in 5 steps
        /// 1.Data received will be checked for Security Permission.
        ///   1.1.Check Doc level Security
        /// 2.Remove WBS File whose Linked Object view security is denied
        /// 3.If no data will be in ds stop furthur process.
        /// 4.Find and Remove docs which are not eligible.
        /// 5.Also if WBS & Doc List doesn't have common view checked stop furthur process..
        /// </summary>
        /// <param name="voDtObjectDetails"></param>
        /// <param name="vsObjectType"></param>
        /// <param name="viLoadFrom"></param>
        /// <param name="viAssoType"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>      
        public int BulkAttachAssociatedDoc(DataTable voDtObjectDetails,string vsObjectType, int viLoadFrom, int viAssoType, ref string rsErr)
        {
            int iRetVal = -1;
            DataTable dtShowRetData = null;
            DataSet dsTaskObjects = null;
            // sShowWBS gets '1,' or '0,' for each task row, and BlockedSiblings gets '1' or '0'
            // for each row. The checks after the loop only test whether a character occurs, not
            // where it occurs.
            string sShowWBS=string.Empty;
            string sIsDocTask = string.Empty;
            bool bNeedToShow=true;
            bool bNeedToOpen = false;
            int iValue=0;
            int checkedCount = 0;
            int iBlockedParentTask = 0;
            string[] strArr = null;
            bool bNeedToBlock = false;
            bool bNeedToMessage = true;
            int iBlock = 0;
            string BlockedSiblings = string.Empty;
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);

            try
            {
                // Null or empty input leaves dtShowRetData null, so the method returns -1 without
                // showing the form.
                if (voDtObjectDetails != null && voDtObjectDetails.Rows.Count > 0)
                {
                    // Clone copies the column layout only, so rows reach the form only through
                    // ImportRow below. For an object type other than TSK no row is imported, and
                    // the form opens with an empty table.
                    dtShowRetData = voDtObjectDetails.Clone();
                    foreach (DataRow drRow in voDtObjectDetails.Rows)
                    {
                        //START :- DOCUMENT_TASK
                        if(vsObjectType.Equals("TSK"))
                        {
                            bNeedToShow = true;

                            int.TryParse(drRow["IS_DOCUMENTTASK"].ToString(), out iValue);
                            sIsDocTask += iValue.ToString() + ",";

                            int.TryParse(drRow["DOC_PIN"].ToString(), out iValue);
                            // A DOC_PIN of 0 or 4, or a value that does not parse and so becomes
                            // 0, hides the row and records '0' in sShowWBS.
                            if (iValue == 0 || iValue == 4)
                            {
                                sShowWBS += "0,";
                                bNeedToShow = false;
                            }
                            else
                            {
                                sShowWBS += "1,";
                            }
                            int.TryParse(drRow["TASK_ID"].ToString(), out iBlockedParentTask);
                            bNeedToOpen = false;
                            strArr = new string[1];
                            dsTaskObjects = new DataSet();
                            // Reads the task's WBS objects with OBJECT_TYPE 0 and LINK_TYPE 0. The
                            // task ID comes from TASK_ID and is 0 when that does not parse.
                            strArr[0] = "*, SELECT OBJECT_ID FROM WBS_OBJECTS WHERE TASK_ID =" + iBlockedParentTask.ToString()
                               + "AND OBJECT_TYPE = 0 AND LINK_TYPE = 0";
                            // A failed query returns -1 for the whole batch, with the message from
                            // GetData already in rsErr.
                            if (oTools.GetData(oTools.Native, strArr, ref dsTaskObjects, ref rsErr) != 1)
                            {
                                return iRetVal;
                            }
                            if (dsTaskObjects != null && dsTaskObjects.Tables.Count > 0
                                && dsTaskObjects.Tables[0].Rows.Count > 0)
                            {   
                                string sBlocked = string.Empty;

                                // Association type 1 requires ManageAssociates on the task's
                                // documents and type 3 requires AssociateView. Any other type
                                // leaves bNeedToOpen false, so every row counts as blocked.
                                if (viAssoType == 1)
                                {
                                    DocumentTools oSecDoc = new DocumentTools(ref oTools);
                                    NucleusEnumerators.SecurityAccess iSecurityAccessDoc = new NucleusEnumerators.SecurityAccess();
                                    // eSuccess is a class field, so this result stays in the
                                    // instance after the call. A failed check is treated the same
                                    // as Denied.
                                    eSuccess = oSecDoc.CheckDocBulkSecurity(dsTaskObjects, ref iSecurityAccessDoc, NucleusEnumerators.Document.Security.ManageAssociates, ref sBlocked);
                                    if (eSuccess != NucleusEnumerators.ReturnCode_Nucleus.Success || iSecurityAccessDoc == NucleusEnumerators.SecurityAccess.Denied)
                                        bNeedToOpen = false;
                                    else
                                        bNeedToOpen = true;
                                }
                                else if (viAssoType == 3)
                                {
                                    DocumentTools oSecDoc = new DocumentTools(ref oTools);
                                    NucleusEnumerators.SecurityAccess iSecurityAccessDoc = new NucleusEnumerators.SecurityAccess();
                                    eSuccess = oSecDoc.CheckDocBulkSecurity(dsTaskObjects, ref iSecurityAccessDoc, NucleusEnumerators.Document.Security.AssociateView, ref sBlocked);
                                    if (eSuccess != NucleusEnumerators.ReturnCode_Nucleus.Success || iSecurityAccessDoc == NucleusEnumerators.SecurityAccess.Denied)
                                        bNeedToOpen = false;
                                    else
                                        bNeedToOpen = true;
                                }
                            }
                            else
                            {
                                // A task with no matching WBS objects stops the whole method at
                                // once with a message, even when earlier rows passed.
                                rsErr = MsgManager.GetMessage("M_3461");
                                return iRetVal;
                            }

                            // Example: rows (pin 1, allowed), (pin 4, allowed) and (pin 1, denied)
                            // give sShowWBS '1,0,1,', BlockedSiblings '110', and only the first
                            // row in dtShowRetData.
                            if (bNeedToOpen) iBlock = 1; else iBlock = 0;
                            if (iBlock == 0)
                            {
                                bNeedToShow = false;
                            }
                            BlockedSiblings += iBlock.ToString();
                            if (bNeedToShow)
                            { dtShowRetData.ImportRow(drRow); }
                        }
                        //END :- DOCUMENT_TASK
                    }
                    if (vsObjectType.Equals("TSK"))
                    {
                            // bNeedToMessage is used only in the pin branch below, where an empty
                            // result turns the Yes/No prompt into an error.
                            if (dtShowRetData == null || dtShowRetData.Rows.Count == 0)
                            {
                                bNeedToMessage = false;
                            }
                            // The checks run once, after every row has been looked at.
                            if (!BlockedSiblings.Contains("1"))
                            {
                                // No '1' in BlockedSiblings means every task failed the security
                                // check; the message chosen depends only on whether the type is 3.
                                if (viAssoType == 3)  //Need to associate
                                {
                                    rsErr = MsgManager.GetMessage("M_7615");
                                }
                                else rsErr = MsgManager.GetMessage("M_4860");

                                return iRetVal;
                            }
                            // No '1' in sShowWBS means every row had a hidden pin value, even if
                            // security allowed it.
                            if (!sShowWBS.Contains("1"))
                            {
                                if (viAssoType == 3)
                                {                                    
                                    rsErr = MsgManager.GetMessage("M_4573");
                                }
                                else rsErr = MsgManager.GetMessage("M_7504");   
                                
                                return iRetVal;
                            }
                            // A '0' here means at least one row was hidden by its pin. Rows hidden
                            // only by security never trigger this prompt. Answering No returns -1
                            // without opening the form.
                            if (sShowWBS.Contains("0"))
                            {
                                // With nothing left to show, an error replaces the prompt.
                                // Example: rows (pin 4, allowed) and (pin 1, denied) pass both
                                // earlier checks but import no row.
                                if (!bNeedToMessage)
                                {
                                    if (viAssoType == 3)
                                    {
                                        rsErr = MsgManager.GetMessage("M_4574");
                                    }
                                    else rsErr = MsgManager.GetMessage("M_7505");

                                    return iRetVal;
                                }
                                if (viAssoType == 3)  //Need to associate
                                {
                                    if (MessageBox.Show(MsgManager.GetMessage("M_3564"), oTools.ApplicationName , MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                    {
                                        return iRetVal;
                                    }
                                }
                                else if (MessageBox.Show(MsgManager.GetMessage("M_3564"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                {
                                    return iRetVal;
                                }
                            }
                        }
                        //END :- DOCUMENT_TASK


                }
                // A null table here means the input had no rows.
                if (dtShowRetData == null) return iRetVal;
                // AcceptChanges marks the imported rows as unchanged before the table is handed to
                // the form.
                dtShowRetData.AcceptChanges();
                // The form is shown modally, and 1 is returned once it closes, whatever the user
                // did in it.
                frmBulkAttachSpector fmDoc = new frmBulkAttachSpector(false, ref oTools, viLoadFrom, viAssoType, dtShowRetData);
                fmDoc.ShowDialog();
                iRetVal = 1;
            }
            finally
            {
                // There is no catch, so an exception reaches the caller after this cleanup.
                dtShowRetData = null;
                dsTaskObjects = null;
                sShowWBS = null;
                sIsDocTask = null;

                strArr = null;
                BlockedSiblings = null;
                oSecurity = null;
            }
            return iRetVal;
        }


        /// <summary>
        /// Genealogy Place holder templates.
        /// Getting all templates available for given order and genealogy id..
        /// </summary>
        /// <param name="iOrder">Order id</param>
        /// <param name="iGenoKey">Genealogy Id</param>
        /// <param name="oDsTemplateDtls">out OUT dataset containing template information</param>
        /// <param name="rsErr">out error string</param>
        /// <returns>return -1 in case of error</returns>
        public int GetTemplatesInfo(int iOrder, int iGenoKey, ref DataSet oDsTemplateDtls, ref string rsErr)
        {
            string[] sqlArray = new string[3];
            int retVal = 0;
            string errMsg = string.Empty;
            // The caller's DataSet reference is replaced with a new one before the try, so earlier
            // contents are dropped even when the query fails.
            oDsTemplateDtls = new DataSet();
            StringBuilder sb;
            try
            {
                // Any order ID of 0 or below becomes 0 before it is written into the SQL.
                if (!(iOrder > 0))
                {
                    iOrder = 0;
                }
                sb = new StringBuilder();

                // One SQL batch picks its branch on the server. If the genealogy key has any
                // template mapping, the first SELECT keeps templates mapped to that key or to
                // none; otherwise the ELSE SELECT returns every template without that filter.
                sb.Append("*,IF EXISTS(SELECT 1 FROM DOC_GENO_TEMPLATES WHERE GENO_KEY=" + iGenoKey.ToString() + ")");
                sb.Append("     SELECT \tT.TEMPLATE_ID,TEMPLATE_NAME,'Template' OBJECT,ORIGINAL_F_NAME,PROJECT_DEPENDENT,");
                // TEMPLATE_TYPE_VAL ranks the rows: 1 when linked to the given order, 3 when
                // linked to another order (OTHER_PRJ = -99 from the derived table O1), 2
                // otherwise; TEMPLATE_TYPE holds the matching label. Example with order 12: linked
                // to 12 gives 1, linked only to 7 gives 3, linked to none gives 2.
                sb.Append("    G.GENEALOGY_STRING,G.GENO_KEY,OM.ORDER_NO, FILE_INDEX.FILE_ID as EXT_FILE_ID , CASE  WHEN O.ORDER_ID=" + iOrder.ToString() + " THEN 'Project Dependent'   WHEN OTHER_PRJ=-99 THEN  'Other Project Dependent' ELSE 'Project Independent' END TEMPLATE_TYPE ");
                sb.Append("    , CASE  WHEN O.ORDER_ID=" + iOrder.ToString() + " THEN 1   WHEN OTHER_PRJ=-99 THEN  3 ELSE 2 END TEMPLATE_TYPE_VAL ");
                // FILE_NAMING_LOGIC 0 gets the template-name pattern text; every other value gets
                // the document-number pattern.
                sb.Append("     ,FILE_NAMING_LOGIC,CASE FILE_NAMING_LOGIC WHEN 0 THEN '<Template name>_<Index number>.<Extension>' ");
                sb.Append("     ELSE '<Document number><Sheet number><Internal Revision Number>.<Extension>' END FILE_NAMING_LOGIC_STR ,ISNULL(O.ORDER_ID,0) ORDER_ID,DG.GENO_KEY\t\t ");
                sb.Append("     FROM TEMPLATE_HDR T");
                sb.Append("     LEFT JOIN DOC_GENO_TEMPLATES DG ON DG.TEMPLATE_ID=T.TEMPLATE_ID ");
                // Only genealogy keys with OBJECT 0 and no child node with OBJECT 0 can match. A
                // template mapped only to a non-leaf node therefore gets a null DG.GENO_KEY and
                // passes the WHERE clause as unmapped.
                sb.Append("     AND DG.GENO_KEY IN ");
                sb.Append("     (   SELECT GENO_KEY ");
                sb.Append("       FROM   GENEALOGY G1 WHERE  OBJECT = 0 AND NOT EXISTS ");
                sb.Append("       (SELECT DISTINCT * FROM   GENEALOGY G2 ");
                sb.Append("       WHERE G1.GENO_KEY = G2.PARENT_GENO_KEY AND OBJECT = 0)");
                sb.Append("     )");
                sb.Append("    LEFT JOIN GENEALOGY G ON G.GENO_KEY =DG.GENO_KEY");
                // In this branch the order join is not limited to iOrder, so a template linked to
                // several orders yields one row per order. Example: with iOrder 12, a template
                // linked to orders 12 and 7 gives a type 1 row and a type 3 row.
                sb.Append("     LEFT JOIN ORDER_DOC_TEMPLATES O ON T.TEMPLATE_ID=O.TEMPLATE_ID ");
                sb.Append("      LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID =O.ORDER_ID ");
                // The inner join drops templates with no FILE_INDEX row and templates whose file
                // type is marked restricted.
                sb.Append("     INNER JOIN FILE_INDEX ON T.FILE_ID = FILE_INDEX.FILE_ID");
                sb.Append("     AND  FILE_TYPE NOT IN(SELECT FILE_TYPE FROM WRENCH_FILE_TYPE_MASTER WHERE IS_RESTRICTED=1)");
                sb.Append("     LEFT JOIN (SELECT DISTINCT  -99 AS OTHER_PRJ ,O2.TEMPLATE_ID FROM ORDER_DOC_TEMPLATES O2 WHERE  O2.ORDER_ID<>" + iOrder.ToString() + ") O1 ");
                sb.Append("     ON  T.TEMPLATE_ID=O1.TEMPLATE_ID");
                sb.Append("     WHERE  DG.GENO_KEY=" + iGenoKey.ToString() + " OR DG.GENO_KEY IS NULL OR DG.GENO_KEY =''");
                sb.Append("     ORDER BY TEMPLATE_TYPE_VAL ,TEMPLATE_NAME");
                sb.Append(" ELSE");
                sb.Append("     SELECT  T.TEMPLATE_ID,TEMPLATE_NAME,'Template' OBJECT,ORIGINAL_F_NAME,PROJECT_DEPENDENT,");
                sb.Append("    G.GENEALOGY_STRING,G.GENO_KEY,OM.ORDER_NO, FILE_INDEX.FILE_ID as EXT_FILE_ID , CASE  WHEN O.ORDER_ID=" + iOrder.ToString() + " THEN 'Project Dependent'   WHEN OTHER_PRJ=-99 THEN  'Other Project Dependent' ELSE 'Project Independent' END TEMPLATE_TYPE ");
                sb.Append("    , CASE  WHEN O.ORDER_ID=" + iOrder.ToString() + " THEN 1   WHEN OTHER_PRJ=-99 THEN  3 ELSE 2 END TEMPLATE_TYPE_VAL ");
                sb.Append("     ,FILE_NAMING_LOGIC,CASE FILE_NAMING_LOGIC WHEN 0 THEN '<Template name>_<Index number>.<Extension>' ");
                sb.Append("     ELSE '<Document number><Sheet number><Internal Revision Number>.<Extension>' END FILE_NAMING_LOGIC_STR ,ISNULL(O.ORDER_ID,0) ORDER_ID,DG.GENO_KEY\t\t ");
                sb.Append("     FROM TEMPLATE_HDR T");
                sb.Append("     LEFT JOIN DOC_GENO_TEMPLATES DG ON DG.TEMPLATE_ID=T.TEMPLATE_ID ");
                sb.Append("     AND DG.GENO_KEY IN ");
                sb.Append("     (   SELECT GENO_KEY ");
                sb.Append("       FROM   GENEALOGY G1 WHERE  OBJECT = 0 AND NOT EXISTS ");
                sb.Append("       (SELECT DISTINCT * FROM   GENEALOGY G2 ");
                sb.Append("       WHERE G1.GENO_KEY = G2.PARENT_GENO_KEY AND OBJECT = 0)");
                sb.Append("     )");
                sb.Append("    LEFT JOIN GENEALOGY G ON G.GENO_KEY =DG.GENO_KEY");
                // Here the order join is limited to iOrder, so links to other orders add no rows;
                // they only make the type 3 through O1.
                sb.Append("     LEFT JOIN ORDER_DOC_TEMPLATES O ON T.TEMPLATE_ID=O.TEMPLATE_ID AND O.ORDER_ID=" + iOrder.ToString());
                sb.Append("      LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID =O.ORDER_ID ");
                sb.Append("     INNER JOIN FILE_INDEX ON T.FILE_ID = FILE_INDEX.FILE_ID");
                sb.Append("     AND  FILE_TYPE NOT IN(SELECT FILE_TYPE FROM WRENCH_FILE_TYPE_MASTER WHERE IS_RESTRICTED=1)");
                sb.Append("     LEFT JOIN (SELECT DISTINCT  -99 AS OTHER_PRJ ,O1.TEMPLATE_ID FROM ORDER_DOC_TEMPLATES O1 WHERE  O1.ORDER_ID<>" + iOrder.ToString() + ") O1 ");
                sb.Append("     ON  T.TEMPLATE_ID=O1.TEMPLATE_ID");
                sb.Append("     ORDER BY  TEMPLATE_TYPE_VAL ,TEMPLATE_NAME");
                sqlArray = new string[1];
                sqlArray[0] = sb.ToString();
                errMsg = string.Empty;
                retVal = oTools.GetData((oTools.Native), (sqlArray), ref oDsTemplateDtls, ref errMsg);
                // Only a GetData result of exactly -1 is reported as a failure; any other value
                // returns 1 with whatever the DataSet holds.
                if (retVal == -1)
                {
                    rsErr = MsgManager.GetMessage("M_6136") + errMsg;
                    return -1;
                }
                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "DocumentTools", "Document");
                }
                catch { }
                // The exception is logged, and its message also goes back in rsErr.
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
                sqlArray = null;
                sb = null;
            }
        }


        /// <summary>
        /// single list for correspondence
        /// </summary>
        public int GetTemplatesInfoCorrespondence(int iOrder, int iGenoKey, ref DataSet oDsTemplateDtls, ref string rsErr)
        {
            string[] sqlArray = new string[3];
            int retVal = 0;
            string errMsg = string.Empty;
            oDsTemplateDtls = new DataSet();
            StringBuilder sb;
            try
            {
                if (!(iOrder > 0))
                {
                    iOrder = 0;
                }
                sb = new StringBuilder();

                // The server-side branch test here counts only genealogy mappings of templates
                // that also have a TEMPLATE_HTML_LINK row.
                sb.Append("*,IF EXISTS(SELECT 1 FROM   DOC_GENO_TEMPLATES DT");
                sb.Append(" INNER JOIN TEMPLATE_HTML_LINK TL ON DT.TEMPLATE_ID=TL.TEMPLATE_ID ");
                sb.Append("WHERE  GENO_KEY =" + iGenoKey.ToString() + ")");
                // Unlike GetTemplatesInfo, both branches require a TEMPLATE_HTML_LINK row and take
                // the file from it. They return no genealogy or order-number columns, skip the
                // leaf-node and restricted-file-type filters, and use DISTINCT.
                sb.Append("     SELECT distinct\tT.TEMPLATE_ID,TEMPLATE_NAME,'Template' OBJECT,ORIGINAL_F_NAME,PROJECT_DEPENDENT,");
                sb.Append("     FILE_INDEX.FILE_ID as EXT_FILE_ID , CASE  WHEN O.ORDER_ID=" + iOrder.ToString() + " THEN 'Project Dependent'   WHEN OTHER_PRJ=-99 THEN  'Other Project Dependent' ELSE 'Project Independent' END TEMPLATE_TYPE ");
                sb.Append("    , CASE  WHEN O.ORDER_ID=" + iOrder.ToString() + " THEN 1   WHEN OTHER_PRJ=-99 THEN  3 ELSE 2 END TEMPLATE_TYPE_VAL ");
                sb.Append("     ,FILE_NAMING_LOGIC,CASE FILE_NAMING_LOGIC WHEN 0 THEN '<Template name>_<Index number>.<Extension>' ");
                sb.Append("     ELSE '<Document number><Sheet number><Internal Revision Number>.<Extension>' END FILE_NAMING_LOGIC_STR ,ISNULL(O.ORDER_ID,0) ORDER_ID\t\t ");
                sb.Append("     FROM TEMPLATE_HDR T");
                sb.Append("     LEFT JOIN DOC_GENO_TEMPLATES DG ON DG.TEMPLATE_ID=T.TEMPLATE_ID ");
                // Both branches limit the order join to iOrder, so a template linked to this order
                // ranks 1 even if other orders also use it.
                sb.Append("     LEFT JOIN ORDER_DOC_TEMPLATES O ON T.TEMPLATE_ID=O.TEMPLATE_ID AND O.ORDER_ID=" + iOrder.ToString());
                sb.Append("     LEFT JOIN GENEALOGY G ON G.GENO_KEY=DG.GENO_KEY");
                sb.Append("     INNER JOIN TEMPLATE_HTML_LINK THL ON THL.TEMPLATE_ID= T.TEMPLATE_ID    INNER JOIN FILE_INDEX ON THL.FILE_ID = FILE_INDEX.FILE_ID ");
                sb.Append("     LEFT JOIN (SELECT DISTINCT  -99 AS OTHER_PRJ ,O2.TEMPLATE_ID FROM ORDER_DOC_TEMPLATES O2 WHERE  O2.ORDER_ID<>" + iOrder.ToString() + ") O1 ");
                sb.Append("     ON  T.TEMPLATE_ID=O1.TEMPLATE_ID");
                // Mappings to other keys are filtered out, but a template with several HTML links
                // still returns one row per linked file, because EXT_FILE_ID differs.
                sb.Append("     WHERE  DG.GENO_KEY=" + iGenoKey.ToString() + " OR DG.GENO_KEY IS NULL OR DG.GENO_KEY =''");
                sb.Append("     ORDER BY TEMPLATE_TYPE_VAL ,TEMPLATE_NAME");
                sb.Append(" ELSE");
                sb.Append("     SELECT distinct T.TEMPLATE_ID,TEMPLATE_NAME,'Template' OBJECT,ORIGINAL_F_NAME,PROJECT_DEPENDENT,");
                sb.Append("     FILE_INDEX.FILE_ID as EXT_FILE_ID , CASE  WHEN O.ORDER_ID=" + iOrder.ToString() + " THEN 'Project Dependent'   WHEN OTHER_PRJ=-99 THEN  'Other Project Dependent' ELSE 'Project Independent' END TEMPLATE_TYPE ");
                sb.Append("    , CASE  WHEN O.ORDER_ID=" + iOrder.ToString() + " THEN 1   WHEN OTHER_PRJ=-99 THEN  3 ELSE 2 END TEMPLATE_TYPE_VAL ");
                sb.Append("     ,FILE_NAMING_LOGIC,CASE FILE_NAMING_LOGIC WHEN 0 THEN '<Template name>_<Index number>.<Extension>' ");
                sb.Append("     ELSE '<Document number><Sheet number><Internal Revision Number>.<Extension>' END FILE_NAMING_LOGIC_STR ,ISNULL(O.ORDER_ID,0) ORDER_ID\t\t ");
                sb.Append("     FROM TEMPLATE_HDR T");
                sb.Append("     LEFT JOIN DOC_GENO_TEMPLATES DG ON DG.TEMPLATE_ID=T.TEMPLATE_ID ");
                sb.Append("     LEFT JOIN ORDER_DOC_TEMPLATES O ON T.TEMPLATE_ID=O.TEMPLATE_ID AND O.ORDER_ID=" + iOrder.ToString());
                sb.Append("     LEFT JOIN GENEALOGY G ON G.GENO_KEY=DG.GENO_KEY");
                sb.Append("     INNER JOIN TEMPLATE_HTML_LINK THL ON THL.TEMPLATE_ID= T.TEMPLATE_ID    INNER JOIN FILE_INDEX ON THL.FILE_ID = FILE_INDEX.FILE_ID ");
                sb.Append("     LEFT JOIN (SELECT DISTINCT  -99 AS OTHER_PRJ ,O1.TEMPLATE_ID FROM ORDER_DOC_TEMPLATES O1 WHERE  O1.ORDER_ID<>" + iOrder.ToString() + ") O1 ");
                sb.Append("     ON  T.TEMPLATE_ID=O1.TEMPLATE_ID");
                sb.Append("     ORDER BY  TEMPLATE_TYPE_VAL ,TEMPLATE_NAME");
                sqlArray = new string[1];
                sqlArray[0] = sb.ToString();
                errMsg = string.Empty;
                retVal = oTools.GetData((oTools.Native), (sqlArray), ref oDsTemplateDtls, ref errMsg);
                // As in GetTemplatesInfo, only a result of exactly -1 counts as a failure.
                if (retVal == -1)
                {
                    rsErr = MsgManager.GetMessage("M_6136") + errMsg;
                    return -1;
                }
                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "DocumentTools", "Document");
                }
                catch { }
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
                sqlArray = null;
                sb = null;
            }
        }
        
        #region JIRA-3651 - Transmittal Document Records Filtering Based on Document Workflow Status
        /// <summary>
        /// This method is used to Check whether Document has Workflow State or not against each
        /// selected Document Record and ValidateReleaseTransDocs record validate every Doc against 2 conditions
        /// coming from Document Record Module & WBS Tab Document List and show Appropriate Message
        /// Note:- Document can have Workflow State in either case YES or NO
        /// </summary>
        /// <param name="oDtSelectedDocs">Have the Releated Document Details</param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        public int ValidateReleaseTransDocs(ref DataTable oDtSelectedDocs, ref string sErr)
        {
            int iReturnValue = -1;
            // sErr is cleared first. After that, the workflow checks and the catch can write to
            // it.
            sErr = string.Empty;
            int iDocPin = -1;
            Workflow.cWorkFlow oWorkFlowClass = null;
            bool bWFPresent = false;
            bool bResult = false;
            DialogResult diaConnectionResult = DialogResult.OK;
            string sMessage = string.Empty;
            string sUserResult = string.Empty;

            try
            {
                // A null or empty table skips every check and returns -1.
                if (oDtSelectedDocs != null && oDtSelectedDocs.Rows.Count > 0)
                {
                    // IDOC_ID is required; without it the thrown exception is caught below,
                    // logged, and -1 is returned with its message.
                    if (!oDtSelectedDocs.Columns.Contains("IDOC_ID"))
                        throw new ApplicationException("Invalid document's data provided.");

                    oWorkFlowClass = new Workflow.cWorkFlow(ref oTools);

                    // HAS_WF is added as a boolean column when missing and set on every row, so
                    // the caller's table changes even when the result is -1.
                    if (!oDtSelectedDocs.Columns.Contains("HAS_WF"))
                        oDtSelectedDocs.Columns.Add("HAS_WF",typeof(bool));
                   
                    foreach (DataRow dr in oDtSelectedDocs.Rows)
                    {
                        // A non-numeric IDOC_ID parses to 0 and is still checked.
                        int.TryParse(dr["IDOC_ID"].ToString(), out iDocPin);                       
                        HasWorkFlow(iDocPin, ref bWFPresent, ref sErr);//Check Doc has WF
                        // The connected-task check runs only when the document itself reports no
                        // workflow, so HAS_WF is true when either one has a workflow.
                        if (!bWFPresent) //if Doc doesn't have WF then check whether it has connected task WF                        
                             CheckConnectedTaskWorkFlow(iDocPin, ref bWFPresent, ref sErr);                        
                        dr["HAS_WF"] = bWFPresent; //to found document is having wf or not
                    }

                    // Some rows have a workflow and some do not. This case always returns -1; only
                    // the side effect depends on oTools.iTransmittalType.
                    if (oDtSelectedDocs.Select("HAS_WF=true").Length > 0 && oDtSelectedDocs.Select("HAS_WF=false").Length > 0)
                    {
                        iReturnValue = -1;

                        if (oTools.iTransmittalType != 0)
                        {
                            DataSet oDsListOfDetails = new DataSet();
                            // DataSet.Tables.Add needs a table that belongs to no DataSet yet.
                            // Afterwards the caller's table belongs to this new DataSet, which the
                            // details form receives through oDsValues.
                            oDsListOfDetails.Tables.Add(oDtSelectedDocs);

                            sMessage = "Documents with Linked Workflow or Linked object and Documents without Linked workflows \ncannot exist together in a Transmittal. Click 'Show Details' to see more.";

                            Utilities.frmMessageDetails frmMessageDetails = new Utilities.frmMessageDetails(MessageBoxIcon.Information, ref oTools);

                            // The message, UIFrom and oDsValues are all set before ShowDialog, so
                            // the modal form has them when it opens.
                            frmMessageDetails.sShowMessage = sMessage;
                            frmMessageDetails.UIFrom = "TransDocsWithDiffWFStatus";
                            frmMessageDetails.oDsValues = oDsListOfDetails;
                            frmMessageDetails.BringToFront();
                            frmMessageDetails.ShowDialog();
                        }
                        else
                        {
                             // With iTransmittalType 0, no dialog is shown; instead the shared
                             // oTools value is set to -1, where later code that reads it will see
                             // the change.
                             oTools.iTransmittalType = -1;
                        }
                    }
                    //if faced this if loop then there won't be any warning message
                    if (oDtSelectedDocs.Select("HAS_WF=true").Length > 0 && oDtSelectedDocs.Select("HAS_WF=false").Length == 0)
                    iReturnValue = 1;

                    // A uniform selection, all with or all without a workflow, returns 1. Every
                    // row holds true or false, so exactly one of the three checks applies.
                    if (oDtSelectedDocs.Select("HAS_WF=true").Length == 0 && oDtSelectedDocs.Select("HAS_WF=false").Length > 0)
                    iReturnValue = 1; 
                }
            }
            catch (Exception Ex)
            {
                sErr = Ex.Message;
                try
                {
                    // The exception is logged through oTools.ErrorLog; the caller gets -1 and the
                    // message in sErr.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", "TransmittalTools.cs", "Utilities");
                }
                catch { }
            }
            finally
            {
                oWorkFlowClass = null;
            }
            return iReturnValue;
        }
        #endregion JIRA-3651 - Transmittal Document Records Filtering Based on Document Workflow Status

    }
}
