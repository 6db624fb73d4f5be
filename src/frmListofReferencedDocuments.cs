/*
 * A dialog takes a caller's list of documents, each row an IDOC_ID and a REVISION_NO, and shows
 * each document in a master-detail grid with the documents it references nested under it. On load,
 * HandleLoad builds two SQL statements and fetches them through Tools.GetData into one DataSet:
 * Tables[0] holds the listed documents and Tables[1] holds their references. It links the two
 * tables with a relation on IDOC_ID and expands every master row; any failure shows a warning,
 * logs it and closes the dialog. The grid's context menu runs Show Details, Copy or View on the
 * selected row, each resolving the document through GetSelectedDocument.
 */
namespace Document
{
	using System;
	using System.Data;
	using Shared;
	using Utilities;
	using DevExpress.XtraGrid.Columns;

	/// <summary>
	/// Summary description for frmListofReferencedDocuments.
	/// </summary>
	public class frmListofReferencedDocuments : System.Windows.Forms.Form
	{
		#region Private Variables
		/// <summary>
		/// Private copy of the caller's list; HandleLoad reads its first table's IDOC_ID and
		/// REVISION_NO columns.
		/// </summary>
		private DataSet oDsDocuments;
		/// <summary>
		/// Shared helper held by reference; it gives database access, error logging and the
		/// application name, and is handed on to CWEIManager and both DocumentTools classes.
		/// </summary>
		private Tools oTools;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnClose;
		private DevExpress.XtraGrid.GridControl gridControlListOfRD;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewDocuments;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewRefDocuments;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnDocumentID;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnDocumentNumber;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnSheetNumber;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnDescription;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnRevision;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnDocCategory;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnDocumentType;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnDocumentIDR;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnReferencedDocID;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnRevisionNoR;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnDocumentNumberR;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnSheetNoR;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnRevisionNoRR;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnDocDescriptionR;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnDocumentCategoryR;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnDocumentTypeR;
		private System.Windows.Forms.ContextMenuStrip cmnuSearch;
		private System.Windows.Forms.ToolStripMenuItem tsmShowDetails;
		private System.Windows.Forms.ToolStripMenuItem tsmCopy;
		private System.Windows.Forms.ToolStripMenuItem tsmView;
		private System.ComponentModel.IContainer components = null;
		#endregion
		#region Constructor
		/// <summary>
		/// DataSet.Copy takes schema and data, so later changes to the caller's DataSet do not
		/// reach this form; a null list throws here, before the form is shown.
		/// </summary>
		public frmListofReferencedDocuments(ref Tools roTools, DataSet oDsDocumentList)
		{
			InitializeComponent();
			this.oTools = roTools;
			this.oDsDocuments = oDsDocumentList.Copy();
		}
		#endregion
		#region Methods

		#region Events Handling

		/// <summary>
		/// HandleLoad runs before the form is registered with CWEIManager; any exception from
		/// either step is swallowed, so loading itself never fails.
		/// </summary>
		private void frmListofReferencedDocuments_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.HandleLoad();
				CWEIManager woCWEIManager = null;
				object oObject = null;

				//Create a CWEI manager
				woCWEIManager = new CWEIManager(ref this.oTools);

				oObject = this;

				//Set the form name
				string sMessage = string.Empty;
				// Registers the form under this assembly's module file name and the form's Name,
				// passing the form itself by reference; the returned code and message are not
				// acted on.
				if (woCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oObject, ref sMessage) != 1)
				{
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Each menu handler delegates to a private action that catches, shows and logs its own
		/// errors.
		/// </summary>
		private void tsmShowDetails_Click(object sender, System.EventArgs e)
		{
			this.ShowDetails();
		}

		private void tsmCopy_Click(object sender, System.EventArgs e)
		{
			this.Copy();
		}

		private void tsmView_Click(object sender, System.EventArgs e)
		{
			this.View();
		}
        
		/// <summary>
		/// Runs before the menu appears: all items start enabled, and Show Details stays enabled
		/// only when the selected revision is confirmed latest. e.Cancel is never set, so the menu
		/// still opens when every item is disabled.
		/// </summary>
		private void cmnuSearch_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				bool bLatest = false;
				int iDocId = -1;
				int iRevisionNumber = -1;
				string sDocNumber = string.Empty;
				string sSheetNumber = string.Empty;
				string sMessage = string.Empty;

				tsmCopy.Enabled = true;
				tsmShowDetails.Enabled = true;
				tsmView.Enabled = true;

				// Throws when no row is selected; the catch below then disables all three items.
				this.GetSelectedDocument(ref iDocId, ref iRevisionNumber, ref sDocNumber, ref sSheetNumber);

				Utilities.DocumentTools woDocumentTools = new Utilities.DocumentTools(ref oTools);

				// A failed IsLatest call disables Show Details, but the check on bLatest below
				// sets the final state, so that state depends on what the call left in bLatest.
				if (woDocumentTools.IsLatest(iDocId, iRevisionNumber, ref bLatest, ref sMessage) < 1)
					tsmShowDetails.Enabled = false;

				if (!bLatest)
					tsmShowDetails.Enabled = false;
				else
					tsmShowDetails.Enabled = true;
			}
			catch
			{
				tsmCopy.Enabled = false;
				tsmShowDetails.Enabled = false;
				tsmView.Enabled = false;
			}
		}
		#endregion
		#region Private Memebers

		/// <summary>
		/// Builds and runs both queries, binds the result to the grid and expands the rows; every
		/// error path ends in the catch, which reports and closes the form.
		/// </summary>
		private void HandleLoad()
		{
			try
			{
				// Requires a non-empty first table with an IDOC_ID column; REVISION_NO is not
				// checked here, and if it is missing the loop below throws and the catch closes
				// the form.
				if (this.oDsDocuments == null || this.oDsDocuments.Tables.Count == 0 || this.oDsDocuments.Tables[0].Rows.Count == 0 || !this.oDsDocuments.Tables[0].Columns.Contains("IDOC_ID"))
				{					
					throw new Exception("Supplied list of documents are empty");
				}
                
				string sMessage = string.Empty;
				string[] sSQL = new string[2];
				DataSet oDsDocList = new DataSet();
			
				// Each filter starts with a fixed -999 clause so every row can be appended as a
				// uniform " OR (...)". With rows (10, 2) and (11, 1) the DOC_INFO filter becomes
				// "WHERE (DOC_INFO.IDOC_ID = -999) OR (... = 10 AND ... INT_REV_NO = 2) OR (... =
				// 11 AND ... = 1)".
				string oStrSql = " WHERE (DOC_INFO.IDOC_ID = -999) ";
				string oStrSqlRev = " WHERE (DOC_INFO_REV.IDOC_ID = -999) ";

				foreach (DataRow dr in oDsDocuments.Tables[0].Rows)
				{
					// Values pass through Convert.ToInt64 before entering the SQL text, so a
					// non-numeric or null cell throws instead of being concatenated.
					oStrSql		= oStrSql + " OR (DOC_INFO.IDOC_ID = " + Convert.ToInt64(dr["IDOC_ID"]).ToString() + " AND DOC_INFO.INT_REV_NO = " + Convert.ToInt64(dr["REVISION_NO"]).ToString() + ") ";
					oStrSqlRev	= oStrSqlRev + " OR (DOC_INFO_REV.IDOC_ID = " + Convert.ToInt64(dr["IDOC_ID"]).ToString() + " AND DOC_INFO_REV.INT_REV_NO = " + Convert.ToInt64(dr["REVISION_NO"]).ToString() + ") ";
				}			

				// The first statement selects the exact id and revision pairs from DOC_INFO and
				// from DOC_INFO_REV and joins them with UNION, which drops duplicate rows. The
				// inner joins to FILE_INDEX and GENEALOGY leave out documents lacking those rows;
				// order and customer data are optional.
				sSQL[0] =	"*, " +
							"SELECT " + 
								"DOC_INFO.IDOC_ID, " +
								"DOC_INFO.INT_REV_NO, " +
								"DOC_INFO.DOC_NO, " +
								"DOC_INFO.GENO_KEY, GENEALOGY.GENEALOGY_STRING,  " +
								"DOC_INFO.REV_NO_VALUE, " + 
								"DOC_INFO.VERSION_NO, " + 
								"DOC_INFO.DOC_DESCRIPTION, " +
								"FILE_INDEX.ORIGINAL_F_NAME, " + 
								"DOC_INFO.SHEET_NO, " + 
								"DOC_INFO.SHEET_SIZE, " + 
								"DOC_INFO.NO_OF_SHEETS, " +
								"DOC_INFO.DOC_STATUS, " +
								"FILE_INDEX.FILE_TYPE, " +
								"DOC_INFO.FILE_ID, " +
								"ORDER_MASTER.ORDER_ID, " + 
								"ORDER_MASTER.ORDER_NO, " + 
								"ORDER_MASTER.ORDER_DESCRIPTION, " +
								"ORDER_MASTER.ORDER_SHORT_DESCRIPTION, " +
								"CUSTOMER_MSTR.CUSTOMER_CODE, " +
								"CUSTOMER_MSTR.NAME " + 

							"FROM " +
								"DOC_INFO INNER JOIN " +
								"FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID INNER JOIN " +
								"GENEALOGY ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY LEFT OUTER JOIN " +
								"ORDER_MASTER ON DOC_INFO.ORDER_ID = ORDER_MASTER.ORDER_ID LEFT OUTER JOIN " +
								"CUSTOMER_MSTR ON ORDER_MASTER.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE " +

							oStrSql +

							"UNION " +

							"SELECT " + 
								"DOC_INFO_REV.IDOC_ID, " + 
								"DOC_INFO_REV.INT_REV_NO, " +
								"DOC_INFO_REV.DOC_NO, " +
								"DOC_INFO_REV.GENO_KEY, GENEALOGY.GENEALOGY_STRING,  " +
								"DOC_INFO_REV.REV_NO_VALUE, " +
								"DOC_INFO_REV.VERSION_NO, " + 
								"DOC_INFO_REV.DOC_DESCRIPTION, " +
								"FILE_INDEX.ORIGINAL_F_NAME, " + 
								"DOC_INFO_REV.SHEET_NO, " + 
								"DOC_INFO_REV.SHEET_SIZE, " + 
								"DOC_INFO_REV.NO_OF_SHEETS, " +
								"DOC_INFO_REV.DOC_STATUS, " +
								"FILE_INDEX.FILE_TYPE, " +
								"DOC_INFO_REV.FILE_ID, " +
								"ORDER_MASTER.ORDER_ID, " + 
								"ORDER_MASTER.ORDER_NO, " + 
								"ORDER_MASTER.ORDER_DESCRIPTION, " +
								"ORDER_MASTER.ORDER_SHORT_DESCRIPTION, " +
								"CUSTOMER_MSTR.CUSTOMER_CODE, " +
								"CUSTOMER_MSTR.NAME " + 

							"FROM " +
								"DOC_INFO_REV INNER JOIN " +
								"FILE_INDEX ON  " +
								"FILE_INDEX.FILE_ID = DOC_INFO_REV.FILE_ID INNER JOIN " +
								"GENEALOGY ON DOC_INFO_REV.GENO_KEY = GENEALOGY.GENO_KEY LEFT OUTER JOIN " +
								"ORDER_MASTER ON DOC_INFO_REV.ORDER_ID = ORDER_MASTER.ORDER_ID LEFT OUTER JOIN " +
								"CUSTOMER_MSTR ON ORDER_MASTER.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE " +

							oStrSqlRev;

				// The reference filter matches DOC_REF_DOC.IDOC_ID only, so references are
				// gathered without regard to the listed revision.
				oStrSql = " WHERE DOC_REF_DOC.IDOC_ID = -999 ";

				foreach (DataRow dr in oDsDocuments.Tables[0].Rows)
					oStrSql	= oStrSql + " OR DOC_REF_DOC.IDOC_ID = " + Convert.ToInt64(dr["IDOC_ID"]).ToString() + " ";

				// The referenced document is looked up by REF_IDOC_ID and REF_INT_REV_NO in
				// DOC_INFO and in DOC_INFO_REV, with sheet size text, file and order details
				// added.
				sSQL[1] =	"*, " +
							"SELECT " + 
								"DOC_REF_DOC.IDOC_ID, " + 
								"DOC_REF_DOC.REF_IDOC_ID, " +
								"DOC_REF_DOC.REF_INT_REV_NO, " +
								"DOC_INFO.DOC_NO, DOC_INFO.GENO_KEY, GENEALOGY.GENEALOGY_STRING, "  +
								"DOC_INFO.REV_NO_VALUE, " +
								"DOC_INFO.VERSION_NO, " + 
								"DOC_INFO.DOC_DESCRIPTION, " +
								"FI.ORIGINAL_F_NAME, " + 
								"DOC_INFO.SHEET_NO, " +
								"DOC_INFO.SHEET_SIZE, " +
								"DOC_SIZE_MSTR.SHT_DESC, " +
								"DOC_INFO.NO_OF_SHEETS, " +
								"FI.COUT_BY, " + 
								"FI.COUT_ON, " + 
								"FI.COUT_MCID, " +
								"FI.COUT_PATH, " + 
								"FI.COUT_COMMENT, " + 
								"DOC_INFO.DOC_STATUS, " +
								"FI.FILE_TYPE, " +
								"DOC_INFO.ORDER_ID, " +
								"DOC_INFO.TEMPLATE_ID, " + 
								"ORDER_MASTER.ORDER_NO, " + 
								"ORDER_MASTER.ORDER_DESCRIPTION, " +
								"ORDER_MASTER.ORDER_SHORT_DESCRIPTION, " +
								"ORDER_MASTER.REMARKS, "  +
								"CUSTOMER_MSTR.CUSTOMER_CODE, " +
								"CUSTOMER_MSTR.NAME " + 

							"FROM " +
								"DOC_REF_DOC INNER JOIN " +
								"DOC_INFO ON " +
								"DOC_REF_DOC.REF_IDOC_ID = DOC_INFO.IDOC_ID AND " +
								"DOC_REF_DOC.REF_INT_REV_NO = DOC_INFO.INT_REV_NO INNER JOIN " +
								"FILE_INDEX FI ON " + 
								"FI.FILE_ID = DOC_INFO.FILE_ID  INNER JOIN  " +
								"GENEALOGY ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY LEFT OUTER JOIN " + 
								"DOC_SIZE_MSTR ON DOC_INFO.SHEET_SIZE = DOC_SIZE_MSTR.SHT_SIZE LEFT OUTER JOIN " +
								"ORDER_MASTER ON DOC_INFO.ORDER_ID = ORDER_MASTER.ORDER_ID LEFT OUTER JOIN " +
								"CUSTOMER_MSTR ON ORDER_MASTER.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE " +

							oStrSql +

							"UNION " +

							"SELECT " +
								"DOC_REF_DOC.IDOC_ID, " +
								"DOC_REF_DOC.REF_IDOC_ID, " + 
								"DOC_REF_DOC.REF_INT_REV_NO, " +
								"DOC_INFO_REV.DOC_NO, DOC_INFO_REV.GENO_KEY, GENEALOGY.GENEALOGY_STRING, "  +
								"DOC_INFO_REV.REV_NO_VALUE, " +
								"DOC_INFO_REV.VERSION_NO, " + 
								"DOC_INFO_REV.DOC_DESCRIPTION, " +
								"FILE_INDEX.ORIGINAL_F_NAME, " + 
								"DOC_INFO_REV.SHEET_NO, " +
								"DOC_INFO_REV.SHEET_SIZE, " + 
								"DOC_SIZE_MSTR.SHT_DESC, " +
								"DOC_INFO_REV.NO_OF_SHEETS, " +
								"FILE_INDEX.COUT_BY, " + 
								"FILE_INDEX.COUT_ON, " + 
								"FILE_INDEX.COUT_MCID, " +
								"FILE_INDEX.COUT_PATH, " + 
								"FILE_INDEX.COUT_COMMENT, " + 
								"DOC_INFO_REV.DOC_STATUS, " +
								"FILE_INDEX.FILE_TYPE, " +
								"DOC_INFO_REV.ORDER_ID, " +
								"DOC_INFO_REV.TEMPLATE_ID, " + 
								"ORDER_MASTER.ORDER_NO, " + 
								"ORDER_MASTER.ORDER_DESCRIPTION, " +
								"ORDER_MASTER.ORDER_SHORT_DESCRIPTION, " +
								"ORDER_MASTER.REMARKS, "  +
								"CUSTOMER_MSTR.CUSTOMER_CODE, " +
								"CUSTOMER_MSTR.NAME " + 

							"FROM " +
								"DOC_REF_DOC INNER JOIN " +
								"DOC_INFO_REV ON " +
								"DOC_REF_DOC.REF_IDOC_ID = DOC_INFO_REV.IDOC_ID AND " +
								"DOC_REF_DOC.REF_INT_REV_NO = DOC_INFO_REV.INT_REV_NO  INNER JOIN " +
								"FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO_REV.FILE_ID INNER JOIN " +
								"GENEALOGY ON DOC_INFO_REV.GENO_KEY = GENEALOGY.GENO_KEY LEFT OUTER JOIN " +
								"DOC_SIZE_MSTR ON DOC_INFO_REV.SHEET_SIZE = DOC_SIZE_MSTR.SHT_SIZE LEFT OUTER JOIN " +
								"ORDER_MASTER ON DOC_INFO_REV.ORDER_ID = ORDER_MASTER.ORDER_ID LEFT JOIN " +
								"CUSTOMER_MSTR ON ORDER_MASTER.CUSTOMER = CUSTOMER_MSTR.CUSTOMER_CODE " + 

							oStrSql;
				// GetData returns a value below 1 on failure and fills sMessage; sSQL[0] and
				// sSQL[1] are read back as Tables[0] and Tables[1].
				if (oTools.GetData(this.oTools.Native, sSQL, ref oDsDocList, ref sMessage) < 1)
					throw new Exception(sMessage);

				//Throw the exception when the Document is not exists
				if (oDsDocList == null || oDsDocList.Tables.Count == 0)
					throw new Exception("Failed to read referenced document details");

				// An empty reference list is treated as an error, so the user sees this message
				// and the form closes.
				if (oDsDocList.Tables[1].Rows.Count == 0)
					throw new Exception("There are no referenced documents are available");

				DataColumn oDColParentDataTable = oDsDocList.Tables[0].Columns["IDOC_ID"];
				DataColumn oDColChildDataTable = oDsDocList.Tables[1].Columns["IDOC_ID"];
				// The relation name must equal gridLevelNode1.RelationName in InitializeComponent,
				// or the detail level gets no rows. With default constraints, Add throws if
				// Tables[0] holds one IDOC_ID twice (for example one document listed at two
				// revisions), or if a child IDOC_ID has no parent row.
				oDsDocList.Relations.Add("Referenced_Documents", oDColParentDataTable, oDColChildDataTable);

				// The DataView bound here is what the cast in the loop below relies on.
				this.gridControlListOfRD.DataSource = oDsDocList.Tables[0].DefaultView;

				// Expands every master row so the references are visible without clicking;
				// GetRowHandle turns each visible index into the handle SetMasterRowExpanded
				// needs.
				for (int i = 0; i < ((DataView)gridViewDocuments.DataSource).Count; i++)
					gridViewDocuments.SetMasterRowExpanded(gridViewDocuments.GetRowHandle(i), true);

			}
			catch (Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				// Logging has its own try so a logging failure cannot stop the Close that follows.
				try
				{
					this.oTools.ErrorLog(err.ToString(), err.Message, " ", this.Name, " Document");
				}
				catch{}


				// After any failure the message is shown and logged, then the form is closed, so
				// an empty dialog is not left open.
				BeginInvoke(new System.Windows.Forms.MethodInvoker(Close));
			}
		}

		/// <summary>
		/// Reads the first selected row of whichever view has focus, the master view or a detail
		/// clone. Detail rows are recognised by a REF_IDOC_ID column and yield the referenced
		/// document: a detail row with REF_IDOC_ID 42 and REF_INT_REV_NO 3 returns DocID 42 and
		/// revision 3. Master rows yield IDOC_ID and INT_REV_NO.
		/// </summary>
		private void GetSelectedDocument(ref int DocID, ref int RevisionNumber, ref string DocNumber, ref string SheetNumber)
		{
			DevExpress.XtraGrid.Views.Grid.GridView oGridView = this.gridControlListOfRD.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

			if (oGridView == null || oGridView.GetSelectedRows() == null || oGridView.GetSelectedRows().Length == 0)
				throw new Exception("Please select a document from the list");

			DataRow oDtRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);

			if (!oDtRow.Table.Columns.Contains("REF_IDOC_ID"))
			{
				// Values go through ToString, so a DBNull cell becomes "" and Convert.ToInt32
				// throws FormatException.
				DocID = Convert.ToInt32(oDtRow["IDOC_ID"].ToString());
				RevisionNumber = Convert.ToInt32(oDtRow["INT_REV_NO"].ToString());
			}
			else
			{
				DocID = Convert.ToInt32(oDtRow["REF_IDOC_ID"].ToString());
				RevisionNumber = Convert.ToInt32(oDtRow["REF_INT_REV_NO"].ToString());
			}

			DocNumber   = oDtRow["DOC_NO"].ToString();
			SheetNumber = oDtRow["SHEET_NO"].ToString();
		}

        /// <summary>
        /// Opens the document by id alone, then checks whether it still exists; if not, the
        /// selected row is removed from the grid.
        /// </summary>
        private void ShowDetails()
		{
			try
			{
				bool bIsExists = false;
				int iDocId = -1;
				int iRevisionNumber = -1;
				string sDocNumber = string.Empty;
				string sSheetNumber = string.Empty;
				string sMessage = string.Empty;

				this.GetSelectedDocument(ref iDocId, ref iRevisionNumber, ref sDocNumber, ref sSheetNumber);
                
				DocumentTools woDocumentTools = new DocumentTools(ref oTools);

				if (woDocumentTools.Show(iDocId, ref sMessage) < 1)
					throw new Exception(sMessage);

				// A failed existence check counts as not existing, so the row is removed.
				if (woDocumentTools.IsDocumentExists(iDocId, ref bIsExists, ref sMessage) < 1)
					bIsExists = false;

				if (!bIsExists)
				{
					DevExpress.XtraGrid.Views.Grid.GridView oGridView = this.gridControlListOfRD.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

					if (oGridView == null || oGridView.GetSelectedRows() == null || oGridView.GetSelectedRows().Length == 0)
						return;

					DataRow oDtRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);

					// Delete marks the row in the in-memory DataSet only; the bound DataView then
					// hides it, and nothing is written back.
					oDtRow.Delete();

					return;
				}
			}
			catch (Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				try
				{
					this.oTools.ErrorLog(err.ToString(), err.Message, " ", this.Name, " Document");
				}
				catch{}
			}
		}

		/// <summary>
		/// Copies the selected document: the latest revision by id alone, an older revision by id
		/// and revision number.
		/// </summary>
		private void Copy()
		{
			try
			{
				bool bLatest = true;
				int iDocId = -1;
				int iRevisionNumber = -1;
				string sDocNumber = string.Empty;
				string sSheetNumber = string.Empty;
				string sMessage = string.Empty;

				this.GetSelectedDocument(ref iDocId, ref iRevisionNumber, ref sDocNumber, ref sSheetNumber);
                
				DocumentTools woDocumentTools = new DocumentTools(ref oTools);
				// The unqualified DocumentTools does the copy, and the Utilities one answers
				// IsLatest.
				Utilities.DocumentTools woDocumentToolsLocal = new Utilities.DocumentTools(ref this.oTools);

				// A failed check aborts the copy with its message instead of falling back to
				// either overload.
				if (woDocumentToolsLocal.IsLatest(iDocId, iRevisionNumber, ref bLatest, ref sMessage) < 1)
					throw new Exception(sMessage);
                    
				if (bLatest)
				{
					if (woDocumentTools.Copy(iDocId, ref sMessage) < 1)
					{
						throw new Exception(sMessage);
					}
				}
				else
				{
					if (woDocumentTools.Copy(iDocId, iRevisionNumber, ref sMessage) < 1)
					{
						throw new Exception(sMessage);
					}
				}
			}
			catch (Exception err)
			{
				System.Windows.Forms.MessageBox.Show(err.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				try
				{
					this.oTools.ErrorLog(err.ToString(), err.Message, " ", this.Name, " Document");
				}
				catch{}
			}
		}

		/// <summary>
		/// Opens the selected document for viewing, choosing the id-only or id-plus-revision call
		/// by IsLatest as Copy does.
		/// </summary>
		private void View()
		{
			try
			{
				bool bLatest = true;
				int iDocId = -1;
				int iRevisionNumber = -1;
				string sDocNumber = string.Empty;
				string sSheetNumber = string.Empty;
				string sMessage = string.Empty;

				this.GetSelectedDocument(ref iDocId, ref iRevisionNumber, ref sDocNumber, ref sSheetNumber);
                
				DocumentTools woDocumentTools = new DocumentTools(ref oTools);
				Utilities.DocumentTools woDocumentToolsLocal = new Utilities.DocumentTools(ref this.oTools);

				if (woDocumentToolsLocal.IsLatest(iDocId, iRevisionNumber, ref bLatest, ref sMessage) < 1)
					throw new Exception(sMessage);
                    
				if (bLatest)
				{
					if (woDocumentTools.View(iDocId, ref sMessage, -1, -1) < 1)
					{
						throw new Exception(sMessage);
					}
				}
				else
				{
					if (woDocumentTools.View(iDocId, iRevisionNumber, ref sMessage) < 1)
					{
						throw new Exception(sMessage);
					}
				}
			}
			catch (Exception err)
			{
				// An exception with an empty message shows no dialog but is still logged.
				if (err.Message.Length > 0)
				{
					System.Windows.Forms.MessageBox.Show(err.Message, this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}
				try
				{
					this.oTools.ErrorLog(err.ToString(), err.Message, " ", this.Name, " Document");
				}
				catch{}
			}
		}

		#endregion
		#endregion

		/// <summary>
		/// Releases designer components when disposing explicitly, then defers to the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// This method is required for Windows Form Designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmListofReferencedDocuments));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridViewRefDocuments = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnDocumentIDR = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnReferencedDocID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnRevisionNoR = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDocumentNumberR = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSheetNoR = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnRevisionNoRR = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDocDescriptionR = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDocumentCategoryR = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDocumentTypeR = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControlListOfRD = new DevExpress.XtraGrid.GridControl();
            this.cmnuSearch = new System.Windows.Forms.ContextMenuStrip();
            this.tsmShowDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmView = new System.Windows.Forms.ToolStripMenuItem();
            this.gridViewDocuments = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnDocumentID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDocumentNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSheetNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnRevision = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDocCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDocumentType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewRefDocuments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlListOfRD)).BeginInit();
            this.cmnuSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDocuments)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridViewRefDocuments
            // 
            this.gridViewRefDocuments.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnDocumentIDR,
            this.gridColumnReferencedDocID,
            this.gridColumnRevisionNoR,
            this.gridColumnDocumentNumberR,
            this.gridColumnSheetNoR,
            this.gridColumnRevisionNoRR,
            this.gridColumnDocDescriptionR,
            this.gridColumnDocumentCategoryR,
            this.gridColumnDocumentTypeR});
            this.gridViewRefDocuments.GridControl = this.gridControlListOfRD;
            this.gridViewRefDocuments.Name = "gridViewRefDocuments";
            this.gridViewRefDocuments.OptionsMenu.EnableColumnMenu = false;
            this.gridViewRefDocuments.OptionsMenu.EnableFooterMenu = false;
            this.gridViewRefDocuments.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewRefDocuments.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumnDocumentIDR
            // 
            resources.ApplyResources(this.gridColumnDocumentIDR, "gridColumnDocumentIDR");
            this.gridColumnDocumentIDR.FieldName = "IDOC_ID";
            this.gridColumnDocumentIDR.Name = "gridColumnDocumentIDR";
            this.gridColumnDocumentIDR.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumnReferencedDocID
            // 
            resources.ApplyResources(this.gridColumnReferencedDocID, "gridColumnReferencedDocID");
            this.gridColumnReferencedDocID.FieldName = "REF_IDOC_ID";
            this.gridColumnReferencedDocID.Name = "gridColumnReferencedDocID";
            this.gridColumnReferencedDocID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumnRevisionNoR
            // 
            resources.ApplyResources(this.gridColumnRevisionNoR, "gridColumnRevisionNoR");
            this.gridColumnRevisionNoR.FieldName = "REF_INT_REV_NO";
            this.gridColumnRevisionNoR.Name = "gridColumnRevisionNoR";
            this.gridColumnRevisionNoR.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumnDocumentNumberR
            // 
            resources.ApplyResources(this.gridColumnDocumentNumberR, "gridColumnDocumentNumberR");
            this.gridColumnDocumentNumberR.FieldName = "DOC_NO";
            this.gridColumnDocumentNumberR.Name = "gridColumnDocumentNumberR";
            this.gridColumnDocumentNumberR.OptionsColumn.AllowEdit = false;
            this.gridColumnDocumentNumberR.OptionsColumn.AllowFocus = false;
            this.gridColumnDocumentNumberR.OptionsColumn.ReadOnly = true;
            this.gridColumnDocumentNumberR.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnDocumentNumberR.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnDocumentNumberR.OptionsFilter.AllowFilter = false;
            this.gridColumnDocumentNumberR.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // 
            // gridColumnSheetNoR
            // 
            resources.ApplyResources(this.gridColumnSheetNoR, "gridColumnSheetNoR");
            this.gridColumnSheetNoR.FieldName = "SHEET_NO";
            this.gridColumnSheetNoR.Name = "gridColumnSheetNoR";
            this.gridColumnSheetNoR.OptionsColumn.AllowEdit = false;
            this.gridColumnSheetNoR.OptionsColumn.AllowFocus = false;
            this.gridColumnSheetNoR.OptionsColumn.ReadOnly = true;
            this.gridColumnSheetNoR.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnSheetNoR.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnSheetNoR.OptionsFilter.AllowFilter = false;
            this.gridColumnSheetNoR.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // 
            // gridColumnRevisionNoRR
            // 
            resources.ApplyResources(this.gridColumnRevisionNoRR, "gridColumnRevisionNoRR");
            this.gridColumnRevisionNoRR.FieldName = "USER_REV_NO";
            this.gridColumnRevisionNoRR.Name = "gridColumnRevisionNoRR";
            this.gridColumnRevisionNoRR.OptionsColumn.AllowEdit = false;
            this.gridColumnRevisionNoRR.OptionsColumn.AllowFocus = false;
            this.gridColumnRevisionNoRR.OptionsColumn.ReadOnly = true;
            this.gridColumnRevisionNoRR.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnRevisionNoRR.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnRevisionNoRR.OptionsFilter.AllowFilter = false;
            this.gridColumnRevisionNoRR.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // 
            // gridColumnDocDescriptionR
            // 
            resources.ApplyResources(this.gridColumnDocDescriptionR, "gridColumnDocDescriptionR");
            this.gridColumnDocDescriptionR.FieldName = "DOC_DESCRIPTION";
            this.gridColumnDocDescriptionR.Name = "gridColumnDocDescriptionR";
            this.gridColumnDocDescriptionR.OptionsColumn.AllowEdit = false;
            this.gridColumnDocDescriptionR.OptionsColumn.AllowFocus = false;
            this.gridColumnDocDescriptionR.OptionsColumn.ReadOnly = true;
            this.gridColumnDocDescriptionR.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnDocDescriptionR.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnDocDescriptionR.OptionsFilter.AllowFilter = false;
            this.gridColumnDocDescriptionR.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // 
            // gridColumnDocumentCategoryR
            // 
            resources.ApplyResources(this.gridColumnDocumentCategoryR, "gridColumnDocumentCategoryR");
            this.gridColumnDocumentCategoryR.FieldName = "CATE_DESC";
            this.gridColumnDocumentCategoryR.Name = "gridColumnDocumentCategoryR";
            this.gridColumnDocumentCategoryR.OptionsColumn.AllowEdit = false;
            this.gridColumnDocumentCategoryR.OptionsColumn.AllowFocus = false;
            this.gridColumnDocumentCategoryR.OptionsColumn.ReadOnly = true;
            this.gridColumnDocumentCategoryR.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnDocumentCategoryR.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnDocumentCategoryR.OptionsFilter.AllowFilter = false;
            this.gridColumnDocumentCategoryR.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // 
            // gridColumnDocumentTypeR
            // 
            resources.ApplyResources(this.gridColumnDocumentTypeR, "gridColumnDocumentTypeR");
            this.gridColumnDocumentTypeR.FieldName = "DESCR";
            this.gridColumnDocumentTypeR.Name = "gridColumnDocumentTypeR";
            this.gridColumnDocumentTypeR.OptionsColumn.AllowEdit = false;
            this.gridColumnDocumentTypeR.OptionsColumn.AllowFocus = false;
            this.gridColumnDocumentTypeR.OptionsColumn.ReadOnly = true;
            this.gridColumnDocumentTypeR.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnDocumentTypeR.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnDocumentTypeR.OptionsFilter.AllowFilter = false;
            this.gridColumnDocumentTypeR.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // 
            // gridControlListOfRD
            // 
            this.gridControlListOfRD.ContextMenuStrip = this.cmnuSearch;
            resources.ApplyResources(this.gridControlListOfRD, "gridControlListOfRD");
            gridLevelNode1.LevelTemplate = this.gridViewRefDocuments;
            gridLevelNode1.RelationName = "Referenced_Documents";
            this.gridControlListOfRD.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridControlListOfRD.MainView = this.gridViewDocuments;
            this.gridControlListOfRD.Name = "gridControlListOfRD";
            this.gridControlListOfRD.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDocuments,
            this.gridViewRefDocuments});
            // 
            // cmnuSearch
            // 
            this.cmnuSearch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmShowDetails,
            this.tsmCopy,
            this.tsmView});
            this.cmnuSearch.Name = "cmnuSearch";
            resources.ApplyResources(this.cmnuSearch, "cmnuSearch");
            this.cmnuSearch.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuSearch_Opening);
            // 
            // tsmShowDetails
            // 
            this.tsmShowDetails.Image = global::Document.Properties.Resources.NOTE11;
            this.tsmShowDetails.Name = "tsmShowDetails";
            resources.ApplyResources(this.tsmShowDetails, "tsmShowDetails");
            this.tsmShowDetails.Click += new System.EventHandler(this.tsmShowDetails_Click);
            // 
            // tsmCopy
            // 
            resources.ApplyResources(this.tsmCopy, "tsmCopy");
            this.tsmCopy.Name = "tsmCopy";
            this.tsmCopy.Click += new System.EventHandler(this.tsmCopy_Click);
            // 
            // tsmView
            // 
            this.tsmView.Image = global::Document.Properties.Resources.Search01;
            this.tsmView.Name = "tsmView";
            resources.ApplyResources(this.tsmView, "tsmView");
            this.tsmView.Click += new System.EventHandler(this.tsmView_Click);
            // 
            // gridViewDocuments
            // 
            this.gridViewDocuments.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnDocumentID,
            this.gridColumnDocumentNumber,
            this.gridColumnSheetNumber,
            this.gridColumnDescription,
            this.gridColumnRevision,
            this.gridColumnDocCategory,
            this.gridColumnDocumentType});
            this.gridViewDocuments.GridControl = this.gridControlListOfRD;
            this.gridViewDocuments.Name = "gridViewDocuments";
            this.gridViewDocuments.OptionsMenu.EnableColumnMenu = false;
            this.gridViewDocuments.OptionsMenu.EnableFooterMenu = false;
            this.gridViewDocuments.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewDocuments.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumnDocumentID
            // 
            resources.ApplyResources(this.gridColumnDocumentID, "gridColumnDocumentID");
            this.gridColumnDocumentID.FieldName = "IDOC_ID";
            this.gridColumnDocumentID.Name = "gridColumnDocumentID";
            this.gridColumnDocumentID.OptionsColumn.AllowEdit = false;
            this.gridColumnDocumentID.OptionsColumn.AllowFocus = false;
            this.gridColumnDocumentID.OptionsColumn.ReadOnly = true;
            this.gridColumnDocumentID.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnDocumentID.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnDocumentID.OptionsFilter.AllowFilter = false;
            this.gridColumnDocumentID.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // 
            // gridColumnDocumentNumber
            // 
            resources.ApplyResources(this.gridColumnDocumentNumber, "gridColumnDocumentNumber");
            this.gridColumnDocumentNumber.FieldName = "DOC_NO";
            this.gridColumnDocumentNumber.Name = "gridColumnDocumentNumber";
            this.gridColumnDocumentNumber.OptionsColumn.AllowEdit = false;
            this.gridColumnDocumentNumber.OptionsColumn.AllowFocus = false;
            this.gridColumnDocumentNumber.OptionsColumn.ReadOnly = true;
            this.gridColumnDocumentNumber.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnDocumentNumber.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnDocumentNumber.OptionsFilter.AllowFilter = false;
            this.gridColumnDocumentNumber.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // 
            // gridColumnSheetNumber
            // 
            resources.ApplyResources(this.gridColumnSheetNumber, "gridColumnSheetNumber");
            this.gridColumnSheetNumber.FieldName = "SHEET_NO";
            this.gridColumnSheetNumber.Name = "gridColumnSheetNumber";
            this.gridColumnSheetNumber.OptionsColumn.AllowEdit = false;
            this.gridColumnSheetNumber.OptionsColumn.AllowFocus = false;
            this.gridColumnSheetNumber.OptionsColumn.ReadOnly = true;
            this.gridColumnSheetNumber.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnSheetNumber.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnSheetNumber.OptionsFilter.AllowFilter = false;
            this.gridColumnSheetNumber.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // 
            // gridColumnDescription
            // 
            resources.ApplyResources(this.gridColumnDescription, "gridColumnDescription");
            this.gridColumnDescription.FieldName = "DOC_DESCRIPTION";
            this.gridColumnDescription.Name = "gridColumnDescription";
            this.gridColumnDescription.OptionsColumn.AllowEdit = false;
            this.gridColumnDescription.OptionsColumn.AllowFocus = false;
            this.gridColumnDescription.OptionsColumn.ReadOnly = true;
            this.gridColumnDescription.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnDescription.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnDescription.OptionsFilter.AllowFilter = false;
            this.gridColumnDescription.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // 
            // gridColumnRevision
            // 
            resources.ApplyResources(this.gridColumnRevision, "gridColumnRevision");
            this.gridColumnRevision.FieldName = "USER_REV_NO";
            this.gridColumnRevision.Name = "gridColumnRevision";
            this.gridColumnRevision.OptionsColumn.AllowEdit = false;
            this.gridColumnRevision.OptionsColumn.AllowFocus = false;
            this.gridColumnRevision.OptionsColumn.ReadOnly = true;
            this.gridColumnRevision.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnRevision.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnRevision.OptionsFilter.AllowFilter = false;
            this.gridColumnRevision.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // 
            // gridColumnDocCategory
            // 
            resources.ApplyResources(this.gridColumnDocCategory, "gridColumnDocCategory");
            this.gridColumnDocCategory.FieldName = "GENEALOGY_STRING";
            this.gridColumnDocCategory.Name = "gridColumnDocCategory";
            this.gridColumnDocCategory.OptionsColumn.AllowEdit = false;
            this.gridColumnDocCategory.OptionsColumn.AllowFocus = false;
            this.gridColumnDocCategory.OptionsColumn.ReadOnly = true;
            this.gridColumnDocCategory.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnDocCategory.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnDocCategory.OptionsFilter.AllowFilter = false;
            this.gridColumnDocCategory.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // 
            // gridColumnDocumentType
            // 
            resources.ApplyResources(this.gridColumnDocumentType, "gridColumnDocumentType");
            this.gridColumnDocumentType.FieldName = "GENO_KEY";
            this.gridColumnDocumentType.Name = "gridColumnDocumentType";
            this.gridColumnDocumentType.OptionsColumn.AllowEdit = false;
            this.gridColumnDocumentType.OptionsColumn.AllowFocus = false;
            this.gridColumnDocumentType.OptionsColumn.ReadOnly = true;
            this.gridColumnDocumentType.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnDocumentType.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnDocumentType.OptionsFilter.AllowFilter = false;
            this.gridColumnDocumentType.OptionsFilter.ImmediateUpdateAutoFilter = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnClose, 3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridControlListOfRD);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // frmListofReferencedDocuments
            // 
            this.AcceptButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmListofReferencedDocuments";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmListofReferencedDocuments_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewRefDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlListOfRD)).EndInit();
            this.cmnuSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDocuments)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
    }
}
