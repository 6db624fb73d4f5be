/*
 * Routes Outlook mail and attachments, order-task documents and associated documents into the
 * document-adding forms, handing results back through ref parameters and class fields. The second
 * Add_InWBS overload stores the order and task in class fields, checks add permission and, when
 * bShowMailOptions is set, calls PromptMailChoice before opening frmAddDocument. PromptMailChoice
 * asks how a mail with attachments is added and sends choices 3 and 4 to
 * AddMailAttachmentAsSeperateDocs. That method builds a CORR_ID/PARENT_CORR_ID table for
 * frmBulkDocumentHandling and reads those class fields. Addin_Doc_Asso adds an associated document
 * from the first row of a dataset whose columns CreateDocAssoAddTemplate lays out.
 */
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Win32;
using WMsg;
using WSecurity;
using Shared;
using WBizLogics;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        /// <summary>
        /// Prepares frmBulkDocumentHandling to add a mail's attachments (choice 3), or the mail and
        /// its attachments (choice 4), as separate documents. It seeds the form with the target
        /// genealogy's defaults, then shows it according to bShowMailOptions and AccessMode. The
        /// built row table is added to oDsReference, which the caller reads afterwards, and the
        /// form receives oDsReference as ReferenceDataset. Returns 1 once the form is set up or
        /// shown, or -1 with the exception message in sErr.
        /// </summary>
        public int AddMailAttachmentAsSeperateDocs(Form objFrm, int iGeno_Key, int iSelectedChoice, DataSet oDsMail, ref DataSet oDsReference, CEnum.MultipleDocumentAccessMode AccessMode, ref string sErr)
        {
            int lRtn = -1;           
            DataTable dt = new DataTable();
            string[] sFunction = new string[1];
            DataSet DsDoc = new DataSet();
            string sMsg = string.Empty;
            DataSet ds = new DataSet();
            oTools.Msg("Initialising...");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            string sGenealogyString = string.Empty;
            string sExplExternalrevNo = string.Empty;
            int iExInternalrevNo = 0;
            int iExRevid = 0;
            int iExGenoType = 0;
            string sExWorkflowName = string.Empty;
            int iExwfteamId = 0;
            int iExaddAsReleased = 0;
            int iExStartWorkFlow = 0;
            int iExCorrespondence_Type = 0;
            int iReturnValue = -1;
            bool bIsempty = true;
            string sOrderDescription = string.Empty;
            DataSet formGroupDataset = new DataSet();
            List<string> sMailFileLst = new List<string>();
            frmBulkDocumentHandling oFrmBulkDocumentHandling = new frmBulkDocumentHandling(ref oTools);
            Shared.Enumerators.AddFileType addFileType = new Enumerators.AddFileType();
            string[] sFiles = null;
            string[] sAttachments = null;
            DataRow newrow;
            DataRow olddr;
            DataTable passOnData = new DataTable();
            try
            {
                // Reads one row of defaults for the target genealogy: its genealogy string,
                // revision series and revision numbers, correspondence and release flags,
                // start-workflow flag and workflow team. The two LEFT JOINs keep the row when no
                // revision series or workflow team is linked, leaving those columns empty.
                sFunction[0] = "*,SELECT TOP 1 GENEALOGY_STRING,GY.GENO_KEY,DLD.REVISION_SERIES_ID,RSDM.INTERNAL_REV_NO,RSDM.EXTERNAL_REV_NO  " +
                               ",DLD.GENO_CORRES,DLD.ADD_AS_RELEASED,DLD.CORRESPONDENCE_TYPE,DLD.START_WORKFLOW,DLD.ADD_AS_RELEASED,WF_TEAM_NAME,WM.WF_TEAM_ID " +
                               "FROM GENEALOGY GY  INNER JOIN DP_LEVEL_DOC DLD ON DLD.GENO_KEY = GY.GENO_KEY  LEFT JOIN REV_SERIES_DTL_MSTR RSDM ON RSDM.REV_SERIES_ID = DLD.REVISION_SERIES_ID " +
                               " LEFT JOIN  WF_TEAM_MST WM ON WM.WF_TEAM_ID=DLD.WORK_FLOW_TEAM_ID " +
                               "WHERE GY.GENO_KEY =" + iGeno_Key.ToString();
                lRtn = oTools.GetData(oTools.Native, sFunction, ref ds, ref sMsg);//SQL_OR_ORACLE, <=NATIVE
                // Any result other than -1 is read; if the query failed or found no row, every
                // default keeps its initial zero or empty value and the form is still set up.
                if (lRtn != -1)
                {
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        // int.TryParse writes 0 when a column is DBNull or not a number, so
                        // missing values reach the form as 0.
                        int.TryParse(ds.Tables[0].Rows[0]["REVISION_SERIES_ID"].ToString(), out iExRevid);
                        int.TryParse(ds.Tables[0].Rows[0]["INTERNAL_REV_NO"].ToString(), out iExInternalrevNo);
                        // Text columns are copied only when non-empty, so a DBNull value leaves
                        // the variable at string.Empty.
                        if (ds.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString() != string.Empty)
                        {
                            sExplExternalrevNo = ds.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                        }
                        if (ds.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString() != string.Empty)
                        {
                            sGenealogyString = ds.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();
                        }
                        int.TryParse(ds.Tables[0].Rows[0]["GENO_CORRES"].ToString(), out iExGenoType);
                        int.TryParse(ds.Tables[0].Rows[0]["ADD_AS_RELEASED"].ToString(), out iExaddAsReleased);
                        int.TryParse(ds.Tables[0].Rows[0]["START_WORKFLOW"].ToString(), out iExStartWorkFlow);
                        int.TryParse(ds.Tables[0].Rows[0]["CORRESPONDENCE_TYPE"].ToString(), out iExCorrespondence_Type);
                        if (ds.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString() != string.Empty)
                        {
                            sExWorkflowName = ds.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
                        }
                        int.TryParse(ds.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iExwfteamId);
                    }
                }

                // Choice 3 adds attachments only: every row of the attachments table becomes an
                // unparented passOnData row, and its path goes into sFiles in the same order.
                if (iSelectedChoice == 3)
                {
                    if (oDsMail != null)
                    {
                        if (oDsMail.Tables.Contains("Attachments"))
                        {
                            int iAttRowCount = oDsMail.Tables["ATTACHMENTS"].Rows.Count;
                            int iAttcnt = 0;
                            sFiles = new string[iAttRowCount];//No of Attachments                           

                            // passOnData is the exchange table with frmBulkDocumentHandling. Every
                            // row starts with DOC_ID, REV_NO and IS_ADDED at 0, and
                            // PromptMailChoice later looks for a row with IS_ADDED 1 and reads its
                            // DOC_ID.
                            passOnData.Columns.Add("CORR_ID");
                            passOnData.Columns.Add("DOC_ID");
                            passOnData.Columns.Add("IS_ADDED");
                            passOnData.Columns.Add("PARENT_CORR_ID");
                            passOnData.Columns.Add("FILE_PATH");
                            passOnData.Columns.Add("REV_NO");
                            passOnData.Columns.Add("IS_ATTACHMENT");

                            for (int mCnt = 0; mCnt < oDsMail.Tables["ATTACHMENTS"].Rows.Count; mCnt++)
                            {
                                newrow = passOnData.NewRow();
                                // CORR_ID and PARENT_CORR_ID of -1 mark attachments that are not
                                // tied to any mail row in this choice.
                                newrow["CORR_ID"] = -1;
                                newrow["DOC_ID"] = 0;
                                newrow["REV_NO"] = 0;
                                newrow["IS_ADDED"] = 0;
                                newrow["IS_ATTACHMENT"] = "0";
                                newrow["PARENT_CORR_ID"] = -1;
                                newrow["FILE_PATH"] = oDsMail.Tables["ATTACHMENTS"].Rows[mCnt]["ATTACHMENTFILEPATH"];
                                sFiles[iAttcnt] = oDsMail.Tables["ATTACHMENTS"].Rows[mCnt]["ATTACHMENTFILEPATH"].ToString();
                                iAttcnt++;
                                passOnData.Rows.Add(newrow);
                                passOnData.AcceptChanges();
                            }

                            // The table joins the caller's dataset, where PromptMailChoice reads
                            // it as docLst.Tables[0].
                            oDsReference.Tables.Add(passOnData);
                            oFrmBulkDocumentHandling.ReferenceDataset = oDsReference;
                        }
                    }
                }
                else if (iSelectedChoice ==4)
                {
                    // Choice 4 adds the mail itself plus its attachments: mail rows come first,
                    // keyed by MAILID, then one row per attachment linked back through
                    // PARENT_CORR_ID.
                    ArrayList alAttachment = new ArrayList();
                    int iMailRowCount = oDsMail.Tables["MAILDETAILS"].Rows.Count;
                    int iAttachmentRowCount = oDsMail.Tables["Attachments"].Rows.Count;
                    int iExistingCor = -1;
                    int iMailCnt = 0;
                    int iAttcnt = 0;
                    sFiles = null;
                    sAttachments = null;
                    // This sizing is provisional. Inside the block below, alAttachment always
                    // holds at least the mail paths, so sFiles is replaced by the combined list:
                    // mail paths first, then attachment paths. One mail with two attachments ends
                    // with three entries.
                    sFiles = new string[iMailRowCount];//No of Files
                    passOnData.Columns.Add("CORR_ID");
                    passOnData.Columns.Add("DOC_ID");
                    passOnData.Columns.Add("IS_ADDED");
                    passOnData.Columns.Add("PARENT_CORR_ID");
                    passOnData.Columns.Add("FILE_PATH");
                    passOnData.Columns.Add("REV_NO");
                    passOnData.Columns.Add("IS_ATTACHMENT");
                    // With no mail rows nothing is built, no table is added to oDsReference, and
                    // sFiles stays the zero-length array sized above.
                    if (oDsMail != null && oDsMail.Tables["MAILDETAILS"].Rows.Count > 0)
                    {
                        for (int mCnt = 0; mCnt < oDsMail.Tables["MAILDETAILS"].Rows.Count; mCnt++)
                        {
                            olddr = oDsMail.Tables["MAILDETAILS"].Rows[mCnt];
                            newrow = passOnData.NewRow();
                            // The mail's own MAILID becomes its CORR_ID, and attachment rows
                            // number themselves on from the last CORR_ID.
                            newrow["CORR_ID"] = olddr["MAILID"];
                            newrow["DOC_ID"] = 0;
                            newrow["REV_NO"] = 0;
                            newrow["IS_ADDED"] = 0;
                            newrow["PARENT_CORR_ID"] = -1;
                            newrow["IS_ATTACHMENT"] = "0";
                            newrow["FILE_PATH"] = olddr["MAILFILEPATH"];

                            alAttachment.Add(olddr["MAILFILEPATH"].ToString());
                            iMailCnt++;
                            passOnData.Rows.Add(newrow);
                            passOnData.AcceptChanges();

                        }

                        for (int AttCnt = 0; AttCnt < oDsMail.Tables["ATTACHMENTS"].Rows.Count; AttCnt++)
                        {
                            olddr = oDsMail.Tables["ATTACHMENTS"].Rows[AttCnt];
                            newrow = passOnData.NewRow();
                            //get the last inserted row from passOnData and get CORR_ID so that attachment CORR_ID has so
                            //one up attachment must be attached to parent mail
                            int.TryParse(passOnData.Rows[passOnData.Rows.Count - 1]["CORR_ID"].ToString(), out iExistingCor);
                            // Take one mail with MAILID 7, which gets a row with CORR_ID 7. The
                            // first attachment reads 7 from the last row and gets 8; the second
                            // reads 8 and gets 9. If the last CORR_ID does not parse, TryParse
                            // writes 0 and the new row gets 1.
                            newrow["CORR_ID"] = iExistingCor + 1;
                            newrow["DOC_ID"] = 0;
                            newrow["REV_NO"] = 0;
                            newrow["IS_ADDED"] = 0;
                            newrow["IS_ATTACHMENT"] = "0";
                            // The parent link comes from the attachment row's own MAILID column,
                            // so with MAILID 7 both attachments in the example above point at the
                            // mail row.
                            newrow["PARENT_CORR_ID"] = olddr["MAILID"];
                            newrow["FILE_PATH"] = olddr["ATTACHMENTFILEPATH"];
                            alAttachment.Add(olddr["ATTACHMENTFILEPATH"].ToString());
                            iAttcnt++;
                            passOnData.Rows.Add(newrow);
                            passOnData.AcceptChanges();
                        }
                        if (alAttachment.Count > 0)
                        {
                            sFiles = (alAttachment.ToArray(typeof(string)) as string[]);
                        }
                        oDsReference.Tables.Add(passOnData);
                        oFrmBulkDocumentHandling.ReferenceDataset = oDsReference;
                    }


                }

                // For the two order modes, the order number and description are fetched using the
                // class field iOrderId, which the second Add_InWBS overload sets before this path
                // is reached. The class field sOrderNo keeps its previous value unless the query
                // returns 1.
                if (AccessMode == CEnum.MultipleDocumentAccessMode.OUTLOOK_ORDER || AccessMode==CEnum.MultipleDocumentAccessMode.OUTLOOK_ORDER_REVDOC)
                {
                    if (iOrderId > 0)
                    {
                        sFunction[0] = "*, Select ORDER_NO,ORDER_SHORT_DESCRIPTION From ORDER_MASTER Where ORDER_ID = " + iOrderId.ToString();
                        lRtn = oTools.GetData(oTools.Native, sFunction, ref DsDoc, ref sMsg);//SQL_OR_ORACLE, <=NATIVE
                        if (lRtn == 1)
                        {                            
                            sOrderNo = Convert.ToString(DsDoc.Tables[0].Rows[0]["ORDER_NO"]);
                            sOrderDescription = Convert.ToString(DsDoc.Tables[0].Rows[0]["ORDER_SHORT_DESCRIPTION"]);
                        }
                    }

                }
                oFrmBulkDocumentHandling.OutlookMailData = oDsMail;
                oFrmBulkDocumentHandling.IsFromOutLook = true;
                oFrmBulkDocumentHandling.AccessMode = AccessMode;
                oFrmBulkDocumentHandling.WindowState = FormWindowState.Normal;
                
                oFrmBulkDocumentHandling.sGenealogyString = sGenealogyString;
                // A negative genealogy key is passed as 0, so -1 becomes 0; the same clamp is
                // applied in both ShowWindow calls below.
                oFrmBulkDocumentHandling.iExGenoKey = (iGeno_Key < 0 ? 0 : iGeno_Key);
                oFrmBulkDocumentHandling.iExInternalrevNo = iExInternalrevNo;
                oFrmBulkDocumentHandling.iExRevId = iExRevid;
                oFrmBulkDocumentHandling.sExplExternalRevNo = sExplExternalrevNo;
                oFrmBulkDocumentHandling.iExGeno_Type = iExGenoType;
                oFrmBulkDocumentHandling.iExAddasReleased = iExaddAsReleased;
                oFrmBulkDocumentHandling.iExStartWorkFlow = iExStartWorkFlow;
                oFrmBulkDocumentHandling.sExWorkflowname = sExWorkflowName;
                oFrmBulkDocumentHandling.iExWorkflowid = iExwfteamId;
                oFrmBulkDocumentHandling.iExMailDirection = iExCorrespondence_Type;

                // sAttachments stays null in both choices, so file paths reach the form only
                // through SFiles. DragDropOption carries the selected choice number.
                oFrmBulkDocumentHandling.SFiles = sFiles;
                oFrmBulkDocumentHandling.SAttachments = sAttachments;
                oFrmBulkDocumentHandling.EAddFileType = addFileType;
                oFrmBulkDocumentHandling.StartPosition = FormStartPosition.CenterScreen;
                oFrmBulkDocumentHandling.DragDropOption = iSelectedChoice;

                // Without mail options the form is shown at once. It is modal when the calling
                // form is named frmAddDocument. Otherwise it opens as a non-modal topmost child of
                // the caller's MDI parent, and this method returns before the user acts on it.
                if (!bShowMailOptions)
                {
                    if (objFrm.Name.Trim() == "frmAddDocument")
                    {
                        oFrmBulkDocumentHandling.ShowDialog();
                    }
                    else
                    {

                        UIOperations.Load(oFrmBulkDocumentHandling.Text, oFrmBulkDocumentHandling, ref bIsempty);
                        oFrmBulkDocumentHandling.MdiParent = objFrm.MdiParent;
                        oFrmBulkDocumentHandling.TopMost = true;
                        oFrmBulkDocumentHandling.Show();
                        oFrmBulkDocumentHandling.BringToFront();

                    }

                }
                else
                {
                    // With mail options, only OUTLOOK_CORRESPONDENCE and OUTLOOK_ORDER_REVDOC open
                    // the form, through ShowWindow with the order and task class fields and the
                    // genealogy defaults read above. Other modes prepare the form without showing
                    // it.
                    if (AccessMode == CEnum.MultipleDocumentAccessMode.OUTLOOK_CORRESPONDENCE)
                    {
                        oFrmBulkDocumentHandling.CorrespondenceOnly = -1;
                        iReturnValue = oFrmBulkDocumentHandling.ShowWindow(iOrderId, sOrderNo, sExplExternalrevNo, iExInternalrevNo, iExRevid, (iGeno_Key < 0 ? 0 : iGeno_Key), iTask_ID, iTask_RevNo, -1, ref sMsg);
                        // A result below 1 becomes an exception, so the catch returns -1 with
                        // ShowWindow's message in sErr.
                        if (iReturnValue < 1) throw new Exception(sMsg);
                    }
                    else if (AccessMode == CEnum.MultipleDocumentAccessMode.OUTLOOK_ORDER_REVDOC)
                    {
                        oFrmBulkDocumentHandling.CorrespondenceOnly = -1;
                        iReturnValue = oFrmBulkDocumentHandling.ShowWindow(iOrderId, sOrderNo, sExplExternalrevNo, iExInternalrevNo, iExRevid, (iGeno_Key < 0 ? 0 : iGeno_Key), iTask_ID, iTask_RevNo, -1, ref sMsg);
                        if (iReturnValue < 1) throw new Exception(sMsg);
                    }
                }


                lRtn = 1;                
            }
            catch (Exception exp)
            {
                sErr = exp.Message;
                lRtn = -1;                
            }

            return lRtn;
        }

        /// <summary>
        /// Opens frmAddDocument modally to add a document to an order task, after reading the
        /// order's ORDER_NO. The new document's ID is returned in riDocID, and the form's
        /// task-related flag and attempt count are copied into the class fields bAddTaskRelatedDoc
        /// and AddTaskRelatedDocAttemptCount. Returns 1 after the dialog closes, the order query's
        /// non-1 result unchanged, or -1 with the exception logged and its message in rsErr.
        /// </summary>
        public int Add_InWBS(int iTaskID, int viOrderID, ref int riDocID, DocumentTools.DocumentTaskRevsionData structDocumentTaskRevisionData, bool IsCorrespondence, int iPreventWF, ref string rsErr)
        {
            int lRtn = -1;
            string[] sFunction = new string[1];
            DataSet DsDoc = new DataSet();
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                sFunction[0] = "*, Select ORDER_NO From ORDER_MASTER Where ORDER_ID = " + viOrderID.ToString();
                lRtn = oTools.GetData(oTools.Native, sFunction, ref DsDoc, ref rsErr);//SQL_OR_ORACLE, <=NATIVE
                // When the query does not return 1 the form is skipped and control jumps to the
                // cleanup label, with rsErr holding what GetData reported.
                if (lRtn != 1) goto ErrHandler;
                else
                {
                    frmAddDocument oFrmAddDoc = new frmAddDocument(ref oTools);
                    oFrmAddDoc.OrderID = viOrderID;
                    oFrmAddDoc.IsTaskDocument = 1;
                    oFrmAddDoc.PreventWorkflow = iPreventWF;
                    oFrmAddDoc.Predefined_RevisionNumber = structDocumentTaskRevisionData.iPredefined_RevisionNo;
                    oFrmAddDoc.structDocumentTaskRevisionData = structDocumentTaskRevisionData;
                    oFrmAddDoc.OrderNo = DsDoc.Tables[0].Rows[0]["ORDER_NO"].ToString();
                    oFrmAddDoc.CalledForCorrespondence = (IsCorrespondence ? 1 : 0);
                    oFrmAddDoc.TaskID = iTaskID;
                    // ShowDialog blocks until the user closes the form, so DocumentID and the two
                    // task values read next are final; they are read before Dispose.
                    oFrmAddDoc.ShowDialog();                    
                    riDocID = oFrmAddDoc.DocumentID;
                    bAddTaskRelatedDoc = oFrmAddDoc.bAddTaskRelatedDoc;
                    AddTaskRelatedDocAttemptCount = oFrmAddDoc.AddTaskRelatedDocAttemptCount;
                    oFrmAddDoc.Dispose();                    
                    
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                // Logging failures are swallowed so that the original message stays in rsErr for
                // the caller.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                { }
                lRtn = -1;
                goto ErrHandler;
            }
            lRtn = 1;
        // Both the success and error paths pass here to clear the initialising status message and
        // restore the default cursor.
        ErrHandler:
            oTools.Msg();
            Cursor.Current = Cursors.Default;
            return lRtn;
        }

        /// <summary>
        /// Overload for task documents that also handles Outlook correspondence. It records the
        /// order and task in class fields, requires add permission on at least one genealogy and,
        /// with bShowMailOptions set, first lets PromptMailChoice route the mail. If the bulk form
        /// took the mail it returns 1 at once. Otherwise frmAddDocument opens with the
        /// correspondence dataset, group and parent mail IDs, mapping fields and chosen option, and
        /// riDocID, MailID and sGroupCaption are updated from the form.
        /// </summary>
        public int Add_InWBS(int iTaskID, int iTaskRevNo, int viOrderID, ref int riDocID, DocumentTools.DocumentTaskRevsionData structDocumentTaskRevisionData, bool IsCorrespondence,
             int iPreventWF, ref DataSet oDsCorDet, int iGroupCorMailId, int iParentCorMailId, ref string sGroupCaption, int iMailDirection, int iGenoKey, ref int MailID, 
             int iParentDoc_id, string sDocNo, ref string rsErr)
        {
            int lRtn = -1;
            string[] sFunction = new string[1];
            DataSet DsDoc = new DataSet();
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            // iChoice stays 2 when no prompt is shown, and it reaches the form as DragDropOption.
            int iChoice = 2; //2 = No
            string sMailSubject = string.Empty;
            string sChoiceErr = string.Empty;
            try
            {
                // iOrderId is stored before anything else because AddMailAttachmentAsSeperateDocs,
                // reached through PromptMailChoice, reads it to look up the order number.
                iOrderId = viOrderID;
                sFunction[0] = "*, Select ORDER_NO From ORDER_MASTER Where ORDER_ID = " + viOrderID.ToString();
                lRtn = oTools.GetData(oTools.Native, sFunction, ref DsDoc, ref rsErr);//SQL_OR_ORACLE, <=NATIVE
                if (lRtn != 1) goto ErrHandler;
                else
                {
                    // The permission check runs only after the order query returned 1; any other
                    // result is raised as an exception carrying its message.
                    lRtn = CheckCurrentUserHaveaddpermissionInanyOfGenealogy(oTools.LoginName, true, ref rsErr);
                    if (lRtn != 1) throw new Exception(rsErr);                   
                    

                    if (bShowMailOptions)
                    {
                        // iTask_ID and iTask_RevNo are set before the prompt because the bulk
                        // form's ShowWindow call reads them.
                        iTask_ID = iTaskID;
                        iTask_RevNo = iTaskRevNo;

                        // PromptMailChoice returns -1 on cancel or error and 1 when the bulk form
                        // handled the mail. It returns 0 when nothing was prompted or the user
                        // chose mail only or no. Only 0 falls through to frmAddDocument.
                        lRtn = PromptMailChoice(oDsCorDet, iGenoKey, ref iChoice, ref riDocID, ref MailID, CEnum.MultipleDocumentAccessMode.OUTLOOK_ORDER_REVDOC, ref sChoiceErr);

                        if (lRtn == -1)
                        {
                            throw new Exception(sChoiceErr);
                        }

                        if (lRtn == 1)
                        {
                            return lRtn;//Since this mail is added as correspondence, so return value 1
                        }
                    }

                    frmAddDocument oFrmAddDoc = new frmAddDocument(ref oTools);
                    oFrmAddDoc.OrderID = viOrderID;
                    oFrmAddDoc.IsTaskDocument = 1;
                    oFrmAddDoc.TaskRevNo = iTaskRevNo;
                    oFrmAddDoc.PreventWorkflow = iPreventWF;
                    oFrmAddDoc.Predefined_RevisionNumber = structDocumentTaskRevisionData.iPredefined_RevisionNo;
                    oFrmAddDoc.structDocumentTaskRevisionData = structDocumentTaskRevisionData;
                    oFrmAddDoc.OrderNo = DsDoc.Tables[0].Rows[0]["ORDER_NO"].ToString();
                    oFrmAddDoc.CalledForCorrespondence = (IsCorrespondence ? 1 : 0);
                    oFrmAddDoc.CalledForTask = 1;
                    oFrmAddDoc.oDsCorrespondence = oDsCorDet;
                    oFrmAddDoc.iParentCorMailId = iParentCorMailId;
                    oFrmAddDoc.iGroupCorMailId = iGroupCorMailId;
                    oFrmAddDoc.sGroupCaption = sGroupCaption;
                    oFrmAddDoc.ParentDocId = iParentDoc_id;
                    oFrmAddDoc.TaskID = iTaskID;
                    // Unlike the other settings, MapFields and LinkCorrespodence come from the
                    // class fields oDsCorrespMapDetails and iAddCorrespondence rather than from
                    // parameters.
                    oFrmAddDoc.MapFields = oDsCorrespMapDetails;
                    oFrmAddDoc.DocumentNumber = sDocNo;
                    oFrmAddDoc.MailDirection = iMailDirection;
                    oFrmAddDoc.DocGenKey = iGenoKey;
                    oFrmAddDoc.LinkCorrespodence = iAddCorrespondence;
                    oFrmAddDoc.DragDropOption = iChoice;
                    // After the modal form closes, MailID and sGroupCaption are written back
                    // through the ref parameters, replacing the values passed in.
                    oFrmAddDoc.ShowDialog();
                    riDocID = oFrmAddDoc.DocumentID;
                    bAddTaskRelatedDoc = oFrmAddDoc.bAddTaskRelatedDoc;
                    AddTaskRelatedDocAttemptCount = oFrmAddDoc.AddTaskRelatedDocAttemptCount;
                    MailID = oFrmAddDoc.MailID;
                    sGroupCaption= oFrmAddDoc.sGroupCaption;
                    oFrmAddDoc.Dispose();
                    

                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                { }
                lRtn = -1;
                goto ErrHandler;
            }
            lRtn = 1;
        ErrHandler:
            oTools.Msg();
            Cursor.Current = Cursors.Default;
            return lRtn;
        }
        /// <summary>
        /// Decides how a selected mail with attachment rows is added. It checks ADD security on a
        /// positive genealogy key. When PROMPT_MAIL_CHOICE is 1 it asks through
        /// frmPromptMailChoice, and choices 3 and 4 go to AddMailAttachmentAsSeperateDocs. When
        /// security fails and the mail is added whole, the Attachments table is stripped from
        /// oDsCorDet. Returns 0 without attachments or for choices 1 and 2, the bulk result for 3
        /// and 4, and -1 with sErr on cancel or error.
        /// </summary>
        public int PromptMailChoice(DataSet oDsCorDet, int iGenoKey, ref int iSelectedChoice, ref int riDocID, ref int iMailID, CEnum.MultipleDocumentAccessMode AccessMode, ref string sErr)
        {
            int iRtn = 0;
            string sBulkEnabled = string.Empty;
            DataRow[] drSelDoc;
            bool bSecurity1 = true;
            try
            {
                if (oDsCorDet != null && oDsCorDet.Tables.Count > 0 && oDsCorDet.Tables.Contains("Attachments") && oDsCorDet.Tables["Attachments"].Rows.Count > 0)
                {
                    if (oCsecurity == null)
                        oCsecurity = new WSecurity.CSecurity(ref oTools);
                    // bSecurity is a class field reset to true on each call, so a genealogy key of
                    // 0 or less skips the check and counts as allowed.
                    bSecurity = true;//default it to true
                    if (iGenoKey > 0)
                    {
                        bSecurity = oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.GENEALOGY, iGenoKey, oTools.LoginName, CSecurity.SecurityAccess.ADD, ref sErr);
                    }
                    oTools.GetFieldValue("PROMPT_MAIL_CHOICE", "CONFIG_DOC", "", ref sBulkEnabled,ref sErr);//SQL_OR_ORACLE, <=NATIVE

                    
                    // Only a value of exactly 1 after trimming shows the prompt; any other value
                    // leaves iSelectedChoice as the caller passed it.
                    if (sBulkEnabled.Trim().Equals("1"))
                    {                        
                        frmPromptMailChoice frmPromptMailChoice = new frmPromptMailChoice(ref oTools, bSecurity);
                        frmPromptMailChoice.BringToFront();
                        frmPromptMailChoice.ShowDialog(); 
                        
                        // The choice is copied before DialogResult is checked, so a cancelled
                        // dialog still overwrites iSelectedChoice.
                        iSelectedChoice = frmPromptMailChoice.iChoice;
                        if (frmPromptMailChoice.DialogResult == DialogResult.OK)
                        {
                            if (iSelectedChoice == 3 || iSelectedChoice ==4)
                            {
                                DataSet docLst = new DataSet();
                                DocumentTools documentTools = new DocumentTools(ref oTools);

                                // Choices 3 and 4 accept one mail only; more than one MailDetails
                                // row raises an exception, which the catch turns into -1 with that
                                // message in sErr.
                                if (oDsCorDet.Tables["MailDetails"].Rows.Count > 1)
                                {
                                    iRtn = -1;
                                    throw new System.Exception("Please select a single mail.");
                                }

                                // docLst starts empty and receives the CORR_ID table built by
                                // AddMailAttachmentAsSeperateDocs; the class field oFrmCalledFrom
                                // is passed as the calling form.
                                iRtn = this.AddMailAttachmentAsSeperateDocs(oFrmCalledFrom, iGenoKey, iSelectedChoice, oDsCorDet, ref docLst, AccessMode, ref sErr);
                                if (docLst != null && docLst.Tables.Count > 0 && docLst.Tables[0].Rows.Count > 0)
                                {
                                    // The columns were added without a type, so they hold strings
                                    // and the filter compares against quoted values. The first row
                                    // with CORR_ID 0 marked IS_ADDED 1 supplies the document ID.
                                    drSelDoc = docLst.Tables[0].Select("CORR_ID = '0' AND IS_ADDED = '1'");                                    
                                    if (drSelDoc.Length > 0)
                                    {
                                        int.TryParse(drSelDoc[0]["DOC_ID"].ToString(), out riDocID);
                                        iMailID = -1;//When DocID is there then MailID should be -1, so that calling form can identify
                                    }
                                }                               
                            }
                            // For mail only (1) or no (2), a failed security check marks the
                            // attachments for removal below.
                            if (iSelectedChoice == 2 || iSelectedChoice == 1)//"No" or "Mail only"
                            {
                                if (bSecurity == false)
                                    bSecurity1 = false;
                            }
                        }
                        else
                        {
                            //Operation was cancelled
                            iRtn = -1;                            
                            // Cancelling is reported as an error: the catch returns -1 with this
                            // message in sErr.
                            throw new System.Exception("Operation\u00A0cancelled by user.");
                        }
                        
                    }
                    else
                    {
                        // Without the prompt, the attachments are removed whenever the security
                        // check failed.
                        if (bSecurity == false)
                            bSecurity1 = false;
                    }

                    // The relation and the table's constraints are taken off first because a
                    // DataSet will not remove a table that still takes part in a relation.
                    // Removing the table leaves only the mail details for the caller to add.
                    if (bSecurity1 == false)
                    {
                        if (oDsCorDet.Relations.Count > 0 && oDsCorDet.Relations.Contains("Relation_Attachments"))
                            oDsCorDet.Relations.Remove("Relation_Attachments");
                
                        for (int i = 0; i < oDsCorDet.Tables["Attachments"].Constraints.Count; i++)
                        {
                            oDsCorDet.Tables["Attachments"].Constraints.Remove(oDsCorDet.Tables["Attachments"].Constraints[i]);
                        }

                        oDsCorDet.Tables.Remove("Attachments");
                    }
                }
                else
                    iRtn = 0;
            }
            catch (Exception exp)
            {
                iRtn = -1;
                sErr = exp.Message;
            }
            return iRtn;
        }

        /// <summary>
        /// Opens frmAdvancedSearch modally in search-and-select mode for adding documents,
        /// presetting it with the project and task values and the class field bIsWrench. When the
        /// form's coDs result is not null it replaces roDs; otherwise roDs keeps the caller's
        /// value. Returns 1 after the form closes, or -1 with the exception message in rsErr.
        /// </summary>
        public int Get_Documents(ref DataSet roDs, int iCallFromAddDoc, int ProjectID, string sProjectNo, int TaskID, ref string rsErr)
        {
            int lRtn = -1;
            frmAdvancedSearch oFrmAdvancedSearch;
            try
            {
                oFrmAdvancedSearch = new frmAdvancedSearch(ref oTools);
                oFrmAdvancedSearch.Height = 600;
                oFrmAdvancedSearch.Width = 900;
                oFrmAdvancedSearch.StartPosition = FormStartPosition.CenterScreen;
                oFrmAdvancedSearch.MaximizeBox = false;
                oFrmAdvancedSearch.MinimizeBox = false;
                oFrmAdvancedSearch.MDI_ChildMode = 1;
                oFrmAdvancedSearch.iCalledForSerachAndSelect = 1;//Called for search and select
                oFrmAdvancedSearch.iCallForAddDocument = 1;
                oFrmAdvancedSearch.bIsWrench = bIsWrench;
                if (ProjectID != 0)
                {
                    oFrmAdvancedSearch.iProjectId = ProjectID;
                    oFrmAdvancedSearch.sProjectNo = sProjectNo;
                    oFrmAdvancedSearch.iTaskID = TaskID;
                }
                else
                {
                    oFrmAdvancedSearch.iProjectId = 0;
                    oFrmAdvancedSearch.sProjectNo = sProjectNo;
                    oFrmAdvancedSearch.iTaskID = TaskID;
                }
                oFrmAdvancedSearch.FormBorderStyle = FormBorderStyle.FixedSingle;
                oFrmAdvancedSearch.ShowDialog();                
                if (oFrmAdvancedSearch.coDs != null)
                {
                    roDs = oFrmAdvancedSearch.coDs;                
                }
                oFrmAdvancedSearch.Dispose();                
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                goto ErrHandler;
            }
            //Set the return type
            lRtn = 1;
        ErrHandler:
            return lRtn;
        }


        /// <summary>
        /// Opens frmAddDocument to add a document associated with a parent described by the first
        /// row of oDsDocAsso. It checks add permission and reads the parent ID and number, an
        /// optional file path and the association type. For type 10 it marks the document as
        /// correspondence when that genealogy's GENO_CORRES is above 0. The new ID comes back in
        /// iDocID. Returns 1, or -1 with the exception logged and its message in sErr.
        /// </summary>
        public int Addin_Doc_Asso(DataSet oDsDocAsso, ref int iDocID, ref string sErr)
        {

            int lRtn = -1;
            string[] sFunction = new string[1];

            DataSet DsDoc = new DataSet();

            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;

            int iAssoType = 0;
            int iParentDoc_Id = 0;
            int iType = 0;
            int Revision_No = 0;
            int Vesion_No = 0;
            string parentDocNo = string.Empty;
            string FileWillAssociateWithNewDoc = string.Empty;
            bool bIsCorrespodence = false;

            try
            {
                // The cancelled flag is cleared first and set again near the end only when no
                // document was created, so callers can read it after any return.
                oTools.AddDocAssociationCancelled = false;
                lRtn = CheckCurrentUserHaveaddpermissionInanyOfGenealogy(oTools.LoginName, false, ref sErr);
                if (lRtn != 1) throw new Exception(sErr);

                if (oDsDocAsso != null && oDsDocAsso.Tables.Count > 0 && oDsDocAsso.Tables[0].Rows.Count > 0)
                {
                    // Convert.ToInt32 throws on an empty or non-numeric PARENT_DOC_ID, which the
                    // catch turns into -1; the template from CreateDocAssoAddTemplate types this
                    // column as string.
                    iParentDoc_Id = Convert.ToInt32(oDsDocAsso.Tables[0].Rows[0]["PARENT_DOC_ID"].ToString());
                    parentDocNo = oDsDocAsso.Tables[0].Rows[0]["PARENT_DOC_NO"].ToString();
                    // FILE_PATH is optional: the template does not define it, so it is read only
                    // when the caller added the column.
                    if (oDsDocAsso.Tables[0].Columns.Contains("FILE_PATH"))
                        FileWillAssociateWithNewDoc = oDsDocAsso.Tables[0].Rows[0]["FILE_PATH"].ToString().Trim();

                    int.TryParse(oDsDocAsso.Tables[0].Rows[0]["ASSOCATION_TYPE"].ToString(), out iType);
                    
                    if (iType == 10)
                    {
                        #region Log correspondence as from outlook
                        int iMainGenoKey = -1;
                        // If GENO_KEY does not parse, TryParse writes 0 and the lookup runs for
                        // key 0.
                        int.TryParse(oDsDocAsso.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iMainGenoKey);
                        DataSet docDetails = null;

                        sFunction[0] = "*,SELECT GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iMainGenoKey.ToString();
                        lRtn = oTools.GetData(oTools.Native, sFunction, ref docDetails, ref sErr);//SQL_OR_ORACLE, <=NATIVE

                        // A failed lookup does not stop the method; the document is simply not
                        // flagged as correspondence.
                        if (lRtn != -1)
                        {                           
                            if (docDetails != null && docDetails.Tables.Count > 0 && docDetails.Tables[0].Rows.Count > 0)
                            {
                                if (docDetails.Tables[0].Rows[0]["GENO_CORRES"] != null && docDetails.Tables[0].Rows[0]["GENO_CORRES"].ToString() != string.Empty)
                                {
                                    if (Convert.ToInt32(docDetails.Tables[0].Rows[0]["GENO_CORRES"].ToString()) > 0)
                                    {
                                        bIsCorrespodence = true;
                                    }
                                }
                            }                           

                        }
                        #endregion
                    }
                }
                // The whole association dataset goes to the form, iType is passed as
                // CalledForClientComments, and PromptToSend comes from a class field.
                frmAddDocument frmAddDocKNBF = new frmAddDocument(ref oTools, oDsDocAsso);
                frmAddDocKNBF.CalledForAddAssociatedDocuments = 1;                
                frmAddDocKNBF.CalledForClientComments = iType;
                frmAddDocKNBF.ParentDocNumber = parentDocNo;
                frmAddDocKNBF.PromptToSend = PromptToSend;
                if (iType == 10)
                {
                    if (bIsCorrespodence)
                    {
                        frmAddDocKNBF.CalledForCorrespondence = 1;
                    }
                }
                // A path is handed to the form only if the file exists, so a missing file leaves
                // FilePath unset.
                if (File.Exists(FileWillAssociateWithNewDoc))
                    frmAddDocKNBF.FilePath = FileWillAssociateWithNewDoc;

                frmAddDocKNBF.BringToFront();
                frmAddDocKNBF.ShowDialog();
                frmAddDocKNBF.Activate();
                frmAddDocKNBF.Focus();
                // DocumentID is read after the modal dialog returns; a value of 0 or less means
                // nothing was added.
                iDocID = frmAddDocKNBF.DocumentID;
                int iReload = -1;
                int iParentDocDocType = 0;
                int iParentDocRevisionNo = 0;
                int iParentDocVersionNo = 0;
                if (iDocID > 0)
                {
                    // When a document was added under a positive parent ID, the parent's
                    // INT_REV_NO (as REVISION_NO) and VERSION_NO are read. A query result other
                    // than 1 throws, so the method returns -1 even though the document was already
                    // added.
                    if (iParentDoc_Id > 0)
                    {
                        sFunction[0] = "*,SELECT INT_REV_NO as REVISION_NO,VERSION_NO FROM DOC_INFO WHERE IDOC_ID=" + iParentDoc_Id.ToString();
                        lRtn = oTools.GetData(oTools.Native, sFunction, ref DsDoc, ref sErr);//SQL_OR_ORACLE, <=NATIVE                        
                        if (lRtn != 1) throw new Exception(sErr);
                        if (DsDoc != null && DsDoc.Tables.Count > 0 && DsDoc.Tables[0].Rows.Count > 0)
                        {
                            if (oDsDocAsso != null && oDsDocAsso.Tables.Count > 0 && oDsDocAsso.Tables[0].Rows.Count > 0)
                            {
                                int.TryParse(oDsDocAsso.Tables[0].Rows[0]["ASSOCATION_TYPE"].ToString().Trim(), out iReload);
                                int.TryParse(DsDoc.Tables[0].Rows[0]["REVISION_NO"].ToString().Trim(), out Revision_No);
                                int.TryParse(DsDoc.Tables[0].Rows[0]["VERSION_NO"].ToString().Trim(), out Vesion_No);
                            }
                        }
                    }
                }
                frmAddDocKNBF.Dispose();                             
                // Any ID of 0 or less counts as a cancelled association.
                if (!(iDocID > 0))
                    oTools.AddDocAssociationCancelled = true;
                lRtn = 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                lRtn = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                { }
            }

            // Runs on both the success and error paths to clear the initialising message and reset
            // the cursor.
            this.oTools.Msg();
            Cursor.Current = Cursors.Default;
            return lRtn;
        }
        
        /// <summary>
        /// Gives oDsNew the association layout that Addin_Doc_Asso reads. When the dataset is null
        /// or has no tables, one table named TS_table0 with ten typed columns is added, creating
        /// the dataset first if needed. A dataset that already has a table is returned untouched,
        /// and no rows are ever added. Returns 1, or -1 with message M_5915 from MsgManager if
        /// building the schema throws.
        /// </summary>
        public int CreateDocAssoAddTemplate(ref DataSet oDsNew, ref string rsErr)
        {
            try
            {
                if (oDsNew == null || oDsNew.Tables.Count == 0)
                {
                    if (oDsNew == null)
                        oDsNew = new DataSet();
                    oDsNew.Tables.Add("TS_table0");
                    oDsNew.Tables[0].Columns.Add("GENO_KEY", typeof(int));
                    oDsNew.Tables[0].Columns.Add("ORDER_ID", typeof(int));
                    oDsNew.Tables[0].Columns.Add("ORDER_NO", typeof(string));
                    oDsNew.Tables[0].Columns.Add("ASSO_DOC_NO", typeof(string));
                    oDsNew.Tables[0].Columns.Add("ASSO_DOC_DESC", typeof(string));
                    oDsNew.Tables[0].Columns.Add("CLIENT_REF_NO", typeof(string));
                    oDsNew.Tables[0].Columns.Add("PARENT_DOC_ID", typeof(string));
                    oDsNew.Tables[0].Columns.Add("PARENT_DOC_NO", typeof(string));
                    oDsNew.Tables[0].Columns.Add("ATTACHMENT_COUNT", typeof(int));
                    oDsNew.Tables[0].Columns.Add("ASSOCATION_TYPE", typeof(int));
                }
                return 1;
            }
            catch
            {
                rsErr = MsgManager.GetMessage("M_5915");
                return -1;
            }
        }
    }
}
