using System;
using System.Data;
using Shared;
using WSecurity;
using Nucleus_GateWay;
using WBizLogics;
using System.IO;
using static Shared.NucleusEnumerators;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        /// <summary>
        /// Opens the given revision and version of a document for viewing. Returns 1 on success, 0
        /// when a permission check refuses the document or one of its published links (the refused
        /// rows go to oDsErr), and -1 on error with the text in rsErr. On success sPath is set by
        /// the external viewer, or to the temporary copy of the file.
        /// </summary>
        public int PRevViewDocuments(int iDocID, int iRevNo, int iVerNo, Enumerators.ControlSettings.ViewerSettings eViewerSetting,
           ref string sPath, ref DataSet oDsErr, ref string rsErr)
        {
            // Carries the status through every step; each call overwrites it, and it is returned
            // as the result.
            int iSts = -1;

            // The file manager is created before the try block so it can be used by both viewer
            // branches.
            FileManager.FileManager oFmgr = new FileManager.FileManager(ref oTools);

            // Any exception that a viewer branch does not catch ends here as -1 with its message.
            try
            {
                int iFileID = -1;
                int iRevisionNo = iRevNo;
                int iVersionNo = iVerNo;
                bool bDocExsits = false;
                // bCheckDocOut is filled by Getdocumentdetails and later chooses the status-based
                // watermark in the AutoVue path.
                bool bCheckDocOut = false;
                bool bCheckOutUser = false;
                string sOriginalName = string.Empty;
                var dsRevision = new DataSet();
                // -1 is a lookup error. A missing document is reported separately through
                // bDocExsits.
                iSts = IsDocumentExists(iDocID, ref bDocExsits, ref rsErr);
                if (iSts == -1)
                {
                    return iSts;
                }
                if (!bDocExsits)
                {
                    // An unknown document is also reported as -1, with a message, so callers see
                    // one failure code for both cases.
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 700002, true);
                    iSts = -1;
                    return iSts;
                }
                // iRevisionNo and iVersionNo are passed by ref and may be replaced with the
                // document's current values. iRevNo and iVerNo keep what the caller asked for, and
                // both pairs are used further down, so they must not be merged.
                iSts = Getdocumentdetails(iDocID, ref bCheckDocOut, ref bCheckOutUser, ref iRevisionNo, ref iVersionNo, ref dsRevision, ref rsErr);

                // A status of 0 or -1 from Getdocumentdetails is passed back unchanged, with
                // whatever rsErr it set.
                if (iSts < 1)
                {
                    return iSts;
                }
                // No revision row means there is no file id or file name to work with, so the view
                // stops.
                if (dsRevision == null || dsRevision.Tables.Count == 0 || dsRevision.Tables[0].Rows.Count == 0)
                {
                    // The document exists at this point, so this covers a document without a
                    // revision row.
                    rsErr = WMsg.MsgManager.GetMessage("M_5971");
                    iSts = -1;
                    return iSts;
                }

                // The value is converted through its text, so an empty FILE_ID throws, and the
                // outer catch returns -1.
                iFileID = Convert.ToInt32(dsRevision.Tables[0].Rows[0]["FILE_ID"].ToString());
                sOriginalName = dsRevision.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                // The original name is cleaned before use, because it becomes part of a local file
                // path below.
                sOriginalName = oTools.RemoveIllegalCharacters_In_FileNames(sOriginalName);

                #region
                // A failure in this status lookup is only logged. The view goes on without it.
                try
                {
                    // GetData takes a batch of statements, so the single query goes in a
                    // one-element array.
                    String[] oSQLArray = new String[1];
                    DataSet oDSMarkup = new DataSet();
                    int iDocStatusBasedWM = 0;
                    int docStatusForLog = 0;
                    // Revision and version both -1 ask for the current document, so only DOC_INFO
                    // is read. Otherwise the revision history in DOC_INFO_REV is included through
                    // the UNION.
                    if (iVerNo == -1 && iRevNo == -1)
                    {
                        oSQLArray[0] = "*,Select INT_REV_NO as REVISION_NO,VERSION_NO,DOC_STATUS from DOC_INFO " + "where IDOC_ID="
                            + iDocID;
                    }
                    else
                    {
                        oSQLArray[0] = "*,Select INT_REV_NO as REVISION_NO,VERSION_NO,DOC_STATUS from DOC_INFO " + "where IDOC_ID=" + iDocID
                            + "and INT_REV_NO =" + iRevNo
                            + " UNION Select INT_REV_NO as REVISION_NO,VERSION_NO,DOC_STATUS from DOC_INFO_REV " + " where IDOC_ID="
                            + iDocID + "and INT_REV_NO =" + iRevNo;
                    }

                    // This lookup overwrites iSts; each viewer branch below sets it again before
                    // returning.
                    if (oSQLArray != null)
                        iSts = oTools.GetData(oTools.Native, oSQLArray, ref oDSMarkup, ref rsErr);

                    if (iSts == 1 && oDSMarkup != null && oDSMarkup.Tables.Count > 0 && oDSMarkup.Tables[0].Rows.Count > 0)
                    {
                        // TryParse leaves 0 when DOC_STATUS is empty or not a number.
                        int.TryParse(oDSMarkup.Tables[0].Rows[0]["DOC_STATUS"].ToString(), out docStatusForLog);
                    }
                }
                catch (Exception exLog)
                {
                    // The logging call has its own try, so a failing log does not end the view.
                    try
                    {
                        oTools.ErrorLog(exLog.ToString(), exLog.Message, " ", "DocumentTools", " Document");
                    }
                    catch { }
                }
                #endregion

                // JViewPro passes the located files to the external viewer. AutoVue, PDF and WORD
                // copy the file to a local temporary folder instead.
                if (eViewerSetting == Enumerators.ControlSettings.ViewerSettings.JViewPro)
                {
                    // The data sets and tools are declared before the try so the finally can clear
                    // them on every exit.
                    DataSet dsPublished_ExtLinks = new DataSet();
                    DataSet oDsTarget = new DataSet();
                    DataSet oDSSecurity = new DataSet();
                    DataSet oDsErrors = new DataSet();
                    DataSet oDsLinkDetails = new DataSet();
                    DataSet oDSGetIsFileExist = new DataSet();
                    //For AutoVue ActiveX
                    AutoVue.frmJview oAutoView = new AutoVue.frmJview("sUrl", ref oTools);
                    //For Cusome Browser - pdf documents
                    Utilities.DocumentTools oUTools =
                    new Utilities.DocumentTools(ref oTools);
                    // Stays -1 until GetFileAvilableServer fills in the server that holds the
                    // files; the viewer receives it.
                    int iFileAvailableServer = -1;
                    try
                    {
                        // The links are read for the resolved revision but for the caller's
                        // version number.
                        iSts = oUTools.Get_Published_ExternalLinks(iDocID, iRevisionNo, iVerNo, ref dsPublished_ExtLinks, ref oDsErrors, ref oDsLinkDetails, ref rsErr);
                        if (iSts < 1)
                        {
                            iSts = -1;
                            // This throw is caught by the catch below, which logs the error and
                            // returns -1.
                            throw (new Exception(WMsg.MsgManager.GetMessage("M_17298") + rsErr));
                        }
                        // The permission check runs only when link rows came back; with none, the
                        // main file goes on without it.
                        if (dsPublished_ExtLinks != null && dsPublished_ExtLinks.Tables != null && dsPublished_ExtLinks.Tables.Count > 0 &&
                            dsPublished_ExtLinks.Tables[0] != null && dsPublished_ExtLinks.Tables[0].Rows != null &&
                             dsPublished_ExtLinks.Tables[0].Rows.Count > 0)
                        {
                            oDsTarget = new DataSet();
                            // oDsTarget starts as an empty copy of the schema and is filled
                            // through RemoveDuplicateRows, so the check works on it and not on
                            // dsPublished_ExtLinks.
                            oDsTarget = dsPublished_ExtLinks.Clone();
                            RemoveDuplicateRows(dsPublished_ExtLinks, ref oDsTarget);
                            if (oDsTarget.Tables[0].Columns.Contains("IDOC_ID"))
                            {
                                // The security check is given the table with the key column named
                                // OBJECT_ID. It is renamed back to IDOC_ID afterwards so later
                                // code that reads IDOC_ID still finds it.
                                oDsTarget.Tables[0].Columns["IDOC_ID"].ColumnName = "OBJECT_ID";
                                oDsTarget.AcceptChanges();
                            }
                            // The CSecurity object is created once and reused by later checks.
                            if (oCsecurity == null)
                                oCsecurity = new CSecurity(ref oTools);
                            bSecurity = false;
                            bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, ref oDsTarget,
                            oTools.LoginName, CSecurity.SecurityAccess.Print);
                            // Set before the column is renamed back; it becomes 0 below if the
                            // check refused.
                            iSts = 1;
                            if (oDsTarget.Tables[0].Columns.Contains("OBJECT_ID"))
                            {
                                oDsTarget.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";
                                oDsTarget.AcceptChanges();
                            }
                            if (!bSecurity)
                            {
                                iSts = 0;
                                // Rows whose OBJECT_PERMISSION is not 1 are the ones refused. Only
                                // those are turned into error rows for the caller.
                                DataRow[] drSecurity = oDsTarget.Tables[0].Select("OBJECT_PERMISSION <> 1");
                                // oDsErr is replaced only when at least one row is refused;
                                // otherwise it keeps what the caller passed.
                                if (drSecurity.Length != 0)
                                {
                                    GenerateErrorMessage(drSecurity, ref oDSSecurity);
                                    oDSSecurity.AcceptChanges();
                                    oDsErr = oDSSecurity;
                                }
                                return iSts;
                            }
                        }
                        // When no link rows came back with a FILE_ID column, a minimal two-column
                        // table is built so the main file row can still be added.
                        if (dsPublished_ExtLinks == null || dsPublished_ExtLinks.Tables.Count == 0 || !dsPublished_ExtLinks.Tables[0].Columns.Contains(
                            "FILE_ID"))
                        {
                            // The built table is named "Table 0" and holds only the two columns
                            // the main file row needs.
                            dsPublished_ExtLinks = new DataSet();
                            dsPublished_ExtLinks.Tables.Add("Table 0");
                            dsPublished_ExtLinks.Tables[0].Columns.Add("FILE_ID", typeof(int));
                            dsPublished_ExtLinks.Tables[0].Columns.Add("ORIGINAL_F_NAME", typeof(string));
                        }
                        // The document's own file is appended to the published-link rows. This way
                        // the server lookup covers the main file as well as any linked files.
                        DataRow oDrNew = dsPublished_ExtLinks.Tables[0].NewRow();
                        // The main file's row is added after any link rows, so it comes last in
                        // the lookup.
                        oDrNew["FILE_ID"] = iFileID;
                        oDrNew["ORIGINAL_F_NAME"] = sOriginalName;
                        dsPublished_ExtLinks.Tables[0].Rows.Add(oDrNew);
                        dsPublished_ExtLinks.AcceptChanges();

                        // Fills oDSGetIsFileExist and iFileAvailableServer; a status below 1 is
                        // returned unchanged.
                        iSts = oFmgr.GetFileAvilableServer(dsPublished_ExtLinks, ref oDSGetIsFileExist, ref iFileAvailableServer, ref rsErr);
                        if (iSts < 1)
                        {
                            return iSts;
                        }
                        // A lookup that succeeds but finds no file rows is treated as an error.
                        if (oDSGetIsFileExist == null || oDSGetIsFileExist.Tables.Count == 0 || oDSGetIsFileExist.Tables[0].Rows.Count == 0)
                        {
                            rsErr = WMsg.MsgManager.GetMessage("M_5980");
                            iSts = -1;
                            return iSts;
                        }

                        // The viewer is given the caller's iRevNo and iVerNo, while the view log
                        // records the revision and version that were resolved.
                        iSts = oAutoView.PreviewViewDocuments(iDocID, iRevNo, iVerNo, iFileAvailableServer, oDSGetIsFileExist, ref sPath, ref rsErr);

                        //Write Document Viewed Log
                        if (iSts == 1)
                        {
                            // A failing log write can change rsErr but not iSts, so the view still
                            // counts as done.
                            oTools.WriteLog(Enumerators.LogOperations.View, Enumerators.Objects.Document, iDocID, iRevisionNo, iVersionNo, "View Document", ref rsErr);
                        }
                        // Any status above 1 from the viewer is reported as success: 2 becomes 1.
                        if (iSts > 1)
                            iSts = 1;
                        return iSts;
                    }
                    catch (Exception exc)
                    {
                        // Also catches the link error thrown above, whose message already holds
                        // the earlier rsErr text.
                        iSts = -1;
                        rsErr = exc.Message;
                        try
                        {
                            oTools.ErrorLog(exc.ToString(), exc.Message, "ViewDocuments", "DocumentTools", " Document");
                        }
                        catch { }
                        return iSts;
                    }
                    finally
                    {
                        // Runs on every return from the try and drops the references the branch
                        // held.
                        oDSGetIsFileExist = null;
                        oDsErrors = null;
                        oDsLinkDetails = null;
                        oDSSecurity = null;
                        oDsTarget = null;
                        dsPublished_ExtLinks = null;

                        oAutoView = null;
                        oAutoView = null;
                        oUTools = null;


                    }

                }
                else if (Enumerators.ControlSettings.ViewerSettings.AutoVue == eViewerSetting || Enumerators.ControlSettings.ViewerSettings.PDF == eViewerSetting || Enumerators.ControlSettings.ViewerSettings.WORD == eViewerSetting)
                {
                    DataSet dsMarkup = new DataSet();
                    string orgtemp = string.Empty;
                    string orgnicTargetLocation = string.Empty;
                    DataSet dsPublished_ExtLinks = new DataSet();
                    DataSet oDsTarget = new DataSet();
                    DataSet oDSSecurity = new DataSet();
                    DataSet oDsErrors = new DataSet();
                    DataSet oDSGetIsFileExist = new DataSet();
                    DataTable oDt = null;
                    // Stays 0 unless WM_HDR_FTR is set, and only the value 1 changes the watermark
                    // text below.
                    int iWatermarkexists = 0;

                    Utilities.DocumentTools oUTools =
                   new Utilities.DocumentTools(ref oTools);
                    WSecurity.Tools oSTools = new WSecurity.Tools(ref oTools);
                    CWinAPI oWinapi = null;


                    try
                    {
                        //To Get Document From Server To View
                        // Create a temp folder
                        orgtemp = Path.Combine(System.IO.Path.GetTempPath(), "WRENCHTEMP", iFileID.ToString());
                        // Each file gets its own folder named by its file id under the temp path:
                        // file id 42 uses a folder ending in WRENCHTEMP\42. An existing folder is
                        // reused.
                        if (!Directory.Exists(orgtemp))
                            Directory.CreateDirectory(orgtemp);
                        // A trailing backslash is ensured so orgnicTargetLocation can be used as a
                        // folder prefix when target paths are built.
                        if (!orgtemp[orgtemp.Length - 1].ToString().Equals("\\"))
                        {
                            orgtemp += "\\";
                        }
                        // orgnicTargetLocation keeps the folder with its trailing backslash, while
                        // orgtemp becomes the full file path, for example ...\42\ and
                        // ...\42\plan.pdf.
                        orgnicTargetLocation = orgtemp;

                        orgtemp = Path.Combine(orgtemp, sOriginalName);
                        int isValidExternalLink = -1;
                        // Only AutoVue sets a watermark; PDF and WORD go straight to the link
                        // lookup.
                        if (Enumerators.ControlSettings.ViewerSettings.AutoVue == eViewerSetting)
                        {
                            try
                            {
                                // A checked-out document gets the status-based watermark instead
                                // of the text built below.
                                if (bCheckDocOut)
                                {
                                    iSts = oUTools.Set_WaterMarkBasedOnDocumentStatus(iDocID, ref rsErr);
                                }
                                else
                                {
                                    //For Adding WaterMark
                                    AutoVue.AutoVueTools oAutoVue = new AutoVue.AutoVueTools(ref oTools);

                                    int iWaterMarkOption = -1;
                                    string sWaterMarkField = string.Empty;
                                    string[] oSQLArray = null;
                                    string sTextForWatermark = string.Empty;
                                    DataSet oWdataset = new DataSet();
                                    DataSet oDSLocal = new DataSet();
                                    string sDateTime = string.Empty;
                                    int iDocRev = 0;
                                    int iDocStatus = 0;

                                    // One batch returns three tables: 0 the watermark texts from
                                    // SYS_CONFIG, 1 the file and status of the resolved revision
                                    // from DOC_INFO, 2 the document's DOC_INFO_REV rows, whose
                                    // count is tested below.
                                    oSQLArray = new String[1];
                                    oSQLArray[0] =
                                    "*,select  WM_OLD_VERSION,WM_OLD_REVISION,WM_UNDER_REVISION , WM_HDR_FTR , WM_OBSOLETE from SYS_CONFIG ; Select FI.FILE_ID, ORIGINAL_F_NAME, ORIGINAL_F_NAME,DOC_STATUS, VERSION_NO ,END_OF_LIFE From DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID Where IDOC_ID = " + iDocID.ToString() + " And INT_REV_NO = " + iRevisionNo.ToString() + "    ;Select IDOC_ID From DOC_INFO_REV  Where IDOC_ID = " + iDocID.ToString();

                                    iSts = oTools.GetData(oTools.Native, oSQLArray, ref oWdataset, ref rsErr);
                                    if (iSts != 1)
                                    {
                                        // The failing status is returned with a message placed
                                        // before GetData's own text.
                                        rsErr = WMsg.MsgManager.GetMessage("M_5798") + rsErr;
                                        return iSts;
                                    }
                                    // The server date is taken only to build the watermark text,
                                    // and a failure here stops the view.
                                    iSts = oTools.GetDate(ref sDateTime, ref rsErr);
                                    if (iSts < 1)
                                    {
                                        return iSts;
                                    }
                                    if (oWdataset != null && oWdataset.Tables.Count > 0 && oWdataset.Tables[0].Rows.Count > 0)
                                    {
                                        // WM_HDR_FTR is converted only when it is not empty. An
                                        // empty value leaves iWatermarkexists at 0.
                                        if (oWdataset.Tables[0].Rows[0]["WM_HDR_FTR"].ToString() != string.Empty)
                                            iWatermarkexists = Convert.ToInt32(oWdataset.Tables[0].Rows[0]["WM_HDR_FTR"].ToString());
                                    }
                                    // A row in table 1 means DOC_INFO holds iRevisionNo; with no
                                    // row, the else branch uses the old-revision text and the
                                    // revision number.
                                    if (oWdataset != null && oWdataset.Tables.Count > 1 && oWdataset.Tables[1].Rows.Count > 0)
                                    {
                                        int.TryParse(oWdataset.Tables[1].Rows[0]["DOC_STATUS"].ToString(), out iDocStatus);
                                        // to check if document is Under Revision  then use WM_UNDER_REVISION as Watermarktext
                                        if (iDocStatus == 0 && oWdataset.Tables[2].Rows.Count > 0)
                                        {
                                            if (oWdataset != null && oWdataset.Tables.Count > 0 && oWdataset.Tables[0].Rows.Count > 0)
                                            {
                                                sTextForWatermark = oWdataset.Tables[0].Rows[0]["WM_UNDER_REVISION"].ToString();
                                                // Login "u1", date text "D", text "T" and version 3
                                                // give "u1-D-T_3".
                                                sWaterMarkField = oTools.LoginName + '-' + sDateTime + '-' + sTextForWatermark + '_' + iVersionNo;
                                            }
                                            else
                                            {
                                                sTextForWatermark = "VIEW OLD VERSION";
                                                sWaterMarkField = oTools.LoginName + '-' + sDateTime + '-' + sTextForWatermark + '_' + iVersionNo;
                                            }
                                        }
                                        else if (iDocStatus == 4)  // to check if document is Obsolete then use    WM_OBSOLETE as Watermarktext
                                        {
                                            // With no SYS_CONFIG row, an obsolete document leaves
                                            // both watermark texts empty.
                                            if (oWdataset != null && oWdataset.Tables.Count > 0 && oWdataset.Tables[0].Rows.Count > 0)
                                            {
                                                sTextForWatermark = oWdataset.Tables[0].Rows[0]["WM_OBSOLETE"].ToString();
                                                sWaterMarkField = oTools.LoginName + '-' + sDateTime + '-' + sTextForWatermark + '_' + iVersionNo;
                                            }

                                        }
                                        //for doc under review then use WM_OLD_VERSION as Watermarktext
                                        else if (oWdataset != null && oWdataset.Tables.Count > 0 && oWdataset.Tables[0].Rows.Count > 0)
                                        {
                                            // Every other status uses WM_OLD_VERSION with the
                                            // version number.
                                            sTextForWatermark = oWdataset.Tables[0].Rows[0]["WM_OLD_VERSION"].ToString();
                                            sWaterMarkField = oTools.LoginName + '-' + sDateTime + '-' + sTextForWatermark + '_' + iVersionNo;
                                        }
                                        else
                                        {
                                            // The fixed text is used only when SYS_CONFIG returned
                                            // no row.
                                            sTextForWatermark = "VIEW OLD VERSION";
                                            sWaterMarkField = oTools.LoginName + '-' + sDateTime + '-' + sTextForWatermark + '_' + iVersionNo;
                                        }
                                    }
                                    else
                                    {
                                        if (oWdataset != null && oWdataset.Tables.Count > 0 && oWdataset.Tables[0].Rows.Count > 0)
                                        {
                                            sTextForWatermark = oWdataset.Tables[0].Rows[0]["WM_OLD_REVISION"].ToString();
                                            // An older revision gets the revision number as its
                                            // suffix, while the other cases use the version
                                            // number. For example, login "u1", date text "D",
                                            // watermark text "T" and revision 2 give "u1-D-T_2".
                                            sWaterMarkField = oTools.LoginName + '-' + sDateTime + '-' + sTextForWatermark + '_' + iRevisionNo;

                                        }
                                        else
                                        {
                                            // The fixed text is used only when SYS_CONFIG returned
                                            // no row; the suffix is still the revision number.
                                            sTextForWatermark = "VIEW OLD REVISION";
                                            sWaterMarkField = oTools.LoginName + '-' + sDateTime + '-' + sTextForWatermark + '_' + iRevisionNo;

                                        }
                                    }
                                    // When WM_HDR_FTR is 1, the plain watermark text is replaced
                                    // by the full field, so user, date, text and number are all
                                    // shown.
                                    if (iWatermarkexists == 1)
                                    {
                                        sTextForWatermark = sWaterMarkField;
                                    }


                                    // Both the displayed text and the full field are passed; the
                                    // status is checked just below.
                                    iSts = oAutoVue.SetAutoViewWaterMark(sTextForWatermark, sWaterMarkField, ref rsErr);


                                }
                                // This check covers both the status-based watermark and the one
                                // built above, so a failed watermark stops the view before any
                                // download.
                                if (iSts != 1)
                                {
                                    return iSts;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception while setting the watermark returns -1 before the
                                // link lookup and download.
                                iSts = -1;
                                rsErr = ex.Message;
                                try
                                {
                                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                                }
                                catch
                                {
                                }
                                return iSts;
                            }
                        }
                        isValidExternalLink = -1;
                        // oDSSecurity and oDSGetIsFileExist are handed to this call as its two
                        // extra data sets.
                        isValidExternalLink = oUTools.Get_Published_ExternalLinks(iDocID, iRevisionNo, iVerNo, ref dsPublished_ExtLinks, ref oDSSecurity,
                            ref oDSGetIsFileExist, ref rsErr);
                        if (isValidExternalLink < 1)
                        {
                            iSts = -1;
                            // This throw is caught by the catch below, which returns -1 with the
                            // message.
                            throw (new Exception(WMsg.MsgManager.GetMessage("M_17298") + rsErr));
                        }
                        // As in the JViewPro path, permissions are checked only when link rows
                        // exist.
                        if (dsPublished_ExtLinks != null && dsPublished_ExtLinks.Tables != null && dsPublished_ExtLinks.Tables.Count > 0 && dsPublished_ExtLinks.Tables[0] != null && dsPublished_ExtLinks.Tables[0].Rows != null && dsPublished_ExtLinks.Tables[0].Rows.Count > 0)
                        {
                            oDsTarget = new DataSet();
                            oDsTarget = dsPublished_ExtLinks.Clone();
                            RemoveDuplicateRows(dsPublished_ExtLinks, ref oDsTarget);
                            if (oDsTarget.Tables[0].Columns.Contains("IDOC_ID"))
                            {
                                oDsTarget.Tables[0].Columns["IDOC_ID"].ColumnName = "OBJECT_ID";
                                oDsTarget.AcceptChanges();
                            }
                            if (oCsecurity == null)
                                oCsecurity = new CSecurity(ref oTools);
                            bSecurity = false;
                            bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, ref oDsTarget,
                            oTools.LoginName, CSecurity.SecurityAccess.Print);
                            if (oDsTarget.Tables[0].Columns.Contains("OBJECT_ID"))
                            {
                                oDsTarget.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";
                                oDsTarget.AcceptChanges();
                            }
                            // Set after the rename back; the Print check comes first, before the
                            // ReadPDF check.
                            iSts = 1;
                            if (!bSecurity)
                            {
                                iSts = 0;
                                DataRow[] drSecurity = oDsTarget.Tables[0].Select("OBJECT_PERMISSION <> 1");
                                if (drSecurity.Length != 0)
                                {
                                    // Here the refused rows go straight into oDsErr, not into a
                                    // separate data set.
                                    GenerateErrorMessage(drSecurity, ref oDsErr);
                                }
                                oDsErr.AcceptChanges();
                                return iSts;
                            }
                            // Both outcomes of CanByPassCopyRight run a ReadPDF check on a fresh
                            // copy of the links. They differ in the filter that picks the refused
                            // rows: here it is written in the code, and in the else branch it
                            // comes from a message.
                            if (!CanByPassCopyRight(iDocID, oTools.LoginName, ref rsErr))
                            {
                                if (oCsecurity == null)
                                    oCsecurity = new CSecurity(ref oTools);
                                bSecurity = false;
                                // A fresh copy is built so the ReadPDF check does not start from
                                // the rows the Print check already worked on.
                                oDsTarget = new DataSet();
                                oDsTarget = dsPublished_ExtLinks.Clone();
                                RemoveDuplicateRows(dsPublished_ExtLinks, ref oDsTarget);
                                if (oDsTarget.Tables[0].Columns.Contains("IDOC_ID"))
                                {
                                    oDsTarget.Tables[0].Columns["IDOC_ID"].ColumnName = "OBJECT_ID";
                                    oDsTarget.AcceptChanges();
                                }
                                bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, ref oDsTarget,
                               oTools.LoginName, CSecurity.SecurityAccess.ReadPDF);
                                if (oDsTarget.Tables[0].Columns.Contains("OBJECT_ID"))
                                {
                                    oDsTarget.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";
                                    oDsTarget.AcceptChanges();
                                }
                                if (!bSecurity)
                                {
                                    // Refusal sets 0, which stands only if refused rows remain
                                    // after the bypass pruning; otherwise the download overwrites
                                    // it.
                                    iSts = 0;
                                    DataRow[] drSecurity = oDsTarget.Tables[0].Select("OBJECT_PERMISSION <> 1");
                                    if (drSecurity.Length != 0)
                                    {
                                        GenerateErrorMessage(drSecurity, ref oDsErrors);
                                    }
                                    // Accepting first puts the rows in the Unchanged state, so
                                    // Delete in the loop below only marks them and the foreach can
                                    // go on; marked rows leave the table at the next
                                    // AcceptChanges.
                                    oDsErrors.AcceptChanges();
                                    if (oDsErrors != null && oDsErrors.Tables.Count > 0 && oDsErrors.Tables[0].Rows.Count > 0 && oDsErrors.Tables[0].Columns.Contains("IDOC_ID"))
                                    {
                                        int iDocsID = 0;
                                        foreach (DataRow dr in oDsErrors.Tables[0].Rows)
                                        {
                                            int.TryParse(dr["IDOC_ID"].ToString(), out iDocsID);
                                            // A row whose id is 0 or does not parse is kept as
                                            // refused.
                                            if (iDocsID > 0)
                                            {
                                                if (CanByPassCopyRight(iDocsID, oTools.LoginName, ref rsErr))
                                                {
                                                    dr.Delete();
                                                }
                                            }

                                        }
                                        oDsErrors.AcceptChanges();
                                        // If every refused row was dropped, the view goes on to
                                        // the copy and download.
                                        if (oDsErrors.Tables[0].Rows.Count > 0)
                                        {
                                            rsErr = WMsg.MsgManager.GetMessage("M_5497");
                                            oDsErr = oDsErrors;
                                            return iSts;
                                        }

                                    }


                                    // CanByPassCopyRight may have written to rsErr. It is cleared
                                    // so a successful view does not return stale text.
                                    rsErr = string.Empty;
                                }
                                // Cleared again when the ReadPDF check passes, since the
                                // CanByPassCopyRight call in the branch test may have written
                                // rsErr.
                                rsErr = string.Empty;
                            }
                            else
                            {
                                if (oCsecurity == null)
                                    oCsecurity = new CSecurity(ref oTools);
                                bSecurity = false;
                                oDsTarget = new DataSet();
                                oDsTarget = dsPublished_ExtLinks.Clone();
                                RemoveDuplicateRows(dsPublished_ExtLinks, ref oDsTarget);
                                if (oDsTarget.Tables[0].Columns.Contains("IDOC_ID"))
                                {
                                    oDsTarget.Tables[0].Columns["IDOC_ID"].ColumnName = "OBJECT_ID";
                                    oDsTarget.AcceptChanges();
                                }
                                bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, ref oDsTarget,
                               oTools.LoginName, CSecurity.SecurityAccess.ReadPDF);
                                if (oDsTarget.Tables[0].Columns.Contains("OBJECT_ID"))
                                {
                                    oDsTarget.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";
                                    oDsTarget.AcceptChanges();
                                }
                                if (!bSecurity)
                                {
                                    iSts = 0;
                                    // The filter expression for refused rows is read from message
                                    // M_6578 rather than written in the code.
                                    DataRow[] drSecurity = oDsTarget.Tables[0].Select(WMsg.MsgManager.GetMessage("M_6578"));
                                    if (drSecurity.Length != 0)
                                    {
                                        GenerateErrorMessage(drSecurity, ref oDsErrors);
                                        oDsErrors.AcceptChanges();
                                    }
                                    if (oDsErrors != null && oDsErrors.Tables.Count > 0 && oDsErrors.Tables[0].Rows.Count > 0 && oDsErrors.Tables[0].Columns.Contains("IDOC_ID"))
                                    {
                                        int lidocsId = 0;
                                        foreach (DataRow dr in oDsErrors.Tables[0].Rows)
                                        {
                                            int.TryParse(dr["IDOC_ID"].ToString(), out lidocsId);
                                            if (lidocsId > 0)
                                            {
                                                if (CanByPassCopyRight(lidocsId, oTools.LoginName, ref rsErr))
                                                {
                                                    dr.Delete();
                                                }
                                            }

                                        }
                                        oDsErrors.AcceptChanges();
                                        if (oDsErrors.Tables[0].Rows.Count > 0)
                                        {
                                            rsErr = WMsg.MsgManager.GetMessage("M_5497");
                                            oDsErr = oDsErrors;
                                            return iSts;
                                        }
                                    }


                                    rsErr = string.Empty;
                                }
                            }

                            oDt = null;
                            // A copy of the link table is handed to SetTargetPathTocopy, so
                            // dsPublished_ExtLinks itself is not changed by that call.
                            oDt = dsPublished_ExtLinks.Tables[0].Copy();
                            // Gets the folder with its trailing backslash; a status below 1 is
                            // thrown as rsErr and the catch below returns -1.
                            iSts = oUTools.SetTargetPathTocopy(ref oDt, orgnicTargetLocation, ref rsErr);
                            if (iSts < 1)
                            {
                                throw (new Exception(rsErr));
                            }
                            oDt.AcceptChanges();
                        }
                        // The download table holds one row, for the document's own file only.
                        DataTable dtEditDoc = new DataTable("DOWNLOAD");
                        dtEditDoc.Columns.Add("TARGET_FILE_EXISTS", typeof(string));
                        dtEditDoc.Columns.Add("CAN_OVER_WRITE", typeof(string));
                        dtEditDoc.Columns.Add("NEEDS_OVER_WRITE", typeof(string));
                        dtEditDoc.Columns.Add("FILE_ID", typeof(string));
                        dtEditDoc.Columns.Add("TARGET_LOCATION", typeof(string));
                        DataRow dr1 = dtEditDoc.NewRow();
                        // All three flags are set to 1 so the download replaces any copy already
                        // left in the temporary folder.
                        dr1["TARGET_FILE_EXISTS"] = 1;
                        dr1["CAN_OVER_WRITE"] = 1;
                        dr1["NEEDS_OVER_WRITE"] = 1;
                        dr1["FILE_ID"] = iFileID;
                        // The target is the full file path built above, not the folder.
                        dr1["TARGET_LOCATION"] = orgtemp;
                        dtEditDoc.Rows.Add(dr1);
                        dtEditDoc.AcceptChanges();
                        iSts = oUTools.DownloadFile(dtEditDoc, ref rsErr);
                        // Only -1 stops the view here. Any other status continues and returns the
                        // path.
                        if (iSts == -1)
                        {
                            return iSts;
                        }
                        // sPath is set only after DownloadFile returned something other than -1.
                        sPath = orgtemp;
                        //Write Document Viewed Log

                        oTools.WriteLog(Enumerators.LogOperations.View, Enumerators.Objects.Document, iDocID, iRevisionNo, iVersionNo, "Pre View Document", ref rsErr);


                    }
                    catch (Exception exc)
                    {
                        // Exceptions here, including the thrown link and path errors, give -1 with
                        // the message; unlike the JViewPro path, they are not logged.
                        iSts = -1;
                        rsErr = exc.Message;
                        return iSts;
                    }
                    finally
                    {
                        // Runs on every exit from the try; oFmgr is dropped here as well, since
                        // this branch does not use it.
                        dsRevision = null;
                        dsMarkup = null;
                        oSTools = null;
                        sOriginalName = null;
                        oDSSecurity = null;
                        orgtemp = null;
                        orgnicTargetLocation = null;
                        dsPublished_ExtLinks = null;
                        oDsTarget = null;
                        oDsErrors = null;
                        oDt = null;
                        oFmgr = null;
                        oWinapi = null;
                        oUTools = null;
                        oFmgr = null;
                        oDSGetIsFileExist = null;
                    }
                }
                else
                {
                    // Any other viewer setting is rejected.
                    rsErr = WMsg.MsgManager.GetMessage("M_7220");
                    // An unsupported viewer gives -1 before any file is located or copied.
                    iSts = -1;
                    return iSts;
                }

            }
            catch (Exception exc)
            {
                // Catches what the branch handlers let through, such as a failed FILE_ID
                // conversion.
                rsErr = exc.Message;
                iSts = -1;
                return iSts;
            }
            // Reached when the AutoVue, PDF or WORD path finishes its download; it returns the
            // DownloadFile status, which is not -1 at this point.
            return iSts;
        }

        /// <summary>
        /// The module's names for the two cache operations; LOAD stands for reading the saved
        /// layout.
        /// </summary>
        public enum PreviewCacheOperation
        {
            LOAD,
            SavePageSettings
        }

        /// <summary>
        /// Reads (LOAD) or saves the preview pane layout of the workspace of eObjectType; kept by
        /// Utilities.DocumentTools.
        /// </summary>
        public void CachePrviewPage(ref string rsMainPage, ref string rsSubPage, ref string rsSplitter, ref string rsNavBar, ref string rsZoom,
            Enumerators.ObjectType eObjectType, PreviewCacheOperation eOperation, ref string rsInnerSplitter, ref string rsErr)
        {
            // LOAD is mapped to GetPageSettings and SavePageSettings to its namesake; all strings
            // are passed through by ref, so a read fills them in. A new Utilities.DocumentTools is
            // built on each call.
            new Utilities.DocumentTools(ref oTools).CachePrviewPage(ref rsMainPage, ref rsSubPage, ref rsSplitter, ref rsNavBar, ref rsZoom, eObjectType,
                eOperation == PreviewCacheOperation.LOAD ? Utilities.DocumentTools.PreviewCacheOperation.GetPageSettings : Utilities.DocumentTools.PreviewCacheOperation.SavePageSettings,
                ref rsInnerSplitter, ref rsErr);
        }

        /// <summary>
        /// 1 when the saved workspace view iViewFileId shows the preview pane.
        /// </summary>
        public int GetViewsPreviewPaneStatus(int iViewFileId, ref string rsErr)
        {
            // A new Utilities.DocumentTools is built on each call, and its status and rsErr are
            // passed back unchanged.
            return new Utilities.DocumentTools(ref oTools).GetViewsPreviewPaneStatus(iViewFileId, ref rsErr);
        }
    }
}
