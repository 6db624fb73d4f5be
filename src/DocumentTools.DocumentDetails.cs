/*
 * Fetches document, checkout, task and order details into DataSets, mostly by building SQL text
 * for oTools.GetData and partly through the Nucleus gateway classes. Each query string is placed
 * in a string array, and the code treats the result tables as following the array order. Ids read
 * from DataTables go through SqlSafeId before they are joined into IN lists or OR chains. Int
 * parameters are concatenated directly. Public methods return 1 on success and -1 on failure, with
 * the error text passed back through a ref string. The detail loaders also rely on the instance
 * fields iDocRevNo, iOrder_id and bFromDocDetailsLoad being set before the call.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using WMsg;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region Displaying help when Multiple document deletion Fails

        /// <summary>
        /// To show the documents whose multiple deletion failed
        /// </summary>
        /// <param name="oDtDocIDs"></param>
        private void ShowMultipleDocumentDeletionFailureHelp(DataTable oDtDocIDs)
        {
            // Holds the GetData result; the dialog opens only when this is positive and the first
            // table has rows.
            int iRetVal = -1;
            string sErr = "";

            // Stays empty and is passed as the form's first argument.
            string sFailure = "";

            string[] sTables = new string[14];
            DataSet helpDs = new DataSet();

            // Declared outside the try so the finally block can clear the reference whether or not
            // the dialog was shown.
            Utilities.frmHelpMultipleDoc frmWkFlow = null;
            try
            {
                // Built as a comma-separated list from CONNECTED_DOCID, e.g. rows 12 and 40 give
                // "12,40", and a non-integer value gives "12,NULL".
                string strDocIDs = string.Empty;

                //frame the list of document ids
                for (int iDocCount = 0; iDocCount < oDtDocIDs.Rows.Count; iDocCount++)
                {
                    // The first id gets no leading comma; SqlSafeId never returns an empty string,
                    // so every later id is prefixed.
                    if (strDocIDs.Trim().Length > 0)
                        strDocIDs = strDocIDs + "," + SqlSafeId(oDtDocIDs.Rows[iDocCount]["CONNECTED_DOCID"]);
                    else
                        strDocIDs = SqlSafeId(oDtDocIDs.Rows[iDocCount]["CONNECTED_DOCID"]);
                }

                //framing the query
                string[] getDetails = new string[] { "*, Select IDOC_ID docID, DOC_NO docNo , DOC_DESCRIPTION docDesc FROM DOC_INFO WHERE IDOC_ID IN (" + strDocIDs + ")" };
                DataSet ds = new DataSet();

                //getting the details
                iRetVal = oTools.GetData(oTools.Native, getDetails, ref ds, ref sErr);
                // A failed query or no matching rows shows nothing and reports nothing; only an
                // exception reaches the user, through the catch block.
                if (iRetVal > 0 && ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    //passing the data to form which populates the docs which are deleted
                    frmWkFlow = new Utilities.frmHelpMultipleDoc(sFailure, ds.Tables[0], ref oTools);

                    //denote that its a help not a details
                    frmWkFlow.Failure_OrShowDetails = 0;

                    // Modal, so the method does not return until the user closes the form.
                    frmWkFlow.ShowDialog();
                }
            }
            catch (Exception exc)
            {
                // The exception text is appended to a localized message and shown as a warning,
                // then logged.
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1463"), 700028, true) + exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try
                {
                    // Logging has its own try so that a failure while logging cannot escape the
                    // catch block.
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", "DocumentTools", " Document");
                }
                catch { }
            }
            finally
            {
                // Only local references are cleared here; no result is returned to the caller.
                frmWkFlow = null;
                sTables = null;
                helpDs = null;
            }
        }

        /// <summary>
        /// Returns the value as a plain integer for use in sql text, or NULL when it is not an integer
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlSafeId(object value)
        {
            // Convert.ToString turns DBNull and null into an empty string, which fails to parse
            // and yields NULL.
            long lId;
            // Integer style accepts surrounding whitespace and a leading sign but no thousands
            // separators: " 0042 " gives "42", "-7" gives "-7", and "1,000", "12a" or a value
            // beyond the long range give "NULL". The result is therefore only digits with an
            // optional minus sign, or the word NULL.
            if (long.TryParse(Convert.ToString(value).Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out lId))
                return lId.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return "NULL";
        }

        #endregion

        #region GetDocumentDetails

        /// <summary>
        /// Gets document details from GateWay
        /// </summary>
        /// <param name="oDs"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int Get_DocumentDetails(int viDocID, ref DataSet roDs, ref string rsErr)
        {
            // Loads the basic properties through the gateway into roDs, then pivots the document's
            // custom properties into a one-row CUSTOM_PROPERTIES table appended to roDs.
            int iRetVal = -1;
            string[] sTables = new string[1];
            System.Text.StringBuilder sSql = new System.Text.StringBuilder();

            try
            {
                //declare local variables
                string sErr = string.Empty;
                string sOutFileName = string.Empty;
                //SELECT DOCUMENT BASIC PROPERTIES
                List<Shared.NucleusEnumerators.Document.DocumentProperties> DocProperty = new List<Shared.NucleusEnumerators.Document.DocumentProperties>();
                // The gateway shares this object's oTools by reference.
                Nucleus_GateWay.cDocument objDocGateWay = new Nucleus_GateWay.cDocument(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus RetCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail;

                // Only the Basic property group is requested.
                DocProperty.Add(Shared.NucleusEnumerators.Document.DocumentProperties.Basic);
                // The revision comes from the instance field iDocRevNo, not from a parameter, so
                // the caller must set it beforehand.
                RetCode = objDocGateWay.GetDocumentDetails(viDocID, iDocRevNo, DocProperty, ref roDs, ref sErr);

                // A non-Pass result throws with the gateway's error text, which the catch block
                // copies into rsErr before returning -1.
                if (RetCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.Pass)
                    throw new Exception(sErr);

                // Past the check above RetCode is Pass, and the method also requires its integer
                // value to be 1; otherwise it throws with whatever rsErr held on entry.
                iRetVal = Convert.ToInt32(RetCode);

                if (iRetVal != 1)
                    throw new Exception(rsErr);

                // Custom properties are read only when the gateway returned rows; otherwise the
                // method returns 1 with roDs holding only the gateway's tables.
                if (roDs != null && roDs.Tables.Count > 0 && roDs.Tables[0].Rows.Count > 0)
                {
                    DataSet oDsField = new DataSet();

                    //get field details from gateway
                    Nucleus_GateWay.cCustomProperties objCustomProperty = new Nucleus_GateWay.cCustomProperties(ref oTools);

                    // A non-Pass result from the custom property lookup aborts the whole load with
                    // -1, even though the basic details are already in roDs.
                    if (objCustomProperty.GetCustomProperties(0, viDocID, -1, ref oDsField, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Pass)
                        throw new Exception(sErr);

                    //create and store changed values
                    DataTable oDt = new DataTable();
                    // The pivot table has IDOC_ID plus one string column per FIELD_NAME; for
                    // example, field rows (COLOR, "Red") and (SIZE, "A4") become columns IDOC_ID,
                    // COLOR and SIZE with the row [docId, "Red", "A4"].
                    oDt.Columns.Add("IDOC_ID", typeof(Int32));
                    oDt.Rows.Add();
                    oDt.Rows[0]["IDOC_ID"] = viDocID;

                    for (int iRowCount = 0; iRowCount < oDsField.Tables[0].Rows.Count; iRowCount++)
                    {
                        // Adding a column whose name already exists, including IDOC_ID, throws
                        // DuplicateNameException, so a repeated FIELD_NAME ends in the catch block
                        // with -1.
                        oDt.Columns.Add(oDsField.Tables[0].Rows[iRowCount]["FIELD_NAME"].ToString());
                        oDt.Rows[0][oDsField.Tables[0].Rows[iRowCount]["FIELD_NAME"].ToString()]
                            = oDsField.Tables[0].Rows[iRowCount]["CHAR_VALUE"].ToString();
                        // Accepting after every field leaves the single row Unchanged, so the
                        // values do not look like pending edits.
                        oDt.AcceptChanges();
                    }
                    oDt.TableName = "CUSTOM_PROPERTIES";
                    // DataSet.Tables.Add throws if roDs already contains a table named
                    // CUSTOM_PROPERTIES, so a dataset reused from an earlier call fails here.
                    roDs.Tables.Add(oDt);
                    roDs.AcceptChanges();
                }
                return iRetVal = 1;
            }
            catch (Exception oExp)
            {
                rsErr = oExp.Message;

                try
                {
                    //logerr class
                    oTools.ErrorLog(oExp.ToString(), oExp.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                // Every failure path ends here with rsErr set to the exception message.
                return iRetVal = -1;
            }
            finally
            {
                sTables = null;
                sSql = null;
            }

        }

        /// <summary>
        /// Get the document checkout details
        /// </summary>
        /// <param name="viDocID"></param>
        /// <param name="roDsDocDetails"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        public int Get_DocumentCheckoutDetails(int viDocID, ref DataSet roDsDocDetails, ref string sErr)
        {
            // Reads checkout state and revision fields for one document by joining DOC_INFO to
            // FILE_INDEX on FILE_ID.
            int iRet = -1;
            string[] sTables = new string[1];

            try
            {
                // The inner join drops a document without a FILE_INDEX row, which gives an empty
                // table while the method still returns 1; the SQL Server nolock hints let the read
                // see uncommitted rows.
                sTables[0] = "*, SELECT       DI.IDOC_ID " +
                                        ",   DI.DOC_NO" +
                                        ",   DI.ORDER_ID" +
                                        ",   DI.FILE_ID" +
                                        ",   FI.COUT_PATH" +
                                        ",   FI.COUT_COMMENT" +
                                        ",   FI.COUT_BY" +
                                        ",   DI.GENO_KEY" +
                                        ",   FI.IS_CHECKEDOUT" +
                                        ",   DI.DOC_DESCRIPTION" +
                                        ",   DI.REV_NO_VALUE" +
                                        ",   DI.INT_REV_NO" +
                                        ",   DI.VERSION_NO" +
                                        ",   FI.ORIGINAL_F_NAME" +
                                        ",   DI.FILE_COMPOSITION" +
                                        ",   DI.IS_PUBLISHED" +
                                        ",   DI.REV_SERIES_ID" +
                                        ",   DI.USER_REV_NO_INDEX" +
                                        ",   DI.USER_REV_NO_VALUE" +
                                        ",   DI.USER_REV_NO_STATUS" +
                                        ",   DI.USER_REV_SERIES_ID" +
                                        " FROM DOC_INFO DI with (nolock)" +
                                        " INNER JOIN FILE_INDEX FI with (nolock)" +
                                        "    ON DI.FILE_ID = FI.FILE_ID" +
                                        " WHERE IDOC_ID = " + viDocID.ToString();

                // Any result other than 1 becomes an ApplicationException carrying sErr, so sErr
                // keeps the same text after the catch.
                if (oTools.GetData(oTools.Native, sTables, ref roDsDocDetails, ref sErr) != 1)
                    throw new ApplicationException(sErr);

                iRet = 1;
            }
            catch (Exception oExc)
            {
                // Unlike the other loaders, this method does not log; the error is reported only
                // through sErr.
                sErr = oExc.Message;
            }

            return iRet;
        }

        /// <summary>
        /// DocumentDetailsLoad
        /// </summary>
        /// <param name="oDs"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int DocumentDetailsLoad(int viDocID, ref DataSet roDs, ref string rsErr)
        {
            // Runs up to five auxiliary queries, loads the basic gateway details into roDs, moves
            // the gateway's TASK_INFO table to the end, and merges the auxiliary tables in under
            // fixed names.
            int iRetVal = -1;
            string[] sTables = new string[6];
            System.Text.StringBuilder sSql = new System.Text.StringBuilder();
            DataSet oDs = new DataSet();

            try
            {
                #region SqlStagements for Custom Properties and Correspondence.
                // When bFromDocDetailsLoad is false, no query text is built and every sTables
                // entry is still null when passed to GetData.
                if (bFromDocDetailsLoad)
                {
                    // Reads the property display layout with localized descriptions and group
                    // names, ordered by SEQUENCE; the three constant zero columns mark these rows
                    // as standard, not custom, properties.
                    sSql.Append("*,SELECT 0 AS IS_CUSTOM_PROPERTY,0 AS CLASS_ID,0 AS CHAR_ID, FIELD_NAME,FIELD_DESC,GROUP_NAME,FIELD_DESC_ES,FIELD_DESC_JA,FIELD_DESC_RU,FIELD_DESC_PT,");
                    sSql.Append("FIELD_DESC_DE,FIELD_DESC_FR,FIELD_DESC_HI,FIELD_DESC_ZH_CN,GROUP_NAME_ES,GROUP_NAME_JA,GROUP_NAME_RU,GROUP_NAME_PT,GROUP_NAME_DE,");
                    sSql.Append("GROUP_NAME_FR,GROUP_NAME_HI,GROUP_NAME_ZH_CN, DATA_TYPE,DATA_SIZE,IS_LOV,");
                    sSql.Append(" IS_EDITABLE,IS_VISIBLE,SEQUENCE,IS_FOR_CORRESPONDENCE,GROUP_SEQUENCE");
                    sSql.Append(" FROM DOC_PROPERTIES_DISPLAY ORDER BY SEQUENCE asc");

                    sTables[0] = sSql.ToString();
                    sSql.Clear();


                    // The inner select finds this document's correspondence detail rows whose
                    // PARENT_CORR_ID is not -1; the outer select returns the DOC_NO of the
                    // documents that own those parent correspondences.
                    sSql.Append("*,select DI.DOC_NO AS CORRESPONDENCE_REF_NO from DOC_INFO DI INNER JOIN DOC_CORRESPONDENCE DC ON DI.IDOC_ID=DC.IDOC_ID ");
                    sSql.Append("INNER JOIN (select DCD.CORR_ID,DCD.PARENT_CORR_ID from DOC_INFO DI INNER JOIN DOC_CORRESPONDENCE DC ON DI.IDOC_ID=DC.IDOC_ID ");
                    sSql.Append("INNER JOIN DOC_CORRESPONDENCE_DET DCD ON DCD.CORR_ID =DC.CORR_ID where DCD.PARENT_CORR_ID<>-1 and DI.IDOC_ID=" + viDocID.ToString() + " )AA ");
                    sSql.Append("ON AA.PARENT_CORR_ID=DC.CORR_ID");

                    sTables[1] = sSql.ToString();
                    sSql.Clear();
                    #endregion

                    #region Finding out ClientCode for a Document.
                    // With an order, client codes come from ORDER_APP_STATUS_CODES, matched on
                    // order and approval status code. Both the current row in DOC_INFO and the
                    // revision row in DOC_INFO_REV for iDocRevNo are checked, and UNION removes
                    // duplicates.
                    if (iOrder_id > 0)
                    {
                        sSql.Append("*, SELECT CLIENT_CODE,DESCRIPTION FROM ORDER_APP_STATUS_CODES LEFT OUTER JOIN ");
                        sSql.Append(" DOC_INFO ON DOC_INFO.ORDER_ID = ORDER_APP_STATUS_CODES.ORDER_ID");
                        sSql.Append(" AND DOC_INFO.APP_STAT_CODE = ORDER_APP_STATUS_CODES.APP_STAT_CODE");
                        // The WHERE clause tests columns of the outer-joined document table, so
                        // only status codes with a matching document row are returned.
                        sSql.Append(" WHERE DOC_INFO.IDOC_ID=" + viDocID.ToString() + " AND DOC_INFO.INT_REV_NO=" + iDocRevNo.ToString());
                        sSql.Append(" UNION ");
                        sSql.Append(" SELECT CLIENT_CODE,DESCRIPTION FROM ORDER_APP_STATUS_CODES LEFT OUTER JOIN ");
                        sSql.Append(" DOC_INFO_REV ON DOC_INFO_REV.ORDER_ID = ORDER_APP_STATUS_CODES.ORDER_ID");
                        sSql.Append(" AND DOC_INFO_REV.APP_STAT_CODE = ORDER_APP_STATUS_CODES.APP_STAT_CODE");
                        sSql.Append(" WHERE DOC_INFO_REV.IDOC_ID=" + viDocID.ToString() + " AND DOC_INFO_REV.INT_REV_NO=" + iDocRevNo.ToString());

                    }
                    else if (iOrder_id <= 0)
                    {
                        // Without an order, client codes come from DP_LEVEL_DOC_APPR_MAP, matched
                        // on GENO_KEY and approval status code; this branch returns no DESCRIPTION
                        // column, so the CLIENT_CODE table's shape depends on iOrder_id.
                        sSql.Append("*,SELECT DM.CLIENT_CODE FROM DP_LEVEL_DOC_APPR_MAP DM LEFT OUTER JOIN ");
                        sSql.Append(" DOC_INFO ON DOC_INFO.GENO_KEY = DM.GENO_KEY ");
                        sSql.Append(" AND DM.APP_STAT_CODE = DOC_INFO.APP_STAT_CODE ");
                        sSql.Append(" WHERE DOC_INFO.IDOC_ID =" + viDocID.ToString() + " AND DOC_INFO.INT_REV_NO=" + iDocRevNo.ToString());
                        sSql.Append(" UNION ");
                        sSql.Append(" SELECT DM.CLIENT_CODE FROM DP_LEVEL_DOC_APPR_MAP DM LEFT OUTER JOIN ");
                        sSql.Append(" DOC_INFO_REV ON DOC_INFO_REV.GENO_KEY = DM.GENO_KEY ");
                        sSql.Append(" AND DM.APP_STAT_CODE = DOC_INFO_REV.APP_STAT_CODE WHERE DOC_INFO_REV.IDOC_ID =" + viDocID.ToString());
                        sSql.Append(" AND DOC_INFO_REV.INT_REV_NO=" + iDocRevNo.ToString());
                    }
                    // Both branches fill the same slot, so the third result table is always the
                    // client code lookup.
                    sTables[2] = sSql.ToString();
                    sSql.Clear();

                    //SqlStagement to pick the tasks a Document is linked to
                    sTables[3] = "*, SELECT TASK_ID,TASK_REV_NO FROM WBS_OBJECTS WHERE LINK_TYPE=0 AND  OBJECT_TYPE=0 AND  OBJECT_ID =" + viDocID.ToString();

                    sTables[4] = "*,select VAULT_PATH from FILE_INDEX FI INNER JOIN DOC_INFO DI ON DI.FILE_ID=FI.FILE_ID where DI.IDOC_ID=" + viDocID.ToString();
                    #endregion

                }
                #region execution
                // One GetData call runs all the queries, and their result tables land in oDs, not
                // in roDs.
                iRetVal = oTools.GetData(oTools.Native, sTables, ref oDs, ref rsErr);

                if (iRetVal == 1)
                {
                    if (oDs != null && oDs.Tables.Count >= 4)
                    {
                        // Names follow the query order set above; TSK_INFO here is distinct from
                        // the gateway's TASK_INFO table handled below.
                        oDs.Tables[0].TableName = "DOC_PROPERTIES";
                        oDs.Tables[1].TableName = "CORR_REF_NO";
                        oDs.Tables[2].TableName = "CLIENT_CODE";
                        oDs.Tables[3].TableName = "TSK_INFO";
                        oDs.Tables[4].TableName = "VAULT_PATH";
                    }
                }

                if (iRetVal != 1)
                    throw new Exception(rsErr);

                // Reset so that the gateway step must set the value again before the final check.
                iRetVal = -1;
                string sErr = string.Empty;
                string sOutFileName = string.Empty;
                //SELECT DOCUMENT BASIC PROPERTIES
                List<Shared.NucleusEnumerators.Document.DocumentProperties> DocProperty = new List<Shared.NucleusEnumerators.Document.DocumentProperties>();
                Nucleus_GateWay.cDocument objDocGateWay = new Nucleus_GateWay.cDocument(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus RetCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Fail;

                DocProperty.Add(Shared.NucleusEnumerators.Document.DocumentProperties.Basic);
                // Same gateway call as Get_DocumentDetails, writing into the caller's roDs and
                // using the field iDocRevNo.
                RetCode = objDocGateWay.GetDocumentDetails(viDocID, iDocRevNo, DocProperty, ref roDs, ref sErr);

                if (RetCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.Pass)
                    throw new Exception(sErr);

                iRetVal = Convert.ToInt32(RetCode);

                DataTable dtTasks = new DataTable();
                // Copying, removing and re-adding TASK_INFO leaves the same data in a new table
                // placed last in roDs before the merge.
                if (roDs.Tables.Contains("TASK_INFO"))
                {
                    dtTasks = roDs.Tables["TASK_INFO"].Copy();
                    roDs.Tables.Remove("TASK_INFO");
                    if (dtTasks != null)
                        roDs.Tables.Add(dtTasks);
                }

                // Merge matches tables by name, so an auxiliary table whose name already exists in
                // roDs has its rows combined into it rather than added alongside.
                roDs.Merge(oDs);
                

                // As in Get_DocumentDetails, the converted Pass value must be 1.
                if (iRetVal != 1)
                    throw new Exception(rsErr);

                return iRetVal = 1;
            }
            #endregion

            catch (Exception oExp)
            {
                rsErr = oExp.Message;

                try
                {
                    //logerr class
                    oTools.ErrorLog(oExp.ToString(), oExp.Message, " ", "DocumentTools", " Document");
                }
                catch { }

                return iRetVal = -1;
            }
            finally
            {
                sTables = null;
                sSql = null;
                // Only the local dataset reference is cleared; the merged data is in roDs.
                oDs = null;
            }



        }

        /// <summary>
        /// Builds an IN list of document ids from table 0 and an optional IN list of task ids from
        /// table 1, then returns one row per document and task link with file and checkout data.
        /// </summary>
        public int Get_RelatedTasks(DataSet oDsObject, ref DataSet roDs, ref string rsErr)
        {
            int iRetVal = -1;

            System.Text.StringBuilder sbObjects = new System.Text.StringBuilder();
            System.Text.StringBuilder sbTasks = new System.Text.StringBuilder();

            string[] aQuery = new string[1];


            try
            {
                // Table 0 is read before the null test below, so a null oDsObject throws here and
                // the catch returns -1.
                foreach (DataRow drObj in oDsObject.Tables[0].Rows)
                {
                    // The first id opens the parenthesis and later ids add a comma; for example,
                    // ids 5 and 9 give "(5,9".
                    if (sbObjects.ToString() == string.Empty)
                        sbObjects.Append("(" + SqlSafeId(drObj["IDOC_ID"]));
                    else
                        sbObjects.Append("," + SqlSafeId(drObj["IDOC_ID"]));
                }
                // Closes the list only when an id was added, so "(5,9" becomes "(5,9)".
                if (sbObjects.ToString() != string.Empty)
                    sbObjects.Append(")");

                //To Get the Tasks under which A Document Comes
                if (oDsObject != null && oDsObject.Tables.Count > 1 && oDsObject.Tables[1].Rows.Count > 0)
                {
                    foreach (DataRow drTsk in oDsObject.Tables[1].Rows)
                    {
                        if (sbTasks.ToString() == string.Empty)
                            sbTasks.Append("(" + SqlSafeId(drTsk["TASK_ID"]));
                        else
                            sbTasks.Append("," + SqlSafeId(drTsk["TASK_ID"]));
                    }
                }
                if (sbTasks.ToString() != string.Empty)
                    sbTasks.Append(")");
                // LINK_TYPE 0 maps to 'Link' and 1 to 'Refer', and any other value gives NULL.
                // With docs (5,9) and task (3), the text ends "IN (5,9))AND WBS_OBJECTS.TASK_ID IN
                // (3)". A document linked to several tasks yields one row per task.
                aQuery[0] = "*, SELECT DOC_INFO.IDOC_ID,DOC_INFO.FILE_COMPOSITION,DOC_INFO.GENO_KEY,DOC_INFO.FILE_COMPOSITION,DOC_INFO.IS_PUBLISHED,WBS_OBJECTS.TASK_ID, WBS_DETAILS.TASK_NAME, FI.COUT_COMMENT,DP.DOC_ORIGIN_CODE,FI.ORIGINAL_F_NAME, WBS_OBJECTS.LINK_TYPE,CASE WBS_OBJECTS.LINK_TYPE WHEN 0 THEN 'Link'WHEN 1 THEN 'Refer'  END AS LINK_TYPE_M, DOC_INFO.DOC_NO, DOC_INFO.DOC_DESCRIPTION , FI.COUT_BY, FI.COUT_ON,COUT_PATH,COUT_MCID,DOC_INFO.FILE_ID,FILE_TYPE,  DOC_INFO.LAST_EDITED_BY,DOC_INFO.LAST_EDITED_ON,DOC_INFO.INT_REV_NO as REVISION_NO,DOC_INFO.VERSION_NO,DOC_INFO.REV_NO_INDEX,  FI.CIN_PATH,FI.CIN_COMMENT,DOC_INFO.DOC_STATUS FROM  WBS_DETAILS RIGHT OUTER JOIN  WBS_OBJECTS ON WBS_DETAILS.TASK_ID = WBS_OBJECTS.TASK_ID RIGHT OUTER JOIN  DOC_INFO ON WBS_OBJECTS.OBJECT_ID = DOC_INFO.IDOC_ID AND WBS_OBJECTS.OBJECT_TYPE=" + 0 + " RIGHT OUTER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID  RIGHT OUTER JOIN DP_LEVEL_DOC DP ON DP.GENO_KEY=DOC_INFO.GENO_KEY WHERE     (DOC_INFO.IDOC_ID in " + sbObjects.ToString() + ")" + (sbTasks.ToString() != string.Empty ? "AND WBS_OBJECTS.TASK_ID IN " + sbTasks.ToString() : "");

                iRetVal = oTools.GetData(oTools.Native, aQuery, ref roDs, ref rsErr);

                // Any result other than 1 is normalized to -1, with rsErr left as GetData set it
                // and nothing logged.
                if (iRetVal != 1)
                {
                    iRetVal = -1;
                    return iRetVal;
                }

                return iRetVal;
            }
            catch (Exception oExc)
            {
                rsErr = oExc.Message;
                iRetVal = -1;
                return iRetVal;
            }
            finally
            {
                sbObjects = null;
            }
        }

        /// <summary>
        /// to Get Detail of Document Whose Detail you want
        /// </summary>
        /// <param name="oDsInput"></param>
        /// <param name="roDsDocDetails"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int Get_DocumentDetails(DataSet oDsInput, ref DataSet roDsDocDetails, ref string rsErr)
        {
            // Returns detailed rows for every IDOC_ID in table 0 of oDsInput, relabelling rows
            // that have no order.
            int iRetVal = -1;
            int iCount = 0, iMaxRows = 0;
            string[] aSql = new string[1];

            try
            {
                // An input with no tables, or a first table with no rows, returns -1 with a
                // localized message and never reaches the database.
                if (oDsInput.Tables.Count == 0)
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6314"), 700029, true);
                    return iRetVal = -1;
                }

                if (oDsInput.Tables[0].Rows.Count == 0)
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6313"), 700030, true);
                    return iRetVal = -1;
                }

                // The query starts with the fixed predicate IDOC_ID = -999 so that every id can be
                // appended uniformly with OR. FILE_ICONS is '.CHECKOUTICON' for a checked-out
                // file, otherwise the upper-cased file type, or '.UNKNOWN' when the type is empty.
                // LCS_USER_REV_NO falls back to REV_NO_VALUE when USER_REV_NO_VALUE is null.
                aSql[0] = "*, Select DOC_INFO.IDOC_ID, DOC_INFO.INT_REV_NO as REVISION_NO,DOC_INFO.REV_NO_INDEX, DOC_INFO.DOC_NO, DOC_INFO.REV_NO_VALUE, DOC_INFO.VERSION_NO, DOC_INFO.REV_REQ, case ISNULL(DOC_INFO.USER_REV_NO_VALUE,'null') when 'null' then DOC_INFO.REV_NO_VALUE else DOC_INFO.USER_REV_NO_VALUE end as LCS_USER_REV_NO, UPPER(CASE ISNULL(FI.COUT_BY,'') WHEN '' THEN (case ISNULL(FI.FILE_TYPE,'') when '' then '.UNKNOWN' else FI.FILE_TYPE end) else '.CHECKOUTICON' end) as FILE_ICONS," +
                "    DOC_INFO.DOC_DESCRIPTION, FI.ORIGINAL_F_NAME, DOC_INFO.FILE_ID, DOC_INFO.VENDOR_DOC_NO, " +
                "    DOC_INFO.CLIENT_DOC_NO,DOC_INFO.SHEET_NO, DOC_INFO.NO_OF_SHEETS, FI.COUT_BY, FI.COUT_ON, " +
                "    FI.COUT_MCID, FI.COUT_PATH, FI.COUT_COMMENT, GENEALOGY.GENEALOGY_STRING, " +
                "    FI.CIN_COMMENT, DOC_INFO.DOC_STATUS, FI.FILE_TYPE, FI.DOC_TYPE, " +
                "    DOC_INFO.ORDER_ID, DOC_INFO.SRV_ID, " +
                "    DOC_INFO.CREATED_BY, DOC_INFO.CREATED_ON, DOC_INFO.APPROVED_BY, DOC_INFO.APPROVED_ON, " +
                "    DOC_INFO.RELEASED_BY, DOC_INFO.RELEASED_ON,DOC_INFO.GENO_KEY, DOC_INFO.LAST_EDITED_BY, " +
                "    DOC_INFO.LAST_EDITED_ON, DOC_ORG_MSTR.CODE, DOC_ORG_MSTR.DESCR AS DOC_ORG_DESC, " +
                "    DOC_SIZE_MSTR.SHT_SIZE, DOC_SIZE_MSTR.SHT_DESC, DOC_INFO.ASSOCIATION_STATUS, ORDER_MASTER.ORDER_NO,ORDER_MASTER.ORDER_DESCRIPTION as ORDER_NAME, " +
                "    ORDER_MASTER.ORDER_SHORT_DESCRIPTION AS ORDER_DESC,DOC_INFO.IS_DEPENDENT,DOC_INFO.FILE_COMPOSITION " +
                " FROM DOC_INFO INNER JOIN " +
                "    FILE_INDEX FI " +
                " ON FI.FILE_ID = DOC_INFO.FILE_ID  " +
                "    LEFT OUTER JOIN DP_LEVEL_DOC ON " +
                "    DOC_INFO.GENO_KEY = DP_LEVEL_DOC.GENO_KEY " +
                "    LEFT OUTER JOIN GENEALOGY ON GENEALOGY.GENO_KEY = DOC_INFO.GENO_KEY" +
                "    LEFT OUTER JOIN DOC_ORG_MSTR ON " +
                "    DP_LEVEL_DOC.DOC_ORIGIN_CODE = DOC_ORG_MSTR.ID LEFT OUTER JOIN " +
                "    DOC_SIZE_MSTR ON DOC_INFO.SHEET_SIZE = DOC_SIZE_MSTR.SHT_SIZE LEFT JOIN " +
                "    ORDER_MASTER ON DOC_INFO.ORDER_ID = ORDER_MASTER.ORDER_ID " +
                "WHERE DOC_INFO.IDOC_ID = -999 ";

                // With ids 7 and 11, the loop appends "OR DOC_INFO.IDOC_ID = 7 OR DOC_INFO.IDOC_ID
                // = 11 ". Repeated ids only repeat a predicate.
                iMaxRows = oDsInput.Tables[0].Rows.Count;

                for (iCount = 0; iCount < iMaxRows; iCount++)
                {
                    // Rows whose IDOC_ID prints as empty, such as DBNull, are skipped; a
                    // non-integer becomes "= NULL", which matches no row.
                    if (oDsInput.Tables[0].Rows[iCount]["IDOC_ID"].ToString() != "")
                        aSql[0] = aSql[0] + "OR DOC_INFO.IDOC_ID = " + SqlSafeId(oDsInput.Tables[0].Rows[iCount]["IDOC_ID"]) + " ";
                }

                iRetVal = oTools.GetData(oTools.Native, aSql, ref roDsDocDetails, ref rsErr);

                // A failed query returns -1 without logging; rsErr holds the text from GetData.
                if (iRetVal != 1)
                    return iRetVal = -1;

                foreach (DataRow dr in roDsDocDetails.Tables[0].Rows)
                {
                    // Rows with a null ORDER_ID, or one already equal to -2, are set to ORDER_ID
                    // -2 with fixed "Others" and "Project Independent" labels.
                    if (dr["ORDER_ID"] == DBNull.Value || Convert.ToInt32(dr["ORDER_ID"]) == -2)
                    {
                        dr["ORDER_ID"] = -2;
                        dr["ORDER_NO"] = "Others";
                        dr["ORDER_NAME"] = "Project Independent";
                        dr["ORDER_DESC"] = "Project Independent";
                    }
                }
                // Accepting the changes marks the relabelled rows Unchanged, so they are not
                // treated as pending edits.
                roDsDocDetails.AcceptChanges();
            }
            catch (Exception oExc)
            {
                rsErr = oExc.Message;

                try
                {
                    oTools.ErrorLog(oExc.ToString(), oExc.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                return iRetVal = -1;
            }

            return iRetVal = 1;
        }

        #endregion

        #region GetTaskDetails




        /// <summary>
        /// Function to retrieve the Task Details for the given condition
        /// </summary>
        /// <param name="oDsTaskDetails">Returns task details as Dataset</param>
        /// <param name="sCondition">Condition appended to the WHERE clause</param>
        /// <param name="rsErr"></param>
        public int GetTaskDetails(ref DataSet oDsTaskDetails, string sCondition, ref string rsErr)
        {
            // Returns task rows from WBS_DETAILS joined to their header, order, revision series,
            // origin, area, system and approval code, filtered by the caller's condition.
            int iRetVal = -1;
            string sErr = string.Empty;
            string[] sQueries = new string[2];
            System.Text.StringBuilder sbQuery = new System.Text.StringBuilder();

            DataSet ds = new DataSet();

            try
            {
                //framing the sql statement to get basic details
                sbQuery.Append("*,SELECT TASK_NAME,WH.ORDER_ID , DOC_NO,DOC_ORGIN_CODE,DOM.DESCR AS DOC_ORGIN_DESC,ORGIN_NAME_CODE,WD.APR_REQ_CODE,ARC.APR_REQ_DESC,TASK_ID,");

                // The order's revision series wins, and the document-level series from
                // DP_LEVEL_DOC is used only when the order has none or there is no order.
                sbQuery.Append(" ISNULL(OM.DOC_REV_SERIES_ID,DLD.REVISION_SERIES_ID) REV_SERIES_ID ,");

                // Revision numbers come from the series detail row with INTERNAL_REV_NO 0, again
                // preferring the order's series.
                sbQuery.Append(" ISNULL(RSDM.EXTERNAL_REV_NO,DOCREV.EXTERNAL_REV_NO) EXTERNAL_REV_NO ,");

                sbQuery.Append(" ISNULL(RSDM.INTERNAL_REV_NO,DOCREV.INTERNAL_REV_NO) INTERNAL_REV_NO,");

                // A CASE without ELSE, so an origin code outside 0 to 3 gives a NULL
                // DOC_ORIGIN_NAME.
                sbQuery.Append(" (SELECT  CASE  DOC_ORGIN_CODE   ");

                // orgin is Customer i.e. ID=0 
                sbQuery.Append("  WHEN 0 THEN (SELECT NAME  FROM CUSTOMER_MSTR WHERE CUSTOMER_CODE = ORGIN_NAME_CODE)  ");

                // orgin is Supplier i.e. ID=1 
                sbQuery.Append("  WHEN 1  THEN (SELECT VENDOR_NAME   FROM VENDOR_HDR_MST WHERE VENDOR_CODE = ORGIN_NAME_CODE)  ");

                // orgin is Others Unit i.e. ID=2 
                sbQuery.Append("  WHEN 2  THEN (SELECT OTHER_UNIT_NAME    FROM OTHUNIT_HDR_MSTR WHERE OTHER_UNIT_CODE = ORGIN_NAME_CODE) ");

                // orgin is Discipline i.e. ID=3 
                sbQuery.Append("  WHEN 3  THEN (SELECT DISPLN_NAME    FROM DISCIPLINE_MSTR  WHERE DISPLN_CODE = ORGIN_NAME_CODE)  ");
               
                sbQuery.Append("      END )AS DOC_ORIGIN_NAME, ");
                sbQuery.Append(" DOC_ORGIN_CODE,CLIENT_DOC_NO,VENDOR_DOC_NO,SHEET_NO,OA.ORD_AREA_ID ,OA.AREA_CODE,AREA_DESCRIPTION,OS.ORD_SYS_ID,OS.SYSTEM_CODE,PGM.GROUP_DESC AS ORDER_SYSTEM_DESCRIPTION FROM WBS_DETAILS WD ");
         
                sbQuery.Append(" INNER JOIN WBS_HEADER WH ON WH.WBS_ID=WD.WBS_ID ");

                sbQuery.Append(" LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID=WH.ORDER_ID");
                    
                sbQuery.Append(" LEFT JOIN REV_SERIES_DTL_MSTR RSDM ON OM.DOC_REV_SERIES_ID = RSDM.REV_SERIES_ID  AND RSDM.INTERNAL_REV_NO=0");

                //Joins to the Document Level Docs //
                sbQuery.Append(" LEFT JOIN DP_LEVEL_DOC DLD ON DLD.GENO_KEY =WD.DOC_GENO_KEY ");

                sbQuery.Append(" LEFT JOIN REV_SERIES_DTL_MSTR DOCREV ON DLD.REVISION_SERIES_ID =  DOCREV.REV_SERIES_ID  AND DOCREV.INTERNAL_REV_NO=0");

                sbQuery.Append(" LEFT JOIN ORDER_SYSTEM OS ON OS.ORDER_ID=WH.ORDER_ID AND OS.ORD_SYS_ID=WD.SYSTEM_ID ");

                sbQuery.Append(" LEFT JOIN PART_GROUP_MSTR PGM ON OS.SYSTEM_CODE = PGM.GROUP_CODE");

                sbQuery.Append(" LEFT JOIN ORDER_AREA OA ON OA.ORDER_ID=WH.ORDER_ID AND OA.ORD_AREA_ID=WD.AREACODE_ID");

                sbQuery.Append(" LEFT JOIN DOC_APR_REQ_CODES_MSTR ARC ON ARC.APR_REQ_CODE=WD.APR_REQ_CODE");
                    
                // The text ends in WHERE, so sCondition must be a complete SQL predicate; it is
                // appended as given.
                sbQuery.Append(" LEFT JOIN DOC_ORG_MSTR DOM ON DOM.ID = WD.DOC_ORGIN_CODE WHERE");
                
                sbQuery.Append(sCondition + " ");

                sQueries[0] = sbQuery.ToString();

                iRetVal = oTools.GetData(oTools.Native, sQueries, ref ds, ref sErr);

                // A failed query throws with GetData's text, which the catch block returns as
                // rsErr with -1.
                if (iRetVal != 1)
                    throw new Exception(sErr);

                // Zero rows also returns -1 but leaves rsErr untouched, and oDsTaskDetails keeps
                // whatever it referenced before.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // On success the caller's reference is replaced by a copy of the result
                    // dataset.
                    oDsTaskDetails = ds.Copy();
                }
                else
                    return -1;

                return 1;
            }
            catch (Exception oExc)
            {
                rsErr = oExc.Message;
                return -1;
            }
            finally
            {
                ds = null;
            }
        }


        #endregion

        /// <summary>
        /// function to know whether document belongs to any order or not
        /// </summary>
        /// <param name="viDocID"></param>
        /// <param name="roDs"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int Get_BasicDocumentDetails(int viDocID, ref DataSet roDs, ref string rsErr)
        {
            // The left outer join returns a row for a document without an order, with null order
            // columns; an unknown id gives an empty table and still returns 1.
            int iRetVal = -1;
            string[] sTables = new string[1];
            try
            {
                sTables[0] = "*, SELECT ORDER_MASTER.ORDER_ID, ORDER_MASTER.ORDER_NO, ORDER_MASTER.ORDER_DESCRIPTION, DOC_INFO.DOC_NO, DOC_INFO.DOC_DESCRIPTION " +
                    " FROM DOC_INFO LEFT OUTER JOIN ORDER_MASTER ON DOC_INFO.ORDER_ID = ORDER_MASTER.ORDER_ID " +
                    " WHERE DOC_INFO.IDOC_ID = " + viDocID.ToString();
                iRetVal = oTools.GetData(oTools.Native, sTables, ref roDs, ref rsErr);
                if (iRetVal != 1)
                {
                    // A failed query returns -1 with GetData's text in rsErr and no logging; only
                    // exceptions are logged below.
                    return iRetVal = -1;
                }
            }
            catch (Exception oExc)
            {
                rsErr = oExc.Message;
                try
                {
                    oTools.ErrorLog(oExc.ToString(), oExc.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                return iRetVal = -1;
            }

            return iRetVal = 1;
        }

    }
}
