/*
 * Holds the workflow-assignment form's state, its constructors, and the logic that checks a chosen
 * workflow and turns names typed into four suggestion text boxes into rows of the user tables
 * behind the tree lists. FillUsers runs two queries for active users and group memberships and
 * binds them to the boxes as suggestions. It must run before InsertNameIntoDatatable, because
 * ValidateUsers searches the user list that FillUsers loads. InsertNameIntoDatatable adds each
 * valid name to oDsMFUsers (manual tab) or oDsPreUsersGroups (predefined tab) and refreshes the
 * matching tree list. ValidateWorkflow checks whichever tab is selected; on the manual tab it
 * calls SetRoutingRule, which checks sequence numbers and stamps the approval type onto every user
 * row.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList.Columns;
using WMsg;
using Shared;
using Utilities;
using CustomizedControls;
using DataTable = System.Data.DataTable;

#endregion

namespace Document
{
    public partial class frmAssignWF : Form 
	{
		#region "VARIABLES"

        /// <summary>
        /// Only the first constructor sets this; it stays 0 when the form is built from an order
        /// alone or from an object table.
        /// </summary>
        private int iDocID = 0;
        private int iTaksID = 0;
        private int iAddDocUi = 0;
		private int iAddResFirstStage =0;
        private int iObjectID = 0;
       public string sObjectType=  string.Empty;
        /// <summary>
        /// Stays -2 unless a constructor supplies an order ID; the object-table constructor does
        /// not set it.
        /// </summary>
        public int iOrderID=-2;
        private int iDocGenoKey=0;
        private int iStageID = 0;
        public int iSystemId=0;
        public int iAreaCodeId=0;
		public int iAreaCodeIdForDoc=-1;
        public int iDocumentTasks=1;
        private int iTeamID=0;
		private int iDeafultMail = 1;
		private string sApprovetype = string.Empty;
		public int iAssignSuccess=-1;
        
        public bool bCallforSingleAdd=false;
        private bool bIsCalledForMultipleAssign = false;

        private bool bGudiedorUnGuided = false;

        private DataTable oDtAssignDocmts = new DataTable();
        /// <summary>
        /// The object-table constructor replaces this with the caller's table, so the form and the
        /// caller then share one DataTable instance.
        /// </summary>
        private DataTable oDtObjectDetails = new DataTable();

        private DataTable oDtPreTOUsers = new DataTable();
        private DataTable oDtPreCCUsers = new DataTable();

        private DataTable oDtManToUsers = new DataTable();
        private DataTable oDtManCCUsers = new DataTable();

        private DataTable oDtReplyUser = new DataTable();


        private DataSet oDsUserInfo = new DataSet();

		/// <summary>
		/// Table 0 holds the predefined workflow's resources per stage: RESOURCE_TYPE 1 rows are CC
		/// entries and RESOURCE_TYPE 2 rows are stage users. ROW_STATUS 'A' marks rows added here,
		/// and ValidateWorkflow ignores rows with status 'D'.
		/// </summary>
		private DataSet oDsPreUsersGroups = new DataSet();
        private DataSet oDsManUsersGroups = new DataSet();

        private DataSet oDsMail= new DataSet();
		
        private DataSet oDsStageInfo=new DataSet();

        /// <summary>
        /// Both cache paths are built when the form object is created, under the current user's
        /// local application data folder.
        /// </summary>
        private string sCacheFileName = Application.LocalUserAppDataPath + "\\Cache\\Assign_Details_SavedInCache.xml";

        private int iSample_Doc = 0;

		private bool bBypassOnStartWorkFlow = false;

        private bool bShowBypassOption = true;
		private string sCacheFileApproveBYALL = Application.LocalUserAppDataPath + "\\Cache\\ApproveByALL_Default.xml";

        private DataSet oDsUnguideWFStages = new DataSet();
        private int iUnGuidedWFStage = 0;

        /// <summary>
        /// LoadActiveUser fills this with users and groups, each with a DISPLAY_NAME.
        /// LoadActiveGroupUser fills oDsActiveUserGroup with one row per user and group membership.
        /// </summary>
        private DataSet oDsActiveUsers = new DataSet();
        private DataSet oDsActiveUserGroup = new DataSet();

        private System.ComponentModel.IContainer components = null;

        #endregion



        #region "Constructor"

        /// <summary>
        /// 
        /// </summary>
        /// <param name="viDocumentID"></param>
        /// <param name="viOrderID"></param>
        /// <param name="viDocGenoKey"></param>
        public frmAssignWF(int viDocumentID, int viOrderID, int viDocGenoKey, ref Tools roTools)
        {

            // Builds the form for a single document. Every constructor keeps the caller's Tools
            // instance in oTools, which the validation, lookup, message and logging calls below
            // depend on.
            InitializeComponent();
            
            iDocID = viDocumentID;
            iOrderID=viOrderID;
            iDocGenoKey = viDocGenoKey;
            oTools = roTools;

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="viOrderID"></param>
        /// <param name="viDocGenoKey"></param>
        public frmAssignWF(int viOrderID, int viDocGenoKey, ref Tools roTools)
        {
            // Order-level form: iDocID keeps its default of 0.
            InitializeComponent();

            iOrderID = viOrderID;
            iDocGenoKey = viDocGenoKey;
            oTools = roTools;
        }

		/// <summary>
		/// Revision Multi Update
		/// </summary>
		/// <param name="oDtAssignObjects"></param>
        public frmAssignWF(ref DataTable oDtAssignObjects, ref Tools roTools)
        {
            InitializeComponent();
			// The assignment goes through the ref parameter, so later changes to oDtObjectDetails
			// rows are seen by the caller; iOrderID keeps its default of -2.
			oDtObjectDetails  = oDtAssignObjects;
            oTools = roTools;
        }

        #endregion


        #region "Private Methods"

        #region "Validation"

        /// <summary>
        /// Returns 1 when the selected tab describes a complete workflow, else -1. On most failures
        /// it first shows a message and moves focus to the button the user needs next; an unknown
        /// tab or a thrown exception also yields -1.
        /// </summary>
        private int ValidateWorkflow()
        {
            string sStageName = string.Empty;
            int iStageId = -1;
            int iReturnValue = -1;
            try
			{
				if(tcWF.SelectedTab == tpPWF)//Predefined Tab
				{
                    // The predefined tab needs a workflow team before anything else is checked.
                    if (txtWFTeam.Text.ToString().Trim().Equals(""))
					{
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6690"), 704000, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        btnSelectWFT.Focus();
                        return iReturnValue;
					}
                    if (oDsStageInfo != null && oDsStageInfo.Tables.Count > 0)
                    {
                        if (oDsStageInfo.Tables[0].Rows.Count > 0)
                        {
                            // Finds the stage whose STAGE_TYPE is 1; when several match, only the
                            // first one's name and ID are used.
                            DataRow[] drSkpRefStg = oDsStageInfo.Tables[0].Select("STAGE_TYPE =" + 1);
                            if (drSkpRefStg.Length > 0)
                            {
                                sStageName = drSkpRefStg[0]["STAGE_NAME"].ToString();
                                int.TryParse(drSkpRefStg[0]["STAGE_ID"].ToString(), out iStageId);
                            }
                        }
                    }

                    // If no such stage exists, sStageName stays empty and iStageId stays -1, so
                    // the user check below is skipped and the tab passes.
                    if (sStageName.Length > 0 && iStageId != -1)
                    {

                        // Counts live stage users of that stage: RESOURCE_TYPE 2, not marked 'D',
                        // and with a non-empty login. Zero such rows fails validation unless
                        // iAddResFirstStage is nonzero.
                        DataRow[] drPreUsers = oDsPreUsersGroups.Tables[0].Select("STAGE_NAME='" + oTools.CompileSQL(sStageName) + "'AND STAGE_ID=" + iStageId.ToString() + " AND ROW_STATUS <> 'D' AND LOGIN_NAME <> '' AND RESOURCE_TYPE=2");
                        if (iAddResFirstStage == 0 && drPreUsers.Length == 0)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_2799"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            btnSelectWFT.Focus();
                            return iReturnValue;
                        }
                    }
				}
				else if(tcWF.SelectedTab == tpMWF)// Manual Tab
				{
					// The manual tab needs at least one node in the user tree list.
					if(xtlUsers.Nodes.Count==0)
					{
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6694"), 704001, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						btnAddUser.Focus();
						return iReturnValue;
					}
					// SetRoutingRule returns 0 after showing its own message on a sequence problem
					// and -1 on an exception; either one aborts with -1.
					if(SetRoutingRule()!=1)
						return -1;
				}
				else
				{
					return iReturnValue;
				}
				iReturnValue = 1;
			}

			catch(Exception ep)
			{
                // Shows a generic message. The logging call has its own empty catch, so a failing
                // logger cannot replace the message already shown.
                MessageBox.Show(MsgManager.GetMessage("M_1718"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ep.ToString(), ep.Message, "ValidateWorkflow", this.Name, "Documents");
                }
                catch
                { }
			}
            return iReturnValue;
        }

		#endregion

		#region "Functions"

		#region "Localisation"

		private void Localise()
		{
			CGuiApi oGuiApi=new CGuiApi();
			Form oForm=null;
			string sErr=string.Empty;
			try
			{
				oForm = this; 
				// Asks CGuiApi to customise this form's text under the executing assembly's name.
				// A non-1 result or an exception leaves the designer text in place.
				if (oGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref oForm, ref sErr) != 1)
					return;//Call Localisation 
			}
			catch
			{}
		}

		#endregion "Localisation"

        #region "Fill Functions"

		private void FillUsers()
		{
			string sSQL=string.Empty;
			string[]sSql=new string[1];
			DocumentTools oDocTools=null;

			try
			{
				oDocTools = new DocumentTools(ref oTools);

				// Both lists load first, so the bindings below and later ValidateUsers calls have
				// data to work with.
				LoadActiveUser(ref oDsActiveUsers);
				LoadActiveGroupUser(ref oDsActiveUserGroup);

				// Both queries return LOGIN_NAME and DISPLAY_NAME columns: the boxes show
				// DISPLAY_NAME and use LOGIN_NAME as the value.
				txtMWFCcUsers.ValueMember       = "LOGIN_NAME";
				txtPWFCcUsers.ValueMember       = "LOGIN_NAME";
				txtMWFStageUsers.ValueMember    = "LOGIN_NAME";
				txtPWFStageUsers.ValueMember    = "LOGIN_NAME";
				
				txtMWFCcUsers.DisplayMember		= "DISPLAY_NAME";
				txtPWFCcUsers.DisplayMember		= "DISPLAY_NAME";
				txtMWFStageUsers.DisplayMember	= "DISPLAY_NAME";
				txtPWFStageUsers.DisplayMember	= "DISPLAY_NAME";

				// Suggestions are assigned only when the query returned rows; otherwise the boxes
				// keep no suggestion source.
				if(oDsActiveUsers!=null && oDsActiveUsers.Tables.Count >0 && oDsActiveUsers.Tables[0].Rows.Count >0)
				{
					txtMWFCcUsers.SuggestionData		=	oDsActiveUsers.Tables[0];
					txtPWFCcUsers.SuggestionData		=	oDsActiveUsers.Tables[0];
					txtMWFStageUsers.SuggestionData		=	oDsActiveUsers.Tables[0];
					txtPWFStageUsers.SuggestionData		=	oDsActiveUsers.Tables[0];
									
				}
				if(oDsActiveUserGroup!=null && oDsActiveUserGroup.Tables.Count >0 && oDsActiveUserGroup.Tables[0].Rows.Count >0)
				{
					txtMWFCcUsers.SuggestionUserData		=	oDsActiveUserGroup.Tables[0];
					txtPWFCcUsers.SuggestionUserData		=	oDsActiveUserGroup.Tables[0];
					txtMWFStageUsers.SuggestionUserData		=	oDsActiveUserGroup.Tables[0];
					txtPWFStageUsers.SuggestionUserData		=	oDsActiveUserGroup.Tables[0];
				}

				// All four boxes get the same hooked keys and separator, so they behave alike. The
				// ';' separator matches the Split(';') in ValidateUsers and
				// InsertNameIntoDatatable.
				txtMWFCcUsers.HookedKeys.Add(Keys.OemSemicolon);
				txtPWFCcUsers.HookedKeys.Add(Keys.OemSemicolon);
				txtMWFStageUsers.HookedKeys.Add(Keys.OemSemicolon);
				txtPWFStageUsers.HookedKeys.Add(Keys.OemSemicolon);

				txtMWFCcUsers.HookedKeys.Add(Keys.Return);
				txtPWFCcUsers.HookedKeys.Add(Keys.Return);
				txtMWFStageUsers.HookedKeys.Add(Keys.Return);
				txtPWFStageUsers.HookedKeys.Add(Keys.Return);

				txtMWFCcUsers.HookedKeys.Add(Keys.Tab);
				txtPWFCcUsers.HookedKeys.Add(Keys.Tab);
				txtMWFStageUsers.HookedKeys.Add(Keys.Tab);
				txtPWFStageUsers.HookedKeys.Add(Keys.Tab);

				txtMWFCcUsers.HookedKeys.Add(Keys.Return);
				txtPWFCcUsers.HookedKeys.Add(Keys.Return);
				txtMWFStageUsers.HookedKeys.Add(Keys.Return);
				txtPWFStageUsers.HookedKeys.Add(Keys.Return);

				txtMWFCcUsers.KeySeparator		=	";";
				txtPWFCcUsers.KeySeparator		=	";";
				txtMWFStageUsers.KeySeparator	=	";";
				txtPWFStageUsers.KeySeparator	=	";";
			}
			catch(Exception ep)
			{
				try
				{
                    oTools.ErrorLog(ep.ToString(), ep.Message, "FillUsers", this.Name, "Document");
				}
				catch
				{}
			}
		}

		private int AppendUsers( DataTable oDtNames, WRichTextBox otxt,ref string sErr)
		{		
            int iRetVal = -1;
			
            iRetVal = 1;

			return iRetVal;	
		}


		/// <summary>
		/// Returns 1 when every non-blank entry of the ';'-separated string, trimmed, equals a
		/// DISPLAY_NAME in the active-user table. It returns 0 when the user list is missing or a
		/// name is unknown, and -1 when the input is empty; sErr carries the message. For example,
		/// "a(Ann); ;+Sales" splits into three parts; the blank middle part is skipped and the
		/// other two must each match a row.
		/// </summary>
		private int ValidateUsers(string sTextboxString, ref string sErr)
		{
			int iRetVal = -1;
			string[] sTemp = null;

			try
			{
				// Only checks that a table exists. An empty table passes here, but then every
				// entry fails the lookup below and the result is 0.
				if(oDsActiveUsers == null || oDsActiveUsers.Tables.Count<1)
					throw new ApplicationException("Active Users cannot be empty.");

				// A null string is not caught by this test; it throws when Length is read and ends
				// in the general catch, giving -1.
				if(sTextboxString == string.Empty || sTextboxString.Length <1)
					throw new Exception("Text box cannot be null.");

				sTemp = sTextboxString.Split(';');

				for(int i=0;i<sTemp.Length;i++)
				{
					if (sTemp[i].ToString().Trim().Length>0)
					{
						// Matching is by display name, so users appear as LOGIN_NAME(USER_NAME)
						// and groups with a leading '+', as built by LoadActiveUser.
						if(oDsActiveUsers.Tables[0].Select("DISPLAY_NAME = '"+oTools.CompileSQL(sTemp[i].ToString().Trim())+"'").Length<1)
							throw new ApplicationException("Invalid User entered.");
					}
				}

				iRetVal = 1;
			}
			catch(ApplicationException appex)
			{
				iRetVal = 0;
				sErr = appex.Message;
			}
			catch(Exception err)
			{
				iRetVal = -1;
				sErr = err.Message;
			}
			return iRetVal;
		}

        /// <summary>
        /// Adds each name in sTextBoxString to the table behind the box named by sTextboxName, then
        /// refreshes that box's tree list. Validation runs on the whole string first, so one
        /// unknown name rejects the entire entry before any row is added. Returns 1 on success, 0
        /// for a validation failure and -1 for other errors. An unrecognised box name adds nothing,
        /// refreshes nothing and still returns 1.
        /// </summary>
        private int InsertNameIntoDatatable(string sTextBoxString, string sTextboxName, ref string sErr)
        {
            int iRetVal = -1;
            DataRow[] drSelCol = null;
            DataRow drRow = null;

            string[] sTemp = null;
		
			try
			{
				// ValidateUsers' 0 and -1 are rethrown as matching exception types, so the catches
				// below pass the same code and message back.
				iRetVal=ValidateUsers(sTextBoxString,ref sErr);
				if(iRetVal==0)
					throw new ApplicationException(sErr);
				if(iRetVal==-1)
					throw new Exception(sErr);	
				sTemp = sTextBoxString.Split(';');

				for(int i=0;i<sTemp.Length;i++)
				{
					if (sTemp[i].ToString().Trim().Length>0)
					{
                        // The first row with this display name supplies LOGIN_NAME and USER_NAME;
                        // any further matches are ignored.
                        drSelCol = oDsActiveUsers.Tables[0].Select("DISPLAY_NAME = '" + oTools.CompileSQL(sTemp[i].ToString().Trim()) + "'");

                        if (drSelCol != null && drSelCol.Length != 0)
                        {
							switch(sTextboxName)
							{
								case "txtMWFCcUsers":

                                        // The manual CC box writes to table 1. The ROW_STATUS
                                        // column is added on first use, because the loaded table
                                        // may not have it.
                                        if (!oDsMFUsers.Tables[1].Columns.Contains("ROW_STATUS"))
                                            oDsMFUsers.Tables[1].Columns.Add("ROW_STATUS", typeof(string));

                                        // A login already in the table is skipped, so typing the
                                        // same name twice adds one row.
                                        if (oDsMFUsers.Tables[1].Select("LOGIN_NAME = '" + oTools.CompileSQL(drSelCol[0]["LOGIN_NAME"].ToString().Trim()) + "'").Length < 1)
                                        {
                                            drRow = oDsMFUsers.Tables[1].NewRow();

                                            // Only LOGIN_NAME, USER_NAME and ROW_STATUS are set;
                                            // every other column keeps its default.
                                            for (int iCol = 0; iCol < oDsMFUsers.Tables[1].Columns.Count; iCol++)
                                            {
                                                if (oDsMFUsers.Tables[1].Columns[iCol].ColumnName.Trim().ToUpper().Equals("LOGIN_NAME"))
                                                {
                                                    drRow["LOGIN_NAME"] = drSelCol[0]["LOGIN_NAME"];
                                                }
                                                else if (oDsMFUsers.Tables[1].Columns[iCol].ColumnName.Trim().ToUpper().Equals("USER_NAME"))
                                                {
                                                    drRow["USER_NAME"] = drSelCol[0]["USER_NAME"];
                                                }
                                                else if (oDsMFUsers.Tables[1].Columns[iCol].ColumnName.Trim().ToUpper().Equals("ROW_STATUS"))
                                                {
                                                    drRow["ROW_STATUS"] = "A";

                                                }
                                            }
                                            oDsMFUsers.Tables[1].Rows.Add(drRow);
                                            // AcceptChanges commits the new row, so its row state
                                            // no longer shows it as added; the 'A' in ROW_STATUS
                                            // is what marks it as new.
                                            oDsMFUsers.AcceptChanges();
                                        }
									break;

								case "txtMWFStageUsers":

                                        // The manual stage-user box uses table 0 in the same way
                                        // as the CC case above.
                                        if (!oDsMFUsers.Tables[0].Columns.Contains("ROW_STATUS"))
                                            oDsMFUsers.Tables[0].Columns.Add("ROW_STATUS", typeof(string));

                                        if (oDsMFUsers.Tables[0].Select("LOGIN_NAME = '" + oTools.CompileSQL(drSelCol[0]["LOGIN_NAME"].ToString().Trim()) + "'").Length < 1)
                                        {
                                            drRow = oDsMFUsers.Tables[0].NewRow();

                                            for (int iCol = 0; iCol < oDsMFUsers.Tables[0].Columns.Count; iCol++)
                                            {
                                                if (oDsMFUsers.Tables[0].Columns[iCol].ColumnName.Trim().ToUpper().Equals("LOGIN_NAME"))
                                                {
                                                    drRow["LOGIN_NAME"] = drSelCol[0]["LOGIN_NAME"];
                                                }
                                                else if (oDsMFUsers.Tables[0].Columns[iCol].ColumnName.Trim().ToUpper().Equals("USER_NAME"))
                                                {
                                                    drRow["USER_NAME"] = drSelCol[0]["USER_NAME"];
                                                }
                                                else if (oDsMFUsers.Tables[0].Columns[iCol].ColumnName.Trim().ToUpper().Equals("ROW_STATUS"))
                                                {
                                                    drRow["ROW_STATUS"] = "A";

                                                }
                                            }
                                            oDsMFUsers.Tables[0].Rows.Add(drRow);
                                            oDsMFUsers.AcceptChanges();

                                        }

									break;

								case "txtPWFCcUsers":

                                        // The duplicate check for predefined CC users is limited
                                        // to the selected stage and RESOURCE_TYPE 1. The same
                                        // login can therefore be a CC entry on another stage, or a
                                        // stage user on this one.
                                        if (oDsPreUsersGroups.Tables[0].Select("LOGIN_NAME = '" + oTools.CompileSQL(drSelCol[0]["LOGIN_NAME"].ToString().Trim()) + "'" + " AND RESOURCE_TYPE=1 and STAGE_ID = '" + cboWorkflowStages.SelectedValue.ToString().Trim() + "'").Length < 1)
                                        {
                                            // A row of this stage with a blank login is treated as
                                            // a placeholder and filled instead of adding a row.
                                            // That search ignores RESOURCE_TYPE, and only the
                                            // first blank row is used.
                                            if (oDsPreUsersGroups.Tables[0].Select("TRIM(LOGIN_NAME) = '' AND STAGE_ID = '" + cboWorkflowStages.SelectedValue.ToString().Trim() + "'").Length == 0)
                                            {
                                                DataRow drPreUser = oDsPreUsersGroups.Tables[0].NewRow();
                                                foreach (DataColumn dCol in drPreUser.Table.Columns)
                                                {
                                                    switch (dCol.ColumnName.Trim().ToUpper())
                                                    {
                                                        case "STAGE_ID":
                                                            // STAGE_ID and STAGE_NAME come from the selected
                                                            // value and text of the stage combo, so a stage must
                                                            // be selected; without one, SelectedValue is null
                                                            // and the call throws.
                                                            drPreUser["STAGE_ID"] = cboWorkflowStages.SelectedValue.ToString();
                                                            break;

                                                        case "STAGE_NAME":
                                                            drPreUser["STAGE_NAME"] = cboWorkflowStages.Text.ToString();
                                                            break;

                                                        case "LOGIN_NAME":
                                                            drPreUser["LOGIN_NAME"] = drSelCol[0]["LOGIN_NAME"];
                                                            break;

                                                        case "USER_NAME":
                                                            drPreUser["USER_NAME"] = drSelCol[0]["USER_NAME"];
                                                            break;
                                                        case "ROW_STATUS":
                                                            drPreUser["ROW_STATUS"] = "A";
                                                            break;

                                                        case "WF_TEAM_ID":
                                                            drPreUser["WF_TEAM_ID"] = iWorkFlowTeamID;
                                                            break;

                                                        case "RESOURCE_TYPE":
                                                            drPreUser["RESOURCE_TYPE"] = 1;
                                                            break;
                                                    }
                                                }
                                                oDsPreUsersGroups.Tables[0].Rows.Add(drPreUser);
                                            }
                                            else
                                            {
                                                // When the placeholder is filled, its RESOURCE_TYPE
                                                // is set to 1, whatever it held before.
                                                drRow = oDsPreUsersGroups.Tables[0].Select("TRIM(LOGIN_NAME) = '' AND STAGE_ID = '" + cboWorkflowStages.SelectedValue.ToString().Trim() + "'")[0];
                                                drRow["LOGIN_NAME"] = drSelCol[0]["LOGIN_NAME"];
                                                drRow["USER_NAME"] = drSelCol[0]["USER_NAME"];
                                                drRow["RESOURCE_TYPE"] = 1;
                                                drRow["ROW_STATUS"] = "A";
                                            }

                                            oDsPreUsersGroups.AcceptChanges();
                                        }
								 	break;

								case "txtPWFStageUsers":

                                        // Same flow as the CC case, but for stage users: the
                                        // duplicate check and the new or filled row use
                                        // RESOURCE_TYPE 2.
                                        if (oDsPreUsersGroups.Tables[0].Select("LOGIN_NAME = '" + oTools.CompileSQL(drSelCol[0]["LOGIN_NAME"].ToString().Trim()) + "'" + " AND STAGE_ID = '" + cboWorkflowStages.SelectedValue.ToString().Trim() + "' AND RESOURCE_TYPE=2").Length < 1)
                                        {
                                            if (oDsPreUsersGroups.Tables[0].Select("TRIM(LOGIN_NAME) = '' AND STAGE_ID = '" + cboWorkflowStages.SelectedValue.ToString().Trim() + "'").Length == 0)
                                            {
                                                DataRow arPreUser = oDsPreUsersGroups.Tables[0].NewRow();
                                                foreach (DataColumn adCol in arPreUser.Table.Columns)
                                                {
                                                    switch (adCol.ColumnName.Trim().ToUpper())
                                                    {
                                                        case "STAGE_ID":
                                                            arPreUser["STAGE_ID"] = cboWorkflowStages.SelectedValue.ToString();
                                                            break;
                                                        case "STAGE_NAME":
                                                            arPreUser["STAGE_NAME"] = cboWorkflowStages.Text.ToString();
                                                            break;

                                                        case "LOGIN_NAME":
                                                            arPreUser["LOGIN_NAME"] = drSelCol[0]["LOGIN_NAME"];
                                                            break;

                                                        case "USER_NAME":
                                                            arPreUser["USER_NAME"] = drSelCol[0]["USER_NAME"];
                                                            break;
                                                        case "ROW_STATUS":
                                                            arPreUser["ROW_STATUS"] = "A";
                                                            break;
                                                        case "WF_TEAM_ID":
                                                            // WF_TEAM_ID is set only when the team box's Tag
                                                            // converts to an int greater than 1. For example,
                                                            // Tag "1" leaves the column at its default.
                                                            if (txtWFTeam.Tag != null && oTools.ConvertToInt(txtWFTeam.Tag.ToString()) > 1)
                                                                arPreUser["WF_TEAM_ID"] = txtWFTeam.Tag.ToString();
                                                            break;
                                                        case "ROW_NUM":
                                                            // ROW_NUM is one more than the table's current
                                                            // maximum. For example, rows numbered 1 to 4 give 5.
                                                            // An empty table, or one with only null ROW_NUM
                                                            // values, makes Compute return DBNull, whose text is
                                                            // "", so the row gets 1.
                                                            if (oDsPreUsersGroups.Tables[0].Compute("Max(ROW_NUM)", "").ToString() == "")
                                                            {
                                                                arPreUser["ROW_NUM"] = 1;
                                                            }
                                                            else
                                                            {
                                                                arPreUser["ROW_NUM"] = Convert.ToInt32(oDsPreUsersGroups.Tables[0].Compute("Max(ROW_NUM)", "").ToString().Trim()) + 1;
                                                            }
                                                            break;
                                                        case "RESOURCE_TYPE":
                                                            arPreUser["RESOURCE_TYPE"] = 2;
                                                            break;
                                                        default:
                                                            // Every column not handled above copies its value
                                                            // from the table's last row, which may belong to a
                                                            // different stage. In an empty table these columns
                                                            // keep their defaults.
                                                            if (oDsPreUsersGroups.Tables[0].Rows.Count > 0)
                                                                arPreUser[adCol.ColumnName] = oDsPreUsersGroups.Tables[0].Rows[oDsPreUsersGroups.Tables[0].Rows.Count - 1][adCol.ColumnName];
                                                            break;
                                                    }
                                                }
                                                oDsPreUsersGroups.Tables[0].Rows.Add(arPreUser);
                                            }
                                            else
                                            {
                                                drRow = oDsPreUsersGroups.Tables[0].Select("TRIM(LOGIN_NAME) = '' AND STAGE_ID = '" + cboWorkflowStages.SelectedValue.ToString().Trim() + "'")[0];
                                                drRow["LOGIN_NAME"] = drSelCol[0]["LOGIN_NAME"];
                                                drRow["USER_NAME"] = drSelCol[0]["USER_NAME"];
                                                drRow["ROW_STATUS"] = "A";
                                                drRow["RESOURCE_TYPE"] = 2;
                                            }
                                            oDsPreUsersGroups.AcceptChanges();
                                        }


									break;
						}		
					}
				}
				}

				// Each box maps by name to the tree list that shows its table, so only the edited
				// list is redrawn.
				switch(sTextboxName)
				{
					case "txtMWFCcUsers":
						RefreshTreelist("xtlUNccRes");
						break;
					case "txtMWFStageUsers":
						RefreshTreelist("xtlUsers");
						break;
					case "txtPWFCcUsers":
						RefreshTreelist("xtlCCRes");
						break;
					case "txtPWFStageUsers":
						RefreshTreelist("xtlResource");
						break;

				}

				iRetVal = 1;

			}
			catch(ApplicationException appex)
			{
				iRetVal = 0;
				sErr = appex.Message;
			}
			catch(Exception err)
			{
				iRetVal = -1;
				sErr = err.Message;
			}
			return iRetVal;
        }
        
        
        /// <summary>
        /// To get the all Active Login members including groups.
        /// </summary>
        /// <param name="roDsActUsers"></param>
        private void LoadActiveUser(ref DataSet roDsActUsers)
        {
            string[] sSql = new string[1];
            StringBuilder sbSql = new StringBuilder();
            string sErr = string.Empty;

            try
            {
                // Combines enabled users that belong to at least one group (the inner join drops
                // users without groups) with every group. Users show as LOGIN_NAME(USER_NAME).
                // Groups take their description as LOGIN_NAME, '1' as USER_NAME and a '+'-prefixed
                // description as DISPLAY_NAME, so both kinds share the four columns that FillUsers
                // binds and ValidateUsers searches.
                sbSql.Append("*,SELECT ID, LOGIN_NAME,USER_NAME,DISPLAY_NAME from (SELECT DISTINCT USER_MSTR.LOGIN_ID ID  ,USER_MSTR.LOGIN_NAME,USER_MSTR.USER_NAME,USER_MSTR.LOGIN_NAME +'('+ USER_MSTR.USER_NAME +')' AS DISPLAY_NAME   FROM USER_MSTR INNER JOIN USERS_IN_GROUP ON");
                sbSql.Append(" USERS_IN_GROUP.LOGIN_NAME = USER_MSTR.LOGIN_NAME  WHERE USER_MSTR.USERDISABLED =0 ");
                sbSql.Append(" UNION");
                sbSql.Append(" SELECT DISTINCT GM.GROUP_CODE ID ,GM.GROUP_DESC LOGIN_NAME,'1' as USER_NAME, '+' +GM.GROUP_DESC  AS DISPLAY_NAME   FROM USER_GROUP_MSTR GM ");
                sbSql.Append("LEFT OUTER JOIN USERS_IN_GROUP  ON USERS_IN_GROUP.GROUP_CODE = GM.GROUP_CODE)TBL ");
                sbSql.Append(" order by LOGIN_NAME\t");
                sSql[0] = sbSql.ToString();
                oTools.GetData(oTools.Native, sSql, ref roDsActUsers, ref sErr);
            }
            finally
            {
                sSql = null;
                sbSql = null;
            }
        }

		/// <summary>
		/// To get the group members.
		/// </summary>
		/// <param name="roDsGroupUser"></param>
        private void LoadActiveGroupUser(ref DataSet roDsGroupUser)
        {
            string[] sSql = new string[1];
            string sErr = string.Empty;
            try
            {
                // One row per enabled user per group membership. USER_GROUP_DESC uses the same
                // '+'-prefixed description that LoadActiveUser gives groups as their DISPLAY_NAME,
                // and the rows are ordered by it.
                sSql[0] = "*, SELECT DISTINCT USER_MSTR.LOGIN_ID ID  ,USER_MSTR.LOGIN_NAME,USER_MSTR.USER_NAME,USER_MSTR.LOGIN_NAME +'('+ USER_MSTR.USER_NAME +')' AS\r\n                            DISPLAY_NAME,'+' +UGM.GROUP_DESC AS USER_GROUP_DESC   FROM USER_MSTR \r\n                            INNER JOIN USERS_IN_GROUP UIG ON UIG.LOGIN_NAME = USER_MSTR.LOGIN_NAME  \r\n                            INNER JOIN USER_GROUP_MSTR UGM ON UGM.GROUP_CODE= UIG.GROUP_CODE\r\n                            WHERE USER_MSTR.USERDISABLED =0 order by USER_GROUP_DESC ";
                oTools.GetData(oTools.Native, sSql, ref roDsGroupUser, ref sErr);
            }
            finally
            {
                sSql = null;
            }
        }

		#endregion "fill functions"

		#region "Import Event"

        private void cboApproveType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void cboApproveType_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {
            try
            {
                // Index 2 is the sequence approval type, the same index SetRoutingRule uses. Only
                // that type shows the sequence column, at position 2 and 110 pixels wide; any
                // other type hides it with VisibleIndex -1.
                if (cboApproveType.SelectedIndex == 2)
                {
                    tlcSeq.VisibleIndex = 2;
                    tlcSeq.Width = 110;
                }
                else
                {
                    tlcSeq.VisibleIndex = -1;
                }
            }
            catch (Exception ep)
            {
                try
                {
                    oTools.ErrorLog(ep.ToString(), ep.Message, "cboApproveType_SelectedIndexChanged_1", this.Name, "Documents");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }
		
		#endregion "Event"

		#region "Events"

		/// <summary>
		/// Update the DataSet with Sequence,Role,Rule based on the Type.
		/// </summary>
		private int SetRoutingRule()
		{
			try
			{
				// Returns 0 without a message when there are no manual user rows; ValidateWorkflow
				// normally stops earlier on an empty tree.
				if (oDsMFUsers == null || oDsMFUsers.Tables.Count == 0 || oDsMFUsers.Tables[0].Rows.Count==0)
					return 0;

				DataRow[] drArr=null;
   
				((Control)xtlUsers).Refresh();

				foreach(DataRow dr in oDsMFUsers.Tables[0].Rows)
				{	
					// For the sequence type, each SEQUENCE must be non-blank, at least 1 and
					// unique.
					if(cboApproveType.SelectedIndex == 2)//2 Sequence
					{
						if(dr["SEQUENCE"].ToString().Trim()=="")
						{
							MessageBox.Show(MsgManager.GetMessage("M_2474"),oTools.ApplicationName,MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							return 0;
						}
						else if(dr["SEQUENCE"].ToString().Trim()=="0" || Convert.ToInt32(dr["SEQUENCE"].ToString())<1)
						{
							MessageBox.Show(MsgManager.GetMessage("M_2523"),oTools.ApplicationName,MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							return 0;
						}
						else
						{
							drArr=null;
							// The row being checked always matches itself, so more than one match
							// means a duplicate. For example, sequences 1, 2, 2 fail on the first
							// row holding 2.
							drArr=oDsMFUsers.Tables[0].Select("SEQUENCE="+dr["SEQUENCE"].ToString());
							if(drArr.Length>1)
							{
								MessageBox.Show(MsgManager.GetMessage("M_2520"),oTools.ApplicationName,MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								return 0;
							}
						}
	
					}
					else
					{
						// For other approval types, any sequence left from an earlier choice is
						// cleared.
						dr["SEQUENCE"] = DBNull.Value;
					}
					// The type is stamped row by row. When a later row fails, the rows before it
					// keep their new APPROVE_TYPE.
					dr["APPROVE_TYPE"]=cboApproveType.SelectedIndex;
				}
				return 1;
			}
			catch (Exception ep)
			{
                MessageBox.Show(ep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ep.ToString(), ep.Message, "", this.Name, "Workflow");
                }
                catch
                { }
				return -1;
			}
		}
		/// <summary>
		/// To remove the unwanted User from list.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			int iRetVal = -1;
			string sErr = string.Empty;

			try
			{
				// Nothing happens without a selection or a loaded manual-user table.
				if(xtlUsers.Selection.Count <1)
					return;

				if(oDsMFUsers==null || oDsMFUsers.Tables.Count==0)
					return;
				
				string sSelUsers = string.Empty;
				int iCnt=xtlUsers.Selection.Count;
				
				for (int i=iCnt-1;i>=0;i--)
				{
					sSelUsers = xtlUsers.Selection[i]["LOGIN_NAME"].ToString();

					// Every row with the selected login is removed, not just the first.
					DataRow[] drFinds = oDsMFUsers.Tables[0].Select("LOGIN_NAME='"+oTools.CompileSQL(sSelUsers)+"'");

					if (drFinds.Length!=0)
					{
						foreach(DataRow dRow in drFinds)
						{
							oDsMFUsers.Tables[0].Rows.Remove(dRow);
						}
					}
				}
                // Commits the removals and rebinds the tree list to the table's default view, so
                // the list shows the remaining rows.
                oDsMFUsers.Tables[0].AcceptChanges();
				xtlUsers.DataSource		=	oDsMFUsers.Tables[0].DefaultView;
                iRetVal = AppendUsers(oDsMFUsers.Tables[0].DefaultView.ToTable(), txtMWFStageUsers, ref sErr);
			}
			catch(ApplicationException appex)
			{
				MessageBox.Show(appex.Message,oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}

			catch(Exception ep)
			{
                try
                {
                    oTools.ErrorLog(ep.ToString(), ep.Message, "", this.Name, "Workflow");
                }
                catch
                { }
			}
        
		}

		#endregion


		#region "Button Events"
        
		private void btnStageUsers_Click(object sender, System.EventArgs e) 
        {
			try
			{
				// Exceptions from AddNewUsers are logged only; the user sees no message.
				AddNewUsers(false);
			}
			catch (Exception ep)
			{
                try
                {
                    oTools.ErrorLog(ep.ToString(), ep.Message, "btnStageUsers_Click", this.Name, "Documents");
                }
                catch
                { }
			}
			finally
			{
			}
        }

		#endregion "Events"

		#endregion "Functions"

        #endregion

        #region "PUBLIC VARIABLES"
        public bool ShowWorkflowsWithExternalStages = true;
        #endregion
    }
}
