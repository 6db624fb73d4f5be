/*
 * Shows the annotation PDF files attached to one document revision, with the comments stored for
 * the focused file, and lets the user attach, detach, copy and view those files. On load the form
 * creates two datasets and fills the file list through ShowAnnotations. Focusing a file row calls
 * ShowComments. Each action first checks through DocumentTools.IsDocumentExists that the document
 * still exists, then checks permissions where needed, then calls Utilities.DocumentTools. After
 * each change, ManageButtons sets which buttons are enabled, and iEnableEdit set to 0 keeps Attach
 * and Detach disabled.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace Document
{	
	/// <summary>
	/// Form to manage the annotation files of a document revision.
	/// </summary>
	public class frmAnnotations : System.Windows.Forms.Form
	{
		#region "Variable Declaration"
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnView;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Id of the document whose annotations are listed; each query and each existence and
		/// security check uses it.
		/// </summary>
		private int iDocumentID=0;
		/// <summary>
		/// Internal revision number matched against DOC_INFO_ASSO.LINK_OBJECT_INT_REV_NO, so only
		/// this revision's annotation files are listed, and new ones are attached to it.
		/// </summary>
		private int iRevisionNo=0;
		/// <summary>
		/// A value of 0 disables Attach and Detach, both on load and in every ManageButtons call.
		/// Any other value leaves them to ManageButtons.
		/// </summary>
		private int iEnableEdit=0;
		private DevExpress.XtraTreeList.TreeList xtlACF;
		private DevExpress.XtraTreeList.TreeList treeList1;
		/// <summary>
		/// Bound to the DefaultView of oDsAnnotations.Tables[0]. Its selected row supplies
		/// DOC_ID_ASSO and ASSO_ID to every file action.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlListOfFiles;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
		/// <summary>
		/// Bound to oDsComments.Tables[0]. It is reloaded whenever the focused file changes and
		/// cleared after a detach.
		/// </summary>
		private DevExpress.XtraTreeList.TreeList xtlComments;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;
		private System.Windows.Forms.Button btnAttach;
		private System.Windows.Forms.Button btnDetach;
		private System.Windows.Forms.Button btnCopy;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn7;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn8;
		/// <summary>
		/// Read-only memo popup used as the editor of the COMMENT_TEXT column, so long comments can
		/// be read in a 500 by 150 popup without being edited.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit riMEE;
		private System.Windows.Forms.LinkLabel llblRrerequistites;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn9;

		/// <summary>
		/// Shared tools object received by reference from the caller. It supplies status messages,
		/// localisation, data access, the login and user names and error logging.
		/// </summary>
		private Shared.Tools oTools;
		/// <summary>
		/// Created in Load and filled by ShowAnnotations. AttachAnnotation appends a row to its
		/// first table, so ShowAnnotations must have filled it before an attach.
		/// </summary>
		private System.Data.DataSet oDsAnnotations;
		/// <summary>
		/// Holds the comments of the currently selected annotation file and is refilled on each
		/// ShowComments call.
		/// </summary>
		private System.Data.DataSet oDsComments;
		#region NEW CODE
		/// <summary>
		/// Created on first use by attach, detach or view, then reused for later permission checks.
		/// </summary>
		private WSecurity.CSecurity oCsecurity=null;
		/// <summary>
		/// Reset to false before each check, so a failed or thrown check is never mistaken for a
		/// grant.
		/// </summary>
		private bool bSecurity=false;
		#endregion
		#endregion
		#region "Constructor"
        /// <summary>
        /// Parametric Constructor
        /// </summary>
        /// <param name="viDocumentID"></param>
        /// <param name="viRevisionNo"></param>
        /// <param name="viEnableEdit"></param>
        /// <param name="roTools"></param>
        public frmAnnotations(int viDocumentID,int viRevisionNo,int viEnableEdit,ref Shared.Tools roTools)
		{
			
			// Designer controls are built first. The stored ids and the tools object are not used
			// until the Load event.
			InitializeComponent();		
			iDocumentID=viDocumentID;
			iRevisionNo=viRevisionNo;
			iEnableEdit=viEnableEdit;
			// The reference to the caller's tools object is kept, so status messages and settings
			// go through the caller's instance.
			oTools = roTools;
		}
		#endregion

		#region "InitializeComponent"
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Any exception raised while disposing is swallowed, so closing the form never fails.
			try
			{
				if(disposing)
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose(disposing);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAnnotations));
			this.btnExit = new System.Windows.Forms.Button();
			this.btnView = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.xtlACF = new DevExpress.XtraTreeList.TreeList();
			this.treeList1 = new DevExpress.XtraTreeList.TreeList();
			this.xtlListOfFiles = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn7 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.xtlComments = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.riMEE = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
			this.treeListColumn8 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.btnAttach = new System.Windows.Forms.Button();
			this.btnDetach = new System.Windows.Forms.Button();
			this.btnCopy = new System.Windows.Forms.Button();
			this.llblRrerequistites = new System.Windows.Forms.LinkLabel();
			this.treeListColumn9 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			((System.ComponentModel.ISupportInitialize)(this.xtlACF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlListOfFiles)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlComments)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riMEE)).BeginInit();
			this.SuspendLayout();
			// 
			// btnExit
			// 
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnExit, "btnExit");
			this.btnExit.Name = "btnExit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnView
			// 
			resources.ApplyResources(this.btnView, "btnView");
			this.btnView.Name = "btnView";
			this.btnView.Click += new System.EventHandler(this.btnView_Click);
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// xtlACF
			// 
			resources.ApplyResources(this.xtlACF, "xtlACF");
			this.xtlACF.Name = "xtlACF";
			// 
			// treeList1
			// 
			resources.ApplyResources(this.treeList1, "treeList1");
			this.treeList1.Name = "treeList1";
			// 
			// xtlListOfFiles
			// 
			this.xtlListOfFiles.AllowDrop = true;
			this.xtlListOfFiles.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2,
            this.treeListColumn7,
            this.treeListColumn3,
            this.treeListColumn4,
            this.treeListColumn9});
			resources.ApplyResources(this.xtlListOfFiles, "xtlListOfFiles");
			this.xtlListOfFiles.Name = "xtlListOfFiles";
			this.xtlListOfFiles.OptionsMenu.EnableColumnMenu = false;
			this.xtlListOfFiles.OptionsMenu.EnableFooterMenu = false;
			this.xtlListOfFiles.OptionsView.ShowRoot = false;
			this.xtlListOfFiles.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlListOfFiles_FocusedNodeChanged);
			this.xtlListOfFiles.MouseMove += new System.Windows.Forms.MouseEventHandler(this.xtlListOfFiles_MouseMove);
			// 
			// treeListColumn1
			// 
			resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
			this.treeListColumn1.FieldName = "CREATED_ON";
			this.treeListColumn1.Name = "treeListColumn1";
			this.treeListColumn1.OptionsColumn.AllowEdit = false;
			this.treeListColumn1.OptionsColumn.AllowFocus = false;
			this.treeListColumn1.OptionsColumn.AllowMove = false;
			this.treeListColumn1.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn1.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn2
			// 
			resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
			this.treeListColumn2.FieldName = "CREATED_BY";
			this.treeListColumn2.Name = "treeListColumn2";
			this.treeListColumn2.OptionsColumn.AllowEdit = false;
			this.treeListColumn2.OptionsColumn.AllowFocus = false;
			this.treeListColumn2.OptionsColumn.AllowMove = false;
			this.treeListColumn2.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn2.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn7
			// 
			resources.ApplyResources(this.treeListColumn7, "treeListColumn7");
			this.treeListColumn7.FieldName = "USER_NAME";
			this.treeListColumn7.Name = "treeListColumn7";
			this.treeListColumn7.OptionsColumn.AllowEdit = false;
			this.treeListColumn7.OptionsColumn.AllowFocus = false;
			this.treeListColumn7.OptionsColumn.AllowMove = false;
			this.treeListColumn7.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn7.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn3
			// 
			resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
			this.treeListColumn3.FieldName = "ORIGINAL_F_NAME";
			this.treeListColumn3.Name = "treeListColumn3";
			this.treeListColumn3.OptionsColumn.AllowEdit = false;
			this.treeListColumn3.OptionsColumn.AllowFocus = false;
			this.treeListColumn3.OptionsColumn.AllowMove = false;
			this.treeListColumn3.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn3.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn4
			// 
			resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
			this.treeListColumn4.FieldName = "DOC_ID_ASSO";
			this.treeListColumn4.Name = "treeListColumn4";
			this.treeListColumn4.OptionsColumn.AllowEdit = false;
			this.treeListColumn4.OptionsColumn.AllowFocus = false;
			this.treeListColumn4.OptionsColumn.AllowMove = false;
			this.treeListColumn4.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn4.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// xtlComments
			// 
			this.xtlComments.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn5,
            this.treeListColumn6,
            this.treeListColumn8});
			resources.ApplyResources(this.xtlComments, "xtlComments");
			this.xtlComments.Name = "xtlComments";
			this.xtlComments.OptionsMenu.EnableColumnMenu = false;
			this.xtlComments.OptionsMenu.EnableFooterMenu = false;
			this.xtlComments.OptionsView.ShowRoot = false;
			this.xtlComments.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riMEE});
			// 
			// treeListColumn5
			// 
			resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
			this.treeListColumn5.FieldName = "COMMENT_BY";
			this.treeListColumn5.Name = "treeListColumn5";
			this.treeListColumn5.OptionsColumn.AllowEdit = false;
			this.treeListColumn5.OptionsColumn.AllowFocus = false;
			this.treeListColumn5.OptionsColumn.AllowMove = false;
			this.treeListColumn5.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn5.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumn6
			// 
			resources.ApplyResources(this.treeListColumn6, "treeListColumn6");
			this.treeListColumn6.ColumnEdit = this.riMEE;
			this.treeListColumn6.FieldName = "COMMENT_TEXT";
			this.treeListColumn6.Name = "treeListColumn6";
			this.treeListColumn6.OptionsColumn.AllowEdit = false;
			this.treeListColumn6.OptionsColumn.AllowFocus = false;
			this.treeListColumn6.OptionsColumn.AllowMove = false;
			this.treeListColumn6.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn6.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// riMEE
			// 
			resources.ApplyResources(this.riMEE, "riMEE");
			this.riMEE.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riMEE.Buttons"))))});
			this.riMEE.Name = "riMEE";
			this.riMEE.PopupFormSize = new System.Drawing.Size(500, 150);
			this.riMEE.ReadOnly = true;
			this.riMEE.ShowIcon = false;
			// 
			// treeListColumn8
			// 
			resources.ApplyResources(this.treeListColumn8, "treeListColumn8");
			this.treeListColumn8.FieldName = "COMMENT_ID";
			this.treeListColumn8.Name = "treeListColumn8";
			this.treeListColumn8.OptionsColumn.AllowEdit = false;
			this.treeListColumn8.OptionsColumn.AllowFocus = false;
			this.treeListColumn8.OptionsColumn.AllowMove = false;
			this.treeListColumn8.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn8.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// btnAttach
			// 
			resources.ApplyResources(this.btnAttach, "btnAttach");
			this.btnAttach.Name = "btnAttach";
			this.btnAttach.Click += new System.EventHandler(this.btnAttach_Click);
			// 
			// btnDetach
			// 
			resources.ApplyResources(this.btnDetach, "btnDetach");
			this.btnDetach.Name = "btnDetach";
			this.btnDetach.Click += new System.EventHandler(this.btnDetach_Click);
			// 
			// btnCopy
			// 
			resources.ApplyResources(this.btnCopy, "btnCopy");
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// llblRrerequistites
			// 
			resources.ApplyResources(this.llblRrerequistites, "llblRrerequistites");
			this.llblRrerequistites.Name = "llblRrerequistites";
			this.llblRrerequistites.TabStop = true;
			this.llblRrerequistites.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblRrerequistites_LinkClicked);
			// 
			// treeListColumn9
			// 
			resources.ApplyResources(this.treeListColumn9, "treeListColumn9");
			this.treeListColumn9.FieldName = "ASSO_ID";
			this.treeListColumn9.Name = "treeListColumn9";
			this.treeListColumn9.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumn9.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// frmAnnotations
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnExit;
			this.Controls.Add(this.xtlComments);
			this.Controls.Add(this.llblRrerequistites);
			this.Controls.Add(this.btnCopy);
			this.Controls.Add(this.btnDetach);
			this.Controls.Add(this.btnAttach);
			this.Controls.Add(this.xtlListOfFiles);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnView);
			this.Controls.Add(this.label2);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAnnotations";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmAnnotations_Load);
			((System.ComponentModel.ISupportInitialize)(this.xtlACF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlListOfFiles)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtlComments)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riMEE)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region"View Load"
        /// <summary>
        /// This Load is used to call methods during load of page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void frmAnnotations_Load(object sender, System.EventArgs e)
		{
			try
			{
				// CREATED_ON values are shown as dates in the user's local date format from
				// oTools.
				treeListColumn1.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
				treeListColumn1.Format.FormatString = this.oTools.sLocalDateFormat;
				#region "Initialize variables"
				oTools.Msg("Initialising");
				Cursor.Current=Cursors.WaitCursor;
				Shared.WidowsXP.XPVisualize(this);
				oTools.Localize(this,Shared.Enumerators.FormID.frmAnnotationsForm);
				// Both datasets must exist before ShowAnnotations and ShowComments pass them by
				// reference to GetData.
				oDsAnnotations=new System.Data.DataSet();
				oDsComments=new System.Data.DataSet();
				// Disables editing before the list loads. ManageButtons applies the same rule
				// again after every refresh.
				if(iEnableEdit==0)
				{
					btnAttach.Enabled=false;
					btnDetach.Enabled=false;
				}
				#endregion
				// Loads the file list. It returns early with a message if the document is gone or
				// the query fails.
				ShowAnnotations();
                this.Localise();
				oTools.Msg();
				Cursor.Current=Cursors.Default;
				#region "NEW CODE"
				// Hands the form, the executing module's file name and the form's Name to
				// CWEIManager.Initialise. Nothing else in the form depends on its return code.
				Shared.CWEIManager objCWEIManager = null;
				object objCaller = null;
				objCWEIManager = new Shared.CWEIManager(ref oTools);
				objCaller = this;
				string strError = string.Empty;
				// Any exception anywhere in Load is swallowed by the empty catch below.
				if (objCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref objCaller, ref strError) == (int)Shared.NucleusEnumerators.RETURN_CODE.SUCCESS)
				{
				}
				#endregion
			}
			catch  
			{
			}
		}
		#endregion
    
		#region "Exit Buttom"
        /// <summary>
        /// Clicking "Exit Button", closes the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// The same button is also the form's CancelButton with DialogResult.Cancel, so
			// pressing Escape closes the dialog as well.
			Close();
		}
		#endregion

        #region"Attach"
        /// <summary>
        /// This button is used to call an events to Attach Annotation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnAttach_Click(object sender, System.EventArgs e)
		{
			// Every button handler follows the same pattern: show a status message and a wait
			// cursor, run the action, then clear both.
			oTools.Msg("Initialising");
			Cursor.Current=Cursors.WaitCursor;
			AttachAnnotation();
			oTools.Msg();
			Cursor.Current=Cursors.Default;
		}
		#endregion

        #region"Detach"
        /// <summary>
        /// This button is used to call an events to Detach Annotation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnDetach_Click(object sender, System.EventArgs e)
		{
			// The Detach action asks for confirmation and checks two permissions before anything
			// is removed.
			oTools.Msg("Initialising");
			Cursor.Current=Cursors.WaitCursor;
			DetachAnnotation();
			oTools.Msg();
			Cursor.Current=Cursors.Default;
		}
        #endregion

        #region"View"
        /// <summary>
        /// This button is used to call an event to View Annotation file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnView_Click(object sender, System.EventArgs e)
		{
			// Viewing requires the VIEWDOCUMENT permission, which ViewAnnotationFile checks
			// itself.
			oTools.Msg("Initialising");
			Cursor.Current=Cursors.WaitCursor;
			ViewAnnotationFile();
			oTools.Msg();
			Cursor.Current=Cursors.Default;
		}
        #endregion

        #region"Copy"
        /// <summary>
        /// This button is used to call an event to copy annotation file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			// Copying has no permission check of its own and is not limited by iEnableEdit.
			oTools.Msg("Initialising");
			Cursor.Current=Cursors.WaitCursor;
			CopyAnnotationFile();
			oTools.Msg();
			Cursor.Current=Cursors.Default;
		}
        #endregion

        #region"List files"
        /// <summary>
        /// This event is used to call methods, when nodes are focussed in Files list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void xtlListOfFiles_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
		{
            // Any change of focus in the file list reloads the comments. ShowComments returns
            // early when there are no rows or no selection.
            oTools.Msg("Reading comments...");
            Cursor.Current = Cursors.WaitCursor;
            ShowComments();
            oTools.Msg();
            Cursor.Current = Cursors.Default;
		}
        #endregion

        #region"Prerequisites"
        /// <summary>
        /// This event is used to display Help for 'Prerequisites for reading annotations'
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void llblRrerequistites_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
// Fixed help text, shown in a modal Utilities.frmHelp window when the link is clicked.
String sHelpText="Prerequisites for reading annotations\r\n\r\nYou need to have 'Acrobat Professional' installed in your system to create and read annotations from a '.PDF' file.  While you attach '.PDF' files system will try to read and save annotations populated inside the selected file.  Even though the system failed to read annotations (It may happen if you do not have 'Acrobat Professional' installed in your system) you can attach the file and later users with sufficient permission can view the attached files";
			try
			{
				Utilities.frmHelp fHelp=new Utilities.frmHelp(sHelpText);
				fHelp.ShowDialog();
			}
			catch
			{
			}
		}
        #endregion

        #region"Mouse move"
        /// <summary>
        /// This event is used to handle some events on mouse Move
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void xtlListOfFiles_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
			}
			catch
			{
			}	
		}
        #endregion
       
        #region"Show Annotations"
        /// <summary>
        /// This methods is used to show annotations
        /// </summary>
        private void ShowAnnotations()
		{
			// Fills oDsAnnotations with the annotation associations of this document revision and
			// binds it to xtlListOfFiles.
			bool bAvailable=false;
			int iRetVal=-1;
			string sErrorMsg="";
			string[] sParameter=new string[1];
			try
			{
				Document.DocumentTools oDocumentTools=new Document.DocumentTools(ref oTools);
				// Every path that fails shows a message box and returns, leaving the list as it
				// was.
				iRetVal=oDocumentTools.IsDocumentExists(iDocumentID, ref bAvailable,ref sErrorMsg);
				if(iRetVal!=(int)Shared.NucleusEnumerators.RETURN_CODE.SUCCESS)
				{
					System.Windows.Forms.MessageBox.Show(sErrorMsg,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				if(!bAvailable)
				{
	//If not exists
					System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1657"),703000,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				// The inner join to FILE_INDEX supplies the file name. The left join to USER_MSTR
				// keeps rows whose creator has no user record, and their USER_NAME is then null.
				// ISNULL makes a null LINK_OBJECT_TYPE count as 0, so such rows never match the
				// DOCUMENT type. All values put into the text are integers.
				sParameter[0]="*, SELECT DOC_INFO_ASSO.DOC_ID_ASSO,DOC_INFO_ASSO.ASSO_ID, FILE_INDEX.ORIGINAL_F_NAME, DOC_INFO_ASSO.CREATED_BY, DOC_INFO_ASSO.CREATED_ON, USER_MSTR.USER_NAME,DOC_INFO_ASSO.LINK_OBJECT_INT_REV_NO FROM DOC_INFO_ASSO  " + 
								" INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO_ASSO.FILE_ID " + 
								" LEFT OUTER JOIN USER_MSTR ON DOC_INFO_ASSO.CREATED_BY = USER_MSTR.LOGIN_NAME" + 
								" WHERE DOC_INFO_ASSO.LINK_OBJECT_ID = "+ iDocumentID.ToString()+" AND ISNULL(DOC_INFO_ASSO.LINK_OBJECT_TYPE,0) = "+ ((int)Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT).ToString()+" AND DOC_INFO_ASSO.LINK_OBJECT_INT_REV_NO = "+ iRevisionNo.ToString()+" AND DOC_INFO_ASSO.ASSOCIATION_TYPE = "+ ((int)Shared.NucleusEnumerators.AssociationType.ANNOTATION_FILE).ToString();
				// GetData fills oDsAnnotations by reference. A non-success code means sErrorMsg
				// holds the text to show.
				iRetVal=oTools.GetData(oTools.Native, sParameter, ref oDsAnnotations, ref sErrorMsg);
				if(iRetVal!=(int)Shared.NucleusEnumerators.RETURN_CODE.SUCCESS)
				{
					System.Windows.Forms.MessageBox.Show(sErrorMsg,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				// A null dataset and an empty table collection both show message M_1525, with
				// different numeric codes.
				if(oDsAnnotations==null)
				{
					System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1525"),703001,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				if(oDsAnnotations.Tables.Count==0)
				{
					System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1525"),703002,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				// ASSO_ID is made the primary key, so each association appears at most once in the
				// table.
				oDsAnnotations.Tables[0].PrimaryKey=new DataColumn[]{oDsAnnotations.Tables[0].Columns["ASSO_ID"]};
				xtlListOfFiles.KeyFieldName="ASSO_Id";
				// Binding to the DefaultView means rows added to or removed from the table later
				// show up in the list without another query.
				xtlListOfFiles.DataSource=oDsAnnotations.Tables[0].DefaultView;
				ManageButtons();
			}
			catch(Exception exc)
			{
				System.Windows.Forms.MessageBox.Show(exc.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(exc.ToString(),exc.Message,"ShowAnnotations",this.Name,"Document");
				}
				catch
				{
				}
			}	
		}
        #endregion

        #region"Show Comments"
        /// <summary>
        /// This methods is used to show comments.
        /// </summary>
        private void ShowComments()
		{
			// Loads the comments of the file selected in xtlListOfFiles into oDsComments and binds
			// them to xtlComments.
			bool bAvailable=false;
			int iRetVal=-1;
			int iDocIDAsso=0;
			string sErrorMsg="";
			string[] sCommandArray=new string[1];
			try
			{
				// With no rows or no selection there is nothing to read, so the method returns
				// without a message.
				if(xtlListOfFiles.Nodes.Count==0)
					return;
				if(xtlListOfFiles.Selection.Count==0)
					return;
				// Scrolls the selected file into view before its comments are loaded.
				if(xtlListOfFiles.Selection[0] != null ) 
					xtlListOfFiles.MakeNodeVisible(xtlListOfFiles.Selection[0]);
				DocumentTools oDocumentTools=new DocumentTools(ref oTools);
				iRetVal=oDocumentTools.IsDocumentExists(iDocumentID, ref bAvailable,ref sErrorMsg);
				if(iRetVal!=(int)Shared.NucleusEnumerators.RETURN_CODE.SUCCESS)
				{
					System.Windows.Forms.MessageBox.Show(sErrorMsg,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				if(!bAvailable)
				{
	//If not exists
					System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1657"),703003,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}

                // Convert.ToInt32 throws on an empty or null-valued cell. The catch below then
                // shows the exception message and logs it.
                iDocIDAsso = System.Convert.ToInt32(xtlListOfFiles.Selection[0]["DOC_ID_ASSO"].ToString().Trim());
                int iAssoID = System.Convert.ToInt32(xtlListOfFiles.Selection[0]["ASSO_ID"].ToString().Trim());

				// The comments are selected only by the association id of the selected row.
				sCommandArray[0]="*, SELECT COMMENT_ID, COMMENT_BY, COMMENT_TEXT,ASSO_ID FROM DOC_ANNOT_COMMENTS"+
					" WHERE ASSO_ID = "+ iAssoID.ToString();
				iRetVal=oTools.GetData(oTools.Native, sCommandArray, ref oDsComments, ref sErrorMsg);
				if(iRetVal!=(int)Shared.NucleusEnumerators.RETURN_CODE.SUCCESS)
				{
					System.Windows.Forms.MessageBox.Show(sErrorMsg,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				if(oDsComments==null)
				{
					System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1526"),703004,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				if(oDsComments.Tables.Count==0)
				{
					System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1526"),703005,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				// The composite key of COMMENT_ID and ASSO_ID lets the same comment id appear
				// under different associations.
				oDsComments.Tables[0].PrimaryKey=new DataColumn[]{oDsComments.Tables[0].Columns["COMMENT_ID"],oDsComments.Tables[0].Columns["ASSO_ID"]};
				foreach(DataRow oRow in oDsComments.Tables[0].Rows)
				{
					// Bare line feeds are widened to CR LF so the memo editor shows line breaks.
					// For example "a\nb" becomes "a\r\nb". Text that already has "\r\n" becomes
					// "\r\r\n".
					oRow["COMMENT_TEXT"]=oRow["COMMENT_TEXT"].ToString().Replace("\n","\r\n");
				}
				// Accepts the text edits above so the rows are not left marked as modified.
				oDsComments.AcceptChanges();
				xtlComments.KeyFieldName="COMMENT_Id";
				xtlComments.DataSource=oDsComments.Tables[0].DefaultView;
				ManageButtons();
			}
			catch(Exception exc)
			{
				System.Windows.Forms.MessageBox.Show(exc.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(exc.ToString(),exc.Message,"ShowComments",this.Name,"Document");
				}
				catch
				{
				}
			}		
		}
        #endregion

        #region"Atach Annotation"
        /// <summary>
        /// This methods is used to attach annotations.
        /// </summary>
        private void AttachAnnotation()
		{
			// Lets the user pick a PDF and tries to read its annotations. It stores the file as an
			// ANNOTATION_FILE association of this revision, together with any comments read, then
			// adds a matching row to the local list.
			bool bExist=false;
			int iRetVal=-1;
			int iDocIDAsso=0;
			string sErrorMsg="";
			string sSQLDateFormat="", Keyword="", strFormName="";
			DateTime dtServerDateTime=new DateTime();
			DataRow oNewRow;

			DataSet oDSAssociate=new DataSet();
			DataSet oDsReadAnnotations=new DataSet();
            
			try
			{
				// This status text and cursor are reset in the finally block, including after
				// every early return.
				oTools.Msg("Select a '.PDF' file...");
				System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.WaitCursor;
				#region "Check Document existance"
				Document.DocumentTools oDocumentTools=new Document.DocumentTools(ref oTools);
				iRetVal=oDocumentTools.IsDocumentExists(iDocumentID, ref bExist,ref sErrorMsg);
				if(iRetVal!=(int)Shared.NucleusEnumerators.RETURN_CODE.SUCCESS)
				{
					System.Windows.Forms.MessageBox.Show(sErrorMsg,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				if(!bExist)
				{
	//If not exists
					System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1657"),703006,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				#endregion
                #region "New Code"
                // The security object is created on first use and reused afterwards.
                if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                bSecurity = false;
                // Attaching needs RESPONDTOKEY access on the document for the current login.
                bSecurity=oCsecurity.SM_CheckSecurity((Shared.NucleusEnumerators.Nucleus_Objects)Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT,iDocumentID,oTools.LoginName,WSecurity.CSecurity.SecurityAccess.RESPONDTOKEY,ref sErrorMsg);
				if (bSecurity == false)
				{
					// If the check gives no reason, the generic message M_4720 is used instead.
					if (string.IsNullOrEmpty(sErrorMsg))
						sErrorMsg = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4720"),703007,true);
					System.Windows.Forms.MessageBox.Show(sErrorMsg,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				#endregion
				// One existing file, filtered to *.pdf. RestoreDirectory puts the working
				// directory back after the dialog closes.
				OpenFileDialog oFd=new OpenFileDialog();
				oFd.RestoreDirectory=true;
				oFd.FileName=string.Empty;
				oFd.CheckFileExists=true;
				oFd.CheckPathExists=true;
				oFd.Multiselect=false;
				oFd.DefaultExt="pdf";
				oFd.Filter = "Markup Files (*.pdf)|*.pdf";
				// Cancelling the dialog returns silently. The finally block still clears the
				// status and the cursor.
				if(oFd.ShowDialog()==DialogResult.Cancel)
				{
					return;
				}
				strFormName=oFd.FileName;
				oFd.Dispose();
                
				// The name is checked again after the dialog: it must not be blank, the file must
				// exist, and its extension must be .pdf in any letter case (".Pdf" passes through
				// ToUpper).
				if(strFormName.Trim().Equals(""))
				{
					System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3679"),703008,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				//Check whether the file exists or not
				if(!System.IO.File.Exists(strFormName.Trim()))
				{
					System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3678"),703009,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				//Check whether the selected file is PDF file or not
				if(!System.IO.Path.GetExtension(strFormName).ToString().Trim().ToUpper().Equals(".PDF"))
				{
					System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2556"),703010,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
                
				oTools.Msg("Reading annotations from the selected file...");
				Cursor.Current=Cursors.WaitCursor;
				AppLink.Acrobat_Interface oPDFFormExtractor = new AppLink.Acrobat_Interface();
				// Annotations are read into oDsReadAnnotations. A failure here does not stop the
				// attach by itself.
				iRetVal=oPDFFormExtractor.Read_Annotations(strFormName,ref oDsReadAnnotations, ref sErrorMsg);
				if(iRetVal!=(int)Shared.NucleusEnumerators.RETURN_CODE.SUCCESS)
				{
					string strMessage = "Reading annotations from the selected file failed.\nYou may need 'Adobe Acrobat Professional' for creating and reading annotations\n\nDo you want to attach the annotation file without saving comments in 'WRENCH'?";
					// On a read failure the user may still attach the file without comments. No is
					// the default button, and choosing it ends the attach.
					if(System.Windows.Forms.MessageBox.Show(oTools.GetMessage(strMessage,703011,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question,System.Windows.Forms.MessageBoxDefaultButton.Button2)==DialogResult.No)
					{
						return;
					}
				}

				Utilities.DocumentTools oDocTools=new Utilities.DocumentTools(ref oTools);
				// Get_Associated supplies oDSAssociate, whose first table receives the new
				// association row.
				iRetVal=oDocTools.Get_Associated(ref oDSAssociate,ref sErrorMsg);
				if(iRetVal!=(int)Shared.NucleusEnumerators.RETURN_CODE.SUCCESS)
				{
					System.Windows.Forms.MessageBox.Show(sErrorMsg,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				oNewRow=oDSAssociate.Tables[0].NewRow();
				oNewRow["ASSOCIATION_TYPE"]=(int)Shared.NucleusEnumerators.AssociationType.ANNOTATION_FILE; 
                oNewRow["LINK_OBJECT_ID"]=iDocumentID;
				oNewRow["LINK_OBJECT_INT_REV_NO"]=iRevisionNo;
				oNewRow["LINK_OBJECT_TYPE"]=(int)Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT;
				oNewRow["DESCRIPTION"]="Annotation File";
				// Version, run and routing ids are set to -1 because this association belongs to a
				// document revision, not to any of those.
				oNewRow["LINK_OBJECT_VER_NO"]=-1;
				oNewRow["RUN_ID"]=-1;
				oNewRow["ROUTING_ID"]=-1;
				oNewRow["ROUTING_SUB_ID"]=-1;
				oDSAssociate.Tables[0].Rows.Add(oNewRow);
				oDSAssociate.AcceptChanges();
				// A comment table is added only when at least one annotation was read. Otherwise
				// only the association row is passed on.
				if(oDsReadAnnotations != null && oDsReadAnnotations.Tables.Count>0 && oDsReadAnnotations.Tables[0].Rows.Count>0)
				{
					#region "Set the variables for SQL Command"
					// The new table is addressed as Tables[1], which is the added table only when
					// Get_Associated returned exactly one table.
					oDSAssociate.Tables.Add();
					if (!oDSAssociate.Tables[1].Columns.Contains("COMMENT_TEXT"))
						oDSAssociate.Tables[1].Columns.Add("COMMENT_TEXT");
					if (!oDSAssociate.Tables[1].Columns.Contains("TITLE"))
						oDSAssociate.Tables[1].Columns.Add("TITLE");
					foreach(DataRow dr in oDsReadAnnotations.Tables[0].Rows)
					{
						oNewRow = null;
						oNewRow=oDSAssociate.Tables[1].NewRow();
						Keyword=dr["CONTENTS"].ToString();
						// Contents longer than 2048 characters are cut to their first 2047. For
						// example, 3000 characters become 2047, while exactly 2048 are kept whole.
						if(Keyword.Length>2048)//Annot: Length restriction is 2048
						{
							Keyword=Keyword.Substring(0,2047);
						}
						oNewRow["COMMENT_TEXT"]= Keyword;
						// Only TITLE passes through CompileSQL here. COMMENT_TEXT is stored as
						// read, apart from the length cut.
						oNewRow["TITLE"]= oTools.CompileSQL(dr["TITLE"].ToString());
						oDSAssociate.Tables[1].Rows.Add(oNewRow);
						oDSAssociate.AcceptChanges();
					}
					#endregion
				}
				// Add_Associated receives the local file path and both tables. A failure shows its
				// message and stops before the local list changes.
				iRetVal=oDocTools.Add_Associated(strFormName,ref oDSAssociate,ref sErrorMsg);
				if(iRetVal!=(int)Shared.NucleusEnumerators.RETURN_CODE.SUCCESS)
				{
					System.Windows.Forms.MessageBox.Show(sErrorMsg,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				// The new ids are read back from the first row of table 0, so this depends on
				// Add_Associated storing them there. An empty value makes Convert.ToInt32 throw,
				// and the catch reports it.
				iDocIDAsso = System.Convert.ToInt32(oDSAssociate.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString());
				int iAssoID=0;
    			iAssoID = oTools.ConvertToInt(oDSAssociate.Tables[0].Rows[0]["ASSO_ID"].ToString());
				// The server date is fetched as text. A failure is thrown so the catch block
				// reports and logs it.
				iRetVal=oTools.GetDate(ref sSQLDateFormat,ref sErrorMsg);
				if(iRetVal!=(int)Shared.NucleusEnumerators.RETURN_CODE.SUCCESS)
				{
					throw(new Exception(sErrorMsg));
				}
				dtServerDateTime=Convert.ToDateTime(sSQLDateFormat);
				sSQLDateFormat=dtServerDateTime.ToString("yyyy/MM/dd HH:mm",System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
			
				oNewRow = null;
				// The new association is added to the bound table locally instead of running the
				// list query again. Its values match the query's columns, with CREATED_ON set to
				// the server date.
				oNewRow=oDsAnnotations.Tables[0].NewRow();
				oNewRow["DOC_ID_ASSO"]=iDocIDAsso;
				oNewRow["ASSO_ID"] = iAssoID;
				oNewRow["ORIGINAL_F_NAME"]=System.IO.Path.GetFileName(strFormName);
				oNewRow["CREATED_BY"]=oTools.CompileSQL(oTools.LoginName);
				oNewRow["CREATED_ON"]=Convert.ToDateTime(sSQLDateFormat).ToString("dd-MMM-yyyy",System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
				oNewRow["USER_NAME"]=oTools.CompileSQL(oTools.UserName);
				oDsAnnotations.Tables[0].Rows.Add(oNewRow);
				// AcceptChanges marks the added row as unchanged, so it does not stay pending in
				// oDsAnnotations.
				oDsAnnotations.AcceptChanges();
				// Reloads the comments from the current selection, then updates the button states
				// now that the list has at least one row.
				ShowComments();
				ManageButtons();
			}
			catch(Exception exc)
			{
				System.Windows.Forms.MessageBox.Show(exc.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(exc.ToString(),exc.Message,"AttachAnnotation",this.Name,"Document");
				}
				catch
				{
				}
			}
			finally
			{
				// Runs on success, on early return and after an exception, so the status bar and
				// cursor are always reset.
				oTools.Msg();
				//Set the Mouse Pointer 
				System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;
			}
		}
		#endregion

        #region"Remove Annotation File"
        /// <summary>
        /// This methods is used to detach annotations.
        /// </summary>
        private void DetachAnnotation()
		{
			// Removes the selected annotation association and its comments after two permission
			// checks and a confirmation, then removes the row from the list and clears the
			// comments.
			bool bExist=false;
			int iRetVal=-1;
			int iDocIDAsso=0;
			string sMessageBuff="";
			string sErrorMsg="";
			try
			{
				DocumentTools oDocumentTools=new DocumentTools(ref oTools);
				iRetVal=oDocumentTools.IsDocumentExists(iDocumentID, ref bExist,ref sErrorMsg);
				if(iRetVal!=(int)Shared.NucleusEnumerators.RETURN_CODE.SUCCESS)
				{
					System.Windows.Forms.MessageBox.Show(sErrorMsg,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				if(!bExist)
				{
	//If not exists
					System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17340"),703012,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				#region "Check Security"
				//'Check security 
				WSecurity.Tools oSecTools=new WSecurity.Tools(ref oTools);
                if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                bSecurity = false;
				bool bDependency=false;
                // Detaching needs both RESPONDTOKEY and REMOVEDOCUMENT access. Both checks write
                // to the same sErrorMsg.
                bSecurity=oCsecurity.SM_CheckSecurity((Shared.NucleusEnumerators.Nucleus_Objects)Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT,iDocumentID,oTools.LoginName,WSecurity.CSecurity.SecurityAccess.RESPONDTOKEY,ref sErrorMsg);
                bDependency=oCsecurity.SM_CheckSecurity((Shared.NucleusEnumerators.Nucleus_Objects)Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT,iDocumentID,oTools.LoginName,WSecurity.CSecurity.SecurityAccess.REMOVEDOCUMENT,ref sErrorMsg);
				// If either permission is missing, the generic message M_4720 is shown, whatever
				// reason the checks returned.
				if(bSecurity==false || bDependency == false)
				{
					System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4720"),703013,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				#endregion
				// An empty list or missing selection ends the method silently after the checks
				// above have run.
				if(xtlListOfFiles.Nodes.Count==0)
				{
					return;
				}
				if(xtlListOfFiles.Selection.Count==0)
				{
					return;
				}
                            
				iDocIDAsso = System.Convert.ToInt32(xtlListOfFiles.Selection[0]["DOC_ID_ASSO"].ToString());
				int iAssoID=System.Convert.ToInt32(xtlListOfFiles.Selection[0]["ASSO_ID"].ToString());
				sMessageBuff="Are you sure to remove the selected annotation file and its comments?";
				// No is the default button, so pressing Enter keeps the file.
				if(System.Windows.Forms.MessageBox.Show(oTools.GetMessage(sMessageBuff,703014,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question,System.Windows.Forms.MessageBoxDefaultButton.Button2)==System.Windows.Forms.DialogResult.No)
				{
					return;
				}

				Utilities.DocumentTools oDocTools=new Utilities.DocumentTools(ref oTools);
				// The association is removed on the server by ASSO_ID. The local list is touched
				// only after that succeeds.
				iRetVal=oDocTools.Remove_Associated(iAssoID, ref sErrorMsg);
				if(iRetVal!=(int)Shared.NucleusEnumerators.RETURN_CODE.SUCCESS)
				{
					System.Windows.Forms.MessageBox.Show(sErrorMsg,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				// The selected node is removed from the bound list. EndCurrentEdit and
				// AcceptChanges then commit whatever that changed in oDsAnnotations.
				xtlListOfFiles.Nodes.Remove(xtlListOfFiles.Selection[0]);
				xtlListOfFiles.EndCurrentEdit();
				oDsAnnotations.AcceptChanges();
				// The comments shown belonged to the removed file, so they are cleared and not
				// reloaded.
				xtlComments.Nodes.Clear();
				ManageButtons();
			}
			catch(Exception exc)
			{
				System.Windows.Forms.MessageBox.Show(exc.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(exc.ToString(),exc.Message,"DetachAnnotation",this.Name,"Document");
				}
				catch
				{
				}
			}
		}
        #endregion

        #region"Copy Annotation File"
        /// <summary>
        /// This methods is used to copy annotations.
        /// </summary>
        private void CopyAnnotationFile()
		{
			// Asks Utilities.DocumentTools to copy the selected annotation file, identified by its
			// DOC_ID_ASSO.
			bool bExist=false;
			int iRetVal=-1;
			int iDocIDAsso=0;
			string sErrorMsg="";
            int iObjId = 1; //Since this is Annotation file
			try
			{
				DocumentTools oDocumentTools=new DocumentTools(ref oTools);
				iRetVal=oDocumentTools.IsDocumentExists(iDocumentID, ref bExist,ref sErrorMsg);
				if(iRetVal!=(int)Shared.NucleusEnumerators.RETURN_CODE.SUCCESS)
				{
					System.Windows.Forms.MessageBox.Show(sErrorMsg,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				if(!bExist)
				{
	//If not exists
					System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1657"),703015,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				// An empty list or missing selection ends the copy silently.
				if(xtlListOfFiles.Nodes.Count==0)
				{
					return;
				}
				if(xtlListOfFiles.Selection.Count==0)
				{
					return;
				}
                            
				iDocIDAsso = System.Convert.ToInt32(xtlListOfFiles.Selection[0]["DOC_ID_ASSO"].ToString());
				Utilities.DocumentTools oDocTools=new Utilities.DocumentTools(ref oTools);
				// Copy_Associated takes the DOC_ID_ASSO of the selected row and the object kind 1.
				// The list is not refreshed afterwards.
				iRetVal=oDocTools.Copy_Associated(iDocIDAsso,iObjId,ref sErrorMsg);
				if(iRetVal!=(int)Shared.NucleusEnumerators.RETURN_CODE.SUCCESS)
				{
					System.Windows.Forms.MessageBox.Show(sErrorMsg,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
			}
			catch(Exception exc)
			{
				System.Windows.Forms.MessageBox.Show(exc.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(exc.ToString(),exc.Message,"CopyAnnotationFile",this.Name,"Document");
				}
				catch
				{
				}
			}
		}
        #endregion

        #region "View Annotation File"
        /// <summary>
        /// This methods is used to view annotations.
        /// </summary>
        private void ViewAnnotationFile()
		{
			// Checks that the document exists, runs a revision lookup for the selected association
			// and requires VIEWDOCUMENT permission, then opens the file through View_Associated.
			bool bExist=false;
			int iRetVal=-1;
			int iDocIDAsso=0;
			string sErrorMsg="";
            string[] sParameter = new string[1];
            DataSet oDs = new DataSet();
            bool bChk = false;
			try
			{
				#region "Check Existance"
				DocumentTools oDocumentTools=new DocumentTools(ref oTools);
				iRetVal=oDocumentTools.IsDocumentExists(iDocumentID, ref bExist,ref sErrorMsg);
				if(iRetVal!=(int)Shared.NucleusEnumerators.RETURN_CODE.SUCCESS)
				{
					System.Windows.Forms.MessageBox.Show(sErrorMsg,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				if(!bExist)
				{
					//If not exists
					System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17340"),703017,true),oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
                #endregion
				// An empty list or missing selection ends the view silently.
				if(xtlListOfFiles.Nodes.Count==0)
				{
					return;
				}
				if(xtlListOfFiles.Selection.Count==0)
				{
					return;
				}
				#region "Get file and download"
				iDocIDAsso = System.Convert.ToInt32(xtlListOfFiles.Selection[0]["DOC_ID_ASSO"].ToString());
                int iAssoID=System.Convert.ToInt32(xtlListOfFiles.Selection[0]["ASSO_ID"].ToString());

				#region "Check document exists or Not"
                // Looks up the DOC_INFO_REV row of the revision this association is linked to,
                // joined on document id and internal revision number.
                sParameter[0] = "*,SELECT DR.IDOC_ID, DR.INT_REV_NO FROM DOC_INFO_REV DR INNER JOIN DOC_INFO_ASSO DA" +
                    "  ON DR.IDOC_ID = DA.LINK_OBJECT_ID AND DA.LINK_OBJECT_INT_REV_NO = DR.INT_REV_NO WHERE DA.ASSO_ID = "+iAssoID.ToString();

                iRetVal = oTools.GetData(oTools.Native, sParameter, ref oDs, ref sErrorMsg);
                // A failed lookup ends the method without any message.
                if (iRetVal != (int)Shared.NucleusEnumerators.RETURN_CODE.SUCCESS) return;
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                { bChk = true; }
                else
                { bChk = false; }//Reference document not found in objects
                // The VIEWDOCUMENT check runs whether or not the join above finds the revision that
                // the association points to.
                if (oCsecurity == null) oCsecurity = new WSecurity.CSecurity(ref oTools);
                bSecurity = false;
                // Viewing requires VIEWDOCUMENT access on the document for the current login.
                bSecurity = oCsecurity.SM_CheckSecurity(
                    (Shared.NucleusEnumerators.Nucleus_Objects)Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, iDocumentID, oTools.LoginName,
                    WSecurity.CSecurity.SecurityAccess.VIEWDOCUMENT, ref sErrorMsg);
                if (bSecurity == false)
                {
                    // If the check gives no reason, the generic message M_4720 is used instead.
                    if (string.IsNullOrEmpty(sErrorMsg))
                        sErrorMsg = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4720"), 703016, true);
                    System.Windows.Forms.MessageBox.Show(sErrorMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation); return;
                }
                #endregion                

				Utilities.DocumentTools oDocTools=new Utilities.DocumentTools(ref oTools);
				// The file is opened by its DOC_ID_ASSO, not by its ASSO_ID.
				iRetVal=oDocTools.View_Associated(iDocIDAsso, ref sErrorMsg);
				if(iRetVal!=(int)Shared.NucleusEnumerators.RETURN_CODE.SUCCESS)
				{
					System.Windows.Forms.MessageBox.Show(sErrorMsg,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				#endregion
			}
			catch(Exception exc)
			{
				System.Windows.Forms.MessageBox.Show(exc.Message,oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(exc.ToString(),exc.Message,"ViewAnnotationFile",this.Name,"Document");
				}
				catch
				{
				}
			}
		}
        #endregion

        #region"Manage Buttons"
        /// <summary>
        /// This methods is used to manage buttons.
        /// </summary>
        private void ManageButtons()
		{
			// Sets the enabled state of the four buttons from the row count and iEnableEdit. Any
			// exception is swallowed.
			try
			{
				// With no rows only Attach is enabled, since every other action needs a selected
				// file.
				if(xtlListOfFiles.Nodes.Count==0)
				{
					btnAttach.Enabled=true;
					btnCopy.Enabled=false;
					btnDetach.Enabled=false;
					btnView.Enabled=false;
				}
				else
				{
					btnAttach.Enabled=true;
					btnCopy.Enabled=true;
					btnDetach.Enabled=true;
					btnView.Enabled=true;
				}
				// Applied last, so it overrides both branches. For example, with iEnableEdit 0 and
				// three rows, Copy and View are enabled while Attach and Detach are disabled.
				if(iEnableEdit==0)
				{
					btnAttach.Enabled=false;
					btnDetach.Enabled=false;
				}
			}
			catch
			{
			}
        }
        #endregion

        #region Localise


        /// <summary>
        ///  This function is used to localise the controls 
        /// </summary>
        private void Localise()
		{
			// Passes the form by reference to CGuiApi.CustomiseUI under the assembly's simple
			// name, which has no file extension, unlike the module file name used in Load.
			Shared.CGuiApi oApi = new Shared.CGuiApi();
			Form frmForm=null;
			string sError=string.Empty;
			try
			{
				frmForm=this;
				// The early return is the last statement, so the result changes nothing, and any
				// exception is swallowed.
				if(oApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,ref frmForm, ref sError)!= Convert.ToInt32(System.Windows.Forms.DialogResult.OK))
					return;
			}
			catch
			{
			}
		}

        #endregion       
	}
}
