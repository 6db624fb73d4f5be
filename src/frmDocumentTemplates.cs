/*
 * Lets the user pick a document template from a grid, and optionally a local file for it, then
 * hands the choice back through read-only properties. Before showing the form, the caller sets the
 * order ID, genealogy key, project number and mode flags. On Load, FillTemplates fetches templates
 * through GetTemplatesInfo, narrows them by order and genealogy, drops repeated rows per template
 * ID and binds the rest grouped by TEMPLATE_TYPE. The look-for combo, the checkbox and the project
 * search buttons all rebuild the grid from oDsTemplateDtls. btnOKClose_Click checks the selected
 * row, copies its fields into the Selected* fields and closes with DialogResult.OK, so callers
 * should read those properties only after that result.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Document
{
    public partial class frmDocumentTemplates : Form
    {
        /// <summary>
        /// Shared helper passed in by the caller; it supplies messages, the application name and
        /// error logging, and it is handed on by ref to every helper object this form creates.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Lookup of file extensions and their ALLOW_LINKING flag, read only by
        /// SetLinkbuttonStatus; table 0 must have EXTENSION and ALLOW_LINKING columns for its
        /// filter to work.
        /// </summary>
        private System.Data.DataSet oDsLinksTypes;
         /// <summary>
         /// Full result of the last GetTemplatesInfo call, before any row filtering; FillTemplates
         /// and btnSearch_Click replace it with a new DataSet on every fetch, and
         /// DynamicSearchTemplate filters its DefaultView.
         /// </summary>
         private System.Data.DataSet oDsTemplateDtls;

        /// <summary>
        /// Row chosen when OK is accepted, exposed through SelectedTemplateRow; the event handlers
        /// below declare locals with the same name, so only btnOKClose_Click changes this field,
        /// via the property.
        /// </summary>
        DataRow oSelectedRow = null;

        /// <summary>
        /// iOrder is the order ID and iGenoKey the genealogy key sent to GetTemplatesInfo; zero in
        /// iOrder selects the no-order branches in FillTemplates and btnSearch_Click.
        /// </summary>
        int iOrder = 0; int iGenoKey = 0;
        /// <summary>
        /// Order number shown in txtOrder when FillTemplates runs with iOrder above zero.
        /// </summary>
        string sProjectNum = string.Empty;

        string sSelectedFileName = string.Empty;
        /// <summary>
        /// Stays -1 until OK is accepted, then holds the file-name-logic combo index (0 or 1, or -1
        /// if nothing is selected).
        /// </summary>
        int iFileNameLogic = -1;
        int iSelectedTemplateID = -1;

        string sSelectedGenealogyDesc = string.Empty;
        int iSelectedGenealogyKey = -1;

        string sSelectedOrderDesc = string.Empty;
        int iSelectedOrderID = -1;

        bool bCalledFromProject = false;

        bool bCalledForMultipleDocAdd = false;

        /// <summary>
        /// When true, FillTemplates disables the number-of-files controls after
        /// EnableMultipleTempleteControls has re-enabled them.
        /// </summary>
        bool bFORTempChanging = false;

        bool bProjectMentioned = false;
        /// <summary>
        /// Number of documents; read into the spinner on Load for multiple-document adds, and
        /// written back from the spinner on OK.
        /// </summary>
        int iNoOFDocs = 1;

        /// <summary>
        /// Number, description and ID of the order picked through btnProject_Click; only that
        /// handler sets these three fields.
        /// </summary>
        string sProNumber = string.Empty;
        string sProDesc = string.Empty;
        int iProjectID = -1;
        string sOrderNo = string.Empty;
        int iORDER_ID = -1;
        public string sProjectNo = string.Empty;
        public bool bCorrespo = false;
        
        /// <summary>
        /// Takes the caller's Tools instance; InitializeComponent runs first so that every control
        /// exists before any property setter or Load code touches it.
        /// </summary>
        public frmDocumentTemplates(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        /// <summary>
        /// Set before the form is shown; with CalledFromProject, it makes FillTemplates show the
        /// project controls but disable them.
        /// </summary>
        public bool ProjectMentioned
        {
            get { return bProjectMentioned; }
            set { bProjectMentioned = value; }

        }

        /// <summary>
        /// Together with NoOFDocs above 1, this makes Load copy NoOFDocs into the number-of-files
        /// spinner.
        /// </summary>
        public bool CalledForMultipleDocAdd
        {
            get { return bCalledForMultipleDocAdd; }
            set { bCalledForMultipleDocAdd = value; }

        }

        public bool CalledFromProject
        {
            get { return bCalledFromProject; }
            set { bCalledFromProject = value; }           
        
        }

        public int NoOFDocs
        {
            get { return iNoOFDocs; }
            set { iNoOFDocs = value; }
        }

        public bool FORTempChanging
        {
            get { return bFORTempChanging; }
            set { bFORTempChanging = value; }
        }

        /// <summary>
        /// Reads and writes iOrder, the order ID used for fetching and filtering, not iProjectID;
        /// btnProject_Click can also change this value while the form is open.
        /// </summary>
        public int ProjectID
        {
            get { return iOrder; }
            set { iOrder = value; }
        }

        public int GenoKey
        {
            get { return iGenoKey; }
            set { iGenoKey = value; }
        }

        public string ProjectNo
        {
            get { return sProjectNum; }
            set { sProjectNum = value; }
        }

        /// <summary>
        /// Wraps the file text box directly: before OK it holds a browsed or dropped path, and
        /// after OK it holds the row's TEMPLATE_NAME whenever that name is non-empty.
        /// </summary>
        public string SelectedTemplate
        {
            get { return txtSelTemplateFile.Text; }
            set { txtSelTemplateFile.Text = value; }
        }
        
       
        /// <summary>
        /// ORIGINAL_F_NAME of the accepted row; stays empty when the row had no file name and the
        /// user supplied a local file instead.
        /// </summary>
        public string SelectedFileNamefromGrid
        {
            get { return sSelectedFileName; }
        }

        public int SelectedFileNameLogic
        {
            get { return iFileNameLogic; }
        }

        /// <summary>
        /// Template ID of the accepted row; int.TryParse leaves it at 0 when the cell is not a
        /// valid integer, and it stays -1 when the cell is empty.
        /// </summary>
        public int SelectedTemplateID
        {
            get { return iSelectedTemplateID; }
        }

        public string SelectedGenealogyDesc
        {
            get { return sSelectedGenealogyDesc; }
        }

        public int SelectedGenealogyKey
        {
            get { return iSelectedGenealogyKey; }
        }

        public string SelectedOrderDesc
        {
            get { return sSelectedOrderDesc; }
        }

        public int SelectedOrderID
        {
            get { return iSelectedOrderID; }
        }

        /// <summary>
        /// Only btnOKClose_Click sets this, and it does so just before closing with OK.
        /// </summary>
        public DataRow SelectedTemplateRow
        {
            set { oSelectedRow = value; }
            get { return oSelectedRow; }
        }
        
       

        /// <summary>
        /// Checks, in order, that the link-type table has rows, that the chosen file has an
        /// extension, and that the upper-cased extension has ALLOW_LINKING = 1. Each failed check
        /// throws to leave early, and the empty catch absorbs it so callers are never interrupted.
        /// </summary>
        private void SetLinkbuttonStatus()
        {
            try
            {
                string sFileExt = string.Empty;

                if (oDsLinksTypes == null || oDsLinksTypes.Tables.Count == 0 || oDsLinksTypes.Tables[0].Rows.Count == 0)
                    throw new Exception("Linking is not applicable");

                // For "C:\docs\spec.docx" the extension becomes ".DOCX", and the filter reads
                // EXTENSION = '.DOCX' AND ALLOW_LINKING = 1.
                if (!txtSelTemplateFile.Text.ToString().Trim().Equals(string.Empty))
                    sFileExt = System.IO.Path.GetExtension(txtSelTemplateFile.Text.ToString()).Trim().ToUpper();
                
                if (sFileExt.Trim().Equals(string.Empty))
                    throw new Exception("Unable to get file extensions");

                string sFilter = "EXTENSION = '" + sFileExt + "' AND ALLOW_LINKING = 1";

                if (oDsLinksTypes.Tables[0].Select(sFilter).Length < 1)
                    throw new Exception("Linking is not enabled for the selected file type");



            }
            catch
            {
            }
        }
       
        /// <summary>
        /// Opens the file dialog for a single existing file; on OK it stores the path and enables
        /// remove and preview. Cancel leaves the text and buttons unchanged, and failures are only
        /// logged, with no message shown.
        /// </summary>
        private void SelectFileFromLocalforTemplate()
        {
            
            try
            {
                ofdSD.RestoreDirectory = true;
                ofdSD.CheckFileExists = true;
                ofdSD.CheckPathExists = true;
                ofdSD.Multiselect = false;

                DialogResult oResult = ofdSD.ShowDialog();
                if (oResult == DialogResult.OK)
                {                    
                    txtSelTemplateFile.Text = ofdSD.FileName.ToString();
                    btnRemoveSelTemplate.Enabled = true;
                    btnPrieviewSelTemplate.Enabled = true;
                    SetLinkbuttonStatus();
                }
                
            }
            catch (Exception error)
            {
                try
                {
                    oTools.ErrorLog(error.ToString(), error.Message, "SelectFileFromLocalforTemplate", this.Name, "Document");
                }
                catch { /* do not show failure */ }
            }
        }
        
        /// <summary>
        /// Checks that a path is entered and that the file exists, raising a localized message for
        /// each failure, and then opens the file through DocumentTools.View. A return value below 1
        /// counts as failure and shows the message that View filled in.
        /// </summary>
        private void PreviewMappedTemplateFile()
        {
            string sMessage = string.Empty;
            try
            {
                if (txtSelTemplateFile.Text.ToString().Trim().Equals(string.Empty))
                {
                    // Focus moves to the browse button before the exception, so the user lands on
                    // the control that fixes the problem once the message box closes.
                    btnBrowseTemplate.Focus();
                    throw new Exception(oTools.GetMessage("No file is selected to preview", 702052, true));
                }

                if (System.IO.File.Exists(txtSelTemplateFile.Text.ToString().Trim()) == false)
                {
                    btnBrowseTemplate.Focus();
                    throw new Exception(oTools.GetMessage("Selected file does not exist.", 702053, true));
                }

                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                oDocTool.IsviewerSet = true;
                oDocTool.iUser_Viewer = 1;
                if (oDocTool.View(txtSelTemplateFile.Text.ToString().Trim(), ref sMessage) < 1)
                    throw new Exception(sMessage);

            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(error.ToString(), error.Message, "PreviewMappedTemplateFile", this.Name, "Document");
                }
                catch { /* do not show failure */ }

            }

        }

        /// <summary>
        /// Fetches templates for iOrder and iGenoKey, then picks one of four row filters from
        /// whether iOrder is above zero and whether the checkbox is ticked. It drops repeated rows
        /// per template ID, binds the rows sorted by name and grouped by type, and finally arranges
        /// the project and count controls for the caller's mode flags.
        /// </summary>
        private void FillTemplates()
        {
            int iRet = 0;
            string sErrMessage = string.Empty;   
            DataTable oDtTemp = new DataTable();
              oDsTemplateDtls = new DataSet();
            DocumentTools oDocTool = null;
             DataRow[] oRows = null;
            try
            {


                oDocTool = new DocumentTools(ref oTools);
                // Only a return of 1 is treated as success; any other value leaves the grid as it
                // was but still runs the layout code below.
                iRet = oDocTool.GetTemplatesInfo(iOrder,iGenoKey, ref oDsTemplateDtls,  ref sErrMessage);

                if (iRet == 1)
                {
                    if (oDsTemplateDtls != null || oDsTemplateDtls.Tables.Count > 0)
                    {
                        // The empty clone keeps the table's columns, so when a filter below
                        // matches nothing, the grid still shows its columns but no rows.
                        oDtTemp = oDsTemplateDtls.Tables[0].Clone();    
                  
                    if (iOrder > 0 && !ChkShowGenIndpendent.Checked)
                    {
                        // In DataTable expressions AND binds tighter than OR, so with iOrder 12
                        // and iGenoKey 3 this keeps rows with ORDER_ID 12, plus rows with GENO_KEY
                        // 3 whose type is not 'Other Project Dependent'.
                        oRows = oDsTemplateDtls.Tables[0].Select("ORDER_ID =  " + iOrder.ToString()+" OR GENO_KEY= "+iGenoKey.ToString() + " and TEMPLATE_TYPE <> 'Other Project Dependent'");
                        if (oRows.Length!=0)
                        {                           
                            oDtTemp = oRows.CopyToDataTable();
                        }                        
                    }
                    else if (iOrder > 0 && ChkShowGenIndpendent.Checked)
                    {
                        oRows = oDsTemplateDtls.Tables[0].Select("TEMPLATE_TYPE <> 'Other Project Dependent'");
                        if (oRows.Length!=0)
                        {
                            oDtTemp = oRows.CopyToDataTable();
                        }
                        
                    }
                    else if (iOrder == 0 && !ChkShowGenIndpendent.Checked)
                    {

                       // With no order, only templates for the current genealogy key are kept;
                       // ticking the checkbox switches to the full table in the next branch.
                       oRows = oDsTemplateDtls.Tables[0].Select("  GENO_KEY= "+iGenoKey.ToString());
                        if (oRows.Length!=0)
                        {
                            oDtTemp = oRows.CopyToDataTable();
                        }

                       
                        
                    }
                    else if (iOrder == 0 && ChkShowGenIndpendent.Checked)
                    {
                        oDtTemp = oDsTemplateDtls.Tables[0].Copy();  
                    }

                    // Drops repeated rows: for each distinct TEMPLATE_ID, it selects that ID's
                    // rows and deletes each row after the first whose first column equals the ID.
                    // Deleted rows then drop out of the DefaultView bound below.
                    if (oDtTemp != null && oDtTemp.Rows.Count >0)
                    { 
                        int t_id=0;
                        DataView view = new DataView(oDtTemp);
                        DataTable oTemp = new DataTable();
                        // ToTable with distinct = true returns one row per TEMPLATE_ID value, so
                        // each ID is handled once.
                        oTemp = view.ToTable(true, new string[] { "TEMPLATE_ID" });
                       
                        for(int iCount=0;iCount <= oTemp.Rows.Count-1;iCount++)
                        {
                            t_id = Convert.ToInt32(oTemp.Rows[iCount][0]);
                            DataRow[] oRow = oDtTemp.Select("TEMPLATE_ID = "+t_id.ToString());
                            if (oRow != null && oRow.Length  != 0)
                            {
                                for (int iX = 0; iX <= oRow.Length - 1; iX++)
                                {
                                    if (!(iX + 1 == oRow.Length))
                                    {
                                        if(Convert .ToInt32(oRow[iX + 1][0].ToString ()) == t_id)
                                        {
                                            oRow[iX + 1].Delete();                                       
                                        }
                                    }
                                }
                            }                         
                        }
                    }

                    // The grid is bound to the DefaultView, not the table, so this sort by name
                    // applies in the grid, and rows deleted above stay hidden.
                    oDtTemp.DefaultView.Sort ="TEMPLATE_NAME";
                    grdTemplates.BeginUpdate();
                    grdTemplates.DataSource = oDtTemp.DefaultView;
                    grdTemplates.MainView = gvMainView;
                    // Grouping is set after binding: OBJECT is ungrouped, TEMPLATE_TYPE becomes
                    // the single group level, and every group is expanded so all rows are visible.
                    gvMainView.Columns["OBJECT"].GroupIndex = -1;
                    gvMainView.Columns["TEMPLATE_TYPE"].GroupIndex = 0;
                    gvMainView.ExpandAllGroups();
                    grdTemplates.EndUpdate();
                }
                // A non-empty look-for text re-applies the name filter; DynamicSearchTemplate only
                // calls back here when that text is empty, so the two methods never call each
                // other in a loop.
                if (cboLookFor.Text.Trim() != string.Empty)

                    DynamicSearchTemplate();

                }
                oDocTool = null;

                // Runs on every refill and re-enables the number-of-files controls, which is why
                // the bFORTempChanging block below must come after it.
                EnableMultipleTempleteControls();

                // Coming from a project, the project controls are shown at fixed points but
                // disabled, so the user cannot switch to another order.
                if (bProjectMentioned || bCalledFromProject)
                { 
                    lblProject.Visible = true;
                    lblProject.Location=new System.Drawing.Point (10,12);

                    txtOrder.Visible = true;
                    txtOrder.Location = new Point(99, 8);

                    btnProject.Visible = true;
                    btnProject.Location = new Point (255,8);

                    btnSearch.Visible = true;
                    btnSearch.Location = new Point(290, 8);

                    lblProject.Enabled = false;
                    txtOrder.Enabled = false;
                    btnProject.Enabled = false;
                    btnSearch.Enabled = false;
                   
                }

                if (bFORTempChanging)
                {
                    label21.Top = 16;
                    nmNoOfFiles.Enabled = false;
                    lblNoOfFiles.Enabled = false;
                }

                // A known order hides the look-for filter and shows the caller's ProjectNo, with
                // the ID kept in txtOrder.Tag.
                if (iOrder > 0)
                {
                    cboLookFor.Visible = false;
                    label5.Visible = false;
                    txtOrder.Tag = iOrder;
                    txtOrder.Text = sProjectNum;
                    btnProject.Enabled = false;
                    btnSearch.Enabled = false;
                }
            }

            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    // Failures are shown to the user and logged, and any steps after the failing
                    // one are skipped.
                    oTools.ErrorLog(error.ToString(), error.Message, "", this.Name, "Document");
                }
                catch { /* do not show failure */ }

            }
            finally
            { /* release resources */ }



        }
        
        /// <summary>
        /// Applies a name-prefix filter from the look-for combo to the full fetched table and binds
        /// the matching rows. An empty text falls back to a full FillTemplates refill. A non-empty
        /// text is also saved to the combo's search history.
        /// </summary>
        private void DynamicSearchTemplate()
        {
            DataTable oDtTemp = new DataTable();
            try
            {
                // No rows fetched yet means there is nothing to filter, so the grid is left as it
                // is.
                if (oDsTemplateDtls == null || oDsTemplateDtls.Tables.Count == 0 || oDsTemplateDtls.Tables[0].Rows.Count == 0)
                    return;

                oDsTemplateDtls.Tables[0].DefaultView.RowFilter = "TEMPLATE_ID<>-999";
                oDsTemplateDtls.Tables[0].AcceptChanges();
                if (cboLookFor.Text.Trim().Length > 0)
                {
                    
                    try
                    {

                        // Builds a prefix match: typing "Spec" gives TEMPLATE_NAME LIKE 'Spec%'.
                        // The text passes through oTools.CompileSQL before it goes into the
                        // expression.
                        oDsTemplateDtls.Tables[0].DefaultView.RowFilter = " TEMPLATE_NAME LIKE " + "'" + oTools.CompileSQL(cboLookFor.Text.Trim()) + "%' ";
                        // ToTable copies only the rows that pass the filter, from the full fetched
                        // table; the order and genealogy narrowing and the duplicate removal done
                        // in FillTemplates are not reapplied to this copy.
                        oDtTemp = oDsTemplateDtls.Tables[0].DefaultView.ToTable ();                       
                    }
                    catch
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2418"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
               
                    grdTemplates.BeginUpdate();
                    // Bound as a plain DataTable rather than a sorted view, so rows keep the order
                    // of the fetched table.
                    grdTemplates.DataSource = oDtTemp;
                    gvMainView.Columns["OBJECT"].GroupIndex = -1;
                    gvMainView.Columns["TEMPLATE_TYPE"].GroupIndex = 0;
                    gvMainView.ExpandAllGroups();
                    grdTemplates.EndUpdate();
                    oDsTemplateDtls.Tables[0].AcceptChanges();
                    if (cboLookFor.Text.Trim() != "")
                    {
                        // Saving here, after binding, records every non-empty text typed into the
                        // combo for the TemplateVersionIndependant module.
                        Search.CommomSearch oCommonSearch = new Search.CommomSearch(ref oTools);
                        oCommonSearch.SaveSearchCombo(cboLookFor, Search.CommomSearch.SearhModule.TemplateVersionIndependant);
                    }
                }
                else
                {
                    FillTemplates();
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(error.ToString(), error.Message, "DynamicSearchTemplate", this.Name, "Document");
                }
                catch { /* do not show failure */ }
            }

        }

        /// <summary>
        /// Loads the look-for history, sets the default search item, fills the grid and then runs
        /// CWEIManager.Initialise on the form. Any exception is logged only, and the steps after it
        /// are skipped.
        /// </summary>
        private void frmDocumentTemplates_Load(object sender, EventArgs e)
        {
            try
            {
         
                // The empty first item gives the user a blank choice that clears the name filter.
                cboLookFor.Items.Add(string.Empty);
                // The spinner's Minimum is 1, and its setter throws outside the spinner's range,
                // which would skip the rest of Load.
                if (bCalledForMultipleDocAdd && iNoOFDocs > 1)
                    nmNoOfFiles.Value = iNoOFDocs;

                Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
                oSearch.FillSearchCombo(cboLookFor, Search.CommomSearch.SearhModule.TemplateVersionIndependant);
                
                // Index 0 is the single item the designer loads from resources; the style switches
                // to DropDownList afterwards so the user can only choose listed items.
                cboSearchFor.SelectedIndex = 0;
                cboSearchFor.DropDownStyle = ComboBoxStyle.DropDownList;

                

                FillTemplates();

                Shared.CWEIManager oEPCWEI = null;
                object oCtl = null;

                oEPCWEI = new Shared.CWEIManager(ref oTools);
                oCtl = this;
                string sError = string.Empty;

                oEPCWEI.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oCtl, ref sError);
            }
            catch (Exception error)
            {
                try
                {
                    oTools.ErrorLog(error.ToString(), error.Message, "frmDocumentTemplates_Load", this.Name, "Document");
                }
                catch { /* do not show failure */ }
            }
            finally
            { /* release resources */ }
        }

        /// <summary>
        /// A file can only be browsed for after a grid row is selected; otherwise a warning is
        /// shown and focus returns to the grid.
        /// </summary>
        private void btnBrowseTemplate_Click(object sender, EventArgs e)
        {
            try
            {

                DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;


                oGridView = grdTemplates.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (oGridView == null || oGridView.GetSelectedRows() == null || oGridView.GetSelectedRows().Length == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2689"), 702026, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    grdTemplates.Focus();
                    return;
                }

                SelectFileFromLocalforTemplate();

            }
            catch (Exception error)
            {
                try
                {
                    oTools.ErrorLog(error.ToString(), error.Message, "btnBrowseTemplate_Click", this.Name, "Document");
                }
                catch { /* do not show failure */ }
            }
            finally
            { /* release resources */ }
        }

        /// <summary>
        /// Clears the chosen file and disables the buttons that need a file, then re-runs the link
        /// check for the now-empty path.
        /// </summary>
        private void btnRemoveSelTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                txtSelTemplateFile.Text = string.Empty;
                btnRemoveSelTemplate.Enabled = false;
                btnPrieviewSelTemplate.Enabled = false;
                SetLinkbuttonStatus();
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(error.ToString(), error.Message, "btnRemoveSelTemplate_Click", this.Name, "Document");
                }
                catch { /* do not show failure */ }
            }

        }

        private void btnPrieviewSelTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                PreviewMappedTemplateFile();
            }

            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(error.ToString(), error.Message, "btnPrieviewSelTemplate_Click", this.Name, "Document");
                }
                catch { /* do not show failure */ }
            }

        }

        /// <summary>
        /// Fires on every text change, including ones made in code, so each keystroke re-filters
        /// the grid and saves the text to the history.
        /// </summary>
        private void cboLookFor_TextChanged(object sender, EventArgs e)
        {

            try
            {
               
               DynamicSearchTemplate();
        
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(error.ToString(), error.Message, "cboLookFor_TextChanged", this.Name, "Document");
                }
                catch { /* do not show failure */ }

            }
        }

        /// <summary>
        /// Runs on a right-click only, before the context menu shows: it warns when no row is
        /// selected, and the row it reads goes into a local, not the form's field.
        /// </summary>
        private void grdTemplates_MouseDown(object sender, MouseEventArgs e)
        {

            try
            {
                DataRow oSelectedRow = null;
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;

                if (e.Button == MouseButtons.Right)
                {


                    oGridView = grdTemplates.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    if (oGridView == null || oGridView.GetSelectedRows() == null || oGridView.GetSelectedRows().Length == 0)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2689"), 702026, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        grdTemplates.Focus();
                        return;
                    }

                    oSelectedRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    if (oSelectedRow == null)
                        return;
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(error.ToString(), error.Message, "grdTemplates_MouseDown", this.Name, "Document");
                }
                catch { /* do not show failure */ }
            }
        }

        /// <summary>
        /// Syncs the file-name-logic combo with the clicked row: a FILE_NAMING_LOGIC of 1 selects
        /// index 1, and any other value selects index 0. Both indexes exist because the designer
        /// loads two items.
        /// </summary>
        private void gvMainView_Click(object sender, EventArgs e)
        {

            try
            {

                DataRow oSelectedRow = null;
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
                

                oGridView = grdTemplates.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (oGridView == null || oGridView.GetSelectedRows() == null || oGridView.GetSelectedRows().Length == 0)
                    return;

                oSelectedRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                if (oSelectedRow == null)
                    return;

                if (oSelectedRow != null && oSelectedRow["FILE_NAMING_LOGIC"] != null)
                {
                    if (Convert.ToInt32(oSelectedRow["FILE_NAMING_LOGIC"].ToString()) == 1)
                    {
                        cboFileNameLogic.SelectedIndex = 1;
                    }
                    else
                    {
                        cboFileNameLogic.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(error.ToString(), error.Message, "", this.Name, "Document");
                }
                catch { /* do not show failure */ }
            }
        }

        /// <summary>
        /// Same sync as gvMainView_Click, run on mouse-down; here errors are shown but not logged.
        /// </summary>
        private void gvMainView_MouseDown(object sender, MouseEventArgs e)
        {
             
            try
            {


                DataRow oSelectedRow = null;
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
               

                oGridView = grdTemplates.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (oGridView == null || oGridView.GetSelectedRows() == null || oGridView.GetSelectedRows().Length == 0)
                    return;

                oSelectedRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                if (oSelectedRow == null)
                    return;

                if (oSelectedRow != null && oSelectedRow["FILE_NAMING_LOGIC"] != null)
                {
                    if (Convert.ToInt32(oSelectedRow["FILE_NAMING_LOGIC"].ToString()) == 1)
                    {
                        cboFileNameLogic.SelectedIndex = 1;
                    }
                    else
                    {
                        cboFileNameLogic.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Only file drops are handled, and only the first dropped path is kept; other data formats
        /// are ignored.
        /// </summary>
        private void txtSelTemplateFile_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    String[] sFileName = e.Data.GetData(DataFormats.FileDrop) as String[];
                    if (sFileName != null)
                    {
                        txtSelTemplateFile.Text = sFileName[0];
                        btnBrowseTemplate.Enabled = true;
                        btnPrieviewSelTemplate.Enabled = true;
                    }
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(error.ToString(), error.Message, "txtSelTemplateFile_DragDrop", this.Name, "Document");
                }
                catch { /* do not show failure */ }
            }

        }

        /// <summary>
        /// The button's DialogResult is Cancel, so closing here leaves the form's result as Cancel.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception error)
            {
                try
                {
                    oTools.ErrorLog(error.ToString(), error.Message, "btnExit_Click", this.Name, "Document");
                }
                catch { /* do not show failure */ }
            }
            finally
            { /* release resources */ }
        }

        /// <summary>
        /// Accepts the selected template. A row without ORIGINAL_F_NAME needs a local file first;
        /// otherwise the user may view the template's mapping definition, and the form stays open.
        /// It then copies the row's fields, the combo index and the file count into the result
        /// fields, and closes with OK.
        /// </summary>
        private void btnOKClose_Click(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
            DataRow oSelectedRow = null;

            Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
            string sMessage = string.Empty;
            try
            {

                oGridView = grdTemplates.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (oGridView == null || oGridView.GetSelectedRows() == null || oGridView.GetSelectedRows().Length == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2689"), 702026, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    grdTemplates.Focus();
                    return;
                }

                // Only the first selected row is used when several are selected.
                oSelectedRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                if (oSelectedRow == null)
                    return;

                // An empty ORIGINAL_F_NAME with a local file already chosen passes this check, and
                // sSelectedFileName keeps its earlier value.
                if (oSelectedRow["ORIGINAL_F_NAME"].ToString().Trim().Equals(string.Empty))
                {
                    if (txtSelTemplateFile.Text.ToString().Trim().Equals(string.Empty))
                    {
                        sMessage = "The template you are selected does not contain a file and only template definitions exist.  \nYou need to select a physical file matching with these template definitions.  \n\nDo you want to see the template definitions?";
                        if (MessageBox.Show(oTools.GetMessage(sMessage, 702028, true), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            sMessage = "Template mapping for '" + oSelectedRow["TEMPLATE_NAME"].ToString() + "'";
                            // The mapping definition can be shown only when TEMPLATE_ID is
                            // non-empty; the user still returns to the browse button either way.
                            if (oSelectedRow["TEMPLATE_ID"].ToString().Trim() != string.Empty)
                            {
                                oDocTool.ShowTemplateMappingDefinition(Convert.ToInt32(oSelectedRow["TEMPLATE_ID"].ToString().Trim()), sMessage);
                            }

                        }
                        btnBrowseTemplate.Focus();
                        return;
                    }

                   
                }

                else if (oSelectedRow["ORIGINAL_F_NAME"].ToString().Trim().Length > 0)
                    {
                sSelectedFileName = oSelectedRow["ORIGINAL_F_NAME"].ToString();
                
                    }


                if (oSelectedRow != null && oSelectedRow["TEMPLATE_ID"].ToString().Length > 0)
                {
                    // int.TryParse writes 0 when parsing fails, so a non-numeric cell gives 0 here
                    // rather than keeping -1.
                    int.TryParse(oSelectedRow["TEMPLATE_ID"].ToString(), out iSelectedTemplateID);
                }

                if (oSelectedRow != null && oSelectedRow["TEMPLATE_NAME"].ToString().Length > 0)
                {
                    // This overwrites the browsed path in the text box, so SelectedTemplate
                    // returns the template name after OK.
                    txtSelTemplateFile.Text = oSelectedRow["TEMPLATE_NAME"].ToString();
                }

                if (oSelectedRow != null && oSelectedRow["GENEALOGY_STRING"].ToString().Length > 0)
                {
                    sSelectedGenealogyDesc = oSelectedRow["GENEALOGY_STRING"].ToString();
                }

                if (oSelectedRow != null && oSelectedRow["GENO_KEY"].ToString().Length > 0)
                {
                    int.TryParse(oSelectedRow["GENO_KEY"].ToString(), out iSelectedGenealogyKey);
                }

                // The row must have ORDER_NO and ORDER_ID columns; a missing column throws, the
                // error is only logged, and the form stays open without a message.
                if (oSelectedRow != null && oSelectedRow["ORDER_NO"].ToString().Length > 0)
                {
                    sSelectedOrderDesc = oSelectedRow["ORDER_NO"].ToString();
                }

                if (oSelectedRow != null && oSelectedRow["ORDER_ID"].ToString().Length > 0)
                {
                    int.TryParse(oSelectedRow["ORDER_ID"].ToString(), out iSelectedOrderID);
                }
               

                // SelectedIndex is 0, 1, or -1 when nothing is selected, and that number is stored
                // unchanged.
                int.TryParse(cboFileNameLogic.SelectedIndex.ToString(), out iFileNameLogic);
                // Goes through the decimal's text form, so a spinner value of 3 gives "3" and
                // parses to 3; a fractional value would make int.Parse throw.
                iNoOFDocs = int.Parse(nmNoOfFiles.Value.ToString());

                this.SelectedTemplateRow = oSelectedRow;

                // DialogResult is set before Close so the caller's ShowDialog returns OK.
                this.DialogResult = DialogResult.OK;
                this.Close();

            }
            catch (Exception error)
            {
                try
                {
                    oTools.ErrorLog(error.ToString(), error.Message, "btnOKClose_Click", this.Name, "Document");
                }
                catch { /* do not show failure */ }
            }
            finally
            {
                oGridView = null;
                oSelectedRow = null;

                oDocTool = null;
            }

        }
        
        /// <summary>
        /// Opens the stored file behind the selected template by its EXT_FILE_ID. An empty ID and
        /// an ID of 0 each get their own message, and View_File must return exactly 1 to count as
        /// success.
        /// </summary>
        private void mnuTemplatePreview_Click(object sender, EventArgs e)
        {

            try
            {
                DataRow oSelectedRow = null;
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
                string sErrMessage = string.Empty;
                int iResult = 0;
                oGridView = grdTemplates.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (oGridView == null || oGridView.GetSelectedRows() == null || oGridView.GetSelectedRows().Length == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2689"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    grdTemplates.Focus();
                    return;
                }

                oSelectedRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                if (oSelectedRow == null)
                    return;



                if (oSelectedRow["EXT_FILE_ID"].ToString().Trim().Equals(""))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2119"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Convert.ToInt32 throws for non-numeric text; the catch below then shows the
                // error.
                int iExtFieldID = Convert.ToInt32 (oSelectedRow["EXT_FILE_ID"].ToString().Trim());

                if (iExtFieldID == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2118"), 715012, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }


                
                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                
                iResult = oDocTool.View_File(iExtFieldID, ref sErrMessage);
                if (iResult != 1)
                {
                    MessageBox.Show(sErrMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }

            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(error.ToString(), error.Message, "txtSelTemplateFile_DragDrop", this.Name, "Document");
                }
                catch { /* do not show failure */ }
            }
        }

        /// <summary>
        /// Ticking or clearing the box fetches the templates again and re-applies the matching
        /// filter branch in FillTemplates.
        /// </summary>
        private void ChkShowGenIndpendent_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                FillTemplates();
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Resets the search area to the project layout: the spinner is enabled, the look-for and
        /// search-for controls are hidden, and the project label, box and buttons are placed at
        /// fixed pixel points. FillTemplates may then move or disable some of them.
        /// </summary>
        private void EnableMultipleTempleteControls()
        {
            nmNoOfFiles.Enabled = true;
            lblNoOfFiles.Enabled = true;

            label5.Visible = false;
            cboLookFor.Visible = false;
            label21.Visible = false;
            cboSearchFor.Visible = false;

            lblProject.Visible = true;
            lblProject.Location = new System.Drawing.Point(10, 12);

            txtOrder.Visible = true;
            txtOrder.Location = new Point(99, 12);

            btnProject.Visible = true;
            btnProject.Location = new Point(255, 10);

            btnSearch.Visible = true;
            btnSearch.Location = new Point(290, 10);
     
        }

        /// <summary>
        /// Opens the order search and takes the first row returned: it shows its ORDER_NO, stores
        /// its number, description and ID, and sets iOrder. The grid is not refreshed here;
        /// btnSearch_Click reads the new iOrder.
        /// </summary>
        private void btnProject_Click(object sender, EventArgs e)
        {
            DataSet oDSTemp = new DataSet();
            string sErrMessage = string.Empty;
            int iReturn = -1;

            Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
            try
            {

                iReturn = oSearch.Get_Order(ref oDSTemp, false, ref sErrMessage, "", false);
                // A negative return is failure; the thrown message is logged only, so the user
                // sees no error.
                if (iReturn < 0)
                    throw new Exception(sErrMessage);

                if (oDSTemp != null && oDSTemp.Tables.Count > 0 && oDSTemp.Tables[0].Rows.Count > 0)
                {
                    txtOrder.Text = oDSTemp.Tables[0].Rows[0]["ORDER_NO"].ToString();
                    sProNumber = oDSTemp.Tables[0].Rows[0]["ORDER_NO"].ToString();
                    sProDesc = oDSTemp.Tables[0].Rows[0]["ORDER_DESCRIPTION"].ToString();
                    iProjectID = Convert.ToInt32(oDSTemp.Tables[0].Rows[0]["ORDER_ID"].ToString());


                    txtOrder.Tag = Convert.ToInt32(oDSTemp.Tables[0].Rows[0]["ORDER_ID"].ToString());
                    iOrder = Convert.ToInt32(oDSTemp.Tables[0].Rows[0]["ORDER_ID"].ToString());
                }
            }
            catch (Exception error)
            {
                try
                {
                    oTools.ErrorLog(error.ToString(), error.Message, "btnProject_Click", this.Name, "Document");
                }
                catch { /* do not show failure */ }
            }
        }

        /// <summary>
        /// Fetches templates again for the current iOrder with the genealogy key cleared, then
        /// filters by whether an order number is shown and whether the checkbox is ticked. The grid
        /// is rebound sorted by name and grouped by type, without the duplicate removal done in
        /// FillTemplates.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            int iRet = 0;
            string sErrMessage = string.Empty;
            DataTable oDtTemp = new DataTable();
            oDsTemplateDtls = new DataSet();
            DocumentTools oDocTool = null;
            DataRow[] oRows = null;

            // Clearing the genealogy key widens the fetch, and iGenoKey stays 0 for later
            // FillTemplates refills too.
            iGenoKey = 0;

            try
            {
                oDocTool = new DocumentTools(ref oTools);
                iRet = oDocTool.GetTemplatesInfo(iOrder, iGenoKey, ref oDsTemplateDtls, ref sErrMessage);

                if (iRet == 1)
                {
                    if (oDsTemplateDtls != null || oDsTemplateDtls.Tables.Count > 0)
                    {
                        oDtTemp = oDsTemplateDtls.Tables[0].Clone();
                    }

                    if (txtOrder.Text != string.Empty)
                    {
                        if (iOrder > 0 && !ChkShowGenIndpendent.Checked)
                        {
                            // With order 12 shown and the box clear, only rows with ORDER_ID 12
                            // remain.
                            oRows = oDsTemplateDtls.Tables[0].Select("ORDER_ID= " + iOrder.ToString());
                            if (oRows.Length != 0)
                            { 
                            oDtTemp=oRows.CopyToDataTable();
                            
                            }
                        }
                        else if (iOrder > 0 && ChkShowGenIndpendent.Checked)
                       {
                           
                            // Like the matching branch in FillTemplates, this branch drops
                            // 'Other Project Dependent' rows.
                            oRows = oDsTemplateDtls.Tables[0].Select("TEMPLATE_TYPE <> 'Other Project Dependent'");
                            if (oRows.Length != 0)
                            {
                                oDtTemp = oRows.CopyToDataTable();
                                ChkShowGenIndpendent.Checked = true;
                            }
                            
                       }
                    }
                    
                    else if(txtOrder.Text ==string.Empty)
                    {
                        if (iOrder == 0 && !ChkShowGenIndpendent.Checked)
                        {
                            // With no order shown and the box clear, every type except 'Other
                            // Project Dependent' is kept; the nested branch only runs when no rows
                            // matched.
                            oRows = oDsTemplateDtls.Tables[0].Select(" TEMPLATE_TYPE <> 'Other Project Dependent'");
                            if (oRows.Length != 0)
                            {
                                oDtTemp = oRows.CopyToDataTable();
                            }
                                else if (iGenoKey == 0)
                                {
                                    oRows = oDsTemplateDtls.Tables[0].Select("TEMPLATE_TYPE <> 'Project Dependent'  OR TEMPLATE_TYPE <> 'Other Project Dependent'");
                                    if (oRows.Length != 0)
                                    {
                                        oDtTemp = oRows.CopyToDataTable();
                                    // The checkbox is disabled only when this fallback filter
                                    // finds rows.
                                    ChkShowGenIndpendent.Enabled = false;
                                    }
                                
                                }
                        }

                        else if (iOrder == 0 && ChkShowGenIndpendent.Checked)
                        {

                            oDtTemp = oDsTemplateDtls.Tables[0].Copy();
                        }

                    }


                    // If no branch above applied, oDtTemp is still the empty clone, so the grid is
                    // left with columns but no rows.
                    oDtTemp.DefaultView.Sort = "TEMPLATE_NAME";
                    grdTemplates.BeginUpdate();
                    grdTemplates.DataSource = oDtTemp.DefaultView;
                    grdTemplates.MainView = gvMainView;
                    gvMainView.Columns["OBJECT"].GroupIndex = -1;
                    gvMainView.Columns["TEMPLATE_TYPE"].GroupIndex = 0;
                    gvMainView.ExpandAllGroups();
                    grdTemplates.EndUpdate();
                    
                }
            }
           
            catch (Exception error)
            {
                try
                {
                    oTools.ErrorLog(error.ToString(), error.Message, "btnSearch_Click", this.Name, "Document");
                }
                catch { /* do not show failure */ }
            }
        }
    }


}
