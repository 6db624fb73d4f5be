/*
 * Links documents selected in the workspace to reference documents, and reads custom property data
 * for documents. AddReference works in stages. It checks each selected document's right to add
 * references, then looks up the default genealogy keys of the selection. It then gets reference
 * documents from a dialog or query chosen by the ReferenceAddType, and calls LinkDocument for
 * every permitted source against every reference. Failures are collected for a grid shown at the
 * end. The HAS_ERROR column it writes onto the caller's selection table is what the later linking
 * loops read to skip denied sources. The remaining methods wrap
 * cCustomProperties.GetCustomPropertyStructure or run a count query against the custom property
 * tables for one document.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;

namespace Document
{
    /// <summary>
    ///     Class of Methods specific to the Document Workspace
    /// </summary>
    public partial class DocumentTools : IDisposable
    {
       #region 3)Methods

        #region Add Reference
        /// <summary>
        /// Adds the references to the selected documents
        /// </summary>
        /// <param name="oDsDocSlcted"></param>
        /// <param name="eReferenceType"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int AddReference(DataSet oDsDocSlcted, ReferenceAddType eReferenceType, ref string sErr)
        {
            // Returns 1 when the run completes, which includes an empty selection and a cancelled
            // genealogy choice. Returns -1 when the reference step yields no documents or an
            // exception is caught; in the exception case sErr is set from its message.
            int iReturn = -1;
            int iSourceDocID = -1, iReferenceDocID = -1, iRevDocID, iRefDocFileID = -1;
            int iRevDocFileID;
            int iDocNotingLog = 0;
            int iCnt = 0, iNote = 0, iRefStatus = 0, iDocNote = 0;
            int iGenKey = 0, i = 0, iSource = 0, iTotCount = 0, iSuccessCount = 0;
            int iSelectedCount = 0;
            // oDs collects one row per failure, either a security denial or a failed link, and is
            // the data handed to the detail form at the end; if it stays empty, the success notice
            // path runs instead.
            DataSet oDs = new DataSet();
            DataRow oRow;
            DataTable oTbl;
            bool bReturnVal = false;
            bool bNeedToShow = false;
            string sTempGenoKey = string.Empty;
            string sMessage = string.Empty;
            Utilities.frmMessageDetails oFrmMsgDtl;
            Workflow.cWorkFlow oWfFlow = new Workflow.cWorkFlow(ref oTools);
            // oUtils is built from the shared oTools and serves the cache lookup and cache save in
            // the success path at the end.
            Nucleus_GateWay.cUtilities oUtils = new Nucleus_GateWay.cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eReturnData = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;
            FileManager.FileManager oFileManager;
            string sDocIDs = string.Empty;
            string[] aIDs = new string[1];
            string sLastDocNo = string.Empty;
            Shared.NucleusEnumerators.SecurityAccess enumSecurityAccess = Shared.NucleusEnumerators.SecurityAccess.Forbidden;
            Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
            int iMailSettings = -1;
            string sCacheValue = "";
            DataTable oDTResult = new DataTable();
            DataRow[] oDrSel = null;
            DataSet oDsData = new DataSet();
            DataSet oDsGenealogy = new DataSet();
            try
            {
                // An empty selection counts as success, so the caller gets 1 and no dialog
                // appears.
                if (oDsDocSlcted == null || oDsDocSlcted.Tables.Count <= 0 || oDsDocSlcted.Tables[0].Rows.Count < 1)
                    return 1;

                // The finally block puts the default cursor back on every exit, including the
                // early returns inside this try.
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // oTbl is the same object as oDs.Tables[0], so the summary step can rename columns
                // through either reference.
                oTbl = new DataTable();
                oTbl.Columns.Add("S_DOC_NO", System.Type.GetType("System.String"));
                oTbl.Columns.Add("R_DOC_NO", System.Type.GetType("System.String"));
                oTbl.Columns.Add("ERROR", System.Type.GetType("System.String"));
                oDs.Tables.Add(oTbl);
                oDs.AcceptChanges();

                // Add the has error in the dataset col
                if (!oDsDocSlcted.Tables[0].Columns.Contains("HAS_ERROR"))
                {
                    // The column is added to the caller's own table, so the flags stay visible
                    // after this method returns; 1 marks a source denied by the security check and
                    // 0 a source that may be linked.
                    oDsDocSlcted.Tables[0].Columns.Add("HAS_ERROR", typeof(System.Int32));
                    oDsDocSlcted.AcceptChanges();
                }

                if (oDsDocSlcted.Tables[0].Columns.Contains("DOC_NO"))
                {
                    // Only the first selected row's DOC_NO is kept; it is passed to the
                    // add-document dialogs as ParentDocNumber.
                    sLastDocNo = oDsDocSlcted.Tables[0].Rows[0]["DOC_NO"].ToString();
                }

                // Builds the comma list of source IDs for the genealogy query and flags each row
                // by permission; for example IDOC_IDs 12 and 15 give sDocIDs "12,15".
                for (int icount = 0; icount < oDsDocSlcted.Tables[0].Rows.Count; icount++)
                {
                    iSourceDocID = -1;
                    // When IDOC_ID is not a number, int.TryParse leaves 0, so 0 enters the ID list
                    // and is passed to the security check.
                    int.TryParse(oDsDocSlcted.Tables[0].Rows[icount]["IDOC_ID"].ToString(), out iSourceDocID);

                    if (sDocIDs.Trim().Length > 0)
                        sDocIDs += ",";

                    sDocIDs += iSourceDocID.ToString();
                    // The security gateway is created on first use and kept in the oNucSecurity
                    // field for later calls.
                    if ((oNucSecurity == null))
                        oNucSecurity = new Nucleus_GateWay.cSecurity(ref oTools);

                    //call Document Security methodand return the enumSecurityAccess
                    // if Access right is other than 'Grant (Full Access)', then rise an message - 17211 and don't add the reference.
                    
                    eReturnData = oNucSecurity.CheckSecurity<Shared.NucleusEnumerators.Document.Security>(iSourceDocID
                                                                                                          , Shared.NucleusEnumerators.Nucleus_Objects.Document
                                                                                                          , Shared.NucleusEnumerators.Document.Security.AddDocumentReference
                                                                                                          , oTools.LoginName
                                                                                                          , ref enumSecurityAccess
                                                                                                          , ref sErr);
                    // A source is allowed only when the check call itself succeeds and the access
                    // level is anything but Forbidden; a failed call is treated the same as a
                    // denial.
                    if (eReturnData != Shared.NucleusEnumerators.ReturnCode_Nucleus.Succeed
                        || enumSecurityAccess == Shared.NucleusEnumerators.SecurityAccess.Forbidden)
                        iCnt = 0;
                    else
                        iCnt = 1;

                    // Denied rows get a summary entry with message M_17211 and no referred
                    // document number, and the HAS_ERROR flag keeps them out of every later
                    // linking loop.
                    if (iCnt != 1)
                    {
                        oRow = oDs.Tables[0].NewRow();
                        oRow["S_DOC_NO"] = oDsDocSlcted.Tables[0].Rows[icount]["DOC_NO"];
                        oRow["ERROR"] = WMsg.MsgManager.GetMessage("M_17211");
                        oDs.Tables[0].Rows.Add(oRow);

                        oDsDocSlcted.Tables[0].Rows[icount]["HAS_ERROR"] = 1;
                    }
                    else
                    {
                        oDsDocSlcted.Tables[0].Rows[icount]["HAS_ERROR"] = 0;
                    }
                }

                // for alternative genealogy 
                oDsDocSlcted.AcceptChanges();

                oDs.AcceptChanges();

                // An empty key means no default genealogy was settled; it then leaves DocGenKey
                // unset on the add-document dialog, and Existing mode receives whatever
                // oTools.ConvertToInt returns for it.
                sTempGenoKey = string.Empty;

                if (sDocIDs.Length > 0)
                {
                    // The query maps each selected document's GENO_KEY through
                    // DP_LEVEL_DOC_DEFAULT_GENO_KEY to its default key and returns that key with
                    // the CORR_SOURCE of the matching DP_LEVEL_DOC row, with missing values as 0.
                    // DISTINCT applies to the pair, so one key with two CORR_SOURCE values yields
                    // two rows.
                    aIDs[0] = string.Format(@"*,SELECT DISTINCT ISNULL(DPDG.DEF_GENO_KEY,0) AS DEF_GENO_KEY,ISNULL(DP.CORR_SOURCE,0) CORR_SOURCE  FROM DP_LEVEL_DOC DP
                                INNER JOIN DP_LEVEL_DOC_DEFAULT_GENO_KEY DPDG ON DPDG.DEF_GENO_KEY = DP.GENO_KEY
                                INNER JOIN DOC_INFO DI ON DI.GENO_KEY=DPDG.GENO_KEY WHERE IDOC_ID in ({0})
                                ", sDocIDs);

                    // On a -1 result the genealogy step is skipped and sTempGenoKey stays empty;
                    // which branch runs later depends on what GetData left in oDsGenealogy.
                    iReturn = oTools.GetData(oTools.Native, aIDs, ref oDsGenealogy, ref sErr);
                    if (iReturn != -1)
                    {
                        // A single row settles the key without asking the user, but a key of 0 is
                        // ignored and leaves sTempGenoKey empty.
                        if (oDsGenealogy != null && oDsGenealogy.Tables.Count > 0 && oDsGenealogy.Tables[0].Rows.Count == 1)
                        {
                            if (oTools.ConvertToInt(oDsGenealogy.Tables[0].Rows[0]["DEF_GENO_KEY"].ToString()) > 0)
                            {
                                sTempGenoKey = oDsGenealogy.Tables[0].Rows[0]["DEF_GENO_KEY"].ToString();
                            }
                        }
                        else if (oDsGenealogy != null && oDsGenealogy.Tables.Count > 0 && oDsGenealogy.Tables[0].Rows.Count > 1)
                        {
                            // Bulk creation skips the choice, so sTempGenoKey stays empty in
                            // NewMultiple mode; the other modes ask the user to pick.
                            if (eReferenceType != ReferenceAddType.NewMultiple)
                            {
                                // Field<int> reads DEF_GENO_KEY as Int32; for example keys 4 and 7
                                // give "4,7", which is passed to frmSelectGenealogy.
                                sTempGenoKey = string.Join(",",
                                                    oDsGenealogy.Tables[0].AsEnumerable()
                                                    .Select(r => r.Field<int>("DEF_GENO_KEY")));

                                Search.frmSelectGenealogy frmGenealogy = new Search.frmSelectGenealogy(ref oTools, sTempGenoKey);
                                frmGenealogy.BringToFront();
                                frmGenealogy.StartPosition = FormStartPosition.CenterScreen;
                                frmGenealogy.ShowDialog();
                                // sGenoKey is read after the modal dialog closes; an empty value
                                // ends the whole method with 1, so nothing is linked and no
                                // summary is shown.
                                sTempGenoKey = frmGenealogy.sGenoKey;
                                if (sTempGenoKey == string.Empty)
                                    return 1;
                            }
                        }
                    }
                }

                // At this point oDs holds only security denials, so equal counts mean every
                // selected source was denied and all linking is skipped; for example 3 selected
                // rows with 3 denials sets bReturnVal.
                if (oDs.Tables[0].Rows.Count == oDsDocSlcted.Tables[0].Rows.Count)
                {
                    bReturnVal = true;
                }

                if (!bReturnVal)
                {
                    // New mode: the dialog is given oDsData through ODsRef, and the rows it holds
                    // after the dialog closes are used as the reference documents.
                    if (eReferenceType == ReferenceAddType.New)
                    {
                        // The linking loop reads IDOC_ID, DOC_NO and FILE_ID from these rows;
                        // IS_REPLICATION_NEEDED defaults to 1 for any row added without a value.
                        oDsData = new DataSet();
                        oDsData.Tables.Add();
                        oDsData.Tables[0].Columns.Add("IDOC_ID", typeof(System.Int32));
                        oDsData.Tables[0].Columns.Add("DOC_NO");
                        oDsData.Tables[0].Columns.Add("DESCRIPTION");
                        oDsData.Tables[0].Columns.Add("REVISION_NO", typeof(System.Int32));
                        oDsData.Tables[0].Columns.Add("REV_NO_VALUE");
                        oDsData.Tables[0].Columns.Add("SHEET_NO");
                        oDsData.Tables[0].Columns.Add("FILE_ID", typeof(System.Int32));
                        oDsData.Tables[0].Columns.Add("LAST_EDITED_BY");
                        oDsData.Tables[0].Columns.Add("LAST_EDITED_ON");
                        oDsData.Tables[0].Columns.Add("IS_REPLICATION_NEEDED", typeof(System.Int32));
                        oDsData.Tables[0].Columns["IS_REPLICATION_NEEDED"].DefaultValue = 1;

                        if (oDsGenealogy != null && oDsGenealogy.Tables.Count > 0 && oDsGenealogy.Tables[0].Rows.Count > 0)
                        {
                            oDrSel = null;
                            // Keeps the rows of the settled key whose CORR_SOURCE is 0. A match
                            // opens frmAddDocument, while a key whose rows all have a nonzero
                            // CORR_SOURCE goes to ShowCorrespondence instead.
                            oDrSel = oDsGenealogy.Tables[0].Select("CORR_SOURCE = 0 AND DEF_GENO_KEY = '" + sTempGenoKey + "'");

                            if (oDrSel != null && oDrSel.Length > 0)
                            {
                                frmAddDocument oFrmAddDoc = new frmAddDocument(ref oTools);
                                oFrmAddDoc.CallingFromDocDetails = 1;
                                oFrmAddDoc.ParentDocNumber = sLastDocNo;
                                oFrmAddDoc.ODsRef = oDsData;
                                oFrmAddDoc.CallingFromWorksspace = 1;
                                // DocGenKey is set only when a genealogy key was settled above;
                                // otherwise it is left unset here.
                                if (sTempGenoKey.Trim().Length > 0)
                                    oFrmAddDoc.DocGenKey = oTools.ConvertToInt(sTempGenoKey);
                                oFrmAddDoc.BringToFront();
                                oFrmAddDoc.ShowDialog();
                            }
                            else if (oDrSel != null && oDrSel.Length == 0)
                            {
                                // iLevelField carries the settled genealogy key, or 0 when none
                                // was settled.
                                int iLevelField = 0;
                                if (sTempGenoKey.Trim().Length > 0)
                                    iLevelField = oTools.ConvertToInt(sTempGenoKey);

                                int iMaxLevel = -1;
                                // The same oDsData is passed, so rows present in it after this
                                // call are linked the same way as rows from frmAddDocument.
                                oTools.oIShowObj.ShowCorrespondence(oDsData, iLevelField, ref iMaxLevel);
                            }
                        }
                        else if (oDsGenealogy != null && oDsGenealogy.Tables.Count > 0 && oDsGenealogy.Tables[0].Rows.Count == 0)
                        {
                            // A genealogy table with no rows means no default genealogy applies;
                            // sTempGenoKey is necessarily empty here, so DocGenKey is not set.
                            frmAddDocument oFrmAddDoc = new frmAddDocument(ref oTools);
                            oFrmAddDoc.CallingFromDocDetails = 1;
                            oFrmAddDoc.ParentDocNumber = sLastDocNo;
                            oFrmAddDoc.ODsRef = oDsData;
                            oFrmAddDoc.CallingFromWorksspace = 1;
                            if (sTempGenoKey.Trim().Length > 0)
                                oFrmAddDoc.DocGenKey = oTools.ConvertToInt(sTempGenoKey);
                            oFrmAddDoc.BringToFront();
                            oFrmAddDoc.ShowDialog();
                        }

                        // Only rows present in oDsData after the dialog closes are linked; closing
                        // it with none makes the method return -1.
                        if (oDsData != null && oDsData.Tables.Count > 0 && oDsData.Tables[0].Rows.Count > 0)
                        {
                            // Each permitted source is linked to each reference; for example 2
                            // permitted sources and 3 references make 6 LinkDocument calls, and
                            // every failure adds one summary row naming both documents.
                            for (int iDocCount = 0; iDocCount < oDsDocSlcted.Tables[0].Rows.Count; iDocCount++)
                            {
                                iSourceDocID = -1;

                                // HAS_ERROR is compared as the text "0", which matches the Int32
                                // value 0 written by the security loop.
                                if (oDsDocSlcted.Tables[0].Rows[iDocCount]["HAS_ERROR"].ToString().Equals("0"))
                                {
                                    int.TryParse(oDsDocSlcted.Tables[0].Rows[iDocCount]["IDOC_ID"].ToString(), out iSourceDocID);

                                    for (int iRefCount = 0; iRefCount < oDsData.Tables[0].Rows.Count; iRefCount++)
                                    {
                                        iReferenceDocID = -1;
                                        bNeedToShow = false;
                                        // An unparsable IDOC_ID becomes 0 through int.TryParse and
                                        // is still passed to LinkDocument.
                                        int.TryParse(oDsData.Tables[0].Rows[iRefCount]["IDOC_ID"].ToString(), out iReferenceDocID);
                                        iReturn = -1;
                                        iReturn = LinkDocument(iSourceDocID, iReferenceDocID, ref sErr);
                                        // A call is recorded as failed only when it returns
                                        // something other than 1 and sErr is non-empty; a non-1
                                        // result with an empty sErr takes the success branch and
                                        // raises the replication request.
                                        if (iReturn != 1 && sErr.Length > 0)
                                        {
                                            oRow = oDs.Tables[0].NewRow();
                                            oRow["S_DOC_NO"] = oDsDocSlcted.Tables[0].Rows[iDocCount]["DOC_NO"];
                                            oRow["R_DOC_NO"] = oDsData.Tables[0].Rows[iRefCount]["DOC_NO"];
                                            oRow["ERROR"] = sErr;
                                            oDs.Tables[0].Rows.Add(oRow);
                                        }
                                        else
                                        {
                                            bNeedToShow = true;
                                        }
                                        // The replication request is best-effort: a -1 result is
                                        // turned into an exception that is only written to the
                                        // error log, so it adds no summary row and does not stop
                                        // the loop.
                                        try
                                        {
                                            if (bNeedToShow)
                                            {
                                                oFileManager = new FileManager.FileManager(ref oTools);
                                                // The source document ID goes in as iGenKey and
                                                // FILE_ID comes from the reference row; a FILE_ID
                                                // that does not parse becomes 0.
                                                iGenKey = iSourceDocID;
                                                int.TryParse(oDsData.Tables[0].Rows[iRefCount]["FILE_ID"].ToString(), out iRefDocFileID);
                                                iReturn = oFileManager.CheckAndRaiseReplicationRequest(iGenKey, iRefDocFileID, true, false, string.Empty, -1, ref sErr);
                                                if (iReturn == -1)
                                                    throw new Exception(sErr);
                                            }
                                        }
                                        catch (Exception err)
                                        {
                                            // Errors from the logging call are swallowed so the
                                            // remaining references are still processed.
                                            try
                                            {
                                                oTools.ErrorLog(err.Message.ToString(), err.Message.ToString(), "Raising the ReplicationRequest for adding refence document", "DocumentTools", "Document");
                                            }
                                            catch
                                            { }
                                        }
                                    }
                                }
                                // These run once per selected source row after its references are
                                // handled, whether or not that row was permitted.
                                oDs.AcceptChanges();
                                oDsDocSlcted.Tables[0].DefaultView.RowFilter = "";
                                oDsDocSlcted.AcceptChanges();
                            }
                        }
                        else
                        {
                            // Having no reference documents to link counts as a failure; the
                            // finally block still runs and resets the cursor.
                            iReturn = -1;
                            return iReturn;
                        }
                    }
                    else if (eReferenceType == ReferenceAddType.NewMultiple)
                    {
                        // NewMultiple mode uses frmBulkDocumentHandling, passes no genealogy key
                        // and has no correspondence branch; REVISION_NO is added without a type
                        // here, so it holds strings.
                        oDsData = new DataSet();
                        oDsData.Tables.Add();
                        oDsData.Tables[0].Columns.Add("IDOC_ID", typeof(System.Int32));
                        oDsData.Tables[0].Columns.Add("DOC_NO");
                        oDsData.Tables[0].Columns.Add("DESCRIPTION");
                        oDsData.Tables[0].Columns.Add("REVISION_NO");
                        oDsData.Tables[0].Columns.Add("REV_NO_VALUE");
                        oDsData.Tables[0].Columns.Add("SHEET_NO");
                        oDsData.Tables[0].Columns.Add("FILE_ID", typeof(System.Int32));
                        oDsData.Tables[0].Columns.Add("LAST_EDITED_BY");
                        oDsData.Tables[0].Columns.Add("LAST_EDITED_ON");
                        oDsData.Tables[0].Columns.Add("IS_REPLICATION_NEEDED", typeof(System.Int32));
                        oDsData.Tables[0].Columns["IS_REPLICATION_NEEDED"].DefaultValue = 1;

                        // The bulk form gets oDsData through ODsRef, and the rows present after
                        // ShowDialog returns become the references; the loop below repeats the
                        // New-mode linking and replication logic.
                        frmBulkDocumentHandling oFrmBulkDocumentHandling = new frmBulkDocumentHandling(ref oTools);
                        oFrmBulkDocumentHandling.CallingFromWorksspace = 1;
                        oFrmBulkDocumentHandling.ODsRef = oDsData;
                        oFrmBulkDocumentHandling.BringToFront();
                        oFrmBulkDocumentHandling.ParentDocNumber = sLastDocNo;
                        oFrmBulkDocumentHandling.ShowDialog();

                        if (oDsData != null && oDsData.Tables.Count > 0 && oDsData.Tables[0].Rows.Count > 0)
                        {
                            for (int iDocCount = 0; iDocCount < oDsDocSlcted.Tables[0].Rows.Count; iDocCount++)
                            {
                                iSourceDocID = -1;

                                if (oDsDocSlcted.Tables[0].Rows[iDocCount]["HAS_ERROR"].ToString().Equals("0"))
                                {
                                    int.TryParse(oDsDocSlcted.Tables[0].Rows[iDocCount]["IDOC_ID"].ToString(), out iSourceDocID);

                                    for (int iRefCount = 0; iRefCount < oDsData.Tables[0].Rows.Count; iRefCount++)
                                    {
                                        iReferenceDocID = -1;
                                        bNeedToShow = false;
                                        int.TryParse(oDsData.Tables[0].Rows[iRefCount]["IDOC_ID"].ToString(), out iReferenceDocID);
                                        iReturn = -1;
                                        iReturn = LinkDocument(iSourceDocID, iReferenceDocID, ref sErr);
                                        if (iReturn != 1 && sErr.Length > 0)
                                        {
                                            oRow = oDs.Tables[0].NewRow();
                                            oRow["S_DOC_NO"] = oDsDocSlcted.Tables[0].Rows[iDocCount]["DOC_NO"];
                                            oRow["R_DOC_NO"] = oDsData.Tables[0].Rows[iRefCount]["DOC_NO"];
                                            oRow["ERROR"] = sErr;
                                            oDs.Tables[0].Rows.Add(oRow);
                                        }
                                        else
                                        {
                                            bNeedToShow = true;
                                        }
                                        try
                                        {
                                            if (bNeedToShow)
                                            {
                                                oFileManager = new FileManager.FileManager(ref oTools);
                                                iGenKey = iSourceDocID;
                                                int.TryParse(oDsData.Tables[0].Rows[iRefCount]["FILE_ID"].ToString(), out iRefDocFileID);
                                                iReturn = oFileManager.CheckAndRaiseReplicationRequest(iGenKey, iRefDocFileID, true, false, string.Empty, -1, ref sErr);
                                                if (iReturn == -1)
                                                    throw new Exception(sErr);
                                            }
                                        }
                                        catch (Exception err)
                                        {
                                            try
                                            {
                                                oTools.ErrorLog(err.Message.ToString(), err.Message.ToString(), "Raising the ReplicationRequest for adding refence document", "DocumentTools", "Document");
                                            }
                                            catch
                                            { }
                                        }
                                    }
                                }
                                oDs.AcceptChanges();
                                oDsDocSlcted.Tables[0].DefaultView.RowFilter = "";
                                oDsDocSlcted.AcceptChanges();
                            }
                        }
                        else
                        {
                            iReturn = -1;
                            return iReturn;
                        }
                    }
                    else if (eReferenceType == ReferenceAddType.Existing)
                    {
                        // Existing mode loads the references with Get_Documents using the
                        // converted genealogy key; any result other than 1 throws, so the method
                        // returns -1 with that sErr.
                        oDsData = new DataSet();
                        iReturn = Get_Documents(ref oDsData, true, false, ref sErr, oTools.ConvertToInt(sTempGenoKey));
                        if (iReturn != 1)
                            throw new Exception(sErr);

                        if (oDsData != null && oDsData.Tables.Count > 0 && oDsData.Tables[0].Rows.Count > 0)
                        {
                            // Like the New paths, this loop skips rows whose HAS_ERROR is not "0".
                            // No replication request is raised here.
                            for (int iDocCount = 0; iDocCount < oDsDocSlcted.Tables[0].Rows.Count; iDocCount++)
                            {
                                iSourceDocID = -1;
                                if (!oDsDocSlcted.Tables[0].Rows[iDocCount]["HAS_ERROR"].ToString().Equals("0"))
                                    continue;
                                int.TryParse(oDsDocSlcted.Tables[0].Rows[iDocCount]["IDOC_ID"].ToString(), out iSourceDocID);

                                for (int iRefCount = 0; iRefCount < oDsData.Tables[0].Rows.Count; iRefCount++)
                                {
                                    iReferenceDocID = -1;
                                    bNeedToShow = false;
                                    int.TryParse(oDsData.Tables[0].Rows[iRefCount]["IDOC_ID"].ToString(), out iReferenceDocID);
                                    iReturn = -1;
                                    iReturn = LinkDocument(iSourceDocID, iReferenceDocID, ref sErr);
                                    if (iReturn != 1 && sErr.Length > 0)
                                    {
                                        oRow = oDs.Tables[0].NewRow();
                                        oRow["S_DOC_NO"] = oDsDocSlcted.Tables[0].Rows[iDocCount]["DOC_NO"];
                                        oRow["R_DOC_NO"] = oDsData.Tables[0].Rows[iRefCount]["DOC_NO"];
                                        oRow["ERROR"] = sErr;
                                        oDs.Tables[0].Rows.Add(oRow);
                                    }
                                    else
                                    {
                                        bNeedToShow = true;
                                    }
                                }
                            }
                            // Unlike the New paths, changes are accepted once after all sources
                            // are processed rather than once per source row.
                            oDs.AcceptChanges();
                            oDsDocSlcted.Tables[0].DefaultView.RowFilter = "";
                            oDsDocSlcted.AcceptChanges();
                        }
                        else
                        {
                            iReturn = -1;
                            return iReturn;
                        }
                    }
                    // Set only when linking ran; when every source was denied this line is not
                    // reached and M_17215 is used instead.
                    sMessage = WMsg.MsgManager.GetMessage("M_17213");
                }

                // Any row in oDs, whether a denial or a link failure, leads to the detail form;
                // only a run with no failures reaches the success notice in the else branch.
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    if (bReturnVal)
                    {
                        // When every source was denied, each row is a denial with R_DOC_NO unset,
                        // so that column is dropped before display.
                        oDs.Tables[0].Columns.Remove("R_DOC_NO");
                        oDs.Tables[0].Columns["S_DOC_NO"].ColumnName = "Source Document Number";
                        sMessage = WMsg.MsgManager.GetMessage("M_17215");
                    }
                    else
                    {
                        // Renaming through oDs.Tables[0] and through oTbl changes the same table;
                        // the new names are what the detail form receives.
                        oDs.Tables[0].Columns["S_DOC_NO"].ColumnName = "Source Document Number";
                        oTbl.Columns["R_DOC_NO"].ColumnName = "Referred Document Number";
                    }
                    oTbl.Columns["ERROR"].ColumnName = "Comments";

                    oDs.AcceptChanges();
                    // The cursor is reset before the modal form opens, so the user is not left
                    // with the wait cursor while it is shown.
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                    oFrmMsgDtl = new Utilities.frmMessageDetails(System.Windows.Forms.MessageBoxIcon.Exclamation, ref oTools);
                    oFrmMsgDtl.UIFrom = "BulkDocAddBulkReference";
                    oFrmMsgDtl.oDsDetails = oDs;
                    oFrmMsgDtl.NoChoice = true;
                    oFrmMsgDtl.sShowMessage = sMessage;
                    oFrmMsgDtl.ShowDialog();
                }
                else
                {
                    int iType = -1;
                    string sValue = string.Empty;
                    DataSet oDS = new DataSet();
                    // The success notice depends on a cached setting stored under cache type 56,
                    // item type 1 and item ID "Document Workspace Add Reference"; the same three
                    // values are written back below.
                    iMailSettings = 0;
                    iSource = 56;
                    iType = 1;
                    sValue = "Document Workspace Add Reference";
                    eReturnData = oUtils.GetCacheDetails(ref oDS, iSource, iType, sValue, ref sErr);
                    if (eReturnData == Shared.NucleusEnumerators.ReturnCode_Nucleus.Succeed)
                    {
                        if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                        {
                            sCacheValue = oDS.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
                            // CACHE_VALUE is parsed as a MessageSetting name or number; a value
                            // Enum.Parse cannot read throws, and the outer catch then returns -1
                            // even though the references were already linked.
                            iMailSettings = (int)Enum.Parse(typeof(Shared.NucleusEnumerators.Utilities.MessageSetting), sCacheValue);
                        }
                        else
                        {
                            iMailSettings = 0;
                        }
                    }
                    else
                    {
                        iMailSettings = 0;
                    }

                    // Values 0 and 2 show the notice; any other parsed value suppresses it and
                    // leaves the cache untouched.
                    if (iMailSettings == 0 || iMailSettings == 2)
                    {
                        frmCustomMessageBox oFormMessageBox = null;
                        oFormMessageBox = new frmCustomMessageBox(WMsg.MsgManager.GetMessage("M_3117").ToString(), oTools.ApplicationName.ToString());
                        oFormMessageBox.ShowDialog();
                        // The checkbox result decides what is saved: ticked stores
                        // DontShowNessageAgain, unticked stores ShowMessage.
                        if (oFormMessageBox.bDontShow)
                        {
                            iMailSettings = 1;
                        }
                        if (!oFormMessageBox.bDontShow)
                        {
                            iMailSettings = 0;
                        }

                        DataSet oDsCache = new DataSet();
                        DataRow row = null;
                        // A failure here is shown to the user, and execution then continues to the
                        // INPUT_MAIN table of oDsCache.
                        if ((int)oUtils.GetSchemaCreateCache(ref oDsCache, ref sErr) == -1)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        // PROCESS_ID is set to 1, and the cache type, item type and item ID match
                        // the values used in the lookup above.
                        row = oDsCache.Tables["INPUT_MAIN"].NewRow();
                        row["PROCESS_ID"] = 1;
                        row["CACHE_TYPE"] = 56;
                        row["CACHE_ITEM_TYPE"] = 1;
                        row["CACHE_ITEM_ID"] = "Document Workspace Add Reference";
                        if (iMailSettings == 1)
                        {
                            row["CACHE_VALUE"] = Shared.NucleusEnumerators.Utilities.MessageSetting.DontShowNessageAgain;
                        }
                        else
                        {
                            row["CACHE_VALUE"] = Shared.NucleusEnumerators.Utilities.MessageSetting.ShowMessage;
                        }

                        oDsCache.Tables["INPUT_MAIN"].Rows.Add(row);
                        oDsCache.AcceptChanges();
                        if (oDsCache.Tables["INPUT_MAIN"].Rows.Count > 0)
                        {
                            // A failed save only produces a warning; the method still returns 1.
                            if (oUtils.CreateCache(ref oDsCache, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Succeed)
                            {
                                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1596"), 700027, true) + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }
                }
                // Reached after every path that did not return early, including runs where some
                // links failed; those failures are reported through the detail form, not through
                // the return value.
                iReturn = 1;
            }
            catch (Exception err)
            {
                sErr = err.Message;
                iReturn = -1;
            }
            finally
            {
                // Setting oDsDocSlcted to null only drops this method's local reference; the
                // caller's DataSet, with its HAS_ERROR column and flags, is unaffected.
                oDsData = null;
                oDsDocSlcted = null;
                oFrmMsgDtl = null;
                oFileManager = null;
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            return iReturn;
        }
        #endregion Add Reference

        #region GetCustomPropertyDocument

        /// <summary>
        /// To Get Custom property structure associated with document
        /// </summary>
        /// <param name="oDsCustomChar"></param>
        /// <returns></returns>
        public int GetCustomPropertyDocument(ref DataSet oDsCustomChar, ref string rsErr)
        {
            string[] Commands = new string[4];
            string sError = string.Empty;
            Shared.NucleusEnumerators.ReturnCode_Nucleus returnCode;
            Nucleus_GateWay.cCustomProperties objCustom = null;
            try
            {
                // oDsCustomChar is replaced with a new DataSet before the call, so the caller
                // loses its earlier DataSet even when the call fails.
                oDsCustomChar = new DataSet();
                objCustom = new Nucleus_GateWay.cCustomProperties(ref oTools);
                // The structure is requested for the Document object type with -1 as the object
                // ID; a non-success code becomes an exception whose message goes to rsErr, and -1
                // is returned.
                returnCode = objCustom.GetCustomPropertyStructure((int)Shared.NucleusEnumerators.Nucleus_Objects.Document, -1, ref oDsCustomChar, ref sError);
                if (returnCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.Succeed)
                    throw new Exception(sError);

                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
                objCustom = null;
                Commands = null;
            }
        }
        #endregion GetCustomPropertyDocument

        #region GetCustomPropertyWbs

        /// <summary>
        /// GetCustomPropertyWbs
        /// </summary>
        /// <param name="iWbsID"></param>
        /// <param name="oDsCustomChar"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public int GetCustomPropertyWbs(int iWbsID, ref DataSet oDsCustomChar, ref string rsErr)
        {
            string sError = string.Empty;
            Nucleus_GateWay.cCustomProperties objCustomProp = null;
            try
            {
                // The caller's DataSet reference is replaced up front, so on failure it holds this
                // new set rather than the old one.
                oDsCustomChar = new DataSet();

                objCustomProp = new Nucleus_GateWay.cCustomProperties(ref oTools);

                // Same pattern as GetCustomPropertyDocument, but for the Workspace object type and
                // the given iWbsID; the gateway's error text reaches the caller through rsErr.
                if (objCustomProp.GetCustomPropertyStructure((int)Shared.NucleusEnumerators.Nucleus_Objects.Workspace, iWbsID, ref oDsCustomChar, ref sError) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Succeed)
                    throw new Exception(sError);

                return 1;
            }
            catch (Exception err)
            {
                rsErr = err.Message;
                return -1;
            }
            finally
            {
                objCustomProp = null;
            }
        }

        #endregion GetCustomPropertyWbs

        #region IsMandatoryCustomPropertyBlank

        /// <summary>
        /// IsMandatoryCustomPropertyBlank
        /// </summary>
        /// <param name="viDocID "></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        public bool IsMandatoryCustomPropertyBlank(int viDocID, ref string rsErr)
        {
            bool bReturnstatus = false;

            string[] Commands = new string[1];
            System.Data.DataSet oDsResult = new System.Data.DataSet();
            int iCount = 0;

            try
            {
                // The count covers definitions only: it links the document's GENO_KEY to classes
                // joined with OBJ_TYPE 0. It keeps mandatory characteristics of classes whose
                // INHERIT_ON_REVISE is 0, and requires a DP_LEVEL_DOC row for that key with
                // INC_REV_NO_ON_REPLACE 1 or 2. No property values are read.
                Commands[0] = string.Format(@"*,
                    SELECT	COUNT(1) AS CNT
                    FROM	DOC_INFO DI 
                    INNER	JOIN CUSTOM_OBJ_TYPE_CLASS_LINK TCL ON DI.GENO_KEY = TCL.OBJ_TYPE_ID
		                    AND TCL.OBJ_TYPE = 0
                    INNER	JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON TCL.CLASS_ID = CCM.CLASS_ID
		                    AND CCM.IS_MANDATORY = 1
                    INNER	JOIN CUSTOM_CLASS_MSTR CM ON TCL.CLASS_ID = CM.CLASS_ID
		                    AND CM.INHERIT_ON_REVISE = 0
                    INNER	JOIN DP_LEVEL_DOC DP ON TCL.OBJ_TYPE_ID = DP.GENO_KEY
		                    AND DP.INC_REV_NO_ON_REPLACE in (1,2)
                    WHERE	DI.IDOC_ID = {0}", viDocID.ToString());

                //INC_REV_NO_ON_REPLACE IS USED TO HANDLE DOCUMENT REVISION . EXCLUDE REPLACE => 0 ,SIMPLE REV =>1 and ADVANCED REV =>2

                if (oTools.GetData(oTools.Native, Commands, ref oDsResult, ref rsErr) != -1)
                {
                    // If GetData returns -1 or yields no row, the result stays false, the same
                    // answer as a count of 0, with rsErr as GetData left it.
                    if (oDsResult != null && oDsResult.Tables.Count > 0 && oDsResult.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDsResult.Tables[0].Rows[0]["CNT"].ToString(), out iCount);
                        // Any positive count, for example 2 matching characteristics, gives true.
                        if (iCount > 0)
                            bReturnstatus = true;
                    }
                }
                return bReturnstatus;
            }
            catch (Exception err)
            {
                // False is also the result after an exception; only rsErr and the error log tell
                // this apart from a count of 0.
                rsErr = err.Message;
                try
                {
                    // Errors from the logging call are swallowed so the method still returns
                    // false.
                    oTools.ErrorLog(err.ToString(), err.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
                return false;
            }

        }

        #endregion IsMandatoryCustomPropertyBlank

        #endregion 3)Methods
    }
}
