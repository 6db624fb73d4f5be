/*
 * Lists the documents whose IDs the caller passes in, lets the user choose a destination folder,
 * and copies one comment file per checked row into it, recording each copy in DOCUMENT_COMMENTING.
 * Load runs FillGrid, which queries DOC_INFO and FILE_INDEX into oDSFileDetails and builds the
 * DOC_COMMENT grid table in oDsGrid, one row per result row and in the same order. OK runs
 * OpenForCommenting, which sends each checked row by its DOC_TYPE to CopyDoumentToFolder or
 * CopySpectorFilesToFolder and writes the outcome into that row's STATUS cell. Both copy methods
 * read the shared sCopyOutPath and sMachineName fields, which are set during FillGrid or by the
 * folder picker.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;

namespace Document
{
    public partial class frmMultipleOpenforComenting : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared tools object passed in by the caller; used for database calls, the login name,
        /// the message-box caption and error logging.
        /// </summary>
        public Shared.Tools oTools;
        DataSet oDsComment = new DataSet();
        /// <summary>
        /// Backs the grid; FillGrid adds the single DOC_COMMENT table, so Tables[0] below always
        /// means that table.
        /// </summary>
        DataSet oDsGrid = new DataSet();
        /// <summary>
        /// Replaced in the constructor by the caller's list reference, so the form and caller share
        /// one List instance; FillGrid reads element 0, so an empty list makes FillGrid fail and
        /// show the index error.
        /// </summary>
        public List<int> iDocIDList = new List<int>();
        /// <summary>
        /// Tables[0] holds one row per requested document, and its row order matches the grid rows
        /// that OpenForCommenting pairs with it by index.
        /// </summary>
        DataSet oDSFileDetails = new DataSet();
        /// <summary>
        /// Filled by GetMachineNameAndIp in FillGrid (blank if that call does not return 1) and
        /// stored in each DOCUMENT_COMMENTING row.
        /// </summary>
        string sMachineName = string.Empty;
        /// <summary>
        /// Destination folder for every copy; FillGrid sets it from the first document, and the
        /// folder picker replaces it.
        /// </summary>
        string sCopyOutPath = string.Empty;
        /// <summary>
        /// oTools is stored before InitializeComponent, and the document list is taken after it;
        /// Load (and so FillGrid) runs later, when the form is shown.
        /// </summary>
        public frmMultipleOpenforComenting(ref Shared.Tools roTools, ref List<int> riDocList)
        {
            oTools = roTools;
            InitializeComponent();
            iDocIDList = riDocList;
        }
        /// <summary>
        /// Closes the form only when OpenForCommenting returns 2; a return of 1 or -1 leaves it
        /// open so the user can read the STATUS column.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            int iRet = -1;
            try
            {
                // An empty path throws an exception whose text comes from the message manager, and
                // the catch below shows it.
                if (txtCHKOutPath.Text != string.Empty)
                {
                    iRet = this.OpenForCommenting();
                    if (iRet == 2)
                        this.Close();
                }
                else if (txtCHKOutPath.Text == string.Empty)
                    throw new Exception(WMsg.MsgManager.GetMessage("M_17272"));
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {

            }
        }

        /// <summary>
        /// The path text box is read-only, so this picker is the only way the user changes the
        /// destination; a cancelled dialog leaves both the box and sCopyOutPath unchanged.
        /// </summary>
        private void btnSelectPath_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog fldDlg = new FolderBrowserDialog();
                if (fldDlg.ShowDialog() == DialogResult.OK)
                {
                    txtCHKOutPath.Text = fldDlg.SelectedPath;
                    sCopyOutPath = fldDlg.SelectedPath;
                }
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        
        /// <summary>
        /// Runs once from Load. Adding DOC_COMMENT a second time to oDsGrid would throw, because
        /// the table name already exists.
        /// </summary>
        private void FillGrid()
        {
            string[] sQuery = new string[2];
            string sErrMsg = string.Empty;
            DataRow dr;
            string sQryVersionID = string.Empty;
            btnOK.Enabled = true;
            string sDocList2 = string.Empty;
            string sFilename = string.Empty;
            string sExtn = string.Empty;
            try
            {
                Utilities.DocumentTools DocTools = new Utilities.DocumentTools(ref oTools);
                // Builds an IN list; for IDs 12 and 40 the loop gives "12,40," and the trim below
                // leaves "12,40".
                for (int i = 0; i < iDocIDList.Count; i++)
                    sDocList2 = (sDocList2 + iDocIDList[i] + ",");
                if (sDocList2.Length > 0)
                    sDocList2 = sDocList2.Substring(0, sDocList2.Length - 1);
                sQuery[0] = @"*,SELECT DI.DOC_NO,DI.REV_NO_VALUE,DI.VERSION_NO,FI.FILE_ID,FI.ORIGINAL_F_NAME,DI.IDOC_ID FROM DOC_INFO DI 
                            INNER JOIN  FILE_INDEX FI
                              ON DI.FILE_ID=FI.FILE_ID WHERE DI.IDOC_ID IN (" + sDocList2 + ")";
                // Only the first document's result sets the default path, and every grid row gets
                // that same PATH.
                sCopyOutPath = DocTools.ShowDocumentDetails(iDocIDList[0]);
                oTools.GetData(oTools.Native, sQuery, ref oDSFileDetails, ref sErrMsg);

                // The table is added before the result check, so when the query returns nothing
                // the grid still binds to an empty table and OK is disabled.
                oDsGrid.Tables.Add("DOC_COMMENT");
                if (oDSFileDetails != null && oDSFileDetails.Tables.Count > 0 && oDSFileDetails.Tables[0].Rows.Count > 0)
                {
                    oDsGrid.Tables["DOC_COMMENT"].Columns.Add("ICHK", typeof(String));
                    oDsGrid.Tables["DOC_COMMENT"].Columns.Add("DOC_NUM", typeof(String));
                    oDsGrid.Tables["DOC_COMMENT"].Columns.Add("PATH", typeof(String));
                    oDsGrid.Tables["DOC_COMMENT"].Columns.Add("COMMENT_FILE_NAME", typeof(String));
                    oDsGrid.Tables["DOC_COMMENT"].Columns.Add("STATUS", typeof(String));
                    oDsGrid.Tables["DOC_COMMENT"].Columns.Add("DOC_TYPE", typeof(String));
                    // The first ref value is not used afterwards; only sMachineName feeds the
                    // later inserts.
                    if (oTools.GetMachineNameAndIp(ref sQryVersionID, ref sMachineName, ref sErrMsg) != 1)
                    {
                        sQryVersionID = "";
                        sMachineName = "";
                    }

                    for (int j = 0; j < oDSFileDetails.Tables[0].Rows.Count; j++)
                    {
                        dr = oDsGrid.Tables["DOC_COMMENT"].NewRow();
                        // Every row starts checked; the column is a string, so 1 is stored as "1",
                        // which is the check editor's checked value and what OpenForCommenting
                        // parses.
                        dr["ICHK"] = 1;
                        dr["DOC_NUM"] = oDSFileDetails.Tables[0].Rows[j]["DOC_NO"].ToString();

                        sFilename = Path.GetFileNameWithoutExtension(oDSFileDetails.Tables[0].Rows[j]["ORIGINAL_F_NAME"].ToString());
                        sExtn = Path.GetExtension(oDSFileDetails.Tables[0].Rows[j]["ORIGINAL_F_NAME"].ToString());

                        // Example: file "Plan.docx", login user1, revision B, version 3 gives
                        // "Plan_Comment_user1_B.3.docx". The copy methods rebuild target names
                        // from their own queries, so this cell is only shown in the grid.
                        sFilename = sFilename + "_Comment_" + oTools.LoginName + "_" + oDSFileDetails.Tables[0].Rows[j]["REV_NO_VALUE"].ToString() + "." + oDSFileDetails.Tables[0].Rows[j]["VERSION_NO"].ToString() + sExtn;
                        dr["PATH"] = sCopyOutPath;
                        dr["COMMENT_FILE_NAME"] = sFilename;
                        dr["STATUS"] = "";
                        // Every row defaults to the "Specter" branch of OpenForCommenting until
                        // the user picks "Document" in the combo.
                        dr["DOC_TYPE"] = "Specter";
                        oDsGrid.Tables["DOC_COMMENT"].Rows.Add(dr);
                    }
                    // The text box is filled only when rows exist, so btnOK_Click's empty-path
                    // check also covers the case where nothing was found.
                    txtCHKOutPath.Text = sCopyOutPath;
                }
                else
                {
                    btnOK.Enabled = false;
                }
                this.grdMultipleOpenForCommenting.DataSource = oDsGrid.Tables[0];
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Returns 2 when the form may close: when every checked row copied without error, when no
        /// row is checked, or at once when a checked row already has a non-empty status. Otherwise
        /// it returns 1 or -1 according to the last copy attempted.
        /// </summary>
        private int OpenForCommenting()
        {
            string[] sQuery = new string[1];
            string sErrMsg = string.Empty;
            DataSet oDS1 = new DataSet();
            DataRow[] oSelRows;
            DataRow oRow;
            int retVal = -1;
            int iErrCnt = 0;
            try
            {
                // With no grid rows nothing happens and retVal stays -1, so the form stays open.
                if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables[0].Rows.Count > 0)
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    for (int i = 0; i < oDsGrid.Tables[0].Rows.Count; i++)
                    {
                        // ICHK holds "1" or "0" from the check editor; a row whose cell held text
                        // that is not a number would make int.Parse throw, and the catch below
                        // would end the pass.
                        if (int.Parse(oDsGrid.Tables[0].Rows[i]["ICHK"].ToString()) == 1)
                        {
                            // The grid table was built with one row per oDSFileDetails row, in the
                            // same order, so index i picks the matching document in both. The grid
                            // rows are read from table row i, so sorting or grouping the view does
                            // not change which row is used.
                            oSelRows = oDSFileDetails.Tables[0].Select("IDOC_ID=" + oDSFileDetails.Tables[0].Rows[i]["IDOC_ID"].ToString());
                            oRow = oDsGrid.Tables[0].Rows[i];
                            // After one pass, succeeded rows and failed rows that got an error
                            // text keep a status, so a second OK reaches such a row, stops here
                            // and closes the form without copying again.
                            if (oRow["STATUS"].ToString() != string.Empty)
                            {
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                return 2;
                            }
                            if (oDsGrid.Tables[0].Rows[i]["DOC_TYPE"].ToString() == "Document")
                            {
                                // Any DOC_TYPE other than the two combo values matches neither
                                // branch, so retVal and sErrMsg keep the previous row's values (or
                                // -1 and empty for the first).
                                retVal = CopyDoumentToFolder(oSelRows, ref sErrMsg);
                            }
                            else if (oDsGrid.Tables[0].Rows[i]["DOC_TYPE"].ToString() == "Specter")
                            {
                                retVal = CopySpectorFilesToFolder(oSelRows, ref sErrMsg);
                            }
                            oRow = oDsGrid.Tables[0].Rows[i];
                            if (retVal == 1)
                                oRow["STATUS"] = "Copied Out Successfully.";
                            else
                            {
                                // Counted failures decide which message is shown; the failure text
                                // goes into the row's status for the user to read.
                                iErrCnt++;
                                oRow["STATUS"] = sErrMsg;
                            }
                        }
                    }
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    if (iErrCnt > 0)
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17273"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    else if (iErrCnt == 0)
                    {
                        // Success path: every checked row copied, so 2 is returned and btnOK_Click
                        // closes the form.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17274"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return 2;
                    }
                }
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // Reached after failures or an exception; retVal is the result of the last copy
            // attempted, so 1 is still possible when only an earlier row failed.
            if (retVal == 1)
                return retVal;
            else
                return -1;
        }

        /// <summary>
        /// Copies the user's own comment files attached to the document or, if none match, the
        /// document file itself, then records the copy. It returns 1 or -1 and reports errors
        /// through sErr.
        /// </summary>
        private int CopyDoumentToFolder(DataRow[] oRow, ref string sErr)
        {
            string sCommentFilePath = string.Empty;
            int iFileID = 0;
            // Cleared first because the caller reuses one string for every row; each later check
            // treats any non-empty value as a failed copy.
            sErr = string.Empty;
            string[] oCommentQry = new string[2];
            DataSet oDsComment = new DataSet();
            string sMasterFile = string.Empty, sQry = string.Empty;
            int iIns;
            string sFileName = string.Empty, sExt = string.Empty, sFnameExtn = string.Empty;
            string[] Ssql = new string[1];
            try
            {
                // Extension of the document's own file; only associated files with exactly this
                // extension are copied below, and the comparison is case-sensitive.
                sExt = Path.GetExtension(oRow[0]["ORIGINAL_F_NAME"].ToString());
                FileManager.FileManager oFM = new FileManager.FileManager(ref oTools);
                // First query: type-1 associations created by the current login for this
                // document's revision and version, excluding the two named purposes.
                oCommentQry[0] = string.Format(@"*,SELECT DIA.ASSOCIATION_TYPE,DI.IDOC_ID,DI.DOC_NO,FI.FILE_ID,FI.ORIGINAL_F_NAME,DI.REV_NO_VALUE,DI.VERSION_NO FROM DOC_INFO DI INNER JOIN DOC_INFO_ASSO DIA 
                         ON DI.IDOC_ID=DIA.LINK_OBJECT_ID INNER JOIN FILE_INDEX FI ON FI.FILE_ID=DIA.FILE_ID WHERE DI.IDOC_ID={3} AND  DIA.CREATED_BY=N'{0}' AND
                            (DIA.ASSOC_PURPOSE IS NULL OR  DIA.ASSOC_PURPOSE NOT IN('Consolidated File','Reviewed File')) AND DI.REV_NO_VALUE=N'{1}' AND DIA.LINK_OBJECT_VER_NO={2} AND DIA.ASSOCIATION_TYPE=1
                             ", oTools.CompileSQL(oTools.LoginName), oTools.CompileSQL(oRow[0]["REV_NO_VALUE"].ToString()), oRow[0]["VERSION_NO"].ToString(), oRow[0]["IDOC_ID"].ToString());

                // Second query: the document's own file for the same revision and version; the
                // code reads its rows from Tables[1].
                oCommentQry[1] = string.Format(@"*,SELECT DI.IDOC_ID,DI.DOC_NO,FI.FILE_ID,FI.ORIGINAL_F_NAME,DI.REV_NO_VALUE,DI.VERSION_NO FROM DOC_INFO DI
                          INNER JOIN  FILE_INDEX FI ON FI.FILE_ID=DI.FILE_ID WHERE DI.IDOC_ID={0}   
                           AND DI.REV_NO_VALUE=N'{1}' AND DI.VERSION_NO={2} ", oRow[0]["IDOC_ID"].ToString(), oTools.CompileSQL(oRow[0]["REV_NO_VALUE"].ToString()), oRow[0]["VERSION_NO"].ToString());

                oTools.GetData(oTools.Native, oCommentQry, ref oDsComment, ref sErr);

                if (oDsComment != null && oDsComment.Tables.Count > 0 && oDsComment.Tables[0].Rows.Count > 0)
                {
                    // Every matching association is copied under its original name, and
                    // sCommentFilePath ends as the last one copied; the first copy error returns
                    // -1 at once.
                    for (int i = 0; i < oDsComment.Tables[0].Rows.Count; i++)
                    {
                        sFileName = Path.GetExtension(oDsComment.Tables[0].Rows[i]["ORIGINAL_F_NAME"].ToString());
                        if (sFileName != sExt)
                            continue;

                        sMasterFile = Path.GetFileNameWithoutExtension(oDsComment.Tables[0].Rows[i]["ORIGINAL_F_NAME"].ToString());
                        iFileID = int.Parse(oDsComment.Tables[0].Rows[i]["FILE_ID"].ToString());
                        sMasterFile = sMasterFile + sFileName;
                        sCommentFilePath = Path.Combine(sCopyOutPath, sMasterFile);
                        oFM.Copy(iFileID, sCommentFilePath, ref sErr, 0);
                        if (sErr != string.Empty)
                            return -1;
                    }

                }
                // Fallback used only when no association was copied (sMasterFile still empty). It
                // copies the document file under the built name, for example
                // "Plan_Comment_user1_B.3.docx".
                if (oDsComment != null && oDsComment.Tables.Count > 1 && oDsComment.Tables[1].Rows.Count > 0 && sMasterFile.Length < 1)
                {
                    sMasterFile = Path.GetFileNameWithoutExtension(oDsComment.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString());
                    sFnameExtn = Path.GetExtension(oDsComment.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString());
                    sMasterFile = sMasterFile + "_Comment_" + oTools.LoginName + "_" + oDsComment.Tables[1].Rows[0]["REV_NO_VALUE"].ToString() + "." + oDsComment.Tables[1].Rows[0]["VERSION_NO"].ToString() + sFnameExtn;
                    iFileID = int.Parse(oDsComment.Tables[1].Rows[0]["FILE_ID"].ToString());
                    sCommentFilePath = Path.Combine(sCopyOutPath, sMasterFile);
                    oFM.Copy(iFileID, sCommentFilePath, ref sErr, 0);
                    if (sErr != string.Empty)
                        return -1;
                }

                // The DOCUMENT_COMMENTING row is replaced only when the copied file is found on
                // disk. Both statements go in one string: the old row for this login and document
                // is deleted, then the new path is inserted.
                if (sCommentFilePath.Length > 0)
                {
                    if (System.IO.File.Exists(sCommentFilePath))
                    {
                        oCommentQry[0] = "DELETE FROM DOCUMENT_COMMENTING WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND IDOC_ID=" + oRow[0]["IDOC_ID"].ToString() +
                             @" INSERT INTO DOCUMENT_COMMENTING (LOGIN_NAME, PATH, IDOC_ID, MACHINE_NAME,VERSION_NO) " +
                            " VALUES(  N'" + oTools.CompileSQL(oTools.LoginName) + "', N'" + oTools.CompileSQL(sCommentFilePath) + "'," + oRow[0]["IDOC_ID"].ToString() + ", N'" + oTools.CompileSQL(sMachineName) + "'," + oRow[0]["VERSION_NO"].ToString() + "  )";
                        oCommentQry[1] = "";
                        // The method still returns 1 after this step, whatever ExecuteSQL reports
                        // in iIns or sErr.
                        iIns = oTools.ExecuteSQL(oTools.Native, oCommentQry, ref Ssql, ref sErr);
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into -1; sErr then holds whatever it had when
                // the exception occurred.
                oTools.ErrorLog(ex.ToString(), ex.Message, "CopyDoumentToFolder", this.Name, "Document");
                return -1;
            }
            finally
            {
            }
            return 1;
        }
        /// <summary>
        /// Same contract as CopyDoumentToFolder, but it picks a single PDF by trying three sources
        /// in order. It also records the copy the same way.
        /// </summary>
        private int CopySpectorFilesToFolder(DataRow[] oRow, ref string sErr)
        {
            string sCommentFilePath = string.Empty;
            int iFileID = 0;
            sErr = string.Empty;
            string[] oCommentQry = new string[2];
            DataSet oDsComment = new DataSet();
            string sMasterFile = string.Empty, sQry = string.Empty;
            int iIns = -1;
            string sFileName = string.Empty, sExt = string.Empty, sFnameExtn = string.Empty;
            string[] Ssql = new string[1];
            try
            {
                FileManager.FileManager oFM = new FileManager.FileManager(ref oTools);

                // Like the first query in CopyDoumentToFolder, but limited to files of type
                // '.PDF'.
                oCommentQry[0] = string.Format(@"*,SELECT DIA.ASSOCIATION_TYPE,DI.IDOC_ID,DI.DOC_NO,FI.FILE_ID,FI.ORIGINAL_F_NAME,DI.REV_NO_VALUE,DI.VERSION_NO FROM DOC_INFO DI INNER JOIN DOC_INFO_ASSO DIA 
                         ON DI.IDOC_ID=DIA.LINK_OBJECT_ID INNER JOIN FILE_INDEX FI ON FI.FILE_ID=DIA.FILE_ID WHERE DI.IDOC_ID={3} AND  DIA.CREATED_BY=N'{0}' AND
                            (DIA.ASSOC_PURPOSE IS NULL OR  DIA.ASSOC_PURPOSE NOT IN('Consolidated File','Reviewed File')) AND DI.REV_NO_VALUE=N'{1}' AND DIA.LINK_OBJECT_VER_NO={2} AND DIA.ASSOCIATION_TYPE=1 AND FI.FILE_TYPE='.PDF'
                             ", oTools.CompileSQL(oTools.LoginName), oTools.CompileSQL(oRow[0]["REV_NO_VALUE"].ToString()), oRow[0]["VERSION_NO"].ToString(), oRow[0]["IDOC_ID"].ToString());

                // Second source: the document's type-4 associations for this revision and version,
                // whatever their creator.
                oCommentQry[1] = string.Format(@"*,SELECT DIA.ASSOCIATION_TYPE,DI.IDOC_ID,DI.DOC_NO,FI.FILE_ID,FI.ORIGINAL_F_NAME,DI.VERSION_NO,DI.REV_NO_VALUE 
                                         FROM DOC_INFO DI INNER JOIN DOC_INFO_ASSO DIA ON DI.IDOC_ID=DIA.LINK_OBJECT_ID INNER JOIN FILE_INDEX FI ON 
                                          FI.FILE_ID=DIA.FILE_ID WHERE DI.IDOC_ID={0}  AND DI.REV_NO_VALUE=N'{1}' AND DI.VERSION_NO={2}
                                          AND DIA.ASSOCIATION_TYPE=4", oRow[0]["IDOC_ID"].ToString(), oTools.CompileSQL(oRow[0]["REV_NO_VALUE"].ToString()), oRow[0]["VERSION_NO"].ToString());

                oTools.GetData(oTools.Native, oCommentQry, ref oDsComment, ref sErr);

                if (oDsComment != null && oDsComment.Tables.Count > 0 && oDsComment.Tables[0].Rows.Count > 0)
                {
                    // Only the first row of each source is used, and the user's own PDF keeps its
                    // original name.
                    sMasterFile = Path.GetFileNameWithoutExtension(oDsComment.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString());
                    sFnameExtn = Path.GetExtension(oDsComment.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString());
                    iFileID = int.Parse(oDsComment.Tables[0].Rows[0]["FILE_ID"].ToString());
                    sMasterFile = sMasterFile + sFnameExtn;
                    sCommentFilePath = Path.Combine(sCopyOutPath, sMasterFile);
                    oFM.Copy(iFileID, sCommentFilePath, ref sErr, 0);
                    if (sErr != string.Empty)
                        return -1;

                }
                else if (oDsComment != null && oDsComment.Tables.Count > 1 && oDsComment.Tables[1].Rows.Count > 0)
                {
                    sMasterFile = Path.GetFileNameWithoutExtension(oDsComment.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString());
                    sFnameExtn = Path.GetExtension(oDsComment.Tables[1].Rows[0]["ORIGINAL_F_NAME"].ToString());
                    // Name built with the same pattern as FillGrid, using this association's own
                    // extension.
                    sMasterFile = sMasterFile + "_Comment_" + oTools.LoginName + "_" + oDsComment.Tables[1].Rows[0]["REV_NO_VALUE"].ToString() + "." + oDsComment.Tables[1].Rows[0]["VERSION_NO"].ToString() + sFnameExtn;
                    iFileID = int.Parse(oDsComment.Tables[1].Rows[0]["FILE_ID"].ToString());
                    sCommentFilePath = Path.Combine(sCopyOutPath, sMasterFile);
                    oFM.Copy(iFileID, sCommentFilePath, ref sErr, 0);
                    if (sErr != string.Empty)
                        return -1;
                }
                else
                {
                    // Third source, used when neither query returns rows: CreateSpecter is asked
                    // to produce the file, and the file ID is read from row 0 of the first table
                    // it fills.
                    Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                    DataSet oSpectorDS = new DataSet();
                    iIns = oDocTools.CreateSpecter(int.Parse(oRow[0]["IDOC_ID"].ToString()), ref oSpectorDS, ref sErr);
                    if (iIns == 1)
                    {
                        sMasterFile = Path.GetFileNameWithoutExtension(oRow[0]["ORIGINAL_F_NAME"].ToString());
                        sFnameExtn = ".PDF";
                        // The name comes from the selected document, with ".PDF" forced; for
                        // example "Plan.docx", revision B, version 3 gives
                        // "Plan_Comment_user1_B.3.PDF".
                        sMasterFile = sMasterFile + "_Comment_" + oTools.LoginName + "_" + oRow[0]["REV_NO_VALUE"].ToString() + "." + oRow[0]["VERSION_NO"].ToString() + sFnameExtn;
                        iFileID = int.Parse(oSpectorDS.Tables[0].Rows[0]["FILE_ID"].ToString());
                        sCommentFilePath = Path.Combine(sCopyOutPath, sMasterFile);
                        oFM.Copy(iFileID, sCommentFilePath, ref sErr, 0);
                        if (sErr != string.Empty)
                            return -1;
                    }
                    else
                    {
                        // CreateSpecter did not return 1; sErr holds whatever it set, which
                        // becomes the row's status.
                        return -1;
                    }
                }

                if (sCommentFilePath.Length > 0)
                {
                    if (System.IO.File.Exists(sCommentFilePath))
                    {
                        oCommentQry[0] = "DELETE FROM DOCUMENT_COMMENTING WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND IDOC_ID=" + oRow[0]["IDOC_ID"].ToString() +
                             @" INSERT INTO DOCUMENT_COMMENTING (LOGIN_NAME, PATH, IDOC_ID, MACHINE_NAME,VERSION_NO) " +
                            " VALUES(  N'" + oTools.CompileSQL(oTools.LoginName) + "', N'" + oTools.CompileSQL(sCommentFilePath) + "'," + oRow[0]["IDOC_ID"].ToString() + ", N'" + oTools.CompileSQL(sMachineName) + "'," + oRow[0]["VERSION_NO"].ToString() + "  )";
                        oCommentQry[1] = "";
                        iIns = oTools.ExecuteSQL(oTools.Native, oCommentQry, ref Ssql, ref sErr);
                    }
                }
                // Set after the record step, so the method returns 1 whenever no copy error or
                // exception occurred, overwriting ExecuteSQL's result.
                iIns = 1;
            }

            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "CopySpectorFilesToFolder", this.Name, "Document");
                return -1;
            }
            finally
            {
            }
            return iIns;
        }


        /// <summary>
        /// FillGrid catches its own exceptions, so this handler only sees errors thrown outside its
        /// try block.
        /// </summary>
        private void frmMultipleOpenforComenting_Load(object sender, System.EventArgs e)
        {
            try
            {
                this.FillGrid();
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
