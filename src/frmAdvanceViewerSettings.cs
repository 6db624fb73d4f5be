/*
 * A Windows Forms dialog that loads file-type rows, joined with their file signatures, plus a list
 * of viewers into a DevExpress tree list, and lets the user pick a viewer mode, a custom
 * application and a signature for each type. FillFileTypes fills the shared DataSet oDsFileType,
 * whose first table drives the grid and whose second table fills the viewer combo, and it keeps a
 * copy in oDsFileTypeDupe. Grid edits are written straight into the rows and committed locally
 * with AcceptChanges. Only Save (one UPDATE per row) and Delete (one DELETE) reach the database,
 * both through oTools.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Shared;
using WMsg;
 
namespace Document
{
	/// <summary>
	/// Every handler reads and writes oDsFileType.Tables[0], so FillFileTypes must have run (it
	/// runs in Load) before any toolbar or grid handler fires.
	/// </summary>
	public class frmAdvanceViewerSettings : System.Windows.Forms.Form
	{
        #region "  Constructor  "
        #region " Variables "
        /// <summary>
        /// Holds two tables: 0 is the file types keyed on FILE_TYPE_ID, and 1 is the CONFIG_VIEWER
        /// rows. Several methods replace this reference outright.
        /// </summary>
        private DataSet oDsFileType;
		/// <summary>
		/// A snapshot of oDsFileType. It is refreshed after a load, a delete and a successful save,
		/// and SearchFileType copies from it.
		/// </summary>
		private DataSet oDsFileTypeDupe;
		private Shared.Tools oTools=null;
		#endregion
		/// <summary>
		/// The shared tools object is stored before InitializeComponent, so it is set before any
		/// later handler runs.
		/// </summary>
		public frmAdvanceViewerSettings(ref Shared.Tools roTools)
		{
			oTools = roTools;
            InitializeComponent();
        }
	    #endregion
		#region " Tool strip onclick events "
		private void frmAdvanceViewerSettings_Load(object sender, System.EventArgs e)
		{
			try
				{
                // The select-all box is hidden, so CheckWinSettings cannot be reached through it
                // while it stays hidden.
                chkSelectAll.Visible = false;
                
                // Data is loaded before Localise and the manager setup, so a failure in those
                // later steps still leaves a filled grid.
                FillFileTypes();

                Localise();
                System.Windows.Forms.Cursor.Current = Cursors.Default;

				CWEIManager oCWEIManager =null;
				object oParentWindow = null;
				oCWEIManager= new CWEIManager(ref oTools);
				oParentWindow=this;				
				string sCulture =string.Empty;
				// A return of 1 leads to no extra work. Any exception in Load is caught and
				// ignored, so the form opens anyway.
				if(oCWEIManager.Initialise (System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name,this.Name , ref oParentWindow, ref sCulture)==1)
				{
				}
			}
			catch
			{

			}
		}
		private void chkSelectAll_Click(object sender, System.EventArgs e)
		{
			if (chkSelectAll.Checked)
			{
				this.CheckWinSettings(true);
			}
			else
			{
				this.CheckWinSettings(false);
			}
		}
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            this.SearchFileType();
        }
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// NewRow only creates a detached row with the table's schema. The entry form gets both
			// the row and the set, and the AcceptChanges after the dialog commits whatever the
			// form changed in the set.
			DataRow oDr = oDsFileType.Tables[0].NewRow();
			frmFileTypeMasterEntry oFrmFileTypeMasterEntry  = new frmFileTypeMasterEntry(ref oTools,ref oDr,ref oDsFileType );
			 oFrmFileTypeMasterEntry.StartPosition=FormStartPosition.CenterScreen; 
			oFrmFileTypeMasterEntry.ShowDialog();
		    oDsFileType.AcceptChanges();
		}
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			int iId = 0;
			int iRes = 0;
			string sErr = string.Empty;
            System.Data.DataRow oDrFileType = null;
			try
			{
                if (xtlFileType.Nodes.Count == 0) return;

                if (xtlFileType.Selection.Count == 0) return;

                // Selection[0] is the row acted on. Scrolling it into view lets the user see which
                // type the confirmation refers to.
                if (xtlFileType.Selection[0] != null) xtlFileType.MakeNodeVisible(xtlFileType.Selection[0]);

				if (MessageBox.Show(MsgManager.GetMessage("M_214"),  oTools.ApplicationName , MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.Yes)
				{
                    iId = Convert.ToInt32(xtlFileType.Selection[0]["FILE_TYPE_ID"].ToString());
					// The database row is removed first. The local row is dropped only when
					// RemoveFileType returns 1, so a failed delete leaves the grid unchanged.
					iRes = this.RemoveFileType(iId,ref sErr);
					if (iRes ==1)
					{
						// Find works because FillFileTypes set FILE_TYPE_ID as the primary key.
						// After Delete, AcceptChanges detaches the row, and the snapshot is taken
						// again so a later search does not bring it back.
						oDrFileType = oDsFileType.Tables[0].Rows.Find(iId);
						if (oDrFileType != null)
						{
							oDrFileType.Delete();
							oDsFileType.AcceptChanges();
							oDsFileTypeDupe = null;
							oDsFileTypeDupe = oDsFileType.Copy();
							oDsFileTypeDupe.AcceptChanges();
						}

						MessageBox.Show(MsgManager.GetMessage("M_1746"),  oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
						MessageBox.Show(sErr,  oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch(Exception ex)
			{
				// An exception whose message is empty is neither shown nor logged.
				if (ex.Message != "")
				{
					MessageBox.Show(ex.Message ,  oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					try {oTools.ErrorLog(ex.ToString(), ex.Message, "btnDelete_Click", this.Name, "Document" );}catch{}
				}
			}
		}
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			int iId = 0;
			DataSet oDsEdit = new DataSet();
			DataRow oDr = null;
			try
			{			
				 if (this.xtlFileType.Nodes.Count == 0) return ;
                if (xtlFileType.Selection[0] != null) xtlFileType.MakeNodeVisible(xtlFileType.Selection[0]);

                // The edit form gets the row found by key. A null row is passed if the ID is
                // missing from the table.
                iId = Convert.ToInt32(xtlFileType.Selection[0]["FILE_TYPE_ID"].ToString());
				oDsEdit = null;
				oDr = oDsFileType.Tables[0].Rows.Find(iId);
				frmFileTypeMasterEntry oFrmFileTypeMasterEntry  =new frmFileTypeMasterEntry(ref oTools, ref oDr ,ref oDsFileType);
				oFrmFileTypeMasterEntry.StartPosition=FormStartPosition.CenterScreen; 
				oFrmFileTypeMasterEntry.ShowDialog();
				oDsFileType.AcceptChanges();
				// The list is reloaded from the database after the dialog, so the grid shows
				// stored values rather than local edits.
				this.FillFileTypes();				
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message ,  oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				try {oTools.ErrorLog(ex.ToString(), ex.Message, "btnEdit_Click", this.Name, "Document" );}catch{}
			}
			finally
			{
                oDsEdit = null;
				oDr = null;
			}
		}
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            int iRes = 0;
            string sErr = string.Empty;

            try
            {
                if (oDsFileType.Tables[0].Rows.Count < 1)
                {
                    return;
                }
               
                // On success the snapshot is taken from the saved set, so SearchFileType restores
                // the saved state.
                iRes = this.SaveAll(ref oDsFileType, ref sErr);

                if (iRes ==1)
                {
                    oDsFileTypeDupe = null;
                    oDsFileTypeDupe = oDsFileType.Copy();
                    oDsFileTypeDupe.AcceptChanges();

                    MessageBox.Show(MsgManager.GetMessage("M_3503"),  oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                else
                        MessageBox.Show(sErr,  oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
            
            catch(Exception ex)
                    {				
                  // A save that throws is only logged, with no message box. A failure reported
                  // through sErr is shown by the branch above.
                  try {oTools.ErrorLog(ex.ToString(), ex.Message, "SearchFileType", this.Name, "Document" );}catch{}
                    }		

            }
        #endregion
        #region "  User Defined Functions  "
        private void FillFileTypes()
        {
            string[] ssQuery = new string[1];
            int iRes = -1;
            string sShowErr = string.Empty;
            oDsFileType = new DataSet();
            try
            {
                // The two SELECT statements give two tables in order: file types left-joined to
                // signatures (a missing signature leaves SIGNATURE_ID, SIGNATURE and FILE_FORMAT
                // null), then viewers ordered by VIEWER_ID.
                ssQuery[0] = "*,SELECT FTM.FILE_TYPE_ID,FTM.FILE_TYPE,FTM.IS_WIN_SETTING,FTM.APPLICATION_NAME,FTM.SIGNATURE_ID,FS.FILE_TYPE AS FILE_FORMAT,FS.SIGNATURE FROM FILE_TYPE_MASTER FTM LEFT OUTER JOIN FILE_SIGNATURES FS ON FTM.SIGNATURE_ID = FS.SIGNATURE_ID ; SELECT * FROM CONFIG_VIEWER ORDER BY VIEWER_ID";
                iRes = oTools.GetData(oTools.Native, ssQuery, ref oDsFileType, ref sShowErr);
                if (iRes ==-1)
                {
                    return;
                }

                // If the load fails or returns no tables, the method exits with a fresh empty
                // oDsFileType, and the grid keeps its previous data source.
                if (oDsFileType == null || oDsFileType.Tables.Count == 0) return;
                
                // The primary key is what lets Rows.Find in Delete and Edit locate a row by
                // FILE_TYPE_ID.
                oDsFileType.Tables[0].PrimaryKey = new DataColumn[] {oDsFileType.Tables[0].Columns["FILE_TYPE_ID"]};
                oDsFileType.Tables[0].AcceptChanges();
                xtlFileType.ClearNodes();
                xtlFileType.DataSource = oDsFileType.Tables[0].DefaultView;
                xtlFileType.KeyFieldName = "FILE_TYPE_Id";
                if (xtlFileType.Nodes.Count > 0)
                {
                    xtlFileType.FocusedNode = xtlFileType.Nodes.FirstNode;
                }
                oDsFileTypeDupe = oDsFileType.Copy();
            

                // Viewer combo items are rebuilt only when the second table has rows. Otherwise
                // message M_1057 is shown and the combo keeps its old items.
                if (oDsFileType != null && oDsFileType.Tables != null && oDsFileType.Tables.Count > 1 && oDsFileType.Tables[1].Rows.Count > 0)
                {
                    repositoryItemImageComboBox1.Items.Clear();

                    foreach (System.Data.DataRow drViewer in oDsFileType.Tables[1].Rows)
                    {
                        // A viewer row is skipped when its name is null or its ID is null or
                        // empty. The ID becomes the item's value, which is stored in
                        // IS_WIN_SETTING when chosen. The image index -1 means no image.
                        if (drViewer["VIEWER_NAME"] != System.DBNull.Value && drViewer["VIEWER_ID"] != System.DBNull.Value && drViewer["VIEWER_ID"].ToString() != string.Empty)
                            repositoryItemImageComboBox1.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(drViewer["VIEWER_NAME"].ToString(), Convert.ToInt32(drViewer["VIEWER_ID"].ToString()), -1));
                    }
                }
                else
                    MessageBox.Show(MsgManager.GetMessage("M_1057"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try {oTools.ErrorLog(ex.ToString(), ex.Message, "FillFileTypes", this.Name, "Document" );}catch{}
                return;
            }	
			finally
			{
				ssQuery = null;
			}
		}
		/// <summary>
		/// Sets IS_WIN_SETTING to 1 (true) or 0 (false) on every row of the file-type table. The
		/// change is local only until Save writes it.
		/// </summary>
		private void CheckWinSettings(bool bVal)
		{
			int iVal;
			if (bVal)
			{
				iVal = 1;
			}
			else
			{
				iVal=0;
			}
			foreach(DataRow oDr in oDsFileType.Tables[0].Rows)
			{
				oDr["IS_WIN_SETTING"]= iVal;
			}
		}
		private void SearchFileType()
		{
			string sAppend = string.Empty ;
			string  strSearch =string.Empty  ;
			try
			{				
				// The snapshot is copied back first, but FillFileTypes then replaces oDsFileType
				// with fresh database rows. The filter below therefore applies to the newly loaded
				// table, which is the grid's data source.
				oDsFileType = null;
				oDsFileType = oDsFileTypeDupe.Copy();
				oDsFileType.AcceptChanges();
				this.FillFileTypes();
				strSearch = tsSearch.Text.ToString().Trim().ToUpper();
				// The text is trimmed and upper-cased, passed through the two oTools helpers, and
				// followed by %, so it matches names that start with it. For input " doc " the
				// search text is DOC.
				oDsFileType.Tables[0].DefaultView.RowFilter = "FILE_TYPE LIKE '" + oTools.CompileSQL(oTools.CompileRowFilter(strSearch)) + "%'";
				

                // Only a non-empty search is saved to the search combo's history. An empty one
                // resets the filter to LIKE '%', which matches every row whose FILE_TYPE is not
                // null.
                if (strSearch.Trim() != "")
                {
                    Search.CommomSearch objSearch = new Search.CommomSearch(ref oTools);
                    objSearch.SaveSearchCombo(tsSearch, Search.CommomSearch.SearhModule.User);
                }
                else
                {
                    oDsFileType.Tables[0].DefaultView.RowFilter = "FILE_TYPE LIKE '%'";
                }
            }
			catch(Exception ex)
			{
                MessageBox.Show(MsgManager.GetMessage("M_1883"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try {oTools.ErrorLog(ex.ToString(), ex.Message, "SearchFileType", this.Name, "Document" );}catch{}
				return;
			}	
		}

		/// <summary>
		/// Returns 1 when ExecuteSQL does not report -1. Otherwise it returns -1 with rsErr filled,
		/// and an exception also ends in -1 with its message in rsErr.
		/// </summary>
		private int RemoveFileType(int iFileTypeId, ref string rsErr)
		{
			string[] sSql = new string[1];
			string[] sRet = new string[1];
			string sErr = string.Empty;			
			try
			{				
				sSql[0] = "DELETE FROM FILE_TYPE_MASTER WHERE FILE_TYPE_ID=" + iFileTypeId;
				int iRes = oTools.ExecuteSQL(oTools.Native, sSql, ref sRet, ref sErr);
				if (iRes ==-1)
				{
					rsErr = sErr;
					return(-1);
				}	
				
				return 1;
			}
			catch(Exception ex)
			{
				rsErr = ex.Message;
				try {oTools.ErrorLog(ex.ToString(), ex.Message, "RemoveFileType", this.Name, "Document" );}catch{}
			}
			finally
			{
                if (sSql != null) sSql = null;
                if (sRet != null) sRet = null;
			}
			return -1;
		}
		/// <summary>
		/// Returns -1 without touching the database if the passed set has no rows. Otherwise it
		/// sends all statements in one ExecuteSQL call and returns 1, or -1 with rsErr set.
		/// </summary>
		private int SaveAll(ref DataSet oDsFile,ref string rsErr )
		{
			 string[] sSql = new string[1];
			int iRes;

			string sErr = string.Empty;
			
			if (oDsFile.Tables[0].Rows.Count < 1)
			{
				return-1;
			}

            // One slot per row, because every row is updated whether it changed or not.
            // AcceptChanges therefore does not affect which rows are written.
            string[] sQuery = new string[oDsFileType.Tables[0].Rows.Count];
            int j = 0;

            oDsFileType.AcceptChanges();

            foreach (DataRow oDr in oDsFileType.Tables[0].Rows)
            {                
                // Single quotes are doubled inside the N'...' literals, so A'B is stored as A''B
                // in the SQL text. A DBNull IS_WIN_SETTING becomes "" and Convert.ToInt32 throws,
                // which ends in btnSave_Click's catch.
                sQuery[j] = "Update File_Type_master set IS_WIN_SETTING=" + Convert.ToInt32(oDr["IS_WIN_SETTING"].ToString()) + ",APPLICATION_NAME= N'" + oDr["APPLICATION_NAME"].ToString().Replace("'", "''") + "',SIGNATURE_ID =  N'" + oDr["SIGNATURE_ID"].ToString().Replace("'", "''") + "' where FILE_TYPE_ID=" + Convert.ToInt32(oDr["FILE_TYPE_ID"].ToString());
                j++;
            }
			iRes = oTools.ExecuteSQL(oTools.Native, sQuery, ref sSql, ref sErr);
			if (iRes == -1)
			{
				rsErr = sErr;
				return(-1);
			}
			else
			{
				return(1);
			}
		}
        #endregion

        private void ritIsWinApp_CheckStateChanged(object sender, System.EventArgs e)
        {
            try
            {

                if (xtlFileType.Selection.Count > 0 )
                {                    
                    // Flips the value: 1 becomes 0, and any other value becomes 1, so 3 also
                    // becomes 1. EndCurrentEdit then pushes the change to the row.
                    xtlFileType.Selection[0]["IS_WIN_SETTING"] =  Convert.ToInt32(xtlFileType.Selection[0]["IS_WIN_SETTING"])== 1 ? 0 : 1;
                    xtlFileType.EndCurrentEdit();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ritIsWinApp_CheckStateChanged", this.Name, "Document"); }
                catch { }
            }
        }

        private void repositoryItemImageComboBox1_SelectedValueChanged(object sender, EventArgs e)
        {            
            // PostEditor writes the combo's new value into the focused row before it is read
            // below.
            xtlFileType.PostEditor();

            oDsFileType.AcceptChanges();
            DataRow[] drFileType = null;
            int iValue = int.Parse(xtlFileType.FocusedNode["IS_WIN_SETTING"].ToString());
            // For any mode other than 1, 2 or 3 (for example 0 or 4), the row's custom application
            // name is cleared. A choice of 1, 2 or 3 keeps it.
            if (iValue != (int)ViewerSettings.UseWwrenchViewerIfavailable_Desktop && iValue != (int)ViewerSettings.Nativeapplication && iValue != (int)ViewerSettings.UseViewerOnlyIfNativeApplicationIsNotAvailable_Desktop)
            {
                int iId = int.Parse(xtlFileType.FocusedNode["FILE_TYPE_ID"].ToString());
                drFileType = oDsFileType.Tables[0].Select("FILE_TYPE_ID=" + iId);
                if (drFileType.Length != 0)
                {
                    drFileType[0]["APPLICATION_NAME"] = "";
                    oDsFileType.AcceptChanges();
                }
            }
        }
        private void Localise()
        {
            CGuiApi objAPI = new CGuiApi();
            Form oFrm;
            string ssErr = string.Empty;
            try
            {
                oFrm = this;
                // If customisation reports anything but 1, or throws, the form keeps its designer
                // text.
                if (objAPI.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref oFrm, ref ssErr) != 1) return;
            }
            catch
            {
            }
        }

        private void repositoryItemButtonEdit1_Click(object sender, EventArgs e)
        {
            int iValue = int.Parse(xtlFileType.FocusedNode["IS_WIN_SETTING"].ToString());
            // The application picker opens only when the focused row's mode is 1, 2 or 3. This is
            // the same set for which the combo handler keeps APPLICATION_NAME.
            if (iValue == (int)ViewerSettings.UseWwrenchViewerIfavailable_Desktop || iValue == (int)ViewerSettings.Nativeapplication || iValue == (int)ViewerSettings.UseViewerOnlyIfNativeApplicationIsNotAvailable_Desktop)
            {
                System.Data.DataRow[] drFileType = null;
                //Launch Custom Application selection form        
                frmFileApplications oFrmFileApplications = new frmFileApplications(ref oTools);
                oFrmFileApplications.StartPosition = FormStartPosition.CenterScreen;
                oFrmFileApplications.ShowDialog();
                int iId = int.Parse(xtlFileType.FocusedNode["FILE_TYPE_ID"].ToString());
                drFileType = oDsFileType.Tables[0].Select("FILE_TYPE_ID=" + iId);
                // An empty name from the picker counts as a cancel and leaves the row unchanged.
                // AcceptChanges marks the row unchanged, but it is still written on the next Save
                // because SaveAll updates every row.
                if (drFileType.Length != 0 && oFrmFileApplications.ApplicationName != "")
                {
                    drFileType[0]["APPLICATION_NAME"] = oFrmFileApplications.ApplicationName;
                    oDsFileType.AcceptChanges();
                }
                
            }
        }

        private void repositoryItemButtonEdit2_Click(object sender, EventArgs e)
        {
            System.Data.DataRow[] drFileType = null;
            //Launch File Signature selection form        
            frmFileSignatures oFrmFileSignatures = new frmFileSignatures(ref oTools);
            oFrmFileSignatures.StartPosition = FormStartPosition.CenterScreen;
            oFrmFileSignatures.ShowDialog();
            int iId = int.Parse(xtlFileType.FocusedNode["FILE_TYPE_ID"].ToString());
            drFileType = oDsFileType.Tables[0].Select("FILE_TYPE_ID=" + iId);
            if (drFileType.Length != 0 && oFrmFileSignatures.FileType != "")
            {
                // All three signature fields are set together, and only when the picker returns a
                // non-empty FileType. SaveAll stores only SIGNATURE_ID, while the other two are
                // display values from the join.
                drFileType[0]["SIGNATURE"] = oFrmFileSignatures.FileType;
                drFileType[0]["SIGNATURE_ID"] = oFrmFileSignatures.SignatureId;
                drFileType[0]["FILE_FORMAT"] = oFrmFileSignatures.FileFormat;
                oDsFileType.AcceptChanges();
            }
        }
        #region "  System Generated Code  "
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Components held in the designer container are released only on an explicit dispose,
			// not on finalisation.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}        

        #region " Windows Form Designer generated code "
        /// <summary>
        /// Values compared against IS_WIN_SETTING. The grid handlers treat 1, 2 and 3 as the modes
        /// that allow a custom application.
        /// </summary>
        public enum ViewerSettings
        {
            UseOnlyWrenchViewer_Desktop = 0,
            UseWwrenchViewerIfavailable_Desktop = 1,
            Nativeapplication = 2,
            UseViewerOnlyIfNativeApplicationIsNotAvailable_Desktop = 3,
            Useonlywrenchviewer_Webviewer = 4,
            Usewrenchviewerifavailable_Webviewer = 5,
            Usevieweronlyifnativeapplicationisnotavailable_Webviewer = 6,
        }
		private System.Windows.Forms.ToolStrip TSUsers;
		private System.Windows.Forms.ToolStripLabel tlSearch;
		private System.Windows.Forms.ToolStripComboBox tsSearch;
		private System.Windows.Forms.ToolStripButton btnSearch;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton btnAdd;
		private System.Windows.Forms.ToolStripButton btnEdit;
		private System.Windows.Forms.ToolStripButton btnSave;
		private System.Windows.Forms.ToolStripButton btnDelete;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ritIsWinApp;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcID;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcFileType;
		private DevExpress.XtraTreeList.Columns.TreeListColumn tlcIsWinSetting;
		private DevExpress.XtraTreeList.TreeList xtlFileType;
        private System.ComponentModel.IContainer components=null;
        private System.Windows.Forms.CheckBox chkSelectAll;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpicboSelectViewer;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCustomApplication;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSignature;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcFileType;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit3;

		/// <summary>
		/// The check editor stores 1 for checked and 0 for unchecked, matching the 0/1 values in
		/// IS_WIN_SETTING. The mode column edits through the image combo filled in FillFileTypes.
		/// The application, signature and format columns are read-only, so they change only through
		/// their button handlers.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdvanceViewerSettings));
            this.TSUsers = new System.Windows.Forms.ToolStrip();
            this.tlSearch = new System.Windows.Forms.ToolStripLabel();
            this.tsSearch = new System.Windows.Forms.ToolStripComboBox();
            this.btnSearch = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.ritIsWinApp = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tlcID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcFileType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcIsWinSetting = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.xtlFileType = new DevExpress.XtraTreeList.TreeList();
            this.tlcCustomApplication = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.tlcSignature = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemButtonEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.tcFileType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpicboSelectViewer = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemButtonEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.TSUsers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ritIsWinApp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlFileType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpicboSelectViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit3)).BeginInit();
            this.SuspendLayout();
            // 
            // TSUsers
            // 
            this.TSUsers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tlSearch,
            this.tsSearch,
            this.btnSearch,
            this.toolStripSeparator2,
            this.btnAdd,
            this.btnEdit,
            this.btnSave,
            this.btnDelete});
            resources.ApplyResources(this.TSUsers, "TSUsers");
            this.TSUsers.Name = "TSUsers";
            this.TSUsers.TabStop = true;
            // 
            // tlSearch
            // 
            this.tlSearch.Name = "tlSearch";
            resources.ApplyResources(this.tlSearch, "tlSearch");
            // 
            // tsSearch
            // 
            this.tsSearch.Name = "tsSearch";
            resources.ApplyResources(this.tsSearch, "tsSearch");
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // ritIsWinApp
            // 
            resources.ApplyResources(this.ritIsWinApp, "ritIsWinApp");
            this.ritIsWinApp.Name = "ritIsWinApp";
            this.ritIsWinApp.ValueChecked = 1;
            this.ritIsWinApp.ValueUnchecked = 0;
            this.ritIsWinApp.CheckStateChanged += new System.EventHandler(this.ritIsWinApp_CheckStateChanged);
            // 
            // tlcID
			// 
			resources.ApplyResources(this.tlcID, "tlcID");
			this.tlcID.FieldName = "FILE_TYPE_ID";
			this.tlcID.Name = "tlcID";
            this.tlcID.OptionsColumn.AllowEdit = false;
            this.tlcID.OptionsColumn.AllowFocus = false;
            this.tlcID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcID.OptionsColumn.AllowSize = false;
            this.tlcID.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// tlcFileType
			// 
			resources.ApplyResources(this.tlcFileType, "tlcFileType");
			this.tlcFileType.FieldName = "FILE_TYPE";
			this.tlcFileType.Name = "tlcFileType";
            this.tlcFileType.OptionsColumn.AllowEdit = false;
            this.tlcFileType.OptionsColumn.AllowMoveToCustomizationForm=false;
            this.tlcFileType.OptionsColumn.FixedWidth=true;
            this.tlcFileType.OptionsColumn.ReadOnly = true;
            this.tlcFileType.OptionsColumn.ShowInCustomizationForm=false;
         
			// 
			// tlcIsWinSetting
			// 
			resources.ApplyResources(this.tlcIsWinSetting, "tlcIsWinSetting");
			this.tlcIsWinSetting.ColumnEdit = this.repositoryItemImageComboBox1;
			this.tlcIsWinSetting.FieldName = "IS_WIN_SETTING";
			this.tlcIsWinSetting.Name = "tlcIsWinSetting";
            this.tlcIsWinSetting.OptionsColumn.AllowMove=false;
            this.tlcIsWinSetting.OptionsColumn.AllowMoveToCustomizationForm=false;
            this.tlcIsWinSetting.OptionsColumn.AllowSize=false;
            this.tlcIsWinSetting.OptionsColumn.AllowSort=false;
            this.tlcIsWinSetting.OptionsColumn.FixedWidth=true;      
			// 
			// repositoryItemImageComboBox1
			// 
			resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
			this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox1.Buttons"))))});
			this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            this.repositoryItemImageComboBox1.SelectedValueChanged += new System.EventHandler(this.repositoryItemImageComboBox1_SelectedValueChanged);
            // 
            // xtlFileType
            // 
            this.xtlFileType.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcID,
            this.tlcFileType,
            this.tlcIsWinSetting,
            this.tlcCustomApplication,
            this.tlcSignature,
            this.tcFileType });
            resources.ApplyResources(this.xtlFileType, "xtlFileType");
            this.xtlFileType.Name = "xtlFileType";
            this.xtlFileType.OptionsMenu.EnableColumnMenu = false;
            this.xtlFileType.OptionsMenu.EnableFooterMenu = false;
            this.xtlFileType.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlFileType.OptionsView.ShowRoot = false;
            this.xtlFileType.ParentFieldName = "";
            this.xtlFileType.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ritIsWinApp,
            this.rpicboSelectViewer,
            this.repositoryItemImageComboBox1,
            this.repositoryItemButtonEdit1,
            this.repositoryItemButtonEdit2,
            this.repositoryItemButtonEdit3});
            // 
            // tlcCustomApplication
            // 
            resources.ApplyResources(this.tlcCustomApplication, "tlcCustomApplication");
            this.tlcCustomApplication.ColumnEdit = this.repositoryItemButtonEdit1;
            this.tlcCustomApplication.FieldName = "APPLICATION_NAME";
            this.tlcCustomApplication.Name = "tlcCustomApplication";
            this.tlcCustomApplication.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemButtonEdit1
            // 
            resources.ApplyResources(this.repositoryItemButtonEdit1, "repositoryItemButtonEdit1");
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            this.repositoryItemButtonEdit1.Click += new System.EventHandler(this.repositoryItemButtonEdit1_Click);
            // 
            // tlcSignature
            // 
            resources.ApplyResources(this.tlcSignature, "tlcSignature");
            this.tlcSignature.ColumnEdit = this.repositoryItemButtonEdit2;
            this.tlcSignature.FieldName = "SIGNATURE";
            this.tlcSignature.Name = "tlcSignature";
            this.tlcSignature.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemButtonEdit2
            // 
            resources.ApplyResources(this.repositoryItemButtonEdit2, "repositoryItemButtonEdit2");
            this.repositoryItemButtonEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit2.Name = "repositoryItemButtonEdit2";
            this.repositoryItemButtonEdit2.Click += new System.EventHandler(this.repositoryItemButtonEdit2_Click);
            // 
            // tcFileType
            // 
            resources.ApplyResources(this.tcFileType, "tcFileType");
            this.tcFileType.ColumnEdit = this.repositoryItemButtonEdit2;
            this.tcFileType.FieldName = "FILE_FORMAT";
            this.tcFileType.Name = "tcFileType";
            this.tcFileType.OptionsColumn.ReadOnly = true;
            // 
            // rpicboSelectViewer
            // 
            resources.ApplyResources(this.rpicboSelectViewer, "rpicboSelectViewer");
            this.rpicboSelectViewer.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpicboSelectViewer.Buttons"))))});
            this.rpicboSelectViewer.Name = "rpicboSelectViewer";
            // 
            // repositoryItemButtonEdit3
            // 
            resources.ApplyResources(this.repositoryItemButtonEdit3, "repositoryItemButtonEdit3");
            this.repositoryItemButtonEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit3.Name = "repositoryItemButtonEdit3";
            // 
            // chkSelectAll
            // 
            resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.Click += new System.EventHandler(this.chkSelectAll_Click);
            // 
            // frmAdvanceViewerSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.xtlFileType);
            this.Controls.Add(this.TSUsers);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAdvanceViewerSettings";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmAdvanceViewerSettings_Load);
            this.TSUsers.ResumeLayout(false);
            this.TSUsers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ritIsWinApp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlFileType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpicboSelectViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion
        #endregion
    }
}
