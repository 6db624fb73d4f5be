/*
 * Builds an Excel template for bulk document loading, then acts on the finished file according to
 * a cached user preference. GenerateExcelTemplateDocuments_New does the main work. It loads master
 * data and assembles a comma-separated header list from a default or caller-supplied list plus
 * custom characteristic names. It then copies the form's grid data set, renames, drops and
 * converts columns, and sorts rows by Genealogy. Finally it passes everything to the Excel
 * interface, which writes the file and returns its path through sFilePath. OpenFile_FolderOptions
 * runs only after a successful write. The form fields oTools, oDsGrid, oDsCustomChar and iOrderId
 * are read here but never assigned. The two short wrappers keep older signatures by supplying or
 * dropping the template ID.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Shared;
using Utilities;
using AppLink;
using Nucleus_GateWay;
using DataTable = System.Data.DataTable;

namespace Document
{
    public partial class frmBulkDocumentHandling : Form
    {
        #region Methods

        /// <summary>
        /// Returns 1 when the template is written and -1 on any exception, with the message in
        /// rsErr and the exception logged. An iTemplate of 0 uses master table 5 for extra header
        /// names, and builds data headers only when bBasic is true. Any other iTemplate always
        /// builds data headers and uses oDsCustomChar for extra names. In that case, documents
        /// outside the genealogy subtree of iTemplateID are also detached.
        /// </summary>
        private int GenerateExcelTemplateDocuments_New(int iTemplate, string sColumns, bool bBasic, ref string rsErr, int iTemplateID)
        {
            int iRetVal = -1;
            string sMessage = string.Empty;
            string sHeaderName = string.Empty;
            string sTemp_Headers = string.Empty;
            AppLink.ExcelInterface oExcelInterface = null;
            AppLink.Excel_Interface Interface = new AppLink.Excel_Interface();
            StringBuilder primaryFields = new StringBuilder();
            DocumentTools oDocumentTools = null;
            DataSet dsMaster = null;
            DataSet dsCustomProperty = null;
            DataSet dsDefaultHeaders = null;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // iTemplateID is passed along, but master details are fetched by iOrderId. Any
                // return code other than 1 becomes an exception, so the method returns -1 before
                // any header work.
                iRetVal = GetMasterDetails_New(iOrderId, ref dsMaster, ref sMessage, iTemplateID);
                if (iRetVal != 1)
                    throw new Exception(sMessage);

                // A blank or whitespace-only sColumns falls back to the built-in default list.
                // Otherwise the caller's list is used verbatim. Either way, sTemp_Headers later
                // decides which columns survive pruning on the template-0 basic path.
                if (sColumns.Trim().Length < 1)
                    sTemp_Headers = @"Genealogy,Document Number,Document Description,Internal Revision Number,Revision Number,Sheet Number,Sheet Size,Number of sheets,End Of Life,File Path,Project Number,Client Document Number,Vendor Document Number,Origin Type,Origin Name,Approval Requirement Description,External Agency Transmittal Number,External Agency Transmittal Receipt Date,Workflow Team,Add as Released,Correspondence Type,Letter Date,Correspondence Reference Number,Reply Required,Priority,Expected Reply Date,To Be Replied By,Receipt Date,Expected Receive Back Date,Reply to be received By,Reply Expected From,Issue Date,Life Cycle Status/Issue Purpose";
                else
                    sTemp_Headers = sColumns;
                if (iTemplate == 0)
                {
                    // The Tables.Count > 5 check guards the index access to table 5, which holds
                    // the characteristic rows read by CHAR_NAME. Without rows, the header list is
                    // just sTemp_Headers.
                    if (dsMaster != null && dsMaster.Tables.Count > 5 && dsMaster.Tables[5].Rows.Count > 0)
                    {
                        //create custom chars in excel
                        string[] sColumns_CustomChars = sColumns.Split(',');

                        for (int iCount = 0; iCount < dsMaster.Tables[5].Rows.Count; iCount++)
                        {
                            if (dsMaster.Tables[5].Rows[iCount]["CHAR_NAME"].ToString().Trim().Length > 0)
                            {
                                // Characteristic names are appended only when the default list is
                                // in use; a caller-supplied list is left unchanged. Example: rows
                                // "Colour" and "Weight" append ",Colour,Weight".
                                if (sColumns.Trim().Length < 1)
                                {
                                    primaryFields.Append(",");
                                    primaryFields.Append(dsMaster.Tables[5].Rows[iCount]["CHAR_NAME"].ToString().Trim());
                                }
                            }
                        }
                        // Each appended name carries its own leading comma, so simple
                        // concatenation yields a valid comma-separated header list.
                        sHeaderName = sTemp_Headers + primaryFields.ToString();
                    }
                    else
                    {
                        sHeaderName = sTemp_Headers;
                    }

                }
                else
                {
                    string strOrdNo = string.Empty;
                    string strCustmHdrs = string.Empty;
                    if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0)
                    {
                        // Setting Sort on the DefaultView and calling ToTable on each pass reads
                        // the characteristics in CHAR_ID order. The loop bound uses the underlying
                        // row count, which matches the view only while the view has no row filter.
                        oDsCustomChar.Tables[0].DefaultView.Sort = "CHAR_ID";
                        //create custom chars in excel
                        for (int iCount = 0; iCount < oDsCustomChar.Tables[0].Rows.Count; iCount++)
                        {
                            if (oDsCustomChar.Tables[0].DefaultView.ToTable().Rows[iCount]["CHAR_NAME"].ToString().Length > 0)
                            {
                                strOrdNo = oDsCustomChar.Tables[0].DefaultView.ToTable().Rows[iCount]["CHAR_NAME"].ToString().Trim();
                                if (sColumns.Trim().Length > 0 || sColumns.Trim().Length < 1)
                                {
                                    // Both checks are substring tests, so a name is skipped if it
                                    // occurs anywhere in the header text or in the names already
                                    // added. For example, "Size" is skipped because "Sheet Size"
                                    // is present.
                                    if (!sTemp_Headers.Contains(strOrdNo))
                                    {
                                        if (!strCustmHdrs.Contains(strOrdNo))
                                        {
                                            strCustmHdrs = strCustmHdrs + "," + strOrdNo;
                                        }
                                    }
                                }
                            }
                        }
                        // strCustmHdrs already starts with a comma for each name it holds, so it
                        // can be concatenated directly onto sTemp_Headers.
                        primaryFields.Append(strCustmHdrs);
                        sHeaderName = sTemp_Headers + primaryFields.ToString();

                    }
                    else
                    {
                        sHeaderName = sTemp_Headers;
                    }
                }

                // dsDefaultHeaders starts empty, so when template 0 runs without bBasic, the
                // generator receives a data set with no tables.
                dsDefaultHeaders = new DataSet();
                oDocumentTools = new DocumentTools(ref oTools);
                dsCustomProperty = new DataSet();
                // The custom property definitions loaded here are pruned below whenever a CHAR
                // column is dropped, so the generator sees only properties whose columns remain.
                iRetVal = oDocumentTools.GetCustomPropertyDocument(ref dsCustomProperty, ref sMessage);

                oExcelInterface = new ExcelInterface(ref oTools);
                if (iTemplate == 0)
                {
                    if (bBasic)
                    {
                        DataSet dsDefaultFields = new DataSet();
                        // The "DOC" default field rows map internal column names (ORGINAL) to
                        // display names (FIELD); a non-1 result aborts with the returned message.
                        iRetVal = FillExcelDefaultFields(ref dsDefaultFields, "DOC", ref sMessage);
                        if (iRetVal != 1)
                            throw new Exception(sMessage);

                        // A deep copy is taken so that renaming, removing and re-sorting columns
                        // never alters the form's grid data.
                        dsDefaultHeaders = oDsGrid.Copy();
                        if (dsDefaultFields != null && dsDefaultFields.Tables.Count > 0 && dsDefaultFields.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in dsDefaultFields.Tables[0].Rows)
                            {
                                if (dsDefaultHeaders != null && dsDefaultHeaders.Tables.Count > 0 && dsDefaultHeaders.Tables[1].Columns.Count > 0)
                                {
                                    // A column is renamed to its display name only if no column
                                    // already has that name, because a duplicate ColumnName would
                                    // throw. "Priority" is excluded because that column is built
                                    // separately from AGEING_DAYS_PRIORITY further down.
                                    if (dsDefaultHeaders.Tables[1].Columns.Contains(dr["ORGINAL"].ToString()))
                                    {
                                        if (!dsDefaultHeaders.Tables[1].Columns[dr["ORGINAL"].ToString()].ColumnName.Contains(dr["FIELD"].ToString()))
                                        {
                                            if (!dsDefaultHeaders.Tables[1].Columns.Contains(dr["FIELD"].ToString()) && dr["FIELD"].ToString() != "Priority")
                                                dsDefaultHeaders.Tables[1].Columns[dr["ORGINAL"].ToString()].ColumnName = dr["FIELD"].ToString();
                                        }
                                    }
                                }
                            }
                            dsDefaultHeaders.AcceptChanges();
                        }
                        if (dsDefaultHeaders != null && dsDefaultHeaders.Tables.Count > 0 && dsDefaultHeaders.Tables["Documents"].Rows.Count > 0)
                        {
                            // The loop walks a snapshot because columns are removed from the live
                            // table inside it. Index iCount stays stable in the copy, while
                            // lookups in the live table go by name.
                            DataSet dsCopied = dsDefaultHeaders.Copy();
                            for (int iCount = 0; iCount < dsCopied.Tables["Documents"].Columns.Count; iCount++)
                            {
                                if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0)
                                {
                                    // Any column whose name contains "CHAR" is treated as a
                                    // characteristic slot. If oDsCustomChar has no matching
                                    // FIELD_NAME, the column and its custom property rows are
                                    // removed. Otherwise the column is renamed to the matched
                                    // CHAR_NAME, unless that name is already taken.
                                    if (dsCopied.Tables["Documents"].Columns[iCount].ColumnName.Contains("CHAR"))
                                    {
                                        DataRow[] drArr = oDsCustomChar.Tables[0].Select("FIELD_NAME='" + dsCopied.Tables["Documents"].Columns[iCount].ColumnName + "'");
                                        if (drArr.Length == 0)
                                        {
                                            dsDefaultHeaders.Tables["Documents"].Columns.Remove(dsCopied.Tables["Documents"].Columns[iCount].ColumnName);
                                            DataRow[] drArr2 = dsCustomProperty.Tables[0].Select("FIELD_NAME='" + dsCopied.Tables["Documents"].Columns[iCount].ColumnName + "'");
                                            if (drArr2.Length != 0)
                                            {
                                                // drArr2 is an array returned by Select, so removing
                                                // its rows from the table does not disturb this
                                                // loop.
                                                foreach (DataRow dr in drArr2)
                                                {
                                                    dsCustomProperty.Tables[0].Rows.Remove(dr);
                                                }
                                                dsCustomProperty.Tables[0].AcceptChanges();
                                            }
                                        }
                                        else
                                        {
                                            if (!dsDefaultHeaders.Tables["Documents"].Columns.Contains(drArr[0]["CHAR_NAME"].ToString()))
                                                dsDefaultHeaders.Tables["Documents"].Columns[dsCopied.Tables["Documents"].Columns[iCount].ColumnName].ColumnName = drArr[0]["CHAR_NAME"].ToString();
                                        }
                                    }
                                }
                            }
                            dsDefaultHeaders.AcceptChanges();
                        }
                        dsDefaultHeaders.AcceptChanges();
                        // The text Priority column is added only when a numeric code column exists
                        // and there are rows to fill.
                        if (dsDefaultHeaders.Tables[1].Columns.Contains("AGEING_DAYS_PRIORITY") && dsDefaultHeaders.Tables[1].Rows.Count > 0)
                        {
                            dsDefaultHeaders.Tables[1].Columns.Add("Priority", typeof(string));


                        }
                        for (int i = 0; i < dsDefaultHeaders.Tables[1].Rows.Count; i++)
                        {
                            if (dsDefaultHeaders.Tables[1].Columns.Contains("AGEING_DAYS_PRIORITY"))
                            {
                                if (dsDefaultHeaders.Tables[1].Rows[i]["AGEING_DAYS_PRIORITY"] != null && dsDefaultHeaders.Tables[1].Rows[i]["AGEING_DAYS_PRIORITY"] != DBNull.Value)
                                {
                                    // Each code is converted to its label. A code outside the four
                                    // cases leaves Priority empty. A non-numeric code makes
                                    // Convert.ToInt32 throw, which ends generation with -1.
                                    switch (Convert.ToInt32(dsDefaultHeaders.Tables[1].Rows[i]["AGEING_DAYS_PRIORITY"].ToString()))
                                    {
                                        case (int)NucleusEnumerators.Utilities.ReplyDuration.NotConfigured:
                                            dsDefaultHeaders.Tables[1].Rows[i]["Priority"] = "Not Configured";
                                            break;
                                        case (int)NucleusEnumerators.Utilities.ReplyDuration.High:
                                            dsDefaultHeaders.Tables[1].Rows[i]["Priority"] = "High";
                                            break;
                                        case (int)NucleusEnumerators.Utilities.ReplyDuration.Low:
                                            dsDefaultHeaders.Tables[1].Rows[i]["Priority"] = "Low";
                                            break;
                                        case (int)NucleusEnumerators.Utilities.ReplyDuration.Medium:
                                            dsDefaultHeaders.Tables[1].Rows[i]["Priority"] = "Medium";
                                            break;
                                    }
                                }
                            }
                        }
                        // The numeric code column is dropped so that only the readable label
                        // reaches the sheet.
                        if (dsDefaultHeaders.Tables[1].Columns.Contains("AGEING_DAYS_PRIORITY"))
                            dsDefaultHeaders.Tables[1].Columns.Remove("AGEING_DAYS_PRIORITY");

                        //sorting based on Genealogy.
                        DataTable dtFilter1 = dsDefaultHeaders.Tables[1].DefaultView.ToTable();
                        // Table 1 must contain a column named Genealogy at this point, or setting
                        // Sort throws and the method returns -1.
                        dtFilter1.DefaultView.Sort = "Genealogy";
                        DataTable dtFilter = dtFilter1.DefaultView.ToTable();

                        // The table is cleared, so Merge appends the sorted rows in their new
                        // order. This reorders the rows without rebuilding the table schema.
                        dsDefaultHeaders.Tables[1].Rows.Clear();
                        dsDefaultHeaders.Tables[1].Merge(dtFilter);
                        dsDefaultHeaders.AcceptChanges();

                        //Remove columns which are not exists in custom headers
                        for (int i = 0; i < dsDefaultHeaders.Tables["Documents"].Columns.Count; i++)
                        {
                            // A column is kept only if its name occurs as a substring of
                            // sTemp_Headers, so renamed display names must match the header text.
                            if (!sTemp_Headers.Contains(dsDefaultHeaders.Tables["Documents"].Columns[i].ToString()))
                            {
                                string strColName = dsDefaultHeaders.Tables["Documents"].Columns[i].ToString();
                                try
                                {
                                    dsDefaultHeaders.Tables["Documents"].Columns.Remove(strColName);
                                    // The next column shifts down into index i after a removal.
                                    // Stepping back keeps it from being skipped. Example: with
                                    // columns A, B, C, removing B at i=1 puts C at 1, and i-- then
                                    // i++ re-checks 1.
                                    i--;
                                }
                                catch (Exception ex)
                                {
                                    // A column that cannot be removed is left in place, and
                                    // pruning carries on with the next column.
                                    string strex = ex.Message;
                                }
                            }
                        }
                        dsDefaultHeaders.AcceptChanges();

                        Cursor.Current = Cursors.Default;
                    }
                    // sFilePath is passed both as the target and by reference. The path the
                    // generator reports back is the one opened next.
                    iRetVal = oExcelInterface.GenerateExcelTemplateFroBulkDocumentUsingSSG(sFilePath, dsMaster, dsDefaultHeaders, dsCustomProperty, sHeaderName, sTemp_Headers, 0, ref sFilePath, ref sMessage);
                    if (iRetVal != 1)
                        throw new Exception(sMessage);
                    if (iRetVal == 1)
                    {
                        OpenFile_FolderOptions(sFilePath);
                    }
                }
                else
                {
                    // On this path the default-field mapping and header preparation run regardless
                    // of bBasic.
                    DataSet dsDefaultFields = new DataSet();
                    iRetVal = FillExcelDefaultFields(ref dsDefaultFields, "DOC", ref sMessage);
                    if (iRetVal != 1)
                        throw new Exception(sMessage);

                    dsDefaultHeaders = oDsGrid.Copy();
                    DataSet dsTemp = new DataSet();
                    string[] sArrQuery = new string[1];
                    string sMsgTemp = string.Empty;
                    int iCnt = 0;
                    try
                    {
                        // The recursive CTE starts at the genealogy node recorded for the template
                        // in EXPORT_TEMPLATE_MST and walks every descendant through
                        // PARENT_GENO_KEY. It keeps nodes that appear in DP_LEVEL_DOC, excludes
                        // parents of OBJECT=0 rows, and orders the result by genealogy string.
                        // iTemplateID is an int, so it is concatenated as a plain number.
                        sArrQuery[0] = "*," + @";WITH CTE AS (SELECT GENO_KEY,PARENT_GENO_KEY,GENEALOGY_STRING FROM GENEALOGY WHERE GENO_KEY=(Select geno_key FROM EXPORT_TEMPLATE_MST WHERE TEMPLATE_ID=" + iTemplateID + @")
                                            UNION ALL 
                                            SELECT G.GENO_KEY,G.PARENT_GENO_KEY,G.GENEALOGY_STRING FROM GENEALOGY G
                                            INNER JOIN CTE C ON G.PARENT_GENO_KEY=C.GENO_KEY 
                                            )SELECT CTE.GENO_KEY, GENEALOGY_STRING FROM CTE INNER JOIN DP_LEVEL_DOC D ON CTE.GENO_KEY = D.GENO_KEY 
                                            WHERE CTE.GENO_KEY NOT IN (SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=0) ORDER BY GENEALOGY_STRING ASC";
                        // A GetData result below 1 is treated as a failure. The enclosing catch
                        // absorbs it, so generation goes on without detaching any documents.
                        if (oTools.GetData(oTools.Native, sArrQuery, ref dsTemp, ref sMsgTemp) < 1)
                            throw new ApplicationException(sMessage);

                        if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                        {
                            if (dsDefaultHeaders != null && dsDefaultHeaders.Tables.Count > 0 && dsDefaultHeaders.Tables[1].Columns.Count > 0)
                            {
                                // A document whose DOCUMENT_GENEALOGYID is not among the returned
                                // keys gets ID 0 and blank genealogy text. Example: returned keys
                                // {10, 11} reset a row with ID 12. An exception, such as an empty
                                // ID, stops the loop at that row, and the rows before it keep
                                // their changes.
                                for (int iCount = 0; iCount < dsDefaultHeaders.Tables["Documents"].Rows.Count; iCount++)
                                {
                                    if (dsDefaultHeaders.Tables["Documents"].Columns.Contains("DOCUMENT_GENEALOGYID"))
                                    {
                                        DataRow[] drArr = dsTemp.Tables[0].Select("GENO_KEY=" +
                                            Convert.ToInt32(dsDefaultHeaders.Tables["Documents"].Rows[iCount]["DOCUMENT_GENEALOGYID"].ToString()));
                                        if (drArr.Length == 0)
                                        {
                                            dsDefaultHeaders.Tables["Documents"].Rows[iCount]["DOCUMENT_GENEALOGYID"] = 0;
                                            if (dsDefaultHeaders.Tables["Documents"].Columns.Contains("DOCUMENT_GENEALOGY"))
                                            {
                                                dsDefaultHeaders.Tables["Documents"].Rows[iCount]["DOCUMENT_GENEALOGY"] = "";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {

                    }

                    // This is the same display-name mapping as on the template-0 path, with the
                    // same duplicate and "Priority" exclusions.
                    if (dsDefaultFields != null && dsDefaultFields.Tables.Count > 0 && dsDefaultFields.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dsDefaultFields.Tables[0].Rows)
                        {
                            if (dsDefaultHeaders != null && dsDefaultHeaders.Tables.Count > 0 && dsDefaultHeaders.Tables[1].Columns.Count > 0)
                            {
                                if (dsDefaultHeaders.Tables[1].Columns.Contains(dr["ORGINAL"].ToString()))
                                {
                                    if (!dsDefaultHeaders.Tables[1].Columns[dr["ORGINAL"].ToString()].ColumnName.Contains(dr["FIELD"].ToString()))
                                    {
                                        if (!dsDefaultHeaders.Tables[1].Columns.Contains(dr["FIELD"].ToString()) && dr["FIELD"].ToString() != "Priority")
                                            dsDefaultHeaders.Tables[1].Columns[dr["ORGINAL"].ToString()].ColumnName = dr["FIELD"].ToString();
                                    }
                                }
                            }
                        }
                        dsDefaultHeaders.AcceptChanges();
                    }
                    if (dsDefaultHeaders != null && dsDefaultHeaders.Tables.Count > 0 && dsDefaultHeaders.Tables["Documents"].Rows.Count > 0)
                    {
                        // This is the same snapshot-and-prune pass as the template-0 path:
                        // unmatched CHAR columns and their custom properties are dropped, and
                        // matched ones are renamed.
                        DataSet dsCopied = dsDefaultHeaders.Copy();
                        for (int iCount = 0; iCount < dsCopied.Tables["Documents"].Columns.Count; iCount++)
                        {
                            if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0)
                            {
                                if (dsCopied.Tables["Documents"].Columns[iCount].ColumnName.Contains("CHAR"))
                                {
                                    DataRow[] drArr = oDsCustomChar.Tables[0].Select("FIELD_NAME='" + dsCopied.Tables["Documents"].Columns[iCount].ColumnName + "'");
                                    if (drArr.Length == 0)
                                    {
                                        dsDefaultHeaders.Tables["Documents"].Columns.Remove(dsCopied.Tables["Documents"].Columns[iCount].ColumnName);
                                        DataRow[] drArr2 = dsCustomProperty.Tables[0].Select("FIELD_NAME='" + dsCopied.Tables["Documents"].Columns[iCount].ColumnName + "'");
                                        if (drArr2.Length != 0)
                                        {
                                            foreach (DataRow dr in drArr2)
                                            {
                                                dsCustomProperty.Tables[0].Rows.Remove(dr);
                                            }
                                            dsCustomProperty.Tables[0].AcceptChanges();
                                        }
                                    }
                                    else
                                    {
                                        if (!dsDefaultHeaders.Tables["Documents"].Columns.Contains(drArr[0]["CHAR_NAME"].ToString()))
                                            dsDefaultHeaders.Tables["Documents"].Columns[dsCopied.Tables["Documents"].Columns[iCount].ColumnName].ColumnName = drArr[0]["CHAR_NAME"].ToString();
                                    }
                                }
                            }
                        }
                        dsDefaultHeaders.AcceptChanges();
                    }


                    dsDefaultHeaders.AcceptChanges();
                    // An existing Priority column is removed first, because adding a column with a
                    // name already present would throw.
                    if (dsDefaultHeaders.Tables[1].Columns.Contains("AGEING_DAYS_PRIORITY") && dsDefaultHeaders.Tables[1].Rows.Count > 0)
                    {
                        if (dsDefaultHeaders.Tables[1].Columns.Contains("Priority"))
                            dsDefaultHeaders.Tables[1].Columns.Remove("Priority");
                        dsDefaultHeaders.Tables[1].Columns.Add("Priority", typeof(string));
                    }
                    for (int i = 0; i < dsDefaultHeaders.Tables[1].Rows.Count; i++)
                    {
                        if (dsDefaultHeaders.Tables[1].Columns.Contains("AGEING_DAYS_PRIORITY"))
                        {
                            if (dsDefaultHeaders.Tables[1].Rows[i]["AGEING_DAYS_PRIORITY"] != null && dsDefaultHeaders.Tables[1].Rows[i]["AGEING_DAYS_PRIORITY"] != DBNull.Value)
                            {
                                // The code-to-label mapping matches the template-0 path. Unknown
                                // codes leave Priority empty, and a non-numeric code aborts with
                                // -1.
                                switch (Convert.ToInt32(dsDefaultHeaders.Tables[1].Rows[i]["AGEING_DAYS_PRIORITY"].ToString()))
                                {
                                    case (int)NucleusEnumerators.Utilities.ReplyDuration.NotConfigured:
                                        dsDefaultHeaders.Tables[1].Rows[i]["Priority"] = "Not Configured";
                                        break;
                                    case (int)NucleusEnumerators.Utilities.ReplyDuration.High:
                                        dsDefaultHeaders.Tables[1].Rows[i]["Priority"] = "High";
                                        break;
                                    case (int)NucleusEnumerators.Utilities.ReplyDuration.Low:
                                        dsDefaultHeaders.Tables[1].Rows[i]["Priority"] = "Low";
                                        break;
                                    case (int)NucleusEnumerators.Utilities.ReplyDuration.Medium:
                                        dsDefaultHeaders.Tables[1].Rows[i]["Priority"] = "Medium";
                                        break;
                                }
                            }
                        }
                    }
                    if (dsDefaultHeaders.Tables[1].Columns.Contains("AGEING_DAYS_PRIORITY"))
                        dsDefaultHeaders.Tables[1].Columns.Remove("AGEING_DAYS_PRIORITY");

                    //sorting based on Genealogy.
                    DataTable dtFilter1 = dsDefaultHeaders.Tables[1].DefaultView.ToTable();
                    // As on the other path, a Genealogy column must exist, or the Sort assignment
                    // throws.
                    dtFilter1.DefaultView.Sort = "Genealogy";
                    DataTable dtFilter = dtFilter1.DefaultView.ToTable();

                    // Clearing and merging reorders the rows by genealogy. Unlike the template-0
                    // path, no columns are pruned against the header list afterwards.
                    dsDefaultHeaders.Tables[1].Rows.Clear();
                    dsDefaultHeaders.Tables[1].Merge(dtFilter);
                    dsDefaultHeaders.AcceptChanges();


                    Cursor.Current = Cursors.Default;

                    // The same generator call is made as on the template-0 path, so both paths
                    // write to and report back through sFilePath.
                    iRetVal = oExcelInterface.GenerateExcelTemplateFroBulkDocumentUsingSSG(sFilePath, dsMaster, dsDefaultHeaders, dsCustomProperty, sHeaderName, sTemp_Headers, 0, ref sFilePath, ref sMessage);
                    if (iRetVal != 1)
                        throw new Exception(sMessage);
                    if (iRetVal == 1)
                    {
                        OpenFile_FolderOptions(sFilePath);
                    }
                }
                // Reached only after generation succeeded and the post-generation action has
                // returned.
                return 1;
            }
            catch (Exception e)
            {
                // Logging is wrapped separately so that a logging failure cannot stop rsErr from
                // being set or -1 from being returned.
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                }
                catch { }

                rsErr = e.Message;
                return -1;
            }
            finally
            {
                // Runs on every exit, so the wait cursor is cleared even when generation fails.
                Cursor.Current = Cursors.Default;
                oDocumentTools = null;
            }
        }

        /// <summary>
        /// Reads the export-copy preference from the utilities cache and acts on the file at
        /// sTargetPath. Every exception is swallowed, so a failure here never affects the caller's
        /// result.
        /// </summary>
        private void OpenFile_FolderOptions(string sTargetPath)
        {
            DataSet dsCache = new DataSet();
            string[] arrQuery = new string[1];
            int iOption = 0;
            int iRetVal = 0;
            string[] sArr = new string[1];
            string strMesg = string.Empty;
            frmCopyComplete oCopyComplete;
            string strOption = string.Empty;
            cUtilities objCutilities = new cUtilities(ref oTools);

            NucleusEnumerators.ReturnCode_Nucleus oReturnCode_Nu = NucleusEnumerators.ReturnCode_Nucleus.Failure;
            int iFeatureId = -1;
            int iCacheType = -1;
            string sInput = string.Empty;
            try
            {
                iFeatureId = (int)NucleusEnumerators.Object.Utilities;
                iCacheType = (int)NucleusEnumerators.Utilities.Cache_Category.ExportCopyOPtion;
                // The cache is looked up by feature and category. A failed lookup, or one with no
                // rows, falls back to CopyAs.
                oReturnCode_Nu = objCutilities.GetCacheDetails(ref dsCache, iFeatureId, iCacheType, sInput, ref strMesg);
                if (oReturnCode_Nu == NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    if (dsCache != null && dsCache.Tables.Count > 0 && dsCache.Tables[0].Rows.Count > 0)
                    {
                        strOption = dsCache.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
                        // CACHE_VALUE is parsed into WBS_ExportCopyOption with Enum.Parse, which
                        // accepts a member name or a numeric string. A value it cannot parse
                        // throws, and then no action is taken.
                        iOption = (int)System.Enum.Parse(typeof(NucleusEnumerators.Utilities.WBS_ExportCopyOption), strOption);
                    }
                    else
                    {
                        iOption = (int)NucleusEnumerators.Utilities.WBS_ExportCopyOption.CopyAs;
                    }
                }
                else
                {
                    iOption = (int)NucleusEnumerators.Utilities.WBS_ExportCopyOption.CopyAs;
                }


                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                switch (iOption)
                {
                    case (int)NucleusEnumerators.Utilities.WBS_ExportCopyOption.CopyAs:
                        // iRetVal is still 0 when passed to the dialog. The flag is set before
                        // ShowDialog so the dialog can tell it was opened for a generated
                        // template.
                        oCopyComplete = new frmCopyComplete(ref oTools, iRetVal, sTargetPath);
                        oCopyComplete.bCalledForGenerateTemplate = true;
                        oCopyComplete.ShowDialog();
                        break;
                    case (int)NucleusEnumerators.Utilities.WBS_ExportCopyOption.OpenFile:
                        oDocumentTools.OpenFile(sTargetPath, ref strMesg);
                        break;
                    case (int)NucleusEnumerators.Utilities.WBS_ExportCopyOption.OpenFolder:
                        oDocumentTools.OpenFolder(sTargetPath);
                        break;
                    // OpenFolderAndFile takes no action on the file.
                    case (int)NucleusEnumerators.Utilities.WBS_ExportCopyOption.OpenFolderAndFile:
                        break;
                    // Any other parsed value is handled like CopyAs and shows the copy dialog.
                    default:
                        oCopyComplete = new frmCopyComplete(ref oTools, iRetVal, sTargetPath);
                        oCopyComplete.bCalledForGenerateTemplate = true;
                        oCopyComplete.ShowDialog();
                        break;
                }
            }
            catch (Exception) { }
        }


        #endregion Methods


        /// <summary>
        /// Keeps the older signature by passing -1 as the template ID.
        /// </summary>
        private int GenerateExcelTemplateDocuments(int iTemplate, string sColumns, bool bBasic, ref string rsErr)
        {
            return GenerateExcelTemplateDocuments_New(iTemplate, sColumns, bBasic, ref rsErr, -1);
        }

        /// <summary>
        /// Delegates to GetMasterDetails with the order ID only, returning its code and filling
        /// roDsMasters and rsErr through the same references.
        /// </summary>
        private int GetMasterDetails_New(int viOrderId, ref DataSet roDsMasters, ref string rsErr, int iTemplateID)
        {
            return GetMasterDetails(viOrderId, ref roDsMasters, ref rsErr);
        }
    }
}
