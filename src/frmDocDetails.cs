/*
 * Shows one document's details in a tabbed form and lets the user act on its attachments, versions
 * and revisions. On load it checks the user's access and reads the document into oDocDetails. It
 * then sets the title and the options the document's state allows, and opens the tab the caller
 * asked for through the public properties. The remaining handlers keep drag-and-drop on the
 * attachments tab, dispose child forms on closing and reposition workflow legends on resize.
 * InitializeComponentPart3 binds the tree columns to data fields and wires the toolbars, menus and
 * navigation links to their handlers.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using System.Drawing.Imaging;
using System.Runtime.InteropServices.ComTypes;
using System.CodeDom;
using System.Xml.Serialization;

namespace Document
{
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Both constructors pass through here, so oTools is set before InitializeComponent runs
        /// and before any handler reads it.
        /// </summary>
        public frmDocDetails(ref Shared.Tools roTools)
        {
            oTools = roTools;
            InitializeComponent();
        }

        /// <summary>
        /// Opens the given revision of a document; the callers mark an older revision with iCalledForOldRev.
        /// </summary>
        public frmDocDetails(ref Shared.Tools roTools, int viDocID, int viIntRevNo) : this(ref roTools)
        {
            // These run after the chained constructor, so the controls already exist; Load reads
            // both fields when the form is shown.
            iDocID = viDocID;
            iDocRevNo = viIntRevNo;
        }

        /// <summary>
        /// The properties are plain pass-throughs, and callers must set them before the form is
        /// shown. Load reads several of them, such as bCallForSpecter, bEnableAssoicatedDisplayMode
        /// and showAttacments.
        /// </summary>
        public int DocumentID { get { return iDocID; } set { iDocID = value; } }
        public bool CallForTaskUI { get { return bCallForTaskUI; } set { bCallForTaskUI = value; } }
        public int ITransId { get { return iTransId; } set { iTransId = value; } }
        public string SReceiptDate { get { return sReceiptDate; } set { sReceiptDate = value; } }
        public bool CallFromTransmittal_DocDetails { get { return bCallFromTransmittal; } set { bCallFromTransmittal = value; } }
        public bool CallForTrasing { get { return bCallForTrasing; } set { bCallForTrasing = value; } }
        public bool CallForSpecter { get { return bCallForSpecter; } set { bCallForSpecter = value; } }
        public int MoveUpDownStatus { get { return iMoveUpDownStatus; } set { iMoveUpDownStatus = value; } }
        public int WS_CalledFromWorkspace { get { return iCalledFromWS; } set { iCalledFromWS = value; } }
        public int WS_IsCalledFromRoutedDocument { get { return iIsCalledByRoutedDocument; } set { iIsCalledByRoutedDocument = value; } }
        public int WS_CalledForTask { get { return iCalledForTask; } set { iCalledForTask = value; } }
        public DataSet WS_WorkSpaceDetails { get { return oDsWorkSpaceDetails; } set { oDsWorkSpaceDetails = value; } }
        public int AssociatedDisplayMode { get { return iAssociatedDisplayMode; } set { iAssociatedDisplayMode = value; } }
        public bool EnableAssoicatedDisplayMode { get { return bEnableAssoicatedDisplayMode; } set { bEnableAssoicatedDisplayMode = value; } }
        public int RevOfAttachement { get { return iRevAttachment; } set { iRevAttachment = value; } }
        public bool showDocumentAttachments { get { return showAttacments; } set { showAttacments = value; } }
        public bool CanUpdateStatus { get { return bCanUpdateStatus; } set { bCanUpdateStatus = value; } }

        #region Form events

        /// <summary>
        /// Loads the document (iDocID, or the revision iDocRevNo when iCalledForOldRev) into the
        /// property grid, sets the options the document's state allows and opens the tab the
        /// caller asked for.
        /// </summary>
        private void frmDocDetails_Load(object sender, EventArgs e)
        {
            // Both security calls share sMessage, so a message from the first check is still
            // present when GetSecurityForDocument runs.
            string sMessage = string.Empty;
            // The status message set here is cleared in the finally block on every path, including
            // the early returns.
            oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (oCsecurity == null)
                    oCsecurity = new WSecurity.CSecurity(ref oTools);
                // The three access flags are combined with a bitwise OR into one request.
                if (!oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT_DETAILS, iDocID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.USER_VIEW | WSecurity.CSecurity.SecurityAccess.USER_MODIFY | WSecurity.CSecurity.SecurityAccess.USER_VIEW_ATTRIBUTE, ref sMessage))
                {
                    if (sMessage.Length > 0)
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // Close is posted with BeginInvoke so it runs after Load returns, not from
                    // inside the Load handler.
                    this.BeginInvoke(new MethodInvoker(this.Close));
                    return;
                }

                // The flag is reset to 0 first, and IS_PUBLISHED is read only once a row exists.
                // TryParse also writes 0 on failure, so a blank value counts as unpublished.
                if (oTools.DocumentPublishing == 1)
                    ipublished = 0;

                ShowDocumentProperties();
                // When no row is found, the form closes without showing any message.
                if (oDocDetails == null || oDocDetails.Tables.Count == 0 || oDocDetails.Tables[0].Rows.Count == 0)
                {
                    this.BeginInvoke(new MethodInvoker(this.Close));
                    return;
                }
                if (oTools.DocumentPublishing == 1)
                    int.TryParse(oDocDetails.Tables[0].Rows[0]["IS_PUBLISHED"].ToString(), out ipublished);

                // An explicit sTitleText wins. DOC_NO is used only when the caption is empty or
                // still equals the form's Name.
                if (sTitleText.Length > 0)
                    this.Text = sTitleText;
                else if (this.Text.Trim().Length == 0 || this.Text == this.Name)
                    this.Text = oDocDetails.Tables[0].Rows[0]["DOC_NO"].ToString();

                GetSecurityForDocument(ref sMessage);
                ShowOtherOptions();
                SetCheckoutButtonCaption();
                ShowCustomChar(0);

                // A missing FILE_ID column leaves the value at -1, and a blank value parses to 0;
                // both skip ShowFileSize.
                int iFileID = -1;
                if (oDocDetails.Tables[0].Columns.Contains("FILE_ID"))
                    int.TryParse(oDocDetails.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileID);
                if (iFileID > 0)
                    ShowFileSize(iFileID);

                // The tab is chosen by precedence: associated display mode first, then
                // attachments, then the Specter group, and otherwise the details tab.
                if (bEnableAssoicatedDisplayMode)
                    PrepareAssociatedDisplayMode();
                else if (bShowAttachmentTab || showAttacments)
                    tcDoc.SelectedTab = tpAtt;
                else if (bCallForSpecter)
                {
                    // Opened for its Specter: the attachments tab shows the Specter group.
                    tcDoc.SelectedTab = tpAtt;
                    cboATF.SelectedIndex = iADC_Show_Specter;
                }
                else
                    tcDoc.SelectedTab = tpDD;

                if (bExpandGroup)
                {
                    // Group rows use negative row handles, so a group index of 2 becomes handle
                    // -2.
                    grdviewDoc.SetRowExpanded(-iGroupToExpand, true);
                    grdviewDoc.FocusedRowHandle = -iGroupToExpand;
                }

                // Resetting after every loading step makes Apply start disabled, whatever the
                // setup calls changed.
                iEnableApply = 0;
                btnApply.Enabled = false;
                // For an older revision, OK stays enabled only for admin group users.
                btnOk.Enabled = !iCalledForOldRev || oTools.bAdminGroupUser;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // The empty catch keeps a logging failure from escaping the Load handler.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", "frmDocDetails", " Document"); }
                catch { }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        private void frmDocDetails_Activated(object sender, EventArgs e)
        {
            if (bCallForTrasing)
                this.BringToFront();
        }

        private void frmDocDetails_VisibleChanged(object sender, EventArgs e)
        {
            // The form is activated only when it becomes visible, not when it is hidden.
            if (this.Visible && (bCallForTaskUI || iCalledForTask == 1))
                this.Activate();
        }

        private void frmDocDetails_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Each child form is disposed only if it was created; any error is logged, not
                // shown.
                if (ofPreview != null) ofPreview.Dispose();
                if (ofDUsage != null) ofDUsage.Dispose();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "frmDocDetails_FormClosing", this.Name, " Document"); }
                catch { }
            }
        }

        private void frmDocDetails_Resize(object sender, EventArgs e)
        {
            // Legends are repositioned only while the workflow tab is selected and its panel is
            // visible.
            if (tcDoc.SelectedTab == tbWF && pnlWF.Visible)
                ManageLegendsPosition();
        }

        private void frmDocDetails_DragEnter(object sender, DragEventArgs e)
        {
            // The form itself refuses drops; file drops are accepted through the tab control's
            // DragOver.
            e.Effect = DragDropEffects.None;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tcDoc_Click(object sender, EventArgs e)
        {
            // Clicking the tab that is already selected does not raise SelectedIndexChanged, so
            // the click calls it directly to refresh that tab.
            tcDoc_SelectedIndexChanged(sender, e);
        }

        private void tcDoc_DragOver(object sender, DragEventArgs e)
        {
            // Dragging files over the tabs brings up the attachments tab, where they can be dropped.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) && !iCalledForOldRev)
            {
                // File drags over the tabs switch to the attachments tab, except when an older
                // revision is open.
                tcDoc.SelectedTab = tpAtt;
                e.Effect = DragDropEffects.Copy;
            }
            else
                e.Effect = DragDropEffects.None;
        }

        private void tpDocUsageInformation_Leave(object sender, EventArgs e)
        {
            if (ofDUsage != null) ofDUsage.Hide();
        }

        #endregion

        /// <summary>
        /// Text, sizes and layout come from ApplyResources, and each tree column is bound to a data
        /// column by its FieldName. The order of cboATF items matters, because Load selects an item
        /// by index through iADC_Show_Specter. The revision tree and the other-revisions tree share
        /// the cmnuRevisionDetails menu.
        /// </summary>
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocDetails));
            //
            // nbiPersonalizeView
            //
            this.nbiPersonalizeView.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.lnkCustomView_Clicked);
            // 
            // navBarGroupOtherOptions
            // 
            resources.ApplyResources(this.navBarGroupOtherOptions, "navBarGroupOtherOptions");
            this.navBarGroupOtherOptions.Expanded = true;
            this.navBarGroupOtherOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsList;
            this.navBarGroupOtherOptions.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemOpenCheckedOutFile),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarItemOpenContainingFolder)});
            this.navBarGroupOtherOptions.Name = "navBarGroupOtherOptions";
            // 
            // navBarItemOpenCheckedOutFile
            // 
            this.navBarItemOpenCheckedOutFile.CanDrag = false;
            resources.ApplyResources(this.navBarItemOpenCheckedOutFile, "navBarItemOpenCheckedOutFile");
            this.navBarItemOpenCheckedOutFile.Name = "navBarItemOpenCheckedOutFile";
            this.navBarItemOpenCheckedOutFile.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemOpenCheckedOutFile_LinkClicked);
            // 
            // navBarItemOpenContainingFolder
            // 
            this.navBarItemOpenContainingFolder.CanDrag = false;
            resources.ApplyResources(this.navBarItemOpenContainingFolder, "navBarItemOpenContainingFolder");
            this.navBarItemOpenContainingFolder.Name = "navBarItemOpenContainingFolder";
            this.navBarItemOpenContainingFolder.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemOpenContainingFolder_LinkClicked);
            // 
            // nbgCommentingOptions
            // 
            resources.ApplyResources(this.nbgCommentingOptions, "nbgCommentingOptions");
            this.nbgCommentingOptions.Expanded = true;
            this.nbgCommentingOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsList;
            this.nbgCommentingOptions.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiOpenDocument),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAttachComments),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiConsolidatedComment),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiCancelCommentingReview)});
            this.nbgCommentingOptions.Name = "nbgCommentingOptions";
            // 
            // nbiOpenDocument
            // 
            this.nbiOpenDocument.CanDrag = false;
            resources.ApplyResources(this.nbiOpenDocument, "nbiOpenDocument");
            this.nbiOpenDocument.Name = "nbiOpenDocument";
            this.nbiOpenDocument.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiOpenDocument_LinkClicked);
            // 
            // nbiAttachComments
            // 
            this.nbiAttachComments.CanDrag = false;
            resources.ApplyResources(this.nbiAttachComments, "nbiAttachComments");
            this.nbiAttachComments.Name = "nbiAttachComments";
            this.nbiAttachComments.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAttachComments_LinkClicked);
            // 
            // nbiConsolidatedComment
            // 
            this.nbiConsolidatedComment.CanDrag = false;
            resources.ApplyResources(this.nbiConsolidatedComment, "nbiConsolidatedComment");
            this.nbiConsolidatedComment.Name = "nbiConsolidatedComment";
            this.nbiConsolidatedComment.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiConsolidatedComment_LinkClicked);
            // 
            // nbiCancelCommentingReview
            // 
            resources.ApplyResources(this.nbiCancelCommentingReview, "nbiCancelCommentingReview");
            this.nbiCancelCommentingReview.LargeImage = global::Document.Properties.Resources.CancelCommentingReview16X16;
            this.nbiCancelCommentingReview.Name = "nbiCancelCommentingReview";
            this.nbiCancelCommentingReview.SmallImage = global::Document.Properties.Resources.CancelCommentingReview16X161;
            this.nbiCancelCommentingReview.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiCancelCommentingReview_LinkClicked);
            // 
            // nbgViewOptions
            // 
            resources.ApplyResources(this.nbgViewOptions, "nbgViewOptions");
            this.nbgViewOptions.ControlContainer = this.navBarGroupControlContainer1;
            this.nbgViewOptions.Expanded = true;
            this.nbgViewOptions.GroupClientHeight = 80;
            this.nbgViewOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbgViewOptions.Name = "nbgViewOptions";
            // 
            // nbgInformation
            //
            resources.ApplyResources(this.nbgInformation, "nbgInformation");
            this.nbgInformation.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.nbgInformation.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiHelp),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiConfigure),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiFileSize)});
            this.nbgInformation.Name = "nbgInformation";
            // 
            // nbiHelp
            // 
            this.nbiHelp.CanDrag = false;
            resources.ApplyResources(this.nbiHelp, "nbiHelp");
            this.nbiHelp.Name = "nbiHelp";
            this.nbiHelp.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiHelp_LinkClicked);
            // 
            // nbiConfigure
            // 
            this.nbiConfigure.CanDrag = false;
            resources.ApplyResources(this.nbiConfigure, "nbiConfigure");
            this.nbiConfigure.Name = "nbiConfigure";
            this.nbiConfigure.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiConfigure_LinkClicked);
            // 
            // nbiFileSize
            // 
            this.nbiFileSize.CanDrag = false;
            resources.ApplyResources(this.nbiFileSize, "nbiFileSize");
            this.nbiFileSize.Enabled = false;
            this.nbiFileSize.Name = "nbiFileSize";
            // 
            // nbiRevise
            // 
            this.nbiRevise.CanDrag = false;
            resources.ApplyResources(this.nbiRevise, "nbiRevise");
            this.nbiRevise.Name = "nbiRevise";
            this.nbiRevise.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiRevise_LinkClicked);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Actions-go-next-icon16x16_ Incoming.png");
            this.imageList1.Images.SetKeyName(1, "Actions-go-previous-icon16x16_outgoing.png");
            // 
            // tpAtt
            // 
            this.tpAtt.Controls.Add(this.label3);
            this.tpAtt.Controls.Add(this.panel6);
            this.tpAtt.Controls.Add(this.chkComments);            
            this.tpAtt.Controls.Add(this.chkAllRevisions);
            this.tpAtt.Controls.Add(this.tsAttRev);
            this.tpAtt.Controls.Add(this.panel1);
            this.tpAtt.Controls.Add(this.xtlDocRev);
            this.tpAtt.Controls.Add(this.label2);
            this.tpAtt.Controls.Add(this.cboATF);
            this.tpAtt.Controls.Add(this.tsReferenceDoc);
            this.tpAtt.Controls.Add(this.xtlAD);
            this.tpAtt.Controls.Add(this.label7);
            this.tpAtt.Controls.Add(this.label8);
            resources.ApplyResources(this.tpAtt, "tpAtt");
            this.tpAtt.Name = "tpAtt";
            this.tpAtt.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(splitContainer1);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // chkComments
            // 
            resources.ApplyResources(this.chkComments, "chkComments");
            this.chkComments.Name = "chkComments";
            this.chkComments.UseVisualStyleBackColor = true;
            this.chkComments.CheckedChanged += new System.EventHandler(this.chkComments_CheckedChanged);
            // 
            // chkAllRevisions
            // 
            resources.ApplyResources(this.chkAllRevisions, "chkAllRevisions");
            this.chkAllRevisions.Name = "chkAllRevisions";
            this.chkAllRevisions.UseVisualStyleBackColor = true;
            this.chkAllRevisions.CheckedChanged += new System.EventHandler(this.chkAllRevisions_CheckedChanged);
            // 
            // tsAttRev
            // 
            resources.ApplyResources(this.tsAttRev, "tsAttRev");
            this.tsAttRev.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAttView,
            this.tsbAttDelete,
            this.tsbAttShowDetails});
            this.tsAttRev.Name = "tsAttRev";
            // 
            // tsbAttView
            // 
            resources.ApplyResources(this.tsbAttView, "tsbAttView");
            this.tsbAttView.Name = "tsbAttView";
            this.tsbAttView.Click += new System.EventHandler(this.tsbAttView_Click);
            // 
            // tsbAttDelete
            // 
            resources.ApplyResources(this.tsbAttDelete, "tsbAttDelete");
            this.tsbAttDelete.Name = "tsbAttDelete";
            this.tsbAttDelete.Click += new System.EventHandler(this.tsbAttDelete_Click);
            // 
            // tsbAttShowDetails
            // 
            resources.ApplyResources(this.tsbAttShowDetails, "tsbAttShowDetails");
            this.tsbAttShowDetails.Name = "tsbAttShowDetails";
            this.tsbAttShowDetails.Click += new System.EventHandler(this.tsbAttShowDetails_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tsAssociationTypes);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tsAssociationTypes
            // 
            this.tsAssociationTypes.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAddSelected,
            this.tsmAdd,
            this.toolStripSeparator5,
            this.tsbtnView,
            this.tsbtnRemove,
            this.tsbtnCopyout,
            this.tsbtnShowDetails,
            this.tsbtnCheckout,
            this.tsbtnCheckin,
            this.tsbtnReplace,
            this.tsbtnDrawing,
            this.tsbtnMarkup,
            this.tsbtnGetLatest,
            this.tsbtnOpenWith});
            resources.ApplyResources(this.tsAssociationTypes, "tsAssociationTypes");
            this.tsAssociationTypes.Name = "tsAssociationTypes";
            // 
            // tsmAddSelected
            // 
            resources.ApplyResources(this.tsmAddSelected, "tsmAddSelected");
            this.tsmAddSelected.Name = "tsmAddSelected";
            this.tsmAddSelected.Click += new System.EventHandler(this.tsmAddSelected_Click);
            // 
            // tsmAdd
            // 
            this.tsmAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmSpector,
            this.tsmAtttach,
            this.tsmCommentFiles,
            this.tsmClientComment,
            this.tsmMarkUp,
            this.tsmSquadCheck,
            this.tsmReferenceDoc});
            this.tsmAdd.Image = global::Document.Properties.Resources.DISK04;
            resources.ApplyResources(this.tsmAdd, "tsmAdd");
            this.tsmAdd.Name = "tsmAdd";
            // 
            // tsmSpector
            // 
            resources.ApplyResources(this.tsmSpector, "tsmSpector");
            this.tsmSpector.Name = "tsmSpector";
            this.tsmSpector.Click += new System.EventHandler(this.tsmSpector_Click);
            // 
            // tsmAtttach
            // 
            this.tsmAtttach.Image = global::Document.Properties.Resources.tsmAtttach_Image;
            this.tsmAtttach.Name = "tsmAtttach";
            resources.ApplyResources(this.tsmAtttach, "tsmAtttach");
            this.tsmAtttach.Click += new System.EventHandler(this.tsmAtttach_Click);
            //
            // tsmCommentFiles
            //
            resources.ApplyResources(this.tsmCommentFiles, "tsmCommentFiles");
            this.tsmCommentFiles.Name = "tsmCommentFiles";
            this.tsmCommentFiles.Click += new System.EventHandler(this.tsmCommentFiles_Click);
            // 
            // tsmClientComment
            //
            this.tsmClientComment.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAddNew_CC,
            this.tsmAddExisting_CC});
            resources.ApplyResources(this.tsmClientComment, "tsmClientComment");
            this.tsmClientComment.Name = "tsmClientComment";
            this.tsmClientComment.Click += new System.EventHandler(this.tsmClientComment_Click);
            //
            // tsmAddNew_CC
            //
            this.tsmAddNew_CC.Name = "tsmAddNew_CC";
            resources.ApplyResources(this.tsmAddNew_CC, "tsmAddNew_CC");
            this.tsmAddNew_CC.Click += new System.EventHandler(this.tsmAddNew_CC_Click);
            //
            // tsmAddExisting_CC
            //
            this.tsmAddExisting_CC.Name = "tsmAddExisting_CC";
            resources.ApplyResources(this.tsmAddExisting_CC, "tsmAddExisting_CC");
            this.tsmAddExisting_CC.Click += new System.EventHandler(this.tsmAddExisting_CC_Click);
            // 
            // tsmMarkUp
            // 
            resources.ApplyResources(this.tsmMarkUp, "tsmMarkUp");
            this.tsmMarkUp.Name = "tsmMarkUp";
            this.tsmMarkUp.Click += new System.EventHandler(this.tsmMarkUp_Click);
            // 
            // tsmSquadCheck
            // 
            resources.ApplyResources(this.tsmSquadCheck, "tsmSquadCheck");
            this.tsmSquadCheck.Name = "tsmSquadCheck";
            this.tsmSquadCheck.Click += new System.EventHandler(this.tsmSquadCheck_Click);
            // 
            // tsmReferenceDoc
            // 
            this.tsmReferenceDoc.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAddReferDocNew,
            this.tsmAddReferDocExisting});
            this.tsmReferenceDoc.Image = global::Document.Properties.Resources.reference1;
            this.tsmReferenceDoc.Name = "tsmReferenceDoc";
            resources.ApplyResources(this.tsmReferenceDoc, "tsmReferenceDoc");
            // 
            // tsmAddReferDocNew
            // 
            this.tsmAddReferDocNew.Name = "tsmAddReferDocNew";
            resources.ApplyResources(this.tsmAddReferDocNew, "tsmAddReferDocNew");
            this.tsmAddReferDocNew.Click += new System.EventHandler(this.tsmAddReferDocNew_Click);
            // 
            // tsmAddReferDocExisting
            // 
            this.tsmAddReferDocExisting.Name = "tsmAddReferDocExisting";
            resources.ApplyResources(this.tsmAddReferDocExisting, "tsmAddReferDocExisting");
            this.tsmAddReferDocExisting.Click += new System.EventHandler(this.tsmAddReferDocExisting_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // tsbtnView
            // 
            resources.ApplyResources(this.tsbtnView, "tsbtnView");
            this.tsbtnView.Name = "tsbtnView";
            this.tsbtnView.Click += new System.EventHandler(this.tsbtnView_Click);
            // 
            // tsbtnRemove
            // 
            resources.ApplyResources(this.tsbtnRemove, "tsbtnRemove");
            this.tsbtnRemove.Name = "tsbtnRemove";
            this.tsbtnRemove.Click += new System.EventHandler(this.tsbtnRemove_Click);
            // 
            // tsbtnCopyout
            // 
            resources.ApplyResources(this.tsbtnCopyout, "tsbtnCopyout");
            this.tsbtnCopyout.Name = "tsbtnCopyout";
            this.tsbtnCopyout.Click += new System.EventHandler(this.tsbtnCopyout_Click);
            // 
            // tsbtnShowDetails
            // 
            resources.ApplyResources(this.tsbtnShowDetails, "tsbtnShowDetails");
            this.tsbtnShowDetails.Name = "tsbtnShowDetails";
            this.tsbtnShowDetails.Click += new System.EventHandler(this.tsbtnShowDetails_Click);
            // 
            // tsbtnCheckout
            // 
            resources.ApplyResources(this.tsbtnCheckout, "tsbtnCheckout");
            this.tsbtnCheckout.Name = "tsbtnCheckout";
            this.tsbtnCheckout.Click += new System.EventHandler(this.tsbtnCheckout_Click);
            // 
            // tsbtnCheckin
            // 
            resources.ApplyResources(this.tsbtnCheckin, "tsbtnCheckin");
            this.tsbtnCheckin.Name = "tsbtnCheckin";
            this.tsbtnCheckin.Click += new System.EventHandler(this.tsbtnCheckin_Click);
            // 
            // tsbtnReplace
            // 
            resources.ApplyResources(this.tsbtnReplace, "tsbtnReplace");
            this.tsbtnReplace.Name = "tsbtnReplace";
            this.tsbtnReplace.Click += new System.EventHandler(this.tsbtnReplace_Click);
            // 
            // tsbtnDrawing
            // 
            resources.ApplyResources(this.tsbtnDrawing, "tsbtnDrawing");
            this.tsbtnDrawing.Name = "tsbtnDrawing";
            this.tsbtnDrawing.Click += new System.EventHandler(this.tsbtnDrawing_Click);
            // 
            // tsbtnMarkup
            // 
            resources.ApplyResources(this.tsbtnMarkup, "tsbtnMarkup");
            this.tsbtnMarkup.Name = "tsbtnMarkup";
            this.tsbtnMarkup.Click += new System.EventHandler(this.tsbtnMarkup_Click);
            // 
            // tsbtnGetLatest
            // 
            resources.ApplyResources(this.tsbtnGetLatest, "tsbtnGetLatest");
            this.tsbtnGetLatest.Name = "tsbtnGetLatest";
            this.tsbtnGetLatest.Click += new System.EventHandler(this.tsbtnGetLatest_Click);
            // 
            // tsbtnOpenWith
            // 
            resources.ApplyResources(this.tsbtnOpenWith, "tsbtnOpenWith");
            this.tsbtnOpenWith.Name = "tsbtnOpenWith";
            this.tsbtnOpenWith.Click += new System.EventHandler(this.tsbtnOpenWith_Click);
            // 
            // xtlDocRev
            // 
            this.xtlDocRev.AllowDrop = true;
            this.xtlDocRev.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcDocRev,
            this.tlcLCSRev,
            this.tlcStatus,
            this.DocID,
            this.tlcRENO});
            this.xtlDocRev.ContextMenuStrip = this.cmnuRevisionDetails;
            resources.ApplyResources(this.xtlDocRev, "xtlDocRev");
            this.xtlDocRev.Name = "xtlDocRev";
            this.xtlDocRev.OptionsBehavior.Editable = false;
            this.xtlDocRev.OptionsMenu.EnableFooterMenu = false;
            this.xtlDocRev.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlDocRev.OptionsView.ShowRoot = false;
            this.xtlDocRev.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlDocRev_FocusedNodeChanged);
            this.xtlDocRev.SelectionChanged += new System.EventHandler(this.xtlDocRev_SelectionChanged);
            this.xtlDocRev.Click += new System.EventHandler(this.xtlDocRev_Click);
            this.xtlDocRev.DoubleClick += new System.EventHandler(this.xtlDocRev_DoubleClick);
            // 
            // tlcDocRev
            // 
            resources.ApplyResources(this.tlcDocRev, "tlcDocRev");
            this.tlcDocRev.FieldName = "REV_NO_VALUE";
            this.tlcDocRev.Name = "tlcDocRev";
            this.tlcDocRev.OptionsColumn.AllowEdit = false;
            // 
            // tlcLCSRev
            // 
            resources.ApplyResources(this.tlcLCSRev, "tlcLCSRev");
            this.tlcLCSRev.FieldName = "USER_REV_NO_VALUE";
            this.tlcLCSRev.Name = "tlcLCSRev";
            this.tlcLCSRev.OptionsColumn.AllowEdit = false;
            // 
            // tlcStatus 
            // 
            resources.ApplyResources(this.tlcStatus, "tlcStatus");
            this.tlcStatus.FieldName = "STATUS_DESC";
            this.tlcStatus.Name = "tlcStatus";
            this.tlcStatus.OptionsColumn.AllowEdit = false;
            // 
            // DocID 
            // 
            resources.ApplyResources(this.DocID, "DocID");
            this.DocID.FieldName = "IDOC_ID";
            this.DocID.Name = "DocID";
            this.DocID.OptionsColumn.AllowEdit = false;
            this.DocID.OptionsColumn.AllowMove = false;
            this.DocID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.DocID.OptionsColumn.ShowInCustomizationForm = false;
            //
            // tlcRENO
            //
            resources.ApplyResources(this.tlcRENO, "tlcRENO");
            this.tlcRENO.FieldName = "INT_REV_NO";
            this.tlcRENO.Name = "tlcRENO";
            this.tlcRENO.OptionsColumn.AllowEdit = false;
            this.tlcRENO.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRENO.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // cmnuRevisionDetails
            // 
            this.cmnuRevisionDetails.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiRemoveRevision});
            this.cmnuRevisionDetails.Name = "cmnuRevisionDetails";
            resources.ApplyResources(this.cmnuRevisionDetails, "cmnuRevisionDetails");
            // 
            // tsmiRemoveRevision 
            // 
            this.tsmiRemoveRevision.Name = "tsmiRemoveRevision";
            resources.ApplyResources(this.tsmiRemoveRevision, "tsmiRemoveRevision");
            this.tsmiRemoveRevision.Click += new System.EventHandler(this.tsmiRemoveRevision_Click);
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cboATF
            // 
            this.cboATF.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboATF.FormattingEnabled = true;
            this.cboATF.Items.AddRange(new object[] {
            resources.GetString("cboATF.Items"),
            resources.GetString("cboATF.Items1"),
            resources.GetString("cboATF.Items2"),
            resources.GetString("cboATF.Items3"),
            resources.GetString("cboATF.Items4"),
            resources.GetString("cboATF.Items5"),
            resources.GetString("cboATF.Items6"),
            resources.GetString("cboATF.Items7")});
            resources.ApplyResources(this.cboATF, "cboATF");
            this.cboATF.Name = "cboATF";
            this.cboATF.SelectedIndexChanged += new System.EventHandler(this.cboATF_SelectedIndexChanged);
            // 
            // tsReferenceDoc
            // 
            resources.ApplyResources(this.tsReferenceDoc, "tsReferenceDoc");
            this.tsReferenceDoc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnRDNew,
            this.tsbtnRDExistingDoc,
            this.tsbtnRDView,
            this.tsbtnRDCopyout,
            this.tsbtnRDShowDetails,
            this.tsbtnsCheckOut,
            this.tsbtnsCheckIn,
            this.tsbtnRDRemove});
            this.tsReferenceDoc.Name = "tsReferenceDoc";
            // 
            // tsbtnRDNew
            // 
            resources.ApplyResources(this.tsbtnRDNew, "tsbtnRDNew");
            this.tsbtnRDNew.Name = "tsbtnRDNew";
            this.tsbtnRDNew.Click += new System.EventHandler(this.tsbtnRDNew_Click);
            // 
            // tsbtnRDExistingDoc
            // 
            resources.ApplyResources(this.tsbtnRDExistingDoc, "tsbtnRDExistingDoc");
            this.tsbtnRDExistingDoc.Name = "tsbtnRDExistingDoc";
            this.tsbtnRDExistingDoc.Click += new System.EventHandler(this.tsbtnRDExistingDoc_Click);
            // 
            // tsbtnRDView
            // 
            resources.ApplyResources(this.tsbtnRDView, "tsbtnRDView");
            this.tsbtnRDView.Name = "tsbtnRDView";
            this.tsbtnRDView.Click += new System.EventHandler(this.tsbtnRDView_Click);
            // 
            // tsbtnRDCopyout
            // 
            resources.ApplyResources(this.tsbtnRDCopyout, "tsbtnRDCopyout");
            this.tsbtnRDCopyout.Name = "tsbtnRDCopyout";
            this.tsbtnRDCopyout.Click += new System.EventHandler(this.tsbtnRDCopyout_Click);
            // 
            // tsbtnRDShowDetails
            // 
            resources.ApplyResources(this.tsbtnRDShowDetails, "tsbtnRDShowDetails");
            this.tsbtnRDShowDetails.Name = "tsbtnRDShowDetails";
            this.tsbtnRDShowDetails.Click += new System.EventHandler(this.tsbtnRDShowDetails_Click);
            // 
            // tsbtnsCheckOut
            // 
            this.tsbtnsCheckOut.Image = global::Document.Properties.Resources.tsbtnCheckout_Image;
            resources.ApplyResources(this.tsbtnsCheckOut, "tsbtnsCheckOut");
            this.tsbtnsCheckOut.Name = "tsbtnsCheckOut";
            this.tsbtnsCheckOut.Click += new System.EventHandler(this.tsbtnsCheckOut_Click);
            // 
            // tsbtnsCheckIn
            // 
            this.tsbtnsCheckIn.Image = global::Document.Properties.Resources.tsbtnCheckin_Image;
            resources.ApplyResources(this.tsbtnsCheckIn, "tsbtnsCheckIn");
            this.tsbtnsCheckIn.Name = "tsbtnsCheckIn";
            this.tsbtnsCheckIn.Click += new System.EventHandler(this.tsbtnsCheckIn_Click);            
            // 
            // tsbtnRDRemove
            // 
            resources.ApplyResources(this.tsbtnRDRemove, "tsbtnRDRemove");
            this.tsbtnRDRemove.Name = "tsbtnRDRemove";
            this.tsbtnRDRemove.Click += new System.EventHandler(this.tsbtnRDRemove_Click);
            // 
            // xtlAD
            // 
            this.xtlAD.AllowDrop = true;
            //
            //  Appearance of Even Rows  
            //
            this.xtlAD.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("xtlAD.Appearance.EvenRow.BackColor")));
            this.xtlAD.Appearance.EvenRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("xtlAD.Appearance.EvenRow.ForeColor")));
            this.xtlAD.Appearance.EvenRow.Options.UseBackColor = true;
            this.xtlAD.Appearance.EvenRow.Options.UseForeColor = true;  

            //
            //  Appearance of Odd Rows
            //
            this.xtlAD.Appearance.OddRow.BackColor = ((System.Drawing.Color)(resources.GetObject("xtlAD.Appearance.OddRow.BackColor")));
            this.xtlAD.Appearance.OddRow.Options.UseBackColor = true;            
            // 
            // xtlAD
            // 
            this.xtlAD.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcAt,
            this.tlcAID,
            this.tlcAtI,
            this.tlcADesc,
            this.tcDocNo,
            this.tlcFN,
            this.tlcPurpose,
            this.tlcIDOCID,
            this.tlcAttachStatus,
            this.tlcLastModifiedBy,
            this.tlcLastModifiedOn});
            this.xtlAD.ContextMenuStrip = this.cmnuAD;
            resources.ApplyResources(this.xtlAD, "xtlAD");
            this.xtlAD.Name = "xtlAD";
            this.xtlAD.OptionsMenu.EnableColumnMenu = false;
            this.xtlAD.OptionsMenu.EnableFooterMenu = false;
            this.xtlAD.OptionsSelection.MultiSelect = true;
            this.xtlAD.OptionsView.ShowFocusedFrame = false;
            this.ttDoc.SetToolTip(this.xtlAD, resources.GetString("xtlAD.ToolTip"));
            this.xtlAD.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.xtlAD_BeforeFocusNode);
            this.xtlAD.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlAD_AfterFocusNode);
            this.xtlAD.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlAD_FocusedNodeChanged);
            this.xtlAD.Click += new System.EventHandler(this.xtlAD_Click);
            this.xtlAD.DragDrop += new System.Windows.Forms.DragEventHandler(this.xtlAD_DragDrop);
            this.xtlAD.DragEnter += new System.Windows.Forms.DragEventHandler(this.xtlAD_DragEnter);
            this.xtlAD.DragOver += new System.Windows.Forms.DragEventHandler(this.xtlAD_DragOver);
            this.xtlAD.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xtlAD_KeyDown);
            this.xtlAD.MouseClick += new System.Windows.Forms.MouseEventHandler(this.xtlAD_MouseClick);
            this.xtlAD.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.xtlAD_MouseDoubleClick);
            this.xtlAD.MouseDown += new System.Windows.Forms.MouseEventHandler(this.xtlAD_MouseDown);
            // 
            // tlcAt 
            // 
            resources.ApplyResources(this.tlcAt, "tlcAt");
            this.tlcAt.FieldName = "Type";
            this.tlcAt.Name = "tlcAt";
            this.tlcAt.OptionsColumn.AllowEdit = false;
            this.tlcAt.OptionsColumn.AllowFocus = false;
            this.tlcAt.OptionsColumn.AllowMove = false;
            this.tlcAt.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcAt.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcAID 
            // 
            resources.ApplyResources(this.tlcAID, "tlcAID");
            this.tlcAID.FieldName = "DOC_ID_ASSO";
            this.tlcAID.Name = "tlcAID";
            this.tlcAID.OptionsColumn.AllowEdit = false;
            this.tlcAID.OptionsColumn.AllowFocus = false;
            this.tlcAID.OptionsColumn.AllowMove = false;
            this.tlcAID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcAID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcAtI 
            // 
            resources.ApplyResources(this.tlcAtI, "tlcAtI");
            this.tlcAtI.FieldName = "Assoiation Type (Internal)";
            this.tlcAtI.Name = "tlcAtI";
            this.tlcAtI.OptionsColumn.AllowEdit = false;
            this.tlcAtI.OptionsColumn.AllowFocus = false;
            this.tlcAtI.OptionsColumn.AllowMove = false;
            this.tlcAtI.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcAtI.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcADesc 
            // 
            resources.ApplyResources(this.tlcADesc, "tlcADesc");
            this.tlcADesc.FieldName = "Description";
            this.tlcADesc.Name = "tlcADesc";
            this.tlcADesc.OptionsColumn.AllowEdit = false;
            this.tlcADesc.OptionsColumn.AllowFocus = false;
            this.tlcADesc.OptionsColumn.AllowMove = false;
            this.tlcADesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcADesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tcDocNo
            // 
            resources.ApplyResources(this.tcDocNo, "tcDocNo");
            this.tcDocNo.FieldName = "DOC_NO";
            this.tcDocNo.Name = "tcDocNo";
            this.tcDocNo.OptionsColumn.AllowEdit = false;
            this.tcDocNo.OptionsColumn.AllowFocus = false;
            this.tcDocNo.OptionsColumn.AllowMove = false;            
            this.tcDocNo.OptionsColumn.ShowInCustomizationForm = false;
            //  
            // tlcFN 
            // 
            resources.ApplyResources(this.tlcFN, "tlcFN");
            this.tlcFN.FieldName = "DISP_NAME";
            this.tlcFN.Name = "tlcFN";
            this.tlcFN.OptionsColumn.AllowEdit = false;
            this.tlcFN.OptionsColumn.AllowFocus = false;
            this.tlcFN.OptionsColumn.AllowMove = false;
            this.tlcFN.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcFN.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcPurpose 
            // 
            resources.ApplyResources(this.tlcPurpose, "tlcPurpose");
            this.tlcPurpose.FieldName = "Purpose";
            this.tlcPurpose.Name = "tlcPurpose";
            this.tlcPurpose.OptionsColumn.AllowEdit = false;
            this.tlcPurpose.OptionsColumn.AllowFocus = false;
            this.tlcPurpose.OptionsColumn.AllowMove = false;            
            this.tlcPurpose.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPurpose.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcIDOCID 
            // 
            resources.ApplyResources(this.tlcIDOCID, "tlcIDOCID");
            this.tlcIDOCID.FieldName = "IDOC_ID";
            this.tlcIDOCID.Name = "tlcIDOCID";
            // 
            // tlcAttachStatus
            // 
            resources.ApplyResources(this.tlcAttachStatus, "tlcAttachStatus");
            this.tlcAttachStatus.FieldName = "Status";
            this.tlcAttachStatus.Name = "tlcAttachStatus";
            this.tlcAttachStatus.OptionsColumn.AllowEdit = false;
            this.tlcAttachStatus.OptionsColumn.AllowFocus = false;
            this.tlcAttachStatus.OptionsColumn.AllowMove = false;
            this.tlcAttachStatus.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcAttachStatus.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLastModifiedBy 
            // 
            resources.ApplyResources(this.tlcLastModifiedBy, "tlcLastModifiedBy");
            this.tlcLastModifiedBy.FieldName = "LAST_MODIFIED_BY";
            this.tlcLastModifiedBy.Name = "tlcLastModifiedBy";
            this.tlcLastModifiedBy.OptionsColumn.AllowEdit = false;
            this.tlcLastModifiedBy.OptionsColumn.AllowFocus = false;
            this.tlcLastModifiedBy.OptionsColumn.AllowMove = false;
            this.tlcLastModifiedBy.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLastModifiedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLastModifiedOn 
            // 
            resources.ApplyResources(this.tlcLastModifiedOn, "tlcLastModifiedOn");
            this.tlcLastModifiedOn.FieldName = "LAST_MODIFIED_ON";
            this.tlcLastModifiedOn.Name = "tlcLastModifiedOn";
            this.tlcLastModifiedOn.OptionsColumn.AllowEdit = false;
            this.tlcLastModifiedOn.OptionsColumn.AllowFocus = false;
            this.tlcLastModifiedOn.OptionsColumn.AllowMove = false;
            this.tlcLastModifiedOn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLastModifiedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // cmnuAD
            // 
            this.cmnuAD.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmViewAd,
            this.toolStripSeparator3,
            this.tsmShowDetails,
            this.toolStripSeparator4,
            this.tsmAddAD,
            this.tsmAddAD_CC,
            this.tsmRemoveAD,
            this.tsmOpenforReview,
            this.tsmSaveReview,
            this.tsmCopyAD,            
            this.tsmAffixStamp,
            this.tsmViewMarkupwithDrawing,
            this.tsmcreateMarkup,
            this.tsmcheckout,
            this.tsmCheckin,
            this.tsmReplace,
            this.tsmAddFromDisk,
            this.tsmAddFromWrench,
            this.tsmOpenWithAD});
            this.cmnuAD.Name = "cmnuRD";
            resources.ApplyResources(this.cmnuAD, "cmnuAD");
            this.cmnuAD.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuAD_Opening);
            // 
            // tsmViewAd
            // 
            resources.ApplyResources(this.tsmViewAd, "tsmViewAd");
            this.tsmViewAd.Name = "tsmViewAd";
            this.tsmViewAd.Click += new System.EventHandler(this.tsmViewAd_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tsmShowDetails
            // 
            resources.ApplyResources(this.tsmShowDetails, "tsmShowDetails");
            this.tsmShowDetails.Name = "tsmShowDetails";
            this.tsmShowDetails.Click += new System.EventHandler(this.tsmShowDetails_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // tsmAddAD
            // 
            resources.ApplyResources(this.tsmAddAD, "tsmAddAD");
            this.tsmAddAD.Name = "tsmAddAD";
            this.tsmAddAD.Click += new System.EventHandler(this.tsmAddAD_Click);
            // 
            // tsmAddAD_CC
            //
            this.tsmAddAD_CC.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAddAD_CC_AddNew,
            this.tsmAddAD_CC_AddExisting});
            this.tsmAddAD_CC.Image = global::Document.Properties.Resources.toolStripMenuItem3_Image;
            this.tsmAddAD_CC.Name = "tsmAddAD_CC";
            resources.ApplyResources(this.tsmAddAD_CC, "tsmAddAD_CC");
            // 
            // tsmAddAD_CC_AddNew
            //
            this.tsmAddAD_CC_AddNew.Name = "tsmAddAD_CC_AddNew";
            resources.ApplyResources(this.tsmAddAD_CC_AddNew, "tsmAddAD_CC_AddNew");
            this.tsmAddAD_CC_AddNew.Click += new System.EventHandler(this.tsmAddAD_CC_AddNew_Click);
            // 
            // tsmAddAD_CC_AddExisting
            //
            this.tsmAddAD_CC_AddExisting.Name = "tsmAddAD_CC_AddExisting";
            resources.ApplyResources(this.tsmAddAD_CC_AddExisting, "tsmAddAD_CC_AddExisting");
            this.tsmAddAD_CC_AddExisting.Click += new System.EventHandler(this.tsmAddAD_CC_AddExisting_Click);
            // 
            // tsmRemoveAD
            // 
            resources.ApplyResources(this.tsmRemoveAD, "tsmRemoveAD");
            this.tsmRemoveAD.Name = "tsmRemoveAD";
            this.tsmRemoveAD.Click += new System.EventHandler(this.tsmRemoveAD_Click);
            // 
            // tsmOpenforReview
            // 
            resources.ApplyResources(this.tsmOpenforReview, "tsmOpenforReview");
            this.tsmOpenforReview.Name = "tsmOpenforReview";
            this.tsmOpenforReview.Click += new System.EventHandler(this.tsmOpenforReview_Click);
            // 
            // tsmSaveReview
            // 
            this.tsmSaveReview.Image = Document.Properties.Resources.DISK04;
            this.tsmSaveReview.Name = "tsmSaveReview";
            resources.ApplyResources(this.tsmSaveReview, "tsmSaveReview");
            this.tsmSaveReview.Click += new System.EventHandler(this.tsmSaveReview_Click);
            // 
            // tsmCopyAD
            // 
            resources.ApplyResources(this.tsmCopyAD, "tsmCopyAD");
            this.tsmCopyAD.Name = "tsmCopyAD";
            this.tsmCopyAD.Click += new System.EventHandler(this.tsmCopyAD_Click);
            // 
            // tsmAffixStamp
            // 
            resources.ApplyResources(this.tsmAffixStamp, "tsmAffixStamp");
            this.tsmAffixStamp.Name = "tsmAffixStamp";
            this.tsmAffixStamp.Click += new System.EventHandler(this.tsmAffixStamp_Click);
            // 
            // tsmViewMarkupwithDrawing
            // 
            resources.ApplyResources(this.tsmViewMarkupwithDrawing, "tsmViewMarkupwithDrawing");
            this.tsmViewMarkupwithDrawing.Name = "tsmViewMarkupwithDrawing";
            this.tsmViewMarkupwithDrawing.Click += new System.EventHandler(this.tsmViewMarkupwithDrawing_Click);
            // 
            // tsmcreateMarkup
            // 
            resources.ApplyResources(this.tsmcreateMarkup, "tsmcreateMarkup");
            this.tsmcreateMarkup.Name = "tsmcreateMarkup";
            this.tsmcreateMarkup.Click += new System.EventHandler(this.tsmcreateMarkup_Click);
            // 
            // tsmcheckout
            // 
            resources.ApplyResources(this.tsmcheckout, "tsmcheckout");
            this.tsmcheckout.Name = "tsmcheckout";
            this.tsmcheckout.Click += new System.EventHandler(this.tsmcheckout_Click);
            // 
            // tsmCheckin
            // 
            resources.ApplyResources(this.tsmCheckin, "tsmCheckin");
            this.tsmCheckin.Name = "tsmCheckin";
            this.tsmCheckin.Click += new System.EventHandler(this.tsmCheckin_Click);
            // 
            // tsmReplace
            // 
            resources.ApplyResources(this.tsmReplace, "tsmReplace");
            this.tsmReplace.Name = "tsmReplace";
            this.tsmReplace.Click += new System.EventHandler(this.tsmReplace_Click);
            // 
            // tsmAddFromDisk
            // 
            resources.ApplyResources(this.tsmAddFromDisk, "tsmAddFromDisk");
            this.tsmAddFromDisk.Name = "tsmAddFromDisk";
            this.tsmAddFromDisk.Click += new System.EventHandler(this.tsmAddFromDisk_Click);
            // 
            // tsmAddFromWrench
            // 
            resources.ApplyResources(this.tsmAddFromWrench, "tsmAddFromWrench");
            this.tsmAddFromWrench.Name = "tsmAddFromWrench";
            this.tsmAddFromWrench.Click += new System.EventHandler(this.tsmAddFromWrench_Click);
            // 
            // tsmOpenWithAD
            // 
            resources.ApplyResources(this.tsmOpenWithAD, "tsmOpenWithAD");
            this.tsmOpenWithAD.Name = "tsmOpenWithAD";
            this.tsmOpenWithAD.Click += new System.EventHandler(this.tsmOpenWithAD_Click);
            // 
            // label7
            // 
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // tpCheckList
            // 
            this.tpCheckList.Controls.Add(this.panelCheckList);            
            resources.ApplyResources(this.tpCheckList, "tpCheckList");
            this.tpCheckList.Name = "tpCheckList";
            this.tpCheckList.UseVisualStyleBackColor = true;
            // 
            // panelCheckList
            // 
            resources.ApplyResources(this.panelCheckList, "panelCheckList");
            this.panelCheckList.Name = "panelCheckList";
            this.panelCheckList.Paint += new System.Windows.Forms.PaintEventHandler(this.panelCheckList_Paint);
            // 
            // tpVH
            // 
            this.tpVH.Controls.Add(this.tsVersionHistory);
            this.tpVH.Controls.Add(this.xtlOV);
            this.tpVH.Controls.Add(this.label11);
            resources.ApplyResources(this.tpVH, "tpVH");
            this.tpVH.Name = "tpVH";
            this.tpVH.UseVisualStyleBackColor = true;
            // 
            // tsVersionHistory
            // 
            this.tsVersionHistory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRevokeVH,
            this.tsbCompareLatestVH,
            this.tsbCompareVH,
            this.tsbCopyOutVH,
            this.tsbViewVH});
            resources.ApplyResources(this.tsVersionHistory, "tsVersionHistory");
            this.tsVersionHistory.Name = "tsVersionHistory";
            // 
            // tsbRevokeVH
            // 
            this.tsbRevokeVH.Image = global::Document.Properties.Resources.Revoke;
            resources.ApplyResources(this.tsbRevokeVH, "tsbRevokeVH");
            this.tsbRevokeVH.Name = "tsbRevokeVH";
            this.tsbRevokeVH.Click += new System.EventHandler(this.tsbRevokeVH_Click);
            // 
            // tsbCompareLatestVH
            // 
            this.tsbCompareLatestVH.Image = global::Document.Properties.Resources.CompareLatest;
            resources.ApplyResources(this.tsbCompareLatestVH, "tsbCompareLatestVH");
            this.tsbCompareLatestVH.Name = "tsbCompareLatestVH";
            this.tsbCompareLatestVH.Click += new System.EventHandler(this.tsbCompareLatestVH_Click);
            // 
            // tsbCompareVH
            // 
            this.tsbCompareVH.Image = global::Document.Properties.Resources.Compare;
            resources.ApplyResources(this.tsbCompareVH, "tsbCompareVH");
            this.tsbCompareVH.Name = "tsbCompareVH";
            this.tsbCompareVH.Click += new System.EventHandler(this.tsbCompareVH_Click);
            // 
            // tsbCopyOutVH
            // 
            this.tsbCopyOutVH.Image = global::Document.Properties.Resources.navBarItemCopy_SmallImage;
            resources.ApplyResources(this.tsbCopyOutVH, "tsbCopyOutVH");
            this.tsbCopyOutVH.Name = "tsbCopyOutVH";
            this.tsbCopyOutVH.Click += new System.EventHandler(this.tsbCopyOutVH_Click);
            // 
            // tsbViewVH
            // 
            this.tsbViewVH.Image = global::Document.Properties.Resources.navBarItemView_SmallImage;
            resources.ApplyResources(this.tsbViewVH, "tsbViewVH");
            this.tsbViewVH.Name = "tsbViewVH";
            this.tsbViewVH.Click += new System.EventHandler(this.tsbViewVH_Click);
            // 
            // xtlOV
            // 
            this.xtlOV.AllowDrop = true;
            this.xtlOV.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcDocumentIDOV,
            this.tlcFileName,
            this.tlcInternalRevNoOV,
            this.tlcRevNoOV,
            this.tlcVerNoOV,
            this.tlcCBEOV,
            this.tlcCAEOV,
            this.tlcCOOV,
            this.tlcEBOV,
            this.tlcEOOV,
            this.tlcTTOV,
            this.tlcDocNoVH,
            this.tlcDocumentDescription,
            this.tlcOVFileType,
            this.PARENT_FILE_ID,
            this.tlcAssoDocType,
            this.tlcAssoDocId,
            this.FILE_ID,
            this.tlcgenokey,
            this.tlcFile_Type,
            this.Order_Id,
            this.tlcClient_Doc_no,
            this.tlcUser_rev_no,
            this.tlc_TRANS_VERSION});
            resources.ApplyResources(this.xtlOV, "xtlOV");
            this.xtlOV.Name = "xtlOV";
            this.xtlOV.OptionsBehavior.PopulateServiceColumns = true;
            this.xtlOV.OptionsMenu.EnableColumnMenu = false;
            this.xtlOV.OptionsMenu.EnableFooterMenu = false;
            this.xtlOV.OptionsSelection.MultiSelect = true;
            this.xtlOV.OptionsView.AutoWidth = false;
            this.xtlOV.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ricboOVIcon});
            this.xtlOV.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.xtlOV_NodeCellStyle);
            this.xtlOV.SelectionChanged += new System.EventHandler(this.xtlOV_SelectionChanged);
            this.xtlOV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.xtlOV_MouseDown);
            // 
            // tlcDocumentIDOV 
            // 
            resources.ApplyResources(this.tlcDocumentIDOV, "tlcDocumentIDOV");
            this.tlcDocumentIDOV.FieldName = "IDOC_ID";
            this.tlcDocumentIDOV.Name = "tlcDocumentIDOV";
            this.tlcDocumentIDOV.OptionsColumn.AllowEdit = false;
            this.tlcDocumentIDOV.OptionsColumn.AllowFocus = false;
            this.tlcDocumentIDOV.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocumentIDOV.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcFileName 
            // 
            resources.ApplyResources(this.tlcFileName, "tlcFileName");
            this.tlcFileName.FieldName = "ORIGINAL_F_NAME";
            this.tlcFileName.Name = "tlcFileName";
            this.tlcFileName.OptionsColumn.AllowEdit = false;
            // 
            // tlcInternalRevNoOV 
            // 
            this.tlcInternalRevNoOV.AppearanceCell.Options.UseTextOptions = true;
            this.tlcInternalRevNoOV.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.tlcInternalRevNoOV, "tlcInternalRevNoOV");
            this.tlcInternalRevNoOV.FieldName = "REVISION_NO";
            this.tlcInternalRevNoOV.Name = "tlcInternalRevNoOV";
            this.tlcInternalRevNoOV.OptionsColumn.AllowEdit = false;
            this.tlcInternalRevNoOV.OptionsColumn.AllowFocus = false;
            this.tlcInternalRevNoOV.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcInternalRevNoOV.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcRevNoOV 
            // 
            resources.ApplyResources(this.tlcRevNoOV, "tlcRevNoOV");
            this.tlcRevNoOV.FieldName = "REV_NO_VALUE";
            this.tlcRevNoOV.Name = "tlcRevNoOV";
            this.tlcRevNoOV.OptionsColumn.AllowEdit = false;
            this.tlcRevNoOV.OptionsColumn.AllowFocus = false;
            this.tlcRevNoOV.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRevNoOV.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcVerNoOV 
            // 
            this.tlcVerNoOV.AppearanceCell.Options.UseTextOptions = true;
            this.tlcVerNoOV.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.tlcVerNoOV, "tlcVerNoOV");
            this.tlcVerNoOV.FieldName = "VERSION_NO";
            this.tlcVerNoOV.Name = "tlcVerNoOV";
            this.tlcVerNoOV.OptionsColumn.AllowEdit = false;
            this.tlcVerNoOV.OptionsColumn.AllowFocus = false;
            this.tlcVerNoOV.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcVerNoOV.OptionsColumn.ShowInCustomizationForm = false;            
            // 
            // tlcCBEOV 
            // 
            resources.ApplyResources(this.tlcCBEOV, "tlcCBEOV");
            this.tlcCBEOV.FieldName = "COUT_COMMENT";
            this.tlcCBEOV.Name = "tlcCBEOV";
            this.tlcCBEOV.OptionsColumn.AllowEdit = false;
            this.tlcCBEOV.OptionsColumn.AllowFocus = false;
            this.tlcCBEOV.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCBEOV.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCAEOV 
            // 
            resources.ApplyResources(this.tlcCAEOV, "tlcCAEOV");
            this.tlcCAEOV.FieldName = "CIN_COMMENT";
            this.tlcCAEOV.Name = "tlcCAEOV";
            this.tlcCAEOV.OptionsColumn.AllowEdit = false;
            this.tlcCAEOV.OptionsColumn.AllowFocus = false;
            this.tlcCAEOV.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCAEOV.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCOOV 
            // 
            resources.ApplyResources(this.tlcCOOV, "tlcCOOV");
            this.tlcCOOV.FieldName = "FILE_UPLOADED_ON";
            this.tlcCOOV.Name = "tlcCOOV";
            this.tlcCOOV.OptionsColumn.AllowEdit = false;
            this.tlcCOOV.OptionsColumn.AllowFocus = false;
            this.tlcCOOV.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCOOV.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcEBOV 
            // 
            resources.ApplyResources(this.tlcEBOV, "tlcEBOV");
            this.tlcEBOV.FieldName = "FILE_UPLOADED_BY";
            this.tlcEBOV.Name = "tlcEBOV";
            this.tlcEBOV.OptionsColumn.AllowEdit = false;
            this.tlcEBOV.OptionsColumn.AllowFocus = false;
            this.tlcEBOV.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcEBOV.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcEOOV 
            // 
            resources.ApplyResources(this.tlcEOOV, "tlcEOOV");
            this.tlcEOOV.FieldName = "CREATED_ON";
            this.tlcEOOV.Name = "tlcEOOV";
            this.tlcEOOV.OptionsColumn.AllowEdit = false;
            this.tlcEOOV.OptionsColumn.AllowFocus = false;
            this.tlcEOOV.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcEOOV.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcTTOV 
            // 
            resources.ApplyResources(this.tlcTTOV, "tlcTTOV");
            this.tlcTTOV.FieldName = "TIME_TAKEN";
            this.tlcTTOV.Name = "tlcTTOV";
            this.tlcTTOV.OptionsColumn.AllowEdit = false;
            this.tlcTTOV.OptionsColumn.AllowFocus = false;
            this.tlcTTOV.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTTOV.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocNoVH 
            // 
            resources.ApplyResources(this.tlcDocNoVH, "tlcDocNoVH");
            this.tlcDocNoVH.FieldName = "DOC_NO";
            this.tlcDocNoVH.Name = "tlcDocNoVH";
            this.tlcDocNoVH.OptionsColumn.AllowEdit = false;
            this.tlcDocNoVH.OptionsColumn.AllowFocus = false;
            this.tlcDocNoVH.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocNoVH.OptionsColumn.ShowInCustomizationForm = false;
            //
            // tlcDocumentDescription 
            // 
            resources.ApplyResources(this.tlcDocumentDescription, "tlcDocumentDescription");
            this.tlcDocumentDescription.FieldName = "DOC_DESCRIPTION";
            this.tlcDocumentDescription.Name = "tlcDocumentDescription";
            this.tlcDocumentDescription.OptionsColumn.AllowEdit = false;
            this.tlcDocumentDescription.OptionsColumn.AllowFocus = false;
            this.tlcDocumentDescription.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocumentDescription.OptionsColumn.ReadOnly = true;
            this.tlcDocumentDescription.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcOVFileType 
            // 
            resources.ApplyResources(this.tlcOVFileType, "tlcOVFileType");
            this.tlcOVFileType.ColumnEdit = this.ricboOVIcon;
            this.tlcOVFileType.FieldName = "FILE_ICONS";
            this.tlcOVFileType.Name = "tlcOVFileType";
            this.tlcOVFileType.OptionsColumn.AllowEdit = false;
            this.tlcOVFileType.OptionsColumn.AllowFocus = false;
            this.tlcOVFileType.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcOVFileType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ricboOVIcon 
            // 
            resources.ApplyResources(this.ricboOVIcon, "ricboOVIcon");
            this.ricboOVIcon.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricboOVIcon.Buttons"))))});
            this.ricboOVIcon.LargeImages = this.imgVHFileIcon;
            this.ricboOVIcon.Name = "ricboOVIcon";
            this.ricboOVIcon.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.ricboOVIcon.SmallImages = this.imgVHFileIcon;
            // 
            // imgVHFileIcon
            // 
            this.imgVHFileIcon.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imgVHFileIcon, "imgVHFileIcon");
            this.imgVHFileIcon.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // PARENT_FILE_ID 
            // 
            resources.ApplyResources(this.PARENT_FILE_ID, "PARENT_FILE_ID");
            this.PARENT_FILE_ID.FieldName = "PARENT_FILEID";
            this.PARENT_FILE_ID.Name = "PARENT_FILE_ID";
            // 
            // tlcAssoDocType 
            // 
            resources.ApplyResources(this.tlcAssoDocType, "tlcAssoDocType");
            this.tlcAssoDocType.FieldName = "ASSOCIATION_TYPE";
            this.tlcAssoDocType.Name = "tlcAssoDocType";
            this.tlcAssoDocType.OptionsColumn.AllowEdit = false;
            // 
            // tlcAssoDocId 
            // 
            resources.ApplyResources(this.tlcAssoDocId, "tlcAssoDocId");
            this.tlcAssoDocId.FieldName = "DOC_ID_ASSO";
            this.tlcAssoDocId.Name = "tlcAssoDocId";
            // 
            // FILE_ID 
            // 
            resources.ApplyResources(this.FILE_ID, "FILE_ID");
            this.FILE_ID.FieldName = "FILE_ID";
            this.FILE_ID.Name = "FILE_ID";
            // 
            // tlcgenokey 
            // 
            resources.ApplyResources(this.tlcgenokey, "tlcgenokey");
            this.tlcgenokey.FieldName = "GENO_KEY";
            this.tlcgenokey.Name = "tlcgenokey";
            // 
            // tlcFile_Type 
            // 
            resources.ApplyResources(this.tlcFile_Type, "tlcFile_Type");
            this.tlcFile_Type.FieldName = "FILE_TYPE";
            this.tlcFile_Type.Name = "tlcFile_Type";
            // 
            // Order_Id 
            // 
            resources.ApplyResources(this.Order_Id, "Order_Id");
            this.Order_Id.FieldName = "ORDER_ID";
            this.Order_Id.Name = "Order_Id";
            // 
            // tlcClient_Doc_no 
            // 
            resources.ApplyResources(this.tlcClient_Doc_no, "tlcClient_Doc_no");
            this.tlcClient_Doc_no.FieldName = "CLIENT_DOC_NO";
            this.tlcClient_Doc_no.Name = "tlcClient_Doc_no";
            //
            // tlcUser_rev_no
            //
            resources.ApplyResources(this.tlcUser_rev_no, "tlcUser_rev_no");
            this.tlcUser_rev_no.FieldName = "USER_REV_NO_VALUE";
            this.tlcUser_rev_no.Name = "tlcUser_rev_no";
            // 
            // tlc_TRANS_VERSION 
            // 
            resources.ApplyResources(this.tlc_TRANS_VERSION, "tlc_TRANS_VERSION");
            this.tlc_TRANS_VERSION.FieldName = "TRANS_VERSION";
            this.tlc_TRANS_VERSION.Name = "tlc_TRANS_VERSION";
            this.tlc_TRANS_VERSION.OptionsColumn.ShowInCustomizationForm = false;
            //
            // label11
            //
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            //  
            // tpRH
            //  
            this.tpRH.Controls.Add(this.tsRevisionHistory);
            this.tpRH.Controls.Add(this.xtlOR);
            this.tpRH.Controls.Add(this.label12);
            resources.ApplyResources(this.tpRH, "tpRH");
            this.tpRH.Name = "tpRH";
            this.tpRH.UseVisualStyleBackColor = true;
            // 
            // tsRevisionHistory
            // 
            this.tsRevisionHistory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbCompareLatestRH,
            this.tsbCompareRH,
            this.tsbShowCNRH,
            this.tsbShowCRRH,
            this.tsbAnnotationsRH,
            this.tsbViewSpecterRH,
            this.tsbCopyOutRH,
            this.tsbViewRH});
            resources.ApplyResources(this.tsRevisionHistory, "tsRevisionHistory");
            this.tsRevisionHistory.Name = "tsRevisionHistory";
            // 
            // tsbCompareLatestRH 
            // 
            this.tsbCompareLatestRH.Image = global::Document.Properties.Resources.CompareLatest1;
            resources.ApplyResources(this.tsbCompareLatestRH, "tsbCompareLatestRH");
            this.tsbCompareLatestRH.Name = "tsbCompareLatestRH";
            this.tsbCompareLatestRH.Click += new System.EventHandler(this.tsbCompareLatestRH_Click);
            // 
            // tsbCompareRH 
            // 
            this.tsbCompareRH.Image = global::Document.Properties.Resources.Compare1;
            resources.ApplyResources(this.tsbCompareRH, "tsbCompareRH");
            this.tsbCompareRH.Name = "tsbCompareRH";
            this.tsbCompareRH.Click += new System.EventHandler(this.tsbCompareRH_Click);
            // 
            // tsbShowCNRH 
            // 
            this.tsbShowCNRH.Image = global::Document.Properties.Resources.nbgRecentItems1;
            resources.ApplyResources(this.tsbShowCNRH, "tsbShowCNRH");
            this.tsbShowCNRH.Name = "tsbShowCNRH";
            this.tsbShowCNRH.Click += new System.EventHandler(this.tsbShowCNRH_Click);
            // 
            // tsbShowCRRH 
            // 
            this.tsbShowCRRH.Image = global::Document.Properties.Resources.nbiCR1;
            resources.ApplyResources(this.tsbShowCRRH, "tsbShowCRRH");
            this.tsbShowCRRH.Name = "tsbShowCRRH";
            this.tsbShowCRRH.Click += new System.EventHandler(this.tsbShowCRRH_Click);
            // 
            // tsbAnnotationsRH 
            // 
            this.tsbAnnotationsRH.Image = global::Document.Properties.Resources.annotate;
            resources.ApplyResources(this.tsbAnnotationsRH, "tsbAnnotationsRH");
            this.tsbAnnotationsRH.Name = "tsbAnnotationsRH";
            this.tsbAnnotationsRH.Click += new System.EventHandler(this.tsbAnnotationsRH_Click);
            // 
            // tsbViewSpecterRH 
            // 
            this.tsbViewSpecterRH.Image = global::Document.Properties.Resources.PDF_icon16x16;
            resources.ApplyResources(this.tsbViewSpecterRH, "tsbViewSpecterRH");
            this.tsbViewSpecterRH.Name = "tsbViewSpecterRH";
            this.tsbViewSpecterRH.Click += new System.EventHandler(this.tsbViewSpecterRH_Click);
            // 
            // tsbCopyOutRH 
            // 
            this.tsbCopyOutRH.Image = global::Document.Properties.Resources.navBarItemCopy_SmallImage;
            resources.ApplyResources(this.tsbCopyOutRH, "tsbCopyOutRH");
            this.tsbCopyOutRH.Name = "tsbCopyOutRH";
            this.tsbCopyOutRH.Click += new System.EventHandler(this.tsbCopyOutRH_Click);
            // 
            // tsbViewRH 
            // 
            this.tsbViewRH.Image = global::Document.Properties.Resources.navBarItemView_SmallImage;
            resources.ApplyResources(this.tsbViewRH, "tsbViewRH");
            this.tsbViewRH.Name = "tsbViewRH";
            this.tsbViewRH.Click += new System.EventHandler(this.tsbViewRH_Click);
            // 
            // xtlOR 
            // 
            this.xtlOR.AllowDrop = true;
            this.xtlOR.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcDocIDRH,
            this.tlcDocNoRH,
            this.tlcDocDescRH,
            this.tlcRevNoRH,
            this.treeListColumn25,
            this.tlcLinkObjRevNo,
            this.tlcSheetNoRH,
            this.tlcFileNameRH,
            this.tlcFileTypeRH,
            this.tlcIntRevNoRH,
            this.tlcUserRevNoRH,
            this.tlcLifeCycleStatusRH,
            this.tlcApprovalStatusCodeRH,
            this.tlcApprovalStatusDescRH,
            this.tlcApprovalStatusCodeInterRH,
            this.tlcReleasedBy,
            this.tlcReleasedOn,
            this.tlcExternalAgencyTransmittalNumber,
            this.tlcExternalAgencyTransmittalReceiptDate,
            this.tlcObsStatusRH,
            this.tlcRHFileIcon,
            this.tlcAssoType,
            this.tlcFileId,
            this.tlcParentFileId,
            this.tlcgeno_key,
            this.tlcProjectId,
            this.tlc_Client_Doc_no,
            this.tlc_User_rev_no,
            this.tlc_TRANS_REV,
            this.gcrevisedon});
            this.xtlOR.ContextMenuStrip = this.cmnuRevisionDetails;
            resources.ApplyResources(this.xtlOR, "xtlOR");
            this.xtlOR.Name = "xtlOR";
            this.xtlOR.OptionsBehavior.AllowIndeterminateCheckState = true;
            this.xtlOR.OptionsBehavior.PopulateServiceColumns = true;
            this.xtlOR.OptionsMenu.EnableColumnMenu = false;
            this.xtlOR.OptionsMenu.EnableFooterMenu = false;
            this.xtlOR.OptionsSelection.MultiSelect = true;
            this.xtlOR.OptionsView.AutoWidth = false;
            this.xtlOR.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ricboIcon});
            this.xtlOR.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.xtlOR_NodeCellStyle);
            this.xtlOR.SelectionChanged += new System.EventHandler(this.xtlOR_SelectionChanged);
            this.xtlOR.DoubleClick += new System.EventHandler(this.xtlOR_DoubleClick);
            // 
            // tlcDocIDRH 
            // 
            resources.ApplyResources(this.tlcDocIDRH, "tlcDocIDRH");
            this.tlcDocIDRH.FieldName = "IDOC_ID";
            this.tlcDocIDRH.Name = "tlcDocIDRH";
            this.tlcDocIDRH.OptionsColumn.AllowEdit = false;
            this.tlcDocIDRH.OptionsColumn.AllowFocus = false;
            this.tlcDocIDRH.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocIDRH.OptionsColumn.FixedWidth = true;
            this.tlcDocIDRH.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocNoRH 
            // 
            resources.ApplyResources(this.tlcDocNoRH, "tlcDocNoRH");
            this.tlcDocNoRH.FieldName = "DOC_NO";
            this.tlcDocNoRH.Name = "tlcDocNoRH";
            this.tlcDocNoRH.OptionsColumn.AllowEdit = false;
            this.tlcDocNoRH.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocNoRH.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocDescRH 
            // 
            resources.ApplyResources(this.tlcDocDescRH, "tlcDocDescRH");
            this.tlcDocDescRH.FieldName = "DOC_DESCRIPTION";
            this.tlcDocDescRH.Name = "tlcDocDescRH";
            this.tlcDocDescRH.OptionsColumn.AllowEdit = false;
            this.tlcDocDescRH.OptionsColumn.AllowFocus = false;
            this.tlcDocDescRH.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocDescRH.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcRevNoRH 
            // 
            resources.ApplyResources(this.tlcRevNoRH, "tlcRevNoRH");
            this.tlcRevNoRH.FieldName = "REV_NO_VALUE";
            this.tlcRevNoRH.Name = "tlcRevNoRH";
            this.tlcRevNoRH.OptionsColumn.AllowEdit = false;
            this.tlcRevNoRH.OptionsColumn.AllowFocus = false;
            this.tlcRevNoRH.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRevNoRH.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn25 
            // 
            resources.ApplyResources(this.treeListColumn25, "treeListColumn25");
            this.treeListColumn25.FieldName = "REVISION_REMARKS";
            this.treeListColumn25.Name = "treeListColumn25";
            this.treeListColumn25.OptionsColumn.AllowEdit = false;
            this.treeListColumn25.OptionsColumn.AllowFocus = false;
            this.treeListColumn25.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn25.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLinkObjRevNo
            // 
            resources.ApplyResources(this.tlcLinkObjRevNo, "tlcLinkObjRevNo");
            this.tlcLinkObjRevNo.FieldName = "LINK_OBJECT_INT_REV_NO";
            this.tlcLinkObjRevNo.Name = "tlcLinkObjRevNo";
            // 
            // tlcSheetNoRH 
            // 
            this.tlcSheetNoRH.AppearanceCell.Options.UseTextOptions = true;
            this.tlcSheetNoRH.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.tlcSheetNoRH, "tlcSheetNoRH");
            this.tlcSheetNoRH.FieldName = "SHEET_NO";
            this.tlcSheetNoRH.Name = "tlcSheetNoRH";
            this.tlcSheetNoRH.OptionsColumn.AllowEdit = false;
            this.tlcSheetNoRH.OptionsColumn.AllowFocus = false;
            this.tlcSheetNoRH.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSheetNoRH.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcFileNameRH 
            // 
            resources.ApplyResources(this.tlcFileNameRH, "tlcFileNameRH");
            this.tlcFileNameRH.FieldName = "ORIGINAL_F_NAME";
            this.tlcFileNameRH.Name = "tlcFileNameRH";
            this.tlcFileNameRH.OptionsColumn.AllowEdit = false;
            this.tlcFileNameRH.OptionsColumn.AllowFocus = false;
            this.tlcFileNameRH.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcFileNameRH.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcFileTypeRH 
            // 
            resources.ApplyResources(this.tlcFileTypeRH, "tlcFileTypeRH");
            this.tlcFileTypeRH.FieldName = "FILE_TYPE";
            this.tlcFileTypeRH.Name = "tlcFileTypeRH";
            this.tlcFileTypeRH.OptionsColumn.AllowEdit = false;
            this.tlcFileTypeRH.OptionsColumn.AllowFocus = false;
            this.tlcFileTypeRH.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcFileTypeRH.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcIntRevNoRH 
            // 
            this.tlcIntRevNoRH.AppearanceCell.Options.UseTextOptions = true;
            this.tlcIntRevNoRH.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.tlcIntRevNoRH, "tlcIntRevNoRH");
            this.tlcIntRevNoRH.FieldName = "REVISION_NO";
            this.tlcIntRevNoRH.Name = "tlcIntRevNoRH";
            this.tlcIntRevNoRH.OptionsColumn.AllowEdit = false;
            this.tlcIntRevNoRH.OptionsColumn.AllowFocus = false;
            this.tlcIntRevNoRH.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcIntRevNoRH.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcUserRevNoRH 
            // 
            resources.ApplyResources(this.tlcUserRevNoRH, "tlcUserRevNoRH");
            this.tlcUserRevNoRH.FieldName = "LCS_REV_USER_NO";
            this.tlcUserRevNoRH.Name = "tlcUserRevNoRH";
            this.tlcUserRevNoRH.OptionsColumn.AllowEdit = false;
            this.tlcUserRevNoRH.OptionsColumn.AllowFocus = false;
            this.tlcUserRevNoRH.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcUserRevNoRH.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLifeCycleStatusRH 
            // 
            resources.ApplyResources(this.tlcLifeCycleStatusRH, "tlcLifeCycleStatusRH");
            this.tlcLifeCycleStatusRH.FieldName = "STATUS_DESC";
            this.tlcLifeCycleStatusRH.Name = "tlcLifeCycleStatusRH";
            this.tlcLifeCycleStatusRH.OptionsColumn.AllowEdit = false;
            this.tlcLifeCycleStatusRH.OptionsColumn.AllowFocus = false;
            this.tlcLifeCycleStatusRH.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLifeCycleStatusRH.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcApprovalStatusCodeRH 
            // 
            resources.ApplyResources(this.tlcApprovalStatusCodeRH, "tlcApprovalStatusCodeRH");
            this.tlcApprovalStatusCodeRH.FieldName = "CLIENT_CODE";
            this.tlcApprovalStatusCodeRH.Name = "tlcApprovalStatusCodeRH";
            this.tlcApprovalStatusCodeRH.OptionsColumn.AllowEdit = false;
            this.tlcApprovalStatusCodeRH.OptionsColumn.AllowFocus = false;
        }
    }
}
