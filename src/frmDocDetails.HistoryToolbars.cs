/*
 * Handles toolbar, menu and tree events on the document details form. These cover opening a
 * consolidated file for commenting and saving those comments back, acting on rows of the version
 * and revision history trees, sending, forwarding and reassigning the document in workflow, and
 * opening old revisions from the revision tree. The commenting flow runs in two steps that share
 * one DOCUMENT_REVIEW_COMMENTING row per login and document. Opening copies the file into a local
 * Comments folder, launches it and records its path. Saving reads that path back, passes the file
 * and the linked comment files to frmConsolidatedComment, then deletes the row. Most other
 * handlers wrap one form method in a try/catch that shows the exception text, and several also
 * write to oTools.ErrorLog inside a nested catch, so a logging failure is swallowed.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using System.IO;
using System.ComponentModel.Design;
using System.Diagnostics;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

using System.Drawing.Printing;
using Workflow;
using System.Xml.Serialization;
using System.Data.Common;
using Shared;


namespace Document
{
    public partial class frmDocDetails : Form
    {
        #region Comm Tool Events

        /// <summary>
        /// Works only with exactly one selected row in xtlAD, whose column 1 is read as the
        /// association id and column 6 as the object type. The saved commenting row is processed
        /// only when one exists for this login and the form's document and the selected row is a
        /// "Consolidated File". In every other case an information message is shown instead.
        /// </summary>
        private void tsmSaveReview_Click(object sender, EventArgs e)
        {
            string strFilePath = string.Empty;
            string[] cwhereString = new string[1];
            DataSet ods = new DataSet();
            int iFileID = 0;
            object[] objRow = new object[11];
            DataSet oDs = new DataSet();
            TreeListNode parentNode = null;
            int intDocID = -1;

            try
            {
                if (xtlAD.Selection.Count == 1)
                {
                    // TryParse leaves intDocID at 0 when column 1 is blank or not numeric, so such
                    // a row ends the handler at the next check instead of throwing.
                    int.TryParse(xtlAD.Selection[0].GetValue(1).ToString(), out intDocID);


                    if (intDocID <= 0)
                        return;



                    // Every read in this file passes its query in a one-element array with a "*,"
                    // prefix, which is the form GetData is called with here.
                    cwhereString[0] = "*,Select DOC_INFO_ASSO.FILE_ID,ORIGINAL_F_NAME FROM DOC_INFO_ASSO INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID=DOC_INFO_ASSO.FILE_ID WHERE doc_id_asso=" + intDocID.ToString();

                    // A read status other than SUCCESS raises ApplicationException with the text
                    // GetData put in sErr, and the outer catch shows it to the user.
                    if (oTools.GetData(oTools.Native, cwhereString, ref ods, ref sErr) != (int)Tools.ApplicationConstants.DB_EXECUTION.SUCCESS)
                        throw new System.ApplicationException(sErr);
                    if ((ods != null && ods.Tables.Count > 0) && ods.Tables[0].Rows.Count > 0)
                    {
                        iFileID = Int32.Parse(ods.Tables[0].Rows[0]["FILE_ID"].ToString());
                    }

                    string strObjectType = xtlAD.Selection[0].GetValue(6).ToString();


                    DataSet ds = new DataSet();

                    // Looks up the path that tsmOpenforReview_Click recorded for the current login
                    // and the form's own document (iDocID), not the id parsed from the selected
                    // row.
                    cwhereString[0] = "*,SELECT LOGIN_NAME, PATH, IDOC_ID, MACHINE_NAME ,VERSION_NO FROM     DOCUMENT_REVIEW_COMMENTING  WHERE   LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND IDOC_ID=" + iDocID.ToString();
                    int iResult = oTools.GetData(oTools.Native, cwhereString, ref ds, ref sErr);
                    // Both conditions must hold: a recorded row and the "Consolidated File" type.
                    // A missing row, or any other type, falls to the message in the else branch.
                    if ((ds != null && ds.Tables.Count > 0) && ds.Tables[0].Rows.Count > 0 && strObjectType == "Consolidated File")
                    {
                        frmConsolidatedComment frm = new frmConsolidatedComment(ref oTools);
                        string sPath = System.IO.Path.Combine(oTools.ApplicationPath, "WRENCH TEMP", "Comments");
                        // The recorded path is taken only while the shared Comments temp folder
                        // under the application path exists. Otherwise strFilePath stays empty,
                        // CommentRejectionServer is skipped, and the row can still be deleted
                        // below.
                        if (System.IO.Directory.Exists(sPath))
                        {
                            strFilePath = ds.Tables[0].Rows[0]["PATH"].ToString();
                        }

                       
                        ds = new DataSet();
                        // Gathers the comment files linked to the form's document at its current
                        // revision (iDocRevNo) and at the document's current version, limited to
                        // ASSOCIATION_TYPE 4. Each row carries a constant ICHK of '1', and this
                        // dataset is what CommentRejectionServer receives.
                        cwhereString[0] = "*,SELECT DIA.DOC_ID_ASSO,FI.ORIGINAL_F_NAME,UPPER(FI.ORIGINAL_F_NAME) AS ORIGINAL_F_NAME_UPPER,DIA.FILE_ID,'1' AS ICHK,DIA.CREATED_BY,DI.REV_NO_VALUE,\r\n                           DIA.DESCRIPTION,DIA.LINK_OBJECT_INT_REV_NO,DIA.LINK_OBJECT_VER_NO FROM DOC_INFO DI INNER JOIN\r\n                             DOC_INFO_ASSO DIA ON DI.IDOC_ID=DIA.LINK_OBJECT_ID AND DIA.LINK_OBJECT_VER_NO =DI.VERSION_NO\r\n                            INNER JOIN FILE_INDEX FI ON DIA.FILE_ID=FI.FILE_ID WHERE \r\n                           DIA.LINK_OBJECT_ID=" + iDocID.ToString() + " AND DIA.LINK_OBJECT_INT_REV_NO=" + iDocRevNo.ToString() + " AND DIA.ASSOCIATION_TYPE=4";

                        iResult = oTools.GetData(oTools.Native, cwhereString, ref ds, ref sErr);

                        if (strFilePath != string.Empty)
                            frm.CommentRejectionServer(strFilePath, ds,iDocID,ref sErr);

                        // sErr is a form field written by the reads above and by
                        // CommentRejectionServer. Any text left in it stops the handler before the
                        // DELETE, so the recorded path remains for the next save attempt.
                        if (sErr != string.Empty)
                        {
                            throw new Exception(sErr);
                        }

                        string[] cwhereString1 = new string[1];
                        // Removing the row means a later save finds nothing and shows the message
                        // until the file is opened for commenting again.
                        cwhereString[0] = "DELETE FROM DOCUMENT_REVIEW_COMMENTING WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) + "' AND IDOC_ID=" + iDocID.ToString();
                        iResult = oTools.ExecuteSQL(oTools.Native, cwhereString, ref cwhereString1, ref sErr);
                    }
                    else
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17259"), oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                  

                    if (oDs != null && oDs.Tables.Count > 0)
                    {
                        if (oDs.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString().Equals(""))
                        {
                            return;
                        }
                        else
                        {
                            parentNode = oNode_Comment;
                            objRow[0] = oDs.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                            objRow[1] = oDs.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString();
                            objRow[2] = oDs.Tables[0].Rows[0]["ASSOCIATION_TYPE"].ToString();
                            objRow[3] = oDs.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                            objRow[5] = oDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                            objRow[6] = oDs.Tables[0].Rows[0]["ASSOC_PURPOSE"].ToString();
                            if (oDs.Tables[0].Columns.Contains("CREATED_ON"))
                                objRow[iXTLAD_LAST_MODIFIED_ON] = Convert.ToDateTime(oDs.Tables[0].Rows[0]["CREATED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                            if (oDs.Tables[0].Columns.Contains("CREATED_BY"))
                                objRow[9] = oDs.Tables[0].Rows[0]["CREATED_BY"].ToString();
                            if (oDs.Tables[0].Columns.Contains("LINK_OBJECT_INT_REV_NO"))
                            {
                                objRow[7] = oDs.Tables[0].Rows[0]["LINK_OBJECT_INT_REV_NO"].ToString();

                            }
                            xtlAD.AppendNode(objRow, parentNode);
                            IsRefAddOrRemoved = true;
                        }
                    }
                    // Reloads the associated documents tree after either branch, as long as no
                    // exception was thrown earlier.
                    ShowAssociatedDocuments();
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether a failed read or an error from the comment server, ends
                // here as an information box and is not logged.
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                      MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Works only with exactly one selected row. It first reads the document's current
        /// VERSION_NO for the commenting row. It then checks that the selected association (column
        /// 1) is a file of DOC_TYPE 35 linked to this document. Next it looks for a DOC_TYPE 36
        /// file created by this login on the document's current revision and version, and if one is
        /// found its id replaces the selected one.
        /// </summary>
        private void tsmOpenforReview_Click(object sender, EventArgs e)
        {
            string strFilePath = string.Empty;
            int iFileID = 0;
            string strComment = string.Empty;
            string strCurrentMachineIP = string.Empty;
            string strCurrentMachineName = string.Empty;
            int iCommentDocId = -1;
            int iBCCommentDocId = -1;

            string[] cwhereString = new string[1];
            DataSet ods = new DataSet();
            DataSet odsVersion = new DataSet();
            int iStatus = -1;
            string sErr = string.Empty;
            int iVersionNo = 0;
            string[] cwhereString1 = new string[1];
            string[] nwhereString = new string[1];


            try
            {
                if (xtlAD.Selection.Count == 1)
                {
                  
                    cwhereString[0] = "*,SELECT VERSION_NO FROM     DOC_INFO  WHERE   IDOC_ID =" + iDocID.ToString();
                    iStatus = oTools.GetData(oTools.Native, cwhereString, ref odsVersion, ref sErr);
                    if ((odsVersion != null && odsVersion.Tables.Count > 0) && odsVersion.Tables[0].Rows.Count > 0)
                    {
                        iVersionNo = oTools.ConvertToInt(odsVersion.Tables[0].Rows[0]["VERSION_NO"].ToString());
                    }
                    int.TryParse(xtlAD.Selection[0].GetValue(2).ToString(), out iCommentDocId);
                    // If column 1 is not numeric, iBCCommentDocId stays -1; the count query then
                    // matches nothing, and the handler stops with message M_17260.
                    int.TryParse(xtlAD.Selection[0].GetValue(1).ToString(), out iBCCommentDocId);

                    string sObjType = Convert.ToString(xtlAD.Selection[0].GetValue(6));

                   

                    // A COUNT query returns one row even when nothing matches, so CNT = 0 is the
                    // normal rejection path. The else branch covers a read that gives back no rows
                    // at all.
                    cwhereString[0] = "*,SELECT\t" +
                                           "count(DOC_ID_ASSO) CNT " +
                                    "FROM DOC_INFO_ASSO DIA " +
                                    "INNER JOIN\t" +
                                    "FILE_INDEX FI " +
                                    "ON FI.FILE_ID = DIA.FILE_ID " +
                                    "WHERE\t\tLINK_OBJECT_ID =  " + iDocID.ToString() + " AND ISNULL(LINK_OBJECT_TYPE,0) = 0  " +
                                        "AND FI.DOC_TYPE = 35 " +
                    "AND DOC_ID_ASSO="+iBCCommentDocId;
                    odsVersion = new DataSet();
                    iStatus = oTools.GetData(oTools.Native, cwhereString, ref odsVersion, ref sErr);
                    if ((odsVersion != null && odsVersion.Tables.Count > 0) && odsVersion.Tables[0].Rows.Count > 0)
                    {
                        if (oTools.ConvertToInt(odsVersion.Tables[0].Rows[0]["CNT"].ToString()) == 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_17260"), oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17260"), oTools.ApplicationName,
                               MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }


                    // The join to DOC_INFO on INT_REV_NO and VERSION_NO keeps only files attached
                    // to the document's current revision and version. When no row is found, the
                    // selected association id is kept and its file is opened instead.
                    cwhereString[0] = "*,SELECT\t" +
                                          "DOC_ID_ASSO " +
                                  "FROM DOC_INFO_ASSO DIA " +
                                  "INNER JOIN\t" +
                                  "FILE_INDEX FI " +
                                  "ON FI.FILE_ID = DIA.FILE_ID " +
                                   "INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIA.LINK_OBJECT_ID AND DI.INT_REV_NO=DIA.LINK_OBJECT_INT_REV_NO AND DI.VERSION_NO=DIA.LINK_OBJECT_VER_NO \r\n" +
                                  "WHERE\t\tLINK_OBJECT_ID =  " + iDocID.ToString() + " AND ISNULL(LINK_OBJECT_TYPE,0) = 0 AND DIA.CREATED_BY  =  N'" + oTools.CompileSQL(oTools.LoginName) + "'" +
                                      "AND FI.DOC_TYPE = 36 ";
                    odsVersion = new DataSet();
                    iStatus = oTools.GetData(oTools.Native, cwhereString, ref odsVersion, ref sErr);
                    if ((odsVersion != null && odsVersion.Tables.Count > 0) && odsVersion.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(odsVersion.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString(), out iBCCommentDocId);
                    }
                    // Only "Consolidated File" rows can be opened, using the type read from column
                    // 6 before the lookups.
                    if (sObjType!="Consolidated File")
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17260"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Resolves the chosen association to its FILE_ID and original file name, and
                    // that name becomes the local file name. With no row, iFileID stays 0 and
                    // strComment stays empty.
                    cwhereString[0] = "*,Select DOC_INFO_ASSO.FILE_ID,ORIGINAL_F_NAME FROM DOC_INFO_ASSO INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID=DOC_INFO_ASSO.FILE_ID WHERE doc_id_asso=" + iBCCommentDocId.ToString();    
                    if (oTools.GetData(oTools.Native, cwhereString, ref ods, ref sErr) != (int)Tools.ApplicationConstants.DB_EXECUTION.SUCCESS)
                        throw new System.ApplicationException(sErr);
                    if ((ods != null && ods.Tables.Count > 0) && ods.Tables[0].Rows.Count > 0)
                    {
                        iFileID = Int32.Parse(ods.Tables[0].Rows[0]["FILE_ID"].ToString());
                        strComment = ods.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                    }
                   
                     FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                     String sPath = System.IO.Path.Combine(oTools.ApplicationPath, "WRENCH TEMP", "Comments", iDocID.ToString());
                     // This document's folder under Comments is deleted and recreated every time.
                     // As a result it only ever holds the file being opened now, and any earlier
                     // local copy for this document is discarded.
                     if (!System.IO.Directory.Exists(sPath))
                      {
                          System.IO.Directory.CreateDirectory(sPath);
                      }
                     else
                      {
                          System.IO.Directory.Delete(sPath, true);
                          System.IO.Directory.CreateDirectory(sPath);
                      }
                    if (System.IO.Directory.Exists(sPath))
                    {
                        strFilePath = System.IO.Path.Combine(sPath, strComment);
                        // Copies the stored file by id into the per-document folder. A failing
                        // status only throws when sErr has text; otherwise the File.Exists check
                        // below decides whether the row is written.
                        iStatus = oFileManager.Copy(iFileID, strFilePath, ref sErr, 0);
                        if (iStatus != (int)Tools.ApplicationConstants.DB_EXECUTION.SUCCESS && sErr != string.Empty)
                            throw new Exception(sErr);
                        if (strFilePath != string.Empty)
                        {
                            // Launches the copy with the program registered for its file type, so
                            // the user edits the local copy rather than the stored file.
                            Process.Start(strFilePath);
                        }
                    }
                    try
                    {
                        // Machine name and IP are fetched only for the commenting row. A status
                        // other than 1 clears both, an exception is ignored, and opening carries
                        // on either way.
                        if (oTools.GetMachineNameAndIp(ref strCurrentMachineName, ref strCurrentMachineIP, ref sErr) != 1)
                        {
                            strCurrentMachineName = "";
                            strCurrentMachineIP = "";
                        }
                    }
                    catch
                    {
                        // No need to log this exception,
                    }

                    // The row is written only when the copy exists on disk, so a failed copy
                    // leaves any earlier row for this login and document as it was.
                    if (System.IO.File.Exists(strFilePath))
                    {
                        // One batch deletes this login's earlier row for the document and inserts
                        // the new one, so this handler leaves one row per login and document for
                        // tsmSaveReview_Click to read. The row stores the local path, the version
                        // read at the start, and the machine IP in the MACHINE_NAME column.
                        nwhereString[0] = "DELETE FROM DOCUMENT_REVIEW_COMMENTING WHERE LOGIN_NAME = N'" + oTools.CompileSQL(oTools.LoginName) +
                       "' AND IDOC_ID=" + iDocID.ToString() + " INSERT INTO DOCUMENT_REVIEW_COMMENTING (LOGIN_NAME, PATH, IDOC_ID, MACHINE_NAME,VERSION_NO) " +
                                              "VALUES(" +
                                              " N'" + oTools.CompileSQL(oTools.LoginName) + "', " +
                                              " N'" + oTools.CompileSQL(strFilePath) + "'," + iDocID +  "," +
                                              " N'" + oTools.CompileSQL(strCurrentMachineIP) + "'," + iVersionNo +  "  " +

                                              ")";

                        iStatus = oTools.ExecuteSQL(oTools.Native, nwhereString, ref cwhereString1, ref sErr);
                    }

                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
            }
        }

        /// <summary>
        /// The version history (VH) and revision history (RH) buttons each call a single form
        /// method. Any exception becomes a warning box and is not logged.
        /// </summary>
        private void tsbRevokeVH_Click(object sender, EventArgs e)
        {
            try
            {
                RevokeToOldVersion();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        private void tsbCompareLatestVH_Click(object sender, EventArgs e)
        {
            try
            {
                CompareVersionWithOriginal();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
      
        private void tsbCompareVH_Click(object sender, EventArgs e)
        {
            try
            {
                CompareVersions();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
      
        private void tsbCopyOutVH_Click(object sender, EventArgs e)
        {
            try
            {
                CopyOldVersion();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
      
        private void tsbViewVH_Click(object sender, EventArgs e)
        {
            
            try
            {
                ViewVersionHistory();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// The RH compare buttons call the same CompareVersionWithOriginal and CompareVersions
        /// methods as the VH buttons, so both toolbars share one implementation.
        /// </summary>
        private void tsbCompareLatestRH_Click(object sender, EventArgs e)
        {
            try
            {
                CompareVersionWithOriginal();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
     
        private void tsbCompareRH_Click(object sender, EventArgs e)
        {
            try
            {
                CompareVersions();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
     
        /// <summary>
        /// Requires a non-empty revision tree and a selected row. A row whose IDOC_ID is blank is
        /// refused with a warning before ShowCN runs.
        /// </summary>
        private void tsbShowCNRH_Click(object sender, EventArgs e)
        {
            try
            {
                if (xtlOR.Nodes.Count == 0)
                {
                    return;
                }
                if (xtlOR.Selection.Count == 0)
                {
                    // Throwing sends the no-selection message through the catch, which shows it as
                    // a warning and also logs it.
                    throw new Exception(WMsg.MsgManager.GetMessage("M_9073"));
                }
                if ((xtlOR.Selection[0]["IDOC_ID"]).ToString()=="")
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2610"), 708035, true), oTools.ApplicationName,
                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                ShowCN();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(
                     err.ToString(),
                     err.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }
      
        private void tsbShowCRRH_Click(object sender, EventArgs e)
        {
            try
            {
                if (xtlOR.Nodes.Count == 0)
                {
                    return;
                }
                if (xtlOR.Selection.Count == 0)
                {
                    throw new Exception(WMsg.MsgManager.GetMessage("M_9073"));
                }
                if ((xtlOR.Selection[0]["IDOC_ID"]).ToString() == "")
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2610"), 708035, true), oTools.ApplicationName,
                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Opens Show_Cr read-only for the form's iDocID and the selected row's INT_REV_NO.
                // Convert.ToInt32 throws on a blank or non-numeric value, and the catch then shows
                // and logs the error.
                oTools.Show_Cr(iDocID, Convert.ToInt32((xtlOR.Selection[0]["INT_REV_NO"]).ToString().Trim()), (int)Tools.ApplicationConstants.TOOL_BUTTON.MODE_READ_ONLY);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(
                       err.ToString(),
                       err.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }

        }

       
        private void tsbAnnotationsRH_Click(object sender, EventArgs e)
        {
            try
            {
                ShowAnnotationsForRevision();

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
       
        private void tsbViewSpecterRH_Click(object sender, EventArgs e)
        {
            try
            {
                ViewOldSpector();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
      
        private void tsbCopyOutRH_Click(object sender, EventArgs e)
        {
            try
            {
                CopyOldRevision();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }
       
        private void tsbViewRH_Click(object sender, EventArgs e)
        {
            try
            {
                ViewOldRevision();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
      
        
        #endregion
        #region reviewer reassignment

       
        private void tsbSendWD_Click(object sender, EventArgs e)
        {
            int iWorkspaceType = -1;
            DataRow[] myDataRowArray = new DataRow[1];
            string sSetRouting = string.Empty;
            try
            {
                // eSendOption is set before any branch, so it is already BeforeDelivery when the
                // close-route path below is taken.
                eSendOption = cWorkFlow.SendOption.BeforeDelivery;
                if (oDsWorkSpaceDetails != null && oDsWorkSpaceDetails.Tables.Count > 0 && oDsWorkSpaceDetails.Tables[0].Rows.Count > 0)
                {
                    myDataRowArray[0] = oDsWorkSpaceDetails.Tables[0].Rows[0];
                    if (oDsWorkSpaceDetails.Tables[0].Columns.Contains("GUIDED_UNGUIDED"))
                        int.TryParse(myDataRowArray[0]["GUIDED_UNGUIDED"].ToString(), out iWorkspaceType);
                    // When the workspace's GUIDED_UNGUIDED value is 0, the route is closed through
                    // CloseRoute instead of sent, and the handler returns whether or not that
                    // succeeds. A failure surfaces only when CloseRoute supplies message text. A
                    // missing or non-numeric column leaves iWorkspaceType at -1, and sending
                    // proceeds.
                    if (iWorkspaceType == 0)
                    {
                        if (CloseRoute(ref sSetRouting) != (int)Tools.ApplicationConstants.DB_EXECUTION.SUCCESS)
                        {
                            if (sSetRouting != null && sSetRouting.ToString().Trim() != string.Empty)
                                throw new System.Exception(sSetRouting);
                        }
                        return;
                    }
                }
                
                // WorkflowCanBeRouted puts its reason in sSetRouting when it refuses. An empty
                // reason makes the handler return without any message.
                if (!WorkflowCanBeRouted(ref sSetRouting))
                {
                    if (sSetRouting.Length > 0)
                        MessageBox.Show(sSetRouting, oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Documents whose DOC_TYPE equals MODIFIED_CONSOLIDATED cannot be sent. If
                // oDocDetails has no first row, the lookup throws and the catch reports it.
                if (Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString()) == (int)Tools.ApplicationConstants.DOC_FILE_TYPE.MODIFIED_CONSOLIDATED)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_7773"), oTools.ApplicationName,
                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                ShowRoute(cWorkFlow.SendOption.BeforeDelivery);
                // iSendShowWorkflow and bWfLoaded are changed only after ShowRoute returns without
                // throwing.
                iSendShowWorkflow = 1;
                this.bWfLoaded = false;
            }
            catch (Exception err)
            {
                // Errors with text are shown after message M_1633; an empty message falls back to
                // M_1630. In both cases the error is then logged, and a logging failure is
                // ignored.
                if (err.Message.Length > 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1633") +
                        err.Message, oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1630"), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                try
                {
                    oTools.ErrorLog(
                     err.ToString(),
                     err.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }
        }


        private void tsbFwdForInformationWD_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                // Uses the same MODIFIED_CONSOLIDATED block as sending, but reads DOC_TYPE through
                // oTools.ConvertToInt.
                if (oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString()) == (int)Tools.ApplicationConstants.DOC_FILE_TYPE.MODIFIED_CONSOLIDATED)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_7773"), oTools.ApplicationName,
                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                // A failed forward is reported only when sErr has text; a failure with an empty
                // sErr returns silently.
                if (oDocTools.ForwardDocument(iDocID, ref sErr) != (int)Tools.ApplicationConstants.DB_EXECUTION.SUCCESS && sErr.Length > 0)
                {
                    MessageBox.Show(sErr.ToString(), oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            catch (Exception err)
            {
                if (err.Message.Length > 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1310") + err.Message,
                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1309"), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                try
                {
                    oTools.ErrorLog(
                     err.ToString(),
                     err.Message, " ", this.Name, "Document");
                }
                catch
                {
                }
            }
        }


        private void tsbAssignWrokflowWD_Click(object sender, EventArgs e)
        {
            try
            {
                StartWorkflowOnSend();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        private void tsbFlushWorkflowWD_Click(object sender, EventArgs e)
        {
            try
            {
                FlushWorkflow();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        private void tsbReassignUserWD_Click(object sender, EventArgs e)
        {
            try
            {
                string sErr = string.Empty;
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                // On success, iIsCalledByRoutedDocument is reset to 0, and the workflow is
                // reloaded only when the loaded details have WF_TEAM_ID equal to "1". On failure,
                // sErr is shown only if it has text.
                if (oDocTools.ReassignDocument(iDocID, ref sErr) == (int)Tools.ApplicationConstants.DB_EXECUTION.SUCCESS)
                {
                    iIsCalledByRoutedDocument = 0;

                    if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0
                        && oDocDetails.Tables[0].Rows[0]["WF_TEAM_ID"] != null
                        && oDocDetails.Tables[0].Rows[0]["WF_TEAM_ID"].ToString() == "1")
                        Load_WF();
                }
                else
                {
                    if (sErr.Length > 0)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception err)
            {
                // Exceptions here are only logged, under the nav bar item name, and the user sees
                // no message.
                try
                {
                    oTools.ErrorLog(
                     err.ToString(),
                     err.Message, "navBarItemReassignResource_LinkClicked", this.Name, "Document");
                }
                catch
                {
                }
            }
        }
        #endregion
        /// <summary>
        /// To check IC WrenchCorrespondence or not
        /// </summary>
        private bool IsWrenchCorrespondence(int iDocumentId)
        {
            // Returns true only when the CORR_SOURCE found through the document's geno_key is 1.
            // Any other value, no row, a read status of zero or less, or an exception gives false.
            bool bIsWrenchCorrespondence = false;

            try
            {
                string[] sSqlString = new string[1];
                string sErr = string.Empty;
                DataSet dsclValues = new DataSet();
                sSqlString[0] = "*,SELECT CORR_SOURCE FROM DP_LEVEL_DOC dpd inner join doc_info di on di.geno_key=dpd.geno_key WHERE di.idoc_id=" + iDocumentId.ToString();
                if (oTools.GetData(oTools.Native, sSqlString, ref dsclValues, ref sErr) <= 0)
                    throw new Exception(sErr);
                if (dsclValues != null && dsclValues.Tables.Count > 0 && dsclValues.Tables[0].Rows.Count > 0)
                {
                    int iSource = 0;
                    int.TryParse(dsclValues.Tables[0].Rows[0]["CORR_SOURCE"].ToString(), out iSource);
                    if (iSource == 1)
                        bIsWrenchCorrespondence = true;
                    else if (iSource == 0)
                        bIsWrenchCorrespondence = false;
                }
            }
            catch
            {
                bIsWrenchCorrespondence = false;
            }
            return bIsWrenchCorrespondence;
        }
        /// <summary>
        /// To show the Correspondence details.
        /// </summary>
        private void nvCorrespondenceDetails_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                int iStatus = 0;
                // Loads the correspondence details for the form's document in read-only mode,
                // passing the already loaded oDocDetails.
                oTools.oICorrObj.LoadCorrespondenceDetails(iDocID, (int)Tools.ApplicationConstants.TOOL_BUTTON.MODE_READ_ONLY,
                    oDocDetails, ref iStatus, 0, ref sErr);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
            }
        }


        /// <summary>
        /// Opens the double-clicked revision row in a new modal frmDocDetails. Afterwards it
        /// reloads the revision tree and puts focus back on the same revision.
        /// </summary>
        private void xtlOR_DoubleClick(object sender, EventArgs e)
        {
            int iDocId = 0;
            int iIntRevNo = -1;
            int iStatus = -1;
            string sRevNo = string.Empty;
            int iDocType = -1;
            string sErrorMessage = string.Empty;
            string sTitleText = string.Empty;
            string[] whereClause = new string[1];
            bool bIsConsolidatedSignOffDocument = false;
            DataSet ds = new DataSet();
            try
            {
                if (!(xtlOR != null && xtlOR.Nodes.Count > 0 && xtlOR.Selection.Count > 0))
                    return;
                sTitleText = "Document Details";
                // A blank IDOC_ID marks an association row. Only CLIENT COMMENT and SQUAD CHECK
                // COMMENT rows open, taking DOC_ID_ASSO as the document and reading its current
                // INT_REV_NO from DOC_INFO. If that read finds no row, iIntRevNo stays -1.
                if ((xtlOR.Selection[0]["IDOC_ID"]).ToString() == "")
                {
                    string sAssociationType = "";
                    string sErr = "";
                    bIsConsolidatedSignOffDocument = true;
                    iDocId = Convert.ToInt32(xtlOR.Selection[0]["DOC_ID_ASSO"].ToString());
                    sAssociationType = (xtlOR.Selection[0]["ASSOCIATION_TYPE"]).ToString();
                    if (sAssociationType == "CLIENT COMMENT" || sAssociationType=="SQUAD CHECK COMMENT")
                    {
                        whereClause[0] = "*, SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID =" + iDocId.ToString();
                        iStatus = oTools.GetData(oTools.Native, whereClause, ref ds, ref sErr);
                        if (iStatus != (int)Tools.ApplicationConstants.DB_EXECUTION.SUCCESS)
                        {
                            return;
                        }
                        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                        {
                            int.TryParse(ds.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iIntRevNo);
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // Ordinary revision rows carry their document id and internal revision
                    // directly. A blank value makes Convert.ToInt32 throw, and the empty outer
                    // catch then means nothing opens.
                    iDocId = Convert.ToInt32(xtlOR.Selection[0]["IDOC_ID"].ToString());
                    iIntRevNo = Convert.ToInt32(xtlOR.Selection[0]["INT_REV_NO"].ToString());
                }
                    if (!bIsConsolidatedSignOffDocument)
                    {
                        // For ordinary revisions, the title combines the row's REV_NO_VALUE with
                        // the latest revision number of the form's document, placed between
                        // messages M_9080 and M_9081. Association rows keep "Document Details".
                        if (GetDocumentLatestRevNO(this.iDocID, ref sRevNo, ref iDocType, ref sErrorMessage) == (int)Tools.ApplicationConstants.DB_EXECUTION.SUCCESS)
                        {
                            if (sRevNo.Length >= 0)
                                sTitleText = WMsg.MsgManager.GetMessage("M_9080") + xtlOR.Selection[0]["REV_NO_VALUE"].ToString() + WMsg.MsgManager.GetMessage("M_9081") + sRevNo;
                        }
                    }
                    using (frmDocDetails fdet = new frmDocDetails(ref oTools,iDocId, iIntRevNo))
                    {
                        if (!bIsConsolidatedSignOffDocument)
                        {
                            // Only old-revision opens set iCalledForOldRev; comment documents open
                            // as ordinary details forms.
                            fdet.iCalledForOldRev = true;
                        }
                        fdet.sTitleText = sTitleText;
                        fdet.ShowDialog();
                        // The tree is reloaded after the dialog closes so it shows whatever
                        // changed while the dialog was open. EndUpdate sits in the inner finally,
                        // so an exception from the node lookup still resumes drawing.
                        xtlOR.BeginUpdate();
                        ShowOldRevisions();
                        try
                        {  
                            // Focus is restored by matching REVISION_NO against iIntRevNo. If no
                            // node matches, focus stays wherever the reload left it.
                            DevExpress.XtraTreeList.Nodes.TreeListNode node = xtlOR.FindNodeByFieldValue("REVISION_NO", iIntRevNo);
                            if (node != null)
                            {
                                xtlOR.SetFocusedNode(node);
                            }
                        }
                        catch
                        { }
                        finally
                        {
                            xtlOR.EndUpdate();
                        }
                    }
              
            }
            catch 
            {
            }
            finally
            {
                sTitleText = string.Empty;
            }
        }
    }
}
