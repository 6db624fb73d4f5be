/*
 * Prints a batch of documents chosen by two parallel lists, one of document IDs and one of
 * internal revision numbers, and passes the prepared rows back through roDsPrintInfo. Print_Bulk
 * first reads the watermark settings. It then loads the matching rows from the current and the
 * revision document tables in one query. For each row it checks print permission and file access,
 * works out the watermark text, and downloads the file into a BulkPrint folder under the temp
 * path. Rejected rows are moved out and can be shown in a grid, and the rest get a default printer
 * by sheet size and part numbers from oDsSucessRows. The set then goes either to
 * PrintInNativeApplication or to oAutoVue.Print_Bulk, with error text returned in rsErr and the
 * status in i.
 */
#region using directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using HtmlAgilityPack;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraNavBar;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

#endregion using directives

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region Public Methods

        /// <summary>
        /// Every index of vALDocIDs must also exist in vALRevisionNumbrs, and both entries must
        /// convert to int after ToString().Trim(). The result is 1 for an empty list, and -1 when
        /// the single-document check denies access or the date lookup fails. Otherwise it is
        /// whatever status i last held. roDsPrintInfo is replaced only once the printing stage is
        /// reached.
        /// </summary>
        public int Print_Bulk(ArrayList vALDocIDs, ArrayList vALRevisionNumbrs, ref DataSet roDsPrintInfo, ref string rsErr)
        {
            #region Declarations and Initializations
            // Per-row flag. It is 1 when the current row passed both the security check and the
            // file check, and 0 otherwise. It gates the watermark and download steps for that row
            // only.
            int iFuncRetVal = -1;
            // i is reused for every status call and is also the return value, so the value
            // returned depends on which call ran last.
            int i = -1;

            int j = 0;
            int llDocId = 0;
            int llDocStatus = 0;
            int llRevisionNo = 0;
            int llTotcount = 0;

            string lsMsg = string.Empty;
            string lsErr = string.Empty;
            #region Printing Variables
            string lsSQL = "";
            string lsFromFileLocation = "NULL", lsOriginalFileName = "";
            // This single-element array carries one statement at a time. Each query overwrites
            // element 0 before calling GetData.
            string[] lsASQL = new string[1];
            string lsPath = string.Empty;
            string lsEolDate = string.Empty;
            // oTools.GetDate fills this through ref before it is converted or added to a stamp.
            string lsTodayDate = "NULL";
            DateTime dtEolDate = new DateTime();
            DateTime dtTodayDate = new DateTime();
            DataSet oDsPrintInfo = new DataSet();
            DataSet lodsITK_File_Conv_Settings = new DataSet();
            // Receives the second result set of the main query: the distinct IDs that have rows in
            // DOC_INFO_REV. The work-in-progress cases use it to pick the under-revision
            // watermark.
            DataSet lodsqw = new DataSet();
            AutoVue.AutoVueTools oAutoVue;
            WSecurity.Tools oSecTools1 = new WSecurity.Tools(ref oTools);
            bool lbEolDate = false;
            #endregion Printing Variables

            #endregion Declarations and Initializations

            if (vALDocIDs.Count == 0)
            {
                // An empty list returns 1 with nothing queried and roDsPrintInfo left as the
                // caller passed it.
                i = 1;//=> No Documents to print
            }
            else
            {

                #region Security für 1 Docs
                // With exactly one document, permission is checked up front, and a denial ends the
                // method with -1. A larger batch records denials per row instead, so the other
                // documents can still print. A false result counts as a denial only when rsErr is
                // non-empty.
                if (vALDocIDs.Count == 1)
                {
                    int iDocid = 0;
                    iDocid = Convert.ToInt32(vALDocIDs[0].ToString().Trim());
                    if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                    bSecurity = false;
                    bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.NODE, iDocid, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.PrintFile, ref rsErr);
                    if (bSecurity == false && rsErr != string.Empty)
                    {
                        i = -1;
                        return i;
                    }
                }
                #endregion Security

                #region Get Watermark Details
                #region Watermark settings

                try
                {
                    //Get Watermarking Settings
                    try
                    {
                        // Reads the watermark text for each status and the WM_HDR_FTR flag from
                        // SYS_CONFIG. Only row 0 of the result is read later.
                        lsASQL[0] = "*, Select WM_WIP, WM_OBSOLETE, WM_RELESAED, WM_WF_COMPLETED, WM_APPROVED,WM_UNDER_REVISION , WM_HDR_FTR From SYS_CONFIG";
                        i = oTools.GetData(oTools.Native, lsASQL, ref lodsITK_File_Conv_Settings, ref rsErr);
                        // A positive status with no table returns that positive i with rsErr set.
                        // A zero or negative status is returned as is. A table with zero rows is
                        // accepted, and the built-in watermark texts are then used further down.
                        if (i > 0)
                        {
                            //Data Found
                            if (lodsITK_File_Conv_Settings.Tables.Count == 0)
                            {
                                //table is null
                                rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5964"), 700087, true);
                                return i;
                            }
                        }
                        else
                            return i;

                        // Builds the temp path plus BulkPrint and makes sure it ends with a
                        // backslash, both before and after the folder name is appended. File names
                        // can then be joined to it directly. The folder is created when missing,
                        // and files already in it are not removed here.
                        lsPath = Path.GetTempPath();

                        if (lsPath[lsPath.Length - 1].ToString().Equals("\\"))
                        {
                            lsPath = lsPath;
                        }
                        else
                        {
                            lsPath = lsPath + "\\";
                        }
                        lsPath = lsPath + "BulkPrint";

                        if (!(Directory.Exists(lsPath)))
                        {
                            Directory.CreateDirectory(lsPath);
                        }
                        if (lsPath[lsPath.Length - 1].ToString().Equals("\\"))
                        {
                            lsPath = lsPath;
                        }
                        else
                        {
                            lsPath = lsPath + "\\";
                        }
                    }
                    catch (Exception oEx)
                    {
                        rsErr = oEx.Message;
                        try { oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document"); }
                        catch { }
                        return i;
                    }
                    #endregion

                    #region Generate SQL
                    // Each query starts with a fixed -999 term so the loop can append every
                    // ID/revision pair as an OR clause without treating the first one differently.
                    // Example: IDs 10 and 11 with revisions 2 and 0 append " OR ( DOC_INFO.IDOC_ID
                    // = 10 And DOC_INFO.INT_REV_NO = 2)  OR ( DOC_INFO.IDOC_ID = 11 And
                    // DOC_INFO.INT_REV_NO = 0) ". The inner join needs a FILE_INDEX row, while the
                    // left joins keep documents without genealogy or a sheet-size description.
                    lsSQL = "*, SELECT DOC_INFO.IDOC_ID, DOC_INFO.DOC_STATUS, DOC_INFO.FILE_ID, FI.ORIGINAL_F_NAME, DOC_INFO.DOC_NO, DOC_INFO.INT_REV_NO as REVISION_NO, DOC_INFO.VERSION_NO,DOC_INFO.DOC_DESCRIPTION, DOC_INFO.GENO_KEY, GENEALOGY.GENEALOGY_STRING , DOC_INFO.SHEET_SIZE ,DOC_INFO.NO_OF_SHEETS,DOC_INFO.SHEET_NO ,DOC_INFO.END_OF_LIFE, DSM.SHT_DESC " +
                              "  FROM DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID LEFT OUTER JOIN GENEALOGY ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY LEFT JOIN DOC_SIZE_MSTR DSM ON DSM.SHT_SIZE = DOC_INFO.SHEET_SIZE Where DOC_INFO.IDOC_ID = -999 ";

                    // Selects the same columns in the same order from DOC_INFO_REV so the two
                    // selects can be combined with UNION. The result columns take their names from
                    // the first select, which gives the REVISION_NO alias.
                    string lsSQL2 = " SELECT DOC_INFO_REV.IDOC_ID, DOC_INFO_REV.DOC_STATUS, DOC_INFO_REV.FILE_ID, FILE_INDEX.ORIGINAL_F_NAME, DOC_INFO_REV.DOC_NO, DOC_INFO_REV.INT_REV_NO as REVISION_NO, DOC_INFO_REV.VERSION_NO,DOC_INFO_REV.DOC_DESCRIPTION,DOC_INFO_REV.GENO_KEY, GENEALOGY.GENEALOGY_STRING , DOC_INFO_REV.SHEET_SIZE ,DOC_INFO_REV.NO_OF_SHEETS,DOC_INFO_REV.SHEET_NO ,DOC_INFO_REV.END_OF_LIFE , DSM.SHT_DESC " +
                                    "  FROM DOC_INFO_REV " +
                                    "  INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO_REV.FILE_ID " +
                                    "  LEFT OUTER JOIN GENEALOGY ON DOC_INFO_REV.GENO_KEY = GENEALOGY.GENO_KEY LEFT JOIN DOC_SIZE_MSTR DSM ON DSM.SHT_SIZE = DOC_INFO_REV.SHEET_SIZE Where DOC_INFO_REV.IDOC_ID = -999 ";
                    //// cross tab
                    string lsSQLCrosstab = "SELECT DISTINCT IDOC_ID FROM DOC_INFO_REV Where DOC_INFO_REV.IDOC_ID = -999 ";

                    // Both lists are read at the same index j. The values are converted to int
                    // before concatenation, so only plain numbers enter the statement text.
                    llTotcount = vALDocIDs.Count;
                    j = 0;
                    for (; j < llTotcount; j++)
                    {
                        llDocId = Convert.ToInt32(vALDocIDs[j].ToString().Trim());
                        llRevisionNo = Convert.ToInt32(vALRevisionNumbrs[j].ToString().Trim());
                        lsSQL = lsSQL + " OR ( DOC_INFO.IDOC_ID = " + llDocId + " And DOC_INFO.INT_REV_NO = " + llRevisionNo + ") ";
                        lsSQL2 = lsSQL2 + " OR ( DOC_INFO_REV.IDOC_ID = " + llDocId + " And DOC_INFO_REV.INT_REV_NO = " + llRevisionNo + ") ";
                        // The revision-ID query filters by ID only, so a revision row of any
                        // number marks the document.
                        lsSQLCrosstab = lsSQLCrosstab + " OR (IDOC_ID = " + llDocId + ") ";
                    }

                    // UNION joins current and revision rows into one result and drops rows that
                    // are identical in every column. The text after the semicolon is a second
                    // statement, and its result is expected as Tables[1].
                    lsSQL = lsSQL + " UNION " + lsSQL2 + ";" + lsSQLCrosstab;
                    lsASQL[0] = lsSQL;
                    #endregion

                    #region Get File
                    try
                    {
                        // A status below 1 returns at once, with whatever message GetData put in
                        // rsErr.
                        i = oTools.GetData(oTools.Native, lsASQL, ref oDsPrintInfo, ref rsErr);
                        if (i < 1)
                        {
                            //No Data Found/Error
                            return i;
                        }
                    }
                    catch (Exception oEx)
                    {
                        rsErr = oEx.Message;
                        try
                        {
                            //Log The Error
                            oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                        }
                        catch { }
                        return i;
                    }
                    #endregion

                    // Both result sets and at least one document row are required. Otherwise the
                    // else branch sets a message, and the positive GetData status is returned.
                    if (oDsPrintInfo != null && oDsPrintInfo.Tables.Count >= 2 && oDsPrintInfo.Tables[0].Rows.Count > 0)
                    {
                        #region Create Necessory Tables and Objects
                        //Result Tables
                        lodsqw.Tables.Add(oDsPrintInfo.Tables[1].Copy());
                        // The revision-ID table is copied to lodsqw and then removed, so Tables[0]
                        // is the only table passed on to printing. The three new columns are
                        // untyped and are filled row by row below.
                        oDsPrintInfo.Tables.RemoveAt(1);
                        //Add columns to Query Table
                        oDsPrintInfo.Tables[0].Columns.Add("PRINT_FROM");
                        oDsPrintInfo.Tables[0].Columns.Add("WATER_MARK");
                        // IS_PERMITTED holds the text "1" or "0". The Select on IS_PERMITTED=0
                        // further down uses it to pick the rejected rows.
                        oDsPrintInfo.Tables[0].Columns.Add("IS_PERMITTED");

                        //Object of Security
                        WSecurity.Tools oSecTools = new WSecurity.Tools(ref oTools);
                        //Object of File Manager
                        FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                        //utilities objec
                        Utilities.DocumentTools oUtlties = new Utilities.DocumentTools(ref oTools);
                        #endregion Create Necessory Tables and Objects

                        #region Permission and ERROR_DESC Columns
                        if (!oDsPrintInfo.Tables[0].Columns.Contains("ERROR_DESC"))
                            oDsPrintInfo.Tables[0].Columns.Add("ERROR_DESC", typeof(System.String));
                        #endregion Permission and ERROR_DESC Columns
                        // The row count is fixed before the loop. Rows are only updated inside it,
                        // never added or removed, so index j stays valid.
                        llTotcount = oDsPrintInfo.Tables[0].Rows.Count;
                        j = 0;
                        while (j < llTotcount)
                        {
                            llDocId = Convert.ToInt32(oDsPrintInfo.Tables[0].Rows[j]["IDOC_ID"].ToString());
                            int llFileId = Convert.ToInt32(oDsPrintInfo.Tables[0].Rows[j]["FILE_ID"].ToString());
                            lsOriginalFileName = oDsPrintInfo.Tables[0].Rows[j]["ORIGINAL_F_NAME"].ToString();
                            #region Security für Docs

                            if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                            bSecurity = false;
                            // As in the single-document check, a denial counts only when rsErr is
                            // non-empty. Its text is stored in ERROR_DESC for the rejection grid.
                            bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.NODE, llDocId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.PrintFile, ref rsErr);
                            if (bSecurity == false && rsErr != string.Empty)
                            {
                                oDsPrintInfo.Tables[0].Rows[j]["IS_PERMITTED"] = "0";
                                oDsPrintInfo.Tables[0].Rows[j]["ERROR_DESC"] = rsErr;
                                iFuncRetVal = 0;
                            }
                            else
                            {
                                oDsPrintInfo.Tables[0].Rows[j]["IS_PERMITTED"] = "1";
                                iFuncRetVal = 1;
                            }
                            #endregion Security für Docs

                            #region Canfile

                            // The file check runs even for rows that were already denied. A
                            // failure here sets the flag to 0 even after permission was granted,
                            // so a row goes on only when both checks pass.
                            i = oTools.CanCopyFileToLocalServer(llFileId, ref rsErr);
                            if (i != 1)
                            {
                                oDsPrintInfo.Tables[0].Rows[j]["IS_PERMITTED"] = "0";
                                oDsPrintInfo.Tables[0].Rows[j]["ERROR_DESC"] = rsErr;
                                iFuncRetVal = 0;
                            }

                            #endregion Canfile

                            // Rows that failed either check skip the watermark and download steps,
                            // so their PRINT_FROM and WATER_MARK stay empty.
                            if (iFuncRetVal == 1)
                            {
                                #region got Access & Source
                                // All files go into the same BulkPrint folder under their original
                                // names. A name that an earlier row's downloaded file already holds
                                // gets a free one from ResolvePath (a_001.txt, ...).
                                lsFromFileLocation = lsPath + lsOriginalFileName;
                                lsFromFileLocation = ResolvePath(lsFromFileLocation);
                                oDsPrintInfo.Tables[0].Rows[j]["PRINT_FROM"] = lsFromFileLocation;

                                // llDocStatus and lsMsg change only when DOC_STATUS has text.
                                // int.TryParse yields 0 for non-numeric text, which selects the
                                // work-in-progress handling.
                                if (oDsPrintInfo.Tables[0].Rows.Count > 0 && oDsPrintInfo.Tables[0].Rows[j]["DOC_STATUS"].ToString() != string.Empty)
                                {
                                    if (oDsPrintInfo.Tables[0].Rows[j]["DOC_STATUS"].ToString() != string.Empty)
                                    {
                                        int.TryParse(oDsPrintInfo.Tables[0].Rows[j]["DOC_STATUS"].ToString(), out llDocStatus);
                                    }


                                    // The end-of-life date is read from row j, and lbEolDate is
                                    // reset for each row.
                                    lbEolDate = false;
                                    if (oDsPrintInfo.Tables[0].Rows[j]["END_OF_LIFE"].ToString() != string.Empty)
                                    {
                                        lsEolDate = oDsPrintInfo.Tables[0].Rows[j]["END_OF_LIFE"].ToString();

                                        // If either conversion throws, the empty catch keeps the
                                        // dates from the previous row. On the first row both are
                                        // default DateTime values, which compare equal, so the
                                        // document is not treated as expired. Example: an
                                        // END_OF_LIFE one day before the server date sets
                                        // lbEolDate.
                                        try
                                        {
                                            oTools.GetDate(ref lsTodayDate, ref rsErr);
                                            dtTodayDate = Convert.ToDateTime(lsTodayDate);
                                            dtEolDate = Convert.ToDateTime(lsEolDate);
                                        }
                                        catch
                                        {
                                        }

                                        if (dtEolDate.Date < dtTodayDate.Date)
                                        {
                                            lbEolDate = true;
                                        }

                                    }


                                    // An expired end-of-life date forces status 4 for both the
                                    // label and the watermark, whatever DOC_STATUS holds.
                                    if (lbEolDate == true || llDocStatus == 4)
                                    {
                                        llDocStatus = 4;
                                    }

                                    // lsMsg is appended after the Printed By stamp for statuses 0,
                                    // 1 and 3. A status outside 0 to 4 leaves lsMsg as an earlier
                                    // row set it.
                                    switch (llDocStatus)
                                    {
                                        case 0:
                                            {
                                                lsMsg = "DOCUMENT WORK IN PROGRESS";
                                                break;
                                            }

                                        case 1:
                                            {
                                                lsMsg = "DOCUMENT ISSUED";
                                                break;
                                            }

                                        case 2:
                                            {
                                                lsMsg = "WORKFLOW COMPLETED AND RELEASED";
                                                break;
                                            }

                                        case 3:
                                            {
                                                lsMsg = "WORKFLOW COMPLETED";
                                                break;
                                            }

                                        case 4:
                                            {
                                                lsMsg = "DOCUMENT_OBSOLETE";
                                                break;
                                            }
                                    }
                                }

                                // With no SYS_CONFIG row, built-in texts are used. Status 2 has no
                                // case in either branch, nor does any other value, so WATER_MARK
                                // stays DBNull for those rows.
                                if (lodsITK_File_Conv_Settings.Tables[0].Rows.Count == 0)
                                {
                                    switch (llDocStatus)
                                    {
                                        case 0:
                                            {
                                                // A work-in-progress document whose ID appears in
                                                // the revision-ID table is marked as under revision
                                                // instead.
                                                if (lodsqw.Tables[0].Select(" IDOC_ID = " + llDocId.ToString().Trim()).Length != 0)
                                                {
                                                    oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"] = "UNDER REVISION";
                                                }
                                                else
                                                {
                                                    oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"] = "DOCUMENT WORK IN PROGRESS";
                                                }
                                                break;
                                            }

                                        case 1:
                                            {
                                                oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"] = "DOCUMENT ISSUED";
                                                break;
                                            }

                                        case 3:
                                            {
                                                oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"] = "RELEASED";
                                                break;
                                            }

                                        case 4:
                                            {
                                                oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"] = "DOCUMENT OBSOLETE";
                                                break;
                                            }
                                    }
                                }
                                else
                                {

                                    // Each status reads its own SYS_CONFIG column from row 0:
                                    // status 1 reads WM_RELESAED, status 3 reads WM_WF_COMPLETED,
                                    // status 0 reads WM_UNDER_REVISION or WM_WIP. WM_APPROVED is
                                    // selected but not read here.
                                    switch (llDocStatus)
                                    {
                                        case 0:
                                            {
                                                if (lodsqw.Tables[0].Select(" IDOC_ID = " + llDocId.ToString().Trim()).Length != 0)
                                                {
                                                    oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"] = lodsITK_File_Conv_Settings.Tables[0].Rows[0]["WM_UNDER_REVISION"].ToString();
                                                }
                                                else
                                                {
                                                    oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"] = lodsITK_File_Conv_Settings.Tables[0].Rows[0]["WM_WIP"].ToString();
                                                }
                                                // WM_HDR_FTR must convert to int. An empty value
                                                // makes Convert.ToInt32 throw, which reaches the
                                                // outer catch and ends the whole batch. The "\\n"
                                                // literal is a backslash followed by n, not a line
                                                // break. Example: watermark W, login L, date text D
                                                // and status 0 give "W\nPrinted By : L-D DOCUMENT
                                                // WORK IN PROGRESS".
                                                if (Convert.ToInt32(lodsITK_File_Conv_Settings.Tables[0].Rows[0]["WM_HDR_FTR"].ToString()) == 1)
                                                {
                                                    i = oTools.GetDate(ref lsTodayDate, ref rsErr);
                                                    // A failed date lookup returns -1 straight away.
                                                    // Later rows are not processed, roDsPrintInfo is not
                                                    // touched, and files already downloaded stay in the
                                                    // folder.
                                                    if (i != 1)
                                                    {
                                                        MessageBox.Show(lsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                        return -1;
                                                    }
                                                    //Indicate Printed By room
                                                    oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"] = oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"].ToString() + "\\n" + "Printed By : " + oTools.LoginName + "-" + lsTodayDate + " " + lsMsg;
                                                }
                                                break;
                                            }
                                        case 1:
                                            {
                                                oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"] = lodsITK_File_Conv_Settings.Tables[0].Rows[0]["WM_RELESAED"].ToString();

                                                if (Convert.ToInt32(lodsITK_File_Conv_Settings.Tables[0].Rows[0]["WM_HDR_FTR"].ToString()) == 1)
                                                {
                                                    i = oTools.GetDate(ref lsTodayDate, ref rsErr);

                                                    if (i != 1)
                                                    {
                                                        MessageBox.Show(lsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                        return -1;
                                                    }
                                                    //Indicate Printed
                                                    oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"] = oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"].ToString() + "\\n" + "Printed By : " + oTools.LoginName + "-" + lsTodayDate + " " + lsMsg;
                                                }
                                                break;
                                            }
                                        case 3:
                                            {
                                                oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"] = lodsITK_File_Conv_Settings.Tables[0].Rows[0]["WM_WF_COMPLETED"].ToString();
                                                if (Convert.ToInt32(lodsITK_File_Conv_Settings.Tables[0].Rows[0]["WM_HDR_FTR"].ToString()) == 1)
                                                {
                                                    i = oTools.GetDate(ref lsTodayDate, ref rsErr);

                                                    if (i != 1)
                                                    {
                                                        MessageBox.Show(lsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                        return -1;
                                                    }
                                                    //Indicate Printed
                                                    oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"] = oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"].ToString() + "\\n" + "Printed By : " + oTools.LoginName + "-" + lsTodayDate + " " + lsMsg;
                                                }
                                                break;
                                            }
                                        case 4:
                                            {
                                                // For status 4 the text added after the stamp is the
                                                // row's watermark as read before this assignment,
                                                // not lsMsg. The configured obsolete text therefore
                                                // appears both before and after the stamp.
                                                oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"] = lodsITK_File_Conv_Settings.Tables[0].Rows[0]["WM_OBSOLETE"].ToString();
                                                if (Convert.ToInt32(lodsITK_File_Conv_Settings.Tables[0].Rows[0]["WM_HDR_FTR"].ToString()) == 1)
                                                {
                                                    i = oTools.GetDate(ref lsTodayDate, ref rsErr);
                                                    if (i != 1)
                                                    {
                                                        MessageBox.Show(lsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                        return -1;
                                                    }
                                                    oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"] = oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"].ToString() + "\\n" + "Printed By : " + oTools.LoginName + "-" + lsTodayDate + " " + oDsPrintInfo.Tables[0].Rows[j]["WATER_MARK"].ToString();
                                                }
                                                break;
                                            }
                                    }

                                }
                                #endregion got Access & Source

                                #region Downloading of BulkPrint
                                try
                                {
                                    if (iFuncRetVal > 0)
                                    {
                                        //Export external File links to downloaded Folder
                                        int liStatus = -1;
                                        // External links are copied into the same folder that
                                        // receives the downloaded file. Only the status value 2
                                        // triggers the XRef clearing below. Any message this call
                                        // puts in rsErr can be overwritten by the file copy.
                                        liStatus = Copy_ExternalLinks(llDocId, System.Type.Missing, -1, Path.GetDirectoryName(lsFromFileLocation),
                                            DocumentTools.CopyPurpose.Copy, false, ref rsErr);

                                        // The file is downloaded to PRINT_FROM. A failure in this
                                        // block marks the row as not permitted, so it is removed
                                        // from the print set.
                                        if (oFileManager.Copy(llFileId, lsFromFileLocation, ref rsErr, 0) != 1)
                                            throw new Exception(rsErr);

                                        //If external links were copied, clear the external XRef path in the downloaded file
                                        if (liStatus == 2)
                                        {
                                            // ClearXrefPath edits the downloaded file, so it has
                                            // to run after the copy. Its result replaces liStatus
                                            // and is not checked.
                                            liStatus = oUtlties.ClearXrefPath(lsFromFileLocation, llDocId);
                                        }



                                    }
                                }
                                catch (Exception oExDownload)
                                {
                                    // An exception from the link copy, the file copy or the XRef
                                    // clearing rejects only this row, with the exception message
                                    // as its error. The loop then carries on with the next row.
                                    oDsPrintInfo.Tables[0].Rows[j]["IS_PERMITTED"] = "0";
                                    oDsPrintInfo.Tables[0].Rows[j]["ERROR_DESC"] = oExDownload.Message;
                                }
                                #endregion Downloading of BulkPrint
                            }//End for if FuncRetVal=1

                            // j advances for every row, rejected or not.
                            j++;
                        }

                        //-- Start: Display The Documents-Which Are Not Permitted
                        try
                        {
                            if (oDsPrintInfo != null && oDsPrintInfo.Tables.Count > 0 && oDsPrintInfo.Tables[0].Rows.Count > 0)
                            {
                                // The filter matches the untyped column's "0" text. Copying
                                // ItemArray into rows of the cloned table gives the grid its own
                                // rows, separate from the print table.
                                DataRow[] lodrDocHavingNoPermission = oDsPrintInfo.Tables[0].Select("IS_PERMITTED=0");
                                if (lodrDocHavingNoPermission.Length > 0)
                                {
                                    DataTable lodtDocHavingNoPermission = oDsPrintInfo.Tables[0].Clone();
                                    DataSet lodsDocNoPermission = new DataSet();
                                    foreach (DataRow lodr in lodrDocHavingNoPermission)
                                    {
                                        DataRow lodrNew = lodtDocHavingNoPermission.NewRow();
                                        lodrNew.ItemArray = lodr.ItemArray;
                                        lodtDocHavingNoPermission.Rows.Add(lodrNew);
                                        oDsPrintInfo.AcceptChanges();
                                    }
                                    lodsDocNoPermission.Tables.Add(lodtDocHavingNoPermission);
                                    lodsDocNoPermission.AcceptChanges();

                                    foreach (DataRow lodr in lodrDocHavingNoPermission)
                                    {
                                        // Rejected rows are removed before the prompt. They leave
                                        // the print set whatever the user answers, and even if the
                                        // display code below throws into the empty catch.
                                        oDsPrintInfo.Tables[0].Rows.Remove(lodr);
                                    }

                                    string lsMsgNoSecurity = "Some of the documents cannot be printed due to lack of security privileges.  Do you want to see the details?";
                                    // The prompt defaults to No. Only a Yes answer builds and
                                    // shows the grid.
                                    if (MessageBox.Show(oTools.GetMessage(lsMsgNoSecurity, 713026, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                    {
                                        lsMsgNoSecurity = "Some of the documents cannot be printed due to lack of security privileges\r\nDetails of the documents, which are not printed is given below\r\nPlease have a note that permission are granted based on Document genealogy";

                                        //remove unwanted columns
                                        lodsDocNoPermission.Tables[0].Columns.Remove("DOC_STATUS");
                                        // These columns are dropped before display. The first
                                        // seven are removed without a check because this table was
                                        // cloned from one that always has them. The rest are
                                        // checked first.
                                        lodsDocNoPermission.Tables[0].Columns.Remove("ORIGINAL_F_NAME");
                                        lodsDocNoPermission.Tables[0].Columns.Remove("PRINT_FROM");
                                        lodsDocNoPermission.Tables[0].Columns.Remove("WATER_MARK");
                                        lodsDocNoPermission.Tables[0].Columns.Remove("IS_PERMITTED");
                                        lodsDocNoPermission.Tables[0].Columns.Remove("GENO_KEY");
                                        lodsDocNoPermission.Tables[0].Columns.Remove("SHEET_SIZE");
                                        if (lodsDocNoPermission.Tables[0].Columns.Contains("END_OF_LIFE"))
                                        {
                                            lodsDocNoPermission.Tables[0].Columns.Remove("END_OF_LIFE");
                                        }
                                        if (lodsDocNoPermission.Tables[0].Columns.Contains("FILE_ID"))
                                        {
                                            lodsDocNoPermission.Tables[0].Columns.Remove("FILE_ID");

                                        }
                                        if (lodsDocNoPermission.Tables[0].Columns.Contains("SHT_DESC"))
                                        {
                                            lodsDocNoPermission.Tables[0].Columns.Remove("SHT_DESC");
                                        }
                                        lodsDocNoPermission.AcceptChanges();

                                        //Rename columns
                                        lodsDocNoPermission.Tables[0].Columns["DOC_NO"].ColumnName = "Document Number";
                                        // Columns get readable headers, but IDOC_ID keeps its name
                                        // because the grid receives "IDOC_ID" as its key column.
                                        lodsDocNoPermission.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "Document Description";
                                        lodsDocNoPermission.Tables[0].Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";
                                        lodsDocNoPermission.Tables[0].Columns["VERSION_NO"].ColumnName = "Version Number";
                                        lodsDocNoPermission.Tables[0].Columns["REVISION_NO"].ColumnName = "Internal Revision Number";
                                        if (lodsDocNoPermission.Tables[0].Columns.Contains("ERROR_DESC"))
                                            lodsDocNoPermission.Tables[0].Columns["ERROR_DESC"].ColumnName = "Error";
                                        if (lodsDocNoPermission.Tables[0].Columns.Contains("SHEET_NO"))
                                            lodsDocNoPermission.Tables[0].Columns["SHEET_NO"].ColumnName = "Sheet Number";
                                        if (lodsDocNoPermission.Tables[0].Columns.Contains("NO_OF_SHEETS"))
                                            lodsDocNoPermission.Tables[0].Columns["NO_OF_SHEETS"].ColumnName = "Number of Sheets";
                                        lodsDocNoPermission.AcceptChanges();

                                        // The primary key requires unique IDOC_ID values among the
                                        // rejected rows. A duplicate throws into the empty catch,
                                        // and no grid is shown.
                                        lodsDocNoPermission.Tables[0].PrimaryKey = new DataColumn[] { lodsDocNoPermission.Tables[0].Columns["IDOC_ID"] };
                                        lodsDocNoPermission.AcceptChanges();

                                        Utilities.frmHelpGrid oFrm = new Utilities.frmHelpGrid(oTools.GetMessage(lsMsgNoSecurity, 713034, false), lodsDocNoPermission, "IDOC_ID");
                                        // The grid is modal, so printing waits until the user
                                        // closes it.
                                        oFrm.ShowDialog();
                                    }
                                }
                            }
                        }
                        catch { }

                        //-- End: Display The Documents-Which Are Not Permitted
                        try
                        {
                            string lsPageRange = "";
                            lsMsg = string.Empty;

                            // The string column stays null for rows without a sheet size or
                            // without a matching entry in PRINTER_DEFAULTS.
                            if (!oDsPrintInfo.Tables[0].Columns.Contains("PRINTER_NAME"))
                                oDsPrintInfo.Tables[0].Columns.Add("PRINTER_NAME", typeof(System.String));
                            oAutoVue = new AutoVue.AutoVueTools(ref oTools);
                            foreach (DataRow ldr in oDsPrintInfo.Tables[0].Rows)
                            {
                                //logic for default printer according to Sheet size is written here..
                                if (ldr["SHEET_SIZE"] != null && ldr["SHEET_SIZE"].ToString().Length > 0)
                                {
                                    lsPageRange = ldr["SHEET_SIZE"].ToString();

                                    DataSet lodsDefautlPrinters = new DataSet();
                                    //GET ALL THE PRINTERS OF USER

                                    lsASQL[0] = "*,SELECT [SHEET_SIZE] as KEY_NAME,[DEFAULT_PRINTER] as KEY_VALUE FROM [PRINTER_DEFAULTS]";
                                    // The defaults table is queried again for every row that has a
                                    // sheet size. Its message goes to lsMsg, not rsErr.
                                    i = oTools.GetData(oTools.Native, lsASQL, ref lodsDefautlPrinters, ref lsMsg);
                                    if ((i == 1 && lodsDefautlPrinters != null) || lodsDefautlPrinters.Tables.Count > 0 || lodsDefautlPrinters.Tables[0].Rows.Count > 0)
                                    {
                                        // Example: a SHEET_SIZE of "3" gives the filter "KEY_NAME
                                        // =3", and the first match's KEY_VALUE becomes
                                        // PRINTER_NAME. A non-numeric sheet size makes int.Parse
                                        // throw. The catch below then skips printing and leaves
                                        // roDsPrintInfo as the caller passed it.
                                        DataRow[] ldrFilter = lodsDefautlPrinters.Tables[0].Select("KEY_NAME =" + int.Parse(lsPageRange).ToString());
                                        if (ldrFilter.Length > 0) ldr["PRINTER_NAME"] = ldrFilter[0]["KEY_VALUE"];
                                    }
                                }
                            }
                            oAutoVue = new AutoVue.AutoVueTools(ref oTools);

                            if (oDsPrintInfo != null && oDsPrintInfo.Tables.Count > 0 && oDsPrintInfo.Tables[0].Rows.Count > 0)
                            {
                                // The two added columns are filled only when oDsSucessRows has a
                                // row with the same IDOC_ID and with INT_REV_NO equal to
                                // REVISION_NO. The first match wins, and its PART_REV_NO goes into
                                // EXTERNAL_REV_NO.
                                oDsPrintInfo.Tables[0].Columns.Add("PART_NO");
                                oDsPrintInfo.Tables[0].Columns.Add("EXTERNAL_REV_NO");
                                foreach (DataRow dr in oDsPrintInfo.Tables[0].Rows)
                                {
                                    if (oDsSucessRows != null && oDsSucessRows.Tables.Count > 0 && oDsSucessRows.Tables[0].Rows.Count > 0)
                                    {
                                        DataRow[] dr1 = oDsSucessRows.Tables[0].Select("IDOC_ID=" + dr["IDOC_ID"]?.ToString() + "AND INT_REV_NO=" + dr["REVISION_NO"]?.ToString());
                                        if (dr1.Length > 0)
                                        {
                                            dr["PART_NO"] = dr1[0]["PART_NO"];
                                            dr["EXTERNAL_REV_NO"] = dr1[0]["PART_REV_NO"];
                                        }
                                    }
                                }
                                oDsPrintInfo.AcceptChanges();
                            }

                            // When CheckAutovueInstalled returns -1, PrintInNativeApplication
                            // receives only the list of IDs, not the prepared rows. Its error text
                            // is not read, and i is not reassigned, so i keeps the status of the
                            // last earlier call. If every row was rejected, the list is empty and
                            // nothing is printed.
                            if (CheckAutovueInstalled() == -1)
                            {
                                string strErrMsg = string.Empty;
                                ArrayList ialIDOCIDs = new ArrayList();
                                for (int i1 = 0; i1 < oDsPrintInfo.Tables[0].Rows.Count; i1++)
                                {
                                    ialIDOCIDs.Add(Convert.ToInt32(oDsPrintInfo.Tables[0].Rows[i1]["idoc_id"].ToString()));
                                }
                                if (ialIDOCIDs != null && ialIDOCIDs.Count > 0)
                                    PrintInNativeApplication(ialIDOCIDs, ref strErrMsg);
                            }
                            else
                            {
                                // On this path the whole prepared table, including an empty one,
                                // goes to oAutoVue.Print_Bulk, and its result becomes the status.
                                i = oAutoVue.Print_Bulk(oDsPrintInfo, ref rsErr);
                            }
                            // Once printing ran, the caller always gets a fresh set. It holds a
                            // copy of the rows only when the status is above 0. A status of -1
                            // replaces rsErr with the message M_6637.
                            roDsPrintInfo = null;
                            roDsPrintInfo = new DataSet();
                            if (i > 0)
                            {
                                roDsPrintInfo = oDsPrintInfo.Copy();
                            }
                            else if (i == -1)
                            {
                                rsErr = WMsg.MsgManager.GetMessage("M_6637");
                            }

                        }
                        catch (Exception oEx)
                        {
                            // Catches errors from the printer lookup, the part-number merge or the
                            // print call. The exception is logged, and its message is returned in
                            // rsErr.
                            rsErr = oEx.Message;
                            try { oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document"); }
                            catch { }
                        }

                    }
                    else
                    {
                        // Reached when the query gave no document rows or no revision-ID table.
                        // This sets the message while i keeps the positive GetData status.
                        rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6094"), 700088, true);
                    }

                }//end for Try
                catch (Exception oEx)
                {
                    // The outer catch covers everything after the single-document check, such as a
                    // failing WM_HDR_FTR conversion. The error is logged, and i keeps the status
                    // of the last call.
                    rsErr = oEx.Message;
                    try { oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document"); }
                    catch { }
                }
                #endregion Get Watermark Details
            }// 0 > vALDocIDs.Count

            // Every path that does not return early ends here with the last status held in i.
            return i;
        }//End Of Print_Bulk()
        #endregion Public Methods
    }//End Of Class
}//End Of NameSpace
