/*
 * Runs the side-menu links, reference toolbar items and tab switches of the document details form,
 * and passes the real work to helper classes such as DocumentTools, cWorkFlow and cUtilities. Most
 * handlers follow one pattern: build a helper with the shared oTools, call a method that returns
 * an int status and fills a message by ref, and show that message when the status is not the
 * expected success value. Exceptions are shown to the user, or only written to the error log, and
 * the logging call sits in its own try so that it cannot throw out of an event handler. The
 * handlers share the form's fields: iDocID, iDocRevNo, iCalledForOldRev and the first row of
 * oDocDetails, which supplies FILE_ID, DOC_NO, GENO_KEY, DOC_TYPE and COUT_BY. Tab pages load
 * their content only when they are selected. Adding a reference refreshes the attachment views and
 * stores, per user, whether the confirmation message should appear again.
 */
#region "Namespaces Used"
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Resources;
using System.IO;

using Shared;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;

using WMsg;
using System.Collections.Generic;
using Workflow; using cWorkFlow = Workflow.cWorkFlow;

using Nucleus_GateWay;
using ReturnCode = Shared.NucleusEnumerators.ReturnCode_Nucleus;
using static Shared.NucleusEnumerators;
using System.Linq;
#endregion "Namespaces Used"
namespace Document
{
    using MS = Shared.NucleusEnumerators.Utilities.MessageSetting;
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        #region Padlist - Menu Events
        /// <summary>
        /// Opens the document through DocumentTools.DocumentOpenWith once three checks pass: the
        /// open-with right, a successful existence query, and the document actually existing. Each
        /// failed check shows its message and returns early, and the finally block still resets the
        /// status message and the cursor.
        /// </summary>
        private void nbiOpenWith_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            bool bIsDocExist = false;
            int ret = -1;
            String sErr = String.Empty;
            String sMsg = String.Empty;

            // The same status message is set here and again in finally, so it is written whether
            // the method returns early, throws or finishes.
            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            Cursor.Current = Cursors.WaitCursor;
            // Created before the try so that finally can release the reference on every path.
            DocumentTools oDocs = new DocumentTools(ref oTools);
            try
            {
                // A result of 0 or -1 stops with the text returned in sMsg; any other value goes
                // on to the existence check.
                if ((oDocs.CheckRightForOpenWith(iDocID, -1, -1, ref sMsg) == 0))
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else if ((oDocs.CheckRightForOpenWith(iDocID, -1, -1, ref sMsg) == -1))
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Two separate outcomes: ret reports whether the query itself worked (1), and
                // bIsDocExist reports whether the document is there. A failed query shows the
                // helper's message, while a missing document shows a stock message instead.
                ret = oDocs.IsDocumentExists(iDocID, ref bIsDocExist, ref sMsg);
                if (ret != 1)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else if (!bIsDocExist)
                {
                    MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1447"), 708017, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // When the form shows an older revision, that revision number is passed
                // explicitly; for the current revision -1 is passed.
                if (iCalledForOldRev) ret = oDocs.DocumentOpenWith(iDocID, iDocRevNo, -1, ref sMsg);
                else ret = oDocs.DocumentOpenWith(iDocID, -1, -1, ref sMsg);
                // Only 1 counts as success; any other result shows the helper's message.
                if (ret != 1)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

            }
            catch (Exception Ex)
            {
                // The exception text is shown first, then logged; a failure while logging is
                // swallowed.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "Document");
                }
                catch
                {
                }

            }
            finally
            {
                // The cursor goes back to the default here because finally runs after every return
                // in the try block.
                oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
                Cursor.Current = Cursors.Default;
                oDocs = null;
            }
        }
        /// <summary>
        /// The link handler only delegates, so SendMail holds the whole mail flow.
        /// </summary>
        private void nbiSendMail_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            SendMail();
        }
        /// <summary>
        /// Checks that the document exists, loads its details, empties the temporary mail folder,
        /// and then passes a copy of the first details table to SendDocMail. Failures are reported
        /// by message box and the finally block restores the cursor.
        /// </summary>
        private void SendMail()
        {
            bool bIsDocExist = false;
            int ret = -1;
            String sErr = "";
            DataSet oDS = new DataSet();
            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            Cursor.Current = Cursors.WaitCursor;
            DocumentTools oDocs = new DocumentTools(ref oTools);
            frmSearchContainer frmSeaEng = new frmSearchContainer(ref oTools);
            try
            {
                ret = oDocs.IsDocumentExists(iDocID, ref bIsDocExist, ref sErr);
                if (ret != 1)
                {
                    // A failed existence query is reported only when the helper returned some
                    // text; with an empty message the method returns silently.
                    if (sErr.Length > 0)
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else if (!bIsDocExist)
                {
                    MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1343"), 708017, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // To get document details
                ret = oDocs.Get_DocumentDetails(iDocID, ref oDS, ref sErr);

                // To delete directory if it already exists
                if (Directory.Exists(Path.GetTempPath() + "WRENCHTEMP\\MAILTEMP"))
                {
                    // The delete is recursive (true), so any files still inside the folder are
                    // removed with it before the mail is built.
                    Directory.Delete(Path.GetTempPath() + "WRENCHTEMP\\MAILTEMP", true);
                }

                // Whether mail is sent depends on this row check rather than on the code returned
                // by Get_DocumentDetails; with no rows the method ends without a message.
                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                {
                    // DefaultView.ToTable() produces a new table that holds the view's rows, so
                    // the mail helper gets a copy rather than the dataset's own table.
                    DataTable dt = oDS.Tables[0].DefaultView.ToTable();
                    ret = oDocs.SendDocMail(dt, ref sErr);
                    // Zero or a negative result counts as failure; any positive value counts as
                    // sent.
                    if (ret <= 0)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "Document");
                }
                catch
                {
                }

            }
            finally
            {
                oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Help is handled entirely by oTools.
        /// </summary>
        private void nbiHelp_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            oTools.ShowHelp_Event();
        }
        /// <summary>
        /// Requests a specter for the document. The disposition for the document's GENO_KEY must be
        /// set first. For the listed file extensions a client-side specter is tried; if that does
        /// not succeed, a PDF server request is queued for FILE_ID. If neither works, a failure
        /// message that includes sErr is shown.
        /// </summary>
        private void nbiCreateSpecter_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            Utilities.DocumentTools objUtilityDocs = null;
            AppLink.WrenchAutoCADLink AppLinkAC = new AppLink.WrenchAutoCADLink();
            Boolean s = false;
            int sr = 0;
            int iGenoKey = -1;
            int iDispoSFID = -1;
            // No local sErr is declared here, so this clears and uses the form's own sErr field.
            sErr = string.Empty;
            string sMsgText = string.Empty;
            string sDispositionName = string.Empty;

            try
            {
                objUtilityDocs = new Utilities.DocumentTools(ref oTools);
                // Reads the first details row directly; if oDocDetails has no row, the exception
                // goes to the catch, which only logs it.
                iGenoKey = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString());
                sDispositionName = oDocDetails.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();

                // Added checking for Specter file disposition
                sr = objUtilityDocs.Get_SpecterFileDisposition_Status(iGenoKey, ref iDispoSFID, ref sErr);
                // Any status other than 1 stops with the helper's message.
                if (sr != 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // A disposition id of 0 stops the request; the warning is built from two message
                // parts placed around the disposition name taken from GENEALOGY_STRING.
                if (iDispoSFID == 0)
                {
                    sMsgText = this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9101") + sDispositionName + WMsg.MsgManager.GetMessage("M_9102"), 708106, false);
                    MessageBox.Show(sMsgText, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                DataSet oData;

                string sFileExtension = string.Empty;
                string sFilename = string.Empty;
                int iFileVersion = -1;
                int iFileId = -1;

                // GetFileType fills the extension by ref; its return value is not checked. If the
                // extension stays empty, it matches none of the listed types and the PDF server
                // path below is used.
                objUtilityDocs.GetFileType(iDocID, ref iFileVersion, ref sFileExtension, ref sFilename, ref iFileId);

                // Fourteen extensions are accepted. Each is upper-cased and trimmed before
                // comparison, so ".docx " matches ".DOCX".
                if (sFileExtension.ToUpper().Trim().Equals(".DWG") || sFileExtension.ToUpper().Trim().Equals(".DOC") ||
                    sFileExtension.ToUpper().Trim().Equals(".DOCX") || sFileExtension.ToUpper().Trim().Equals(".XLS") ||
                    sFileExtension.ToUpper().Trim().Equals(".XLSX") || sFileExtension.ToUpper().Trim().Equals(".PPT") ||
                    sFileExtension.ToUpper().Trim().Equals(".PPTX") || sFileExtension.ToUpper().Trim().Equals(".VSD") ||
                    sFileExtension.ToUpper().Trim().Equals(".VSDX") || sFileExtension.ToUpper().Trim().Equals(".PDF") ||
                    sFileExtension.ToUpper().Trim().Equals(".TIF") || sFileExtension.ToUpper().Trim().Equals(".JPG") ||
                    sFileExtension.ToUpper().Trim().Equals(".GIF") || sFileExtension.ToUpper().Trim().Equals(".RTF"))
                {

                    // Three outcomes: 1 marks success and refreshes the associated documents; -1
                    // shows sErr and stops; any other value leaves s false, so the PDF server
                    // request below is tried.
                    sr = objUtilityDocs.CreateSpector_Client(iDocID, out oData, ref sErr);

                    if (sr == 1)
                    {
                        s = true;
                        ShowAssociatedDocuments();

                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3633"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    }

                    if (sr == -1)
                    {
                        MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }



                }
                // s is still false when the extension is not in the list or the client-side
                // creation returned neither 1 nor -1.
                if (!s)
                {
                    int iFileTypeId = -1;

                    if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0)
                    {
                        // int.TryParse sets iFileTypeId to 0 when FILE_ID cannot be parsed, so the
                        // request is then made with 0 and not -1.
                        int.TryParse(oDocDetails.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileTypeId);
                        sr = objUtilityDocs.CreatePDFServerRequest(iFileTypeId, iDocID, ref sErr);
                        // Any positive result counts as a queued request and shows the combined
                        // confirmation message.
                        if (sr > 0)
                        {
                            s = true;
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_8007") + WMsg.MsgManager.GetMessage("M_17198"),
                            this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        }
                    }
                    else
                        sErr = WMsg.MsgManager.GetMessage("M_5613");
                }

                // sErr here may hold text left by any earlier step, which is appended after the
                // generic failure text.
                if (!s)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2354") + ". " + sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }
            }
            catch (Exception Ex)
            {
                // Errors in this handler are only logged; the user sees no message.
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "nbiCreateSpecter_LinkClicked", this.Name, "Document");
                }
                catch
                {
                }
            }


        }
        /// <summary>
        /// Both reference menu items clear iSelectedTree to 0 and differ only in the
        /// ReferenceAddType they pass.
        /// </summary>
        private void tsmNewDoc_Click(object sender, EventArgs e)
        {
            iSelectedTree = 0;
            AddReferenceAndRefresh(DocumentTools.ReferenceAddType.New);
        }
        private void tsmExistingDoc_Click(object sender, EventArgs e)
        {
            iSelectedTree = 0;
            AddReferenceAndRefresh(DocumentTools.ReferenceAddType.Existing);
        }

        /// <summary>
        /// Adds a new or existing document as a reference to the latest revision. It requires that
        /// the selected revision row is the form's current revision and that the user holds
        /// PERFORM_WORKFLOW_ACTIONS. When AddReference reports that something was added, it
        /// refreshes attachments, may show a confirmation with a "don't show again" choice stored
        /// in the cache, reveals the reference and check-in/out buttons, and refills the associated
        /// documents. sFilePath defaults to empty.
        /// </summary>
        private void AddReferenceAndRefresh(DocumentTools.ReferenceAddType referenceAddType, String sFilePath = "")
        {

            int ret = -1;
            string sMsg = string.Empty;
            DocumentTools oDocs;
            DataSet oDs;
            int iAccess = 0;
            Nucleus_GateWay.cUtilities objCache = new Nucleus_GateWay.cUtilities(ref oTools);
            ReturnCode retCode = ReturnCode.Failed;
            Workflow.cWorkFlow objWorkFlow = new Workflow.cWorkFlow(ref oTools);
            int iDocId = -1;
            try
            {
                // iDocId holds the INT_REV_NO of the selected revision row, not a document id;
                // with no selection it stays -1.
                if (xtlDocRev.Selection.Count > 0)
                {
                    iDocId = oTools.ConvertToInt(xtlDocRev.Selection[0]["INT_REV_NO"].ToString());
                }
                // For example, selected INT_REV_NO 3 with iDocRevNo 3 passes, while selecting
                // revision 2, having no selection (-1), or viewing an old revision stops with the
                // message.
                if (iCalledForOldRev || !(iDocId == iDocRevNo))
                {
                    MessageBox.Show("Documents can be referred only to the latest revision.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                SecurityAccess nFlagAccess = 0;
                // The security object is created on first use and kept on the form for later
                // calls.
                if (oNucSecurity == null)
                    oNucSecurity = new cSecurity(ref oTools);
                retCode = oNucSecurity.CheckSecurity<Shared.NucleusEnumerators.Document.Security>(iDocID, Nucleus_Objects.DOC, Shared.NucleusEnumerators.Document.Security.PERFORM_WORKFLOW_ACTIONS, oTools.LoginName, ref nFlagAccess, ref sMsg);
                // Access is granted only when the check succeeds and returns non-zero flags; a
                // failed call counts as no access even if flags were set.
                if (retCode != ReturnCode.Success || nFlagAccess == 0)
                {
                    iAccess = 0;
                }
                else
                {
                    iAccess = 1;
                }

                if (iAccess != 1)
                {
                    MessageBox.Show("As per workflow settings, you are not allowed to add reference document in this workflow stage.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                oDs = new DataSet();
                // DOC_INFO has five columns, but the row supplies four values (document id,
                // selected revision, DOC_NO, file path), so GEO_KE stays null.
                oDs.Tables.Add("DOC_INFO");
                oDs.Tables["DOC_INFO"].Columns.Add("IDOC_ID", typeof(int));
                oDs.Tables["DOC_INFO"].Columns.Add("REVISION_NO", typeof(int));
                oDs.Tables["DOC_INFO"].Columns.Add("DOC_NO");
                oDs.Tables["DOC_INFO"].Columns.Add("FILE_PATH");
                oDs.Tables["DOC_INFO"].Columns.Add("GEO_KE");
                oDs.Tables["DOC_INFO"].Rows.Add(iDocID, iDocId, this.oDocDetails.Tables[0].Rows[0]["DOC_NO"].ToString(), sFilePath);

                oDocs = new DocumentTools(ref oTools);
                // IsRefAddOrRemoved is a form field that AddReference sets by ref; it is cleared
                // in finally so every call starts from false.
                ret = oDocs.AddReference(oDs, referenceAddType, ref IsRefAddOrRemoved, ref sMsg);
                // A result of 1 with the flag still false changes nothing on the form.
                if (ret != 1)
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else if (IsRefAddOrRemoved)
                {
                    ShowAttachments();

                    string sKeyValue = string.Empty;
                    int iCacheType = -1;
                    int iItemType = -1;
                    int iGetMessageType = -1;
                    String sGetMessCachVal = string.Empty;
                    DataSet oDsGetMessage = new DataSet();
                    iCacheType = 56;
                    iItemType = 1;
                    sKeyValue = "Document Details Add Reference";
                    // The cache entry for this user and key text holds the message setting as
                    // text; a failed lookup or an empty result counts as setting 0.
                    retCode = objCache.GetCacheDetails(ref oDsGetMessage, iCacheType, iItemType, sKeyValue, ref sMsg);

                    //Check for the cache 
                    if (retCode == ReturnCode.Success)
                    {
                        if (oDsGetMessage != null && oDsGetMessage.Tables.Count > 0 && oDsGetMessage.Tables[0].Rows.Count > 0)
                        {
                            sGetMessCachVal = oDsGetMessage.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
                            // Enum.Parse accepts the name or the numeric text of a MessageSetting
                            // member; any other value throws, and the outer catch only logs, so
                            // the button refresh below is skipped.
                            iGetMessageType = (int)Enum.Parse(typeof(MS), sGetMessCachVal);
                        }
                        else
                        {
                            iGetMessageType = 0;
                        }
                    }
                    else
                    {
                        iGetMessageType = 0;
                    }

                    // The dialog appears for settings 0 and 2, and when no setting was found (0);
                    // any other parsed value skips both the dialog and the cache write.
                    if (iGetMessageType == 0 || iGetMessageType == 2)
                    {
                        //Display the customized message
                        frmCustomMessageBox dlg = new frmCustomMessageBox(WMsg.MsgManager.GetMessage("M_3117").ToString(), oTools.ApplicationName.ToString());
                        dlg.ShowDialog();

                        // The dialog's check box decides the value written back: checked gives 1,
                        // and the row then stores MESSAGE_DISABLED; unchecked gives 0 and stores
                        // MESSAGE_ENABLED.
                        if (dlg.bDontShow)
                        {
                            iGetMessageType = 1;
                        }
                        if (!dlg.bDontShow)
                        {
                            iGetMessageType = 0;
                        }
                        //Open Cachedetails connection and insert/update the Cache        
                        DataSet dsInput = new DataSet();
                        DataRow drNewrow = null;

                        //Initializing dataset
                        if ((int)objCache.GetSchemaCreateCache(ref dsInput, ref sMsg) == (int)ReturnCode.Failed)
                            MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        //Assign values to dataset
                        drNewrow = dsInput.Tables["INPUT_MAIN"].NewRow();
                        drNewrow["PROCESS_ID"] = 1;  // 1 for client, 0 for Server
                        drNewrow["CACHE_TYPE"] = 56;  //default constant. Cache Type should be 56
                        drNewrow["CACHE_ITEM_TYPE"] = 1;  //User - 1
                        drNewrow["CACHE_ITEM_ID"] = "Document Details Add Reference";
                        if (iGetMessageType == 1)
                        {
                            drNewrow["CACHE_VALUE"] = MS.MESSAGE_DISABLED;
                        }
                        else
                        {
                            drNewrow["CACHE_VALUE"] = MS.MESSAGE_ENABLED;
                        }
                        dsInput.Tables["INPUT_MAIN"].Rows.Add(drNewrow);
                        // The single row is written back through CreateCache; a failure there is
                        // reported but does not stop the refresh below.
                        dsInput.AcceptChanges();

                        if (dsInput.Tables["INPUT_MAIN"].Rows.Count > 0)
                        {
                            if (objCache.CreateCache(ref dsInput, ref sMsg) != ReturnCode.Success)
                            {
                                MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1596"), 700027, true) + sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                    }

                    // After a reference is added, the reference buttons and the check-out and
                    // check-in buttons are made visible and enabled, and the associated document
                    // list is then reloaded.
                    tsbtnRDNew.Visible = true;
                    tsbtnRDExistingDoc.Visible = true;
                    tsbtnRDRemove.Visible = true;
                    tsbtnRDShowDetails.Visible = true;
                    tsbtnRDView.Visible = true;
                    tsbtnRDCopyout.Visible = true;
                    tsbtnsCheckOut.Visible = true;
                    tsbtnsCheckOut.Enabled = true;
                    tsbtnsCheckIn.Visible = true;
                    tsbtnsCheckIn.Enabled = true;
                    FillAssoDocDetails();
                }
            }

            catch (Exception Ex)
            {
                // Errors are only logged, with no message to the user.
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "AddReferenceAndRefresh", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                IsRefAddOrRemoved = false;
                oDs = null;
                oDocs = null;
            }
        }
        #endregion Padlist - Menu Events

        #region "Workflow Grid Events"

        /// <summary>
        /// Returns 1 on success, or -1 with the reason in rsErr. The document must have a task id
        /// and a workflow. Unless both caller flags are 1, it also loads the workflow details and
        /// the document's workspace data into oDsWorkSpaceWEIRoute, and copies that set to
        /// oDsWorkSpaceDetails when its first table has rows.
        /// </summary>
        private int ShowWorkflowLinkforWEI(ref string rsErr)
        {
            int retVal = -1;
            Boolean bHasWF = false, bIsStarted = false;
            int iWFStatus = 0;
            string sMsg = "";

            Utilities.WBSPublicTools oUtilities = new Utilities.WBSPublicTools(ref oTools);
            cWorkFlow objWrkFlowPublic = new cWorkFlow(ref oTools);
            try
            {
                int TaskID = -1;
                string errIngetTaskID = string.Empty;
                // Any result below 1 ends with the helper's error; TaskID itself is not used
                // further.
                if (oUtilities.Get_Task_ID(this.iDocID, Nucleus_Objects.DOC, ref TaskID, ref errIngetTaskID) < 1)
                {
                    rsErr = errIngetTaskID;
                    retVal = -1;
                    return retVal;
                }
                // Only bHasWF decides what happens next; retVal from this call is overwritten
                // later.
                retVal = objWrkFlowPublic.HasWorkFlowIsGuidedWorkflow(iDocID, "DOC", ref bHasWF, ref bIsStarted, ref iWFStatus, ref sMsg);
                if (bHasWF == false)
                {
                    rsErr = WMsg.MsgManager.GetMessage("M_4093");
                    retVal = -1;
                    return retVal;
                }

                //This is only need when document is not called from WorkSpace Document Grid.
                if (iCalledFromWS != 1 || iIsCalledByRoutedDocument != 1)
                {
                    // Load the Guided Workflow Grid
                    bool bLaunchSucc = false;
                    // The block runs unless both iCalledFromWS and iIsCalledByRoutedDocument equal
                    // 1; for example, a call from the workspace (1) that is not a routed document
                    // (0) still enters it.
                    List<string> lstDoc_ids = new List<string>();
                    lstDoc_ids.Add(Convert.ToString(iDocID));
                    // Only a positive result loads the workspace data; otherwise the block is
                    // skipped and the method still returns 1.
                    if (objWrkFlowPublic.GetWorkFlowDetails("DOC", ref lstDoc_ids, ref bLaunchSucc, ref sMsg) > 0)
                    {
                        DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                        // A failure is thrown so that the catch below logs it and turns it into -1
                        // with the message in rsErr.
                        if (oDocumentTools.GetDocumentWorkspaceData(this.iDocID, ref oDsWorkSpaceWEIRoute, ref sMsg) < 1)
                        {
                            throw (new Exception(sMsg));
                        }
                        if (oDsWorkSpaceWEIRoute != null)
                        {

                            if (oDsWorkSpaceWEIRoute.Tables.Count > 0)
                            {
                                if (oDsWorkSpaceWEIRoute.Tables[0].Rows.Count > 0)
                                {
                                    // oDsWorkSpaceDetails is replaced only when the fetched set
                                    // has at least one row in its first table; otherwise it keeps
                                    // its earlier value.
                                    oDsWorkSpaceDetails = oDsWorkSpaceWEIRoute;
                                }
                            }
                        }
                    }
                }
                retVal = 1;
            }
            catch (Exception Ex)
            {
                // Every exception becomes a -1 result, with its text passed back through rsErr
                // after logging.
                sMsg = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
                rsErr = sMsg;
                retVal = -1;
            }
            finally
            {
                objWrkFlowPublic = null;
                oUtilities = null;
            }

            return retVal;
        }
        #endregion "Workflow Grid Events"

        #region Events while Tab changed
        /// <summary>
        /// Loads each tab page's content when that page becomes selected; pages not listed do
        /// nothing. Errors are shown and logged, and the usage tab has its own catch.
        /// </summary>
        private void tcDoc_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (tcDoc.SelectedTab == tpAtt)
                {
                    // The attachment filter is reset to show all before the refresh; the revision
                    // tree is filled only while it has no nodes, through a delegate invoked
                    // synchronously on this thread.
                    cboATF.SelectedIndex = iADC_ShowAll;
                    ShowAttachments();
                    if (xtlDocRev.Nodes.Count == 0)
                    {
                        DocRev dr = new DocRev(FillRevLCS);
                        dr.Invoke();
                    }
                }
                else if (tcDoc.SelectedTab == tpVH)
                {
                    ShowOldVersions();
                }
                else if (tcDoc.SelectedTab == tpRH)
                {
                    ShowOldRevisions();
                }
                else if (tcDoc.SelectedTab == tpLH)
                {
                    // For an old revision the document id and revision are passed explicitly;
                    // otherwise the parameterless overload is used.
                    if (!iCalledForOldRev) ShowOldLCSRevisions();
                    if (iCalledForOldRev) ShowOldLCSRevisions(iDocID, iDocRevNo);
                }
                else if (tcDoc.SelectedTab == tbWF)
                {
                    // Once bWfLoaded is true, later selections of the workflow tab keep the
                    // content already shown.
                    if (bWfLoaded) return;
                    Load_WF();
                }
                else if (tcDoc.SelectedTab == tpDocUsageInformation)
                {
                    try
                    {
                        // Both branches build the usage form with the document id and revision and
                        // differ only in bIsCalledForOldRev; a new form is created each time the
                        // tab is selected.
                        if (iCalledForOldRev)
                        {
                            ofDUsage = new frmDocumentUsageInformation(iDocID, iDocRevNo, ref oTools);
                            ofDUsage.bIsCalledForOldRev = true;
                        }
                        else
                        {
                            ofDUsage = new frmDocumentUsageInformation(iDocID, iDocRevNo, ref oTools);
                            ofDUsage.bIsCalledForOldRev = false;
                        }

                        if (ofDUsage == null) ofDUsage = new frmDocumentUsageInformation(iDocID, ref oTools);
                        ofDUsage.iCalledFromTransmittal = this.iCalledFromTransmittal;
                        // With TopLevel false and Parent set to the tab page, the form is drawn
                        // inside the page and fills it.
                        ofDUsage.TopLevel = false;
                        ofDUsage.FormBorderStyle = FormBorderStyle.None;
                        ofDUsage.Parent = tpDocUsageInformation;
                        ofDUsage.Dock = DockStyle.Fill;
                        ofDUsage.BringToFront();
                        ofDUsage.Show();
                    }
                    catch (Exception Ex)
                    {
                        // Errors in the usage tab are caught here, so they are shown and logged
                        // without reaching the outer catch.
                        MessageBox.Show(Ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        try
                        {
                            oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "Document");
                        }
                        catch
                        {
                        }
                    }
                }
                else if (tcDoc.SelectedTab == tpCheckList)
                {
                    // A fresh checklist form is embedded each time the tab is selected.
                    LoadCheckList();
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Show Check List

        /// <summary>
        /// Embeds a checkpoint-update form for this document inside panelCheckList, filling the
        /// panel; the first constructor argument is 0 and the last is false. Errors are only
        /// logged.
        /// </summary>
        private void LoadCheckList()
        {
            try
            {
                CheckList.frmCheckPointUpdations objCheckPointUpdations = new CheckList.frmCheckPointUpdations(0, iDocID, ref oTools, false);
                objCheckPointUpdations.StartPosition = FormStartPosition.CenterScreen;
                objCheckPointUpdations.TopLevel = false;
                objCheckPointUpdations.FormBorderStyle = FormBorderStyle.None;
                objCheckPointUpdations.Parent = panelCheckList;
                objCheckPointUpdations.Dock = DockStyle.Fill;
                objCheckPointUpdations.BringToFront();
                objCheckPointUpdations.Show();
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "CheckList", "frmDocumentDetails", "Document");
                }
                catch
                {
                }
            }
        }

        #endregion
        /// <summary>
        /// Paints a node of the old-revisions tree light gray when its DOC_STATUS is 4 or its
        /// IS_ACCESSIBLE is 0. The loops over oDsOldRevisions only decide whether any row has a
        /// non-empty value in that column; the test itself reads the node being painted. For
        /// example, a node with DOC_STATUS "4" turns gray provided at least one dataset row has a
        /// non-empty DOC_STATUS.
        /// </summary>
        private void xtlOR_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
        {
            try
            {
                foreach (DataRow dr in oDsOldRevisions.Tables[0].Rows)
                {
                    if (dr["DOC_STATUS"].ToString() != "")
                    {
                        if (e.Node.GetValue("DOC_STATUS").ToString().Length > 0)
                        {
                            // Convert.ToInt32 throws on non-numeric text; for DOC_STATUS that
                            // reaches the outer catch, which shows a message box.
                            if (Convert.ToInt32(e.Node.GetValue("DOC_STATUS").ToString()) == 4)
                            {
                                e.Appearance.BackColor = Color.LightGray;
                            }
                        }
                    }
                }
                //IsAccessible check
                try
                {
                    // IS_ACCESSIBLE conversion errors are swallowed by the inner catch, so a bad
                    // value there leaves the node's color unchanged without any message.
                    for (int i = 0; i < oDsOldRevisions.Tables[0].Rows.Count; i++)
                    {
                        if (oDsOldRevisions.Tables[0].Rows[i]["IS_ACCESSIBLE"].ToString() != "")
                        {
                            if (e.Node.GetValue("IS_ACCESSIBLE").ToString().Length > 0)
                            {
                                if (Convert.ToInt32(e.Node.GetValue("IS_ACCESSIBLE").ToString()) == 0)
                                {
                                    e.Appearance.BackColor = Color.LightGray;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Forwards the document through DocumentTools.ForwardDocument; documents whose DOC_TYPE is
        /// 3 are refused with a warning before any call is made.
        /// </summary>
        private void nbiForward_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMsg = string.Empty;
            try
            {
                if (oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString()) == 3)
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_7773"), oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }
                DocumentTools objDoc = new DocumentTools(ref oTools);
                if (objDoc.ForwardDocument(iDocID, ref sMsg) != 1)
                {
                    // A failure with no message text is silent.
                    if (sMsg.Length > 0)
                    {
                        MessageBox.Show(sMsg.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
            }
            catch (Exception Ex)
            {
                // The error prefix is used with the exception text when there is some; otherwise a
                // stand-alone message is used.
                if (Ex.Message.Length > 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1310") + Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1309"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }
        }
            #region Other options

        private void nbiSignHistory_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // the log lists the signings on the document's specters
            DataSet oDsSpecters = new DataSet();
            // If the details row is missing or the specter lookup does not return 1, the list
            // stays empty and the dialog still opens, with an empty id array.
            string sMessage = string.Empty;
            List<string> lstSpecterIds = new List<string>();
            if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0
                && new Utilities.DocumentTools(ref oTools).GetSpecterIds(oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["FILE_ID"].ToString()), ref oDsSpecters, ref sMessage) == 1)
                foreach (DataRow oDr in oDsSpecters.Tables[0].Rows) lstSpecterIds.Add(oDr["SPECTER_ID"].ToString());
            // The using block disposes the dialog after ShowDialog returns.
            using (frmSignaturelogHistory oFrm = new frmSignaturelogHistory(ref oTools))
            {
                oFrm.DocumentId = iDocID;
                oFrm.sSPecterIDs = lstSpecterIds.ToArray();
                oFrm.ShowDialog();
            }
        }

        private void navBarItemExternallyReferencedDocuments_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMessage = string.Empty;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            // A message is shown only when the result is below 1 and the helper returned some
            // text.
            if (oDocTools.ShowLinkingDetails(iDocID, iDocRevNo, ref sMessage) < 1 && sMessage.Length > 0)
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Asks for the document's file to be replicated to the server the user is logged on to.
        /// </summary>
        private void navBarItemReplicationStatus_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMessage = string.Empty;
            int iFileID = -1;
            // With no details row, or a FILE_ID that fails to parse (TryParse gives 0), the id is
            // below 1 and the method returns silently.
            if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0)
                int.TryParse(oDocDetails.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileID);
            if (iFileID < 1) return;
            // The request targets the server the user logged on to; a failure shows a message only
            // when one was returned.
            if (oTools.RaiseReplicationRequest(iFileID, oTools.LogOnServerID, null, true, ref sMessage) < 1 && sMessage.Length > 0)
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Updates the document's title block and then reloads the document properties; any result
        /// other than Successful stops early and shows the message only if it is not blank.
        /// </summary>
        private void nbiUpdateTemplate_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMessage = string.Empty;
            bool bUpdated = true;
            try
            {
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                // bUpdated starts true and is passed by ref; the shown code does not read it
                // afterwards.
                if (oDocTools.UpdateTitleBlock(iDocID, ref bUpdated, ref sMessage, false) != (int)WBizLogics.Enumerators.ReturnCode.Successful)
                {
                    if (sMessage.Trim().Length > 0)
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                ShowDocumentProperties();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "nbiUpdateTemplate_LinkClicked", this.Name, " Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Creates a general transmittal for this document. It needs a details row and a document
        /// that is not checked out, and it reloads the properties only when the transmittal was
        /// sent.
        /// </summary>
        private void nbiGeneralTransmittal_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                if (oDocDetails == null || oDocDetails.Tables.Count == 0 || oDocDetails.Tables[0].Rows.Count == 0) return;
                // A non-blank COUT_BY marks the document as checked out, which blocks the
                // transmittal.
                if (oDocDetails.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Length > 0)
                {
                    MessageBox.Show("Cannot create a general transmittal for a checked out document", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                DataSet dsDocs = new DataSet();
                // Copy() is required because a DataTable that already belongs to oDocDetails
                // cannot be added to a second DataSet.
                dsDocs.Tables.Add(oDocDetails.Tables[0].Copy());
                // When an OBJECT_ID column already exists, its value is kept; only a newly added
                // column is filled with iDocID.
                if (!dsDocs.Tables[0].Columns.Contains("OBJECT_ID"))
                {
                    dsDocs.Tables[0].Columns.Add("OBJECT_ID", typeof(int));
                    dsDocs.Tables[0].Rows[0]["OBJECT_ID"] = iDocID;
                }
                bool bTransmittalSent = false;
                Utilities.TransmittalTools oTransmittalTools = new Utilities.TransmittalTools(ref oTools);
                oTransmittalTools.AddWSDocsToTransmittal(Shared.Enumerators.Transmittal.TransmittalCategory.General, dsDocs, ref bTransmittalSent, Shared.Enumerators.Transmittal.UICalledFrom.DocumentSearch);
                if (bTransmittalSent)
                    ShowDocumentProperties();
            }
            catch (Exception ex)
            {
                // Errors are only logged; the user sees no message.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "nbiGeneralTransmittal_LinkClicked", this.Name, "Document"); }
                catch { }
            }
        }

        private void nbiConfigure_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // The configure link reuses the custom view link's handler with the same arguments.
            lnkCustomView_Clicked(sender, e);
        }

        /// <summary>
        /// Stamps the document: the stamp setting of the document's level must allow it; the
        /// stamp is then put on through the signing path with the stamp flags.
        /// </summary>
        private void nbiAddStamp_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMessage = string.Empty;
            // A negative result stops before signing and shows the message if there is one; the
            // non-negative value is not used any further here.
            int iStamp = StampToBePutOn(ref sMessage);
            if (iStamp < 0)
            {
                if (sMessage.Length > 0)
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The same sender and event arguments are passed on to the signature handler.
            nbiAddSignature_LinkClicked(sender, e);
        }

        /// <summary>
        /// Sends this document to one of the user's personal folders, the way the workspace sends
        /// its selected rows.
        /// </summary>
        private void navBarSendPFolder_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sError = string.Empty;
            try
            {
                // SendToPersonalFolder reads ids from a GridView, so a one-row grid holding only
                // this document's OBJECT_ID is built; the using block disposes the grid
                // afterwards.
                using (DevExpress.XtraGrid.GridControl oGrid = new DevExpress.XtraGrid.GridControl())
                {
                    DevExpress.XtraGrid.Views.Grid.GridView oView = new DevExpress.XtraGrid.Views.Grid.GridView();
                    oGrid.MainView = oView;
                    DataTable oDt = new DataTable();
                    oDt.Columns.Add("OBJECT_ID", typeof(int));
                    oDt.Rows.Add(iDocID);
                    oGrid.DataSource = oDt;
                    // Row handle 0 is the single row added above, and the same index is passed to
                    // the helper.
                    oView.FocusedRowHandle = 0;
                    Utilities.DocumentTools DTools = new Utilities.DocumentTools(ref oTools);
                    // A false result with an empty message is silent; otherwise the message is
                    // thrown so that the catch logs it, and the user sees nothing.
                    if (!DTools.SendToPersonalFolder(oView, 0, "OBJECT_ID", ref sError) && sError.Length > 0) throw new Exception(sError);
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "navBarSendPFolder_LinkClicked", this.Name, "Document"); }
                catch { }
            }
        }

        #endregion
    }
}
