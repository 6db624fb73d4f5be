/*
 * Starts workflows for documents that have just been added, then hands the collected results to
 * one bulk workflow call. It also checks whether a correspondence document number exists, links
 * mail attachments to a document as associated files, builds and submits cross-reference file
 * relations, and routes or bypasses a workflow task to a stage. Every method works through the
 * shared oTools context, and most create gateway or workflow helpers per call. StartWorkflow also
 * reads and writes instance members (iDocId, iSendToRepliedBy, iMsgResult, eSuccess) that outlive
 * the call. The int-returning methods return 1 for success and -1 for failure, and pass a reason
 * back through a ref error string when one is available.
 */
using System;
using System.Linq;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Document
{
    public partial class DocumentTools:IDisposable
    {
        /// <summary>
        /// Takes the pending input rows and matches each to its DOCUMENTS row by PROCESS_ID. When
        /// IS_WORKFLOW is 1 it assigns a workflow; otherwise it writes an added-document result
        /// into COMMENTS and IS_SUCCESS. Every Assign call adds its output to oDsSaveResults, which
        /// goes to a single bulk call after the loop. Exceptions are shown in a message box rather
        /// than written to sErr, and the method returns normally.
        /// </summary>
        public void StartWorkflow(ref DataSet oDsNucleusDocument, ref DataSet oDsDocumentsToSave, ref DataSet oDsWFUsers, ref string sErr)
        {
            try
            {
                DataRow[] odrInputFiles = null, odr = null;
                int iFinalCheck = -1, iReviewerUserCount = -1, iWFTeamId = -1;
                string sMessage = string.Empty;
                DataTable dtForRep = null, dttWFUsers = null;
                int i = 0, iPos = 0;
                DataRow[] odrTeam = null;
                DataRow odrRow = null;
                DataSet dsWFGroup = null;
                DataSet oDsSaveResults = new DataSet();
                bool bSaveCheck = false;

                int iMailIntimation = -1;
                int iGenoKey = 0, iStartWFStatus = -1, iWFResult = -1, iProblemFlagId = -2, iFileId = -1, iRevNo = -1;
                string sAcceptableTime = string.Empty;
                string sFilePath = string.Empty;
                string sLastModifiedTimeOnServer = string.Empty;
                string sCurrentDate = string.Empty;
                bool bObsolete = false;
                // Only rows whose _PROCESS_STATUS_ is not -1 are processed. If that column is
                // absent, odrInputFiles stays null and the loop is skipped, but the bulk call at
                // the end still runs.
                if (oDsNucleusDocument != null && oDsNucleusDocument.Tables.Count > 0 && oDsNucleusDocument.Tables["INPUT_MAIN"].Rows.Count > 0)
                {
                    if (oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("_PROCESS_STATUS_"))
                       odrInputFiles = oDsNucleusDocument.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> -1");
                }

                // These helpers share this instance's oTools. oWorkFlow lives across the whole
                // loop, so its per-document properties must be reset at the top of each pass.
                Nucleus_GateWay.cFileManager oFileMan = new Nucleus_GateWay.cFileManager(ref oTools);
                Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                Utilities.DocumentTools oUtilityTools = new Utilities.DocumentTools(ref oTools);

                if (odrInputFiles != null && odrInputFiles.Length > 0)
                {
                    for (iPos = 0; iPos < odrInputFiles.Length; iPos++)
                    {
                        // These are reset on every pass so nothing carries over from the previous
                        // row. The workflow object's reply table and bypass flag are cleared
                        // before Assign can set them again. iDocId is a class member, so it keeps
                        // the last parsed id after the method returns.
                        iProblemFlagId = -2;
                        iGenoKey = 0; iDocId = -1; iFileId = -1;
                        iRevNo = -1; iFinalCheck = 0;
                        sAcceptableTime = string.Empty; sFilePath = string.Empty; sLastModifiedTimeOnServer = string.Empty;
                        dsWFGroup = null; iMailIntimation = -1; oWorkFlow.oDtAddRes = null; oWorkFlow.BypassOnStartWf = false;

                        // TryParse writes 0 when the text does not parse, so an unreadable IDOC_ID
                        // or ORDER_ID gives 0 rather than the -1 or -2 set above. FILE_ID is
                        // parsed only when that column exists; otherwise it keeps -1.
                        int.TryParse(odrInputFiles[iPos]["IDOC_ID"].ToString(), out iDocId);
                        if (odrInputFiles[iPos].Table.Columns.Contains("FILE_ID"))
                            int.TryParse(odrInputFiles[iPos]["FILE_ID"].ToString(), out iFileId);
                        int.TryParse(odrInputFiles[iPos]["REV_NO_INDEX"].ToString(), out iRevNo);
                        int.TryParse(odrInputFiles[iPos]["GENO_KEY"].ToString(), out iGenoKey);
                        int.TryParse(odrInputFiles[iPos]["ORDER_ID"].ToString(), out iProblemFlagId);

                        // Only the first match, odr[0], is used for the rest of the pass, both for
                        // reading settings and for writing results back.
                        odr = oDsDocumentsToSave.Tables["DOCUMENTS"].Select("PROCESS_ID = " + odrInputFiles[iPos]["PROCESS_ID"]);
                        if (odr != null)
                        {
                            // An empty IS_WORKFLOW counts as no workflow and leads to the plain
                            // add branch further down.
                            if (odr[0]["IS_WORKFLOW"].ToString() != string.Empty && Convert.ToInt32(odr[0]["IS_WORKFLOW"].ToString()) == 1)
                            {
                                if (iFinalCheck == 0 || (iFinalCheck == 1 && !(iReviewerUserCount > 0)))
                                {
                                    // Guided documents take their team from WF_TEAM_ID and may
                                    // pass a reply-to user through oWorkFlow.oDtAddRes. Unguided
                                    // documents use team 1 and build an explicit user group from
                                    // WUF_TEAM_USERS instead.
                                    if (oTools.ConvertToInt(odr[0]["IS_GUIDED"].ToString()) == 1)
                                    {
                                        iWFTeamId = Convert.ToInt32(odr[0]["WF_TEAM_ID"].ToString());
                                        sMessage = string.Empty;
                                        if (odr[0]["TO_BE_REPLIED_BY"].ToString().Trim() != "")
                                        {
                                            if (iSendToRepliedBy == 1)
                                            {
                                                // Built only when a reply-to login is present and
                                                // the iSendToRepliedBy member is 1. The result is a
                                                // one-row table with that user's LOGIN_NAME and
                                                // USER_NAME, and a copy is given to the workflow
                                                // object before Assign is called.
                                                dtForRep = new DataTable();
                                                DataRow dr = null;
                                                dtForRep.Columns.Add("LOGIN_NAME", typeof(string));
                                                dtForRep.Columns.Add("USER_NAME", typeof(string));
                                                dr = dtForRep.NewRow();
                                                dr["LOGIN_NAME"] = odr[0]["TO_BE_REPLIED_BY"].ToString().Trim();
                                                dr["USER_NAME"] = odr[0]["TO_BE_REPLIED_BY_USERNAME"].ToString().Trim();
                                                dtForRep.Rows.Add(dr);
                                                dtForRep.AcceptChanges();
                                                oWorkFlow.oDtAddRes = dtForRep.Copy();
                                            }
                                        }

                                    }
                                    else
                                    {
                                        iWFTeamId = 1;
                                        if (oDsWFUsers != null && oDsWFUsers.Tables.Count > 0 && oDsWFUsers.Tables.Contains("WUF_TEAM_USERS"))
                                        {
                                            // Clone yields an empty table with the columns of
                                            // WUF_TEAM_USERS. The team rows for this document are
                                            // then copied in by its SRLNO, with each value written
                                            // as text.
                                            dttWFUsers = new DataTable();
                                            dttWFUsers = oDsWFUsers.Tables["WUF_TEAM_USERS"].Clone();
                                            odrTeam = oDsWFUsers.Tables["WUF_TEAM_USERS"].Select("SRLNO=" + Convert.ToInt32(odr[0]["SRLNO"].ToString()));
                                            if (odrTeam.Length > 0)
                                            {
                                                for (i = 0; i < odrTeam.Length; i++)
                                                {
                                                    odrRow = dttWFUsers.NewRow();
                                                    odrRow["LOGIN_NAME"] = odrTeam[i]["LOGIN_NAME"].ToString();
                                                    odrRow["USER_NAME"] = odrTeam[i]["USER_NAME"].ToString();
                                                    odrRow["SEQUENCE"] = odrTeam[i]["SEQUENCE"].ToString();
                                                    odrRow["APPROVE_TYPE"] = odrTeam[i]["APPROVE_TYPE"].ToString();
                                                    odrRow["ROW_STATUS"] = odrTeam[i]["ROW_STATUS"].ToString();
                                                    dttWFUsers.Rows.Add(odrRow);
                                                }
                                                dttWFUsers.AcceptChanges();
                                            }
                                            odrTeam = null;
                                            if (odr[0]["TO_BE_REPLIED_BY"].ToString().Trim() != "")
                                            {
                                                if (iSendToRepliedBy == 1)
                                                {
                                                    // Apostrophes are doubled so that a login containing
                                                    // one stays a valid filter literal. If the reply-to
                                                    // user is not already in the group, a row is
                                                    // appended with APPROVE_TYPE 0 and ROW_STATUS A.
                                                    odrTeam = dttWFUsers.Select("LOGIN_NAME ='" + odr[0]["TO_BE_REPLIED_BY"].ToString().Trim().Replace("'", "''") + "'");
                                                    if (odrTeam.Length == 0)
                                                    {
                                                        //To be Replied by not available in users table so get SEQUENCE
                                                        odrRow = dttWFUsers.NewRow();
                                                        odrRow["LOGIN_NAME"] = odr[0]["TO_BE_REPLIED_BY"].ToString().Trim();
                                                        odrRow["USER_NAME"] = odr[0]["TO_BE_REPLIED_BY_USERNAME"].ToString().Trim();
                                                        // The SEQUENCE of the new row is 1 when no team rows
                                                        // were copied.
                                                        if (dttWFUsers == null || dttWFUsers.Rows.Count == 0)
                                                        {
                                                            odrRow["SEQUENCE"] = "1";
                                                        }
                                                        else
                                                        {
                                                            // Otherwise it takes the SEQUENCE of the first
                                                            // copied row as it stands. With team rows holding 2
                                                            // then 3, the added user gets 2.
                                                            odrRow["SEQUENCE"] = dttWFUsers.Rows[0]["SEQUENCE"].ToString();
                                                        }
                                                        odrRow["APPROVE_TYPE"] = "0";
                                                        odrRow["ROW_STATUS"] = "A";

                                                        dttWFUsers.Rows.Add(odrRow);
                                                    }
                                                }
                                            }
                                            // The message and mail flag are set only on this
                                            // unguided path. Guided documents use an empty message
                                            // and -1.
                                            sMessage = oTools.CompileSQL(odr[0]["MESSAGE"].ToString());

                                            // Merge puts a copy of the user table into a fresh
                                            // DataSet. If WUF_TEAM_USERS is missing, dsWFGroup
                                            // stays null and Assign receives no group.
                                            dsWFGroup = new DataSet();
                                            dsWFGroup.Merge(dttWFUsers);

                                            // An empty MAIL_INTIMATION keeps the value -1 set at
                                            // the top of the pass.
                                            if (odr[0]["MAIL_INTIMATION"].ToString() != "")
                                                iMailIntimation = Convert.ToInt32(odr[0]["MAIL_INTIMATION"].ToString());
                                        }
                                    }

                                    // Assign receives -2 when PROJECT_ID is empty.
                                    int iProjectId = -2;
                                    if (odr[0]["PROJECT_ID"].ToString() != string.Empty)
                                    {
                                        iProjectId = Convert.ToInt32(odr[0]["PROJECT_ID"].ToString());
                                    }

                                    oWorkFlow.iDocGenoKey = iGenoKey;
                                    // iMsgResult carries a message box answer from one document to
                                    // the next. It is passed in here and read back from the
                                    // workflow object after Assign.
                                    oWorkFlow.iMessageboxResult = iMsgResult;
                                    sErr = string.Empty;

                                    sErr = string.Empty;
                                    eSuccess = Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS;
                                    if (eSuccess == Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                                    {
                                        if (sErr.Length > 0)
                                        {
                                            iStartWFStatus = -1;
                                            odr[0]["COMMENTS"] = "Document successfully added, but failed to start the workflow." + sErr;
                                            odr[0]["IS_SUCCESS"] = 1;
                                            odr[0]["IS_WORKFLOW_STARTED"] = iStartWFStatus;
                                            odr[0]["DOCUMENT_ROUTED"] = 0;
                                        }
                                        else
                                        {
                                            // Assign gets the document id, object type DOC, the
                                            // team, project, geno key, the user group (null for
                                            // guided documents), the message and the mail flag.
                                            // Its return value becomes the start status, and
                                            // oDsSaveResults collects its output for the bulk call
                                            // after the loop.
                                            iWFResult = oWorkFlow.Assign(iDocId, "DOC", iWFTeamId, iProjectId, 0, 0, iGenoKey, 1, 0, dsWFGroup, sMessage, iMailIntimation, ref sErr, ref oDsSaveResults);
                                            iStartWFStatus = iWFResult;

                                            //trinity -29156-Bypass on start workflow
                                            if (oWorkFlow.BypassOnStartWf && iStartWFStatus == 1)
                                            {
                                                DataRow[] odrSelectRow;
                                                bool bTempok = true;
                                                if (oDsDocumentsToSave.Tables.Contains("DOCUMENTS"))
                                                {
                                                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("BYPASS_ON_START_WF"))
                                                    {
                                                        // Once DOCUMENTS is known to have the flag column,
                                                        // the flag is read from the second table of
                                                        // oDsDocumentsToSave, matched on DOCUMENT_ID.
                                                        odrSelectRow = oDsDocumentsToSave.Tables[1].Select("DOCUMENT_ID=" + iDocId);
                                                        if (odrSelectRow != null && odrSelectRow.Length > 0)
                                                            if (odrSelectRow[0]["BYPASS_ON_START_WF"].ToString() == "1")
                                                                bTempok = false;
                                                    }
                                                }
                                                if (bTempok)
                                                {
                                                    // A new DocumentTools on the same oTools performs
                                                    // the bypass. It is given this single document id as
                                                    // a one-element string array.
                                                    DocumentTools oDocument = new DocumentTools(ref oTools);
                                                    string[] arDocIds = new string[1] { iDocId.ToString() };
                                                    oDocument.BypassDocs_OnStartWf(arDocIds);
                                                }

                                            }


                                        }
                                        iMsgResult = oWorkFlow.iMessageboxResult;
                                    }
                                }
                            }
                            else
                            {
                                // For documents added without a workflow, ADD_AS_RELEASED = 1
                                // selects one of four message keys, depending on bSaveCheck and on
                                // whether the upload manager is shown. Otherwise a fixed success
                                // text is used. Both paths set IS_SUCCESS to 1.
                                if (odr[0]["ADD_AS_RELEASED"].ToString() != string.Empty && Convert.ToInt32(odr[0]["ADD_AS_RELEASED"].ToString()) == 1)
                                {
                                    if (bSaveCheck)
                                    {
                                        if (oTools.ShowUploadManager == 1)
                                        {
                                            odr[0]["COMMENTS"] = WMsg.MsgManager.GetMessage("M_9249");
                                        }
                                        else
                                        {
                                            odr[0]["COMMENTS"] = WMsg.MsgManager.GetMessage("M_9248");
                                        }
                                    }
                                    else
                                    {
                                        if (oTools.ShowUploadManager == 1)
                                        {
                                            odr[0]["COMMENTS"] = WMsg.MsgManager.GetMessage("M_9241");
                                        }
                                        else
                                        {
                                            odr[0]["COMMENTS"] = WMsg.MsgManager.GetMessage("M_855");
                                        }
                                    }
                                    odr[0]["IS_SUCCESS"] = 1;

                                    // The local file is deleted after the add, and whatever text
                                    // that call returns is appended to COMMENTS. Any exception is
                                    // swallowed, so the row keeps its success comment.
                                    try
                                    {
                                        odr[0]["COMMENTS"] = odr[0]["COMMENTS"] +
                                            oDocTools.DeleteLocalFile_OnDocAdd(odr[0]["FILE_PATH"].ToString());
                                    }
                                    catch { }
                                }
                                else
                                {
                                    odr[0]["COMMENTS"] = "Document successfully added ";
                                    odr[0]["IS_SUCCESS"] = 1;

                                    // Same deletion as in the released branch, appended to the
                                    // fixed success text; a failure here also leaves IS_SUCCESS at
                                    // 1.
                                    try
                                    {
                                        odr[0]["COMMENTS"] = odr[0]["COMMENTS"] +
                                            oDocTools.DeleteLocalFile_OnDocAdd(odr[0]["FILE_PATH"].ToString());
                                    }
                                    catch { }
                                }

                                // For an obsolete document with an END_OF_LIFE value, the comment
                                // is replaced rather than appended, and a mail is sent. If the
                                // send does not return 1, sErr is shown as a warning only when it
                                // holds text, and processing goes on.
                                if (bObsolete && odr[0]["END_OF_LIFE"].ToString() != string.Empty)
                                {
                                    odr[0]["COMMENTS"] = "Document got obsolete on adding. On " + sCurrentDate + " by " + oTools.LoginName + ".";
                                    if (oUtilityTools.SendMail(iDocId, 0, true, ref sErr) != 1)
                                    {
                                        if (sErr.Length > 0)
                                        {
                                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                    }
                                }

               
                            }


                        }
                    }

                }

                // Runs once after all rows: a single bulk call processes everything the Assign
                // calls put into oDsSaveResults. It runs even when no document was processed, and
                // its batch status and object ids are not checked here.
                string[] oObjectIDS = null;
                Nucleus_GateWay.cWorkFlow oWF = new Nucleus_GateWay.cWorkFlow(ref oTools);
                int iBatchStatus = 0;
                oWF.WFProcessBulkAsync(ref iBatchStatus, ref oDsSaveResults, ref oObjectIDS);

            }
            catch (Exception ex)
            {
                // An exception ends the loop at that row. Later documents are not processed, the
                // bulk call is skipped, and only the message is shown; sErr is not set here.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #region BatchCreateCorrespondenceExisting
        /// <summary> this method to check if the corresodence no is already existing or not
        /// </summary>
      public int CheckExistingCorrespondence(ref string sParentDocNo, ref string rEsrr)
      {
          // Returns 1 when at least one correspondence belongs to a document with the given
          // DOC_NO, and -1 otherwise. sParentDocNo is only read, never changed. The number goes
          // through oTools.CompileSQL and into an N'' literal, so the comparison is made as
          // Unicode text.
          int iResult = -1;
          string[] args = null;
          DataSet dsCorrespondenceInfo = new DataSet();
          int iRetVal = -1;
          string sExistDocno = string.Empty;
          string sMethodName = string.Empty;
          try
          {
              sExistDocno = sParentDocNo;

              args = new string[1];
              // The LEFT JOIN keeps correspondences that have no DOC_CORRESPONDENCE_DET rows, so a
              // DOC_CORRESPONDENCE entry alone is enough for a match. The INNER JOIN requires the
              // DOC_INFO document to exist.
              args[0] =
             "*,SELECT  DOC_INFO.IDOC_ID,DOC_CORRESPONDENCE.CORR_ID,DOC_CORRESPONDENCE_DET.GROUP_CORR_ID,DOC_CORRESPONDENCE_DET.PARENT_CORR_ID, DOC_CORRESPONDENCE_DET.OBJECT_TYPE,DOC_CORRESPONDENCE_DET.GROUP_CAPTION,DOC_CORRESPONDENCE_DET.OBJECT_ID,DOC_CORRESPONDENCE.MAIL_DIRECTION,DOC_INFO.GENO_KEY"
             + " FROM DOC_CORRESPONDENCE LEFT JOIN DOC_CORRESPONDENCE_DET ON DOC_CORRESPONDENCE_DET.CORR_ID =DOC_CORRESPONDENCE.CORR_ID INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID = DOC_CORRESPONDENCE.IDOC_ID WHERE DOC_INFO.DOC_NO  = N'" + oTools.CompileSQL(sExistDocno) + "'" + " ORDER BY DOC_CORRESPONDENCE_DET.CORR_ID";


              // GetData's last argument here is sMethodName, not rEsrr. A failing call therefore
              // returns -1 and leaves rEsrr unchanged.
              iResult = oTools.GetData(oTools.Native, args, ref dsCorrespondenceInfo, ref sMethodName);

              if (iResult == 1)
              { /* success */ }
              else { return iRetVal; }

              args = null;

              // No table or no row means the number is unknown; the caller gets -1 and the text
              // set in rEsrr.
              if (dsCorrespondenceInfo != null && dsCorrespondenceInfo.Tables.Count >= 1 &&
                  dsCorrespondenceInfo.Tables[0].Rows.Count >= 1)
              { /* success */ }
              else
              {

                  rEsrr = "This correspondence reference number does not exist in Wrench";
                  return iRetVal;
              }

              iRetVal = 1;
              return iRetVal;
          }
          catch (Exception exp)
          {
              // Any exception returns -1 with its message in rEsrr.
              rEsrr = exp.Message;
              return iRetVal;
          }
          finally
          {
          }
      }
        #endregion

        /// <summary>
        /// Links each attachment row in oDrC to revision iRevNo of document iDocID, using one
        /// Add_Associated call per attachment. Get_Associated supplies the row layout once, and any
        /// negative result throws with sErr. This method does not remove attachments already added
        /// when a later one fails.
        /// </summary>
        private void AddAttachmentsAsAssociated(int iDocID, int iRevNo, DataRow[] oDrC)
        {
            string sErr = string.Empty, sFileName = string.Empty;
            DataSet ds = null;
            DataSet dsAssociateFormatDataSet = new DataSet();
            Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
            if (oDocumentTools.Get_Associated(ref dsAssociateFormatDataSet, ref sErr) < 0)
                throw new Exception(sErr);

            foreach (DataRow drC in oDrC)
            {
                ds = null;
                // Cloning gives an empty DataSet with the same schema for each attachment, so
                // every call sends exactly one row. ASSOCIATION_TYPE 6 and LINK_OBJECT_TYPE 0 are
                // fixed for all rows.
                ds = dsAssociateFormatDataSet.Clone();
                DataRow dr = ds.Tables[0].NewRow();
                dr["ASSOCIATION_TYPE"] = 6;
                dr["LINK_OBJECT_ID"] = iDocID;
                dr["LINK_OBJECT_TYPE"] = 0;
                dr["LINK_OBJECT_INT_REV_NO"] = iRevNo;
                sFileName = oTools.CompileSQL(drC["FileName"].ToString());
                // Each of the two passes drops everything up to and including the first underscore
                // found from index 1 on. So 12_34_report.pdf becomes 34_report.pdf, then
                // report.pdf. With no underscore, IndexOf gives -1, Substring(0) keeps the name,
                // and an underscore at index 0 is never matched.
                sFileName = sFileName.Substring(sFileName.IndexOf("_", 1) + 1);
                sFileName = sFileName.Substring(sFileName.IndexOf("_", 1) + 1);
                dr["DESCRIPTION"] = "Mail Attachment - " + sFileName;
                // DESCRIPTION is cut to 128 characters, counting the Mail Attachment prefix.
                if (dr["DESCRIPTION"].ToString().Length > 128) dr["DESCRIPTION"] = dr["DESCRIPTION"].ToString().Substring(0, 128);
                dr["ORIGINAL_F_NAME"] = sFileName;
                // Names over 200 characters keep their extension and lose the end of the stem. A
                // 210-character name ending in .pdf gives iEndLengh 196, so the result is its
                // first 196 characters plus .pdf, exactly 200.
                if (dr["ORIGINAL_F_NAME"].ToString().Length > 200)
                {
                    int iExtLen = 0;
                    int iEndLengh = 0;
                    iExtLen = Path.GetExtension(dr["ORIGINAL_F_NAME"].ToString()).Length;
                    iEndLengh = 200 - iExtLen;
                    dr["ORIGINAL_F_NAME"] = dr["ORIGINAL_F_NAME"].ToString().Substring(0, iEndLengh) + Path.GetExtension(dr["ORIGINAL_F_NAME"].ToString());
                }
                ds.Tables[0].Rows.Add(dr);
                ds.AcceptChanges();
                // The file at AttachmentFilePath is sent with the row; a negative result throws,
                // and any remaining attachments are not added.
                if (oDocumentTools.Add_Associated(drC["AttachmentFilePath"].ToString(), ref ds, ref sErr) < 0)
                    throw new Exception(sErr);

            }
        }

        #region CreateXRef_Relation
        /// <summary>
        /// Builds INPUT_MAIN rows for AddXrefFiles from the FILES and GENEALOGY tables of
        /// oDsXrefDetails and submits them in one call. Returns 1 on success, and also when there
        /// is nothing to add or no FILES table. Returns -1 with sErr set when any step throws,
        /// including a schema or add failure, whose sMsg becomes the exception message.
        /// </summary>
        public int CreateXRef_Relation(ref DataSet oDsMainDocDetails, ref DataSet oDsXrefDetails, bool bResetXrefPath, ref string sErr)
        {
            Nucleus_GateWay.cDocument oNDocument;
            int iResult = -1;
            DataSet ds = new DataSet();
            DataSet oDsSchema = new DataSet();
            DataSet oDsDesc = new DataSet();
            DataRow oDrNew = null;
            DataRow[] odrRoot = null, odrChild = null, odrChildFrom = null, odrChildTo = null;
            string[] sarrKeysToSelect = new string[1];
            string sMsg = string.Empty;
            string sRootDocOfFile = string.Empty;
            string sParentOriginalFileName = string.Empty;
            int iPos = 1;
            int iMainDocId = -1;
            int iMainFileId = -1;
            try
            {
                if (oDsXrefDetails != null && oDsXrefDetails.Tables.Count > 0 && oDsXrefDetails.Tables.Contains("FILES"))
                {
                    // Only REQUIRED files are used: the root, and the IS_FIRST_LEVEL children that
                    // get the root as parent. Deeper links come from GENEALOGY below.
                    odrRoot = oDsXrefDetails.Tables["FILES"].Select("IS_ROOT = 1 AND REQUIRED =1");
                    odrChild = oDsXrefDetails.Tables["FILES"].Select("IS_ROOT = 0 AND IS_FIRST_LEVEL =1 AND REQUIRED = 1");
                    oNDocument = new Nucleus_GateWay.cDocument(ref oTools);
                    // The row schema is fetched before anything is built, so a failure here adds
                    // nothing.
                    if (oNDocument.GetSchemaAddXrefFiles(ref oDsSchema, ref sMsg) !=
                        Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        throw new Exception(sMsg);
                    }
                    if (odrChild != null && odrChild.Length > 0)
                    {
                        // The parent document id comes from the root row's IDOC_ID. When that is
                        // missing or below 1, or there is no root row, the first SOURCE_DATA row
                        // of oDsMainDocDetails supplies it. The root file name follows the same
                        // choice, root row first.
                        if ((odrRoot != null && odrRoot.Length > 0))
                        {
                            sRootDocOfFile = odrRoot[0]["FILE_NAME"].ToString();
                            int.TryParse(odrRoot[0]["IDOC_ID"].ToString(), out iMainDocId);
                            if (iMainDocId < 1)
                            {
                                if (oDsMainDocDetails != null && oDsMainDocDetails.Tables.Count > 0 &&
                              oDsMainDocDetails.Tables.Contains("SOURCE_DATA") &&
                              oDsMainDocDetails.Tables["SOURCE_DATA"].Rows.Count > 0)
                                {
                                    int.TryParse(oDsMainDocDetails.Tables["SOURCE_DATA"].Rows[0]["IDOC_ID"].ToString(), out iMainDocId);
                                }
                            }
                        }
                        else
                        {
                            if (oDsMainDocDetails != null && oDsMainDocDetails.Tables.Count > 0 &&
                              oDsMainDocDetails.Tables.Contains("SOURCE_DATA") &&
                              oDsMainDocDetails.Tables["SOURCE_DATA"].Rows.Count > 0)
                            {
                                sRootDocOfFile = oDsMainDocDetails.Tables["SOURCE_DATA"].Rows[0]["FILE_NAME"].ToString();
                                if (iMainDocId < 1)
                                {
                                    int.TryParse(oDsMainDocDetails.Tables["SOURCE_DATA"].Rows[0]["IDOC_ID"].ToString(), out iMainDocId);
                                }
                            }
                        }
                        // For a known parent, its FILE_ID and ORIGINAL_F_NAME are looked up.
                        // PARENT_FILE_ID is set below only when both came back; otherwise children
                        // carry only PARENT_FILE_NAME.
                        if (iMainDocId > 0)
                        {
                            sarrKeysToSelect[0] = "*, SELECT DOC_INFO.FILE_ID,ORIGINAL_F_NAME FROM DOC_INFO INNER JOIN FILE_INDEX FI ON DOC_INFO.FILE_ID = FI.FILE_ID WHERE DOC_INFO.IDOC_ID = " + iMainDocId;
                            if (oTools.GetData(oTools.Native, sarrKeysToSelect, ref oDsDesc, ref sErr) > 0)
                            {
                                if (oDsDesc != null && oDsDesc.Tables.Count > 0 && oDsDesc.Tables[0].Rows.Count > 0)
                                {
                                    int.TryParse(oDsDesc.Tables[0].Rows[0]["FILE_ID"].ToString(), out iMainFileId);
                                    sParentOriginalFileName = oDsDesc.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                                }
                            }
                        }                        
                        for (int ichild = 0; ichild < odrChild.Length; ichild++)
                        {
                            // First-level children get PROCESS_ID 1, 2, 3 and so on. iPos is left
                            // at one past the last of them (4 after three children) so that
                            // genealogy rows continue the numbering. With no children, iPos stays
                            // 1.
                            oDrNew = oDsSchema.Tables["INPUT_MAIN"].NewRow();
                            oDrNew["PROCESS_ID"] = ichild + 1;
                            if (oDsXrefDetails.Tables["FILES"].Columns.Contains("FILE_ID"))
                            {
                                oDrNew["FILE_ID"] = odrChild[ichild]["FILE_ID"];
                            }
                            oDrNew["FILE_NAME"] = odrChild[ichild]["FILE_NAME"];
                            oDrNew["FILE_LOCATION"] = odrChild[ichild]["FILE_PATH"];
                            oDrNew["ORDER_ID"] = odrChild[ichild]["ORDER_ID"];
                            if (iMainFileId > 0 && sParentOriginalFileName.Length>0)
                            {
                                oDrNew["PARENT_FILE_ID"] = iMainFileId;
                            }
                            oDrNew["PARENT_FILE_NAME"] = sRootDocOfFile;
                            oDrNew["QUANTITY"] = odrChild[ichild]["QUANTITY"];
                            oDrNew["MATERIAL"] = odrChild[ichild]["MATERIAL"];

                            #region Trinity_Start_29114
                            // Every row carries RESET_XREF_PATH as 1 or 0 taken from
                            // bResetXrefPath; the genealogy rows below do the same.
                            if (bResetXrefPath)
                                oDrNew["RESET_XREF_PATH"] = 1;
                            else
                                oDrNew["RESET_XREF_PATH"] = 0;
                            #endregion
                            oDsSchema.Tables["INPUT_MAIN"].Rows.Add(oDrNew);
                            oDsSchema.AcceptChanges();
                            iPos = ichild + 2;
                        }
                    }
                    // Runs whether or not there were first-level children.
                    if (oDsXrefDetails.Tables.Contains("GENEALOGY") && oDsXrefDetails.Tables["GENEALOGY"].Rows.Count > 0)
                    {
                        // Each GENEALOGY row names a child and its parent by SL_NO in FILES. The
                        // new row describes the child and takes its parent name and id from the
                        // parent. FILE_ID values are copied only when FILES has that column. A
                        // SL_NO with no match in FILES throws, and the whole call returns -1.
                        for (int iGene = 0; iGene < oDsXrefDetails.Tables["GENEALOGY"].Rows.Count; iGene++)
                        {
                            odrChildFrom = oDsXrefDetails.Tables["FILES"].Select("SL_NO = " +
                                Convert.ToInt32(oDsXrefDetails.Tables["GENEALOGY"].Rows[iGene]["CHILD_SL_NO"].ToString()));
                            odrChildTo = oDsXrefDetails.Tables["FILES"].Select("SL_NO = " +
                                Convert.ToInt32(oDsXrefDetails.Tables["GENEALOGY"].Rows[iGene]["PARENT_SL_NO"].ToString()));
                            oDrNew = oDsSchema.Tables["INPUT_MAIN"].NewRow();
                            oDrNew["PROCESS_ID"] = iPos;
                            if (oDsXrefDetails.Tables["FILES"].Columns.Contains("FILE_ID"))
                                oDrNew["FILE_ID"] = odrChildFrom[0]["FILE_ID"];
                            oDrNew["FILE_NAME"] = odrChildFrom[0]["FILE_NAME"];
                            oDrNew["FILE_LOCATION"] = odrChildFrom[0]["FILE_PATH"];
                            oDrNew["ORDER_ID"] = odrChildFrom[0]["ORDER_ID"];
                            if (oDsXrefDetails.Tables["FILES"].Columns.Contains("FILE_ID"))
                                oDrNew["PARENT_FILE_ID"] = odrChildTo[0]["FILE_ID"];
                            oDrNew["PARENT_FILE_NAME"] = odrChildTo[0]["FILE_NAME"];
                            oDrNew["QUANTITY"] = odrChildFrom[0]["QUANTITY"];
                            oDrNew["MATERIAL"] = odrChildFrom[0]["MATERIAL"];


                            #region Trinity_Start_29114
                            if (bResetXrefPath)
                                oDrNew["RESET_XREF_PATH"] = 1;
                            else
                                oDrNew["RESET_XREF_PATH"] = 0;
                            #endregion
                            
                            oDsSchema.Tables["INPUT_MAIN"].Rows.Add(oDrNew);
                            oDsSchema.AcceptChanges();
                            iPos++;
                        }
                    }
                    // AddXrefFiles is called only when at least one row was built. A non-SUCCESS
                    // result becomes an exception, so sMsg ends up in sErr.
                    if (oDsSchema.Tables["INPUT_MAIN"].Rows.Count > 0)
                    {


                        if (oNDocument.AddXrefFiles(ref oDsSchema, ref sMsg) !=
                      Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            throw new Exception(sMsg);
                        }
                    }
                }
                iResult = 1;
            }
            catch (Exception exp)
            {
                sErr = exp.Message.ToString();

            }
            finally
            {
                oNDocument = null;
                oDrNew = null;
                ds = null;
            }
            return iResult;
        }
        #endregion

        /// <summary>
        /// Route api for the current task with the details of the calling task
        /// </summary>
        /// <param name="oRowSelectTask">DataRow from the dataset of Calling task</param>
        /// <param name="oDsTask">Dataset containing task details </param>
        public int BypassTaskCall(DataRow oRowSelectTask, ref DataSet oDsTask, ref string sErr)
        {
            // Returns 1 once the task has been routed or bypassed, and -1 otherwise. With
            // NEXT_STAGE_NAME set, it routes normally only when that stage is the single next
            // stage; in other cases it falls through to a bypass to that stage. Without
            // NEXT_STAGE_NAME, every path routes or returns, so the bypass is never reached.
            int iResult = -1;
            int iAcknowledgeStatus = -1;
            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
            int iTaskId = -1;
            int iStageId = -1;
            string sStageName = string.Empty;
            string sCompiledMsg = string.Empty;
            int iToStageId = -1;
            DataSet oDs = new DataSet();
            int iStageID = -1;
            DataRow[] odrTemp = null;
            try
            {
                // The named stage is looked up among the task's stages with apostrophes doubled.
                // Exactly one match is required; none or several set M_6975 and return -1.
                if (oRowSelectTask["NEXT_STAGE_NAME"] != DBNull.Value && oRowSelectTask["NEXT_STAGE_NAME"].ToString() != string.Empty)
                {
                    iTaskId = Convert.ToInt32(oRowSelectTask["TASK_ID"].ToString());
                    if (oWorkFlow.GetStageIds(iTaskId, "TSK", ref oDs, ref sErr) == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            sStageName = oRowSelectTask["NEXT_STAGE_NAME"].ToString();
                            odrTemp = oDs.Tables[0].Select("STAGE_NAME = '" + sStageName.Replace("'", "''") + "'");
                            if (odrTemp.Length == 1)
                            {
                                iToStageId = Convert.ToInt32(odrTemp[0]["STAGE_ID"]);
                            }
                            else
                            { sErr = WMsg.MsgManager.GetMessage("M_6975"); return iResult; }

                            // The current stage is read from the task's row in oDsTask. If that
                            // row is missing, iStageID stays -1, the next-stage check is skipped,
                            // and control goes on to the bypass.
                            odrTemp = oDsTask.Tables[0].Select("TASK_ID =" + iTaskId);
                            if (odrTemp.Length > 0)
                            {
                                iStageID = Convert.ToInt32(odrTemp[0]["STAGE_ID"].ToString());
                            }

                            if (iStageID != -1)
                            {

                                if (oWorkFlow.GetNextStageIds(iTaskId, "TSK", iStageID, ref oDs, ref sErr) == 1)
                                {
                                    // Normal routing applies only when there is one next stage and
                                    // it is the named one. With next stages {5} and target 5, the
                                    // task is routed with SUBJ_ROUT. With {5, 7}, or with {5} and
                                    // target 7, control leaves these blocks and the bypass below
                                    // moves the task to the target.
                                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count == 1)
                                    {
                                        if (Convert.ToInt32(oDs.Tables[0].Rows[0]["STAGE_ID"]) == iToStageId)
                                        {
                                            sCompiledMsg = oRowSelectTask["SUBJ_ROUT"].ToString();
                                            iStageId = oDs.Tables[0].Rows[0]["STAGE_ID"] == DBNull.Value ? -1 : Convert.ToInt32(oDs.Tables[0].Rows[0]["STAGE_ID"]);
                                            iAcknowledgeStatus = RouteTask(sCompiledMsg, ref oDsTask, oRowSelectTask, iStageId, ref sErr);
                                            if (iAcknowledgeStatus != 1)
                                                return iResult;
                                            else
                                                iResult = 1;

                                            return iResult;

                                        }
                                    }
                                }

                            }
                        }
                    }
                    else return iResult; // Failure Message to be shown from inner method
                }
                else
                {
                    // Without a named stage, the task's row in oDsTask must hold a STAGE_ID, or
                    // M_7223 is returned. If no row matches, the IS_COND read below throws and the
                    // outer catch returns -1.
                    iTaskId = Convert.ToInt32(oRowSelectTask["TASK_ID"].ToString());
                    odrTemp = oDsTask.Tables[0].Select("TASK_ID =" + iTaskId);
                    if (odrTemp.Length > 0)
                    {
                        if (odrTemp[0]["STAGE_ID"] == DBNull.Value || odrTemp[0]["STAGE_ID"].ToString() == string.Empty)
                        {
                            sErr = WMsg.MsgManager.GetMessage("M_7223");
                            return iResult;
                        }

                        iStageID = Convert.ToInt32(odrTemp[0]["STAGE_ID"].ToString());

                    }
                    // Tasks with IS_COND = 1 ask GetNextStageIdsType with 0 and must get exactly
                    // one stage, or M_6421 is returned. They route with the SUBJ_ROUT text.
                    if (Convert.ToInt32(odrTemp[0]["IS_COND"].ToString()) == 1)
                    {
                        if (oWorkFlow.GetNextStageIdsType(iTaskId, "TSK", iStageID, 0, ref oDs, ref sErr) == 1)
                        {
                            if (oDs.Tables[0].Rows.Count == 1)
                            {
                                sCompiledMsg = oRowSelectTask["SUBJ_ROUT"].ToString();
                                iStageId = oDs.Tables[0].Rows[0]["STAGE_ID"] == DBNull.Value ? -1 : Convert.ToInt32(oDs.Tables[0].Rows[0]["STAGE_ID"]);
                                iAcknowledgeStatus = RouteTask(sCompiledMsg, ref oDsTask, oRowSelectTask, iStageId, ref sErr);
                                if (iAcknowledgeStatus == 1)
                                {
                                    iResult = 1;
                                    return iResult;
                                }
                                else
                                    return iResult; // Failure Message to be shown from inner method

                            }
                            else
                            {
                                sErr = WMsg.MsgManager.GetMessage("M_6421"); return iResult;
                            }


                        }
                        else return iResult; // Failure Message to be shown from inner method
                    }

                    else if (oWorkFlow.GetNextStageIds(iTaskId, "TSK", iStageID, ref oDs, ref sErr) == 1)
                    {
                        // Other tasks route to the first stage GetNextStageIds returns, using
                        // MESSAGE instead of SUBJ_ROUT. A DBNull STAGE_ID is passed as -1.
                        if (oDs != null && oDs.Tables.Count > 0)
                        {
                            sCompiledMsg = oRowSelectTask["MESSAGE"].ToString();
                            iStageId = oDs.Tables[0].Rows[0]["STAGE_ID"] == DBNull.Value ? -1 : Convert.ToInt32(oDs.Tables[0].Rows[0]["STAGE_ID"]);
                            iAcknowledgeStatus = RouteTask(sCompiledMsg, ref oDsTask, oRowSelectTask, iStageId, ref sErr);
                            if (iAcknowledgeStatus == 1)
                            {
                                iResult = 1;
                                return iResult;
                            }
                            else
                                return iResult; // Failure Message to be shown from inner method

                        }
                        else
                        {
                            sErr = WMsg.MsgManager.GetMessage("M_7223"); return iResult;
                        }

                    }
                    else return iResult; // Failure Message to be shown from inner method

                }
                #region Bypassing


                // Reached only from the named-stage branch, with iToStageId as the target. Title,
                // message and comments go to ByPass empty. The subject is SUBJ_ROUT, or ByPassed
                // when that is DBNull.
                string sTitle = string.Empty;
                string sMsg = string.Empty;
                string sSubject = string.Empty;
                string sComments = string.Empty;
                string sBypassMsg = string.Empty;
                bool bInitTran = false;
                DataSet ds = new DataSet();
                DataSet dsPass = new DataSet();
                DataTable dtRuntimeInfo = new DataTable();
                string sType = "TSK";

                if (oRowSelectTask["SUBJ_ROUT"] != DBNull.Value)
                    sSubject = oRowSelectTask["SUBJ_ROUT"].ToString();
                else
                {
                    sSubject = "ByPassed";
                }
                iTaskId = Convert.ToInt32(oRowSelectTask["TASK_ID"].ToString());
                int iObjectId = iTaskId;

                // Reads the task's routing history rows with STATUS 0, joined to the stage
                // definitions of its workflow team. Run id, team and object come from the first
                // row; if there are no rows, that access throws and the outer catch returns -1.
                string[] oArrKey = { "*,SELECT WR.RUN_ID, WR.OBJECT_ID, ROUTING_ID, WR.ROUTING_SUB_ID, SENT_BY, FROM_STAGE_ID, SENT_TO_STAGE_ID STAGE_ID, SENT_TO,OBJECT_TYPE,WR.GUIDED_UNGUIDED, WR.WF_TEAM_ID,STAGE_TYPE, STAGE_NAME " +
                        " FROM WF_RUN WR " +
                        " INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID " +
                        " INNER JOIN WF_TEAM_STAGE_DET SD ON  WR.WF_TEAM_ID = SD.WF_TEAM_ID AND SD.STAGE_ID = RH.SENT_TO_STAGE_ID " +
                        " WHERE OBJECT_ID =" + iTaskId + " AND RH.STATUS =0 AND OBJECT_TYPE ='TSK'"
                    };


                iAcknowledgeStatus = oTools.GetData(oTools.Native, oArrKey, ref dsPass, ref sErr);
                if (iAcknowledgeStatus != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    return iResult;
                }
                // ShowRunTime fills dtRuntimeInfo for this task. Both this call and the query
                // above must return SUCCESS, or the method returns -1 before any transaction
                // starts.
                int iShowRunTimeStatus = oWorkFlow.ShowRunTime(iObjectId, sType, ref dtRuntimeInfo, ref sErr);
                if (iShowRunTimeStatus != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    return iResult;
                }
                sType = dsPass.Tables[0].Rows[0]["OBJECT_TYPE"].ToString();
                iObjectId = Convert.ToInt32(dsPass.Tables[0].Rows[0]["OBJECT_ID"].ToString());
                int iRunId = Convert.ToInt32(dsPass.Tables[0].Rows[0]["RUN_ID"].ToString());
                int iWFTeamId = Convert.ToInt32(dsPass.Tables[0].Rows[0]["WF_TEAM_ID"].ToString());

                // ROW_STATUS O and RUN_ID are added only when ShowRunTime did not supply them.
                // Existing rows are filled in, so every row carries both values when it reaches
                // ByPass.
                if (!dtRuntimeInfo.Columns.Contains("ROW_STATUS"))
                {
                    dtRuntimeInfo.Columns.Add("ROW_STATUS");
                    foreach (DataRow dr in dtRuntimeInfo.Rows)
                    {
                        dr["ROW_STATUS"] = "O";
                    }
                }

                if (!dtRuntimeInfo.Columns.Contains("RUN_ID"))
                {
                    dtRuntimeInfo.Columns.Add("RUN_ID", System.Type.GetType("System.Int32"));
                    foreach (DataRow dr in dtRuntimeInfo.Rows)
                    {
                        dr["RUN_ID"] = iRunId;
                    }
                }

                ds.Tables.Add(dtRuntimeInfo);

                // Only the target stage's runtime rows are passed on: the table is copied,
                // filtered on STAGE_ID = iToStageId, and the matches merged into dsRuntime. With
                // rows for stages 5 and 7 and target 7, dsRuntime keeps just the stage 7 rows.
                DataSet dsNextGrp = new DataSet();
                dsNextGrp.Tables.Add(ds.Tables[0].Copy());
                DataRow[] arrDrNextGrp = dsNextGrp.Tables[0].Select("STAGE_ID = " + iToStageId);
                DataSet dsRuntime = new DataSet();
                dsRuntime.Merge(arrDrNextGrp);

                try
                {
                    // bInitTran is passed by ref to BeginTrans, RollBack and Commit, so all three
                    // work on the same transaction state. A failed begin returns -1 before ByPass
                    // runs.
                    iAcknowledgeStatus = oWorkFlow.BeginTrans(ref bInitTran, ref sErr);
                    if (iAcknowledgeStatus != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        return iResult;
                    }


                    // ByPass runs as a Route operation to iToStageId, using the routing rows in
                    // dsPass and the filtered runtime rows. Any non-SUCCESS result rolls back and
                    // returns -1.
                    iAcknowledgeStatus = oWorkFlow.ByPass(sTitle, iToStageId, sMsg, sSubject, sComments, Shared.Enumerators.Workflow.WorkflowOperation.Route, ref dsPass, ref dsRuntime, ref sErr, ref sBypassMsg);
                    if (iAcknowledgeStatus != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        oWorkFlow.RollBack(ref bInitTran);
                        return iResult;
                    }

                    // Commit runs only after a successful ByPass. The result of that Commit
                    // decides whether the method returns -1.
                    iAcknowledgeStatus = oWorkFlow.Commit(ref bInitTran, ref sErr);
                    if (iAcknowledgeStatus != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        return iResult;
                    }
                }
                catch (Exception exTran)
                {
                    // Any exception inside the transaction is rolled back and reported through
                    // sErr, and the method returns -1.
                    oWorkFlow.RollBack(ref bInitTran);
                    sErr = exTran.Message;
                    return iResult;
                }




                ds = null; dsPass = null; dtRuntimeInfo = null; dsRuntime = null; dsNextGrp = null;

                #endregion
                
                // Reached only after the bypass transaction has been committed.
                return iResult = 1;
            }
            catch (Exception ex)
            {
                // Exceptions outside the transaction block, such as a missing column or an empty
                // row match, end in -1 with the message in sErr.
                sErr = ex.Message;
                return iResult;
            }
            finally
            {
                oDs = null;
            }
        }
    }
}
