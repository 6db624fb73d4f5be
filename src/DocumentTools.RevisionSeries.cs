/*
 * Works out revision series, revision labels and related document settings from the database. The
 * older methods send SQL text through oTools.GetData, while RunSql and RunScalar open their own
 * Npgsql connection and bind values as @p0, @p1 and so on. GetRevisionSeries is the core routine:
 * it takes a document row, picks a series from the project order, the document record, its
 * lifecycle history or the lifecycle status master, and maps an internal revision index to its
 * external label. The other methods do the following: check open transmittals, read
 * genealogy-level flags, load lookup tables in one batch, resolve reply correspondence, delete a
 * local file if the user's setting asks for it, refresh a title block by copy, synchronize and
 * overwrite, and map descriptions to keys. Many methods report 1 or -1 and pass caught exceptions
 * to oTools.ErrorLog instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using WMsg;
using System.Xml.Serialization;

using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;
using System.Security.Principal;

namespace Document
{
    public partial class DocumentTools:
  #region Disposing routine

 IDisposable  
 #endregion
    {
        /// <summary>
        /// Returns the id of the spector file attached to the given revision of a document
        /// </summary>
        private int CheckSpectorExistence(int DocID, int RevisionNo)
        {
            // Throws for every failure instead of returning a status, so the caller only ever gets
            // a positive association id.
            bool DocumentExist = false;
            string errMsg = string.Empty;
            string[] ssql = new string[1];
            DataSet Ds = new DataSet();
            // The existence check runs on a second DocumentTools instance that shares the same
            // oTools, not on this instance.
            DocumentTools Obj = new DocumentTools(ref oTools);
            // Any status other than 1 counts as failure here, and errMsg from the check becomes
            // the exception text.
            if (Obj.IsDocumentExists(DocID, ref DocumentExist, ref errMsg) != 1) throw new Exception(errMsg);
            if (!DocumentExist)
                throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17289"),708057,true));
            // The link is matched on the parent document id, its internal revision number and the
            // association type taken from the DocumentLinks enumeration, cast to its integer
            // value.
            ssql[0] = "*, SELECT DOC_ID_ASSO FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = " + DocID.ToString() + " AND LINK_OBJECT_INT_REV_NO = " + RevisionNo.ToString() + " AND ASSOCIATION_TYPE = " + (int)Shared.NucleusEnumerators.DocumentLinks.D_SPECTOR_FILE;

            // GetData results below 1 are failures. Its error text is rethrown as is.
            if (oTools.GetData(oTools.Native, ssql, ref Ds, ref errMsg) < 1) throw new Exception(errMsg);

            if (Ds == null || Ds.Tables.Count == 0) throw new Exception("Failed to get attached spector details");
            // A missing row, a null DOC_ID_ASSO and a zero or negative id all raise the same "not
            // attached" exception.
            if (Ds.Tables[0].Rows.Count == 0 || Ds.Tables[0].Rows[0]["DOC_ID_ASSO"] == DBNull.Value || System.Convert.ToInt32(Ds.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString()) <= 0)
                throw new Exception("Specter file is not yet attached with this document");

            // Only the first row is read. For example, DocID 12 at revision 3 with one row holding
            // DOC_ID_ASSO 57 returns 57.
            return  System.Convert.ToInt32(Ds.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString());
        }

        /// <summary>
        /// Outputs go to sLCSUserRev (the external revision label) and iLcsRevID (the series id).
        /// iLcsRevID is also read as input: it is the fallback series when no project series
        /// applies. Returns 1 when the try block finishes. Returns -1 after logging when anything
        /// throws, for example a null result indexed directly or an unconvertible id.
        /// </summary>
        public int GetRevisionSeries(DataRow oDr,int iLcsUseExs,string sLcsCode,int iProjId,int iProjRevId, ref string sLCSUserRev,ref int iLcsRevID)
        {
            string[] ssql = new string[1];
            string errMsg = string.Empty;
            string ExtRevNo = string.Empty;
            string[] ssql1 = new string[1];
            string[] ssql2 = new string[1];
            string[] ssql3 = new string[1];
            string[] ssql4 = new string[1];
       
            // Cleared before the try, so the label stays empty if a failure comes before any
            // branch assigns it.
            sLCSUserRev = string.Empty;
            string[] ssql5 = new string[1];
            // GetData results are stored here along the way, but the returned status depends only
            // on whether the try block completes.
            int ret = -1;
            int iSelLcsRevID = -1;
            // Keeps its initial -1 in every path below, and that value is what the TRANS_ID
            // filters in the history queries receive.
            int iTransId = -1;
            // Internal revision index used to look up the label in REV_SERIES_DTL_MSTR. It starts
            // at 0, so paths that find no stored index ask for the label of internal revision 0.
            int iNewIntRev = 0;
            // -1 means the project check did not run or failed. A positive count means the project
            // order lists this lifecycle status for its series.
            int iOrderLcsCount = -1;
            int iIdocId = 0;
            int iUserRevNo = -1;
            DataSet ods1 = new DataSet();
            DataSet ods2 = new DataSet();
            DataSet ods3 = new DataSet();
            DataSet odsTrans = new DataSet();
            DataSet ods5 = new DataSet();
            string IntRevNo = string.Empty;
            try
            {
                // IDOC_ID must exist in the row and convert to int, otherwise the method ends with
                // -1.
                iIdocId = Convert.ToInt32(oDr["IDOC_ID"].ToString());
                try
                {
                    // INT_REV_NO is preferred. If its conversion throws for any reason,
                    // REVISION_NO is parsed instead, and TryParse leaves 0 when that fails too.
                    iUserRevNo = Convert.ToInt32(oDr["INT_REV_NO"].ToString());
                }
                catch
                {
                    int.TryParse(oDr["REVISION_NO"].ToString(), out iUserRevNo);
                }


                // The project path runs only when both the project id and the project series id
                // are positive.
                if (iProjId > 0 && iProjRevId > 0)
                {
                    // The status code passes through oTools.CompileSQL before it is placed inside
                    // the N'' literal.
                    ssql[0] = "*,SELECT COUNT(*) AS ICOUNT FROM ORDER_LCS WHERE ORDER_ID = " + iProjId.ToString() + " AND REV_SERIES_ID = " + iProjRevId.ToString() + " AND STATUS_CODE= N'" + oTools.CompileSQL(sLcsCode) + "'";

                    // If this GetData call does not return a positive value, neither branch runs
                    // and iSelLcsRevID keeps -1.
                    if (oTools.GetData(oTools.Native, ssql, ref ods5, ref errMsg) > 0)
                    {
                        if (ods5 != null && ods5.Tables.Count > 0 && ods5.Tables[0].Rows.Count > 0)
                        {
                            // COUNT(*) always yields one row, so this branch normally runs: the
                            // project series is chosen even when the count is 0. For example,
                            // count 0 gives iOrderLcsCount 0 but still iSelLcsRevID = iProjRevId.
                            int.TryParse(ods5.Tables[0].Rows[0]["ICOUNT"].ToString(), out iOrderLcsCount);
                            iSelLcsRevID = iProjRevId;
                        }
                        else
                        {
                            iSelLcsRevID = iLcsRevID;
                        }
                    }

                }
                else
                {
                    // Without a project, the series passed in by the caller through iLcsRevID is
                    // the starting choice.
                    iSelLcsRevID = iLcsRevID;
                }

                // When iLcsUseExs is 1, the document's existing series is taken whatever it is.
                // Any other value restricts the lookups below to iSelLcsRevID.
                if (iLcsUseExs == 1)
                {

                    // Returns DOC_INFO's user series columns when they are set. Otherwise it
                    // returns the lifecycle history row with the highest INT_USER_REV_NO for the
                    // same document.
                    ssql[0] = string.Format(@"*,IF EXISTS (SELECT 1 FROM DOC_INFO WHERE USER_REV_SERIES_ID IS NOT NULL AND IDOC_ID = {0})
                                                SELECT USER_REV_SERIES_ID, USER_REV_NO_INDEX ,USER_REV_NO_VALUE FROM DOC_INFO
                                                WHERE USER_REV_SERIES_ID IS NOT NULL AND IDOC_ID = {0} 
                                                ELSE
                                                SELECT TOP 1 USER_REV_SERIES_ID, USER_REV_NO_INDEX ,USER_REV_NO_VALUE FROM DOC_LCS_HISTORY
                                                WHERE IDOC_ID = {0} 
                                                ORDER BY INT_USER_REV_NO DESC", iIdocId);

                    ret = oTools.GetData(oTools.Native, ssql, ref ods1, ref errMsg);
                    // Neither DOC_INFO nor the history holds series information for this document.
                    if (ods1 == null || ods1.Tables.Count == 0 || ods1.Tables[0].Rows.Count == 0)
                    {
                        // The project order defines this status, so the label comes from the
                        // project series at the current index (still 0), and the project series is
                        // reported back.
                        if (iOrderLcsCount > 0)
                        {
                            ssql1[0] = "*, Select EXTERNAL_REV_NO from REV_SERIES_DTL_MSTR where INTERNAL_REV_NO=" + iNewIntRev.ToString() +
                                        " and REV_SERIES_ID=" + iProjRevId.ToString();
                            ret = oTools.GetData(oTools.Native, ssql1, ref ods2, ref errMsg);
                            if (ods2 != null && ods2.Tables.Count > 0 && ods2.Tables[0].Rows.Count > 0)
                                ExtRevNo = ods2.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                            sLCSUserRev = ExtRevNo;
                            iLcsRevID = iProjRevId;
                        }
                        else
                        {
                            // Falls back to the series stored on the document itself.
                            ssql[0] = "*,select REV_SERIES_ID from DOC_INFO where IDOC_ID =" + iIdocId.ToString();
                            ret = oTools.GetData(oTools.Native, ssql, ref ods1, ref errMsg);

                            // The first table and row are indexed without checks, so a missing
                            // DOC_INFO row throws and yields -1. A null REV_SERIES_ID fails
                            // TryParse and sets iSelLcsRevID to 0.
                            int.TryParse(ods1.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iSelLcsRevID);
                            ssql1[0] = "*, Select EXTERNAL_REV_NO from REV_SERIES_DTL_MSTR where INTERNAL_REV_NO=" + iNewIntRev.ToString() +
                                 " and REV_SERIES_ID=" + iSelLcsRevID.ToString();
                            ret = oTools.GetData(oTools.Native, ssql1, ref ods2, ref errMsg);
                            if (ods2 != null && ods2.Tables.Count > 0 && ods2.Tables[0].Rows.Count > 0)
                                ExtRevNo = ods2.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                            sLCSUserRev = ExtRevNo;
                            iLcsRevID = iSelLcsRevID;
                        }
                    }
                    else
                    {
                        // The stored user revision index becomes the internal index to label. It
                        // is 0 when the column is null or not numeric.
                        int.TryParse(ods1.Tables[0].Rows[0]["USER_REV_NO_INDEX"].ToString(), out iNewIntRev);

                        // Convert.ToInt32 of an empty string throws, so a null series in a history
                        // row ends the method with -1.
                        iSelLcsRevID = Convert.ToInt32(ods1.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString());
                        // Two statements in one call: the count of history rows for this document
                        // and transaction, and USER_REV_NO_INDEX+1 as NXT_INDEX. This branch reads
                        // only the count from the first table.
                        ssql2[0] = "*,SELECT COUNT (*) FROM DOC_LCS_HISTORY WHERE IDOC_ID=" + iIdocId.ToString() +
                                  " AND TRANS_ID = " + iTransId.ToString() +
                                   "; SELECT USER_REV_NO_INDEX+1 as NXT_INDEX FROM DOC_LCS_HISTORY WHERE IDOC_ID=" + iIdocId.ToString() +
                                    " AND TRANS_ID = " + iTransId.ToString();
                        ret = oTools.GetData(oTools.Native, ssql2, ref ods3, ref errMsg);

                        // The first table and row are read directly. When the count is not above 1
                        // or the transaction id is -1, the transmittal query runs instead.
                        // iNewIntRev keeps the stored index either way.
                        if (Convert.ToInt32(ods3.Tables[0].Rows[0][0].ToString()) > 1 && iTransId != (-1))
                        {
                            iNewIntRev = iNewIntRev;
                        }
                        else
                        {
                            // The two category values are joined into the text from the
                            // enumeration, and {0} is then filled with the document id. Only
                            // transmittals with TRANS_STATUS above 0 are matched.
                            ssql3[0] = string.Format(@"*, SELECT IDOC_ID FROM TRANS_DOC_DET TDD
                                                INNER JOIN TRANSMITTAL_MST TM ON TDD.TRANS_ID = TM.TRANS_ID 
                                                WHERE TM.TRANS_STATUS > 0 AND (TM.TRANS_CATEGORY =  " + (int)Shared.NucleusEnumerators.TransmittalTemplateMaster.Document + " OR TM.TRANS_CATEGORY = " + (int)Shared.NucleusEnumerators.TransmittalTemplateMaster.AttachedDocument + ") AND IDOC_ID = {0}", iIdocId);

                            ret = oTools.GetData(oTools.Native, ssql3, ref odsTrans, ref errMsg);
                        }
                        iSelLcsRevID = Convert.ToInt32(ods1.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString());
                        // Worked example: a stored index of 2 in series 7 looks up INTERNAL_REV_NO
                        // 2 of series 7. If that row holds EXTERNAL_REV_NO "B", the outputs become
                        // "B" and 7.
                        ssql4[0] = "*, Select EXTERNAL_REV_NO from REV_SERIES_DTL_MSTR where INTERNAL_REV_NO=" + iNewIntRev.ToString() +
                                   " and REV_SERIES_ID=" + iSelLcsRevID.ToString();
                        ret = oTools.GetData(oTools.Native, ssql4, ref ods2, ref errMsg);
                        if (ods2 != null && ods2.Tables.Count > 0 && ods2.Tables[0].Rows.Count > 0)
                            ExtRevNo = ods2.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                        sLCSUserRev = ExtRevNo;
                        iLcsRevID = iSelLcsRevID;
                    }

                }
                else
                {

                    // Same lookup as above, restricted to rows whose series equals iSelLcsRevID.
                    // If the project query failed and left -1, nothing matches.
                    ssql[0] = string.Format(@"*,IF EXISTS (SELECT 1 FROM DOC_INFO WHERE USER_REV_SERIES_ID IS NOT NULL AND IDOC_ID = {0} AND USER_REV_SERIES_ID = {1} )
                                                SELECT USER_REV_SERIES_ID, USER_REV_NO_INDEX ,USER_REV_NO_VALUE FROM DOC_INFO
                                                WHERE USER_REV_SERIES_ID IS NOT NULL AND 
                                                IDOC_ID = {0} AND USER_REV_SERIES_ID = {1}
                                                ELSE
                                                SELECT TOP 1 USER_REV_SERIES_ID, USER_REV_NO_INDEX ,USER_REV_NO_VALUE FROM DOC_LCS_HISTORY
                                                WHERE  USER_REV_SERIES_ID = {1} AND IDOC_ID = {0} 
                                                ORDER BY INT_USER_REV_NO DESC", iIdocId, iSelLcsRevID);
                    ret = oTools.GetData(oTools.Native, ssql, ref ods1, ref errMsg);


                    if (ods1 == null || ods1.Tables.Count == 0 || ods1.Tables[0].Rows.Count == 0)
                    {
                        // iLcsRevID is assigned after this if/else, and here it ends up as the
                        // project series, because a positive count is only reached through the
                        // project branch.
                        if (iOrderLcsCount > 0)
                        {
                            ssql1[0] = "*, Select EXTERNAL_REV_NO from REV_SERIES_DTL_MSTR where INTERNAL_REV_NO=" + iNewIntRev.ToString() +
                                        " and REV_SERIES_ID=" + iProjRevId.ToString();
                            ret = oTools.GetData(oTools.Native, ssql1, ref ods2, ref errMsg);
                            if (ods2 != null && ods2.Tables.Count > 0 && ods2.Tables[0].Rows.Count > 0)
                                ExtRevNo = ods2.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                            sLCSUserRev = ExtRevNo;
                        }
                        else
                        {

                            //GET REV SERIES FROM LIFE CYCLE

                            ssql1[0] = "*, SELECT STATUS_TYPE,REV_SERIES_ID, USE_EXT_REV_SERIES FROM  LIFECYCLE_STATUS_MASTER  WHERE STATUS_CODE= N'" + oTools.CompileSQL(sLcsCode) + "'";
                            ret = oTools.GetData(oTools.Native, ssql1, ref ods2, ref errMsg);
                            if (ods2 != null && ods2.Tables.Count > 0 && ods2.Tables[0].Rows.Count > 0 && ods2.Tables[0].Rows[0]["REV_SERIES_ID"] != DBNull.Value)
                            {
                                iSelLcsRevID = Convert.ToInt32(ods2.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());
                                ssql2[0] = "*, Select EXTERNAL_REV_NO from REV_SERIES_DTL_MSTR where INTERNAL_REV_NO=" + iNewIntRev.ToString() +
                                            " and REV_SERIES_ID=" + iSelLcsRevID.ToString();
                                ret = oTools.GetData(oTools.Native, ssql2, ref ods3, ref errMsg);
                                if (ods3 != null && ods3.Tables.Count > 0 && ods3.Tables[0].Rows.Count > 0)
                                    ExtRevNo = ods3.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                                sLCSUserRev = ExtRevNo;
                            }
                            else
                            {
                                // With no series anywhere, the reported series is 0 and the label
                                // is empty, and the method still returns 1.
                                iSelLcsRevID = 0;
                                sLCSUserRev = "";
                            }
                        }
                    }
                    else
                    {

                        // As in the other path, the stored index is parsed into iNewIntRev,
                        // defaulting to 0.
                        int.TryParse(ods1.Tables[0].Rows[0]["USER_REV_NO_INDEX"].ToString(), out iNewIntRev);
                        iSelLcsRevID = Convert.ToInt32(ods1.Tables[0].Rows[0]["USER_REV_SERIES_ID"].ToString());
                        ssql2[0] = "*,SELECT COUNT (*) FROM DOC_LCS_HISTORY WHERE IDOC_ID=" + iIdocId.ToString() +
                                  " AND TRANS_ID = " + iTransId.ToString() +
                                   "; SELECT USER_REV_NO_INDEX+1 as NXT_INDEX FROM DOC_LCS_HISTORY WHERE IDOC_ID=" + iIdocId.ToString() +
                                    " AND TRANS_ID = " + iTransId.ToString();
                        ret = oTools.GetData(oTools.Native, ssql2, ref ods3, ref errMsg);

                        // Unlike the other path, only the count is tested here, with no condition
                        // on the transaction id.
                        if (Convert.ToInt32(ods3.Tables[0].Rows[0][0].ToString()) > 1)
                        {
                            iNewIntRev = iNewIntRev;
                        }
                        else
                        {
                            // This variant also matches a third transmittal category besides
                            // Document and AttachedDocument.
                            ssql3[0] = string.Format(@"*, SELECT IDOC_ID FROM TRANS_DOC_DET TDD
                                                INNER JOIN TRANSMITTAL_MST TM ON TDD.TRANS_ID = TM.TRANS_ID 
                                                WHERE TM.TRANS_STATUS > 0 AND (TM.TRANS_CATEGORY =  " + (int)Shared.NucleusEnumerators.TransmittalTemplateMaster.Document + " OR TM.TRANS_CATEGORY = " + (int)Shared.NucleusEnumerators.TransmittalTemplateMaster.AttachedDocument + " OR TM.TRANS_CATEGORY =" + (int)Shared.NucleusEnumerators.TransmittalTemplateMaster.TransToTeamCenter + ") AND IDOC_ID = {0}", iIdocId);

                            ret = oTools.GetData(oTools.Native, ssql3, ref odsTrans, ref errMsg);
                        }
                        // When the second result set has a row, the index moves to the next one: a
                        // stored index 2 becomes 3, and the label of revision 3 is looked up.
                        // Without a row the stored index is kept.
                        if (ods3 != null && ods3.Tables.Count > 1 && ods3.Tables[1].Rows.Count > 0)
                        {
                            int.TryParse(ods3.Tables[1].Rows[0]["NXT_INDEX"].ToString(), out iNewIntRev);
                        }
                        ssql4[0] = "*, Select EXTERNAL_REV_NO from REV_SERIES_DTL_MSTR where INTERNAL_REV_NO=" + iNewIntRev.ToString() +
                                    " and REV_SERIES_ID=" + iSelLcsRevID.ToString();
                        ret = oTools.GetData(oTools.Native, ssql4, ref ods2, ref errMsg);
                        if (ods2 != null && ods2.Tables.Count > 0 && ods2.Tables[0].Rows.Count > 0)
                            ExtRevNo = ods2.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                        sLCSUserRev = ExtRevNo;
                    }
                    // Every outcome of the restricted path writes the chosen series back to the
                    // caller, including 0 when none was found.
                    iLcsRevID = iSelLcsRevID;
                }
                // Sets ret and returns it. Reaching this line is the only way to return 1.
                return ret = 1;

            }
            catch (Exception ex)
            {
                // A failure inside ErrorLog is swallowed so that the method still returns -1.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {

                }
                return ret = -1;
            }
        }

        /// <summary>
        /// Returns 1 when the document is listed in a transmittal with trans_status 0 and 0 when it
        /// is not. Otherwise it returns GetData's own status, or -1 on an exception with rsErr set.
        /// </summary>
        public int CheckDocumetInTransmittal(int iDocId, ref string rsErr)
        {
            int ret = -1;
            string[] ssql = new string[1];
            DataSet ods = new DataSet();
            try
            {
                // The left join acts as an inner join, because the filter on b.idoc_id in the
                // WHERE clause drops unmatched transmittals.
                ssql[0] = "*,select a.trans_id from transmittal_mst a left join trans_doc_det b on a.trans_id=b.trans_id where a.trans_status=0 and b.idoc_id=" + iDocId.ToString();
                ret = oTools.GetData(oTools.Native, ssql, ref ods, ref rsErr);
                if (ret == 1)
                {
                    // If GetData succeeds but returns no tables, ret stays 1 and only rsErr gets
                    // the message text.
                    if (ods != null && ods.Tables.Count > 0)
                    {
                        if (ods.Tables[0].Rows.Count > 0)
                            ret = 1;
                        else
                            ret = 0;
                    }
                    else
                        rsErr = WMsg.MsgManager.GetMessage("M_7238");
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {

                }
            }
            return ret;
        }
        /// <summary>
        /// iProj is written only when a DP_LEVEL_DOC row exists for the genealogy key, so otherwise
        /// the caller's value stays. A non-numeric value sets it to 0 through TryParse.
        /// </summary>
        public void CheckProjectMandatory(ref int iProj, int iGenoKey)
        {
            string[] ssql = new string[1];
            string err = "";
            int ret = -1;
            DataSet ods = new DataSet();
            try
            {

                ssql[0] = "*,SELECT  PROJ_MANDATORY FROM DP_LEVEL_DOC WHERE GENO_KEY =" + iGenoKey.ToString();
                ret = oTools.GetData(oTools.Native, ssql, ref ods, ref err);
                // Only a return of exactly -1 is treated as failure here.
                if (ret == -1) throw new Exception("Data cannot be populated");
                if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(ods.Tables[0].Rows[0]["PROJ_MANDATORY"].ToString(), out iProj);
                }
            }
            catch (Exception ex)
            {
                // The error text stays local: this method has no status or error output, so
                // failures are visible only in the log.
                err = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {

                }
            }
        }
        // fetch the link types, the default revision series, the level settings and the WBS sheet details

        public void Get_Link_Revisionseries_TransmittalNeeded(ref DataSet oDsLinkRevTrans, int OrderId = -1)
        {
            // No status is returned, so callers must check how many tables arrived in the dataset.
            int ret = -1;
            // The four statements go to GetData in one call, and their results fill the caller's
            // dataset as tables in this order.
            string[] ssql = new string[4];
            string err = string.Empty;

            StringBuilder sb = new StringBuilder();
            try
            {
                // The order id is written as an N'' string literal and compared with ORDER_ID.
                // With the default -1 no order usually matches, and the ELSE branch returns all
                // globally allowed link types.
                sb.Append("*, IF EXISTS(SELECT * FROM ORDER_MASTER WHERE ORDER_ID =  N'" + OrderId.ToString() + "') ");
                sb.Append(" BEGIN ");
                sb.Append(" SELECT  ");
                sb.Append(" DLT.LINK_TYPE_ID,  ");
                sb.Append(" DLT.EXTENSION,  ");
                sb.Append(" DLT.ASSOCIATED_APPLICATION,  ");
                sb.Append(" DLT.FILE_TYPE,  ");
                sb.Append(" DLT.FETCH_MODE,  ");
                sb.Append(" DLT.CONSIDER_DEPENDENT,  ");
                sb.Append(" ODLT.ALLOW_LINKING, ");
                sb.Append(" ODLT.IS_XREF_MANDATORY");
                sb.Append(" FROM  ");
                sb.Append(" DOC_LINK_TYPES DLT  ");
                sb.Append(" INNER JOIN ORDER_DOC_LINK_TYPES ODLT  ");
                sb.Append(" ON DLT.LINK_TYPE_ID = ODLT.LINK_TYPE_ID ");
                // For a known order, only link types that the order itself allows are returned,
                // together with the order's XREF setting.
                sb.Append(" WHERE ORDER_ID =  N'" + OrderId.ToString() + "' ");
                sb.Append(" AND ODLT.ALLOW_LINKING = 1");
                sb.Append(" END ");
                sb.Append(" ELSE ");
                sb.Append(" BEGIN ");
                sb.Append(" SELECT * FROM DOC_LINK_TYPES ");
                sb.Append(" WHERE ALLOW_LINKING = 1");
                sb.Append(" END ");
              
                ssql[0] = sb.ToString();
                // Lists every revision of the default series configured in CONFIG_DOC. A null
                // setting becomes 0 through isnull.
                ssql[1] = "*, SELECT REV_SERIES_HDR_MST.REV_SERIES_ID, REV_SERIES_HDR_MST.DESCR, REV_SERIES_DTL_MSTR.INTERNAL_REV_NO, REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO " +
                          "FROM REV_SERIES_DTL_MSTR,REV_SERIES_HDR_MST " +
                          "WHERE REV_SERIES_DTL_MSTR.REV_SERIES_ID= (SELECT isnull(REV_SERIES_ID,0)  AS ICOUNT FROM CONFIG_DOC) " +
                          "AND  REV_SERIES_HDR_MST.REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID";
                ssql[2] = "*,SELECT GENO_KEY,PROJ_MANDATORY,TRANSMITTAL_NEEDED FROM DP_LEVEL_DOC";
              
                // Only WBS rows with a non-empty sheet number are returned, sorted by WBS name.
                ssql[3] = "*,SELECT TASK_ID, TASK_NAME,DOC_NO, WBS_NAME,SHEET_NO " +
                          "FROM WBS_DETAILS WD  INNER JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID  " +
                          "WHERE  SHEET_NO <> '' " +
                          "ORDER BY WBS_NAME";
             
               ret = oTools.GetData(oTools.Native, ssql, ref oDsLinkRevTrans, ref err);
                // Any status other than 1 is logged through the catch block, and the method
                // returns normally.
                if (ret != 1) throw new Exception(err);
            }
            catch (Exception ex)
            {
                
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {

                }
            }

        }
        /// <summary>
        /// To fetch the Document Revisionseries from config
        /// </summary>
        /// <param name="oDsRev"></param>
        /// <returns></returns>
        public int DefaultRevisionSeries(ref DataSet oDsRev)
        {
            string[] ssql = new string[1];
            string err = string.Empty;
            int ret = -1;
            // Only the REVSERIESID detail is requested from the gateway.
            List<Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails> lstDetails = null;
            Nucleus_GateWay.cDocument oDoc = null;
            try
            {
                string ErrorMsg = string.Empty;
                lstDetails = new List<Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails>();
                oDoc = new Nucleus_GateWay.cDocument(ref oTools);
                // The caller's dataset is replaced before the call, so its old contents are
                // dropped even when the call fails.
                oDsRev = new DataSet();

                lstDetails.Add(Shared.NucleusEnumerators.Document.DocumentRevisionSeriesDetails.REVSERIESID);

                if (oDoc.GetDocumentRevisionSeries(lstDetails, ref oDsRev, ref ErrorMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Done)
                {
                    
                    throw new Exception(ErrorMsg);
                }
                // ret becomes 1 before the alias column is added, so an exception while adding it
                // still reaches the catch block with ret at 1.
                ret = 1;

                if (oDsRev != null && oDsRev.Tables.Count > 0 && oDsRev.Tables[0].Columns.Contains("REV_SERIES_ID") && !oDsRev.Tables[0].Columns.Contains("REVISION_SERIES_ID"))
                {
                    // Adds REVISION_SERIES_ID as an expression column computed from REV_SERIES_ID,
                    // so code reading either name gets the same value. It is skipped when the
                    // column already exists.
                    oDsRev.Tables[0].Columns.Add("REVISION_SERIES_ID", typeof(int), "REV_SERIES_ID");
                }
                return ret;



            }

            catch (Exception ex)
            {
               
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {

                }
                return ret;
            }
        }

        // Resolves the parent correspondence details to add a document as a reply

        private int AddasReply(string sParentDocNo, ref int iParentCorMailId, ref int iGroupCorMailId, ref string sGroupCaption, ref int iObject_Type, ref int iOrderId, ref int iTaskId, ref string rEsrr)
        {
            int ret = -1;
            int iResult = -1;
            string[] ssql = null;
            DataSet ods = new DataSet();
            DataSet odsResult = new DataSet();
            DataSet odsWbs = new DataSet();
            int iIdocId = 0;
            int iObjectId = -1;
            int iProjId = -1;
            int iMailDir = -1;
            int iCorrId = -1;
            int iParentCorrId = -1;
            int iGenoKey = 0;
            string sCaption = "";

            string sEsrr = string.Empty;

            try
            {
                // sEsrr first carries the parent document number into the query, then serves as
                // GetData's error output. So after a failed call it holds error text, and rEsrr is
                // not written.
                sEsrr = sParentDocNo;



                //Getting the Parent Corr mail

                ssql = new string[1];
                // Only the first row is read, after ordering by the correspondence detail's
                // CORR_ID.
                ssql[0] = "*,SELECT  DOC_INFO.IDOC_ID,DOC_CORRESPONDENCE.CORR_ID,DOC_CORRESPONDENCE_DET.GROUP_CORR_ID,DOC_CORRESPONDENCE_DET.PARENT_CORR_ID, " +
                            "DOC_CORRESPONDENCE_DET.OBJECT_TYPE,DOC_CORRESPONDENCE_DET.GROUP_CAPTION,DOC_CORRESPONDENCE_DET.OBJECT_ID,DOC_CORRESPONDENCE.MAIL_DIRECTION,DOC_INFO.GENO_KEY " +
                            "FROM DOC_CORRESPONDENCE LEFT JOIN DOC_CORRESPONDENCE_DET ON DOC_CORRESPONDENCE_DET.CORR_ID =DOC_CORRESPONDENCE.CORR_ID " +
                            "INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID = DOC_CORRESPONDENCE.IDOC_ID " +
                            "WHERE DOC_INFO.DOC_NO  = N'" + oTools.CompileSQL(sEsrr) + "' ORDER BY DOC_CORRESPONDENCE_DET.CORR_ID";

                ret = oTools.GetData(oTools.Native, ssql, ref ods, ref sEsrr);
                if (ret != 1)
                {

                    return iResult;
                }
                ssql = null;

                if (ods != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
                {
                    // Each column is converted only when its text is not empty, so a DBNull leaves
                    // the local default: -1, 0, an empty string, or the caller's value for
                    // iObject_Type.
                    if (ods.Tables[0].Rows[0]["CORR_ID"].ToString() != string.Empty)
                    {
                        iCorrId = Convert.ToInt32(ods.Tables[0].Rows[0]["CORR_ID"].ToString());
                    }
                    if (ods.Tables[0].Rows[0]["GROUP_CORR_ID"].ToString() != string.Empty)
                    {
                        // GROUP_CORR_ID is read into iParentCorrId, which later becomes
                        // iGroupCorMailId.
                        iParentCorrId = Convert.ToInt32(ods.Tables[0].Rows[0]["GROUP_CORR_ID"].ToString());

                    }
                    if (ods.Tables[0].Rows[0]["MAIL_DIRECTION"].ToString() != string.Empty)
                    {
                        iMailDir = Convert.ToInt32(ods.Tables[0].Rows[0]["MAIL_DIRECTION"].ToString());
                    }
                    if (ods.Tables[0].Rows[0]["GROUP_CAPTION"].ToString() != string.Empty)
                    {
                        sCaption = ods.Tables[0].Rows[0]["GROUP_CAPTION"].ToString();
                    }
                    if (ods.Tables[0].Rows[0]["GENO_KEY"].ToString() != string.Empty)
                    {
                        iGenoKey = Convert.ToInt32(ods.Tables[0].Rows[0]["GENO_KEY"].ToString());
                    }
                    if (ods.Tables[0].Rows[0]["OBJECT_TYPE"].ToString() != string.Empty)
                    {
                        iObject_Type = Convert.ToInt32(ods.Tables[0].Rows[0]["OBJECT_TYPE"].ToString());
                    }
                    if (ods.Tables[0].Rows[0]["OBJECT_ID"].ToString() != string.Empty)
                    {
                        iObjectId = Convert.ToInt32(ods.Tables[0].Rows[0]["OBJECT_ID"].ToString());
                    }
                    if (ods.Tables[0].Rows[0]["IDOC_ID"].ToString() != string.Empty)
                    {
                        iIdocId = Convert.ToInt32(ods.Tables[0].Rows[0]["IDOC_ID"].ToString());
                    }

                    // For object type 1 the object id is a WBS task id, and the owning order is
                    // found through WBS_HEADER.
                    if (iObjectId != -1 && iObject_Type == 1)
                    {
                        ssql = new string[1];
                        ssql[0] = "*,SELECT ORDER_ID FROM WBS_HEADER INNER JOIN WBS_DETAILS ON WBS_HEADER.WBS_ID = WBS_DETAILS.WBS_ID " +
                                    " WHERE WBS_DETAILS.TASK_ID =" + iObjectId.ToString();


                        ret = oTools.GetData(oTools.Native, ssql, ref odsWbs, ref sEsrr);
                        if (ret != 1)
                        {

                            return iResult;
                        }

                        if (odsWbs != null && odsWbs.Tables.Count > 0 && odsWbs.Tables[0].Rows.Count > 0)
                        {
                            // ToString never returns null here, so the empty-string test is what
                            // decides.
                            if (odsWbs.Tables[0].Rows[0]["ORDER_ID"].ToString() != null && odsWbs.Tables[0].Rows[0]["ORDER_ID"].ToString() != string.Empty)
                            {
                                iProjId = Convert.ToInt32(odsWbs.Tables[0].Rows[0]["ORDER_ID"].ToString());

                            }
                        }
                    }
                }
                else
                {
                    // No correspondence matches the document number, so the message is returned
                    // through rEsrr with -1.
                    rEsrr = "This correspondence reference number does not exist in Wrench";
                    return iResult;
                }


                iParentCorMailId = iCorrId;
                iGroupCorMailId = iParentCorrId;
                sGroupCaption = sCaption;
                // Type 5 uses the object id as the order. Type 1 sets the task to the object id
                // and the order to the WBS order (-1 if none was found). Any other type uses the
                // object id as the order. For example, type 1 with object 40 under order 9 gives
                // iTaskId 40 and iOrderId 9.
                if (iObject_Type == 5)
                {
                    iOrderId = iObjectId;

                }
                else if (iObject_Type == 1)
                {
                    iTaskId = iObjectId;
                    iOrderId = iProjId;
                }
                else
                {
                    iOrderId = iObjectId;
                }
                iResult = 1;
                return iResult;

            }
            catch (Exception ex)
            {
                // Exceptions here only set rEsrr and are not passed to ErrorLog.
                rEsrr = ex.Message;
                return iResult;
            }
        }
       /// <summary>
        /// Used to Delete the document from the local folder after creation into Wrench
        /// If required with some options to System Admin
        /// </summary>
        /// <param name="sFileName"></param>
       /// <returns></returns>
        private string DeleteLocalFile_OnDocAdd(string sFileName)
        {
            DataSet ds = null;
            DataTable dt = null;
            string[] ssql = new string[1];
            int ret = -1;
            string errMsg = string.Empty;
            // The user's settings are read by oTools.LoginName. This call sits outside the try, so
            // an exception from GetData reaches the caller.
            ssql[0] = "*,SELECT ON_ADDING_DELETE_LOCAL_FILE,LOCAL_FILE_DELETION,DEFAULT_CHECK_OUT_PATH FROM USER_MSTR WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
            ret = oTools.GetData(oTools.Native, ssql, ref ds, ref errMsg);
            try
            {
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // DefaultView.ToTable copies the first table, in the view's current row order,
                    // before it is read.
                    dt = ds.Tables[0].DefaultView.ToTable();

                    if (dt != null && dt.Rows.Count > 0)
                    {
                        // Only ON_ADDING_DELETE_LOCAL_FILE is checked. A null value converts from
                        // an empty string and throws, which ends in the outer catch and returns
                        // that message.
                        if (Convert.ToInt32(dt.Rows[0]["ON_ADDING_DELETE_LOCAL_FILE"].ToString()) == 1 && sFileName != "")
                        {
                            try
                            {
                                File.Delete(sFileName);
                                // The success text starts with a comma, so the caller can append
                                // it to its own message.
                                return ",local copy of the document " + Path.GetFileName(sFileName) + " deleted successfully.";
                            }
                            catch (Exception ex)
                            {
                                try
                                {
                                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                                }
                                catch
                                {

                                }
                                return ex.Message.ToString();
                            }
                        }
                    }
                }
                // An empty string means no deletion was configured, the file name was empty, or no
                // settings row exists.
                return string.Empty;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {

                }
                return ex.Message.ToString();
            }
        }

        /// <summary>
        /// To update title block
        /// </summary>
        /// <param name="iDocID"></param>
        /// <param name="sMapping"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int UpdateTitleBlock(int iDocID, ref bool sMapping, ref string rsErr, bool bFromAddDoc = false)
        {
            bool DocumentExist = false;
            DataSet DSet = new DataSet();
            string[] ssql = new string[1];
            string filename = string.Empty;
            string orifilename = string.Empty;
            int fileId = -1;
            int retVal = -1;
            int iGenoKey = 0;
           
            // Used only to read the genealogy key after synchronizing.
            WBizLogics.cDocument cDoc = new WBizLogics.cDocument();
            try
            {
                if (IsDocumentExists(iDocID, ref DocumentExist, ref rsErr) < 1) throw new Exception("Failed to update template." + rsErr);
                if (!DocumentExist)
                    throw new Exception(oTools.GetMessage("Failed to update template. Selected document seems to be deleted from 'WRENCH'", 700059, true));

                if (Get_DocumentDetails(iDocID, ref DSet, ref rsErr) < 1) throw new Exception("Failed to update template." + rsErr);

                // The update runs only when COUT_BY is blank, that is, when nobody has the
                // document checked out. Otherwise it throws.
                if (DSet.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Equals(string.Empty))
                {
                    if(DSet.Tables [0].Rows[0]["FILE_ID"].ToString() != string.Empty)
                         fileId = Convert.ToInt32(DSet.Tables[0].Rows[0]["FILE_ID"].ToString());
                    orifilename = DSet.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                    // The stored original name is cleaned with
                    // oTools.RemoveIllegalCharacters_In_FileNames and then appended to the system
                    // temp folder. For example, a temp path "C:\Temp" and the name "A1.dwg" give
                    // "C:\Temp\A1.dwg".
                    orifilename = oTools.RemoveIllegalCharacters_In_FileNames(orifilename);
                    filename = System.IO.Path.GetTempPath();

                    if (!filename[filename.Length - 1].ToString().Equals("\\"))
                    {
                        filename += "\\";
                    }
                    filename += orifilename;

                    Utilities.DocumentTools ODocTools = new Utilities.DocumentTools(ref oTools);
                    FileManager.FileManager ObjFMgr = new FileManager.FileManager(ref oTools);
                    if (fileId != -1 )
                    {
                        // Under the plugin flag, a .MSG name is first passed by ref to
                        // CopyFileToSystemTempMSGFolder with the OUTLOOK_TEMP2 folder, which can
                        // change the path used for the copy.
                        if (bCalledFromOutlookPlugin)
                        {
                            if (System.IO.Path.GetExtension(filename).ToUpper().Equals(".MSG"))
                            {
                                CopyFileToSystemTempMSGFolder(ref filename, System.IO.Path.GetFileName(filename), "OUTLOOK_TEMP2", ref rsErr);
                            }
                        }
                        // Copies the stored file fileId to the local path. -1 means failure and
                        // leads to the throw in the else branch.
                        retVal = ObjFMgr.Copy(fileId, filename, ref rsErr);
                        if (retVal != -1)
                        {

                            DataSet DsError = new DataSet();
                            // The bulk-update flag and the attached-file-from-disk value of this
                            // instance are handed over before synchronizing, because the
                            // synchronizing happens on a separate Utilities.DocumentTools object.
                            ODocTools.FromBulkUpdate = iFromBulkUpdate;
                            ODocTools.AttFileFromDisk = sAttFileFromDisk;
                            // Writes the document's properties into the local copy. Any status
                            // other than 1 aborts before anything is overwritten.
                            retVal = ODocTools.Synchronize_With_DocumentTemplate(iDocID, filename, true, "UPDATE_TITILE_BLOCK", DsError, ref sMapping, ref rsErr,bFromAddDoc);
                            if (retVal != 1)
                            {
                                throw new Exception("Failed to update template." + rsErr);
                            }
                           
                            try
                            {
                                // A successful lookup stores the genealogy key in the shared
                                // oTools.GenoKey. A failed lookup is only logged and does not stop
                                // the overwrite.
                                if (cDoc.GetGenoKey(Shared.Enumerators.FileIdentifier.Document, iDocID, ref iGenoKey, ref rsErr) == WBizLogics.CEnum.ReturnCodes.Done)
                                {
                                    oTools.GenoKey = iGenoKey;
                                }
                            }
                            catch(Exception ex)
                            {
                                 try
                                {
                                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                                }
                                catch
                                {

                                }
                            }
                            // A .MSG file is copied again through the OUTLOOK_TEMP3 folder, and
                            // that resulting path is what overwrites the stored file. Other files
                            // overwrite it directly from the temp path.
                            if (System.IO.Path.GetExtension(filename).ToUpper().Equals(".MSG"))
                            {
                                string sFP = string.Empty;
                                sFP = filename;
                                CopyFileToSystemTempMSGFolder(ref sFP, System.IO.Path.GetFileName(filename), "OUTLOOK_TEMP3", ref rsErr);
                                if (ObjFMgr.Overwrite(fileId, sFP, ref rsErr) < 1) throw new Exception(rsErr);                              

                            }
                            else
                            {
                                if (ObjFMgr.Overwrite(fileId, filename, ref rsErr) < 1) throw new Exception(rsErr);                              

                            }

                        }
                        else throw new Exception("Failed to update template." + rsErr);
                    }
                }
                else
                {
                    throw new Exception("Failed to Update Template. Selected document is already Checked out.");
                }
                return 1;

            }
            catch (Exception ex)
            {
                // Every failure, including a document that is checked out, comes back as -1 with
                // the exception message in rsErr.
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {

                }
                return -1;
            }
        }

        /// <summary>
        /// Runs one PostgreSQL statement with its values as parameters (@p0, @p1 ...) and returns
        /// its rows, or executes it when roDs is not wanted. Returns 1, or -1 with the error.
        /// </summary>
        private int RunSql(string sSql, ref DataSet roDs, ref string rsErr, params object[] aoValues)
        {
            try
            {
                // Each call opens its own connection from oTools.ConnectionString, and both it and
                // the command are disposed when the block ends.
                using (Npgsql.NpgsqlConnection oConn = new Npgsql.NpgsqlConnection(oTools.ConnectionString))
                using (Npgsql.NpgsqlCommand oCmd = new Npgsql.NpgsqlCommand(sSql, oConn))
                {
                    // Values bind by position as p0, p1 and so on, and null becomes DBNull. For
                    // example, values (5, "X") make @p0 = 5 and @p1 = 'X'.
                    for (int i = 0; i < aoValues.Length; i++)
                        oCmd.Parameters.Add(new Npgsql.NpgsqlParameter("p" + i.ToString(), aoValues[i] ?? DBNull.Value));
                    oConn.Open();
                    // A null dataset is created. An existing one keeps its tables, and each result
                    // is appended as a new table.
                    if (roDs == null) roDs = new DataSet();
                    // Names follow the DataSet default: "Table" for the first table, then the
                    // current count. With two tables already present, the new one is "Table2".
                    DataTable oDt = new DataTable("Table" + (roDs.Tables.Count == 0 ? "" : roDs.Tables.Count.ToString()));
                    using (Npgsql.NpgsqlDataAdapter oDa = new Npgsql.NpgsqlDataAdapter(oCmd)) oDa.Fill(oDt);
                    // PostgreSQL folds unquoted identifiers to lower case, so column names are
                    // upper-cased here to let callers index columns such as "DOC_NO".
                    foreach (DataColumn oCol in oDt.Columns) oCol.ColumnName = oCol.ColumnName.ToUpperInvariant();
                    roDs.Tables.Add(oDt);
                }
                return 1;
            }
            catch (Exception ex)
            {
                // On failure no table is added, but a dataset created above stays assigned to
                // roDs.
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Throws with rsErr when the query fails. Returns the first column of the first row, or
        /// null when there are no rows or columns. A DBNull value is returned as is.
        /// </summary>
        private object RunScalar(string sSql, ref string rsErr, params object[] aoValues)
        {
            DataSet oDs = null;
            if (RunSql(sSql, ref oDs, ref rsErr, aoValues) != 1) throw new Exception(rsErr);
            return oDs.Tables[0].Rows.Count > 0 && oDs.Tables[0].Columns.Count > 0 ? oDs.Tables[0].Rows[0][0] : null;
        }

        /// <summary>
        /// Fills roDs with the revisions of series iRevSeriesId in order of INTERNAL_REV_NO.
        /// 1 = success, -1 = failure.
        /// </summary>
        public int GetRevisionSeriesDetailsForDocument(int iRevSeriesId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // The caller's dataset is replaced, so the result is always the first table, named
                // "Table".
                roDs = new DataSet();
                // REV_SERIES_ID is selected twice, once as REVISION_SERIES_ID, so callers using
                // either name work. The left join keeps detail rows that have no header, and DESCR
                // is then null.
                if (RunSql("SELECT D.REV_SERIES_ID AS REVISION_SERIES_ID, D.REV_SERIES_ID, D.INTERNAL_REV_NO, D.EXTERNAL_REV_NO, D.EXTERNAL_REV_NO_MINOR, H.DESCR " +
                           "FROM REV_SERIES_DTL_MSTR D LEFT JOIN REV_SERIES_HDR_MST H ON H.REV_SERIES_ID = D.REV_SERIES_ID " +
                           "WHERE D.REV_SERIES_ID = @p0 ORDER BY D.INTERNAL_REV_NO", ref roDs, ref rsErr, iRevSeriesId) != 1)
                    throw new Exception(rsErr);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                // ErrorLog is not wrapped here, so an exception while logging reaches the caller.
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }

        /// <summary>
        /// The revision series of genealogy iGenoKey (DP_LEVEL_DOC) in riRevSeriesId and its
        /// revisions in roDs. 1 = success, -1 = failure.
        /// </summary>
        public int GetGenealogyRevisionSeries(int iGenoKey, ref int riRevSeriesId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                object oVal = RunScalar("SELECT REVISION_SERIES_ID FROM DP_LEVEL_DOC WHERE GENO_KEY = @p0", ref rsErr, iGenoKey);
                // A missing row or a null setting gives -1. The detail query then still runs with
                // -1, finds nothing, and returns 1 with an empty table.
                riRevSeriesId = oVal == null || oVal == DBNull.Value ? -1 : Convert.ToInt32(oVal);
                return GetRevisionSeriesDetailsForDocument(riRevSeriesId, ref roDs, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }

        /// <summary>
        /// Next free sequence for document numbers that start with sDocNoPrefix (e.g. "ORD1-ISC-"):
        /// one more than the highest number already used after the prefix.
        /// </summary>
        public int CheckDocNumberAvailability(int iDocId, string sDocNoPrefix, ref int riNextSeq, ref string rsErr)
        {
            DataSet oDs = null;
            try
            {
                // % and _ in the prefix are escaped with a backslash, PostgreSQL's default LIKE
                // escape, so they match literally. % is then appended to match any suffix. The
                // document iDocId itself is excluded.
                if (RunSql("SELECT DOC_NO FROM DOC_INFO WHERE DOC_NO LIKE @p0 AND IDOC_ID <> @p1", ref oDs, ref rsErr, sDocNoPrefix.Replace("%", "\\%").Replace("_", "\\_") + "%", iDocId) != 1)
                    throw new Exception(rsErr);
                int iMax = 0, iSeq = 0;
                foreach (DataRow oDr in oDs.Tables[0].Rows)
                    if (int.TryParse(oDr["DOC_NO"].ToString().Substring(sDocNoPrefix.Length), out iSeq) && iSeq > iMax) iMax = iSeq;
                // With no matching numbers the maximum stays 0, so the next sequence is 1.
                riNextSeq = iMax + 1;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }

        /// <summary>
        /// The genealogy that client comments on documents of genealogy iGenoKey take
        /// (DP_LEVEL_DOC.DEF_GENO_KEY_COMMENT, else CONFIG_DOC's); -1 when there is none.
        /// </summary>
        public void GetClientCommentGenealogy(int iGenoKey, ref int riGenoOrderKey)
        {
            // NULLIF turns an empty level setting into null, so COALESCE falls back to the first
            // CONFIG_DOC row.
            riGenoOrderKey = GetCommentGenealogy("SELECT COALESCE(NULLIF((SELECT DEF_GENO_KEY_COMMENT FROM DP_LEVEL_DOC WHERE GENO_KEY = @p0), ''), " +
                                                 "(SELECT DEF_GENO_KEY_COMMENT FROM CONFIG_DOC LIMIT 1))", iGenoKey);
        }

        /// <summary>
        /// The genealogy that squad check comments take (CONFIG_DOC.DEF_GENO_KEY_SQUAD_CHECK_COMMENT);
        /// -1 when there is none.
        /// </summary>
        public void GetSquadCheckCommGenealogy(int iGenoKey, ref int riGenoOrderKey)
        {
            // @p0 = @p0 binds the shared helper's single parameter without filtering anything, so
            // iGenoKey does not change the result.
            riGenoOrderKey = GetCommentGenealogy("SELECT DEF_GENO_KEY_SQUAD_CHECK_COMMENT FROM CONFIG_DOC WHERE @p0 = @p0 LIMIT 1", iGenoKey);
        }

        /// <summary>
        /// Returns the genealogy key when the scalar parses as a positive integer. Returns -1 for
        /// null, non-numeric or non-positive values, and after logging a failed query.
        /// </summary>
        private int GetCommentGenealogy(string sSql, int iGenoKey)
        {
            string sErr = string.Empty;
            int iGeno = -1;
            try
            {
                object oVal = RunScalar(sSql, ref sErr, iGenoKey);
                return oVal != null && int.TryParse(oVal.ToString(), out iGeno) && iGeno > 0 ? iGeno : -1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }

        /// <summary>
        /// The document a client comment refers to: the document of project sOrderNo whose client
        /// document number is sClientRefNo. Its number and description are returned with the
        /// project id. 1 = found, -1 = not found or failure.
        /// </summary>
        public int GetClientCommentDocNo(string sClientRefNo, string sOrderNo, ref int riOrderId, ref string rsDocNo, ref string rsDocDescr, ref string rsErr)
        {
            DataSet oDs = null;
            try
            {
                // When several documents share the client number in the project, the newest one
                // (the highest IDOC_ID) is taken.
                if (RunSql("SELECT D.DOC_NO, D.DOC_DESCRIPTION, O.ORDER_ID FROM DOC_INFO D INNER JOIN ORDER_MASTER O ON O.ORDER_ID = D.ORDER_ID " +
                           "WHERE D.CLIENT_DOC_NO = @p0 AND O.ORDER_NO = @p1 ORDER BY D.IDOC_ID DESC LIMIT 1", ref oDs, ref rsErr, sClientRefNo, sOrderNo) != 1)
                    throw new Exception(rsErr);
                // The not-found message names both inputs, and the outputs stay as the caller
                // passed them.
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    rsErr = "No document with client number '" + sClientRefNo + "' exists in project '" + sOrderNo + "'.";
                    return -1;
                }
                rsDocNo = oDs.Tables[0].Rows[0]["DOC_NO"].ToString();
                rsDocDescr = oDs.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
                // ORDER_ID comes from the inner join on ORDER_MASTER.
                riOrderId = Convert.ToInt32(oDs.Tables[0].Rows[0]["ORDER_ID"]);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }

        /// <summary>
        /// The key of a personal-folder property given by its description: the genealogy, the
        /// project, the origin (of origin type iCode) or the workflow team. rsPropValInt stays
        /// empty when nothing matches.
        /// </summary>
        public int GetPropertyKeyValue(string sPropertyName, ref string rsPropValDesc, ref string rsPropValInt, ref string rsKeyInfo, int iCode)
        {
            string sErr = string.Empty;
            object oVal = null;
            try
            {
                // Matching is exact and case-sensitive. An unknown property name runs no query,
                // returns 1, and leaves rsPropValInt empty.
                switch (sPropertyName)
                {
                    case "GENEALOGY_STRING":
                        oVal = RunScalar("SELECT GENO_KEY FROM GENEALOGY WHERE GENEALOGY_STRING = @p0 ORDER BY GENO_KEY LIMIT 1", ref sErr, rsPropValDesc);
                        break;
                    case "ORDER_NO":
                        oVal = RunScalar("SELECT ORDER_ID FROM ORDER_MASTER WHERE ORDER_NO = @p0 LIMIT 1", ref sErr, rsPropValDesc);
                        break;
                    case "DOC_STATUS":
                    // DOC_STATUS and ORIGIN_NAME share the origin lookup.
                    case "ORIGIN_NAME":
                        // A negative iCode drops the origin-type filter. Otherwise iCode is
                        // compared as text with ORIGIN. For example, iCode -1 matches an origin of
                        // that name in any type.
                        oVal = RunScalar("SELECT ORIGIN_CODE FROM ORIGIN WHERE ORIGIN_NAME = @p0 AND (@p1 < 0 OR ORIGIN = @p1::text) LIMIT 1", ref sErr, rsPropValDesc, iCode);
                        break;
                    case "WF_TEAM_NAME":
                        oVal = RunScalar("SELECT WF_TEAM_ID FROM WF_TEAM_MST WHERE WF_TEAM_NAME = @p0 LIMIT 1", ref sErr, rsPropValDesc);
                        break;
                }
                // A null or DBNull result becomes an empty string.
                rsPropValInt = oVal == null || oVal == DBNull.Value ? string.Empty : oVal.ToString();
                rsKeyInfo = sPropertyName;
                return 1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                // On failure rsPropValInt and rsKeyInfo are not written. The error goes only to
                // the log, because this method has no error output.
                return -1;
            }
        }
    }

}
