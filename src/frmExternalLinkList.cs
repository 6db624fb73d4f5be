using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Nucleus_GateWay;
using Shared;
using Utilities;
using WMsg;

namespace Document
{
    /// <summary>
    /// A modal-style form whose data depends on the public iDocID and iRevisionNo fields. Set them
    /// after construction and before Show or ShowDialog, because the Load event reads them at once
    /// to build its queries.
    /// </summary>
    public class frmExternalLinkList : System.Windows.Forms.Form
    {
        /// <summary>
        /// Chooses where AddXref gets the document to link. Wrench picks an existing document
        /// through DocumentTools.Get_Documents. Windows runs AddSingleDocument, which opens
        /// frmAddDocument so a new document can be added first.
        /// </summary>
        enum AddFrom
        {
            Wrench = 0,
            Windows = 1
        }
        #region Private Members

        /// <summary>
        /// The shared Tools instance given to the constructor. All data reads, messages, status
        /// text and error logs go through it, and it is passed by reference into every helper
        /// object this form creates.
        /// </summary>
        Tools oTools = null;
        /// <summary>
        /// Id of the document whose links are listed. It defaults to -1 until the caller sets it.
        /// It is concatenated as text into the SQL and GENEALOGY_DOCS queries, and it is compared
        /// with picked documents so a document cannot be linked to itself.
        /// </summary>
        public int iDocID = -1;
        /// <summary>
        /// Internal revision of the document. It is used only as the second argument of the
        /// CHILDREN read in HandleLoad, so it selects which revision's links fill the tree.
        /// </summary>
        public int iRevisionNo = -1;
        /// <summary>
        /// Filled by HandleLoad. Table 0 is the single header row of the current document. Table 1
        /// is its child links after duplicate files and older revisions have been removed, plus a
        /// DOC_STATUS_DESC column. CopyFileToLocal adds LOCAL_COPIED_PATH to table 0, and the later
        /// fetch steps read it from there.
        /// </summary>
        private DataSet oDsGenealogyDocs = new DataSet();

        /// <summary>
        /// Icon data copied from oTools in HandleLoad. Entry [0, i, 1] is read as the extension key
        /// and entry [0, i, 2] is cast to an Icon.
        /// </summary>
        object[, ,] objIconArray;
        /// <summary>
        /// Only its Count is used, as the number of icon entries to read from objIconArray.
        /// </summary>
        ArrayList objAListIcon = new ArrayList();

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox groupBox1;
        
        private DevExpress.XtraTreeList.TreeList xtlRefDocs;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtCD;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtDocNo;
        private System.Windows.Forms.Label lblDocumentNumber;
        private System.Windows.Forms.Label lblRevNo;
        private System.Windows.Forms.Label lblSheetNo;
        private System.Windows.Forms.TextBox txtDocDesc;
        private System.Windows.Forms.TextBox txtSheetNo;
        private System.Windows.Forms.TextBox txtRevisionNo;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnClose;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn9;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn8;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;
        private System.Windows.Forms.ContextMenuStrip cmuExternalLinks;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Label label4;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolTip ttExternalLinks;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn7;
        private System.Windows.Forms.Button btnAdd;
        private SplitContainer splitContainer1;
        private DevExpress.XtraNavBar.NavBarControl navBarOptions;
        private DevExpress.XtraNavBar.NavBarGroup nvBrOptions;
        private DevExpress.XtraNavBar.NavBarItem navBarProperties;
        private DevExpress.XtraNavBar.NavBarItem navBarCopyOut;
        private DevExpress.XtraNavBar.NavBarItem navBarView;
        private DevExpress.XtraNavBar.NavBarItem navBarCheckOut;
        private DevExpress.XtraNavBar.NavBarItem navBarCheckIn;
        private DevExpress.XtraNavBar.NavBarItem navBarReplace;
        private System.Windows.Forms.ToolStripMenuItem checkOutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkInToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem replaceToolStripMenuItem;
        /// <summary>
        /// Stays empty at design time and is filled with file-type icons in HandleLoad. ricboIcon
        /// uses it as SmallImages, so the image index stored in each combo item refers to a
        /// position in this list.
        /// </summary>
        private System.Windows.Forms.ImageList imlFileIcons;
        /// <summary>
        /// Bound to FILE_ICONS and drawn through ricboIcon, so each row shows the icon whose combo
        /// item value equals its FILE_ICONS text.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn gcIcon;
        private RepositoryItemImageComboBox ricboIcon;
        private NavBarItem nbiOpenWith;
        private ToolStripMenuItem tsmOpenWith;
        /// <summary>
        /// Bound to IS_DEPENDENT and the tenth column added to the tree, so it sits at index 9.
        /// SelectionChanged reaches it as Columns[9] to switch editing on or off.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcDependent;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiDependent;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        /// <summary>
        /// Receives the reference tree found by ShowReferenceHandler during a fetch.
        /// nbiFetch_LinkClicked sets it to null in its finally block and creates it again at the
        /// start of the next fetch.
        /// </summary>
        private DataSet oDsXrefs = new DataSet();
        private NavBarItem nbiAddFromWindows;
        private NavBarItem nbiAddFromWrench;
        private NavBarItem nbiFetch;

        #endregion
        #region Constructor


        /// <summary>
        /// InitializeComponent must run first so the controls exist before anything touches them.
        /// No data is read here; loading waits for the Load event, which happens after the caller
        /// has set iDocID and iRevisionNo.
        /// </summary>
        public frmExternalLinkList(ref Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        #endregion

        #region Events

        /// <summary>
        /// Builds the whole view through HandleLoad, then registers the form with a CWEIManager. It
        /// passes the executing module's file name, the form name and the form itself. Any
        /// exception from either step is discarded, so a failure here is never shown.
        /// </summary>
        private void frmExternalLinkList_Load(object sender, System.EventArgs e)
        {
            try
            {
                 // HandleLoad catches its own errors, shows them and closes the form. Registration
                 // below still runs after such a failure.
                 this.HandleLoad();
                     CWEIManager oCWEIManager = null;
                    object sender1 = null;

                    oCWEIManager = new CWEIManager(ref this.oTools);
                    sender1 = this;
                    string sErr = string.Empty;
           // The Success branch is empty, so Initialise's return code and sErr have no effect on
           // the form.
           if(oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name , this.Name, ref sender1,  ref sErr ) == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
           {}
            }
            catch {}
        }
        
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch {}
        }
        
        /// <summary>
        /// Recomputes the context menu each time it opens. It enables every item first and then
        /// disables items by selection. With one selected row marked .CHECKOUTICON, Check Out and
        /// Replace are disabled and Check In stays on. With one row that is not checked out, only
        /// Check In is disabled.
        /// </summary>
        private void cmuExternalLinks_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                propertiesToolStripMenuItem.Enabled = true;
                copyToolStripMenuItem.Enabled = true;
                viewToolStripMenuItem.Enabled = true;
                checkOutToolStripMenuItem.Enabled = true;
                checkInToolStripMenuItem.Enabled = true;
                replaceToolStripMenuItem.Enabled = true;
                // With an empty tree or no selection, only Properties, Copy and View are turned
                // off. Check In, Check Out and Replace stay enabled, and their helpers then do
                // nothing or throw from ValidateSelection.
                if(this.xtlRefDocs.Nodes.Count == 0 || this.xtlRefDocs.Selection.Count == 0)
                {
                    this.propertiesToolStripMenuItem.Enabled = false;
                    this.copyToolStripMenuItem.Enabled = false;
                    this.viewToolStripMenuItem.Enabled = false;
                }
                // Open With rights are checked only for a single selection, because
                // ValidateOpenWithMenu reads just the first selected row.
                if (this.xtlRefDocs.Selection.Count == 1)
                {
                    ValidateOpenWithMenu();
                    if (this.xtlRefDocs.Selection.Count > 0)
                    {
                        // HandleLoad's query sets FILE_ICONS to '.CHECKOUTICON' whenever
                        // FILE_INDEX.COUT_BY is not empty, so this string test is how the form
                        // tells that a file is checked out.
                        if (this.xtlRefDocs.Selection[0]["FILE_ICONS"].ToString() == ".CHECKOUTICON")
                        {
                            this.checkOutToolStripMenuItem.Enabled = false;
                            this.replaceToolStripMenuItem.Enabled = false;
                        }
                        else
                        {
                            this.checkInToolStripMenuItem.Enabled = false;
                        }
                    }
                }
                // Properties, Copy, View and Open With act on a single document, so they are
                // switched off for a multiple selection. Check In, Check Out and Replace stay on
                // because their helpers have multi-document dialogs.
                if (this.xtlRefDocs.Selection.Count > 1)
                {
                    tsmOpenWith.Enabled = false;
                    this.propertiesToolStripMenuItem.Enabled = false;
                    this.copyToolStripMenuItem.Enabled = false;
                    this.viewToolStripMenuItem.Enabled = false;
                }
                
            }
            catch{}
        }
        
        /// <summary>
        /// The menu items and the nav bar links for Properties, Copy and View all call the same
        /// helpers, so both entry points behave the same.
        /// </summary>
        private void propertiesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.ShowProperties();
        }
        
        private void copyToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.CopyDocument();
        }
        
        private void viewToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.ViewDocument();
        }
        
        /// <summary>
        /// Adds a link from the current document to a document picked with Get_Documents. The steps
        /// are: check that linking is enabled for the picked file's extension, reject cycles by
        /// reading the current document's parents and the picked document's children, build source
        /// data with XDocCreation, write the link with Create_Ex_Relation, and reload the tree.
        /// AddXref repeats this flow but reports results through return codes instead of message
        /// boxes.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            int iReturn = (int)Nucleus_GateWay.ReturnValue.Error;

            DataSet oDsDocuments = new DataSet();
            string sErr = string.Empty;
            string[] sReadQuery = new string[2];
            DataSet oDsDocGeneology = new DataSet();
            DataSet oDsExistingXrefDocs = new DataSet();
            DataRow[] drSelect = null;
            DataRow[] drcheckSelect = null;
            DataSet oDsDocXref = new DataSet();
            string sSPName = string.Empty;
            DataSet oDsXdocs = new DataSet();
            DataSet oDsCreateXdocs = new DataSet();
            bool bIsLinkEnabled = false;
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);

            try
            {
                iReturn = oDocumentTools.Get_Documents(ref oDsDocuments, ref sErr, true);

                // Any failure, or an empty pick such as a cancelled dialog, ends the handler
                // without a message.
                if (iReturn != (int)Nucleus_GateWay.ReturnValue.Success || oDsDocuments == null || oDsDocuments.Tables.Count == 0 || oDsDocuments.Tables[0].Rows.Count == 0) 
                    return;

                // The linking check runs only when the picked row has a file name. The extension,
                // for example ".dwg" from "A1.dwg", is passed with -2 to IsLinkingEnabled.
                if(oDsDocuments.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString() != string.Empty)
                {
                    bIsLinkEnabled = oDocumentTools.IsLinkingEnabled(System.IO.Path.GetExtension(oDsDocuments.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString()), -2);
                    if (!bIsLinkEnabled)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_3409"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                if (oDsDocuments.Tables[0].Rows[0]["IDOC_ID"].ToString() != null && oDsDocuments.Tables[0].Rows[0]["IDOC_ID"].ToString() != string.Empty)
                {
                    // Picking the current document itself falls through to the else branch and
                    // shows M_3062.
                    if (iDocID != Convert.ToInt32(oDsDocuments.Tables[0].Rows[0]["IDOC_ID"].ToString()))
                    {
                        // Everything below needs the current document's internal revision from
                        // table 0 of oDsGenealogyDocs. If that value is empty, the handler ends
                        // without a message and without adding anything.
                        if (oDsGenealogyDocs.Tables[0].Rows[0]["INT_REV_NO"].ToString() != string.Empty)
                        {
                            //READ THE PARENTS
                            sReadQuery[0] = "*,GENEALOGY_DOCS 'PARENTS'," + this.iDocID.ToString() + "," + Convert.ToInt32(oDsGenealogyDocs.Tables[0].Rows[0]["INT_REV_NO"].ToString()).ToString();
                            // Reads the parents of the current document at its internal revision.
                            // If the picked document is one of them, for example the current
                            // document 10 is linked from 7 and the user picks 7, the new link
                            // would close a cycle, so M_2229 is shown and nothing is added.
                            iReturn = oTools.GetData(oTools.Native, sReadQuery, ref oDsDocGeneology, ref sErr);

                            if (iReturn == (int)Nucleus_GateWay.ReturnValue.Success)
                            {
                                if (oDsDocGeneology != null && oDsDocGeneology.Tables.Count > 0 && oDsDocGeneology.Tables[0].Rows.Count > 0)
                                {
                                    drSelect = oDsDocGeneology.Tables[0].Select("IDOC_ID =" + Convert.ToInt32(oDsDocuments.Tables[0].Rows[0]["IDOC_ID"].ToString()).ToString());
                                    if (drSelect.Length != 0)
                                    {
                                        MessageBox.Show(MsgManager.GetMessage("M_2229"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                    }

                                }
                            }

                            //READ THE CHILDREN
                            sReadQuery[0] = null;
                            // Slot 0 is cleared so that only the CHILDREN read runs, this time for
                            // the picked document at its own revision. If the current document
                            // already appears among those children, adding the link would close a
                            // cycle, so it is rejected. oDsDocXref is also handed to
                            // Create_Ex_Relation below.
                            sReadQuery[1] = "*,GENEALOGY_DOCS 'CHILDREN'," + Convert.ToInt32(oDsDocuments.Tables[0].Rows[0]["IDOC_ID"].ToString()).ToString() + "," + Convert.ToInt32(oDsDocuments.Tables[0].Rows[0]["INT_REV_NO"].ToString()).ToString();
                            iReturn = oTools.GetData(oTools.Native, sReadQuery, ref oDsDocXref, ref sErr);

                            if (iReturn == (int)Nucleus_GateWay.ReturnValue.Success)
                            {
                                if (oDsDocXref != null && oDsDocXref.Tables.Count > 0 && oDsDocXref.Tables[0].Rows.Count > 0)
                                {
                                    drcheckSelect = oDsDocXref.Tables[0].Select("IDOC_ID =" + this.iDocID.ToString());
                                    if (drcheckSelect.Length != 0)
                                    {
                                        MessageBox.Show(MsgManager.GetMessage("M_2229"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return;
                                    }

                                }
                            }
                            

                            // XDocCreation builds the source-side data from oDsGenealogyDocs.
                            // Create_Ex_Relation then links the picked document using the picked
                            // document's children and false for its last flag.
                            iReturn = oDocumentTools.XDocCreation(oDsGenealogyDocs, ref oDsCreateXdocs, ref sErr);

                            if (iReturn == (int)Nucleus_GateWay.ReturnValue.Success)
                            {
                                // If XDocCreation succeeds but its SOURCE_DATA table is empty, no
                                // relation is written and no message is shown.
                                if (oDsCreateXdocs != null && oDsCreateXdocs.Tables.Count > 0 && oDsCreateXdocs.Tables["SOURCE_DATA"].Rows.Count > 0)
                                {
                                    iReturn = oDocumentTools.Create_Ex_Relation(oDsDocXref, oDsCreateXdocs, oDsDocuments, false, ref sErr);
 
                                    if (iReturn == (int)Nucleus_GateWay.ReturnValue.Success)
                                    {
                                        // Rebuilds the header and the tree so the new link
                                        // appears.
                                        HandleLoad();
                                    }
                                    else
                                    {
                                        MessageBox.Show(MsgManager.GetMessage("M_1697") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_1697"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }

                        }

                    }

                    else
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_3062"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
            catch (Exception Ex)
            {
                // Unexpected exceptions are shown and then logged. A failure while logging is
                // ignored so the original message is not replaced.
                System.Windows.Forms.MessageBox.Show(Ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            
        }
        
        private void navBarProperties_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            this.ShowProperties();
        }
        
        private void navBarCopyOut_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            this.CopyDocument();
        }
        
        private void navBarView_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            this.ViewDocument();
        }

        private void navBarCheckOut_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            this.CheckOutXref();
        }

        private void navBarCheckIn_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            this.CheckInXref();
        }
        
        private void navBarReplace_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            this.ReplaceXref();
        }
        
        private void checkOutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.CheckOutXref();
        }
        
        private void checkInToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.CheckInXref();
        }
        
        private void replaceToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.ReplaceXref();
        }
        
        /// <summary>
        /// Keeps the nav bar items in step with the selection, using the same rules as the context
        /// menu. It also controls the IS_DEPENDENT checkbox and the Add button for a single
        /// selection.
        /// </summary>
        private void xtlRefDocs_SelectionChanged(object sender, System.EventArgs e)
        {
            try
            {
                navBarProperties.Enabled = true;
                navBarCopyOut.Enabled = true;
                navBarView.Enabled = true;
                navBarCheckIn.Enabled = true;
                navBarCheckOut.Enabled = true;
                navBarReplace.Enabled = true;
                if (this.xtlRefDocs.Selection.Count == 1)
                {
                    ValidateOpenWithMenu();
                    // Same checked-out rule as the context menu: a checked-out row can only be
                    // checked in, and any other row can be checked out or replaced but not checked
                    // in.
                    if (this.xtlRefDocs.Selection[0]["FILE_ICONS"].ToString() == ".CHECKOUTICON")
                    {
                        this.navBarCheckOut.Enabled = false;
                        this.navBarReplace.Enabled = false;
                    }
                    else
                    {
                        this.navBarCheckIn.Enabled = false;
                    }

                    // For a dependent row, the IS_DEPENDENT column (index 9) becomes editable so
                    // the user can clear it through rpiDependent_CheckStateChanged, and Add is
                    // disabled. For an independent row, the column is locked and Add is allowed
                    // again.
                    if (Convert.ToInt32(this.xtlRefDocs.Selection[0]["IS_DEPENDENT"]) == 1)
                    {
                        //make editable actions..
                        this.xtlRefDocs.Columns[9].OptionsColumn.AllowEdit = true;
                        btnAdd.Enabled = false;
                    }
                    else
                    {
                        this.xtlRefDocs.Columns[9].OptionsColumn.AllowEdit = false;
                        btnAdd.Enabled = true;
                    }
                }
                // A multiple selection turns off the single-document actions and leaves Check In,
                // Check Out and Replace to their multi-document dialogs.
                if (this.xtlRefDocs.Selection.Count > 1)
                {
                    tsmOpenWith.Enabled = false;
                    navBarProperties.Enabled = false;
                    navBarCopyOut.Enabled = false;
                    navBarView.Enabled = false;
                }
            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// After nodes expand, AutoWidth is switched off so the icon column can be sized to its
        /// content rather than stretched.
        /// </summary>
        private void xtlRefDocs_AfterExpand(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            try
            {
                xtlRefDocs.OptionsView.AutoWidth = false;
                gcIcon.BestFit();
            }
            catch { }

        }

        private void tsmOpenWith_Click(object sender, EventArgs e)
        {
            OpenWithDocument();
        }

        private void nbiOpenWith_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            OpenWithDocument();
        }

        /// <summary>
        /// Handles only the change from dependent to independent. If the selected row's
        /// IS_DEPENDENT is 1, the user is asked to confirm. Yes writes IS_DEPENDENT 0 through
        /// cDocument.UpdateDocument and locks the column again. No writes 1 back into the row so
        /// the checkbox returns to checked.
        /// </summary>
        private void rpiDependent_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                string sErr = "";
                string[] sReadquery = new string[1];
                string[] sSPName = new string[1];
                NucleusEnumerators.ReturnCode_Nucleus iReturn = NucleusEnumerators.ReturnCode_Nucleus.Error;


                if (Convert.ToInt32(this.xtlRefDocs.Selection[0]["IS_DEPENDENT"]) == 1)
                {
                    DialogResult drDialogResult = MessageBox.Show(MsgManager.GetMessage("M_4151"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (drDialogResult == DialogResult.Yes)
                    {
                        DataSet DSCheckInDocVersion = new DataSet();
                        Nucleus_GateWay.cDocument oDoc = new Nucleus_GateWay.cDocument(ref this.oTools);

                        // The empty schema provides the INPUT_MAIN table. An Error result stops
                        // the update before any row is built.
                        iReturn = oDoc.GetSchemaUpdateDocument(ref DSCheckInDocVersion, ref sErr);
                        if (iReturn == NucleusEnumerators.ReturnCode_Nucleus.Error)
                        {
                            oDoc = null;
                            throw new Exception(WMsg.MsgManager.GetMessage("M_5988"));
                        }

                        // One INPUT_MAIN row for the selected document with IS_DEPENDENT 0 is the
                        // whole update request sent to UpdateDocument.
                        DataRow drINPUT_MAIN = DSCheckInDocVersion.Tables["INPUT_MAIN"].NewRow();
                        drINPUT_MAIN["PROCESS_ID"] = 1;
                        drINPUT_MAIN["IDOC_ID"] = Convert.ToInt32(this.xtlRefDocs.Selection[0]["IDOC_ID"]);
                        drINPUT_MAIN["IS_DEPENDENT"] = 0;
                        DSCheckInDocVersion.Tables["INPUT_MAIN"].Rows.Add(drINPUT_MAIN);

                        iReturn = NucleusEnumerators.ReturnCode_Nucleus.Error;

                        iReturn = oDoc.UpdateDocument(ref DSCheckInDocVersion, ref sErr, false);
                        if (iReturn == NucleusEnumerators.ReturnCode_Nucleus.Error)
                        {
                            oDoc = null;
                            // The exception text combines the formatted client message with sErr
                            // from UpdateDocument, and the catch below shows and logs it.
                            throw new System.Exception(oTools.GetMessage("Failed to update document\n\n", (int)Nucleus_GateWay.ClientMessages.ERROR, true) + sErr);
                        }
                        oDoc = null;
                        // After a successful update the row is independent, so the column is
                        // locked to stop the checkbox being changed again here.
                        this.xtlRefDocs.Columns[9].OptionsColumn.AllowEdit = false;
                    }
                    else
                    {
                        this.xtlRefDocs.Selection[0]["IS_DEPENDENT"] = 1;
                    }

                }

            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Fetches the current document's references and stores them as links. The sequence is:
        /// download the file to a temp folder (CopyFileToLocal), describe it
        /// (MakeDocumentDetailsDataset), copy the document's fetch settings in, save the references
        /// (SaveExternalLinks), then reload the tree. The order matters because
        /// MakeDocumentDetailsDataset reads the LOCAL_COPIED_PATH value that CopyFileToLocal
        /// writes.
        /// </summary>
        private void nbiFetch_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            int iReturn = -1;
            int iFetchMode = -1;
            int iFetchOption = -1;
            string sErr = string.Empty;
            string sTargetPath = string.Empty;
            string[] sReadQuery = new string[1];
            DataSet oDsDocumentDetials = new DataSet();
            DataSet oDsDocInfo = new DataSet();
            DataSet oDsFetchOption = new DataSet();
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);

            AppLink.WrenchAutoCADLink oWrenchAutoCADLink = new AppLink.WrenchAutoCADLink();

            try
            {
                // Without WW.Cad.dll in the application's base folder, the fetch is skipped
                // silently.
                if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WW.Cad.dll")))
                {
                    return;
                }

                iReturn = CopyFileToLocal(ref sTargetPath,ref sErr);

                if (iReturn != (int)Nucleus_GateWay.ReturnValue.Success)
                {
                    throw new Exception(sErr);
                }

                 // oDsXrefs was set to null by the previous fetch's finally block, so it is
                 // created again before ShowReferenceHandler fills it.
                 if (oDsXrefs == null)
                    oDsXrefs = new DataSet();

                iReturn = MakeDocumentDetailsDataset(ref oDsDocumentDetials, ref sErr);

                // Any result below 1 counts as failure, and that step's sErr becomes the message
                // shown.
                if (iReturn < 1) throw new Exception(sErr);
       
                sReadQuery[0] = "*, SELECT FETCH_MODE, FETCH_OPTION FROM DOC_INFO WHERE IDOC_ID = " + iDocID.ToString();

                iReturn = oTools.GetData(oTools.Native, sReadQuery, ref oDsFetchOption, ref sErr);
                
                
                // Only an Error result stops the fetch options from being read. Any other result
                // goes on, and the options are applied only if a row came back.
                if(iReturn != (int)Nucleus_GateWay.ReturnValue.Error)
                {
                    if (oDsFetchOption != null && oDsFetchOption.Tables.Count > 0 && oDsFetchOption.Tables[0].Rows.Count > 0)
                    {
                        if (oDsFetchOption.Tables[0].Rows[0] != null)
                        {
                            // int.TryParse sets its output to 0 when the text does not parse, so a
                            // null FETCH_MODE becomes 0 rather than keeping -1.
                            int.TryParse(oDsFetchOption.Tables[0].Rows[0]["FETCH_MODE"].ToString(), out iFetchMode);
                            int.TryParse(oDsFetchOption.Tables[0].Rows[0]["FETCH_OPTION"].ToString(), out iFetchOption);

                            // The values are copied into SOURCE_DATA only when FETCH_MODE is 1.
                            // Otherwise FETCH_MODE and FETCH_OPTION stay DBNull in that row.
                            if (iFetchMode == 1)
                            {
                                if (oDsDocumentDetials != null && oDsDocumentDetials.Tables.Count > 0 && oDsDocumentDetials.Tables[0].Rows.Count > 0)
                                {
                                    oDsDocumentDetials.Tables[0].Rows[0]["FETCH_MODE"] = iFetchMode;
                                    oDsDocumentDetials.Tables[0].Rows[0]["FETCH_OPTION"] = iFetchOption;
                                }
                            }
                        }
                    }
                }
                
                iReturn = SaveExternalLinks(oDsDocumentDetials, ref oDsXrefs, ref sErr);

                if (iReturn < 1) throw new Exception(sErr);

                // Reloads the tree so the fetched links appear. Because HandleLoad rebuilds only
                // an empty tree, see the note there.
                this.HandleLoad();
            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "nbiFetch_LinkClicked", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                // Releases the reference data after every fetch, whether it succeeded or not.
                oDsXrefs = null;
            }
        }

        /// <summary>
        /// Maps AddXref's result to the user's view. Error becomes an Exception that is shown and
        /// logged. Fail and Warning become an ApplicationException that is shown but not logged.
        /// Success shows nothing.
        /// </summary>
        private void nbiAddFromWrench_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            int iReturn = (int)NucleusEnumerators.ReturnCode_Nucleus.Error;
            string sErr = string.Empty;

            try
            {
                iReturn = AddXref(AddFrom.Wrench, ref sErr);

                if (iReturn == (int)Nucleus_GateWay.ReturnValue.Error)
                    throw new Exception(sErr);
                else if (iReturn == (int)Nucleus_GateWay.ReturnValue.Fail || iReturn == (int)Nucleus_GateWay.ReturnValue.Warning)
                    throw new ApplicationException(sErr);
            }
            catch (ApplicationException Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "nbiAddFromWrench_LinkClicked", this.Name, "Document");
                }
                catch {}
            }
        }

        /// <summary>
        /// Same result mapping as the Wrench entry, but the document comes from the add-document
        /// dialog through AddSingleDocument.
        /// </summary>
        private void nbiAddFromWindows_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            int iReturn = (int)Nucleus_GateWay.ReturnValue.Error;
            string sErr = string.Empty;

            try
            {
                iReturn = AddXref(AddFrom.Windows, ref sErr);

                if (iReturn == (int)Nucleus_GateWay.ReturnValue.Error)
                    throw new Exception(sErr);
                else if (iReturn == (int)Nucleus_GateWay.ReturnValue.Fail || iReturn == (int)Nucleus_GateWay.ReturnValue.Warning)
                    throw new ApplicationException(sErr);
            }
            catch (ApplicationException Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "nbiAddFromWindows_LinkClicked", this.Name, "Document");
                }
                catch {}
            }
        }
        #endregion
        
        #region Functions
        
        /// <summary>
        /// Loads and binds everything the form shows. The steps are: register file-type icons, read
        /// the header row and the children, drop duplicate files and older revisions, add status
        /// text, fill the header boxes, build and bind the tree table, then select the first node.
        /// Any exception outside the inner guarded blocks is shown and logged and closes the form,
        /// so a document with no header row shuts the window.
        /// </summary>
        private void HandleLoad()
        {
            try
            {
                //Prepare the datasets
                string sErr = string.Empty;
                string[] squery = new string[2];
                List<int> ListDownwardFileID = new List<int>();
                DataTable dtDocDetails;
                int iFileID;
                DataSet dsGenealogy;
                object oMaxRevNo;
                try
                {
                    // Each icon entry i adds image i to imlFileIcons and a combo item whose value
                    // is the upper-cased extension key and whose image index is i. A FILE_ICONS
                    // value such as ".DWG" or ".CHECKOUTICON" therefore shows the matching
                    // picture. Icon errors are only logged, so the tree still loads without icons.
                    this.objIconArray = oTools.objIconArray;
                    this.objAListIcon = oTools.objAListIcon;
                    for (int iLoop = 0; iLoop < objAListIcon.Count; iLoop++)
                    {
                        this.imlFileIcons.Images.Add((System.Drawing.Icon)objIconArray[0, iLoop, 2]);

                        ricboIcon.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", objIconArray[0, iLoop, 1].ToString().ToUpper(), iLoop));

                    }
                    this.xtlRefDocs.RepositoryItems.Add(ricboIcon);
                }
                catch (Exception Ex)
                {
                    try
                    {
                        this.oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "Document");
                    }
                    catch { }
                }

                // Header query for the current document. FILE_ICONS is '.CHECKOUTICON' when
                // COUT_BY is set, otherwise the upper-cased FILE_TYPE, or '.UNKNOWN' when
                // FILE_TYPE is empty. For example, COUT_BY '' with FILE_TYPE '.dwg' gives '.DWG'.
                // The inner joins mean a document without a FILE_INDEX or GENEALOGY row returns no
                // header row.
                squery[0] = "*, SELECT DOC_INFO.IDOC_ID, DOC_INFO.INT_REV_NO ," +
                            " DOC_INFO.DOC_NO, DOC_INFO.REV_NO_VALUE ," +
                            " DOC_INFO.VERSION_NO,DOC_INFO.FILE_ID, DOC_INFO.DOC_DESCRIPTION, FI.ORIGINAL_F_NAME,DOC_INFO.ORDER_ID,FI.SOURCE_LOCATION," +
                            " DOC_INFO.SHEET_NO,DOC_INFO.IS_DEPENDENT, DOC_SIZE_MSTR.SHT_SIZE, DOC_SIZE_MSTR.SHT_DESC, GENEALOGY.GENEALOGY_STRING, GENEALOGY.GENO_KEY, " +
                            " UPPER(CASE ISNULL(FI.COUT_BY,'') WHEN '' THEN (CASE ISNULL(FI.FILE_TYPE,'') WHEN '' " +
                            "THEN '.UNKNOWN' ELSE FI.FILE_TYPE END) ELSE '.CHECKOUTICON' END) AS FILE_ICONS " +
                            "FROM DOC_INFO INNER JOIN FILE_INDEX FI " +
                            " ON FI.FILE_ID = DOC_INFO.FILE_ID " +
                            " INNER JOIN GENEALOGY ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY" +
                            " LEFT JOIN DOC_SIZE_MSTR ON DOC_INFO.SHEET_SIZE = DOC_SIZE_MSTR.SHT_SIZE" +
                            " WHERE DOC_INFO.IDOC_ID = " + this.iDocID.ToString();

                // The second query reads the children at iRevisionNo. Its result becomes table 1
                // after the header's table 0, and the rest of the method depends on that order.
                squery[1] = "*, GENEALOGY_DOCS 'CHILDREN', " + this.iDocID.ToString() + ", " + this.iRevisionNo.ToString();



                // A GetData result below 1 throws with its sErr, which ends up closing the form.
                if (this.oTools.GetData(this.oTools.Native, squery, ref this.oDsGenealogyDocs, ref sErr) < 1) throw new Exception(sErr);
                if (oDsGenealogyDocs == null || oDsGenealogyDocs.Tables.Count == 0) throw new Exception("Failed to read document details");
                // No header row means the document no longer exists, so the form closes with this
                // message.
                if (!(oDsGenealogyDocs.Tables[0].Rows.Count > 0)) throw new Exception("This Document seems to be deleted from WRENCH");

                //Delete any duplicate Files which exists in the dsGenealogy Tables 1
                dtDocDetails = new DataTable();
                // Removes duplicate files. Table 1 is copied, cleared and refilled with only the
                // first row for each FILE_ID. For example, rows with FILE_IDs 5, 8, 5 keep the
                // first 5 and the 8. A FILE_ID that does not parse counts as 0, so all such rows
                // share one slot.
                dtDocDetails = oDsGenealogyDocs.Tables[1].Copy();
                oDsGenealogyDocs.Tables[1].Rows.Clear();
                iFileID = 0;
                foreach (DataRow drDoc in dtDocDetails.Rows)
                {
                    int.TryParse(drDoc["FILE_ID"].ToString(), out iFileID);
                    // LEVEL is reset to 0 on every row before import. It later becomes each row's
                    // PARENT_SRL_NO, so no row names another row as its parent.
                    drDoc["LEVEL"] = 0;
                    if (!ListDownwardFileID.Contains(iFileID))
                    {
                        oDsGenealogyDocs.Tables[1].ImportRow(drDoc);
                    }
                    ListDownwardFileID.Add(iFileID);
                }

                //genogy table revision delete
                
                    dsGenealogy = new DataSet();
                    // Keeps only the highest internal revision of each linked document. Removals
                    // are made on the copy in dsGenealogy, so the loop over table 1 is not
                    // changing the collection it walks. For example, IDOC_ID 12 at revisions 2 and
                    // 3 leaves only the revision 3 row.
                    dsGenealogy.Tables.Add(oDsGenealogyDocs.Tables[1].Copy());

                    foreach (DataRow drDel in oDsGenealogyDocs.Tables[1].Rows)
                    {
                        //find the max and delete document with lesser revision number
                        oMaxRevNo = oDsGenealogyDocs.Tables[1].Compute("MAX(INT_REV_NO)", "IDOC_ID = " + Convert.ToInt32(drDel["IDOC_ID"]).ToString());

                        if (oMaxRevNo != null && oMaxRevNo.ToString().Length > 0)
                        {
                            DataRow[] foundDelRows = dsGenealogy.Tables[0].Select(" IDOC_ID = " + Convert.ToInt32(drDel["IDOC_ID"]).ToString()
                                + " AND  INT_REV_NO  <> " + (oMaxRevNo != null ? oMaxRevNo.ToString() : null));

                            if (foundDelRows != null && foundDelRows.Length != 0)
                            {
                                foreach (DataRow delrow in foundDelRows)
                                {
                                    dsGenealogy.Tables[0].Rows.Remove(delrow);
                                    dsGenealogy.AcceptChanges();
                                }
                            }
                        }

                    }

                    //Delete system already have one table in the index 1
                    oDsGenealogyDocs.Tables.Remove(oDsGenealogyDocs.Tables[1]);
                    // Table 0 stays in place, so adding the filtered copy after removing the old
                    // table 1 puts it back at index 1.
                    oDsGenealogyDocs.Tables.Add(dsGenealogy.Tables[0].Copy());


              //doc status
                    oDsGenealogyDocs.Tables[1].Columns.Add("DOC_STATUS_DESC",typeof(string));

                    // Turns DOC_STATUS codes into the text shown in the status column. Codes 0, 1,
                    // 3 and 4 have text, and any other code leaves DOC_STATUS_DESC null.
                    foreach (DataRow drDocStatus in oDsGenealogyDocs.Tables[1].Rows)
                    {
                        switch (Convert.ToInt32(drDocStatus["DOC_STATUS"].ToString()))
                        {
                            case 0: drDocStatus["DOC_STATUS_DESC"] = "Work in progress";
                                break;
                            case 1: drDocStatus["DOC_STATUS_DESC"] = "Issued";
                                break;
                            case 3: drDocStatus["DOC_STATUS_DESC"] = "Released";
                                break;
                            case 4: drDocStatus["DOC_STATUS_DESC"] = "Obsolete";
                                break;
                        }

                    }
                oDsGenealogyDocs.AcceptChanges();

                //Bind Data
                this.txtCD.Text = oDsGenealogyDocs.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString();
                // Header boxes are filled from the single table 0 row, including the genealogy
                // string in txtCD.
                this.txtDocDesc.Text = oDsGenealogyDocs.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();

                this.txtDocNo.Text = oDsGenealogyDocs.Tables[0].Rows[0]["DOC_NO"].ToString();
                this.txtSheetNo.Text = oDsGenealogyDocs.Tables[0].Rows[0]["SHEET_NO"].ToString();
                this.txtRevisionNo.Text = oDsGenealogyDocs.Tables[0].Rows[0]["REV_NO_VALUE"].ToString();

                // Existing nodes are cleared only when there is more than one child row. The
                // rebuild below runs only on an empty tree, so with zero or one child row the
                // nodes already shown stay unless the caller has cleared them. ShowProperties and
                // the check-in, check-out and replace helpers do clear them before calling.
                if (oDsGenealogyDocs.Tables[1].Rows.Count > 1)
                {
                    try
                    {
                        xtlRefDocs.ClearNodes();
                    }
                    catch (Exception Ex)
                    {
                        try
                        {
                            this.oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                        }
                        catch { }
                    }
                }


                // The handler is detached while the tree is rebound, so binding does not trigger
                // its Columns[9] and Open With checks against a half-built tree.
                xtlRefDocs.SelectionChanged -= new System.EventHandler(xtlRefDocs_SelectionChanged);

                if (!(xtlRefDocs.Nodes.Count > 0))
                {
                    // Clone copies only the schema. The two serial columns added here serve as the
                    // tree's key and parent fields.
                    DataTable dtNewTable = oDsGenealogyDocs.Tables[1].Clone();

                    if (!dtNewTable.Columns.Contains("PARENT_SRL_NO")) dtNewTable.Columns.Add("PARENT_SRL_NO", typeof(int));
                    if (!dtNewTable.Columns.Contains("CHILD_SRL_NO")) dtNewTable.Columns.Add("CHILD_SRL_NO", typeof(int));

                    dtNewTable.AcceptChanges();

                    int source_file_id, source_int_rev_no, xsource_file_id, xsource_int_rev_no;
                    // Copies each child row into the new table unless a row matching its id filter
                    // is already there, which gives a second guard against duplicates on top of
                    // the FILE_ID pass.
                    foreach (DataRow dr in oDsGenealogyDocs.Tables[1].Rows)
                    {
                        int.TryParse(dr["idoc_id"].ToString(), out source_file_id);
                        int.TryParse(dr["INT_REV_NO"].ToString(), out source_int_rev_no);
                        int.TryParse(dr["x_idoc_id"].ToString(), out xsource_file_id);
                        int.TryParse(dr["X_INT_REV_NO"].ToString(), out xsource_int_rev_no);
                        if (dtNewTable.Select("idoc_id = " + source_file_id + " and INT_REV_NO = " + xsource_int_rev_no + " and x_idoc_id = " +
                                            xsource_file_id + "  and X_INT_REV_NO =" + xsource_int_rev_no).Length == 0)
                        {
                            DataRow drNewRow = dtNewTable.NewRow();
                            drNewRow.ItemArray = dr.ItemArray;
                            dtNewTable.Rows.Add(drNewRow);
                            dtNewTable.AcceptChanges();
                        }
                    }

                    if (!dtNewTable.Columns.Contains("PARENT_SRL_NO")) dtNewTable.Columns.Add("PARENT_SRL_NO", typeof(decimal));
                    if (!dtNewTable.Columns.Contains("CHILD_SRL_NO")) dtNewTable.Columns.Add("CHILD_SRL_NO", typeof(decimal));

                    dtNewTable.AcceptChanges();
                    // Numbers the rows 1, 2, 3 and so on as their key, and copies LEVEL, which is
                    // 0 for every row, as the parent key. For three rows this gives keys 1, 2, 3,
                    // each with parent 0.
                    int iChildSrl = 1;
                    foreach (DataRow dr in dtNewTable.Rows)
                    {
                        dr["PARENT_SRL_NO"] = dr["level"];
                        dr["CHILD_SRL_NO"] = iChildSrl;
                        iChildSrl += 1;
                    }

                    dtNewTable.AcceptChanges();

                     xtlRefDocs.Columns["DOC_NO"].SortOrder = System.Windows.Forms.SortOrder.Ascending;

                    dtNewTable.AcceptChanges();

                    xtlRefDocs.KeyFieldName = "CHILD_SRL_No";
                    xtlRefDocs.ParentFieldName = "PARENT_SRL_No";
                    try
                    {
                        // If binding fails with a "Key in dictionary" error, M_2225 is shown and
                        // the method returns. In that case SelectionChanged stays detached,
                        // because it is reattached only after this block. Other binding errors are
                        // ignored.
                        xtlRefDocs.DataSource = dtNewTable.DefaultView;
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message.Contains("Key in dictionary"))
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_2225"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                }
                // The handler is reattached before the first node is selected below, so that
                // selection runs it and sets the nav bar items.
                xtlRefDocs.SelectionChanged += new System.EventHandler(xtlRefDocs_SelectionChanged);
               
                //Default Expand
                this.xtlRefDocs.ExpandAll();

                //Remove the Sorting
                this.xtlRefDocs.ClearSorting();

                // ClearSorting removes every sort, so the DOC_NO ascending order is applied again
                // afterwards.
                this.xtlRefDocs.Columns["DOC_NO"].SortOrder = System.Windows.Forms.SortOrder.Ascending;

                // Focus and selection are cleared first, so that with multi-select turned on only
                // the first node ends up selected and focused.
                if (xtlRefDocs.Nodes.FirstNode != null)
                {
                    xtlRefDocs.FocusedNode = null;

                    xtlRefDocs.Selection.Clear();

                    xtlRefDocs.Nodes.FirstNode.Selected = true;

                    xtlRefDocs.FocusedNode = xtlRefDocs.Nodes.FirstNode;

                }
                // Sets the check-in and check-out items again from the first selected row, using
                // the same .CHECKOUTICON rule as SelectionChanged.
                if (this.xtlRefDocs.Selection.Count > 0)
                {
                    if (this.xtlRefDocs.Selection[0]["FILE_ICONS"].ToString() == ".CHECKOUTICON")
                    {
                        this.navBarCheckIn.Enabled = true;
                        this.navBarCheckOut.Enabled = false;

                    }
                    else
                    {
                        this.navBarCheckIn.Enabled = false;
                        this.navBarCheckOut.Enabled = true;
                    }
                }
                this.xtlRefDocs.Refresh();
                
            
         }
         catch (Exception Ex)
         {
             // Any failure in loading closes the form, including failures on later reloads after
             // an action.
             MessageBox.Show(Ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
             try
             {
                 this.oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
             }
             catch { }
             this.Close();
         }
        }
        
        /// <summary>
        /// Opens the first selected document through DocumentOpenWith. A dependent row is rejected.
        /// If the row is the latest revision, -1 is passed so the latest one opens; otherwise its
        /// own internal revision is passed. For example, a row at revision 2 whose latest is 3
        /// opens revision 2.
        /// </summary>
        private void OpenWithDocument()
        {
            try
            {
                // The status text and the wait cursor are reset in finally on every path,
                // including exceptions.
                this.oTools.Msg("Initialising...");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                int docID = -1;
                int revisionNo = -1;
                bool bIsLatestRevision = false;
                string sErr = string.Empty;

                // ValidateSelection throws when nothing usable is selected, and the catch below
                // shows that message.
                this.ValidateSelection(ref docID, ref revisionNo);

                if (Convert.ToInt32(this.xtlRefDocs.Selection[0]["IS_DEPENDENT"]) == 1)    // if dependent file, no need to download. 
                    throw new Exception("Failed to view document, selected document is a dependent document.");

                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);

                if (oDocTools.IsLatest(docID, revisionNo, ref bIsLatestRevision, ref sErr) < 1)
                    throw new Exception(sErr);

                if (bIsLatestRevision)
                {
                    if (oDocumentTools.DocumentOpenWith(docID, -1, -1, ref sErr) < 1)
                        throw new Exception(sErr);
                }
                else
                {
                    if (oDocumentTools.DocumentOpenWith(docID, revisionNo, -1, ref sErr) < 1)
                        throw new Exception(sErr);
                }
            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                this.oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Views the first selected document with the same rules as Open With: dependent rows are
        /// rejected, the latest revision is viewed through the -1 overload, and an older revision
        /// is viewed by its number.
        /// </summary>
        private void ViewDocument()
        {
            try
            {
                this.oTools.Msg("Initialising...");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                int docID = -1;
                int revisionNo = -1;
                bool bIsLatestRevision = false;
                string sErr = string.Empty;

                this.ValidateSelection(ref docID, ref revisionNo);

                if (Convert.ToInt32(this.xtlRefDocs.Selection[0]["IS_DEPENDENT"]) == 1)    // if dependent file, no need to download. 
                    throw new Exception("Failed to view document, selected document is a dependent document.");

                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);

                if (oDocTools.IsLatest(docID, revisionNo, ref bIsLatestRevision, ref sErr) < 1)
                    throw new Exception(sErr);

                if (bIsLatestRevision)
                {
                    if (oDocumentTools.View(docID, ref sErr, -1, -1) < 1)
                        throw new Exception(sErr);
                }
                else
                {
                    if (oDocumentTools.View(docID, revisionNo, ref sErr) < 1)
                        throw new Exception(sErr);
                }
            }
            catch (Exception Ex)
            {
                // An exception with an empty message is logged but not shown, so a helper can
                // abort without a popup.
                if (Ex.Message.Length > 0)
                {
                    System.Windows.Forms.MessageBox.Show(Ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch {  }
            }
            finally
            {
                this.oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        
        /// <summary>
        /// Copies out the first selected document. Dependent files are refused because they cannot
        /// be copied on their own. The latest revision uses the id-only Copy, and an older revision
        /// passes its number.
        /// </summary>
        private void CopyDocument()
        {
            try
            {
                this.oTools.Msg("Initialising...");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                int docID = -1;
                int revisionNo = -1;
                bool bIsLatestRevision = false;
                string sErr = string.Empty;

                this.ValidateSelection(ref docID, ref revisionNo);

                if (Convert.ToInt32(this.xtlRefDocs.Selection[0]["IS_DEPENDENT"]) == 1)    // if dependent file, no need to download. 
                    throw new Exception("The selected document is a dependent file." +
                                            "This file cannot be copied out independently.");

                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);

                if (oDocTools.IsLatest(docID, revisionNo, ref bIsLatestRevision, ref sErr) < 1)
                    throw new Exception(sErr);

                if (bIsLatestRevision)
                {
                    if (oDocumentTools.Copy(docID, ref sErr) < 1)
                        throw new Exception(sErr);
                }
                else
                {
                    if (oDocumentTools.Copy(docID, revisionNo, ref sErr) < 1)
                        throw new Exception(sErr);
                }
            }
            catch (Exception Ex)
            {
                       System.Windows.Forms.MessageBox.Show(Ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        try
                        {
                            this.oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                        }
                   catch {}
            }

            finally
            {
                this.oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        
        /// <summary>
        /// Shows properties for the first selected document. For an older revision the user must
        /// agree to see the latest document's properties instead; No returns without reloading.
        /// After Show, the nodes are cleared so HandleLoad rebuilds the tree completely.
        /// </summary>
        private void ShowProperties()
        {
            try
            {
                this.oTools.Msg("Initialising...");
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                int docID = -1;
                int revisionNo = -1;
                bool bIsLatestRevision = false;
                string sErr = string.Empty;

                this.ValidateSelection(ref docID, ref revisionNo);

                if (Convert.ToInt32(this.xtlRefDocs.Selection[0]["IS_DEPENDENT"]) == 1)    // if dependent file, no need to download. 
                    throw new Exception("Failed to show document details, selected document is a dependent document.");

                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);

                if (oDocTools.IsLatest(docID, revisionNo, ref bIsLatestRevision, ref sErr) < 1)
                    throw new Exception(sErr);

                if (!bIsLatestRevision)
                {
                    string sMessage = "The selected document is not the latest revision. Do you want to see the properties of the latest document?";

                    if (MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                        return;
                }

                // Show takes only the document id, so the properties shown are those of the latest
                // revision even when an older row was selected.
                if (oDocumentTools.Show(docID, ref sErr) < 1)
                    throw new Exception(sErr);


                this.xtlRefDocs.ClearNodes();
                HandleLoad();

            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                this.oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        
        /// <summary>
        /// Returns the first selected row's IDOC_ID and INT_REV_NO through the ref parameters,
        /// which hide the fields of the same name. It throws for an empty tree, for no selection,
        /// or when the id is not positive or the revision is negative, and each caller shows that
        /// message.
        /// </summary>
        private void ValidateSelection(ref int iDocID, ref int iRevNo)
        {
            //check the selection
            if (this.xtlRefDocs.Nodes.Count == 0) throw new Exception("No documents exist");
            if (this.xtlRefDocs.Selection.Count == 0) throw new Exception(MsgManager.GetMessage("M_2110"));
            iDocID = Convert.ToInt32(this.xtlRefDocs.Selection[0]["IDOC_ID"].ToString());
            iRevNo = Convert.ToInt32(this.xtlRefDocs.Selection[0]["INT_REV_NO"].ToString());
            if (iDocID <= 0 || iRevNo < 0) throw new Exception("Failed read document details");
        }
        
        /// <summary>
        /// Enables or disables Open With for a single selection from CheckRightForOpenWith. Only a
        /// result of exactly 1 enables it. It uses the row's REVISION_NO column, not INT_REV_NO.
        /// When the selection is not single, only the context menu item is turned off and the nav
        /// bar item keeps its state. Errors are only logged.
        /// </summary>
        private void ValidateOpenWithMenu()
        {
            try
            {
                if (this.xtlRefDocs != null && this.xtlRefDocs.Nodes.Count > 0 && this.xtlRefDocs.Selection.Count == 1)
                {
                    int iDocID = -1;
                    int iRevisionNo = -1;
                    iDocID = Convert.ToInt32(this.xtlRefDocs.Selection[0]["IDOC_ID"].ToString());
                    iRevisionNo = Convert.ToInt32(this.xtlRefDocs.Selection[0]["REVISION_NO"].ToString());
                    DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                    string sErr = string.Empty;

                    if (oDocumentTools.CheckRightForOpenWith(iDocID, iRevisionNo, -1, ref sErr) == 1)
                    {
                        tsmOpenWith.Enabled = true;
                        nbiOpenWith.Enabled = true;
                    }
                    else
                    {
                        tsmOpenWith.Enabled = false;
                        nbiOpenWith.Enabled = false;
                    }
                }
                 else tsmOpenWith.Enabled = false;
            }
            catch(Exception Ex)
            {
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Adds a link the same way btnAdd_Click does, but reports through codes. It returns
        /// Success after the relation is written and the tree reloaded. ApplicationException, used
        /// for user-facing rejections, gives Fail. Any other exception gives Error. In every case
        /// sErr carries the message.
        /// </summary>
        private int AddXref(AddFrom oAddFrom, ref string sErr)
        {
            int iReturn = (int)Nucleus_GateWay.ReturnValue.Error;
            DataSet oDsDocuments = new DataSet();
            string[] sReadQuery = new string[2];
            DataSet oDsDocGeneology = new DataSet();
            DataSet oDsExistingXrefDocs = new DataSet();
            DataRow[] drSelect = null;
            DataRow[] drcheckSelect = null;
            DataSet oDsDocXref = new DataSet();
            DataSet oDsXdocs = new DataSet();
            DataSet oDsCreateXdocs = new DataSet();
            bool bIsSelectedSouceTaken = false;
            bool bIsLinkEnabled = false;
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);

            try
            {
                // The source decides how oDsDocuments is filled. Both paths need a first row with
                // ORIGINAL_F_NAME, IDOC_ID and INT_REV_NO.
                if (oAddFrom == AddFrom.Wrench)
                    iReturn = oDocumentTools.Get_Documents(ref oDsDocuments, ref sErr, true);
                else if (oAddFrom == AddFrom.Windows)
                {
                    // For the Windows path, AddSingleDocument's own code is replaced by Warning
                    // right away. The check below therefore depends on the dataset contents, and a
                    // later rejection keeps Warning as the result.
                    iReturn = AddSingleDocument(ref oDsDocuments, ref bIsSelectedSouceTaken, ref sErr);
                    iReturn = (int)Nucleus_GateWay.ReturnValue.Warning;
                }

                // An empty pick, for example a cancelled dialog, is reported with M_17005 as a
                // rejection rather than an error.
                if (!(iReturn >= (int)Nucleus_GateWay.ReturnValue.Success && oDsDocuments != null && oDsDocuments.Tables.Count >= 1) || oDsDocuments.Tables[0].Rows.Count < 1)
                {
                    throw new ApplicationException(MsgManager.GetMessage("M_17005"));
                }

                if (oDsDocuments.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString() != string.Empty)
                {
                    // Linking is refused for file types where IsLinkingEnabled returns false. The
                    // extension is put into the message, for example '.pdf'.
                    bIsLinkEnabled = oDocumentTools.IsLinkingEnabled(Path.GetExtension(oDsDocuments.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString()), -2);
                    if (!bIsLinkEnabled)
                    {
                        throw new ApplicationException("The selected document's filetype is '" + Path.GetExtension(oDsDocuments.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString()) + "' and linking is not enabled for this filetype.");
                    }
                }

                if (oDsDocuments.Tables[0].Rows[0]["IDOC_ID"] != null ||
                    Convert.ToString(oDsDocuments.Tables[0].Rows[0]["IDOC_ID"].ToString()).Trim() != string.Empty)
                {
                    // A document cannot reference itself.
                    if (iDocID == Convert.ToInt32(Convert.ToString(oDsDocuments.Tables[0].Rows[0]["IDOC_ID"]).Trim()))
                        throw new ApplicationException("Not Possible circular reference to current drawing.");

                    // Same cycle checks as btnAdd_Click: the picked document must not be a parent
                    // of the current one, and the current one must not be a child of the picked
                    // one.
                    if (oDsGenealogyDocs.Tables[0].Rows[0]["INT_REV_NO"].ToString() != string.Empty)
                    {
                        //READ THE PARENTS
                        sReadQuery[0] = "*,GENEALOGY_DOCS 'PARENTS'," + this.iDocID.ToString() + "," + Convert.ToInt32(oDsGenealogyDocs.Tables[0].Rows[0]["INT_REV_NO"].ToString()).ToString();
                        iReturn = oTools.GetData(oTools.Native, sReadQuery, ref oDsDocGeneology, ref sErr);

                        if (iReturn == (int)Nucleus_GateWay.ReturnValue.Success)
                        {
                            if (oDsDocGeneology != null && oDsDocGeneology.Tables.Count > 0 && oDsDocGeneology.Tables[0].Rows.Count > 0)
                            {
                                drSelect = oDsDocGeneology.Tables[0].Select("IDOC_ID =" + Convert.ToInt32(oDsDocuments.Tables[0].Rows[0]["IDOC_ID"].ToString()).ToString());
                                if (drSelect.Length != 0)
                                {
                                    throw new ApplicationException("Not Possible circular reference to current drawing.");
                                }
                            }
                        }

                        //READ THE CHILDREN
                        sReadQuery[0] = null;
                        sReadQuery[1] = "*,GENEALOGY_DOCS 'CHILDREN'," + Convert.ToInt32(oDsDocuments.Tables[0].Rows[0]["IDOC_ID"].ToString()).ToString() + "," + Convert.ToInt32(oDsDocuments.Tables[0].Rows[0]["INT_REV_NO"].ToString()).ToString();
                        iReturn = oTools.GetData(oTools.Native, sReadQuery, ref oDsDocXref, ref sErr);

                        if (iReturn == (int)Nucleus_GateWay.ReturnValue.Success)
                        {
                            if (oDsDocXref != null && oDsDocXref.Tables.Count > 0 && oDsDocXref.Tables[0].Rows.Count > 0)
                            {
                                drcheckSelect = oDsDocXref.Tables[0].Select("IDOC_ID =" + this.iDocID.ToString());
                                if (drcheckSelect.Length != 0)
                                {
                                    throw new ApplicationException("Not Possible circular reference to current drawing.");
                                }
                            }
                        }

                    }
                    else
                        throw new ApplicationException("Internal revision number cannot be empty.");
                }
                else
                    throw new ApplicationException("Error in the selected document details.");
                   

                // Source data comes from oDsGenealogyDocs. A failed call or an empty SOURCE_DATA
                // table counts as an error, not a rejection.
                iReturn = oDocumentTools.XDocCreation(oDsGenealogyDocs, ref oDsCreateXdocs, ref sErr);

                if (!(iReturn == (int)Nucleus_GateWay.ReturnValue.Success && oDsCreateXdocs != null && oDsCreateXdocs.Tables.Count >= 1) || oDsCreateXdocs.Tables["SOURCE_DATA"].Rows.Count < 1)
                    throw new Exception("Failed to update relationship between referenced documents. Error: " + sErr);

                // The flag comes from the add dialog's bIsClearXrefPath on the Windows path and
                // stays false for the Wrench path.
                iReturn = oDocumentTools.Create_Ex_Relation(oDsDocXref, oDsCreateXdocs, oDsDocuments, bIsSelectedSouceTaken, ref sErr);

                if (iReturn == (int)Nucleus_GateWay.ReturnValue.Success)
                {
                    if (!(iReturn == (int)Nucleus_GateWay.ReturnValue.Success))
                        throw new ApplicationException("Failed to update relationship between referenced documents. Error: " + sErr);

                    // Reloads the tree to show the new link before the result code is set.
                    HandleLoad();

                    if (iReturn == (int)Nucleus_GateWay.ReturnValue.Warning)
                        iReturn = (int)NucleusEnumerators.ReturnCode_Nucleus.Warning;
                    else
                        iReturn = (int)Nucleus_GateWay.ReturnValue.Success;
                }
                else
                    throw new ApplicationException("Failed to update relationship between referenced documents. Error: " + sErr);
            }
            catch (ApplicationException Ex)
            {
                sErr = Ex.Message;
                // A Warning already held, as on the Windows path, survives a rejection. Every
                // other code becomes Fail.
                if (!(iReturn == (int)Nucleus_GateWay.ReturnValue.Warning))
                    iReturn = (int)Nucleus_GateWay.ReturnValue.Fail;
            }
            catch (Exception Ex)
            {
                sErr = Ex.Message;
                iReturn = (int)Nucleus_GateWay.ReturnValue.Error;
            }
            return iReturn;
        }

        /// <summary>
        /// Opens frmAddDocument, preset with a default genealogy when one is found, and then reads
        /// the new document's details into oDsDocDetails. If the dialog closes without a positive
        /// DocumentID, the result stays Error with an empty sErr and the details stay empty.
        /// </summary>
        private int AddSingleDocument(ref DataSet oDsDocDetails, ref bool bClearXrefPath, ref string sErr)
        {
            int iReturn = (int)Nucleus_GateWay.ReturnValue.Error;
            DataSet dsDefaultGeno = new DataSet("DEFAULT_GENO");
            int iDocumentID = -1;
            int defaultGeno = -1;
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            try
            {
                dsDefaultGeno = GetDefaultGenealogy();
                if (dsDefaultGeno != null)
                {
                    // With two tables, the user's own XREF_GENO_KEY row is preferred and the
                    // DOC_LINK_DEFAULTS row is used only when the user has none. For example, an
                    // empty user table and a default key of 4 gives 4.
                    if (dsDefaultGeno.Tables.Count > 1)
                    {
                        if (dsDefaultGeno.Tables[0].Rows.Count > 0)
                        {
                            int.TryParse(dsDefaultGeno.Tables[0].Rows[0]["GENO_KEY"].ToString(), out defaultGeno);
                        }
                        else if (dsDefaultGeno.Tables[1].Rows.Count > 0)
                        {
                            int.TryParse(dsDefaultGeno.Tables[1].Rows[0]["GENO_KEY"].ToString(), out defaultGeno);
                        }
                    }
                    else if (dsDefaultGeno.Tables.Count == 1 && dsDefaultGeno.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(dsDefaultGeno.Tables[0].Rows[0]["GENO_KEY"].ToString(), out defaultGeno);
                    }
                }
                frmAddDocument oAddDocument = new frmAddDocument(ref oTools);
                // A key that is not positive is not passed, so the dialog keeps its own default.
                if (defaultGeno > 0) oAddDocument.DocGenKey = defaultGeno;
                oAddDocument.ShowDialog();

                iDocumentID = oAddDocument.DocumentID;
                if (iDocumentID > 0)
                {
                    // The dialog's flag is handed back so Create_Ex_Relation can receive it.
                    bClearXrefPath = oAddDocument.bIsClearXrefPath;
                    iReturn = oDocumentTools.Get_DocumentDetails(iDocumentID, ref oDsDocDetails, ref sErr);
                }
            }

            catch (Exception Ex)
            {
                iReturn = (int)Nucleus_GateWay.ReturnValue.Error;
                sErr = Ex.Message;
            }

            return iReturn;
        }
        
        /// <summary>
        /// Downloads the current document's file into a WRENCHTEMP folder under the system temp
        /// path and records the local path in table 0's LOCAL_COPIED_PATH. sTargetPath returns the
        /// path the download was asked to write. For example, "My Part.asm" becomes
        /// &lt;temp&gt;\WRENCHTEMP\My_Part.asm.
        /// </summary>
        private int CopyFileToLocal(ref string sTargetPath, ref string sErr)
        {
            int iReturn = (int)Nucleus_GateWay.ReturnValue.Error;
            int iFileIDNo = -1;

            DataSet oDsDocuments = new DataSet();
            DataSet dsFileDeletionInProgress = new DataSet();
            DataSet dsFileIDDetails = new DataSet();
            DataSet dsDwgAttDetails = new DataSet();

            string sNucDownloadPath = string.Empty;
            string sDrawingNo = string.Empty;
            string sFileType = string.Empty;
            string sFileName = string.Empty;
            string sOriginalFileName = string.Empty;
            


            Utilities.DocumentTools oUTDocumentTools = null;
            DocumentTools oDocumentTools = null;
            WSecurity.Tools oWSecurityTools = new WSecurity.Tools(ref oTools);

            try
            {

                // Needs HandleLoad's header row with FILE_ID and ORIGINAL_F_NAME columns.
                // Otherwise it throws, which becomes an Error result.
                if (!(oDsGenealogyDocs != null && oDsGenealogyDocs.Tables.Count >= 1 && oDsGenealogyDocs.Tables[0].Columns.Contains("FILE_ID") && oDsGenealogyDocs.Tables[0].Columns.Contains("ORIGINAL_F_NAME")) || oDsGenealogyDocs.Tables[0].Rows.Count < 1)
                {
                    throw new Exception("Invalid dataset.");
                }

                sOriginalFileName = Convert.ToString(oDsGenealogyDocs.Tables[0].Rows[0]["ORIGINAL_F_NAME"]);
                int.TryParse(Convert.ToString(oDsGenealogyDocs.Tables[0].Rows[0]["FILE_ID"]), out iFileIDNo);
                // A FILE_ID that does not parse becomes 0 and passes this check, because only
                // negative values are refused.
                if (iFileIDNo < 0) throw new Exception("FILE_ID cannot be a negative value.");

                oUTDocumentTools = new Utilities.DocumentTools(ref oTools);

                sTargetPath = System.IO.Path.GetTempPath() + "WRENCHTEMP";

                string sHead = string.Empty;
                if (!System.IO.Directory.Exists(sTargetPath)) System.IO.Directory.CreateDirectory(sTargetPath);
                // A trailing backslash is added when missing so the file name can be appended
                // directly.
                if (!sTargetPath[sTargetPath.Length - 1].ToString().Equals(@"\"))
                {
                    sTargetPath = sTargetPath + @"\";
                }
                sHead = sTargetPath;

                // Spaces in the file name become underscores before it is used as the download
                // target.
                if (sOriginalFileName.Contains(" "))
                {
                    sOriginalFileName = sOriginalFileName.Replace(" ", "_");
                }
                sTargetPath = sTargetPath + sOriginalFileName;

                if (!oDsGenealogyDocs.Tables[0].Columns.Contains("LOCAL_COPIED_PATH")) oDsGenealogyDocs.Tables[0].Columns.Add("LOCAL_COPIED_PATH", typeof(string));
                oDsGenealogyDocs.Tables[0].Rows[0]["LOCAL_COPIED_PATH"] = sTargetPath;

                // The request table has one row naming FILE_ID and the target path, with the three
                // overwrite flags set to 1, and it is passed to DownloadFile.
                DataTable oErrTable = new DataTable("DOWNLOAD");
                oErrTable.Columns.Add("TARGET_FILE_EXISTS", typeof(string));
                oErrTable.Columns.Add("CAN_OVER_WRITE", typeof(string));
                oErrTable.Columns.Add("NEEDS_OVER_WRITE", typeof(string));
                oErrTable.Columns.Add("FILE_ID", typeof(string));
                oErrTable.Columns.Add("TARGET_LOCATION", typeof(string));

                DataRow dr = oErrTable.NewRow();

                dr["TARGET_FILE_EXISTS"] = 1;
                dr["CAN_OVER_WRITE"] = 1;
                dr["NEEDS_OVER_WRITE"] = 1;
                dr["FILE_ID"] = iFileIDNo;
                dr["TARGET_LOCATION"] = sTargetPath;

                oErrTable.Rows.Add(dr);
                oErrTable.AcceptChanges();

                iReturn = oUTDocumentTools.DownloadFile(oErrTable, ref sErr);

                // Only an Error result aborts. Any other result continues with the path that was
                // requested.
                if (iReturn == (int)Nucleus_GateWay.ReturnValue.Error) throw new Exception(sErr);

                oDocumentTools = new DocumentTools(ref oTools);

                sNucDownloadPath = sTargetPath;

                if (sNucDownloadPath != string.Empty)
                {
                    if (System.IO.File.Exists(sNucDownloadPath))
                        oDocumentTools.GetOriginalFileName(sNucDownloadPath, out sDrawingNo, out sFileType, out sFileName);

                    // For assembly and part files the download is renamed. The name comes from
                    // getFileNameStructure, or else the SOURCE_LOCATION file name, or else
                    // ORIGINAL_F_NAME, with illegal characters removed.
                    if (sFileType.Trim().ToUpper() == ".ASM" || sFileType.Trim().ToString() == ".PRT")
                    {
                        //Get the Drawing Specific Filename Structure
                        sOriginalFileName = oDocumentTools.getFileNameStructure(oDsGenealogyDocs.Tables[0].Select("IDOC_ID =" + oDsGenealogyDocs.Tables[0].Rows[0]["IDOC_ID"].ToString()), -2);

                        if (sOriginalFileName == string.Empty)
                        {
                            sOriginalFileName = Path.GetFileName(oDsGenealogyDocs.Tables[0].Rows[0]["SOURCE_LOCATION"].ToString());
                        }

                        if (sOriginalFileName.Trim().Length == 0) sOriginalFileName = oDsGenealogyDocs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();

                        sOriginalFileName = oTools.RemoveIllegalCharacters_In_FileNames(sOriginalFileName);
                                              
                        // If a file with the new name already exists, the move is skipped and
                        // LOCAL_COPIED_PATH keeps the underscore name.
                        if (!(System.IO.File.Exists(Path.GetDirectoryName(sTargetPath) + @"\" + sOriginalFileName)))
                        {
                            System.IO.File.Move(sTargetPath, Path.GetDirectoryName(sTargetPath) + @"\" + sOriginalFileName);
                            oDsGenealogyDocs.Tables[0].Rows[0]["LOCAL_COPIED_PATH"] = Path.GetDirectoryName(sTargetPath) + @"\" + sOriginalFileName;
                        }


                    }

                }

            }
            catch (Exception Ex)
            {
                iReturn = (int)Nucleus_GateWay.ReturnValue.Error;
                sErr = Ex.Message;
            }

            return iReturn;
        }
        
        /// <summary>
        /// Adds SOURCE_DATA and CREATION_DATA tables to the caller's dataset, each with one row for
        /// the current document in XREF mode, ready for ShowReferenceHandler. If LOCAL_COPIED_PATH
        /// has no extension, nothing is added but Success is still returned, and SaveExternalLinks
        /// then skips saving for the same reason.
        /// </summary>
        private int MakeDocumentDetailsDataset(ref DataSet oDsDocumentDetials, ref string sErr)
        {
            int iIDocID = -1;
            int iIRevNo = -1;
            int iOrderID = -1;
            string sFileName = string.Empty;
            string sOriginalFileName = String.Empty;
            string sTargetPath = string.Empty;
            string sFileExt = string.Empty;
            try
            {
                //Make the SourceData table in the memory

                if (!(oDsGenealogyDocs != null && oDsGenealogyDocs.Tables.Count >= 1 && oDsGenealogyDocs.Tables[0].Columns.Contains("FILE_ID") && oDsGenealogyDocs.Tables[0].Columns.Contains("ORIGINAL_F_NAME")) || oDsGenealogyDocs.Tables[0].Rows.Count < 1)
                {
                    throw new Exception("Invalid dataset.");
                }

                int.TryParse(Convert.ToString(oDsGenealogyDocs.Tables[0].Rows[0]["IDOC_ID"]), out iIDocID);
                int.TryParse(Convert.ToString(oDsGenealogyDocs.Tables[0].Rows[0]["INT_REV_NO"]), out iIRevNo);
                int.TryParse(Convert.ToString(oDsGenealogyDocs.Tables[0].Rows[0]["ORDER_ID"]), out iOrderID);
                sOriginalFileName = Convert.ToString(oDsGenealogyDocs.Tables[0].Rows[0]["LOCAL_COPIED_PATH"]);
                sTargetPath = Path.GetFileName(sOriginalFileName);
                sFileExt = Path.GetExtension(sOriginalFileName);

                if (!sFileExt.Trim().Equals((string.Empty)))
                {
                    sFileName = sTargetPath.ToUpper();

                    string[] sReadQuery = new string[1];
                    DataSet oDsWorkflowTeam = new DataSet();
                    // The workflow team of the current document is read here. A failed read aborts
                    // with its own message.
                    sReadQuery[0] = "*,SELECT WF_RUN.WF_TEAM_ID, WF_TEAM_MST.WF_TEAM_NAME, WF_RUN.RUN_ID  FROM DOC_INFO LEFT JOIN WF_RUN ON WF_RUN.OBJECT_ID = DOC_INFO.IDOC_ID AND OBJECT_TYPE='DOC' LEFT JOIN  WF_TEAM_MST ON WF_TEAM_MST.WF_TEAM_ID = WF_RUN.WF_TEAM_ID  WHERE DOC_INFO.IDOC_ID =" + iDocID.ToString();
                    if (oTools.GetData(oTools.Native, sReadQuery, ref oDsWorkflowTeam, ref sErr) < 1) throw new Exception("Failed to read the Workflow team details.");

                    DataTable oSourceTable, otblCreationInfo;
                    DataRow dr = null;
                    int iWfTeamID = -1;

                    //Table-0
                    oSourceTable = oDsDocumentDetials.Tables.Add("SOURCE_DATA");
                    oSourceTable.Columns.Add("IDOC_ID", typeof(int));
                    oSourceTable.Columns.Add("DOC_NO", typeof(string));
                    oSourceTable.Columns.Add("DOC_DESC", typeof(string));
                    oSourceTable.Columns.Add("IORDER_ID", typeof(int));
                    oSourceTable.Columns.Add("IREV_NO", typeof(int));
                    oSourceTable.Columns.Add("SOURCE_FILE", typeof(string));
                    oSourceTable.Columns.Add("GENOKEY", typeof(int));
                    oSourceTable.Columns.Add("MODE", typeof(int));
                    oSourceTable.Columns.Add("USER_REV_NO", typeof(string));
                    oSourceTable.Columns.Add("IREV_ID", typeof(int));
                    oSourceTable.Columns.Add("SHEET_SIZE", typeof(string));
                    oSourceTable.Columns.Add("WF_TEAM_ID", typeof(int));
                    oSourceTable.Columns.Add("WF_TEAM_NAME", typeof(string));
                    oSourceTable.Columns.Add("FETCH_MODE", typeof(int));
                    oSourceTable.Columns.Add("FETCH_OPTION", typeof(int));
                    oSourceTable.Columns.Add("DISABLE_FETCH", typeof(int));

                    //Table-1
                    otblCreationInfo = oDsDocumentDetials.Tables.Add("CREATION_DATA");
                    otblCreationInfo.Columns.Add("MAIN_IDOC_ID", typeof(int));
                    otblCreationInfo.Columns.Add("MAIN_IREV_NO", typeof(int));
                    otblCreationInfo.Columns.Add("MODE", typeof(int));

                    oDsDocumentDetials.AcceptChanges();

                    dr = oDsDocumentDetials.Tables["SOURCE_DATA"].NewRow();

                    dr["IDOC_ID"] = iDocID;
                    dr["IORDER_ID"] = iOrderID;
                    dr["IREV_NO"] = iIRevNo;
                    dr["SOURCE_FILE"] = sOriginalFileName;

                    if (oDsGenealogyDocs != null && oDsGenealogyDocs.Tables.Count > 0 && oDsGenealogyDocs.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] drDocInfo = oDsGenealogyDocs.Tables[0].Select("IDOC_ID=" + iDocID.ToString());
                        int iGenoKey = 0;
                        if (drDocInfo.Length != 0)
                        {
                            dr["DOC_NO"] = drDocInfo[0]["DOC_NO"].ToString();
                            dr["DOC_DESC"] = drDocInfo[0]["DOC_DESCRIPTION"].ToString();
                            int.TryParse(drDocInfo[0]["GENO_KEY"].ToString(), out iGenoKey);
                            dr["GENOKEY"] = iGenoKey;
                        }
                    }

                    dr["MODE"] = (int)Enumerators.GetXref.XREF;
                    // USER_REV_NO, IREV_ID and SHEET_SIZE are set to -1, DISABLE_FETCH to 0, and
                    // the fetch columns stay empty unless nbiFetch fills them.
                    dr["USER_REV_NO"] = -1;
                    dr["IREV_ID"] = -1;
                    dr["SHEET_SIZE"] = -1;
                    dr["DISABLE_FETCH"] = 0;

                    try
                    {
                        // Team details are copied only when a workflow run exists. Errors in this
                        // block are logged and do not stop the dataset from being built.
                        if (oDsWorkflowTeam != null && oDsWorkflowTeam.Tables.Count > 0 && oDsWorkflowTeam.Tables[0].Rows.Count > 0)
                        {
                            if (oDsWorkflowTeam.Tables[0].Columns.Contains("RUN_ID") && oDsWorkflowTeam.Tables[0].Rows[0]["RUN_ID"].ToString().Length > 0)
                            {
                                if (oDsWorkflowTeam.Tables[0].Columns.Contains("WF_TEAM_ID") && oDsWorkflowTeam.Tables[0].Rows[0]["WF_TEAM_ID"].ToString().Length > 0)
                                {
                                    int.TryParse(oDsWorkflowTeam.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWfTeamID);
                                    dr["WF_TEAM_ID"] = iWfTeamID;
                                }
                                if (oDsWorkflowTeam.Tables[0].Columns.Contains("WF_TEAM_NAME") && oDsWorkflowTeam.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString().Length > 0)
                                {
                                    dr["WF_TEAM_NAME"] = oDsWorkflowTeam.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
                                }
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        try
                        {
                            this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "MakeDocumentDetailsDataset", this.Name, "Document");
                        }
                        catch { }
                    }

                    oDsDocumentDetials.Tables["SOURCE_DATA"].Rows.Add(dr);
                    oDsDocumentDetials.AcceptChanges();

                    dr = null;
                    dr = oDsDocumentDetials.Tables["CREATION_DATA"].NewRow();
                    // CREATION_DATA names the current document and revision as the main document
                    // of the new references.
                    dr["MAIN_IDOC_ID"] = iDocID;
                    dr["MAIN_IREV_NO"] = iIRevNo;
                    dr["MODE"] = (int)Enumerators.GetXref.XREF;
                    oDsDocumentDetials.Tables["CREATION_DATA"].Rows.Add(dr);
                    oDsDocumentDetials.AcceptChanges();
                }

                return (int)NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception Ex)
            {
                sErr = Ex.Message;
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "MakeDocumentDetailsDataset", this.Name, "Document");
                }
                catch { }
                return (int)NucleusEnumerators.ReturnCode_Nucleus.Error;
            }
        }

        /// <summary>
        /// Passes the document details to ShowReferenceHandler, which fills oDsXrefs with a FILES
        /// table of references. It then marks the root row's WRENCH_STATUS as 1 and, if any
        /// non-root rows exist, creates the relations. A Fail result is returned as it is, an Error
        /// is thrown, and a failed CreateXRef_Relation only shows M_6201 while Success is still
        /// returned.
        /// </summary>
        private int SaveExternalLinks(DataSet oDsDocumentDetials, ref DataSet oDsXrefs, ref string sErr)
        {
            int iIDocID = -1;
            int iIRevNo = -1;
            int iOrderID = -1;
            string sOriginalFileName = String.Empty;
            string sTargetPath = string.Empty;
            string sFileExt = string.Empty;
            string sFileName = string.Empty;
            int iWTempResult = -1;
            DocumentTools oDoc = new DocumentTools(ref oTools);
            bool bApplyExistingStatus = false;
            DataRow[] drSelect = null;
            try
            {
                
                
                if (!(oDsGenealogyDocs != null && oDsGenealogyDocs.Tables.Count >= 1 && oDsGenealogyDocs.Tables[0].Columns.Contains("FILE_ID") && oDsGenealogyDocs.Tables[0].Columns.Contains("ORIGINAL_F_NAME")) || oDsGenealogyDocs.Tables[0].Rows.Count < 1)
                {
                    throw new Exception("Invalid dataset.");
                }

                int.TryParse(Convert.ToString(oDsGenealogyDocs.Tables[0].Rows[0]["IDOC_ID"]), out iIDocID);
                int.TryParse(Convert.ToString(oDsGenealogyDocs.Tables[0].Rows[0]["INT_REV_NO"]), out iIRevNo);
                int.TryParse(Convert.ToString(oDsGenealogyDocs.Tables[0].Rows[0]["ORDER_ID"]), out iOrderID);
                sOriginalFileName = Convert.ToString(oDsGenealogyDocs.Tables[0].Rows[0]["LOCAL_COPIED_PATH"]);
                sTargetPath = Path.GetFileName(sOriginalFileName);
                sFileExt = Path.GetExtension(sOriginalFileName);
                if (!sFileExt.Trim().Equals((string.Empty)))
                {
                    // Both the source table and the creation table need a row, or the method
                    // returns Success without doing anything.
                    if (oDsDocumentDetials != null && oDsDocumentDetials.Tables.Count > 0 && oDsDocumentDetials.Tables[0].Rows.Count > 0 && oDsDocumentDetials.Tables[1].Rows.Count > 0)
                    {


                        iWTempResult = oDoc.ShowReferenceHandler(oDsDocumentDetials, ref oDsXrefs, ref bApplyExistingStatus, true, true, ref sErr);

                        if (iWTempResult == (int)Nucleus_GateWay.ReturnValue.Fail)
                        {
                            return (int)Nucleus_GateWay.ReturnValue.Fail;
                        }
                        else if (iWTempResult == (int)Nucleus_GateWay.ReturnValue.Error)
                        {
                            throw new Exception(sErr);
                        }
                        else
                        {
                            if (oDsXrefs != null && oDsXrefs.Tables.Count > 0 && oDsXrefs.Tables["FILES"].Rows.Count > 0 && oDsDocumentDetials != null && oDsDocumentDetials.Tables.Count > 0 && oDsDocumentDetials.Tables["SOURCE_DATA"].Rows.Count > 0)
                            {
                                //make WRENCH Statu to 1 if the root node
                                drSelect = oDsXrefs.Tables["FILES"].Select("IS_ROOT=1");
                                // Only the first row with IS_ROOT=1 is changed, and its change is
                                // accepted straight away.
                                if (drSelect.Length != 0)
                                {
                                    drSelect[0]["WRENCH_STATUS"] = 1;
                                    drSelect[0].AcceptChanges();
                                }
                                oDsXrefs.Tables["FILES"].AcceptChanges();

                                drSelect = oDsXrefs.Tables["FILES"].Select("IS_ROOT =0");
                                // Relations are created only when there is at least one non-root
                                // reference.
                                if (drSelect.Length != 0)
                                {
                                    iWTempResult = oDoc.CreateXRef_Relation(ref oDsDocumentDetials, ref oDsXrefs, bApplyExistingStatus, ref sErr);
                                    if (iWTempResult != (int)Nucleus_GateWay.ReturnValue.Success)
                                    {
                                        MessageBox.Show(MsgManager.GetMessage("M_6201"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                }
                            }

                        }
                    }
                }
                return (int)NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception Ex)
            {
                sErr = Ex.Message;
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "SaveExternalLinks", this.Name, "Document");
                }
                catch { }

                return (int)NucleusEnumerators.ReturnCode_Nucleus.Error;
            }

        }

        /// <summary>
        /// Finds candidate genealogy keys in two result sets: the login user's XREF_GENO_KEY and
        /// the rows in DOC_LINK_DEFAULTS. If neither has a row, the current document's own GENO_KEY
        /// from HandleLoad's header row is looked up instead. Errors are swallowed, and whatever ds
        /// holds at that point is returned.
        /// </summary>
        private DataSet GetDefaultGenealogy()
        {
            DataSet ds = new DataSet();
            string[] sReadquery = new string[2];
            string sErr = string.Empty;
            int iReturn = -1;
            // Single quotes in the login name are doubled so the name stays inside the N''
            // literal. For example, O'Neil becomes O''Neil.
            sReadquery[0] = "*,SELECT UM.XREF_GENO_KEY as GENO_KEY, GEN.GENEALOGY_STRING AS GENO_NAME FROM USER_MSTR AS UM INNER JOIN GENEALOGY AS GEN ON UM.XREF_GENO_KEY = GEN.GENO_KEY WHERE UM.LOGIN_NAME =  N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";
            sReadquery[1] = "*,SELECT DLD.GENO_KEY, GEN.GENEALOGY_STRING as GENO_NAME FROM DOC_LINK_DEFAULTS AS DLD INNER JOIN GENEALOGY AS GEN ON DLD.GENO_KEY = GEN.GENO_KEY";
            
            try
            {
                
                
                    iReturn = oTools.GetData(this.oTools.Native, sReadquery, ref ds, ref  sErr);

                    if (iReturn == (int)Nucleus_GateWay.ReturnValue.Success)
                    {
                        // && binds tighter than ||, so the fallback runs when ds is null, has no
                        // tables, or both tables are empty.
                        if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1 && ds.Tables[1].Rows.Count < 1)
                        {
                            string sKey=Convert.ToString(oDsGenealogyDocs.Tables[0].Rows[0]["GENO_KEY"]);
                            sReadquery[0] = "*,SELECT GENO_KEY, GENEALOGY_STRING as GENO_NAME FROM GENEALOGY WHERE GENO_KEY =  N'" + sKey.Replace("'", "''") + "'";
                            
                            iReturn = oTools.GetData(this.oTools.Native, sReadquery, ref ds, ref  sErr);
                        }
                    }

            }
            catch
            {
            }
            return ds;
        }

        /// <summary>
        /// Checks out the selection. A single latest-revision row goes through Check_In_Out; a
        /// single older revision does nothing. Several rows open frmMultipleCheckOut, but one
        /// dependent row anywhere stops the whole action first. The tree is rebuilt afterwards
        /// unless an exception ends the action.
        /// </summary>
        private void CheckOutXref()
        {
            // The status text and wait cursor are set before the try block and reset in finally.
            this.oTools.Msg("Initialising...");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            int iDocID = -1;
            int iRevNo = -1;
            bool bIsLatestRevision = false;
            string sErr = string.Empty;
            DataSet oDsReturnFileData = new DataSet();

            try
            {

                if (this.xtlRefDocs.Selection.Count == 1)
                {
                    this.ValidateSelection(ref iDocID, ref iRevNo);

                    if (Convert.ToInt32(this.xtlRefDocs.Selection[0]["IS_DEPENDENT"]) == 1)    // if dependent file, no need to download. 
                        throw new Exception("The selected document is a dependent file. This file cannot be checked out independently.");

                    DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                    Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);

                    if (oDocTools.IsLatest(iDocID, iRevNo, ref bIsLatestRevision, ref sErr) < 1)
                        throw new Exception(sErr);

                    if (bIsLatestRevision)
                    {


                        if (oDocumentTools.Check_In_Out(iDocID, ref oDsReturnFileData, ref sErr) < 1)
                            throw new Exception(sErr);
                    }
                }
                // Every selected row is checked for dependence before the dialog opens, so the
                // dialog always receives only independent ids.
                if (this.xtlRefDocs.Selection.Count > 1)
                {
                    List<int> iDocIDList = new List<int>();
                    foreach (TreeListNode node in this.xtlRefDocs.Selection)
                    {
                        if (Convert.ToInt32(node["IS_DEPENDENT"]) == 1)    // if dependent file, no need to download. 
                            throw new Exception("The document " + node["DOC_NO"].ToString() +
                                " is a dependent file." +
                                "This file cannot be checked out independently.");
                        iDocIDList.Add(Convert.ToInt32(node["IDOC_ID"].ToString()));
                    }
                    if (iDocIDList.Count > 0)
                    {
                        frmMultipleCheckOut oMultipleCheckout = new frmMultipleCheckOut(ref oTools, ref iDocIDList);
                        oMultipleCheckout.StartPosition = FormStartPosition.CenterScreen;
                        oMultipleCheckout.ShowDialog();
                    }
                }

                this.xtlRefDocs.ClearNodes();
                HandleLoad();
            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                this.oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

        }

        /// <summary>
        /// Mirrors CheckOutXref for check-in. It calls the same Check_In_Out for a single
        /// latest-revision row and opens frmMultipleCheckIn for several rows, then rebuilds the
        /// tree.
        /// </summary>
        private void CheckInXref()
        {
            this.oTools.Msg("Initialising...");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            int iDocID = -1;
            int iRevNo = -1;
            bool bIsLatestRevision = false;
            string sErr = string.Empty;
            DataSet oDsReturnFileData = new DataSet();

            try
            {

                if (this.xtlRefDocs.Selection.Count == 1)
                {

                    this.ValidateSelection(ref iDocID, ref iRevNo);

                    if (Convert.ToInt32(this.xtlRefDocs.Selection[0]["IS_DEPENDENT"]) == 1)    // if dependent file, no need to download. 
                        throw new Exception("The selected document is a dependent file. This file cannot be checked In independently.");

                    DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                    Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);

                    if (oDocTools.IsLatest(iDocID, iRevNo, ref bIsLatestRevision, ref sErr) < 1)
                        throw new Exception(sErr);

                    if (bIsLatestRevision)
                    {
                        if (oDocumentTools.Check_In_Out(iDocID, ref oDsReturnFileData, ref sErr) < 1)
                            throw new Exception(sErr);

                    }
                }

                if (this.xtlRefDocs.Selection.Count > 1)
                {
                    List<int> iDocIDList = new List<int>();
                    foreach (TreeListNode node in this.xtlRefDocs.Selection)
                    {
                        if (Convert.ToInt32(node["IS_DEPENDENT"]) == 1)    // if dependent file, no need to download. 
                            throw new Exception("The document " + node["DOC_NO"].ToString() +
                                " is a dependent file." +
                                "This file cannot be checked In independently.");
                        iDocIDList.Add(Convert.ToInt32(node["IDOC_ID"].ToString()));
                    }
                    if (iDocIDList.Count > 0)
                    {
                        frmMultipleCheckIn oMultipleCheckin = new frmMultipleCheckIn(ref oTools, ref iDocIDList);
                        oMultipleCheckin.StartPosition = FormStartPosition.CenterScreen;
                        oMultipleCheckin.ShowDialog();
                    }
                }
                this.xtlRefDocs.ClearNodes();
                HandleLoad();
            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                this.oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Replaces the selection. A single latest-revision row goes through Replace_Doc. Several
        /// rows have their DOC_INFO and FILE_INDEX data read in one query and passed with the ids
        /// to frmMultipleReplace. The tree is rebuilt afterwards.
        /// </summary>
        private void ReplaceXref()
        {
            this.oTools.Msg("Initialising...");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            int iDocID = -1;
            int iRevNo = -1;
            int iReturn = -1;
            bool bIsLatestRevision = false;
            string sErr = string.Empty;
            DataSet oDsReturnFileData = new DataSet();

            try
            {

                if (this.xtlRefDocs.Selection.Count == 1)
                {
                    this.ValidateSelection(ref iDocID, ref iRevNo);

                    if (Convert.ToInt32(this.xtlRefDocs.Selection[0]["IS_DEPENDENT"]) == 1)    // if dependent file, no need to download. 
                        throw new Exception("Failed to Replace document, selected document is a dependent document.");

                    DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                    Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);

                    if (oDocTools.IsLatest(iDocID, iRevNo, ref bIsLatestRevision, ref sErr) < 1)
                        throw new Exception(sErr);

                    if (bIsLatestRevision)
                    {

                    
                            if (oDocumentTools.Replace_Doc(iDocID, ref oDsReturnFileData, ref sErr) < 1)
                                throw new Exception(sErr);

                    }
                   
                }

                if (this.xtlRefDocs.Selection.Count > 1)
                {
                    List<int> IDOC_ID_LIST = new List<int>();
                    DataSet dsBulkReplace = new DataSet();
                    DataTable dtBulk = new DataTable();
                    string sTempList = string.Empty;
                    string[] Squery = new string[1];
                    string sErr_txt = string.Empty;
                    foreach (TreeListNode node in this.xtlRefDocs.Selection)
                    {
                        if (Convert.ToInt32(node["IS_DEPENDENT"]) == 1)    // if dependent file, no need to download. 
                            throw new Exception("The document " + node["DOC_NO"].ToString() +
                                " is a dependent file." +
                                "This file cannot be Replace independently.");
                        IDOC_ID_LIST.Add(Convert.ToInt32(node["IDOC_ID"].ToString()));
                        // Builds the comma-separated id list for the IN clause. For example, ids
                        // 12, 15 and 20 give "12,15,20".
                        if (sTempList == string.Empty)
                            sTempList = node["IDOC_ID"].ToString();
                        else
                            sTempList = sTempList + "," + node["IDOC_ID"].ToString();

                    }
                    if (IDOC_ID_LIST.Count > 0)
                    {
                        Squery[0] = "*,SELECT IDOC_ID, INT_REV_NO, DOC_NO, REV_NO_VALUE, VERSION_NO, DOC_DESCRIPTION, ORIGINAL_F_NAME,  FILE_TYPE, ORDER_ID,  RELEASED_BY, RELEASED_ON, LAST_EDITED_BY, LAST_EDITED_ON,  FI.FILE_ID, SOURCE_LOCATION, REV_SERIES_ID, GENO_KEY, USER_REV_NO_VALUE, USER_REV_NO_INDEX, USER_REV_NO_STATUS, USER_REV_SERIES_ID, REV_NO_INDEX, DOC_STATUS, DOC_TYPE,  UPPER(CASE ISNULL(FI.COUT_BY,'') WHEN '' THEN (CASE ISNULL(FI.FILE_TYPE,'') WHEN ''  THEN '.UNKNOWN' ELSE FI.FILE_TYPE END) ELSE '.CHECKOUTICON' END) AS FILE_ICONS ,FILE_COMPOSITION  FROM DOC_INFO INNER JOIN FILE_INDEX FI  ON FI.FILE_ID = DOC_INFO.FILE_ID  WHERE IDOC_ID IN (" + sTempList + ")";
                        iReturn = oTools.GetData(this.oTools.Native, Squery, ref dsBulkReplace, ref sErr_txt);
                        // Any result other than 1 aborts before the replace dialog opens.
                        if (iReturn != 1)
                            throw new Exception(sErr_txt);
                        frmMultipleReplace oMultipleReplace = new frmMultipleReplace(ref oTools, ref IDOC_ID_LIST, ref dsBulkReplace);
                        oMultipleReplace.ObjectType = Enumerators.BulkReplace.FromAddDocuments;
                        oMultipleReplace.ShowDialog();
                    }
                }
                this.xtlRefDocs.ClearNodes();
                HandleLoad();
            }
            catch (Exception Ex)
            {
                // Exceptions with empty or blank messages are only logged, not shown.
                if (!Ex.Message.Trim().Equals(string.Empty))
                    System.Windows.Forms.MessageBox.Show(Ex.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                this.oTools.Msg();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }


        #endregion
        #region Dispose
        /// <summary>
        /// Disposes the designer's component container, which holds the image list, context menu
        /// and tooltip, before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExternalLinkList));
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtSheetNo = new System.Windows.Forms.TextBox();
            this.txtRevisionNo = new System.Windows.Forms.TextBox();
            this.txtDocDesc = new System.Windows.Forms.TextBox();
            this.lblRevNo = new System.Windows.Forms.Label();
            this.lblSheetNo = new System.Windows.Forms.Label();
            this.txtCD = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtDocNo = new System.Windows.Forms.TextBox();
            this.lblDocumentNumber = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.navBarOptions = new DevExpress.XtraNavBar.NavBarControl();
            this.nvBrOptions = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarProperties = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarCopyOut = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarView = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiOpenWith = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarCheckOut = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarCheckIn = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarReplace = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiAddFromWindows = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiAddFromWrench = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiFetch = new DevExpress.XtraNavBar.NavBarItem();
            this.xtlRefDocs = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn9 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn8 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn7 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.gcIcon = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ricboIcon = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imlFileIcons = new System.Windows.Forms.ImageList(this.components);
            this.tcDependent = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiDependent = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.cmuExternalLinks = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOpenWith = new System.Windows.Forms.ToolStripMenuItem();
            this.checkOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.ttExternalLinks = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBarOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlRefDocs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDependent)).BeginInit();
            this.cmuExternalLinks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtSheetNo);
            this.groupBox1.Controls.Add(this.txtRevisionNo);
            this.groupBox1.Controls.Add(this.txtDocDesc);
            this.groupBox1.Controls.Add(this.lblRevNo);
            this.groupBox1.Controls.Add(this.lblSheetNo);
            this.groupBox1.Controls.Add(this.txtCD);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtDocNo);
            this.groupBox1.Controls.Add(this.lblDocumentNumber);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // txtSheetNo
            // 
            resources.ApplyResources(this.txtSheetNo, "txtSheetNo");
            this.txtSheetNo.Name = "txtSheetNo";
            this.txtSheetNo.ReadOnly = true;
            this.txtSheetNo.TabStop = false;
            // 
            // txtRevisionNo
            // 
            resources.ApplyResources(this.txtRevisionNo, "txtRevisionNo");
            this.txtRevisionNo.Name = "txtRevisionNo";
            this.txtRevisionNo.ReadOnly = true;
            this.txtRevisionNo.TabStop = false;
            // 
            // txtDocDesc
            // 
            resources.ApplyResources(this.txtDocDesc, "txtDocDesc");
            this.txtDocDesc.Name = "txtDocDesc";
            this.txtDocDesc.ReadOnly = true;
            this.txtDocDesc.TabStop = false;
            // 
            // lblRevNo
            // 
            this.lblRevNo.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.lblRevNo, "lblRevNo");
            this.lblRevNo.Name = "lblRevNo";
            // 
            // lblSheetNo
            // 
            this.lblSheetNo.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.lblSheetNo, "lblSheetNo");
            this.lblSheetNo.Name = "lblSheetNo";
            // 
            // txtCD
            // 
            resources.ApplyResources(this.txtCD, "txtCD");
            this.txtCD.Name = "txtCD";
            this.txtCD.ReadOnly = true;
            this.txtCD.TabStop = false;
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtDocNo
            // 
            resources.ApplyResources(this.txtDocNo, "txtDocNo");
            this.txtDocNo.Name = "txtDocNo";
            this.txtDocNo.ReadOnly = true;
            this.txtDocNo.TabStop = false;
            // 
            // lblDocumentNumber
            // 
            this.lblDocumentNumber.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.lblDocumentNumber, "lblDocumentNumber");
            this.lblDocumentNumber.Name = "lblDocumentNumber";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnAdd, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnClose, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Name = "label4";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Controls.Add(this.panel4);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.navBarOptions);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.xtlRefDocs);
            // 
            // navBarOptions
            // 
            this.navBarOptions.ActiveGroup = this.nvBrOptions;
            this.navBarOptions.ContentButtonHint = null;
            resources.ApplyResources(this.navBarOptions, "navBarOptions");
            this.navBarOptions.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.nvBrOptions});
            this.navBarOptions.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.navBarProperties,
            this.navBarCopyOut,
            this.navBarView,
            this.navBarCheckOut,
            this.navBarCheckIn,
            this.navBarReplace,
            this.nbiOpenWith,
            this.nbiAddFromWindows,
            this.nbiAddFromWrench,
            this.nbiFetch});
            this.navBarOptions.Name = "navBarOptions";
            this.navBarOptions.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            this.navBarOptions.View = new DevExpress.XtraNavBar.ViewInfo.XPExplorerBarViewInfoRegistrator();
            // 
            // nvBrOptions
            // 
            resources.ApplyResources(this.nvBrOptions, "nvBrOptions");
            this.nvBrOptions.Expanded = true;
            this.nvBrOptions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsList;
            this.nvBrOptions.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarProperties),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarCopyOut),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarView),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiOpenWith),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarCheckOut),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarCheckIn),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarReplace),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddFromWindows),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddFromWrench),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiFetch)});
            this.nvBrOptions.Name = "nvBrOptions";
            // 
            // navBarProperties
            // 
            resources.ApplyResources(this.navBarProperties, "navBarProperties");
            this.navBarProperties.Name = "navBarProperties";
            this.navBarProperties.SmallImage = global::Document.Properties.Resources.cmnuShowDetails2_Image;
            this.navBarProperties.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarProperties_LinkClicked);
            // 
            // navBarCopyOut
            // 
            resources.ApplyResources(this.navBarCopyOut, "navBarCopyOut");
            this.navBarCopyOut.Name = "navBarCopyOut";
            this.navBarCopyOut.SmallImage = global::Document.Properties.Resources.navBarItemCopy_SmallImage;
            this.navBarCopyOut.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarCopyOut_LinkClicked);
            // 
            // navBarView
            // 
            resources.ApplyResources(this.navBarView, "navBarView");
            this.navBarView.Name = "navBarView";
            this.navBarView.SmallImage = global::Document.Properties.Resources.Search01;
            this.navBarView.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarView_LinkClicked);
            // 
            // nbiOpenWith
            // 
            resources.ApplyResources(this.nbiOpenWith, "nbiOpenWith");
            this.nbiOpenWith.Name = "nbiOpenWith";
            this.nbiOpenWith.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiOpenWith_LinkClicked);
            // 
            // navBarCheckOut
            // 
            resources.ApplyResources(this.navBarCheckOut, "navBarCheckOut");
            this.navBarCheckOut.Name = "navBarCheckOut";
            this.navBarCheckOut.SmallImage = global::Document.Properties.Resources.cmnuCheckOut2_Image;
            this.navBarCheckOut.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarCheckOut_LinkClicked);
            // 
            // navBarCheckIn
            // 
            resources.ApplyResources(this.navBarCheckIn, "navBarCheckIn");
            this.navBarCheckIn.Name = "navBarCheckIn";
            this.navBarCheckIn.SmallImage = global::Document.Properties.Resources.cmnucheckIn2_Image;
            this.navBarCheckIn.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarCheckIn_LinkClicked);
            // 
            // navBarReplace
            // 
            resources.ApplyResources(this.navBarReplace, "navBarReplace");
            this.navBarReplace.Name = "navBarReplace";
            this.navBarReplace.SmallImage = global::Document.Properties.Resources.Replace;
            this.navBarReplace.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarReplace_LinkClicked);
            // 
            // nbiAddFromWindows
            // 
            resources.ApplyResources(this.nbiAddFromWindows, "nbiAddFromWindows");
            this.nbiAddFromWindows.Name = "nbiAddFromWindows";
            this.nbiAddFromWindows.SmallImage = global::Document.Properties.Resources.add_exisitng16x16;
            this.nbiAddFromWindows.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAddFromWindows_LinkClicked);
            // 
            // nbiAddFromWrench
            // 
            resources.ApplyResources(this.nbiAddFromWrench, "nbiAddFromWrench");
            this.nbiAddFromWrench.Name = "nbiAddFromWrench";
            this.nbiAddFromWrench.SmallImage = global::Document.Properties.Resources.add_existing16x16;
            this.nbiAddFromWrench.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAddFromWrench_LinkClicked);
            // 
            // nbiFetch
            // 
            resources.ApplyResources(this.nbiFetch, "nbiFetch");
            this.nbiFetch.Name = "nbiFetch";
            this.nbiFetch.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiFetch_LinkClicked);
            // 
            // xtlRefDocs
            // 
            this.xtlRefDocs.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn9,
            this.treeListColumn8,
            this.treeListColumn1,
            this.treeListColumn2,
            this.treeListColumn3,
            this.treeListColumn5,
            this.treeListColumn6,
            this.treeListColumn7,
            this.gcIcon,
            this.tcDependent});
            this.xtlRefDocs.ContextMenuStrip = this.cmuExternalLinks;
            resources.ApplyResources(this.xtlRefDocs, "xtlRefDocs");
            this.xtlRefDocs.Name = "xtlRefDocs";
            this.xtlRefDocs.OptionsBehavior.ExpandNodesOnIncrementalSearch = true;
            this.xtlRefDocs.OptionsMenu.EnableColumnMenu = false;
            this.xtlRefDocs.OptionsMenu.EnableFooterMenu = false;
            this.xtlRefDocs.OptionsPrint.AutoWidth = false;
            this.xtlRefDocs.OptionsSelection.MultiSelect = true;
            this.xtlRefDocs.OptionsView.AutoWidth = false;
            this.xtlRefDocs.OptionsView.ShowFocusedFrame = false;
            this.xtlRefDocs.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ricboIcon,
            this.repositoryItemCheckEdit1,
            this.rpiDependent});
            this.ttExternalLinks.SetToolTip(this.xtlRefDocs, resources.GetString("xtlRefDocs.ToolTip"));
            this.xtlRefDocs.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.xtlRefDocs_AfterExpand);
            this.xtlRefDocs.SelectionChanged += new System.EventHandler(this.xtlRefDocs_SelectionChanged);
            // 
            // treeListColumn9
            // 
            resources.ApplyResources(this.treeListColumn9, "treeListColumn9");
            this.treeListColumn9.FieldName = "IDOC_ID";
            this.treeListColumn9.Name = "treeListColumn9";
            this.treeListColumn9.OptionsColumn.AllowEdit = false;
            this.treeListColumn9.OptionsColumn.AllowFocus = false;
            this.treeListColumn9.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn9.OptionsColumn.ReadOnly = true;
            this.treeListColumn9.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn8
            // 
            resources.ApplyResources(this.treeListColumn8, "treeListColumn8");
            this.treeListColumn8.FieldName = "REVISION_NO";
            this.treeListColumn8.Name = "treeListColumn8";
            this.treeListColumn8.OptionsColumn.AllowEdit = false;
            this.treeListColumn8.OptionsColumn.AllowFocus = false;
            this.treeListColumn8.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn8.OptionsColumn.ReadOnly = true;
            this.treeListColumn8.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.FieldName = "DOC_NO";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            this.treeListColumn1.OptionsColumn.AllowFocus = false;
            this.treeListColumn1.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn1.OptionsColumn.ReadOnly = true;
            this.treeListColumn1.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn2
            // 
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.FieldName = "REV_NO_VALUE";
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.OptionsColumn.AllowEdit = false;
            this.treeListColumn2.OptionsColumn.AllowFocus = false;
            this.treeListColumn2.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn2.OptionsColumn.ReadOnly = true;
            this.treeListColumn2.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn3
            // 
            resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
            this.treeListColumn3.FieldName = "SHEET_NO";
            this.treeListColumn3.Name = "treeListColumn3";
            this.treeListColumn3.OptionsColumn.AllowEdit = false;
            this.treeListColumn3.OptionsColumn.AllowFocus = false;
            this.treeListColumn3.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn3.OptionsColumn.ReadOnly = true;
            this.treeListColumn3.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn5
            // 
            resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
            this.treeListColumn5.FieldName = "GENEALOGY_STRING";
            this.treeListColumn5.Name = "treeListColumn5";
            this.treeListColumn5.OptionsColumn.AllowEdit = false;
            this.treeListColumn5.OptionsColumn.AllowFocus = false;
            this.treeListColumn5.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn5.OptionsColumn.ReadOnly = true;
            this.treeListColumn5.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn6
            // 
            resources.ApplyResources(this.treeListColumn6, "treeListColumn6");
            this.treeListColumn6.FieldName = "DOC_DESCRIPTION";
            this.treeListColumn6.Name = "treeListColumn6";
            this.treeListColumn6.OptionsColumn.AllowEdit = false;
            this.treeListColumn6.OptionsColumn.AllowFocus = false;
            this.treeListColumn6.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn6.OptionsColumn.ReadOnly = true;
            this.treeListColumn6.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn7
            // 
            resources.ApplyResources(this.treeListColumn7, "treeListColumn7");
            this.treeListColumn7.FieldName = "DOC_STATUS_DESC";
            this.treeListColumn7.Name = "treeListColumn7";
            this.treeListColumn7.OptionsColumn.AllowEdit = false;
            this.treeListColumn7.OptionsColumn.AllowFocus = false;
            this.treeListColumn7.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn7.OptionsColumn.ReadOnly = true;
            this.treeListColumn7.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcIcon
            // 
            resources.ApplyResources(this.gcIcon, "gcIcon");
            this.gcIcon.ColumnEdit = this.ricboIcon;
            this.gcIcon.FieldName = "FILE_ICONS";
            this.gcIcon.Name = "gcIcon";
            this.gcIcon.OptionsColumn.AllowEdit = false;
            this.gcIcon.OptionsColumn.AllowFocus = false;
            this.gcIcon.OptionsColumn.AllowMove = false;
            this.gcIcon.OptionsColumn.AllowSort = false;
            // 
            // ricboIcon
            // 
            resources.ApplyResources(this.ricboIcon, "ricboIcon");
            this.ricboIcon.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricboIcon.Buttons"))))});
            this.ricboIcon.Name = "ricboIcon";
            this.ricboIcon.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.ricboIcon.SmallImages = this.imlFileIcons;
            // 
            // imlFileIcons
            // 
            this.imlFileIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imlFileIcons, "imlFileIcons");
            this.imlFileIcons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tcDependent
            // 
            resources.ApplyResources(this.tcDependent, "tcDependent");
            this.tcDependent.ColumnEdit = this.rpiDependent;
            this.tcDependent.FieldName = "IS_DEPENDENT";
            this.tcDependent.Name = "tcDependent";
            // 
            // rpiDependent
            // 
            resources.ApplyResources(this.rpiDependent, "rpiDependent");
            this.rpiDependent.Name = "rpiDependent";
            this.rpiDependent.ValueChecked = 1;
            this.rpiDependent.ValueUnchecked = 0;
            this.rpiDependent.CheckStateChanged += new System.EventHandler(this.rpiDependent_CheckStateChanged);
            // 
            // cmuExternalLinks
            // 
            this.cmuExternalLinks.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.propertiesToolStripMenuItem,
            this.toolStripSeparator1,
            this.copyToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.tsmOpenWith,
            this.checkOutToolStripMenuItem,
            this.checkInToolStripMenuItem,
            this.replaceToolStripMenuItem});
            this.cmuExternalLinks.Name = "cmuExternalLinks";
            resources.ApplyResources(this.cmuExternalLinks, "cmuExternalLinks");
            this.cmuExternalLinks.Opening += new System.ComponentModel.CancelEventHandler(this.cmuExternalLinks_Opening);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            resources.ApplyResources(this.propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            this.viewToolStripMenuItem.Click += new System.EventHandler(this.viewToolStripMenuItem_Click);
            // 
            // tsmOpenWith
            // 
            this.tsmOpenWith.Name = "tsmOpenWith";
            resources.ApplyResources(this.tsmOpenWith, "tsmOpenWith");
            this.tsmOpenWith.Click += new System.EventHandler(this.tsmOpenWith_Click);
            // 
            // checkOutToolStripMenuItem
            // 
            this.checkOutToolStripMenuItem.Image = global::Document.Properties.Resources.cmnuCheckOut2_Image;
            this.checkOutToolStripMenuItem.Name = "checkOutToolStripMenuItem";
            resources.ApplyResources(this.checkOutToolStripMenuItem, "checkOutToolStripMenuItem");
            this.checkOutToolStripMenuItem.Click += new System.EventHandler(this.checkOutToolStripMenuItem_Click);
            // 
            // checkInToolStripMenuItem
            // 
            this.checkInToolStripMenuItem.Image = global::Document.Properties.Resources.cmnucheckIn2_Image;
            this.checkInToolStripMenuItem.Name = "checkInToolStripMenuItem";
            resources.ApplyResources(this.checkInToolStripMenuItem, "checkInToolStripMenuItem");
            this.checkInToolStripMenuItem.Click += new System.EventHandler(this.checkInToolStripMenuItem_Click);
            // 
            // replaceToolStripMenuItem
            // 
            this.replaceToolStripMenuItem.Image = global::Document.Properties.Resources.Replace;
            this.replaceToolStripMenuItem.Name = "replaceToolStripMenuItem";
            resources.ApplyResources(this.replaceToolStripMenuItem, "replaceToolStripMenuItem");
            this.replaceToolStripMenuItem.Click += new System.EventHandler(this.replaceToolStripMenuItem_Click);
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label2);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // frmExternalLinkList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExternalLinkList";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmExternalLinkList_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navBarOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlRefDocs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDependent)).EndInit();
            this.cmuExternalLinks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
