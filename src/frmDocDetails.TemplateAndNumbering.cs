/*
 * Replaces a document's stored file with the template file chosen for its order, generates
 * document and correspondence numbers, and handles the attachment, revision and property grid
 * events of the document details form. The template replacement runs from the navigation link
 * handler through ReplaceWithTemplate. That path checks the revise right, looks up the template,
 * copies its file and downloads it to a local temp folder under a unique name from setName. It
 * then uploads that file, calls Replace for the document's file, and records the template id with
 * UpdateDocument. Form fields are shared across the partial class: oDocDetails supplies ids and
 * revision values, oDsProperties backs the property grid, and oDsMapFields and oDsUpdateFlag carry
 * number-generation inputs and outputs. The iCalledForOldRev flag marks a window opened for an
 * older revision; several handlers here then refuse edits, drops, deletes and Apply.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.XtraNavBar;

using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using System.Linq.Expressions;
using WSecurity; using Nucleus_GateWay;

namespace Document
{
    public partial class frmDocDetails : Form
    {
        /// <summary>
        /// To Replace the new template
        /// </summary>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int ReplaceWithTemplate(ref string sErr)
        {
            // Each step's return code is stored here and overwritten by the next step, so the
            // method's own result is always the explicit 1 or -1 below and never this variable.
            int iReturn = -1;
            int iSecurityReturn = -1;

            // Get_CharacteristicTempaltes fills the template id and file name by ref; iTemplateId
            // stays 0 and sTemplateFile stays empty when no template is found, which skips the
            // whole replacement block.
            int iTemplateId = 0;
            string sTemplateFile = string.Empty;
            string sTemplateType = string.Empty;

            int iOrderId = 0;
            int iDocStatus = -1;
            int iIDocId = -1;
            int iGenoKey = -1;
            string[] sSq = new string[1];
            string[] sSQlTemplate = new string[1];
            string FileName = string.Empty;
            string Ver = string.Empty;
            string TempFilePath = string.Empty;
            string Project = string.Empty;
            string TransmittalNo = string.Empty;
            int iExternalFileId = -1;
            int iFileId = -1;
            DataSet oDsDocComments = new DataSet();
            DataSet oDsTemplateFiles = new DataSet();

            // CheckSecurity sets this through its out parameter; the value None blocks the
            // replacement even when the call itself reports success.
            Shared.NucleusEnumerators.SecurityAccess iSecurityAccess = Shared.NucleusEnumerators.SecurityAccess.None;
            int iNumberLogicChange = -1;
            DocumentTools oDocTools = null;
            oDocTools = new DocumentTools(ref this.oTools);

            Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref this.oTools);
            Search.CommomSearch oCommonSearch = new Search.CommomSearch(ref this.oTools);
            FileManager.FileManager oFileMgmt = new FileManager.FileManager(ref this.oTools);
            

            try
            {
                // Declining the confirmation returns 1 and not -1, so the link handler treats it
                // as success: it shows no warning and nothing is changed.
                if (DialogResult.Yes != MessageBox.Show(WMsg.MsgManager.GetMessage("M_2240"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question)) return 1;
                if (null == oNucSecurity) oNucSecurity = new Nucleus_GateWay.cSecurity(ref oTools);

                // Replacing the file is checked as the DocRevise right on the current document
                // (iDocID) for the logged-in user.
                iSecurityReturn = (int)oNucSecurity.CheckSecurity<Shared.NucleusEnumerators.Document.Security>(iDocID, 0, Shared.NucleusEnumerators.Document.Security.DocRevise, oTools.LoginName, out iSecurityAccess, ref sErr);

                // Either a failed call or no access aborts. The exception carries sErr as filled
                // by CheckSecurity, and the catch at the end copies the message back into sErr for
                // the caller.
                if ((iSecurityReturn != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success) || (iSecurityAccess == Shared.NucleusEnumerators.SecurityAccess.None))
                {
                    throw new Exception(sErr);
                }

                // Order id, status, document ids, the current file id and the revision fields used
                // later all come from the first row of the first table of oDocDetails, so at least
                // one row is required.
                if (!(null != oDocDetails && oDocDetails.Tables.Count >= 1) || oDocDetails.Tables[0].Rows.Count < 1)
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_1341"));
                }

                // int.TryParse leaves the target at 0 when the column is blank or DBNull, so a
                // document without an order gets iOrderId 0 and skips the order-specific check
                // below.
                int.TryParse(oDocDetails.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);
                int.TryParse(oDocDetails.Tables[0].Rows[0]["DOC_STATUS"].ToString(), out iDocStatus);
                int.TryParse(oDocDetails.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iIDocId);
                int.TryParse(oDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);

                // Only documents linked to an order must pass CanCopyFileToLocalServer for their
                // current file; any result other than 1 aborts with the message it put in sErr.
                if (iOrderId > 0)
                {
                    int fileId = 0;

                    int.TryParse(oDocDetails.Tables[0].Rows[0]["FILE_ID"].ToString(), out fileId);
                    iReturn = oTools.CanCopyFileToLocalServer(fileId, ref sErr);
                    if (!(iReturn == 1))
                    {
                        throw new Exception(sErr);
                    }
                }

                // The template is looked up for the document's order; sTemplateType is still empty
                // at this point and is filled from TEMPLATE_TYPE after the header query, and the
                // form field sTemplateFileFromDisk is also filled by ref.
                iReturn = oCommonSearch.Get_CharacteristicTempaltes(ref iNumberLogicChange, 1, ref iTemplateId, ref sTemplateFile, ref sTemplateFileFromDisk, iOrderId, sTemplateType, ref sErr);
                if (!(iReturn == 1))
                {
                    throw new Exception(sErr);
                }

                // With no template name or id, nothing is copied or replaced and no message
                // appears; the method still falls through to return 1.
                if (sTemplateFile != string.Empty && iTemplateId > 0)
                {
                    // Two queries are sent in one batch: the first returns the template header
                    // joined to FILE_INDEX for the template file's original name and id, and the
                    // second returns FILE_REPLICA rows for that file, used below to decide whether
                    // replication must be requested.
                    sSQlTemplate[0] = "*, SELECT TEMPLATE_HDR.TEMPLATE_ID, TEMPLATE_HDR.TEMPLATE_NAME, TEMPLATE_HDR.TEMPLATE_TYPE, TEMPLATE_HDR.FILE_ID, TEMPLATE_HDR.GENO_KEY,FI.ORIGINAL_F_NAME, FI.FILE_ID as EXT_FILE_ID"
                              + " FROM TEMPLATE_HDR "
                              + " LEFT OUTER JOIN FILE_INDEX FI ON TEMPLATE_HDR.FILE_ID = FI.FILE_ID "
                              + " WHERE TEMPLATE_HDR.TEMPLATE_ID = " + iTemplateId.ToString()
                              + " ; SELECT  FRPA.FILE_ID" +
                                " FROM FILE_REPLICA FRPA " +
                                " INNER JOIN TEMPLATE_HDR THDR ON THDR.FILE_ID=FRPA.FILE_ID " +
                                " WHERE THDR.TEMPLATE_ID = " + iTemplateId.ToString();

                    if (oTools.GetData(oTools.Native, sSQlTemplate, out oDsTemplateFiles, out sErr) < 1) throw new Exception(sErr);
                    // Both result tables must exist and the header table must have a row; an empty
                    // replica table is allowed and handled next.
                    if (!(null != oDsTemplateFiles && oDsTemplateFiles.Tables.Count >= 2) || oDsTemplateFiles.Tables[0].Rows.Count == 0)
                    {
                        throw new Exception(WMsg.MsgManager.GetMessage("M_9084"));
                    }

                    // Because of the left outer join, EXT_FILE_ID is DBNull when the template file
                    // has no FILE_INDEX row, and TryParse then leaves iExternalFileId at 0.
                    int.TryParse(oDsTemplateFiles.Tables[0].Rows[0]["EXT_FILE_ID"].ToString(), out iExternalFileId);
                    FileName = oDsTemplateFiles.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                    sTemplateType = oDsTemplateFiles.Tables[0].Rows[0]["TEMPLATE_TYPE"].ToString();
                    // No FILE_REPLICA row for the template file means a replication request for it
                    // is raised to the login server before the copy; TransmittalNo is still empty
                    // and the flags and count are passed as false and 0.
                    if (oDsTemplateFiles.Tables[1].Rows.Count == 0)
                    {
                        iReturn = oFileMgmt.RaiseReplicationRequest(iExternalFileId, oTools.LogOnServerID, false, false, TransmittalNo, 0, ref sErr);
                    }


                    #region copying template file from server

                    string sFilePath = string.Empty;
                    string sTempPath = string.Empty;
                    int iEncrypt = 0;
                    string sTempHyperlink = string.Empty;
                    string sExtn = string.Empty;
                    string sCopyErr = string.Empty;
                    string fileLastModified = "";

                    DataSet oDsFileInfo = new DataSet();
                    DataSet oDsFileInfoIn = new DataSet();
                    DataSet oDsSetHeader = new DataSet();
                    DataSet oDsSetHeaderIn = new DataSet();

                    DataRow drRow1 = null;
                    DataRow drRowSetHeaders = null;

                    #region GET FILE INFO

                    // Each gateway request below follows the same order: fetch a schema dataset,
                    // add one INPUT_MAIN row with PROCESS_ID 1, AcceptChanges, then call the
                    // operation with that dataset.
                    Nucleus_GateWay.cDocument oDocActions = new Nucleus_GateWay.cDocument(ref this.oTools);


                    // The form constant iXTLAD_NO_COLUMNS is cast to the document operations enum
                    // to choose which schema GetSchema_Document returns; anything but Success
                    // aborts.
                    if (oDocActions.GetSchema_Document((Shared.NucleusEnumerators.Document.Operations)iXTLAD_NO_COLUMNS, out oDsFileInfo, out sCopyErr) !=
                        Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        throw new Exception(sCopyErr);
                    }

                    drRow1 = oDsFileInfo.Tables["INPUT_MAIN"].NewRow();
                    drRow1["PROCESS_ID"] = 1;
                    drRow1["FILE_ID"] = iExternalFileId;
                    oDsFileInfo.Tables["INPUT_MAIN"].Rows.Add(drRow1);

                    oDsFileInfo.AcceptChanges();

                    // CopyDocument returns its result in the same dataset; only the Failed code
                    // aborts, any other code continues to the result checks that follow.
                    iReturn = (int)oDocActions.CopyDocument(ref oDsFileInfo, out sCopyErr);

                    if (iReturn == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed)
                    {
                        throw new Exception(sCopyErr);
                    }

                    if (null == oDsFileInfo || oDsFileInfo.Tables.Count < 1 || oDsFileInfo.Tables[0].Rows.Count < 1)
                    {
                        throw new Exception(WMsg.MsgManager.GetMessage("M_1341"));
                    }

                    // FILE_URL from the copy result is the download source, so an empty value
                    // stops before anything is written locally.
                    if (oDsFileInfo.Tables[0].Rows[0]["FILE_URL"].ToString() == "")
                    {
                        throw new Exception(WMsg.MsgManager.GetMessage("M_9085"));
                    }
                    #endregion

                    // Starting at 1 makes the first renamed copy end in _001 when setName is
                    // needed.
                    Int32 value = 1;

                    string sSourceFile;
                    // Files are staged in a WRENCHTEMP folder under the user's temp path, created
                    // if missing; the name has no trailing backslash, so one is always appended
                    // before the file name is joined.
                    sSourceFile = System.IO.Path.GetTempPath() + "WRENCHTEMP";
                    sTempPath = string.Empty;
                    if (!System.IO.Directory.Exists(sSourceFile)) System.IO.Directory.CreateDirectory(sSourceFile);
                    if (!sSourceFile[sSourceFile.Length - 1].ToString().Equals("\\"))
                    {
                        sSourceFile = sSourceFile + "\\";
                    }
                    sTempPath = sSourceFile;

                    // Spaces become underscores, for example "Site Plan.dwg" becomes
                    // "Site_Plan.dwg"; this changed FileName is also sent as ORIGINAL_F_NAME in
                    // the Replace request.
                    if (FileName.Contains(" "))
                    {//SPACE IN FILENAME
                        FileName = FileName.Replace(" ", "_");
                    }
                    sSourceFile = sSourceFile + FileName;

                    #region Set the file name
                    Nucleus_GateWay.cFileManager oNucFileMangement = new Nucleus_GateWay.cFileManager(ref this.oTools);



                    // If a file of that name is already in the temp folder, setName changes
                    // sSourceFile to a numbered name that does not exist yet, so the download
                    // never lands on an earlier copy.
                    FileInfo fileInfo = new FileInfo(sSourceFile);
                    if (fileInfo.Exists)
                    {
                        setName(ref (sSourceFile), ref (value));
                    }
                    #endregion

                    // The download takes the FILE_URL returned by CopyDocument as its source and
                    // the local staging path as its target.
                    sFilePath = oDsFileInfo.Tables[0].Rows[0]["FILE_URL"].ToString();

                    if (!((int)oNucFileMangement.DownloadFile(sFilePath, sSourceFile, out sCopyErr, iExternalFileId) == 1))
                    {
                        throw new Exception(sCopyErr);
                    }

                    // The downloaded file's last-write time goes through a string and back to
                    // DateTime in the current culture, and is then written as "yyyy/MM/dd HH:mm"
                    // with en-US formatting, so seconds are dropped.
                    fileLastModified = File.GetLastWriteTime(sSourceFile).ToString();
                    if (fileLastModified != "")
                    {
                        fileLastModified = Convert.ToDateTime(fileLastModified).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"));
                    }
                    string TempFileServer = "";
                    // UploadFile sends the staged local copy to a temporary server location and
                    // returns that location and an encryption flag, both passed on in the Replace
                    // request; a result below 1 aborts.
                    if ((int)oNucFileMangement.UploadFile(sSourceFile, out TempFileServer, out iEncrypt, out sErr, -1) < 1)
                    {
                        sCopyErr = sErr.ToString();
                        throw new Exception(sCopyErr);
                    }
                    #region GET FILE INFO

                    // iFileId is the document's own current file, the one being replaced, as
                    // opposed to iExternalFileId, which is the template's file read from the
                    // template header.
                    int.TryParse(oDocDetails.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileId);

                    iReturn = (int)oDocActions.GetSchemaReplace(out oDsFileInfoIn, out sCopyErr);
                    if (iReturn == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed)
                    {
                        throw new Exception(sCopyErr);
                    }

                    // The Replace row pairs the document's file id with the new name, the
                    // temporary server URL, the local source path, the template type and the
                    // encryption flag. It also sets a fixed comment message and the file time, and
                    // copies the three revision fields from oDocDetails unchanged.
                    drRow1 = oDsFileInfoIn.Tables["INPUT_MAIN"].NewRow();

                    drRow1["PROCESS_ID"] = 1;
                    drRow1["FILE_ID"] = iFileId;
                    drRow1["ORIGINAL_F_NAME"] = FileName;
                    drRow1["TEMP_FILE_URL"] = TempFileServer;
                    drRow1["SOURCE_LOCATION"] = sSourceFile;
                    drRow1["FILE_TYPE"] = sTemplateType;
                    drRow1["IS_ENCRYPTED"] = iEncrypt;
                    drRow1["COMMENTS"] = WMsg.MsgManager.GetMessage("M_9086");

                    drRow1["FILE_LAST_MODIFIED_ON"] = fileLastModified;
                    drRow1["FILE_COMPOSITION"] = 0;

                    drRow1["REV_NO_INDEX"] = oDocDetails.Tables[0].Rows[0]["REV_NO_INDEX"];
                    drRow1["USER_REV_NO_VALUE"] = oDocDetails.Tables[0].Rows[0]["USER_REV_NO_VALUE"];
                    drRow1["USER_REV_NO_INDEX"] = oDocDetails.Tables[0].Rows[0]["USER_REV_NO_INDEX"];

                    oDsFileInfoIn.Tables["INPUT_MAIN"].Rows.Add(drRow1);
                    oDsFileInfoIn.AcceptChanges();

                    // Only the Failed code aborts; any other code moves on to recording the
                    // template on the document.
                    iReturn = (int)oDocActions.Replace(ref oDsFileInfoIn, out sCopyErr);

                    if (iReturn == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed)
                    {
                        throw new Exception(sCopyErr);
                    }

                    // Getting Schema
                    iReturn = (int)oDocActions.GetSchemaUpdateDocument(out oDsSetHeader, out sCopyErr);
                    if (iReturn == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed)
                    {
                        throw new Exception(sCopyErr);
                    }

                    // This UpdateDocument request writes the template id against the document's
                    // IDOC_ID, so the document keeps a link to the template that supplied its
                    // file.
                    drRowSetHeaders = oDsSetHeader.Tables["INPUT_MAIN"].NewRow();
                    drRowSetHeaders["PROCESS_ID"] = 1;
                    drRowSetHeaders["IDOC_ID"] = iIDocId;
                    drRowSetHeaders["TEMPLATE_ID"] = iTemplateId;
               
                    oDsSetHeader.Tables["INPUT_MAIN"].Rows.Add(drRowSetHeaders);
                    oDsSetHeader.AcceptChanges();

                    iReturn = (int)oDocActions.UpdateDocument(ref oDsSetHeader, out sCopyErr, false);
                    #endregion

                    iReturn = (int)oDocActions.GetSchemaUpdateDocument(out oDsSetHeader, out sCopyErr);
                    if (iReturn == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed)
                    {
                        throw new Exception(sCopyErr);
                    }

                    #endregion

                    // After the success message, ShowDocumentProperties reloads the form so the
                    // replaced file and new values are shown.
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_852"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ShowDocumentProperties();
                }

                // Reached both after a full replacement and when no template matched, so 1 alone
                // does not mean the file changed.
                return 1;
            }
            catch (Exception ex)
            {
                // Any failure in any step, including the security and template checks, ends here
                // as -1 with the exception message in sErr; the link handler shows it as a
                // warning.
                sErr = ex.Message;
                return -1;
            }
        }



        /// <summary>
        /// Set the File Name.
        /// </summary>
        /// <param name="sPathName"></param>
        /// <param name="iCopy"></param>
        private void setName(ref string sPathName, ref int iCopy)
        {
            // The method builds "name_NNN.ext" in the same folder from the current file name and
            // iCopy, and calls itself with iCopy plus one while that name exists. Both sPathName
            // and iCopy return updated by ref. Because each retry starts from the name already
            // numbered, the numbers stack: C:\T\a.doc with iCopy 1 tries a_001.doc, then
            // a_001_002.doc, then a_001_002_003.doc.
            string sFileName = string.Empty;
            string sExt = string.Empty;
            string newFileName = string.Empty;
            string temp = string.Empty;

            try
            {

                //Seperate File from Ext
                sFileName = System.IO.Path.GetFileNameWithoutExtension(sPathName);
                sExt = System.IO.Path.GetExtension(sPathName);

                //Set the Name of the File Combining all
                newFileName = sFileName + "_" + iCopy.ToString().PadLeft(3, '0') + sExt;

                //Trim the filename from the Path
                int index;
                // The folder part is kept with its trailing backslash; the caller here always
                // passes a full path built under the temp folder, so the backslash is found past
                // position 0.
                index = sPathName.LastIndexOf("\\");
                if (index > 0)
                    sPathName = sPathName.Substring(0, index + 1);

                sPathName = Path.Combine(sPathName, newFileName);

                // set to test for FileInfo
                FileInfo fileInfo = new FileInfo(sPathName);

                // iCopy is raised whether or not the name is taken, so on return it is one past
                // the number used in the final name.
                iCopy = iCopy + 1;
                if (fileInfo.Exists)
                {
                    setName(ref (sPathName), ref (iCopy));
                }
            }
            catch (Exception oExp)
            {
                // Errors are only logged, never raised, so sPathName keeps the last value assigned
                // before the failure; the logging call has its own catch so a logging failure
                // cannot escape either.
                try
                {
                    oTools.ErrorLog(oExp.ToString(), oExp.Message, " ", Name, " Document");
                }
                catch
                {
                }
            }
        }


        private void navBarReplaceTemplate_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // A result of 1, which includes a declined confirmation or no template found, shows
            // nothing; any other result is shown as a warning carrying the sErr text.
            string sErr = "";
            int iReturn = -1;
            try
            {
                iReturn = ReplaceWithTemplate(ref sErr);

                if (iReturn != 1) throw new Exception(sErr);
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        private void xtlOV_SelectionChanged(object sender, System.EventArgs e)
        {
            try
            {

                // The revoke, compare and view buttons for this tree act on one node, so they are
                // enabled only when exactly one is selected; none or several selected disables all
                // three.
                if (xtlOV.Selection.Count == 1)
                {
                    tsbRevokeVH.Enabled = true;
                    tsbCompareLatestVH.Enabled = true;

                   tsbViewVH.Enabled = true;
                }
                else
                {
                    tsbRevokeVH.Enabled = false;
                    tsbCompareLatestVH.Enabled = false;
                    tsbViewVH.Enabled = false;
                }
            }
            catch { }
        }

        private void xtlOR_SelectionChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Same rule as the other selection handler: the six buttons for this tree are
                // enabled only when exactly one node is selected.
                if (xtlOR.Selection.Count == 1)
                {
                    tsbShowCNRH.Enabled = true;
                    tsbShowCRRH.Enabled = true;
                    tsbAnnotationsRH.Enabled = true;
                    tsbViewSpecterRH.Enabled = true;
                    tsbViewRH.Enabled = true;
                    tsbCompareLatestRH.Enabled = true;
                }
                else
                {
                    tsbShowCNRH.Enabled = false;
                    tsbShowCRRH.Enabled = false;
                    tsbAnnotationsRH.Enabled = false;
                    tsbViewSpecterRH.Enabled = false;
                    tsbViewRH.Enabled = false;
                    tsbCompareLatestRH.Enabled = false;
                }
            }
            catch { }
        }

        private void nbiSendNotification_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            int i = -1, genoKey = -1, iOrderId = -1;
            DataSet ds = new DataSet(); string[] sQry = new string[1]; string sErr = string.Empty;
            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref this.oTools);
            
            try
            {
                // The document's genealogy key and order id are read from DOC_INFO; the
                // notification is sent only when GetData returns 1.
                sQry[0] = " *,SELECT GENO_KEY,ORDER_ID FROM DOC_INFO "
                           + " WHERE IDOC_ID = " + iDocID.ToString();

                i = oTools.GetData(oTools.Native, sQry, out ds, out sErr);

                if (ds != null && i == 1)
                {
                    // If several rows come back, the last row's values win. A blank ORDER_ID
                    // leaves iOrderId at -1, while a blank GENO_KEY makes Convert.ToInt32 throw,
                    // which is shown as a warning below.
                    for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                    {
                        genoKey = Convert.ToInt32(ds.Tables[0].Rows[j]["GENO_KEY"].ToString());
                        if (ds.Tables[0].Rows[j]["ORDER_ID"].ToString() != string.Empty)
                            iOrderId = Convert.ToInt32(ds.Tables[0].Rows[j]["ORDER_ID"].ToString());
                    }

                    oWorkFlow.SendNotification(iOrderId, genoKey, iDocID, 0);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void lnkCustomView_Clicked(object sender, NavBarLinkEventArgs e)
        {
            string Err = string.Empty;
            try
            {
                // The properties dialog opens for this document's genealogy and current view, with
                // the document as the object being customized.
                LevelManager.frmObjectProperties frmProperties = new LevelManager.frmObjectProperties(ref this.oTools);

                frmProperties.CustomUICalledFrom = 2;
                frmProperties.GenealogyID = this.iGenoKey;
                frmProperties .CustomizeViewID= this.iViewID ;
                frmProperties.CustomizeObject  =1;
                frmProperties.CallForPersonalize = (this.iViewType == 2 ? 1 : 0) == 1 ? true : false;
                frmProperties.CallForPersonalize = true;
                frmProperties.ShowDialog();               

                // The view is rebuilt only when the dialog reports a completed operation; the form
                // then switches to the personalized view type 2 with the view id the dialog
                // returns.
                if (frmProperties.OperationStatus)
                {
                    this.iViewType = 2;
                    this .iViewID  = frmProperties.CustomizeViewID ;

                    this.iPersonalizedViewID = frmProperties.CustomizeViewID;

                    this.oDsProperties = new DataSet();
                    // The property set restarts from a Copy of the full document properties, which
                    // copies both structure and rows, so the full set stays intact while this copy
                    // is filtered by the customized view.
                    this.oDsProperties = oDsDocAllProperties.Copy();

                    if ((this.oDsProperties != null) && (this.oDsProperties.Tables.Count > 0) && (this.oDsProperties.Tables[0].Rows.Count > 0))
                    {
                        int iGenKey = -1;
                        if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0)
                            int.TryParse(oDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenKey);

                        int iOrderId = -1;
                        // Unlike GENO_KEY just above, ORDER_ID is read only when the column
                        // exists; both keys stay -1 when oDocDetails has no row, and
                        // GetDefaultView receives those values.
                        if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0
                            && oDocDetails.Tables[0].Columns.Contains("ORDER_ID"))
                            int.TryParse(oDocDetails.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);

                        GetDefaultView(iGenKey, iOrderId);
                        iDefaultViewId = -1;
                        // bLoadViews is true only around the GetCustomizeDocDetails call that
                        // fills oDsProperties for the chosen view, and is set back to false right
                        // after it returns.
                        bLoadViews = true;
                        this.GetCustomizeDocDetails(ref this.oDsProperties, this.iViewID,ref Err );
                        bLoadViews = false;
                    }

                    if (((oDsProperties != null) && (oDsProperties.Tables.Count > 0)) && (oDsProperties.Tables[0].Rows.Count > 0))
                    {
                        iType = iViewType;

                        // When a SEQUENCE column is present, the grid shows properties in
                        // ascending sequence through the DefaultView sort.
                        if (oDsProperties.Tables[0].Columns.Contains("SEQUENCE"))
                        {
                            oDsProperties.Tables[0].DefaultView.Sort = "SEQUENCE ASC";
                        }

                        // For the SP and ZH client types, the group and description columns bind
                        // to the language-specific fields; any other client type keeps the field
                        // names already set on those columns.
                        switch (sClientType)
                        {
                            case "SP":
                                gridColumn8.FieldName = "GROUP_NAME_SP";
                                gridColumn9.FieldName = "FIELD_DESC_SP";
                                break;
                            case "ZH":
                                gridColumn8.FieldName = "GROUP_NAME_ZH";
                                gridColumn9.FieldName = "FIELD_DESC_ZH";
                                break;

                        }

                        this.grdDocProperties.DataSource = this.oDsProperties.Tables[0].DefaultView;
                        grdviewDoc.SetRowExpanded(-1, true);

                        getSelectedCustomChars();
                        ReplaceInternalValues();
                        ManageCorrespondence();
                        // x and y are reset to 3 before the view option controls are cleared and
                        // added again by AddGenealogyViews and AddPersonalizedRadioBtn, so the
                        // rebuilt controls start from the same values each time.
                        y = 3; x = 3;
                        nbgViewOptions.ControlContainer.Controls.Clear();

                        AddGenealogyViews();
                        AddPersonalizedRadioBtn(iViewID);
                    }
                }
            }
            catch (Exception ex)
            {
                // An empty message is only logged, not shown; the logging call has its own catch
                // so a logging failure is ignored.
                if (ex.Message.Length > 0) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", Name, "Document");
                }
                catch
                {
                }
            }
        }

        private void xtlAD_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a right click changes the selection or menu here; a left click leaves both
            // alone.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                int iAssociationType = -1;
                // If there are nodes select the one the user is pointing at
                if (xtlAD.Nodes.Count > 0)
                {
                    // With several nodes selected, the handler returns at once so a right click
                    // does not replace a multi-selection with the single node under the pointer.
                    if (xtlAD.Selection.Count > 1) return;

                    // Select the node that's under the pointer
                    DevExpress.XtraTreeList.TreeListHitInfo hitInfo = xtlAD.CalcHitInfo(new Point(e.X, e.Y));
                    DevExpress.XtraTreeList.Nodes.TreeListNode node = hitInfo.Node;
                    if (node != null)
                        xtlAD.FocusedNode = node;
                }

                if (xtlAD.Selection.Count < 1) return;

                // Column index 2 of the first selected node is read as the association type, which
                // decides the visible buttons and, for -1, the reference context menu.
                iAssociationType = Convert.ToInt32(xtlAD.Selection[0].GetValue(2).ToString());
                VisibleButtons(iAssociationType);

                //Show context menu only if there is reference node selected
                if (xtlAD.Selection.Count > 0)
                {
                    // Only association type -1 sets cmnuReferenceMenu and enables the association
                    // type menu; other types leave ContextMenuStrip as it already was.
                    if (iAssociationType == -1)
                    {
                        xtlAD.ContextMenuStrip = cmnuReferenceMenu;
                        tsAssociationTypes.Enabled = true;
                    }
                
                }
            }
        }


        private void rpiDate_Leave(object sender, EventArgs e)
        {

           
            try
            {
                try
                {
                    // The date is saved when the editor loses focus; a failure is written to the
                    // error log only and the user sees no message.
                    SaveDateValue();
                }
                catch (Exception oExp)
                {
                    try
                    {
                        oTools.ErrorLog(oExp.ToString(), oExp.Message, "rpiDate_Leave", Name, "Document");
                    }
                    catch { }
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// To enable the fields to give document number
        /// </summary>
        private void EnableFieldsForDocumentNumber(int iGeno_Key)
        {
            // The method reads the document numbering template and the change-allowed flag for the
            // genealogy level, plus the global autogeneration setting, and sets
            // bDocumentNumberfiledDisable from them.
            DataSet oDsDocGenLogicLevel = null;
            string[] sNumberLogic = new string[2];
            string sErr = string.Empty;
            DataTable dt = new DataTable();
            int iReturn = 1;
            // The flag is cleared first, so the number field stays editable when the key is 0 or
            // below, when the query fails or when the level has no row.
            bDocumentNumberfiledDisable = false;
            try
            {
                if (iGeno_Key > 0)
                {
                    // Two queries are sent in one batch: the level's numbering template id and
                    // change flag come from DP_LEVEL_DOC joined on the genealogy key, and the
                    // global DOC_NUM_AUTOGEN comes from CONFIG_DOC.
                    sNumberLogic[0] = "*,SELECT GN.LEVEL_CODE ,DL.DOC_NUM_TMPL_ID,DL.CAN_CHANGE_NUM_LOGIC FROM GENEALOGY GN "
                        + " INNER JOIN DP_LEVEL_DOC DL on DL.GENO_KEY=GN.GENO_KEY "
                        + " WHERE GN.GENO_KEY = " + iGeno_Key.ToString();

                    sNumberLogic[1] = "*,SELECT DOC_NUM_AUTOGEN FROM CONFIG_DOC";

                    iReturn = oTools.GetData(oTools.Native, sNumberLogic, out oDsDocGenLogicLevel, out sErr);

                    if (iReturn == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        if (oDsDocGenLogicLevel != null && oDsDocGenLogicLevel.Tables.Count > 0 && oDsDocGenLogicLevel.Tables[0].Rows.Count > 0)
                        {
                            int iDocNumFlag = -1;
                            int iCanChangeNumFlag = -1;
                            int iDocNumFlgCC = -1;

                            // Blank values leave the flags at -1, which fails the "> 0" and "==
                            // 0"/"== 1" tests below, so a blank column counts as not configured.
                            if (oDsDocGenLogicLevel.Tables[0].Rows[0]["DOC_NUM_TMPL_ID"].ToString() != string.Empty)
                            {
                                iDocNumFlag = Convert.ToInt32(oDsDocGenLogicLevel.Tables[0].Rows[0]["DOC_NUM_TMPL_ID"].ToString());
                            }

                            if (oDsDocGenLogicLevel.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString() != string.Empty)
                            {
                                iCanChangeNumFlag = Convert.ToInt32(oDsDocGenLogicLevel.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString());
                            }

                            if (oDsDocGenLogicLevel.Tables.Count > 1 && oDsDocGenLogicLevel.Tables[1].Rows.Count > 0)
                            {
                                if (oDsDocGenLogicLevel.Tables[1].Rows[0]["DOC_NUM_AUTOGEN"].ToString() != string.Empty)
                                {
                                    iDocNumFlgCC = Convert.ToInt32(oDsDocGenLogicLevel.Tables[1].Rows[0]["DOC_NUM_AUTOGEN"].ToString());
                                }
                            }
                            // A level with a numbering template and CAN_CHANGE_NUM_LOGIC 0 locks
                            // the field and clears sDocNoBasedonGenealogy. A value of 1 keeps it
                            // editable, and any other value also leaves it editable because of the
                            // reset above. For example, template id 5 with flag 0 disables the
                            // field.
                            if (iDocNumFlag > 0)
                            {
                                if (iCanChangeNumFlag == 0)
                                {
                                    sDocNoBasedonGenealogy = string.Empty;
                                    bDocumentNumberfiledDisable = true;
                                }
                                else if (iCanChangeNumFlag == 1)
                                {
                                    bDocumentNumberfiledDisable = false;
                                }

                            }
                        }
                    }
                    // Set whenever the key is positive and no exception occurred, even when the
                    // query returned no rows; an exception skips it and goes to the log.
                    bNumberGenIndication = true;
                }
            }
            catch (Exception oExp)
            {
                try
                {
                    oTools.ErrorLog(oExp.ToString(), oExp.Message, "EnableFieldsForDocumentNumber", Name, "Document");
                }
                catch { }
            }

            finally
            {
                oDsDocGenLogicLevel = null;
                sNumberLogic = null;
                dt = null;
            }
        }

        /// <summary>
        /// To check the document auto generation system setting
        /// </summary>
        /// <param name="sErr"></param>
        private int CheckAutoRefNoGenerationCSettings(ref string sErr)
        {
            // The method reads the global DOC_NUM_AUTOGEN setting and sets bDocNoBasedonCsetting
            // to true only when it equals 1.
            string[] sSQLNm = new string[1];
            int iReturn = -1;
            int iDOC_NUM_AUTOGEN = 0;
            DataSet dsAutoGenPrn = new DataSet();
            try
            {
                sSQLNm[0] = "*,SELECT DOC_NUM_AUTOGEN FROM CONFIG_DOC";
                iReturn = oTools.GetData(oTools.Native, sSQLNm, out dsAutoGenPrn, out sErr);
                // A -1 from GetData returns at once and leaves bDocNoBasedonCsetting unchanged;
                // any other return code below still sets the flag to true or false.
                if (iReturn == -1) return iReturn;
                if (iReturn == 1)
                {
                    // The check covers only the table count, so an empty table makes Rows[0]
                    // throw; the catch then returns -1, logs the error and leaves the flag
                    // unchanged.
                    if (dsAutoGenPrn.Tables.Count > 0 && dsAutoGenPrn.Tables[0].Rows[0]["DOC_NUM_AUTOGEN"].ToString() != "")
                        iDOC_NUM_AUTOGEN = Convert.ToInt32(dsAutoGenPrn.Tables[0].Rows[0]["DOC_NUM_AUTOGEN"].ToString());

                }
                // A blank value or any value other than 1 sets the flag to false; for example 0
                // gives false and 1 gives true.
                if (iDOC_NUM_AUTOGEN == 1)
                    bDocNoBasedonCsetting = true;
                else
                    bDocNoBasedonCsetting = false;

                return iReturn;
            }
            catch (Exception oExp)
            {
                try
                {
                    oTools.ErrorLog(oExp.ToString(), oExp.Message, "CheckAutoRefNoGenerationCSettings", Name, "Document");
                }
                catch { }
                iReturn = -1;
                return iReturn;
            }
            finally
            {
                sSQLNm = null;
                dsAutoGenPrn = null;
            }
        }

        /// <summary>
        /// To Generate Document Number
        /// </summary>
        /// <param name="rsErr">Out Param</param>
        /// <param name="sDocumentNumber">Out Param</param>
        /// <param name="sProjectNo">In Param</param>
        /// <param name="iProjectID">In Param</param>
        /// <param name="oDsMapField">In Param - Mapping fields needed for Auto Generation Template (like Genealogy, Project ID, Config_ID etc.)</param>
        /// <param name="roDsUpdateFlag">In/Out Param-  DataSet containg tables column UpdateFlag telling the module which method got passed to Auto Number Generation Template. To be passed as blank. While returning, after clearing it would of DocSubmit</param>
        /// <param name="iTemplateId">In Param</param>
        /// <returns></returns>
        private int GenerateDocumentNumber(ref string rsErr, ref string sDocumentNumber, string sProjectNo, int iProjectID, DataSet oDsMapField, ref DataSet roDsUpdateFlag, ref int iTemplateId)
        {
            // Starting at Failed means the catch returns Failed for any exception thrown before
            // Generate reports a code.
            int iReturn = (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Failed;

            string sDocNumber = "";
            string sOrderId = "";
            string sLevelcode = "";

            DataSet dsDocInfo = new DataSet();

            LevelManager.LevelTools oGenTools = null;
            DocGen.Generator oGenerator = null;
            DataRow[] drGenKeyRow = null;

            int GenoKey = -1;

            try
            {

                // Generation needs DocGen.dll in the application folder; without it the method
                // returns -1 and leaves rsErr and sDocumentNumber unchanged.
                if (!(System.IO.File.Exists(oTools.ApplicationPath + "\\DocGen.dll"))) return -1;

                #region Generate Data Set
                // The generator takes a one-row DOC_INFO table holding the project id and number,
                // the genealogy level string, and the document's genealogy key.
                DataSet ds = new DataSet();
                ds.Tables.Add("DOC_INFO");
                ds.Tables[0].Columns.Add("ORDER_ID", typeof(Int32));
                ds.Tables[0].Columns.Add("ORDER_NO", typeof(System.String));
                ds.Tables[0].Columns.Add("GENEALOGY_STRING", typeof(System.String));

                if (!ds.Tables[0].Columns.Contains("DOC_GENO_KEY"))
                {
                    ds.Tables[0].Columns.Add("DOC_GENO_KEY", typeof(System.String));
                }
                ds.AcceptChanges();

                if (oDsProperties != null && oDsProperties.Tables.Count > 0 && oDsProperties.Tables[0].Rows.Count > 0)
                {
                     // The genealogy key comes from KEY_FIELD of the property row named
                     // GENEALOGY_STRING; it stays -1 when oDsProperties has no such row or the
                     // value is blank.
                     drGenKeyRow = oDsProperties.Tables[0].Select("FIELD_NAME='GENEALOGY_STRING'");
                    if (drGenKeyRow != null && drGenKeyRow.Length > 0)
                        int.TryParse(drGenKeyRow[0]["KEY_FIELD"].ToString(),out GenoKey );

                }

                DataRow drEachItem = ds.Tables[0].NewRow();
                drEachItem["ORDER_ID"] = iProjectID;
                drEachItem["ORDER_NO"] = sProjectNo;
                if (ds.Tables[0].Columns.Contains("DOC_GENO_KEY"))
                {
                    drEachItem["DOC_GENO_KEY"] = GenoKey;
                }
                oGenTools = new LevelManager.LevelTools(ref oTools);
                if (iGenoKey > 0)
                    iReturn = oGenTools.Get_Genealogy_String(Shared.Enumerators.Objects.GENEALOGY, GenoKey, out sLevelcode, out sOrderId);

                // sLevelcode stays empty when the genealogy lookup is not run, so the row then
                // carries an empty genealogy string.
                drEachItem["GENEALOGY_STRING"] = sLevelcode.ToString();
                ds.Tables[0].Rows.Add(drEachItem);

                #endregion

                oGenerator = new DocGen.Generator(ref oTools);
                // Generate returns the number, an error text, the update-flag dataset and the
                // template id it used; its return code is passed back to the caller unchanged.
                iReturn = oGenerator.Generate(ds, out sDocNumber, out rsErr, oDsMapFields, out roDsUpdateFlag, out iTemplateId);


                sDocumentNumber = sDocNumber;
                // sTempDocNo keeps a copy of the generated number in the form, next to the one
                // returned to the caller.
                sTempDocNo = sDocNumber;

                return iReturn;
            }
            catch (Exception oExp)
            {
                rsErr = oExp.Message;
                try { oTools.ErrorLog(oExp.ToString(), oExp.Message, "GenerateDocumentNumber", Name, "Document"); }
                catch { }

                return iReturn;
            }
            finally
            {
                sOrderId = null;
                dsDocInfo = null;
                oGenTools = null;
                oGenerator = null;
                drGenKeyRow = null;

            }
        }

        /// <summary>
        /// To Generate Correspondence Document Number
        /// </summary>
        /// <param name="blnHideForm"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        private int GenerateCorrespondenceDocumentNumber(bool blnHideForm, ref string sDocumentNumber, ref string rsErr)
        {
            string[] sQry = new string[1];
            DataSet dsNumGen = new DataSet();
            NumberGenerator.NumberGen numGen = null;
            string sDocNumber = string.Empty;
            int iTemplateId = 0;
            int iReturn = -1;
            string sErr = string.Empty;
            try
            {
                int iConfigDocFlg = -1;
                int iDocNum_AutoGen = -1;
                // EnableNumGenButton fills the configuration flag and the autogeneration flag, and
                // the branches below use both flags.
                EnableNumGenButton(ref iConfigDocFlg, ref iDocNum_AutoGen, ref sErr);
                // With a positive configuration flag and autogeneration on, no number is generated
                // here; the grid's button is shown instead and the VALUE column becomes read-only.
                if (iConfigDocFlg > 0)
                {
                    if (iDocNum_AutoGen == 1)
                    {
                        rpiButton.Buttons[0].Visible = true;
                        this.grdviewDoc.Columns["VALUE"].OptionsColumn.AllowEdit = false;
                        this.grdviewDoc.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                    }
                }

                // Only a configuration flag of 0 or below, together with autogeneration set to 1,
                // generates a correspondence number here, using the template set in SYS_CONFIG.
                if (iConfigDocFlg <= 0)
                {
                    if (iDocNum_AutoGen == 1)
                    {
                        sQry[0] = "*, Select CORR_NUM_TEMPLATE From SYS_CONFIG";
                        iReturn = oTools.GetData(oTools.Native, sQry, out dsNumGen, out sErr);

                        if (iReturn != -1)
                        {
                            if (dsNumGen != null && dsNumGen.Tables.Count > 0 && dsNumGen.Tables[0].Rows.Count > 0)
                            {
                                numGen = new NumberGenerator.NumberGen(ref this.oTools);

                                // iNumTemplate is a form field, so a blank CORR_NUM_TEMPLATE keeps
                                // whatever value it already held, and that value then picks the
                                // branch below.
                                if (dsNumGen.Tables[0].Rows[0]["CORR_NUM_TEMPLATE"].ToString().Length > 0)
                                    iNumTemplate = Convert.ToInt32(dsNumGen.Tables[0].Rows[0]["CORR_NUM_TEMPLATE"].ToString());

                                // Rows left from an earlier generation are removed so the
                                // generator returns fresh update flags.
                                if (this.oDsUpdateFlag != null && this.oDsUpdateFlag.Tables.Count > 0 && this.oDsUpdateFlag.Tables[0].Rows.Count > 0)
                                    this.oDsUpdateFlag.Tables[0].Rows.Clear();
                                /*To check if user name already existing in the Table oDsMapFields  */
                                DataRow drUserName = null;

                                if (this.oDsMapFields == null || this.oDsMapFields.Tables.Count == 0)
                                {
                                    this.oDsMapFields.Tables.Add();
                                    this.oDsMapFields.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                                    this.oDsMapFields.Tables[0].Columns.Add("VALUE", typeof(string));
                                    this.oDsMapFields.AcceptChanges();
                                    // Rows.Find below needs a primary key, so FIELD_NAME is made
                                    // the key when the table is first built; this also keeps one
                                    // row per field name.
                                    this.oDsMapFields.Tables[0].PrimaryKey = new DataColumn[] {          
                                        oDsMapFields.Tables[0].Columns["FIELD_NAME"] };
                                    this.oDsMapFields.AcceptChanges();

                                }

                                DataRow drMapField = null;
                                // LOGIN_NAME is updated when present and added otherwise, so
                                // repeated calls never create duplicate rows for it.
                                drMapField = this.oDsMapFields.Tables[0].Rows.Find("LOGIN_NAME");
                                if (drMapField != null)
                                {
                                    drMapField["VALUE"] = this.oTools.LoginName.ToString();
                                    this.oDsMapFields.AcceptChanges();
                                }
                                else
                                {
                                    drUserName = this.oDsMapFields.Tables[0].NewRow();
                                    drUserName["FIELD_NAME"] = "LOGIN_NAME";
                                    drUserName["VALUE"] = this.oTools.LoginName.ToString();
                                    this.oDsMapFields.Tables[0].Rows.Add(drUserName);
                                    this.oDsMapFields.AcceptChanges();
                                }

                                // Template -1 with the form shown generates in module mode for the
                                // DOCUMENT object. A positive template generates with that
                                // template and passes blnHideForm. Any other case, such as 0 or -1
                                // with a hidden form, generates nothing, and iReturn keeps the
                                // GetData code.
                                if ((iNumTemplate == -1) && !blnHideForm)
                                {
                                    iReturn = numGen.Generate(Convert.ToInt32(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT), "MODULE", Type.Missing,
                                                    out sDocNumber, out sErr, this.oDsMapFields, out this.oDsUpdateFlag, out iTemplateId, false);
                                }
                                else if (iNumTemplate > 0)
                                    iReturn = numGen.Generate(iNumTemplate, "TEMPLATE", Type.Missing, out sDocNumber, out sErr, this.oDsMapFields, blnHideForm, out this.oDsUpdateFlag, out iTemplateId);

                                // A result below 1 raises the generator's sErr, which the catch
                                // copies into rsErr before returning -1.
                                if (iReturn < 1)
                                {
                                    throw new Exception(sErr);
                                }
                                else
                                {
                                    // An empty number leaves sDocumentNumber, sTempDocNo and
                                    // iDocNumberTemplateId unchanged, and the method still returns
                                    // 1.
                                    if (sDocNumber.Length > 0)
                                    {
                                        sDocumentNumber = sDocNumber.ToString().Trim();
                                        sTempDocNo = sDocumentNumber.Trim();
                                        iDocNumberTemplateId = iTemplateId;
                                    }
                                }
                            }
                        }
                    }
                }
                // The method returns 1 whether or not a number was produced, so callers must check
                // sDocumentNumber to see if one was set.
                return 1;
            }
            catch (Exception oExp)
            {
                rsErr = oExp.Message;
                try { oTools.ErrorLog(oExp.ToString(), oExp.Message, "GenerateCorrespondenceDocumentNumber", Name, "Document"); }
                catch { }
                return -1;
            }
            finally
            {
                numGen = null;
                sQry = null;
                dsNumGen = null;
            }
        }
            #region Attachment trees and property grid events

        private void cboATF_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // IsRefAddOrRemoved stays true only while the attachment tree and details are
                // refilled; the finally clears it even when the refresh fails.
                IsRefAddOrRemoved = true;
                iFocusedAssoType = -2;
                // The all-revisions checkbox is shown only for the reference-documents filter.
                chkAllRevisions.Visible = cboATF.SelectedIndex == iADC_Show_ReferenceDocs;
                ShowAttachments();
                // All, the entry the tab opens on, focuses the reference documents, so the References tree lists them
                if (cboATF.SelectedIndex == iADC_ShowAll && oNode_ReferenceDoc != null) xtlAD.FocusedNode = oNode_ReferenceDoc;
                FillAssoDocDetails();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "cboATF_SelectedIndexChanged", this.Name, " Document"); }
                catch { }
            }
            finally
            {
                IsRefAddOrRemoved = false;
            }
        }

        private void chkAllRevisions_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling the checkbox reruns the full filter refresh, so the list is rebuilt with
            // the new revision scope.
            cboATF_SelectedIndexChanged(sender, e);
        }

        private void xtlDocRev_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            // A null node, for example while the tree is being cleared, does not trigger a
            // refresh.
            if (e.Node == null) return;
            cboATF_SelectedIndexChanged(sender, e);
        }

        private void xtlDocRev_SelectionChanged(object sender, EventArgs e)
        {
            // Removing a revision needs exactly one selected revision, and it is never allowed in
            // a window opened for an old revision.
            tsmiRemoveRevision.Enabled = xtlDocRev.Selection.Count == 1 && !iCalledForOldRev;
        }

        private void xtlDocRev_Click(object sender, EventArgs e)
        {
            iSelectedTree = 1;
        }

        /// <summary>
        /// Opens the details of the revision double-clicked in the revision list.
        /// </summary>
        private void xtlDocRev_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Double-clicking the revision this window already shows does nothing, unless the
                // window itself was opened for an old revision.
                if (xtlDocRev.Selection.Count != 1) return;
                int iIntRevNo = oTools.ConvertToInt(xtlDocRev.Selection[0]["INT_REV_NO"].ToString());
                if (iIntRevNo == iDocRevNo && !iCalledForOldRev) return;
                using (frmDocDetails fdet = new frmDocDetails(ref oTools, iDocID, iIntRevNo))
                {
                    // iCalledForOldRev is set before ShowDialog so the child window opens with
                    // editing, drops, deletes and Apply blocked; the using block disposes it once
                    // the dialog closes.
                    fdet.iCalledForOldRev = true;
                    fdet.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "xtlDocRev_DoubleClick", this.Name, " Document"); }
                catch { }
            }
        }

        private void tsmiRemoveRevision_Click(object sender, EventArgs e)
        {
            string sMessage = string.Empty;
            try
            {
                if (xtlDocRev.Selection.Count != 1) return;
                int iIntRevNo = oTools.ConvertToInt(xtlDocRev.Selection[0]["INT_REV_NO"].ToString());
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                // A result below 1 shows the returned message only when there is one, then stops
                // without refreshing.
                if (oDocTools.Remove(iDocID, iIntRevNo, true, true, ref sMessage) < 1)
                {
                    if (sMessage.Length > 0)
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // After a successful removal, the revision tree is cleared and refilled by calling
                // FillRevLCS through the DocRev delegate, which runs at once, and then the
                // properties are reloaded.
                xtlDocRev.ClearNodes();
                DocRev dr = new DocRev(FillRevLCS);
                dr.Invoke();
                ShowDocumentProperties();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "tsmiRemoveRevision_Click", this.Name, " Document"); }
                catch { }
            }
        }

        private void xtlAD_Click(object sender, EventArgs e)
        {
            iSelectedTree = 1;
        }

        private void xtlAD_MouseClick(object sender, MouseEventArgs e)
        {
            iSelectedTree = 1;
            // The association type from the internal column decides which buttons VisibleButtons
            // shows; a null value leaves them as they are.
            if (xtlAD.Selection.Count == 1 && xtlAD.Selection[0].GetValue(iXTLAD_ASSO_TYPE_INTERNAL) != null)
                VisibleButtons(oTools.ConvertToInt(xtlAD.Selection[0].GetValue(iXTLAD_ASSO_TYPE_INTERNAL).ToString()));
        }

        private void xtlAD_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a left double-click on a single node that has a non-empty file name opens the
            // associated document.
            if (e.Button != MouseButtons.Left || xtlAD.Selection.Count != 1) return;
            if (xtlAD.Selection[0].GetValue(iXTLAD_FILE_NAME) == null || xtlAD.Selection[0].GetValue(iXTLAD_FILE_NAME).ToString().Length == 0) return;
            iSelectedTree = 1;
            ViewAssociatedDocument();
        }

        private void xtlAD_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            bool bAllowMultiSelect = false;
            // The handler runs HandleMultiSelectForAttachments on every focus change, with its ref
            // flag starting as false.
            HandleMultiSelectForAttachments(ref bAllowMultiSelect);
        }

        private void xtlAD_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes the attachment only in a current-revision window; Enter opens it in
            // any window.
            if (e.KeyCode == Keys.Delete && !iCalledForOldRev)
                RemoveAssoicatedDocument();
            else if (e.KeyCode == Keys.Enter)
                ViewAssociatedDocument();
        }

        private void xtlAD_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted, and only as a copy; an old-revision window shows the
            // no-drop cursor.
            e.Effect = (e.Data.GetDataPresent(DataFormats.FileDrop) && !iCalledForOldRev) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void xtlAD_DragOver(object sender, DragEventArgs e)
        {
            xtlAD_DragEnter(sender, e);
            if (e.Effect == DragDropEffects.None) return;
            // Drag coordinates are screen positions, so they are converted with PointToClient
            // before the hit test; focusing the node under the pointer chooses the group that
            // receives the drop.
            DevExpress.XtraTreeList.TreeListHitInfo hitInfo = xtlAD.CalcHitInfo(xtlAD.PointToClient(new Point(e.X, e.Y)));
            if (hitInfo.Node != null)
                xtlAD.FocusedNode = hitInfo.Node;
        }

        /// <summary>
        /// Files dropped on a group of xtlAD are added to that group, as if picked with Add.
        /// </summary>
        private void xtlAD_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (!e.Data.GetDataPresent(DataFormats.FileDrop)) return;
                string[] sFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (sFiles == null || sFiles.Length == 0) return;
                // The dropped paths go into the same fields a browse would fill, and
                // AddAssoicatedDocument reads them there; the finally clears them even if the add
                // throws, so a later Add never reuses them.
                sBrowsed = sFiles[0];
                sBrowsedFiles = sFiles;
                AddAssoicatedDocument(-1);
            }
            finally
            {
                sBrowsed = string.Empty;
                sBrowsedFiles = null;
            }
        }

        private void xtlOV_MouseDown(object sender, MouseEventArgs e)
        {
            // Right-clicking focuses the node under the pointer so the context menu acts on that
            // node, not on the one focused before.
            if (e.Button != MouseButtons.Right) return;
            DevExpress.XtraTreeList.TreeListHitInfo hitInfo = xtlOV.CalcHitInfo(new Point(e.X, e.Y));
            if (hitInfo.Node != null)
                xtlOV.FocusedNode = hitInfo.Node;
        }

        private void ttDocDetails_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // The tooltip applies only to the attachment tree and shows the full file name of the
            // node under the pointer; nodes with no name or an empty name get no tooltip.
            if (e.SelectedControl != xtlAD) return;
            DevExpress.XtraTreeList.TreeListHitInfo hitInfo = xtlAD.CalcHitInfo(e.ControlMousePosition);
            if (hitInfo.Node == null || hitInfo.Node.GetValue(iXTLAD_FILE_NAME) == null) return;
            string sText = hitInfo.Node.GetValue(iXTLAD_FILE_NAME).ToString();
            if (sText.Length > 0)
                e.Info = new DevExpress.Utils.ToolTipControlInfo(hitInfo.Node, sText);
        }

        private void grdviewDoc_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // A committed cell change runs the same logic as a change in progress, so both paths
            // update the dependent state the same way.
            grdviewDoc_CellValueChanging(sender, e);
        }

        private void grdviewDoc_DoubleClick(object sender, EventArgs e)
        {
            // A double-click on a cell whose editor is the button editor acts like pressing its
            // first button, unless that editor is read-only.
            if (grdviewDoc.FocusedColumn != null && grdviewDoc.FocusedColumn.ColumnEdit == rpiButton && !rpiButton.ReadOnly)
                rpiButton_ButtonClick(rpiButton, new DevExpress.XtraEditors.Controls.ButtonPressedEventArgs(rpiButton.Buttons[0]));
        }

        private void grdviewDoc_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete clears the focused value, as a blank entry would.
            if (e.KeyCode == Keys.Delete && grdviewDoc.FocusedColumn != null && grdviewDoc.FocusedColumn.FieldName == "VALUE" && grdviewDoc.FocusedColumn.OptionsColumn.AllowEdit && !grdviewDoc.FocusedColumn.OptionsColumn.ReadOnly)
            {
                // Both the shown value and its key are cleared in the bound row, then the change
                // handler runs with an empty value; other columns and read-only cells ignore
                // Delete.
                DataRow oDr = grdviewDoc.GetDataRow(grdviewDoc.FocusedRowHandle);
                if (oDr == null) return;
                oDr["VALUE"] = string.Empty;
                oDr["KEY_FIELD"] = string.Empty;
                grdviewDoc_CellValueChanging(sender, new DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs(grdviewDoc.FocusedRowHandle, grdviewDoc.FocusedColumn, string.Empty));
            }
        }

        private void grdviewDoc_KeyUp(object sender, KeyEventArgs e)
        {
            // Moving with the arrow keys reruns the focused-row logic, passing the current handle
            // as both the old and new row.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                grdviewDoc_FocusedRowChanged(sender, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(grdviewDoc.FocusedRowHandle, grdviewDoc.FocusedRowHandle));
        }

        private void grdviewDoc_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse button on a row moves focus there first, so later click and context
            // handlers act on that row.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = grdviewDoc.CalcHitInfo(new Point(e.X, e.Y));
            if (hitInfo.InRow && hitInfo.RowHandle != grdviewDoc.FocusedRowHandle)
                grdviewDoc.FocusedRowHandle = hitInfo.RowHandle;
        }

        private void rpiButton_EditValueChanged(object sender, EventArgs e)
        {
            // Any edit marks changes as pending; the Apply button is enabled only in a
            // current-revision window.
            iEnableApply = 1;
            if (!iCalledForOldRev) btnApply.Enabled = true;
        }

        private void rpiButton_Leave(object sender, EventArgs e)
        {
            // PostEditor commits the editor's pending value to the bound data when focus leaves,
            // so the value is not lost if focus moves before the cell is validated.
            grdDocProperties.MainView.PostEditor();
        }

        private void rpiDate_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            DateTime dtValue;
            // Text is parsed with the current culture; when parsing fails, e.Value and Handled are
            // left unchanged so the editor's default parsing applies.
            if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out dtValue))
            {
                e.Value = dtValue;
                e.Handled = true;
            }
        }

        #endregion
    }
}
