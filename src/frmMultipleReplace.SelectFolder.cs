/*
 * Handles the click that picks a folder and pairs document rows with the files and subfolders
 * found directly inside it, for the multiple-replace form. In AutoLink mode it builds SQL from the
 * folder's entry names and loads matching DOC_INFO rows into oDS through oTools.GetData. It then
 * fills REPLACE_FILE_NAME, prunes the rows and binds the result to grdReplaceRelDocuments. In the
 * other modes it works on rows already in oDS (the second table for Related, the first otherwise),
 * and only on rows with SELECT_REPLACE = 1. It matches them by a document-number prefix, by
 * queries from AdvancedAutoLinkFiles, or by ORIGINAL_F_NAME. Candidate files in several branches
 * pass GetRestrictedFileTypes and CheckFileSizeExceedsAllowedSize, with failures written into
 * REPLACE_COMMENT, and the shared form state read here includes miObjectType, oDtAutoLinkDetails,
 * isAdvancedOption and boFilenameattach.
 */
#region NameSpaces
using System;
using System.Data;
using System.Windows.Forms;

using Shared;
using Utilities;
using System.IO;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.BandedGrid;
using System.Resources;

#endregion

namespace Document
{
    public partial class frmMultipleReplace : System.Windows.Forms.Form
    {

        #region Events

        /// <summary>
        /// Does all of its work inline. It reads the chosen folder's top-level entries once and
        /// then takes one of two routes depending on miObjectType. Exceptions not handled by an
        /// inner catch end in the outer catch, which logs them through oTools.ErrorLog. The finally
        /// block puts the cursor back to the default even after the early returns below.
        /// </summary>
        private void tsbtnSelectFolder_Click(object sender, System.EventArgs e)
        {
            // Filled only near the end of the non-AutoLink route, with rows whose REPLACE_COMMENT
            // is still empty when no row received a replacement path.
            DataRow[] drSearchResult = null;
            // Set to true each time GetRestrictedFileTypes answers -1 for a candidate file in the
            // branches that run that check.
            bool isRestrictedFileTypeFound = false;
            // Passed by reference to oTools.GetData and AdvancedAutoLinkFiles; the advanced
            // branches reset it to empty before each fetch.
            string strErrorString = string.Empty;
            try
            {
                // AutoLink mode builds its whole search from the auto-link settings table. Without
                // at least one settings row the user sees M_2982, and the handler stops before any
                // dialog opens.
                if (miObjectType == Enumerators.BulkReplace.AutoLink && (oDtAutoLinkDetails == null || oDtAutoLinkDetails.Rows.Count <= 0))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2982"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                FolderBrowserDialog objFbrBrowse = new FolderBrowserDialog();
                // Cancelling the dialog skips everything, so the grid, the count label and oDS
                // keep the state they had before the click.
                if (objFbrBrowse.ShowDialog() == DialogResult.OK)
                {
                    // The count label is hidden at the start of each run and shown again only when
                    // a run ends with matches.
                    lblResultCount.Visible = false;
                    string currentFilePath = objFbrBrowse.SelectedPath;

                    string strFiles = string.Empty;

                    DirectoryInfo objDI = new DirectoryInfo(currentFilePath);
                    // Both calls take no arguments, so they list only the entries directly inside
                    // the chosen folder and files in nested folders are never candidates.
                    // Subfolders themselves are candidates for folder-type documents.
                    FileInfo[] fileinfo = objDI.GetFiles();
                    DirectoryInfo[] diArr = objDI.GetDirectories();

                    // These two strings collect file-based and folder-based document numbers
                    // separately. In the prefix branches further down, the same variables are
                    // reused to hold one compared name at a time.
                    string strDocumentNo1 = string.Empty;
                    string strDocumentNo2 = string.Empty;

                    // Holds one query per element. The simple AutoLink path writes a single
                    // element, while AdvancedAutoLinkFiles may fill many, which the advanced
                    // non-AutoLink path batches into groups of 1000.
                    string[] strSelectQuery = null;
                    // The prefix length is parsed from CHAR_STRING. It stays 0 in the "ALL" case,
                    // which the matching loops below read as "compare whole names".
                    int iOption = 0;
                    // Reset per row before FILE_COMPOSITION is parsed. A missing or unparsable
                    // value therefore counts as 0, which the loops treat as a file rather than a
                    // folder.
                    int _iFileComposition = 0;
                    // Receives the parsed FILE_COMPOSITION of each fetched row on the query route.
                    int intCol = 0;
                    // The early guard at the top means AutoLink mode reaches this branch with a
                    // non-empty settings table; the else route serves every other miObjectType.
                    if (miObjectType == Enumerators.BulkReplace.AutoLink && oDtAutoLinkDetails != null && oDtAutoLinkDetails.Rows.Count > 0)
                    {

                        // Any result from an earlier run is dropped here. The grid is unbound
                        // first when it still shows rows, so it does not keep displaying the old
                        // table.
                        this.oDS = new DataSet();

                        if (this.gvReplaceRelDocs.RowCount > 0)
                        {
                            this.grdReplaceRelDocuments.DataSource = null;
                        }

                        // The simple route builds its query right here; the advanced route hands
                        // the folder entries to AdvancedAutoLinkFiles instead.
                        if (!isAdvancedOption)
                        {
                            // Only a settings table with exactly one row and OPTION "0" yields
                            // names here. Any other shape leaves both lists empty and ends at the
                            // M_2122 message below.
                            if (oDtAutoLinkDetails != null && oDtAutoLinkDetails.Rows.Count == 1 && oDtAutoLinkDetails.Rows[0]["OPTION"].ToString() == "0")
                            {
                                // "ALL" is compared after upper-casing, so "all" or "All" also
                                // selects whole-name matching.
                                if (oDtAutoLinkDetails.Rows[0]["CHAR_STRING"].ToString().ToUpper() == "ALL")
                                {
                                    foreach (var _FileInfo in fileinfo)
                                    {
                                        // Each file name, without its extension and with single
                                        // quotes doubled so it stays inside an SQL literal,
                                        // becomes one entry of an IN list. For files "A.pdf" and
                                        // "O'B.dwg" the list becomes 'A','O''B', plus a trailing
                                        // comma that is removed later.
                                        strDocumentNo1 += "'" + System.IO.Path.GetFileNameWithoutExtension(_FileInfo.ToString()).Replace("'", "''") + "',";
                                    }

                                    foreach (var _FolderInfo in diArr)
                                    {
                                        // Subfolder names are kept whole and go into a separate
                                        // list. They are looked up against folder-type documents
                                        // in the second half of the query.
                                        strDocumentNo2 += "'" + _FolderInfo.ToString().Replace("'", "''") + "',";
                                    }
                                }
                                else
                                {
                                    strDocumentNo1 = string.Empty;
                                    strDocumentNo2 = string.Empty;
                                    // A CHAR_STRING that is neither "ALL" nor a whole number
                                    // cannot give a prefix length. The user sees M_1803 and the
                                    // run stops, with oDS already replaced by an empty DataSet.
                                    if (!int.TryParse(oDtAutoLinkDetails.Rows[0]["CHAR_STRING"].ToString(), out iOption))
                                    {
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1803"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                        return;
                                    }
                                    foreach (var _FileInfo in fileinfo)
                                    {
                                        // Names longer than the prefix length are cut to it. With
                                        // iOption 4, "ABCD-rev2.pdf" adds N'ABCD' and "AB.txt"
                                        // adds N'AB'. Only this branch writes the N prefix, which
                                        // marks the entries as Unicode literals.
                                        if (System.IO.Path.GetFileNameWithoutExtension(_FileInfo.ToString()).Length > iOption)
                                        {
                                            strDocumentNo1 += " N'" + System.IO.Path.GetFileNameWithoutExtension(_FileInfo.ToString()).Substring(0, iOption).Replace("'", "''") + "',";
                                        }
                                        else
                                        {
                                            strDocumentNo1 += " N'" + System.IO.Path.GetFileNameWithoutExtension(_FileInfo.ToString()).Replace("'", "''") + "',";
                                        }
                                    }

                                    foreach (var _FolderInfo in diArr)
                                    {
                                        // Folder names follow the same cut as file names; with
                                        // iOption 4, a folder "PRJ1-old" adds N'PRJ1'.
                                        if (_FolderInfo.ToString().Length > iOption)
                                        {
                                            strDocumentNo2 += " N'" + _FolderInfo.ToString().Substring(0, iOption).Replace("'", "''") + "',";
                                        }
                                        else
                                        {
                                            strDocumentNo2 += " N'" + _FolderInfo.ToString().Replace("'", "''") + "',";
                                        }
                                    }
                                }
                            }
                            // Both lists are empty when the folder holds no files or subfolders,
                            // or when the settings did not pass the check above. In either case no
                            // query is sent.
                            if (strDocumentNo1.Length < 1 && strDocumentNo2.Length < 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2122"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                return;
                            }
                            // The loops end each list with a comma, so the last character is
                            // dropped; "'A','B'," becomes "'A','B'".
                            if (strDocumentNo1.Length > 0)
                            {
                                strDocumentNo1 = strDocumentNo1.Remove(strDocumentNo1.Length - 1, 1);
                            }
                            if (strDocumentNo2.Length > 0)
                            {
                                strDocumentNo2 = strDocumentNo2.Remove(strDocumentNo2.Length - 1, 1);
                            }

                            // Both halves are written into this single element, so GetData
                            // receives one statement.
                            strSelectQuery = new string[1];

                            if (strDocumentNo1.Length > 0)
                            {
                                // Fetches file-composition document rows whose DOC_NO is in the
                                // file-name list. It adds constant columns the grid uses:
                                // SELECT_REPLACE set to 1, empty REPLACE_FILE_NAME,
                                // REPLACE_COMMENT and LINK_TYPE, and copies of the current
                                // revision as OLD_USER_REV_INDEX and OLD_USER_REV_NO. The text
                                // begins with "*, ", the same prefix the advanced paths put only
                                // before their first SELECT.
                                strSelectQuery[0] = "*, SELECT 1 AS  SELECT_REPLACE,DOC_NO,DOC_DESCRIPTION,REV_NO_VALUE,'' AS REPLACE_FILE_NAME," +
                                  "  ORIGINAL_F_NAME,'' AS REPLACE_COMMENT,'' AS LINK_TYPE,IDOC_ID,INT_REV_NO, REV_SERIES_ID,DOC_TYPE," +
                                  "SHEET_NO,DOC_STATUS,REV_NO_INDEX,REV_SERIES_ID, " +
                                  "VERSION_NO,REV_NO_INDEX AS OLD_USER_REV_INDEX,REV_NO_VALUE AS OLD_USER_REV_NO,GENO_KEY,IS_PUBLISHED," +
                                  "FILE_INDEX.FILE_TYPE,FILE_INDEX.IS_ENCRYPTED,DOC_INFO.FILE_ID , FILE_COMPOSITION "
                                  + " FROM DOC_INFO " +
                                  " INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID WHERE FILE_COMPOSITION=" + ((int)Enumerators.FileComposition.File).ToString() + " " + "and DOC_NO IN(" + strDocumentNo1 + ")";
                            }

                            // When both lists exist, the folder query is appended with UNION, so
                            // both halves must keep the same column list in the same order.
                            if (strDocumentNo1.Length > 0 && strDocumentNo2.Length > 0)
                            {
                                strSelectQuery[0] = strSelectQuery[0] + " UNION ";
                            }

                            if (strDocumentNo2.Length > 0)
                            {
                                // Uses the same columns as the file half, limited to folder
                                // composition and to DOC_NO values from the subfolder list. When
                                // no file names exist, this half is the whole statement and
                                // carries no "*, " prefix.
                                strSelectQuery[0] = strSelectQuery[0] + " SELECT 1 AS  SELECT_REPLACE,DOC_NO,DOC_DESCRIPTION,REV_NO_VALUE,'' AS REPLACE_FILE_NAME," +
                                    "  ORIGINAL_F_NAME,'' AS REPLACE_COMMENT,'' AS LINK_TYPE,IDOC_ID,INT_REV_NO, REV_SERIES_ID,DOC_TYPE,SHEET_NO,DOC_STATUS,REV_NO_INDEX,REV_SERIES_ID, " +
                                    "VERSION_NO,REV_NO_INDEX AS OLD_USER_REV_INDEX,REV_NO_VALUE AS OLD_USER_REV_NO,GENO_KEY,IS_PUBLISHED," +
                                    "FILE_INDEX.FILE_TYPE,FILE_INDEX.IS_ENCRYPTED,DOC_INFO.FILE_ID ,FILE_COMPOSITION " +
                                    " FROM DOC_INFO INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID" +
                                    " WHERE FILE_COMPOSITION=" + ((int)Enumerators.FileComposition.Folder).ToString() + " " +
                                    "and DOC_NO IN(" + strDocumentNo2 + ")";
                            }
                            // A fresh DataSet is handed to GetData, so rows from an earlier call
                            // cannot remain in it.
                            this.oDS = new DataSet();
                            // The result replaces oDS through the ref argument; the rows of its
                            // first table are then given their replacement paths in place.
                            oTools.GetData(oTools.Native, strSelectQuery, ref this.oDS, ref strErrorString);
                            if
                                (
                                    this.oDS != null && this.oDS.Tables.Count > 0 && this.oDS.Tables[0].Rows.Count > 0
                                )
                            {
                                // Every fetched row is compared with every folder entry, so the
                                // work grows with rows times entries.
                                foreach
                                    (
                                        DataRow drDoucment in this.oDS.Tables[0].Rows
                                    )
                                {
                                    if (drDoucment != null)
                                    {
                                        // A FILE_COMPOSITION that does not parse leaves intCol at
                                        // 0. Such a row matches neither branch and keeps an empty
                                        // REPLACE_FILE_NAME, so the pruning pass below removes it.
                                        int.TryParse(drDoucment["FILE_COMPOSITION"].ToString(), out intCol);

                                        if (intCol == (int)Enumerators.FileComposition.File)
                                        {
                                            // Each file is compared with each file-composition
                                            // row. When several files give the same name, the last
                                            // one in GetFiles order wins, because each match
                                            // overwrites REPLACE_FILE_NAME.
                                            foreach (var _FileInfo in fileinfo)
                                            {

                                                string strFNameWithoutExt = string.Empty;
                                                string strFileNameWithoutExt = System.IO.Path.GetFileNameWithoutExtension(_FileInfo.ToString()).ToUpper();
                                                // Reproduces the cut used to build the query. In the
                                                // "ALL" case iOption is 0, so both tests fail and
                                                // the whole upper-cased name is used. With iOption
                                                // 4, "abcd-rev2" becomes "ABCD", and a 2-character
                                                // name is kept as is.
                                                if (System.IO.Path.GetFileNameWithoutExtension(_FileInfo.ToString()).ToUpper().Length < iOption )
                                                {
                                                    strFNameWithoutExt = strFileNameWithoutExt;
                                                }
                                                else if ( iOption > 0)
                                                {
                                                    strFNameWithoutExt = strFileNameWithoutExt.Substring(0, iOption );
                                                }
                                                else
                                                    strFNameWithoutExt = strFileNameWithoutExt.Substring(0);

                                              
                                                // Both sides are upper-cased, so DOC_NO "abcd"
                                                // matches the file "ABCD.pdf".
                                                if (strFNameWithoutExt == drDoucment["DOC_NO"].ToString().ToUpper())
                                                {
                                                    // The stored value is the chosen folder path joined
                                                    // with a backslash to the file entry; folder "X" and
                                                    // "ABCD.pdf" give "X\ABCD.pdf".
                                                    drDoucment["REPLACE_FILE_NAME"] = currentFilePath.ToString().Trim() + "\\" + _FileInfo.ToString().Trim();
                                                    this.oDS.Tables[0].AcceptChanges();
                                                }
                                            }
                                        }
                                        else if (intCol == (int)Enumerators.FileComposition.Folder)
                                        {
                                            // Folder-composition rows are compared with subfolder
                                            // names using the same prefix rule as files.
                                            foreach (var _FolderInfo in diArr)
                                            {
                                                string strFNameWithoutExt = string.Empty;
                                                string strFileNameWithoutExt = _FolderInfo.ToString().ToUpper();
                                                if (_FolderInfo.ToString().ToUpper().Length < iOption )
                                                {
                                                    strFNameWithoutExt = strFileNameWithoutExt;
                                                }
                                                else if ( iOption > 0)
                                                {
                                                    strFNameWithoutExt = strFileNameWithoutExt.Substring(0, iOption );
                                                }

                                                else
                                                    strFNameWithoutExt = strFileNameWithoutExt.Substring(0);

                                                if ( strFNameWithoutExt == drDoucment["DOC_NO"].ToString().ToUpper())
                                                {
                                                    // For folder documents, the stored path is the
                                                    // subfolder path with ".zip" appended, so subfolder
                                                    // "PRJ1" gives "X\PRJ1.zip". The folder branches on
                                                    // the other route store the subfolder path without
                                                    // it.
                                                    drDoucment["REPLACE_FILE_NAME"] = currentFilePath.ToString().Trim() + "\\" + _FolderInfo.ToString().Trim() + ".zip";
                                                    this.oDS.Tables[0].AcceptChanges();
                                                }
                                            }
                                        }
                                    }
                                }
                                // Commits the REPLACE_FILE_NAME edits, so the pruning pass below
                                // starts from a table with no pending changes.
                                this.oDS.Tables[0].AcceptChanges();
                            }

                        }
                        else if (isAdvancedOption && oDtAutoLinkDetails != null && oDtAutoLinkDetails.Rows.Count > 0)
                        {
                            #region Advnaced auto link
                            // AdvancedAutoLinkFiles fills strSelectQuery with one SELECT per
                            // element. Only a return value of 1 leads to a fetch; otherwise oDS
                            // stays the empty DataSet created above.
                            if (AdvancedAutoLinkFiles(fileinfo, diArr, objDI, ref strSelectQuery, ref strErrorString) == 1)
                            {
                                string[] strResultSelect = new string[1];
                                // All elements are joined into one statement: the first gets the
                                // "*, " prefix and the rest are added with UNION. Three queries
                                // Q1, Q2 and Q3 become "*, Q1 UNION Q2 UNION Q3". This route does
                                // no 1000-entry batching.
                                foreach (string strQueryToSelect in strSelectQuery)
                                {
                                    if (strResultSelect[0] == null)
                                    {
                                        strResultSelect[0] = "*, " + strQueryToSelect;
                                    }
                                    else
                                    {
                                        strResultSelect[0] = strResultSelect[0] + " UNION " + strQueryToSelect;
                                    }
                                }
                                if (strResultSelect.Length != 0)
                                {
                                    // The wait cursor is shown only for the duration of the fetch.
                                    Cursor.Current = Cursors.WaitCursor;
                                    strErrorString = string.Empty;
                                    DataSet dsSelect = new DataSet();
                                   
                                    // The fetched rows replace oDS through the ref argument.
                                    oTools.GetData(oTools.Native, strResultSelect, ref oDS, ref strErrorString);
                                    Cursor.Current = Cursors.Default;
                                }
                            }
                            #endregion
                        }

                        // Commits every table of oDS, whichever route filled it, before any rows
                        // are removed.
                        this.oDS.AcceptChanges();
                        #region select and replace
                        if
                                    (
                                        this.oDS != null && this.oDS.Tables.Count > 0 && this.oDS.Tables[0].Rows.Count > 0
                                    )
                        {
                            DataRow[] drResults = null;
                            try
                            {
                                // This pass drops a row when its IDOC_ID appears more than once,
                                // and also drops every row that still has an empty REPLACE_FILE_NAME.
                                // Rows shift after each RemoveAt, and any exception here is
                                // ignored by the empty catch, so some rows may remain.
                                for (int iRow = 0; iRow < this.oDS.Tables[0].Rows.Count; iRow++)
                                {
                                    // The IDOC_ID value is placed into the filter without quotes,
                                    // so the expression reads it as a number.
                                    drResults = this.oDS.Tables[0].Select("IDOC_ID=" + (this.oDS.Tables[0].Rows[iRow]["IDOC_ID"]).ToString());
                                    if (drResults.Length > 1)
                                    {
                                        this.oDS.Tables[0].Rows.RemoveAt(iRow);
                                        this.oDS.Tables[0].AcceptChanges();
                                    }
                                    // On every pass of the loop, each row still holding the empty
                                    // REPLACE_FILE_NAME set by the query is removed.
                                    drResults = this.oDS.Tables[0].Select("REPLACE_FILE_NAME=''");
                                    if (drResults.Length != 0)
                                    {
                                        foreach (DataRow drEmpty in drResults)
                                            this.oDS.Tables[0].Rows.Remove(drEmpty);
                                        this.oDS.Tables[0].AcceptChanges();
                                    }
                                }
                            }
                            catch
                            { }
                        }
                        #endregion

                        // Checked again after pruning, because the removals may have left the
                        // table empty.
                        if
                            (
                                this.oDS != null && this.oDS.Tables.Count > 0 && this.oDS.Tables[0].Rows.Count > 0
                            )
                        {
                            // The label counts the rows left after pruning; three matched
                            // documents show "(3) Search results found.".
                            lblResultCount.Visible = true;
                            lblResultCount.Text = "(" + oDS.Tables[0].Rows.Count.ToString() + ") Search results found.";
                            // Binding the DefaultView shows the pruned table. On the AutoLink
                            // route, the OK button is enabled only here.
                            this.grdReplaceRelDocuments.DataSource = this.oDS.Tables[0].DefaultView;
                            btnOK.Enabled = true;
                            chkSelectAll.Checked = true;
                        }
                        else
                        {
                            // M_7666 is shown when no rows survive the query and the pruning.
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_7666"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        }
                    }
                    else
                    {
                        #region replace with file and related documents
                        if (miObjectType == Enumerators.BulkReplace.WorkSpace)
                        {
                            // PostEditor pushes a value still open in a workspace grid cell into
                            // its data source. A SELECT_REPLACE tick the user has just made is
                            // then seen by the Select calls below.
                            this.gvWSDocuments.PostEditor();
                        }
                        this.oDS.AcceptChanges();

                        int _rows = 0;
                        // Related mode keeps its documents in the second table of oDS; every other
                        // mode reads the first.
                        if (miObjectType == Shared.Enumerators.BulkReplace.Related)
                            _rows = 1;
                        if (this.oDS != null && this.oDS.Tables.Count > 0 && this.oDS.Tables[_rows].Rows.Count > 0)
                        {
                            // Matching runs only when at least one row is ticked; otherwise M_3305
                            // is shown.
                            if (this.oDS.Tables[_rows].Select("SELECT_REPLACE = 1").Length != 0)
                            {

                                // With auto-link settings, rows are matched by document number,
                                // using the simple or the advanced method. Without settings, they
                                // are matched by ORIGINAL_F_NAME when boFilenameattach is set.
                                if (oDtAutoLinkDetails != null && oDtAutoLinkDetails.Rows.Count > 0)
                                {
                                    try
                                    {
                                        #region Auto Link
                                        // The simple matching runs only for the StartsWith option.
                                        // With another option and isAdvancedOption false, neither
                                        // matching branch runs and control goes straight to the
                                        // summary check below.
                                        if (!isAdvancedOption && Convert.ToInt16(oDtAutoLinkDetails.Rows[0]["OPTION"].ToString()) == (int)Enumerators.BulkReplaceOption.StartsWith)
                                        {
                                            if (oDtAutoLinkDetails.Rows[0]["CHAR_STRING"].ToString().ToUpper() == "ALL")
                                            {
                                                // Every row of the table is visited, but only ticked
                                                // rows (SELECT_REPLACE = 1) are changed.
                                                foreach
                                                    (
                                                        DataRow dRow in this.oDS.Tables[_rows].Rows
                                                    )
                                                {
                                                    if (dRow != null)
                                                    {
                                                        try
                                                        {
                                                            _iFileComposition = 0;
                                                            // A table without a FILE_COMPOSITION column leaves
                                                            // _iFileComposition at 0, so its rows are matched
                                                            // against files.
                                                            if (dRow.Table.Columns.Contains("FILE_COMPOSITION"))
                                                                int.TryParse(dRow["FILE_COMPOSITION"].ToString(), out _iFileComposition);
                                                            // Convert.ToInt32 throws on a null or non-numeric
                                                            // SELECT_REPLACE; the row's catch logs it and skips
                                                            // that row.
                                                            if (Convert.ToInt32(dRow["SELECT_REPLACE"]) == 1)
                                                            {
                                                                if (_iFileComposition != (int)Enumerators.FileComposition.Folder)
                                                                {
                                                                    foreach (var _FileInfo in fileinfo)
                                                                    {
                                                                        string strDocName = string.Empty;

                                                                        if (this.miObjectType == Enumerators.BulkReplace.Document)
                                                                        {
                                                                            // Document mode reads DOCUMENT_NO and leaves the
                                                                            // name empty when that column is missing or blank;
                                                                            // other modes read DOC_NO.
                                                                            if (dRow.Table.Columns.Contains("DOCUMENT_NO") && dRow["DOCUMENT_NO"].ToString() != string.Empty) strDocName = dRow["DOCUMENT_NO"].ToString();
                                                                        }
                                                                        else
                                                                        {
                                                                            strDocName = dRow["DOC_NO"].ToString();
                                                                        }

                                                                        // The "ALL" option compares the whole upper-cased
                                                                        // name without its extension. DOC_NO "AB-1" matches
                                                                        // "ab-1.pdf" but not "AB-1-v2.pdf".
                                                                        if (System.IO.Path.GetFileNameWithoutExtension(_FileInfo.ToString()).ToUpper() == strDocName.ToString().ToUpper())
                                                                        {
                                                                            int intResult = -1;
                                                                             DataRow dr1 = null;
                                                                             string strErrorString2 = string.Empty;
                                                                             string stFileTypeError = string.Empty;
                                                                             DataSet dsTemp = new DataSet();
                                                                            // A one-row FILE_TYPES table carries the candidate's
                                                                            // full path and its upper-cased extension, dot
                                                                            // included, to GetRestrictedFileTypes; "plan.dwg"
                                                                            // gives ".DWG". ERROR and ERROR_INDEX are left unset
                                                                            // here. A name with no dot makes LastIndexOf return
                                                                            // -1, so Substring throws, and the row's catch logs
                                                                            // it and ends that row's file loop.
                                                                            dsTemp.Tables.Add("FILE_TYPES");
                                                                            dsTemp.Tables[0].Columns.Add(new DataColumn("PATH", typeof(System.String)));
                                                                            dsTemp.Tables[0].Columns.Add(new DataColumn("FILE_TYPE", typeof(System.String)));
                                                                            dsTemp.Tables[0].Columns.Add(new DataColumn("ERROR", typeof(System.String)));
                                                                            dsTemp.Tables[0].Columns.Add(new DataColumn("ERROR_INDEX", typeof(System.Int32)));
                                                                            dsTemp.AcceptChanges();
                                                                             string filepath = string.Empty;
                                                                            filepath = currentFilePath.ToString().Trim() + "\\" + _FileInfo.ToString().Trim();
                                                                             dr1 = null;
                                                                             dr1 = dsTemp.Tables[0].NewRow();
                                                                            dr1["PATH"] = filepath;
                                                                            dr1["FILE_TYPE"] = filepath.Substring(filepath.LastIndexOf('.')).ToUpper();
                                                                            dsTemp.Tables["FILE_TYPES"].Rows.Add(dr1);
                                                                            dsTemp.Tables["FILE_TYPES"].AcceptChanges();
                                                                             // A result of 1 lets the file go on to the size
                                                                             // check, and -1 writes the restricted-extension
                                                                             // message into REPLACE_COMMENT. Any other value
                                                                             // leaves the row unchanged.
                                                                             intResult = oTools.GetRestrictedFileTypes(dsTemp, ref  stFileTypeError, true);
                                                                            if ((intResult == -1)) isRestrictedFileTypeFound = true;

                                                                            if (intResult == 1)
                                                                            {
                                                                                string strError = string.Empty;
                                                                                // A size-check result other than 1 puts its message
                                                                                // in REPLACE_COMMENT and leaves REPLACE_FILE_NAME as
                                                                                // it was. A result of 1 records the path and marks
                                                                                // the row as a file.
                                                                                long fileSize = new FileInfo(filepath).Length;
                                                                                if ((oTools.CheckFileSizeExceedsAllowedSize(fileSize, false, ref strError)) != 1)
                                                                                {
                                                                                    dRow["REPLACE_COMMENT"] = strError;
                                                                                    this.oDS.AcceptChanges();
                                                                                }
                                                                                else
                                                                                {
                                                                                    // A later file with the same name overwrites the
                                                                                    // path stored by an earlier one.
                                                                                    dRow["REPLACE_FILE_NAME"] = currentFilePath.ToString().Trim() + "\\" + _FileInfo.ToString().Trim();
                                                                                    dRow["FILE_COMPOSITION"] = (int)Enumerators.FileComposition.File;
                                                                                    this.oDS.AcceptChanges();
                                                                                }
                                                                            }
                                                                            else if (intResult == -1)

                                                                                dRow["REPLACE_COMMENT"] = "You are restricted from adding files with <" + oTools.CompileSQL(dsTemp.Tables[0].Rows[0]["FILE_TYPE"].ToString()) + "> extension into the system.Contact Administrator.";

                                                                            // Commits the comment or path so the next Select on
                                                                            // this table sees it.
                                                                            this.oDS.AcceptChanges();
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Folder rows use an exact, case-insensitive compare
                                                                    // of the whole subfolder name with the document
                                                                    // number. The stored path is the subfolder path with
                                                                    // no ".zip".
                                                                    foreach (var _FolderInfo in diArr)
                                                                    {
                                                                        strDocumentNo2 = string.Empty;

                                                                        if (this.miObjectType == Enumerators.BulkReplace.Document)
                                                                        {
                                                                            if (dRow.Table.Columns.Contains("DOCUMENT_NO") && dRow["DOCUMENT_NO"].ToString() != string.Empty) strDocumentNo2 = dRow["DOCUMENT_NO"].ToString();
                                                                        }
                                                                        else
                                                                        {
                                                                            strDocumentNo2 = dRow["DOC_NO"].ToString();
                                                                        }

                                                                        if (_FolderInfo.ToString().ToUpper() == strDocumentNo2.ToString().ToUpper())
                                                                        {
                                                                            dRow["REPLACE_FILE_NAME"] = currentFilePath.ToString().Trim() + "\\" + _FolderInfo.ToString().Trim();
                                                                            dRow["FILE_COMPOSITION"] = (int)Enumerators.FileComposition.Folder;
                                                                            this.oDS.AcceptChanges();
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // A failure for one row is logged and the loop moves
                                                            // on to the next row, so one bad file or value does
                                                            // not stop the rest.
                                                            try
                                                            {
                                                                this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                    }
                                                }

                                                this.oDS.Tables[_rows].AcceptChanges();
                                            }
                                            else
                                            {
                                                // Resets the shared variables, because this branch
                                                // reuses them for each comparison.
                                                iOption = 0;
                                                strDocumentNo1 = string.Empty;
                                                // Same rule as the AutoLink route: a CHAR_STRING
                                                // that is not a whole number shows M_1803 and stops
                                                // before any row is touched.
                                                if (!int.TryParse(oDtAutoLinkDetails.Rows[0]["CHAR_STRING"].ToString(), out iOption))
                                                {
                                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1803"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                                    return;
                                                }

                                                foreach
                                                    (
                                                        DataRow dRow in this.oDS.Tables[_rows].Rows
                                                    )
                                                {
                                                    if (dRow != null)
                                                    {
                                                        try
                                                        {
                                                            // Rows that are not ticked are left untouched and
                                                            // keep any earlier path or comment.
                                                            if (Convert.ToInt32(dRow["SELECT_REPLACE"]) == 1)
                                                            {
                                                                _iFileComposition = 0;
                                                                if (dRow.Table.Columns.Contains("FILE_COMPOSITION"))
                                                                    int.TryParse(dRow["FILE_COMPOSITION"].ToString(), out _iFileComposition);
                                                                if (_iFileComposition != (int)Enumerators.FileComposition.Folder)
                                                                {
                                                                    foreach (var _FileInfo in fileinfo)
                                                                    {
                                                                        String fileNameWithOutExt = System.IO.Path.GetFileNameWithoutExtension(_FileInfo.ToString());
                                                                        // The file name is cut to the prefix length before
                                                                        // comparing. With iOption 4, "ABCD-rev2.pdf" gives
                                                                        // "ABCD" and matches DOC_NO "abcd". DOC_NO "ABCDE"
                                                                        // cannot match any file, because the cut name has at
                                                                        // most 4 characters.
                                                                        if (fileNameWithOutExt.Length <= iOption)
                                                                        {
                                                                            strDocumentNo1 = fileNameWithOutExt.Substring(0, fileNameWithOutExt.Length);
                                                                        }
                                                                        else
                                                                        {
                                                                            strDocumentNo1 = fileNameWithOutExt.Substring(0, iOption);
                                                                        }
                                                                        string srtDocumentNo = string.Empty;

                                                                        if (this.miObjectType == Enumerators.BulkReplace.Document)
                                                                        {
                                                                            if (dRow.Table.Columns.Contains("DOCUMENT_NO") && dRow["DOCUMENT_NO"].ToString() != string.Empty) srtDocumentNo = dRow["DOCUMENT_NO"].ToString();
                                                                        }
                                                                        else
                                                                        {
                                                                            srtDocumentNo = dRow["DOC_NO"].ToString();
                                                                        }

                                                                        if (strDocumentNo1.ToUpper() == srtDocumentNo.ToString().ToUpper())
                                                                        {
                                                                            // Unlike the "ALL" branch, this branch records the
                                                                            // path without calling GetRestrictedFileTypes or
                                                                            // CheckFileSizeExceedsAllowedSize.
                                                                            dRow["REPLACE_FILE_NAME"] = currentFilePath.ToString().Trim() + "\\" + _FileInfo.ToString().Trim();
                                                                            dRow["FILE_COMPOSITION"] = (int)Enumerators.FileComposition.File;
                                                                            this.oDS.AcceptChanges();
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    foreach (var _FolderInfo in diArr)
                                                                    {
                                                                        // Subfolder names get the same cut as file names;
                                                                        // with iOption 3, "PRJ1" becomes "PRJ".
                                                                        string strFolderName1 = _FolderInfo.ToString();
                                                                        //over come the error by checking the folder length
                                                                        if (strFolderName1.Length <= iOption)
                                                                        {
                                                                            strDocumentNo1 = strFolderName1.Substring(0, strFolderName1.Length);
                                                                        }
                                                                        else
                                                                        {
                                                                            strDocumentNo1 = strFolderName1.Substring(0, iOption);
                                                                        }
                                                                        // Reset for each subfolder, so in Document mode a
                                                                        // blank DOCUMENT_NO compares as empty.
                                                                        strDocumentNo2 = string.Empty;

                                                                        if (this.miObjectType == Enumerators.BulkReplace.Document)
                                                                        {
                                                                            if (dRow.Table.Columns.Contains("DOCUMENT_NO") && dRow["DOCUMENT_NO"].ToString() != string.Empty) strDocumentNo2 = dRow["DOCUMENT_NO"].ToString();
                                                                        }
                                                                        else
                                                                        {
                                                                            strDocumentNo2 = dRow["DOC_NO"].ToString();
                                                                        }

                                                                        if (strDocumentNo1.ToUpper() == strDocumentNo2.ToString().ToUpper())
                                                                        {
                                                                            // This branch builds the path from
                                                                            // DirectoryInfo.Name, while the other branches join
                                                                            // the entry's ToString text.
                                                                            dRow["REPLACE_FILE_NAME"] = currentFilePath.ToString().Trim() + "\\" + _FolderInfo.Name;
                                                                            dRow["FILE_COMPOSITION"] = (int)Enumerators.FileComposition.Folder;
                                                                            this.oDS.AcceptChanges();
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            try
                                                            {
                                                                this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                    }
                                                }

                                                this.oDS.Tables[_rows].AcceptChanges();
                                            }
                                        }
                                        #endregion
                                        // Advanced auto link
                                        else if (isAdvancedOption && oDtAutoLinkDetails != null && oDtAutoLinkDetails.Rows.Count > 0)
                                        {
                                           
                                            // Stays null when no row is ticked, so the matching
                                            // loop below changes nothing in that case.
                                            DataSet dsSelect = null;
                                            if (this.oDS.Tables[_rows].Select("SELECT_REPLACE=1").Length != 0)
                                            {
                                                // Its return value is not checked on this route;
                                                // strSelectQuery is used as AdvancedAutoLinkFiles
                                                // leaves it.
                                                AdvancedAutoLinkFiles(fileinfo, diArr, objDI, ref strSelectQuery, ref strErrorString);
                                                string[] strResultSelect = new string[1];

                                                // Up to 1000 queries go into one UNION statement.
                                                // More are split into batches of 1000, with one
                                                // statement per batch.
                                                if (!(strSelectQuery.Length > 1000))
                                                {
                                                    #region process start each time
                                                    foreach (string strDocNo in strSelectQuery)
                                                    {
                                                        if (strResultSelect[0] == null)
                                                        {
                                                            strResultSelect[0] = "*, " + strDocNo;
                                                        }
                                                        else
                                                        {
                                                            strResultSelect[0] = strResultSelect[0] + " UNION " + strDocNo;
                                                        }
                                                    }
                                                    #endregion
                                                }
                                                else
                                                {
                                                    #region limit the records 1000
                                                    string strMultipleSearch = string.Empty;
                                                    int length = 0;
                                                    int rcount = 0;
                                                    int r = 0;
                                                    int count = 0;
                                                    length = strSelectQuery.Length;
                                                    // rcount is one more than the number of whole
                                                    // thousands. 2500 queries give 3 statements of 1000,
                                                    // 1000 and 500; exactly 2000 give 3 slots, where the
                                                    // third stays null.
                                                    rcount = (length / 1000) + 1;
                                                    strResultSelect = new string[rcount];
                                                    int i = 0;
                                                    while (rcount > 0)
                                                    {
                                                        i = 0; //Reset to 0
                                                        // r is not reset, so each batch starts where the
                                                        // last one stopped. i counts the entries in the
                                                        // current batch, and the break after the 1000th
                                                        // entry moves r past it by hand, because break skips
                                                        // the loop's own increment.
                                                        for (; r < strSelectQuery.Length; r++)
                                                        {
                                                            i = i + 1;
                                                            strMultipleSearch = strSelectQuery[r].ToString();
                                                            if (strResultSelect[count] == null)
                                                            {
                                                                // The first entry of each batch gets the "*, "
                                                                // prefix, and later ones are joined with UNION, as
                                                                // in the single-statement case.
                                                                strResultSelect[count] = "*, " + strMultipleSearch;
                                                            }
                                                            else
                                                            {
                                                                strResultSelect[count] = strResultSelect[count] + " UNION " + strMultipleSearch;
                                                            }
                                                            if ((i == 1000))
                                                            {
                                                                r = r + 1;
                                                                break;
                                                            }
                                                        }
                                                        // After each batch, count moves to the next slot,
                                                        // and the loop stops once rcount reaches zero.
                                                        count = count + 1;
                                                        rcount = rcount - 1;
                                                    }
                                                    #endregion
                                                }

                                                Cursor.Current = Cursors.WaitCursor;
                                                dsSelect = new System.Data.DataSet();
                                                strErrorString = string.Empty;
                                                // All batch strings are sent in a single call, and
                                                // dsSelect may come back with one table per batch.
                                                oTools.GetData(oTools.Native, strResultSelect, ref dsSelect, ref strErrorString);


                                                // Without any fetched rows, the handler returns
                                                // before the summary, so no label or message is
                                                // shown; the finally block still resets the cursor.
                                                if (dsSelect == null || dsSelect.Tables.Count == 0 || dsSelect.Tables[0].Rows.Count == 0)
                                                {
                                                    return;
                                                }
                                                // When there are several tables, one per batch, they
                                                // are merged into a clone of the first table's
                                                // schema, skipping empty ones, so the lookups below
                                                // search a single table.
                                                if (dsSelect != null && dsSelect.Tables.Count > 1)
                                                {
                                                    DataTable myTable = new DataTable();
                                                    myTable = dsSelect.Tables[0].Clone();
                                                    for (int t = 0; t < dsSelect.Tables.Count; t++)
                                                    {
                                                        if (dsSelect.Tables[t].Rows.Count == 0)
                                                        {
                                                            continue;
                                                        }
                                                        else
                                                            myTable.Merge(dsSelect.Tables[t]);

                                                    }
                                                    // A merge that yields no rows leaves dsSelect as it
                                                    // was fetched.
                                                    if (myTable != null && myTable.Rows.Count > 0)
                                                    {
                                                        dsSelect = new DataSet();
                                                        dsSelect.Tables.Add(myTable.Copy());
                                                    }
                                                }
                                                Cursor.Current = Cursors.Default;
                                            }
                                            // Each ticked row is matched to fetched rows by
                                            // IDOC_ID and composition, and the first fetched row's
                                            // REPLACE_FILE_NAME becomes the candidate.
                                            foreach (DataRow dRow in this.oDS.Tables[_rows].Rows)
                                            {
                                                if (dRow != null)
                                                {
                                                    if (Convert.ToInt32(dRow["SELECT_REPLACE"]) == 1)
                                                    {
                                                        // Without fetched rows, the row keeps its current
                                                        // values.
                                                        if (dsSelect != null && dsSelect.Tables.Count > 0 && dsSelect.Tables[0].Rows.Count > 0)
                                                        {
                                                            _iFileComposition = 0;
                                                            int.TryParse(dRow["FILE_COMPOSITION"].ToString(), out _iFileComposition);
                                                            if (_iFileComposition != (int)Enumerators.FileComposition.Folder)
                                                            {
                                                                // IDOC_ID is placed into the filter without quotes,
                                                                // so it must be numeric for the filter to parse.
                                                                DataRow[] drFile = dsSelect.Tables[0].Select("IDOC_ID=" + (dRow["IDOC_ID"]).ToString()
                                                                    + " and FILE_COMPOSITION=" + ((int)Enumerators.FileComposition.File).ToString());
                                                                if (drFile.Length != 0)
                                                                {
                                                                    int intResult = -1;
                                                                    DataRow dr1 = null;
                                                                    string strErrorString2 = string.Empty;
                                                                    string stFileTypeError = string.Empty;
                                                                   DataSet dsTemp = new DataSet();
                                                                    dsTemp.Tables.Add("FILE_TYPES");
                                                                    dsTemp.Tables[0].Columns.Add(new DataColumn("PATH", typeof(System.String)));
                                                                    dsTemp.Tables[0].Columns.Add(new DataColumn("FILE_TYPE", typeof(System.String)));
                                                                    dsTemp.Tables[0].Columns.Add(new DataColumn("ERROR", typeof(System.String)));
                                                                    dsTemp.Tables[0].Columns.Add(new DataColumn("ERROR_INDEX", typeof(System.Int32)));
                                                                    dsTemp.AcceptChanges();
                                                                    // The candidate path comes from the fetched row's
                                                                    // REPLACE_FILE_NAME rather than from the folder
                                                                    // listing.
                                                                    string filepath = drFile[0]["REPLACE_FILE_NAME"].ToString();
                                                                    dr1 = null;
                                                                    dr1 = dsTemp.Tables[0].NewRow();
                                                                    dr1["PATH"] = filepath;
                                                                    dr1["FILE_TYPE"] = filepath.Substring(filepath.LastIndexOf('.')).ToUpper();
                                                                    dsTemp.Tables["FILE_TYPES"].Rows.Add(dr1);
                                                                    dsTemp.Tables["FILE_TYPES"].AcceptChanges();
                                                                    intResult = oTools.GetRestrictedFileTypes(dsTemp, ref  stFileTypeError, true);
                                                                   if ((intResult == -1)) isRestrictedFileTypeFound = true;
                                                                    // Same outcome rules as the "ALL" branch: 1 goes on
                                                                    // to the size check, -1 writes the
                                                                    // restricted-extension message, and anything else
                                                                    // leaves the row alone.
                                                                    if (intResult == 1)
                                                                    {
                                                                        string strError = string.Empty;
                                                                        // If no file exists at that path, FileInfo.Length
                                                                        // throws. The catch below then shows the message and
                                                                        // ends the handler for all remaining rows.
                                                                        long fileSize = new FileInfo(filepath).Length;
                                                                        if ((oTools.CheckFileSizeExceedsAllowedSize(fileSize, false, ref strError)) != 1)
                                                                        {
                                                                            dRow["REPLACE_COMMENT"] = strError;
                                                                        }
                                                                        else
                                                                        {
                                                                            // The path is copied onto the row only when the size
                                                                            // check returns 1.
                                                                            dRow["REPLACE_FILE_NAME"] = drFile[0]["REPLACE_FILE_NAME"].ToString();
                                                                            dRow["FILE_COMPOSITION"] = (int)Enumerators.FileComposition.File;
                                                                        }
                                                                        this.oDS.Tables[_rows].AcceptChanges();
                                                                    }
                                                                    else if (intResult == -1)
                                                                        dRow["REPLACE_COMMENT"] = "You are restricted from adding files with <" + oTools.CompileSQL(dsTemp.Tables[0].Rows[0]["FILE_TYPE"].ToString()) + "> extension into the system.Contact Administrator.";

                                                                    this.oDS.AcceptChanges();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Folder rows skip the type and size checks and take
                                                                // the fetched path as it is.
                                                                DataRow[] drFile = dsSelect.Tables[0].Select("IDOC_ID=" + (dRow["IDOC_ID"]).ToString()
                                                                   + " and FILE_COMPOSITION=" + ((int)Enumerators.FileComposition.Folder).ToString());
                                                                if (drFile.Length != 0)
                                                                {
                                                                    dRow["REPLACE_FILE_NAME"] = drFile[0]["REPLACE_FILE_NAME"].ToString();
                                                                    dRow["FILE_COMPOSITION"] = (int)Enumerators.FileComposition.Folder;
                                                                    this.oDS.Tables[_rows].AcceptChanges();
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            this.oDS.Tables[_rows].AcceptChanges();
                                        }


                                        // After any auto-link matching, the table is checked for
                                        // at least one non-empty REPLACE_FILE_NAME; ISNULL treats
                                        // a null path as empty.
                                        if (this.oDS != null && this.oDS.Tables.Count > 0 && this.oDS.Tables[_rows].Rows.Count > 0)
                                        {
                                            if (this.oDS.Tables[_rows].Select("ISNULL(REPLACE_FILE_NAME,'') <>''").Length == 0)
                                            {
                                                // When nothing matched, rows that carry no type or
                                                // size message get "No match found.", so each row
                                                // shows a reason.
                                                drSearchResult = this.oDS.Tables[_rows].Select("ISNULL(REPLACE_COMMENT,'') =''");
                                                if (drSearchResult != null && drSearchResult.Length != 0)
                                                {
                                                    for (int idRow = 0; idRow < drSearchResult.Length; idRow++)
                                                    {
                                                        drSearchResult[idRow]["REPLACE_COMMENT"] = "No match found.";
                                                    }
                                                }
                                                // M_17565 is shown after the comments are written;
                                                // the rows keep those comments.
                                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_17565"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                                            }
                                            else if (this.oDS.Tables[_rows].Select("ISNULL(REPLACE_FILE_NAME,'') <>''").Length != 0)
                                            {
                                                lblResultCount.Visible = true;
                                                // The label counts only rows with a path; 2 matched
                                                // out of 5 ticked shows "(2) Search results found.".
                                                lblResultCount.Text = "(" + oDS.Tables[_rows].Select("ISNULL(REPLACE_FILE_NAME,'') <>''").Length.ToString() + ") Search results found.";
                                            }
                                        }

                                    }
                                    catch (Exception ex)
                                    {
                                        // Any failure in the auto-link block restores the cursor,
                                        // shows the raw exception message, logs it and ends the
                                        // handler. Changes made to rows before the failure stay in
                                        // oDS.
                                        Cursor.Current = Cursors.Default;
                                        MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                        try
                                        {
                                            this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                                        }
                                        catch
                                        {
                                        }

                                        return;

                                    }
                                }
                                else
                                {
                                    // When boFilenameattach is false and no auto-link settings
                                    // exist, no row is changed and no message is shown.
                                    if (boFilenameattach)
                                    {
                                        foreach (DataRow dRow in this.oDS.Tables[_rows].Rows)
                                        {
                                            if (dRow != null)
                                            {
                                                try
                                                {
                                                    // The same SELECT_REPLACE conversion rule applies; a
                                                    // failure is logged for that row only.
                                                    if (Convert.ToInt32(dRow["SELECT_REPLACE"]) == 1)
                                                    {
                                                        _iFileComposition = 0;
                                                        int.TryParse(dRow["FILE_COMPOSITION"].ToString(), out _iFileComposition);
                                                        if (_iFileComposition != (int)Enumerators.FileComposition.Folder)
                                                        {
                                                            foreach (var _FileInfo in fileinfo)
                                                            {
                                                                // The match uses the full file name including its
                                                                // extension, case-insensitive. ORIGINAL_F_NAME
                                                                // "Plan.DWG" matches "plan.dwg" but not "plan.pdf".
                                                                if (System.IO.Path.GetFileName(_FileInfo.ToString()).ToUpper() == dRow["ORIGINAL_F_NAME"].ToString().ToUpper())
                                                                {
                                                                    int intResult = -1;
                                                                     DataRow dr1 = null;
                                                                     string strErrorString2 = string.Empty;
                                                                     string stFileTypeError = string.Empty;
                                                                     DataSet dsTemp = new DataSet();
                                                                    dsTemp.Tables.Add("FILE_TYPES");
                                                                    dsTemp.Tables[0].Columns.Add(new DataColumn("PATH", typeof(System.String)));
                                                                    dsTemp.Tables[0].Columns.Add(new DataColumn("FILE_TYPE", typeof(System.String)));
                                                                    dsTemp.Tables[0].Columns.Add(new DataColumn("ERROR", typeof(System.String)));
                                                                    dsTemp.Tables[0].Columns.Add(new DataColumn("ERROR_INDEX", typeof(System.Int32)));
                                                                    dsTemp.AcceptChanges();
                                                                     string filepath = string.Empty;
                                                                    filepath = currentFilePath.ToString().Trim() + "\\" + _FileInfo.ToString().Trim();
                                                                     dr1 = null;
                                                                     dr1 = dsTemp.Tables[0].NewRow();
                                                                    dr1["PATH"] = filepath;
                                                                    dr1["FILE_TYPE"] = filepath.Substring(filepath.LastIndexOf('.')).ToUpper();
                                                                    dsTemp.Tables["FILE_TYPES"].Rows.Add(dr1);
                                                                    dsTemp.Tables["FILE_TYPES"].AcceptChanges();
                                                                     intResult = oTools.GetRestrictedFileTypes(dsTemp, ref  stFileTypeError, true);
                                                                     if ((intResult == -1)) isRestrictedFileTypeFound = true;
                                                                    if (intResult == 1)
                                                                    {
                                                                        string strError = string.Empty;
                                                                        // As in the auto-link branches, a size result other
                                                                        // than 1 stores the message. A file that vanished
                                                                        // throws here, and the exception is logged for this
                                                                        // row.
                                                                        long fileSize = new FileInfo(filepath).Length;
                                                                        if ((oTools.CheckFileSizeExceedsAllowedSize(fileSize, false, ref strError)) != 1)
                                                                        {
                                                                            dRow["REPLACE_COMMENT"] = strError;
                                                                            this.oDS.AcceptChanges();
                                                                        }
                                                                        else
                                                                        {
                                                                            dRow["REPLACE_FILE_NAME"] = currentFilePath.ToString().Trim() + "\\" + _FileInfo.ToString().Trim();
                                                                            dRow["FILE_COMPOSITION"] = (int)Enumerators.FileComposition.File;
                                                                            this.oDS.AcceptChanges();
                                                                        }
                                                                    }
                                                                    else if (intResult == -1)
                                                                        dRow["REPLACE_COMMENT"] = "You are restricted from adding files with <" + oTools.CompileSQL(dsTemp.Tables[0].Rows[0]["FILE_TYPE"].ToString()) + "> extension into the system.Contact Administrator.";

                                                                    this.oDS.AcceptChanges();
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            foreach (var _FolderInfo in diArr)
                                                            {
                                                                // Folder rows compare the subfolder name with
                                                                // ORIGINAL_F_NAME and store the subfolder path
                                                                // without ".zip".
                                                                if (_FolderInfo.ToString().ToUpper() == dRow["ORIGINAL_F_NAME"].ToString().ToUpper())
                                                                {
                                                                    dRow["REPLACE_FILE_NAME"] = currentFilePath.ToString().Trim() + "\\" + _FolderInfo.ToString().Trim();
                                                                    dRow["FILE_COMPOSITION"] = (int)Enumerators.FileComposition.Folder;
                                                                    this.oDS.AcceptChanges();
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    try
                                                    {
                                                        this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3305"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

                        }
                        #endregion
                    }
                }

            }
            catch (Exception ex)
            {
                try
                {
                    // Errors that reach this point are only logged; the user sees no message for
                    // them.
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
                // Restores the cursor after every exit, including the early returns above.
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion
    }

}
