/*
 * Maintains the "to" and CC user lists on the assign-workflow form for the selected stage. The
 * lists come from table 0 of the shared set oDsPreUsersGroups: RESOURCE_TYPE 2 rows are "to" users
 * and RESOURCE_TYPE 1 rows are CC users. Each list is bound to a tree list and written into a text
 * box through AppendUsers. Adding users copies the shared set, runs a user search on the current
 * list, merges the result with every other row and replaces oDsPreUsersGroups. Removing deletes
 * rows from the shared table in place. The manual path keeps its own two-table set, oDsMFUsers,
 * with stage users in table 0 and CC users in table 1.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using Shared;

namespace Document
{
	public partial class frmAssignWF : System.Windows.Forms.Form
	{
		#region Forms Events
		/// <summary>
		/// Rebuilds both grids and both text boxes whenever a stage is picked. The initiator
		/// fill-in below is applied to a copy of table 0, so the shared set itself is left
		/// unchanged.
		/// </summary>
		private void cboWorkflowStages_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			int returnValue = -1;
			string sErrorMsg = string.Empty;
			 
			
			try
			{
				// TryParse sets iStageID to 0 when the selected value is not numeric, so every
				// filter below then looks for stage 0.
				int.TryParse(cboWorkflowStages.SelectedValue.ToString(), out iStageID);
				
				DataTable dtTemp = new DataTable();
				dtTemp = oDsPreUsersGroups.Tables[0].Copy();
				
				// With iAddResFirstStage set to 1, the first row of oDsStageInfo names the first
				// stage. The first row of that stage with no login then gets the current user's
				// login and name, in the copy only.
				if (iAddResFirstStage == 1)
				{
					int iStageId1 = -1;
					if (oDsStageInfo != null && oDsStageInfo.Tables.Count > 0 && oDsStageInfo.Tables[0].Rows.Count > 0)
					{
						int.TryParse(oDsStageInfo.Tables[0].Rows[0]["STAGE_ID"].ToString(), out iStageId1);
						if (dtTemp != null && dtTemp.Rows.Count > 0)
						{
							DataRow[] dr;
							// Select returns an empty array when nothing matches, and only the
							// first matching row is filled in.
							dr = dtTemp.Select("STAGE_ID = " + iStageId1.ToString() + "AND (LOGIN_NAME = '' OR  LOGIN_NAME is null) ");
							if (dr != null && dr.Length != 0)
							{
								dr[0]["LOGIN_NAME"] = oTools.LoginName;
								dr[0]["USER_NAME"] = oTools.UserName;
							}
						}
					}
				}

				// Keeps only the selected stage's "to" rows that have a login. ToTable gives a
				// separate table, so later edits to oDtPreTOUsers do not reach dtTemp.
				dtTemp.DefaultView.RowFilter = "STAGE_ID = " + iStageID.ToString() + "AND LOGIN_NAME <> '' AND RESOURCE_TYPE=2";
				oDtPreTOUsers  = dtTemp.DefaultView.ToTable();  
				// Marks the filtered rows as unchanged, so the grid starts with no pending edits.
				oDtPreTOUsers.AcceptChanges();

				xtlResource.RootValue = null;
				if (iAddResFirstStage == 1)
					GetInitiatorASFirstStageUser(ref oDtPreTOUsers, ref sErrorMsg);
				xtlResource.DataSource = oDtPreTOUsers.DefaultView;				

				// AppendUsers gets a fresh copy of the view rather than the bound table itself.
				returnValue = AppendUsers(oDtPreTOUsers.DefaultView.ToTable(), txtPWFStageUsers, ref sErrorMsg);

				// RESOURCE USERS FOR CC

				DataTable dt1 = new DataTable();
				
				//this DataSet is maintained to incorporate the second CC Users filter in the Field Definition
				//as Task Ownership on 22 Feb 2005 for TASK flow types alone
				if (oDsPreUsersGroups.Tables.Count == 1 || oDsPreUsersGroups.Tables[1].Rows.Count == 0)
				{
					dt1 = oDsPreUsersGroups.Tables[0].Copy();
				}

				else
				{
					dt1 = oDsPreUsersGroups.Tables[1].Copy();
				}
				// At this point dt1 is taken from table 0 whichever branch ran above, so the CC
				// filter below always reads table 0.
				dt1 = oDsPreUsersGroups.Tables[0].Copy();
				// Same stage and login test as the "to" list, but with RESOURCE_TYPE 1 for CC
				// users.
				dt1.DefaultView.RowFilter = "STAGE_ID = " + iStageID.ToString() + "AND LOGIN_NAME <> '' AND RESOURCE_TYPE=1";
				oDtPreCCUsers = dt1.DefaultView.ToTable();
				
				xtlCCRes.RootValue = null;
				xtlCCRes.DataSource = oDtPreCCUsers.DefaultView;
				returnValue = AppendUsers(oDtPreCCUsers.DefaultView.ToTable(), txtPWFCcUsers, ref sErrorMsg);
			}
			catch (System.ApplicationException appExp)
			{
				// Application exceptions are shown as warnings. Any other exception is only
				// logged, and a failure while logging is swallowed, so the user sees nothing.
				MessageBox.Show(appExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (System.Exception exp)
			{
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message,"cboWorkflowStages_SelectionChangeCommitted" ,this.Name, "Documents");
				}
				catch{}
			}
			finally
			{
			}
		}
		/// <summary>
		/// Rebinds one tree list, chosen by name. The "to" and CC cases filter a copy of shared
		/// table 0 for the current iStageID. The manual cases bind the live default view of the
		/// matching oDsMFUsers table. A name that matches no case does nothing.
		/// </summary>
		private void RefreshTreelist(string sTreelistName)
		{
			DataTable dtTemp = new DataTable();
			try
			{
				switch(sTreelistName)
				{
					case "xtlResource" : 
					dtTemp = oDsPreUsersGroups.Tables[0].Copy();
					dtTemp.DefaultView.RowFilter = "STAGE_ID = " + iStageID.ToString() + "AND LOGIN_NAME <> ''  AND RESOURCE_TYPE=2";
					oDtPreTOUsers  = dtTemp.DefaultView.ToTable();
					oDtPreTOUsers.AcceptChanges();
					xtlResource.RootValue = null;
					xtlResource.DataSource = oDtPreTOUsers.DefaultView;
					break;
					case "xtlCCRes" : 
						dtTemp = oDsPreUsersGroups.Tables[0].Copy();
						dtTemp.DefaultView.RowFilter = "STAGE_ID = " + iStageID.ToString() + "AND LOGIN_NAME <> ''  AND RESOURCE_TYPE=1";
						oDtPreCCUsers  = dtTemp.DefaultView.ToTable();
						xtlCCRes.RootValue = null;
						xtlCCRes.DataSource = oDtPreCCUsers.DefaultView;
						break;
					case "xtlUNccRes" : 
						// Making LOGIN_NAME the key needs unique, non-null logins in this table.
						// If that fails, the exception is logged in the catch below and the grid
						// keeps its old source.
						oDsMFUsers.Tables[1].PrimaryKey  = new DataColumn[]	{oDsMFUsers.Tables[1].Columns["LOGIN_NAME"]};
						xtlUNccRes.RootValue= null;
						xtlUNccRes.DataSource = oDsMFUsers.Tables[1].DefaultView ;
						break;
					case "xtlUsers" : 
						oDsMFUsers.Tables[0].PrimaryKey  = new DataColumn[]	{oDsMFUsers.Tables[0].Columns["LOGIN_NAME"]};
						xtlUsers.RootValue= null;
						xtlUsers.DataSource = oDsMFUsers.Tables[0].DefaultView ;
						break;
				}                
			}
			catch(Exception exp)
			{
				oTools.ErrorLog(exp.ToString(),exp.Message,"RefreshTreelist",this.Name,"Document");
			}
		}
		#endregion
		#region Private Methods
		/// <summary>
		/// Adds users to the selected stage's "to" list (false) or CC list (true). The current list
		/// is handed to CommomSearch.Get_SelectUsers, which edits it by reference. The edited rows
		/// are then numbered, filled with defaults and merged back with every row outside this
		/// stage and type. The merged table becomes the whole of oDsPreUsersGroups.
		/// </summary>
		private void AddNewUsers(bool bforCCUsers)
		{
			DataSet dsTemp = new DataSet();
			DataTable dtTemp = null;
			DataTable dt = null;
			DataSet dsSelectedUser = new DataSet();
			Workflow.CommonSearch oSearch = new Workflow.CommonSearch(ref oTools);
			Search.CommomSearch oCommonSearch = new Search.CommomSearch(ref oTools);            
			Shared.Enumerators.ObjectType oType = Shared.Enumerators.ObjectType.Document;
			int iExit = -1;
			int iNum = 1;
			string sErrorMsg = string.Empty;
			string sName = string.Empty;
			try
			{
				if(bforCCUsers)
				{
					// Both branches apply the same test and leave when there is no table at all.
					if( oDsPreUsersGroups == null || oDsPreUsersGroups.Tables.Count==0 ) return;
				}
				else
				{
					if( oDsPreUsersGroups == null || oDsPreUsersGroups.Tables.Count < 1 ) return;
				}
				// The CRITERIA column is added before the copy below is taken, so the copy, the
				// merge target and the rebuilt set all carry it.
				if(!oDsPreUsersGroups.Tables[0].Columns.Contains("CRITERIA"))
				oDsPreUsersGroups.Tables[0].Columns.Add("CRITERIA", typeof(string));  				
				int.TryParse(cboWorkflowStages.SelectedValue.ToString().Trim(),out iStageID);
				
                //Get the stage name
                sName = cboWorkflowStages.Text;

                // All the work happens on this copy; the shared set is replaced only at the end.
                dsTemp = oDsPreUsersGroups.Copy();
				if(!bforCCUsers)
				{
					if( dsTemp != null && dsTemp.Tables.Count > 0 )
					{
						dsTemp.Tables[0].DefaultView.RowFilter = "STAGE_ID = " + iStageID.ToString() + "AND LOGIN_NAME <> '' AND RESOURCE_TYPE=2";
						dtTemp = dsTemp.Tables[0].DefaultView.ToTable();
					}
				}
				else
				{
					if( dsTemp != null && dsTemp.Tables.Count > 0 )
					{
						dsTemp.Tables[0].DefaultView.RowFilter = "STAGE_ID = " + iStageID.ToString() + "AND LOGIN_NAME <> ''  AND RESOURCE_TYPE=1";
						dtTemp = dsTemp.Tables[0].DefaultView.ToTable();
					}
				}
					
				// The key is dropped and the key columns are made nullable, so rows returned by
				// the search without a team or stage id are accepted. Those ids are filled in
				// after the search.
				dtTemp.PrimaryKey = null;
				//To remove shortcomings of setting AllowDBNull property of the Primary key columns to false.
				dtTemp.Columns["WF_TEAM_ID"].AllowDBNull = true;
				dtTemp.Columns["STAGE_ID"].AllowDBNull = true;
				if(dtTemp.Columns.Contains("ROW_NUM"))
				{
					// ROW_NUM is dropped before the search and added back afterwards, when every
					// row is numbered again.
					dtTemp.Columns.Remove("ROW_NUM"); 
				}
				// dtTemp came from ToTable and belongs to no DataSet, so it can be added here.
				dsSelectedUser.Tables.Add(dtTemp);

				// Object types other than TSK and DOC keep the Document default.
				if(sObjectType == "TSK") 
				{
					oType = Shared.Enumerators.ObjectType.Task;
				}
				else if(sObjectType == "DOC")
				{
					oType = Shared.Enumerators.ObjectType.Document;
				}
				if(!dsSelectedUser.Tables[0].Columns.Contains("STAGE_TYPE"))
				{
					dsSelectedUser.Tables[0].Columns.Add("STAGE_TYPE", typeof(int));
				}
				string[] sqlString = new string[1];
				DataSet dsStageType = new DataSet();

				// Looks up the stage type of this team and stage through oTools.GetData. The team
				// id here is iWorkFlowTeamID, while missing WF_TEAM_ID values are later filled
				// from iTeamID.
				sqlString[0] = "*,select STAGE_TYPE from WF_TEAM_STAGE_DET "+
					" where WF_TEAM_ID= N'" + iWorkFlowTeamID + "' AND STAGE_ID= N'" + iStageID + "'";
				oTools.GetData(oTools.Native,sqlString,ref dsStageType, ref sErrorMsg);

				if (dsStageType != null && dsStageType.Tables.Count > 0 && dsStageType.Tables[0].Rows.Count>0)
				{
					// The stage type goes on the first row. When the stage has no users yet, a
					// placeholder row with an empty login and RESOURCE_TYPE 0 carries it into the
					// search instead.
					if(dsSelectedUser.Tables[0].Rows.Count > 0)
					{
						dsSelectedUser.Tables[0].Rows[0]["STAGE_TYPE"] = dsStageType.Tables[0].Rows[0]["STAGE_TYPE"];
                        dsSelectedUser.AcceptChanges();
					}
					else
					{
						DataRow dr = dsSelectedUser.Tables[0].NewRow();
						dr["STAGE_TYPE"] = dsStageType.Tables[0].Rows[0]["STAGE_TYPE"];
                        dr["LOGIN_NAME"] = "";
                        dr["RESOURCE_TYPE"] = 0;
						dsSelectedUser.Tables[0].Rows.Add(dr);
                        dsSelectedUser.AcceptChanges();
					}
					// Stage type "3" sets IUserOrigin to 0 and any other type sets it to 1. If no
					// stage type row was found, IUserOrigin is not set here.
					if(dsStageType.Tables[0].Rows[0]["STAGE_TYPE"].ToString()=="3")
					{
						oCommonSearch.IUserOrigin = 0;
					}
					else
					{
						oCommonSearch.IUserOrigin = 1;
					}
				}

				iExit = oCommonSearch.Get_SelectUsers(iObjectID, iOrderID, oType, false, ref dsSelectedUser, ref sErrorMsg);
				// The view hides rows that the search marked 'D'. The Select below reads the table
				// itself, so the filter does not affect it.
				dsSelectedUser.Tables[0].DefaultView.RowFilter = "ROW_STATUS <> 'D'";
				// Removes rows marked deleted but always keeps one, so the table never ends up
				// empty. For example, with 3 rows all marked 'D', iLast is 1, rows 0 and 1 are
				// removed and the third stays. That row later has its login cleared when the
				// merged table is numbered.
				if (dsSelectedUser.Tables[0].Rows.Count > 1)
				{
					DataRow[] drDeleted = dsSelectedUser.Tables[0].Select("ROW_STATUS = 'D'");
					if (drDeleted != null && drDeleted.Length != 0)
					{
						int iLast = 0;
						if (drDeleted.Length == dsSelectedUser.Tables[0].Rows.Count)
							iLast = drDeleted.Length - 2;
						else
							iLast = drDeleted.Length - 1;
						for (int iCount = 0; iCount <= iLast; iCount++)
							dsSelectedUser.Tables[0].Rows.Remove(drDeleted[iCount]);
						dsSelectedUser.AcceptChanges();
					}
				}
				// Removes the IDENTIFIER column if present, and adds ROW_NUM back for the
				// renumbering below.
				if (dsSelectedUser.Tables[0].Columns.Contains("IDENTIFIER"))
				{
					dsSelectedUser.Tables[0].Columns.Remove("IDENTIFIER");
				}
				if (!dsSelectedUser.Tables[0].Columns.Contains("ROW_NUM"))
				{
					dsSelectedUser.Tables[0].Columns.Add("ROW_NUM", System.Type.GetType("System.Int32"));
				}
				if(!bforCCUsers)
				{
					if (!dsTemp.Tables[0].Columns.Contains("ROW_NUM"))
					{
						dsTemp.Tables[0].Columns.Add("ROW_NUM", System.Type.GetType("System.Int32"));
					}
					// Compute returns DBNull over an empty or all-null column, and its text is "",
					// so numbering then starts at 1. The maximum is taken across all stages: with
					// a maximum of 7, the new rows are numbered 8, 9 and so on.
					if(dsTemp.Tables[0].Compute("Max(ROW_NUM)","").ToString() == "") 
					{
						iNum = 1;
					}
					else
					{
						iNum = Convert.ToInt32(dsTemp.Tables[0].Compute("Max(ROW_NUM)","").ToString().Trim()) + 1;
					}
					
					// dt keeps every row except the list being edited. That list is replaced
					// wholesale by the search result in the merge below.
					dsTemp.Tables[0].DefaultView.RowFilter = null;
					dsTemp.Tables[0].DefaultView.RowFilter = " STAGE_ID <> " + iStageID.ToString() + " OR RESOURCE_TYPE<>2";
					dt =  dsTemp.Tables[0].DefaultView.ToTable();
				}
				else
				{
					if (!dsTemp.Tables[0].Columns.Contains("ROW_NUM"))
					{
						dsTemp.Tables[0].Columns.Add("ROW_NUM", System.Type.GetType("System.Int32"));
					}
					if(dsTemp.Tables[0].Compute("Max(ROW_NUM)","").ToString() == "") 
					{
						iNum = 1;
					}
					else
					{
						iNum = Convert.ToInt32(dsTemp.Tables[0].Compute("Max(ROW_NUM)","").ToString().Trim()) + 1;
					}
					// Same split as the "to" branch, excluding the current stage's CC rows
					// instead.
					dsTemp.Tables[0].DefaultView.RowFilter = " STAGE_ID <> " + iStageID.ToString() + " OR RESOURCE_TYPE<>1";
					dt =  dsTemp.Tables[0].DefaultView.ToTable();
				}

				foreach(DataRow dr in dsSelectedUser.Tables[0].Rows)
				{
					dr["ROW_NUM"] = iNum++;
				}
				// Fills the blanks the search may leave. Team, stage and stage name come from the
				// form, and a missing or 0 RESOURCE_TYPE becomes 2 or 1 depending on the list, so
				// the placeholder row joins the edited list.
				foreach(DataRow dr in dsSelectedUser.Tables[0].Rows)
				{
					if(dr["WF_TEAM_ID"].ToString().Length == 0)
					{
						dr["WF_TEAM_ID"] = iTeamID;
					}
					if(dr["STAGE_ID"].ToString().Length == 0)
					{
						dr["STAGE_ID"] = iStageID;
					}
                    if (dr["STAGE_NAME"].ToString().Length == 0)
                    {
                        dr["STAGE_NAME"] = sName;
                    }
                    if (!bforCCUsers)
					{
						if(dr["SEND_MAIL"].ToString().Length == 0)
						{
							dr["SEND_MAIL"] = 0;
						}
						if(dr["LOCK_SEQUENCE"].ToString().Length == 0)
						{
                            dr["LOCK_SEQUENCE"] = 0;							
						}
                        if (dr["RESOURCE_TYPE"].ToString().Length == 0 || dr["RESOURCE_TYPE"].ToString() == "0")
						{
							dr["RESOURCE_TYPE"] = 2;
						}
					}
					else
					{
						if(dr["CRITERIA"].ToString().Length == 0)
						{
							// CC rows with no CRITERIA get this default text.
							dr["CRITERIA"] = "Do not block progress and closure";
						}
						if(dr["RESOURCE_TYPE"].ToString().Length == 0	|| dr["RESOURCE_TYPE"].ToString() == "0")
						{
							dr["RESOURCE_TYPE"] = 1;
						}
					}
				}
				dsSelectedUser.Tables[0].AcceptChanges();

				dt.AcceptChanges(); 
				// Logins that are null or blank are set to "-1" for now, because the primary key
				// built next cannot contain nulls. They are turned back to DBNull right after the
				// merge.
				foreach(DataRow dr in dt.Rows)
					if(dr["LOGIN_NAME"].ToString().Trim() == "")
						dr["LOGIN_NAME"] = "-1";
				dt.AcceptChanges();  

				// Both tables get the same four-column key, so Merge matches rows on team, stage,
				// login and resource type.
				dt.PrimaryKey  = new DataColumn[]
					{
						dt.Columns["WF_TEAM_ID"],
						dt.Columns["STAGE_ID"],
						dt.Columns["LOGIN_NAME"], 
						dt.Columns["RESOURCE_TYPE"]
					};
				dsSelectedUser.Tables[0].PrimaryKey = new DataColumn[]
				{
					dsSelectedUser.Tables[0].Columns["WF_TEAM_ID"],
					dsSelectedUser.Tables[0].Columns["STAGE_ID"],
					dsSelectedUser.Tables[0].Columns["LOGIN_NAME"],
					dsSelectedUser.Tables[0].Columns["RESOURCE_TYPE"]
				};
				
				// dt holds no rows of the edited stage and type, so the incoming rows normally
				// find no match and are appended.
				dt.Merge(dsSelectedUser.Tables[0], true);
				dt.AcceptChanges();  
				// The key is dropped and LOGIN_NAME is made nullable again, so the "-1" logins can
				// go back to DBNull, with their status set to "O".
				dt.PrimaryKey = null;
				dt.Columns["LOGIN_NAME"].AllowDBNull = true;
				foreach(DataRow dr in dt.Rows)
				{
					if(dr["LOGIN_NAME"].ToString().Trim() == "-1")
					{
						dr["LOGIN_NAME"] = DBNull.Value ;
						dr["ROW_STATUS"] = "O";
					}
				}
				dt.AcceptChanges();
				
				// The shared set is rebuilt with only the merged table, so it holds a single table
				// from here on.
				oDsPreUsersGroups = new DataSet();				
				if(bforCCUsers)
				{
					oDsPreUsersGroups.Tables.Add(dt);
					if( oDsPreUsersGroups !=null && oDsPreUsersGroups.Tables.Count > 0  )
					{
						if (!oDsPreUsersGroups.Tables[0].Columns.Contains("ROW_NUM"))
						{
							oDsPreUsersGroups.Tables[0].Columns.Add("ROW_NUM", System.Type.GetType("System.Int32"));
						}
						// Numbers the whole merged table again from 1. Rows still marked 'D' get
						// an empty login and name and status "O", so the LOGIN_NAME <> '' filter
						// hides them while the row itself stays.
						iNum = 1;
						foreach(DataRow dr in oDsPreUsersGroups.Tables[0].Rows)
						{
							dr["ROW_NUM"] = iNum++;		 
						    if(dr["ROW_STATUS"].ToString() == "D")
						    {
							    dr["LOGIN_NAME"] = string.Empty;
							    dr["USER_NAME"] = string.Empty;
							    dr["ROW_STATUS"] = "O";
						    }
						}
                        // Refilters the new shared table to the current stage's CC rows, then
                        // rebinds the grid and rewrites the text box.
                        oDsPreUsersGroups.Tables[0].DefaultView.RowFilter = "STAGE_ID = '" + iStageID.ToString() +"' AND LOGIN_NAME<> '' AND RESOURCE_TYPE=1";
						oDtPreCCUsers = oDsPreUsersGroups.Tables[0].DefaultView.ToTable();
						this.xtlCCRes.DataSource = oDtPreCCUsers.DefaultView ;  
						this.xtlCCRes.Refresh(); 
						this.txtPWFCcUsers.Text = string.Empty;
						// The text box is emptied and RunningTextToUsers runs before AppendUsers
						// writes the new list.
						RunningTextToUsers();
						iExit = AppendUsers(oDtPreCCUsers.DefaultView.ToTable(), txtPWFCcUsers, ref sErrorMsg);						
					}
				}
				else
				{
					oDsPreUsersGroups.Tables.Add(dt);
					if( oDsPreUsersGroups !=null && oDsPreUsersGroups.Tables.Count > 0 && oDsPreUsersGroups.Tables[0].Rows.Count > 0  )
					{
						if (!oDsPreUsersGroups.Tables[0].Columns.Contains("ROW_NUM"))
						{
							oDsPreUsersGroups.Tables[0].Columns.Add("ROW_NUM", System.Type.GetType("System.Int32"));
						}
						iNum = 1;
						foreach(DataRow dr in oDsPreUsersGroups.Tables[0].Rows)
						{
							dr["ROW_NUM"] = iNum++;
						    if(dr["ROW_STATUS"].ToString() == "D")
						    {
							    dr["LOGIN_NAME"] = string.Empty;
							    dr["USER_NAME"] = string.Empty;
							    dr["ROW_STATUS"] = "O";
						    }
						}
						this.xtlResource.KeyFieldName = "ROW_NUm";
						// Same refresh as the CC branch, for the "to" rows.
						oDsPreUsersGroups.Tables[0].DefaultView.RowFilter = "STAGE_ID = '" + iStageID.ToString() +"' AND LOGIN_NAME<> '' AND RESOURCE_TYPE=2";
						oDtPreTOUsers = oDsPreUsersGroups.Tables[0].DefaultView.ToTable();
						this.xtlResource.DataSource = oDtPreTOUsers.DefaultView;  
						this.xtlResource.Refresh();                  
						this.txtPWFStageUsers.Text = string.Empty;
						RunningTextToUsers();
						iExit = AppendUsers(oDtPreTOUsers.DefaultView.ToTable(), txtPWFStageUsers, ref sErrorMsg);						
					}
				}
			}
			catch ( ApplicationException appExp )
			{
				MessageBox.Show( appExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			catch(System.Exception exp)
			{
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message,"AddNewUsers" ,this.Name, "Documents");
				}
				catch{}
			}
			finally
			{
				oSearch = null;
				dsTemp = null;
				dsSelectedUser = null;
				oCommonSearch = null;
			}
		}

		/// <summary>
		/// To remove Selected users from the Assign Workflow UI
		/// </summary>
		/// <param name="bforCCUsers"></param>
		private void RemoveUsers(bool bforCCUsers)
		{
			string sUserName = string.Empty;
			string sUserLoginName = string.Empty;
			DataRow[] dr = null;
			int iTotSelected = 0;
			int iExit = -1;
			string sErrorMsg = string.Empty;
			
			try
			{
				// The stage is read again, so removal acts on the stage currently selected.
				int.TryParse(cboWorkflowStages.SelectedValue.ToString().Trim(),out iStageID);
				if(!bforCCUsers)
				{
					if( oDsPreUsersGroups == null || oDsPreUsersGroups.Tables.Count == 0 || oDsPreUsersGroups.Tables[0].Rows.Count == 0) return;
					try
					{
					    // Leaves when no row at all has a login. An exception thrown by this check
					    // is ignored and removal goes on.
					    DataRow[] drTest  =  oDsPreUsersGroups.Tables[0].Select("LOGIN_NAME <>''");
						if(drTest.Length == 0) return;
					}catch{}

					iTotSelected = this.xtlResource.Selection.Count;
					// Walks the grid selection from last to first. Each selected login's rows for
					// this stage with RESOURCE_TYPE 2 are removed from the shared table itself,
					// not from a copy. The login passes through oTools.CompileSQL before it goes
					// into the filter.
					for(int iCount = (iTotSelected-1); iCount >= 0; iCount --)
					{
						sUserLoginName = this.xtlResource.Selection[iCount]["LOGIN_NAME"].ToString().Trim();
						dr = oDsPreUsersGroups.Tables[0].Select("STAGE_ID = " + iStageID.ToString() + " AND LOGIN_NAME = '" + oTools.CompileSQL(sUserLoginName) + "' AND RESOURCE_TYPE=2");

						if (dr.Length != 0)
						{
							foreach(DataRow row in dr)
							{
								oDsPreUsersGroups.Tables[0].Rows.Remove(row);
							}
						}
					}

					// Rebuilds the grid and text box from the reduced shared table.
					oDsPreUsersGroups.Tables[0].DefaultView.RowFilter = "STAGE_ID = " + iStageID.ToString() + " AND LOGIN_NAME <> ''  AND RESOURCE_TYPE=2";
					oDtPreTOUsers = oDsPreUsersGroups.Tables[0].DefaultView.ToTable();
					this.xtlResource.DataSource = oDtPreTOUsers.DefaultView;
					iExit = AppendUsers(oDtPreTOUsers.DefaultView.ToTable(), txtPWFStageUsers, ref sErrorMsg);
				}
				else
				{
					if( oDsPreUsersGroups == null || oDsPreUsersGroups.Tables.Count < 1 || oDsPreUsersGroups.Tables[0].Rows.Count == 0)	return;

					// Same removal for CC rows, without the check for rows that have a login.
					iTotSelected = this.xtlCCRes.Selection.Count;
					for(int iCount = (iTotSelected-1); iCount >= 0; iCount --)
					{
						sUserLoginName = this.xtlCCRes.Selection[iCount]["LOGIN_NAME"].ToString().Trim();
						dr = oDsPreUsersGroups.Tables[0].Select("STAGE_ID = " + iStageID + "AND LOGIN_NAME = '" + oTools.CompileSQL(sUserLoginName) + "'  AND RESOURCE_TYPE=1");

						if (dr.Length != 0)
						{
							foreach(DataRow row in dr)
							{
								oDsPreUsersGroups.Tables[0].Rows.Remove(row);
							}
						}
					}
					oDsPreUsersGroups.Tables[0].DefaultView.RowFilter = "STAGE_ID = '" + iStageID.ToString() + "' AND LOGIN_NAME <> ''  AND RESOURCE_TYPE=1";
					oDtPreCCUsers = oDsPreUsersGroups.Tables[0].DefaultView.ToTable();
					this.xtlCCRes.DataSource = oDtPreCCUsers.DefaultView;
					iExit = AppendUsers(oDtPreCCUsers.DefaultView.ToTable(), txtPWFCcUsers, ref sErrorMsg);
				}
			}
			catch ( ApplicationException appExp )
			{
				MessageBox.Show( appExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			catch(System.Exception exp)
			{
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message,"RemoveUsers" ,this.Name, "Documents");
				}
				catch{}
			}
			finally
			{
			}
		}
		#endregion
		#region User Events
		/// <summary>
		/// Adds CC users through the shared-set path.
		/// </summary>
		private void btnGUccRes_Click(object sender, System.EventArgs e)
		{
			try
			{
				AddNewUsers(true);
			}
			catch(System.Exception exp)
			{
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message,"btnGUccRes_Click" ,this.Name, "Documents");
				}
				catch{}
			}
			finally
			{
			}
		}

		private void btnGURemoveRes_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Removes the selected "to" users from the current stage.
				RemoveUsers(false);
			}
			catch(System.Exception exp)
			{
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message,"btnGURemoveRes_Click" ,this.Name, "Documents");
				}
				catch{}
			}
			finally
			{
			}
		}

		private void btnGURemovecc_Click(object sender, System.EventArgs e)
		{
			try
			{
				RemoveUsers(true);
				// After removal, the CC grid is filtered and bound again from shared table 0.
				RefreshTreelist("xtlCCRes");
			}
			catch(System.Exception exp)
			{
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message,"btnGURemovecc_Click" ,this.Name, "Documents");
				}
				catch{}
			}
			finally
			{
			}
		}
        #endregion
        #region Private Method
		/// <summary>
		/// Manual selection on oDsMFUsers: table 0 holds stage users and table 1 holds CC users.
		/// The chosen table is copied and run through Get_SelectUsers. The rows that are not marked
		/// 'D' replace that table, while the other table is kept as a copy. The grids, keyed on
		/// LOGIN_NAME, and the text boxes are rebuilt from the result.
		/// </summary>
		private void AddNewUsersManual(bool BforCCUsers)
		{
			Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
			Shared.Enumerators.ObjectType oType = Shared.Enumerators.ObjectType.Document;
			DataTable dtTemp = null;
			DataSet dsTemp = new DataSet();
			int iExit = -1;
			string sErrorMsg = string.Empty;
			DataSet dsSelectedUser = new DataSet();
			try
			{
				if(BforCCUsers)
				{
					if( oDsMFUsers == null || oDsMFUsers.Tables.Count == 0 ) return;
				}
				else
				{
					if( oDsMFUsers == null || oDsMFUsers.Tables.Count < 1 ) return;
				}

				if(sObjectType == "TSK") 
				{
					oType = Shared.Enumerators.ObjectType.Task;
				}
				else if(sObjectType == "DOC")
				{
					oType = Shared.Enumerators.ObjectType.Document;
				}
				
				if(BforCCUsers)
				{
					// PostEditor saves any cell still being edited to the data source, so the copy
					// taken next includes it.
					xtlUNccRes.PostEditor();
					dtTemp = oDsMFUsers.Tables[1].Copy(); 
				}
				else
				{
					xtlUsers.PostEditor();
					dtTemp = oDsMFUsers.Tables[0].Copy(); 
				}	
				dsTemp.Tables.Add(dtTemp);
				
				iExit = oSearch.Get_SelectUsers(iObjectID , iOrderID, oType, false, ref dsTemp, ref sErrorMsg );
			
				// Only a result of 1 goes on. Any other result shows the search's error text, if
				// there is any, and returns.
				if(iExit != 1 )
				{
					if(sErrorMsg!=string.Empty && sErrorMsg.Length>0)
						MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );

					return;

				}
				else if(dsTemp==null)
				{
					return;
				}
				else if(dsTemp.Tables.Count==0)
				{
					// An empty result clears the matching grid, its text box and the rows of the
					// matching oDsMFUsers table.
					if(BforCCUsers)
					{
						xtlUNccRes.KeyFieldName = "LOGIN_NAMe";
						xtlUNccRes.DataSource = null;
						xtlUNccRes.Refresh();
						oDsMFUsers.Tables[1].Rows.Clear();
						this.txtMWFCcUsers.Text="";
					}
					else
					{
						xtlUsers.KeyFieldName = "LOGIN_NAMe";
						xtlUsers.DataSource = null;
						xtlUsers.Refresh();
						this.txtMWFStageUsers.Text="";  
						oDsMFUsers.Tables[0].Rows.Clear();
					}
					return;
                }
                else if (dsTemp.Tables[0].Rows.Count == 0)
                {
                    if (BforCCUsers)
                    {
                        xtlUNccRes.KeyFieldName = "LOGIN_NAMe";
                        xtlUNccRes.DataSource = null;
                        xtlUNccRes.Refresh();
                        oDsMFUsers.Tables[1].Rows.Clear();
                        this.txtMWFCcUsers.Text = "";
                    }
                    else
                    {
                        xtlUsers.KeyFieldName = "LOGIN_NAMe";
                        xtlUsers.DataSource = null;
                        xtlUsers.Refresh();
                        this.txtMWFStageUsers.Text = "";
                        oDsMFUsers.Tables[0].Rows.Clear();
                    }
                    return;
                }
                
				// Both tables are copied before oDsMFUsers is replaced. The copy of the edited
				// table is discarded and the rows the search kept take its place.
				DataTable dtStageTemp = oDsMFUsers.Tables[0].Copy(); 
				DataTable dtCCTemp = oDsMFUsers.Tables[1].Copy(); 

				dsTemp.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
				DataTable dtSelected = dsTemp.Tables[0].DefaultView.ToTable();
				// Tables are added in the same order as before, so index 0 still holds stage users
				// and index 1 still holds CC users.
				oDsMFUsers = new DataSet();
				oDsMFUsers.AcceptChanges();
				
				if(BforCCUsers)
				{
					oDsMFUsers.Tables.Add(dtStageTemp);
					oDsMFUsers.Tables.Add(dtSelected);
					// Making LOGIN_NAME the key throws on duplicate or null logins. That exception
					// is logged in the catch below.
					oDsMFUsers.Tables[1].PrimaryKey = new DataColumn[]  {oDsMFUsers.Tables[1].Columns["LOGIN_NAME"]};  
					this.xtlUNccRes.KeyFieldName = "LOGIN_NAMe";
					this.xtlUNccRes.DataSource = oDsMFUsers.Tables[1].DefaultView;
					this.xtlUNccRes.Refresh();       
					iExit = AppendUsers(oDsMFUsers.Tables[1].DefaultView.ToTable(), txtMWFCcUsers, ref sErrorMsg);
					
					// The stage-user grid is rebound too when it has rows. Errors there are
					// ignored so the CC update stands.
					try
					{
						if( oDsMFUsers != null && oDsMFUsers.Tables.Count > 0 && oDsMFUsers.Tables[0].Rows.Count>0)
						{
							oDsMFUsers.Tables[0].PrimaryKey = new DataColumn[]  {oDsMFUsers.Tables[0].Columns["LOGIN_NAME"]};  
							this.xtlUsers.KeyFieldName = "LOGIN_NAMe";
							this.xtlUsers.DataSource = oDsMFUsers.Tables[0].DefaultView;  
							this.xtlUsers.Refresh();  
							iExit = AppendUsers(oDsMFUsers.Tables[0].DefaultView.ToTable(), txtMWFStageUsers, ref sErrorMsg);
						}
					}
					catch{}
				}
				else
				{
					oDsMFUsers.Tables.Add(dtSelected);
					oDsMFUsers.Tables.Add(dtCCTemp);
					oDsMFUsers.Tables[0].PrimaryKey = new DataColumn[]  {oDsMFUsers.Tables[0].Columns["LOGIN_NAME"]};  
					this.xtlUsers.KeyFieldName = "LOGIN_NAMe";
					this.xtlUsers.DataSource = oDsMFUsers.Tables[0].DefaultView;  
					this.xtlUsers.Refresh();  
					iExit = AppendUsers(oDsMFUsers.Tables[0].DefaultView.ToTable(), txtMWFStageUsers, ref sErrorMsg);
					// AppendUsers returning -1 is logged as an error and 0 is shown to the user as
					// a warning. Other values go on.
					if (iExit == -1) throw new System.Exception(sErrorMsg) ;
					if (iExit == 0) throw new System.ApplicationException(sErrorMsg) ;
				}				
							
			}
			catch ( ApplicationException appExp )
			{
				MessageBox.Show( appExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}  
			catch(System.Exception exp)
			{
                try
                {
    				oTools.ErrorLog(exp.ToString(), exp.Message,"AddNewUsersManual" ,this.Name, "Documents");
	    		}
		    	catch{}
			}
			finally
			{
				oSearch = null;
				dsSelectedUser = null;
				dsTemp = null;
			}

        }
        #endregion
    }
}
