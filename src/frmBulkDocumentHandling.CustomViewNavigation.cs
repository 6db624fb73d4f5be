/*
 * Exits the custom-attributes view, handles the nav bar links for genealogy, Excel template, bulk
 * import and numbering, and routes focus changes in the documents grid to editor-enabling helpers.
 * When iUpdateCustomMode is 1, the exit path hides every custom characteristic column, named
 * "tlcChar_1" plus its FIELD_NAME. It hides them in gvDocuments, or in gvTaskrelDocuments for
 * Manage mode, then resets the mode flag and toolbar button and calls ViewCreation. Helpers report
 * back through a shared return code and error text, and most exceptions are written to
 * oTools.ErrorLog and go no further.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;

using Shared;
using static WBizLogics.CEnum;

namespace Document
{
	public partial class frmBulkDocumentHandling : System.Windows.Forms.Form
	{

		/// <summary>
		/// In custom mode (1) this hides the custom columns, resets the mode, reloads with
		/// SelectFiles(0) and calls ViewCreation. Otherwise it reloads with SelectFiles(0), or with
		/// MatchingFiles when bBulkAttachDocsToMultyTasks is set. Either way it then rebinds the
		/// grid, expands groups and selects all rows.
		/// </summary>
		private void SwitchCustomView()
		{
			string sErrorMsg=string.Empty;
			int iRetVal=-1;

			try
			{
				if(iUpdateCustomMode==1)
				{
					if(eCallFrom!=MultipleDocumentAccessMode.Manage)
					{	
						// Drops any sort on gcDocgen and hides the group panel before making
						// gcDocgen visible again.
						this.gvDocuments.SortInfo.Remove(this.gcDocgen);
						this.gvDocuments.OptionsView.ShowGroupPanel=false;
						this.gvDocuments.GroupFormat="{0}:{1}{2}";
						this.gcDocgen.Visible = true;
						if(oDsCustomChar!=null && oDsCustomChar.Tables.Count>0 && oDsCustomChar.Tables[0].Rows.Count>0)
						{
							for(int i=0;i<oDsCustomChar.Tables[0].Rows.Count;i++)
							{
								//fieldname, characteristicname in lookup and charvaluesname in lookup
								string sColName=oDsCustomChar.Tables[0].Rows[i]["FIELD_NAME"].ToString();
								// For example, FIELD_NAME "Area" gives "tlcChar_1Area". If
								// ColumnByName finds no column it returns null, and the Visible
								// set throws to the outer catch, which skips the reset and
								// rebinding that follow.
								sColName="tlcChar_1"+sColName;
								this.gvDocuments.Columns.ColumnByName(sColName).Visible=false;
							}
						}
						// Commits pending row edits in oDsGrid so the reloaded view starts from
						// unchanged rows.
						oDsGrid.AcceptChanges();
					}
					else if(this.eCallFrom==MultipleDocumentAccessMode.Manage)
					{
						try
						{
							// Removing the relation must return 1, otherwise its message is thrown
							// and logged by the inner catch. Either way execution continues and
							// hides the columns.
							iRetVal=RemoveReleationDataSetRelation(ref sErrorMsg);
							if(iRetVal!=1)
											throw new System.Exception(sErrorMsg);
							// If the relation removal fails these steps are skipped, but the same
							// reset after the branch still runs.
							iUpdateCustomMode=0;
							this.navBarItemGenOptions.Enabled=true;
							this.tbnUpdateCustom.Text="Switch to Custom Attributes View";
							this.tbnUpdateCustom.Image=this.imlView.Images[0];
						}
						catch(System.Exception eRelEx)
						{
							try
							{
								oTools.ErrorLog(eRelEx.ToString(),eRelEx.Message," ",this.Name," Document");
							}
							catch{}
						}

						if(oDsCustomChar!=null && oDsCustomChar.Tables.Count>0 && oDsCustomChar.Tables[0].Rows.Count>0)
						{
							for(int i=0;i<oDsCustomChar.Tables[0].Rows.Count;i++)
							{
								//fieldname, characteristicname in lookup and charvaluesname in lookup
								string sForColName=oDsCustomChar.Tables[0].Rows[i]["FIELD_NAME"].ToString();
								sForColName="tlcChar_1"+sForColName;
								// In Manage mode the custom columns belong to gvTaskrelDocuments
								// rather than gvDocuments.
								this.gvTaskrelDocuments.Columns.ColumnByName(sForColName).Visible=false;
							}
						}
						
						oDsGrid.AcceptChanges();
					}
					
					// Runs for both call modes, so the button again offers the custom view and the
					// genealogy link is enabled.
					iUpdateCustomMode=0;
					this.navBarItemGenOptions.Enabled=true;
					this.tbnUpdateCustom.Text="Switch to Custom Attributes View";
					this.tbnUpdateCustom.Image=this.imlView.Images[0];

					// Files are reloaded before ViewCreation runs.
					SelectFiles(0);
					ViewCreation();
					
				}
				else
				{
					//Action on click of 'Switch to Normal Display' Push Button  on 'Custom Characteristics' tool-strip
					//on 'Bulk Document Handling' Window
					if(!bBulkAttachDocsToMultyTasks)
						SelectFiles(0);
					else
						MatchingFiles();
				}

				/*if Any Characteristics Relationship Were removed AND the One 
				 * Reflected in the Following condition has NO Records in oDsGrid - 
				 * the following If condition Displays "0" in 'lblCount'Label of 'BulkDocumentHandling - 
				 * Edit/View' Window.
				 * 
				 * Another Scenario i.e. unlike above mentioned Scenario , in which the 
				 * condition will Evaluate to "True" when Custom Column Name ( 'Fieldname' Column )
				 * contains a Value which Maps to 'Not>Any' of the Key Characteristics Names ( 
				 * which are Happen to contain Names like : Discipline, Status etc ).
				 * 
				 * Another Scenario is When No Columns are Added in "Custom Attributes" Column ( 2nd) 
				 * of "WrenchDrive -Document Handling" Window
				*/
				if(
					oDsGrid != null 
					&& oDsGrid.Tables.Count > 0 
					)
				{
					// The count and data source are refreshed even when the "Documents" table has
					// no rows, so the label then shows zero. The indexer
					// returns null if no table of that name exists, and the Rows access then
					// throws into the catch.
					lblCount.Text="No of Records: "+oDsGrid.Tables["Documents"].Rows.Count.ToString();
					grdDocuments.DataSource=oDsGrid.Tables["Documents"].DefaultView;
				}

				// Expanding both views and selecting all rows leaves every loaded document
				// selected after the switch.
				gvDocuments.ExpandAllGroups();
				gvTaskrelDocuments.ExpandAllGroups();
				gvDocuments.SelectAll();
			}
			catch(System.Exception err)
			{
				try
				{
					oTools.ErrorLog(err.ToString(),err.Message," ",this.Name," Document");
				}
				catch{}
			}
			finally
			{
			}
		}

		/// <summary>
		/// Same exit-from-custom-mode steps as SwitchCustomView, but without reloading files,
		/// rebinding the grid or selecting rows. Nothing happens when iUpdateCustomMode is not 1.
		/// </summary>
		private void AddRemoveCustomProperty()
		{
			string sErrorMsg=string.Empty;
			int iRetVal=-1;

			try
			{
				if(iUpdateCustomMode==1)
				{
					if(eCallFrom!=MultipleDocumentAccessMode.Manage)
					{
						this.gvDocuments.SortInfo.Remove(this.gcDocgen);
						this.gvDocuments.OptionsView.ShowGroupPanel=false;
						this.gvDocuments.GroupFormat="{0}:{1}{2}";
						this.gcDocgen.Visible = true;
						if(oDsCustomChar!=null && oDsCustomChar.Tables.Count>0 && oDsCustomChar.Tables[0].Rows.Count>0)
						{
							for(int i=0;i<oDsCustomChar.Tables[0].Rows.Count;i++)
							{
								//fieldname, characteristicname in lookup and charvaluesname in lookup
								string sColName=oDsCustomChar.Tables[0].Rows[i]["FIELD_NAME"].ToString();
								sColName="tlcChar_1"+sColName;
								this.gvDocuments.Columns.ColumnByName(sColName).Visible=false;
							}
						}
						oDsGrid.AcceptChanges();
					}
					else if(this.eCallFrom==MultipleDocumentAccessMode.Manage)
					{
						try
						{
							iRetVal=RemoveReleationDataSetRelation(ref sErrorMsg);
							if(iRetVal!=1)
								throw new System.Exception(sErrorMsg);
							iUpdateCustomMode=0;
							this.navBarItemGenOptions.Enabled=true;
							this.tbnUpdateCustom.Text="Switch to Custom Attributes View";
							this.tbnUpdateCustom.Image=this.imlView.Images[0];
						}
						catch(System.Exception eRelEx)
						{
							try
							{
								oTools.ErrorLog(eRelEx.ToString(),eRelEx.Message," ",this.Name," Document");
							}
							catch{}
						}

						if(oDsCustomChar!=null && oDsCustomChar.Tables.Count>0 && oDsCustomChar.Tables[0].Rows.Count>0)
						{
							for(int i=0;i<oDsCustomChar.Tables[0].Rows.Count;i++)
							{
								//fieldname, characteristicname in lookup and charvaluesname in lookup
								string sForColName=oDsCustomChar.Tables[0].Rows[i]["FIELD_NAME"].ToString();
								sForColName="tlcChar_1"+sForColName;
								this.gvTaskrelDocuments.Columns.ColumnByName(sForColName).Visible=false;
							}
						}
						oDsGrid.AcceptChanges();
					}
					// Resets the mode for both call modes before ViewCreation rebuilds the view.
					iUpdateCustomMode=0;
					this.navBarItemGenOptions.Enabled=true;
					this.tbnUpdateCustom.Text="Switch to Custom Attributes View";
					this.tbnUpdateCustom.Image=this.imlView.Images[0];
					ViewCreation();
				}
			}
			catch(System.Exception err)
			{
				try
				{
					oTools.ErrorLog(err.ToString(),err.Message," ",this.Name," Document");
				}
				catch{}
			}
		}

		private void navBarItemGenOptions_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			try
			{	
				// Any exception from the genealogy routine is only logged; the user sees no
				// message.
				GenelogyForSelectedDocuments();
			}
			catch(System.Exception err)
			{
				try
				{
					oTools.ErrorLog(err.ToString(),err.Message," ",this.Name," Document");
				}
				catch{}
			}
			finally
			{
			}
		}
		
		private void navBarItemGenTemplt_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			string sErr = string.Empty;
			// A message appears only when the result is not 1 and error text was set, so a failure
			// with empty text stays silent.
			if (GenerateExcelTemplateDocuments(0, string.Empty, true, ref sErr) != 1 && sErr.Length > 0)
				MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		private void navBarItemBulkImprt_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			string sErr = string.Empty;
			// the progress panel gets its window on this thread before the sheet's upload worker reports to it
			SetFileUpload(true);
			// A result of 1 returns with upload mode still on. Any other result turns it off
			// first, then shows the error text if there is any.
			if (ImportFromExcelDocuments(ref sErr) == 1) return;
			SetFileUpload(false);
			if (sErr.Length > 0)
				MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		private void navBarItemNumbOptions_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
		{
			try
			{
				// Exceptions from NumberGeneration are logged without a message box.
				NumberGeneration();
			}
			catch (System.Exception err)
			{
				try
				{
					oTools.ErrorLog(err.ToString(),err.Message," ",this.Name," Document");
				}
				catch{}
			}
			finally
			{
			}
		}

		/// <summary>
		/// Chooses a helper by the focused column's name. Each helper writes iRetVal and sErrorMsg,
		/// and a warning is shown at the end.
		/// </summary>
		private void gvDocuments_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			string sErrorMsg=string.Empty;
			int iRetVal=-1;

			try
			{
				// While bAddtoWrenchClick is set, selection changes are ignored entirely.
				if(bAddtoWrenchClick)
					return;

                if (!bBulkAttachDocsToMultyTasks)
                {
                    // This check runs before the focused-view test below, so it is not limited to
                    // gvDocuments being the focused view.
                    if (this.gvDocuments.FocusedColumn.Name == "gcDocNumber")
                    {
                        ShowNumGenButton();
                    }
                }

				// The column handlers below run only while gvDocuments itself is the focused view.
				if(this.grdDocuments.FocusedView.Name != "gvDocuments")
				{
					return;
				}


				/**************** Not applicable for  'Attach Task (Transmittal) To..' Option*************/

				if (this.gvDocuments.FocusedColumn.Name=="gcRevNo")
				{
					ShowRevSeries();
				}
			
				if (this.gvDocuments.FocusedColumn.Name=="gcUserRevNo")
				{
					ShowLCSRevSeries();
				}
			
				// In custom mode the custom characteristics are shown on every selection change,
				// whatever column has focus.
				if (this.iUpdateCustomMode==1)
				{
					ShowCustomCharacteristics();
				}
			
				if(this.gvDocuments.FocusedColumn.Name=="gcWOrkFname")
				{
					iRetVal=EnableWorkflow(ref sErrorMsg);
				}

				if(this.gvDocuments.FocusedColumn.Name == "gcProNo")
				{
					// New, Edit and Checkin all enable the project editor; other modes leave it
					// unchanged.
					if(this.eCallFrom == MultipleDocumentAccessMode.New || this.eCallFrom == MultipleDocumentAccessMode.Edit)
					{
						iRetVal = EnableProject(ref sErrorMsg);
					}
					else if(this.eCallFrom == MultipleDocumentAccessMode.Checkin)
					{
						iRetVal = EnableProject(ref sErrorMsg);
					}
				}

                if (this.gvDocuments.FocusedColumn.Name == "gcApprovalRequirementDesc")
                {
                    // The approval requirement editor is enabled only in Checkin mode.
                    if (this.eCallFrom == MultipleDocumentAccessMode.Checkin)
                    {
                        iRetVal = EnableAppReqCode(ref sErrorMsg);
                    }
                }

				if(this.gvDocuments.FocusedColumn.Name == "gcreplyedby")
				{
					iRetVal = EnableCorrespondenceProperties(ref sErrorMsg);
				}

				if(this.gvDocuments.FocusedColumn.Name == "gcExpectedDate")
				{
					iRetVal = EnableCorrespondenceProperties(ref sErrorMsg);
				}

				if(this.gvDocuments.FocusedColumn.Name == "gcreplyExpectedUsername")
				{
					iRetVal = EnableCorrespondenceProperties(ref sErrorMsg);
				}

				if(this.gvDocuments.FocusedColumn.Name == "gcToreplybyUname")
				{
					iRetVal = EnableCorrespondenceProperties(ref sErrorMsg);
				}

				if(this.gvDocuments.FocusedColumn.Name == "gcreplyExpectedby")
				{
					iRetVal = EnableCorrespondenceProperties(ref sErrorMsg);
				}

				if(this.gvDocuments.FocusedColumn.Name == "gcCorrespondenceType")
				{
					iRetVal = EnableCorrespondenceProperties(ref sErrorMsg);
				}

				if(this.gvDocuments.FocusedColumn.Name == "gcLcsStatus")
				{
					iRetVal = EnableCorrespondenceProperties(ref sErrorMsg);
				}

				// gcUserRevNo also triggered ShowLCSRevSeries above, so both run for that column.
				if(this.gvDocuments.FocusedColumn.Name == "gcUserRevNo")
				{
					iRetVal = EnableCorrespondenceProperties(ref sErrorMsg);
				}

				if(this.gvDocuments.FocusedColumn.Name == "gcTobeRepliedBYUserName")
				{
					iRetVal = EnableCorrespondenceProperties(ref sErrorMsg);
				}

				if(this.gvDocuments.FocusedColumn.Name == "gcExpectedReplyDate")
				{
					iRetVal = EnableCorrespondenceProperties(ref sErrorMsg);
				}

				if(this.gvDocuments.FocusedColumn.Name == "gcReceiptDate")
				{
					iRetVal = EnableCorrespondenceProperties(ref sErrorMsg);
				}

				if(this.gvDocuments.FocusedColumn.Name == "gcReceiptDate_new")
				{
					iRetVal = EnableCorrespondenceProperties(ref sErrorMsg);
				}

				if(this.gvDocuments.FocusedColumn.Name == "gcletterdate")
				{
					iRetVal = EnableCorrespondenceProperties(ref sErrorMsg);
				}

				if(this.gvDocuments.FocusedColumn.Name == "gcCorrespondenceRefNo")
				{
					iRetVal = EnableCorrespondenceProperties(ref sErrorMsg);
				}

				if(this.gvDocuments.FocusedColumn.Name == "gcreplyreq")
				{
					iRetVal = EnableCorrespondenceProperties(ref sErrorMsg);
				}
				
				if(this.gvDocuments.FocusedColumn.Name == "gCAgeingDaysPriority")
				{
					iRetVal = EnableCorrespondenceProperties(ref sErrorMsg);
				}

				if(this.gvDocuments.FocusedColumn.Name == "gcAddAsrel")
				{

				}

				// iRetVal starts at -1 with empty text, so if no helper ran, or a helper left the
				// text empty, no box is shown. Only the result of the last helper that ran is
				// checked.
				if(iRetVal!=1 && sErrorMsg!=string.Empty)
				{
					MessageBox.Show(sErrorMsg,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
			}
			catch(System.Exception err)
			{
				// After logging, the user gets the generic M_4341 message rather than the
				// exception text.
				try
				{
					oTools.ErrorLog(err.ToString(),err.Message," ",this.Name," Document");
				}
				catch{}

				//CR_Mail_Enhancements_1 - Changed the Messages to be retrieved from MessageManager instead of Static Text
				MessageBox.Show(WMsg.MsgManager.GetMessage("M_4341"),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
			}
			finally
			{
			}
		}

		/// <summary>
		/// Numbers the selected rows through the number generation dialog.
		/// </summary>
		private void NumberGeneration()
		{
			// Copies the selected grid rows into a separate DataSet that the numbering dialog
			// edits by ref.
			DataSet odsDocs = new DataSet();
			string sErr = string.Empty;
			// A negative result from GetSelectedRows shows M_2158 and stops before the dialog
			// opens.
			if (GetSelectedRows(ref odsDocs, ref sErr) < 0)
			{
				MessageBox.Show(WMsg.MsgManager.GetMessage("M_2158"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// Renamed so the table the dialog receives carries the same name as the grid's table.
			odsDocs.Tables[0].TableName = "Documents";
			frmDocumentNumberGeneration frmPopUp = new frmDocumentNumberGeneration(ref oTools, ref odsDocs);
			frmPopUp.StartPosition = FormStartPosition.CenterScreen;
			frmPopUp.ShowDialog();
			// The update flags are copied only when the dialog filled some tables; otherwise the
			// earlier oDsUpdateFlag is kept.
			if (frmPopUp.DsUpdateFlag != null && frmPopUp.DsUpdateFlag.Tables.Count > 0)
				oDsUpdateFlag = frmPopUp.DsUpdateFlag.Copy();
			// The merge runs however the dialog was closed. If the grid table has a primary key,
			// matching rows take the dialog's values; without one the rows are appended.
			oDsGrid.Tables["Documents"].Merge(odsDocs.Tables[0]);
			// AcceptChanges marks the merged values as unchanged, and RefreshDataSource then shows
			// them in the grid.
			oDsGrid.AcceptChanges();
			grdDocuments.RefreshDataSource();
		}
	}
}
