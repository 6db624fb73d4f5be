/*
 * Finds the latest linked revision of an object, loads the genealogy tree data for the Outlook
 * plug-in, and opens the dialogs that show or add documents and correspondence. Every query is a
 * string built from the method's inputs and run through oTools.GetData, which fills a DataSet and
 * returns a status code. Show checks that the document exists, reads its correspondence source,
 * and then opens either the correspondence viewer or the document details form. Both Add overloads
 * read configuration and the order number and check add permission before opening the add form,
 * and they copy its results back through ref parameters. Show and the Add overloads return 1 or -1
 * through an ErrHandler label that clears the status message and restores the cursor, except the
 * Add path for choices 3 and 4, which returns directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Nucleus = Shared;
using System.Windows.Forms;
using WMsg;
using System.Collections.Specialized;
using NucleusEnumerators = Shared.NucleusEnumerators.Nucleus_Objects; 

namespace Document
{
    /// <summary>
    /// DocumentTools Class
    /// Purpose			: This class will handle the front end UI operations related to document and Correspondence Items 
    ///					 It implements the IDisposable interface
    /// </summary>
    public partial class DocumentTools : IDisposable
    {

        /// <summary>
        /// Gets the latest revision number of the object being linked with the doc/cor
        /// </summary>
        /// <param name="iLatestRevNo"> The latest revionsion number of the object being linked</param>
        /// <param name="iAttachType">Type of object being linked, defined in enum nucleus_document</param>
        /// <param name="iObjectID">Object master id of the object being linked</param>
        public int GetLatestRevisionOfLinkedObject(ref int iLatestRevNo, int iAttachType, int iObjectID, ref string sErr)
        {
            // Starts at -1, so a thrown exception returns -1; otherwise the raw GetData status is
            // returned unchanged, not reduced to 1.
            int iRetVal = -1;
            string[] sSQLs = new string[1];
            DataSet oDs = new DataSet();
            try
            {
                // ISNULL(MAX(...),-1) always yields one row, so an object with no associations
                // gives REV_NO -1; associations with revisions 0 and 2 give 2.
                sSQLs[0] = "*,SELECT ISNULL(MAX(LINK_OBJECT_INT_REV_NO),-1) REV_NO from DOC_INFO_ASSO WHERE LINK_OBJECT_ID =" + iObjectID + "   AND ASSOCIATION_TYPE =" + iAttachType;
                iRetVal = oTools.GetData(oTools.Native, sSQLs, ref oDs, ref sErr);
                // If the query fails or returns no table or row, iLatestRevNo keeps the value the
                // caller passed in.
                if (iRetVal != -1 && oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    // int.TryParse writes 0 into iLatestRevNo when the text does not parse,
                    // replacing the caller's value.
                    int.TryParse(oDs.Tables[0].Rows[0]["REV_NO"].ToString(), out iLatestRevNo);
                }
            }
            catch (Exception exp)
            {
                // The message goes to sErr for the caller, while the full exception text goes to
                // the error log.
                sErr = exp.Message;
                // A failure while logging is swallowed so that it cannot replace the original
                // error.
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                iRetVal = -1;
            }
            return iRetVal;
        }

        /// <summary>
        /// Builds four queries and fills oDsGenealogy with their results in a single GetData call:
        /// tree nodes, level icons, the user's shortcuts and the leaf level of each object.
        /// Exceptions are logged and not rethrown, and this method never writes to sErr.
        /// </summary>
        public void FillGenealogyForOutlookPlugin(ref DataSet oDsGenealogy, ref string sErr)
        {
            string[] saSql = new string[4];
            int iRetVal = -1;
            string sTableName = string.Empty;
            try
            {
                #region "Code for the SQL generation"

                // The base query leaves out objects 2, 8, 17 and 26, and each of them is added
                // back by a UNION below only when its integration flag is 1. IMAGE_INDEX is 0 for
                // level -2, OBJECT+1 for level -1 (object 5 gives 6) and 11 otherwise. The LEFT
                // OUTER JOIN keeps genealogy rows that have no LEVEL_MASTER row, with null icon
                // ids.
                saSql[0] = "*, SELECT GENEALOGY.GENO_KEY, GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT, GENEALOGY.LEVEL_NUMBER,GENEALOGY.OBJECT_CATEGORY,0 as IS_P_FOLDER_ITEM, "
                          + " GENEALOGY.LEVEL_CODE, GENEALOGY.LEVEL_DESCRIPTION, LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON, "
                          + " LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,GENEALOGY_STRING,LVL_CODE_DISP_STRING,GEN_STR_DISP_STYLE_DESCR,GEN_STR_DISP_STYLE_CODE "
                          + " ,CASE WHEN GENEALOGY.LEVEL_NUMBER = -2 THEN "
                          + " 0 WHEN "
                          + " GENEALOGY.LEVEL_NUMBER = -1 THEN "
                          + " GENEALOGY.OBJECT + 1 ELSE "
                          + " 11 END AS IMAGE_INDEX "
                          + " FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER "
                          + " ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER "
                          + " WHERE GENEALOGY.IS_HIDDEN_IN_TREE=0 AND GENEALOGY.OBJECT<>2 AND GENEALOGY.OBJECT<>8 AND GENEALOGY.OBJECT<>17 AND GENEALOGY.OBJECT<>26 ";
                // Each appended branch must keep the base query's column list and order, because
                // UNION matches columns by position and also removes duplicate rows.
                if (oTools.IntegratePart == 1)
                {
                    saSql[0] = saSql[0] + "UNION SELECT GENEALOGY.GENO_KEY, GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT, GENEALOGY.LEVEL_NUMBER,GENEALOGY.OBJECT_CATEGORY,0 as IS_P_FOLDER_ITEM, "
                     + " GENEALOGY.LEVEL_CODE, GENEALOGY.LEVEL_DESCRIPTION, LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON, "
                     + " LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,GENEALOGY_STRING,LVL_CODE_DISP_STRING,GEN_STR_DISP_STYLE_DESCR,GEN_STR_DISP_STYLE_CODE "
                     + " ,CASE WHEN GENEALOGY.LEVEL_NUMBER = -2 THEN "
                     + " 0 WHEN "
                     + " GENEALOGY.LEVEL_NUMBER = -1 THEN "
                     + " GENEALOGY.OBJECT + 1 ELSE "
                     + " 11 END AS IMAGE_INDEX "
                     + " FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER "
                     + " ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER "
                     + " WHERE GENEALOGY.IS_HIDDEN_IN_TREE=0 AND GENEALOGY.OBJECT=2";
                }
                // Same appended branch as above, for object 8 when the BOM integration flag is 1.
                if (oTools.IntegrateBOM == 1)
                {
                    saSql[0] = saSql[0] + "UNION SELECT GENEALOGY.GENO_KEY, GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT, GENEALOGY.LEVEL_NUMBER,GENEALOGY.OBJECT_CATEGORY, 0 as IS_P_FOLDER_ITEM, "
                     + " GENEALOGY.LEVEL_CODE, GENEALOGY.LEVEL_DESCRIPTION, LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON, "
                     + " LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,GENEALOGY_STRING,LVL_CODE_DISP_STRING,GEN_STR_DISP_STYLE_DESCR,GEN_STR_DISP_STYLE_CODE "
                     + " ,CASE WHEN GENEALOGY.LEVEL_NUMBER = -2 THEN "
                     + " 0 WHEN "
                     + " GENEALOGY.LEVEL_NUMBER = -1 THEN "
                     + " GENEALOGY.OBJECT + 1 ELSE "
                     + " 11 END AS IMAGE_INDEX "
                     + " FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER "
                     + " ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER "
                     + " WHERE GENEALOGY.IS_HIDDEN_IN_TREE=0 AND GENEALOGY.OBJECT=8";
                }
                // Same appended branch, for object 17 when the certification integration flag is
                // 1.
                if (oTools.IntegrateCertification == 1)
                {
                    saSql[0] = saSql[0] + "UNION SELECT GENEALOGY.GENO_KEY, GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT, GENEALOGY.LEVEL_NUMBER,GENEALOGY.OBJECT_CATEGORY, 0 as IS_P_FOLDER_ITEM, "
                     + "GENEALOGY.LEVEL_CODE, GENEALOGY.LEVEL_DESCRIPTION, LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON , "
                     + " LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,GENEALOGY_STRING,LVL_CODE_DISP_STRING,GEN_STR_DISP_STYLE_DESCR,GEN_STR_DISP_STYLE_CODE "
                     + " ,CASE WHEN GENEALOGY.LEVEL_NUMBER = -2 THEN "
                     + " 0 WHEN "
                     + " GENEALOGY.LEVEL_NUMBER = -1 THEN "
                     + " GENEALOGY.OBJECT + 1 ELSE "
                     + " 11 END AS IMAGE_INDEX "
                     + " FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER "
                     + " ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER "
                     + " WHERE GENEALOGY.IS_HIDDEN_IN_TREE=0 AND GENEALOGY.OBJECT=17";
                }
                // Same appended branch, for object 26 when the factory order integration flag is
                // 1.
                if (oTools.IntegrateFactoryOrder == 1)
                {
                    saSql[0] = saSql[0] + "UNION SELECT GENEALOGY.GENO_KEY, GENEALOGY.PARENT_GENO_KEY, GENEALOGY.OBJECT, GENEALOGY.LEVEL_NUMBER,GENEALOGY.OBJECT_CATEGORY,0 as IS_P_FOLDER_ITEM, "
                     + " GENEALOGY.LEVEL_CODE, GENEALOGY.LEVEL_DESCRIPTION, LEVEL_MASTER.LARGE_ICON_FILE_ID AS LARGE_ICON , "
                     + " LEVEL_MASTER.SMALL_ICON_FILE_ID AS SMALL_ICON,GENEALOGY_STRING,LVL_CODE_DISP_STRING,GEN_STR_DISP_STYLE_DESCR,GEN_STR_DISP_STYLE_CODE "
                     + " ,CASE WHEN GENEALOGY.LEVEL_NUMBER = -2 THEN "
                     + " 0 WHEN "
                     + " GENEALOGY.LEVEL_NUMBER = -1 THEN "
                     + " GENEALOGY.OBJECT + 1 ELSE "
                     + " 11 END AS IMAGE_INDEX "
                     + " FROM GENEALOGY LEFT OUTER JOIN LEVEL_MASTER "
                     + " ON GENEALOGY.OBJECT = LEVEL_MASTER.OBJECT AND GENEALOGY.LEVEL_NUMBER = LEVEL_MASTER.LEVEL_NUMBER "
                     + " WHERE GENEALOGY.IS_HIDDEN_IN_TREE= 0 AND GENEALOGY.OBJECT=26";
                }


                // Lists icon ids only for real levels (LEVEL_NUMBER 0 and up) that have both a
                // large and a small icon.
                saSql[1] = "*, SELECT OBJECT, LEVEL_NUMBER, LARGE_ICON_FILE_ID, SMALL_ICON_FILE_ID FROM LEVEL_MASTER "
                        + " WHERE LEVEL_NUMBER > -1 AND LARGE_ICON_FILE_ID IS NOT NULL AND SMALL_ICON_FILE_ID IS NOT NULL ";

                //Shortcuts
                saSql[2] = "*,  SELECT OBJECT, OBJECT_ID, SHORTCUT_NAME, SHORTCUT_DESCR,SHORTCUT_TYPE,OBJECT_NO,PROJECT_ENQUIRY " +
                           " FROM VIEWSHORTCUTS WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' and OBJECT <> " + (int)NucleusEnumerators.MY_DOCUMENTS + " and exists (select MODULE_OBJ_TYPE from HIDDEN_EXPLORER_MODULES where LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "') and OBJECT not in (select MODULE_OBJ_TYPE from HIDDEN_EXPLORER_MODULES where LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "') " +
                           " union " +
                           " SELECT OBJECT, OBJECT_ID, SHORTCUT_NAME, SHORTCUT_DESCR,SHORTCUT_TYPE,OBJECT_NO,PROJECT_ENQUIRY " +
                           " FROM VIEWSHORTCUTS WHERE LOGIN_NAME=  N'" + oTools.CompileSQL(oTools.LoginName) + "' and OBJECT <> " + (int)NucleusEnumerators.MY_DOCUMENTS + " and not exists (select MODULE_OBJ_TYPE from HIDDEN_EXPLORER_MODULES where LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "') " +
                           " union " +
                           " SELECT OBJECT, OBJECT_ID, SHORTCUT_NAME, SHORTCUT_DESCR,SHORTCUT_TYPE,OBJECT_NO,PROJECT_ENQUIRY " +
                           " FROM VIEWSHORTCUTS VS inner join PERSONAL_FOLDER EF on EF.FOLDER_ID = VS.OBJECT_ID WHERE VS.LOGIN_NAME=  N'" + oTools.CompileSQL(oTools.LoginName) + "' and OBJECT = " + (int)NucleusEnumerators.MY_DOCUMENTS;

                // For each object except -1, gives the highest level number as LEAF_LEVEL; for
                // example, levels 0, 1 and 3 give 3.
                saSql[3] = "*, SELECT max(level_number) LEAF_LEVEL,object from level_master where object<>-1 group by object";
                #endregion

                // All four queries run in one call; the last argument here receives what GetData
                // writes back, and sErr is not passed.
                iRetVal = oTools.GetData(oTools.Native, saSql, ref oDsGenealogy, ref sTableName);
                // Rows are marked unchanged only when GetData returns more than 1.
                if (iRetVal > 1)
                {
                    oDsGenealogy.AcceptChanges();
                }
            }
            catch (Exception exp)
            {
                // The error is only logged; the caller gets no status and can find out only by
                // inspecting the DataSet.
                oTools.ErrorLog(exp.ToString(), exp.Message, "FillGenealogyForOutlookPlugin", "DocumentTools", "Document");
            }
        }
        /// <summary>
        /// Gets the correspondence source recorded for the given document.
        /// </summary>
        /// <param name="iCor">Receives the correspondence source of the document, if one is recorded.</param>
        /// <param name="iObjID">Id of Document whose source  is to be checked</param>
        /// <returns>iCor, or -1 on failure</returns>
        public int CheckArvchiveOrWrenchCorrespondence(ref int iCor, int iObjID)
        {
            string sErr = string.Empty;
            DataSet dsTemp = new DataSet();
            string[] sSQLs = new string[1];
            try
            {
                // Reads the correspondence source recorded for the document id.
                sSQLs[0] = "*,Select CORR_SOURCE from DOC_CORRESPONDENCE " +
                    " where IDOC_ID=" + iObjID;
                // A negative GetData status becomes an exception, which the catch below turns into
                // a return of -1.
                if (oTools.GetData(oTools.Native, sSQLs, ref dsTemp, ref sErr) < 0)
                    throw new ApplicationException(sErr);
                // If no row matches, iCor is left as passed in and returned unchanged.
                if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                {
                    // A NULL column becomes an empty string through ToString, so a missing source
                    // leaves iCor unchanged.
                    if (dsTemp.Tables[0].Rows[0]["CORR_SOURCE"].ToString() != "" &&
                   dsTemp.Tables[0].Rows[0]["CORR_SOURCE"].ToString() != null)
                    {
                        // Non-numeric text makes Convert throw, which returns -1 and leaves iCor
                        // unchanged.
                        iCor = Convert.ToInt32(dsTemp.Tables[0].Rows[0]["CORR_SOURCE"].ToString());
                    }
                }
                // The return value equals iCor, so a stored source of -1 looks the same as a
                // failure; Show reads iCor and ignores the return value.
                return iCor;
            }
            catch (Exception)
            {
                return -1;
            }

        }


        /// <summary>
        /// Show method for displaying the Document Details
        /// </summary>
        /// <param name="viDocID">Document ID to be shown</param>
        /// <param name="voDsWorkspace">DataSet contains information if called from workspace Or else null</param>
        /// <param name="vbCallFromTask">Whether the call is from Task or not</param>
        /// <param name="rsErr">out parameter for error</param>
        /// <returns>Integer - Success : 1 Failure : -1</returns>
        public int Show(int viDocID, DataSet voDsWorkspace, bool vbCallFromTask, ref string rsErr)
        {
            // Stays -1 unless the try block completes, because every failure jumps past the
            // assignment to 1.
            int iRetVal = -1;
            bool bExists = false;
            int iCorresource = -1;
            // The status text and wait cursor set here are reset at ErrHandler on both success and
            // failure.
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // IsDocumentExists must return 1; any other value leaves rsErr as that method set
                // it.
                iRetVal = IsDocumentExists(viDocID, ref bExists, ref rsErr);

                if (iRetVal != 1)
                    goto ErrHandler;

                // A document that does not exist produces message M_9099 in rsErr and a return of
                // -1.
                if (!bExists)
                {
                    rsErr = oTools.GetMessage(MsgManager.GetMessage("M_9099"), 700007, true);
                    goto ErrHandler;
                }

                //To check whether the corresondence is created, if it created thenc forward to corr form.
                CheckArvchiveOrWrenchCorrespondence(ref iCorresource, viDocID);
                // Source 1 routes to the correspondence viewer. If the lookup failed or found no
                // row, iCorresource stays -1 and the details form opens.
                if (iCorresource == 1)
                {
                    oTools.oIShowObj.ShowCorrespondence(viDocID);
                }
                else
                {

                    using (frmDocDetails frmDocDisp = new frmDocDetails(ref oTools))
                    {
                    
                        frmDocDisp.DocumentID = viDocID;
                        // Set to 1 whether or not a workspace DataSet was supplied.
                        frmDocDisp.WS_CalledFromWorkspace = 1;
                        // A non-empty workspace set marks the document as routed and takes the
                        // project id from ORDER_ID in its first row. A non-numeric ORDER_ID
                        // throws, and the catch below turns that into -1.
                        if (voDsWorkspace != null && voDsWorkspace.Tables.Count > 0 && voDsWorkspace.Tables[0].Rows.Count > 0)
                        {
                            frmDocDisp.WS_IsCalledFromRoutedDocument = 1;
                            frmDocDisp.iProject_id = Convert.ToInt32(voDsWorkspace.Tables[0].Rows[0]["ORDER_ID"].ToString());
                        }
                        else
                            frmDocDisp.WS_IsCalledFromRoutedDocument = 0;
                        // Copies oTools.bShowAttachments onto the form.
                        if (oTools.bShowAttachments == true)
                        {
                            frmDocDisp.showDocumentAttachments = true;
                        }
                        else
                        {
                            frmDocDisp.showDocumentAttachments = false;
                        }
                        frmDocDisp.WS_CalledForTask = 1;
                        frmDocDisp.WS_WorkSpaceDetails = voDsWorkspace;
                        frmDocDisp.CallForTaskUI = vbCallFromTask;
                        // Modal, so Show returns only after the user closes the details form.
                        frmDocDisp.ShowDialog();
                        frmDocDisp.Dispose();
                    }
                }
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                // Jumps to ErrHandler so that the assignment of 1 below is skipped.
                goto ErrHandler;
            }

            // Reached only when no step failed.
            iRetVal = 1;

        // Shared exit for success and failure: clears the status text and restores the default
        // cursor.
        ErrHandler:

            oTools.Msg();
            Cursor.Current = Cursors.Default;
            return iRetVal;
        }

        
        /// <summary>
        /// Methid will Show Add Document Ui,used to addproject document
        /// </summary>
        /// <param name="viOrderID">Order ID</param>
        /// <param name="riDocID">(out) New Document ID returned as out parameter</param>
        /// <param name="iGenoKey">This parameter used to add as new document</param>
        /// <param name="riWorkflowStarted">(out) whether workflow started</param>
        /// <param name="rsErr">out parameter for error</param>
        /// <returns>Integer - Success : 1 Failure : -1</returns>
        public int Add(int viOrderID, ref int riDocID, int iGenoKey, ref int riWorkflowStarted, int iDocumentTab, bool IsCorrespondence, ref string rsErr)
        {
            // Returned as -1 by every jump to ErrHandler; set to 1 only after the dialog closes.
            int iRetVal = -1;
            int iConfigRetVal = -1;
            string[] sSQLs = new string[1];
            DataSet dsTemp = new DataSet();

            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Only the status of this SYS_CONFIG query is checked here; any status other than
                // 1 aborts with -1.
                sSQLs[0] = "*,SELECT CAN_CHANGE_REV_IN_ORDER FROM SYS_CONFIG";

                iConfigRetVal = oTools.GetData(oTools.Native, sSQLs, ref dsTemp, ref rsErr);
                if (iConfigRetVal != 1) goto ErrHandler;

                // A fresh DataSet keeps the ORDER_NO result apart from the SYS_CONFIG table read
                // above.
                dsTemp.Clear();
                dsTemp = new DataSet();
                sSQLs[0] = "*, Select ORDER_NO From ORDER_MASTER Where ORDER_ID = " + viOrderID.ToString();
                iRetVal = oTools.GetData(oTools.Native, sSQLs, ref dsTemp, ref rsErr);

                // Anything but status 1 from the order lookup aborts with rsErr as GetData left
                // it.
                if (iRetVal != 1) goto ErrHandler;

                // The user must have add permission on at least one genealogy node. Otherwise the
                // exception carries rsErr, and the catch stores it back into rsErr.
                iRetVal = CheckCurrentUserHaveaddpermissionInanyOfGenealogy(oTools.LoginName, IsCorrespondence, ref rsErr);
                if (iRetVal != 1)
                    throw new Exception(rsErr);

                using (frmAddDocument frmAddNew = new frmAddDocument(ref oTools))
                {

                    frmAddNew.OrderID = viOrderID;
                    // Reads row 0 without a count check, so an unknown order id throws here and
                    // Add returns -1.
                    frmAddNew.OrderNo = dsTemp.Tables[0].Rows[0]["ORDER_NO"].ToString();
                    frmAddNew.CalledForCorrespondence = IsCorrespondence?1:0;
                    frmAddNew.CalledForOrder = 1;
                    // The genealogy key is passed only when it is positive; otherwise the form
                    // keeps its own default.
                    if (iGenoKey > 0) frmAddNew.DocGenKey = iGenoKey;
                    frmAddNew.ProjectDocument = iDocumentTab;
                    frmAddNew.ShowDialog();
                    // The new document id and workflow flag are read after the modal dialog
                    // closes.
                    riDocID = frmAddNew.DocumentID;
                    riWorkflowStarted = frmAddNew.WorkflowStarted;
                    frmAddNew.Dispose();
                }
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                goto ErrHandler;
            }
            // Reached only when the form was shown without an exception.
            iRetVal = 1;

            ErrHandler:
            oTools.Msg();
            Cursor.Current = Cursors.Default;
            return iRetVal;
            
        }
        
        

        /// <summary>
        /// Methid will Show Add Document Ui, and returns the Document Id and Started workflow id 
        /// based on inputs
        /// </summary>
        /// <param name="viOrderID">Order ID</param>
        /// <param name="riDocID">(out) New Document ID returned as out parameter</param>
        /// <param name="riWorkflowStarted">(out) whether workflow started</param>
        /// <param name="rsErr">out parameter for error</param>
        /// <returns>Integer - Success : 1 Failure : -1</returns>
        public int Add(int viOrderID, ref int riDocID, ref int riWorkflowStarted, bool IsCorrespondence, ref DataSet oDsCorDet, int iGroupCorMailId, int iParentCorMailId, ref string sGroupCaption,
            int iMailDirection, int iGenoKey, ref int Mail_ID,int iParentDoc_id,string sDocNo, ref string rsErr, StringCollection scFileList = null)
        {
            int iRetVal = -1;
            string[] sSQLs = new string[1];
            DataSet dsTemp = new DataSet();
            int iConfigRetVal = -1;
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            // Defaults to 2 and is passed to the form as DragDropOption when no mail-choice prompt
            // is shown.
            int iLocalChoice = 2;
            string strDigitalSignatures = string.Empty;

            try
            {
                // Stored in a field, so other members of the class see the order of the last Add
                // call.
                iOrderId = viOrderID;
                // The revision-series check applies only to documents, not to correspondence.
                if (!IsCorrespondence)
                {


                    //Check whether we can add documents with  different revisions within order
                    sSQLs[0] = "*,SELECT CAN_CHANGE_REV_IN_ORDER FROM SYS_CONFIG";

                    iConfigRetVal = oTools.GetData(oTools.Native, sSQLs, ref dsTemp, ref rsErr);
                    if (iConfigRetVal != 1) goto ErrHandler;

                    if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                    {
                        // When CAN_CHANGE_REV_IN_ORDER is "1", the order's revision series is
                        // checked; the result of that call is not used here.
                        if (dsTemp.Tables[0].Rows[0]["CAN_CHANGE_REV_IN_ORDER"].ToString() == "1")
                            CheckOrderIsAttahedWithRevisionSeries(viOrderID);

                    }
                }
                sSQLs[0] = "*, Select ORDER_NO From ORDER_MASTER Where ORDER_ID = " + viOrderID.ToString();

                iRetVal = oTools.GetData(oTools.Native, sSQLs, ref dsTemp, ref rsErr);
                if (iRetVal != 1) goto ErrHandler;
                // sOrderNo is a field and is updated only when a row is found; otherwise it keeps
                // its earlier value.
                if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                    sOrderNo=dsTemp.Tables[0].Rows[0]["ORDER_NO"].ToString(); 

                iRetVal = CheckCurrentUserHaveaddpermissionInanyOfGenealogy(oTools.LoginName, IsCorrespondence, ref rsErr);
                if (iRetVal != 1)
                    throw new Exception(rsErr);


                // Mail attachment handling runs only when bShowMailOptions is set and the
                // correspondence data has a non-empty "Attachments" table.
                if (bShowMailOptions && oDsCorDet != null && oDsCorDet.Tables.Count > 0 && oDsCorDet.Tables.Contains("Attachments"))
                {
                    if (oDsCorDet.Tables["Attachments"].Rows.Count > 0)
                    {
                        // The security object is created on first use and kept in a field for
                        // later calls.
                        if (oCsecurity == null)
                            oCsecurity = new WSecurity.CSecurity(ref oTools);

                        bSecurity = false;
                        string sMsg = string.Empty;
                        // With a positive genealogy key, add rights on that DOCUMENT node are
                        // checked; with no key, bSecurity is treated as granted.
                        if (iGenoKey > 0)
                        {
                            bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.DOCUMENT, iGenoKey,
                                oTools.LoginName, WSecurity.CSecurity.SecurityAccess.eAdd, ref sMsg);
                        }
                        else
                        {
                            bSecurity = true;
                        }

                        // PROMPT_MAIL_CHOICE from CONFIG_DOC is read into strDigitalSignatures;
                        // only "1" shows the mail-choice prompt.
                        oTools.GetFieldValue("PROMPT_MAIL_CHOICE", "CONFIG_DOC", "", ref strDigitalSignatures, ref sMsg);
                        if (strDigitalSignatures.Trim().Equals("1"))
                        {
                            // The prompt gets bSecurity so it can adjust the choices it offers.
                            frmPromptMailChoice oFrmPromt = new frmPromptMailChoice(ref oTools, bSecurity);
                            oFrmPromt.ShowDialog();
                            iLocalChoice = oFrmPromt.iChoice;
                            if (oFrmPromt.DialogResult == DialogResult.OK)
                            {

                                // Choices 3 and 4 add the mail attachments as separate documents
                                // and return that method's status directly, without going through
                                // ErrHandler.
                                if (iLocalChoice == 3 || iLocalChoice == 4)
                                {
                                    DataSet dsDocInfo = new DataSet();
                                    DocumentTools corTools = new DocumentTools(ref oTools);
                                    // Only one mail can be split into separate documents; more
                                    // than one MailDetails row aborts with a message.
                                    if (oDsCorDet.Tables["MailDetails"].Rows.Count > 1)
                                    {
                                        iRetVal = -1;
                                        throw new Exception("Please select a single mail.");
                                    }
                                    
                                      iRetVal = AddMailAttachmentAsSeperateDocs(oFrmCalledFrom, iGenoKey, iLocalChoice, oDsCorDet, ref dsDocInfo, WBizLogics.CEnum.MultipleDocumentAccessMode.OUTLOOK_CORRESPONDENCE, ref sMsg);
                                    if (dsDocInfo != null && dsDocInfo.Tables.Count > 0 && dsDocInfo.Tables[0].Rows.Count > 0)
                                    {
                                     // The first row that was added without a correspondence id
                                     // (CORR_ID '0', IS_ADDED '1') supplies riDocID, and Mail_ID
                                     // is set to -1.
                                     DataRow[] dr = dsDocInfo.Tables[0].Select("CORR_ID = '0' AND IS_ADDED = '1'");

                                        if (dr.Length > 0)
                                        {
                                            int.TryParse(dr[0]["DOC_ID"].ToString(), out riDocID);
                                            Mail_ID = -1; 
                                        }
                                    }
                                   return iRetVal;
                                }
                                else
                                {
                                    // When the user lacks add rights and picked choice 1 or 2, the
                                    // Attachments table is dropped so that no attachments are
                                    // added.
                                    if (!(bSecurity) && (iLocalChoice == 2 || iLocalChoice == 1))
                                    {
                                        // The relation and constraints must be removed first,
                                        // because DataTableCollection.Remove throws for a table
                                        // that is still part of a relation or constraint.
                                        if (oDsCorDet.Relations.Count > 0 && oDsCorDet.Relations.Contains("Relation_Attachments")) oDsCorDet.Relations.Remove("Relation_Attachments");
                                        // The loop runs backwards so that each removal leaves the
                                        // remaining indexes valid.
                                        for (int k = oDsCorDet.Tables["Attachments"].Constraints.Count - 1; k >= 0; k--)
                                        {
                                            oDsCorDet.Tables["Attachments"].Constraints.Remove(oDsCorDet.Tables["Attachments"].Constraints[k]);
                                        }

                                        oDsCorDet.Tables.Remove("Attachments");
                                    }
                                }

                            }
                            else
                            {
                                // Cancelling the prompt becomes an exception, so rsErr holds the
                                // message and Add returns -1.
                                iRetVal = -1;
                                throw new Exception("Operation cancelled by user.");                               
                            }
                        }
                        else
                        {
                            // Without the prompt, attachments are stripped only when add rights
                            // are missing.
                            if (!(bSecurity))
                            {
                                if (oDsCorDet.Relations.Count > 0 && oDsCorDet.Relations.Contains("Relation_Attachments")) oDsCorDet.Relations.Remove("Relation_Attachments");
                                for (int k = oDsCorDet.Tables["Attachments"].Constraints.Count - 1; k >= 0; k--)
                                {
                                    oDsCorDet.Tables["Attachments"].Constraints.Remove(oDsCorDet.Tables["Attachments"].Constraints[k]);
                                }

                                oDsCorDet.Tables.Remove("Attachments");
                            }
                        }
                    }
                }


                // Reads CORR_SOURCE for the genealogy node from DP_LEVEL_DOC.
                string sFieldName = "CORR_SOURCE";
                string sTable = "DP_LEVEL_DOC";
                string sWhere = "GENO_KEY="+iGenoKey;
                int iFieldKey = 0;
                Nucleus.Enumerators.ReturnCodes eRetCode = Nucleus.Enumerators.ReturnCodes.SQLNoRecordFound;
                // iFieldKey stays 0 when no record exists, which selects the add-document form
                // below.
                eRetCode = oTools.GetFieldValue(sFieldName, sTable, sWhere, ref iFieldKey, ref rsErr);
                // A positive source opens the new-correspondence UI, using the iFolderID field and
                // the optional file list. This branch sets none of the ref outputs.
                if (iFieldKey > 0)
                {
                    oTools.oIShowObj.ShowNewCorrespondence(iFolderID,iGenoKey,1, true, viOrderID, sOrderNo, true, 1,  scFileList);
                    
                }
                else
                {
                    using (frmAddDocument frmAddNew = new frmAddDocument(ref oTools))
                    {

                        // The form receives the order, the mail grouping values, the
                        // correspondence data and the chosen drag-drop option.
                        frmAddNew.OrderID = viOrderID;
                        frmAddNew.OrderNo = sOrderNo;
                        frmAddNew.CalledForCorrespondence = IsCorrespondence?1:0;
                        frmAddNew.CalledForOrder = 1;
                        frmAddNew.oDsCorrespondence = oDsCorDet;
                        frmAddNew.iParentCorMailId = iParentCorMailId;
                        frmAddNew.iGroupCorMailId = iGroupCorMailId;
                        frmAddNew.sGroupCaption = sGroupCaption;
                        frmAddNew.DocumentNumber = sDocNo;
                        frmAddNew.MailDirection = iMailDirection;
                        frmAddNew.DocGenKey = iGenoKey;
                        frmAddNew.ParentDocId = iParentDoc_id;
                        frmAddNew.BringToFront();
                        // Holds the prompt's choice, or the default 2 when no prompt was shown.
                        frmAddNew.DragDropOption = iLocalChoice;
                        frmAddNew.LinkCorrespodence = iAddCorrespondence;
                        frmAddNew.ShowDialog();
                        frmAddNew.Activate();
                        frmAddNew.Focus();
                        // After the modal form closes, the document id, mail id, workflow flag,
                        // correspondence DataSet and group caption are copied back to the caller,
                        // replacing the references passed in.
                        riDocID = frmAddNew.DocumentID;
                        Mail_ID = frmAddNew.MailID;
                        riWorkflowStarted = frmAddNew.WorkflowStarted;
                        oDsCorDet = frmAddNew.oDsCorrespondence;
                        sGroupCaption = frmAddNew.sGroupCaption;
                        frmAddNew.Dispose();
                    }
                }
            }
            catch (Exception exp)
            {
                rsErr = exp.Message;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                goto ErrHandler;
            }
            // Reached only when no step threw or jumped to ErrHandler.
            iRetVal = 1;

        ErrHandler:
            oTools.Msg();
            Cursor.Current = Cursors.Default;
            return iRetVal;

        }

        
    }
}
