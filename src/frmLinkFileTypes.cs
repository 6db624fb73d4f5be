/*
 * Lists the document link file types held in DOC_LINK_TYPES in a read-only tree and lets the user
 * add, edit or delete them, either for the whole system or for one project order. On load,
 * ShowList queries the rows into a DataSet and binds its first table to the tree, and
 * HandleButtons then sets which toolbar actions are usable from the mode and the current
 * selection. Add and Edit pass a permission check and open frmLinkFileTypesDetails through
 * ShowDetails; Delete passes its own check and runs RemoveLinkType, which deletes the row on the
 * server and drops the node. CalledFromProject and OrderId must be set before the form loads,
 * because both the query and the button state depend on them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms; using Shared;

namespace Document
{
    /// <summary>
    /// Each handler shows an error in a message box and then passes it to oTools.ErrorLog, whose
    /// own failure is swallowed, so logging cannot raise a second error.
    /// </summary>
    public class frmLinkFileTypes : System.Windows.Forms.Form
    {
        #region Enumetator
        /// <summary>
        /// Tells frmLinkFileTypesDetails whether it is creating a new link type or editing an
        /// existing one; deletion does not use the detail form and runs in RemoveLinkType.
        /// </summary>
        public enum OperationMode { Add, Remove, Properties }
        /// <summary>
        /// AutoCAD's value of 0 matches the first branch of the ASSOCIATED_APPLICATION CASE in
        /// ShowList, which maps 0 to 'Autocad'.
        /// </summary>
        public enum AssociatedApplication { AutoCAD = 0 }
        #endregion

        #region Variables

        /// <summary>
        /// Caller's shared helper, used for queries, statements, status messages, help, the login
        /// name and error logging.
        /// </summary>
        Shared.Tools oTools;
        /// <summary>
        /// Created on the first Add, Edit or Delete click and reused for every later permission
        /// check.
        /// </summary>
        private WSecurity.CSecurity oCsecurity = null;
        /// <summary>
        /// Reset to false before each check, so a check that throws leaves it false.
        /// </summary>
        private bool bSecurity = false;

        /// <summary>
        /// Filled by ShowList; its first table feeds the tree and is also handed to the detail
        /// form.
        /// </summary>
        private System.Data.DataSet oDsLinkFileTypes = new System.Data.DataSet();
        /// <summary>
        /// -1 means no order; ShowList and HandleButtons treat only values above zero as an order.
        /// </summary>
        private int iOrderId = -1;

        private bool bCalledFromProject = false;
        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnAdd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton btnClose;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        /// <summary>
        /// Read-only tree whose first selected node supplies LINK_TYPE_ID, and for deletion
        /// EXTENSION, to ShowDetails and RemoveLinkType.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList xtlLinks;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAllowLinking;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcExtension;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFileType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLinkTypeID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAssoicatedApplication;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Shows ALLOW_LINKING as a check box that is checked for 1 and clear for 0;
        /// rpiXrefMandatory and rpichkProcessAutomatically do the same for their columns.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkAllow;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcXrefMandatory;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiXrefMandatory;
        private ToolStripButton tsbHelp;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFileMode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcProcessAutomatically;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpichkProcessAutomatically;

        /// <summary>
        /// Set before the form loads; with OrderId it chooses the query in ShowList and which
        /// buttons HandleButtons enables.
        /// </summary>
        public bool CalledFromProject
        {
            get
            {
                return bCalledFromProject;
            }
            set
            {
                bCalledFromProject = value;
            }
        }
        /// <summary>
        /// A value above zero, with CalledFromProject true, lists settings for that order and
        /// disables Add and Delete.
        /// </summary>
        public int OrderId
        {
            get
            {
                return iOrderId;
            }
            set
            {
                iOrderId = value;
            }
        }
        /// <summary>
        /// This variable is required by the Windows Form Designer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the controls and keeps the caller's Tools instance for all later database,
        /// message and logging calls.
        /// </summary>
        public frmLinkFileTypes(string sView, ref  Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
            if (sView == "Classic") btnClose.Visible = true;
            else btnClose.Visible = true;
        }
        public frmLinkFileTypes(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        /// <summary>
        /// Runs on every activation: outside project mode it moves the form back to the screen's
        /// top-left corner; in project mode it only sets StartPosition to centre. Any error here is
        /// ignored.
        /// </summary>
        private void frmLinkFileTypes_Activated(object sender, System.EventArgs e)
        {
            try
            {
                if (!CalledFromProject)
                {
                    this.Top = 0;
                    this.Left = 0;
                }
                else
                {
                    this.StartPosition = FormStartPosition.CenterScreen;
                }
            }
            catch
            {
            }
        }
        private void frmLinkFileTypes_Load(object sender, System.EventArgs e)
        {
            try
            {

                // ShowList must run first, since HandleButtons reads the node count and selection
                // that exist only after the tree is bound.
                this.ShowList();
                this.HandleButtons();

                Shared.CWEIManager oWEi = null;
                object oParForm = null;
                oWEi = new Shared.CWEIManager(ref oTools);
                oParForm = this;
                string sAuditTr = string.Empty;
                // Passes the module name, this form's name and the form itself to CWEIManager; an
                // exception from it is shown and logged by the catch below.
                if (!((oWEi.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oParForm, ref sAuditTr) == 1)))
                {
                }
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "frmLinkFileTypes_Load", this.Name, "Document");
                }
                catch { }
            }
        }

        #region Events
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            string sMessage = string.Empty;
            try
            {
                if (this.oCsecurity == null) this.oCsecurity = new WSecurity.CSecurity(ref oTools);
                this.bSecurity = false;
                this.bSecurity = this.oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, (int)Enumerators.DocumentControlObjects.LinkFileTypes, this.oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Add, ref sMessage);
                // Stops only when access is denied and a message came back; a denial with an empty
                // message still goes on to open the detail form.
                if (!bSecurity && sMessage != System.String.Empty)
                {

                    MessageBox.Show(sMessage, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;

                }

                // Add needs no selection, so ShowDetails skips reading the selected node.
                this.ShowDetails(OperationMode.Add);
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "btnAdd_Click", this.Name, "Document");
                }
                catch { }
            }
        }
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            string sMessage = string.Empty;
            try
            {
                if (this.oCsecurity == null) this.oCsecurity = new WSecurity.CSecurity(ref oTools);
                this.bSecurity = false;
                this.bSecurity = this.oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, (int)Enumerators.DocumentControlObjects.LinkFileTypes, this.oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Remove, ref sMessage);
                // Same rule as for Add, checked against Remove access.
                if (!bSecurity && sMessage != System.String.Empty)
                {

                    MessageBox.Show(sMessage, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;

                }

                // RemoveLinkType asks for confirmation itself, so no prompt is needed here.
                this.RemoveLinkType();
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "btnDelete_Click", this.Name, "Document");
                }
                catch { }
            }
        }
        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            string sMessage = string.Empty;
            try
            {
                if (this.oCsecurity == null) this.oCsecurity = new WSecurity.CSecurity(ref oTools);
                this.bSecurity = false;
                this.bSecurity = this.oCsecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, (int)Enumerators.DocumentControlObjects.LinkFileTypes, this.oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Modify, ref sMessage);
                // Same rule as for Add, checked against Modify access.
                if (!bSecurity && sMessage != System.String.Empty)
                {

                    MessageBox.Show(sMessage, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;

                }

                // Properties mode makes ShowDetails read the selected node's LINK_TYPE_ID before
                // opening the dialog.
                this.ShowDetails(OperationMode.Properties);
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "btnEdit_click", this.Name, "Document");
                }
                catch { }
            }
        }
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exp)
            {

                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "btnClose_Click", this.Name, "Document");
                }
                catch { }
            }
        }

        private void tsbHelp_Click(object sender, EventArgs e)
        {
            try { this.oTools.ShowHelp_Event(); }
            catch (Exception exp)
            {

                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "tsbHelp_Click", this.Name, "Document");
                }
                catch { }
            }
        }
        #endregion

        #region "Procedures"

        /// <summary>
        /// Sets button state from two layers: the mode decides Add and Delete, then an empty tree
        /// or empty selection turns off Delete and Edit in either mode.
        /// </summary>
        private void HandleButtons()
        {
            try
            {
                // Project mode with a real order allows only Edit, because settings for an order
                // are edited per link type rather than added or removed here.
                if (this.CalledFromProject && this.OrderId > 0)
                {
                    btnClose.Visible = true;
                    btnAdd.Enabled = false;
                    btnDelete.Enabled = false;
                    btnEdit.Enabled = true;

                }
                else
                {
                    btnClose.Visible = true;
                    btnAdd.Enabled = true;
                    btnDelete.Enabled = true;
                    btnEdit.Enabled = true;
                }


                // Runs after the mode branch so it can override it; for example an order with no
                // rows selected leaves only Close and Help usable.
                if (this.xtlLinks.Nodes.Count == 0 || this.xtlLinks.Selection.Count == 0)
                {
                    this.btnDelete.Enabled = false;
                    this.btnEdit.Enabled = false;
                }
            }
            catch
            {
                // If reading the tree fails, every editing button is disabled rather than left in
                // an unknown state.
                btnAdd.Enabled = false;
                btnDelete.Enabled = false;
                btnEdit.Enabled = false;
            }
        }
        /// <summary>
        /// Chooses one of two queries from the mode; when CalledFromProject and OrderId disagree,
        /// for example true with OrderId -1, neither runs, the new DataSet keeps zero tables and
        /// the tree stays unbound.
        /// </summary>
        private void ShowList()
        {
            string sErrDescription = string.Empty;
            int lRetVal = -1;
            string[] sSQLs = new string[1];
            try
            {
                if (!this.CalledFromProject && OrderId < 1)
                {

                    // Global list: every link type with its own flags, plus DESCR and MODE text
                    // columns derived from the numeric ASSOCIATED_APPLICATION and FETCH_MODE
                    // codes.
                    sSQLs[0] = "*,SELECT LINK_TYPE_ID, EXTENSION, FILE_TYPE, ALLOW_LINKING, ASSOCIATED_APPLICATION,IS_XREF_MANDATORY,CASE ASSOCIATED_APPLICATION WHEN 0 THEN 'Autocad' WHEN 1 THEN 'Microstation' WHEN 2 THEN 'Solid Edge'WHEN 3 THEN 'Solid Works' WHEN 4 THEN 'Pro E' WHEN 5 THEN 'Others' END DESCR " +
                                                    ",CASE FETCH_MODE WHEN 0 THEN 'Automatic' WHEN 1 THEN 'Express'END MODE " +
                                                    ",FETCH_MODE,PROCESS_XREF_AUTOMATICALLY FROM DOC_LINK_TYPES ORDER BY FILE_TYPE";

                    // A result below 1 counts as failure, and the error text is raised to the
                    // catch.
                    if (oTools.GetData(oTools.Native, sSQLs, ref oDsLinkFileTypes, ref sErrDescription) < 1)
                        throw new Exception(sErrDescription);

                    // A successful call that still leaves no table is treated as a failure too.
                    if (oDsLinkFileTypes == null || oDsLinkFileTypes.Tables.Count == 0) throw new Exception("Failed to read linking information from server");
                }
                else if (this.CalledFromProject && OrderId > 0)
                {
                    // Order list: every link type from DOC_LINK_TYPES, with the linking flags
                    // taken from that order's ORDER_DOC_LINK_TYPES row.
                    System.Text.StringBuilder SQL = new System.Text.StringBuilder();
                    SQL.Append("*, SELECT  ");
                    SQL.Append(" DLT.LINK_TYPE_ID, ");
                    SQL.Append(" DLT.EXTENSION, ");
                    SQL.Append(" DLT.FILE_TYPE, ");
                    SQL.Append(" CASE DLT.FETCH_MODE WHEN 0 THEN 'Automatic' WHEN 1 THEN 'Express'END MODE , ");
                    SQL.Append(" DLT.FETCH_MODE, ASSOCIATED_APPLICATION,");
                    SQL.Append(" CASE DLT.ASSOCIATED_APPLICATION WHEN 0 THEN 'Autocad' WHEN 1 THEN 'Microstation' WHEN 2 THEN 'Solid Edge'WHEN 3 THEN 'Solid Works' WHEN 4 THEN 'Pro E' WHEN 5 THEN 'Others' END DESCR , ");
                    // With the LEFT JOIN, a link type with no row for the order still appears;
                    // ALLOW_LINKING becomes 0 through ISNULL, while IS_XREF_MANDATORY and
                    // PROCESS_XREF_AUTOMATICALLY come back null.
                    SQL.Append("  ISNULL( ODLT.ALLOW_LINKING,0) ALLOW_LINKING, ");
                    SQL.Append(" ODLT.IS_XREF_MANDATORY, ");
                    SQL.Append(" ODLT.PROCESS_XREF_AUTOMATICALLY ");
                    SQL.Append(" FROM   DOC_LINK_TYPES DLT");
                    SQL.Append("  ");
                    SQL.Append(" LEFT JOIN ORDER_DOC_LINK_TYPES ODLT ");
                    SQL.Append(" ON ODLT.LINK_TYPE_ID = DLT.LINK_TYPE_ID ");
                    SQL.Append(" AND ODLT.ORDER_ID = ");
                    SQL.Append(OrderId);
                    SQL.Append(" ORDER BY FILE_TYPE ");
                    sSQLs[0] = SQL.ToString();
                    lRetVal = oTools.GetData(oTools.Native, sSQLs, ref oDsLinkFileTypes, ref sErrDescription);
                    if (lRetVal < 1)
                    {
                        throw new Exception(sErrDescription);
                    }
                }

                // Binds only when at least one row exists. DataColumnCollection.Contains ignores
                // case, so "LINK_TYPE_Id" matches the LINK_TYPE_ID column.
                if (oDsLinkFileTypes != null && oDsLinkFileTypes.Tables.Count > 0 &&
                    oDsLinkFileTypes.Tables[0].Rows.Count > 0 &&
                    oDsLinkFileTypes.Tables[0].Columns.Contains("LINK_TYPE_Id"))
                {
                    this.xtlLinks.KeyFieldName = "LINK_TYPE_Id";
                    this.xtlLinks.DataSource = oDsLinkFileTypes.Tables[0].DefaultView;
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " Document");
                }
                catch { }
                // A failed load closes the form instead of leaving an empty list open.
                this.BeginInvoke(new MethodInvoker(this.Close));
            }
            finally
            {
            }
        }
        /// <summary>
        /// Opens the detail dialog for Add or Properties, copies this form's mode, order and
        /// dataset to it, and afterwards refocuses the tree and refreshes the buttons.
        /// </summary>
        private void ShowDetails(OperationMode Action)
        {
            try
            {
                // -999 marks that no link type was chosen; it is passed on only in Properties
                // mode.
                int iLinkTypeID = -999;

                oTools.Msg("Initialising...");
                if (Action == OperationMode.Properties)
                {
                    if (this.xtlLinks.Nodes.Count == 0) throw new Exception("Link types are not available.");
                    if (this.xtlLinks.Selection.Count == 0) throw new Exception("Please select a link type");
                    // Only the first selected node is used, even if several are selected.
                    iLinkTypeID = Convert.ToInt32(this.xtlLinks.Selection[0]["LINK_TYPE_ID"].ToString());
                }
                frmLinkFileTypesDetails oLinkFileTypesDetail = new frmLinkFileTypesDetails(ref oTools);
                oLinkFileTypesDetail.Action = Action;
                oLinkFileTypesDetail.oDsLinkFileTypes = this.oDsLinkFileTypes;
                oLinkFileTypesDetail.CalledFromProject = this.CalledFromProject;
                oLinkFileTypesDetail.OrderId = this.OrderId;
                if (Action == OperationMode.Properties) oLinkFileTypesDetail.LinkTypeID = iLinkTypeID;

                // Modal, so the focus and button updates below run only after the dialog closes.
                oLinkFileTypesDetail.ShowDialog();

                // A positive LinkTypeID read back after Add means the dialog produced a link type;
                // the tree then focuses its node if found, otherwise the first node.
                if (Action == OperationMode.Add && oLinkFileTypesDetail.LinkTypeID > 0)
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNode oNode = this.xtlLinks.FindNodeByFieldValue("LINK_TYPE_ID", oLinkFileTypesDetail.LinkTypeID);
                    if (oNode == null)
                    {
                        if (this.xtlLinks.Nodes.Count > 0)
                        {
                            this.xtlLinks.FocusedNode = this.xtlLinks.Nodes.FirstNode;
                        }
                    }
                    else
                    {
                        this.xtlLinks.FocusedNode = oNode;
                        this.xtlLinks.MakeNodeVisible(oNode);

                    }

                }

                // Disposed here because ShowDialog does not dispose the form it shows.
                oLinkFileTypesDetail.Dispose();

                // The dialog may have changed the rows, so button state is worked out again.
                this.HandleButtons();


            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                // Clears the "Initialising..." status message whether the dialog succeeded or
                // failed.
                oTools.Msg();
            }

        }

        /// <summary>
        /// Deletes the first selected link type after a confirmation that warns when files of that
        /// extension already exist, then removes its node from the tree.
        /// </summary>
        private void RemoveLinkType()
        {
            try
            {

                oTools.Msg("Initialising...");
                if (this.xtlLinks.Nodes.Count == 0) throw new Exception("Link types are not available.");
                if (this.xtlLinks.Selection.Count == 0) throw new Exception("Please select a link type to remove");

                // Both the ID and the extension are read before the prompt, because the tree node
                // is removed later.
                int lLinkFileType = Convert.ToInt32(this.xtlLinks.Selection[0]["LINK_TYPE_ID"].ToString());
                string sExt = this.xtlLinks.Selection[0]["EXTENSION"].ToString();


                string sMessage = string.Empty;
                Document.DocumentTools oDocTools = new DocumentTools(ref oTools);
                // The warning is added only when DocumentTools finds existing files with this
                // extension; the question line is always shown.
                if (oDocTools.IsFilesExists(sExt)) sMessage = "The selected link type files are already in system and removing the settings can cause unexpected results.  " + Environment.NewLine;
                sMessage += "Are you sure you want to delete the selected Link Type?";

                // MessageBoxDefaultButton.Button2 makes No the default, so pressing Enter does not
                // delete.
                if (MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;


                string sErrDescription = string.Empty;
                string[] sSQLs = new string[1];
                string[] sFldNames = new string[1];

                // The ID came from Convert.ToInt32, so only a number goes into the statement.
                sSQLs[0] = "DELETE FROM DOC_LINK_TYPES WHERE LINK_TYPE_ID = " + lLinkFileType.ToString();

                // A result below 1 raises the error text, and the node stays in the tree.
                if (this.oTools.ExecuteSQL(oTools.Native, sSQLs, ref sFldNames, ref sErrDescription) < 1) throw new Exception(sErrDescription);

                // The node is removed only after the server delete succeeds, so the tree still
                // matches the table on failure.
                this.xtlLinks.Nodes.Remove(this.xtlLinks.Selection[0]);
                this.xtlLinks.FocusedNode = this.xtlLinks.Nodes.FirstNode;
                // Commits the local row changes so the dataset holds no pending edits after the
                // removal.
                this.oDsLinkFileTypes.AcceptChanges();
                this.HandleButtons();

            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                // Clears the status message whether the delete ran, was cancelled or failed.
                oTools.Msg();
            }
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed designer components are released when called from Dispose rather than
            // from the finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLinkFileTypes));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnClose = new System.Windows.Forms.ToolStripButton();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.xtlLinks = new DevExpress.XtraTreeList.TreeList();
            this.tlcAllowLinking = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.chkAllow = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tlcExtension = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcFileType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLinkTypeID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcAssoicatedApplication = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcXrefMandatory = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiXrefMandatory = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tlcFileMode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcProcessAutomatically = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpichkProcessAutomatically = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlLinks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiXrefMandatory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpichkProcessAutomatically)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.toolStripSeparator4,
            this.btnEdit,
            this.toolStripSeparator3,
            this.btnDelete,
            this.toolStripSeparator5,
            this.btnClose,
            this.tsbHelp});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.panel2);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.xtlLinks);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // xtlLinks
            // 
            this.xtlLinks.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcAllowLinking,
            this.tlcExtension,
            this.tlcFileType,
            this.tlcLinkTypeID,
            this.tlcAssoicatedApplication,
            this.tlcXrefMandatory,
            this.tlcFileMode,
            this.tlcProcessAutomatically});
            resources.ApplyResources(this.xtlLinks, "xtlLinks");
            this.xtlLinks.Name = "xtlLinks";
            this.xtlLinks.OptionsBehavior.Editable = false;
            this.xtlLinks.OptionsMenu.EnableColumnMenu = false;
            this.xtlLinks.OptionsMenu.EnableFooterMenu = false;
            this.xtlLinks.OptionsView.AutoWidth = false;
            this.xtlLinks.OptionsView.ShowRoot = false;
            this.xtlLinks.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.chkAllow,
            this.rpiXrefMandatory,
            this.rpichkProcessAutomatically});
            // 
            // tlcAllowLinking
            // 
            resources.ApplyResources(this.tlcAllowLinking, "tlcAllowLinking");
            this.tlcAllowLinking.ColumnEdit = this.chkAllow;
            this.tlcAllowLinking.FieldName = "ALLOW_LINKING";
            this.tlcAllowLinking.Name = "tlcAllowLinking";
            this.tlcAllowLinking.OptionsColumn.AllowEdit = false;
            this.tlcAllowLinking.OptionsColumn.AllowFocus = false;
            this.tlcAllowLinking.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcAllowLinking.OptionsColumn.ReadOnly = true;
            this.tlcAllowLinking.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // chkAllow
            // 
            resources.ApplyResources(this.chkAllow, "chkAllow");
            this.chkAllow.Name = "chkAllow";
            this.chkAllow.ValueChecked = 1;
            this.chkAllow.ValueUnchecked = 0;
            // 
            // tlcExtension
            // 
            resources.ApplyResources(this.tlcExtension, "tlcExtension");
            this.tlcExtension.FieldName = "EXTENSION";
            this.tlcExtension.Name = "tlcExtension";
            this.tlcExtension.OptionsColumn.AllowEdit = false;
            this.tlcExtension.OptionsColumn.AllowFocus = false;
            this.tlcExtension.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcExtension.OptionsColumn.ReadOnly = true;
            this.tlcExtension.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcFileType
            // 
            resources.ApplyResources(this.tlcFileType, "tlcFileType");
            this.tlcFileType.FieldName = "FILE_TYPE";
            this.tlcFileType.Name = "tlcFileType";
            this.tlcFileType.OptionsColumn.AllowEdit = false;
            this.tlcFileType.OptionsColumn.AllowFocus = false;
            this.tlcFileType.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcFileType.OptionsColumn.ReadOnly = true;
            this.tlcFileType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcLinkTypeID
            // 
            resources.ApplyResources(this.tlcLinkTypeID, "tlcLinkTypeID");
            this.tlcLinkTypeID.FieldName = "LINK_TYPE_ID";
            this.tlcLinkTypeID.Name = "tlcLinkTypeID";
            this.tlcLinkTypeID.OptionsColumn.AllowEdit = false;
            this.tlcLinkTypeID.OptionsColumn.AllowFocus = false;
            this.tlcLinkTypeID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcLinkTypeID.OptionsColumn.ReadOnly = true;
            this.tlcLinkTypeID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcAssoicatedApplication
            // 
            resources.ApplyResources(this.tlcAssoicatedApplication, "tlcAssoicatedApplication");
            this.tlcAssoicatedApplication.FieldName = "DESCR";
            this.tlcAssoicatedApplication.Name = "tlcAssoicatedApplication";
            this.tlcAssoicatedApplication.OptionsColumn.AllowEdit = false;
            this.tlcAssoicatedApplication.OptionsColumn.AllowFocus = false;
            this.tlcAssoicatedApplication.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcAssoicatedApplication.OptionsColumn.ReadOnly = true;
            this.tlcAssoicatedApplication.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcXrefMandatory
            // 
            resources.ApplyResources(this.tlcXrefMandatory, "tlcXrefMandatory");
            this.tlcXrefMandatory.ColumnEdit = this.rpiXrefMandatory;
            this.tlcXrefMandatory.FieldName = "IS_XREF_MANDATORY";
            this.tlcXrefMandatory.Name = "tlcXrefMandatory";
            this.tlcXrefMandatory.OptionsColumn.AllowEdit = false;
            this.tlcXrefMandatory.OptionsColumn.AllowFocus = false;
            this.tlcXrefMandatory.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcXrefMandatory.OptionsColumn.ReadOnly = true;
            this.tlcXrefMandatory.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpiXrefMandatory
            // 
            resources.ApplyResources(this.rpiXrefMandatory, "rpiXrefMandatory");
            this.rpiXrefMandatory.Name = "rpiXrefMandatory";
            this.rpiXrefMandatory.ValueChecked = 1;
            this.rpiXrefMandatory.ValueUnchecked = 0;
            // 
            // tlcFileMode
            // 
            resources.ApplyResources(this.tlcFileMode, "tlcFileMode");
            this.tlcFileMode.FieldName = "MODE";
            this.tlcFileMode.Name = "tlcFileMode";
            // 
            // tlcProcessAutomatically
            // 
            resources.ApplyResources(this.tlcProcessAutomatically, "tlcProcessAutomatically");
            this.tlcProcessAutomatically.ColumnEdit = this.rpichkProcessAutomatically;
            this.tlcProcessAutomatically.FieldName = "PROCESS_XREF_AUTOMATICALLY";
            this.tlcProcessAutomatically.Name = "tlcProcessAutomatically";
            this.tlcProcessAutomatically.OptionsColumn.AllowEdit = false;
            this.tlcProcessAutomatically.OptionsColumn.AllowFocus = false;
            this.tlcProcessAutomatically.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcProcessAutomatically.OptionsColumn.ReadOnly = true;
            this.tlcProcessAutomatically.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpichkProcessAutomatically
            // 
            resources.ApplyResources(this.rpichkProcessAutomatically, "rpichkProcessAutomatically");
            this.rpichkProcessAutomatically.Name = "rpichkProcessAutomatically";
            this.rpichkProcessAutomatically.ValueChecked = 1;
            this.rpichkProcessAutomatically.ValueUnchecked = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // frmLinkFileTypes
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.toolStrip1);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLinkFileTypes";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmLinkFileTypes_Activated);
            this.Load += new System.EventHandler(this.frmLinkFileTypes_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlLinks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiXrefMandatory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpichkProcessAutomatically)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
