/*
 * Shows the signature and stamp log for one or more records in a read-only grid. It also lets the
 * user open the PDF at FilePath with checked read and write rights, and lets the user mark an
 * active stamp as removed. On Load, FillGrid calls GetLogDetails, which replaces the shared oDslog
 * DataSet through Utilities.DocumentTools. Table 0 holds the log rows and table 1 holds the
 * positions that GetLocation searches. FillGrid adds display columns, shifts page numbers and
 * binds table 0; a successful removal runs an UPDATE and then FillGrid again, so the grid is
 * rebuilt from a fresh DataSet. sSPecterIDs is read during Load, so the caller sets it before the
 * form loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WMsg;
using System.Data.OleDb;

namespace Document
{
    public class frmSignaturelogHistory : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Shared tools object from the caller, used for the login name, application name, SQL
        /// execution and error logging.
        /// </summary>
        Shared.Tools oTools;
        /// <summary>
        /// Object id passed to both security checks when opening the file.
        /// </summary>
        public Int32 DocumentId { get; set; }
        /// <summary>
        /// Passed to the PDF viewer, to GetLogDetails_old and to the single-argument RemoveStamp's
        /// WHERE clause.
        /// </summary>
        public Int32 SpectorID { get; set; }

        /// <summary>
        /// File opened by the View button; when it is null or empty, message M_3604 is shown
        /// instead.
        /// </summary>
        public String FilePath {get;set;}

        /// <summary>
        /// Ids whose logs FillGrid loads; when there is more than one, the grid is grouped by file
        /// name.
        /// </summary>
        public String[] sSPecterIDs { get; set; }

        /// <summary>
        /// Keeps the caller's tools object for every later database, security and logging call.
        /// </summary>
        public frmSignaturelogHistory(ref Shared.Tools rTools)
        {
            InitializeComponent();
            oTools = rTools;
        }

        /// <summary>
        /// Shared by FillGrid and GetLocation; each GetLogDetails call replaces it with a new
        /// DataSet.
        /// </summary>
        DataSet oDslog = null;

        

        #region "events"


        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Checks Write and Read access separately and passes both flags to the viewer; sAccess is
        /// reused by ref, so it holds whatever the second check leaves. Errors are logged, not
        /// shown to the user.
        /// </summary>
        private void btnView_Click(object sender, EventArgs e)
        {
            String sAccess = String.Empty;
            try
            {
                if (FilePath != null && FilePath.Length > 0)
                {

                    WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);

                    bool bWrite = oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, this.DocumentId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Write, ref sAccess);
                    bool bRead = oSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Document, this.DocumentId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Read, ref sAccess);

                    Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);

                    oDocTools.CallPDFViewer(this.FilePath, bRead, bWrite, this.SpectorID, false, false);
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3604"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                
            }
            catch (Exception ex)
            {

                oTools.ErrorLog(ex.ToString(), ex.Message, "btnView_Click", this.Name, "Document");
            }
        }

        /// <summary>
        /// Loads the log for the single SpectorID into a new DataSet, passing false as the third
        /// argument.
        /// </summary>
        void GetLogDetails_old()
        {
            try
            {
                oDslog = new DataSet();

                Utilities.DocumentTools odtools = new Utilities.DocumentTools(ref oTools);

                odtools.GetLogDetails(this.SpectorID, ref oDslog, false);
            }
            catch (Exception ex)
            {
                // The ErrorLog call is wrapped so that a failure while logging is swallowed
                // instead of escaping the method.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetLogDetails_old", this.Name, "Document");

                }
                catch (Exception exx)
                { }
            }
        }

        /// <summary>
        /// Loads logs for every id in sSPecterIDs. A new DataSet is created first, so a refill
        /// after a removal does not add rows to the previous data.
        /// </summary>
        void GetLogDetails()
        {
            try
            {
                oDslog = new DataSet();

                Utilities.DocumentTools odtools = new Utilities.DocumentTools(ref oTools);

               odtools.GetLogDetails(this.sSPecterIDs, ref oDslog);

               
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetLogDetails", this.Name, "Document");

                }
                catch (Exception exx)
                { }
            }
        }

        /// <summary>
        /// Same steps as FillGrid, but it uses the two-argument GetLocation, which does not filter
        /// by SPECTOR_ID, and it never groups the grid.
        /// </summary>
        void FillGrid_old()
        {
            try
            {
                this.GetLogDetails();
                if (oDslog != null && oDslog.Tables[0].Rows.Count > 0)
                {
                    // Guarded because adding a column whose name already exists in the table
                    // throws.
                    if (!oDslog.Tables[0].Columns.Contains("STATUS_DESC"))
                    {
                        oDslog.Tables[0].Columns.Add("STATUS_DESC", typeof(String));
                    }

                    if (!oDslog.Tables[0].Columns.Contains("LOCATION"))
                    {
                        oDslog.Tables[0].Columns.Add("LOCATION", typeof(String));
                    }

                    int iStatus = 0;
                    foreach (DataRow dr in oDslog.Tables[0].Rows)
                    {
                        // int.Parse throws on an empty or non-numeric STATUS, which ends the loop
                        // and leaves the grid unbound.
                        iStatus = int.Parse(dr["STATUS"].ToString());

                        if (iStatus == 0) { dr["STATUS_DESC"] = "Removed"; }
                        else if (iStatus == 1) { dr["STATUS_DESC"] = "Active"; }
                        else if (iStatus == 4) { dr["STATUS_DESC"] = "Obsolete"; }

                        // Page number shown one higher than stored, so a stored 0 is displayed as
                        // 1.
                        dr["PAGE_NO"] = int.Parse(dr["PAGE_NO"].ToString()) + 1;


                        // The location type comes from the first non-empty field: PURPOSE gives
                        // type 1, SIGNATURE_FILE_ID gives 0 and DATE gives 2. A row with none of
                        // them keeps an empty LOCATION.
                        if (dr["PURPOSE"].ToString().Length > 0)
                        {
                            dr["LOCATION"] = GetLocation(int.Parse(dr["STAMP_ID"].ToString()), 1);
                        }
                        else if (dr["SIGNATURE_FILE_ID"].ToString().Length > 0)
                        {
                            dr["LOCATION"] = GetLocation(int.Parse(dr["STAMP_ID"].ToString()), 0);
                        }
                        else if (dr["DATE"].ToString().Length > 0)
                        {
                            dr["LOCATION"] = GetLocation(int.Parse(dr["STAMP_ID"].ToString()), 2);
                        }
                    }
                    // Marks the display edits as unchanged before the table is bound.
                    oDslog.AcceptChanges();

                    gridControl1.DataSource = oDslog.Tables[0];

                }
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "FillGrid_old", this.Name, "Document");
            }

        }

        /// <summary>
        /// Fill Grid with Spector logs
        /// </summary>
        void FillGrid()
        {
            try
            {

                this.GetLogDetails();
                // Tables.Count is checked, so a DataSet with no tables leaves the grid untouched.
                if (oDslog != null && oDslog.Tables.Count > 0 && oDslog.Tables[0].Rows.Count > 0)
                {
                    if (!oDslog.Tables[0].Columns.Contains("STATUS_DESC"))
                    {
                        oDslog.Tables[0].Columns.Add("STATUS_DESC", typeof(String));
                    }

                    if (!oDslog.Tables[0].Columns.Contains("LOCATION"))
                    {
                        oDslog.Tables[0].Columns.Add("LOCATION", typeof(String));
                    }

                    int iStatus = 0;
                    foreach (DataRow dr in oDslog.Tables[0].Rows)
                    {
                        // Codes 0, 1 and 4 become Removed, Active and Obsolete; any other code
                        // leaves STATUS_DESC empty.
                        iStatus = int.Parse(dr["STATUS"].ToString());

                        if (iStatus == 0) { dr["STATUS_DESC"] = "Removed"; }
                        else if (iStatus == 1) { dr["STATUS_DESC"] = "Active"; }
                        else if (iStatus == 4) { dr["STATUS_DESC"] = "Obsolete"; }

                        dr["PAGE_NO"] = int.Parse(dr["PAGE_NO"].ToString()) + 1;


                        if (dr["PURPOSE"].ToString().Length > 0)
                        {
                            // SPECTOR_ID is passed as well, so when several records are loaded a
                            // stamp id is matched only within its own record.
                            dr["LOCATION"] = GetLocation(int.Parse(dr["SPECTOR_ID"].ToString()),int.Parse(dr["STAMP_ID"].ToString()), 1);
                        }
                        else if (dr["SIGNATURE_FILE_ID"].ToString().Length > 0)
                        {
                            dr["LOCATION"] = GetLocation(int.Parse(dr["SPECTOR_ID"].ToString()), int.Parse(dr["STAMP_ID"].ToString()), 0);
                        }
                        else if (dr["DATE"].ToString().Length > 0)
                        {
                            dr["LOCATION"] = GetLocation(int.Parse(dr["SPECTOR_ID"].ToString()), int.Parse(dr["STAMP_ID"].ToString()), 2);
                        }
                    }
                    oDslog.AcceptChanges();

                    // With several ids, rows are grouped by the file-name column, and
                    // ExpandAllGroups below opens every group once the data is bound.
                    if (sSPecterIDs.Length > 1) gcFileName.GroupIndex = 0;

                    gridControl1.DataSource = oDslog.Tables[0];
                    //to expand the Grid
                    gridView1.ExpandAllGroups();

                }
            }
            catch (Exception ex)
            {
                // Logging failures are swallowed here as well.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FillGrid", this.Name, "Document");
                }
                catch (Exception exx) { }
            }

        }

        /// <summary>
        /// Get the left, top of the Purpose,stamp...
        /// </summary>
        /// <param name="iStampid"></param>
        /// <param name="iType"></param>
        /// <returns></returns>
        String GetLocation(int iStampid, int iType)
        {
            String sRetVal = String.Empty;
            try
            {
                if (oDslog.Tables[1] != null && oDslog.Tables[1].Rows.Count > 0)
                {
                    // The filter reads like "STAMP_ID=5 AND TYPE=1". The first match's LEFT and
                    // TOP are joined, for example "120,340"; with no match, an empty string is
                    // returned. A missing table 1 throws inside the try, is logged, and also gives
                    // an empty string.
                    DataRow[] drLoc = oDslog.Tables[1].Select("STAMP_ID=" + iStampid.ToString() + " AND TYPE=" + iType.ToString());
                    if (drLoc != null && drLoc.Length > 0)
                    {
                        sRetVal = drLoc[0]["LEFT"].ToString() + "," + drLoc[0]["TOP"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {

                oTools.ErrorLog(ex.ToString(), ex.Message, "GetLocation", this.Name, "Document");
            }

            return sRetVal;
        }

        /// <summary>
        /// Same lookup with SPECTOR_ID added to the filter, for example "STAMP_ID=5 AND TYPE=0 AND
        /// SPECTOR_ID=12", so equal stamp ids from different records do not collide.
        /// </summary>
        String GetLocation(int IcurrentSpect,int iStampid, int iType)
        {
            String sRetVal = String.Empty;
            try
            {
                if (oDslog.Tables[1] != null && oDslog.Tables[1].Rows.Count > 0)
                {
                    DataRow[] drLoc = oDslog.Tables[1].Select("STAMP_ID=" + iStampid.ToString() + " AND TYPE=" + iType.ToString() + " AND SPECTOR_ID=" + IcurrentSpect.ToString());
                    if (drLoc != null && drLoc.Length > 0)
                    {
                        sRetVal = drLoc[0]["LEFT"].ToString() + "," + drLoc[0]["TOP"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {

                oTools.ErrorLog(ex.ToString(), ex.Message, "GetLocation", this.Name, "Document");
            }

            return sRetVal;
        }  

        #endregion

        /// <summary>
        /// The grid is filled only when the form loads and after a successful removal.
        /// </summary>
        private void frmSignaturelogHistory_Load(object sender, EventArgs e)
        {
            
            FillGrid();
        }

        /// <summary>
        /// Acts on the focused row only. Negative handles, which include DevExpress group rows, do
        /// nothing. A removal is offered only for Active (status 1) rows, and only when the row's
        /// LOGIN_NAME is the current user or GetAdminAccess returns 1. In every other case, nothing
        /// happens and no message appears.
        /// </summary>
        private void btndelete_Click(object sender, EventArgs e)
        {
            int iadmin= -1;
            String Remarks = String.Empty;
            
            WSecurity.Tools tl = new WSecurity.Tools(ref oTools);
            
            try
            {
                if (gridView1.FocusedRowHandle > -1)
                {
                    int iStampid = int.Parse(gridView1.GetDataRow(gridView1.FocusedRowHandle)["STAMP_ID"].ToString());
                    int iselectedSpectorId = int.Parse(gridView1.GetDataRow(gridView1.FocusedRowHandle)["SPECTOR_ID"].ToString());
                    int Status = int.Parse(gridView1.GetDataRow(gridView1.FocusedRowHandle)["STATUS"].ToString());
                    String sUser= gridView1.GetDataRow(gridView1.FocusedRowHandle)["LOGIN_NAME"].ToString();
                    //checking whether the user is the logined id which performed this action. Or the Admin then only deleter is possible
                    // or if this a obsolete doc the don't remove,modify
                    iadmin = tl.GetAdminAccess(oTools.LoginName,ref Remarks); 
                    if (Status == 1 &&  (sUser == oTools.LoginName || iadmin==1))
                    {
                        // Removal runs only after the user answers Yes to message M_770.
                        if (MessageBox.Show(MsgManager.GetMessage("M_770"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        RemoveStamp(iselectedSpectorId, iStampid);
                    }

                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btndelete_Click", this.Name, "Document");
                }
                catch (Exception exx) { }
            }
        }

        /// <summary>
        /// Uses the form's SpectorID. Sets STATUS to 0, which FillGrid shows as Removed, and
        /// records a remark, so the row stays in the table. Any result other than -1 reloads the
        /// grid.
        /// </summary>
        void RemoveStamp(int StampID)
        {
            String[] sSQL = new String[1];
            String[] sParam = new String[1];
            String sRemarks=String.Empty;
            int iRet = -1;
        
            try
            {
                // Builds the UPDATE that sets STATUS to 0 and the remark for this SpectorID and
                // stamp.
                sSQL[0] = "UPDATE PDF_SIGNATURE SET STATUS=" + 0.ToString() + ",REMARK='Removed by user' WHERE SPECTOR_ID=" + this.SpectorID.ToString() + " AND STAMP_ID=" + StampID.ToString();

                iRet = oTools.ExecuteSQL(oTools.Native, sSQL, ref sParam, ref sRemarks);
                if (iRet != -1)
                {
                    FillGrid();
                }
            }
            catch (Exception ex)
            {

                oTools.ErrorLog(ex.ToString(), ex.Message, "RemoveStamp", this.Name, "Document");
            }
        }

        /// <summary>
        /// Same update, but scoped to the SPECTOR_ID of the selected row, which btndelete_Click
        /// uses so the correct record is changed when several are shown.
        /// </summary>
        void RemoveStamp(int iSelectedSpecterId,int StampID)
        {
            String[] sSQL = new String[1];
            String[] sParam = new String[1];
            String sRemarks = String.Empty;
            int iRet = -1;

            try
            {
                // Builds the UPDATE that sets STATUS to 0 and the remark for the selected record's
                // stamp.
                sSQL[0] = "UPDATE PDF_SIGNATURE SET STATUS=" + 0.ToString() + ",REMARK='Removed by user' WHERE  STAMP_ID=" + StampID.ToString() + " AND SPECTOR_ID=" + iSelectedSpecterId.ToString();

                iRet = oTools.ExecuteSQL(oTools.Native, sSQL, ref sParam, ref sRemarks);
                if (iRet != -1)
                {
                    FillGrid();
                }
            }
            catch (Exception ex)
            {

                oTools.ErrorLog(ex.ToString(), ex.Message, "RemoveStamp", this.Name, "Document");
            }
        } 

        #region Designer

        /// <summary>
        /// Container for form components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gcStampId;
        private DevExpress.XtraGrid.Columns.GridColumn gcDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcLoginNae;
        private DevExpress.XtraGrid.Columns.GridColumn gcPurpose;
        private DevExpress.XtraGrid.Columns.GridColumn gcStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcPage;
        private DevExpress.XtraGrid.Columns.GridColumn gcLocation;
        private System.Windows.Forms.Button btndelete;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnView;
        /// <summary>
        /// Bound to ORIGINAL_F_NAME; FillGrid groups by this column when several ids are loaded.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gcFileName;
        /// <summary>
        /// Bound to SPECTOR_ID, which btndelete_Click reads from the focused row.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;

        /// <summary>
        /// Disposes the component container only when called with disposing true, then defers to
        /// the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Binds each grid column to a field name; STATUS_DESC and LOCATION are columns that
        /// FillGrid adds at run time. The view is not editable, the group panel is hidden, and the
        /// stamp and SPECTOR_ID columns are hidden from the customization form. The button clicks
        /// and the Load handler are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSignaturelogHistory));
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcStampId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLoginNae = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPurpose = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLocation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btndelete = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnView = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcStampId,
            this.gcDate,
            this.gcLoginNae,
            this.gcPurpose,
            this.gcStatus,
            this.gcPage,
            this.gcLocation,
            this.gcFileName,
            this.gridColumn1});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gcStampId
            // 
            resources.ApplyResources(this.gcStampId, "gcStampId");
            this.gcStampId.FieldName = "STAMP_ID";
            this.gcStampId.Name = "gcStampId";
            this.gcStampId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDate
            // 
            resources.ApplyResources(this.gcDate, "gcDate");
            this.gcDate.FieldName = "DATE";
            this.gcDate.Name = "gcDate";
            // 
            // gcLoginNae
            // 
            resources.ApplyResources(this.gcLoginNae, "gcLoginNae");
            this.gcLoginNae.FieldName = "LOGIN_NAME";
            this.gcLoginNae.Name = "gcLoginNae";
            // 
            // gcPurpose
            // 
            resources.ApplyResources(this.gcPurpose, "gcPurpose");
            this.gcPurpose.FieldName = "PURPOSE";
            this.gcPurpose.Name = "gcPurpose";
            // 
            // gcStatus
            // 
            resources.ApplyResources(this.gcStatus, "gcStatus");
            this.gcStatus.FieldName = "STATUS_DESC";
            this.gcStatus.Name = "gcStatus";
            // 
            // gcPage
            // 
            resources.ApplyResources(this.gcPage, "gcPage");
            this.gcPage.FieldName = "PAGE_NO";
            this.gcPage.Name = "gcPage";
            // 
            // gcLocation
            // 
            resources.ApplyResources(this.gcLocation, "gcLocation");
            this.gcLocation.FieldName = "LOCATION";
            this.gcLocation.Name = "gcLocation";
            // 
            // gcFileName
            // 
            resources.ApplyResources(this.gcFileName, "gcFileName");
            this.gcFileName.FieldName = "ORIGINAL_F_NAME";
            this.gcFileName.Name = "gcFileName";
            this.gcFileName.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "SPECTOR_ID";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // btndelete
            // 
            resources.ApplyResources(this.btndelete, "btndelete");
            this.btndelete.Name = "btndelete";
            this.btndelete.UseVisualStyleBackColor = true;
            this.btndelete.Click += new System.EventHandler(this.btndelete_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnView
            // 
            resources.ApplyResources(this.btnView, "btnView");
            this.btnView.Name = "btnView";
            this.btnView.UseVisualStyleBackColor = true;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // frmSignaturelogHistory
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnView);
            this.Controls.Add(this.btndelete);
            this.Controls.Add(this.gridControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSignaturelogHistory";
            this.Load += new System.EventHandler(this.frmSignaturelogHistory_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
