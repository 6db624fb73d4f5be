/*
 * Creates squad check associations, opens or converts a stored file for viewing after a permission
 * check, checks whether the current user may add to a genealogy, validates mandatory document
 * properties and looks up an order number. AddSquadCheckComments reads the first row of the
 * document details and checks whether another squad check may be raised. It then fills a one-row
 * association table from CreateDocAssoAddTemplate and numbers it as order number plus "-ISC-" plus
 * a counter. Next it calls Addin_Doc_Asso, Get_DocumentDetails and the gateway's schema/add pair,
 * and finally raises a file replication request. Errors come back through a ref string and an int
 * code, and all database and session access goes through the shared oTools instance.
 */
#region Namespace.................
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using Shared;
using System.Globalization;
using WMsg;
#endregion

namespace Document
{
    /// <summary>
    /// Tools for document operations
    /// </summary>
    public partial class DocumentTools : IDisposable
    {
        #region private function
        /// <summary>
        /// To Create Squad Check oc Comments
        /// </summary>
        /// <param name="oDocDetails"></param>
        /// <param name="oDsAssoSchema"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int AddSquadCheckComments(DataSet oDocDetails, DataSet oDsAssoSchema, ref string sErr)
        {
            #region Variable
            // Despite its name, iRetVal holds the parent document's GENO_KEY; int.TryParse sets it
            // to 0 when the stored value does not parse.
            int iRetVal = -1;
            int iOrderId = -1;
            int iRet = -1;
            int iAttachmentCount = 0;
            int iQKey = -1;
            int iOrignalFileId = -1;
            int iDocId = -1;
            int iIntaRevNo = -1;
            string sRevision = string.Empty;
            string sUserRevNo = string.Empty;
            int iVersionNo = 0;
            int iAssoType = 0;
            int iRunID = -1, iRoutingID = -1, iRoutingSubID = -1;
            string sSheetNo = "-1";
            string strOrderNo = string.Empty;
            string sDocNO = string.Empty;
            string sFileName = string.Empty;
            string sFileType = string.Empty;
            string sAssoPurpose = string.Empty;
            string sAssoDocNo = string.Empty;

            string[] sMessages = new string[1];
            string[] sSQLAssoType = new string[1];

            DataSet oResults = new DataSet();
            DataSet oDs = new DataSet();
            DataSet dGetDoc = new DataSet();
            DataTable dtAssoDoc = new DataTable();

            ArrayList alSQLSentence = new ArrayList();
            int iAllowMul = 0;
            int iCount = 0;

            Nucleus_GateWay.cDocument oNuc;
            DataSet dsInput = null;
            string sErrInput = string.Empty;
            DataRow drInput = null;
            #endregion
            try
            {
                {
                    // Only the first row of the first table is used; a null or empty set throws
                    // here, and the catch turns the message into sErr with a Failed code.
                    if (!(oDocDetails != null && oDocDetails.Tables.Count != 0 && oDocDetails.Tables[0].Rows.Count != 0))
                        throw new Exception("Unable to get the document details.");


                    // TryParse quietly yields 0 for bad ORDER_ID or GENO_KEY values, whereas the
                    // Convert.ToInt32 calls for INT_REV_NO, VERSION_NO and IDOC_ID throw on
                    // non-numeric text and end in the catch.
                    int.TryParse(oDocDetails.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iRetVal);
                    int.TryParse(oDocDetails.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);
                    sRevision = oDocDetails.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();
                    sUserRevNo = oDocDetails.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString();
                    iIntaRevNo = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                    iVersionNo = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["VERSION_NO"].ToString());
                    iDocId = Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["IDOC_ID"].ToString());
                    //If allow multiple squad check flag is no and is there any previous squad check is there then cant allow user to raise another squad check                   


                    alSQLSentence.Add("*,SELECT ALLOW_MULTIPLE_SQUAD_CHECK FROM SYS_CONFIG");//0
                    // Counts squad check associations already linked to this document at this
                    // exact internal revision, so squad checks raised on other revisions are not
                    // counted by this rule.
                    alSQLSentence.Add("*,SELECT COUNT(*) AS CNT FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID=" + iDocId + " AND ISNULL(LINK_OBJECT_TYPE,0)=" + (int)NucleusEnumerators.AssociationType.AssoObjType_Document + " AND LINK_OBJECT_INT_REV_NO=" + iIntaRevNo + " AND ASSOCIATION_TYPE=" + (int)NucleusEnumerators.AssociationType.SquadCheck);//1

                    if (alSQLSentence.Count > 0)
                    {
                        sMessages = new string[alSQLSentence.Count];
                        alSQLSentence.CopyTo(sMessages);

                        // GetData returns one table per statement in order, and they are read by
                        // position: Tables[0] holds the config flag and Tables[1] the count.
                        if (!(oTools.GetData(oTools.Native, sMessages, ref oDs, ref sErr) == (int)WrenchDBSQLExtractor.RetCode.SUCCESS))
                            return (int)TransactionResult.Failed;

                        // With fewer than two result tables the duplicate check cannot be made, so
                        // the method stops with message M_5963 and -1 instead of creating
                        // anything.
                        if (oDs != null && oDs.Tables.Count > 1)
                        {

                            if (oDs.Tables[0].Rows.Count > 0)
                            {
                                int.TryParse(oDs.Tables[0].Rows[0]["ALLOW_MULTIPLE_SQUAD_CHECK"].ToString(), out iAllowMul);
                            }
                            // iAllowMul stays 0 when SYS_CONFIG has no row or the value does not
                            // parse, so the single-check rule applies by default. Example: flag 0
                            // and CNT 1 gives M_7488 and -1; flag 1 skips the count entirely.
                            if (iAllowMul == 0)
                            {
                                if (oDs.Tables[1].Rows.Count > 0)
                                {
                                    int.TryParse(oDs.Tables[1].Rows[0]["CNT"].ToString(), out iCount);


                                    if (iCount > 0)
                                    {
                                        sErr = MsgManager.GetMessage("M_7488");
                                        return -1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            sErr = MsgManager.GetMessage("M_5963");
                            return -1;
                        }
                    }


                    // When GetSquadCheckCommGenealogy leaves a positive key in iMasterGENOKey,
                    // that genealogy is used for the association row instead of the document's own
                    // GENO_KEY.
                    int iMasterGENOKey = -1;
                    Utilities.DocumentTools objUtilitiesDocumentTools = new Utilities.DocumentTools(ref oTools);
                    objUtilitiesDocumentTools.GetSquadCheckCommGenealogy(iRetVal, ref iMasterGENOKey);

                    sDocNO = oDocDetails.Tables[0].Rows[0]["DOC_NO"].ToString();

                    // The order number is looked up only for a positive order id; otherwise
                    // strOrderNo stays empty and the new number starts with "-ISC-".
                    if (iOrderId > 0)
                    {
                        GetOrderNo(iOrderId, ref strOrderNo, ref sErr);
                    }

                    // CreateDocAssoAddTemplate supplies the empty table layout; a failure code
                    // from it is passed back to the caller unchanged.
                    iRet = CreateDocAssoAddTemplate(ref oResults, ref sErr);
                    if (!(iRet == (int)NucleusEnumerators.ReturnCode_Nucleus.SUCCESS))
                    {
                        return iRet;
                    }
                    // Exactly one row is added, and every following assignment addresses Rows[0].
                    oResults.Tables[0].Rows.Add();

                    if (iMasterGENOKey > 0)
                    {
                        oResults.Tables[0].Rows[0]["GENO_KEY"] = iMasterGENOKey;
                    }
                    else
                    {
                        oResults.Tables[0].Rows[0]["GENO_KEY"] = iRetVal;
                    }
                    oResults.Tables[0].Rows[0]["ORDER_ID"] = iOrderId;
                    oResults.Tables[0].Rows[0]["ORDER_NO"] = strOrderNo;
                    oResults.Tables[0].Rows[0]["CLIENT_REF_NO"] = oDocDetails.Tables[0].Rows[0]["CLIENT_REF"].ToString();
                    oResults.Tables[0].Rows[0]["PARENT_DOC_ID"] = oDocDetails.Tables[0].Rows[0]["IDOC_ID"].ToString();
                    oResults.Tables[0].Rows[0]["PARENT_DOC_NO"] = oDocDetails.Tables[0].Rows[0]["DOC_NO"].ToString();
                    // Moves the counter from 0 to 1, the first suffix offered to
                    // CheckDocNumberAvailability.
                    iAttachmentCount++;


                    // The counter is passed by ref, and the value left in it after the check
                    // becomes the suffix. Example: order "P100" with a returned counter of 3 gives
                    // "P100-ISC-3".
                    sAssoDocNo = strOrderNo + "-ISC-";
                    Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
                    iRet = oDocumentTools.CheckDocNumberAvailability(-1, sAssoDocNo, ref iAttachmentCount, ref sErr);
                    if (!(iRet == (int)TransactionResult.Success))
                        return -1;

                    sAssoDocNo = sAssoDocNo + iAttachmentCount.ToString();



                    // A failed date fetch only shows a message box; sDate keeps whatever it held
                    // before and the description is still built from it.
                    iRet = oTools.GetDate(ref sDate, ref sErr);
                    if (!(iRet == (int)TransactionResult.Success))
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // The format is pinned to en-US so the month abbreviation and AM/PM marker
                        // do not depend on the machine's culture.
                        sDate = Convert.ToDateTime(sDate).ToString("dd-MMM-yyyy hh:mm tt", CultureInfo.CreateSpecificCulture("en-US"));
                    }
                    sSqdChkoDocDescription = "Attached by " + oTools.LoginName + " on " + sDate;
                    oResults.Tables[0].Rows[0]["ATTACHMENT_COUNT"] = iAttachmentCount;
                    oResults.Tables[0].Rows[0]["ASSOCATION_TYPE"] = (int)NucleusEnumerators.AssociationType.SquadCheck;
                    oResults.Tables[0].Rows[0]["ASSO_DOC_NO"] = sAssoDocNo;
                    oResults.Tables[0].Rows[0]["ASSO_DOC_DESC"] = sSqdChkoDocDescription;



                    // Routing ids stay -1 when no schema row is supplied; a present but
                    // non-numeric value becomes 0 through TryParse.
                    if (oDsAssoSchema != null && oDsAssoSchema.Tables.Count > 0 && oDsAssoSchema.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDsAssoSchema.Tables[0].Rows[0]["RUN_ID"].ToString(), out iRunID);
                        int.TryParse(oDsAssoSchema.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRoutingID);
                        int.TryParse(oDsAssoSchema.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString(), out iRoutingSubID);
                    }
                    //Document association info 
                    iRet = Addin_Doc_Asso(oResults, ref iQKey, ref sErr);

                    // Addin_Doc_Asso creates the association from oResults and hands back its
                    // queue key in iQKey.
                    if (!(iRet == (int)TransactionResult.Success))
                        return -1;

                    // A non-positive key means no associated document to read back; the counter is
                    // decremented and the success code from Addin_Doc_Asso is returned.
                    if (iQKey > 0)
                    {
                        iRet = Get_DocumentDetails(iQKey, ref dGetDoc, ref sErr);

                        if (!(iRet == (int)TransactionResult.Success))
                            return -1;

                        if (dGetDoc != null && dGetDoc.Tables.Count > 0 && dGetDoc.Tables[0].Rows.Count > 0)
                        {
                            int iAssoDocId = Convert.ToInt32(dGetDoc.Tables[0].Rows[0]["IDOC_ID"].ToString());
                            iAssoType = (int)NucleusEnumerators.AssociationType.SquadCheck;
                            // A null SHEET_NO becomes "0"; null VERSION_NO and INT_REV_NO on the
                            // next lines become 0 rather than throwing.
                            sSheetNo = dGetDoc.Tables[0].Rows[0]["SHEET_NO"] == DBNull.Value ? "0" : dGetDoc.Tables[0].Rows[0]["SHEET_NO"].ToString();
                            int iAssoVersionNo = dGetDoc.Tables[0].Rows[0]["VERSION_NO"] == DBNull.Value ? 0 : Convert.ToInt32(dGetDoc.Tables[0].Rows[0]["VERSION_NO"].ToString());
                            int iAssoIntRevNo = dGetDoc.Tables[0].Rows[0]["INT_REV_NO"] == DBNull.Value ? 0 : Convert.ToInt32(dGetDoc.Tables[0].Rows[0]["INT_REV_NO"].ToString());

                            sFileName = dGetDoc.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                            // FILE_ID goes through Convert.ToInt32 with no null check, so a
                            // missing file id throws into the catch.
                            iOrignalFileId = Convert.ToInt32(dGetDoc.Tables[0].Rows[0]["FILE_ID"].ToString());


                            // The gateway works in two steps: GetSchemaAddAssoDocument supplies
                            // dsInput with INPUT_MAIN and INPUT_DOC_ATTACHMENTS tables, which are
                            // filled here and passed to AddAssoDocument. A failure in either step
                            // throws and is reported as Failed.
                            oNuc = new Nucleus_GateWay.cDocument(ref oTools);
                            if (!(oNuc.GetSchemaAddAssoDocument(ref dsInput, ref sErrInput) == (NucleusEnumerators.ReturnCode_Nucleus)(int)TransactionResult.Success))
                            {
                                throw new Exception(sErrInput);
                            }
                            // INPUT_MAIN ties the attachment to the parent document id and its
                            // internal revision, not to the newly created document.
                            drInput = dsInput.Tables["INPUT_MAIN"].NewRow();
                            drInput["PROCESS_ID"] = 1;//CREATE DOC ID
                            drInput["MAIN_DOC_ID"] = iDocId;
                            drInput["MAIN_DOC_REV_NO"] = iIntaRevNo;
                            dsInput.Tables["INPUT_MAIN"].Rows.Add(drInput);
                            dsInput.AcceptChanges();

                            drInput = dsInput.Tables["INPUT_DOC_ATTACHMENTS"].NewRow();
                            drInput["PROCESS_ID"] = 1;//ADD TYPE
                            drInput["ASSO_TYPE"] = iAssoType;
                            // The share type is derived from the association type by oTools rather
                            // than taken from the document.
                            drInput["SHARE_TYPE"] = oTools.GetDefaultCommentShareType(iAssoType);
                            drInput["FILE_NAME"] = sFileName;
                            string doc_type = string.Empty;
                            // FILE_TYPE is filled from the doc_type output of GetOriginalFileName,
                            // not from sFileType; an empty file name leaves it empty.
                            if (sFileName.Length > 0)
                            {
                                sFileType = string.Empty;
                                string sFilePurpose = string.Empty;
                                GetOriginalFileName(sFileName, out sFileType, out doc_type, out sFilePurpose);
                            }
                            drInput["FILE_TYPE"] = doc_type;
                            drInput["FILE_ID"] = iOrignalFileId;
                            drInput["DESCRIPTION"] = dGetDoc.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();
                            // sAssoPurpose is not assigned anywhere in this method, so an empty
                            // string is sent.
                            drInput["ASSO_PURPOSE"] = sAssoPurpose;
                            drInput["RUN_ID"] = iRunID;
                            drInput["ROUTING_ID"] = iRoutingID;
                            drInput["ROUTING_SUB_ID"] = iRoutingSubID;

                            dsInput.Tables["INPUT_DOC_ATTACHMENTS"].Rows.Add(drInput);
                            dsInput.AcceptChanges();

                            // After this call the ASSO_ID below is read from the first
                            // INPUT_DOC_ATTACHMENTS row of dsInput, so the gateway must have
                            // filled that column.
                            if (!(oNuc.AddAssoDocument(ref dsInput, ref sErrInput) == (NucleusEnumerators.ReturnCode_Nucleus)(int)TransactionResult.Success))
                            {
                                throw new Exception(sErrInput);
                            }

                            DataSet oDocumentDetails = new DataSet();

                            // Builds a one-row table describing the new association: its
                            // description, document id, association id, type and original file
                            // name, with no purpose.
                            dtAssoDoc.Columns.Add("DESCRIPTION", typeof(string));
                            dtAssoDoc.Columns.Add("DOC_ID_ASSO", typeof(int));
                            dtAssoDoc.Columns.Add("ASSO_ID", typeof(int));
                            dtAssoDoc.Columns.Add("ASSOCIATION_TYPE", typeof(int));
                            dtAssoDoc.Columns.Add("ORIGINAL_F_NAME", typeof(string));
                            dtAssoDoc.Columns.Add("ASSOC_PURPOSE", typeof(string));
                            dtAssoDoc.AcceptChanges();

                            DataRow drDoc = dtAssoDoc.NewRow();

                            drDoc["DESCRIPTION"] = dGetDoc.Tables[0].Rows[0]["DOC_DESCRIPTION"];
                            drDoc["DOC_ID_ASSO"] = Convert.ToInt32(dGetDoc.Tables[0].Rows[0]["IDOC_ID"].ToString());
                            drDoc["ASSO_ID"] = Convert.ToInt32(dsInput.Tables["INPUT_DOC_ATTACHMENTS"].Rows[0]["ASSO_ID"].ToString());
                            drDoc["ASSOCIATION_TYPE"] = (int)(NucleusEnumerators.AssociationType.SquadCheck);
                            drDoc["ORIGINAL_F_NAME"] = dGetDoc.Tables[0].Rows[0]["ORIGINAL_F_NAME"];
                            drDoc["ASSOC_PURPOSE"] = DBNull.Value;
                            dtAssoDoc.Rows.Add(drDoc);
                            dtAssoDoc.AcceptChanges();


                            oDocumentDetails.Tables.Add(dtAssoDoc);
                            oDocumentDetails.AcceptChanges();
                            FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                            string sReplicationErr = string.Empty;
                            string sDocumentLinkFile = string.Empty;

                            //  Raise the file server replication request
                            iRet = oFileManager.CheckAndRaiseReplicationRequest(iDocId, iOrignalFileId, true, false, sDocumentLinkFile, -1, ref sReplicationErr);
                        }

                        else
                        {
                            // No details came back for the queued document, so the counter is
                            // decremented and the success code from Get_DocumentDetails is
                            // returned.
                            iAttachmentCount = iAttachmentCount - 1;
                        }
                    }
                    else
                    {
                        iAttachmentCount = iAttachmentCount - 1;
                    }
                    return iRet;


                }

            }

            catch (Exception ex)
            {
                // Any exception, including those thrown deliberately above, ends here as the
                // message in sErr with a Failed code.
                sErr = ex.Message;
                return (int)TransactionResult.Failed;
            }
            finally
            {
                dGetDoc = null;
                oResults = null;
                sMessages = null;
                sSQLAssoType = null;

            }
        }

        #endregion

        #region public functions
      
        /// <summary>
        /// Open the file from the DCM
        /// </summary>
        /// <param name="iFileId">iFileId</param> 
        /// <param name="sTargetPath">sTargetPath</param> 
        /// <param name="iObjId">iObjId</param> 
        /// <param name="iAssoType">iAssoType</param> 
        /// <param name="sSourcePath">sSourcePath</param> 
        /// <param name="rsErr">rsErr</param> 
        /// <param name="oPanel">oPanel</param> 
        /// <returns></returns>
        public int OpenSaveDocuments(int iFileId, string sTargetPath, int iObjId, int iAssoType, ref string sSourcePath, ref string rsErr, Panel oPanel = null)
        {
            // Ends as 1 on success or -1 on failure, but may briefly hold the copy or PDF viewer
            // result in between.
            int retValue = -1;
            AppLink.WrenchWordLink WordEdit;
            AppLink.WrenchExcelLink ExclEdit;
            string sDocType = string.Empty;
            bool lSecurityReturn = false;
            FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
            try
            {
                // The security object is created on first use and kept on the instance for later
                // calls.
                if (this.oCsecurity == null)
                    oCsecurity = new WSecurity.CSecurity(ref oTools);

                // The privilege depends on the association type: Comments needs
                // VIEW_PUBLISHED_COMMENTS, while -1, SquadCheck, SourceFile and every other type
                // need VIEW_OBJECT. A denial returns -1 with rsErr set by the check.
                if ((iAssoType == -1) || (iAssoType == (int)NucleusEnumerators.AssociationType.SquadCheck) || iAssoType == (int)NucleusEnumerators.AssociationType.SourceFile)
                {
                    lSecurityReturn = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, iObjId, oTools.LoginName, (WSecurity.CSecurity.SecurityAccess)(int)NucleusEnumerators.Nucleus_Privilege.VIEW_OBJECT, ref rsErr);
                    if (!lSecurityReturn)
                        return -1;
                    else
                        retValue = 1;
                }
                else if (iAssoType == (int)NucleusEnumerators.AssociationType.Comments)
                {
                    lSecurityReturn = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, iObjId, oTools.LoginName, (WSecurity.CSecurity.SecurityAccess)(int)NucleusEnumerators.Nucleus_Privilege.VIEW_PUBLISHED_COMMENTS, ref rsErr);
                    if (!lSecurityReturn)
                        return -1;
                    else
                        retValue = 1;

                }
                else
                {
                    lSecurityReturn = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, iObjId, oTools.LoginName, (WSecurity.CSecurity.SecurityAccess)(int)NucleusEnumerators.Nucleus_Privilege.VIEW_OBJECT, ref rsErr);
                    if (!lSecurityReturn)
                        return -1;
                    else
                        retValue = 1;
                }

                // Copy overwrites retValue from the security branch and fetches the stored file
                // with id iFileId to sTargetPath.
                retValue = oFileManager.Copy(iFileId, sTargetPath, ref rsErr, (int)(WCommonFileOperations.ApplicationType.DCM));

                // Clearing the target path makes the File.Exists test fail, so a failed copy falls
                // into the M_6227 branch.
                if (retValue == (int)NucleusEnumerators.ReturnCode_Nucleus.FAILED)
                    sTargetPath = string.Empty;

                if (File.Exists(sTargetPath))
                {
                    // The type is taken from sSourcePath, not sTargetPath. Word and Excel then
                    // work on sSourcePath, while the PDF viewer shows sTargetPath.
                    sDocType = Path.GetExtension(sSourcePath).ToUpper();

                    switch (sDocType)
                    {
                        case ".DOC":
                        case ".DOCX":
                            WordEdit = new AppLink.WrenchWordLink();
                            // Word is started visible, and the source document is opened and saved
                            // over itself. A failed start or save throws and ends as -1, but the
                            // result of OpenDocument is not checked.
                            if (!(WordEdit.StartWord(AppLink.WrenchWordLink.ShowMode.VISIBLE, ref rsErr) == AppLink.WrenchWordLink.ReturnCodes.RET_CODE_SUCCESS))
                                throw new ApplicationException(rsErr);
                            WordEdit.OpenDocument((sSourcePath), ref rsErr);
                            if (!(WordEdit.SaveDocumentAs((sSourcePath), ref rsErr) == AppLink.WrenchWordLink.ReturnCodes.RET_CODE_SUCCESS))
                                throw new ApplicationException(rsErr);
                            WordEdit.QuitApplication(ref rsErr);
                            break;
                        case ".XLS":
                        case ".XLSX":
                            try
                            {
                                // A leftover .htm copy is removed before Excel writes a new one; a
                                // failed delete is ignored.
                                if (File.Exists((sSourcePath + ".htm")))
                                    File.Delete((sSourcePath + ".htm"));
                            }
                            catch
                            {

                            }
                            ExclEdit = new AppLink.WrenchExcelLink();

                            ExclEdit.StartExcel(AppLink.WrenchExcelLink.ShowMode.VISIBLE, ref rsErr);
                            ExclEdit.OpenWorkbook(sSourcePath, ref rsErr);
                            // The workbook is saved next to the source with ".htm" appended, in
                            // the EXCEL97_SPREADSHEET format. None of these Excel calls has its
                            // result checked.
                            ExclEdit.SaveWorkbookAs((sSourcePath + ".htm"), AppLink.WrenchExcelLink.FileFormat.EXCEL97_SPREADSHEET, "", ref rsErr);
                            ExclEdit.QuitApplication(ref rsErr);
                            break;
                        case ".PDF":
                            // The embedded viewer is used only when IntegratePDFViewer is 1, and
                            // it loads into oPanel when one is given. A ShowPDF result of 0 shows
                            // warning M_4142, and -1 throws with the viewer's message.
                            if (oTools.IntegratePDFViewer == 1)
                            {
                                string wsPDFErrorMsg = string.Empty;
                                AppLink.WrenchPDFLink wLinkpdf = new AppLink.WrenchPDFLink(ref oTools);
                                if (oPanel != null)
                                {
                                    wLinkpdf.LoadPanel = oPanel;
                                }
                                retValue = wLinkpdf.ShowPDF(sTargetPath, ref wsPDFErrorMsg);
                                if (retValue == 0)
                                {
                                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4142"), 706005, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else if (retValue == -1)
                                {
                                    throw new Exception(wsPDFErrorMsg);
                                }
                            }
                            else
                            {
                                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4142"), 706005, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }


                            break;
                        // PowerPoint files and all other types get no further handling after the
                        // copy.
                        case ".PPT":
                        case ".PPTX":
                        default:
                            break;
                    }

                    // Any path that reaches here reports 1, whatever value ShowPDF returned.
                    retValue = 1;
                }
                else
                {
                    rsErr = MsgManager.GetMessage("M_6227");
                    retValue = -1;
                }
            }
            catch (Exception exp)
            {
                retValue = -1;
                rsErr = exp.Message.ToString();
            }
            finally
            {
                WordEdit = null;
            }
            return retValue;

        }
        /// <summary>
        /// Returns the Nucleus SUCCESS code when the genealogy-level procedure returns at least one
        /// row for the current login, otherwise -1 with a message. In correspondence mode it first
        /// requires a DP_LEVEL_DOC row flagged GENO_CORRES=1.
        /// </summary>
        public int CheckCurrentUserHaveaddpermissionInanyOfGenealogy(string sLoginName, bool bcorrrspondencetype, ref string rsErr)
        {
            int bReturn = -1;
            DataSet sDsGroup = null;
            string[] sMessageArray = new string[1];
            string sErr = string.Empty;
            int iLoop = -1;
            string str_AddCond = string.Empty;
            int c_NCategory = -1;
            int ls_status = 0;
            try
            {
                if (bcorrrspondencetype)
                {
                    str_AddCond = "AND DLD.GENO_CORRES = 1";
                    if (str_AddCond != string.Empty)
                        sMessageArray[0] = "*,SELECT GENO_KEY FROM DP_LEVEL_DOC WHERE GENO_CORRES=1";
                    else
                        sMessageArray[0] = "*,SELECT GENO_KEY FROM DP_LEVEL_DOC";

                    // Only the returned rows decide the outcome; the GetData code kept in iLoop is
                    // not inspected. With no flagged genealogy the method stops with M_9041.
                    iLoop = oTools.GetData(oTools.Native, sMessageArray, ref sDsGroup, ref sErr);
                    if (sDsGroup != null && sDsGroup.Tables.Count > 0 && sDsGroup.Tables[0].Rows.Count > 0)
                    {
                        bReturn = (int)(NucleusEnumerators.ReturnCode_Nucleus.SUCCESS);
                        // A fresh DataSet replaces the first result before the procedure call
                        // reuses sDsGroup.
                        sDsGroup = new DataSet();
                    }
                    else
                    {
                        rsErr = MsgManager.GetMessage("M_9041");
                        return bReturn;
                    }
                }
                // Category 1 selects correspondence genealogies and 0 the others; status is 0 in
                // both modes.
                if (bcorrrspondencetype)
                {
                    c_NCategory = 1;
                    ls_status = 0;
                }
                else
                {
                    c_NCategory = 0;
                    ls_status = 0;
                }
                // The login is taken from oTools.LoginName after CompileSQL, not from the
                // sLoginName parameter.
                sMessageArray[0] = "*, exec COLLECT_GENEALOGY_LEVELS_DOC  N'" + oTools.CompileSQL(oTools.LoginName) + "'," + c_NCategory + "," + ls_status + " ";

                iLoop = oTools.GetData(oTools.Native, sMessageArray, ref sDsGroup, ref sErr);
                // Any row at all counts as permission; the row contents are not examined.
                if (sDsGroup != null && sDsGroup.Tables.Count > 0 && sDsGroup.Tables[0].Rows.Count > 0)
                    bReturn = (int)(NucleusEnumerators.ReturnCode_Nucleus.SUCCESS);

                // bReturn is still -1 only when the procedure returned no row, and the message
                // then depends on the mode.
                if (bReturn == -1)
                {
                    if (bcorrrspondencetype)
                        rsErr = MsgManager.GetMessage("M_5812");
                    else
                        rsErr = MsgManager.GetMessage("M_5813");
                }

                return bReturn;

            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                // A failure while logging is swallowed so the original exception message stays in
                // rsErr.
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "CheckCurrentUserHaveaddpermissionInanyOfGenealogy", "DocumentTools", " Document");
                }
                catch
                {
                }
                return bReturn;
            }
            finally
            {
                sMessageArray = null;
                sDsGroup = null;
            }

        }

        /// <summary>
        /// Validate Document Properties with mandatory values
        /// </summary>
        /// <param name="iDocGenoKey">iDocIDocument GenoKey</param> 
        /// <param name="oDsDocProperties">oDsDocProperties</param> 
        /// <param name="rsErr">rsErr</param> 
        /// <returns></returns>
        public int ValidateDocumentPropeorties(int iDocGenoKey, ref DataSet oDsDocProperties, ref string rsErr)
        {
            int iRetValue = -1;
            string[] sMessage = new string[3];
            DataSet oresults = new DataSet();
            try
            {
                // The three statements fill oDsDocProperties in order. Table 0 holds the
                // genealogy's field settings for its selected view, table 1 its DP_LEVEL_DOC row
                // with the workflow team name, and table 2 the GET_CUSTOM_CHAR_DETAILS result for
                // the current login.
                sMessage[0] = "*,SELECT OGN.GENO_KEY,OGN.GROUP_ID,OGN.FIELD_NAME,OGN.IS_MANDATORY,OGN.DEFAULT_VALUE"
                   + ",OGN.IS_CORRESPONDENCE,OGG.GROUP_DESCRIPTION,OGV.VIEW_NAME, OGN.VIEW_ID,OGN.IS_SELECTED_VIEW,OGN.IS_MODIFIED"
                   + ",OGN.DEFAULT_VALUE_INTERNAL,OGN.DEFAULT_VALUE_INTERNAL_ID,OFM.FIELD_DESCRIPTION, OGN.IS_CUSTOM"
                   + ",OGN.SL_NO,OGN.DISPLAY";

                sMessage[0] = sMessage[0] + " FROM OBJECT_GENO_FIELDS OGN"
                      + " INNER JOIN	OBJECT_GENO_GROUP OGG ON OGG.GROUP_ID=OGN.GROUP_ID"
                      + " INNER JOIN OBJECT_FIELD_MSTR OFM ON OFM.FIELD_NAME=OGN.FIELD_NAME AND OFM.CUSTOMIZE_OBJECT=0 "
                      + " AND OFM.CORR_SOURCE =0  "
                      + " INNER JOIN OBJECT_GENO_VIEWS OGV ON OGV.VIEW_ID=OGN.VIEW_ID"
                      + " WHERE OGN.GENO_KEY=" + iDocGenoKey.ToString() + " AND OGN.IS_SELECTED_VIEW=1 AND OGN.CUSTOMIZE_OBJECT=0";
                sMessage[1] = "*,SELECT DP.*,WFM.WF_TEAM_NAME FROM DP_LEVEL_DOC DP LEFT JOIN WF_TEAM_MST WFM ON DP.WORK_FLOW_TEAM_ID=WFM.WF_TEAM_ID "
                       + " WHERE DP.GENO_KEY=" + iDocGenoKey.ToString();

                sMessage[2] = " *,GET_CUSTOM_CHAR_DETAILS " + iDocGenoKey.ToString() + " ,0, N'" + oTools.CompileSQL(oTools.LoginName) + "'";

                iRetValue = oTools.GetData(oTools.Native, sMessage, ref oDsDocProperties, ref rsErr);
                // A non-success code from GetData is thrown, so the caller sees -1 with the data
                // layer's message.
                if (!(iRetValue == (int)TransactionResult.Success))
                    throw new Exception(rsErr);

                if (oDsDocProperties != null && oDsDocProperties.Tables.Count > 0 && oDsDocProperties.Tables[0].Rows.Count > 0)
                {
                    // Valid when every mandatory field has a non-null default, checked by
                    // comparing the two counts. Example: 3 mandatory fields with 2 defaults gives
                    // 2 ≠ 3, so M_6393 and -1; no mandatory fields gives 0 = 0 and success. An
                    // empty-string default counts as present.
                    if (oDsDocProperties.Tables[0].Select("IS_MANDATORY=1 AND DEFAULT_VALUE IS NOT NULL").Length == oDsDocProperties.Tables[0].Select("IS_MANDATORY=1").Length)
                    {
                        iRetValue = (int)TransactionResult.Success;
                    }
                    else
                    {
                        iRetValue = -1;
                        rsErr = MsgManager.GetMessage("M_6393");
                    }
                }
                else
                {
                    // With no field rows the method keeps the success code from GetData. Only for
                    // the Outlook plugin is table 0 replaced by the ShowObjectProperties result,
                    // and only when that result has rows.
                    if(bCalledFromOutlookPlugin)
                    {
                        DataTable dtGeneoFieldConfig= new DataTable();
                        DataTable oDGeneoFieldDtls= new DataTable();
                        DataTable dtCustomFields= new DataTable();

                        ShowObjectProperties(ref oresults, iDocGenoKey, 0);
                        if (oresults != null && oresults.Tables.Count > 0 && oresults.Tables[0].Rows.Count >0)
                        {
                            // Copies are taken because a DataTable can belong to only one DataSet,
                            // and the new set is built from the detached copies in the same order.
                            dtGeneoFieldConfig = oresults.Tables[0].Copy();
                            oDGeneoFieldDtls = oDsDocProperties.Tables[1].Copy();
                            dtCustomFields = oDsDocProperties.Tables[2].Copy();

                            oDsDocProperties = new DataSet();

                            oDsDocProperties.Tables.Add(dtGeneoFieldConfig);
                            oDsDocProperties.Tables.Add(oDGeneoFieldDtls);
                            oDsDocProperties.Tables.Add(dtCustomFields);
                            oDsDocProperties.AcceptChanges();
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                iRetValue = -1;
            }
            return iRetValue;
        }
        #endregion



        /// <summary>
        /// The number of project iOrderId. 1 = found, -1 = failure.
        /// </summary>
        private int GetOrderNo(int iOrderId, ref string rsOrderNo, ref string rsErr)
        {
            try
            {
                // The order id is bound to @p0 through RunScalar rather than being written into
                // the SQL text.
                object oVal = RunScalar("SELECT ORDER_NO FROM ORDER_MASTER WHERE ORDER_ID = @p0", ref rsErr, iOrderId);
                // Null and DBNull both give an empty order number, but only a null result returns
                // -1. A DBNull ORDER_NO returns 1 with an empty string.
                rsOrderNo = oVal == null || oVal == DBNull.Value ? string.Empty : oVal.ToString();
                return oVal == null ? -1 : 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                // Exceptions are logged through oTools and reported as -1 with the message in
                // rsErr.
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }
    }
}
