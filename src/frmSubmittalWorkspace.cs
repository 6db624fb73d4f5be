/*
 * Shows the logged-in user's pending submittals in a DevExpress grid grouped by operation type.
 * From the selected row, the user can create, open or register files of a submittal, replace files
 * of one, or send submittals to a personal folder. The host supplies the shared Tools object and
 * two nav bar controls. AddMenuItem hooks the host's nav bar items to the same private workers the
 * toolbar and context menu use, and builds a Details group holding a view label and a
 * pending-count label. Load restores a saved grid layout, fetches data through DisplaySubmittalWS
 * and localises the form, and closing writes the layout back. Opening and registering first
 * collect the selected SUBMITTAL_IDs and go on only when exactly one comes back; many failures are
 * shown in a warning box and logged through Tools.ErrorLog, while several paths swallow them
 * silently.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WSecurity;
using System.IO;
using WMsg;
using System.Collections.Generic;

namespace Document
{
    /// <summary>
    /// Manages the UI for the submittal workspace.
    /// </summary>
    public class frmSubmittalWorkspace : System.Windows.Forms.Form
    {
        /// <summary>
        /// Host nav bar passed in by the constructor; AddMenuItem scans its Items by name and adds
        /// the Details group to its Groups, so it must be set before AddMenuItem runs.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarControl monbCtrl;
        private DevExpress.XtraNavBar.NavBarControl nbcContainer;
        /// <summary>
        /// This and the next nav bar item fields are filled by AddMenuItem with the host item whose
        /// Name matches, and stay null when the host has no such item.
        /// </summary>
        private DevExpress.XtraNavBar.NavBarItem monbiRegisterAsNew;
        private DevExpress.XtraNavBar.NavBarItem monbiRegisterAsExisting;
        private DevExpress.XtraNavBar.NavBarItem monbiSBTRefresh;
        private DevExpress.XtraNavBar.NavBarItem monbiNewSubmittal;
        private DevExpress.XtraNavBar.NavBarItem monbiSBTShowDetails;
        private DevExpress.XtraNavBar.NavBarItem monbiSendToPersonalFolder;
        /// <summary>
        /// Created only in AddMenuItem, so it is null until then, yet DisplaySubmittalWS writes to
        /// it after every fetch that returns tables; AddMenuItem therefore has to run before data
        /// is loaded.
        /// </summary>
        private System.Windows.Forms.Label lblSBTCount = null; ////////////To Display Count of In-Work SBT
        /// <summary>
        /// Also created in AddMenuItem; its text is set once to the default view caption and
        /// nothing in this form changes it afterwards.
        /// </summary>
        private System.Windows.Forms.Label lblSelectedView = null;
        /// <summary>
        /// Public so the host can reach the Details group; it is null until AddMenuItem creates it,
        /// and each AddMenuItem call creates and adds another group.
        /// </summary>
        public DevExpress.XtraNavBar.NavBarGroup monbgDetail;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbNewSubmittal;
        private System.Windows.Forms.ToolStripButton tsbOpenSunmittal; 
        private System.Windows.Forms.ToolStripButton tsbRefreshSubmital;
        private System.Windows.Forms.ToolStripDropDownButton tsbRegister;
        private System.Windows.Forms.ToolStripMenuItem tsbNewDoc;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Views.Grid.GridView grvSubmittal;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.GridControl grdSubmittal;
        private ContextMenuStrip cmnuSubmittal;
        private ToolStripMenuItem tsmNew;
        private ToolStripMenuItem tsmOpen;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem registerAsToolStripMenuItem;
        private ToolStripMenuItem mnuRegisterNew;
        private ToolStripMenuItem mnuRegisterExisting;
        private ToolStripMenuItem tsbExistingDoc;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gcSubTypeCode;
        private DevExpress.XtraGrid.Columns.GridColumn gcSubTypeDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcOprationType;



        /// <summary>
        /// Clas shared object
        /// </summary>
        private Shared.Tools oTools = null;
        /// <summary>
        /// Lives for a single refresh: HandleGridFocusedRow(true) creates it and saves the view
        /// state, and HandleGridFocusedRow(false) restores from it and sets it back to null.
        /// </summary>
        private Utilities.GridViewRefreshHelper oGridFocusedRow = null;

        /// <summary>
        /// Defaults to -1 until a caller sets SelectedFolderId.
        /// </summary>
        int iSelectedFolderId = -1;

        /// <summary>
        /// Plain accessor over iSelectedFolderId with no validation, so any integer, negatives
        /// included, is accepted.
        /// </summary>
        public int SelectedFolderId
        {
            get
            {
                return iSelectedFolderId;
            }
            set
            {
                iSelectedFolderId = value;
            }
        }
        /// <summary>
        /// Submittal ID handed in by the constructor; NewSubmittal passes it to ShowDocSubmittal
        /// unchanged, whatever value the host chose.
        /// </summary>
        private int iSubmittalID = -1;
        /// <summary>
        /// Row count of the first table from the last fetch that returned tables; AddMenuItem reads
        /// it when it builds the count label, so calling AddMenuItem after a load shows the current
        /// total.
        /// </summary>
        private int iTotalSBT = 0;
        /// <summary>
        /// Reused across refreshes: it is passed by reference to GetSubmittalWorkspace, and its
        /// first table becomes the grid's data source.
        /// </summary>
        private DataSet oDsSubmittalWS = new DataSet();

        /// <summary>
        /// Layout file in the application start-up folder, so one file serves every user of that
        /// install; Load restores from it when it exists and FormClosing overwrites it.
        /// </summary>
        string sCurrentViewFilePath = Application.StartupPath + @"\SubmittalWSGridView.XML";
        private ToolStripButton tsbHelp;
        /// <summary>
        /// Set only by the toolbar refresh button so that DisplaySubmittalWS also raises the
        /// workspace refresh event; the finally block of DisplaySubmittalWS clears it on every
        /// call, so it covers one refresh only.
        /// </summary>
        bool bFromRefreshToolStripMenuItem = false;
        private ToolStripMenuItem tsmSendToPFolder;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="viSBTId"></param>
        /// <param name="roTools"></param>
        /// <param name="rmonbCtrl"></param>
        /// <param name="rnbcContainer"></param>
        public frmSubmittalWorkspace(int viSBTId, ref Shared.Tools roTools, ref DevExpress.XtraNavBar.NavBarControl rmonbCtrl, ref DevExpress.XtraNavBar.NavBarControl rnbcContainer)
        {

            // InitializeComponent runs first so the grid, toolbar and menus exist before anything
            // below refers to them.
            InitializeComponent();
            // Every data call, security check, message, help request and error log in this form
            // goes through this shared Tools object.
            oTools = roTools; 
            iSubmittalID = viSBTId;
            monbCtrl = rmonbCtrl;
            nbcContainer = rnbcContainer;
        }
        /// <summary>
        /// Overrides dispose to clean up the component list.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components holds the designer-created items registered with the container, such
                // as the context menu, and is disposed only on an explicit Dispose.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region " Windows Form Designer generated code "

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSubmittalWorkspace));
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbNewSubmittal = new System.Windows.Forms.ToolStripButton();
            this.tsbOpenSunmittal = new System.Windows.Forms.ToolStripButton();
            this.tsbRefreshSubmital = new System.Windows.Forms.ToolStripButton();
            this.tsbRegister = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbNewDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbExistingDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grvSubmittal = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcOprationType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSubTypeDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSubTypeCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdSubmittal = new DevExpress.XtraGrid.GridControl();
            this.cmnuSubmittal = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSendToPFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRegisterNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRegisterExisting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grvSubmittal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSubmittal)).BeginInit();
            this.cmnuSubmittal.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripMenuItem5
            // 
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            // 
            // toolStripMenuItem6
            // 
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // toolStripMenuItem2
            // 
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            // 
            // toolStripMenuItem3
            // 
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            // 
            // toolStripMenuItem4
            // 
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbNewSubmittal,
            this.tsbOpenSunmittal,
            this.tsbRefreshSubmital,
            this.tsbRegister,
            this.tsbHelp});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsbNewSubmittal
            // 
            this.tsbNewSubmittal.Image = global::Document.Properties.Resources.navBarItemView_SmallImage;
            resources.ApplyResources(this.tsbNewSubmittal, "tsbNewSubmittal");
            this.tsbNewSubmittal.Name = "tsbNewSubmittal";
            this.tsbNewSubmittal.Click += new System.EventHandler(this.tsbNewSubmittal_Click);
            // 
            // tsbOpenSunmittal
            // 
            this.tsbOpenSunmittal.Image = global::Document.Properties.Resources.btnOpenForEdit_Image;
            resources.ApplyResources(this.tsbOpenSunmittal, "tsbOpenSunmittal");
            this.tsbOpenSunmittal.Name = "tsbOpenSunmittal";
            this.tsbOpenSunmittal.Click += new System.EventHandler(this.tsbOpenSunmittal_Click);
            // 
            // tsbRefreshSubmital
            // 
            this.tsbRefreshSubmital.Image = global::Document.Properties.Resources.Refresh;
            resources.ApplyResources(this.tsbRefreshSubmital, "tsbRefreshSubmital");
            this.tsbRefreshSubmital.Name = "tsbRefreshSubmital";
            this.tsbRefreshSubmital.Click += new System.EventHandler(this.tsbRefreshSubmital_Click);
            // 
            // tsbRegister
            // 
            this.tsbRegister.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbNewDoc,
            this.tsbExistingDoc});
            this.tsbRegister.Image = global::Document.Properties.Resources.Register;
            resources.ApplyResources(this.tsbRegister, "tsbRegister");
            this.tsbRegister.Name = "tsbRegister";
            // 
            // tsbNewDoc
            // 
            this.tsbNewDoc.Name = "tsbNewDoc";
            resources.ApplyResources(this.tsbNewDoc, "tsbNewDoc");
            this.tsbNewDoc.Click += new System.EventHandler(this.tsbNewDoc_Click);
            // 
            // tsbExistingDoc
            // 
            this.tsbExistingDoc.Name = "tsbExistingDoc";
            resources.ApplyResources(this.tsbExistingDoc, "tsbExistingDoc");
            this.tsbExistingDoc.Click += new System.EventHandler(this.tsbExistingDoc_Click);
            // 
            // tsbHelp
            // 
            this.tsbHelp.Image = global::Document.Properties.Resources.Export_Wizard;
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // gridColumn8
            // 
            resources.ApplyResources(this.gridColumn8, "gridColumn8");
            this.gridColumn8.FieldName = "SUBMITTAL_ID";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.AllowEdit = false;
            this.gridColumn8.OptionsColumn.ReadOnly = true;
            this.gridColumn8.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn6
            // 
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.FieldName = "SUBMITTED_ON";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            this.gridColumn6.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn5
            // 
            resources.ApplyResources(this.gridColumn5, "gridColumn5");
            this.gridColumn5.FieldName = "CREATED_BY";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowEdit = false;
            this.gridColumn5.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn4
            // 
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "CREATED_ON";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "ORDER_NO";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "SUBMITTAL_REF_NO";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            // 
            // grvSubmittal
            // 
            this.grvSubmittal.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcOprationType,
            this.gridColumn1,
            this.gridColumn2,
            this.gcSubTypeDesc,
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn6,
            this.gridColumn7,
            this.gridColumn8,
            this.gridColumn9,
            this.gridColumn10,
            this.gcSubTypeCode});
            this.grvSubmittal.GridControl = this.grdSubmittal;
            this.grvSubmittal.GroupCount = 1;
            this.grvSubmittal.Name = "grvSubmittal";
            this.grvSubmittal.OptionsView.ColumnAutoWidth = false;
            this.grvSubmittal.OptionsView.ShowAutoFilterRow = true;
            this.grvSubmittal.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcOprationType, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gcOprationType
            // 
            resources.ApplyResources(this.gcOprationType, "gcOprationType");
            this.gcOprationType.FieldName = "OPERATION_TYPE";
            this.gcOprationType.Name = "gcOprationType";
            // 
            // gcSubTypeDesc
            // 
            resources.ApplyResources(this.gcSubTypeDesc, "gcSubTypeDesc");
            this.gcSubTypeDesc.FieldName = "TRANS_DESC";
            this.gcSubTypeDesc.Name = "gcSubTypeDesc";
            this.gcSubTypeDesc.OptionsColumn.AllowEdit = false;
            // 
            // gridColumn7
            // 
            resources.ApplyResources(this.gridColumn7, "gridColumn7");
            this.gridColumn7.FieldName = "SUBMITTED_BY";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowEdit = false;
            this.gridColumn7.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn9
            // 
            resources.ApplyResources(this.gridColumn9, "gridColumn9");
            this.gridColumn9.FieldName = "SUBMITTAL_DESC";
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn10
            // 
            resources.ApplyResources(this.gridColumn10, "gridColumn10");
            this.gridColumn10.FieldName = "EXT_AGENCY_TRN_NO";
            this.gridColumn10.Name = "gridColumn10";
            this.gridColumn10.OptionsColumn.ReadOnly = true;
            // 
            // gcSubTypeCode
            // 
            resources.ApplyResources(this.gcSubTypeCode, "gcSubTypeCode");
            this.gcSubTypeCode.FieldName = "SUBMITTAL_TYPE";
            this.gcSubTypeCode.Name = "gcSubTypeCode";
            this.gcSubTypeCode.OptionsColumn.AllowEdit = false;
            // 
            // grdSubmittal
            // 
            this.grdSubmittal.ContextMenuStrip = this.cmnuSubmittal;
            resources.ApplyResources(this.grdSubmittal, "grdSubmittal");
            this.grdSubmittal.MainView = this.grvSubmittal;
            this.grdSubmittal.Name = "grdSubmittal";
            this.grdSubmittal.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvSubmittal});
            this.grdSubmittal.Click += new System.EventHandler(this.grdSubmittal_Click);
            this.grdSubmittal.DoubleClick += new System.EventHandler(this.grdSubmittal_DoubleClick);
            // 
            // cmnuSubmittal
            // 
            this.cmnuSubmittal.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmNew,
            this.tsmOpen,
            this.refreshToolStripMenuItem,
            this.registerAsToolStripMenuItem,
            this.tsmSendToPFolder});
            this.cmnuSubmittal.Name = "cmnuSubmittal";
            resources.ApplyResources(this.cmnuSubmittal, "cmnuSubmittal");
            // 
            // tsmNew
            // 
            this.tsmNew.Image = global::Document.Properties.Resources.navBarItemView_SmallImage;
            this.tsmNew.Name = "tsmNew";
            resources.ApplyResources(this.tsmNew, "tsmNew");
            this.tsmNew.Click += new System.EventHandler(this.tsmNew_Click);
            // 
            // tsmOpen
            // 
            this.tsmOpen.Image = global::Document.Properties.Resources.btnOpenForEdit_Image;
            this.tsmOpen.Name = "tsmOpen";
            resources.ApplyResources(this.tsmOpen, "tsmOpen");
            this.tsmOpen.Click += new System.EventHandler(this.tsmOpen_Click);
            // 
            // tsmSendToPFolder
            // 
            this.tsmSendToPFolder.Image = global::Document.Properties.Resources.Personal_Folder___16;
            this.tsmSendToPFolder.Name = "tsmSendToPFolder";
            resources.ApplyResources(this.tsmSendToPFolder, "tsmSendToPFolder");
            this.tsmSendToPFolder.Click += new System.EventHandler(this.tsmSendToPFolder_Click);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Image = global::Document.Properties.Resources.Refresh;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            resources.ApplyResources(this.refreshToolStripMenuItem, "refreshToolStripMenuItem");
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // registerAsToolStripMenuItem
            // 
            this.registerAsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRegisterNew,
            this.mnuRegisterExisting});
            this.registerAsToolStripMenuItem.Image = global::Document.Properties.Resources.Register;
            this.registerAsToolStripMenuItem.Name = "registerAsToolStripMenuItem";
            resources.ApplyResources(this.registerAsToolStripMenuItem, "registerAsToolStripMenuItem");
            // 
            // mnuRegisterNew
            // 
            this.mnuRegisterNew.Name = "mnuRegisterNew";
            resources.ApplyResources(this.mnuRegisterNew, "mnuRegisterNew");
            this.mnuRegisterNew.Click += new System.EventHandler(this.mnuRegisterNew_Click);
            // 
            // mnuRegisterExisting
            // 
            this.mnuRegisterExisting.Name = "mnuRegisterExisting";
            resources.ApplyResources(this.mnuRegisterExisting, "mnuRegisterExisting");
            this.mnuRegisterExisting.Click += new System.EventHandler(this.mnuRegisterExisting_Click);
            // 
            // frmSubmittalWorkspace
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdSubmittal);
            this.Controls.Add(this.toolStrip1);
            this.Name = "frmSubmittalWorkspace";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSubmittalWorkspace_FormClosing);
            this.Load += new System.EventHandler(this.frmSubmittalWorkspace_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grvSubmittal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSubmittal)).EndInit();
            this.cmnuSubmittal.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Handles form loading.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmSubmittalWorkspace_Load(object sender, System.EventArgs e)
        {
            // Any exception in the steps below is swallowed, so a bad layout file or a failed
            // initialise leaves the form open with whatever was already loaded.
            try
            {

                // The saved layout is restored before the data is bound, so the column order,
                // grouping and filters from the last close apply to the first fetch.
                if (System.IO.File.Exists(sCurrentViewFilePath))
                {
                    grvSubmittal.RestoreLayoutFromXml(sCurrentViewFilePath);
                }
                // DisplaySubmittalWS writes to lblSBTCount, which exists only after the host has
                // called AddMenuItem.
                DisplaySubmittalWS();
                Localise();

                // The CWEIManager gets the module file name, the form name and the form itself as
                // an object; its return code and error text are not checked.
                Shared.CWEIManager oCWEIMgr = null;
                object oParam = null;
                oCWEIMgr = new Shared.CWEIManager(ref oTools);
                oParam = this;
                string errMessage = string.Empty;
                int ret = oCWEIMgr.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oParam, ref errMessage);
            }
            catch (System.Exception excep)
            {
            }
        }



        /// <summary>
        /// Asks CGuiApi to customise this form's UI for the executing assembly; a non-success code
        /// simply returns, and any exception is ignored so the designer text stays in place.
        /// </summary>
        void Localise()
        {
            Shared.CGuiApi localizer = null;

            try
            {
                System.Windows.Forms.Form oTempForm = null;
                string messageString = string.Empty;
                oTempForm = this;
                localizer = new Shared.CGuiApi();

                if (localizer.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref oTempForm, ref messageString) != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Sucess)
                    return;

            }
            catch { }//Error localising form for some reason... keep the dummy text for now if this is the case.
            finally
            {
                localizer = null;
            }
        }

        /// <summary>
        /// Populates data set with submital data.
        /// </summary>
        public void DisplaySubmittalWS()
        {

            // A new gateway object is made on every refresh, and the return code starts as
            // Internalerror, so only an explicit result from GetSubmittalWorkspace can change it.
            Nucleus_GateWay.cSubmittal oSBTWorkspace = new Nucleus_GateWay.cSubmittal(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eRetCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Internalerror;
            string sFilter = string.Empty;
            string errMsg = string.Empty;
            try
            {
                // Comma-separated list of the columns to fetch; the format call has no
                // placeholders, so the text passes through as written, line break included, and
                // the grid columns' FieldName values must match these names.
                sFilter = string.Format("SUBMITTAL_ID,SUBMITTAL_REF_NO,SUBMITTAL_DESC,ORDER_NO,ORDER_ID,CREATED_BY,\r\n                        CREATED_ON,SUBMITTED_BY,SUBMITTED_ON,SUBMITTAL_TYPE,TRANS_DESC,EXT_AGENCY_TRN_NO,OPERATION_TYPE");
                // Passes the login name, 0, the column list and an empty string. Only the
                // Internalerror code is treated as failure, so any other return code continues to
                // the table check below.
                eRetCode = oSBTWorkspace.GetSubmittalWorkspace(oTools.LoginName, 0, sFilter, "", ref oDsSubmittalWS,  ref errMsg);
                if (eRetCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Internalerror)
                {
                    System.Windows.Forms.MessageBox.Show(errMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                // Data is bound only when at least two tables come back, though only the first is
                // used; with fewer tables the grid and the count keep their previous values.
                if (oDsSubmittalWS != null && oDsSubmittalWS.Tables.Count > 1)
                {


                    iTotalSBT = oDsSubmittalWS.Tables[0].Rows.Count;
                    // Throws while AddMenuItem has not yet run, because the label is still null;
                    // the outer catch swallows that and the grid is left unbound.
                    lblSBTCount.Text = "Total Submittal Pending: " + iTotalSBT.ToString();

                    // Saving the view state before swapping the data source and restoring it
                    // afterwards keeps the user on the same SUBMITTAL_ID across a refresh.
                    HandleGridFocusedRow(true);
                    grdSubmittal.DataSource = oDsSubmittalWS.Tables[0];
                    HandleGridFocusedRow(false);
                     
                    // Only the toolbar refresh path sets this flag, so the context menu and nav
                    // bar refreshes reload the grid without raising the workspace refresh event.
                    if (this.bFromRefreshToolStripMenuItem)
                    {
                        try
                        {
                            // Tells the host to refresh the SUBMITTAL workspace; a failure there
                            // is ignored so the reload already done still stands.
                            oTools.RefreshWorkspace_Event(Shared.Tools.RefreshWS.SUBMITTAL, 0, 0, 0, false);
                        }
                        catch 
                        {
                           
                        }
                    }
                    

                }
            }
            catch (Exception errExp)
            {
            }
            finally
            {
                 // Cleared even on a failed fetch or an early return, so a refresh that never
                 // reached the event does not leave the flag set for the next call.
                 bFromRefreshToolStripMenuItem = false;
            }

        }
        /// <summary>
        /// Handles showdetails click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void monbiSBTShowDetails_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenSunmittal();
        }

        /// <summary>
        /// Handles new submittal click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void monbiNewSubmittal_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Before opening anything, the user must hold CreateSubmittal rights on the Submittal
            // object type, checked with object ID -1; on denial the returned message is shown and
            // nothing opens, and any exception in this handler is swallowed without a message.
            try
            {
                string message = string.Empty;
                CSecurity security = new CSecurity(ref oTools);
                Tools toolsSecurity = new WSecurity.Tools(ref oTools);
                bool isAllow = security.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Submittal, -1, oTools.LoginName, CSecurity.SecurityAccess.CreateSubmittal, ref message);
                if (!isAllow)
                {
                    MessageBox.Show(message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                NewSubmittal();


            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// Handles refresh click event to populate submittal data.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void monbiSBTRefresh_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {

            // No try block is needed here because DisplaySubmittalWS catches its own exceptions;
            // the flag stays false, so no workspace refresh event is raised.
            DisplaySubmittalWS();

        }
        /// <summary>
        /// Handles remove click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void monbiSBTRemove_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {

        }
        /// <summary>
        /// Handles register as new event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void monbiRegisterAsNew_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                RegisterAsNewDoc();
            }
            catch (System.Exception Exep)
            {
                MessageBox.Show(Exep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Logging sits in its own try so that a failing ErrorLog cannot escape the handler
                // after the message was shown; the same pattern recurs throughout this form.
                try { oTools.ErrorLog(Exep.ToString(), Exep.Message, " ", this.Name, "WorkSpace"); }
                catch { }
            }
        }
        /// <summary>
        /// Handles register as existing event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void monbiRegisterAsExisting_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                RegisterAsExistingDoc();
            }
            catch (System.Exception Exep)
            {
                MessageBox.Show(Exep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(Exep.ToString(), Exep.Message, " ", this.Name, "WorkSpace"); }
                catch { }
            }
        }
        /// <summary>
        /// Send submittals to personal folder click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void monbiSendToPersonalFolder_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                SendToPersonalFolder();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "monbiSendToPersonalFolder_LinkClicked ", this.Name, "WorkSpace"); }
                catch { }
            }
        }
        /// <summary>
        /// Adds menu item
        /// </summary>
        public void AddMenuItem()
        {
            // Looks up each host nav bar item by Name; names matching no case are ignored.
            // Handlers are added with +=, so calling this method twice attaches each handler twice
            // and one click then runs the action twice.
            try
            {
                foreach (DevExpress.XtraNavBar.NavBarItem nbi in monbCtrl.Items )
                {
                    switch (nbi.Name)
                    {
                        case "nbiSBTShowDetails":
                            {
                                monbiSBTShowDetails = nbi;
                                nbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiSBTShowDetails_LinkClicked);
                                break;
                            }
                        case "nbiNewSubmittal":
                            {
                                monbiNewSubmittal = nbi;
                                nbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiNewSubmittal_LinkClicked);
                                break;
                            }

                        case "nbiSBTRefresh":
                            {
                                monbiSBTRefresh = nbi;
                                nbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiSBTRefresh_LinkClicked);
                                break;
                            }
                        case "nbiRegisterAsNew":
                            {
                                monbiRegisterAsNew = nbi;
                                nbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiRegisterAsNew_LinkClicked);
                                break;
                            }
                        case "nbiRegisterAsExisting":
                            {
                                monbiRegisterAsExisting = nbi;
                                nbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiRegisterAsExisting_LinkClicked);
                                break;
                            }
                        case "nbiSendToPFolderSubmittal":
                            {
                                monbiSendToPersonalFolder = nbi;
                                nbi.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiSendToPersonalFolder_LinkClicked);
                                break;
                            }
                    }


                }

                // The Details group uses the control-container style so plain labels can be placed
                // inside it, and its container height is fixed at 60 pixels.
                monbgDetail = new DevExpress.XtraNavBar.NavBarGroup();
                monbCtrl.Groups.Add(monbgDetail);
                monbgDetail.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
                monbgDetail.Name = "nbgSbtWS_Details";
                monbgDetail.Caption = "Details";
                monbgDetail.Expanded = true;
                monbgDetail.ControlContainer.Height = 60;

                // Labels are stacked downwards with a 5-pixel gap: the view label sits at top 10,
                // and if it autosizes to 15 pixels high the count label goes to 10 + 15 + 5 = 30.
                int iTop = 10;


                lblSelectedView = new Label();
                lblSelectedView.Text = "Workspace View: Default View";
                lblSelectedView.AutoSize = true;
                lblSelectedView.BackColor = Color.Transparent;
                lblSelectedView.Top = iTop;
                lblSelectedView.Left = 5;
                monbgDetail.ControlContainer.Controls.Add(lblSelectedView);
                iTop = lblSelectedView.Top + lblSelectedView.Height + 5;



                lblSBTCount = new Label();
                // Uses iTotalSBT, which is still 0 unless data was fetched before this call;
                // DisplaySubmittalWS updates the text on later refreshes.
                lblSBTCount.Text = "Total Submittal Pending: " + iTotalSBT.ToString();
                lblSBTCount.AutoSize = true;
                lblSBTCount.BackColor = Color.Transparent;
                lblSBTCount.Top = iTop;
                lblSBTCount.Left = 5;
                monbgDetail.ControlContainer.Controls.Add(lblSBTCount);
                iTop = lblSBTCount.Top + lblSBTCount.Height + 5;


            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(excp.ToString(), excp.Message, " ", this.Name, "WorkSpace"); }
                catch { }
            }
            // Localise runs after the try block, so it happens even when finding items or building
            // the Details group fails.
            Localise();
        }
        /// <summary>
        /// Handles new submittal click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbNewSubmittal_Click(object sender, System.EventArgs e)
        {
            // Same CreateSubmittal check as the nav bar handler, but here failures are shown in a
            // warning box and logged.
            try
            {
                string message = string.Empty;
                CSecurity security = new CSecurity(ref oTools);
                 Tools toolsSecurity = new WSecurity.Tools(ref oTools);
                bool isAllow = security.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Submittal, -1, oTools.LoginName, CSecurity.SecurityAccess.CreateSubmittal,  ref message);
                if (!isAllow)
                {
                    MessageBox.Show(message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }
                NewSubmittal();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "WorkSpace"); }
                catch { }
            }
        }
        /// <summary>
        /// New Submittal
        /// </summary>
        void NewSubmittal()
        {
            try
            {
                // Opens the submittal screen with the ID given to the constructor and a second
                // argument of 0; no grid selection is involved.
                oTools.oIShowObj.ShowDocSubmittal(iSubmittalID, 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "WorkSpace"); }
                catch { }
            }
        }
        /// <summary>
        /// Handles open submittal event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbOpenSunmittal_Click(object sender, System.EventArgs e)
        {
            try
            {
                OpenSunmittal();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "WorkSpace"); }
                catch { }
            }
        }

        /// <summary>
        /// Open the selected submittal
        /// </summary>
        void OpenSunmittal()
        {
            try
            {
                // With nothing selected, the method does nothing and shows no message.
                if (grvSubmittal.SelectedRowsCount > 0)
                {

                    // The grid is grouped by OPERATION_TYPE, so the first selected handle may be a
                    // group row, for which GetDataRow gives null; that case shows M_9260.
                    DataRow dr = grvSubmittal.GetDataRow(grvSubmittal.GetSelectedRows()[0]);
                    if (dr == null)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9260"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    DataSet dsSelectedObjs = new DataSet();
                    Utilities.DocumentTools objDocTools = new Utilities.DocumentTools(ref oTools);
                    // Fills dsSelectedObjs from the focused view using the SUBMITTAL_ID column;
                    // its first table must hold exactly one row, so zero rows give M_9260 and two
                    // or more give M_9296.
                    objDocTools.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)this.grdSubmittal.FocusedView, "SUBMITTAL_ID", ref dsSelectedObjs, "");

                    if (!(dsSelectedObjs != null && dsSelectedObjs.Tables.Count > 0 && dsSelectedObjs.Tables[0].Rows.Count > 0))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9260"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (dsSelectedObjs != null && dsSelectedObjs.Tables.Count > 0 && dsSelectedObjs.Tables[0].Rows.Count > 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9296"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // The first selected row is read again; if it is null here, the method ends
                    // quietly.
                    dr = grvSubmittal.GetDataRow(grvSubmittal.GetSelectedRows()[0]);
                    if (dr != null)
                    {

                        int iID = 0;
                        // TryParse leaves iID at 0 for a null or non-numeric value, and only
                        // positive IDs open a submittal, so "125" opens submittal 125 while an
                        // empty value does nothing.
                        int.TryParse(dr["SUBMITTAL_ID"].ToString(), out iID);
                        if (iID > 0)
                        {

                            oTools.oIShowObj.ShowDocSubmittal(iID, 0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "WorkSpace"); }
                catch { }
            }
        }
        /// <summary>
        /// Handles refresh click event to populate submittal data.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbRefreshSubmital_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Set before the call so this refresh also raises the workspace refresh event;
                // DisplaySubmittalWS clears it again.
                this.bFromRefreshToolStripMenuItem = true;
                DisplaySubmittalWS();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "WorkSpace"); }
                catch { }

            }
        }
        /// <summary>
        /// Handles Open Main menu click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmOpen_Click(object sender, System.EventArgs e)
        {
            OpenSunmittal();
        }

        /// <summary>
        /// Handles New Main main click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmNew_Click(object sender, System.EventArgs e)
        {
            // Same CreateSubmittal check as the toolbar button, here without a surrounding try
            // block.
            string message = string.Empty;
            CSecurity security = new CSecurity(ref oTools);
            Tools toolsSecurity = new WSecurity.Tools(ref oTools);
            bool isAllow = security.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Submittal, -1, oTools.LoginName, CSecurity.SecurityAccess.CreateSubmittal, ref message);
            if (! isAllow)
            {
                MessageBox.Show(message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }
            this.NewSubmittal();
 
        }


        /// <summary>
        /// Reloads without setting the refresh flag, so the host's workspace refresh event is not
        /// raised; any exception is ignored.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                DisplaySubmittalWS();
            }
            catch { }
        }

        private void mnuRegisterExisting_Click(object sender, EventArgs e)
        {
            try
            {
                RegisterAsExistingDoc(); 
            }
            catch (System.Exception Exep)
            {
                MessageBox.Show(Exep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(Exep.ToString(), Exep.Message, " ", this.Name, "WorkSpace"); }
                catch { }
            }
           
        }

        private void mnuRegisterNew_Click(object sender, EventArgs e)
        {

            try
            {
                RegisterAsNewDoc();
            }
            catch (System.Exception Exep)
            {
                MessageBox.Show(Exep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(Exep.ToString(), Exep.Message, " ", this.Name, "WorkSpace"); }
                catch { }
            }
        
        }


        /// <summary>
        /// Follows the same single-selection rule as OpenSunmittal: nothing happens with no
        /// selection, M_9260 appears when no ID is collected, and M_9296 appears when more than one
        /// is.
        /// </summary>
        private void RegisterAsNewDoc()
        {
            try
            {
                if (grvSubmittal.SelectedRowsCount > 0)
                {
                    DataSet dsSelectedObjs = new DataSet();
                    Utilities.DocumentTools objDocTools = new Utilities.DocumentTools(ref oTools);
                    objDocTools.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)this.grdSubmittal.FocusedView, "SUBMITTAL_ID", ref dsSelectedObjs, "");

                    if (!(dsSelectedObjs != null && dsSelectedObjs.Tables.Count > 0 && dsSelectedObjs.Tables[0].Rows.Count > 0))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9260"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (dsSelectedObjs != null && dsSelectedObjs.Tables.Count > 0 && dsSelectedObjs.Tables[0].Rows.Count > 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9296"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Unlike OpenSunmittal there is no earlier null check, so a first selected row
                    // that yields null simply ends the method without a message.
                    DataRow dr = grvSubmittal.GetDataRow(grvSubmittal.GetSelectedRows()[0]);
                    if (dr != null )
                    {
                        int iID = 0;
                        int.TryParse(dr["SUBMITTAL_ID"].ToString(), out iID);
                        if (iID > 0)
                        {

                            // Only files not yet linked to a document end up in this set; the
                            // register form opens only when at least one such file exists, and any
                            // exception while building or showing it is ignored.
                            DataSet oDsRegisterDocs = new DataSet();
                            try
                            {
                                PopulateRegisterDataset(ref oDsRegisterDocs, iID);

                                if (oDsRegisterDocs != null && oDsRegisterDocs.Tables[0].Rows.Count > 0)
                                {
                                    // Mode 1 opens the bulk register form; RegisterSubmittal
                                    // treats any other value as replace.
                                    this.RegisterSubmittal(oDsRegisterDocs, iID, 1);
                                }
                            }
                            catch (Exception Exep)
                            { }
                            

                        }
                    }
                }
            }
            catch (System.Exception Exep)
            {
                MessageBox.Show(Exep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(Exep.ToString(), Exep.Message, " ", this.Name, "WorkSpace"); }
                catch { }
            }
        }

        /// <summary>
        /// Mirrors RegisterAsNewDoc step by step; the only difference is mode 2, which sends the
        /// files to the multiple replace form instead.
        /// </summary>
        private void RegisterAsExistingDoc()
        {
            try
            {
                if (grvSubmittal.SelectedRowsCount > 0)
                {

                    DataSet dsSelectedObjs = new DataSet();
                    Utilities.DocumentTools objDocTools = new Utilities.DocumentTools(ref oTools);
                    objDocTools.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)this.grdSubmittal.FocusedView, "SUBMITTAL_ID", ref dsSelectedObjs, "");

                    if (!(dsSelectedObjs != null && dsSelectedObjs.Tables.Count > 0 && dsSelectedObjs.Tables[0].Rows.Count > 0))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9260"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (dsSelectedObjs != null && dsSelectedObjs.Tables.Count > 0 && dsSelectedObjs.Tables[0].Rows.Count > 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_9296"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    
                     DataRow dr = grvSubmittal.GetDataRow(grvSubmittal.GetSelectedRows()[0]);
                    if (dr != null )
                    {
                        int iID = 0;
                        int.TryParse(dr["SUBMITTAL_ID"].ToString(), out iID);
                        if(iID>0)
                        {
                            DataSet oDsRegisterDocs = new DataSet();
                            try
                            {
                                PopulateRegisterDataset(ref oDsRegisterDocs, iID);

                                // Tables[0] is read without a count check; PopulateRegisterDataset
                                // adds that table before filling it, and any exception here is
                                // swallowed by the inner catch.
                                if (oDsRegisterDocs != null && oDsRegisterDocs.Tables[0].Rows.Count > 0)
                                {
                                    this.RegisterSubmittal(oDsRegisterDocs, iID, 2);
                                }
                            }
                            catch (Exception Exep)
                            { }
                        }
                    }
                }
            }
            catch (System.Exception Exep)
            {
                MessageBox.Show(Exep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(Exep.ToString(), Exep.Message, " ", this.Name, "WorkSpace"); }
                catch { }
            }
        }

        /// <summary>
        /// Builds a one-table set of the submittal's files that have no FILE_ID yet, copying order
        /// and external agency data from the header row; the caller's set must be empty, since the
        /// new table is assumed to be Tables[0].
        /// </summary>
        private void PopulateRegisterDataset(ref DataSet oDsPopulateSubmittal, int iSubmittalID)
        {
            string errMsg = string.Empty;
            DataRow oDr = null;
            DataSet oDsSubmittal = new DataSet();
            int iFlag = -1;
            Nucleus_GateWay.cSubmittal oCSubmittal = new Nucleus_GateWay.cSubmittal(ref oTools);
            System.Collections.Generic.List<Shared.NucleusEnumerators.Submittal.SubmittalProperties> getSubmittalProperties
                                        = new System.Collections.Generic.List<Shared.NucleusEnumerators.Submittal.SubmittalProperties>();
            try
            {
                // The details call gets an empty property list. A non-success code becomes an
                // exception, so the catch below shows M_4357 with the error text and logs it, but
                // the method still goes on to build the table from whatever oDsSubmittal holds.
                if (oCSubmittal.GetSubmittalDetails(iSubmittalID, getSubmittalProperties, ref oDsSubmittal, ref errMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Sucess)
                {
                    throw new Exception(errMsg);
                }

            }
            catch (Exception excp)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4357"), 1900012, true) + excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(excp.ToString(), excp.Message, " ", this.Name, "Submittal"); }
                catch { }
            }
            try
            {
                // Columns are added by name only, so they are string columns; FILE_ID is converted
                // to int first and then stored as text.
                oDsPopulateSubmittal.Tables.Add();
                oDsPopulateSubmittal.Tables[0].Columns.Add("FILE_ID");
                oDsPopulateSubmittal.Tables[0].Columns.Add("FILE_NAME");
                oDsPopulateSubmittal.Tables[0].Columns.Add("EXT_AGENCY_TRN_NO");
                oDsPopulateSubmittal.Tables[0].Columns.Add("ORDER_ID");
                oDsPopulateSubmittal.Tables[0].Columns.Add("ORDER_NO");


                // If FILE_DETAILS is missing, the name indexer yields null and the resulting
                // exception is swallowed by the final catch, leaving an empty table; a
                // FILE_DETAILS table with no rows skips this block and shows no message.
                if (oDsSubmittal != null && oDsSubmittal.Tables["FILE_DETAILS"].Rows.Count > 0)
                {
                    for (int i = 0; i < oDsSubmittal.Tables["FILE_DETAILS"].Rows.Count; i++)
                    {
                        // A file qualifies when its FILE_ID is DBNull or empty text. For example,
                        // three file rows with FILE_ID null, empty and 57 give two output rows,
                        // each taking its FILE_ID from SUBMITTAL_FILE_ID.
                        if (oDsSubmittal.Tables["FILE_DETAILS"].Rows[i]["FILE_ID"] == DBNull.Value ||
                    !(oDsSubmittal.Tables["FILE_DETAILS"].Rows[i]["FILE_ID"].ToString().Length > 0))
                        {
                            oDr = oDsPopulateSubmittal.Tables[0].NewRow();
                            oDr["FILE_ID"] = Convert.ToInt32(oDsSubmittal.Tables["FILE_DETAILS"].Rows[i]["SUBMITTAL_FILE_ID"].ToString());
                            oDr["FILE_NAME"] = oDsSubmittal.Tables["FILE_DETAILS"].Rows[i]["ORIGINAL_F_NAME"].ToString();
                            // Every output row copies the same values from the first
                            // SUBMITTAL_HEADER row.
                            oDr["EXT_AGENCY_TRN_NO"] = oDsSubmittal.Tables["SUBMITTAL_HEADER"].Rows[0]["EXT_AGENCY_TRN_NO"].ToString();
                            oDr["ORDER_NO"] = oDsSubmittal.Tables["SUBMITTAL_HEADER"].Rows[0]["ORDER_NO"].ToString();
                            oDr["ORDER_ID"] = oDsSubmittal.Tables["SUBMITTAL_HEADER"].Rows[0]["ORDER_ID"].ToString();
                            oDsPopulateSubmittal.Tables[0].Rows.Add(oDr);
                            // iFlag becomes 0 once any file qualifies and stays -1 when every file
                            // already has an ID.
                            iFlag = 0;
                        }
                    }
                    oDsPopulateSubmittal.Tables[0].AcceptChanges();
                    // With no qualifying file, the informational message M_17424 is shown and the
                    // table stays empty, so the caller's row-count check stops before any form
                    // opens.
                    if (iFlag != 0)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17424"), 1900012, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                }
            }
            catch (Exception excp)
            {
            }
        }

        /// <summary>
        /// Opens the register or replace form for the submittal files.
        /// </summary>
        /// <param name="oDsRegisterDocs"></param>
        /// <param name="iRegSubmittalId"></param>
        /// <param name="iNewOrReplace">1 registers as new documents, otherwise replaces existing ones</param>
        private void RegisterSubmittal(DataSet oDsRegisterDocs, int iRegSubmittalId, int iNewOrReplace)
        {
            try
            {
                // Both forms receive the same file set and submittal ID and are shown modally, so
                // control returns here only after the user closes them; any exception is ignored.
                if (iNewOrReplace == 1)
                {
                    frmBulkDocumentHandling oBulkDocForm = new frmBulkDocumentHandling(ref oTools, ref oDsRegisterDocs, iRegSubmittalId);
                    oBulkDocForm.Text = "Register Submittal Documents";
                    oBulkDocForm.AccessMode = WBizLogics.CEnum.MultipleDocumentAccessMode.Submittal;
                    oBulkDocForm.ShowDialog();
                }
                else
                {
                    frmMultipleReplace oReplaceForm = new frmMultipleReplace(ref oTools, ref oDsRegisterDocs, iRegSubmittalId);
                    oReplaceForm.Text = "Replace Submittal Documents";
                    oReplaceForm.ObjectType = Shared.Enumerators.BulkReplace.Submittal;
                    oReplaceForm.ShowDialog();
                }
            }
            catch (Exception excp)
            {
            }
        }

        /// <summary>
        /// Called without a try block; RegisterAsNewDoc, like RegisterAsExistingDoc below, catches
        /// and reports its own exceptions.
        /// </summary>
        private void tsbNewDoc_Click(object sender, EventArgs e)
        {
            RegisterAsNewDoc();
        }

        private void tsbExistingDoc_Click(object sender, EventArgs e)
        {
            RegisterAsExistingDoc();
        }

        private void grdSubmittal_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A double-click goes through the same single-selection checks as Open; errors reaching
        /// this handler are only logged.
        /// </summary>
        private void grdSubmittal_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                OpenSunmittal();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "grdSubmittal_DoubleClick ", this.Name, "WorkSpace"); }
                catch { }
            }
        }

        /// <summary>
        /// Saves the focused row before a refresh and restores it afterwards.
        /// </summary>
        /// <param name="bIsBeforeRefresh"></param>
        private void HandleGridFocusedRow(bool bIsBeforeRefresh)
        {
            try
            {
                if (bIsBeforeRefresh)
                {
                    // The helper tracks rows by SUBMITTAL_ID. It is created on the before call,
                    // and if a previous restore never ran, the existing helper is reused and saves
                    // again.
                    if (oGridFocusedRow == null)
                        oGridFocusedRow = new Utilities.GridViewRefreshHelper(grvSubmittal, oTools, "SUBMITTAL_ID");
                    oGridFocusedRow.SaveViewInfo();
                }
                else
                {
                    try
                    {
                        if (oGridFocusedRow != null)
                            oGridFocusedRow.LoadViewInfo();
                    }
                    catch { }
                    finally
                    {
                        // Dropped after every restore attempt, so each refresh starts with a fresh
                        // helper even if LoadViewInfo failed.
                        oGridFocusedRow = null;
                    }
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "HandleGridFocusedRow", this.Name, " submittal"); }
                catch { }
            }
        }

        private void tsbHelp_Click(object sender, EventArgs e)
        {
            // Help is raised as an event on the shared Tools object rather than handled in this
            // form.
            oTools.ShowHelp_Event();
        }

        private void frmSubmittalWorkspace_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The layout is saved before UIOperations.Close; if saving throws, the close call
                // is skipped and nothing is reported.
                grvSubmittal.SaveLayoutToXml(sCurrentViewFilePath);
                Shared.UIOperations.Close(this.Text, this);
            }
            catch { }
        }

        /// <summary>
        /// Restores the grid from a per-user cache file under LocalUserAppDataPath, then sets the
        /// auto-filter row on so it shows whatever the file held.
        /// </summary>
        private void LoadTemporaryLayout()
        {
            try
            {
                string sLayoutPath = string.Empty;
                sLayoutPath = oTools.LocalUserAppDataPath + "\\Cache\\TemporarySubmittalWS_View.xml";
                if (System.IO.File.Exists(sLayoutPath))
                {
                    grvSubmittal.RestoreLayoutFromXml(sLayoutPath);
                    grvSubmittal.OptionsView.ShowAutoFilterRow = true;
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "LoadTemporaryLayout ", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Deletes any old cache file first, then writes the current layout to the same per-user
        /// path LoadTemporaryLayout reads.
        /// </summary>
        private void SaveTemporaryLayout()
        {
            try
            {
                string sLayoutPath = string.Empty;
                sLayoutPath = oTools.LocalUserAppDataPath + "\\Cache\\TemporarySubmittalWS_View.xml";
                if (System.IO.File.Exists(sLayoutPath))
                    System.IO.File.Delete(sLayoutPath);
                grvSubmittal.SaveLayoutToXml(sLayoutPath);
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "SaveTemporaryLayout", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Failures reaching this handler are only logged, and SendToPersonalFolder also catches
        /// its own exceptions.
        /// </summary>
        private void tsmSendToPFolder_Click(object sender, EventArgs e)
        {
            try
            {
                SendToPersonalFolder();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "tsmSendToPFolder_Click", this.Name, "Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Sends the selected submittals to the personal folder.
        /// </summary>
        private void SendToPersonalFolder()
        {
            DevExpress.XtraGrid.Views.Grid.GridView oView = null;
            Utilities.DocumentTools objDocTools = null;
            try
            {
                string errMsg = string.Empty;
                oView = (DevExpress.XtraGrid.Views.Grid.GridView)this.grdSubmittal.FocusedView;
                objDocTools = new Utilities.DocumentTools(ref oTools);
                // The focused view and the SUBMITTAL_ID column are handed to DocumentTools with
                // the Submittal object type. A false result raises an exception only when an error
                // message came back, and that exception is logged here without a message box, so
                // callers' own catch blocks are not reached.
                if (!objDocTools.SendToPersonalFolder(oView, (int)Shared.NucleusEnumerators.Nucleus_Objects.Submittal, "SUBMITTAL_ID", ref errMsg) && errMsg.Length > 0)
                    throw new Exception(errMsg);
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "SendToPersonalFolder", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                oView = null;
                objDocTools = null;
            }
        }
    }
}
