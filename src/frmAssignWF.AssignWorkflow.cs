/*
 * Event handlers and helpers of the assign-workflow form, which put a document or task, or a batch
 * of them, on a workflow. A workflow is either guided, with a team chosen on the tpPWF tab and its
 * stage users in oDsPreUsersGroups, or unguided, with users picked by hand into oDsMFUsers.
 * SelectWorkflowTeam loads the team and its stage users, and can put the current user into the
 * first stage through AssignCreateor. SelectUser fills oDsMFUsers. btnAssign_Click checks the
 * stage users and then either runs AssignWorkflow or, in single-add mode, only stores the choices
 * in fields. The methods share txtWFTeam.Tag as the team id and iTeamID, sObjectType, and
 * oDtObjectDetails for bulk runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Shared;

using WMsg;

using WSecurity;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using Nucleus_GateWay;
using Search;

namespace Document
{
    public partial class frmAssignWF : System.Windows.Forms.Form
	{
		#region Private Events

		/// <summary>
		/// Runs the assignment when the user confirms. Stage users with LOCK_SEQUENCE 1 must all
		/// have a SEQUENCE before anything runs. In normal mode AssignWorkflow does the work and
		/// SaveToCacheFile keeps the choices. In single-add mode only the form's choices are copied
		/// into fields. Any exception is logged and no message is shown.
		/// </summary>
		private void btnAssign_Click(object sender, System.EventArgs e)
		{
			// Filled by AssignWorkflow or by the cache calls below. A non-empty value after
			// AssignWorkflow stops the handler before the cache is written.
			string					sErrMsg = string.Empty;

            cUtilities oUtilities = new cUtilities(ref oTools);
            DataSet oDSInput = null;
            DataRow oRow = null;
            NucleusEnumerators.ReturnCode_Nucleus iReturn = NucleusEnumerators.ReturnCode_Nucleus.Failure;

            try
            {
                if (oDsPreUsersGroups != null && oDsPreUsersGroups.Tables.Count > 0 && oDsPreUsersGroups.Tables[0].Rows.Count > 0)
                {
                    DataRow[] drowsWFItems, drows;
                    DataSet dsWFItems = new DataSet();
                    // Only rows that are not marked deleted ('D') and have LOCK_SEQUENCE 1 are
                    // checked. If there are none, the check is skipped.
                    drowsWFItems = oDsPreUsersGroups.Tables[0].Select("LOCK_SEQUENCE=1 AND ROW_STATUS<>'D'");
                    if (drowsWFItems.Length > 0)
                    {
                        // Merging the rows into a new DataSet copies them into its own table, so
                        // the second Select runs on the copy and leaves oDsPreUsersGroups as it
                        // was.
                        dsWFItems.Merge(drowsWFItems);
                        // Example: three locked rows with sequences 1, 2 and null give one match
                        // here, so the message is shown and nothing is assigned.
                        drows = dsWFItems.Tables[0].Select("LOCK_SEQUENCE=1 AND SEQUENCE is null");
                        if (drows.Length > 0)
                        {
                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_7099"), 2204025, true),
                                                oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                }

                // When validation does not return 1, no assignment, cache file or dialog result is
                // set, but SaveToCacheApproveByAll below still runs.
                if (ValidateWorkflow() == 1)
                {
                    // In normal mode the workflow is assigned right away. In single-add mode the
                    // choices are only stored for the caller to read after the form closes.
                    if (!bCallforSingleAdd)
                    {
                        AssignWorkflow(ref sErrMsg);

                        // AssignWorkflow sets sErrMsg only when it fails with a message or an
                        // exception, so this return skips the cache writes and the dialog result.
                        if (sErrMsg.Length > 0)
                            return;
                    }
                    else
                    {
                        // The field holds 1 or 0, the same encoding AssignWorkflow uses for
                        // MAIL_REQUIRED.
                        if (chkDefaultMailUnguided.Checked)
                            iDeafultMail = 1;
                        else
                            iDeafultMail = 0;

                        sApprovetype = cboApproveType.Text;

                        // The selected tab decides guided or unguided. For unguided, -1 stands for
                        // no stage, and it stays -1 when the combo has no selection, shows "-1" or
                        // does not parse.
                        if (tcWF.SelectedTab == tpPWF)
                            bGudiedorUnGuided = true;
                        else
                        {
                            bGudiedorUnGuided = false;
                            iUnGuidedWFStage = -1;
                            if (cboUnGuidedWFStage.SelectedValue != null && cboUnGuidedWFStage.SelectedValue.ToString() != "-1")
                            {
                                int.TryParse(cboUnGuidedWFStage.SelectedValue.ToString(), out iUnGuidedWFStage);
                            }
                        }
                        

                        // iTeamID is also set by SelectWorkflowTeam. It is parsed again here so a
                        // team id typed into the Tag is carried out, and a failed parse leaves 0.
                        if (txtWFTeam.Tag != null && txtWFTeam.Tag.ToString().Length > 0)
                            int.TryParse(txtWFTeam.Tag.ToString(), out iTeamID);
                    }

                    // The cache file is written only after a real assignment, not in single-add
                    // mode.
                    if (!bCallforSingleAdd)
                    {
                        SaveToCacheFile();
                    }

                    // Setting DialogResult closes a form shown with ShowDialog once this handler
                    // returns. The code below still runs first.
                    DialogResult = DialogResult.OK;
                    // In the single-object path AssignWorkflow sets sObjectType to "DOC" or "TSK",
                    // so this test sees the type that was actually assigned.
                    if (sObjectType == "TSK" || sObjectType == "DOC")
                    {
                        oDSInput = new DataSet();

                        // The cache schema comes back into oDSInput, and an INPUT_MAIN row is then
                        // built against it. A result of -1 means the schema could not be made, and
                        // the bypass flag is not stored.
                        if ((int)oUtilities.GetSchemaCreateCache(ref oDSInput, ref sErrMsg) == -1)
                        {
                            MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }

                        oRow = oDSInput.Tables["INPUT_MAIN"].NewRow();
                        // PROCESS_ID, CACHE_TYPE and CACHE_ITEM_TYPE are fixed values that select
                        // the cache entry holding the bypass-on-start choice.
                        oRow["PROCESS_ID"] = 1;
                        oRow["CACHE_TYPE"] = 18;
                        oRow["CACHE_ITEM_TYPE"] = 0;
                        // The checkbox state is stored as the YES or NO name of the Yes_No enum,
                        // not as a bool.
                        if (chkBypassOnStartWf.Checked)
                        {
                            oRow["CACHE_VALUE"] = NucleusEnumerators.Utilities.Yes_No.YES.ToString();
                        }
                        else
                        {
                            oRow["CACHE_VALUE"] = NucleusEnumerators.Utilities.Yes_No.NO.ToString();
                        }

                        oDSInput.Tables["INPUT_MAIN"].Rows.Add(oRow);
                        // AcceptChanges marks the new row unchanged before it is handed to
                        // CreateCache.
                        oDSInput.AcceptChanges();

                        iReturn = oUtilities.CreateCache(ref oDSInput, ref sErrMsg);

                        // Only the Failure code is reported. Any other return is treated as done.
                        if (iReturn == NucleusEnumerators.ReturnCode_Nucleus.Failure)
                        {
                            MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }

                // Runs on every path that gets past the lock-sequence check, including failed
                // validation and single-add mode.
                SaveToCacheApproveByAll();

            }
            catch ( Exception _exp )
			{
				try
				{
					// Logging is wrapped in its own try so a failing logger cannot raise a second
					// exception out of the click handler.
					oTools.ErrorLog(_exp.ToString(), _exp.Message, "btnAssign_Click", this.Name , "Documents");
				}
				catch
				{}
			}
			finally
			{ }
		}

        
        /// <summary>
        /// Opens the team search, writes the chosen team into txtWFTeam (Tag holds the id, Text the
        /// name) and iTeamID, then reloads the stage users if the team changed. It applies the
        /// team's bypass-first-stage setting and refreshes the controls. The wait cursor and status
        /// text are reset in finally on every path.
        /// </summary>
        void SelectWorkflowTeam()
        {
            int				iReturn = -1;
            string			sErrMsg = "";
            // These two locals are passed by ref as the external-stages flag. False goes when
            // ShowWorkflowsWithExternalStages is set and true otherwise.
            bool bWithOutExternalStages = false;
            bool bWithExternalStages = true;
            DataSet			oDsTempData = new DataSet();

            oTools.Msg("Initialising...");
            Cursor.Current		 = Cursors.WaitCursor;

            try
            {
                Workflow.CommonSearch oCommonSearch = new Workflow.CommonSearch(ref oTools);

                if (oCommonSearch != null)
                {
                    // ICalledFrom tells the search whether it was opened for a task (1) or for
                    // anything else (0).
                    if (sObjectType == "TSK")
                        oCommonSearch.ICalledFrom = 1;
                    else
                        oCommonSearch.ICalledFrom = 0;
                }

                // With no team yet the search opens with no preset. Otherwise the current team id
                // from the Tag is passed in.
                if (txtWFTeam.Tag == null || txtWFTeam.Tag.ToString().Trim().Equals(string.Empty))
                {
                    if (ShowWorkflowsWithExternalStages)
                        iReturn = oCommonSearch.Get_WFTeam(ref oDsTempData, ref bWithOutExternalStages, ref sErrMsg);
                    else
                        iReturn = oCommonSearch.Get_WFTeam(ref oDsTempData, ref bWithExternalStages, ref sErrMsg);
                }
                else
                {
                    if (ShowWorkflowsWithExternalStages)
                        iReturn = oCommonSearch.Get_WFTeam(ref oDsTempData, ref bWithOutExternalStages, ref sErrMsg, System.Convert.ToInt32(txtWFTeam.Tag.ToString().Trim()));
                    else
                        iReturn = oCommonSearch.Get_WFTeam(ref oDsTempData, ref bWithExternalStages, ref sErrMsg, System.Convert.ToInt32(txtWFTeam.Tag.ToString().Trim()));
                }

                // -1 is an error and its message is shown. 0 or an empty result means nothing was
                // picked, and the current team and users are kept.
                if (iReturn == -1)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                else if (iReturn == 0 || oDsTempData == null || oDsTempData.Tables.Count == 0 || oDsTempData.Tables[0].Rows.Count == 0)
                {
                    return;
                }

                bool bSameWFteam = false;
                // Only the first returned row is used. If its name equals the trimmed text already
                // shown, the team is treated as unchanged and the stage users already edited are
                // kept.
                if (txtWFTeam.Text.Length > 0)
                {
                    if (oDsTempData != null && oDsTempData.Tables.Count > 0 && oDsTempData.Tables[0].Rows.Count > 0)
                    {
                        if (txtWFTeam.Text.Trim().Equals(oDsTempData.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString()))
                        {
                            bSameWFteam = true;
                        }
                    }
                }

                txtWFTeam.Tag = oDsTempData.Tables[0].Rows[0]["WF_TEAM_ID"].ToString();
                txtWFTeam.Text = oDsTempData.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
                
                // A WF_TEAM_ID that does not parse leaves iTeamID at 0.
                int.TryParse(oDsTempData.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(),out iTeamID);

                // Preview is possible only once a team id is in the Tag.
                if (txtWFTeam.Tag != null && txtWFTeam.Tag.ToString().Length > 0)
                {
                    btnPreview.Enabled = true;
                }
                else
                {
                    btnPreview.Enabled = false;
                }
 
                
                
                // For a new team the old stage users are dropped before ShowWorkflowStageUsers
                // runs, so its users do not mix with the previous team's.
                if (!bSameWFteam)
                {
                    oDsPreUsersGroups = null;
                    ShowWorkflowStageUsers();
                }

                // A team value of 1 forces the bypass box off and locked. AssignCreateor then puts
                // the current user into the first stage. It runs after the users were reloaded, so
                // it works on the new team's rows.
                if (oTools.ConvertToInt(oDsTempData.Tables[0].Rows[0]["BYPASS_FIRST_STAGE_ON_START"].ToString()) == 1)
                {
                    chkBypassOnStartWf.CheckState = CheckState.Unchecked;
                    chkBypassOnStartWf.Enabled = false;

                    AssignCreateor();
                }
                else
                    chkBypassOnStartWf.Enabled = true;

                // Runs last so the controls reflect the new team, users and bypass state.
                EnableControls();
            }
            catch (Exception exp)
            {
                // Unlike btnAssign_Click, errors here are shown to the user before they are
                // logged.
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "SelectWorkflowTeam", this.Name, "Document");
                }
                catch
                { }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// Makes sure the logged-in user is a resource of the STAGE_TYPE 1 stage in
        /// oDsPreUsersGroups. It does nothing if the user is already there or no such stage exists.
        /// Otherwise it fills an empty slot or adds a new row. Exceptions are swallowed with no
        /// message or log.
        /// </summary>
        void AssignCreateor()
        {
            try
            {
                if (oDsPreUsersGroups != null && oDsPreUsersGroups.Tables.Count > 0)
                {
                    DataRow row = null;
                    DataRow[] rows = null;
                    // The login name goes through CompileSQL before it is put into the filter
                    // expression. The user counts as present only in a STAGE_TYPE 1 row.
                    if (oDsPreUsersGroups.Tables[0].Select("LOGIN_NAME = '" + oTools.CompileSQL(oTools.LoginName) + "' AND STAGE_TYPE = 1")
                        .Length < 1)
                    {
                        rows = oDsPreUsersGroups.Tables[0].Select("TRIM(LOGIN_NAME) = '' AND STAGE_TYPE = 1");
                        if (rows.Length > 0)
                        {
                            // The first empty slot found in the STAGE_TYPE=1 stage is filled.
                            row = rows[0];
                            row["LOGIN_NAME"] = oTools.LoginName;
                            row["USER_NAME"] = oTools.UserName;
                            row["ROW_STATUS"] = "A";
                            row["RESOURCE_TYPE"] = 2;
                        }
                        else
                        {
                            // With no empty slot, the new row takes its stage from the first
                            // STAGE_TYPE 1 row. If that stage has no rows at all, the method
                            // returns without change.
                            rows = oDsPreUsersGroups.Tables[0].Select("STAGE_TYPE = 1");
                            if (rows.Length == 0)
                                return;
                            row = oDsPreUsersGroups.Tables[0].NewRow();
                            // Each column of the new row is set by name. Stage, user, status,
                            // team, row number and resource type get their own values, and every
                            // other column is copied from the table's last row.
                            for (int i = 0; i < oDsPreUsersGroups.Tables[0].Columns.Count; i++)
                            {
                                if (oDsPreUsersGroups.Tables[0].Columns[i].ColumnName.Trim().ToUpper().Equals("STAGE_ID"))
                                {
                                    row["STAGE_ID"] = rows[0]["STAGE_ID"];
                                }
                                else if (oDsPreUsersGroups.Tables[0].Columns[i].ColumnName.Trim().ToUpper().Equals("STAGE_NAME"))
                                {
                                    row["STAGE_NAME"] = rows[0]["STAGE_NAME"];
                                }
                                else if (oDsPreUsersGroups.Tables[0].Columns[i].ColumnName.Trim().ToUpper().Equals("LOGIN_NAME"))
                                {
                                    row["LOGIN_NAME"] = oTools.LoginName;
                                }
                                else if (oDsPreUsersGroups.Tables[0].Columns[i].ColumnName.Trim().ToUpper().Equals("USER_NAME"))
                                {
                                    row["USER_NAME"] = oTools.UserName;
                                }
                                else if (oDsPreUsersGroups.Tables[0].Columns[i].ColumnName.Trim().ToUpper().Equals("ROW_STATUS"))
                                {
                                    row["ROW_STATUS"] = "A";
                                }
                                else if (oDsPreUsersGroups.Tables[0].Columns[i].ColumnName.Trim().ToUpper().Equals("WF_TEAM_ID"))
                                {
                                    // WF_TEAM_ID is set only when the Tag converts to a number
                                    // above 1. Unguided assignment uses 1, so 1 or less leaves the
                                    // column at its default.
                                    if (txtWFTeam.Tag != null && oTools.ConvertToInt(txtWFTeam.Tag.ToString()) > 1)
                                        row["WF_TEAM_ID"] = txtWFTeam.Tag.ToString();
                                }
                                else if (oDsPreUsersGroups.Tables[0].Columns[i].ColumnName.Trim().ToUpper().Equals("ROW_NUM"))
                                {
                                    // Max over ROW_NUM is empty when the table has no rows or all
                                    // ROW_NUM values are null, and then the row is numbered 1.
                                    // Example: existing numbers 1, 2 and 4 give 5.
                                    if ((oDsPreUsersGroups.Tables[0].Compute("Max(ROW_NUM)", "").ToString()) == "")
                                    {
                                        row["ROW_NUM"] = 1;
                                    }
                                    else
                                    {
                                        row["ROW_NUM"] = Convert.ToInt32(oDsPreUsersGroups.Tables[0].Compute("Max(ROW_NUM)", "").ToString().Trim()) + 1;
                                    }
                                }
                                else if (oDsPreUsersGroups.Tables[0].Columns[i].ColumnName.Trim().ToUpper().Equals("RESOURCE_TYPE"))
                                {
                                    row["RESOURCE_TYPE"] = 2;
                                }
                                else
                                {
                                    // The last row of the table supplies every column not named
                                    // above, so the new row matches the existing rows in those
                                    // fields.
                                    if (oDsPreUsersGroups.Tables[0].Rows.Count > 0)
                                        row[oDsPreUsersGroups.Tables[0].Columns[i].ColumnName] = oDsPreUsersGroups.Tables[0].Rows[oDsPreUsersGroups.Tables[0].Rows.Count - 1][oDsPreUsersGroups.Tables[0].Columns[i].ColumnName];

                                }
                            }
                            oDsPreUsersGroups.Tables[0].Rows.Add(row);
                        }
                        // AcceptChanges marks both the filled slot and the added row as unchanged,
                        // so their Added or Modified row state is gone after this.
                        oDsPreUsersGroups.AcceptChanges();

                        // The tree list is refreshed only when a change was made. Both early
                        // returns skip it.
                        RefreshTreelist("xtlResource");
                    }
                }
            }
            catch (Exception)
            {

            }
            finally
            { }

        }


        /// <summary>
        /// Opens the user picker for the current document and order, keeps only the users that are
        /// not deleted, binds them to xtlUsers keyed on LOGIN_NAME, and lists them in
        /// txtMWFStageUsers through AppendUsers. ApplicationException messages are shown to the
        /// user. Any other exception is only logged.
        /// </summary>
        void SelectUser()
		{
			int				iReturn = -1;
			string			sErrMsg = "";

			oTools.Msg("Initialising");
			Cursor.Current = Cursors.WaitCursor;
			try
			{
                // PostEditor commits a value still being edited in the tree list before the picker
                // replaces its data.
                xtlUsers.PostEditor();
				CommomSearch	oCommonSearch = new CommomSearch(ref oTools);

                // The picker fills oDsMFUsers by ref. The object type is always DOC here, even
                // when the form is used for a task.
                iReturn = oCommonSearch.Get_SelectUsers(iDocID, iOrderID, Enumerators.ObjectType.DOC, false, ref oDsMFUsers, ref sErrMsg);
				// A result other than 1 with a message becomes an ApplicationException, which is
				// shown below. Without a message the method returns quietly and leaves the list as
				// it was.
				if( iReturn != 1 )
				{
					if ( sErrMsg != string.Empty && sErrMsg.Length > 0)
						throw new ApplicationException ( sErrMsg );
					return;
				}

				if(oDsMFUsers == null)
				{
					return;
				}

				if (oDsMFUsers.Tables.Count == 0)
				{
					return;
				}

				if (oDsMFUsers.Tables[0].Rows.Count == 0)
				{
					return;
				}
                // The view is filtered to drop deleted rows, then the table's rows are replaced with
                // the filtered copy. This keeps the deleted rows out of later assignment, and the
                // primary key below works only on unique LOGIN_NAME values.
                oDsMFUsers.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                DataTable dtFiltered = oDsMFUsers.Tables[0].DefaultView.ToTable();
                oDsMFUsers.Tables[0].Clear();
                oDsMFUsers.Tables[0].Merge(dtFiltered);
                oDsMFUsers.AcceptChanges();
				oDsMFUsers.Tables[0].PrimaryKey = new DataColumn[] { oDsMFUsers.Tables[0].Columns["LOGIN_NAME"] };

                // The key field must match the table's primary key column so tree list nodes line
                // up with rows.
                xtlUsers.KeyFieldName = "LOGIN_NAME";
                xtlUsers.DataSource = oDsMFUsers.Tables[0].DefaultView;
                this.xtlUsers.Refresh();

                // A copy of the filtered view is passed, so AppendUsers cannot change the bound
                // table.
                iReturn = AppendUsers(oDsMFUsers.Tables[0].DefaultView.ToTable(), txtMWFStageUsers, ref sErrMsg);

                // -1 goes to the general catch and is only logged. 0 becomes an
                // ApplicationException and is shown.
                if (iReturn == -1)
                    throw new Exception(sErrMsg);

                if (iReturn == 0)
                    throw new ApplicationException(sErrMsg);

            }
            catch (ApplicationException appExp)
            {
                MessageBox.Show(appExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "SelectUser", this.Name, "Document");
                }
                catch
                { }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs the assignment in one of two modes. In bulk mode (bIsCalledForMultipleAssign) each
        /// row of oDtObjectDetails with no ERROR_MSG is staged and all of them are sent in one
        /// BulkAssign call, and failures are written back to ERROR_MSG per row. In single mode one
        /// document or task is staged and passed to Assign. Errors set sErrMsg for btnAssign_Click,
        /// and the form hides only when a single assignment succeeds.
        /// </summary>
        void AssignWorkflow(ref string	sErrMsg)
		{
            int iReturn = -1;
            int iResult = 0;
            int iWFTeamID = 0;
            int iMailRequired = 0;
            int iDocType = 0;
            
            bool bGuided = false;

            string sMessage = "", sNoApproval = "";

            DataSet dsTempFix = null;
            string[] sSchemas = null;

            oTools.Msg("Assign workflow...");
            Cursor.Current = Cursors.WaitCursor;

            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);

			try
			{
				// The result is not checked here. btnAssign_Click already required it to be 1
				// before calling.
				ValidateWorkflow();

                if (tcWF.SelectedTab == tpPWF)
				{
                    // In guided mode the hand-picked users are cleared so that only the team's
                    // stage users are used.
                    oDsMFUsers.Tables[0].Rows.Clear();
					bGuided		= true;
					// An empty or non-numeric Tag throws here. The catch then shows the message
					// and sets sErrMsg.
					iWFTeamID	= System.Convert.ToInt32(txtWFTeam.Tag.ToString().Trim());
					sNoApproval = string.Empty;
					iMailRequired = 0;
				}
				else
				{
                    xtlUsers.PostEditor();
					bGuided		= false;
					iWFTeamID	= 1;//No Teeam is selected , hence getting resource from Users Tab
					// The unguided message goes through CompileSQL before it is used as the
					// MESSAGE value.
					sNoApproval = oTools.CompileSQL(txtMFMessage.Text.ToString());

					if(chkDefaultMailUnguided.Checked)
						iMailRequired = 1;
					else
						iMailRequired = 0;
                }
                #region "Specific For BULK DOCUMENTS ASSIGNMENT"
                oWorkFlow.iMessageboxResult = 0;//Used to indicate the Multiple assign mode
                // Bulk mode. iResult is set only to -1 here, so the form is not hidden by this
                // method even when every row succeeds.
                if (bIsCalledForMultipleAssign)
                {
                    DataSet dsTempUsers = new DataSet();
                    if (oDtObjectDetails != null && oDtObjectDetails.Rows.Count > 0)
                    {
                        // Rows that already carry an error are left out. The rest are staged one
                        // by one and sent together.
                        DataRow[] drow = oDtObjectDetails.Select("ISNULL(ERROR_MSG,'')=''");
                        if(drow.Length>0)
                        {
                            dsTempFix = new DataSet();
                            sSchemas = new string[1];

                            // Only a guided team above 1 is checked for STAGE_TYPE 2 stages. If
                            // that query returns rows, correspondence documents (DOC_TYPE 2) are
                            // rejected in the loop.
                            if (bGuided && iTeamID > 1)
                            {
                                sSchemas[0] = "*,SELECT * FROM WF_TEAM_STAGE_DET  WHERE WF_TEAM_ID =" + iTeamID.ToString() +
                                            "  AND  STAGE_TYPE = 2";
                                iReturn = oTools.GetData(oTools.Native, sSchemas, ref dsTempFix, ref sMessage);
                            }
                            
                            DataSet dsInput = null, dsOutPut = null, dsInTransit = new DataSet();

                            dsInput = new DataSet();
                            dsOutPut = new DataSet();

                            // Builds the empty input set that gets one row per staged object. If
                            // it cannot be built, the exception ends the whole batch.
                            iReturn = oWorkFlow.CreateDatasetBulkAssign(ref dsInput, ref sMessage);

                            if (iReturn != 1)
                            {
                                iResult = -1;
                                throw new Exception(sMessage);
                            }


                            // A failure at any staging step writes ERROR_MSG on that row and moves
                            // on. Only rows that pass every step reach dsInput.
                            foreach (DataRow dr in drow)
                            {
                                if( sObjectType == "DOC")
                                    int.TryParse(dr["DOC_TYPE"].ToString(),out iDocType);
                                // iDocType is set only for documents, so for tasks it keeps its
                                // last value, starting at 0.
                                if (iDocType == 2) //2 Correspondence Doc
                                {
                                    
                                    if (dsTempFix != null && dsTempFix.Tables.Count > 0 && dsTempFix.Tables[0].Rows.Count > 0)
                                    {
                                        dr["ERROR_MSG"] = "Correspondence documents will not support transmittal stage workflow";
                                        continue;
                                    }
                                }
                              
                                // iObjectID, iOrderID and iDocGenoKey are shared fields, so each
                                // row overwrites what the previous row set. For tasks, iOrderID is
                                // left as it was.
                                if (sObjectType == "DOC")
                                {
                                    int.TryParse(dr["IDOC_ID"].ToString(), out iObjectID);
                                    int.TryParse(dr["ORDER_ID"].ToString(), out  iOrderID);
                                    int.TryParse(dr["GENO_KEY"].ToString(), out  iDocGenoKey);
                                }
                                else if (sObjectType == "TSK")
                                {
                                    int.TryParse(dr["TASK_ID"].ToString(), out iObjectID);
                                    int.TryParse(dr["DOC_GENO_KEY"].ToString(), out iDocGenoKey);
                                }
                                
                                if(tcWF.SelectedTab == tpPWF)
                                {
                                    
                                    // Guided: the same stage users from oDsPreUsersGroups are
                                    // staged for each object.
                                    iReturn = oWorkFlow.InsertAssignTempDetails(ref oDsPreUsersGroups, false, sObjectType, iObjectID, iTeamID, ref sMessage);

                                    if (iReturn != 1)
                                    {
                                        if (sMessage.Length <= 0)
                                            sMessage = MsgManager.GetMessage("M_5841");
                                        dr["ERROR_MSG"] = sMessage;
                                        iResult = -1;
                                        continue;
                                    }
                                }
                                else
                                {
                                    // Unguided: a new user set is built for each object. Table 0
                                    // rows get RESOURCE_TYPE 2 and table 1 rows get 1, and both
                                    // are merged into one table.
                                    dsTempUsers = new DataSet();
                                    if (oDsMFUsers != null && oDsMFUsers.Tables.Count > 0)
                                    {
                                        if (!oDsMFUsers.Tables[0].Columns.Contains("RESOURCE_TYPE"))
                                        {
                                            oDsMFUsers.Tables[0].Columns.Add("RESOURCE_TYPE", typeof(int));
                                        }
                                        for (int iCntre = 0; iCntre < oDsMFUsers.Tables[0].Rows.Count; iCntre++)
                                        {
                                            if (oDsMFUsers.Tables[0].Rows[iCntre]["RESOURCE_TYPE"] == DBNull.Value || oDsMFUsers.Tables[0].Rows[iCntre]["RESOURCE_TYPE"].ToString().Length > 0)
                                            {
                                                oDsMFUsers.Tables[0].Rows[iCntre]["RESOURCE_TYPE"] = 2;
                                            }
                                        }
                                        oDsMFUsers.Tables[0].AcceptChanges();

                                        // Copy keeps the rows out of the bound oDsMFUsers, so the
                                        // merge below does not add table 1 rows to it.
                                        dsTempUsers.Tables.Add(oDsMFUsers.Tables[0].Copy());
                                        if (oDsMFUsers.Tables.Count > 1)
                                        {
                                            if (!oDsMFUsers.Tables[1].Columns.Contains("RESOURCE_TYPE"))
                                            {
                                                oDsMFUsers.Tables[1].Columns.Add("RESOURCE_TYPE", typeof(int));
                                            }
                                            for (int iCntre = 0; iCntre < oDsMFUsers.Tables[1].Rows.Count; iCntre++)
                                            {
                                                if (oDsMFUsers.Tables[1].Rows[iCntre]["RESOURCE_TYPE"] == DBNull.Value || oDsMFUsers.Tables[1].Rows[iCntre]["RESOURCE_TYPE"].ToString().Length > 0)
                                                {
                                                    oDsMFUsers.Tables[1].Rows[iCntre]["RESOURCE_TYPE"] = 1;
                                                }
                                            }
                                            oDsMFUsers.Tables[1].AcceptChanges();

                                            dsTempUsers.Tables[0].Merge(oDsMFUsers.Tables[1].Copy());
                                        }
                                    }
                                    // The user set is staged for this object. On failure the row
                                    // gets sMessage, or the generic message when that is empty.
                                    iReturn = oWorkFlow.InsertResInTempTable(dsTempUsers, sObjectType, iObjectID);
                                    if (iReturn != 1)
                                    {
                                        if (sMessage.Length <= 0)
                                            sMessage = MsgManager.GetMessage("M_5841");
                                        dr["ERROR_MSG"] = sMessage;
                                        iResult = -1;
                                        continue;
                                    }
                                }


                                // Mail settings from oDsMail are staged per object. A failure here
                                // skips the object like the steps above.
                                iReturn = oWorkFlow.InsertMailInformation(ref oDsMail, sObjectType, iObjectID, ref sMessage);
                                if (iReturn != 1)
                                {
                                    if (sMessage.Length <= 0)
                                        sMessage = MsgManager.GetMessage("M_5841");
                                    dr["ERROR_MSG"] = sMessage;
                                    iResult = -1;
                                    continue;
                                }


                                // From here on the workflow object runs without message boxes, so
                                // errors come back through the data.
                                oWorkFlow.iMessageboxResult = 2;//Used to indicate the off mode messages

                                // One input row per object. WF_TEAM_ID is the guided team id or 1
                                // for unguided, and MAIL_REQUIRED and MESSAGE carry the unguided
                                // settings.
                                DataRow row = dsInput.Tables[0].NewRow();
                                row["OBJECT_ID"] = iObjectID;
                                row["WF_TEAM_ID"] = iWFTeamID;
                                row["ORDER_ID"] = iOrderID;
                                row["SYSTEM_ID"] = 0;     //Any other system
                                row["AREA_CODE_ID"] = 0;
                                row["DOC_GENO_KEY"] = iDocGenoKey;
                                row["IS_DYNAMIC_ASSIGN"] = 3;
                                row["RUN_ID_NEEDED"] = 0;
                                row["MAIL_REQUIRED"] = iMailRequired;
                                row["OBJECT_TYPE"] = sObjectType;
                                row["MESSAGE"] = sNoApproval;
                                // The approval type is sent as the combo's SelectedIndex, which is
                                // -1 when nothing is selected.
                                row["APPROVAL_OF_STAGE"] = cboApproveType.SelectedIndex;

                                dsInput.Tables[0].Rows.Add(row);
                                dsInput.AcceptChanges();
                            }

                            dsInTransit = new DataSet();
                           
                            // Bypass applies only to a guided assignment with the box checked, and
                            // is set once for the whole batch.
                            if (chkBypassOnStartWf.CheckState == CheckState.Checked && tcWF.SelectedTab == tpPWF)
                            {
                                oWorkFlow.BypassOnStartWf= true;
                            }
                            else
                            {
                                oWorkFlow.BypassOnStartWf= false;
                            }
                            // The unguided stage is read as in btnAssign_Click. -1 means none, and
                            // guided always sends -1.
                            int iUnGuidedStageID = -1;
                            if (!bGuided && cboUnGuidedWFStage.SelectedValue != null && cboUnGuidedWFStage.SelectedValue.ToString() != "-1")
                            {
                                int.TryParse(cboUnGuidedWFStage.SelectedValue.ToString(), out iUnGuidedStageID);
                            }

                            oWorkFlow.iUnguidedWFStage = iUnGuidedStageID;
                            sMessage = string.Empty;
                            iReturn = oWorkFlow.BulkAssign(ref dsInput, ref dsOutPut, dsInTransit, ref sMessage);
                            // A failure of the whole batch comes back with a message and is
                            // raised, so the batch is not counted as a success.
                            if (iReturn < 0 && sMessage.Length > 0)
                                throw new Exception(sMessage);
                            // Per-row results come back in the INPUT_MAIN table of dsOutPut. Each
                            // -1 status is copied onto the matching oDtObjectDetails row, with the
                            // generic message first and the returned error after it.
                            if (dsOutPut.Tables["INPUT_MAIN"].Columns.Contains("_PROCESS_STATUS_") && dsOutPut.Tables["INPUT_MAIN"].Columns.Contains("_NUCLEUS_ERROR_MESSAGE_"))
                            {
                                DataRow[] drowsRemove;
                                DataRow[] drowFail = dsOutPut.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = -1");
                                if (drowFail.Length > 0)
                                {

                                    foreach (DataRow dr in drowFail)
                                    {
                                        if (sObjectType == "DOC")
                                        {
                                            sMessage = MsgManager.GetMessage("M_5841");
                                            // The row is found by IDOC_ID for documents and by
                                            // TASK_ID for tasks, whose PROCESS_STATUS is also set
                                            // to -1.
                                            drowsRemove = oDtObjectDetails.Select("IDOC_ID = " + dr["OBJECT_ID"]?.ToString());
                                            drowsRemove[0]["ERROR_MSG"] = sMessage + dr["_NUCLEUS_ERROR_MESSAGE_"]?.ToString();
                                        }
                                        else if (sObjectType == "TSK")
                                        {
                                            sMessage = MsgManager.GetMessage("M_5843");
                                            drowsRemove = oDtObjectDetails.Select("TASK_ID = " + dr["OBJECT_ID"]?.ToString());
                                            drowsRemove[0]["PROCESS_STATUS"] = -1;
                                            drowsRemove[0]["ERROR_MSG"] = sMessage + dr["_NUCLEUS_ERROR_MESSAGE_"]?.ToString();
                                        }

                                        iResult = -1;
                                    }

                                    oDtObjectDetails.AcceptChanges();
                                }

                            }

                            // Failures can also be marked in dsInput, under _ERROR_MESSAGE_, and
                            // are written back the same way.
                            if (dsInput.Tables[0].Columns.Contains("_PROCESS_STATUS_") && dsInput.Tables[0].Columns.Contains("_ERROR_MESSAGE_"))
                            {
                                DataRow[] drowsRemove;
                                DataRow[] drowFail = dsInput.Tables[0].Select("_PROCESS_STATUS_ = -1");
                                if (drowFail.Length > 0)
                                {

                                    foreach (DataRow dr in drowFail)
                                    {
                                        if (sObjectType == "DOC")
                                        {
                                            sMessage = MsgManager.GetMessage("M_5841");
                                            drowsRemove = oDtObjectDetails.Select("IDOC_ID = " + dr["OBJECT_ID"]?.ToString());
                                            drowsRemove[0]["ERROR_MSG"] = sMessage + dr["_ERROR_MESSAGE_"]?.ToString();
                                        }
                                        else if (sObjectType == "TSK")
                                        {
                                            sMessage = MsgManager.GetMessage("M_5843");
                                            drowsRemove = oDtObjectDetails.Select("TASK_ID = " + dr["OBJECT_ID"]?.ToString());
                                            drowsRemove[0]["PROCESS_STATUS"] = -1;
                                            drowsRemove[0]["ERROR_MSG"] = sMessage + dr["_ERROR_MESSAGE_"]?.ToString();
                                        }

                                        iResult = -1;
                                    }

                                    oDtObjectDetails.AcceptChanges();
                                }

                            }

                            // Rows left out before the batch count too. Any row with ERROR_MSG
                            // gives -1, and 1 needs every row clean.
                            if (oDtObjectDetails.Select("ISNULL(ERROR_MSG,'')<>''").Length > 0)
                                iAssignSuccess = -1;
                            else if (oDtObjectDetails.Select("ISNULL(ERROR_MSG,'')=''").Length == oDtObjectDetails.Rows.Count)
                                iAssignSuccess = 1;


                        }
                    }
                }
                #endregion
                else
                {
                    // Single mode: a non-zero iDocID makes it a document, otherwise iTaksID is
                    // used as a task. This also resets sObjectType, which the caller reads
                    // afterwards.
                    if (iDocID != 0)
                    {
                        iObjectID = iDocID;
                        sObjectType = "DOC";
                    }
                    else
                    {
                        iObjectID = iTaksID;
                        sObjectType = "TSK";
                    }
                    if (tcWF.SelectedTab == tpPWF)
                    {
                        // Two empty tables are made, but only the first is filled. Merge brings in
                        // the columns from the copied rows.
                        DataSet dsTemp = new DataSet();
                        dsTemp.Tables.Add("Table1");
                        dsTemp.Tables.Add("Table2");
                        dsTemp.AcceptChanges();

                        DataTable dtTemp = new DataTable();
                        // The null test comes before oDsPreUsersGroups is used, so a null set is
                        // skipped here.
                        if (oDsPreUsersGroups!=null && oDsPreUsersGroups.Tables.Count > 0 && oDsPreUsersGroups.Tables[0].Rows.Count > 0)
                        {
                            // Stage users are copied in order: RESOURCE_TYPE 2 rows first, then
                            // RESOURCE_TYPE 1. Rows with any other value, or a table without that
                            // column, stage nothing.
                            if (oDsPreUsersGroups.Tables[0].Columns.Contains("RESOURCE_TYPE"))
                            {
                               DataRow[] drow = oDsPreUsersGroups.Tables[0].Select("RESOURCE_TYPE=2");
                                if (drow.Length > 0)
                                {
                                    dtTemp = drow.CopyToDataTable();
                                    dsTemp.Tables[0].Merge(dtTemp);
                                }
                                drow = oDsPreUsersGroups.Tables[0].Select("RESOURCE_TYPE=1");
                                dtTemp = new DataTable();
                                if (drow.Length > 0)
                                {
                                    dtTemp = drow.CopyToDataTable();
                                    dsTemp.Tables[0].Merge(dtTemp);
                                }
                            }
                        }
                        // Guided staging uses false for the flag argument. The unguided call
                        // passes oDsMFUsers with true.
                        iReturn = oWorkFlow.InsertAssignTempDetails(ref dsTemp, false, sObjectType, iObjectID, iTeamID, ref sMessage);

                    }
                    else
                        iReturn = oWorkFlow.InsertAssignTempDetails(ref oDsMFUsers, true, sObjectType, iObjectID, iTeamID, ref sMessage);
                    // A failed staging throws, and the catch shows the message and sets sErrMsg.
                    if (iReturn != 1)
                        throw new Exception(sMessage);
                    
                    // A failed temp insert has already stopped the assignment above, so only the
                    // mail result is checked here.
                    iReturn = oWorkFlow.InsertMailInformation(ref oDsMail, sObjectType, iObjectID, ref sMessage);
                    if (iReturn != 1)
                    {
                        if (sMessage.Length > 0)
                        {
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }

                    // Message boxes inside the workflow object are turned off before Assign, as in
                    // bulk mode.
                    oWorkFlow.iMessageboxResult = 2;//Used to indicate the off mode messages

                    int iUnGuidedStageID = -1;
                    if (!bGuided && cboUnGuidedWFStage.SelectedValue!=null && cboUnGuidedWFStage.SelectedValue.ToString() != "-1")
                    {
                        int.TryParse(cboUnGuidedWFStage.SelectedValue.ToString(), out iUnGuidedStageID);
                    }

                    oWorkFlow.iUnguidedWFStage = iUnGuidedStageID;

                    // Assign runs with the staged data, DONOTREASSIGN, the unguided message and
                    // the mail flag. oDsMFUsers is passed even for guided, where it was cleared
                    // above.
                    iReturn = oWorkFlow.Assign(iObjectID, sObjectType, iWFTeamID, iOrderID, 0, 0, iDocGenoKey, (int)NucleusEnumerators.WFAssignAgain.DONOTREASSIGN, 0, oDsMFUsers, sNoApproval, iMailRequired, ref sMessage, false);

                    // sErrMsg is set only when the failure has a message. Without one, the caller
                    // does not stop and still saves the cache file.
                    if (iReturn < 0)
                    {
                        if (sMessage.Length > 0)
                        {
                            sErrMsg = sMessage;
                            MessageBox.Show(sMessage, oTools.ApplicationName, 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Exclamation);
                        }
                        iResult = -1;
                    }
                    else
                    {
                        // Only this path sets iResult to 1, so only a successful single assignment
                        // hides the form.
                        iAssignSuccess = 1;
                        iResult = 1;
                    }
                }
               
            }
            catch (Exception exp)
            {
                // An empty exception message is replaced by the generic document or task message,
                // so sErrMsg is never empty after a caught exception.
                sErrMsg = exp.Message;
                if (sErrMsg.Length == 0)
                    sErrMsg = MsgManager.GetMessage(sObjectType == "TSK" ? "M_5843" : "M_5841");
                MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally { }

            oWorkFlow = null;
            // Status text and cursor are reset after the try, so they are reset on both success
            // and error.
            oTools.Msg();
            Cursor.Current = Cursors.Default;
            
            // Hide keeps the form object alive, so the caller can still read its fields after a
            // successful assignment.
            if (iResult == 1)
            {
                this.Hide();
            }
        }

		#endregion

	}
}
