/*
 * Lets a user attach a scanned file to a document and approve it, and drives the two association
 * trees on the document-details form. The attach-and-approve handler first checks that the
 * document is released and that the user has three rights. It then sends a scan request, and
 * Attach stores the chosen file and marks the request attached. GetApproved revises the document
 * with that file and marks the request approved. Focusing a type node in xtlAD loads that type's
 * rows into xtlRD through FillAssoDocDetails, with the field iFocusedAssoType remembering the
 * loaded type and -2 meaning none yet. Menu handlers set iSelectedTree (1 from the xtlAD side, 0
 * from the xtlRD region) before calling shared reference helpers.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Shared;
using static Shared.NucleusEnumerators;
using static Shared.NucleusEnumerators.Document;
using Nucleus_GateWay;
using Lassalle.Flow;
using Workflow;
using WMsg;
using System.IO;
using DevExpress.XtraGrid.Columns;
using WSecurity;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using System.Globalization;
using System.Text; 
#endregion
namespace Document
{
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs the whole attach-and-approve chain in a fixed order: status check, three permission
        /// checks, scan request, Attach, then GetApproved. The success message appears only when
        /// both Attach and GetApproved return 1. Those two methods show their own warnings, so a
        /// failure inside them ends here silently. Exceptions thrown in this method, including the
        /// permission denials, are shown and logged by the catch below.
        /// </summary>
        private void nbiAttachAndApprove_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
          
            int iReturn = -1;
            string strErrMsg = "";
            int iScanReqId = 0;
            int iFile_Id = -1;
            int iDocStatus = -1;
            try
            {
                // TryParse writes 0 when DOC_STATUS is empty or not a number, so such a value is
                // rejected the same way as a real 0. A missing first row throws instead and lands
                // in the catch.
                int.TryParse(oDocDetails.Tables[0].Rows[0]["DOC_STATUS"].ToString(), out iDocStatus);
                if (iDocStatus == 0)
                {
                    throw new Exception("Document should be in released status");
                }
               
                // The security object is created once and kept in the field, so later clicks reuse
                // it.
                if (oCsecurity == null) oCsecurity = new CSecurity(ref oTools);
                bSecurity = false;
                // The rights are checked in the order Checkin, Scan, Attach. The first one denied
                // throws with the text returned in strErrMsg, and the remaining checks do not run.
                bSecurity = oCsecurity.SM_CheckSecurity(Nucleus_Objects.Document, iDocID, oTools.LoginName, CSecurity.SecurityAccess.Checkin, ref strErrMsg);
                if (bSecurity == false)
                {
                    throw new Exception(strErrMsg);
                }
                bSecurity = false;
                bSecurity = oCsecurity.SM_CheckSecurity(Nucleus_Objects.Document, iDocID, oTools.LoginName, CSecurity.SecurityAccess.Scan, ref strErrMsg);
                if (bSecurity == false)
                {
                    throw new Exception(strErrMsg);
                }
                bSecurity = false;
                bSecurity = oCsecurity.SM_CheckSecurity(Nucleus_Objects.Document, iDocID, oTools.LoginName, CSecurity.SecurityAccess.Attach, ref strErrMsg);
                if (bSecurity == false)
                {
                    throw new Exception(strErrMsg);
                }
                ScanManager score = new ScanManager(ref oTools);
                // Only a return of 1 continues. iScanReqId, filled through ref, is the REQUEST_ID
                // that both Attach and GetApproved read and update in SCAN_MANAGER.
                iReturn = score.SendScanRequest(iDocID, iDocRevNo, ref iScanReqId, ref strErrMsg);
                
                if (iReturn != 1)
                {
                    // With an empty message the handler returns without telling the user anything.
                    if (strErrMsg.Length > 0) MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // iFile_Id is filled by Attach through ref, and GetApproved needs it to revise the
                // document with the stored file.
                if (Attach(iScanReqId, ref iFile_Id) == 1)
                {
                    if (GetApproved(iScanReqId, iFile_Id) == 1)
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_5628"), 711013, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    // The empty inner catch keeps a logging failure from escaping the event
                    // handler.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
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
        /// Returns 1 only when the closing SCAN_MANAGER UPDATE succeeds, and -1 for every earlier
        /// stop: a failed read, status 3 or 4, a cancelled dialog, or a duplicate linkable file
        /// name. It also returns -1 for any exception raised before the UPDATE. The file is stored
        /// through FileManager before the UPDATE runs, and its id reaches the caller through
        /// iFile_Id.
        /// </summary>
        private int Attach(int iScanReqtId,ref int iFile_Id)
        {
            int iR = -1;
            int iReturn = -1;
            string strErrMsg = "";
            string sReScan = "";
            string sharedDir = "";
            string file = "";
            // The single-slot array is reused, first for the status SELECT and later for the
            // UPDATE.
            string[] sqlCmds = new string[1];
            string[] htSQLSParameters_Names = new string[1];
            DataSet dsScanManager=new DataSet();

            cDocument document = new cDocument(ref oTools);
            DocumentTools docTools = new DocumentTools(ref oTools);
            try
            {


                // The query keeps the same "*, " prefix used by every GetData query in this file.
                sqlCmds[0] = "*, Select SCAN_STATUS From SCAN_MANAGER WHERE REQUEST_ID=  " + iScanReqtId.ToString();
                iR = oTools.GetData(oTools.Native, sqlCmds, ref dsScanManager, ref strErrMsg);
                if (iR != 1)
                {
                    MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iReturn;
                }
                // Convert.ToInt32 throws on an empty or null status, and a missing row throws as
                // well. Either case reaches the catch, which shows it and returns -1.
                if (Convert.ToInt32 (dsScanManager.Tables[0].Rows[0]["SCAN_STATUS"].ToString ()) == 3)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_7745"), 711013, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iReturn;
                }
                if (Convert.ToInt32(dsScanManager.Tables[0].Rows[0]["SCAN_STATUS"].ToString()) == 4)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_7747"), 711014, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iReturn;
                }

                // Only one existing file may be picked. Cancelling returns -1 with no message.
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.RestoreDirectory = true;
                openFileDialog.DefaultExt = "*";
                openFileDialog.CheckFileExists = true;
                openFileDialog.CheckPathExists = true;
                openFileDialog.Multiselect = false;
                if (openFileDialog.ShowDialog(this) == DialogResult.Cancel)
                {
                    return iReturn;
                }

               

                // Only the name part is compared against ORIGINAL_F_NAME. For example, picking
                // C:\a\plan.pdf checks "plan.pdf", whatever folder it came from.
                file = Path.GetFileName(openFileDialog.FileName);

                string[] strSqlFileName = null;

                strSqlFileName = new string[1];
                // A fresh DataSet keeps the SCAN_STATUS table from being mixed with the count
                // result.
                dsScanManager = null;
                dsScanManager = new DataSet();

                // Counts stored files with the same name whose FILE_TYPE matches an extension
                // marked ALLOW_LINKING = '1' in DOC_LINK_TYPES. The name goes through
                // oTools.CompileSQL before it is placed in the N'' literal.
                strSqlFileName[0] = " *, SELECT COUNT(1) AS ICOUNT FROM FILE_INDEX FI INNER JOIN DOC_LINK_TYPES DLT ON FI.FILE_TYPE = DLT.EXTENSION WHERE  FI.ORIGINAL_F_NAME =  N'" + oTools.CompileSQL(file) + "' AND DLT.ALLOW_LINKING = '1'";
                // Here any result below 1 counts as failure, while the other GetData calls test
                // for exactly 1.
                if (oTools.GetData(oTools.Native, strSqlFileName, ref dsScanManager, ref strErrMsg) < 1)
                {
                    MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iReturn;
                }
                // A single match, where ICOUNT is 1, is enough to refuse the file.
                if (Convert.ToInt32(dsScanManager.Tables[0].Rows[0]["ICOUNT"].ToString()) > 0)
                {
                    strErrMsg = "Automatic file linking is enabled for the selected file type and for these kinds of files 'FILE NAME' needs to be unique.  A same file name already exists in WRENCH";
                    MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iReturn;
                }
                
                FileManager.FileManager fileMgr = new FileManager.FileManager(ref oTools);

                // Save writes the new file id into iFile_Id, which is also the caller's variable.
                // A result below 1 throws with Save's message.
                if (fileMgr.Save(ref iFile_Id, openFileDialog.FileName, ref strErrMsg, false, DocumentType.All) < 1) throw new Exception(strErrMsg);
                iR = oTools.GetDate(ref sReScan, ref strErrMsg);
                if (iR != 1)
                {
                    throw new Exception(strErrMsg);
                }
                // The en-US culture fixes the layout as a four-digit year, an English three-letter
                // month, the day, and 24-hour time, regardless of the user's regional settings.
                sReScan = System.DateTime.Now.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                // Moves the request to the Attached status and records the stored FILE_ID, the
                // current login and the timestamp, for this REQUEST_ID only.
                sqlCmds[0] = "UPDATE SCAN_MANAGER  " +
                             "SET    SCAN_STATUS  =  " + ((int)Release12.eScanStatus.Attached).ToString() + ", " +
                                     "FILE_ID =  " + iFile_Id.ToString() + ", " +
                                     "RE_SCAN_BY =  N'" + oTools.CompileSQL(oTools.LoginName) + "', " +
                                     "RE_SCAN_ON =  N'" + sReScan + "' " +
                             "WHERE  REQUEST_ID=  " + iScanReqtId.ToString() + "";
                // This ExecuteSQL result becomes the method's return value, and only 1 lets the
                // caller go on to GetApproved.
                iReturn = oTools.ExecuteSQL(oTools.Native, sqlCmds, ref htSQLSParameters_Names, ref strErrMsg);
                if (iReturn != 1)
                {
                    MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iReturn;
                }
            }
            catch (Exception ex)
            {
                // iReturn is still -1 here for any exception raised before the UPDATE, so the
                // caller skips approval.
                strErrMsg = ex.Message;
                MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
            }
            finally
            {

            }
            return iReturn;
        }

        /// <summary>
        /// Revises the document with the attached file first, and only then marks the scan request
        /// Approved. If UpdateDocument fails, the request keeps the status Attach gave it. Returns
        /// the UPDATE's ExecuteSQL result, or -1 on any earlier stop or exception.
        /// </summary>
        private int GetApproved(int iScanReqId, int iFile_Id)
        {
            int iR = -1;
            int iReturn = -1;
            string strErrMsg = "";
            string sResponse = "";
            string[] htSQLSParameters_Names = null;
            string[] sqlCmds = new string[1];

            
            DataSet oDS;
            DataSet dsInput = new DataSet();
            StringBuilder strContent;
            DataSet oRes = new DataSet();
            cDocument document = new cDocument(ref oTools);
           
            try
            {
                iR = oTools.GetDate(ref sResponse, ref strErrMsg);
                if (iR != 1)
                {
                    MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return iReturn;
                }
                // Uses the same fixed en-US timestamp layout as Attach, so RE_SCAN_ON and
                // APPROVED_ON are stored in one format.
                sResponse = System.DateTime.Now.ToString("yyyy/MMM/dd HH:mm", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));

                // Only the Failed code stops here; any other return code goes on with whatever
                // schema oRes now holds.
                if (document.GetSchemaUpdateDocument(ref oRes, ref strErrMsg) == (ReturnCode_Nucleus)ReturnCode.Failed)
                {
                    MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return iReturn;
                }
                // Without an INPUT_MAIN table there is nothing to fill, so the method stops with a
                // message. The _FILE_ID_ column is added untyped when the schema lacks it.
                if (oRes != null && oRes.Tables.Contains("INPUT_MAIN"))
                {
                    if (!oRes.Tables["INPUT_MAIN"].Columns.Contains("_FILE_ID_")) oRes.Tables["INPUT_MAIN"].Columns.Add("_FILE_ID_");
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1535"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return iReturn;
                }
                // One input row asks for the Revise action on this document, carrying the file id
                // stored by Attach.
                DataRow newRow = oRes.Tables["INPUT_MAIN"].NewRow();
                newRow["PROCESS_ID"] =(int)DocumentVersionAction.Revise;
                newRow["IDOC_ID"] = iDocID;
                newRow["_FILE_ID_"] = iFile_Id;
                oRes.Tables["INPUT_MAIN"].Rows.Add(newRow);

                 // The approval UPDATE is built now but executed only after UpdateDocument
                 // succeeds.
                 strContent = new StringBuilder();
                strContent.Append("UPDATE SCAN_MANAGER  " +
                             "SET    SCAN_STATUS  =  " + ((int)Release12.eScanStatus.Approved).ToString() + ", ");
                strContent.Append("APPROVED_BY =  N'" + oTools.CompileSQL(oTools.LoginName) + "', ");
                strContent.Append("APPROVED_ON =  N'" + sResponse + "' ");
                strContent.Append("WHERE  REQUEST_ID = " + iScanReqId.ToString() + "");

                if (document.UpdateDocument(ref oRes, ref strErrMsg) == (ReturnCode_Nucleus)ReturnCode.Failed)
                {
                    MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iReturn;
                }

                sqlCmds[0] = strContent.ToString();
                htSQLSParameters_Names = new string[1];
                // Its result is what the caller tests before showing the success message.
                iReturn = oTools.ExecuteSQL(oTools.Native, sqlCmds, ref htSQLSParameters_Names, ref strErrMsg);
                if (iReturn != 1)
                {
                    MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return iReturn;
                }
            }
            catch (Exception ex)
            {
                strErrMsg = ex.Message;
                MessageBox.Show(strErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
            }
            return iReturn;
        }

        /// <summary>
        /// Reacts to focus in the association-type tree: column 2 of the node holds the type code,
        /// and column 1 of child nodes holds a document id. When the type is the one already
        /// loaded, xtlRD is not reloaded; the matching REF_IDOC_ID row is just focused. A different
        /// type, or the first focus while iFocusedAssoType is -2, records the type, reloads xtlRD
        /// and then focuses the row. Any exception is swallowed, so a bad node leaves the UI as it
        /// was.
        /// </summary>
        private void xtlAD_AfterFocusNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {

            int iNodeCode=0,iFileId = -1;
            
            try
            {
                if (xtlAD.Selection.Count > 0)
                {
                    int iSelectedRow = oTools.ConvertToInt(e.Node[2].ToString());
                    VisibleButtons(iSelectedRow);
                    // Reference documents get the reference context menu and the all-revisions
                    // checkbox. Every other type gets cmnuAD, with the checkbox hidden.
                    if (iSelectedRow == (int)eAttachmentType.REFERENCE_DOCUMENTS)
                    {
                        chkAllRevisions.Visible = true;
                        xtlAD.ContextMenuStrip = cmnuReferenceMenu;
                        tsAssociationTypes.Enabled = true;
                    }
                    else
                    {
                        chkAllRevisions.Visible = false;
                        xtlAD.ContextMenuStrip = cmnuAD;
                        tsAssociationTypes.Enabled = true;
                    }
                    // The comments checkbox is shown only for the client-comment type. For any
                    // other type, the cached setting is read once while bChecked is set, because
                    // GetCachedOperation clears it.
                    if (iSelectedRow == (int)eAttachmentType.ASSOCIATED_CLIENT_COMMENT)
                    {
                        chkComments.Visible = true;
                    }
                    else
                    {
                        string sErr = string.Empty;
                        chkComments.Visible = false;
                        if(bChecked) GetCachedOperation(ref sErr);
                    }

                    // Only child nodes carry a document id. Root type nodes leave iNodeCode at 0,
                    // so nothing in xtlRD gets focused for them.
                    if (xtlAD.FocusedNode.Level > 0)
                    {
                        iNodeCode = oTools.ConvertToInt(e.Node[1].ToString());
                        iFileId = oTools.ConvertToInt(e.Node[7].ToString());
                    }

                    if (iFocusedAssoType == -2) iFocusedAssoType = iSelectedRow;
                    else
                    {
                        if (iFocusedAssoType == iSelectedRow)
                        {
                            // Example: after focusing the reference-type node, focusing one of its
                            // children with id 42 keeps the loaded data and selects the xtlRD row
                            // whose REF_IDOC_ID is 42, if there is one.
                            if (iNodeCode > 0)
                            {
                                 TreeListNode treeNode = null;
                                iNodeCode = oTools.ConvertToInt(e.Node[1].ToString());
                                    // FindNodeByFieldValue returns the first xtlRD node whose
                                    // REF_IDOC_ID equals the id, or null when none does.
                                    treeNode = xtlRD.FindNodeByFieldValue("REF_IDOC_ID", iNodeCode);
                                if (treeNode != null)
                                {
                                    // The old selection is cleared first so that only the matched
                                    // row stays selected. MakeNodeVisible scrolls to it before it
                                    // takes focus.
                                    xtlRD.Selection.Clear();
                                    xtlRD.MakeNodeVisible(treeNode);
                                    xtlRD.FocusedNode = treeNode;
                                    treeNode.Selected = true;
                                }
                            }
                            // Returning here skips FillAssoDocDetails, since the same type's data
                            // is already bound.
                            return;
                        }
                        else iFocusedAssoType = iSelectedRow;
                    }
                    // Reloading happens before the row lookup below, so the search runs on the new
                    // data.
                    FillAssoDocDetails();
                    if (iNodeCode > 0)
                    {
                         TreeListNode treeNode = null;
                        iNodeCode = oTools.ConvertToInt(e.Node[1].ToString());
                            treeNode = xtlRD.FindNodeByFieldValue("REF_IDOC_ID", iNodeCode);
                        if (treeNode != null)
                        {
                            xtlRD.Selection.Clear();
                            xtlRD.MakeNodeVisible(treeNode);
                            xtlRD.FocusedNode = treeNode;
                            treeNode.Selected = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the first row of the cached settings and, when CACHE_VALUE is "Yes", checks
        /// chkComments and shows the associated documents. bChecked is cleared first, so
        /// xtlAD_AfterFocusNode does not call this again until something sets it. The
        /// CheckedChanged handler is subscribed only after Checked is set, so setting it here does
        /// not run that handler through this subscription.
        /// </summary>
        private void GetCachedOperation(ref string sErr)
        {
            
            bChecked = false;
            string[] sOperations = new string[1];
            DataSet oDataSet = new DataSet();
            int iRetCode = -1;
            cUtilities _utilities = new cUtilities(ref oTools);
            ReturnCode_Nucleus _retCode = (ReturnCode_Nucleus)(-1);
            int iNo = -1;
            int iPageNumber = -1;
            string strSortingValues = string.Empty;
            string sCacheName = string.Empty;
            try
            {
                iNo = 0;
                iPageNumber = 100;

                _retCode = _utilities.GetCacheDetails(ref oDataSet, iPageNumber, iNo, strSortingValues, ref sErr);
                if (_retCode == (ReturnCode_Nucleus)ReturnCode.Success)
                {
                    if (oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count > 0)
                    {
                        sCacheName = oDataSet.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
                    }
                }
                // The comparison is exact and case-sensitive. An empty or failed result leaves
                // sCacheName empty and takes the else branch.
                if (sCacheName == "Yes")
                {
                    chkComments.Checked = true;
                    ShowAssociatedDocuments();
                    chkComments.CheckedChanged += new System.EventHandler(chkComments_CheckedChanged);
                }
                else chkComments.CheckedChanged += new System.EventHandler(chkComments_CheckedChanged);
                

                
            }

            catch (Exception ex)
            {
                // Errors are shown with an information icon and never rethrown.
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
               
            }
            finally
            {
                
                sOperations = null;
                oDataSet = null;
            }
        }

        /// <summary>
        /// Loads the associations for the current type and revision into xtlRD. Type codes map to
        /// tables: ASSOCIATED_CLIENT_COMMENT to ASSO_CLIENT_COMMENT, ASSOCIATED_SQUAD_CHECKED to
        /// ASSO_SQUAD_CHECK, and REFERENCE_DOCUMENTS to DOC_REFERENCES. The previous focus is
        /// restored when its node id still exists.
        /// </summary>
        private void FillAssoDocDetails()
        {
            try
            {
                int iR = -1;
                int iIntDocRevNo = 0;
                int iLatestVersion = 0;
                string sErr = string.Empty;
                string tableName = string.Empty;
                string sXtlADKeyColumns = string.Empty;
                List<DocumentProperties> documentInfo = new List<DocumentProperties>();
                cDocument document = new cDocument(ref oTools);
                string sqlError = "";
                string[] sqlCmds = null;
                object[] sRow = new object[iXTLAD_NO_COLUMNS];
                string sKeyCol = string.Empty;
                DataSet dsDocDetails = null;
                // Clearing oDsAssociated, with bFillDocDetails starting true, means
                // GetDocumentDetails runs on every call that gets past the revision lookup.
                oDsAssociated = null;
                DataTable dtCompData = new DataTable();


                bool bFillDocDetails = true;
                TreeListNode svNode = null;
                
                
               
                // The focused xtlRD node is saved so focus can be restored by node Id after
                // rebinding.
                if (xtlRD.Selection.Count > 0)
                {
                    svNode = xtlRD.FocusedNode;
                }

                // With no type recorded yet, the type is taken from the cboATF filter index.
                if (iFocusedAssoType == -2)
                {
                    if (cboATF.SelectedIndex == iADC_Show_ClientComments) iFocusedAssoType = (int)eAttachmentType.ASSOCIATED_CLIENT_COMMENT;
                    else if (cboATF.SelectedIndex == iADC_Show_SquadCheckComments) iFocusedAssoType = (int)eAttachmentType.ASSOCIATED_SQUAD_CHECKED;
                    else if (cboATF.SelectedIndex == iADC_Show_ReferenceDocs) iFocusedAssoType = (int)eAttachmentType.REFERENCE_DOCUMENTS;

                }
               
                    // Any other type, including an unresolved -2, clears both detail grids and
                    // stops.
                    if (iFocusedAssoType != (int)eAttachmentType.ASSOCIATED_CLIENT_COMMENT && iFocusedAssoType != (int)eAttachmentType.ASSOCIATED_SQUAD_CHECKED &&
                        iFocusedAssoType != (int)eAttachmentType.REFERENCE_DOCUMENTS)
                    {
                        xtlRD.DataSource = null;
                        xtlAttachDocDetails.DataSource = null;
                        return;
                    }

                    sqlCmds = null;
                    sqlCmds = new string[1];
                    // Failure or no DOC_INFO row ends the method silently. If GetData throws,
                    // dsDocDetails stays null, and the next line's exception is swallowed by the
                    // outer catch.
                    sqlCmds[0] = "*, Select INT_REV_NO,VERSION_NO From DOC_INFO Where IDOC_ID = " + iDocID.ToString();
                    try
                    {
                        iR = oTools.GetData(oTools.Native, sqlCmds, ref dsDocDetails, ref sqlError);
                        if (iR != 1)
                        {

                            return;
                        }
                    }
                    catch
                    {
                    }

                    if (dsDocDetails.Tables[0].Rows.Count == 0)
                    {
                        return;
                    }
                    iLatestVersion = Convert.ToInt32(dsDocDetails.Tables[0].Rows[0]["VERSION_NO"].ToString());

                    // The revision comes from the selected xtlDocRev row when that tree has nodes,
                    // otherwise from DOC_INFO. If either read fails, iIntDocRevNo stays 0. The
                    // value is also stored in the field iLatestRevision.
                    if (xtlDocRev.Nodes.Count > 0)
                    {
                        try
                        {
                            iIntDocRevNo = Convert.ToInt32(xtlDocRev.Selection[0]["INT_REV_NO"].ToString());
                            iLatestRevision = iIntDocRevNo;
                        }
                        catch { }
                    }
                    else
                    {
                        try
                        {
                            iIntDocRevNo = Convert.ToInt32(dsDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                            iLatestRevision = iIntDocRevNo;
                        }
                        catch { }

                    }
                    if (iFocusedAssoType == (int)eAttachmentType.ASSOCIATED_CLIENT_COMMENT)
                    {
                        tableName = "ASSO_CLIENT_COMMENT";
                       
                    }
                    if (iFocusedAssoType == (int)eAttachmentType.ASSOCIATED_SQUAD_CHECKED)
                    {
                        tableName = "ASSO_SQUAD_CHECK";
                    
                    }
                    if (iFocusedAssoType == (int)eAttachmentType.REFERENCE_DOCUMENTS)
                    {
                        tableName = "DOC_REFERENCES";

                    }
                    
                    if (oDsAssociated != null && oDsAssociated.Tables.Count > 0)
                    {
                            if (!oDsAssociated.Tables.Contains(tableName)) 
                                bFillDocDetails = true;
                    }
                    else bFillDocDetails = true;
                    if (bFillDocDetails)
                    {
                        
                        // Both property groups are requested in one call. The branches below read
                        // ASSO_CLIENT_COMMENT, ASSO_SQUAD_CHECK or DOC_REFERENCES from the same
                        // oDsAssociated.
                        documentInfo.Add(DocumentProperties.ASSOCIATED);
                        documentInfo.Add(DocumentProperties.REFERENCE);
                        

                        // A failure throws into the swallowing catch, so xtlRD keeps whatever data
                        // source it had.
                        if (document.GetDocumentDetails(iDocID, iIntDocRevNo, documentInfo, ref oDsAssociated, ref sErr) != (ReturnCode_Nucleus)ReturnCode.Success)
                        {
                            throw new Exception(sErr);
                        }
                        iR = 1;
                    }
                    xtlRD.RootValue = null;
                    if (iFocusedAssoType == (int)eAttachmentType.REFERENCE_DOCUMENTS)
                    {

                        string[] query = new string[1];
                        int iShowLatestVer = 0;
                        DataSet displayRecords = new DataSet();
                        // A null setting counts as 0, and 0 shows the referenced revision's
                        // version. Any other value switches the version, file-name columns and
                        // icons to the latest version. For that, it copies LATEST_ORIGINAL_F_NAME
                        // and LATEST_FILE_ICONS over ORIGINAL_F_NAME and FILE_ICONS in every row.
                        query[0] = "*,select isnull(SHOW_REF_DOC_LATEST_VER,0) SHOW_REF_DOC_LATEST_VER from CONFIG_DOC";
                        // Only a GetData result of -1 is treated as an error here.
                        if (oTools.GetData(oTools.Native, query, ref displayRecords, ref sErr) == -1) { throw new Exception(sErr); }
                        if (displayRecords != null && displayRecords.Tables.Count > 0 && displayRecords.Tables[0].Rows.Count > 0)
                        {
                            int.TryParse(displayRecords.Tables[0].Rows[0]["SHOW_REF_DOC_LATEST_VER"].ToString(), out iShowLatestVer);
                        }


                        if (iShowLatestVer == 0)
                        {
                            tlcVersionNumber.FieldName = "REF_VERSION_NO";
                        }
                        else
                        {
                            tlcVersionNumber.FieldName = "VERSION_NO";
                            tlcFileName.FieldName = "LATEST_ORIGINAL_F_NAME";
                            tlcFN.FieldName = "LATEST_ORIGINAL_F_NAME";
                            if (oDsAssociated != null && oDsAssociated.Tables["DOC_REFERENCES"].Rows.Count > 0)
                            {
                                for (int i = 0; i < oDsAssociated.Tables["DOC_REFERENCES"].Rows.Count; i++)
                                {
                                    oDsAssociated.Tables["DOC_REFERENCES"].Rows[i]["ORIGINAL_F_NAME"] = oDsAssociated.Tables["DOC_REFERENCES"].Rows[i]["LATEST_ORIGINAL_F_NAME"];
                                    oDsAssociated.Tables["DOC_REFERENCES"].Rows[i]["FILE_ICONS"] = oDsAssociated.Tables["DOC_REFERENCES"].Rows[i]["LATEST_FILE_ICONS"];
                                }

                            }
                        }
                        // ShowRefDocDetails receives a copy made before any row filter or
                        // de-duplication, so nothing it does changes the table bound below.
                        ShowRefDocDetails(oDsAssociated.Tables["DOC_REFERENCES"].Copy());
                        if (chkAllRevisions.CheckState == CheckState.Checked)
                        {
                            oDsAssociated.Tables["DOC_REFERENCES"].DefaultView.RowFilter = null;
                            DataSet dsCopyDR = oDsAssociated.Copy();
                            DataRow[] drCopyDR = null;
                            int iCopyIN = 0;
                            
                            // Rows that match on all six key fields collapse to one. iCopyIN
                            // advances only when the copy's row is kept, so it stays on the row
                            // matching the current source row.
                            // When every row is removed, the original table is shown instead.
                            foreach (DataRow dr in oDsAssociated.Tables["DOC_REFERENCES"].Rows)
                            {
                                drCopyDR = null;
                                if (dsCopyDR.Tables["DOC_REFERENCES"].Rows.Count > 0)
                                {
                                    // Each source row is matched against the copy by the six key
                                    // values. A count above 1 means that row still has a duplicate
                                    // in the copy, so the copy's row at iCopyIN is removed.
                                    // Example: for source rows A, A2, B, where A and A2 match, A
                                    // removes copy row 0 and leaves A2 and B. A2 then finds 1
                                    // match, and iCopyIN becomes 1. B finds 1, and iCopyIN becomes
                                    // 2. The last of each duplicate group is the one kept.
                                    drCopyDR = dsCopyDR.Tables["DOC_REFERENCES"].Select("IDOC_ID =" + dr["IDOC_ID"]?.ToString() + " AND REF_IDOC_ID =" + dr["REF_IDOC_ID"]?.ToString() + " AND REF_INT_REV_NO =" + dr["REF_INT_REV_NO"]?.ToString() + " AND SHEET_NO =" + dr["SHEET_NO"]?.ToString() + " AND VERSION_NO =" + dr["VERSION_NO"]?.ToString() + " AND  FILE_ID =" + dr["FILE_ID"]?.ToString() + "  ");
                                    if (drCopyDR.Length > 1) { dsCopyDR.Tables["DOC_REFERENCES"].Rows.RemoveAt(iCopyIN); continue; }
                                }
                                iCopyIN++;
                            }
                            if (dsCopyDR != null && dsCopyDR.Tables.Count > 0 && dsCopyDR.Tables["DOC_REFERENCES"].Rows.Count > 0)
                            {
                                xtlRD.DataSource = dsCopyDR.Tables["DOC_REFERENCES"];
                            }
                            else
                            {
                                xtlRD.DataSource = oDsAssociated.Tables["DOC_REFERENCES"];
                            }
                        }
                        else
                        {
                            // Without the all-revisions check, only rows of the chosen revision
                            // are shown. For example, revision 3 gives the filter
                            // DOC_INT_REV_NO=3, and the filtered DefaultView is bound rather than
                            // the table.
                            oDsAssociated.Tables["DOC_REFERENCES"].DefaultView.RowFilter = "DOC_INT_REV_NO=" + iIntDocRevNo.ToString();
                            xtlRD.DataSource = oDsAssociated.Tables["DOC_REFERENCES"].DefaultView;
                        }
                        
                    }


                    // The comment types reuse xtlRD's columns. A copy of the type's table gets
                    // whichever bound columns it lacks, and they are filled from that table's own
                    // columns.
                    if (iFocusedAssoType == (int)eAttachmentType.ASSOCIATED_CLIENT_COMMENT || iFocusedAssoType == (int)eAttachmentType.ASSOCIATED_SQUAD_CHECKED)
                    {
                        // Copy keeps these edits out of oDsAssociated. A missing table makes
                        // Tables[tableName] null, and Copy then throws into the swallowing catch.
                        dtCompData = oDsAssociated.Tables[tableName].Copy();
                        
                        if (dtCompData != null)
                        {
                            if (!dtCompData.Columns.Contains("REF_IDOC_ID"))
                            {
                                dtCompData.Columns.Add("REF_IDOC_ID", typeof(int));
                            }
                            if (!dtCompData.Columns.Contains("FILE_ICONS"))
                            {
                                dtCompData.Columns.Add("FILE_ICONS", typeof(string));
                            }
                        
                            if (!dtCompData.Columns.Contains("DOC_DESCRIPTION"))
                            {
                                dtCompData.Columns.Add("DOC_DESCRIPTION", typeof(string));
                            }
                            if (!dtCompData.Columns.Contains("DOC_REV_NO_VALUE"))
                            {
                                dtCompData.Columns.Add("DOC_REV_NO_VALUE", typeof(string));
                            }

                            if (!dtCompData.Columns.Contains("DOC_USER_REV_NO_VALUE"))
                            {
                                dtCompData.Columns.Add("DOC_USER_REV_NO_VALUE", typeof(string));
                            }
                            if (!dtCompData.Columns.Contains("REF_INT_REV_NO"))
                            {
                                dtCompData.Columns.Add("REF_INT_REV_NO", typeof(int));
                            }
                           

                            int ssCount = 0;
                            for (int i = 0; i < dtCompData.Rows.Count; i++)
                            {
                                ssCount = 0;
                                // A row with IS_CHECKEDOUT equal to 1 gets the ".CHECKOUTICON"
                                // key, and any other value takes its FILE_TYPE as the icon key.
                                ssCount = oTools.ConvertToInt(dtCompData.Rows[i]["IS_CHECKEDOUT"].ToString());
                                if (ssCount == 1)
                                    dtCompData.Rows[i]["FILE_ICONS"] = ".CHECKOUTICON";
                                else
                                    dtCompData.Rows[i]["FILE_ICONS"] = dtCompData.Rows[i]["FILE_TYPE"];
                                    // Despite its indentation, this line is not part of the else
                                    // branch and runs for every row.
                                    if (dtCompData.Columns.Contains("DESCRIPTION")) dtCompData.Rows[i]["DOC_DESCRIPTION"] = dtCompData.Rows[i]["DESCRIPTION"];
                                // This gives these rows the REF_IDOC_ID that xtlAD_AfterFocusNode
                                // searches xtlRD by.
                                if (dtCompData.Columns.Contains("DOC_ID_ASSO")) dtCompData.Rows[i]["REF_IDOC_ID"] = dtCompData.Rows[i]["DOC_ID_ASSO"];
                                if (dtCompData.Columns.Contains("INT_REV_NO")) dtCompData.Rows[i]["REF_INT_REV_NO"] = dtCompData.Rows[i]["INT_REV_NO"];
                                if (dtCompData.Columns.Contains("LINK_OBJECT_USER_REV_NO_VALUE")) dtCompData.Rows[i]["DOC_USER_REV_NO_VALUE"] = dtCompData.Rows[i]["LINK_OBJECT_USER_REV_NO_VALUE"];
                            }
                            // AcceptChanges marks the filled rows as unchanged before binding.
                            dtCompData.AcceptChanges();
                        }
                       
                        xtlRD.DataSource = dtCompData;
                        
                    }

                    // Focus is restored by matching the saved node's Id in the rebuilt tree, not
                    // by any field value. The node is also expanded.
                    if (svNode != null && xtlRD.Nodes.Count > 0)
                    {
                        TreeListNode ssNode = xtlRD.FindNodeByID(svNode.Id); 
                        if (ssNode != null)
                        {
                            xtlRD.Selection.Clear();
                            xtlRD.MakeNodeVisible(ssNode);
                            xtlRD.FocusedNode = ssNode;
                            ssNode.Selected = true;
                            ssNode.ExpandAll();

                        }
                    }
                
               
            }
            catch (Exception)
            {
            }

        }
        private void xtlAD_BeforeFocusNode(object sender, DevExpress.XtraTreeList.BeforeFocusNodeEventArgs e)
        {
        }
        private void tsmRefAddNew_Click(object sender, System.EventArgs e)
        {
            // 1 is the value the xtlAD-side handlers set before calling a shared reference helper;
            // the xtlRD handlers in the region below set 0.
            iSelectedTree = 1;
            AddReferenceAndRefresh(DocumentTools.ReferenceAddType.New, "");
        }

        /// <summary>
        /// Exceptions from the check-in helper are shown and logged here instead of reaching the UI
        /// thread.
        /// </summary>
        private void tsmRefCheckIn_Click(object sender, System.EventArgs e)
        {
            
                try
                {
                    
                    iSelectedTree = 1;
                    RefDocCheckIn();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", "tsbtnsCheckIn_Click", "Document");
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
        /// Same handling as the check-in handler, for check-out.
        /// </summary>
        private void tsmRefCheckOut_Click(object sender, System.EventArgs e)
        {
            
                try
                {

                    iSelectedTree = 1;
                    RefDocCheckOut();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", "tsbtnsCheckIn_Click", "Document");
                    }
                    catch
                    {

                    }
                }
                finally
                {
                }
        }

        private void tsmRefCopyOut_Click(object sender, System.EventArgs e)
        {
            iSelectedTree = 1;
            CopyReferencedDocument();
        }

        private void tsmRefFromWrench_Click(object sender, System.EventArgs e)
        {
            iSelectedTree = 1;
            AddReferenceAndRefresh(DocumentTools.ReferenceAddType.Existing, "");
        }

        /// <summary>
        /// Removal errors are only logged, never shown. The logging call has its own empty catch.
        /// </summary>
        private void tsmRefRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                iSelectedTree = 1;
                RemoveReferenceAndRefresh();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmRemoveRD_Click", this.Name, " Document");
                }
                catch
                {

                }
            }
        }

        private void tsmRefShow_Click(object sender, System.EventArgs e)
        {
            iSelectedTree = 1;
            ShowReferenceDocumentDetails();
        }

        private void tsmRefView_Click(object sender, System.EventArgs e)
        {
            iSelectedTree = 1;
            ViewReferencedDocument();
        }

        private void tsmAddReferDocNew_Click(object sender, System.EventArgs e)
        {
            iSelectedTree = 1;
            AddReferenceAndRefresh(DocumentTools.ReferenceAddType.New, "");
        }

        private void tsmAddReferDocExisting_Click(object sender, System.EventArgs e)
        {
            iSelectedTree = 1;
            AddReferenceAndRefresh(DocumentTools.ReferenceAddType.Existing, "");
        }

        /// <summary>
        /// Removes xtlRD's context menu and clears the attachment-details grid. For squad-checked
        /// rows, identified by DOC_TYPE, it rebuilds that grid through RefreshCorrTree. Exceptions
        /// are swallowed.
        /// </summary>
        private void xtlRD_AfterFocusNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            int iFlag = 0;
            int iRefIDOC= 0;
            DataSet dsAttDetails = new DataSet();
            string sErr = string.Empty;
                try
                {
                    xtlRD.ContextMenuStrip = null;
                    iFlag = oTools.ConvertToInt(e.Node["DOC_TYPE"].ToString());
                    iRefIDOC = oTools.ConvertToInt(e.Node["REF_IDOC_ID"].ToString ());
                    xtlAttachDocDetails.DataSource = null;

                    if (iFlag == (int)eAttachmentType.ASSOCIATED_SQUAD_CHECKED)
                    {
                        RefreshCorrTree();
                    }
                   
                    xtlAttachDocDetails.RefreshDataSource();
                }
                catch (Exception)
                {
                }
        }
        /// <summary>
        /// Opens the document selected in xtlAttachDocDetails at its INT_REV_NO. It first checks
        /// that the document exists, and throws with a message when it does not. All failures are
        /// swallowed here, so nothing is shown to the user. sErr is a form field shared with other
        /// methods.
        /// </summary>
        private void ShowCorrDetails()
        {
            int iIDocid = 0;
            int iIDocRev = 0;
            int iR = 0;
            try
            {
                if (xtlAttachDocDetails.Nodes.Count > 0 && xtlAttachDocDetails.Selection.Count > 0)
                {
                    int.TryParse(xtlAttachDocDetails.Selection[0]["IDOC_ID"].ToString(), out iIDocid);
                    int.TryParse(xtlAttachDocDetails.Selection[0]["INT_REV_NO"].ToString(), out iIDocRev);
                    DocumentTools dTools = new DocumentTools(ref oTools);
                    bool bExists = false;
                    if (dTools.IsDocumentExists(iIDocid, ref bExists,ref sErr) < (int)ReturnCode.Success) throw new Exception(sErr);
                    if (!bExists) throw new Exception(oTools.GetMessage(MsgManager.GetMessage("M_9099"), 708021, true));
                    if (dTools.Show(ref sErr, iIDocid, iIDocRev) < (int)ReturnCode.Success) throw new Exception(sErr);
                }
            }
            catch (Exception)
            {

            }
        }
            #region Reference documents (xtlRD)

        /// <summary>
        /// Each of these xtlRD handlers sets iSelectedTree to 0 before calling the same helper as
        /// its xtlAD counterpart.
        /// </summary>
        private void tsmViewRD_Click(object sender, EventArgs e) { iSelectedTree = 0; ViewReferencedDocument(); }
        private void tsbtnRDView_Click(object sender, EventArgs e) { iSelectedTree = 0; ViewReferencedDocument(); }
        private void tsmShowDetailsRD_Click(object sender, EventArgs e) { iSelectedTree = 0; ShowReferenceDocumentDetails(); }
        private void tsbtnRDShowDetails_Click(object sender, EventArgs e) { iSelectedTree = 0; ShowReferenceDocumentDetails(); }
        private void tsmCopyRD_Click(object sender, EventArgs e) { iSelectedTree = 0; CopyReferencedDocument(); }
        private void tsmAddRD_Click(object sender, EventArgs e) { iSelectedTree = 0; AddReferenceAndRefresh(DocumentTools.ReferenceAddType.Existing, ""); }
        private void tsbtnRDNew_Click(object sender, EventArgs e) { iSelectedTree = 0; AddReferenceAndRefresh(DocumentTools.ReferenceAddType.New, ""); }
        private void tsbtnRDExistingDoc_Click(object sender, EventArgs e) { iSelectedTree = 0; AddReferenceAndRefresh(DocumentTools.ReferenceAddType.Existing, ""); }
        /// <summary>
        /// The toolbar check-out and check-in buttons forward to the context-menu handlers with the
        /// same sender and arguments.
        /// </summary>
        private void tsbtnsCheckOut_Click(object sender, EventArgs e) { tsmCheckOutRef_Click(sender, e); }
        private void tsbtnsCheckIn_Click(object sender, EventArgs e) { tsmCheckInRef_Click(sender, e); }

        private void tsmRemoveRD_Click(object sender, EventArgs e)
        {
            try
            {
                iSelectedTree = 0;
                RemoveReferenceAndRefresh();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "tsmRemoveRD_Click", this.Name, " Document"); }
                catch { }
            }
        }
        private void tsbtnRDRemove_Click(object sender, EventArgs e) { tsmRemoveRD_Click(sender, e); }

        /// <summary>
        /// Removes the reference selected in xtlRD (iSelectedTree 0) or xtlAD (1) and reloads
        /// both trees.
        /// </summary>
        private void RemoveReferenceAndRefresh()
        {
            try
            {
                // IsRefAddOrRemoved stays true while the reference is removed and both trees are
                // reloaded, first xtlAD and then xtlRD. The finally block resets it even when a
                // step throws, and the exception then reaches the caller's logging catch.
                IsRefAddOrRemoved = true;
                RemoveReferencedDocument();
                ShowAttachments();
                FillAssoDocDetails();
            }
            finally
            {
                IsRefAddOrRemoved = false;
            }
        }

        /// <summary>
        /// View, show-details and copy need a selected xtlRD row. Remove, check-out and check-in
        /// also need iCalledForOldRev to be false. Add depends only on that flag. Example: on an
        /// old revision with a row selected, View is enabled while Remove and Add are disabled.
        /// </summary>
        private void cmnuRD_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool bSelected = xtlRD.Nodes.Count > 0 && xtlRD.Selection.Count > 0;
            tsmViewRD.Enabled = tsmShowDetailsRD.Enabled = tsmCopyRD.Enabled = bSelected;
            tsmRemoveRD.Enabled = tsmCheckOutRef.Enabled = tsmCheckInRef.Enabled = bSelected && !iCalledForOldRev;
            tsmAddRD.Enabled = !iCalledForOldRev;
        }

        #endregion
    }
}
