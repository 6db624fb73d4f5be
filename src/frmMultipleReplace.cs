/*
 * Replaces the files of many documents in one pass and can route their tasks to a chosen workflow
 * stage. The constructors store the shared Tools object and any input they are given: document IDs
 * with task rows, or a submittal DataSet. Load uses miObjectType to decide which grid stays
 * visible and which loader fills it. A loader failure becomes a warning box plus an error-log
 * entry. For task replacement, SetDisplayRectLocation reshapes oDS into distinct task rows with
 * their documents nested beneath them. SelectStageToRoute records a user-chosen stage on the
 * focused task row, gathers routing settings and creates the oWF instance that RoutTask and
 * RouteSelectedDocFrmWS pass filtered oDstask rows to.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using Shared;
using Workflow;
using Lassalle.Flow;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Controls;
using WMsg;
using System.Reflection;

namespace Document
{
	public partial class frmMultipleReplace : System.Windows.Forms.Form
	{
		/// <summary>
		/// Document IDs supplied by the list-based constructor; it keeps the caller's List object
		/// rather than a copy, so both sides see the same list.
		/// </summary>
		public System.Collections.Generic.List<int> iDocIDList = new System.Collections.Generic.List<int>();
		/// <summary>
		/// Data behind the task grid; SetDisplayRectLocation turns it into a parent "Table 0" of
		/// distinct tasks and a child table of documents, linked on TASK_ID plus TASK_NAME.
		/// </summary>
		private DataSet oDS = new DataSet();
		private bool boFilenameattach = true;
		/// <summary>
		/// Task and document rows from the caller; RoutTask filters them by TASK_Id,
		/// RouteSelectedDocFrmWS by IDOC_ID and SelectStageToRoute by OBJECT_ID.
		/// </summary>
		private DataSet oDstask = new DataSet();
		/// <summary>
		/// Used by SetDisplayRectLocation to reduce the document rows to one row per task.
		/// </summary>
		private cWorkFlow oCworkFlow = null;
		/// <summary>
		/// Routing settings gathered from every bypass dialog shown by SelectStageToRoute; a new
		/// result replaces earlier rows with the same RUN_ID instead of adding duplicates.
		/// </summary>
		private DataSet oDsRoutingSettings = new DataSet();
		/// <summary>
		/// Decides in Load which grid is shown and which loader runs; it starts as Task.
		/// </summary>
		private Shared.Enumerators.BulkReplace miObjectType = Shared.Enumerators.BulkReplace.Task;
		private string msSelectedObjects = string.Empty;
		public int miOperationStatus = 0;
		private DataSet oDsRevisionSeriesMapping = new DataSet();
		int iCurrentSequence = 0;
		private Shared.Tools oTools;
		/// <summary>
		/// Workflow engine created in SelectStageToRoute around afWorkFlow; the two routing helpers
		/// call RouteOperation on it.
		/// </summary>
		private cWorkFlow oWF;
		private AddFlow afWorkFlow;
		private DataTable oDtAutoLinkDetails = null;
		bool isAdvancedOption = false;
		/// <summary>
		/// Set to 1 only by the submittal constructor; Load checks it to decide whether file
		/// selection is hidden for submittal replacement.
		/// </summary>
		public int iFromSubmittal = -1;
		public int iSubmittalId = -1;
		public DataSet oDsSubmittalDetails = new DataSet();
		private DataSet oDsBulkUpdateCopy = new DataSet();
		Thread oThread = null;
		double lDirectorySize = 0;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton tsbtnSelectFolder;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnASFiles;
		private System.Windows.Forms.TextBox txtChkInCmnts;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox chkSelectAll;
		private DevExpress.XtraTreeList.TreeList xtlMultipleReplace;
		private DevExpress.XtraTreeList.Columns.TreeListColumn SEL_REP;
		private DevExpress.XtraTreeList.Columns.TreeListColumn DOC_NOT;
		private DevExpress.XtraTreeList.Columns.TreeListColumn DOC_DESCRIPTIONT;
		private DevExpress.XtraTreeList.Columns.TreeListColumn LINK_TYPET;
		private DevExpress.XtraTreeList.Columns.TreeListColumn REPLACE_FILE_NAMET;
		private DevExpress.XtraTreeList.Columns.TreeListColumn IDOC_IDT;
		private DevExpress.XtraTreeList.Columns.TreeListColumn ORIGINAL_F_NAMET;
		private DevExpress.XtraTreeList.Columns.TreeListColumn TASK_NAMET;
		private DevExpress.XtraTreeList.Columns.TreeListColumn REPLACE_COMMENTT;
		private System.Windows.Forms.CheckBox chkSelectAllT;
		private DevExpress.XtraGrid.Views.Grid.GridView grdvMUlREpar;
		private DevExpress.XtraGrid.Columns.GridColumn TASK_NAME_P;
		private DevExpress.XtraGrid.Columns.GridColumn SELECT_ALL_TSK;
		private DevExpress.XtraGrid.Columns.GridColumn ROUTING_REQ;
		private DevExpress.XtraGrid.Columns.GridColumn STAGE_SELECT;
		private DevExpress.XtraGrid.Columns.GridColumn TASK_ID_P;
		private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn SELECT_REPLACE;
		private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn bandedGridColumn1;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
		private DevExpress.XtraGrid.GridControl grdMulTilpReplace;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
		private DevExpress.XtraGrid.Columns.GridColumn SELECT_REPLACE_M;
		private DevExpress.XtraGrid.Columns.GridColumn DOC_NO_M;
		private DevExpress.XtraGrid.Columns.GridColumn DOC_DESCRIPTION_M;
		private DevExpress.XtraGrid.Columns.GridColumn LINK_TYPE_M;
		private DevExpress.XtraGrid.Columns.GridColumn SelectFile;
		private DevExpress.XtraGrid.Columns.GridColumn IDOC_ID_M;
		private DevExpress.XtraGrid.Columns.GridColumn ORIGINAL_F_NAME_M;
		private DevExpress.XtraGrid.Columns.GridColumn TASK_NAME_M;
		private DevExpress.XtraGrid.Columns.GridColumn REPLACE_COMMENT_M;
		private DevExpress.XtraGrid.Columns.GridColumn TASK_ID_M;
		private DevExpress.XtraGrid.Columns.GridColumn TASK_ID_PA;
		private DevExpress.XtraGrid.Columns.GridColumn TASK_NAME_PA;
		private DevExpress.XtraGrid.Columns.GridColumn SELECT_ALL_DOC;
		private DevExpress.XtraGrid.Columns.GridColumn ROUTING_REQ_PA;
		private DevExpress.XtraGrid.Columns.GridColumn STAGE_ID;
		private DevExpress.XtraGrid.Columns.GridColumn SELECT_STAGE_NAME;
		private DevExpress.XtraGrid.Columns.GridColumn COMMENT_ROUT;
		private DevExpress.XtraGrid.Columns.GridColumn REQ_ROUT;
		private DevExpress.XtraGrid.Columns.GridColumn ALTER_DATE_ROUT;
		private DevExpress.XtraGrid.Columns.GridColumn SUBJ_ROUT;
		private CheckBox chkSelectAllRout;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView3; 
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
		private DevExpress.XtraGrid.GridControl grdReplaceRelDocuments;
		private DevExpress.XtraGrid.Views.Grid.GridView gvReplaceRelDocs;
		private DevExpress.XtraGrid.Columns.GridColumn gcSelect;
		private DevExpress.XtraGrid.Columns.GridColumn gcDocumentnumber;
		private DevExpress.XtraGrid.Columns.GridColumn gcDocDescription;
		private DevExpress.XtraGrid.Columns.GridColumn gcUserRevisionNumber;
		private DevExpress.XtraGrid.Columns.GridColumn gcSelectFile;
		private DevExpress.XtraGrid.Columns.GridColumn gcFileName;
		private DevExpress.XtraGrid.Columns.GridColumn gcReplaceComments;
		private DevExpress.XtraGrid.Columns.GridColumn gcLINK_TYPE;
		private DevExpress.XtraGrid.Columns.GridColumn gcIDOC_ID;
		private DevExpress.XtraGrid.Columns.GridColumn gcREVISION_NO;
		private DevExpress.XtraGrid.Columns.GridColumn gcREV_SERIES_ID;
		private DevExpress.XtraGrid.Columns.GridColumn gcDOC_STATUS;
		private DevExpress.XtraGrid.GridControl grdWSReplaceDocuments;
		private DevExpress.XtraGrid.Views.Grid.GridView gvWSDocuments;
		private DevExpress.XtraGrid.Columns.GridColumn gcSelect1;
		private DevExpress.XtraGrid.Columns.GridColumn gcDocumentnumber1;
		private DevExpress.XtraGrid.Columns.GridColumn gcDocDescription1;
		private DevExpress.XtraGrid.Columns.GridColumn gcUserRevisionNumber1;
		private DevExpress.XtraGrid.Columns.GridColumn gcSelectFile1;
		private DevExpress.XtraGrid.Columns.GridColumn gcFileName1;
		private DevExpress.XtraGrid.Columns.GridColumn gcReplaceComments1;
		private DevExpress.XtraGrid.Columns.GridColumn gcLINK_TYPE1;
		private DevExpress.XtraGrid.Columns.GridColumn gcIDOC_ID1;
		private DevExpress.XtraGrid.Columns.GridColumn gcREV_SERIES_ID1;
		private DevExpress.XtraGrid.Columns.GridColumn gcDOC_STATUS1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView5;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn21;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn22;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn23;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn24;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn25;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn26;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn27;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn28;
		private DevExpress.XtraGrid.Columns.GridColumn gcRoute;
		private DevExpress.XtraGrid.Columns.GridColumn gcStageSelection;
		private DevExpress.XtraGrid.Columns.GridColumn gcREVISION_NO1;
		private System.Windows.Forms.CheckBox chkAllRouteWsDoc;
		private DevExpress.XtraGrid.Columns.GridColumn gcSTAGE_ID;
		private DevExpress.XtraGrid.Columns.GridColumn gcCOMMENT_ROUT;
		private DevExpress.XtraGrid.Columns.GridColumn gcREQ_ROUT;
		private DevExpress.XtraGrid.Columns.GridColumn gcALTER_DATE_ROUT;
		private DevExpress.XtraGrid.Columns.GridColumn gcSUBJ_ROUT;
		private ContextMenuStrip conMnuDeleteEntry;
		private ToolStripMenuItem tsmDelete;
		private ToolStripDropDownButton tsBtnAutoLink;
		private Label lblResultCount;
		private ToolStripButton tsBtnMatchingOption;
		private DevExpress.XtraGrid.Columns.GridColumn grdAddAsFolder;
		private DevExpress.XtraGrid.Columns.GridColumn grdAddFolder;
		private DevExpress.XtraGrid.Columns.GridColumn grdAsFolder;
		private DevExpress.XtraGrid.Columns.GridColumn grdAddAs;
		private DevExpress.XtraGrid.Columns.GridColumn grdAAsFolder;
		private DevExpress.XtraGrid.Columns.GridColumn grdAdAsFolder;
		private ToolStripButton tsbHelp;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ripDockReplace;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ripbtnselectfile;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiAddAsFolder;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ripbtnselectstage;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ripRoutRequiredTask;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ripSelectDocOnTask;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit richkSelect;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribtnSelectFile;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiAddFolder;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ricboUserRevNo;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiAsAddFolder;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit richkSelect1;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ricboUserRevNo1;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ribtnSelectFile1;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiAsFolder;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riChkRoute;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit riBtnStageSelection;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit riBtnStageSelection1;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit ricmbInternalRevNo;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiInternalRevNo;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiChk;
		private DevExpress.XtraGrid.Columns.GridColumn gcSend;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiSend;
		private DevExpress.XtraGrid.Columns.GridColumn gcUserRevision_Number;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiInternalRev_No;
		private DevExpress.XtraGrid.Columns.GridColumn gcUser_Revision_Number;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiInternal_Rev_No;
		private ProgressBar progressBar1;
		private Label lblStatus;
		private CheckBox chkSendNotifications;

		public frmMultipleReplace(ref Shared.Tools roTools)
		{

			// This constructor leaves iDocIDList, oDstask and the submittal fields at their
			// defaults, so iFromSubmittal stays -1.
			oTools = roTools;
			InitializeComponent();
		}

		/// <summary>
		///  Constructor for frmMultipleReplace when called from 'Submittal'
		/// </summary>
		/// <param name="roTools"></param>
		/// <param name="oDsInputSubmittal"> DataSet oDsInputSubmittal contains SUBMITTALS and SUBMITTAL_DETAILS table</param>
		/// <param name="iInputSubmittalId"></param>
		public frmMultipleReplace(ref Shared.Tools roTools, ref System.Data.DataSet oDsInputSubmittal, int iInputSubmittalId)
		{
			oTools = roTools;
			InitializeComponent();
			//Display Documents from Submittal - Submittl_Details
			iFromSubmittal = 1;

			// oDsSubmittalDetails refers to the caller's DataSet object, so changes made through
			// it are visible to the caller.
			iSubmittalId = iInputSubmittalId;
			oDsSubmittalDetails = oDsInputSubmittal;
		}

		public frmMultipleReplace(ref Shared.Tools roTools, ref System.Collections.Generic.List<int> riDocList, ref DataSet roDstask)
		{
			oTools = roTools;
			iDocIDList = riDocList;
			oDstask = roDstask;
			InitializeComponent();
			// Controls exist only after InitializeComponent, so the checkbox is shown here; Load
			// later relabels it while visible, but hides it again for the release, workspace and
			// bulk-update types.
			chkSelectAllRout.Visible = true;
		}

		private void repbtnSelectFile_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{

		}


		private void frmMultipleReplace_Load(object sender, System.EventArgs e)
		{
			chkSelectAll.Visible = true;
			// Every loader reports success with 1; any other value is treated as failure and its
			// sErr text is rethrown.
			int miRetValue = -1;
			string sErr = string.Empty;
			lblResultCount.Visible = false;
			string[] sSQLCmd = new string[1];
			DataSet odsTemp = new DataSet();
			try
			{

				// Looks for a restricted .ZIP entry in the file type master; when one is found,
				// the grdAddAs column is made non-editable.
				sSQLCmd[0] = " *, SELECT FILE_TYPE_ID,FILE_TYPE FROM WRENCH_FILE_TYPE_MASTER WHERE FILE_TYPE = '.ZIP' AND IS_RESTRICTED=1";
				miRetValue = oTools.GetData(oTools.Native, sSQLCmd, ref odsTemp, ref sErr);
				if (odsTemp != null && odsTemp.Tables.Count > 0
					&& odsTemp.Tables[0].Rows.Count > 0)
				{
					grdAddAs.OptionsColumn.AllowEdit = false;
				}
				// Each branch shows its own grid, hides the others, and runs the loader for that
				// object type; a failed load throws into the catch below, which leaves the form
				// open with whatever was already set.
				if (miObjectType == Shared.Enumerators.BulkReplace.Task)
				{
					grdReplaceRelDocuments.Visible = false;
					grdWSReplaceDocuments.Visible = false;
					chkAllRouteWsDoc.Visible = false;
					grdMulTilpReplace.Visible = true;
					// The task grid allows the add-as-folder column to be edited, and the column's
					// repository checkbox is made writable to match.
					grdAddAsFolder.OptionsColumn.AllowEdit = true;
					grdAddAsFolder.OptionsColumn.ReadOnly = false;
					rpiAddAsFolder.ReadOnly = false;
					this.MinimizeBox = false;
					miRetValue = LoadTaskDocuments(ref sErr);
					if (miRetValue != 1)
						throw (new Exception(sErr));
				}
				else if (miObjectType == Shared.Enumerators.BulkReplace.Release)
				{
					grdMulTilpReplace.Visible = false;
					grdWSReplaceDocuments.Visible = false;
					chkAllRouteWsDoc.Visible = false;
					this.MinimizeBox = false;
					chkSelectAllRout.Visible = false;
					miRetValue = LoadReleasedDocuments(ref sErr);
					if (miRetValue != 1)
						throw (new Exception(sErr));
				}
				else if (miObjectType == Shared.Enumerators.BulkReplace.WorkSpaceDocument)
				{
					chkAllRouteWsDoc.Visible = true;
					grdMulTilpReplace.Visible = false;
					grdReplaceRelDocuments.Visible = false;
					miRetValue = LoadWorkSpaceDocuments(ref sErr);
					this.MinimizeBox = false;
					chkSelectAllRout.Visible = false;
					if (miRetValue != 1)
						throw (new Exception(sErr));
				}
				else if (miObjectType == Shared.Enumerators.BulkReplace.BulkUpdateWS)
				{
					grdMulTilpReplace.Visible = false;
					grdWSReplaceDocuments.Visible = false;
					chkAllRouteWsDoc.Visible = false;
					this.MinimizeBox = false;
					miRetValue = LoadBulkUpdateDocuments(ref sErr);
					chkSelectAllRout.Visible = false;
					if (miRetValue != 1)
						throw (new Exception(sErr));
				}

				else if (miObjectType == Shared.Enumerators.BulkReplace.BulkUpdateExplorer)
				{
					grdMulTilpReplace.Visible = false;
					grdWSReplaceDocuments.Visible = false;
					chkAllRouteWsDoc.Visible = false;
					this.MinimizeBox = false;
					miRetValue = LoadBulkUpdateDocumentsFromExplorer(ref sErr);
					chkSelectAllRout.Visible = false;
					if (miRetValue != 1)
						throw (new Exception(sErr));
				}

				else if (miObjectType == Shared.Enumerators.BulkReplace.Submittal)
				{

					// Opened without submittal input, the release grid is shown with OK disabled.
					// Opened from a submittal, the folder button, the add-as-folder columns and
					// every file-picker column and button are also hidden or locked, so no new
					// file can be picked here.
					if (iFromSubmittal != 1)
					{
						grdReplaceRelDocuments.Visible = true;
						grdMulTilpReplace.Visible = false;
						grdWSReplaceDocuments.Visible = false;
						chkAllRouteWsDoc.Visible = false;
						btnOK.Enabled = false;
						this.MinimizeBox = true;
					}
					else
					{
						grdReplaceRelDocuments.Visible = true;
						grdMulTilpReplace.Visible = false;
						grdWSReplaceDocuments.Visible = false;
						tsbtnSelectFolder.Visible = false;
						grdAddAsFolder.VisibleIndex = -1;
						grdAddAsFolder.Visible = false;
						grdAddFolder.Visible = false;
						grdAsFolder.Visible = false;
						grdAddAs.Visible = false;
						grdAAsFolder.Visible = false;
						grdAdAsFolder.Visible = false;
						grdAddAsFolder.OptionsColumn.AllowEdit = false;
						grdAddAsFolder.OptionsColumn.ReadOnly = true;
						grdAddAsFolder.OptionsColumn.ShowInCustomizationForm = false;
						this.ribtnSelectFile.ReadOnly = true;
						this.ribtnSelectFile.Buttons[0].Visible = false;
						this.ribtnSelectFile.Buttons[0].Enabled = false;
						this.rpiAddAsFolder.ReadOnly = true;
						gcSelectFile.Visible = false;
						gcSelectFile1.Visible = false;
						SelectFile.Visible = false;
						chkAllRouteWsDoc.Visible = false;
						btnOK.Enabled = false;
						this.MinimizeBox = true;
					}
				}

				// Only the list-based constructor makes this checkbox visible, and the non-task
				// branches above hide it; when it is still visible, the label describes its
				// send-all role.
				if (chkSelectAllRout.Visible)
				{
					chkSelectAllRout.Text = "Select/Deselect Send All";
				}
				CWEIManager weiManager = null;
				Object pObject = null;
				// The manager is given the executing module name, the form name and the form
				// itself; its result is only compared with 1.
				weiManager = new CWEIManager(ref oTools);
				pObject = this;
				string sMessage = string.Empty;
				if (weiManager.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref pObject, ref sMessage) != 1)
				{

				}

			}

			#region Catch & Finally
			catch (Exception ex)
			{
				// The message box and the log both use the exception's message; logging sits in
				// its own try/catch so a logging failure cannot escape Load.
				if (!ex.ToString().Equals(string.Empty))
				{
					MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
				catch { }
			}
			finally
			{
			}
			#endregion

		}


		//Loads Documents Items for Task Item
		private void SetDisplayRectLocation()
		{
			// A scratch DataSet is built so that index 0 holds an editable copy of the document
			// rows and index 1 holds a second copy named "Table 1"; the second copy later becomes
			// the child table.
			DataSet ods = new DataSet();

			//Copy Table 1
			ods.Tables.Add("Tables 0");
			DataTable odts1 = new DataTable();
			DataSet ods1 = new DataSet();
			odts1 = oDS.Tables[0].Copy();
			ods1.Merge(odts1);
			ods1.Tables[0].TableName = "Table 1";
			ods.Merge(ods1);
			// Merging oDS.Tables[0] into the empty "Tables 0" table gives it the same columns and
			// rows to run SelectDistinct on.
			ods.Tables[0].Merge(oDS.Tables[0]);

				string[] sTaskCommand = new string[2];
				sTaskCommand[0] = "TASK_ID";
				sTaskCommand[1] = "TASK_NAME";
				DataTable odtTaskTable = new DataTable();
				// Keeps one row per TASK_ID and TASK_NAME pair. For example, rows (T1, Doc A),
				// (T1, Doc B) and (T2, Doc C) give two task rows, T1 and T2.
				odtTaskTable = oCworkFlow.SelectDistinct(ods.Tables[0], sTaskCommand);

			// The distinct table is appended and then renamed through index 0, so this step relies
			// on Ts_Table0 being the only table oDS held at this point.
			oDS.Tables.Remove("Ts_Table0");
			oDS.Tables.Add(odtTaskTable);
			oDS.Tables[0].TableName = "Table 0";
			oDS.AcceptChanges();
			// The document copy becomes oDS.Tables[1], the child side of the relation added below.
			oDS.Tables.Add(ods.Tables[1].Copy());
			oDS.AcceptChanges();

			DataColumn[] odcParentc = new DataColumn[2];
			odcParentc[0] = oDS.Tables[0].Columns["TASK_ID"];
			odcParentc[1] = oDS.Tables[0].Columns["TASK_NAME"];
			// The composite primary key is unique because the rows came from SelectDistinct; the
			// relation needs a unique parent key.
			oDS.Tables[0].PrimaryKey = odcParentc;

			DataColumn[] odcParentchild = new DataColumn[2];
			odcParentchild[0] = oDS.Tables[1].Columns["TASK_ID"];
			odcParentchild[1] = oDS.Tables[1].Columns["TASK_NAME"];
			// Every document row came from the same source as the task rows, so each child has a
			// parent and adding the relation's constraint cannot fail on orphans; the grid shows
			// the children under the relation name "Document(s)".
			DataRelation Dr = new DataRelation("Document(s)", odcParentc, odcParentchild);
			oDS.Relations.Add(Dr);
			ods.AcceptChanges();
			// Extra task-level columns hold the per-task selection flag and the routing choices
			// that SelectStageToRoute later writes: stage ID and name, comment, requirement,
			// alternate date and subject.
			oDS.Tables[0].Columns.Add("SELECT_ALL_DOC", typeof(Int32));
			oDS.Tables[0].Columns.Add("ROUTING_REQ", typeof(Int32));
			oDS.Tables[0].Columns.Add("STAGE_ID", typeof(Int32));
			oDS.Tables[0].Columns.Add("COMMENT_ROUT", typeof(string));
			oDS.Tables[0].Columns.Add("REQ_ROUT", typeof(string));
			oDS.Tables[0].Columns.Add("ALTER_DATE_ROUT", typeof(string));
			oDS.Tables[0].Columns.Add("SUBJ_ROUT", typeof(string));
			oDS.Tables[0].Columns.Add("SELECT_STAGE_NAME", typeof(string));
			if (oDS != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
			{
				foreach (DataRow orow1 in oDS.Tables[0].Rows)
				{
					// Every task starts with all its documents selected.
					orow1["SELECT_ALL_DOC"] = 1;
				}
			}
			// Only the parent view is bound; the grid reaches the documents through the relation.
			grdMulTilpReplace.DataSource = oDS.Tables[0].DefaultView;
		}

		private void RoutTask(string sRoutingComments, DataRow oRowSelectTask, int iNextStageID, ref string sErr)
		{
			DataSet odsfordoc = new DataSet();
			// DataRow and Select column lookups fall back to case-insensitive matching, so TASK_Id
			// resolves against a TASK_ID column. A DBNull value here makes Convert throw, and this
			// method does not catch it.
			int iTaskid = Convert.ToInt32(oRowSelectTask["TASK_Id"]);
			DataRow[] orows = oDstask.Tables[0].Select("TASK_Id =" + iTaskid.ToString());
			// Only the matching task rows are merged into a fresh DataSet, so RouteOperation
			// routes just this task to iNextStageID.
			odsfordoc.Merge(orows);
			bool bStageNotAcessible = false;
			oWF.RouteOperation(sRoutingComments, 0, iNextStageID, 0, odsfordoc, false, true, ref bStageNotAcessible);
		}

		private void RouteSelectedDocFrmWS(string sRoutingComments, DataRow oRowSelectDoc, int iNextStageID, ref string rsErr)
		{
			try
			{

				DataSet odsfordoc = new DataSet();
				int iDocid = Convert.ToInt32(oRowSelectDoc["IDOC_ID"]);
				// Same filtering as RoutTask, but by document ID, so a single workspace document
				// is routed on its own.
				DataRow[] orows = oDstask.Tables[0].Select("IDOC_ID =" + iDocid.ToString());
				odsfordoc.Merge(orows);
				bool bStageNotAcessible = false;
				oWF.RouteOperation(sRoutingComments, 0, iNextStageID, 0, odsfordoc, false, true, ref bStageNotAcessible);
			}
			catch (Exception exRoutinganp)
			{
				try
				{
					oTools.ErrorLog(exRoutinganp.ToString(), exRoutinganp.Message, " ", this.Name, " Document");
				}
				catch { }
			}
		}

		#region Select STAGE

		private void SelectStageToRoute()
		{
			try
			{
				int iRetValue = -1;
				string sErrors = string.Empty;
				afWorkFlow = new AddFlow();
				string sAlterDaterout = string.Empty;
				string scommentrouy = string.Empty;
				string sReqRout = string.Empty;

				int istageIDRout = -1;
				string ssubrout = string.Empty;

				// Works on the first selected row of the focused view. With nothing selected,
				// arrSelRow[0] throws, and the catch logs the error without telling the user.
				int[] arrSelRow = (grdMulTilpReplace.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
				int iTaskId = Convert.ToInt32((grdMulTilpReplace.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(arrSelRow[0])["TASK_ID"]);
				// The task's workflow data is found through OBJECT_ID; if no row matches, orow[0]
				// throws and the same catch applies.
				DataRow[] orow = oDstask.Tables[0].Select("OBJECT_ID =" + iTaskId.ToString());
				DataSet odstask = new DataSet();
				odstask.Merge(orow);
				oWF = new cWorkFlow(ref afWorkFlow, ref oTools);
				//bypass
				if (orow[0]["WF_TEAM_ID"] != DBNull.Value && orow[0]["WF_TEAM_ID"].ToString() != string.Empty && Convert.ToInt32(orow[0]["WF_TEAM_ID"]) != 0)
				{
					if (Convert.ToInt32(orow[0]["WF_TEAM_ID"]) == 1)
					{
						MessageBox.Show(MsgManager.GetMessage("M_2319"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
					else
					{
						// The dialog works on a copy of the task rows; its chosen stage, comment,
						// requirement, alternate date and subject are read back after it closes.
						Workflow.frmByPass oByPass = new Workflow.frmByPass(ref oTools, ref odstask, true);
						oByPass.ShowDialog();
						sAlterDaterout = oByPass.sAlterDaterout;
						scommentrouy = oByPass.scommentrouy;
						sReqRout = oByPass.sReqRout;
						istageIDRout = oByPass.istageIDRout;
						ssubrout = oByPass.ssubrout;
						// The first dialog result becomes the whole settings set. Later results
						// first delete stored rows with the same RUN_ID as the dialog's first row,
						// then merge, so one run never keeps two settings blocks.
						if (oDsRoutingSettings == null || oDsRoutingSettings.Tables.Count == 0)
						{
							oDsRoutingSettings = new DataSet();
							oDsRoutingSettings = oByPass.ODSRoutingSettring;
						}
						else
						{
							DataRow[] orows = null;
							if(oByPass.ODSRoutingSettring != null && oByPass.ODSRoutingSettring.Tables.Count > 0)
							{
								orows = oDsRoutingSettings.Tables[0].Select("RUN_ID = " + oByPass.ODSRoutingSettring.Tables[0].Rows[0]["RUN_ID"]?.ToString());
								foreach (DataRow orow4 in orows)
								{
									// Deleting rows taken from a Select array is allowed here
									// because the loop walks the array, not the table's row
									// collection; AcceptChanges then removes each deleted row for
									// good.
									orow4.Delete();
									oDsRoutingSettings.AcceptChanges();
								}
							}
							oDsRoutingSettings.Merge(oByPass.ODSRoutingSettring);
						}
						// Fetches the same selected task row again; this is where the routing
						// choice is stored.
						DataRow oNewRow = (grdMulTilpReplace.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(arrSelRow[0]);
						DataSet ods = new DataSet();
						string[] arrSQL = new string[1];
						// Looks up the display name of the chosen stage for this workflow team.
						arrSQL[0] = "*,Select STAGE_NAME from WF_TEAM_STAGE_DET where WF_TEAM_ID = " + Convert.ToInt32(orow[0]["WF_TEAM_ID"]).ToString() + "AND STAGE_ID = " + istageIDRout.ToString();
						iRetValue = oTools.GetData(oTools.Native, arrSQL, ref ods, ref sErrors);
						if(iRetValue != 1)
						{
						}
						else
						{
							if (ods != null && ods.Tables != null && ods.Tables.Count > 0 && ods.Tables[0].Rows.Count > 0)
							{
								// The stage name is the first column of the first row; if no row
								// comes back the name is cleared, and if the query fails the name
								// is left as it was.
								oNewRow["SELECT_STAGE_NAME"] = ods.Tables[0].Rows[0][0].ToString();
							}
							else 
								oNewRow["SELECT_STAGE_NAME"] = string.Empty;
						}
						// The stage ID and routing details are written even when the name lookup
						// fails.
						oNewRow["STAGE_ID"] = istageIDRout;
						oNewRow["COMMENT_ROUT"] = scommentrouy;
						oNewRow["REQ_ROUT"] = sReqRout;
						oNewRow["ALTER_DATE_ROUT"] = sAlterDaterout;
						oNewRow["SUBJ_ROUT"] = ssubrout;
						// AcceptChanges before and after posting the editors keeps these
						// programmatic edits from showing as pending row changes; the refresh
						// calls make the grid show the new values.
						oDS.AcceptChanges();
						grdMulTilpReplace.RefreshDataSource();
						grdMulTilpReplace.Refresh();
						((DevExpress.XtraGrid.Views.Base.BaseView)gridView1).PostEditor();
						((DevExpress.XtraGrid.Views.Base.BaseView)gridView2).PostEditor();
						oDS.AcceptChanges();
					}
				}
				else
				{
					MessageBox.Show(MsgManager.GetMessage("M_4149"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception exSelStage)
			{
				try
				{
					// Any failure in the stage selection, including dialog or query errors, is
					// only logged, and the focused row keeps whatever was written before the
					// error.
					oTools.ErrorLog(exSelStage.ToString(), exSelStage.Message, " ", this.Name, " Document");
				}
				catch { }
			}
		}


		#endregion

	}
}
