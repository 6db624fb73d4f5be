/*
 * Lets the user copy the consolidated comment files of a set of documents into a chosen folder. On
 * load, FillGrid queries file details for the IDs in iDocIDList and builds one checked grid row
 * with an empty status per returned document row. On OK, CopyOutConsolidatedComments walks the
 * checked rows and calls CopyOutFiles, which looks up each document's associated consolidated
 * files and copies them into sCopyOutPath. Grid row i and oDSFileDetails row i describe the same
 * document, because FillGrid builds the grid in that table's order. A folder must be picked with
 * the path button before OK does anything, and the form closes only when the copy pass returns 2.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;
using Utilities;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using WMsg;
using FileManager;

namespace Document
{
    public partial class frmConsolidatedCommentCopyOutManager : Form
    {
        /// <summary>
        /// Shared helper used here for data queries, the application name in message captions, the
        /// login name in comment file names, the machine lookup and error logging.
        /// </summary>
        public Tools oTools;
        
        /// <summary>Stores the docIDList</summary>
        public List<Int32> iDocIDList = new List<Int32>();

        /// <summary>
        /// DataSet to store file details
        /// </summary>
        private DataSet oDSFileDetails = new DataSet();

        /// <summary>
        /// To store Machine Name
        /// </summary>
        private string sMachineName = string.Empty;

        /// <summary>
        /// To store CopyOut path
        /// </summary>
        private string sCopyOutPath = string.Empty;

        /// <summary>
        /// DataSet to store comment and completion details
        /// </summary>
        private DataSet oDsGrid = new DataSet();

        /// <summary>
        /// Stores the caller's Tools and ID list instances. The list needs at least one ID by the
        /// time the form loads, because FillGrid reads its first element to get the copy-out path.
        /// </summary>
        public frmConsolidatedCommentCopyOutManager(ref Tools roTools, ref List<Int32> riDocList)
        {
            this.oTools = roTools;
            this.InitializeComponent();
            this.iDocIDList = riDocList;
        }

        /// <summary>
        /// To load form
        /// </summary>
        private void frmConsolidatedCommentCopyOutManager_Load(object sender, EventArgs e)
        {
            try
            {
                FillGrid();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// To call CopyOut funtion on click of OK button
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Int32 iRet = -1;
            try
            {
                // txtCHKOutPath is read-only and is filled only by btnSelectPath_Click, so the
                // user has to pick a folder before any copy runs, even though FillGrid already set
                // sCopyOutPath.
                if (txtCHKOutPath.Text != string.Empty)
                {
                    iRet = CopyOutConsolidatedComments();
                    // Only 2 closes the form; after 1 or -1 it stays open so the per-row STATUS
                    // messages can be read.
                    if (iRet == 2)
                        this.Close();
                }
                else if (txtCHKOutPath.Text == string.Empty)
                    throw new Exception(MsgManager.GetMessage("M_17272"));
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// To close form
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                
            }
        }

        /// <summary>
        /// To select the CopyOut Folder
        /// </summary>
        private void btnSelectPath_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog openDialog = new FolderBrowserDialog();
                // Choosing a folder replaces both the shown path and sCopyOutPath, which
                // CopyOutFiles uses as the target directory; cancelling the dialog leaves both
                // unchanged.
                if (openDialog.ShowDialog() == DialogResult.OK)
                {
                    txtCHKOutPath.Text = openDialog.SelectedPath;
                    sCopyOutPath = openDialog.SelectedPath;
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// To fill grid
        /// </summary>
        private void FillGrid()
        {
            string[] sMetaTableNames = new string[2];
            string sErrorMsg = string.Empty;
            DataRow oRow;
            string MachineIP = string.Empty;
            // OK starts enabled and is turned off below when the query returns no document rows.
            btnOK.Enabled = true;
            string sDocIDs = string.Empty;
            string sOriginalFileName=string.Empty;
            string sExtension = string.Empty;
            try
            {
                DocumentTools documentTools = new DocumentTools(ref oTools);
                // Joins the IDs into an SQL IN list, e.g. [12, 40, 7] gives "12,40,7," and the
                // trim below leaves "12,40,7". An empty list gives an empty IN list, and the read
                // of element 0 that follows then throws, which the catch below shows before the
                // grid is bound.
                for (int index = 0; index < iDocIDList.Count; index++)
                {
                    sDocIDs = sDocIDs + iDocIDList[index].ToString() + ",";
                }
                // to check whether last details doc id comes with ,
                if (sDocIDs.Length > 0)
                {
                    sDocIDs = sDocIDs.Substring(0, sDocIDs.Length - 1);
                }

                // to get document details
                sMetaTableNames[0] = "*,SELECT DI.DOC_NO,DI.REV_NO_VALUE,DI.VERSION_NO,FI.FILE_ID,FI.ORIGINAL_F_NAME,DI.IDOC_ID FROM DOC_INFO DI \r\n                            INNER JOIN  FILE_INDEX FI\r\n                              ON DI.FILE_ID=FI.FILE_ID WHERE DI.IDOC_ID IN (" + sDocIDs + ")";

                // to Get CopyOut path
                sCopyOutPath = documentTools.ShowDocumentDetails(iDocIDList[0]);

                // to get document details
                oTools.GetData(oTools.Native, sMetaTableNames, ref oDSFileDetails, ref sErrorMsg);


                // to add columns to table
                oDsGrid.Tables.Add("DOC_COMMENT");
                // The DOC_COMMENT table is added before this check, so with no rows the grid is
                // bound to a table with no columns and OK is disabled.
                if ((oDSFileDetails != null) && (oDSFileDetails.Tables.Count > 0) && (oDSFileDetails.Tables[0].Rows.Count > 0))
                {
                    // ICHK holds "1" or "0" as text to match the check editor's checked and
                    // unchecked values; PATH and DOC_TYPE have no grid column in the designer.
                    oDsGrid.Tables["DOC_COMMENT"].Columns.Add("ICHK", typeof(string));
                    oDsGrid.Tables["DOC_COMMENT"].Columns.Add("DOC_NUM", typeof(string));
                    oDsGrid.Tables["DOC_COMMENT"].Columns.Add("PATH", typeof(string));
                    oDsGrid.Tables["DOC_COMMENT"].Columns.Add("COMMENT_FILE_NAME", typeof(string));
                    oDsGrid.Tables["DOC_COMMENT"].Columns.Add("STATUS", typeof(string));
                    oDsGrid.Tables["DOC_COMMENT"].Columns.Add("DOC_TYPE", typeof(string));

                    // Any result other than 1 blanks both the IP and the machine name.
                    int iRet = oTools.GetMachineNameAndIp(ref MachineIP, ref sMachineName, ref sErrorMsg);
                    if (iRet != 1)
                    {
                        MachineIP = "";
                        sMachineName = "";
                    }
                    // Grid rows are added in oDSFileDetails row order, one per row, so
                    // CopyOutConsolidatedComments can use the same index into both tables.
                    for (int i = 0; i < oDSFileDetails.Tables[0].Rows.Count; i++)
                    {
                        oRow = oDsGrid.Tables["DOC_COMMENT"].NewRow();
                        // Every row starts checked; the int 1 is stored as "1" in the string
                        // column.
                        oRow["ICHK"] = 1;
                        oRow["DOC_NUM"] = oDSFileDetails.Tables[0].Rows[i]["DOC_NO"].ToString();
                        sOriginalFileName = System.IO.Path.GetFileNameWithoutExtension(oDSFileDetails.Tables[0].Rows[i]["ORIGINAL_F_NAME"].ToString());
                        sExtension = System.IO.Path.GetExtension(oDSFileDetails.Tables[0].Rows[i]["ORIGINAL_F_NAME"].ToString());
                        // Builds the displayed comment file name, e.g. Plan.pdf with login user1,
                        // revision B and version 2 gives Plan_Comment_user1_B.2.pdf.
                        sOriginalFileName = sOriginalFileName + "_Comment_" + oTools.LoginName + "_" + oDSFileDetails.Tables[0].Rows[i]["REV_NO_VALUE"].ToString() + "." + oDSFileDetails.Tables[0].Rows[i]["VERSION_NO"].ToString() + sExtension;
                        oRow["PATH"] = sCopyOutPath; 
                        oRow["COMMENT_FILE_NAME"] = sOriginalFileName;
                        // An empty STATUS marks the row as not yet processed;
                        // CopyOutConsolidatedComments stops at the first checked row whose status
                        // is set.
                        oRow["STATUS"] = "";
                        oRow["DOC_TYPE"] = "Spector";
                        oDsGrid.Tables["DOC_COMMENT"].Rows.Add(oRow);
                    }
                }
                else
                {
                    // to disable ok button ,when no files are check out
                    btnOK.Enabled = false;
                }
                grdMultipleOpenForCommenting.DataSource = oDsGrid.Tables[0];
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// to copy out files to checkout directory
        /// </summary>
        /// <returns>2 when all selected files are copied out or were already copied out, 1 when the last copy out succeeded, -1 otherwise</returns>
        private int CopyOutConsolidatedComments()
        {
            string[] sMetaTableName = new string[1];
            string sErr = string.Empty;
            DataSet oDs = new DataSet();
            DataRow[] oRow;
            DataRow oRow1;
            Int32 iRet = -1;
            Int32 iCopyOutFailed = 0;
            try
            {
                // With no grid rows nothing happens and the method returns -1, so OK leaves the
                // form open.
                if ((oDsGrid != null) && (oDsGrid.Tables.Count > 0) && (oDsGrid.Tables[0].Rows.Count > 0))
                {
                    Cursor.Current = Cursors.WaitCursor;
                    for (int i = 0; i < oDsGrid.Tables[0].Rows.Count; i++)
                    {
                        // Only checked rows are processed; an ICHK value that is not a number
                        // throws FormatException, which the catch below shows.
                        if (Convert.ToInt32(oDsGrid.Tables[0].Rows[i]["ICHK"].ToString()) == 1)
                        {
                            // Finds this document's detail row by IDOC_ID, relying on grid row i
                            // and detail row i matching; CopyOutFiles reads only the first match.
                            oRow = oDSFileDetails.Tables[0].Select("IDOC_ID=" + oDSFileDetails.Tables[0].Rows[i]["IDOC_ID"].ToString());
                            // The bound table's row i is used directly, so sorting, grouping or
                            // filtering the view does not change which row is read.
                            oRow1 = oDsGrid.Tables[0].Rows[i];
                            // A checked row that already has a status from an earlier OK ends the
                            // pass at once with 2, which closes the form; rows after it are not
                            // copied.
                            if (oRow1["STATUS"].ToString() != string.Empty)
                            {
                                Cursor.Current = Cursors.Default;
                                return 2;
                            }
                            // sErr is reused across rows; CopyOutFiles clears it at its start.
                            iRet = CopyOutFiles(oRow, ref sErr);
                            oRow1 = oDsGrid.Tables[0].Rows[i];
                            if (iRet == 1)
                            {
                                oRow1["STATUS"] = "Copied Out Successfully.";
                            }
                            else
                            {
                                // The error text becomes the status; an empty error text leaves
                                // the row looking unprocessed, so the next OK tries it again.
                                oRow1["STATUS"] = sErr;
                                iCopyOutFailed++;
                            }
                        }
                    }
                    Cursor.Current = Cursors.Default;
                    // Also reached when no row is checked: nothing is copied, the success message
                    // is shown and 2 closes the form.
                    if (iCopyOutFailed == 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_17275"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return 2;
                    }
                    if (iCopyOutFailed > 0)
                        MessageBox.Show(MsgManager.GetMessage("M_17276"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // With failures the method falls through here, so the result reflects only the last
            // checked row attempted, 1 if it succeeded and -1 otherwise; the form stays open
            // either way.
            if (iRet == 1)
                return iRet;
            else
                return -1;
        }

        /// <summary>
        /// To copyout the select file 
        /// </summary>
        /// <param name="oRow">[in]datarow contains Document informations</param>
        /// <param name="sErr">[out]string Message</param>
        /// <returns>int 1 on Success, -1 on failure</returns>
        private int CopyOutFiles(DataRow[] oRow, ref string sErr)
        {
            string sTargetFilePath = string.Empty;
            int iFileID=0;
            sErr = string.Empty;
            string sDocID = string.Empty;
            string sRev = string.Empty;
            string[] sMetaTableNames = new string[2];
            DataSet oDs = new DataSet();
            string sOriginalFileName=string.Empty;
            string sExetnsion = string.Empty;
            string[] sWatchList = new string[1];


            try
            {
                FileManager.FileManager fileManager = new FileManager.FileManager(ref oTools);

                // The first query lists the files linked to this document revision and version as
                // 'Consolidated File' associations of type 1. Single quotes in the revision are
                // doubled so the value stays inside its N'...' literal, e.g. A'1 becomes A''1.
                sMetaTableNames[0] = string.Format("*,SELECT DIA.ASSOCIATION_TYPE,DI.IDOC_ID,DI.DOC_NO,FI.FILE_ID,FI.ORIGINAL_F_NAME,DI.REV_NO_VALUE,DI.VERSION_NO FROM DOC_INFO DI INNER JOIN DOC_INFO_ASSO DIA \r\n                         ON DI.IDOC_ID=DIA.LINK_OBJECT_ID INNER JOIN FILE_INDEX FI ON FI.FILE_ID=DIA.FILE_ID WHERE DI.IDOC_ID={0} AND \r\n                             DIA.ASSOC_PURPOSE IN('Consolidated File') AND DI.REV_NO_VALUE=N'{1}' AND DIA.LINK_OBJECT_VER_NO={2} AND DIA.ASSOCIATION_TYPE=1\r\n                             ", oRow[0]["IDOC_ID"].ToString(), oRow[0]["REV_NO_VALUE"].ToString().Replace("'", "''"), oRow[0]["VERSION_NO"].ToString(), oRow[0]["IDOC_ID"].ToString());
                // The second query reads the document's own file; the copy loop below uses only
                // the first table.
                sMetaTableNames[1] = string.Format("*,SELECT DI.IDOC_ID,DI.DOC_NO,FI.FILE_ID,FI.ORIGINAL_F_NAME,DI.REV_NO_VALUE,DI.VERSION_NO FROM DOC_INFO DI\r\n                          INNER JOIN  FILE_INDEX FI ON FI.FILE_ID=DI.FILE_ID WHERE DI.IDOC_ID={0}   \r\n                           AND DI.REV_NO_VALUE=N'{1}' AND DI.VERSION_NO={2} ", oRow[0]["IDOC_ID"].ToString(), oRow[0]["REV_NO_VALUE"].ToString().Replace("'", "''"), oRow[0]["VERSION_NO"].ToString());
                oTools.GetData(oTools.Native, sMetaTableNames, ref oDs, ref sErr);


                // No associated rows means no consolidated file, which is reported through sErr
                // rather than as an exception.
                if ((oDs != null) && (oDs.Tables.Count > 0) && (oDs.Tables[0].Rows.Count > 0))
                {
                    for (int i = 0; i < oDs.Tables[0].Rows.Count; i++)
                    {
                        
                        // Only the file name part of ORIGINAL_F_NAME is kept and joined to
                        // sCopyOutPath, e.g. a stored name Review.pdf with folder C:\Out gives
                        // C:\Out\Review.pdf.
                        sOriginalFileName = System.IO.Path.GetFileNameWithoutExtension(oDs.Tables[0].Rows[i]["ORIGINAL_F_NAME"].ToString());
                        sExetnsion = System.IO.Path.GetExtension(oDs.Tables[0].Rows[i]["ORIGINAL_F_NAME"].ToString());
                        sOriginalFileName = sOriginalFileName + sExetnsion;
                        iFileID = Convert.ToInt32(oDs.Tables[0].Rows[i]["FILE_ID"].ToString());
                        sTargetFilePath = System.IO.Path.Combine(sCopyOutPath,sOriginalFileName);
                        // sErr is checked once after the loop, so a failed copy does not stop the
                        // remaining files from being copied.
                        fileManager.Copy(iFileID, sTargetFilePath, ref sErr,0);
                    }
                    if (sErr != string.Empty)
                        return -1;
                }
                else
                {
                    sErr="No Consolidated File in document";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                
                
                // sErr is not set here, so the caller records whatever it held before the
                // exception, possibly empty, as the row status.
                oTools.ErrorLog(ex.ToString(),ex.Message,"CopyOutFiles",this.Name,"Document");
               
                return -1;
            }
            return 1;
        }
    }
}
