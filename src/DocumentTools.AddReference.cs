/*
 * Lets a user attach reference documents to the selected documents or to the document behind a
 * workflow task, either by creating new documents through an add-document or correspondence form
 * or by picking existing ones. AddReference first resolves the source document ID. It then narrows
 * the genealogy through a default-key query and an optional selection form, and checks view and
 * add-link rights. Next it calls LinkDocument once for each pair of good source row and chosen
 * document and, for newly created documents, raises file replication requests.
 * AddReferenceForCorres runs a similar front half, gated by workflow accessibility, but only hands
 * the chosen documents back through oDsRef without linking them. Both methods add a HAS_ERROR
 * column to the caller's first table and return 1 for finished, cancelled or refused runs, and -1
 * with sErr set when an exception is caught.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Linq;

using Shared;
using Workflow;
namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region Add Reference
        /// <summary>
        /// To add reference .
        /// </summary>
        /// <param name="oDsDocSlcted">Selected DataSet Value .</param>
        /// <param name="bReferenceAdded">Bool value .</param>
        /// <param name="sErr">String ,Returns any error occured .</param>
        /// <returns>Integer type.return as 1 if successfully completed .</returns>
        public Int32 AddReference(DataSet oDsDocSlcted, ReferenceAddType eReferenceType, ref bool bReferenceAdded, ref string sErr)
        {
            // Several locals are reused across stages: oDs holds the genealogy query result and is
            // read again later to pick which creation form opens, and iRet's last value decides
            // whether a reference counts as added.
            string[] sSQLCommand = null;
            string[] sMS = null;
            string[] sTS = null;
            Int32 iIsWindows = -1, iRet = -1, iDocID = -1, iSourceDocID = -1;
            int iLinkDocID = -1, iTrsID = -1, iFileId = -1;
            DataSet OdsSelectedDocs = null;
            bool bDocAdded = false, isRemoteFile = false;
            Utilities.frmMessageDetails ofrmMsg = null;
            FileManager.FileManager oFilemanager = null;
            string sQuery = string.Empty;
            string sObjectType = string.Empty, sIDocIDs = string.Empty, sDocNo = string.Empty, sFilePath = string.Empty;
            DataSet oDsTaskObjects = new DataSet();
            Workflow.cWorkFlow ocWorkflow = new Workflow.cWorkFlow(ref oTools);
            int iIsDocumentEditable = 0;
            Nucleus_GateWay.cSecurity oSecurityDoc = null;
            string sDate = String.Empty;
            string sGenoKeyAdded = string.Empty;
            Shared.NucleusEnumerators.SecurityAccess currentRights = NucleusEnumerators.SecurityAccess.NONE;
            Search.CommomSearch oCommonSearch = new Search.CommomSearch(ref oTools);
            DataSet oDs = new DataSet();
            try
            {
                // An empty or missing selection is not an error: the method returns 1 without
                // touching the UI, so the return value alone does not tell it apart from a
                // completed run.
                if (oDsDocSlcted == null || oDsDocSlcted.Tables.Count < 1 || oDsDocSlcted.Tables[0].Rows.Count < 1) return 1;
                // The wait cursor set here is reset in the finally block, so it is restored on
                // every return path, including the early returns below.
                Cursor.Current = Cursors.WaitCursor;

                // Only the first selected row supplies OBJECT_TYPE, OBJECT_ID and FILE_PATH; later
                // rows matter only as link sources further down. A missing column leaves the
                // default (empty string or -1), and a non-numeric OBJECT_ID leaves iTrsID at 0
                // because TryParse writes 0 on failure.
                if (oDsDocSlcted.Tables[0].Columns.Contains("OBJECT_TYPE")) sObjectType = oDsDocSlcted.Tables[0].Rows[0]["OBJECT_TYPE"].ToString();
                if (oDsDocSlcted.Tables[0].Columns.Contains("OBJECT_ID")) int.TryParse(oDsDocSlcted.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iTrsID);
                if (oDsDocSlcted.Tables[0].Columns.Contains("FILE_PATH")) sFilePath = oDsDocSlcted.Tables[0].Rows[0]["FILE_PATH"].ToString();
                // For a task the source document is not in the selection itself and is looked up
                // among the task's WBS objects, using OBJECT_ID as the task ID.
                if (sObjectType == "TSK")
                {
                    // Two result sets come back in one call: table 0 holds the task's objects with
                    // LINK_TYPE 0 and OBJECT_TYPE 0, and table 1 holds every object of the task
                    // whatever its type.
                    sSQLCommand = new string[2];
                    sSQLCommand[0] = string.Format("*,SELECT OBJECT_ID FROM WBS_OBJECTS WHERE TASK_ID = {0} AND LINK_TYPE = 0 AND OBJECT_TYPE=0", iTrsID);
                    sSQLCommand[1] = string.Format("*,SELECT OBJECT_ID,OBJECT_TYPE,LINK_TYPE FROM WBS_OBJECTS WHERE TASK_ID = {0} ", iTrsID);
                    iRet = oTools.GetData(oTools.Native, sSQLCommand, ref oDsTaskObjects, ref sErr);
                    // Only table 0 is tested for rows. A task with no object matching the filtered
                    // query shows the message below and returns -1, even if table 1 has other
                    // objects.
                    if (iRet > 0 && oDsTaskObjects != null && oDsTaskObjects.Tables.Count > 0 && oDsTaskObjects.Tables[0].Rows.Count > 0)
                    {
                        // The choice rests on the count of all task objects, not just the filtered
                        // ones. For example, a task with one type-0 document and one other object
                        // has two rows in table 1, so the picker window opens instead of table 0's
                        // first row being taken.
                        if (oDsTaskObjects.Tables[1].Rows.Count > 1)
                        {
                            iDocID = GetDocIDFromMultipleWindow(iTrsID);
                            // A cancelled or failed pick gives an ID below 1 and ends the call
                            // with 1, before any security check.
                            if (iDocID < 1) return 1;
                            sIDocIDs = iDocID.ToString();
                        }
                        else
                        {
                            int.TryParse(oDsTaskObjects.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iDocID);
                            // sIDocIDs is filled on this single-object path as well as after a
                            // pick from the window, so the genealogy block below runs for both.
                            sIDocIDs = iDocID.ToString();
                        }
                        // DOC_NO is looked up only for the resolved task document; it later
                        // becomes the parent number passed to the add-document form.
                        sQuery = "SELECT DOC_NO FROM DOC_INFO WHERE IDOC_ID=" + iDocID.ToString();
                        oTools.GetFieldValue(sQuery, ref sDocNo, ref sErr);
                    }
                    else
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4632"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return -1;
                    }
                }
                else
                {
                    // Outside the task path the first row's IDOC_ID is the source, and OBJECT_ID
                    // is used when that is missing or not positive. For example, an empty IDOC_ID
                    // parses to 0, so with OBJECT_ID 57 iDocID becomes 57. If neither gives a
                    // positive value, iDocID stays below 1 and the checks below run with it.
                    if (oDsDocSlcted.Tables[0].Columns.Contains("IDOC_ID")) int.TryParse(oDsDocSlcted.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iDocID);
                    if (iDocID < 1 && iTrsID > 0)
                        iDocID = iTrsID;

                    sIDocIDs = iDocID.ToString();
                    try
                    {
                        // DOC_NO is optional; a missing column leaves sDocNo empty and any failure
                        // reading it is ignored.
                        if (oDsDocSlcted.Tables[0].Columns.Contains("DOC_NO")) sDocNo = oDsDocSlcted.Tables[0].Rows[0]["DOC_NO"].ToString();
                    }
                    catch { }
                }
                #region GenealogySecurity
                // By this point sIDocIDs holds the text of iDocID on both branches, even when that
                // is 0 or -1, so the genealogy query runs on every path that gets here.
                if (sIDocIDs != string.Empty && sIDocIDs.Length>0)
                {
                    sSQLCommand = new string[1];

                    // For the document's genealogy, lists each distinct default genealogy key from
                    // DP_LEVEL_DOC_DEFAULT_GENO_KEY together with the CORR_SOURCE flag of that
                    // key's DP_LEVEL_DOC row; ISNULL turns nulls into 0 in both columns.
                    sSQLCommand[0] = string.Format(@"*,SELECT DISTINCT ISNULL(DPDG.DEF_GENO_KEY,0) AS DEF_GENO_KEY,ISNULL(DP.CORR_SOURCE,0) CORR_SOURCE  FROM DP_LEVEL_DOC DP
                                INNER JOIN DP_LEVEL_DOC_DEFAULT_GENO_KEY DPDG ON DPDG.DEF_GENO_KEY = DP.GENO_KEY
                                INNER JOIN DOC_INFO DI ON DI.GENO_KEY=DPDG.GENO_KEY WHERE IDOC_ID in ({0})
                                ", sIDocIDs);
                    // A -1 from GetData skips the genealogy step silently: sGenoKeyAdded stays
                    // empty and the flow goes on to the add-link check.
                    iIsWindows = oTools.GetData(oTools.Native, sSQLCommand, ref oDs, ref sErr);
                    if (iIsWindows != -1)
                    {
                        if (oDs != null && oDs.Tables.Count > 0)
                        {
                            // With exactly one row, its key is taken only when positive, and no
                            // genealogy view check is made on this path. With zero rows
                            // sGenoKeyAdded stays empty.
                            if (oDs.Tables[0].Rows.Count == 1)
                            {
                                if (oDs.Tables[0].Rows[0]["DEF_GENO_KEY"] != DBNull.Value)
                                {
                                    if (oTools.ConvertToInt(oDs.Tables[0].Rows[0]["DEF_GENO_KEY"].ToString()) > 0)
                                    {
                                        sGenoKeyAdded = oDs.Tables[0].Rows[0]["DEF_GENO_KEY"].ToString();
                                    }
                                }
                            }
                            else if (oDs.Tables[0].Rows.Count > 1)
                            {
                                // Several default keys are joined into a list such as "4,9" and
                                // given to the selection form, whose sGenoKey property carries
                                // back the key the user chose.
                                sGenoKeyAdded = string.Join<int>(",", oDs.Tables[0].AsEnumerable().Select(r => r.Field<int>("DEF_GENO_KEY")));
                                Search.frmSelectGenealogy oFrmGenoKeyList = new Search.frmSelectGenealogy(ref oTools, sGenoKeyAdded);
                                oFrmGenoKeyList.BringToFront();
                                oFrmGenoKeyList.StartPosition = FormStartPosition.CenterScreen;
                                oFrmGenoKeyList.ShowDialog();
                                sGenoKeyAdded = oFrmGenoKeyList.sGenoKey;

                                        // An empty choice ends the call with 1 and no message.
                                        if (sGenoKeyAdded == String.Empty)
                                        {
                                            return 1;
                                        }
                                        else
                                        {
                                            // A non-empty choice is converted to an int and
                                            // checked for the View_DocumentDetails right on that
                                            // genealogy, using oSecurityDoc, which is created on
                                            // first use and shared with the add-link check below.
                                            int IDocGenoKey = 0;
                                            if (sGenoKeyAdded.Trim().Length > 0)
                                                IDocGenoKey = oTools.ConvertToInt(sGenoKeyAdded);
                                            #region GenealogySecurity
                                            if (oSecurityDoc == null)
                                                oSecurityDoc = new Nucleus_GateWay.cSecurity(ref oTools);
                                            // eSuccess is not declared in this method, so it is a
                                            // class member; the add-link check below overwrites
                                            // the same member.
                                            eSuccess = oSecurityDoc.CheckSecurity<NucleusEnumerators.Document.Security>(IDocGenoKey, NucleusEnumerators.Nucleus_Objects.Genealogy, NucleusEnumerators.Document.Security.View_DocumentDetails, oTools.LoginName, ref currentRights, ref sErr);
                                            // A missing view right stops the call. The security
                                            // check's message is shown when it returned one.
                                            if (eSuccess != NucleusEnumerators.ReturnCode_Nucleus.Success || currentRights == NucleusEnumerators.SecurityAccess.NONE)
                                            {
                                                if (sErr.Length > 0)
                                                {
                                                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                }
                                                return 1;
                                            }
                                            #endregion
                                        }
                            }
                        }

                    }
                }
                #endregion
                // The add-link right is checked on the source document whether or not a genealogy
                // was chosen; both a failed call and a NONE right count as not allowed.
                if (oSecurityDoc == null)
                    oSecurityDoc = new Nucleus_GateWay.cSecurity(ref oTools);
                eSuccess = oSecurityDoc.CheckSecurity<NucleusEnumerators.Document.Security>(iDocID, NucleusEnumerators.Nucleus_Objects.Document, NucleusEnumerators.Document.Security.AddLink, oTools.LoginName, ref currentRights, ref sErr);
                if (eSuccess != NucleusEnumerators.ReturnCode_Nucleus.Success || currentRights == NucleusEnumerators.SecurityAccess.NONE)
                {
                    iIsDocumentEditable = 0;
                }
                else
                {
                    iIsDocumentEditable = 1;
                }
                // A refusal shows a message and returns 1, not -1, so the caller sees a refused
                // run the same way as a finished one.
                if (iIsDocumentEditable != 1)
                {
                    MessageBox.Show("As per workflow settings, you are not allowed to add Reference Document in this workflow stage.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); 
                    return 1;
                }
                // HAS_ERROR is added to the caller's own table. A DataSet that already has this
                // column, such as one passed to this method before, makes Columns.Add throw
                // DuplicateNameException, and the call returns -1 through the catch.
                oDsDocSlcted.Tables[0].Columns.Add("HAS_ERROR", typeof(int));
                OdsSelectedDocs = new DataSet();

                // oDsError gathers one row per source document found missing (source number, empty
                // referred number, description) for the summary dialog near the end.
                DataSet oDsError = new DataSet();
                oDsError.Tables.Add("ERROR");
                oDsError.Tables["ERROR"].Columns.Add("Source Document Number");
                oDsError.Tables["ERROR"].Columns.Add("Referred Document Number");
                oDsError.Tables["ERROR"].Columns.Add("Error Description");

                sSQLCommand = new string[1];
                sMS = new string[1];
                sTS = new string[1];
                
                # region to check - Locked/Obsolete doc can not have reference document except OR mail
                // A failed server date lookup throws, so the call returns -1 with GetDate's
                // message before any form opens.
                iRet = oTools.GetDate(ref sDate, ref sErr);
                if (iRet != 1) throw new Exception(sErr);
                #endregion
                #region IfReference Type==New
                if (eReferenceType == ReferenceAddType.New)
                {
                    // Rows are walked from last to first. Each row gets HAS_ERROR 1 when
                    // IsDocumentExists reports isRemoteFile false, and 0 otherwise; a failing
                    // existence call aborts the whole method with -1.
                    for (int i = oDsDocSlcted.Tables[0].Rows.Count - 1; i >= 0; i--)
                    {
                        // The existence check is made for row i's own IDOC_ID when present,
                        // otherwise iDocID, and its result marks row i.
                        int iRowDocID = -1;
                        // Example: with iDocID 12 from a first row whose IDOC_ID is 12, a second
                        // row with an empty IDOC_ID parses to 0 and is also checked against 12.
                        if (oDsDocSlcted.Tables[0].Columns.Contains("IDOC_ID")) int.TryParse(oDsDocSlcted.Tables[0].Rows[i]["IDOC_ID"].ToString(), out iRowDocID);
                        if (iRowDocID < 1) iRowDocID = iDocID;
                        iRet = IsDocumentExists(iRowDocID, ref isRemoteFile, ref sErr);
                        if (iRet != 1) throw new System.Exception(sErr);
                        if (isRemoteFile == false)
                        {
                            // The error row reads DOC_NO straight from the row, so on this path
                            // the selection table needs a DOC_NO column; otherwise the indexer
                            // throws and the call returns -1.
                            oDsError.Tables["ERROR"].Rows.Add(oDsDocSlcted.Tables[0].Rows[i]["DOC_NO"].ToString(),
                                "", "Selected document seems to be deleted from 'WRENCH'.");
                            oDsDocSlcted.Tables[0].Rows[i]["HAS_ERROR"] = 1;
                        }
                        else oDsDocSlcted.Tables[0].Rows[i]["HAS_ERROR"] = 0;
                    }
                    #region Security For Genealogy
                    // CheckCurrentUserHaveaddpermissionInanyOfGenealogy must return 1. Any other
                    // result throws with its sErr, so the call returns -1 before a creation form
                    // opens.
                    iRet = CheckCurrentUserHaveaddpermissionInanyOfGenealogy(oTools.LoginName, false, ref sErr);
                    if (iRet != 1) throw new System.Exception(sErr);
                    #endregion

                    // This table is what the creation forms fill, through ODsRef or
                    // ShowCorrespondence. Its IDOC_ID and FILE_ID values are read back later for
                    // linking and replication.
                    OdsSelectedDocs.Tables.Add();
                    OdsSelectedDocs.Tables[0].Columns.Add("IDOC_ID", typeof(int));
                    OdsSelectedDocs.Tables[0].Columns.Add("DOC_NO");
                    OdsSelectedDocs.Tables[0].Columns.Add("DESCRIPTION");
                    OdsSelectedDocs.Tables[0].Columns.Add("REVISION_NO", typeof(int));
                    OdsSelectedDocs.Tables[0].Columns.Add("REV_NO_VALUE");
                    OdsSelectedDocs.Tables[0].Columns.Add("SHEET_NO");
                    OdsSelectedDocs.Tables[0].Columns.Add("FILE_ID", typeof(int));
                    OdsSelectedDocs.Tables[0].Columns.Add("LAST_EDITED_BY");
                    OdsSelectedDocs.Tables[0].Columns.Add("LAST_EDITED_ON");
                    OdsSelectedDocs.Tables[0].Columns.Add("IS_REPLICATION_NEEDED", typeof(int));
                    // Rows added without a value for IS_REPLICATION_NEEDED get 1 from this
                    // default, so they are replicated unless 0 is written.
                    OdsSelectedDocs.Tables[0].Columns["IS_REPLICATION_NEEDED"].DefaultValue=1;

                    DataRow[] oDs1 = null;
                    // oDs still holds the genealogy query result. If it has rows, the add-document
                    // form opens only when a row has CORR_SOURCE 0 and the chosen key; otherwise
                    // the correspondence view opens for that key. An empty result opens the
                    // add-document form with no genealogy key, and a DataSet with no tables opens
                    // nothing.
                    if(oDs !=null && oDs.Tables.Count>0 &&oDs.Tables[0].Rows.Count>0)
                    {
                        oDs1 = oDs.Tables[0].Select("CORR_SOURCE = 0 AND DEF_GENO_KEY = '"+ sGenoKeyAdded +"'");
                        if (oDs1 != null && oDs1.Length != 0)
                        {
                            // The form gets the parent number, the chosen genealogy when one is
                            // set, and FILE_PATH when present; the rows it leaves in
                            // OdsSelectedDocs are the ones linked below.
                            Document.frmAddDocument ofrmAdd = new Document.frmAddDocument(ref oTools);
                            ofrmAdd.CallingFromDocDetails = 1;
                            ofrmAdd.ParentDocNumber = sDocNo;
                            ofrmAdd.ODsRef = OdsSelectedDocs;
                            ofrmAdd.CallingFromWorksspace = 1;
                            if (sGenoKeyAdded.Trim().Length > 0)
                                ofrmAdd.DocGenKey = oTools.ConvertToInt(sGenoKeyAdded);
                            if (sFilePath.Trim().Length > 0)
                                ofrmAdd.FilePath = sFilePath;
                            ofrmAdd.BringToFront();
                            ofrmAdd.ShowDialog();
                        }
                        else if (oDs1 != null && oDs1.Length == 0)
                        {
                            // The correspondence view gets the same OdsSelectedDocs table and the
                            // chosen key, or 0 when none was chosen.
                            int igenokey = 0;
                            if (sGenoKeyAdded.Trim().Length > 0)
                                igenokey = oTools.ConvertToInt(sGenoKeyAdded);
                            int oRecordID = -1;
                            oTools.oIShowObj.ShowCorrespondence(OdsSelectedDocs, igenokey, ref oRecordID);
                        }
                    }
                    else if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count == 0)
                    {
                        Document.frmAddDocument ofrmAdd = new Document.frmAddDocument(ref oTools);
                        ofrmAdd.CallingFromDocDetails = 1;
                        ofrmAdd.ParentDocNumber = sDocNo;
                        ofrmAdd.ODsRef = OdsSelectedDocs;
                        ofrmAdd.CallingFromWorksspace = 1;
                        if (sGenoKeyAdded.Trim().Length > 0)
                            ofrmAdd.DocGenKey = oTools.ConvertToInt(sGenoKeyAdded);
                        if (sFilePath.Trim().Length > 0)
                            ofrmAdd.FilePath = sFilePath;
                        ofrmAdd.BringToFront();
                        ofrmAdd.ShowDialog();
                    }

                    // Every document now in OdsSelectedDocs is linked to every selection row still
                    // marked HAS_ERROR 0, so two new documents and three good rows make six
                    // LinkDocument calls. When the selection has an IDOC_ID column, each row's own
                    // value replaces iDocID as the source.
                    if (OdsSelectedDocs != null && OdsSelectedDocs.Tables.Count > 0 && OdsSelectedDocs.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < OdsSelectedDocs.Tables[0].Rows.Count; i++)
                        {
                            DataRow[] orows = oDsDocSlcted.Tables[0].Select(" HAS_ERROR = 0 ");

                            foreach (DataRow dr in orows)
                            {
                                iSourceDocID = iDocID;
                                int.TryParse(OdsSelectedDocs.Tables[0].Rows[i]["IDOC_ID"].ToString(), out iLinkDocID);
                                if (oDsDocSlcted.Tables[0].Columns.Contains("IDOC_ID")) int.TryParse(dr["IDOC_ID"].ToString(), out iSourceDocID);
                                iRet = LinkDocument(ref sErr, iSourceDocID, iLinkDocID);
                            }
                        }
                        // iRet here holds the result of the last LinkDocument call made in the
                        // loops above; LinkDocument shows its own messages for failures.
                        if (iRet == 1)
                        {
                            bDocAdded = true;
                            bReferenceAdded = true;
                        }
                    }
                }
                #endregion
                // Existing documents come from Get_Documents, filtered by the chosen genealogy
                // key, or 0 when none was chosen; a result other than 1 aborts with -1.
                if (eReferenceType == ReferenceAddType.Existing)
                {
                    int iGenoKey = 0;
                    if (sGenoKeyAdded.Trim().Length > 0) iGenoKey = oTools.ConvertToInt(sGenoKeyAdded);
                    iRet = Get_Documents(ref OdsSelectedDocs, true, false, ref sErr, iGenoKey);
                   
                    if (iRet != 1) throw new System.Exception(sErr);
                    if (OdsSelectedDocs != null && OdsSelectedDocs.Tables.Count > 0 && OdsSelectedDocs.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < OdsSelectedDocs.Tables[0].Rows.Count; i++)
                        {
                            // This filter treats a null HAS_ERROR as good. On this path the column
                            // is added but never filled, so every selection row is a link source,
                            // paired with each chosen document as in the New path.
                            DataRow[] orows = oDsDocSlcted.Tables[0].Select(" ISNULL(HAS_ERROR,0) <> 1 ");

                            foreach (DataRow dr in orows)
                            {
                                iSourceDocID = iDocID;
                                int.TryParse(OdsSelectedDocs.Tables[0].Rows[i]["IDOC_ID"].ToString(), out iLinkDocID);
                                if (oDsDocSlcted.Tables[0].Columns.Contains("IDOC_ID")) int.TryParse(dr["IDOC_ID"].ToString(), out iSourceDocID);
                                iRet = LinkDocument(ref sErr, iSourceDocID, iLinkDocID);
                            }
                        }
                        // Only bReferenceAdded is set here; bDocAdded stays false, so the error
                        // summary and replication below run only after the New path.
                        if (iRet == 1)
                        {
                            bReferenceAdded = true;
                        }
                    }
                }

                // The error summary comes after the links above were already made, so it reports
                // the missing sources and then governs only the replication step that follows.
                if (bDocAdded)
                {
                    if (oDsError.Tables["ERROR"].Rows.Count > 0)
                    {
                        Cursor.Current = Cursors.Default;
                        ofrmMsg = new Utilities.frmMessageDetails(MessageBoxIcon.Exclamation, ref oTools);
                        ofrmMsg.UIFrom = "MultipleDocAddReference";
                        ofrmMsg.oDsDetails = oDsError;
                        // When no row is good, the dialog offers no choice and the call ends with
                        // 1, skipping replication.
                        if (oDsDocSlcted.Tables[0].Select("HAS_ERROR = 0").Length == 0)
                        {
                            ofrmMsg.NoChoice = true;
                            ofrmMsg.sShowMessage = "Failed to add reference document for the selected document(s).";
                            ofrmMsg.ShowDialog();
                            return 1;
                        }
                        ofrmMsg.sShowMessage = "Failed to add reference document for some of the selected documents.\nDo you want to continue adding reference document for remaining documents?";
                        ofrmMsg.ShowDialog();
                        if (ofrmMsg.DialogResult.Equals("Cancel")) return 1;
                    }
                    // A replication request is raised for each selected document whose
                    // IS_REPLICATION_NEEDED is not 0, with null treated as needed. It passes that
                    // row's FILE_ID with the source iDocID, and a -1 aborts with the returned
                    // error.
                    oFilemanager = new FileManager.FileManager(ref oTools);
                    foreach (DataRow dr in OdsSelectedDocs.Tables[0].Select("ISNULL(IS_REPLICATION_NEEDED,1) <> 0"))
                    {
                        Int32.TryParse(dr["FILE_ID"].ToString(), out iFileId);
                        iRet = oFilemanager.CheckAndRaiseReplicationRequest(iDocID, iFileId, true, false, string.Empty, -1, ref sErr);
                        if (iRet == -1) throw new Exception(sErr);
                    }
                }

                // Reaching here returns 1 whether or not any reference was added; bReferenceAdded
                // tells the two cases apart.
                return 1;
            }
            catch (Exception Ex)
            {
                // Every exception, including those thrown above for failed lookups, ends as -1
                // with its message in sErr.
                sErr = Ex.Message;
                return -1;
            }
            finally
            {
                // Runs on every exit. Only the cursor reset has an effect outside the method;
                // setting the by-value parameter oDsDocSlcted to null does not clear the caller's
                // reference.
                OdsSelectedDocs = null;
                oDsDocSlcted = null;
                ofrmMsg = null;
                sSQLCommand = null;
                sMS = null;
                sTS = null;
                oFilemanager = null;
                oSecurityDoc = null; 
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Opens the task's link/reference picker modally, passing trsObj by reference, and returns
        /// the SelectedDocId left in it once the dialog closes. An exception is logged and gives
        /// -1, which AddReference treats as a cancelled pick.
        /// </summary>
        private int GetDocIDFromMultipleWindow(int iObjId)
        {
            int iRet = -1;
            Workflow.cDataTransferObjects trsObj = new Workflow.cDataTransferObjects();
            Workflow.frmSelectLinkReferDoc ofrmLinkRefer = new Workflow.frmSelectLinkReferDoc(ref oTools, iObjId, ref trsObj);
            try
            {
                ofrmLinkRefer.ShowDialog();
                return trsObj.SelectedDocId;
            }
            catch (Exception Ex)
            {
                try
                {
                    // A failure while logging is swallowed, so the method still returns -1.
                    oTools.ErrorLog(Ex.Message.ToString(), Ex.Message.ToString(), "LinkDocument", "DocumentTools", "Document");
                }
                catch
                {
                }
                return iRet;
            }
            finally
            {
                trsObj = null;
                ofrmLinkRefer = null;
            }
        }
        /// <summary>
        /// Funcion to Link Document .
        /// </summary>
        /// <param name="iDoc_Id">Integer type Document Id .</param>
        /// <param name="iLinkDoc_ID">Integer type Linked Document Id .</param>
        /// <param name="sErr">String Object sErr .</param>
        /// <returns>Integer type.Return 1 if successfully Completed ,-1 if any failure .</returns>
        public int LinkDocument(ref string sErr, int iDoc_Id, int iLinkDoc_ID)
        {
            // iRetVal stays -1 unless a failure branch replaces it with CreateErrorTable's result;
            // success returns 1 directly.
            int iRetVal = -1;
            try
            {
                int iHelpRetVal = -1;
                string sLinkErr = string.Empty;
                string sMsg = string.Empty;
                System.Data.DataSet oDs = new System.Data.DataSet();
                System.Data.DataSet oDsErr = new System.Data.DataSet();
                System.Data.DataRow oDr;
                Nucleus_GateWay.cDocument oDoc = new Nucleus_GateWay.cDocument(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus eSuccess = NucleusEnumerators.ReturnCode_Nucleus.Failure;

                // The empty request DataSet comes from the gateway. A failed schema call throws
                // into the outer catch, which swallows it and returns -1 without writing sErr.
                eSuccess = oDoc.GetSchema_Document(NucleusEnumerators.Document.Operations.LinkDocument, ref oDs, ref sLinkErr);
                if (eSuccess != NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new Exception(sLinkErr);
                }

                // One INPUT_MAIN row carries the source document and one INPUT_LINK_DOC_DETAILS
                // row carries the document to link, both with PROCESS_ID 1. AcceptChanges after
                // each add leaves the rows Unchanged before the request is sent.
                oDr = oDs.Tables["INPUT_MAIN"].NewRow();
                oDr["PROCESS_ID"] = 1;
                oDr["IDOC_ID"] = iDoc_Id;
                oDs.Tables["INPUT_MAIN"].Rows.Add(oDr);
                oDs.AcceptChanges();

                oDr = oDs.Tables["INPUT_LINK_DOC_DETAILS"].NewRow();
                oDr["PROCESS_ID"] = 1;
                oDr["IDOC_ID"] = iLinkDoc_ID;
                oDs.Tables["INPUT_LINK_DOC_DETAILS"].Rows.Add(oDr);
                oDs.AcceptChanges();

                // The gateway reports through eSuccess, and table 1 of the same DataSet is then
                // read below as per-document results.
                eSuccess = oDoc.LinkDocument(ref oDs, ref sLinkErr);

                if (eSuccess == NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    sMsg = WMsg.MsgManager.GetMessage("M_5621");
                    Utilities.DocumentTools oDocActionWP_Body_ToWebTools = new Utilities.DocumentTools(ref oTools);
                    oDocActionWP_Body_ToWebTools = null;
                    return 1;
                }
                else
                {
                    Nucleus_GateWay.cUtilities oCUtility = new Nucleus_GateWay.cUtilities(ref oTools);
                    // A Failure with more than one row in table 1 shows those rows in a help
                    // window under a failure heading and returns CreateErrorTable's own result. If
                    // CreateErrorTable returns -1 with a message, that message is shown instead.
                    if (eSuccess == NucleusEnumerators.ReturnCode_Nucleus.Failure && oDs != null && oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 1)
                    {


                        oDsErr = new DataSet();
                        oDsErr.Merge(oDs.Tables[1]);

                        sMsg = "Link operation failed for the following documents";

                        iRetVal = oCUtility.CreateErrorTable(ref oDsErr, ref sErr);

                        if (iRetVal == -1 && sErr.Length > 0)
                        {
                            System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                            return iRetVal;
                        }

                        if (oDsErr != null && oDsErr.Tables.Count > 0 && oDsErr.Tables[0].Rows.Count > 0)
                        {

                            oCUtility.ShowHelpWindow(oDsErr, sMsg, 0, ref iHelpRetVal);

                        }

                        return iRetVal;


                    }
                    // An Informational result with at least one row in table 1 is handled the same
                    // way under a status heading; an Informational result with no rows falls
                    // through to -1.
                    if (eSuccess == NucleusEnumerators.ReturnCode_Nucleus.Informational && oDs != null && oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                    {


                        oDsErr = new DataSet();
                        oDsErr.Merge(oDs.Tables[1]);

                        sMsg = "Link operation status for the following documents.";

                        iRetVal = oCUtility.CreateErrorTable(ref oDsErr, ref sErr);

                        if (iRetVal == -1 && sErr.Length > 0)
                        {
                            System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                            return iRetVal;
                        }

                        if (oDsErr != null && oDsErr.Tables.Count > 0 && oDsErr.Tables[0].Rows.Count > 0)
                        {

                            oCUtility.ShowHelpWindow(oDsErr, sMsg, 0, ref iHelpRetVal);

                        }

                        return iRetVal;


                    }
                    // A plain Failure with a gateway message shows it in a message box. Any other
                    // outcome, such as a Failure with no message and at most one result row,
                    // returns -1 silently.
                    if (eSuccess == NucleusEnumerators.ReturnCode_Nucleus.Failure && sLinkErr.Length > 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Failed to link Reference Document. " + sLinkErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        return iRetVal;
                    }

                }
            }
            catch
            {
            }
            // Also reached when an exception was swallowed above; that path returns -1 without
            // adding text to sErr.
            return iRetVal;
        }
        #endregion
        #region Add Reference for Correspondence
        /// <summary>
        /// To add reference .
        /// </summary>
        /// <param name="oDsDocSlcted">Selected DataSet Value .</param>
        /// <param name="oDsRef">Selected Reference Document DataSet Value .</param>
        /// <param name="bReferenceAdded">Bool value .</param>
        /// <param name="sErr">String ,Returns any error occured .</param>
        /// <returns>Integer type.return as 1 if successfully completed .</returns>
        public Int32 AddReferenceForCorres(DataSet oDsDocSlcted, ReferenceAddType eReferenceType, ref DataSet oDsRef, ref bool bReferenceAdded, ref string sErr)
        {
            string[] sSQLCommand = null;
            string[] sMS = null;
            string[] sTS = null;
            try
            {
                // As in AddReference, an empty selection returns 1 without any UI.
                if (oDsDocSlcted == null || oDsDocSlcted.Tables.Count < 1 || oDsDocSlcted.Tables[0].Rows.Count < 1) return 1;
                Cursor.Current = Cursors.WaitCursor;

                int value = -1;
                Boolean isRemoteFile = false;
                int iDocID = -1;
                Workflow.cWorkFlow ocWorkflow = new Workflow.cWorkFlow(ref oTools);
                int iErrorForLock = 0, iErrorForObsolete = 0, iIsTransmittal = 0,
                    iIsMail = 0, iIsLetter = 0, iIsCorrespondence = 0, iIsComplete = 0,
                    iIsAddRefForMail = 0, iIsAddRefForLetter = 0, iIsDocEditable = 0;
                string sDate = String.Empty;
                string sIDocIDs = string.Empty;
                string sDocNo = string.Empty;

                // Only the first row supplies the source document and its number. There is no task
                // lookup or OBJECT_ID fallback here, so a missing IDOC_ID column leaves iDocID at
                // -1.
                if (oDsDocSlcted.Tables[0].Columns.Contains("IDOC_ID")) int.TryParse(oDsDocSlcted.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iDocID);
                sIDocIDs = iDocID.ToString();
                if (oDsDocSlcted.Tables[0].Columns.Contains("DOC_NO")) sDocNo = oDsDocSlcted.Tables[0].Rows[0]["DOC_NO"].ToString();
                // GetUserAccessibility fills many workflow flags, but only iIsDocEditable decides
                // here. A value other than 1 throws the workflow message and a failed call throws
                // a generic one; both end as -1 with the text in sErr, not in a message box as in
                // AddReference.
                if (ocWorkflow.GetUserAccessibility(iDocID, "DOC", ref iErrorForLock, ref iErrorForObsolete,
                                                    ref iIsTransmittal, ref iIsMail, ref iIsLetter, ref iIsCorrespondence, ref iIsAddRefForMail,
                                                    ref iIsAddRefForLetter, ref iIsComplete, ref iIsDocEditable, ref sErr) == 1)
                {
                    if (iIsDocEditable != 1)
                    {
                        throw new Exception("As per workflow settings, you are not allowed to add Reference Document in this workflow stage.");
                    }
                }
                else
                {
                    throw new Exception("Error occurred while checking rights.");
                }
                // The same HAS_ERROR rule applies as in AddReference: a table already carrying
                // that column makes this throw and return -1.
                oDsDocSlcted.Tables[0].Columns.Add("HAS_ERROR", typeof(int));
                // oDsRef is replaced with a fresh DataSet before any form opens. Because it is a
                // ref parameter, the caller holds the new one from here on, even if the method
                // later fails.
                oDsRef = new DataSet();
                DataSet oDsError = new DataSet();
                oDsError.Tables.Add("ERROR");
                oDsError.Tables["ERROR"].Columns.Add("Source Document Number");
                oDsError.Tables["ERROR"].Columns.Add("Referred Document Number");
                oDsError.Tables["ERROR"].Columns.Add("Error Description");

                sSQLCommand = new string[1];
                sMS = new string[1];
                sTS = new string[1];

                # region to check - Locked/Obsolete doc can not have reference document except OR mail
                // The same date gate as in AddReference: a failed lookup throws and the call
                // returns -1.
                value = oTools.GetDate(ref sDate, ref sErr);
                if (value != 1) throw new Exception(sErr);
                #endregion

                #region IfReference Type==New
                if (eReferenceType == ReferenceAddType.New)
                {
                    for (int i = oDsDocSlcted.Tables[0].Rows.Count - 1; i >= 0; i--)
                    {
                        value = IsDocumentExists(iDocID, ref isRemoteFile, ref sErr);
                        if (value != 1) throw new System.Exception(sErr);
                        if (!isRemoteFile)
                        {
                            oDsError.Tables["ERROR"].Rows.Add(oDsDocSlcted.Tables[0].Rows[i]["DOC_NO"].ToString(),
                                "", "Selected document seems to be deleted from 'WRENCH'.");
                            oDsDocSlcted.Tables[0].Rows[i]["HAS_ERROR"] = 1;
                        }
                        else oDsDocSlcted.Tables[0].Rows[i]["HAS_ERROR"] = 0;
                    }
                    #region Security For Genealogy
                    // The same genealogy add-permission gate as in AddReference; any result other
                    // than 1 aborts with -1.
                    value = CheckCurrentUserHaveaddpermissionInanyOfGenealogy(oTools.LoginName, false, ref sErr);
                    if (value != 1) throw new System.Exception(sErr);
                    #endregion
                    // Same shape as the table AddReference builds; here it is the output handed
                    // back to the caller through oDsRef.
                    oDsRef.Tables.Add();
                    oDsRef.Tables[0].Columns.Add("IDOC_ID", typeof(int));
                    oDsRef.Tables[0].Columns.Add("DOC_NO");
                    oDsRef.Tables[0].Columns.Add("DESCRIPTION");
                    oDsRef.Tables[0].Columns.Add("REVISION_NO", typeof(int));
                    oDsRef.Tables[0].Columns.Add("REV_NO_VALUE");
                    oDsRef.Tables[0].Columns.Add("SHEET_NO");
                    oDsRef.Tables[0].Columns.Add("FILE_ID", typeof(int));
                    oDsRef.Tables[0].Columns.Add("LAST_EDITED_BY");
                    oDsRef.Tables[0].Columns.Add("LAST_EDITED_ON");
                    oDsRef.Tables[0].Columns.Add("IS_REPLICATION_NEEDED", typeof(int));
                    oDsRef.Tables[0].Columns["IS_REPLICATION_NEEDED"].DefaultValue = 1;

                    string sgenoKey = string.Empty;
                    #region GenealogySecurity
                    // The key is kept only when exactly one distinct row comes back with a
                    // positive DEF_GENO_KEY_REFERENCE and CORR_SOURCE 0. For example, two distinct
                    // rows, or one row with CORR_SOURCE 1, leave sgenoKey empty, and the form
                    // opens with no preset genealogy.
                    if (sIDocIDs.Length > 0)
                    {
                        DataSet ds1 = new DataSet();
                        sSQLCommand = new string[1];

                        // Unlike AddReference's query, this one reads DEF_GENO_KEY_REFERENCE
                        // straight from the DP_LEVEL_DOC row of the document's own genealogy, so
                        // no selection form or genealogy view check is involved.
                        sSQLCommand[0] = string.Format(@"*,SELECT DISTINCT ISNULL(DEF_GENO_KEY_REFERENCE,0) AS DEF_GENO_KEY_REFERENCE ,ISNULL(DP.CORR_SOURCE,0) CORR_SOURCE FROM DP_LEVEL_DOC DP
                                INNER JOIN DOC_INFO DI ON DI.GENO_KEY=DP.GENO_KEY WHERE IDOC_ID in( {0})
                                ", sIDocIDs);
                        value = oTools.GetData(oTools.Native, sSQLCommand, ref ds1, ref sErr);
                        if (value != -1)
                        {
                            if (ds1 != null && ds1.Tables.Count > 0 && ds1.Tables[0].Rows.Count == 1)
                            {
                                if (oTools.ConvertToInt(ds1.Tables[0].Rows[0]["DEF_GENO_KEY_REFERENCE"].ToString()) > 0 &&
                                    oTools.ConvertToInt(ds1.Tables[0].Rows[0]["CORR_SOURCE"].ToString()) == 0)
                                {
                                    sgenoKey = ds1.Tables[0].Rows[0]["DEF_GENO_KEY_REFERENCE"].ToString();
                                }
                            }
                        }
                    }
                    #endregion
                    // The form is flagged for correspondence and fills oDsRef. No linking or
                    // replication follows in this method, so the rows reach the caller only
                    // through oDsRef, and bReferenceAdded is left as passed in.
                    Document.frmAddDocument ofrmAdd = new Document.frmAddDocument(ref oTools);
                    ofrmAdd.CallingFromDocDetails = 1;
                    ofrmAdd.CalledForCorrespondence = 1;
                    ofrmAdd.ParentDocNumber = sDocNo;
                    ofrmAdd.ODsRef = oDsRef;
                    ofrmAdd.CallingFromWorksspace = 1;
                    if (sgenoKey.Trim().Length > 0)
                        ofrmAdd.DocGenKey = oTools.ConvertToInt(sgenoKey);
                    ofrmAdd.BringToFront();
                    ofrmAdd.ShowDialog();
                }
                if (eReferenceType == ReferenceAddType.Existing)
                {
                    // Existing documents are fetched into oDsRef with genealogy key 0, again
                    // without linking; a result other than 1 aborts with -1.
                    value = Get_Documents(ref oDsRef, true, false, ref sErr, 0);
                    
                    if (value != 1) throw new System.Exception(sErr);
                }
                // Returns 1 for both reference types, and also when eReferenceType is neither.
                return 1;
                #endregion
            }
            catch (Exception Ex)
            {
                // As in AddReference, every failure ends as -1 with the exception message in sErr.
                sErr = Ex.Message;
                return -1;
            }
            finally
            {
                // Only the cursor reset matters outside the method; oDsRef, being a ref parameter,
                // keeps whatever was last assigned to it.
                oDsDocSlcted = null;
                sSQLCommand = null;
                sMS = null;
                sTS = null;
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion
    }
}
