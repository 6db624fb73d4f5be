/*
 * Builds bulk print requests for a caller-supplied list of document id, revision and copy-count
 * rows. On load, HandleLoad reads each document's details from the current and revision tables
 * along with the system limits. It then marks every row as passing (REQUEST_SECURITY 1) or failing
 * (-1, with a FAILURE_REASON) based on view permission and the copy cap, and binds the rows to the
 * tree list. On Send, RefreshTree re-runs the checks on the edited grid rows, and SendPrintRequest
 * inserts one PRINT_MANAGER row per passing document using consecutive request IDs.
 * oDsPrintRequest, iFailureCnt, IsLackofPermission and Maximum_NumberofCopies are shared across
 * these steps, and bOkClicked and bCancelClick record how the form ended.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraTreeList;
using WSecurity; // Added to implement security

namespace Document
{
	/// <summary>
	/// Summary description for frmPrintRequestBulk.
	/// </summary>

	#region ""



	public class frmPrintRequestBulk : System.Windows.Forms.Form
	{
		/// <summary>
		/// Per-row copy cap. It starts at 1 and is replaced in HandleLoad by
		/// SYS_CONFIG.PR_MAX_COPIES. HandleLoad and RefreshTree compare each row's NUMBER_OF_COPIES
		/// against it, and it also becomes the spin editor's maximum.
		/// </summary>
		private int Maximum_NumberofCopies = 1;

		private Shared.Tools oTools;
		/// <summary>
		/// Caller's input. Table 0 must carry IDOC_ID, REVISION_NO and NUMBER_OF_COPIES. It is used
		/// to build the lookup query and to fetch each document's requested copy count.
		/// </summary>
		private DataSet oDsDocumentList;
		private DataSet oDsPrintPurpose;
		/// <summary>
		/// Filled by HandleLoad with three tables in query order: document rows, system
		/// configuration and open-request count. Table 0 then gains three columns and serves as
		/// both the grid source and the source of the inserts.
		/// </summary>
		private DataSet oDsPrintRequest;
		/// <summary>
		/// Set true by Cancel, or by closing without a completed send; it is public so the code
		/// that opens the form can read it afterwards.
		/// </summary>
		public bool bCancelClick=false;
		/// <summary>
		/// True when any row of the grid table has REQUEST_SECURITY = -1; recomputed after each
		/// check pass.
		/// </summary>
		private bool IsLackofPermission=false;

		// To implement security
		private WSecurity.CSecurity oCsecurity=null;
	
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel pnlPrintPurpose;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox cboPrintPurpose;
		private System.Windows.Forms.Label lblComments;
		private System.Windows.Forms.TextBox txtComments;
		private System.Windows.Forms.Label lblPrintPurpose;
		private DevExpress.XtraTreeList.TreeList xtlPrintRequest;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSend;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocumentID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRevisionNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocumentNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcUserRevNo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSheetNumber;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocDescription;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocGenealogy;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocGenoKey;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRequestSecurity;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFailureReason;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcNumberOfCopies;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicboSecurity;
		private ImageList imlPrintRequest;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit risNumberofCopies;
		private System.Windows.Forms.Button btnRefresh;
		private System.ComponentModel.IContainer components=null;


		/// <summary>
		/// Only stores the references; nothing is queried until the Load event runs HandleLoad.
		/// </summary>
		public frmPrintRequestBulk(ref Shared.Tools roTools, DataSet voDsDocumentList)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			oTools = roTools;
			oDsDocumentList = voDsDocumentList;
		}

		#region "Event Handlers"

		/// <summary>
		/// HandleLoad reports its own errors; this handler's empty catch also swallows any failure
		/// of the CWEIManager setup that follows it.
		/// </summary>
		private void frmPrintRequestBulk_Load(object sender, EventArgs e)
		{
			try
			{
				HandleLoad();

				// To Configure screen's action buttons
				CWEIManager oCweiManager = null;
				object oExecutingForm = null;
				oCweiManager = new CWEIManager(ref oTools);
				oExecutingForm = this;
				string sLogMessage = string.Empty;
				oCweiManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oExecutingForm, ref sLogMessage);
			}
			catch
			{
			}
		}


		private void btnSend_Click(object sender, EventArgs e)
		{
			SendPrintRequest();
		}

		#endregion


		#region "Form Level Member Variables and Constants"

		/// <summary>
		/// Scratch result of the last permission check.
		/// </summary>
		private bool bSecurity=false;
		/// <summary>
		/// True from the start of a send attempt until that attempt fails, so FormClosing can tell
		/// a completed send from a cancel.
		/// </summary>
		private bool bOkClicked=false;
		/// <summary>
		/// Number of grid rows currently marked -1; compared with the row count to detect the
		/// all-failed case.
		/// </summary>
		private int iFailureCnt=0;

		#endregion

		#region "Methods"

		/// <summary>
		/// Validates the input, queries document details and limits, marks each row pass or fail,
		/// binds the grid and, unless every row failed, loads the print purposes. Any exception
		/// shows a message and closes the form.
		/// </summary>
		private void HandleLoad()
		{
			try
			{
				//checking whether Dataset is valid or not
				if (oDsDocumentList==null || oDsDocumentList.Tables.Count==0 || oDsDocumentList.Tables[0].Rows.Count==0 || oDsDocumentList.Tables[0].Columns.Contains("IDOC_ID")==false || oDsDocumentList.Tables[0].Columns.Contains("REVISION_NO")==false || oDsDocumentList.Tables[0].Columns.Contains("NUMBER_OF_COPIES")==false)
					throw (new Exception("Supplied list of documents are not valid"));
				// Only the first row's NUMBER_OF_COPIES is tested here; a value of 0 stops the
				// load.
				if (Convert.ToInt32(oDsDocumentList.Tables[0].Rows[0]["NUMBER_OF_COPIES"].ToString()) == 0)
					throw (new Exception("Number of Copies should be greater than zero"));

				// Create the WHERE statement for DOC and DOC REV tables
				string sWhereConstraintDoc=string.Empty;
				string sWhereConstraintDocRev=string.Empty;
				string sMessage=string.Empty;
				foreach (DataRow drDocInfo in oDsDocumentList.Tables[0].Rows)
				{
					// Parsing and reformatting with the invariant culture puts each id into the
					// SQL text as a plain integer. A non-numeric value throws and ends the load
					// through the outer catch.
					string sDocId = Convert.ToInt32(drDocInfo["IDOC_ID"].ToString()).ToString(CultureInfo.InvariantCulture);
					string sRevNo = Convert.ToInt32(drDocInfo["REVISION_NO"].ToString()).ToString(CultureInfo.InvariantCulture);
					// Example: input rows (12, 3) and (15, 0) produce " OR (DOC_INFO.IDOC_ID = 12
					// AND DOC_INFO.INT_REV_NO = 3)  OR (DOC_INFO.IDOC_ID = 15 AND
					// DOC_INFO.INT_REV_NO = 0) ".
					sWhereConstraintDoc = sWhereConstraintDoc + " OR (DOC_INFO.IDOC_ID = " + sDocId +  " AND DOC_INFO.INT_REV_NO = " + sRevNo + ") ";     
					sWhereConstraintDocRev = sWhereConstraintDocRev + " OR (DOC_INFO_REV.IDOC_ID = " + sDocId + " AND DOC_INFO_REV.INT_REV_NO = " + sRevNo + ") ";  
				}

				// Get the selected doucment information from doc and docrev tables
				string[] sSQL=new string[3];
				// The UNION finds each id and revision pair in whichever of DOC_INFO or
				// DOC_INFO_REV holds it. The INNER JOIN drops pairs with no FILE_INDEX row, while
				// the LEFT JOIN keeps pairs without genealogy. The fixed first condition gives the
				// appended OR clauses a term to follow.
				sSQL[0]="*, SELECT DOC_INFO.IDOC_ID, DOC_INFO.INT_REV_NO, DOC_INFO.DOC_NO, DOC_INFO.DOC_DESCRIPTION, DOC_INFO.REV_NO_VALUE, DOC_INFO.SHEET_NO, FILE_INDEX.ORIGINAL_F_NAME, DOC_INFO.GENO_KEY,GENEALOGY.GENEALOGY_STRING "
					+ "FROM DOC_INFO " 
					+ " INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID "
					+ "LEFT OUTER JOIN GENEALOGY ON DOC_INFO.GENO_KEY = GENEALOGY.GENO_KEY "
					+ "WHERE DOC_INFO.IDOC_ID = -999 " + sWhereConstraintDoc 
					+ " UNION "
					+ "SELECT DOC_INFO_REV.IDOC_ID, DOC_INFO_REV.INT_REV_NO, DOC_INFO_REV.DOC_NO, DOC_INFO_REV.DOC_DESCRIPTION, DOC_INFO_REV.REV_NO_VALUE, DOC_INFO_REV.SHEET_NO, FILE_INDEX.ORIGINAL_F_NAME, DOC_INFO_REV.GENO_KEY,GENEALOGY.GENEALOGY_STRING "
					+ " FROM DOC_INFO_REV " 
					+ "  INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO_REV.FILE_ID "  
					+ "   LEFT OUTER JOIN GENEALOGY ON DOC_INFO_REV.GENO_KEY = GENEALOGY.GENO_KEY "
					+ "WHERE DOC_INFO_REV.IDOC_ID = -999 " + sWhereConstraintDocRev + " "; 

				// Becomes Tables[1]; both columns must be non-null or the load stops.
				sSQL[1]="*, SELECT PR_MAX_COPIES, PR_MAX_OPEN_REQ FROM SYS_CONFIG";
				// Becomes Tables[2]: the count of requests with PRINT_STATUS 0.
				sSQL[2]="*, SELECT COUNT(*) AS ICOUNT FROM PRINT_MANAGER WHERE PRINT_STATUS = 0";
			
				oDsPrintRequest = new DataSet();
				// GetData returns less than 1 on failure and puts the reason in sMessage.
				if (oTools.GetData(oTools.Native, sSQL, ref oDsPrintRequest, ref sMessage) < 1)
					throw (new Exception(sMessage));
			
				if (oDsPrintRequest==null || oDsPrintRequest.Tables.Count==0 || oDsPrintRequest.Tables[0].Rows.Count==0)
					throw(new Exception(WMsg.MsgManager.GetMessage("M_5971")));

				if (oDsPrintRequest.Tables[1].Rows.Count==0 || oDsPrintRequest.Tables[1].Rows[0]["PR_MAX_COPIES"]==DBNull.Value || oDsPrintRequest.Tables[1].Rows[0]["PR_MAX_OPEN_REQ"]==DBNull.Value)
					throw(new Exception("Failed to get system configuration details"));

				// Verify whether the print request is within the allowed limit or not
				Maximum_NumberofCopies=Convert.ToInt32(oDsPrintRequest.Tables[1].Rows[0]["PR_MAX_COPIES"]);
				int iAllowedPrintCount=Convert.ToInt32(oDsPrintRequest.Tables[1].Rows[0]["PR_MAX_OPEN_REQ"]);
				// Example: with PR_MAX_OPEN_REQ 50, 48 requests already at status 0 and 3 found
				// rows, the total is 51 > 50, so the check below stops the load.
				int iExistingPrintCount=Convert.ToInt32(oDsPrintRequest.Tables[2].Rows[0]["ICOUNT"]);

				// Set NumberofCopies AS the Maximum_NumberofCopies
				this.risNumberofCopies.MaxValue =(decimal) Maximum_NumberofCopies;
				// The designer leaves this column read-only with a spin range of 1 to 1. The line
				// above raises the maximum to PR_MAX_COPIES, and these lines make the column
				// editable.
				this.tlcNumberOfCopies.ColumnEdit = this.risNumberofCopies;
				this.tlcNumberOfCopies.OptionsColumn.AllowEdit = true;
				this.tlcNumberOfCopies.OptionsColumn.AllowFocus = true;
				this.tlcNumberOfCopies.OptionsColumn.ReadOnly = false;

				// this testing needs to be performed before adding the extra columns to the table
				// Verify whether the print request is within the allowed limit or not
				if (iExistingPrintCount + oDsPrintRequest.Tables[0].Rows.Count > iAllowedPrintCount)
					throw (new Exception("The given print request exceeds the maximum number of allowed requests. This request cannot be taken up now."));

				// The limit check above counts rows before these columns exist. REQUEST_SECURITY
				// holds 1 for a passing row and -1 for a failing one; it drives the icon column
				// and every later filter.
				oDsPrintRequest.Tables[0].Columns.Add("REQUEST_SECURITY",System.Type.GetType("System.Int32"));
				oDsPrintRequest.Tables[0].Columns.Add("FAILURE_REASON",System.Type.GetType("System.String"));
				// Added following line for Number of copies
				oDsPrintRequest.Tables[0].Columns.Add("NUMBER_OF_COPIES",System.Type.GetType("System.Int32"));

				// Iterator on set of items that are selected to check the security permissions
				if (oCsecurity == null)
					oCsecurity = new CSecurity(ref oTools);
				// Each row runs three steps, each in its own try: the permission check, the
				// copy-count lookup, and the cap check. A failure marks only that row, and the
				// loop goes on.
				foreach(DataRow drPrintRequest in oDsPrintRequest.Tables[0].Rows)
				{
					try  
					{
						// Reset per row so the previous row's result and message are not carried
						// over.
						bSecurity = false;
						sMessage = string.Empty;
						// Verify the permission for current user to print this document
						bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.NUCLEUS_OBJECTS_DOCUMENT,
							Convert.ToInt32(drPrintRequest["IDOC_ID"].ToString()),
							oTools.LoginName,
							CSecurity.SecurityAccess.View,
							ref sMessage); 

						// A row fails only when the result is false and a message came back. A
						// false result with an empty message falls through, and the row is marked
						// 1.
						if ((bSecurity==false) && (sMessage!=string.Empty))
							throw(new Exception(sMessage));

						// set security variable as True reflecting Success Sign in GUI
						drPrintRequest["REQUEST_SECURITY"]=1;
						//Failure Reason as Empty 
						drPrintRequest["FAILURE_REASON"]=string.Empty;
					}
					catch (Exception exp)
					{
						// set security variable as False reflecting Error Sign in GUI					
						drPrintRequest["REQUEST_SECURITY"]=-1;
						//Failure Reason assigned as exp.message directly from try code only from catch
						drPrintRequest["FAILURE_REASON"]=exp.Message;
						//Exception Before Add Error log
						try
						{
							// Logging errors are swallowed so they cannot interrupt the row loop.
							oTools.ErrorLog(exp.ToString(), exp.Message," ",this.Name," Document");
						}
						catch
						{
						}
					}
					try
					{
						// Select the number of copies from oDsDocumentList DataSet				
						string sSelectCondition = "IDOC_ID = " + Convert.ToInt32(drPrintRequest["IDOC_ID"].ToString ()).ToString(CultureInfo.InvariantCulture) + " AND REVISION_NO = " + 
							Convert.ToInt32(drPrintRequest["INT_REV_NO"].ToString()).ToString(CultureInfo.InvariantCulture) ;
						// Matches the row back to its input row, where INT_REV_NO corresponds to
						// REVISION_NO. If there is no match, indexing [0] throws and the catch
						// below sets the count to 1.
						DataRow [] drSelectedDoc = oDsDocumentList.Tables[0].Select (sSelectCondition);
						drPrintRequest["NUMBER_OF_COPIES"]= Convert.ToInt32(drSelectedDoc[0]["NUMBER_OF_COPIES"].ToString());					
					}
					catch 
					{
						drPrintRequest["NUMBER_OF_COPIES"]= 1; 
					}

						try
						{
							// Runs after the permission step and can override a pass. Example:
							// with a cap of 5 and 7 requested, the row becomes -1 with "Maximum
							// number of copies allowed is: 5".
							if (Convert.ToInt32(drPrintRequest["NUMBER_OF_COPIES"]) >Maximum_NumberofCopies) 
								throw(new Exception("Maximum number of copies allowed is: " + Maximum_NumberofCopies.ToString()));
						}
						catch(Exception exp)
						{
							drPrintRequest["REQUEST_SECURITY"]=-1;
							drPrintRequest["FAILURE_REASON"]=exp.Message;

							//Exception Before Add Error log
							try
							{
								oTools.ErrorLog(exp.ToString(),exp.Message," ",this.Name," Document");
							}
							catch
							{
							}

						}


				}		
				// Commits the added values so the rows start out unchanged before the user edits
				// them.
				oDsPrintRequest.AcceptChanges(); 

				xtlPrintRequest.KeyFieldName="IDOC_Id";
				// Bound to the DefaultView, so copy counts edited in the grid are written back
				// into table 0, which RefreshTree and SendPrintRequest read.
				xtlPrintRequest.DataSource=oDsPrintRequest.Tables[0].DefaultView;
			
				//make visible error column if there is any permission error 
				IsLackofPermission=(oDsPrintRequest.Tables[0].Select("REQUEST_SECURITY = -1").Length!=0);

				// The same filter as the line above, kept as a count for the all-failed
				// comparison.
				iFailureCnt=oDsPrintRequest.Tables[0].Select("REQUEST_SECURITY = -1").Length;
				//if all rows are having lack of permission then disable send button
				if (IsLackofPermission && iFailureCnt==oDsPrintRequest.Tables[0].Rows.Count)
				{
					// When every row failed, no request can be sent: Send is disabled, the purpose
					// panel is hidden and the purpose list is never queried.
					this.btnSend.Enabled=false; 
					this.pnlPrintPurpose.Visible=false; //Dont allow printing again if there is no rows with security permission
				}
				else  	//list combobox with print purpose
				{
					//we have takened care of security violation for this file, based on that we can remove failure reason column
					//also non violating files will have security name as 1
					if (IsLackofPermission==false) 
					{
						// With no failures, the reason column and the Refresh button are hidden.
						// When only some rows fail, both stay visible.
						this.tlcFailureReason.VisibleIndex=-1;
						this.btnRefresh.Visible=false;
					}

					//list combobox with print purpose
					sSQL=null;
					sSQL=new string[2];

					oDsPrintPurpose=new DataSet();
					// Every purpose, sorted by description, for the combo box.
					sSQL[0]="*, SELECT PURPOSE_ID, PURPOSE_DESC FROM PRINT_PURPOSE_MSTR ORDER BY PURPOSE_DESC";
					// The description of the purpose configured as PR_DEFAULT_PURPOSE, if any; it
					// is used below to preselect that item.
					sSQL[1]="*, SELECT PRINT_PURPOSE_MSTR.PURPOSE_DESC FROM PRINT_PURPOSE_MSTR "
						+ "INNER JOIN SYS_CONFIG ON PRINT_PURPOSE_MSTR.PURPOSE_ID = SYS_CONFIG.PR_DEFAULT_PURPOSE";
					if (oTools.GetData(oTools.Native, sSQL, ref oDsPrintPurpose, ref sMessage) < 1)
						throw (new Exception(sMessage));
					if (oDsPrintPurpose==null || oDsPrintPurpose.Tables.Count==0)
						throw(new Exception("Failed to read print purpose details"));
				
					cboPrintPurpose.ValueMember = "PURPOSE_ID";
					cboPrintPurpose.DisplayMember = "PURPOSE_DESC";
					// SelectedValue yields PURPOSE_ID, which SendPrintRequest stores as
					// PURPOSE_CODE. When the default query returns a description, setting Text to
					// it selects the matching item.
					cboPrintPurpose.DataSource = oDsPrintPurpose.Tables[0].DefaultView;

					// Setting the configured default item into combobox
					if (oDsPrintPurpose.Tables[1].Rows.Count >0 && oDsPrintPurpose.Tables[1].Rows[0]["PURPOSE_DESC"]!=DBNull.Value)
						cboPrintPurpose.Text = oDsPrintPurpose.Tables[1].Rows[0]["PURPOSE_DESC"].ToString();
				}
			}
			catch(Exception exp)
			{
				// Every load failure ends here: the message is shown, logged, and the form closes.
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message," ",this.Name," Document");
				}
				catch
				{
				}
				// Any load failure shows the message and then closes the form.
				BeginInvoke(new MethodInvoker(Close));
			}
			finally
			{
			}
		}

		/// <summary>
		/// Re-checks the rows, requires a purpose and a comment, then inserts all passing rows in a
		/// single ExecuteSQL call and closes the form. Any failure shows a message and leaves the
		/// form open.
		/// </summary>
		private void SendPrintRequest()
		{	
			try
			{
				// Set before the checks so the FormClosing raised by Close() at the end does not
				// record a cancel. The catch below resets it.
				bOkClicked=true;
				//add lack of permission information one more time, scenario - return from GUI outside time and then send print request
				if (RefreshTree()<1)
				{
					// RefreshTree returns less than 1 when every row failed or the check itself
					// threw.
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_7749"), oTools.ApplicationName, MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					this.btnRefresh.Visible=true;
					this.btnSend.Enabled=false;
					return;
				}

				//if all rows are having lack of permission then disable send button
				if (IsLackofPermission && iFailureCnt==oDsPrintRequest.Tables[0].Rows.Count)
				{	return;		}

				//if user removed print reason within this span of time then dont handle print request
				if (cboPrintPurpose.Text.ToString().Trim().Equals(string.Empty))
					throw (new Exception(oTools.GetMessage("Please Select Print Purpose", 702063,true)));
				// Both the purpose and the comment are required; a blank value throws and is shown
				// by the catch below.
				if (txtComments.Text.ToString().Trim().Equals(string.Empty))
					throw (new Exception(oTools.GetMessage("Please specify print comments",702065,true)));

				int iCount=0;
				// Read once, then incremented per inserted row. Example: if the current maximum
				// REQUEST_ID is 120 and three rows pass, the new IDs are 121, 122 and 123.
				int iNextID=GetNextRequestID();
				int iRecordCount=this.oDsPrintRequest.Tables[0].Rows.Count;
				int iPurposeCode=Convert.ToInt32(this.cboPrintPurpose.SelectedValue);
				string sComment=oTools.CompileSQL(this.txtComments.Text.ToString());

				string sDate=string.Empty;
				string sMessage=string.Empty;

				// The server date string from GetDate is written as both REQUEST_DATE and
				// HANDLED_ON.
				if (oTools.GetDate(ref sDate, ref sMessage)<1)
					throw(new Exception(sMessage));

				DateTime dtCurrent = Convert.ToDateTime(sDate);
				string sNewCurrent = dtCurrent.ToString("yyyy/MM/dd HH:mm",CultureInfo.CreateSpecificCulture("en-US"));

				string[] sSQL=new string[iRecordCount];
				string[] sResult=new string[iRecordCount];
				string sSQLCommon="INSERT INTO PRINT_MANAGER "
					+ "(REQUEST_ID, IDOC_ID, REV_NO, COPIES, REQUEST_FROM, REQUEST_DATE, PRINT_STATUS, SRV_ID, PURPOSE_CODE, PRINT_COMMENT, HANDLED_ON) VALUES (";

				// Only rows not marked -1 are inserted, each with PRINT_STATUS 0 and the logon
				// server as SRV_ID.
				foreach (DataRow drPrintRequest in oDsPrintRequest.Tables[0].Select("REQUEST_SECURITY <> -1"))
				{
					sSQL[iCount]=sSQLCommon + iNextID.ToString() 
						+ ", " + Convert.ToInt32(drPrintRequest["IDOC_ID"].ToString()).ToString(CultureInfo.InvariantCulture) 
						+ ", " + Convert.ToInt32(drPrintRequest["INT_REV_NO"].ToString()).ToString(CultureInfo.InvariantCulture) 
						// number of copies to support the multi copies feature
						+ ", " + Convert.ToInt32(drPrintRequest["NUMBER_OF_COPIES"]).ToString(CultureInfo.InvariantCulture)  
						+ ",  N'" + oTools.CompileSQL(oTools.LoginName) 
						+ "',  N'" + sDate 
						+ "', 0, "  + oTools.LogOnServerID.ToString() 
						+  ", " + iPurposeCode.ToString()
						+ ",  N'" + sComment 
						+ "',  N'" + sDate 
						+ "')";
					iCount=iCount+1; iNextID=iNextID+1;
				}

				// perform bulk execute...
				if (oTools.ExecuteSQL(oTools.Native, sSQL, ref sResult, ref sMessage) < 1)
					throw(new Exception(sMessage));
				// bOkClicked is still true here, so FormClosing leaves bCancelClick false.
				this.Close();
			}
			catch(Exception exp)
			{
				// Cleared so that a later close of the still-open form counts as a cancel.
				bOkClicked=false;
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message," ",this.Name," Document");
				}
				catch
				{
				}
			}
			finally
			{
			}
		}
		/// <summary>
		/// Returns one more than the highest REQUEST_ID. ISNULL turns an empty table into 0, so the
		/// first ID is 1. A failed query throws to the caller.
		/// </summary>
		private int GetNextRequestID()
		{
			string sMessage=string.Empty;
			string[] sSQL=new string[1];
			sSQL[0]="*, SELECT ISNULL(MAX(REQUEST_ID),0) AS MAX_ID FROM PRINT_MANAGER";
			DataSet oDsRequest=new DataSet();
			if (oTools.GetData(oTools.Native, sSQL, ref oDsRequest, ref sMessage) < 1)
				throw (new Exception(sMessage));
			if (oDsRequest==null || oDsRequest.Tables.Count==0)
				throw(new Exception("Failed to get print management details"));
			if (oDsRequest.Tables[0].Rows.Count==0)
				return 1;
			else if (oDsRequest.Tables[0].Rows[0]["MAX_ID"]==DBNull.Value)
				return 1;
			else
				return (Convert.ToInt32(oDsRequest.Tables[0].Rows[0]["MAX_ID"].ToString())+1);
		}

		[Obsolete("Not used")]
		private string GetServerDate()
		{
			string sDate, sMessage;
			try
			{
				sDate = string.Empty; 
				sMessage = string.Empty;
				if (oTools.GetDate(ref sDate, ref sMessage)<1)
					return DateTime.Now.ToString("yyyy/MM/dd HH:mm");
				DateTime dtCurrent = Convert.ToDateTime(sDate);
				return dtCurrent.ToString("yyyy/MM/dd HH:mm");
			}
			catch
			{
				DateTime dtCurrent = DateTime.Now;
				return dtCurrent.ToString("yyyy/MM/dd HH:mm");
			}
			finally
			{
			}
		}

		/// <summary>
		/// Repeats the per-row permission and copy-cap checks on the current grid values, then
		/// updates the buttons. It returns 1 when at least one row passes and -1 otherwise,
		/// including on any exception.
		/// </summary>
		private int RefreshTree()
		{
			try
			{
				string sMessage=string.Empty;
				WSecurity.Tools oWSecurityTools = new WSecurity.Tools(ref oTools);
				// Commits a pending spin edit so the copy count checked below is the value shown
				// on screen.
				xtlPrintRequest.EndCurrentEdit();

				// Iterator on set of items that are selected to check the security permissions
				if (oCsecurity == null)
					oCsecurity = new CSecurity(ref oTools);
				bSecurity = false;

				// Unlike HandleLoad, this loop does not re-read the input list. It checks the copy
				// counts already in the grid table, including any the user edited.
				foreach(DataRow drPrintRequest in oDsPrintRequest.Tables[0].Rows)
				{
					try  
					{
						// Verify the permission for current user to print this document
						bSecurity = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.NUCLEUS_OBJECTS_DOCUMENT,
							Convert.ToInt32(drPrintRequest["IDOC_ID"].ToString()),
							oTools.LoginName,
							CSecurity.SecurityAccess.View,
							ref sMessage); 

						if ((bSecurity==false) && (sMessage!=string.Empty))
							throw(new Exception(sMessage));

						// set security variable as True reflecting Success Sign in GUI
						drPrintRequest["REQUEST_SECURITY"]=1;
						//Failure Reason as Empty 
						drPrintRequest["FAILURE_REASON"]=string.Empty;
					}
					catch (Exception exp)
					{
						// set security variable as False reflecting Error Sign in GUI					
						drPrintRequest["REQUEST_SECURITY"]=-1;
						//Failure Reason assigned as exp.message directly from try code only from catch
						drPrintRequest["FAILURE_REASON"]=exp.Message;
						//Exception Before Add Error log
						try
						{
							oTools.ErrorLog(exp.ToString(), exp.Message," ",this.Name," Document");
						}
						catch
						{
						}
					}
							
					try
					{
						if (Convert.ToInt32(drPrintRequest["NUMBER_OF_COPIES"]) > this.Maximum_NumberofCopies)
							throw (new Exception("Maximum number of copies allowed is: " + Maximum_NumberofCopies.ToString()));
					}
					catch (Exception exp)
					{
						drPrintRequest["REQUEST_SECURITY"]=-1;
						drPrintRequest["FAILURE_REASON"]=exp.Message;
						//Exception Before Add Error log
						try
						{
							oTools.ErrorLog(exp.ToString(), exp.Message," ",this.Name," Document");
						}
						catch
						{
						}
					}
				}
				// Commits the new marks before the grid is rebound.
				oDsPrintRequest.AcceptChanges(); 

				xtlPrintRequest.KeyFieldName="IDOC_Id";
				xtlPrintRequest.DataSource=oDsPrintRequest.Tables[0].DefaultView;
				iFailureCnt=oDsPrintRequest.Tables[0].Select("REQUEST_SECURITY = -1").Length;
				IsLackofPermission=(oDsPrintRequest.Tables[0].Select("REQUEST_SECURITY = -1").Length != 0);
				//if all rows are having lack of permission then disable send button
				if ((IsLackofPermission==true) && (iFailureCnt==oDsPrintRequest.Tables[0].Rows.Count))
				{
					btnSend.Enabled=false; 
					this.pnlPrintPurpose.Visible=false;
					// Caught by this method's own catch, which turns it into the -1 return.
					throw (new Exception("Error are still existing"));
				}
				
				// Send is re-enabled only when no row fails. When only some rows fail, Send keeps
				// its current state.
				if (IsLackofPermission==false) 
				{
					this.tlcFailureReason.VisibleIndex=-1;
					btnSend.Enabled=true;
					btnRefresh.Visible=false;
				}	
				return 1;
			}
			catch
			{
				return -1;
			}
			finally
			{
			}
		}

		/// <summary>
		/// The designer gives this button DialogResult.Cancel, which closes the form when it is
		/// shown as a dialog. FormClosing then sees bOkClicked false as well.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.bCancelClick=true;
			bOkClicked=false;
		}

		#endregion

		/// <summary>
		/// Any close that does not follow a successful send, including the title-bar close and the
		/// failed-load close, is recorded as a cancel.
		/// </summary>
		private void frmPrintRequestBulk_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if(!bOkClicked)
			{
				bCancelClick=true;
			}
		}

		/// <summary>
		/// Lets the user re-run the checks, for example after lowering a copy count. Send stays
		/// disabled while the refresh fails.
		/// </summary>
		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			if (this.RefreshTree() < 1)
			{
				this.btnRefresh.Visible = true;
				this.btnSend.Enabled = false;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrintRequestBulk));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.pnlPrintPurpose = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cboPrintPurpose = new System.Windows.Forms.ComboBox();
            this.lblComments = new System.Windows.Forms.Label();
            this.txtComments = new System.Windows.Forms.TextBox();
            this.lblPrintPurpose = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.xtlPrintRequest = new DevExpress.XtraTreeList.TreeList();
            this.tlcDocumentID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRevisionNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocumentNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcUserRevNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSheetNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocDescription = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocGenealogy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRequestSecurity = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riicboSecurity = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imlPrintRequest = new System.Windows.Forms.ImageList(this.components);
            this.tlcFailureReason = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcNumberOfCopies = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.risNumberofCopies = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlPrintPurpose.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlPrintRequest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicboSecurity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.risNumberofCopies)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnRefresh, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnSend, 3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSend
            // 
            resources.ApplyResources(this.btnSend, "btnSend");
            this.btnSend.Name = "btnSend";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // pnlPrintPurpose
            // 
            this.pnlPrintPurpose.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.pnlPrintPurpose, "pnlPrintPurpose");
            this.pnlPrintPurpose.Name = "pnlPrintPurpose";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cboPrintPurpose);
            this.groupBox1.Controls.Add(this.lblComments);
            this.groupBox1.Controls.Add(this.txtComments);
            this.groupBox1.Controls.Add(this.lblPrintPurpose);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cboPrintPurpose
            // 
            this.cboPrintPurpose.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrintPurpose.FormattingEnabled = true;
            resources.ApplyResources(this.cboPrintPurpose, "cboPrintPurpose");
            this.cboPrintPurpose.Name = "cboPrintPurpose";
            // 
            // lblComments
            // 
            resources.ApplyResources(this.lblComments, "lblComments");
            this.lblComments.Name = "lblComments";
            // 
            // txtComments
            // 
            resources.ApplyResources(this.txtComments, "txtComments");
            this.txtComments.Name = "txtComments";
            // 
            // lblPrintPurpose
            // 
            resources.ApplyResources(this.lblPrintPurpose, "lblPrintPurpose");
            this.lblPrintPurpose.Name = "lblPrintPurpose";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.xtlPrintRequest);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // xtlPrintRequest
            // 
            this.xtlPrintRequest.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcDocumentID,
            this.tlcRevisionNo,
            this.tlcDocumentNo,
            this.tlcUserRevNo,
            this.tlcSheetNumber,
            this.tlcDocDescription,
            this.tlcDocGenealogy,
            this.tlcDocGenoKey,
            this.tlcRequestSecurity,
            this.tlcFailureReason,
            this.tlcNumberOfCopies});
            resources.ApplyResources(this.xtlPrintRequest, "xtlPrintRequest");
            this.xtlPrintRequest.Name = "xtlPrintRequest";
            this.xtlPrintRequest.OptionsMenu.EnableColumnMenu = false;
            this.xtlPrintRequest.OptionsMenu.EnableFooterMenu = false;
            this.xtlPrintRequest.OptionsView.ShowRoot = false;
            this.xtlPrintRequest.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riicboSecurity,
            this.risNumberofCopies});
            // 
            // tlcDocumentID
            // 
            resources.ApplyResources(this.tlcDocumentID, "tlcDocumentID");
            this.tlcDocumentID.FieldName = "IDOC_ID";
            this.tlcDocumentID.Name = "tlcDocumentID";
            this.tlcDocumentID.OptionsColumn.AllowEdit = false;
            this.tlcDocumentID.OptionsColumn.AllowFocus = false;
            this.tlcDocumentID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocumentID.OptionsColumn.ReadOnly = true;
            this.tlcDocumentID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcRevisionNo
            // 
            resources.ApplyResources(this.tlcRevisionNo, "tlcRevisionNo");
            this.tlcRevisionNo.FieldName = "REVISION_NO";
            this.tlcRevisionNo.Name = "tlcRevisionNo";
            this.tlcRevisionNo.OptionsColumn.AllowEdit = false;
            this.tlcRevisionNo.OptionsColumn.AllowFocus = false;
            this.tlcRevisionNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRevisionNo.OptionsColumn.ReadOnly = true;
            this.tlcRevisionNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocumentNo
            // 
            resources.ApplyResources(this.tlcDocumentNo, "tlcDocumentNo");
            this.tlcDocumentNo.FieldName = "DOC_NO";
            this.tlcDocumentNo.Name = "tlcDocumentNo";
            this.tlcDocumentNo.OptionsColumn.AllowEdit = false;
            this.tlcDocumentNo.OptionsColumn.AllowFocus = false;
            this.tlcDocumentNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocumentNo.OptionsColumn.ReadOnly = true;
            this.tlcDocumentNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcUserRevNo
            // 
            resources.ApplyResources(this.tlcUserRevNo, "tlcUserRevNo");
            this.tlcUserRevNo.FieldName = "REV_NO_VALUE";
            this.tlcUserRevNo.Name = "tlcUserRevNo";
            this.tlcUserRevNo.OptionsColumn.AllowEdit = false;
            this.tlcUserRevNo.OptionsColumn.AllowFocus = false;
            this.tlcUserRevNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcUserRevNo.OptionsColumn.ReadOnly = true;
            this.tlcUserRevNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSheetNumber
            // 
            resources.ApplyResources(this.tlcSheetNumber, "tlcSheetNumber");
            this.tlcSheetNumber.FieldName = "SHEET_NO";
            this.tlcSheetNumber.Name = "tlcSheetNumber";
            this.tlcSheetNumber.OptionsColumn.AllowEdit = false;
            this.tlcSheetNumber.OptionsColumn.AllowFocus = false;
            this.tlcSheetNumber.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSheetNumber.OptionsColumn.ReadOnly = true;
            this.tlcSheetNumber.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocDescription
            // 
            resources.ApplyResources(this.tlcDocDescription, "tlcDocDescription");
            this.tlcDocDescription.FieldName = "DOC_DESCRIPTION";
            this.tlcDocDescription.Name = "tlcDocDescription";
            this.tlcDocDescription.OptionsColumn.AllowEdit = false;
            this.tlcDocDescription.OptionsColumn.AllowFocus = false;
            this.tlcDocDescription.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocDescription.OptionsColumn.ReadOnly = true;
            this.tlcDocDescription.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocGenealogy
            // 
            resources.ApplyResources(this.tlcDocGenealogy, "tlcDocGenealogy");
            this.tlcDocGenealogy.FieldName = "GENEALOGY_STRING";
            this.tlcDocGenealogy.Name = "tlcDocGenealogy";
            this.tlcDocGenealogy.OptionsColumn.AllowEdit = false;
            this.tlcDocGenealogy.OptionsColumn.AllowFocus = false;
            this.tlcDocGenealogy.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocGenealogy.OptionsColumn.ReadOnly = true;
            this.tlcDocGenealogy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocGenoKey
            // 
            resources.ApplyResources(this.tlcDocGenoKey, "tlcDocGenoKey");
            this.tlcDocGenoKey.FieldName = "GENO_KEY";
            this.tlcDocGenoKey.Name = "tlcDocGenoKey";
            this.tlcDocGenoKey.OptionsColumn.AllowEdit = false;
            this.tlcDocGenoKey.OptionsColumn.AllowFocus = false;
            this.tlcDocGenoKey.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocGenoKey.OptionsColumn.ReadOnly = true;
            this.tlcDocGenoKey.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcRequestSecurity
            // 
            this.tlcRequestSecurity.ColumnEdit = this.riicboSecurity;
            this.tlcRequestSecurity.FieldName = "REQUEST_SECURITY";
            this.tlcRequestSecurity.Name = "tlcRequestSecurity";
            this.tlcRequestSecurity.OptionsColumn.AllowEdit = false;
            this.tlcRequestSecurity.OptionsColumn.AllowFocus = false;
            this.tlcRequestSecurity.OptionsColumn.AllowMove = false;
            this.tlcRequestSecurity.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRequestSecurity.OptionsColumn.AllowSize = false;
            this.tlcRequestSecurity.OptionsColumn.FixedWidth = true;
            this.tlcRequestSecurity.OptionsColumn.ReadOnly = true;
            this.tlcRequestSecurity.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.tlcRequestSecurity, "tlcRequestSecurity");
            // 
            // riicboSecurity
            // 
            resources.ApplyResources(this.riicboSecurity, "riicboSecurity");
            this.riicboSecurity.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicboSecurity.Buttons"))))});
            this.riicboSecurity.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicboSecurity.Items"), resources.GetObject("riicboSecurity.Items1"), ((int)(resources.GetObject("riicboSecurity.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicboSecurity.Items3"), resources.GetObject("riicboSecurity.Items4"), ((int)(resources.GetObject("riicboSecurity.Items5"))))});
            this.riicboSecurity.Name = "riicboSecurity";
            this.riicboSecurity.SmallImages = this.imlPrintRequest;
            // 
            // imlPrintRequest
            // 
            this.imlPrintRequest.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlPrintRequest.ImageStream")));
            this.imlPrintRequest.TransparentColor = System.Drawing.Color.Transparent;
            this.imlPrintRequest.Images.SetKeyName(0, "delete_16x.ico");
            this.imlPrintRequest.Images.SetKeyName(1, "propertiesORoptions.ico");
            // 
            // tlcFailureReason
            // 
            resources.ApplyResources(this.tlcFailureReason, "tlcFailureReason");
            this.tlcFailureReason.FieldName = "FAILURE_REASON";
            this.tlcFailureReason.Name = "tlcFailureReason";
            this.tlcFailureReason.OptionsColumn.AllowEdit = false;
            this.tlcFailureReason.OptionsColumn.AllowFocus = false;
            this.tlcFailureReason.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcFailureReason.OptionsColumn.ReadOnly = true;
            this.tlcFailureReason.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcNumberOfCopies
            // 
            resources.ApplyResources(this.tlcNumberOfCopies, "tlcNumberOfCopies");
            this.tlcNumberOfCopies.ColumnEdit = this.risNumberofCopies;
            this.tlcNumberOfCopies.FieldName = "NUMBER_OF_COPIES";
            this.tlcNumberOfCopies.Name = "tlcNumberOfCopies";
            this.tlcNumberOfCopies.OptionsColumn.AllowEdit = false;
            this.tlcNumberOfCopies.OptionsColumn.AllowFocus = false;
            this.tlcNumberOfCopies.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcNumberOfCopies.OptionsColumn.ReadOnly = true;
            this.tlcNumberOfCopies.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // risNumberofCopies
            // 
            resources.ApplyResources(this.risNumberofCopies, "risNumberofCopies");
            this.risNumberofCopies.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.risNumberofCopies.IsFloatValue = false;
            this.risNumberofCopies.Mask.EditMask = resources.GetString("risNumberofCopies.Mask.EditMask");
            this.risNumberofCopies.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.risNumberofCopies.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.risNumberofCopies.Name = "risNumberofCopies";
            // 
            // frmPrintRequestBulk
            // 
            this.AcceptButton = this.btnSend;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pnlPrintPurpose);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPrintRequestBulk";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPrintRequestBulk_FormClosing);
            this.Load += new System.EventHandler(this.frmPrintRequestBulk_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnlPrintPurpose.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlPrintRequest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicboSecurity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.risNumberofCopies)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

	}
	#endregion
}
