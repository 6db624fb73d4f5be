/*
 * Holds the add-documents part of the bulk document form. GetTaskDetails reads the open workflow
 * routing entries of type TSK that were sent to the logged-in user and joins them to task, order,
 * team-stage and task-rule data, filtered by a condition from the caller. AddDocuments takes a
 * DataSet with a "Documents" table and optionally a "WUF_TEAM_USERS" table. It prepares custom
 * characteristics, asks once whether to send to the reply user, adds flag columns and stamps the
 * server date. It then hands everything to DocumentTools.SaveDoc, keeps trimmed copies of the
 * result in form fields, can link each saved document to its task, and refreshes file icons. Both
 * methods return 1 on success and -1 on failure, and they catch their exceptions and put the
 * message in the ref error string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Linq;
using WBizLogics;
using WSecurity; using Tools = Shared.Tools;
using System.Data.SqlClient;
using Shared;
using Utilities;
using System.Globalization;


namespace Document
{
    public partial class frmBulkDocumentHandling : Form
    {
        #region "Declaration"
        #endregion


        //Bulk Zip: add documents from task details




        #region "Add Documents"        
        int GetTaskDetails(ref DataSet oDsTaskDetails, string sCondition, ref string rsErr)
        {
            int iRetVal = -1;
            string sDataErr = string.Empty;
            // Only the first slot is filled before the array goes to oTools.GetData; the second
            // stays null.
            string[] sStrArra = new string[2];
            StringBuilder sbSQL = new StringBuilder();
            DataSet oDs = new DataSet();

            try
            {
                // The inner derived table WS holds routing-history rows with STATUS 0 and
                // ROUTE_STATUS 0 for TSK objects sent to the current login. Its MIN_VALUE is the
                // lowest SEQUENCE among the open rows of the same ROUTING_ID. The outer query adds
                // task, order and team-stage columns and the forecast date of the matching stage
                // rule.
                sbSQL.Append("*,SELECT WS.*,NULL AS IS_TRANS, WTSD.STAGE_NAME, WTSD.APPROVAL_OF_STAGE,");
                sbSQL.Append(" WTSD.APPROVAL_OF_PARALLEL_STAGES, WTSD.ACCEPTED, WTSD.REJECTED, ");
                sbSQL.Append("WTSD.MOREINFO, WTSD.TIME_ALLOT, WTSD.STAGE_TYPE, WTSD.IS_COND, TASKDETAILS_VIEW.*, ");
                sbSQL.Append(" ORDER_MASTER.CUSTOMER,   ORDER_MASTER.PROJECT_MANAGER, ORDER_MASTER.PM_DESIGNATION, ");
                sbSQL.Append("ORDER_MASTER.AGING_DAYS,WFS.FORECAST_FINISH_DATE,WFS.FORECAST_FINISH_DATE AS PLAN_DATE_STR  ");
                sbSQL.Append("FROM (SELECT   WR.OBJECT_TYPE, WR.OBJECT_ID, WFRH.ROUTING_ID, WFRH.ROUTING_SUB_ID, WFRH.RUN_ID, ");
                sbSQL.Append("WFRH.GUIDED_UNGUIDED,   WFRH.SENT_BY,UM.USER_NAME,  WFRH.SENT_DATE,WFRH.SENT_DATE ");
                sbSQL.Append("AS SENT_DATE_STR, WFRH.FROM_STAGE_ID, WRSS.IS_EXTERNAL, WFRH.SENT_TO_STAGE_ID, WFRH.SENT_TO, ");
                // The OUTER APPLY below supplies MESSAGE_CONTENT when ROUTING_COMMENTS_ID matches
                // a message; otherwise ISNULL falls back to the raw ROUTING_COMMENTS text.
                sbSQL.Append("ISNULL(MCM.MESSAGE_CONTENT,WFRH.ROUTING_COMMENTS) ROUTING_COMMENTS, WFRH.USR_ACCESS, WFRH.REQUEST, WFRH.PROGRESS_MODE, WRSS.STAGE_ID, ");
                sbSQL.Append("WFRH.PROGRESS_AND_CLOSURE, WR.WF_TEAM_ID, WR.GUIDED_UNGUIDED AS OBJECT_GUID_UNGUIDED, WFRH.DUE_DATE, ");
                sbSQL.Append(" SEQUENCE, (SELECT MIN(SEQUENCE) FROM WF_RUN_ROUTING_HISTORY I  WHERE I.ROUTING_ID =WFRH.ROUTING_ID AND STATUS = 0) ");
                sbSQL.Append("MIN_VALUE,WFRH.ROUTE_STATUS  FROM WF_RUN_ROUTING_HISTORY WFRH ");
                sbSQL.Append(" OUTER APPLY(SELECT MESSAGE_CONTENT FROM MESSAGE_CONTENT_MASTER  WHERE MESSAGE_CONTENT_ID=WFRH.ROUTING_COMMENTS_ID\t)MCM");
                sbSQL.Append(" INNER JOIN  WF_RUN_STAGE_STATUS WRSS ");
                sbSQL.Append("ON WFRH.ROUTING_ID = WRSS.ROUTING_ID INNER JOIN  WF_RUN WR ON WFRH.RUN_ID = WR.RUN_ID ");
                // Single quotes in the login name are doubled inside the N'' literal, so O'Neil
                // becomes O''Neil; a null login name is treated as empty.
                sbSQL.Append("INNER JOIN  USER_MSTR UM ON UM.LOGIN_NAME=WFRH.SENT_BY WHERE WFRH.SENT_TO =  N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "' AND ");
                sbSQL.Append("WFRH.STATUS = 0 AND WR.OBJECT_TYPE = 'TSK' AND WFRH.ROUTE_STATUS=0) WS ");
                sbSQL.Append("INNER JOIN  TASKDETAILS_VIEW ON WS.OBJECT_ID = TASKDETAILS_VIEW.TASK_ID ");
                sbSQL.Append("INNER JOIN ORDER_MASTER ON TASKDETAILS_VIEW.ORDER_ID = ORDER_MASTER.ORDER_ID ");
                sbSQL.Append("LEFT OUTER JOIN  WF_TEAM_STAGE_DET WTSD ON WS.WF_TEAM_ID = WTSD.WF_TEAM_ID ");
                // Only the unfinished WBS_TASK_RULES row with the lowest SL_NO for the same task
                // and stage name joins, so each stage gets at most one rule. When no unfinished
                // rule exists, FORECAST_FINISH_DATE and PLAN_DATE_STR are null.
                sbSQL.Append("AND WS.STAGE_ID = WTSD.STAGE_ID LEFT OUTER JOIN WBS_TASK_RULES WFS ON TASKDETAILS_VIEW.TASK_ID=WFS.TASK_ID ");
                sbSQL.Append("AND WTSD.STAGE_NAME=WFS.STAGE_NAME AND WFS.ACT_FINISH_DATE IS NULL  AND WFS.SL_NO= (SELECT MIN(SL_NO) ");
                sbSQL.Append("FROM WBS_TASK_RULES WFS2  WHERE WFS.STAGE_NAME = WFS2.STAGE_NAME AND WFS.TASK_ID =WFS2.TASK_ID AND ");
                // The caller's condition, after oTools.CompileSQL, forms the entire WHERE clause
                // of the outer query.
                sbSQL.Append("WFS2.ACT_FINISH_DATE IS NULL)WHERE " + oTools.CompileSQL(sCondition) + " ");
                sbSQL.Append("ORDER BY ORDER_MASTER.ORDER_NO,TASK_NAME ");
                sStrArra[0] = sbSQL.ToString();               
                // Any result other than 1 is thrown with the data error text and lands in rsErr
                // through the catch below.
                iRetVal = oTools.GetData(oTools.Native, sStrArra, ref oDs, ref sDataErr);
                if (iRetVal != 1)
                    throw new Exception(sDataErr);
                else
                {
                    // An empty result is also reported as -1, with message M_7021, so callers get
                    // the same code for "no matching tasks" and for a database error.
                    // oDsTaskDetails is left untouched in both cases.
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        // A copy is handed out so the local DataSet can be dropped in the finally
                        // block.
                        oDsTaskDetails = oDs.Copy();
                    }
                    else
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_7021");
                        return -1;
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
               
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
                oDs = null;
            }
        }
        /// <summary>
        /// Returns 1 without saving anything when oDsDocs is null or its "Documents" table has no
        /// rows. Otherwise the work is ordered: characteristics, reply prompt, column setup,
        /// SaveDoc, then the optional task links. Any thrown error ends the method with -1 and the
        /// message in sErr.
        /// </summary>
        int AddDocuments(ref DataSet oDsDocs, ref string sErr)
        {
           

            int iRetVal = -1;
            int hj = -1;

            string sGetDate = string.Empty;
            System.Data.DataSet oDsNucleusDocument = null;
            DataRow oTempRow = null;
            DataSet oDsWfUsers = new DataSet();
            List<string> ReleaseInfoList = new List<string>();
            // DocumentTools receives the form's oTools by reference; the properties set on it
            // below decide how SaveDoc behaves for this batch.
            DocumentTools oDocTasks = new DocumentTools(ref oTools);


            try
            {
                // Runs before any document is touched, and a failure here aborts the whole add
                // with its message.
                iRetVal = PrepareCustomCharacteristics(ref sErr);
                if (iRetVal != 1)
                    throw new Exception(sErr);
                if (oDsDocs != null && oDsDocs.Tables.Count > 0 && oDsDocs.Tables["Documents"].Rows.Count > 0)
                {
                    if (oDsDocs.Tables.Contains("WUF_TEAM_USERS"))
                    {
                        // Clone copies the schema of every table but no rows, and then only the
                        // team-user rows are merged in. If the source has no WUF_TEAM_USERS table,
                        // oDsWfUsers stays an empty DataSet.
                        oDsWfUsers = oDsDocs.Clone();
                        oDsWfUsers.Tables["WUF_TEAM_USERS"].Merge(oDsDocs.Tables["WUF_TEAM_USERS"]);
                        oDsWfUsers.AcceptChanges();
                    }
                    // To check to be replied by is there for atleast one doc ,that user should ask reply and send the document
                    frmAddDocument oDlgDocAdd;
                    // Stops at the first row with a non-blank TO_BE_REPLIED_BY, so the user is
                    // asked at most once per batch. Answering Yes sets SendToRepliedBy to 1 for
                    // all documents; No leaves it at 0.
                    for (int index = 0; index < oDsDocs.Tables["Documents"].Rows.Count; index++)
                    {
                        oTempRow = oDsDocs.Tables["Documents"].Rows[index];
                        if (oTempRow["TO_BE_REPLIED_BY"].ToString().Trim() != "")
                        {
                            if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_12"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                oDocTasks.SendToRepliedBy = 1;
                            }
                            break;
                        }
                    }

                    // Columns are added only when missing, so a table that already has them does
                    // not raise a duplicate-column error.
                    if (!oDsDocs.Tables["Documents"].Columns.Contains("ALLOW_LINKING")) { oDsDocs.Tables["Documents"].Columns.Add("ALLOW_LINKING", typeof(int)); }
                    if (!oDsDocs.Tables["Documents"].Columns.Contains("LINK_FILE_NAME")) { oDsDocs.Tables["Documents"].Columns.Add("LINK_FILE_NAME", typeof(string)); }

                    oDsDocs.AcceptChanges();

                    // The issue date comes from oTools.GetDate instead of the local clock. It is
                    // formatted as "yyyy/MM/dd HH:mm" under en-US, so the text does not depend on
                    // the workstation's culture.
                    hj = oTools.GetDate(ref sGetDate, ref sErr);
                    if (hj != 1)
                    {
                        throw new Exception(sErr);
                    }
                    oDocTasks.SIssueDate = Convert.ToDateTime(sGetDate).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));

                    DataSet oDs_Link_Rev_Info = null;
                    // Link, revision-series and transmittal settings are fetched with the argument
                    // -1 and passed to SaveDoc by reference.
                    oDocTasks.Get_Link_Revisionseries_TransmittalNeeded(ref oDs_Link_Rev_Info, -1);

                    // FILE_COMPOSITION becomes an expression column with a constant, so every row
                    // gets the same value: attached for ADD_ATTC_FILE and composite for every
                    // other file type. An expression column is read-only, and this line needs the
                    // column to exist already.
                    if (eAddFileType == Shared.Enumerators.AddFileType.ADD_ATTC_FILE)
                        oDsDocs.Tables["Documents"].Columns["FILE_COMPOSITION"].Expression = Convert.ToInt32(Shared.Enumerators.FileComposition.ATTACTTED).ToString();
                    else
                        oDsDocs.Tables["Documents"].Columns["FILE_COMPOSITION"].Expression = Convert.ToInt32(Shared.Enumerators.FileComposition.COMPOSITE).ToString();
                    if (!oDsDocs.Tables["Documents"].Columns.Contains("IS_FROM_TASKDETAILS")) oDsDocs.Tables["Documents"].Columns.Add("IS_FROM_TASKDETAILS", typeof(int));
                    if (!oDsDocs.Tables["Documents"].Columns.Contains("IS_FROM_EXPLORER")) oDsDocs.Tables["Documents"].Columns.Add("IS_FROM_EXPLORER", typeof(int));
                    if (!oDsDocs.Tables["Documents"].Columns.Contains("IS_FROM_WORKKSPACE")) oDsDocs.Tables["Documents"].Columns.Add("IS_FROM_WORKKSPACE", typeof(int));
                    if (!oDsDocs.Tables["Documents"].Columns.Contains("IS_ATTACH")) oDsDocs.Tables["Documents"].Columns.Add("IS_ATTACH", typeof(int));
                    if (!oDsDocs.Tables["Documents"].Columns.Contains("MAIL_DRAG_DROP")) oDsDocs.Tables["Documents"].Columns.Add("MAIL_DRAG_DROP", typeof(int));


                    // Source flags are written only to the first row; the other rows keep DBNull
                    // in these columns.
                    if (eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.MULTIPLE_FROM_WORKSPACE)
                        oDsDocs.Tables["Documents"].Rows[0]["IS_FROM_WORKKSPACE"] = 1;
                    oDsDocs.Tables["Documents"].Rows[0]["IS_FROM_TASKDETAILS"] = iIsFromTaskDetails;
                    oDsDocs.Tables["Documents"].Rows[0]["IS_ATTACH"] = iAttach;
                    // IS_FROM_EXPLORER is always 0 or 1 on the first row, while IS_FROM_WORKKSPACE
                    // gets 1 only in workspace mode and otherwise stays null.
                    if (bisFromExplorer) oDsDocs.Tables["Documents"].Rows[0]["IS_FROM_EXPLORER"] = 1; else oDsDocs.Tables["Documents"].Rows[0]["IS_FROM_EXPLORER"] = 0;
                    oDsDocs.Tables["Documents"].Rows[0]["MAIL_DRAG_DROP"] = iMailDragDropOption; //To get save as mail option

                    if (oDsDocs.Tables["Documents"].Columns.Contains("EXT_AGENCY_TRN_RCPT_DATE"))
                    {

                        // Empty strings in the receipt-date column become DBNull. A value that is
                        // already DBNull also prints as empty, so it is simply set to null again.
                        for (int j = 0; j < oDsDocs.Tables["Documents"].Rows.Count; j++)
                        {
                            if (oDsDocs.Tables["Documents"].Rows[j]["EXT_AGENCY_TRN_RCPT_DATE"].ToString() == string.Empty)
                            {
                                oDsDocs.Tables["Documents"].Rows[j]["EXT_AGENCY_TRN_RCPT_DATE"] = DBNull.Value;
                            }
                        }
                        oDsDocs.AcceptChanges();
                    }
                    //Bulk Zip: add documents from task details
                    if (FolderID > 0) oDocTasks.FolderID = FolderID;
                    oDocTasks.CalledFromBulkDocumentHandling = true;
                    oDocTasks.bBulkDocFromRelTrans = bNewDocForReleaseTransmittal;
                    oDocTasks.iOrderIdFromTransmittal = iOrderIdFromTransmittal;
                    oDocTasks.iAllowCheck = iAllowCheck;
                    oDocTasks.oDs_Match_Tasks = oDs_MatchingTasks;
                    oDocTasks.bCalledFromBulkAdd = true;
                    // The submittal path saves with iSubmittalId and keeps no copies in the form
                    // fields. The other path saves with -1 and stores the results below.
                    if (iCallFromSubmittal == 1) //To save the documents with the submittal id, which will be used in workflow.
                    {
                        iRetVal = oDocTasks.SaveDoc(true, ref oDsDocs, ref oDs_Link_Rev_Info, ref oDsWfUsers, ref oDsCustomChar, ref oDsMails, ref ReleaseInfoList, ref sErr, ref oDsNucleusDocument,iSubmittalId);
                        // SaveDoc may change the matching-tasks set, so it is read back after the
                        // call.
                        oDsMatchingTasks = oDocTasks.oDs_Match_Tasks; //To refresh from smartrepository bulk creation
                    }
                    else
                    {
                        iRetVal = oDocTasks.SaveDoc(true, ref oDsDocs, ref oDs_Link_Rev_Info, ref oDsWfUsers, ref oDsCustomChar, ref oDsMails, ref ReleaseInfoList, ref sErr, ref oDsNucleusDocument,-1);
                        oDsMatchingTasks = oDocTasks.oDs_Match_Tasks; //To refresh from smartrepository bulk creation

                        // These copies are taken after SaveDoc has written back through the ref
                        // parameters, and before iRetVal is checked. _oDsWfUsers points to the
                        // same DataSet object, not a copy.
                        _oDsDocs = oDsDocs.Copy();
                        _oDsNucleusDocument = oDsNucleusDocument.Copy();
                        _oDsWfUsers = oDsWfUsers;
                        //removing additional rows from documents table
                        if (_oDsDocs != null && _oDsDocs.Tables.Count > 0 && _oDsDocs.Tables.Contains("Documents") && _oDsDocs.Tables["Documents"].Rows.Count > 0)
                        {
                            if (_oDsDocs.Tables["Documents"].Columns.Contains("_ADD_REVISION_"))
                            {
                                // Rows whose _ADD_REVISION_ is 1 or 2 are removed only from the
                                // copy; oDsDocs itself keeps them. Select returns a fixed array,
                                // so removing rows from the table does not shift the entries still
                                // to be visited.
                                DataRow[] drRows = _oDsDocs.Tables["Documents"].Select("_ADD_REVISION_=1 OR _ADD_REVISION_=2");
                                if (drRows.Length > 0)
                                {
                                    for (int i = (drRows.Length - 1); i >= 0; i--)
                                    {
                                        _oDsDocs.Tables["Documents"].Rows.Remove(drRows[i]);
                                    }
                                    _oDsDocs.Tables["Documents"].AcceptChanges();
                                }
                            }
                        }
                        // The same revision rows are removed from the first table of the copied
                        // nucleus document set.
                        if (_oDsNucleusDocument != null && _oDsNucleusDocument.Tables.Count > 0 && _oDsNucleusDocument.Tables[0].Rows.Count > 0 && _oDsNucleusDocument.Tables[0].Columns.Contains("_ADD_REVISION_"))
                        {
                            DataRow[] drRows = _oDsNucleusDocument.Tables[0].Select("_ADD_REVISION_=1 OR _ADD_REVISION_=2");
                            if (drRows.Length > 0)
                            {
                                for (int i = (drRows.Length - 1); i >= 0; i--)
                                {
                                    _oDsNucleusDocument.Tables[0].Rows.Remove(drRows[i]);
                                }
                                _oDsNucleusDocument.Tables[0].AcceptChanges();
                            }
                        }
                    }
                    // A failed save is raised only here, after the copies above have already been
                    // refreshed.
                    if (iRetVal != 1)
                    {
                        throw new Exception(sErr);
                    }
                    //To add linking or reference entry to task related items table.
                    if (bBulkAttachDocsToMultyTasks)
                    {
                        // The CREATE_TASK schema is fetched once. Then every saved document,
                        // meaning IDOC_ID > 0, gets its own ManageTask call with one INPUT_MAIN
                        // row and one related-items row.
                        DataSet oDsCreate = new DataSet();
                        Nucleus_GateWay.cWorkBreakdownStructure oWbs = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                        if (oWbs.GetSchema_Task(Shared.NucleusEnumerators.Task.Operations.CREATE_TASK, ref oDsCreate, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            throw new Exception(sErr);
                        }
                        int iLink = 0; int iReference = 0;
                        int iCounter = 0;
                        DataRow row;
                        // The rows come from oDsDocs, which still holds the revision rows removed
                        // from _oDsDocs.
                        DataRow[] oDrDocuments = oDsDocs.Tables["Documents"].Select("IDOC_ID is not null and IDOC_ID>0");
                        if (oDrDocuments.Length > 0)
                        {
                            for (int l = 0; l < oDrDocuments.Length; l++)
                            {
                                // "Refer" gives LINK_TYPE 1 and WEIGHTAGE 0, and "Link" gives
                                // LINK_TYPE 0 and WEIGHTAGE 1. Any other RELATION keeps the flags
                                // left by the previous row. If the first row has neither value,
                                // both flags are 0, which gives LINK_TYPE 0 and WEIGHTAGE 0.
                                if (oDrDocuments[l]["RELATION"].ToString() == "Refer") { 
                                    iReference = 1; 
                                    iLink = 0;
                                }
                                if (oDrDocuments[l]["RELATION"].ToString() == "Link")
                                {
                                    iReference = 0; 
                                    iLink = 1;
                                }
                                // PROCESS_ID ties the INPUT_MAIN row to its related-items row; the
                                // first document uses 1, the next 2, and so on. Both tables are
                                // cleared on every pass, so each call carries exactly one pair.
                                iCounter++;                            
                                oDsCreate.Tables["INPUT_MAIN"].Clear();
                                oDsCreate.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].Clear();
                                row = oDsCreate.Tables["INPUT_MAIN"].NewRow();
                                row["PROCESS_ID"] = iCounter;
                                // TASK_ID and IDOC_ID are parsed from their text. A non-numeric
                                // value throws and makes the whole method return -1.
                                row["TASK_ID"] = Convert.ToInt32(oDrDocuments[l]["TASK_ID"].ToString());
                                oDsCreate.Tables["INPUT_MAIN"].Rows.Add(row);
                                oDsCreate.AcceptChanges();
                                row = oDsCreate.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].NewRow();
                                row["PROCESS_ID"] = iCounter;
                                if (iReference==0)
                                {
                                    row["LINK_TYPE"] = 0;
                                    row["WEIGHTAGE"] = iLink;
                                }                                                 
                                else
                                {
                                    row["LINK_TYPE"] = 1;
                                    row["WEIGHTAGE"] = 0;
                                }                                    
                                row["OBJECT_ID"] = Convert.ToInt32(oDrDocuments[l]["IDOC_ID"].ToString());
                                row["OBJECT_TYPE"] = (int)WBizLogics.CEnum.TaskObjectTypes.DOCUMENTS;
                                oDsCreate.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].Rows.Add(row);
                                oDsCreate.AcceptChanges();
                                // A failed link appends "." and the message to that document's
                                // COMMENTS and the loop moves on, so link failures never change
                                // the return value.
                                if (oWbs.ManageTask(Shared.NucleusEnumerators.Task.Operations.CREATE_TASK, ref oDsCreate, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                                {
                                    hj = 0;
                                    oDrDocuments[l]["COMMENTS"] = oDrDocuments[l]["COMMENTS"]?.ToString() + "." + sErr;
                                }
                                else
                                {
                                    // On success one CONTRIBUTION_TOWARDS error text is dropped,
                                    // and the document-number restriction message is appended to
                                    // COMMENTS. sErr is then cleared so no leftover text reaches
                                    // the caller.
                                    bAddTaskRelatedDoc = true;
                                    if (sErr.Contains("Failed to get routing details.\n Invalid column name 'CONTRIBUTION_TOWARDS'.\n Database operation failed!"))
                                        sErr = string.Empty;

                                    //to show error when linking is not added.
                                    if ((sErr != string.Empty) && (sErr.Contains("As document number is specified in the task, it is not possible to link a document with another document number")))
                                        oDrDocuments[l]["COMMENTS"] = oDrDocuments[l]["COMMENTS"]?.ToString() + "." + sErr;
                                    sErr = string.Empty;
                                    hj = 1;
                                }
                            }
                        }
                    }




                    // For each release-info entry missing from objAListIcon, the file icons are
                    // reloaded into the dialog's image list. Errors are logged and swallowed, so
                    // icon problems never fail the add.
                    oDlgDocAdd = new frmAddDocument();
                    foreach (string os in ReleaseInfoList)
                    {
                        if (!oTools.objAListIcon.Contains(os))
                        {
                            try
                            {


                              oTools.LoadFilesIcons(oDlgDocAdd.imgImages32);
                            }
                            catch (Exception fdg)
                            {
                                try
                                {
                                    oTools.ErrorLog(fdg.ToString(), fdg.Message, "AddDocToClose", "DocumentTools", "Document");
                                }
                                catch { }
                            }
                            finally
                            {
                                oDlgDocAdd = null;
                            }
                        }
                    }
                }
                // Reached whenever nothing threw, including the case where no documents were
                // given.
                iRetVal = 1;
                return iRetVal;
            }
            catch (Exception ex)
            {
                // Logging has its own try, so a logging failure cannot replace the original
                // message in sErr.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Add Documents ", this.Name, " Document");
                }
                catch
                {
                }
                sErr = ex.Message;
                iRetVal = -1;
                return iRetVal;
            }
            finally
            {
                // Runs after both success and failure: it always hides the upload and progress
                // bars and resets the reply flag before the helper is released.
                oTools.ShowFileUploadPrgressBar = false;
                if (oTools.ShowProgressBar) oTools.ShowProgressBar = false;

                sGetDate = null;
                oTempRow = null;
                oDsWfUsers = null;
                oDocTasks.SendToRepliedBy = 0;
                oDocTasks = null;
            }
        }
        #endregion
    }
}
