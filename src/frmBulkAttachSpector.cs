/*
 * Lets a user attach files in bulk as associations (specifications, related files, comments or
 * squad-check files) to a set of documents that the caller passes in as a DataTable. The
 * constructor only stores its arguments, and all setup happens in the Load handler. That handler
 * builds the grid's backing table and, when the incoming rows carry TASK_ID, swaps them for
 * document rows fetched per task while carrying over run and routing ids. It then binds one of two
 * grid views to that table, depending on the caller mode. Outside workspace mode it calls
 * LoadAdvanceOption, SelectFolder and FindMatchingSpectorFiles in that order, and closes the form
 * if bFormClosed or bSelectFolder is false after the first two.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using WSecurity;

namespace Document
{
    public partial class frmBulkAttachSpector : Form
    {
        

        #region "Declaration" 

        /// <summary>
        /// Source of the database access (GetData against Native), error logging and the
        /// application name used in every message box here.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Holds a LoadFrom value. Menu (1) fills the grid from the caller's documents and shows
        /// gvSpectorFromMenu. Utility (0) binds gvSpectorUtility without adding rows. Any other
        /// value binds no view in Load.
        /// </summary>
        private int iLoadFrom;// used to switch advance find is called from drt or document menu
        /// <summary>
        /// Holds an AssociationType value as an int. It picks the window title and, for
        /// SquadCheckAssociation (5), the squad-check task query.
        /// </summary>
        private int iAssoType;//for specify association type
        private enum LoadFrom { Utility = 0, Menu = 1 }
        /// <summary>
        /// Values are compared against the int iAssoType, so they must match what callers pass. No
        /// member has the value 4, and a caller passing 4 gets neither a new title nor the
        /// squad-check query.
        /// </summary>
        private enum AssociationType { Specifications = 1, RelatedFiles = 2, CommentsAssociation = 3, SquadCheckAssociation = 5 }
        private bool _bWorkSpace = false;
        /// <summary>
        /// Must be set before the form loads. When true, Load expands the numbering panel, shows
        /// the folder button and selects the second basic option. It also skips the
        /// advanced-option, folder and matching sequence at the end of Load.
        /// </summary>
        public bool bWorkSpace// bool variable to appliy workspace or menu
        {
            get { return _bWorkSpace; }
            set { _bWorkSpace = value; }
        }
        /// <summary>
        /// Read right after LoadAdvanceOption: true lets Load go on to folder selection, and false
        /// (the default) closes the form.
        /// </summary>
        private bool bFormClosed;
        /// <summary>
        /// Being static, its value is shared by every instance of this form.
        /// </summary>
        private static bool bAdvanced;
        private DataSet oDS = new DataSet();//to take user selected or Customer selected files
        /// <summary>
        /// Backing table of the grid, with one row per target document. Its columns are created in
        /// Load before any row is added, and both grid views bind to its DefaultView.
        /// </summary>
        private DataTable oDtSelectedDoc = new DataTable();//to store user selected files 
        /// <summary>
        /// Starts as the caller's own table object, not a copy. In task mode Load clears it and
        /// then points the field at a copy of the fetched rows.
        /// </summary>
        private DataTable oDtDocDetails = new DataTable();//to store the main file of user selectd document
        private DataTable oDtAutoLinkDetails = null;//Used to save the associated datatable.
        public int iCallFromWorkspce = 0;
        private bool isAdvancedOption = false;
        /// <summary>
        /// Set from the constructor. When true, Load makes the purpose column gcPurpose visible.
        /// </summary>
        private bool bTASK_COMMENTS = false;

        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit edit;//to enable and disable the checkbox

        //Numbering configuration..........
        private DirectoryInfo dInfo = null;
        private FileInfo[] ofile = null;
        private DirectoryInfo[] ofolder = null;
        private DataSet oDsADNumbering = new DataSet();
        private string sBasicValue = string.Empty;
        //...............
        
        //to store the details of user selected Document
        //ds 0 - selected doc,ds1 - DOC_INFO_ASSO for selected doc,ds2 - DOC_INFO for Linked doc,ds3 - FILE_INDEX
        private DataSet oDsSelected_Details = new DataSet();
        private string sCustomerJoinQuery = string.Empty;
        private bool bSelectFolder = true;
        private string sFiles = string.Empty;
        private bool bQSelectAll = false;
        private bool bMenu = false;
        private bool bQSelectAllAdvance = false;

        private System.ComponentModel.IContainer components = null;
        private Button btnCancel;
        private Button btnSave;
        private Button btnMatchFile;
        private Button btnSelectFolder;
        private ToolStrip toolStrip1;
        private ToolStripDropDownButton tsbtnMatchingOption;
        private ToolStripMenuItem tsmAttachSingleFileToAll;
        private ToolStripMenuItem tsmMatchFileName;
        private ToolStripMenuItem tsmMatchDocumentNumber;
        private ToolStripMenuItem tsmMatchClientDocNo;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsbtnSelectFolder;
        private ToolStripButton tsbtnSelectFile;
        private ToolStripButton tsbtnSearctInWrench;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbtnSave;
        private ToolStripButton tsbtnClear;
        private ToolStripButton Cancel;
        /// <summary>
        /// The single grid control. Load sets its MainView to gvSpectorUtility or gvSpectorFromMenu
        /// according to iLoadFrom.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcBulkSpector;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSpectorUtility;
        private DevExpress.XtraGrid.Columns.GridColumn grdcolumnFilename;
        private DevExpress.XtraGrid.Columns.GridColumn grdMatchinFilesInWrench;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repMatchSpectorinWrench;
        private DevExpress.XtraGrid.Columns.GridColumn grdcolimnDocno;
        private DevExpress.XtraGrid.Columns.GridColumn grdcolumnDocDesc;
        private DevExpress.XtraGrid.Columns.GridColumn grdcClientDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdcolReplace;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private DevExpress.XtraGrid.Columns.GridColumn grdcolStatus;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSpectorFromMenu;
        private DevExpress.XtraGrid.Columns.GridColumn grdClmTask;
        private DevExpress.XtraGrid.Columns.GridColumn gdrcolumnDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdDocDesc;
        private DevExpress.XtraGrid.Columns.GridColumn grdcolumnfileinwr;
        private DevExpress.XtraGrid.Columns.GridColumn grdcolumnClientDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdcolumnMatching;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repbtnMatchinSpector;
        private DevExpress.XtraGrid.Columns.GridColumn grdcolumnreplace;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repICHKSpemenu;
        private DevExpress.XtraGrid.Columns.GridColumn grdcolumnStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private ToolStripButton tsbHelp;
        private ToolStripMenuItem tsmAdvancedOptions;
        private ToolStripButton tsbtnSelectMoreDocuments;
        private SplitContainer spltcMain;
        private Panel pnlNumberingOptions;
        private GroupBox grbbxNumberingOptiion;
        private RadioButton rdbtnBasicOptions;
        private RadioButton rdbtnAdvancedOption;
        private LinkLabel lnklblAdvancedOption;
        private ComboBox cmbBasicOptions;
        private DevExpress.XtraGrid.Columns.GridColumn gcPurpose;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiPurpose;
        #endregion

        #region "Form Level events"

        /// <summary>
        /// Stores the arguments and nothing else, so a caller can still set bWorkSpace before
        /// showing the form. The document table is kept by reference, and task-mode loading clears
        /// that same object.
        /// </summary>
        public frmBulkAttachSpector(bool bTaskComments, ref Shared.Tools roTools, int viLoadFrom, int viAssoType, DataTable voDtSelectedDoc)
        {
            InitializeComponent();
            oTools = roTools;
            iLoadFrom = viLoadFrom;
            iAssoType = viAssoType;
            oDtDocDetails = voDtSelectedDoc;
            bTASK_COMMENTS = bTaskComments;
        }

        /// <summary>
        /// Builds and fills the grid table, applies the workspace and caller-mode settings, then
        /// runs the selection and matching steps. It returns early, after closing the form, when
        /// the task query finds nothing to attach to.
        /// </summary>
        private void frmBulkAttachSpector_Load(object sender, EventArgs e)
        {
            grdcolReplace.Width = 130;
            grdcolReplace.MinWidth = 125;
            // The splitter is locked in place. Of the two FixedPanel assignments, the later one
            // (Panel2) is the one in force.
            spltcMain.FixedPanel = FixedPanel.Panel1;
            spltcMain.IsSplitterFixed = true;
            spltcMain.FixedPanel = FixedPanel.Panel2;

            if (bWorkSpace==true)
            {
                spltcMain.Panel1Collapsed = false;
                tsbtnSelectFolder.Visible = true;
                lnklblAdvancedOption.Enabled = false;
                // Index 1 is the second entry of cmbBasicOptions. This runs before the try block,
                // so an exception here is not caught by this handler's catch.
                cmbBasicOptions.SelectedIndex = 1;

            }
            else
            {
                spltcMain.Panel1Collapsed = true;
                lnklblAdvancedOption.Enabled = false;
            }
                // The form stays hidden while loading. In the shown code, only the non-workspace
                // path below sets Visible back to true.
                Visible = false;
            
            DataTable oTemp = new DataTable();
            // Stays 0 unless the SYS_CONFIG read succeeds. The value 1 is the only one treated as
            // allowing multiple squad checks.
            int iEnableMultipleTask = 0;

            try
            {
                //Create column for oDtSelectedDoc
                this.oDtSelectedDoc.Columns.Add("ICHK", typeof(System.Int32));//For check box column
                this.oDtSelectedDoc.Columns.Add("MATCH_ASSO_FILE", typeof(System.String));//To match the filename
                this.oDtSelectedDoc.Columns.Add("STATUS", typeof(System.String));//To chech the matching association is already attached
                this.oDtSelectedDoc.Columns.Add("ASSO_FILE_PATH", typeof(System.String));//To save the full path of the associaed file
                this.oDtSelectedDoc.Columns.Add("DOC_NO", typeof(System.String));
                this.oDtSelectedDoc.Columns.Add("CLIENT_DOC_NO", typeof(System.String));
                this.oDtSelectedDoc.Columns.Add("DOC_DESC", typeof(System.String));
                this.oDtSelectedDoc.Columns.Add("IDOC_ID", typeof(System.Int32));
                this.oDtSelectedDoc.Columns.Add("TASK_ID", typeof(System.Int32));//For table analyst
                this.oDtSelectedDoc.Columns.Add("TASK_NAME", typeof(System.String));
                this.oDtSelectedDoc.Columns.Add("ORIGINAL_F_NAME", typeof(System.String));
                this.oDtSelectedDoc.Columns.Add("FILE_NAME_WITHOUT_EXT", typeof(System.String));//Used to store the filename without extension
                this.oDtSelectedDoc.Columns.Add("FILE_TYPE", typeof(System.String));
                this.oDtSelectedDoc.Columns.Add("REVISION_NO", typeof(System.Int32));
                this.oDtSelectedDoc.Columns.Add("VERSION_NO", typeof(System.Int32));
                this.oDtSelectedDoc.Columns.Add("DOC_ID_ASSO", typeof(System.Int32));
                this.oDtSelectedDoc.Columns.Add("ASSOC_PURPOSE", typeof(System.String));
                this.oDtSelectedDoc.Columns.Add("RUN_ID", typeof(System.Int32));
                this.oDtSelectedDoc.Columns.Add("ROUTING_ID", typeof(System.Int32));
                this.oDtSelectedDoc.Columns.Add("ROUTING_SUB_ID", typeof(System.Int32));
                // IS_TASK exists only when the caller's rows carry TASK_ID. The row copy below
                // fills it only when the source table also has IS_TASK.
                if (oDtDocDetails.Columns.Contains("TASK_ID"))
                {
                    this.oDtSelectedDoc.Columns.Add("IS_TASK", typeof(System.Int32));
                }
                this.oDtSelectedDoc.AcceptChanges();
                foreach (DataRow ODR in oDtSelectedDoc.Rows)
                {
                    ODR["ICHK"] = 0;
                }
                oDtSelectedDoc.AcceptChanges();

                // The second slot is filled only for squad-check associations when multiple checks
                // are not allowed. Otherwise it stays null.
                string[] ssqlEnableMultiTask = new string[2];
                int iReturn = -1;
                string sErrorMsg = string.Empty;
                DataSet dsTemp = new DataSet();
                string sTask_ids = string.Empty;

                #region Table Analyst-To get the task details....................
                if (oDtDocDetails.Columns.Contains("TASK_ID"))
                {
                    // Builds a comma-separated id list for the SQL IN clause and skips values that
                    // do not parse as a long. For example, TASK_ID values 12, empty and 15 give
                    // "12,15".
                    foreach (DataRow odr in oDtDocDetails.Rows)
                    {
                        long lTaskId;
                        if (!long.TryParse(odr["TASK_ID"].ToString(), out lTaskId)) continue;
                        if(sTask_ids == string.Empty) sTask_ids = lTaskId.ToString();
                        else sTask_ids = sTask_ids + "," + lTaskId.ToString();
                    }
                    if (iAssoType == (int)AssociationType.SquadCheckAssociation)
                    {
                        DataSet oDsTemp = null;
                        string[] ssqlAllowMultiFlag = new string[1];
                        // Reads the flag that decides whether a document may already be linked to
                        // a squad-check association.
                        ssqlAllowMultiFlag[0] = "*,SELECT ALLOW_MULTIPLE_SQUAD_CHECK FROM SYS_CONFIG";
                        string sErrMsg = string.Empty;
                        int iFlag = oTools.GetData(oTools.Native, ssqlAllowMultiFlag, ref oDsTemp, ref sErrMsg);
                        // The flag is read only when GetData returns a value above zero and at
                        // least one row comes back. In every other case it stays 0.
                        if (iFlag > 0)
                        {
                            if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                            {
                                int.TryParse(oDsTemp.Tables[0].Rows[0]["ALLOW_MULTIPLE_SQUAD_CHECK"].ToString(), out iEnableMultipleTask);
                            }
                        }
                        // For each document, CROSS APPLY picks the first task from the list that
                        // the document is linked to with LINK_TYPE 0 as a document object. A
                        // document linked to several listed tasks therefore appears once, and
                        // documents linked to none drop out. IS_TASK numbers the rows 1..n by
                        // IDOC_ID.
                        ssqlEnableMultiTask[0] = "*,SELECT TSK.TASK_ID,TSK.TASK_NAME,DI.IDOC_ID,DI.DOC_NO,DI.CLIENT_DOC_NO,DOC_DESCRIPTION AS DOC_DESC,FI.ORIGINAL_F_NAME,FI.FILE_TYPE,DI.INT_REV_NO,DI.VERSION_NO,ROW_NUMBER() OVER (ORDER BY DI.IDOC_ID) AS IS_TASK FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID "
                           + " CROSS APPLY (SELECT TOP 1 WD.TASK_ID,WD.TASK_NAME FROM WBS_OBJECTS WO LEFT JOIN WBS_DETAILS WD ON WO.TASK_ID=WD.TASK_ID WHERE WO.OBJECT_ID = DI.IDOC_ID AND LINK_TYPE=0 AND WO.TASK_ID IN (" + sTask_ids + ") AND WO.OBJECT_TYPE=" + (int)WObjects.eType.dDocument + " ) AS TSK";
                        // A flag of 2, for example, still builds this second query, but the check
                        // after GetData only looks at its result when the flag is exactly 0.
                        if (iEnableMultipleTask != 1)
                        {
                            // Same rows as the first query, limited to documents that already
                            // appear as LINK_OBJECT_ID in an association of type 10. Any row here
                            // makes Load show a message and close.
                            ssqlEnableMultiTask[1] = "*,SELECT TSK.TASK_ID,TSK.TASK_NAME,DI.IDOC_ID,DI.DOC_NO,DI.CLIENT_DOC_NO,DOC_DESCRIPTION AS DOC_DESC,FILE_INDEX.ORIGINAL_F_NAME,FILE_INDEX.FILE_TYPE,DI.INT_REV_NO,DI.VERSION_NO,ROW_NUMBER() OVER (ORDER BY DI.IDOC_ID) AS IS_TASK FROM DOC_INFO DI INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DI.FILE_ID "
                            + "CROSS APPLY (SELECT TOP 1 WD.TASK_ID,WD.TASK_NAME FROM WBS_OBJECTS WO LEFT JOIN WBS_DETAILS WD ON WO.TASK_ID=WD.TASK_ID WHERE WO.OBJECT_ID = DI.IDOC_ID AND LINK_TYPE=0 AND WO.TASK_ID IN (" + sTask_ids + ") AND WO.OBJECT_TYPE=" + (int)WObjects.eType.dDocument + " ) AS TSK  " +
                                "WHERE DI.IDOC_ID  IN (SELECT LINK_OBJECT_ID  FROM  DOC_INFO_ASSO WHERE ASSOCIATION_TYPE =10) ";
                        }
                    }
                    else
                    {
                        // Starts from the tasks and joins outward. A document linked to several of
                        // the listed tasks therefore yields one row per task, unlike the
                        // squad-check query.
                        ssqlEnableMultiTask[0] = "*,SELECT WD.TASK_ID, WD.TASK_NAME, DI.IDOC_ID, DI.DOC_NO, DI.CLIENT_DOC_NO, DOC_DESCRIPTION AS DOC_DESC, FI.ORIGINAL_F_NAME,FI.FILE_TYPE, DI.INT_REV_NO, DI.VERSION_NO,ROW_NUMBER() OVER (ORDER BY DI.IDOC_ID) AS IS_TASK " +
                                                " FROM   WBS_DETAILS WD LEFT JOIN WBS_OBJECTS WO " +
                                                " ON WO.TASK_ID = WD.TASK_ID LEFT JOIN DOC_INFO DI " +
                                                " ON  WO.OBJECT_ID = DI.IDOC_ID LEFT JOIN FILE_INDEX FI " +
                                                " ON FI.FILE_ID = DI.FILE_ID WHERE  ISNULL(LINK_TYPE,0) = 0 AND " +
                                                " WD.TASK_ID IN ( " + sTask_ids + ") AND ISNULL(WO.OBJECT_TYPE,0) = " + (Int32)Integration.WCSConstants.WCSConstant.OBJECT_TYPE.OBJECT_TYPE_DOCUMENT;
                    }

                    // On a return of -1 this whole block is skipped without a message, and the
                    // caller's rows are used unchanged.
                    iReturn = oTools.GetData(oTools.Native, ssqlEnableMultiTask, ref dsTemp, ref sErrorMsg);
                    if (iReturn != -1)
                    {
                        if (dsTemp != null && dsTemp.Tables.Count > 0)
                        {
                            // No document found for the tasks: Load informs the user, closes and
                            // returns before any grid binding.
                            if (dsTemp.Tables[0].Rows.Count == 0)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4632"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                this.Close();
                                return;
                            }
                            else if (iAssoType == ((int)AssociationType.SquadCheckAssociation) && iEnableMultipleTask == 0)
                            {
                                if (dsTemp.Tables.Count > 1 && dsTemp.Tables[1].Rows.Count > 0)
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3634"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    this.Close();
                                    return;
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_6096"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.Close();
                            return;
                        }
                        // The caller's rows are kept in oTemp so their run and routing ids can be
                        // copied onto the fetched rows. Because the field is the caller's table
                        // object, Clear also empties the caller's table.
                        oTemp = oDtDocDetails.Copy();
                        oDtDocDetails.Clear();
                        // Copy detaches the form's table from dsTemp.
                        oDtDocDetails = dsTemp.Tables[0].Copy();
                        if (oDtDocDetails != null && oTemp != null && oTemp.Rows.Count > 0)
                        {
                            // These columns are added without a type, so they are string columns.
                            // Their values are converted again when later assigned to the Int32
                            // columns of oDtSelectedDoc.
                            if (!oDtDocDetails.Columns.Contains("RUN_ID")) oDtDocDetails.Columns.Add("RUN_ID");
                            if (!oDtDocDetails.Columns.Contains("ROUTING_ID")) oDtDocDetails.Columns.Add("ROUTING_ID");
                            if (!oDtDocDetails.Columns.Contains("ROUTING_SUB_ID")) oDtDocDetails.Columns.Add("ROUTING_SUB_ID");
                            // Every fetched row with the same TASK_ID receives the caller row's
                            // ids. For example, caller task 12 with RUN_ID 7 sets RUN_ID 7 on both
                            // documents fetched for task 12. If two caller rows share a TASK_ID,
                            // the later one wins.
                            foreach (DataRow oDr in oTemp.Rows)
                            {
                                foreach (DataRow item in oDtDocDetails.Select("TASK_ID = " + oDr["TASK_ID"].ToString()))
                                {
                                    item["RUN_ID"] = oDr["RUN_ID"];
                                    item["ROUTING_ID"] = oDr["ROUTING_ID"];
                                    item["ROUTING_SUB_ID"] = oDr["ROUTING_SUB_ID"];
                                }
                            }
                            oDtDocDetails.AcceptChanges();
                        }
                    }
                }
                #endregion

                //Copy the dt Row to dttable
                if (this.iLoadFrom == (int)LoadFrom.Menu)
                {

                    this.tsbtnSearctInWrench.Visible = false;
                    // Any other association type keeps the title set in the designer.
                    if (this.iAssoType == (int)AssociationType.Specifications)
                    { 
                      this.Text = "Bulk Attach Specter Files";
                    }
                    else if(this.iAssoType == (int)AssociationType.CommentsAssociation)
                    {
                        this.Text = "Bulk Attach Comment Files";
                    }
                    else if(this.iAssoType == (int)AssociationType.RelatedFiles)
                    {
                        this.Text = "Bulk Attach Related Files";
                    }
                    else if(this.iAssoType == (int)AssociationType.SquadCheckAssociation)
                    {
                        this.Text = "Bulk Attach Squad Check Files";
                    }

                    DataRow oDr=null;
                  
                    // Copies each document into a grid row with ICHK unchecked. INT_REV_NO becomes
                    // REVISION_NO, and FILE_TYPE is taken from FILE_TYPE or, failing that,
                    // FILE_ICONS.
                    foreach (DataRow item in oDtDocDetails.Rows)
                    {
                       
                        oDr = oDtSelectedDoc.NewRow();
                        oDr["DOC_NO"] = item["DOC_NO"];
                        oDr["DOC_DESC"] = item["DOC_DESC"];
                        oDr["IDOC_ID"] = item["IDOC_ID"];
                        oDr["ORIGINAL_F_NAME"] = item["ORIGINAL_F_NAME"];
                        if (oDtDocDetails.Columns.Contains("FILE_TYPE")) oDr["FILE_TYPE"] = item["FILE_TYPE"];
                        else  if (oDtDocDetails.Columns.Contains("FILE_ICONS")) oDr["FILE_TYPE"] = item["FILE_ICONS"];
                        // For example, "A-100.rev2.pdf" gives "A-100.rev2": only the last
                        // extension is removed. A DBNull name becomes an empty string here.
                        oDr["FILE_NAME_WITHOUT_EXT"] = Path.GetFileNameWithoutExtension(item["ORIGINAL_F_NAME"].ToString());
                        oDr["CLIENT_DOC_NO"] = item["CLIENT_DOC_NO"];
                        oDr["REVISION_NO"] = item["INT_REV_NO"];
                        oDr["VERSION_NO"] = item["VERSION_NO"];
                        oDr["ICHK"] = 0;
                        if (item.Table.Columns.Contains("RUN_ID")) oDr["RUN_ID"] = item["RUN_ID"];
                        if (item.Table.Columns.Contains("ROUTING_ID")) oDr["ROUTING_ID"] = item["ROUTING_ID"];
                        if (item.Table.Columns.Contains("ROUTING_SUB_ID")) oDr["ROUTING_SUB_ID"] = item["ROUTING_SUB_ID"];
                        if (oDtDocDetails.Columns.Contains("TASK_ID"))
                        {
                            oDr["TASK_ID"] = item["TASK_ID"];
                            oDr["TASK_NAME"] = item["TASK_NAME"];
                        }
                        if (oDtDocDetails.Columns.Contains("IS_TASK"))
                        {
                            oDr["IS_TASK"] = item["IS_TASK"];
                        }
                        oDtSelectedDoc.Rows.Add(oDr);
                        // Accepting after each add keeps every row in the Unchanged state.
                        oDtSelectedDoc.AcceptChanges();
                    }

                    gcBulkSpector.DataSource = oDtSelectedDoc.DefaultView;
                    gcBulkSpector.MainView = gvSpectorFromMenu;
                }
                // Utility mode hides the single-file options and adds no rows here, so the grid
                // starts empty.
                if (iLoadFrom == (int)LoadFrom.Utility )
                {
                    tsbtnSelectFile.Visible = false;
                    this.tsmAttachSingleFileToAll.Visible = false;
                    //Bind the data table
                    gcBulkSpector.DataSource = oDtSelectedDoc.DefaultView;
                    gcBulkSpector.MainView = gvSpectorUtility;
                }

                //Multi language conversion
                Localise();

                //CVE control manager (Centralized validation)
                Shared.CWEIManager oCWEIManager = null;
                object oCallingObject = null;
                oCWEIManager = new Shared.CWEIManager(ref oTools);
                oCallingObject = this;
                string sError = string.Empty;

                // A return value other than 1 is ignored, and loading continues.
                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oCallingObject, ref sError) != 1)
                {
                }

                // The order matters: the advanced option must report via bFormClosed before folder
                // selection, and matching runs only after a folder was chosen (bSelectFolder
                // true). Only then is the form made visible.
                if (!this.bWorkSpace)
                {
                    LoadAdvanceOption();

                    if (bFormClosed)
                    {
                        SelectFolder();

                        if (bSelectFolder)
                        { FindMatchingSpectorFiles(); this.Visible = true; }
                        else { Close(); }
                    }
                    else
                    { Close(); }
                }

                if(bTASK_COMMENTS == true)
                {
                    gcPurpose.Visible = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure during load is shown to the user and then logged. A failure while
                // logging is swallowed, so the message box is the only sign of it.
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "frmBulkAttachSpector_Load", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        #endregion

        #region "Controls Level Events"

        /// <summary>
        /// Shares the toolstrip handler so the button and the toolstrip entry run the same code.
        /// </summary>
        private void btnSelectFolder_Click(object sender, EventArgs e)
        {
            tsbtnSelectFolder_Click(sender, e);
        }

        private void repbtnMatchinSpector_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
        }

        private void btnMatchFile_Click(object sender, EventArgs e)
        {

        }

        private void repMatchSpectorinWrench_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
        }

       

        private void chkReplace2_CheckStateChanged(object sender, EventArgs e)
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shares the toolstrip save handler, passing this button as the sender.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            tsbtnSave_Click(sender, e);
        }

        private void repositoryItemCheckEdit3_CheckStateChanged(object sender, EventArgs e)
        {
        }

        private void chkReplace_CheckStateChanged(object sender, EventArgs e)
        {

        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Passes the current window title, which Load may have changed according to the
        /// association type.
        /// </summary>
        private void frmBulkAttachSpector_FormClosing(object sender, FormClosingEventArgs e)
        {
            Shared.UIOperations.Close(this.Text, this);
        }

        #endregion
        private void repositoryItemButtonEdit1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {

        }
    }
}
