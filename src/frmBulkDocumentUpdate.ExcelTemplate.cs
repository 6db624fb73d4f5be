/*
 * Builds the Excel template used for bulk document updates and supports reading such workbooks
 * back. GenerateExcelTemplateDocuments is the main path. It loads nine lookup tables through
 * GetMasterDetails and builds a comma-separated header list from fixed names plus custom property
 * names. It then uses the FillExcelDefaultFields mapping to rename the database columns of the
 * update data to those display headers, resolves CHAR columns to custom property names, sorts the
 * rows by Genealogy, and passes everything to ExcelInterface to write the workbook. The other
 * helpers resolve a user name, supply a second field mapping, and list the tables an Excel file
 * exposes through OLE DB. All methods share the form's oTools object for data access and error
 * logging, and report 1 for success or -1 for failure with a ref error string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using AppLink;
using Microsoft.Win32;
using Lassalle.Flow;

namespace Document
{
    #region Class frmBulkDocumentUpdate
    #region Help class
    /// <summary>
    /// This class is used for Bulkdocument update operation.
    /// </summary>
    public partial class frmBulkDocumentUpdate : Form
    {
        #region getLoginNameFromUserName
        /// <summary>
        /// Passed login name , it will return username
        /// </summary>
        /// <param name="sLoginName"></param>
        /// <param name="sUserName"></param>
        /// <returns></returns>
        private int getLoginNameFromUserName(string sLoginName, ref string sUserName)
        {
            // Cleared first, so the caller never sees a value left over from an earlier call;
            // every non-exception path below overwrites it.
            sUserName = string.Empty;
            DataSet oDs = null;
            string[] oQuery = null;
            string sErr = string.Empty;
            int iRetValue = (-1);
            try
            {
                oQuery = new string[1];
                // Looks up the display name for one login; the login passes through
                // oTools.CompileSQL before being placed inside the N'...' Unicode literal.
                oQuery[0] = "*, SELECT USER_NAME FROM USER_MSTR WHERE  LOGIN_NAME= N'" + oTools.CompileSQL(sLoginName) + "'";
                oDs = new DataSet();
                // As used throughout this file, GetData signals success with 1; any other result
                // makes the login itself the answer.
                if (oTools.GetData(oTools.Native, oQuery, ref oDs, ref sErr) == 1)
                {
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        // A stored name that is empty or only spaces also falls back to the login,
                        // so sUserName is only empty here if the login was empty.
                        if (oDs.Tables[0].Rows[0]["USER_NAME"].ToString().Trim().Length > 0)
                            sUserName = oDs.Tables[0].Rows[0]["USER_NAME"].ToString().Trim();
                        else
                            sUserName = sLoginName;
                    }
                    else
                        sUserName = sLoginName;
                }
                else
                    sUserName = sLoginName;
                // Returns 1 for a real match and for every fallback alike, so the caller cannot
                // tell whether a USER_MSTR row was found.
                iRetValue = 1;
                return iRetValue;
            }
            catch (Exception ex)
            {
                // Only an exception gives -1; sUserName then keeps whatever was assigned before
                // the failure, empty if GetData or CompileSQL threw.
                iRetValue = (-1);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FillExcelDefaultFields", this.Name, "Document");
                }
                catch
                {
                }
                return iRetValue;
            }
            finally
            {
                // Only drops the local references; the DataSet is not disposed here.
                oQuery = null;
                oDs = null;
            }


        }
        #endregion
        /// <summary>
        /// Passing OData table it creates document .xls file by using spreadgear API.
        /// </summary>
        /// <param name="iTemplate"></param>
        /// <param name="oDsCustom"></param>
        /// <param name="oDsUpdate"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        private int GenerateExcelTemplateDocuments(int iTemplate, DataSet oDsCustom, DataSet oDsUpdate, ref string rsErr)
        {
            // Returns 1 when the workbook is generated, and also 1 after the duplicate-name
            // warning below; returns -1 with rsErr set for any other failure.
            int iRetValue = -1;
            string sErr = string.Empty;
            string sFinalDefaultTemplateString = string.Empty;
            string sDefaultTemplateString = string.Empty;
            StringBuilder sbColumnNames = new StringBuilder();
            DocumentTools oDocTools = null;
            DataSet oDsWorkflow = null;
            DataSet oDocumentCustomProperties = null;
            // Created before the try block, so a failure in this constructor propagates to the
            // caller instead of reaching the catch below.
            ExcelInterface oExcel = new ExcelInterface(ref oTools);

            try
            {
                // The finally block resets the cursor, so every exit path restores it, including
                // the early return after the duplicate warning.
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // The nine master tables are needed twice: table 5 (CH) supplies template 0's
                // custom headers, and the whole set goes to the Excel generator.
                iRetValue = GetMasterDetails(ref oDsWorkflow, ref sErr);
                if (iRetValue != 1)
                    throw new Exception(sErr);

                // Fixed headers that start every template; custom property names are appended
                // after "File Path", each preceded by a comma.
                sDefaultTemplateString = "Genealogy,Document Number,Document Description,Internal Revision Number,Sheet Number,Sheet Size,Number of sheets,File Name,End Of Life,Project No,Client Document Number,Vendor Document Number,Letter Date,Reply Required,Expected Reply Date,To Be Replied By,Receipt Date,Expected Receive Back Date,Reply to be received By,Reply Expected From,Issue Date,IDOC_ID,File Path";

                // For template 0, the custom-property headers come from the master table CH (table
                // 5), and only when six or more tables are present, as with the nine tables
                // GetMasterDetails returns.
                if (iTemplate == 0)
                {
                    if (oDsWorkflow != null && oDsWorkflow.Tables.Count >= 6 && oDsWorkflow.Tables[5].Rows.Count > 0)
                    {
                        // Appends every non-empty CHAR_NAME in table order without a duplicate
                        // check, e.g. rows Alpha and Beta give ",Alpha,Beta" after the fixed list.
                        for (int iCount = 0; iCount < oDsWorkflow.Tables[5].Rows.Count; iCount++)
                        {
                            if (oDsWorkflow.Tables[5].Rows[iCount]["CHAR_NAME"].ToString().Length > 0)
                            {
                                sbColumnNames.Append(",");
                                sbColumnNames.Append(oDsWorkflow.Tables[5].Rows[iCount]["CHAR_NAME"].ToString().Trim());
                            }
                        }

                        sFinalDefaultTemplateString = sDefaultTemplateString + sbColumnNames.ToString();
                    }
                    else
                    {
                        sFinalDefaultTemplateString = sDefaultTemplateString;
                    }
                }
                else
                {
                    // For any template other than 0, the custom headers come from the caller's
                    // oDsCustom table 0 and not from the master table.
                    string sColName = string.Empty;
                    string sNames = string.Empty;
                    if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                    {

                        for (int iCount = 0; iCount < oDsCustom.Tables[0].Rows.Count; iCount++)
                        {
                            if (oDsCustom.Tables[0].Rows[iCount]["CHAR_NAME"].ToString().Length > 0)
                            {
                                sColName = oDsCustom.Tables[0].Rows[iCount]["CHAR_NAME"].ToString().Trim();
                                // The duplicate test matches whole comma-delimited names in the
                                // joined string, so only exact repeats are skipped.
                                if (!(sNames + ",").Contains("," + sColName + ","))
                                {
                                    // Example: rows Alpha, Beta, Alpha give sNames ",Alpha,Beta";
                                    // "Size" and "Sheet Size" are both kept, because ",Sheet
                                    // Size," does not contain ",Size,".
                                    sNames = sNames + "," + sColName;
                                }
                            }
                        }
                        sbColumnNames.Append(sNames);
                        // The leading comma on sNames separates the first custom name from "File
                        // Path".
                        sFinalDefaultTemplateString = sDefaultTemplateString + sbColumnNames.ToString();
                    }
                    else
                    {
                        sFinalDefaultTemplateString = sDefaultTemplateString;
                    }

                }
                // This empty DataSet is replaced by the copy taken at the next step; only
                // oFieldsSettings is filled here.
                DataSet oDsDummyUpdate = new DataSet();
                DataSet oFieldsSettings = new DataSet();

                // Gets the DOC mapping of display header (FIELD) to database column (ORGINAL) that
                // drives the renaming below.
                iRetValue = FillExcelDefaultFields(ref oFieldsSettings, "DOC", ref sErr);
                if (iRetValue != 1)
                    throw new Exception(sErr);

                // Works on a copy, so renaming and removing columns never changes the caller's
                // oDsUpdate.
                oDsDummyUpdate = oDsUpdate.Copy();
                if (oFieldsSettings != null && oFieldsSettings.Tables.Count > 0 && oFieldsSettings.Tables[0].Rows.Count > 0)
                {
                    // Renames database columns to headers, e.g. the row {"Document
                    // Number","DOCUMENT_NO"} turns column DOCUMENT_NO into "Document Number". Rows
                    // are applied in mapping order, so when two rows share a header the first
                    // existing column takes it.
                    for (int j = 0; j < oFieldsSettings.Tables[0].Rows.Count; j++)
                    {
                        if (oDsDummyUpdate != null && oDsDummyUpdate.Tables.Count > 0 && oDsDummyUpdate.Tables[0].Columns.Count > 0)
                        {
                            if (oDsDummyUpdate.Tables[0].Columns.Contains(oFieldsSettings.Tables[0].Rows[j]["ORGINAL"].ToString()))
                            {
                                if (!(oDsDummyUpdate.Tables[0].Columns[oFieldsSettings.Tables[0].Rows[j]["ORGINAL"].ToString()].ColumnName.Contains(oFieldsSettings.Tables[0].Rows[j]["FIELD"].ToString())))
                                {
                                    // Skips a rename whose target name already exists, which would
                                    // otherwise throw DuplicateNameException; the source column
                                    // then keeps its database name.
                                    if (!(oDsDummyUpdate.Tables[0].Columns.Contains(oFieldsSettings.Tables[0].Rows[j]["FIELD"].ToString())))
                                        oDsDummyUpdate.Tables[0].Columns[oFieldsSettings.Tables[0].Rows[j]["ORGINAL"].ToString()].ColumnName = oFieldsSettings.Tables[0].Rows[j]["FIELD"].ToString();
                                }
                            }
                        }
                    }
                    oDsDummyUpdate.AcceptChanges();
                }


                // The CHAR pass only runs when the copy has rows; an update set with columns but
                // no rows keeps its CHAR columns unchanged.
                if (oDsDummyUpdate != null && oDsDummyUpdate.Tables.Count > 0 && oDsDummyUpdate.Tables[0].Rows.Count > 0)
                {
                    // Iterates a snapshot of the columns, so removing a column from oDsDummyUpdate
                    // does not shift the index j used for the next column.
                    DataSet oTmp = oDsDummyUpdate.Copy();
                    for (int j = 0; j < oTmp.Tables[0].Columns.Count; j++)
                    {
                        if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                        {
                            // Any column whose name contains "CHAR" is treated as a custom
                            // property column, including one whose display name happens to contain
                            // it.
                            if (oTmp.Tables[0].Columns[j].ColumnName.Contains("CHAR"))
                            {
                                // Looks up the column's database name in oDsCustom.FIELD_NAME; the
                                // name is placed in single quotes inside the filter expression.
                                DataRow[] sr = oDsCustom.Tables[0].Select("FIELD_NAME='" + oTmp.Tables[0].Columns[j].ColumnName + "'");
                                if (sr.Length == 0)
                                {
                                    // Custom columns with no matching definition are dropped, so
                                    // they never reach the workbook.
                                    oDsDummyUpdate.Tables[0].Columns.Remove(oTmp.Tables[0].Columns[j].ColumnName);
                                }
                                else
                                {
                                    try
                                    {
                                        // Renames a matched column to its custom property name,
                                        // e.g. a column with a FIELD_NAME row whose CHAR_NAME is
                                        // Alpha becomes "Alpha".
                                        oDsDummyUpdate.Tables[0].Columns[oTmp.Tables[0].Columns[j].ColumnName].ColumnName = sr[0]["CHAR_NAME"].ToString();
                                    }
                                    catch (System.Data.DuplicateNameException)
                                    {
                                        // Reached when the custom name equals a column that
                                        // already exists, such as a custom property also called
                                        // "Document Number".
                                        string strDup = sr[0]["CHAR_NAME"].ToString();

                                        rsErr = WMsg.MsgManager.GetMessage("M_17279") + " '" + strDup + "' " + WMsg.MsgManager.GetMessage("M_17280");
                                        MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                                        // Ends generation with 1 after the warning, with rsErr
                                        // holding the message. No workbook is written and nothing
                                        // is logged, so rsErr is the only sign to the caller.
                                        return 1;
                                    }
                                }
                            }
                        }
                    }
                    oDsDummyUpdate.AcceptChanges();
                }

                oDsDummyUpdate.AcceptChanges();
                // ToTable takes a detached copy of the current rows; sorting its view and copying
                // again gives a table whose physical row order is by Genealogy.
                DataTable dtWorkflowSorted = oDsDummyUpdate.Tables[0].DefaultView.ToTable();
                // Requires a column named "Genealogy", which normally comes from the
                // DOCUMENT_GENEALOGY rename; if it is absent, setting Sort throws and the outer
                // catch returns -1.
                dtWorkflowSorted.DefaultView.Sort = "Genealogy";
                DataTable dtWorkflowsortedclone = dtWorkflowSorted.DefaultView.ToTable();
                DataTable dtWorkflowSort = new DataTable("Documents");
                // Merging into an empty table named "Documents" copies both the schema and the
                // sorted rows under that table name.
                dtWorkflowSort.Merge(dtWorkflowsortedclone);
                dtWorkflowSort.AcceptChanges();
                // Clearing rows keeps table 0's columns, so the set handed on holds an empty table
                // 0 plus the sorted "Documents" table.
                oDsDummyUpdate.Tables[0].Rows.Clear();
                oDsDummyUpdate.Tables.Add(dtWorkflowSort);
                oDsDummyUpdate.AcceptChanges();

                Cursor.Current = Cursors.Default;
                DataSet odsTmp = new DataSet();
                oDocTools = new DocumentTools(ref oTools);
                // Loads custom property data for documents into odsTmp, which is passed to the
                // generator below.
                iRetValue = oDocTools.GetCustomPropertyDocument(ref odsTmp, ref sErr);


                string sFolder = string.Empty;
                // The same header string is given for both header arguments. sFolder is an output
                // filled by the generator, and its result decides between the exception and the
                // success message.
                iRetValue = oExcel.GenerateExcelTemplateforBulkDocumentsUsingSpreadsheetgear(oDsWorkflow, oDsDummyUpdate, odsTmp, sFinalDefaultTemplateString, sFinalDefaultTemplateString, 0, ref sFolder, ref sErr);
                if (iRetValue != 1)
                    throw new Exception(sErr);
                if (iRetValue == 1)
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3752"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);


                // Success is reported only after the information message box has been closed by
                // the user.
                return 1;
            }
            catch (Exception Ex)
            {
                try
                {
                    // Logging errors are swallowed, so a failing logger never hides the original
                    // message, which goes back through rsErr.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "Document Tool class", " Document");
                }
                catch
                {
                }
                rsErr = Ex.Message;
                return -1;
            }
            finally
            {
                // Releases only the local references; no Excel or document resources are disposed
                // here.
                Cursor.Current = Cursors.Default;
                oExcel = null;
                oDocTools = null;
            }
        }


        #region  Private Methods

        private int GetMasterDetails(ref DataSet oDsMasters, ref string rsErr)
        {
            // Fills oDsMasters with nine lookup tables in query order and returns 1, or -1 with
            // rsErr set.
            int iRetValue = -1;
            string sErr = string.Empty;
            string[] Query = new string[9];
            try
            {
                // A new DataSet replaces whatever the caller passed, so earlier contents are never
                // merged in.
                oDsMasters = new DataSet();
                // Genealogy strings of levels linked to DP_LEVEL_DOC, excluding any key that is
                // PARENT_GENO_KEY of a row with OBJECT=0, sorted ascending.
                Query[0] = "*, SELECT G.GENEALOGY_STRING FROM GENEALOGY G INNER JOIN DP_LEVEL_DOC D ON G.GENO_KEY=D.GENO_KEY  WHERE  G.GENO_KEY NOT IN (SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=0) ORDER BY G.GENEALOGY_STRING ASC";
                // Tables 1 to 4 are single-column lists (logins, sheet sizes, order numbers,
                // workflow teams), each sorted descending.
                Query[1] = "*, SELECT LOGIN_NAME FROM USER_MSTR ORDER BY LOGIN_NAME DESC";
                Query[2] = "*, SELECT SHT_DESC FROM DOC_SIZE_MSTR ORDER BY SHT_DESC DESC";
                Query[3] = "*, SELECT ORDER_NO FROM ORDER_MASTER ORDER BY ORDER_NO DESC";
                Query[4] = "*, SELECT WF_TEAM_NAME FROM WF_TEAM_MST ORDER BY WF_TEAM_NAME DESC";
                // Custom characteristics for object type 0 whose classes link to the same
                // genealogy keys selected by query 0; DISTINCT removes repeats caused by the
                // joins.
                Query[5] = "*, SELECT  DISTINCT   CUSTOM_CHAR_MSTR.CHAR_ID, CUSTOM_CHAR_MSTR.CHAR_NAME, COT.FIELD_NAME, CUSTOM_CHAR_MSTR.TABLE_ID  FROM CUSTOM_CHAR_MSTR INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CUSTOM_CHAR_MSTR.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0 INNER JOIN  CUSTOM_CLASS_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID INNER JOIN  CUSTOM_OBJ_TYPE_CLASS_LINK ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID IN(  SELECT DISTINCT G.GeNO_KEY FROM GENEALOGY G  INNER JOIN DP_LEVEL_DOC D ON G.GENO_KEY=D.GENO_KEY  WHERE G.GENO_KEY NOT IN  (SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=0)) AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=0";
                // One list of customer, vendor, other-unit and discipline codes, each shown as
                // code(name) with an origin type ID taken from DOC_ORG_MSTR. The result column is
                // named CODE from the first SELECT, and ORDER BY applies to the whole UNION.
                Query[6] = "*, SELECT CUSTOMER_CODE + '(' + NAME + ')' AS CODE, (select ID from DOC_ORG_MSTR where CODE = 'C') AS ORIGIN_TYPE_ID " +
                           " FROM CUSTOMER_MSTR" +
                           "  UNION\r\n                               SELECT VENDOR_CODE + '(' + VENDOR_NAME+ ')' AS ORGIN_CODE_NAME, (select ID from DOC_ORG_MSTR where CODE = 'V') AS ORIGIN_TYPE_ID FROM VENDOR_HDR_MST UNION\r\n                               SELECT OTHER_UNIT_CODE + '(' + OTHER_UNIT_NAME + ')' AS CODE, (select ID from DOC_ORG_MSTR where CODE = 'O') AS ORIGIN_TYPE_ID FROM OTHUNIT_HDR_MSTR UNION\r\n                               SELECT DISPLN_CODE + '(' + DISPLN_NAME + ')' AS CODE, (select ID from DOC_ORG_MSTR where CODE = 'I') AS ORIGIN_TYPE_ID FROM DISCIPLINE_MSTR ORDER BY CODE DESC";
                Query[7] = "*, SELECT AREA_CODE,ORD_AREA_ID FROM ORDER_AREA ORDER BY AREA_CODE ASC";
                Query[8] = "*, SELECT GROUP_CODE,GROUP_ID FROM PART_GROUP_MSTR ORDER BY GROUP_CODE ASC";
                // Runs all nine queries in one call; the table order of the result follows the
                // order of the Query array.
                iRetValue = oTools.GetData(oTools.Native, Query, ref oDsMasters, ref rsErr);

                if (iRetValue != 1)
                    throw new Exception(rsErr);


                // Assumes all nine tables came back; fewer tables make this indexing throw, which
                // the catch turns into -1. Callers use table 5 by index, so the query order must
                // not change.
                oDsMasters.Tables[0].TableName = "IP";
                oDsMasters.Tables[1].TableName = "IO";
                oDsMasters.Tables[2].TableName = "IN";
                oDsMasters.Tables[3].TableName = "IM";
                oDsMasters.Tables[4].TableName = "IL";
                oDsMasters.Tables[5].TableName = "CH";
                oDsMasters.Tables[6].TableName = "IJ";
                oDsMasters.Tables[7].TableName = "IK";
                oDsMasters.Tables[8].TableName = "II";
                return 1;
            }
            catch (Exception exc)
            {
                // rsErr gets the exception message, which replaces any text GetData may have put
                // there.
                rsErr = exc.Message;
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", "Document Tool class", " Document");
                }
                catch
                {
                }
                return -1;
            }
        }
        #endregion

        #region FillExcelDefaultFields
        /// <summary>
        /// Passing empty dataset and settings file returns fields and their equivalent samples codes.
        /// </summary>
        /// <param name="oDs"></param>
        /// <param name="sType"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        private int FillExcelDefaultFields(ref DataSet oDs, string sType, ref string rsErr)
        {

            DataSet ODs = null;
            // One table with three columns: FIELD (display header), LINK (integer flag) and
            // ORGINAL (database column name). The column objects can belong to only one table,
            // which holds because at most one branch runs.
            DataTable oDT = new DataTable();
            DataColumn dc = new DataColumn("FIELD", System.Type.GetType("System.String"));
            DataColumn dcLink = new DataColumn("LINK", System.Type.GetType("System.Int32"));
            DataColumn dcOriginal = new DataColumn("ORGINAL", System.Type.GetType("System.String"));

            try
            {
                // Only "DOC" and "TSK" add a table; any other sType leaves oDs unchanged and still
                // returns 1.
                if (sType == "DOC")
                {
                    // Document Updation
                    string[,] sFields = {
                                  {"Genealogy" , "DOCUMENT_GENEALOGY"}

                                , {"Document Number", "DOCUMENT_NO"}
                                , {"Document Description", "DOCUMENT_DESC"}
                                ,{"Internal Revision Number", "REV_NO"}
                                , {"Sheet Number", "SHEET_NO"}
                                , {"Sheet Size" , "SHEET_SIZE"}
                                , {"Number of sheets" , "NO_OF_SHEETS"}
                                 , {"File Name" , "FILE_NAME"}
                                 , {"File Path" , "FILE_PATH"}
                                 , {"Project No" , "PROJECT_NO"}
                                 , {"Client Document Number" , "CLIENT_DOC_NO"}
                                 , {"Vendor Document Number" , "VENDOR_DOC_NO"}
                                 , {"Workflow Team" , "WF_TEAM_NAME"}
                                , {"Add as Released" , "ADD_AS_RELEASED"}
                                , {"Correspondence Type" , "CORRESPONDENCE_TYPE"}
                                , {"Reply Required" , "REPLY_REQUIRED"}
                                , {"Expected Receive Back Date" , "EXPECTED_REV_DATE"}
                                , {"Reply to be received By" , "TOBEREPLY_BY"}
                                , {"Reply Expected From" , "REPLY_EXPECTED_FROM"}
                                , {"Letter Date" , "LETTER_DATE"}
                                , {"Issue Date" , "CORR_ISSUE_DATE"}
                                , {"Receipt Date" , "CORR_RECEIPT_DATE"}
                                , {"Expected Reply Date" , "EXPECTED_REPLY_DATE"}
                                , {"To Be Replied By" , "TO_BE_REPLIED_BY"}
                                , {"Correspondence Reference Number" , "CORRESPONDENCE_REF_NO"}
                                , {"User Revision Number" , "REV_NO_VALUE"}
                                , {"Internal Approval Status Code" , "INT_APPR_STATUS_CODE"}
                                , {"Expected Receipt Date" , "EXPECTED_RCPT_DATE"}
                                , {"Contract Transmittal Number" , "EXT_AGENCY_TRN_NO"}
                                , {"Contract Transmittal Receipt Date" , "EXT_AGENCY_TRN_RCPT_DATE"}
                                , {"Approval Status Code(Internal)" , "APP_STAT_CODE"}
                                , {"Client Reference" , "CLIENT_REF"}
                                , {"Received Back On" , "RECIVE_BACK_ON"}
                                , {"Approval Requirement Description" , "APR_REQ_DESC"}
                                , {"Template" , "TEMPLATE_NAME"}
                                , {"Client Comments" , "CLIENT_COMMENTS"}
                                , {"Client Comments Purpose" , "CLIENT_PURPOSE"}
                                 , {"File Path" , "REPLACE_FILE_NAME"}
                   };
                    try
                    {
                        // Errors here are caught by the inner block and never reach the outer
                        // catch, so the method returns 1 even if no table was added, for example
                        // when oDs is null.
                        oDT.Columns.Add(dc);
                        oDT.Columns.Add(dcLink);
                        oDT.Columns.Add(dcOriginal);
                        // Length counts every cell and Rank is 2 for this array, so the result is
                        // the number of pairs: 76 / 2 = 38 rows for the DOC list.
                        int iTotalChilds = sFields.Length / ((sFields.Rank > 0 ? sFields.Rank : 1));
                        for (int i = 0; i < iTotalChilds; i++)
                        {
                            DataRow dr = oDT.NewRow();
                            dr["FIELD"] = sFields[i, 0];
                            dr["ORGINAL"] = sFields[i, 1];
                            // LINK is set to 1 on every row; nothing in this method uses any other
                            // value.
                            dr["LINK"] = 1;
                            oDT.Rows.Add(dr);

                        }

                        oDT.AcceptChanges();
                        // The caller must pass a non-null DataSet; the table is added without a
                        // name, so the DataSet assigns it a default one.
                        oDs.Tables.Add(oDT);
                        oDs.AcceptChanges();
                    }
                    catch
                    {

                    }
                }
                // Task mapping with the same FIELD/LINK/ORGINAL layout; a repeated pair such as
                // "Client Document Number" simply becomes two identical rows.
                if (sType == "TSK")
                {
                    // Task Information Dumping 
                    string[,] sFields = {
                                  {"Task Id" , "TASK_ID"}
                                  , {"Task Revision Number" , "TASK_REVNO"}
                                  , {"Task Name" , "TASK_NAME"}

                                , {"Document Number", "DOCUMENT_NO"}
                                ,{"Document Internal Revision Number", "REV_NO"}
                                 , {"Document Genealogy" , "DOCUMENT_GENEALOGY"}
                                 , {"Document Description" , "DOCUMENT_DESC"}
                                 , {"Client Document Number" , "CLIENT_DOC_NO"}
                                 , {"Project No" , "PROJECT_NO"}
                                 , {"Client Document Number" , "CLIENT_DOC_NO"}
                                 , {"Vendor Document Number" , "VENDOR_DOC_NO"}
                                 , {"Sheet Number", "SHEET_NO"}
                                , {"Number of Sheets" , "NO_OF_SHEETS"}
                                , {"File Path" , "FILE_PATH"}
                                , {"Send Required" , "ROUTE_REQUIERED"}
                                , {"Stages" , "NEXT_STAGE_NAME"}
                                , {"Message for next stage" , "MESSAGE"}
                   };
                    try
                    {
                        oDT.Columns.Add(dc);
                        oDT.Columns.Add(dcLink);
                        oDT.Columns.Add(dcOriginal);
                        int iTotalChilds = sFields.Length / ((sFields.Rank > 0 ? sFields.Rank : 1));
                        for (int i = 0; i < iTotalChilds; i++)
                        {
                            DataRow dr = oDT.NewRow();
                            dr["FIELD"] = sFields[i, 0];
                            dr["ORGINAL"] = sFields[i, 1];
                            dr["LINK"] = 1;
                            oDT.Rows.Add(dr);

                        }

                        oDT.AcceptChanges();
                        oDs.Tables.Add(oDT);
                        oDs.AcceptChanges();
                    }
                    catch
                    {

                    }
                }

                // Reached after either branch or none; -1 only comes from failures outside the
                // inner try blocks.
                return 1;

            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "FillExcelDefaultFields", "Document Tool class", "Document");
                }
                catch
                {
                }
                rsErr = Ex.Message;
                return -1;
            }
            finally
            {


            }

        }
        #endregion


        #region FillWrenchDefaultFields
        /// <summary>
        /// Passing DataSet and type returns Fields codes for document and task creation in excel.
        /// Based on that we validate the selected fields and system fields.
        /// </summary>
        /// <param name="oDs"></param>
        /// <param name="sType"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        private int FillWrenchDefaultFields(ref DataSet oDs, string sType, ref string rsErr)
        {

            DataSet ODs = null;
            // Builds the same three-column mapping table as FillExcelDefaultFields, using typeof
            // for the column types.
            DataTable oDT = new DataTable();
            DataColumn dc = new DataColumn("FIELD", typeof(string));
            DataColumn dcLink = new DataColumn("LINK", typeof(int));
            DataColumn dcOriginal = new DataColumn("ORGINAL", typeof(string));

            try
            {
                // This DOC list maps to other database names than FillExcelDefaultFields, e.g.
                // GENEALOGY_STRING, DESCRIPTION and IS_RELEASED, and adds "Revision Number" and
                // "End Of Life".
                if (sType == "DOC")
                {
                    // Document Updation
                    string[,] sFields = {
                                  {"Genealogy" , "GENEALOGY_STRING"}


                                , {"Document Number", "DOCUMENT_NO"}
                                , {"Document Description", "DESCRIPTION"}
                                , {"Internal Revision Number", "REV_NO_VALUE"}
                                , {"Revision Number", "USER_REV_NO_VALUE"}
                                , {"Sheet Number", "SHEET_NO"}
                                , {"Sheet Size" , "SHEET_SIZE"}
                                , {"Number of sheets" , "NO_OF_SHEETS"}
                                 , {"End Of Life" , "END_OF_LIFE"}
                                 , {"File Path" , "REPLACE_FILE_NAME"}
                                 , {"Project No" , "PROJECT_NO"}
                                 , {"Client Document Number" , "CLIENT_DOC_NO"}
                                 , {"Vendor Document Number" , "VENDOR_DOC_NO"}
                                 , {"Workflow Team" , "WF_TEAM_NAME"}
                                , {"Add as Released" , "IS_RELEASED"}
                                , {"Correspondence Type" , "CORRESPONDENCE_TYPE"}
                                , {"Reply Required" , "REPLY_REQUIRED"}
                                , {"Expected Receive Back Date" , "EXPECTED_REV_DATE"}
                                , {"Reply to be received By" , "TOBEREPLY_BY"}
                                , {"Reply Expected From" , "REPLY_EXPECTED_FROM"}
                                , {"Letter Date" , "LETTER_DATE"}
                                , {"Issue Date" , "CORR_ISSUE_DATE"}
                                , {"Expected Reply Date" , "EXPECTED_REPLY_DATE"}
                                , {"To Be Replied By" , "TO_BE_REPLIED_BY"}
                                , {"Receipt Date" , "CORR_RECEIPT_DATE"}
                                , {"Correspondence Reference Number" , "CORRESPONDENCE_REF_NO"}
                                , {"Approval Requirement Description" , "APR_REQ_DESC"}
                   };
                    try
                    {
                        oDT.Columns.Add(dc);
                        oDT.Columns.Add(dcLink);
                        oDT.Columns.Add(dcOriginal);
                        // 27 pairs give Length 54, and 54 / 2 = 27 rows.
                        int iTotalChilds = sFields.Length / ((sFields.Rank > 0 ? sFields.Rank : 1));
                        for (int i = 0; i < iTotalChilds; i++)
                        {
                            DataRow dr = oDT.NewRow();
                            dr["FIELD"] = sFields[i, 0];
                            dr["ORGINAL"] = sFields[i, 1];
                            dr["LINK"] = 1;
                            oDT.Rows.Add(dr);
                        }

                        oDT.AcceptChanges();
                        oDs.Tables.Add(oDT);
                        // As in FillExcelDefaultFields, a null oDs fails inside the inner try and
                        // is swallowed, so the method still returns 1.
                        oDs.AcceptChanges();
                    }
                    catch
                    {

                    }
                }
                // Same task list as in FillExcelDefaultFields plus "End Of Life" mapped to
                // END_OF_LIFE.
                if (sType == "TSK")
                {
                    // Task Information Dumping 
                    string[,] sFields = {
                                  {"Task Id" , "TASK_ID"}
                                  , {"Task Revision Number" , "TASK_REVNO"}
                                  , {"Task Name" , "TASK_NAME"}

                                , {"Document Number", "DOCUMENT_NO"}
                                ,{"Document Internal Revision Number", "REV_NO"}
                                 , {"Document Genealogy" , "DOCUMENT_GENEALOGY"}
                                 , {"Document Description" , "DOCUMENT_DESC"}
                                 , {"Client Document Number" , "CLIENT_DOC_NO"}
                                 , {"Project No" , "PROJECT_NO"}
                                 , {"Client Document Number" , "CLIENT_DOC_NO"}
                                 , {"Vendor Document Number" , "VENDOR_DOC_NO"}
                                 , {"Sheet Number", "SHEET_NO"}
                                , {"Number of Sheets" , "NO_OF_SHEETS"}
                                , {"End Of Life" , "END_OF_LIFE"}
                                , {"File Path" , "FILE_PATH"}
                                , {"Send Required" , "ROUTE_REQUIERED"}
                                , {"Stages" , "NEXT_STAGE_NAME"}
                                , {"Message for next stage" , "MESSAGE"}
                   };
                    try
                    {
                        oDT.Columns.Add(dc);
                        oDT.Columns.Add(dcLink);
                        oDT.Columns.Add(dcOriginal);
                        int iTotalChilds = sFields.Length / ((sFields.Rank > 0 ? sFields.Rank : 1));
                        for (int i = 0; i < iTotalChilds; i++)
                        {
                            DataRow dr = oDT.NewRow();
                            dr["FIELD"] = sFields[i, 0];
                            dr["ORGINAL"] = sFields[i, 1];
                            dr["LINK"] = 1;
                            oDT.Rows.Add(dr);
                        }

                        oDT.AcceptChanges();
                        oDs.Tables.Add(oDT);
                        oDs.AcceptChanges();
                    }
                    catch
                    {

                    }
                }

                // Returns 1 for any sType, including one that matches neither branch.
                return 1;

            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "FillWrenchDefaultFields", this.Name, "Document");
                }
                catch
                {
                }
                rsErr = Ex.Message;
                return -1;
            }
            finally
            {


            }

        }
        #endregion

        /// <summary>
        /// Passed Excel file is validated for existence of Excel Sheet names.
        /// This is throw for valdiating the Excel sheet name for update opertion 
        /// </summary>
        /// <param name="excelFile"></param>
        /// <returns></returns>
        private string[] GetExcelSheetNames(string excelFile)
        {
            OleDbConnection objConn = null;
            DataTable dt = null;
            RegistryKey oRegistry;
            // Create connection string
            string connString = string.Empty;
            try
            {
                // The Jet 4.0 string is the default, used when neither registry check changes it
                // or when reading the registry throws.
                connString = "provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                    + excelFile + ";Extended Properties=\"Excel 8.0;IMEX=1;\"";
                try
                {
                    // Get subKey
                    oRegistry = Registry.ClassesRoot.OpenSubKey("Microsoft.ACE.OLEDB.12.0");

                    // When the ACE 12.0 provider class is registered, it is preferred, with the
                    // same Excel 8.0 and IMEX=1 extended properties.
                    if (oRegistry != null)
                    {
                        connString = "provider=Microsoft.ACE.OLEDB.12.0;Data Source="
                 + excelFile + ";Extended Properties=\"Excel 8.0;IMEX=1;\"";

                    }
                    else
                    {
                        // Without ACE, the Jet Excel engine key is checked; finding it sets the
                        // same Jet string that is already the default.
                        oRegistry = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\JET\\4.0\\Engines\\Excel");
                        if (oRegistry != null)
                        {
                            connString = "provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                 + excelFile + ";Extended Properties=\"Excel 8.0;IMEX=1;\"";

                        }
                    }
                }
                catch (Exception)
                {
                    // A registry access error falls back to the Jet provider instead of failing
                    // the method.
                    connString = "provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                   + excelFile + ";Extended Properties=\"Excel 8.0;IMEX=1;\"";

                }
                // Create connection object by using the preceding connection string
                objConn = new OleDbConnection(connString);
                // Open connection with the database.
                objConn.Open();
                // Get the data table containin the schema
                dt = objConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                // A null schema table gives null, the same result as any exception, so callers
                // cannot tell the two cases apart.
                if (dt == null)
                {
                    return null;
                }

                // One entry per schema row, in the order the provider returns them.
                string[] excelSheets = new string[dt.Rows.Count];
                int i = 0;

                foreach (DataRow row in dt.Rows)
                {
                    // TABLE_NAME holds the name the provider reports for each sheet or named range
                    // in the workbook.
                    excelSheets[i] = row["TABLE_NAME"].ToString();
                    i++;
                }

                return excelSheets;
            }
            catch
            {
                // Any failure (missing file, unusable provider, open error) returns null and is
                // not logged.
                return null;
            }
            finally
            {
                // Clean up.
                if (objConn != null)
                {
                    // Runs on every path, so the connection is closed and disposed even after an
                    // exception or the early null return.
                    objConn.Close();
                    objConn.Dispose();
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }

    }
    #endregion
    #endregion
}
