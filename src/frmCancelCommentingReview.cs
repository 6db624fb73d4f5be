/*
 * Lists commenting and review sessions from a caller-supplied DataSet in a grouped DevExpress
 * grid, lets the user tick rows, and deletes the ticked sessions from the database. The data
 * constructor stores the shared Tools object, the DataSet and a count, and Load uses that count to
 * choose the grouping before binding the first table. Ticks land in the ICHK column of that same
 * table, written either by the grid's check editor or by the select-all box. The OK handler reads
 * them back with a Select filter, builds one DELETE per ticked row and runs the batch through
 * Tools.ExecuteSQL.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Schema;
using Shared;
using WMsg;

namespace Document
{
    /// <summary>
    /// Summary description for frmCancelCommentingReview.
    /// </summary>
    public class frmCancelCommentingReview : System.Windows.Forms.Form
    {
       
        /// <summary>
        /// Shared helper passed in by the caller, used to build and run the SQL and to title
        /// message boxes; only the three-argument constructor sets it.
        /// </summary>
        private Tools oTools;        
        private Panel panel1;
        private Panel panel2;
        private DevExpress.XtraGrid.GridControl grdCancelCommentReview;
        private DevExpress.XtraGrid.Views.Grid.GridView gvCancelCommentReview;
        private DevExpress.XtraGrid.Columns.GridColumn gcCheck;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserName;
        private DevExpress.XtraGrid.Columns.GridColumn gcFileName;
        private DevExpress.XtraGrid.Columns.GridColumn gcSessionType;
        private Button btnExit;
        private Button btnOk;
        private DevExpress.XtraGrid.Columns.GridColumn gcSessionTypeOperation;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocumentNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcSheetNo;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiCheckEdit;
        private CheckBox chkSelectAll;
        /// <summary>
        /// Count from the caller that decides grouping in Load; btnOk_Click reuses it as its loop
        /// index, so after OK it no longer holds the caller's value.
        /// </summary>
        private int iCount=-1;
        /// <summary>
        /// The first table drives the grid and must carry ICHK, SESSION_TYPE, IDOC_ID and
        /// LOGIN_NAME for the OK handler, besides the displayed columns.
        /// </summary>
        private DataSet oDsData = new DataSet();
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmCancelCommentingReview()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();            
        }

        /// <summary>
        /// The parameterless constructor leaves the DataSet empty, so Load's guard skips binding
        /// and the grid stays blank.
        /// </summary>
        public frmCancelCommentingReview(ref Tools roTools, DataSet oDs,int riCount)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            oTools = roTools;
            oDsData = oDs;
            iCount = riCount;
        }


        private void frmCancelCommentingReview_Load(object sender, EventArgs e)
        {
            try
            {
                // With a null DataSet, no tables or no rows, nothing is bound and no grouping is
                // applied.
                if (oDsData != null && oDsData.Tables.Count > 0 && oDsData.Tables[0].Rows.Count > 0)
                {
                    // For example, riCount 3 groups by Type of Operation and then Document Number,
                    // while 1 or less groups by Type of Operation only.
                    if (iCount > 1)
                    {
                        gcSessionTypeOperation.GroupIndex = 0;
                        gcDocumentNo.GroupIndex = 1;
                    }
                    else
                        gcSessionTypeOperation.GroupIndex = 0;

                    grdCancelCommentReview.DataSource = oDsData.Tables[0];
                    // Expands every group after binding so the rows show without the user having
                    // to open group headers first.
                    gvCancelCommentReview.ExpandAllGroups();
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string[] sSQL = new string[100];
            string[] parameters = new string[1];
            string sMsg = string.Empty;
            int iSessionType = -1;
            int iRC = -1;

            try
            {
                // ICHK holds 1 or 0, because the check editor stores "1"/"0" and select-all writes
                // 1 or 0, so the filter returns only ticked rows.
                System.Data.DataRow[] dr = oDsData.Tables[0].Select("ICHK=1");
                if (dr.Length != 0)
                {
                    // The array is resized to exactly the number of ticked rows, giving each row
                    // one statement slot.
                    sSQL = new string[dr.Length];

                    for (iCount = 0; iCount < dr.Length; iCount++)
                    {                      
                         // Session type 1 deletes from DOCUMENT_COMMENTING and 2 from
                         // DOCUMENT_REVIEW_COMMENTING; any other value builds no statement for
                         // that row.
                         Int32.TryParse(dr[iCount]["SESSION_TYPE"].ToString(), out iSessionType);

                        if (iSessionType == 1)
                        {                           
                            // A session is matched by document id and login name; the name goes
                            // through CompileSQL before quoting, and the N prefix makes it a
                            // Unicode literal.
                            sSQL[iCount] = "Delete From DOCUMENT_COMMENTING  Where IDOC_ID = " + oTools.ConvertToInt(dr[iCount]["IDOC_ID"].ToString()) + " And LOGIN_NAME =  N'" + oTools.CompileSQL(dr[iCount]["LOGIN_NAME"].ToString()) + "' ";
                        }
                        else if (iSessionType == 2)
                        {
                              sSQL[iCount] = "Delete From DOCUMENT_REVIEW_COMMENTING  Where IDOC_ID = " + oTools.ConvertToInt(dr[iCount]["IDOC_ID"].ToString()) + " And LOGIN_NAME =  N'" + oTools.CompileSQL(dr[iCount]["LOGIN_NAME"].ToString()) + "' ";
                        }
                    }

                    // All statements go in one call; only a return of 1 shows success and closes
                    // the form, otherwise the form stays open with its ticks intact.
                    iRC = oTools.ExecuteSQL(oTools.Native, sSQL, ref parameters, ref sMsg);
                    if (iRC == 1)
                    {
                        MessageBox.Show("Commenting/Review session cancelled successfully.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.Close();
                    }
                }
                else
                {
                    if (dr.Length == 0)
                    {
                        // Nothing is ticked, so the user gets message M_9362 and the form stays
                        // open.
                        MessageBox.Show(MsgManager.GetMessage("M_9362"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        private void btnExit_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
            }
        }
        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (oDsData != null && oDsData.Tables.Count > 0 && oDsData.Tables[0].Rows.Count > 0)
                {
                    // Writes 1 or 0 into every row's ICHK to match the box, overwriting any ticks
                    // set by hand.
                    if (chkSelectAll.Checked)
                    {
                        for (int i = 0; i < oDsData.Tables[0].Rows.Count; i++)
                        {
                            oDsData.Tables[0].Rows[i]["ICHK"] = 1;
                        }
                    }
                    else
                        if (chkSelectAll.Checked == false)
                        {
                            for (int j = 0; j < oDsData.Tables[0].Rows.Count; j++)
                            {
                                oDsData.Tables[0].Rows[j]["ICHK"] = 0;
                            }
                        }
                    // Rebinds the same table so the grid shows the changed check values.
                    grdCancelCommentReview.DataSource = oDsData.Tables[0];
                }
            }
            catch (Exception ex)
            {
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCancelCommentingReview));
            this.panel1 = new System.Windows.Forms.Panel();
            this.grdCancelCommentReview = new DevExpress.XtraGrid.GridControl();
            this.gvCancelCommentReview = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCheck = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcSessionType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSessionTypeOperation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocumentNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSheetNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCancelCommentReview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCancelCommentReview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheckEdit)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grdCancelCommentReview);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(539, 314);
            this.panel1.TabIndex = 0;
            // 
            // grdCancelCommentReview
            // 
            this.grdCancelCommentReview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCancelCommentReview.Location = new System.Drawing.Point(0, 0);
            this.grdCancelCommentReview.MainView = this.gvCancelCommentReview;
            this.grdCancelCommentReview.Name = "grdCancelCommentReview";
            this.grdCancelCommentReview.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiCheckEdit});
            this.grdCancelCommentReview.Size = new System.Drawing.Size(539, 314);
            this.grdCancelCommentReview.TabIndex = 1;
            this.grdCancelCommentReview.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvCancelCommentReview});
            // 
            // gvCancelCommentReview
            // 
            this.gvCancelCommentReview.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcCheck,
            this.gcSessionType,
            this.gcSessionTypeOperation,
            this.gcDocumentNo,
            this.gcSheetNo,
            this.gcUserName,
            this.gcFileName});
            this.gvCancelCommentReview.GridControl = this.grdCancelCommentReview;
            this.gvCancelCommentReview.GroupCount = 1;
            this.gvCancelCommentReview.Name = "gvCancelCommentReview";
            this.gvCancelCommentReview.OptionsSelection.MultiSelect = true;
            this.gvCancelCommentReview.OptionsView.ColumnAutoWidth = false;
            this.gvCancelCommentReview.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcSessionTypeOperation, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gcCheck
            // 
            this.gcCheck.Caption = "Select";
            this.gcCheck.ColumnEdit = this.rpiCheckEdit;
            this.gcCheck.FieldName = "ICHK";
            this.gcCheck.Name = "gcCheck";
            this.gcCheck.OptionsColumn.AllowMove = false;
            this.gcCheck.Visible = true;
            this.gcCheck.VisibleIndex = 0;
            this.gcCheck.Width = 58;
            // 
            // rpiCheckEdit
            // 
            this.rpiCheckEdit.AutoHeight = false;
            this.rpiCheckEdit.Name = "rpiCheckEdit";
            this.rpiCheckEdit.ValueChecked = "1";
            this.rpiCheckEdit.ValueUnchecked = "0";
            // 
            // gcSessionType
            // 
            this.gcSessionType.Caption = "Session Type";
            this.gcSessionType.FieldName = "SESSION_TYPE";
            this.gcSessionType.Name = "gcSessionType";
            this.gcSessionType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcSessionTypeOperation
            // 
            this.gcSessionTypeOperation.Caption = "Type of Operation";
            this.gcSessionTypeOperation.FieldName = "SESSION_TYPE_DESC";
            this.gcSessionTypeOperation.Name = "gcSessionTypeOperation";
            // 
            // gcDocumentNo
            // 
            this.gcDocumentNo.Caption = "Document Number";
            this.gcDocumentNo.FieldName = "DOC_NO";
            this.gcDocumentNo.Name = "gcDocumentNo";
            this.gcDocumentNo.Visible = true;
            this.gcDocumentNo.VisibleIndex = 1;
            this.gcDocumentNo.Width = 129;
            // 
            // gcSheetNo
            // 
            this.gcSheetNo.Caption = "Sheet Number";
            this.gcSheetNo.FieldName = "SHEET_NO";
            this.gcSheetNo.Name = "gcSheetNo";
            this.gcSheetNo.Visible = true;
            this.gcSheetNo.VisibleIndex = 2;
            this.gcSheetNo.Width = 84;
            // 
            // gcUserName
            // 
            this.gcUserName.Caption = "User Name";
            this.gcUserName.FieldName = "USER_NAME";
            this.gcUserName.Name = "gcUserName";
            this.gcUserName.OptionsColumn.AllowMove = false;
            this.gcUserName.Visible = true;
            this.gcUserName.VisibleIndex = 3;
            this.gcUserName.Width = 145;
            // 
            // gcFileName
            // 
            this.gcFileName.Caption = "File Name";
            this.gcFileName.FieldName = "FILE_NAME";
            this.gcFileName.Name = "gcFileName";
            this.gcFileName.OptionsColumn.AllowEdit = false;
            this.gcFileName.Visible = true;
            this.gcFileName.VisibleIndex = 4;
            this.gcFileName.Width = 359;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.chkSelectAll);
            this.panel2.Controls.Add(this.btnExit);
            this.panel2.Controls.Add(this.btnOk);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 316);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(539, 39);
            this.panel2.TabIndex = 1;
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkSelectAll.Location = new System.Drawing.Point(11, 11);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Size = new System.Drawing.Size(131, 17);
            this.chkSelectAll.TabIndex = 60;
            this.chkSelectAll.Text = "Select All/Deselect All";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnExit.Location = new System.Drawing.Point(455, 8);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(76, 23);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "&Cancel";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnOk
            // 
            this.btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOk.Location = new System.Drawing.Point(373, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(76, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "&OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // frmCancelCommentingReview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(539, 355);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCancelCommentingReview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cancel Commenting/Review";
            this.Load += new System.EventHandler(this.frmCancelCommentingReview_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdCancelCommentReview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCancelCommentReview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheckEdit)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
