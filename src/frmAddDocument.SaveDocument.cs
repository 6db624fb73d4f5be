/*
 * Drives the add-document save. SaveDocumentDetails validates the user's choices, loads the
 * ADD_DOCUMENT gateway schema, fills its INPUT_MAIN and DOCUMENT_CUSTOM_PROPERTY tables, calls
 * AddDocument once, and then runs follow-up steps that need the new document id. The helpers
 * further down each handle one narrow step and report through a return code or a ref message. Data
 * moves mostly through form fields such as oDsDOCpropCommon, oDtAddRes, bSelectWithOutfile,
 * sFILENAME and iDocID, so the call order matters: later steps read what earlier ones wrote.
 * Before AddDocument any step can still cancel without saving, but after it most failures are only
 * shown or logged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.LookAndFeel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid.Columns;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace Document
{
    public partial class frmAddDocument : System.Windows.Forms.Form
    {

        /// <summary>
        /// Runs the whole add-document save: validation, upload, custom properties, correspondence
        /// links, number updates, optional workflow, mails and the check-out prompt. Returns 1 when
        /// the document was added and -1 when the user cancels or any step fails. An
        /// ApplicationException is only shown to the user, while any other exception is shown and
        /// also written to the error log.
        /// </summary>
        private int SaveDocumentDetails()
        {
            // Holds the result of every helper that returns 1 on success. Because the same
            // variable is reused, each check reads whatever the most recent call wrote into it,
            // not the first one.
            int iRCount = -1;
            // Result of CreateMailDatasetTemplate for the notification mail. Only a value of 1
            // lets the recipient and reference rows be built and the mail be sent.
            int iMailTemplateResult = -1;
            int iResult = -1;
            string sMessage = String.Empty;
            // Filled by SaveFile through its ref parameter, together with the file name, extension
            // and existing file path it reports.
            int iFolLocID = -1;
            // Stays -1 until AddDocument returns a FILE_ID or the DOC_INFO fallback finds one. The
            // physical file is saved only when this id is positive, and the caller's list gets
            // this value in its FILE_ID column.
            int iFileID = -1;
            // Set to true by CopyFiletoTemp only when the source had to be copied to the temp
            // folder. It is then handed to HandleLinktypefile together with the temp path.
            bool bLinkflag = false;
            // The path the save actually works from. CopyFiletoTemp first sets it to the text box
            // path and switches it to the temp copy when the file cannot be written in place. This
            // same path is later handed to DeleteLoacalFile.
            string sOutTempPath = String.Empty;
            // The file set used for link-type and 3D handling. It starts null, points at
            // oDsDocAsso when associated rows exist, and HandleLinktypefile may replace it through
            // its ref parameter.
            DataSet oDsFiledxf = null;
            // Passed as the last argument of AddDocument. It is true only when the user's
            // ADD_DOC_MAIL setting reads 1.
            bool bFlag = false;

            // Query array for the GetData calls. It is recreated before each batch and holds one
            // query string per slot, and each query comes back as its own result table, in order.
            string[] aXMLval = null;
            // Created only when template mapping definitions must be shown. A new instance
            // replaces it once the document has been added.
            Utilities.DocumentTools oDocTool = null;
            // Cleared at the start of every save, so a link name from an earlier attempt does not
            // carry into this one.
            sLINKNAME = String.Empty;
            // Filled by HandleLinktypefile. Its SOURCE_DATA table supplies FETCH_MODE and
            // FETCH_OPTION for INPUT_MAIN and also gates the xref relation step after the add.
            DataSet oDsAsTransData = null;
            // Receives the CONFIG_DOC read near the end. That read decides whether the temp copy
            // is deleted.
            DataSet oDs = new DataSet();
            // Set by HandleLinktypefile, then copied to bIsClearXrefPath and passed to
            // CreateXRef_Relation after the add.
            bool bClearXRefPath = false;
            // Marks whether the document was actually added. It is -1 until the physical file step
            // has passed and then 1. The result messages, check-out, send prompt, caller list
            // update and recipient dialog all test it.
            int iScanFromFloorRes = -1;
            // Parent correspondence id. The value -1 means no reference number was resolved, and
            // any positive value later turns the new correspondence into a reply of that parent.
            int iPID = -1;
            int iRetVal = -1;
            // Forces the check-out prompt. It is set for an unchanged reply with the original
            // file, and again by the template decisions near the end.
            bool bCheckOut = false;
            string sMsg = string.Empty;
            // Holds the ADD_DOC_MAIL row read before AddDocument. The same DataSet is later passed
            // to InsertMailInformation and searched for a CONTENT column by the manual workflow
            // path.
            DataSet oDsUsr = new DataSet();

            // Gateway used for the schema load, AddDocument and the correspondence links. It is
            // created only once the validations have passed and is released in finally.
            Nucleus_GateWay.cDocument oGateWay = null;
            // The ADD_DOCUMENT schema. Every write goes to row 0 of its INPUT_MAIN table or to its
            // DOCUMENT_CUSTOM_PROPERTY table, and AddDocument returns its output values in the
            // same row.
            DataSet oDsSchema = null;
            // Separate schema for the parent/reply correspondence link. It is loaded only when a
            // positive PARENT_CORR_ID exists.
            DataSet oDsGWSchema = null;
            // Scratch row. It is reused first for each custom property row and later for the
            // correspondence link row, and a fresh row is taken each time before it is filled.
            DataRow drINPUT_MAIN = null;
            string sError = string.Empty;
            string sExistingFileFullPath = string.Empty;
            // Target of the correspondence link. Both values start at -1 and are filled only when
            // correspondence linking is requested.
            int iObjectID = -1;
            int iObjectType = -1;
            // Task id read from ADDITIONAL_VALUES. A value below 1 sends the link to the project
            // path instead.
            int iTaskID = -1;
            int iTmpORDERID = -1;
            // Correspondence id that AddDocument returns in INPUT_MAIN. It is passed to the task
            // or project link call.
            int iCorrID = -1;
            // Selected list values of the current custom property. It is reset to null for every
            // property row, so a non-list property never sees the previous list.
            string[] sSelOptions = null;
            // _ADD_REVISION_ read back from INPUT_MAIN after the add. Only the value 2 triggers
            // the DOC_INFO file id lookup.
            int iAddRevision = -1;

            // Number generator for the status updates after the add. It is released in finally
            // together with the other helpers.
            NumberGenerator.NumberGen oNoGen = null;
            DocumentTools oDocumentTools = null;
            Workflow.cWorkFlow oWFTools = null;
            Utilities.MailTools oMailTools = null;

            // Reset on every save, so a "continue without file" answer from an earlier attempt is
            // not reused. It is set again only when the user confirms that choice below.
            bSelectWithOutfile = false;
            // Cleared so that a download is shown after the add only when a step of this save
            // fills it.
            oDsFileTransport = null;
            // Keeps the NoNeedToShowProgress value from entry. Finally writes it back whatever
            // path the method takes.
            bool bNoNeedToShowProgress = false;
            // Used for the ASSIGN permission check before a workflow is started on the new
            // document.
            Nucleus_GateWay.cSecurity oSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eSecurityResult;
            // Access level written by the security checks. It is reset to 0 before the Outlook
            // attachment check so an earlier value cannot pass it.
            Shared.NucleusEnumerators.SecurityAccess iSecurity = 0;
            // Used only to run the notification subject and body through MailMessageInterpreter.
            Nucleus_GateWay.cUtilities oCUtil = new Nucleus_GateWay.cUtilities(ref oTools);

            // Every return inside this block, including the early -1 returns, still passes through
            // finally, which restores the progress state and the cursor.
            try
            {
                #region Validate While Adding Associated File
                // A result of 0 means a normal validation refusal and becomes an
                // ApplicationException, so the user sees it without an error-log entry. A negative
                // result becomes a plain Exception, which the outer handler both shows and logs.
                iResult = ValidateWhileAddingAssociatedFile(ref sMessage);

                //To Prevent successful insert if validation fails.
                if (iResult == 0)
                {
                    // ApplicationException derives from Exception, so its catch must stay ahead of
                    // the general catch. Otherwise this refusal would also be written to the error
                    // log.
                    throw new System.ApplicationException(sMessage);
                }
                //Critical error prevent insert operation
                if (iResult < 0)
                {
                    throw new System.Exception(sMessage);
                }
                #endregion

                // These two calls run before the property checks below, so their side effects
                // happen even if a later check returns -1.
                ValidateUserRevisionNo();
                SetGeneologyCachedOperationOnAdd(iDOC_GENO_Key);
                // to avoid successfully added message and upload manager progress message.
                bNoNeedToShowProgress = oTools.NoNeedToShowProgress;

                // With no common property rows there is nothing to map, so the save stops silently
                // and shows no message.
                if (!(oDsDOCpropCommon != null && oDsDOCpropCommon.Tables.Count > 0 && oDsDOCpropCommon.Tables[0].Rows.Count > 0))
                    return -1;

                // The resource table is rebuilt on every save, so resources from an earlier add
                // never carry over into this document's workflow.
                oDtAddRes = new System.Data.DataTable();
                if (chkStartWorkflow.CheckState == CheckState.Checked)
                {
                    AddToBeRepliedResource();
                }

                //For WrenchDocuments option, file name is not mandatory.
                if (SelectedOption == frmAddDocument.FileOptions.Selectfileorfolder || SelectedOption == frmAddDocument.FileOptions.OutlooksMails)
                {
                    // The drag-and-drop placeholder text counts as "no file". If the user agrees
                    // to continue without a file, bSelectWithOutfile later marks the document as
                    // having no physical file and suppresses the upload-manager wording in the
                    // result messages.
                    if (txtFN.Text.Length == 0 || txtFN.Text.Equals("Drag and Drop file / folder here"))
                    {
                        // Answering No returns before anything has been sent to the server, so the
                        // form keeps every entered value and the user can pick a file.
                        if (MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_4138), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return -1;
                        else
                        {
                            // With the name emptied, GetSelectedFile returns 1 at once because
                            // bSelectWithOutfile is set. CopyFiletoTemp also returns 1 for an
                            // empty name, so no file checks run for this document.
                            txtFN.Text = string.Empty;
                            bSelectWithOutfile = true;
                        }
                    }
                }

                // Validate Document Number
                DisplayDocumentNumber(ref sMessage);
                // DisplayDocumentNumber reports a problem only through a non-empty message, so any
                // text here blocks the save.
                if (sMessage.Length > 0)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1;
                }

                // Validate Document Genealogy
                bNeedAutotaskLink = true;
                // The genealogy check shows its own messages, so a negative result just returns.
                iRetVal = ValidateDocGenealogy(ref sMessage);
                if (iRetVal < 0)
                    return -1;

                // The wait cursor stays on through the schema, revision series and custom property
                // step. Finally resets it whatever way the method exits.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Every helper of this shape returns 1 on success. Any other value aborts the
                // save, and a message is shown only when the helper supplied one.
                iRCount = GetSchemaRevisionSeriesAndCustomProps(ref sMessage);
                if (iRCount != 1)
                {
                    if (sMessage.Length > 0)
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return -1;
                }


                // Puts the cursor back to default before the mandatory property check, which may
                // show a message listing the missing fields.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                // ValidateDocumentProperties first posts the grid's open editor, so a value still
                // being typed counts. With two empty mandatory fields described as Title and
                // Sheet, one message reads "Value is mandatory for Title, Sheet" and the save
                // stops.
                if (ValidateDocumentProperties() == -1)
                    return -1;

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                CollectDocPropertiesToCommonVariable();

                // A non-positive project id is normalised to -2. That value is what later steps
                // pass on as "no project".
                if (!(iORDERID > 0))
                    iORDERID = -2;
                if (!(iORDERIDFlag == 1))
                    if (iORDERID <= 0 && iTmpORDERID > 0)
                        iORDERID = iTmpORDERID;

                // GetSelectedFile fills sFILEFULLNAME, sFILENAME and sFILETYPE for the chosen
                // option. For a document picked from the store it only checks that a document id
                // exists.
                if (GetSelectedFile() == -1) return -1;

                // To colleect the Templated ID,Name based on Template title
                iRCount = CollectTemplateID(ref sMessage);
                if (iRCount != 1)
                {
                    if (sMessage.Length > 0)
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return -1;
                }

                // Setting an end of life needs the Obsolete permission on the genealogy. When the
                // check fails with a message, the user is asked, and answering No cancels the
                // save. When it fails without a message, the end of life is dropped quietly by
                // setting it to "NULL".
                if (sENDOFLIFE.Length > 0 && sENDOFLIFE != "NULL")
                {
                    WSecurity.CSecurity osecurity = new WSecurity.CSecurity(ref oTools);
                    bool bCanAdd = false;
                    // The check runs against this genealogy and the current login. It fills
                    // sMessage when it refuses with a reason, and that decides between asking the
                    // user and dropping the date quietly.
                    bCanAdd = osecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENTGENEALOGY, this.iDOC_GENO_Key, oTools.LoginName.ToString(), WSecurity.CSecurity.SecurityAccess.OBSOLOTEDOCUMENT, ref sMessage);
                    if (!bCanAdd)
                    {
                        if (sMessage.Length > 0)
                        {
                            if (MessageBox.Show("You have specified the 'End of life' for the document, to define 'End of life' user need to have 'Obsolete' security permission in the document genealogy. Do you want to add the document to Wrench without End of life?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                return -1;
                        }
                        // Setting the "NULL" sentinel also makes the outer condition false on a
                        // repeated save, so the user is not asked about the end of life again.
                        sENDOFLIFE = "NULL";
                    }

                }


                sError = String.Empty;
                // A new gateway and an empty schema are created on each save, so rows from an
                // earlier attempt never reach AddDocument.
                oGateWay = new Nucleus_GateWay.cDocument(ref oTools);
                oDsSchema = new DataSet();

                // The ADD_DOCUMENT schema must be loaded before mapping, because every later step
                // writes into its INPUT_MAIN and DOCUMENT_CUSTOM_PROPERTY tables.
                if (oGateWay.GetSchema_Document(Shared.NucleusEnumerators.Document.Operations.ADD_DOCUMENT, ref oDsSchema, ref sError) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                {
                    // A schema load failure becomes a plain Exception, so the outer handler both
                    // shows and logs it.
                    throw new System.Exception(sError);
                }

                // The wait cursor covers the default-workflow lookup and the mapping.
                // AssignProjectDefaultWorkflow returns at once when iORDERID is -2, a team is
                // already set, or workflow is prevented.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                // Assign default work flow
                AssignProjectDefaultWorkflow(iDOC_GENO_Key, iORDERID);


                // To mapp the collected document Properties to a pre defiend structure in the Nucleus.
                iRCount = MappDocumentPropertiestoNucleus(ref oDsSchema, ref sMessage);
                if (iRCount != 1)
                {
                    if (sMessage.Length > 0)
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return -1;
                }

                // The cursor returns to default before the template checks, because they may ask
                // the user a question.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                // A template row with no ORIGINAL_F_NAME holds only definitions. When no template
                // file name was chosen either, the save always stops, and the user can first view
                // the mapping definitions.
                if (SelectedOption == FileOptions.WrenchTemplates)
                {
                    if (oDrSelectedTemplateInfo != null)
                    {
                        if (oDrSelectedTemplateInfo["ORIGINAL_F_NAME"].ToString().Trim().Length == 0)
                        {
                            string sTemplateMsg = string.Empty;
                            if (sSelectedTemplateName.Length == 0)
                            {
                                sTemplateMsg = "The template you are selected does not contain a file and only template definitions exist.  \nYou need to select a physical file matching with these template definitions.  \n\nDo you want to see the template definitions?";

                                if (System.Windows.Forms.MessageBox.Show(sTemplateMsg, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                {
                                    // The definitions dialog title names the selected template,
                                    // taken from TEMPLATE_NAME.
                                    sTemplateMsg = "Template mapping for '" + oDrSelectedTemplateInfo["TEMPLATE_NAME"].ToString() + "'";
                                    // Definitions are shown only when the row carries a non-blank
                                    // TEMPLATE_ID, which is converted from its trimmed text.
                                    if (oDrSelectedTemplateInfo["TEMPLATE_ID"].ToString().Trim().Length > 0)
                                    {
                                        if (oDocTool == null)
                                            oDocTool = new Utilities.DocumentTools(ref oTools);
                                        oDocTool.ShowTemplateMappingDefinition(Convert.ToInt32(oDrSelectedTemplateInfo["TEMPLATE_ID"].ToString().Trim()), sTemplateMsg);
                                    }

                                }

                                // The save returns -1 even after the definitions were viewed, so
                                // the user has to choose a matching file and save again.
                                return -1;
                            }
                        }
                    }
                }

                #region COPY THE FILE TO TEMP
                // Only the file/folder option copies the source to a temp path. That path is
                // deleted near the end when SHOW_UPLOAD_MANAGER is 0.
                if (SelectedOption == FileOptions.Selectfileorfolder)
                {
                    // CopyFiletoTemp returns 1 without copying for an empty name or a folder. A
                    // file that cannot be written in place is copied to the system temp folder,
                    // bLinkflag becomes true and sOutTempPath names the copy. A zero-length file
                    // is refused with its message.
                    iRCount = CopyFiletoTemp(ref bLinkflag, ref sOutTempPath, ref sMessage);
                    if (iRCount != 1)
                    {
                        if (sMessage.Length > 0)
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return -1;
                    }
                    // Stored in a form field so the temp path outlives this method.
                    sCopiedOutTempPath = sOutTempPath.ToString();

                }

                #endregion

                // Associated-document rows, when present, become the file set that the link-type
                // and 3D handlers below work on and may replace.
                if (oDsDocAsso != null && oDsDocAsso.Tables.Count > 0 && oDsDocAsso.Tables[0].Rows.Count > 0)
                {
                    // Only the reference is copied. Both variables point at the same DataSet, so
                    // marking FILES rows through oDsFiledxf later also changes oDsDocAsso, unless
                    // HandleLinktypefile swaps in another set.
                    oDsFiledxf = oDsDocAsso;
                }

                #region To SAVE LINKTYPE FILE IN _LINKS FOLDER WHEN LINKTYPE CHECK BOX IS CHECKED
                // This can fill oDsAsTransData and set bClearXRefPath. Both drive the
                // FETCH_MODE/FETCH_OPTION copy and the xref relation step after the document is
                // added.
                iRCount = HandleLinktypefile(bLinkflag, sOutTempPath, ref bClearXRefPath, ref oDsAsTransData, ref oDsFiledxf, ref sMessage);
                if (iRCount != 1)
                {
                    if (sMessage.Length > 0)
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return -1;
                }
                // Both link-type results are stored on the form, so they outlive this method.
                bIsClearXrefPath = bClearXRefPath;
                oDsDocStr = oDsFiledxf;
                #endregion

                #region To HANDLE 3D FILES
                // Runs after the link-type step, so it sees the file set that step may have
                // replaced.
                iRCount = HandleThreeDFiles(oDsFiledxf, ref sMessage);
                if (iRCount != 1)
                {
                    if (sMessage.Length > 0)
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return -1;
                }

                #endregion

                // LOV_ID of the current selected value, or -1 when the selection set does not know
                // it. It is reset before each value is checked.
                int iSprefixID = -1;

                // PUSH FILE INFORMATION TO NUCLEUS FOR UPLOADING
                if (oDsSchema != null && oDsSchema.Tables.Count > 0 && oDsSchema.Tables[0].Rows.Count > 0)
                {
                    // The wait cursor stays on while the schema is filled, the upload runs and
                    // AddDocument is called.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    // When replying with the original file unchanged, the new document reuses the
                    // grandparent's template id, and the check-out prompt is forced later.
                    if (iParent_Doc_id > 0 && iParentCorMailId > 0 && iReplyWithOrgFile == 1)
                    {
                        // Both names are upper-cased first, so "Reply.DOCX" and "reply.docx" count
                        // as the same file. A grandparent template id of 0 or less skips the
                        // override.
                        if (sReplyOrgFname.ToUpper().Equals(txtFN.Text.ToUpper()) && iGrandParentTempID > 0)
                        {
                            oDsSchema.Tables["INPUT_MAIN"].Rows[0]["TEMPLATE_ID"] = iGrandParentTempID;
                            bCheckOut = true;
                        }
                    }


                    // A correspondence reference number is resolved to its parent correspondence
                    // id, and that id is written back so the reply link after the add uses it.
                    if (oDsDocumentSchema.Tables.Contains("ADDITIONAL_VALUES") && oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["CORRESPONDENCE_REF_NO"].ToString().Length > 0)
                    {
                        // AddasReply must return 1 and fill iPID. Any other result throws with
                        // sError, which the outer handler shows and logs before anything is saved.
                        if (AddasReply(oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["CORRESPONDENCE_REF_NO"].ToString(), ref iPID, ref sError) != 1) throw new System.Exception(sError);
                        oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["PARENT_CORR_ID"] = iPID;
                    }

                    // iPID is still -1 only when no reference number was resolved above. In that
                    // case an already stored PARENT_CORR_ID is used. TryParse leaves 0 when the
                    // value is not numeric.
                    if (iPID == -1 && oDsDocumentSchema.Tables.Contains("ADDITIONAL_VALUES") && oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["PARENT_CORR_ID"].ToString().Length > 0)
                    {
                        Int32.TryParse(oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["PARENT_CORR_ID"].ToString(), out iPID);
                    }

                    // Only the first SOURCE_DATA row is used. A link-type set without SOURCE_DATA
                    // rows leaves the fetch values of INPUT_MAIN as the schema left them.
                    if (oDsAsTransData != null && oDsAsTransData.Tables.Count > 0 && oDsAsTransData.Tables.Contains("SOURCE_DATA"))
                    {
                        if (oDsAsTransData.Tables["SOURCE_DATA"].Rows.Count > 0 && oDsAsTransData.Tables["SOURCE_DATA"].Rows[0] != null)
                        {
                            oDsSchema.Tables["INPUT_MAIN"].Rows[0]["FETCH_MODE"] = oDsAsTransData.Tables["SOURCE_DATA"].Rows[0]["FETCH_MODE"];
                            oDsSchema.Tables["INPUT_MAIN"].Rows[0]["FETCH_OPTION"] = oDsAsTransData.Tables["SOURCE_DATA"].Rows[0]["FETCH_OPTION"];

                        }
                    }

                    // With the upload manager off, the file is uploaded directly here and
                    // INPUT_MAIN points at the uploaded copy. sLocalFilePath takes priority over
                    // the text box. If UploadFile does not return 1, the row keeps its schema
                    // values and the save goes on.
                    if (oTools.ShowUploadManager == 0)
                    {
                        if (sLocalFilePath.Length > 0)
                        {
                            Nucleus_GateWay.cFileManager oFileManager = new Nucleus_GateWay.cFileManager(ref oTools);
                            string sUploadedFilePath = string.Empty;
                            int iUploadStatus = -1;
                            int iUploadFileID = -1;

                            // UploadFile gets -1 as the file id and null for its last argument.
                            // The uploaded path comes back through sUploadedFilePath and is used
                            // only when the call returns 1.
                            if (oFileManager.UploadFile(sLocalFilePath, ref sUploadedFilePath, ref iUploadStatus, ref sError, iUploadFileID, null) == 1)
                            {
                                oDsSchema.Tables["INPUT_MAIN"].Rows[0]["FILE_URL"] = sUploadedFilePath;
                                // FILE_NAME holds only the name part, for example plan.pdf, while
                                // SOURCE_FILE_LOCATION keeps the full local path. IS_ENCRYPTED is
                                // set to 0 for the uploaded copy.
                                oDsSchema.Tables["INPUT_MAIN"].Rows[0]["FILE_NAME"] = Path.GetFileName(sLocalFilePath);
                                oDsSchema.Tables["INPUT_MAIN"].Rows[0]["SOURCE_FILE_LOCATION"] = sLocalFilePath;
                                oDsSchema.Tables["INPUT_MAIN"].Rows[0]["IS_ENCRYPTED"] = 0;
                            }
                        }
                        else if (txtFN.Text.Length > 0)
                        {
                            // Same upload as above, but it uses the text box path when no separate
                            // local path was set.
                            Nucleus_GateWay.cFileManager oFileManager = new Nucleus_GateWay.cFileManager(ref oTools);
                            string sUploadedFilePath = string.Empty;
                            int iUploadStatus = -1;
                            int iUploadFileID = -1;

                            if (oFileManager.UploadFile(txtFN.Text, ref sUploadedFilePath, ref iUploadStatus, ref sError, iUploadFileID, null) == 1)
                            {
                                oDsSchema.Tables["INPUT_MAIN"].Rows[0]["FILE_URL"] = sUploadedFilePath;
                                oDsSchema.Tables["INPUT_MAIN"].Rows[0]["FILE_NAME"] = Path.GetFileName(txtFN.Text);
                                oDsSchema.Tables["INPUT_MAIN"].Rows[0]["SOURCE_FILE_LOCATION"] = txtFN.Text;
                                oDsSchema.Tables["INPUT_MAIN"].Rows[0]["IS_ENCRYPTED"] = 0;
                            }
                        }
                    }

                    //------Document added without physical file.
                    if (bSelectWithOutfile)
                    {
                        // A document added without a file is flagged so that no physical file is
                        // expected for it.
                        oDsSchema.Tables["INPUT_MAIN"].Rows[0]["IS_PHYSICAL_FILE_AVAILABLE"] = 0;
                    }

                    //----- FILL THE CUSTOM_PROPERTY COLLECTION

                    string sFieldName = string.Empty;
                    // Collects one "Invalid LOV" line per rejected property. A non-empty value
                    // stops the save before AddDocument.
                    string sMsgret = string.Empty;
                    int iCharID = -1;
                    int iClassID = -1;
                    int iLOVType = -1;
                    int iDataType = -1;
                    DataRow[] dRow = null;
                    DataRow[] drMain = null;

                    // Scope flags for one list property. bCanInLocalorGroup means
                    // project-restricted values exist for it, and bCanInAll means
                    // folder-restricted values exist. Both are reset for every property.
                    bool bCanInAll = false;
                    bool bCanInLocalorGroup = false;
                    aXMLval = new string[1];

                    // Project id used only for list value scoping, read from the ORDER_ID property
                    // row. It is separate from iORDERID and stays -1 when that row is missing.
                    int iOrderID = -1;
                    if (!(oDsDOCpropCommon == null && oDsDOCpropCommon.Tables.Count == 0) || oDsDOCpropCommon.Tables[0].Rows.Count != 0)
                    {
                        // The project id used to scope list values comes from the non-custom
                        // ORDER_ID property of the current view, not from iORDERID.
                        dRow = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='ORDER_ID' AND   ISNULL(IS_CUSTOM,0)= 0 AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                        if (dRow != null && dRow.Length != 0)
                        {
                            iOrderID = oTools.ConvertToInt(dRow[0]["DEFAULT_VALUE_INTERNAL"].ToString());

                        }
                    }
                    // Holds every candidate list value for this genealogy. It is filtered in
                    // memory for each property, so the database is read only once.
                    DataSet oDsChk = new DataSet();
                    // This loads every list value of list-type characteristics linked to this
                    // genealogy. The left joins add ORDER_ID and FOLDER_ID only where a value is
                    // enabled for this project or personal folder, and leave them null otherwise.
                    // The filters below pick the narrowest scope that has any rows.
                    aXMLval[0] = string.Format(@"*,
                            SELECT CLM.LOV_ID,CCM.CLASS_ID,CLM.CHAR_ID,CLM.LOV_VALUE, CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY, CPV.ORDER_ID, CFV.FOLDER_ID
                            FROM CUSTOM_LOV_MSTR CLM 
                            INNER JOIN CUSTOM_CHAR_MSTR CM  ON CM.CHAR_ID=CLM.CHAR_ID  
                            INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID AND  CCM.CHAR_ID=CLM.CHAR_ID  
                            INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CCL ON CCL.CLASS_ID=CCM.CLASS_ID AND CCL.OBJ_TYPE=0 AND OBJ_TYPE_ID={0} 
                            LEFT JOIN CUSTOM_PROJECT_LOV CPV on CPV.LOV_ID=CLM.LOV_ID AND CPV.ORDER_ID={1}
                            LEFT JOIN PERSONAL_FOLDER_CUSTOM_CHAR_LOV CFV on CFV.LOV_ID=CLM.LOV_ID AND CFV.FOLDER_ID={2}
                            WHERE CM.LOV_TYPE=1 
                            ORDER BY CLM.CLASS_ID,CLM.CHAR_ID", this.iDOC_GENO_Key, iOrderID, iFolderID);
                    // A failed lookup aborts before anything is written, because list values could
                    // not be checked.
                    if (oTools.GetData(oTools.Native, aXMLval, ref oDsChk, ref sMessage) != 1)
                    {
                        if (sMessage.Length > 0)
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return -1;
                    }
                    else
                    {
                        // GetData can return 1 with no table. That case still counts as a failure,
                        // because list values could not be checked.
                        if (oDsChk == null || oDsChk.Tables.Count == 0)
                        {
                            MessageBox.Show("Failed to validate custom property", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return -1;
                        }
                    }

                    if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                    {
                        #region TO MAP CUSTOM PROPERTIES TO NUCLEUS SCHEMA
                        // Each custom property produces one or more DOCUMENT_CUSTOM_PROPERTY rows.
                        // List-type properties get one row per selected value, and all others get
                        // exactly one row.
                        for (int i1 = 0; i1 < oDsCustom.Tables[0].Rows.Count; i1++)
                        {
                            // Resets the working values before they are read from this property
                            // row.
                            sSelOptions = null;
                            sFieldName = string.Empty;
                            iCharID = -1; iClassID = -1; iLOVType = -1; iDataType = -1;

                            sFieldName = oDsCustom.Tables[0].Rows[i1]["CHAR_NAME"].ToString();
                            iCharID = oTools.ConvertToInt(oDsCustom.Tables[0].Rows[i1]["CHAR_ID"].ToString());
                            iClassID = oTools.ConvertToInt(oDsCustom.Tables[0].Rows[i1]["CLASS_ID"].ToString());
                            iLOVType = oTools.ConvertToInt(oDsCustom.Tables[0].Rows[i1]["LOV_TYPE"].ToString());
                            iDataType = oTools.ConvertToInt(oDsCustom.Tables[0].Rows[i1]["DATA_TYPE"].ToString());

                            // LOV_TYPE 1 is the same list type the lookup query filters on, so
                            // only these properties are checked against oDsChk. Every other type
                            // takes the single-row path below.
                            if (iLOVType == 1)
                            {
                                // List values arrive as a comma-separated selection, and empty
                                // pieces are dropped. For example, "A,,B" yields two rows, for A
                                // and B.
                                sSelOptions = oDsCustom.Tables[0].Rows[i1]["CHAR_VALUE"].ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                if (sSelOptions.Length > 0)
                                {

                                    // Clears the match results and scope flags, so each list
                                    // property's scope is worked out from scratch.
                                    drMain = null; dRow = null;
                                    bCanInLocalorGroup = false;
                                    bCanInAll = false;

                                    // Project-plus-folder scope applies only when both the temp
                                    // project and the folder are set. A match there allows both
                                    // narrower scopes at once.
                                    if (iTmpORDERID > 0 && iFolderID > 0)
                                    {
                                        // Example: with iOrderID 7, iFolderID 3 and a matching
                                        // row, both flags become true. Later, only values enabled
                                        // for project 7 and folder 3 pass.
                                        dRow = oDsChk.Tables[0].Select("CHAR_ID=" + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString() + " AND ORDER_ID=" + iOrderID.ToString() + " AND FOLDER_ID=" + iFolderID.ToString());

                                        if (dRow.Length > 0)
                                        {
                                            bCanInLocalorGroup = true;
                                            bCanInAll = true;
                                        }
                                    }

                                    // Falls back to project-only scope when the characteristic has
                                    // values restricted to this project.
                                    if (iOrderID > 0 && !bCanInLocalorGroup)
                                    {
                                        // Example: iOrderID 7, no folder, and some values enabled
                                        // for project 7 set only bCanInLocalorGroup, so only those
                                        // values are accepted. With no such rows both flags stay
                                        // false, and any list value of the characteristic passes.
                                        dRow = oDsChk.Tables[0].Select("CHAR_ID=" + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString() + " AND ORDER_ID=" + iOrderID.ToString());

                                        if (dRow.Length > 0)
                                        {
                                            bCanInLocalorGroup = true;
                                        }
                                    }

                                    // Folder-only scope applies when the characteristic has values
                                    // restricted to this personal folder.
                                    if (iFolderID > 0 && !bCanInAll)
                                    {
                                        // Runs unless the project-and-folder match already set
                                        // bCanInAll. It can combine with a project match, which
                                        // leads to the first branch below.
                                        dRow = oDsChk.Tables[0].Select("CHAR_ID=" + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString() + " AND FOLDER_ID=" + iFolderID.ToString());

                                        if (dRow.Length > 0)
                                        {
                                            bCanInAll = true;
                                        }
                                    }

                                    // One DOCUMENT_CUSTOM_PROPERTY row is added per accepted
                                    // value, in the order the user listed the values.
                                    for (int j1 = 0; j1 < sSelOptions.Length; j1++)
                                    {
                                        iSprefixID = -1;
                                        // The user's chosen display text is mapped back to its
                                        // LOV_ID where the selection set knows it. Matching by id
                                        // is preferred over matching by display text below.
                                        if (oDsSelectedLOV != null && oDsSelectedLOV.Tables.Count != 0 && oDsSelectedLOV.Tables[0].Rows.Count > 0)
                                        {
                                            // Values are passed through CompileSQL before being
                                            // embedded in the quoted filter text.
                                            drMain = oDsSelectedLOV.Tables[0].Select("CHAR_ID=" + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString() + " AND LOV_DISPLAY='" + oTools.CompileSQL(sSelOptions[j1].ToString()) + "'");
                                            if (drMain.Length > 0)
                                            {
                                                // When the same display text appears twice, only the
                                                // first matching selection row is used.
                                                iSprefixID = oTools.ConvertToInt(drMain[0]["LOV_ID"].ToString());

                                            }
                                        }

                                        // These four branches apply the scope worked out above. If
                                        // a characteristic has any project- or folder-restricted
                                        // values, only those values are accepted.
                                        if (bCanInLocalorGroup && bCanInAll)
                                        {
                                            // Both scopes: matches by LOV_ID when it is known,
                                            // otherwise by display text, and in either case
                                            // requires the row's ORDER_ID and FOLDER_ID.
                                            if (iSprefixID > 0)
                                            {
                                                drMain = oDsChk.Tables[0].Select("CHAR_ID=" + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString() + " AND LOV_ID=" + iSprefixID.ToString() + " AND ORDER_ID=" + iOrderID.ToString() + " AND FOLDER_ID=" + iFolderID.ToString());
                                            }
                                            else
                                            {
                                                drMain = oDsChk.Tables[0].Select("CHAR_ID=" + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString() + " AND ORDER_ID=" + iOrderID.ToString() + " AND FOLDER_ID=" + iFolderID.ToString() + " AND LOV_DISPLAY='" + oTools.CompileSQL(sSelOptions[j1].ToString()) + "'");
                                            }
                                        }
                                        else if (bCanInLocalorGroup && !bCanInAll)
                                        {

                                                // Project scope only: the value must be enabled for
                                                // iOrderID, matched by id or, failing that, by
                                                // display text.
                                                if (iSprefixID > 0)
                                                {
                                                    drMain = oDsChk.Tables[0].Select("CHAR_ID=" + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString() + " AND LOV_ID=" + iSprefixID.ToString() + " AND ORDER_ID=" + iOrderID.ToString());
                                                }
                                                else
                                                {
                                                    drMain = oDsChk.Tables[0].Select("CHAR_ID=" + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString() + " AND ORDER_ID=" + iOrderID.ToString() + " AND LOV_DISPLAY='" + oTools.CompileSQL(sSelOptions[j1].ToString()) + "'");
                                                }

                                        }
                                        else if (!bCanInLocalorGroup && bCanInAll)
                                        {
                                            // Folder scope only: the value must be enabled for
                                            // iFolderID, matched by id or, failing that, by
                                            // display text.
                                            if (iSprefixID > 0)
                                            {
                                                drMain = oDsChk.Tables[0].Select("CHAR_ID=" + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString() + " AND LOV_ID=" + iSprefixID.ToString() + " AND FOLDER_ID=" + iFolderID.ToString());
                                            }
                                            else
                                            {
                                                drMain = oDsChk.Tables[0].Select("CHAR_ID=" + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString() + " AND FOLDER_ID=" + iFolderID.ToString() + " AND LOV_DISPLAY='" + oTools.CompileSQL(sSelOptions[j1].ToString()) + "'");
                                            }

                                        }
                                        else if (!bCanInLocalorGroup && !bCanInAll)
                                        {
                                            // No restricted values exist, so any list value of
                                            // this characteristic and class is accepted.
                                            if (iSprefixID > 0)
                                            {
                                                drMain = oDsChk.Tables[0].Select("CHAR_ID=" + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString() + " AND LOV_ID=" + iSprefixID.ToString());
                                            }
                                            else
                                            {
                                                drMain = oDsChk.Tables[0].Select("CHAR_ID=" + iCharID.ToString() + " AND CLASS_ID=" + iClassID.ToString() + " AND LOV_DISPLAY='" + oTools.CompileSQL(sSelOptions[j1].ToString()) + "'");
                                            }

                                        }
                                        // The first value not found in scope stops that property's
                                        // remaining values. The messages are collected and shown
                                        // once, before AddDocument, so nothing is saved.
                                        if (drMain.Length == 0)
                                        {
                                            // Example: "A,X,B" with X invalid adds a row for A
                                            // only, and the message names the property by its
                                            // CHAR_NAME.
                                            sMsgret += "Invalid LOV given for " + sFieldName + ".\r\n";
                                            break;
                                        }
                                        // PROCESS_ID 1 and OBJECT_TYPE 10 are the same for every
                                        // custom property row. OBJECT_ID comes from OBJ_TYPE_ID
                                        // and CHAR_FIELD from FIELD_NAME, while CHAR_NAME is used
                                        // only in messages.
                                        drINPUT_MAIN = oDsSchema.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
                                        drINPUT_MAIN["PROCESS_ID"] = 1;
                                        drINPUT_MAIN["OBJECT_ID"] = oDsCustom.Tables[0].Rows[i1]["OBJ_TYPE_ID"].ToString();
                                        drINPUT_MAIN["OBJECT_TYPE"] = 10;
                                        drINPUT_MAIN["CHAR_FIELD"] = oDsCustom.Tables[0].Rows[i1]["FIELD_NAME"].ToString();

                                        // A matched row with an empty LOV_ID stores an empty value
                                        // instead of a list reference.
                                        if (drMain[0]["LOV_ID"].ToString() != "")
                                            drINPUT_MAIN["LOV_ID"] = drMain[0]["LOV_ID"].ToString();
                                        else
                                            drINPUT_MAIN["CHAR_VALUE"] = string.Empty;

                                        oDsSchema.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(drINPUT_MAIN);


                                    }
                                }
                                else
                                {


                                    // A list-type property with no selection still gets a row with
                                    // an empty value.
                                    drINPUT_MAIN = oDsSchema.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
                                    drINPUT_MAIN["PROCESS_ID"] = 1;
                                    drINPUT_MAIN["OBJECT_ID"] = oDsCustom.Tables[0].Rows[i1]["OBJ_TYPE_ID"].ToString();
                                    drINPUT_MAIN["OBJECT_TYPE"] = 10;
                                    drINPUT_MAIN["CHAR_FIELD"] = oDsCustom.Tables[0].Rows[i1]["FIELD_NAME"].ToString();
                                    drINPUT_MAIN["CHAR_VALUE"] = string.Empty;

                                    oDsSchema.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(drINPUT_MAIN);

                                }
                            }
                            else
                            {

                                // Non-list properties always get exactly one row. Its value
                                // depends on the data type and on whether anything was entered.
                                drINPUT_MAIN = oDsSchema.Tables["DOCUMENT_CUSTOM_PROPERTY"].NewRow();
                                drINPUT_MAIN["PROCESS_ID"] = 1;
                                drINPUT_MAIN["OBJECT_ID"] = oDsCustom.Tables[0].Rows[i1]["OBJ_TYPE_ID"].ToString();
                                drINPUT_MAIN["OBJECT_TYPE"] = 10;
                                drINPUT_MAIN["CHAR_FIELD"] = oDsCustom.Tables[0].Rows[i1]["FIELD_NAME"].ToString();
                                // Date properties (data type 3) are parsed with the current
                                // culture and stored as "yyyy/MM/dd HH:mm" in en-US, so the stored
                                // text does not depend on the user's locale.
                                if (iDataType == 3 && oDsCustom.Tables[0].Rows[i1]["CHAR_VALUE"].ToString().Trim().Length > 0)
                                    drINPUT_MAIN["CHAR_VALUE"] = Convert.ToDateTime(oDsCustom.Tables[0].Rows[i1]["CHAR_VALUE"].ToString()).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                                else if (oDsCustom.Tables[0].Rows[i1]["CHAR_VALUE"].ToString().Trim().Length > 0)
                                {
                                    // Non-date text is stored exactly as entered, without
                                    // trimming.
                                    drINPUT_MAIN["CHAR_VALUE"] = oDsCustom.Tables[0].Rows[i1]["CHAR_VALUE"].ToString();
                                }
                                else
                                    drINPUT_MAIN["CHAR_VALUE"] = DBNull.Value;

                                // A blank non-date value is stored as DBNull, while an empty list
                                // selection stores an empty string.
                                oDsSchema.Tables["DOCUMENT_CUSTOM_PROPERTY"].Rows.Add(drINPUT_MAIN);
                            }

                        }

                        // Marks all schema rows unchanged before AddDocument. This happens only
                        // when custom properties exist.
                        oDsSchema.AcceptChanges();

                        #endregion
                    }

                    // Example: two properties with invalid values give two lines in one message,
                    // and nothing has been written to the server.
                    if (sMsgret.Trim().Length > 0)
                    {
                        MessageBox.Show(sMsgret, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return -1;
                    }

                    //================ TO MAP NOTIFICATION RESPONSBILE

                    bool bAssign = true;

                    if (oDsNotification != null && oDsNotification.Tables.Count > 0 && oDsNotification.Tables[0].Rows.Count > 0)
                    {

                        bAssign = false;
                    }

                    #region To display Matching Tasks based on Project


                    // Matching tasks are looked up only when the check is allowed, no task is
                    // preselected, and this is not an associated-document add. A result of -3
                    // cancels the save.
                    if (iAllowCheck == 1 && iTaksID <= 0 && iAssociatedDocuments == 0)
                    {
                        // MatchingTasks fills oDs_MatchingTasks by ref. The same DataSet is used
                        // later when the new document is referred to tasks.
                        DocumentTools oWBSTools = new DocumentTools(ref oTools);
                        iResult = oWBSTools.MatchingTasks(iAllowCheck, oDsSchema, ref oDs_MatchingTasks, ref sMessage, null);
                        // Any other result, including a failure, lets the save continue.
                        if (iResult == -3)
                        {
                            return -1;
                        }
                    }
                    #endregion

                    // A new document for a release transmittal must not be doc type 2 and must
                    // have no workflow team. When it has a project, that project must equal the
                    // transmittal's project.
                    if (bNewDocForReleaseTransmittal)
                    {
                        if (oDsSchema != null && oDsSchema.Tables.Count > 0 && oDsSchema.Tables[0].Rows.Count > 0)
                        {


                            if (oDsSchema.Tables[0].Rows[0]["DOC_TYPE"] != null)
                            {
                                // Example: DOC_TYPE 2 stops here, and a workflow team id above 0
                                // stops at the next check.
                                if (oTools.ConvertToInt(oDsSchema.Tables[0].Rows[0]["DOC_TYPE"].ToString()) == 2)
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9537), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return -1;
                                }
                            }

                            if (oDsSchema.Tables[0].Rows[0]["DOC_WF_TEAM_ID"] != null)
                            {
                                if (oTools.ConvertToInt(oDsSchema.Tables[0].Rows[0]["DOC_WF_TEAM_ID"].ToString()) > 0)
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9538), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    return -1;
                                }
                            }

                            if (oDsSchema.Tables[0].Rows[0]["ORDER_ID"] != null)
                            {
                                if (oTools.ConvertToInt(oDsSchema.Tables[0].Rows[0]["ORDER_ID"].ToString()) > 0)
                                {
                                    // Example: document project 12 with transmittal project 12
                                    // passes, while 15 against 12 stops. Project 12 with no
                                    // transmittal project stops with a different message, and a
                                    // document without a project skips the comparison.
                                    if (iOrderIdFromTransmittal > 0)
                                    {
                                        if (!(iOrderIdFromTransmittal == oTools.ConvertToInt(oDsSchema.Tables[0].Rows[0]["ORDER_ID"].ToString())))
                                        {
                                            MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9539), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                            return -1;
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9540), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        return -1;
                                    }
                                }
                            }
                        }
                    }

                    // To Check Mail Settings
                    aXMLval = new string[1];
                    // The user's ADD_DOC_MAIL setting decides the last AddDocument argument. A
                    // missing setting row leaves iAddDocMail unchanged.
                    aXMLval[0] = "*,SELECT ISNULL(ADD_DOC_MAIL,0)ADD_DOC_MAIL FROM MESSAGE_SETTING WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                    // Only whether a row comes back decides whether iAddDocMail changes. Otherwise
                    // it keeps the value the form already had.
                    iRCount = oTools.GetData(oTools.Native, aXMLval, ref oDsUsr, ref sMessage);
                    if (oDsUsr != null && oDsUsr.Tables.Count > 0 && oDsUsr.Tables[0].Rows.Count > 0)
                        Int32.TryParse(oDsUsr.Tables[0].Rows[0]["ADD_DOC_MAIL"].ToString(), out iAddDocMail);

                    if (iAddDocMail == 1)
                        bFlag = true;
                    else bFlag = false;

                    // On failure, when the genealogy does not allow changing the numbering logic
                    // and the same number and sheet already exist, the number is cleared from the
                    // grid so the user must pick another. The error is rethrown either way.
                    if ((int)oGateWay.AddDocument(ref oDsSchema, ref sError, true, bFlag) == -1)
                    {

                        // The duplicate check runs only when both DOC_NO and SHEET_NO are
                        // non-blank.
                        if (oDsSchema.Tables["INPUT_MAIN"].Rows[0]["DOC_NO"].ToString().Trim().Length > 0 && oDsSchema.Tables["INPUT_MAIN"].Rows[0]["SHEET_NO"].ToString().Trim().Length > 0)
                        {
                            string sValue = string.Empty;
                            // The batch returns a row only when the genealogy forbids changing the
                            // numbering logic and DOC_INFO already has this number and sheet.
                            // Otherwise sValue stays empty and the grid is left alone.
                            string sSQL = string.Format(@"IF EXISTS(SELECT * FROM DP_LEVEL_DOC WHERE CAN_CHANGE_NUM_LOGIC=0 AND  GENO_KEY={0})	
                                            SELECT DOC_NO FROM DOC_INFO WHERE DOC_NO =N'{1}'  AND SHEET_NO=N'{2}'", oDsSchema.Tables["INPUT_MAIN"].Rows[0]["GENO_KEY"].ToString(), oTools.CompileSQL(oDsSchema.Tables["INPUT_MAIN"].Rows[0]["DOC_NO"].ToString()), oTools.CompileSQL(oDsSchema.Tables["INPUT_MAIN"].Rows[0]["SHEET_NO"].ToString()));
                            oTools.GetFieldValue(sSQL, ref sValue, ref sMessage);

                            if (sValue.Trim().Length > 0)
                            {
                                // Finds the DOC_NO row of the current view in the property grid's
                                // data.
                                DataRow[] drDocNoLst = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_NO' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                                if (drDocNoLst != null && drDocNoLst.Length != 0)
                                {
                                    int iIndex = -1;

                                    // The focused handle is kept so focus can be moved away and
                                    // then returned.
                                    iIndex = grdviewDoc.FocusedRowHandle;
                                    // For task documents, the number is cleared only when the task
                                    // has no fixed DOC_NO, so a number that comes from the task is
                                    // kept.
                                    if (iTaskDocument != 1)
                                    {
                                        // The column is made editable before the number is
                                        // cleared, and the change is accepted so the grid shows an
                                        // empty number.
                                        grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = false;
                                        drDocNoLst[0]["DEFAULT_VALUE"] = DBNull.Value;
                                        oDsDOCpropCommon.Tables[0].AcceptChanges();

                                        // Assigning focused row value again restricts the read only behaviour
                                        try
                                        {
                                            // Moving focus off the row and back applies the
                                            // changed read-only state to the focused cell. Row 0
                                            // moves down first, other rows move up first.
                                            if (iIndex == 0)
                                            {
                                                grdviewDoc.FocusedRowHandle = iIndex + 1;
                                            }
                                            else if (iIndex > 0)
                                            {
                                                grdviewDoc.FocusedRowHandle = iIndex - 1;
                                            }

                                            grdviewDoc.FocusedRowHandle = iIndex;
                                        }
                                        catch { }
                                    }
                                    else if (iTaskDocument == 1)
                                    {
                                        string sSrchstr = string.Empty;
                                        // To Get Doc No From DOC_INFO
                                        sSrchstr = "(TASK_ID=" + iTaksID.ToString() + ")";
                                        DataSet osTasks = new DataSet();
                                        DocumentTools oDocTools = new DocumentTools(ref oTools);

                                        if (sSrchstr != string.Empty)
                                        {
                                            oDocTools.GetTaskDetails(ref osTasks, sSrchstr, ref sMessage);
                                        }

                                        if (osTasks != null && osTasks.Tables.Count > 0 && osTasks.Tables[0].Rows.Count > 0)
                                        {
                                            // The number is cleared only when the task has no
                                            // DOC_NO of its own.
                                            if (osTasks.Tables[0].Rows[0]["DOC_NO"].ToString().Trim().Length == 0)
                                            {
                                                grdviewDoc.Columns["DEFAULT_VALUE"].OptionsColumn.ReadOnly = false;
                                                drDocNoLst[0]["DEFAULT_VALUE"] = DBNull.Value;
                                                oDsDOCpropCommon.Tables[0].AcceptChanges();

                                                // Assigning focused row value again restricts the read only behaviour
                                                try
                                                {
                                                    if (iIndex == 0)
                                                    {
                                                        grdviewDoc.FocusedRowHandle = iIndex + 1;
                                                    }
                                                    else if (iIndex > 0)
                                                    {
                                                        grdviewDoc.FocusedRowHandle = iIndex - 1;
                                                    }

                                                    grdviewDoc.FocusedRowHandle = iIndex;
                                                }
                                                catch { }
                                            }
                                        }


                                    }
                                }
                            }
                        }
                        // Thrown after the grid handling in every case, so the outer handler shows
                        // and logs the gateway error and the method returns -1.
                        throw new System.Exception(sError);
                    }


                    // To Get valuesfrom Output Parameters in DataSet

                    if (oDsSchema.Tables["INPUT_MAIN"].Columns.Contains("IDOC_ID"))
                        Int32.TryParse(oDsSchema.Tables["INPUT_MAIN"].Rows[0]["IDOC_ID"].ToString(), out iDocID);

                    // Task documents run Add_selected_object once iDocID has been read from the
                    // output.
                    if (iTaskDocument == 1)
                    {
                        Add_selected_object();
                    }

                    // FILE_ID is read only when the output table has that column. Otherwise
                    // iFileID stays -1.
                    if (oDsSchema.Tables["INPUT_MAIN"].Columns.Contains("FILE_ID"))
                        Int32.TryParse(oDsSchema.Tables["INPUT_MAIN"].Rows[0]["FILE_ID"].ToString(), out iFileID);

                    // With _ADD_REVISION_ equal to 2 and no FILE_ID returned, the file id is read
                    // from DOC_INFO for the new document.
                    iAddRevision = oTools.ConvertToInt(oDsSchema.Tables["INPUT_MAIN"].Rows[0]["_ADD_REVISION_"].ToString());

                    if (iFileID < 0 && iAddRevision == 2)
                    {
                        int iRet = -1;
                        string[] arrQuery = new string[1];
                        DataSet oDstemp = new DataSet();

                        // Looks up the new document's FILE_ID by its IDOC_ID. A missing row leaves
                        // iFileID at -1, so the physical file is not saved.
                        arrQuery[0] = "*,SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID =  " + iDocID.ToString();
                        iRet = oTools.GetData(oTools.Native, arrQuery, ref oDstemp, ref sMessage);
                        if (oDstemp != null && oDstemp.Tables.Count > 0 && oDstemp.Tables[0].Rows.Count > 0)
                        {
                            Int32.TryParse(oDstemp.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileID);
                        }
                    }

                    #region Link To Project/Task when Add As Client Correspondence is Checked
                    // Correspondence is linked to the task when a task id exists. Otherwise it is
                    // linked to a project, taken from the correspondence order when CALLFOR_ORDER
                    // is "1" and from INPUT_MAIN otherwise. Object type 1 means task and 5 means
                    // project, and -2 means nothing to link.
                    if (iCalledForCorrespondence == 1 && LinkCorrespodence == 1)
                    {

                        if (oDsDocumentSchema.Tables.Contains("ADDITIONAL_VALUES"))
                        {
                            if (oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows.Count > 0)
                                Int32.TryParse(oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["TASK_ID"].ToString(), out iTaskID);

                            // The task type is set whenever ADDITIONAL_VALUES exists. When TASK_ID
                            // is blank, TryParse leaves iTaskID at 0, and the project branch below
                            // overrides the target.
                            iObjectID = iTaskID;
                            iObjectType = 1;
                        }

                        if (iTaskID < 1)
                        {
                            if (oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Columns.Contains("CALLFOR_ORDER") && oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["CALLFOR_ORDER"].ToString() == "1")
                            {
                                // Example: CALLFOR_ORDER "1" and CORRESPONDENCE_ORDER_ID "44" give
                                // object 44 of type 5. An id of 0 gives -2 and no link.
                                Int32.TryParse(oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["CORRESPONDENCE_ORDER_ID"].ToString(), out iTmpORDERID);
                                if (iTmpORDERID > 0)
                                {
                                    iObjectID = iTmpORDERID;
                                    iObjectType = 5;
                                }
                                else
                                {
                                    iObjectID = -2;
                                    iObjectType = -1;
                                }
                            }
                            else
                            {
                                // Without CALLFOR_ORDER, the project that AddDocument left in
                                // INPUT_MAIN is used.
                                Int32.TryParse(oDsSchema.Tables["INPUT_MAIN"].Rows[0]["ORDER_ID"].ToString(), out iTmpORDERID);
                                if (iTmpORDERID > 0)
                                {
                                    iObjectID = iTmpORDERID;
                                    iObjectType = 5;
                                }
                                else
                                {
                                    iObjectID = -2;
                                    iObjectType = -1;
                                }
                            }
                        }

                        // Linking is skipped for replies (iPID >= 1), because those are tied to
                        // their parent correspondence below.
                        if (iObjectID > 0 && iPID < 1)
                        {
                            // CORR_ID is an output of AddDocument for the new correspondence.
                            Int32.TryParse(oDsSchema.Tables["INPUT_MAIN"].Rows[0]["CORR_ID"].ToString(), out iCorrID);
                            Utilities.OrderTools oOT = new Utilities.OrderTools(ref oTools);
                            Utilities.WBSPublicTools oWBS = new Utilities.WBSPublicTools(ref oTools);

                            if (iObjectType == 5)
                            {
                                // The correspondence row's mail subject is passed as the link
                                // text. A result of -1 throws, so the error is shown and logged.
                                iRCount = oOT.LinkCorrespondenceToProject(iObjectID, iCorrID, oDsSchema.Tables["INPUT_DOC_CORRESPONDENCE"].Rows[0]["MAIL_SUBJECT"].ToString(), ref sError);
                                if (iRCount == -1)
                                    throw new System.Exception(sError);
                            }
                            else if (iObjectType == 1)
                            {
                                iRCount = oWBS.LinkCorrespondenceToTask(iObjectID, iCorrID, oDsSchema.Tables["INPUT_DOC_CORRESPONDENCE"].Rows[0]["MAIL_SUBJECT"].ToString(), ref sError);
                                if (iRCount == -1)
                                    throw new System.Exception(sError);
                            }
                            else
                            {
                                // Any other object type goes through the gateway's combined link
                                // call, which must return 1.
                                if (oGateWay.Link_Task_Project_Correspondence(iCorrID, -1, iCorrID, iObjectID, iObjectType, oDsSchema.Tables["INPUT_DOC_CORRESPONDENCE"].Rows[0]["MAIL_SUBJECT"].ToString(), "", ref sError) != 1)
                                {
                                    throw new System.Exception(sError);
                                }
                            }

                            oOT = null;
                            oWBS = null;
                        }
                    }
                    #endregion

                    #region Link as Parent/Reply Correspondence in nucleus, if Parent Corr Id is given
                    // PARENT_CORR_ID is parsed again here, so a reply link is made whenever the
                    // stored value is positive.
                    if (oDsDocumentSchema.Tables.Contains("ADDITIONAL_VALUES"))
                    {
                        Int32.TryParse(oDsDocumentSchema.Tables["ADDITIONAL_VALUES"].Rows[0]["PARENT_CORR_ID"].ToString(), out iPID);

                        if (iPID > 0)
                        {
                            if (oGateWay.GetSchemaLinkCorrespondence(ref oDsGWSchema, ref sError) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                            {
                                throw new System.Exception(sError);
                            }

                            drINPUT_MAIN = null;
                            // PARENT_CORR_ID is the correspondence being replied to, and
                            // REPLY_CORR_ID is the new one from AddDocument. The row is accepted
                            // before LinkCorrespondence reads the schema.
                            drINPUT_MAIN = oDsGWSchema.Tables["INPUT_MAIN"].NewRow();
                            drINPUT_MAIN["PROCESS_ID"] = 1;
                            drINPUT_MAIN["PARENT_CORR_ID"] = iPID;
                            drINPUT_MAIN["REPLY_CORR_ID"] = oDsSchema.Tables["INPUT_MAIN"].Rows[0]["CORR_ID"];


                            oDsGWSchema.Tables["INPUT_MAIN"].Rows.Add(drINPUT_MAIN);
                            oDsGWSchema.AcceptChanges();

                            if (oGateWay.LinkCorrespondence(ref oDsGWSchema, ref sError) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                            {
                                throw new System.Exception(sError);
                            }
                        }
                    }
                    #endregion
                    #region ADDING COMPONENT DETAILS

                    // Xref relations are built only for the required non-root components. The root
                    // row is marked with WRENCH_STATUS 1 first, and a failure here is only
                    // reported, because the document already exists.
                    if (oDsFiledxf != null && oDsFiledxf.Tables.Count > 0 && oDsFiledxf.Tables.Contains("FILES") &&
                       oDsFiledxf.Tables["FILES"].Rows.Count > 0 && oDsAsTransData != null && oDsAsTransData.Tables.Count > 0 && oDsAsTransData.Tables["SOURCE_DATA"].Rows.Count > 0)
                    {
                        DataRow[] dr_root = null;

                        // The root row is marked with WRENCH_STATUS 1 and accepted even when there
                        // are no required children to relate.
                        dr_root = oDsFiledxf.Tables["FILES"].Select("IS_ROOT=1");

                        if (dr_root.Length > 0)
                        {
                            dr_root[0]["WRENCH_STATUS"] = 1;
                            dr_root[0].AcceptChanges();
                        }
                        oDsFiledxf.Tables["FILES"].AcceptChanges();

                        DataRow[] dr = null;

                        // Only non-root rows with REQUIRED = 1 lead to CreateXRef_Relation.
                        // Optional rows on their own do not.
                        dr = oDsFiledxf.Tables["FILES"].Select("IS_ROOT =0 AND REQUIRED = 1");
                        if (dr.Length > 0)
                        {
                            oDocumentTools = null;
                            oDocumentTools = new DocumentTools(ref oTools);
                            if (oDocumentTools.CreateXRef_Relation(ref oDsAsTransData, ref oDsFiledxf, bClearXRefPath, ref sError) == -1)
                            {
                                // A relation failure is shown as information, and the save
                                // continues to the physical file step.
                                MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_6201), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }

                    #endregion

                    #region SAVING PHYSICAL FILE TO FOLDERS
                    // The physical file is saved only when a file id exists.
                    if (iFileID > 0)
                        iRCount = SaveFile(ref iFileID, ref sFILENAME, ref sFILEEXTENSION, ref iFolLocID, ref sExistingFileFullPath, ref sMessage);
                    // A failing SaveFile shows its message and returns -1, even though the
                    // document record already exists.
                    if (iRCount != 1)
                    {
                        if (sMessage.Length > 0)
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return -1;
                    }

                    string sDocStatus = string.Empty;
                    // Takes the upper-cased extension of the saved file name, for example ".PDF"
                    // for plan.pdf.
                    if (sFILENAME.Trim().Length > 0)
                    {
                        sDocStatus = System.IO.Path.GetExtension(sFILENAME).ToUpper();
                    }
                    // A fresh DocumentTools instance is used for the personal folder update and
                    // the send-mail step.
                    oDocTool = new Utilities.DocumentTools(ref oTools);
                    sPassFileType = sFILETYPE; // To Open Files

                    // From this point the document counts as added, and the result-message and
                    // check-out branches below depend on this value.
                    iScanFromFloorRes = 1;

                    // Adds the document to the personal folder. A failure is shown but does not
                    // undo the add.
                    if (FolderID > 0)
                    {
                        // The two -1 arguments and false are passed as fixed values. Only a
                        // negative result counts as failure, and a message is shown only when one
                        // was given.
                        if (oDocTool.UpdateInPersonalFolder(FolderID, iDocID, ref sMessage, -1, -1, false) < 0)
                        {
                            if (sMessage.Length > 0)
                                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }


                    #region Add Outlook Attachemnt 
                    if (SelectedOption == FileOptions.OutlooksMails)
                    {
                        // Needs the selection check box and an Attachments table in a DataSet with
                        // more than one table. Only rows with SelectAttachment = 1 are attached.
                        if (chkSelectMail.Checked && oDsOutlookMail != null && oDsOutlookMail.Tables.Count > 1 && oDsOutlookMail.Tables.Contains("Attachments"))
                        {
                            DataRow[] drAtt = oDsOutlookMail.Tables["Attachments"].Select("SelectAttachment = 1");
                            if (drAtt != null && drAtt.Length > 0)
                            {
                                iSecurity = 0;
                                // The form-level security object is created on first use and kept
                                // for later calls.
                                if (oNucSecurity == null) oNucSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
                                // Selected Outlook attachments are attached only with modify
                                // permission on the new document. Without it, a message is shown
                                // and the document stays without them.
                                eSecurityResult = oNucSecurity.CheckSecurity<Shared.NucleusEnumerators.Document.Security>(iDocID, Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, Shared.NucleusEnumerators.Document.Security.MODIFYDOCUMENT, oTools.LoginName, ref iSecurity, ref sMessage);
                                if (eSecurityResult != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS || iSecurity == Shared.NucleusEnumerators.SecurityAccess.NOPERMISSION)
                                {
                                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                                else
                                {
                                    // The attachments are linked to the internal revision
                                    // iINTREVNO of the new document.
                                    AddAttachmentsAsAssociated(iDocID, iINTREVNO, drAtt);
                                }
                            }
                        }
                    }
                    #endregion

                    aXMLval = new string[1];
                    // Per-user fetch settings for this file extension, if any, fix the fetch
                    // option and disable the fetch-mode choice.
                    aXMLval[0] = "*,SELECT FETCH_MODE, FETCH_OPTION,FILE_TYPE FROM USER_FETCH_MODE_SETTINGS  WHERE LOGIN_NAME=  N'" + oTools.CompileSQL(oTools.LoginName) + "' and FILE_TYPE=   N'" + oTools.CompileSQL(sFILEEXTENSION) + "'";
                    // The result goes into the form field oDsFetchOptions. With no row,
                    // iFetchOption and iDisableFetchMode keep their earlier values.
                    iResult = oTools.GetData(oTools.Native, aXMLval, ref oDsFetchOptions, ref sMessage);
                    if (oDsFetchOptions != null && oDsFetchOptions.Tables.Count > 0 && oDsFetchOptions.Tables[0].Rows.Count > 0)
                    {
                        Int32.TryParse(oDsFetchOptions.Tables[0].Rows[0]["FETCH_OPTION"].ToString(), out iFetchOption);
                        iDisableFetchMode = 1;
                    }

                    if (iDocID > 0)
                    {
                        string sLatestRevNo = string.Empty;
                        int iLatestDocID = -1;
                        frmDocDetails oDoc = new frmDocDetails(ref oTools);

                        // A details form is created only to call its latest-revision lookup, and
                        // the values it returns stay local to this block.
                        oDoc.GetDocumentLatestRevNO(iDocID, ref sLatestRevNo, ref iLatestDocID, ref sMessage);
                    }

                    if (oDsFileTransport != null && oDsFileTransport.Tables.Count > 0 && oDsFileTransport.Tables[0].Rows.Count > 0)
                    {
                        // A download window is shown only when a step of this save filled
                        // oDsFileTransport, because it was cleared at the start.
                        oTools.oIShowObj.ShowDownload(ref oTools, oDsFileTransport);
                    }
                    #region Check Out Document
                    string sWorkFlowMsg = string.Empty;
                    // A workflow is started only for documents not added as released and not
                    // blocked by iPreventWorkflow.
                    if (!chkAddAsReleased.Checked)
                    {
                        if (chkStartWorkflow.Checked && !(iPreventWorkflow == 1))
                        {
                            // A fresh workflow object is created for this start. oDsUsr here is
                            // the same DataSet that held the ADD_DOC_MAIL row.
                            oWFTools = new Workflow.cWorkFlow(ref oTools);

                            int iWFTeamID = -1;
                            string sTmp_ToBeReplyBy = string.Empty;
                            // A predefined workflow uses the configured team and discards the
                            // manual user list. A manual workflow discards the predefined users
                            // and uses team id 1.
                            if (sSelectedWorkFlowType == "PreDefined")
                            {
                                // A predefined workflow takes its team from iWFTEAMID, which
                                // AssignProjectDefaultWorkflow may have set earlier from the
                                // project.
                                iWFTeamID = iWFTEAMID;

                                if (oDsMFUsers != null && oDsMFUsers.Tables.Count > 0 && oDsMFUsers.Tables[0].Rows.Count > 0)
                                    oDsMFUsers.Tables[0].Rows.Clear();
                            }
                            else
                            {

                                if (oDsPreUsers != null && oDsPreUsers.Tables.Count > 0 && oDsPreUsers.Tables[0].Rows.Count > 0)
                                    oDsPreUsers.Tables[0].Rows.Clear();

                                // A manual workflow always uses team id 1 and reads the reply-by
                                // user from a CONTENT column when oDsUsr has one.
                                iWFTeamID = 1;
                                if (oDsUsr != null && oDsUsr.Tables.Count > 0 && oDsUsr.Tables[0].Rows.Count > 0)
                                    if (oDsUsr.Tables[0].Columns.Contains("CONTENT") && oDsUsr.Tables[0].Rows[0]["CONTENT"].ToString().Length > 0)
                                        sTmp_ToBeReplyBy = oDsUsr.Tables[0].Rows[0]["CONTENT"].ToString();

                            }

                            if (oDsUsr != null && oDsUsr.Tables.Count > 0 && oDsUsr.Tables[0].Rows.Count > 0)
                            {
                                // Runs only when oDsUsr has a row. The security check below runs
                                // whatever this call returns.
                                iRCount = oWFTools.InsertMailInformation(ref oDsUsr, "DOC", iDocID, ref sMessage);
                            }

                            // Clearing the message first means any text after CheckSecurity came
                            // from that call.
                            sMessage = string.Empty;

                            // A SUCCESS result that carries a message means the user may not
                            // assign. The workflow is then marked as failed (-1) instead of
                            // started.
                            eSecurityResult = oSecurity.CheckSecurity<Shared.NucleusEnumerators.Document.Security>(iDocID, Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, Shared.NucleusEnumerators.Document.Security.ASSIGN, oTools.LoginName, ref iSecurity, ref sMessage);
                            if (eSecurityResult == Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                            {
                                if (sMessage.Length > 0)
                                {
                                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    iWorkflowStarted = -1;
                                }
                                else
                                {

                                    if (oDsPreUsers != null && oDsPreUsers.Tables.Count > 0 && oDsPreUsers.Tables[0].Rows.Count > 0)
                                    {
                                        // Predefined users are stored with false as the second
                                        // argument and the configured team. Assign runs only when
                                        // this call returns 1.
                                        iRCount = oWFTools.InsertAssignTempDetails(ref oDsPreUsers, false, "DOC", iDocID, iWFTeamID, ref sMessage);
                                        if (iRCount == 1)
                                        {
                                            // The resource table is copied so the workflow object
                                            // cannot change the form's own table.
                                            oWFTools.iMessageboxResult = 2;
                                            oWFTools.oDtAddRes = this.oDtAddRes.Copy();
                                            oWFTools.BypassOnStartWf = bBypassOnStartWorkFlow;
                                            oWFTools.iUnguidedWFStage = iUnguidedWFStage;
                                            // On this path the workflow id argument is 3 and the
                                            // system and area code arguments are 0, unlike the
                                            // manual path below.
                                            iRCount = oWFTools.Assign(iDocID, "DOC", iWFTeamID, iORDERID, 0, 0, iDOC_GENO_Key, 3, 0, oDsMFUsers, sTmp_ToBeReplyBy, iMAILREQUIRED, ref sMessage, false);
                                            if (iRCount == -1)
                                            {
                                                // -2 records that the workflow started but the
                                                // external mails failed, so a different message is
                                                // shown than for a plain failure (-1).
                                                if (sMessage.Contains("Failed to send external mail(s)"))
                                                    iWorkflowStarted = -2;
                                                else
                                                    iWorkflowStarted = -1;
                                            }
                                            else
                                                iWorkflowStarted = 1;

                                            // The workflow message is kept for the final dialog on
                                            // success as well as on failure.
                                            sWorkFlowMsg = sMessage;

                                        }
                                    }
                                    else
                                    {
                                        // to display Action-Notification when template is start-up
                                        if (!bGUIEDORUNGUDIED)
                                        {
                                            // Manual-user temp details are stored only for
                                            // unguided workflows and only when table 1 of
                                            // oDsMFUsers has rows. Team 1 and true are passed.
                                            if (oDsMFUsers != null && oDsMFUsers.Tables.Count > 1 && oDsMFUsers.Tables[1].Rows.Count > 0)
                                            {
                                                iRCount = oWFTools.InsertAssignTempDetails(ref oDsMFUsers, true, "DOC", iDocID, 1, ref sMessage);
                                            }
                                        }


                                        // On the manual path iMessageboxResult is 0, and the
                                        // form's own resource table is passed without copying. The
                                        // workflow id is 1, with the form's system and area codes.
                                        oWFTools.iMessageboxResult = 0;
                                        oWFTools.oDtAddRes = oDtAddRes;
                                        int iWFID = 1;
                                        oWFTools.iUnguidedWFStage = iUnguidedWFStage;
                                        iRCount = oWFTools.Assign(iDocID, "DOC", iWFTeamID, iORDERID, iSYSTEMCODE_ID, iAREACODE_ID, iDOC_GENO_Key, iWFID, 0, oDsMFUsers, sTmp_ToBeReplyBy, iMAILREQUIRED, ref sMessage, false);
                                        // Read back so that the bypass step below and the later
                                        // send prompt see what Assign decided.
                                        bBypassOnStartWorkFlow = oWFTools.BypassOnStartWf;
                                        if (iRCount == -1)
                                        {
                                            if (sMessage.Contains("Failed to send external mail(s)"))
                                                iWorkflowStarted = -2;
                                            else
                                                iWorkflowStarted = -1;

                                            // On success this path leaves sWorkFlowMsg empty,
                                            // unlike the predefined path.
                                            sWorkFlowMsg = sMessage;
                                        }
                                        else
                                            iWorkflowStarted = 1;
                                    }


                                    // Bypass-on-start is applied only after a successful start.
                                    if (bBypassOnStartWorkFlow && iWorkflowStarted == 1)
                                    {
                                        oDocumentTools = new DocumentTools(ref oTools);
                                        string[] asDocumentList = new string[1];
                                        asDocumentList[0] = iDocID.ToString();

                                        // The list holds only the new document id, as text.
                                        oDocumentTools.BypassDocs_OnStartWf(asDocumentList);
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    oNoGen = new NumberGenerator.NumberGen(ref oTools);
                    // For a generated number still reserved for this form, every presence query
                    // must return a row. An empty result means the reservation is gone, and the
                    // reserved number is dropped.
                    if (sTempDocNo.Trim().Equals(sDOCNUMBER))
                    {
                        if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 1 && oDsUpdateFlag.Tables[1].Rows.Count > 0)
                        {
                            // One query per row of table 1, all sent in one GetData call, so each
                            // comes back as its own result table. Example: three rows give three
                            // tables, and if any one is empty the user is told and the method
                            // returns -1 after the document was added.
                            string[] aPresenceCheck = new string[oDsUpdateFlag.Tables[1].Rows.Count];
                            DataSet oTempds = null;
                            int aPI = 0;
                            int iTempVal;


                            foreach (DataRow drQuery in oDsUpdateFlag.Tables[1].Rows)
                            {
                                aPresenceCheck[aPI++] = drQuery["QUERY"].ToString();
                            }
                            iTempVal = oTools.GetData(oTools.Native, aPresenceCheck, ref oTempds, ref sMessage);
                            if (iTempVal == 1)
                            {
                                if (oTempds != null && oTempds.Tables.Count > 0)
                                {
                                    foreach (DataTable odtTbl in oTempds.Tables)
                                    {
                                        if (odtTbl.Rows.Count == 0)
                                        {
                                            MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_7868), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            sTempDocNo = string.Empty;
                                            return -1;
                                        }
                                    }
                                }
                            }
                        }
                        // Update_Status runs whenever the reserved number still matches, including
                        // when there was no presence query table.
                        iRCount = oNoGen.Update_Status(oDsUpdateFlag);
                    }

                    // Template-based numbers record the owning document for the concurrency check.
                    // A failure is only logged, and the template id is reset so the next add
                    // starts clean.
                    if (iDocNumberTemplateId > 0)
                    {

                        // To update the concurrency check
                        iResult = oNoGen.Update_ObjectInfo(iDocNumberTemplateId, sDOCNUMBER.Trim(), iDocID, Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT);
                        if (iResult != 1)
                        {
                            try
                            {
                                oTools.ErrorLog("Failed to Update Number Generation Table.", "Failed to Update Number Generation Table.", "AddDocToClose", this.Name, "Document");
                            }
                            catch
                            { }
                        }
                        iDocNumberTemplateId = 0;
                    }
                    else
                    {
                        // A non-template number, and likewise any client or vendor number, is
                        // marked as used by this document. Failures are only logged.
                        if (sDOCNUMBER.Length > 0)
                        {
                            // The same call is made below for client and vendor numbers, each with
                            // its own object type and the new document id.
                            iResult = oNoGen.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.DOCUMENT, sDOCNUMBER.Trim(), 0, iDocID, ref sMessage);
                            if (iResult != 1)
                            {
                                try
                                {
                                    oTools.ErrorLog(sMessage, sMessage, "AddDocToClose", this.Name, "Document");
                                }
                                catch
                                { }

                            }

                        }
                    }

                    if (sCLIENTDOCNUMBER.Length > 0)
                    {
                        iResult = oNoGen.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.CLIENT_DOCUMENT, sCLIENTDOCNUMBER.Trim(), 0, iDocID, ref sMessage);
                        if (iResult != 1)
                        {
                            try
                            {
                                oTools.ErrorLog(sMessage, sMessage, "AddDocToClose", this.Name, "Document");
                            }
                            catch
                            { }

                        }

                    }

                    if (sVENDERDOCNUMBER.Length > 0)
                    {
                        iResult = oNoGen.UpdateDeletedStatusOfGeneratedNumber(NumberGenerator.NumberGen.ObjectType.VENDOR_DOCUMENT, sVENDERDOCNUMBER.Trim(), 0, iDocID, ref sMessage);
                        if (iResult != 1)
                        {
                            try
                            {
                                oTools.ErrorLog(sMessage, sMessage, "AddDocToClose", this.Name, "Document");
                            }
                            catch
                            { }

                        }
                    }

                    #region Mail to be repled
                    // oMailTools builds the mail datasets for the reply-request and notification
                    // mails below.
                    oMailTools = new Utilities.MailTools(ref oTools);
                    DataSet oDsUsers = new DataSet();

                    string strMessage = string.Empty;
                    string strSubject = string.Empty;


                    if (bSendMail)
                        iResult = oDocTool.SendMail(iDocID, 0, true, ref sMessage);

                    #region Send mail if Document added as Correspondence
                    // A correspondence with a "to be replied by" user sends that user a
                    // reply-request mail. CreateMailDatasetTemplate must yield at least three
                    // tables: users in table 0 and document references in table 2.
                    if (iCalledForCorrespondence == 1)
                    {
                        if (sTOBEREPLIEDBY.Length > 0)
                        {
                            // The template DataSet is filled by ref. With fewer than three tables,
                            // no reply-request mail is sent.
                            iResult = oMailTools.CreateMailDatasetTemplate(ref oDsUsers, ref sMessage);

                            if (oDsUsers != null && oDsUsers.Tables.Count > 2)
                            {
                                DataRow drUser = oDsUsers.Tables[0].NewRow();
                                drUser["LOGIN_NAME"] = sTOBEREPLIEDBY.Trim(); oDsUsers.Tables[0].Rows.Add(drUser);

                                DataRow drRef = oDsUsers.Tables[2].NewRow();
                                drRef["IDOC_ID"] = iDocID;
                                drRef["REVISION_NO"] = iINTREVNO; oDsUsers.Tables[2].Rows.Add(drRef);

                                // Example subject: "Document Number - A1", followed on separate
                                // lines by the description, the expected reply date (blank when
                                // unset or "NULL") and the reply-by user.
                                strSubject = "Document Number - " + sDOCNUMBER.Trim();
                                strSubject = strSubject + "\nDescription - " + sDOCDESCRIPTION.Trim();
                                if (sEXPTREPLYDATE.Length > 0 && sEXPTREPLYDATE.ToString() != "NULL")
                                    strSubject = strSubject + "\nExpected Reply Date - " + sEXPTREPLYDATE;
                                else
                                    strSubject += "\nExpected Reply Date - ";
                                strSubject = strSubject + "\nTo be replied by - " + sTOBEREPLIEDBY.Trim();

                                bool bRetVal = false;
                                List<string> lstMsg = new List<string>();
                                Utilities.MailTools oMailTool = new Utilities.MailTools(ref oTools);
                                DataSet oDsMailAttachment = new DataSet();
                                // The attachments table is copied because a DataTable can belong
                                // to only one DataSet, and the original stays in oDsUsers.
                                oDsMailAttachment.Tables.Add(oDsUsers.Tables["ATTACHMENTS"].Copy());
                                oDsMailAttachment.AcceptChanges();

                                bRetVal = oMailTool.SendMail_Nucleus(0, Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, iDocID, Shared.Enumerators.Mail.ExternalMailList.COR_REQUEST_FOR_REPLY, oDsUsers, oTools.LoginName, "Correspondence Created", strSubject, oDsMailAttachment, 0, ref lstMsg, true);
                            }
                        }
                    }

                    #endregion

                    if (CalledForClientComments == 11)
                    {
                        // Client comment adds (CalledForClientComments 11) send a CommentFile
                        // modification mail that carries the parent document number.
                        Utilities.DocumentTools oDocMailTools = new Utilities.DocumentTools(ref this.oTools);
                        oDocMailTools.sParentDocNo = ParentDocNumber;
                        iRCount = oDocMailTools.SendMailForDocumentModification(iDocID, Utilities.DocumentTools.DocumentModificationType.CommentFile, true, ref sMessage);
                    }
                    #endregion

                    #region Send mail to group and resource pool is no data is already added
                    // When the user picked no notification recipients, the genealogy's resource
                    // pool (operation -2) is used. A failure there aborts with an exception, even
                    // though the document already exists.
                    if (!(oDsNotification != null && oDsNotification.Tables.Count > 0 && oDsNotification.Tables[0].Rows.Count > 0))
                    {
                        // A new DataSet replaces the empty one, so CollectResoursePool fills it
                        // from the pool.
                        oDsNotification = new DataSet();
                        Workflow.cWorkFlow ocWorkFlow = new Workflow.cWorkFlow(ref oTools);

                        if (ocWorkFlow.CollectResoursePool(-2, iDOC_GENO_Key, ref oDsNotification, ref sMessage) != 1)
                            throw new System.Exception(sMessage);

                        if (oDsNotification != null && oDsNotification.Tables.Count > 0 && oDsNotification.Tables[0].Rows.Count > 0 && iScanFromFloorRes != 1)
                        {
                            oDsNotification.Tables[0].Rows[0]["SUBJECT"] = sDOCNUMBER;
                            oDsNotification.Tables[0].Rows[0]["MESSGE"] = "The following document has been added to wrench." + System.Environment.NewLine + System.Environment.NewLine + (sDOCDESCRIPTION.Trim().Length > 0 ? sDOCDESCRIPTION : sDOCNUMBER);
                        }
                    }

                    if (oDsNotification != null && oDsNotification.Tables.Count > 0 && oDsNotification.Tables[0].Rows.Count > 0)
                    {
                        System.Data.DataTable dtTemp = new DataTable();
                        // Rows marked 'D' are deleted recipients and are removed before mailing.
                        oDsNotification.Tables[0].DefaultView.RowFilter = "ROW_STATUS <> 'D'";
                        // Example: five recipients with two marked 'D' leave three. ToTable builds
                        // a new table, which replaces the old one as table 0.
                        dtTemp = oDsNotification.Tables[0].DefaultView.ToTable();
                        oDsNotification.Tables.Remove(oDsNotification.Tables[0]);
                        oDsNotification.Tables.Add(dtTemp);
                        oDsNotification.AcceptChanges();
                    }

                    if (oDsNotification != null && oDsNotification.Tables.Count > 0 && oDsNotification.Tables[0].Rows.Count > 0)
                    {
                        if (oDsNotification.Tables[0].Columns.Contains("SUBJECT") && oDsNotification.Tables[0].Columns.Contains("MESSGE"))
                        {
                            // Mail is sent only when a subject exists.
                            if (oDsNotification.Tables[0].Rows[0]["SUBJECT"] != null && oDsNotification.Tables[0].Rows[0]["SUBJECT"].ToString() != string.Empty)
                            {
                                oDsUsers = null;

                                // A fresh mail template is built. oDsUsers is set to null first,
                                // so rows from the reply-request mail are not reused.
                                iMailTemplateResult = oMailTools.CreateMailDatasetTemplate(ref oDsUsers, ref sMessage);
                                if (iMailTemplateResult == 1)
                                {
                                    strMessage = oDsNotification.Tables[0].Rows[0]["MESSGE"].ToString();
                                    strSubject = oDsNotification.Tables[0].Rows[0]["SUBJECT"].ToString();

                                    aXMLval = new string[1];

                                    sMessage = string.Empty;

                                    string[] asMail = new string[2];
                                    asMail[0] = strSubject;
                                    asMail[1] = strMessage;
                                    // The subject and message go through the interpreter for this
                                    // document before sending, and a failure aborts.
                                    if (oCUtil.MailMessageInterpreter(ref asMail, 0, iDocID, ref sError, oTools.ServerID, 0, 0) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                                    {
                                        throw new System.Exception(sError);
                                    }

                                    // The interpreted texts replace the raw subject and body.
                                    strSubject = asMail[0];
                                    strMessage = asMail[1];


                                    // Every remaining recipient gets one user row and one
                                    // reference row, and the reference rows use iRevNo. Example:
                                    // three recipients give three rows in each table.
                                    foreach (DataRow dr in oDsNotification.Tables[0].Rows)
                                    {
                                        DataRow drUser = oDsUsers.Tables[0].NewRow();
                                        drUser["LOGIN_NAME"] = dr["LOGIN_NAME"].ToString(); oDsUsers.Tables[0].Rows.Add(drUser);

                                        DataRow drRef = oDsUsers.Tables[2].NewRow();
                                        drRef["IDOC_ID"] = iDocID;
                                        drRef["REVISION_NO"] = iRevNo; oDsUsers.Tables[2].Rows.Add(drRef);
                                    }
                                    List<string> lstMsg1 = new List<string>();
                                    Utilities.MailTools oMailTool = new Utilities.MailTools(ref oTools);
                                    // Sent as a DOC_MGMT mail without attachments. The returned
                                    // message list is not shown.
                                    oMailTool.SendMail_Nucleus(0, Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, iDocID, Shared.Enumerators.Mail.ExternalMailList.DOC_MGMT, oDsUsers, oTools.LoginName, strSubject, strMessage, null, 0, ref lstMsg1, true);
                                }
                            }
                        }
                    }
                    #endregion

                    #region  Sending Mail for Task Documents (C01_T13)
                    // For task documents, the genealogy's default workflow team and name are
                    // cached. Any error here is ignored.
                    if (iTaskDocument == 1)
                    {
                        if (aXMLval == null)
                        {
                            aXMLval = new string[1];
                        }
                        DataSet oDsTask = null;
                        try
                        {
                            // The genealogy key comes from the tree control's Tag rather than from
                            // iDOC_GENO_Key.
                            aXMLval[0] = "*, SELECT WF_TEAM_MST.WF_TEAM_ID, WF_TEAM_MST.WF_TEAM_NAME FROM DP_LEVEL_DOC INNER JOIN WF_TEAM_MST ON DP_LEVEL_DOC.WORK_FLOW_TEAM_ID = WF_TEAM_MST.WF_TEAM_ID WHERE DP_LEVEL_DOC.GENO_KEY = " + Convert.ToInt32(xtlGenealogy.Tag).ToString();
                            iRCount = oTools.GetData(oTools.Native, aXMLval, ref oDsTask, ref sMessage);

                            if (iRCount == 1)
                            {
                                if (oDsTask.Tables.Count > 0)
                                {
                                    if (oDsTask.Tables[0].Rows.Count > 0)
                                    {
                                        // Only the first returned row is used.
                                        iDefaultWorkflowTeamID = Convert.ToInt32(oDsTask.Tables[0].Rows[0]["WF_TEAM_ID"].ToString());
                                        // The team name is stored after passing through
                                        // CompileSQL.
                                        sDefaultWorkflowName = oTools.CompileSQL(oDsTask.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString());
                                    }
                                }
                            }
                        }
                        catch { }
                    }

                    #endregion

                    #region  -------- Prompt to Check out

                    // Fresh helpers for the task referral and the check-out decisions below.
                    oDocumentTools = new DocumentTools(ref oTools);
                    oWFTools = new Workflow.cWorkFlow(ref oTools);
                    bool bCUMStg = false;
                    bool bHas = false;
                    int iDocCount = 0;
                    // Without a preselected task, the new document is referred to the matching
                    // tasks. Matching tasks are ignored when the check is not allowed, and errors
                    // are only logged.
                    if (iTaksID <= 0)
                    {
                        // To link WorkBreak down Structure to View

                        DataTable dtDocNo = new DataTable();
                        DataRow drData = null;
                        // dtDocNo holds one row with the new document's id and number for
                        // Refer_Link_Doc.
                        dtDocNo.Columns.Add("IDOC_ID", typeof(int));
                        dtDocNo.Columns.Add("DOC_NO", typeof(string));


                        try
                        {
                            if (iAssociatedDocuments != 1)
                            {
                                drData = dtDocNo.NewRow();
                                drData["IDOC_ID"] = iDocID;
                                drData["DOC_NO"] = oDsSchema.Tables["INPUT_MAIN"].Rows[0]["DOC_NO"].ToString();
                                dtDocNo.Rows.Add(drData);
                                dtDocNo.AcceptChanges();

                                Utilities.WBSPublicTools oWBSTools = new Utilities.WBSPublicTools(ref oTools);
                                // When the check is not allowed, matching tasks found earlier are
                                // discarded before the referral.
                                if (iAllowCheck == 0) oDs_MatchingTasks = null;
                                iResult = oWBSTools.Refer_Link_Doc(ref dtDocNo, oDs_MatchingTasks);
                            }
                        }
                        catch (System.Exception oExec)
                        {
                            try
                            {
                                oTools.ErrorLog(oExec.ToString(), oExec.Message, " ", this.Name, " Document");
                            }
                            catch { }
                        }
                    }

                    // Normal form use: template documents not added as released may prompt for
                    // check-out, while every other case shows the success or failure message for
                    // how the document was added.
                    if (iScanFromFloorRes == 1 && iCalledFromWS == 0 && !(CalledForClientComments == 11))
                    {
                        if (SelectedOption == FileOptions.WrenchTemplates && !chkAddAsReleased.Checked)
                        {
                            // When a workflow was started, check-out is offered only if the
                            // current user is in the active stage. For task documents without a
                            // running workflow, it is offered when the task has no workflow and
                            // exactly one document.
                            if ((chkStartWorkflow.Checked && iWorkflowStarted != -1) || (iTaksID > 0 && IsTaskDocument == 1 && iPreventWorkflow > 0))
                            {
                                // With a started workflow, only the document's active stage
                                // counts. Otherwise the task branch checks the task's stage first
                                // and then its workflow and document count.
                                if (iWorkflowStarted > 0)
                                    iRCount = oWFTools.CurrUsrInActStage(iDocID, "DOC", ref bCUMStg, ref sMessage);
                                else
                                {
                                    if (IsTaskDocument > 0 && iTaksID > 0 && !chkAddAsReleased.Checked)
                                    {
                                        iRCount = oWFTools.CurrUsrInActStage(iTaksID, "TSK", ref bCUMStg, ref sMessage);
                                        if (!bCUMStg)
                                        {
                                            iRCount = oWFTools.HasWorkFlow(iTaksID, "TSK", ref bHas, ref iDocCount, ref sMessage);
                                            if (!bHas && iDocCount == 1)
                                            {

                                                bCheckOut = true;
                                            }
                                        }
                                    }
                                }


                                if (bCUMStg)
                                {
                                    bCheckOut = true;
                                }
                            }
                            else
                            {
                                // Template documents with no workflow requested and no preventing
                                // task always get the check-out prompt.
                                bCheckOut = true;
                            }
                        }

                        if (bCheckOut)
                        {
                            if (chkStartWorkflow.Checked && iWorkflowStarted != -1)
                            {
                                // CheckOut returns without asking when iHideCheckOutMsg is 1, and
                                // it checks out only on Yes.
                                CheckOut(iDocID, "Document successfully added and sent. \r\nDo you want to check out the document for modifications? ");
                            }
                            else
                            {
                                CheckOut(iDocID, "Document successfully added. \r\nDo you want to check out the document for modifications? ");
                            }

                            // Copies the from-checkout-template flag into a second flag on oTools.
                            if (oTools.iFromCheckoutTemplate == 1)
                            {
                                oTools.iFromCheckoutTemp = 1;
                            }
                        }
                        else
                        {
                            if (chkAddAsReleased.Checked)
                            {
                                Utilities.DocumentTools oDocMailTools = new Utilities.DocumentTools(ref this.oTools);
                                // A document added as released sends a DocumentAdded modification
                                // mail before the result message.
                                iResult = oDocMailTools.SendMailForDocumentModification(iDocID, Utilities.DocumentTools.DocumentModificationType.DocumentAdded, true, ref sMessage);

                                if (!bWorkInProgress)
                                {
                                    // With the upload manager on and a real file, the message adds
                                    // the upload-manager text. Otherwise a plain added message is
                                    // shown.
                                    if (oTools.ShowUploadManager == 1 && !(bSelectWithOutfile))
                                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9241) + "\r\n" + WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9239) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    else
                                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_860) + "\r\n" + sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    if (oTools.ShowUploadManager == 1 && !(bSelectWithOutfile))
                                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9241) + "\r\n" + WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9239) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    else
                                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_861) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            else
                            {
                                // When a workflow was requested but failed, the message says so
                                // and includes the workflow error.
                                if (chkStartWorkflow.Checked && iWorkflowStarted == -1)
                                {
                                    if (oTools.ShowUploadManager == 1 && !(bSelectWithOutfile))
                                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9242) + "\r\n" + WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9239) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    else
                                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9002) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else if (chkStartWorkflow.Checked && iWorkflowStarted == 1)
                                {
                                    if (oTools.ShowUploadManager == 1 && !(bSelectWithOutfile))
                                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9243) + "\r\n" + WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9239) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    else
                                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_858) + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    // After a started workflow, task documents call
                                    // Add_selected_object again unless bAddTaskRelatedDoc is set.
                                    if (iTaskDocument == 1)
                                    {
                                        if (!bAddTaskRelatedDoc)
                                            Add_selected_object();
                                    }
                                }
                                else
                                {
                                    if (oTools.ShowUploadManager == 1 && !(bSelectWithOutfile))
                                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9241) + "\r\n" + WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9239) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    else
                                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_861) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }

                        }

                        if (sMsg.Length > 0)
                            MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        sMsg = string.Empty;
                    }
                    else if ((iScanFromFloorRes == 1 && iCalledFromWS == 1) || CalledForClientComments == 11)
                    {
                        // For calls from another window or for client comments, a document added
                        // as released gets the same mail and the same kind of message choice as
                        // above.
                        if (chkAddAsReleased.Checked)
                        {
                            Utilities.DocumentTools oDocMailTools = new Utilities.DocumentTools(ref this.oTools);
                            iResult = oDocMailTools.SendMailForDocumentModification(iDocID, Utilities.DocumentTools.DocumentModificationType.DocumentAdded, true, ref sMessage);
                            if (!bWorkInProgress)
                            {
                                if (oTools.ShowUploadManager == 1 && !(bSelectWithOutfile))
                                    MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9247) + "\r\n" + WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9239) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                else
                                    MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_860) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                if (oTools.ShowUploadManager == 1 && !(bSelectWithOutfile))
                                    MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9241) + "\r\n" + WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9239) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                else
                                    MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_861) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        else
                        {
                            // When a listener is attached, the new document is added to the event
                            // arguments, which are created on the first add.
                            if (eAddDocumentEvent != null)
                            {
                                if (oAddDocumentArgs == null)
                                {
                                    oAddDocumentArgs = new frmAddDocument.AddDocumentArgs(iDocID, sDOCNUMBER, sDOCDESCRIPTION, ref oTools);
                                }
                                oAddDocumentArgs.AddNewDocToList(iDocID, sDOCNUMBER, sDOCDESCRIPTION);
                            }

                            if (chkStartWorkflow.Checked)
                            {
                                // A value of -2 means the workflow started but external mails
                                // failed, so the message adds that text to the added message.
                                if (iWorkflowStarted == -2)
                                {
                                    if (oTools.ShowUploadManager == 1 && !(bSelectWithOutfile))
                                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9241) + " " + WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9240) + "\r\n" + WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9239) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    else
                                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9003) + " " + WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9240) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else if (iWorkflowStarted != -1)
                                {
                                    // Template documents offer check-out only when the current
                                    // user is in the active stage.
                                    if (SelectedOption == FileOptions.WrenchTemplates)
                                        iRCount = oWFTools.CurrUsrInActStage(iDocID, "DOC", ref bCUMStg, ref sMessage);


                                    if (SelectedOption == FileOptions.WrenchTemplates && bCUMStg)
                                    {
                                        CheckOut(iDocID, "Document successfully added and sent. \r\nDo you want to check out the document for modifications?");
                                    }
                                    else
                                    {
                                        if (oTools.ShowUploadManager == 1 && !(bSelectWithOutfile))
                                            MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9243) + "\r\n" + WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9239) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        else
                                            MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_857) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                }
                                else
                                {
                                    if (SelectedOption != FileOptions.WrenchTemplates)
                                    {
                                        if (oTools.ShowUploadManager == 1 && !(bSelectWithOutfile))
                                            MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9242) + "\r\n" + WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9239) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        else
                                            MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9002) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                                    }
                                    else
                                    {
                                        // A template document whose workflow failed still offers
                                        // check-out, with a prompt saying the start failed.
                                        CheckOut(iDocID, "Document successfully added, but failed to start the workflow. \r\nDo you want to check out the document for modifications? ");
                                    }
                                }

                            }
                            else
                            {
                                if (SelectedOption != FileOptions.WrenchTemplates)// if Template is selected
                                {
                                    if (oTools.ShowUploadManager == 1 && !(bSelectWithOutfile))
                                    {
                                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9241) + "\r\n" + WMsg.MsgManager.GetMessage(WMsg.MessageID.M_9239) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                    else
                                    {
                                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageID.M_855) + "\r\n" + sWorkFlowMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }

                                }
                                else
                                {
                                    if (!(CalledForClientComments == 11))
                                    {
                                        // Hides the separate check-out message for this path.
                                        iHideCheckOutMsg = 1;
                                        // Because iHideCheckOutMsg is now 1, this call returns at
                                        // once without a prompt, unlike the client comment branch.
                                        CheckOut(iDocID, "Document successfully added. Do you want to check out the document for modifications?");
                                    }
                                    else
                                    {
                                        CheckOut(iDocID, "Document successfully added. Do you want to check out the document for modifications?");
                                    }
                                }
                            }
                        }
                    }



                    // For the file/folder option, the user may send the document immediately when
                    // a workflow is valid, unless bypass-on-start already moved it.
                    if (iScanFromFloorRes == 1 && SelectedOption == FileOptions.Selectfileorfolder && !(bBypassOnStartWorkFlow))
                    {
                        // Fresh workflow and tools objects are used. The send happens only when
                        // the workflow validates and the user accepts the prompt.
                        oWFTools = new Workflow.cWorkFlow(ref oTools);
                        oDocumentTools = new DocumentTools(ref oTools);
                        iResult = -1;
                        sMessage = string.Empty;
                        if (oWFTools.ValidateObjectWorkFlow(iDocID, "DOC", ref sMessage) == 1)
                        {
                            if (oWFTools.Prompt("DOC") == 1)
                            {
                                oDocumentTools.Send(iDocID, "DOC");
                                iResult = 1;
                            }
                        }

                    }


                    if (sMsg.Length > 0)
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    sMsg = string.Empty;

                    #endregion

                    // Clears the number in the property grid so the next add does not reuse it.
                    // Task documents keep it unless the task has no number or selection index 1 is
                    // active.
                    DataRow[] drTmp = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='DOC_NO'AND VIEW_ID=" + iPropertyViewValue.ToString() + "  AND VIEW_TYPE=" + iViewType.ToString());
                    // Example: a normal document with bClearDocNo true gets an empty number. A
                    // task document keeps its number unless DocumentNumber is empty or
                    // iSelectedIndex is 1.
                    if (drTmp != null && drTmp.Length != 0)
                    {
                        if (bClearDocNo && iTaskDocument != 1) drTmp[0]["DEFAULT_VALUE"] = string.Empty;

                        if (iTaskDocument == 1 && DocumentNumber == string.Empty) drTmp[0]["DEFAULT_VALUE"] = string.Empty;
                        if (iTaskDocument == 1 && iSelectedIndex == 1) drTmp[0]["DEFAULT_VALUE"] = string.Empty;
                    }

                    drTmp = null;
                    #region  Adding the added doc info in common dataset for opening

                    try
                    {

                        // When opened from document details, the new document is appended to the
                        // caller's list, filling only the columns that list has. Errors are logged
                        // and do not fail the save.
                        if (iScanFromFloorRes == 1 && iCalledFromDocDetails == 1)
                        {
                            // Only the columns the caller's table has are filled, so one code path
                            // serves lists with different layouts.
                            if (oDsRef != null && oDsRef.Tables.Count > 0)
                            {
                                DataRow drDisplay = oDsRef.Tables[0].NewRow();
                                if (oDsRef.Tables[0].Columns.Contains("IDOC_ID"))
                                {
                                    drDisplay["IDOC_ID"] = iDocID;
                                }
                                if (oDsRef.Tables[0].Columns.Contains("DOC_NO"))
                                {
                                    drDisplay["DOC_NO"] = sDOCNUMBER;
                                }
                                if (oDsRef.Tables[0].Columns.Contains("DESCRIPTION"))
                                {
                                    drDisplay["DESCRIPTION"] = sDOCDESCRIPTION;
                                }
                                if (oDsRef.Tables[0].Columns.Contains("REVISION_NO"))
                                {
                                    drDisplay["REVISION_NO"] = iINTREVNO;
                                }
                                if (oDsRef.Tables[0].Columns.Contains("USER_REV_NO"))
                                {
                                    drDisplay["USER_REV_NO"] = sREVNUMBER;
                                }
                                if (oDsRef.Tables[0].Columns.Contains("SHEET_NO"))
                                {
                                    drDisplay["SHEET_NO"] = sSHEETNO;
                                }
                                if (oDsRef.Tables[0].Columns.Contains("LAST_EDITED_BY"))
                                {
                                    drDisplay["LAST_EDITED_BY"] = oTools.LoginName.ToString();
                                }
                                if (oDsRef.Tables[0].Columns.Contains("LAST_EDITED_ON"))
                                {
                                    drDisplay["LAST_EDITED_ON"] = sDate;
                                }
                                if (oDsRef.Tables[0].Columns.Contains("FILE_ID"))
                                {
                                    drDisplay["FILE_ID"] = iFileID;
                                }
                                oDsRef.Tables[0].Rows.Add(drDisplay);
                                oDsRef.AcceptChanges();
                            }
                        }
                    }
                    catch (System.Exception oOpenDocEx)
                    {
                        sMessage = oOpenDocEx.Message;
                        try
                        {
                            oTools.ErrorLog(oOpenDocEx.ToString(), oOpenDocEx.Message, "SaveDocumentDetails", this.Name, "Document");
                        }
                        catch { }
                    }
                    #endregion
                    #endregion
                    //-----------COR---------------
                    bCanSetDefTemplate = true;
                    // Resets the file option controls so the form is ready for another document.
                    EnableDisableOptions(bCanSetDefTemplate);

                    // The placeholder text is put back so the next add starts from the drop hint,
                    // which the check at the start treats as no file.
                    if (SelectedOption == FileOptions.Selectfileorfolder)
                        txtFN.Text = "Drag and Drop file / folder here";
                    else if (SelectedOption == FileOptions.OutlooksMails)
                    {
                        txtFN.Text = "Drag and Drop file / folder here";
                        splconFileOptions.Panel2Collapsed = true;
                        pnlFileandFolders.Visible = true;
                        // Outlook mode also collapses the mail panel, shows the file panel, and
                        // drops the mail data.
                        xnbgFileOptions.GroupClientHeight = 78;
                        oDsOutlookMail = null;
                    }
                    else if (SelectedOption == FileOptions.WrenchDocuments)
                    {
                        // Store-document mode resets the chosen id to -1, so GetSelectedFile
                        // refuses the next save until a document is picked.
                        txtFN.Text = "Browse wrench Document";
                        iWrenchDocumentID = -1;
                        btnFileClear.Enabled = false;
                        btnFDPreview.Enabled = false;
                    }
                }

                // Also reached when INPUT_MAIN had no rows, and in that case DocumentNo gets
                // whatever sDOCNUMBER holds.
                DocumentNo = sDOCNUMBER;

                if (oDsDocAsso != null && oDsDocAsso.Tables.Count > 0 && oDsDocAsso.Tables[0].Rows.Count > 0)
                {
                    // Association types 10 and 11 with a parent document may prompt to send that
                    // parent's task.
                    if (oDsDocAsso.Tables[0].Columns.Contains("ASSOCATION_TYPE") && oDsDocAsso.Tables[0].Columns.Contains("PARENT_DOC_ID") && (int.Parse(Convert.ToString(oDsDocAsso.Tables[0].Rows[0]["ASSOCATION_TYPE"])) == 10 || int.Parse(Convert.ToString(oDsDocAsso.Tables[0].Rows[0]["ASSOCATION_TYPE"])) == 11))
                    {
                        // Runs only when PromptToSend is 1. The parent id is parsed from the first
                        // association row.
                        if (PromptToSend == 1)
                            oDocumentTools.PromptAndSentDocTask(int.Parse(Convert.ToString(oDsDocAsso.Tables[0].Rows[0]["PARENT_DOC_ID"])), true, ref sMessage);
                    }
                }

                // Both holders are reset before the configuration read below.
                iRCount = -1; iRetVal = -1;

                string[] asOtherQuerys = new string[1];
                // The temp copy is deleted only when the upload manager is off. When it is on, the
                // copy is left in place.
                asOtherQuerys[0] = "*, Select SHOW_UPLOAD_MANAGER From CONFIG_DOC";
                iRCount = oTools.GetData(oTools.Native, asOtherQuerys, ref oDs, ref sMessage);
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    Int32.TryParse(oDs.Tables[0].Rows[0]["SHOW_UPLOAD_MANAGER"].ToString(), out iRetVal);
                    // DeleteLoacalFile removes the path only when it names an existing file that
                    // differs from the path in the text box.
                    if (iRetVal == 0)
                        DeleteLoacalFile(sOutTempPath);
                }

                #region Adding doc from Personal folder
                // Adds the document to the personal folder it was attached from. Failing with a
                // message aborts, even though the document already exists.
                if (iCalledFromAttachmentPF == 1)
                {
                    int iRetPF = -1;
                    DocumentTools oDocTools = new DocumentTools(ref oTools);
                    // The folder id, type and sub type come from the form. Only a failure that
                    // carries a message throws.
                    iRetPF = oDocTools.AddToPF(iFolderID, iFolderType, iDocID, iFolderSubType, ref sMessage);
                    if (iRetPF != 1 && sMessage.Length > 0)
                        throw new System.Exception(sMessage);
                }
                #endregion


                // When ADD_DOC_MAIL is 0, the add did not mail anyone, so the user picks
                // recipients here. The setting is read again in the same batch as the document
                // summary.
                if (iScanFromFloorRes == 1 && !chkAddAsReleased.Checked)
                {
                    string sMailToMsg = string.Empty;
                    List<string> sMailMessage = new List<string>();
                    DataSet oDs_Mail = new DataSet();
                    string sError1 = string.Empty;
                    aXMLval = new string[2];
                    // First query of the batch reads a summary of the new document with its
                    // project number and description. ORDER_ID reads 0 when the document has no
                    // project.
                    aXMLval[0] = "*,SELECT IDOC_ID,DOC_NO,DOC_DESCRIPTION,SHEET_NO,OM.ORDER_NO,OM.ORDER_DESCRIPTION,USER_REV_NO_VALUE,ISNULL(DI.ORDER_ID,0)ORDER_ID FROM DOC_INFO DI LEFT JOIN ORDER_MASTER OM ON DI.ORDER_ID = OM.ORDER_ID WHERE IDOC_ID IN(" + iDocID.ToString() + ")";
                    aXMLval[1] = "*,SELECT ISNULL(ADD_DOC_MAIL,0)ADD_DOC_MAIL FROM MESSAGE_SETTING WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                    iResult = oTools.GetData(oTools.Native, aXMLval, ref oDs_Mail, ref sError1);
                    // Table 1 holds the setting. Without a row, iAddDocMail keeps its earlier
                    // value.
                    if (oDs_Mail != null && oDs_Mail.Tables.Count > 1 && oDs_Mail.Tables[1].Rows.Count > 0)
                        Int32.TryParse(oDs_Mail.Tables[1].Rows[0]["ADD_DOC_MAIL"].ToString(), out iAddDocMail);

                    if (iAddDocMail == 0)
                    {
                        if (oDs_Mail != null && oDs_Mail.Tables.Count > 0 && oDs_Mail.Tables[0].Rows.Count > 0)
                        {
                            // SL_NO and ICON columns are added for the recipient dialog, and the
                            // rows are numbered from 1.
                            if (!oDs_Mail.Tables[0].Columns.Contains("SL_NO"))
                                oDs_Mail.Tables[0].Columns.Add("SL_NO", typeof(Int32));
                            if (!oDs_Mail.Tables[0].Columns.Contains("ICON"))
                                oDs_Mail.Tables[0].Columns.Add("ICON", typeof(string));

                            for (int i2 = 0; i2 < oDs_Mail.Tables[0].Rows.Count; i2++)
                            {
                                oDs_Mail.Tables[0].Rows[i2]["SL_NO"] = i2 + 1;
                            }
                            sMailMessage = new List<string>();
                            // Each line has the form "label:value<BR>", and AlignText then lines
                            // them up on the colon.
                            sMailMessage.Add("Document Number:" + oDs_Mail.Tables[0].Rows[0]["DOC_NO"]?.ToString() + "<BR>");
                            sMailMessage.Add("Document Description:" + oDs_Mail.Tables[0].Rows[0]["DOC_DESCRIPTION"]?.ToString() + "<BR>");
                            sMailMessage.Add("Project ID:" + oDs_Mail.Tables[0].Rows[0]["ORDER_NO"]?.ToString() + "<BR>");
                            sMailMessage.Add("Project Description:" + oDs_Mail.Tables[0].Rows[0]["ORDER_DESCRIPTION"]?.ToString() + "<BR>");
                            sMailMessage.Add("Sheet Number:" + oDs_Mail.Tables[0].Rows[0]["SHEET_NO"]?.ToString() + "<BR>");
                            sMailMessage.Add("Revision Number:" + oDs_Mail.Tables[0].Rows[0]["USER_REV_NO_VALUE"]?.ToString() + "<BR>");
                            sMailToMsg = Nucleus_GateWay.CNucleusTools.AlignText(sMailMessage, ":");

                        }
                        DataSet oDsMailTo = new DataSet();
                        string tempNotificationSubject = string.Empty;
                        // Example subject: "Document A1 added."
                        tempNotificationSubject = "Document " + oDs_Mail.Tables[0].Rows[0]["DOC_NO"]?.ToString() + " added.";
                        // Recipient lists follow the genealogy's FILTER_PROJECTS flags. Pool users
                        // or group members must belong to the document's project unless filtering
                        // is off, and group members already in the resource pool are excluded.
                        if (Convert.ToInt32(oDs_Mail.Tables[0].Rows[0]["ORDER_ID"]) > 0)
                        {
                            // The batch reads FILTER_PROJECTS for the resource pool and the group
                            // pool with operation type 1. A missing setting counts as 0 and a null
                            // flag as 1. Flag 1 restricts that pool to members of the document's
                            // project through ORDER_RESOURCES or ORDER_RES_GROUP, and flag 0 takes
                            // the whole pool. Example: pool flag 1 and group flag 0 take
                            // project-bound pool users plus all group members not already in the
                            // pool.
                            aXMLval[0] = string.Format(@"*,declare 
                                                    @ifilter int,
                                                    @iFilterGrp int
 
                                                    set @ifilter = (select isnull((select distinct isnull(FILTER_PROJECTS,1) from DP_LEVEL_DOC_NOTIFICATION_RESOURCE_POOL  where geno_key={0} and OPERATION_TYPE={1}),0))
                                                    set @iFilterGrp = (select isnull((select distinct isnull(FILTER_PROJECTS,1)  from DP_LEVEL_DOC_NOTIFICATION_GROUP_POOL  where geno_key={0} and OPERATION_TYPE={1}),0))

                                                    if(ISNULL(@ifilter,1) =1 and  ISNULL(@iFilterGrp,1)=1)
                                                    begin
                                                    SELECT NRP.LOGIN_NAME,'' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,'' AS ACTION,0 as IS_MANDATORY,UM.USER_NAME,UM.EXT_MAIL_ID ,'' AS SUBJECT,'' AS MESSAGE
                                                    FROM  DP_LEVEL_DOC_NOTIFICATION_RESOURCE_POOL NRP INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME=NRP.LOGIN_NAME  
                                                    INNER JOIN DOC_INFO DI ON DI.GENO_KEY=NRP.GENO_KEY 
                                                    INNER JOIN ORDER_RESOURCES ORS ON ORS.ORDER_ID=DI.ORDER_ID AND ORS.LOGIN_NAME=NRP.LOGIN_NAME 
                                                    WHERE UM.USERDISABLED=0 AND NRP.GENO_KEY = {0} AND ORS.ORDER_ID={2} AND OPERATION_TYPE={1}
                                                    UNION
                                                    SELECT UIG.LOGIN_NAME,'' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,'' AS ACTION,0 as IS_MANDATORY,UM.USER_NAME,UM.EXT_MAIL_ID ,'' AS SUBJECT,'' AS MESSAGE FROM USERS_IN_GROUP UIG   
                                                    INNER JOIN USER_MSTR UM ON UIG.LOGIN_NAME=UM.LOGIN_NAME   
                                                    INNER JOIN DP_LEVEL_DOC_NOTIFICATION_GROUP_POOL NGP ON NGP.GROUP_CODE=UIG.GROUP_CODE   
                                                    INNER JOIN DOC_INFO DI ON DI.GENO_KEY=NGP.GENO_KEY 
                                                    INNER JOIN ORDER_RES_GROUP ORG ON ORG.USER_GROUP_ID = NGP.GROUP_CODE AND DI.ORDER_ID=ORG.ORDER_ID  AND ORG.LOGIN_NAME=UIG.LOGIN_NAME      
                                                    WHERE UM.USERDISABLED=0 AND NGP.GENO_KEY = {0} AND ORG.ORDER_ID={2} AND OPERATION_TYPE={1} AND UIG.LOGIN_NAME NOT IN(SELECT LOGIN_NAME FROM DP_LEVEL_DOC_NOTIFICATION_RESOURCE_POOL WHERE GENO_KEY={0} AND OPERATION_TYPE={1})
                                                    end
                                                    ELSE IF(@ifilter =0 and @iFilterGrp =0)
                                                    begin
                                                    SELECT NRP.LOGIN_NAME,'' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,'' AS ACTION,0 as IS_MANDATORY,UM.USER_NAME,UM.EXT_MAIL_ID ,'' AS SUBJECT,'' AS MESSAGE
                                                    FROM  DP_LEVEL_DOC_NOTIFICATION_RESOURCE_POOL NRP INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME=NRP.LOGIN_NAME
                                                    WHERE UM.USERDISABLED=0 AND NRP.GENO_KEY = {0}  AND OPERATION_TYPE={1}
                                                    UNION
                                                    SELECT UIG.LOGIN_NAME,'' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,'' AS ACTION,0 as IS_MANDATORY,UM.USER_NAME,UM.EXT_MAIL_ID ,'' AS SUBJECT,'' AS MESSAGE FROM USERS_IN_GROUP UIG   
                                                    INNER JOIN USER_MSTR UM ON UIG.LOGIN_NAME=UM.LOGIN_NAME   
                                                    INNER JOIN DP_LEVEL_DOC_NOTIFICATION_GROUP_POOL NGP ON NGP.GROUP_CODE=UIG.GROUP_CODE 
                                                    WHERE UM.USERDISABLED=0 AND NGP.GENO_KEY = {0} AND OPERATION_TYPE={1} AND UIG.LOGIN_NAME NOT IN(SELECT LOGIN_NAME FROM DP_LEVEL_DOC_NOTIFICATION_RESOURCE_POOL WHERE GENO_KEY={0} AND OPERATION_TYPE={1})
                                                    end
                                                    ELSE IF(@ifilter =1 and @iFilterGrp =0)
                                                    begin
                                                    SELECT NRP.LOGIN_NAME,'' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,'' AS ACTION,0 as IS_MANDATORY,UM.USER_NAME,UM.EXT_MAIL_ID ,'' AS SUBJECT,'' AS MESSAGE
                                                    FROM  DP_LEVEL_DOC_NOTIFICATION_RESOURCE_POOL NRP INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME=NRP.LOGIN_NAME  
                                                    INNER JOIN DOC_INFO DI ON DI.GENO_KEY=NRP.GENO_KEY 
                                                    INNER JOIN ORDER_RESOURCES ORS ON ORS.ORDER_ID=DI.ORDER_ID AND ORS.LOGIN_NAME=NRP.LOGIN_NAME 
                                                    WHERE UM.USERDISABLED=0 AND NRP.GENO_KEY = {0} AND ORS.ORDER_ID={2} AND OPERATION_TYPE={1}
                                                    UNION
                                                    SELECT UIG.LOGIN_NAME,'' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,'' AS ACTION,0 as IS_MANDATORY,UM.USER_NAME,UM.EXT_MAIL_ID ,'' AS SUBJECT,'' AS MESSAGE FROM USERS_IN_GROUP UIG   
                                                    INNER JOIN USER_MSTR UM ON UIG.LOGIN_NAME=UM.LOGIN_NAME
                                                    INNER JOIN DP_LEVEL_DOC_NOTIFICATION_GROUP_POOL NGP ON NGP.GROUP_CODE=UIG.GROUP_CODE 
                                                    WHERE UM.USERDISABLED=0 AND NGP.GENO_KEY = {0} AND OPERATION_TYPE={1} AND UIG.LOGIN_NAME NOT IN(SELECT LOGIN_NAME FROM DP_LEVEL_DOC_NOTIFICATION_RESOURCE_POOL WHERE GENO_KEY={0} AND OPERATION_TYPE={1})
                                                    end

                                                    ELSE IF(@ifilter =0 and @iFilterGrp =1)
                                                    begin
                                                    SELECT NRP.LOGIN_NAME,'' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,'' AS ACTION,0 as IS_MANDATORY,UM.USER_NAME,UM.EXT_MAIL_ID ,'' AS SUBJECT,'' AS MESSAGE
                                                    FROM  DP_LEVEL_DOC_NOTIFICATION_RESOURCE_POOL NRP INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME=NRP.LOGIN_NAME
                                                    WHERE UM.USERDISABLED=0 AND NRP.GENO_KEY = {0}  AND OPERATION_TYPE={1}
                                                    UNION
                                                    SELECT UIG.LOGIN_NAME,'' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,'' AS ACTION,0 as IS_MANDATORY,UM.USER_NAME,UM.EXT_MAIL_ID ,'' AS SUBJECT,'' AS MESSAGE FROM USERS_IN_GROUP UIG   
                                                    INNER JOIN USER_MSTR UM ON UIG.LOGIN_NAME=UM.LOGIN_NAME   
                                                    INNER JOIN DP_LEVEL_DOC_NOTIFICATION_GROUP_POOL NGP ON NGP.GROUP_CODE=UIG.GROUP_CODE   
                                                    INNER JOIN DOC_INFO DI ON DI.GENO_KEY=NGP.GENO_KEY 
                                                    INNER JOIN ORDER_RES_GROUP ORG ON ORG.USER_GROUP_ID = NGP.GROUP_CODE AND DI.ORDER_ID=ORG.ORDER_ID  AND ORG.LOGIN_NAME=UIG.LOGIN_NAME      
                                                    WHERE UM.USERDISABLED=0 AND NGP.GENO_KEY = {0} AND ORG.ORDER_ID={2} AND OPERATION_TYPE={1} AND UIG.LOGIN_NAME NOT IN(SELECT LOGIN_NAME FROM DP_LEVEL_DOC_NOTIFICATION_RESOURCE_POOL WHERE GENO_KEY={0} AND OPERATION_TYPE={1})
                                                    end", iDocGenKey, 1, Convert.ToInt32(oDs_Mail.Tables[0].Rows[0]["ORDER_ID"]));
                        }
                        else
                        {
                            // Without a project, pool users and group members are listed
                            // unfiltered. UNION ALL keeps duplicates, and group members who are
                            // already in the pool are excluded.
                            aXMLval[0] = string.Format(@"*,SELECT DR.LOGIN_NAME,'' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,'' AS ACTION,0 as IS_MANDATORY,UM.USER_NAME,UM.EXT_MAIL_ID ,'' AS SUBJECT,'' AS MESSAGE
                                        FROM DP_LEVEL_DOC_NOTIFICATION_RESOURCE_POOL DR
                                        INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME=DR.LOGIN_NAME WHERE UM.USERDISABLED=0 AND DR.OPERATION_TYPE=1 AND DR.GENO_KEY={0} 
                                        UNION ALL
                                        SELECT UG.LOGIN_NAME,'' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,'' AS ACTION,0 as IS_MANDATORY,UM.USER_NAME,UM.EXT_MAIL_ID ,'' AS SUBJECT,'' AS MESSAGE
                                        FROM DP_LEVEL_DOC_NOTIFICATION_GROUP_POOL DR
                                        INNER JOIN USERS_IN_GROUP UG ON UG.GROUP_CODE=DR.GROUP_CODE
                                        INNER JOIN USER_MSTR UM ON UG.LOGIN_NAME=UM.LOGIN_NAME
                                        WHERE UM.USERDISABLED=0 AND DR.OPERATION_TYPE=1 AND DR.GENO_KEY={0} AND UG.LOGIN_NAME NOT IN(SELECT LOGIN_NAME FROM DP_LEVEL_DOC_NOTIFICATION_RESOURCE_POOL WHERE GENO_KEY={0}) ", iDocGenKey);
                        }

                        // The recipient list is passed to the selection dialog even when the read
                        // returns nothing.
                        iRetVal = oTools.GetData(oTools.Native, aXMLval, ref oDsMailTo, ref sError1);
                        Utilities.frmSelectUsersAdvanced frmSelUsers = new Utilities.frmSelectUsersAdvanced(ref oTools, ref oDsMailTo, tempNotificationSubject, sMailToMsg, ref oDs_Mail, Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, "DocAdd");
                        // The dialog is set up for document update mail and mail configuration
                        // before it is shown modally.
                        frmSelUsers.IForDocUpdationMail = 1;
                        frmSelUsers.BShowMailConfigure = true;
                        frmSelUsers.SObjectType = "DOC";
                        frmSelUsers.ShowDialog();
                    }
                }
                // Also reached when properties were not mapped because the schema had no
                // INPUT_MAIN row.
                return 1;
            }
            catch (System.ApplicationException appError)
            {
                // Refusals reach here without touching the progress bar, and finally still hides
                // it.
                MessageBox.Show(appError.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return -1;
            }

            catch (System.Exception appError1)
            {
                // The progress bar is hidden before the error message is shown.
                if (oTools.ShowProgressBar)
                    oTools.ShowProgressBar = false;
                MessageBox.Show(appError1.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    // A failure of the logger itself is swallowed, so it cannot replace the
                    // original error or change the -1 result.
                    oTools.ErrorLog(appError1.ToString(), appError1.Message, "SaveDocumentDetails", this.Name, "Document");
                }
                catch
                { }


                return -1;
            }
            finally
            {
                // Always hides the progress bar, restores the progress flag saved at the start and
                // resets the cursor, whichever way the method exits.
                if (oTools.ShowProgressBar)
                    oTools.ShowProgressBar = false;
                // To avoid successfully added message and upload manager progress message.
                oTools.NoNeedToShowProgress = bNoNeedToShowProgress;
                // Releasing the helpers here covers every exit path, including the early returns.
                oNoGen = null;
                oDocumentTools = null;
                #region SET OBJECT NULLS
                oGateWay = null;
                oWFTools = null;
                oMailTools = null;
                #endregion
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// An associated document (squad check, client comment) needs its main document. Returns
        /// 1 when the add may go on, 0 with a message when not.
        /// </summary>
        private int ValidateWhileAddingAssociatedFile(ref string rsErr)
        {
            try
            {
                // Example: association type 10 with no main document id and no association rows
                // returns 0 with "Select the main document for this squad check."
                if ((iAssociationType == 10 || iAssociationType == 11) && iMainDocID <= 0 && !(oDsDocAsso != null && oDsDocAsso.Tables.Count > 0 && oDsDocAsso.Tables[0].Rows.Count > 0))
                {
                    rsErr = "Select the main document for this " + (iAssociationType == 10 ? "squad check." : "client comment.");
                    return 0;
                }
                if (iMainDocID > 0 && (iAssociationType == 10 || iAssociationType == 11))
                    return ValidateAssoDocument(iMainDocID, iAssociationType) == 1 ? 1 : 0;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ValidateWhileAddingAssociatedFile", this.Name, "Document"); }
                catch { }
                // A result of -1 makes the caller throw a plain Exception, which the outer handler
                // shows and logs a second time.
                return -1;
            }
        }

        /// <summary>
        /// Maps the user revision number of the current view to its internal number in the
        /// series chosen for it.
        /// </summary>
        private void ValidateUserRevisionNo()
        {
            DataRow[] oDrRev = null;
            DataRow[] oDrMap = null;
            try
            {
                // Missing property data or a missing mapping table leaves the revision untouched.
                if (oDsDOCpropCommon == null || oDsDOCpropCommon.Tables.Count == 0 || oDsUserRevMapping == null || oDsUserRevMapping.Tables.Count == 0)
                    return;
                oDrRev = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='REV_NO_VALUE' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                if (oDrRev.Length == 0 || oDrRev[0]["DEFAULT_VALUE"].ToString().Length == 0)
                    return;
                // Example: user revision "B" with a mapping row whose EXTERNAL_REV_NO is "B" and
                // INTERNAL_REV_NO is 2 writes 2 into DEFAULT_VALUE_INTERNAL. The series id is
                // copied only when the mapping table has REV_SERIES_ID.
                oDrMap = oDsUserRevMapping.Tables[0].Select("EXTERNAL_REV_NO ='" + oTools.CompileSQL(oDrRev[0]["DEFAULT_VALUE"].ToString()) + "'");
                if (oDrMap.Length > 0)
                {
                    oDrRev[0]["DEFAULT_VALUE_INTERNAL"] = oDrMap[0]["INTERNAL_REV_NO"];
                    if (oDrMap[0].Table.Columns.Contains("REV_SERIES_ID"))
                        oDrRev[0]["DEFAULT_VALUE_INTERNAL_ID"] = oDrMap[0]["REV_SERIES_ID"];
                    oDsDOCpropCommon.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the save goes on with the revision as it was.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ValidateUserRevisionNo", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// The user who is to reply to a correspondence becomes a resource of its workflow.
        /// </summary>
        private void AddToBeRepliedResource()
        {
            DataRow[] oDrReply = null;
            try
            {
                if (oDsDOCpropCommon == null || oDsDOCpropCommon.Tables.Count == 0)
                    return;
                oDrReply = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME='TO_BE_REPLIED_BY' AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString());
                // Nothing is added when the reply-by property is missing or blank.
                if (oDrReply.Length == 0 || oDrReply[0]["DEFAULT_VALUE_INTERNAL"].ToString().Trim().Length == 0)
                    return;
                // The LOGIN_NAME column is created on first use, because the caller starts each
                // save from an empty table.
                if (!oDtAddRes.Columns.Contains("LOGIN_NAME"))
                    oDtAddRes.Columns.Add("LOGIN_NAME", typeof(string));
                // The trimmed login becomes a one-column row.
                oDtAddRes.Rows.Add(oDrReply[0]["DEFAULT_VALUE_INTERNAL"].ToString().Trim());
                oDtAddRes.AcceptChanges();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "AddToBeRepliedResource", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// A document goes into a leaf class the user may add to. Shows its own message and
        /// returns -1 when not.
        /// </summary>
        private int ValidateDocGenealogy(ref string rsErr)
        {
            try
            {
                // A genealogy key of 0 or less means no class was chosen, and the message
                // manager's text is shown.
                if (iDOC_GENO_Key <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2596"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return -1;
                }
                WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                rsErr = string.Empty;
                // When the check refuses without a reason, a fixed text is shown instead.
                if (!oSecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.Documents, iDOC_GENO_Key, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Add, ref rsErr))
                {
                    MessageBox.Show(rsErr.Length > 0 ? rsErr : "You do not have the right to add documents to this document class.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return -1;
                }
                rsErr = string.Empty;
                return 1;
            }
            catch (Exception ex)
            {
                // Exceptions show their own message here, because the caller returns silently on
                // -1.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ValidateDocGenealogy", this.Name, "Document"); }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// Every mandatory property of the current view needs a value. Shows the fields that have
        /// none and returns -1.
        /// </summary>
        private int ValidateDocumentProperties()
        {
            string sMissing = string.Empty;
            try
            {
                // The editor is posted and changes are accepted first, so a value still in the
                // grid's editor counts.
                grdviewDoc.PostEditor();
                oDsDOCpropCommon.AcceptChanges();
                foreach (DataRow oDr in oDsDOCpropCommon.Tables[0].Select("IS_MANDATORY=1 AND VIEW_ID=" + iPropertyViewValue.ToString() + " AND VIEW_TYPE=" + iViewType.ToString()))
                {
                    // Values that contain only whitespace count as missing.
                    if (oDr["DEFAULT_VALUE"].ToString().Trim().Length == 0)
                        sMissing += (sMissing.Length > 0 ? ", " : string.Empty) + oDr["FIELD_DESCRIPTION"].ToString();
                }
                if (sMissing.Length > 0)
                {
                    MessageBox.Show("Value is mandatory for " + sMissing, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return -1;
                }
                return 1;
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ValidateDocumentProperties", this.Name, "Document"); }
                catch { }
                // An exception is logged and blocks the save without showing a message.
                return -1;
            }
        }

        /// <summary>
        /// Takes the chosen source: a file or folder that exists, a mail, a document or a
        /// template. Shows why and returns -1 when there is none.
        /// </summary>
        private int GetSelectedFile()
        {
            try
            {
                // The three name fields are cleared first, so a template or store document never
                // keeps names from an earlier file.
                sFILEFULLNAME = string.Empty;
                sFILENAME = string.Empty;
                sFILETYPE = string.Empty;
                if (SelectedOption == FileOptions.Selectfileorfolder || SelectedOption == FileOptions.OutlooksMails)
                {
                    if (bSelectWithOutfile)
                        return 1;
                    sFILEFULLNAME = txtFN.Text.Trim();
                    // For a folder, sLocalFilePath replaces the folder path when it is set.
                    if (chkSelectFolder.Checked && Directory.Exists(sFILEFULLNAME))
                        sFILEFULLNAME = sLocalFilePath.Length > 0 ? sLocalFilePath : sFILEFULLNAME;
                    // When the path is neither a file nor a folder, the message is shown and the
                    // save stops.
                    if (!File.Exists(sFILEFULLNAME) && !Directory.Exists(sFILEFULLNAME))
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_702053"), 702053, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return -1;
                    }
                    sFILENAME = Path.GetFileName(sFILEFULLNAME);
                    // Example: a path ending in plan.pdf gives sFILENAME plan.pdf and sFILETYPE
                    // .pdf.
                    sFILETYPE = Path.GetExtension(sFILEFULLNAME);
                    sSOURRCELOCATION = sFILEFULLNAME;
                }
                else if (SelectedOption == FileOptions.WrenchDocuments)
                {
                    // Store-document mode only needs a chosen id, and no names are filled.
                    if (iWrenchDocumentID <= 0)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_702052"), 702052, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return -1;
                    }
                }
                else if (SelectedOption == FileOptions.WrenchTemplates)
                {
                    if (oDrSelectedTemplateInfo == null)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_702052"), 702052, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return -1;
                    }
                    // Template mode takes the name and extension from ORIGINAL_F_NAME, which may
                    // be empty for a template that has only definitions.
                    sFILENAME = oDrSelectedTemplateInfo["ORIGINAL_F_NAME"].ToString();
                    sFILETYPE = Path.GetExtension(sFILENAME);
                }
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "GetSelectedFile", this.Name, "Document"); }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// A document added without a workflow team takes the team the project sets for its
        /// class.
        /// </summary>
        private void AssignProjectDefaultWorkflow(int iGenoKey, int iOrder_ID)
        {
            string sErr = string.Empty;
            DataSet oDs = null;
            try
            {
                // Returns without a query when there is no project or genealogy, a team is already
                // set, or workflow is prevented.
                if (iOrder_ID <= 0 || iGenoKey <= 0 || iWFTeamID > 0 || iPreventWorkflow == 1)
                    return;
                string[] sSQL = new string[] { "*,SELECT OG.WF_TEAM_ID,WM.WF_TEAM_NAME FROM ORDER_GENEALOGY OG INNER JOIN WF_TEAM_MST WM ON OG.WF_TEAM_ID=WM.WF_TEAM_ID WHERE order_id=" + iOrder_ID.ToString() + " AND Geno_key=" + iGenoKey.ToString() };
                if (oTools.GetData(oTools.Native, sSQL, ref oDs, ref sErr) == 1 && oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0 && oDs.Tables[0].Rows[0]["WF_TEAM_ID"].ToString().Length > 0)
                {
                    // Both the working fields and the WFTEAM fields get the project's team, so a
                    // later predefined workflow start uses it.
                    iWFTeamID = oTools.ConvertToInt(oDs.Tables[0].Rows[0]["WF_TEAM_ID"]);
                    sWFTeamName = oDs.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
                    iWFTEAMID = iWFTeamID;
                    sWFTEAMNAME = sWFTeamName;
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "AssignProjectDefaultWorkflow", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Copies the chosen file to the temp folder when it cannot be opened for writing in
        /// place, and refuses an empty file.
        /// </summary>
        private int CopyFiletoTemp(ref bool bCopiedToTemp, ref string rsCopiedOutPath, ref string rsErr)
        {
            // rsCopiedOutPath starts as the typed path, so callers get the original path when
            // nothing is copied.
            string sFileName = txtFN.Text.Trim();
            string sErr = string.Empty;
            FileStream fs = null;
            try
            {
                rsCopiedOutPath = sFileName;
                if (sFileName.Length == 0 || Directory.Exists(sFileName))
                    return 1;
                // CanWrite decides whether a copy is needed. The copy keeps the original file
                // name.
                if (!oTools.CanWrite(rsCopiedOutPath, ref sErr))
                {
                    if (oTools.CopyFileToSystemTempFolder(ref rsCopiedOutPath, Path.GetFileName(sFileName), ref sErr) == -1)
                        throw new Exception(sErr);
                    bCopiedToTemp = true;
                }
                // The file is opened only to read its length, and finally closes it on every path.
                fs = File.OpenRead(rsCopiedOutPath);
                if (fs.Length == 0)
                    throw new Exception(WMsg.MsgManager.GetMessage("M_4562"));
                return 1;
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "CopyFiletoTemp", this.Name, "Document"); }
                catch { }
                // The exception text becomes the caller's message, and -1 is returned.
                rsErr = exc.Message;
                return -1;
            }
            finally
            {
                if (fs != null) fs.Close();
            }
        }

        /// <summary>
        /// Removes the temp copy made for the upload, never the user's own file.
        /// </summary>
        private void DeleteLoacalFile(string sPath)
        {
            try
            {
                // Both paths are compared fully resolved and case-insensitively, so the text box
                // file is not deleted even when the two are written differently.
                if (sPath.Length > 0 && File.Exists(sPath) && !string.Equals(Path.GetFullPath(sPath), Path.GetFullPath(txtFN.Text.Trim()), StringComparison.OrdinalIgnoreCase))
                    File.Delete(sPath);
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "DeleteLoacalFile", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Offers to check the new document out.
        /// </summary>
        private void CheckOut(int iDocumentID, string sPrompt)
        {
            string sErr = string.Empty;
            DataSet oDs = new DataSet();
            try
            {
                // A set iHideCheckOutMsg suppresses the prompt entirely.
                if (iHideCheckOutMsg == 1)
                    return;
                // The prompt defaults to No, and only Yes checks the document out.
                if (MessageBox.Show(sPrompt, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                // A failed checkout shows its message only when one was given.
                if (oDocumentTools.Checkout(iDocumentID, ref oDs, ref sErr) != 1 && sErr.Length > 0)
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "CheckOut", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Each mail attachment becomes an association (type 6) of the new document.
        /// </summary>
        private void AddAttachmentsAsAssociated(int iDocumentID, int iRevNo, DataRow[] oDrC)
        {
            string sErr = string.Empty, sFileName = string.Empty;
            DataSet ds = null;
            DataSet dsAssociateFormatDataSet = new DataSet();
            Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
            // The empty association layout is fetched once. A failure throws to the caller, where
            // SaveDocumentDetails' general handler shows and logs it after the document was added.
            if (oDocumentTools.Get_Associated(ref dsAssociateFormatDataSet, ref sErr) < 0)
                throw new Exception(sErr);
            foreach (DataRow drC in oDrC)
            {
                // Clone copies the structure without rows, so each attachment is added as its own
                // one-row DataSet.
                ds = dsAssociateFormatDataSet.Clone();
                DataRow dr = ds.Tables[0].NewRow();
                dr["ASSOCIATION_TYPE"] = (int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_ATTACHMENT;
                dr["LINK_OBJECT_ID"] = iDocumentID;
                dr["LINK_OBJECT_TYPE"] = (int)Shared.NucleusEnumerators.AssociationType.AssoObjType_Document;
                dr["LINK_OBJECT_INT_REV_NO"] = iRevNo;
                sFileName = Path.GetFileName(drC[Fields_Attachments.FileName].ToString());
                dr["DESCRIPTION"] = "Mail Attachment - " + sFileName;
                // The prefix is 18 characters long, so file names longer than 110 characters are
                // cut to fit within 128.
                if (dr["DESCRIPTION"].ToString().Length > 128) dr["DESCRIPTION"] = dr["DESCRIPTION"].ToString().Substring(0, 128);
                dr["ORIGINAL_F_NAME"] = sFileName;
                ds.Tables[0].Rows.Add(dr);
                ds.AcceptChanges();
                // The attachment is added from its saved file path. The first failure throws and
                // skips the remaining attachments.
                if (oDocumentTools.Add_Associated(drC[Fields_Attachments.AttachmentFilePath].ToString(), ref ds, ref sErr) < 0)
                    throw new Exception(sErr);
            }
        }


    }
}
