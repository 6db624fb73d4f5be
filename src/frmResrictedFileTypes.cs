/*
 * Shows the rows of WRENCH_FILE_TYPE_MASTER in a read-only grid and lets the user add, edit or
 * delete them. On load the form checks admin access, then FillFileTypes reads the table into
 * oDsFileType and binds it to the grid. Add and Edit open frmRestrictedFileTypesEntry as a modal
 * dialog, passing that same DataSet for its duplicate checks, and reload the list once the dialog
 * closes. Remove deletes the row in the database first and, only if that succeeds, removes it from
 * the in-memory table. The Tools object passed to the constructor is shared with every dialog this
 * form opens.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Shared;

namespace Document
{
    public class frmResrictedFileTypes : System.Windows.Forms.Form
    {
        #region class variables
        /// <summary>
        /// The last table loaded by FillFileTypes, keyed on FILE_TYPE_ID; each reload replaces the
        /// object, and the entry dialog reads it to reject duplicates.
        /// </summary>
        private System.Data.DataSet oDsFileType; 
        /// <summary>
        /// Rebuilt as a full copy of oDsFileType after each successful delete.
        /// </summary>
        private System.Data.DataSet oDsFileTypeDupe;

        /// <summary>
        /// Shared helper supplied by the caller; used for data access, error logging and the
        /// application name shown in message boxes.
        /// </summary>
        private Tools oTools = null;
        #endregion
        #region inbuilt functions
        /// <summary>
        /// oTools is stored before InitializeComponent so that every handler and child dialog
        /// receives the same instance.
        /// </summary>
        public frmResrictedFileTypes(ref Tools roTools)
        {
            oTools = roTools;            
            InitializeComponent();
        }
        #endregion        

        #region event functions
        /// <summary>
        /// The access check runs before the list is filled, so the buttons are already disabled
        /// when the grid first appears. Any exception is shown and then logged, and a failure while
        /// logging is swallowed.
        /// </summary>
        private void frmResrictedFileTypes_Load(object sender, System.EventArgs e)
        {
            WSecurity.Tools oWSecTools = null;
            string sErr = string.Empty;
            try
            {
                oWSecTools = new WSecurity.Tools(ref oTools);

                // A result below 1 disables Add, Edit and Remove, but the user can still view the
                // list and close the form.
                if (oWSecTools.GetAdminAccess(oTools.LoginName, ref sErr) < 1)
                {
                    btnAdd.Enabled = false;
                    btnEdit.Enabled = false;
                    btnRemove.Enabled = false;
                }
                FillFileTypes();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document" );
                }
                catch { }
            }
        }

        #endregion
        #region user defined functions
        /// <summary>
        /// Reloads the grid from the database; called on load and after each add or edit dialog
        /// closes.
        /// </summary>
        private void FillFileTypes()
        {
            string[] sIndexes = new string[1];
            int iRetVal = -1;
            string sErrDesc = string.Empty;
            // A fresh DataSet is created before the query runs, so if the query fails oDsFileType
            // is left empty while the grid stays bound to the previous table.
            oDsFileType = new DataSet();
            try
            {                
                sIndexes[0] = "*,SELECT FILE_TYPE_ID, FILE_TYPE, DESCRIPTION,IS_RESTRICTED FROM WRENCH_FILE_TYPE_MASTER WFTM ";
                iRetVal = oTools.GetData(oTools.Native, sIndexes, ref oDsFileType, ref sErrDesc);
                // A result of -1 means the read failed; the method returns without showing
                // sErrDesc to the user.
                if (iRetVal == -1)
                {
                    return;
                }
                if (oDsFileType == null || oDsFileType.Tables.Count == 0) return;
                // When the table has no rows the grid is not rebound and keeps showing whatever
                // table it had before.
                if (oDsFileType != null && oDsFileType.Tables.Count > 0 && oDsFileType.Tables[0].Rows.Count > 0)
                {
                    // The primary key lets btnRemove_Click find the deleted row by ID with
                    // Rows.Find.
                    oDsFileType.Tables[0].PrimaryKey = new DataColumn[] { oDsFileType.Tables[0].Columns["FILE_TYPE_ID"] };
                    // Marks every loaded row as unchanged, so a later Delete followed by
                    // AcceptChanges removes the row from the table outright.
                    oDsFileType.Tables[0].AcceptChanges();

                    grdRestrictedFileTypes.DataSource = oDsFileType.Tables[0];


                }

            }

            catch (Exception erfillFileTypes)
            {
                MessageBox.Show(erfillFileTypes.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(erfillFileTypes.ToString(), erfillFileTypes.Message, "FillFileTypes", this.Name, "Document");
                }
                catch { }
                return;
            }
            finally
            {
                sIndexes = null;
            }
        }

        /// <summary>
        /// An ID of -1 tells the entry dialog to insert a new row. The list is reloaded after the
        /// dialog closes, whether the user saved or cancelled.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            int iFileId = -1;
            try 
            {
                frmRestrictedFileTypesEntry frmfileType = new frmRestrictedFileTypesEntry(iFileId, oDsFileType,ref oTools);
                frmfileType.StartPosition = FormStartPosition.CenterScreen;
                frmfileType.ShowDialog();
                FillFileTypes();

            }
            catch (Exception erAdd)
            {
                MessageBox.Show(erAdd.Message.ToString(),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(erAdd.ToString(), erAdd.Message, "btnAdd_Click", this.Name, "Document");
                }
                catch { }
            }	
        }

        /// <summary>
        /// Uses the first selected grid row. An empty grid shows a prompt, while a grid with rows
        /// but no selection returns silently.
        /// </summary>
        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            int iFileId = -1;
            try 
            {
                DevExpress.XtraGrid.Views.Grid.GridView oGridView=grdRestrictedFileTypes.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (oGridView.RowCount < 1)
                {
                    MessageBox.Show("Please select a file type from the list.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (oGridView.GetSelectedRows().Length < 1)
                {
                    return;
                }
                DataRow oDr = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                int iRowIndex = -1;
                iRowIndex = oGridView.FocusedRowHandle;
                
                // The row's FILE_TYPE_ID, converted to int through oTools, becomes the dialog's
                // edit key; any value other than -1 makes the dialog run an update.
                iFileId = oTools.ConvertToInt(oDr["FILE_TYPE_ID"].ToString());
                frmRestrictedFileTypesEntry frmfileType = new frmRestrictedFileTypesEntry(iFileId, oDsFileType,ref oTools);
                frmfileType.StartPosition = FormStartPosition.CenterScreen;
                frmfileType.ShowDialog();
                FillFileTypes();

            }
            catch (Exception erEdit )
            {
                MessageBox.Show(erEdit.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(erEdit.ToString(), erEdit.Message, "btnEdit_Click", this.Name, "Document");
                }
                catch { }
            }		
        }

        /// <summary>
        /// The database delete comes first and the local table changes only when it returns 1. On
        /// failure errMsg is thrown so that the shared catch block shows and logs it.
        /// </summary>
        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            int iRetVal = -1;
            int iFileId = -1;

            string errMsg  = string.Empty;
            DataRow oDr = null;
            
            try 
            {
                DevExpress.XtraGrid.Views.Grid.GridView oGridView=grdRestrictedFileTypes.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (oGridView.RowCount < 1)
                {
                    MessageBox.Show("Please select a file type from the list.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (oGridView.GetSelectedRows().Length < 1)
                {
                    return;
                }
                DataRow oDr1 = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                int iRowIndex = -1;
                iRowIndex = oGridView.FocusedRowHandle;
                
                iFileId = oTools.ConvertToInt(oDr1["FILE_TYPE_ID"].ToString());

                iRetVal = RemoveFileType(iFileId,ref errMsg);

                if (iRetVal == 1)
                {
                    // Relies on the primary key set in FillFileTypes. If no row is found, the
                    // local table is left as it is, but the success message is still shown.
                    oDr = oDsFileType.Tables[0].Rows.Find(iFileId);

                    if (oDr != null)
                    {
                        oDr.Delete();
                        // Deletes the row from the table, and so from the bound grid, without
                        // another database read.
                        oDsFileType.AcceptChanges();

                        //Remove from compare dataset too

                        oDsFileTypeDupe = null;
                        // The copy is taken after AcceptChanges, so it does not contain the
                        // removed row.
                        oDsFileTypeDupe = oDsFileType.Copy();
                        oDsFileTypeDupe.AcceptChanges();
                    }
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1746"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    throw new Exception(errMsg);
            }
            catch (Exception erRemove)
            {
                MessageBox.Show(erRemove.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(erRemove.ToString(), erRemove.Message, "btnRemove_Click", this.Name, "Document");
                }
                catch { }
            }		
        }

        /// <summary>
        /// Returns 1 when the delete statement runs and -1 otherwise, with rsErr set to the reason.
        /// Only the first slot of the two-slot statement array is filled.
        /// </summary>
        private int RemoveFileType(int iFileTypeId,ref string rsErr)
        {
            string[] sSQL = new string[2];
            string[] ssErrStr = new string[2];

            string sErr = string.Empty;
            
            try
            {
                sSQL[0] = "DELETE FROM WRENCH_FILE_TYPE_MASTER WHERE FILE_TYPE_ID=" + iFileTypeId.ToString();
                
                int iRetVal = oTools.ExecuteSQL(oTools.Native, sSQL, ref ssErrStr, ref sErr);

                // ExecuteSQL signals failure with -1; its error text is passed back through rsErr.
                if (iRetVal == -1)
                {
                    rsErr = sErr;
                    return -1;
                }
                return 1;
            }
            catch (Exception erRemove)
            {
                rsErr = erRemove.Message;
                try
                {
                    // The exception message is already stored in rsErr before logging, so the
                    // caller still sees it even if logging fails.
                    oTools.ErrorLog(erRemove.ToString(), erRemove.Message, "RemoveFileType", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                sSQL = null;
                ssErrStr = null;
            }
            // Reached only after the catch block, so every exception produces -1.
            return -1;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the module customisation dialog with the shared Tools. The grid is not reloaded
        /// afterwards.
        /// </summary>
        private void tsbCustomiseModule_Click(object sender, EventArgs e)
        {
            frmFileTypeCustomizeModule frmModuleCustomize = new frmFileTypeCustomizeModule(ref oTools);
            frmModuleCustomize.ShowDialog();
        }

        #endregion

        #region controls

        private DevExpress.XtraGrid.GridControl grdRestrictedFileTypes;        
        private DevExpress.XtraGrid.Views.Grid.GridView gvRestrictedFileTypes;
        private DevExpress.XtraGrid.Columns.GridColumn gcFileTypeID;
        private DevExpress.XtraGrid.Columns.GridColumn gcIsRestricted;
        private DevExpress.XtraGrid.Columns.GridColumn gcFileType;
        private DevExpress.XtraGrid.Columns.GridColumn gcDesc;
        /// <summary>
        /// In the designer this editor is set to show 1 as checked and 0 as unchecked, and it is
        /// used for the IS_RESTRICTED column.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiChk;
        private System.Windows.Forms.ToolStripButton btnRemove;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Windows.Forms.ToolStripButton btnAdd;
        private System.Windows.Forms.ToolStrip TSUsers;
        #endregion

        #region container controls
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStripButton btnClose;
        #endregion

        private System.Windows.Forms.ToolStripButton tsbCustomiseModule;

        #region forms code
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only components created by the designer container are disposed here; the DataSets
			// are left as they are.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmResrictedFileTypes));
            this.btnRemove = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.TSUsers = new System.Windows.Forms.ToolStrip();
            this.btnClose = new System.Windows.Forms.ToolStripButton();
            this.tsbCustomiseModule = new System.Windows.Forms.ToolStripButton();
            this.grdRestrictedFileTypes = new DevExpress.XtraGrid.GridControl();
            this.gvRestrictedFileTypes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcFileTypeID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIsRestricted = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiChk = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcFileType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TSUsers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdRestrictedFileTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRestrictedFileTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChk)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // TSUsers
            // 
            this.TSUsers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.btnEdit,
            this.btnRemove,
            this.btnClose,
            this.tsbCustomiseModule});
            resources.ApplyResources(this.TSUsers, "TSUsers");
            this.TSUsers.Name = "TSUsers";
            this.TSUsers.TabStop = true;
            // 
            // btnClose
            // 
            this.btnClose.Image = global::Document.Properties.Resources.Close;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tsbCustomiseModule
            // 
            this.tsbCustomiseModule.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.tsbCustomiseModule, "tsbCustomiseModule");
            this.tsbCustomiseModule.Name = "tsbCustomiseModule";
            this.tsbCustomiseModule.Click += new System.EventHandler(this.tsbCustomiseModule_Click);
            // 
            // grdRestrictedFileTypes
            // 
            resources.ApplyResources(this.grdRestrictedFileTypes, "grdRestrictedFileTypes");
            this.grdRestrictedFileTypes.MainView = this.gvRestrictedFileTypes;
            this.grdRestrictedFileTypes.Name = "grdRestrictedFileTypes";
            this.grdRestrictedFileTypes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiChk});
            this.grdRestrictedFileTypes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvRestrictedFileTypes});
            // 
            // gvRestrictedFileTypes
            // 
            this.gvRestrictedFileTypes.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcFileTypeID,
            this.gcIsRestricted,
            this.gcFileType,
            this.gcDesc});
            this.gvRestrictedFileTypes.GridControl = this.grdRestrictedFileTypes;
            this.gvRestrictedFileTypes.Name = "gvRestrictedFileTypes";
            this.gvRestrictedFileTypes.OptionsCustomization.AllowColumnMoving = false;
            this.gvRestrictedFileTypes.OptionsCustomization.AllowColumnResizing = false;
            this.gvRestrictedFileTypes.OptionsView.ShowGroupPanel = false;
            // 
            // gcFileTypeID
            // 
            resources.ApplyResources(this.gcFileTypeID, "gcFileTypeID");
            this.gcFileTypeID.FieldName = "FILE_TYPE_ID";
            this.gcFileTypeID.Name = "gcFileTypeID";
            this.gcFileTypeID.OptionsColumn.ReadOnly = true;
            // 
            // gcIsRestricted
            // 
            resources.ApplyResources(this.gcIsRestricted, "gcIsRestricted");
            this.gcIsRestricted.ColumnEdit = this.rpiChk;
            this.gcIsRestricted.FieldName = "IS_RESTRICTED";
            this.gcIsRestricted.Name = "gcIsRestricted";
            this.gcIsRestricted.OptionsColumn.AllowEdit = false;
            this.gcIsRestricted.OptionsColumn.ReadOnly = true;
            // 
            // rpiChk
            // 
            resources.ApplyResources(this.rpiChk, "rpiChk");
            this.rpiChk.Name = "rpiChk";
            this.rpiChk.ValueChecked = 1;
            this.rpiChk.ValueUnchecked = 0;
            // 
            // gcFileType
            // 
            resources.ApplyResources(this.gcFileType, "gcFileType");
            this.gcFileType.FieldName = "FILE_TYPE";
            this.gcFileType.Name = "gcFileType";
            this.gcFileType.OptionsColumn.AllowEdit = false;
            this.gcFileType.OptionsColumn.ReadOnly = true;
            // 
            // gcDesc
            // 
            resources.ApplyResources(this.gcDesc, "gcDesc");
            this.gcDesc.FieldName = "DESCRIPTION";
            this.gcDesc.Name = "gcDesc";
            this.gcDesc.OptionsColumn.AllowEdit = false;
            this.gcDesc.OptionsColumn.ReadOnly = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.grdRestrictedFileTypes);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // frmResrictedFileTypes
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.TSUsers);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmResrictedFileTypes";
            this.Load += new System.EventHandler(this.frmResrictedFileTypes_Load);
            this.TSUsers.ResumeLayout(false);
            this.TSUsers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdRestrictedFileTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRestrictedFileTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiChk)).EndInit();
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
        #endregion

	}
}
