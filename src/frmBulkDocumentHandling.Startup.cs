/*
 * Sets up the bulk document form before the user sees it. The constructors store the shared Tools
 * object together with whatever task, submittal or corporate data the caller passes, and the Load
 * handler then reads configuration, runs OnLoad and loads lookup data. OnLoad picks task or
 * document mode, adds one grid row per selected file through AddFileRow, gives each row its class
 * defaults with SetDefaultDocProperties, numbers the rows from a template when one is set, and
 * finally shows or hides the task-matching columns. Every step reads and writes the Documents
 * table of oDsGrid, and lookup results are kept in form fields such as oDsChar, oDsLovMaster and
 * oDsRevSeries.
 */
using System;
using System.Data;
using Shared;
namespace Document
{
    partial class frmBulkDocumentHandling
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Minimal constructor, with only the Tools object. The task, submittal and corporate
        /// fields keep their defaults, so Load takes the plain document path unless properties or
        /// fields are set before the form is shown.
        /// </summary>
        public frmBulkDocumentHandling(ref Shared.Tools roTools)
        {
            InitializeComponent();
            // The Tools object kept here serves every query in this file, so all constructors must
            // set it before Load runs.
            oTools = roTools;
        }

        /// <summary>
        /// Task constructor. EnableColumnsForBulkAttach later reads Tables[0] of oDsTasksDocuments
        /// and renames some of its columns, so callers that enable bulk attach need this overload
        /// or must set oDsTasksDocuments another way.
        /// </summary>
        public frmBulkDocumentHandling(ref Shared.Tools roTools, ref System.Data.DataSet oDsTask)
        {
            InitializeComponent();
            oTools = roTools;
            oDsTasksDocuments = oDsTask;
        }

        /// <summary>
        /// Submittal constructor. Setting iCallFromSubmittal to 1 makes Load call AddSubmittal with
        /// oDsSubmittal, and makes OnLoad hide the file-path columns and the template and import
        /// navigation items.
        /// </summary>
        public frmBulkDocumentHandling(ref Shared.Tools roTools, ref System.Data.DataSet oDsSubmittalInput, int iRegSubmittalId)
        {
            InitializeComponent();
            oTools = roTools;
            oDsSubmittal = oDsSubmittalInput;
            // The value 1 is what both the Load handler and OnLoad test for.
            // EnableColumnsForBulkAttach separately tests for -1 before it shows gcFilepath.
            iCallFromSubmittal = 1;
            iSubmittalId = iRegSubmittalId;
        }

        /// <summary>
        /// Stores a value in iMailDragDropOption. The code shown here never reads it.
        /// </summary>
        public int DragDropOption
        {
            get
            {
                return iMailDragDropOption;
            }
            set
            {
                iMailDragDropOption = value;
            }
        }

        /// <summary>
        /// Exposes oDsReference to the caller. The shown startup code neither reads nor fills it.
        /// </summary>
        public System.Data.DataSet ReferenceDataset
        {
            get
            {
                return oDsReference;
            }

            set
            {
                oDsReference = value;
            }
        }

        /// <summary>
        /// Set this before the form loads. AddFileRow copies a positive iOrderId into PROJECT_ID of
        /// every new row, and zero or a negative value leaves PROJECT_ID at 0.
        /// </summary>
        public int OrderID
        {
            get
            {
                return iOrderId;
            }
            set
            {
                iOrderId = value;
            }
        }

        /// <summary>
        /// Goes with OrderID. AddFileRow writes sOrderNo into PROJECT_NO only when iOrderId is
        /// positive, so a number set without an ID never reaches the rows.
        /// </summary>
        public string OrderNO
        {
            get
            {
                return sOrderNo;
            }
            set
            {
                sOrderNo = value;
            }
        }

        /// <summary>
        /// Corporate constructor. When blCorporate is true, OnLoad calls MergeCorporateDocDetails
        /// after the file rows are added and hides gcFilepath. roDsCustom is stored as oDsCustom.
        /// </summary>
        public frmBulkDocumentHandling(ref Shared.Tools roTools, ref System.Data.DataSet voDsCorporateDocs, bool vblCorporate, System.Data.DataSet roDsCustom)
        {
            InitializeComponent();
            oTools = roTools;

            oDsCorporateDocs = voDsCorporateDocs;
            blCorporate = vblCorporate;

            oDsCustom = roDsCustom;
        }

        /// <summary>
        /// Loads the list-of-values entries for custom characteristics into oDsLovMaster. Load
        /// calls it near its end. Any exception, including a failed query, is caught here and goes
        /// no further, so oDsLovMaster keeps whatever it held before.
        /// </summary>
        public void GetLovMasterDetails()
        {
            try
            {
                string[] sSQLs = new string[1];
                string sErrMsg = string.Empty;
                // The left joins keep list values that have no project link; for those rows
                // ORDER_ID and ORDER_NO come back null. DISTINCT removes the duplicates the joins
                // produce.
                sSQLs[0] = "*,   SELECT DISTINCT CCM.CHAR_ID,CCM.CHAR_NAME,COT.FIELD_NAME,CCM.LOV_TYPE,CLM.LOV_ID,CLM.LOV_VALUE,CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY,CPL.ORDER_ID,OM.ORDER_NO  \r\n                                    FROM CUSTOM_LOV_MSTR CLM INNER JOIN CUSTOM_CHAR_MSTR CCM ON CLM.CHAR_ID=CCM.CHAR_ID\r\n                                    INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0\r\n                                    left join CUSTOM_PROJECT_LOV CPL on CPL.LOV_ID=CLM.LOV_ID \r\n                                    LEFT JOIN ORDER_MASTER OM ON OM.ORDER_ID=CPL.ORDER_ID ";
                // A result below 1 counts as failure. The thrown exception is caught straight away
                // by the empty catch below.
                if (oTools.GetData(oTools.Native, sSQLs, ref oDsLovMaster, ref sErrMsg) < 1) throw new ApplicationException(sErrMsg);

            }
            catch
            {

            }
        }

        /// <summary>
        /// Startup order: read config, preselect the personal folder, run OnLoad, which builds the
        /// grid rows, then load characteristics, add submittal rows, restore the saved link or
        /// refer choice, and last initialise the manager and custom-property data.
        /// </summary>
        private void frmBulkDocumentHandling_Load(object sender, EventArgs e)
        {
            string[] sSQLs = new string[1];
            DataSet oDsCon = new DataSet();
            DataSet oDs = new DataSet();
            DevExpress.Data.CurrencyDataController.DisableThreadingProblemsDetection = true;
            string[] sSQL = new string[2];
            string[] sSqls = new string[1];
            int iRet = -1;
            DataSet oDsT = new DataSet();
            string sErrMsgs = string.Empty;
            string s = string.Empty;
            //CR-208095-21000010358: Auto linked show details :
            sSQLs[0] = "*, SELECT ALLOW_MANAGE_AUTO_LINK_TASKS FROM CONFIG_DOC";
            // This config query is not inside a try, so a failed read leaves the Load handler
            // through the exception. Every later step is in a try block.
            if (oTools.GetData(oTools.Native, sSQLs, ref oDsCon, ref s) < 1) throw new Exception(s);
            if (oDsCon != null && oDsCon.Tables.Count > 0 && oDsCon.Tables[0].Rows.Count > 0)
            {
                // TryParse sets iAllowCheck to 0 when the value is null or not a number, so a
                // missing setting reads as 0.
                Int32.TryParse(oDsCon.Tables[0].Rows[0]["ALLOW_MANAGE_AUTO_LINK_TASKS"].ToString(), out iAllowCheck);
            }

            if (bForTask)
            {
                this.nbiMatchingTasks.Visible = false;
            }
            // Only a positive FolderID looks up the folder. The box and check box are filled only
            // when the query returns a row.
            if (FolderID > 0)
            {
                sSQL[0] = "*,SELECT FOLDER_ID,FOLDER_NAME,OBJECT_SUB_TYPE FROM PERSONAL_FOLDER WHERE FOLDER_ID=" + FolderID.ToString();
                iRet = oTools.GetData(oTools.Native, sSQL, ref oDs, ref s);
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    txtPersonalFolder.Tag = FolderID;
                    txtPersonalFolder.Text = oDs.Tables[0].Rows[0]["FOLDER_NAME"].ToString();
                    if (txtPersonalFolder.Tag != null)
                    {
                        if (txtPersonalFolder.Text != string.Empty)
                        {
                            // The check box is ticked only when the folder has a non-empty name,
                            // so a folder row with a blank name leaves it cleared.
                            chkPersonalFolder.Checked = true;
                        }
                    }
                }
            }
           

            //CR-20191018-346098
            gvDocuments.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            gvTaskrelDocuments.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            gvTask.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            // OnLoad has to run before the submittal rows and the record count below, because it
            // creates the file rows and the grid binding they depend on.
            OnLoad();
            LoadCharDetails();
            gcTemplate.Visible = true;

            // Only the submittal constructor sets this flag to 1, so AddSubmittal runs only for
            // forms opened from a submittal.
            if (iCallFromSubmittal == 1)
            {
                AddSubmittal(oDsSubmittal);
            }
            if (bForTask)
            {
                nbiTemplate.Enabled = false;
            }
            try
            {
                DataSet dsWbsAttachmentType = new DataSet("wbs_AttachmentType_cache");
                string sConfigPath = System.IO.Path.Combine(oTools.ApplicationPath, "Cache");
                // The cached XML is optional. When the file is missing, the data set has no tables
                // and the radio buttons keep their designer state.
                if (System.IO.File.Exists(sConfigPath + "\\wbsAttachementLinkReferType.xml"))
                {
                    dsWbsAttachmentType.ReadXml(sConfigPath + "\\wbsAttachementLinkReferType.xml");
                }
                if (dsWbsAttachmentType != null && dsWbsAttachmentType.Tables.Count > 0)
                {
                    // Filters the cache to this WBS, this user and this setting type. Single
                    // quotes in the login name are doubled so the name stays inside its quoted
                    // string in the filter; for example O'Neil becomes O''Neil. A null login name
                    // is matched as an empty string.
                    if (dsWbsAttachmentType.Tables[0].Select("WBS_ID=" + iWbsId + " AND LOGIN_NAME='" + (this.oTools.LoginName ?? string.Empty).Replace("'", "''") + "' AND TYPE='WBS_LINK_REFER_TYPE'").Length > 0)
                    {
                        foreach (DataRow dr in dsWbsAttachmentType.Tables[0].Select("WBS_ID=" + iWbsId + " AND LOGIN_NAME='" + (this.oTools.LoginName ?? string.Empty).Replace("'", "''") + "' AND TYPE='WBS_LINK_REFER_TYPE'"))
                        {
                            // Each matching row checks one of the two buttons. LINK selects the
                            // link type, and any other value, empty included, selects the
                            // reference type.
                            if (dr["VALUE"].ToString() == "LINK")
                            {
                                rdoLinkType.Checked = true;
                            }
                            else
                            {
                                rdoRefType.Checked = true;
                            }
                        }
                    }
                }
            }
            catch
            { }

            try
            {
                // Shows the row count of the Documents table. An exception anywhere in this try
                // block skips every step after it, including GetLovMasterDetails and
                // FillTaskCustomProperty.
                if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables["Documents"].Rows.Count > 0)
                {
                    lblCount.Text = "No of Records: " + oDsGrid.Tables["Documents"].Rows.Count.ToString();
                }
                else
                {
                    // With zero rows the label keeps its prefix and shows no number.
                    lblCount.Text = "No of Records: ";
                }

                CWEIManager objManager = null;
                System.Object objParent = null;
                objManager = new CWEIManager(ref oTools);
                objParent = this;
                string sErrMsg = string.Empty;
                // The manager gets this form as its parent, with the module name and form name so
                // it can tell which screen it is handling.
                if (objManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref objParent, ref sErrMsg) != 1)
                {
                }
                //Collect LovMaster for custom level LOV
                GetLovMasterDetails();
                //end
                FillTaskCustomProperty();

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Fills oDsChar with the custom characteristics of object type 0, each with its class and
        /// the genealogy key the class is linked to. Load calls it straight after OnLoad. A failed
        /// query is caught and oDsChar keeps whatever it held.
        /// </summary>
        private void LoadCharDetails()
        {
            int iRet = -1;
            string sErrMsg = string.Empty;
            string[] sSQLQuery = new string[1];
            System.Text.StringBuilder sbSQLs = new System.Text.StringBuilder();
            // The inner joins keep only characteristics that have a class, a class link for object
            // type 0 and a genealogy entry. A characteristic missing any of these links does not
            // appear.
            sbSQLs.Append("*,SELECT OTL.OBJ_TYPE,CM.CHAR_ID,COT.FIELD_NAME,CM.CHAR_NAME,CCM.CLASS_ID,CL.CLASS_NAME AS CLASS_NAME,CM.DATA_TYPE ,G.GENO_KEY ");
            sbSQLs.Append(" FROM CUSTOM_CHAR_MSTR CM ");
            sbSQLs.Append(" INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0");
            sbSQLs.Append(" INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCM ON CCM.CHAR_ID=CM.CHAR_ID ");
            sbSQLs.Append(" INNER JOIN CUSTOM_CLASS_MSTR CL ON CL.CLASS_ID=CCM.CLASS_ID ");
            sbSQLs.Append(" INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK OTL ON OTL.CLASS_ID=CCM.CLASS_ID AND OTL.OBJ_TYPE=0 ");
            sbSQLs.Append(" INNER JOIN GENEALOGY G ON G.GENO_KEY=OTL.OBJ_TYPE_ID AND OBJECT=0 ");

            sSQLQuery[0] = sbSQLs.ToString();
            try
            {
                iRet = oTools.GetData(oTools.Native, sSQLQuery, ref oDsChar, ref sErrMsg);
            }
            catch
            { }
        }
        /// <summary>
        /// Shows the task-matching layout when bBulkAttachDocsToMultyTasks is true, and hides it
        /// otherwise. OnLoad calls this as its last layout step, after the grid rows exist.
        /// </summary>
        private void EnableColumnsForBulkAttach()
        {
            if (bBulkAttachDocsToMultyTasks == false)
            {
                this.navBarGroup3.Visible = false;
                // Grouping is cleared before the columns are hidden, because a hidden column that
                // is still grouped would keep the rows grouped under a column the user cannot see.
                if ((gvDocuments.GroupedColumns.Contains(gcMatch)) || (gvDocuments.GroupedColumns.Contains(gcTaskName)) || (gvDocuments.GroupedColumns.Contains(gcTaskN)) || (gvDocuments.GroupedColumns.Contains(gcIchk)) || (gvDocuments.GroupedColumns.Contains(grcClient)) || (gvDocuments.GroupedColumns.Contains(grcSheet)) || (gvDocuments.GroupedColumns.Contains(grcVendor)) || (gvDocuments.GroupedColumns.Contains(grcTaskDocNo)) || (gvDocuments.GroupedColumns.Contains(gcIchk)) || (gvDocuments.GroupedColumns.Contains(gcRelationDoc)))
                {
                    gvDocuments.ClearGrouping();
                }
                // Besides hiding them, these columns are removed from the customization form, so
                // the user cannot bring them back by hand.
                gcMatch.Visible = false;
                gcMatch.OptionsColumn.ShowInCustomizationForm = false;
                gcTaskName.Visible = false;
                gcTaskName.OptionsColumn.ShowInCustomizationForm = false;
                gcTaskN.Visible = false;
                gcTaskN.OptionsColumn.ShowInCustomizationForm = false;
                gcIchk.Visible = false;
                gcIchk.OptionsColumn.ShowInCustomizationForm = false;
                grcClient.Visible = false;
                grcClient.OptionsColumn.ShowInCustomizationForm = false;
                grcSheet.Visible = false;
                grcSheet.OptionsColumn.ShowInCustomizationForm = false;
                grcVendor.Visible = false;
                grcVendor.OptionsColumn.ShowInCustomizationForm = false;
                grcTaskDocNo.Visible = false;
                grcTaskDocNo.OptionsColumn.ShowInCustomizationForm = false;
                gcIchk.Visible = false;
                gcIchk.OptionsColumn.ShowInCustomizationForm = false;
                gcRelationDoc.Visible = false;
                gcRelationDoc.OptionsColumn.ShowInCustomizationForm = false;
            }
            else if (bBulkAttachDocsToMultyTasks == true)
            {
                // Bulk-attach mode. LoadComboBox fills the matching options shown in navBarGroup3,
                // and the following lines set a fixed left-to-right order: check column at 0, file
                // path at 2, task at 3, then client, vendor, sheet and task document number at 4
                // to 7.
                navBarGroup3.Visible = true;
                LoadComboBox();
                gcMatch.Visible = true;
                gcTaskN.Visible = true;
                gcTaskN.OptionsColumn.ShowInCustomizationForm = true;
                gcTaskN.VisibleIndex = 3;
                // The file path column is shown in this layout unless iCallFromSubmittal is -1.
                if (iCallFromSubmittal != -1)
                {
                    gcFilepath.Visible = true;
                    gcFilepath.VisibleIndex = 2;
                }
                gcIchk.Visible = true;
                gcIchk.VisibleIndex = 0;
                grcClient.Visible = true;
                grcClient.VisibleIndex = 4;
                grcVendor.Visible = true;
                grcVendor.VisibleIndex = 5;
                grcSheet.Visible = true;
                grcSheet.VisibleIndex = 6;
                grcTaskDocNo.Visible = true;
                grcTaskDocNo.VisibleIndex = 7;
                gcIchk.OptionsColumn.ShowInCustomizationForm = true;
                gvDocuments.FocusedColumn = gcTaskN;
                gvDocuments.ClearGrouping();

                // Grouping by MATCH_EXIST separates rows that already have a task match from rows
                // that do not. This needs a grid column with that field name; the indexer returns
                // null when there is none.
                gvDocuments.Columns["MATCH_EXIST"].GroupIndex = 0;
                COMMENTS.Visible = false;
                COMMENTS.OptionsColumn.ShowInCustomizationForm = true;
                gcRelationDoc.Visible = true;
                gcRelationDoc.OptionsColumn.ShowInCustomizationForm = true;

                navBarItemSelectFiles.Enabled = false;
                gcProDesc.Visible = false;
                gcProNo.OptionsColumn.ShowInCustomizationForm = false;
                gcProNo.Visible = false;
                gcProDesc.OptionsColumn.ShowInCustomizationForm = false;
                navBarGroup2.Visible = false;
                lblCount.Visible = false;

                // Needs oDsTasksDocuments with at least one table, which only the task constructor
                // sets here. The task-side number columns are renamed with a TASK_ prefix so they
                // do not share names with the document columns.
                if (oDsTasksDocuments.Tables[0].Rows.Count > 0)
                {
                    if (oDsTasksDocuments.Tables[0].Columns.Contains("CLIENT_DOC_NO"))
                    {
                        // The Contains check makes the renaming safe to repeat: on a second call
                        // the old name no longer exists and nothing changes.
                        oDsTasksDocuments.Tables[0].Columns["CLIENT_DOC_NO"].ColumnName = "TASK_CLIENT_NO";
                    }
                    if (oDsTasksDocuments.Tables[0].Columns.Contains("VENDOR_DOC_NO"))
                    {
                        oDsTasksDocuments.Tables[0].Columns["VENDOR_DOC_NO"].ColumnName = "TASK_VENDOR_NO";
                    }
                    if (oDsTasksDocuments.Tables[0].Columns.Contains("SHEET_NO"))
                    {
                        oDsTasksDocuments.Tables[0].Columns["SHEET_NO"].ColumnName = "TASK_SHEET_NO";
                    }
                }
                // sBasicValue chooses which number column stays visible. For example, "Vendor
                // Document Number" shows only grcVendor. Any other non-empty value hides all four,
                // and an empty value leaves all four visible as set above.
                if (sBasicValue == "Document Number")
                {
                    grcTaskDocNo.Visible = true;
                    grcClient.Visible = false;
                    grcSheet.Visible = false;
                    grcVendor.Visible = false;
                }
                else if (sBasicValue == "Vendor Document Number")
                {
                    grcTaskDocNo.Visible = false;
                    grcClient.Visible = false;
                    grcSheet.Visible = false;
                    grcVendor.Visible = true;
                }
                else if (sBasicValue == "Client Document Number")
                {
                    grcTaskDocNo.Visible = false;
                    grcClient.Visible = true;
                    grcSheet.Visible = false;
                    grcVendor.Visible = false;
                }
                else if (sBasicValue.Length > 0)
                {
                    // This branch covers values other than the three named ones, so none of the
                    // four document-number columns matches it.
                    grcTaskDocNo.Visible = false;
                    grcClient.Visible = false;
                    grcSheet.Visible = false;
                    grcVendor.Visible = false;
                }
                // The form starts in the standard view. The button text and image offer the custom
                // attributes view, and ViewCreation builds the columns for the layout set above.
                iUpdateCustomMode = 0;
                navBarItemGenOptions.Enabled = true;
                tbnUpdateCustom.Text = "Switch to Custom Attributes View";
                tbnUpdateCustom.Image = imlView.Images[0];
                ViewCreation();
            }
        }

        /// <summary>
        /// Configures the grids and fills the Documents table of oDsGrid. The mode comes from
        /// eCallFrom, and the way files are added comes from EAddFileType. Any exception stops the
        /// remaining steps and is only logged, so a failure part way through leaves the grid partly
        /// set up.
        /// </summary>
        private void OnLoad()
        {
            int iRet = -1;
            try
            {
                gvDocuments.OptionsSelection.MultiSelect = true;
                // Cell-level multi-select allows ranges of cells to be selected and copied. Copies
                // leave out column headers, so pasted values line up with the cells.
                gvDocuments.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
                gvTaskrelDocuments.OptionsSelection.MultiSelect = true;
                gvTaskrelDocuments.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
                gvDocuments.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
                //22-691
				CreateRestrictedFieldForDragCellValues();

                WidowsXP.XPVisualize(this);
                string sMenus = string.Empty;

                // Task mode fills the task grid, puts the filter row there and hides the genealogy
                // column. Every other mode fills the document grid.
                if (eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.IsFromTask)
                {
                    gvTask.OptionsView.ShowAutoFilterRow = true;
                    gcGenealogy.Visible = false;
                    gcGenealogy.OptionsColumn.ShowInCustomizationForm = false;
                    ShowTaskDetails();
                }
                else
                {
                    gvDocuments.OptionsView.ShowAutoFilterRow = true;
                    ShowDocumentDetails();
                }

                // A form opened from task details cannot add files: the file group is hidden and
                // the select-files item is disabled.
                if (iIsFromTaskDetails == 1)
                {
                    this.navBarGroup2.Visible = false;
                    this.navBarItemSelectFiles.Enabled = false;
                }

                DocumentTools objDmsTools = new DocumentTools(ref oTools);

                // bVendorOriginUser is true whenever CanRoute returns anything other than 1,
                // failure codes included.
                if (objDmsTools.CanRoute() == 1)
                {
                    bVendorOriginUser = false;
                }
                else
                {
                    bVendorOriginUser = true;
                }

                // Sheet sizes are loaded before any rows exist, so the sheet-size editors already
                // have their lookup list when rows are shown.
                ShowSheetSize();

                iRet = CollectDefaultRevisionSeries();

                // The next-stage, route-required and route-message editors are read-only in this
                // form, and the next-stage button is hidden and disabled.
                riTbtnnextStge.ReadOnly = true;
                riTbtnnextStge.Buttons[0].Enabled = false;
                riTbtnnextStge.Buttons[0].Visible = false;

                riTchkrouterequired.ReadOnly = true;
                ritxtMessageforroute.ReadOnly = true;
                // The auto combo accepts typed text but never opens its drop-down list.
                rpiComboAuto.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
                rpiComboAuto.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;

                // Only the correspondence and mail modes get a default category.
                if ((eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.IsFromCorrespondence) ||
                    (eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.IsFromMail))
                {
                    DisplayDefaultCategoryForCorrespondence();
                }

                // For submittals the files come from the submittal, so the file path columns, the
                // file picker button and every template or import item are hidden. The file name
                // column and navBarGroup2 are shown instead.
                if (iCallFromSubmittal == 1)
                {
                    gcFile_path.Visible = false;
                    gcFile_path.OptionsColumn.ShowInCustomizationForm = false;
                    gcFilepath.Visible = false;
                    richFileSelection.ReadOnly = true;
                    richFileSelection.Buttons[0].Visible = false;
                    richFileSelection.Buttons[0].Enabled = false;
                    gcfilename.Visible = true;
                    gcfilename.OptionsColumn.ShowInCustomizationForm = true;
                    this.navBarItemSelectFiles.Visible = false;
                    this.navBarItemGenTemplt.Visible = false;
                    this.navBarItemBulkImprt.Visible = false;
                    this.nbiManageTemplate.Visible = false;
                    this.navBarGroup2.Visible = true;
                    this.nbiTemplate.Visible = false;
                    this.navBarGroup4.Visible = false;
                    this.navBarItemGenTemplt.Visible = false;
                    this.navBarItemBulkImprt.Visible = false;
                    this.nbiManageTemplate.Visible = false;
                }


                // Import from folder, bulk add, bulk upload and browse-and-add all add rows from
                // sFiles. Import from folder also locks the file path column and disables further
                // file selection.
                if (EAddFileType == Shared.Enumerators.AddFileType.eImportFromFolder)
                {
                    DisplayFileInfoOnLoad();
                    gcFilepath.OptionsColumn.ReadOnly = true;
                    gcFilepath.OptionsColumn.AllowEdit = false;
                    this.navBarItemSelectFiles.Enabled = false;
                }
                else if (EAddFileType == Shared.Enumerators.AddFileType.eBulkAdd)
                {
                    DisplayFileInfoOnLoad();
                    // In bulk add the grid is bound straight to the default view of the Documents
                    // table, if that table exists.
                    if (oDsGrid.Tables.Contains("Documents")) this.grdDocuments.DataSource = oDsGrid.Tables["Documents"].DefaultView;
                }
                else if ((EAddFileType == Shared.Enumerators.AddFileType.eBulkUpload) || (EAddFileType == Shared.Enumerators.AddFileType.eBrowseandAdd))
                {
                    DisplayFileInfoOnLoad();
                }

                // Localise the controls
                Localise();

                GetView();

                // Corporate documents are merged after the file rows, so the defaults loop below
                // covers them as well.
                if (blCorporate == true)
                {
                    MergeCorporateDocDetails();
                    gcFilepath.Visible = false;
                }

                // Updates the record label and focuses the first row now that the rows are loaded.
                InitialOperations();

                //Set default render
                for (int i = 0; i < oDsGrid.Tables["Documents"].Rows.Count; i++)
                {
                    string sErrMsg = string.Empty;
                    DataRow oDr = oDsGrid.Tables["Documents"].Rows[i];
                    SetDefaultDocProperties(ref oDr, ref sErrMsg);
                }


                #region Template
                // Template numbering runs only when there are rows and bNumberingTemplate is set.
                // It asks for as many numbers as there are rows.
                if (oDsGrid.Tables["Documents"].Rows.Count > 0)
                {

                    NumberGenerator.NumberGen oNumGen = new NumberGenerator.NumberGen(ref oTools);
                    if (this.bNumberingTemplate == true)
                    {
                        int irts = -1;
                        DataSet oDsGenerate = new DataSet();
                        string serrMsg = string.Empty;
                        int pID = -1;
                        //D2660
                        int.TryParse(Convert.ToString(oDsGrid.Tables["Documents"].Rows[0]["PROJECT_ID"]), out pID);
                        // The project comes from the first row only. When PROJECT_ID is DBNull,
                        // Convert.ToString gives an empty string, TryParse sets pID to 0, and 0 is
                        // passed.
                        if (oNumGen.Generate(iTemplateID, "TEMPLATE", pID, oDsGrid.Tables["Documents"].Rows.Count, oDsMapFields, Type.Missing, ref oDsGenerate, ref serrMsg, ref irts, false) == 1)
                        {
                            // Numbers are assigned only when exactly one number came back per row,
                            // and they go by position. For example, 3 rows and 3 generated
                            // numbers: row 0 gets generated row 0, and so on. Any other count
                            // leaves every DOCUMENT_NO unchanged.
                            if (oDsGenerate.Tables[1].Rows.Count == oDsGrid.Tables["Documents"].Rows.Count)
                            {
                                for (int b = 0; b < oDsGrid.Tables["Documents"].Rows.Count; b++)
                                {
                                    oDsGrid.Tables["Documents"].Rows[b]["DOCUMENT_NO"] = oDsGenerate.Tables[1].Rows[b]["GENERATED_NO"].ToString();
                                }
                            }

                            //cpoy here for bulk import
                            DataSet oDsUpdateFlagTemp = new DataSet();
                            oDsUpdateFlagTemp = oDsGenerate.Copy();
                            // Only the first generated set is kept in oDsUpdateFlag. An already
                            // filled oDsUpdateFlag is not replaced.
                            if (oDsUpdateFlag == null || oDsUpdateFlag.Tables.Count == 0)
                            {
                                oDsUpdateFlag = oDsUpdateFlagTemp.Copy();
                            }
                            //end here
                        }
                    }
                }
                // oDsRevSeries is replaced with all series steps, whether or not numbering ran.
                Get_RevSeries(ref oDsRevSeries);
                #endregion
                // Runs last, because in bulk-attach mode it renames task columns and builds the
                // view over the rows loaded above.
                EnableColumnsForBulkAttach();
                this.gcTobeRepliedBYUserName.ColumnEdit = RPIbtnTobeRepliedBy;
            }
            catch (Exception oEx)
            {
                // The logging call has its own try, so a logging failure cannot escape the Load
                // handler.
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
            }

        }

        private void navBarItemSelectFiles_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            SwitchCustomView();
        }

        /// <summary>
        /// Loads the sheet-size master and binds it to both the document and the task sheet-size
        /// editors. Each editor shows SHT_DESC and stores SHT_SIZE. A failed query is logged and
        /// leaves both editors without a list.
        /// </summary>
        private void ShowSheetSize()
        {
            string[] sSQL = new string[1];
            string sErr = string.Empty;
            DataSet oDsSize = new DataSet();
            try
            {
                sSQL[0] = "*,Select SHT_SIZE, SHT_DESC From DOC_SIZE_MSTR";
                if (oTools.GetData(oTools.Native, sSQL, ref oDsSize, ref sErr) < 1) throw new Exception(sErr);
                // Both editors share the same DataTable instance, so they always offer the same
                // list.
                ricbSheetSize.DataSource = oDsSize.Tables[0];
                ricbSheetSize.DisplayMember = "SHT_DESC";
                ricbSheetSize.ValueMember = "SHT_SIZE";
                riTLTaskSheetsize.DataSource = oDsSize.Tables[0];
                riTLTaskSheetsize.DisplayMember = "SHT_DESC";
                riTLTaskSheetsize.ValueMember = "SHT_SIZE";
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
            }
        }

        /// <summary>
        /// Fills the grid with one row per file of SFiles; a folder given there adds the files it holds.
        /// </summary>
        private void DisplayFileInfoOnLoad()
        {
            // Paths are gathered first and rows added afterwards. Paths that are neither an
            // existing folder nor an existing file are skipped.
            System.Collections.Generic.List<string> lstFiles = new System.Collections.Generic.List<string>();
            try
            {
                // With no file list, the method adds no rows and the mail step is skipped too.
                if (sFiles == null) return;
                foreach (string sPath in sFiles)
                {
                    // GetFiles without a search option returns only the files directly in the
                    // folder; files in subfolders are not added. For example, a folder holding two
                    // files plus one separate file gives three rows.
                    if (System.IO.Directory.Exists(sPath)) lstFiles.AddRange(System.IO.Directory.GetFiles(sPath));
                    else if (System.IO.File.Exists(sPath)) lstFiles.Add(sPath);
                }
                foreach (string sFile in lstFiles) AddFileRow(sFile);
                // Accepting changes marks the new rows as unchanged, so later edits can be told
                // apart from the loaded state.
                oDsGrid.AcceptChanges();
                // a mail handed over with its attachments: its row takes the mail's sender, recipients and subject
                string sErr = string.Empty;
                if (bisFromExplorer && oDsMails != null && oDsMails.Tables.Contains("MailDetails")) AppendDetailsForMailChoices(ref sErr);
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
            }
        }

        /// <summary>
        /// Adds a grid row for the file sFile with the form's defaults; the row is returned.
        /// </summary>
        private DataRow AddFileRow(string sFile)
        {
            // Needs a Documents table with every column written below except PF_ID and PF_NAME; a
            // missing column throws. SRLNO is the row count plus one before the add, so on an
            // empty grid the first row gets 1.
            DataTable oDt = oDsGrid.Tables["Documents"];
            DataRow oDataRow = oDt.NewRow();
            // iUniqueID only grows and is never reset here, so UNIQUE_ID stays distinct even when
            // rows are removed and SRLNO values repeat.
            iUniqueID = iUniqueID + 1;
            oDataRow["SRLNO"] = oDt.Rows.Count + 1;
            oDataRow["UNIQUE_ID"] = iUniqueID;
            oDataRow["TASK_ID"] = 0;
            oDataRow["FILE_PATH"] = sFile;
            oDataRow["FILE_NAME"] = System.IO.Path.GetFileName(sFile);
            oDataRow["IS_ADD_PHY_DOC"] = 1;
            oDataRow["DOCUMENT_GENEALOGY"] = sGenealogyString;
            oDataRow["DOCUMENT_GENEALOGYID"] = iExGenoKey;
            oDataRow["DOCUMENT_ID"] = 0;
            // Personal folder values are written only when the grid has a PF_ID column. PF_NAME is
            // then assumed to exist as well.
            if (oDt.Columns.Contains("PF_ID")) { oDataRow["PF_ID"] = iFolderID; oDataRow["PF_NAME"] = strPFName; }
            oDataRow["REV_NO"] = sDefaultRevNo;
            oDataRow["REV_NO_ID"] = iDefaultInTRevNo;
            oDataRow["REV_ID"] = iDefaultRevID;
            oDataRow["USER_REV_NO_ID"] = 0;
            oDataRow["USER_INT_REV_ID"] = 0;
            oDataRow["SHEET_NO"] = 1;
            oDataRow["SHEET_DESC"] = String.Empty;
            oDataRow["NO_OF_SHEETS"] = 1;
            // Rows get the form's project only when iOrderId is positive. Otherwise PROJECT_ID is
            // 0 and PROJECT_NO stays empty.
            oDataRow["PROJECT_ID"] = iOrderId > 0 ? iOrderId : 0;
            if (iOrderId > 0) oDataRow["PROJECT_NO"] = sOrderNo;
            oDataRow["WF_TEAM_ID"] = 0;
            oDataRow["ADD_AS_RELEASED"] = 0;
            oDataRow["IS_IMPORTED"] = 0;
            oDataRow["IS_TASKDOCUMENT"] = 0;
            oDataRow["DOCUMENT_ADDED"] = 0;
            oDataRow["DOCUMENT_ROUTED"] = 0;
            oDataRow["ROUTE_REQUIERED"] = 0;
            oDataRow["WEIGHTAGE"] = 1;
            oDataRow["IS_INSIDE_TASK"] = 0;
            oDataRow["IS_LINKED"] = 0;
            oDataRow["REPLY_REQUIRED"] = 0;
            oDataRow["AGEING_DAYS_PRIORITY"] = 0;
            oDataRow["IS_TASK_RESERVED"] = 0;
            oDataRow["GENO_TYPE"] = 0;
            oDataRow["VALUE_CHANGED"] = 0;
            // The row is added before it is returned, so callers such as BulkImportDocuments
            // overwrite values on a row that is already in the table.
            oDt.Rows.Add(oDataRow);
            return oDataRow;
        }

        /// <summary>
        /// Puts the rows of an imported bulk-add sheet (ImportFromExcelDocuments) into the grid for Add to Vault:
        /// a row per file with the sheet's values; 1, or -1 with rsErr.
        /// </summary>
        private int BulkImportDocuments(DataSet oDsExcel, ref string rsErr)
        {
            // sheet column (as the import names it) -> grid column
            string[,] asMap = { { "GENEALOGY_STRING", "DOCUMENT_GENEALOGY" }, { "GENO_KEY", "DOCUMENT_GENEALOGYID" }, { "DOCUMENT_NO", "DOCUMENT_NO" }, { "DOC_DESCRIPTION", "DOCUMENT_DESC" },
                { "USER_REV_NO", "REV_NO" }, { "REV_ID", "REV_ID" }, { "USER_REV_NO_1", "USER_REV_NO" }, { "SHEET_NO", "SHEET_NO" }, { "NO_OF_SHEETS", "NO_OF_SHEETS" },
                { "SHEET_DESC", "SHEET_SIZE" }, { "SHEET_SIZE", "SHEETSIZE_ID" }, { "END_OF_LIFE", "END_OF_LIFE" }, { "PROJECT_NO", "PROJECT_NO" }, { "CLIENT_DOC_NO", "CLIENT_DOC_NO" },
                { "VENDOR_DOC_NO", "VENDOR_DOC_NO" }, { "WF_TEAM_NAME", "WF_TEAM_NAME" }, { "WF_TEAM_ID", "WF_TEAM_ID" }, { "GENO_TYPE", "GENO_TYPE" }, { "DOC_NUM_TMPL_ID", "DOC_NUM_TMPL_ID" },
                { "DOC_ORIGIN_TYPE", "DOC_ORIGIN_TYPE" }, { "DOC_ORIGIN", "DOC_ORIGIN" }, { "DOC_ORIGIN_NAME", "DOC_ORIGIN_NAME" }, { "ERR_COMMENTS", "COMMENTS" } };
            // Each sheet row becomes a grid row through AddFileRow, which supplies the defaults,
            // and the mapped sheet values then replace them.
            try
            {
                DataTable oDt = oDsGrid.Tables["Documents"];
                // Needs ORIGINAL_F_NAME and ORDER_ID columns in the first sheet table; without
                // them an exception is caught and -1 is returned.
                foreach (DataRow oDrSheet in oDsExcel.Tables[0].Rows)
                {
                    DataRow oDr = AddFileRow(oDrSheet["ORIGINAL_F_NAME"].ToString());
                    // A value is copied only when both columns exist and the sheet value is
                    // non-empty, so blank cells keep AddFileRow's defaults. Some names differ on
                    // each side: the sheet's SHEET_DESC goes into SHEET_SIZE, and its SHEET_SIZE
                    // goes into SHEETSIZE_ID.
                    for (int i = 0; i < asMap.GetLength(0); i++)
                        if (oDrSheet.Table.Columns.Contains(asMap[i, 0]) && oDt.Columns.Contains(asMap[i, 1]) && oDrSheet[asMap[i, 0]].ToString().Length > 0)
                            oDr[asMap[i, 1]] = oDrSheet[asMap[i, 0]];
                    // A positive sheet ORDER_ID replaces the form's project ID. A DBNull value
                    // makes Convert.ToInt32 throw, and the catch then returns -1.
                    if (Convert.ToInt32(oDrSheet["ORDER_ID"]) > 0) oDr["PROJECT_ID"] = oDrSheet["ORDER_ID"];
                    oDr["IS_IMPORTED"] = 1;
                }
                // Marks the imported rows as unchanged, then refreshes the grid and the record
                // count.
                oDsGrid.AcceptChanges();
                grdDocuments.RefreshDataSource();
                InitialOperations();
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                return -1;
            }
        }

        /// <summary>
        /// Sets the record label, focuses the first visible row when there is one, and enables
        /// tbnAddtoWrench. OnLoad and BulkImportDocuments call it after adding rows, and failures
        /// are only logged.
        /// </summary>
        private void InitialOperations()
        {
            try
            {
                if (oDsGrid.Tables.Contains("Documents"))
                    lblCount.Text = "No of Records: " + oDsGrid.Tables["Documents"].Rows.Count.ToString();
                // RowCount counts the rows the view shows, so with a filter that hides every row
                // no row is focused.
                if (gvDocuments.RowCount > 0)
                    gvDocuments.FocusedRowHandle = 0;
                tbnAddtoWrench.Enabled = true;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
            }
        }

        /// <summary>
        /// Gives a row the defaults of its document class (DP_LEVEL_DOC) where the row has none of its own.
        /// </summary>
        private int SetDefaultDocProperties(ref DataRow roDr, ref string rsErr)
        {
            DataTable oDt = null;
            int iGenoKey = 0;
            try
            {
                // A missing, non-numeric or non-positive genealogy key gives iGenoKey 0, and the
                // row is left unchanged with a result of 1.
                int.TryParse(roDr["DOCUMENT_GENEALOGYID"].ToString(), out iGenoKey);
                if (iGenoKey <= 0) return 1;
                // Picks one row: the lowest internal revision of the class's series. The left
                // joins keep the class row even when it has no team or no series details; those
                // fields then come back as DBNull.
                oDt = GetParamData("SELECT DLD.REVISION_SERIES_ID, DLD.WORK_FLOW_TEAM_ID, DLD.ADD_AS_RELEASED, DLD.GENO_CORRES, WM.WF_TEAM_NAME, RSDM.INTERNAL_REV_NO, RSDM.EXTERNAL_REV_NO " +
                    "FROM DP_LEVEL_DOC DLD LEFT JOIN WF_TEAM_MST WM ON WM.WF_TEAM_ID = DLD.WORK_FLOW_TEAM_ID " +
                    "LEFT JOIN REV_SERIES_DTL_MSTR RSDM ON RSDM.REV_SERIES_ID = DLD.REVISION_SERIES_ID WHERE DLD.GENO_KEY = @p0 ORDER BY RSDM.INTERNAL_REV_NO LIMIT 1", iGenoKey);
                // A class without a DP_LEVEL_DOC row counts as success and changes nothing.
                if (oDt.Rows.Count == 0) return 1;
                DataRow oDef = oDt.Rows[0];
                // REV_ID is filled when it is null or "0". For example, a row with REV_ID 0 and an
                // empty REV_NO, in a class whose series 7 has steps (1, A) and (2, B), becomes
                // REV_ID 7, REV_NO A and REV_NO_ID 1.
                if (roDr["REV_ID"] == DBNull.Value || roDr["REV_ID"].ToString() == "0") roDr["REV_ID"] = oDef["REVISION_SERIES_ID"];
                // REV_NO and REV_NO_ID are set together, so the external label and the internal
                // number always come from the same series step.
                if (roDr["REV_NO"].ToString().Length == 0) { roDr["REV_NO"] = oDef["EXTERNAL_REV_NO"]; roDr["REV_NO_ID"] = oDef["INTERNAL_REV_NO"]; }
                // A team is filled only when the row has none and the class defines one, and the
                // team name is copied with the ID.
                if ((roDr["WF_TEAM_ID"] == DBNull.Value || roDr["WF_TEAM_ID"].ToString() == "0") && oDef["WORK_FLOW_TEAM_ID"] != DBNull.Value) { roDr["WF_TEAM_ID"] = oDef["WORK_FLOW_TEAM_ID"]; roDr["WF_TEAM_NAME"] = oDef["WF_TEAM_NAME"]; }
                // Unlike the fields above, these two overwrite the row's values whenever the class
                // value is not DBNull.
                if (oDef["ADD_AS_RELEASED"] != DBNull.Value) roDr["ADD_AS_RELEASED"] = oDef["ADD_AS_RELEASED"];
                if (oDef["GENO_CORRES"] != DBNull.Value) roDr["GENO_TYPE"] = oDef["GENO_CORRES"];
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                return -1;
            }
        }

        /// <summary>
        /// Loads every revision series step, ordered by series and then internal number, into the
        /// caller's variable. OnLoad calls it with oDsRevSeries.
        /// </summary>
        private void Get_RevSeries(ref DataSet roDsRevSeries)
        {
            string[] sSQL = new string[1];
            string sErr = string.Empty;
            try
            {
                sSQL[0] = "*,SELECT REV_SERIES_ID, INTERNAL_REV_NO, EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR ORDER BY REV_SERIES_ID, INTERNAL_REV_NO";
                // The caller's data set is replaced before the query runs, so after a failure the
                // caller holds a new, possibly empty data set, not its earlier one.
                roDsRevSeries = new DataSet();
                if (oTools.GetData(oTools.Native, sSQL, ref roDsRevSeries, ref sErr) < 1) throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
            }
        }

        /// <summary>
        /// Runs a query of this form with its values as parameters (@p0, @p1 ...).
        /// </summary>
        private DataTable GetParamData(string sSql, params object[] aoValues)
        {
            // Opens its own Npgsql connection from oTools.ConnectionString instead of going
            // through GetData. Exceptions are not caught here and reach the caller;
            // SetDefaultDocProperties catches them.
            DataTable oDt = new DataTable();
            using (Npgsql.NpgsqlConnection oConn = new Npgsql.NpgsqlConnection(oTools.ConnectionString))
            using (Npgsql.NpgsqlCommand oCmd = new Npgsql.NpgsqlCommand(sSql, oConn))
            {
                // Parameter i is named p i to match @p0, @p1 and so on in the query text, and a
                // null value is sent as DBNull.
                for (int i = 0; i < aoValues.Length; i++)
                    oCmd.Parameters.Add(new Npgsql.NpgsqlParameter("p" + i.ToString(), aoValues[i] ?? DBNull.Value));
                // The connection opens just before the reader runs. The using blocks close the
                // reader, the command and the connection even when Load throws.
                oConn.Open();
                using (Npgsql.NpgsqlDataReader oRdr = oCmd.ExecuteReader())
                    oDt.Load(oRdr);
            }
            return oDt;
        }
    }
}
