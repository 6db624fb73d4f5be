/*
 * Event handlers and helpers for the document details form, covering four areas: the
 * correspondence tree (xtlAttachDocDetails), the history toolbars, associated comments and
 * electronic signing of the main file. Most tree handlers share one order: return when the tree is
 * empty, reject a multi-row selection, then read IDOC_ID and INT_REV_NO from the single selected
 * row. The reply handlers end by calling RefreshCorrTree, which rebuilds the whole tree from the
 * row selected in xtlRD. The form-level state used here includes oTools, the sErr and oDsTemp
 * fields, iDocID and iDocRevNo, and the flags bIsStampedORSigned and sOperationFile, which the
 * signing path sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Nucleus_GateWay;
using Shared;
using WMsg;

namespace Document
{
    public partial class frmDocDetails : Form
    {
        #region Events
        /// <summary>
        /// Picks the action from an operation code held in iReturn. GetCachedOperation supplies the
        /// code first; only when it leaves 0 is the user asked through
        /// ShowMessageForDoubleClickOperation. Code 2 views the document, 1 shows details and 3
        /// opens ViewSpecter. Any other value does nothing.
        /// </summary>
        private void xtlAttachDocDetails_DoubleClick(object sender, EventArgs e)
        {
            int iReturn = 0;
            string sErr = String.Empty;
            try
            {
                // An empty tree or empty selection returns with no message here, while the menu
                // handlers below show M_6680 in the same case.
                if (xtlAttachDocDetails.Nodes.Count == 0 || xtlAttachDocDetails.Selection.Count == 0)
                {
                    return;
                }

                if (xtlAttachDocDetails.Selection.Count > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2663"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // This is the Utilities-qualified DocumentTools, which supplies the operation
                // code. The branch for code 3 builds a separate DocumentTools instance.
                Utilities.DocumentTools dt = new Utilities.DocumentTools(ref  oTools);
                dt.GetCachedOperation(ref iReturn, ref sErr);
                if (iReturn == 0)
                {
                    dt.ShowMessageForDoubleClickOperation(ref iReturn, ref sErr, true);
                }
                // iReturn now holds the operation code, not a success flag. A code still 0 after
                // the prompt matches no branch, so nothing runs.
                if (iReturn == 2)
                {
                    ViewCorrDoc();
                }
                else if (iReturn == 1)
                {
                    ShowCorrDetails();
                }
                else if (iReturn == 3)
                {
                    DocumentTools objDocumentTools = new DocumentTools(ref oTools);
                    // A negative result raises only when sErr has text. A negative result with an
                    // empty sErr ends silently, with no message.
                    if (objDocumentTools.ViewSpecter(oTools.ConvertToInt(xtlAttachDocDetails.Selection[0]["IDOC_ID"].ToString()), oTools.ConvertToInt(xtlAttachDocDetails.Selection[0]["INT_REV_NO"].ToString()), ref sErr) < 0)
                        if (sErr.Length > 0)
                            throw new Exception(sErr);
                }
            }
            catch (Exception oEx)
            {
                // Every failure is shown first and then logged. The empty inner catch stops a
                // failing ErrorLog from escaping the event handler.
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    this.oTools.ErrorLog(oEx.ToString(), oEx.Message, "xtlAttachDocDetails_DoubleClick", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Adds a reply read from disk to the selected correspondence row, then rebuilds the tree
        /// so the new reply appears.
        /// </summary>
        private void tsmAddReplyNew_Click(object sender, EventArgs e)
        {
            int iReturn = -1;
            DataSet dsAssociated = new DataSet();

            DocumentTools objDocTools = new DocumentTools(ref this.oTools);

            try
            {
                if (xtlAttachDocDetails.Nodes.Count == 0 || xtlAttachDocDetails.Selection.Count == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_6680"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (xtlAttachDocDetails.Selection.Count > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2663"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // int.TryParse writes 0 to its out argument when parsing fails, so a non-numeric
                // IDOC_ID cell yields 0, not the -1 set here.
                int iDocID = -1;
                int iDocRevNo = -1;
                int.TryParse(xtlAttachDocDetails.Selection[0]["IDOC_ID"].ToString(), out iDocID);
                int.TryParse(xtlAttachDocDetails.Selection[0]["INT_REV_NO"].ToString(), out iDocRevNo);
               
                // sErr here is the form-level field, since this method declares no local of that
                // name.
                iReturn = objDocTools.Get_DocumentDetails(iDocID, ref dsAssociated, ref sErr);

                // A result other than 1 only shows sErr. Execution continues, and AddReplyFromDisk
                // receives dsAssociated in whatever state the call left it.
                if (iReturn != 1)
                {
                    MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                this.AddReplyFromDisk(dsAssociated, false);
                // The rebuild must come after the add, so that the tree re-reads the hierarchy
                // including the new row.
                this.RefreshCorrTree();
            }
            catch (Exception oEx)
            {
                // Failures here are logged only; the user sees no message from this catch.
                try
                {
                    this.oTools.ErrorLog(oEx.ToString(), oEx.Message, "tsmAddFromDisk_Click", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Same flow as tsmAddReplyNew_Click, except that the reply is added through
        /// AddReplyFromWrench rather than from disk.
        /// </summary>
        private void tsmAddReplyExisting_Click(object sender, EventArgs e)
        {
            int iReturn = -1;
            DataSet dsAssociated = new DataSet();

            DocumentTools objDocTools = new DocumentTools(ref this.oTools);

            try
            {
                if (xtlAttachDocDetails.Nodes.Count == 0 || xtlAttachDocDetails.Selection.Count == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_6680"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (xtlAttachDocDetails.Selection.Count > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2663"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                int iDocID = -1;
                int iDocRevNo = -1;
                // The repeated ToString is harmless, because calling ToString on a string returns
                // the same text.
                int.TryParse(xtlAttachDocDetails.Selection[0]["IDOC_ID"].ToString().ToString(), out iDocID);
                int.TryParse(xtlAttachDocDetails.Selection[0]["INT_REV_NO"].ToString().ToString(), out iDocRevNo);
                iReturn = objDocTools.Get_DocumentDetails(iDocID, ref dsAssociated,ref sErr);

                // As in the disk variant, a failure here only shows sErr, and the reply is still
                // added with dsAssociated as it stands.
                if (iReturn != 1)
                {
                    MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                this.AddReplyFromWrench(dsAssociated);
                this.RefreshCorrTree();
            }
            catch (Exception oEx)
            {
                try
                {
                    this.oTools.ErrorLog(oEx.ToString(), oEx.Message, "tsmAddFromWrench_Click", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Rebinds xtlAttachDocDetails to the correspondence hierarchy of the first row selected in
        /// xtlRD. It then tries to restore focus to the node that was focused before the rebind.
        /// Nothing happens when xtlRD has no selection.
        /// </summary>
        private void RefreshCorrTree()
        {
            try
            {
                if (xtlRD.Selection.Count > 0)
                {
                    // The focused node is captured before the data source is replaced, because
                    // rebinding rebuilds the node collection.
                    TreeListNode tlnSelectedNode = xtlAttachDocDetails.FocusedNode;

                    int iIDocId = 0;
                    DataSet ds = new DataSet();
                    iIDocId = oTools.ConvertToInt(xtlRD.Selection[0]["REF_IDOC_ID"].ToString().ToString());
                    cDocument oDoc = new cDocument(ref this.oTools);
                    // On any result other than Success, the tree keeps its previous data source.
                    // The focus-restore step below still runs.
                    if (oDoc.GetCorrespondenceHierarchy(iIDocId, ref ds, ref sErr) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        if (ds != null && ds.Tables.Count > 0)
                        {
                            string sParentIds = String.Empty;
                            DataRow[] rows = null;
                            // This pass collects the PARENT_CORR_ID values that point at a CORR_ID
                            // absent from the result. For example, take rows CORR_ID 5 (parent 0),
                            // 7 (parent 5) and 9 (parent 12). Row 9's parent 12 is missing, so
                            // sParentIds becomes "12".
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                // Parent ids of 0 or below mark root rows and are skipped.
                                if (oTools.ConvertToInt(ds.Tables[0].Rows[i]["PARENT_CORR_ID"].ToString()) > 0)
                                {
                                    rows = ds.Tables[0].Select("CORR_ID=" + ds.Tables[0].Rows[i]["PARENT_CORR_ID"].ToString());
                                    if (rows == null || rows.Length == 0)
                                    {
                                        if (sParentIds.Length > 0)
                                            sParentIds += ",";

                                        // A missing parent shared by two rows is appended twice,
                                        // for example "12,12". The IN filter below still matches
                                        // it correctly.
                                        sParentIds += ds.Tables[0].Rows[i]["PARENT_CORR_ID"].ToString();
                                    }
                                }
                            }

                            if (sParentIds.Trim().Length > 0)
                            {
                                // Every row whose parent is missing is removed, not just the first
                                // one found. In the example, row 9 goes and rows 5 and 7 stay.
                                rows = ds.Tables[0].Select("PARENT_CORR_ID in (" + sParentIds + ")");
                                if (rows != null && rows.Length != 0)
                                {
                                    for (int i = 0; i < rows.Length; i++)
                                    {
                                        ds.Tables[0].Rows.Remove(rows[i]);
                                    }

                                    // AcceptChanges commits the removals, so the table handed to
                                    // the tree holds no pending deleted rows.
                                    ds.Tables[0].AcceptChanges();
                                }
                            }

                            // The parent and key field names are set before DataSource, so the
                            // tree builds its hierarchy from CORR_ID and PARENT_CORR_ID when it
                            // binds.
                            xtlAttachDocDetails.ParentFieldName = "PARENT_CORR_ID";
                            xtlAttachDocDetails.KeyFieldName = "CORR_ID";
                            xtlAttachDocDetails.DataSource = ds.Tables[0];
                            xtlAttachDocDetails.ExpandAll();
                        }
                    }

                    if (tlnSelectedNode != null && xtlAttachDocDetails.Nodes.Count > 0)
                    {
                        // Focus is restored by looking up the saved node Id in the rebuilt tree.
                        // When no node has that Id, the selection stays as the rebind left it.
                        TreeListNode tlnSelect = xtlAttachDocDetails.FindNodeByID(tlnSelectedNode.Id);
                        if (tlnSelect != null)
                        {
                            // The old selection is cleared first, so that only the restored node
                            // ends up selected.
                            xtlAttachDocDetails.Selection.Clear();
                            xtlAttachDocDetails.MakeNodeVisible(tlnSelect);
                            xtlAttachDocDetails.FocusedNode = tlnSelect;
                            tlnSelect.Selected = true;
                            tlnSelect.ExpandAll();
                        }
                    }
                }
            }
            catch (Exception oexe)
            {
                try
                {
                    this.oTools.ErrorLog(oexe.ToString(), oexe.Message, "tsmAddFromWrench_Click", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Runs the same single-row guards as the other menu items before showing the details of
        /// the selected correspondence row.
        /// </summary>
        private void tsmCorrShowDetails_Click(object sender, EventArgs e)
        {
            try
            {
                if (xtlAttachDocDetails.Nodes.Count == 0 || xtlAttachDocDetails.Selection.Count == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_6680"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (xtlAttachDocDetails.Selection.Count > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2663"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                this.ShowCorrDetails();
            }
            catch (Exception oEx)
            {

            }
        }

        /// <summary>
        /// Copies out the file of the selected correspondence row, looked up by document id and
        /// revision.
        /// </summary>
        private void tsmCorrCopyOut_Click(object sender, EventArgs e)
        {
            int iReturn = 0;
            int iIDOCId = 0;
            int iIntRevNo = 0;
            string sErr = string.Empty;
            string[] sFileTypes = new string[1];
            try
            {
                DocumentTools objDocumentsTools = new DocumentTools(ref oTools);

                if (xtlAttachDocDetails.Nodes.Count == 0 || xtlAttachDocDetails.Selection.Count == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_6680"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                else if (xtlAttachDocDetails.Selection.Count > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2663"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                iIDOCId = oTools.ConvertToInt(xtlAttachDocDetails.Selection[0]["IDOC_ID"].ToString());
                iIntRevNo = oTools.ConvertToInt(xtlAttachDocDetails.Selection[0]["INT_REV_NO"].ToString());
                // The query unions DOC_INFO and DOC_INFO_REV, so a match in either table supplies
                // the FILE_ID rows. UNION also drops any row that appears identically in both.
                sFileTypes[0] = "*,SELECT FILE_ID, IDOC_ID,INT_REV_NO FROM DOC_INFO WHERE IDOC_ID=" + iIDOCId + " AND INT_REV_NO=" + iIntRevNo + " UNION SELECT FILE_ID, IDOC_ID,INT_REV_NO FROM DOC_INFO_REV WHERE IDOC_ID=" + iIDOCId + " AND INT_REV_NO=" + iIntRevNo;
                // The result goes into the form-level oDsTemp, replacing whatever that field held
                // before.
                iReturn = oTools.GetData(oTools.Native, sFileTypes, ref oDsTemp, ref sErr);

                // When no file row is found, the handler ends without a message.
                if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                {
                    iReturn = objDocumentsTools.CopyOut(oDsTemp, ref sErr);

                    if (iReturn != 1)
                    {
                        MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                        return;
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// The menu item and the double-click handler both go through ViewCorrDoc.
        /// </summary>
        private void tsmCorrView_Click(object sender, EventArgs e)
        {
            ViewCorrDoc();
        }
        /// <summary>
        /// Views the selected correspondence document. It first confirms that the document exists,
        /// then opens the chosen revision.
        /// </summary>
        private void ViewCorrDoc()
        {
            int iReturn = 0;
            int iIDOCId = 0;
            int iIntRevNo = 0;
            bool bFileExists = false;
            string sErr = string.Empty;
            try
            {
                DocumentTools objDocumentsTools = new DocumentTools(ref oTools);

                if (xtlAttachDocDetails.Nodes.Count == 0 || xtlAttachDocDetails.Selection.Count == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_6680"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                else if (xtlAttachDocDetails.Selection.Count > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2663"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                iIDOCId = oTools.ConvertToInt(xtlAttachDocDetails.Selection[0]["IDOC_ID"].ToString());
                iIntRevNo = oTools.ConvertToInt(xtlAttachDocDetails.Selection[0]["INT_REV_NO"].ToString());
               
                // The existence check uses only the document id. The revision number is first used
                // by the View call below.
                iReturn = objDocumentsTools.IsDocumentExists(iIDOCId, ref bFileExists, ref sErr);
                if (iReturn != 1)
                {
                    MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (!bFileExists)
                {
                    // A document that does not exist produces the M_1653 message, formatted
                    // through oTools.GetMessage, and no view.
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1653"), 708027, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                iReturn = objDocumentsTools.View(iIDOCId, iIntRevNo, ref sErr);
                if (iReturn != 1)
                {
                    // A failed View with a blank sErr returns silently.
                    if (sErr.Trim().Length > 0)
                    {
                        MessageBox.Show(sErr, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    return;
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Each history toolbar handler below forwards to one helper. Failures are logged only,
        /// with no message shown.
        /// </summary>
        private void tsbCompareLatestIPH_Click(object sender, EventArgs e)
        {
            try
            {
                this.CompareVersionWithOriginal();
            }
            catch (Exception oEx)
            {
                try
                {
                    this.oTools.ErrorLog(oEx.ToString(), oEx.Message, "tsbCompareLatestIPH_Click", this.Name, "Document");
                }
                catch { }
            }
        }

        private void tsbCompareIPH_Click(object sender, EventArgs e)
        {
            try
            {
                this.CompareVersions();
            }
            catch (Exception oEx)
            {
                try
                {
                    this.oTools.ErrorLog(oEx.ToString(), oEx.Message, "tsbCompareIPH_Click", this.Name, "Document");
                }
                catch { }
            }
        }

        private void tsbAnnotationsIPH_Click(object sender, EventArgs e)
        {
            try
            {
                this.ShowAnnotationsForRevisionIPH();
            }
            catch (Exception oEx)
            {
                try
                {
                    this.oTools.ErrorLog(oEx.ToString(), oEx.Message, "tsbAnnotationsIPH_Click", this.Name, "Document");
                }
                catch { }
            }
        }

        private void tsbViewSpecterIPH_Click(object sender, EventArgs e)
        {
            try
            {
                this.ViewOldSpectorIPH();
            }
            catch (Exception oEx)
            {
                try
                {
                    this.oTools.ErrorLog(oEx.ToString(), oEx.Message, "tsbViewSpecterIPH_Click", this.Name, "Document");
                }
                catch { }
            }
        }

        private void tsbCopyOutIPH_Click(object sender, EventArgs e)
        {
            try
            {
                this.CopyOldRevisionIPH();
            }
            catch (Exception oEx)
            {
                try
                {
                    this.oTools.ErrorLog(oEx.ToString(), oEx.Message, "tsbCopyOutIPH_Click", this.Name, "Document");
                }
                catch { }
            }
        }

        private void tsbViewIPH_Click(object sender, EventArgs e)
        {
            try
            {
                this.ViewIssuePurposeHistory();
            }
            catch (Exception oEx)
            {
                try
                {
                    this.oTools.ErrorLog(oEx.ToString(), oEx.Message, "tsbViewIPH_Click", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Shows the comments associated with the form's current document. It uses the iDocID and
        /// iDocRevNo fields, not any tree selection.
        /// </summary>
        private void navBarItemViewComment_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sErr = string.Empty;
            string sAssoFiles = string.Empty;
            string sDocIDs = string.Empty;
            DataSet dsDocIDsAssociated = null;
            DocumentTools commonClass = null;
            List<Shared.NucleusEnumerators.Document.DocumentProperties> oDocumentProperties = new List<Shared.NucleusEnumerators.Document.DocumentProperties>();
            cDocument oNucleusDoc = new cDocument(ref oTools);

            try
            {
                // Only the associated-documents property is requested, which keeps the returned
                // DataSet limited to that detail.
                oDocumentProperties.Add(Shared.NucleusEnumerators.Document.DocumentProperties.AssociatedDocs);

                if (oNucleusDoc.GetDocumentDetails(iDocID, iDocRevNo, oDocumentProperties, ref dsDocIDsAssociated, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    throw new Exception(sErr);
                }

                // When the ASSO_COMMENTS table is absent, nothing happens and no message is shown.
                if (dsDocIDsAssociated != null && dsDocIDsAssociated.Tables.Count > 0 && dsDocIDsAssociated.Tables.Contains("ASSO_COMMENTS"))
                {
                    // The row count decides the outcome. Zero rows give the M_17442 notice, one
                    // row opens that comment directly, and more than one switches the attachments
                    // area to grid mode.
                    if (dsDocIDsAssociated.Tables["ASSO_COMMENTS"].Rows.Count == 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_17442"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    //If Only 1 Associated comment then get same view as DocumentWeb
                    if (dsDocIDsAssociated.Tables["ASSO_COMMENTS"].Rows.Count == 1)
                    {
                        int iDocIdAssociated = -1;
                        // A non-numeric DOC_ID_ASSO becomes 0 through TryParse, replacing the -1
                        // set just above.
                        int.TryParse(dsDocIDsAssociated.Tables["ASSO_COMMENTS"].Rows[0]["DOC_ID_ASSO"].ToString(), out iDocIdAssociated);

                        sErr = string.Empty;
                        commonClass = new DocumentTools(ref oTools);
                        // A negative result raises only when sErr has text, in which case the
                        // catch below shows and logs it.
                        if (commonClass.ViewAssociatedDocument(iDocID, iDocIdAssociated, 4, false, ref sErr) < 0)
                            if (sErr.Length > 0)
                                throw new Exception(sErr);
                    }
                    //Else multiple comments associated show using grid
                    else if(dsDocIDsAssociated.Tables["ASSO_COMMENTS"].Rows.Count > 1)
                    {
                        // The display mode must be set before PrepareAssociatedDisplayMode runs,
                        // so that the attachments area is prepared as a grid. tpAtt is then
                        // selected to bring it into view.
                        AssociatedDisplayMode = (int)AssociatedDocDisplayMode.Grid;
                        this.PrepareAssociatedDisplayMode();

                        tpAtt.Select();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "navBarItemViewComment_LinkClicked", "Document.DocumentTools", "Document");
                }
                catch { }
            }
            finally
            {
                // The local references are cleared on every exit, whether the method returns or
                // raises.
                commonClass = null;
                dsDocIDsAssociated = null;
                oDocumentProperties = null;
                oNucleusDoc = null;
            }
        }

        /// <summary>
        /// Three toolbar buttons are enabled only when exactly one row is selected in xtlLcsRev.
        /// Zero rows or several rows disable all three. The other issue-purpose buttons are not
        /// changed here.
        /// </summary>
        private void xtlLcsRev_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (xtlLcsRev.Selection.Count == 1)
                {
                    this.tsbCompareLatestIPH.Enabled = true;
                    this.tsbViewSpecterIPH.Enabled = true;
                    this.tsbViewIPH.Enabled = true;
                }
                else
                {
                    this.tsbCompareLatestIPH.Enabled = false;
                    this.tsbViewSpecterIPH.Enabled = false;
                    this.tsbViewIPH.Enabled = false;
                }
            }
            catch { }
        }

        /// <summary>
        /// Replaces the reference document, then reloads the associated details and commits pending
        /// changes before refreshing xtlRD.
        /// </summary>
        private void tsmReplaceRD_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a multi-row selection is rejected. With no row selected, Replace is still
                // called.
                if (xtlAD.Selection.Count > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2663"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                Replace();

                FillAssoDocDetails();
                // oDsAssociated may be null after FillAssoDocDetails, so it is committed only when
                // present.
                if (oDsAssociated != null)
                    oDsAssociated.AcceptChanges();

                // Committing both DataSets before the refresh means the grid shows the rows with
                // no pending edit state.
                this.oDsRefDocDetails.AcceptChanges();
                this.xtlRD.RefreshDataSource();
                this.xtlRD.Refresh();
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    this.oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, "Document");
                }
                catch { }
            }
        }
        /// <summary>
        /// Same steps as tsmReplaceRD_Click.
        /// </summary>
        private void tsmReplaceRD_Click_1(object sender, EventArgs e)
        {
            try
            {
                
                if (xtlAD.Selection.Count > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2663"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                Replace();

                FillAssoDocDetails();
                // Here oDsAssociated must be non-null after FillAssoDocDetails. A null reference
                // lands in the catch below, which shows and logs it.
                oDsAssociated.AcceptChanges();
                this.oDsRefDocDetails.AcceptChanges();
               
                this.xtlRD.RefreshDataSource();
                this.xtlRD.Refresh();
                
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    this.oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, "Document");
                }
                catch { }
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Stamps the current user's stored signature onto the document's main file, uploads the
        /// result and, when bIsStampedORSigned is set, saves it as a replacement with a comment
        /// naming the user. The whole body catches every exception, shows its message and logs
        /// it, so callers cannot detect a failure.
        /// </summary>
        private void ProcessElectronicSignatureForMainFile( int iDocID, int IRvNo, int iOdrID, int GenoKey, string sOriginalFileName)
        {
            string[] sTables = null;
            string sDataErr = string.Empty;
            DataSet dsTemp = new DataSet();
            int IReturn = -1;
            string sFileNameWithPath = string.Empty;
            string sSignFilepath = string.Empty;
            int iFileId = -1;
            int iFileType = 0;
            string sMainOriginalFileName = string.Empty;
            int iSignFileId = 0;
            string sTempMainFileURL = string.Empty;
            string sContext = string.Empty;
            string sTableContext = string.Empty;
            Utilities.DocumentTools objDocTools;
            cFileManager objFileManager;
            int iFileSignId;
            string TempSignFileURL;
            string sSignfileExtension;

            DataSet dsDocRepsonse;
            DataSet dsDoc;
            DataRow dr;
            cDocument objDocument;
            Shared.NucleusEnumerators.ReturnCode_Nucleus oRetCode;
            cUtilities objcutil;

            try
            {
                 objDocTools = new Utilities.DocumentTools(ref oTools);
                 objFileManager = new cFileManager(ref this.oTools);

                 objDocTools.DocID = iDocID;
                 objDocTools.RevNo = IRvNo;
                 objDocTools.OrderId = iOdrID ;

                // GetCurrentProperties looks up the main file through the form's iDocID field, not
                // the iDocID argument. Any result other than 1 raises with the text it returned.
                if (this.GetCurrentProperties(ref iFileId,ref sMainOriginalFileName,ref sErr) != 1)
                    throw new ApplicationException(sErr);

                // The variable now keeps only the extension, for example "plan.pdf" becomes
                // ".pdf". CopyFileToLocal receives that extension.
                sMainOriginalFileName = System.IO.Path.GetExtension(sMainOriginalFileName);

                
                // A failed local copy ends the method with no message.
                if (this.CopyFileToLocal(iFileId, sMainOriginalFileName, ref sFileNameWithPath) == -1)
                    return;

                sTables = new string[1];

                // The login name is embedded with each ' doubled, so a name containing one '
                // produces '' inside the N'...' Unicode literal. A null login becomes an empty
                // string.
                sTables[0] = "*,SELECT UM.SIGN_FILE_ID,FI.VAULT_PATH FROM USER_MSTR UM INNER JOIN FILE_INDEX FI ON UM.SIGN_FILE_ID=FI.FILE_ID WHERE UM.LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";

                IReturn = oTools.GetData(oTools.Native, sTables, ref dsTemp, ref sDataErr);
                if (IReturn == -1)
                    throw new ApplicationException(sDataErr);

                // With no result table, the method returns silently before any stamping.
                if (dsTemp == null || dsTemp.Tables.Count == 0)
                {
                    return;
                }

                // When the user has no signature row, sSignFilepath stays empty and the else
                // branch further down shows M_3513. That branch also covers the GetData failure,
                // but that case has already thrown at the check above, so only M_3513 is reached
                // from here.
                if (dsTemp.Tables[0].Rows.Count > 0)
                {
                    // int.Parse throws on a non-numeric SIGN_FILE_ID, and the outer catch reports
                    // the exception.
                    iFileSignId = int.Parse(dsTemp.Tables[0].Rows[0]["SIGN_FILE_ID"].ToString());
                    // The signature's local copy uses the extension taken from its VAULT_PATH.
                    sSignfileExtension = System.IO.Path.GetExtension(dsTemp.Tables[0].Rows[0]["VAULT_PATH"].ToString());

                    // The signature file is copied only for a positive SIGN_FILE_ID. Otherwise
                    // sSignFilepath stays empty and the M_3513 branch below is taken.
                    if (iFileSignId > 0)
                        this.CopyFileToLocal(iFileSignId, sSignfileExtension, ref sSignFilepath);
                }

                // StampSignature runs even when sSignFilepath is empty. The check just below
                // decides whether anything is uploaded.
                StampSignature(iDocID, sFileNameWithPath, sSignFilepath, iOdrID, -1);

                // The main file is copied to local again after stamping, refreshing
                // sFileNameWithPath before the affix and upload steps use it.
                if (this.CopyFileToLocal(iFileId, sMainOriginalFileName, ref sFileNameWithPath) == -1)
                    return;

                // Uploading and replacing happen only when both the main file and the signature
                // file have local paths.
                if (sFileNameWithPath.Length > 0 && sSignFilepath.Length > 0)
                {
                    // The result of AffixStampMain is not checked. Only a failed upload below
                    // stops the method.
                    objDocTools.AffixStampMain(iFileId, sFileNameWithPath, ref sErr);

                    // The upload supplies sTempMainFileURL, which the replacement row references
                    // as TEMP_FILE_URL.
                    if (objFileManager.UploadFile(sFileNameWithPath, ref sTempMainFileURL, ref iFileType, ref sErr, GenoKey, null) < 1)
                        throw new Exception(sErr);

                    iSignFileId = -1;
                    sContext = string.Empty;
                    sTableContext = string.Empty;
                    TempSignFileURL = string.Empty;

                    dsDocRepsonse = new DataSet();
                    dsDoc = new DataSet();
                    dr = null;
                    objDocument = new cDocument(ref oTools);
                    oRetCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;

                    // When bIsStampedORSigned is false, the stamped file is uploaded but no
                    // Replace is submitted, so the document record is not changed.
                    if (this.bIsStampedORSigned == true)
                    {
                        // The Replace schema supplies the INPUT_MAIN table whose columns are
                        // filled below.
                        if (objDocument.GetSchema_Document(Shared.NucleusEnumerators.Document.Operations.Replace, ref dsDocRepsonse, ref sContext) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                        {
                            throw new Exception(sContext);
                        }

                        dr = dsDocRepsonse.Tables["INPUT_MAIN"].NewRow();
                        dr["PROCESS_ID"] = 1;
                        dr["FILE_ID"] = iFileId;
                        dr["TEMP_FILE_URL"] = sTempMainFileURL;
                        // The stored name and FILE_TYPE come from the sOriginalFileName argument,
                        // not from the name GetCurrentProperties looked up.
                        dr["ORIGINAL_F_NAME"] = sOriginalFileName;
                        dr["FILE_TYPE"] = System.IO.Path.GetExtension(sOriginalFileName);
                        // DateTime.Now.ToString uses the current culture's date format, so the
                        // comment text and FILE_LAST_MODIFIED_ON follow the machine's settings.
                        dr["COMMENTS"] = "Stamped by " + oTools.LoginName + " on " + System.DateTime.Now.ToString();                       
                        dr["FILE_LAST_MODIFIED_ON"] = System.DateTime.Now.ToString();
                        dr["SOURCE_LOCATION"] = sFileNameWithPath;

                        //0 - File will not be saved as a composish of first page image and main file
                        dr["FILE_COMPOSITION"] = 0;

                        dsDocRepsonse.Tables["INPUT_MAIN"].Rows.Add(dr);
                        dsDocRepsonse.AcceptChanges();

                        oRetCode = objDocument.Replace(ref dsDocRepsonse, ref sContext);

                        // Stored signatures on the main file are deleted only after a successful
                        // Replace. A failed Replace leaves them in place and is reported; it
                        // sets no sOperationFile and clears bIsStampedORSigned, so no signing
                        // is logged.
                        if (oRetCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                        {
                            if (objDocTools.DeleteSignaturesMainFile(iFileId, ref sErr) != 1)
                                throw new ApplicationException(sErr);
                        }
                        else
                        {
                            this.bIsStampedORSigned = false;
                            throw new ApplicationException(sContext);
                        }

                        // sOperationFile is set only after a successful Replace and a successful
                        // deletion of the stored signatures.
                        this.sOperationFile = oTools.CompileSQL(sOriginalFileName).ToString();

                    }
                }
                else
                {
                    // IReturn is never -1 here, because that case threw earlier, so this else
                    // branch always shows M_3513.
                    if ( IReturn == -1)
                        MessageBox.Show(sDataErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_3513"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    this.oTools.ErrorLog(e.ToString(), e.Message, "ProcessElectronicSignatureForMainFile", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Reads the FILE_ID and original name of the main file recorded in DOC_INFO for the form's
        /// iDocID. It returns 1 on success, or the value GetData returned below 1 on failure, with
        /// sErr set.
        /// </summary>
        private int GetCurrentProperties( ref int  iFileId, ref string sOriginalFileName, ref string sErr)
        {
            string[] sTables = new string[1];

            int IReturn = -1;
            DataSet dsTemp = new DataSet();

            try
            {
                #region Get FileId for current Pending Affix Stamped Main File
                sTables[0] = "*,SELECT FI.FILE_ID , ORIGINAL_F_NAME" +

                            " FROM DOC_INFO DI " +

                            " INNER JOIN FILE_INDEX FI" +

                             " ON DI.FILE_ID = FI.FILE_ID" +

                            " WHERE IDOC_ID = " + this.iDocID.ToString() ;

                IReturn = oTools.GetData(oTools.Native, sTables, ref dsTemp, ref sErr);

                // A GetData result below 1 becomes an exception, so the catch below can copy its
                // message into sErr. IReturn still holds that result when the method returns.
                if (IReturn < 1)
                    throw new Exception(sErr);


                // With no matching row, the method still returns 1 and both ref arguments keep the
                // caller's values. A caller passing -1 gets -1 back.
                if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                {
                    // Only the first row is read. A non-numeric FILE_ID becomes 0 through
                    // TryParse.
                    int.TryParse(dsTemp.Tables[0].Rows[0]["FILE_ID"].ToString().Trim(), out iFileId);
                    sOriginalFileName = dsTemp.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                }

                IReturn = 1;
                #endregion
            }
            catch (Exception oEx)
            {
                sErr = oEx.Message;
            }

            return IReturn;
        }

        /// <summary>
        /// Same pattern as GetCurrentProperties, but it looks up the file of the associated
        /// document whose DOC_ID_ASSO matches iSpectorId.
        /// </summary>
        private int GetSpectorProperties(int iSpectorId, ref int iFileId, ref string sOriginalFileName, ref string sErr)
        {
            string[] sTables = new string[1];

            int IReturn = -1;
            DataSet dsTemp = new DataSet();

            try
            {
                #region Get FileId for current Pending Affix Stamped Main File
                sTables[0] = "*,select DIA.FILE_ID , FI.ORIGINAL_F_NAME" +
                                 " from  DOC_INFO_ASSO DIA" +

                                " INNER JOIN FILE_INDEX FI " +
			                        " ON FI.FILE_ID = DIA.FILE_ID" +

                                " where DIA.DOC_ID_ASSO = " + iSpectorId.ToString();

                IReturn = oTools.GetData(oTools.Native, sTables, ref dsTemp, ref sErr);

                if (IReturn < 1)
                    throw new Exception(sErr);


                // When several associated rows match, only the first is used. When none match, the
                // method returns 1 and leaves the ref arguments unchanged.
                if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(dsTemp.Tables[0].Rows[0]["FILE_ID"].ToString().Trim(), out iFileId);
                    sOriginalFileName = dsTemp.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();

                }

                IReturn = 1;
                #endregion
            }
            catch (Exception oEx)
            {
                sErr = oEx.Message;
            }

            return IReturn;
        }
        #endregion


            #region History helpers

        /// <summary>
        /// Compares the version or revision selected on the current history tab with the
        /// document as it is now.
        /// </summary>
        private void CompareVersionWithOriginal()
        {
            string sMessage = string.Empty;
            // The tab decides the tree: tpRH uses xtlOR, tpLH uses xtlLcsRev, and any other tab
            // uses xtlOV.
            TreeList oTree = tcDoc.SelectedTab == tpRH ? xtlOR : (tcDoc.SelectedTab == tpLH ? xtlLcsRev : xtlOV);
            // The comparison needs exactly one selected history row and at least one row in
            // oDocDetails. Otherwise M_2922 is shown, formatted through oTools.GetMessage.
            if (oTree.Selection.Count != 1 || oDocDetails == null || oDocDetails.Tables.Count == 0 || oDocDetails.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2922"), 708076, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            DataSet dsViewDet = new DataSet();
            dsViewDet.Tables.Add("DOC_DETAILS");
            dsViewDet.Tables[0].Columns.Add("IDOC_ID", typeof(int));
            dsViewDet.Tables[0].Columns.Add("INT_REV_NO", typeof(int));
            dsViewDet.Tables[0].Columns.Add("VERSION_NO", typeof(int));
            // The selected history row is added first and the current document second, so
            // CompareDocument receives them in that order.
            dsViewDet.Tables[0].Rows.Add(iDocID, oTools.ConvertToInt(oTree.Selection[0]["INT_REV_NO"].ToString()), oTools.ConvertToInt(oTree.Selection[0]["VERSION_NO"].ToString()));
            dsViewDet.Tables[0].Rows.Add(iDocID, oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString()), oTools.ConvertToInt(oDocDetails.Tables[0].Rows[0]["VERSION_NO"].ToString()));
            Utilities.DocumentTools objFileTools = new Utilities.DocumentTools(ref oTools);
            // The third argument is true for xtlOR and xtlLcsRev and false for xtlOV. A message
            // appears only when the call fails and also returns text.
            if (objFileTools.CompareDocument(dsViewDet, false, oTree != xtlOV, ref sMessage) < 1 && sMessage.Length > 0)
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Both viewers share ViewHistoryRow and differ only in the tree they read.
        /// </summary>
        private void ViewOldRevision() { ViewHistoryRow(xtlOR); }
        private void ViewIssuePurposeHistory() { ViewHistoryRow(xtlLcsRev); }

        /// <summary>
        /// Opens the revision and version of the single selected history row. With zero rows or
        /// several, it does nothing.
        /// </summary>
        private void ViewHistoryRow(TreeList oTree)
        {
            string sMessage = string.Empty;
            if (oTree.Selection.Count != 1) return;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            if (oDocTools.View(iDocID, oTools.ConvertToInt(oTree.Selection[0]["INT_REV_NO"].ToString()), oTools.ConvertToInt(oTree.Selection[0]["VERSION_NO"].ToString()), ref sMessage) < 1 && sMessage.Length > 0)
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Copies out the revision selected in xtlLcsRev. Unlike ViewHistoryRow, only INT_REV_NO is
        /// passed, with no version number.
        /// </summary>
        private void CopyOldRevisionIPH()
        {
            string sMessage = string.Empty;
            // Returns silently unless exactly one row is selected.
            if (xtlLcsRev.Selection.Count != 1) return;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            if (oDocTools.Copy(iDocID, oTools.ConvertToInt(xtlLcsRev.Selection[0]["INT_REV_NO"].ToString()), ref sMessage) < 1 && sMessage.Length > 0)
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #endregion
    }
}
