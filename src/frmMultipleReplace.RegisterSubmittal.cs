/*
 * RegisterSubmittal pairs the files of a submittal dataset (FILE_NAME, FILE_ID) with document rows
 * and writes the chosen file into each row's REPLACE_FILE_NAME, so the replace grid shows which
 * document each file will replace. In AutoReplaceALL mode it builds SQL from the file names or
 * from AdvancedAutoLinkFiles and loads fresh rows into oDS. It then fills in the matches, drops
 * rows with a duplicate IDOC_ID or no match, computes next revisions and binds the grid. The other
 * modes instead work on rows already in oDS, touching only rows with SELECT_REPLACE = 1, and match
 * by document number, by advanced query results or by original file name. Form fields carry the
 * state: miObjectType, isAdvancedOption, oDtAutoLinkDetails, boFilenameattach, oDS and the grid
 * and label controls. Exceptions are logged through oTools.ErrorLog, and the cursor is reset on
 * every exit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;
using System.IO;
using WSecurity;
using Nucleus_GateWay;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Columns;

namespace Document
{
    public partial class frmMultipleReplace : Form
    {
        /// <summary>
        /// Reads only oDsSubmittal.Tables[0] and returns nothing. Its result is the state left in
        /// oDS, lblResultCount, the grid and btnOK. Stop conditions show a message box and return
        /// early without raising an error.
        /// </summary>
        private void RegisterSubmittal(DataSet oDsSubmittal)
        {
            try
            {
                // AutoReplaceALL cannot work without auto-link settings, so an empty or missing
                // oDtAutoLinkDetails stops the method before the grid or oDS is touched.
                if (miObjectType == Enumerators.BulkReplace.AutoReplaceALL)
                {
                    if (oDtAutoLinkDetails == null || !(oDtAutoLinkDetails.Rows.Count > 0))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2982"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        return;
                    }
                }
                // A null submittal dataset or an empty first table makes the call do nothing. A
                // non-null dataset must have at least one table, or Tables[0] throws and the outer
                // catch logs it.
                if (oDsSubmittal != null && oDsSubmittal.Tables[0].Rows.Count > 0)
                {

                    // Hidden until a new result count is known, so a stale count from an earlier
                    // search is not shown while matching runs.
                    lblResultCount.Visible = false;
                    String sNos = string.Empty;
                    String sErrorResult = string.Empty;
                    string sOldFileNames = string.Empty;
                    string sImprintFileNames = string.Empty;
                    String[] arrQry = null;
                    // Shared between the name-list step and the matching step: set by TryParse
                    // from CHAR_STRING, and left at 0 when CHAR_STRING is "ALL", which later means
                    // "use the whole name".
                    int iCharCount = 0;
                    int iCompoCheck = 0;

                    if (miObjectType == Enumerators.BulkReplace.AutoReplaceALL && oDtAutoLinkDetails != null && oDtAutoLinkDetails.Rows.Count > 0)
                    {
                        // Starts from an empty dataset and unbinds the grid if it had rows, so
                        // results from an earlier search cannot mix with this one.
                        oDS = new DataSet();
                        if (gvReplaceRelDocs.RowCount > 0) grdReplaceRelDocuments.DataSource = null;
                        #region Simple Option

                        //Attaching using Submittal autolink option
                        if (!isAdvancedOption)
                        {
                            // The simple option acts only when there is exactly one auto-link row
                            // and its OPTION is "0". In any other case no names are collected and
                            // the empty-list check below stops the method.
                            if (oDtAutoLinkDetails != null && oDtAutoLinkDetails.Rows.Count == 1 && oDtAutoLinkDetails.Rows[0]["OPTION"].ToString() == "0")
                            {
                                // "ALL" is matched case-insensitively and means the full base name
                                // of each file is used as the document number.
                                if (oDtAutoLinkDetails.Rows[0]["CHAR_STRING"].ToString().ToUpper() == "ALL")
                                {
                                    for (int j = 0; j < oDsSubmittal.Tables[0].Rows.Count; j++)
                                    {
                                        // Builds an SQL IN list: each base name is wrapped as a
                                        // Unicode literal with embedded single quotes doubled, and
                                        // each item ends with a comma. Example: "A-1.pdf" and
                                        // "B'2.dwg" give " N'A-1', N'B''2',".
                                        sOldFileNames = sOldFileNames + " N'" + Path.GetFileNameWithoutExtension(oDsSubmittal.Tables[0].Rows[j]["FILE_NAME"].ToString()).Replace("'", "''") + "',";
                                    }
                                }
                                else
                                {
                                    string substringvalue = string.Empty;
                                    // Any CHAR_STRING other than "ALL" must be an integer count of
                                    // leading characters. A non-numeric value shows a warning and
                                    // stops before any query runs.
                                    if (!int.TryParse(oDtAutoLinkDetails.Rows[0]["CHAR_STRING"].ToString(), out iCharCount))
                                    {
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1803"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                        return;
                                    }
                                    else
                                    {
                                        for (int j = 0; j < oDsSubmittal.Tables[0].Rows.Count; j++)
                                        {
                                            // Names longer than iCharCount are cut to their first
                                            // iCharCount characters, and shorter names are used
                                            // whole. Example: with iCharCount 5, "ABCDE-rev2.pdf"
                                            // gives "ABCDE" and "AB.pdf" gives "AB".
                                            if (Path.GetFileNameWithoutExtension(oDsSubmittal.Tables[0].Rows[j]["FILE_NAME"].ToString()).Length > iCharCount)
                                                sOldFileNames = sOldFileNames + " N'" + Path.GetFileNameWithoutExtension(oDsSubmittal.Tables[0].Rows[j]["FILE_NAME"].ToString()).Substring(0, iCharCount).Replace("'", "''") + "',";
                                            else
                                                sOldFileNames = sOldFileNames + " N'" + Path.GetFileNameWithoutExtension(oDsSubmittal.Tables[0].Rows[j]["FILE_NAME"].ToString()).Replace("'", "''") + "',";
                                        }
                                    }
                                }
                            }

                            // With no names collected, for example when the auto-link row did not
                            // pass the check above, there is nothing to query, so the user is told
                            // and the method stops.
                            if (sOldFileNames.Length < 1 && sImprintFileNames.Length < 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2122"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                return;
                            }
                            string oldFilename = string.Empty;
                            if (sOldFileNames.Length > 0)
                            {
                                // Drops the trailing comma so the IN list is valid. oldFilename
                                // feeds the query, and sOldFileNames is used afterwards only for
                                // its length.
                                oldFilename = sOldFileNames.Remove(sOldFileNames.Length - 1, 1);
                            }
                            if (sImprintFileNames.Length > 0)
                            {
                                sImprintFileNames = sImprintFileNames.Remove(sImprintFileNames.Length - 1, 1);
                            }
                            // A single statement is built. It begins with "*, ", the same prefix
                            // the advanced path puts on its combined statement before passing it
                            // to oTools.GetData.
                            arrQry = new string[1];
                            if (sOldFileNames.Length > 0)
                            {
                                // Selects the document rows (DOC_INFO joined to FILE_INDEX and
                                // DP_LEVEL_DOC) whose DOC_NO is in the list and whose
                                // FILE_COMPOSITION is 0. SELECT_REPLACE comes back as 1, and
                                // REPLACE_FILE_NAME, REPLACE_COMMENT and LINK_TYPE come back as
                                // empty strings that the matching loop fills later.
                                arrQry[0] = "*, SELECT 1 AS  SELECT_REPLACE,DOC_NO,DOC_DESCRIPTION,REV_NO_VALUE,'' AS REPLACE_FILE_NAME,  ORIGINAL_F_NAME,'' AS REPLACE_COMMENT,'' AS LINK_TYPE,IDOC_ID,INT_REV_NO, REV_SERIES_ID,DOC_TYPE,SHEET_NO,DOC_STATUS,REV_NO_INDEX,REV_SERIES_ID, VERSION_NO,REV_NO_INDEX AS OLD_USER_REV_INDEX,REV_NO_VALUE AS OLD_USER_REV_NO,DOC_INFO.GENO_KEY,IS_PUBLISHED,FILE_INDEX.FILE_TYPE,FILE_INDEX.IS_ENCRYPTED,DOC_INFO.FILE_ID , FILE_COMPOSITION,REV_SERIES_ID AS REV_ID, GENO_CORRES AS GENO_TYPE  FROM DOC_INFO  INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID   INNER JOIN DP_LEVEL_DOC ON DP_LEVEL_DOC.GENO_KEY = DOC_INFO.GENO_KEY  WHERE FILE_COMPOSITION=" + 0 + " and DOC_NO IN(" + oldFilename + ")";
                            }
                            // The two selects are joined only when both name lists exist, so the
                            // statement never starts or ends with a bare UNION.
                            if (sOldFileNames.Length > 0 && sImprintFileNames.Length > 0)
                            {
                                arrQry[0] = arrQry[0] + " UNION ";
                            }
                            if (sImprintFileNames.Length > 0)
                            {
                                // Same column list as the first select but for FILE_COMPOSITION 1;
                                // the columns must stay in the same order and number for the UNION
                                // to work.
                                arrQry[0] = arrQry[0] + " SELECT 1 AS  SELECT_REPLACE,DOC_NO,DOC_DESCRIPTION,REV_NO_VALUE,'' AS REPLACE_FILE_NAME,  ORIGINAL_F_NAME,'' AS REPLACE_COMMENT,'' AS LINK_TYPE,IDOC_ID,INT_REV_NO, REV_SERIES_ID,DOC_TYPE,SHEET_NO,DOC_STATUS,REV_NO_INDEX,REV_SERIES_ID, VERSION_NO,REV_NO_INDEX AS OLD_USER_REV_INDEX,REV_NO_VALUE AS OLD_USER_REV_NO,GENO_KEY,IS_PUBLISHED,FILE_INDEX.FILE_TYPE,FILE_INDEX.IS_ENCRYPTED,DOC_INFO.FILE_ID ,FILE_COMPOSITION,REV_SERIES_ID AS REV_ID, GENO_CORRES AS GENO_TYPE  FROM DOC_INFO INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID  INNER JOIN DP_LEVEL_DOC ON DP_LEVEL_DOC.GENO_KEY = DOC_INFO.GENO_KEY  WHERE FILE_COMPOSITION=" + 1 + " and DOC_NO IN(" + sImprintFileNames + ")";
                            }
                            oDS = new DataSet();
                            // GetData replaces oDS through the ref parameter and puts any error
                            // text in sErrorResult, which this path does not read. The code below
                            // assumes oDS has at least one table afterwards.
                            oTools.GetData(oTools.Native, arrQry, ref oDS, ref sErrorResult);
                            // MODIFY, SUBMITTAL_FILE_ID and SUBMITTAL_FILE_NAME are not returned
                            // by the query, so they are added when absent; otherwise the
                            // assignments in the matching loop would throw.
                            if (!oDS.Tables[0].Columns.Contains("MODIFY"))
                            {
                                oDS.Tables[0].Columns.Add("MODIFY");
                            }
                            if (!oDS.Tables[0].Columns.Contains("SUBMITTAL_FILE_ID"))
                            {
                                oDS.Tables[0].Columns.Add("SUBMITTAL_FILE_ID");
                            }
                            if (!oDS.Tables[0].Columns.Contains("SUBMITTAL_FILE_NAME"))
                            {
                                oDS.Tables[0].Columns.Add("SUBMITTAL_FILE_NAME");
                            }

                            if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow dr in oDS.Tables[0].Rows)
                                {
                                    if (dr != null)
                                    {
                                        // A missing or non-numeric FILE_COMPOSITION parses to 0,
                                        // so such rows are treated as ordinary composition-0
                                        // documents and do get matched.
                                        int.TryParse(dr["FILE_COMPOSITION"].ToString(), out iCompoCheck);
                                        if (iCompoCheck == 0)
                                        {
                                            for (int j = 0; j < oDsSubmittal.Tables[0].Rows.Count; j++)
                                            {
                                                string substringvalue = string.Empty;
                                                // The match key is the upper-cased base name cut to
                                                // iCharCount characters, or the whole name when
                                                // iCharCount is 0 ("ALL"). Example: iCharCount 4 and
                                                // "abcd123.pdf" give "ABCD", which matches DOC_NO
                                                // "abcd".
                                                string sFileName = Path.GetFileNameWithoutExtension(oDsSubmittal.Tables[0].Rows[j]["FILE_NAME"].ToString()).ToUpper();
                                                if (Path.GetFileNameWithoutExtension(oDsSubmittal.Tables[0].Rows[j]["FILE_NAME"].ToString()).ToUpper().Length < iCharCount)
                                                    substringvalue = sFileName;
                                                else if (iCharCount > 0)
                                                    substringvalue = sFileName.Substring(0, iCharCount);
                                                else
                                                    substringvalue = sFileName.Substring(0);

                                                if (substringvalue == dr["DOC_NO"].ToString().ToUpper())
                                                {
                                                    // Every submittal file is checked against every
                                                    // document row. If several files give the same key,
                                                    // the last one in submittal order overwrites the
                                                    // earlier ones, so each row ends with a single file.
                                                    dr["REPLACE_FILE_NAME"] = oDsSubmittal.Tables[0].Rows[j]["FILE_NAME"].ToString().Trim();
                                                    dr["SUBMITTAL_FILE_ID"] = oDsSubmittal.Tables[0].Rows[j]["FILE_ID"].ToString().Trim();
                                                    dr["SUBMITTAL_FILE_NAME"] = oDsSubmittal.Tables[0].Rows[j]["FILE_NAME"].ToString().Trim();
                                                    oDS.Tables[0].AcceptChanges();
                                                }
                                            }
                                        }
                                    }
                                }

                                oDS.Tables[0].AcceptChanges();
                            }

                        }
                        #endregion
                        #region Advanced Option
                        //Attaching using Submittal autolink option
                        //To retriew Docs which need to update 
                        else if (isAdvancedOption && oDtAutoLinkDetails != null && oDtAutoLinkDetails.Rows.Count > 0)
                        {
                            // A return value of 1 means the advanced auto-link step succeeded and
                            // filled arrQry, through the ref parameter, with separate select
                            // statements. Any other value leaves oDS empty, and the no-results
                            // warning follows.
                            if (AdvancedAutoLinkFiles(oDsSubmittal, ref arrQry, ref sErrorResult) == 1)
                            {
                                string[] arrQry1 = new string[1];
                                // Joins the statements into one: the first gets the "*, " prefix
                                // and the rest are appended with UNION. Example: ["Q1","Q2"]
                                // becomes "*, Q1 UNION Q2".
                                foreach (string strQry in arrQry)
                                {
                                    if (arrQry1[0] == null)
                                    {
                                        arrQry1[0] = "*, " + strQry;

                                    }
                                    else
                                    {
                                        arrQry1[0] = arrQry1[0] + " UNION " + strQry;
                                    }
                                }
                                if (arrQry1.Length > 0)
                                {
                                    Cursor.Current = Cursors.WaitCursor;
                                    sErrorResult = string.Empty;
                                    DataSet oDSSearch = new DataSet();
                                    // The combined result is loaded straight into oDS, which was
                                    // reset above, so it replaces rather than extends earlier
                                    // data.
                                    oTools.GetData(oTools.Native, arrQry1, ref oDS, ref sErrorResult);
                                    Cursor.Current = Cursors.Default;
                                }
                            }
                        }
                        #endregion
                        oDS.AcceptChanges();
                        // The advanced query result may lack SUBMITTAL_FILE_ID. The column is
                        // added so both paths leave the table with the same shape before filtering
                        // and revision lookup.
                        if (oDS.Tables.Count > 0 && !oDS.Tables[0].Columns.Contains("SUBMITTAL_FILE_ID"))
                        {
                            oDS.Tables[0].Columns.Add("SUBMITTAL_FILE_ID");
                        }
                        if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                        {
                            DataRow[] DrFilter = null;
                            try
                            {
                                // Removes duplicate documents by IDOC_ID. While a row's IDOC_ID
                                // still occurs more than once, the current row is removed and the
                                // index stepped back, so only the last row of each group survives.
                                // Example: three rows with IDOC_ID 7 at positions 0 to 2 lose the
                                // first two.
                                for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                                {
                                    // The filter splices IDOC_ID in unquoted, so it relies on
                                    // IDOC_ID holding a numeric value.
                                    DrFilter = oDS.Tables[0].Select("IDOC_ID=" + oDS.Tables[0].Rows[i]["IDOC_ID"].ToString());
                                    if (DrFilter.Length > 1)
                                    {
                                        // After RemoveAt the next row moves into index i, so i--
                                        // makes the loop look at that index again instead of
                                        // skipping a row.
                                        oDS.Tables[0].Rows.RemoveAt(i);
                                        oDS.Tables[0].AcceptChanges();
                                        i--;
                                        continue;
                                    }
                                    // Rows with no file assigned (an empty REPLACE_FILE_NAME) are
                                    // removed, so the grid lists only documents that will actually
                                    // be replaced.
                                    DrFilter = oDS.Tables[0].Select("REPLACE_FILE_NAME=''");
                                    if (Array.IndexOf(DrFilter, oDS.Tables[0].Rows[i]) >= 0)
                                    {                                          
                                        oDS.Tables[0].Rows.RemoveAt(i);
                                        oDS.Tables[0].AcceptChanges();
                                        i--;
                                    }
                                }
                            }
                            catch
                            {
                                // ignore
                            }
                        }
                        if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                        {
                            int iRes = -1;
                            string sResult = string.Empty;
                            // Next revision numbers for the remaining rows come from
                            // GetNextRevisionNoforBulkUpdateFromSubmittal. Any result other than 1
                            // is raised as an exception, which the outer catch logs, so the grid
                            // is not bound with incomplete revision data.
                            iRes = GetNextRevisionNoforBulkUpdateFromSubmittal(ref sResult);
                            if (iRes != 1)
                                throw new Exception(sResult);

                            lblResultCount.Visible = true;
                            // Shows the number of rows left after filtering, for example "(3)
                            // Search results found.". It then binds the grid to the table's
                            // default view, enables OK and ticks select-all, so all matches start
                            // selected.
                            lblResultCount.Text = "(" + oDS.Tables[0].Rows.Count + ") Search results found.";
                            grdReplaceRelDocuments.DataSource = oDS.Tables[0].DefaultView;
                            btnOK.Enabled = true;
                            chkSelectAll.Checked = true;
                        }
                        else
                        {
                            // Shown when the query or the filters left no rows.
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_7666"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }
                        // AutoReplaceALL finishes here. The code below handles the other modes,
                        // which work on rows the form has already loaded into oDS.
                        return;

                    }
                    // Commits pending row edits before matching. Unlike the branch above, this
                    // path expects oDS to have been filled earlier and to be non-null.
                    oDS.AcceptChanges();

                    // In AutoReplaceFILENAMEATTACHED mode the rows to update are in the second
                    // table of oDS; every other mode uses the first.
                    int TablenameIndex = 0;
                    if (miObjectType == Enumerators.BulkReplace.AutoReplaceFILENAMEATTACHED)
                        TablenameIndex = 1;
                    if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[TablenameIndex].Rows.Count > 0)
                    {
                        // Only rows the user marked with SELECT_REPLACE = 1 take part. If none are
                        // marked, the M_3305 message is shown and nothing changes.
                        DataRow[] objselected = oDS.Tables[TablenameIndex].Select("SELECT_REPLACE = 1");
                        if (objselected.Length != 0)
                        {
                            // With auto-link settings the rows are matched by document number or
                            // through the advanced query. Without them the else branch matches by
                            // original file name, and only when boFilenameattach is set.
                            if (oDtAutoLinkDetails != null && oDtAutoLinkDetails.Rows.Count > 0)
                            {
                                try
                                {
                                    // Unlike the AutoReplaceALL branch, this reads only the first
                                    // auto-link row and does not require exactly one. A
                                    // non-numeric OPTION makes Convert.ToInt16 throw, and the
                                    // catch at the end of this block reports it to the user.
                                    if (!isAdvancedOption && Convert.ToInt16(oDtAutoLinkDetails.Rows[0]["OPTION"].ToString()) == 0)
                                    {
                                        if (oDtAutoLinkDetails.Rows[0]["CHAR_STRING"].ToString().ToUpper() == "ALL")
                                        {
                                            foreach (DataRow dr in oDS.Tables[TablenameIndex].Rows)
                                            {
                                                if (dr != null)
                                                {
                                                    try
                                                    {
                                                        // Reset for every row so a composition value from
                                                        // the previous row cannot carry over. A table
                                                        // without FILE_COMPOSITION treats every row as 0.
                                                        iCompoCheck = 0;
                                                        if (dr.Table.Columns.Contains("FILE_COMPOSITION"))
                                                            int.TryParse(dr["FILE_COMPOSITION"].ToString(), out iCompoCheck);
                                                        if (Convert.ToInt32(dr["SELECT_REPLACE"]) == 1)
                                                        {
                                                            // Rows with composition 1 are left alone by the
                                                            // simple option; only ordinary documents get a
                                                            // replacement file.
                                                            if (iCompoCheck != 1)
                                                            {
                                                                for (int j = 0; j < oDsSubmittal.Tables[0].Rows.Count; j++)
                                                                {
                                                                    string sFileNameWOExt = string.Empty;
                                                                    // In AutoReplaceDOCUMENTNUMBER mode the key is
                                                                    // DOCUMENT_NO. If that column is missing or empty
                                                                    // the key stays "", which only a file with an empty
                                                                    // base name can equal.
                                                                    if (miObjectType == Enumerators.BulkReplace.AutoReplaceDOCUMENTNUMBER)
                                                                    {
                                                                        if (dr.Table.Columns.Contains("DOCUMENT_NO") && dr["DOCUMENT_NO"].ToString() != string.Empty)
                                                                            sFileNameWOExt = dr["DOCUMENT_NO"].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        sFileNameWOExt = dr["DOC_NO"].ToString();
                                                                    }
                                                                    // Compares the whole base name, without extension,
                                                                    // case-insensitively. Example: "dwg-100.PDF" matches
                                                                    // a row whose key is "DWG-100".
                                                                    if (Path.GetFileNameWithoutExtension(oDsSubmittal.Tables[0].Rows[j]["FILE_NAME"].ToString()).ToUpper() == sFileNameWOExt.ToString().ToUpper())
                                                                    {
                                                                        dr["REPLACE_FILE_NAME"] = oDsSubmittal.Tables[0].Rows[j]["FILE_NAME"].ToString().Trim();
                                                                        dr["SUBMITTAL_FILE_ID"] = oDsSubmittal.Tables[0].Rows[j]["FILE_ID"].ToString().Trim();
                                                                        // A matched row is marked as composition 0 along
                                                                        // with the file name and FILE_ID, so later steps
                                                                        // treat it as an ordinary document.
                                                                        dr["FILE_COMPOSITION"] = 0;
                                                                        oDS.AcceptChanges();
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // Errors are caught per row, such as a
                                                        // SELECT_REPLACE that cannot convert to an integer.
                                                        // They are logged and the loop moves on, so one bad
                                                        // row does not stop the others. Failures of the
                                                        // logger itself are ignored.
                                                        try
                                                        {
                                                            oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }
                                            oDS.Tables[TablenameIndex].AcceptChanges();
                                        }
                                        else
                                        {
                                            // Reset before parsing so a value left over from
                                            // earlier in the method cannot be used. A non-integer
                                            // CHAR_STRING shows a warning and stops.
                                            iCharCount = 0;
                                            string substringvalue = string.Empty;

                                            if (!int.TryParse(oDtAutoLinkDetails.Rows[0]["CHAR_STRING"].ToString(), out iCharCount))
                                            {
                                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1803"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                                return;
                                            }
                                            else
                                            {
                                                foreach (DataRow dr in oDS.Tables[TablenameIndex].Rows)
                                                {
                                                    if (dr != null)
                                                    {
                                                        try
                                                        {
                                                            if (Convert.ToInt32(dr["SELECT_REPLACE"]) == 1)
                                                            {
                                                                iCompoCheck = 0;
                                                                if (dr.Table.Columns.Contains("FILE_COMPOSITION"))
                                                                    int.TryParse(dr["FILE_COMPOSITION"].ToString(), out iCompoCheck);

                                                                if (iCompoCheck != 1)
                                                                {
                                                                    for (int j = 0; j < oDsSubmittal.Tables[0].Rows.Count; j++)
                                                                    {
                                                                        string sFileName = Path.GetFileNameWithoutExtension(oDsSubmittal.Tables[0].Rows[j]["FILE_NAME"].ToString());
                                                                        // Base names no longer than iCharCount are used
                                                                        // whole; longer ones are cut. Example: iCharCount 3
                                                                        // gives "XYZ" for "XYZ99.dwg" and "AB" for "AB.dwg".
                                                                        // The comparison below ignores case.
                                                                        if (sFileName.Length <= iCharCount)
                                                                            substringvalue = sFileName.Substring(0, sFileName.Length);
                                                                        else
                                                                            substringvalue = sFileName.Substring(0, iCharCount);

                                                                        string sFileNameWOExt = string.Empty;
                                                                        if (miObjectType == Enumerators.BulkReplace.AutoReplaceDOCUMENTNUMBER)
                                                                        {
                                                                            if (dr.Table.Columns.Contains("DOCUMENT_NO") && dr["DOCUMENT_NO"].ToString() != string.Empty)
                                                                                sFileNameWOExt = dr["DOCUMENT_NO"].ToString();
                                                                        }
                                                                        else
                                                                        {
                                                                            sFileNameWOExt = dr["DOC_NO"].ToString();
                                                                        }

                                                                        // If more than one submittal file matches a row, the
                                                                        // last one in submittal order wins, because each
                                                                        // match overwrites the previous assignment.
                                                                        if (substringvalue.ToUpper() == sFileNameWOExt.ToString().ToUpper())
                                                                        {
                                                                            dr["REPLACE_FILE_NAME"] = oDsSubmittal.Tables[0].Rows[j]["FILE_NAME"].ToString().Trim();
                                                                            dr["SUBMITTAL_FILE_ID"] = oDsSubmittal.Tables[0].Rows[j]["FILE_ID"].ToString().Trim();
                                                                            dr["FILE_COMPOSITION"] = 0;
                                                                            oDS.AcceptChanges();
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            try
                                                            {
                                                                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                }
                                                oDS.Tables[TablenameIndex].AcceptChanges();
                                            }
                                        }
                                    }
                                    else if (isAdvancedOption && oDtAutoLinkDetails != null && oDtAutoLinkDetails.Rows.Count > 0)
                                    {
                                        DataSet oDSSearch = null;
                                        if (oDS.Tables[TablenameIndex].Select("SELECT_REPLACE=1").Length > 0)
                                        {
                                            // arrQry is used as AdvancedAutoLinkFiles leaves it.
                                            // Each statement in it becomes one part of a UNION.
                                            AdvancedAutoLinkFiles(oDsSubmittal, ref arrQry, ref sErrorResult);
                                            string[] arrQry1 = new string[1];
                                            // Up to 1000 statements are joined into a single UNION
                                            // query. Larger sets are split into several queries of
                                            // at most 1000 statements each, in the else branch.
                                            if (arrQry.Length <= 1000)
                                            {
                                                foreach (string strQry in arrQry)
                                                {
                                                    if (arrQry1[0] == null)
                                                    {
                                                        arrQry1[0] = "*, " + strQry;

                                                    }
                                                    else
                                                    {
                                                        arrQry1[0] = arrQry1[0] + " UNION " + strQry;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                string sQry = string.Empty;
                                                int iTotCount = 0;
                                                int iNewCnt = 0;
                                                int iLastCnt = 0;
                                                int y = 0;
                                                iTotCount = arrQry.Length;
                                                // Number of batch slots is the count divided by
                                                // 1000, plus one. Example: 2500 statements give 3
                                                // slots, filled with 1000, 1000 and 500 statements,
                                                // each starting with "*, ".
                                                iLastCnt = iTotCount / 1000 + 1;
                                                arrQry1 = new string[iLastCnt];
                                                int k = 0;
                                                while (iLastCnt > 0)
                                                {
                                                    k = 0;
                                                    // iNewCnt is kept across batches so each batch
                                                    // continues where the last stopped. When k reaches
                                                    // 1000, break skips the loop's own increment, so
                                                    // iNewCnt is advanced by hand to avoid repeating
                                                    // that statement.
                                                    for (; iNewCnt < arrQry.Length; iNewCnt++)
                                                    {
                                                        k++;
                                                        sQry = arrQry[iNewCnt].ToString();
                                                        if (arrQry1[y] == null)
                                                        {
                                                            arrQry1[y] = "*, " + sQry;
                                                        }
                                                        else
                                                        {
                                                            arrQry1[y] = arrQry1[y] + " UNION " + sQry;
                                                        }
                                                        if (k == 1000)
                                                        {
                                                            iNewCnt = iNewCnt + 1;
                                                            break;
                                                        }
                                                    }
                                                    y = y + 1;
                                                    iLastCnt--;
                                                }
                                            }
                                            Cursor.Current = Cursors.WaitCursor;
                                            oDSSearch = new DataSet();
                                            sErrorResult = string.Empty;
                                            // All batch queries are passed in one call. The result
                                            // may hold one table per query, which is why several
                                            // tables are merged below.
                                            oTools.GetData(oTools.Native, arrQry1, ref oDSSearch, ref sErrorResult);
                                            // If nothing came back, the method returns without
                                            // changing any row; the finally block still restores
                                            // the cursor.
                                            if (oDSSearch == null || oDSSearch.Tables.Count == 0 || (oDSSearch.Tables.Count == 1 && oDSSearch.Tables[0].Rows.Count == 0))
                                            {
                                                return;
                                            }
                                            else if (oDSSearch != null && oDSSearch.Tables.Count > 1)
                                            {
                                                // Merges every non-empty result table into a copy of
                                                // the first table's schema, so the matching loop
                                                // below needs to search only one table. If all of
                                                // them are empty, the method returns.
                                                DataTable Table = new DataTable();
                                                Table = oDSSearch.Tables[0].Clone();
                                                for (int i = 0; i < oDSSearch.Tables.Count; i++)
                                                {
                                                    if (oDSSearch.Tables[i].Rows.Count == 0)
                                                    {
                                                        continue;
                                                    }
                                                    else Table.Merge(oDSSearch.Tables[i]);
                                                }
                                                if (Table != null && Table.Rows.Count > 0)
                                                {
                                                    oDSSearch = new DataSet();
                                                    oDSSearch.Tables.Add(Table.Copy());
                                                }
                                                else
                                                {
                                                    return;
                                                }
                                            }
                                            Cursor.Current = Cursors.Default;
                                        }
                                        foreach (DataRow dr in oDS.Tables[TablenameIndex].Rows)
                                        {
                                            if (dr != null)
                                            {
                                                if (Convert.ToInt32(dr["SELECT_REPLACE"]) == 1)
                                                {
                                                    // Rows are updated only when the search returned
                                                    // something. Otherwise the selected rows keep their
                                                    // current values.
                                                    if (oDSSearch != null && oDSSearch.Tables.Count > 0 && oDSSearch.Tables[0].Rows.Count > 0)
                                                    {
                                                        iCompoCheck = 0;
                                                        int.TryParse(dr["FILE_COMPOSITION"].ToString(), out iCompoCheck);
                                                        if (iCompoCheck != 1)
                                                        {
                                                            // Looks for a search row with the same IDOC_ID and
                                                            // composition 0. Only the first match's
                                                            // REPLACE_FILE_NAME is copied; SUBMITTAL_FILE_ID is
                                                            // not set on this path.
                                                            DataRow[] dr0 = oDSSearch.Tables[0].Select("IDOC_ID=" + dr["IDOC_ID"].ToString() + " and FILE_COMPOSITION=" + 0);
                                                            if (dr0.Length > 0)
                                                            {
                                                                dr["REPLACE_FILE_NAME"] = dr0[0]["REPLACE_FILE_NAME"].ToString();
                                                                dr["FILE_COMPOSITION"] = 0;
                                                                oDS.Tables[TablenameIndex].AcceptChanges();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Composition-1 rows are matched only against search
                                                            // rows that also have FILE_COMPOSITION 1, so the two
                                                            // kinds of document are never crossed.
                                                            DataRow[] dr0 = oDSSearch.Tables[0].Select("IDOC_ID=" + dr["IDOC_ID"].ToString() + " and FILE_COMPOSITION=" + 1);
                                                            if (dr0.Length > 0)
                                                            {
                                                                dr["REPLACE_FILE_NAME"] = dr0[0]["REPLACE_FILE_NAME"].ToString();
                                                                dr["FILE_COMPOSITION"] = 1;
                                                                oDS.Tables[TablenameIndex].AcceptChanges();
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        oDS.Tables[TablenameIndex].AcceptChanges();
                                    }

                                    if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[TablenameIndex].Rows.Count > 0)
                                    {
                                        // ISNULL treats a null REPLACE_FILE_NAME as empty, so only
                                        // rows that actually received a file are counted. Example:
                                        // four such rows show "(4) Search results found."; zero
                                        // shows the M_7666 warning.
                                        DataRow[] dr2 = oDS.Tables[TablenameIndex].Select("ISNULL(REPLACE_FILE_NAME,'') <>''");
                                        if (dr2.Length == 0)
                                        {
                                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_7666"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                        }
                                        else
                                        {
                                            if (dr2.Length > 0)
                                            {
                                                lblResultCount.Visible = true;
                                                lblResultCount.Text = "(" + dr2.Length + ") Search results found.";
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any failure in the auto-link matching restores the cursor,
                                    // shows the exception text to the user and logs the full
                                    // exception. Rows already updated keep their new values.
                                    Cursor.Current = Cursors.Default;
                                    MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                    try
                                    {
                                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                                    }
                                    catch { }
                                }
                            }
                            else
                            {
                                // Without auto-link settings, matching happens only when
                                // boFilenameattach is set; otherwise the selected rows stay as
                                // they are.
                                if (boFilenameattach == true)
                                {
                                    foreach (DataRow dr in oDS.Tables[TablenameIndex].Rows)
                                    {
                                        if (dr != null)
                                        {
                                            try
                                            {
                                                if (Convert.ToInt32(dr["SELECT_REPLACE"]) == 1)
                                                {
                                                    iCompoCheck = 0;
                                                    int.TryParse(dr["FILE_COMPOSITION"].ToString(), out iCompoCheck);
                                                    if (iCompoCheck != 1)
                                                    {
                                                        for (int j = 0; j < oDsSubmittal.Tables[0].Rows.Count; j++)
                                                        {
                                                            // Compares the file name with extension, without any
                                                            // directory, against ORIGINAL_F_NAME, ignoring case.
                                                            // Example: "C:\in\Plan.PDF" matches ORIGINAL_F_NAME
                                                            // "plan.pdf".
                                                            if (System.IO.Path.GetFileName(oDsSubmittal.Tables[0].Rows[j]["FILE_NAME"].ToString()).ToUpper() == dr["ORIGINAL_F_NAME"].ToString().ToUpper())
                                                            {
                                                                dr["REPLACE_FILE_NAME"] = oDsSubmittal.Tables[0].Rows[j]["FILE_NAME"].ToString().Trim();
                                                                dr["SUBMITTAL_FILE_ID"] = oDsSubmittal.Tables[0].Rows[j]["FILE_ID"].ToString().Trim();
                                                                // The matched row is marked as composition 0, as in
                                                                // the document-number path, so both paths leave rows
                                                                // in the same state.
                                                                dr["FILE_COMPOSITION"] = 0;
                                                                oDS.AcceptChanges();
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                try
                                                {
                                                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                                                }
                                                catch { }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_3305"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                }

            }
            catch (Exception exc)
            {
                try
                {
                    // Any failure not handled above is logged but not shown to the user. A failure
                    // inside the logger is ignored so that it cannot escape the method.
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                // Runs on every exit, including the early returns after a wait cursor was set, so
                // the cursor never stays busy.
                Cursor.Current = Cursors.Default;
            }

        }

    }
}
