/*
 * Forwards a document's workflow and supports revision numbering, all through the shared oTools
 * object for SQL reads, error logging and the application name. ForwardDocument looks for a
 * workflow on the document, or else on the task that owns the document. It loads the open routing
 * rows (through GetTskWorkFolwDetails in the task case) and then either closes the route after the
 * user confirms or sends it on. CheckAndGetRevisionNoOnURNChange reads the document's revision
 * state and asks CheckNextRevNoValid for the next external revision number, which comes from the
 * cached RevisionsSeriesMaster when that has rows. The other methods read a genealogy's origin,
 * mark documents whose start or flush permission is refused, test whether a revision number is in
 * a series, and repackage document rows for AddReference.
 */
using Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Nucleus_GateWay;
using System.Text;
using Shared;
using System.Linq;
namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region Forward Document
        /// <summary>
        /// When the user agrees to close the route, this returns CloseRoute's result directly.
        /// Every thrown failure is caught at the end, which returns FAILURE with the exception text
        /// in ErrorMessage, so callers should read both.
        /// </summary>
        public int ForwardDocument(int DocumentIdToForward, ref string ErrorMessage)
        {
            ErrorMessage = string.Empty;
            bool bHasWorkFlow = false;
            int iReturn = -1;
            int iCustomeRunID = -1;
            int iTaskId = -1;
            // Set when the workflow was found on the owning task rather than on the document. This
            // switches where the routing rows are loaded from below.
            bool bSubmitToWSWorkflow = false;
            Workflow.cWorkFlow cWF = null;
            Workflow.CommonSearch oCommonSearch = null;

            try
            {
                cWF = new Workflow.cWorkFlow(ref oTools);
                // A non-success code aborts only when it carries a message. A silent non-success
                // carries on with whatever bHasWorkFlow was set to.
                int iValue = cWF.HasWorkFlow(DocumentIdToForward, "DOC", ref bHasWorkFlow, ref iCustomeRunID, ref ErrorMessage);
                if (iValue != (int)NucleusEnumerators.ReturnCode_Nucleus.SUCCESS && ErrorMessage.Length > 0)
                {
                    throw new Exception(ErrorMessage);
                }
                // There is no workflow on the document itself, so the method falls back to the
                // task that the document belongs to.
                if (!bHasWorkFlow)
                {
                    Utilities.WBSPublicTools oWBSPublicTools = new Utilities.WBSPublicTools(ref oTools);
                    int iReturnTask = oWBSPublicTools.Get_Task_ID(DocumentIdToForward, NucleusEnumerators.Nucleus_Objects.DOCUMENT, ref iTaskId, ref ErrorMessage);
                    // Any result below 1 from Get_Task_ID aborts, using whatever message it left
                    // in ErrorMessage.
                    if (iReturnTask < 1)
                    {
                        throw new Exception(ErrorMessage);
                    }
                    else
                    {
                        // A task ID of 0 or less leaves bHasWorkFlow false, so the method ends
                        // with message M_4093.
                        if (iTaskId > 0)
                        {
                            // This is the same check run on the task with object type TSK. Its
                            // answer overwrites bHasWorkFlow and iCustomeRunID from the document
                            // check.
                            iValue = cWF.HasWorkFlow(iTaskId, "TSK", ref bHasWorkFlow, ref iCustomeRunID, ref ErrorMessage);
                            if (iValue != (int)NucleusEnumerators.ReturnCode_Nucleus.SUCCESS && ErrorMessage.Length > 0)
                            {
                                throw new Exception(ErrorMessage);
                            }
                            else
                            {
                                if (bHasWorkFlow)
                                {
                                    bSubmitToWSWorkflow = true;
                                }
                            }
                        }
                    }
                }

                if (bHasWorkFlow)
                {
                    DataSet dsWorkFolw = null;
                    // For a document-level workflow, GetDocumentWorkspaceData fills dsWorkFolw for
                    // the document.
                    if (!bSubmitToWSWorkflow)
                    {
                        if (!(dsWorkFolw != null && dsWorkFolw.Tables.Count != 0) || dsWorkFolw.Tables[0].Rows.Count == 0)
                        {
                            GetDocumentWorkspaceData(DocumentIdToForward, ref dsWorkFolw, ref ErrorMessage);
                        }
                    }
                    else
                    {
                        if (!(dsWorkFolw != null && dsWorkFolw.Tables.Count != 0) || dsWorkFolw.Tables[0].Rows.Count == 0)
                        {
                            // For a task-level workflow, GetTskWorkFolwDetails fills dsWorkFolw
                            // with the current login's open routing rows for the task. A negative
                            // result that carries a message aborts.
                            if (GetTskWorkFolwDetails(iTaskId, ref dsWorkFolw, ref ErrorMessage) < 0 && ErrorMessage.Length > 0) throw new Exception(ErrorMessage);
                        }
                    }
                    if (dsWorkFolw != null && dsWorkFolw.Tables.Count > 0 && dsWorkFolw.Tables[0].Rows.Count > 0)
                    {
                        // iMessageId receives the message ID that SendOption reports when the
                        // route is sent on.
                        int iMessageId = 0;
                        int progressMode = -1;
                        int sentToWS = -1;
                        ErrorMessage = string.Empty;
                        if (dsWorkFolw != null && dsWorkFolw.Tables.Count > 0 && dsWorkFolw.Tables[0].Rows.Count > 0)
                        {
                            // Only the first row decides what happens. A missing column or an
                            // unparsable value keeps -1, which leads to the send branch. For a
                            // task, SENT_TO_WS is the ROUTE_SUB_TYPE alias produced by
                            // GetTskWorkFolwDetails.
                            if (dsWorkFolw.Tables[0].Columns.Contains("PROGRESS_MODE")) int.TryParse(dsWorkFolw.Tables[0].Rows[0]["PROGRESS_MODE"].ToString(), out progressMode);
                            if (dsWorkFolw.Tables[0].Columns.Contains("SENT_TO_WS")) int.TryParse(dsWorkFolw.Tables[0].Rows[0]["SENT_TO_WS"].ToString(), out sentToWS);
                        }

                        // When both values are 0 the route is offered for closing instead of
                        // forwarding. The user confirms with message M_4618, and answering No
                        // leaves the method without closing or sending anything.
                        if (progressMode == 0 && sentToWS == 0)
                        {
                            if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_4618"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                            {
                                // CloseRoute receives a copy of the first table rather than
                                // dsWorkFolw itself, and its return code becomes this method's
                                // result.
                                return cWF.CloseRoute(dsWorkFolw.Tables[0].Copy(), ref ErrorMessage);
                            }
                        }
                        else
                        {
                            // Any other PROGRESS_MODE and SENT_TO_WS pair, for example 1 and 0,
                            // sends the loaded rows on as a multiple-stage send.
                            oCommonSearch = new Workflow.CommonSearch(ref oTools);
                            iValue = oCommonSearch.SendOption(dsWorkFolw, Workflow.cWorkFlow.SendOption.MULTIPLESTAGE, ref iMessageId, ref ErrorMessage);
                            if (iValue != (int)NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                            {
                                // A send failure is reported as M_1310 followed by the detail
                                // text, or as M_1309 alone when no detail exists.
                                if (ErrorMessage.Trim().Length > 0)
                                {
                                    throw new Exception(WMsg.MsgManager.GetMessage("M_1310") + ErrorMessage);
                                }
                                else
                                {
                                    throw new Exception(WMsg.MsgManager.GetMessage("M_1309"));
                                }
                            }
                        }
                    }
                    else
                    {
                        // A workflow exists, but no routing rows were loaded for it. For a task
                        // this means nothing is open and addressed to the current login.
                        throw new Exception(WMsg.MsgManager.GetMessage("M_8093"));

                    }
                }
                else
                {
                    // Neither the document nor its owning task has a workflow.
                    throw new Exception(WMsg.MsgManager.GetMessage("M_4093"));

                }
            }
            catch (Exception ex)
            {
                // Every exception thrown above, including the message-only ones, ends here as
                // FAILURE with its text copied into ErrorMessage.
                iReturn = (int)NucleusEnumerators.ReturnCode_Nucleus.FAILURE;
                ErrorMessage = ex.Message;
            }
            finally
            {
               
                cWF = null;
            }

            return iReturn;

        }
        /// <summary>
        /// Runs one query through oTools.GetData and returns GetData's code. A task ID of 0 or less
        /// skips the query and returns FAILURE, leaving oDsWorkFolw and sErr as they came in.
        /// </summary>
        public int GetTskWorkFolwDetails(int iTaskID, ref DataSet oDsWorkFolw, ref string sErr)
        {
            string[] sQry = new string[1];
            StringBuilder sb = new StringBuilder();
            int iRet = (int)NucleusEnumerators.ReturnCode_Nucleus.FAILURE;
            string sFilter = string.Empty;


            try
            {
                if (iTaskID > 0)
                {
                    // The inner query WS takes routing-history rows with STATUS 0 that were sent
                    // to the logged-in user for this TSK object. Each row carries its stage
                    // status, run and sender name, plus MIN_VALUE, the lowest open SEQUENCE on the
                    // same routing. The outer query adds task, order, team-stage, plan-date and
                    // origin-name details, exposes ROUTE_SUB_TYPE as SENT_TO_WS, and sorts by
                    // order number and task name. Only the login name goes through CompileSQL; the
                    // task ID is an int.
                    sQry[0] =
                       @"*,SELECT WS.*,NULL AS IS_TRANS, WTSD.STAGE_NAME, WTSD.APPROVAL_OF_PARALLEL_STAGES, WTSD.ACCEPTED, WTSD.REJECTED,  WTSD.
                        MOREINFO, WTSD.TIME_ALLOT,  WTSD.IS_COND, TASKDETAILS_VIEW.*, ORDER_MASTER.CUSTOMER,   ORDER_MASTER.PROJECT_MANAGER, 
                        ORDER_MASTER.PM_DESIGNATION, ORDER_MASTER.AGING_DAYS,WFS.FORECAST_FINISH_DATE,CONVERT(VARCHAR,WFS.
                        FORECAST_FINISH_DATE) AS PLAN_DATE_STR, WTM.WF_ID,DM.DISPLN_NAME  ,WD.PLAN_START_DATE,CONVERT(VARCHAR,WD.
                        PLAN_START_DATE)  AS PLAN_START_DATE_STR,WD.PLAN_FINISH_DATE,CONVERT(VARCHAR,WD.PLAN_FINISH_DATE )AS 
                        PLAN_FINISH_DATE_STR,  PGM.GROUP_DESC,ASM.DESCRIPTION AS ASC_DESCRIPTION,WS.ROUTE_SUB_TYPE SENT_TO_WS,WBS.REMARKS, (SELECT MIN(PLAN_FINISH_DATE) FROM 
                        WBS_TASK_RULES  WHERE WBS_TASK_RULES.TASK_ID=WBS.TASK_ID AND WBS_TASK_RULES.STAGE_NAME=  WTSD.STAGE_NAME AND 
                        WBS_TASK_RULES.ACT_FINISH_DATE IS NULL) AS PLAN_TEMPLATE_DATE, WD.SHEET_NO  FROM (SELECT   WR.OBJECT_TYPE, WR.
                        OBJECT_ID, WFRH.ROUTING_ID,WFRH.ROUTING_SUB_ID, WFRH.RUN_ID, WFRH.GUIDED_UNGUIDED,   WFRH.SENT_BY,UM.USER_NAME,WFRH.
                        SENT_DATE,CONVERT(VARCHAR,WFRH.SENT_DATE) AS SENT_DATE_STR, WFRH.FROM_STAGE_ID, WRSS.IS_EXTERNAL,WFRH.
                        SENT_TO_STAGE_ID, WFRH.SENT_TO,   ISNULL(MCM.MESSAGE_CONTENT,WFRH.ROUTING_COMMENTS) ROUTING_COMMENTS, WFRH.USR_ACCESS,WFRH.REQUEST, WFRH.PROGRESS_MODE, WRSS.
                        IS_HELD, WRSS.STAGE_ID,WFRH.PROGRESS_AND_CLOSURE, WRSS.APPROVAL_OF_STAGE,WRSS.STAGE_TYPE,WR.WF_TEAM_ID, WR.
                        GUIDED_UNGUIDED AS OBJECT_GUID_UNGUIDED, WFRH.DUE_DATE,  SEQUENCE,(SELECT MIN(SEQUENCE) FROM WF_RUN_ROUTING_HISTORY I
                        WHERE I.ROUTING_ID =WFRH.ROUTING_ID AND STATUS = 0) MIN_VALUE,WFRH.ROUTE_STATUS,WFRH.IS_READ,WFRH.ROUTE_SUB_TYPE  
                        FROM WF_RUN_ROUTING_HISTORY WFRH OUTER APPLY(SELECT MESSAGE_CONTENT FROM MESSAGE_CONTENT_MASTER  WHERE MESSAGE_CONTENT_ID=WFRH.ROUTING_COMMENTS_ID	)MCM INNER JOIN  WF_RUN_STAGE_STATUS WRSS ON WFRH.ROUTING_ID = WRSS.ROUTING_ID INNER 
                        JOIN  WF_RUN WR ON WFRH.RUN_ID = WR.RUN_ID  INNER JOIN  USER_MSTR UM ON UM.LOGIN_NAME=WFRH.SENT_BY WHERE WFRH.
                        SENT_TO =  N'" + oTools.CompileSQL(oTools.LoginName.ToString()) + @"' AND WFRH.STATUS = 0 AND WR.OBJECT_TYPE = 'TSK' AND WR. object_id = " + iTaskID.ToString() + @") WS INNER JOIN  
                        TASKDETAILS_VIEW ON WS.OBJECT_ID = TASKDETAILS_VIEW.TASK_ID INNER JOIN ORDER_MASTER ON TASKDETAILS_VIEW.ORDER_ID = 
                        ORDER_MASTER.ORDER_ID LEFT OUTER JOIN WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = WS.WF_TEAM_ID LEFT OUTER JOIN 
                        WF_TEAM_STAGE_DET WTSD ON WS.WF_TEAM_ID = WTSD.WF_TEAM_ID AND WS.STAGE_ID = WTSD.STAGE_ID LEFT OUTER JOIN 
                        WBS_TASK_RULES WFS ON TASKDETAILS_VIEW.TASK_ID=WFS.TASK_ID AND WTSD.STAGE_NAME=WFS.STAGE_NAME AND WFS.ACT_FINISH_DATE
                        IS NULL  AND WFS.SL_NO= (SELECT MIN(SL_NO) FROM WBS_TASK_RULES WFS2  WHERE WFS.STAGE_NAME = WFS2.STAGE_NAME AND WFS.
                        TASK_ID =WFS2.TASK_ID AND WFS2.ACT_FINISH_DATE IS NULL ) LEFT OUTER JOIN   (SELECT     VENDOR_CODE AS DISPLN_CODE, 
                        VENDOR_NAME AS DISPLN_NAME, 1 AS ORIGIN_CODE FROM  VENDOR_HDR_MST UNION SELECT     CUSTOMER_CODE AS DISPLN_CODE,NAME 
                        AS DISPLN_NAME, 0 AS ORIGIN_CODE FROM         CUSTOMER_MSTR UNION SELECT  OTHER_UNIT_CODE AS DISPLN_CODE, 
                        OTHER_UNIT_NAME AS DISPLN_NAME, 2 AS ORIGIN_CODE FROM    OTHUNIT_HDR_MSTR UNION SELECT     DISPLN_CODE AS DISPLN_CODE
                        ,DISPLN_NAME AS DISPLN_NAME, 3 AS ORIGIN_CODE FROM      DISCIPLINE_MSTR) AS DM ON DM.DISPLN_CODE = TASKDETAILS_VIEW.
                        ORGIN_NAME_CODE AND DM.ORIGIN_CODE = TASKDETAILS_VIEW.DOC_ORGIN_CODE  LEFT JOIN WBS_DETAILS WD ON TASKDETAILS_VIEW.
                        TASK_ID = WD.TASK_ID AND TASKDETAILS_VIEW.WBS_ID = WD.WBS_ID LEFT JOIN PART_GROUP_MSTR PGM ON  TASKDETAILS_VIEW.
                        SYSTEM_CODE=PGM.GROUP_CODE LEFT JOIN APPROV_STAT_MSTR ASM ON TASKDETAILS_VIEW.APP_STATUS_CODE = ASM.APP_STAT_CODE 
                        LEFT JOIN WBS_DETAILS WBS ON WBS.TASK_ID = WS.OBJECT_ID  ORDER BY ORDER_MASTER.ORDER_NO,TASK_NAME";
                    // The result is the first table of oDsWorkFolw, and ForwardDocument reads its
                    // first row for PROGRESS_MODE and SENT_TO_WS.
                    iRet = oTools.GetData(oTools.Native, sQry, ref oDsWorkFolw, ref sErr);
                }
                
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                iRet = (int)NucleusEnumerators.ReturnCode_Nucleus.FAILURE;
            }

            return iRet;
        }	
        #endregion
        #region Get document origin
        /// <summary>
        /// Fills the two ref parameters from the first matching row for the genealogy key. When no
        /// row matches, both keep their incoming values. Errors are shown to the user and logged,
        /// not returned.
        /// </summary>
        public void GetDocOriginType(Int32 DocGenoKey, ref Int32 DocOriginTypeId, ref string DocOriginTypeDescr)
        {
            String sErr = String.Empty;
            String sqlStr = String.Empty;
            String[] Qry = new String[1];
            DataSet oDs = null;
            try
            {
                // Joins DP_LEVEL_DOC to DOC_ORG_MSTR on the origin code, giving the numeric code
                // and its description for the key.
                Qry[0] = @" *, select DOC_ORIGIN_CODE,DOM.DESCR from DP_LEVEL_DOC  DPD inner join DOC_ORG_MSTR DOM on DPD.DOC_ORIGIN_CODE = DOM.ID where GENO_KEY = " + DocGenoKey.ToString();

                if (oTools.GetData(oTools.Native, Qry, ref oDs, ref sErr) < 0 && sErr.Length > 0) throw new Exception(sErr);
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    // A code that can't be parsed sets DocOriginTypeId to 0, as TryParse does on
                    // failure.
                    Int32.TryParse(oDs.Tables[0].Rows[0]["DOC_ORIGIN_CODE"].ToString(), out DocOriginTypeId);
                    DocOriginTypeDescr = oDs.Tables[0].Rows[0]["DESCR"].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Logging sits in its own try, so a failure while logging can't escape the
                // handler.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetDocOriginType", "DocumentTools", "Document");
                }
                catch { }
            }
            finally
            {
                Qry = null;
                oDs = null;
            }
        }
        #endregion
        /// <param name="oDs">Dataset must consists of key "DOCUMENT_GENEALOGYID"</param>
        public int AssignStartFlushPermission(DataSet oDs,ref bool breturn, ref string rsErr)
        {
            // Checks the Start_Or_Flush_Workflow right once per distinct DOCUMENT_GENEALOGYID in
            // the Documents table. Refused rows are marked with START_WF_PERMISSION -1 and a
            // reason, and the refusals are listed to the user. Returns 1 to go ahead, or -1 when
            // the user declines (breturn is then set false), on the all-refused case below, or on
            // an exception. breturn is never set true here.
            int iGenealogyId = -1;
            int iReturn = -1;
            rsErr = string.Empty;
            DataRow[] rErrorRows = null;
            DataTable dtDocSheetDetails = new DataTable();
            DataSet dSet = new DataSet();
            Nucleus_GateWay.cSecurity Security = new Nucleus_GateWay.cSecurity(ref oTools);
            NucleusEnumerators.ReturnCode_Nucleus ereturn = NucleusEnumerators.ReturnCode_Nucleus.FAILURE;
            NucleusEnumerators.SecurityAccess eSecurity = (NucleusEnumerators.SecurityAccess)0;
            ArrayList Docvalue = new ArrayList();
            DataRow[] rowarr = null;
            try
            {
                // Unless Documents has rows and the genealogy column, nothing is checked and the
                // method returns 1 without changing oDs.
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables["Documents"].Rows.Count > 0 && oDs.Tables["Documents"].Columns.Contains("DOCUMENT_GENEALOGYID"))
                {
                    // Adds the result columns on first use. Rows that pass the check keep DBNull
                    // in both.
                    if (!oDs.Tables["Documents"].Columns.Contains("START_WF_PERMISSION")) oDs.Tables["Documents"].Columns.Add("START_WF_PERMISSION", typeof(int));
                    if (!oDs.Tables["Documents"].Columns.Contains("REASON_FOR_FAILURE")) oDs.Tables["Documents"].Columns.Add("REASON_FOR_FAILURE", typeof(string));
                    for (int i = 0; i < oDs.Tables["Documents"].Rows.Count; i++)
                    {
                        // IDs are kept as distinct strings, so each genealogy is checked once. For
                        // example, rows 15, 15 and 22 give two security checks.
                        if (!Docvalue.Contains(oDs.Tables["Documents"].Rows[i]["DOCUMENT_GENEALOGYID"].ToString()))
                        {
                            Docvalue.Add(oDs.Tables["Documents"].Rows[i]["DOCUMENT_GENEALOGYID"].ToString());
                        }
                    }

                    if (Docvalue.Count > 0)
                    {
                        for (int irow = 0; irow < Docvalue.Count; irow++)
                        {
                            // An ID that can't be parsed leaves iGenealogyId at 0.
                            int.TryParse(Docvalue[irow].ToString(), out iGenealogyId);
                            rsErr = string.Empty;
                            // A SUCCESS return that leaves text in rsErr is what marks a refusal.
                            // Non-success returns leave the rows unmarked.
                            ereturn = Security.CheckSecurity<NucleusEnumerators.Document.Security>(iGenealogyId, NucleusEnumerators.Nucleus_Objects.DOCUMENT_GENEALOGY, NucleusEnumerators.Document.Security.Start_Or_Flush_Workflow, oTools.LoginName, ref eSecurity, ref rsErr);
                            if (ereturn == NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                            {
                                if (rsErr.Length > 0)
                                {
                                    // Every row of that genealogy gets the refusal, and
                                    // AcceptChanges commits the edits in place in the caller's
                                    // data set.
                                    rowarr = oDs.Tables["Documents"].Select("DOCUMENT_GENEALOGYID=" + iGenealogyId + "");

                                    if (rowarr.Length > 0)
                                    {
                                        for (int i = 0; i < rowarr.Length; i++)
                                        {
                                            rowarr[i]["START_WF_PERMISSION"] = -1;
                                            rowarr[i]["REASON_FOR_FAILURE"] = rsErr;
                                        }
                                        oDs.Tables["Documents"].AcceptChanges();
                                    }
                                }
                            }
                        }
                    }

                    // Builds distinct rows over DOCUMENT_GENEALOGY and the two result columns.
                    // Documents must also contain DOCUMENT_GENEALOGY, or ToTable throws and the
                    // catch returns -1.
                    dtDocSheetDetails = oDs.Tables["Documents"].DefaultView.ToTable(true, "DOCUMENT_GENEALOGY", "START_WF_PERMISSION", "REASON_FOR_FAILURE");
                    dSet = new DataSet();
                    dSet.Tables.Add(dtDocSheetDetails);
                    // These columns are renamed for display in the details dialog.
                    // START_WF_PERMISSION keeps its name so the filter below still matches.
                    if (dSet.Tables[0].Columns.Contains("DOCUMENT_GENEALOGY")) dSet.Tables[0].Columns["DOCUMENT_GENEALOGY"].ColumnName = "Document Genealogy";
                    if (dSet.Tables[0].Columns.Contains("REASON_FOR_FAILURE")) dSet.Tables[0].Columns["REASON_FOR_FAILURE"].ColumnName = "Reason for Failure";
                    rErrorRows = dSet.Tables[0].Select("START_WF_PERMISSION=-1");

                    if (rErrorRows != null && rErrorRows.Length > 0)
                    {
                        // When the number of refused distinct rows equals the row count of oDs's
                        // first table, the method fails outright. It uses rsErr as the last
                        // security check left it.
                        if (oDs.Tables[0].Rows.Count == (rErrorRows.Length)) throw new Exception(rsErr);
                    }
                    /* Message Box for Failed Documents - Start */

                    if (rErrorRows != null && rErrorRows.Length > 0)
                    {
                        // Only the refused rows go to the dialog, with the permission flag removed
                        // so it shows the genealogy and the reason.
                        dtDocSheetDetails = rErrorRows.CopyToDataTable<DataRow>();
                        if (!(dtDocSheetDetails != null && dtDocSheetDetails.Rows.Count != 0)) return iReturn;
                        if (dtDocSheetDetails.Columns.Contains("START_WF_PERMISSION")) dtDocSheetDetails.Columns.Remove("START_WF_PERMISSION");
                        dSet = new DataSet();
                        dSet.Tables.Add(dtDocSheetDetails);
                        // The dialog is modal, and its bNoclick flag reports that the user chose
                        // No.
                        Utilities.frmMessageDetails Details = new Utilities.frmMessageDetails(System.Windows.Forms.MessageBoxIcon.Question, ref oTools);
                        Details.sShowMessage = WMsg.MsgManager.GetMessage("M_9180") + "\r\n" + WMsg.MsgManager.GetMessage("M_9181");
                        Details.UIFrom = "Documents with specter";
                        Details.oDsValues = dSet;
                        Details.BringToFront();
                        Details.ShowDialog();
                                                                      
                        // Declining stops with -1 and breturn false. Any other answer falls
                        // through to return 1.
                        if (Details.bNoclick)
                        {
                            breturn = false;
                            return iReturn;
                        } 
                    }
                    /* Message Box for Failed Documents - End */

                }
                iReturn = 1;
                return iReturn;
            }

            catch (Exception ex)
            {
                iReturn = -1;
                rsErr = ex.Message.ToString();
                try
                {
                    // Failures are logged under the name ViewPermission.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ViewPermission", "DocumentTools", " Document");
                }
                catch { }
                return iReturn;
            }
        }	
        #region CheckAndGetRevisionNoOnURNChange
        /// <summary>
        /// Auto selection of Rev No based on configuration 'Incremental REVISION NO based on URN Change'.
        /// Incremented to next rev no for URN Change
        /// </summary>
        /// <param name="DocId">document id</param>
        /// <param name="CurrentSelectedRevNoIndex">internal rev no index</param>
        /// <param name="IncrementedRevNoValue"></param>
        /// <returns>return 1 if URN change is applicable</returns>
        public int CheckAndGetRevisionNoOnURNChange(int DocId, int CurrentSelectedRevNoIndex, string CurrentSelectedRevNoValue, string CurrentSelectedUserRevno, ref string IncrementedRevNoValue, ref string ErrorMsg)
        {
            // Returns 1 when a new revision number applies and IncrementedRevNoValue holds it.
            // Returns 0 when the rules below don't match or no next number is found (ErrorMsg then
            // holds M_6441), and -1 on exceptions.
            int iReturn = 0;
            string[] sQry = new string[3];
            DataSet oDsDocAndRevDetails = null;
            Int32 iTransCount = -1;

            try
            {
                // The three queries fill tables 0, 1 and 2 of one data set. They hold the
                // genealogy's USER_REV_HISTORY setting, the document's internal and user revision
                // fields, and the count of category-3 transmittals that hold this document while
                // its status is 3.
                sQry[0] = @"*,select USER_REV_HISTORY from DP_LEVEL_DOC where GENO_KEY = (select GENO_KEY from DOC_INFO where IDOC_ID = " + DocId.ToString() + @")";
                sQry[1] = @"*,select INT_REV_NO,REV_NO_VALUE,REV_NO_INDEX,REV_SERIES_ID
                                                    ,USER_REV_NO_VALUE,USER_REV_NO_INDEX,USER_REV_SERIES_ID 
                                                    from DOC_INFO where IDOC_ID = " + DocId.ToString() + @"";
                sQry[2] = @"*,SELECT COUNT(TRANSMITTAL_MST.TRANS_ID) AS TRANS_COUNT
                                                            FROM TRANSMITTAL_MST 
                                                            INNER JOIN TRANS_DOC_DET ON TRANSMITTAL_MST .TRANS_ID = TRANS_DOC_DET.TRANS_ID 
                                                            INNER JOIN DOC_INFO  DI ON DI.IDOC_ID = TRANS_DOC_DET.IDOC_ID AND DI.DOC_STATUS = 3
                                                            WHERE TRANSMITTAL_MST.TRANS_CATEGORY = 3 
                                                            AND  TRANS_DOC_DET.IDOC_ID = " + DocId.ToString();

                if (oTools.GetData(oTools.Native, sQry, ref oDsDocAndRevDetails, ref ErrorMsg) < 0 && ErrorMsg.Length > 0) throw new Exception(ErrorMsg);

                if (oDsDocAndRevDetails != null && oDsDocAndRevDetails.Tables.Count > 1 && oDsDocAndRevDetails.Tables[2].Rows.Count > 0)
                {
                    // iTransCount stays -1 when the count isn't read. Both branches below need
                    // exactly 0, so a document already in such a transmittal never gets an
                    // incremented number.
                    Int32.TryParse(oDsDocAndRevDetails.Tables[2].Rows[0]["TRANS_COUNT"].ToString(), out iTransCount);
                }

                // if configured inc REV NO based on URN change, 
                //and if user REV no of doc and sent REV no is equal and if the current selected rev no index is max rev no index for the doc
                if (oDsDocAndRevDetails != null && oDsDocAndRevDetails.Tables.Count > 0 && oDsDocAndRevDetails.Tables[0].Rows.Count > 0
                && oDsDocAndRevDetails.Tables[1].Rows.Count > 0 && oTools.ConvertToInt(oDsDocAndRevDetails.Tables[0].Rows[0]["USER_REV_HISTORY"].ToString()) == (int)NucleusEnumerators.REV_HISTORY.User_Revisions_Tracked
                && oDsDocAndRevDetails.Tables[1].Rows[0]["USER_REV_NO_VALUE"] != DBNull.Value && oDsDocAndRevDetails.Tables[1].Rows[0]["USER_REV_NO_VALUE"].ToString() != string.Empty && oDsDocAndRevDetails.Tables[1].Rows[0]["USER_REV_NO_VALUE"].ToString() != CurrentSelectedUserRevno
                && oTools.ConvertToInt(oDsDocAndRevDetails.Tables[1].Rows[0]["REV_NO_INDEX"].ToString()) == (int)CurrentSelectedRevNoIndex && iTransCount == 0)
                {
                    // Example: the stored REV_NO_INDEX of 2 equals the selected index 2, the
                    // stored user revision B differs from the selected C, and no transmittals
                    // exist. CheckNextRevNoValid then looks up internal index 3 in the stored
                    // REV_SERIES_ID.
                    if (CheckNextRevNoValid(oTools.ConvertToInt(oDsDocAndRevDetails.Tables[1].Rows[0]["REV_SERIES_ID"].ToString()), oTools.ConvertToInt(oDsDocAndRevDetails.Tables[1].Rows[0]["REV_NO_INDEX"].ToString()), ref IncrementedRevNoValue, ref ErrorMsg))
                    {
                        iReturn = 1;
                    }
                }
                // As above but user had no user REV no entries envtered earlier for the doc
                else if (oDsDocAndRevDetails != null && oDsDocAndRevDetails.Tables.Count > 0 && oDsDocAndRevDetails.Tables[0].Rows.Count > 0
                && oDsDocAndRevDetails.Tables[1].Rows.Count > 0 && oTools.ConvertToInt(oDsDocAndRevDetails.Tables[0].Rows[0]["USER_REV_HISTORY"].ToString()) == (int)NucleusEnumerators.REV_HISTORY.User_Revisions_Tracked
                && oDsDocAndRevDetails.Tables[1].Rows[0]["USER_REV_NO_VALUE"] == DBNull.Value && CurrentSelectedUserRevno != string.Empty && CurrentSelectedUserRevno != CurrentSelectedRevNoValue && iTransCount == 0)
                {
                    // The same lookup for a document with no stored user revision. It runs only
                    // when the selected user revision is non-empty and differs from the selected
                    // internal revision value.
                    if (CheckNextRevNoValid(oTools.ConvertToInt(oDsDocAndRevDetails.Tables[1].Rows[0]["REV_SERIES_ID"].ToString()), oTools.ConvertToInt(oDsDocAndRevDetails.Tables[1].Rows[0]["REV_NO_INDEX"].ToString()), ref IncrementedRevNoValue, ref ErrorMsg))
                    {
                        iReturn = 1;
                    }
                }

            }
            catch (Exception ex)
            {
                iReturn = -1;
                ErrorMsg = ex.Message;
                try
                {
                    // Failures are logged under this method's name.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CheckAndGetRevisionNoOnURNChange", "DocumentTools", "Document");
                }
                catch { }
            }
            finally
            {
                sQry = null;
                oDsDocAndRevDetails = null;
            }

            return iReturn;
        }
        /// <summary>
        /// Auto selection of Rev No based on configuration 'Incremental REVISION NO based on URN Change'.
        /// Incremented to next rev no for URN Change
        /// </summary>
        /// <param name="iRevSeriesID">External rev series id</param>
        /// <param name="CurrentRevNo_Index">Current internal rev no's index</param>
        /// <param name="NextRevNoValue_External">next internal rev no's external no</param>
        private bool CheckNextRevNoValid(int iRevSeriesID, int CurrentRevNo_Index, ref string NextRevNoValue_External, ref string ErrorMsg)
        {
            // Finds the external number for the internal index one above CurrentRevNo_Index in the
            // given series. Returns false with M_6441 when no such row exists, or false with the
            // exception text on errors.
            string[] sQry = new string[1];
            string sErr = string.Empty;
            int iReturn = -1;
            DataSet oDs = new DataSet();

            try
            {
                // Example: index 4 becomes 5, and the series row with INTERNAL_REV_NO 5 supplies
                // EXTERNAL_REV_NO.
                CurrentRevNo_Index = ++CurrentRevNo_Index;
                // The RevisionsSeriesMaster cache is used when its first table has rows. Otherwise
                // the series is read from the database.
                if (!(RevisionsSeriesMaster != null && RevisionsSeriesMaster.Tables.Count != 0) || RevisionsSeriesMaster.Tables[0].Rows.Count == 0)
                {
                    sQry[0] = @"*, select INTERNAL_REV_NO,EXTERNAL_REV_NO from REV_SERIES_DTL_MSTR where  REV_SERIES_ID = " + iRevSeriesID.ToString() + " and INTERNAL_REV_NO = " + CurrentRevNo_Index.ToString();
                    iReturn = oTools.GetData(oTools.Native, sQry, ref oDs, ref sErr);
                    // Anything other than return code 1 with at least one row counts as not found.
                    if (!(iReturn == 1 && oDs != null && oDs.Tables.Count != 0) || oDs.Tables[0].Rows.Count == 0)
                    {
                        ErrorMsg = WMsg.MsgManager.GetMessage("M_6441");
                        return false;
                    }
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        NextRevNoValue_External = oDs.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                    }
                    return true;
                }
                else
                {
                    // The same series and index filter is applied to the cached table. That table
                    // must have REV_SERIES_ID, INTERNAL_REV_NO and EXTERNAL_REV_NO columns.
                    DataRow[] drs = RevisionsSeriesMaster.Tables[0].Select("REV_SERIES_ID = " + iRevSeriesID.ToString() + " and INTERNAL_REV_NO = " + CurrentRevNo_Index.ToString());
                    if (drs == null || drs.Length == 0)
                    {
                        ErrorMsg = WMsg.MsgManager.GetMessage("M_6441");
                        return false;
                    }
                    NextRevNoValue_External = drs[0]["EXTERNAL_REV_NO"].ToString();
                    return true;
                }
            }
            catch (Exception ex)
            {
                ErrorMsg = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Auto selection of Rev No based on configuration 'Incremental REVISION NO based on URN Change'.
        /// Incremented to next rev no for URN Change
        /// </summary>
        /// <param name="ExternalRevNo"></param>
        /// <param name="RevSeriesId"></param>
        public bool CheckRevNoBelongsToSeries(string ExternalRevNo, int RevSeriesId)
        {
            // The SQL itself answers the string true or false, which Boolean.Parse turns into the
            // result. The external number goes through CompileSQL and is sent as a Unicode
            // literal.
            try
            {
                String sResult = String.Empty;
                String sErr = String.Empty;
                if ((int)oTools.GetFieldValue(" if exists(select * from REV_SERIES_DTL_MSTR where REV_SERIES_ID = " + RevSeriesId.ToString() + " and EXTERNAL_REV_NO =  N'" + oTools.CompileSQL(ExternalRevNo) + "') select 'true' else select 'false'", ref sResult, ref sErr) == -1) throw new Exception(sErr);
                return Boolean.Parse(sResult);

            }
            catch (Exception ex)
            {
                // Any failure, including a -1 from GetFieldValue, is logged and read as not
                // belonging to the series.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CheckRevNoBelongsToSeries", "Document.DocumentTools", "Document");
                }
                catch { }
                return false;
            }
        }
        #endregion

        #region Bulk / single document reference
        /// <param name="oDsDocInfo">sholud contain IDOC_ID</param>
        public int AddOrReferDocuments(ref DataSet oDsDocInfo, ReferenceAddType rType, ref string sErr)
        {
            // Copies IDOC_ID, INT_REV_NO and DOC_NO from each row of the first table into a new
            // DOC_INFO table and passes it to AddReference with the same ReferenceAddType. Returns
            // 1 when there are no rows, and also when AddReference fails without a message.
            // Returns -1 with sErr only when a message exists or an exception occurs.
            int iReturn = -1;
            int docId = -1;
            int rNo = -1;
            string docNo = string.Empty;
            DataRow oDr = null;
            DataSet oDsReference;
            DataSet oDsEmpty = new DataSet();
            try
            {
                if (oDsDocInfo != null && oDsDocInfo.Tables.Count >= 1 && oDsDocInfo.Tables[0].Rows.Count >= 1)
                {
                    oDsReference = new DataSet();
                    oDsReference.Tables.Add("DOC_INFO");
                    // REVISION_NO receives the input's INT_REV_NO. HAS_ERROR is created but left
                    // empty here.
                    oDsReference.Tables["DOC_INFO"].Columns.Add("IDOC_ID", typeof(Int32));
                    oDsReference.Tables["DOC_INFO"].Columns.Add("REVISION_NO", typeof(Int32));
                    oDsReference.Tables["DOC_INFO"].Columns.Add("DOC_NO", typeof(string));
                    oDsReference.Tables["DOC_INFO"].Columns.Add("HAS_ERROR", typeof(string));

                    // AcceptChanges marks the table unchanged before rows are added, and again
                    // afterwards, so AddReference receives committed rows.
                    oDsReference.AcceptChanges();
                    for (int i = 0; i < oDsDocInfo.Tables[0].Rows.Count; i++)
                    {
                        oDr = null;
                        docId = -1;
                        rNo = -1;
                        docNo = "";
                        // Values that fail to parse become 0. The input also needs INT_REV_NO and
                        // DOC_NO columns, not only IDOC_ID, or the lookup throws into the catch.
                        Int32.TryParse(oDsDocInfo.Tables[0].Rows[i]["IDOC_ID"].ToString(), out docId);
                        Int32.TryParse(oDsDocInfo.Tables[0].Rows[i]["INT_REV_NO"].ToString(), out rNo);
                        docNo = oDsDocInfo.Tables[0].Rows[i]["DOC_NO"].ToString();
                        oDr = oDsReference.Tables["DOC_INFO"].NewRow();
                        oDr["IDOC_ID"] = docId;
                        oDr["REVISION_NO"] = rNo;
                        oDr["DOC_NO"] = docNo;
                        oDsReference.Tables["DOC_INFO"].Rows.Add(oDr);
                    }
                    oDsReference.AcceptChanges();
                    // Only New, Existing and NewMultiple reach AddReference. Any other value
                    // leaves iReturn at -1, which is reported only if sErr already has text.
                    if (rType == ReferenceAddType.New)
                    {
                        iReturn = AddReference(oDsReference, ReferenceAddType.New, ref sErr);
                    }
                    else if (rType == ReferenceAddType.Existing)
                    {
                        iReturn = AddReference(oDsReference, ReferenceAddType.Existing, ref sErr);
                    }
                    else if (rType == ReferenceAddType.NewMultiple)
                    {
                        iReturn = AddReference(oDsReference, ReferenceAddType.NewMultiple, ref sErr);
                    }

                    if (!(iReturn == 1))
                    {
                        if (sErr.Length > 0)
                        {
                            throw new Exception(sErr);
                        }
                    }
                    return 1;
                }
                else
                {
                    return 1;
                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message.ToString();
                try
                {
                    // Failures are logged under the name BulkReferDocuments.
                    oTools.ErrorLog(ex.Message.ToString(), ex.Message.ToString(), "BulkReferDocuments", "DocumentTools", "Document");
                }
                catch { }
                return -1;
            }
        }
        #endregion
    }
}
