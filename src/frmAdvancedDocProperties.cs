/*
 * Edits receipt details for documents in a dialog: internal approval status code and description,
 * external agency transaction number, expected receipt date and external agency transaction
 * receipt date. When iCalledFrom is 1 it works on the single document iDocID, looks up its order
 * on load and saves through cDocument on OK, reporting the outcome in bOperationStatus. Otherwise
 * it edits the rows of the DataSet the caller passed in, and the caller reads the changes back
 * from that same object. On load, batch mode prefills a field only when every input row holds the
 * same value for it. The caller must set the public fields before the form loads, because Load and
 * OK both read them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Document
{
	public class frmAdvancedDocProperties : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared with the caller and used for data access, error logging and the application name
		/// in message boxes.
		/// </summary>
		Shared.Tools oTools;
		/// <summary>
		/// Caller's DataSet; in batch mode the rows of table 0 are read on load and overwritten on
		/// OK.
		/// </summary>
		DataSet oDsInput;
		/// <summary>
		/// Written only by UpdateDocDetails, so in batch mode it stays false.
		/// </summary>
		public bool bOperationStatus = false;
		/// <summary>
		/// 1 selects single-document mode; any other value selects batch mode over oDsInput.
		/// </summary>
		public int iCalledFrom = 0;
		/// <summary>
		/// When "Yes", batch-mode Load still sets the project id but skips prefilling the fields.
		/// </summary>
		public string sFromDocProp = string.Empty;
		/// <summary>
		/// In single-document mode, 0 disables the transaction number and receipt date inputs.
		/// </summary>
		public int iUpdateRcptDetails = 0;
		/// <summary>
		/// Used in single-document mode both for the ORDER_ID lookup and as IDOC_ID in the update
		/// row.
		/// </summary>
		public int iDocID = -1;
		private System.Windows.Forms.Button btnOKClose;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.GroupBox guDocDetails;
		private System.Windows.Forms.Button btnIntAppCodeClear;
		private System.Windows.Forms.TextBox txtIntAppCode;
		private System.Windows.Forms.Button btnIntAppCode;
		private System.Windows.Forms.Label lbllIntCode;
		private System.Windows.Forms.Label lblExternalAgyTransreciptDate;
		private System.Windows.Forms.Label lblIntDesc;
		private System.Windows.Forms.Label lblExtReDate;
		private System.Windows.Forms.Label lblExtAgencyTransNumber;
		private System.Windows.Forms.TextBox txtExtTransNumber;
		private System.Windows.Forms.TextBox txtIntAppDesc;
		private System.Windows.Forms.DateTimePicker dtpExtTransReceiptDate;
		private System.Windows.Forms.DateTimePicker dtpExtRepDate;
		/// <summary>
		/// Only its iOrderId is used here; Load sets it, and the status lookup passes it to
		/// Get_InternalStatus.
		/// </summary>
		Search.frmSelectInternalStatusCode oISC = new Search.frmSelectInternalStatusCode();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Keeps references to the caller's objects, so changes made by AssigningValues are visible
		/// to the caller.
		/// </summary>
		public frmAdvancedDocProperties(ref Shared.Tools roTools, ref DataSet roDs)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			oTools = roTools;
			oDsInput = roDs;
		}
		#region functions
		/// <summary>
		/// Blank text boxes and unchecked pickers leave each row's existing values untouched, but
		/// every row is still marked VALUE_CHANGED = 1 even when nothing was entered.
		/// </summary>
		private void AssigningValues()
		{
			try
			{
                if ((oDsInput != null) && (oDsInput.Tables.Count > 0) && (oDsInput.Tables[0].Rows.Count > 0))
                {
                    foreach (DataRow oRow in oDsInput.Tables[0].Rows)
                    {
                        if (this.txtIntAppCode.Text != string.Empty)
                        {
                            oRow["INT_APPR_STATUS_CODE"] = this.txtIntAppCode.Text;
                        }
                        if (this.txtIntAppDesc.Text != string.Empty)
                        {
                            oRow["INTR_STAT_DESC"] = this.txtIntAppDesc.Text;
                        }
                        if (this.txtExtTransNumber.Text != string.Empty)
                        {
                            oRow["EXT_AGENCY_TRN_NO"] = txtExtTransNumber.Text;
                        }
                        if (dtpExtRepDate.Checked)
                        {
                            // The value is formatted with en-US so the pattern gives two-digit
                            // day, English abbreviated month, four-digit year and 12-hour time
                            // with AM/PM whatever the machine locale.
                            oRow["EXPECTED_RCPT_DATE"] = Convert.ToDateTime(dtpExtRepDate.Value.ToString()).ToString("dd/MMM/yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                        }
                        if (dtpExtTransReceiptDate.Checked)
                        {
                            oRow["EXT_AGENCY_TRN_RCPT_DATE"] = Convert.ToDateTime(dtpExtTransReceiptDate.Value.ToString()).ToString("dd/MMM/yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                        }
                        oRow["VALUE_CHANGED"] = 1;
                    }
                }
			}
			catch(Exception e)
			{
				// Rows processed before the failure keep their new values; the form closes
				// afterwards because btnOKClose_Click calls Close regardless.
				MessageBox.Show(WMsg.MsgManager.GetMessage("M_4382"),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "Assigning values", this.Name, "Template Details");
                }
                catch { }
			}
			finally
			{

			}
		}
		/// <summary>
		/// Passes the form to CGuiApi.CustomiseUI with this assembly's name; a non-1 result or an
		/// exception leaves the form as designed.
		/// </summary>
		private void Localise()
		{
			Shared.CGuiApi cGuiApi = new Shared.CGuiApi();
			Form frmCaller = null;
			string sCtrlParams = string.Empty;

			try
			{
				frmCaller = this;
				if(cGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,ref frmCaller,ref sCtrlParams)!=1)
					return;
			}
			catch
			{}
		}

		private void btnIntAppCode_Click(object sender, System.EventArgs e)
		{
			// Looks up internal statuses for oISC.iOrderId and copies the code and description
			// from the first returned row only.
			Search.CommomSearch oSearch=new Search.CommomSearch(ref oTools);
			try
			{
				int iRet=-1;
				string sError=string.Empty;			
				sError=string.Empty;
				DataSet oDS=new DataSet();			
				iRet=oSearch.Get_InternalStatus(ref oDS,ref sError,oISC.iOrderId);			
				// A non-1 return becomes an exception carrying sError, which ends in message
				// M_1850 and a log entry.
				if(iRet!=1)
				{
					throw(new Exception(sError));
				}

				// An empty result keeps whatever the text boxes held before.
				if(oDS==null||oDS.Tables.Count==0||oDS.Tables[0].Rows.Count==0)
					return;
				if(oDS.Tables[0].Rows[0]["INTR_STAT_CODE"].ToString()!=string.Empty) 
				{
					txtIntAppCode.Text=oDS.Tables[0].Rows[0]["INTR_STAT_CODE"].ToString().Trim();
				}
				if(oDS.Tables[0].Rows[0]["INTR_STAT_DESC"].ToString()!=string.Empty)
				{
					txtIntAppDesc.Text=oDS.Tables[0].Rows[0]["INTR_STAT_DESC"].ToString().Trim();
				}
			}
			catch(Exception ex) 
			{
				MessageBox.Show(WMsg.MsgManager.GetMessage("M_1850"),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Approval Status Code Click", this.Name, "Document");
                }
                catch { }
			}
			finally
			{
				oSearch=null;
			}
		}
		/// <summary>
		/// Clearing does not erase stored values: AssigningValues skips empty text, and
		/// UpdateDocDetails then omits the code column.
		/// </summary>
		private void btnIntAppCodeClear_Click(object sender, System.EventArgs e)
		{
			try
			{				
				txtIntAppCode.Text="";
				txtIntAppDesc.Text="";
			}
			catch(Exception ex) 
			{
				try
				{
					oTools.ErrorLog(ex.ToString(),ex.Message,"Approval Status Code Clear",this.Name,"Document");
				}
				catch
				{
				}
			}
			finally
			{
			}
		}
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			try
			{
				// btnExit also carries DialogResult.Cancel, so the caller sees a cancelled dialog.
				Close();
			}
			catch(Exception ex) 
			{
				try
				{
					oTools.ErrorLog(ex.ToString(),ex.Message,"Exit Click",this.Name,"Document");
				}
				catch
				{
				}
			}
			finally
			{
			}
		}
		private void btnOKClose_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Single-document mode saves to the store; batch mode only rewrites the in-memory
				// rows.
				if(iCalledFrom==1)
				{
					UpdateDocDetails();
				}
				else
					AssigningValues();
				// Skipped when UpdateDocDetails throws, so the form stays open; the error is only
				// logged, with no message box.
				Close();
			}
			catch(Exception ex) 
			{
				try
				{
					oTools.ErrorLog(ex.ToString(),ex.Message,"btnOk Click",this.Name,"Documents");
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
		/// Builds one INPUT_MAIN row with PROCESS_ID 1 and IDOC_ID, adds only the filled fields,
		/// and sends it through UpdateDocument.
		/// </summary>
		private void UpdateDocDetails()
		{
			Nucleus_GateWay.cDocument oDoc = new Nucleus_GateWay.cDocument(ref oTools);
			Shared.NucleusEnumerators.ReturnCode_Nucleus eRetCode_Nucleus=(Shared.NucleusEnumerators.ReturnCode_Nucleus)(-1);
			DataSet oDsMain=new DataSet();
			DataRow oDrMain=null;
			string sErrDescription=string.Empty;
			try
			{
				eRetCode_Nucleus=oDoc.GetSchemaUpdateDocument(ref oDsMain,ref sErrDescription);
				// Only -1 is treated as a schema failure here.
				if (eRetCode_Nucleus==(Shared.NucleusEnumerators.ReturnCode_Nucleus)(-1))
				{
					throw(new System.ApplicationException(sErrDescription));
				}
				oDrMain=oDsMain.Tables["INPUT_MAIN"].NewRow();
				oDrMain["PROCESS_ID"]=1;
				oDrMain["IDOC_ID"]=iDocID;
                System.Text.StringBuilder sMissField = new StringBuilder();
                // This year check runs whether or not the picker is checked.
                if (dtpExtRepDate.Value.Year < 1800)
                {
                    throw new ApplicationException("Please specify valid year for Expected Receipt Date.");
                }
                // Unlike batch mode, the status description is not sent.
                if (txtIntAppCode.Text.Length > 0)
                {
                    oDrMain["INT_APPR_STATUS_CODE"] = txtIntAppCode.Text;
                }
                if (dtpExtRepDate.Checked)
                {
                    oDrMain["EXPECTED_RCPT_DATE"] = Convert.ToDateTime(dtpExtRepDate.Value.ToString()).ToString("dd/MMM/yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                }
                if (txtExtTransNumber.Text != string.Empty)
                {
                    oDrMain["EXT_AGENCY_TRN_NO"] = txtExtTransNumber.Text;
                }

                if (dtpExtTransReceiptDate.Checked)
                {
                    oDrMain["EXT_AGENCY_TRN_RCPT_DATE"] = Convert.ToDateTime(dtpExtTransReceiptDate.Value.ToString()).ToString("dd/MMM/yyyy hh:mm tt", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));                
                   
                }
                oDsMain.Tables["INPUT_MAIN"].Rows.Add(oDrMain);
				// AcceptChanges turns the new row's state from Added to Unchanged before the
				// DataSet is handed to UpdateDocument.
				oDsMain.AcceptChanges();
				eRetCode_Nucleus=oDoc.UpdateDocument(ref oDsMain,ref sErrDescription,false);
				// A failure with an empty description sets false without throwing, so the form
				// still closes.
				if(eRetCode_Nucleus!=Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
				{
					if(sErrDescription.Length>0)
					{
						throw(new System.ApplicationException(sErrDescription));
					}
					else
						bOperationStatus=false;
				}
				else
				{
					bOperationStatus=true;
				}
			}
			catch(Exception Ex)
			{
				bOperationStatus=false;
				// Only the message is carried on; btnOKClose_Click logs it and keeps the form
				// open.
				throw(new ApplicationException(Ex.Message));
			}
		}
        #endregion

        private void frmAdvancedDocProperties_Load(object sender, EventArgs e)
        {
            DataRow[] foundrows = null;
            string[] sSelect = new string[1];
            DataSet dsOrd = new DataSet();
            string sError = string.Empty;
            int iRetVal = -1;
            // The title is the same in both modes.
            this.Text = "Receipt Details";
            try
            {
                txtExtTransNumber.Enabled = true;
                dtpExtTransReceiptDate.Enabled = true;
                if (iCalledFrom == 1)
                {
                    this.Text = "Receipt Details";
                    if (iUpdateRcptDetails == 0)
                    {
                        txtExtTransNumber.Enabled = false;
                        dtpExtTransReceiptDate.Enabled = false;
                    }
                    // Looks up the document's ORDER_ID; if the query fails or finds nothing,
                    // oISC.iOrderId keeps its previous value.
                    sSelect[0] = "*" + "," + "SELECT ORDER_ID FROM DOC_INFO WHERE IDOC_ID = " + iDocID;
                    iRetVal = oTools.GetData(oTools.Native, sSelect, ref dsOrd, ref sError);
                    if (iRetVal == 1)
                    {
                        if (dsOrd != null && dsOrd.Tables.Count > 0 && dsOrd.Tables[0].Rows.Count > 0)
                        {                            
                            oISC.iOrderId = Convert.ToInt32(dsOrd.Tables[0].Rows[0]["ORDER_ID"].ToString());
                        }
                    }
                }
                else
                {

                    if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                    {
                        int iPrjId = 0;
                        // Takes the first non-zero PROJECT_ID: rows with "", "7", "9" give 7; a
                        // row holding "0" leaves iPrjId at 0, so later rows are still examined.
                        foreach (DataRow oRw in oDsInput.Tables[0].Rows)
                        {
                            if (iPrjId == 0)
                            {
                                if (oRw["PROJECT_ID"].ToString() != String.Empty)
                                {
                                    iPrjId = Convert.ToInt32(oRw["PROJECT_ID"].ToString());
                                }
                            }

                        }
                        
                        oISC.iOrderId = iPrjId;

                        if (sFromDocProp != "Yes")
                        {
                            if (oDsInput.Tables[0].Rows[0]["INT_APPR_STATUS_CODE"].ToString() != string.Empty)
                            {
                                // Finds rows whose code differs from row 0, with null counted as
                                // ''. Only when none differ is the shared code shown. For example,
                                // codes A, A, B find one row, so the box stays empty.
                                foundrows = oDsInput.Tables[0].Select("ISNULL(INT_APPR_STATUS_CODE,'') <>'" + oTools.CompileSQL(oDsInput.Tables[0].Rows[0]["INT_APPR_STATUS_CODE"].ToString()) + "'");
                                if (foundrows.Length == 0)
                                {
                                    txtIntAppCode.Text = oDsInput.Tables[0].Rows[0]["INT_APPR_STATUS_CODE"].ToString();
                                }
                            }
                            if (oDsInput.Tables[0].Rows[0]["INTR_STAT_DESC"].ToString() != string.Empty)
                            {
                                foundrows = oDsInput.Tables[0].Select("ISNULL(INTR_STAT_DESC,'') <>'" + oTools.CompileSQL(oDsInput.Tables[0].Rows[0]["INTR_STAT_DESC"].ToString()) + "'");
                                if (foundrows.Length == 0)
                                {
                                    this.txtIntAppDesc.Text = oDsInput.Tables[0].Rows[0]["INTR_STAT_DESC"].ToString();
                                }
                            }

                            if (oDsInput.Tables[0].Rows[0]["EXT_AGENCY_TRN_NO"].ToString() != string.Empty)
                            {
                                foundrows = oDsInput.Tables[0].Select("ISNULL(EXT_AGENCY_TRN_NO,'') <>'" + oTools.CompileSQL(oDsInput.Tables[0].Rows[0]["EXT_AGENCY_TRN_NO"].ToString()) + "'");
                                if (foundrows.Length == 0)
                                {
                                    txtExtTransNumber.Text = oDsInput.Tables[0].Rows[0]["EXT_AGENCY_TRN_NO"].ToString();
                                }
                            }
                            if (oDsInput.Tables[0].Rows[0]["EXPECTED_RCPT_DATE"].ToString() != string.Empty)
                            {
                                // Row 0's date is converted to DateTime and placed back into the
                                // filter as a string in the current culture's format.
                                foundrows = oDsInput.Tables[0].Select("ISNULL(EXPECTED_RCPT_DATE,'') <>'" + Convert.ToDateTime(oDsInput.Tables[0].Rows[0]["EXPECTED_RCPT_DATE"].ToString()) + "'");
                                if (foundrows.Length == 0)
                                {
                                    // The stored string is parsed by the picker's Text setter.
                                    this.dtpExtRepDate.Text = oDsInput.Tables[0].Rows[0]["EXPECTED_RCPT_DATE"].ToString();
                                }
                            }
                            if (oDsInput.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString() != string.Empty)
                            {
                                foundrows = oDsInput.Tables[0].Select("ISNULL(EXT_AGENCY_TRN_RCPT_DATE,'') <>'" + Convert.ToDateTime(oDsInput.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString()) + "'");
                                if (foundrows.Length == 0)
                                {
                                    this.dtpExtTransReceiptDate.Text = oDsInput.Tables[0].Rows[0]["EXT_AGENCY_TRN_RCPT_DATE"].ToString();
                                }

                            }
                        }
                    }                   
                }
                // Customisation and the CWEIManager set-up run in both modes, after the fields are
                // filled.
                Localise();
                Shared.CWEIManager oWEI=null;
		        object oParentForm = null;
                string sErrDesc=string.Empty;
                oWEI=new Shared.CWEIManager(ref oTools);
                oParentForm=this;
                sErrDesc=string.Empty;
                // Registers the form with CWEIManager by module and form name; a non-1 result
                // takes no action.
                if(oWEI.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name,this.Name,ref oParentForm,ref sErrDesc)!=1)
                {
                }

            }
            catch (Exception Ex)
            {
                try
                {
                    // Any load error is only logged, and the form is still shown with whatever was
                    // filled before the failure.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "Load Event", this.Name, "Documents");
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
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds designer-created components; the controls are disposed through the
			// base Form.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdvancedDocProperties));
			this.btnOKClose = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.guDocDetails = new System.Windows.Forms.GroupBox();
			this.dtpExtTransReceiptDate = new System.Windows.Forms.DateTimePicker();
			this.dtpExtRepDate = new System.Windows.Forms.DateTimePicker();
			this.txtIntAppDesc = new System.Windows.Forms.TextBox();
			this.lblExtAgencyTransNumber = new System.Windows.Forms.Label();
			this.txtExtTransNumber = new System.Windows.Forms.TextBox();
			this.lblExtReDate = new System.Windows.Forms.Label();
			this.lblIntDesc = new System.Windows.Forms.Label();
			this.lblExternalAgyTransreciptDate = new System.Windows.Forms.Label();
			this.btnIntAppCodeClear = new System.Windows.Forms.Button();
			this.txtIntAppCode = new System.Windows.Forms.TextBox();
			this.btnIntAppCode = new System.Windows.Forms.Button();
			this.lbllIntCode = new System.Windows.Forms.Label();
			this.guDocDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOKClose
			// 
			resources.ApplyResources(this.btnOKClose, "btnOKClose");
			this.btnOKClose.Name = "btnOKClose";
			this.btnOKClose.UseVisualStyleBackColor = true;
			this.btnOKClose.Click += new System.EventHandler(this.btnOKClose_Click);
			// 
			// btnExit
			// 
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnExit, "btnExit");
			this.btnExit.Name = "btnExit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// guDocDetails
			// 
			this.guDocDetails.Controls.Add(this.dtpExtTransReceiptDate);
			this.guDocDetails.Controls.Add(this.dtpExtRepDate);
			this.guDocDetails.Controls.Add(this.txtIntAppDesc);
			this.guDocDetails.Controls.Add(this.lblExtAgencyTransNumber);
			this.guDocDetails.Controls.Add(this.txtExtTransNumber);
			this.guDocDetails.Controls.Add(this.lblExtReDate);
			this.guDocDetails.Controls.Add(this.lblIntDesc);
			this.guDocDetails.Controls.Add(this.lblExternalAgyTransreciptDate);
			this.guDocDetails.Controls.Add(this.btnIntAppCodeClear);
			this.guDocDetails.Controls.Add(this.txtIntAppCode);
			this.guDocDetails.Controls.Add(this.btnIntAppCode);
			this.guDocDetails.Controls.Add(this.lbllIntCode);
			resources.ApplyResources(this.guDocDetails, "guDocDetails");
			this.guDocDetails.Name = "guDocDetails";
			this.guDocDetails.TabStop = false;
			// 
			// dtpExtTransReceiptDate
			// 
			this.dtpExtTransReceiptDate.Checked = false;
			resources.ApplyResources(this.dtpExtTransReceiptDate, "dtpExtTransReceiptDate");
			this.dtpExtTransReceiptDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpExtTransReceiptDate.Name = "dtpExtTransReceiptDate";
			this.dtpExtTransReceiptDate.ShowCheckBox = true;
			// 
			// dtpExtRepDate
			// 
			this.dtpExtRepDate.Checked = false;
			resources.ApplyResources(this.dtpExtRepDate, "dtpExtRepDate");
			this.dtpExtRepDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpExtRepDate.Name = "dtpExtRepDate";
			this.dtpExtRepDate.ShowCheckBox = true;
			// 
			// txtIntAppDesc
			// 
			resources.ApplyResources(this.txtIntAppDesc, "txtIntAppDesc");
			this.txtIntAppDesc.Name = "txtIntAppDesc";
			this.txtIntAppDesc.ReadOnly = true;
			this.txtIntAppDesc.TabStop = false;
			// 
			// lblExtAgencyTransNumber
			// 
			resources.ApplyResources(this.lblExtAgencyTransNumber, "lblExtAgencyTransNumber");
			this.lblExtAgencyTransNumber.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblExtAgencyTransNumber.Name = "lblExtAgencyTransNumber";
			// 
			// txtExtTransNumber
			// 
			resources.ApplyResources(this.txtExtTransNumber, "txtExtTransNumber");
			this.txtExtTransNumber.Name = "txtExtTransNumber";
			// 
			// lblExtReDate
			// 
			resources.ApplyResources(this.lblExtReDate, "lblExtReDate");
			this.lblExtReDate.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblExtReDate.Name = "lblExtReDate";
			// 
			// lblIntDesc
			// 
			resources.ApplyResources(this.lblIntDesc, "lblIntDesc");
			this.lblIntDesc.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblIntDesc.Name = "lblIntDesc";
			// 
			// lblExternalAgyTransreciptDate
			// 
			resources.ApplyResources(this.lblExternalAgyTransreciptDate, "lblExternalAgyTransreciptDate");
			this.lblExternalAgyTransreciptDate.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblExternalAgyTransreciptDate.Name = "lblExternalAgyTransreciptDate";
			// 
			// btnIntAppCodeClear
			// 
			resources.ApplyResources(this.btnIntAppCodeClear, "btnIntAppCodeClear");
			this.btnIntAppCodeClear.Name = "btnIntAppCodeClear";
			this.btnIntAppCodeClear.Click += new System.EventHandler(this.btnIntAppCodeClear_Click);
			// 
			// txtIntAppCode
			// 
			resources.ApplyResources(this.txtIntAppCode, "txtIntAppCode");
			this.txtIntAppCode.Name = "txtIntAppCode";
			this.txtIntAppCode.ReadOnly = true;
			this.txtIntAppCode.TabStop = false;
			// 
			// btnIntAppCode
			// 
			resources.ApplyResources(this.btnIntAppCode, "btnIntAppCode");
			this.btnIntAppCode.Name = "btnIntAppCode";
			this.btnIntAppCode.Click += new System.EventHandler(this.btnIntAppCode_Click);
			// 
			// lbllIntCode
			// 
			resources.ApplyResources(this.lbllIntCode, "lbllIntCode");
			this.lbllIntCode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbllIntCode.Name = "lbllIntCode";
			// 
			// frmAdvancedDocProperties
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnOKClose);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.guDocDetails);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAdvancedDocProperties";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmAdvancedDocProperties_Load);
			this.guDocDetails.ResumeLayout(false);
			this.guDocDetails.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

    }
}
