/*
 * Runs workflow bypasses for selected tasks and documents, maps templates for replaced documents,
 * adds up directory sizes and copies check-in comments onto selected rows. BypassTaskCall and
 * RouteDocumentFrmWs take one selected row. When the row names a target stage, they run
 * cWorkFlow.ByPass inside a BeginTrans/Commit pair. Otherwise they find the item's current stage
 * in oDstask and hand it to RoutTask or RouteSelectedDocFrmWS with a destination stage.
 * Mapp_Template writes one next-stage row per routing id into TEMP_NEXT_STAGE_IDS and then calls
 * Upd_Template. The methods share the form fields oWF, afWorkFlow, oTools, oDS, oDstask,
 * oDsRoutingSettings, iCurrentSequence and lDirectorySize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Shared;
using Workflow;
using WMsg;

namespace Document
{
    public partial class frmMultipleReplace : System.Windows.Forms.Form
    {
        /// <summary>
        /// This method handles the Bypass of Task 
        /// </summary>
        private void BypassTaskCall(DataRow oRowSelectTask, ref string sErr)
        {
            // Receives the message code that ByPass returns through sMsgCode. The caller's sErr is
            // kept for error text.
            string rsErr = string.Empty;
            try
            {
                // Each call builds a new cWorkFlow from the shared afWorkFlow and oTools fields
                // and stores it in oWF. Every later workflow call in this method goes through that
                // instance.
                oWF = new cWorkFlow(ref afWorkFlow, ref oTools);
                int iObjID = Convert.ToInt32(oRowSelectTask["Task_ID"]);
                int stageId = -1;
                // A STAGE_ID that is neither DBNull nor -1 is a stage the user picked. The id is
                // kept and control falls through to the transactional bypass further down. Any
                // other value sends the task to its next stage instead.
                if (oRowSelectTask["STAGE_ID"] != DBNull.Value && !(Convert.ToInt32(oRowSelectTask["STAGE_ID"]) == -1))
                {
                    DataSet oDstagetask = new DataSet();
                    stageId = Convert.ToInt32(oRowSelectTask["STAGE_ID"]);
                }
                else
                {
                    int iSourceStageId = -1;
                    int iDestinationStageId = -1;
                    string sComment = string.Empty;
                    DataSet oDsStage = new DataSet();
                    // Finds the task's routing row in the shared oDstask by Task_ID. Only the
                    // first match is read below.
                    DataRow[] rowfilter = oDstask.Tables[0].Select("TASK_Id =" + iObjID);

                    if (rowfilter.Length != 0)
                    {
                        // A null or empty STAGE_ID on that row stops the call, with a MsgManager
                        // message left in sErr.
                        if (rowfilter[0]["STAGE_ID"] != DBNull.Value && rowfilter[0]["STAGE_ID"].ToString() != string.Empty)
                        {
                            iSourceStageId = Convert.ToInt32(rowfilter[0]["STAGE_ID"].ToString());
                        }
                        else
                        {
                            sErr = MsgManager.GetMessage("M_7287");
                            return;
                        }
                    }
                    // When IS_COND is 1, GetNextStageIdsType (type argument 0) must return exactly
                    // one next stage. Its STAGE_ID, or -1 when that is null, becomes the
                    // destination passed to RoutTask. Any other row count stores a message and
                    // stops.
                    if (Convert.ToInt32(rowfilter[0]["IS_COND"].ToString()) == 1)
                    {
                        if (oWF.GetNextStageIdsType(iObjID, "TSK", iSourceStageId, 0, ref oDsStage, ref sErr) == 1)
                        {
                            if (oDsStage.Tables[0].Rows.Count == 1)
                            {
                                sComment = oRowSelectTask["COMMENT_ROUT"].ToString(); //COMMENT_ROUT
                                if (oDsStage.Tables[0].Rows[0]["STAGE_ID"] != DBNull.Value)
                                    iDestinationStageId = Convert.ToInt32(oDsStage.Tables[0].Rows[0]["STAGE_ID"]);
                                else
                                    iDestinationStageId = -1;
                                RoutTask(sComment, oRowSelectTask, iDestinationStageId, ref sErr);
                                return;
                            }
                            else
                            {
                                sErr = MsgManager.GetMessage("M_6421");
                                return;
                            }
                        }
                        else
                        {
                            // A failed lookup returns with whatever text GetNextStageIdsType wrote
                            // into sErr.
                            return;
                        }
                    }
                    else
                    {
                        // When IS_COND is not 1, GetNextStageIds only has to succeed and return at
                        // least one table. RoutTask is then called with -1 rather than a specific
                        // destination stage.
                        if (oWF.GetNextStageIds(iObjID, "TSK", iSourceStageId, ref oDsStage, ref sErr) == 1)
                        {
                            if (oDsStage != null && oDsStage.Tables.Count > 0)
                            {
                                sComment = oRowSelectTask["COMMENT_ROUT"].ToString(); //COMMENT_ROUT
                                iDestinationStageId = -1;
                                RoutTask(sComment, oRowSelectTask, iDestinationStageId, ref sErr);
                                return;
                            }
                            else
                            {
                                sErr = MsgManager.GetMessage("M_7287");
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                // Only the picked-stage case reaches this point. The selected row's routing
                // columns supply the date, comments, requirements and subject that ByPass
                // receives.
                string sTargetDate = oRowSelectTask["ALTER_DATE_ROUT"].ToString();
                string sComments = oRowSelectTask["COMMENT_ROUT"].ToString();
                string sRequirements = oRowSelectTask["REQ_ROUT"].ToString();
                string sSubject = oRowSelectTask["SUBJ_ROUT"].ToString();
                bool bBeginTransFlag = false;
                DataSet dsItemIds = new System.Data.DataSet();
                DataSet dsHistory = new DataSet();
                int iResult = -1;
                // Replaces the shared afWorkFlow field with a new AddFlow instance after oWF has
                // already been built.
                afWorkFlow = new Lassalle.Flow.AddFlow();

                #region Added on 30-06-2015
                int iObjectId = iObjID;

                Nucleus_GateWay.cWorkFlow oNucWF = new Nucleus_GateWay.cWorkFlow(ref oTools);
                DataSet dsHistoryTask = new DataSet();
                DataTable dtHistoryTask = new DataTable();
                string sNucleusErr = string.Empty;
                // GetObjectWiseRoutingDetails takes an array of object ids; here the array holds
                // only this task.
                int[] iObjectIds = new int[1];
                iObjectIds[0] = iObjID;
                //For getting Source User ,Object ID
                if (oNucWF.GetObjectWiseRoutingDetails(Enumerators.Objects.Task, iObjectIds, "", ref dsHistoryTask, ref sNucleusErr) != NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    // A non-success code becomes an exception carrying the gateway's message,
                    // which the catch at the end of the method receives.
                    throw new Exception(sNucleusErr);
                }

                // Copy is needed because a DataTable can belong to only one DataSet, and
                // dsHistoryTask keeps the original table.
                dtHistoryTask = dsHistoryTask.Tables[0].Copy();
                dsHistory.Tables.Add(dtHistoryTask);

                //Get all task related to the Project
                string sObjectType = "TSK";// For Running all Task in Workflow
                DataTable dtProjectTaskList = new DataTable();
                DataTable dtProjectTemp = new DataTable();
                // ShowRunTime fills dtProjectTaskList with the run-time task list for this task id
                // under object type TSK. Any result other than 1 ends the call.
                iResult = oWF.ShowRunTime(iObjectId, sObjectType, ref dtProjectTaskList, ref dtProjectTemp, ref sErr);
                if (iResult != 1)
                    return;
                #endregion Added on 30-06-2015        


                // The first row of the routing history supplies these values. The run id is later
                // stamped onto the task list and used to filter the routing settings.
                sObjectType = dsHistoryTask.Tables[0].Rows[0]["OBJECT_TYPE"].ToString();
                iObjectId = Convert.ToInt32(dsHistoryTask.Tables[0].Rows[0]["OBJECT_ID"].ToString());
                int iRunID = Convert.ToInt32(dsHistoryTask.Tables[0].Rows[0]["RUN_ID"].ToString());
                int iTeamId = Convert.ToInt32(dsHistoryTask.Tables[0].Rows[0]["WF_TEAM_ID"].ToString());

                // The column is added only when ShowRunTime did not supply it. Every existing row
                // then gets status "O"; an existing column keeps its values.
                if (!dtProjectTaskList.Columns.Contains("ROW_STATUS"))
                {
                    dtProjectTaskList.Columns.Add("ROW_STATUS");

                    foreach (DataRow dr in dtProjectTaskList.Rows)
                    {
                        dr["ROW_STATUS"] = "O";
                    }
                }

                // In the same way, a missing RUN_ID column is created as Int32 and filled with the
                // run id from the history, e.g. 42 on every row.
                if (!dtProjectTaskList.Columns.Contains("RUN_ID"))
                {
                    dtProjectTaskList.Columns.Add("RUN_ID", Type.GetType(("System.Int32")));

                    foreach (DataRow dr in dtProjectTaskList.Rows)
                    {
                        dr["RUN_ID"] = iRunID;
                    }
                }

                // The task list moves into dsItemIds. dsProjectConnect gets a copy, so clearing
                // and refilling its rows leaves dsItemIds untouched.
                dsItemIds.Tables.Add(dtProjectTaskList);
                DataSet dsProjectConnect = new DataSet();
                dsProjectConnect.Tables.Add(dsItemIds.Tables[0].Copy());

                #region Added on 30-06-2015

                dsHistory = null;
                dsHistory = new System.Data.DataSet();
                DataRow[] drSelectRow;
                // Narrows the history to rows whose SENT_TO is the logged-in user. The name is
                // passed through CompileSQL before it goes into the filter text.
                drSelectRow = dsHistoryTask.Tables[0].Select("SENT_TO='" + oTools.CompileSQL(oTools.LoginName) + "'");
                if (drSelectRow.Length != 0)
                {
                    dtHistoryTask = null;
                    // Clone copies only the schema, so ImportRow adds just the matched rows. When
                    // nothing matches, the else branch uses the whole history table.
                    dtHistoryTask = dsHistoryTask.Tables[0].Clone();
                    foreach (DataRow drRow in drSelectRow)
                        dtHistoryTask.ImportRow(drRow);
                    dsHistory.Tables.Add(dtHistoryTask);
                }
                else
                {
                    dtHistoryTask = null;
                    dtHistoryTask = new DataTable();
                    dtHistoryTask = dsHistoryTask.Tables[0].Copy();
                    dsHistory.Tables.Add(dtHistoryTask);
                }
                #endregion Added on 30-06-2015


                DataRow[] drfilterDataRows;

                // The rows at the picked stage are selected before the table is cleared and merged
                // back in afterwards.
                drfilterDataRows = dsProjectConnect.Tables[0].Select("STAGE_ID = " + stageId);
                DataSet dsTmpRoutingSettings = new DataSet();

                dsProjectConnect.Tables[0].Rows.Clear();
                // Copies only the routing settings for this run from the form's oDsRoutingSettings
                // into a temporary set that is passed to ByPass.
                dsTmpRoutingSettings.Merge(oDsRoutingSettings.Tables[0].Select("RUN_ID = " + iRunID));

                dsProjectConnect.Merge(drfilterDataRows);
                // BeginTrans sets bBeginTransFlag, which RollBack and Commit take by ref. A
                // failure here returns before any bypass is attempted.
                iResult = oWF.BeginTrans(ref bBeginTransFlag, ref sErr);
                if (iResult != 1)
                {
                    return;
                }

                // sErr is preset to a message before ByPass, which takes it by ref and can
                // overwrite it. The filtered history is passed as the item ids, with BYPASS as the
                // operation.
                sErr = MsgManager.GetMessage("M_5638");
                iResult = oWF.ByPass(sTargetDate, stageId, sComments, sRequirements, sSubject,
                                    iOperation: Enumerators.Workflow.WorkflowOperation.BYPASS,
                                    dsItemIds: ref dsHistory, dsRoutingSettings: ref dsTmpRoutingSettings, sError: ref sErr, sMsgCode: ref rsErr);

                // A result other than 1 from ByPass goes to RollBack with the shared transaction
                // flag.
                if (iResult != 1)
                {
                    oWF.RollBack(ref bBeginTransFlag);
                }
                // Commit works from the same flag that BeginTrans set and RollBack received by
                // ref. A result other than 1 returns with its text in sErr.
                iResult = oWF.Commit(ref bBeginTransFlag, ref sErr);
                if (iResult != 1)
                {
                    return;
                }
            }
            catch
            {
            }
          }
        
        /// <summary>
        /// This method handles the Bypass of Document 
        /// </summary>
        private void RouteDocumentFrmWs(DataRow oRowselectDocument, ref string rsErr)
        {
            // Here the roles are the reverse of BypassTaskCall: the caller's rsErr carries error
            // text, and this local sErr receives ByPass's message code.
            string sErr = string.Empty;
            try
            {
                oWF = new cWorkFlow(ref afWorkFlow, ref oTools);

                // Documents are keyed by IDOC_ID, and the picked stage comes from
                // SELECTED_STAGE_ID rather than STAGE_ID.
                int iObjID = Convert.ToInt32(oRowselectDocument["IDOC_ID"]);
                int stageId = -1;
                
                if (oRowselectDocument["SELECTED_STAGE_ID"] != DBNull.Value && !(Convert.ToInt32(oRowselectDocument["SELECTED_STAGE_ID"]) == -1))
                {
                    DataSet oDstagedoc = new DataSet();
                    stageId = Convert.ToInt32(oRowselectDocument["SELECTED_STAGE_ID"]);
                }
                else
                {
                    int iSourceStageId = -1;
                    int iDestinationStageId = -1;
                    int iSeqStatus = -1;
                    string sComment = string.Empty;
                    DataSet oDsStage = new DataSet();
                    // Starts at LAST_SEQUENCE, so a sequence check that does not return 1 leaves
                    // this value in place.
                    Workflow.cWorkFlow.SequenceStatus eSequenceStatus = Workflow.cWorkFlow.SequenceStatus.LAST_SEQUENCE;
                    // Finds the document's routing row in the shared oDstask by IDOC_ID.
                    DataRow[] rowfilter = oDstask.Tables[0].Select("IDOC_ID =" + iObjID);

                    if(rowfilter.Length!=0)
                    {
                        // SEQUENCE goes into the form field iCurrentSequence and ROUTING_ID into
                        // iSeqStatus. TryParse leaves 0 in either one when its text is not a
                        // number.
                        int.TryParse(rowfilter[0]["SEQUENCE"].ToString(), out iCurrentSequence);
                        int.TryParse(rowfilter[0]["ROUTING_ID"].ToString(), out iSeqStatus);

                        // A null or empty STAGE_ID stops the call with a MsgManager message in
                        // rsErr.
                        if (rowfilter[0]["STAGE_ID"] != DBNull.Value && rowfilter[0]["STAGE_ID"].ToString() != string.Empty)
                        {
                            iSourceStageId = Convert.ToInt32(rowfilter[0]["STAGE_ID"].ToString());
                        }
                        else
                        {
                            rsErr = MsgManager.GetMessage("M_7287");
                            return;
                        }

                    }

                    // When APPROVAL_OF_STAGE is 2, IsLastUserInSequence is asked about the
                    // logged-in user. If it returns 1 with any status other than LAST_SEQUENCE,
                    // routing stops with a message. Any other return value skips this check and
                    // routing continues.
                    if (Convert.ToInt32(rowfilter[0]["APPROVAL_OF_STAGE"].ToString()) == 2)
                    {
                        int apResult = oWF.IsLastUserInSequence(iSeqStatus, oTools.LoginName, ref eSequenceStatus, iCurrentSequence);
                        if (apResult == 1)
                        {
                            if (eSequenceStatus != cWorkFlow.SequenceStatus.LAST_SEQUENCE)
                            {
                                rsErr = MsgManager.GetMessage("M_7049");
                                return;
                            }
                        }
                    }

                    // Same branching as the task path: a conditional stage needs exactly one next
                    // stage from GetNextStageIdsType, which is passed to RouteSelectedDocFrmWS.
                    // Other row counts store a message.
                    if (Convert.ToInt32(rowfilter[0]["IS_COND"].ToString()) == 1)
                    {
                        if (oWF.GetNextStageIdsType(iObjID, "DOC", iSourceStageId, 0, ref oDsStage, ref rsErr) == 1)
                        {
                            if (oDsStage.Tables[0].Rows.Count == 1)
                            {
                                sComment = oRowselectDocument["COMMENT_ROUT"].ToString();
                                if (oDsStage.Tables[0].Rows[0]["STAGE_ID"] != DBNull.Value)
                                    iDestinationStageId = Convert.ToInt32(oDsStage.Tables[0].Rows[0]["STAGE_ID"]);
                                else
                                    iDestinationStageId = -1;
                                RouteSelectedDocFrmWS(sComment, oRowselectDocument, iDestinationStageId, ref rsErr);
                                return;
                            }
                            else
                            {
                                rsErr = MsgManager.GetMessage("M_6421");
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }

                    }
                    else
                    {
                        // For a non-conditional stage, a successful GetNextStageIds with at least
                        // one table routes the document with destination -1.
                        if (oWF.GetNextStageIds(iObjID, "DOC", iSourceStageId, ref oDsStage, ref rsErr) == 1)
                        {
                            if (oDsStage != null && oDsStage.Tables.Count > 0)
                            {
                                sComment = oRowselectDocument["COMMENT_ROUT"].ToString();
                                iDestinationStageId = -1;
                                RouteSelectedDocFrmWS(sComment, oRowselectDocument, iDestinationStageId, ref rsErr);
                                return;
                            }
                            else
                            {
                                rsErr = MsgManager.GetMessage("M_7287");
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }                            
                    }

                    
                }
                // Reached only when a stage was picked. These row values are the arguments for
                // ByPass.
                string sTargetDate = oRowselectDocument["ALTER_DATE_ROUT"].ToString();
                string sComments = oRowselectDocument["COMMENT_ROUT"].ToString();
                string sRequirements = oRowselectDocument["REQ_ROUT"].ToString();
                string sSubject = oRowselectDocument["SUBJ_ROUT"].ToString();
                bool bBeginTransFlag = false;
                DataSet dsItemIds = new System.Data.DataSet();
                DataSet dsHistoryDoc = new DataSet();
                int iResult = -1;
                afWorkFlow = new Lassalle.Flow.AddFlow();

                #region Added on 26-06-2015

                int iObjectId = iObjID;

                // Reads the open routing entries (RH.STATUS = 0) of type DOC for this object by
                // joining the run, its routing history and the team's stage details.
                // SENT_TO_STAGE_ID is returned as STAGE_ID.
                string[] sQueryStatements = new String[1] { "*," +
                    "SELECT WR.RUN_ID, WR.OBJECT_ID, ROUTING_ID, WR.ROUTING_SUB_ID, SENT_BY, FROM_STAGE_ID, " +
                    "SENT_TO_STAGE_ID STAGE_ID, SENT_TO,OBJECT_TYPE,WR.GUIDED_UNGUIDED, WR.WF_TEAM_ID,STAGE_TYPE, STAGE_NAME " +
                    " FROM WF_RUN WR " +
                    " INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID " +
                    " INNER JOIN WF_TEAM_STAGE_DET SD ON " +
                    " WR.WF_TEAM_ID = SD.WF_TEAM_ID AND SD.STAGE_ID = RH.SENT_TO_STAGE_ID " +
                    " WHERE OBJECT_ID = " + iObjID.ToString() + " AND RH.STATUS =0 AND OBJECT_TYPE ='DOC'"
                };
                //For getting Source User ,Object ID
                int iRow = oTools.GetData(oTools.Native, sQueryStatements, ref dsHistoryDoc, ref rsErr);

                // A GetData result of -1 ends the call with GetData's text in rsErr.
                if (iRow == -1)
                {
                    return;
                }

                string sObjectType = "DOC";

                DataTable dtProjectTaskListDoc = new DataTable();
                DataTable dtProjectTempDoc = new DataTable();

                // ShowRunTime fills the document's run-time list under object type DOC. Any result
                // other than 1 ends the call.
                iResult = oWF.ShowRunTime(iObjectId, sObjectType, ref dtProjectTaskListDoc, ref dtProjectTempDoc, ref rsErr);

                if (iResult != 1)
                {
                    return;
                }

                // Values come from the first history row; its RUN_ID is stamped on the list and
                // used to pick routing settings.
                sObjectType = dsHistoryDoc.Tables[0].Rows[0]["OBJECT_TYPE"].ToString();
                iObjectId = Convert.ToInt32(dsHistoryDoc.Tables[0].Rows[0]["OBJECT_ID"].ToString());
                int iRunID = Convert.ToInt32(dsHistoryDoc.Tables[0].Rows[0]["RUN_ID"].ToString());
                int iTeamId = Convert.ToInt32(dsHistoryDoc.Tables[0].Rows[0]["WF_TEAM_ID"].ToString());

                // ROW_STATUS is added only when missing, with "O" on every row. An existing column
                // keeps its values.
                if (!dtProjectTaskListDoc.Columns.Contains("ROW_STATUS"))
                {
                    dtProjectTaskListDoc.Columns.Add("ROW_STATUS");

                    foreach (DataRow dr in dtProjectTaskListDoc.Rows)
                    {
                        dr["ROW_STATUS"] = "O";
                    }
                }

                // RUN_ID is added as Int32 only when missing, and every row gets the run id from
                // the history.
                if (!dtProjectTaskListDoc.Columns.Contains("RUN_ID"))
                {
                    dtProjectTaskListDoc.Columns.Add("RUN_ID", Type.GetType(("System.Int32")));

                    foreach (DataRow dr in dtProjectTaskListDoc.Rows)
                    {
                        dr["RUN_ID"] = iRunID;
                    }
                }

                // The list moves into dsItemIds, and dsProjectDoc works on a copy so that clearing
                // it leaves dsItemIds intact.
                dsItemIds.Tables.Add(dtProjectTaskListDoc);
                DataSet dsProjectDoc = new DataSet();
                dsProjectDoc.Tables.Add(dsItemIds.Tables[0].Copy());
                              
                // The history is replaced by the result of the second query, which is what ByPass
                // receives.
                dsHistoryDoc = null;
                dsHistoryDoc = new DataSet();

                // The IF EXISTS batch returns only the open entries sent to the logged-in user
                // when any exist, and otherwise all open DOC entries. For example, with open
                // entries for users A and B, login B gets B's row, while login C gets both rows.
                string[] sQuery = new string[1] { "*," +
                "IF EXISTS (SELECT WR.RUN_ID, WR.OBJECT_ID, ROUTING_ID, RH.ROUTING_SUB_ID, SENT_BY, FROM_STAGE_ID, " +
                "SENT_TO_STAGE_ID STAGE_ID, SENT_TO,OBJECT_TYPE,WR.GUIDED_UNGUIDED, WR.WF_TEAM_ID,STAGE_TYPE, STAGE_NAME,RH.SENT_TO_STAGE_ID " +
                " FROM WF_RUN WR " +
                " INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID " +
                " INNER JOIN WF_TEAM_STAGE_DET SD ON " +
                " WR.WF_TEAM_ID = SD.WF_TEAM_ID AND SD.STAGE_ID = RH.SENT_TO_STAGE_ID " +
                " WHERE OBJECT_ID = " + iObjID.ToString() + " AND RH.STATUS =0 AND OBJECT_TYPE ='DOC' AND SENT_TO =  N'" + oTools.CompileSQL(oTools.LoginName) + "' ) " +
                "SELECT WR.RUN_ID, WR.OBJECT_ID, ROUTING_ID, RH.ROUTING_SUB_ID, SENT_BY, FROM_STAGE_ID, " +
                "SENT_TO_STAGE_ID STAGE_ID, SENT_TO,OBJECT_TYPE,WR.GUIDED_UNGUIDED, WR.WF_TEAM_ID,STAGE_TYPE, STAGE_NAME,RH.SENT_TO_STAGE_ID " +
                " FROM WF_RUN WR " +
                " INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID " +
                " INNER JOIN WF_TEAM_STAGE_DET SD ON " +
                " WR.WF_TEAM_ID = SD.WF_TEAM_ID AND SD.STAGE_ID = RH.SENT_TO_STAGE_ID " +
                " WHERE OBJECT_ID = " + iObjID.ToString() + " AND RH.STATUS =0 AND OBJECT_TYPE ='DOC' AND SENT_TO =  N'" + oTools.CompileSQL(oTools.LoginName) + "' " +
                "ELSE SELECT WR.RUN_ID, WR.OBJECT_ID, ROUTING_ID, RH.ROUTING_SUB_ID, SENT_BY, FROM_STAGE_ID, " +
                "SENT_TO_STAGE_ID STAGE_ID, SENT_TO,OBJECT_TYPE,WR.GUIDED_UNGUIDED, WR.WF_TEAM_ID,STAGE_TYPE, STAGE_NAME,RH.SENT_TO_STAGE_ID " +
                " FROM WF_RUN WR " +
                " INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID " +
                " INNER JOIN WF_TEAM_STAGE_DET SD ON " +
                " WR.WF_TEAM_ID = SD.WF_TEAM_ID AND SD.STAGE_ID = RH.SENT_TO_STAGE_ID " +
                " WHERE OBJECT_ID = " + iObjID.ToString() + " AND RH.STATUS =0 AND OBJECT_TYPE ='DOC' "
            };

                //For getting Object Id,RunId                
                iRow = oTools.GetData(oTools.Native, sQuery, ref dsHistoryDoc, ref rsErr);

                // A GetData result of -1 ends the call before any transaction begins.
                if (iRow == -1)
                {
                    return;
                }

                #endregion Added on 26-06-2015

                DataRow[] drfilterDataRows;

                // Rows at the picked stage are selected before the table is cleared and merged
                // back after the run's routing settings are copied.
                drfilterDataRows = dsProjectDoc.Tables[0].Select("STAGE_ID = " + stageId);
                DataSet dsTmpRoutingSettings = new DataSet();
                dsProjectDoc.Tables[0].Rows.Clear();
                // Only settings whose RUN_ID equals the history's run id go into the temporary set
                // given to ByPass.
                dsTmpRoutingSettings.Merge(oDsRoutingSettings.Tables[0].Select("RUN_ID = " + iRunID));
                dsProjectDoc.Merge(drfilterDataRows);
                //Merge the RoutingsSetting data for corresponsing RunId

                iResult = oWF.BeginTrans(ref bBeginTransFlag, ref rsErr);
                // When BeginTrans does not return 1, the method returns before ByPass and leaves
                // BeginTrans's text in rsErr.
                if (iResult != 1)
                {
                    return;
                }

                // rsErr is preset to a message, which ByPass can overwrite through its sError
                // argument.
                rsErr = MsgManager.GetMessage("M_5638");
                iResult = oWF.ByPass(sTargetDate, stageId, sComments, sRequirements, sSubject,
                                    iOperation: Enumerators.Workflow.WorkflowOperation.BYPASS,
                                    dsItemIds: ref dsHistoryDoc, dsRoutingSettings: ref dsTmpRoutingSettings, 
                                    sError: ref rsErr, sMsgCode: ref sErr);

                // A result other than 1 from ByPass goes to RollBack with the shared flag.
                if (iResult != 1)
                {
                    oWF.RollBack(ref bBeginTransFlag);
                }
                // Commit uses the same flag that BeginTrans set and RollBack received by ref, and
                // writes its error text into rsErr.
                iResult = oWF.Commit(ref bBeginTransFlag, ref rsErr);
                if (iResult != 1)
                {
                    return;
                }

            }
            catch (Exception err)
            {
                
                try
                {
                    // Logs the exception through oTools. The inner try keeps a failure of the
                    // logger itself from leaving the method.
                    oTools.ErrorLog(err.ToString(), err.Message, " ", this.Name," Document");
                }
                catch
                {
                }
            }
        }

        #region To Get size of the File
        //The Following functions acts together to collect the size of a directory
        //When called GetTotalSize returns a double value of the directories size
        private double GetTotalSize(string sFilePath)
        {
            // Recurses into every subdirectory and lets GetFileSize add each file's length to the
            // lDirectorySize field. The nested calls' return values are not needed because the
            // field carries the running total. It adds to whatever the field already holds and
            // never resets it.
            try
            {
                String[] files = System.IO.Directory.GetFiles(sFilePath);
                foreach (String sFile in files)
                    GetFileSize(sFile);
                String[] directories = System.IO.Directory.GetDirectories(sFilePath);
                foreach (String directory in directories)
                    GetTotalSize(directory);
            }
            catch (Exception ex)
            {
                // Each failing level shows a warning and logs the error. A failure in a nested
                // directory therefore shows its own message, and the outer call still returns the
                // total gathered so far.
                System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_1176"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch
                {
                }
            }

            //Convert bytes into megabytes
            return (lDirectorySize / (Math.Pow(1024, 2)));

        }
        /// <summary>
        /// Adds one file's byte length to the shared lDirectorySize. If FileInfo.Length throws, for
        /// example because the file was removed meanwhile, the error is logged and nothing is
        /// added.
        /// </summary>
        private void GetFileSize(String path)
        {
            try
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);
                lDirectorySize += fileInfo.Length;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch
                {
                }

            }
        }
        #endregion

        #region Template Mapping
        /// <summary>
        /// To Map the Project and Mapped Documents So that RoutingSettings and Document Routings are Bypassed
        /// </summary>
        /// <param name="sbReplaceDocs">comma separated ids of the replaced documents</param>
        
        private void Mapp_Template(StringBuilder sbReplaceDocs)
        {
            // Holds a single query at first; later it is resized to carry the whole batch of
            // delete and insert statements.
            string[] sSelect = new string[1];

            DataSet dsReplaceTasks = new DataSet();
            DataSet dsRoutingTasks = new DataSet();
            DataSet dsOriginalRoutingTasks = new DataSet();
            ArrayList alRemovedIds = new System.Collections.ArrayList();

            try
            {
                // dsRoutingTasks starts with oDstask's schema and no rows. dsOriginalRoutingTasks
                // is a full copy, used later to copy team, run and routing ids onto the
                // replaced-document rows.
                dsRoutingTasks = oDstask.Clone();
                dsOriginalRoutingTasks = oDstask.Copy();

                // The loop below goes over the filtered view, so only rows of oDS table 0 that
                // pass this filter are visited.
                oDS.Tables[0].DefaultView.RowFilter = "ROUTING_REQ<>1 or ROUTING_REQ is null ";
                foreach (DataRow dr in oDS.Tables[0].DefaultView.ToTable().Rows)
                {
                    // Each visited oDS row keeps only the oDstask rows whose OBJECT_ID equals its
                    // TASK_ID. The filters set on the shared oDS and oDstask views stay in place
                    // after the method ends.
                    oDstask.Tables[0].DefaultView.RowFilter = "OBJECT_ID=" + dr["TASK_ID"];
                    
                    DataTable dtFilter = oDstask.Tables[0].DefaultView.ToTable();
                    foreach (DataRow dtTask in dtFilter.Rows)
                    {
                        dsRoutingTasks.Merge(new DataRow[] { dtTask });
                    }
                }
                // Marks the merged rows as unchanged, so the set starts from a clean state before
                // rows are removed or added below.
                dsRoutingTasks.AcceptChanges();

                //Get Next Stage Id
                int res = -1;
                int iSourceStageId = 0;
                ArrayList alQueryStatement = new ArrayList();
                StringBuilder sbQueryBuilder = new StringBuilder();
                DataSet dsNextStage = new System.Data.DataSet();
                DataTable dtNodeID = null;
                string sErr = string.Empty;
                // For each routing row, the stage written to TEMP_NEXT_STAGE_IDS comes from oDS
                // when a positive STAGE_ID exists. Otherwise it comes from the standard link out
                // of the row's SENT_TO_STAGE_ID.
                if (dsRoutingTasks.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in dsRoutingTasks.Tables[0].Rows)
                    {
                        // Reset on every row so that a stage from the previous row never carries
                        // over.
                        iSourceStageId = 0;
                        // This matches only rows whose STAGE_ID is set and above 0, and the
                        // first match wins.
                        oDS.Tables[0].DefaultView.RowFilter = "(STAGE_ID is not null And STAGE_ID>0) and TASK_ID =" + dr["TASK_ID"].ToString();
                        dtNodeID = oDS.Tables[0].DefaultView.ToTable();
                        //For getting node id.
                        if (dtNodeID.Rows.Count > 0)
                        {
                            iSourceStageId = Convert.ToInt32(dtNodeID.Rows[0]["STAGE_ID"].ToString());
                        }
                        else
                        {
                            // Builds a lookup of the destination of a standard link (LINK_TYPE 0)
                            // that starts at this row's SENT_TO_STAGE_ID within its WF_TEAM_ID.
                            sbQueryBuilder = new StringBuilder();
                            sbQueryBuilder.Append("*, select DESTINATION_STAGE_ID from WF_TEAM_LINK_DET where SOURCE_STAGE_ID=");
                            sbQueryBuilder.Append(dr["SENT_TO_STAGE_ID"]);
                            sbQueryBuilder.Append(" and WF_TEAM_ID=");
                            sbQueryBuilder.Append(dr["WF_TEAM_ID"]);
                            sbQueryBuilder.Append(" and LINK_TYPE=0  "); //Standard Link
                            sSelect[0] = sbQueryBuilder.ToString();

                            res = oTools.GetData(oTools.Native, sSelect, ref dsNextStage, ref sErr);
                            // A GetData result of -1 ends the method before any statement runs, so
                            // the statements gathered so far are dropped.
                            if (res == -1)
                            {   
                                return;
                            }
                            // Exactly one link row is required. Zero rows or several rows mark the
                            // task for removal and skip its statements.
                            if (dsNextStage != null && dsNextStage.Tables.Count > 0 && dsNextStage.Tables[0].Rows.Count == 1)
                            {
                                iSourceStageId = Convert.ToInt32(dsNextStage.Tables[0].Rows[0]["DESTINATION_STAGE_ID"].ToString());
                                
                            }
                            else
                            {
                                alRemovedIds.Add(dr["TASK_ID"]);
                                continue;
                            }
                        }

                        //For appending queries.
                        sbQueryBuilder = new StringBuilder();
                        // Each kept row adds a delete followed by an insert keyed by ROUTING_ID,
                        // so the last pair for a routing id decides its row. For example,
                        // ROUTING_ID 12, stage 7 and run 3 give "delete ... where ROUTING_ID=12"
                        // followed by "insert ... Values(12,7,3)".
                        sbQueryBuilder.Append("delete from TEMP_NEXT_STAGE_IDS where ROUTING_ID=");
                        sbQueryBuilder.Append(dr["ROUTING_ID"]);
                        alQueryStatement.Add(sbQueryBuilder.ToString());
                        sbQueryBuilder = new StringBuilder();
                        sbQueryBuilder.Append("insert into TEMP_NEXT_STAGE_IDS (ROUTING_ID,STAGE_ID,RUN_ID) Values(");
                        sbQueryBuilder.Append(dr["ROUTING_ID"]);
                        sbQueryBuilder.Append(",");
                        sbQueryBuilder.Append(iSourceStageId);
                        sbQueryBuilder.Append(",");
                        sbQueryBuilder.Append(dr["RUN_ID"]);
                        sbQueryBuilder.Append(")");
                        alQueryStatement.Add(sbQueryBuilder.ToString());
                    }
                    // All statements run in one ExecuteSQL call. A result of -1 shows the error
                    // text and stops before Upd_Template.
                    sSelect = new string[alQueryStatement.Count];
                    string[] sOutput = new string[alQueryStatement.Count];
                    alQueryStatement.CopyTo(sSelect);
                    if (oTools.ExecuteSQL(oTools.Native, sSelect, ref sOutput, ref sErr) == -1)
                    {
                        System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_1442") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                // Removes every row whose trimmed TASK_ID matches a recorded id. This includes
                // rows of that task that did resolve a stage.
                if (alRemovedIds.Count > 0)
                {
                    for (int i = 0; i <= alRemovedIds.Count - 1; i++)
                    {
                        for (int j = 0; j < dsRoutingTasks.Tables[0].Rows.Count; j++)
                        {
                            if (dsRoutingTasks.Tables[0].Rows[j]["TASK_ID"].ToString().Trim() == alRemovedIds[i].ToString().Trim())
                            {
                                dsRoutingTasks.Tables[0].Rows.Remove(dsRoutingTasks.Tables[0].Rows[j]);
                                // Stepping back keeps the index on the row that moved into the
                                // removed row's place, so no row is skipped.
                                j--;
                            }
                        }
                    }
                }

                // The builder's text is placed inside an IN list. An empty builder skips adding
                // replaced-document rows.
                if (sbReplaceDocs.Length > 0)
                {
                    sbQueryBuilder = new StringBuilder();
                    sSelect = new string[1];
                    int iRes = 0;
                    sErr = string.Empty;

                    // Finds the task each replaced document is linked to through WBS_OBJECTS with
                    // OBJECT_TYPE 0, returning distinct object and task pairs.
                    sbQueryBuilder.Append("*, select  distinct OBJECT_ID, WBS_OBJECTS.TASK_ID from WBS_DETAILS ");
                    sbQueryBuilder.Append(" INNER JOIN WBS_OBJECTS ON WBS_OBJECTS.TASK_ID=WBS_DETAILS.TASK_ID AND OBJECT_TYPE=0  AND OBJECT_ID in( ");
                    sbQueryBuilder.Append(sbReplaceDocs.ToString());
                    sbQueryBuilder.Append(")");

                    sSelect[0] = sbQueryBuilder.ToString();
                    iRes = oTools.GetData(oTools.Native, sSelect, ref dsReplaceTasks, ref sErr);

                    // A failed lookup only shows a message, and the method goes on to Upd_Template
                    // with the rows it already has.
                    if (iRes != 1)
                    {
                        System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_1383"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                        if (dsReplaceTasks != null && dsReplaceTasks.Tables.Count > 0 && dsReplaceTasks.Tables[0].Rows.Count > 0)
                        {
                            DataRow drNew = null;
                            foreach (DataRow dr in dsReplaceTasks.Tables[0].Rows)
                            {
                                drNew = dsRoutingTasks.Tables[0].NewRow();
                                // The new document row takes the team, run and routing ids of
                                // its task's row in the original snapshot (the last one when the
                                // task has several).
                                for (int x = 0; x < dsOriginalRoutingTasks.Tables[0].Rows.Count; x++)
                                {
                                    //Setting the values in the new row
                                    int workteamId = Convert.ToInt32(dsOriginalRoutingTasks.Tables[0].Rows[x]["TASK_ID"].ToString());
                                    // Task ids are compared as strings, so a row counts only when
                                    // its text matches exactly.
                                    if (workteamId.ToString() != dr["TASK_ID"].ToString())
                                        continue;
                                    int wfTeamId = Convert.ToInt32(dsOriginalRoutingTasks.Tables[0].Rows[x]["WF_TEAM_ID"].ToString());
                                    int iRunID = Convert.ToInt32(dsOriginalRoutingTasks.Tables[0].Rows[x]["RUN_ID"].ToString());
                                    int iRoutingID = Convert.ToInt32(dsOriginalRoutingTasks.Tables[0].Rows[x]["ROUTING_ID"].ToString());
                                    int iSubRoutingID = Convert.ToInt32(dsOriginalRoutingTasks.Tables[0].Rows[x]["ROUTING_SUB_ID"].ToString());
                                    drNew["WF_TEAM_ID"] = wfTeamId;
                                    drNew["RUN_ID"] = iRunID;
                                    drNew["ROUTING_ID"] = iRoutingID;
                                    drNew["ROUTING_SUB_ID"] = iSubRoutingID;
                                }
                                // Set after the loop, so a document whose task has no row in the
                                // snapshot still gets added. Its team, run and routing ids then
                                // stay at the column defaults.
                                drNew["OBJECT_ID"] = dr["OBJECT_ID"];
                                drNew["OBJECT_TYPE"] = "DOC";

                                //Adding the values in the Resultant dataset
                                dsRoutingTasks.Tables[0].Rows.Add(drNew);
                                // Accepting after each add keeps every new row in the Unchanged
                                // state, like the rows merged earlier.
                                dsRoutingTasks.Tables[0].AcceptChanges();
                            }
                        }
                }

                // Upd_Template runs only when at least one routing row survived the removals and
                // additions.
                if (dsRoutingTasks != null && dsRoutingTasks.Tables.Count > 0 && dsRoutingTasks.Tables[0].Rows.Count > 0)
                {
                    //To get the Genral_Acces_Dt from the server
                    string sDate = string.Empty;
                    // Fetches the server date as a string, which is passed to Upd_Template.
                    int iResult = oTools.GetDate(ref sDate, ref sErr);

                    DataSet dsGenAccesDt = new DataSet();
                    Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
                    int jResult = -1;
                    bool bUpdate = false;
                    DataSet dsReturnRouting = null;
                    bool bbypassWF = false;
                    // The routing rows are handed to Upd_Template along with the server date, an
                    // empty DataSet and false flags.
                    oDocumentTools.Upd_Template(dsRoutingTasks, false, sDate, dsGenAccesDt,
                        ref dsReturnRouting, ref jResult, bUpdate, ref bbypassWF, null);
                }
            }
            catch (Exception eMapTmplt)
            {
                // Shows the exception's message to the user and then logs the full text. The inner
                // try keeps a logging failure from leaving the method.
                if (!eMapTmplt.ToString().Equals(string.Empty))
                {
                    System.Windows.Forms.MessageBox.Show(eMapTmplt.Message, oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                try
                {
                    oTools.ErrorLog(eMapTmplt.ToString(), eMapTmplt.Message, " ", this.Name , " Document");
                }
                catch
                {
                }
            }

        }
        #endregion Template Mapping

        #region For CheckIn Comments

        private void ApplyToSelectedFiles()
        {
            try
            {
                // Documents are in table 1 of oDS when the bulk-replace type is DocBul. Every
                // other type uses table 0 (tasks).
                int iIndex = 0; // for task

                if (miObjectType == Enumerators.BulkReplace.DocBul)
                    iIndex = 1;

                foreach (DataRow dr in oDS.Tables[iIndex].Rows)
                {
                    // Only rows whose SELECT_REPLACE is 1 get the trimmed check-in text. A DBNull
                    // there makes Convert.ToInt32 throw, which ends the loop through the catch
                    // below.
                    if (Convert.ToInt32(dr["SELECT_REPLACE"]) == 1)
                    {
                        dr["REPLACE_COMMENT"] = txtChkInCmnts.Text.Trim();
                        // AcceptChanges runs on the whole DataSet, so each update also commits
                        // pending changes in every other table of oDS.
                        oDS.AcceptChanges();
                    }
                }
            }
            catch (Exception eSelFile)
            {
                try
                {
                    oTools.ErrorLog(eSelFile.ToString(), eSelFile.Message, " ",this.Name , " Document");
                }
                catch
                {
                }
            }
        }        

        #endregion For CheckIn Comments
    }
}
