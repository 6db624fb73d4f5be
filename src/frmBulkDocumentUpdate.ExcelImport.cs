/*
 * Imports a bulk document update sheet from Excel into oDsCommon and prepares each row for the
 * update. ImportFromExcelDocuments reads the workbook through the AppLink helpers and checks the
 * required template columns. It renames headers to internal field names and adds working columns,
 * then drops incomplete rows. It then resolves each row's project, genealogy, approval code,
 * origin and existing revision data through GetProjectID, GetGenoKey, GetApprovalReqCode and
 * direct DOC_INFO queries. The form fields iMode, oDsOriginMaster and iDefaultRevID shape the
 * result; iDefaultRevID is the fallback revision series that CollectDefaultRevisionSeries stores.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Document
{
    public partial class frmBulkDocumentUpdate : System.Windows.Forms.Form
    {
        /*imports document from Excel file template*/
        #region Import From Excel Document
        private int ImportFromExcelDocuments(string sFileName, ref DataSet oDsCommon, ref string rsErr)
        {
            // Declared and left null; nothing in this method assigns or disposes them.
            OleDbConnection oExcelConnection = null;
            OleDbDataAdapter oleAdpExcelAdapter = null;

            // Any exception thrown inside this block, including the deliberate throws after failed
            // lookups, ends in the outer catch, which copies its message to rsErr and returns -1.
            try
            {
                DataSet oDs = new DataSet();

                // These columns are added to the imported table further down. A DataColumn can
                // belong to only one table, so new instances are built on every call.
                DataColumn oDCOrderID = new DataColumn("ORDER_ID", typeof(int));
                DataColumn oDCGenoKey = new DataColumn("GENO_KEY", typeof(int));
                DataColumn oDCRevId = new DataColumn("REV_ID", typeof(int));
                DataColumn oDCSlrNO = new DataColumn("SLRNO", typeof(int));
                DataColumn oDCGenoType = new DataColumn("GENO_TYPE", typeof(int));

                DataColumn oDCDocOrginType = new DataColumn("DOC_ORIGIN_TYPE", typeof(int));
                DataColumn oDCDocOrginTypeDescr = new DataColumn("DOC_ORIGIN_TYPE_DESCR", typeof(string));
                DataColumn oDCDocOrgin = new DataColumn("DOC_ORIGIN", typeof(string));
                DataColumn oDCDocOrginName = new DataColumn("DOC_ORIGIN_NAME", typeof(string));
                DataColumn oDCLCSRVID = new DataColumn("LCS_REV_ID", typeof(int));
                DataColumn oDCLCSUserRevNo = new DataColumn("LCS_USER_REV_NO", typeof(string));

                DataColumn oDCLCSUserRevIndex = new DataColumn("USER_INT_REV_ID", typeof(int));
                DataColumn oDCLCSStatus = new DataColumn("LCS_STATUS", typeof(string));
                DataColumn oDCAPApprovalReqCode = new DataColumn("APR_REQ_CODE", typeof(string));

                DataColumn oDCUserRevNoValue = new DataColumn("USER_REV_NO_VALUE", typeof(string));
                DataColumn oDCUserRevNoIndex = new DataColumn("USER_REV_NO_INDEX", typeof(int));
                DataColumn oDCUserRevNoStatus = new DataColumn("USER_REV_NO_STATUS", typeof(int));
                DataColumn oDCUserRevSeriesId = new DataColumn("USER_REV_SERIES_ID", typeof(int));

                int iRetVal = -1;
                int iGenoKey = 0;
                int iProjRevID = 0;
                int iGenoRevID = 0;
                int iGenoType = 0;
                int iDocOrgCode = 0;
                int iRet = 0;

                string sErr = string.Empty;
                int iOrderID = -1;

                int iSnoCol = 0;

                int iFileOpenStatus = 0;
                int iDocRevSeriesId = 0;
                try
                {
                    // Forces a full collection and waits for pending finalizers before the file is
                    // checked, so objects awaiting finalization have run first. A failure here is
                    // only logged and never stops the import.
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                catch (Exception oExp)
                {
                    try { this.oTools.ErrorLog(oExp.ToString(), oExp.Message, "", this.Name, "Document"); }
                    catch { }
                }

                #region ValidateFileOpening
                try
                {
                    #region ValidateFileOpening
                    // A file that cannot be opened for writing stops the import with message
                    // M_3870. An exception from the check itself is only logged, and the import
                    // goes on.
                    if (this.oTools.CanWrite(sFileName, ref sErr) == false)
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_3870");
                        return -1;
                    }
                    #endregion
                }
                catch (Exception oExp)
                {
                    try { this.oTools.ErrorLog(oExp.ToString(), oExp.Message, "", this.Name, "Document"); }
                    catch { }
                }
                #endregion

                #region Step 1 Get Sheets From Excel

                string sNewInputFileName, sScreenName, sErrMssg, sRevSeriesName;

                sNewInputFileName = sScreenName = sErrMssg = sRevSeriesName = String.Empty;


                string[] sSheetName = null;
                AppLink.WrenchExcelLink oXL = new AppLink.WrenchExcelLink();




                // The sheet names are fetched only to confirm the workbook can be read. A null or
                // empty result becomes an exception whose text reaches rsErr through the outer
                // catch.
                sSheetName = oXL.GetExcelSheetNamesSSG(sFileName);
                if (sSheetName == null || sSheetName.Length < 1)
                    throw new Exception("Failed to retrieve data from the excel file.");

                int iRetVal1 = -1;
                AppLink.ExcelInterface oXLInnter = new AppLink.ExcelInterface(ref this.oTools);

                // Fills the caller's oDsCommon directly, so on any later failure the caller still
                // holds a partly processed data set.
                iRetVal1 = oXLInnter.GetExcelDataToDataSetSSG(sFileName, ref oDsCommon);


                // A return below 1 from the Excel reader is reported as an invalid file, without
                // any further detail.
                if (iRetVal1 < 1)
                {
                    rsErr = "Invalid Excel File Selected";
                    return -1;
                }

                iRetVal1 = 1;
                #endregion
                #region Validate Opening File For Write

                try
                {
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                }
                catch (Exception oExp)
                {
                    try { this.oTools.ErrorLog(oExp.ToString(), oExp.Message, "", this.Name, "Document"); }
                    catch { }
                }

                //Check the page count of the Excel....
                if (oDsCommon.Tables.Count == 0)
                {
                    // The first table is treated as the template sheet; a workbook that yields no
                    // tables is rejected with message M_4056.
                    rsErr = WMsg.MsgManager.GetMessage("M_4056");
                    return -1;
                }
                // Checks the visible template headers before any renaming. Each missing header
                // produces its own error message.
                if (!oDsCommon.Tables[0].Columns.Contains("Genealogy"))
                {
                    rsErr = "Invalid template for bulk update. Template should have the column: Genealogy.";
                    return -1;
                }

                if (!oDsCommon.Tables[0].Columns.Contains("Sheet Number"))
                {
                    rsErr = "Invalid template for bulk update. Template should have the column: Sheet Number.";
                    return -1;
                }
                // Unique ID is required only when iMode is 0. In mode 1, rows are matched to
                // documents by document and sheet number further down.
                if (iMode == 0 && !oDsCommon.Tables[0].Columns.Contains("Unique ID"))
                {
                    rsErr = "Invalid template for bulk update. Template should have the column: Unique ID.";
                    return -1;
                }
                if (!oDsCommon.Tables[0].Columns.Contains("Document Number"))
                {
                    rsErr = "Invalid template for bulk update. Template should have the column: Document Number.";
                    return -1;
                }
                #endregion
                
                if ((oDsCommon.Tables.Count > 0) && (oDsCommon.Tables[0].Rows.Count > 0))
                {
                    // Every '#' in a header becomes '.', so header names containing periods can be
                    // found later by their dotted form.
                    for (int k = 0; k < oDsCommon.Tables[0].Columns.Count; k++)
                    {
                        if (oDsCommon.Tables[0].Columns[k].ColumnName.Contains("#"))
                        {
                            oDsCommon.Tables[0].Columns[k].ColumnName = oDsCommon.Tables[0].Columns[k].ColumnName.ToString().Replace("#", ".");
                            oDsCommon.AcceptChanges();

                        }
                    }
                }

                oDsCommon.AcceptChanges();
                // FillWrenchDefaultFields fills oDs with the field mapping for "DOC". Each mapping
                // row pairs a FIELD name, as it appears in the sheet, with an ORGINAL name used
                // internally.
                iRetVal = FillWrenchDefaultFields(ref oDs, "DOC", ref sErr);
                if (iRetVal != 1) throw new Exception(sErr);

                if ((oDs != null) && (oDs.Tables.Count > 0) && (oDs.Tables[0].Rows.Count > 0))
                {
                    foreach (DataRow rw in oDs.Tables[0].Rows)
                    {
                        if ((oDsCommon != null) && (oDsCommon.Tables.Count > 0) && (oDsCommon.Tables[0].Columns.Count > 0))
                        {
                            // A sheet column named FIELD is renamed to ORGINAL unless its name
                            // already contains that text, or a column with that name already
                            // exists. Later steps read names such as GENEALOGY_STRING, SHEET_NO,
                            // DOCUMENT_NO and REV_NO_VALUE, which come from this rename or from
                            // the sheet itself.
                            if (oDsCommon.Tables[0].Columns.Contains(rw["FIELD"].ToString()))
                            {
                                if (!(oDsCommon.Tables[0].Columns[rw["FIELD"].ToString()].ColumnName.Contains(rw["ORGINAL"].ToString())))
                                {
                                    if (!(oDsCommon.Tables[0].Columns.Contains(rw["ORGINAL"].ToString())))
                                        oDsCommon.Tables[0].Columns[rw["FIELD"].ToString()].ColumnName = rw["ORGINAL"].ToString();
                                }
                            }
                        }


                    }
                    oDsCommon.AcceptChanges();
                }

                // These columns are added without checking, so a sheet that already has a column
                // with one of these names makes Add throw. The outer catch then turns that into
                // -1.
                oDsCommon.Tables[0].Columns.Add(oDCOrderID);
                oDsCommon.Tables[0].Columns.Add(oDCGenoKey);
                oDsCommon.Tables[0].Columns.Add(oDCRevId);
                oDsCommon.Tables[0].Columns.Add(oDCSlrNO);
                oDsCommon.Tables[0].Columns.Add(oDCGenoType);

                oDsCommon.Tables[0].Columns.Add(oDCAPApprovalReqCode);
                // The origin columns may already have come from the sheet or from the rename, so
                // they are added only when absent.
                if (!oDsCommon.Tables[0].Columns.Contains("DOC_ORIGIN_TYPE")) oDsCommon.Tables[0].Columns.Add(oDCDocOrginType);
                if (!oDsCommon.Tables[0].Columns.Contains("DOC_ORIGIN_TYPE_DESCR")) oDsCommon.Tables[0].Columns.Add(oDCDocOrginTypeDescr);
                if (!oDsCommon.Tables[0].Columns.Contains("DOC_ORIGIN")) oDsCommon.Tables[0].Columns.Add(oDCDocOrgin);
                if (!oDsCommon.Tables[0].Columns.Contains("DOC_ORIGIN_NAME")) oDsCommon.Tables[0].Columns.Add(oDCDocOrginName);
                oDsCommon.Tables[0].Columns.Add(oDCLCSRVID);
                oDsCommon.Tables[0].Columns.Add(oDCLCSUserRevNo);
                oDsCommon.Tables[0].Columns.Add(oDCLCSUserRevIndex);
                oDsCommon.Tables[0].Columns.Add(oDCLCSStatus);

                oDsCommon.AcceptChanges();
                string[] sTelescopedData = new string[1];



                //// remove all rows which don't have genealogy, sheet no and doc number
                #region Remove Unwanted Rows

                iSnoCol = 0;
                // When a row is removed, the index steps back so that the row which moved into its
                // slot is examined next. For rows A, B, C, removing B at index 1 sets the index to
                // 0, and the loop then moves to 1, which is now C.
                for (; iSnoCol < oDsCommon.Tables[0].Rows.Count; iSnoCol++)
                {

                    int iOrderId = -2;
                    int iDocRevSeriesIds = 0;
                    int iGenoKeys = -1;
                    int iGenoTypes = 0;
                    int iDocOrginCodes = 0;
                    string sGenealogyStrings = string.Empty;
                    string sErrs = string.Empty;
                    int iGenoRevIDs = -1;
                    string[] sGenoDetails = new string[2];



                    // A row is dropped if it has no genealogy string, no sheet number or no
                    // document number. Each test is skipped when its column does not exist.
                    if (oDsCommon.Tables[0].Columns.Contains("GENEALOGY_STRING") && oDsCommon.Tables[0].Rows[iSnoCol]["GENEALOGY_STRING"].ToString() == "")
                    {
                        oDsCommon.Tables[0].Rows.Remove(oDsCommon.Tables[0].Rows[iSnoCol]);
                        iSnoCol--;
                        continue;
                    }
                    else if (oDsCommon.Tables[0].Columns.Contains("SHEET_NO") && oDsCommon.Tables[0].Rows[iSnoCol]["SHEET_NO"].ToString() == "")
                    {
                        oDsCommon.Tables[0].Rows.Remove(oDsCommon.Tables[0].Rows[iSnoCol]);
                        iSnoCol--;
                        continue;

                    }

                    else if (oDsCommon.Tables[0].Columns.Contains("DOCUMENT_NO") && oDsCommon.Tables[0].Rows[iSnoCol]["DOCUMENT_NO"].ToString() == "")
                    {
                        oDsCommon.Tables[0].Rows.Remove(oDsCommon.Tables[0].Rows[iSnoCol]);
                        iSnoCol--;
                        continue;
                    }

                    else if (oDsCommon.Tables[0].Columns.Contains("REV_NO_VALUE") && oDsCommon.Tables[0].Rows[iSnoCol]["REV_NO_VALUE"].ToString() == "")
                    {
                        if (oDsCommon.Tables[0].Columns.Contains("GENEALOGY_STRING"))
                        {
                            iRetVal = GetGenoKey(oDsCommon.Tables[0].Rows[iSnoCol]["GENEALOGY_STRING"].ToString(), ref iGenoKeys, ref iGenoRevIDs, ref iGenoTypes, ref iDocOrginCodes, ref sErr);
                            if (iRetVal != 1) throw new Exception(sErr);

                        }

                        if (!(iGenoTypes == 1))
                        {
                            oDsCommon.Tables[0].Rows.Remove(oDsCommon.Tables[0].Rows[iSnoCol]);
                            iSnoCol--;
                            continue;
                        }
                    }
                }


                oDsCommon.AcceptChanges();

                #endregion

                #region RowParsing
                iSnoCol = 0;
                // Second pass over the surviving rows. It resolves the database keys and revision
                // data for each row and writes them into the working columns.
                for (; iSnoCol < oDsCommon.Tables[0].Rows.Count; iSnoCol++)
                {

                    int iOrderId = -2;
                    int iDocRevSeriesIds = 0;
                    int iGenoKeys = -1;
                    int iGenoTypes = 0;
                    int iDocOrginCodes = 0;
                    int iLcsRevId = 0;
                    string sLcsUserRevNo = string.Empty;
                    string sGenealogyStrings = string.Empty;
                    string sErrs = string.Empty;
                    int iGenoRevIDs = 0;
                    string[] sGenoDetails = new string[2];

                    // A project that is not found is not an error. GetProjectID then returns order
                    // -2 and series 0, and ORDER_ID is written as -2.
                    if (oDsCommon.Tables[0].Columns.Contains("Project Number") && oDsCommon.Tables[0].Rows[iSnoCol]["Project Number"].ToString().Length > 0)
                    {
                        iRetVal = GetProjectID((oDsCommon.Tables[0].Rows[iSnoCol]["Project Number"].ToString()), ref iOrderId, ref iDocRevSeriesIds, ref sErr);
                        if (iRetVal != 1)
                            throw new Exception(sErr);
                    }

                    // A sheet number longer than 16 characters aborts the whole import with
                    // message M_6903, not just this row.
                    if (oDsCommon.Tables[0].Columns.Contains("SHEET_NO") && oDsCommon.Tables[0].Rows[iSnoCol]["SHEET_NO"].ToString().Length > 16)
                    {
                        sErr = WMsg.MsgManager.GetMessage("M_6903");
                        throw new Exception(sErr);

                    }


                    if (oDsCommon.Tables[0].Columns.Contains("GENEALOGY_STRING"))
                    {
                        iRetVal = GetGenoKey(oDsCommon.Tables[0].Rows[iSnoCol]["GENEALOGY_STRING"].ToString(), ref iGenoKeys, ref iGenoRevIDs, ref iGenoTypes, ref iDocOrginCodes, ref sErr);
                        if (iRetVal != 1)
                            throw new Exception(sErr);
                    }

                    if (oDsCommon.Tables[0].Columns.Contains("APR_REQ_DESC"))
                    {
                        // The approval code is returned in sGenealogyStrings, which starts empty.
                        // A description with no match therefore leaves APR_REQ_CODE as an empty
                        // string.
                        iRetVal = GetApprovalReqCode((oDsCommon.Tables[0].Rows[iSnoCol]["APR_REQ_DESC"].ToString()), ref sGenealogyStrings);
                        if (iRetVal != 1)
                            throw new Exception(sErr);
                    }


                    if (oDsCommon.Tables[0].Columns.Contains("ORDER_ID")) oDsCommon.Tables[0].Rows[iSnoCol]["ORDER_ID"] = iOrderId;
                    if (oDsCommon.Tables[0].Columns.Contains("GENO_KEY")) oDsCommon.Tables[0].Rows[iSnoCol]["GENO_KEY"] = iGenoKeys;
                    if (oDsCommon.Tables[0].Columns.Contains("GENO_TYPE")) oDsCommon.Tables[0].Rows[iSnoCol]["GENO_TYPE"] = iGenoTypes;
                    if (oDsCommon.Tables[0].Columns.Contains("APR_REQ_CODE")) oDsCommon.Tables[0].Rows[iSnoCol]["APR_REQ_CODE"] = sGenealogyStrings;
                    // The check is made on each row, so the column is added only on the first pass
                    // when the sheet did not supply it.
                    if (!oDsCommon.Tables[0].Columns.Contains("USER_REV_NO_VALUE")) oDsCommon.Tables[0].Columns.Add(oDCUserRevNoValue);
                   
           
                    // These are placeholders: LCS_REV_ID is 0, LCS_USER_REV_NO is empty and
                    // LCS_STATUS is sScreenName, which is still empty. LCS_REV_ID can be
                    // overwritten below from an existing document.
                    oDsCommon.Tables[0].Rows[iSnoCol]["LCS_REV_ID"] = iLcsRevId;
                    oDsCommon.Tables[0].Rows[iSnoCol]["LCS_USER_REV_NO"] = sLcsUserRevNo;
                    oDsCommon.Tables[0].Rows[iSnoCol]["LCS_STATUS"] = sScreenName;



                 

                    //getting document origin Code and description by passing Document Origin

                    if (oDsCommon.Tables[0].Columns.Contains("Origin Type"))
                    {
                        if (oDsCommon.Tables[0].Rows[iSnoCol]["Origin Type"].ToString() != string.Empty)
                        {
                           
                            // Looks up the origin type by its description in the form's origin
                            // master table. Single quotes are doubled for DataTable filter syntax.
                            // If nothing matches, both origin type columns keep whatever they
                            // held.
                            DataRow[] oOriginType = oDsOriginMaster.Tables[0].Select("DESCR='" + oDsCommon.Tables[0].Rows[iSnoCol]["Origin Type"].ToString().Replace("'", "''") + "'");
                            if (oOriginType.Length != 0)
                            {
                                oDsCommon.Tables[0].Rows[iSnoCol]["DOC_ORIGIN_TYPE_DESCR"] = oOriginType[0]["DESCR"].ToString();
                                oDsCommon.Tables[0].Rows[iSnoCol]["DOC_ORIGIN_TYPE"] = oOriginType[0]["ID"].ToString();
                            }

                        }

                    }
                    if (oDsCommon.Tables[0].Columns.Contains("Origin Name"))
                    {
                        if (oDsCommon.Tables[0].Rows[iSnoCol]["Origin Name"].ToString() != string.Empty)
                        {
                            // Splits "code (name)" on '('. For "ABC (Vendor X)" the parts are "ABC
                            // " and "Vendor X)": DOC_ORIGIN becomes "ABC " with its space kept,
                            // and DOC_ORIGIN_NAME becomes "Vendor X". Parts after the second '('
                            // are ignored.
                            string[] sDocName = oDsCommon.Tables[0].Rows[iSnoCol]["Origin Name"].ToString().Split('(');
                            if (sDocName.Length > 1)
                            {
                                oDsCommon.Tables[0].Rows[iSnoCol]["DOC_ORIGIN"] = (object)(sDocName[0] != "" ? sDocName[0] : System.DBNull.Value);
                                oDsCommon.Tables[0].Rows[iSnoCol]["DOC_ORIGIN_NAME"] = sDocName[1].Trim().EndsWith(")") ? sDocName[1].Trim().Substring(0, sDocName[1].Trim().Length - 1) : sDocName[1].Trim();
                            }
                            else if (sDocName.Length == 1)
                            {
                                oDsCommon.Tables[0].Rows[iSnoCol]["DOC_ORIGIN"] = (object)(sDocName[0] != "" ? sDocName[0] : System.DBNull.Value);
                                oDsCommon.Tables[0].Rows[iSnoCol]["DOC_ORIGIN_NAME"] = (object)(sDocName[0] != "" ? sDocName[0] : System.DBNull.Value);
                            }

                        }

                    }

                    int iAvailableId = 0;
                    int iExistedGeno = 0;
                    string sDocNumber = string.Empty;
                    string sSheetNo = string.Empty;
                    string[] decTele = new string[1];
                    DataSet dsTele = new DataSet();
                    // Column lookup by name in a DataColumnCollection ignores case, so this
                    // matches the "Unique ID" header. A value that does not parse leaves the id as
                    // 0.
                    if (oDsCommon.Tables[0].Columns.Contains("Unique id"))
                    {
                        int.TryParse(oDsCommon.Tables[0].Rows[iSnoCol]["Unique id"].ToString(), out iAvailableId);
                        decTele[0] = "*, SELECT geno_key,USER_REV_NO_VALUE,USER_REV_NO_INDEX,USER_REV_SERIES_ID,USER_REV_NO_STATUS,REV_SERIES_ID FROM DOC_INFO WHERE idoc_id=" + iAvailableId.ToString();

                    }
                    else
                    {
                        // Without a unique id, the existing document is found by its document
                        // number and sheet number together.
                        sDocNumber = oDsCommon.Tables[0].Rows[iSnoCol]["DOCUMENT_NO"].ToString();
                        sSheetNo = oDsCommon.Tables[0].Rows[iSnoCol]["SHEET_NO"].ToString();
                        decTele[0] = "*, SELECT geno_key,USER_REV_NO_VALUE,USER_REV_NO_INDEX,USER_REV_SERIES_ID,USER_REV_NO_STATUS,REV_SERIES_ID FROM DOC_INFO WHERE DOC_NO= N'" + oTools.CompileSQL(sDocNumber) +
                            "' AND SHEET_NO = N'" + oTools.CompileSQL(sSheetNo) + "'";
                    }

                    // The return code is not used here; only a non-empty sErr counts as failure.
                    iRetVal = oTools.GetData(oTools.Native, decTele, ref dsTele, ref sErr);


                    if (sErr.Length > 0)
                    {
                        throw new Exception(sErr);
                    }

                    // Only the first matching document is used. Its genealogy key is kept for the
                    // revision series choice below.
                    if ((dsTele != null) && (dsTele.Tables.Count > 0) && (dsTele.Tables[0].Rows.Count > 0))
                    {
                        int.TryParse(dsTele.Tables[0].Rows[0]["geno_key"].ToString(), out iExistedGeno);
                        // The document's existing revision value, series id and index are copied
                        // in only when the sheet left USER_REV_NO_VALUE null. A value the user
                        // entered is kept as it is.
                        if (oDsCommon.Tables[0].Rows[iSnoCol]["USER_REV_NO_VALUE"].ToString() == string.Empty
                            && (oDsCommon.Tables[0].Rows[iSnoCol]["USER_REV_NO_VALUE"] == System.DBNull.Value))
                        {
                            oDsCommon.Tables[0].Rows[iSnoCol]["USER_REV_NO_VALUE"] = dsTele.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString();
                            oDsCommon.Tables[0].Rows[iSnoCol]["LCS_REV_ID"] = dsTele.Tables[0].Rows[0]["USER_REV_SERIES_ID"];
                            oDsCommon.Tables[0].Rows[iSnoCol]["USER_INT_REV_ID"] = dsTele.Tables[0].Rows[0]["USER_REV_NO_INDEX"];

                        }
                    }


                    // Revision series precedence: the project's series comes first. Next is the
                    // genealogy's series, unless the document already exists under the same
                    // genealogy, in which case its stored REV_SERIES_ID is kept. Otherwise
                    // iDefaultRevID is used. For example, with no project, genealogy series 7 and
                    // resolved key 12: an existing document under key 12 keeps its series, while
                    // one under key 13 gets 7.
                    if (iDocRevSeriesIds != 0)
                    {

                        if (oDsCommon.Tables[0].Columns.Contains("REV_ID")) oDsCommon.Tables[0].Rows[iSnoCol]["REV_ID"] = iDocRevSeriesIds;

                    }
                    else if (iGenoRevIDs != 0)
                    {
                        if (iExistedGeno != iGenoKeys)
                        {
                            if (oDsCommon.Tables[0].Columns.Contains("REV_ID")) oDsCommon.Tables[0].Rows[iSnoCol]["REV_ID"] = iGenoRevIDs;
                        }
                        else
                        {
                            if (oDsCommon.Tables[0].Columns.Contains("REV_ID")) oDsCommon.Tables[0].Rows[iSnoCol]["REV_ID"] = dsTele.Tables[0].Rows[0]["REV_SERIES_ID"];
                        }
                    }
                    else
                    {
                        // iDefaultRevID is a form field; it holds the series that
                        // CollectDefaultRevisionSeries stored, or its previous value.
                        if (oDsCommon.Tables[0].Columns.Contains("REV_ID")) oDsCommon.Tables[0].Rows[iSnoCol]["REV_ID"] = iDefaultRevID;
                    }



                }

                oDsCommon.AcceptChanges();
                #endregion
                // retrieving data
                #region retrieve data
                if (iMode == 1)
                {
                    // Mode 1 works only on documents that already exist. One query fetches the
                    // DOC_INFO ids for all sheet and document pairs, joined with OR.
                    string[] decTelescope = new string[1];
                    DataSet dsTelescope = new DataSet();
                    string sDocSheetCond = string.Empty;
                    sErr = string.Empty;
                    decTelescope[0] = "*, SELECT IDOC_ID, SHEET_NO, DOC_NO FROM DOC_INFO WHERE ";
                    if (oDsCommon != null && oDsCommon.Tables.Count > 0 && oDsCommon.Tables[0].Rows.Count > 0)
                    {
                        for (int iC = 0; iC < oDsCommon.Tables[0].Rows.Count; iC++)
                        {
                            if (oDsCommon.Tables[0].Columns.Contains("SHEET_NO") && oDsCommon.Tables[0].Columns.Contains("DOCUMENT_NO"))
                            {
                                if (sDocSheetCond == string.Empty)
                                {
                                    sDocSheetCond = " ( SHEET_NO =  N'" + oTools.CompileSQL(oDsCommon.Tables[0].Rows[iC]["SHEET_NO"].ToString()) +
                                   "' AND DOC_NO =  N'" + oTools.CompileSQL(oDsCommon.Tables[0].Rows[iC]["DOCUMENT_NO"].ToString()) + "') ";
                                }
                                else
                                {
                                    sDocSheetCond += " OR ( SHEET_NO =  N'" + oTools.CompileSQL(oDsCommon.Tables[0].Rows[iC]["SHEET_NO"].ToString()) +
                                   "' AND DOC_NO =  N'" + oTools.CompileSQL(oDsCommon.Tables[0].Rows[iC]["DOCUMENT_NO"].ToString()) + "') ";
                                }
                            }
                        }
                    }
                    decTelescope[0] += sDocSheetCond;

                    // A non-empty sErr from this query is rethrown and reported through rsErr.
                    iRetVal = oTools.GetData(oTools.Native, decTelescope, ref dsTelescope, ref sErr);

                    if (sErr.Length == 0)
                    {
                        string sShetNoTel = string.Empty;
                        string sDocNoTel = string.Empty;
                        string sIdoc_Id = string.Empty;
                        // IDOC_ID is filled with the matching document id, or with -1 when no
                        // DOC_INFO row has the same sheet and document number.
                        if (!oDsCommon.Tables[0].Columns.Contains("IDOC_ID")) oDsCommon.Tables[0].Columns.Add("IDOC_ID", typeof(System.Int32));
                        for (int i = 0; i < oDsCommon.Tables[0].Rows.Count; i++)
                        {
                            if (oDsCommon.Tables[0].Columns.Contains("SHEET_NO")) sShetNoTel = oDsCommon.Tables[0].Rows[i]["SHEET_NO"].ToString();
                            if (oDsCommon.Tables[0].Columns.Contains("DOCUMENT_NO")) sDocNoTel = oDsCommon.Tables[0].Rows[i]["DOCUMENT_NO"].ToString();
                            if ((dsTelescope.Tables[0].Columns.Contains("SHEET_NO")) && (dsTelescope.Tables[0].Columns.Contains("DOC_NO")))
                            {
                                if (dsTelescope.Tables[0].Select("SHEET_NO = '" + oTools.CompileSQL(sShetNoTel) + "' AND DOC_NO = '" + oTools.CompileSQL(sDocNoTel) + "' ").Length != 0)
                                {
                                    sIdoc_Id = dsTelescope.Tables[0].Select("SHEET_NO = '" + oTools.CompileSQL(sShetNoTel) + "' AND DOC_NO = '" + oTools.CompileSQL(sDocNoTel) + "' ")[0]["IDOC_ID"].ToString();
                                    oDsCommon.Tables[0].Rows[i]["IDOC_ID"] = sIdoc_Id;
                                }
                                else
                                    oDsCommon.Tables[0].Rows[i]["IDOC_ID"] = -1;
                            }
                        }

                        if ((oDsCommon.Tables[0].Columns.Contains("IDOC_ID")) && (oDsCommon.Tables[0].Columns.Contains("SHEET_NO")) && (oDsCommon.Tables[0].Columns.Contains("DOCUMENT_NO")))
                        {
                            // Every row marked -1 is removed. Each removal selects the row again
                            // by its marker, sheet number and document number, and removes the
                            // first match. Rows with the same pair are therefore removed one at a
                            // time until none remain.
                            if (oDsCommon.Tables[0].Select("IDOC_ID = '-1'").Length != 0)
                            {
                                DataRow[] drData = oDsCommon.Tables[0].Select("IDOC_ID = '-1'");
                                for (int k = 0; k < drData.Length; k++)
                                    oDsCommon.Tables[0].Rows.Remove(oDsCommon.Tables[0].Select("IDOC_ID = '-1'" + " AND SHEET_NO = '" + oTools.CompileSQL(drData[k]["SHEET_NO"].ToString()) + "' AND DOCUMENT_NO = '" + oTools.CompileSQL(drData[k]["DOCUMENT_NO"].ToString()) + "'")[0]);
                            }
                        }

                        oDsCommon.AcceptChanges();


                    }
                    else throw new Exception(sErr);
                }
                #endregion


                // Returns 1 with oDsCommon holding only the rows that survived filtering, plus all
                // the working columns.
                return 1;
            }
            catch (Exception oExp)
            {
                rsErr = oExp.Message;
                return -1;
            }
            finally
            {

            }
        }
        #endregion
        #region Get Approval Req Code

        // Getting Approval Req Code by passing Description

        private int GetApprovalReqCode(string sAppReqDesc, ref string sAppReqCode)
        {

            try
            {
                string[] sTelescopedData = new string[1];
                DataSet dsGenKeyCol = new DataSet();
                string sErr = string.Empty;
                string sErrored = string.Empty;
                int iRetVal = -1;
                sTelescopedData[0] = "*, SELECT APR_REQ_CODE FROM DOC_APR_REQ_CODES_MSTR WHERE APR_REQ_DESC = N'" + oTools.CompileSQL(sAppReqDesc) + "'";
                iRetVal = oTools.GetData(oTools.Native, sTelescopedData, ref dsGenKeyCol, ref sErr);

                if (iRetVal != 1) return -1;

                if ((iRetVal == 1) && (dsGenKeyCol != null) && (dsGenKeyCol.Tables.Count > 0) && (dsGenKeyCol.Tables[0].Rows.Count > 0))
                {


                    // When several rows match, only the first row's code is taken.
                    sAppReqCode = dsGenKeyCol.Tables[0].Rows[0]["APR_REQ_CODE"].ToString();
                }

                return 1;
            }
            catch (Exception e)
            {
                try
                {
                    
                    // The exception is logged and swallowed, and the caller sees only -1.
                    oTools.ErrorLog(e.ToString(), e.Message, "GetGenoKey", this.Name, "Document");
                }
                catch
                {
 

                }

                return -1;
            }
        }
        #endregion


        #region Get Default Revision Series Details..
        /// <summary>
        /// Reads the revision series list through the gateway and stores the first row's
        /// REV_SERIES_ID in iDefaultRevID. It returns 1 when the call succeeds and yields at least
        /// one row, even if that value is empty and iDefaultRevID is left unchanged. It returns -1
        /// when the call fails, no rows come back or an exception occurs.
        /// </summary>
        private int CollectDefaultRevisionSeries()
        {
            string[] sTelescopedData = new string[1];
            string sErr = "";
            int iRetVal = -1;
            int iRetVal1 = -1;
            DataSet dsCommonTeleScope = null;
            List<Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails> lEnumRevSeriesDetails = null;
            Nucleus_GateWay.cDocument oDocU = null;
            try
            {
                string sData = string.Empty; //Out data
                lEnumRevSeriesDetails = new List<Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails>();
                oDocU = new Nucleus_GateWay.cDocument(ref oTools);
                dsCommonTeleScope = new DataSet();
                //Add Enumerator values to List
                lEnumRevSeriesDetails.Add(Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails.RevisionSeriesID);

                //call Gateway function
                if (oDocU.GetDocumentRevisionSeries(lEnumRevSeriesDetails, ref dsCommonTeleScope, ref sData) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    iRetVal = 1;
                }
                if (iRetVal == 1)
                {
                    if ((dsCommonTeleScope != null) && (dsCommonTeleScope.Tables.Count > 0) && (dsCommonTeleScope.Tables[0].Rows.Count > 0))
                    {
                        if (dsCommonTeleScope.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty)
                        {
                            iDefaultRevID = Convert.ToInt32(dsCommonTeleScope.Tables[0].Rows[0]["REV_SERIES_ID"]);
                        }
                        return 1;
                    }
                    else
                        return -1;
                    
                }
                else
                    return -1;
                
            }
            catch (Exception oEx)
            {
                try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "DefaultRevisionSeries", this.Name, "Document"); }
                catch { }
                return -1;
            }
            finally
            {
                // Clears the local references; the data set and gateway object are not disposed
                // here.
                sTelescopedData = null;
                dsCommonTeleScope = null;
                oDocU = null;
                lEnumRevSeriesDetails = null;
            }
        }
        #endregion

        
      
        #region Get Project Details..

        // Getting Project details 
        private int GetProjectID(string sProjectName, ref int iProjectID, ref int iRevID, ref string sErr)
        {
            DataSet dsProjectCol = null;
            int iRetVal = -1;
            string[] sTelescopedData = new string[1];
            int iOrderId = -2;
            int iDocRevSeriesIds = 0;
            try
            {
                sTelescopedData[0] = "*,SELECT DOC_REV_SERIES_ID,ORDER_ID FROM ORDER_MASTER WHERE ORDER_NO =  N'" + oTools.CompileSQL(sProjectName) + "'";
                iRetVal = oTools.GetData(oTools.Native, sTelescopedData, ref dsProjectCol, ref sErr);
                if (iRetVal != 1) return -1;
                if ((dsProjectCol != null) && (dsProjectCol.Tables.Count > 0) && (dsProjectCol.Tables[0].Rows.Count > 0))
                {
                    // An empty ORDER_ID keeps -2, and an empty DOC_REV_SERIES_ID keeps 0, so the
                    // caller sees them as not set.
                    if (dsProjectCol.Tables[0].Rows[0]["ORDER_ID"].ToString() != string.Empty) iOrderId = Convert.ToInt32(dsProjectCol.Tables[0].Rows[0]["ORDER_ID"].ToString());
                    if (dsProjectCol.Tables[0].Rows[0]["DOC_REV_SERIES_ID"].ToString() != string.Empty) iDocRevSeriesIds = Convert.ToInt32(dsProjectCol.Tables[0].Rows[0]["DOC_REV_SERIES_ID"].ToString());
                }
                else
                {
                    iOrderId = -2;
                }
                iProjectID = iOrderId;
                iRevID = iDocRevSeriesIds;
                return 1;
            }
            catch (Exception oEx)
            {
                sErr = oEx.Message;
                try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "GetProjectID", this.Name, "Document"); }
                catch { }
                return -1;
            }
        }
        #endregion
        #region Get Geno Key Details..
        // Getting Geno Key Details 
        private int GetGenoKey(string sGenealogyString, ref int iGenoKey, ref int iRevID, ref int iGenoType, ref int iDocOrginCode, ref string sErr)
        {
            DataSet dsGenKeyCol = null;
            int iRetVal = -1;
            string[] sTelescopedData = new string[1];
            int iGenoKeys = 0;
            int iDocRevSeriesIds = 0;
            int iGenoTypes = 0;
            int iDocOrginCodes = -1;
            try
            {
                iGenoKeys = 0;
                // The inner join means a genealogy without a DP_LEVEL_DOC row is reported as not
                // found.
                sTelescopedData[0] = "*,SELECT  GE.GENO_KEY,DLD.REVISION_SERIES_ID,DLD.GENO_CORRES,DLD.DOC_ORIGIN_CODE " +
                          " FROM GENEALOGY GE " +
                          " INNER JOIN DP_LEVEL_DOC DLD ON " +
                          " DLD.GENO_KEY = GE.GENO_KEY " +
                " WHERE GE.GENEALOGY_STRING  =  N'" + oTools.CompileSQL(sGenealogyString) + "'";
                iRetVal = oTools.GetData(oTools.Native, sTelescopedData, ref dsGenKeyCol, ref sErr);
                if (iRetVal != 1) return -1;
                if ((dsGenKeyCol != null) && (dsGenKeyCol.Tables.Count > 0) && (dsGenKeyCol.Tables[0].Rows.Count > 0))
                {
                    if (dsGenKeyCol.Tables[0].Rows[0]["GENO_KEY"].ToString() != string.Empty) iGenoKeys = Convert.ToInt32(dsGenKeyCol.Tables[0].Rows[0]["GENO_KEY"].ToString());
                    if (dsGenKeyCol.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString() != string.Empty) iDocRevSeriesIds = Convert.ToInt32(dsGenKeyCol.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString());
                    if (dsGenKeyCol.Tables[0].Rows[0]["GENO_CORRES"].ToString() != string.Empty) iGenoTypes = Convert.ToInt32(dsGenKeyCol.Tables[0].Rows[0]["GENO_CORRES"].ToString());
                    // The origin code uses TryParse, unlike the other columns. Text that does not
                    // parse yields 0 rather than an exception, while an empty value keeps -1.
                    if (dsGenKeyCol.Tables[0].Rows[0]["DOC_ORIGIN_CODE"].ToString() != string.Empty) int.TryParse(dsGenKeyCol.Tables[0].Rows[0]["DOC_ORIGIN_CODE"].ToString(), out iDocOrginCodes);

                }
                else
                {
                    iGenoKeys = 0;
                }
                // The outputs are copied from locals only here, so an exception earlier in the
                // method never leaves them partly updated.
                iGenoKey = iGenoKeys;
                iRevID = iDocRevSeriesIds;
                iGenoType = iGenoTypes;
                iDocOrginCode = iDocOrginCodes;

                return 1;
            }
            catch (Exception oEx)
            {
                sErr = oEx.Message;
                try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "GetGenoKey", this.Name, "Document"); }
                catch {}
                return -1;
            }
        }
        #endregion
    }
}
