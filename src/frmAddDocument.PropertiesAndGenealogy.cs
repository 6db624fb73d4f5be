/*
 * Reads the default values of a document property view into the form's shared fields, and loads
 * the user's genealogy tree so a starting genealogy node is focused.
 * CollectDocPropertiesToCommonVariable filters the cached oDsDOCpropCommon rows by view and type,
 * copies each known FIELD_NAME into its field, and then fills revision data from oDsDocRevSeries.
 * ShowAllDocumentGenealogy fetches genealogy levels, labels each row through GetLevelName, binds
 * them to the xtlGenealogy tree and stores the chosen node's key in iDOC_GENO_Key.
 * CollectDocPropertiesToCommonVariable reads iDOC_GENO_Key when the view gives no origin type, so
 * it depends on whatever key the tree selection last set.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Text;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using Shared;
using System.Linq;

namespace Document
{
    public partial class frmAddDocument : Form
    {
        /// <summary>
        /// This function collects Document Properties details to common variables
        /// </summary>
        private void CollectDocPropertiesToCommonVariable()
        {
            // Every field below is reset before the guard checks, so an early return still leaves
            // them at their -1 or empty defaults. sDOCNUMBER, sSHEETNO, iNUMBEROFSHEETS,
            // iAREACODE_ID, iSYSTEMCODE_ID, sAppRequirementCode and sDOCDESC are not reset and
            // keep earlier values when the view has no row for them.
            DataRow[] oDRapprovalpaths = null;
            sORDERNO = string.Empty;
            iORDERID = -2;
            sREVNUMBER = string.Empty;
            iINTREVNO = -1;
            iREVID = -1;
            sUSERREVNUMBER = string.Empty;
            iUSER_INT_REV_NO = -1;
            iUSER_REV_SERICES_ID = -1;
            sENDOFLIFE = string.Empty;
            sEXTERNALAGENCYTRANSDATE = string.Empty;
            sSTATUSCODE = string.Empty;
            sLIFECYCLESTATUS = string.Empty;
            iMAILDIRECTION = -1;
            sREVBACKDATE = string.Empty;
            sCORRESPONDENCEREFNUMBER = string.Empty;
            sREPLYEXPECTEDFROM = string.Empty;
            sLETTERDATE = string.Empty;
            sISSUERECEDATE = string.Empty;
            sREPLIEDRECEIVEDBY = string.Empty;
            sRECEIPTDATE = string.Empty;
            sTOBEREPLIEDBY = string.Empty;
            sEXPTREPLYDATE = string.Empty;
            sEXTERNALAGENCYTRANSNO = string.Empty;
            sCLIENTDOCNUMBER = string.Empty;
            sVENDERDOCNUMBER = string.Empty;
            iREPLYREQUIRED = -1;
            iSHEETSIZE = -1;
            sDOCDESCRIPTION = string.Empty;
            sINTERNALAPPSTATUSCODE = string.Empty;
            sREVREQINTERNAL = string.Empty;
            iAGEINGDAYSPRIORITY = -1;

            ORGIN_TYPE = -1;
            ORGINNAMECODE = string.Empty;
            DocumentTools oDocTools = null;
            try
            {
                // With no cached property rows there is nothing to copy, and the reset defaults
                // stand.
                if (oDsDOCpropCommon == null || oDsDOCpropCommon.Tables.Count == 0 || oDsDOCpropCommon.Tables[0].Rows.Count == 0)
                    return;
                // Only non-custom rows (a null IS_CUSTOM counts as 0) of the current view id and
                // view type are read; the other rows of the table are ignored here.
                oDRapprovalpaths = oDsDOCpropCommon.Tables[0].Select("ISNULL(IS_CUSTOM,0)= 0 AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                if (oDRapprovalpaths == null || oDRapprovalpaths.Length == 0)
                    return;
                //collecting default property values 
                iORDERIDFlag = 0;
                // Each row is compared against every known FIELD_NAME, and a later row with the
                // same name overwrites the value from an earlier one. Names not listed below are
                // skipped.
                foreach (DataRow oDR in oDRapprovalpaths)
                {
                    if (oDR["FIELD_NAME"].ToString() == "DOC_NO")
                        sDOCNUMBER = oDR["DEFAULT_VALUE"].ToString();
                    // A description already held in sDOCDESC wins unless the view's default is
                    // non-empty and different. For example, with "Pump" held, a default of ""
                    // keeps "Pump" and a default of "Valve" replaces it. sDOCDESCRIPTION always
                    // ends up equal to sDOCDESC.
                    if (oDR["FIELD_NAME"].ToString() == "DOC_DESCRIPTION")
                    { if (sDOCDESC.Length > 0)
                        { if (oDR["DEFAULT_VALUE"].ToString().Length > 0
                                && sDOCDESC != oDR["DEFAULT_VALUE"].ToString())
                            {
                                sDOCDESC = oDR["DEFAULT_VALUE"].ToString();
                                sDOCDESCRIPTION = sDOCDESC;
                            } else { sDOCDESCRIPTION = sDOCDESC; }
                        }
                        else { sDOCDESC = oDR["DEFAULT_VALUE"].ToString(); sDOCDESCRIPTION = sDOCDESC; }
                    }
                    // int.TryParse writes 0 when the text does not parse, so an empty default
                    // gives zero sheets.
                    if (oDR["FIELD_NAME"].ToString() == "NO_OF_SHEETS")
                        int.TryParse(oDR["DEFAULT_VALUE"].ToString(), out iNUMBEROFSHEETS);
                    // The display text goes to sORDERNO and the internal id to iORDERID. An empty
                    // or unparseable id parses to 0, so iORDERIDFlag is set to 1 for a missing or
                    // non-positive order.
                    if (oDR["FIELD_NAME"].ToString() == "ORDER_ID")
                    {
                        sORDERNO = oDR["DEFAULT_VALUE"].ToString();
                        int.TryParse(oDR["DEFAULT_VALUE_INTERNAL"].ToString(), out iORDERID);
                        if (iORDERID <= 0)
                            iORDERIDFlag = 1;
                    }
                    // Each internal part is parsed only when present, so an empty
                    // DEFAULT_VALUE_INTERNAL leaves iINTREVNO at -1 instead of letting TryParse
                    // write 0.
                    if (oDR["FIELD_NAME"].ToString() == "INT_REV_NO")
                    {
                        sREVNUMBER = oDR["DEFAULT_VALUE"].ToString();
                        if (oDR["DEFAULT_VALUE_INTERNAL"].ToString().Length > 0)
                            int.TryParse(oDR["DEFAULT_VALUE_INTERNAL"].ToString(), out iINTREVNO);
                        if (oDR["DEFAULT_VALUE_INTERNAL_ID"].ToString().Length > 0)
                            int.TryParse(oDR["DEFAULT_VALUE_INTERNAL_ID"].ToString(), out iREVID);
                    }
                    // Null or empty internal values set -1 explicitly; a non-empty value that
                    // fails to parse becomes 0.
                    if (oDR["FIELD_NAME"].ToString() == "REV_NO_VALUE")
                    {
                        sUSERREVNUMBER = oDR["DEFAULT_VALUE"].ToString();
                        if (oDR["DEFAULT_VALUE_INTERNAL"] == DBNull.Value || oDR["DEFAULT_VALUE_INTERNAL"].ToString() == string.Empty)
                            iUSER_INT_REV_NO = -1;
                        else
                            int.TryParse(oDR["DEFAULT_VALUE_INTERNAL"].ToString(), out iUSER_INT_REV_NO);
                        if (oDR["DEFAULT_VALUE_INTERNAL_ID"] == DBNull.Value || oDR["DEFAULT_VALUE_INTERNAL_ID"].ToString() == string.Empty)
                            iUSER_REV_SERICES_ID = -1;
                        else
                            int.TryParse(oDR["DEFAULT_VALUE_INTERNAL_ID"].ToString(), out iUSER_REV_SERICES_ID);
                    }
                    if (oDR["FIELD_NAME"].ToString() == "SHEET_NO")
                        sSHEETNO = oDR["DEFAULT_VALUE"].ToString();
                    // This is not length-guarded, so an empty internal value turns the -1 default
                    // into 0.
                    if (oDR["FIELD_NAME"].ToString() == "SHEET_SIZE")
                        int.TryParse(oDR["DEFAULT_VALUE_INTERNAL"].ToString(), out iSHEETSIZE);

                    // A non-empty default is parsed as a date and rewritten as yyyy/MM/dd HH:mm
                    // under en-US formatting, so the separators do not depend on the machine's
                    // culture. An empty default stores the literal text NULL. Text that cannot be
                    // read as a date throws, the outer catch logs it, and the remaining rows are
                    // not processed.
                    if (oDR["FIELD_NAME"].ToString() == "END_OF_LIFE")
                    {
                        if (oDR["DEFAULT_VALUE"].ToString().Length > 0)
                            sENDOFLIFE = Convert.ToDateTime(oDR["DEFAULT_VALUE"].ToString()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                        else
                            sENDOFLIFE = "NULL";
                    }
                    if (oDR["FIELD_NAME"].ToString() == "CLIENT_DOC_NO")
                        sCLIENTDOCNUMBER = oDR["DEFAULT_VALUE"].ToString();
                    if (oDR["FIELD_NAME"].ToString() == "VENDOR_DOC_NO")
                        sVENDERDOCNUMBER = oDR["DEFAULT_VALUE"].ToString();

                    if (oDR["FIELD_NAME"].ToString() == "INT_APPR_STATUS_CODE")
                        sINTERNALAPPSTATUSCODE = oDR["DEFAULT_VALUE"].ToString();
                    // The internal value is copied only when the display value is non-empty.
                    // Otherwise sREVREQINTERNAL stays empty.
                    if (oDR["FIELD_NAME"].ToString() == "REV_REQ_INTERNAL")
                    {
                        if (oDR["DEFAULT_VALUE"].ToString().Length > 0)
                            sREVREQINTERNAL = oDR["DEFAULT_VALUE_INTERNAL"].ToString();
                    }
                    // Formatted the same way as END_OF_LIFE, with the literal text NULL stored
                    // when the default is empty.
                    if (oDR["FIELD_NAME"].ToString() == "EXT_AGENCY_TRN_RCPT_DATE")
                    {
                        if (oDR["DEFAULT_VALUE"].ToString().Length > 0)
                            sEXTERNALAGENCYTRANSDATE = Convert.ToDateTime(oDR["DEFAULT_VALUE"].ToString()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                        else
                            sEXTERNALAGENCYTRANSDATE = "NULL";
                    }
                    if (oDR["FIELD_NAME"].ToString() == "EXT_AGENCY_TRN_NO")
                        sEXTERNALAGENCYTRANSNO = oDR["DEFAULT_VALUE"].ToString();
                    if (oDR["FIELD_NAME"].ToString() == "CORRESPONDENCE_REF_NO")
                        sCORRESPONDENCEREFNUMBER = oDR["DEFAULT_VALUE"].ToString();
                    // The status code comes from the internal column. The display text is passed
                    // through oTools.CompileSQL before it is stored.
                    if (oDR["FIELD_NAME"].ToString() == "LCS_STATUS_CODE")
                    {
                        sSTATUSCODE = oDR["DEFAULT_VALUE_INTERNAL"].ToString();
                        sLIFECYCLESTATUS = oTools.CompileSQL(oDR["DEFAULT_VALUE"].ToString());
                    }
                    if (oDR["FIELD_NAME"].ToString() == "MAIL_DIRECTION")
                        int.TryParse(oDR["DEFAULT_VALUE_INTERNAL"].ToString(), out iMAILDIRECTION);

                    if (oDR["FIELD_NAME"].ToString() == "AGEING_DAYS_PRIORITY")
                        int.TryParse(oDR["DEFAULT_VALUE_INTERNAL"].ToString(), out iAGEINGDAYSPRIORITY);
                    // The date fields from here on are copied as text without reformatting. An
                    // empty default becomes the literal text NULL.
                    if (oDR["FIELD_NAME"].ToString() == "EXPECTED_REPLY_RECEIPT_DATE")
                    {
                        if (oDR["DEFAULT_VALUE"].ToString().Length > 0)
                            sREVBACKDATE = oDR["DEFAULT_VALUE"].ToString();
                        else
                            sREVBACKDATE = "NULL";
                    }
                    if (oDR["FIELD_NAME"].ToString() == "REPLY_RECEIVED_BY")
                        sREPLIEDRECEIVEDBY = oDR["DEFAULT_VALUE_INTERNAL"].ToString();
                    if (oDR["FIELD_NAME"].ToString() == "REPLAY_EXPECTED_FROM")
                        sREPLYEXPECTEDFROM = oDR["DEFAULT_VALUE"].ToString();
                    if (oDR["FIELD_NAME"].ToString() == "LETTER_DATE")
                    {
                        if (oDR["DEFAULT_VALUE"].ToString().Length > 0)
                            sLETTERDATE = oDR["DEFAULT_VALUE"].ToString();
                        else
                            sLETTERDATE = "NULL";
                    }
                    if (oDR["FIELD_NAME"].ToString() == "CORR_ISSUE_DATE")
                    {
                        if (oDR["DEFAULT_VALUE"].ToString().Length > 0)
                            sISSUERECEDATE = oDR["DEFAULT_VALUE"].ToString();
                        else
                            sISSUERECEDATE = "NULL";
                    }
                    if (oDR["FIELD_NAME"].ToString() == "REPLY_REQUIRED")
                        int.TryParse(oDR["DEFAULT_VALUE_INTERNAL"].ToString(), out iREPLYREQUIRED);
                    if (oDR["FIELD_NAME"].ToString() == "EXPECTED_REPLY_DATE")
                    {
                        if (oDR["DEFAULT_VALUE"].ToString().Length > 0)
                            sEXPTREPLYDATE = oDR["DEFAULT_VALUE"].ToString();
                        else
                            sEXPTREPLYDATE = "NULL";
                    }
                    if (oDR["FIELD_NAME"].ToString() == "TO_BE_REPLIED_BY")
                        sTOBEREPLIEDBY = oDR["DEFAULT_VALUE_INTERNAL"].ToString();
                    if (oDR["FIELD_NAME"].ToString() == "CORR_RECEIPT_DATE")
                    {
                        if (oDR["DEFAULT_VALUE"].ToString().Length > 0)
                            sRECEIPTDATE = oDR["DEFAULT_VALUE"].ToString();
                        else
                            sRECEIPTDATE = "NULL";
                    }
                    if (oDR["FIELD_NAME"].ToString() == "AGEING_DAYS_PRIORITY")
                    {
                        int.TryParse(oDR["DEFAULT_VALUE_INTERNAL"].ToString(), out iAGEINGDAYSPRIORITY);
                    }
                    // The origin fields, area and system codes are matched after trimming
                    // FIELD_NAME, so trailing spaces in the stored name still match.
                    if (oDR["FIELD_NAME"].ToString().Trim().Equals("DOC_ORIGIN_TYPE"))
                    {
                        int.TryParse(oDR["DEFAULT_VALUE_INTERNAL"].ToString(), out ORGIN_TYPE);
                    }
                    if (oDR["FIELD_NAME"].ToString().Trim().Equals("DOC_ORIGIN"))
                    {
                        ORGINNAMECODE = oDR["DEFAULT_VALUE_INTERNAL"].ToString();
                    }
                    if (oDR["FIELD_NAME"].ToString().Trim().Equals("AREA_CODE"))
                    {
                        int.TryParse(oDR["DEFAULT_VALUE_INTERNAL"].ToString(), out iAREACODE_ID);
                    }
                    if (oDR["FIELD_NAME"].ToString().Trim().Equals("SYSTEM_CODE"))
                    {
                        int.TryParse(oDR["DEFAULT_VALUE_INTERNAL"].ToString(), out iSYSTEMCODE_ID);
                    }
                    if (oDR["FIELD_NAME"].ToString() == "APR_REQ_DESC")
                    {
                        sAppRequirementCode = oDR["DEFAULT_VALUE_INTERNAL"].ToString();
                    }
                }
                // When no row supplied an origin type, it is looked up through DocumentTools for
                // the current iDOC_GENO_Key, which ShowAllDocumentGenealogy sets from the focused
                // tree node.
                if (ORGIN_TYPE == -1)
                {
                    oDocTools = new DocumentTools(ref oTools);
                    string sErrMesg = string.Empty;
                    oDocTools.GetDocOriginType(iDOC_GENO_Key, ref ORGIN_TYPE, ref sErrMesg);
                }
                //collecting client doc no and vendor doc no
                if (iTaskDocument == 1)
                {
                    // For task documents, a client or vendor number already held by the form is
                    // used only when the view has no row of its own for that field.
                    DataRow[] oDRdocpath;
                    if (sClientDocNumber.Length > 0)
                    {
                        oDRdocpath = oDsDOCpropCommon.Tables[0].Select("ISNULL(IS_CUSTOM,0)= 0 AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString() + "AND FIELD_NAME = 'CLIENT_DOC_NO'");
                        if (oDRdocpath == null || oDRdocpath.Length == 0)
                            sCLIENTDOCNUMBER = sClientDocNumber;
                    }
                    if (sVendorDocNumber.Length > 0)
                    {
                        oDRdocpath = oDsDOCpropCommon.Tables[0].Select("ISNULL(IS_CUSTOM,0)= 0 AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString() + "AND FIELD_NAME = 'VENDOR_DOC_NO'");
                        if (oDRdocpath == null || oDRdocpath.Length == 0)
                            sVENDERDOCNUMBER = sVendorDocNumber;
                    }
                }
                // For correspondence, the first row of oDsDocRevSeries overrides the view's
                // revision numbers whenever its columns are non-empty.
                if (iCalledForCorrespondence == 1)
                {

                    if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                    {
                        if (oDsDocRevSeries.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString().Length > 0)
                            sREVNUMBER = oDsDocRevSeries.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                        if (oDsDocRevSeries.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString().Length > 0)
                            int.TryParse(oDsDocRevSeries.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString(), out iINTREVNO);
                        // A series id already taken from the view is kept. Otherwise REV_SERIES_ID
                        // is preferred and REVISION_SERIES_ID is the fallback, depending on which
                        // column the table has.
                        if (iREVID <= 0)
                        {
                            if (oDsDocRevSeries.Tables[0].Columns.Contains("REV_SERIES_ID")
                                && oDsDocRevSeries.Tables[0].Rows[0]["REV_SERIES_ID"].ToString().Length > 0)
                                int.TryParse(oDsDocRevSeries.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iREVID);
                            else if (oDsDocRevSeries.Tables[0].Columns.Contains("REVISION_SERIES_ID")
                                && oDsDocRevSeries.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString().Length > 0)
                                int.TryParse(oDsDocRevSeries.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString(), out iREVID);
                        }
                        // With no user revision number from the view, the external revision number
                        // is reused, e.g. "B" from EXTERNAL_REV_NO.
                        if (!(sUSERREVNUMBER.Length > 0))
                            sUSERREVNUMBER = sREVNUMBER;
                    }



                }
                else
                {
                    oDRapprovalpaths = null;
                    // This lookup has no IS_CUSTOM filter, so any INT_REV_NO row of the view,
                    // custom or not, stops the revision-series fallback below.
                    oDRapprovalpaths = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME = 'INT_REV_NO' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());

                    if (oDRapprovalpaths == null || oDRapprovalpaths.Length == 0)
                    {
                        // Same rules as the correspondence branch, except that sUSERREVNUMBER is
                        // not filled from sREVNUMBER here.
                        if (oDsDocRevSeries != null && oDsDocRevSeries.Tables.Count > 0 && oDsDocRevSeries.Tables[0].Rows.Count > 0)
                        {
                            if (oDsDocRevSeries.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString().Length > 0)
                                sREVNUMBER = oDsDocRevSeries.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                            if (oDsDocRevSeries.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString().Length > 0)
                                int.TryParse(oDsDocRevSeries.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString(), out iINTREVNO);
                            if (iREVID <= 0)
                            {
                                if (oDsDocRevSeries.Tables[0].Columns.Contains("REV_SERIES_ID")
                                    && oDsDocRevSeries.Tables[0].Rows[0]["REV_SERIES_ID"].ToString().Length > 0)
                                    int.TryParse(oDsDocRevSeries.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iREVID);
                                else if (oDsDocRevSeries.Tables[0].Columns.Contains("REVISION_SERIES_ID")
                                    && oDsDocRevSeries.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString().Length > 0)
                                    int.TryParse(oDsDocRevSeries.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString(), out iREVID);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so fields set before the exception keep their
                // values and the rest stay at their defaults.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CollectDocPropertiesToCommonVariable", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                oDocTools = null;
            }
        }
        /// <summary>
        /// Fills All Document Genealogy
        /// </summary>
        private void ShowAllDocumentGenealogy()
        {
            // Loads every genealogy level for the logged-in user into xtlGenealogy and focuses a
            // starting node. The chosen key is stored in iDOC_GENO_Key and in the tree's Tag.
            int iRetVal = -1;
            string sErrorMesg = "";
            string[] saPrmNames = new string[2];
            oDsAllGenealogyLevels = new DataSet();
            TreeListNode oTreeListNode;
            StringBuilder sbGenoKeys = new StringBuilder();
            int iParentGenoKey = -1;
            try
            {
                // The login name is passed through oTools.CompileSQL before it is appended to the
                // procedure text.
                saPrmNames[0] = "*,COLLECT_GENEALOGY_LEVELS " + oTools.CompileSQL(oTools.LoginName);
                iRetVal = oTools.GetData(oTools.Native, saPrmNames, ref oDsAllGenealogyLevels, ref sErrorMesg);

                if (iRetVal != -1 && oDsAllGenealogyLevels != null && oDsAllGenealogyLevels.Tables.Count > 0 &&
                    oDsAllGenealogyLevels.Tables[0].Rows.Count > 0)
                {
                    // show genealogy data
                    if (!oDsAllGenealogyLevels.Tables[0].Columns.Contains("GENEALOGY_COMBINATION"))
                        oDsAllGenealogyLevels.Tables[0].Columns.Add("GENEALOGY_COMBINATION", typeof(string));
                    // Each row gets a label of level name and code, e.g. a level 2 named "Area"
                    // with code "A1" gives "Area: A1". If the level name is not found,
                    // GetLevelName returns empty and the label becomes ": A1".
                    foreach (DataRow dr in oDsAllGenealogyLevels.Tables[0].Rows)
                    {
                        dr["GENEALOGY_COMBINATION"] = GetLevelName(Convert.ToInt32(dr["LEVEL_NUMBER"].ToString())) + ": " + dr["LVL_CODE_DISP_STRING"].ToString();
                        sbGenoKeys.Append(dr["GENO_KEY"].ToString() + ",");
                    }
                    // Drops the trailing comma, turning "10,11,12," into "10,11,12" for the IN
                    // list. The surrounding check guarantees at least one row, so the builder is
                    // never empty here.
                    sbGenoKeys.Replace(",", "", sbGenoKeys.Length - 1, 1);

                    xtlGenealogy.KeyFieldName = "GENO_KEy";
                    xtlGenealogy.ParentFieldName = "PARENT_GENO_KEy";
                    // Sorting the default view by LEVEL_CODE orders sibling nodes in the tree and
                    // also decides which row comes first in the selection below.
                    oDsAllGenealogyLevels.Tables[0].DefaultView.Sort = "LEVEL_CODE";
                    xtlGenealogy.DataSource = oDsAllGenealogyLevels.Tables[0].DefaultView;
                    // Rows whose parent key is not among the loaded keys are the tree's top nodes.
                    // With none found, no node is focused.
                    DataRow[] drs = oDsAllGenealogyLevels.Tables[0].Select("PARENT_GENO_KEY NOT IN(" + sbGenoKeys + ")");
                    if (drs != null && drs.Length > 0)
                    {
                        drs[0].Table.DefaultView.Sort = "LEVEL_CODE";
                        // The key is read from the first row of the whole table's sorted view. drs
                        // only decides whether a node gets focused at all.
                        int.TryParse(drs[0].Table.DefaultView[0]["GENO_KEY"].ToString(), out iParentGenoKey);
                        xtlGenealogy.Selection.Clear();
                        // A key of 0, including a key that failed to parse, skips focusing.
                        if (iParentGenoKey != 0)
                        {
                            oTreeListNode = xtlGenealogy.FindNodeByFieldValue("GENO_KEY", iParentGenoKey);
                            if (oTreeListNode != null)
                            {
                                xtlGenealogy.SetFocusedNode(oTreeListNode);
                                oTreeListNode.Selected = true;
                                xtlGenealogy.MakeNodeVisible(oTreeListNode);
                                // The focused node was just selected, so Selection[0] is that node
                                // and its key becomes the document's genealogy key.
                                int.TryParse(xtlGenealogy.Selection[0]["GENO_KEY"].ToString(), out iDOC_GENO_Key);
                                xtlGenealogy.Tag = iDOC_GENO_Key;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowAllDocumentGenealogy", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                // The field is cleared after binding. The tree is still bound to the table's
                // DefaultView, which was set as its DataSource above.
                oDsAllGenealogyLevels = null;
                saPrmNames = null;
                sbGenoKeys = null;
            }
        }

        /// <summary>
        /// Populates Level Name for a LevelNumber from DataSet oDsGenealogy (Already Filled)
        /// </summary>
        /// <param name="LevelNumber"></param>
        /// <returns></returns>
        private string GetLevelName(int LevelNumber)
        {
            // Reads the name from table index 1 of oDsGenealogy, using the first row with a
            // matching LEVEL_NUMBER.
            try
            {
                return oDsGenealogy.Tables[1].Select("LEVEL_NUMBER = " + LevelNumber.ToString())[0]["LEVEL_NAME"].ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
