/*
 * Copies the documents that a document links to externally into a target folder, for checkout,
 * copy or viewing, and records correspondence replies. Both copy methods follow the same path.
 * They pick a revision (the latest when none is given), load the linked documents, check export
 * rights once per document, and may warn about unpublished links. They then set target paths on a
 * copy of the link table and hand it to the Utilities copy or download routine chosen by the
 * purpose. The correspondence methods build one INPUT_MAIN row per parent/reply pair and pass it
 * to the gateway's LinkCorrespondence. The methods share the class's oTools, oCsecurity and
 * bSecurity fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using Shared;
using static Shared.NucleusEnumerators;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        #region Public Methods 

        #region CopyExternalTools Methods
        /// <summary>
        /// Copies External links to specified Location 
        /// </summary>
        public int Copy_ExternalLinks(int iDocID, object oRevNo, int iVersonNO, string TargetDirectory, CopyPurpose eCopyPurpose, bool IsForCheckOut, ref string ErrorOnFailure)
        {
            #region Variable Declaration
            // -1 means no revision was given. It stays -1 unless oRevNo holds an Int32, and in
            // that case the latest revision is looked up below.
            int iRev = -1;
            int iRetVal = -1;
            DataSet dsErrorXren = new DataSet();
            DataSet oDsLinkDoc = new DataSet();
            DataSet oDsFiles = new DataSet();
            DataTable oDtDocuments = new DataTable();
            string strTargetPath = string.Empty;
            DataSet oDsUnPublishedDocs = new DataSet();
            bool bIsLatest = false;
            int iLatestRevNo = -1;
            DataSet dsLinkDocDetails = new DataSet();
            #endregion

            WSecurity.Tools cTools = new WSecurity.Tools(ref oTools);
            Utilities.DocumentTools.CopyPurpose eExtToolsCopyPurpose = new Utilities.DocumentTools.CopyPurpose();
            Utilities.DocumentTools cUtil = new Utilities.DocumentTools(ref oTools);
            FileManager.FileManager cFile = new FileManager.FileManager(ref oTools);
            
            try
            {
                #region Intialization

                // Only a boxed Int32 counts as a revision, so a string such as "3" or a long
                // leaves iRev at -1. A null oRevNo throws here, and the catch turns that into -1.
                if (oRevNo.GetType().Equals(typeof(Int32)))
                    iRev = Convert.ToInt32(oRevNo);

                // Maps this class's CopyPurpose onto the Utilities enum. Every value other than
                // Copy and Checkout becomes View, so the switch below always reaches its single
                // case.
                if(eCopyPurpose==CopyPurpose.Copy)
                    eExtToolsCopyPurpose = Utilities.DocumentTools.CopyPurpose.Copy;
                else if (eCopyPurpose == CopyPurpose.Checkout)
                    eExtToolsCopyPurpose = Utilities.DocumentTools.CopyPurpose.Checkout;
                else
                    eExtToolsCopyPurpose = Utilities.DocumentTools.CopyPurpose.View;
                #endregion
                
                switch (eExtToolsCopyPurpose)
                {
                    case Utilities.DocumentTools.CopyPurpose.Checkout: case Utilities.DocumentTools.CopyPurpose.Copy: case Utilities.DocumentTools.CopyPurpose.View:

                        #region Code Block

                        // Makes sure the path ends in a backslash, so "C:\Temp" becomes
                        // "C:\Temp\". An empty TargetDirectory fails on the index, and the catch
                        // returns -1.
                        if (!TargetDirectory[TargetDirectory.Length - 1].ToString().Equals("\\"))
                        {
                            strTargetPath = TargetDirectory + "\\";
                        }
                        else
                        {
                            strTargetPath = TargetDirectory;
                        }
                        if(iRev == -1)
                        {
                            // iRev takes iLatestRevNo before the result is checked. A result below
                            // 1 throws with ErrorOnFailure as its text, and the catch turns it
                            // into -1.
                            iRetVal = cUtil.IsLatest(iDocID, 0, ref bIsLatest, ref iLatestRevNo, ref ErrorOnFailure);
                            iRev = iLatestRevNo;

                            if (iRetVal < 1)
                            {
                                throw new Exception(ErrorOnFailure);
                            }
                        }

                        // Fills oDsLinkDoc, oDsFiles and oDsUnPublishedDocs through the ref
                        // arguments. Everything after this works on those three data sets.
                        iRetVal = cUtil.Get_Published_ExternalLinks(iDocID, iRev, iVersonNO, ref oDsLinkDoc, ref oDsFiles, ref oDsUnPublishedDocs, ref ErrorOnFailure);
                        
                        if (iRetVal < 1)
                        {
                            throw new Exception(ErrorOnFailure);
                        }

                        // When there are no linked rows, nothing is copied. The method then
                        // returns the positive result of Get_Published_ExternalLinks.
                        if(oDsLinkDoc != null && oDsLinkDoc.Tables != null && oDsLinkDoc.Tables.Count > 0 
                            && oDsLinkDoc.Tables[0] != null && oDsLinkDoc.Tables[0].Rows != null && oDsLinkDoc.Tables[0].Rows.Count > 0)
                        {
                            // oCsecurity is a field that is created once and reused on later
                            // calls. bSecurity is cleared so that a result from an earlier call
                            // cannot leak into this one.
                            if (oCsecurity == null)
                                oCsecurity = new WSecurity.CSecurity(ref oTools);
                            
                            bSecurity = false;

                            // Clone copies only the schema. RemoveDuplicateRows then adds one row
                            // per IDOC_ID, so each linked document is checked for security only
                            // once.
                            DataSet dsLinkDocDetailsCopy = new DataSet();
                            dsLinkDocDetailsCopy = oDsLinkDoc.Clone();
                            RemoveDuplicateRows(oDsLinkDoc, ref dsLinkDocDetailsCopy);


                            // SM_CheckSecurity gets the id column named OBJECT_ID. It is renamed
                            // back afterwards because the Select and GenerateErrorMessage below
                            // read IDOC_ID.
                            if (dsLinkDocDetailsCopy.Tables[0].Columns.Contains("IDOC_ID"))
                            {
                                dsLinkDocDetailsCopy.Tables[0].Columns["IDOC_ID"].ColumnName = "OBJECT_ID";
                                dsLinkDocDetailsCopy.AcceptChanges();
                            }
                            
                            // The table goes in by ref. The OBJECT_PERMISSION and SEC_MESSAGE
                            // columns read below are taken from it after this call.
                            bSecurity = oCsecurity.SM_CheckSecurity(Nucleus_Objects.Nucleus_Objects_Documents,
                                ref dsLinkDocDetailsCopy, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Export);

                            if (dsLinkDocDetailsCopy.Tables[0].Columns.Contains("OBJECT_ID"))
                            {
                                dsLinkDocDetailsCopy.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";
                                dsLinkDocDetailsCopy.AcceptChanges();
                            }
                            
                            iRetVal = 1;
                            // When access is denied, the rows whose OBJECT_PERMISSION is not 1 can
                            // be shown in a grid. The method then throws in every case, so a
                            // denied check always ends in -1.
                            if (!bSecurity)
                            {
                                iRetVal = 0;
                                DataRow[] dRows = dsLinkDocDetailsCopy.Tables[0].Select("OBJECT_PERMISSION <> 1");
                                if (dRows.Length != 0)
                                {
                                    GenerateErrorMessage(dRows, ref dsErrorXren);
                                    if (dsErrorXren != null && dsErrorXren.Tables.Count > 0 && dsErrorXren.Tables[0].Rows.Count > 0)
                                    {
                                        // The prompt defaults to No (Button2), so the detail grid
                                        // opens only when the user picks Yes on purpose.
                                        if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4738"), 2300165, true), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                        {
                                            Utilities.frmHelpGrid oHelp = new Utilities.frmHelpGrid(WMsg.MsgManager.GetMessage("M_9082"), dsErrorXren, "IDOC_ID");
                                            oHelp.ShowDialog();
                                        }
                                    }
                                }
                                throw new System.Exception(WMsg.MsgManager.GetMessage("M_9083"));
                            }

                            // The unpublished warning appears only when publishing is on and the
                            // cached QuickView value is not "NO". If the cache is empty (Count 0),
                            // the dialog shows when there are unpublished rows.
                            if (oTools.DocumentPublishing == 1)
                            {
                                ArrayList oArrList = WBizLogics.CAccessGateway.Get_SearchValueFromCache(WBizLogics.CAccessGateway.SearhModule.QuickView);
                                if (oArrList.Count == 0 || oArrList[0].ToString() != "NO")
                                {
                                    if (oDsUnPublishedDocs != null && oDsUnPublishedDocs.Tables != null && oDsUnPublishedDocs.Tables.Count > 0 && oDsUnPublishedDocs.Tables[0].Rows.Count > 0)
                                    {
                                        Utilities.frmMessageBoxDetails oMbDetails = new Utilities.frmMessageBoxDetails(MessageBoxIcon.Question, ref oTools);
                                        oMbDetails.ShowDialog();
                                        // DialogResult here is a string on the custom form,
                                        // compared against a button caption, and not the WinForms
                                        // enum.
                                        if (oMbDetails.DialogResult == "Details >>")
                                        {
                                            Utilities.frmHelpGrid oHelp = new Utilities.frmHelpGrid("The following documents are unpublished  ", oDsUnPublishedDocs, "IDOC_ID");
                                            oHelp.ShowDialog();
                                        }
                                        // When the user asks not to be shown the message again,
                                        // "NO" is cached. Later calls then skip the dialog through
                                        // the check above.
                                        if (oMbDetails.isShowMessage)
                                        {
                                            WBizLogics.CAccessGateway.Save_SearchValueToCache("NO", WBizLogics.CAccessGateway.SearhModule.QuickView);
                                        }
                                    }
                                }
                            }

                            oDtDocuments = null;
                            // The working table is copied from the original link table, not from
                            // the de-duplicated one, so repeated IDOC_IDs stay in it. The
                            // read-only loops below read TARGET_LOCATION from it.
                            oDtDocuments = oDsLinkDoc.Tables[0].Copy();
                            iRetVal = cUtil.SetTargetPathTocopy(ref oDtDocuments, strTargetPath, ref ErrorOnFailure);
                            if (iRetVal < 1)
                            {
                                throw new Exception(ErrorOnFailure);
                            }

                            // Checkout copies through CopyExternalLinkes with the
                            // backslash-terminated path and flag true. Any result other than 1 is
                            // returned to the caller as it is.
                            if(eExtToolsCopyPurpose==Utilities.DocumentTools.CopyPurpose.Checkout)
                            {
                                iRetVal = cUtil.CopyExternalLinkes(iDocID, iRev, ref oDtDocuments, ref oDsFiles, ref strTargetPath, true, ref ErrorOnFailure);
                                if (iRetVal != 1)
                                    return iRetVal;
                            }
                            else if (eExtToolsCopyPurpose == Utilities.DocumentTools.CopyPurpose.Copy)
                            {
                                // Only -1 stops the Copy path here. Any other result from
                                // DownloadFile flows on and becomes the method's return value.
                                iRetVal = cUtil.DownloadFile(oDtDocuments, ref ErrorOnFailure);

                                if (iRetVal == -1)
                                    return iRetVal;
                                
                                // After a Copy, the document's FETCH_MODE decides the result. If
                                // it is not 1 and GetListofXrefsToClearPath returns 1, the copied
                                // files are marked read-only and 2 is returned. Otherwise they are
                                // marked read-only and the DownloadFile result is returned.
                                if (iDocID > 0)
                                {
                                    string[] strSql = new string[1];
                                    DataSet oDsCheck = new DataSet();
                                    string ErrStrCheck = string.Empty;
                                    strSql[0] = "*, SELECT FETCH_MODE FROM DOC_INFO WHERE IDOC_ID= " + iDocID.ToString();
                                    int iRetFetch = oTools.GetData(oTools.Native, strSql, ref oDsCheck, ref ErrStrCheck);
                                    if (iRetFetch == 1)
                                    {
                                        if (oDsCheck != null && oDsCheck.Tables.Count > 0 && oDsCheck.Tables[0].Rows.Count > 0)
                                        {
                                            int iFetchBit = 0;
                                            // If FETCH_MODE does not parse, for example a DBNull,
                                            // iFetchBit stays 0 and is treated like any value
                                            // other than 1.
                                            int.TryParse(oDsCheck.Tables[0].Rows[0]["FETCH_MODE"].ToString(), out iFetchBit);
                                            if (iFetchBit != 1)
                                            {
                                                if (cUtil.GetListofXrefsToClearPath(oDtDocuments, ref ErrorOnFailure) == 1)
                                                {
                                                    foreach (DataRow dRow in oDtDocuments.Rows)
                                                    {
                                                        // File.SetAttributes replaces the whole attribute
                                                        // set with ReadOnly. Other flags, such as Archive or
                                                        // Hidden, are cleared.
                                                        System.IO.File.SetAttributes(dRow["TARGET_LOCATION"].ToString(), System.IO.FileAttributes.ReadOnly);
                                                    }
                                                    return 2;
                                                }
                                            }

                                            // This runs when FETCH_MODE is 1 or the xref call does
                                            // not return 1. If the FETCH_MODE query fails or finds
                                            // no row, the files are left writable.
                                            foreach (DataRow dRow in oDtDocuments.Rows)
                                            {
                                                System.IO.File.SetAttributes(dRow["TARGET_LOCATION"].ToString(), System.IO.FileAttributes.ReadOnly);
                                            }
                                            
                                        }
                                    }
                                }
                            }
                            else if (eExtToolsCopyPurpose == Utilities.DocumentTools.CopyPurpose.View)
                            {
                                // ActiveOffice is the starting value, and GetViewer may replace it
                                // through the ref argument.
                                Enumerators.ControlSettings.ViewerSettings iViewer = Enumerators.ControlSettings.ViewerSettings.ActiveOffice;

                                iRetVal = cFile.GetViewer(iDocID, iRev, iVersonNO, Enumerators.ControlSettings.ViewMode.Viewer, ref iViewer, ref ErrorOnFailure);
                                if (iRetVal == -1)
                                    return iRetVal;
                                if (iViewer == Enumerators.ControlSettings.ViewerSettings.ActiveOffice)
                                {
                                    // The ActiveOffice viewer gets the caller's TargetDirectory as
                                    // it was passed, not strTargetPath, with flag false. Other
                                    // viewers get a plain download.
                                    iRetVal = cUtil.CopyExternalLinkes(iDocID, iRev, ref oDtDocuments, ref oDsFiles, ref TargetDirectory, false, ref ErrorOnFailure);
                                    if (iRetVal != 1)
                                        return iRetVal;
                                }
                                else
                                {
                                    iRetVal = cUtil.DownloadFile(oDtDocuments, ref ErrorOnFailure);
                                    if (iRetVal == -1)
                                        return iRetVal;
                                }
                            }

                            
                        }

                        #endregion

                        break;
                }

                // Returns 1 after a normal Checkout or View, the DownloadFile result after a Copy,
                // or 2 from the FETCH_MODE branch.
                return iRetVal;
                
            }
            catch
            {
                // Every failure becomes -1. ErrorOnFailure keeps whatever text was last placed in
                // it, and the security denial message is not copied into it.
                return -1;
            }
            finally
            {
                #region Disposing memory

                // Only locals are released here. The return value was already fixed in the try or
                // catch block.
                dsErrorXren = null;
                oDsLinkDoc = null;
                oDsFiles = null;
                oDtDocuments = null;
                strTargetPath = string.Empty;
                cTools = null;
                cUtil = null;
                oDsUnPublishedDocs = null;
                dsLinkDocDetails = null;
                #endregion
            }
        }


        /// <summary>
        /// Copies External links to specified Location 
        /// </summary>
        public int Copy_ExternalLinks_ForDownload(int iDocID,int iOrder_Id, object oRevNo, int iVersonNO, string TargetDirectory, CopyPurpose eCopyPurpose, bool IsForCheckOut, ref DataSet oDsDownload, ref string ErrorOnFailure)
        {
            #region Variable Declaration
            // Unlike Copy_ExternalLinks, this method branches on this class's CopyPurpose directly
            // and throws on every failed step. It reports a failure as -1 with the exception text
            // in ErrorOnFailure, and success as 1.
            int iRev = -1;
            int iRetVal = -1;
            string cdrv = string.Empty;
            string cdir = string.Empty;
            DataSet dsErrorXren = new DataSet();
            DataSet oDsLinkDoc = new DataSet();
            DataSet oDsFiles = new DataSet();
            DataTable oDtDocuments = new DataTable();
            string strTargetPath = string.Empty;
            DataSet oDsUnPublishedDocs = new DataSet();
            bool bIsLatest = false;
            int iLatestRevNo = -1;
            DataSet dsLinkDocDetails = new DataSet();
            #endregion

            WSecurity.Tools cTools = new WSecurity.Tools(ref oTools);
            Utilities.DocumentTools cUtil = new Utilities.DocumentTools(ref oTools);
            FileManager.FileManager cFile = new FileManager.FileManager(ref oTools);
            try
            {
                #region Intialization
                
                // Adds the trailing backslash in the same way, for example "D:\Out" becomes
                // "D:\Out\". An empty TargetDirectory throws, and the catch turns that into -1.
                if (!TargetDirectory[TargetDirectory.Length - 1].ToString().Equals("\\"))
                {
                    strTargetPath = TargetDirectory + "\\";
                }
                else
                {
                    strTargetPath = TargetDirectory;
                }

                // A non-Int32 oRevNo leaves iRev at -1, which triggers the latest-revision lookup
                // below.
                if (oRevNo.GetType().Equals(typeof(Int32)))
                    iRev = Convert.ToInt32(oRevNo);
                #endregion
                if (iRev == -1)
                {
                    // iRev is set from iLatestRevNo before the result is checked. A failure throws
                    // ErrorOnFailure's text.
                    iRetVal = cUtil.IsLatest(iDocID, 0, ref bIsLatest, ref iLatestRevNo, ref ErrorOnFailure);
                    iRev = iLatestRevNo;
                    if (iRetVal < 1)
                    {
                        throw new Exception(ErrorOnFailure);
                    }



                }

                // Loads the link, file and unpublished-document sets by ref. A result below 1
                // aborts the method.
                iRetVal = cUtil.Get_Published_ExternalLinks(iDocID, iRev, iVersonNO, ref oDsLinkDoc, ref oDsFiles, ref oDsUnPublishedDocs, ref ErrorOnFailure);

                if (iRetVal < 1)
                {
                    throw new Exception(ErrorOnFailure);
                }

                // With no linked rows, nothing is copied and the method still returns 1, through
                // the assignment after this block.
                if (oDsLinkDoc != null && oDsLinkDoc.Tables != null && oDsLinkDoc.Tables.Count > 0
                    && oDsLinkDoc.Tables[0] != null && oDsLinkDoc.Tables[0].Rows != null && oDsLinkDoc.Tables[0].Rows.Count > 0)
                {
                    if (oCsecurity == null)
                         oCsecurity = new WSecurity.CSecurity(ref oTools);

                    bSecurity = false;

                    DataSet dsLinkDocDetailsCopy = new DataSet();
                    // Uses the same de-duplicate, rename, check and rename-back order as
                    // Copy_ExternalLinks, so each document is checked once and the later code
                    // still finds IDOC_ID.
                    dsLinkDocDetailsCopy = oDsLinkDoc.Clone();
                    RemoveDuplicateRows(oDsLinkDoc, ref dsLinkDocDetailsCopy);


                    if (dsLinkDocDetailsCopy.Tables[0].Columns.Contains("IDOC_ID"))
                    {
                        dsLinkDocDetailsCopy.Tables[0].Columns["IDOC_ID"].ColumnName = "OBJECT_ID";
                        dsLinkDocDetailsCopy.AcceptChanges();
                    }
                    
                    bSecurity = oCsecurity.SM_CheckSecurity(Nucleus_Objects.Nucleus_Objects_Documents,
                        ref dsLinkDocDetailsCopy, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Export);

                    if (dsLinkDocDetailsCopy.Tables[0].Columns.Contains("OBJECT_ID"))
                    {
                        dsLinkDocDetailsCopy.Tables[0].Columns["OBJECT_ID"].ColumnName = "IDOC_ID";
                        dsLinkDocDetailsCopy.AcceptChanges();
                    }
                    // 1 is a provisional result. It is overwritten by the copy calls and finally
                    // set to 1 after the try block.
                    iRetVal = 1;
                    if (!bSecurity)
                    {
                        iRetVal = 0;
                        DataRow[] dRows = dsLinkDocDetailsCopy.Tables[0].Select("OBJECT_PERMISSION <> 1");
                        if (dRows.Length != 0)
                        {
                            GenerateErrorMessage(dRows, ref dsErrorXren);
                            if (dsErrorXren != null && dsErrorXren.Tables.Count > 0 && dsErrorXren.Tables[0].Rows.Count > 0)
                            {
                                if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4738"), 2300165, true), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                {
                                    Utilities.frmHelpGrid oHelp = new Utilities.frmHelpGrid(WMsg.MsgManager.GetMessage("M_9082"), dsErrorXren, "IDOC_ID");
                                    oHelp.ShowDialog();
                                }
                            }
                        }
                        // Here the catch copies this message into ErrorOnFailure, so callers can
                        // show the reason for the denial.
                        throw new System.Exception(WMsg.MsgManager.GetMessage("M_9083"));
                    }
                        // The unpublished-document warning works exactly as in Copy_ExternalLinks,
                        // and the cached "NO" value is shared between the two methods.
                        if (oTools.DocumentPublishing == 1)
                        {
                            ArrayList oArrList = WBizLogics.CAccessGateway.Get_SearchValueFromCache(WBizLogics.CAccessGateway.SearhModule.QuickView);
                            if (oArrList.Count == 0 || oArrList[0].ToString() != "NO")
                            {
                                if (oDsUnPublishedDocs != null && oDsUnPublishedDocs.Tables != null && oDsUnPublishedDocs.Tables.Count > 0 && oDsUnPublishedDocs.Tables[0].Rows.Count > 0)
                                {
                                    Utilities.frmMessageBoxDetails oMbDetails = new Utilities.frmMessageBoxDetails(MessageBoxIcon.Question, ref oTools);
                                    oMbDetails.ShowDialog();
                                    if (oMbDetails.DialogResult == "Details >>")
                                    {
                                        Utilities.frmHelpGrid oHelp = new Utilities.frmHelpGrid("The following documents are unpublished  ", oDsUnPublishedDocs, "IDOC_ID");
                                        oHelp.ShowDialog();
                                    }
                                    if (oMbDetails.isShowMessage)
                                    {
                                        WBizLogics.CAccessGateway.Save_SearchValueToCache("NO", WBizLogics.CAccessGateway.SearhModule.QuickView);
                                    }
                                }
                            }
                        }

                        oDtDocuments = null;
                        // The working table comes from the original link rows, duplicates
                        // included. It gets its target paths from SetTargetPathTocopy before any
                        // copy starts.
                        oDtDocuments = oDsLinkDoc.Tables[0].Copy();
                        iRetVal = cUtil.SetTargetPathTocopy(ref oDtDocuments, strTargetPath, ref ErrorOnFailure);
                        if (iRetVal < 1)
                        {
                            throw new Exception(ErrorOnFailure);
                        }
                    // Before a checkout, each working row gets COUT_BY and COUT_PATH from that
                    // document's own details. The table must already have those columns, or the
                    // assignment throws and the method returns -1.
                    if (eCopyPurpose == CopyPurpose.Checkout)
                    {
                        if (oDtDocuments != null && oDtDocuments.Rows.Count > 0)
                        {
                            // A second DocumentTools instance on the same oTools is used only to
                            // read each linked document's details.
                            DocumentTools ocLinks = new DocumentTools(ref oTools);
                            DataRow objDR = null;
                            Int32 idocid = 0;
                            DataSet ds_CheckoutDetails = new DataSet();
                            for (int i = 0; i < oDtDocuments.Rows.Count; i++)
                            {
                                objDR = oDtDocuments.Rows[i];
                                if (objDR != null)
                                {
                                    // An IDOC_ID that does not parse leaves idocid at its last
                                    // value. It starts at 0 before the first row.
                                    Int32.TryParse(objDR["IDOC_ID"].ToString(), out idocid);
                                    // ds_CheckoutDetails is reused for every row. If a call leaves
                                    // it empty, that row keeps its own checkout values.
                                    if (ocLinks.Get_DocumentDetails(idocid, ref ds_CheckoutDetails, ref ErrorOnFailure) < 1)
                                        throw new Exception(ErrorOnFailure);
                                    string sCOutby = string.Empty;
                                    if (ds_CheckoutDetails != null && ds_CheckoutDetails.Tables.Count > 0 && ds_CheckoutDetails.Tables[0].Rows.Count > 0)
                                    {
                                        objDR["COUT_BY"] = ds_CheckoutDetails.Tables[0].Rows[0]["COUT_BY"];
                                        objDR["COUT_PATH"] = ds_CheckoutDetails.Tables[0].Rows[0]["COUT_PATH"];
                                        // AcceptChanges marks the updated row unchanged, so the
                                        // new checkout values count as the row's current state.
                                        objDR.AcceptChanges();
                                    }
                                }
                            }
                        }
                        // The download copy fills oDsDownload with its result. Any result other
                        // than 1 throws, with ErrorOnFailure as the message.
                        iRetVal = cUtil.CopyExternalLinkes_ForDownload(iDocID, iRev, ref oDtDocuments, ref oDsFiles, ref strTargetPath, true, ref oDsDownload, ref ErrorOnFailure);
                        if (iRetVal != 1)
                            throw new Exception(ErrorOnFailure);
                        oDsDownload.AcceptChanges();
                    }
                    else if (eCopyPurpose == CopyPurpose.Copy)
                    {
                        // The Copy branch here only downloads. It does no FETCH_MODE check and
                        // marks no files read-only, unlike Copy_ExternalLinks.
                        iRetVal = cUtil.DownloadFile(oDtDocuments, ref ErrorOnFailure);
                        if (iRetVal == -1)
                            throw new Exception(ErrorOnFailure);

                    }
                    else if (eCopyPurpose == CopyPurpose.View)
                    {
                        Enumerators.ControlSettings.ViewerSettings iViewer = Enumerators.ControlSettings.ViewerSettings.ActiveOffice;
                        
                        // The viewer is chosen in the same way as in Copy_ExternalLinks:
                        // ActiveOffice copies from the raw TargetDirectory, and other viewers
                        // download.
                        iRetVal = cFile.GetViewer(iDocID, iRev, iVersonNO, Enumerators.ControlSettings.ViewMode.Viewer, ref iViewer, ref ErrorOnFailure);
                        if (iRetVal == -1)
                            throw new Exception(ErrorOnFailure);
                        if (iViewer == Enumerators.ControlSettings.ViewerSettings.ActiveOffice)
                        {
                            iRetVal = cUtil.CopyExternalLinkes(iDocID, iRev, ref oDtDocuments, ref oDsFiles, ref TargetDirectory, false, ref ErrorOnFailure);
                            if (iRetVal != 1)
                                throw new Exception(ErrorOnFailure);
                        }
                        else
                        {
                            iRetVal = cUtil.DownloadFile(oDtDocuments, ref ErrorOnFailure);
                            if (iRetVal == -1)
                                throw new Exception(ErrorOnFailure);
                        }
                        
                    }


                

                }
                // Success always reports 1, even when DownloadFile returned some other value that
                // was not -1.
                iRetVal = 1;
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                // The exception text is handed back. This covers both the ErrorOnFailure messages
                // thrown above and the security denial message.
                ErrorOnFailure = ex.Message;
            }
            finally
            {
                #region Disposing memory

                dsErrorXren = null;
                oDsLinkDoc = null;
                oDsFiles = null;
                oDtDocuments = null;
                strTargetPath = string.Empty;
                cTools = null;
                cUtil = null;
                oDsUnPublishedDocs = null;
                dsLinkDocDetails = null;
                #endregion
            }
            return iRetVal;
        }


        /// <summary>
        /// Adds rows from the first table of the source set to the first table of the copy,
        /// skipping any IDOC_ID the copy already holds, so the first one wins. For example, ids 5,
        /// 7, 5 leave 5 and 7. The copy must already have a matching schema, for example from
        /// Clone. An IDOC_ID that is not numeric throws.
        /// </summary>
        public static void RemoveDuplicateRows(DataSet oDsLinkDocDetails, ref DataSet oDsLinkDocDetailsCopy)
        {
            foreach (DataRow oDrDocId in oDsLinkDocDetails.Tables[0].Rows)
            {
                // The filter is built from the parsed integer, so "0012" is searched as IDOC_ID
                // =12.
                if (oDsLinkDocDetailsCopy.Tables[0].Select("IDOC_ID =" + Convert.ToInt32(oDrDocId["IDOC_ID"].ToString()).ToString()).Length != 0)
                {
                    continue;
                }
               
                oDsLinkDocDetailsCopy.Tables[0].ImportRow(oDrDocId);
                // Accepting after each import marks the row unchanged before the next row is
                // looked up.
                oDsLinkDocDetailsCopy.AcceptChanges();
                
            }
        }
        #region GenerateErrorMessage
        /// <summary>
        /// Appends one row to the ERROR table for each row given. IDOC_ID, DOC_NO, GENEALOGY_STRING
        /// and SEC_MESSAGE become IDOC_ID, DOCUMENT NUMBER, GENEALOGY and ERROR REASON. Repeated
        /// calls with the same data set keep adding rows.
        /// </summary>
        public static void GenerateErrorMessage(DataRow[] oRows, ref DataSet oDsError)
        {
            if (oDsError == null)
            {
                oDsError = new DataSet();
            }

            // The table is built only when the set has no tables at all. A set that already has
            // other tables must already contain ERROR, or the row creation below fails.
            if (oDsError.Tables.Count == 0)
            {
                DataTable oTblError = new DataTable();
                // Tables.Add returns the table that is actually added, and that replaces the
                // DataTable created on the line above.
                oTblError = oDsError.Tables.Add("ERROR");
                oTblError.Columns.Add("IDOC_ID", typeof(System.Int32));
                oTblError.Columns.Add("DOCUMENT NUMBER", typeof(System.String));
                oTblError.Columns.Add("GENEALOGY", typeof(System.String));
                oTblError.Columns.Add("ERROR REASON", typeof(System.String));
                oDsError.AcceptChanges();
            }
            
            DataRow dr = null;
            
            foreach (DataRow dRow in oRows)
            {
                dr = oDsError.Tables["ERROR"].NewRow();
                // Each input row must have IDOC_ID, DOC_NO, GENEALOGY_STRING and SEC_MESSAGE, and
                // IDOC_ID must parse as an integer.
                dr["IDOC_ID"] = Convert.ToInt32(dRow["IDOC_ID"].ToString());
                
                dr["DOCUMENT NUMBER"] = dRow["DOC_NO"].ToString();
                dr["GENEALOGY"] = dRow["GENEALOGY_STRING"].ToString();
                dr["ERROR REASON"] = dRow["SEC_MESSAGE"].ToString();
                
                oDsError.Tables["ERROR"].Rows.Add(dr);
                oDsError.AcceptChanges();
            }
            oDsError.AcceptChanges();
        } 
        #endregion

        #region  ShowNonSavedXrefsGotXrefFailureHelp
        /// <summary>
        /// Shows a grid of the second-level links of every unsaved external link. It takes the rows
        /// from the second table of oDsXrefs whose OriginatingFileName equals the FileName of a row
        /// in the first table of oDsLinks that has SAVED_IN_WRENCH 0. When there is nothing to
        /// show, it shows a message instead.
        /// </summary>
        public void ShowNonSavedXrefsGotXrefFailureHelp(DataSet oDsXrefs, DataSet oDsLinks)
        {
            try
            {
                // Each early exit throws the same text, so the catch shows one message whether no
                // xrefs exist, no links are unsaved, or nothing matched.
                if (oDsXrefs.Tables[1].Rows.Count == 0)
                    throw new Exception("Failed to get linking information"); ;

                if (oDsLinks.Tables[0].Select("SAVED_IN_WRENCH = 0").Length == 0)
                    throw new Exception("Failed to get linking information");

                DataSet oDsHelp = new DataSet();
                oDsHelp.Tables.Add(oDsXrefs.Tables[1].Clone());
                foreach (DataRow drRow in oDsLinks.Tables[0].Rows)
                {

                    if (Convert.ToInt32(drRow["SAVED_IN_WRENCH"].ToString()) == 0)
                    {
                        // Single quotes are doubled for the filter, so O'Neil.dwg becomes
                        // OriginatingFileName =  N'O''Neil.dwg'.
                        string strSerach = "OriginatingFileName =  N'" + drRow["FileName"]?.ToString().Replace("'", "''") + "'";
                        if (oDsXrefs.Tables[1].Select(strSerach).Length != 0)
                        {
                            foreach (DataRow oDrXrefRow in oDsXrefs.Tables[1].Select(strSerach))
                            {
                                oDsHelp.Tables[0].ImportRow(oDrXrefRow);
                            }
                        }
                    }
                }
                if (oDsHelp.Tables[0].Rows.Count == 0)
                    throw new Exception("Failed to get linking information");

                // The brackets are part of the new column names. They are used as the grid's
                // captions.
                oDsHelp.Tables[0].Columns["OriginatingFileName"].ColumnName = "[External Link File]";
                oDsHelp.Tables[0].Columns["FileName"].ColumnName = "[Connected Link File]";
                oDsHelp.AcceptChanges();
                Utilities.frmHelpGrid oHelpUI = new Utilities.frmHelpGrid("List of documents, those are not saved and having further external links are given below. 'External Link file' represents the non-saved external links and 'Connect Link file' is the second level external link files.", oDsHelp, "[External Link FilE]");
                oHelpUI.ShowDialog();
            }
            catch (Exception ex)
            {
                // Problems are shown to the user and then logged. A failure while logging is
                // ignored, so this method never throws to its caller.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                }
                catch{ }
            }
        } 
        #endregion

        /// <summary>
        /// Checks whether the non saved file is having further external links.
        /// </summary>
        public bool IsNonSavedXrefsGotXrefs(DataSet oDsXrefs, DataSet oDsLinks)
        {
            // Uses the same match as ShowNonSavedXrefsGotXrefFailureHelp but stops at the first
            // hit. It answers whether that help grid would have anything to show.
            try
            {
                if (oDsXrefs.Tables[1].Rows.Count == 0)
                    return false;

                if (oDsLinks.Tables[0].Select("SAVED_IN_WRENCH = 0").Length == 0)
                    return false;
                
                foreach (DataRow drRow in oDsLinks.Tables[0].Rows)
                {

                    if (Convert.ToInt32(drRow["SAVED_IN_WRENCH"].ToString()) == 0)
                    {
                        // The file name is escaped by doubling quotes, exactly as in the help grid
                        // method, so both methods agree on which rows match.
                        string strSerach = "OriginatingFileName =  N'" + drRow["FileName"]?.ToString().Replace("'", "''") + "'";
                        if (oDsXrefs.Tables[1].Select(strSerach).Length != 0)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch
            {
                // Any exception, such as a missing table or column, counts as "no further links".
                return false;
            }
        }

        /// <summary>
        /// checks whether the given filetype has already  some files
        /// </summary>
        public bool IsFilesExists(string FileType)
        {
            // Counts the documents whose file entry in FILE_INDEX has the given FILE_TYPE, with
            // quotes doubled in the filter. A count above zero returns true.
            try
            {
                string strErr = string.Empty;
                string[] strSql = new string[1];
                DataSet oDsFileCount = new DataSet();

                strSql[0] = "*, SELECT COUNT(*) AS ICOUNT FROM DOC_INFO INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DOC_INFO.FILE_ID WHERE FILE_TYPE =  N'" + FileType?.Replace("'", "''") + "'";
                if (oTools.GetData(oTools.Native, strSql, ref oDsFileCount, ref strErr) < 1)
                    throw new Exception(strErr);

                return Convert.ToInt32(oDsFileCount.Tables[0].Rows[0]["ICOUNT"].ToString()) > 0;
            }
            catch
            {
                // A failed query also returns false, so callers cannot tell an error apart from
                // "no files of this type".
                return false;
            }

        }


        #endregion
        #region GenerateDocID
        /// <summary>
        /// Asks Utilities for the next document object id. Any failure is logged and reported as
        /// -1, so callers must treat -1 as "no id".
        /// </summary>
        private Int32 GenerateDocID(Utilities.DocumentTools oU_DocumentTools)
        {
            int iDocID = -1;
            try
            {
                    
                string strErrMsg = string.Empty;
                if (oU_DocumentTools.Get_NextDocumentObjectID(ref iDocID, ref strErrMsg)<1)
                    throw new Exception(strErrMsg);
                
            }
            catch (Exception ex)
            {
                iDocID = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GenerateDocID", "", "Document");

                }
                catch
                {
                }
            }
            return iDocID;
        }
        #endregion

        /// <summary>
        /// Links the reply correspondence iMail_ID to its parents through the gateway. With a
        /// parent given and a valid document, every correspondence of iDoc_ID becomes a parent of
        /// the reply. With no parent (iParentMailId -1), a single link with parent -1 is written.
        /// With a parent but iDoc_ID -1, nothing is written and 1 is returned.
        /// </summary>
        public Int32 AddCorrespondenceReply(int iDoc_ID, int iMail_ID, int iParentMailId, int iGroupMailId, String sGroupCaption, int iObject_type, int iObject_ID, int iObjRevNo, ref String rsErr)
        {
            int iRet = -1;
            string[] strSql = null;
            DataSet oDsCorr_Links = new DataSet();
            DataSet oDsLinked_Links = new DataSet();
            ArrayList oAlCorrLINKs = new ArrayList();
            string strErrMsg = string.Empty;
            string sLink_Type_ID = "";
            string[] arrLink_Type_ID = null;
            Nucleus_GateWay.cDocument oDoc = new Nucleus_GateWay.cDocument(ref oTools);
            string err = string.Empty;

            DataSet dsCorrInput = new DataSet();
            DataRow dr = null;
            int ilinkType = 1;

            try
            {
                if (iParentMailId != -1)
                {
                    if (iDoc_ID != -1)
                    {
                        strSql = new string[1];
                        // One INPUT_MAIN row is made for each result row. A CORR_ID whose detail
                        // rows differ in group or object values is therefore listed more than
                        // once.
                        strSql[0] = "*,SELECT DISTINCT DOC_CORRESPONDENCE_DET.CORR_ID,DOC_CORRESPONDENCE_DET.GROUP_CORR_ID,"
                        + " OBJECT_TYPE,DOC_CORRESPONDENCE_DET.GROUP_CAPTION,OBJECT_ID"
                        + " FROM DOC_CORRESPONDENCE INNER JOIN DOC_CORRESPONDENCE_DET "
                        + " ON DOC_CORRESPONDENCE_DET.CORR_ID =DOC_CORRESPONDENCE.CORR_ID WHERE IDOC_ID =" + iDoc_ID;

                        iRet = oTools.GetData(oTools.Native, strSql, ref oDsLinked_Links, ref strErrMsg);
                        // Only -1 stops the method early, and then rsErr is not set. Other results
                        // go on to the row check.
                        if (iRet == -1)
                        {
                            return iRet;
                        }
                        strSql = null;
                        if (oDsLinked_Links != null && oDsLinked_Links.Tables.Count > 0 &&
                             oDsLinked_Links.Tables[0].Rows.Count > 0)
                        {

                            // The gateway supplies the input schema. The INPUT_MAIN table must
                            // exist in it for the rows below.
                            if (oDoc.GetSchemaLinkCorrespondence(ref dsCorrInput, ref err) != ReturnCode_Nucleus.Success)
                            {
                                throw new Exception(err);
                            }

                            foreach (DataRow drCorr in oDsLinked_Links.Tables[0].Rows)
                            {
                                dr = null;
                                dr = dsCorrInput.Tables["INPUT_MAIN"].NewRow();
                                // PROCESS_ID numbers the rows 1, 2, 3 and so on, in the order the
                                // query returned them. Two parents give 1 and 2.
                                dr["PROCESS_ID"] = ilinkType;
                                dr["PARENT_CORR_ID"] = Convert.ToInt32(drCorr["CORR_ID"].ToString());
                                dr["REPLY_CORR_ID"] = iMail_ID;
                                dsCorrInput.Tables["INPUT_MAIN"].Rows.Add(dr);
                                dsCorrInput.AcceptChanges();
                                ilinkType = ilinkType + 1;
                            }


                            // All parent links are sent in one LinkCorrespondence call after the
                            // loop.
                            if (oDoc.LinkCorrespondence(ref dsCorrInput, ref err) != ReturnCode_Nucleus.Success)
                            {
                                throw new Exception(err);
                            }
                            oAlCorrLINKs.Clear();

                        }





                    }
                }
                else
                {
                    arrLink_Type_ID = new string[1];
                    strSql = new string[1];

                    if (oDoc.GetSchemaLinkCorrespondence(ref dsCorrInput, ref err) != ReturnCode_Nucleus.Success)
                    {
                        throw new Exception(err);
                    }
                    dr = null;
                    dr = dsCorrInput.Tables["INPUT_MAIN"].NewRow();
                    dr["PROCESS_ID"] = 1;
                    // -1 as PARENT_CORR_ID marks a reply that has no parent correspondence.
                    dr["PARENT_CORR_ID"] = -1;
                    dr["REPLY_CORR_ID"] = iMail_ID;
                    dsCorrInput.Tables["INPUT_MAIN"].Rows.Add(dr);
                    dsCorrInput.AcceptChanges();

                    if (oDoc.LinkCorrespondence(ref dsCorrInput, ref err) != ReturnCode_Nucleus.Success)
                    {
                        throw new Exception(err);
                    }

                }



            }
            catch (Exception ex)
            {
                iRet = -1;
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");

                }
                catch
                {
                }
                // Failures set rsErr and return -1. A logging failure cannot hide that result.
                return iRet;
            }
            iRet = 1;
            return iRet;
        }


        /// <summary>
        /// Lets the user pick an existing correspondence (when oDsReply is null) and records it as
        /// the reply of each correspondence document in sIdocIds (comma separated). 1 = success,
        /// 0 = nothing picked, -1 = failure.
        /// </summary>
        public Int32 AddExisitingCorrespondenceReply(string sIdocIds, ref String rsErr, DataSet oDsReply)
        {
            // oDsParents is filled by RunSql with the correspondence ids of the selected
            // documents.
            DataSet oDsParents = null;
            try
            {
                // When no reply set is passed in, the user picks one through Get_Documents. Only
                // the first picked row is used.
                if (oDsReply == null && Get_Documents(ref oDsReply, ref rsErr, false) != 1) return -1;
                if (oDsReply == null || oDsReply.Tables.Count == 0 || oDsReply.Tables[0].Rows.Count == 0) return 0;
                int iReplyDocId = Convert.ToInt32(oDsReply.Tables[0].Rows[0]["IDOC_ID"]);
                List<int> aiDocIds = new List<int>();
                // Entries that do not parse are skipped, so "12, 15,x" gives 12 and 15.
                // int.TryParse accepts the surrounding spaces.
                foreach (string sId in sIdocIds.Split(','))
                {
                    int iId;
                    if (int.TryParse(sId, out iId)) aiDocIds.Add(iId);
                }
                // Refuses to make a document a reply to itself and returns M_3877 as the error.
                if (aiDocIds.Contains(iReplyDocId))
                {
                    rsErr = WMsg.MsgManager.GetMessage("M_3877");
                    return -1;
                }
                // All parent correspondences are fetched in one query through the array parameter,
                // in ascending CORR_ID order.
                if (RunSql("SELECT CORR_ID FROM DOC_CORRESPONDENCE WHERE IDOC_ID = ANY(@p0) ORDER BY CORR_ID", ref oDsParents, ref rsErr, aiDocIds.ToArray()) != 1)
                    throw new Exception(rsErr);
                foreach (DataRow oDr in oDsParents.Tables[0].Rows)
                    if (LinkCorrespondenceReply(Convert.ToInt32(oDr["CORR_ID"]), iReplyDocId, ref rsErr) != 1) return -1;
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
        /// Records the correspondence picked in roDsReply as the reply of correspondence iCorrId
        /// (document iIdocId) and puts it into the same group (iObjectType/iObjectId as the
        /// original's link). 1 = success, -1 = failure.
        /// </summary>
        public Int32 AddExisitingCorrespondenceReply(int iIdocId, int iCorrId, int iParentCorrId, int iGroupCorrId, String sGroupCaption, int iObjectType, int iObjectId, ref DataSet roDsReply, ref String rsErr)
        {
            try
            {
                // 0 means nothing was picked. 1 and -1 come from the linking steps below.
                if (roDsReply == null || roDsReply.Tables.Count == 0 || roDsReply.Tables[0].Rows.Count == 0) return 0;
                int iReplyDocId = Convert.ToInt32(roDsReply.Tables[0].Rows[0]["IDOC_ID"]);
                // First links the reply directly under iCorrId. AddCorrespondenceReply then links
                // it again under every correspondence of iIdocId, because iCorrId is passed as its
                // parent argument.
                if (LinkCorrespondenceReply(iCorrId, iReplyDocId, ref rsErr) != 1) return -1;
                // LinkCorrespondenceReply has already confirmed that the reply document has a
                // correspondence, so this lookup is expected to find one.
                object oReplyCorr = RunScalar("SELECT CORR_ID FROM DOC_CORRESPONDENCE WHERE IDOC_ID = @p0", ref rsErr, iReplyDocId);
                return AddCorrespondenceReply(iIdocId, Convert.ToInt32(oReplyCorr), iCorrId, iGroupCorrId, sGroupCaption, iObjectType, iObjectId, -1, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", "DocumentTools", " Document");
                return -1;
            }
        }

        /// <summary>
        /// Looks up the reply document's correspondence and writes one link from iParentCorrId to
        /// it. A reply document with no correspondence returns -1 with M_7814. Gateway failures
        /// throw, so callers must catch them.
        /// </summary>
        private int LinkCorrespondenceReply(int iParentCorrId, int iReplyDocId, ref string rsErr)
        {
            DataSet dsCorrInput = new DataSet();
            Nucleus_GateWay.cDocument oDoc = new Nucleus_GateWay.cDocument(ref oTools);
            object oReplyCorr = RunScalar("SELECT CORR_ID FROM DOC_CORRESPONDENCE WHERE IDOC_ID = @p0", ref rsErr, iReplyDocId);
            if (oReplyCorr == null || oReplyCorr == DBNull.Value)
            {
                rsErr = WMsg.MsgManager.GetMessage("M_7814");
                return -1;
            }
            if (oDoc.GetSchemaLinkCorrespondence(ref dsCorrInput, ref rsErr) != ReturnCode_Nucleus.Success) throw new Exception(rsErr);
            DataRow dr = dsCorrInput.Tables["INPUT_MAIN"].NewRow();
            // PROCESS_ID is always 1 because each call sends only one link row.
            dr["PROCESS_ID"] = 1;
            dr["PARENT_CORR_ID"] = iParentCorrId;
            dr["REPLY_CORR_ID"] = Convert.ToInt32(oReplyCorr);
            dsCorrInput.Tables["INPUT_MAIN"].Rows.Add(dr);
            dsCorrInput.AcceptChanges();
            if (oDoc.LinkCorrespondence(ref dsCorrInput, ref rsErr) != ReturnCode_Nucleus.Success) throw new Exception(rsErr);
            return 1;
        }
    }
        #endregion
}
