/*
 * Builds one SQL SELECT for each submitted file to find existing documents that an auto-link rule
 * set matches, and crops file names into the values those rules compare. AdvancedAutoLinkFiles
 * walks the file rows. For each rule row in oDtAutoLinkDetails it calls cropFileName to cut a
 * piece from the file name, then turns that piece into an equality or LIKE condition on a document
 * column. The conditions are joined by each rule's connector, grouped around "|AND|" markers and
 * appended after a fixed join list, with project-security and workflow joins added when enabled.
 * The finished strings go into the sSql array passed by reference, and the form's button handlers
 * close the form or run ApplyToSelectedFiles.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;

namespace Document
{
    public partial class frmMultipleReplace : Form
    {
        /// <summary>
        /// Fills sSql with one query for each file whose rules built without error, and returns 1
        /// if at least one did, otherwise -1. A file that throws does not take a slot; the next
        /// good file fills it, so failed files leave null entries at the end of the array. sErr
        /// keeps only the last failing file's message and can be set even when the method returns
        /// 1.
        /// </summary>
        private int AdvancedAutoLinkFiles(DataSet oDsSubmittal, ref string[] sSql, ref string sErr)
        {
            string sDoc = string.Empty;
            bool bStart = false;
            bool bEnd = false;
            string sFilename = string.Empty;
            string sProperty = string.Empty;
            string sObject = string.Empty;
            bool isPercenatge = false;
            int iFileCount = 0;
            // The row count is read once to size a new sSql array, which replaces whatever array
            // the caller passed. iFileCount is then reset so it can serve as the next free slot.
            iFileCount = oDsSubmittal.Tables[0].Rows.Count;
            sSql = new string[iFileCount];
            iFileCount = 0;
            // Stays -1 until one file's query is fully built.
            int iAutoLink = -1;
            // Only its length matters later: a non-empty value means the customer join is
            // appended. It is declared outside the file loop, so once a customer rule sets it, it
            // stays set for every later file.
            string sFrom = string.Empty;
            string sWhere = string.Empty;
            // An empty file table returns -1 here, leaving sSql as a zero-length array.
            if (oDsSubmittal == null || !(oDsSubmittal.Tables[0].Rows.Count > 0))
            {
                return -1;
            }
            #region Changing condition to |AND| to differntiate from the or condition of generic queries
            // Rewrites the rule connectors in the shared oDtAutoLinkDetails table in place. A
            // value already turned into "|AND|" no longer equals "AND", so a repeat call leaves it
            // as it is. "OR" and any other value are kept unchanged.
            foreach (DataRow CondRow in oDtAutoLinkDetails.Rows)
            {
                if (CondRow["CONDITION"].ToString() == "AND")
                    CondRow["CONDITION"] = "|" + CondRow["CONDITION"].ToString() + "|";
            }
            // AcceptChanges marks the rewritten rows as unchanged, so they no longer show as
            // pending edits in the table.
            oDtAutoLinkDetails.AcceptChanges();
            #endregion
            string sProjectsCond = string.Empty;
            string sDocumentsCond = string.Empty;
            string sCustomerCond = string.Empty;
            string sDocDesCond = string.Empty;
            string sGenoCond = string.Empty;
            string sDocNoCond = string.Empty;
            string sDocStatCond = string.Empty;
            string sLcsCond = string.Empty;
            string sClientDocCond = string.Empty;
            string sVendorDocCond = string.Empty;
            string sFileNameCond = string.Empty;
            string sInteRevNoCond = string.Empty;
            string sSheetNoCond = string.Empty;
            string sSheetSizeCond = string.Empty;
            string sCreatedCond = string.Empty;
            string sReleasedCond = string.Empty;
            string sOrderNo = string.Empty;
            string sWBS = string.Empty;
            string sCOCond = string.Empty;
            string sDCNCond = string.Empty;
            string sWF = string.Empty;
            string sLock = string.Empty;
            string sAccess = string.Empty;
            string sRel = string.Empty;
            string sWFTeamCond = string.Empty;
            string sUserCond = string.Empty;
            string sIntRevCond = string.Empty;

            sSheetSizeCond = string.Empty;
            sCreatedCond = string.Empty;
            sReleasedCond = string.Empty;
            sOrderNo = string.Empty;
            sWBS = string.Empty;
            sCOCond = string.Empty;
            sDCNCond = string.Empty;
            sWF = string.Empty;
            sLock = string.Empty;
            sAccess = string.Empty;
            sRel = string.Empty;
            sWFTeamCond = string.Empty;
            sUserCond = string.Empty;
            sInteRevNoCond = string.Empty;
            // Each pass builds the query for one file in slot iFileCount. The per-file condition
            // strings and sWhere are cleared first so no clause from the previous file carries
            // over.
            for (int iIndex = 0; iIndex < oDsSubmittal.Tables[0].Rows.Count; iIndex++)
            {
                sProjectsCond = string.Empty;
                sDocumentsCond = string.Empty;
                sCustomerCond = string.Empty;
                sDocDesCond = string.Empty;
                sGenoCond = string.Empty;
                sDocNoCond = string.Empty;
                sDocStatCond = string.Empty;
                sLcsCond = string.Empty;
                sClientDocCond = string.Empty;
                sVendorDocCond = string.Empty;
                sFileNameCond = string.Empty;
                sInteRevNoCond = string.Empty;
                sSheetNoCond = string.Empty;
                sSheetSizeCond = string.Empty;
                sCreatedCond = string.Empty;
                sReleasedCond = string.Empty;
                sOrderNo = string.Empty;
                sWBS = string.Empty;
                sCOCond = string.Empty;
                sDCNCond = string.Empty;
                sWF = string.Empty;
                sLock = string.Empty;
                sAccess = string.Empty;
                sRel = string.Empty;
                sWFTeamCond = string.Empty;
                sUserCond = string.Empty;
                sWhere = string.Empty;
                // Inside each Document rule the name is read again from the file row, so every
                // rule crops from the full name rather than from an earlier rule's result.
                sFilename = oDsSubmittal.Tables[0].Rows[iIndex]["FILE_NAME"].ToString();
                // An exception in this block, including the rule checks below or a non-numeric
                // POSITION, abandons only the current file: the catch records the message and the
                // loop moves on without using the slot.
                try
                {
                    foreach (DataRow Row in oDtAutoLinkDetails.Rows)
                    {
                        // Reset for each rule. bStart and bEnd are only set when a % is present,
                        // and they are only read while isPercenatge is true.
                        isPercenatge = false;
                        // A rule with no PROPERTY or no OBJECT stops the query for this file.
                        if (Row["PROPERTY"] == System.DBNull.Value || !(Row["PROPERTY"].ToString().Length > 0))
                        {
                            throw (new Exception("Invalid property specified in the logic."));
                        }
                        if (Row["OBJECT"] == System.DBNull.Value || !(Row["OBJECT"].ToString().Length > 0))
                        {
                            throw (new Exception("Invalid property specified in the logic."));
                        }
                        // A % in PROPERTY turns the match into LIKE. Every % is stripped so the
                        // name matches a case label, and bStart and bEnd record where the
                        // wildcards go. For example, "%<<Document Number>>%" gives a contains
                        // match and "<<Document Number>>%" a starts-with match.
                        if (Row["PROPERTY"].ToString().Contains("%"))
                        {
                            sProperty = Row["PROPERTY"].ToString().Replace("%", "");
                            bStart = Row["PROPERTY"].ToString().StartsWith("%");
                            bEnd = Row["PROPERTY"].ToString().EndsWith("%");
                            isPercenatge = true;
                        }
                        else
                            sProperty = Row["PROPERTY"].ToString();
                        sObject = Row["OBJECT"].ToString();
                        // Only Document rules add conditions. Rules for other objects, such as
                        // Workflow, contribute nothing to the WHERE text here.
                        if (sObject == "Document")
                        {
                            // The name with its extension is kept for the File Name rule, which
                            // compares against ORIGINAL_F_NAME. Every other property crops the
                            // name without its extension.
                            string sFileNameWithExtn = oDsSubmittal.Tables[0].Rows[iIndex]["FILE_NAME"].ToString();
                            sFilename = System.IO.Path.GetFileNameWithoutExtension(oDsSubmittal.Tables[0].Rows[iIndex]["FILE_NAME"].ToString());
                            // Each case follows one pattern: crop the name with the rule's
                            // CHAR_STRING, INSERT and POSITION, build an equality or LIKE clause
                            // on one column, then append it followed by the rule's connector. A
                            // PROPERTY that matches no case adds nothing.
                            switch (sProperty)
                            {
                                case "<<Client document number>>":
                                    // INSERT is passed as the crop length and POSITION as the
                                    // separator index. Convert.ToInt32 throws on an empty or
                                    // non-numeric POSITION, which ends this file's query.
                                    cropFileName(ref sFilename, Row["CHAR_STRING"].ToString().Trim(), Row["INSERT"].ToString().Trim(), Convert.ToInt32(Row["POSITION"].ToString()));
                                    if (!isPercenatge)
                                        sClientDocCond = " DOC_INFO.CLIENT_DOC_NO = N'" + sFilename + "' ";
                                    else
                                    {
                                        // When both bStart and bEnd are set, the value is wrapped
                                        // in % on both sides. When only one is set, the % goes on
                                        // that side alone.
                                        if (bEnd && bStart)
                                            sClientDocCond = " DOC_INFO.CLIENT_DOC_NO LIKE (N'%" + sFilename + "%') ";
                                        else if (bStart)
                                            sClientDocCond = " DOC_INFO.CLIENT_DOC_NO LIKE (N'%" + sFilename + "') ";
                                        else if (bEnd)
                                            sClientDocCond = " DOC_INFO.CLIENT_DOC_NO LIKE ( N'" + sFilename + "%') ";
                                    }
                                    // The connector follows the condition, so the last rule leaves
                                    // a trailing OR or |AND|, which is stripped before the WHERE
                                    // clause is built.
                                    sWhere += sClientDocCond + " " + Row["CONDITION"].ToString();
                                    break;
                                case "<<Created By>>":
                                    cropFileName(ref sFilename, Row["CHAR_STRING"].ToString().Trim(), Row["INSERT"].ToString().Trim(), Convert.ToInt32(Row["POSITION"].ToString()));
                                    if (!isPercenatge)
                                        sCreatedCond = " DOC_INFO.CREATED_BY= N'" + sFilename + "' ";
                                    else
                                    {
                                        if (bEnd && bStart)
                                            sCreatedCond = " DOC_INFO.CREATED_BY LIKE (N'%" + sFilename + "%') ";
                                        else if (bStart)
                                            sCreatedCond = " DOC_INFO.CREATED_BY LIKE (N'%" + sFilename + "') ";
                                        else if (bEnd)
                                            sCreatedCond = " DOC_INFO.CREATED_BY LIKE ( N'" + sFilename + "%') ";
                                    }
                                    sWhere += sCreatedCond + " " + Row["CONDITION"].ToString();
                                    break;
                                case "<<Customer Name>>":
                                    // The customer name lives in CUSTOMER_MSTR, reached through
                                    // the ORDER_MASTER alias OM from the fixed join list. sFrom
                                    // only flags that this join is needed.
                                    if (sFrom == string.Empty)
                                        sFrom = " INNER JOIN CUSTOMER_MSTR ON OM.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE ";
                                    cropFileName(ref sFilename, Row["CHAR_STRING"].ToString().Trim(), Row["INSERT"].ToString().Trim(), Convert.ToInt32(Row["POSITION"].ToString()));
                                    if (!isPercenatge)
                                        sCustomerCond = " CUSTOMER_MSTR.NAME= N'" + sFilename + "' ";
                                    else
                                    {
                                        if (bEnd && bStart)
                                            sCustomerCond = " CUSTOMER_MSTR.NAME LIKE(N'%" + sFilename + "%') ";
                                        else if (bStart)
                                            sCustomerCond = " CUSTOMER_MSTR.NAME LIKE(N'%" + sFilename + "') ";
                                        else if (bEnd)
                                            sCustomerCond = " CUSTOMER_MSTR.NAME LIKE( N'" + sFilename + "%') ";
                                    }
                                    sWhere += sCustomerCond + " " + Row["CONDITION"].ToString();
                                    break;
                                case "<<Document description>>":
                                    cropFileName(ref sFilename, Row["CHAR_STRING"].ToString().Trim(), Row["INSERT"].ToString().Trim(), Convert.ToInt32(Row["POSITION"].ToString()));
                                    if (!isPercenatge)
                                        sDocDesCond = " DOC_DESCRIPTION= N'" + sFilename + "' ";
                                    else
                                    {
                                        if (bEnd && bStart)
                                            sDocDesCond = " DOC_DESCRIPTION LIKE(N'%" + sFilename + "%') ";
                                        else if (bStart)
                                            sDocDesCond = " DOC_DESCRIPTION LIKE(N'%" + sFilename + "') ";
                                        else if (bEnd)
                                            sDocDesCond = " DOC_DESCRIPTION LIKE( N'" + sFilename + "%') ";
                                    }
                                    sWhere += sDocDesCond + " " + Row["CONDITION"].ToString();
                                    break;
                                case "<<Document Genealogy>>":
                                    cropFileName(ref sFilename, Row["CHAR_STRING"].ToString().Trim(), Row["INSERT"].ToString().Trim(), Convert.ToInt32(Row["POSITION"].ToString()));
                                    if (!isPercenatge)
                                        sGenoCond = " GENEALOGY_STRING= N'" + sFilename + "' ";
                                    else
                                    {
                                        if (bEnd && bStart)
                                            sGenoCond = " GENEALOGY_STRING LIKE(N'%" + sFilename + "%') ";
                                        else if (bStart)
                                            sGenoCond = " GENEALOGY_STRING LIKE(N'%" + sFilename + "') ";
                                        else if (bEnd)
                                            sGenoCond = " GENEALOGY_STRING LIKE( N'" + sFilename + "%') ";
                                    }
                                    sWhere += sGenoCond + " " + Row["CONDITION"].ToString();
                                    break;
                                case "<<Document Number>>":
                                    cropFileName(ref sFilename, Row["CHAR_STRING"].ToString().Trim(), Row["INSERT"].ToString().Trim(), Convert.ToInt32(Row["POSITION"].ToString()));
                                    if (!isPercenatge)
                                        sDocNoCond = " DOC_INFO.DOC_NO= N'" + sFilename + "' ";
                                    else
                                    {
                                        if (isPercenatge)
                                        {
                                            if (bEnd && bStart)
                                                sDocNoCond = " DOC_INFO.DOC_NO LIKE(N'%" + sFilename + "%') ";
                                            else if (bStart)
                                                sDocNoCond = " DOC_INFO.DOC_NO LIKE(N'%" + sFilename + "') ";
                                            else if (bEnd)
                                                sDocNoCond = " DOC_INFO.DOC_NO LIKE( N'" + sFilename + "%') ";
                                        }
                                    }
                                    sWhere += sDocNoCond + " " + Row["CONDITION"].ToString();
                                    break;
                                case "<<Document Status>>":
                                    cropFileName(ref sFilename, Row["CHAR_STRING"].ToString().Trim(), Row["INSERT"].ToString().Trim(), Convert.ToInt32(Row["POSITION"].ToString()));
                                    // The cropped text is compared case-insensitively against
                                    // fixed status words and mapped to DOC_STATUS codes; either
                                    // release word matches both codes 1 and 3. Any other text,
                                    // including an empty crop, gives DOC_STATUS =9.
                                    if (sFilename.ToUpper() == "RELEASED" || sFilename.ToUpper() == "RELEASE")
                                        sDocStatCond = " DOC_STATUS IN(1,3)";
                                    else if (sFilename.ToUpper() == "WORK IN PROGRESS")
                                        sDocStatCond = " DOC_STATUS =0";
                                    else if (sFilename.ToUpper() == "WORKFLOW COMPLETED")
                                        sDocStatCond = " DOC_STATUS =2";
                                    else if (sFilename.ToUpper() == "APPROVED")
                                        sDocStatCond = " DOC_STATUS =3";
                                    else if (sFilename.ToUpper() == "CANCELLED")
                                        sDocStatCond = " DOC_STATUS =4";
                                    else
                                        sDocStatCond = " DOC_STATUS =9";
                                    if (sDocStatCond.Length > 0)
                                        sWhere += sDocStatCond + " " + Row["CONDITION"].ToString();
                                    break;
                                case "<<File Name>>":
                                    // Crops the name with its extension, so a separator rule can
                                    // reach the extension itself. For example, "report.pdf" with
                                    // DOT(.) at position 0 and length ALL gives "pdf".
                                    cropFileName(ref sFileNameWithExtn, Row["CHAR_STRING"].ToString().Trim(), Row["INSERT"].ToString().Trim(), Convert.ToInt32(Row["POSITION"].ToString()));
                                    if (!isPercenatge)
                                        sFileNameCond = " FILE_INDEX.ORIGINAL_F_NAME= N'" + sFileNameWithExtn + "' ";
                                    else
                                    {
                                        if (bEnd && bStart)
                                            sFileNameCond = " FILE_INDEX.ORIGINAL_F_NAME LIKE(N'%" + sFileNameWithExtn + "%') ";
                                        else if (bStart)
                                            sFileNameCond = " FILE_INDEX.ORIGINAL_F_NAME LIKE(N'%" + sFileNameWithExtn + "') ";
                                        else if (bEnd)
                                            sFileNameCond = " FILE_INDEX.ORIGINAL_F_NAME LIKE( N'" + sFileNameWithExtn + "%') ";
                                    }
                                    sWhere += sFileNameCond + " " + Row["CONDITION"].ToString();
                                    break;
                                case "<<Released by>>":
                                    cropFileName(ref sFilename, Row["CHAR_STRING"].ToString().Trim(), Row["INSERT"].ToString().Trim(), Convert.ToInt32(Row["POSITION"].ToString()));
                                    if (!isPercenatge)
                                        sReleasedCond = " DOC_INFO.RELEASED_BY= N'" + sFilename + "'";
                                    else
                                    {
                                        if (bEnd && bStart)
                                            sReleasedCond = " DOC_INFO.RELEASED_BY like(N'%" + sFilename + "%')";
                                        else if (bStart)
                                            sReleasedCond = " DOC_INFO.RELEASED_BY like(N'%" + sFilename + "')";
                                        else if (bEnd)
                                            sReleasedCond = " DOC_INFO.RELEASED_BY like( N'" + sFilename + "%')";
                                    }
                                    sWhere += sReleasedCond + " " + Row["CONDITION"].ToString();
                                    break;
                                case "<<Lifecycle Status>>":
                                    cropFileName(ref sFilename, Row["CHAR_STRING"].ToString().Trim(), Row["INSERT"].ToString().Trim(), Convert.ToInt32(Row["POSITION"].ToString()));
                                    if (!isPercenatge)
                                        sLcsCond = " LCS_CODE= N'" + sFilename + "' ";
                                    else
                                    {
                                        if (bEnd && bStart)
                                            sLcsCond = " LCS_CODE like(N'%" + sFilename + "%') ";
                                        else if (bStart)
                                            sLcsCond = " LCS_CODE like(N'%" + sFilename + "') ";
                                        else if (bEnd)
                                            sLcsCond = " LCS_CODE like( N'" + sFilename + "%') ";
                                    }
                                    sWhere += sLcsCond + " " + Row["CONDITION"].ToString();
                                    break;
                                case "<<Internal Revision Number>>":
                                    cropFileName(ref sFilename, Row["CHAR_STRING"].ToString().Trim(), Row["INSERT"].ToString().Trim(), Convert.ToInt32(Row["POSITION"].ToString()));
                                    if (!isPercenatge)
                                        sIntRevCond = " DOC_INFO.REV_NO_VALUE= N'" + sFilename + "' ";
                                    else
                                    {
                                        if (bEnd && bStart)
                                            sIntRevCond = " DOC_INFO.REV_NO_VALUE LIKE(N'%" + sFilename + "%') ";
                                        else if (bStart)
                                            sIntRevCond = " DOC_INFO.REV_NO_VALUE LIKE(N'%" + sFilename + "') ";
                                        else if (bEnd)
                                            sIntRevCond = " DOC_INFO.REV_NO_VALUE LIKE( N'" + sFilename + "%') ";
                                    }
                                    sWhere += sIntRevCond + " " + Row["CONDITION"].ToString();
                                    break;
                                case "<<Sheet Number>>":
                                    cropFileName(ref sFilename, Row["CHAR_STRING"].ToString().Trim(), Row["INSERT"].ToString().Trim(), Convert.ToInt32(Row["POSITION"].ToString()));
                                    if (!isPercenatge)
                                        sSheetNoCond = " DOC_INFO.SHEET_NO= N'" + oTools.CompileSQL(sFilename) + "' ";
                                    else
                                    {
                                        if (bEnd && bStart)
                                            sSheetNoCond = " DOC_INFO.SHEET_NO LIKE(N'%" + oTools.CompileSQL(sFilename) + "%') ";
                                        else if (bStart)
                                            sSheetNoCond = " DOC_INFO.SHEET_NO LIKE(N'%" + oTools.CompileSQL(sFilename) + "') ";
                                        else if (bEnd)
                                            sSheetNoCond = " DOC_INFO.SHEET_NO LIKE( N'" + oTools.CompileSQL(sFilename) + "%') ";
                                    }
                                    sWhere += sSheetNoCond + " " + Row["CONDITION"].ToString();
                                    break;
                                case "<<Sheet Size>>":
                                    cropFileName(ref sFilename, Row["CHAR_STRING"].ToString().Trim(), Row["INSERT"].ToString().Trim(), Convert.ToInt32(Row["POSITION"].ToString()));
                                    if (!isPercenatge)
                                        sSheetSizeCond = " DSM.SHT_DESC=N'" + sFilename + "' ";
                                    else
                                    {
                                        if (bEnd && bStart)
                                            sSheetSizeCond = " DSM.SHT_DESC LIKE(N'%" + sFilename + "%') ";
                                        else if (bStart)
                                            sSheetSizeCond = " DSM.SHT_DESC LIKE(N'%" + sFilename + "') ";
                                        else if (bEnd)
                                            sSheetSizeCond = " DSM.SHT_DESC LIKE( N'" + sFilename + "%') ";
                                    }
                                    sWhere += sSheetSizeCond + " " + Row["CONDITION"].ToString();
                                    break;
                                case "<<Vendor document number>>":
                                    cropFileName(ref sFilename, Row["CHAR_STRING"].ToString().Trim(), Row["INSERT"].ToString().Trim(), Convert.ToInt32(Row["POSITION"].ToString()));
                                    if (!isPercenatge)
                                        sVendorDocCond = " DOC_INFO.VENDOR_DOC_NO= N'" + sFilename + "' ";
                                    else
                                    {
                                        if (bEnd && bStart)
                                            sVendorDocCond = " DOC_INFO.VENDOR_DOC_NO LIKE(N'%" + sFilename + "%') ";
                                        else if (bStart)
                                            sVendorDocCond = " DOC_INFO.VENDOR_DOC_NO LIKE(N'%" + sFilename + "') ";
                                        else if (bEnd)
                                            sVendorDocCond = " DOC_INFO.VENDOR_DOC_NO LIKE( N'" + sFilename + "%') ";
                                    }
                                    sWhere += sVendorDocCond + " " + Row["CONDITION"].ToString();
                                    break;
                            }
                        }
                    }
                    // Starts this file's query. The submitted file name and FILE_ID are echoed as
                    // constant columns so each result row can be tied back to its submittal file.
                    // FILE_ID goes through Convert.ToInt32, so a non-integer id throws and the
                    // file is skipped. The joins supply the aliases the conditions use, such as
                    // DSM for sheet size and OM for the customer join.
                    sSql[iFileCount] = " SELECT DISTINCT 1 as SELECT_REPLACE, N'" + oTools.CompileSQL(oDsSubmittal.Tables[0].Rows[iIndex]["FILE_NAME"].ToString().Trim()) + "' AS REPLACE_FILE_NAME," + Convert.ToInt32(oDsSubmittal.Tables[0].Rows[iIndex]["FILE_ID"].ToString().Trim()).ToString() + " AS SUBMITTAL_FILE_ID ,DOC_INFO.IDOC_ID,DOC_INFO.CLIENT_DOC_NO,DOC_INFO.CREATED_BY,DOC_DESCRIPTION,DOC_INFO.DOC_NO,DOC_STATUS,FILE_INDEX.ORIGINAL_F_NAME,LCS_CODE,  DOC_INFO.REV_SERIES_ID,FILE_INDEX.DOC_TYPE,DOC_INFO.SHEET_NO,DOC_INFO.VERSION_NO,DOC_INFO.REV_NO_INDEX,DOC_INFO.INT_REV_NO,REV_NO_VALUE,DOC_INFO.SHEET_NO,SHEET_SIZE,DOC_INFO.VENDOR_DOC_NO,'' as REPLACE_COMMENT,REV_NO_INDEX AS OLD_USER_REV_INDEX,REV_NO_VALUE AS OLD_USER_REV_NO,DOC_INFO.FILE_COMPOSITION,DOC_INFO.GENO_KEY,DOC_INFO.IS_PUBLISHED,FILE_INDEX.FILE_TYPE,FILE_INDEX.IS_ENCRYPTED,DOC_INFO.FILE_ID " +
                                      " FROM DOC_INFO " +
                                     " INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID " +
                                     " INNER JOIN GENEALOGY ON GENEALOGY.GENO_KEY=DOC_INFO.GENO_KEY  " +
                                     " LEFT JOIN DOC_SIZE_MSTR DSM ON DSM.SHT_SIZE=DOC_INFO.SHEET_SIZE " +
                                     " LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID=DOC_INFO.ORDER_ID " +
                                     " LEFT OUTER JOIN PART_DOCUMENTS PD ON PD.IDOC_ID = DOC_INFO.IDOC_ID " +
                                     " LEFT JOIN PART_MASTER PM ON PD.PART_ID=PM.PART_ID" +
                                     " LEFT JOIN REV_SERIES_DTL_MSTR RSH ON PM.INT_REV_NO=RSH.INTERNAL_REV_NO " +
                                     " LEFT JOIN SOURCE_MASTER SM ON SM.SOURCE_ID=PM.SOURCE_ID " +
                                     " LEFT OUTER JOIN DCN_OBJECTS DO ON DO.OBJECT_ID = DOC_INFO.IDOC_ID AND DO.OBJECT_TYPE = 0" +
                                     " LEFT JOIN DCN_MST DM ON DM.DCN_ID = DO.DCN_ID" +
                                     " LEFT OUTER JOIN CR_OBJECTS CO ON CO.OBJECT_ID = DOC_INFO.IDOC_ID AND CO.OBJECT_TYPE = 0 " +
                                     " LEFT JOIN CR_MST CM ON CM.CR_ID = CO.CR_ID " +
                                     " LEFT JOIN CR_CATEGORY_MSTR CCM ON CM.CR_CATEGORY=CCM.CATEGORY_ID " +
                                     " LEFT OUTER JOIN WBS_OBJECTS WO ON  WO.OBJECT_ID = DOC_INFO.IDOC_ID AND WO.OBJECT_TYPE = 0 " +
                                     " LEFT JOIN WBS_DETAILS WD ON WD.TASK_ID = WO.TASK_ID ";

                    // The security object is created for every file, but its joins are used only
                    // when project security is on.
                    WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                    string strTargetJoin = string.Empty;
                    string strResourcesJoin = string.Empty;

                    // With project security on, the resource joins are added here. The matching
                    // login filter is added to the WHERE clause further down.
                    if (oTools.ProjectSecurity == 1)
                    {
                        // ProjectViewResourcesSecurity fills strTargetJoin and strResourcesJoin
                        // through ref. Of the two, only strTargetJoin is appended, after the
                        // ORDER_RESOURCES join.
                        oSecurity.ProjectViewResourcesSecurity(ref strTargetJoin, ref strResourcesJoin, "LEFT JOIN", oTools.LoginName.ToString(), "DOC_INFO");
                        sSql[iFileCount] += " LEFT JOIN ORDER_RESOURCES ON DOC_INFO.ORDER_ID = ORDER_RESOURCES.ORDER_ID ";

                        sSql[iFileCount] += strTargetJoin;
                    }

                    // One rule with OBJECT 'Workflow' adds the three workflow joins to every
                    // file's query. Because they are inner joins, they keep only documents that
                    // have a workflow run and routing entry meeting the listed STATUS and
                    // GUIDED_UNGUIDED values.
                    if (oDtAutoLinkDetails.Select("OBJECT='Workflow'").Length != 0)
                        sWF = " INNER JOIN WF_RUN WR ON WR.OBJECT_TYPE='DOC' AND GUIDED_UNGUIDED = 1 AND WR.OBJECT_ID=DOC_INFO.IDOC_ID AND WR.STATUS=0 " +
                            " INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID=WR.RUN_ID AND RH.STATUS=0 " +
                            " INNER JOIN WF_TEAM_STAGE_DET SD ON SD.WF_TEAM_ID = WR.WF_TEAM_ID AND SD.STAGE_ID = RH.SENT_TO_STAGE_ID ";

                    // The join text is written out here rather than taken from sFrom; the two
                    // strings are identical.
                    if (sFrom.Length > 0)
                        sSql[iFileCount] += " INNER JOIN CUSTOMER_MSTR ON OM.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE ";

                    if (sWF.Length > 0)
                        sSql[iFileCount] += sWF;

                    string sNewCondition = string.Empty;
                    // Strips the trailing connector left by the last rule. The length comes from
                    // the trimmed string, which is one character shorter because every condition
                    // starts with a space, so one extra character before the connector is also
                    // dropped; in the clauses built above that character is a space. For example,
                    // " A  OR" trims to length 5, and Substring(0, 3) gives " A ". If the last
                    // rule has any other connector, sWhere is used as it stands.
                    if (sWhere.Length > 0)
                    {
                        if (sWhere.EndsWith("OR"))
                        {
                            sNewCondition = sWhere.Substring(0, sWhere.Trim().Length - 2);
                        }
                        else if (sWhere.EndsWith("|AND|"))
                            sNewCondition = sWhere.Substring(0, sWhere.Trim().Length - 5);
                        else
                            sNewCondition = sWhere;
                    }
                    // When no rule produced a condition, the query is not restricted by
                    // FILE_COMPOSITION. With project security on, only the login filter is added.
                    if (sNewCondition.Length > 0)
                    {
                        // Exceptions while assembling the WHERE clause are caught and ignored. The
                        // query then keeps whatever text was already appended and still counts as
                        // built.
                        try
                        {
                            string[] andSeparator = { "|AND|" };
                            // Splitting on "|AND|" gives groups whose inner OR connectors stay as
                            // written. Each group is put in parentheses and the groups are joined
                            // by AND, so AND binds looser than OR. For example, "A OR B |AND| C"
                            // becomes "(A OR B ) AND ( C)".
                            string[] strConditions = sNewCondition.Split(andSeparator, StringSplitOptions.None);
                            string strFinalCondition = string.Empty;
                            foreach (string condition in strConditions)
                            {
                                if (strFinalCondition == string.Empty)
                                    strFinalCondition = "(" + condition + ")";
                                else
                                    strFinalCondition += " AND (" + condition + ")";
                            }
                            if (strFinalCondition.Length > 0)
                                sSql[iFileCount] += " WHERE FILE_COMPOSITION=" + 0 + " AND " + strFinalCondition;
                            else
                                sSql[iFileCount] += " WHERE FILE_COMPOSITION=" + 0 + " AND " + sNewCondition;

                            // The security filter is appended after the rule conditions, joined by
                            // AND.
                            if (oTools.ProjectSecurity == 1)
                            {
                                sSql[iFileCount] += " AND" + ProjectSecurityFilter();
                            }
                        }
                        catch { }
                    }
                    else if (oTools.ProjectSecurity == 1)
                    {
                        sSql[iFileCount] += " WHERE " + ProjectSecurityFilter();
                    }
                    // The slot and the success flag advance only after the whole query is built,
                    // so a failing file neither uses a slot nor changes the return value.
                    iFileCount++;
                    iAutoLink = 1;
                }
                catch (Exception ex)
                {
                    // Each failure overwrites sErr. Logging errors are ignored, so a failure to
                    // log does not stop the remaining files.
                    sErr = ex.Message;
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                    }
                    catch { }
                }
            }
            // 1 when at least one query was built, otherwise -1. Callers read the queries from
            // sSql.
            return iAutoLink;
        }

        #region Events
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void repSelectToReplace_CheckStateChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The check-in comments are cleared only after ApplyToSelectedFiles returns without
        /// throwing. On failure the text stays and the error is logged, and any logging failure is
        /// ignored.
        /// </summary>
        private void btnASFiles_Click(object sender, EventArgs e)
        {
            try
            {
                ApplyToSelectedFiles();
                txtChkInCmnts.Text = string.Empty;
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }
        #endregion
        #region Functions
        /// <summary>
        /// Cuts the part of a file name that one rule compares and writes it back through sFileName
        /// after passing it through oTools.CompileSQL. sStart picks the method: FIRST, MIDDLE or
        /// LAST, or the text after a hyphen, underscore or dot. sLengh is the number of characters
        /// to keep, or ALL. iSeperatorPosition counts how many separators to skip past, starting at
        /// 0. Any other sStart, or a separator that is missing from the name, gives an empty
        /// result.
        /// </summary>
        private void cropFileName(ref string sFileName, string sStart, string sLengh, int iSeperatorPosition)
        {
            // A blank name is returned unchanged, without going through CompileSQL.
            if (!(sFileName.Trim().Length > 0))
                return;
            string sFinal = string.Empty;
            int iCrop = 0;
            try
            {
                // The crop length defaults to the whole trimmed name, which is what ALL keeps.
                // int.TryParse sets iCrop to 0 when the text is not a number, so a non-numeric
                // length other than ALL keeps zero characters for FIRST and the separator methods.
                iCrop = sFileName.Trim().Length;
                #region finding Crop Length
                //to modify the actual legth of the filename cropped
                if (sLengh.Trim().ToUpper() != "ALL")
                    int.TryParse(sLengh, out iCrop);
                #endregion
                #region switch
                // ToUpper makes the method names case-insensitive.
                switch (sStart.ToUpper())
                {
                    case "FIRST":
                        // For example, "ABC-123" with FIRST 3 gives "ABC"; a length equal to or
                        // above the name length keeps the whole name.
                        if (sFileName.Trim().Length > iCrop)
                            sFinal = sFileName.Trim().Substring(0, iCrop);
                        else
                            sFinal = sFileName.Trim().Substring(0);
                        break;
                    case "MIDDLE":
                        // Starts at half the untrimmed length, rounded down, and takes iCrop
                        // characters, or the rest of the name when that half is not longer than
                        // iCrop. For "ABCDEFGH", length 2 gives "EF" and length 5 gives "EFGH".
                        if (sFileName.Length / 2 > iCrop)
                            sFinal = sFileName.Trim().Substring(sFileName.Length / 2, iCrop);
                        else
                            sFinal = sFileName.Trim().Substring(sFileName.Length / 2, sFileName.Length - sFileName.Length / 2);
                        break;
                    case "LAST":
                        // For example, "ABC-123" with LAST 3 gives "123". A length equal to or
                        // above the name length keeps the whole name, as FIRST does.
                        if (sFileName.Trim().Length > iCrop)
                            sFinal = sFileName.Trim().Substring(sFileName.Length - iCrop);
                        else
                            sFinal = sFileName.Trim().Substring(0);
                        break;
                    case "HYPHEN(-)":
                        if (sFileName.Contains("-"))
                        {
                            // Runs iSeperatorPosition + 1 times, each time dropping everything up
                            // to and including the first hyphen, and stops shortening once none is
                            // left. For "AB-CD-EF", position 0 gives "CD-EF" and position 1 gives
                            // "EF". A position past the last hyphen also ends at "EF", and the
                            // result is then cut to iCrop characters from its start.
                            for (int iCount = 0; iCount <= iSeperatorPosition; iCount++)
                            {
                                if (!sFileName.Contains("-"))
                                    continue;
                                sFileName = sFileName.Substring(sFileName.Trim().IndexOf("-") + 1);
                            }
                            if (sFileName.Trim().Length > iCrop)
                                sFinal = sFileName.Trim().Substring(0, iCrop);
                            else
                                sFinal = sFileName.Trim().Substring(0);
                        }
                        break;
                    case "UNDERSCORE(_)":
                        if (sFileName.Contains("_"))
                        {
                            // Same stepping as the hyphen case, using underscores as the
                            // separator.
                            for (int iCount = 0; iCount <= iSeperatorPosition; iCount++)
                            {
                                if (!sFileName.Contains("_"))
                                    continue;
                                sFileName = sFileName.Substring(sFileName.Trim().IndexOf("_") + 1);
                            }
                            if (sFileName.Trim().Length > iCrop)
                                sFinal = sFileName.Trim().Substring(0, iCrop);
                            else
                                sFinal = sFileName.Trim().Substring(0);
                        }
                        break;
                    case "DOT(.)":
                        if (sFileName.Contains("."))
                        {
                            // Same stepping, using dots. On a name that still has its extension,
                            // as for the File Name rule, the extension counts as one more segment.
                            for (int iCount = 0; iCount <= iSeperatorPosition; iCount++)
                            {
                                if (!sFileName.Contains("."))
                                    continue;
                                sFileName = sFileName.Substring(sFileName.Trim().IndexOf(".") + 1);
                            }
                            if (sFileName.Trim().Length > iCrop)
                                sFinal = sFileName.Trim().Substring(0, iCrop);
                            else
                                sFinal = sFileName.Trim().Substring(0);
                        }
                        break;
                }
                #endregion
                // Only a non-blank crop is passed through CompileSQL. A blank crop, such as from
                // an unknown sStart or a missing separator, becomes an empty string, so the rule
                // then compares its column with N''.
                if (sFinal.Trim().Length > 0)
                    sFileName = oTools.CompileSQL(sFinal);
                else
                    sFileName = string.Empty;
            }
            catch (Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "Document");
                }
                catch { }
                // On any exception the error is logged, and the name is passed through CompileSQL
                // in whatever state it had reached, so the rule still produces a condition.
                sFileName = oTools.CompileSQL(sFileName);
            }
        }
        #endregion
    }
}
