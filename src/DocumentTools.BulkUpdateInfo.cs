/*
 * Loads document details, checks reserved document numbers and opens bulk-update receipt views for
 * the shared DocumentTools class. Every database read goes through the instance's oTools.GetData
 * (or RunSql), and every failure is written to oTools.ErrorLog. Getdocumentdetails looks up a
 * document in the current (DOC_INFO), revision (DOC_INFO_REV) or version (DOC_INFO_VER) tables. It
 * chooses the first table that has a row, then runs an Access or View check through the lazily
 * created oCsecurity. GetReservedTaskForDocNo works only on rows already loaded into the caller's
 * DataSet. ShowBulkUpdateReceiptDetails and IsInVendorGeneaology build SQL per object type and
 * either open a screen or report whether the document's DP_LEVEL_DOC origin code is 1.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Shared;

namespace Document
{
    /// <summary>
    /// Utility Related to Document
    /// </summary>
    public partial class DocumentTools : IDisposable
    {
        #region Get Document Information

        /// <summary>
        /// Gets the document details for the given revision and version, or for the current ones when both are -1
        /// </summary>
        /// <param name="iDocID">Document id</param>
        /// <param name="oDs">Receives the document details</param>
        /// <param name="rsErr">Error message</param>
        /// <returns></returns>
        private int Getdocumentdetails(int iDocID, ref bool bIsLatest, ref bool bCurrentRevision, ref int iResionNo, ref int iVersionNo, ref DataSet oDs, ref string rsErr)
        {
            // Return contract: 1 when the row is found and the security check passes, 0 when the
            // check fails and sets rsErr, and -1 or GetData's non-1 code on other failures. A call
            // with iVersionNo set but iResionNo equal to -1 matches no branch and returns -1,
            // leaving rsErr and oDs as they were.
            int iRetVal = -1;
            WSecurity.Tools oSecTools = new WSecurity.Tools(ref oTools);
            string[] sSql = null;
            bool bReturn = false;
            DataSet oDs1 = new DataSet();
            Boolean bIsVersion = false;
            // Starts false, so only a branch that proves the revision is current sets it to true.
            bCurrentRevision = false;

            try
            {
                // Get Version No & Revision No either NULL or 0 or any value

                if (iVersionNo == -1 && iResionNo == -1)
                {
                    // The array has two slots, but only the first is filled. The query reads the
                    // current DOC_INFO row with its file name and location. USER_REV_NO1 takes
                    // USER_REV_NO_VALUE and falls back to REV_NO_VALUE when that value is null or
                    // empty.
                    sSql = new string[2];
                    sSql[0] = "*, SELECT CASE ISNULL(DOC_INFO.USER_REV_NO_VALUE,'') WHEN ''" +
                   " THEN DOC_INFO.REV_NO_VALUE ELSE DOC_INFO.USER_REV_NO_VALUE END AS USER_REV_NO1," +
                   "DOC_INFO.*,FILE_INDEX.ORIGINAL_F_NAME,FILE_INDEX.SOURCE_LOCATION FROM DOC_INFO INNER JOIN FILE_INDEX ON DOC_INFO.FILE_ID = FILE_INDEX.FILE_ID "
                   + "WHERE DOC_INFO.IDOC_ID = " + iDocID.ToString();

                    try
                    {
                        // Any GetData result other than 1 is passed straight back to the caller,
                        // and rsErr is whatever GetData wrote.
                        iRetVal = oTools.GetData(oTools.Native, sSql, ref oDs, ref rsErr);

                        if (iRetVal != 1)
                        {
                            return iRetVal;
                        }
                    }
                    catch (Exception exp)
                    {
                        rsErr = exp.Message;
                        return iRetVal;
                    }

                    // A document id with no current row gives message M_6094 and returns -1.
                    if (oDs.Tables[0].Rows.Count == 0)
                    {

                        rsErr = WMsg.MsgManager.GetMessage("M_6094");
                        return iRetVal;
                    }

                    // Both numbers must be present. They are written back through the ref
                    // parameters. For example, a call with -1/-1 whose row has INT_REV_NO 2 and
                    // VERSION_NO 5 leaves iResionNo at 2 and iVersionNo at 5.
                    if (oDs.Tables[0].Rows[0]["INT_REV_NO"].ToString().Length > 0 && oDs.Tables[0].Rows[0]["VERSION_NO"].ToString().Length > 0)
                    {
                        bIsLatest = true;
                        iResionNo = Convert.ToInt32(oDs.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                        iVersionNo = Convert.ToInt32(oDs.Tables[0].Rows[0]["VERSION_NO"].ToString());
                        // oCsecurity is created once and kept on the instance, so later calls and
                        // the other branches reuse it.
                        if (oCsecurity == null)
                            oCsecurity = new WSecurity.CSecurity(ref oTools);
                        bSecurity = false;
                        // The current record needs the Access level, not just View.
                        bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.NET_DOCUMENT, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Access, ref rsErr);

                        // Only a denial that also fills rsErr returns 0. A false result with an
                        // empty rsErr leaves iRetVal at the 1 already returned by GetData.
                        if (!bSecurity && rsErr != string.Empty)
                        {
                            return 0;
                        }
                        if (bSecurity)
                        {
                            iRetVal = 1;
                        }
                        // A row read from DOC_INFO is by definition the current revision.
                        bCurrentRevision = true;
                    }
                    else
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_6094");
                        return iRetVal;
                    }
                }

                //Get the Document Details on the basis of the Revision Number
                else if (iVersionNo == -1 && iResionNo != -1)
                {
                    Int32 iCount = 0;
                    sSql = null;
                    sSql = new string[1];

                    // Two result sets in a fixed order: [0] is the DOC_INFO row for this revision
                    // and [1] is the matching DOC_INFO_REV history row. The RemoveAt calls below
                    // depend on this order.
                    sSql[0] = "*, SELECT CASE ISNULL(DOC_INFO.USER_REV_NO_VALUE,'') WHEN ''" +
                   " THEN DOC_INFO.REV_NO_VALUE ELSE DOC_INFO.USER_REV_NO_VALUE END AS USER_REV_NO1," +
                   "DOC_INFO.*,FILE_INDEX.ORIGINAL_F_NAME,FILE_INDEX.SOURCE_LOCATION FROM DOC_INFO INNER JOIN FILE_INDEX ON DOC_INFO.FILE_ID = FILE_INDEX.FILE_ID "
                   + " WHERE DOC_INFO.IDOC_ID = " + iDocID.ToString() + " And DOC_INFO.INT_REV_NO = " + iResionNo.ToString()

                   + ";SELECT CASE ISNULL(DOC_INFO_REV.USER_REV_NO_VALUE,'') WHEN ''" +
                   " THEN DOC_INFO_REV.REV_NO_VALUE ELSE DOC_INFO_REV.USER_REV_NO_VALUE END AS USER_REV_NO1," +
                   "DOC_INFO_REV.*,FILE_INDEX.ORIGINAL_F_NAME,FILE_INDEX.SOURCE_LOCATION FROM DOC_INFO_REV INNER JOIN FILE_INDEX ON DOC_INFO_REV.FILE_ID = FILE_INDEX.FILE_ID "
                   + "WHERE DOC_INFO_REV.IDOC_ID = " + iDocID.ToString() + " AND DOC_INFO_REV.INT_REV_NO = " + iResionNo.ToString();

                    try
                    {
                        iRetVal = oTools.GetData(oTools.Native, sSql, ref oDs, ref rsErr);

                        if (iRetVal != 1)
                        {
                            return iRetVal;
                        }
                    }
                    catch (Exception exp)
                    {
                        rsErr = exp.Message;
                        iRetVal = -1;
                        return iRetVal;
                    }

                    // GetData can succeed and still hand back no tables, so this is checked before
                    // any table is indexed.
                    if (oDs == null || oDs.Tables == null || oDs.Tables.Count == 0)
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_6094");
                        iRetVal = -1;
                        return iRetVal;
                    }
                    // The current table wins when both have rows. Removing the other table leaves
                    // exactly one table at index 0, which all later code reads.
                    if (oDs.Tables[0].Rows.Count > 0)
                    {
                        bIsLatest = true;
                        oDs.Tables.RemoveAt(1);
                    }
                    else if (oDs.Tables[1].Rows.Count > 0)
                    {
                        bIsLatest = false;
                        oDs.Tables.RemoveAt(0);
                    }
                    else
                    {
                        // Neither table has a row: the extra table is dropped before the M_6094
                        // error is returned.
                        oDs.Tables.RemoveAt(1);
                        rsErr = WMsg.MsgManager.GetMessage("M_6094");
                        iRetVal = -1;
                        return iRetVal;
                    }

                    // iVersionNo receives the row's INT_REV_NO value here, and iResionNo keeps the
                    // value passed in.
                    if (oDs.Tables[0].Rows[0]["INT_REV_NO"].ToString().Length > 0)
                    {
                        iVersionNo = Convert.ToInt32(oDs.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                        // A row from DOC_INFO is checked for Access and a history row only for
                        // View. The same 0/1 rule on rsErr applies to both.
                        if (bIsLatest)
                        {

                            if (oCsecurity == null)
                                oCsecurity = new WSecurity.CSecurity(ref oTools);
                            bSecurity = false;
                            bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.NET_DOCUMENT, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Access, ref rsErr);

                            if (!bSecurity && rsErr != string.Empty)
                            {
                                return 0;
                            }
                            if (bSecurity)
                            {
                                iRetVal = 1;
                            }
                        }
                        else
                        {
                            if (oCsecurity == null)
                                oCsecurity = new WSecurity.CSecurity(ref oTools);
                            bSecurity = false;
                            bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.NET_DOCUMENT, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.View, ref rsErr);

                            if (!bSecurity && rsErr != string.Empty)
                            {
                                iRetVal = 0;
                                return iRetVal;
                            }
                            if (bSecurity)
                            {
                                iRetVal = 1;
                            }
                        }
                    }
                    else
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_6094");
                        iRetVal = -1;
                        return iRetVal;
                    }

                }



                else if (iVersionNo != -1 && iResionNo != -1)
                {
                    sSql = new string[1];

                    // Four result sets in order. [0] is DOC_INFO matching revision and version,
                    // and [1] is DOC_INFO_REV matching both. [2] is DOC_INFO_VER joined to the
                    // current DOC_INFO row, whose columns feed the USER_REV_NO1 label. [3] is a
                    // DOC_INFO row for the revision alone, which tells whether that revision is
                    // still current.
                    sSql[0] = "*, Select  CASE ISNULL(USER_REV_NO_VALUE,'') when '' then REV_NO_VALUE else USER_REV_NO_VALUE end as USER_REV_NO1,DI.*,FI.*" +
                    " FROM DOC_INFO DI LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID Where IDOC_ID = " + iDocID.ToString() + " And INT_REV_NO = " + iResionNo.ToString() 
                    + " And VERSION_NO = " + iVersionNo.ToString() + " ;"+
                    " Select  CASE ISNULL(USER_REV_NO_VALUE,'') when '' then REV_NO_VALUE else USER_REV_NO_VALUE end as USER_REV_NO1,DIR.*,FI.* " +    
                    " FROM DOC_INFO_REV DIR  LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DIR.FILE_ID " +
                     " Where IDOC_ID = " + iDocID.ToString() + " And INT_REV_NO = " + iResionNo.ToString() + " And VERSION_NO = " + iVersionNo.ToString()
                     + " ; SELECT  CASE ISNULL(DDV.USER_REV_NO_VALUE,'') when '' then DDV.REV_NO_VALUE else DDV.USER_REV_NO_VALUE end as USER_REV_NO1,DIV.*, DDV.*,FI.*" +
                     " FROM DOC_INFO_VER AS DIV INNER JOIN DOC_INFO AS DDV ON DDV.IDOC_ID = DIV.IDOC_ID LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DIV.FILE_ID " +
                     " Where DIV.IDOC_ID = " + iDocID.ToString() + " And DIV.INT_REV_NO = " + iResionNo.ToString() + " And DIV.VERSION_NO = " + iVersionNo.ToString() 
                     + ";" + " Select INT_REV_NO FROM DOC_INFO Where IDOC_ID = " + iDocID.ToString() 
                     + " And INT_REV_NO = " + iResionNo.ToString();

                    try
                    {
                        iRetVal = oTools.GetData(oTools.Native, sSql, ref oDs, ref rsErr);

                        if (iRetVal != 1)
                        {
                            return iRetVal;
                        }
                    }
                    catch (Exception exp)
                    {
                        rsErr = exp.Message;
                        iRetVal = -1;
                        return iRetVal;
                    }

                    if (oDs == null || oDs.Tables == null || oDs.Tables.Count == 0)
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_6094");
                        iRetVal = -1;
                        return iRetVal;
                    }

                    try
                    {
                        // Table 3 is read and removed first, so the selection below sees only
                        // three tables. Any error here is ignored and leaves bCurrentRevision
                        // false.
                        if(oDs != null && oDs.Tables.Count > 3)
                        {
                            if (oDs.Tables[3].Rows.Count > 0) bCurrentRevision = true;
                            oDs.Tables.RemoveAt(3);
                        }
                    }
                    catch
                    {

                    }
                    // The first non-empty table among 0, 1 and 2 is kept. Higher indices are
                    // removed first so lower ones do not shift. For example, when table 1 matches,
                    // RemoveAt(2) leaves [0,1] and RemoveAt(0) leaves the original table 1 at
                    // index 0.
                    if (oDs.Tables[0].Rows.Count > 0)
                    {
                        bIsLatest = true;
                        oDs.Tables.RemoveAt(2);
                        oDs.Tables.RemoveAt(1);
                    }
                    else if (oDs.Tables[1].Rows.Count > 0)
                    {
                        bIsLatest = false;
                        oDs.Tables.RemoveAt(2);
                        oDs.Tables.RemoveAt(0);
                    }
                    else if (oDs.Tables[2].Rows.Count > 0)
                    {
                        bIsLatest = false;
                        oDs.Tables.RemoveAt(1);
                        oDs.Tables.RemoveAt(0);
                    }
                    else
                    {
                        // After RemoveAt(0), the original tables 1 and 2 move to indices 0 and 1.
                        // RemoveAt(1) then drops the original table 2, so oDs keeps the empty
                        // DOC_INFO_REV result.
                        oDs.Tables.RemoveAt(0);
                        oDs.Tables.RemoveAt(1);
                        rsErr = WMsg.MsgManager.GetMessage("M_6094");
                        iRetVal = -1;
                        return iRetVal;

                    }

                    // The access level follows bCurrentRevision, not the table that matched. A
                    // version row found only in DOC_INFO_VER whose revision is still in DOC_INFO
                    // is checked for Access, even though bIsLatest is false.
                    if (bCurrentRevision)
                    {
                        if (oCsecurity == null)
                            oCsecurity = new WSecurity.CSecurity(ref oTools);
                        bSecurity = false;
                        bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.NET_DOCUMENT, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Access, ref rsErr);

                        if (!bSecurity && rsErr != string.Empty)
                        {
                            iRetVal = 0;
                            return iRetVal;
                        }
                        if (bSecurity)
                        {
                            iRetVal = 1;
                        }
                    }
                    else
                    {
                        if (oCsecurity == null)
                            oCsecurity = new WSecurity.CSecurity(ref oTools);
                        bSecurity = false;
                        bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.NET_DOCUMENT, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.View, ref rsErr);

                        if (!bSecurity && rsErr != string.Empty)
                        {
                            iRetVal = 0;
                            return iRetVal;
                        }
                        if (bSecurity)
                        {
                            iRetVal = 1;
                        }
                    }

                }

                // Reached by all three branches once the security check has run, and also by the
                // unmatched combination described above.
                return iRetVal;

            }
            catch (Exception ex)
            {
                // The full exception text is logged. A failure inside ErrorLog is swallowed so
                // that -1 is still returned.
                iRetVal = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                return iRetVal;
            }
            finally
            {
                oSecTools = null;
            }
        }

        #endregion


        #region View revision info in Bulk Update screens
        /// <summary>
        /// Returns the TASK_ID of another task that already holds sDocNo in a way that conflicts
        /// with sSheetNo, 0 when there is no conflict, and -1 on an exception. No query is run: it
        /// reads table 3 of oDsLinkRev, so the caller must load that DataSet first. sErr, sTaskName
        /// and sWBSName describe the conflict.
        /// </summary>
        public int GetReservedTaskForDocNo(string sDocNo, ref DataSet oDsLinkRev, string sSheetNo, int iTaskID, ref string sTaskName, ref string sWBSName, ref string sErr)
        {
            string[] sSQL = new string[1];
            DataSet oDs = null;
            int iretval = -1;
            DataTable dtTemp = new DataTable();
            int sSheet = 0;

            try
            {
                // Query Needs oDsLinkRev to be loaded before calling this method
                if (oDsLinkRev != null && oDsLinkRev.Tables.Count > 3
                    && oDsLinkRev.Tables[3].Rows.Count > 0)//0--> HEADER; 1-->DETAILS;2--> LINKED DOC LIST;  
                {
                    // CompileSQL is applied to the value placed in the DataTable.Select
                    // expression so that quotes in the document number do not break the
                    // filter.
                    DataRow[] rows = oDsLinkRev.Tables[3].Select("DOC_NO='" + oTools.CompileSQL(sDocNo) + "'  and TASK_ID<> '" + iTaskID.ToString() + "'");
                    // Rows reserved by the caller's own iTaskID are excluded by the Select. Only
                    // when other tasks match is a DataSet built, and the RowFilter changes below
                    // act on its table.
                    if (rows.Length != 0)
                    {
                        oDs = new System.Data.DataSet();
                        oDs.Merge(rows);
                    }
                }

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {

                    // An empty, non-numeric, zero or negative sheet number parses to 0 and takes
                    // the no-sheet path.
                    int.TryParse(sSheetNo, out sSheet);

                    // With a sheet number, a conflict is a row with no sheet, which covers the
                    // whole document, or a row with the same sheet. For example, with sSheetNo
                    // "3", rows with SHEET_NO '' or "3" conflict, while rows with only "2" return
                    // 0.
                    if (sSheet > 0)
                    {
                        oDs.Tables[0].DefaultView.RowFilter = " SHEET_NO IS NULL OR SHEET_NO =''";
                        dtTemp = oDs.Tables[0].DefaultView.ToTable();
                        // After each probe the RowFilter is set back to TASK_ID<>-999, so the
                        // sheet filter does not remain on the view.
                        oDs.Tables[0].DefaultView.RowFilter = " TASK_ID<>-999";

                        if (dtTemp.Rows.Count > 0)
                        {
                            // Rows[0] indexes the table itself, not dtTemp or the view. The name,
                            // WBS and id therefore come from the first merged row.
                            sTaskName = oDs.Tables[0].Rows[0]["TASK_NAME"].ToString();
                            sWBSName = oDs.Tables[0].Rows[0]["WBS_NAME"].ToString();
                            sErr = "This Document Number is already reserved for Task '" + sTaskName + "' of WBS '" + sWBSName + "'.";
                            return Convert.ToInt32(oDs.Tables[0].Rows[0]["TASK_ID"].ToString());
                        }
                        // The sheet value is passed through CompileSQL in the same way as the
                        // document number in the Select above.
                        oDs.Tables[0].DefaultView.RowFilter = " SHEET_NO='" + oTools.CompileSQL(sSheetNo) + "'";
                        dtTemp = oDs.Tables[0].DefaultView.ToTable();
                        oDs.Tables[0].DefaultView.RowFilter = " TASK_ID<>-999";
                        if (dtTemp.Rows.Count > 0)
                        {
                            sTaskName = oDs.Tables[0].Rows[0]["TASK_NAME"].ToString();
                            sWBSName = oDs.Tables[0].Rows[0]["WBS_NAME"].ToString();
                            sErr = "This Document Number and Sheet Number combination is already reserved for Task '" + sTaskName + "' of WBS '" + sWBSName + "'.";
                            return Convert.ToInt32(oDs.Tables[0].Rows[0]["TASK_ID"].ToString());
                        }
                        return 0;
                    }
                    else
                    {
                        // Without a sheet number, a row with no sheet counts as a conflict only
                        // when the first row's TASK_ID is positive; otherwise the result is 0.
                        oDs.Tables[0].DefaultView.RowFilter = " SHEET_NO IS NULL OR SHEET_NO =''";
                        dtTemp = oDs.Tables[0].DefaultView.ToTable();
                        oDs.Tables[0].DefaultView.RowFilter = " TASK_ID<>-999";

                        if (dtTemp.Rows.Count > 0)
                        {
                            if (Convert.ToInt32(oDs.Tables[0].Rows[0]["TASK_ID"].ToString()) > 0)
                            {
                                sTaskName = oDs.Tables[0].Rows[0]["TASK_NAME"].ToString();
                                sWBSName = oDs.Tables[0].Rows[0]["WBS_NAME"].ToString();
                                sErr = "This Document Number is already reserved for Task '" + sTaskName + "' of WBS '" + sWBSName + "'.";
                                return Convert.ToInt32(oDs.Tables[0].Rows[0]["TASK_ID"].ToString());
                            }

                            return 0;
                        }
                        // Rows that carry sheet numbers are checked next. A single row is reported
                        // like the no-sheet case, and several rows are listed together.
                        oDs.Tables[0].DefaultView.RowFilter = " SHEET_NO IS not NULL OR SHEET_NO <>''";
                        dtTemp = oDs.Tables[0].DefaultView.ToTable();
                        oDs.Tables[0].DefaultView.RowFilter = " TASK_ID<>-999";

                        if (dtTemp.Rows.Count == 1)
                        {
                            if (Convert.ToInt32(oDs.Tables[0].Rows[0]["TASK_ID"].ToString()) > 0)
                            {
                                sTaskName = oDs.Tables[0].Rows[0]["TASK_NAME"].ToString();
                                sWBSName = oDs.Tables[0].Rows[0]["WBS_NAME"].ToString();
                                sErr = "This Document Number is already reserved with Sheet Number combination for Task '" + sTaskName + "' of WBS '" + sWBSName + "'.";
                                return Convert.ToInt32(oDs.Tables[0].Rows[0]["TASK_ID"].ToString());
                            }
                            return 0;
                        }
                        else if (dtTemp.Rows.Count > 1)
                        {
                            // Each row adds " 'task' Task of 'wbs'" to sTask and appends its names
                            // to sTaskName and sWBSName, added after any text they already hold.
                            // For example, rows A/W1 and B/W2 give sTaskName "A,B" and sWBSName
                            // "W1,W2".
                            string sTask = string.Empty;
                            foreach (DataRow dr in dtTemp.Rows)
                            {
                                if (sTask.Length > 0)
                                    sTask = sTask + ",";
                                sTask = sTask + " '" + dr["TASK_NAME"].ToString() + "' Task of '" + dr["WBS_NAME"].ToString() + "'";

                                if (sTaskName.Length > 0)
                                    sTaskName = sTaskName + ",";
                                sTaskName = sTaskName + dr["TASK_NAME"].ToString();

                                if (sWBSName.Length > 0)
                                    sWBSName = sWBSName + ",";
                                sWBSName = sWBSName + dr["WBS_NAME"].ToString();
                            }
                            // The list follows message M_7177, and the first row's TASK_ID is
                            // returned as the conflicting task.
                            sErr = WMsg.MsgManager.GetMessage("M_7177") + sTask;
                            return Convert.ToInt32(oDs.Tables[0].Rows[0]["TASK_ID"].ToString());
                        }
                    }
                }
                else
                {
                    return 0;
                }
                // Reached when the sheet probe finds no rows on the no-sheet path.
                return 0;
            }
            catch (Exception exp)
            {
                // Any exception, including a failed TASK_ID conversion, is reported as -1 with the
                // exception message.
                sErr = exp.Message;
                return -1;
            }
        }

        /// <summary>
        /// Loads status and receipt columns for the given objects. It opens a single document
        /// through Show or several in frmBulkUpdateReceiptDetails. It returns GetData's result, -1
        /// on failure, or 0 for an unknown sObjType. iGuidedOrNot is not read.
        /// </summary>
        public int ShowBulkUpdateReceiptDetails(string sObjType, int[] iObjID, int[] iGuidedOrNot, ref string sErr1)
        {
            DataSet oDs = new DataSet();
            string[] sSQL = new string[2];
            int iRetVal = -1;
            string sErr = string.Empty;
            string rsErrMsg = string.Empty;
            Boolean bIsVersion = false;
            DataSet oDsVersion = new DataSet();
            DataSet oDsRevision = new DataSet();
            Boolean bReturnValue = false;
            string sObjID = string.Empty;
            try
            {
                Workflow.cWorkFlow oWFTools = new Workflow.cWorkFlow(ref oTools);
                Utilities.WBSPublicTools oPubTools = new Utilities.WBSPublicTools(ref oTools);
                System.Text.StringBuilder SbSQLData = new System.Text.StringBuilder();

                // Each id adds " OR IDOC_ID= n" to a WHERE clause that starts with the -999 term,
                // so the clause stays valid even for an empty array. For example, ids {12, 40}
                // give "WHERE IDOC_ID= -999 OR IDOC_ID= 12 OR IDOC_ID= 40". A null array throws
                // and reaches the catch.
                for (int iCount = 0; iCount < iObjID.Length; iCount++)
                {
                    sObjID += string.Format(" OR IDOC_ID= {0}", iObjID[iCount].ToString());
                }

                if (sObjType == "DOC" || sObjType == "DOI")
                {
                    // The status description prefers the order-specific INT_STATUS_DESC and falls
                    // back to the INT_STAT_MSTR text through ISNULL.
                    SbSQLData.Append("*,SELECT IDOC_ID,ISNULL(ORDER_INT_STATUS_CODES.INT_STATUS_DESC,INT_STAT_MSTR.INTR_STAT_DESC) AS INTR_STAT_DESC,DOC_NO,DOC_DESCRIPTION,EXT_AGENCY_TRN_NO,ISNULL(REV_REQ_INTERNAL,0) AS REVISION_REQUIRED,EXT_AGENCY_TRN_RCPT_DATE");
                    SbSQLData.Append(" ,INT_APPR_STATUS_CODE,EXPECTED_RCPT_DATE,DOC_INFO.GENO_KEY FROM DOC_INFO LEFT JOIN WF_RUN ");
                    SbSQLData.Append(" ON DOC_INFO.IDOC_ID= WF_RUN.OBJECT_ID AND WF_RUN.OBJECT_TYPE='DOC' ");
                    SbSQLData.Append(" LEFT JOIN INT_STAT_MSTR  ON INT_STAT_MSTR.INTR_STAT_CODE=DOC_INFO.INT_APPR_STATUS_CODE ");
                    SbSQLData.Append(" LEFT JOIN ORDER_INT_STATUS_CODES ON ORDER_INT_STATUS_CODES.ORDER_ID=DOC_INFO.ORDER_ID AND ORDER_INT_STATUS_CODES.INT_STATUS_CODE=DOC_INFO.INT_APPR_STATUS_CODE  ");
                    SbSQLData.Append(" WHERE IDOC_ID= -999 " + sObjID);
                }
                else if (sObjType == "TSK")
                {
                    // For TSK the ids are task ids, so the column in the OR list is renamed. The
                    // query returns documents linked to those tasks, with DISTINCT removing
                    // duplicate rows.
                    sObjID = sObjID.Replace("IDOC_ID", "WBS_OBJECTS.TASK_ID");
                    SbSQLData.Append("*,SELECT DISTINCT WBS_OBJECTS.TASK_ID,IDOC_ID,ISNULL(ORDER_INT_STATUS_CODES.INT_STATUS_DESC,INT_STAT_MSTR.INTR_STAT_DESC) AS INTR_STAT_DESC,ISNULL(REV_REQ_INTERNAL,0) AS REVISION_REQUIRED,DOC_NO,DOC_DESCRIPTION, ");
                    SbSQLData.Append("EXT_AGENCY_TRN_NO,EXT_AGENCY_TRN_RCPT_DATE,INT_APPR_STATUS_CODE,EXPECTED_RCPT_DATE,DOC_INFO.GENO_KEY FROM WBS_OBJECTS ");
                    SbSQLData.Append(" INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID=WBS_OBJECTS.OBJECT_ID AND WBS_OBJECTS.LINK_TYPE =0 ");
                    SbSQLData.Append(" LEFT JOIN INT_STAT_MSTR  ON INT_STAT_MSTR.INTR_STAT_CODE=DOC_INFO.INT_APPR_STATUS_CODE ");
                    SbSQLData.Append(" LEFT JOIN ORDER_INT_STATUS_CODES ON ORDER_INT_STATUS_CODES.ORDER_ID=DOC_INFO.ORDER_ID AND ORDER_INT_STATUS_CODES.INT_STATUS_CODE=DOC_INFO.INT_APPR_STATUS_CODE  ");
                    SbSQLData.Append(" WHERE WBS_OBJECTS.TASK_ID = -999 AND  WBS_OBJECTS.OBJECT_TYPE =0  " + sObjID);
                }

                else if (sObjType == "TKI")
                {
                    // For TKI the rows are the tasks themselves. Constant placeholder columns keep
                    // the same column names as the document queries.
                    sObjID = sObjID.Replace("IDOC_ID", "WBS_DETAILS.TASK_ID");
                    SbSQLData.Append("*,SELECT DISTINCT WBS_DETAILS.TASK_ID,TASK_NAME,0 as IDOC_ID,ISNULL(ORDER_INT_STATUS_CODES.INT_STATUS_DESC,INT_STAT_MSTR.INTR_STAT_DESC) AS INTR_STAT_DESC,ISNULL(REV_REQ_INTERNAL,0) AS REVISION_REQUIRED,'' as DOC_NO,'' as DOC_DESCRIPTION, ");
                    SbSQLData.Append("'' as EXT_AGENCY_TRN_NO,'' as EXT_AGENCY_TRN_RCPT_DATE,WBS_DETAILS.INT_STATUS_CODE as INT_APPR_STATUS_CODE,0 as GENO_KEY,'' as EXPECTED_RCPT_DATE  FROM WBS_DETAILS  ");
                    SbSQLData.Append(" INNER JOIN WBS_HEADER  ON WBS_HEADER.WBS_ID=WBS_DETAILS.WBS_ID ");
                    SbSQLData.Append(" LEFT JOIN INT_STAT_MSTR  ON INT_STAT_MSTR.INTR_STAT_CODE=WBS_DETAILS.INT_STATUS_CODE ");
                    SbSQLData.Append("LEFT JOIN ORDER_INT_STATUS_CODES ON ORDER_INT_STATUS_CODES.ORDER_ID=WBS_HEADER.ORDER_ID AND ORDER_INT_STATUS_CODES.INT_STATUS_CODE=WBS_DETAILS.INT_STATUS_CODE");
                    SbSQLData.Append(" WHERE WBS_DETAILS.TASK_ID = -999");
                    SbSQLData.Append(sObjID);
                }
                else if (sObjType == "TRANSM")
                {
                    // For TRANSM the receipt date is cast to NVARCHAR, so it arrives as text.
                    SbSQLData.Append("*,SELECT IDOC_ID,ISNULL(ORDER_INT_STATUS_CODES.INT_STATUS_DESC,INT_STAT_MSTR.INTR_STAT_DESC) AS INTR_STAT_DESC,ISNULL(REV_REQ_INTERNAL,0) AS REVISION_REQUIRED,INT_APPR_STATUS_CODE, DOC_NO,DOC_DESCRIPTION,");
                    SbSQLData.Append(" CAST(EXT_AGENCY_TRN_RCPT_DATE AS NVARCHAR) AS EXT_AGENCY_TRN_RCPT_DATE,EXT_AGENCY_TRN_NO,EXPECTED_RCPT_DATE,DOC_INFO.GENO_KEY FROM DOC_INFO LEFT JOIN INT_STAT_MSTR  ");
                    SbSQLData.Append(" ON INT_STAT_MSTR.INTR_STAT_CODE=DOC_INFO.INT_APPR_STATUS_CODE ");
                    SbSQLData.Append(" LEFT JOIN ORDER_INT_STATUS_CODES ON ORDER_INT_STATUS_CODES.ORDER_ID=DOC_INFO.ORDER_ID AND ORDER_INT_STATUS_CODES.INT_STATUS_CODE=DOC_INFO.INT_APPR_STATUS_CODE");
                    SbSQLData.Append(" WHERE IDOC_ID  = -999 " + sObjID);
                }

                else
                {
                    // An unrecognized type returns 0 without querying or showing anything.
                    return 0;
                }

                if (SbSQLData.Length == 0)
                    return 0;

                sSQL[0] = SbSQLData.ToString();
                iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDs, ref sErr);

                // A failed query sets sErr1 and logs the error, then execution continues. The
                // empty oDs then leads to the M_512 message below.
                if (iRetVal != 1)
                {
                    sErr1 = "Failed to retrieve the Transmittal documents";
                    iRetVal = -1;
                    try
                    {
                        oTools.ErrorLog(sErr, sErr, "", "DocumentTools", "Document");
                    }
                    catch { }
                }


                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {

                    // For TSK the test is one result row, not one id. A task with exactly one
                    // linked document opens that document directly.
                    if (sObjType == "TSK" && oDs.Tables[0].Rows.Count == 1)
                    {
                        int iResultObjectID = 0;
                        string sManualErr = string.Empty;
                        int iRetVal1 = -1;
                        int.TryParse(oDs.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iResultObjectID);
                        // iGroupToExpand is set on the instance before Show is called. Show's
                        // return code only drives the error message and never changes iRetVal.
                        iGroupToExpand = 5;
                        iRetVal1 = Show(iResultObjectID, ref sManualErr);

                        if (iRetVal1 != 1)
                        {
                            if (sManualErr.Length > 0)
                            {
                                MessageBox.Show(sManualErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                try
                                {
                                    oTools.ErrorLog(sManualErr, sManualErr, "", "DocumentTools", "Document");
                                }
                                catch { }
                            }
                        }
                    }
                    else if ((sObjType == "DOC" || sObjType == "DOI") && iObjID.Length == 1)
                    {

                        int iResultObjectID = 0;
                        string sManualErr = string.Empty;
                        int iRetVal1 = -1;
                        int.TryParse(oDs.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iResultObjectID);
                        iGroupToExpand = 5;
                        iRetVal1 = Show(iResultObjectID, ref sManualErr);

                        if (iRetVal1 != 1)
                        {
                            if (sManualErr.Length > 0)
                            {
                                MessageBox.Show(sManualErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                try
                                {
                                    oTools.ErrorLog(sManualErr, sManualErr, "", "DocumentTools", "Document");
                                }
                                catch { }
                            }
                        }

                    }
                    else
                    {
                        // Any other result opens the modal grid, and this call returns only after
                        // it is closed.
                        Document.frmBulkUpdateReceiptDetails displayDetails;
                        displayDetails = new frmBulkUpdateReceiptDetails(ref oTools, oDs, sObjType);
                        displayDetails.MaximizeBox = false;
                        displayDetails.MinimizeBox = false;
                        displayDetails.ShowDialog();
                    }
                }
                else
                {
                    // No rows: the user is told and bReciept is set to true on the instance.
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_512"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    bReciept = true;
                }

            }
            catch (Exception exp)
            {
                // On an exception iRetVal keeps its last value: -1 if GetData was not reached,
                // otherwise GetData's result.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1663"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(exp.Message, exp.Message, "", "DocumentTools", "Document");
                }
                catch { }
            }

            finally
            {
                oDs = null;
                sSQL = null;
                sErr = null;
                rsErrMsg = null;
                oDsVersion = null;
                oDsRevision = null;

            }
            // Returns 1 after a successful query whichever screen was shown, and -1 after a failed
            // query.
            return iRetVal;
        }
        #endregion


        #region View Docgen screen for Transmittal link

        /// <summary>
        /// Sets bIsInGenealogyStage to true when the DOC_ORIGIN_CODE for the object's GENO_KEY is
        /// 1. Returns 1 when the method finishes and -1 on an exception. Invalid arguments are
        /// thrown before the try block, so they reach the caller as exceptions.
        /// </summary>
        public int IsInVendorGeneaology(int? iObjId, string sObjType, ref bool bIsInGenealogyStage, ref string rsErr)
        {


            int iDocOriginCode = 0;
            int retVal = 0;
            int iStatus = -1;
            string[] sSql = new string[1];
            DataSet oDs = new DataSet();
            DataSet oDsVenInfo = new DataSet();
            string oComments = string.Empty;

            StringBuilder sbSQLHeader = new StringBuilder();

            int iGenoKey = 0;
            int iRetVal = 0;
            int iDocOrigin = 0;
            string sDocOrigin = "";
            int iDocStageID = 0;
            int iDocStage = 0;

            #region Validations


            // These checks sit outside the try, so a null id, an id below 1 or an unsupported type
            // throws to the caller instead of returning -1.
            if (!iObjId.HasValue)
            {
                throw new Exception(oTools.GetMessage("In valid object id", 2222408, true));
            }

            // The nullable comparison is reached only when a value is present, because the null
            // case has already thrown.
            if (iObjId < 1)
            {
                throw new Exception(oTools.GetMessage("Object id cannot be less than 1", 2222408, true));
            }

            if (!(sObjType == "DOC"
                || sObjType == "TSK"
                || sObjType == "TRANSM"))
            {
                throw new Exception(oTools.GetMessage("Object type not in correct format", 2222409, true));
            }
            #endregion

            try
            {
                if (sObjType == "DOC")
                {
                    // The INNER JOIN on WF_RUN returns a row only for a document that has a
                    // workflow run. Without one, iGenoKey stays 0.
                    sbSQLHeader.Append("*,SELECT IDOC_ID,DOC_INFO.GENO_KEY FROM WF_RUN INNER JOIN DOC_INFO ");
                    sbSQLHeader.Append("ON DOC_INFO.IDOC_ID= WF_RUN.OBJECT_ID AND WF_RUN.OBJECT_TYPE='DOC'");
                    sbSQLHeader.Append(" WHERE IDOC_ID= " + iObjId.ToString());
                    sSql[0] = sbSQLHeader.ToString();
                    iRetVal = oTools.GetData(oTools.Native, sSql, ref oDs, ref rsErr);
                    if (iRetVal != 1)
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_5855");
                        iRetVal = -1;
                        try
                        {
                            oTools.ErrorLog(rsErr, rsErr, "", "DocumentTools", "Document");
                        }
                        catch { }
                    }
                }
                else if (sObjType == "TSK")
                {
                    // When several documents are linked to the task, the first returned row's
                    // GENO_KEY is used.
                    sbSQLHeader.Append("*,SELECT DISTINCT WBS_OBJECTS.TASK_ID,IDOC_ID,DOC_INFO.GENO_KEY FROM WBS_OBJECTS ");
                    sbSQLHeader.Append(" INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID=WBS_OBJECTS.OBJECT_ID AND WBS_OBJECTS.LINK_TYPE =0 ");
                    sbSQLHeader.Append(" WHERE WBS_OBJECTS.OBJECT_TYPE=0 AND WBS_OBJECTS.TASK_ID = " + iObjId.ToString());

                    sSql[0] = sbSQLHeader.ToString();
                    iRetVal = oTools.GetData(oTools.Native, sSql, ref oDs, ref rsErr);
                    if (iRetVal != 1)
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_5856");
                        iRetVal = -1;
                        try
                        {
                            oTools.ErrorLog(rsErr, rsErr, "", "DocumentTools", "Document");
                        }
                        catch { }
                    }
                }
                else if (sObjType == "TRANSM")
                {
                    // A transmittal's object is the document it sends, as in ShowBulkUpdateReceiptDetails.
                    iRetVal = RunSql("SELECT IDOC_ID,GENO_KEY FROM DOC_INFO WHERE IDOC_ID = @p0", ref oDs, ref rsErr, iObjId.Value);
                    // RunSql receives iObjId.Value as its argument. On failure, the rsErr it set
                    // is logged.
                    if (iRetVal != 1)
                    {
                        iRetVal = -1;
                        try
                        {
                            oTools.ErrorLog(rsErr, rsErr, "", "DocumentTools", "Document");
                        }
                        catch { }
                    }
                }

                 // Only the first row is read. A null GENO_KEY becomes an empty string,
                 // Convert.ToInt32 throws, and the catch returns -1.
                 if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    iGenoKey = Convert.ToInt32(oDs.Tables[0].Rows[0]["GENO_KEY"].ToString());
                }

                // This lookup runs even when the first query failed or found nothing, in which
                // case iGenoKey is still 0.
                sSql[0] = "*,SELECT DOC_ORIGIN_CODE FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenoKey.ToString();

                retVal = oTools.GetData(oTools.Native, sSql, ref oDsVenInfo, ref rsErr);

                // When this query fails or finds no row, bIsInGenealogyStage is left as the caller
                // passed it.
                if (retVal == 1)
                {
                    if (oDsVenInfo != null && oDsVenInfo.Tables.Count > 0 && oDsVenInfo.Tables[0].Rows.Count > 0)
                    {
                        sDocOrigin = oDsVenInfo.Tables[0].Rows[0]["DOC_ORIGIN_CODE"].ToString();
                        // A non-numeric DOC_ORIGIN_CODE parses to 0 and therefore sets the flag to
                        // false.
                        int.TryParse(oDsVenInfo.Tables[0].Rows[0]["DOC_ORIGIN_CODE"].ToString(), out iDocOriginCode);

                        if (iDocOriginCode == 1)
                        {
                            bIsInGenealogyStage = true;
                        }
                        else
                        {
                            bIsInGenealogyStage = false;
                        }
                    }
                }

                // Query failures above are only logged, so 1 is returned even when neither lookup
                // produced data.
                return 1;
            }
            catch (Exception ecp)
            {
                // Conversion or data errors land here. The message goes to rsErr and the full text
                // to the error log.
                rsErr = ecp.Message;
                try
                {
                    oTools.ErrorLog(ecp.ToString(), ecp.Message, "", "DocumentTools", "Document");
                }
                catch { }
                return -1;
            }

            finally
            {

                sSql = null;


            }

        }

        #endregion

    }
}
