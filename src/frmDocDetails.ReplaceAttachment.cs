/*
 * Replaces, validates and opens associated documents listed in the xtlAD tree of the document
 * details form. Replace reads the selected node's ID (column 1) and associated type (column 2) and
 * stops on group header rows. Most types are replaced directly through DocumentTools or
 * ReplaceAssoDocument, after which the node and the cached oDsAssociated table behind xtlRD are
 * refreshed. Specter, related and PP files instead go through ShowPickFile and the
 * frmAddAssoicated dialog, with the form field sBrowsed linking the pick to the write-back.
 * ValidateAttachmentOperation returns 1 or -1 for an attach by type, and ShowDetails opens the
 * selected document and syncs or removes its node.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Shared;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;

namespace Document
{
    // class representing Document Associated Details
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// method to replace Associated File, replaces only for SC and PP associated types
        /// </summary>
        private void Replace()
        {
            // Taken from column 1 of the selected xtlAD node; it stays 0 when that cell is empty,
            // and 0 blocks both replace paths below.
            int iReplacedSource = 0;    // Replaced Document source ID
            // In the first path only Get_DocumentDetails sets this to 1; the ReplaceAssoDocument
            // route leaves it at -1, so the refresh that tests for 1 does not run there. The
            // dialog path reuses it for GetDate.
            int iStatus = -1;           // to hold method status
            // -1 means no revision was read; the reservation and access checks need a value of 0
            // or more.
            int iRevNo = -1;            // Document Revision
            string sQry = string.Empty; // holds the query text
            // Receives GENO_KEY of the current revision; an empty value triggers the view-access
            // check, and in the dialog path the value is later converted to an integer for
            // ShowPickFile.
            string sReserveBy = string.Empty;   // Holds the user who has covered out the Document record
            DocumentTools oDocTools = new DocumentTools(ref oTools);    // Create object of DocumentTools class
            string sErr = string.Empty; // local variable to handle error message
            DataSet oDs = new DataSet();    // Data set to handle the files that are replaced in cl_doc_info_asso table
            DataSet oOriginalDs = new DataSet();    // Data set to handle the files that are given as input for copying to viewer
            string sReplaceErr = string.Empty;    // to hold the error message of the replace operation
            string[] sMessageArr = new string[1];
            string[] sDocIDArr = new string[1];
            // Set only for SpectorFiles, RelatedFiles and PP; it decides between the direct
            // replace path and the dialog path.
            bool bIsAllowed = false;
            // Stays -1 until column 2 is read; a stored value of -1 sends the first path to
            // ReplaceAssoDocument instead of Replace_Doc.
            int iAssoType = -1;
            // Used for the ViewDocument check on the main document in both paths.
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
            bool bHasAccess = false;
            try
            {
                // Do not allow to replace the CLIENT COMMENTS->SQAUAD CHECK COMMENTS 
                // SQUAD CHECK COMMENTS->CLIENT COMMENTS
                if (xtlAD.Selection[0].GetValue(0).ToString().Length > 0 && xtlAD.Selection[0].GetValue(0).ToString().Equals("CLIENT COMMENTS")
                    && xtlAD.Selection[0].GetValue(5).ToString().Equals(string.Empty))
                {
                    if (!xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3380"), oTools.ApplicationName,
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2567"), oTools.ApplicationName,
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }

                }
                else if (xtlAD.Selection[0].GetValue(0).ToString().Length > 0 && xtlAD.Selection[0].GetValue(0).ToString().Equals("SQUAD CHECK COMMENTS")
                    && xtlAD.Selection[0].GetValue(5).ToString().Equals(string.Empty))
                {
                    if (!xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3386"), oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2555"), oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                }
                else if (xtlAD.Selection[0].GetValue(0).ToString().Length > 0 && xtlAD.Selection[0].GetValue(5).ToString().Equals(string.Empty))
                {
                    if (xtlAD.Selection[0].GetValue(0).ToString().Equals("RELATED FILES"))
                    {
                        if (!xtlAD.Selection[0].HasChildren)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_8105"), oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        if (xtlAD.Selection[0].HasChildren)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_8108"), oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                    if (xtlAD.Selection[0].GetValue(0).ToString().Equals("SPECTER"))
                    {
                        if (!xtlAD.Selection[0].HasChildren)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_8104"), oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        if (xtlAD.Selection[0].HasChildren)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_8107"), oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                    if (xtlAD.Selection[0].GetValue(0).ToString().Equals("COMMENTS"))
                    {
                        if (!xtlAD.Selection[0].HasChildren)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_8106"), oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        if (xtlAD.Selection[0].HasChildren)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_8109"), oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                }
                // Replace works on the first selected node only; with an empty tree or no
                // selection nothing more happens apart from the finally block.
                if (xtlAD.Nodes.Count > 0 && xtlAD.Selection.Count > 0)
                {
                    // Convert.ToString turns a null cell into an empty string, so a node without
                    // an ID leaves iReplacedSource at 0 and iAssoType at -1; column 2 is converted
                    // only when column 1 holds a value.
                    if (Convert.ToString(xtlAD.Selection[0].GetValue(1)) != "")
                    {
                        iReplacedSource = Convert.ToInt32(xtlAD.Selection[0].GetValue(1).ToString());
                        iAssoType = Convert.ToInt32(xtlAD.Selection[0].GetValue(2).ToString());
                    }

                    if (iAssoType == (int)NucleusEnumerators.Document.AssociatedType.SpectorFiles
                        || iAssoType == (int)NucleusEnumerators.Document.AssociatedType.RelatedFiles
                        || iAssoType == (int)NucleusEnumerators.Document.AssociatedType.PP)
                    {
                        bIsAllowed = true;
                    }
                    // Direct replace path for every other associated type. When the current
                    // revision's GENO_KEY is empty the user must hold ViewDocument access on the
                    // main document, or the method stops with the security message.
                    if (!bIsAllowed && iReplacedSource != 0)
                    {
                        // Without revision nodes iRevNo stays -1 and the whole reservation check
                        // is skipped.
                        if (xtlDocRev.Nodes.Count > 0)
                        {
                            iRevNo = Convert.ToInt32(xtlDocRev.Selection[0]["INT_REV_NO"].ToString());  // get int_rev_no from document revision tree
                        }
                        // iDocID here is the form's main document ID, not the associated one held
                        // in iReplacedSource.
                        if (iRevNo >= 0 && iDocID > 0)
                        {
                            //Query to get Check out details
                            sQry = "SELECT GENO_KEY FROM DOC_INFO WHERE IDOC_ID=" + iDocID.ToString() + " AND INT_REV_NO=" + iRevNo.ToString();
                            oTools.GetFieldValue(sQry, ref sReserveBy, ref sErr);
                            if (DBNull.Value.Equals(sReserveBy) || !(sReserveBy.Length > 0))
                            {
                                //Document Viewing
                                bHasAccess = false;
                                bHasAccess = oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, iDocID,
                                                                        oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ViewDocument, ref sErr);
                                if (!(bHasAccess))
                                {
                                    // The exception carries sErr to the outer handler, which shows
                                    // it only when it is not blank.
                                    throw new Exception(sErr); //if no se then
                                }
                            }
                        }
                        // Type -1 is replaced through ReplaceAssoDocument and is refused with
                        // M_9551 when the form was opened for an older revision.
                        if (iAssoType == -1)
                        {
                            if (iCalledForOldRev)
                            {
                                throw new Exception(WMsg.MsgManager.GetMessage("M_9551"));
                            }
                            ReplaceAssoDocument(iReplacedSource, ref oOriginalDs, ref sReplaceErr);
                            // Any non-blank error text counts as failure, whatever
                            // ReplaceAssoDocument put into oOriginalDs.
                            if (!(sReplaceErr == "" || sReplaceErr.Length <= 0))
                                throw new Exception(sReplaceErr);
                        }
                        else
                        {
                            // Replace_Doc signals failure with a value below 1; on success the
                            // replaced document's details are reloaded into oDs so the tree and
                            // cache can show the new file.
                            if (oDocTools.Replace_Doc(iReplacedSource, ref oOriginalDs, ref sReplaceErr) < 1)
                                throw new Exception(sReplaceErr);
                            iStatus = oDocTools.Get_DocumentDetails(iReplacedSource, ref oDs, ref sErr);
                        }

                        // The refresh runs only after a successful reload that returned exactly
                        // one row; zero or several rows leave the node and the cached tables as
                        // they were.
                        if (iStatus == 1 && oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count == 1)
                        {
                            // Each column is checked before use, so a reload without
                            // DOC_DESCRIPTION or ORIGINAL_F_NAME still updates whatever is
                            // present.
                            if (oDs.Tables[0].Columns.Contains("DOC_DESCRIPTION"))
                                xtlAD.Selection[0]["Type"] = oDs.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString().Trim();
                            if (oDs.Tables[0].Columns.Contains("ORIGINAL_F_NAME"))
                                xtlAD.Selection[0]["DISP_NAME"] = oDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString().Trim();
                            // Commits the cell edits on the selected node before the cached data
                            // is touched.
                            xtlAD.EndCurrentEdit();
                            // Stays empty when the condition below is false, and then no cached
                            // table is updated.
                            string sAssoTableName = "";
                            // The condition is true only when iFocusedAssoType is ASSOCIATED_CLIENT_COMMENT,
                            // ASSOCIATED_SQUAD_CHECKED or REFERENCE_DOCUMENTS. Each value picks the cached
                            // table that feeds xtlRD.
                            if (!(iFocusedAssoType != (int)eAttachmentType.ASSOCIATED_CLIENT_COMMENT && iFocusedAssoType != (int)eAttachmentType.ASSOCIATED_SQUAD_CHECKED) || (iFocusedAssoType == (int)eAttachmentType.REFERENCE_DOCUMENTS))
                            {
                                if (iFocusedAssoType == (int)eAttachmentType.ASSOCIATED_CLIENT_COMMENT)
                                    sAssoTableName = "ASSO_CLIENT_COMMENT";
                                else if (iFocusedAssoType == (int)eAttachmentType.ASSOCIATED_SQUAD_CHECKED)
                                    sAssoTableName = "ASSO_SQUAD_CHECK";
                                else
                                    sAssoTableName = "ASSO_DOC_REFERENCES";
                                // The cache must exist and hold the chosen table; otherwise xtlRD
                                // keeps its current binding.
                                if (oDsAssociated != null && oDsAssociated.Tables.Count > 0 && oDsAssociated.Tables.Contains(sAssoTableName))
                                {
                                    DataRow[] dr;
                                    if (oDsAssociated.Tables[sAssoTableName].Rows.Count > 0)
                                    {
                                        // DataTable.Select filters by expression, and only the
                                        // first matching row is updated, so duplicate DOC_ID_ASSO
                                        // rows keep their old values. FILE_TYPE, FILE_ID and
                                        // ORIGINAL_F_NAME are read from oDs without a column
                                        // check, so the reload must carry all three.
                                        dr = oDsAssociated.Tables[sAssoTableName].Select("DOC_ID_ASSO=" + iReplacedSource.ToString());
                                        if (dr.Length > 0)
                                        {
                                            // Values are stored upper-cased; for example, a
                                            // FILE_TYPE of pdf is written to FILE_ICONS as PDF.
                                            dr[0]["FILE_ICONS"] = oDs.Tables[0].Rows[0]["FILE_TYPE"].ToString().ToUpper();
                                            dr[0]["FILE_ID"] = oDs.Tables[0].Rows[0]["FILE_ID"].ToString().ToUpper();
                                            dr[0]["ORIGINAL_F_NAME"] = oDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString().ToUpper();
                                        }
                                    }
                                    // DOC_REFERENCES rows are matched on REF_IDOC_ID rather than
                                    // DOC_ID_ASSO, and only FILE_ID and ORIGINAL_F_NAME are copied
                                    // there, not the icon.
                                    if (iFocusedAssoType == -1)//pp
                                    {
                                        if (oDsAssociated.Tables.Contains("DOC_REFERENCES") && oDsAssociated.Tables["DOC_REFERENCES"].Rows.Count > 0)
                                        {
                                            dr = oDsAssociated.Tables["DOC_REFERENCES"].Select("REF_IDOC_ID=" + iReplacedSource.ToString());
                                            if (dr.Length > 0)
                                            {
                                                dr[0]["FILE_ID"] = oDs.Tables[0].Rows[0]["FILE_ID"].ToString().ToUpper();
                                                dr[0]["ORIGINAL_F_NAME"] = oDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString().ToUpper();
                                            }
                                        }
                                    }
                                    // AcceptChanges marks the edited rows as unchanged so they do
                                    // not remain pending modifications in the cache; only this
                                    // table is accepted, not DOC_REFERENCES.
                                    oDsAssociated.Tables[sAssoTableName].AcceptChanges();
                                    // Rebinding to the table's DefaultView and refreshing makes
                                    // xtlRD redraw with the new file name and icon.
                                    xtlRD.DataSource = oDsAssociated.Tables[sAssoTableName].DefaultView;
                                    xtlRD.Refresh();
                                }
                            }
                        }
                    }
                    else if (bIsAllowed && iReplacedSource != 0)  // SC, PP
                    {
                        Nucleus_GateWay.cDocument oDocument = null;
                        //Checking Out of Document
                        try
                        {
                            oDocument = new Nucleus_GateWay.cDocument(ref oTools);
                            // Unlike the first path there is no node-count check here; with no
                            // selected revision the read throws, and the catch below rethrows it
                            // so it reaches the outer handler.
                            iRevNo = Convert.ToInt32(xtlDocRev.Selection[0]["INT_REV_NO"].ToString());  // get int_rev_no from document revision tree

                            if (iRevNo >= 0 && iDocID > 0)
                            {
                                //Query to get Check out details
                                sQry = "SELECT GENO_KEY FROM DOC_INFO WHERE IDOC_ID=" + iDocID.ToString() + " AND INT_REV_NO=" + iRevNo.ToString();
                                oTools.GetFieldValue(sQry, ref sReserveBy, ref sErr);
                                // When the revision has no GENO_KEY, view access is required and
                                // the value is read again from DOC_INFO and DOC_INFO_REV together,
                                // so a key stored only in the revision table is also found.
                                if (DBNull.Value.Equals(sReserveBy) || !(sReserveBy.Length > 0))
                                {
                                    //Document Viewing
                                    bHasAccess = false;
                                    bHasAccess = oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, iDocID,
                                                                            oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ViewDocument, ref sErr);
                                    if (!(bHasAccess))
                                    {
                                        throw new Exception(sErr); //if no se then
                                    }

                                    //Query to get Check out details
                                    sQry = "SELECT GENO_KEY FROM DOC_INFO WHERE IDOC_ID=" + iDocID.ToString() + " AND INT_REV_NO=" + iRevNo.ToString() +
                                        " UNION ALL SELECT GENO_KEY FROM DOC_INFO_REV WHERE IDOC_ID=" + iDocID.ToString() + " AND INT_REV_NO=" + iRevNo.ToString();
                                    oTools.GetFieldValue(sQry, ref sReserveBy, ref sErr);
                                }
                            }
                        }
                        catch (Exception exp)
                        {
                            // Only the message survives; the outer handler logs this new
                            // exception, not the original one.
                            throw new Exception(exp.Message);
                        }

                        string sUpdateQry = string.Empty;
                        string sFileID = string.Empty;
                        int iAssoDocID = 0;
                        // Looks up the stored file of the associated document; a missing or
                        // non-positive FILE_ID ends the method without a message.
                        sUpdateQry = "SELECT FILE_ID FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO=" + iReplacedSource.ToString();
                        oTools.GetFieldValue(sUpdateQry, ref sFileID, ref sErr);
                        iAssoDocID = oTools.ConvertToInt(sFileID);
                        if (!(iAssoDocID > 0))
                            return;

                        // Cleared before ShowPickFile so that a path left over from an earlier
                        // pick cannot pass for a new one once the dialog closes.
                        sBrowsed = string.Empty;
                        //From form load associated can not be null, since validation present
                        ShowPickFile(Convert.ToInt32(sReserveBy), iAssoType, null);
                        // A one-row table with Type, File Name and Purpose carries the node's
                        // current values into the dialog through oDrAssoDtls; after the dialog the
                        // code checks whether that row is still set.
                        DataTable oAssociatedDt = new DataTable();
                        DataRow oAssociatedDr = null;
                        oAssociatedDt.Columns.Add("Type", typeof(string));
                        oAssociatedDt.Columns.Add("File Name", typeof(string));
                        oAssociatedDt.Columns.Add("Purpose", typeof(string));
                        oAssociatedDt.AcceptChanges();
                        oAssociatedDr = oAssociatedDt.NewRow();
                        oAssociatedDr["Type"] = xtlAD.Selection[0]["Type"].ToString();
                        // DISP_NAME is copied only when the cell is not null; otherwise File Name
                        // stays DBNull.
                        if (xtlAD.Selection[0]["DISP_NAME"] != null)
                            oAssociatedDr["File Name"] = xtlAD.Selection[0]["DISP_NAME"].ToString();
                        oAssociatedDr["Purpose"] = xtlAD.Selection[0]["Purpose"].ToString();
                        oAssociatedDt.Rows.Add(oAssociatedDr);

                        frmAddAssoicated oViewForm = new frmAddAssoicated(iAssoType, iDocID, iReplacedSource,
                                                                        iAssoDocID, true, ref oTools, sBrowsed);
                        //8285 ALM_TKT_Issue_Fix_Resolution_Form_location_Appears_to_left
                        //8287 ALM_TKT_Issue_Fix_Resolution_Fixtime_loads_in_a_different_location
                        oViewForm.StartPosition = FormStartPosition.CenterScreen;

                        oViewForm.oDrAssoDtls = oAssociatedDr;
                        // Modal; the write-back below runs only after the dialog closes.
                        oViewForm.ShowDialog();
                        // Write-back needs both a picked path in sBrowsed and a row still present;
                        // if either is missing the node is left unchanged.
                        if (!(sBrowsed.Equals(string.Empty)) && oViewForm.oDrAssoDtls != null)
                        {
                            //PM-3829 : To Handle if the value entered for the 'Replace' selection is having forward slash
                            xtlAD.Selection[0]["DISP_NAME"] = Path.GetFileName(oViewForm.oDrAssoDtls["File Name"].ToString().Trim());
                            xtlAD.Selection[0]["Type"] = oViewForm.oDrAssoDtls["Type"].ToString();
                            xtlAD.Selection[0]["Purpose"] = oViewForm.oDrAssoDtls["Purpose"].ToString();
                            string curr_datetime = "";
                            // GetDate returns 1 on success; on failure the error is shown but the
                            // method goes on, and whatever curr_datetime then holds is still
                            // written to LAST_MODIFIED_ON.
                            iStatus = oTools.GetDate(ref curr_datetime, ref sErr);
                            if (iStatus != 1)
                            {
                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                // Parses the returned date text and rewrites it in the user's
                                // local date-time format.
                                curr_datetime = Convert.ToDateTime(curr_datetime).ToString(oTools.sLocalDateTimeFormat);
                            }
                            // An empty Type from the dialog replaces the node's Type with
                            // "Attached by" plus the user name, overwriting the value just copied;
                            // a non-empty Type is also copied to DESCRIPTION.
                            if ((oViewForm.oDrAssoDtls["Type"] == DBNull.Value) || (oViewForm.oDrAssoDtls["Type"].ToString() == string.Empty) || oViewForm.oDrAssoDtls["Type"].ToString() == "")
                                xtlAD.Selection[0]["Type"] = "Attached by " + oTools.UserName;
                            else
                                xtlAD.Selection[0]["DESCRIPTION"] = oViewForm.oDrAssoDtls["Type"].ToString();
                            xtlAD.Selection[0]["LAST_MODIFIED_BY"] = oTools.UserName;
                            xtlAD.Selection[0]["LAST_MODIFIED_ON"] = curr_datetime;
                            xtlAD.EndCurrentEdit();
                        }
                        // bDialogResultOK is read after Dispose, so the delete below depends only
                        // on that flag, not on whether a file was written back.
                        oViewForm.Dispose();
                        if (oViewForm.bDialogResultOK)
                        {
                            //Delete only spector's supporting files as they will been regenerated with new files                            
                            if (iAssoType == (int)NucleusEnumerators.Document.AssociatedType.SpectorFiles)
                            {
                                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                                if (!(oDocTool.DeleteSignaturesSpectorFilebySpecterid(iReplacedSource, ref sErr) == 1))
                                    throw new System.ApplicationException(sErr);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                try
                {
                    // Blank messages are not shown, so an exception built from an empty sErr
                    // aborts without a dialog but is still logged.
                    if (!exp.Message.Trim().Equals(string.Empty))
                        MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    try
                    {
                        // Failures while logging are swallowed so that the error handler itself
                        // cannot throw.
                        oTools.ErrorLog(exp.ToString(), exp.Message, "Replace", this.Name, " Document");
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }
            finally
            {
                // Runs on every exit, including the early returns, so no picked path outlives this
                // call.
                sBrowsed = string.Empty;
            }
        }

        /// <summary>
        /// Description: Method to validate the check of Attach/ Copy
        /// 12.06.13
        /// For details description kindly refer Validations.txt "2. Copy and Replace an Associated Document into a Revision" Clause.
        /// </summary>
        /// <param name="iAssoicatedType">Source Associated Document Type</param>
        /// <param name="iDocIDAsso">Source Associated Document ID</param>
        /// <param name="iDocID">Document ID</param>
        /// <param name="sErr">Error message string</param>
        /// <returns>1 success, 0 failure</returns>
        private int ValidateAttachmentOperation(int iAssoicatedType, int iDocIDAsso, int iDocID, ref string sErr)
        {
            // Starts at -1 and is set to 1 only on an explicit success; every denial returns -1,
            // and an exception also leaves -1.
            int iRetVal = -1;   // Return value
            string sCheck_OurBy = string.Empty; // OUT_BY
            sErr = string.Empty;    // Error msg
            string sCheck_OurBy_Desc = string.Empty;    // OUT_BY or GENO_KEY
            string sQry = string.Empty;     // Query
            int iDocumentStatus = -1;       // Document Status
            string sReservedBy = string.Empty;  // OUT_BY
            string sMessageArr = string.Empty;  // Error message
            int iRevNo = -1;    // Revision Number
            WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools); // Handle Security for Document
            bool bHasAccess = false;    // Flag to indicate access
            try
            {
                //Use variables and validate whether current user is owner of document.
                DocumentTools oDocumentTools = new DocumentTools(ref oTools); // Create object for Document tools class
                // The revision comes from the selected node of xtlDocRev; with no nodes it stays
                // -1 and the reservation shortcut below is skipped.
                if (xtlDocRev.Nodes.Count > 0)
                {
                    iRevNo = Convert.ToInt32(xtlDocRev.Selection[0]["INT_REV_NO"].ToString());  // get int_rev_no from document revision tree
                }

                // When the revision's GENO_KEY is empty, the result rests on ViewDocument access
                // alone and the type-specific checks are not reached: -1 without access, 1 with
                // it.
                if (iRevNo >= 0 && iDocID > 0)
                {
                    sQry = "SELECT GENO_KEY FROM DOC_INFO WHERE IDOC_ID=" + iDocID.ToString() + " AND INT_REV_NO=" + iRevNo.ToString();
                    oTools.GetFieldValue(sQry, ref sReservedBy, ref sErr);
                    if (DBNull.Value.Equals(sReservedBy) || !(sReservedBy.Length > 0))
                    {
                        //Document Viewing
                        bHasAccess = false;
                        bHasAccess = oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, iDocID,
                                                                oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ViewDocument, ref sErr);
                        if (!(bHasAccess))
                        {
                            iRetVal = -1;
                            return iRetVal; //if no se then
                        }
                        else
                        {
                            // to avoid replace of an associated but attachment is success
                            iRetVal = 1;
                            return iRetVal;
                        }
                    }
                }

                //Validate for the Attach of client comments
                if (iAssoicatedType == (int)NucleusEnumerators.Document.AssociatedType.ClientComments)
                {
                    //Validate whether the associated document is checked out.
                    DataSet oDs_assoDtls = new DataSet();
                    // Preset to 1 so that when iDocIDAsso is 0 or less the lookup is skipped; the
                    // empty DataSet then has no tables, the checkout test does not apply, and only
                    // the AddClientComment permission decides.
                    iDocumentStatus = 1;
                    if (iDocIDAsso > 0)
                        iDocumentStatus = oDocumentTools.Get_DocumentDetails(iDocIDAsso, ref oDs_assoDtls, ref sErr);
                    if (iDocumentStatus == 1)
                    {
                        if (oDs_assoDtls != null)
                        {
                            if (oDs_assoDtls.Tables.Count == 1)
                            {
                                if (oDs_assoDtls.Tables[0].Rows.Count == 1)
                                {
                                    if (!(oDs_assoDtls.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Equals(string.Empty)))
                                    {
                                        sErr = WMsg.MsgManager.GetMessage("M_5475");
                                        iRetVal = -1;
                                        return iRetVal;
                                    }
                                }
                            }
                        }
                    }

                    // Client comments need AddClientComment on the main document, and that result
                    // is returned directly without the Specter or PP checks.
                    bHasAccess = false;
                    bHasAccess = oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, iDocID,
                                                                oTools.LoginName, WSecurity.CSecurity.SecurityAccess.AddClientComment, ref sErr);
                    if (!(bHasAccess))
                    {
                        iRetVal = -1;
                        return iRetVal; //if no se then
                    }
                    else
                    {
                        iRetVal = 1;
                        return iRetVal;
                    }
                }
                else if (iAssoicatedType == (int)NucleusEnumerators.Document.AssociatedType.SquadCheckComments) // Validate for the Attach of Squad Check Comments
                {
                    //Validate whether the associated document is checked out.
                    DataSet oDs_assoDtls = new DataSet();
                    iDocumentStatus = 1;
                    if (iDocIDAsso > 0)
                        iDocumentStatus = oDocumentTools.Get_DocumentDetails(iDocIDAsso, ref oDs_assoDtls, ref sErr);
                    if (iDocumentStatus == 1)
                    {
                        if (oDs_assoDtls != null)
                        {
                            if (oDs_assoDtls.Tables.Count == 1)
                            {
                                if (oDs_assoDtls.Tables[0].Rows.Count == 1)
                                {
                                    if (!(oDs_assoDtls.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Equals(string.Empty)))
                                    {
                                        sErr = WMsg.MsgManager.GetMessage("M_5476");
                                        iRetVal = -1;
                                        return iRetVal;
                                    }
                                }
                            }
                        }
                    }
                    bHasAccess = false;
                    bHasAccess = oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, iDocID,
                                                                oTools.LoginName, WSecurity.CSecurity.SecurityAccess.SquadCheckAdd, ref sErr);
                    if (!(bHasAccess))
                    {
                        iRetVal = -1;
                        if (sErr.Length > 0)
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return iRetVal; //if no se then
                    }
                    else
                    {
                        iRetVal = 1;
                        return iRetVal;
                    }
                }
                else
                {
                    // Security for Specter file Attachment
                    if (iAssoicatedType == (int)NucleusEnumerators.Document.AssociatedType.SpectorFiles)
                    {
                        bHasAccess = false;
                        bHasAccess = oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, iDocID,
                                                                oTools.LoginName, WSecurity.CSecurity.SecurityAccess.SpectorAttachment, ref sErr);
                        // iRetVal is still -1 at this point, so the return is -1 whether or not
                        // sErr is blank.
                        if (!(bHasAccess))
                        {
                            if (sErr.Length > 0) //To avoid the duplication, 9896(Document Modified), 9899(Associated Document unavailable)
                                iRetVal = -1;
                            return iRetVal; //if no se then
                        }
                    }
                    // Security for Source Files Attachment
                    else if (iAssoicatedType == (int)NucleusEnumerators.Document.AssociatedType.RelatedFiles)
                    {
                        // Uses the Nucleus gateway check, created once and kept in oNucSecurity; a
                        // failed call and an access level of NAV both count as denial.
                        NucleusEnumerators.SecurityAccess eAccess = NucleusEnumerators.SecurityAccess.NAV;
                        if (oNucSecurity == null) oNucSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
                        // eSuccess is a form field, so its last value stays visible to other
                        // members after this call.
                        eSuccess = oNucSecurity.CheckSecurity<Shared.NucleusEnumerators.Document.Security>(iDocID,
                            NucleusEnumerators.Nucleus_Objects.Document,
                            NucleusEnumerators.Document.Security.AddEditSourceDocument,
                            oTools.LoginName, ref eAccess, ref sErr);
                        if (eSuccess != NucleusEnumerators.ReturnCode_Nucleus.Success ||
                            eAccess == NucleusEnumerators.SecurityAccess.NAV)
                        {
                            if (sErr.Length > 0)
                                iRetVal = -1;
                            return iRetVal;
                        }
                    }
                    // Security for Attach Invitation 
                    else if (iAssoicatedType == (int)NucleusEnumerators.Document.AssociatedType.PP)
                    {
                        NucleusEnumerators.SecurityAccess eAccess = NucleusEnumerators.SecurityAccess.NAV;
                        if (oNucSecurity == null) oNucSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
                        eSuccess = oNucSecurity.CheckSecurity<Shared.NucleusEnumerators.Document.Security>(iDocID,
                            NucleusEnumerators.Nucleus_Objects.Document,
                            NucleusEnumerators.Document.Security.AttachInvitation,
                            oTools.LoginName, ref eAccess, ref sErr);
                        if (eSuccess != NucleusEnumerators.ReturnCode_Nucleus.Success ||
                            eAccess == NucleusEnumerators.SecurityAccess.NAV)
                        {
                            if (sErr.Length > 0)
                                iRetVal = -1;
                            return iRetVal;
                        }
                    }
                    //Security for attachment of PPR
                    else if (iAssoicatedType == (int)NucleusEnumerators.Document.AssociatedType.PPR)
                    {
                        // PPR is checked against the same AttachInvitation permission as PP.
                        NucleusEnumerators.SecurityAccess eAccess = NucleusEnumerators.SecurityAccess.NAV;
                        if (oNucSecurity == null) oNucSecurity = new Nucleus_GateWay.cSecurity(ref oTools);
                        eSuccess = oNucSecurity.CheckSecurity<Shared.NucleusEnumerators.Document.Security>(iDocID,
                            NucleusEnumerators.Nucleus_Objects.Document,
                            NucleusEnumerators.Document.Security.AttachInvitation,
                            oTools.LoginName, ref eAccess, ref sErr);
                        if (eSuccess != NucleusEnumerators.ReturnCode_Nucleus.Success ||
                            eAccess == NucleusEnumerators.SecurityAccess.NAV)
                        {
                            if (sErr.Length > 0)
                                iRetVal = -1;
                            return iRetVal;
                        }
                    }

                    // Reached by types with no specific check, and by SpectorFiles, RelatedFiles,
                    // PP or PPR when access is granted.
                    iRetVal = 1;
                }
            }
            catch (Exception exp)
            {
                // The exception text becomes sErr for the caller, and iRetVal stays -1.
                sErr = exp.Message;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
            return iRetVal;
        }

        /// <summary>
        /// Open Supported document info
        /// </summary>
        private void ShowDetails()
        {
            // This local hides the form field of the same name and holds the associated document's
            // ID read from column 1.
            int iDocID = 0;         // Holds Document ID
            int iStatus = -1;       // Holds Method Status
            DocumentTools oDocTools = new DocumentTools(ref oTools);    // To handle tools class methods
            string sErr = string.Empty;     // string variable to handle Error message
            DataSet oDocDetailsDs = null;   // To hold Associated Document Details
            string[] sMessageArr = new string[1]; // Message array to hold method values
            string[] sDocIDArr = new string[1]; // Used in method

            try
            {
                // Only the two comment group headers are screened here; other selected rows go
                // straight to reading column 1, and a value that is not an integer raises an
                // exception handled below.
                if (xtlAD.Selection[0].GetValue(0).ToString().Length > 0 && xtlAD.Selection[0].GetValue(0).ToString().Equals("CLIENT COMMENTS")
                    && xtlAD.Selection[0].GetValue(5).ToString().Equals(string.Empty))
                {
                    if (!xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3380"), oTools.ApplicationName,
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2567"), oTools.ApplicationName,
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        return;
                    }

                }
                else if (xtlAD.Selection[0].GetValue(0).ToString().Length > 0 && xtlAD.Selection[0].GetValue(0).ToString().Equals("SQUAD CHECK COMMENTS")
                    && xtlAD.Selection[0].GetValue(5).ToString().Equals(string.Empty))
                {
                    if (!xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3386"), oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (xtlAD.Selection[0].HasChildren)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2555"), oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                }

                if (xtlAD.Nodes.Count > 0 && xtlAD.Selection.Count > 0)
                {
                    iDocID = Convert.ToInt32(xtlAD.Selection[0].GetValue(1).ToString());
                    // The document is opened first and its existence is checked afterwards; a
                    // status other than 1 at either step shows sErr and stops.
                    iStatus = oDocTools.Show(iDocID, ref sErr);
                    if (iStatus != 1)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    else
                    {
                        //Check if the associated document exists.
                        bool bDocExists = false;
                        iStatus = oDocTools.IsDocumentExists(iDocID, ref bDocExists, ref sErr);
                        if (iStatus != 1)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        //Check if doc exists.
                        if (!bDocExists)
                        {
                            // remove the node of the associated document that no longer exists
                            try
                            {
                                // A node whose document no longer exists is removed from xtlAD;
                                // any failure of the removal is ignored and the method returns.
                                xtlAD.Nodes.Remove(xtlAD.Selection[0]);
                            }
                            catch
                            {
                            }
                            return;
                        }
                        // Reloads the details so the node's Type and DISP_NAME match the stored
                        // document; only a single-row result is applied.
                        iStatus = oDocTools.Get_DocumentDetails(iDocID, ref oDocDetailsDs, ref sErr);
                        if (iStatus != 1)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        else
                        {
                            if (oDocDetailsDs.Tables[0].Rows.Count > 0)
                            {
                                if (iStatus == 1 && oDocDetailsDs != null && oDocDetailsDs.Tables.Count > 0 && oDocDetailsDs.Tables[0].Rows.Count == 1)
                                {
                                    xtlAD.Selection[0]["Type"] = oDocDetailsDs.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString().Trim();
                                    // The name comes from DISP_NAME here, whereas Replace reads
                                    // ORIGINAL_F_NAME for the same cell.
                                    xtlAD.Selection[0]["DISP_NAME"] = oDocDetailsDs.Tables[0].Rows[0]["DISP_NAME"].ToString().Trim();
                                    xtlAD.EndCurrentEdit();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                try
                {
                    // Unlike Replace, every exception message is shown here, even a blank one.
                    MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    try
                    {
                        oTools.ErrorLog(exp.ToString(), exp.Message, "ShowDetails", this.Name, " Document");
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Toolbar handler that copies out the selected referenced document; errors from
        /// CopyReferencedDocument are shown and logged instead of leaving the event handler.
        /// </summary>
        private void tsbtnRDCopyout_Click(object sender, EventArgs e)
        {
            try
            {
                CopyReferencedDocument();
            }
            catch (Exception exp)
            {
                try
                {
                    MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    try
                    {
                        oTools.ErrorLog(exp.ToString(), exp.Message, "tsbtnRDCopyout_Click", this.Name, " Document");
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The button on the auto combo editor opens the value list through ShowLovValues; the
        /// message box sits outside the inner try, so only logging errors are swallowed.
        /// </summary>
        private void rpiComboAuto_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try {
                ShowLovValues();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "rpiComboAuto_ButtonClick", this.Name, " Document");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Cancelling QueryPopUp stops the editor's own dropdown from opening, so values are chosen
        /// only through the button click above.
        /// </summary>
        private void rpiComboAuto_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
        }
    }
}
