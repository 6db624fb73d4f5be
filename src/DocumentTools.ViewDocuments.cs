/*
 * Opens a stored document for viewing. It checks that the document exists and that the caller is
 * subscribed, reads the document details, downloads the main file into a WRENCHTEMP folder under
 * the user's temp directory, then asks GetViewer which viewer setting applies and branches on it.
 * The JVIEW branch checks security and publishing on linked files and hands server links to a
 * JView form. The AutoVue-family branch sets a watermark, checks and downloads linked files, calls
 * View and writes a log row. The external and URL branch launches a local copy, and Thumbnail goes
 * to a PDF viewer. Results come back as an int, -1 for most failures and 0 for several stops, with
 * text in rsErr and refused linked files in oDsErr.
 */
using System;
using System.Collections;
using System.Data;
using Nucleus_GateWay; using cDocument = Nucleus_GateWay.cDocument;
using AutoVue;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using WBizLogics;
using System.Runtime.InteropServices;
using ACIS;
using WSecurity;
using Microsoft.Win32;
using Lassalle.Flow;
using FileManager;
using ViewerSettings = Shared.Enumerators.ControlSettings.ViewerSettings;
using ViewMode = Shared.Enumerators.ControlSettings.ViewMode;


namespace Document
{
    public partial class DocumentTools : IDisposable
    {         

        #region Viewing Functions                       
       
        /// <summary>
        /// Reports its outcome in three ways: the return value, rsErr (which is overwritten along
        /// the way) and oDsErr (written only where linked files are refused). The caller's iRevNo
        /// and iVerNo are used directly in several places, and a value of -1 for both selects the
        /// DOC_INFO-only status query below. The fields oTools, oCsecurity, bSecurity and
        /// oDsSucessRows are read or written during the call.
        /// </summary>
        public int ViewDocuments(int iDocID, int iRevNo, int iVerNo, ref DataSet oDsErr, ref string rsErr)
        {
            // Holds the status of the latest step. In the AutoVue, external and Thumbnail
            // branches, a status that is not returned early falls through to the method's last
            // return and becomes the result.
            int iRet = -1;            
            // A single FileManager instance, sharing oTools by reference, serves the GetViewer
            // lookup and, in the JView branch, GetFileAvilableServer.
            FileManager.FileManager oFileMgr = new FileManager.FileManager(ref oTools);
            // A default only. GetViewer receives this by ref, and the value it leaves behind
            // chooses the branch further down.
            ViewerSettings iUserViewerSetting = ViewerSettings.AUTOVUE;
            try
            {
                int iFileId = -1;
                // Working copies of the requested revision and version. Getdocumentdetails takes
                // them by ref and may replace them, and the replaced values feed
                // Get_Published_ExternalLinks, the watermark query, CopyExternalLinkes and the log
                // row. The caller's iRevNo and iVerNo still go to GetViewer, the JView form, the
                // status and obsolete queries and the version suffix of the watermark.
                int iRevisionNo = iRevNo;
                int iVersionNo = iVerNo;
                bool canCheckout = false;
                // Filled by Getdocumentdetails. It later chooses between the status-based
                // watermark and the watermark computed here, gates the markup security check, and
                // is passed to View and to the PDF viewer.
                bool isLatestDoc=false;
                bool IsSubscribe = false;
                // A class field set before any check runs, so it is already true even when the
                // method returns early.
                bIsOld = true;
                string sOriginalFileNameTemp = string.Empty;                                
                
                DataSet odsGetdocumentdetails = new DataSet();
                // Only -1 from IsDocumentExists is passed straight back. Any other result moves
                // on, and the IsSubscribe flag it filled by ref then decides. A false value stops
                // viewing with -1 and the M_9099 message text in rsErr.
                iRet = IsDocumentExists(iDocID, ref IsSubscribe, ref rsErr);
                if (iRet == -1)
                {
                    return iRet;
                }
                if (IsSubscribe == false)
                {
                    rsErr =oTools.GetMessage( "M_9099", 700002);
                    iRet = -1;
                    return iRet;
                }
                // Fills odsGetdocumentdetails and the by-ref flags and numbers. Any result below
                // 1, including 0, is returned unchanged, so the caller sees the lookup's own
                // status.
                iRet = Getdocumentdetails(iDocID, ref canCheckout, ref isLatestDoc, ref iRevisionNo, ref iVersionNo, ref odsGetdocumentdetails, ref rsErr);                
                if (iRet < 1)
                {
                    return iRet;
                }
                // A successful lookup that produced no row is still a failure here, because
                // FILE_ID and the name columns are read from row 0 right after.
                if (odsGetdocumentdetails == null || odsGetdocumentdetails.Tables.Count == 0 || odsGetdocumentdetails.Tables[0].Rows.Count == 0)
                {
                    rsErr = WMsg.MsgManager.GetMessage("M_5971");
                    iRet = -1;
                    return iRet;
                }
                // To save to Recent Items.
                oTools.saveRecentItems(iDocID, 1, 1, null, null, oTools.LoginName, ref rsErr);
                // FILE_ID comes only from the first detail row. A non-numeric value throws, and
                // the outer catch returns -1 with the exception text.
                iFileId = Convert.ToInt32(odsGetdocumentdetails.Tables[0].Rows[0]["FILE_ID"].ToString());                
                // The local file name is chosen in this order: getFileNameStructure over the
                // detail rows that share the first row's IDOC_ID, then the file part of
                // ORIGINAL_F_NAME, then the file part of SOURCE_LOCATION. Characters rejected by
                // RemoveIllegalCharacters_In_FileNames are then removed. For example, a blank
                // structure name and an ORIGINAL_F_NAME of C:\docs\Plan A.dwg give Plan A.dwg,
                // which the space replacement further down turns into Plan_A.dwg.
                sOriginalFileNameTemp = getFileNameStructure(odsGetdocumentdetails.Tables[0].Select("IDOC_ID ="+odsGetdocumentdetails.Tables[0].Rows[0]["IDOC_ID"].ToString()), -2);
                if (sOriginalFileNameTemp.Trim().Length == 0) sOriginalFileNameTemp = System.IO.Path.GetFileName(odsGetdocumentdetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString());
                if (sOriginalFileNameTemp == string.Empty)
                {
                    sOriginalFileNameTemp = System.IO.Path.GetFileName(odsGetdocumentdetails.Tables[0].Rows[0]["SOURCE_LOCATION"].ToString());
                }
                sOriginalFileNameTemp = oTools.RemoveIllegalCharacters_In_FileNames(sOriginalFileNameTemp);
                // To check Archive Document Status
                try
                {
                    // This archive status lookup is advisory. A status of 4 only shows an
                    // information box, and any exception is logged and swallowed, so this block
                    // does not stop the view.
                    string[] arrSqlQueries = new string[1];
                    DataSet oDbCheckStatus = new DataSet();
                    int iCheck = 0;
                    // With both the revision and the version at -1, only DOC_INFO is queried.
                    // Otherwise the DOC_INFO and DOC_INFO_REV rows for that revision are combined
                    // with UNION. In either case only the DOC_STATUS of the first returned row is
                    // read.
                    if (iVerNo == -1 && iRevNo == -1)
                    {
                        arrSqlQueries[0] = "*" + ",Select INT_REV_NO as REVISION_NO,VERSION_NO,DOC_STATUS from DOC_INFO where IDOC_ID=" + iDocID + "";
                    }
                    else
                    {
                        arrSqlQueries[0] = "*" + ",Select INT_REV_NO as REVISION_NO,VERSION_NO,DOC_STATUS from DOC_INFO where IDOC_ID=" + iDocID + "" + "and INT_REV_NO =" + iRevNo + " UNION " + "Select INT_REV_NO as REVISION_NO,VERSION_NO,DOC_STATUS from DOC_INFO_REV where IDOC_ID=" + iDocID + "" + "and INT_REV_NO =" + iRevNo + "";
                    }
                    if (arrSqlQueries != null)
                    {
                        // GetData runs the text as a native query and fills oDbCheckStatus. Its
                        // status lands in iRet only for the test below; the download further down
                        // overwrites it.
                        iRet = oTools.GetData(CTools.QUERY_TYPE.Native, arrSqlQueries, ref oDbCheckStatus, ref rsErr);
                    }
                    if (iRet == 1 && oDbCheckStatus != null && oDbCheckStatus.Tables.Count > 0 && oDbCheckStatus.Tables[0].Rows.Count > 0)
                    {
                        // TryParse leaves iCheck at 0 for a null or non-numeric status, so only a
                        // value that parses to 4 brings up the box.
                        int.TryParse(oDbCheckStatus.Tables[0].Rows[0]["DOC_STATUS"].ToString(), out iCheck);
                        if (iCheck == 4)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_4525"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                catch (Exception ex1)
                {
                    try
                    {
                        // If the logger itself fails, that failure is ignored as well, so logging
                        // cannot turn the advisory check into an error.
                        oTools.ErrorLog(ex1.ToString(), ex1.Message, " ", "DocumentTools", " Document");
                    }
                    catch
                    {

                    }
                }
                // These datasets are filled later by Get_Published_ExternalLinks and the security
                // checks, and both the JView and the AutoVue branch use them; each of those
                // branches drops them in its finally block.
                DataSet odsGet_Published_ExternalLinks = new DataSet();
                DataSet odsProcessDocuments = new DataSet();
                DataSet odsDocumentFormatCheck = new DataSet();
                DataSet odsSecurityTemp = new DataSet();
                DataSet odsUnpublishedFiles = new DataSet();
                // The helper for downloads and link handling. The AutoVue branch swaps in a fresh
                // instance just before View, so properties set on this instance earlier in that
                // branch do not reach View.
                Utilities.DocumentTools oDocument2 = new Utilities.DocumentTools(ref oTools);
                WSecurity.Tools oSecTools = new WSecurity.Tools(ref oTools);
                // The download target is the WRENCHTEMP folder in the user's temp directory,
                // created on demand and given a trailing backslash so file names can be appended
                // by concatenation. For example, a temp directory of C:\Temp\ gives
                // C:\Temp\WRENCHTEMP\, and with the name Plan A.dwg the target becomes
                // C:\Temp\WRENCHTEMP\Plan_A.dwg.
                string sWrenchTempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "WRENCHTEMP");
                string sWrenchTempFolderPath = string.Empty;
                if (!Directory.Exists(sWrenchTempPath)) Directory.CreateDirectory(sWrenchTempPath);
                if (sWrenchTempPath[sWrenchTempPath.Length - 1].ToString() != "\\") sWrenchTempPath = sWrenchTempPath + "\\";
                // Keeps the folder, with its trailing backslash, apart from the file path. Later
                // steps that need the folder rather than the file read this value.
                sWrenchTempFolderPath = sWrenchTempPath;
                // Spaces become underscores only in the local name; the stored names are
                // untouched. Every later rebuild of the path reuses this name, so each branch
                // arrives at the same local file.
                if (sOriginalFileNameTemp.Contains(" ")) sOriginalFileNameTemp = sOriginalFileNameTemp.Replace(" ", "_");
                sWrenchTempPath += sOriginalFileNameTemp;

                #region DownloadFiles

                // A one-row request for DownloadFile. The three flag columns are typed as string,
                // so the integer 1 is stored as the text 1. FILE_ID is the id read above, and
                // TARGET_LOCATION is the full local file path.
                DataTable oDtable = new DataTable("DOWNLOAD");

                oDtable.Columns.Add("TARGET_FILE_EXISTS", typeof(string));
                oDtable.Columns.Add("CAN_OVER_WRITE", typeof(string));
                oDtable.Columns.Add("NEEDS_OVER_WRITE", typeof(string));
                oDtable.Columns.Add("FILE_ID", typeof(string));
                oDtable.Columns.Add("TARGET_LOCATION", typeof(string));

                DataRow oDrow = oDtable.NewRow();
                oDrow["TARGET_FILE_EXISTS"] = 1;
                oDrow["CAN_OVER_WRITE"] = 1;
                oDrow["NEEDS_OVER_WRITE"] = 1;
                oDrow["FILE_ID"] = iFileId;
                oDrow["TARGET_LOCATION"] = sWrenchTempPath;

                oDtable.Rows.Add(oDrow);
                // Leaves the row in the Unchanged state before the table is handed to
                // DownloadFile.
                oDtable.AcceptChanges();

                // Only -1 from DownloadFile stops the method. Any other result moves on to the
                // rename and the viewer lookup.
                iRet = oDocument2.DownloadFile(oDtable, ref rsErr);

                if (iRet == -1)
                {
                    return iRet;
                }

                #region Changing input file rename to original filename
                string strInputFilePath = sWrenchTempPath;
                string sOrigflName = string.Empty;
                string outFldPth = string.Empty, sFileExtn = string.Empty;
                // The extension is known only when the downloaded file is found. Otherwise
                // sFileExtn stays empty, and neither the .ASM nor the .PRT case applies.
                if (strInputFilePath != string.Empty)
                {
                    if (File.Exists(strInputFilePath))
                        GetOriginalFileName(strInputFilePath, out sOrigflName, out sFileExtn, out outFldPth);

                    if (sFileExtn.Trim().ToUpper() == ".ASM" || sFileExtn.Trim().ToString() == ".PRT")
                    {
                        // For these extensions the name is rebuilt with a different fallback
                        // order: the structure name, then the file part of SOURCE_LOCATION, then
                        // ORIGINAL_F_NAME as stored. The rebuilt value replaces
                        // sOriginalFileNameTemp, and the later branches build their paths from it,
                        // so they point at the renamed file rather than at the first download
                        // target.
                        sOriginalFileNameTemp = getFileNameStructure(odsGetdocumentdetails.Tables[0].Select("IDOC_ID =" + odsGetdocumentdetails.Tables[0].Rows[0]["IDOC_ID"].ToString()), -2);
                        if (sOriginalFileNameTemp == string.Empty)
                        {
                            sOriginalFileNameTemp = System.IO.Path.GetFileName(odsGetdocumentdetails.Tables[0].Rows[0]["SOURCE_LOCATION"].ToString());
                        }

                        if (sOriginalFileNameTemp.Trim().Length == 0) sOriginalFileNameTemp = odsGetdocumentdetails.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                        // The rebuilt name is cleaned the same way as the first one, so a name
                        // that was accepted above and is rebuilt here ends up in the same form.
                        sOriginalFileNameTemp = oTools.RemoveIllegalCharacters_In_FileNames(sOriginalFileNameTemp);
                        if (sOriginalFileNameTemp.Contains(" ")) sOriginalFileNameTemp = sOriginalFileNameTemp.Replace(" ", "_");

                        // For these extensions the downloaded file is renamed to the rebuilt name,
                        // with spaces changed to underscores. When a file with that name
                        // already exists the move is skipped and the old file stays.
                        if (File.Exists(System.IO.Path.GetDirectoryName(sWrenchTempPath) + "\\" + sOriginalFileNameTemp) == false)
                            File.Move(sWrenchTempPath, System.IO.Path.GetDirectoryName(sWrenchTempPath) + "\\" + sOriginalFileNameTemp);

                    }
                }
                #endregion


                #endregion

                // GetViewer chooses the viewer for the document at the caller's revision and
                // version, using ViewMode.LATEST, and writes the choice into iUserViewerSetting.
                // Only -1 stops here, and in that case the downloaded copy is left in the temp
                // folder.
                iRet = oFileMgr.GetViewer(iDocID, iRevNo, iVerNo, ViewMode.LATEST, ref iUserViewerSetting, ref  rsErr);

                if (iRet == -1)
                {
                    return iRet;
                }

                #region Setting Flag for JView
                // Every path through this branch ends in a return or a throw inside its own try,
                // so the code after the branch does not run for the JVIEW setting.
                if (iUserViewerSetting == ViewerSettings.JVIEW)
                {
                    //Launch Jview without copying files and opening directly                    
                    DataSet odsGetmultiplelinks = new DataSet();
                    AutoVue.frmJview frmJViewer = new AutoVue.frmJview("sUrl", ref oTools);
                    // Filled by GetFileAvilableServer together with the link set, then passed to
                    // the JView form.
                    int iTypeOffile = -1;
                    try
                    {
                        // When ObsoleteChecking reports 1, viewing stops with an information box
                        // and a result of 0, which callers can tell apart from the -1 failures.
                        iRet = oTools.ObsoleteChecking(iDocID, ref rsErr);
                        if (iRet == 1)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_11097"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                            return 0;
                        }
                        #region Multiple/recursive checkOut Checkin
                        // Fills the links, process-documents and format-check datasets. A result
                        // below 1 is raised as an exception carrying the M_17298 text plus rsErr.
                        // The catch below turns it into -1 with that text in rsErr and writes a
                        // log entry.
                        iRet = oDocument2.Get_Published_ExternalLinks(iDocID, iRevisionNo, iVersionNo, ref odsGet_Published_ExternalLinks, ref odsProcessDocuments, ref odsDocumentFormatCheck, ref rsErr);
                        if (iRet < 1)
                        {
                            iRet = -1;
                            throw new Exception(WMsg.MsgManager.GetMessage("M_17298") + rsErr);
                        }

                        // The security gate runs only when at least one linked row came back. A
                        // document with no links goes straight on to the publishing gate and the
                        // file request.
                        if (odsGet_Published_ExternalLinks != null && odsGet_Published_ExternalLinks.Tables != null && odsGet_Published_ExternalLinks.Tables.Count > 0 && odsGet_Published_ExternalLinks.Tables[0] != null && odsGet_Published_ExternalLinks.Tables[0].Rows != null && odsGet_Published_ExternalLinks.Tables[0].Rows.Count > 0)
                        {

                            #region Security clearance
                            //DataSetSecurityClearance
                            if (oCsecurity == null) oCsecurity = new CSecurity(ref oTools);
                            // The shared bSecurity field is reset before each check, so a result
                            // from an earlier check cannot leak into this one.
                            bSecurity = false;
                            odsSecurityTemp = new DataSet(); //  object id is the search id
                            // Clone copies only the schema, so the column renames below affect
                            // this working copy and not odsGet_Published_ExternalLinks.
                            // RemoveDuplicateRows receives both sets to fill the copy.
                            odsSecurityTemp = odsGet_Published_ExternalLinks.Clone();
                            RemoveDuplicateRows(odsGet_Published_ExternalLinks, ref odsSecurityTemp);
                            if (odsSecurityTemp.Tables[0].Columns.Contains("IDOC_ID"))
                            {
                                // IDOC_ID is renamed to OBJECT_ID only for the duration of the
                                // SM_CheckSecurity call and renamed back afterwards. AcceptChanges
                                // follows each rename.
                                odsSecurityTemp.Tables[0].Columns["IDOC_ID"].ColumnName = "OBJECT_ID";
                                odsSecurityTemp.AcceptChanges();
                            }
                            // Checks the DOCSEARCH object type for TRANSMITTALDOWNLOAD access by
                            // the login user over the whole set, which is passed by ref. A false
                            // result leads to reading OBJECT_PERMISSION from that same set.
                            bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCSEARCH, ref odsSecurityTemp, oTools.LoginName, CSecurity.SecurityAccess.TRANSMITTALDOWNLOAD);
                            if (odsSecurityTemp.Tables[0].Columns.Contains("OBJECT_ID"))
                            {
                                odsSecurityTemp.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";
                                odsSecurityTemp.AcceptChanges();
                            }
                            iRet = 1;
                            if (!bSecurity)
                            {
                                iRet = 0;
                                // Rows whose OBJECT_PERMISSION is anything other than 1 become
                                // error rows in oDsErr. The method returns 0 even when no row
                                // matches, so a false check on its own stops the view.
                                DataRow[] foundrows = odsSecurityTemp.Tables[0].Select("OBJECT_PERMISSION <> 1");
                                if (foundrows.Length != 0)
                                {
                                    GenerateErrorMessage(foundrows, ref oDsErr);
                                    oDsErr.AcceptChanges();
                                    odsUnpublishedFiles = oDsErr.Copy();
                                }
                                return iRet;
                            }
                            #endregion Security clearance
                        }
                        #region Check Whether Document Can Perssit

                        // The publishing gate applies only when oTools.DocumentPublishing is 1 and
                        // the process-documents set has rows.
                        if (oTools.DocumentPublishing == 1)
                        {
                            if (odsProcessDocuments != null && odsProcessDocuments.Tables != null && odsProcessDocuments.Tables.Count > 0 && odsProcessDocuments.Tables[0].Rows.Count > 0)
                            {
                                // A cached value of NO under SELECT_ALL_LINKED_DOCUMENTS
                                // suppresses the question dialog, while an empty cache or any
                                // other value shows it. Choosing the Details button lists the
                                // process documents by IDOC_ID. When the dialog's isShowMessage
                                // flag is set, NO is saved to the cache so later views skip the
                                // dialog.
                                ArrayList arrValues = CAccessGateway.Get_SearchValueFromCache(CAccessGateway.SearhModule.SELECT_ALL_LINKED_DOCUMENTS);
                                if (arrValues.Count == 0 || arrValues[0].ToString() != "NO")
                                {
                                    Utilities.frmMessageBoxDetails frm = new Utilities.frmMessageBoxDetails(MessageBoxIcon.Question, ref oTools);
                                    frm.ShowDialog();
                                    if (frm.DialogResult == "Details >>")
                                    {
                                        Utilities.frmHelpGrid oFrmHelpGrid = new Utilities.frmHelpGrid("The following documents are unpublished  ", odsProcessDocuments, "IDOC_ID");
                                        oFrmHelpGrid.ShowDialog();
                                    }
                                    if (frm.isShowMessage)
                                    {
                                        CAccessGateway.Save_SearchValueToCache("NO", CAccessGateway.SearhModule.SELECT_ALL_LINKED_DOCUMENTS);
                                    }
                                }

                                    #region Obsolte checking for under revision documents and under revison documents do not have unpublished

                                    // Despite its indentation, this check sits outside the dialog
                                    // condition and runs whenever the publishing gate is entered.
                                    // Only the first process document is tested. The query returns
                                    // its DOC_INFO rows with status 0, 2 or 4, but only when
                                    // PUBLISHED_DOCUMENTS holds a row for that document whose
                                    // INT_VERSION_NO matches the VERSION_NO of its DOC_INFO row at
                                    // the caller's revision.
                                    DataSet dsCheckObsolete = new DataSet();
                                    int iPublishedDocId = 0;
                                    int.TryParse(odsProcessDocuments.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iPublishedDocId);
                                    string[] sqlQuerry = new string[1];
                                    sqlQuerry[0] = "SELECT IDOC_ID, FILE_ID, INT_REV_NO,DOC_STATUS  from DOC_INFO  WHERE DOC_STATUS in(0,2,4) AND IDOC_ID IN (SELECT IDOC_ID FROM PUBLISHED_DOCUMENTS WHERE IDOC_ID in (" + iPublishedDocId + ") AND INT_VERSION_NO IN (SELECT VERSION_NO FROM DOC_INFO WHERE IDOC_ID=" + iPublishedDocId + " AND INT_REV_NO = " + iRevNo + "))";
                                    iRet = oTools.GetData(CTools.QUERY_TYPE.Native, sqlQuerry, ref dsCheckObsolete, ref rsErr);
                                    if (iRet == 1 && dsCheckObsolete.Tables.Count > 0 && dsCheckObsolete.Tables[0].Rows.Count > 0)
                                    {
                                        // Any returned row stops viewing, and the message is
                                        // picked by priority: status 2 first, then status 4,
                                        // otherwise the revision message. For example, rows with
                                        // statuses 0 and 4 show M_9095, and rows with status 0
                                        // only show M_10933. In this branch each of these returns
                                        // 0.
                                        if (dsCheckObsolete.Tables[0].Select("DOC_STATUS = 2").Length > 0)
                                        {
                                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_16677"), WGlobals.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                                            return 0;
                                        }
                                        else if (dsCheckObsolete.Tables[0].Select("DOC_STATUS = 4").Length > 0)
                                        {
                                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_9095"), WGlobals.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                                            return 0;
                                        }
                                        else
                                        {
                                            // FormatValues puts the configured revision name in
                                            // place of the Rev token; the Document pairs replace
                                            // that word with itself.
                                            MessageBox.Show(FormatValues(WMsg.MsgManager.GetMessage("M_10933"), "Rev", ((BaseTools)oTools).GetRevisionNameForResultSet(), "Document", "Document", "Document", "Document"), WGlobals.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                                            return 0;
                                        }
                                    }
                                    #endregion
                            }
                        }

                        #endregion

                        // The only earlier assignment to odsUnpublishedFiles in this branch is
                        // followed by a return, so here it is still the empty dataset created
                        // above. A two-column table is therefore built, and the main file becomes
                        // its single row for GetFileAvilableServer.
                        if (odsUnpublishedFiles == null || odsUnpublishedFiles.Tables.Count <= 0 || odsUnpublishedFiles.Tables[0].Columns.Contains("FILE_ID") == false)
                        {
                            odsUnpublishedFiles = new DataSet();
                            odsUnpublishedFiles.Tables.Add("Table 0");
                            odsUnpublishedFiles.Tables[0].Columns.Add("FILE_ID", typeof(int));
                            odsUnpublishedFiles.Tables[0].Columns.Add("ORIGINAL_F_NAME", typeof(string));
                        }
                        DataRow drUnpublishedFilesRow = odsUnpublishedFiles.Tables[0].NewRow();
                        drUnpublishedFilesRow["FILE_ID"] = iFileId;
                        drUnpublishedFilesRow["ORIGINAL_F_NAME"] = sOriginalFileNameTemp;
                        odsUnpublishedFiles.Tables[0].Rows.Add(drUnpublishedFilesRow);
                        odsUnpublishedFiles.AcceptChanges();
                        // Fills the server links and iTypeOffile. A result below 1 is returned as
                        // it is. An empty link set is a -1 failure with the M_5980 text, since
                        // there would be nothing to hand to the form.
                        iRet = oFileMgr.GetFileAvilableServer(odsUnpublishedFiles, ref odsGetmultiplelinks, ref iTypeOffile, ref rsErr);

                        if (iRet < 1)
                        {
                            return iRet;
                        }
                        if (odsGetmultiplelinks == null || odsGetmultiplelinks.Tables.Count == 0 || odsGetmultiplelinks.Tables[0].Rows.Count == 0)
                        {
                            rsErr = WMsg.MsgManager.GetMessage("M_5980");
                            iRet = -1;
                            return iRet;
                        }
                        iRet = frmJViewer.ViewDocuments(iDocID, iRevNo, iVerNo, iTypeOffile, odsGetmultiplelinks, ref rsErr);
                        iRet = 1;
                        return iRet;
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // Exceptions here, including the one raised for a failed link lookup,
                        // become -1 with the exception message in rsErr and a log entry. A failing
                        // logger is ignored.
                        iRet = -1;
                        rsErr = ex.Message;                        
                        try
                        {
                            oTools.ErrorLog(ex.ToString(), ex.Message, "ViewDocuments", "DocumentTools", " Document");
                        }
                        catch
                        {

                        }                    
                        return iRet;                    
                    }
                    finally
                    {
                        // Runs after every return in this branch. It only drops references; the
                        // downloaded copy in WRENCHTEMP is left in place.
                        odsGet_Published_ExternalLinks = null;
                        odsProcessDocuments = null;
                        odsDocumentFormatCheck = null;
                        odsUnpublishedFiles = null;
                        odsGetmultiplelinks = null;
                        frmJViewer = null;
                        odsSecurityTemp = null;
                        frmJViewer = null;
                        oDocument2 = null;
                        oSecTools = null;
                    }
                    
                }
                #endregion
                // Covers AUTOVUE, AUTOVUE_INBUILT and AUTOVUE_MARKUP_WINDOW. The branch rebuilds
                // the local path, resolves the markup setting into one of the other two, then
                // works through the watermark, the link checks and downloads, the final view and
                // the log entry. Its result is the View status, which falls through to the
                // method's last return.
                if ((iUserViewerSetting == ViewerSettings.AUTOVUE) || (iUserViewerSetting == ViewerSettings.AUTOVUE_INBUILT) || (iUserViewerSetting == ViewerSettings.AUTOVUE_MARKUP_WINDOW))
                {
                    DataSet odsGetmultiplelinks = new DataSet();                    
                    sWrenchTempPath = string.Empty;
                    sWrenchTempFolderPath = string.Empty;
                    DataTable odtGetAllMultipleFiles = null;
                    
                    // Becomes 2 only when cross-reference resolution succeeds for an INBUILT view.
                    // That value later triggers ClearXrefPath and marks the main file read-only.
                    int Part_Part_flag =0;
                    try
                    {
                        #region get temp folder path


                        // The path is rebuilt here because the .ASM or .PRT rename may have
                        // changed sOriginalFileNameTemp after sWrenchTempPath was first built.
                        sWrenchTempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "WRENCHTEMP");
                        if (!Directory.Exists(sWrenchTempPath)) Directory.CreateDirectory(sWrenchTempPath);
                        if (sWrenchTempPath[sWrenchTempPath.Length - 1].ToString() != "\\") sWrenchTempPath = sWrenchTempPath + "\\";
                        sWrenchTempFolderPath = sWrenchTempPath;

                        if (sOriginalFileNameTemp.Contains(" ")) sOriginalFileNameTemp = sOriginalFileNameTemp.Replace(" ", "_");
                        sWrenchTempPath += sOriginalFileNameTemp;
                        #endregion

                        #region Changing input file rename to original filename
                        strInputFilePath = sWrenchTempPath;
                        sOrigflName = string.Empty;
                        outFldPth = string.Empty; sFileExtn = string.Empty;
                        if (strInputFilePath != string.Empty)
                        {
                            // GetOriginalFileName runs again on the rebuilt path to refresh the
                            // extension. If the file is missing, the extension stays empty, which
                            // counts as neither .ASM nor .PRT.
                            if (File.Exists(strInputFilePath))
                                GetOriginalFileName(strInputFilePath, out sOrigflName, out sFileExtn, out outFldPth);

                            if (sFileExtn.Trim().ToUpper() != ".ASM" && sFileExtn.Trim().ToString().ToUpper() != ".PRT")
                            {
                                // For INBUILT with any extension other than .ASM or .PRT, an empty
                                // Testtemp file carrying the document's extension is created in
                                // the temp directory unless one already exists. For Plan_A.dwg
                                // that file is Testtemp.dwg.
                                if (iUserViewerSetting == ViewerSettings.AUTOVUE_INBUILT)
                                {
                                    string sTestFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Testtemp" + System.IO.Path.GetExtension(sOriginalFileNameTemp));
                                    if (File.Exists(sTestFile) == false) File.Create(sTestFile);
                                }

                            }

                        }
                        #endregion
                        // MARKUP_WINDOW is resolved here. The same Testtemp probe file is passed
                        // to NativeApplication_Exists; RETURN_SUCCESS turns the setting into
                        // AUTOVUE_INBUILT, and anything else into AUTOVUE. After this block, a
                        // markup request carries one of those two settings.
                        if (iUserViewerSetting == ViewerSettings.AUTOVUE_MARKUP_WINDOW)
                        {
                            string sTestFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Testtemp" + System.IO.Path.GetExtension(sOriginalFileNameTemp));
                            if (File.Exists(sTestFile) == false) File.Create(sTestFile);

                            CWinAPI oAPI = new CWinAPI();
                            if (oAPI.NativeApplication_Exists(sTestFile, ref rsErr) == CEnum.ReturnCodes.RETURN_SUCCESS)
                            {
                                iUserViewerSetting = ViewerSettings.AUTOVUE_INBUILT;
                            }
                            else
                            {
                                iUserViewerSetting = ViewerSettings.AUTOVUE;
                            }
                        }

                        // Only plain AUTOVUE gets a watermark; INBUILT skips this block entirely.
                        if (iUserViewerSetting == ViewerSettings.AUTOVUE)
                        {
                            try
                            {
                                // For the latest document, the helper receives the oDsSucessRows
                                // field and derives the watermark from the document status. For
                                // any other document, the watermark text is computed in the else
                                // part.
                                if (isLatestDoc)
                                {
                                    oDocument2.SucessRows = oDsSucessRows;
                                    iRet = oDocument2.Set_WaterMarkBasedOnDocumentStatus(iDocID, ref rsErr);
                                }
                                else
                                {
                                    AutoVueTools autoviewtool = new AutoVueTools(ref oTools);
                                    // PART_NO and PART_REV_NO are copied from the first success
                                    // row only when that field holds a row; otherwise they are not
                                    // set here.
                                    if (oDsSucessRows != null && oDsSucessRows.Tables.Count > 0 && oDsSucessRows.Tables[0].Rows.Count > 0)
                                    {
                                        autoviewtool.PartNo = oDsSucessRows.Tables[0].Rows[0]["PART_NO"].ToString();
                                        autoviewtool.PartRevNo = oDsSucessRows.Tables[0].Rows[0]["PART_REV_NO"].ToString();
                                    }
                                    
                                    // Normal Document View
                                    int wm_HDR_FTR = -1; string wm_UNDER_REVISION = string.Empty;
                                    string[] sqlquery = null;
                                    string watermarkheaderfooter = string.Empty;
                                    DataSet DSWaterMark = new DataSet();
                                    DataSet dsDownloadPath = new DataSet();
                                    string sDate = string.Empty;
                                    int iDocstatus = 0;
                                    int iEndOfLife = 0;
                                    // Get watermark
                                    sqlquery = null;
                                    sqlquery = new string[1];
                                    // One batch returns three tables, read below by index: 0 holds
                                    // the SYS_CONFIG watermark settings, 1 the DOC_INFO and
                                    // FILE_INDEX row at the working revision, and 2 any
                                    // DOC_INFO_REV rows for the document. The order of the
                                    // statements must stay in step with those indexes.
                                    sqlquery[0] = "*" + ",select  WM_OLD_VERSION,WM_OLD_REVISION,WM_UNDER_REVISION , WM_HDR_FTR , WM_OBSOLETE from SYS_CONFIG ; Select FI.FILE_ID, ORIGINAL_F_NAME, ORIGINAL_F_NAME,DOC_STATUS, VERSION_NO ,END_OF_LIFE From DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID Where IDOC_ID = " + iDocID + " And INT_REV_NO = " + iRevisionNo + "    ;Select IDOC_ID From DOC_INFO_REV  Where IDOC_ID = " + iDocID + "";

                                    iRet = oTools.GetData(CTools.QUERY_TYPE.Native, sqlquery, ref DSWaterMark, ref rsErr);

                                    // A failed query returns its own status, with the M_5798 text
                                    // placed in front of rsErr.
                                    if (iRet != 1)
                                    {
                                        rsErr = WMsg.MsgManager.GetMessage("M_5798") + rsErr;
                                        return iRet;
                                    }
                                    // GetDate fills sDate, which appears in every watermark
                                    // string. A result below 1 is returned as it is.
                                    iRet = oTools.GetDate(ref sDate, ref rsErr);
                                    if (iRet < 1)
                                    {
                                        return iRet;
                                    }
                                    // Setting WM_Hdr_Ftr
                                    if (DSWaterMark != null && DSWaterMark.Tables.Count > 0 && DSWaterMark.Tables[0].Rows.Count > 0)
                                    {
                                        // WM_HDR_FTR stays -1 when the config row is missing or
                                        // the column is empty, and only a value of 1 changes the
                                        // main watermark later. A non-numeric value throws into
                                        // the catch below.
                                        if (DSWaterMark.Tables[0].Rows[0]["WM_HDR_FTR"].ToString() != string.Empty)
                                        {
                                            wm_HDR_FTR = Convert.ToInt32(DSWaterMark.Tables[0].Rows[0]["WM_HDR_FTR"].ToString());
                                        }
                                    }
                                    // Setting Revision mark.
                                    if (DSWaterMark != null && DSWaterMark.Tables.Count > 1 && DSWaterMark.Tables[1].Rows.Count > 0)
                                    {
                                        // When the working revision has a DOC_INFO row, the text
                                        // is chosen as follows. Status 0 together with
                                        // DOC_INFO_REV rows uses WM_UNDER_REVISION. Status 4 uses
                                        // WM_OBSOLETE. Anything else, including status 0 without
                                        // DOC_INFO_REV rows, uses WM_OLD_VERSION. Each is suffixed
                                        // with the caller's version. For example, login user1,
                                        // date text D, WM_OLD_VERSION set to OLD and iVerNo 3 give
                                        // user1-D-OLD_3.
                                        int.TryParse(DSWaterMark.Tables[1].Rows[0]["DOC_STATUS"].ToString(), out iDocstatus);
                                        //checking lastest version or inapproved version.   
                                        if (iDocstatus == 0 && DSWaterMark.Tables[2].Rows.Count > 0)
                                        {

                                            if (DSWaterMark != null && DSWaterMark.Tables.Count > 0 && DSWaterMark.Tables[0].Rows.Count > 0)
                                            {
                                                wm_UNDER_REVISION = DSWaterMark.Tables[0].Rows[0]["WM_UNDER_REVISION"].ToString();
                                                watermarkheaderfooter = oTools.LoginName + "-" + sDate + "-" + wm_UNDER_REVISION + "_" + iVerNo.ToString();
                                            }
                                            else
                                            {
                                                wm_UNDER_REVISION = "VIEW OLD VERSION";
                                                watermarkheaderfooter = oTools.LoginName + "-" + sDate + "-" + wm_UNDER_REVISION + "_" + iVerNo.ToString();
                                            }
                                        }
                                        else
                                        {
                                            // Checking document is obsolete.
                                            if (iDocstatus == 4)
                                            {
                                                // For status 4 no literal fallback is set, so
                                                // without a SYS_CONFIG row both watermark strings
                                                // stay empty.
                                                if (DSWaterMark != null && DSWaterMark.Tables.Count > 0 && DSWaterMark.Tables[0].Rows.Count > 0)
                                                {
                                                    wm_UNDER_REVISION = DSWaterMark.Tables[0].Rows[0]["WM_OBSOLETE"].ToString();
                                                    watermarkheaderfooter = oTools.LoginName + "-" + sDate + "-" + wm_UNDER_REVISION + "_" + iVerNo.ToString();
                                                }
                                            }
                                            else
                                            {
                                                // Checking document is others version.
                                                // When the SYS_CONFIG is not configured, a default watermark is used.
                                                if (DSWaterMark != null && DSWaterMark.Tables.Count > 0 && DSWaterMark.Tables[0].Rows.Count > 0)
                                                {
                                                    wm_UNDER_REVISION = DSWaterMark.Tables[0].Rows[0]["WM_OLD_VERSION"].ToString();
                                                    watermarkheaderfooter = oTools.LoginName + "-" + sDate + "-" + wm_UNDER_REVISION + "_" + iVerNo.ToString();
                                                }
                                                else
                                                {
                                                    wm_UNDER_REVISION = "VIEW OLD VERSION";
                                                    watermarkheaderfooter = oTools.LoginName + "-" + sDate + "-" + wm_UNDER_REVISION + "_" + iVerNo.ToString();
                                                }
                                            }
                                        }
                                        iEndOfLife = 0;
                                    }
                                    else
                                    {
                                        // Checking document is old revision.
                                        if (DSWaterMark != null && DSWaterMark.Tables.Count > 0 && DSWaterMark.Tables[0].Rows.Count > 0)
                                        {
                                            // This path is suffixed with the working revision
                                            // number instead of the version. For example,
                                            // WM_OLD_REVISION set to OLD REV and working revision
                                            // 2 give user1-D-OLD REV_2.
                                            wm_UNDER_REVISION = DSWaterMark.Tables[0].Rows[0]["WM_OLD_REVISION"].ToString();
                                            watermarkheaderfooter = oTools.LoginName + "-" + sDate + "-" + wm_UNDER_REVISION + "_" + iRevisionNo.ToString();
                                        }
                                        else
                                        {
                                            wm_UNDER_REVISION = "VIEW OLD REVISION";
                                            watermarkheaderfooter = oTools.LoginName + "-" + sDate + "-" + wm_UNDER_REVISION + "_" + iRevisionNo.ToString();
                                        }
                                    }
                                    // Setting WaterMark.
                                    if (wm_HDR_FTR == 1)
                                    {
                                        // With WM_HDR_FTR at 1, the main watermark and the
                                        // header/footer text carry the same full string. Otherwise
                                        // the main watermark is just the configured or fallback
                                        // text.
                                        wm_UNDER_REVISION = watermarkheaderfooter;
                                    }
                                    iRet = autoviewtool.SetAutoViewWaterMark(wm_UNDER_REVISION, watermarkheaderfooter, ref rsErr);
                                }


                                // Applies to both watermark paths: any result other than 1 ends
                                // the method with that result.
                                if (iRet != 1)
                                {
                                    return iRet;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Exceptions from the watermark step, such as a non-numeric
                                // WM_HDR_FTR, end the method with -1, the message in rsErr and a
                                // log entry.
                                iRet = -1;
                                rsErr = ex.Message;                                
                                try
                                {
                                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                                }
                                catch
                                {

                                }
                                return iRet;                                
                            }
                        }                        
                        int iTypeOffile = -1;

                        #region Multiple/recursive checkOut Checkin
                        // In this branch the link lookup's status goes into iTypeOffile. A value
                        // below 1 is raised as an exception with the M_17298 text, and the
                        // branch's outer catch turns it into -1 with the message and no log entry.
                        iTypeOffile = oDocument2.Get_Published_ExternalLinks(iDocID, iRevisionNo, iVersionNo, ref odsGet_Published_ExternalLinks, ref odsProcessDocuments, ref odsDocumentFormatCheck, ref rsErr);
                        if (iTypeOffile < 1)
                        {
                            iRet = -1;
                            throw new Exception(WMsg.MsgManager.GetMessage("M_17298") + rsErr);
                        }

                        // Everything up to and including CopyExternalLinkes runs only when the
                        // lookup returned at least one linked row. With none, the method moves on
                        // to the markup security check and the final view.
                        if (odsGet_Published_ExternalLinks != null && odsGet_Published_ExternalLinks.Tables != null && odsGet_Published_ExternalLinks.Tables.Count > 0 && odsGet_Published_ExternalLinks.Tables[0] != null && odsGet_Published_ExternalLinks.Tables[0].Rows != null && odsGet_Published_ExternalLinks.Tables[0].Rows.Count > 0)
                        {

                            #region Security clearance
                            if (oCsecurity == null) oCsecurity = new CSecurity(ref oTools);

                            int _WM_EXPORT_SNAPSHOT_ENABLE = 0;
                            oDocument2.CheckExportSnapshotConfigurationEnable(out _WM_EXPORT_SNAPSHOT_ENABLE);
                            // This first gate matches the JView one: the same DOCSEARCH and
                            // TRANSMITTALDOWNLOAD check over a deduplicated, renamed copy of the
                            // links, returning 0 with error rows in oDsErr when it fails.
                            bSecurity = true;
                            odsSecurityTemp = new DataSet(); //  object id is the search id
                            odsSecurityTemp =  odsGet_Published_ExternalLinks.Clone();
                            RemoveDuplicateRows(odsGet_Published_ExternalLinks, ref odsSecurityTemp);
                            if (odsSecurityTemp.Tables[0].Columns.Contains("IDOC_ID"))
                            {
                                odsSecurityTemp.Tables[0].Columns["IDOC_ID"].ColumnName = "OBJECT_ID";
                                odsSecurityTemp.AcceptChanges();
                            }
                            bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCSEARCH, ref odsSecurityTemp, oTools.LoginName, CSecurity.SecurityAccess.TRANSMITTALDOWNLOAD);
                            if (odsSecurityTemp.Tables[0].Columns.Contains("OBJECT_ID"))
                            {
                                odsSecurityTemp.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";
                                odsSecurityTemp.AcceptChanges();
                            }
                            iRet = 1;
                            if (!bSecurity)
                            {
                                iRet = 0;

                                DataRow[] foundrows = odsSecurityTemp.Tables[0].Select("OBJECT_PERMISSION <> 1");

                                
                                if (foundrows.Length != 0)
                                {
                                    GenerateErrorMessage(foundrows, ref oDsErr);
                                    oDsErr.AcceptChanges();
                                    odsUnpublishedFiles = oDsErr.Copy();
                                }
                                return iRet;
                            }
                            // The same publishing gate as in JView, except that each
                            // obsolete-check message here ends the method with -1 rather than 0.
                            if (oTools.DocumentPublishing == 1)
                            {
                                if (odsProcessDocuments != null && odsProcessDocuments.Tables != null && odsProcessDocuments.Tables.Count > 0 && odsProcessDocuments.Tables[0] != null && odsProcessDocuments.Tables[0].Rows != null && odsProcessDocuments.Tables[0].Rows.Count > 0)
                                {
                                    ArrayList arrValues = CAccessGateway.Get_SearchValueFromCache(CAccessGateway.SearhModule.SELECT_ALL_LINKED_DOCUMENTS);
                                    if (arrValues.Count == 0 || arrValues[0].ToString() != "NO")
                                    {
                                        Utilities.frmMessageBoxDetails frm = new Utilities.frmMessageBoxDetails(MessageBoxIcon.Question, ref oTools);
                                        frm.ShowDialog();
                                        if (frm.DialogResult == "Details >>")
                                        {
                                            Utilities.frmHelpGrid oFrmHelpGrid = new Utilities.frmHelpGrid("The following documents are unpublished  ", odsProcessDocuments, "IDOC_ID");
                                            oFrmHelpGrid.ShowDialog();
                                        }
                                        if (frm.isShowMessage)
                                        {
                                            CAccessGateway.Save_SearchValueToCache("NO", CAccessGateway.SearhModule.SELECT_ALL_LINKED_DOCUMENTS);
                                        }
                                    }

                                    #region Obsolte checking for under revision doucments and under revison documents do not have unpublished

                                    DataSet dsCheckObsolete = new DataSet();
                                    int iPublishedDocId = 0;
                                    int.TryParse(odsProcessDocuments.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iPublishedDocId);
                                    string[] sqlQuerry = new string[1];
                                    sqlQuerry[0] = "SELECT IDOC_ID, FILE_ID, INT_REV_NO,DOC_STATUS  from DOC_INFO  WHERE DOC_STATUS in(0,2,4) AND IDOC_ID IN (SELECT IDOC_ID FROM PUBLISHED_DOCUMENTS WHERE IDOC_ID in (" + iPublishedDocId + ") AND INT_VERSION_NO IN (SELECT VERSION_NO FROM DOC_INFO WHERE IDOC_ID=" + iPublishedDocId + " AND INT_REV_NO = " + iRevNo + "))";
                                    iRet = oTools.GetData(CTools.QUERY_TYPE.Native, sqlQuerry, ref dsCheckObsolete, ref rsErr);
                                    if (iRet == 1 && dsCheckObsolete.Tables.Count > 0 && dsCheckObsolete.Tables[0].Rows.Count > 0)
                                    {
                                        if (dsCheckObsolete.Tables[0].Select("DOC_STATUS = 2").Length > 0)
                                        {
                                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_16677"), WGlobals.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                                            iRet = -1;
                                            return iRet;
                                        }
                                        else if (dsCheckObsolete.Tables[0].Select("DOC_STATUS = 4").Length > 0)
                                        {
                                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_9095"), WGlobals.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                                            iRet = -1;
                                            return iRet;
                                        }
                                        else
                                        {
                                            MessageBox.Show(FormatValues(WMsg.MsgManager.GetMessage("M_10933"), "Rev", ((BaseTools)oTools).GetRevisionNameForResultSet(), "Document", "Document", "Document", "Document"), WGlobals.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                                            iRet = -1;
                                            return iRet;
                                        }
                                    }
                                    #endregion
                                }
                            }
                            #endregion Security clearance



                            #region Validation Transmittal Download Source Files
                            //DataSetSecurityClearance
                            bSecurity = false;
                            // Reached only after the first gate passed. A second check runs on a
                            // fresh copy. The else further down belongs to this block's if
                            // (!bSecurity), so the assigned-download pass runs only when this pass
                            // succeeds.
                            odsSecurityTemp = new DataSet(); //  object id is the search id
					        odsSecurityTemp = odsGet_Published_ExternalLinks.Clone();
                            RemoveDuplicateRows(odsGet_Published_ExternalLinks, ref odsSecurityTemp);
                            if (odsSecurityTemp.Tables[0].Columns.Contains("IDOC_ID"))
                            {
                                odsSecurityTemp.Tables[0].Columns["IDOC_ID"].ColumnName = "OBJECT_ID";
                                odsSecurityTemp.AcceptChanges();
                            }
                            bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCSEARCH, ref odsSecurityTemp, oTools.LoginName, CSecurity.SecurityAccess.TRANSMITTALDOWNLOAD);
                            if (odsSecurityTemp.Tables[0].Columns.Contains("OBJECT_ID"))
                            {
                                odsSecurityTemp.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";
                                odsSecurityTemp.AcceptChanges();
                            }
                            iRet = 1;
                            if (!bSecurity)
                            {
                                iRet = 0;
                                DataRow[] foundrows = odsSecurityTemp.Tables[0].Select("OBJECT_PERMISSION <> 1");
                                if (foundrows.Length != 0)
                                {
                                    GenerateErrorMessage(foundrows, ref odsUnpublishedFiles);
                                }
                                // AcceptChanges before the loop leaves every row Unchanged.
                                // DataRow.Delete inside the foreach therefore only marks a row as
                                // Deleted instead of removing it from the collection being walked,
                                // and the AcceptChanges after the loop drops the marked rows.
                                odsUnpublishedFiles.AcceptChanges();
                                // If GenerateErrorMessage added nothing, or its table has no
                                // IDOC_ID column, the failed check does not stop the view: rsErr
                                // is cleared and the flow continues.
                                if (odsUnpublishedFiles != null && odsUnpublishedFiles.Tables.Count > 0 && odsUnpublishedFiles.Tables[0].Rows.Count > 0)
                                {
                                    if (odsUnpublishedFiles.Tables[0].Columns.Contains("IDOC_ID"))
                                    {
                                        int iDoc_Id = 0;
                                        foreach (DataRow drDownloadRow in odsUnpublishedFiles.Tables[0].Rows)
                                        {
                                            int.TryParse(drDownloadRow["IDOC_ID"].ToString(), out iDoc_Id);
                                            // Rows with an IDOC_ID above 0 for which
                                            // CanByPassCopyRight returns true for the login user
                                            // are removed. For example, three refused rows with
                                            // two bypassed leave one, which still blocks the view,
                                            // while bypassing all three lets the view go on.
                                            if (iDoc_Id > 0)
                                            {
                                                if (CanByPassCopyRight(iDoc_Id, oTools.LoginName, ref rsErr) == true)
                                                {
                                                    drDownloadRow.Delete();
                                                }
                                            }
                                        }
                                        odsUnpublishedFiles.AcceptChanges();

                                        // Any remaining rows block the view. The M_5497 text goes
                                        // to rsErr, the downloaded main copy is deleted from
                                        // WRENCHTEMP, the rows are returned through oDsErr and the
                                        // method returns 0.
                                        if (odsUnpublishedFiles.Tables[0].Rows.Count > 0)
                                        {
                                            rsErr = WMsg.MsgManager.GetMessage("M_5497");
                                            #region get temp folder path


                                            sWrenchTempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "WRENCHTEMP");
                                            if (!Directory.Exists(sWrenchTempPath)) Directory.CreateDirectory(sWrenchTempPath);
                                            if (sWrenchTempPath[sWrenchTempPath.Length - 1].ToString() != "\\") sWrenchTempPath = sWrenchTempPath + "\\";
                                            sWrenchTempFolderPath = sWrenchTempPath;

                                            sWrenchTempPath += sOriginalFileNameTemp;

                                            #endregion
                                            if (File.Exists(sWrenchTempPath))
                                            {
                                                FileInfo openedFile = new FileInfo(sWrenchTempPath);
                                                openedFile.Delete();

                                            }
                                            oDsErr = odsUnpublishedFiles;
                                            return iRet;
                                        }
                                    }
                                    rsErr = string.Empty;
                                }
                                // Reached when the check failed but every refused row was
                                // bypassed. rsErr, which CanByPassCopyRight may have written, is
                                // cleared before continuing.
                                rsErr = string.Empty;
                            }
                            #endregion Validation Transmittal Download Source Files
                            #region Validation Transmittal for download assigned


                            else
                            {
                                //DataSetSecurityClearance
                                if (oCsecurity == null) oCsecurity = new CSecurity(ref oTools);
                                // Reached only when the source-files pass succeeded. The check
                                // runs again, but refused rows are selected with a filter built
                                // from the M_10997 message text joined with OR DOC_STATUS = 2. The
                                // bypass handling that follows matches the block above.
                                bSecurity = false;
                                odsSecurityTemp = new DataSet(); //  object id is the search id
					            odsSecurityTemp = odsGet_Published_ExternalLinks.Clone();
                                RemoveDuplicateRows(odsGet_Published_ExternalLinks, ref odsSecurityTemp);
                                if (odsSecurityTemp.Tables[0].Columns.Contains("IDOC_ID"))
                                {
                                    odsSecurityTemp.Tables[0].Columns["IDOC_ID"].ColumnName = "OBJECT_ID";
                                    odsSecurityTemp.AcceptChanges();
                                }
                                bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCSEARCH, ref odsSecurityTemp, oTools.LoginName, CSecurity.SecurityAccess.TRANSMITTALDOWNLOAD);
                                if (odsSecurityTemp.Tables[0].Columns.Contains("OBJECT_ID"))
                                {
                                    odsSecurityTemp.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";
                                    odsSecurityTemp.AcceptChanges();
                                }
                                iRet = 1;
                                if (!bSecurity)
                                {
                                    iRet = 0;
                                    DataRow[] foundrows = odsSecurityTemp.Tables[0].Select(WMsg.MsgManager.GetMessage("M_10997") + " OR DOC_STATUS = 2");
                                    if (foundrows.Length != 0)
                                    {
                                        GenerateErrorMessage(foundrows, ref odsUnpublishedFiles);
                                    }
                                    odsUnpublishedFiles.AcceptChanges();
                                    if (odsUnpublishedFiles != null && odsUnpublishedFiles.Tables.Count > 0 && odsUnpublishedFiles.Tables[0].Rows.Count > 0)
                                    {
                                        if (odsUnpublishedFiles.Tables[0].Columns.Contains("IDOC_ID"))
                                        {
                                            int iDoc_Id = 0;
                                            foreach (DataRow drDownloadRow in odsUnpublishedFiles.Tables[0].Rows)
                                            {
                                                int.TryParse(drDownloadRow["IDOC_ID"].ToString(), out iDoc_Id);
                                                if (iDoc_Id > 0)
                                                {
                                                    if (CanByPassCopyRight(iDoc_Id, oTools.LoginName, ref rsErr) == true)
                                                    {
                                                        drDownloadRow.Delete();
                                                    }
                                                }
                                            }
                                            odsUnpublishedFiles.AcceptChanges();

                                            if (odsUnpublishedFiles.Tables[0].Rows.Count > 0)
                                            {
                                                rsErr = WMsg.MsgManager.GetMessage("M_5497");
                                                #region get temp folder path


                                                sWrenchTempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "WRENCHTEMP");
                                                if (!Directory.Exists(sWrenchTempPath)) Directory.CreateDirectory(sWrenchTempPath);
                                                if (sWrenchTempPath[sWrenchTempPath.Length - 1].ToString() != "\\") sWrenchTempPath = sWrenchTempPath + "\\";
                                                sWrenchTempFolderPath = sWrenchTempPath;

                                                sWrenchTempPath += sOriginalFileNameTemp;

                                                #endregion
                                                if (File.Exists(sWrenchTempPath))
                                                {
                                                    FileInfo openedFile = new FileInfo(sWrenchTempPath);
                                                    openedFile.Delete();

                                                }
                                                oDsErr = odsUnpublishedFiles;
                                                return iRet;
                                            }
                                        }
                                        rsErr = string.Empty;
                                    }
                                    rsErr = string.Empty;
                                }
                            }
                            #endregion Validation Transmittal Download Assigned
                            Utilities.DocumentTools oObsoleteTools = new Utilities.DocumentTools(ref oTools);
                            rsErr = string.Empty;
                            // rsErr is cleared first, so a result of 1 with non-empty rsErr
                            // carries only CheckObsoleteDocuments' own text, which is shown in a
                            // box without stopping the view. Other results do not stop the view
                            // either.
                            iRet = oObsoleteTools.CheckObsoleteDocuments(odsGet_Published_ExternalLinks, ref rsErr);

                            if ((iRet == 1) && (rsErr.Length > 0))
                            {
                                MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }

                            oObsoleteTools = null;

                            //Integrating Configurable Automatic checkout and checkin
                            if (oTools.DocumentPublishing == 1)
                            {
                                // The publishing question can be shown again at this point unless
                                // NO has been cached. Unlike the earlier gate, this one has no
                                // obsolete check attached.
                                if (odsProcessDocuments != null && odsProcessDocuments.Tables != null && odsProcessDocuments.Tables.Count > 0 && odsProcessDocuments.Tables[0] != null && odsProcessDocuments.Tables[0].Rows != null && odsProcessDocuments.Tables[0].Rows.Count > 0)
                                {
                                    ArrayList arrValues = CAccessGateway.Get_SearchValueFromCache(CAccessGateway.SearhModule.SELECT_ALL_LINKED_DOCUMENTS);
                                    if (arrValues.Count == 0 || arrValues[0].ToString() != "NO")
                                    {
                                        Utilities.frmMessageBoxDetails frm = new Utilities.frmMessageBoxDetails(MessageBoxIcon.Question, ref oTools);
                                        frm.ShowDialog();
                                        if (frm.DialogResult == "Details >>")
                                        {
                                            Utilities.frmHelpGrid oFrmHelpGrid = new Utilities.frmHelpGrid("The following documents are unpublished  ", odsProcessDocuments, "IDOC_ID");
                                            oFrmHelpGrid.ShowDialog();
                                        }
                                        if (frm.isShowMessage)
                                        {
                                            CAccessGateway.Save_SearchValueToCache("NO", CAccessGateway.SearhModule.SELECT_ALL_LINKED_DOCUMENTS);
                                        }

                                    }
                                }
                            }
                            DataTable dtGetallMultipleCompleteFiles = null;
                            // Copy takes both schema and rows, so SetTargetPathTocopy fills target
                            // paths against the WRENCHTEMP folder without touching the link set
                            // itself. A result below 1 is raised with rsErr as the message.
                            dtGetallMultipleCompleteFiles = odsGet_Published_ExternalLinks.Tables[0].Copy();
                           
                            iRet = oDocument2.SetTargetPathTocopy(ref dtGetallMultipleCompleteFiles, sWrenchTempFolderPath, ref rsErr);
                            if (iRet < 1)
                            {
                                throw new Exception(rsErr);
                            }
                            dtGetallMultipleCompleteFiles.AcceptChanges();

                            // For INBUILT the linked files are downloaded locally. Unless
                            // CanByPassCopyRight allows the user, a per-document
                            // TRANSMITTALDOWNLOAD check comes first. A refusal with text in rsErr
                            // deletes the main copy and returns -1 with the M_5494 text prefixed,
                            // while a refusal with an empty rsErr does not stop the view.
                            if (iUserViewerSetting == ViewerSettings.AUTOVUE_INBUILT)
                            {
                                if (!CanByPassCopyRight(iDocID, oTools.LoginName, ref rsErr))
                                {
                                    if (oCsecurity == null) oCsecurity = new CSecurity(ref oTools);
                                    bSecurity = false;
                                    bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCSEARCH, iDocID, oTools.LoginName, CSecurity.SecurityAccess.TRANSMITTALDOWNLOAD, ref rsErr);
                                    if (!bSecurity && rsErr != string.Empty)
                                    {
                                        rsErr = WMsg.MsgManager.GetMessage("M_5494") + rsErr;
                                        #region get temp folder path


                                        sWrenchTempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "WRENCHTEMP");
                                        if (!Directory.Exists(sWrenchTempPath)) Directory.CreateDirectory(sWrenchTempPath);
                                        if (sWrenchTempPath[sWrenchTempPath.Length - 1].ToString() != "\\") sWrenchTempPath = sWrenchTempPath + "\\";
                                        sWrenchTempFolderPath = sWrenchTempPath;

                                        sWrenchTempPath += sOriginalFileNameTemp;

                                        #endregion
                                        if (File.Exists(sWrenchTempPath))
                                        {
                                            FileInfo openedFile = new FileInfo(sWrenchTempPath);
                                            openedFile.Delete();

                                        }
                                        oDsErr = odsUnpublishedFiles;
                                        return -1;
                                    }
                                }

                                // A failed download of the linked files returns -1, with oDsErr
                                // set to whatever odsUnpublishedFiles holds at that point.
                                iRet = oDocument2.DownloadFile(dtGetallMultipleCompleteFiles, ref rsErr);
                                if (iRet == -1)
                                {
                                    oDsErr = odsUnpublishedFiles;
                                    return iRet;
                                }

                                #region get xrefs
                                // Get xref files

                                if (System.IO.Path.GetExtension(sOriginalFileNameTemp).ToUpper() != ".ASM" && System.IO.Path.GetExtension(sOriginalFileNameTemp).ToUpper() != ".SLDASM" && System.IO.Path.GetExtension(sOriginalFileNameTemp).ToUpper() != ".IAM")
                                {
                                    // Cross references are resolved for every main file whose
                                    // extension, compared in upper case, is not .ASM, .SLDASM or
                                    // .IAM. Every downloaded target is then set read-only whether
                                    // or not resolution worked. File.SetAttributes replaces all
                                    // attributes with ReadOnly and throws for a missing target,
                                    // which the branch catch turns into -1.
                                    iRet = oDocument2.GetListofXrefsToClearPath(dtGetallMultipleCompleteFiles, ref rsErr);
                                    // SetReadOnly
                                    foreach (DataRow drXrefpath in dtGetallMultipleCompleteFiles.Rows)
                                    {
                                        System.IO.File.SetAttributes(drXrefpath["TARGET_LOCATION"].ToString(), System.IO.FileAttributes.ReadOnly);
                                    }

                                    // A failed resolution falls back to plain AUTOVUE, so
                                    // CopyExternalLinkes runs below instead of ClearXrefPath
                                    // later, and the M_6083 text is placed in rsErr. A successful
                                    // resolution sets the flag that triggers ClearXrefPath.
                                    if (iRet != 1)
                                    {
                                        iUserViewerSetting = ViewerSettings.AUTOVUE;
                                        rsErr = WMsg.MsgManager.GetMessage("M_6083");
                                    }
                                    if (iRet == 1)
                                    {
                                        Part_Part_flag = 2;
                                    }
                                }
                                #endregion
                            }


                            if (iUserViewerSetting == ViewerSettings.AUTOVUE)
                            {
                                // For AUTOVUE, including an INBUILT request that just fell back,
                                // the linked files are copied into the folder. The folder path is
                                // passed by ref but is rebuilt again before the view. Any result
                                // other than 1 is returned.
                                iRet = oDocument2.CopyExternalLinkes(iDocID, iRevisionNo, ref dtGetallMultipleCompleteFiles, ref odsProcessDocuments, ref sWrenchTempFolderPath, false, ref rsErr);
                                if (iRet != 1)
                                {
                                    return iRet;
                                }
                            }
                        }

                        #endregion // Multiple/recursive checkOut Checkin
                        // Unless CanByPassCopyRight allows the user, the latest document, or any
                        // document when ViewAllAndMarkUp is set, must pass the per-document
                        // TRANSMITTALDOWNLOAD check. This check runs whether or not links were
                        // found. A refusal with text deletes the local copy and returns -1 without
                        // filling oDsErr.
                        if ((iUserViewerSetting == ViewerSettings.AUTOVUE_INBUILT) || (iUserViewerSetting == ViewerSettings.AUTOVUE_MARKUP_WINDOW))
                        {
                            if (!CanByPassCopyRight(iDocID, oTools.LoginName, ref rsErr))
                            {
                                if ((isLatestDoc) || (ViewAllAndMarkUp))
                                {
                                    if (oCsecurity == null) oCsecurity = new CSecurity(ref oTools);
                                    bSecurity = false;
                                    bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCSEARCH, iDocID, oTools.LoginName, CSecurity.SecurityAccess.TRANSMITTALDOWNLOAD, ref rsErr);
                                    if (!bSecurity && rsErr != string.Empty)
                                    {
                                        rsErr = WMsg.MsgManager.GetMessage("M_5494") + rsErr;
                                        #region get temp folder path


                                        sWrenchTempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "WRENCHTEMP");
                                        if (!Directory.Exists(sWrenchTempPath)) Directory.CreateDirectory(sWrenchTempPath);
                                        if (sWrenchTempPath[sWrenchTempPath.Length - 1].ToString() != "\\") sWrenchTempPath = sWrenchTempPath + "\\";
                                        sWrenchTempFolderPath = sWrenchTempPath;

                                        sWrenchTempPath += sOriginalFileNameTemp;

                                        #endregion
                                        if (File.Exists(sWrenchTempPath))
                                        {
                                            FileInfo openedFile = new FileInfo(sWrenchTempPath);
                                            openedFile.Delete();

                                        }
                                        return -1;
                                    }
                                }
                            }
                        }

                            #region get temp folder path


                            // The final view path is rebuilt from the folder and the current name.
                            // The earlier rebuilds inside the refusal blocks only served to find
                            // the file to delete.
                            sWrenchTempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "WRENCHTEMP");
                            if (!Directory.Exists(sWrenchTempPath)) Directory.CreateDirectory(sWrenchTempPath);
                            if (sWrenchTempPath[sWrenchTempPath.Length - 1].ToString() != "\\") sWrenchTempPath = sWrenchTempPath + "\\";
                            sWrenchTempFolderPath = sWrenchTempPath;

                            sWrenchTempPath += sOriginalFileNameTemp;

                            #endregion
                            #region set targetLocation

                            // Paths longer than 250 characters are handed to
                            // CheckFolderandCreateFolder, which receives the file path by ref and
                            // can replace it. For example, a 40-character folder and a
                            // 215-character name give 255 characters and take this route.
                            if (sWrenchTempPath.Length > 250)
                            {
                                iRet = oDocument2.CheckFolderandCreateFolder(sWrenchTempFolderPath, ref sWrenchTempPath);
                            }
                            #endregion

                            #region Multiple/recursive checkOut Checkin
                            // The obsolete check also runs here, after all downloads, so every
                            // path that reaches the view is checked. A result of 1 shows the
                            // message and returns 0.
                            iRet = oTools.ObsoleteChecking(iDocID, ref rsErr);
                            if (iRet == 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_11097"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                                return 0;
                            }
                            #endregion Multiple/recursive checkOut Checkin

                            // A fresh helper replaces the earlier one, so state set on that
                            // instance, such as SucessRows for the watermark, does not carry over
                            // to View.
                            oDocument2 = new Utilities.DocumentTools(ref oTools);
                            oDocument2.iDocumenIdForViewing = iDocID;
                            // When cross references were resolved, ClearXrefPath runs on the main
                            // file for this document. A result other than 1 only shows the M_3811
                            // text, and the main file is made read-only either way.
                            if (Part_Part_flag == 2)
                            {
                                int iForDocumentId = iDocID;
                                
                                int ret = oDocument2.ClearXrefPath(sWrenchTempPath, iForDocumentId);
                                if (ret != 1)
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3811"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                System.IO.File.SetAttributes(sWrenchTempPath, System.IO.FileAttributes.ReadOnly);
                            }
                            // View receives the local path after these properties are set. Only -1
                            // ends the method; any other value becomes the result once the log
                            // entry is written.
                            oDocument2.iDocumenIdForViewing = iDocID;
                            oDocument2.IsviewerSet = true;
                            oDocument2.LatestDoc = isLatestDoc;
                            oDocument2.iUser_Viewer = (int)iUserViewerSetting;
                            iRet = oDocument2.View(sWrenchTempPath, ref rsErr);
                           
                            if (iRet == -1)
                            {
                                return iRet;
                            }
                           

                            #region Insert into log_operation


                            // Records the view. GetSchemaLogOperation supplies the INPUT_MAIN
                            // table, and one row is added with the working revision and version
                            // and a null FILE_ID. LogOperation is called even when that table was
                            // not supplied, and neither call's status affects the result.
                            Nucleus_GateWay.cDocument cDocumentObj = new cDocument(ref oTools);
                            DataSet dsInputLogOperation = new DataSet();

                            DataRow drInputLogOperation = null;
                            cDocumentObj.GetSchemaLogOperation(ref dsInputLogOperation, ref rsErr);
                            if (dsInputLogOperation != null && dsInputLogOperation.Tables.Count > 0 && dsInputLogOperation.Tables.Contains("INPUT_MAIN") == true)
                            {
                                drInputLogOperation = null;
                                drInputLogOperation = dsInputLogOperation.Tables["INPUT_MAIN"].NewRow();
                                drInputLogOperation["PROCESS_ID"] = 1;
                                drInputLogOperation["OPERATION_TYPE"] = 10;
                                drInputLogOperation["IDOC_ID"] = iDocID;
                                drInputLogOperation["FILE_ID"] = System.DBNull.Value;
                                drInputLogOperation["INT_REV_NO"] = iRevisionNo;
                                drInputLogOperation["VERSION_NO"] = iVersionNo;
                                drInputLogOperation["DESCRIPTION"] = "Document viewed";
                                dsInputLogOperation.Tables["INPUT_MAIN"].Rows.Add(drInputLogOperation);
                            }
                            cDocumentObj.LogOperation(ref dsInputLogOperation, ref rsErr);
                            cDocumentObj=null;
                            dsInputLogOperation=null;
                            #endregion
                    }
                    catch (Exception oExp)
                    {
                        // Any exception in this branch, including the raised link lookup and
                        // target path failures, returns -1 with the message in rsErr and, unlike
                        // the inner catches, writes no log entry.
                        iRet=-1;
                        rsErr=oExp.Message;
                        return iRet;
                    }
                    finally
                    {                        
                        // Besides locals, this clears the oDsSucessRows field, so a later call
                        // finds it null unless something sets it again.
                        odsGetdocumentdetails = null;
                        oDsSucessRows = null;
                        oSecTools=null;
                        sOriginalFileNameTemp = null;
                        sWrenchTempPath= null;
                        sWrenchTempFolderPath=null;
                        odsGet_Published_ExternalLinks = null;
                        odsProcessDocuments = null;
                        odsDocumentFormatCheck = null;
                        odsUnpublishedFiles = null;
                        odsGetmultiplelinks = null;
                        odtGetAllMultipleFiles = null;
                        oFileMgr = null;
                        oSecTools = null;
                        oFileMgr = null;
                        oDocument2 = null;
                    }
                }
                   
                
                else if (iUserViewerSetting == ViewerSettings.EXTERNALVIEWER //Documentum Vault
                        || iUserViewerSetting == ViewerSettings.URLs_VIEW) //Hyper Link
                {
                    // External and URL viewers get their own target: the WRENCHTEMP folder without
                    // a trailing backslash. Files with any extension outside the twelve listed are
                    // downloaded again into that folder, and their final path is read back from
                    // SetTargetPathTocopy. The listed extensions reuse the file already downloaded
                    // under its local name.
                    string strFileExtn = string.Empty;
                    try
                    {
                        //Get Target Location
                        
                        sWrenchTempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "WRENCHTEMP");

                        #region get xrefs
                        // Get xref files
                        strFileExtn = System.IO.Path.GetExtension(sOriginalFileNameTemp).ToUpper();

                        if (strFileExtn != ".ASM" && strFileExtn != ".SLDASM" && strFileExtn != ".IAM" &&  strFileExtn != ".SLDPRT" && strFileExtn != ".PRT" && strFileExtn != ".DWG"
                            && strFileExtn != ".PAR" && strFileExtn != ".IPT" && strFileExtn != ".IDW" && strFileExtn != ".DRW" && strFileExtn != ".PSMODEL" && strFileExtn != ".ICN")
                        {
                            odsGetdocumentdetails = new DataSet();
                            // This request table has only the FILE_ID and TARGET_LOCATION columns,
                            // and the target is the folder itself rather than a file name.
                            oDtable = new DataTable("DOWNLOAD");

                            oDtable.Columns.Add("FILE_ID", typeof(string));
                            oDtable.Columns.Add("TARGET_LOCATION", typeof(string));

                            oDrow = oDtable.NewRow();
                            oDrow["FILE_ID"] = iFileId;
                            oDrow["TARGET_LOCATION"] = sWrenchTempPath ;
                            oDtable.Rows.Add(oDrow);
                            //To download only first file
                            iRet = oDocument2.DownloadFile(oDtable, ref rsErr);
                            if (iRet == -1) return iRet;

                            //get filename with properties
                            oDtable = new DataTable("TargetLocationFilePath");
                            oDtable.Columns.Add("FILE_ID", typeof(string));
                            oDtable.Columns.Add("TARGET_LOCATION", typeof(string));

                            oDrow = oDtable.NewRow();
                            oDrow["FILE_ID"] = iFileId;
                            oDrow["TARGET_LOCATION"] = sWrenchTempPath;
                            oDtable.Rows.Add(oDrow);

                            // Receives the folder with the trailing backslash from the first path
                            // build. The TARGET_LOCATION it leaves in row 0 becomes the path to
                            // launch.
                            iRet = oDocument2.SetTargetPathTocopy(ref oDtable, sWrenchTempFolderPath, ref rsErr);
                            if (iRet < 1)
                            {
                                throw new Exception(rsErr);
                            }
                            oDtable.AcceptChanges();
                            sWrenchTempPath = Convert.ToString(oDtable.Rows[0]["TARGET_LOCATION"]);

                        }
                        else
                        {
                            // For the listed extensions, the launch path is the earlier download
                            // under its underscored and possibly rebuilt name, for example
                            // C:\Temp\WRENCHTEMP\Part_1.dwg.
                            sWrenchTempPath = System.IO.Path.Combine(sWrenchTempPath, sOriginalFileNameTemp);
                        }

                        #endregion

                        // LaunchDocument receives the path and the setting. Any result other than
                        // 1 is returned, and 1 falls through to the final return.
                        iRet = oDocument2.LaunchDocument(sWrenchTempPath, iUserViewerSetting, ref rsErr);                        
                        if (iRet != 1)
                        {
                            return iRet;
                        }
                    }
                    catch (Exception oExe)
                    {
                        // Exceptions become -1 with the message in rsErr and no log entry.
                        iRet = -1;
                        rsErr = oExe.Message;
                        return iRet;
                    }
                }
                else if (iUserViewerSetting == ViewerSettings.Thumbnail)
                {
                    try
                    {
                        if (oDocument2 == null) oDocument2 = new Utilities.DocumentTools(ref oTools);
                        // Thumbnail viewing skips the local copy and hands the file id and the
                        // latest flag to ViewinPDFViewer. Any result other than 1 is reported as
                        // -1.
                        iRet = oDocument2.ViewinPDFViewer(iFileId, false, isLatestDoc, ref rsErr);
                        if (iRet != 1)
                        {
                            iRet = -1;
                            return iRet;
                        }
                    }
                    catch (Exception oEx)
                    {
                        // The exception is logged and iRet stays -1, which the final return
                        // reports. Unlike the other catches, this one does not return directly.
                        rsErr = oEx.Message;
                        iRet = -1;

                        try
                        {
                            oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                        }
                        catch
                        {

                        }
                    }
                }
                else
                {                    
                    // Any viewer setting not handled above is refused with the M_7220 text and -1.
                    rsErr = WMsg.MsgManager.GetMessage("M_7220");
                    iRet=-1;
                    return iRet;
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the branch-level handlers, such as a bad FILE_ID,
                // directory or file errors while setting up the download and the rename, or an
                // exception from GetViewer. These return -1 with the message and no log entry.
                rsErr = ex.Message;
                iRet = -1;
                return iRet;
            }           
            // Reached when the AutoVue, external or Thumbnail branch finishes without returning;
            // iRet then holds that branch's last status.
            return iRet;
        }

        #endregion

        // A message text with each token replaced by the value after it (token, value, token, value ...).
        private string FormatValues(string sText, params string[] saTokenValues)
        {
            // Pairs are applied in order with ordinal, case-sensitive string.Replace, so a value
            // that contains a later token gets rewritten too. A trailing token with no value is
            // ignored: five arguments yield only the pairs 0 and 1, and 2 and 3. An empty token
            // makes Replace throw ArgumentException.
            for (int i = 0; i + 1 < saTokenValues.Length; i += 2)
                sText = sText.Replace(saTokenValues[i], saTokenValues[i + 1]);
            // For example, the text Rev of Document with the pair Rev and Revision returns
            // Revision of Document.
            return sText;
        }
    }
}
