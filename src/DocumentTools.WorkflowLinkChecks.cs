/*
 * Checks whether a document is tied to tasks, workflows, parts, BOMs or transmittals, and supports
 * adding task documents, loading document details, copying checked-out files to a temp folder and
 * showing a document's workflow. Most methods build SQL text with the document id appended, run it
 * through the shared oTools.GetData (or RunSql/RunScalar), and read the returned DataSet tables by
 * position. Results come back as integer codes compared with
 * Nucleus.Constants.EnumIdentifiers.SUCCESS, with error text in a ref string. Most exceptions are
 * caught, logged through oTools.ErrorLog and turned into a failure code. State is shared through
 * class fields: oTools for data access and messages, oCsecurity and bSecurity for genealogy
 * security, plus bFromAutoCadPlugin, OFilestrm, bAddTaskRelatedDoc, and oDsXrefSet, which Dispose
 * releases.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.IO;
using DevExpress.Utils;

using Shared;
using WSecurity;
using Nucleus = Shared.Nucleus;
using WMsg;
using static Shared.Enumerators;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        /// <summary>
        /// Returns SUCCESS when the document is in no task, when its task link has LINK_TYPE 1, or
        /// after the task's workflow has been checked. Only that last case writes bHasWF, through
        /// Utilities.DocumentTools.HasWorkFlow. Any exception returns -1 with the message in rsErr.
        /// </summary>
        public int CheckConnectedTaskWorkFlow(int viDocID, ref bool bHasWF, ref string rsErr)
        {
            int iRet = -1;
            int iFirstNode = 0;
            int iRetVal = -1;
            int iLinkType = 0;
            string[] asQuery = new string[1];
            DataSet dsTaskData = new DataSet();
            Utilities.DocumentTools oDocumentTools = null;
            int iTaskId = -1;
            try
            {
                // Check if the doc is present in any task or not
                // if it is present in any task docs then get the task id 
                // with that task id check the Have work flow.
                //if the task id is not found the there is no task Id so doc can be added for sure.

                asQuery[0] = "*, SELECT TASK_ID,LINK_TYPE FROM WBS_OBJECTS WHERE   OBJECT_TYPE=0 AND OBJECT_ID = " + viDocID;
                // The return code from GetData is not tested here; a failed read is caught instead
                // by the null or empty DataSet check below.
                iRet = oTools.GetData(oTools.Native, asQuery, ref dsTaskData, ref rsErr);
                if (dsTaskData == null || dsTaskData.Tables.Count == 0)
                {
                    throw (new ApplicationException("Failed to retrieve task details"));
                }
                // Only the first returned row is used, so for a document listed under several
                // tasks the first task decides. A blank TASK_ID counts as no task.
                if (dsTaskData.Tables[0].Rows.Count == 0 ||  dsTaskData.Tables[0].Rows[0]["TASK_ID"].ToString().Trim().Equals(""))
                {
                    iRetVal = Nucleus.Constants.EnumIdentifiers.SUCCESS;
                    return iRetVal;
                }
                // A non-numeric TASK_ID or LINK_TYPE makes Convert throw, which ends in the catch
                // with -1.
                iTaskId = Convert.ToInt32(dsTaskData.Tables[0].Rows[0]["TASK_ID"].ToString());
                iLinkType = Convert.ToInt32(dsTaskData.Tables[0].Rows[0]["LINK_TYPE"].ToString());
                // A LINK_TYPE of 1 returns SUCCESS at once and leaves bHasWF as the caller passed
                // it.
                if (iLinkType == 1)
                {
                    iRet = Nucleus.Constants.EnumIdentifiers.SUCCESS;
                    return iRet;
                }

                oDocumentTools = new Utilities.DocumentTools(ref oTools);
                // The code from HasWorkFlow is not checked; SUCCESS follows whenever the call
                // returns without throwing.
                iRet = oDocumentTools.HasWorkFlow(iTaskId, "TSK", ref bHasWF, ref iFirstNode, ref rsErr);

                iRetVal = Nucleus.Constants.EnumIdentifiers.SUCCESS;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }

                return iRetVal;
            }
            return iRetVal;
        }
        /// <summary>
        /// Sets bHasWF to true when cWorkFlow.GetObjectLinkedWF, called with object type 0 and this
        /// id, returns a positive value. The node id, status and name it fills are not passed back
        /// to the caller.
        /// </summary>
        public int HasWorkFlow(int iDocId, ref bool bHasWF, ref string rsErr)
        {
            string[] asQuery = new string[1];
            StringBuilder oSQ = null;
            DataSet oDsRes = null;
            int iRet = -1;

            Nucleus_GateWay.cWorkFlow cWorkFlow = new Nucleus_GateWay.cWorkFlow(ref oTools);
            string rsCurrentNodeName = string.Empty;
            int currentNodeStatus = -1;
            int currentNodeID = -1;
            int iRetVal = -1;
            try
            {
                // Reset first, so an id of zero or less, or a non-positive result, leaves bHasWF
                // false.
                bHasWF = false;
                if (iDocId > 0)
                {
                    iRetVal = cWorkFlow.GetObjectLinkedWF(0, iDocId, ref currentNodeID, ref currentNodeStatus, ref rsCurrentNodeName);
                    if (iRetVal > 0)
                    {
                        bHasWF = true;
                    }

                }
            }
            catch (Exception)
            {
                // Exceptions are rethrown unchanged, so the caller must handle database or
                // workflow errors.
                throw;
            }
            return iRet;
        }
        /// <summary>
        /// Returns true when the document is linked to a task (LINK_TYPE 0), a part through
        /// PART_DOCUMENTS, or a BOM whose parent part holds the document. When that happens, sErr
        /// is set to the M_5633 message. All three SELECTs go in one batch split by ";", giving one
        /// result table each.
        /// </summary>
        public bool IsDocLinkedToOtherObjects(int iDocID, ref string sErr)
        {
            StringBuilder oSQ = null;
            string[] asQuery = null;
            DataSet oDsRes = null;

            bool bRetVal = false;
            try
            {
                oSQ = new StringBuilder();
                oSQ.Append("*, SELECT DISTINCT WBS_DETAILS.STATUS, WBS_DETAILS.TASK_NAME, ");
                oSQ.Append(" WBS_OBJECTS.LINK_TYPE,WBS_DETAILS.WBS_ID, WBS_OBJECTS.OBJECT_ID,");
                oSQ.Append(" WBS_DETAILS.TASK_ID,OM.ORDER_NO AS WBS_REF_NO,'Task' as Task FROM WBS_DETAILS INNER JOIN ");
                oSQ.Append(" WBS_OBJECTS ON WBS_DETAILS.TASK_ID = WBS_OBJECTS.TASK_ID ");
                oSQ.Append(" INNER JOIN WBS_HEADER ON  WBS_DETAILS.WBS_ID = WBS_HEADER.WBS_ID ");
                oSQ.Append(" INNER JOIN ORDER_MASTER OM ON  OM.ORDER_ID= WBS_HEADER.ORDER_ID ");
                oSQ.Append(" WHERE (WBS_OBJECTS.OBJECT_TYPE = 0 AND LINK_TYPE=0) ");
                oSQ.Append(" AND WBS_OBJECTS.OBJECT_ID = " + iDocID);
                oSQ.Append(";");
                oSQ.Append("SELECT DISTINCT PART_DOCUMENTS.PART_ID, PART_NO,");
                oSQ.Append(" PART_DESC,'Part' as Part ");
                oSQ.Append(" FROM PART_DOCUMENTS INNER JOIN PART_MASTER ");
                oSQ.Append(" ON PART_DOCUMENTS.PART_ID= PART_MASTER.PART_ID");
                oSQ.Append(" WHERE PART_DOCUMENTS.IDOC_ID = " + iDocID);

                oSQ.Append(";");

                oSQ.Append("SELECT BH.BOM_ID,BUM.BOM_USAGE,BGM.BOM_GROUP, BOM_CATEGORY_ID,");
                oSQ.Append("CASE BOM_STATUS WHEN 0 THEN 'WORK-IN-PROGRESS' WHEN 1 THEN 'COMPLETED' ELSE 'RELEASED' END BOM_STATUS_DESC, ");
                oSQ.Append("PM.PART_ID,PM.PART_NO,PM.PART_DESC,RSDM.EXTERNAL_REV_NO,");
                oSQ.Append("CASE BH.IS_VARIANT WHEN 0 THEN 'ALTERNATE' ELSE 'VARIANT' END BOM_TYPE,'BOM' as BOM ");
                oSQ.Append("FROM PART_DOCUMENTS PD INNER JOIN PART_MASTER PM ON PD.PART_ID=PM.PART_ID ");
                oSQ.Append("INNER JOIN BOM_HDR BH ON  PM.PART_ID= BH.PARENT_PART_ID ");
                oSQ.Append("LEFT OUTER JOIN UOM_MSTR UM ON UM.UOM_CODE=PM.UOM_CODE ");
                oSQ.Append("LEFT OUTER JOIN BOM_USAGE_MASTER BUM ON BH.BOM_USAGE_ID = BUM.BOM_USAGE_ID ");
                oSQ.Append("LEFT OUTER JOIN BOM_GROUP_MASTER BGM ON BH.BOM_GROUP_ID = BGM.BOM_GROUP_ID ");
                oSQ.Append("LEFT OUTER JOIN REV_SERIES_HDR_MST RSHM ON  RSHM.REV_SERIES_ID=BH.REV_SERIES_ID  ");
                oSQ.Append("LEFT OUTER JOIN REV_SERIES_DTL_MSTR RSDM ON    RSDM.REV_SERIES_ID=RSHM.REV_SERIES_ID ");
                oSQ.Append("AND BH.INT_REV_NO= RSDM.INTERNAL_REV_NO LEFT OUTER JOIN REV_SERIES_HDR_MST PART_RSHM ON  PART_RSHM.REV_SERIES_ID=PM.REV_SERIES_ID ");
                oSQ.Append("LEFT OUTER JOIN REV_SERIES_DTL_MSTR PART_RSDM ON    PART_RSDM.REV_SERIES_ID=PART_RSHM.REV_SERIES_ID ");
                oSQ.Append("AND PM.INT_REV_NO= PART_RSDM.INTERNAL_REV_NO WHERE PD.IDOC_ID=" + iDocID);
                oSQ.Append(";");
                asQuery = new string[1];
                asQuery[0] = oSQ.ToString();
                // The GetData return code is ignored; only the DataSet that comes back is
                // examined.
                oTools.GetData(oTools.Native, asQuery, ref oDsRes, ref sErr);
                if (oDsRes != null)
                {
                    // Needs more than two tables. If the batch yields fewer, the method returns
                    // false even when one of them has rows.
                    if (oDsRes.Tables.Count > 2)
                    {
                        // Stops at the first non-empty table. For example, a document attached to
                        // a part that has no BOM fills table 1 only, so the loop returns true at
                        // table 1.
                        foreach (DataTable dtRes in oDsRes.Tables)
                        {
                            if (dtRes != null && dtRes.Rows.Count > 0)
                            {
                                bRetVal = true;
                                sErr = MsgManager.GetMessage("M_5633");
                                break;
                            }
                        }
                    }
                }
                return bRetVal;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "Doctools.cs", "Document");
                }
                catch
                {

                }
                return bRetVal;
            }
            finally
            {
                oSQ = null;
                asQuery = null;
                oDsRes = null;
            }
        }
        /// <summary>
        /// Returns SUCCESS when the document may go into a new transmittal. Returns -1 with a
        /// reason in sErr when an existing transmittal blocks it or the query fails. Transmittals
        /// of category 1 are excluded in the SQL, and rows come newest first.
        /// </summary>
        public int IsDocLinkedToOtherTransmittal(int iDocID, ref string sErr)
        {
            StringBuilder oSQ = null;
            string[] asQuery = null;
            DataSet oDsRes = null;
            int iRet = -1;
            try
            {
                oSQ = new StringBuilder();
                oSQ.Append("*,SELECT  TDD.TRANS_ID,TM.TRANS_STATUS,TM.TRANS_CATEGORY,TM.TRANS_REF_NO,DI.DOC_NO,TDD.INT_REV_NO,TDD.REV_NO_VALUE as LCS ,DI.IDOC_ID, ");
                oSQ.Append("TM.RELEASED_ON,TM.CREATED_ON,DI.RECIVE_BACK_ON ,DI.APP_STAT_CODE,TM.LCS_CODE,CASE WHEN  ORDER_LCS.STATUS_DESC IS NOT NULL ");
                oSQ.Append("THEN ORDER_LCS.STATUS_DESC ELSE LSM.STATUS_DESC END AS STATUS_DESC,TDD.REV_NO_VALUE,TDD.USER_REV_NO_VALUE,DI.CLIENT_REF FROM TRANS_DOC_DET TDD ");
                oSQ.Append("INNER JOIN TRANSMITTAL_MST TM ON TM.TRANS_ID=TDD.TRANS_ID INNER JOIN DOC_INFO DI ON DI.IDOC_ID=TDD.IDOC_ID ");
                oSQ.Append("AND  DI.INT_REV_NO=TDD.INT_REV_NO LEFT OUTER JOIN ORDER_LCS ON ORDER_LCS.ORDER_ID=TM.PROJECT_ID AND  TM.LCS_CODE= ORDER_LCS.STATUS_CODE ");
                oSQ.Append("LEFT JOIN LIFECYCLE_STATUS_MASTER LSM ON TM.LCS_CODE = LSM.STATUS_CODE WHERE  TDD.IDOC_ID= " + iDocID + "  and TM.TRANS_CATEGORY<>1  ");
                oSQ.Append("ORDER BY TDD.TRANS_ID DESC");
                asQuery = new string[1];
                asQuery[0] = oSQ.ToString();
                // iRet from GetData is overwritten later, so a failed read that returns no rows
                // still ends as SUCCESS.
                iRet = oTools.GetData(oTools.Native, asQuery, ref oDsRes, ref sErr);
                if (oDsRes != null)
                {
                    if (oDsRes.Tables.Count > 0)
                    {
                        if (oDsRes.Tables[0].Rows.Count>0)
                        {
                            DataRow[] Row = null;
                            
                            // Any open transmittal (TRANS_STATUS 0) holding this document blocks
                            // it.
                            Row = oDsRes.Tables[0].Select("TRANS_STATUS =0 AND TRANS_CATEGORY<>1");
                          
                            if (Row.Length != 0)
                                throw new System.ApplicationException("The selected document cannot be added to the transmittal its already added in another transmittal.");                           
                            // AND binds tighter than OR, so this matches rows with category 2 and
                            // status 1, or rows with status 2 in any category, where either has a
                            // blank APP_STAT_CODE. For example, category 3 with status 2 and a
                            // null code blocks, while category 3 with status 1 does not.
                            Row = oDsRes.Tables[0].Select("(TRANS_CATEGORY = 2 AND TRANS_STATUS =1 OR TRANS_STATUS =2) AND ISNULL(APP_STAT_CODE,'')='' ");
                            if (Row.Length != 0)
                                throw new System.ApplicationException("The selected document cannot be added to the transmittal. Kindly update Approval Status Code, before another Release/Final Release Transmittal.");
                        }
                    }
                }
                // Reached only when neither check threw. The catch below sets -1 and keeps the
                // message, without writing to the error log.
                iRet = Nucleus.Constants.EnumIdentifiers.SUCCESS;
            }
            catch (Exception Ex)
            {
                sErr = Ex.Message;
                iRet = -1;
            }
            finally
            {
                oSQ = null;
                asQuery = null;
                oDsRes = null;
            }
            return iRet;
        }
        /// <summary>
        /// Returns the DOC_STATUS of the document, or -1 when no row comes back or an exception
        /// occurs.
        /// </summary>
        public int GetDocStatus(int iDocid, ref string sErr)
        {
            string[] sQuery = null;
            DataSet oDataSet = null;
            int iDocStatus = -1;

            try
            {
                sQuery = new string[1];
                sQuery[0] = "*, Select DOC_STATUS From DOC_INFO Where IDOC_ID = " + iDocid + "";
                oTools.GetData(oTools.Native, sQuery, ref oDataSet, ref sErr);

                if (oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count > 0)
                {
                    // int.TryParse writes 0 on failure, so a null or non-numeric DOC_STATUS gives
                    // 0, not -1.
                    int.TryParse(oDataSet.Tables[0].Rows[0] ["DOC_STATUS"].ToString(), out iDocStatus);
                }
            }
            catch (Exception Ex)
            {
                sErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", "Doctools.cs", "Document");
                }
                catch
                {
                }
            }
            finally
            {
                oDataSet = null;
                sQuery = null;
            }
            return iDocStatus;
        }

        /// <summary>
        /// Get mail user login name / email id for send and selected distribution list using login names are used for mail transmittal    
        /// </summary>
        private void GetMailUsersForMailTrasmittal(ref DataSet oDsMailDtls, string sTo, string sCc, string sDist, ref DataSet oDsDistUsers)
        {
            // Splits the validated recipients by their CC column: 0 adds LOGIN_NAME rows to the TO
            // table, 1 adds them to CC, and 2 merges the rows into oDsDistUsers. Any exception is
            // swallowed, leaving the datasets filled only as far as the method got.
            int iRet = -1;
            try
            {
                Utilities.MailTools oMailTools = new Utilities.MailTools(ref oTools);

                DataSet odstblCCTo = new DataSet();
                DataRow[] dr = null;
                DataRow drFill = null;
                string sErr = string.Empty;

                // ValidateLoginAndMailId fills odstblCCTo from the To, Cc and distribution
                // strings. A result of -1 shows the error as a warning box and adds nothing.
                iRet = oMailTools.ValidateLoginAndMailId(ref odstblCCTo, sTo, sCc, sDist, true, true, ref sErr);

                if (iRet == -1)
                {
                    MessageBox.Show(oTools.GetMessage(sErr, 1900025, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {

                    // LOGIN_NAME is added only when missing, so a repeated call reuses the column
                    // instead of throwing on a duplicate.
                    if (oDsMailDtls.Tables["TO"] != null)
                    {
                        if (!(oDsMailDtls.Tables["TO"].Columns.Contains("LOGIN_NAME")))
                        {
                            oDsMailDtls.Tables["TO"].Columns.Add("LOGIN_NAME");
                        }
                    }
                    if (oDsMailDtls.Tables["CC"] != null)
                    {
                        if (!(oDsMailDtls.Tables["CC"].Columns.Contains("LOGIN_NAME")))
                        {
                            oDsMailDtls.Tables["CC"].Columns.Add("LOGIN_NAME");
                        }
                    }
                    dr = odstblCCTo.Tables[0].Select("CC=" + 0 + "");
                    if (dr.Length != 0)
                    {
                        drFill = null;
                        foreach (DataRow row in dr)
                        {
                            drFill = oDsMailDtls.Tables["TO"].NewRow();
                            drFill["LOGIN_NAME"] = row["LOGIN_NAME"].ToString();
                            oDsMailDtls.Tables["TO"].Rows.Add(drFill);
                            drFill = null;
                        }
                    }
                    dr = odstblCCTo.Tables[0].Select("CC=" + 1 + "");
                    if (dr.Length != 0)
                    {
                        drFill = null;
                        foreach (DataRow row in dr)
                        {
                            drFill = oDsMailDtls.Tables["CC"].NewRow();
                            drFill["LOGIN_NAME"] = row["LOGIN_NAME"].ToString();
                            oDsMailDtls.Tables["CC"].Rows.Add(drFill);
                            drFill = null;
                        }
                    }

                    dr = odstblCCTo.Tables[0].Select("CC=" + 2 + "");
                    if (dr.Length != 0)
                    {
                        // Distribution-list users are kept apart from the TO and CC tables and
                        // handed back through oDsDistUsers.
                        oDsDistUsers.Merge(dr);
                    }
                    // Commits the added rows so they show as unchanged rather than Added.
                    oDsMailDtls.AcceptChanges();
                }
            }
            catch (Exception ex)
            {

            }
        }

        #region dispose objects
        /// <summary>
        /// Frees oDsXrefSet when one was created; no other field is released here.
        /// </summary>
        public void Dispose()
        {

            if (oDsXrefSet != null)
                oDsXrefSet.Dispose();
        #endregion
        }

        /// <summary>
        /// Copies the checked-out file into sFolderName under the system temp folder and, when the
        /// copy is non-empty, points sChkOutFilePath at it. Returns SUCCESS, or -1 with a user
        /// message in sError.
        /// </summary>
        public int CopyFileToSystemTempMSGFolder(ref string sChkOutFilePath, string sChkOutFileName, string sFolderName, ref string sError)
        {
            int iRetVal = -1;
            sError = string.Empty;

            string sPathAndFileName = string.Empty;

            try
            {
                // From the AutoCAD plugin, nothing is copied and sChkOutFilePath stays unchanged.
                if (bFromAutoCadPlugin)
                {
                    return Nucleus.Constants.EnumIdentifiers.SUCCESS;
                }
                //Create a temp directory to store the file

                if (!Directory.Exists(Path.Combine(Path.GetTempPath(), sFolderName)))
                {
                    Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), sFolderName));
                }
                sPathAndFileName = Path.Combine(Path.GetTempPath(), sFolderName, sChkOutFileName);
                // Clears attributes such as read-only on an old copy so that File.Delete can
                // remove it before the fresh copy is made.
                if (File.Exists(sPathAndFileName))
                {
                    File.SetAttributes(sPathAndFileName, FileAttributes.Normal);
                    File.Delete(sPathAndFileName);
                    File.Copy(sChkOutFilePath, sPathAndFileName);
                }
                else
                {
                    // With no earlier copy and no source file, nothing is copied, yet the method
                    // still returns SUCCESS with the path unchanged.
                    if (File.Exists(sChkOutFilePath))
                    {
                        File.Copy(sChkOutFilePath, sPathAndFileName);
                    }
                }
                if (File.Exists(sPathAndFileName))
                {
                    // A zero-length copy leaves sChkOutFilePath on the original path.
                    OFilestrm = File.OpenRead(sPathAndFileName);
                    if (OFilestrm.Length > 0)
                    {
                        sChkOutFilePath = sPathAndFileName;
                    }
                    OFilestrm.Close();
                }
                iRetVal = Nucleus.Constants.EnumIdentifiers.SUCCESS;
            }
            catch (Exception ex)
            {
                // A locked file is detected by the system message text and gets its own prompt;
                // every other failure gets a generic message.
                if (ex.Message.Contains("it is being used by another process"))
                    sError = "The file checked-out to Temp Folder is open. Please close the file and try again.";
                else
                    sError = "Error while copying file to Temp Folder";
            }

            return iRetVal;
        }

        /// <summary>
        /// Loads detail rows for every IDOC_ID listed in the first table of oDsInput into
        /// roDsDocDetails. Returns SUCCESS, or -1 with rsErr set; iRet carries the GetData code
        /// back to the caller.
        /// </summary>
        public int Get_DocumentDetails(DataSet oDsInput, ref DataSet roDsDocDetails, ref int iRet, ref string rsErr)
        {
            iRet = -1;         
            int iRetValue = -1;
            int iRowCount = 0;
            int iColCount = 0;
            int iInputDocId = 0;
            string[] asQuery = new string[1];
            try
            {


                // An input with no tables or no rows gets a message and returns -1 without
                // querying.
                if (oDsInput.Tables.Count == 0)
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6314"), 700029, true);
                    goto RetunFunc;
                }
                if (oDsInput.Tables[0].Rows.Count == 0)
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_6313"), 700030, true);
                    goto RetunFunc;
                }

                // The WHERE clause starts with an id of -999, so each id can be appended as "OR
                // ...". For ids 5 and 9 the clause becomes "= -999 OR ... = 5 OR ... = 9". Because
                // of the LEFT JOIN to WBS_OBJECTS, a document in several tasks returns one row per
                // task.
                asQuery[0] = "*, SELECT DOC_INFO.IDOC_ID, DOC_INFO.INT_REV_NO as REVISION_NO,DOC_INFO.REV_NO_INDEX, DOC_INFO.DOC_NO, DOC_INFO.REV_NO_VALUE, DOC_INFO.VERSION_NO, DOC_INFO.REV_REQ, CASE ISNULL(DOC_INFO.USER_REV_NO_VALUE,'null') when 'null' then DOC_INFO.REV_NO_VALUE else DOC_INFO.USER_REV_NO_VALUE end as LCS_USER_REV_NO,UPPER(CASE ISNULL(FI.COUT_BY,'') WHEN '' THEN (CASE ISNULL(FI.FILE_TYPE,'') WHEN '' THEN '.UNKNOWN' ELSE FI.FILE_TYPE END) ELSE '.CHECKOUTICON' END) AS FILE_ICONS,DOC_INFO.DOC_DESCRIPTION, FI.ORIGINAL_F_NAME, DOC_INFO.FILE_ID, DOC_INFO.VENDOR_DOC_NO, DOC_INFO.CLIENT_DOC_NO,DOC_INFO.SHEET_NO, DOC_INFO.NO_OF_SHEETS, FI.COUT_BY, FI.COUT_ON, FI.COUT_MCID, FI.COUT_PATH, FI.COUT_COMMENT, GENEALOGY.GENEALOGY_STRING, FI.CIN_COMMENT, DOC_INFO.DOC_STATUS, FI.FILE_TYPE, FI.DOC_TYPE, DOC_INFO.ORDER_ID, DOC_INFO.SRV_ID,  DOC_INFO.CREATED_BY, DOC_INFO.CREATED_ON,  DOC_INFO.APPROVED_BY, DOC_INFO.APPROVED_ON, DOC_INFO.RELEASED_BY, DOC_INFO.RELEASED_ON,DOC_INFO.GENO_KEY,DOC_INFO.LAST_EDITED_BY, DOC_INFO.LAST_EDITED_ON, DOC_ORG_MSTR.CODE, DOC_ORG_MSTR.DESCR AS DOC_ORG_DESC, DOC_SIZE_MSTR.SHT_SIZE, DOC_SIZE_MSTR.SHT_DESC, DOC_INFO.ASSOCIATION_STATUS, ORDER_MASTER.ORDER_NO, ORDER_MASTER.ORDER_DESCRIPTION as ORDER_NAME, ORDER_MASTER.ORDER_SHORT_DESCRIPTION as ORDER_DESC,DOC_INFO.IS_DEPENDENT,DOC_INFO.FILE_COMPOSITION,WBS_OBJECTS.TASK_ID FROM DOC_INFO INNER JOIN FILE_INDEX FI  ON FI.FILE_ID = DOC_INFO.FILE_ID  LEFT OUTER JOIN DP_LEVEL_DOC ON DOC_INFO.GENO_KEY = DP_LEVEL_DOC.GENO_KEY LEFT OUTER JOIN GENEALOGY ON GENEALOGY.GENO_KEY = DOC_INFO.GENO_KEY LEFT OUTER JOIN DOC_ORG_MSTR ON DP_LEVEL_DOC.DOC_ORIGIN_CODE = DOC_ORG_MSTR.ID LEFT OUTER JOIN DOC_SIZE_MSTR ON DOC_INFO.SHEET_SIZE = DOC_SIZE_MSTR.SHT_SIZE LEFT JOIN ORDER_MASTER ON DOC_INFO.ORDER_ID = ORDER_MASTER.ORDER_ID LEFT OUTER JOIN WBS_OBJECTS ON DOC_INFO.IDOC_ID=WBS_OBJECTS.OBJECT_ID AND WBS_OBJECTS.OBJECT_TYPE=0  WHERE DOC_INFO.IDOC_ID = -999 ";

                iColCount = oDsInput.Tables[0].Rows.Count;
                iRowCount = 0;
                for (iRowCount = 0; iRowCount < iColCount; iRowCount++)
                {
                    // Rows whose IDOC_ID does not parse are skipped. If none parse, only the -999
                    // clause remains.
                    if (int.TryParse(oDsInput.Tables[0].Rows[iRowCount]["IDOC_ID"].ToString(), out iInputDocId))
                        asQuery[0] = asQuery[0] + "OR DOC_INFO.IDOC_ID = " + iInputDocId + " ";
                }

                iRet = oTools.GetData(oTools.Native, asQuery, ref roDsDocDetails, ref rsErr);
                // Any GetData code other than 1 returns -1 while keeping that code in iRet.
                if (iRet != 1)
                    goto RetunFunc;
                foreach (DataRow roDSrow in roDsDocDetails.Tables[0].Rows)
                {
                    // A document with a null ORDER_ID, or -2, is labelled as ORDER_ID -2 with the
                    // "Others" and "Project Independent" texts.
                    if (roDSrow["ORDER_ID"] == DBNull.Value || Convert.ToInt32(roDSrow["ORDER_ID"]) == -2)
                    {
                        roDSrow["ORDER_ID"] = -2;
                        roDSrow["ORDER_NO"] = "Others";
                        roDSrow["ORDER_NAME"] = "Project Independent";
                        roDSrow["ORDER_DESC"] = "Project Independent";


                    }
                    
                }
                // Commits these display edits so they do not appear as pending changes.
                roDsDocDetails.AcceptChanges();

            }
            catch (Exception oEx)
            {
                rsErr = oEx.Message;
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }
                goto RetunFunc;
            }
            iRetValue = Nucleus.Constants.EnumIdentifiers.SUCCESS;
            RetunFunc:

            return iRetValue;
        }

        /// <summary>
        /// Checks the order, and for a genealogy also the correspondence flag and read security,
        /// then opens frmAddDocument as a modal dialog to add a task document. Returns SUCCESS, 0
        /// when the order is rejected or security is denied, -1 on an exception, or the GetData
        /// code on a failed query.
        /// </summary>
        public int Add_InWBS(int iTaskID,int viOrderID, ref int riDocID, DocumentTaskRevsionData structDocumentTaskRevisionData, int iSelectedIndex, int iGeno, string vsDocumentNo, string vsClientDocNo, string vsVendorDocNo, string vsSheetNumber,
        bool IsCorrespondence, int iPreventWF,string sFilePath, ref string rsErr)
        {
            int iRetValue = -1;
            string[] asQuery = new string[2];
            DataSet oDSOrder = new DataSet();
            bool bOrderRev = false;
            
            LevelManager.LevelSecurity cLevelSecurity = new LevelManager.LevelSecurity(ref oTools);

            // Status text and wait cursor are set before the try block; the FunctionReturn label
            // restores both on every path.
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;

            try
            {                
                asQuery[0] = "*,SELECT CAN_CHANGE_REV_IN_ORDER FROM SYS_CONFIG";
                // Every query reuses oDSOrder. After the next call, Tables[0] is read as the
                // ORDER_NO result.
                iRetValue = oTools.GetData(oTools.Native, asQuery, ref oDSOrder, ref rsErr);
                if (iRetValue != Nucleus.Constants.EnumIdentifiers.SUCCESS)
                    goto FunctionReturn;              


                asQuery[0] = "*, Select ORDER_NO From ORDER_MASTER Where ORDER_ID = " + viOrderID + "";

                iRetValue = oTools.GetData(oTools.Native, asQuery, ref oDSOrder, ref rsErr);
                if (iRetValue != Nucleus.Constants.EnumIdentifiers.SUCCESS)
                    goto FunctionReturn;


                if (iGeno > 0)
                {
                    // asQuery[0] still holds the order query, so Tables[0] stays the order and
                    // Tables[1] holds GENO_CORRES.
                    asQuery[1] = "*,SELECT GENO_CORRES FROM DP_LEVEL_DOC WHERE GENO_KEY =" + iGeno;
                   

                    iRetValue = oTools.GetData(oTools.Native, asQuery, ref oDSOrder, ref rsErr);
                    if (iRetValue != Nucleus.Constants.EnumIdentifiers.SUCCESS)
                        goto FunctionReturn;

                    if (oDSOrder != null && oDSOrder.Tables.Count > 0 && oDSOrder.Tables[1].Rows.Count > 0)
                    {
                        // A GENO_CORRES of 1 forces correspondence mode even when the caller
                        // passed false.
                        if (oDSOrder.Tables[1].Rows[0]["GENO_CORRES"] != DBNull.Value 
                            && oDSOrder.Tables[1].Rows[0]["GENO_CORRES"].ToString() != string.Empty 
                            && Convert.ToInt32(oDSOrder.Tables[1].Rows[0]["GENO_CORRES"]) == 1)
                        {
                            IsCorrespondence = true;
                        }
                    }


                    if (oCsecurity == null)
                        oCsecurity = new CSecurity(ref oTools);

                    bSecurity = false;
                    iRetValue = Nucleus.Constants.EnumIdentifiers.SUCCESS;
                    // A read denial stops the method only when rsErr also holds text. A false
                    // result with an empty rsErr lets the method go on.
                    bSecurity = oCsecurity.SM_CheckGenealogySecurity(NucleusEnumerators.Nucleus_Objects.Category, iGeno, oTools.LoginName, CSecurity.SecurityAccess.Read, ref rsErr);

                    if (bSecurity == false && rsErr != string.Empty)
                    {
                        iRetValue = 0;
                        goto FunctionReturn;
                    }
                }

                // When the order query's row count equals ArrayIdentifiers.FirstEntry, the method
                // reports M_6065 and returns 0 before the form opens.
                if (oDSOrder != null && oDSOrder.Tables.Count > 0 && oDSOrder.Tables[0].Rows.Count == Nucleus.Constants.ArrayIdentifiers.FirstEntry)
                {
                    rsErr = MsgManager.GetMessage("M_6065");
                    iRetValue = 0;
                    goto FunctionReturn;
                }
               
                frmAddDocument frmAddDocs = new frmAddDocument(ref oTools);
                frmAddDocs.ViewCategoryAndType = 1;
                frmAddDocs.IsTaskDocument = 1;
                frmAddDocs.PreventWorkflow = iPreventWF;
                frmAddDocs.Predefined_RevisionNumber = structDocumentTaskRevisionData.iPredefined_RevisionNo;

                // The genealogy key is given to the form only when iSelectedIndex equals
                // ArrayIdentifiers.FirstEntry.
                if (iSelectedIndex == Nucleus.Constants.ArrayIdentifiers.FirstEntry)
                    frmAddDocs.DocGenKey = iGeno;

                frmAddDocs.SelectedIndex = iSelectedIndex;
                frmAddDocs.DocumentNumber = vsDocumentNo;
                frmAddDocs.DocumentSheetNumber = vsSheetNumber;

                frmAddDocs.ClientDocumentNumber = vsClientDocNo;
                frmAddDocs.VendorDocumentNumber = vsVendorDocNo;
                frmAddDocs.OrderID = viOrderID;
                // Reads the first row of the order query, which the earlier check relies on being
                // present.
                frmAddDocs.OrderNo = oDSOrder.Tables[0].Rows[0]["ORDER_NO"].ToString();
                frmAddDocs.CalledForCorrespondence = (IsCorrespondence) ? Nucleus.Constants.EnumIdentifiers.SUCCESS : 0;
                frmAddDocs.OrderRev = (bOrderRev) ? Nucleus.Constants.EnumIdentifiers.SUCCESS : 0;
                frmAddDocs.TaskID = iTaskID;
                if (sFilePath.Length > 0)
                    frmAddDocs.sTaskBasedFilePath = sFilePath;

                // Blocks until the form closes. The new document id and the bAddTaskRelatedDoc
                // flag are then copied from it before it is disposed.
                frmAddDocs.ShowDialog();

                riDocID = frmAddDocs.DocumentID;
                bAddTaskRelatedDoc = frmAddDocs.bAddTaskRelatedDoc;
                frmAddDocs.Dispose();
            }
            catch (Exception Ex)
            {
                iRetValue = -1;
                rsErr = Ex.Message;
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document");
                }
                catch
                {
                }

                goto FunctionReturn;
            }

            iRetValue = Nucleus.Constants.EnumIdentifiers.SUCCESS;

        // Reached by every goto and by the normal path, so the status message is cleared and the
        // cursor reset whatever the outcome.
        FunctionReturn:
            oTools.Msg();
            Cursor.Current = Cursors.Default;
            return iRetValue;
        }


        /// <summary>
        /// Returns 0 when the file is not writable or reading fails (with a warning box), 2 when
        /// its first six bytes match a fixed pattern, and 1 otherwise.
        /// </summary>
        public int GetNativeApplication(string sFilePath)
        {
            string sErr = string.Empty;
            try
            {
                if (oTools.CanWrite(sFilePath, ref sErr))
                {
                    // This constructor opens with read-write access, so a file that cannot be
                    // opened for writing throws into the catch.
                    FileStream sr = new FileStream(sFilePath, FileMode.Open);
                    byte[] byData = new byte[6];
                    int Count = sr.Read(byData, 0, 6);
                    sr.Close();
                    string sData = string.Empty;
                    // Each byte is appended as decimal text without separators; bytes 1, 20 and 3
                    // would give "1203". A file shorter than six bytes leaves zero bytes that add
                    // "0".
                    foreach (byte bytes in byData)
                    {
                        sData += bytes;
                    }
                    if (sData == "358571675850")
                    {
                        return 2;
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(MsgManager.GetMessage("M_4262") + Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
        }


        /// <summary>
        /// Whether document iDocID has a workflow: bWFExist when a workflow ran or is assigned
        /// (its team in iWFTeamID), bHasActiveWorkFlow when a run is still open (iWFId = the
        /// workflow of that team). 1 = success, -1 = failure.
        /// </summary>
        public int HasDocWorkFlow(int iDocID, ref bool bWFExist, ref bool bHasActiveWorkFlow, ref int iWFId, ref int iWFTeamID, ref string rsErr)
        {
            // Sets bWFExist and bHasActiveWorkFlow from the newest WF_RUN row of the document,
            // chosen by the highest RUN_ID. With no run, only iWFTeamID is set, from DOC_INFO.
            // Returns 1, or -1 with rsErr and a log entry.
            DataSet oDs = null;
            try
            {
                bWFExist = false;
                bHasActiveWorkFlow = false;
                // Any RunSql result other than 1 is thrown with its error text, so it is logged
                // through the catch below.
                if (RunSql("SELECT R.RUN_ID, R.STATUS, R.WF_TEAM_ID, T.WF_ID FROM WF_RUN R LEFT JOIN WF_TEAM_MST T ON T.WF_TEAM_ID = R.WF_TEAM_ID " +
                           "WHERE R.OBJECT_ID = @p0 AND R.OBJECT_TYPE = 'DOC' ORDER BY R.RUN_ID DESC LIMIT 1", ref oDs, ref rsErr, iDocID) != 1)
                    throw new Exception(rsErr);
                if (oDs.Tables[0].Rows.Count > 0)
                {
                    DataRow oDr = oDs.Tables[0].Rows[0];
                    bWFExist = true;
                    // STATUS 0 means the run is still open.
                    bHasActiveWorkFlow = oTools.ConvertToInt(oDr["STATUS"].ToString()) == 0;
                    iWFTeamID = oTools.ConvertToInt(oDr["WF_TEAM_ID"].ToString());
                    // A team missing from WF_TEAM_MST leaves WF_ID null, which becomes -1.
                    iWFId = oDr["WF_ID"] == DBNull.Value ? -1 : Convert.ToInt32(oDr["WF_ID"]);
                }
                else
                {
                    // With no run, the document's assigned team is used, or 0 when none is set.
                    // iWFId stays as the caller passed it.
                    object oTeam = RunScalar("SELECT DOC_WF_TEAM_ID FROM DOC_INFO WHERE IDOC_ID = @p0", ref rsErr, iDocID);
                    iWFTeamID = oTeam == null || oTeam == DBNull.Value ? 0 : Convert.ToInt32(oTeam);
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }

        /// <summary>
        /// Shows the workflow that document iDocID went through (its preview); used when no run
        /// of it is open. 1 = success, -1 = failure.
        /// </summary>
        public int ShowDocWorkFlow(int iDocID, int iWFId, bool bHasActiveWorkFlow, int iCallForm, ref string rsErr)
        {
            try
            {
                // Opens the send dialog as a modal window on its workflow preview tab for object
                // type DOC. The using block disposes the form once the dialog closes.
                using (Workflow.frmSendObject frmSend = new Workflow.frmSendObject(ref oTools))
                {
                    frmSend.ObjectID = iDocID;
                    frmSend.SObj = "";
                    frmSend.ObjectType = "DOC";
                    frmSend.CalledFrom = Workflow.cWorkFlow.CalledFrom.WorkSpace;
                    frmSend.DefaultTab = Workflow.cWorkFlow.DefaultWorkflowTab.WorkflowPreview;
                    // iCallForm 1 marks the call as coming from document details; any other value
                    // does not.
                    frmSend.bIsCalledFromDocDetails = iCallForm == 1;
                    frmSend.ShowDialog();
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }
    }
}
