/*
 * Loads the documents chosen for replacement into one of the form's grids and fills the
 * revision-number dropdown for the focused row. Each loader takes a prepared dataset: LoadDocList
 * output for task documents, or oDstask for the other sources. It adds the working columns the
 * replace grids bind to, marks every row selected and records each row's current revision index
 * and number in the OLD_USER_REV_* columns. It then calls a next-revision helper and binds the
 * table. All four loaders share the form-level oDS, replacing it and then binding its first table,
 * and use oTools for queries and error logging. Each returns 1 on success, or -1 with the message
 * in rsErr. ShowComboValue reads the focused row of gvReplaceRelDocs and lists the external
 * revision numbers of its revision series through GetRevisionSeriesDetailsForDocument or
 * DocumentTools.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;
using Workflow;
using Search;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Nodes;


namespace Document
{
    public partial class frmMultipleReplace : Form
    {
        #region Common Functions
        #region LoadTaskDocuments
        /// <summary>
        /// Loads task documents into the xtlMultipleReplace tree list. It takes the document rows
        /// produced by LoadDocList, looks up their WBS task links, and keeps only rows whose
        /// TASK_ID appears in oDstask. It then adds the replace columns, pulls revision data from
        /// DOC_INFO and runs the explorer bulk-update revision helper. Returns 1 on success, or -1
        /// with the error text in rsErr.
        /// </summary>
        int LoadTaskDocuments(ref string rsErr)
        {
            //This function loads the documents to the replace grid
            int functionReturnValue = -1;
            int lResult = -1;
            string lTaskDocumnetIDs = string.Empty;
            int nLstCount = 0;
            string[] loDkArgs = new string[1];
            DataSet oDocumentDs = null;
            string lErr = string.Empty;
            DataColumn[] parentCols = new DataColumn[1];
            DataColumn[] childCols = new DataColumn[1];
            // Receives the explorer bulk-update helper's result; only 1 lets the load continue.
            int lRevisionIndex = -1;
            string lDocIds = string.Empty;
          
            try
            {

                // LoadDocList fills oDS. A result of -1, a null oDS or a dataset with no tables
                // all abort the load with the same message.
                lResult = LoadDocList();
                if (lResult == -1) throw (new Exception("Error while collecting data."));
                if (oDS == null || oDS.Tables.Count == 0) throw (new Exception("Error while collecting data."));

                //Get The list of Task documents from Task_ID's
                foreach (DataRow lTaskRows in oDS.Tables[0].Rows)
                {
                    // Builds the tail of an "OBJECT_ID = ..." condition. The first id is written
                    // bare and each later one is prefixed with " OR OBJECT_ID = ". For ids 10, 20
                    // and 30 this gives "10 OR OBJECT_ID = 20 OR OBJECT_ID = 30", which completes
                    // the "OBJECT_ID = " already written in the WBS query.
                    if (nLstCount == 0)
                    {
                        lTaskDocumnetIDs += lTaskRows["IDOC_Id"].ToString();
                        nLstCount = 1;
                    }
                    else
                        lTaskDocumnetIDs = lTaskDocumnetIDs + " OR OBJECT_ID = " + Convert.ToInt32(lTaskRows["IDOC_Id"]).ToString();
                }

                //Get The list of Task documents from WBS Details based on Task
                loDkArgs[0] = "*,Select distinct WBS_OBJECTS.TASK_ID,case WBS_OBJECTS.LINK_TYPE WHEN 0 THEN 'Link'WHEN 1 THEN 'Refer'  END LINK_TYPE,case WBS_OBJECTS.LINK_TYPE WHEN 0 THEN 'Link'WHEN 1 THEN 'Refer'  END LINK_TYPE_M, WBS_OBJECTS.OBJECT_ID as IDOC_Id ,WBS_DETAILS.TASK_NAME from WBS_OBJECTS INNER JOIN WBS_DETAILS on WBS_DETAILS.task_id=WBS_OBJECTS.TASK_ID where  OBJECT_TYPE=0 AND ( OBJECT_ID = " + lTaskDocumnetIDs + ")";
                // Runs the WBS query against the native connection. Any result other than 1 is
                // turned into an exception carrying lErr, so the catch block reports it.
                lResult = oTools.GetData(oTools.Native, loDkArgs, ref oDocumentDs, ref lErr);
                if (lResult != 1) throw (new Exception(lErr));
                
                //WBS table has the latest revision . So IDOC_ID of WBs table is used to update the grid
                //WBS table has doc type information hence i used to filter the data
                lTaskDocumnetIDs = string.Empty;
                // Reuses lTaskDocumnetIDs as a DataTable.Select filter of the form "TASK_ID
                // IN(5,7)", built from the OBJECT_ID of each oDstask row. The closing bracket is
                // added only when at least one id was written.
                int lLstCount = 0;
                foreach (DataRow lDsWSRow in oDstask.Tables[0].Rows)
                {
                    if (lLstCount == 0)
                    {
                        lTaskDocumnetIDs += "TASK_ID IN(" + lDsWSRow["OBJECT_ID"]?.ToString();
                        lLstCount = 1;
                    }
                    else
                        lTaskDocumnetIDs += "," + lDsWSRow["OBJECT_ID"]?.ToString();
                }

                // If oDstask has no rows, the filter stays empty. DataTable.Select with an empty
                // filter returns every row, so no task filtering happens in that case.
                if (lTaskDocumnetIDs != null && lTaskDocumnetIDs != string.Empty)
                    lTaskDocumnetIDs += ")";
                DataRow[] lFoundRows;
                // Keeps only the document rows whose TASK_ID matches the filter, so oDS must carry
                // a TASK_ID column here.
                lFoundRows = oDS.Tables[0].Select(lTaskDocumnetIDs);

                DataSet lDsUpdatedRows = new DataSet();
                // Merging the selected rows into a fresh DataSet turns them into a standalone
                // table. The Copy that follows gives oDS that schema and data without the rows it
                // had before.
                lDsUpdatedRows.Merge(lFoundRows);
                oDS = null;
                oDS = new DataSet();
                oDS = lDsUpdatedRows.Copy();

                // Applies the same TASK_ID filter to the WBS result so that both datasets cover
                // the same tasks.
                lFoundRows = oDocumentDs.Tables[0].Select(lTaskDocumnetIDs);

                DataSet lDocumentDSUpdatedRows = new DataSet();
                lDocumentDSUpdatedRows.Merge(lFoundRows);
                oDocumentDs = null;
                oDocumentDs = new DataSet();
                oDocumentDs = lDocumentDSUpdatedRows.Copy();

                parentCols[0] = oDocumentDs.Tables[0].Columns["IDOC_Id"];
                childCols[0] = oDS.Tables[0].Columns["IDOC_Id"];
                
               
                // Creates the workflow helper over the shared oTools instance.
                oCworkFlow = new cWorkFlow(ref oTools);
                // These three columns are added without a Contains check, so the filtered table
                // must not already have them. Otherwise Columns.Add throws and the load returns
                // -1.
                oDS.Tables[0].Columns.Add("REPLACE_FILE_NAME", typeof(System.String));
                oDS.Tables[0].Columns.Add("REPLACE_COMMENT", typeof(System.String));
                oDS.Tables[0].Columns.Add("SELECT_REPLACE", typeof(Int32));
                if (!oDS.Tables[0].Columns.Contains("MODIFY"))
                    oDS.Tables[0].Columns.Add("MODIFY", typeof(System.Int32));
                if (!oDS.Tables[0].Columns.Contains("OLD_USER_REV_INDEX"))
                    oDS.Tables[0].Columns.Add("OLD_USER_REV_INDEX", typeof(System.Int32));
                if (!oDS.Tables[0].Columns.Contains("OLD_USER_REV_NO"))
                    oDS.Tables[0].Columns.Add("OLD_USER_REV_NO", typeof(System.String));
                if (!oDS.Tables[0].Columns.Contains("FILE_COMPOSITION"))
                    oDS.Tables[0].Columns.Add("FILE_COMPOSITION", typeof(System.Int32));
                // Commits the schema change and resets every row state to Unchanged, so the
                // defaults written next are not reported as pending edits through RowState.
                oDS.AcceptChanges();
                int numRevIndex = 0;
                // The select-all box is checked to match the loop below, which sets SELECT_REPLACE
                // to 1 on every row.
                chkSelectAll.Checked = true;
                
                foreach (DataRow lRow in oDS.Tables[0].Rows)
                {
                    lRow["SELECT_REPLACE"] = 1;
                    // DBNull.ToString() is empty, so both blank strings and nulls end up stored as
                    // DBNull.
                    if (lRow["REPLACE_FILE_NAME"].ToString() == string.Empty)
                    {
                        lRow["REPLACE_FILE_NAME"] = System.DBNull.Value;
                    }
                    // TryParse writes 0 when REV_NO_INDEX is blank or not numeric, so a row with
                    // "3" stores 3 and a row with "" stores 0 as its old revision index.
                    int.TryParse(lRow["REV_NO_INDEX"].ToString(), out numRevIndex);
                    lRow["OLD_USER_REV_INDEX"] = numRevIndex;
                    // Keeps the revision number shown before replacement, so the old value stays
                    // available after the next-revision helper fills in new ones.
                    lRow["OLD_USER_REV_NO"] = lRow["REVISION_NO"].ToString();
                    // FILE_COMPOSITION defaults to 0 when blank.
                    if (oDS.Tables[0].Columns.Contains("FILE_COMPOSITION") && lRow["FILE_COMPOSITION"].ToString().Length == 0)
                        lRow["FILE_COMPOSITION"] = 0;
                    // Accepts after each row so the defaults are committed as the row's original
                    // values.
                    oDS.AcceptChanges();
                }

                // Joins every IDOC_ID with commas, for example "10,20,30", for the IN clause of
                // the DOC_INFO query.
                for (int lnLstCount = 0; lnLstCount < oDS.Tables[0].Rows.Count; lnLstCount++)
                {
                    if (lDocIds.Length > 0)
                        lDocIds += ",";
                    lDocIds += oDS.Tables[0].Rows[lnLstCount]["IDOC_ID"].ToString();
                }

                // The DOC_INFO lookup runs only when the table holds more than one row.
                if (oDS != null && oDS.Tables.Count > 0
                    && oDS.Tables[0].Rows.Count > 1)
                {
                    string[] args = new string[1];
                    DataSet ldsRevId = new DataSet();
                    // Reads, for each listed document, its revision number value, revision series,
                    // GENO correspondence type and user revision series. The LEFT OUTER JOIN keeps
                    // documents that have no matching DP_LEVEL_DOC row, leaving GENO_TYPE null for
                    // them.
                    args[0] = "*, SELECT DOC_INFO.IDOC_ID ,"+
                        "DOC_INFO.REV_NO_VALUE AS REV_NO, "+
                        "DOC_INFO.REV_SERIES_ID AS REV_ID,"+
                        "DP_LEVEL_DOC.GENO_CORRES AS GENO_TYPE," +
                        "DOC_INFO.USER_REV_SERIES_ID "+//PATCH no: 67203/11245
                        "FROM DOC_INFO  LEFT OUTER JOIN DP_LEVEL_DOC ON DOC_INFO.GENO_KEY = DP_LEVEL_DOC.GENO_KEY " +
                        "WHERE DOC_INFO.IDOC_ID IN(" + lDocIds + ")";

                    // A failed or empty result is not treated as an error here; the merge is
                    // simply skipped and the rows keep their loaded values.
                    lResult = oTools.GetData(oTools.Native, args, ref ldsRevId, ref lErr);
                    if (lResult == 1 && ldsRevId != null && ldsRevId.Tables.Count > 0 && ldsRevId.Tables[0].Rows.Count > 0)
                    {
                        // Setting IDOC_ID as the primary key lets Merge match incoming rows to
                        // existing ones by document id and update their values in place. The key
                        // requires each IDOC_ID to appear only once in the table.
                        oDS.Tables[0].PrimaryKey = new System.Data.DataColumn[] { oDS.Tables[0].Columns["IDOC_ID"]};
                        // The incoming table is reduced to distinct rows over the five columns
                        // before merging. Under Merge's default schema handling, REV_NO, REV_ID,
                        // GENO_TYPE and USER_REV_SERIES_ID are added to oDS when missing.
                        oDS.Tables[0].Merge(new DataView(ldsRevId.Tables[0]).ToTable(true, new string[] { "IDOC_ID", "REV_NO", "REV_ID", "GENO_TYPE", "USER_REV_SERIES_ID" }));
                    }
                }

                // Computes the next revision values for the explorer source; anything other than 1
                // aborts the load with the helper's rsErr text.
                lRevisionIndex = GetNextRevisionNoforBulkUpdateFromExplorer(ref rsErr);
                if (lRevisionIndex != 1) throw (new Exception(rsErr));

                // After a successful revision step every row is flagged MODIFY = 1 and committed.
                if (lRevisionIndex == 1)
                {
                    foreach (DataRow lDsWSRow in oDS.Tables[0].Rows)
                    {
                        lDsWSRow["MODIFY"] = 1;
                        oDS.AcceptChanges();
                    }
                    
                }

                // The tree list builds its hierarchy by linking each row's TASK_Id to a parent
                // key, then focuses the first node before SetDisplayRectLocation runs.
                xtlMultipleReplace.DataSource = oDS.Tables[0].DefaultView;
                xtlMultipleReplace.ParentFieldName = "TASK_Id";
                xtlMultipleReplace.FocusedNode = xtlMultipleReplace.Nodes.FirstNode;
                SetDisplayRectLocation();
                
                functionReturnValue = 1;
            }
            catch (Exception ex)
            {
                // The error text goes back through rsErr. A failure while logging is swallowed so
                // the caller still receives -1.
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), rsErr, "LoadTaskDocuments", this.Name, "Document");
                }
                catch
                { }
            }
            return functionReturnValue;
        }
        #endregion
        #region LoadReleasedDocuments
        /// <summary>
        /// Prepares released documents for replacement in grdReplaceRelDocuments. It works directly
        /// on oDstask: oDS is assigned the same DataSet, so every column and value change is also
        /// visible through oDstask. It computes next revisions with GetNextRevisionNo and does not
        /// set MODIFY.
        /// </summary>
        int LoadReleasedDocuments(ref string rsErr)
        {
            int functionReturnValue = -1;
            int iRetval = -1;

            try
            {
                // oDS and oDstask now refer to the same object, not to a copy.
                oDS = oDstask;
                oDS.AcceptChanges();
                // Each column is added only when missing, so loading the same dataset again does
                // not throw.
                if (oDS.Tables[0].Columns.Contains("REPLACE_FILE_NAME") == false)
                    oDS.Tables[0].Columns.Add("REPLACE_FILE_NAME", typeof(System.String));
                if (oDS.Tables[0].Columns.Contains("REPLACE_COMMENT") == false)
                    oDS.Tables[0].Columns.Add("REPLACE_COMMENT", typeof(System.String));
                if (oDS.Tables[0].Columns.Contains("SELECT_REPLACE") == false)
                    oDS.Tables[0].Columns.Add("SELECT_REPLACE", typeof(System.Int32));
                if (oDS.Tables[0].Columns.Contains("OLD_USER_REV_INDEX") == false)
                    oDS.Tables[0].Columns.Add("OLD_USER_REV_INDEX", typeof(System.Int32));
                if (oDS.Tables[0].Columns.Contains("OLD_USER_REV_NO") == false)
                    oDS.Tables[0].Columns.Add("OLD_USER_REV_NO", typeof(System.String));
                if (oDS.Tables[0].Columns.Contains("REV_NO_INDEX") == false)
                    oDS.Tables[0].Columns.Add("REV_NO_INDEX", typeof(System.Int32));
                oDS.AcceptChanges();
                int numRevIndex = 0;
                chkSelectAll.Checked = true;
                // Tracks whether the current row has a usable USER_REV_NO_INDEX; it is reset to
                // true for each row.
                bool bIsIndexNull = true;
                foreach (DataRow lRow in oDS.Tables[0].Rows)
                {
                    lRow["SELECT_REPLACE"] = 1;
                    bIsIndexNull = true;
                    // Only a non-null, non-blank index is parsed. A value that fails to parse
                    // still clears the flag, but stores 0.
                    if (lRow["USER_REV_NO_INDEX"] != System.DBNull.Value)
                    {
                        if (lRow["USER_REV_NO_INDEX"].ToString().Trim().Length > 0)
                        {
                            int.TryParse(lRow["USER_REV_NO_INDEX"].ToString(), out numRevIndex);
                            lRow["OLD_USER_REV_INDEX"] = numRevIndex;
                            bIsIndexNull = false;
                        }
                    }

                    // The user revision number is kept as the old number when the row has an index
                    // or USER_REV_NO_STATUS is 1. Otherwise USER_REV_NO_VALUE is cleared. For
                    // example, a row with a blank index and status 0 loses its value and keeps a
                    // null OLD_USER_REV_NO.
                    if (!bIsIndexNull || oTools.ConvertToInt(lRow["USER_REV_NO_STATUS"].ToString()) == 1)
                    {
                        lRow["OLD_USER_REV_NO"] = lRow["USER_REV_NO_VALUE"].ToString();
                    }
                    else
                    {
                        lRow["USER_REV_NO_VALUE"] = System.DBNull.Value;
                    }
                    
                    oDS.AcceptChanges();
                }

                // Computes the next revision numbers for the released rows before binding; failure
                // aborts the load with the helper's message.
                iRetval = GetNextRevisionNo(ref rsErr);
                if (iRetval != 1) throw (new Exception(rsErr));
                grdReplaceRelDocuments.DataSource = oDS.Tables[0].DefaultView;
                functionReturnValue = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), rsErr, "LoadReleasedDocuments", this.Name, "Document");
                }
                catch
                { }
            }
            return functionReturnValue;
        }
        #endregion
        #region LoadWorkSpaceDocuments
        /// <summary>
        /// Prepares workspace documents for replacement in grdWSReplaceDocuments. Like the released
        /// loader, it edits oDstask in place through oDS. It also adds routing columns, fills
        /// revision data from DOC_INFO keyed by OBJECT_ID, runs the workspace revision helper and
        /// adjusts which grid columns the user can reveal.
        /// </summary>
        int LoadWorkSpaceDocuments(ref string rsErr)
        {
            int functionReturnValue = -1;
            List<int> li = new List<int>();
            DataSet ldsNoRev = new DataSet();
            int numRevisionNoIndex = 0;
            int iRetval = -1;
            string lFieldValues = string.Empty;
            try
            {
                // oDS shares the oDstask instance, so changes made here are also visible through
                // oDstask.
                oDS = oDstask;
                oDS.AcceptChanges();
                if (oDS.Tables[0].Columns.Contains("REPLACE_FILE_NAME") == false)
                    oDS.Tables[0].Columns.Add("REPLACE_FILE_NAME", typeof(System.String));
                if (oDS.Tables[0].Columns.Contains("REPLACE_COMMENT") == false)
                    oDS.Tables[0].Columns.Add("REPLACE_COMMENT", typeof(System.String));
                if (oDS.Tables[0].Columns.Contains("SELECT_REPLACE") == false)
                    oDS.Tables[0].Columns.Add("SELECT_REPLACE", typeof(System.Int32));
                // Routing columns back the send/route options on the workspace grid; each one is
                // added only when missing.
                if (oDS.Tables[0].Columns.Contains("CHK_ROUTE") == false)
                    oDS.Tables[0].Columns.Add("CHK_ROUTE", typeof(System.Int32));
                if (oDS.Tables[0].Columns.Contains("SELECT_STAGE_NAME") == false)
                    oDS.Tables[0].Columns.Add("SELECT_STAGE_NAME", typeof(System.String));
                if (oDS.Tables[0].Columns.Contains("STAGE_ID") == false)
                    oDS.Tables[0].Columns.Add("STAGE_ID", typeof(System.Int32));
                if (oDS.Tables[0].Columns.Contains("SELECTED_STAGE_ID") == false)
                    oDS.Tables[0].Columns.Add("SELECTED_STAGE_ID", typeof(System.Int32));
                if (oDS.Tables[0].Columns.Contains("COMMENT_ROUT") == false)
                    oDS.Tables[0].Columns.Add("COMMENT_ROUT", typeof(System.String));
                if (oDS.Tables[0].Columns.Contains("ROUTING_REQ") == false)
                    oDS.Tables[0].Columns.Add("ROUTING_REQ", typeof(System.Int32));
                if (oDS.Tables[0].Columns.Contains("REQ_ROUT") == false)
                    oDS.Tables[0].Columns.Add("REQ_ROUT", typeof(System.String));
                if (oDS.Tables[0].Columns.Contains("ALTER_DATE_ROUT") == false)
                    oDS.Tables[0].Columns.Add("ALTER_DATE_ROUT", typeof(System.String));
                if (oDS.Tables[0].Columns.Contains("SUBJ_ROUT") == false)
                    oDS.Tables[0].Columns.Add("SUBJ_ROUT", typeof(System.String));
                if (!oDS.Tables[0].Columns.Contains("MODIFY"))
                    oDS.Tables[0].Columns.Add("MODIFY", typeof(System.Int32));
                if (!oDS.Tables[0].Columns.Contains("OLD_USER_REV_INDEX"))
                    oDS.Tables[0].Columns.Add("OLD_USER_REV_INDEX", typeof(System.Int32));
                if (!oDS.Tables[0].Columns.Contains("OLD_USER_REV_NO"))
                    oDS.Tables[0].Columns.Add("OLD_USER_REV_NO", typeof(System.String));
                if (!oDS.Tables[0].Columns.Contains("FILE_COMPOSITION"))
                    oDS.Tables[0].Columns.Add("FILE_COMPOSITION", typeof(System.Int32));
                oDS.AcceptChanges();
                int numRevIndex = 0;
                chkSelectAll.Checked = true;
                foreach (DataRow lRow in oDS.Tables[0].Rows)
                {
                    lRow["SELECT_REPLACE"] = 1;
                    // Every row starts selected for replacement but not marked for routing.
                    lRow["CHK_ROUTE"] = 0;
                    if (lRow["REPLACE_FILE_NAME"].ToString() == string.Empty)
                    {
                        lRow["REPLACE_FILE_NAME"] = System.DBNull.Value;
                    }
                    // A blank or non-numeric REV_NO_INDEX is stored as 0.
                    int.TryParse(lRow["REV_NO_INDEX"].ToString(), out numRevIndex);
                    lRow["OLD_USER_REV_INDEX"] = numRevIndex;
                    // Workspace rows take their old revision number from REV_NO_VALUE rather than
                    // REVISION_NO.
                    lRow["OLD_USER_REV_NO"] = lRow["REV_NO_VALUE"].ToString();
                    if (oDS.Tables[0].Columns.Contains("FILE_COMPOSITION") && lRow["FILE_COMPOSITION"].ToString().Length == 0)
                        lRow["FILE_COMPOSITION"] = 0;
                    oDS.AcceptChanges();
                }

                // Builds a comma-separated IDOC_ID list, for example "10,20", for the IN clause
                // below.
                for (int lnLstCount = 0; lnLstCount < oDS.Tables[0].Rows.Count; lnLstCount++)
                {
                    if (lFieldValues.Length > 0)
                        lFieldValues += ",";
                    lFieldValues += oDS.Tables[0].Rows[lnLstCount]["IDOC_ID"].ToString();
                }

                if (oDS != null && oDS.Tables.Count > 0
                    && oDS.Tables[0].Rows.Count > 1)
                {
                    int iRetval2 = -1;
                    string[] args = new string[1];
                    string err = string.Empty;
                    DataSet ldsRevId = new DataSet();
                    // IDOC_ID is returned under the alias OBJECT_ID so the incoming rows carry the
                    // same key column as the workspace table.
                    args[0] = "*, SELECT DOC_INFO.IDOC_ID AS OBJECT_ID," +
                        "DOC_INFO.REV_NO_VALUE AS REV_NO, " +
                        "DOC_INFO.REV_SERIES_ID AS REV_ID," +
                        "DP_LEVEL_DOC.GENO_CORRES AS GENO_TYPE," +
                        "DOC_INFO.USER_REV_SERIES_ID " +//PATCH no: 67203/11245
                        "FROM DOC_INFO  LEFT OUTER JOIN DP_LEVEL_DOC ON DOC_INFO.GENO_KEY = DP_LEVEL_DOC.GENO_KEY " +
                        "WHERE DOC_INFO.IDOC_ID IN(" + lFieldValues + ")";

                    // A failed or empty query is ignored here; only a successful result with rows
                    // is merged.
                    iRetval2 = oTools.GetData(oTools.Native, args, ref ldsRevId, ref err);
                    if (iRetval2 == 1 && ldsRevId != null && ldsRevId.Tables.Count > 0 && ldsRevId.Tables[0].Rows.Count > 0)
                    {
                        // OBJECT_ID becomes the primary key so Merge updates each workspace row
                        // from its DOC_INFO row. OBJECT_ID values must be unique for the key to be
                        // set.
                        oDS.Tables[0].PrimaryKey = new System.Data.DataColumn[] { oDS.Tables[0].Columns["OBJECT_ID"] };
                        oDS.Tables[0].Merge(new DataView(ldsRevId.Tables[0]).ToTable(true, new string[] { "OBJECT_ID", "REV_NO", "REV_ID", "GENO_TYPE", "USER_REV_SERIES_ID" }));
                    }
                }
                // Computes the next revision numbers for workspace rows; a result other than 1
                // aborts the load.
                iRetval = GetNextRevisionNoforBulkUpdateFromWRKSPC(ref rsErr);
                if (iRetval != 1) throw (new Exception(rsErr));

                // Once the revision step succeeds, every row is flagged MODIFY = 1 and committed.
                if (iRetval == 1)
                {
                    foreach (DataRow lDsWSRow in oDS.Tables[0].Rows)
                    {
                        lDsWSRow["MODIFY"] = 1;
                        oDS.AcceptChanges();
                    }
                }
                grdWSReplaceDocuments.DataSource = oDS.Tables[0].DefaultView;

                functionReturnValue = 1;
                // The send column is shown as the second visible column and offered in the column
                // chooser.
                gcSend.Visible = true;
                gcSend.VisibleIndex = 1;
                gcSend.OptionsColumn.ShowInCustomizationForm = true;
                // Each column that is hidden at this point is also removed from the customization
                // form, so the user cannot bring it back through the column chooser.
                if (gcUserRevisionNumber1.Visible == false)
                {
                    gcUserRevisionNumber1.OptionsColumn.ShowInCustomizationForm = false;
                }

                if (gcLINK_TYPE1.Visible == false)
                {
                    gcLINK_TYPE1.OptionsColumn.ShowInCustomizationForm = false;
                }

                if (gcIDOC_ID1.Visible == false)
                {
                    gcIDOC_ID1.OptionsColumn.ShowInCustomizationForm = false;
                }

                if (gcREV_SERIES_ID1.Visible == false)
                {
                    gcREV_SERIES_ID1.OptionsColumn.ShowInCustomizationForm = false;
                }

                if (gcREVISION_NO1.Visible == false)
                {
                    gcREVISION_NO1.OptionsColumn.ShowInCustomizationForm = false;
                }

                if (gcDOC_STATUS1.Visible == false)
                {
                    gcDOC_STATUS1.OptionsColumn.ShowInCustomizationForm = false;
                }

                if (gcSTAGE_ID.Visible == false)
                {
                    gcSTAGE_ID.OptionsColumn.ShowInCustomizationForm = false;
                }

                if (gcCOMMENT_ROUT.Visible == false)
                {
                    gcCOMMENT_ROUT.OptionsColumn.ShowInCustomizationForm = false;
                }

                if (gcREQ_ROUT.Visible == false)
                {
                    gcREQ_ROUT.OptionsColumn.ShowInCustomizationForm = false;
                }

                if (gcALTER_DATE_ROUT.Visible == false)
                {
                    gcALTER_DATE_ROUT.OptionsColumn.ShowInCustomizationForm = false;
                }

                if (gcSUBJ_ROUT.Visible == false)
                {
                    gcSUBJ_ROUT.OptionsColumn.ShowInCustomizationForm = false;
                }

                if (gridColumn26.Visible == false)
                {
                    gridColumn26.OptionsColumn.ShowInCustomizationForm = false;
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), rsErr, "LoadWorkSpaceDocuments", this.Name, "Document");
                }
                catch
                { }
            }
            return functionReturnValue;
        }
        #endregion
        #region LoadBulkUpdateDocuments
        /// <summary>
        /// Prepares bulk-update documents for grdReplaceRelDocuments using oDstask in place. It
        /// first points the shared grid columns at the bulk-update field names, then adds the
        /// replace columns, records old revisions, runs GetNextRevisionNoforBulkUpdate and flags
        /// every row MODIFY = 1.
        /// </summary>
        int LoadBulkUpdateDocuments(ref string rsErr)
        {
            int functionReturnValue = -1;
            int lResult = -1;
            string lFieldValues = string.Empty;
            try
            {
                oDS = oDstask;
                oDS.AcceptChanges();
                // The released-document grid is shared with LoadReleasedDocuments, so its columns
                // are rebound to the field names of this source. The revision column becomes
                // REV_NO, which is one of the two field names ShowComboValue reacts to.
                gcDocumentnumber.FieldName = "DOCUMENT_NO";
                gcDocDescription.FieldName = "DOCUMENT_DESC";
                gcUserRevisionNumber.FieldName = "REV_NO";
                gcFileName.FieldName = "ORIGINAL_F_NAME";
                gcREV_SERIES_ID.FieldName = "REV_ID";
                if (oDS.Tables[0].Columns.Contains("REPLACE_FILE_NAME") == false)
                    oDS.Tables[0].Columns.Add("REPLACE_FILE_NAME", typeof(System.String));
                if (oDS.Tables[0].Columns.Contains("REPLACE_COMMENT") == false)
                    oDS.Tables[0].Columns.Add("REPLACE_COMMENT", typeof(System.String));
                if (oDS.Tables[0].Columns.Contains("SELECT_REPLACE") == false)
                    oDS.Tables[0].Columns.Add("SELECT_REPLACE", typeof(System.Int32));
                // FILE_COMPOSITION is not added for this source; the loop below defaults it only
                // when the table already has it.
                if (!oDS.Tables[0].Columns.Contains("MODIFY"))
                    oDS.Tables[0].Columns.Add("MODIFY", typeof(System.Int32));
                if (!oDS.Tables[0].Columns.Contains("OLD_USER_REV_INDEX"))
                    oDS.Tables[0].Columns.Add("OLD_USER_REV_INDEX", typeof(System.Int32));
                if (!oDS.Tables[0].Columns.Contains("OLD_USER_REV_NO"))
                    oDS.Tables[0].Columns.Add("OLD_USER_REV_NO", typeof(System.String));
              
                oDS.AcceptChanges();
                int numRevIndex = 0;
                chkSelectAll.Checked = true;
                foreach (DataRow lRow in oDS.Tables[0].Rows)
                {
                    lRow["SELECT_REPLACE"] = 1;
                    if (lRow["REPLACE_FILE_NAME"].ToString() == string.Empty)
                    {
                        lRow["REPLACE_FILE_NAME"] = System.DBNull.Value;
                    }
                    // A blank or non-numeric REV_NO_INDEX becomes 0.
                    int.TryParse(lRow["REV_NO_INDEX"].ToString(), out numRevIndex);
                    lRow["OLD_USER_REV_INDEX"] = numRevIndex;
                    lRow["OLD_USER_REV_NO"] = lRow["REV_NO_VALUE"].ToString();
                    if (oDS.Tables[0].Columns.Contains("FILE_COMPOSITION") &&lRow["FILE_COMPOSITION"].ToString().Length == 0)
                        lRow["FILE_COMPOSITION"] = 0;
                    oDS.AcceptChanges();
                }


                // Any result other than 1 aborts the load with the helper's message; on success
                // every row is flagged MODIFY = 1.
                lResult = GetNextRevisionNoforBulkUpdate(ref rsErr);
                if (lResult != 1) throw (new Exception(rsErr));
                if (lResult == 1)
                {
                    foreach (DataRow lDsWSRow in oDS.Tables[0].Rows)
                    {
                        lDsWSRow["MODIFY"] = 1;
                        oDS.AcceptChanges();
                    }
                }
                
                grdReplaceRelDocuments.DataSource = oDS.Tables[0].DefaultView;
                functionReturnValue = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), rsErr, "LoadBulkUpdateDocuments", this.Name, "Document");
                }
                catch
                { }
            }
            return functionReturnValue;
        }
        #endregion
        #region GetRevisionSeriesDetailsForDocument
        /// <summary>
        /// Queries the revision series with id iRevSeriesId, returning one row per series detail
        /// with the header description and the external and internal revision numbers. The GetData
        /// result is returned as is, and ShowComboValue treats a value above 0 as success. If an
        /// exception occurs, sErr takes its message and the return value stays at 0 unless GetData
        /// had already set it.
        /// </summary>
        public int GetRevisionSeriesDetailsForDocument(int iRevSeriesId, ref DataSet oDsRevSeries,ref string sErr)
        {
            //This function is used to get revision series detail
            string[] oDkArgs = new string[1];
            int functionReturnValue = 0;
            try
            {
               oDkArgs[0] = "*,SELECT REV_SERIES_HDR_MST.DESCR,REV_SERIES_DTL_MSTR.EXTERNAL_REV_NO,REV_SERIES_DTL_MSTR.INTERNAL_REV_NO,REV_SERIES_DTL_MSTR.REV_SERIES_ID FROM  REV_SERIES_HDR_MST INNER JOIN REV_SERIES_DTL_MSTR ON REV_SERIES_HDR_MST.REV_SERIES_ID = REV_SERIES_DTL_MSTR.REV_SERIES_ID WHERE REV_SERIES_HDR_MST.REV_SERIES_ID=" + iRevSeriesId.ToString();
               functionReturnValue = oTools.GetData(oTools.Native, oDkArgs, ref oDsRevSeries, ref sErr);
                return functionReturnValue;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return functionReturnValue;
            }
        }
        #endregion
        #region ShowComboValue
        /// <summary>
        /// Fills the rpiInternalRevNo dropdown with the external revision numbers valid for the
        /// focused row of gvReplaceRelDocs. It acts only when the focused column is REV_NO or
        /// REV_NO_VALUE and the row's GENO_TYPE is 0. It picks the revision series by comparing the
        /// row's REV_ID with the REV_ID stored in oDS for the same IDOC_ID.
        /// </summary>
        void ShowComboValue()
        {
            //This function is used to show the combo values based on source of replace
            DataSet oDs = new DataSet();
            DataSet lDsRelRevId = new DataSet();
            DataTable lTblDocument = new DataTable();
            DataSet oDsRevSeries=null;
            DevExpress.XtraGrid.Columns.GridColumn oRevColumn = null;
            int[] iVal = new int[100];
            string sErr = string.Empty;
            string[] args = new string[1];
            
            int iRetval = -1;

            int iRetval1 = 0;
            int iDocId=0;
            int iRelRevId = 0;
            int iDocRelRevId = 0;
            
            CommomSearch loCommomSearch = new CommomSearch(ref oTools);
            DocumentTools loTools = new DocumentTools(ref oTools);

            try
            {
                grdReplaceRelDocuments.Refresh();
          
                // Posting the active editor commits any value still being typed, so GetDataRow
                // below returns the edited value.
                gvReplaceRelDocs.PostEditor();
                grdReplaceRelDocuments.MainView.PostEditor();
                if (gvReplaceRelDocs.FocusedRowHandle > -1)
                {
                    if (gvReplaceRelDocs.FocusedRowHandle < 0) return;
                    // Copies the view's schema and rows into a new table, then clears the rows and
                    // imports only the focused row. The result is a detached one-row table with
                    // the same columns.
                    lTblDocument = ((System.Data.DataView)grdReplaceRelDocuments.FocusedView.DataSource).ToTable();
                    lTblDocument.Rows.Clear();
                    lTblDocument.ImportRow(((DevExpress.XtraGrid.Views.Base.ColumnView)(grdReplaceRelDocuments.FocusedView)).GetDataRow(((DevExpress.XtraGrid.Views.Base.ColumnView)(grdReplaceRelDocuments.FocusedView)).FocusedRowHandle));
                   
                    if (gvReplaceRelDocs.FocusedRowHandle > -1 && lTblDocument.Rows.Count > 0)
                    {
                        oRevColumn = gvReplaceRelDocs.FocusedColumn;
                        if (oRevColumn == null) return;
                        // The list is emptied on every call, so a row without a matching series
                        // ends up with an empty dropdown. HideTextEditor means the user can only
                        // pick from the list, not type.
                        rpiInternalRevNo.Items.Clear();
                        rpiInternalRevNo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
                        if (oRevColumn.FieldName == "REV_NO" || oRevColumn.FieldName == "REV_NO_VALUE")
                        {
                            DataRow[] Row = null;
                            if (lTblDocument == null) return;
                            if (lTblDocument.Rows.Count > 0)
                            {
                                if (lTblDocument.Rows[0]["IDOC_ID"].ToString() != string.Empty)
                                {
                                    // A blank or non-numeric id leaves iDocId at 0, and no lookup
                                    // in oDS happens.
                                    int.TryParse(lTblDocument.Rows[0]["IDOC_ID"].ToString(),out iDocId);
                                }
                                if (lTblDocument.Rows[0]["REV_ID"].ToString() != string.Empty)
                                {
                                    int.TryParse(lTblDocument.Rows[0]["REV_ID"].ToString(), out iRelRevId);
                                }
                                if (iDocId > 0)
                                {
                                    // iDocRelRevId is the REV_ID held in oDS for the same
                                    // document; it stays 0 when no row matches.
                                    Row = oDS.Tables[0].Select("IDOC_ID=" + iDocId.ToString());
                                    if (Row.Length != 0)
                                    {
                                        int.TryParse(Row[0]["REV_ID"].ToString(), out iDocRelRevId);
                                    }
                                }
                               
                                if (lTblDocument.Rows[0]["GENO_TYPE"].ToString() != string.Empty)
                                {
                                    // Only GENO_TYPE 0 gets a list. A non-numeric value makes
                                    // Convert.ToInt32 throw, which is caught and shown as a
                                    // warning.
                                    if (Convert.ToInt32(lTblDocument.Rows[0]["GENO_TYPE"].ToString()) == 0)
                                    {
                                        sErr = string.Empty;
                                        // The row's series differs from the one in oDS and is set,
                                        // so the row's series is used. For example, row REV_ID 4
                                        // and oDS REV_ID 2 list series 4 through this form's own
                                        // query method.
                                        if (iRelRevId != iDocRelRevId && iRelRevId > 0)
                                        {
                                            iRetval1 = GetRevisionSeriesDetailsForDocument(iRelRevId, ref oDsRevSeries, ref sErr);
                                            if (iRetval1 > 0)
                                            {
                                                if (oDsRevSeries != null && oDsRevSeries.Tables.Count > 0 && oDsRevSeries.Tables[0].Rows.Count > 0)
                                                {
                                                    foreach (DataRow dr in oDsRevSeries.Tables[0].Rows)
                                                    {
                                                        rpiInternalRevNo.Items.Add(dr["EXTERNAL_REV_NO"].ToString());
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            }
                                        }
                                        else if (iRelRevId != iDocRelRevId && !(iRelRevId > 0))
                                        {
                                            iRetval1 = loTools.GetRevisionSeriesDetailsForDocument(iDocRelRevId, ref oDsRevSeries, ref sErr);
                                            if (iRetval1 > 0)
                                            {
                                                if (oDsRevSeries != null && oDsRevSeries.Tables.Count > 0 && oDsRevSeries.Tables[0].Rows.Count > 0)
                                                {
                                                    foreach (DataRow dr in oDsRevSeries.Tables[0].Rows)
                                                    {
                                                        rpiInternalRevNo.Items.Add(dr["EXTERNAL_REV_NO"].ToString());
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                return;
                                            }
                                        }
                                        else if (iDocRelRevId == iRelRevId)
                                        {
                                            iRetval1 = loTools.GetRevisionSeriesDetailsForDocument(iDocRelRevId, ref oDsRevSeries, ref sErr);
                                            if (iRetval1 > 0)
                                            {
                                                if (oDsRevSeries != null && oDsRevSeries.Tables.Count > 0 && oDsRevSeries.Tables[0].Rows.Count > 0)
                                                {
                                                    rpiInternalRevNo.Items.Clear();
                                                    foreach (DataRow dr in oDsRevSeries.Tables[0].Rows)
                                                    {
                                                        rpiInternalRevNo.Items.Add(dr["EXTERNAL_REV_NO"].ToString());
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is shown as a warning and logged; a failure while logging is
                // ignored.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SaveComboValue", this.Name, "Document");
                }
                catch
                { }
            }
            finally
            {
                // Drops the references to the helper objects and temporaries; nothing here is
                // disposed.
                loCommomSearch = null;
                iVal = null;
                loTools = null;
                oDs = null;
                lDsRelRevId = null;
                lTblDocument = null;

                args = null;
            }
        }
        #endregion
        #endregion
    }
}
