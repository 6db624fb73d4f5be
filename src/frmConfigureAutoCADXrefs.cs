/*
 * Lets a user choose a default genealogy and sheet size, and stores them either on the current
 * login's USER_MSTR row (when EnumXrefType is AutoCAD) or in the shared DOC_LINK_DEFAULTS table.
 * On load, HandleLinkLoad reads the stored default and the sheet-size list in one GetData call,
 * binds cboSS and, when a genealogy key is stored, fills the xtlGenealogy tree. The genealogy
 * button picks another genealogy, replacing iSelectedGenealogyID and presetting the sheet size
 * from it. OK writes both values back and Remove clears them after confirmation. EnumXrefType is
 * read during load, so it must be set before the form is shown.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.Common;

namespace Document
{
	public class frmConfigureAutoCADXrefs : System.Windows.Forms.Form
	{
		/// <summary>
		/// Tool object passed in by the caller and used for data access, status messages, the login
		/// name and error logging.
		/// </summary>
		private Shared.Tools oTools;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox cboSS;
		private Shared.Enumerators.XrefGenelogyOrgin enumXrefType;
		private System.Windows.Forms.Label lblSheetSize;
		private System.Windows.Forms.Button btnSelectDocType;
		private System.Windows.Forms.Button btnSelectDocCategory;
		private System.Windows.Forms.TextBox txtCD;
		/// <summary>
		/// Chooses where settings live: AutoCAD selects this user's USER_MSTR row, and any other
		/// value selects DOC_LINK_DEFAULTS and also brings in the admin check during load.
		/// </summary>
		public Shared.Enumerators.XrefGenelogyOrgin EnumXrefType
		{
			get { return enumXrefType; }
			set { enumXrefType = value; }
		}
		/// <summary>
		/// Genealogy key to save, with 0 meaning none. It is set from the stored default on load
		/// and replaced by the picker, which receives it by reference.
		/// </summary>
		private int iSelectedGenealogyID = 0;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtTD;
		private System.Windows.Forms.TextBox txtCC;
		private System.Windows.Forms.TextBox txtTC;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnRemoveDefaults;
		private System.Windows.Forms.Button btnGenealogy;
		private DevExpress.XtraTreeList.TreeList xtlGenealogy;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnGenoKey;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnParentGenoKey;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnObject;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnLevelNumber;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnLevelCode;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnLevelDescription;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnIsHiddenInTree;
		private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnSelectLevel;
		/// <summary>
		/// Becomes true only when a stored key was found and its tree loaded; if it is still false
		/// after load, the Remove button is disabled.
		/// </summary>
		private bool IsDefaultsExists = false;
		/// <summary>
		/// Filled by HandleLinkLoad: table 0 holds the stored default (GENO_KEY, SHT_SIZE) and
		/// table 1 the sheet sizes bound to cboSS.
		/// </summary>
		private System.Data.DataSet oDsConfigData = new DataSet();
		private System.ComponentModel.IContainer components = null;

		public frmConfigureAutoCADXrefs(ref Shared.Tools roTools)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			oTools = roTools;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		#region Merge GEI
		private void frmConfigureAutoCADXrefs_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Binds the stored settings first; any failure there is shown, logged and followed
				// by a queued Close inside HandleLinkLoad itself.
				HandleLinkLoad();
				Shared.CWEIManager c = null;
				object refObject = null;

				c = new Shared.CWEIManager(ref oTools);
				refObject = this;
				string strTag = string.Empty;

				// The return value is not acted on.
				if (c.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref refObject, ref strTag) == 1)
				{

				}
			}
			catch (System.Exception)
			{
				throw;
			}

		}
		#endregion
		#region Private Events Handlers
		
		private void btnSelectDocCategory_Click(object sender, System.EventArgs e)
		{
			
		}

		private void btnSelectDocType_Click(object sender, System.EventArgs e)
		{
			
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// SaveDefaultSettings shows and logs its own errors and closes the form only when
				// every statement succeeds.
				SaveDefaultSettings();
			}
			catch( System.Exception )
			{
				throw;
			}
		}

		private void btnRemoveDefaults_Click(object sender, System.EventArgs e)
		{
			try
			{
				RemoveDefaults();
			}
			catch( System.Exception )
			{
				throw;
			}
		}

		private void btnGenealogy_Click(object sender, System.EventArgs e)
		{
			try
			{
				DataTable dt = new DataTable();
				string strmessage = string.Empty;
				Search.CommomSearch oCSearch = new Search.CommomSearch(ref oTools);
				
				// Get_Genealogy updates iSelectedGenealogyID by reference and fills dt; only a
				// result of 1 rebuilds the tree, so any other result leaves the previous tree in
				// place.
				if (oCSearch.Get_Genealogy(Shared.Enumerators.Objects.Document, ref iSelectedGenealogyID, ref dt, ref strmessage, false) == 1)
				{
					xtlGenealogy.Nodes.Clear();
					// Key and parent field names let the TreeList build the hierarchy from the
					// flat rows; they are set before DataSource so the rebind uses them.
					xtlGenealogy.KeyFieldName = "GENO_KEy";//1
					xtlGenealogy.ParentFieldName = "PARENT_GENO_KEy";
					xtlGenealogy.DataSource = dt.DefaultView;
					if(xtlGenealogy.FocusedNode != null)
						xtlGenealogy.FocusedNode.Expanded = true;
					xtlGenealogy.Tag =null;
					xtlGenealogy.Tag = iSelectedGenealogyID;
					// Presets cboSS to the sheet size recorded for the newly chosen genealogy.
					ShowGenealogySheetSize(iSelectedGenealogyID);
				}
			}
			catch( System.Exception err )
			{
				// The error is shown first and then logged; a failure while logging is swallowed
				// so it cannot replace the original message.
				MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(err.ToString(), err.Message, "btnGenealogy_Click", this.Name, Shared.Enumerators.ProductArea.Document.ToString());
				}
				catch 
				{
				}
			}
			
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Close();
			}
			catch
			{
			}
		}
		#endregion

		#region Public member functions
		private string GetSqlLoginName()
		{
			// Doubles single quotes so the name fits inside the N'...' literals, e.g. ab'c becomes
			// ab''c; a null login becomes an empty string.
			return (oTools.LoginName ?? string.Empty).Replace("'", "''");
		}

		private void HandleLinkLoad()
		{
			try
			{
				oTools.Msg("Initilising...");
				string strErrorMsg = string.Empty;
				LevelManager.LevelTools oLTools = new LevelManager.LevelTools(ref oTools);

				DataTable dtCombinations = new DataTable();
				iSelectedGenealogyID = 0;
				// Both queries go into one GetData call, so the result tables come back in this
				// order: 0 for the stored default, 1 for sheet sizes.
				string[] sSQL = new string[2];
				xtlGenealogy.Tag = null;

				//CR :5130693,If mode is not autocad save (cm easysave) button
				WSecurity.Tools oSTool = new WSecurity.Tools(ref oTools);
				//5129894 isssue : security added for if admin then only access
				if (EnumXrefType != Shared.Enumerators.XrefGenelogyOrgin.AutoCAD && oSTool.GetAdminAccess(oTools.CompileSQL(oTools.LoginName), ref strErrorMsg) < 1)
				{
					// Outside AutoCAD mode, unless GetAdminAccess returns 1 or more, the editing
					// controls are disabled; the genealogy and exit buttons stay active.
					btnOK.Enabled = false;
					btnRemoveDefaults.Enabled = false;
					btnSelectDocCategory.Enabled = false;
					btnSelectDocType.Enabled = false;
					cboSS.Enabled = false;
				}
				// AutoCAD mode reads only this user's row; the other mode reads the whole
				// DOC_LINK_DEFAULTS table, of which only the first row is used.
				if(EnumXrefType == Shared.Enumerators.XrefGenelogyOrgin.AutoCAD)
				{
					sSQL[0] = "*,SELECT USER_MSTR.XREF_GENO_KEY AS GENO_KEY,USER_MSTR.XREF_SHT_SIZE AS SHT_SIZE  FROM USER_MSTR LEFT OUTER JOIN  DOC_SIZE_MSTR ON USER_MSTR.XREF_SHT_SIZE = DOC_SIZE_MSTR.SHT_SIZE WHERE USER_MSTR.LOGIN_NAME =  N'" + GetSqlLoginName() +"'";
				}
				else
				{
				sSQL[0] = "*,SELECT DOC_LINK_DEFAULTS.GENO_KEY,DOC_LINK_DEFAULTS.SHT_SIZE FROM DOC_LINK_DEFAULTS LEFT OUTER JOIN DOC_SIZE_MSTR ON DOC_LINK_DEFAULTS.SHT_SIZE = DOC_SIZE_MSTR.SHT_SIZE";
				}
				// The UNION adds a row of NULLs so the list offers an empty choice; UNION drops
				// duplicates, so only one such row remains however many sizes exist.
				sSQL[1] = "*, SELECT SHT_SIZE, SHT_DESC FROM DOC_SIZE_MSTR UNION SELECT NULL,NULL FROM DOC_SIZE_MSTR ORDER BY SHT_DESC" ;
			
				if (oTools.GetData(oTools.Native, sSQL, ref oDsConfigData, ref strErrorMsg) < 1)
					throw new System.Exception(strErrorMsg);

				// GetData can report success and still return nothing, and the indexing below
				// needs the tables.
				if (oDsConfigData==null || oDsConfigData.Tables.Count == 0)
					throw new Exception("Failed to read configuration details from server");
				//Bind the sheet sizes
				cboSS.ValueMember = "SHT_SIZE";
				cboSS.DisplayMember = "SHT_DESC";
				// Binding selects the first item on its own, so the index is reset to -1 to start
				// with no selection.
				cboSS.DataSource = oDsConfigData.Tables[1].DefaultView;
				cboSS.SelectedIndex = -1;

				if(oDsConfigData.Tables[0].Rows.Count > 0 )
				{
					// A NULL SHT_SIZE prints as an empty string and leaves no selection; otherwise
					// the stored number is selected by value.
					if(oDsConfigData.Tables[0].Rows[0]["SHT_SIZE"].ToString() != string.Empty)
						cboSS.SelectedValue = Convert.ToInt32(oDsConfigData.Tables[0].Rows[0]["SHT_SIZE"].ToString());
					else
						cboSS.SelectedIndex = -1;
					if(oDsConfigData.Tables[0].Rows[0]["GENO_KEY"].ToString() != "")
					{
						iSelectedGenealogyID = Convert.ToInt32(oDsConfigData.Tables[0].Rows[0]["GENO_KEY"].ToString());
					}
					// Only a positive key loads a tree; 0 or an empty column leaves it empty, so
					// OK will later demand a genealogy.
					if (iSelectedGenealogyID > 0)
					{
						if (oLTools.GetSelectedGenealogy(Shared.Enumerators.Objects.Document, iSelectedGenealogyID,  ref dtCombinations,ref strErrorMsg) == 1) 
						{
							xtlGenealogy.Nodes.Clear();
							xtlGenealogy.Tag = null;
							xtlGenealogy.Tag = iSelectedGenealogyID;
							xtlGenealogy.KeyFieldName = "GENO_KEy";//1
							xtlGenealogy.ParentFieldName = "PARENT_GENO_KEy";
							xtlGenealogy.DataSource = dtCombinations.DefaultView;
							if(xtlGenealogy.FocusedNode != null)
							{
								xtlGenealogy.FocusedNode.Expanded = true;
							}
							
							IsDefaultsExists = true;
						}
						else
						{
							// A stored key whose genealogy cannot be read aborts the whole load,
							// and the catch below then closes the form.
							throw new Exception("Failed to read genealogy details from server");
						}
					}
				}
				if(!IsDefaultsExists)
					btnRemoveDefaults.Enabled =false;
				oTools.Msg();
			}
			catch( System.Exception err )
			{
				MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(err.ToString(), err.Message, "HandleLinkLoad", this.Name, Shared.Enumerators.ProductArea.Document.ToString());
				}
				catch 
				{
				}
				// On any load failure the form is closed, so it never stays open with partly
				// bound data.
				BeginInvoke(new MethodInvoker(Close));
			}
			
			
		}

		private void SaveDefaultSettings()
		{
			try
			{
				oTools.Msg("Saving your settings...");
				// An empty tree means no genealogy was loaded or chosen, so saving stops here with
				// a prompt.
				if(xtlGenealogy.Nodes.Count == 0)
				{
					xtlGenealogy.Focus();
					throw new System.Exception("Please select a Genealogy.");
				}
				
				string strmessage = string.Empty;
				string[] sSQL = new string[1];				
				string[] sAffectedRows = new string[1];
					
				string sSheetSize = string.Empty;
				// Both the NULL list row (DBNull value) and no selection are written as SQL NULL;
				// any other value goes into the statement unquoted as a number.
				if(cboSS.SelectedValue == DBNull.Value || cboSS.SelectedIndex == -1)
				{
					sSheetSize = "NULL";
				}
				else
				{
					sSheetSize = cboSS.SelectedValue.ToString();
				}
				
				//CR :5130693,If mode is not autocad save CM easy save
				if(EnumXrefType == Shared.Enumerators.XrefGenelogyOrgin.AutoCAD)
				{
					sSQL[0] = "UPDATE USER_MSTR SET  XREF_GENO_KEY = " + iSelectedGenealogyID.ToString() + ",  XREF_SHT_SIZE = " + sSheetSize + " WHERE LOGIN_NAME =  N'" + GetSqlLoginName() +"'";
					if (oTools.ExecuteSQL(oTools.Native, sSQL, ref sAffectedRows, ref strmessage)  < 1)
						throw new System.Exception(strmessage);
				}
				else
				{
					sSQL[0] = "UPDATE DOC_LINK_DEFAULTS SET GENO_KEY = " + iSelectedGenealogyID.ToString() + ", SHT_SIZE = " + sSheetSize;
					if (oTools.ExecuteSQL(oTools.Native, sSQL, ref sAffectedRows, ref strmessage)  < 1)
						throw new System.Exception(strmessage);
				
					// The UPDATE has no WHERE, so it sets every existing row; zero affected rows
					// means the table is empty, and one row is inserted instead. Example: on an
					// empty table the UPDATE reports 0 and the INSERT adds (key, size).
					if(Convert.ToInt32(sAffectedRows[0].ToString()) == 0)
					{
						sSQL[0] = "INSERT INTO DOC_LINK_DEFAULTS (GENO_KEY, SHT_SIZE) VALUES(" + iSelectedGenealogyID.ToString() + ", " + sSheetSize + ")";
						if (oTools.ExecuteSQL(oTools.Native, sSQL, ref sAffectedRows, ref strmessage)  < 1)
							throw new System.Exception(strmessage);
					}
				}
				// Reached only after every statement succeeded; on any error the form stays open
				// for another try.
				Close();
			}
			catch( System.Exception err )
			{
				MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(err.ToString(), err.Message, "SaveDefaultSettings", this.Name, Shared.Enumerators.ProductArea.Document.ToString());
				}
				catch 
				{
				}
			}
			finally
			{
				// Clears the status text whatever the outcome.
				oTools.Msg();
			}
		}

		private void RemoveDefaults()
		{
			try
			{
				oTools.Msg("Saving your settings...");
				
				string strmessage = string.Empty;
				string[] sSQL = new string[1];				
				string[] sAffectedRows = new string[1];

				// The default button is No; any answer other than Yes returns without touching the
				// data.
				if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_279"),oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
					return;

				//CR :5130693,If mode is not autocad save CM easy save
				if(EnumXrefType == Shared.Enumerators.XrefGenelogyOrgin.AutoCAD)
				{
					// AutoCAD mode nulls only this user's two columns, while the other mode
					// deletes every shared row.
					sSQL[0] = "UPDATE USER_MSTR SET  XREF_GENO_KEY = NULL, XREF_SHT_SIZE = NULL WHERE LOGIN_NAME =  N'" + GetSqlLoginName() +"'";
				}
				else
				{
					sSQL[0] = "DELETE FROM DOC_LINK_DEFAULTS";
				}
				if (oTools.ExecuteSQL(oTools.Native, sSQL, ref sAffectedRows, ref strmessage)  < 1)
					throw new System.Exception(strmessage);
		
				// Disposes the form once removal has succeeded; on error it stays open.
				Dispose();
			}
			catch( System.Exception err )
			{
				MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(err.ToString(), err.Message, "RemoveDefaults", this.Name, Shared.Enumerators.ProductArea.Document.ToString());
				}
				catch 
				{
				}
			}
		}

		/// <summary>
		/// Looks up the sheet size that DP_LEVEL_DOC records for the genealogy and selects the list
		/// item with a matching description.
		/// </summary>
		private void ShowGenealogySheetSize(int iGenKey)
		{
			//Get current genealogy drawing size	
			string[] sSQL = new string[1];
			int iResult = -1;

			string strmessage = string.Empty;
			DataSet oDSPreDefSheetInfo  = new DataSet();
			
			if(cboSS.Items.Count > 0 )
			{
				// Index 0 stays selected when the lookup returns no row or fails, since iResult is
				// not checked.
				cboSS.SelectedIndex = 0;
				sSQL[0] = "*,SELECT SHEET_SIZE_ID,SHT_DESC FROM DP_LEVEL_DOC INNER JOIN DOC_SIZE_MSTR ON DP_LEVEL_DOC.SHEET_SIZE_ID=DOC_SIZE_MSTR.SHT_SIZE WHERE GENO_KEY=" + iGenKey.ToString();
				iResult = oTools.GetData(oTools.Native, sSQL, ref oDSPreDefSheetInfo, ref strmessage);
				
				if(oDSPreDefSheetInfo != null && oDSPreDefSheetInfo.Tables.Count > 0 && oDSPreDefSheetInfo.Tables[0].Rows.Count > 0)
				{
					//CR for UNDEFINED IN DROP DOWN , if no sheet size attached to genealogy.
					if(cboSS.Items.Count > 0 )
					{
						// FindString matches the start of an item's text, ignoring case, and
						// returns -1 when nothing matches, which leaves cboSS with no selection.
						int cboIndex = cboSS.FindString(oDSPreDefSheetInfo.Tables[0].Rows[0]["SHT_DESC"].ToString());
						cboSS.SelectedIndex = cboIndex;
					}
				}
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfigureAutoCADXrefs));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.xtlGenealogy = new DevExpress.XtraTreeList.TreeList();
			this.treeListColumnGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnParentGenoKey = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnObject = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnLevelNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnLevelCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnLevelDescription = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnIsHiddenInTree = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.treeListColumnSelectLevel = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.btnGenealogy = new System.Windows.Forms.Button();
			this.cboSS = new System.Windows.Forms.ComboBox();
			this.lblSheetSize = new System.Windows.Forms.Label();
			this.btnSelectDocType = new System.Windows.Forms.Button();
			this.btnSelectDocCategory = new System.Windows.Forms.Button();
			this.txtCD = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txtTD = new System.Windows.Forms.TextBox();
			this.txtCC = new System.Windows.Forms.TextBox();
			this.txtTC = new System.Windows.Forms.TextBox();
			this.btnExit = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnRemoveDefaults = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.xtlGenealogy)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.xtlGenealogy);
			this.groupBox1.Controls.Add(this.btnGenealogy);
			this.groupBox1.Controls.Add(this.cboSS);
			this.groupBox1.Controls.Add(this.lblSheetSize);
			this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// xtlGenealogy
			// 
			this.xtlGenealogy.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnGenoKey,
            this.treeListColumnParentGenoKey,
            this.treeListColumnObject,
            this.treeListColumnLevelNumber,
            this.treeListColumnLevelCode,
            this.treeListColumnLevelDescription,
            this.treeListColumnIsHiddenInTree,
            this.treeListColumnSelectLevel});
			resources.ApplyResources(this.xtlGenealogy, "xtlGenealogy");
			this.xtlGenealogy.Name = "xtlGenealogy";
			this.xtlGenealogy.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.xtlGenealogy.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.xtlGenealogy.OptionsView.ShowHorzLines = false;
			this.xtlGenealogy.OptionsView.ShowIndicator = false;
			this.xtlGenealogy.OptionsView.ShowRoot = false;
			// 
			// treeListColumnGenoKey
			// 
			resources.ApplyResources(this.treeListColumnGenoKey, "treeListColumnGenoKey");
			this.treeListColumnGenoKey.FieldName = "GENO_KEY";
			this.treeListColumnGenoKey.Name = "treeListColumnGenoKey";
			this.treeListColumnGenoKey.OptionsColumn.AllowEdit = false;
			this.treeListColumnGenoKey.OptionsColumn.AllowFocus = false;
			this.treeListColumnGenoKey.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumnGenoKey.OptionsColumn.AllowSort = false;
			this.treeListColumnGenoKey.OptionsColumn.FixedWidth = true;
			this.treeListColumnGenoKey.OptionsColumn.ReadOnly = true;
			this.treeListColumnGenoKey.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumnParentGenoKey
			// 
			resources.ApplyResources(this.treeListColumnParentGenoKey, "treeListColumnParentGenoKey");
			this.treeListColumnParentGenoKey.FieldName = "PARENT_GENO_KEY";
			this.treeListColumnParentGenoKey.Name = "treeListColumnParentGenoKey";
			this.treeListColumnParentGenoKey.OptionsColumn.AllowEdit = false;
			this.treeListColumnParentGenoKey.OptionsColumn.AllowFocus = false;
			this.treeListColumnParentGenoKey.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumnParentGenoKey.OptionsColumn.AllowSort = false;
			this.treeListColumnParentGenoKey.OptionsColumn.FixedWidth = true;
			this.treeListColumnParentGenoKey.OptionsColumn.ReadOnly = true;
			this.treeListColumnParentGenoKey.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumnObject
			// 
			resources.ApplyResources(this.treeListColumnObject, "treeListColumnObject");
			this.treeListColumnObject.FieldName = "OBJECT";
			this.treeListColumnObject.Name = "treeListColumnObject";
			this.treeListColumnObject.OptionsColumn.AllowEdit = false;
			this.treeListColumnObject.OptionsColumn.AllowFocus = false;
			this.treeListColumnObject.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumnObject.OptionsColumn.AllowSort = false;
			this.treeListColumnObject.OptionsColumn.FixedWidth = true;
			this.treeListColumnObject.OptionsColumn.ReadOnly = true;
			this.treeListColumnObject.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumnLevelNumber
			// 
			resources.ApplyResources(this.treeListColumnLevelNumber, "treeListColumnLevelNumber");
			this.treeListColumnLevelNumber.FieldName = "LEVEL_NUMBER";
			this.treeListColumnLevelNumber.Name = "treeListColumnLevelNumber";
			this.treeListColumnLevelNumber.OptionsColumn.AllowEdit = false;
			this.treeListColumnLevelNumber.OptionsColumn.AllowFocus = false;
			this.treeListColumnLevelNumber.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumnLevelNumber.OptionsColumn.AllowSort = false;
			this.treeListColumnLevelNumber.OptionsColumn.FixedWidth = true;
			this.treeListColumnLevelNumber.OptionsColumn.ReadOnly = true;
			this.treeListColumnLevelNumber.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumnLevelCode
			// 
			resources.ApplyResources(this.treeListColumnLevelCode, "treeListColumnLevelCode");
			this.treeListColumnLevelCode.FieldName = "LEVEL_CODE";
			this.treeListColumnLevelCode.Name = "treeListColumnLevelCode";
			this.treeListColumnLevelCode.OptionsColumn.AllowEdit = false;
			this.treeListColumnLevelCode.OptionsColumn.AllowFocus = false;
			this.treeListColumnLevelCode.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumnLevelCode.OptionsColumn.ReadOnly = true;
			this.treeListColumnLevelCode.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumnLevelDescription
			// 
			resources.ApplyResources(this.treeListColumnLevelDescription, "treeListColumnLevelDescription");
			this.treeListColumnLevelDescription.FieldName = "LEVEL_DESCRIPTION";
			this.treeListColumnLevelDescription.Name = "treeListColumnLevelDescription";
			this.treeListColumnLevelDescription.OptionsColumn.AllowEdit = false;
			this.treeListColumnLevelDescription.OptionsColumn.AllowFocus = false;
			this.treeListColumnLevelDescription.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumnLevelDescription.OptionsColumn.ReadOnly = true;
			this.treeListColumnLevelDescription.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumnIsHiddenInTree
			// 
			resources.ApplyResources(this.treeListColumnIsHiddenInTree, "treeListColumnIsHiddenInTree");
			this.treeListColumnIsHiddenInTree.FieldName = "IS_HIDDEN_IN_TREE";
			this.treeListColumnIsHiddenInTree.Name = "treeListColumnIsHiddenInTree";
			this.treeListColumnIsHiddenInTree.OptionsColumn.AllowEdit = false;
			this.treeListColumnIsHiddenInTree.OptionsColumn.AllowFocus = false;
			this.treeListColumnIsHiddenInTree.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumnIsHiddenInTree.OptionsColumn.AllowSort = false;
			this.treeListColumnIsHiddenInTree.OptionsColumn.FixedWidth = true;
			this.treeListColumnIsHiddenInTree.OptionsColumn.ReadOnly = true;
			this.treeListColumnIsHiddenInTree.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// treeListColumnSelectLevel
			// 
			resources.ApplyResources(this.treeListColumnSelectLevel, "treeListColumnSelectLevel");
			this.treeListColumnSelectLevel.FieldName = "GENEALOGY_COMBINATION";
			this.treeListColumnSelectLevel.Name = "treeListColumnSelectLevel";
			this.treeListColumnSelectLevel.OptionsColumn.AllowEdit = false;
			this.treeListColumnSelectLevel.OptionsColumn.AllowFocus = false;
			this.treeListColumnSelectLevel.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.treeListColumnSelectLevel.OptionsColumn.ReadOnly = true;
			this.treeListColumnSelectLevel.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// btnGenealogy
			// 
			resources.ApplyResources(this.btnGenealogy, "btnGenealogy");
			this.btnGenealogy.Name = "btnGenealogy";
			this.btnGenealogy.Click += new System.EventHandler(this.btnGenealogy_Click);
			// 
			// cboSS
			// 
			this.cboSS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSS.FormattingEnabled = true;
			resources.ApplyResources(this.cboSS, "cboSS");
			this.cboSS.Name = "cboSS";
			// 
			// lblSheetSize
			// 
			this.lblSheetSize.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.lblSheetSize, "lblSheetSize");
			this.lblSheetSize.Name = "lblSheetSize";
			// 
			// btnSelectDocType
			// 
			resources.ApplyResources(this.btnSelectDocType, "btnSelectDocType");
			this.btnSelectDocType.Name = "btnSelectDocType";
			this.btnSelectDocType.Click += new System.EventHandler(this.btnSelectDocType_Click);
			// 
			// btnSelectDocCategory
			// 
			resources.ApplyResources(this.btnSelectDocCategory, "btnSelectDocCategory");
			this.btnSelectDocCategory.Name = "btnSelectDocCategory";
			this.btnSelectDocCategory.Click += new System.EventHandler(this.btnSelectDocCategory_Click);
			// 
			// txtCD
			// 
			resources.ApplyResources(this.txtCD, "txtCD");
			this.txtCD.Name = "txtCD";
			this.txtCD.ReadOnly = true;
			this.txtCD.TabStop = false;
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
			// label3
			// 
			this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label4
			// 
			this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// txtTD
			// 
			resources.ApplyResources(this.txtTD, "txtTD");
			this.txtTD.Name = "txtTD";
			this.txtTD.ReadOnly = true;
			this.txtTD.TabStop = false;
			// 
			// txtCC
			// 
			resources.ApplyResources(this.txtCC, "txtCC");
			this.txtCC.Name = "txtCC";
			this.txtCC.ReadOnly = true;
			this.txtCC.TabStop = false;
			// 
			// txtTC
			// 
			resources.ApplyResources(this.txtTC, "txtTC");
			this.txtTC.Name = "txtTC";
			this.txtTC.ReadOnly = true;
			this.txtTC.TabStop = false;
			// 
			// btnExit
			// 
			resources.ApplyResources(this.btnExit, "btnExit");
			this.btnExit.Name = "btnExit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnRemoveDefaults
			// 
			resources.ApplyResources(this.btnRemoveDefaults, "btnRemoveDefaults");
			this.btnRemoveDefaults.Name = "btnRemoveDefaults";
			this.btnRemoveDefaults.Click += new System.EventHandler(this.btnRemoveDefaults_Click);
			// 
			// frmConfigureAutoCADXrefs
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnRemoveDefaults);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnSelectDocType);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnSelectDocCategory);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtCD);
			this.Controls.Add(this.txtCC);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtTC);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtTD);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmConfigureAutoCADXrefs";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmConfigureAutoCADXrefs_Load);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.xtlGenealogy)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
