/*
 * Copies a task's custom property values into the custom columns of the bulk document grid, fills
 * each document row's workflow team through a chain of database lookups, saves the link or refer
 * radio choice per WBS and login to an XML cache file, and stamps that relation onto checked rows.
 * These methods share the form's oDsGrid dataset, whose documents table backs grdDocuments, and
 * use oTools for queries, SQL text handling, error logging and application settings.
 * FillTaskCustomProperty rebuilds the documents table from its filtered view and rebinds the grid.
 * AssignWorkflow edits the dataset it is passed in place. Most failures are caught; some are
 * logged and shown, others are dropped silently.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;
using System.Data.SqlClient;
using DevExpress.XtraGrid;
using System.Reflection;
using System.IO;

namespace Document
{
    public partial class frmBulkDocumentHandling : Form
    {
        #region "fillcustomproperties"
        /// <summary>
        /// FillTaskCustomProperty
        /// </summary>
        private void FillTaskCustomProperty()
        {
            // Any exception is logged through oTools and shown as a warning, so the grid may be
            // left partly filled.
            try
            {
                // The code reads each result table by the same index as the command that produced
                // it: 0 is the order flag, 1 the task's values, 2 the task's LOV selections, 3 the
                // LOV types and 4 the characteristic links per genealogy key.
                string[] sCmd = new string[5];
                DataSet oDsTaskCust = new DataSet();
                DataSet oDsTaskCustClass = new DataSet();
                string sErrorMsg = string.Empty;
                // Starts at -1 so the inherit check below fails when no query is run.
                int iRet = -1;
                // Stays at -2 unless every visible row shares one project id. Only a positive
                // value leads to the database queries.
                int iProductIdFromDb = -2;
                DataTable oDtLocalGridSource = new DataTable();
                string[] arrColNames = null;
                #region "Fill Custom Properties"
                // Nothing is done unless a positive task id has been set to inherit properties
                // from.
                if (iTaskIdtoInheritCustomProp > 0)
                {
                    // Requires a Documents table that has rows both in total and in its current
                    // filtered view.
                    if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables.Contains("Documents") && oDsGrid.Tables["Documents"].Rows.Count > 0 && oDsGrid.Tables["Documents"].DefaultView.ToTable().Rows.Count > 0)
                    {
                        oDtLocalGridSource = oDsGrid.Tables["Documents"].Clone();
                        // The working copy holds only the rows visible in the grid's view, in view
                        // order. It is edited and then merged back in place of the full table.
                        oDtLocalGridSource = oDsGrid.Tables["Documents"].DefaultView.ToTable();
                        int iProductId = -2;
                        // The first visible row's project id is the candidate. A DBNull project
                        // leaves the candidate at -2.
                        if (oDtLocalGridSource.Rows[0]["PROJECT_ID"] != DBNull.Value)
                            int.TryParse(oDtLocalGridSource.Rows[0]["PROJECT_ID"].ToString(), out iProductId);
                        // Example: projects 7, 7, 7 give 3 matches for 3 rows, so 7 is used.
                        // Projects 7, 7, 9 give 2 matches for 3 rows, so the value stays -2 and no
                        // query runs.
                        DataRow[] foundProdIds = oDtLocalGridSource.Select("PROJECT_ID = " + iProductId.ToString());
                        if (foundProdIds != null && foundProdIds.Length == oDtLocalGridSource.Rows.Count)
                            iProductIdFromDb = iProductId;
                        if (iProductIdFromDb > 0)
                        {
                            // Reads the order's flag for passing custom properties to linked
                            // objects. ISNULL turns a missing setting into 0, which means off.
                            sCmd[0] = "*,SELECT ISNULL(INHERIT_CUSTOM_PROPERTY_TO_LINK_OBJECT,0) AS INHERIT_CUSTOM_PROPERTY_TO_LINK_OBJECT, ORDER_ID FROM ORDER_MASTER WHERE ORDER_ID=" + iProductIdFromDb.ToString();
                            // Fetches the task's own characteristic values (object type 1). The
                            // code expects one row, with one column per CHAR_ field.
                            sCmd[1] = "*, SELECT * FROM CUSTOM_TASK_CHAR_DETAILS WHERE OBJECT_ID=" + iTaskIdtoInheritCustomProp.ToString() + " AND OBJECT_TYPE=" + 1.ToString();
                            // Lists the LOV entries chosen on the task, together with FIELD_NAME
                            // and GENO_KEY. This lets each grid column be matched to a document's
                            // genealogy key, ordered by class and characteristic.
                            sCmd[2] = string.Format(
                                @"*,SELECT CLM.*,COT.FIELD_NAME,CCM.LOV_TYPE,WD.GENO_KEY FROM CUSTOM_OBJ_TYPE_CLASS_LINK COCL
                                    INNER JOIN WBS_DETAILS WD  ON WD.GENO_KEY=COCL.OBJ_TYPE_ID AND WD.TASK_ID={0}
                                    INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CLASS_ID=COCL.CLASS_ID
                                    INNER JOIN CUSTOM_CHAR_MSTR CCM ON CCM.CHAR_ID=CCCM.CHAR_ID 
                                    INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 1
                                    INNER JOIN CUSTOM_LOV_MSTR CLM ON CLM.CLASS_ID =CCCM.CLASS_ID AND CLM.CHAR_ID=CCCM.CHAR_ID
                                    INNER JOIN CUSTOM_OBJECT_CHAR_LOV_VALUES CCLV ON CCLV.LOV_ID=CLM.LOV_ID AND CCLV.OBJECT_ID=WD.TASK_ID AND OBJECT_TYPE=1
                                    INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK COCL1 ON COCL1.OBJ_TYPE=0 AND COCL1.CLASS_ID=COCL.CLASS_ID
                                    WHERE COCL.OBJ_TYPE=1
                                    ORDER BY CLASS_ID,CHAR_ID
                                    ", iTaskIdtoInheritCustomProp
                                );
                            // Maps each characteristic id to its LOV_TYPE. The code treats type
                            // "1" as list-backed.
                            sCmd[3] = string.Format(@"*,SELECT LOV_TYPE,CHAR_ID FROM CUSTOM_CHAR_MSTR");
                            // Lists which characteristic ids belong to the classes linked to each
                            // genealogy key. This is used when the task has no LOV selection for a
                            // document.
                            sCmd[4] = string.Format(@"*,SELECT CHAR_ID, OBJ_TYPE_ID AS GENO_KEY FROM CUSTOM_OBJ_TYPE_CLASS_LINK OC INNER JOIN CUSTOM_CLASS_CHAR_MSTR CC ON OC.CLASS_ID = CC.CLASS_ID");

                            // A return of 1 is treated as success. Any other value skips the
                            // inheritance step, but the grid is still rebound below.
                            iRet = oTools.GetData(oTools.Native, sCmd, ref oDsTaskCust, ref sErrorMsg);
                        }
                        // Inheritance runs only when the order's flag is exactly 1.
                        if (iRet == 1 && oDsTaskCust != null
                              && oDsTaskCust.Tables.Count > 0
                              && oDsTaskCust.Tables[0].Rows.Count > 0
                              && oDsTaskCust.Tables[0].Rows[0]["INHERIT_CUSTOM_PROPERTY_TO_LINK_OBJECT"] != DBNull.Value
                              && Convert.ToInt32(oDsTaskCust.Tables[0].Rows[0]["INHERIT_CUSTOM_PROPERTY_TO_LINK_OBJECT"]) == 1)
                        {
                            string sCustColName = string.Empty;
                            string sModSDocuments = string.Empty;
                            arrColNames = new string[oDtLocalGridSource.Columns.Count];
                            // Column names are taken from the working copy, so only columns in the
                            // grid source are candidates.
                            arrColNames = oDtLocalGridSource.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();

                            if (arrColNames != null && arrColNames.Length > 0)
                            {
                                for (int iArr = 0; iArr < arrColNames.Length; iArr++)
                                {
                                    // Only columns whose names contain CHAR_ are handled. The
                                    // digits after removing CHAR_ are taken as the characteristic
                                    // id, for example CHAR_12 gives 12.
                                    if (arrColNames[iArr].ToString().Contains("CHAR_"))
                                    {
                                        sCustColName = string.Empty;
                                        sCustColName = arrColNames[iArr].ToString();
                                        DataRow[] foundclassIdCharIdRows = null;
                                        DataRow[] foundLovValueID = null;
                                        DataRow[] foundConsolidatedLovValueId = null;
                                        DataRow[] foundLovValueIDFromGeneKey = null;
                                        string sLOVIDList = string.Empty;
                                        string sLOVIDReqList = string.Empty;
                                        int iProductIdValueForeach = 0;
                                        if (sCustColName != string.Empty && sCustColName.Length > 0)
                                        {
                                            // If the task has no non-blank value for this column,
                                            // every row's cell for that column is left as it is.
                                            if (oDsTaskCust.Tables[1].Rows.Count > 0 && oDsTaskCust.Tables[1].Columns.Contains(sCustColName)
                                            && oDsTaskCust.Tables[1].Rows[0][sCustColName] != DBNull.Value
                                            && oDsTaskCust.Tables[1].Rows[0][sCustColName].ToString().Trim().Length > 0)
                                            {
                                                // Each visible document row is filled on its own.
                                                for (int iGirdDoc = 0; iGirdDoc < oDtLocalGridSource.Rows.Count; iGirdDoc++)
                                                {
                                                    // Per-row lookups are reset so results from the
                                                    // previous row cannot carry over.
                                                    iProductIdValueForeach = 0;
                                                    foundclassIdCharIdRows = null;
                                                    foundLovValueID = null;
                                                    foundConsolidatedLovValueId = null;
                                                    // A DBNull genealogy id converts to an empty string,
                                                    // so TryParse leaves 0 and the row is skipped.
                                                    if (oDtLocalGridSource.Rows[iGirdDoc]["DOCUMENT_GENEALOGYID"] != null)
                                                        int.TryParse(oDtLocalGridSource.Rows[iGirdDoc]["DOCUMENT_GENEALOGYID"].ToString(), out iProductIdValueForeach);
                                                    if (iProductIdValueForeach > 0)
                                                    {
                                                        // Finds the task's LOV selections for this field
                                                        // that apply to this row's genealogy key. The field
                                                        // name passes through oTools.CompileSQL before it
                                                        // goes into the filter text.
                                                        if (oDsTaskCust.Tables.Count > 2)
                                                            foundclassIdCharIdRows = oDsTaskCust.Tables[2].Select("FIELD_NAME='" + oTools.CompileSQL(sCustColName) + "' AND GENO_KEY=" + iProductIdValueForeach.ToString());
                                                        // When there are selections, the cell gets either a
                                                        // text built from the LOV entries or the task's raw
                                                        // value. When there are none, the class link table
                                                        // decides between the raw value and an empty cell.
                                                        if (foundclassIdCharIdRows != null && foundclassIdCharIdRows.Length > 0)
                                                        {
                                                            if (oDsTaskCust.Tables.Count > 3 && oDsTaskCust.Tables[3].Columns.Contains("CHAR_ID"))
                                                            {
                                                                int iLovCharId = 0;
                                                                // A column name whose suffix is not numeric parses
                                                                // to 0, so the LOV type lookup finds no match.
                                                                int.TryParse(sCustColName.Replace("CHAR_", ""), out iLovCharId);
                                                                foundLovValueID = oDsTaskCust.Tables[3].Select("CHAR_ID = " + iLovCharId.ToString());
                                                            }
                                                            // Only LOV_TYPE "1" builds the cell from LOV
                                                            // entries. Any other type, or a missing type row,
                                                            // copies the task's raw value.
                                                            if (foundLovValueID != null && foundLovValueID.Length > 0 && foundLovValueID[0]["LOV_TYPE"].ToString() == "1")
                                                            {
                                                                sModSDocuments = string.Empty;
                                                                sLOVIDReqList = string.Empty;
                                                                if (oDsTaskCust != null && oDsTaskCust.Tables.Count > 2 && oDsTaskCust.Tables[2].Rows.Count > 0)
                                                                {
                                                                    for (int iCustProp = 0; iCustProp < foundclassIdCharIdRows.Length; iCustProp++)
                                                                    {
                                                                        // A comma goes before every entry except the first,
                                                                        // so the display text and the id list stay in the
                                                                        // same order.
                                                                        if (sModSDocuments != string.Empty && sModSDocuments.Length > 0)
                                                                            sModSDocuments += ",";
                                                                        if (sLOVIDReqList != string.Empty && sLOVIDReqList.Length > 0)
                                                                            sLOVIDReqList += ",";
                                                                        // Example for entries A/Alpha and B/Beta: style 0
                                                                        // gives "A,B", 1 gives "Alpha,Beta", 2 gives
                                                                        // "A(Alpha),B(Beta)" and 3 gives "Alpha(A),Beta(B)".
                                                                        // Any other style adds no text but still collects
                                                                        // the ids.
                                                                        switch (oTools.iCustomLOVDisplayStyle)
                                                                        {
                                                                            case 0:
                                                                                sModSDocuments += foundclassIdCharIdRows[iCustProp]["LOV_VALUE"].ToString();
                                                                                break;
                                                                            case 2:
                                                                                sModSDocuments += foundclassIdCharIdRows[iCustProp]["LOV_VALUE"].ToString() + "(" + foundclassIdCharIdRows[iCustProp]["LOV_DESCRIPTION"].ToString() + ")";
                                                                                break;
                                                                            case 1:
                                                                                sModSDocuments += foundclassIdCharIdRows[iCustProp]["LOV_DESCRIPTION"].ToString();
                                                                                break;
                                                                            case 3:
                                                                                sModSDocuments += foundclassIdCharIdRows[iCustProp]["LOV_DESCRIPTION"].ToString() + "(" + foundclassIdCharIdRows[iCustProp]["LOV_VALUE"].ToString() + ")";
                                                                                break;
                                                                        }
                                                                        // Collects the matching LOV ids as comma-separated
                                                                        // text, in the same order as the display text.
                                                                        sLOVIDReqList += foundclassIdCharIdRows[iCustProp]["LOV_ID"].ToString();
                                                                    }
                                                                }
                                                                if (oDtLocalGridSource.Columns.Contains(sCustColName))
                                                                    oDtLocalGridSource.Rows[iGirdDoc][sCustColName] = sModSDocuments;
                                                                // The companion _LOV_ID column is added to both the
                                                                // bound table and the working copy, so both schemas
                                                                // carry it before the merge.
                                                                if (!oDsGrid.Tables["Documents"].Columns.Contains(sCustColName + "_LOV_ID"))
                                                                    oDsGrid.Tables["Documents"].Columns.Add(sCustColName + "_LOV_ID", typeof(string));
                                                                if (!oDtLocalGridSource.Columns.Contains(sCustColName + "_LOV_ID"))
                                                                    oDtLocalGridSource.Columns.Add(sCustColName + "_LOV_ID", typeof(string));
                                                                // Stores the selected LOV ids next to the display
                                                                // text so the chosen entries can be identified
                                                                // later.
                                                                oDtLocalGridSource.Rows[iGirdDoc][sCustColName + "_LOV_ID"] = sLOVIDReqList;
                                                            }
                                                            else
                                                            {
                                                                // Non-list characteristics take the task's stored
                                                                // value unchanged.
                                                                if (oDtLocalGridSource.Columns.Contains(sCustColName))
                                                                    oDtLocalGridSource.Rows[iGirdDoc][sCustColName] = oDsTaskCust.Tables[1].Rows[0][sCustColName].ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // With no LOV selection for this row, the task's
                                                            // value is copied only if the characteristic belongs
                                                            // to a class linked to the row's genealogy key.
                                                            // Otherwise the cell is cleared.
                                                            if (oDsTaskCust.Tables.Count > 3 && oDsTaskCust.Tables[4].Rows.Count > 0)
                                                            {
                                                                foundConsolidatedLovValueId = null;
                                                                // Filters the class link rows down to this
                                                                // document's genealogy key.
                                                                foundConsolidatedLovValueId = oDsTaskCust.Tables[4].Select("GENO_KEY = " + iProductIdValueForeach.ToString());
                                                                if (foundConsolidatedLovValueId != null && foundConsolidatedLovValueId.Length > 0)
                                                                {
                                                                    // Parses the characteristic id from the column name
                                                                    // again to test whether it is among the key's
                                                                    // characteristic ids.
                                                                    string charid = sCustColName.Replace("CHAR_", "");
                                                                    int charID = 0;
                                                                    int.TryParse(charid.ToString(), out charID);
                                                                    //foundConsolidatedLovValueId with the CHAR_ID is available
                                                                    if (foundConsolidatedLovValueId.CopyToDataTable().Select("CHAR_ID = " + charID.ToString()).Length > 0)
                                                                    {
                                                                        //assign the value
                                                                        if (oDtLocalGridSource.Columns.Contains(sCustColName))
                                                                            oDtLocalGridSource.Rows[iGirdDoc][sCustColName] = oDsTaskCust.Tables[1].Rows[0][sCustColName].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        //assign empty value
                                                                        if (oDtLocalGridSource.Columns.Contains(sCustColName))
                                                                            oDtLocalGridSource.Rows[iGirdDoc][sCustColName] = "";
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    //assign empty value
                                                                    if (oDtLocalGridSource.Columns.Contains(sCustColName))
                                                                        oDtLocalGridSource.Rows[iGirdDoc][sCustColName] = "";
                                                                }
                                                            }
                                                            else
                                                            {
                                                                //assign empty value
                                                                if (oDtLocalGridSource.Columns.Contains(sCustColName))
                                                                    oDtLocalGridSource.Rows[iGirdDoc][sCustColName] = "";
                                                            }                                                    
                                                        }
                                                    }
                                                    // Commits the row's edits before the next row is
                                                    // processed.
                                                    oDtLocalGridSource.AcceptChanges();
                                                }
                                            }
                                            // Commits the working copy once a column has been
                                            // processed.
                                            oDtLocalGridSource.AcceptChanges();
                                        }
                                    }
                                }
                            }
                            // Clearing and merging replace the bound table with the working copy.
                            // Rows that were hidden by the view's filter are no longer in the
                            // table afterwards.
                            oDsGrid.Tables["Documents"].Clear();
                            oDsGrid.Tables["Documents"].Merge(oDtLocalGridSource);
                        }
                        // The grid is rebound to the table's default view even when inheritance
                        // did not run.
                        if (oDsGrid.Tables.Contains("Documents"))
                            grdDocuments.DataSource = oDsGrid.Tables["Documents"].DefaultView;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                try
                {
                    // A failure while logging is ignored so the user still sees the original
                    // error.
                    oTools.ErrorLog(ex.ToString(), ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch
                {
                }
                // A blank exception message gives no pop-up.
                if (ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Fills WF_TEAM_ID and WF_TEAM_NAME on each document row. It tries the lookups in this
        /// order: the order genealogy entry for the row's lifecycle status, then the order
        /// genealogy entry with ORD_LCS_ID = 0, then the document-level default for the genealogy
        /// key. A later lookup runs only when the earlier one returned no rows. Any exception is
        /// ignored and leaves the remaining rows as they are.
        /// </summary>
        private void AssignWorkflow(ref DataSet oDsGrid)
        {
            try
            {
                // The table is looked up by the name DOCUMENTS. An exception here is swallowed by
                // the catch below.
                if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables["DOCUMENTS"].Rows.Count > 0)
                {
                    for (int iRow = 0; iRow < oDsGrid.Tables["DOCUMENTS"].Rows.Count; iRow++)
                    {
                        // Command, error text and result dataset are created anew for each row, so
                        // results from one row do not carry over to the next.
                        string[] strCommand = new string[1];
                        string szErrorMessage = string.Empty;
                        int retval = -1;
                        DataSet dsDocumentGrid = new DataSet();
                        //check the productid/LifeCycle Status available/ Not for the Documents
                        if (oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["PROJECT_ID"] != null && oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["LCS_STATUS_CODE"].ToString().Length > 0)
                        {
                            // Status-specific lookup: joins the order lifecycle table and matches
                            // the row's status code, which passes through oTools.CompileSQL.
                            // Project and genealogy ids are placed into the text as they are.
                            strCommand[0] = "*,SELECT OG.WF_TEAM_ID,WM.WF_TEAM_NAME,WM.BYPASS_FIRST_STAGE_ON_START FROM ORDER_GENEALOGY OG INNER JOIN WF_TEAM_MST WM ON OG.WF_TEAM_ID=WM.WF_TEAM_ID INNER JOIN ORDER_LCS OL ON OG.ORDER_ID=OL.ORDER_ID WHERE OG.ORDER_ID="
                                            + oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["PROJECT_ID"]?.ToString() + " AND Geno_key=" + oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["DOCUMENT_GENEALOGYID"]?.ToString() + " AND OL.STATUS_CODE = '" + oTools.CompileSQL(oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["LCS_STATUS_CODE"].ToString()) + "'";
                            retval = oTools.GetData(oTools.Native, strCommand, ref dsDocumentGrid, ref szErrorMessage);
                            // A team is copied only when a row came back and its WF_TEAM_ID is not
                            // empty. Name and id are each copied only when they are not DBNull.
                            if (retval == 1 && dsDocumentGrid != null && dsDocumentGrid.Tables.Count > 0 && dsDocumentGrid.Tables[0].Rows.Count > 0 && dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_ID"].ToString().Length > 0)
                            {
                                if (dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_NAME"] != DBNull.Value)
                                    oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["WF_TEAM_NAME"] = Convert.ToString(dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_NAME"]);
                                if (dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_ID"] != DBNull.Value)
                                    oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["WF_TEAM_ID"] = dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_ID"].ToString();
                            }
                            // Taking the first part as always false, this reduces to "the status
                            // lookup produced no table or no rows". A result row with an empty
                            // team id does not lead to the fallback.
                            if (!((oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["PROJECT_ID"] == null || dsDocumentGrid != null) && dsDocumentGrid.Tables.Count != 0) || dsDocumentGrid.Tables[0].Rows.Count == 0)
                            {
                                // Fallback to the order genealogy entry that has no lifecycle
                                // status (ORD_LCS_ID = 0) for the same genealogy key and order.
                                strCommand[0] = "*,SELECT OG.WF_TEAM_ID,WM.WF_TEAM_NAME FROM ORDER_GENEALOGY OG INNER JOIN WF_TEAM_MST WM ON OG.WF_TEAM_ID=WM.WF_TEAM_ID WHERE Geno_key=" + oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["DOCUMENT_GENEALOGYID"]?.ToString() + "AND ORD_LCS_ID = 0 AND order_id=" + oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["PROJECT_ID"]?.ToString();
                                retval = oTools.GetData(oTools.Native, strCommand, ref dsDocumentGrid, ref szErrorMessage);
                                if (retval == 1 && dsDocumentGrid != null && dsDocumentGrid.Tables.Count > 0 && dsDocumentGrid.Tables[0].Rows.Count > 0 && dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_ID"].ToString().Length > 0)
                                {
                                    if (dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_NAME"] != DBNull.Value)
                                        oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["WF_TEAM_NAME"] = Convert.ToString(dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_NAME"]);
                                    if (dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_ID"] != DBNull.Value)
                                        oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["WF_TEAM_ID"] = dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_ID"].ToString();
                                }
                            }
                            // Last fallback when both order lookups came back empty. Only
                            // WF_TEAM_ID and WF_TEAM_NAME are taken from the document-level
                            // default row.
                            if (dsDocumentGrid == null || dsDocumentGrid.Tables.Count == 0 || dsDocumentGrid.Tables[0].Rows.Count == 0)
                            {
                                strCommand[0] = "*,SELECT  SHT_SIZE,SHT_DESC,REV_SERIES_DTL_MSTR.REV_SERIES_ID,REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO,REV_SERIES_DTL_MSTR.INTERNAL_REV_NO, WF_TEAM_MST.WF_TEAM_NAME, DP_LEVEL_DOC.GENO_KEY, DP_LEVEL_DOC.CORRESPONDENCE_TYPE,   DP_LEVEL_DOC.WORK_FLOW_TEAM_ID WF_TEAM_ID,DP_LEVEL_DOC.GENO_CORRES  FROM      DP_LEVEL_DOC LEFT OUTER JOIN  WF_TEAM_MST ON DP_LEVEL_DOC.WORK_FLOW_TEAM_ID = WF_TEAM_MST.WF_TEAM_ID LEFT OUTER JOIN  REV_SERIES_DTL_MSTR ON DP_LEVEL_DOC.REVISION_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID  LEFT OUTER JOIN DOC_SIZE_MSTR ON DOC_SIZE_MSTR.SHT_SIZE = DP_LEVEL_DOC.SHEET_SIZE_ID  WHERE DP_LEVEL_DOC.GENO_KEY = " + oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["DOCUMENT_GENEALOGYID"]?.ToString();
                                retval = oTools.GetData(oTools.Native, strCommand, ref dsDocumentGrid, ref szErrorMessage);
                                if (retval == 1 && dsDocumentGrid != null && dsDocumentGrid.Tables.Count > 0 && dsDocumentGrid.Tables[0].Rows.Count > 0 && dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_ID"].ToString().Length > 0)
                                {
                                    if (dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_NAME"] != DBNull.Value)
                                        oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["WF_TEAM_NAME"] = Convert.ToString(dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_NAME"]);
                                    if (dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_ID"] != DBNull.Value)
                                        oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["WF_TEAM_ID"] = dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_ID"].ToString();
                                }
                            }
                        }
                        else if (oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["PROJECT_ID"] != DBNull.Value)
                        {
                            // Rows without a status code but with a project go straight to the
                            // order entry with no lifecycle status.
                            strCommand[0] = "*,SELECT OG.WF_TEAM_ID,WM.WF_TEAM_NAME FROM ORDER_GENEALOGY OG INNER JOIN WF_TEAM_MST WM ON OG.WF_TEAM_ID=WM.WF_TEAM_ID WHERE Geno_key=" + oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["DOCUMENT_GENEALOGYID"]?.ToString() + "AND ORD_LCS_ID = 0 AND order_id=" + oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["PROJECT_ID"]?.ToString();
                            retval = oTools.GetData(oTools.Native, strCommand, ref dsDocumentGrid, ref szErrorMessage);
                            if (retval == 1 && dsDocumentGrid != null && dsDocumentGrid.Tables.Count > 0 && dsDocumentGrid.Tables[0].Rows.Count > 0 && dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_ID"].ToString().Length > 0)
                            {
                                if (dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_NAME"] != DBNull.Value)
                                    oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["WF_TEAM_NAME"] = Convert.ToString(dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_NAME"]);
                                if (dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_ID"] != DBNull.Value)
                                    oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["WF_TEAM_ID"] = dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_ID"].ToString();
                            }
                        }
                        // With no status code, the document level default follows when the order
                        // lookup returned no rows or the document has no project.
                        if (oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["LCS_STATUS_CODE"].ToString().Length == 0 && (dsDocumentGrid == null || dsDocumentGrid.Tables.Count == 0 || dsDocumentGrid.Tables[0].Rows.Count == 0))
                        {
                            // Same document-level default query as the last fallback of the status
                            // branch.
                            strCommand[0] = "*,SELECT  SHT_SIZE,SHT_DESC,REV_SERIES_DTL_MSTR.REV_SERIES_ID,REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO,REV_SERIES_DTL_MSTR.INTERNAL_REV_NO, WF_TEAM_MST.WF_TEAM_NAME, DP_LEVEL_DOC.GENO_KEY, DP_LEVEL_DOC.CORRESPONDENCE_TYPE,   DP_LEVEL_DOC.WORK_FLOW_TEAM_ID WF_TEAM_ID,DP_LEVEL_DOC.GENO_CORRES  FROM      DP_LEVEL_DOC LEFT OUTER JOIN  WF_TEAM_MST ON DP_LEVEL_DOC.WORK_FLOW_TEAM_ID = WF_TEAM_MST.WF_TEAM_ID LEFT OUTER JOIN  REV_SERIES_DTL_MSTR ON DP_LEVEL_DOC.REVISION_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID  LEFT OUTER JOIN DOC_SIZE_MSTR ON DOC_SIZE_MSTR.SHT_SIZE = DP_LEVEL_DOC.SHEET_SIZE_ID  WHERE DP_LEVEL_DOC.GENO_KEY = " + oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["DOCUMENT_GENEALOGYID"]?.ToString();
                            retval = oTools.GetData(oTools.Native, strCommand, ref dsDocumentGrid, ref szErrorMessage);
                            if (retval == 1 && dsDocumentGrid != null && dsDocumentGrid.Tables.Count > 0 && dsDocumentGrid.Tables[0].Rows.Count > 0 && dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_ID"].ToString().Length > 0)
                            {
                                if (dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_NAME"] != DBNull.Value)
                                    oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["WF_TEAM_NAME"] = Convert.ToString(dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_NAME"]);
                                if (dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_ID"] != DBNull.Value)
                                    oDsGrid.Tables["DOCUMENTS"].Rows[iRow]["WF_TEAM_ID"] = dsDocumentGrid.Tables[0].Rows[0]["WF_TEAM_ID"].ToString();
                            }
                        }
                        // Commits every pending change in the whole dataset after each row.
                        oDsGrid.AcceptChanges();
                    }
                }
            }
            catch(Exception ex) { }
        }

        #endregion fillcustomproperties
        /// <summary>
        /// Saves the link or refer choice in Cache\wbsAttachementLinkReferType.xml under the
        /// application path, keyed by WBS id, login name and the type WBS_LINK_REFER_TYPE. Matching
        /// rows are updated, or a new row is added. Nothing is saved when neither radio button is
        /// checked, and any exception is dropped.
        /// </summary>
        private void CacheLinkRefer()
        {
            try
            {
                if (rdoLinkType.Checked || rdoRefType.Checked)
                {
                    DataSet Ds = new DataSet("wbs_AttachmentType_cache");
                    String sChecksPath = Path.Combine(oTools.ApplicationPath, "Cache");
                    // An existing cache file is loaded first so entries for other WBS ids and
                    // users are kept when the file is rewritten.
                    if (System.IO.File.Exists(sChecksPath + "\\wbsAttachementLinkReferType.xml"))
                    {
                        Ds.ReadXml(sChecksPath + "\\wbsAttachementLinkReferType.xml");
                    }
                    // The folder is created before any write, so the first save works on a fresh
                    // install.
                    if (!Directory.Exists(sChecksPath))
                    {
                        Directory.CreateDirectory(sChecksPath);
                    }
                    // There is a table only when a cache file was read. Otherwise a new one-row
                    // table is built below.
                    if (Ds != null && Ds.Tables.Count > 0)
                    {
                        // The filter places iWbsId without quotes and passes the login name
                        // through oTools.CompileSQL. The same filter is run up to three times.
                        if (Ds.Tables[0].Select("WBS_ID=" + iWbsId + " AND LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "' AND  TYPE='WBS_LINK_REFER_TYPE'") != null && Ds.Tables[0].Select("WBS_ID=" + iWbsId + " AND LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "' AND  TYPE='WBS_LINK_REFER_TYPE'").Length > 0)
                        {
                            // Every matching row is updated, so duplicate entries all receive the
                            // new value.
                            foreach (DataRow dr in Ds.Tables[0].Select("WBS_ID=" + iWbsId + " AND LOGIN_NAME='" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE='WBS_LINK_REFER_TYPE'"))
                            {
                                if (rdoLinkType.Checked)
                                {
                                    // The cache stores upper-case LINK and REFER. The grid's
                                    // RELATION column uses Link and Refer instead.
                                    dr["VALUE"] = "LINK";
                                }
                                else
                                {
                                    dr["VALUE"] = "REFER";
                                }
                                Ds.AcceptChanges();
                            }
                        }
                        else
                        {
                            // A new entry relies on the loaded table having the WBS_ID,
                            // LOGIN_NAME, TYPE and VALUE columns.
                            DataRow dw = Ds.Tables[0].NewRow();
                            dw["WBS_ID"] = iWbsId;
                            dw["LOGIN_NAME"] = oTools.LoginName;
                            dw["TYPE"] = "WBS_LINK_REFER_TYPE";
                            if (rdoLinkType.Checked)
                            {
                                dw["VALUE"] = "LINK";
                            }
                            else
                            {
                                dw["VALUE"] = "REFER";
                            }
                            Ds.Tables[0].Rows.Add(dw);
                            Ds.AcceptChanges();
                        }
                        // The old file is deleted and the whole dataset is written again, so the
                        // file always holds the full current set.
                        System.IO.File.Delete(sChecksPath + "\\wbsAttachementLinkReferType.xml");
                        Ds.WriteXml(sChecksPath + "\\wbsAttachementLinkReferType.xml");
                    }
                    else
                    {
                        // First save: builds a table with four string columns, so WBS_ID is stored
                        // as text.
                        DataTable dtp = new DataTable();
                        dtp.Columns.Add("WBS_ID", typeof(string));
                        dtp.Columns.Add("LOGIN_NAME", typeof(string));
                        dtp.Columns.Add("TYPE", typeof(string));
                        dtp.Columns.Add("VALUE", typeof(string));
                        DataRow dw = dtp.NewRow();
                        dw["WBS_ID"] = iWbsId;
                        dw["LOGIN_NAME"] = oTools.LoginName;
                        dw["TYPE"] = "WBS_LINK_REFER_TYPE";
                        if (rdoLinkType.Checked)
                            dw["VALUE"] = "LINK";
                        else
                            dw["VALUE"] = "REFER";
                        dtp.Rows.Add(dw);
                        Ds.Tables.Add(dtp);
                        Ds.WriteXml(sChecksPath + "\\wbsAttachementLinkReferType.xml");
                    }
                }
            }
            catch { }
        }

        #region "Events"

        #region "Button Events"

        /// <summary>
        /// Sets RELATION on every checked row (ICHK = 1) in the Documents table. Link is used when
        /// its radio button is checked, and Refer in every other case, including when neither is
        /// checked.
        /// </summary>
        private void btn_type_apply_Click(object sender, EventArgs e)
        {
            DataRow[] foundRows = oDsGrid.Tables["Documents"].Select("ICHK =" + 1.ToString());
            for (int iData = 0; iData < foundRows.Length; iData++)
            {
                if (rdoLinkType.Checked)
                    foundRows[iData]["RELATION"] = "Link";
                else
                    foundRows[iData]["RELATION"] = "Refer";
            }
            // Commits the changes so the updated rows no longer count as modified.
            oDsGrid.AcceptChanges();
        }
        #endregion "Button Events"
        #endregion "Events"

        #region "Dispose"
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are disposed only on an explicit dispose. The base form
            // is disposed in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
