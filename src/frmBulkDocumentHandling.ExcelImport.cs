/*
 * Imports a spreadsheet of documents for bulk handling: the user picks an Excel file, its first
 * sheet is read into a DataSet, and the sheet's columns and rows are validated, renamed and
 * enriched before the rows go to upload and import. Column headings are first mapped to internal
 * names from the default field list. Rows missing key values are dropped, and problems with
 * attached files are gathered into an ERR_COMMENTS text per row. Each remaining row is then
 * resolved against lookup tables for project, genealogy, numbering template, workflow team,
 * revision series, origin and sheet size. A copy of the finished table is handed to the
 * bgwFileUploadExcel worker, and the table itself goes to BulkImportDocuments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using AppLink;
using WMsg;
using Workflow;
using WSecurity;
namespace Document
{
    public partial class frmBulkDocumentHandling : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns 1 when the import is handed off and BulkImportDocuments reports 1. Returns -1 in
        /// every other case, with rsErr set to a message: cancel, a bad template, a lookup failure
        /// or any exception thrown along the way.
        /// </summary>
        private int ImportFromExcelDocuments(ref string rsErr)
        {
            // Holds the status code from the helper calls below; 1 means success for
            // FillWrenchDefaultFields and BulkImportDocuments.
            int e = -1;
            // Receives the workbook contents; only Tables[0] is used from here on.
            DataSet dsSheet = new DataSet();
            
            string m_sCurrProjectno = string.Empty;
            string msg = string.Empty;

            // Revision series chosen for the current row; set back to -1 at the start of each row.
            int revID = -1;
            // Default client comment genealogy read from CONFIG_DOC; stays -1 if that query fails
            // or its value is not an integer.
            int clcommentgeno = -1;
            // Per-row default comment genealogy from DP_LEVEL_DOC; it is tried before
            // clcommentgeno.
            int levelcommentgeno = -1;
            // Reads the workbook into dsSheet further down and shares the form's oTools helper.
            ExcelInterface oExcelInterface = new ExcelInterface(ref oTools);

            // Filled by FillWrenchDefaultFields with FIELD/ORGINAL pairs, which drive the column
            // renaming.
            DataSet dscd = new DataSet();
            
            // These 13 columns are appended to the sheet table to carry the values resolved for
            // each row. They are created new on each call, because a DataColumn can belong to only
            // one DataTable.
            DataColumn dcOrderId = new DataColumn("ORDER_ID", typeof(int));
            DataColumn  dcGENO_KEY = new DataColumn("GENO_KEY", typeof(int));
            DataColumn dcWfTeamId = new DataColumn("WF_TEAM_ID", typeof(int));

            DataColumn dcDocRevSeriesId = new DataColumn("REV_ID", typeof(int));
            DataColumn dcSLNo = new DataColumn("SLRNO", typeof(int));
            DataColumn dcGenoType = new DataColumn("GENO_TYPE", typeof(int));
            DataColumn dcOriginType = new DataColumn("DOC_ORIGIN_TYPE", typeof(int));
            DataColumn dcOriginTypeDescr = new DataColumn("DOC_ORIGIN_TYPE_DESCR", typeof(string));

            DataColumn dcOriginCode = new DataColumn("DOC_ORIGIN", typeof(string));
            DataColumn dcOriginName = new DataColumn("DOC_ORIGIN_NAME", typeof(string));
            // Collects the validation messages for a row as one concatenated string; every message
            // is guarded so it is appended once.
            DataColumn dcErrComments = new DataColumn("ERR_COMMENTS", typeof(string));
            DataColumn dcCustomNumtmplId = new DataColumn("DOC_NUM_TMPL_ID", typeof(int));
            // Filled only for rows that have a Client_Comment_Path. It takes the level default, or
            // else the CONFIG_DOC default.
            DataColumn dcClcommentgeno = new DataColumn("Client_Comment_Genealogy", typeof(int));

            try
            {
                // Offers .xlsx and .xls files only.
                oSelectExcel.Filter = "Excel files (*.xlsx)|*.xlsx|Excel files (*.xls)|*.xls";
               
                // Any result other than Cancel goes on to the import; Cancel takes the else
                // branch, which returns M_6609.
                if (oSelectExcel.ShowDialog() != DialogResult.Cancel)
                {
                    // The wait cursor is put back in the finally block on every exit path.
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    oTools.Msg("Importing Documents...");

                    string sExlFileName = oSelectExcel.FileName.ToString().Trim();

                    // A picked name with neither extension gets .xlsx appended, so the later
                    // checks and the read use that name.
                    if (!sExlFileName.EndsWith(".xlsx") && !sExlFileName.EndsWith(".xls"))
                        sExlFileName += ".xlsx";

                    try
                    {
                        try
                        {
                            // Forces a full garbage collection and waits for pending finalizers
                            // before write access to the file is tested. An exception here is only
                            // logged.
                            GC.Collect();
                            GC.WaitForPendingFinalizers();
                        }
                        catch(Exception ex)
                        { 
                            try
                            {
                                oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                            }
                            catch { }
                        }
                    
                        // Stops with M_3870 when oTools.CanWrite reports the file cannot be
                        // written. An exception from this block is logged and swallowed, and the
                        // import carries on.
                        if (!oTools.CanWrite(sExlFileName, ref msg))
                        {
                            rsErr = MsgManager.GetMessage("M_3870");
                            return -1;
                        }
                    }
                    catch (Exception excep) { try { oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Document"); } catch { } }
                    try
                    {
                        int iRet = -1;
                      // A return value below 1 and any exception both end the import with the same
                      // invalid-template message.
                      iRet = oExcelInterface.GetExcelDataToDataSetSSG(sExlFileName, ref dsSheet);
                      if (iRet < 1)
                      {
                          rsErr = "Invalid template for 'bulk import'.";
                          return -1;
                      }
                    }
                    catch
                    {
                        rsErr = "Invalid template for 'bulk import'.";
                        return -1;
                    }
                    
                    // A second forced collection after the workbook has been read. Errors here are
                    // logged and ignored.
                    try
                    {
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                    }
                    catch (Exception excep) { try { oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "Document"); } catch { } }

                    // M_4056 is used when the workbook yields no table at all.
                    if (dsSheet.Tables.Count == 0)
                    {
                        rsErr = MsgManager.GetMessage("M_4056");
                        return -1;
                    }
                    // These five headings must all be present in the first sheet before any
                    // renaming. A missing one returns the invalid-template message.
                    if (!dsSheet.Tables[0].Columns.Contains("Genealogy"))
                    {
                        rsErr = "Invalid template for 'bulk import'.";
                        return -1;
                    }
                    if (!dsSheet.Tables[0].Columns.Contains("Sheet Number"))
                    {
                        rsErr = "Invalid template for 'bulk import'.";
                        return -1;
                    }
                    if (!dsSheet.Tables[0].Columns.Contains("File Path"))
                    {
                        rsErr = "Invalid template for 'bulk import'.";
                        return -1;
                    }
                    if (!dsSheet.Tables[0].Columns.Contains("Internal Revision Number"))
                    {
                        rsErr = "Invalid template for 'bulk import'.";
                        return -1;
                    }
                    if (!dsSheet.Tables[0].Columns.Contains("Document Number"))
                    {
                        rsErr = "Invalid template for 'bulk import'.";
                        return -1;
                    }
                    // Loads the default field list for the "DOC" category into dscd. A status
                    // other than 1 is thrown and reaches the outer catch, so rsErr gets msg.
                    e = FillWrenchDefaultFields(ref dscd, "DOC", ref msg);
                    if (e != 1)
                    {
                        throw new System.Exception(msg);                       
                    }
                    if (dscd != null && dscd.Tables.Count>0 && dscd.Tables[0].Rows.Count>0)
                    {
                     // Renames each sheet column whose heading equals a FIELD value to the
                     // matching ORGINAL name. It is skipped when the heading already contains the
                     // ORGINAL text as a substring, or when a column with that name already
                     // exists. Renaming to an existing name would raise DuplicateNameException.
                     // Example: FIELD "X Ref" with ORGINAL "Ref" is left alone because "X Ref"
                     // contains "Ref".
                     foreach (DataRow DR in dscd.Tables[0].Rows)
                     {
                         if (dsSheet != null && dsSheet.Tables.Count > 0 && dsSheet.Tables[0].Columns.Count>0)
                         {
                             if (dsSheet.Tables[0].Columns.Contains(DR["FIELD"].ToString()))
                             {
                                 if(!dsSheet.Tables[0].Columns[DR["FIELD"].ToString()].ColumnName.Contains(DR["ORGINAL"].ToString()))
                                 {
                                     if (!dsSheet.Tables[0].Columns.Contains(DR["ORGINAL"].ToString()))
                                     dsSheet.Tables[0].Columns[DR["FIELD"].ToString()].ColumnName = DR["ORGINAL"].ToString();
                                 }
                               
                             }
                         }
                     }
                     // Commits the renames before the extra columns are added.
                     dsSheet.AcceptChanges();
                    }
                    
                    // Columns.Add throws DuplicateNameException if the sheet already has a column
                    // of the same name, such as ORDER_ID. That exception is caught by the outer
                    // handler and ends the import.
                    dsSheet.Tables[0].Columns.Add(dcOrderId);
                    dsSheet.Tables[0].Columns.Add(dcGENO_KEY);
                    dsSheet.Tables[0].Columns.Add(dcWfTeamId);
                    dsSheet.Tables[0].Columns.Add(dcDocRevSeriesId);
                    dsSheet.Tables[0].Columns.Add(dcSLNo);
                    dsSheet.Tables[0].Columns.Add(dcGenoType);
                    dsSheet.Tables[0].Columns.Add(dcOriginType);
                    dsSheet.Tables[0].Columns.Add(dcOriginTypeDescr);
                    dsSheet.Tables[0].Columns.Add(dcOriginCode);
                    dsSheet.Tables[0].Columns.Add(dcOriginName);
                    dsSheet.Tables[0].Columns.Add(dcErrComments);
                    dsSheet.Tables[0].Columns.Add(dcCustomNumtmplId);
                    dsSheet.Tables[0].Columns.Add(dcClcommentgeno);
                    dsSheet.AcceptChanges();

                    // Removes rows with a blank genealogy, sheet number or document number,
                    // checking each only when its column exists. After a Remove, i is stepped back
                    // so the row that shifts into index i is examined next. Example with rows [a,
                    // blank, c]: at i=1 the blank row is removed, i becomes 0, the loop increments
                    // it to 1, and c is checked.
                    for (int i = 0; i < dsSheet.Tables[0].Rows.Count; i++)
                    {
                        if (dsSheet.Tables[0].Columns.Contains("GENEALOGY_STRING") &&  dsSheet.Tables[0].Rows[i]["GENEALOGY_STRING"].ToString() == "")
                        {
                            dsSheet.Tables[0].Rows.Remove(dsSheet.Tables[0].Rows[i]);
                            i--;
                        }
                        else if (dsSheet.Tables[0].Columns.Contains("SHEET_NO") &&  dsSheet.Tables[0].Rows[i]["SHEET_NO"].ToString() == "")
                        {
                            dsSheet.Tables[0].Rows.Remove(dsSheet.Tables[0].Rows[i]);
                            i--;
                        }
                        else if (dsSheet.Tables[0].Columns.Contains("DOCUMENT_NO") && dsSheet.Tables[0].Rows[i]["DOCUMENT_NO"].ToString() == "")
                        {
                            dsSheet.Tables[0].Rows.Remove(dsSheet.Tables[0].Rows[i]);
                            i--;
                        }
                        else if (dsSheet.Tables[0].Columns.Contains("ORIGINAL_F_NAME") && !dsSheet.Tables[0].Rows[i]["ORIGINAL_F_NAME"].ToString().Equals(string.Empty))
                        {
                            string sFilePath = dsSheet.Tables[0].Rows[i]["ORIGINAL_F_NAME"].ToString();

                            if (!File.Exists(sFilePath))
                            {
                                if (!dsSheet.Tables[0].Rows[i]["ERR_COMMENTS"].ToString().Contains("Specified file path is not accessible."))
                                {
                                    DataRow drErr = dsSheet.Tables[0].Rows[i];
                                    // The new ERR_COMMENTS column starts as DBNull, and
                                    // DBNull.Value.ToString() gives an empty string, so the first
                                    // message becomes the whole text.
                                    drErr["ERR_COMMENTS"] = drErr["ERR_COMMENTS"]?.ToString() + "Specified file path is not accessible.";
                                   
                                }
                                
                            }
                            else
                            {
                                string FilenameSpec = Path.GetFileName(sFilePath);

                                FileStream fsPath = null;
                                // The file is opened only to read its length, and it is closed
                                // right after the check.
                                fsPath = File.OpenRead(sFilePath);
                                if (fsPath.Length == 0)
                                {
                                    if (!dsSheet.Tables[0].Rows[i]["ERR_COMMENTS"].ToString().Contains(MsgManager.GetMessage("M_4562")))
                                    {
                                        DataRow drErr = dsSheet.Tables[0].Rows[i];
                                        drErr["ERR_COMMENTS"] = drErr["ERR_COMMENTS"]?.ToString() + MsgManager.GetMessage("M_4562");
                                    }
                                }
                                fsPath.Close();
                            }
                        }
                        // After a removal, i points back at the row before, and this block runs
                        // again for that row. The Contains guards on each message keep the same
                        // note from being appended twice.
                        if (i > 0)
                        {
                            if(dsSheet.Tables[0].Columns.Contains("Client_Comment_Number"))
                            {
                                if (dsSheet.Tables[0].Columns.Contains("Client_Comment_Path"))
                                {
                                    // A client comment path with no client comment number is
                                    // flagged; a number with no path is not.
                                    if (dsSheet.Tables[0].Rows[i]["Client_Comment_Number"].ToString().Equals(string.Empty))
                                    {
                                        if (!dsSheet.Tables[0].Rows[i]["Client_Comment_Path"].ToString().Equals(string.Empty))
                                        {
                                            if (!dsSheet.Tables[0].Rows[i]["ERR_COMMENTS"].ToString().Contains("Client Comment Number should not be empty."))
                                            {
                                                DataRow drErr = dsSheet.Tables[0].Rows[i];
                                                drErr["ERR_COMMENTS"] = drErr["ERR_COMMENTS"]?.ToString() + "Client Comment Number should not be empty.";

                                            }
                                        }
                                    }
                                }
                                
                            }
                            // The same existence and empty-file checks as for ORIGINAL_F_NAME,
                            // applied to the client comment file.
                            if (dsSheet.Tables[0].Columns.Contains("Client_Comment_Path") && !dsSheet.Tables[0].Rows[i]["Client_Comment_Path"].ToString().Equals(string.Empty))
                            {
                                string sFilePathClient = dsSheet.Tables[0].Rows[i]["Client_Comment_Path"].ToString();

                                FileStream fsPath = null;

                                if (!File.Exists(sFilePathClient))
                                {
                                    if (!dsSheet.Tables[0].Rows[i]["ERR_COMMENTS"].ToString().Contains("Specified Client Comment Path file path is not accessible."))
                                    {
                                        DataRow drErr = dsSheet.Tables[0].Rows[i];
                                        drErr["ERR_COMMENTS"] = drErr["ERR_COMMENTS"]?.ToString() + "Specified Client Comment Path file path is not accessible.";

                                    }
                                    
                                }
                                else
                                {
                                    string FilenameClient = Path.GetFileName(sFilePathClient);

                                    fsPath = null;
                                    fsPath = File.OpenRead(sFilePathClient);
                                    if (fsPath.Length == 0)
                                    {
                                        if (!dsSheet.Tables[0].Rows[i]["ERR_COMMENTS"].ToString().Contains(MsgManager.GetMessage("M_4562")))
                                        {
                                            DataRow drErr = dsSheet.Tables[0].Rows[i];
                                            drErr["ERR_COMMENTS"] = drErr["ERR_COMMENTS"]?.ToString() + MsgManager.GetMessage("M_4562");
                                        }
                                    }
                                    fsPath.Close();
                                }

                                
                            }
                            // Probes numbered attachment columns, using the table's current column
                            // count as the bound on the suffix. Example: with 40 columns, the
                            // suffixes _0 to _39 are tried for each of the four path kinds. Only
                            // suffixes that exist as columns and hold a non-empty value are
                            // checked.
                            for (int col = 0; col < dsSheet.Tables[0].Columns.Count; col++)
                            {
                                // Specter paths get their own "not accessible" message. An empty
                                // file adds M_4562, which is shared by every path kind, so a row
                                // gets it at most once.
                                if (dsSheet.Tables[0].Columns.Contains("Specter File Path_" + col.ToString()) && !dsSheet.Tables[0].Rows[i]["Specter File Path_" + col.ToString()].ToString().Equals(string.Empty))
                                {
                                    string sFilePathSpectr = dsSheet.Tables[0].Rows[i]["Specter File Path_" + col.ToString()].ToString();

                                    if (!File.Exists(sFilePathSpectr))
                                    {
                                        if (!dsSheet.Tables[0].Rows[i]["ERR_COMMENTS"].ToString().Contains("Specified Specter file path is not accessible."))
                                        {
                                            DataRow drErr = dsSheet.Tables[0].Rows[i];
                                            drErr["ERR_COMMENTS"] = drErr["ERR_COMMENTS"]?.ToString() + "Specified Specter file path is not accessible.";

                                        }
                                        
                                    }
                                    else
                                    {
                                        string FilenameSpectr = Path.GetFileName(sFilePathSpectr);

                                        FileStream fsPath = null;
                                        fsPath = File.OpenRead(sFilePathSpectr);
                                        if (fsPath.Length == 0)
                                        {
                                            if (!dsSheet.Tables[0].Rows[i]["ERR_COMMENTS"].ToString().Contains(MsgManager.GetMessage("M_4562")))
                                            {
                                                DataRow drErr = dsSheet.Tables[0].Rows[i];
                                                drErr["ERR_COMMENTS"] = drErr["ERR_COMMENTS"]?.ToString() + MsgManager.GetMessage("M_4562");
                                            }
                                        }
                                        fsPath.Close();
                                    }                                   
                                }

                                // Related file paths follow the same existence and zero-length
                                // checks.
                                if (dsSheet.Tables[0].Columns.Contains("Related File Path_" + col.ToString()) && !dsSheet.Tables[0].Rows[i]["Related File Path_" + col.ToString()].ToString().Equals(string.Empty))
                                {
                                    string sFilePathRelat = dsSheet.Tables[0].Rows[i]["Related File Path_" + col.ToString()].ToString();

                                    if (!File.Exists(sFilePathRelat))
                                    {
                                        if (!dsSheet.Tables[0].Rows[i]["ERR_COMMENTS"].ToString().Contains("Specified Related file path is not accessible."))
                                        {
                                            DataRow drErr = dsSheet.Tables[0].Rows[i];
                                            drErr["ERR_COMMENTS"] = drErr["ERR_COMMENTS"]?.ToString() + "Specified Related file path is not accessible.";

                                        }
                                        
                                    }
                                    else
                                    {
                                        string FilenameRelat = Path.GetFileName(sFilePathRelat);

                                        FileStream fsPath = null;
                                        fsPath = File.OpenRead(sFilePathRelat);
                                        if (fsPath.Length == 0)
                                        {
                                            if (!dsSheet.Tables[0].Rows[i]["ERR_COMMENTS"].ToString().Contains(MsgManager.GetMessage("M_4562")))
                                            {
                                                DataRow drErr = dsSheet.Tables[0].Rows[i];
                                                drErr["ERR_COMMENTS"] = drErr["ERR_COMMENTS"]?.ToString() + MsgManager.GetMessage("M_4562");
                                            }
                                        }
                                        fsPath.Close();
                                    }
                                }

                                
                                // Comment file paths follow the same checks, with their own
                                // missing-file message.
                                if (dsSheet.Tables[0].Columns.Contains("Comment File Path_" + col.ToString()) && !dsSheet.Tables[0].Rows[i]["Comment File Path_" + col.ToString()].ToString().Equals(string.Empty))
                                {
                                    string sFilePathCom = dsSheet.Tables[0].Rows[i]["Comment File Path_" + col.ToString()].ToString();

                                    if (!File.Exists(sFilePathCom))
                                    {
                                        if (!dsSheet.Tables[0].Rows[i]["ERR_COMMENTS"].ToString().Contains("COMMENT Related file path is not accessible."))
                                        {
                                            DataRow drErr = dsSheet.Tables[0].Rows[i];
                                            drErr["ERR_COMMENTS"] = drErr["ERR_COMMENTS"]?.ToString() + "COMMENT Related file path is not accessible.";

                                        }                                       
                                    }
                                    else
                                    {
                                        string FilenameCom = Path.GetFileName(sFilePathCom);

                                        FileStream fsPath = null;
                                        fsPath = File.OpenRead(sFilePathCom);
                                        if (fsPath.Length == 0)
                                        {
                                            if (!dsSheet.Tables[0].Rows[i]["ERR_COMMENTS"].ToString().Contains(MsgManager.GetMessage("M_4562")))
                                            {
                                                DataRow drErr = dsSheet.Tables[0].Rows[i];
                                                drErr["ERR_COMMENTS"] = drErr["ERR_COMMENTS"]?.ToString() + MsgManager.GetMessage("M_4562");
                                            }
                                        }
                                        fsPath.Close();
                                    }
                                }
                                
                                // Markup file paths follow the same checks, with their own
                                // missing-file message.
                                if (dsSheet.Tables[0].Columns.Contains("Markup File Path_" + col.ToString()) && !dsSheet.Tables[0].Rows[i]["Markup File Path_" + col.ToString()].ToString().Equals(string.Empty))
                                {
                                    string sFilePathMark = dsSheet.Tables[0].Rows[i]["Markup File Path_" + col.ToString()].ToString();

                                    if (!File.Exists(sFilePathMark))
                                    {
                                        if (!dsSheet.Tables[0].Rows[i]["ERR_COMMENTS"].ToString().Contains("Markup Related file path is not accessible."))
                                        {
                                            DataRow drErr = dsSheet.Tables[0].Rows[i];
                                            drErr["ERR_COMMENTS"] = drErr["ERR_COMMENTS"]?.ToString() + "Markup Related file path is not accessible.";

                                        }
                                        
                                    }
                                    else
                                    {
                                        string FilenameMark = Path.GetFileName(sFilePathMark);

                                        FileStream fsPath = null;
                                        fsPath = File.OpenRead(sFilePathMark);
                                        if (fsPath.Length == 0)
                                        {
                                            if (!dsSheet.Tables[0].Rows[i]["ERR_COMMENTS"].ToString().Contains(MsgManager.GetMessage("M_4562")))
                                            {
                                                DataRow drErr = dsSheet.Tables[0].Rows[i];
                                                drErr["ERR_COMMENTS"] = drErr["ERR_COMMENTS"]?.ToString() + MsgManager.GetMessage("M_4562");
                                            }
                                        }
                                        fsPath.Close();
                                    }
                                    
                                }
                            }                           
                        }
                    }
                    // Rows.Remove has already taken the rows out. This sets the remaining rows,
                    // with their new ERR_COMMENTS values, to Unchanged.
                    dsSheet.AcceptChanges();

                    DataSet ds = new DataSet();
                    // Fills ds with the lookup tables used per row. Going by their use below,
                    // Tables[0] maps ORDER_NO to ORDER_ID and DOC_REV_SERIES_ID, and Tables[1]
                    // maps GENEALOGY_STRING to genealogy data. Tables[2] maps GEN_NO to TMPL_ID,
                    // Tables[3] maps WF_TEAM_NAME to WF_TEAM_ID, and Tables[4] maps SHT_DESC to
                    // SHT_SIZE. Its return value is not checked; each use tests the table count
                    // first.
                    Get_Geno_ProjId_WFId_Template(ref ds);
                    string sLetterDate = string.Empty;
                    // sLetterDate becomes the default for blank LETTER_DATE, RECEIPT_DATE and
                    // CORR_ISSUE_DATE values on correspondence rows.
                    oTools.GetDate(ref sLetterDate, ref msg);


                    // SHEET_DESC receives the original sheet-size text, and EXUP_DOCUMENT_NO a
                    // copy of DOCUMENT_NO. Both columns are added only when rows remain.
                    if (dsSheet != null && dsSheet.Tables.Count > 0 && dsSheet.Tables[0].Rows.Count > 0)
                    {
                        if (!dsSheet.Tables[0].Columns.Contains("SHEET_DESC"))
                            dsSheet.Tables[0].Columns.Add("SHEET_DESC", typeof(string));
                        
                        if (!dsSheet.Tables[0].Columns.Contains("EXUP_DOCUMENT_NO"))
                            dsSheet.Tables[0].Columns.Add("EXUP_DOCUMENT_NO", typeof(string));
                    }

                    int iInternalSheetNumber = 0;
                    DataRow[] dr = null;
                    string[] temStr = new string[1];
                    DataRow[] rowsdrRev = null;
                    DataSet dsSeriesRev = new DataSet();
                    // Loads every revision series with its external and internal revision numbers.
                    // The status in e is not acted on, because e is set to 1 again for each row.
                    temStr[0] = "*,SELECT REV_SERIES_HDR_MST.DESCR,REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO,REV_SERIES_DTL_MSTR.INTERNAL_REV_NO,REV_SERIES_DTL_MSTR.REV_SERIES_ID,REV_SERIES_DTL_MSTR.REV_SERIES_ID AS REVISION_SERIES_ID  FROM  REV_SERIES_HDR_MST INNER JOIN REV_SERIES_DTL_MSTR ON REV_SERIES_HDR_MST.REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID ";
                    e = oTools.GetData(oTools.Native, temStr, ref dsSeriesRev, ref msg);

                    DataSet dsorg = new DataSet();
                    string[] ctemStr = new string[1];
                    ctemStr[0] = "*,SELECT CODE,DESCR,ID FROM DOC_ORG_MSTR";
                    // Origin master data is required: a status below 1 aborts the whole import
                    // with msg.
                    if (oTools.GetData(oTools.Native, ctemStr, ref dsorg, ref msg) < 1)
                        throw new ApplicationException(msg);
                    
                  
                    string[] temStr1 = new string[1];
                    DataSet dsdefcomgeno = new DataSet();
                    temStr1[0] = "*,SELECT DEF_GENO_KEY_COMMENT FROM CONFIG_DOC ";
                    e = oTools.GetData(oTools.Native, temStr1, ref dsdefcomgeno, ref msg);

                    // Reads the first row of CONFIG_DOC only when the query reports success.
                    if (e > 0)
                    {
                        int.TryParse(dsdefcomgeno.Tables[0].Rows[0]["DEF_GENO_KEY_COMMENT"].ToString(), out clcommentgeno);
                    }

                    // Resolves each remaining row in place. Some rows are still removed here, so j
                    // is stepped back after a removal in the same way as above.
                    for (int j = 0; j < dsSheet.Tables[0].Rows.Count; j++)
                    {
                        // -2 marks a row whose project could not be resolved; it is written to
                        // ORDER_ID as it is.
                        int lProjId = -2;
                        int iSeriesID = 0;
                        int iGenoKey = -1;
                        int iRevId = 0;
                        int WfTeamId = 0;
                        int iDocNumType = 0;
                        int iDocNumTmplId = 0;
                        string iOriginType = string.Empty;
                        int iOriginTypeId = -1;
                        string[] strSplit = new string[2];
                        rowsdrRev = null;

                        DocumentTools oTools1 = new DocumentTools(ref oTools);
                       
                        revID = -1;
                        e = 1;

                        if (m_sCurrProjectno != string.Empty)
                        {
                            if (m_sCurrProjectno != dsSheet.Tables[0].Rows[j]["PROJECT_NO"].ToString())
                            {
                                throw new Exception("The project name in the template does not match with the project to which the document is to be added.");

                            }
                        }
                        // A sheet number longer than 16 characters aborts the whole import with
                        // M_6903, not just this row. Example: "SHT-0001-ABCDEFG" is 16 characters
                        // and passes; one more character fails.
                        if (dsSheet.Tables[0].Columns.Contains("SHEET_NO") && dsSheet.Tables[0].Rows[j]["SHEET_NO"].ToString().Length>16)
                        {
                            msg = MsgManager.GetMessage("M_6903");
                            throw new Exception(msg);
                        }
                        // Each value passes through oTools.CompileSQL before it is placed inside
                        // the quoted Select filter. When both "PROJECT_NO" and "Project No" exist,
                        // the second lookup runs last, so its result is the one used.
                        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && (dsSheet.Tables[0].Columns.Contains("PROJECT_NO") || dsSheet.Tables[0].Columns.Contains("Project No")))
                        {
                            DataRow[] drDT = null;
                            if (dsSheet.Tables[0].Columns.Contains("PROJECT_NO"))
                                drDT = ds.Tables[0].Select("ORDER_NO = '" + oTools.CompileSQL(dsSheet.Tables[0].Rows[j]["PROJECT_NO"].ToString()) + "'");
                            if (dsSheet.Tables[0].Columns.Contains("Project No"))
                                drDT = ds.Tables[0].Select("ORDER_NO = '" + oTools.CompileSQL(dsSheet.Tables[0].Rows[j]["Project No"].ToString()) + "'");

                            if (drDT != null && drDT.Length != 0)
                            {
                                // Convert.ToInt32 throws on a non-numeric value, and that
                                // exception ends the import through the outer catch.
                                if (drDT[0]["ORDER_ID"].ToString() != string.Empty)
                                    lProjId = Convert.ToInt32(drDT[0]["ORDER_ID"].ToString());
                                if (drDT[0]["DOC_REV_SERIES_ID"].ToString() != string.Empty)
                                    iSeriesID = Convert.ToInt32(drDT[0]["DOC_REV_SERIES_ID"].ToString());
                            }
                        }
                        else
                        {
                            lProjId = -2;
                        }

                        // Needs a GENEALOGY_STRING column whenever ds has a second table with
                        // rows. An unmatched genealogy gives GENO_KEY 0 and leaves GENO_TYPE at 0.
                        if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                        {
                            DataRow[] drDT1 = ds.Tables[1].Select("GENEALOGY_STRING  = '" + oTools.CompileSQL(dsSheet.Tables[0].Rows[j]["GENEALOGY_STRING"].ToString()) + "'");
                            if (drDT1.Length != 0)
                            {
                                if (drDT1[0]["GENO_KEY"].ToString() != string.Empty)
                                    iGenoKey = Convert.ToInt32(drDT1[0]["GENO_KEY"].ToString());

                                if (drDT1[0]["REVISION_SERIES_ID"].ToString() != string.Empty)
                                    iRevId = Convert.ToInt32(drDT1[0]["REVISION_SERIES_ID"].ToString());

                                if (drDT1[0]["GENO_CORRES"].ToString() != string.Empty)
                                    iDocNumType = Convert.ToInt32(drDT1[0]["GENO_CORRES"].ToString());

                                // A DOC_ORIGIN_TYPE that is not an integer leaves iOriginTypeId at
                                // 0 after TryParse; an empty value leaves it at -1.
                                if (drDT1[0]["DOC_ORIGIN_TYPE"].ToString() != string.Empty)
                                    Int32.TryParse(drDT1[0]["DOC_ORIGIN_TYPE"].ToString(), out iOriginTypeId);
                                iOriginType = drDT1[0]["DOC_ORIGIN_TYPE_DESCR"].ToString();
                            }
                            else
                                iGenoKey = 0;
                        }
                        else
                        {
                            iGenoKey = 0;
                        }
                        // Rows of genealogy type 0, which includes rows whose genealogy was not
                        // found, are dropped when USER_REV_NO is blank. They are not imported and
                        // get no error note.
                        if (iDocNumType == 0)
                        {
                            if (dsSheet.Tables[0].Rows[j]["USER_REV_NO"].ToString() == "")
                            {
                                dsSheet.Tables[0].Rows.Remove(dsSheet.Tables[0].Rows[j]);
                                j--;
                                continue;
                            }
                        }
                        // Type 1 needs a CORRESPONDENCE_TYPE column whose value in sTemp is
                        // INCOMING or OUTGOING, plus that direction's date columns. Anything else
                        // throws M_17638 and aborts the whole import.
                        if (iDocNumType == 1)
                        {
                            if (dsSheet.Tables[0].Columns.Contains("CORRESPONDENCE_TYPE"))
                            { 
                                string sTemp= dsSheet.Tables[0].Rows[0]["CORRESPONDENCE_TYPE"].ToString();
                                if (sTemp == "INCOMING" || sTemp == "OUTGOING")
                                {
                                    if (sTemp == "INCOMING")
                                    {
                                        if (dsSheet.Tables[0].Columns.Contains("LETTER_DATE") && dsSheet.Tables[0].Columns.Contains("RECEIPT_DATE"))
                                        {
                                            // Only blank or whitespace dates are replaced with
                                            // sLetterDate; filled dates are left as they are.
                                            if (dsSheet.Tables[0].Rows[j]["LETTER_DATE"].ToString().Trim().Length < 1)
                                            {
                                                dsSheet.Tables[0].Rows[j]["LETTER_DATE"] = sLetterDate;
                                            }
                                            // RECEIPT_DATE is filled only when this row's own
                                            // CORRESPONDENCE_TYPE, trimmed, is INCOMING.
                                            if (dsSheet.Tables[0].Rows[j]["RECEIPT_DATE"].ToString().Trim().Length < 1 && dsSheet.Tables[0].Rows[j]["CORRESPONDENCE_TYPE"].ToString().Trim().Equals("INCOMING"))
                                            {
                                                dsSheet.Tables[0].Rows[j]["RECEIPT_DATE"] = sLetterDate;
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception(MsgManager.GetMessage("M_17638"));
                                        }
                                    }
                                    else if (sTemp == "OUTGOING")
                                    {
                                        if (dsSheet.Tables[0].Columns.Contains("LETTER_DATE") && dsSheet.Tables[0].Columns.Contains("CORR_ISSUE_DATE"))
                                        {
                                            if (dsSheet.Tables[0].Rows[j]["LETTER_DATE"].ToString().Trim().Length < 1)
                                            {
                                                dsSheet.Tables[0].Rows[j]["LETTER_DATE"] = sLetterDate;
                                            }
                                            // CORR_ISSUE_DATE is filled only when this row's own
                                            // CORRESPONDENCE_TYPE, trimmed, is OUTGOING.
                                            if (dsSheet.Tables[0].Rows[j]["CORR_ISSUE_DATE"].ToString().Trim().Length < 1 && dsSheet.Tables[0].Rows[j]["CORRESPONDENCE_TYPE"].ToString().Trim().Equals("OUTGOING"))
                                            {
                                                dsSheet.Tables[0].Rows[j]["CORR_ISSUE_DATE"] = sLetterDate;
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception(MsgManager.GetMessage("M_17638"));
                                        }
                                    }
                                }
                                else
                                {
                                    throw new Exception(MsgManager.GetMessage("M_17638"));
                                }
                            }
                            else
                            {
                                throw new Exception(MsgManager.GetMessage("M_17638"));
                            }
                        }


                        // Matches the row's DOCUMENT_NO against GEN_NO; no match, or no template
                        // table, gives template id 0.
                        if (ds != null && ds.Tables.Count > 2 && ds.Tables[2].Rows.Count > 0)
                        {
                            DataRow[] drDT2 = ds.Tables[2].Select("GEN_NO = '" + oTools.CompileSQL(dsSheet.Tables[0].Rows[j]["DOCUMENT_NO"].ToString()) + "'");
                            if (drDT2.Length != 0)
                            {
                                if (drDT2[0]["TMPL_ID"].ToString() != string.Empty)
                                    iDocNumTmplId = Convert.ToInt32(drDT2[0]["TMPL_ID"].ToString());
                            }                            
                        }
                        else { iDocNumTmplId = 0; }

                        // An unknown team name, a missing WF_TEAM_NAME column or no team table
                        // gives WF_TEAM_ID 0.
                        if (ds != null && ds.Tables.Count > 3 && ds.Tables[3].Rows.Count > 0 && dsSheet.Tables[0].Columns.Contains("WF_TEAM_NAME"))
                        {
                            DataRow[] drDT2 = ds.Tables[3].Select("WF_TEAM_NAME = '" + oTools.CompileSQL(dsSheet.Tables[0].Rows[j]["WF_TEAM_NAME"].ToString()) + "'");
                            if (drDT2.Length != 0)
                            {
                                WfTeamId = Convert.ToInt32(drDT2[0]["WF_TEAM_ID"].ToString());
                            }
                            else
                                WfTeamId=0;
                        }
                        else
                        {
                            WfTeamId = 0;
                        }

                        // e is reset to 1 at the start of each row, so a lookup status from an
                        // earlier row or from the CONFIG_DOC query does not stop the import here.
                        if (e != 1)
                            throw new Exception(msg);
                        
                        // Writes the resolved ids into the columns added earlier; DOC_ORIGIN_TYPE
                        // and its description may be replaced again by the Origin Type lookup
                        // below.
                        dsSheet.Tables[0].Rows[j]["ORDER_ID"] = lProjId;
                        dsSheet.Tables[0].Rows[j]["GENO_KEY"] = iGenoKey;
                        dsSheet.Tables[0].Rows[j]["WF_TEAM_ID"] = WfTeamId;
                        dsSheet.Tables[0].Rows[j]["GENO_TYPE"] = iDocNumType;
                        dsSheet.Tables[0].Rows[j]["DOC_ORIGIN_TYPE"] = iOriginTypeId;
                        dsSheet.Tables[0].Rows[j]["DOC_ORIGIN_TYPE_DESCR"] = iOriginType;
                        dsSheet.Tables[0].Rows[j]["DOC_NUM_TMPL_ID"] = iDocNumTmplId;
                        // Revision series order: the project's series first, then the genealogy's,
                        // then the form's iDefaultRevID. Example: project 0 and genealogy 5 gives
                        // 5; both 0 gives iDefaultRevID.
                        if (iSeriesID != 0)
                        {
                            revID = iSeriesID;
                        }
                        else
                        {
                            if (iRevId != 0)
                            {
                                revID = iRevId;
                            }
                            else
                                revID = iDefaultRevID;
                        }
                        // REV_ID stays DBNull when revID is not positive or when the revision
                        // series query returned no rows.
                        if (revID > 0)
                        {
                            if (dsSeriesRev != null && dsSeriesRev.Tables.Count > 0 && dsSeriesRev.Tables[0].Rows.Count > 0)
                            {
                                dsSheet.Tables[0].Rows[j]["REV_ID"] = revID;
                                // A USER_REV_NO that matches an external revision of the series is
                                // kept. Otherwise it is replaced by the external number of the
                                // entry with INTERNAL_REV_NO 0, and it stays unchanged if there is
                                // no such entry. Example: series 7 with internal 0 = "A" and 1 =
                                // "B": "B" is kept, while "C" becomes "A".
                                if (dsSheet.Tables[0].Rows[j]["USER_REV_NO"].ToString().Trim().Length > 0)
                                {
                                    rowsdrRev = dsSeriesRev.Tables[0].Select("REV_SERIES_ID= " + revID + " AND EXTERNAL_REV_NO='" + oTools.CompileSQL(dsSheet.Tables[0].Rows[j]["USER_REV_NO"].ToString().Trim()) + "'");

                                    if (rowsdrRev.Length == 0)
                                    {
                                        rowsdrRev = dsSeriesRev.Tables[0].Select("REV_SERIES_ID= " + revID + " AND INTERNAL_REV_NO=0");

                                        if (rowsdrRev.Length != 0)
                                        {
                                            dsSheet.Tables[0].Rows[j]["USER_REV_NO"] = rowsdrRev[0]["EXTERNAL_REV_NO"];
                                        }
                                    }
                                }
                                else
                                {
                                    // A blank USER_REV_NO gets the series' internal-0 external
                                    // number in the same way.
                                    rowsdrRev = dsSeriesRev.Tables[0].Select("REV_SERIES_ID= " + revID + " AND INTERNAL_REV_NO=0");
                                    if (rowsdrRev.Length != 0)
                                    {
                                        dsSheet.Tables[0].Rows[j]["USER_REV_NO"] = rowsdrRev[0]["EXTERNAL_REV_NO"];
                                    }
                                }
                            }
                        }
                        // A matching DESCR in DOC_ORG_MSTR replaces the origin type taken from the
                        // genealogy; no match keeps the genealogy's values.
                        if (dsSheet.Tables[0].Columns.Contains("Origin Type"))
                        {
                            if (dsSheet.Tables[0].Rows[j]["Origin Type"].ToString() != string.Empty)
                            {
                                if (dsorg != null && dsorg.Tables.Count > 0 && dsorg.Tables[0].Rows.Count > 0)
                                {
                                    DataRow[] drorg = dsorg.Tables[0].Select("DESCR='" + oTools.CompileSQL(dsSheet.Tables[0].Rows[j]["Origin Type"].ToString()) + "'");
                                    if (drorg.Length != 0)
                                    {
                                        dsSheet.Tables[0].Rows[j]["DOC_ORIGIN_TYPE_DESCR"] = drorg[0]["DESCR"].ToString();
                                        dsSheet.Tables[0].Rows[j]["DOC_ORIGIN_TYPE"] = drorg[0]["ID"].ToString();
                                    }
                                }
                            }
                        }
                        if (dsSheet.Tables[0].Columns.Contains("Origin Name"))
                        {
                            if (dsSheet.Tables[0].Rows[j]["Origin Name"].ToString() != string.Empty)
                            {
                                // Splits "Code (Name)" at the first '('. Example: "ABC (Alpha
                                // Corp)" gives DOC_ORIGIN "ABC " with its trailing space kept, and
                                // DOC_ORIGIN_NAME "Alpha Corp" with the closing bracket removed.
                                // Text without '(' goes into both columns, and only the first two
                                // pieces are used.
                                strSplit = dsSheet.Tables[0].Rows[j]["Origin Name"].ToString().Split('(');
                                if (strSplit.Length > 1)
                                {
                                    dsSheet.Tables[0].Rows[j]["DOC_ORIGIN"] = strSplit[0] != "" ? strSplit[0] : (object)DBNull.Value;
                                    dsSheet.Tables[0].Rows[j]["DOC_ORIGIN_NAME"] = strSplit[1].Trim().EndsWith(")") ? strSplit[1].Trim().Substring(0, strSplit[1].Trim().Length - 1) : strSplit[1].Trim();
                                }
                                else if (strSplit.Length == 1)
                                {
                                    dsSheet.Tables[0].Rows[j]["DOC_ORIGIN"] = strSplit[0] != "" ? strSplit[0] : (object)DBNull.Value;
                                    dsSheet.Tables[0].Rows[j]["DOC_ORIGIN_NAME"] = strSplit[0] != "" ? strSplit[0] : (object)DBNull.Value;
                                }
                            }
                        }
                        // A recognised size description moves to SHEET_DESC, and SHEET_SIZE
                        // becomes its numeric code. Example: "A1" matching SHT_SIZE 3 gives
                        // SHEET_DESC "A1" and SHEET_SIZE 3. An unmatched description is left in
                        // SHEET_SIZE, and SHEET_DESC stays empty.
                        if (dsSheet.Tables[0].Columns.Contains("SHEET_SIZE") && dsSheet.Tables[0].Rows[j]["SHEET_SIZE"].ToString().Length > 0)
                        {
                            if (ds != null && ds.Tables.Count > 4 && ds.Tables[4].Rows.Count > 0)
                            {
                                iInternalSheetNumber = 0;
                                dr = ds.Tables[4].Select("SHT_DESC ='" + oTools.CompileSQL(dsSheet.Tables[0].Rows[j]["SHEET_SIZE"].ToString()) + "'");
                                if (dr != null && dr.Length != 0)
                                {
                                    // A non-numeric SHT_SIZE leaves iInternalSheetNumber at 0, so
                                    // SHEET_SIZE is set to 0.
                                    Int32.TryParse(dr[0]["SHT_SIZE"].ToString(), out iInternalSheetNumber);
                                    dsSheet.Tables[0].Rows[j]["SHEET_DESC"] = dsSheet.Tables[0].Rows[j]["SHEET_SIZE"];
                                    dsSheet.Tables[0].Rows[j]["SHEET_SIZE"] = iInternalSheetNumber;
                                }
                            }
                            
                        }

                        if (dsSheet.Tables[0].Columns.Contains("Client_Comment_Number") && dsSheet.Tables[0].Columns.Contains("Client_Comment_Path") && dsSheet.Tables[0].Rows[j]["Client_Comment_Path"].ToString().Length>0)
                        {
                            // The level default comment genealogy takes precedence over the
                            // CONFIG_DOC default. levelcommentgeno is reset before each lookup,
                            // so a row whose level gives no value falls back to the CONFIG_DOC
                            // default.
                            levelcommentgeno = -1;
                            // Uses the GENO_KEY written for this row above, which is 0 when the
                            // genealogy was not found.
                            temStr1[0] = "*,SELECT DEF_GENO_KEY_COMMENT FROM DP_LEVEL_DOC WHERE GENO_KEY=" + dsSheet.Tables[0].Rows[j]["GENO_KEY"].ToString();
                            e = oTools.GetData(oTools.Native, temStr1, ref dsdefcomgeno, ref msg);

                            if (e > 0)
                            {
                                if (dsdefcomgeno != null && dsdefcomgeno.Tables.Count>0 && dsdefcomgeno.Tables[0].Rows.Count>0)
                                    int.TryParse(dsdefcomgeno.Tables[0].Rows[0]["DEF_GENO_KEY_COMMENT"].ToString(), out levelcommentgeno);
                            }
                            if (levelcommentgeno > 0)
                                dsSheet.Tables[0].Rows[j]["Client_Comment_Genealogy"] = levelcommentgeno;
                            else
                                dsSheet.Tables[0].Rows[j]["Client_Comment_Genealogy"] = clcommentgeno;
                        }
                        // Keeps the document number as it stood in the sheet in a column of its
                        // own.
                        if (dsSheet.Tables[0].Columns.Contains("EXUP_DOCUMENT_NO"))
                            dsSheet.Tables[0].Rows[j]["EXUP_DOCUMENT_NO"]=dsSheet.Tables[0].Rows[j]["DOCUMENT_NO"].ToString();
                    }

                    // Marks all resolved rows Unchanged before they are handed on.
                    dsSheet.AcceptChanges();

                    System.Windows.Forms.Cursor.Current = Cursors.Default;

                    if (dsSheet != null && dsSheet.Tables.Count > 0 && dsSheet.Tables[0].Rows.Count > 0)
                    {
                        // These four columns are created empty when missing, so both consumers
                        // below see the same schema.
                        if (!dsSheet.Tables[0].Columns.Contains("FILE_URL"))
                            dsSheet.Tables[0].Columns.Add("FILE_URL", typeof(string));

                        if (!dsSheet.Tables[0].Columns.Contains("FILE_NAME"))
                            dsSheet.Tables[0].Columns.Add("FILE_NAME", typeof(string));

                        if (!dsSheet.Tables[0].Columns.Contains("SOURCE_FILE_LOCATION"))
                            dsSheet.Tables[0].Columns.Add("SOURCE_FILE_LOCATION", typeof(string));

                        if (!dsSheet.Tables[0].Columns.Contains("IS_ENCRYPTED"))
                            dsSheet.Tables[0].Columns.Add("IS_ENCRYPTED", typeof(int));

                        // DataSet.Copy duplicates both schema and data, so the background worker
                        // and BulkImportDocuments work on separate objects. When the worker is
                        // already busy, no new upload starts, but oDsCommonExcel is still
                        // replaced.
                        oDsCommonExcel=dsSheet.Copy();

                        if (!bgwFileUploadExcel.IsBusy)
                                bgwFileUploadExcel.RunWorkerAsync(oDsCommonExcel);

                        // A failing status throws msg, or M_6609 when msg is empty; the outer
                        // catch turns that into rsErr.
                        e = BulkImportDocuments(dsSheet, ref msg);
                        if (e != 1)
                        {
                            if (msg.Length > 0)
                            {
                                throw new Exception(msg);
                            }

                            throw new Exception(MsgManager.GetMessage("M_6609"));
                        }
                    }
                    else
                    {
                        // M_5470 is returned when every row was filtered out or the sheet had no
                        // data rows.
                        rsErr = MsgManager.GetMessage("M_5470");
                        return -1;
                    }
                    
                }
                else
                {
                    rsErr = MsgManager.GetMessage("M_6609");
                    return -1;
                }

                return 1;

            }
            catch (Exception ex)
            {
                // Every exception thrown above, including those for a single bad row, ends the
                // whole import with its message in rsErr.
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
                // Runs on every return path: it clears the status message, restores the cursor and
                // closes the form's OleDb Excel connection whenever that field is set.
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                dsSheet = null;
                dscd = null;
                if (oOledbExcelConnection != null)
                    oOledbExcelConnection.Close();
            }
        }
    }
}
