/*
 * Validates the rows of the DOCUMENTS table and turns each valid row into gateway rows: one main
 * row, plus a correspondence row and custom property rows where they apply. It then submits those
 * rows in chunks by PROCESS_ID. PROCESS_ID, the input position plus one, is the only key that ties
 * an input row to its gateway rows and to the gateway's results. After each chunk is saved,
 * statuses and new ids are written back to the input rows, and reply and project or task links are
 * made. Composite files and mail attachments are handled, and client comment documents and
 * associated files go out in two more gateway calls.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using Shared;
using Nucleus_GateWay;
using Utilities;
using WMsg;

namespace Document
{
    public partial  class DocumentTools : IDisposable
    {
        /// <summary>
        /// Saves every row of the DOCUMENTS table in one pass and returns 1 when the batch has been
        /// processed, -1 on an error or a -3 match result, and -3 when bSave is false. A failed row
        /// does not fail the call; each input row instead gets COMMENTS, IS_SUCCESS and
        /// DOCUMENT_ADDED set to record its own result.
        /// </summary>
        public int SaveDoc(bool bSave, ref DataSet oDsDocumentsToSave, ref DataSet oDsLinkRevTrans, ref DataSet oDsWFUsers, ref DataSet oDsCustomDoc, ref DataSet oDsMails, ref List<string> oListString, ref string sErr, ref DataSet oDsNucleusDocument, int iSubmittalId = -1)
        {
            // oDsMatch is used only for submittal chunks. It receives a copy of the chunk with the
            // table names swapped back, so MatchingTasks reads the document rows from INPUT_MAIN.
            // The chunk sent to the gateway keeps its submittal layout, with the documents in
            // INPUT_DOC_DETAILS.
            DataSet oDsMatch = new DataSet();
            // Holds the client comment documents built during post-processing. Rows are added for
            // each saved document that has comments, sent with AddDocument once all rows of the
            // chunk are processed, and then cleared. Each gateway call therefore carries only the
            // comments of the current chunk.
            DataSet oDsDocument = new DataSet();
            // One return code slot shared by GetData, GetDate, MatchingTasks, AddasReply and the
            // link calls. Each check has to read it before the next call overwrites it. For
            // example, the GetDate result of the build loop is tested only after the custom
            // property copy, and nothing between the two assigns iReturn.
            int iReturn = -1;
            string sAprrovalCode = string.Empty;
            int iAreaCodeIDIndex = -1;
            int iSystemIDIndex = -1;
            int iDocID = 0;
            int iDocIDMass = 0;
            int iFileID = -1;
            int iAddPhyDoc = -1;
            int iGenoTypeIndex = 0;
            // -2 marks a document with no project throughout this method. The build loop turns any
            // project that is not positive into -2, the duplicate file queries then search
            // ORDER_ID=-2, and the correspondence linking treats -2 as having no project or task
            // to link to.
            int iProjectIDIndex = -2;
            int iRevNoIndex = 0;
            int iTaskIDIndex = 0;
            int iDocType = 0;
            int iLinkedGeno = 0;
            int iIsCorrespondence = 0;
            int iLinkedCorrespondenceID = -1;
            int iLinkedWBSID = -1;
            int iLinkedToGeno = -1;
            int iLinkedToPrjOrTask = -1;
            int iLinkedTo = -1;
            int iLinkedToID = -1;
            int isTaskDoc = 0;
            int iTaskIdForPackaging = 0;
            int iWFTeamID = -1;
            int iTempWf = -1;
            int iRevID = -1;
            // -1 here means no linked internal revision. When it holds any other value, the user
            // revision index is taken from it, and the user series from iRevID, instead of the
            // user revision number being looked up in REV_SERIES_DTL_MSTR.
            int iLinkedIntRevID = -2;
            int iPriority = 0;
            int docType = -1;
            // The batch flags below stay -1 when their column is absent. When the column is
            // present but holds no number they become 0, because int.TryParse writes 0 on failure.
            // A test such as "== 1" therefore treats the two cases alike, while "!= 1" is true for
            // both.
            int iFromWFLink = -1;
            int iFromExplorer = -1;
            int iIsFromWorkspace = -1;
            int iMailDragDrop = -1;
            int iIsAttachedUser = -1;
            int iComposition = -1;
            int iCorrID = -1;
            int iIsLcs = -1;
            int iSameCorrespondence = 0;
            // Receives _ADD_REVISION_ from each gateway result row during post-processing. The
            // same value is also copied onto the matching input row, so the caller can see it per
            // document.
            int iAddasReply = -1;
            int iIsFileExitsInFM = 0;
            // Pairs each attachment's INPUT_MAIN row with its attachment row in oDsAssoDoc. It is
            // never reset, so the numbering continues across chunks. Two attachments in the first
            // chunk take 1 and 2, and the first attachment of the next chunk takes 3.
            int jqAssocColumn = 0;
            string sLinkedWBSName = string.Empty;
            string sExt_Temp = string.Empty;
            string sExt = string.Empty;
            string sPhysicalFilePath = string.Empty;
            string sCreatedBy = string.Empty;
            string sRetVal = string.Empty;
            string sEndOfLife = string.Empty;
            string sExpectedReceiptDate = string.Empty;
            string sReplyRecDate = string.Empty;
            string sReplyExpectedFromUserLogin = string.Empty;
            string sReplyByUserLogin = string.Empty;
            string sLetterDate = string.Empty;
            string sCorrIssueDate = string.Empty;
            string sOriginalDate = string.Empty;
            string sReplyToBeGivenByDate = string.Empty;
            string sExpectedReplyDate = string.Empty;
            string sMailReceived = string.Empty;
            string sLcsStatusCode = string.Empty;
            string sRevisionNumber = string.Empty;
            string fileFullPath = string.Empty;
            string sFileName = string.Empty;
            string sLocalErr = string.Empty;
            string sRefDocumentNo = string.Empty;
            string strFilter = string.Empty;
            string FName = string.Empty;
            string Fext = string.Empty;
            FileInfo fileInfo = null;
            string[] sFullWBSSegmentNames = new string[1];
            string[] sLinkDrFilter = new string[1];
            DateTime pdDate;
            DataRow oDrLink = null;
            DataRow[] arrSuccess = null;
            DataRow[] drCommentRows = null;
            DataRow[] arrRevision = null;
            DataRow[] oDRDocReturn = null;
            DataTable dt = new DataTable();
            DataTable dtRuns = new DataTable();
            DataSet oDsToAdd = new DataSet();
            DataSet oDsLinkedToLinkCorrespondence = new DataSet();
            DataSet dsGetData = new DataSet();
            DataSet dsFile_Id = new DataSet();
            DataSet dsRunId = new DataSet();
            DataSet oDSNucleus = new DataSet();
            DataSet oDsChar = null;
            decimal dPercentActual;
            int iDocOriginType = -1;
            string sApprovalNumber = string.Empty;
            // Every helper is built on the class's oTools passed by reference. They all share the
            // same tools object, including the GenoKey and upload flag that the loops set on it
            // before calling them.
            Utilities.DocumentTools oUtilDocumentTools = new Utilities.DocumentTools(ref oTools);
            // A second instance of this class, used in post-processing for the eight-argument
            // AddasReply. That overload returns the parent correspondence of a reply reference
            // together with its project, task or WBS link target.
            DocumentTools objExceptionHandling = new DocumentTools(ref oTools);
            FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
            CustomProperties.Custom oCustom = new CustomProperties.Custom(ref oTools);
            WBSPublicTools oWBSTools = new WBSPublicTools(ref oTools);
            Nucleus_GateWay.cSecurity oSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
            // Personal folder of the current row. It chooses the folder-restricted list values for
            // custom properties and, with bulk handling, the folder each saved document is filed
            // in.
            int iPersonalFolderId = -1;
            int idocid = -1;
            string sDocumentNum = string.Empty;
            string sSheetNum = string.Empty;
            DataSet oDsBindlov = new DataSet();
            // Counts the saved documents that have client comments, and serves as PROCESS_ID for
            // their rows in oDsDocument. It is not reset between chunks, so these ids keep rising
            // even though oDsDocument is emptied after each chunk.
            int iCCProcessID = 0;
            Nucleus_GateWay.cDocument oDocumentGW;
            Nucleus_GateWay.cFileManager oFileGateway;
            // Per-row outcomes are not taken from this value. They are read from the
            // _PROCESS_STATUS_ and _NUCLEUS_ERROR_MESSAGE_ columns of the tables the gateway hands
            // back.
            NucleusEnumerators.ReturnCode_Nucleus eResult;

            // Clears the per-row result columns first, so that a row skipped later by a continue
            // reports failure rather than a result left over from an earlier run.
            // IS_ATTACHMENT_ADDED is written without being checked, so a table that has the other
            // three columns must also have it.
            if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("COMMENTS") && oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("IS_SUCCESS") && oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("DOCUMENT_ADDED"))
            {
                for (int iIndex = 0; iIndex < oDsDocumentsToSave.Tables["DOCUMENTS"].Rows.Count; iIndex++)
                {
                    oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = "";
                    // IS_SUCCESS 0 is the starting state of every row. Only the per-chunk result
                    // pass raises it to 1, and only when none of the rows in that chunk failed.
                    oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_SUCCESS"] = 0;
                    oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOCUMENT_ADDED"] = 0;
                    oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_ATTACHMENT_ADDED"] = 0;
                }
            }
            // Filled with the associated document schema. The code writes the saved document id
            // and revision of each attachment into INPUT_MAIN (Tables[0]) and the file details
            // into Tables[1]. The two rows of one attachment share a PROCESS_ID taken from
            // jqAssocColumn.
            DataSet oDsAssoDoc = new DataSet();
            // The gateway call below fills this dataset with the add-document schema. It is also
            // what the method passes back to the caller, replaced by the merged chunk results once
            // saving is done.
            oDsNucleusDocument = null;
            DataSet dsBandedCustom = null;
            DataRow[] arr = null;
            DataRow[] arrFailed = null;
            DataRow[] drReturn = null;
            DataRow[] drFailedRows = null;
            DataRow oDrToAdd = null;
            DataRow drReturnWithMessages = null;
            // Error text of the gateway calls. Post-processing empties it at the start of each
            // row, so a message left by an earlier row is not copied into a later row's comment.
            string sGWErr = string.Empty;
            string oSSFilePath = string.Empty;
            try
            {
                // The flags are read from the first row only and apply to the whole batch. This
                // needs at least one row, because Rows[0] throws on an empty table.
                if (oDsDocumentsToSave.Tables["Documents"].Columns.Contains("IS_FROM_TASKDETAILS"))
                    int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[0]["IS_FROM_TASKDETAILS"].ToString(), out iFromWFLink);
                // The column test uses the name "Documents" and the row read uses "DOCUMENTS". A
                // DataTableCollection lookup falls back to a case-insensitive match when no table
                // has the exact name, so both refer to the same table.
                if (oDsDocumentsToSave.Tables["Documents"].Columns.Contains("IS_FROM_EXPLORER"))
                    int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[0]["IS_FROM_EXPLORER"].ToString(), out iFromExplorer);
                if (oDsDocumentsToSave.Tables["Documents"].Columns.Contains("IS_ATTACH"))
                    int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[0]["IS_ATTACH"].ToString(), out iIsAttachedUser);
                if (oDsDocumentsToSave.Tables["Documents"].Columns.Contains("MAIL_DRAG_DROP"))
                    int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[0]["MAIL_DRAG_DROP"].ToString(), out iMailDragDrop);
                // A batch with IS_FROM_WORKKSPACE set to 1 never sends an LCS_CODE, for the main
                // documents or for the client comment documents built from them.
                if (oDsDocumentsToSave.Tables["Documents"].Columns.Contains("IS_FROM_WORKKSPACE"))
                    int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[0]["IS_FROM_WORKKSPACE"].ToString(), out iIsFromWorkspace);

                // LINK_DETAILS records the file name and project pairs already taken in this
                // batch. It lets two rows in the same import be caught as duplicates before either
                // of them reaches the database.
                oDsToAdd = new DataSet();
                oDsToAdd.Tables.Add("LINK_DETAILS");
                oDsToAdd.Tables["LINK_DETAILS"].Columns.Add("FILE_NAME", typeof(string));
                oDsToAdd.Tables["LINK_DETAILS"].Columns.Add("ORDER_ID", typeof(int));

                // This one gateway object serves the schema calls, each chunk's AddDocument, the
                // reply links, and the client comment and attachment submissions. It is created
                // before any row is read.
                oDocumentGW = new Nucleus_GateWay.cDocument(ref this.oTools);
                // The same schema is fetched twice. oDsNucleusDocument carries the main batch, and
                // oDsDocument carries the client comment documents that are built later and
                // submitted on their own.
                if (!(oDocumentGW.GetSchema_Document(NucleusEnumerators.Document.Operations.Add_Document, ref oDsNucleusDocument, ref sGWErr) == NucleusEnumerators.ReturnCode_Nucleus.Success)) throw new Exception(sGWErr);
                if (!(oDocumentGW.GetSchema_Document(NucleusEnumerators.Document.Operations.Add_Document, ref oDsDocument, ref sGWErr) == NucleusEnumerators.ReturnCode_Nucleus.Success)) throw new Exception(sGWErr);
                // The attachment schema is filled during post-processing and sent with
                // AddAssoDocument after each chunk. Its two tables are then emptied for the next
                // chunk.
                if (!(oDocumentGW.GetSchemaAddAssoDocument(ref oDsAssoDoc, ref sGWErr) == NucleusEnumerators.ReturnCode_Nucleus.Success)) throw new Exception(sGWErr);

                // CC_NO lets each attachment row be matched later to the client comment document
                // whose FILE_ID it must receive.
                if (!oDsAssoDoc.Tables["INPUT_DOC_ATTACHMENTS"].Columns.Contains("CC_NO"))
                {
                    oDsAssoDoc.Tables["INPUT_DOC_ATTACHMENTS"].Columns.Add("CC_NO", typeof(string));
                }

                // Columns the schema may lack are added before any row is built. Assigning a value
                // to a column that does not exist throws ArgumentException, which the catch would
                // turn into a failure of the whole call.
                if (!oDsNucleusDocument.Tables["INPUT_DOC_CORRESPONDENCE"].Columns.Contains("TEMPLATE_ID"))
                {
                    oDsNucleusDocument.Tables["INPUT_DOC_CORRESPONDENCE"].Columns.Add("TEMPLATE_ID", typeof(int));
                }
                
                // ORIGINAL_F_NAME carries the input FILE_NAME. The client comment schema in
                // oDsDocument gets the same column below, because its rows are built with the same
                // column set.
                if (!oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("ORIGINAL_F_NAME"))
                {
                    oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Add("ORIGINAL_F_NAME", typeof(string));
                }
                if (!oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("UNIQUE_ID"))
                {
                    // UNIQUE_ID is copied only when the input table also has that column.
                    // Otherwise it stays DBNull in every gateway row.
                    oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Add("UNIQUE_ID", typeof(int));
                }
                // PROCESS_ID ties an input row to its gateway row and custom property rows. It is
                // added here so that rows skipped before numbering still have the column, holding
                // DBNull.
                if (!oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("PROCESS_ID"))
                {
                    oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Add("PROCESS_ID", typeof(int));
                }
                // FILE_ID and CORR_ID are added so that post-processing can write the saved file
                // and correspondence ids back to the input. In a submittal call FILE_ID is also
                // the source of FILE_ID_SUBMITTAL.
                if (!oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("FILE_ID"))
                {
                    oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Add("FILE_ID", typeof(int));
                }
                if (!oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("CORR_ID"))
                {
                    oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Add("CORR_ID", typeof(int));
                }

                if (!oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("TEMPLATE_FILE_NAME_LOGIC"))
                {
                    oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Add("TEMPLATE_FILE_NAME_LOGIC", typeof(string));
                }

                if (!oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("TEMPLATE_FILE_NAME_LOGIC"))
                {
                    oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Add("TEMPLATE_FILE_NAME_LOGIC", typeof(string));
                }
                if (!oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("REVISION_STATUS"))
                {
                    // REVISION_STATUS receives 0, 1 or 2 from the build loop. REVISED_ON receives
                    // the revision date re-formatted to year, month, day and 24-hour time.
                    oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Add("REVISION_STATUS", typeof(int));
                }
                if (!oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("REVISED_ON"))
                {
                    oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Add("REVISED_ON", typeof(DateTime));
                }               

                if (!oDsDocument.Tables["INPUT_MAIN"].Columns.Contains("ORIGINAL_F_NAME"))
                {
                    oDsDocument.Tables["INPUT_MAIN"].Columns.Add("ORIGINAL_F_NAME", typeof(string));
                }
                if (!oDsDocument.Tables["INPUT_MAIN"].Columns.Contains("REVISION_STATUS"))
                {
                    oDsDocument.Tables["INPUT_MAIN"].Columns.Add("REVISION_STATUS", typeof(int));
                }
                if (!oDsDocument.Tables["INPUT_MAIN"].Columns.Contains("REVISED_ON"))
                {
                    oDsDocument.Tables["INPUT_MAIN"].Columns.Add("REVISED_ON", typeof(DateTime));
                }

                // FILE_ID_SUBMITTAL exists only in a submittal call. Its presence makes the build
                // loop copy each row's FILE_ID into it, and the submittal step reads it back as
                // SUBMITTAL_FILE_ID.
                if (iSubmittalId > 0)
                {
                    if (!oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("FILE_ID_SUBMITTAL"))
                    {
                        oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Add("FILE_ID_SUBMITTAL", typeof(int));
                    }
                }

                // First pass, for correspondence only (GENO_TYPE 1). It checks that every supplied
                // date parses, marks the bad rows, and aborts the whole batch if any row failed.
                int iDateError = 0;
                // This pass only proves that the dates parse. The formatted strings it leaves in
                // the date variables are not sent, because the build loop parses every date again
                // for each row.
                for (int iIndex = 0; iIndex < oDsDocumentsToSave.Tables["DOCUMENTS"].Rows.Count; iIndex++)
                {                    
                    // iDocType is not reset here, so a row with an empty GENO_TYPE keeps the
                    // previous row's type.
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["GENO_TYPE"].ToString() != string.Empty)
                        iDocType = Convert.ToInt32(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["GENO_TYPE"].ToString());

                    // For type 1 rows all seven date columns are read, so each must exist in the
                    // input table whenever a correspondence row is present. Reading a missing
                    // column throws and ends the call with -1.
                    if (iDocType == 1)
                    {
                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["LETTER_DATE"].ToString().Trim().Length > 0)
                        {
                            // An empty date is allowed. Only text that is present but does not
                            // parse fails the row. The continue skips the remaining date checks
                            // for that row, so only the first bad date is reported.
                            if (DateTime.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["LETTER_DATE"].ToString().Trim(), out pdDate))
                                sLetterDate = Convert.ToDateTime(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["LETTER_DATE"].ToString()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
                            else
                            {
                                // iDateError only records that some row failed. The loop carries
                                // on, so every correspondence row has its own first bad date
                                // reported in COMMENTS before the batch is aborted below.
                                iDateError = 1;
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = "Please provide a valid Letter date.";
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_SUCCESS"] = 0;
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOCUMENT_ADDED"] = 0;
                                continue;
                            }
                        }

                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["CORR_ISSUE_DATE"].ToString().Trim().Length > 0)
                        {
                            // Issue and receipt dates use the year-first 24-hour pattern. Letter,
                            // reply, expected and mail-received dates use day-first 12-hour time
                            // with AM/PM. The build loop repeats the same patterns, so a change
                            // has to be made in both places.
                            if (DateTime.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["CORR_ISSUE_DATE"].ToString().Trim(), out pdDate))
                                sCorrIssueDate = Convert.ToDateTime(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["CORR_ISSUE_DATE"].ToString()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                            else
                            {
                                iDateError = 1;
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = "Please provide a valid Issue date.";
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_SUCCESS"] = 0;
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOCUMENT_ADDED"] = 0;
                                continue;
                            }                           
                        }

                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["RECEIPT_DATE"].ToString().Trim().Length > 0)
                        {
                            if (DateTime.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["RECEIPT_DATE"].ToString().Trim(), out pdDate))
                                sMailReceived = Convert.ToDateTime(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["RECEIPT_DATE"].ToString()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")).ToString();
                            else
                            {
                                iDateError = 1;
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = "Please provide a valid Receipt date.";
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_SUCCESS"] = 0;
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOCUMENT_ADDED"] = 0;
                                continue;                                
                            }
                        }

                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REPLAY_RECEIPT_DATE"].ToString().Trim().Length > 0)
                        {
                            if (DateTime.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REPLAY_RECEIPT_DATE"].ToString().Trim(), out pdDate))
                                sReplyRecDate = Convert.ToDateTime(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REPLAY_RECEIPT_DATE"].ToString()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US")).ToString();
                            else
                            {
                                iDateError = 1;
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = "Please provide a valid Reply Receipt date.";
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_SUCCESS"] = 0;
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOCUMENT_ADDED"] = 0;
                                continue;
                            }
                        }

                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXPECTED_REV_DATE"].ToString().Trim().Length > 0)
                        {
                            if (DateTime.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXPECTED_REV_DATE"].ToString().Trim(), out pdDate))
                                sExpectedReceiptDate = Convert.ToDateTime(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXPECTED_REV_DATE"].ToString()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US")).ToString();
                            else
                            {
                                iDateError = 1;
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = "Please provide a valid Expected Receipt date.";
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_SUCCESS"] = 0;
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOCUMENT_ADDED"] = 0;
                                continue;
                            }                            
                        }

                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXPECTED_REPLY_DATE"].ToString().Trim().Length > 0)
                        {
                            if (DateTime.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXPECTED_REPLY_DATE"].ToString().Trim(), out pdDate))
                                sExpectedReplyDate = Convert.ToDateTime(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXPECTED_REPLY_DATE"].ToString()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
                            else
                            {
                                iDateError = 1;
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = "Please provide a valid Expected Reply date.";
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_SUCCESS"] = 0;
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOCUMENT_ADDED"] = 0;
                                continue;
                            }                                                                      
                        }

                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["MAIL_REVD_DATE"].ToString().Trim().Length > 0)
                        {
                            if (DateTime.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["MAIL_REVD_DATE"].ToString().Trim(), out pdDate))
                                sOriginalDate = Convert.ToDateTime(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["MAIL_REVD_DATE"].ToString()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US")).ToString();
                            else
                            {
                                iDateError = 1;
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = "Please provide a Mail Recieved date.";
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_SUCCESS"] = 0;
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOCUMENT_ADDED"] = 0;
                                continue;
                            }                            
                        }
                    }
                }
                // A single bad correspondence date aborts the whole batch before anything is sent.
                // The catch block returns -1 and puts this message in sErr.
                if (iDateError == 1)
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Select("IS_SUCCESS = '0'").Length != 0)
                        throw new Exception("Failed to add document. Please refer comments.");

                // Second pass: builds one INPUT_MAIN row per input row. Every per-row variable is
                // reset at the top so that nothing leaks from the row before.
                for (int iIndex = 0; iIndex < oDsDocumentsToSave.Tables["DOCUMENTS"].Rows.Count; iIndex++)
                {
                    // Rows that leave through continue before PROCESS_ID is assigned are passed
                    // over by the custom property, removal and result steps, which all skip a
                    // DBNull PROCESS_ID.
                    iComposition = -1;
                    iGenoTypeIndex = 0;
                    iProjectIDIndex = -1;
                    docType = -1;
                    iDocType = 0;
                    iWFTeamID = -1;
                    sEndOfLife = string.Empty;
                    sLcsStatusCode = string.Empty;
                    sRevisionNumber = string.Empty;
                    strFilter = string.Empty;
                    FName = string.Empty;
                    oDrLink = null;
                    dsGetData = null;
                    // dsGetData is renewed for each row, so that an ICOUNT left by the previous
                    // row's query cannot be read as this row's result.
                    dsGetData = new DataSet();
                    Fext = string.Empty;
                    sLinkDrFilter = new string[1];
                    iLinkedIntRevID = -1;
                    iRevID = -1;
                    iIsCorrespondence = 0;
                    iIsLcs = -1;
                    iAddPhyDoc = 0;
                    iAreaCodeIDIndex = -1;
                    iSystemIDIndex = -1;
                    sAprrovalCode = "";
                    oDrToAdd = null;
                    // The new row is not added to INPUT_MAIN until every field is set. A row that
                    // hits continue before that point is dropped together with its half-filled
                    // DataRow, so INPUT_MAIN never holds partly built rows.
                    oDrToAdd = oDsNucleusDocument.Tables["INPUT_MAIN"].NewRow();
                    sCreatedBy = oTools.LoginName;

                    // DOCUMENT_GENEALOGYID becomes GENO_KEY, and TryParse gives 0 for text that is
                    // not a number. The custom property copy below reads the same column with
                    // Convert.ToInt32, which throws on such text and ends the whole call with -1
                    // whenever custom property rows are supplied.
                    int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOCUMENT_GENEALOGYID"].ToString(), out iGenoTypeIndex);
                    // A row with no positive project is given project -2, which the later code
                    // treats as "no project". It is used as such in the ORDER_ID filters and as
                    // the marker that falls back to the default linking.
                    int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["PROJECT_ID"].ToString(), out iProjectIDIndex);
                    // A positive team is sent as DOC_WF_TEAM_ID. A value of 0, an empty value or
                    // text that is not a number sends no team.
                    int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["WF_TEAM_ID"].ToString(), out iWFTeamID);
                    int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["TASK_ID"].ToString(), out iTaskIDIndex);

                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("AREACODE_ID"))
                    {
                        int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["AREACODE_ID"].ToString(), out iAreaCodeIDIndex);
                    }

                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("SYSTEM_ID"))
                    {
                        int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["SYSTEM_ID"].ToString(), out iSystemIDIndex);
                    }

                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("APR_REQ_CODE"))
                    {
                        // The approval code is taken as text here. The INPUT_MAIN row receives it
                        // only when both tables have an APR_REQ_CODE column.
                        sAprrovalCode = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["APR_REQ_CODE"].ToString();
                    }
                    // Example: PROJECT_ID empty, 0 or -5 leaves iProjectIDIndex at 0 or -5, and
                    // this line turns it into -2. Project 7 stays 7.
                    if (!(iProjectIDIndex > 0)) iProjectIDIndex = -2;
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["END_OF_LIFE"].ToString().Length > 0)
                    {
                        // The raw END_OF_LIFE text is kept here and later sent exactly as given,
                        // once the check below has proved that it parses.
                        sEndOfLife = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["END_OF_LIFE"].ToString();
                    }

                    // END_OF_LIFE is only checked to see whether it parses; the formatted result
                    // is thrown away. The raw text is what gets sent later.
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["END_OF_LIFE"].ToString().Length > 0)
                    {
                        try
                        {
                            // Convert.ToDateTime reads the text in the current culture.
                            // END_OF_LIFE must therefore parse in the culture the process runs
                            // under, even though the discarded output would be in en-US format.
                            Convert.ToDateTime(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["END_OF_LIFE"].ToString()).ToString("dd-MMM-yyyy", CultureInfo.CreateSpecificCulture("en-US"));
                        }
                        catch (Exception)
                        {
                            // M_17421 is a message template, filled with the field label as its
                            // only argument.
                            oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = string.Format(MsgManager.GetMessage("M_17421"), "End Of Life");
                            oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_SUCCESS"] = 0;
                            oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOCUMENT_ADDED"] = 0;
                            continue;
                        }
                    }
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("EXT_AGENCY_TRN_RCPT_DATE"))
                    {
                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXT_AGENCY_TRN_RCPT_DATE"].ToString().Length > 0)
                        {
                            try
                            {
                                // The same parse-only check as for END_OF_LIFE, applied to the
                                // external agency receipt date when the column exists.
                                Convert.ToDateTime(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXT_AGENCY_TRN_RCPT_DATE"].ToString()).ToString("dd-MMM-yyyy", CultureInfo.CreateSpecificCulture("en-US"));
                            }
                            catch (Exception)
                            {
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = string.Format(MsgManager.GetMessage("M_17421"), "External Agency Transmittal Number");
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_SUCCESS"] = 0;
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOCUMENT_ADDED"] = 0;
                                continue;
                            }
                        }                        
                    }
                    // Unlike in the first pass, iDocType was reset to 0 at the top of this loop. A
                    // row with an empty GENO_TYPE is therefore built as a normal document with
                    // DOC_TYPE 1.
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["GENO_TYPE"].ToString() != string.Empty)
                        iDocType = Convert.ToInt32(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["GENO_TYPE"].ToString());

                    // GENO_TYPE 1 is sent as DOC_TYPE 2 (correspondence) and every other type as
                    // DOC_TYPE 1. Incoming correspondence keeps direction 0. Outgoing
                    // correspondence, or correspondence with no type given, gets direction 1.
                    if (iDocType == 1)
                    {
                        docType = 2;

                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["CORRESPONDENCE_TYPE"].ToString() != string.Empty)
                        {
                            // Only the exact text OUTGOING sets direction 1. INCOMING, a
                            // lower-case value or any other non-empty text leaves direction 0.
                            if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["CORRESPONDENCE_TYPE"].ToString() == "OUTGOING")
                            {
                                iIsCorrespondence = 1;
                            }
                        }
                        else
                        {
                            iIsCorrespondence = 1;
                        }
                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["CORRESPONDENCE_REF_NO"].ToString().Length > 0)
                        {
                            // The later reply-linking steps read CORRESPONDENCE_REF_NO from the
                            // input row again. They do not use this variable, which
                            // CheckExistingCorrespondence receives by reference.
                            sRefDocumentNo = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["CORRESPONDENCE_REF_NO"].ToString();                            
                            // A row whose reply reference does not resolve to an existing
                            // correspondence (result < 1) fails with the error text that the check
                            // returned.
                            iSameCorrespondence = CheckExistingCorrespondence(ref sRefDocumentNo, ref sErr);
                            if (iSameCorrespondence < 1)
                            {
                                // sErr is the caller's ref argument, so the check's message also
                                // stays there unless a later step overwrites it.
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = sErr;
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_SUCCESS"] = 0;
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOCUMENT_ADDED"] = 0;
                                continue;
                            }
                        }
                    }
                    else
                    {
                        docType = 1;
                    }
                    // IS_ADD_PHY_DOC 1 means a physical file comes with the row. Only then is its
                    // file name checked for duplicates. Any other value marks the document as
                    // having no physical file.
                    int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_ADD_PHY_DOC"].ToString(), out iAddPhyDoc);
                    // Duplicate check for files that will be linked automatically. For an
                    // extension with ALLOW_LINKING = 1, the original file name must be unique
                    // within the project, both in the database and within this batch. For example,
                    // two rows that both hold A.pdf for project 7 will fail the second one.
                    if (iAddPhyDoc == 1)
                    {
                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["FILE_PATH"].ToString().Length > 0)
                        {
                            // Example: a FILE_PATH ending in \in\A.pdf gives FName A.pdf and Fext
                            // .pdf. The EXTENSION values in oDsLinkRevTrans must include the
                            // leading dot to match.
                            FName = Path.GetFileName(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["FILE_PATH"].ToString());
                            Fext = Path.GetExtension(FName);

                            if (oDsLinkRevTrans != null && oDsLinkRevTrans.Tables.Count > 0 && oDsLinkRevTrans.Tables[0].Rows.Count > 0)
                            {                             
                                strFilter = "EXTENSION =  '" + Fext + "' AND ALLOW_LINKING = 1";
                                if (oDsLinkRevTrans.Tables[0].Select(strFilter).Length != 0)
                                {
                                    // The two queries differ only in ORDER_ID: -2 for a row
                                    // without a project, otherwise the project id. The file name
                                    // is matched through FILE_INDEX.ORIGINAL_F_NAME.
                                    if (!(iProjectIDIndex > 0))
                                    {
                                        sLinkDrFilter[0] = "*, SELECT COUNT(*) AS ICOUNT FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID  WHERE FI.ORIGINAL_F_NAME =  N'" + oTools.CompileSQL(FName) + "' AND ORDER_ID=-2";
                                    }
                                    else
                                    {
                                        sLinkDrFilter[0] = "*, SELECT COUNT(*) AS ICOUNT FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID  WHERE FI.ORIGINAL_F_NAME =  N'" + oTools.CompileSQL(FName) + "' AND ORDER_ID=" + iProjectIDIndex.ToString();
                                    }
                                    // Each string of the array is one query for GetData. A return
                                    // of -1 means failure, with the message left in sLocalErr.
                                    iReturn = oTools.GetData(oTools.Native, sLinkDrFilter, ref dsGetData, ref sLocalErr);
                                    if (iReturn == -1)
                                    {
                                        oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = sLocalErr;
                                        oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_SUCCESS"] = 0;
                                        // A failure here sets IS_SUCCESS but not DOCUMENT_ADDED.
                                        // The row still drops out before INPUT_MAIN because its
                                        // COMMENTS is no longer empty.
                                        continue;
                                    }
                                    if (dsGetData != null && dsGetData.Tables.Count > 0 && dsGetData.Tables[0].Rows.Count > 0)
                                    {
                                        // Any count above zero means the name is already stored
                                        // for this project, or among the project-less documents
                                        // when ORDER_ID is -2.
                                        if (Convert.ToInt32(dsGetData.Tables[0].Rows[0]["ICOUNT"].ToString()) > 0)
                                        {
                                            sLocalErr = "Automatic file linking is enabled for the selected file type and for these kinds of files 'FILE NAME' needs to be unique.  A same file name already exists in WRENCH";
                                            oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = sLocalErr;
                                            oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_SUCCESS"] = 0;
                                            continue;
                                        }
                                    }
                                    // The batch list is consulted only after the database, so a
                                    // name that is already stored is reported before a clash
                                    // within the import.
                                    if (oDsToAdd != null && oDsToAdd.Tables.Count > 0 && oDsToAdd.Tables["LINK_DETAILS"].Rows.Count > 0)
                                    {
                                        // Both the name and ORDER_ID must match. A.pdf for project
                                        // 7 and A.pdf for project 8 both pass, while two
                                        // project-less rows holding A.pdf clash because both carry
                                        // -2.
                                        if (oDsToAdd.Tables["LINK_DETAILS"].Select("FILE_NAME = '" + oTools.CompileSQL(FName) + "' AND ORDER_ID = " + iProjectIDIndex.ToString()).Length != 0)
                                        {
                                            sLocalErr = "Automatic file linking is enabled for the selected file type and for these kinds of files 'FILE NAME' needs to be unique.  A same file name already exists in WRENCH";
                                            oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = sLocalErr;
                                            oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_SUCCESS"] = 0;
                                            continue;
                                        }
                                        oDrLink = oDsToAdd.Tables["LINK_DETAILS"].NewRow();
                                        oDrLink["FILE_NAME"] = FName;
                                        oDrLink["ORDER_ID"] = iProjectIDIndex;
                                        oDsToAdd.Tables["LINK_DETAILS"].Rows.Add(oDrLink);
                                        oDsToAdd.AcceptChanges();
                                    }
                                    else
                                    {
                                        // With an empty list there is nothing to compare against,
                                        // so the name and project are recorded straight away for
                                        // the rows that follow.
                                        oDrLink = oDsToAdd.Tables["LINK_DETAILS"].NewRow();
                                        oDrLink["FILE_NAME"] = FName;
                                        oDrLink["ORDER_ID"] = iProjectIDIndex;
                                        oDsToAdd.Tables["LINK_DETAILS"].Rows.Add(oDrLink);
                                        oDsToAdd.AcceptChanges();
                                    }
                                }
                            }
                        }
                    }
                    // GenoKey on the shared oTools is set to this row's genealogy just before
                    // GetDate is called.
                    oTools.GenoKey = iGenoTypeIndex;
                    iFileID = -1;
                    // The return code is checked further down, and only for rows that carry custom
                    // properties. sIssueDate is a class field, and here it is overwritten with the
                    // current date.
                    iReturn = oTools.GetDate(ref sIssueDate, ref sErr);

                    // FILE_COMPOSITION 1 marks a composite document whose folder is zipped in
                    // post-processing. Without the column every row is treated as 0.
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("FILE_COMPOSITION"))
                        int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["FILE_COMPOSITION"].ToString(), out iComposition);
                    else
                        iComposition = 0;

                    // An IS_LCS of 1 holds back the LCS_CODE below. Sending the code in turn sets
                    // IS_LCS to 1 on the input row.
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("IS_LCS"))
                        int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_LCS"].ToString(), out iIsLcs);

                    // Convert.ToDateTime throws when sIssueDate does not hold a date it can parse,
                    // and that ends the whole call with -1 through the catch.
                    sIssueDate = Convert.ToDateTime(sIssueDate).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                    dsBandedCustom = null;
                    dsBandedCustom = new DataSet();
                    // Copies the custom property rows for this genealogy into dsBandedCustom and
                    // fills char_value from the input columns of the same name. This copy is used
                    // only to decide whether the GetDate result matters.
                    if(oDsCustomDoc != null && oDsCustomDoc.Tables.Count > 0 && oDsCustomDoc.Tables[0].Rows.Count > 0)
                    {
                        System.Data.DataTable dtCustomDoc = oDsCustomDoc.Tables[0];
                        string filter_strCustomDoc = "OBJ_TYPE_ID=";
                        int igeno;
                        igeno = Convert.ToInt32(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOCUMENT_GENEALOGYID"].ToString());
                        // Selects the property definitions whose OBJ_TYPE_ID equals this row's
                        // genealogy. Genealogy 12, for example, gives the filter OBJ_TYPE_ID=12.
                        oDRDocReturn = dtCustomDoc.Select(filter_strCustomDoc + igeno);
                        if (oDRDocReturn.Length != 0)
                        {
                            // Merging an array of rows creates a table of the same name in
                            // dsBandedCustom. The copies can then be changed without touching
                            // oDsCustomDoc, which serves every row.
                            dsBandedCustom.Merge(oDRDocReturn);
                            dsBandedCustom.AcceptChanges();
                            for (int iTemp2 = 0; iTemp2 < oDsDocumentsToSave.Tables["Documents"].Columns.Count; iTemp2 ++)
                            {
                                // FIELD_NAME is compared with every input column name, so only
                                // columns named exactly like a property field fill char_value.
                                oDRDocReturn = dsBandedCustom.Tables[0].Select("FIELD_NAME='" + oDsDocumentsToSave.Tables["DOCUMENTS"].Columns[iTemp2].ToString() + "'");
                                if (oDRDocReturn.Length != 0)
                                {
                                    oDRDocReturn[0]["char_value"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex][iTemp2].ToString();
                                }
                            }
                            dsBandedCustom.AcceptChanges();
                        }
                    }                    
                    if (dsBandedCustom != null && dsBandedCustom.Tables.Count > 0 && dsBandedCustom.Tables[0].Rows.Count > 0)
                    {
                        if (!(iReturn == 1))
                        {
                            oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = sErr;
                            oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_SUCCESS"] = 0;
                            oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOCUMENT_ADDED"] = 0;
                            continue;
                        }    
                    }

                    // REV_ID is the revision series of the row. The branches below may replace it
                    // with LCS_REV_ID.
                    int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REV_ID"].ToString(), out iRevID);
                    // Works out the revision numbers. A user revision number given, or an LCS
                    // status code, makes the row use the user or LCS revision series.
                    // iLinkedIntRevID stays at -1 when no linked internal revision is known.
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["USER_REV_NO"] != DBNull.Value && oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["USER_REV_NO"].ToString().Trim() != string.Empty)
                    {
                        // A USER_INT_REV_ID that is DBNull or empty is not read.
                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["USER_INT_REV_ID"] != DBNull.Value && oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["USER_INT_REV_ID"].ToString().Trim() != string.Empty)
                        {
                            // Convert.ToInt32 throws on a USER_INT_REV_ID that is not a number.
                            // The value -1 is treated as if no linked revision were given.
                            if (!(Convert.ToInt32(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["USER_INT_REV_ID"].ToString().Trim()) == -1))
                            {
                                int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["USER_INT_REV_ID"].ToString(), out iLinkedIntRevID);
                            }
                        }

                        // With a user revision, a given LCS_REV_ID replaces REV_ID as the series.
                        // The user number is then looked up in the LCS series and sent as that
                        // series.
                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["LCS_REV_ID"] == DBNull.Value || oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["LCS_REV_ID"].ToString().Trim() == string.Empty)
                        {
                            int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REV_ID"].ToString(), out iRevID);
                        }
                        else
                        {
                            int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["LCS_REV_ID"].ToString(), out iRevID);
                        }
                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["LCS_STATUS_CODE"] != DBNull.Value && !(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["LCS_STATUS_CODE"].ToString() == string.Empty))
                        {
                            sLcsStatusCode = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["LCS_STATUS_CODE"].ToString();
                        }
                        sRevisionNumber = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["USER_REV_NO"].ToString();                        
                    }
                    else
                    {
                        // Example: no USER_REV_NO, an LCS code and REV_NO_ID 4 give
                        // iLinkedIntRevID 4. USER_REV_NO_INDEX then becomes 4, and
                        // USER_REV_SERIES_ID becomes REV_ID when it is positive. sRevisionNumber
                        // is empty, so USER_REV_NO_VALUE falls back to REV_NO.
                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["LCS_STATUS_CODE"] != DBNull.Value && oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["LCS_STATUS_CODE"].ToString() != string.Empty)
                        {                            
                            int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REV_ID"].ToString(), out iRevID);
                            if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["LCS_STATUS_CODE"] != DBNull.Value && !(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["LCS_STATUS_CODE"].ToString() == string.Empty))
                            {
                                sLcsStatusCode = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["LCS_STATUS_CODE"].ToString();
                            }
                            int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REV_NO_ID"].ToString(), out iLinkedIntRevID);
                            sRevisionNumber = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["USER_REV_NO"].ToString();                            
                        }
                    }

                    // PROCESS_ID counts from 1 in input order, so rows skipped earlier leave gaps.
                    // The chunking below selects by PROCESS_ID range, not by row count, so the
                    // gaps only make chunks smaller.
                    oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["PROCESS_ID"] = iIndex + 1;
                    // The input row and the gateway row receive the same number here. Results,
                    // custom properties and correspondence rows are matched back to the input only
                    // through it.
                    oDrToAdd["PROCESS_ID"] = iIndex + 1;
                    oDrToAdd["DOC_TYPE"] = docType;
                    oDrToAdd["GENO_KEY"] = iGenoTypeIndex;
                    oDrToAdd["DOC_NO"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOCUMENT_NO"].ToString();
                    oDrToAdd["DOC_DESCRIPTION"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOCUMENT_DESC"].ToString();
                    // SHEET_NO and NO_OF_SHEETS are copied as objects, so a DBNull stays DBNull in
                    // the gateway row.
                    oDrToAdd["SHEET_NO"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["SHEET_NO"];
                    oDrToAdd["NO_OF_SHEETS"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["NO_OF_SHEETS"];
                    // "YES" forces a new revision (status 1). Otherwise status 2 is used when a
                    // document with the same number and sheet already exists, or when the lookup
                    // fails, and 0 when no such document exists.
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REVISION_STATUS"].ToString() != string.Empty || oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REVISION_STATUS"].ToString().Length > 0)
                    {
                        // ToUpper makes the test case-insensitive, so yes, Yes and YES all force
                        // status 1. An empty REVISION_STATUS skips this block and leaves the
                        // column DBNull.
                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REVISION_STATUS"].ToString().ToUpper() == "YES")
                            oDrToAdd["REVISION_STATUS"] = 1;
                        else
                        {
                            // The count covers every stored document with this number and sheet,
                            // in every project, since the query has no ORDER_ID condition.
                            sLinkDrFilter[0] = "*, SELECT COUNT(*) AS ICOUNT FROM DOC_INFO DI WHERE DOC_NO =  N'" + oTools.CompileSQL(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOCUMENT_NO"].ToString()) + "' AND SHEET_NO=N'" + oTools.CompileSQL(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["SHEET_NO"]?.ToString()) + "'";
                            iReturn = oTools.GetData(oTools.Native, sLinkDrFilter, ref dsGetData, ref sLocalErr);
                            // Example: two stored rows with the same number and sheet give ICOUNT
                            // 2 and status 2. No stored row gives 0. A failed query or an empty
                            // result gives 2.
                            if (iReturn == 1)
                            {
                                if (dsGetData != null && dsGetData.Tables.Count > 0 && dsGetData.Tables[0].Rows.Count > 0)
                                    if (Convert.ToInt32(dsGetData.Tables[0].Rows[0]["ICOUNT"]) > 0)
                                        oDrToAdd["REVISION_STATUS"] = 2;
                                    else
                                        oDrToAdd["REVISION_STATUS"] = 0;
                                else
                                    oDrToAdd["REVISION_STATUS"] = 2;
                            }
                            else
                                oDrToAdd["REVISION_STATUS"] = 2;
                        }
                    }
                    // A REVISED_ON that does not parse throws here, because no earlier step checks
                    // it, and the whole call ends with -1.
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REVISED_ON"].ToString() != string.Empty || oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REVISED_ON"].ToString().Length > 0)
                    {
                        string sRevisedOn = Convert.ToDateTime(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REVISED_ON"].ToString()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                        oDrToAdd["REVISED_ON"] = sRevisedOn;
                    }

                    // Assigning a SHEET_SIZE of the wrong type throws. The row is then only
                    // commented, not skipped, but the non-empty comment removes it before
                    // submission. Bulk add's rows keep the size's id in SHEETSIZE_ID and its text in SHEET_SIZE.
                    try
                    {
                        string sSheetSizeCol = oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("SHEETSIZE_ID") && oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["SHEETSIZE_ID"] != DBNull.Value ? "SHEETSIZE_ID" : "SHEET_SIZE";
                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex][sSheetSizeCol] != DBNull.Value && oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex][sSheetSizeCol].ToString() != "")
                            oDrToAdd["SHEET_SIZE"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex][sSheetSizeCol];
                    }
                    catch
                    {
                        oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = "Invalid Sheet Size";
                    }
                    if (oDrToAdd.Table.Columns.Contains("FILE_ID_SUBMITTAL") && oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("FILE_ID"))
                    {
                        // In a submittal call every row needs a numeric FILE_ID, because
                        // Convert.ToInt32 throws on empty text and ends the whole call.
                        oDrToAdd["FILE_ID_SUBMITTAL"] = Convert.ToInt32(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["FILE_ID"].ToString());
                    }
                    if (oDrToAdd.Table.Columns.Contains("UNIQUE_ID") && oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("UNIQUE_ID"))
                    {
                        oDrToAdd["UNIQUE_ID"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["UNIQUE_ID"];
                    }
                    if (oDrToAdd.Table.Columns.Contains("AREACODE_ID") && oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("AREACODE_ID"))
                    {
                        oDrToAdd["AREACODE_ID"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["AREACODE_ID"];
                    }
                    if (oDrToAdd.Table.Columns.Contains("SYSTEM_ID") && oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("SYSTEM_ID"))
                    {
                        oDrToAdd["SYSTEM_ID"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["SYSTEM_ID"];
                    }
                    if (oDrToAdd.Table.Columns.Contains("APR_REQ_CODE") && oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("APR_REQ_CODE"))
                    {
                        oDrToAdd["APR_REQ_CODE"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["APR_REQ_CODE"];
                    }
                    // For a template row the INPUT_MAIN schema must already have TEMPLATE_ID,
                    // because only the correspondence table gets that column added above.
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("IS_TEMPLATE") && oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_TEMPLATE"].ToString().Equals("1"))
                    {
                        oDrToAdd["TEMPLATE_ID"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["TEMPLATE_ID"];
                    }
                    // The input FILE_NAME is sent as ORIGINAL_F_NAME. An empty name leaves the
                    // column DBNull.
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["FILE_NAME"].ToString().Length > 0)
                    {
                        oDrToAdd["ORIGINAL_F_NAME"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["FILE_NAME"];
                    }
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("EXT_AGENCY_TRN_NO"))
                    {                        
                        oDrToAdd["EXT_AGENCY_TRN_NO"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXT_AGENCY_TRN_NO"];
                    }                    
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("EXT_AGENCY_TRN_RCPT_DATE"))
                    {
                        oDrToAdd["EXT_AGENCY_TRN_RCPT_DATE"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXT_AGENCY_TRN_RCPT_DATE"];
                    }
                    // ORDER_ID carries the project id, or -2 when the row has no positive project.
                    oDrToAdd["ORDER_ID"] = iProjectIDIndex;
                    // REV_NO_INDEX is the internal revision index from REV_NO_ID, or -1 when
                    // REV_NO_ID is empty.
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REV_NO_ID"].ToString().Trim().Length > 0)
                        oDrToAdd["REV_NO_INDEX"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REV_NO_ID"];
                    else
                        oDrToAdd["REV_NO_INDEX"] = -1;
                    oDrToAdd["REV_SERIES_ID"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REV_ID"];
                    // With a linked internal revision, the user series comes from iRevID (the LCS
                    // series when there is one). Without one, the user revision number is looked
                    // up in REV_SERIES_DTL_MSTR. A number that is not found becomes a new value
                    // with status 2 and series 0.
                    if (!(iLinkedIntRevID == -1))
                    {
                        if (iRevID > 0)
                            oDrToAdd["USER_REV_SERIES_ID"] = iRevID;
                    }
                    else
                        oDrToAdd["USER_REV_SERIES_ID"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REV_ID"];

                    if (!(iLinkedIntRevID == -1))
                        oDrToAdd["USER_REV_NO_INDEX"] = iLinkedIntRevID;
                    else
                    {
                        string[] sRevFilter = new string[1];
                        string sREVISIONNUMBER = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["USER_REV_NO"].ToString();
                        if (sREVISIONNUMBER.Trim().Length > 0)
                        {
                            // Loads every revision of the series iRevID, which is the LCS series
                            // when LCS_REV_ID was given.
                            sRevFilter[0] = "*,SELECT * FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID=" + iRevID.ToString();
                            DataSet dsRevData = new DataSet();
                            oTools.GetData(oTools.Native, sRevFilter, ref dsRevData, ref sErr);
                            if (dsRevData != null && dsRevData.Tables.Count > 0 && dsRevData.Tables[0].Rows.Count > 0)
                            {
                                // The user number is compared as text with EXTERNAL_REV_NO.
                                // Example: a series holding A and B, given user number C, finds
                                // nothing, which gives index -1, series 0 and value C.
                                DataRow[] drrevData = dsRevData.Tables[0].Select("EXTERNAL_REV_NO='" + sREVISIONNUMBER + "'");
                                if (drrevData != null && drrevData.Length == 0)
                                {
                                    oDrToAdd["USER_REV_NO_INDEX"] = -1;
                                    oDrToAdd["USER_REV_NO_STATUS"] = 2;
                                    oDrToAdd["USER_REV_SERIES_ID"] = 0;
                                    oDrToAdd["USER_REV_NO_VALUE"] = sREVISIONNUMBER;
                                }
                                else
                                {
                                    oDrToAdd["USER_REV_NO_INDEX"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REV_NO_ID"];
                                    oDrToAdd["USER_REV_NO_STATUS"] = 0;
                                }
                            }
                            else
                            {
                                // An empty series or a failed lookup sends the user revision
                                // index, series and value as DBNull, with status 0.
                                oDrToAdd["USER_REV_NO_INDEX"] = DBNull.Value;
                                oDrToAdd["USER_REV_NO_STATUS"] = 0;
                                oDrToAdd["USER_REV_SERIES_ID"] = DBNull.Value;
                                oDrToAdd["USER_REV_NO_VALUE"] = DBNull.Value;
                            }                            
                        }
                        else
                        {
                            // Without a user number, the user revision copies the internal one.
                            // Example: REV_NO_ID 3, REV_ID 5 and REV_NO 2 give USER_REV_NO_INDEX
                            // 3, USER_REV_SERIES_ID 5, status 2 and value 2.
                            oDrToAdd["USER_REV_NO_INDEX"] = oDrToAdd["REV_NO_INDEX"];
                            oDrToAdd["USER_REV_NO_STATUS"] = 2;
                            oDrToAdd["USER_REV_SERIES_ID"] = oDrToAdd["REV_SERIES_ID"];
                            oDrToAdd["USER_REV_NO_VALUE"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REV_NO"].ToString();
                        }
                    }

                    // Whenever the lookup above ran, sRevisionNumber also holds USER_REV_NO and
                    // iLinkedIntRevID is -1. In that case this branch sets USER_REV_NO_STATUS to 1
                    // in place of the 0 or 2 chosen there, and only the index and series from the
                    // lookup remain.
                    if (sRevisionNumber.ToString().Length > 0)
                    {
                        oDrToAdd["USER_REV_NO_VALUE"] = sRevisionNumber;
                        if (iLinkedIntRevID == -1)
                        {
                            oDrToAdd["USER_REV_NO_STATUS"] = 1;
                        }
                    }
                    else if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REV_NO"].ToString().Trim().Length > 0)
                        oDrToAdd["USER_REV_NO_VALUE"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REV_NO"];
                    // The LCS code is only sent when the row is not already marked LCS and the
                    // batch is not from the workspace. The input row is then flagged IS_LCS so the
                    // code is not applied twice.
                    if (sLcsStatusCode.Length > 0 && iIsFromWorkspace != 1 && !(iIsLcs == 1))
                    {
                        // LCS_CODE carries the status code text exactly as given in the input.
                        oDrToAdd["LCS_CODE"] = sLcsStatusCode;
                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("IS_LCS"))
                            oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_LCS"] = 1;
                    }
                    oDrToAdd["FILE_COMPOSITION"] = iComposition;
                    // END_OF_LIFE goes out as the raw input text that was checked for parsing
                    // earlier.
                    if (sEndOfLife.Length > 0)
                        oDrToAdd["END_OF_LIFE"] = sEndOfLife;
                    if (iWFTeamID > 0)
                        oDrToAdd["DOC_WF_TEAM_ID"] = iWFTeamID;
                    // Only the exact text 1 marks the document as released. Any other value leaves
                    // IS_RELEASED unset.
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["ADD_AS_RELEASED"].ToString().Length > 0 && oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["ADD_AS_RELEASED"].ToString().Equals("1"))
                        oDrToAdd["IS_RELEASED"] = 1;

                    //client & vendor document number tagging to documents
                    oDrToAdd["CLIENT_DOC_NO"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["CLIENT_DOC_NO"];
                    oDrToAdd["VENDOR_DOC_NO"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["VENDOR_DOC_NO"];

                    //if external agency transmittal receiver date and number has been defined.
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXT_AGENCY_TRN_RCPT_DATE"].ToString().Length > 0)
                        oDrToAdd["EXT_AGENCY_TRN_RCPT_DATE"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXT_AGENCY_TRN_RCPT_DATE"];
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXT_AGENCY_TRN_NO"].ToString().Length > 0)
                        oDrToAdd["EXT_AGENCY_TRN_NO"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXT_AGENCY_TRN_NO"];
                     // With no physical file to add, the document is recorded as having no file
                     // available.
                     if (iAddPhyDoc != 1)
                    {                         
                        oDrToAdd["IS_PHYSICAL_FILE_AVAILABLE"] = 0;
                    }
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("IS_DEPENDENT"))
                   {
                       if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_DEPENDENT"].ToString().Equals("1"))
                       {
                           oDrToAdd["IS_DEPENDENT"] = 1;
                       }
                   }
                   
                    // When the input gives no origin, it is looked up from the genealogy, and
                    // DOC_ORIGIN is cleared.
                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("DOC_ORIGIN_TYPE"))
                    {                        
                        // When the input names the origin type, the origin and the agency fields
                        // are copied as objects, so a DBNull stays DBNull.
                        oDrToAdd["DOC_ORIGIN_TYPE"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOC_ORIGIN_TYPE"];
                        oDrToAdd["DOC_ORIGIN"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["DOC_ORIGIN"];
                        oDrToAdd["EXT_AGENCY_TRN_RCPT_DATE"] = oDsDocumentsToSave.Tables["Documents"].Rows[iIndex]["EXT_AGENCY_TRN_RCPT_DATE"];
                        oDrToAdd["EXT_AGENCY_TRN_NO"] = oDsDocumentsToSave.Tables["Documents"].Rows[iIndex]["EXT_AGENCY_TRN_NO"];
                    }
                    else
                    {
                        // GetDocOriginType also returns an approval number for the genealogy. Only
                        // the origin type is sent, as text.
                        GetDocOriginType(iGenoTypeIndex, ref iDocOriginType, ref sApprovalNumber);
                        oDrToAdd["DOC_ORIGIN_TYPE"] = iDocOriginType.ToString();
                        oDrToAdd["DOC_ORIGIN"] = DBNull.Value;
                    }

                    // These four columns are added inside the loop. From the second row on the
                    // checks find them, and nothing changes.
                    if (!oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("FILE_URL"))
                        oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Add("FILE_URL", typeof(string));
                    if (!oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("SOURCE_FILE_LOCATION"))
                        oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Add("SOURCE_FILE_LOCATION", typeof(string));
                    if (!oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("FILE_NAME"))
                        oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Add("FILE_NAME", typeof(string));
                    if (!oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("IS_ENCRYPTED"))
                        oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Add("IS_ENCRYPTED", typeof(string));

                    // Each of these values is copied as it stands, but only when the input table
                    // has the column. Otherwise it stays DBNull in the gateway row.
                    if (oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("FILE_URL"))
                        if (oDsDocumentsToSave.Tables["Documents"].Columns.Contains("FILE_URL"))
                            oDrToAdd["FILE_URL"] = oDsDocumentsToSave.Tables["Documents"].Rows[iIndex]["FILE_URL"];
                    if (oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("SOURCE_FILE_LOCATION"))
                        if (oDsDocumentsToSave.Tables["Documents"].Columns.Contains("SOURCE_FILE_LOCATION"))
                            oDrToAdd["SOURCE_FILE_LOCATION"] = oDsDocumentsToSave.Tables["Documents"].Rows[iIndex]["SOURCE_FILE_LOCATION"];
                    if (oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("FILE_NAME"))
                        if (oDsDocumentsToSave.Tables["Documents"].Columns.Contains("FILE_NAME"))
                            oDrToAdd["FILE_NAME"] = oDsDocumentsToSave.Tables["Documents"].Rows[iIndex]["FILE_NAME"];
                    if (oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("IS_ENCRYPTED"))
                        if (oDsDocumentsToSave.Tables["Documents"].Columns.Contains("IS_ENCRYPTED"))
                            oDrToAdd["IS_ENCRYPTED"] = oDsDocumentsToSave.Tables["Documents"].Rows[iIndex]["IS_ENCRYPTED"];

                    // From here the row stays in INPUT_MAIN unless a comment removes it later,
                    // because the remaining checks in this loop only write comments.
                    oDsNucleusDocument.Tables["INPUT_MAIN"].Rows.Add(oDrToAdd);
                    // Builds the INPUT_DOC_CORRESPONDENCE row, tied to the main row through the
                    // same PROCESS_ID. The date variables are reset first because the first pass
                    // left values in them from the last row it checked.
                    if (iDocType == 1)
                    {
                        sLetterDate = string.Empty;
                        sCorrIssueDate = string.Empty;
                        sMailReceived = string.Empty;
                        sReplyRecDate = string.Empty;
                        sExpectedReplyDate = string.Empty;
                        sReplyToBeGivenByDate = string.Empty;
                        sExpectedReceiptDate = string.Empty;
                        sReplyByUserLogin = string.Empty;
                        sReplyExpectedFromUserLogin = string.Empty;
                        sOriginalDate = string.Empty;

                        // The letter date is read whatever the mail direction. Only the issue and
                        // receipt dates depend on the direction.
                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["LETTER_DATE"].ToString() != string.Empty || oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["LETTER_DATE"].ToString().Length > 0)
                        {
                            sLetterDate = Convert.ToDateTime(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["LETTER_DATE"].ToString()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
                        }
                        // Outgoing mail uses the issue date and incoming mail uses the receipt
                        // date. Each clears the other.
                        if (iIsCorrespondence == 1)
                        {
                            if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["CORR_ISSUE_DATE"].ToString() != string.Empty || oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["CORR_ISSUE_DATE"].ToString().Length > 0)
                            {
                                sCorrIssueDate = Convert.ToDateTime(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["CORR_ISSUE_DATE"].ToString()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                sMailReceived = string.Empty;
                            }
                        }
                        else
                        {
                            if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["RECEIPT_DATE"].ToString() != string.Empty || oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["RECEIPT_DATE"].ToString().Length > 0)
                            {
                                sMailReceived = Convert.ToDateTime(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["RECEIPT_DATE"].ToString()).ToString("yyyy/MMM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")).ToString();
                                sCorrIssueDate = string.Empty;
                            }
                        }

                        // The literal text NULL is treated like an empty value, both here and for
                        // the reply dates and reply users read below.
                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REPLAY_RECEIPT_DATE"].ToString() == string.Empty || oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REPLAY_RECEIPT_DATE"].ToString() == "NULL")
                        {
                            sReplyRecDate = string.Empty;
                        }
                        else
                        {
                            sReplyRecDate = Convert.ToDateTime(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REPLAY_RECEIPT_DATE"].ToString()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US")).ToString();
                        }

                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["CORRESPONDENCE_TYPE"].ToString() == "INCOMING" || oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["CORRESPONDENCE_TYPE"].ToString() == "OUTGOING")
                        {
                            // REPLY_REQUIRED must be a number here, because Convert.ToInt32 throws
                            // on empty text and aborts the batch.
                            if (Convert.ToInt32(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REPLY_REQUIRED"].ToString()) == 1)
                            {
                                // A reply expected on outgoing mail records when and from whom the
                                // reply is due. A reply owed on incoming mail records when it must
                                // be given and by whom.
                                if (iIsCorrespondence == 1)
                                {
                                    sExpectedReplyDate = string.Empty;
                                    sReplyToBeGivenByDate = string.Empty;
                                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXPECTED_REV_DATE"].ToString() == string.Empty || oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXPECTED_REV_DATE"].ToString() == "NULL")
                                    {
                                        sExpectedReceiptDate = string.Empty;
                                    }
                                    else
                                    {
                                        sExpectedReceiptDate = Convert.ToDateTime(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXPECTED_REV_DATE"].ToString()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US")).ToString();
                                    }
                                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["TOBEREPLY_BY"].ToString() == string.Empty || oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["TOBEREPLY_BY"].ToString() == "NULL")
                                    {
                                        sReplyByUserLogin = string.Empty;
                                    }
                                    else
                                    {
                                        sReplyByUserLogin = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["TOBEREPLY_BY"].ToString();
                                    }
                                }
                                else
                                {
                                    sExpectedReceiptDate = string.Empty;
                                    sReplyByUserLogin = string.Empty;
                                    sReplyExpectedFromUserLogin = string.Empty;
                                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXPECTED_REPLY_DATE"].ToString() == string.Empty || oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXPECTED_REPLY_DATE"].ToString() == "NULL")
                                    {
                                        sExpectedReplyDate = string.Empty;
                                    }
                                    else
                                    {
                                        sExpectedReplyDate = Convert.ToDateTime(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["EXPECTED_REPLY_DATE"].ToString()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
                                    }

                                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["TO_BE_REPLIED_BY"].ToString() == string.Empty || oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["TO_BE_REPLIED_BY"].ToString() == "NULL")
                                    {
                                        sReplyToBeGivenByDate = string.Empty;    
                                    }
                                    else
                                    {
                                        sReplyToBeGivenByDate = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["TO_BE_REPLIED_BY"].ToString();
                                    }
                                }
                            }
                            else
                            {
                                sExpectedReplyDate = string.Empty;
                                sReplyToBeGivenByDate = string.Empty;
                                sExpectedReceiptDate = string.Empty;
                                sReplyByUserLogin = string.Empty;
                                sReplyExpectedFromUserLogin = string.Empty;
                            }
                        }
                        // The expected-from user is kept only for outgoing mail with a reply
                        // required. Incoming mail always clears it.
                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["CORRESPONDENCE_TYPE"].ToString() == "OUTGOING")
                        {
                            if (Convert.ToInt32(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REPLY_REQUIRED"].ToString()) == 1)
                            {
                                if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REPLY_EXPECTED_FROM_USER_NAME"].ToString() == string.Empty || oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REPLY_EXPECTED_FROM_USER_NAME"].ToString() == "NULL")
                                {
                                    sReplyExpectedFromUserLogin = string.Empty;
                                }
                                else
                                {
                                    sReplyExpectedFromUserLogin = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REPLY_EXPECTED_FROM_USER_NAME"].ToString();
                                }
                            }
                        }
                        else
                        {
                            sReplyExpectedFromUserLogin = string.Empty;
                        }

                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["MAIL_REVD_DATE"].ToString() == string.Empty)
                        {
                            sOriginalDate = string.Empty;
                        }
                        else
                        {                          
                            sOriginalDate = Convert.ToDateTime(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["MAIL_REVD_DATE"].ToString()).ToString("dd/MMM/yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US")).ToString();
                        }

                        // AGEING_DAYS_PRIORITY becomes 0 when it is empty or not a number.
                        int.TryParse(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["AGEING_DAYS_PRIORITY"].ToString(), out iPriority);
                        // oDrToAdd now points to a new correspondence row. The main row has
                        // already been added, so reusing the variable does not change it.
                        oDrToAdd = oDsNucleusDocument.Tables["INPUT_DOC_CORRESPONDENCE"].NewRow();
                        oDrToAdd["PROCESS_ID"] = iIndex + 1;
                        oDrToAdd["MAIL_FROM"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["MAIL_FROM"].ToString();
                        // MAIL_TO, MAIL_CC and MAIL_BODY are cut to 199 characters. For example, a
                        // 250-character CC list keeps its first 199 characters.
                        oDrToAdd["MAIL_TO"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["MAIL_TO"].ToString().Length > 199 ? oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["MAIL_TO"].ToString().Substring(0, 199) : oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["MAIL_TO"].ToString();
                        oDrToAdd["MAIL_CC"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["MAIL_CC"].ToString().Length > 199 ? oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["MAIL_CC"].ToString().Substring(0, 199) : oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["MAIL_CC"].ToString();
                        // MAIL_REVD_DATE is sent as MAIL_RECEIPT_DATE, in the day-first 12-hour
                        // pattern.
                        if (sOriginalDate.ToString().Length > 0)
                            oDrToAdd["MAIL_RECEIPT_DATE"] = sOriginalDate;
                        oDrToAdd["MAIL_SUBJECT"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["MAIL_SUBJECT"].ToString();
                        oDrToAdd["MAIL_BODY"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["MAIL_BODY"].ToString().Length > 199 ? oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["MAIL_BODY"].ToString().Substring(0, 199) : oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["MAIL_BODY"].ToString();

                        // For a template row the template id goes into both the main row and the
                        // correspondence row.
                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("IS_TEMPLATE") && oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["IS_TEMPLATE"].ToString().Equals("1"))
                        {
                            oDrToAdd["TEMPLATE_ID"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["TEMPLATE_ID"];
                        }
                        // MAIL_DIRECTION carries 1 for outgoing or untyped mail and 0 for incoming
                        // mail. Every new correspondence is sent as unread.
                        oDrToAdd["MAIL_DIRECTION"] = iIsCorrespondence;
                        oDrToAdd["IS_READ"] = 0;
                        // REPLY_REQUIRED is sent as the text of the input value. For incoming and
                        // outgoing mail the checks above have already required it to be a number.
                        oDrToAdd["REPLY_REQUIRED"] = oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["REPLY_REQUIRED"].ToString();
                        oDrToAdd["AGEING_DAYS_PRIORITY"] = iPriority;
                        // Each date and user below is written only when it is not empty, so a
                        // missing value reaches the gateway as DBNull rather than as empty text.
                        if (sExpectedReceiptDate.ToString().Length > 0)
                            oDrToAdd["EXPECTED_REPLY_RECEIPT_DATE"] = sExpectedReceiptDate;
                        if (sReplyExpectedFromUserLogin.ToString().Length > 0)
                            oDrToAdd["REPLAY_EXPECTED_FROM"] = sReplyExpectedFromUserLogin;
                        if (sLetterDate.ToString().Length > 0)
                            oDrToAdd["LETTER_DATE"] = sLetterDate;
                        if (sReplyByUserLogin.ToString().Length > 0)
                            oDrToAdd["REPLY_RECEIVED_BY"] = sReplyByUserLogin;
                        if (sCorrIssueDate.ToString().Length > 0)
                            oDrToAdd["CORR_ISSUE_DATE"] = sCorrIssueDate;
                        if (sMailReceived.ToString().Length > 0)
                            oDrToAdd["CORR_RECEIPT_DATE"] = sMailReceived;
                        if (sReplyToBeGivenByDate.ToString().Length > 0)
                            oDrToAdd["TO_BE_REPLIED_BY"] = sReplyToBeGivenByDate;
                        if (sExpectedReplyDate.ToString().Length > 0)
                            oDrToAdd["EXPECTED_REPLY_DATE"] = sExpectedReplyDate;
                        if (oDsNucleusDocument.Tables["INPUT_DOC_CORRESPONDENCE"].Columns.Contains("FETCH_MODE"))
                            oDrToAdd["FETCH_MODE"] = 1;
                        // The correspondence row shares the main row's PROCESS_ID, which is the
                        // only link between the two.
                        oDsNucleusDocument.Tables["INPUT_DOC_CORRESPONDENCE"].Rows.Add(oDrToAdd);
                        oDsNucleusDocument.AcceptChanges();
                    }

                    #region checking whether it is bulk upload from transmittal

                    // The release transmittal checks only write a comment. Because the row now has
                    // a comment, it is dropped before submission, and the last failing check sets
                    // the message.
                    if (bBulkDocFromRelTrans == true )
                        {                           
                            // check whether correspondence is marked
                            if (oDsDocumentsToSave.Tables["Documents"].Rows[iIndex]["DOCUMENT_TYPE"] != null)
                            {
                                // The checks below run in a fixed order, and each one overwrites
                                // COMMENTS. When several apply, only the message of the last
                                // failing check remains on the row.
                                if (oDsDocumentsToSave.Tables["Documents"].Rows[iIndex]["DOCUMENT_TYPE"].ToString() == "2")
                                {
                                    oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"]  = "Correspondence cannot be added to release transmittal.";
                                }
                            }

                            // check whether there is attached workflow
                            if (oDsDocumentsToSave.Tables["Documents"].Rows[iIndex]["WF_TEAM_ID"] != null)
                            {
                                if (oTools.ConvertToInt(oDsDocumentsToSave.Tables["Documents"].Rows[iIndex]["WF_TEAM_ID"].ToString()) > 0)
                                {
                                    oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = "Document with workflow cannot be added to release transmittal.";
                                }
                            }

                            // check whether it is added as released
                            if (oDsDocumentsToSave.Tables["Documents"].Rows[iIndex]["ADD_AS_RELEASED"] != null)
                            {
                                if (oTools.ConvertToInt(oDsDocumentsToSave.Tables["Documents"].Rows[iIndex]["ADD_AS_RELEASED"].ToString()) == 1)
                                {
                                    oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = "'Add as released' is checked, Document cannot be added to release transmittal.";
                                }
                            }                           

                            // check whether it is workflow defined
                            if (oDsDocumentsToSave.Tables["Documents"].Rows[iIndex]["IS_WORKFLOW"] != null)
                            {
                                if (oTools.ConvertToInt(oDsDocumentsToSave.Tables["Documents"].Rows[iIndex]["IS_WORKFLOW"].ToString()) == 1)
                                {
                                    oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = "'Start workflow after adding document' is checked, Document cannot be added to release transmittal.";
                                }
                            }

                            // check whether it is associated with a project and project id is matching
                            if (oDsDocumentsToSave.Tables["Documents"].Rows[iIndex]["PROJECT_ID"] != null)
                            {
                                if (oTools.ConvertToInt(oDsDocumentsToSave.Tables["Documents"].Rows[iIndex]["PROJECT_ID"].ToString()) > 0)
                                {
                                    // Example: transmittal project 7 with row project 9 gives the
                                    // mismatch message. A transmittal without a project and a row
                                    // with project 9 give the no-project message. A row with
                                    // project 0 passes this check.
                                    if (iOrderIdFromTransmittal > 0)
                                    {
                                        if (iOrderIdFromTransmittal != oTools.ConvertToInt(oDsDocumentsToSave.Tables["Documents"].Rows[iIndex]["PROJECT_ID"].ToString()))
                                        {
                                            oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = "Project mentioned in document and transmittal should be same.";
                                        }
                                    }
                                    else
                                    {
                                        oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iIndex]["COMMENTS"] = "No Project assigned to the transmittal. Document with project cannot be added to a release transmittal.";
                                    }
                                }
                            }
                        }
                    #endregion
                }
                oDrToAdd = null;
                // Custom property columns are the input columns whose names contain CHAR_,
                // excluding the *_LOV_ID companions.
                string[] col = oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
                // The column names were read once above, and the same field list serves every
                // input row in the property loop below.
                List<string> lstCharFields = new List<string>();
                string sFieldName = string.Empty;
                string[] dateSplit = null;
                string[] charValues = null;
                string sLovType = null;
                int iSplitCount = -1;
                oDsChar = new DataSet();

                foreach (string sCol in col)
                {
                    // Any column whose name contains CHAR_ counts, wherever CHAR_ appears in the
                    // name. The LOV_ID companions are excluded.
                    if(sCol.Contains("CHAR_"))
                    {
                        if(!sCol.Contains("LOV_ID"))
                            lstCharFields.Add(sCol);
                    }
                }
                sLinkDrFilter = new string[4];
                // Table 0 holds the definitions of the given fields, table 1 the default values
                // per genealogy, and tables 2 and 3 the list of values restricted by project and
                // by personal folder. A date default of "<<CURRENT DATE>>" optionally followed by
                // a day offset is resolved on the server. For example, "<<CURRENT DATE>>5" gives
                // today plus 5 days.
                sLinkDrFilter[0] = @"*,SELECT COT.FIELD_NAME, LOV_TYPE,DATA_TYPE,CASE WHEN CCM.DATA_TYPE != 3 THEN CCM.DEFAULT_VALUE ELSE CASE WHEN CCM.DEFAULT_VALUE = '<<CURRENT DATE>>' THEN CONVERT(NVARCHAR(16),GETDATE(),120)
	                                        WHEN CHARINDEX('<<CURRENT DATE>>',CCM.DEFAULT_VALUE) > 0
				                          THEN CONVERT(NVARCHAR(16),DATEADD(D, CAST(SUBSTRING(CCM.DEFAULT_VALUE,CHARINDEX('>>',CCM.DEFAULT_VALUE)+2,LEN(CCM.DEFAULT_VALUE)) AS INT),GETDATE()),120)
	                                        ELSE CCM.DEFAULT_VALUE END END DEFAULT_VALUE,CCM.CHAR_NAME,CCM.CHAR_ID FROM CUSTOM_CHAR_MSTR CCM INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID " +
                                                          " WHERE COT.FIELD_NAME IN( N'" + string.Join("', N'", lstCharFields.Select(f => oTools.CompileSQL(f))) + "')";

                // Only defaults that are present and not blank are returned, one row for each
                // genealogy (OBJ_TYPE_ID) and field, for object type 0.
                sLinkDrFilter[1] = @"*,SELECT DISTINCT CASE WHEN CCM.DATA_TYPE != 3 THEN CCM.DEFAULT_VALUE ELSE CASE WHEN CCM.DEFAULT_VALUE = '<<CURRENT DATE>>' THEN CONVERT(NVARCHAR(16),GETDATE(),120)
	                                        WHEN CHARINDEX('<<CURRENT DATE>>',CCM.DEFAULT_VALUE) > 0
				                          THEN CONVERT(NVARCHAR(16),DATEADD(D, CAST(SUBSTRING(CCM.DEFAULT_VALUE,CHARINDEX('>>',CCM.DEFAULT_VALUE)+2,LEN(CCM.DEFAULT_VALUE)) AS INT),GETDATE()),120)
	                                        ELSE CCM.DEFAULT_VALUE END END DEFAULT_VALUE,CCCM.CHAR_ID,OBJ_TYPE_ID,COT.FIELD_NAME FROM CUSTOM_CHAR_MSTR CCM 
                                          INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CHAR_ID = CCM.CHAR_ID 
                                          INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK COTCL ON COTCL.CLASS_ID = CCCM.CLASS_ID 
                                          INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0 WHERE OBJ_TYPE = 0 AND CCM.DEFAULT_VALUE IS NOT NULL AND LTRIM(CCM.DEFAULT_VALUE) <> ''";                                        

                // Tables 2 and 3 are fetched for all characteristics at once. They are then
                // filtered in memory by CHAR_ID, CLASS_ID and the project or folder.
                sLinkDrFilter[2] = @"*,  SELECT CLM.LOV_ID,CCM.CLASS_ID,CLM.CHAR_ID, CPV.ORDER_ID,CLM.LOV_VALUE, CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY
                                FROM CUSTOM_LOV_MSTR CLM 
                                INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID=CLM.CHAR_ID  
                                INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID AND  CCM.CHAR_ID=CLM.CHAR_ID  
                                INNER JOIN CUSTOM_PROJECT_LOV CPV on CPV.LOV_ID=CLM.LOV_ID ";

                sLinkDrFilter[3] = @"*,SELECT CLM.LOV_ID,CCM.CLASS_ID,CLM.CHAR_ID, CPV.FOLDER_ID,CLM.LOV_VALUE, CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY
                            FROM CUSTOM_LOV_MSTR CLM 
                            INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID=CLM.CHAR_ID  
                            INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID AND  CCM.CHAR_ID=CLM.CHAR_ID 
                            INNER JOIN PERSONAL_FOLDER_CUSTOM_CHAR_LOV CPV on CPV.LOV_ID=CLM.LOV_ID";
                // The four result tables land in oDsChar in query order. The reads of Tables[0] to
                // Tables[3] below rely on that order.
                oTools.GetData(oTools.Native, sLinkDrFilter, ref oDsChar, ref sErr);

                sLinkDrFilter = new string[2];
                sLinkDrFilter[0] = "*,SELECT * FROM CUSTOM_LOV_MSTR";
                // Table 0 holds every list value, and table 1 maps each list-type characteristic
                // and genealogy to its class.
                sLinkDrFilter[1] = String.Format(@"*,SELECT  CM.CHAR_ID,CM.CHAR_NAME,CCM.CLASS_ID,CCL.OBJ_TYPE_ID AS GENO_KEY  FROM CUSTOM_CHAR_MSTR CM
                            INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CM.CHAR_ID=CCM.CHAR_ID
                            INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CCL ON CCL.CLASS_ID=CCM.CLASS_ID AND CCL.OBJ_TYPE=0
                            WHERE CM.LOV_TYPE=1");
                // oDsBindlov table 0 is the full list of values, used when neither a project nor a
                // folder list applies. Table 1 gives the class of a characteristic for a
                // genealogy. A failure here ends the whole call with -1.
                iReturn = oTools.GetData(oTools.Native, sLinkDrFilter, ref oDsBindlov, ref sErr);
                if (!(iReturn == 1))
                    throw new Exception(sErr);
                int iProjectID = 0;
                int iGenoKey = 0;
                int iClassID = 0;
                int iCharID = 0;
                bool bOrder = false;
                bool bProject = false;
                DataRow[] oDRHDBandedReturn = null;
                DataRow[] oDRLovReturn = null;
                DataRow[] dRhdbanded;
                // Runs over every input row, including rows that already carry a comment. Rows
                // without PROCESS_ID are skipped at the point where each property row would be
                // built.
                if (lstCharFields.Count > 0)
                {
                    int iDocGenoKey = -1;
                    string sDefaultVal = string.Empty;
                    foreach (DataRow drDocsData in oDsDocumentsToSave.Tables["DOCUMENTS"].Rows)
                    {
                        iProjectID = 0;
                        // Project and genealogy are read again from the input row, because the
                        // build loop's variables hold only the last row's values.
                        iProjectID = oTools.ConvertToInt(drDocsData["PROJECT_ID"].ToString());
                        iGenoKey = 0;
                        iGenoKey = oTools.ConvertToInt(drDocsData["DOCUMENT_GENEALOGYID"].ToString());
                        // Without a PF_ID column iPersonalFolderId stays at its starting value -1,
                        // so the folder lists are never consulted.
                        if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("PF_ID"))
                            iPersonalFolderId = oTools.ConvertToInt(drDocsData["PF_ID"].ToString());
                        foreach (string field in lstCharFields)
                        {
                            iClassID = 0;
                            iCharID = 0;
                            bOrder = false;
                            bProject = false;
                            // A value of "Not Applicable" sends the column default for that
                            // genealogy when one is defined. Any other value is sent as given.
                            if (drDocsData[field].ToString() != "Not Applicable")
                            {
                                // A CHAR_ column that is not defined in
                                // CUSTOM_OBJECT_TYPE_CHAR_LINK is skipped.
                                dRhdbanded = oDsChar.Tables[0].Select("FIELD_NAME ='" + field + "'");
                                if (dRhdbanded.Length == 0)
                                    continue;
                                sFieldName = field.Substring(5, field.Length - 5);
                                // CHAR_ID comes from the definition query, and every field that
                                // reaches this line has a definition row.
                                iCharID = Convert.ToInt32(dRhdbanded[0]["CHAR_ID"]);
                                sLovType = string.Empty;
                                // Lov field
                                if ( dRhdbanded.Length != 0 &&  dRhdbanded != null && dRhdbanded[0]["LOV_TYPE"].ToString() == "1")
                                {
                                    // List values may be comma separated, and each one adds its
                                    // own property row. The first value that does not match marks
                                    // the row failed and stops its remaining values.
                                    charValues = drDocsData[field].ToString().Split(new char[] { ',' },StringSplitOptions.RemoveEmptyEntries);
                                    sLovType = dRhdbanded[0]["CHAR_NAME"].ToString();
                                    // Example: "A,,B" gives A and B, because empty entries are
                                    // dropped. Spaces are kept, so "A, B" gives "A" and " B", and
                                    // " B" must match a LOV_DISPLAY with that leading space. An
                                    // empty value, a genealogy of 0 or a characteristic id of 0
                                    // adds no property row and sets no error.
                                    if (charValues.Length != 0 && iGenoKey > 0 && iCharID > 0 )
                                    {
                                        if (oDsBindlov != null && oDsBindlov.Tables.Count > 1)
                                        {
                                            // The class comes from the characteristic and
                                            // genealogy pair. When the pair has no match, iClassID
                                            // stays 0.
                                            oDRHDBandedReturn = oDsBindlov.Tables[1].Select("CHAR_ID=" + iCharID + " AND GENO_KEY=" + iGenoKey);
                                            if (oDRHDBandedReturn.Length != 0)
                                                iClassID = oTools.ConvertToInt(oDRHDBandedReturn[0]["CLASS_ID"].ToString());
                                        }
                                        // When no class is found, the values are neither sent nor
                                        // rejected, and the row carries on without this property.
                                        if (iClassID > 0)
                                        {
                                            if (iProjectID > 0)
                                            {                                               
                                                if (oDsChar != null && oDsChar.Tables.Count > 2 && oDsChar.Tables[2].Rows.Count > 0)
                                                {                                                   
                                                    oDRLovReturn = oDsChar.Tables[2].Select(" CHAR_ID = " + iCharID + " AND " +
                                                                                                             " CLASS_ID=" + iClassID + " AND " +
                                                                                                             " ORDER_ID=" + iProjectID);
                                                    // bOrder records that the project has its own list
                                                    // for this characteristic and class. bProject
                                                    // records the same for the personal folder.
                                                    if (oDRLovReturn != null && oDRLovReturn.Length != 0)
                                                        bOrder = true;
                                                } 
                                            }
                                            if (iPersonalFolderId > 0)
                                            {                                                
                                                if (oDsChar != null && oDsChar.Tables.Count > 3 && oDsChar.Tables[3].Rows.Count > 0)
                                                {                                                
                                                    oDRLovReturn = oDsChar.Tables[3].Select(" CHAR_ID = " + iCharID + " AND " +
                                                                                                         " CLASS_ID=" + iClassID + " AND " +
                                                                                                          " FOLDER_ID=" + iPersonalFolderId);
                                                    if (oDRLovReturn != null && oDRLovReturn.Length != 0)
                                                        bProject = true;
                                                }                                            
                                            }
                                            // A project-specific list takes priority over the
                                            // general one. When both a project list and a folder
                                            // list apply, a value found in the project list is
                                            // then checked again in the folder list.
                                            for (int k = 0; k < charValues.Length; k++)
                                            {
                                                // Example: the project list holds X and Y, and the
                                                // folder list holds Y. X is found in the project
                                                // list, checked again in the folder list, not found
                                                // there, and fails the row. Y passes and takes its
                                                // LOV_ID from the folder row.
                                                if (bOrder == true)
                                                {                                                   
                                                    oDRLovReturn = oDsChar.Tables[2].Select(" CHAR_ID = " + iCharID + " AND " +
                                                                                                             " CLASS_ID=" + iClassID + " AND " +
                                                                                                             " ORDER_ID=" + iProjectID + " AND " +
                                                                                                             " LOV_DISPLAY= '" + oTools.CompileSQL(charValues[k].ToString()) + "'");
                                                    if (oDRLovReturn != null && oDRLovReturn.Length != 0 && bProject == true)
                                                    {                                                       
                                                        oDRLovReturn = oDsChar.Tables[3].Select(" CHAR_ID = " + iCharID + " AND " +
                                                                                                              " CLASS_ID=" + iClassID + " AND " +
                                                                                                              " FOLDER_ID=" + iPersonalFolderId + " AND " +
                                                                                                                    " LOV_DISPLAY= '" + oTools.CompileSQL(charValues[k].ToString()) + "'");
                                                    }                                                    
                                                }
                                                else if (bProject == true)
                                                {                                               
                                                    oDRLovReturn = oDsChar.Tables[3].Select(" CHAR_ID = " + iCharID + " AND " +
                                                                                                        " CLASS_ID=" + iClassID + " AND " +
                                                                                                        " FOLDER_ID=" + iPersonalFolderId + " AND " +
                                                                                                                     " LOV_DISPLAY= '" + oTools.CompileSQL(charValues[k].ToString()) + "'");
                                                }
                                                else
                                                {                                                    
                                                    // With neither a project list nor a folder list, the
                                                    // value is checked against every list value of the
                                                    // characteristic and class.
                                                    oDRLovReturn = oDsBindlov.Tables[0].Select(" CHAR_ID = " + iCharID + " AND " +
                                                                                                             " CLASS_ID=" + iClassID + "  AND " +
                                                                                                             " LOV_DISPLAY= '" + oTools.CompileSQL(charValues[k].ToString()) + "'" );
                                                }
                                                if (oDRLovReturn != null && oDRLovReturn.Length != 0)
                                                {                                                   
                                                    // Adds one property row per accepted value.
                                                    // CHAR_VALUE holds the display text, and LOV_ID
                                                    // comes from the last list row that matched.
                                                    oDrToAdd = oDsNucleusDocument.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
                                                    // A row without PROCESS_ID was skipped before
                                                    // numbering and gets no custom properties.
                                                    if (drDocsData["PROCESS_ID"] == DBNull.Value)
                                                        continue;
                                                    oDrToAdd["PROCESS_ID"] = drDocsData["PROCESS_ID"].ToString();
                                                    oDrToAdd["OBJECT_ID"] = drDocsData["DOCUMENT_GENEALOGYID"].ToString();
                                                    // OBJECT_TYPE is the same constant 10 on every
                                                    // property row this method builds.
                                                    oDrToAdd["OBJECT_TYPE"] = 10;
                                                    oDrToAdd["CHAR_FIELD"] = field;
                                                    oDrToAdd["CHAR_VALUE"] = charValues[k].ToString();
                                                    oDrToAdd["LOV_ID"] = oDRLovReturn[0]["LOV_ID"];                                                    
                                                    oDsNucleusDocument.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(oDrToAdd);
                                                }
                                                else
                                                {
                                                    // The message is appended, so a row that fails on
                                                    // several list fields collects one message for each
                                                    // field.
                                                    drDocsData["COMMENTS"] = drDocsData["COMMENTS"]?.ToString() + "Invalid LOV given for " + sLovType + ".";
                                                    drDocsData["IS_SUCCESS"] = 0;
                                                    drDocsData["DOCUMENT_ADDED"] = 0;
                                                    // The break ends only the values of this field. The
                                                    // row's other fields still produce property rows.
                                                    break;
                                                }
                                            }                                                                                        
                                        }
                                    }
                                }
                                // Date Field
                                else if (dRhdbanded.Length != 0 && dRhdbanded != null && dRhdbanded[0]["DATA_TYPE"].ToString() == "3")
                                {                                   
                                    if (drDocsData["PROCESS_ID"] == DBNull.Value)
                                        continue;
                                    oDrToAdd = oDsNucleusDocument.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
                                    oDrToAdd["PROCESS_ID"] = drDocsData["PROCESS_ID"].ToString();
                                    oDrToAdd["OBJECT_ID"] = drDocsData["DOCUMENT_GENEALOGYID"].ToString();
                                    oDrToAdd["OBJECT_TYPE"] = 10;
                                    oDrToAdd["CHAR_FIELD"] = field;

                                    DateTime.TryParse(drDocsData[field].ToString(), out pdDate);
                                    // A given value keeps its time, in the pattern "dd-MMM-yyyy
                                    // HH:mm". A default keeps only the date.
                                    if (drDocsData[field].ToString().Trim().Length > 0)
                                    {
                                        try
                                        {                                                                                    
                                            oDrToAdd["CHAR_VALUE"] = Convert.ToDateTime(drDocsData[field].ToString()).ToString("dd-MMM-yyyy HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                        }
                                        catch (Exception)
                                        {
                                            // The property row is still added, with CHAR_VALUE
                                            // left DBNull. The chunk filters drop every property
                                            // row whose CHAR_VALUE is null.
                                            drDocsData["COMMENTS"] = string.Format(MsgManager.GetMessage("M_17421"), dRhdbanded[0]["CHAR_NAME"].ToString());
                                            drDocsData["IS_SUCCESS"] = 0;
                                            drDocsData["DOCUMENT_ADDED"] = 0;
                                        }                                         
                                    }
                                    else if (dRhdbanded[0]["DEFAULT_VALUE"].ToString().Length > 0)
                                    {
                                        try
                                        {                                            
                                            // A <<CURRENT DATE>> default arrives from the query as
                                            // style 120 text cut to 16 characters, giving
                                            // year-month-day hour:minute. Any other default is the
                                            // stored text. Either way Convert.ToDateTime parses it
                                            // and only the date is kept.
                                            oDrToAdd["CHAR_VALUE"] = Convert.ToDateTime(dRhdbanded[0]["DEFAULT_VALUE"].ToString()).ToString("dd-MMM-yyyy", CultureInfo.CreateSpecificCulture("en-US"));
                                        }
                                        catch (Exception)
                                        {
                                            drDocsData["COMMENTS"] = string.Format(MsgManager.GetMessage("M_17421"), dRhdbanded[0]["CHAR_NAME"].ToString());
                                            drDocsData["IS_SUCCESS"] = 0;
                                            drDocsData["DOCUMENT_ADDED"] = 0;
                                        }
                                    }                                        
                                    oDsNucleusDocument.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(oDrToAdd);
                                }
                                else
                                {
                                    if (!field.Contains("LOV_ID"))
                                    {
                                        if (drDocsData["PROCESS_ID"] == DBNull.Value)
                                            continue;
                                        oDrToAdd = oDsNucleusDocument.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
                                        oDrToAdd["PROCESS_ID"] = drDocsData["PROCESS_ID"].ToString();
                                        oDrToAdd["OBJECT_ID"] = drDocsData["DOCUMENT_GENEALOGYID"].ToString();
                                        oDrToAdd["OBJECT_TYPE"] = 10;
                                        oDrToAdd["CHAR_FIELD"] = field;
                                        // The column's .NET type decides the format. A DateTime
                                        // column sends only the date, or the formatted default
                                        // when the cell is empty. Any other type sends the cell as
                                        // it stands.
                                        switch (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns[field].DataType.ToString())
                                        {
                                            case "System.DateTime":
                                                if (drDocsData[field].ToString().Length > 0)
                                                {
                                                    oDrToAdd["CHAR_VALUE"] = Convert.ToDateTime(drDocsData[field].ToString()).ToString("dd-MMM-yyyy", CultureInfo.CreateSpecificCulture("en-US"));
                                                }                                                
                                                else
                                                {
                                                    if (dRhdbanded[0]["DEFAULT_VALUE"].ToString().Trim().Length > 0)
                                                        oDrToAdd["CHAR_VALUE"] = Convert.ToDateTime(dRhdbanded[0]["DEFAULT_VALUE"].ToString().Trim()).ToString("dd-MMM-yyyy", CultureInfo.CreateSpecificCulture("en-US"));
                                                }
                                                break;
                                            default:
                                                // A DBNull cell gives a null CHAR_VALUE, which the
                                                // chunk filters drop. Empty text is kept and sent.
                                                oDrToAdd["CHAR_VALUE"] = drDocsData[field];
                                                break;
                                        }
                                        oDsNucleusDocument.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(oDrToAdd);
                                    }
                                }
                            }
                            // Empty field
                            else 
                            {
                                // This branch handles the literal text Not Applicable. It builds a
                                // property row only when the genealogy and field have a default.
                                if (drDocsData["PROCESS_ID"] == DBNull.Value)
                                    continue;
                                if(oDsChar != null && oDsChar.Tables.Count > 1 && oDsChar.Tables[1].Rows.Count > 0)
                                {
                                    int.TryParse(drDocsData["DOCUMENT_GENEALOGYID"].ToString().Trim(), out iDocGenoKey);
                                    // Only a genealogy and field pair with a non-blank default
                                    // appears in table 1. A field without a default therefore adds
                                    // no property row here.
                                    if(oDsChar.Tables[1].Select("OBJ_TYPE_ID = '" + iDocGenoKey + "' AND FIELD_NAME = '" + field.Trim() + "'").Length != 0)
                                    {
                                        sDefaultVal = oDsChar.Tables[1].Select("OBJ_TYPE_ID = '" + iDocGenoKey + "' AND FIELD_NAME = '" + field.Trim() + "'")[0]["DEFAULT_VALUE"].ToString().Trim();
                                        dRhdbanded = oDsChar.Tables[0].Select("FIELD_NAME ='" + field + "'");
                                        // DATA_TYPE 3 marks a date characteristic, the same test
                                        // the value branch uses.
                                        if(dRhdbanded != null && dRhdbanded[0]["DATA_TYPE"].ToString() == "3")
                                        {                                                                                                   
                                            oDrToAdd = oDsNucleusDocument.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
                                            oDrToAdd["PROCESS_ID"] = drDocsData["PROCESS_ID"].ToString();
                                            oDrToAdd["OBJECT_ID"] = drDocsData["DOCUMENT_GENEALOGYID"].ToString();
                                            oDrToAdd["OBJECT_TYPE"] = 10;
                                            oDrToAdd["CHAR_FIELD"] = field;
                                            if (drDocsData[field].ToString().Trim().Length > 0)
                                            {
                                                if (drDocsData[field].ToString().Trim() != "Not Applicable")
                                                    oDrToAdd["CHAR_VALUE"] = Convert.ToDateTime(drDocsData[field].ToString()).ToString("dd-MMM-yyyy", CultureInfo.CreateSpecificCulture("en-US"));
                                            }
                                            else if (sDefaultVal.Length > 0)
                                                oDrToAdd["CHAR_VALUE"] = Convert.ToDateTime(sDefaultVal).ToString("dd-MMM-yyyy", CultureInfo.CreateSpecificCulture("en-US"));
                                            oDsNucleusDocument.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(oDrToAdd);
                                        }
                                        else
                                        {                                                
                                            oDrToAdd = oDsNucleusDocument.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
                                            oDrToAdd["PROCESS_ID"] = drDocsData["PROCESS_ID"].ToString();
                                            oDrToAdd["OBJECT_ID"] = drDocsData["DOCUMENT_GENEALOGYID"].ToString();
                                            oDrToAdd["OBJECT_TYPE"] = 10;
                                            oDrToAdd["CHAR_FIELD"] = field;
                                            // The same type switch as in the value branch above,
                                            // with the genealogy default from table 1 in place of
                                            // the definition's default.
                                            switch (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns[field].DataType.ToString())
                                            {
                                                case "System.DateTime":
                                                    if (drDocsData[field].ToString().Trim().Length > 0)
                                                    {
                                                        oDrToAdd["CHAR_VALUE"] = Convert.ToDateTime(drDocsData[field].ToString()).ToString("dd-MMM-yyyy", CultureInfo.CreateSpecificCulture("en-US"));
                                                    }                                                            
                                                    else if (sDefaultVal.Length > 0)
                                                        oDrToAdd["CHAR_VALUE"] = Convert.ToDateTime(sDefaultVal).ToString("dd-MMM-yyyy", CultureInfo.CreateSpecificCulture("en-US"));
                                                    break;
                                                default:
                                                    if (drDocsData[field].ToString().Trim().Length > 0)
                                                    {
                                                        oDrToAdd["CHAR_VALUE"] = drDocsData[field];
                                                    }                                                            
                                                    else if (sDefaultVal.Length > 0)
                                                        oDrToAdd["CHAR_VALUE"] = sDefaultVal;
                                                    break;
                                            }                                                   
                                            oDsNucleusDocument.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(oDrToAdd);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Marks every gateway row as unchanged before the failed rows are taken out.
                oDsNucleusDocument.AcceptChanges();
                drCommentRows = null;
                // Removes from INPUT_MAIN every row whose input now has a comment, meaning every
                // validation failure. Its custom property rows stay behind, but the chunk filter
                // below only imports them alongside their main rows by PROCESS_ID range.
                if(oDsDocumentsToSave != null && oDsDocumentsToSave.Tables.Count > 0 && oDsDocumentsToSave.Tables["DOCUMENTS"].Rows.Count > 0)
                {
                    if(oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("COMMENTS"))
                    {
                        // Every validation failure writes COMMENTS, so this selects exactly the
                        // rows to hold back. Rows whose COMMENTS is DBNull are not selected.
                        drCommentRows = oDsDocumentsToSave.Tables["DOCUMENTS"].Select("COMMENTS <> '' ");
                        if(drCommentRows != null && drCommentRows.Length > 0)
                        {
                            for(int Index = 0; Index < drCommentRows.Length; Index++)
                            {
                                if(oDsNucleusDocument != null && oDsNucleusDocument.Tables.Count > 0 && oDsNucleusDocument.Tables["INPUT_MAIN"].Rows.Count > 0)
                                {                                    
                                    if(drCommentRows[Index]["PROCESS_ID"] == DBNull.Value) continue;
                                    // The build loop gives each PROCESS_ID to one main row only,
                                    // so removing the first match removes that document.
                                    oDRDocReturn = oDsNucleusDocument.Tables["INPUT_MAIN"].Select("PROCESS_ID = '" + drCommentRows[Index]["PROCESS_ID"].ToString() + "'");
                                    if(oDRDocReturn != null && oDRDocReturn.Length > 0)
                                        oDsNucleusDocument.Tables["INPUT_MAIN"].Rows.Remove(oDRDocReturn[0]);                                   
                                }
                                else
                                {
                                    // If INPUT_MAIN is already empty when another commented row is
                                    // reached, the call returns -1 at once without setting sErr.
                                    // The finally block still resets FolderID.
                                    return -1;
                                }
                            }
                        }
                    }
                }
                // Two chunking passes over PROCESS_ID ranges. The first copies rows in blocks of
                // about 100 into oDSNucleus. The second submits blocks of about 500. Tables[0] is
                // INPUT_MAIN and Tables[3] DOCUMENT_CUSTOM_PROPERTY, following the gateway schema
                // order.
                if(oDsNucleusDocument.Tables["INPUT_MAIN"].Rows.Count > 0)
                {
                    // split the documents into chunks
                    int imax = -1;
                    int iMin = -1;
                    if (oDsNucleusDocument != null && oDsNucleusDocument.Tables.Count > 0)
                    {
                        // The bounds come from the main rows that remain, so removed rows shift
                        // them. Example: with rows 1 to 3 removed out of 250, the lowest id is 4.
                        imax = Convert.ToInt32(oDsNucleusDocument.Tables[0].AsEnumerable().Max(row => row["PROCESS_ID"]));
                        iMin = Convert.ToInt32(oDsNucleusDocument.Tables[0].AsEnumerable().Min(row => row["PROCESS_ID"]));
                    }
                    int iCount = -1;
                    if (oDsNucleusDocument != null && oDsNucleusDocument.Tables.Contains("INPUT_MAIN"))
                        iCount = oDsNucleusDocument.Tables["INPUT_MAIN"].Rows.Count;

                    int cstart = 0;
                    int cend = 0;
                    bool bloop = false;

                    cstart = imax;
                    cend = iMin;

                    // Example with 250 rows numbered 1 to 250: the chunks are 1-100, 101-201 and
                    // 202-250. The next start, 251, is then above the end and the loop stops. With
                    // 50 rows the only chunk is 1-50.
                    if (iCount > 100)
                        cstart = 100;
                    else
                        cend = iMin;
                    DataSet oDocSetTemp = new DataSet();
                    // The copy keeps the full set. The original is emptied and then refilled chunk
                    // by chunk from the copy.
                    oDocSetTemp = oDsNucleusDocument.Copy();
                    if (oDsNucleusDocument != null && oDsNucleusDocument.Tables.Count > 0)
                    {
                        oDsNucleusDocument.Tables[0].Rows.Clear();
                        if (oDsNucleusDocument.Tables.Count > 3)
                            oDsNucleusDocument.Tables[3].Rows.Clear();
                    }

                    iCount = imax;
                    while (!(cstart > iCount))
                    {
                        if (oDsNucleusDocument != null && oDsNucleusDocument.Tables.Count > 0)
                        {
                            oDsNucleusDocument.Tables[0].Rows.Clear();
                            if (oDsNucleusDocument.Tables.Count > 3)
                                oDsNucleusDocument.Tables[3].Rows.Clear();
                        }

                        // bloop lets the first iteration through, so this test only stops later
                        // iterations once the start has passed the end.
                        if (cend > cstart && bloop == true)
                        {
                            break;
                        }
                        else
                        {
                            bloop = true;
                            DataRow[] drDocMain = null;
                            DataRow[] drDocProperty = null;
                            // Both bounds of the range are inclusive. The property rows are
                            // selected over the same range, and only those with a CHAR_VALUE.
                            if (oDocSetTemp != null && oDocSetTemp.Tables.Count > 0)
                                drDocMain = oDocSetTemp.Tables[0].Select("PROCESS_ID>=" + cend + " AND PROCESS_ID <=" + cstart);
                            if (oDocSetTemp != null && oDocSetTemp.Tables.Count > 3)
                                drDocProperty = oDocSetTemp.Tables[3].Select("PROCESS_ID>=" + cend + " AND PROCESS_ID <=" + cstart + "AND CHAR_VALUE IS NOT NULL");

                            // ImportRow copies each selected row, with its values, into the
                            // emptied working table.
                            for (int iItemp = 0; iItemp < drDocMain.Length; iItemp++)
                            {
                                oDsNucleusDocument.Tables[0].ImportRow(drDocMain[iItemp]);
                            }

                            for (int iItemp = 0; iItemp < drDocProperty.Length; iItemp++)
                            {
                                oDsNucleusDocument.Tables[3].ImportRow(drDocProperty[iItemp]);
                            }

                            if (oDsNucleusDocument != null && oDsNucleusDocument.Tables.Count > 0 && oDsNucleusDocument.Tables[0].Rows.Count == 0)
                            {
                                break;
                            }
                            // The chunk starting at 1 creates the accumulator. Later chunks merge
                            // into it. If PROCESS_ID 1 was filtered out, Merge is called on the
                            // empty DataSet created at the top.
                            if (cend == 1)
                            {
                                oDSNucleus = oDsNucleusDocument.Clone();
                                oDSNucleus.Merge(oDsNucleusDocument);
                            }
                            else
                            {
                                oDSNucleus.Merge(oDsNucleusDocument);
                            }
                            // The next range begins one past the current end and runs a hundred
                            // further, capped at the highest PROCESS_ID.
                            cend = cstart + 1;
                            cstart = cend + 100;
                            if (cstart > iCount)
                                cstart = iCount;
                        }
                    }
                    // After this assignment both variables refer to the same DataSet. The rows
                    // cleared below are therefore cleared from oDSNucleus too, and the copy taken
                    // next is what the second pass reads from.
                    oDsNucleusDocument = oDSNucleus;

                    int imaximum = -1;
                    int iMinimum = -1;
                    if (oDsNucleusDocument != null && oDsNucleusDocument.Tables.Count > 0)
                    {
                         // The second pass computes its bounds from the merged set, which holds
                         // the main rows the first pass selected.
                         imaximum = Convert.ToInt32(oDsNucleusDocument.Tables[0].AsEnumerable().Max(row => row["PROCESS_ID"]));
                         iMinimum = Convert.ToInt32(oDsNucleusDocument.Tables[0].AsEnumerable().Min(row => row["PROCESS_ID"]));
                    }
                    int iCountdoc = -1;
                    if (oDsNucleusDocument != null && oDsNucleusDocument.Tables.Contains("INPUT_MAIN"))
                        iCountdoc = oDsNucleusDocument.Tables["INPUT_MAIN"].Rows.Count;

                    int cstartdoc = 0;
                    int cenddoc = 0;
                    bool bloop1 = false;

                    cstartdoc = imaximum;
                    cenddoc = iMinimum;

                    // Example: 1200 rows with PROCESS_IDs 1 to 1200 give the chunks 1-500,
                    // 501-1001 and 1002-1200. The loop stops when a chunk selects no main rows.
                    if (iCountdoc > 500)
                        cstartdoc = 500;
                    else
                        cstartdoc = imaximum;
                    // The second pass works like the first, but its copy is the source that each
                    // chunk of up to about 500 rows is taken from.
                    DataSet oDocSetTempdoc = new DataSet();
                    oDocSetTempdoc = oDsNucleusDocument.Copy();
                    if (oDsNucleusDocument != null && oDsNucleusDocument.Tables.Count > 0)
                    {
                        oDsNucleusDocument.Tables[0].Rows.Clear();
                        if (oDsNucleusDocument.Tables.Count > 3)
                            oDsNucleusDocument.Tables[3].Rows.Clear();
                    }

                    iCountdoc = imaximum;
                    while (!(cstartdoc > iCountdoc))
                    {
                        if (oDsNucleusDocument != null && oDsNucleusDocument.Tables.Count > 0)
                        {
                            oDsNucleusDocument.Tables[0].Rows.Clear();
                            if (oDsNucleusDocument.Tables.Count > 3)
                                oDsNucleusDocument.Tables[3].Rows.Clear();
                        }

                        if (cenddoc > cstartdoc && cenddoc != 1 && cstartdoc != 1 && bloop1 == true)
                        {
                            break;
                        }
                        // Marks that one chunk has been processed, so the stop test above applies
                        // from the next iteration on.
                        bloop1 = true;
                        DataRow[] drDocMainInner = null;
                        DataRow[] drDocPropertyInner = null;
                        if (oDocSetTempdoc != null && oDocSetTempdoc.Tables.Count > 0)
                            drDocMainInner = oDocSetTempdoc.Tables[0].Select("PROCESS_ID>=" + cenddoc + " AND PROCESS_ID <=" + cstartdoc);
                        if (oDocSetTempdoc != null && oDocSetTempdoc.Tables.Count > 3)
                            drDocPropertyInner = oDocSetTempdoc.Tables[3].Select("PROCESS_ID>=" + cenddoc + " AND PROCESS_ID <=" + cstartdoc + "AND CHAR_VALUE IS NOT NULL");

                        for (int iItemp = 0; iItemp < drDocMainInner.Length; iItemp++)
                        {
                            oDsNucleusDocument.Tables[0].ImportRow(drDocMainInner[iItemp]);
                        }

                        for (int iItemp = 0; iItemp < drDocPropertyInner.Length; iItemp++)
                        {
                            oDsNucleusDocument.Tables[3].ImportRow(drDocPropertyInner[iItemp]);
                        }

                        if (oDsNucleusDocument != null && oDsNucleusDocument.Tables.Count > 0 && oDsNucleusDocument.Tables[0].Rows.Count == 0)
                        {
                            break;
                        }
                        // A submittal call uses the submittal operation in place of AddDocument.
                        // Both branches return -3 when bSave is false.
                        if (iSubmittalId > 0)
                        {
                            Nucleus_GateWay.cSubmittal oSubmittalGateway = new Nucleus_GateWay.cSubmittal(ref oTools);
                            DataSet oDsSubmittalSchema = new DataSet();
                            DataRow oDRRow = null;
                            // The submittal schema is fetched again for every chunk.
                            if (!(oSubmittalGateway.GetSchema(NucleusEnumerators.Submittal.Operations.Add_Edit_SubmittalPackageDocument, ref oDsSubmittalSchema, ref sGWErr) == NucleusEnumerators.ReturnCode_Nucleus.Success))
                            {
                                throw new Exception(sGWErr);
                            }

                            if (oDsNucleusDocument != null && oDsNucleusDocument.Tables.Count > 0)
                            {
                                // For a submittal, the document rows are renamed INPUT_DOC_DETAILS
                                // and the submittal schema supplies a new INPUT_MAIN. That table
                                // gets one row per document linking PROCESS_ID to the submittal
                                // file. The names are swapped back after the call.
                                oDsNucleusDocument.Tables["INPUT_MAIN"].TableName = "INPUT_DOC_DETAILS";
                                // Merging the schema adds the submittal tables, including a new
                                // empty INPUT_MAIN, next to the renamed document rows.
                                oDsNucleusDocument.Merge(oDsSubmittalSchema);
                                oDsNucleusDocument.AcceptChanges();
                            }

                            for (int iCounter = 0; iCounter < oDsNucleusDocument.Tables["INPUT_DOC_DETAILS"].Rows.Count; iCounter++)
                            {
                                oDRRow = null;
                                oDRRow = oDsNucleusDocument.Tables["INPUT_MAIN"].NewRow();
                                // PROCESS_ID, SUBMITTAL_ID and SUBMITTAL_FILE_ID tie each document
                                // to the submittal package. An empty FILE_ID_SUBMITTAL throws here
                                // and ends the call.
                                oDRRow["PROCESS_ID"] = Convert.ToInt32(oDsNucleusDocument.Tables["INPUT_DOC_DETAILS"].Rows[iCounter]["PROCESS_ID"].ToString());
                                oDRRow["SUBMITTAL_ID"] = iSubmittalId;
                                oDRRow["SUBMITTAL_FILE_ID"] = Convert.ToInt32(oDsNucleusDocument.Tables["INPUT_DOC_DETAILS"].Rows[iCounter]["FILE_ID_SUBMITTAL"].ToString());
                                oDsNucleusDocument.Tables["INPUT_MAIN"].Rows.Add(oDRRow);
                                oDsNucleusDocument.AcceptChanges();
                            }
                            if (bSave)
                            {
                                // The task matching check runs only when allowed and the row has
                                // no task. A result of -3 stops the batch before anything is
                                // saved.
                                if (iAllowCheck == 1 && !(iTaskIDIndex > 0))
                                {
                                    oDsMatch = oDsNucleusDocument.Copy();
                                    if (oDsMatch != null && oDsMatch.Tables.Count > 0 && oDsMatch.Tables.Contains("INPUT_MAIN") && oDsMatch.Tables.Contains("INPUT_DOC_DETAILS"))
                                    {
                                        oDsMatch.Tables["INPUT_MAIN"].TableName = "SUBMITTAL_DETAILS";
                                        oDsMatch.Tables["INPUT_DOC_DETAILS"].TableName = "INPUT_MAIN";
                                    }
                                    iReturn = MatchingTasks(iAllowCheck, oDsMatch, ref oDs_MatchingTasks, ref sErr, null);
                                    if (iReturn == -3)
                                    {
                                        return -1;
                                    }
                                }                                    
                                // The whole set is sent in one operation, with the submittal rows
                                // in INPUT_MAIN and the documents in INPUT_DOC_DETAILS.
                                eResult = oSubmittalGateway.SubmittalOperations(NucleusEnumerators.Submittal.Operations.Add_Edit_SubmittalPackageDocument, ref oDsNucleusDocument, ref sGWErr);
                            }
                            else
                            {
                                // By this point every row has been validated, numbered and
                                // commented, and the first chunk has been built, but nothing has
                                // been sent.
                                return -3;
                            }
                            if (oDsNucleusDocument != null)
                            {
                                // The swap restores INPUT_MAIN as the document table, so the
                                // result steps below work the same way for both kinds of call.
                                oDsNucleusDocument.Tables["INPUT_MAIN"].TableName = "SUBMITTAL_DETAILS";
                                oDsNucleusDocument.Tables["INPUT_DOC_DETAILS"].TableName = "INPUT_MAIN";
                                oDsNucleusDocument.AcceptChanges();

                                DataView oView = new DataView(oDsNucleusDocument.Tables["SUBMITTAL_DETAILS"]);

                                if (oDsNucleusDocument.Tables["SUBMITTAL_DETAILS"].Columns.Contains("IDOC_ID") && oDsNucleusDocument.Tables["SUBMITTAL_DETAILS"].Columns.Contains("NEW_FILE_ID"))
                                {
                                    // ToTable keeps only the listed columns, which are then merged
                                    // into INPUT_MAIN. IDOC_ID and NEW_FILE_ID are included only
                                    // when the submittal result has them.
                                    DataTable oDBResult = oView.ToTable(false, new string[] { "PROCESS_ID", "_PROCESS_STATUS_", "_NUCLEUS_ERROR_MESSAGE_", "IDOC_ID", "NEW_FILE_ID" });
                                    oDsNucleusDocument.Tables["INPUT_MAIN"].Merge(oDBResult);
                                }
                                else
                                {
                                    DataTable oDBResult = oView.ToTable(false, new string[] { "PROCESS_ID", "_PROCESS_STATUS_", "_NUCLEUS_ERROR_MESSAGE_" });
                                    oDsNucleusDocument.Tables["INPUT_MAIN"].Merge(oDBResult);
                                }
                            }
                        }
                        else
                        {
                            if (bSave)
                            {
                                if (iAllowCheck == 1 && !(iTaskIDIndex > 0))
                                {
                                    iReturn = MatchingTasks(iAllowCheck, oDsNucleusDocument, ref oDs_MatchingTasks, ref sErr, null);
                                    if (iReturn == -3)
                                    {
                                        return -1;
                                    }
                                }
                                // The two trailing arguments are the class flag
                                // bCalledFromBulkDocumentHandling and a fixed true. The client
                                // comment documents are sent with the same pair.
                                eResult = oDocumentGW.AddDocument(ref oDsNucleusDocument, ref sGWErr, bCalledFromBulkDocumentHandling, true);
                            }
                            else
                            {
                                return -3;
                            }
                        }
                        if (cenddoc == 1)
                        {
                            // The chunk starting at PROCESS_ID 1 rebuilds oDSNucleus from this
                            // chunk's structure. Each later chunk's results are merged in, so the
                            // caller receives the results of every chunk.
                            oDSNucleus = oDsNucleusDocument.Clone();
                            oDSNucleus.Merge(oDsNucleusDocument);
                        }
                        else
                        {
                            oDSNucleus.Merge(oDsNucleusDocument);
                        }
                        // Successful rows must carry an integer IDOC_ID; their run ids are fetched
                        // for later use.
                        arrSuccess = oDsNucleusDocument.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = 1");
                        if (arrSuccess != null && arrSuccess.Length > 0)
                        {
                            dtRuns = arrSuccess.CopyToDataTable();
                            // Example: IDOC_IDs 10, 11 and 12 give the text 10','11','12. The
                            // outer quotes are not added here.
                            string sQuery = string.Join("','", dtRuns.AsEnumerable()
                                           .Select(r => r.Field<int>("IDOC_ID")));
                            GetRun_Id(ref dsRunId, sQuery);
                        }

                        // This selects every status other than 1. Rows with a status other than -1
                        // are also post-processed below. Such a row first gets the gateway message
                        // and DOCUMENT_ADDED 0 here, then DOCUMENT_ADDED 1 and the success prefix
                        // in front of that message.
                        arrFailed = oDsNucleusDocument.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> 1");
                        if (arrFailed != null && arrFailed.Length > 0)
                        {
                            for (int item = 0; item < arrFailed.Length; item++)
                            {
                                drFailedRows = oDsDocumentsToSave.Tables["DOCUMENTS"].Select("PROCESS_ID = " + arrFailed[item]["PROCESS_ID"]);
                                if (drFailedRows != null && drFailedRows.Length > 0)
                                {
                                    // The database's out-of-range datetime conversion error is
                                    // replaced with a plainer request for a valid date. Any other
                                    // message is copied as given.
                                    if (arrFailed[item]["_NUCLEUS_ERROR_MESSAGE_"].ToString().Contains("The conversion of a varchar data type to a datetime data type resulted in an out-of-range value"))
                                    {                                            
                                        drFailedRows[0]["COMMENTS"] = "The input date which you given is in invalid to process. Please specify a valid date to continue.";                                            
                                    }
                                    else
                                    {
                                        drFailedRows[0]["COMMENTS"] = arrFailed[item]["_NUCLEUS_ERROR_MESSAGE_"];
                                    }
                                    drFailedRows[0]["IS_SUCCESS"] = 0;
                                    drFailedRows[0]["DOCUMENT_ADDED"] = 0;
                                }
                            }
                        }
                        else if (arrFailed != null && arrFailed.Length == 0)
                        {
                            // Successful rows get IS_SUCCESS 1 only when no row of the chunk
                            // failed. Otherwise they keep 0, and the success prefix is still
                            // added, because it skips only the value 2.
                            if (oDsDocumentsToSave != null && oDsDocumentsToSave.Tables.Count > 0 && oDsDocumentsToSave.Tables["DOCUMENTS"].Rows.Count > 0)
                            {                                    
                                for (int item = 0; item < arrSuccess.Length; item++)
                                {                                       
                                   drFailedRows = oDsDocumentsToSave.Tables["DOCUMENTS"].Select("PROCESS_ID = " + arrSuccess[item]["PROCESS_ID"]);
                                   if (drFailedRows.Length > 0) drFailedRows[0]["IS_SUCCESS"] = 1;
                                }
                            }
                        }

                        if (oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("IDOC_ID"))
                        {
                            if (oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("_ADD_REVISION_"))
                                arrRevision = oDsNucleusDocument.Tables["INPUT_MAIN"].Select("_ADD_REVISION_=2");

                            if (arrRevision != null && arrRevision.Length > 0)
                            {
                                // Rows with _ADD_REVISION_ 2 have their file ids fetched with the
                                // same kind of quoted id list. Field<int?> turns a null IDOC_ID
                                // into an empty item.
                                dt = arrRevision.CopyToDataTable();
                                string sQuery = string.Join("','", dt.AsEnumerable()
                                               .Select(r => r.Field<int?>("IDOC_ID")));
                                GetFile_Id(ref dsFile_Id, sQuery);
                            }
                        }
                        int iParCorId = -1;
                        int iReplyCorId = -1;
                        DataRow[] arrTemp = null;
                        DataSet oDsToLinkCorrespondence = new DataSet();
                        // A fresh link schema for each chunk collects the reply links of that
                        // chunk's rows.
                        if (!(oDocumentGW.GetSchemaLinkCorrespondence(ref oDsToLinkCorrespondence, ref sGWErr) == (NucleusEnumerators.ReturnCode_Nucleus.Success)))
                        {
                            throw new Exception(sGWErr);
                        }
                        if (oDsDocumentsToSave.Tables.Contains("DOCUMENTS"))
                        { 
                            // Every input row needs a numeric GENO_TYPE here, because
                            // Convert.ToInt32 throws on empty text and ends the whole call with
                            // -1.
                            for (int iTemp2 = 0; iTemp2 < oDsDocumentsToSave.Tables["DOCUMENTS"].Rows.Count; iTemp2++)
                            {
                                // Links each correspondence to the reply reference it answers.
                                // The INPUT_MAIN row is matched by the input row's PROCESS_ID.
                                if(Convert.ToInt32(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iTemp2]["GENO_TYPE"].ToString()) == 1)
                                { 
                                    if(oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("CORRESPONDENCE_REF_NO"))
                                    {
                                        if(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iTemp2]["CORRESPONDENCE_REF_NO"].ToString().Length > 0)
                                        {
                                            iParCorId = -1;
                                            iReplyCorId = -1;
                                            // This three-argument AddasReply only returns the id
                                            // of the parent correspondence named by the reference.
                                            if(AddasReply(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iTemp2]["CORRESPONDENCE_REF_NO"].ToString(), ref iParCorId, ref sGWErr) == 1)
                                            {
                                                if (iParCorId > 0)
                                                {
                                                    if(oDsNucleusDocument.Tables["INPUT_MAIN"].Columns.Contains("CORR_ID"))
                                                    {
                                                        // The input row must belong to this chunk and must
                                                        // have come back with a CORR_ID. Otherwise nothing
                                                        // is linked for it.
                                                        if(oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iTemp2]["PROCESS_ID"] != DBNull.Value && oDsNucleusDocument.Tables["INPUT_MAIN"].Select("PROCESS_ID = " + oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iTemp2]["PROCESS_ID"].ToString() + " AND CORR_ID IS NOT NULL").Length > 0)
                                                        {
                                                            // The reply is found by DOC_NO, so when two saved
                                                            // rows share a number the first one's CORR_ID is
                                                            // used.
                                                            arrTemp = oDsNucleusDocument.Tables["INPUT_MAIN"].Select("DOC_NO='" + oDsDocumentsToSave.Tables["DOCUMENTS"].Rows[iTemp2]["DOCUMENT_NO"].ToString() + "'");
                                                            if(arrTemp.Length != 0 )
                                                            {
                                                                iReplyCorId = Convert.ToInt32(arrTemp[0]["CORR_ID"].ToString());
                                                                oDrToAdd = null;
                                                                oDrToAdd = oDsToLinkCorrespondence.Tables["INPUT_MAIN"].NewRow();
                                                                // PROCESS_ID here is the input position plus one,
                                                                // the same number the row was given in the build
                                                                // loop.
                                                                oDrToAdd["PROCESS_ID"] = iTemp2 + 1;
                                                                oDrToAdd["PARENT_CORR_ID"] = iParCorId;
                                                                oDrToAdd["REPLY_CORR_ID"] = iReplyCorId;
                                                                oDsToLinkCorrespondence.Tables["INPUT_MAIN"].Rows.Add(oDrToAdd);
                                                                oDsToLinkCorrespondence.AcceptChanges();
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            if (oDsToLinkCorrespondence != null && oDsToLinkCorrespondence.Tables.Count > 0 && oDsToLinkCorrespondence.Tables[0].Rows.Count > 0)
                            {
                                // A failed link call throws, which ends the call with -1 after the
                                // chunk has already been submitted.
                                if (!(oDocumentGW.LinkCorrespondence(ref oDsToLinkCorrespondence, ref sGWErr) == (NucleusEnumerators.ReturnCode_Nucleus.Success)))
                                {
                                    throw new Exception(sGWErr);
                                }
                            }
                        }

                        // Post-processing for every row not rejected by the gateway. It links
                        // correspondence, zips and cleans composite files, attaches mail
                        // attachments, updates folders and writes the results back to the input
                        // row.
                        arr = oDsNucleusDocument.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> -1");
                        oFileGateway = new Nucleus_GateWay.cFileManager(ref oTools);
                        // Every row whose status is not -1 is post-processed. Rows the gateway
                        // rejected keep the comment set above.
                        if (arr != null && arr.Length > 0)
                        {
                            for (int iCounter = 0; iCounter < arr.Length; iCounter++)
                            {
                                iProjectIDIndex = -2;
                                iTaskIDIndex = 0;
                                iComposition = -1;
                                iDocType = 0;
                                iGenoTypeIndex = 0;
                                iDocID = -1;
                                iCorrID = -1;
                                iFileID = -1;
                                iRevNoIndex = -1;
                                isTaskDoc = 0;
                                iAddPhyDoc = 0;
                                iIsFileExitsInFM = 0;
                                iAddasReply = -1;
                                sFileName = string.Empty;
                                oSSFilePath = string.Empty;
                                sGWErr = string.Empty;
                                // IDOC_ID is the saved document id. FILE_ID is read only when
                                // INPUT_MAIN came back with that column; otherwise it stays -1 and
                                // is written back as -1.
                                int.TryParse(arr[iCounter]["IDOC_ID"].ToString(), out iDocID);
                                if(arr[iCounter].Table.Columns.Contains("FILE_ID"))
                                int.TryParse(arr[iCounter]["FILE_ID"].ToString(), out iFileID);
                                int.TryParse(arr[iCounter]["REV_NO_INDEX"].ToString(), out iRevNoIndex);
                                int.TryParse(arr[iCounter]["GENO_KEY"].ToString(), out iGenoTypeIndex);
                                int.TryParse(arr[iCounter]["ORDER_ID"].ToString(), out iProjectIDIndex);
                                if (arr[iCounter].Table.Columns.Contains("_ADD_REVISION_"))
                                    int.TryParse(arr[iCounter]["_ADD_REVISION_"].ToString(), out iAddasReply);
                                // FILE_COMPOSITION is read from the gateway row, which carries the
                                // value the build loop sent.
                                if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("FILE_COMPOSITION"))
                                    int.TryParse(arr[iCounter]["FILE_COMPOSITION"].ToString(), out iComposition);
                                else
                                    iComposition = 0;
                                // The column is added once, so that each input row can receive the
                                // gateway's _ADD_REVISION_ value.
                                if(!oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("_ADD_REVISION_"))
                                oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Add("_ADD_REVISION_",typeof(int));
                                drReturn = oDsDocumentsToSave.Tables["DOCUMENTS"].Select("PROCESS_ID = " + arr[iCounter]["PROCESS_ID"]);
                                if(drReturn != null)
                                { 
                                    if(drReturn[0].Table.Columns.Contains("_ADD_REVISION_") && arr[0].Table.Columns.Contains("_ADD_REVISION_"))
                                    {
                                    drReturn[0]["_ADD_REVISION_"] = arr[iCounter]["_ADD_REVISION_"];
                                    }
                                }                                   
                                // drReturn[0] assumes exactly one input row per PROCESS_ID,
                                // because an empty match throws here.
                                int.TryParse(drReturn[0]["TASK_ID"].ToString(), out iTaskIDIndex);
                                if (drReturn[0]["GENO_TYPE"].ToString() != string.Empty)
                                    iDocType = Convert.ToInt32(drReturn[0]["GENO_TYPE"].ToString());
                                
                                // IS_TASKDOCUMENT must be a number on every post-processed row.
                                // Task documents skip the correspondence linking.
                                if (Convert.ToInt32(drReturn[0]["IS_TASKDOCUMENT"].ToString()) != 1)
                                {
                                    if (iDocType == 1)
                                    {
                                        iLinkedCorrespondenceID = -1;
                                        iLinkedToID = -1;
                                        iLinkedToPrjOrTask = -1;
                                        iLinkedToGeno = -2;
                                        iLinkedWBSID = -1;
                                        sLinkedWBSName = string.Empty;
                                        // CORR_ID is the id of the correspondence the gateway
                                        // created for this row. It is also what gets written back
                                        // to the input.
                                        int.TryParse(arr[iCounter]["CORR_ID"].ToString(), out iCorrID);
                                        if (drReturn[0]["CORRESPONDENCE_REF_NO"].ToString() != string.Empty)
                                        {
                                            // With a reply reference, the lookup returns the
                                            // parent correspondence, its link target and any WBS.
                                            // A failure comments the row and skips its remaining
                                            // steps, so DOCUMENT_ADDED stays 0 even though the
                                            // document was saved.
                                            iReturn = objExceptionHandling.AddasReply(drReturn[0]["CORRESPONDENCE_REF_NO"].ToString(), ref iLinkedCorrespondenceID, ref iLinkedToID, ref sLinkedWBSName, ref iLinkedToPrjOrTask, ref iLinkedToGeno, ref iLinkedWBSID, ref sErr);
                                            if (!(iReturn == 1))
                                            {
                                                drReturn[0]["COMMENTS"] = sErr;
                                                drReturn[0]["IS_SUCCESS"] = 0;
                                                drReturn[0]["DOCUMENT_ADDED"] = 0;
                                                continue;
                                            }
                                        }
                                        //get linked id
                                        int iTemp = -1;
                                        // The correspondence is linked to the task when one is
                                        // given (geno 1), otherwise to the project (geno 5). A
                                        // project of -2 means no link target (geno -1).
                                        if (iTaskIDIndex < 1)
                                        {
                                            // Example: task 12 gives iTemp 12 and geno 1. No task
                                            // and project 7 give iTemp 7 and geno 5. No task and
                                            // no project give iTemp -2 and geno -1.
                                            iTemp = iProjectIDIndex;
                                            iLinkedGeno = 5;
                                        }
                                        else
                                        {
                                            iTemp = iTaskIDIndex;
                                            iLinkedGeno = 1;
                                        }
                                        if (iTemp == -2)
                                        {
                                            iLinkedGeno = -1;
                                            iTemp = -2;
                                        }
                                        // A WBS returned by the lookup takes precedence: the link
                                        // goes to that WBS with iLinkedToPrjOrTask 1. Otherwise it
                                        // goes to the looked-up target with 5.
                                        if (!(iLinkedWBSID == -1))
                                        {
                                            iLinkedTo = iLinkedWBSID;
                                            iLinkedToPrjOrTask = 1;
                                        }
                                        else
                                        {
                                            iLinkedTo = iLinkedToGeno;
                                            iLinkedToPrjOrTask = 5;
                                        }

                                        if (iLinkedTo == -2)
                                        {
                                            iLinkedToPrjOrTask = -1;
                                            iLinkedTo = -2;
                                        }
                                        if (!(iLinkedTo == -1))
                                        {
                                            if (iLinkedCorrespondenceID == -1)
                                            {
                                                // Without a parent correspondence, the row's own
                                                // correspondence id is passed as the link source.
                                                iLinkedToID = iCorrID;
                                            }
                                            // With no link target, or for an attachment, only the
                                            // reply link to the parent correspondence is made.
                                            // Otherwise a project, task or WBS link is made, using
                                            // the referenced target when there is a reply
                                            // reference and this row's own task or project when
                                            // there is not.
                                            if (iLinkedTo == -2 || oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("IS_ATTACHMENT") && drReturn[0]["IS_ATTACHMENT"].ToString().Equals("1"))
                                            {
                                                if (iLinkedCorrespondenceID > 0)
                                                {
                                                    oDsLinkedToLinkCorrespondence = null;
                                                    sGWErr = string.Empty;
                                                    // A failure here comments the row and skips its
                                                    // remaining steps, so no ids or DOCUMENT_ADDED are
                                                    // written back even though the document was saved.
                                                    if (!(oDocumentGW.GetSchemaLinkCorrespondence(ref oDsLinkedToLinkCorrespondence, ref sGWErr) == (NucleusEnumerators.ReturnCode_Nucleus.Success)))
                                                    {
                                                        drReturn[0]["COMMENTS"] = sGWErr;
                                                        continue;
                                                    }
                                                    oDrToAdd = oDsLinkedToLinkCorrespondence.Tables["INPUT_MAIN"].NewRow();

                                                    // PROCESS_ID here is the position in arr plus one.
                                                    // Each link call uses its own one-row schema.
                                                    oDrToAdd["PROCESS_ID"] = iCounter + 1;
                                                    oDrToAdd["REPLY_CORR_ID"] = iCorrID;
                                                    oDrToAdd["PARENT_CORR_ID"] = iLinkedCorrespondenceID;
                                                    oDsLinkedToLinkCorrespondence.Tables["INPUT_MAIN"].Rows.Add(oDrToAdd);

                                                    if (!(oDocumentGW.LinkCorrespondence(ref oDsLinkedToLinkCorrespondence, ref sGWErr) == (NucleusEnumerators.ReturnCode_Nucleus.Success)))
                                                    {
                                                        drReturn[0]["COMMENTS"] = sGWErr;
                                                        continue;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (drReturn[0]["CORRESPONDENCE_REF_NO"].ToString() != string.Empty)
                                                {
                                                    OrderTools oOrderTools = new OrderTools(ref this.oTools);
                                                    WBSPublicTools oWBSPublicTools = new WBSPublicTools(ref this.oTools);
                                                    if (iLinkedGeno == 5)
                                                    {
                                                        // A -1 from these calls throws, which ends the whole
                                                        // call with -1 after this chunk and any earlier
                                                        // chunks have been submitted.
                                                        iReturn = oOrderTools.LinkCorrespondenceToProject(iLinkedTo, iCorrID, sLinkedWBSName, ref sGWErr);
                                                        if (iReturn == -1) throw new Exception(sGWErr);
                                                    }
                                                    else if (iLinkedGeno == 1)
                                                    {
                                                        iReturn = oWBSPublicTools.LinkCorrespondenceToTask(iLinkedTo, iCorrID, sLinkedWBSName, ref sGWErr);
                                                        if (iReturn == -1) throw new Exception(sGWErr);
                                                    }
                                                    else
                                                    {
                                                        // Link_Task_Project_Correspondence reports success
                                                        // with 1. Any other value comments the row and skips
                                                        // its remaining steps.
                                                        if (!(oDocumentGW.Link_Task_Project_Correspondence(iCorrID, iLinkedCorrespondenceID, iLinkedToID, iLinkedTo, iLinkedToPrjOrTask, sLinkedWBSName, oTools.LoginName, ref sGWErr) == 1))
                                                        {
                                                            drReturn[0]["COMMENTS"] = sGWErr;
                                                            continue;
                                                        }
                                                    }
                                                    
                                                    oOrderTools = null;
                                                    oWBSPublicTools = null;
                                                }
                                                else
                                                {
                                                    OrderTools oOrderTools = new OrderTools(ref this.oTools);
                                                    WBSPublicTools oWBSPublicTools = new WBSPublicTools(ref this.oTools);
                                                    if (iLinkedGeno == 5)
                                                    {
                                                        iReturn = oOrderTools.LinkCorrespondenceToProject(iTemp, iCorrID, sLinkedWBSName, ref sGWErr);
                                                        if (iReturn == -1) throw new Exception(sGWErr);
                                                    }
                                                    else if (iLinkedGeno == 1)
                                                    {
                                                        iReturn = oWBSPublicTools.LinkCorrespondenceToTask(iTemp, iCorrID, sLinkedWBSName, ref sGWErr);
                                                        if (iReturn == -1) throw new Exception(sGWErr);
                                                    }
                                                    else
                                                    {
                                                        if (!(oDocumentGW.Link_Task_Project_Correspondence(iCorrID, iLinkedCorrespondenceID, iLinkedToID, iTemp, iLinkedGeno, sLinkedWBSName, oTools.LoginName, ref sGWErr) == 1))
                                                        {
                                                            drReturn[0]["COMMENTS"] = sGWErr;
                                                            continue;
                                                        }
                                                    }
                                                    
                                                    oOrderTools = null;
                                                    oWBSPublicTools = null;
                                                }
                                            }
                                        }
                                    }
                                }
                                // The trimmed FILE_PATH is the path that is zipped and deleted,
                                // and it is written back to the input row.
                                sPhysicalFilePath = drReturn[0]["FILE_PATH"].ToString().Trim();
                                // A composite document (FILE_COMPOSITION 1) has its folder zipped
                                // before upload. The local file is deleted afterwards and any
                                // error is ignored.
                                if (iComposition == 1)
                                {
                                    try
                                    {
                                        sLocalErr = string.Empty;
                                        int iZipResult = -1;
                                        if (!(sPhysicalFilePath.Trim().Length < 0))
                                        {
                                            fileFullPath = sPhysicalFilePath;
                                            // ZipFolder reports problems through sLocalErr. The
                                            // text is turned into an exception so that the catch
                                            // can append it to the row's comment.
                                            iZipResult = this.ZipFolder(fileFullPath, ref sLocalErr);
                                            if (sLocalErr.Length > 0) throw new Exception(sLocalErr);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The row's remaining steps are skipped, so it gets no
                                        // ids, no DOCUMENT_ADDED and no success prefix.
                                        drReturn[0]["COMMENTS"] = drReturn[0]["COMMENTS"].ToString() + ex.Message.ToString();
                                        continue;
                                    }
                                }
                                // Set on the shared oTools before any attachment is added for this
                                // row.
                                oTools.ShowFileUploadPrgressBar = true;
                                int.TryParse(drReturn[0]["IS_ADD_PHY_DOC"].ToString(), out iAddPhyDoc);

                                if (iFromWFLink == 1 && !(iIsAttachedUser == 1))
                                {
                                    if (oDsMails.Tables.Count > 0)
                                    {
                                        if (oDsMails.Tables["Attachments"].Rows.Count > 0)
                                        {
                                            // Mail attachments are matched by MailId equal to the
                                            // position in arr, so they depend on the mails being
                                            // in the same order as the successful rows.
                                            DataRow[] drMailReturn = oDsMails.Tables["Attachments"].Select("MailId = " + iCounter);
                                            // MailId is compared with the loop position, so the
                                            // first post-processed row takes the attachments with
                                            // MailId 0.
                                            AddAttachmentsAsAssociated(iDocID, iRevNoIndex, drMailReturn);
                                        }
                                    }
                                }
                                // Example: a saved file named report.pdf adds .PDF to oListString,
                                // and only once, whatever its original case.
                                sExt = drReturn[0]["FILE_NAME"].ToString();
                                sExt_Temp = Path.GetExtension(sExt).ToUpper();
                                if (sExt_Temp != string.Empty && !oListString.Contains(sExt_Temp))
                                    oListString.Add(sExt_Temp);

                                // Outside explorer and workflow-link batches, mail attachments are
                                // added for each row. A missing match writes a failure comment,
                                // unless the batch came from mail drag and drop, in which case
                                // this step is skipped.
                                if ((iFromExplorer != 1 && !(iFromWFLink == 1)))
                                {
                                    if (oDsMails.Tables.Count > 0)
                                    {
                                        if (oDsMails.Tables["Attachments"].Rows.Count > 0)
                                        {
                                            DataRow[] drMailAttachReturn = oDsMails.Tables["Attachments"].Select("MailId = " + iCounter);
                                            if (!(iMailDragDrop == 1))
                                            {
                                                if (drMailAttachReturn.Length != 0) AddAttachmentsAsAssociated(iDocID, iRevNoIndex, drMailAttachReturn);
                                                else
                                                {
                                                    // This text replaces any earlier comment and later
                                                    // gets the success prefix, giving "Document
                                                    // successfully added. Failed To Add Attachments".
                                                    drReturn[0]["COMMENTS"] = "Failed To Add Attachments";
                                                }
                                            }
                                        }
                                    }
                                }

                                // The composite file is deleted only after the attachments have
                                // been added. Errors from the delete are ignored.
                                if (iComposition == 1)
                                {
                                    try
                                    {
                                        fileInfo = new FileInfo(sPhysicalFilePath);
                                        if (fileInfo.Exists)
                                        {
                                            fileInfo.Delete();
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }

                                if (sPhysicalFilePath.Length > 0)
                                {
                                    drReturn[0]["FILE_PATH"] = sPhysicalFilePath;
                                }
                                dPercentActual = 0;
                                // dPercentActual is reset because it is passed by reference. The
                                // segment name array is shared by every row.
                                iReturn = oWBSTools.CaptureActualPercentage(iDocID, iLinkedGeno, ref sFullWBSSegmentNames, ref dPercentActual, ref sErr);
                                // This needs a second table in the input set. With PF_ID present,
                                // each saved document is filed in its own personal folder, but
                                // only for bulk handling. Otherwise the class level FolderID is
                                // used, which the finally block resets.
                                if (oDsDocumentsToSave.Tables[1].Columns.Contains("PF_ID"))
                                {
                                    for (int iRow = 0; iRow < oDsNucleusDocument.Tables[0].Rows.Count; iRow++)
                                    {
                                        // Each main row of the chunk is matched back to its input
                                        // row by DOCUMENT_NO and SHEET_NO to find its PF_ID.
                                        sDocumentNum = oDsNucleusDocument.Tables[0].Rows[iRow]["DOC_NO"].ToString();
                                        int.TryParse(oDsNucleusDocument.Tables[0].Rows[iRow]["IDOC_ID"].ToString(), out idocid);                                            
                                        sSheetNum = oDsNucleusDocument.Tables[0].Rows[iRow]["SHEET_NO"].ToString();
                                        DataRow[] drFolderReturn = oDsDocumentsToSave.Tables["Documents"].Select("DOCUMENT_NO='" + oTools.CompileSQL(sDocumentNum) + "' AND  SHEET_NO='" + oTools.CompileSQL(sSheetNum) + "'");
                                        if (drFolderReturn.Length != 0) int.TryParse(drFolderReturn[0]["PF_ID"].ToString(), out iPersonalFolderId);
                                        if (iPersonalFolderId > 0)
                                        {
                                            if (bCalledFromBulkDocumentHandling)
                                                if (oUtilDocumentTools.UpdateInPersonalFolder(iPersonalFolderId, idocid, ref sErr, -1, -1, false) < 0)
                                                {
                                                    throw new Exception(sErr);
                                                }
                                        }
                                    }
                                }
                                else
                                {
                                    // Without PF_ID in the second table, every saved document goes
                                    // into the class-level FolderID, when one is set.
                                    if (FolderID > 0)
                                    {
                                        if (oUtilDocumentTools.UpdateInPersonalFolder(FolderID, iDocID, ref sErr, -1, -1, false) < 0)
                                        {
                                            throw new Exception(sErr);
                                        }
                                    }
                                }
                                if (drReturn != null && drReturn.Length > 0)
                                {
                                    // The input table must already have DOCUMENT_ID and IDOC_ID
                                    // columns. This method adds PROCESS_ID, FILE_ID, CORR_ID and
                                    // _ADD_REVISION_, but not these two.
                                    drReturn[0]["DOCUMENT_ID"] = iDocID.ToString();
                                    drReturn[0]["FILE_ID"] = iFileID.ToString();
                                    drReturn[0]["IDOC_ID"] = iDocID.ToString();
                                    drReturn[0]["CORR_ID"] = iCorrID.ToString();
                                    drReturn[0]["DOCUMENT_ADDED"] = 1;
                                    int iRevisionNumber = -1;
                                    if (oDsNucleusDocument.Tables[0].Columns.Contains("INT_REV_NO"))
                                        int.TryParse(arr[iCounter]["INT_REV_NO"].ToString(), out iRevisionNumber);
                                    else
                                        iRevisionNumber = 0;
                                    // REV_NO_ID now holds the saved internal revision number, or 0
                                    // when the result has no INT_REV_NO. The attachment result
                                    // pass finds this row by IDOC_ID and REV_NO_ID.
                                    drReturn[0]["REV_NO_ID"] = iRevisionNumber;
                                }

                                // IS_SUCCESS 2 suppresses the success prefix. An empty or other
                                // value adds it in front of any earlier comment.
                                if (drReturn[0]["IS_SUCCESS"].ToString() != "" && !(Convert.ToInt32(drReturn[0]["IS_SUCCESS"].ToString()) == 2))
                                {
                                    drReturn[0]["COMMENTS"] = "Document successfully added. " + drReturn[0]["COMMENTS"].ToString();
                                }
                                if (drReturn[0]["IS_SUCCESS"].ToString() == "")
                                {
                                    drReturn[0]["COMMENTS"] = "Document successfully added. " + drReturn[0]["COMMENTS"].ToString();
                                }
                                // A task document that is not a "Refer" relation looks up its
                                // task's workflow team, first from the TASKS table and otherwise
                                // from WBS_DETAILS.
                                if (Convert.ToInt32(drReturn[0]["TASK_ID"].ToString()) > 0 && Convert.ToInt32(drReturn[0]["IS_TASKDOCUMENT"].ToString()) == 1 && drReturn[0]["RELATION"].ToString() != "Refer")
                                {
                                    isTaskDoc = 1;
                                    iTaskIdForPackaging = 0;
                                    iTempWf = -1;
                                    int.TryParse(drReturn[0]["TASK_ID"].ToString(), out iTaskIdForPackaging);
                                    // The input set must hold a TASKS table whenever such a row is
                                    // present. A task that the table does not list is looked up in
                                    // WBS_DETAILS.
                                    DataRow[] drwf = oDsDocumentsToSave.Tables["TASKS"].Select("TASK_ID = " + iTaskIdForPackaging);
                                    if(drwf != null && drwf.Length > 0)
                                    {
                                        int.TryParse(drwf[0]["WF_TEAM_ID"].ToString(),out iTempWf);
                                    }
                                    else
                                    {
                                        string sSqlForPacket = string.Empty;
                                        sSqlForPacket = "Select WF_TEAM_ID from WBS_DETAILS where TASK_ID = " + iTaskIdForPackaging;
                                        this.oTools.GetFieldValue(sSqlForPacket, ref sRetVal, ref sErr);
                                        iTempWf = oTools.ConvertToInt(sRetVal);
                                    }
                                }
                                // associated document
                                DataRow[] arrAsso = null;
                                // ASSO_TYPE 11 rows that match this document's client comment
                                // number, sheet and revision become separate client comment
                                // documents in oDsDocument. They are numbered by iCCProcessID,
                                // which increases once per document, so all of one document's
                                // comments share a PROCESS_ID.
                                if (oDsDocumentsToSave.Tables.Count > 2 && oDsDocumentsToSave.Tables["ASSO_DOC"].Rows.Count > 0)
                                {
                                    // SHEET_NO is placed in the filter unquoted, so it must be
                                    // numeric for the filter to parse. The user revision clause
                                    // also accepts files that have no user revision.
                                    arrAsso = oDsDocumentsToSave.Tables["ASSO_DOC"].Select("DOC_NO='" + drReturn[0]["Client_Comment_Number"].ToString() + "' AND SHEET_NO=" + drReturn[0]["SHEET_NO"].ToString() + " AND REV_NO_VALUE='" + drReturn[0]["REV_NO"].ToString() + "' AND (USER_REV_NO_VALUE IS NULL OR USER_REV_NO_VALUE='" + drReturn[0]["USER_REV_NO"].ToString() + "') AND  ASSO_TYPE=11");
                                    if (arrAsso.Length != 0)
                                    {
                                        // Incremented once for each saved document that has client
                                        // comments, before its comment rows are built.
                                        iCCProcessID++; 
                                        if(oDsDocument != null && oDsDocument.Tables.Count > 0)
                                        {                                                
                                            for (int iTemp2 = 0; iTemp2 < arrAsso.Length; iTemp2++)
                                            {
                                                iComposition = -1;
                                                iGenoTypeIndex = 0;
                                                iProjectIDIndex = -1;
                                                docType = -1;
                                                iDocType = 0;
                                                iWFTeamID = -1;
                                                sEndOfLife = string.Empty;
                                                sLcsStatusCode = string.Empty;
                                                sRevisionNumber = string.Empty;
                                                strFilter = string.Empty;
                                                FName = string.Empty;
                                                oDrLink = null;
                                                dsGetData = null;
                                                dsGetData = new DataSet();
                                                Fext = string.Empty;
                                                sLinkDrFilter = new string[1];
                                                iLinkedIntRevID = -1;
                                                iRevID = -1;
                                                iIsCorrespondence = 0;
                                                iIsLcs = -1;
                                                iAddPhyDoc = 0;
                                                iAreaCodeIDIndex = -1;
                                                iSystemIDIndex = -1;
                                                sAprrovalCode = string.Empty;
                                                oDrToAdd = null;
                                                oDrToAdd = oDsDocument.Tables["INPUT_MAIN"].NewRow();
                                                sCreatedBy = oTools.LoginName;

                                                // The comment document's genealogy comes from
                                                // Client_Comment_Genealogy. Project, team and task
                                                // come from the saved document's input row.
                                                int.TryParse(drReturn[0]["Client_Comment_Genealogy"].ToString(), out iGenoTypeIndex);
                                                int.TryParse(drReturn[0]["PROJECT_ID"].ToString(), out iProjectIDIndex);                                                    
                                                int.TryParse(drReturn[0]["WF_TEAM_ID"].ToString(), out iWFTeamID);
                                                int.TryParse(drReturn[0]["TASK_ID"].ToString(), out iTaskIDIndex);
                                                if (!(iProjectIDIndex > 0)) iProjectIDIndex = -2;
                                                docType = 1;
                                                // The same duplicate-name check as in the build
                                                // loop, with IS_CC_ADDED set to 0 on failure. The
                                                // continue skips only this comment file.
                                                if (arrAsso[iTemp2]["FILE_PATH"].ToString().Length > 0)
                                                {
                                                    FName = Path.GetFileName(arrAsso[iTemp2]["FILE_PATH"].ToString());
                                                    Fext = Path.GetExtension(FName);
                                                    if (oDsLinkRevTrans != null && oDsLinkRevTrans.Tables.Count > 0 && oDsLinkRevTrans.Tables[0].Rows.Count > 0)
                                                    {
                                                        // Find the file extension available or not
                                                        strFilter = "EXTENSION =  '" + Fext + "' AND ALLOW_LINKING = 1";
                                                        if (oDsLinkRevTrans.Tables[0].Select(strFilter).Length != 0)
                                                        {
                                                            if (!(iProjectIDIndex > 0))
                                                            {
                                                                sLinkDrFilter[0] = "*, SELECT COUNT(*) AS ICOUNT FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID  WHERE FI.ORIGINAL_F_NAME =  N'" + oTools.CompileSQL(FName) + "' AND ORDER_ID=-2";
                                                            }
                                                            else
                                                            {
                                                                sLinkDrFilter[0] = "*, SELECT COUNT(*) AS ICOUNT FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID  WHERE FI.ORIGINAL_F_NAME =  N'" + oTools.CompileSQL(FName) + "' AND ORDER_ID=" + iProjectIDIndex.ToString();
                                                            }
                                                            iReturn = oTools.GetData(oTools.Native, sLinkDrFilter, ref dsGetData, ref sLocalErr);
                                                            if (iReturn == -1)
                                                            {
                                                                drReturnWithMessages = drReturn[0];
                                                                drReturnWithMessages["COMMENTS"] = drReturnWithMessages["COMMENTS"]?.ToString() + sLocalErr;
                                                                drReturn[0]["IS_CC_ADDED"] = 0;
                                                                continue;
                                                            }
                                                            if (dsGetData != null && dsGetData.Tables.Count > 0 && dsGetData.Tables[0].Rows.Count > 0)
                                                            {
                                                                if (Convert.ToInt32(dsGetData.Tables[0].Rows[0]["ICOUNT"].ToString()) > 0)
                                                                {
                                                                    sLocalErr = "Automatic file linking is enabled for the selected file type and for these kinds of files 'FILE NAME' needs to be unique.  A same file name already exists in WRENCH";
                                                                    drReturn[0]["COMMENTS"] = sLocalErr;
                                                                    drReturn[0]["IS_CC_ADDED"] = 0;
                                                                    continue;
                                                                }
                                                            }
                                                            if (oDsToAdd != null && oDsToAdd.Tables.Count > 0 && oDsToAdd.Tables["LINK_DETAILS"].Rows.Count > 0)
                                                            {
                                                                if (oDsToAdd.Tables["LINK_DETAILS"].Select("FILE_NAME = '" + oTools.CompileSQL(FName) + "' AND ORDER_ID = " + iProjectIDIndex.ToString()).Length != 0)
                                                                {
                                                                    sLocalErr = "Automatic file linking is enabled for the selected file type and for these kinds of files 'FILE NAME' needs to be unique.  A same file name already exists in WRENCH";
                                                                    drReturn[0]["COMMENTS"] = sLocalErr;
                                                                    drReturn[0]["IS_CC_ADDED"] = 0;
                                                                    continue;
                                                                }
                                                                oDrLink = oDsToAdd.Tables["LINK_DETAILS"].NewRow();
                                                                oDrLink["FILE_NAME"] = FName;
                                                                oDrLink["ORDER_ID"] = iProjectIDIndex;
                                                                oDsToAdd.Tables["LINK_DETAILS"].Rows.Add(oDrLink);
                                                                oDsToAdd.AcceptChanges();
                                                            }
                                                            else
                                                            {
                                                                oDrLink = oDsToAdd.Tables["LINK_DETAILS"].NewRow();
                                                                oDrLink["FILE_NAME"] = FName;
                                                                oDrLink["ORDER_ID"] = iProjectIDIndex;
                                                                oDsToAdd.Tables["LINK_DETAILS"].Rows.Add(oDrLink);
                                                                oDsToAdd.AcceptChanges();
                                                            }
                                                        }
                                                    }
                                                }
                                                // As in the build loop, GenoKey is set and the issue
                                                // date refreshed before the row is filled.
                                                oTools.GenoKey = iGenoTypeIndex;
                                                iFileID = -1;
                                                iReturn = oTools.GetDate(ref sIssueDate, ref sErr);

                                                if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("FILE_COMPOSITION"))
                                                    int.TryParse(drReturn[0]["FILE_COMPOSITION"].ToString(), out iComposition);
                                                else
                                                    iComposition = 0;

                                                sIssueDate = Convert.ToDateTime(sIssueDate).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                                                // The revision fields follow the same rules as in
                                                // the build loop. They are read from the saved
                                                // document's input row, not from the ASSO_DOC row.
                                                int.TryParse(drReturn[0]["REV_ID"].ToString(), out iRevID);
                                                if (drReturn[0]["USER_REV_NO"] != DBNull.Value && drReturn[0]["USER_REV_NO"].ToString().Trim() != string.Empty)
                                                {
                                                    if (drReturn[0]["USER_INT_REV_ID"] != DBNull.Value || drReturn[0]["USER_INT_REV_ID"].ToString().Trim() != string.Empty)
                                                    {
                                                        if (!(Convert.ToInt32(drReturn[0]["USER_INT_REV_ID"].ToString().Trim()) == -1))
                                                        {
                                                            int.TryParse(drReturn[0]["USER_INT_REV_ID"].ToString(), out iLinkedIntRevID);
                                                        }
                                                    }
                                                    if (drReturn[0]["LCS_REV_ID"] == DBNull.Value || drReturn[0]["LCS_REV_ID"].ToString().Trim() == string.Empty)
                                                    {
                                                        int.TryParse(drReturn[0]["REV_ID"].ToString(), out iRevID);
                                                    }
                                                    else
                                                    {
                                                        int.TryParse(drReturn[0]["LCS_REV_ID"].ToString(), out iRevID);
                                                    }
                                                    if (drReturn[0]["LCS_STATUS_CODE"] != DBNull.Value && !(drReturn[0]["LCS_STATUS_CODE"].ToString() == string.Empty))
                                                    {
                                                        sLcsStatusCode = drReturn[0]["LCS_STATUS_CODE"].ToString();
                                                    }
                                                    sRevisionNumber = drReturn[0]["USER_REV_NO"].ToString();
                                                }
                                                else
                                                {
                                                    if (drReturn[0]["LCS_STATUS_CODE"] != DBNull.Value && drReturn[0]["LCS_STATUS_CODE"].ToString() != string.Empty)
                                                    {
                                                        int.TryParse(drReturn[0]["REV_ID"].ToString(), out iRevID);
                                                        if (drReturn[0]["LCS_STATUS_CODE"] != DBNull.Value && !(drReturn[0]["LCS_STATUS_CODE"].ToString() == string.Empty))
                                                        {
                                                            sLcsStatusCode = drReturn[0]["LCS_STATUS_CODE"].ToString();
                                                        }
                                                        int.TryParse(drReturn[0]["REV_NO_ID"].ToString(), out iLinkedIntRevID);
                                                        sRevisionNumber = drReturn[0]["USER_REV_NO"].ToString();
                                                    }
                                                }

                                                // All comment documents of one saved document share
                                                // this PROCESS_ID.
                                                oDrToAdd["PROCESS_ID"] = iCCProcessID;
                                                oDrToAdd["DOC_TYPE"] = docType;
                                                oDrToAdd["GENO_KEY"] = iGenoTypeIndex;
                                                // The comment document takes its number and file
                                                // from the ASSO_DOC row. Its DOC_NO is also the key
                                                // later used to hand its FILE_ID to the attachment
                                                // with the same CC_NO.
                                                oDrToAdd["DOC_NO"] = arrAsso[iTemp2]["DOC_NO"].ToString();
                                                oDrToAdd["DOC_DESCRIPTION"] = arrAsso[iTemp2]["DOC_NO"].ToString() + " Attached by "+oTools.UserName;
                                                // Fixed values for every comment document: sheet 1,
                                                // revision status 0, sheet size 1 and internal
                                                // revision index 0.
                                                oDrToAdd["SHEET_NO"] = 1;
                                                oDrToAdd["NO_OF_SHEETS"] = drReturn[0]["NO_OF_SHEETS"];
                                                oDrToAdd["REVISION_STATUS"] = 0;
                                                oDrToAdd["SHEET_SIZE"] = 1;
                                                if (arrAsso[iTemp2]["FILE_NAME"].ToString().Length > 0)
                                                {
                                                    oDrToAdd["ORIGINAL_F_NAME"] = arrAsso[iTemp2]["FILE_NAME"];
                                                }
                                                oDrToAdd["ORDER_ID"] = iProjectIDIndex;
                                                oDrToAdd["REV_NO_INDEX"] = 0;
                                                oDrToAdd["REV_SERIES_ID"] = drReturn[0]["REV_ID"];
                                                if (!(iLinkedIntRevID == -1))
                                                {
                                                    if (iRevID > 0)
                                                        oDrToAdd["USER_REV_SERIES_ID"] = iRevID;
                                                }
                                                else
                                                    oDrToAdd["USER_REV_SERIES_ID"] = drReturn[0]["REV_ID"];

                                                if (!(iLinkedIntRevID == -1))
                                                    oDrToAdd["USER_REV_NO_INDEX"] = iLinkedIntRevID;
                                                else
                                                {
                                                    string[] sRevFilter = new string[1];
                                                    string sREVISIONNUMBER = drReturn[0]["USER_REV_NO"].ToString();
                                                    if (sREVISIONNUMBER.Trim().Length > 0)
                                                    {
                                                        sRevFilter[0] = "*,SELECT * FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID=" + iRevID.ToString();
                                                        DataSet dsRevData = new DataSet();
                                                        oTools.GetData(oTools.Native, sRevFilter, ref dsRevData, ref sErr);
                                                        if (dsRevData != null && dsRevData.Tables.Count > 0 && dsRevData.Tables[0].Rows.Count > 0)
                                                        {
                                                            DataRow[] drrevData = dsRevData.Tables[0].Select("EXTERNAL_REV_NO='" + sREVISIONNUMBER + "'");
                                                            if (drrevData != null && drrevData.Length == 0)
                                                            {
                                                                oDrToAdd["USER_REV_NO_INDEX"] = -1;
                                                                oDrToAdd["USER_REV_NO_STATUS"] = 2;
                                                                oDrToAdd["USER_REV_SERIES_ID"] = 0;
                                                                oDrToAdd["USER_REV_NO_VALUE"] = sREVISIONNUMBER;
                                                            }
                                                            else
                                                            {
                                                                oDrToAdd["USER_REV_NO_INDEX"] = drReturn[0]["REV_NO_ID"];
                                                                oDrToAdd["USER_REV_NO_STATUS"] = 0;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            oDrToAdd["USER_REV_NO_INDEX"] = DBNull.Value;
                                                            oDrToAdd["USER_REV_NO_STATUS"] = 0;
                                                            oDrToAdd["USER_REV_SERIES_ID"] = DBNull.Value;
                                                            oDrToAdd["USER_REV_NO_VALUE"] = DBNull.Value;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        oDrToAdd["USER_REV_NO_INDEX"] = oDrToAdd["REV_NO_INDEX"];
                                                        oDrToAdd["USER_REV_NO_STATUS"] = 2;
                                                        oDrToAdd["USER_REV_SERIES_ID"] = oDrToAdd["REV_SERIES_ID"];
                                                        oDrToAdd["USER_REV_NO_VALUE"] = drReturn[0]["REV_NO"].ToString();
                                                    }
                                                }

                                                if (sRevisionNumber.ToString().Length > 0)
                                                {
                                                    oDrToAdd["USER_REV_NO_VALUE"] = sRevisionNumber;
                                                    if (iLinkedIntRevID == -1)
                                                    {
                                                        oDrToAdd["USER_REV_NO_STATUS"] = 1;
                                                    }
                                                }
                                                else if (drReturn[0]["REV_NO"].ToString().Trim().Length > 0)
                                                    oDrToAdd["USER_REV_NO_VALUE"] = drReturn[0]["REV_NO"];
                                                if (sLcsStatusCode.Length > 0 && iIsFromWorkspace != 1 && !(iIsLcs == 1))
                                                {
                                                    oDrToAdd["LCS_CODE"] = sLcsStatusCode;
                                                    if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("IS_LCS"))
                                                        drReturn[0]["IS_LCS"] = 1;
                                                }
                                                oDrToAdd["FILE_COMPOSITION"] = iComposition;
                                                if (iAddPhyDoc != 1)
                                                {
                                                    oDrToAdd["IS_PHYSICAL_FILE_AVAILABLE"] = 0;
                                                }
                                                if (oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Contains("IS_DEPENDENT"))
                                                {
                                                    if (drReturn[0]["IS_DEPENDENT"].ToString().Equals("1"))
                                                    {
                                                        oDrToAdd["IS_DEPENDENT"] = 1;
                                                    }
                                                }
                                                GetDocOriginType(iGenoTypeIndex, ref iDocOriginType, ref sApprovalNumber);
                                                oDrToAdd["DOC_ORIGIN_TYPE"] = iDocOriginType.ToString();
                                                oDrToAdd["DOC_ORIGIN"] = DBNull.Value;

                                                if (!oDsDocument.Tables["INPUT_MAIN"].Columns.Contains("FILE_URL"))
                                                    oDsDocument.Tables["INPUT_MAIN"].Columns.Add("FILE_URL", typeof(string));
                                                if (!oDsDocument.Tables["INPUT_MAIN"].Columns.Contains("SOURCE_FILE_LOCATION"))
                                                    oDsDocument.Tables["INPUT_MAIN"].Columns.Add("SOURCE_FILE_LOCATION", typeof(string));
                                                if (!oDsDocument.Tables["INPUT_MAIN"].Columns.Contains("FILE_NAME"))
                                                    oDsDocument.Tables["INPUT_MAIN"].Columns.Add("FILE_NAME", typeof(string));
                                                if (!oDsDocument.Tables["INPUT_MAIN"].Columns.Contains("IS_ENCRYPTED"))
                                                    oDsDocument.Tables["INPUT_MAIN"].Columns.Add("IS_ENCRYPTED", typeof(string));

                                                // FILE_URL is filled from the ASSO_DOC column
                                                // TEMP_FILE_URL.
                                                if (oDsDocument.Tables["INPUT_MAIN"].Columns.Contains("FILE_URL"))
                                                    if (oDsDocumentsToSave.Tables["ASSO_DOC"].Columns.Contains("TEMP_FILE_URL"))
                                                        oDrToAdd["FILE_URL"] = arrAsso[iTemp2]["TEMP_FILE_URL"];
                                                if (oDsDocument.Tables["INPUT_MAIN"].Columns.Contains("SOURCE_FILE_LOCATION"))
                                                    if (oDsDocumentsToSave.Tables["ASSO_DOC"].Columns.Contains("SOURCE_FILE_LOCATION"))
                                                        oDrToAdd["SOURCE_FILE_LOCATION"] = arrAsso[iTemp2]["SOURCE_FILE_LOCATION"];
                                                if (oDsDocument.Tables["INPUT_MAIN"].Columns.Contains("FILE_NAME"))
                                                    if (oDsDocumentsToSave.Tables["ASSO_DOC"].Columns.Contains("FILE_NAME"))
                                                        oDrToAdd["FILE_NAME"] = arrAsso[iTemp2]["FILE_NAME"];
                                                // Comment documents are always sent with
                                                // IS_ENCRYPTED 0.
                                                if (oDsDocument.Tables["INPUT_MAIN"].Columns.Contains("IS_ENCRYPTED"))
                                                    oDrToAdd["IS_ENCRYPTED"] = 0;

                                                // The row is sent together with the other comment
                                                // documents once all rows of the chunk have been
                                                // post-processed.
                                                oDsDocument.Tables["INPUT_MAIN"].Rows.Add(oDrToAdd);
                                            }
                                        }
                                    }

                                    // All associated files that match the document number or the
                                    // client comment number become attachments of the saved
                                    // revision. Each one uses a new jqAssocColumn that pairs its
                                    // INPUT_MAIN row with its attachment row.
                                    arrAsso = oDsDocumentsToSave.Tables["ASSO_DOC"].Select("(DOC_NO='" + drReturn[0]["EXUP_DOCUMENT_NO"].ToString() + "' OR DOC_NO='" + drReturn[0]["Client_Comment_Number"].ToString() + "') AND SHEET_NO=" + drReturn[0]["SHEET_NO"].ToString() + " AND REV_NO_VALUE='" + drReturn[0]["REV_NO"].ToString() + "' AND (USER_REV_NO_VALUE IS NULL OR USER_REV_NO_VALUE='" + drReturn[0]["USER_REV_NO"].ToString() + "')");
                                    // This selection has no ASSO_TYPE condition, so each type 11
                                    // file matched above also becomes an attachment row here,
                                    // besides being its own comment document.
                                    if (arrAsso.Length != 0)
                                    {
                                        if (oDsAssoDoc != null && oDsAssoDoc.Tables.Count > 0)
                                        {
                                            Utilities.DocumentTools oDT = new Utilities.DocumentTools(ref oTools);
                                            for (int iTemp2 = 0; iTemp2 < arrAsso.Length; iTemp2++)
                                            {
                                                if (oDsAssoDoc != null && oDsAssoDoc.Tables.Count > 1)
                                                {
                                                    jqAssocColumn++;
                                                    DataRow drnew_1 = null;
                                                    // Each attachment adds one INPUT_MAIN row naming the
                                                    // saved document and the revision it attaches to.
                                                    drnew_1 = oDsAssoDoc.Tables["INPUT_MAIN"].NewRow();
                                                    drnew_1["PROCESS_ID"] = jqAssocColumn;
                                                    drnew_1["MAIN_DOC_ID"] = iDocID;
                                                    // The attachment goes on the new internal revision
                                                    // only when REVISION_STATUS is 1, otherwise on
                                                    // revision 0.
                                                    if (arr[iCounter]["REVISION_STATUS"].ToString() == "1")
                                                    {
                                                        // INT_REV_NO is read from the gateway row of the
                                                        // saved document.
                                                        drnew_1["MAIN_DOC_REV_NO"] = arr[iCounter]["INT_REV_NO"].ToString();
                                                    }
                                                    else
                                                        drnew_1["MAIN_DOC_REV_NO"] = "0";
                                                    oDsAssoDoc.Tables[0].Rows.Add(drnew_1);
                                                    oDsAssoDoc.Tables["INPUT_MAIN"].AcceptChanges();
                                                    // The attachment row in Tables[1] gets the same
                                                    // PROCESS_ID, plus ASSO_TYPE and the file details
                                                    // from ASSO_DOC.
                                                    drnew_1 = oDsAssoDoc.Tables[1].NewRow();
                                                    drnew_1["PROCESS_ID"] = jqAssocColumn;
                                                    drnew_1["ASSO_TYPE"] = arrAsso[iTemp2]["ASSO_TYPE"].ToString();
                                                    drnew_1["FILE_NAME"] = arrAsso[iTemp2]["FILE_NAME"].ToString();
                                                    drnew_1["FILE_TYPE"] = arrAsso[iTemp2]["FILE_TYPE"].ToString();
                                                    drnew_1["TEMP_FILE_URL"] = arrAsso[iTemp2]["TEMP_FILE_URL"].ToString();
                                                    drnew_1["SOURCE_LOCATION"] = arrAsso[iTemp2]["SOURCE_FILE_LOCATION"].ToString();
                                                    drnew_1["DESCRIPTION"] = "Attached by " + oTools.UserName;
                                                    // RUN_ID, ROUTING_ID and ROUTING_SUB_ID are sent as
                                                    // 0 for every attachment.
                                                    drnew_1["RUN_ID"] = 0;
                                                    drnew_1["ROUTING_ID"] = 0;
                                                    drnew_1["ROUTING_SUB_ID"] = 0;
                                                    string sDateTime = "";
                                                    // A failed GetDate appends a dot and the error to
                                                    // the row's comment, but the attachment is still
                                                    // added.
                                                    iDocIDMass = oTools.GetDate(ref sDateTime, ref sErr);
                                                    if (!(iDocIDMass == 1))
                                                    {
                                                        drReturnWithMessages = drReturn[0];
                                                        drReturnWithMessages["COMMENTS"] = drReturnWithMessages["COMMENTS"]?.ToString() + "." + sErr;
                                                    }
                                                    else
                                                    {
                                                        sDateTime = Convert.ToDateTime(sDateTime).ToString(oTools.sLocalDateTimeFormat);
                                                    }                                                    
                                                    // Only ASSO_TYPE 11 rows get a CC_NO, so only they
                                                    // can receive a client comment's FILE_ID.
                                                    if (arrAsso[iTemp2]["ASSO_TYPE"].ToString() == "11" && oDsAssoDoc.Tables[1].Columns.Contains("CC_NO"))
                                                        drnew_1["CC_NO"] = arrAsso[iTemp2]["DOC_NO"].ToString();
                                                    oDsAssoDoc.Tables[1].Rows.Add(drnew_1);
                                                    oDsAssoDoc.AcceptChanges();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // oDsDocument and oDsAssoDoc are cleared once each chunk has been sent.
                        if (oDsDocument != null && oDsDocument.Tables.Count > 0 && oDsDocument.Tables[0].Rows.Count > 0)
                        {
                            // A saved client comment passes its FILE_ID to the attachment with the
                            // same CC_NO. A failure (-1) or a warning (2) is copied to the input
                            // row with its wording changed to name a client comment.
                            eResult = oDocumentGW.AddDocument(ref oDsDocument, ref sGWErr, bCalledFromBulkDocumentHandling, true);
                            // The status is compared as the text '1'.
                            DataRow[] oRows = oDsDocument.Tables[0].Select("[_PROCESS_STATUS_]='1'");
                            for (int itemp = 0; itemp < oRows.Length; itemp++)
                            {
                                arrTemp = null;
                                // The attachment is matched by the comment's DOC_NO. Only the
                                // first matching attachment row receives the FILE_ID.
                                arrTemp = oDsAssoDoc.Tables[1].Select("CC_NO='" + oRows[itemp]["DOC_NO"]?.ToString() + "'");
                                if (arrTemp != null && arrTemp.Length > 0)
                                {
                                    if (!arrTemp[0].Table.Columns.Contains("FILE_ID"))
                                        oDsAssoDoc.Tables[1].Columns.Add("FILE_ID", typeof(int));
                                    arrTemp[0]["FILE_ID"] = oRows[itemp]["FILE_ID"];
                                }
                            }
                            oRows = oDsDocument.Tables[0].Select("[_PROCESS_STATUS_]='-1'");
                            for (int itemp = 0; itemp < oRows.Length; itemp++)
                            {
                                arrTemp = null;
                                // The first input row whose DOCUMENT_NO or CLIENT_COMMENT_NUMBER
                                // equals the comment's DOC_NO receives the message.
                                arrTemp = oDsDocumentsToSave.Tables["DOCUMENTS"].Select("DOCUMENT_NO='" + oRows[itemp]["DOC_NO"].ToString() + "' OR CLIENT_COMMENT_NUMBER='" + oRows[itemp]["DOC_NO"].ToString() + "'");
                                if (arrTemp != null && arrTemp.Length > 0)
                                {
                                    if (!arrTemp[0].Table.Columns.Contains("COMMENTS"))
                                        oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Add("COMMENTS", typeof(string));
                                    drReturnWithMessages = arrTemp[0];
                                    drReturnWithMessages["COMMENTS"] = drReturnWithMessages["COMMENTS"]?.ToString() + oRows[itemp]["_NUCLEUS_ERROR_MESSAGE_"].ToString().Replace("A Document", "A Client Comment Document");
                                    // The input table must have an IS_CC_ADDED column for these
                                    // writes.
                                    arrTemp[0]["IS_CC_ADDED"] = 1;
                                }
                            }
                            oRows = oDsDocument.Tables[0].Select("[_PROCESS_STATUS_]='2'");
                            for (int itemp = 0; itemp < oRows.Length; itemp++)
                            {
                                arrTemp = null;
                                arrTemp = oDsDocumentsToSave.Tables["DOCUMENTS"].Select("DOCUMENT_NO='" + oRows[itemp]["DOC_NO"].ToString() + "' OR CLIENT_COMMENT_NUMBER='" + oRows[itemp]["DOC_NO"].ToString() + "'");
                                if (arrTemp != null && arrTemp.Length > 0)
                                {
                                    if (oRows[itemp]["_NUCLEUS_ERROR_MESSAGE_"].ToString().Length > 0)
                                    {
                                        drReturnWithMessages = arrTemp[0];
                                        drReturnWithMessages["COMMENTS"] = drReturnWithMessages["COMMENTS"]?.ToString() + oRows[itemp]["_NUCLEUS_ERROR_MESSAGE_"].ToString().Replace("A Document", "A Client Comment Document");
                                    }
                                    arrTemp[0]["IS_CC_ADDED"] = 2;
                                }
                            }
                            // Emptied so that the next chunk sends only its own comment documents.
                            oDsDocument.Tables[0].Rows.Clear();
                        }

                        // Attachments are sent after the client comments, so the FILE_IDs handed
                        // over above are already in the attachment rows.
                        if (oDsAssoDoc != null && oDsAssoDoc.Tables.Count > 0 && oDsAssoDoc.Tables[0].Rows.Count > 0)
                        {
                            // Attachment status 0 copies the gateway error to the matching input
                            // row and sets IS_ATTACHMENT_ADDED to 1. Status 2 sets it to 2.
                            eResult = oDocumentGW.AddAssoDocument(ref oDsAssoDoc, ref sGWErr);
                            // Rows are selected by the text statuses '0' and '2'.
                            DataRow[] oRows = oDsAssoDoc.Tables[0].Select("[_PROCESS_STATUS_]='0'");
                            for (int itemp = 0; itemp < oRows.Length; itemp++)
                            {
                                arrTemp = null;
                                // Example: MAIN_DOC_ID 340 with MAIN_DOC_REV_NO 2 finds the input
                                // row whose IDOC_ID is 340 and whose REV_NO_ID is 2.
                                arrTemp = oDsDocumentsToSave.Tables["DOCUMENTS"].Select("IDOC_ID=" + oRows[itemp]["MAIN_DOC_ID"]?.ToString() + " and REV_NO_ID=" + oRows[itemp]["MAIN_DOC_REV_NO"]?.ToString());
                                if (arrTemp != null && arrTemp.Length > 0)
                                {
                                    if (!arrTemp[0].Table.Columns.Contains("COMMENTS"))
                                        oDsDocumentsToSave.Tables["DOCUMENTS"].Columns.Add("COMMENTS", typeof(string));
                                    drReturnWithMessages = arrTemp[0];
                                    drReturnWithMessages["COMMENTS"] = drReturnWithMessages["COMMENTS"]?.ToString() + oRows[itemp]["_NUCLEUS_ERROR_MESSAGE_"].ToString();
                                    arrTemp[0]["IS_ATTACHMENT_ADDED"] = 1;
                                }
                            }
                            oRows = oDsAssoDoc.Tables[0].Select("[_PROCESS_STATUS_]='2'");
                            for (int itemp = 0; itemp < oRows.Length; itemp++)
                            {
                                arrTemp = null;
                                arrTemp = oDsDocumentsToSave.Tables["DOCUMENTS"].Select("IDOC_ID=" + oRows[itemp]["MAIN_DOC_ID"]?.ToString() + " and REV_NO_ID=" + oRows[itemp]["MAIN_DOC_REV_NO"]?.ToString());
                                if (arrTemp != null && arrTemp.Length > 0)
                                    arrTemp[0]["IS_ATTACHMENT_ADDED"] = 2;
                            }
                            // Both tables are emptied so that the next chunk sends only its own
                            // attachments.
                            oDsAssoDoc.Tables[0].Rows.Clear();
                            oDsAssoDoc.Tables[1].Rows.Clear();
                        }                            
                        // Moves to the next range of 500, capped at the highest PROCESS_ID so the
                        // last partial chunk is still processed.
                        cenddoc = cstartdoc + 1;
                        // Example: after the chunk 1-500 the next range is 501-1001, then 1002
                        // onward, capped at the highest PROCESS_ID.
                        cstartdoc = cenddoc + 500;
                        if (cstartdoc > iCountdoc)
                            cstartdoc = iCountdoc;
                    }                  
                }
                // This returns the merged results of every submitted chunk. It is an empty DataSet
                // when no row reached submission.
                oDsNucleusDocument = oDSNucleus;
                // 1 means the batch ran to the end, even when some or all rows failed. Each row's
                // outcome is in its COMMENTS, IS_SUCCESS and DOCUMENT_ADDED.
                return 1;
            }
            catch (Exception ex)
            {
                // Any exception ends the call with -1 and its message in sErr. This covers the
                // date abort, gateway and link errors, and failed conversions.
                sErr = ex.Message;
                return -1;
            }
            finally
            {
                // The target folder is used for one save only; it is reset whatever the outcome.
                FolderID = -1;
            }
        }
    }
}
