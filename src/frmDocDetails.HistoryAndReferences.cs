using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Shared;
using WSecurity;
using NucleusGW = Nucleus_GateWay;
using Nucleus_GateWay;
using WBizLogics;
using FileManager;
using CreatePS;
using Lassalle.Flow;

namespace Document
{
    public partial class frmDocDetails : Form
    {
        #region ShowOldVersions
        /// <summary>
        /// Fills oDsOldVersions with the VERSION details of iDocID/iDocRevNo and binds its first
        /// table to xtlOV as a hierarchy. A failed fetch is shown and logged by the inner catch,
        /// but the method still goes on to the post-processing and binding below with whatever
        /// oDsOldVersions holds.
        /// </summary>
        void ShowOldVersions()
        {
            int iReturn = -1;
            string sErrCap = "";
            string[] sArrFields = new string[1];

            try
            {
                // The status text set here stays visible until the finally block calls
                // oTools.Msg() with no argument.
                this.oTools.Msg(WMsg.MsgManager.GetMessage("9095"));
                Cursor.Current = Cursors.WaitCursor;
                string sRevFilterCondn = string.Empty;

                //explicitly filtering since DOC_INFO_VER has duplicate file_ids for different revisions
                if (this.iCalledForOldRev)
                    sRevFilterCondn = " AND DOC_INFO_VER.INT_REV_NO=" + this.iDocRevNo.ToString();
                else
                    sRevFilterCondn = string.Empty;

                try
                {
                    string sAssocMessage = string.Empty;
                    string sMessage = string.Empty;
                    string sError = string.Empty;
                    // Only VERSION is requested, so the first table of the returned dataset is
                    // expected to hold version rows with FILE_ID, PARENT_FILEID, VERSION_NO,
                    // ORIGINAL_F_NAME, FILE_ICONS, FILE_UPLOADED_ON and CREATED_ON, all of which
                    // are used below.
                    List<Shared.NucleusEnumerators.Document.DocumentProperties> DocProps = new List<Shared.NucleusEnumerators.Document.DocumentProperties>();
                    Nucleus_GateWay.cDocument oGetDocDetails = new Nucleus_GateWay.cDocument(ref oTools);
                    Shared.NucleusEnumerators.ReturnCode_Nucleus iOut = Shared.NucleusEnumerators.ReturnCode_Nucleus.NONE;

                    DocProps.Add(Shared.NucleusEnumerators.Document.DocumentProperties.VERSION);
                    // The dataset is passed by ref, so the gateway fills or replaces the form's
                    // oDsOldVersions, and sError carries its message when the call does not
                    // succeed.
                    iOut = oGetDocDetails.GetDocumentDetails(this.iDocID, this.iDocRevNo, DocProps, ref oDsOldVersions, ref sError);

                    // Any code other than SUCCESS, including the initial NONE, is turned into an
                    // exception so that the catch below reports sError in a message box and writes
                    // it to the error log.
                    if (iOut != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        throw new Exception(sError);
                    }

                    iReturn = 1;

                    if (iReturn != 1)
                    {
                        MessageBox.Show(sErrCap, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    try { this.oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "Document"); }
                    catch { }
                }

                // Post-processing runs only when there is a first table with at least one row; an
                // empty result goes straight to binding.
                if (oDsOldVersions != null && oDsOldVersions.Tables.Count > 0 && (oDsOldVersions.Tables[0].Rows.Count > 0))
                {
                    DataRow dr = null;
                    //Setting Up Image Indexes (by ext)
                    for (int rCnt = 0; rCnt < oDsOldVersions.Tables[0].Rows.Count; rCnt++)
                    {
                        dr = oDsOldVersions.Tables[0].Rows[rCnt];
                        try
                        {
                            // The icon key is the upper-cased extension with its dot. For example,
                            // "Plan.dwg" gives ".DWG", and a name with no extension gives an empty
                            // string. If this throws, the error is logged and the row keeps its
                            // previous FILE_ICONS value.
                            dr["FILE_ICONS"] = System.IO.Path.GetExtension(dr["ORIGINAL_F_NAME"].ToString()).ToUpper();
                        }
                        catch (Exception expExt)
                        {
                            try { this.oTools.ErrorLog(expExt.ToString(), expExt.Message, "UpdateDocAssoAndRelations", this.Name, "Documents"); }
                            catch { }
                        }

                        //Accepting dv so that image fields changes get reflected
                        dr.AcceptChanges();
                        // Rows with no upload date, either DBNull or an empty string, take
                        // CREATED_ON instead. Because this assignment comes after AcceptChanges, a
                        // row filled in this way is left in the Modified state.
                        if ((oDsOldVersions.Tables[0].Rows[rCnt]["FILE_UPLOADED_ON"] == System.DBNull.Value)
                             || (oDsOldVersions.Tables[0].Rows[rCnt]["FILE_UPLOADED_ON"].ToString() == ""))
                        {
                            oDsOldVersions.Tables[0].Rows[rCnt]["FILE_UPLOADED_ON"] = oDsOldVersions.Tables[0].Rows[rCnt]["CREATED_ON"];
                        }
                    }
                }

                try
                {
                    // The key combines FILE_ID, INT_REV_NO and VERSION_NO because one file id can
                    // appear under several revisions and versions. Duplicate triples, or a missing
                    // table, throw here and are reported by the catch below, and the tree is then
                    // not rebound.
                    oDsOldVersions.Tables[0].PrimaryKey = new DataColumn[] { oDsOldVersions.Tables[0].Columns["FILE_ID"] , oDsOldVersions.Tables[0].Columns["INT_REV_NO"], oDsOldVersions.Tables[0].Columns["VERSION_NO"] };
                    xtlOV.ClearSorting();

                    // Sorting VERSION_NO descending puts the newest version at the top of each
                    // level.
                    xtlOV.Columns["VERSION_NO"].SortOrder = SortOrder.Descending;
                    // DataSource is cleared before the key and parent fields change and is then
                    // reassigned, so the tree rebuilds its nodes from the view with PARENT_FILEID
                    // rows nested under the FILE_ID they refer to.
                    xtlOV.DataSource = null;
                    xtlOV.KeyFieldName = "FILE_ID";
                    xtlOV.ParentFieldName = "PARENT_FILEID";
                    xtlOV.RootValue = null;
                    xtlOV.DataSource = oDsOldVersions.Tables[0].DefaultView;
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    try { this.oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "Document"); }
                    catch { }
                }


                //assigning buttons for versions history menu toolstrip
                if (xtlOV.Nodes.Count == 0)
                {
                    // Nodes.Count counts only top-level nodes, so all five version-history buttons
                    // are disabled only when the bound view produced no root node.
                    tsbRevokeVH.Enabled = false;
                    tsbCompareLatestVH.Enabled = false;
                    tsbCompareVH.Enabled = false;
                    tsbCopyOutVH.Enabled = false;
                    tsbViewVH.Enabled = false;
                }
                else
                {
                    tsbRevokeVH.Enabled = true;
                    tsbCompareLatestVH.Enabled = true;
                    tsbCompareVH.Enabled = true;
                    tsbCopyOutVH.Enabled = true;
                    tsbViewVH.Enabled = true;
                }
            }
            catch (Exception exp)
            {
                // This outer catch shows the error but does not log it, unlike the inner handlers.
                MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                // Runs after every path, including the early return above, clearing the status
                // text and restoring the cursor.
                this.oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region ShowOldRevisions
        /// <summary>
        /// Same flow as ShowOldVersions, but for REVISION details into oDsOldRevisions and the
        /// xtlOR tree. It also records in iTabVisited_RevisionHistory that the tab has been loaded.
        /// </summary>
        void ShowOldRevisions()
        {
            int iReturn = -1;
            string sErrCap = "";
            string[] sArrFields = new string[1];

            try
            {
                this.oTools.Msg(WMsg.MsgManager.GetMessage("9097"));
                Cursor.Current = Cursors.WaitCursor;

                // On a repeat visit (the flag is set to 1 at the end of an earlier completed
                // call), four buttons are enabled up front. The node-count check further down sets
                // all of them again anyway.
                if (iTabVisited_RevisionHistory == 1)
                {
                    tsbViewSpecterRH.Enabled = true;
                    tsbAnnotationsRH.Enabled = true;
                    tsbCopyOutRH.Enabled = true;
                    tsbViewRH.Enabled = true;
                }

                try
                {
                    string sAssocMessage = string.Empty;
                    string sMessage = string.Empty;
                    string sError = string.Empty;
                    List<Shared.NucleusEnumerators.Document.DocumentProperties> DocProps = new List<Shared.NucleusEnumerators.Document.DocumentProperties>();
                    Nucleus_GateWay.cDocument oGetDocDetails = new Nucleus_GateWay.cDocument(ref oTools);
                    Shared.NucleusEnumerators.ReturnCode_Nucleus iOut = Shared.NucleusEnumerators.ReturnCode_Nucleus.NONE;

                    DocProps.Add(Shared.NucleusEnumerators.Document.DocumentProperties.REVISION);
                    // Same request shape as the versions call, with only REVISION in the property
                    // list, and the result written into oDsOldRevisions by ref.
                    iOut = oGetDocDetails.GetDocumentDetails(this.iDocID, this.iDocRevNo, DocProps, ref oDsOldRevisions, ref sError);

                    // A non-SUCCESS code is shown and logged by the inner catch, and execution
                    // still continues to the binding with the dataset's current contents.
                    if (iOut != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS)
                    {
                        throw new Exception(sError);
                    }

                    iReturn = 1;

                    if (iReturn != 1)
                    {
                        MessageBox.Show(sErrCap, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }


                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    try { this.oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "Document"); }
                    catch { }
                }

                if (oDsOldRevisions != null && oDsOldRevisions.Tables.Count > 0 && (oDsOldRevisions.Tables[0].Rows.Count > 0))
                {
                    DataRow dr = null;
                    //Setting Up Image Indexes (by ext)
                    for (int rCnt = 0; rCnt < oDsOldRevisions.Tables[0].Rows.Count; rCnt++)
                    {
                        dr = oDsOldRevisions.Tables[0].Rows[rCnt];
                        try
                        {
                            // Same extension-based icon key as in ShowOldVersions, for example
                            // "Spec.PDF" gives ".PDF". Unlike the versions path, no
                            // FILE_UPLOADED_ON fallback is applied to revisions.
                            dr["FILE_ICONS"] = System.IO.Path.GetExtension(dr["ORIGINAL_F_NAME"].ToString()).ToUpper();
                        }
                        catch (Exception expExt)
                        {
                            try { this.oTools.ErrorLog(expExt.ToString(), expExt.Message, "UpdateDocAssoAndRelations", this.Name, "Documents"); }
                            catch { }
                        }

                        //Accepting dv so that image fields changes get reflected
                        dr.AcceptChanges();
                    }

                    // After the loop the whole dataset is accepted, so every row ends up Unchanged
                    // before binding.
                    oDsOldRevisions.AcceptChanges();
                }
                // The key here is FILE_ID plus INT_REV_NO only, giving one row per file per
                // revision. This binding is not wrapped in its own try, so a null dataset, missing
                // table or duplicate key goes to the outer catch and skips the button update and
                // the visited flag.
                oDsOldRevisions.Tables[0].PrimaryKey = new DataColumn[] { oDsOldRevisions.Tables[0].Columns["FILE_ID"], oDsOldRevisions.Tables[0].Columns["INT_REV_NO"] };
                xtlOR.ClearSorting();
                // Revisions are listed newest first.
                xtlOR.Columns["REVISION_NO"].SortOrder = SortOrder.Descending;
                xtlOR.KeyFieldName = "FILE_Id";
                xtlOR.ParentFieldName = "PARENT_FILE_Id";
                xtlOR.DataSource = oDsOldRevisions.Tables[0].DefaultView;
                // Focuses the first root node after binding; on an empty tree FirstNode has
                // nothing to return.
                xtlOR.FocusedNode = xtlOR.Nodes.FirstNode;

                //assigning buttons for revosions history menu toolstrip
                if (xtlOR.Nodes.Count == 0)
                {
                    // Nodes.Count counts only root nodes, so these eight buttons are disabled only
                    // when no top-level revision node exists.
                    tsbCompareLatestRH.Enabled = false;
                    tsbCompareRH.Enabled = false;
                    tsbShowCNRH.Enabled = false;
                    tsbShowCRRH.Enabled = false;
                    tsbAnnotationsRH.Enabled = false;
                    tsbViewSpecterRH.Enabled = false;
                    tsbCopyOutRH.Enabled = false;
                    tsbViewRH.Enabled = false;
                }
                else
                {
                    tsbCompareLatestRH.Enabled = true;
                    tsbCompareRH.Enabled = true;
                    tsbShowCNRH.Enabled = true;
                    tsbShowCRRH.Enabled = true;
                    tsbAnnotationsRH.Enabled = true;
                    tsbViewSpecterRH.Enabled = true;
                    tsbCopyOutRH.Enabled = true;
                    tsbViewRH.Enabled = true;
                }

                // Reached only when nothing above threw, so a failed load leaves the flag
                // unchanged for the next call.
                this.iTabVisited_RevisionHistory = 1;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                this.oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region ViewFile
        /// <summary>
        /// Opens the form's document for viewing after confirming it exists, choosing the route
        /// from iCalledForOldRev, bFromRefAttachementTab, iCalledFromTransmittal and iTransId.
        /// Reference-tab routes send a one-row dataset to ReferenceDocumentOperations with
        /// Get_Latest. The other routes call an overload of DocumentTools.View or hand transmittal
        /// cases to ViewDocument.
        /// </summary>
        void ViewFile()
        {
            bool bDocExists = false;
            int iRetVal = -1;
            string sErrMsg = "";
            DataSet dsSpecificDetails = new DataSet();

            this.oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            Cursor.Current = Cursors.WaitCursor;
            DocumentTools oViewDoc = new DocumentTools(ref oTools);

            try
            {

                // IsDocumentExists signals success with 1; any other value shows sErrMsg and
                // returns, and the finally block still runs.
                iRetVal = oViewDoc.IsDocumentExists(this.iDocID, ref bDocExists, ref sErrMsg);
                if (iRetVal != 1)
                {
                    MessageBox.Show(sErrMsg, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (!bDocExists)
                {
                    // A document that no longer exists is reported with a message and nothing is
                    // opened.
                    MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1653"), 708017, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // The inner if/else is complete, so the later else { ... } belongs to this outer
                // test of iCalledForOldRev. That else covers the current-revision and transmittal
                // cases.
                if (this.iCalledForOldRev)
                    if (bFromRefAttachementTab)
                    {
                        // The table from CreateReferenceDocumentDataset is filled from the form's
                        // fields, with SHEET_NO and DOC_NO taken from the first row of
                        // oDocDetails, so oDocDetails must hold at least one row here.
                        this.CreateReferenceDocumentDataset(ref dsSpecificDetails);
                        DataRow drSpecific = dsSpecificDetails.Tables[0].NewRow();
                        drSpecific["IDOC_ID"] = this.iDocID;
                        drSpecific["SHEET_NO"] = this.oDocDetails.Tables[0].Rows[0]["SHEET_NO"];
                        drSpecific["DOC_NO"] = this.oDocDetails.Tables[0].Rows[0]["DOC_NO"];
                        drSpecific["INT_REV_NO"] = this.iDocRevNo;
                        // For an old revision, the version comes from iMainVerNo. The
                        // current-revision branch below instead reads VERSION_NO from oDocDetails.
                        drSpecific["VERSION_NO"] = this.iMainVerNo;
                        dsSpecificDetails.Tables[0].Rows.Add(drSpecific);

                        // Get_Latest is passed with the last flag false, unlike the
                        // attachment copy calls, which pass true.
                        oViewDoc.ReferenceDocumentOperations(ref dsSpecificDetails, (int)Shared.NucleusEnumerators.ReferenceOperation.Get_Latest, ref sErrMsg, false);
                        // The reference call's return value is not captured, so failure is
                        // detected only through a non-empty sErrMsg. On success iRetVal stays -1
                        // and the check at the end returns without a message because sErrMsg is
                        // empty.
                        if (sErrMsg.Length > 0)
                            throw new Exception(sErrMsg);
                    }
                    else
                        iRetVal = oViewDoc.View(this.iDocID, this.iDocRevNo, ref sErrMsg);
                else
                {
                    // Zero means the form was not opened from a transmittal; any other value takes
                    // the transmittal route in the else branch.
                    if (iCalledFromTransmittal == 0)
                    {
                        if (bFromRefAttachementTab)
                        {
                            this.CreateReferenceDocumentDataset(ref dsSpecificDetails);
                            DataRow drSpecific = dsSpecificDetails.Tables[0].NewRow();
                            drSpecific["IDOC_ID"] = this.iDocID;
                            drSpecific["SHEET_NO"] = this.oDocDetails.Tables[0].Rows[0]["SHEET_NO"];
                            drSpecific["DOC_NO"] = this.oDocDetails.Tables[0].Rows[0]["DOC_NO"];
                            drSpecific["INT_REV_NO"] = this.iDocRevNo;
                            // Convert.ToInt32 throws if VERSION_NO is DBNull, and the catch below
                            // reports that.
                            drSpecific["VERSION_NO"] = Convert.ToInt32(this.oDocDetails.Tables[0].Rows[0]["VERSION_NO"]);
                            dsSpecificDetails.Tables[0].Rows.Add(drSpecific);

                            oViewDoc.ReferenceDocumentOperations(ref dsSpecificDetails, (int)Shared.NucleusEnumerators.ReferenceOperation.Get_Latest, ref sErrMsg, false);
                            if (sErrMsg.Length > 0)
                                throw new Exception(sErrMsg);
                        }
                        else
                        {
                            iRetVal = oViewDoc.View(this.iDocID, this.iDocRevNo, ref sErrMsg);
                        }
                    }
                    else
                    {
                        // With a transmittal id, ViewDocument decides between the transmitted and
                        // the latest file. Without one, the overload taking only the document id
                        // is used.
                        if (iTransId > 0)
                        {
                            iRetVal = ViewDocument(iTransId, this.iDocID, ref sErrMsg);
                        }
                        else
                        {
                            iRetVal = oViewDoc.View(this.iDocID, ref sErrMsg);
                        }
                    }
                }

                // Any result other than 1 ends the method. The message is shown only when it is
                // not blank, so silent failures and the reference routes above return quietly.
                if (iRetVal != 1)
                {
                    if (sErrMsg.Trim().Length > 0)
                    {
                        MessageBox.Show(sErrMsg, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    return;
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { this.oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                this.oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
                Cursor.Current = Cursors.WaitCursor;
                oViewDoc = null;
            }
        }

        //Usage : For Viewing the checked in documents
        int ViewDocument(int iTransId, int iDoc_id, ref string sErr)
        {
            // Both queries go to GetData in one call, so table 0 holds the revision and version
            // sent in this transmittal and table 1 holds the document's current revision.
            string[] sArrFields = new string[2];//0:For Transmitted File 1:For WIP
            int iRetVal = 0;
            int iTransRevNo = 0, iTransVerNo = 0;
            DataSet ds = new DataSet();

            try
            {
                sArrFields[0] = "*,SELECT INT_REV_NO,VERSION_NO FROM TRANS_DOC_DET WHERE TRANS_ID=" + iTransId.ToString() + " AND IDOC_ID=" + iDoc_id.ToString();
                sArrFields[1] = "*,SELECT INT_REV_NO,VERSION_NO FROM DOC_INFO WHERE IDOC_ID=" + iDoc_id.ToString();

                // A result of 0 or less is turned into an exception, and the catch then returns -1
                // with sErr set to its message.
                iRetVal = this.oTools.GetData(this.oTools.Native, sArrFields, ref ds, ref sErr);
                if (iRetVal <= 0)
                    throw new Exception(sErr);

                if (ds != null && ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // The transmitted revision and version are read only when VERSION_NO is
                        // not DBNull; otherwise both stay 0.
                        if (ds.Tables[0].Rows[0]["VERSION_NO"] != System.DBNull.Value)
                        {
                            iTransRevNo = Convert.ToInt32(ds.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                            iTransVerNo = Convert.ToInt32(ds.Tables[0].Rows[0]["VERSION_NO"].ToString());
                        }
                    }

                    if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                    {
                        // When the transmitted revision differs from the current one, the user
                        // chooses. For example, transmitted 2 and current 3 prompts; Yes opens the
                        // latest file and No opens revision 2 at the transmitted version. If table
                        // 0 had no usable row, iTransRevNo is 0 and any non-zero current revision
                        // prompts.
                        if (iTransRevNo != Convert.ToInt32(ds.Tables[1].Rows[0]["INT_REV_NO"].ToString()))
                        {
                            if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_83"), this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                            {
                                DocumentTools oDocView = new DocumentTools(ref this.oTools);
                                // Each branch creates its own DocumentTools and marks it as a
                                // transmittal call before viewing.
                                oDocView.iCalledFromTransmittal = 1;
                                iRetVal = oDocView.View(iDoc_id, ref sErr); // For latest File
                            }
                            else
                            {
                                DocumentTools oDocView = new DocumentTools(ref this.oTools);
                                oDocView.iCalledFromTransmittal = 1;
                                iRetVal = oDocView.View(iDoc_id, iTransRevNo, iTransVerNo, ref sErr);//For Transmitted file
                            }
                        }
                        else
                        {
                            // Matching revisions open the transmitted revision and version
                            // directly, without asking.
                            DocumentTools oDocView = new DocumentTools(ref this.oTools);
                            oDocView.iCalledFromTransmittal = 1;
                            iRetVal = oDocView.View(iDoc_id, iTransRevNo, iTransVerNo, ref sErr);//For Transmitted file
                        }
                    }
                }
                // When table 1 is missing or empty, no View call is made and the positive GetData
                // result is returned as it is.
                return iRetVal;
            }
            catch (Exception exp)
            {
                sErr = exp.Message;
                // Assigns -1 and returns it, with sErr already holding the exception text.
                return iRetVal = -1;
            }
        }
        #endregion

        #region ShowReferenceDocumentDetails
        /// <summary>
        /// Opens the referenced or attached document chosen in the reference tree (xtlRD) or the
        /// attachment tree (xtlAD). It then reloads the associated documents and puts focus back on
        /// the node that was focused in xtlRD. Viewing uses ReferenceDocumentOperations with View
        /// and happens only when oDsRefDocDetails has a row for the chosen id.
        /// </summary>
        void ShowReferenceDocumentDetails()
        {
            try
            {
                bool bDocExists = false;
                int iErrCode = -1;
                string sErrCap = string.Empty;
                DataSet ds = new DataSet();

                int iIDOC_ID = -1;
                int iRevNo = -1;

                this.oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
                Cursor.Current = Cursors.WaitCursor;

                #region checking which tree is selected
                // iSelectedTree 0 selects the reference tree; any other value falls to the
                // attachment tree branch.
                if (this.iSelectedTree == 0)
                {
                    // In both branches, more than one selected node in xtlAD stops the operation
                    // with a message before anything is read.
                    if (this.xtlAD.Selection.Count > 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2663"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    if (this.xtlRD.Nodes.Count == 0)
                        throw new Exception(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9098"), 708019, true));

                    if (this.xtlRD.Selection.Count == 0)
                        throw new Exception(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2622"), 708020, true));

                    // Reference rows are read from REF_IDOC_ID/REF_INT_REV_NO first. If that
                    // throws, for example because the column is missing or the value is empty and
                    // Convert.ToInt32 rejects it, DOC_ID_ASSO and INT_REV_NO are used instead.
                    try
                    {
                        iIDOC_ID = Convert.ToInt32(this.xtlRD.Selection[0]["REF_IDOC_ID"].ToString());
                        iRevNo = Convert.ToInt32(this.xtlRD.Selection[0]["REF_INT_REV_NO"].ToString());
                    }
                    catch
                    {
                        iIDOC_ID = Convert.ToInt32(this.xtlRD.Selection[0]["DOC_ID_ASSO"].ToString());
                        iRevNo = Convert.ToInt32(this.xtlRD.Selection[0]["INT_REV_NO"].ToString());
                    }

                }
                else
                {
                    if (this.xtlAD.Selection.Count > 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2663"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    if (this.xtlAD.Nodes.Count == 0)
                        throw new Exception(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9098"), 708019, true));

                    if (this.xtlAD.Selection.Count == 0)
                        throw new Exception(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2622"), 708020, true));

                    // The attachment tree is read by column position, with index 1 as the document
                    // id and index 7 as the revision, so changing the tree's column order changes
                    // what is read here.
                    iIDOC_ID = this.oTools.ConvertToInt(this.xtlAD.Selection[0].GetValue(1).ToString());
                    iRevNo = this.oTools.ConvertToInt(this.xtlAD.Selection[0].GetValue(7).ToString());
                }
                #endregion checking which tree is selected

                //view the ref.doc
                if (iIDOC_ID <= 0)
                    return;

                // Reached only with a positive id; a non-positive id returns just above without a
                // message, and the finally block still clears the status.
                DocumentTools oDocView = new DocumentTools(ref oTools);

                // Any code below 1 becomes an exception carrying sErrCap, so the catch shows and
                // logs it.
                iErrCode = oDocView.IsDocumentExists(iIDOC_ID, ref bDocExists, ref sErrCap);
                if (iErrCode < 1)
                {
                    throw new Exception(sErrCap);
                }

                if (!bDocExists)
                {
                    throw new Exception(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9099"), 708021, true));
                }

                //In case of new attachments, the dataset oDsRefDocDetails wont contain any rows, so it will t
                //through the error
                CreateReferenceDocumentDataset(ref ds);
                // When the id has no row in oDsRefDocDetails, viewing is skipped without a
                // message, but the tree refresh below still runs.
                if (this.oDsRefDocDetails != null && this.oDsRefDocDetails.Tables.Count > 0 && this.oDsRefDocDetails.Tables[0].Rows.Count > 0)
                {
                    // The first row matching REF_IDOC_ID supplies SHEET_NO, DOC_NO and
                    // REF_VERSION_NO, while the revision comes from the tree selection rather than
                    // REF_INT_REV_NO.
                    DataRow[] dr = this.oDsRefDocDetails.Tables[0].Select("REF_IDOC_ID=" + iIDOC_ID.ToString());
                    if (dr != null && dr.Length > 0)
                    {
                        DataRow drt = ds.Tables[0].NewRow();

                        drt["IDOC_ID"] = dr[0]["REF_IDOC_ID"];
                        drt["SHEET_NO"] = dr[0]["SHEET_NO"];
                        drt["DOC_NO"] = dr[0]["DOC_NO"];
                        drt["INT_REV_NO"] = iRevNo;
                        drt["VERSION_NO"] = dr[0]["REF_VERSION_NO"];

                        ds.Tables[0].Rows.Add(drt);

                        // View is passed with the flag true.
                        oDocView.ReferenceDocumentOperations(ref ds, (int)Shared.NucleusEnumerators.ReferenceOperation.View, ref sErrCap, true);
                        if (sErrCap.Length > 0)
                            throw new Exception(sErrCap);
                    }
                }
                // The focused reference node is captured before the two reload calls so it can be
                // found again afterwards.
                TreeListNode focusedNode = null;
                if (this.xtlRD.Selection.Count > 0)
                {
                    focusedNode = this.xtlRD.FocusedNode;
                }

                ShowAssociatedDocuments();
                FillAssoDocDetails();

                if (focusedNode != null && this.xtlRD.Nodes.Count > 0)
                {
                    // The node is matched by its Id, so focus is restored to whichever node
                    // carries that Id after the reload.
                    TreeListNode foundNode = this.xtlRD.FindNodeByID(focusedNode.Id);
                    if (foundNode != null)
                    {
                        // Clears the old selection, scrolls to the node, focuses and selects it,
                        // and expands all of its children.
                        this.xtlRD.Selection.Clear();
                        this.xtlRD.MakeNodeVisible(foundNode);
                        this.xtlRD.FocusedNode = foundNode;
                        foundNode.Selected = true;
                        foundNode.ExpandAll();
                    }

                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { this.oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                this.oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region CopyReferencedDocument
        /// <summary>
        /// Copies out referenced or attached documents through ReferenceDocumentOperations with
        /// Get_Version. If several attachments are selected, one row is sent per selected node with
        /// a matching entry in oDsRefDocDetails; otherwise a single row is built from the chosen
        /// id. All selected attachments must share one value in column index 2 of xtlAD.
        /// </summary>
        void CopyReferencedDocument()
        {
            int iReturn = -1;
            int iIDOC_ID = 0;
            int iRevNo = 0;
            int iErrCode = -1;
            string sErrCap = "";
            string[] sArrFields = new string[1];
            DataSet dsCopyOut = new DataSet();
            DataSet dsParam = new DataSet();

            this.oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            Cursor.Current = Cursors.WaitCursor;
            //To get different Attachments id and Revno at the same time when different attachment IDs are selected
            #region
            ArrayList objRootRefIDs = new ArrayList();
            // objAttRefIDs collects distinct (document id, revision) pairs when several
            // attachments are selected. objRootRefIDs, declared above, collects distinct column-2
            // values for the check inside the try.
            ArrayList objAttRefIDs = new ArrayList();
            DataSet dsRoot = null;
            DataRow drrRoot = null;
            DataRow[] rowRoot = null;
            #endregion
            #region checking which tree is selected
            if (this.iSelectedTree == 0)
            {
                if (this.xtlAD.Selection.Count > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2663"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (this.xtlRD.Nodes.Count == 0)
                {
                    MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3384"), 708022, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (this.xtlRD.Selection.Count == 0)
                {
                    MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2623"), 708023, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }


                // The reference tree path reads only REF_IDOC_ID and REF_INT_REV_NO, with no
                // fallback to DOC_ID_ASSO.
                iIDOC_ID = Convert.ToInt32(this.xtlRD.Selection[0]["REF_IDOC_ID"].ToString());
                iRevNo = Convert.ToInt32(this.xtlRD.Selection[0]["REF_INT_REV_NO"].ToString());
            }
            else if (iSelectedTree == 1) //att tree is selected
            {
                // For a multiple selection, dsRoot gets one row per selected node whose id matches
                // a row in oDsRefDocDetails. The row's revision comes from REF_INT_REV_NO, not
                // from tree column 7.
                if (this.xtlAD.Selection.Count > 1)
                {
                    #region  set dataset with selected attachments
                    this.CreateReferenceDocumentDataset(ref dsRoot);
                    for (int i = 0; i < xtlAD.Selection.Count; i++)
                    {
                        KeyValuePair<int, int> iV = new KeyValuePair<int, int>(oTools.ConvertToInt(this.xtlAD.Selection[i].GetValue(1).ToString()),
                                oTools.ConvertToInt(this.xtlAD.Selection[i].GetValue(7).ToString()));
                        // KeyValuePair compares by value, so Contains skips a pair already added.
                        // For example, two selected nodes with id 40 and revision 2 add a single
                        // pair.
                        if (!objAttRefIDs.Contains(iV)) objAttRefIDs.Add(iV);
                        if (this.oDsRefDocDetails != null && this.oDsRefDocDetails.Tables.Count > 0 && this.oDsRefDocDetails.Tables[0].Rows.Count > 0)
                        {
                            DataRow[] dr = this.oDsRefDocDetails.Tables[0].Select("REF_IDOC_ID=" + oTools.ConvertToInt(this.xtlAD.Selection[i].GetValue(1).ToString()).ToString());
                            if (dr != null && dr.Length > 0)
                            {
                                drrRoot = dsRoot.Tables[0].NewRow();

                                drrRoot["IDOC_ID"] = dr[0]["REF_IDOC_ID"];
                                drrRoot["SHEET_NO"] = dr[0]["SHEET_NO"];
                                drrRoot["DOC_NO"] = dr[0]["DOC_NO"];
                                drrRoot["INT_REV_NO"] = dr[0]["REF_INT_REV_NO"];
                                drrRoot["VERSION_NO"] = dr[0]["REF_VERSION_NO"];

                                dsRoot.Tables[0].Rows.Add(drrRoot);
                            }
                        }
                    }
                    #endregion
                }
                if (this.xtlAD.Nodes.Count == 0)
                {
                    MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3384"), 708022, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (this.xtlAD.Selection.Count == 0)
                {
                    MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2623"), 708023, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // The first selected node supplies the id used by the single-document path inside
                // the try.
                iIDOC_ID = this.oTools.ConvertToInt(this.xtlAD.Selection[0].GetValue(1).ToString());
                iRevNo = this.oTools.ConvertToInt(this.xtlAD.Selection[0].GetValue(7).ToString());


            }
            #endregion checking which tree is selected

            DocumentTools oDocCopyout = new DocumentTools(ref this.oTools);

            try
            {

                //To add different attachments and RevNo to dataset
                for (int iRow = 0; iRow < xtlAD.Selection.Count; iRow++)
                {
                    // Column index 2 of every selected attachment node is collected without
                    // duplicates. For example, values 5 and 5 leave one entry and pass, while 5
                    // and 8 leave two and the copy is rejected with a message.
                    if (!objRootRefIDs.Contains(Convert.ToInt32(this.xtlAD.Selection[iRow].GetValue(2).ToString())))
                        objRootRefIDs.Add(Convert.ToInt32(this.xtlAD.Selection[iRow].GetValue(2).ToString()));
                }
                if (objRootRefIDs.Count > 1)
                    throw new ApplicationException("Please select attachments of the same type");
                // objAttRefIDs has entries only when several attachments were selected, and then
                // dsRoot already holds their rows, so a single call handles them all.
                if (objAttRefIDs.Count > 0)
                {
                    // Get_Version is passed as the operation argument, and
                    // errors are reported only through sErrCap.
                    oDocCopyout.ReferenceDocumentOperations(ref dsRoot, (int)Shared.NucleusEnumerators.ReferenceOperation.Get_Version, ref sErrCap, true);
                    if (sErrCap.Length > 0)
                        throw new Exception(sErrCap);
                }
                else
                {
                    // Single-document path: a row is sent only when oDsRefDocDetails has a
                    // REF_IDOC_ID match; otherwise nothing is copied and no message is shown.
                    CreateReferenceDocumentDataset(ref dsRoot);
                    if (this.oDsRefDocDetails != null && this.oDsRefDocDetails.Tables.Count > 0 && this.oDsRefDocDetails.Tables[0].Rows.Count > 0)
                    {
                        rowRoot = oDsRefDocDetails.Tables[0].Select("REF_IDOC_ID=" + iIDOC_ID.ToString());
                        if (rowRoot != null && rowRoot.Length > 0)
                        {
                            drrRoot = dsRoot.Tables[0].NewRow();

                            drrRoot["IDOC_ID"] = rowRoot[0]["REF_IDOC_ID"];
                            drrRoot["SHEET_NO"] = rowRoot[0]["SHEET_NO"];
                            drrRoot["DOC_NO"] = rowRoot[0]["DOC_NO"];
                            drrRoot["INT_REV_NO"] = rowRoot[0]["REF_INT_REV_NO"];
                            drrRoot["VERSION_NO"] = rowRoot[0]["REF_VERSION_NO"];

                            dsRoot.Tables[0].Rows.Add(drrRoot);

                            oDocCopyout.ReferenceDocumentOperations(ref dsRoot, (int)Shared.NucleusEnumerators.ReferenceOperation.Get_Version, ref sErrCap, true);
                            if (sErrCap.Length > 0)
                                throw new Exception(sErrCap);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // The selection-type error and any reference-operation error are shown and logged
                // here, and the finally block then clears the status text and cursor.
                MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { this.oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                this.oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion
    }
}
