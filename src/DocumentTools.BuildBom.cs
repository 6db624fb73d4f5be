/*
 * Covers several document jobs: sheet-size lookup, mail on publishing, BOM dialogs and checks,
 * genealogy flag lookups, workflow-based privilege checks, resetting PDF creation on publish, and
 * preparing a checkout download. Database work goes through the shared oTools helper as a
 * one-element string array, and nearly every method returns 1 on success and -1 on failure, with
 * message text in a ref string. The dialog wrappers set a status message and wait cursor, show a
 * modal form, then restore both. BuildBOMValidations reuses the class fields oCBOM, oCsecurity and
 * bSecurity. CheckoutDocumentInitiate checks each row's local target, copies linked files, readies
 * folders, and only then passes the collected rows to oTools.oIShowObj.ShowDownload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.Windows;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Data.SqlClient;

using Shared;
using WSecurity;
using WBizLogics;
using WMsg;
using Workflow;
using Utilities;
using Nucleus_GateWay;
using AutoVue;
using FileManager;
using DevExpress.XtraGrid;
using CreatePS;

using DevExpress.XtraTreeList;



namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region SHeetSizeDropDown

        /// <summary>
        /// Loads sheet sizes with their descriptions. The UNION adds a NULL,NULL row; UNION removes
        /// duplicates, so at most one blank row is added, and none if DOC_SIZE_MSTR is empty,
        /// because that SELECT reads from the same table.
        /// </summary>
        public int GetSheetSize(ref DataSet oDsStartupData, ref string sErr)
        {
            // The caller's DataSet is replaced, so any object passed in is dropped, and sErr is
            // cleared so a stale message is not returned on success.
            oDsStartupData = new DataSet();
            sErr = string.Empty;
            string[] sSql = new string[1];
            int ires = -1;

            try
            {
                sSql[0] = "";
                sSql[0] = "*, Select SHT_SIZE, SHT_DESC From DOC_SIZE_MSTR UNION SELECT NULL,NULL FROM DOC_SIZE_MSTR ORDER BY SHT_DESC";

                // The GetData code is returned unchanged on both paths, so callers see 1 for
                // success and any other code as GetData gave it.
                ires = oTools.GetData(oTools.Native, sSql, ref oDsStartupData, ref sErr);
                if (ires != 1)
                {
                    return ires;
                }
                return ires;
            }
            catch (Exception ex)
            {
                // If GetData itself throws, ires has not been assigned yet, so the result is -1
                // along with the exception text.
                sErr = ex.Message;
                return ires;
            }
        }



        #endregion

        #region Send Msg

        /// <summary>
        /// Builds one recipient list from four UNIONed sets: creators of documents that link to
        /// IdocID through X_IDOC_ID, the creator of IdocID itself, stage resources of workflow runs
        /// of type ObjectType on IdocID or its linked documents, and SENT_TO users in those runs'
        /// routing history. UNION drops duplicate login names, so each person is listed once.
        /// </summary>
        public int SendMailOnPublishing(string From, string Subject, string sMessage, int Priority, string ObjectType, int IdocID, int iRevNo, Enumerators.Mail.ExternalMailList eMailFrom, ref string rsErr)
        {
            int iRet = -1;
            string[] sSQL = new string[1];
            DataSet oDsUsers = new DataSet();

            // The mail helper is built on the same shared oTools instance, so it uses the current
            // login and connection.
            MailTools oMailTools = new MailTools(ref oTools);

            sSQL[0] = "" +
            "*," +
            "SELECT DISTINCT DI.CREATED_BY LOGIN_NAME " +
            "FROM DOC_INFO_LINKS DIL " +
            "INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIL.IDOC_ID " +
            "WHERE X_IDOC_ID= " + IdocID.ToString() +
            " UNION " +
            " SELECT DISTINCT DI.CREATED_BY LOGIN_NAME " +
            "FROM DOC_INFO DI " +
            " WHERE IDOC_ID= " + IdocID.ToString() +
            " UNION " +
            "SELECT DISTINCT LOGIN_NAME  " +
            "FROM WF_RUN WR     " +
            "INNER JOIN WF_RUN_STAGE_RES_LIST RL ON RL.RUN_ID = WR.RUN_ID     " +
            "INNER JOIN " +
            "   (SELECT DL.IDOC_ID " +
            "   FROM DOC_INFO_LINKS DL    " +
            "   WHERE X_IDOC_ID= " + IdocID.ToString() +
            "   UNION " +
            "   SELECT " + IdocID.ToString() + " ) LNK ON LNK.IDOC_ID = WR.OBJECT_ID WHERE OBJECT_TYPE =  N'" + oTools.CompileSQL(ObjectType) + "'" +
            " UNION " +
            "SELECT  SENT_TO LOGIN_NAME " +
            "FROM WF_RUN WR  " +
            "INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID  " +
            "INNER JOIN " +
            "( SELECT DL.IDOC_ID " +
            " FROM DOC_INFO_LINKS DL    " +
            " WHERE X_IDOC_ID= " + IdocID.ToString() +
            " UNION " +
            " SELECT " + IdocID.ToString() +
            " ) LNK ON LNK.IDOC_ID = WR.OBJECT_ID WHERE OBJECT_TYPE =  N'" + oTools.CompileSQL(ObjectType) + "'";

            // Only -1 counts as a query failure here; any other code goes on to the row checks.
            iRet = oTools.GetData(oTools.Native, sSQL, ref oDsUsers, ref rsErr);
            if (iRet == -1)
                return iRet;

            // An empty recipient list also returns -1, so the caller cannot tell "nobody to
            // notify" apart from a failed query.
            if (oDsUsers == null || oDsUsers.Tables.Count == 0 || oDsUsers.Tables[0].Rows.Count == 0)
                return -1;
            DataSet dsMail;
            // Each recipient gets a fresh template DataSet holding just their LOGIN_NAME row. iRet
            // after the loop reflects only the last recipient: with three logins where the second
            // send fails and the third succeeds, the method returns 1.
            foreach (DataRow dr in oDsUsers.Tables[0].Rows)
            {
                dsMail = new DataSet();
                iRet = oMailTools.CreateMailDatasetTemplate(ref dsMail, ref rsErr);
                if (iRet == 1)
                {
                    DataRow dr1 = dsMail.Tables[0].NewRow();
                    dr1["LOGIN_NAME"] = dr["LOGIN_NAME"];
                    dsMail.Tables[0].Rows.Add(dr1);
                    // The mail is sent as the current login with priority 0, object type "DOC",
                    // the given document id and the DocumentPublishing list.
                    iRet = oMailTools.SendMail(oTools.LoginName, dsMail, Subject, sMessage, 0, "DOC", IdocID, Enumerators.Mail.ExternalMailList.DocumentPublishing, ref rsErr);
                }
            }
            return iRet;
        }

        #endregion

        /// <summary>
        /// Shows the reference-handler form modally for the given BOM and document data. The result
        /// is 1 once the dialog closes without an exception, and stays -1 if building or showing
        /// the form throws.
        /// </summary>
        public int SHOWBOM(DataSet oDsBomDtl, DataSet oDsDocumentDetials, int riDocID, int riRevisionNo, bool ShowBOM, ref string rsErr)
        {
            int iRet = -1;
            string[] sSQL = new string[1];
            DataSet oDS = new DataSet();


            // The status text and wait cursor are restored after the try/catch, so both the normal
            // path and the exception path reset them.
            oTools.Msg("Initialising");
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            
            try
            {
                frmReferenceHandler oFrmAdd = new frmReferenceHandler(ref oTools, oDsBomDtl, oDsDocumentDetials, riDocID, riRevisionNo, ShowBOM, ref rsErr);
                

                oFrmAdd.StartPosition = FormStartPosition.CenterScreen;
                // When AssoApplication is -1 the form's Application is left at the form's own
                // default.
                if (AssoApplication != -1)
                {
                    oFrmAdd.Application = AssoApplication;
                }

                oFrmAdd.ShowDialog();
                iRet = oFrmAdd.iReturn;
                oFrmAdd.Close();
                iRet = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                // A failure while logging is swallowed, so rsErr keeps the original exception
                // message.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                { }
            }

            oTools.Msg();
            System.Windows.Forms.Cursor.Current = Cursors.Default;

            return iRet;
        }


        /// <summary>
        /// Runs three checks in order: read permission on the genealogy key for the P_BOM category,
        /// ReleaseBOM permission on the process that owns the BOM, then the BOM workflow state. A
        /// failed check that has message text shows a message box and returns the current iRet,
        /// which holds whatever the earlier checks set. iRet becomes 1 when a security check passes
        /// or the user has closed the active workflow stage.
        /// </summary>
        public int BuildBOMValidations(DataSet oDsBomDetails, ref string rsErr)
        {
            string[] sSQL = new string[1];
            int iRet = -1;
            Workflow.cWorkFlow oWorkflow = new Workflow.cWorkFlow(ref oTools);
            int riRet = -1;
            string strErrMsg = String.Empty;
            int iPartId = 0;
            int iBomId = 0;
            int iProcessID = 0;
            string iPartNo = String.Empty;
            bool bWFExists = false;
            int iIsSubmittedForRelease = 1;
            int iRetVal = 0;
            bool bIsCurrClosedByUser = false;
            WBizLogics.CEnum.BOMCategory BOMCategory = CEnum.BOMCategory.P_BOM;
            Shared.Enumerators.BOM_Status BOMStatus = Enumerators.BOM_Status.BOMSTATUS_CREATED;

            int iBOMSTATUS = 0;
            int iStatusValue = 0;


            try
            {
                // A -1 from the category lookup stops the method before any security check,
                // showing strErrMsg and returning -1.
                riRet = (int)oCBOM.GetBOMCategoryGenoKey(ref iPartId, BOMCategory, ref strErrMsg);
                if (riRet == -1)
                {
                    MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return -1;
                }
                // oCsecurity is created on first need and kept in the field, so later calls reuse
                // the same instance.
                if (oCsecurity == null)
                    oCsecurity = new CSecurity(ref oTools);

                // bSecurity is a class field, so after this method it holds the result of the last
                // check made: the process check when that runs, otherwise the genealogy check.
                bSecurity = false;
                bSecurity = oCsecurity.SM_CheckGenealogySecurity(NucleusEnumerators.Nucleus_Objects.Parts, iPartId, oTools.LoginName, CSecurity.SecurityAccess.ReadPermission, ref strErrMsg);
                if (!bSecurity)
                {
                    // A denial with empty message text does not stop the method; it goes on with
                    // iRet still -1.
                    if (strErrMsg.Length > 0)
                    {
                        MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return iRet;
                    }
                }
                if (bSecurity)
                {
                    iRet = 1;
                }
                
                // BOM_ID from the first row is preferred, and an empty value falls back to
                // CHILD_BOM_ID. For example, BOM_ID "" and CHILD_BOM_ID "57" give iBomId 57. A
                // missing row or a non-numeric value throws and is caught below.
                if (oDsBomDetails.Tables[0].Rows[0]["BOM_ID"].ToString() != "")
                {
                    iBomId = Convert.ToInt32(oDsBomDetails.Tables[0].Rows[0]["BOM_ID"].ToString());
                }
                else
                {
                    iBomId = Convert.ToInt32(oDsBomDetails.Tables[0].Rows[0]["CHILD_BOM_ID"].ToString());
                }

                // The process-level check runs only for a positive BOM id whose part/process
                // lookup returns 1; otherwise the genealogy result stands.
                if (iBomId > 0)
                {
                    if ((int)(oCBOM.GetPartGenokeyByBOM(iBomId, ref iProcessID, ref iRetVal, ref iPartNo, ref strErrMsg)) == 1)
                    {
                        if (oCsecurity == null)
                            oCsecurity = new CSecurity(ref oTools);

                        bSecurity = false;
                        bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Processes, iProcessID, oTools.LoginName, CSecurity.SecurityAccess.ReleaseBOM, ref strErrMsg);
                        if (!bSecurity)
                        {
                            if (strErrMsg.Length > 0)
                            {
                                MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return iRet;
                            }
                        }
                        if (bSecurity)
                        {
                            iRet = 1;
                        }

                    }
                }
                // *** Security Check ends here***
                
                strErrMsg = string.Empty;

                //Check for WorkFlow
                if ((oWorkflow.HasWorkFlow(iBomId, "BOM",ref bWFExists,ref iIsSubmittedForRelease, ref strErrMsg)) > 0)   // Check for WorkFlow
                {
                    // iIsSubmittedForRelease starts at 1, so the stage test runs only when
                    // HasWorkFlow reports an existing workflow and sets this value to 0.
                    if (bWFExists && iIsSubmittedForRelease == 0)//check whether the WFis created
                    {
                        //Check Whether the User is in Active Stage
                        riRet = -1;
                        strErrMsg = string.Empty;

                        // If riRet > 0 and the user has not closed the stage, the M_4401 warning
                        // is shown and the method returns. If riRet > 0 and the stage is closed by
                        // the user, iRet is set to 1. If riRet <= 0, iRet is left unchanged.
                        riRet = oWorkflow.CurrUsrInActStage(iBomId, "BOM", ref bIsCurrClosedByUser, ref strErrMsg);
                        if (riRet > 0 && !bIsCurrClosedByUser)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_4401"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return iRet;
                        }
                        else if (riRet > 0 && bIsCurrClosedByUser)
                        {
                            iRet = 1;
                        }                        
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions such as an empty BOM table or a bad id land here; rsErr gets the
                // message and iRet is returned as last set.
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                { }
            }

            return iRet;
        }
        /// <summary>
        /// Opens the add-document dialog prefilled with the part id, number and description, and
        /// the order set to -2 / "Others". It then hands back the dialog's document structure and
        /// new document id; a document id of 0 after the dialog gives -1.
        /// </summary>
        public int CreateDocStructure(int riPartId, string PartNo, string PartDesc, int iDocNumberEQLToPartNoGenoCode, DataSet oDsBomDtl, ref DataSet oDsDocStr, ref int riDocID, ref string rsErr)
        {
            int iRet = -1;
            string[] sSQL = new string[1];
            DataSet oDS = new DataSet();
            string strError = String.Empty;

            oTools.Msg("Initialising");
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            try
            {
                // A failed add-permission check is turned into an exception, so the dialog is
                // skipped and the shared catch logs the failure and fills rsErr.
                iRet = CheckCurrentUserHaveaddpermissionInanyOfGenealogy(oTools.LoginName, false, ref strError);
                if (iRet != 1)
                    throw new Exception(strError);

                frmAddDocument oFrmAdd = new frmAddDocument(ref oTools, oDsBomDtl, ref riDocID, true);
                oFrmAdd.iPartID = riPartId;
                oFrmAdd.DocumentNumber = PartNo;
                oFrmAdd.DocumentDesc = PartDesc;
                oFrmAdd.IDocNumberEQLToPartNoGenoCode = iDocNumberEQLToPartNoGenoCode;
                oFrmAdd.OrderID = -2;
                oFrmAdd.OrderNo = "Others";
                oFrmAdd.ShowDialog();
                // Both results are read from the form before Dispose, since the form should not be
                // used once disposed.
                oDsDocStr = oFrmAdd.oDsDocStr;
                riDocID = oFrmAdd.DocumentID;
                oFrmAdd.Dispose();

                if (riDocID == 0)
                    iRet = -1;
                else
                    iRet = 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
            }

            oTools.Msg();
            System.Windows.Forms.Cursor.Current = Cursors.Default;

            return iRet;
        }
        /// <summary>
        /// Same dialog pattern as SHOWBOM, but it also passes the document structure and build
        /// datasets and riDocID by ref; the result is 1 once the dialog closes normally.
        /// oDsBuildBOM goes to the form constructor without ref, so the form can change that
        /// DataSet's contents but cannot replace the caller's reference.
        /// </summary>
        public int BuildBOM(DataSet oDsBomDtl, DataSet oDsDocStr, ref DataSet oDsBuildBOM, ref int riDocID, bool IsFromBOM, ref string rsErr)
        {
            int iRet = -1;
            string[] sSQL = new string[1];
            DataSet oDS = new DataSet();

            oTools.Msg("Initialising");
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            

            try
            {
                frmReferenceHandler oFrmAdd = new frmReferenceHandler(ref oTools, oDsBomDtl, oDsDocStr, oDsBuildBOM, ref riDocID, IsFromBOM, ref rsErr);
                oFrmAdd.StartPosition = FormStartPosition.CenterScreen;
                oFrmAdd.ShowDialog();
                iRet = oFrmAdd.iReturn;
                oFrmAdd.Close();
                iRet = 1;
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
            }
            oTools.Msg();

            System.Windows.Forms.Cursor.Current = Cursors.Default;

            return iRet;
        }

        /// <summary>
        /// This method return a Boolean value indicating whether the genealogy is a correspondenc genealogy or not.
        /// </summary>
        /// <param name="iGenoKey"></param>
        /// <param name="bIsCorrespondence"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        public int IsCorrespondenceGeno(int iGenoKey,ref bool bIsCorrespondence, ref string sErr)
        {
            // The flag is set to false first, so every failure path also reports false.
            int iRet = -1;
            string[] sSQL = new string[1];
            DataSet oDsCorrespondence = null;
            try
            {
                bIsCorrespondence = false;
                // COUNT returns one row, and only a count of exactly "1" sets the flag. A count of
                // 0 leaves it false, and so does a count of 2.
                sSQL[0] = "*,SELECT COUNT(1) CNT FROM DP_LEVEL_DOC WHERE GENO_CORRES =1 AND GENO_KEY =" + iGenoKey.ToString();
                iRet = oTools.GetData(oTools.Native, sSQL, ref oDsCorrespondence, ref sErr);
                // The null check covers GetData leaving the DataSet null. Any returned row gives 1
                // whatever the count; otherwise the result is -1.
                if (oDsCorrespondence != null && oDsCorrespondence.Tables.Count > 0 && oDsCorrespondence.Tables[0].Rows.Count > 0)
                {
                    if (oDsCorrespondence.Tables[0].Rows[0]["CNT"].ToString() == "1")
                        bIsCorrespondence = true;
                    iRet = 1;
                }
                else
                    iRet = -1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                iRet = -1;
            }
            return iRet;
        }

        /// <summary>
        /// This method create a DataTable ErrorLog with the required columns.
        /// </summary>
        /// <param name="oDtErr"></param>
        public void CreateErrorLogTable(ref DataTable oDtErr)
        {
            try
            {
                // A table is built only when the caller passes null; an existing table is returned
                // untouched, whatever its columns. The column-count test is on a brand-new table,
                // so the five columns are added every time this branch runs.
                if (oDtErr == null)
                {
                    oDtErr = new DataTable();
                    if (oDtErr.Columns.Count <= 0)
                    {
                        oDtErr.Columns.Add("Document Number");
                        oDtErr.Columns.Add("Revision Number");
                        oDtErr.Columns.Add("Document Description");
                        oDtErr.Columns.Add("Genealogy");
                        oDtErr.Columns.Add("Error");
                        // AcceptChanges commits the schema so the table starts with no pending
                        // changes.
                        oDtErr.AcceptChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the caller gets no return code or message and may still
                // hold null.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "", " Document");
                }
                catch
                {
                }
            }

        }


        /// <summary>
        /// This method check if multiple genealogies reserved for it. 
        /// We need to validate for each part number the multiple genealogy reserv condition.
        /// </summary>
        /// <param name="oDsPartInfo"></param>
        /// <returns></returns>
        public int IsMultipleGenealogiesReserved(DataSet oDsPartInfo, ref bool bGenealogyReserved, ref string sErr)
        {
            int iRet = -1;
            DataRow[] drRes = null;
            try
            {
                // The reservation rows are read from the second table (index 1) of the part-info
                // DataSet. If the DataSet is null or has no reservation rows, bGenealogyReserved
                // keeps the caller's value and the method still returns 1.
                if (oDsPartInfo != null && oDsPartInfo.Tables.Count > 0 && 
                    oDsPartInfo.Tables[1].Rows.Count > 0)
                {
                    // A single row with RESERVE_TYPE 'R' is enough to set the flag true.
                    drRes = oDsPartInfo.Tables[1].Select("RESERVE_TYPE = 'R'");
                    if (drRes.Length > 0)
                    {
                        bGenealogyReserved = true;
                    }
                    else
                        bGenealogyReserved = false;
                }
                iRet = 1;
            }
            catch (Exception ex)
            {
                iRet = -1;
                sErr = ex.Message;
            }
            return iRet;
        }

        /// <summary>
        /// Gets the files returned by GENEALOGY_DOCS for this document and revision, resets their
        /// PDF creation status, then calls RemoveAutoAttachSpecter on each file. The result is 1
        /// even when no rows come back or the update fails; only an exception gives -1.
        /// </summary>
        public int GenerateRequestOnPublish(int idoc_id, int iRev_no)
        {
            int iRet = -1;
            string[] sSQL = null;
            DataSet oDS = null;
            string sErrMsg = string.Empty;
            StringBuilder sb = null;

            string[] RetValue = null;
            int ResStatus = -1;

            Nucleus_GateWay.cDocument oDocument = new Nucleus_GateWay.cDocument(ref oTools);

   
            try
            {

                sSQL = new string[1];
                oDS = new DataSet();
                // The inner braces only scope the lookup block; they have no condition.
                sSQL[0] = "*,GENEALOGY_DOCS 'PARENTS'," + idoc_id.ToString() + "," + iRev_no.ToString();
                {
                    if (oTools.GetData(oTools.Native, sSQL, ref oDS, ref sErrMsg) == 1)
                    {
                        if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                        {
                            sb = new StringBuilder();
                            foreach (DataRow dr in oDS.Tables[0].Rows)
                            {
                                // All updates go into one batch. For file ids 10 and 11 the text
                                // is "UPDATE ... WHERE FILE_ID=10;UPDATE ... WHERE FILE_ID=11;",
                                // run in a single ExecuteSQL call that also records the current
                                // login on each file.
                                sb.Append("UPDATE FILE_INDEX SET PDF_CREATION_STATUS=0, LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' WHERE FILE_ID=" + dr["FILE_ID"]?.ToString());
                                sb.Append(";");
                            }

                            sSQL[0] = string.Empty;
                            RetValue = new string[1];

                            if (sb.Length > 0)
                            {
                                sSQL[0] = sb.ToString();
                                // The per-file RemoveAutoAttachSpecter calls run only after the
                                // batch update returns 1.
                                if (oTools.ExecuteSQL(oTools.Native, sSQL, ref RetValue, ref sErrMsg) == 1)
                                {
                                    //implementing for file protection
                                    FileManager.FileManager toolManabgDocProtect = new FileManager.FileManager(ref oTools);
                                    foreach (DataRow dr in oDS.Tables[0].Rows)
                                    {
                                        // A FILE_ID that does not parse leaves ResStatus at 0, and
                                        // that 0 is what gets passed on.
                                        int.TryParse(dr["FILE_ID"].ToString(), out ResStatus);
                                        toolManabgDocProtect.RemoveAutoAttachSpecter(ResStatus);
                                    }
                                }
                            }
                        }
                    }
                }

                iRet = 1;
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
                return iRet;
            }
            finally
            {
                // The finally block clears the locals on both the success and the exception path.
                sSQL = null;
                oDS = null;
                sb = null;
            }
            return iRet;
        }

        public int ReceiptDetailsNeededForGenealogy(int iGenoKey, ref int isReceiptNeeded, ref string rsErr)
        {
            string[] sSQL = new string[1];
            DataSet ds = new DataSet();
            int iRet = -1;
            // The output is reset to 0 first, so a missing row or an unparsable RECEIPT_DETAILS
            // value reports 0.
            isReceiptNeeded = 0;
            try
            {
               
                sSQL[0] = "*,SELECT RECEIPT_DETAILS FROM DP_LEVEL_DOC WHERE GENO_KEY =" + iGenoKey.ToString() ;

                iRet = oTools.GetData(oTools.Native, sSQL,ref ds,ref rsErr);
                // A failed query is turned into an exception so the catch logs it and returns -1.
                // Only the first matching row is read.
                if (iRet != 1)
                    throw new Exception(rsErr);

                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(ds.Tables[0].Rows[0]["RECEIPT_DETAILS"].ToString(), out isReceiptNeeded);
                }      
                

            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ReceiptDetailsNeededForGenealogy ", "", " Document");
                }
                catch
                {
                }
                return -1;
            }
            return iRet;
        }

        /// <summary>
        /// To check user Resource in Workflow
        /// </summary>
        /// <param name="sUserName"></param>
        /// <param name="objObjectType"></param>
        /// <param name="iObjectId"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int IsWorkFlowResource(string sUserName, string objObjectType, int iObjectId, ref string sErr)
        {
            // The UNION matches the user three ways on workflow runs of the given object id and
            // type: as a stage resource, as SENT_BY in routing history, or as SENT_TO. The result
            // is 1 if any row comes back, 0 if none, and -1 on a negative GetData code or an
            // exception.
            try
            {
                string[] strSql = new string[1];
                int iRetVal = 0;
                int iRet = -1;
                DataSet odsUserResource = new DataSet();
                strSql[0] = "*,SELECT LOGIN_NAME " +
                    "FROM WF_RUN_STAGE_RES_LIST WTR " +
                    "INNER JOIN WF_RUN WR ON WTR.RUN_ID=WR.RUN_ID " +
                    " WHERE WTR.LOGIN_NAME= N'" + oTools.CompileSQL(sUserName) + "'" +
                    " AND WR.OBJECT_ID=" + iObjectId.ToString() +
                    " AND OBJECT_TYPE= N'" + oTools.CompileSQL(objObjectType) + "'" +
                    "  UNION " +
                    "SELECT SENT_BY FROM WF_RUN_ROUTING_HISTORY WFRH " +
                     " INNER JOIN WF_RUN WR ON WFRH.RUN_ID=WR.RUN_ID " +
                     " WHERE WFRH.SENT_BY= N'" + oTools.CompileSQL(sUserName) + "' AND WR.OBJECT_ID=" + iObjectId.ToString() + "" +
                     " AND OBJECT_TYPE= N'" + oTools.CompileSQL(objObjectType) + "' UNION  SELECT SENT_TO FROM WF_RUN_ROUTING_HISTORY WFRH INNER JOIN WF_RUN WR ON WFRH.RUN_ID=WR.RUN_ID WHERE WFRH.SENT_TO= N'" + oTools.CompileSQL(sUserName) + "' AND WR.OBJECT_ID=" + iObjectId.ToString() + " AND OBJECT_TYPE= N'" + oTools.CompileSQL(objObjectType) + "'";

                iRet = oTools.GetData(oTools.Native, strSql, ref odsUserResource, ref sErr);
                // Only negative codes count as failure here; a GetData result of 0 goes on to the
                // row check.
                if (iRet < 0)
                {
                    iRetVal = -1;
                    return iRetVal;
                }
                if (odsUserResource != null)
                {
                    if (odsUserResource.Tables.Count > 0)
                    {
                        if (odsUserResource.Tables[0].Rows.Count > 0)
                        {
                            iRetVal = 1;
                        }
                    }
                }
                return iRetVal;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return -1;
            }
        }
        
        /// <summary>
        /// To find Whether prvilege by pass is needed or not.
        /// </summary>
        /// <param name="iDocId"></param>
        /// <param name="sLoginName"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private bool CanByPassCopyRight(int iDocId, string sLoginName, ref string sErr)
        {
            // Gives true when the user may bypass the restriction. When the document's genealogy
            // has SEC_GENO_WF_RES = 1, any workflow involvement counts: stage resource, sender or
            // recipient, on the document or on its linked task. Otherwise only being in the
            // current active stage of the document or task workflow counts.
            try
            {
                bool iRetVal = false;
                string[] sSql = new string[1];
                int iPartId = 0;
                int iRet = -1;
                int iTaskId = -1;
                DataSet oDsResource = new DataSet();
                bool bIsCurrActStage = false;
                sSql[0] = "*,SELECT SEC_GENO_WF_RES FROM DP_LEVEL_DOC DP INNER JOIN DOC_INFO DI ON DP.GENO_KEY=DI.GENO_KEY WHERE IDOC_ID = " + iDocId.ToString();
                iRet = oTools.GetData(oTools.Native, sSql, ref oDsResource, ref sErr);
                // A failed query, no DP_LEVEL_DOC row, or an empty SEC_GENO_WF_RES value (which
                // makes Convert.ToInt32 throw) all end in false.
                if (iRet < 0)
                {
                    return iRetVal;
                }
                if (oDsResource != null && oDsResource.Tables.Count > 0 && oDsResource.Tables[0].Rows.Count > 0)
                {
                    if (Convert.ToInt32(oDsResource.Tables[0].Rows[0]["SEC_GENO_WF_RES"].ToString()) == 1)
                    {
                        //chk for added task result access in Doc WF
                        if (IsWorkFlowResource(sLoginName, "DOC", iDocId, ref sErr) == 1)
                        {
                            iRetVal = true;
                        }
                        else
                        {
                            //if still no privilege at DOCWF usr level , chk at Taskwf linked to DOC
                            WBSPublicTools oWBSPublicTools = new WBSPublicTools(ref oTools);
                            // A link lookup code below 1 is raised as an exception, so the caught
                            // error ends in false with sErr set. A task id of 0 or less means no
                            // linked task, and the result stays false.
                            if (oWBSPublicTools.Get_Task_ID_LinkItem(iDocId, ref iTaskId, "DOC", ref sErr) < 1)
                                throw new Exception(sErr);
                            if (iTaskId > 0) //that is a for specified SRQ 
                            {
                                //chk taskwf for tks generated for this SRQ
                                if (IsWorkFlowResource(sLoginName, "TSK", iTaskId, ref sErr) == 1)
                                {
                                    iRetVal = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
                        // Any stage-lookup code of 0 or less is treated as an error and ends in
                        // false.
                        if (oWorkFlow.CurrUsrInActStage(iDocId, "DOC", ref bIsCurrActStage, ref sErr) <= 0) throw new Exception(sErr);
                        if (bIsCurrActStage)
                        {
                            //If the user is the current user	
                            iRetVal = true;
                        }
                        else
                        {
                            //if not docwf , chk for its taskwf
                            WBSPublicTools oWBSPublicTools = new WBSPublicTools(ref oTools);
                            if (oWBSPublicTools.Get_Task_ID_LinkItem(iDocId, ref iTaskId, "DOC", ref sErr) < 1)
                                throw new Exception(sErr);
                            if (iTaskId > 0) //that is a for specified SRQ 
                            {
                                //chk taskwf for that tks
                                if (oWorkFlow.CurrUsrInActStage(iTaskId, "TSK", ref bIsCurrActStage, ref sErr) <= 0)
                                    throw new Exception(sErr);
                                if (bIsCurrActStage)
                                {
                                    //If the user is the current user	
                                    iRetVal = true;
                                }
                            }
                        }
                    }
                }
                return iRetVal;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                return false;
            }
        }
                

        /// <summary>
        /// This Method Downloads the Selected Documents
        /// </summary>
        /// <returns>1 For Success,-1 For Faliure</returns>
        public int CheckoutDocumentInitiate(DataSet oDsDoc,ref string sErr)
        {
            try
            {
                int iIDocId = 0;
                int iOrderId = -1;
                int iRet = -1;
                int iResetExt = -1;
                string[] sSqls = new string[1];
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
                int iEncrypted = 0;
                string sFilePath = string.Empty;
                int iFileId = 0;
                int iFileComp = 0;
                string sErrMsg = string.Empty;
                DataSet oDs = new DataSet();
                // Clone copies only the schema, so oDsOut starts empty and gains input rows one by
                // one as each passes its checks.
                System.Data.DataSet oDsOut = oDsDoc.Clone(); // out data set for refrencing
                string sExistingXref = string.Empty;



                int iWatched = 0;// by default value it is 0 which is  not at checkedout state.
                // The first row's TO_BE_WATCHED becomes the column default in oDsOut; a missing or
                // unparsable value gives 0.
                if (oDsDoc != null && oDsDoc.Tables.Count > 0 && oDsDoc.Tables[0].Columns.Contains("TO_BE_WATCHED"))
                {
                    if (oDsDoc.Tables[0].Rows.Count > 0)
                        int.TryParse(oDsDoc.Tables[0].Rows[0]["TO_BE_WATCHED"].ToString(), out iWatched);

                    oDsOut.Tables[0].Columns["TO_BE_WATCHED"].DefaultValue = iWatched;// setting the value to that if any existing columns are there.
                    oDsOut.Tables[0].AcceptChanges();
                }

                //Now for getting the times stamp value 
                string sTimeStamp = string.Empty;
                // The comment text is read only from the first row and passed through CompileSQL.
                if (oDsDoc != null && oDsDoc.Tables.Count > 0 && oDsDoc.Tables[0].Columns.Contains("COUT_COMMENTS"))
                {
                    if (oDsDoc.Tables[0].Rows.Count > 0 && oDsDoc.Tables[0].Rows[0]["COUT_COMMENTS"] != null)
                    {
                        sTimeStamp = oDsDoc.Tables[0].Rows[0]["COUT_COMMENTS"].ToString();
                        sTimeStamp = oTools.CompileSQL(sTimeStamp);
                    }
                }
                // For a single selected row the file is first checked by
                // ValidateCopyFileToLocalServer, and -1 stops the method before anything on disk
                // changes. With several rows this check is skipped.
                if (oDsDoc.Tables[0].Rows.Count == 1)
                {
                    int.TryParse(oDsDoc.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileId);
                    if (oTools.ValidateCopyFileToLocalServer(iFileId) == -1)
                        return -1;
                }
                // Any failing row returns -1 at once. Folders already deleted or created for
                // earlier rows stay that way, and ShowDownload is not called.
                foreach (DataRow dr in oDsDoc.Tables[0].Rows)
                {
                    iResetExt = -1;
                    iIDocId = Convert.ToInt32(dr["IDOC_ID"].ToString());
                    iEncrypted = Convert.ToInt32(dr["ENCRYPTED"].ToString());
                    sFilePath = dr["CLIENT_FILE_PATH"].ToString();
                    iFileId = Convert.ToInt32(dr["FILE_ID"].ToString());
                    iFileComp = Convert.ToInt32(dr["FILE_COMPOSITION"].ToString());
                    // For FILE_COMPOSITION 1, an existing target folder needs overwrite
                    // confirmation and is then deleted recursively with everything in it.
                    if (iFileComp == 1)
                    {
                        if (Directory.Exists(sFilePath))
                        {

                            Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                            oDocTool.Folder_Cout_Value = true;
                            if (oDocTool.PromptOnOverWrite() != 1)
                            {
                                sErr = WMsg.MsgManager.GetMessage("M_5441");
                                return -1;
                            }
                            else
                            {
                                try
                                {
                                    Directory.Delete(sFilePath, true);
                                }
                                catch (Exception ex)
                                {
                                    sErr = WMsg.MsgManager.GetMessage("M_6082") + ex.Message;
                                    return -1;
                                }
                            }
                        }
                    }
                    string sPath = string.Empty;
                    sPath = Path.GetDirectoryName(sFilePath);
                    // An empty parent directory, as for a bare file name, is rejected with M_5506.
                    if (sPath.Equals(""))
                    {
                        sErr = WMsg.MsgManager.GetMessage("M_5506");
                        return -1;
                    }
                    // A missing parent folder is created only if the user answers Yes; No aborts
                    // the checkout.
                    if (!Directory.Exists(sPath))
                    {
                        if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_7846"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            sErr = WMsg.MsgManager.GetMessage("M_5441");
                            return -1;
                        }
                        Directory.CreateDirectory(sPath);
                    }

                    if (iFileComp == 0)
                    {
                        if (File.Exists(sFilePath))
                        {
                            // An existing single file is overwritten only after confirmation when
                            // CanWriteForReadOnly allows it; otherwise the method stops with M_77.
                            if (oTools.CanWriteForReadOnly(sFilePath, ref sErr))
                            {
                                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                                if (oDocTool.PromptOnOverWrite() != 1)
                                {
                                    sErr = WMsg.MsgManager.GetMessage("M_5441");
                                    return -1;
                                }
                            }
                            else
                            {
                                sErr = WMsg.MsgManager.GetMessage("M_77");
                                return -1;
                            }
                        }
                    }
                    if (iFileComp == 1)
                    {
                        // Folder compositions get their target name from ORIGINAL_F_NAME. When
                        // DocumentPublishing is 1 and the row is not published, "_WIP" goes before
                        // the extension: "Plan.zip" becomes "Plan_WIP.zip" inside sPath. When
                        // DocumentPublishing is not 1, the name is used as is.
                        string OriginalFileName = Path.GetFileNameWithoutExtension(dr["ORIGINAL_F_NAME"].ToString())
                            + (((oTools.DocumentPublishing) == 1) ? (Convert.ToInt32(dr["IS_PUBLISHED"].ToString()) == 1 ? "" : "_WIP") : "") + Path.GetExtension(dr["ORIGINAL_F_NAME"].ToString());
                        sFilePath = sPath + "\\" + OriginalFileName;
                    }

                    if (!Directory.Exists(Path.GetDirectoryName(sFilePath)))
                    {
                        sErr = WMsg.MsgManager.GetMessage("M_6260");
                        return -1;
                    }
                    // Paths of 260 or more characters are rejected, matching the classic Windows
                    // MAX_PATH of 260 including the terminating null.
                    if (sFilePath.Length > 259)
                    {
                        sErr = WMsg.MsgManager.GetMessage("M_7064");
                        return -1;
                    }

                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        int.TryParse(oDs.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderId);

                    // Linked external files are copied into the target folder for checkout, and
                    // rows for them may be added to oDsOut; any result other than 1 aborts.
                    iRet = Copy_ExternalLinks_ForDownload(iIDocId, iOrderId, System.Type.Missing, -1, Path.GetDirectoryName(sFilePath), DocumentTools.CopyPurpose.Checkout, true, ref oDsOut, ref sErr);

                   
                    
                    if (iRet != 1)
                        return -1; 

                    DataSet oDS4 = new DataSet();
                    sSqls = new string[1];
                    sSqls[0] = "*,SELECT " +
                            " IDOC_ID,RESET_XREF_PATH " +
                            " FROM DOC_INFO_LINKS " +
                            "   WHERE IDOC_ID = " + iIDocId.ToString();
                    // If the first DOC_INFO_LINKS row for this document has RESET_XREF_PATH "1",
                    // the row is flagged with RESET_XREF = 1, which needs that column in the input
                    // table. A failed query or no rows leaves the flag alone.
                    if (oTools.GetData(oTools.Native, sSqls, ref oDS4, ref sErr) > 0)
                    {
                        if (oDS4 != null && oDS4.Tables.Count > 0 && oDS4.Tables[0].Rows.Count > 0)
                        {
                            if (oDS4.Tables[0].Rows[0]["RESET_XREF_PATH"].ToString().Equals("1"))
                            {
                                iResetExt = 2;
                            }
                        }
                    }
                    if (iResetExt == 2)
                    {
                        dr["RESET_XREF"] = 1;
                    }


                    if (iFileComp == 0)
                    {
                        // Failure is detected from non-empty sErr rather than from a return code.
                        oDocumentTools.ChangeExtension_ExistingFile(sFilePath, ref sErr);
                        if (sErr.Length > 0)
                            return -1;
                    }
                    else if (iFileComp == 1)
                    {
                        string sZipFilePath = string.Empty;
                        string sInputPath = string.Empty;
                        try
                        {
                            string sTempZip = string.Empty;
                            // The temporary zip lives in a fixed subfolder of the user's temp
                            // path. Combine leaves no trailing separator, so one is added before
                            // the name. For "C:\Work\Plan_WIP.zip" the temporary zip is
                            // "<temp>\WRENCHTEMP\Plan_WIP.zip".
                            sTempZip = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "WRENCHTEMP");
                            if (!System.IO.Directory.Exists(sTempZip))
                                System.IO.Directory.CreateDirectory(sTempZip);
                            if (!sTempZip[sTempZip.Length - 1].ToString().Equals(@"\"))
                            {
                                sTempZip += @"\";
                            }
                            if (sFilePath.EndsWith(".zip"))
                                sTempZip += Path.GetFileName(sFilePath);
                            else
                                sTempZip = sTempZip + Path.GetFileNameWithoutExtension(sFilePath) + ".zip";
                            oDocumentTools.ChangeExtension_ExistingFile(sTempZip, ref sErr);
                            if (sErr.Length > 0)
                                return -1;


                            string sUnZipPath = string.Empty;
                            sUnZipPath = sFilePath;
                            // Removing the last 4 characters strips ".zip", so the extract folder
                            // becomes "C:\Work\Plan_WIP". An existing folder is deleted and
                            // recreated empty, but only after the user confirms.
                            if (sFilePath.EndsWith(".zip"))
                            {
                                sUnZipPath = sUnZipPath.Remove(sFilePath.Length - 4);
                            }
                            if (!System.IO.Directory.Exists(sUnZipPath))
                            {
                                System.IO.Directory.CreateDirectory(sUnZipPath);
                            }
                            else
                            {
                                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                                oDocTool.Folder_Cout_Value = true;
                                if (oDocTool.PromptOnOverWrite() != 1)
                                {
                                    sErr = WMsg.MsgManager.GetMessage("M_5441");
                                    return -1;
                                }
                                System.IO.Directory.Delete(sUnZipPath, true);

                                System.IO.Directory.CreateDirectory(sUnZipPath);
                            }

                        }
                        catch (Exception ex)
                        {
                            // Errors while preparing the zip are logged and return -1 without
                            // setting sErr.
                            try
                            {
                                oTools.ErrorLog(ex.ToString(), ex.Message, "CheckoutFile", "DocumentTools", "Document");
                            }
                            catch
                            { }
                            return -1;
                        }
                    }
                    // ImportRow copies the row's values, including any RESET_XREF set above, into
                    // the output set only after all of that row's checks pass.
                    oDsOut.Tables[0].ImportRow(dr);
                }
                oDsOut.AcceptChanges();
                // After the changes are committed, the collected rows go to ShowDownload for the
                // actual download, and the method returns 1.
                oTools.oIShowObj.ShowDownload(ref oTools, oDsOut);
                return 1;
            }
            catch (Exception ex)
            {
                // Conversion errors, for example a non-numeric IDOC_ID or ENCRYPTED value, end up
                // here and give -1 with the exception text.
                sErr = ex.Message;
                return -1;
            }
        }
    }
}
