/*
 * Carries out the obsolete and revoke actions on a document, and looks up printers before printing
 * by sheet size. Obsolete and Revoke follow the same path. Each validates the document through the
 * cDocument gateway and offers the last comment cached in a per-login XML file in an input box. It
 * then saves the entered comment back to that file, rebuilds the gateway input row with the
 * comment and runs the action. Obsolete also calls ShowMessageBox, which counts the document's
 * links to other records and asks for confirmation; the answer is kept in the shared iMsgResult
 * field so a batch of calls can reuse it. The two printer methods fill a PRINTER_NAME column on
 * the caller's first table, one from database printer defaults and one from a local configuration
 * file, and may pass the dataset to a printer selector dialog.
 */
using System;
using System.Data;
using System.IO;
using Shared;
using WSecurity;
using WBizLogics;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region Obsolete, Revoke & Ship
        /// <summary>
        /// Marks one document obsolete and returns 1 on success or -1 on any stop, cancel or
        /// failure, with the failure text in rsErr. When bCallMultiple is true the call is one of a
        /// batch. The link warning then goes through ShowMessageBox and no comment box appears, so
        /// the comment cached by the last single call is reused. The iMsgResult field carries the
        /// user's answer from call to call, which is why it is read before it is set.
        /// </summary>
        public int Obsolete(int viDocID, bool bCallMultiple, ref string rsErr)
        {
            int iRetValue = -1;
            int iReturn = -1;
            int iResult = 0;
            int iTemplateId = 0;
            string sDocno = string.Empty;
            bool bSave = false;
            bool bReload = false;
            string[] sQuery = new string[1];
            DataSet dsDetails = new DataSet();

            WSecurity.Tools oSecurity = new WSecurity.Tools(ref oTools);
            Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);

            Nucleus_GateWay.cDocument oObsolete = null;
            DataSet dsObsolete = null;
            DataRow oDataRow = null;

            string sRetMsg = string.Empty;
            string sObsoleteComments = string.Empty;

            try
            {
                iTemplateId = viDocID;

                //To get the Doc No 
                sQuery[0] = "*, SELECT DOC_NO FROM DOC_INFO WHERE IDOC_ID = " + iTemplateId;
                // Stops with -1 when the document number query fails or returns no row, before any
                // prompt is shown.
                if (oTools.GetData(oTools.Native, sQuery, ref dsDetails, ref sDocno) != (int)Shared.NucleusEnumerators.ReturnCode_Miscellaneous.DR_SUCCESS || dsDetails.Tables.Count < 1 || dsDetails.Tables[0].Rows.Count < 1)
                {
                    return iRetValue;
                }

                //if Retry or Ignore button clicked do not execute this below code
                if (iMsgResult != 3 && iMsgResult != 4)
                {
                    // Values follow ShowMessageBox: 1 proceed, 2 No or Cancel, 3 Retry, 4 Ignore.
                    // A stored 3 or 4 skips the prompt. After Retry every later document in the
                    // batch goes ahead without asking, and after Ignore every later one is
                    // skipped.
                    iResult = iMsgResult;
                    //Show message if the document is connected to other objects
                    if (bCallMultiple)
                    {
                        // iResult enters holding the previous answer. ShowMessageBox leaves it
                        // unchanged when its link query fails or its dialog returns an unlisted
                        // result, and sets it to 1 for an unlinked document in batch mode. Its
                        // return code plays no part in the decision here.
                        iReturn = ShowMessageBox(iTemplateId, dsDetails.Tables[0].Rows[0]["DOC_NO"].ToString(), true, string.Empty, ref iResult, ref rsErr);
                        iMsgResult = iResult;
                    }
                    else
                        this.iMsgResult = 1;
                }

                //if No, Cancel or Ignore selected do not execute the below code
                if (iMsgResult == 2 || iMsgResult == 4 || iMsgResult == 0)
                {
                    // A 0 means no answer was recorded, for example when the link query failed
                    // while iMsgResult still held 0.
                    return iRetValue;
                }

                sRetMsg = string.Empty;
                oObsolete = new Nucleus_GateWay.cDocument(ref oTools);
                dsObsolete = new DataSet();

                // Validation runs before the comment box so no comment is asked for on a document
                // the gateway refuses; the failure text becomes an exception and lands in rsErr.
                if (oObsolete.GetSchema_Document((Shared.NucleusEnumerators.Document.Operations.PROCESS_ID_OBSOLETE_DOC_VALIDATE), ref dsObsolete, ref sRetMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.DR_SUCCESS)
                    throw (new Exception(sRetMsg));

                // The validation row carries an empty comment because the comment has not been
                // collected yet.
                oDataRow = dsObsolete.Tables["INPUT_MAIN"].NewRow();
                oDataRow["PROCESS_ID"] = 1;
                oDataRow["IDOC_ID"] = iTemplateId;
                oDataRow["OBSOLETE_COMMENTS"] = sObsoleteComments;
                dsObsolete.Tables["INPUT_MAIN"].Rows.Add(oDataRow);
                dsObsolete.AcceptChanges();

                if (oObsolete.ValidateObsolete(ref dsObsolete, ref sRetMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.DR_SUCCESS)
                    throw (new Exception(sRetMsg));

               

                //To fetch the saved obsolete comments xml
                string localFilePath = System.Windows.Forms.Application.LocalUserAppDataPath + "\\Cache\\ObsoleteComment_" + oTools.LoginName + ".xml"; ;
                // The cache sits in a Cache folder under the user's local application data, one
                // file per login name. The first row's COMMENTS value becomes the default text; a
                // missing or empty file leaves it empty.
                sObsoleteComments = string.Empty;
                DataSet dsComm = new DataSet();
                if (File.Exists(localFilePath))
                {
                   
                    //Read the xml file to set values
                    if (File.Exists(localFilePath))
                    {   
                        dsComm.ReadXml(localFilePath);
                        if (dsComm.Tables.Count > 0 && dsComm.Tables[0].Rows.Count > 0)
                        {
                            sObsoleteComments = dsComm.Tables[0].Rows[0]["COMMENTS"].ToString();
                        }


                    }
                }
                // Only single calls show the comment box; a batch call sends the cached text read
                // above.
                if (!bCallMultiple)
                {
                    Utilities.frmInputBox frm = new Utilities.frmInputBox(ref oTools, true);
                    frm.lblPrompt.Text = "Comment on Obsolete"; 
                    frm.Text = "Add Comments";
                    frm.PropInputText = sObsoleteComments;
                    frm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    frm.iWinCallObandRevoke = 1;
                    frm.bCommNotMandatory = true;
                    // Cancel ends the call with -1 before the cache is written or the document is
                    // changed.
                    if (frm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                        return -1;

                    //Save Data to XML
                    DataSet ds = new DataSet();
                    // Overwrites the cache with a one-row COMMENTS table so the next obsolete
                    // call, single or batch, starts from this text. WriteXml throws if the Cache
                    // folder does not exist, which ends the call through the catch with -1.
                    DataTable dt = new DataTable();
                    dt.Columns.Add("COMMENTS", typeof(System.String));
                    DataRow dr = dt.NewRow();
                    dr["COMMENTS"] = frm.PropInputText;
                    dt.Rows.Add(dr);
                    ds.Tables.Add(dt);
                    ds.WriteXml(localFilePath);
                    sObsoleteComments = Convert.ToString(frm.PropInputText);
                }

                sRetMsg = string.Empty;
                // A new gateway object and schema dataset give the action a clean INPUT_MAIN row
                // holding the final comment, separate from the validation request.
                oObsolete = new Nucleus_GateWay.cDocument(ref oTools);
                dsObsolete = new DataSet();

                if (oObsolete.GetSchema_Document((Shared.NucleusEnumerators.Document.Operations.PROCESS_ID_OBSOLETE_DOC_VALIDATE), ref dsObsolete, ref sRetMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.DR_SUCCESS)
                    throw (new Exception(sRetMsg));

                oDataRow = dsObsolete.Tables["INPUT_MAIN"].NewRow();
                oDataRow["PROCESS_ID"] = 1;
                oDataRow["IDOC_ID"] = iTemplateId;
                oDataRow["OBSOLETE_COMMENTS"] = sObsoleteComments;
                dsObsolete.Tables["INPUT_MAIN"].Rows.Add(oDataRow);
                dsObsolete.AcceptChanges();

                // The obsolete action itself; success here is the only path that returns 1.
                if (oObsolete.ObsoleteDocument(ref dsObsolete, ref sRetMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.DR_SUCCESS)
                    throw (new Exception(sRetMsg));

                iRetValue = 1;
                return iRetValue;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return iRetValue;
            }
            finally
            {
                oObsolete = null;
                dsObsolete = null;
            }
        }

        /// <summary>
        /// Runs the revoke action on one document, returning 1 on success and -1 on cancel or
        /// failure with the message in rsErr. It mirrors the single-call path of Obsolete with its
        /// own cache file, but has no link warning and always shows the comment box.
        /// </summary>
        public int Revoke(int viDocID, ref string rsErr)
        {
            int iRetValue = -1;
            int iReturn = -1;
            string sDocno = string.Empty;
            bool bSave = false;
            bool bReload = false;
            DataSet dsDetails = new DataSet();
            WSecurity.Tools oSecurity = new WSecurity.Tools(ref oTools);
            Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
            Nucleus_GateWay.cDocument oObsolete = null;
            DataSet dsObsolete = null;
            DataRow oDataRow = null;
            string sRetMsg = string.Empty;
            string sRevokeComments = string.Empty;

            try
            {

                oObsolete = new Nucleus_GateWay.cDocument(ref oTools);

                // dsObsolete is still null here, so the Tables access below depends on
                // GetSchema_Document assigning it through the ref parameter.
                if (oObsolete.GetSchema_Document((Shared.NucleusEnumerators.Document.Operations.PROCESS_ID_REVOKE_OBSOLETE_DOC_VALIDATE), ref dsObsolete, ref sRetMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.DR_SUCCESS)
                    throw (new Exception(sRetMsg));

                oDataRow = dsObsolete.Tables["INPUT_MAIN"].NewRow();
                oDataRow["PROCESS_ID"] = 1;
                oDataRow["IDOC_ID"] = viDocID;
                oDataRow["REVOKE_COMMENTS"] = sRevokeComments;
                dsObsolete.Tables["INPUT_MAIN"].Rows.Add(oDataRow);

                if (oObsolete.ValidateRevoke(ref dsObsolete, ref sRetMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.DR_SUCCESS)
                    throw (new Exception(sRetMsg));
                // The RevokeComment file is separate from the obsolete cache, so each action keeps
                // its own last comment.
                string localFilePath = System.Windows.Forms.Application.LocalUserAppDataPath + "\\Cache\\RevokeComment_" + oTools.LoginName + ".xml"; ;
                sRevokeComments = string.Empty;
                DataSet dsComm = new DataSet();
                if (File.Exists(localFilePath))
                {
                  
                    //Read the xml file to set values
                    if (File.Exists(localFilePath))
                    {   
                        dsComm.ReadXml(localFilePath);
                        if (dsComm.Tables.Count > 0 && dsComm.Tables[0].Rows.Count > 0)
                        {
                            sRevokeComments = dsComm.Tables[0].Rows[0]["COMMENTS"].ToString();
                        }


                    }
                }
                Utilities.frmInputBox frm = new Utilities.frmInputBox(ref oTools, true);
                frm.lblPrompt.Text = "Comment on Revoke";
                frm.Text = "Add Comments";
                frm.PropInputText = sRevokeComments;
                frm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                frm.iWinCallObandRevoke = 1;
                frm.bCommNotMandatory = true;
                // Cancel returns -1 after validation but before the cache or the document is
                // touched.
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return -1;

                //Save Data to XML
                DataSet ds = new DataSet();
                // The entered text is cached before the revoke is sent, so it is kept even if the
                // revoke then fails.
                DataTable dt = new DataTable();
                dt.Columns.Add("COMMENTS", typeof(System.String));
                DataRow dr = dt.NewRow();
                dr["COMMENTS"] = frm.PropInputText;
                dt.Rows.Add(dr);
                ds.Tables.Add(dt);
                ds.WriteXml(localFilePath);
                sRevokeComments = Convert.ToString(frm.PropInputText);
                // Cleared so the schema call supplies a new dataset for the final request instead
                // of adding a second row to the validation one.
                dsObsolete = null;
                if (oObsolete.GetSchema_Document((Shared.NucleusEnumerators.Document.Operations.PROCESS_ID_REVOKE_OBSOLETE_DOC_VALIDATE), ref dsObsolete, ref sRetMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.DR_SUCCESS)
                    throw (new Exception(sRetMsg));

                oDataRow = null;
                oDataRow = dsObsolete.Tables["INPUT_MAIN"].NewRow();
                oDataRow["PROCESS_ID"] = 1;
                oDataRow["IDOC_ID"] = viDocID;
                oDataRow["REVOKE_COMMENTS"] = sRevokeComments;
                dsObsolete.Tables["INPUT_MAIN"].Rows.Add(oDataRow);

                // The revoke itself; its failure message reaches rsErr through the catch.
                if (oObsolete.Revoke(ref dsObsolete, ref sRetMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.DR_SUCCESS)
                    throw (new Exception(sRetMsg));

                iRetValue = 1;

                return iRetValue;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return iRetValue;
            }
            finally
            {
                oObsolete = null;
                dsObsolete = null;
                oDataRow = null;
            }
        }

        /// <summary>
        /// Asks whether to go on obsoleting a document, with a detailed warning when it is linked
        /// to other records. The answer comes back through iButtonSelection as 1 proceed, 2 No or
        /// Cancel, 3 Retry or 4 Ignore. Returns 1 once a decision path completes, and -1 when the
        /// link query fails or throws; in those cases iButtonSelection is left unchanged.
        /// </summary>
        public int ShowMessageBox(int viDocID, string sDocumentNo, bool bMultiple, string sMessage, ref int iButtonSelection, ref string rsErr)
        {
            int iRetVal = -1;
            int iStatus = -1;
            int iDontShow = 0;
            DataSet dsDocDetails = new DataSet();
            string[] sQry = new string[1];
            string[] sQry1 = new string[1];
            try
            {
                // Yields one row per kind of link, each with a count in CNT and a tag in OBJ (ORD,
                // WBS, CR, CN, MOM, TRNS, XREF), sorted by tag. XREF counts DOC_INFO_LINKS rows
                // that point at this document through X_IDOC_ID. For example, a document on two
                // orders and in one TRANS_DOC_DET row gives CNT 2 for ORD, 1 for TRNS and 0
                // elsewhere.
                sQry[0] = "*,SELECT COUNT(*) AS CNT,'ORD' OBJ FROM ORDER_DOCUMENTS WHERE IDOC_ID =" + viDocID + "UNION SELECT COUNT(*) AS CNT,'WBS' OBJ FROM WBS_OBJECTS WHERE  OBJECT_TYPE=0 AND  OBJECT_ID =" + viDocID + "UNION SELECT COUNT(*) AS CNT,'CR' OBJ FROM CR_OBJECTS WHERE OBJECT_TYPE = 0 AND OBJECT_ID =" + viDocID + "UNION SELECT COUNT(*) AS CNT,'CN' OBJ FROM DCN_OBJECTS WHERE OBJECT_TYPE = 0 AND OBJECT_ID =" + viDocID + "UNION SELECT COUNT(*) AS CNT,'MOM' OBJ FROM MOM_MASTER WHERE OBJECT_TYPE = 'DOCUMENT' AND OBJECT_ID = " + viDocID + "UNION SELECT COUNT(*) AS CNT,'TRNS' OBJ FROM TRANS_DOC_DET WHERE IDOC_ID =" + viDocID + "UNION SELECT COUNT(*) AS CNT,'XREF'OBJ FROM DOC_INFO_LINKS WHERE X_IDOC_ID =" + viDocID + " ORDER BY OBJ";
                iStatus = oTools.GetData(oTools.Native, sQry, ref dsDocDetails, ref rsErr);
                if (iStatus != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.DR_SUCCESS)
                {
                    return iRetVal;
                }
                DataRow[] dr = null;
                if (dsDocDetails != null && dsDocDetails.Tables.Count > 0 && dsDocDetails.Tables[0].Rows.Count > 0)
                {
                    // Keeps only the kinds with at least one link; in the example above that is
                    // the ORD and TRNS rows, which send the call into the warning branch.
                    dr = dsDocDetails.Tables[0].Select("CNT >0");
                }
                if (dr != null && dr.Length > 0)
                {
                    // An incoming 3 or 4 skips the dialog, and the method still returns 1 without
                    // changing the selection.
                    if (iButtonSelection != 3 && iButtonSelection != 4)
                    {
                        // The batch wording speaks of the selected documents as a group, while the
                        // single wording names the document number.
                        if (bMultiple)
                            sMessage = "The documents are connected to various objects.\n Are you sure to obsolete the selected documents from WRENCH?";
                        else
                            sMessage = "The document (Document No :" + sDocumentNo + ") is connected to various objects.\n Are you sure to obsolete the selected document from WRENCH?";
                        Utilities.frmMessageDetails frm = new Utilities.frmMessageDetails(System.Windows.Forms.MessageBoxIcon.Question, ref this.oTools);
                        frm.sShowMessage = " Warning: " + sMessage;
                        frm.sDetailedMsg = sMessage;
                        frm.UIFrom = "OBSOLETE_OPERATION";
                        frm.iDoc_id = viDocID;
                        if (bMultiple)
                            frm.iObsoleteOperation = 1;
                        // The whole count table, zero rows included, goes to the dialog for its
                        // detail view.
                        frm.oDsDetails = dsDocDetails;
                        frm.ShowDialog();
                        iDontShow = frm.iDontShow;
                        // The dialog reports its button as a string, and Cancel and No both map to
                        // 2. In batch mode, Cancel, No and Ignore also put message M_6580 into
                        // rsErr. Any other string falls through to the end with the selection
                        // unchanged and a return of 1.
                        if (frm.DialogResult == "OK")
                        {
                            iButtonSelection = 1;
                            iRetVal = 1;
                            return iRetVal;
                        }
                        else if (frm.DialogResult == "Cancel")
                        {
                            if (bMultiple)
                                rsErr = WMsg.MsgManager.GetMessage("M_6580");
                            iButtonSelection = 2;
                            iRetVal = 1;
                            return iRetVal;
                        }
                        else if (frm.DialogResult == "No")
                        {
                            if (bMultiple)
                                rsErr = WMsg.MsgManager.GetMessage("M_6580");
                            iButtonSelection = 2;
                            iRetVal = 1;
                            return iRetVal;
                        }
                        else if (frm.DialogResult == "Retry")
                        {
                            iButtonSelection = 3;
                            iRetVal = 1;
                            return iRetVal;
                        }
                        else if (frm.DialogResult == "Ignore")
                        {
                            if (bMultiple)
                                rsErr = WMsg.MsgManager.GetMessage("M_6580");
                            iButtonSelection = 4;
                            iRetVal = 1;
                            return iRetVal;
                        }
                    }
                }
                else
                {
                    if (!bMultiple)
                    {
                        // With no links a single call asks a plain Yes/No question that defaults
                        // to No; only Yes sets 1, so No leaves the incoming value in place.
                        if (System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_252"), 702028, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                        {
                            iButtonSelection = 1;
                        }
                    }
                    else
                    {
                        // Batch calls with no links proceed without asking.
                        iButtonSelection = 1;
                    }
                }
                iRetVal = 1;
                return iRetVal;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return iRetVal;
            }
            finally
            {
            }
        }
        #endregion

        #region Print functionality changes related to sheet size
        /// <summary>
        /// Fills PRINTER_NAME on the caller's first table from the PRINTER_DEFAULTS rows for one
        /// sheet size. The size is taken from SHEET_SIZE in the first row and defaults to A4 when
        /// that value is empty. The fetched rows become a Printers table appended to oDsPrint,
        /// which later steps reach as Tables[1], so the caller's dataset is expected to arrive
        /// holding one table. Returns 1 on success, the GetData code when the query fails, or -1 on
        /// an exception.
        /// </summary>
        public int GetPrintersForSheetSizeFornativeApp(ref DataSet oDsPrint, ref string rsErr)
        {
            AutoVue.AutoVueTools oAV = new AutoVue.AutoVueTools(ref this.oTools);
            int iRetStatus = -1;
            try
            {
                string sLocalFilePath = System.Windows.Forms.Application.StartupPath + "\\WrenchConfig.xml";
                string[] sQuery = new string[2];
                string sAppName = string.Empty;
                string sDefaultPrinter = string.Empty;
                string sSheetSize = string.Empty;
                DataSet dsPrinter = new DataSet();
                DataSet dsSheetSize = new DataSet();
                DataRow[] drSheetSize = null;

                int iSheetSize = (int)NucleusEnumerators.PLLPrintData.SheetSize.A4;

                if (oDsPrint != null && oDsPrint.Tables.Count > 0 && oDsPrint.Tables[0].Rows.Count > 0 && oDsPrint.Tables[0].Rows[0]["SHEET_SIZE"].ToString().Length > 0)
                {
                    // A non-numeric SHEET_SIZE makes Convert.ToInt32 throw, which returns -1
                    // through the catch.
                    iSheetSize = Convert.ToInt32(oDsPrint.Tables[0].Rows[0]["SHEET_SIZE"].ToString());
                }
                //Get the default printer for the sheet size from the printer defaults.
                sQuery[0] = "*, Select * from PRINTER_DEFAULTS where SHEET_SIZE =" + iSheetSize.ToString();
                iRetStatus = oTools.GetData(oTools.Native, sQuery, ref dsPrinter, ref sSheetSize);

                // A failed query returns GetData's own code rather than -1.
                if (iRetStatus != (int)Shared.NucleusEnumerators.ReturnCode_Miscellaneous.DR_SUCCESS)
                    return iRetStatus;
                if (dsPrinter != null && dsPrinter.Tables.Count > 0 && dsPrinter.Tables[0].Rows.Count > 0)
                {
                    dsPrinter.Tables[0].TableName = "Printers";
                    // An extra row carrying sDefaultPrinter in Default_Printer is appended after
                    // any fetched rows, and the same is done when no default matched. Either way
                    // the table carries at least one row.
                    DataRow drPrint = dsPrinter.Tables[0].NewRow();
                    drPrint["Default_Printer"] = sDefaultPrinter;
                    dsPrinter.Tables[0].Rows.Add(drPrint);
                    dsPrinter.Tables[0].AcceptChanges();
                    // The Tables indexer yields null for a missing name, so a Printers table
                    // already in oDsPrint is kept and the new copy is not added.
                    if (oDsPrint.Tables["Printers"] == null)
                        oDsPrint.Tables.Add(dsPrinter.Tables[0].Copy());
                }
                else if (dsPrinter != null && dsPrinter.Tables.Count > 0)
                {
                    dsPrinter.Tables[0].TableName = "Printers";
                    DataRow drPrint = dsPrinter.Tables[0].NewRow();
                    drPrint["Default_Printer"] = sDefaultPrinter;
                    dsPrinter.Tables[0].Rows.Add(drPrint);
                    dsPrinter.Tables[0].AcceptChanges();
                    if (oDsPrint.Tables["Printers"] == null)
                        oDsPrint.Tables.Add(dsPrinter.Tables[0].Copy());
                }
                // The column is added only when absent, so repeated calls on the same dataset
                // reuse it.
                if (!oDsPrint.Tables[0].Columns.Contains("PRINTER_NAME"))
                {
                    DataColumn dcPrinter = new DataColumn("PRINTER_NAME", typeof(string));
                    oDsPrint.Tables[0].Columns.Add(dcPrinter);
                    oDsPrint.AcceptChanges();
                }
                if (dsPrinter == null || dsPrinter.Tables.Count == 0)
                {
                    oDsPrint.Merge(dsPrinter.Tables[0].Clone());
                    if (oDsPrint.Tables[0].Rows.Count > 1)
                    {
                        AutoVue.frmPrinterSelector frmPrnt = new AutoVue.frmPrinterSelector(ref this.oTools, ref oDsPrint);
                        frmPrnt.ShowDialog();
                        oDsPrint = frmPrnt.DocData;
                        iRetStatus = 1;
                        return iRetStatus;
                    }
                }
                oDsPrint.AcceptChanges();

                foreach (DataRow dr in oDsPrint.Tables[0].Rows)
                {
                    int iSheetCnt = -1;
                    int.TryParse(dr["SHEET_SIZE"].ToString(), out iSheetCnt);
                    drSheetSize = oDsPrint.Tables[1].Select("SHEET_SIZE = '" + iSheetCnt.ToString() + "'");
                }
                // Every document row gets DEFAULT_PRINTER from the first row of the second table.
                // For a table added by this call, that is the first matched PRINTER_DEFAULTS row,
                // or the appended row when none matched. Column names resolve without regard to
                // case, so Default_Printer and DEFAULT_PRINTER address the same column.
                if (oDsPrint != null && oDsPrint.Tables.Count > 0 && oDsPrint.Tables[1].Rows.Count > 0)
                {
                    foreach (DataRow dr in oDsPrint.Tables[0].Rows)
                    {
                        dr["PRINTER_NAME"] = oDsPrint.Tables[1].Rows[0]["DEFAULT_PRINTER"].ToString();
                    }
                    oDsPrint.AcceptChanges();
                }

                oDsPrint.AcceptChanges();
                iRetStatus = 1;
            }
            catch (Exception ex)
            {
                iRetStatus = -1;
                rsErr = ex.Message;
            }
            return iRetStatus;
        }

        /// <summary>
        /// Fills PRINTER_NAME on the caller's first table from the SEETPRINTERSETTINGS rows of the
        /// XML configuration file in the startup folder, where KEY_NAME holds a sheet size number
        /// and KEY_VALUE a printer name. When more than one document row is present, the dataset is
        /// shown in a printer selector form and replaced by the form's DocData. Returns 1 on
        /// success, and -1 with rsErr set when the file cannot be read or any step throws.
        /// </summary>
        public int GetPrintersForSheetSize(ref DataSet oDsPrint, ref string rsErr)
        {
            AutoVue.AutoVueTools oAV = new AutoVue.AutoVueTools(ref this.oTools);
            int iRetStatus = -1;
            try
            {
                string sLocalFilePath = System.Windows.Forms.Application.StartupPath + "\\WrenchConfig.xml";
                DataSet dsXML = new DataSet();
                DataSet dsConfig = new DataSet();
                // ReadXml throws when the file is missing, so that case ends in the catch with -1.
                dsXML.ReadXml(sLocalFilePath);
                DataRow[] drConfig = null;

                if (dsXML.Tables.Count > 0)
                {
                    if (dsXML.Tables[0].Rows.Count > 0)
                    {
                        drConfig = dsXML.Tables[0].Select("APP_NAME='SEETPRINTERSETTINGS'");
                        // Merging the matching rows adds them as a second table named like the
                        // file's first table, which the loop below reads as Tables[1].
                        oDsPrint.Merge(drConfig);
                    }
                    if (!oDsPrint.Tables[0].Columns.Contains("PRINTER_NAME"))
                    {
                        DataColumn dcPrinter = new DataColumn("PRINTER_NAME", typeof(string));
                        oDsPrint.Tables[0].Columns.Add(dcPrinter);
                        oDsPrint.AcceptChanges();
                    }
                    // Without settings rows, the empty schema is merged so the second table
                    // exists, and the user picks printers in the selector when there are several
                    // documents. A single document returns 1 with PRINTER_NAME unset.
                    if (drConfig == null || drConfig.Length == 0)
                    {
                        oDsPrint.Merge(dsXML.Tables[0].Clone());
                        if (oDsPrint.Tables[0].Rows.Count > 1)
                        {
                            AutoVue.frmPrinterSelector frmPrnt = new AutoVue.frmPrinterSelector(ref this.oTools, ref oDsPrint);
                            frmPrnt.ShowDialog();
                            oDsPrint = frmPrnt.DocData;
                        }
                        iRetStatus = 1;
                        return iRetStatus;
                    }
                    oDsPrint.AcceptChanges();

                    foreach (DataRow dr in oDsPrint.Tables[0].Rows)
                    {
                        int iSheetCnt = -1;
                        // TryParse writes 0 on failure, so a blank or non-numeric SHEET_SIZE looks
                        // up KEY_NAME '0'; a size of 3 looks up KEY_NAME '3' and takes its
                        // KEY_VALUE.
                        int.TryParse(dr["SHEET_SIZE"].ToString(), out iSheetCnt);
                        drConfig = oDsPrint.Tables[1].Select("KEY_NAME='" + iSheetCnt.ToString() + "'");
                        // Rows with no matching key keep PRINTER_NAME unset.
                        if (drConfig.Length > 0)
                        {
                            dr["PRINTER_NAME"] = drConfig[0]["KEY_VALUE"].ToString();
                        }
                    }
                    oDsPrint.AcceptChanges();

                    // A single document skips the selector and keeps the printer found from the
                    // settings.
                    if (oDsPrint.Tables[0].Rows.Count > 1)
                    {
                        AutoVue.frmPrinterSelector frmPrnt = new AutoVue.frmPrinterSelector(ref this.oTools, ref oDsPrint);
                        frmPrnt.ShowDialog();
                        oDsPrint = frmPrnt.DocData;
                    }
                }
                iRetStatus = 1;
            }
            catch (Exception ex)
            {
                iRetStatus = -1;
                rsErr = ex.Message;
            }
            return iRetStatus;
        }
        #endregion
    }
}
