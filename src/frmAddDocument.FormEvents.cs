/*
 * Event handlers and helpers for the form that adds one or more documents. The user picks a
 * document class in the genealogy tree, picks a source (disk file or folder, mail file, existing
 * document or template), fills in the properties, and saves with OK, which keeps the form open, or
 * OK-Close. A save calls SaveDocumentDetails, stores the view used, and for task documents links
 * the new document to the task through the work breakdown gateway. Several fields carry state
 * between handlers: iDOC_GENO_Key, where -1 blocks saving; SelectedOption; bCanSetDefTemplate,
 * which locks the option boxes once false; and txtFN, which holds either a path or a gray
 * placeholder. On closing, a form opened with iCalledFromWS 0 is hidden rather than closed, and
 * the add-document event is raised when something was added.
 */
#region Using Directives

using System;
using System.IO;
using System.Web;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WSecurity;
using WBizLogics;
using Lassalle.Flow;
using Shared;

using DevExpress;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors;

using Nucleus_GateWay;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using static Shared.NucleusEnumerators;
using Workflow; using cWorkFlow = Workflow.cWorkFlow;
#endregion


namespace Document
{
    /// <summary>
    /// Project    : Document
    /// Class      : frmAddDocument
    /// 
    /// 
    /// Purpose    : Display Add Document form
    /// </summary>
    public partial class frmAddDocument : System.Windows.Forms.Form
    {
        #region Methods

        #region Public Methods

        /// <summary>
        /// Links the saved document iDocID to task iTaksID. It fetches an AddActions task schema,
        /// fills INPUT_MAIN with the task and INPUT_TASK_RELATED_ITEMS_CREATE with the link row,
        /// and calls ManageTask. On success it sets bAddTaskRelatedDoc. On failure it sets
        /// AddTaskRelatedDocAttemptCount to 1. Either flag stops both OK handlers from calling this
        /// again. Automatic task linking for the document then runs whatever the outcome, and a
        /// newly made link may send the task on through its workflow.
        /// </summary>
        private void Add_selected_object()
        {
            // Correspondence link mode leaves before any gateway call, so the finally block with
            // its message and cursor reset does not run.
            if (LinkCorrespodence == 1)
                return;
            if (iSelectedIndex < 0 && iSelectedIndex > 1)
                return;

            // oDS receives the auto-linking schema. sMessage is shared by the auto-linking calls
            // and SentTask.
            DataSet oDS = new DataSet();
            DataRow oDR = null;
            string sMessage = string.Empty;
            cWorkFlow workflow;
            NucleusEnumerators.Nucleus_Objects oNucleusObject;
            int iOperations;
            bool bNewTaskLink = false;
            // The catch stores the exception text here so that the finally block can show it after
            // oTools.Msg() has run.
            string sErrorMsg = string.Empty;
            try
            {

                if (iSelectedIndex == 0)
                    iOperations = 0;
                else if (iSelectedIndex == 1)
                    iOperations = 1;
                // oNucleusObject is set to 0 here and not changed afterwards, so the check before
                // the workflow step passes whenever a new link was made.
                oNucleusObject = 0;
                string sErr = string.Empty;
                DataSet oDsTask = null;
                DataRow drMain = null;
                // A single gateway object, built on the shared oTools, serves the schema request,
                // ManageTask and the auto-linking calls.
                Nucleus_GateWay.cWorkBreakdownStructure oWorkBreakdownStructure = new Nucleus_GateWay.cWorkBreakdownStructure(ref oTools);
                // A non-success schema request throws sErr. The catch logs it, and the finally
                // block shows it to the user.
                if (oWorkBreakdownStructure.GetSchema_Task(Task.Operations.AddActions, ref oDsTask, ref sErr) != ReturnCode_Nucleus.Success)
                {
                    throw new Exception(sErr);
                }
                // Both input rows carry PROCESS_ID 1. The main row names the task that receives
                // the link.
                drMain = oDsTask.Tables["INPUT_MAIN"].NewRow();
                drMain["PROCESS_ID"] = 1;
                drMain["TASK_ID"] = iTaksID;
                oDsTask.Tables["INPUT_MAIN"].Rows.Add(drMain);
                oDsTask.AcceptChanges();

                drMain = oDsTask.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].NewRow();
                drMain["PROCESS_ID"] = 1;
                // Index 0 makes a weighted link that carries iupdWeightage. Any other index makes
                // link type 1 with weightage 0. Example: with iSelectedIndex 1 the row gets
                // LINK_TYPE 1 and WEIGHTAGE 0.
                if (iSelectedIndex == 0)
                {
                    drMain["LINK_TYPE"] = 0; //TLR_WEIGHTAGE
                    drMain["WEIGHTAGE"] = iupdWeightage; //TLR_WEIGHTAGE
                }
                else
                {
                    drMain["LINK_TYPE"] = 1; //TLC
                    drMain["WEIGHTAGE"] = 0;
                }
                // The linked object is the document just saved, identified by iDocID, with
                // OBJECT_TYPE 0.
                drMain["OBJECT_ID"] = iDocID;
                drMain["OBJECT_TYPE"] = 0;
                oDsTask.Tables["INPUT_TASK_RELATED_ITEMS_CREATE"].Rows.Add(drMain);
                oDsTask.AcceptChanges();

                // When the link fails and the gateway returned no PROCESS_DETAILS rows, the plain
                // error text is shown. When detail rows are present, the user is asked whether to
                // open a help window that lists them.
                if (oWorkBreakdownStructure.ManageTask(Task.Operations.AddActions, ref oDsTask, ref sErr) != ReturnCode_Nucleus.Success)
                {
                    if (!(oDsTask.Tables.Contains("PROCESS_DETAILS")) || oDsTask.Tables["PROCESS_DETAILS"].Rows.Count == 0)
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                    {
                        if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_1031"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            cUtilities utility = new Nucleus_GateWay.cUtilities(ref oTools);
                            DataSet DS = new DataSet();
                            bool btnvis = false;
                            bool bCancelClicked = false;
                            // The help window gets oDsTask, which holds the process detail rows,
                            // and an empty second dataset.
                            utility.ShowHelpWindow(ref oDsTask, DS, WMsg.MsgManager.GetMessage("M_16815"), btnvis, ref bCancelClicked, true, true);
                        }
                    }
                    // Both OK handlers require an attempt count of 0, so this value prevents any
                    // further link attempt from this form instance.
                    AddTaskRelatedDocAttemptCount = 1;
                }
                else
                {
                    // bNewTaskLink opens the workflow step below. bAddTaskRelatedDoc stops the OK
                    // handlers from linking again.
                    bNewTaskLink = true;
                    bAddTaskRelatedDoc = true;
                }


                // Automatic task linking is keyed on the document id alone. It runs whether or not
                // the manual link succeeded. A failed schema request simply skips it, and the
                // result of AutoTaskLinking is not checked.
                if (oWorkBreakdownStructure.GetSchemaAutoTaskLinking(ref oDS, ref sMessage) == ReturnCode_Nucleus.Success)
                {
                    oDR = oDS.Tables["INPUT_MAIN"].NewRow();
                    oDR["PROCESS_ID"] = 1;
                    oDR["IDOC_ID"] = iDocID;
                    oDS.Tables["INPUT_MAIN"].Rows.Add(oDR);
                    oWorkBreakdownStructure.AutoTaskLinking(ref oDS, ref sMessage);
                }
                // Workflow step. When ValidateObjectWorkFlow returns 1 for the task object type
                // "TSK", the user is prompted with the consolidated send type. A prompt result of
                // 1 sends the task through oTools.oIShowObj.
                if (bNewTaskLink)
                {
                    if (oNucleusObject == 0)
                    {
                        string sWFlowMsg = string.Empty;
                        workflow = new cWorkFlow(ref oTools);
                        int iVal = workflow.ValidateObjectWorkFlow(iTaksID, "TSK", ref sWFlowMsg);
                        if (iVal == 1)
                        {
                            int iPrompt = workflow.Prompt("TSK", Shared.Enumerators.ObjectSendType.Consolidated);
                            if (iPrompt == 1)
                            {
                                IShowObjects oIShowOb;
                                oIShowOb = oTools.oIShowObj;
                                oIShowOb.SentTask(iTaksID, ref sMessage);

                            }
                        }
                    }
                }
            }
            catch (Exception E)
            {
                // A failure while logging is swallowed so that it cannot replace the original
                // error. The message is still shown in the finally block.
                sErrorMsg = E.Message;
                try
                {
                    oTools.ErrorLog(E.ToString(), E.Message, " ", this.Name, " WorkBreakdown");
                }
                catch
                {
                }
            }
            finally
            {
                // This runs after a success or any exception inside the try: it calls
                // oTools.Msg(), shows any stored error, and restores the default cursor.
                oTools.Msg();
                if (sErrorMsg.Length > 0)
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion
        #region Events Subscribed

        /// <summary>
        /// Processes btnOKClose_Click and Handles actions of Button and Menu Click event
        /// Event    : btnOKClose_Click
        /// 
        /// </summary>
        private void btnOKClose_Click(object sender, System.EventArgs e)
        {
            // Saves and closes. The steps run in order: check the class, check the CAD library for
            // DWG files, save, refresh the icons, set the dialog result, store the view, link to
            // the task, then close. A failed save keeps the form open.
            try
            {
                string strfileExtension = string.Empty;
                string strFileName = string.Empty;
                DataSet dsAddedDocs = new DataSet();

                string[] sStrSelectedSubjects = new string[1];
                string tempFileName = string.Empty;
                string[] workflowTeamDetails = new string[1];

                // OK-Close leaves bClearDocNo false. btnOK_Click sets it to true after a save so
                // that the next document starts from a cleared number.
                bClearDocNo = false;

                // A key of -1 means no leaf class is selected; GenealogyCheckparent sets -1 when
                // the chosen node has subclasses. Saving is refused with a warning.
                if (iDOC_GENO_Key == -1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2596"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The extension is taken from the name after illegal characters are removed.
                // Example: "plan.dwg" gives ".dwg", which upper-cases to ".DWG".
                tempFileName = oTools.RemoveIllegalCharacters_In_FileNames(txtFN.Text.Trim());
                strfileExtension = Path.GetExtension(tempFileName);
                // For a DWG file, when WW.Cad.dll is missing from the application folder, the user
                // is asked a question. No sets bCadLibNil to true and Yes sets it to false. For
                // any other file the flag keeps its earlier value.
                if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WW.Cad.dll"))
                    && (strfileExtension.ToUpper().Equals(".DWG")))
                {
                    if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_17401"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        bCadLibNil = true;
                    }
                    else
                    {
                        bCadLibNil = false;
                    }
                }

                #region Save Document File Properties
                // SaveDocumentDetails signals success with 1. Any other value goes to the failure
                // branch below.
                if (SaveDocumentDetails() == 1)
                {
                    oTools.DOC_OPERATION = "SUCCESS";

                    #region Load Files State Image and File Icon

                    // File icons are reloaded into imgImages32 only when the icon list exists and
                    // does not yet contain this extension. A failure here is logged, and the save
                    // still counts as done.
                    if ((oTools.objAListIcon != null && oTools.objAListIcon.Contains(strfileExtension.ToUpper()) == false))
                    {
                        try
                        {
                            oTools.LoadFilesIcons(imgImages32);
                        }
                        catch (Exception IconException)
                        {
                            try
                            {
                                oTools.ErrorLog(IconException.ToString(), IconException.Message, "AddDocToClose", this.Name, "Document");
                            }
                            catch
                            {
                            }
                        }
                    }
                    #endregion

                    // The dialog result is set before the view is stored and before the task link,
                    // so the caller sees OK even if those later steps fail.
                    this.DialogResult = DialogResult.OK;
                    SaveToCacheFile();
                    // The task link is attempted only when this form has neither made nor tried a
                    // link.
                    if (iTaskDocument == 1)
                    {
                        if (!bAddTaskRelatedDoc && AddTaskRelatedDocAttemptCount == 0)
                            Add_selected_object();
                    }
                    this.Close();
                }
                else
                {
                    //ObjectID Updation is Zero on Failure Case.
                    //Basically Objectid Updation is done while Adding Doc to Workflow.
                    // IN TOOLS THIS IS ADDED.because of this below restoring Was added
                    iDocID = 0;

                    // After a failed save the properties group is expanded so its fields can be
                    // seen, and the form height is recalculated to match.
                    if (xnbgDocumentProperties.Expanded == false)
                    {
                        xnbgDocumentProperties.Expanded = true;
                        AutoAdjustHegihtBasedOnExpandedandCollpsed();
                    }
                }
                #endregion
            }
            catch (Exception E)
            {
                // Errors here are only logged. No message is shown.
                oTools.ErrorLog(E.ToString(), E.Message, "btnOKClose_Click", this.Name, "Document");
            }
            finally
            {
            }
        }


        /// <summary>
        /// Handles actions of Button Click event
        /// Event    : OK_Button_Close
        /// 
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            // Cancels the form. If the chosen file is the current global xref main file, that name
            // and the global xref table are cleared. iDocID is reset to 0, and the form is then
            // hidden or closed.
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            try
            {
                // Only the file-name part of txtFN is compared against the stored xref main file
                // name.
                if (Path.GetFileName(txtFN.Text.Trim()) == Shared.Tools.sXrefMainFile)
                {
                    Shared.Tools.sXrefMainFile = string.Empty;
                    oDocumentTools.ClearGlobalXrefTable();
                }
                iDocID = 0;
                // A form opened with iCalledFromWS 0 is hidden so that the same instance can be
                // shown again. Otherwise it is closed.
                if (iCalledFromWS == 0)
                {
                    this.Hide();                   
                }
                else
                {
                    this.Close();                    

                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Handles btnHelp_Click
        /// Event    : btnHelp_Click
        /// 
        /// 
        /// </summary>
        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Help is routed to the message center through oTools.ShowHelp_Event.
                PopulateMessageCenter();
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "btnHelp_Click", this.Name, "Document");
                }
                catch
                {
                }
            }
        }
        private void btnSelectFile_Click(object sender, System.EventArgs e)
        {
            DocumentTemplateFile();
        }

        /// <summary>
        /// Handles the Browse button. It first reads the order from the ORDER_ID property of the
        /// current view, then dispatches on SelectedOption to the template dialog, the local file
        /// or folder picker, or the document search. Last, it enables Preview and Clear when txtFN
        /// holds something other than a placeholder.
        /// </summary>
        private void DocumentTemplateFile()
        {
            String strRetFileName = String.Empty;
            DataRow[] oRowsLen = null;

            try
            {
                // Example filter: with iPropertyViewValue 5 and iViewType 2 it reads
                // "FIELD_NAME='ORDER_ID' AND VIEW_ID=5 AND VIEW_TYPE=2". The first matching row
                // supplies the internal order id and the displayed order number. An unparsable id
                // leaves iORDERID at 0.
                oRowsLen = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_ID' AND VIEW_ID=" + iPropertyViewValue.ToString() +
                    " AND VIEW_TYPE=" + iViewType.ToString());

                if (oRowsLen != null && oRowsLen.Length != 0)
                {
                    int.TryParse(oRowsLen[0]["DEFAULT_VALUE_INTERNAL"].ToString(), out iORDERID);
                    sOrderNum = oRowsLen[0]["DEFAULT_VALUE"].ToString();
                }

                // Preview stays disabled until the check at the end confirms a real selection.
                btnFDPreview.Enabled = false;
                if (SelectedOption == FileOptions.WrenchTemplates)
                {

                    // The previous template id is kept so that a change of template can be
                    // detected after the dialog closes.
                    int iOldTemplateID = iSelectedTemplateID;

                    txtFN.Text = string.Empty;
                    frmDocumentTemplates frmSelectTemplate = new frmDocumentTemplates(ref this.oTools);
                    // With no positive order the dialog gets ProjectID 0 and no number. Otherwise
                    // it gets both the order id and the order number.
                    if (iORDERID < 1)
                        frmSelectTemplate.ProjectID = 0;
                    else
                    {
                        frmSelectTemplate.ProjectID = iORDERID;
                        frmSelectTemplate.ProjectNo = sOrderNum;
                    }
                    frmSelectTemplate.GenoKey = iDOC_GENO_Key;
                    frmSelectTemplate.SelectedTemplate = oLinkCreationData.FullFileName;
                    frmSelectTemplate.SelectedTemplateRow = oDrSelectedTemplateInfo;

                    frmSelectTemplate.ShowDialog();

                    // An empty SelectedTemplate means the dialog returned nothing. The previously
                    // kept template row and ids then stay, and txtFN is refilled from that row's
                    // TEMPLATE_NAME, or from the gray placeholder when there is no row.
                    sSelectedTemplateName = string.Empty;
                    if (frmSelectTemplate.SelectedTemplate.Length > 0)
                    {
                        sSelectedTemplateName = frmSelectTemplate.SelectedTemplate;
                        txtFN.Text = frmSelectTemplate.SelectedTemplate;
                        iSelectedTemplateLogic = frmSelectTemplate.SelectedFileNameLogic;
                        iSelectedTemplateID = frmSelectTemplate.SelectedTemplateID;
                        oDrSelectedTemplateInfo = frmSelectTemplate.SelectedTemplateRow;
                    }
                    if (txtFN.Text.Length == 0)
                    {
                        if (oDrSelectedTemplateInfo != null && oDrSelectedTemplateInfo.Table.Rows.Count > 0)
                        {
                            try
                            {
                                if (oDrSelectedTemplateInfo.Table.Columns.Contains("TEMPLATE_NAME"))
                                {
                                    txtFN.Text = oDrSelectedTemplateInfo["TEMPLATE_NAME"].ToString();
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            txtFN.Text = "Browse Wrench Template";
                            txtFN.ForeColor = SystemColors.GrayText;
                        }
                    }

                    // Choosing a different, valid template locks all five option boxes. From then
                    // on FileOptionClicked forces the current option back, and the option and
                    // default-template handlers return early.
                    if (iOldTemplateID != iSelectedTemplateID && iSelectedTemplateID > -1)
                    {
                        bCanSetDefTemplate = false;
                        EnableDisableOptions(bCanSetDefTemplate);
                    }
                }
                else if (SelectedOption == FileOptions.Selectfileorfolder || SelectedOption == FileOptions.OutlooksMails)
                {
                    SelectFolderORFileFromLocal();
                }
                else if (SelectedOption == FileOptions.WrenchDocuments)
                {
                    AddWrenchDocument();
                }

                // The placeholders are compared in several casings. Any other non-empty text
                // counts as a selection. Preview is offered only for document object type 0, and
                // Clear is offered only outside link creation mode.
                if (txtFN.Text.Length > 0 && txtFN.Text != "Drag and Drop file / folder here" && txtFN.Text != "Browse wrench document"
                    && txtFN.Text != "Browse Wrench Document" && txtFN.Text != "Browse Wrench Template" && txtFN.Text != "Browse wrench Document" && txtFN.Text != "Browse wrench Template")
                {
                    if (iDocObjectType == 0)
                        btnFDPreview.Enabled = true;
                    if (!IsLinkCreationMode)
                        btnFileClear.Enabled = true;
                }
                else
                {
                    btnFDPreview.Enabled = false;
                    btnFileClear.Enabled = false;
                }
            }
            catch (Exception E)
            {
                try
                {
                    oTools.ErrorLog(E.ToString(), E.Message, "btnSelectFile_Click ", "frmAddDocument", " Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Handles btnFDPreview_Click
        /// Event    : btnFDPreview_Click
        /// 
        /// 
        /// </summary>
        private void btnFDPreview_Click(object sender, System.EventArgs e)
        {
            // Preview dispatches on SelectedOption in the same way as Browse: mapped template,
            // local file (for file, folder or mail) or existing document.
            try
            {
                if (SelectedOption == FileOptions.WrenchTemplates)
                {
                    PreviewMappedTemplateFile();
                }
                else if (SelectedOption == FileOptions.Selectfileorfolder || SelectedOption == FileOptions.OutlooksMails)
                {

                    PreviewDiskFile();
                }
                else if (SelectedOption == FileOptions.WrenchDocuments)
                {
                    PreviewWrenchDocument();
                }
            }
            catch (Exception E)
            {
                try
                {
                    oTools.ErrorLog(E.ToString(), E.Message, "btnSelectFile_Click ", "frmAddDocument", " Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Handles frmAddDocument_Activated
        /// </summary>

        private void frmAddDocument_Activated(object sender, EventArgs e)
        {
            try
            {
                if (iCalledFromWS == 1)
                {

                }
            }
            catch
            {
                //   Not raise an exception for parten form closing.
            }
        }

        /// <summary>
        /// Deletes the extracted zip files, hides or closes the form
        /// and raises the add document event.
        /// </summary>

        private void frmAddDocument_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing removes the local files listed in oDtZipFiles, but only for the disk-file
            // option, then hides or closes the form and raises the add-document event.
            try
            {
                if (SelectedOption == FileOptions.Selectfileorfolder)
                {
                    if (oDtZipFiles != null && oDtZipFiles.Rows.Count > 0)
                    {
                        for (int idx = 0; idx < oDtZipFiles.Rows.Count; idx++)
                        {
                            File.Delete(oDtZipFiles.Rows[idx]["LOCAL_PATH"].ToString());
                        }
                    }
                }
                // With iCalledFromWS 0 the close is cancelled and the form hidden. Otherwise, if
                // an earlier OK save added a document, the dialog result becomes OK even though
                // the form was closed another way.
                if (iCalledFromWS == 0)
                {
                    e.Cancel = true;
                    this.Hide();
                }
                else if (bIsAnyDocAdd == true)
                {
                    this.DialogResult = DialogResult.OK;
                }

                // The event fires only when there is a subscriber and either the argument's
                // document id is positive or the first table of added documents has rows. Example:
                // id 0 and an empty table means no event.
                if ((eAddDocumentEvent != null) && ((oAddDocumentArgs.eiDocumentID > 0) ||
                    (oAddDocumentArgs.eAddedDocs != null && oAddDocumentArgs.eAddedDocs.Tables.Count > 0 && oAddDocumentArgs.eAddedDocs.Tables[0].Rows.Count > 0)))
                {
                    eAddDocumentEvent.Invoke(this, oAddDocumentArgs);
                }
            }
            catch
            {
                //   Not raise an exception for parten form closing.
            }
        }

        /// <summary>
        /// Handles xtlGenealogy_MouseClick and Fires the tree list lookupnode event.
        /// </summary>

        private void xtlGenealogy_MouseClick(object sender, MouseEventArgs e)
        {
            // Tracks manual class changes against a class preset by the PF settings. When the
            // class came from PF, any click ends the chance to inherit PF properties. The order is
            // reset to -2 when there is no PF class and one manual switch has already been
            // counted, or when there is a PF class and key but no manual switch yet. Example: PF
            // class and order, key 12, count 0: the order is reset, then the count becomes 1.
            if (bGenoFromPFExist)
                bChance2Inherit_PFDocProp_Exist = false;
            if (bOrderFromPFExist)
            {
                if ((bGenoFromPFExist == false && iManualGenoSwitchCount == 1) || (bGenoFromPFExist == true && iDOC_GENO_Key > 0 && iManualGenoSwitchCount == 0))
                {
                    OrderID = -2; sOrderNo = string.Empty;
                }
            }
            if (iDOC_GENO_Key > 0)
            {
                iManualGenoSwitchCount++;
                if (iDOC_GENO_Key > 0 && bGenoFromPFExist == true)
                    bChance2Inherit_PFDocProp_Exist = false;
            }

            // The class check runs after the counters are updated, so the branches above see the
            // key held from before this click was processed.
            xtlGenealogy_Checkparent();
            SelectCheckEdit();
        }
        /// <summary>
        /// Method for xtlGenealogy_Checkparent to enable subclasses if parents are found.
        /// </summary>

        private void xtlGenealogy_Checkparent()
        {
            // Reads GENO_KEY from the first selected node. A missing selection, an unparsable
            // value or a key of 0 or less changes nothing. A valid key runs the subclass check and
            // then sets iViewID to the default view for the key and iOrderID.
            int iGenoKey = -1;

            try
            {
                if (xtlGenealogy.Selection.Count == 0)
                    return;

                int.TryParse(xtlGenealogy.Selection[0]["GENO_KEY"].ToString(), out iGenoKey);
                if (iGenoKey > 0)
                {
                    GenealogyCheckparent(iGenoKey);
                    iViewID = GetDefaultView(iGenoKey, iOrderID);
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "xtlGenealogy_AfterFocusNode ", "frmAddDocument", " Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Method for GenealogyCheckparent and enables the appropriate action controls
        /// </summary>

        private void GenealogyCheckparent(int iGenoKey)
        {
            // Decides whether the chosen class can hold documents. A class with subclasses shows
            // the level group and clears the key to -1. A leaf class loads its default view,
            // inherited properties and property grid.
            DataRow[] oGenDROkStts = null;
            string sMessage = string.Empty;
            try
            {
                if (iGenoKey > 0)
                {
                    // In link creation mode with a workflow team already chosen, changing class
                    // asks for confirmation, with No as the default button. No abandons the
                    // change. Yes clears iWFTeamID and sWFTeamName.
                    if (iPreventWorkflow == 0 && IsLinkCreationMode && iDOC_GENO_Key > 0 && iWFTEAMID > 0 && sWFTEAMNAME.Length > 0)
                    {
                        if (MessageBox.Show(this, oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7878"), 2300165, true), oTools.ApplicationName,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        {
                            return;
                        }
                        iWFTeamID = -1;
                        sWFTeamName = string.Empty;
                    }

                    if (oDtGenealogyTree != null && oDtGenealogyTree.Rows.Count > 0)
                    {
                        // A row counts as a subclass of key 42 when its ROOT_TREE ends with ",42".
                        // The comparison is case-insensitive because both sides are upper-cased.
                        // One such row is enough to show the level group and set the key to -1,
                        // which blocks saving.
                        string sFiltr = "," + iGenoKey.ToString();
                        var subclass = from myRow in oDtGenealogyTree.AsEnumerable()
                                       where myRow.Field<string>("ROOT_TREE").ToUpper().EndsWith(sFiltr.ToUpper())
                                       select myRow;
                        bool bHsSubclass = false;
                        foreach (DataRow dr in subclass)
                        {
                            bHsSubclass = true;
                        }
                        if (bHsSubclass)
                        {
                            grdDocProperties.SendToBack();
                            grpDocLevels.BringToFront();                            
                            iDOC_GENO_Key = -1;
                            return;
                        }
                    }

                    grpDocLevels.SendToBack();
                    grdDocProperties.BringToFront();

                    // For a leaf class the default view is looked up with order -1. Properties are
                    // inherited before the grid is filled, and view 0 is used when no positive
                    // default exists.
                    iDefaultViewId = -1;
                    iDefaultViewId = GetDefaultView(iGenoKey, -1);
                    InheritDocumentProps();

                    if (iDefaultViewId > 0)
                        ShowObjectProperties(iGenoKey, iDefaultViewId);
                    else
                        ShowObjectProperties(iGenoKey, 0);
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "xtlGenealogy_AfterFocusNode ", "frmAddDocument", " Document");
                }
                catch
                {
                }
            }
            finally
            {

            }
        }

        private void lblGuidedAssign_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // When workflow is prevented, a message is shown and no team selection opens.
                if (iPreventWorkflow == 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_7831"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                SelectWorkflowOptions();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "linkLabel1_LinkClicked", this.Name, "Document");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Method for AddAsReleased_CheckedChanged and repositions the 
        /// Assignment to sql generated assignment (or) last used assignment
        /// </summary>

        private void chkAddAsReleased_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // A document added as released cannot start a workflow: the guided link and the
                // start box are disabled, and the preselected users are dropped.
                if (chkAddAsReleased.Checked)
                {
                    lblGuidedAssign.Enabled = false;
                    chkStartWorkflow.Enabled = false;
                    chkStartWorkflow.Checked = false;
                    oDsPreUsers = null;
                }
                else
                {
                    // Unchecking re-enables the guided link unless the document has vendor origin
                    // or is new for a release transmittal. The start box is re-enabled only when
                    // workflow is allowed, restoring the team name from sWf_name when one exists.
                    // Dependent documents keep both controls off.
                    if (bIsVendorOrigin)
                        lblGuidedAssign.Enabled = false;
                    else
                    {
                        if (!bNewDocForReleaseTransmittal)
                            lblGuidedAssign.Enabled = true;
                    }
                    if (iPreventWorkflow == 0)
                    {
                        if (sWf_name.Length > 0) sWFTEAMNAME = sWf_name;
                        if (!bNewDocForReleaseTransmittal)
                            chkStartWorkflow.Enabled = true;
                    }
                    if (iDependent == 1)
                    {
                        chkStartWorkflow.Enabled = false;
                        chkStartWorkflow.Checked = false;
                        lblGuidedAssign.Enabled = false;
                    }
                }
                CheckGenealogyVendorOrgin();
                // Association type 10 switches workflow off and clears the team name, whatever the
                // state of the release box.
                if (iAssociationType == 10)// if modcon then no wf
                {
                    chkStartWorkflow.Enabled = false;
                    chkStartWorkflow.Checked = false;
                    sWFTEAMNAME = string.Empty;
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "chkAddAsReleased_CheckedChanged1", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }


        /// <summary>
        /// Method for xtlAttachment_DragDrop and decides if file is dropped for pulling the properties from OutLook
        /// </summary>

        private void xtlAttachment_DragDrop(object sender, DragEventArgs e)
        {
            string strirdrpdfilename = string.Empty;

            Shared.Enumerators.AddFileType ftyp = new Shared.Enumerators.AddFileType();
            try
            {
                // IsaFile supplies the dropped name and file type. The mail data is read only with
                // the Outlook option, a name ending in lower-case ".msg", and a drop that did not
                // come from the application.
                if (IsaFile(sender, e, ref strirdrpdfilename, ref ftyp))
                {
                    // Some times for outlook application before the file is being dropped ,the event gets fired.
                    if (strirdrpdfilename.Length > 0)
                        txtFN.Text = strirdrpdfilename.Trim().ToString();

                    if (SelectedOption == FileOptions.OutlooksMails && strirdrpdfilename.EndsWith(".msg"))
                    {
                        if (!bDropfromApplication)
                            Process_OutLookData_BasedOnSelectedFile(sender, e, false, false);
                    }
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "xtlAttachment_DragDrop", this.Name, "Document");
                }
                catch
                {

                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Method for Attachments_DragEnter and handles drag enter of file
        /// </summary>

        private void xtlAttachment_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Drag-enter handling is delegated to HandleDragEnter, with any error logged.
                HandleDragEnter(sender, e);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "xtlAttachment_DragEnter", this.Name, "Document");
                }
                catch
                {

                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Method for xnbcDocuments_MouseDown and Hides or Show the NavBarGroup
        /// </summary>

        private void nbcDocuments_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Toggles the group under the mouse unless the click hit the group's own button.
                // The form is then recentred on the primary monitor. Example: a 1920x1080 screen
                // and an 800x600 form give the location (560, 240).
                NavBarControl navBarControl = sender as NavBarControl;

                NavBarGroup hitGroup = navBarControl.CalcHitInfo(e.Location).Group;
                if (!navBarControl.CalcHitInfo(e.Location).InGroupButton)
                {
                    if (!hitGroup.Expanded)
                        hitGroup.Expanded = true;
                    else
                        hitGroup.Expanded = false;

                    this.Location = new System.Drawing.Point((SystemInformation.PrimaryMonitorSize.Width - this.Width) / 2, (SystemInformation.PrimaryMonitorSize.Height - this.Height) / 2);
                }
                hitGroup = null;
                navBarControl = null;
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "nbcDocuments_MouseDown", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Method for FileOptions_CheckEdit_CheckedChanged and Valid the file type based on if vario options are selected
        /// </summary>

        private void FileOptions_CheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            bool bClrTxt = false;
            DocumentTools oDocumentTools = null;
            string sFileStatus = string.Empty;
            try
            {
                // Nothing changes once the options are locked by a template choice, or while
                // replying with the original file.
                if (bCanSetDefTemplate == false)
                    return;
                if (bReplyWithOrgFile)
                    return;

                DevExpress.XtraEditors.CheckEdit checkedit = sender as DevExpress.XtraEditors.CheckEdit;
                // The checked box is shown in bold and an unchecked one in regular weight. The
                // handler runs for both changes.
                checkedit.Font = new System.Drawing.Font(checkedit.Font, checkedit.Checked ? System.Drawing.FontStyle.Bold : FontStyle.Regular);
                // Leaving the document or template options for a disk-type option restores the
                // drag-and-drop placeholder. Switching from templates to documents also clears,
                // and the documents option always shows its browse placeholder.
                if (checkedit.Name == "chkSelectFile" || checkedit.Name == "chkOutlook" || checkedit.Name == "chkSelectFolder")
                {
                    if (SelectedOption == FileOptions.WrenchDocuments || SelectedOption == FileOptions.WrenchTemplates)
                    {
                        bClrTxt = true;
                        txtFN.Text = "Drag and Drop file / folder here";
                    }
                }
                else
                {
                    if (checkedit.Name == "chkWDocs" || checkedit.Name == "chkTemplates")
                    {
                        if (checkedit.Name == "chkWDocs")
                        {
                            if (SelectedOption == FileOptions.WrenchTemplates)
                                bClrTxt = true;
                            txtFN.Text = "Browse Wrench Document";
                        }
                        else if (checkedit.Name == "chkTemplates")
                        {
                            if (SelectedOption == FileOptions.WrenchDocuments)
                                bClrTxt = true;
                            // bSelectedOptionISTemplate flips on every change of the templates
                            // box. When it turns true, the default template is looked up with
                            // iOrderID if iORDERID is not positive but iOrderID is, and with
                            // iORDERID otherwise. The placeholder is shown when no template id
                            // results.
                            if (bSelectedOptionISTemplate)
                                bSelectedOptionISTemplate = false;
                            else
                                bSelectedOptionISTemplate = true;
                            if (bSelectedOptionISTemplate)
                            {
                                if (iORDERID <= 0 && iOrderID > 0)
                                    GetDefaultTemplateDtls(iDOC_GENO_Key, iOrderID);
                                else
                                    GetDefaultTemplateDtls(iDOC_GENO_Key, iORDERID);
                                if (!(iSelectedTemplateID > 0))
                                {
                                    txtFN.Text = "Browse Wrench Template";
                                }
                            }
                        }
                    }
                }

                // Text marked for clearing turns gray, and Preview is disabled.
                if (bClrTxt)
                {
                    txtFN.ForeColor = SystemColors.GrayText;
                    btnFDPreview.Enabled = false;
                }
                // The file and folder boxes both map to Selectfileorfolder and differ only in the
                // group caption.
                if (checkedit.Name == "chkSelectFile")
                {
                    SelectedOption = FileOptions.Selectfileorfolder;
                    xnbgFileOptions.Caption = WMsg.MsgManager.GetCaptions("M_471");
                }
                else if (checkedit.Name == "chkSelectFolder")
                {
                    SelectedOption = FileOptions.Selectfileorfolder;
                    xnbgFileOptions.Caption = WMsg.MsgManager.GetCaptions("M_472");
                }
                else if (checkedit.Name == "chkWDocs")
                {
                    SelectedOption = FileOptions.WrenchDocuments;
                    xnbgFileOptions.Caption = WMsg.MsgManager.GetCaptions("M_474");
                    btnFileClear.Enabled = false;
                }
                else if (checkedit.Name == "chkOutlook")
                {
                    SelectedOption = FileOptions.OutlooksMails;
                    xnbgFileOptions.Caption = WMsg.MsgManager.GetCaptions("M_473");
                }
                else if (checkedit.Name == "chkTemplates")
                {
                    SelectedOption = FileOptions.WrenchTemplates;
                    xnbgFileOptions.Caption = WMsg.MsgManager.GetCaptions("M_475");
                }
                // Every option except mail collapses the mail panel and sets the group's client
                // height to 78.
                if (SelectedOption != FileOptions.OutlooksMails)
                {
                    splconFileOptions.Panel2Collapsed = true;
                    pnlFileandFolders.Visible = true;
                    xnbgFileOptions.GroupClientHeight = 78;
                }

                // Preview is enabled for any text that is not one of the three placeholders.
                if (txtFN.Text.Length > 0)
                {
                    if (txtFN.Text == "Browse Wrench Template" || txtFN.Text == "Drag and Drop file / folder here" || txtFN.Text == "Browse Wrench Document")
                        btnFDPreview.Enabled = false;
                    else
                        btnFDPreview.Enabled = true;
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "FileOptions_CheckEdit_CheckedChanged", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                oDocumentTools = null;
                // After the first run, GetDefaultTemplateDtls may switch the option when no
                // template is found.
                bAutoChangeOpt = true;
            }
        }

        /// <summary>
        /// Looks up the default template for the class and order. It returns early once the options
        /// are locked.
        /// </summary>
        private void GetDefaultTemplateDtls(int iGenoKey,int iOrder_id)
        {
            DataSet dsReturn = new DataSet();
            string sMessage = string.Empty;
            int iExists = 0;

            try
            {
                if (bCanSetDefTemplate == false)
                    return;
                DocumentTools oDT = new DocumentTools(ref this.oTools);
                DataRow[] sDrSelectedTemplateInfo = null;
                // The template list is requested with iDOC_GENO_Key, not the iGenoKey argument.
                // The argument is used only in the project-independent filter below.
                iExists = oDT.GetTemplatesInfo(iOrder_id, iDOC_GENO_Key, ref dsReturn, ref sMessage);

                if (dsReturn != null && dsReturn.Tables.Count > 0 && dsReturn.Tables[0].Rows.Count > 0)
                {
                    // With a positive order, project rows are tried first. Example: order 7 and
                    // key 12 give "ORDER_ID=7 and GENO_KEY= 12". If none match, or there is no
                    // order, project-independent rows for iGenoKey are used.
                    if (iOrder_id > 0)
                    {
                        sDrSelectedTemplateInfo = dsReturn.Tables[0].Select("ORDER_ID=" + iOrder_id.ToString() + " and GENO_KEY= " + iDOC_GENO_Key.ToString());
                    }
                    if (sDrSelectedTemplateInfo == null || sDrSelectedTemplateInfo.Length == 0)
                    {
                        sDrSelectedTemplateInfo = dsReturn.Tables[0].Select("  GENO_KEY= " + iGenoKey.ToString() + " and PROJECT_DEPENDENT = 0");
                    }

                    // Exactly one match becomes the selected template. Its name, id and naming
                    // logic are copied, with a logic of 0 when the column is missing. The original
                    // file name is used when the name is empty, and the templates box is checked.
                    if (sDrSelectedTemplateInfo.Length == 1)
                    {
                        oDrSelectedTemplateInfo = sDrSelectedTemplateInfo[0];
                        iSelectedTemplateLogic = 0;
                        if (oDrSelectedTemplateInfo != null && oDrSelectedTemplateInfo.Table.Rows.Count > 0)
                        {
                            if (oDrSelectedTemplateInfo.Table.Columns.Contains("TEMPLATE_NAME"))
                            {
                                txtFN.Text = oDrSelectedTemplateInfo["TEMPLATE_NAME"].ToString();
                                btnFileClear.Enabled = true;
                            }
                            if (oDrSelectedTemplateInfo.Table.Columns.Contains("TEMPLATE_ID"))
                            {
                                int.TryParse(oDrSelectedTemplateInfo["TEMPLATE_ID"].ToString(), out iSelectedTemplateID);
                            }
                            if (oDrSelectedTemplateInfo.Table.Columns.Contains("FILE_NAMING_LOGIC"))
                            {
                                int.TryParse(oDrSelectedTemplateInfo["FILE_NAMING_LOGIC"].ToString(), out iSelectedTemplateLogic);
                            }

                            if (txtFN.Text.Length == 0)
                            {
                                if (oDrSelectedTemplateInfo != null && oDrSelectedTemplateInfo.Table.Rows.Count > 0)
                                {
                                    try
                                    {
                                        if (oDrSelectedTemplateInfo.Table.Columns.Contains("ORIGINAL_F_NAME"))
                                        {
                                            txtFN.Text = oDrSelectedTemplateInfo["ORIGINAL_F_NAME"].ToString();
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                    txtFN.Text = "Browse Wrench Template";
                                    txtFN.ForeColor = SystemColors.GrayText;
                                }
                            }

                            chkTemplates.Checked = true;
                        }
                    }
                    else if (sDrSelectedTemplateInfo.Length > 1)
                    {
                        oDrSelectedTemplateInfo = null;
                        iSelectedTemplateLogic = 0;
                        iSelectedTemplateID = -1;
                        txtFN.Text = "Browse Wrench Template";
                        txtFN.ForeColor = SystemColors.GrayText;
                        btnFileClear.Enabled = false;
                        chkTemplates.Checked = true;
                    }
                    else
                    {
                        // With no match the selection is cleared. If option switching is allowed
                        // and templates were not chosen by the user, the form moves to the mail
                        // option for correspondence and to the file option otherwise.
                        oDrSelectedTemplateInfo = null;
                        iSelectedTemplateLogic = 0;
                        iSelectedTemplateID = -1;
                        if (bAutoChangeOpt)
                        {
                            if (iCalledForCorrespondence == 1 && !bSelectedOptionISTemplate)
                            {
                                chkOutlook.Checked = true;
                            }
                            else if (!bSelectedOptionISTemplate)
                                chkSelectFile.Checked = true;
                        }
                    }
                }
            }
            catch
            {

            }

        }

        private void ViewOptions_CheckEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // The current view id is remembered in iVId only when it is positive.
                if (iCurrentVId > 0)
                    iVId = iCurrentVId;
            }
            catch (Exception exe)
            {
                try
                {
                    oTools.ErrorLog(exe.ToString(), exe.Message, "ViewOptions_CheckEdit_Click", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        #endregion
        #endregion

        private void frmAddDocument_Load(object sender, EventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode oNode = null;
            try
            {
                // Order matters here. The options are unlocked, the event argument is reset to
                // document id 0, the genealogy is taken from the shared cache, the order is copied
                // to iORDERID, and the PF settings are read before the tree is built.
                Cursor.Current = Cursors.WaitCursor;
                bCanSetDefTemplate = true;
                oAddDocumentArgs = new AddDocumentArgs(0, string.Empty, string.Empty, ref oTools);
                oDsGenealogy = Shared.Tools.oDsGenealogy;
                if (iOrderID > 0)
                    iORDERID = iOrderID;

                GetPFSettings();
                ShowAllDocumentGenealogy();
                // The genealogy handed in by the caller is focused in place of the first one.
                if (iDocGenKey > 0)
                {
                    oNode = xtlGenealogy.FindNodeByFieldValue("GENO_KEY", iDocGenKey);
                    if (oNode != null)
                    {
                        xtlGenealogy.Selection.Clear();
                        xtlGenealogy.SetFocusedNode(oNode);
                        oNode.Selected = true;
                    }
                    // The key is stored even when no node with that value is found in the tree.
                    iDOC_GENO_Key = iDocGenKey;
                    xtlGenealogy.Tag = iDOC_GENO_Key;
                }

                SelectFileOptions();
                txtFN.Text = "Drag and Drop file / folder here";
                txtFN.ForeColor = SystemColors.GrayText;
                // A caller-supplied file path wins over the task-based path. Either one is used
                // only if the file exists. A real path switches the text to normal colour and
                // enables Preview, and Clear outside link creation mode.
                if (sFilePath.Length > 0 && File.Exists(sFilePath))
                    txtFN.Text = sFilePath;
                else if (sTaskBasedFilePath.Length > 0 && File.Exists(sTaskBasedFilePath))
                    txtFN.Text = sTaskBasedFilePath;
                if (txtFN.Text != "Drag and Drop file / folder here")
                {
                    txtFN.ForeColor = SystemColors.WindowText;
                    btnFDPreview.Enabled = true;
                    btnFileClear.Enabled = !IsLinkCreationMode;
                }

                // A preset key goes through the same class check as a click, so a class with
                // subclasses still ends up with key -1.
                if (iDOC_GENO_Key > 0)
                {
                    GenealogyCheckparent(iDOC_GENO_Key);
                    SelectCheckEdit();
                }

                // When workflow is prevented, starting it and guided assignment are both switched
                // off from the start.
                if (iPreventWorkflow == 1)
                {
                    chkStartWorkflow.Checked = false;
                    chkStartWorkflow.Enabled = false;
                    lblGuidedAssign.Enabled = false;
                }
                CheckGenealogyVendorOrgin();
                AutoAdjustHegihtBasedOnExpandedandCollpsed();
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "frmAddDocument_Load", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Adds the document and keeps the screen open for the next one.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Saves and keeps the form open for the next document. The class check and the save
            // are the same as in OK-Close. The task link runs only if none has been made or tried.
            try
            {
                bClearDocNo = false;
                if (iDOC_GENO_Key == -1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2596"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (SaveDocumentDetails() == 1)
                {
                    oTools.DOC_OPERATION = "SUCCESS";
                    // bIsAnyDocAdd later makes a closing form report DialogResult OK.
                    bIsAnyDocAdd = true;
                    SaveToCacheFile();
                    if (iTaskDocument == 1 && !bAddTaskRelatedDoc && AddTaskRelatedDocAttemptCount == 0)
                        Add_selected_object();
                    // The next document starts from a cleared file and number.
                    bClearDocNo = true;
                    // The clear handler runs with bClearDocNo set to true. The property grid is
                    // then redrawn for the same class, using the current view when it is positive
                    // and view 0 otherwise.
                    btnFileClear_Click(sender, e);
                    if (iDOC_GENO_Key > 0)
                        ShowObjectProperties(iDOC_GENO_Key, iPropertyViewValue > 0 ? iPropertyViewValue : 0);
                }
                else
                {
                    // On failure the document id goes back to 0 and the properties group is
                    // expanded, as in OK-Close.
                    iDocID = 0;
                    if (xnbgDocumentProperties.Expanded == false)
                    {
                        xnbgDocumentProperties.Expanded = true;
                        AutoAdjustHegihtBasedOnExpandedandCollpsed();
                    }
                }
            }
            catch (Exception E)
            {
                oTools.ErrorLog(E.ToString(), E.Message, "btnOK_Click", this.Name, "Document");
            }
        }

        private void chkSelectFile_Click(object sender, EventArgs e)
        {
            FileOptionClicked(sender);
        }

        private void chkSelectFolder_Click(object sender, EventArgs e)
        {
            FileOptionClicked(sender);
        }

        private void chkOutlook_Click(object sender, EventArgs e)
        {
            FileOptionClicked(sender);
        }

        private void chkWDocs_Click(object sender, EventArgs e)
        {
            FileOptionClicked(sender);
        }

        private void chkTemplates_Click(object sender, EventArgs e)
        {
            FileOptionClicked(sender);
        }

        /// <summary>
        /// Once a file or template is chosen the option cannot change: the box of the current
        /// option is checked again.
        /// </summary>
        private void FileOptionClicked(object sender)
        {
            try
            {
                // While the options are unlocked the click is left alone. The folder option is
                // kept when its box is checked, and the file box is forced only when neither
                // folder nor any other option applies.
                if (bCanSetDefTemplate)
                    return;
                if (SelectedOption == FileOptions.WrenchDocuments)
                    chkWDocs.Checked = true;
                else if (SelectedOption == FileOptions.OutlooksMails)
                    chkOutlook.Checked = true;
                else if (SelectedOption == FileOptions.WrenchTemplates)
                    chkTemplates.Checked = true;
                else if (!chkSelectFolder.Checked)
                    chkSelectFile.Checked = true;
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "FileOptionClicked", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        private void chkSelectFile_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            FileOptionValidating(sender, e);
        }

        private void chkSelectFolder_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            FileOptionValidating(sender, e);
        }

        private void chkOutlook_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            FileOptionValidating(sender, e);
        }

        private void chkWDocs_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            FileOptionValidating(sender, e);
        }

        private void chkTemplates_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            FileOptionValidating(sender, e);
        }

        /// <summary>
        /// One file option must stay checked.
        /// </summary>
        private void FileOptionValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Each of the five validating handlers passes its own box, so the box losing focus is
            // the one re-checked.
            if (!(chkSelectFile.Checked || chkSelectFolder.Checked || chkOutlook.Checked || chkWDocs.Checked || chkTemplates.Checked))
                ((CheckEdit)sender).Checked = true;
        }

        private void EnableDisableOptions(bool bEnable)
        {
            try
            {
                // All five source options are enabled or disabled together. After a new template
                // is chosen they are called with false.
                chkSelectFile.Enabled = bEnable;
                chkSelectFolder.Enabled = bEnable;
                chkOutlook.Enabled = bEnable;
                chkWDocs.Enabled = bEnable;
                chkTemplates.Enabled = bEnable;
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "EnableDisableOptions", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The view last used for the class is offered first the next time.
        /// </summary>
        private void SaveToCacheFile()
        {
            string sErr = string.Empty;
            try
            {
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                // Stores the class, view type and view for the login name, with 0 as the second
                // argument. The error text returned in sErr is not checked, and exceptions are
                // only logged.
                oDocumentTools.SaveViewsforAddandUpdate(iDOC_GENO_Key, 0, iViewType, iPropertyViewValue, oTools.LoginName, ref sErr);
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "SaveToCacheFile", this.Name, "Document"); }
                catch { }
            }
        }

        private void PopulateMessageCenter()
        {
            oTools.ShowHelp_Event();
        }

        /// <summary>
        /// Takes an existing document as the source: its file and its properties.
        /// </summary>
        private void AddWrenchDocument()
        {
            DataSet oDsSearch = null;
            try
            {
                // The search dialog allows a single selection. Its result set is read before the
                // dialog is disposed.
                frmAdvancedSearch oAdvancedSearch = new frmAdvancedSearch(ref oTools);
                oAdvancedSearch.iCalledForSerachAndSelect = 1;
                oAdvancedSearch.bIsMultiple = false;
                oAdvancedSearch.ShowDialog();
                oDsSearch = oAdvancedSearch.coDs;
                oAdvancedSearch.Dispose();
                // A cancelled or empty search leaves the form unchanged.
                if (!(oDsSearch != null && oDsSearch.Tables.Count > 0 && oDsSearch.Tables[0].Rows.Count > 0))
                    return;
                // The first selected IDOC_ID is passed as @p0. Ordering by INT_REV_NO descending
                // with LIMIT 1 keeps the latest revision. The left join keeps a document that has
                // no file, giving it an empty original name.
                oDtPasteDocInfo = GetParamData("SELECT DI.IDOC_ID, DI.DOC_DESCRIPTION, DI.CLIENT_DOC_NO, DI.VENDOR_DOC_NO, FI.ORIGINAL_F_NAME FROM DOC_INFO DI " +
                    "LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = @p0 ORDER BY DI.INT_REV_NO DESC LIMIT 1", oTools.ConvertToInt(oDsSearch.Tables[0].Rows[0]["IDOC_ID"]));
                if (oDtPasteDocInfo.Rows.Count > 0)
                    bindPastedDocInfoInformation();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "AddWrenchDocument", this.Name, "Document"); }
                catch { }
            }
        }

        private void PreviewDiskFile()
        {
            string sMessage = string.Empty;
            try
            {
                // The path in txtFN must exist. The view call signals failure with a value below 1
                // and its message. Every failure is shown and logged.
                if (!File.Exists(txtFN.Text.Trim()))
                    throw new Exception(oTools.GetMessage("Selected file does not exist.", 702053, true));
                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                oDocTool.IsviewerSet = true;
                oDocTool.iUser_Viewer = 1;
                if (oDocTool.View(txtFN.Text.Trim(), ref sMessage) < 1)
                    throw new Exception(sMessage);
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(error.ToString(), error.Message, "PreviewDiskFile", this.Name, "Document"); }
                catch { }
            }
        }

        private void PreviewMappedTemplateFile()
        {
            string sMessage = string.Empty;
            try
            {
                if (oDrSelectedTemplateInfo == null)
                    throw new Exception(oTools.GetMessage("No file is selected to preview", 702052, true));
                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                // A template without a file shows its mapping definitions.
                if (!oDrSelectedTemplateInfo.Table.Columns.Contains("EXT_FILE_ID") || oTools.ConvertToInt(oDrSelectedTemplateInfo["EXT_FILE_ID"]) <= 0)
                {
                    oDocTool.ShowTemplateMappingDefinition(oTools.ConvertToInt(oDrSelectedTemplateInfo["TEMPLATE_ID"]), "Template mapping for '" + oDrSelectedTemplateInfo["TEMPLATE_NAME"].ToString() + "'");
                    return;
                }
                // A template with a file is opened by its file id, and anything other than 1
                // counts as failure.
                if (oDocTool.View_File(oTools.ConvertToInt(oDrSelectedTemplateInfo["EXT_FILE_ID"]), ref sMessage) != 1)
                    throw new Exception(sMessage);
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(error.ToString(), error.Message, "PreviewMappedTemplateFile", this.Name, "Document"); }
                catch { }
            }
        }

        private void PreviewWrenchDocument()
        {
            string sMessage = string.Empty;
            try
            {
                // A positive document id is required. A failed view raises an error only when it
                // comes with a message, so a failure without text passes silently.
                if (iWrenchDocumentID <= 0)
                    throw new Exception(oTools.GetMessage("No file is selected to preview", 702052, true));
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                if (oDocumentTools.View(iWrenchDocumentID, ref sMessage) != 1 && sMessage.Length > 0)
                    throw new Exception(sMessage);
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(error.ToString(), error.Message, "PreviewWrenchDocument", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Lets the user choose the workflow team, its users and mails the document starts with.
        /// </summary>
        private void SelectWorkflowOptions()
        {
            string sErr = string.Empty;
            try
            {
                // Properties are collected first so that the area, system and order values passed
                // along are current. The order is iORDERID when positive, otherwise iOrderID.
                CollectDocPropertiesToCommonVariable();
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                if (oDocumentTools.AssignWorkflowToObjects(iAREACODE_ID, iSYSTEMCODE_ID, iORDERID > 0 ? iORDERID : iOrderID, iDOC_GENO_Key, ref iWFTeamID, ref sWFTeamName, ref bGUIEDORUNGUDIED, true, 1,
                    ref iMAILREQUIRED, ref sSelectedWorkFlowType, ref oDsPreUsers, ref oDsMFUsers, ref oDsMail, ref bBypassOnStartWorkFlow, ref sErr, iAREACODE_ID) != 1)
                    return;
                // Only a result of 1 copies the team into the upper-case fields. A positive team
                // id also checks the start box.
                iWFTEAMID = iWFTeamID;
                sWFTEAMNAME = sWFTeamName;
                if (iWFTeamID > 0)
                    chkStartWorkflow.Checked = true;
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "SelectWorkflowOptions", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Takes a mail file as the source: the mail is listed with the file as its one row,
        /// attachments are kept in their own table.
        /// </summary>
        private void Process_OutLookData_BasedOnSelectedFile(object sender, EventArgs e, bool bFromOutlook, bool bSelectAll)
        {
            try
            {
                // A missing file leaves the mail data untouched. Otherwise the data is rebuilt
                // from the file alone: the mail table gets one selected row, and the attachment
                // table is created but left empty.
                string sPath = txtFN.Text.Trim();
                if (!File.Exists(sPath))
                    return;
                FileInfo oInfo = new FileInfo(sPath);
                oDsOutlookMail = new DataSet();
                DataTable oDtMail = oDsOutlookMail.Tables.Add(MailTables.MailDetails);
                foreach (string sColumn in new string[] { Fields_MailDetails.MailID, Fields_MailDetails.ReceivedTime, Fields_MailDetails.SenderEmailAddress, Fields_MailDetails.SenderName, Fields_MailDetails.Size, Fields_MailDetails.Subject, Fields_MailDetails.MailFilePath, Fields_MailDetails.CC, Fields_MailDetails.Body, Fields_MailDetails.To })
                    oDtMail.Columns.Add(sColumn);
                oDtMail.Columns.Add(Fields_MailDetails.SelectMail, typeof(int));
                DataTable oDtAtt = oDsOutlookMail.Tables.Add(MailTables.Attachments);
                foreach (string sColumn in new string[] { Fields_Attachments.MailID, Fields_Attachments.FileName, Fields_Attachments.AttachmentFilePath })
                    oDtAtt.Columns.Add(sColumn);
                oDtAtt.Columns.Add(Fields_Attachments.SelectAttachment, typeof(int));
                // Example: C:\m\Offer.msg gives mail id 1, the file's last-write time as
                // "yyyy/MM/dd HH:mm", its size in bytes, the subject "Offer" and the full path.
                // The sender, CC, body and To stay empty.
                oDtMail.Rows.Add(1, oInfo.LastWriteTime.ToString("yyyy/MM/dd HH:mm"), string.Empty, string.Empty, oInfo.Length, Path.GetFileNameWithoutExtension(sPath), sPath, string.Empty, string.Empty, string.Empty, 1);
                oDsOutlookMail.AcceptChanges();
                lblSentOn.Text = oInfo.LastWriteTime.ToString("yyyy/MM/dd HH:mm");
                lblSenderName1.Text = string.Empty;
                // The description is taken from the file name only when the property is empty.
                SetPropertyIfEmpty("DOC_DESCRIPTION", Path.GetFileNameWithoutExtension(sPath), null);
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "Process_OutLookData_BasedOnSelectedFile", this.Name, "Document"); }
                catch { }
            }
        }
    }
}
