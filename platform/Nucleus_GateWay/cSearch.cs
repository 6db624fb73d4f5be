/*
 * Builds one SQL query for a document search and runs it. ObjectSearch turns each criteria row
 * into a WHERE clause through AddCriteria and Criterion, collecting the values into a parameter
 * list whose position gives each placeholder its number. It then adds keyword clauses, the
 * caller's condition, ordering and paging. ObjectSearchAsync runs the same search on a background
 * thread and hands the result to the search window held by oTools.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Shared;

namespace Nucleus_GateWay
{
    // Document search over DOCDETAILS_VIEW: the criteria rows of the search schema (field, operator, value), custom properties and a condition.
    public class cSearch : GwBase
    {
        public cSearch(ref Tools oApp) : base(oApp, "cSearch") { }

        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaSearch(ref DataSet roDs, NucleusEnumerators.Search.SearchableObject eObject, ref string rsErr) { return Schema("GetSchemaSearch", ref roDs, ref rsErr); }

        // 0 is, 1 starts with, 2 greater, 3 less, 4 from, 5 to, 6 is not, 7 ends with, 8 contains, 9 is empty.
        private static string Criterion(string sCol, string sType, int iOperator, string sParam)
        {
            // Text operators cast the column to text and use ILIKE, so they match numbers and
            // dates by their text and ignore case; range operators instead cast the parameter to
            // the column's type. For example, column DV.DOC_NO, operator 8 and @p0 give
            // "CAST(DV.DOC_NO AS text) ILIKE '%' || @p0 || '%'".
            string sText = "CAST(" + sCol + " AS text)";
            string sTyped = "CAST(" + sParam + " AS " + sType + ")";
            switch (iOperator)
            {
                case 1: return sText + " ILIKE " + sParam + " || '%'";
                case 2: return sCol + " > " + sTyped;
                case 3: return sCol + " < " + sTyped;
                case 4: return sCol + " >= " + sTyped;
                case 5: return sCol + " <= " + sTyped;
                // IS DISTINCT FROM also matches rows whose column is null, which a plain <> would
                // leave out.
                case 6: return sText + " IS DISTINCT FROM " + sParam;
                case 7: return sText + " ILIKE '%' || " + sParam;
                case 8: return sText + " ILIKE '%' || " + sParam + " || '%'";
                // Ignores the parameter, although AddCriteria still adds a value for it, which
                // keeps the numbering of later parameters in step.
                case 9: return "COALESCE(" + sText + ", '') = ''";
                // Operator 0 and any unknown operator compare the text without regard to case.
                default: return "lower(" + sText + ") = lower(" + sParam + ")";
            }
        }

        private static void AddCriteria(DataSet oDs, string sTable, string sAlias, Dictionary<string, string> dCols, List<string> lWhere, List<object> lValues)
        {
            if (!oDs.Tables.Contains(sTable)) return;
            foreach (DataRow oDr in oDs.Tables[sTable].Rows)
            {
                // A qualified name keeps only the part after its last dot, e.g. "dv.doc_no"
                // becomes DOC_NO.
                string sField = GwData.Text(oDr, "FIELD_NAME").ToUpperInvariant();
                if (sField.Contains(".")) sField = sField.Substring(sField.LastIndexOf('.') + 1);
                // Only names found among the table's columns reach the SQL text; other criteria
                // are dropped without an error.
                if (!dCols.ContainsKey(sField)) continue;
                string sValue = GwData.Text(oDr, "FIELD_VALUE");
                // The value is taken from the first of FIELD_VALUE, INTERNAL_VALUE and VALUE that
                // is not empty.
                if (sValue.Length == 0) sValue = GwData.Text(oDr, "INTERNAL_VALUE");
                if (sValue.Length == 0) sValue = GwData.Text(oDr, "VALUE");
                // The placeholder number is the count of values so far, so numbering runs on
                // across both criteria tables and the keywords: the third value added anywhere is
                // @p2.
                lWhere.Add(Criterion(sAlias + "." + sField, dCols[sField], GwData.Int(oDr, "OPERATOR"), "@p" + lValues.Count));
                lValues.Add(sValue);
            }
        }

        // The documents found (Tables[0]); INPUT_MAIN's PAGE_NUMBER and ROW_COUNT page them.
        public NucleusEnumerators.ReturnCode_Nucleus ObjectSearch(ref DataSet roDsInput, NucleusEnumerators.Search.SearchableObject eObject, NucleusEnumerators.Search.SearchResultMode eMode, string sCondition, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                Dictionary<string, string> dView = oData.Columns("DOCDETAILS_VIEW");
                Dictionary<string, string> dCustom = oData.Columns("CUSTOM_DOC_CHAR_DETAILS");
                List<string> lWhere = new List<string>();
                List<object> lValues = new List<object>();
                if (roDsInput != null)
                {
                    AddCriteria(roDsInput, "INPUT_CRITERIA_DETAILS", "DV", dView, lWhere, lValues);
                    AddCriteria(roDsInput, "INPUT_CUST_CRITERIA_DETAILS", "CC", dCustom, lWhere, lValues);
                    if (roDsInput.Tables.Contains("INPUT_KEYWORD_SERACH_CRITERIA_DETAILS"))
                        foreach (DataRow oDr in roDsInput.Tables["INPUT_KEYWORD_SERACH_CRITERIA_DETAILS"].Rows)
                        {
                            string sKey = GwData.Text(oDr, "VALUE");
                            if (sKey.Length == 0) continue;
                            // One placeholder serves both columns, so each keyword adds a single
                            // value.
                            lWhere.Add("(DV.DOC_NO ILIKE '%' || @p" + lValues.Count + " || '%' OR DV.DOC_DESCRIPTION ILIKE '%' || @p" + lValues.Count + " || '%')");
                            lValues.Add(sKey);
                        }
                }
                // IN_OUT reports a file as out while COUT_PATH is set, and STATUS_DISPLAY is null
                // for a DOC_STATUS outside 0 to 4. WHERE 1 = 1 lets every clause be appended with
                // AND.
                string sSql = "SELECT DV.*, FI.ORIGINAL_F_NAME, FI.COUT_BY, FI.COUT_PATH, FI.COUT_ON, FI.COUT_MCID, FI.FILE_TYPE, OM.ORDER_NO, G.GENEALOGY_STRING, S.SHT_DESC," + cDocument.sCoutStatus + "," +
                    " CASE WHEN COALESCE(FI.COUT_PATH, '') = '' THEN 'IN' ELSE 'OUT' END AS IN_OUT," +
                    " CASE WHEN DV.DOC_STATUS = 4 THEN 'Obsolete' ELSE CASE DV.DOC_STATUS WHEN 0 THEN 'Work in Progress' WHEN 1 THEN 'Issued' WHEN 2 THEN 'Workflow Completed' WHEN 3 THEN 'Released' END END AS STATUS_DISPLAY" +
                    " FROM DOCDETAILS_VIEW DV LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DV.FILE_ID" +
                    " LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID = DV.ORDER_ID LEFT JOIN GENEALOGY G ON G.GENO_KEY = DV.GENO_KEY LEFT JOIN DOC_SIZE_MSTR S ON S.SHT_SIZE = DV.SHEET_SIZE" +
                    " LEFT JOIN CUSTOM_DOC_CHAR_DETAILS CC ON CC.OBJECT_ID = DV.IDOC_ID AND CC.OBJECT_REV_NO = DV.INT_REV_NO WHERE 1 = 1";
                foreach (string s in lWhere) sSql += " AND " + s;
                if (!string.IsNullOrEmpty(sCondition) && sCondition.Trim().Length > 0)
                    sSql = "SELECT * FROM (" + sSql + ") Q WHERE 1 = 1 " + GwData.Condition("AND " + sCondition);
                sSql += " ORDER BY DOC_NO, SHEET_NO";
                DataRow oMain = roDsInput != null && roDsInput.Tables.Contains("INPUT_MAIN") && roDsInput.Tables["INPUT_MAIN"].Rows.Count > 0 ? roDsInput.Tables["INPUT_MAIN"].Rows[0] : null;
                int iRows = GwData.Int(oMain, "ROW_COUNT"), iPage = GwData.Int(oMain, "PAGE_NUMBER", 1);
                // Paging applies only with a positive ROW_COUNT, and a page below 1 counts as the
                // first; ROW_COUNT 50 and PAGE_NUMBER 3 give LIMIT 50 OFFSET 100.
                if (iRows > 0) sSql += " LIMIT " + iRows + " OFFSET " + (Math.Max(iPage, 1) - 1) * iRows;
                roDs = oData.Fill(sSql, lValues.ToArray());
                // Every field the caller asks for (INPUT_FILTER_FIELDS) is a column of the result, empty where the data has none.
                if (roDsInput != null && roDsInput.Tables.Contains("INPUT_FILTER_FIELDS") && roDs.Tables.Count > 0)
                    foreach (DataRow oDr in roDsInput.Tables["INPUT_FILTER_FIELDS"].Rows)
                    {
                        string sField = GwData.Text(oDr, "FIELD_NAME").Trim();
                        if (sField.Length > 0 && !roDs.Tables[0].Columns.Contains(sField)) roDs.Tables[0].Columns.Add(sField);
                    }
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "ObjectSearch", ref rsErr); }
        }

        // Searches on a worker; the results go to the search window that the caller set on oTools, on its own thread, unless a newer search was started.
        public void ObjectSearchAsync(ref DataSet roDsInput, ref DataSet roDs, NucleusEnumerators.Search.SearchableObject eObject, string sCondition, NucleusEnumerators.Search.SearchResultMode eMode, ref string rsErr)
        {
            Tools oTl = oTools;
            // The input is copied before the worker starts, so changes the caller makes afterwards
            // do not reach the search.
            DataSet oIn = roDsInput == null ? null : roDsInput.Copy();
            // This value is compared with the counter when the results arrive; if the counter has
            // changed, the results are dropped.
            int iCall = oTl.iDocAsyncCallCount;
            Thread oWorker = new Thread(() =>
            {
                DataSet oOut = null;
                string sErr = string.Empty;
                // A failed search is dropped without a message; this method never sets roDs or
                // rsErr.
                if (new cSearch(ref oTl).ObjectSearch(ref oIn, eObject, eMode, sCondition, ref oOut, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.Success) return;
                IDocumentSearch oTarget = oTl.oDocSearch;
                if (oTarget == null || oTl.iDocAsyncCallCount != iCall) return;
                Control oCtl = oTarget as Control;
                // Results reach the control on its own thread through BeginInvoke. A control
                // without a handle, or one already disposed, gets nothing, and a target that is
                // not a Control is called on the worker thread.
                if (oCtl != null && oCtl.IsHandleCreated && !oCtl.IsDisposed)
                    oCtl.BeginInvoke((MethodInvoker)(() => oTarget.ShowSearchResultsNuclues(oOut, string.Empty, NucleusEnumerators.Document.SearchType.BYCATEGORY)));
                else if (oCtl == null) oTarget.ShowSearchResultsNuclues(oOut, string.Empty, NucleusEnumerators.Document.SearchType.BYCATEGORY);
            });
            oWorker.IsBackground = true;
            oWorker.Start();
        }
    }
}
