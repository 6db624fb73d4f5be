/*
 * Shows the stored versions of one associated item (rows of DOC_INFO_ASSO_VER for a given
 * DOC_ID_ASSO) in a DevExpress tree list, and lets the user copy a chosen version's file to disk
 * or open it for viewing. The constructor keeps the shared Tools object and the id. The Load
 * handler then runs ShowOldVersions, which queries and binds the rows, followed by localisation
 * and the CWEIManager setup. Both buttons read ids from the display text of the first selected
 * node, check that the linked document exists and that the user has the right permissions through
 * CSecurity, and then act through FileManager or DocumentTools. Failures are shown in a warning
 * box, logged through oTools.ErrorLog, and the status bar is cleared with oTools.Msg().
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using Utilities;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using Shared;
using WSecurity; using Tools = Shared.Tools;
using System.Collections.Generic;
using System.Reflection;

namespace Document
{
    /// <summary>
    /// Summary description for frmAssoVersionHistory.
    /// </summary>
    public class frmAssoVersionHistory : System.Windows.Forms.Form
    {
        #region "Variable"
        /// <summary>
        /// Shared Tools object received by reference from the caller; every data query, status
        /// message, localized message and error log call goes through it.
        /// </summary>
        private Tools oTools;
        private TabControl tabCAssociateDocument;
        private TabPage tabVesionHistory;
        private Button btnViewVH;
        private Button btnCopyVH;
        private Label label11;
        private DevExpress.XtraTreeList.TreeList xtlOV;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFileNameRH;
        private DevExpress.XtraTreeList.Columns.TreeListColumn trlstAssoType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn trlcAssoPurpose;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcVersionNumber;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAttachedBy;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAttachedOn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcEditedBy;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcEditedOn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAssoId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcAssoType;
        /// <summary>
        /// Association id whose versions are listed; it stays -1 until the constructor sets it and
        /// is pasted into the query in ShowOldVersions.
        /// </summary>
        private Int32 iAssoDocId = -1;
        /// <summary>
        /// Filled by GetData in ShowOldVersions and bound to the tree list; the buttons read values
        /// back through the tree list's display text, not from this DataSet.
        /// </summary>
        private System.Data.DataSet oDsOldVersions;
        /// <summary>
        /// Created lazily on the first View or Copy action and then reused by both actions for the
        /// life of the form.
        /// </summary>
        private CSecurity oCsecurity = null;
        private Boolean bSecurity = false;
        public Boolean iCalledForOldRev = false;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFileId;
        private System.ComponentModel.IContainer components = null;
        #endregion "Variable"
        #region "Constructor - Destructor"
        /// <summary>
        /// Initializes a new instance of the <see cref="T:frmAssoVersionHistory"/> class
        /// </summary>
        /// <param name="iDocIDAsso">DOC_ID_ASSO to be shown old versions for</param>
        /// <param name="roTools">Nucleus Tools object</param>
        public frmAssoVersionHistory(Int32 iDocIDAsso, ref Tools roTools)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Both values must be set before the form is shown, because the Load handler queries
            // by iAssoDocId and uses oTools right away.
            this.oTools = roTools;
            this.iAssoDocId = iDocIDAsso;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only designer-created components are disposed here; oTools belongs to the caller and
            // is left alone.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion "Constructor - Destructor"
        #region "Windows Form Designer generated code"
        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAssoVersionHistory));
            this.tabCAssociateDocument = new System.Windows.Forms.TabControl();
            this.tabVesionHistory = new System.Windows.Forms.TabPage();
            this.xtlOV = new DevExpress.XtraTreeList.TreeList();
            this.tlcFileNameRH = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.trlstAssoType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.trlcAssoPurpose = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcVersionNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcAttachedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcAttachedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcEditedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcEditedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcAssoId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcAssoType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcFileId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.btnViewVH = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.btnCopyVH = new System.Windows.Forms.Button();
            this.tabCAssociateDocument.SuspendLayout();
            this.tabVesionHistory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlOV)).BeginInit();
            this.SuspendLayout();
            // 
            // tabCAssociateDocument
            // 
            this.tabCAssociateDocument.Controls.Add(this.tabVesionHistory);
            resources.ApplyResources(this.tabCAssociateDocument, "tabCAssociateDocument");
            this.tabCAssociateDocument.Name = "tabCAssociateDocument";
            this.tabCAssociateDocument.SelectedIndex = 0;
            // 
            // tabVesionHistory
            // 
            this.tabVesionHistory.Controls.Add(this.xtlOV);
            this.tabVesionHistory.Controls.Add(this.btnViewVH);
            this.tabVesionHistory.Controls.Add(this.label11);
            this.tabVesionHistory.Controls.Add(this.btnCopyVH);
            resources.ApplyResources(this.tabVesionHistory, "tabVesionHistory");
            this.tabVesionHistory.Name = "tabVesionHistory";
            this.tabVesionHistory.UseVisualStyleBackColor = true;
            // 
            // xtlOV
            // 
            this.xtlOV.AllowDrop = true;
            this.xtlOV.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcFileNameRH,
            this.trlstAssoType,
            this.trlcAssoPurpose,
            this.tlcVersionNumber,
            this.tlcAttachedBy,
            this.tlcAttachedOn,
            this.tlcEditedBy,
            this.tlcEditedOn,
            this.tlcAssoId,
            this.tlcDocId,
            this.tlcAssoType,
            this.tlcFileId});
            resources.ApplyResources(this.xtlOV, "xtlOV");
            this.xtlOV.Name = "xtlOV";
            this.xtlOV.OptionsBehavior.Editable = false;
            this.xtlOV.OptionsMenu.EnableColumnMenu = false;
            this.xtlOV.OptionsMenu.EnableFooterMenu = false;
            this.xtlOV.OptionsView.ShowRoot = false;
            // 
            // tlcFileNameRH
            // 
            resources.ApplyResources(this.tlcFileNameRH, "tlcFileNameRH");
            this.tlcFileNameRH.FieldName = "ORIGINAL_F_NAME";
            this.tlcFileNameRH.Name = "tlcFileNameRH";
            this.tlcFileNameRH.OptionsColumn.AllowEdit = false;
            this.tlcFileNameRH.OptionsColumn.AllowFocus = false;
            this.tlcFileNameRH.OptionsColumn.AllowMove = false;
            this.tlcFileNameRH.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcFileNameRH.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // trlstAssoType
            // 
            resources.ApplyResources(this.trlstAssoType, "trlstAssoType");
            this.trlstAssoType.FieldName = "ASSOCIATION_TYPE_DESC";
            this.trlstAssoType.Name = "trlstAssoType";
            this.trlstAssoType.OptionsColumn.AllowMove = false;
            // 
            // trlcAssoPurpose
            // 
            resources.ApplyResources(this.trlcAssoPurpose, "trlcAssoPurpose");
            this.trlcAssoPurpose.FieldName = "ASSOC_PURPOSE";
            this.trlcAssoPurpose.Name = "trlcAssoPurpose";
            this.trlcAssoPurpose.OptionsColumn.AllowMove = false;
            // 
            // tlcVersionNumber
            // 
            resources.ApplyResources(this.tlcVersionNumber, "tlcVersionNumber");
            this.tlcVersionNumber.FieldName = "ASSO_VER_NO";
            this.tlcVersionNumber.Name = "tlcVersionNumber";
            this.tlcVersionNumber.OptionsColumn.AllowMove = false;
            // 
            // tlcAttachedBy
            // 
            resources.ApplyResources(this.tlcAttachedBy, "tlcAttachedBy");
            this.tlcAttachedBy.FieldName = "CREATED_BY";
            this.tlcAttachedBy.Name = "tlcAttachedBy";
            this.tlcAttachedBy.OptionsColumn.AllowMove = false;
            // 
            // tlcAttachedOn
            // 
            resources.ApplyResources(this.tlcAttachedOn, "tlcAttachedOn");
            this.tlcAttachedOn.FieldName = "CREATED_ON";
            this.tlcAttachedOn.Name = "tlcAttachedOn";
            this.tlcAttachedOn.OptionsColumn.AllowMove = false;
            // 
            // tlcEditedBy
            // 
            resources.ApplyResources(this.tlcEditedBy, "tlcEditedBy");
            this.tlcEditedBy.FieldName = "LAST_EDITED_BY";
            this.tlcEditedBy.Name = "tlcEditedBy";
            this.tlcEditedBy.OptionsColumn.AllowMove = false;
            // 
            // tlcEditedOn
            // 
            resources.ApplyResources(this.tlcEditedOn, "tlcEditedOn");
            this.tlcEditedOn.FieldName = "LAST_EDITED_ON";
            this.tlcEditedOn.Name = "tlcEditedOn";
            this.tlcEditedOn.OptionsColumn.AllowMove = false;
            // 
            // tlcAssoId
            // 
            resources.ApplyResources(this.tlcAssoId, "tlcAssoId");
            this.tlcAssoId.FieldName = "DOC_ID_ASSO";
            this.tlcAssoId.Name = "tlcAssoId";
            this.tlcAssoId.OptionsColumn.AllowMove = false;
            // 
            // tlcDocId
            // 
            resources.ApplyResources(this.tlcDocId, "tlcDocId");
            this.tlcDocId.FieldName = "LINK_OBJECT_ID";
            this.tlcDocId.Name = "tlcDocId";
            this.tlcDocId.OptionsColumn.AllowMove = false;
            // 
            // tlcAssoType
            // 
            resources.ApplyResources(this.tlcAssoType, "tlcAssoType");
            this.tlcAssoType.FieldName = "ASSOCIATION_TYPE";
            this.tlcAssoType.Name = "tlcAssoType";
            this.tlcAssoType.OptionsColumn.AllowMove = false;
            // 
            // tlcFileId
            // 
            resources.ApplyResources(this.tlcFileId, "tlcFileId");
            this.tlcFileId.FieldName = "FILE_ID";
            this.tlcFileId.Name = "tlcFileId";
            this.tlcFileId.OptionsColumn.AllowMove = false;
            // 
            // btnViewVH
            // 
            resources.ApplyResources(this.btnViewVH, "btnViewVH");
            this.btnViewVH.Name = "btnViewVH";
            this.btnViewVH.Click += new System.EventHandler(this.btnViewVH_Click);
            // 
            // label11
            // 
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // btnCopyVH
            // 
            resources.ApplyResources(this.btnCopyVH, "btnCopyVH");
            this.btnCopyVH.Name = "btnCopyVH";
            this.btnCopyVH.Click += new System.EventHandler(this.btnCopyVH_Click);
            // 
            // frmAssoVersionHistory
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabCAssociateDocument);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAssoVersionHistory";
            this.Load += new System.EventHandler(this.frmAssoVersionHistory_Load);
            this.tabCAssociateDocument.ResumeLayout(false);
            this.tabVesionHistory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlOV)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion "Windows Form Designer generated code"
        #region "Events"
        /// <summary>
        /// Handles Click Event of btnCopyVH control
        /// </summary>
        /// <param name="sender">Source of the Event</param>
        /// <param name="e">Event Arg</param>
        private void btnCopyVH_Click(object sender, System.EventArgs e)
        {
            // Copy runs its own existence and permission checks against the current selection; the
            // button is usable only after ShowOldVersions has loaded at least one row.
            CopyOldVersion();
        }
        /// <summary>
        /// Handles Click Event of btnViewVH control
        /// </summary>
        /// <param name="sender">Source of the Event</param>
        /// <param name="e">Event Arg</param>
        private void btnViewVH_Click(object sender, System.EventArgs e)
        {
            // Viewing works on the first selected node only; with nothing selected the handler
            // just clears the status bar.
            ViewOldRevisions();
        }
        /// <summary>
        /// Handles Load Event of frmAssoVersionHistory control
        /// </summary>
        /// <param name="sender">Source of the Event</param>
        /// <param name="e">Event Arg</param>
        private void frmAssoVersionHistory_Load(object sender, System.EventArgs e)
        {
            // Any exception thrown while loading is swallowed here; ShowOldVersions reports its
            // own query and binding errors before returning.
            try
            {
                //Call General Methods
                ShowOldVersions();
                // Localise runs after the data is bound, so the UI customisation applies to a form
                // whose columns and buttons already have their final state.
                Localise();

                //WEI code starts
                CWEIManager oweimanager = null;
                Object objctform = null;
                String sformcaption = String.Empty;

                oweimanager = new CWEIManager(ref oTools);
                objctform = this;

                // The return value is not acted on; the empty block means a failed initialisation
                // does not stop the form from opening.
                if (oweimanager.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name , ref objctform, ref sformcaption) != 1)
                { }
                //WEI code ends

            }
            catch{}
        }
        #endregion "Events"
        #region "Methods"
		/// <summary>
		/// Shows the old versions.
		/// </summary>
		private void ShowOldVersions()
		{
			// Holds the GetData result, where 1 means success; any other value routes to the
			// warning-and-return path.
			Int32 iSucceeded = -1;			
			string sQuery = "";
			// GetData takes an array of statements; this one-element array carries the single
			// query, with the "*," prefix the call expects.
			string[] saDenormalised = new string[1];
			oTools.Msg("Reading version details...");
			Cursor.Current = Cursors.WaitCursor;
			string errors = string.Empty;
            // Joins each version row to FILE_INDEX to get the original file name and to
            // DOC_INFO_ASSO, and turns ASSOCIATION_TYPE codes 0–11 into text labels for the type
            // column. A code outside 0–11 falls through the CASE to NULL and shows as a blank
            // cell. The aliases must match the FieldName values set on the tree list columns in
            // InitializeComponent, or those columns stay empty.
            saDenormalised[0] = "*, SELECT  FILE_INDEX.ORIGINAL_F_NAME ,DIAV.DOC_ID_ASSO,  ( CASE ASSOCIATION_TYPE   WHEN 0 THEN 'MARKUPS'   WHEN 1 THEN 'COMMENTS'   WHEN 2 THEN 'X-REFS'   WHEN 3 THEN 'OLE S'   WHEN 4 THEN 'SPECTER'   WHEN 5 THEN 'SHEET'   WHEN 6 THEN 'RELATED FILES'   WHEN 7 THEN 'MAILATTACHMENT'   WHEN 8 THEN 'WORFLOWFILE'   WHEN 9 THEN 'ANNOTATIONS'   WHEN 10 THEN 'SQUADCHECKCOMMENTS'   WHEN 11 THEN 'CLIENTCOMMENT'   END ) AS ASSOCIATION_TYPE_DESC,   ASSOCIATION_TYPE,   DIAV.ASSO_VER_NO,   DIAV.LINK_OBJECT_INT_REV_NO,   DIAV.CREATED_BY,   DIAV.CREATED_ON,   ORIGINAL_F_NAME,   LINK_OBJECT_ID,   DIAV.FILE_ID,   DIAV.LAST_EDITED_BY,   DIAV.LAST_EDITED_ON,   DIAV.ASSOC_PURPOSE   FROM   DOC_INFO_ASSO_VER DIAV  INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DIAV.FILE_ID   INNER JOIN DOC_INFO_ASSO DIA   ON DIA.DOC_ID_ASSO = DIAV.DOC_ID_ASSO   WHERE  DIAV.DOC_ID_ASSO = " + this.iAssoDocId.ToString() + "";

            try
			{
				iSucceeded = oTools.GetData(oTools.Native, saDenormalised, ref this.oDsOldVersions, ref errors);
				// On failure the errors text from GetData is shown, the status and cursor are
				// reset, and the method returns; the tree stays unbound and the buttons keep their
				// designer state.
				if(iSucceeded!=1)
				{
					MessageBox.Show(errors,oTools.ApplicationName ,MessageBoxButtons.OK ,MessageBoxIcon.Warning );
                    oTools.Msg();
                    Cursor.Current = Cursors.Default;
					return;
				}
			}
			catch(Exception e1)
			{
				MessageBox.Show(e1.Message,oTools.ApplicationName ,MessageBoxButtons.OK ,MessageBoxIcon.Warning );
                try
                {   
                    // Logging is wrapped in its own try so that a failure while logging cannot
                    // escape the handler that is already reporting an error.
                    oTools.ErrorLog(e1.ToString(), e1.Message, "ShowOldVersions", this.Name, "Document");
                }
                catch
                {   
                }
                oTools.Msg();
                Cursor.Current = Cursors.Default;
				return;
			}
			try
			{
                // A key of association id, linked object revision number and version number
                // identifies one row. Setting PrimaryKey throws if the loaded rows repeat a
                // combination or hold a null in any of these columns, and that lands in the catch
                // below.
                DataColumn[] loColumn = new System.Data.DataColumn[3];
                loColumn[0] = oDsOldVersions.Tables[0].Columns["DOC_ID_ASSO"];
                loColumn[1] = oDsOldVersions.Tables[0].Columns["LINK_OBJECT_INT_REV_NO"];
                loColumn[2] = oDsOldVersions.Tables[0].Columns["ASSO_VER_NO"];
                oDsOldVersions.Tables[0].PrimaryKey = loColumn;
                // The binding is cleared first, then the key settings are applied, then the
                // table's DefaultView is bound, so the tree list builds its nodes under the new
                // settings. RootValue null and ShowRoot false lay the rows out as a flat list.
                this.xtlOV.DataSource = null;
                this.xtlOV.KeyFieldName = "ASSO_VER_No";
                this.xtlOV.RootValue = null;
                this.xtlOV.DataSource = this.oDsOldVersions.Tables[0].DefaultView;
			}
			catch(Exception  e2)
			{
				MessageBox.Show(e2.Message,oTools.ApplicationName ,MessageBoxButtons.OK ,MessageBoxIcon.Warning );
                try
                {
                    oTools.ErrorLog(e2.ToString(), e2.Message, "ShowOldVersions", this.Name, "Document");
                }
                catch
                {
                }
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                return;
			}
            // Both buttons are enabled only when the query returned at least one row. For example,
            // zero versions leaves Copy and View disabled, so their handlers cannot run on an
            // empty list.
            if (xtlOV.Nodes.Count == 0)
            {
                btnCopyVH.Enabled = false;
                btnViewVH.Enabled = false;
            }
            else
            {
                btnCopyVH.Enabled = true;
                btnViewVH.Enabled = true;
            }
            oTools.Msg();
			Cursor.Current = Cursors.Default;
			return;
		}
		/// <summary>
		/// Copies the old version.
		/// </summary>
		private void CopyOldVersion()
		{
            // Filled by IsDocumentExists; when it comes back false the copy stops with a localized
            // warning.
            Boolean bCkOut = false;
            Int32 iSucceeded = 0;
            int iOldDocId = -1;
            Int32 inDocId = 0;
            Int32 iAssociationType = -1;
            string ssql = "";
            DataSet ldsUser;
            Int32 iFileID = 0;
            string sRemoteName = string.Empty;
            string FilePath = string.Empty;
            oTools.Msg("Initialising");
            // The cursor is set to the default arrow before the save dialog can appear.
            Cursor.Current = Cursors.Default;
            string[] loSQl = new string[1];
            ldsUser = new DataSet();
            DocumentTools selecteddoc = new DocumentTools(ref oTools);
            Utilities.DocumentTools odoc = new Utilities.DocumentTools(ref oTools);
            // With no rows, no selection, or a blank DOC_ID_ASSO in the selected node, nothing is
            // done and control goes straight to the final status reset.
            if (this.xtlOV.Nodes.Count == 0)
            {
            }
            else
            {
                if(this.xtlOV.Selection.Count == 0)
                {

                }
                else if (this.xtlOV.Selection[0].GetDisplayText("DOC_ID_ASSO").ToString().Equals(""))
                {
                    
                }
                else
                {
                    try
                    {
                        // Convert.ToInt32 on blank or non-numeric display text throws a
                        // FormatException. The outer catch shows and logs it, passing a blank
                        // method name.
                        iOldDocId = Convert.ToInt32(this.xtlOV.Selection[0].GetDisplayText("LINK_OBJECT_ID").ToString());
                        // The error text comes back in ssql, which is then reused as the message
                        // buffer for every later call in this method.
                        iSucceeded = selecteddoc.IsDocumentExists(iOldDocId, ref bCkOut, ref ssql);
                        if (iSucceeded != 1)
                        {
                            MessageBox.Show(ssql, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            oTools.Msg();
                            Cursor.Current = Cursors.WaitCursor;
                            return;
                        }
                        // A false flag from the existence check blocks the copy with a localized
                        // message; View uses the same message key with a different number.
                        if (bCkOut == false)
                        {
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1653"), 708055, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            oTools.Msg();
                            Cursor.Current = Cursors.WaitCursor;
                            return;
                        }
                        if (this.oCsecurity == null) this.oCsecurity = new CSecurity(ref this.oTools);

                        bSecurity = false;
                        // Copying needs two permissions checked in order: View_Latest_Version
                        // first, then Drawing_Download. Failing either shows the denial text
                        // returned in ssql and stops.
                        bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iOldDocId, oTools.LoginName, CSecurity.SecurityAccess.View_Latest_Version, ref ssql);
                        if (!bSecurity)
                        {
                            MessageBox.Show(ssql, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            oTools.Msg();
                            Cursor.Current = Cursors.WaitCursor;
                            return;
                        }
                        bSecurity = false;
                        bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iOldDocId, oTools.LoginName, CSecurity.SecurityAccess.Drawing_Download  , ref ssql);
                        if (!bSecurity)
                        {
                            MessageBox.Show(ssql, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            oTools.Msg();
                            Cursor.Current = Cursors.WaitCursor;
                            return;
                        }
                        inDocId = Convert.ToInt32(this.xtlOV.Selection[0].GetDisplayText("DOC_ID_ASSO").ToString());
                        iAssociationType = Convert.ToInt32(this.xtlOV.Selection[0].GetDisplayText("ASSOCIATION_TYPE").ToString());
                        
                        // FILE_ID is the identifier FileManager.Copy works from; ORIGINAL_F_NAME
                        // only prefills the save dialog.
                        iFileID = Convert.ToInt32(this.xtlOV.Selection[0].GetDisplayText("FILE_ID").ToString());
                        FilePath = this.xtlOV.Selection[0].GetDisplayText("ORIGINAL_F_NAME").ToString();

                        // The dialog starts with the stored original file name, and
                        // OverwritePrompt makes the user confirm before an existing file is
                        // replaced. If the user cancels, no copy is made and the method falls
                        // through to the final reset.
                        SaveFileDialog oOpenNew = new SaveFileDialog();
                       

                        oOpenNew.RestoreDirectory = true;
                        oOpenNew.OverwritePrompt = true;
                        oOpenNew.FileName = FilePath;
                        oOpenNew.AddExtension = true;

                        if (oOpenNew.ShowDialog() == DialogResult.OK)
                        {
                            sRemoteName = oOpenNew.FileName;
                            try
                            {
                                string RevPath = sRemoteName;
                                FileManager.FileManager Fm = new FileManager.FileManager(ref oTools);
                                // A result below 1 counts as failure; its text in ssql is rethrown
                                // so the inner catch logs it, warns and returns.
                                if (Fm.Copy(iFileID, RevPath, ref ssql, 0) < 1)
                                    throw new Exception(ssql);

                                int nCpcmpltDlg = -1;
                                int iRenamed = 0;
                                // Single quotes in the login name are doubled so the name stays
                                // inside the SQL string literal.
                                ssql = "Select S_COPY_OPT from USER_MSTR where LOGIN_NAME =  N'" + oTools.LoginName.Trim().Replace("'", "''") + " '";
                                loSQl[0] = "*," + ssql + "";
                                // If this lookup fails or finds no user row, the file has still
                                // been copied, but no follow-up action runs and no message is
                                // shown.
                                iSucceeded = oTools.GetData(oTools.Native, loSQl, ref ldsUser, ref ssql);
                                if (iSucceeded == 1)
                                {
                                    if (ldsUser != null && ldsUser.Tables.Count > 0)
                                    {
                                        if (ldsUser.Tables[0].Rows.Count > 0)
                                        {
                                            // An empty S_COPY_OPT leaves nCpcmpltDlg at -1, which
                                            // the switch sends to the default branch.
                                            if (ldsUser.Tables[0].Rows[0]["S_COPY_OPT"].ToString() != "") nCpcmpltDlg = Convert.ToInt32(ldsUser.Tables[0].Rows[0]["S_COPY_OPT"].ToString());
                                            // The user's stored option chooses what happens after
                                            // a copy: 0 shows the copy-complete dialog, 1 opens
                                            // the copied file, 2 opens its folder, and 3 does
                                            // nothing. Any other value, such as -1 from an empty
                                            // setting, shows the same dialog as 0.
                                            switch (nCpcmpltDlg)
                                            {
                                                case 0:
                                                    // iRenamed is passed as 0 here, alongside the path
                                                    // the user chose in the save dialog.
                                                    frmCopyComplete OCopyCmplDlg = new frmCopyComplete(ref oTools, iRenamed, RevPath);
                                                    OCopyCmplDlg.ShowDialog();
                                                    break;
                                                case 1:
                                                    odoc.OpenFile(RevPath, ref ssql);
                                                    break;
                                                case 2:
                                                    odoc.OpenFolder(RevPath);
                                                    break;
                                                case 3:
                                                    break;
                                                default:
                                                    OCopyCmplDlg = new frmCopyComplete(ref oTools, iRenamed, RevPath);
                                                    OCopyCmplDlg.ShowDialog();
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception copyEx)
                            {
                                // The message is kept in ssql before logging; the method then
                                // returns without reaching the final status reset below.
                                ssql = copyEx.Message;
                                try
                                {
                                    oTools.ErrorLog(copyEx.ToString(), copyEx.Message, "CopyOldVersion", this.Name, "Document");
                                }
                                catch
                                {
                                }
                                MessageBox.Show(copyEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                oTools.Msg();
                                Cursor.Current = Cursors.WaitCursor;
                                return;
                            }
                        }
                    }
                    catch(Exception ec1)
                    {
                        // Catches parse errors and failed checks that happen before the save
                        // dialog. It shows and logs them and then lets the method finish with the
                        // status reset below.
                        MessageBox.Show(ec1.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                        try
                        {
                           oTools.ErrorLog(ec1.ToString(),ec1.Message," ",this.Name ,"Document");
                        }
                        catch
                        {}
                    }
                }								
            }
            // Reached when nothing was selected, when the dialog was cancelled, after a successful
            // copy, or after the outer catch.
            oTools.Msg();
            Cursor.Current = Cursors.WaitCursor;
			return;
		}

        /// <summary>
        /// View Old Markup
        /// </summary>
  		private void ViewOldRevisions()
		{
            Boolean bCkOut = false;
            Int32 iSucceeded = -1;
            Int32 iAssociationType = 0;
            Int32 inDocId = 0;
            int iOldDocId = -1;
            int istrVersion = -1;
            string sRemoteName = string.Empty;
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.Default;
            // The guards match CopyOldVersion: with no rows, no selection, or a blank DOC_ID_ASSO,
            // nothing happens beyond clearing the status bar.
            if (this.xtlOV.Nodes.Count == 0)
            {
            }
            else
            {
                if (this.xtlOV.Selection.Count == 0)
                {

                }
                else if (this.xtlOV.Selection[0].GetDisplayText("DOC_ID_ASSO").ToString().Equals(""))
                {
                    
                }
                else
                {
                    try
                    {
                        DocumentTools odoc = new DocumentTools(ref oTools);
                        // Unlike the copy path, blank display text is skipped instead of parsed,
                        // so a blank LINK_OBJECT_ID leaves iOldDocId at -1 and it is passed on to
                        // the existence check as is.
                        if (this.xtlOV.Selection[0].GetDisplayText("LINK_OBJECT_ID").ToString() != string.Empty)
                            iOldDocId = Convert.ToInt32(this.xtlOV.Selection[0].GetDisplayText("LINK_OBJECT_ID").ToString());
                        // sRemoteName does not hold a file name in this method; it serves as the
                        // out buffer for error text from every call.
                        iSucceeded = odoc.IsDocumentExists(iOldDocId, ref bCkOut, ref sRemoteName);
                        if (iSucceeded != 1)
                        {
                            MessageBox.Show(sRemoteName, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            oTools.Msg();
                            Cursor.Current = Cursors.WaitCursor;
                            return;
                        }
                        if (bCkOut == false)
                        {
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1653"), 708057, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            oTools.Msg();
                            Cursor.Current = Cursors.WaitCursor;
                            return;
                        }
                        // Blank cells leave the defaults as they are: association type 0,
                        // association id 0 and version -1. A blank type therefore takes the markup
                        // path below.
                        if (this.xtlOV.Selection[0].GetDisplayText("ASSOCIATION_TYPE").ToString() != string.Empty)
                            iAssociationType = Convert.ToInt32(this.xtlOV.Selection[0].GetDisplayText("ASSOCIATION_TYPE").ToString());
                        if (this.xtlOV.Selection[0].GetDisplayText("DOC_ID_ASSO").ToString() != string.Empty)
                            inDocId = Convert.ToInt32(this.xtlOV.Selection[0].GetDisplayText("DOC_ID_ASSO").ToString());
                        if (this.xtlOV.Selection[0].GetDisplayText("ASSO_VER_NO").ToString() != string.Empty)
                            istrVersion = Convert.ToInt32(this.xtlOV.Selection[0].GetDisplayText("ASSO_VER_NO").ToString());
                        // Viewing needs only View_Old_Versions, unlike copying, which checks
                        // View_Latest_Version and Drawing_Download.
                        if (this.oCsecurity == null) this.oCsecurity = new CSecurity(ref this.oTools);
                        bSecurity = false;
                        bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Document, iOldDocId, oTools.LoginName, CSecurity.SecurityAccess.View_Old_Versions , ref sRemoteName);
                        if (!bSecurity)
                        {
                            MessageBox.Show(sRemoteName, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            oTools.Msg();
                            Cursor.Current = Cursors.WaitCursor;
                            return;
                        }
                        Utilities.DocumentTools ldoc = new Utilities.DocumentTools(ref oTools);
                        // Type 0, labelled MARKUPS by the query, opens through ViewMarkups with
                        // the linked document id. Any other type opens through View_Associated
                        // with the association id and version. For example, a row with
                        // ASSOCIATION_TYPE 2 calls View_Associated(inDocId, istrVersion).
                        if (iAssociationType != 0)
                        {
                            if (ldoc.View_Associated(inDocId, istrVersion, ref sRemoteName) < 0) throw new Exception(sRemoteName);
                        }
                        else
                        {
                            // A negative result from either viewer is turned into an exception so
                            // the catch below shows and logs its message.
                            if (odoc.ViewMarkups(iOldDocId, inDocId, istrVersion, ref sRemoteName) < 0) throw new Exception(sRemoteName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are reported and logged, and the method still reaches the final
                        // status reset.
                        MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        try
                        {
                            oTools.ErrorLog(ex.ToString(), ex.Message, "ViewOldRevisions", this.Name, "Document");
                        }
                        catch
                        {
                        }
                    }
                }
            }
            oTools.Msg();
            Cursor.Current = Cursors.WaitCursor;
			return;
		}
        /// <summary>
        /// Localises this instance.
        /// </summary>
        private void Localise()
        {
            // Localisation is handed to CGuiApi.CustomiseUI with this assembly's name and the form
            // itself.
            CGuiApi loLocalise = new CGuiApi();

            Form PassForm = null;
            String errout = String.Empty;

            try
            {
                PassForm = this;
                // A result other than 1 just returns, and exceptions are swallowed, so the form
                // stays usable even when customisation fails.
                if (loLocalise.CustomiseUI(Assembly.GetExecutingAssembly().GetName().Name, ref PassForm, ref errout) != 1)
                    return;
            }
            catch { }
        }
        #endregion "Methods"

    }
}
