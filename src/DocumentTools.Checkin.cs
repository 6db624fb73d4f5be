/*
 * Checks a document back in and provides related document helpers: Checkin validates the checkout,
 * adds the time the file was out to a workflow routing record, and hands the real check-in to
 * Utilities.DocumentTools.CheckInWindowHide, then may delete the local working copy and signature
 * records. Check_In_Out looks at COUT_BY and calls Checkout when it is blank and Checkin when it
 * is not. XDocCreation builds SOURCE_DATA and CREATION_DATA tables, and Create_Ex_Relation reads
 * the first row of SOURCE_DATA as the parent for an xref link. Most methods return 1 on success
 * and -1 on failure, with the message in a ref string. UpdateCheckOutDuration is private and is
 * only called from Checkin.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using System.Collections;

namespace Document
{
    #region [ PUBLIC CLASS :: <Document Directory> ]
    public partial class DocumentTools : IDisposable
    {
        #region Checkin

        /// <summary>
        /// Returns 1 when the check-in completes or when the user cancels the replace step, and -1
        /// otherwise. On entry roDs may hold the caller's file tables. On exit it holds the
        /// post-check-in document info returned by CheckInWindowHide. Exceptions thrown by the
        /// validation calls to Nucleus_GateWay are not caught here and reach the caller, while
        /// errors in the workflow-duration and fetch-mode steps are only logged.
        /// </summary>
        public int Checkin(int viDocID, ref DataSet roDs, ref string rsErr)
        {
            int iFunRetVal = -1;
            int iRetVal = -1;
            string sNucError = string.Empty;
            string sMessage = "";
            string[] sSQL = new string[1];
            string sCheckOutFileName = "";
            // Shows a status message. The argumentless oTools.Msg() at FunEnd is its counterpart
            // on the normal exit paths.
            oTools.Msg("Reading document details...");
            Cursor.Current = Cursors.WaitCursor;
            DataSet oDsUserDetails = new DataSet();
            string sCompleteError = string.Empty;
            string sCoutPath = string.Empty;
            DataTable otbUserDetails = null;
            DataSet oDsOldAutoCADFilesPath = new DataSet();
            bool bHasFlow = false;
            int iDocStatus = -1;
            DataSet oDsSpecterIds = new DataSet();
            bool bPublished = false;
            bool bIsTaskBased = false;
            int iRoutingI = -1;
            int iRoutingSubI = -1;
            int iClientOrderID = -2;
            string sSrcLocation = string.Empty;
            DataSet oDsXRefInfo = new DataSet();
            Utilities.DocumentTools oUtilsDocumentTools = new Utilities.DocumentTools();
            #region Get AutoCAD Files
            // Copies the caller's dataset only when it has exactly three tables (FILES, GENEALOGY
            // and XREFVIEW) and both FILES and XREFVIEW contain rows. The copy is taken before
            // roDs is passed by reference to Get_DocumentDetails.
            if (roDs.Tables.Count == 3)
            {
                if (roDs.Tables.Contains("FILES") && roDs.Tables.Contains("GENEALOGY") && roDs.Tables.Contains("XREFVIEW"))
                {
                    if (roDs.Tables["FILES"].Rows.Count > 0 && roDs.Tables["XREFVIEW"].Rows.Count > 0)
                    {
                        oDsOldAutoCADFilesPath = roDs.Copy();
                    }
                }
            }
            #endregion
            // Any result other than 1 skips all the work below and falls through to FunEnd, so
            // Checkin returns -1 with rsErr as Get_DocumentDetails left it.
            iFunRetVal = Get_DocumentDetails(viDocID, ref roDs, ref rsErr);
            if (iFunRetVal != 1)
            {
                //Function returns with errors;
            }
            else
            {
                // The recent-items entry is saved before validation, so it is recorded even when
                // the check-in is refused below.
                oTools.saveRecentItems(viDocID, 1, 1, null, null, oTools.LoginName, ref rsErr);
                // Resets the result variable, so later checks of iFunRetVal reflect only calls
                // made after this point.
                iFunRetVal = -1;
                #region Validation
                // These three checks are mutually exclusive and each sets a message in rsErr. Any
                // of them leaves iRetVal at -1, so the method returns failure. A blank COUT_BY
                // means the document is not checked out.
                if (roDs.Tables.Count == 0)
                {
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5971"), 700054, true);
                }
                else if (roDs.Tables[0].Rows.Count == 0)
                {
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5971"), 700055, true);
                }
                else if (roDs.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Equals(""))
                {
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5615"), 700056, true);
                }
                else
                {
                    #region Validation Using Nucleus
                    int iFileID = -1;
                    int iRevNoIndex = -1;
                    int iIsPublished = -1;
                    int iFileComposition = -1;
                    string sTempFileURL = string.Empty;
                    string sOriginalFName = string.Empty;
                    string sFileType = string.Empty;
                    DataSet oInputs = new DataSet();
                    DataRow oRow = null;
                    Nucleus_GateWay.cDocument oDoc = null;
                    oDoc = new Nucleus_GateWay.cDocument(ref oTools);
                    #region Get Schema For Validate checkin
                    // Gets the empty input schema for the CHECK_IN operation. Its INPUT_MAIN table
                    // is filled below and later passed on to CheckInWindowHide.
                    if (oDoc.GetSchema_Document(NucleusEnumerators.Document.Operations.CHECK_IN, ref oInputs, ref sNucError) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        throw new Exception(sNucError);
                    }
                    #endregion Get Schema For CheckIn
                    // int.TryParse sets the out value to 0 when the text is blank or not numeric,
                    // so bad columns reach the validator as 0 rather than failing here.
                    int.TryParse(roDs.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileID);
                    int.TryParse(roDs.Tables[0].Rows[0]["REV_NO_INDEX"].ToString(), out iRevNoIndex);
                    int.TryParse(roDs.Tables[0].Rows[0]["IS_PUBLISHED"].ToString(), out iIsPublished);
                    int.TryParse(roDs.Tables[0].Rows[0]["FILE_COMPOSITION"].ToString(), out iFileComposition);
                    sOriginalFName = roDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                    sFileType = roDs.Tables[0].Rows[0]["FILE_TYPE"].ToString();
                    sTempFileURL = "Dummy";

                    #region Validate CheckIn
                    // Exactly one input row, with PROCESS_ID 1, describes the file being
                    // validated.
                    oRow = oInputs.Tables["INPUT_MAIN"].NewRow();
                    oRow["PROCESS_ID"] = 1;
                    oRow["FILE_ID"] = iFileID;
                    oRow["TEMP_FILE_URL"] = sTempFileURL;
                    oRow["FILE_COMPOSITION"] = iFileComposition;
                    oRow["ORIGINAL_F_NAME"] = sOriginalFName;
                    oRow["FILE_TYPE"] = sFileType;
                    oRow["IS_PUBLISHED"] = iIsPublished;
                    oInputs.Tables["INPUT_MAIN"].Rows.Add(oRow);
                    // A failed validation throws outside any try block in this method, so the
                    // exception reaches the caller.
                    if (oDoc.ValidateCheckIN(ref oInputs, ref sNucError) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        throw new Exception(sNucError);
                    }
                    #endregion Validate CheckIn
                    #endregion Validation Using Nucleus
                    sMessage = roDs.Tables[0].Rows[0]["COUT_BY"].ToString();
                    sCoutPath = roDs.Tables[0].Rows[0]["COUT_PATH"].ToString();
                    // COUT_BY was already checked as non-blank above, so in practice this branch
                    // runs only when a checkout path is recorded.
                    if (sMessage.Trim().Length <= 0 || sCoutPath.Trim().Length != 0)
                    {
                        // Compares the machine names without regard to case. When the file was
                        // checked out on another PC, the user must confirm, and the default button
                        // is No.
                        if (!SystemInformation.ComputerName.ToString().ToUpper().Equals(roDs.Tables[0].Rows[0]["COUT_MCID"].ToString().ToUpper()))
                        {
                            sMessage = "Selected file is checked out in a different PC, " +
                                       "(PC: " + roDs.Tables[0].Rows[0]["COUT_MCID"].ToString().ToUpper() + ") " +
                                       "\n\nAre you sure to continue with check in?";
                            if (System.Windows.Forms.MessageBox.Show(oTools.GetMessage(sMessage, 700058, true), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            {
                                // Declining sets the cancel message and exits with -1 before any
                                // data is changed.
                                rsErr = WMsg.MsgManager.GetMessage("M_5858");
                                goto FunEnd;
                            }
                        }
                    }
                    // If ORDER_ID is blank, TryParse sets iClientOrderID to 0 instead of leaving
                    // its initial -2.
                    int.TryParse(roDs.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iClientOrderID);

                    #endregion
                    // Precheck for worflow 
                    iDocStatus = System.Convert.ToInt32(roDs.Tables[0].Rows[0]["DOC_STATUS"].ToString());
                    #region Check in process
                    // This whole block only keeps the workflow's check-out duration up to date.
                    // Any exception in it is logged by the catch at its end, and the check-in
                    // continues.
                    try
                    {
                        #region Check for worflow if worflow update checkout duration.
                        int iRunId = 0;
                        int iTaskId = 0;
                        int iMinute = 0;
                        int iHour = 0;
                        int iCheckOutDuration = 0;
                        int iHourResult = 0;
                        int iCheckInMin = 0;
                        int iRoutingID = 0;
                        int iRoutingSubID = 0;
                        decimal iDuration = 0;
                        decimal iFinalMin = 0;
                        decimal iFinalDuration = 0;
                        string sCheckepOutUser = string.Empty;
                        string[] sSelect = new string[1];
                        DataSet dstempcheckoutactdur = new DataSet();
                        DataSet dsWBSTaskDetails = new DataSet();
                        if (roDs.Tables[0].Rows[0]["COUT_BY"].ToString() != null)
                        {
                            sCheckepOutUser = roDs.Tables[0].Rows[0]["COUT_BY"].ToString();
                        }
                        // Asks the database for the time since COUT_ON, split into whole hours and
                        // leftover minutes. For example, a file checked out 130 minutes ago gives
                        // newhour 2 and newmin 10. If no row comes back, both values stay 0.
                        sSelect[0] = " *,SELECT  datediff(mi,isnull(COUT_ON,getdate()),getdate())/60  as newhour,  datediff(mi,isnull(COUT_ON,getdate()),getdate())%60  as newmin FROM  DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID WHERE COUT_ON IS NOT NULL AND IDOC_ID= " + viDocID.ToString();
                        iFunRetVal = oTools.GetData(oTools.Native, sSelect, ref dstempcheckoutactdur, ref sCompleteError);
                        if (dstempcheckoutactdur != null && dstempcheckoutactdur.Tables.Count > 0 && dstempcheckoutactdur.Tables[0].Rows.Count > 0)
                        {
                            if (dstempcheckoutactdur.Tables[0].Rows[0]["newhour"].ToString() != null)
                            {
                                int.TryParse(dstempcheckoutactdur.Tables[0].Rows[0]["newhour"].ToString(), out iHour);
                            }
                            if (dstempcheckoutactdur.Tables[0].Rows[0]["newmin"].ToString() != null)
                            {
                                int.TryParse(dstempcheckoutactdur.Tables[0].Rows[0]["newmin"].ToString(), out iMinute);
                            }
                        }
                        Workflow.cWorkFlow ocWorkFlow = new Workflow.cWorkFlow(ref oTools);
                        // HasWorkFlow fills bHasFlow and may overwrite iDocStatus through its ref
                        // parameter.
                        iFunRetVal = ocWorkFlow.HasWorkFlow(viDocID, "DOC", ref bHasFlow, ref iDocStatus, ref rsErr);
                        if (bHasFlow == true)
                        {
                            // The flag filled here, held in bPublished, decides whether this
                            // user's open routing row gets its duration updated.
                            iFunRetVal = ocWorkFlow.CurrUsrInActStage(viDocID, "DOC", ref bPublished, ref rsErr);
                            iFunRetVal = ocWorkFlow.GetRunId(viDocID, "DOC", ref iRunId, ref sCompleteError);
                            if (bPublished == true)
                            {
                                // parsename splits the stored CHECK_OUT_DURATION at the dot. The
                                // part before it becomes oldhour and the part after it becomes
                                // oldmin. For example, "3.45" gives 3 hours and 45 minutes. The
                                // query reads the open (STATUS = 0) routing row in this run that
                                // was sent to the user who checked the file out.
                                sSelect[0] = " *,SELECT parsename(CHECK_OUT_DURATION,2) as oldhour,parsename(CHECK_OUT_DURATION,1) as oldmin,ROUTING_ID,ROUTING_SUB_ID FROM WF_RUN_ROUTING_HISTORY WHERE STATUS = 0  AND SENT_TO =  N'" + oTools.CompileSQL(sCheckepOutUser) + "' AND RUN_ID =" + iRunId.ToString();
                                iFunRetVal = oTools.GetData(oTools.Native, sSelect, ref dstempcheckoutactdur, ref sCompleteError);
                                // Reads only the first row. If the query returns no rows, the
                                // indexing throws and the surrounding catch logs it.
                                int.TryParse(dstempcheckoutactdur.Tables[0].Rows[0]["oldhour"].ToString(), out iCheckOutDuration);
                                int.TryParse(dstempcheckoutactdur.Tables[0].Rows[0]["oldmin"].ToString(), out iCheckInMin);
                                int.TryParse(dstempcheckoutactdur.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRoutingID);
                                int.TryParse(dstempcheckoutactdur.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString(), out iRoutingSubID);
                                // Adds the minutes and carries whole hours. For example, a stored
                                // 3.45 plus 2 h 10 min elapsed gives 55 minutes, a carry of 0 and
                                // 5 hours, so the final value is 5 + 55/100 = 5.55. With 30
                                // elapsed minutes instead, the total is 75 minutes, which carries
                                // 1 hour and leaves .15. The digits after the point are minutes,
                                // not a fraction of an hour.
                                iHourResult = (iMinute + iCheckInMin) / 60;
                                iCheckOutDuration = iCheckOutDuration + iHour + iHourResult;
                                iFinalMin = (decimal)((iMinute + iCheckInMin) % 60) / 100;
                                iFinalDuration = iCheckOutDuration + iFinalMin;
                                iFunRetVal = UpdateCheckOutDuration(iRunId, iRoutingID, iRoutingSubID, sCheckepOutUser, iFinalDuration, ref sCompleteError);
                            }
                        }
                        // When the document has no workflow of its own, the code looks for a WBS
                        // task linked to the document and uses that task's workflow instead.
                        if (bHasFlow == false)
                        {
                            sSelect[0] = "*, SELECT TASK_ID FROM WBS_OBJECTS WHERE OBJECT_ID = " + viDocID.ToString() + "AND OBJECT_TYPE = 0";
                            iFunRetVal = oTools.GetData(oTools.Native, sSelect, ref dsWBSTaskDetails, ref sCompleteError);
                            if (dsWBSTaskDetails != null && dsWBSTaskDetails.Tables.Count > 0 && dsWBSTaskDetails.Tables[0].Rows.Count > 0)
                            {
                                int.TryParse(dsWBSTaskDetails.Tables[0].Rows[0]["TASK_ID"].ToString(), out iTaskId);
                                // Gets the run id before HasWorkFlow is called for the task, and
                                // HasWorkFlow then overwrites bHasFlow and iDocStatus.
                                iFunRetVal = ocWorkFlow.GetRunId(iTaskId, "TSK", ref iRunId, ref sCompleteError);
                                iFunRetVal = ocWorkFlow.HasWorkFlow(iTaskId, "TSK", ref bHasFlow, ref iDocStatus, ref rsErr);
                                if (bHasFlow == true)
                                {
                                    // The same routing query and minute arithmetic as the
                                    // document-workflow branch, but keyed by the task's run.
                                    sSelect[0] = " *,SELECT parsename(CHECK_OUT_DURATION,2) as oldhour,parsename(CHECK_OUT_DURATION,1) as oldmin,ROUTING_ID,ROUTING_SUB_ID FROM WF_RUN_ROUTING_HISTORY WHERE STATUS = 0  AND SENT_TO =  N'" + oTools.CompileSQL(sCheckepOutUser) + "' AND RUN_ID =" + iRunId.ToString();
                                    iFunRetVal = oTools.GetData(oTools.Native, sSelect, ref dstempcheckoutactdur, ref sCompleteError);
                                    int.TryParse(dstempcheckoutactdur.Tables[0].Rows[0]["oldhour"].ToString(), out iCheckOutDuration);
                                    int.TryParse(dstempcheckoutactdur.Tables[0].Rows[0]["oldmin"].ToString(), out iCheckInMin);
                                    int.TryParse(dstempcheckoutactdur.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRoutingID);
                                    int.TryParse(dstempcheckoutactdur.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString(), out iRoutingSubID);
                                    iHourResult = (iMinute + iCheckInMin) / 60;
                                    iCheckOutDuration = iCheckOutDuration + iHour + iHourResult;
                                    iFinalMin = (decimal)((iMinute + iCheckInMin) % 60) / 100;
                                    iFinalDuration = iCheckOutDuration + iFinalMin;
                                    // Unlike the document branch, the active-stage test for the
                                    // task runs after the duration is computed. Only this test
                                    // decides whether the update is written.
                                    iFunRetVal = ocWorkFlow.CurrUsrInActStage(iTaskId, "TSK", ref bIsTaskBased, ref rsErr);
                                    if (bIsTaskBased == true)
                                    {
                                        iFunRetVal = UpdateCheckOutDuration(iRunId, iRoutingID, iRoutingSubID, sCheckepOutUser, iFinalDuration, ref sCompleteError);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // Logging is wrapped in its own try so that a failure while logging cannot
                        // escape the catch.
                        try
                        {
                            oTools.ErrorLog(err.ToString(), err.Message, " ", "DocumentTools", " Document");
                        }
                        catch { }
                    }
                    #endregion Check for workflow if workflow update checkout duration
                    // Exceptions from this point on set rsErr, are logged, and end the method with
                    // -1 through FunEnd.
                    try
                    {

                        // Stays -1 unless DOC_INFO.FETCH_MODE is 1. The value is passed unchanged
                        // to CheckInWindowHide.
                        int iPublishMode = -1;
                        try
                        {
                            DataSet oDsFetchMode = new DataSet();
                            string[] temp = new string[1];
                            temp[0] = "*, SELECT FETCH_MODE, FETCH_OPTION from DOC_INFO WHERE IDOC_ID = " + viDocID.ToString();
                            int iRetFun = oTools.GetData(oTools.Native, temp, ref oDsFetchMode, ref sCompleteError);
                            // A GetData result of -1 leaves iPublishMode at -1. A failed fetch is
                            // logged and does not stop the check-in.
                            if (iRetFun != -1)
                            {
                                if (oDsFetchMode != null && oDsFetchMode.Tables.Count > 0 && oDsFetchMode.Tables[0].Rows.Count > 0)
                                {
                                    if (oDsFetchMode.Tables[0].Rows[0] != null)
                                    {
                                        int mode = 0;
                                        int.TryParse(oDsFetchMode.Tables[0].Rows[0]["FETCH_MODE"].ToString(), out mode);
                                        if (mode == 1)
                                        {
                                            iPublishMode = 1;
                                        }

                                    }
                                }

                            }


                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                oTools.ErrorLog(ex.ToString(), ex.Message, " Checkin", "DocumentTools", " Document");

                            }
                            catch { }




                        }
                        // Copies the instance flag onto the helper before the check-in call. The
                        // helper is created with its parameterless constructor.
                        if (bFromAutoCadPlugin)
                        {
                            oUtilsDocumentTools.bFromAutoCadPlugin = true;
                        }
                        DataSet oDsAutoCadXrefTransfer = new DataSet();
                        // Collects the SPECTER_ID rows for the file before the check-in runs. They
                        // are used afterwards to delete signature records, and a failure here
                        // aborts the check-in with -1.
                        if (roDs != null && roDs.Tables.Count > 0 && roDs.Tables[0].Rows.Count > 0)
                        {
                            int iSpecterFileID = -1;
                            Utilities.DocumentTools oDocument = new Utilities.DocumentTools(ref oTools);
                            int.TryParse(roDs.Tables[0].Rows[0]["FILE_ID"].ToString(), out iSpecterFileID);
                            if (oDocument.GetSpecterIds(iSpecterFileID, ref oDsAutoCadXrefTransfer, ref rsErr) != 1) throw new ApplicationException(rsErr);
                        }
                        // Performs the check-in itself. Through its ref and out parameters it
                        // returns the source location, the updated document info in oDsXRefInfo
                        // and the replace-cancel flag.
                        oUtilsDocumentTools.CheckInWindowHide(ref oTools, ref roDs, viDocID, oDsXrefSet, oInputs, iClientOrderID, ref sSrcLocation, ref oDsXRefInfo, ref bReplaceCancelled, iPublishMode);
                        
                        // Clone copies only the table structure, and Merge then adds the rows. The
                        // result is a separate table, so later changes to the helper's table do
                        // not affect this copy.
                        oDtCheckinDetails = oUtilsDocumentTools.oDtCheckinDetails.Clone();
                        oDtCheckinDetails.Merge(oUtilsDocumentTools.oDtCheckinDetails);
                        // When the replace is cancelled, the method returns 1 directly and skips
                        // the local-file cleanup and the signature deletion below.
                        if (bReplaceCancelled)
                        {
                            bReplaceCancelled = true;
                            return iRetVal = 1;
                        }
                        // roDs now refers to the document info returned by the check-in, so the
                        // caller receives the post-check-in state. The checkout path is also
                        // replaced by the source location the helper reported.
                        roDs = null;
                        roDs = new DataSet();
                        sCoutPath = sSrcLocation;
                        roDs = oDsXRefInfo;
                        if (roDs != null && roDs.Tables.Count > 0 && roDs.Tables[0].Rows.Count > 0)
                        {
                            // A blank COUT_BY after the check-in means the checkout has been
                            // released. Only then is the local working copy considered for
                            // deletion.
                            if (roDs.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Equals(string.Empty))
                            {
                                #region Delete Local file;
                                //Local file delete Control by user configs
                                sSQL[0] = "*,SELECT LOCAL_FILE_DELETION FROM USER_MSTR WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                                // iFunRetVal is overwritten here, and later by FileDelete, and it
                                // is tested again at the signature cleanup below.
                                iFunRetVal = oTools.GetData(oTools.Native, sSQL, ref oDsUserDetails, ref sCompleteError);
                                if (oDsUserDetails != null && oDsUserDetails.Tables.Count > 0 && oDsUserDetails.Tables[0].Rows.Count > 0)
                                {
                                    otbUserDetails = oDsUserDetails.Tables[0].DefaultView.ToTable();
                                    if (otbUserDetails != null && otbUserDetails.Rows.Count > 0)
                                    {
                                        // Deletion needs LOCAL_FILE_DELETION set to 1 and a
                                        // non-empty path. A blank setting makes Convert.ToInt32
                                        // throw, and the catch below turns that into -1.
                                        if (Convert.ToInt32(otbUserDetails.Rows[0]["LOCAL_FILE_DELETION"].ToString()) == 1 && sCoutPath != "")
                                        {
                                            if (roDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString() != string.Empty)
                                            {


                                                bool bLinkExtns = false;


                                                // When the file's extension is enabled for linking,
                                                // deletion goes through FileDelete with the document
                                                // id and revision. The helper receives its own copy
                                                // of the check-in details.
                                                bLinkExtns = IsLinkingEnabled(System.IO.Path.GetExtension(roDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString()), -2);
                                                if (bLinkExtns)
                                                {
                                                    Utilities.DocumentTools objUtilDocTools = new Utilities.DocumentTools(ref oTools);
                                                    objUtilDocTools.oDtCheckinDetails = oDtCheckinDetails.Clone();
                                                    objUtilDocTools.oDtCheckinDetails.Merge(oDtCheckinDetails);
                                                    iFunRetVal = objUtilDocTools.FileDelete(Convert.ToInt32(roDs.Tables[0].Rows[0]["IDOC_ID"].ToString()), Convert.ToInt32(roDs.Tables[0].Rows[0]["INT_REV_NO"].ToString()), sCoutPath, ref sCompleteError);
                                                    // The user is warned only when FileDelete reports
                                                    // this exact message text. Other failures are not
                                                    // shown.
                                                    if (iFunRetVal == -1)
                                                    {
                                                        if (sCompleteError.Trim().Equals("Deletion failed as the file is open in the another application"))
                                                            MessageBox.Show("Failed to delete as the file is open in another application.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                    }
                                                }
                                                else
                                                {
                                                    // For a composite file whose path ends in .zip, the
                                                    // folder of the same name without the extension is
                                                    // deleted recursively. For example, a path ending in
                                                    // plan.zip removes the sibling folder plan, and the
                                                    // zip file itself is left in place.
                                                    if (Convert.ToInt32(roDs.Tables[0].Rows[0]["FILE_COMPOSITION"].ToString()) == 1 &&
                                                        sCoutPath.Substring(sCoutPath.Length - 4).ToUpper().Equals(".ZIP"))
                                                    {
                                                        if (System.IO.Directory.Exists(sCoutPath.Substring(0, sCoutPath.Length - 4)))
                                                            System.IO.Directory.Delete(sCoutPath.Substring(0, sCoutPath.Length - 4), true);
                                                    }
                                                    else
                                                    {
                                                        string sErrDesc = string.Empty;
                                                        // The plain file is deleted only when CanWrite
                                                        // confirms the path is writable. Otherwise it is
                                                        // left alone without a message.
                                                        if (oTools.CanWrite(sCoutPath, ref sErrDesc))
                                                        {
                                                            System.IO.File.Delete(sCoutPath);
                                                        }
                                                    }
                                                }
                                                #endregion Delete Local file;

                                            }
                                        }
                                    }
                                }

                            }

                        }

                        // iFunRetVal holds whatever the last call above returned, either the
                        // user-settings read, FileDelete or an earlier workflow call. So signature
                        // records are removed only when that value is 1.
                        if (iFunRetVal == 1)
                        {
                            if (oDsAutoCadXrefTransfer != null && oDsAutoCadXrefTransfer.Tables.Count > 0 && oDsAutoCadXrefTransfer.Tables[0].Rows.Count > 0)
                            {
                                Utilities.DocumentTools oUtilsDocumentToolsSignature = new Utilities.DocumentTools(ref oTools);
                                for (int i = 0; i < oDsAutoCadXrefTransfer.Tables[0].Rows.Count; i++)
                                {
                                    int iSpecterID = -1;
                                    int.TryParse(oDsAutoCadXrefTransfer.Tables[0].Rows[i]["SPECTER_ID"].ToString(), out iSpecterID);
                                    // Any row that fails stops the loop and throws. The catch then
                                    // returns -1, even though the check-in itself has already
                                    // completed.
                                    if (oUtilsDocumentToolsSignature.DeleteSignaturesSpectorFilebySpecterid(iSpecterID, ref rsErr) != 1) throw new ApplicationException(rsErr);
                                }
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        rsErr = err.Message;
                        try
                        {
                            oTools.ErrorLog(err.ToString(), err.Message, " Checkin", "DocumentTools", " Document");
                        }
                        catch { }
                        goto FunEnd;
                    }
                    // Reached only when the check-in path ran without an exception.
                    iRetVal = 1;
                    #endregion Check in process
                }
            }

        // A shared exit for the validation failures, the user cancel and caught errors. It clears
        // the status message and restores the cursor.
        FunEnd:
            oTools.Msg();
            Cursor.Current = Cursors.Default;
            return iRetVal;
        }

        /// <summary>
        /// Writes a new CHECK_OUT_DURATION value to one workflow routing row through the
        /// UPDATE_ROUTING_DETAILS operation. Returns 1 on success, and -1 with rsErr set on
        /// failure. Only an INVALID return code counts as failure, so any other code is treated as
        /// success.
        /// </summary>
        private int UpdateCheckOutDuration(int iRunId, int iRoutingId, int iRoutingSubId, string sCheckOutUser, decimal iDuration, ref string rsErr)
        {
            int iFunRetVal = -1;
            DataSet oWFInputs = new DataSet();
            string[] Params = null;
            int iProcessID = 0;
            try
            {
                Nucleus_GateWay.cWorkFlow oWorkflow = new Nucleus_GateWay.cWorkFlow(ref oTools);
                NucleusEnumerators.ReturnCode_Nucleus eFnRetVal = NucleusEnumerators.ReturnCode_Nucleus.INVALID;
                eFnRetVal = oWorkflow.GetSchema(NucleusEnumerators.WorkFlow.Operations.UPDATE_ROUTING_DETAILS, ref oWFInputs, ref Params);
                if (eFnRetVal == NucleusEnumerators.ReturnCode_Nucleus.INVALID)
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_5988"));
                }
                #region FormatInput
                // PROCESS_ID ties the main row to its routing-detail row. With one update per call
                // it is always 1.
                iProcessID += 1;
                DataRow oRow = oWFInputs.Tables["INPUT_MAIN"].NewRow();
                oRow["PROCESS_ID"] = iProcessID;
                oRow["RUN_ID"] = iRunId;
                oWFInputs.Tables["INPUT_MAIN"].Rows.Add(oRow);

                oRow = oWFInputs.Tables["INPUT_ROUTING_DETAILS"].NewRow();
                oRow["PROCESS_ID"] = iProcessID;
                oRow["ROUTING_ID"] = iRoutingId;
                oRow["ROUTING_SUB_ID"] = iRoutingSubId;
                // The routing-detail row names the column to change and its new value, such as
                // 5.55 for 5 hours 55 minutes.
                oRow["COLUMN_NAME"] = "CHECK_OUT_DURATION";
                oRow["VALUE"] = iDuration;
                oWFInputs.Tables["INPUT_ROUTING_DETAILS"].Rows.Add(oRow);
                #endregion FormatInput
                eFnRetVal = NucleusEnumerators.ReturnCode_Nucleus.INVALID;
                eFnRetVal = oWorkflow.WFProcess(NucleusEnumerators.WorkFlow.Operations.UPDATE_ROUTING_DETAILS, ref oWFInputs, ref Params);
                if (eFnRetVal == NucleusEnumerators.ReturnCode_Nucleus.INVALID)
                {
                    // On failure the error text is read from the _NUCLEUS_ERROR_MESSAGE_ column of
                    // the first INPUT_MAIN row that was sent.
                    rsErr = oWFInputs.Tables["INPUT_MAIN"].Rows[0]["_NUCLEUS_ERROR_MESSAGE_"].ToString();
                    throw new Exception("Failed to update check out duration." + rsErr);
                }
                iFunRetVal = 1;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
            }
            return iFunRetVal;
        }
        #endregion


        /// <summary>
        /// Adds the SOURCE_DATA and CREATION_DATA tables to oDsDocumentDetials and fills one row in
        /// each from the first row of oDsDoc. If oDsDoc is null or has no rows, nothing is added
        /// and the method still returns 1. If either table name already exists, Tables.Add throws
        /// and the method returns -1 with the message in rsErr.
        /// </summary>
        public int XDocCreation(DataSet oDsDoc, ref DataSet oDsDocumentDetials, ref string rsErr)
        {
            int iRetVal = -1;
            string[] sSQL = new string[2];
            DataSet oDsOutPut = new DataSet();
            DataSet oDsDocProperties = new DataSet();
            string sFileDest = string.Empty;
            DataSet oDsFieldData = new DataSet();
            try
            {
                if (oDsDoc != null && oDsDoc.Tables.Count > 0 && oDsDoc.Tables[0].Rows.Count > 0)
                {
                    DataTable sourceData, creationData;
                    DataRow oRowSourceFile = null;
                    sourceData = oDsDocumentDetials.Tables.Add("SOURCE_DATA");
                    sourceData.Columns.Add("IDOC_ID", typeof(int));
                    sourceData.Columns.Add("IORDER_ID", typeof(int));
                    sourceData.Columns.Add("IREV_NO", typeof(int));
                    sourceData.Columns.Add("SOURCE_FILE", typeof(string));
                    sourceData.Columns.Add("GENOKEY", typeof(int));
                    sourceData.Columns.Add("MODE", typeof(int));
                    sourceData.Columns.Add("REV_NO_VALUE", typeof(string));
                    sourceData.Columns.Add("IREV_ID", typeof(int));
                    sourceData.Columns.Add("SHEET_SIZE", typeof(string));
                    sourceData.Columns.Add("FILE_ID", typeof(int));

                    sourceData.Columns.Add("ORIGINAL_F_NAME", typeof(string));

                    creationData = oDsDocumentDetials.Tables.Add("CREATION_DATA");
                    creationData.Columns.Add("MAIN_IDOC_ID", typeof(int));
                    creationData.Columns.Add("MAIN_IREV_NO", typeof(int));
                    creationData.Columns.Add("MODE", typeof(int));

                    // AcceptChanges marks the new schema and rows as unchanged, so the tables
                    // carry no pending-change state.
                    oDsDocumentDetials.AcceptChanges();

                    oRowSourceFile = oDsDocumentDetials.Tables["SOURCE_DATA"].NewRow();
                    oRowSourceFile["IDOC_ID"] = Convert.ToInt32(oDsDoc.Tables[0].Rows[0]["IDOC_ID"].ToString());

                    // Blank source values fall back to defaults: -1 for the order, 0 for the
                    // revision and -1 for the genealogy key. FILE_ID and ORIGINAL_F_NAME are
                    // simply left as DBNull when blank.
                    if (oDsDoc.Tables[0].Rows[0]["ORDER_ID"].ToString() != string.Empty) oRowSourceFile["IORDER_ID"] = Convert.ToInt32(oDsDoc.Tables[0].Rows[0]["ORDER_ID"].ToString());
                    else oRowSourceFile["IORDER_ID"] = -1;
                    if (oDsDoc.Tables[0].Rows[0]["INT_REV_NO"].ToString() != string.Empty) oRowSourceFile["IREV_NO"] = Convert.ToInt32(oDsDoc.Tables[0].Rows[0]["INT_REV_NO"].ToString()); else oRowSourceFile["IREV_NO"] = 0;

                    if (oDsDoc.Tables[0].Rows[0]["FILE_ID"].ToString() != string.Empty) oRowSourceFile["FILE_ID"] = Convert.ToInt32(oDsDoc.Tables[0].Rows[0]["FILE_ID"].ToString());

                    if (oDsDoc.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString() != string.Empty) oRowSourceFile["ORIGINAL_F_NAME"] = oDsDoc.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();

                    if (oDsDoc.Tables[0].Rows[0]["SOURCE_LOCATION"].ToString() != string.Empty) oRowSourceFile["SOURCE_FILE"] = oDsDoc.Tables[0].Rows[0]["SOURCE_LOCATION"].ToString();
                    else oRowSourceFile["SOURCE_FILE"] = string.Empty;

                    if (oDsDoc.Tables[0].Rows[0]["GENO_KEY"].ToString() != string.Empty) oRowSourceFile["GENOKEY"] = Convert.ToInt32(oDsDoc.Tables[0].Rows[0]["GENO_KEY"].ToString());
                    else oRowSourceFile["GENOKEY"] = -1;
                    // REV_NO_VALUE and SHEET_SIZE are string columns, so the -1 assigned to them
                    // is stored as the text "-1".
                    oRowSourceFile["MODE"] = 0;
                    oRowSourceFile["REV_NO_VALUE"] = -1;
                    oRowSourceFile["IREV_ID"] = -1;
                    oRowSourceFile["SHEET_SIZE"] = -1;

                    oDsDocumentDetials.Tables["SOURCE_DATA"].Rows.Add(oRowSourceFile);

                    oDsDocumentDetials.AcceptChanges();

                    oRowSourceFile = null;
                    oRowSourceFile = oDsDocumentDetials.Tables["CREATION_DATA"].NewRow();
                    oRowSourceFile["MAIN_IDOC_ID"] = Convert.ToInt32(oDsDoc.Tables[0].Rows[0]["IDOC_ID"].ToString());
                    // Unlike the SOURCE_DATA row, this conversion has no blank check. A blank
                    // INT_REV_NO throws and makes the method return -1.
                    oRowSourceFile["MAIN_IREV_NO"] = Convert.ToInt32(oDsDoc.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                    oRowSourceFile["MODE"] = 0;

                    oDsDocumentDetials.Tables["CREATION_DATA"].Rows.Add(oRowSourceFile);
                    oDsDocumentDetials.AcceptChanges();
                }
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                goto FunEnd;

            }
            iRetVal = 1;
        FunEnd:
            oTools.Msg();
            Cursor.Current = Cursors.Default;
            return iRetVal;
        }

        #region Code for create Px and Ex relation

        /// <summary>
        /// Links one file as an xref child of a parent file. The parent FILE_ID comes from the
        /// first SOURCE_DATA row of oDsDocDetails, as XDocCreation builds it, and the child FILE_ID
        /// comes from the first row of oDsDocMain. If either input is empty, the method returns -1
        /// without setting ErrorOnFailure. Other failures are logged and return -1 with the
        /// message.
        /// </summary>
        public int Create_Ex_Relation(DataSet oDsChildern, DataSet oDsDocDetails, DataSet oDsDocMain, bool bClearXrefPath,ref string ErrorOnFailure)
        {
            string sSQL = string.Empty;

            ArrayList arSpWhereParam = new ArrayList();

            int iFunRetVal = -1;
            Nucleus_GateWay.cDocument oDocNuc;
            DataSet oDsXrefs = null;
            DataRow tmpRow = null;
            string sFailureMsg = string.Empty;
            int iParentID = -1;
            int iFileId = -1;
            int iOrderID = -1;
            string[] sSelect = new string[1];
            string sSrcLocation = string.Empty;
            DataSet oDsXRefInfo = new DataSet();

            try
            {
                // If the SOURCE_DATA table is missing, indexing it gives null, and the resulting
                // exception is caught and reported as a failure.
                if (oDsDocDetails != null && oDsDocDetails.Tables.Count > 0 && oDsDocDetails.Tables["SOURCE_DATA"].Rows.Count > 0)
                {


                    if (oDsDocMain != null && oDsDocMain.Tables.Count > 0 && oDsDocMain.Tables[0].Rows.Count > 0)
                    {
                        #region Add Ex File As Parent Child
                        oDocNuc = new Nucleus_GateWay.cDocument(ref oTools);
                        if (oDocNuc.GetSchemaAddXrefFiles(ref oDsXrefs, ref sFailureMsg) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                        {
                            throw new Exception(sFailureMsg);
                        }

                        int.TryParse(oDsDocMain.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileId);
                        int.TryParse(oDsDocDetails.Tables["SOURCE_DATA"].Rows[0]["FILE_ID"].ToString(), out iParentID);
                        // Looks up the child file's stored source location and order id, which go
                        // into the link request.
                        sSelect[0] = "*, SELECT FI.SOURCE_LOCATION, ORDER_ID FROM DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID WHERE DOC_INFO.FILE_ID = " + iFileId.ToString();
                        if (oTools.GetData(oTools.Native, sSelect, ref oDsXRefInfo, ref ErrorOnFailure) != -1)
                        {
                             if (oDsXRefInfo != null && oDsXRefInfo.Tables.Count > 0 && oDsXRefInfo.Tables[0].Rows.Count > 0)
                            {
                                 sSrcLocation  = oDsXRefInfo.Tables[0].Rows[0]["SOURCE_LOCATION"].ToString();
                                 int.TryParse(oDsXRefInfo.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderID);
                            }
                        else throw new Exception("Failed to get source location");
                        }
                        else throw new Exception (ErrorOnFailure);


                        // One INPUT_MAIN row, with PROCESS_ID 1, describes the whole link.
                        // RESET_XREF_PATH is 1 when bClearXrefPath is true and 0 otherwise.
                        tmpRow = oDsXrefs.Tables["INPUT_MAIN"].NewRow();
                        tmpRow["PROCESS_ID"] = 1;
                        tmpRow["FILE_ID"] = iFileId;
                        tmpRow["FILE_LOCATION"] = sSrcLocation;
                        tmpRow["PARENT_FILE_ID"] = iParentID;
                        tmpRow["ORDER_ID"] = iOrderID;
                        if (bClearXrefPath) tmpRow["RESET_XREF_PATH"] = 1;
                        else tmpRow["RESET_XREF_PATH"] = 0;
                        oDsXrefs.Tables["INPUT_MAIN"].Rows.Add(tmpRow);
                        oDsXrefs.AcceptChanges();

                        if (oDocNuc.AddXrefFiles(ref oDsXrefs, ref sFailureMsg) != NucleusEnumerators.ReturnCode_Nucleus.SUCCESS) throw new Exception(sFailureMsg);
                        #endregion Add Ex File As Parent Child

                    }
                    else
                    {
                        iFunRetVal = -1;
                        goto FunEnd;
                    }


                }
                else
                {
                    iFunRetVal = -1;
                    goto FunEnd;
                }
            }
            catch (Exception Ex)
            {

                ErrorOnFailure =  Ex.Message;
                iFunRetVal = -1;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                goto FunEnd;
            }
            iFunRetVal = 1;
        FunEnd:
            return iFunRetVal;
        }
        #endregion
        /// <summary>
        /// Check-in or check-out documents
        /// </summary>
        /// <param name="iDocID">DOC_INFO.IDOC_ID</param>
        /// <param name="roDs">DataSet containing document details</param>
        /// <param name="rsErr">Error Description</param>
        /// <returns>Function return value; 1:Ok, -1:Failed</returns>
        public int Check_In_Out(int iDocID, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                bool bDocExists = false;     // True of False
                DataSet oDsCheckOutDetails = new DataSet();  // Containing Check-out details
                DocumentTools oDocTools = new DocumentTools(ref oTools); // Create reference of DocumentTools 
                // Test if document exists
                if (oDocTools.IsDocumentExists(iDocID, ref bDocExists, ref rsErr) < 1) throw new Exception(rsErr);
                // If document not exists.
                if (!bDocExists) throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 700059, true));
                // Find out if document is checked-out.
                if (oDocTools.Get_DocumentCheckoutDetails(iDocID, ref oDsCheckOutDetails, ref rsErr) < 1) throw new Exception(rsErr);
                // GenoKey on the shared oTools is set only when exactly one checkout-details row
                // comes back.
                if (oDsCheckOutDetails.Tables.Count > 0)
                {
                    if (oDsCheckOutDetails.Tables[0].Rows.Count == 1)
                    {
                        oTools.GenoKey = Convert.ToInt32(oDsCheckOutDetails.Tables[0].Rows[0]["GENO_KEY"].ToString());
                    }
                }

                // The first row is read whether or not the row check above passed. A blank COUT_BY
                // means the document is free, so it is checked out. Otherwise it is checked in.
                if (oDsCheckOutDetails.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Equals(string.Empty))
                {
                    if (oDocTools.Checkout(iDocID, ref roDs, ref rsErr) < 1)
                    {
                        // A failed checkout with an empty rsErr returns -1 quietly, without
                        // logging.
                        if (rsErr.Length > 0)throw new Exception(rsErr);
                        return -1;
                    }
                }
                else
                {
                    // Any check-in result below 1 is logged here with the message Checkin left in
                    // rsErr.
                    if (oDocTools.Checkin(iDocID, ref roDs, ref rsErr) < 1)
                    {
                        throw new Exception(rsErr);
                    }
                }
                return 1;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "ValidateTransportStatus", "DocumentTools", " Document");
                }
                catch { }
                return -1;

            }

        }

        /// <summary>
        /// Opens the multiple check-in form as a modal dialog over the given document id list and
        /// returns once it closes. ErrorOnFailure is set only for exceptions raised while creating
        /// or showing the form, and only when their message is not blank.
        /// </summary>
        public void MultipleCheckIn(ref System.Collections.Generic.List<int> IDocList, ref string ErrorOnFailure)
        {
            DataSet piDsFormat = new DataSet();
            try
            {
                frmMultipleCheckIn frmform = new frmMultipleCheckIn(ref oTools, ref IDocList);
                frmform.StartPosition = FormStartPosition.CenterScreen;
                frmform.ShowDialog();
            }
            catch (Exception E)
            {
                if (!E.Message.Trim().Equals(string.Empty)) ErrorOnFailure = E.Message;
                try
                {
                    oTools.ErrorLog(E.ToString(), E.Message, " ", "DocumentTools.cs", " Document");
                }
                catch { }

            }
            finally
            {

            }
        }
    }


    #endregion
}
