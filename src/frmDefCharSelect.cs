/*
 * Implements a modal picker in which the user chooses a category of characteristics, multi-selects
 * rows from a grid loaded for that category, and, for the workflow category (object type 5),
 * attaches a workflow, one of its stages and optional user groups to the chosen rows. FillGrid
 * reloads the grid through the Tools data layer whenever the category combo changes, and it resets
 * the workflow choice each time. The workflow, stage and group choices are held in txtWFName.Tag,
 * cboWFStage and the two group DataSets. btnSelect_Click copies those choices onto the selected
 * rows. The caller reads the public oRow array after the dialog closes, and the cancel button sets
 * it to null.
 */
using System;
using System.Data;

using System.Windows.Forms;


namespace Document
{
	public class frmDefCharSelect : System.Windows.Forms.Form
	{
		private Shared.Tools oTools;
		/// <summary>
		/// Result handed back to the caller: the selected grid rows, or for workflow
		/// characteristics one row per chosen group; null after Cancel.
		/// </summary>
		public System.Data.DataRow[]  oRow = null;
		public int imaxvalue=0;
		/// <summary>
		/// Stage rows for the chosen workflow, bound to cboWFStage by FillStageCombo and dropped
		/// when the workflow is removed.
		/// </summary>
		private System.Data.DataSet oDsStage;

        private DevExpress.XtraGrid.GridControl grdDefCharSelect;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		/// <summary>
		/// Rows of the current category; the grid shows its first table's DefaultView, so the rows
		/// btnSelect_Click returns belong to this DataSet and are edited in place.
		/// </summary>
		private System.Data.DataSet dsCharDetails =null;
        private System.Windows.Forms.Panel pnlforBtns;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button btnSelect;
        private DevExpress.XtraGrid.Columns.GridColumn NAME;
        private DevExpress.XtraGrid.Columns.GridColumn Type;
        private DevExpress.XtraGrid.Columns.GridColumn Size;
        private DevExpress.XtraGrid.Columns.GridColumn Field;

        private DevExpress.XtraGrid.Columns.GridColumn Is_Name;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cboChar;
		private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraGrid.Columns.GridColumn grdWT;
        private DevExpress.XtraGrid.Columns.GridColumn grdOT;
        private DevExpress.XtraGrid.Columns.GridColumn grdQN;
        private DevExpress.XtraGrid.Columns.GridColumn grdIO;
        private DevExpress.XtraGrid.Columns.GridColumn grdQueryField;
		private System.Windows.Forms.TextBox txtWFName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnRemoveWF;
		private System.Windows.Forms.Button btnSelectWF;
		private System.Windows.Forms.ComboBox cboWFStage;
		private System.Windows.Forms.Label label3;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtRoutedTo;
		private System.Windows.Forms.Button btnClearUserGRP;
		private System.Windows.Forms.Button btnSelectUserGRP;
		private System.Windows.Forms.Label lblUserGrp;
		/// <summary>
		/// Group lists last confirmed in the group dialog for the Sent To and Sent By rows; rows
		/// with CHK=1 are the chosen groups, and null means no group set has been confirmed.
		/// </summary>
		private DataSet oDsRoutedToGroups=null;
		private DataSet oDsRoutedByGroups=null;
		private System.Windows.Forms.TextBox txtRoutedBy;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCbWFStage;
     
        private System.Windows.Forms.Label lblChecklistMsg;

		

		/// <summary>
		/// Keeps the caller's Tools instance, used for the integration flags, locale, data access,
		/// error logging and message box titles.
		/// </summary>
		public frmDefCharSelect(ref Shared.Tools OoTools)
		{
            
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();

			oTools=OoTools;
		}

		private void frmDefCharSelect_Load(object sender, System.EventArgs e)
		{
			// Any exception while loading is discarded, so the form opens with whatever was set up
			// before the failure.
			try
			{				
				// The first four entries are fixed, so their positions 0 to 3 are the OBJECT_TYPE
				// values FillGrid queries by index.
				cboChar.Items.Add(WMsg.MsgManager.GetCaptions("M_574"));
				cboChar.Items.Add(WMsg.MsgManager.GetCaptions("M_575"));
				cboChar.Items.Add(WMsg.MsgManager.GetCaptions("M_576"));
                cboChar.Items.Add(WMsg.MsgManager.GetCaptions("M_9013"));
				// The optional entries shift the positions of the last two, which is why FillGrid
				// maps those two by caption rather than by index.
				if (oTools.IntegratePart==1)
				{
					cboChar.Items.Add(WMsg.MsgManager.GetCaptions("M_577"));
				}
				if (oTools.IntegrateBOM==1)
				{
					cboChar.Items.Add(WMsg.MsgManager.GetCaptions("M_578"));
				}
				cboChar.Items.Add(WMsg.MsgManager.GetCaptions("M_579"));
				cboChar.Items.Add(WMsg.MsgManager.GetCaptions("M_580"));
				// Setting the index raises cboChar_SelectedIndexChanged, which runs FillGrid; the
				// call below then runs it once more.
				cboChar.SelectedIndex=0;
				FillGrid();

                Shared.CWEIManager oCWEIManager = null;
                object oParent = null;
                string _sMessage = string.Empty;
                oCWEIManager = new Shared.CWEIManager(ref oTools);
                oParent = this;
                // A result other than 1 is not acted on; the form carries on with its own setup.
                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oParent, ref _sMessage) != 1)
                {
                }

                #region Modified Code
                // Points the name column at the localized column returned by the characteristic
                // query; unlisted locales fall back to CHAR_NAME, and ZH maps to CHAR_NAME_ZH_CN.
                switch (oTools.Locale.ToUpper())
                {
                    case "ES":
                        this.NAME.FieldName = "CHAR_NAME_ES";
                        break;
                    case "JA":
                        this.NAME.FieldName = "CHAR_NAME_JA";
                        break;
                    case "DE":
                        this.NAME.FieldName = "CHAR_NAME_DE";
                        break;
                    case "PT":
                        this.NAME.FieldName = "CHAR_NAME_PT";
                        break;
                    case "RU":
                        this.NAME.FieldName = "CHAR_NAME_RU";
                        break;
                    case "FR":
                        this.NAME.FieldName = "CHAR_NAME_FR";
                        break;
                    case "HI":
                        this.NAME.FieldName = "CHAR_NAME_HI";
                        break;
                    case "ZH":
                        this.NAME.FieldName = "CHAR_NAME_ZH_CN";
                        break;
                    default:
                        this.NAME.FieldName = "CHAR_NAME";
                        break;
                }
                #endregion
			}
			catch(Exception )
			{

			}
		}

		/// <summary>
		/// Rebuilds the grid for the category chosen in cboChar and resets the workflow controls to
		/// match it.
		/// </summary>
		private void FillGrid()
		{

			dsCharDetails=new System.Data.DataSet();
			string[] aProjectFields = new string[2];
			string sErrorMessage=string.Empty;			

			System.Text.StringBuilder stbSql;
			int iCharCategory=0;

			try
			{
				stbSql = new System.Text.StringBuilder();
				dsCharDetails=new System.Data.DataSet();
				aProjectFields= new string[1];
				// With no selection the category is 0; otherwise the combo position is the
				// OBJECT_TYPE. Example: with both integration flags on, the M_579 caption sits at
				// position 6 and the next line turns it into 5; with both off it sits at 4 and is
				// also turned into 5.
				if(cboChar.SelectedIndex==-1)iCharCategory=0;else iCharCategory=cboChar.SelectedIndex;
				if (cboChar.Text==WMsg.MsgManager.GetCaptions("M_579"))iCharCategory=5;
				if(cboChar.Text==WMsg.MsgManager.GetCaptions("M_580")) iCharCategory=6;

                // This category reads ASSOCIATION_PURPOSE instead, aliasing its columns to the
                // names the characteristic query uses so the grid columns and btnSelect_Click find
                // them; the workflow group box is disabled for it.
                if (cboChar.Text == WMsg.MsgManager.GetCaptions("M_9013"))
                {
                    stbSql.Append("*, SELECT PURPOSE_ID, ASSOC_PURPOSE CHAR_NAME,ASSOC_PURPOSE FIELD_NAME,0 IS_NAME,'"+38.ToString()+"' OBJECT_TYPE,'ASSOC_PURPOSE' WRENCH_TABLE,'' QUERY_NAME,0 INTEGRATED_OBJECT,'' QUERY_FIELD,'' SIGNATURE_LOGIN_NAME,'' WF_ID,'' WF_NAME,'' STAGE_ID,'' STAGE_NAME ,'' GROUP_CODE,'' GROUP_DESC FROM ASSOCIATION_PURPOSE ORDER BY ASSOC_PURPOSE");
                    this.groupBox1.Enabled = false;
                }
                else
                {
                    this.groupBox1.Enabled = true;

                    stbSql.Append("*,Select CHAR_NAME ,CHAR_NAME_ES,CHAR_NAME_ZH_CN,CHAR_NAME_JA,CHAR_NAME_DE,CHAR_NAME_PT,CHAR_NAME_RU,CHAR_NAME_FR,CHAR_NAME_HI, FIELD_NAME,IS_NAME,OBJECT_TYPE,WRENCH_TABLE,QUERY_NAME,INTEGRATED_OBJECT,QUERY_FIELD,SIGNATURE_LOGIN_NAME");
                    // Empty workflow, stage and group columns are added so btnSelect_Click can
                    // fill them on the selected rows.
                    stbSql.Append(",'' WF_ID,'' WF_NAME,'' STAGE_ID,'' STAGE_NAME ,'' GROUP_CODE,'' GROUP_DESC ");
                    stbSql.Append(" FROM DOC_TEMPLATE_MAP_CHAR_LIST Where OBJECT_TYPE=");
                    stbSql.Append(iCharCategory);
                    // When part or BOM integration is off, characteristics tied to integrated
                    // object 1 or 2 are left out, matching the combo entries omitted in Load.
                    if (oTools.IntegratePart == 0)
                    {
                        stbSql.Append(" and INTEGRATED_OBJECT <> 1");

                    }
                    if (oTools.IntegrateBOM == 0)
                    {
                        stbSql.Append(" and INTEGRATED_OBJECT <> 2");

                    }

                    stbSql.Append(" ORDER BY CHAR_NAME ");
                }
				// GetData takes an array of query strings; only this one is sent.
				aProjectFields[0]=stbSql.ToString();
				
				// GetData returns -1 on failure with the reason in sErrorMessage; any other value
				// counts as success.
				if (oTools.GetData(oTools.Native,aProjectFields,ref dsCharDetails,ref sErrorMessage)!= -1) 
				{
					grdDefCharSelect.DataSource=null;
					grdDefCharSelect.DataSource=dsCharDetails.Tables[0].DefaultView;
					// Every reload clears the chosen workflow; only category 5 lets the user pick
					// one again, and removal stays disabled until a workflow is chosen.
					if (iCharCategory==5)
					{
						btnSelectWF.Enabled=true;
						btnRemoveWF.Enabled=false;
						txtWFName.Text="";
						txtWFName.Tag=null;
						cboWFStage.Enabled=false;
					}
					else
					{
						btnSelectWF.Enabled=false;
						btnRemoveWF.Enabled=false;
                        txtWFName.Text = "";
                        txtWFName.Tag = null;
						cboWFStage.Enabled=false;
					}
				}
				else
				{
					btnSelectWF.Enabled=false;
					btnRemoveWF.Enabled=false;
					txtWFName.Text="";
					txtWFName.Tag=null;
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2155")+ sErrorMessage,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			catch(System.Exception e)
			{
				MessageBox.Show(e.Message.ToString(),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			finally
			{
				
				aProjectFields=null;
				stbSql=null;
				// The cursor is reset whether the query succeeded, failed or threw.
				System.Windows.Forms.Cursor.Current=Cursors.Default;
			}
		}

		private void btnSelect_Click(object sender, System.EventArgs e)
		{
			// For the workflow category, a workflow id, its name and a stage must all be present
			// before anything is returned.
			if(cboChar.Text==WMsg.MsgManager.GetCaptions("M_579"))
			{
				if(txtWFName.Tag==null)
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2736"),oTools.ApplicationName,MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				if(txtWFName.Text==string.Empty)
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2736"),oTools.ApplicationName,MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				if(cboWFStage.SelectedIndex==-1)
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2733"),oTools.ApplicationName,MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			}
			
			// The form is hidden before the rows are gathered and closed after, so the caller
			// reads oRow once the dialog returns.
			Hide();
            DevExpress.XtraGrid.Views.Grid.GridView i = grdDefCharSelect.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
            System.Int32[] selection = new System.Int32[i.SelectedRowsCount];
			oRow= new DataRow[i.SelectedRowsCount];
            selection = i.GetSelectedRows();
			System.Data.DataTable oDataTable=new System.Data.DataTable();
            oDataTable = dsCharDetails.Tables[0].Clone();
            // Values written to oRow[j] go into the grid's own rows in dsCharDetails. Rows of type
            // 5 are also copied into oDataTable, a clone of the grid table's schema, while rows of
            // other types are not.
            for (int j = 0; j < i.SelectedRowsCount; j++)
			{
                oRow[j] = i.GetDataRow(i.GetSelectedRows()[j]);
				if(oRow[j]["OBJECT_TYPE"].ToString()=="5")
				{
					
					oRow[j]["WF_ID"] = this.txtWFName.Tag;
					oRow[j]["WF_NAME"] = this.txtWFName.Text;
					// The stage id comes from the STAGE_ID value member bound in FillStageCombo.
					oRow[j]["STAGE_ID"] = this.cboWFStage.SelectedValue.ToString().Trim();
					oRow[j]["STAGE_NAME"] = this.cboWFStage.Text.Trim();
					// A Sent By row yields one copy per checked group, each with that group's code
					// and description, and the grid row keeps the last group's values. Example:
					// three checked groups give three rows. With no stored group set one plain
					// copy is added, while a stored set with no CHK=1 row adds none.
					if((oRow[j]["CHAR_NAME"].ToString()).ToUpper()=="SENT BY")
					{
						if(oDsRoutedByGroups!=null && oDsRoutedByGroups.Tables.Count>0 && oDsRoutedByGroups.Tables[0].Rows.Count>0)
						{
							DataRow []oRows=oDsRoutedByGroups.Tables[0].Select("CHK=1");
							if(oRows!=null && oRows.Length>0)
							{
								foreach(DataRow orow in oRows)
								{									
									oRow[j]["GROUP_CODE"]=orow["GROUP_CODE"];
									oRow[j]["GROUP_DESC"]=orow["GROUP_DESC"];
									DataRow oNewRow = oDataTable.NewRow();
									oNewRow.ItemArray = oRow[j].ItemArray ;
									oDataTable.Rows.Add(oNewRow);
								}
							}
						}
						else
						{							
							DataRow oNewRow = oDataTable.NewRow();
							oNewRow.ItemArray = oRow[j].ItemArray ;
							oDataTable.Rows.Add(oNewRow);
						}
					}
					else if((oRow[j]["CHAR_NAME"].ToString()).ToUpper()=="SENT TO")
					{
						// Same expansion as for Sent By, using the Sent To group set.
						if(oDsRoutedToGroups !=null &&  oDsRoutedToGroups.Tables.Count>0 &&  oDsRoutedToGroups.Tables[0].Rows.Count>0)
						{
							DataRow []oRows=oDsRoutedToGroups.Tables[0].Select("CHK=1");
							if(oRows!=null && oRows.Length>0)
							{
								foreach(DataRow orow in oRows)
								{		
									oRow[j]["GROUP_CODE"]=orow["GROUP_CODE"];
									oRow[j]["GROUP_DESC"]=orow["GROUP_DESC"];
									DataRow oNewRow = oDataTable.NewRow();
									oNewRow.ItemArray = oRow[j].ItemArray ;
									oDataTable.Rows.Add(oNewRow);
								}
							}
						}
						else
						{
							
							DataRow oNewRow = oDataTable.NewRow();
							oNewRow.ItemArray = oRow[j].ItemArray ;
							oDataTable.Rows.Add(oNewRow);
						}
					}
					else
					{						
						DataRow oNewRow = oDataTable.NewRow();
						oNewRow.ItemArray = oRow[j].ItemArray ;
						oDataTable.Rows.Add(oNewRow);
					}
					
				}
				
			}
			// The first selected row decides the result: if it is of type 5, oRow is replaced by
			// the expanded copies; otherwise the plain selected rows are returned.
			if(oRow!=null && oRow.Length>0 && oRow[0]["OBJECT_TYPE"].ToString()=="5")
			{
				oRow=null;
				oRow=new DataRow[oDataTable.Rows.Count];
				oDataTable.Rows.CopyTo(oRow,0);
			}
			Close();
		}

		/// <summary>
		/// Cancel: a null oRow tells the caller nothing was chosen.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			oRow=null;
			Close();
			return;
		}

		/// <summary>
		/// Double-clicking acts like Select, but only when at least one row is selected.
		/// </summary>
		private void grdDefCharSelect_DoubleClick(object sender, System.EventArgs e)
		{
            DevExpress.XtraGrid.Views.Grid.GridView i = grdDefCharSelect.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
            int x_count = i.SelectedRowsCount;
			if(x_count > 0)
			{
				btnSelect_Click(sender,e);
			}
		}

		

		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void cboChar_TextChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// After the workflow dialog, re-applies the Sent By / Sent To enabling for the focused row
		/// now that a workflow id may be set, because gridView1_FocusedRowChanged only runs when
		/// focus moves.
		/// </summary>
		private void btnSelectWFT_Click(object sender, System.EventArgs e)
		{
			try
			{
				ShowSearchWF();
				if(txtWFName.Tag!=null && txtWFName.Tag.ToString()!=string.Empty)
				{
					if(gridView1.FocusedRowHandle>=0)
					{
						DataRow oDr=gridView1.GetDataRow(gridView1.FocusedRowHandle);						
						// Only a Sent By or Sent To row of type 5 with a workflow chosen opens the
						// matching group box. At most one of the two boxes is enabled, and that is
						// how the group buttons know their target.
						if(oDr["CHAR_NAME"].ToString()=="Sent By" && oDr["OBJECT_TYPE"].ToString()=="5" && (txtWFName.Tag!=null) && txtWFName.Tag.ToString()!=string.Empty)
						{
							this.txtRoutedBy.Enabled=true;
							this.txtRoutedTo.Enabled=false;
							this.btnSelectUserGRP.Enabled=true;
							if(txtRoutedBy.Text.Trim()!=string.Empty)
							{
								btnClearUserGRP.Enabled=true;
							}
						}
						else if(oDr["CHAR_NAME"].ToString()=="Sent To" && oDr["OBJECT_TYPE"].ToString()=="5" && (txtWFName.Tag!=null) && txtWFName.Tag.ToString()!=string.Empty)
						{
							this.txtRoutedTo.Enabled=true;
							this.txtRoutedBy.Enabled=false;
							this.btnSelectUserGRP.Enabled=true;
							if(txtRoutedTo.Text.Trim()!=string.Empty)
							{
								btnClearUserGRP.Enabled=true;
							}
						}
						else
						{
							this.txtRoutedBy.Enabled=false;
							this.txtRoutedTo.Enabled=false;
							this.btnSelectUserGRP.Enabled=false;
							this.btnClearUserGRP.Enabled=false;
						}
					}
				}
			}
			catch (System.Exception ex)
			{

				MessageBox.Show(ex.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}



	
		/// <summary>
		/// Opens the workflow picker modally and takes its first returned row. A non-null WF_ID is
		/// stored as an int in txtWFName.Tag with its name as text, and the stage combo is loaded
		/// for it. A null id or an empty result clears the workflow, and a null result set leaves
		/// the previous choice in place.
		/// </summary>
		private void ShowSearchWF()
		{
			try 
			{
				System.Data.DataSet oDs=new DataSet();
				Workflow.frmSelWorkFlow oFormSelWorkFlow = new  Workflow.frmSelWorkFlow(1, ref oTools);
				oFormSelWorkFlow.ShowDialog();
				
				if (oFormSelWorkFlow.oDsRes != null)
				{
					oDs=oFormSelWorkFlow.oDsRes;
					oFormSelWorkFlow.Close();
					if(oDs!=null)
					{
						if(oDs.Tables[0].Rows.Count>0)
						{
							if (oDs.Tables[0].Rows[0]["WF_ID"] != System.DBNull.Value)
							{
								txtWFName.Tag=Convert.ToInt32(oDs.Tables[0].Rows[0]["WF_ID"].ToString());
								txtWFName.Text=oDs.Tables[0].Rows[0]["WF_NAME"].ToString();
								this.btnRemoveWF.Enabled=true;
								FillStageCombo(Convert.ToInt32(txtWFName.Tag));
								cboWFStage.Enabled=true;
							}
							else
							{
								txtWFName.Text="";
								txtWFName.Tag=null;
							}
						}
						else
						{
							txtWFName.Text="";
							txtWFName.Tag=null;
						}
					}
				}
			}
			catch(System.Exception e)
			{
				MessageBox.Show(e.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				// Logging is attempted after the message box, and a failure to log is ignored.
				try
				{
					oTools.ErrorLog(e.ToString(),e.Message.ToString(),"",this.Name,"Workflow");
				}
				catch
				{

				}
			}
			// Runs after both success and failure.
			oTools.Msg();
		}

		
		


		/// <summary>
		/// Ids below 1 are ignored. Stages are bound with STAGE_ID as the value, which
		/// btnSelect_Click reads through SelectedValue; a failed query shows M_1568 with the
		/// reason.
		/// </summary>
		private void FillStageCombo(int iWFID)
		{
			if(iWFID<1)return;
			string[] asReqFields;
			System.Text.StringBuilder stbSql;
			string sErrorMessage=string.Empty;
			
			try
			{
				stbSql= new System.Text.StringBuilder();
				asReqFields= new string[1];
				oDsStage=new System.Data.DataSet();
				
				stbSql.Append("*, Select STAGE_ID,STAGE_NAME from WF_STAGE_DET where  WF_ID=");
				stbSql.Append(iWFID);
				asReqFields[0]=stbSql.ToString();				
				if (oTools.GetData(oTools.Native,asReqFields,ref oDsStage,ref sErrorMessage)== -1)
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_1568") + sErrorMessage,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);					
				}

				// The combo is rebound when the query produced stage rows; an empty result leaves
				// the previous binding.
				if (oDsStage == null || (oDsStage.Tables.Count > 0 && oDsStage.Tables[0].Rows.Count > 0)) 
				{
					cboWFStage.DataSource=oDsStage.Tables[0];
					cboWFStage.DisplayMember="STAGE_NAME";						
					cboWFStage.ValueMember="STAGE_ID";
				}
			}
			catch(System.Exception e)
			{
				MessageBox.Show(e.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Clears the workflow and both group choices and disables the controls that depend on
		/// them, returning the box to its state before a workflow was picked.
		/// </summary>
		private void btnRemoveWFTeam_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				oDsStage=null;
				
				txtWFName.Text=string.Empty;
				txtWFName.Tag=null;
				
				cboWFStage.Enabled=false;

				txtRoutedBy.Text=string.Empty;
				txtRoutedBy.Tag=null;
				oDsRoutedByGroups=null;
				txtRoutedBy.Enabled=false;

				this.txtRoutedTo.Text=string.Empty;
				this.txtRoutedTo.Tag=null;
				oDsRoutedToGroups=null;
				this.txtRoutedTo.Enabled=false;

				this.btnSelectUserGRP.Enabled=false;
				this.btnClearUserGRP.Enabled=false;
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}
		
		private void cboChar_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
                FillGrid();
            }
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}

		private void rpiCbWFStage_SelectedValueChanged(object sender, System.EventArgs e)
		{
            DevExpress.XtraGrid.Views.Grid.GridView i = grdDefCharSelect.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
			string sBPGroupCodes=string.Empty;            
            if (i.SelectedRowsCount == 1)
			{
				try
				{
				}
				catch(System.Exception ex)
				{
					MessageBox.Show(ex.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
			}

		}

		private void btnSelectUserGRP_Click(object sender, System.EventArgs e)
		{
            // Any exception is discarded without a message.
            try
            {

                Utilities.frmGroupList oGroupList = new Utilities.frmGroupList(ref oTools, true);
                // The enabled text box tells which row type is being edited, and its earlier group
                // set is handed to the dialog so prior checks show again.
                if (txtRoutedBy.Enabled)
                {
                    oGroupList.oDsGroups = oDsRoutedByGroups;
                }
                else if (txtRoutedTo.Enabled)
                {
                    oGroupList.oDsGroups = oDsRoutedToGroups;
                }

                oGroupList.ShowDialog();
                if (oGroupList.oDsGroups != null && oGroupList.oDsGroups.Tables.Count > 0 && oGroupList.oDsGroups.Tables[0].Rows.Count > 0)
                {
                    DataRow[] DrSelected = oGroupList.oDsGroups.Tables[0].Select("CHK=1");
                    if (DrSelected.Length > 0)
                    {
                        string sGroupCode = string.Empty;
                        string sGroupDesc = string.Empty;
                        // Codes and descriptions are joined with commas in row order. Example:
                        // checked groups with codes A and B give the Tag "A,B".
                        foreach (DataRow oDr in DrSelected)
                        {
                            if (sGroupCode == string.Empty)
                                sGroupCode += oDr["GROUP_CODE"].ToString();
                            else
                                sGroupCode = sGroupCode + "," + oDr["GROUP_CODE"].ToString();

                            if (sGroupDesc == string.Empty)
                                sGroupDesc += oDr["GROUP_DESC"].ToString();
                            else
                                sGroupDesc = sGroupDesc + "," + oDr["GROUP_DESC"].ToString();
                        }

                        if (this.txtRoutedBy.Enabled)
                        {
                            this.txtRoutedBy.Tag = sGroupCode;
                            this.txtRoutedBy.Text = sGroupDesc;
                            // A copy is kept so later changes to the dialog's DataSet do not alter
                            // the stored choice; btnSelect_Click reads its CHK=1 rows.
                            oDsRoutedByGroups = oGroupList.oDsGroups.Copy();

                        }
                        else if (this.txtRoutedTo.Enabled)
                        {
                            this.txtRoutedTo.Tag= sGroupCode;
                            this.txtRoutedTo.Text = sGroupDesc;
                            oDsRoutedToGroups = oGroupList.oDsGroups.Copy();
                        }
                        btnClearUserGRP.Enabled = true;
                    }
                }


            }
            catch (Exception)
            {

            }
		}

		/// <summary>
		/// Clears the group choice for whichever box is enabled; with neither enabled only the
		/// clear button is disabled.
		/// </summary>
		private void btnClearUserGRP_Click(object sender, System.EventArgs e)
		{
            try
            {
                if (this.txtRoutedBy.Enabled)
                {
                    txtRoutedBy.Text = string.Empty;
                    txtRoutedBy.Tag = null;
                    oDsRoutedByGroups = null;
                }
                else if (this.txtRoutedTo.Enabled)
                {
                    txtRoutedTo.Text = string.Empty;
                    txtRoutedTo.Tag = null;
                    oDsRoutedToGroups = null;
                }

                this.btnClearUserGRP.Enabled = false;
            }
            catch (Exception)
            {
            }
            
        }

		/// <summary>
		/// Runs on each focus move in the grid. With several rows selected the group controls are
		/// disabled. Otherwise they are offered only for a Sent By or Sent To row of type 5 with a
		/// workflow id set, and the clear button follows whether that box already has text.
		/// </summary>
		private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
            try
            {
                if (e.FocusedRowHandle >= 0)
                {
                    if (gridView1.SelectedRowsCount > 1)
                    {
                        txtRoutedBy.Enabled = false;
                        txtRoutedTo.Enabled = false;
                        btnSelectUserGRP.Enabled = false;
                        btnClearUserGRP.Enabled = false;
                    }
                    else
                    {
                        DataRow oDr = gridView1.GetDataRow(e.FocusedRowHandle);
                        if (oDr["CHAR_NAME"].ToString() == "Sent By" && oDr["OBJECT_TYPE"].ToString() == "5" && (txtWFName.Tag != null) && txtWFName.Tag.ToString() != string.Empty)
                        {
                            this.txtRoutedBy.Enabled = true;
                            this.txtRoutedBy.BringToFront();
                            this.txtRoutedTo.Enabled = false;
                            this.btnSelectUserGRP.Enabled = true;
                            if (txtRoutedBy.Text.Trim() != string.Empty)
                            {
                                btnClearUserGRP.Enabled = true;
                            }
                            else
                            {
                                btnClearUserGRP.Enabled = false;
                            }
                        }
                        else if (oDr["CHAR_NAME"].ToString() == "Sent To" && oDr["OBJECT_TYPE"].ToString() == "5" && (txtWFName.Tag != null) && txtWFName.Tag.ToString() != string.Empty)
                        {
                            this.txtRoutedTo.Visible = true;
                            this.txtRoutedTo.Enabled = true;
                            this.txtRoutedTo.BringToFront();
                            this.txtRoutedBy.Enabled = false;
                            this.btnSelectUserGRP.Enabled = true;
                            if (txtRoutedTo.Text.Trim() != string.Empty)
                            {
                                btnClearUserGRP.Enabled = true;
                            }
                            else
                            {
                                btnClearUserGRP.Enabled = false;
                            }
                        }
                        else
                        {
                            this.txtRoutedBy.Enabled = false;
                            this.txtRoutedTo.Enabled = false;
                            this.btnSelectUserGRP.Enabled = false;
                            this.btnClearUserGRP.Enabled = false;
                        }
                    }
                }
            }
            catch (Exception)
            {

            }

		}

        /// <summary>
        /// Shows the red checklist note while the focused row's FIELD_NAME is CHECKLIST, compared
        /// without regard to case; any exception leaves the label as it was.
        /// </summary>
        private void grdDefCharSelect_Click(object sender, EventArgs e)
        {
            try
            {
                if (gridView1.GetFocusedDataRow()["FIELD_NAME"].ToString().ToUpper() == "CHECKLIST")
                    lblChecklistMsg.Visible = true;
                else
                    lblChecklistMsg.Visible = false;
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Same check after keyboard navigation in the grid.
        /// </summary>
        private void grdDefCharSelect_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (gridView1.GetFocusedDataRow()["FIELD_NAME"].ToString().ToUpper() == "CHECKLIST")
                    lblChecklistMsg.Visible = true;
                else
                    lblChecklistMsg.Visible = false;
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// Releases the designer components before the base form cleanup.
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
		/// Designer setup: the ten grid columns are bound to query column names, the view allows
		/// multi-row selection, and the event handlers are wired here, including cboChar's
		/// SelectedIndexChanged that drives FillGrid; Load may rebind the NAME column to a
		/// localized field.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDefCharSelect));
            this.grdDefCharSelect = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Type = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Size = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Field = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Is_Name = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdWT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdOT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdQN = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdIO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdQueryField = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiCbWFStage = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.pnlforBtns = new System.Windows.Forms.Panel();
            this.lblChecklistMsg = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtRoutedBy = new System.Windows.Forms.TextBox();
            this.txtRoutedTo = new System.Windows.Forms.TextBox();
            this.btnClearUserGRP = new System.Windows.Forms.Button();
            this.btnSelectUserGRP = new System.Windows.Forms.Button();
            this.lblUserGrp = new System.Windows.Forms.Label();
            this.txtWFName = new System.Windows.Forms.TextBox();
            this.cboWFStage = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSelectWF = new System.Windows.Forms.Button();
            this.btnRemoveWF = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cboChar = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.grdDefCharSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCbWFStage)).BeginInit();
            this.pnlforBtns.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdDefCharSelect
            // 
            resources.ApplyResources(this.grdDefCharSelect, "grdDefCharSelect");
            this.grdDefCharSelect.MainView = this.gridView1;
            this.grdDefCharSelect.Name = "grdDefCharSelect";
            this.grdDefCharSelect.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiCbWFStage});
            this.grdDefCharSelect.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.grdDefCharSelect.Click += new System.EventHandler(this.grdDefCharSelect_Click);
            this.grdDefCharSelect.DoubleClick += new System.EventHandler(this.grdDefCharSelect_DoubleClick);
            this.grdDefCharSelect.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdDefCharSelect_KeyUp);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.NAME,
            this.Type,
            this.Size,
            this.Field,
            this.Is_Name,
            this.grdWT,
            this.grdOT,
            this.grdQN,
            this.grdIO,
            this.grdQueryField});
            this.gridView1.GridControl = this.grdDefCharSelect;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            // 
            // NAME
            // 
            resources.ApplyResources(this.NAME, "NAME");
            this.NAME.FieldName = "CHAR_NAME";
            this.NAME.Name = "NAME";
            this.NAME.OptionsColumn.AllowEdit = false;
            this.NAME.OptionsColumn.AllowFocus = false;
            this.NAME.OptionsColumn.AllowMove = false;
            this.NAME.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // Type
            // 
            resources.ApplyResources(this.Type, "Type");
            this.Type.FieldName = "FIELD_TYPE";
            this.Type.Name = "Type";
            this.Type.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // Size
            // 
            resources.ApplyResources(this.Size, "Size");
            this.Size.FieldName = "FIELD_SIZE";
            this.Size.Name = "Size";
            this.Size.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // Field
            // 
            resources.ApplyResources(this.Field, "Field");
            this.Field.FieldName = "FIELD_NAME";
            this.Field.Name = "Field";
            this.Field.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // Is_Name
            // 
            resources.ApplyResources(this.Is_Name, "Is_Name");
            this.Is_Name.FieldName = "IS_NAME";
            this.Is_Name.Name = "Is_Name";
            this.Is_Name.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdWT
            // 
            resources.ApplyResources(this.grdWT, "grdWT");
            this.grdWT.FieldName = "WRENCH_TABLE";
            this.grdWT.Name = "grdWT";
            this.grdWT.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdOT
            // 
            resources.ApplyResources(this.grdOT, "grdOT");
            this.grdOT.FieldName = "OBJECT_TYPE";
            this.grdOT.Name = "grdOT";
            this.grdOT.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdQN
            // 
            resources.ApplyResources(this.grdQN, "grdQN");
            this.grdQN.FieldName = "QUERY_NAME";
            this.grdQN.Name = "grdQN";
            this.grdQN.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdIO
            // 
            resources.ApplyResources(this.grdIO, "grdIO");
            this.grdIO.FieldName = "INTEGRATED_OBJECT";
            this.grdIO.Name = "grdIO";
            this.grdIO.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdQueryField
            // 
            resources.ApplyResources(this.grdQueryField, "grdQueryField");
            this.grdQueryField.FieldName = "QUERY_FIELD";
            this.grdQueryField.Name = "grdQueryField";
            this.grdQueryField.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpiCbWFStage
            // 
            resources.ApplyResources(this.rpiCbWFStage, "rpiCbWFStage");
            this.rpiCbWFStage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCbWFStage.Buttons"))))});
            this.rpiCbWFStage.Name = "rpiCbWFStage";
            this.rpiCbWFStage.SelectedValueChanged += new System.EventHandler(this.rpiCbWFStage_SelectedValueChanged);
            // 
            // pnlforBtns
            // 
            this.pnlforBtns.Controls.Add(this.lblChecklistMsg);
            this.pnlforBtns.Controls.Add(this.button2);
            this.pnlforBtns.Controls.Add(this.btnSelect);
            resources.ApplyResources(this.pnlforBtns, "pnlforBtns");
            this.pnlforBtns.Name = "pnlforBtns";
            // 
            // lblChecklistMsg
            // 
            this.lblChecklistMsg.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.lblChecklistMsg, "lblChecklistMsg");
            this.lblChecklistMsg.Name = "lblChecklistMsg";
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cboChar);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtRoutedBy);
            this.groupBox1.Controls.Add(this.txtRoutedTo);
            this.groupBox1.Controls.Add(this.btnClearUserGRP);
            this.groupBox1.Controls.Add(this.btnSelectUserGRP);
            this.groupBox1.Controls.Add(this.lblUserGrp);
            this.groupBox1.Controls.Add(this.txtWFName);
            this.groupBox1.Controls.Add(this.cboWFStage);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnSelectWF);
            this.groupBox1.Controls.Add(this.btnRemoveWF);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // txtRoutedBy
            // 
            resources.ApplyResources(this.txtRoutedBy, "txtRoutedBy");
            this.txtRoutedBy.Name = "txtRoutedBy";
            this.txtRoutedBy.ReadOnly = true;
            // 
            // txtRoutedTo
            // 
            resources.ApplyResources(this.txtRoutedTo, "txtRoutedTo");
            this.txtRoutedTo.Name = "txtRoutedTo";
            this.txtRoutedTo.ReadOnly = true;
            // 
            // btnClearUserGRP
            // 
            resources.ApplyResources(this.btnClearUserGRP, "btnClearUserGRP");
            this.btnClearUserGRP.Name = "btnClearUserGRP";
            this.btnClearUserGRP.Click += new System.EventHandler(this.btnClearUserGRP_Click);
            // 
            // btnSelectUserGRP
            // 
            resources.ApplyResources(this.btnSelectUserGRP, "btnSelectUserGRP");
            this.btnSelectUserGRP.Name = "btnSelectUserGRP";
            this.btnSelectUserGRP.Click += new System.EventHandler(this.btnSelectUserGRP_Click);
            // 
            // lblUserGrp
            // 
            resources.ApplyResources(this.lblUserGrp, "lblUserGrp");
            this.lblUserGrp.Name = "lblUserGrp";
            // 
            // txtWFName
            // 
            resources.ApplyResources(this.txtWFName, "txtWFName");
            this.txtWFName.Name = "txtWFName";
            // 
            // cboWFStage
            // 
            this.cboWFStage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWFStage.FormattingEnabled = true;
            resources.ApplyResources(this.cboWFStage, "cboWFStage");
            this.cboWFStage.Name = "cboWFStage";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnSelectWF
            // 
            resources.ApplyResources(this.btnSelectWF, "btnSelectWF");
            this.btnSelectWF.Name = "btnSelectWF";
            this.btnSelectWF.Click += new System.EventHandler(this.btnSelectWFT_Click);
            // 
            // btnRemoveWF
            // 
            resources.ApplyResources(this.btnRemoveWF, "btnRemoveWF");
            this.btnRemoveWF.Name = "btnRemoveWF";
            this.btnRemoveWF.Click += new System.EventHandler(this.btnRemoveWFTeam_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cboChar
            // 
            this.cboChar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboChar.FormattingEnabled = true;
            resources.ApplyResources(this.cboChar, "cboChar");
            this.cboChar.Name = "cboChar";
            this.cboChar.SelectedIndexChanged += new System.EventHandler(this.cboChar_SelectedIndexChanged);
            this.cboChar.TextChanged += new System.EventHandler(this.cboChar_TextChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.grdDefCharSelect);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // frmDefCharSelect
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlforBtns);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDefCharSelect";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmDefCharSelect_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdDefCharSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCbWFStage)).EndInit();
            this.pnlforBtns.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

	
	}
}
