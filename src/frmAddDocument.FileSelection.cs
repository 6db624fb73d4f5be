/*
 * Sets up the file for the add-document form. It can copy the details of a pasted document into
 * the property table, pick the file-option checkbox to start with, or let the user pick a local
 * file or folder, which must pass the restricted-type and size checks. It also detects a file's
 * MIME type, handles drag-enter, sizes the properties panel and loads empty schema tables. The
 * methods share form state: SelectedOption, txtFN, sLocalFilePath, iDocObjectType and the
 * bCanSetDefTemplate flag, which is passed to EnableDisableOptions. Most methods catch their own
 * exceptions and pass them to oTools.ErrorLog, and a failure of the log call itself is swallowed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Shared;
using WBizLogics;
using WMsg;
using static Shared.NucleusEnumerators.Document;

namespace Document
{
    public partial class frmAddDocument : Form
    {
        #region "Page Events"

        /// <summary>
        /// Copies values from the first row of oDtPasteDocInfo into DEFAULT_VALUE of the matching
        /// rows in oDsDOCpropCommon.Tables[0], then locks the form to the pasted document.
        /// oDtPasteDocInfo needs at least one row; if it has none, the row access throws and the
        /// catch shows message M_5976.
        /// </summary>
        private void bindPastedDocInfoInformation()
        {
            DataRow[] odrDocDetails = null;
            try
            {
                // DataTable.Select returns an empty array, not null, when nothing matches, so the
                // Length test is the real guard. If several rows share the field name, each gets
                // the same trimmed value.
                odrDocDetails = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME ='DOC_DESCRIPTION'");
                if (odrDocDetails != null && odrDocDetails.Length > 0)
                { foreach (DataRow odrDocDetail in odrDocDetails) odrDocDetail["DEFAULT_VALUE"] = oDtPasteDocInfo.Rows[0]["DOC_DESCRIPTION"].ToString().Trim(); }

                odrDocDetails = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME ='CLIENT_DOC_NO'");
                if (odrDocDetails != null && odrDocDetails.Length > 0)
                { foreach (DataRow odrDocDetail in odrDocDetails) odrDocDetail["DEFAULT_VALUE"] = oDtPasteDocInfo.Rows[0]["CLIENT_DOC_NO"].ToString().Trim(); }

                odrDocDetails = oDsDOCpropCommon.Tables[0].Select("FIELD_NAME ='VENDOR_DOC_NO'");
                if (odrDocDetails != null && odrDocDetails.Length > 0)
                { foreach (DataRow odrDocDetail in odrDocDetails) odrDocDetail["DEFAULT_VALUE"] = oDtPasteDocInfo.Rows[0]["VENDOR_DOC_NO"].ToString().Trim(); }

                // Custom properties are copied only when the pasted table has a column named after
                // the row's FIELD_NAME. Custom rows with no such column keep their current
                // DEFAULT_VALUE.
                odrDocDetails = oDsDOCpropCommon.Tables[0].Select("IS_CUSTOM = 1");

                if (odrDocDetails != null && odrDocDetails.Length > 0)
                {
                    string sFiledName = string.Empty;

                    foreach (DataRow odrDocDetail in oDsDOCpropCommon.Tables[0].Select("IS_CUSTOM =1"))
                    {
                        sFiledName = odrDocDetail["FIELD_NAME"].ToString();

                        if (oDtPasteDocInfo.Columns.Contains(sFiledName))
                            odrDocDetail["DEFAULT_VALUE"] = oDtPasteDocInfo.Rows[0][sFiledName].ToString().Trim();
                    }
                }

                // After the copy, the form is forced into Wrench-document mode with workflow start
                // unchecked, so the pasted document is added as it stands.
                SelectedOption = FileOptions.WrenchDocuments;
                chkWDocs.Checked = true;

                chkStartWorkflow.Checked = false;

                // The text box shows the document's original file name, not a local path.
                txtFN.Text = oDtPasteDocInfo.Rows[0]["ORIGINAL_F_NAME"].ToString().Trim();

                // TryParse sets iWrenchDocumentID to 0 when IDOC_ID is empty or not an integer, so
                // a bad value gives 0 rather than an exception.
                Int32.TryParse(oDtPasteDocInfo.Rows[0]["IDOC_ID"].ToString(), out iWrenchDocumentID);

                // Passing false through bCanSetDefTemplate and EnableDisableOptions uses the same
                // flag value the file-selection paths use after a file is chosen.
                bCanSetDefTemplate = false;

                EnableDisableOptions(false);

            }
            catch (Exception oBindExc)
            {
                // The user sees the message first. The log call is wrapped in its own try so a
                // logging failure cannot escape the handler.
                MessageBox.Show(MsgManager.GetMessage("M_5976"), this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(oBindExc.ToString(), oBindExc.Message, "bindPastedDocInfoInformation", this.Name, " Document");
                }
                catch
                { }

            }
            finally
            { }
        }

        /// <summary>
        /// Correspondence or Outlook calls always select OutlooksMails. Otherwise the
        /// business-layer option maps as follows: WrenchDoc to WrenchDocuments, WrenchTemplate to
        /// WrenchTemplates, and any other value to Selectfileorfolder. For example, WrenchTemplate
        /// checks chkTemplates.
        /// </summary>
        private void SelectFileOptions()
        {
            try
            {
                // Select current Options
                if (iCalledForCorrespondence == 1 || icalledFromOutlook == 1)
                    SelectedOption = FileOptions.OutlooksMails;
                else
                    SelectedOption = USelectedFileOption == WBizLogics.CEnum.FileOptions.WrenchDoc ? FileOptions.WrenchDocuments : (USelectedFileOption == WBizLogics.CEnum.FileOptions.WrenchTemplate ? FileOptions.WrenchTemplates : FileOptions.Selectfileorfolder);

                // Exactly one checkbox is checked, the one matching the chosen option. The if/else
                // chain stops at the first match.
                if (SelectedOption == FileOptions.WrenchDocuments)
                    chkWDocs.Checked = true;
                else if (SelectedOption == FileOptions.OutlooksMails || icalledFromOutlook == 1)
                    chkOutlook.Checked = true;
                else if (SelectedOption == FileOptions.WrenchTemplates)
                    chkTemplates.Checked = true;
                else if (SelectedOption == FileOptions.Selectfileorfolder)
                    chkSelectFile.Checked = true;
               

            }
            catch (Exception oSelExp)
            {
                try
                {
                    // Failures here are only logged. No message is shown, and the checkboxes keep
                    // whatever state they had.
                    oTools.ErrorLog(oSelExp.ToString(), oSelExp.Message, "SelectFileOptions", this.Name, " Document");
                }
                catch
                { }
            }
            finally
            { }
        }

        #region "File Selection / Identification "

        /// <summary>
        /// Gets the MIME type of Document.
        /// </summary>
        /// <param name="filename">Document File path</param>
        /// <returns>MIME Type</returns>
        public static string getMimeFromFile(string filename)
        {
            // The existence check runs outside the try, so a missing file raises
            // FileNotFoundException to the caller instead of returning "unknown/unknown".
            if (!System.IO.File.Exists(filename))
                throw new System.IO.FileNotFoundException(filename + " not found");
            // Only the first 256 bytes are sampled. For a 100-byte file, bytes 0 to 99 are filled
            // and the other 156 stay zero, yet all 256 are passed on as the buffer size.
            byte[] buffer = new byte[256];
            // FileShare.ReadWrite lets the header be read while another process has the file open
            // for writing.
            using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                if (fs.Length >= 256)
                    fs.Read(buffer, 0, 256);
                else
                    fs.Read(buffer, 0, (int)fs.Length);
            }
            try
            {
                IntPtr mimetype;
                // The urlmon FindMimeFromData call sniffs the content of the buffer only, since no
                // URL or proposed MIME type is given. Its HRESULT is not checked.
                FindMimeFromData(IntPtr.Zero, null, buffer, 256, null, 0, out mimetype, 0);
                IntPtr mimeTypePtr = mimetype;
                // The native string is copied into a managed string before the COM-allocated
                // memory is released with FreeCoTaskMem. If the pointer is zero, PtrToStringUni
                // gives null, and null is returned.
                string mime = Marshal.PtrToStringUni(mimeTypePtr);
                Marshal.FreeCoTaskMem(mimeTypePtr);
                return mime;
            }
            catch (Exception)
            {
                // Only failures inside the sniffing block are turned into this fixed value.
                // File-read errors above propagate instead.
                return "unknown/unknown";
            }
        }

        /// <summary>
        /// Gets the MIME type of Document.
        /// </summary>
        /// <param name="fileInfo">information of Document</param>
        /// <returns>MIME Type</returns>
        private string GetMimeType(System.IO.FileInfo fileInfo)
        {
            // Looks up the file extension in HKEY_CLASSES_ROOT and returns its "Content Type"
            // value. For example, "Report.PDF" opens key ".pdf". The default "application/unknown"
            // is kept when the key or the value is missing.
            string mimeType = "application/unknown";
            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(fileInfo.Extension.ToLower());
            if (regKey != null)
            {
                object contentType = regKey.GetValue("Content Type");
                if (contentType != null)
                    mimeType = contentType.ToString();
            }
            return mimeType;
        }

        #endregion


        /// <summary>
        /// Lets the user choose a folder or a single file, depending on chkSelectFolder. Each
        /// choice goes through the restricted-type and size checks before the path goes into txtFN.
        /// After either branch, unless a check returned early, numbering options and file-based
        /// properties are refreshed, and an empty file box gets its placeholder back.
        /// </summary>
        private void SelectFolderORFileFromLocal()
        {
            DocumentTools oDocTools = null;

            try
            {
                if (chkSelectFolder.Checked)
                {
                    FolderBrowserDialog folderDialog = new FolderBrowserDialog();
                    // The dialog result is not checked. Directory.Exists decides, so a cancel with
                    // no path leaves the folder branch doing nothing.
                    folderDialog.ShowDialog();

                    if (System.IO.Directory.Exists(folderDialog.SelectedPath))
                    {
                        btnFDPreview.Enabled = false;
                        // The folder is treated as the zip it will become, for example
                        // C:\Docs\Spec becomes C:\Docs\Spec.zip. The type check therefore always
                        // sees ".ZIP".
                        sLocalFilePath = folderDialog.SelectedPath + ".zip";

                        // If the text box currently holds the global xref main file, the shared
                        // xref name and table are cleared, because the new selection replaces that
                        // file.
                        if (System.IO.Path.GetFileName(txtFN.Text.Trim()).Equals(Tools.sXrefMainFile))
                        {
                            oDocTools = new DocumentTools(ref oTools);
                            Tools.sXrefMainFile = string.Empty;
                            oDocTools.ClearGlobalXrefTable();
                        }

                        #region "Module Restricted Checks"

                        int RetVal = -1;
                        DataRow oDrFT = null;
                        string strMessage = string.Empty;
                        //files selected..
                        DataSet oDsFiles = new DataSet();
                        oDsFiles.Tables.Add("FILE_TYPES");
                        oDsFiles.Tables[0].Columns.Add(new DataColumn("PATH", typeof(string)));
                        oDsFiles.Tables[0].Columns.Add(new DataColumn("FILE_TYPE", typeof(string)));
                        oDsFiles.Tables[0].Columns.Add(new DataColumn("ERROR", typeof(string)));
                        oDsFiles.Tables[0].Columns.Add(new DataColumn("ERROR_INDEX", typeof(int)));
                        oDsFiles.AcceptChanges();

                        oDrFT = null;
                        oDrFT = oDsFiles.Tables[0].NewRow();

                        oDrFT["PATH"] = sLocalFilePath;
                        // The extension starts at the last '.'. For example, "C:\a\Report.pdf"
                        // gives ".PDF".
                        oDrFT["FILE_TYPE"] = sLocalFilePath.Substring(sLocalFilePath.LastIndexOf('.')).ToUpper();

                        oDsFiles.Tables["FILE_TYPES"].Rows.Add(oDrFT);
                        oDsFiles.Tables["FILE_TYPES"].AcceptChanges();

                        DataSet RestrictedFileTypes = new DataSet();
                        DataRow[] dr1 = null;

                        NucleusEnumerators.Document.ObjectSubType ObjectSubType;

                        if (iAssociatedDocuments == 1)//Associated Documents
                        {
                            switch ((AssociationTypes)iAssociationType)
                            {
                                case AssociationTypes.Correspondence:
                                    ObjectSubType = ObjectSubType.CorrespondenceDocs;
                                    break;
                                case AssociationTypes.Issue_Transmittal:
                                    ObjectSubType = ObjectSubType.IssueTransmittalDocs;
                                    break;
                                case AssociationTypes.DocumentInquiry:
                                    ObjectSubType = ObjectSubType.QueryDocs;
                                    break;
                                case AssociationTypes.RequestForDocuments:
                                    ObjectSubType = ObjectSubType.RequestDocs;
                                    break;
                                case AssociationTypes.ToDo:
                                    ObjectSubType = ObjectSubType.AssociatedDocs;
                                    break;
                                case AssociationTypes.RFQSupplier:
                                    ObjectSubType = ObjectSubType.RFQSupplierDocs;
                                    break;
                                case AssociationTypes.RFQ_Clients:
                                    ObjectSubType = ObjectSubType.RFQClientDocs;
                                    break;
                                default:
                                    ObjectSubType = (ObjectSubType)(-1);
                                    break;
                            }
                        }
                        else
                            ObjectSubType = ObjectSubType.AssociatedDocs;

                        // A result of -1 aborts the selection silently. Any other result goes on
                        // to compare the extension with the restricted list.
                        RetVal = oTools.GetRestrictedFileTypes(ref RestrictedFileTypes, iDocGenKey, Objects.Document, ObjectSubType, ref strMessage);
                        if (RetVal == -1) 
                        { return; } 
                        else
                        {
                            if (RestrictedFileTypes != null && RestrictedFileTypes.Tables.Count > 0 && RestrictedFileTypes.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < oDsFiles.Tables[0].Rows.Count; i++)
                                {
                                    // Single quotes are doubled so the filter expression stays
                                    // valid. For example, ".A'B" becomes ".A''B".
                                    dr1 = RestrictedFileTypes.Tables[0].Select("FILE_TYPE ='" + oDsFiles.Tables[0].Rows[i]["FILE_TYPE"].ToString().Replace("'", "''") + "'");
                                    if (dr1.Length != 0)
                                    {
                                        // The first matching row decides which warning is shown:
                                        // "1" in IS_MODULE_RESTRICTION_EXIST gives M_17647, and
                                        // anything else gives M_17649. Either way the selection is
                                        // rejected.
                                        if (dr1[0]["IS_MODULE_RESTRICTION_EXIST"].ToString() == "1")
                                        {
                                            MessageBox.Show(MsgManager.GetMessage("M_17647"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                        else
                                        {
                                            MessageBox.Show(MsgManager.GetMessage("M_17649"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                        return;
                                    }
                                }
                            }
                        }
                        #endregion

                        #region "Check MaxFileSize defined in the Preferences"

                        string sError = string.Empty;
                        long iTotalFolderSize = 0;

                        // Directory.GetFiles without a search option lists only the folder's
                        // top-level files, so files in subfolders do not count toward the total.
                        // An empty folder skips the loop and passes with size 0.
                        String[] sPathStrings = System.IO.Directory.GetFiles(folderDialog.SelectedPath);

                        if (sPathStrings != null && sPathStrings.Length > 0)
                        {
                            for (int i = 0; i < sPathStrings.Length; i++)
                            {
                                iTotalFolderSize += new System.IO.FileInfo(sPathStrings[i]).Length;
                                sError = string.Empty;

                                #region " Zip size Greater than Max Allowed Size for Zip Generation "
                                // The running total of the files is checked against the limit for
                                // zip generation (flag true) after each file is added. Any result
                                // other than 1 rejects the folder.
                                if (oTools.CheckFileSizeExceedsAllowedSize(iTotalFolderSize, true, ref sError) != 1)
                                {
                                    MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                                #endregion
                            }
                        }
                        #endregion

                        // iDocObjectType 1 marks a folder selection (the file branch sets 0), and
                        // preview stays disabled for folders.
                        txtFN.Text = sLocalFilePath;
                        btnFDPreview.Enabled = false;
                        iDocObjectType = 1;
                        bCanSetDefTemplate = false;
                        EnableDisableOptions(bCanSetDefTemplate);
                    }
                }
                else
                {
                    OpenFileDialog FileDialog = new OpenFileDialog();
                    // The dialog result is not checked. On cancel FileName is empty, the extension
                    // lookup finds no '.', and Substring(-1) throws. The outer catch then logs it,
                    // leaving the text box as it was.
                    FileDialog.ShowDialog();
                    FileDialog.Multiselect = false;
                    // Preview is enabled here and again at the end of the branch, once the checks
                    // have passed.
                    btnFDPreview.Enabled = true;
                    sLocalFilePath = FileDialog.FileName;

                    #region "Module Restricted Checks"

                    int RetVal = -1;
                    DataRow oDrFT = null;
                    string strMessage = string.Empty;
                    //files selected..
                    DataSet oDsFiles = new DataSet();
                    oDsFiles.Tables.Add("FILE_TYPES");
                    oDsFiles.Tables[0].Columns.Add(new DataColumn("PATH", typeof(string)));
                    oDsFiles.Tables[0].Columns.Add(new DataColumn("FILE_TYPE", typeof(string)));
                    oDsFiles.Tables[0].Columns.Add(new DataColumn("ERROR", typeof(string)));
                    oDsFiles.Tables[0].Columns.Add(new DataColumn("ERROR_INDEX", typeof(int)));
                    oDsFiles.AcceptChanges();

                    oDrFT = null;
                    oDrFT = oDsFiles.Tables[0].NewRow();

                    oDrFT["PATH"] = sLocalFilePath;
                    oDrFT["FILE_TYPE"] = sLocalFilePath.Substring(sLocalFilePath.LastIndexOf('.')).ToUpper();

                    oDsFiles.Tables["FILE_TYPES"].Rows.Add(oDrFT);
                    oDsFiles.Tables["FILE_TYPES"].AcceptChanges();

                    DataSet RestrictedFileTypes = new DataSet();
                    DataRow[] dr1 = null;

                    NucleusEnumerators.Document.ObjectSubType ObjectSubType;

                    if (iAssociatedDocuments == 1)//Associated Documents
                    {
                        switch ((AssociationTypes)iAssociationType)
                        {
                            case AssociationTypes.Correspondence:
                                ObjectSubType = ObjectSubType.CorrespondenceDocs;
                                break;
                            case AssociationTypes.Issue_Transmittal:
                                ObjectSubType = ObjectSubType.IssueTransmittalDocs;
                                break;
                            case AssociationTypes.DocumentInquiry:
                                ObjectSubType = ObjectSubType.QueryDocs;
                                break;
                            case AssociationTypes.RequestForDocuments:
                                ObjectSubType = ObjectSubType.RequestDocs;
                                break;
                            case AssociationTypes.ToDo:
                                ObjectSubType = ObjectSubType.AssociatedDocs;
                                break;
                            case AssociationTypes.RFQSupplier:
                                ObjectSubType = ObjectSubType.RFQSupplierDocs;
                                break;
                            case AssociationTypes.RFQ_Clients:
                                ObjectSubType = ObjectSubType.RFQClientDocs;
                                break;
                            default:
                                ObjectSubType = (ObjectSubType)(-1);
                                break;
                        }
                    }
                    else
                        ObjectSubType = ObjectSubType.AssociatedDocs;

                    RetVal = oTools.GetRestrictedFileTypes(ref RestrictedFileTypes, iDocGenKey, Objects.Document, ObjectSubType, ref strMessage);
                    if (RetVal == -1) 
                    { return; }
                    else
                    {
                        if (RestrictedFileTypes != null && RestrictedFileTypes.Tables.Count > 0 && RestrictedFileTypes.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < oDsFiles.Tables[0].Rows.Count; i++)
                            {
                                dr1 = RestrictedFileTypes.Tables[0].Select("FILE_TYPE ='" + oDsFiles.Tables[0].Rows[i]["FILE_TYPE"].ToString().Replace("'", "''") + "'");
                                if (dr1.Length != 0)
                                {
                                    if (dr1[0]["IS_MODULE_RESTRICTION_EXIST"].ToString() == "1")
                                    {
                                        MessageBox.Show(MsgManager.GetMessage("M_17647"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    else
                                    {
                                        MessageBox.Show(MsgManager.GetMessage("M_17649"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    return;
                                }
                            }
                        }
                    }
                    #endregion

                    #region "Check MaxFileSize defined in the Preferences"

                    string sError = string.Empty;
                    // A single file is checked with the zip-generation flag false. The folder
                    // branch passes true.
                    long iFileSize = new System.IO.FileInfo(FileDialog.FileName).Length;

                    if (oTools.CheckFileSizeExceedsAllowedSize(iFileSize, false, ref sError) != 1)
                    {
                        MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    #endregion

                    // The old file name is read from txtFN before it is overwritten below, so the
                    // xref reset applies only when the file being replaced was the main xref file.
                    if (System.IO.Path.GetFileName(txtFN.Text.Trim()).Equals(Tools.sXrefMainFile))
                    {
                        oDocTools = new DocumentTools(ref oTools);
                        Tools.sXrefMainFile = string.Empty;
                        oDocTools.ClearGlobalXrefTable();
                        bCanSetDefTemplate = false;
                        EnableDisableOptions(bCanSetDefTemplate);
                    }

                    if (sLocalFilePath.Trim().Length > 0)
                    {
                        txtFN.Text = sLocalFilePath;

                        bCanSetDefTemplate = false;
                        EnableDisableOptions(bCanSetDefTemplate);
                    }
                    // The ".msg" test is case-sensitive, so "MAIL.MSG" does not match. In this
                    // branch the option flag is already false from the step above, so the call
                    // repeats that state.
                    if (SelectedOption == FileOptions.OutlooksMails && sLocalFilePath.EndsWith(".msg"))
                    {
                        bCanSetDefTemplate = false;
                        EnableDisableOptions(bCanSetDefTemplate);
                    }

                    btnFDPreview.Enabled = true;
                    iDocObjectType = 0;
                }

                // This runs after either branch, unless a check returned early. Numbering options
                // are reloaded into oDsNumOptions for the generation key.
                if (iDOC_GENO_Key > 0)
                {
                    string sErr = string.Empty;
                    Get_NumberingOptions(iDOC_GENO_Key, ref oDsNumOptions, ref sErr);

                    // Properties are regenerated from the file unless this is a task document that
                    // already has a number. For example, iTaskDocument 1 with sDocNumber "D-001"
                    // skips the call.
                    if (iTaskDocument != 1 || !(sDocNumber.Length > 0))
                    {
                        GenerateDocumentPropertiesBasedonFile();
                    }
                }

                // An empty box, for example after a cancelled folder dialog on a blank form, gets
                // the grey placeholder text, and the option flag is set back to true.
                if (txtFN.Text.Length <= 0)
                {
                    txtFN.Text = "Drag and Drop file / folder here";
                    txtFN.ForeColor = SystemColors.GrayText;
                    bCanSetDefTemplate = true;
                    EnableDisableOptions(bCanSetDefTemplate);
                }

            }
            catch (Exception eSelectUsrError)
            {
                try
                {
                    // Errors are logged under the name "SelectUser", not this method's name.
                    oTools.ErrorLog(eSelectUsrError.ToString(), eSelectUsrError.Message, "SelectUser", this.Name, "Document");
                }
                catch
                { }

            }
            finally
            { }
        }

        /// <summary>
        /// Always allows a copy drop. bDropfromApplication records whether the data carries the
        /// shell's FileGroupDescriptor format, which is used for virtual items dragged out of
        /// another application rather than files on disk.
        /// </summary>
        private void HandleDragEnter(object sender, DragEventArgs e)
        {
            try
            {
                if(e.Data.GetDataPresent("FileGroupDescriptor"))
                {
                    e.Effect = DragDropEffects.Copy;
                    bDropfromApplication = true;
                }
                else
                {
                    e.Effect = DragDropEffects.Copy;
                    bDropfromApplication = false;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Gives the Document Properties group whatever is left of a fixed 504-pixel budget after
        /// the other expanded groups. For example, properties 200, file options 100, workflow 80
        /// and link group hidden give 504 - 380 = 124, so properties grows to 324. If the total
        /// exceeds 504, the difference is negative and the group shrinks.
        /// </summary>
        private void AutoAdjustHegihtBasedOnExpandedandCollpsed()
        {
            try
            {

                if (xnbgDocumentProperties.Expanded)
                {
                    int lHeight = 504;

                    if (xnbgDocumentProperties.Expanded)
                    {
                        lHeight -= xnbgDocumentProperties.GroupClientHeight;
                    }
                    if (xnbgFileOptions.Expanded)
                    {
                        lHeight -= xnbgFileOptions.GroupClientHeight;
                    }
                    if (xnbgWorkflowOptions.Expanded)
                    {
                        lHeight -= xnbgWorkflowOptions.GroupClientHeight;
                    }
                    // The link group counts only when it is both visible and expanded, so a hidden
                    // group's height never reduces the budget.
                    if (xnbgLinkProperties.Visible && xnbgLinkProperties.Expanded)
                    {
                        lHeight -= xnbgLinkProperties.GroupClientHeight;
                    }
                    xnbgDocumentProperties.GroupClientHeight = xnbgDocumentProperties.GroupClientHeight + lHeight;
                }
            }
            catch (Exception ExpColps)
            {
                try
                {
                    oTools.ErrorLog(ExpColps.ToString(), ExpColps.Message, "AutoAdjustAddDocumentUIHegihtandWidth", this.Name, "Document");
                }
                catch
                { }
            }
            finally
            { }
        }

        /// <summary>
        /// Loads four empty or template tables into oDsDocumentSchema in one GetData call. Returns
        /// 1 on success, or -1 with sErr set to the failure text.
        /// </summary>
        private int GetSchemaRevisionSeriesAndCustomProps(ref string sErr)
        {
            int RetVal = -1;
            string[] Params = new string[4];

            try
            {
                // GET_CUSTOM_CHAR_DETAILS is run with the arguments -1, 0 and ''.
                Params[0] = "*, GET_CUSTOM_CHAR_DETAILS -1,0,''";
                // "WHERE 1 = 2" never matches, so these two queries return only the column
                // structure of their tables, with no rows.
                Params[1] = "*, SELECT LOV_ID,CHAR_ID,OBJECT_TYPE,OBJECT_ID,OBJECT_REV_NO FROM CUSTOM_OBJECT_CHAR_LOV_VALUES WHERE 1 = 2";
                Params[2] = "*, SELECT * FROM DOC_LCS_HISTORY WHERE 1 = 2";
                // Each ''NAME pair yields one empty-string column called NAME, in a single row.
                // Only PARENT_CORR_ID carries a real value, taken from iParentCorMailId, for
                // example 57 gives "57 PARENT_CORR_ID".
                Params[3] = "*,SELECT ''CORRESPONDENCE_REF_NO,''IS_TASK_DOCUMENT,''ADD_WITHOUT_FILE,''IS_GUIDED,''IS_WORKFLOW,''FILE_PATH,''FILE_NAME,''TASK_NAME,''IS_SELECTED_TAB,''LCS_STATUS_CODE,''LINK_CREATION_MODE,''ASSO_DOC_TYPE,''IS_RECEIPT_NEED,''IS_CORRESPONDENCE,'' TASK_ID, '' SELECTED_LINK_TYPE,''INT_REVISION_NO,''REV_SERIES_ID,''IS_MAIL_SELECTED,''," + iParentCorMailId.ToString() + " PARENT_CORR_ID, '' PARENT_GROUP_CORRES_MAILID,''PARENT_MAIL_DIRECTION,''PARENT_GROUP_CAPTION,''OBJECT_ID,''CALLFOR_ORDER,''CORRESPONDENCE_ORDER_ID";                

                // The field is replaced before the call, so after a failure it holds a new,
                // possibly partial set instead of the previous tables.
                oDsDocumentSchema = new DataSet();

                // Anything but exactly four tables counts as failure. The tables are renamed by
                // position, so the order of Params must match the names below.
                if (oTools.GetData(oTools.Native, Params, ref oDsDocumentSchema, ref sErr) == 1 && oDsDocumentSchema != null && oDsDocumentSchema.Tables.Count == 4)
                {
                    oDsDocumentSchema.Tables[0].TableName = "CUSTOM_OBJECT_CHAR_DETAILS";
                    oDsDocumentSchema.Tables[1].TableName = "CHAR_LOV";
                    oDsDocumentSchema.Tables[2].TableName = "DOC_LCS_HISTORY"; 
                    oDsDocumentSchema.Tables[3].TableName = "ADDITIONAL_VALUES";  
                    // The three-column key allows lookups by object type, id and revision, and
                    // makes the table reject two rows with the same three values.
                    oDsDocumentSchema.Tables["CUSTOM_OBJECT_CHAR_DETAILS"].PrimaryKey = new DataColumn[] { oDsDocumentSchema.Tables["CUSTOM_OBJECT_CHAR_DETAILS"].Columns["OBJECT_TYPE"], oDsDocumentSchema.Tables["CUSTOM_OBJECT_CHAR_DETAILS"].Columns["OBJECT_ID"], oDsDocumentSchema.Tables["CUSTOM_OBJECT_CHAR_DETAILS"].Columns["OBJECT_REV_NO"] };
                }
                else
                {
                    // Throwing sends the failure to the single catch, which copies the message
                    // into sErr and logs it, so RetVal stays -1.
                    throw new Exception(sErr);
                }

                RetVal = 1;
            }
            catch (Exception ExpGetData)
            {
                sErr = ExpGetData.Message;
                try
                {
                    oTools.ErrorLog(ExpGetData.ToString(), ExpGetData.Message, "GetSchemaRevisionSeriesAndCustomProps", this.Name, "Document");
                }
                catch
                { }
            }
            finally
            {
                Params = null;
            }
            return RetVal;
        }
        #endregion
    }
}
