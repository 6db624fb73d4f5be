/*
 * Lets the user choose which document fields go into an Excel bulk-update template and where to
 * save it, then builds and writes that workbook. On load, FillColumns fills oDsDefaultCol
 * (available fields) and oDsSelectedCol (preselected fields) from the database. A cached XML file
 * in the user's local application data folder can then restore the last radio choice and both
 * column lists. The arrow buttons move rows between the two grids or swap SL_NO values to reorder
 * them. OK builds a comma-separated header list, either from the chosen columns or from
 * sColumnsNames, and calls GenerateExcelTemplateDocuments. That method renames the columns of
 * oDsUpdateDetails to display names, sorts by genealogy and passes everything to ExcelInterface.
 * Closing the form writes the radio choice and both lists back to the same XML file, which the
 * next load reads.
 */
#region Application specific imports...
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using Shared;
using WSecurity; using Tools = Shared.Tools;
using Utilities;
using WMsg;
using AppLink;

using System.IO;
using System.Linq;
#endregion

namespace Document
{
    /// <summary>
    /// Dialog whose state lives in two DataSets: the first table of each backs one grid. MoveRight,
    /// MoveLeft and MoveUpDown edit those tables directly. GetHeaderString, the export and the XML
    /// cache all read from them, so any change to a column name there affects every one of these
    /// paths.
    /// </summary>
    public class frmExportTemplateSelector :   Form
    {
        #region Variables Declaration

        /// <summary>
        /// This variable is to store the structure of the selected columns
        /// </summary>
        DataSet oDsSelectedCol = new DataSet();

        /// <summary>
        /// This variable is to store the structure of the Unselected columns
        /// </summary>
        DataSet oDsDefaultCol = new DataSet();

        /// <summary>
        /// To store selected file path
        /// </summary>
        string sFilePath = string.Empty;

        /// <summary>
        /// Shared helper passed in through the constructor. It supplies data access, error logging,
        /// the local application data path and the application name. It is dereferenced without a
        /// null check throughout, so the constructor must receive a non-null instance.
        /// </summary>
        Tools oTools = null;

        /// <summary>
        /// Ds
        /// </summary>
        public System.Data.DataSet oDsCustomChar = new System.Data.DataSet();
        /// <summary>
        /// Rows to export, set by the caller before OK. btnOk_Click reads Tables[0] directly and
        /// adds an expression column over IDOC_ID, so that table must exist and contain an IDOC_ID
        /// column. If it has REPLACE_FILE_NAME it must also have FILE_PATH.
        /// </summary>
        public System.Data.DataSet oDsUpdateDetails = new System.Data.DataSet();
        /// <summary>
        /// Column list used when "Export columns in view" is chosen. OK prefixes it with "Unique
        /// ID,". If it is left empty the list becomes "Unique ID,", which is not empty, so the
        /// built-in default list in GenerateExcelTemplateDocuments is not used in that case.
        /// </summary>
        public string sColumnsNames = string.Empty;

        #endregion

        #region Controls

        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private System.Windows.Forms.Label lblPlsSelect;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        /// <summary>
        /// Shows oDsSelectedCol.Tables[0]. Its view sorts ascending on the SL_NO column
        /// (gcSerialNumber), so swapping SL_NO values in MoveUpDown changes the on-screen order
        /// without moving rows.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grdSelColumns;
        private DevExpress.XtraGrid.Views.Grid.GridView grvSelectedColumn;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gcSerialNumber;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnBrowse;
        /// <summary>
        /// Read-only box that is filled only by Browse or by the save dialog in OK. When it is
        /// empty, OK asks for a path before exporting.
        /// </summary>
        private System.Windows.Forms.TextBox txtSavePath;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblSaveIn;
        private System.Windows.Forms.PictureBox pbInformation;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private System.Windows.Forms.Button btnDown;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Label lblSelectColumns;
        /// <summary>
        /// Holds both grids and the move buttons. The two radio-button handlers enable it only
        /// while "Choose columns" is selected.
        /// </summary>
        private System.Windows.Forms.GroupBox gbSelectColumns;
        private System.Windows.Forms.Button btnDeSelectMultiple;
        private System.Windows.Forms.Button btnSelectMultiple;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Shows oDsDefaultCol.Tables[0], the fields that are available but not selected.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grdUnselColumns;
        private DevExpress.XtraGrid.Views.Grid.GridView grvUnselectedColumn;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private System.Windows.Forms.RadioButton rbChooseColumns;
        private System.Windows.Forms.RadioButton rbExportViewColumns;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructor

        /// <summary>
        /// This is the default constructor
        /// </summary>
        public frmExportTemplateSelector(ref Tools roTools)
        {
            // Builds the controls first, so the grids and radio buttons exist before any event
            // handler can use them.
            InitializeComponent();
            // Keeps the caller's Tools instance. Every later database call and log entry goes
            // through it.
            oTools = roTools;
        }
        
        #endregion

        #region Form Events
        /// <summary>
        /// Initializes the form
        /// </summary>
        private void frmExportTemplateSelector_Load(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            // Becomes true only when the cache records the "Choose columns" template. Only then
            // are the cached column lists loaded over the database lists.
            bool bIsChecked = false;

            try
            {
                // Runs before the cache is read, so both lists always start from the database.
                // Cached tables, if present, then replace them.
                FillColumns(ref sErr);

                // The same path that frmExportTemplateSelector_FormClosing writes to, so the file
                // exists only after the form has been closed at least once.
                if (System.IO.File.Exists(oTools.LocalUserAppDataPath + @"\Cache\DocumentBulkUpdateTemplate.xml"))
                {
                    System.Data.DataSet oGetTemplateDetails = new DataSet();

                    // Loads the TEMPLATE_TYPE, SELECTED_COLUMNS and DESELECTED_COLUMNS tables
                    // written on close.
                    oGetTemplateDetails.ReadXml(oTools.LocalUserAppDataPath + @"\Cache\DocumentBulkUpdateTemplate.xml");

                    if (oGetTemplateDetails != null)
                    {
                        if (oGetTemplateDetails.Tables.Contains("TEMPLATE_TYPE") && oGetTemplateDetails.Tables["TEMPLATE_TYPE"].Rows.Count > 0)
                        {
                            // Value 2 is what FormClosing writes when "Export columns in view" was
                            // not checked, that is, when "Choose columns" was in use.
                            if (oGetTemplateDetails.Tables["TEMPLATE_TYPE"].Rows[0]["SELECTED_TEMPLATE"].ToString().Trim().Equals("2"))
                            {
                                rbChooseColumns.Checked = true;
                                rbExportViewColumns.Checked = false;

                                gbSelectColumns.Enabled = true;

                                bIsChecked = true;
                            }
                            else if (oGetTemplateDetails.Tables["TEMPLATE_TYPE"].Rows[0]["SELECTED_TEMPLATE"].ToString().Trim().Equals("1"))
                            {
                                rbChooseColumns.Checked = false;
                                rbExportViewColumns.Checked = true;

                                gbSelectColumns.Enabled = false;

                                bIsChecked = false;
                            }
                        }

                        if (bIsChecked)
                        {
                            if (oGetTemplateDetails.Tables.Contains("SELECTED_COLUMNS") && oGetTemplateDetails.Tables["SELECTED_COLUMNS"].Rows.Count > 0)
                            {
                                // A fresh DataSet makes the cached SELECTED_COLUMNS its Tables[0].
                                // MoveRight, MoveLeft, MoveUpDown and GetHeaderString all address
                                // the list through Tables[0].
                                oDsSelectedCol = new DataSet();
                                oDsSelectedCol.Tables.Add(oGetTemplateDetails.Tables["SELECTED_COLUMNS"].Copy());
                                grdSelColumns.DataSource = oDsSelectedCol.Tables["SELECTED_COLUMNS"];
                            }

                            // A cached list with no rows is skipped, which leaves the list filled
                            // by FillColumns in place for that grid.
                            if (oGetTemplateDetails.Tables.Contains("DESELECTED_COLUMNS") && oGetTemplateDetails.Tables["DESELECTED_COLUMNS"].Rows.Count > 0)
                            {
                                oDsDefaultCol = new DataSet();
                                oDsDefaultCol.Tables.Add(oGetTemplateDetails.Tables["DESELECTED_COLUMNS"].Copy());
                                grdUnselColumns.DataSource = oDsDefaultCol.Tables["DESELECTED_COLUMNS"];
                            }
                        }
                    }
                    else
                        rbExportViewColumns.Checked = true;
                }
                else
                {
                    // Without a cache file the form opens on "Export columns in view", with the
                    // column grids disabled.
                    rbExportViewColumns.Checked = true;
                    gbSelectColumns.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "frmExportTemplateSelector_Load", this.Name, "Document");
            }
        }

        /// <summary>
        /// Enables the column selection only when the view columns are not exported
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbExportViewColumns_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Each change of the radio pair raises this handler and the matching one for
                // rbChooseColumns, so gbSelectColumns ends up enabled only when "Choose columns"
                // is checked.
                if (rbExportViewColumns.Checked)
                    gbSelectColumns.Enabled = false;
                else
                    gbSelectColumns.Enabled = true;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "rbExportViewColumns_CheckedChanged", this.Name, "Document");
            }
        }

        /// <summary>
        /// This event is to handle the data from the Un selected grid to selected grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectMultiple_Click(object sender, System.EventArgs e)
        {
            // Copies the chosen rows into the selected list and removes them from the available
            // list.
            MoveRight();
        }

        /// <summary>
        /// This event is to handle the data from the selected grid to un selected grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeSelectMultiple_Click(object sender, System.EventArgs e)
        {
            // Moves the chosen rows back. Rows marked as mandatory stay where they are.
            MoveLeft();
        }

        /// <summary>
        /// Moves the row to upper
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUp_Click(object sender, System.EventArgs e)
        {
            // MoveUpDown compares the text exactly, so the argument must be "UP" or "DOWN".
            MoveUpDown("UP");
        }

        /// <summary>
        /// Moves te row to below
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDown_Click(object sender, System.EventArgs e)
        {
            // Swaps SL_NO with the next row below.
            MoveUpDown("DOWN");
        }

        /// <summary>
        /// This event is to browse for the file 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            try
            {
                SaveFileDialog oSave = new SaveFileDialog();
                oSave.RestoreDirectory = true;
                // Only .xlsx is offered here, while the dialog in OK also offers .xls.
                oSave.Filter = "Excel files (*.xlsx)|*.xlsx";
                // Show save file dialog box
                if (oSave.ShowDialog() == DialogResult.OK)
                {
                    // sFilePath is the target that GenerateExcelTemplateDocuments passes to
                    // ExcelInterface. Setting it here also means OK will not ask for a path again.
                    sFilePath = oSave.FileName.ToString().Trim();
                    // Adds the extension when it is missing. For example, "report" becomes
                    // "report.xlsx", while "report.xlsx" is left unchanged.
                    if (!sFilePath.EndsWith(".xlsx"))
                        sFilePath += ".xlsx";
                    txtSavePath.Text = sFilePath;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// This event is to Clear the path
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Clears both the shown path and the stored one, so the next OK shows the save
                // dialog again.
                txtSavePath.Text = string.Empty;
                sFilePath = string.Empty;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// This event is to  save file to selected path and to proceed to save 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            string sSelectedColumns = string.Empty;
            string sErr = string.Empty;
            // Header of the key column, which is always placed first in the exported column list.
            const string sHeaderPK = "Unique ID";
            try
            {
                // Adds the column only once, so a second OK after a failed export does not try to
                // add a duplicate name. The column is an int expression that mirrors IDOC_ID in
                // every row.
                if (!oDsUpdateDetails.Tables[0].Columns.Contains(sHeaderPK))
                {
                    oDsUpdateDetails.Tables[0].Columns.Add(sHeaderPK, typeof(int), "IDOC_ID");
                }
                // Where FILE_PATH is empty but REPLACE_FILE_NAME has text, the replacement name is
                // copied into FILE_PATH. Rows that already have a path keep it.
                if (oDsUpdateDetails.Tables[0].Columns.Contains("REPLACE_FILE_NAME"))
                {
                    foreach (DataRow dr in oDsUpdateDetails.Tables[0].Rows)
                    {
                        if (dr["FILE_PATH"].ToString() == string.Empty && dr["REPLACE_FILE_NAME"].ToString() != string.Empty)
                        {
                            dr["FILE_PATH"] = (dr["REPLACE_FILE_NAME"].ToString());
                        }
                    }
                }

                // An empty path box means neither Browse nor an earlier OK has chosen a file yet.
                if (txtSavePath.Text.Length == 0)
                {
                    SaveFileDialog oDialog = new SaveFileDialog();
                    oDialog.RestoreDirectory = true;
                    oDialog.Filter = "Excel files (*.xlsx)|*.xlsx|Excel files (*.xls)|*.xls";
                    oDialog.FileName = string.Empty;
                    // Cancelling throws with message M_17005. That skips the export and the Close
                    // call, so the form stays open.
                    if (oDialog.ShowDialog() == DialogResult.Cancel)
                        throw new Exception(MsgManager.GetMessage("M_17005"));

                    sFilePath = oDialog.FileName.ToString().Trim();

                    // Keeps either Excel extension and adds ".xlsx" otherwise. For example, "book"
                    // becomes "book.xlsx", and "book.xls" is unchanged.
                    if (!sFilePath.EndsWith(".xlsx") && !sFilePath.EndsWith(".xls"))
                        sFilePath += ".xlsx";
                    txtSavePath.Text = sFilePath;
                }

                // GetHeaderString returns the selected grid's plain descriptions in SL_NO order.
                // For example, rows "Genealogy" (SL_NO 0) and "Document Number" (SL_NO 1) give
                // "Unique ID,Genealogy,Document Number".
                if (rbChooseColumns.Checked)
                {
                    GetHeaderString(ref sSelectedColumns, ref sErr);
                    sSelectedColumns = sHeaderPK + "," + sSelectedColumns;
                    if (GenerateExcelTemplateDocuments(oDsCustomChar, oDsUpdateDetails, sSelectedColumns, ref sErr) != 1)
                    {
                        // A failed export shows the error and returns before Close, so the user
                        // can change the choice and try again.
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                else if (rbExportViewColumns.Checked)
                {
                    // Uses the list supplied by the caller instead of the grid contents.
                    sSelectedColumns = sColumnsNames;
                    sSelectedColumns = sHeaderPK + "," + sSelectedColumns;

                    if (GenerateExcelTemplateDocuments(oDsCustomChar, oDsUpdateDetails, sSelectedColumns, ref sErr) != 1)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // Close raises FormClosing, which saves the current choice to the cache file.
                Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// To initialize close form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Close runs FormClosing first, so cancelling also writes the cache before the
                // form is disposed.
                Close();
                Dispose();
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Moves the selected columns from the unselected list to the selected list
        /// </summary>
        private void MoveRight()
        {
            // Highest SL_NO currently in the selected list. New rows are numbered after it.
            int iMaxId = 0;
            try
            {
                // When no row is selected, the focused row counts as the selection, so a click
                // alone is enough to move a field.
                if (this.grvUnselectedColumn.SelectedRowsCount == 0)
                {
                    if (this.grvUnselectedColumn.FocusedRowHandle >= 0)
                    {
                        this.grvUnselectedColumn.SelectRow(this.grvUnselectedColumn.FocusedRowHandle);
                    }
                }

                if (this.grvUnselectedColumn.SelectedRowsCount > 0)
                {
                    int[] arrRowHandles = grvUnselectedColumn.GetSelectedRows();
                    // A negative handle is not a data row, so nothing is moved.
                    if (arrRowHandles[0] < 0)
                        return;

                    DataRow oNewRow;
                    object maxId;

                    //To find the max sl no in the selected column table
                    if (oDsSelectedCol.Tables[0].Rows.Count > 0)
                    {
                        // MAX over SL_NO. If the result cannot be parsed, iMaxId stays 0. For
                        // example, with SL_NO 0, 1 and 2 already selected, two moved rows receive
                        // 3 and 4.
                        maxId = oDsSelectedCol.Tables[0].Compute("MAX(SL_NO)", string.Empty);
                        int.TryParse(maxId.ToString().Trim(), out iMaxId);
                    }
                    else
                        iMaxId = 0;


                    for (int i = 0; i <= (arrRowHandles.Length - 1); i++)
                    {
                        //Get that row from default tempplate table
                        DataRow[] dataRows;
                        // Looks up the row in the available table by FIELD_NAME, with the value
                        // passed through oTools.CompileSQL before it goes into the filter. Fields
                        // that are not found are skipped.
                        dataRows = oDsDefaultCol.Tables[0].Select("FIELD_NAME='" 
                            + oTools.CompileSQL(grvUnselectedColumn.GetRowCellValue(arrRowHandles[i], "FIELD_NAME").ToString()) + "'");

                        // A field missing from the available table is not copied, so it is not
                        // added twice.
                        if (dataRows.Length == 0)
                            continue;

                        //Point the recently added row
                        oNewRow = oDsSelectedCol.Tables[0].NewRow();
                        // Copies the fields from the grid cells of the same handle, so the row
                        // shown to the user is the row that gets added.
                        oNewRow["FIELD_NAME"] = grvUnselectedColumn.GetRowCellValue(arrRowHandles[i], "FIELD_NAME");
                        oNewRow["FIELD_DESC"] = grvUnselectedColumn.GetRowCellValue(arrRowHandles[i], "FIELD_DESC");

                        //To add a original copy of the FIELD_DESC
                        oNewRow["ORIGINAL_FIELD_DESC"] = grvUnselectedColumn.GetRowCellValue(arrRowHandles[i], "FIELD_DESC");
                        //Updates the sl no
                        oNewRow["SL_NO"] = iMaxId = iMaxId + 1;

                        // The rule columns are copied only when both the source grid and the
                        // target table have them, because the two lists can come from different
                        // queries or from the cache.
                        if (oDsSelectedCol.Tables[0].Columns.Contains("IS_RULE_CUSTOM") && ((DataView)grvUnselectedColumn.DataSource).ToTable().Columns.Contains("IS_RULE_CUSTOM"))
                            oNewRow["IS_RULE_CUSTOM"] = grvUnselectedColumn.GetRowCellValue(arrRowHandles[i], "IS_RULE_CUSTOM");

                        if (oDsSelectedCol.Tables[0].Columns.Contains("RULE_ID") && ((DataView)grvUnselectedColumn.DataSource).ToTable().Columns.Contains("RULE_ID"))
                            oNewRow["RULE_ID"] = grvUnselectedColumn.GetRowCellValue(arrRowHandles[i], "RULE_ID");
                        if (oDsSelectedCol.Tables[0].Columns.Contains("RULE_SET_ID") && ((DataView)grvUnselectedColumn.DataSource).ToTable().Columns.Contains("RULE_SET_ID"))
                            oNewRow["RULE_SET_ID"] = grvUnselectedColumn.GetRowCellValue(arrRowHandles[i], "RULE_SET_ID");

                        // The row becomes visible at once, because the selected grid is bound to
                        // this table.
                        oDsSelectedCol.Tables[0].Rows.Add(oNewRow);
                    }

                    //Delete from default list
                    for (int i = (arrRowHandles.Length - 1); i >= 0; i--)
                    {
                        //Get that row from default tempplate table
                        DataRow[] dataRows;
                        // Same lookup as in the copy loop. Only rows found there are removed,
                        // matching what was added.
                        dataRows = oDsDefaultCol.Tables[0].Select("FIELD_NAME='" 
                                + oTools.CompileSQL(grvUnselectedColumn.GetRowCellValue(arrRowHandles[i], "FIELD_NAME").ToString()) + "'");

                        if (dataRows.Length == 0)
                            continue;

                        //Deletes the row
                        oDsDefaultCol.Tables[0].Rows.Remove(dataRows[0]);
                    }
                    // Clears the selection so the next click starts from a single focused row.
                    this.grvUnselectedColumn.ClearSelection();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    //Logs error
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " ExportTemplate");
                }
                catch { }
            }
        }

        /// <summary>
        /// Implements the data transfer from Selected Grid to Unselected Grid
        /// </summary>
        private void MoveLeft()
        {
            try
            {
                // Same focused-row fallback as in MoveRight.
                if (this.grvSelectedColumn.SelectedRowsCount == 0)
                {
                    if (this.grvSelectedColumn.FocusedRowHandle >= 0)
                    {
                        this.grvSelectedColumn.SelectRow(this.grvSelectedColumn.FocusedRowHandle);
                    }
                }

                if (this.grvSelectedColumn.SelectedRowsCount > 0)
                {
                    int[] arrRowHandles = grvSelectedColumn.GetSelectedRows();
                    if (arrRowHandles[0] < 0)
                        return;

                    DataRow oNewRow;

                    // Walks the handles backwards because rows are removed from the bound selected
                    // table inside the loop.
                    for (int i = arrRowHandles.Length - 1; i >= 0; i--)
                    {

                        // FillColumns appends " *" to mandatory fields, so any description
                        // containing "*" marks a row that must stay selected.
                        if (grvSelectedColumn.GetRowCellValue(arrRowHandles[i], "FIELD_DESC").ToString().Contains("*"))
                            continue;
                        //Check if already not exist in the Unselect doc table
                        DataRow[] dataRows;
                        // Finds the row in the selected table, which is the one that will be
                        // removed.
                        dataRows = oDsSelectedCol.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(grvSelectedColumn.GetRowCellValue(arrRowHandles[i], "FIELD_NAME").ToString()) + "'");

                        if (dataRows.Length != 0)
                        {
                            // Builds the row for the available list with the description as shown,
                            // marker included.
                            oNewRow = oDsDefaultCol.Tables[0].NewRow();
                            oNewRow["FIELD_NAME"] = grvSelectedColumn.GetRowCellValue(arrRowHandles[i], "FIELD_NAME");
                            oNewRow["FIELD_DESC"] = grvSelectedColumn.GetRowCellValue(arrRowHandles[i], "FIELD_DESC");
                            // SL_NO has no meaning in the available list and is reset to 0.
                            // MoveRight assigns a new number if the field is selected again.
                            oNewRow["SL_NO"] = 0;

                            if (oDsDefaultCol.Tables[0].Columns.Contains("IS_RULE_CUSTOM") && ((DataView)grvSelectedColumn.DataSource).ToTable().Columns.Contains("IS_RULE_CUSTOM"))
                                oNewRow["IS_RULE_CUSTOM"] = grvSelectedColumn.GetRowCellValue(arrRowHandles[i], "IS_RULE_CUSTOM");

                            if (oDsDefaultCol.Tables[0].Columns.Contains("RULE_ID") && ((DataView)grvSelectedColumn.DataSource).ToTable().Columns.Contains("RULE_ID"))
                                oNewRow["RULE_ID"] = grvSelectedColumn.GetRowCellValue(arrRowHandles[i], "RULE_ID");
                            if (oDsDefaultCol.Tables[0].Columns.Contains("RULE_SET_ID") && ((DataView)grvSelectedColumn.DataSource).ToTable().Columns.Contains("RULE_SET_ID"))
                                oNewRow["RULE_SET_ID"] = grvSelectedColumn.GetRowCellValue(arrRowHandles[i], "RULE_SET_ID");

                            oDsDefaultCol.Tables[0].Rows.Add(oNewRow);

                            //Delete from the dataset
                            oDsSelectedCol.Tables[0].Rows.Remove(dataRows[0]);
                        }
                    }

                }

                // Rebinds and refreshes both grids so they reflect the changed tables.
                grdSelColumns.DataSource = oDsSelectedCol.Tables[0];
                grdSelColumns.RefreshDataSource();
                grdUnselColumns.RefreshDataSource();
                this.grvSelectedColumn.ClearSelection();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    //Logs error
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " ExportTemplate");
                }
                catch { }
            }
        }

        /// <summary>
        /// Moves the row upto or down to purpose
        /// </summary>
        /// <param name="sUpDown"> To determine whether the row wants to be moved up or down</param>
        private void MoveUpDown(string sUpDown)
        {
            try
            {
                int iRowDown = 0;
                int iRowUp = 0;


                // Nothing happens without a selection. Unlike the move methods, the focused row is
                // not selected automatically here.
                if (this.grvSelectedColumn.SelectedRowsCount > 0)
                {
                    DataRow oRow2;
                    int iFocusedHandle = this.grvSelectedColumn.FocusedRowHandle;

                    // The first row cannot move up.
                    if (iFocusedHandle == 0 && sUpDown == "UP")
                    {
                        return;
                    }
                    else if (iFocusedHandle > 0 && iFocusedHandle == this.grvSelectedColumn.RowCount)
                    {
                        return;
                    }

                    int[] arrRowHandles = grvSelectedColumn.GetSelectedRows();
                    // Only a single selected row can be moved. A multi-selection returns without
                    // any change.
                    if (arrRowHandles.Length != 1)
                        return;

                    // The focused row provides the SL_NO value that is swapped with its neighbour.
                    DataRow oRow = this.grvSelectedColumn.GetDataRow(iFocusedHandle);

                    if (oRow != null)
                    {
                        // If SL_NO cannot be parsed, iRowUp stays 0.
                        int.TryParse(oRow["SL_NO"].ToString(), out iRowUp);
                    }

                    // Runs once, because exactly one row is selected at this point.
                    for (int j = 0; j < arrRowHandles.Length; j++)
                    {
                        if (sUpDown == "UP")
                        {
                            // Swaps SL_NO with the row above. For example, with the focused row at
                            // SL_NO 2 and the row above at SL_NO 1, they become 1 and 2, and the
                            // grid's SL_NO sort moves the focused row up.
                            iFocusedHandle--;
                            oRow2 = (this.grvSelectedColumn.GetDataRow(iFocusedHandle));
                            if (oRow2 != null)
                            {
                                int.TryParse(oRow2["SL_NO"].ToString(), out iRowDown);
                                oRow2["SL_NO"] = iRowUp;
                                oRow["SL_NO"] = iRowDown;
                            }
                        }
                        else if (sUpDown == "DOWN")
                        {
                            // Same swap with the row below. When no data row exists at the next
                            // handle, oRow2 is null and nothing changes.
                            iFocusedHandle++;
                            oRow2 = (this.grvSelectedColumn.GetDataRow(iFocusedHandle));
                            if (oRow2 != null)
                            {
                                int.TryParse(oRow2["SL_NO"].ToString(), out iRowDown);
                                oRow2["SL_NO"] = iRowUp;
                                oRow["SL_NO"] = iRowDown;
                            }
                        }
                    }

                    // Rebinds the selected grid so it re-sorts on the new SL_NO values.
                    grdSelColumns.DataSource = oDsSelectedCol.Tables[0];
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    //Logs error
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " ExportTemplate");
                }
                catch { }
            }
        }

        /// <summary>
        /// Generates the Excel template for the bulk update of documents
        /// </summary>
        /// <param name="oDsCustom">Custom characteristics of the documents</param>
        /// <param name="oDsUpdate">Document details to be exported</param>
        /// <param name="sColumns">Columns to be exported</param>
        /// <param name="rsErr">Error, if any</param>
        /// <returns>1 on Success else -1</returns>
        private int GenerateExcelTemplateDocuments(System.Data.DataSet oDsCustom, System.Data.DataSet oDsUpdate, string sColumns, ref string rsErr)
        {
            // Returns 1 or -1 and passes error text back through rsErr. The steps run in this
            // order: load master lists; copy the update rows; rename columns from the static map,
            // then the database map, then the custom characteristics; sort by genealogy; write the
            // workbook; open it according to the user's setting.
            int iResult = -1;
            string sErr = string.Empty;
            string sHeaderString = string.Empty;
            string sSelectedColumns = string.Empty;
            StringBuilder stabPercent = new StringBuilder();
            DocumentTools oDocumentTools = null;
            DataSet oDsMasters = null;
            // Created before the try block and released in finally, after every exit path.
            ExcelInterface oExcelInterface = new ExcelInterface(ref oTools);

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                #region Getting master tables to update with Ids
                // Loads the lookup tables that ExcelInterface receives. A failure throws and
                // reaches the catch, which returns -1.
                iResult = GetMasterDetails(ref oDsMasters, ref sErr);
                if (iResult != 1)
                    throw new Exception(sErr);
                #endregion
              
                //get common columns string
                if (sColumns.Trim().Length < 1)
                    sSelectedColumns = "Genealogy,Document Number,Document Description,Internal Revision Number,Sheet Number,Sheet Size,Number of sheets,File Name,End Of Life,Project Number,"+
                            "Client Document Number,Vendor Document Number,Letter Date,Reply Required,Expected Reply Date,To Be Replied By,Receipt Date,Expected Receive Back Date,Reply to be received By,Reply Expected From,Issue Date,IDOC_ID,File Path";
                else
                    sSelectedColumns = sColumns;

                // Both the header string and the column list are passed to ExcelInterface
                // unchanged.
                sHeaderString = sSelectedColumns;

                System.Data.DataSet oDsTemp = new DataSet();
                System.Data.DataSet oDsInterface = new DataSet();                

                //Order of below sequence not to be changed
                #region Getting Header From System specified static list
                iResult = FillExcelDefaultFields(ref oDsInterface, "DOC", ref sErr);
                if (iResult != 1)
                    throw new Exception(sErr);

                //Changing the Column Names to make Interface name.                
                oDsTemp = oDsUpdate.Copy();
                if (oDsInterface != null && oDsInterface.Tables.Count > 0 && oDsInterface.Tables[0].Rows.Count > 0)
                {
                    // Renames each ORGINAL column that exists to its FIELD name. The rename is
                    // skipped when the current name already contains the display name, or when a
                    // column with that display name already exists, which would otherwise raise a
                    // duplicate-name error. For example, DOCUMENT_NO becomes "Document Number".
                    for (int col = 0; col < oDsInterface.Tables[0].Rows.Count; col++)
                    {
                        if(oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Columns.Count > 0)
                        {                            
                            if(oDsTemp.Tables[0].Columns.Contains(oDsInterface.Tables[0].Rows[col]["ORGINAL"].ToString()))
                            {
                                if (!oDsTemp.Tables[0].Columns[oDsInterface.Tables[0].Rows[col]["ORGINAL"].ToString()].ColumnName.Contains(oDsInterface.Tables[0].Rows[col]["FIELD"].ToString()))
                                {
                                    if (!oDsTemp.Tables[0].Columns.Contains(oDsInterface.Tables[0].Rows[col]["FIELD"].ToString()))
                                        oDsTemp.Tables[0].Columns[oDsInterface.Tables[0].Rows[col]["ORGINAL"].ToString()].ColumnName = oDsInterface.Tables[0].Rows[col]["FIELD"].ToString();
                                }
                            }
                        }
                    }
                    oDsTemp.AcceptChanges();
                }                
                #endregion

                #region  Getting Header From ORG types of documents
                // Reads display names and field names from DOC_PROPERTIES_DISPLAY in the same
                // FIELD/LINK/ORGINAL shape, so the same rename loop can be applied to them.
                string[] arrSQLS = { "*,SELECT DISTINCT FIELD_DESC AS FIELD,1 AS LINK, FIELD_NAME AS ORGINAL FROM DOC_PROPERTIES_DISPLAY ORDER BY FIELD " };
                iResult = oTools.GetData(oTools.Native, arrSQLS, ref oDsInterface, ref sErr);
                // When this query fails, only the static names from the previous step are applied.
                // The export continues.
                if (iResult == 1)
                {
                    if (oDsInterface != null && oDsInterface.Tables.Count > 0 && oDsInterface.Tables[0].Rows.Count > 0)
                    {
                        for (int col = 0; col < oDsInterface.Tables[0].Rows.Count; col++)
                        {
                            if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Columns.Count > 0)
                            {
                                if (oDsTemp.Tables[0].Columns.Contains(oDsInterface.Tables[0].Rows[col]["ORGINAL"].ToString()))
                                {
                                    // DOC_ORIGIN keeps its name while DOC_ORIGIN_NAME exists and
                                    // no "Origin Name" column does, because the expression column
                                    // added below refers to both raw names.
                                    if (oDsInterface.Tables[0].Rows[col]["ORGINAL"].ToString() == "DOC_ORIGIN" &&
                                        (!oDsTemp.Tables[0].Columns.Contains("Origin Name") && oDsTemp.Tables[0].Columns.Contains("DOC_ORIGIN") && oDsTemp.Tables[0].Columns.Contains("DOC_ORIGIN_NAME")))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        if (!oDsTemp.Tables[0].Columns[oDsInterface.Tables[0].Rows[col]["ORGINAL"].ToString()].ColumnName.Contains(oDsInterface.Tables[0].Rows[col]["FIELD"].ToString()))
                                        {
                                            if (!oDsTemp.Tables[0].Columns.Contains(oDsInterface.Tables[0].Rows[col]["FIELD"].ToString()))
                                                oDsTemp.Tables[0].Columns[oDsInterface.Tables[0].Rows[col]["ORGINAL"].ToString()].ColumnName = oDsInterface.Tables[0].Rows[col]["FIELD"].ToString();
                                        }
                                    }
                                }
                            }
                        }
                        oDsTemp.AcceptChanges();
                    }
                }
                #endregion

                #region  Removing custom char Ids /Renaming them to the name specified
                if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                {
                    // Loops over a copy of the table, so removing columns from oDsTemp does not
                    // shift the loop index.
                    DataSet oDs = oDsTemp.Copy();
                    for (int col = 0; col < oDs.Tables[0].Columns.Count; col++)
                    {
                        // Runs only when the caller supplied characteristic rows. Otherwise every
                        // column, including any containing "CHAR", is kept under its current name.
                        if (oDsCustom != null && oDsCustom.Tables.Count > 0 && oDsCustom.Tables[0].Rows.Count > 0)
                        {
                            // A column whose name contains "CHAR" is treated as a custom
                            // characteristic and looked up by FIELD_NAME in the caller's
                            // characteristic table.
                            if (oDs.Tables[0].Columns[col].ColumnName.Contains("CHAR"))
                            {
                                DataRow[] dRows = oDsCustom.Tables[0].Select("FIELD_NAME='" + oDs.Tables[0].Columns[col].ColumnName + "'");
                                if (dRows.Length == 0)
                                {
                                    // A characteristic with no matching definition is dropped from
                                    // the export.
                                    oDsTemp.Tables[0].Columns.Remove(oDs.Tables[0].Columns[col].ColumnName);
                                    continue;
                                }
                                else
                                {
                                    try
                                    {
                                        // Renames the column to the characteristic's CHAR_NAME.
                                        oDsTemp.Tables[0].Columns[oDs.Tables[0].Columns[col].ColumnName].ColumnName = dRows[0]["CHAR_NAME"].ToString();
                                    }
                                    catch
                                    {
                                        string sCharNAme = dRows[0]["CHAR_NAME"].ToString();
                                        // When the rename fails, the user is warned with messages
                                        // M_17279 and M_17280 around the characteristic name. The
                                        // method then returns 1 without writing a file, so
                                        // btnOk_Click treats it as success and closes the form.
                                        rsErr = MsgManager.GetMessage("M_17279") + " '" + sCharNAme + "'" + MsgManager.GetMessage("M_17280");
                                        MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        return 1;
                                    }                                    
                                }
                            }
                        }
                    }
                    oDsTemp.AcceptChanges();
                }
                #endregion

                oDsTemp.AcceptChanges();

                //Sort the rows according to the genealogy
                DataTable oTabSortedGenealogy = oDsTemp.Tables[0].DefaultView.ToTable();
                oTabSortedGenealogy.DefaultView.Sort = "Genealogy";
                DataTable oTabSortedGenealogyDS = oTabSortedGenealogy.DefaultView.ToTable();
                // The sorted rows go into a new table named "Documents". The first table is
                // emptied but keeps its columns, so oDsTemp then holds that empty table plus the
                // sorted "Documents" table.
                DataTable oDatsetsortedRslts = new DataTable("Documents");
                oDatsetsortedRslts.Merge(oTabSortedGenealogyDS);
                oDatsetsortedRslts.AcceptChanges();
                oDsTemp.Tables[0].Rows.Clear();
                oDsTemp.Tables.Add(oDatsetsortedRslts);

                if (oDsTemp != null && oDsTemp.Tables.Contains("Documents"))
                {
                    // Adds "Origin Name" as an expression over the two raw origin columns kept
                    // earlier. For example, DOC_ORIGIN "X1" with DOC_ORIGIN_NAME "North" gives
                    // "X1(North)".
                    if (!oDsTemp.Tables["Documents"].Columns.Contains("Origin Name") && oDsTemp.Tables["Documents"].Columns.Contains("DOC_ORIGIN") && oDsTemp.Tables["Documents"].Columns.Contains("DOC_ORIGIN_NAME"))
                    {
                        oDsTemp.Tables["Documents"].Columns.Add(new DataColumn("Origin Name", typeof(string), "DOC_ORIGIN+'('+DOC_ORIGIN_NAME+')'"));
                    }
                }
                oDsTemp.AcceptChanges();
                // Restores the normal cursor before the Excel step. The finally block restores it
                // again on every exit.
                Cursor.Current = Cursors.Default;

                #region Getting search domain
                // Local set that hides the public field of the same name. It is filled by
                // DocumentTools.GetCustomPropertyDocument and passed to ExcelInterface.
                DataSet oDsCustomChar = new DataSet();
                oDocumentTools = new DocumentTools(ref oTools);
                iResult = oDocumentTools.GetCustomPropertyDocument(ref oDsCustomChar, ref sErr);
                #endregion

                // sFilePath is passed both as the target and by reference, so the call can change
                // it. The path opened afterwards is the value after the call.
                iResult = oExcelInterface.GenerateExcelTemplateFroBulkDocumentUsingSSG(sFilePath, oDsMasters, oDsTemp, oDsCustomChar, sHeaderString, sSelectedColumns, 0, ref sFilePath, ref sErr);
                if (iResult != 1)
                    throw new Exception(sErr);

                if (iResult == 1)
                {
                    // Runs only after a successful write, and opens the file or folder according
                    // to the stored export option.
                    OpenFile_FolderOptions(sFilePath);
                }
                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    // The log entry uses a fixed source label instead of this form's name.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "Document Tool class", " Document");
                }
                catch
                {
                }
                // The message is returned to btnOk_Click, which shows it in an error box.
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                oExcelInterface = null;
                oDocumentTools = null;
            }
        }


        #region Open file or folder options
        /// <summary>
        /// Decides what happens to the written workbook from a cached option read through
        /// Nucleus_GateWay.cUtilities. Option 0 shows the copy-complete dialog, 1 opens the file, 2
        /// opens the containing folder, and 3 does nothing.
        /// </summary>
        private void OpenFile_FolderOptions(string sTargetPath)
        {
            DataSet oDsCacheInfo = new DataSet();
            string[] sQry = new string[1];
            int iTransferFileOption = 0;
            int iIpAddress = 0;
            string[] sSQL = new string[1];
            string sErr = string.Empty;
            Utilities.frmCopyComplete oFrmCopyComplete;

            int iFillCacheManager = -1;

            int iComputerNameCacheType = -1;
            string sComputerNameCacheValue = string.Empty;
            Shared.NucleusEnumerators.ReturnCode_Nucleus eReturnCode_Nucleus = Shared.NucleusEnumerators.ReturnCode_Nucleus.Process_Incomplete;
            try
            {
                Nucleus_GateWay.cUtilities oBlOpenFileFolder = new Nucleus_GateWay.cUtilities(ref oTools);

                iComputerNameCacheType = (int)Shared.NucleusEnumerators.Utilities.UIS_CacheType.WBS;
                iFillCacheManager = 0;

                // Reads the WBS cache entry. Only the returned rows are used to choose the option.
                eReturnCode_Nucleus = oBlOpenFileFolder.GetCacheDetails(ref oDsCacheInfo, iComputerNameCacheType, iFillCacheManager, sComputerNameCacheValue, ref sErr);

                // With no cache rows the option stays 0, so the copy-complete dialog is shown.
                if (oDsCacheInfo != null && oDsCacheInfo.Tables.Count > 0 && oDsCacheInfo.Tables[0].Rows.Count > 0)
                {
                    string sTransferValue = string.Empty;
                    sTransferValue = oDsCacheInfo.Tables[0].Rows[0]["CACHE_VALUE"].ToString();

                    // CACHE_VALUE is compared with the WBS_ExportCopyOption member names for
                    // values 1, 2 and 3. Text matching none of them falls back to 0.
                    if (sTransferValue.Equals(Enum.GetName(typeof(Shared.NucleusEnumerators.Utilities.WBS_ExportCopyOption), 1)))
                    {
                        iTransferFileOption = 1;
                    }
                    else if (sTransferValue.Equals(Enum.GetName(typeof(Shared.NucleusEnumerators.Utilities.WBS_ExportCopyOption), 2)))
                    {
                        iTransferFileOption = 2;
                    }
                    else if (sTransferValue.Equals(Enum.GetName(typeof(Shared.NucleusEnumerators.Utilities.WBS_ExportCopyOption), 3)))
                    {
                        iTransferFileOption = 3;
                    }
                    else
                    {
                        iTransferFileOption = 0;
                    }


                }

                Utilities.DocumentTools oBlCopyComplete = new Utilities.DocumentTools(ref oTools);

                switch (iTransferFileOption)
                {
                    #region Promp Window
                    case 0:

                        // Passes iIpAddress, which is 0, and flags the dialog as opened for
                        // template generation.
                        oFrmCopyComplete = new Utilities.frmCopyComplete(ref oTools, iIpAddress, sTargetPath);
                        oFrmCopyComplete.bCalledForGenerateTemplate = true;
                        oFrmCopyComplete.ShowDialog();
                        break;

                    #endregion

                    #region Opens the file
                    case 1:
                        // Any error text from opening the file goes into sErr.
                        oBlCopyComplete.OpenFile(sTargetPath, ref sErr);
                        break;

                    #endregion

                    #region Opens the container
                    case 2:
                        oBlCopyComplete.OpenFolder(sTargetPath);
                        break;

                    #endregion

                    #region Do nothing
                    case 3:
                        break;

                    #endregion

                    #region Prompt window
                    default:
                        oFrmCopyComplete = new Utilities.frmCopyComplete(ref oTools, iIpAddress, sTargetPath);
                        oFrmCopyComplete.ShowDialog();
                        break;

                    #endregion
                }
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "OpenFile_FolderOptions", this.Name, "Document");
            }
        }
        #endregion


        /// <summary>
        /// Gets Org and Document details of geneaology
        /// </summary>
        /// <param name="oDsMasters">To be populated with master details</param>
        /// <param name="rsErr">Error, if any</param>
        /// <returns>1 on Success else -1</returns>
        private int GetMasterDetails(ref System.Data.DataSet oDsMasters, ref string rsErr)
        {
            // Runs ten lookup queries and names the resulting tables. It returns 1 on success or
            // -1 with rsErr set.
            int iResult = -1;

            // The position of each query fixes the index of its result table, and the renames
            // below rely on that order. Adding or moving a query means changing the array size and
            // the table names together.
            string[] arrSQLS = new string[10] { "*, SELECT G.GENEALOGY_STRING FROM GENEALOGY G INNER JOIN DP_LEVEL_DOC D ON G.GENO_KEY=D.GENO_KEY  WHERE  G.GENO_KEY NOT IN (SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=0) ORDER BY G.GENEALOGY_STRING ASC", // document genealogy with document ID
                                                    "*, SELECT LOGIN_NAME FROM USER_MSTR ORDER BY LOGIN_NAME DESC",     // populates Pick up person ,dispatch by
                                                    "*, SELECT SHT_DESC FROM DOC_SIZE_MSTR ORDER BY SHT_DESC DESC",
            //                                        ----------- work flow 
                                                    "*, SELECT ORDER_NO FROM ORDER_MASTER ORDER BY ORDER_NO ASC",       // populates work flow
                                                    "*, SELECT WF_TEAM_NAME FROM WF_TEAM_MST ORDER BY WF_TEAM_NAME DESC",     // populates work flow
            //                                        ------------- custom 
                                                   "*, SELECT  DISTINCT   CUSTOM_CHAR_MSTR.CHAR_ID, CUSTOM_CHAR_MSTR.CHAR_NAME, COT.FIELD_NAME, CUSTOM_CHAR_MSTR.TABLE_ID " +
                                                                " FROM CUSTOM_CHAR_MSTR " +
                                                                "INNER JOIN  CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CUSTOM_CHAR_MSTR.CHAR_ID = COT.CHAR_ID AND OBJECT_TYPE = 0 " +
                                                                "INNER JOIN  CUSTOM_CLASS_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID " +
                                                                "INNER JOIN  CUSTOM_OBJ_TYPE_CLASS_LINK ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID " +
                                                                "WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID IN(  " +
                                                                "SELECT DISTINCT G.GeNO_KEY FROM GENEALOGY G  " +
                                                                "INNER JOIN DP_LEVEL_DOC D ON G.GENO_KEY=D.GENO_KEY  " +
                                                                "WHERE G.GENO_KEY NOT IN  (SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=0)) AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=0",
                                                    "*, SELECT CUSTOMER_CODE + '(' + NAME + ')' AS CODE, (select ID from DOC_ORG_MSTR where CODE = 'C') AS ORIGIN_TYPE_ID " +
                                                        " FROM CUSTOMER_MSTR " +
                                                        " UNION\r\n                               SELECT VENDOR_CODE + '(' + VENDOR_NAME+ ')' AS ORGIN_CODE_NAME, (select ID from DOC_ORG_MSTR where CODE = 'V') AS ORIGIN_TYPE_ID FROM VENDOR_HDR_MST UNION\r\n                               SELECT OTHER_UNIT_CODE + '(' + OTHER_UNIT_NAME + ')' AS CODE, (select ID from DOC_ORG_MSTR where CODE = 'O') AS ORIGIN_TYPE_ID FROM OTHUNIT_HDR_MSTR UNION\r\n                               SELECT DISPLN_CODE + '(' + DISPLN_NAME + ')' AS CODE, (select ID from DOC_ORG_MSTR where CODE = 'I') AS ORIGIN_TYPE_ID FROM DISCIPLINE_MSTR ORDER BY CODE ASC",     // populates origin,Sent to, from
                                                    "*, SELECT AREA_CODE,ORD_AREA_ID FROM ORDER_AREA ORDER BY AREA_CODE ASC",   //populates Process Area
                                                    "*, SELECT APR_REQ_DESC FROM DOC_APR_REQ_CODES_MSTR ORDER BY APR_REQ_CODE ASC",  
                                                    "*,SELECT DESCR FROM DOC_ORG_MSTR"
                };

            try
            {
                oDsMasters = new System.Data.DataSet();
                // A failure throws with the data layer's error text, which the catch below returns
                // through rsErr.
                iResult = oTools.GetData(oTools.Native, arrSQLS, ref oDsMasters, ref rsErr);
                if (iResult != 1)
                    throw new Exception(rsErr);

                // Renames the tables by index. These names are how the tables are identified once
                // oDsMasters is passed to ExcelInterface.
                oDsMasters.Tables[0].TableName = "IP";          // document genealogy
                oDsMasters.Tables[1].TableName = "IO";          // pick up person       
                oDsMasters.Tables[2].TableName = "IN";
                oDsMasters.Tables[3].TableName = "IM";          // workflow
                oDsMasters.Tables[4].TableName = "IL";
                oDsMasters.Tables[5].TableName = "CH";          // custom char
                oDsMasters.Tables[6].TableName = "IJ";          // origin 
                oDsMasters.Tables[7].TableName = "IK";          // Process Area
                oDsMasters.Tables[8].TableName = "IH";
                oDsMasters.Tables[9].TableName = "DOCORGMSTR";          //To get the TYPES
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", "Document Tool class", " Document");
                }
                catch
                {
                }

                return -1;
            }
        }
        /// <summary>
        ///To fill the data set with the column interface names
        /// </summary>
        /// <param name="oDs">Dataset</param>
        /// <param name="sType">Org type or Doc type</param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        private int FillExcelDefaultFields(ref System.Data.DataSet oDs, string sType, ref string rsErr)
        {
            // Builds one FIELD/LINK/ORGINAL table. It is added to oDs only for "DOC" or "TSK"; any
            // other type returns 1 with oDs unchanged.
            DataTable dtNew = new DataTable();
            DataColumn dtField = new DataColumn("FIELD", typeof(string));
            DataColumn dtLink = new DataColumn("LINK", typeof(int));
            DataColumn dtOriginal = new DataColumn("ORGINAL", typeof(string));

            try
            {
                DataRow dr;
                // Display-name to column-name pairs for document exports, used by the rename loop
                // in GenerateExcelTemplateDocuments.
                if (sType == "DOC")
                {
                    string[,] sArr = new string[,] { {"Genealogy", "DOCUMENT_GENEALOGY"},
                    {"Document Number", "DOCUMENT_NO"},
                    {"Document Description", "DOCUMENT_DESC"},
                    {"Internal Revision Number", "REV_NO"},
                    {"Sheet Number", "SHEET_NO"},
                    {"Sheet Size", "SHEET_SIZE"},
                    {"Number of sheets", "NO_OF_SHEETS"},
                    {"File Name", "FILE_NAME"},
                    {"File Path", "FILE_PATH"},
                    {"Project Number","PROJECT_NO"},
                    {"Client Document Number","CLIENT_DOC_NO"},
                    {"Vendor Document Number","VENDOR_DOC_NO"},
                    {"Workflow Team","WF_TEAM_NAME"},
                    {"Add as Released","ADD_AS_RELEASED"},
                    {"Correspondence Type","CORRESPONDENCE_TYPE"},
                    {"Reply Required","REPLY_REQUIRED"},
                    {"Expected Receive Back Date","EXPECTED_REV_DATE"},
                    {"Reply to be received By","TOBEREPLY_BY"},
                    {"Reply Expected From","REPLY_EXPECTED_FROM"},
                    {"Letter Date","LETTER_DATE"},
                    {"Issue Date","CORR_ISSUE_DATE"},                    
                    {"Receipt Date","CORR_RECEIPT_DATE"},
                    {"Expected Reply Date","EXPECTED_REPLY_DATE"},
                    {"To Be Replied By","TO_BE_REPLIED_BY"},
                    {"Correspondence Reference Number","CORRESPONDENCE_REF_NO"},
                    {"Revision Number","REV_NO_VALUE"},
                    } ;

                    try
                    {
                        dtNew.Columns.Add(dtField);
                        dtNew.Columns.Add(dtLink);
                        dtNew.Columns.Add(dtOriginal);

                        // Length divided by Rank gives the number of pairs only because every row
                        // has exactly two entries. For example, 26 pairs give 52 / 2 = 26 rows.
                        for (int row = 0; row < sArr.Length / (sArr.Rank > 0 ? sArr.Rank : 1); row++)
                        {
                            dr = dtNew.NewRow();

                            dr["FIELD"] = sArr[row, 0].ToString();
                            dr["ORGINAL"] = sArr[row, 1].ToString();
                            // LINK is always 1, matching the "1 AS LINK" column of the
                            // DOC_PROPERTIES_DISPLAY query, so both maps share one shape.
                            dr["LINK"] = 1;
                            dtNew.Rows.Add(dr);
                        }
                        dtNew.AcceptChanges();
                        // The table is added to the caller's DataSet, so oDs must be non-null on
                        // entry.
                        oDs.Tables.Add(dtNew);
                        oDs.AcceptChanges();
                    }
                    catch
                    {
                    }
                }

                // Task-export map built the same way as the DOC map.
                if (sType == "TSK")
                {
                    string[,] sArr = new string[,] { {"Task Id", "TASK_ID"},
                    {"Task Revision Number", "TASK_REVNO"},
                    {"Task Name", "TASK_NAME"},
                    {"Document Number", "DOCUMENT_NO"},
                    {"Document Internal Revision Number", "REV_NO"},
                    {"Document Genealogy", "DOCUMENT_GENEALOGY"},
                    {"Document Description", "DOCUMENT_DESC"},
                    {"Client Document Number","CLIENT_DOC_NO"},
                    {"Project No","PROJECT_NO"},
                    {"Client Document Number","CLIENT_DOC_NO"},
                    {"Vendor Document Number","VENDOR_DOC_NO"},
                    {"Sheet Number", "SHEET_NO"},
                    {"Number of Sheets", "NO_OF_SHEETS"},
                    {"File Path", "FILE_PATH"},
                    {"Send Required", "ROUTE_REQUIERED"},
                    {"Stages", "NEXT_STAGE_NAME"},
                    {"Message for next stage", "MESSAGE"},
                    } ;

                    try
                    {
                        dr = null;

                        dtNew.Columns.Add(dtField);
                        dtNew.Columns.Add(dtLink);
                        dtNew.Columns.Add(dtOriginal);
                        // The same Length / Rank row count as above, valid because every row has
                        // two entries.
                        for (int row = 0; row < sArr.Length / (sArr.Rank > 0 ? sArr.Rank : 1); row++)
                        {
                            dr = dtNew.NewRow();

                            dr["FIELD"] = sArr[row, 0].ToString();
                            dr["ORGINAL"] = sArr[row, 1].ToString();
                            dr["LINK"] = 1;
                            dtNew.Rows.Add(dr);
                        }
                        dtNew.AcceptChanges();
                        oDs.Tables.Add(dtNew);
                        oDs.AcceptChanges();
                    }
                    catch
                    {
                    }
                }

                // Returns 1 even when building the table fails inside the inner try.
                return 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FillExcelDefaultFields", "Document Tool class", "Document");
                }
                catch { }
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// To get the attached char to a document
        /// </summary>
        /// <param name="oDsCustomChar"></param>
        /// <returns></returns>
        private int GetCustomPropertyDocument(ref System.Data.DataSet oDsCustomChar, ref string rsErr)
        {
            // Runs four queries. They return characteristic definitions for object type 0 joined
            // on the link FIELD_NAME; the same list taking FIELD_NAME from CUSTOM_CHAR_MSTR;
            // characteristic IDs, names, fields and TABLE_ID for genealogy keys with DP_LEVEL_DOC
            // rows that are not parents in GENEALOGY; and LOV values for those characteristics.
            int iResult = -1;
            string[] arrSQLSelect = new string[4]; 
            try
            {
                // Replaces whatever set the caller passed in, so callers always receive a new
                // DataSet.
                oDsCustomChar = new System.Data.DataSet();

                arrSQLSelect[0] ="*,SELECT DISTINCT CHAR_NAME ,CM.CHAR_ID, CM.DATA_TYPE,CM.FIELD_SIZE, CM.DECIMAL_SIZE, CM.IS_MANDATORY, CM.LOV_TYPE, CM.DEFAULT_VALUE,COT.FIELD_NAME " +
                                   " FROM CUSTOM_OBJ_TYPE_CLASS_LINK CL LEFT JOIN CUSTOM_CLASS_CHAR_MSTR CLC " +
                                   " ON CL.CLASS_ID=CLC.CLASS_ID LEFT JOIN CUSTOM_CHAR_MSTR CM ON CLC.CHAR_ID=CM.CHAR_ID " +
                                   "LEFT JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0 WHERE CL.OBJ_TYPE=0 AND COT.FIELD_NAME IS NOT NULL " +
                                   " ORDER BY CHAR_NAME";

                arrSQLSelect[1] ="*,SELECT DISTINCT COT.CHAR_NAME ,CM.CHAR_ID, CM.DATA_TYPE,CM.FIELD_SIZE, CM.DECIMAL_SIZE, CM.IS_MANDATORY, CM.LOV_TYPE, CM.DEFAULT_VALUE,CM.FIELD_NAME " +
                                    " FROM CUSTOM_OBJ_TYPE_CLASS_LINK CL LEFT JOIN CUSTOM_CLASS_CHAR_MSTR CLC " +
                                    " ON CL.CLASS_ID=CLC.CLASS_ID LEFT JOIN CUSTOM_CHAR_MSTR CM ON CLC.CHAR_ID=CM.CHAR_ID " +
                                    "LEFT JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0 WHERE CL.OBJ_TYPE=0 AND COT.FIELD_NAME IS NOT NULL " +
                                    " ORDER BY CHAR_NAME";

                arrSQLSelect[2] = "*,SELECT  DISTINCT   CUSTOM_CHAR_MSTR.CHAR_ID, CUSTOM_CHAR_MSTR.CHAR_NAME, COT.FIELD_NAME, CUSTOM_CHAR_MSTR.TABLE_ID,0 AS LOV,CUSTOM_CHAR_MSTR.LOV_TYPE " +
                                    " FROM CUSTOM_CHAR_MSTR " +
                                    "INNER JOIN  CUSTOM_CLASS_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID " +
                                    "INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CUSTOM_CHAR_MSTR.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0 " +
                                    "INNER JOIN   CUSTOM_OBJ_TYPE_CLASS_LINK ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID   " +
                                    "WHERE CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID IN(  " +
                                    "SELECT DISTINCT G.GeNO_KEY FROM GENEALOGY G   " +
                                    "INNER JOIN DP_LEVEL_DOC D ON G.GENO_KEY=D.GENO_KEY  " +
                                    "WHERE G.GENO_KEY NOT IN  (SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=0)) AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE=0 ";
                
                arrSQLSelect[3] ="*,SELECT distinct CHAR_ID,LOV_VALUE FROM CUSTOM_LOV_MSTR WHERE CHAR_ID IN "+
                                "   (SELECT DISTINCT CM.CHAR_ID FROM CUSTOM_OBJ_TYPE_CLASS_LINK CL "+
                                "  LEFT JOIN  CUSTOM_CLASS_CHAR_MSTR CLC ON CL.CLASS_ID=CLC.CLASS_ID "+
                                "  LEFT JOIN CUSTOM_CHAR_MSTR CM ON CLC.CHAR_ID=CM.CHAR_ID WHERE (CL.OBJ_TYPE=0  ) AND   CL.OBJ_TYPE_ID IN("+
                                "  SELECT DISTINCT G.GeNO_KEY FROM GENEALOGY G "+
                                "  INNER JOIN DP_LEVEL_DOC D ON G.GENO_KEY=D.GENO_KEY  "+
                                "WHERE G.GENO_KEY NOT IN  (SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE OBJECT=0))  "+
                                "and CM.FIELD_NAME IS NOT NULL  )";

                // The four result tables keep the order of arrSQLSelect.
                iResult = oTools.GetData(oTools.Native, arrSQLSelect,ref oDsCustomChar, ref rsErr);
                if (iResult != 1)
                    throw new Exception(rsErr);

                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
        
        /// <summary>
        /// To fill the grid with  columns
        /// </summary>
        /// <param name="sErr">Error info if any</param>
        /// <returns>1 on sucess else -1</returns>
        private int FillColumns(ref string sErr)
        {
            // Result code: 1 when the method runs to the end, -1 when an exception is caught.
            int i = 0;

            try
            {
                StringBuilder sbSQL = new StringBuilder();
                string[] arrSQLSelect = new string[2];

                // Appends the common selection field list.
                sbSQL.Append("*,SELECT -1 AS CHAR_ID, ");
                sbSQL.Append(" FIELD_NAME, ");
                sbSQL.Append(" FIELD_DESC, ");
                sbSQL.Append(" SL_NO,  ");
                sbSQL.Append(" 0  AS IS_RULE_CUSTOM  ");
                sbSQL.Append(" FROM   EXPORT_TEMPLATE_DEFAULT_COLUMN  ");
                sbSQL.Append(" WHERE  OBJECT_TYPE =  N'" + ((int)Shared.NucleusEnumerators.CorrespondanceManagement.OrgType).ToString() + "'  ");
                sbSQL.Append(" AND FIELD_NAME NOT IN (SELECT FIELD_NAME  ");
                sbSQL.Append(" FROM   EXPORT_TEMPLATE_MAPPING_FIELDS  ");
                sbSQL.Append(" WHERE  TEMPLATE_ID = '-1'  ");
                sbSQL.Append(" UNION  ");
                sbSQL.Append(" SELECT FIELD_NAME  ");
                sbSQL.Append(" FROM   EXPORT_TEMPLATE_DEFAULT_COLUMN  ");
                sbSQL.Append(" WHERE  OBJECT_TYPE =  N'" + ((int)Shared.NucleusEnumerators.CorrespondanceManagement.OrgType).ToString() + "'  ");
                sbSQL.Append(" AND IS_MANDATORY = 1)  ");
                sbSQL.Append(" UNION  ");
                sbSQL.Append(" SELECT DISTINCT CUSTOM_CHAR_MSTR.CHAR_ID,  ");
                sbSQL.Append(" COT.FIELD_NAME,  ");
                sbSQL.Append(" CUSTOM_CHAR_MSTR.CHAR_NAME AS FIELD_DESC,  ");
                sbSQL.Append(" 0 AS SL_NO,  ");
                sbSQL.Append(" 1 AS IS_RULE_CUSTOM  ");
                sbSQL.Append(" FROM   CUSTOM_CHAR_MSTR  ");
                sbSQL.Append(" INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CUSTOM_CHAR_MSTR.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 0 ");
                sbSQL.Append(" INNER JOIN CUSTOM_CLASS_CHAR_MSTR  ");
                sbSQL.Append(" ON CUSTOM_CHAR_MSTR.CHAR_ID = CUSTOM_CLASS_CHAR_MSTR.CHAR_ID  ");
                sbSQL.Append(" INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK  ");
                sbSQL.Append(" ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID =  ");
                sbSQL.Append(" CUSTOM_OBJ_TYPE_CLASS_LINK.CLASS_ID  ");
                sbSQL.Append(" WHERE  CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE_ID IN(SELECT DISTINCT G.GENO_KEY  ");
                sbSQL.Append(" FROM   GENEALOGY G  ");
                sbSQL.Append(" INNER JOIN DP_LEVEL_DOC D ");
                sbSQL.Append(" ON  ");
                sbSQL.Append(" G.GENO_KEY = D.GENO_KEY  ");
                sbSQL.Append(" WHERE  ");
                sbSQL.Append(" G.GENO_KEY NOT IN (SELECT PARENT_GENO_KEY  ");
                sbSQL.Append(" FROM   GENEALOGY  ");
                sbSQL.Append(" WHERE  OBJECT = 0))  ");
                sbSQL.Append(" AND CUSTOM_OBJ_TYPE_CLASS_LINK.OBJ_TYPE = 0  ");
                sbSQL.Append(" AND COT.FIELD_NAME NOT IN (SELECT FIELD_NAME  ");
                sbSQL.Append(" FROM   EXPORT_TEMPLATE_MAPPING_FIELDS  ");
                sbSQL.Append(" WHERE  TEMPLATE_ID = '-1')  ");
                
                arrSQLSelect[0] = sbSQL.ToString();

                sbSQL = new StringBuilder();

                // Second query: the preselected fields. It returns the stored template -1 fields
                // in SL_NO order when any exist, and otherwise the mandatory default columns.
                sbSQL.Append("*,IF EXISTS(SELECT * ");
                sbSQL.Append(" FROM   EXPORT_TEMPLATE_MAPPING_FIELDS ");
                sbSQL.Append(" WHERE  TEMPLATE_ID = '-1') ");
                sbSQL.Append(" BEGIN ");
                sbSQL.Append(" SELECT DISTINCT FIELD_NAME, ");
                sbSQL.Append(" FIELD_DESC, ");
                sbSQL.Append(" IS_RULE_CUSTOM,");
                sbSQL.Append(" IS_MANDATORY, ");
                sbSQL.Append(" SL_NO ");
                sbSQL.Append(" FROM   EXPORT_TEMPLATE_MAPPING_FIELDS ");
                sbSQL.Append(" WHERE  TEMPLATE_ID = '-1' ");
                sbSQL.Append(" ORDER  BY SL_NO ");
                sbSQL.Append(" END ");
                sbSQL.Append(" ELSE ");
                sbSQL.Append(" BEGIN ");
                sbSQL.Append(" SELECT DISTINCT -1 AS CHAR_ID, ");
                sbSQL.Append(" FIELD_NAME, ");
                sbSQL.Append(" FIELD_DESC, ");
                sbSQL.Append(" IS_RULE_CUSTOM,");
                sbSQL.Append(" IS_MANDATORY, ");
                sbSQL.Append(" SL_NO ");
                sbSQL.Append(" FROM   EXPORT_TEMPLATE_DEFAULT_COLUMN ");
                sbSQL.Append(" WHERE  OBJECT_TYPE =  N'" + ((int)Shared.NucleusEnumerators.CorrespondanceManagement.OrgType).ToString() + "' ");
                sbSQL.Append(" AND IS_MANDATORY = 1 ");
                sbSQL.Append(" END  ");

                arrSQLSelect[1] = sbSQL.ToString();

                // Tables[0] receives the available fields and Tables[1] the preselected ones.
                i = oTools.GetData(oTools.Native, arrSQLSelect, ref oDsDefaultCol, ref sErr);
                // A result of 0 or less shows the data layer's message, and both grids stay
                // unbound.
                if (i <= 0)
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else if (oDsDefaultCol != null && oDsDefaultCol.Tables.Count > 1)
                {
                    //Fill datasource
                    this.grdUnselColumns.DataSource = oDsDefaultCol.Tables[0];
                    // Merge copies both the schema and the rows of the preselected result into a
                    // new table, which becomes oDsSelectedCol.Tables[0].
                    oDsSelectedCol.Tables.Add();
                    oDsSelectedCol.Tables[0].Merge(oDsDefaultCol.Tables[1]);

                    //Add the original text as shown in the File
                    if (!oDsSelectedCol.Tables[0].Columns.Contains("ORIGINAL_FIELD_DESC"))
                        oDsSelectedCol.Tables[0].Columns.Add("ORIGINAL_FIELD_DESC", typeof(string));

                    // Renumbers SL_NO as 0, 1, 2 and so on in row order, so MoveRight can continue
                    // from the maximum.
                    for (int i1 = 0; i1 < oDsSelectedCol.Tables[0].Rows.Count; i1++)
                    {
                        //Store the sl no for the selected items
                        oDsSelectedCol.Tables[0].Rows[i1]["SL_NO"] = i1;
                        // Stores the trimmed plain description before any marker is added.
                        // GetHeaderString reads this column.
                        oDsSelectedCol.Tables[0].Rows[i1]["ORIGINAL_FIELD_DESC"] = oDsSelectedCol.Tables[0].Rows[i1]["FIELD_DESC"].ToString().Trim();
                        // Mandatory rows get " *". For example, "Document Number" is shown as
                        // "Document Number *", while ORIGINAL_FIELD_DESC keeps "Document Number".
                        // MoveLeft uses the "*" to keep such rows selected.
                        if (oDsSelectedCol.Tables[0].Rows[i1]["IS_MANDATORY"].ToString().Trim().Equals("1"))
                            oDsSelectedCol.Tables[0].Rows[i1]["FIELD_DESC"] = oDsSelectedCol.Tables[0].Rows[i1]["FIELD_DESC"].ToString().Trim() + " *";
                    }

                    //Set data source of the selected columns grid
                    this.grdSelColumns.DataSource = oDsSelectedCol.Tables[0];
                }

                // Set to 1 here, including after the failure message above, because only
                // exceptions produce -1.
                i = 1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "FillColumns", this.Name, "Document");
                i = -1;
            }
            return i;
        }

        /// <summary>
        /// Gets the selected column names, ordered by SL_NO, as a comma separated string
        /// </summary>
        /// <param name="sColumns"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int GetHeaderString(ref string sColumns, ref string sErr)
        {
            // Builds the list from ORIGINAL_FIELD_DESC, so the " *" markers never reach the export
            // header. It leaves sColumns empty and returns 1 when nothing is selected.
            int iResult = 0;
            sColumns = string.Empty;
            try
            {
                if (oDsSelectedCol != null && oDsSelectedCol.Tables.Count > 0 && oDsSelectedCol.Tables[0].Rows.Count > 0)
                {
                    // Sorts a view over the table instead of the table itself, so the bound grid
                    // is not affected.
                    DataView oView = new DataView(oDsSelectedCol.Tables[0]);
                    oView.Sort = "SL_NO ASC";
                    DataTable oTab = oView.ToTable();
                    for (int i = 0; i < oTab.Rows.Count; i++)
                    {
                        if (sColumns.Trim().Length > 0)
                        {
                            // "Project No" is written as "Project Number". For example, rows
                            // "Genealogy" (SL_NO 0) and "Project No" (SL_NO 1) give
                            // "Genealogy,Project Number".
                            if (oTab.Rows[i]["ORIGINAL_FIELD_DESC"].ToString().Equals("Project No"))
                                sColumns = sColumns + ",Project Number";
                            else
                                sColumns = sColumns + "," + oTab.Rows[i]["ORIGINAL_FIELD_DESC"].ToString();
                        }
                        else
                        {
                            if (oTab.Rows[i]["ORIGINAL_FIELD_DESC"].ToString().Equals("Project No"))
                                sColumns = "Project Number";
                            else
                                sColumns = oTab.Rows[i]["ORIGINAL_FIELD_DESC"].ToString();
                        }
                    }
                }

                iResult = 1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetHeaderString", this.Name, "Document");
                iResult = -1;
            }
            return iResult;
        }
        #endregion

        /// <summary>
        /// Mirrors rbExportViewColumns_CheckedChanged. Both handlers run when the selection moves
        /// between the two radio buttons.
        /// </summary>
        private void rbChooseColumns_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rbChooseColumns.Checked)
                    gbSelectColumns.Enabled = true;
                else
                    gbSelectColumns.Enabled = false;
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Runs on every close, including Cancel. It saves the radio choice and both column lists
        /// for the next load.
        /// </summary>
        private void frmExportTemplateSelector_FormClosing(object sender, FormClosingEventArgs e)
        {
            string sSelectedColumns = string.Empty;
            try
            {
                // Same path that frmExportTemplateSelector_Load checks for.
                sSelectedColumns = Path.Combine(oTools.LocalUserAppDataPath + @"\Cache\" + "DocumentBulkUpdateTemplate.xml");
                System.Data.DataSet oDsDoc = new DataSet();                
                // The table and column names must match the ones frmExportTemplateSelector_Load
                // reads: TEMPLATE_TYPE.SELECTED_TEMPLATE, SELECTED_COLUMNS and DESELECTED_COLUMNS.
                oDsDoc.Tables.Add("TEMPLATE_TYPE");
                oDsDoc.Tables["TEMPLATE_TYPE"].Columns.Add("SELECTED_TEMPLATE", typeof(int));
                oDsDoc.Tables.Add("SELECTED_COLUMNS");
                oDsDoc.Tables.Add("DESELECTED_COLUMNS");

                DataRow drTemplateType = oDsDoc.Tables["TEMPLATE_TYPE"].NewRow();
                // Writes 1 for "Export columns in view" and 2 otherwise. On load, 2 restores the
                // column lists.
                drTemplateType["SELECTED_TEMPLATE"] = rbExportViewColumns.Checked ? 1 : 2;                
                oDsDoc.Tables["TEMPLATE_TYPE"].Rows.Add(drTemplateType);

                // Copies both lists with their current SL_NO values and mandatory markers.
                oDsDoc.Tables["SELECTED_COLUMNS"].Merge(oDsSelectedCol.Tables[0].Copy());
                oDsDoc.Tables["DESELECTED_COLUMNS"].Merge(oDsDefaultCol.Tables[0].Copy());                

                // Overwrites any earlier cache file.
                oDsDoc.WriteXml(sSelectedColumns);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container before the base Form is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExportTemplateSelector));
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lblPlsSelect = new System.Windows.Forms.Label();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdSelColumns = new DevExpress.XtraGrid.GridControl();
            this.grvSelectedColumn = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSerialNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtSavePath = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblSaveIn = new System.Windows.Forms.Label();
            this.pbInformation = new System.Windows.Forms.PictureBox();
            this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnDown = new System.Windows.Forms.Button();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnUp = new System.Windows.Forms.Button();
            this.lblSelectColumns = new System.Windows.Forms.Label();
            this.gbSelectColumns = new System.Windows.Forms.GroupBox();
            this.btnDeSelectMultiple = new System.Windows.Forms.Button();
            this.btnSelectMultiple = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.grdUnselColumns = new DevExpress.XtraGrid.GridControl();
            this.grvUnselectedColumn = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rbChooseColumns = new System.Windows.Forms.RadioButton();
            this.rbExportViewColumns = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdSelColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvSelectedColumn)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbInformation)).BeginInit();
            this.gbSelectColumns.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdUnselColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvUnselectedColumn)).BeginInit();
            this.SuspendLayout();
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "FIELD_NAME";
            this.gridColumn3.FieldName = "FIELD_NAME";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // lblPlsSelect
            // 
            this.lblPlsSelect.AutoSize = true;
            this.lblPlsSelect.Location = new System.Drawing.Point(59, 20);
            this.lblPlsSelect.Name = "lblPlsSelect";
            this.lblPlsSelect.Size = new System.Drawing.Size(185, 13);
            this.lblPlsSelect.TabIndex = 24;
            this.lblPlsSelect.Text = "Please select one from  the following :";
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "IS_RULE_SET";
            this.gridColumn4.FieldName = "IS_RULE_SET";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn4.OptionsColumn.AllowMove = false;
            this.gridColumn4.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn7
            // 
            this.gridColumn7.Caption = "RULE_ID";
            this.gridColumn7.FieldName = "RULE_ID";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdSelColumns
            // 
            this.grdSelColumns.Location = new System.Drawing.Point(0, 0);
            this.grdSelColumns.MainView = this.grvSelectedColumn;
            this.grdSelColumns.Name = "grdSelColumns";
            this.grdSelColumns.Size = new System.Drawing.Size(234, 322);
            this.grdSelColumns.TabIndex = 1;
            this.grdSelColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvSelectedColumn});
            // 
            // grvSelectedColumn
            // 
            this.grvSelectedColumn.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2,
            this.gridColumn4,
            this.gridColumn3,
            this.gridColumn7,
            this.gridColumn8,
            this.gcSerialNumber});
            this.grvSelectedColumn.GridControl = this.grdSelColumns;
            this.grvSelectedColumn.Name = "grvSelectedColumn";
            this.grvSelectedColumn.OptionsMenu.EnableColumnMenu = false;
            this.grvSelectedColumn.OptionsMenu.EnableFooterMenu = false;
            this.grvSelectedColumn.OptionsMenu.EnableGroupPanelMenu = false;
            this.grvSelectedColumn.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.grvSelectedColumn.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.grvSelectedColumn.OptionsMenu.ShowGroupSummaryEditorItem = true;
            this.grvSelectedColumn.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.grvSelectedColumn.OptionsSelection.EnableAppearanceHideSelection = false;
            this.grvSelectedColumn.OptionsSelection.MultiSelect = true;
            this.grvSelectedColumn.OptionsView.ShowAutoFilterRow = true;
            this.grvSelectedColumn.OptionsView.ShowGroupPanel = false;
            this.grvSelectedColumn.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcSerialNumber, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "Selected Column Names";
            this.gridColumn2.FieldName = "FIELD_DESC";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn2.OptionsColumn.AllowMove = false;
            this.gridColumn2.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 0;
            this.gridColumn2.Width = 221;
            // 
            // gridColumn8
            // 
            this.gridColumn8.Caption = "RULE_SET_ID";
            this.gridColumn8.FieldName = "RULE_SET_ID";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcSerialNumber
            // 
            this.gcSerialNumber.FieldName = "SL_NO";
            this.gcSerialNumber.Name = "gcSerialNumber";
            this.gcSerialNumber.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // btnOk
            // 
            this.btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOk.Location = new System.Drawing.Point(449, 520);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 32;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnClear
            // 
            this.btnClear.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnClear.Location = new System.Drawing.Point(574, 482);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(31, 23);
            this.btnClear.TabIndex = 31;
            this.btnClear.Text = "X";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnBrowse
            // 
            this.btnBrowse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnBrowse.Location = new System.Drawing.Point(537, 482);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(31, 23);
            this.btnBrowse.TabIndex = 30;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtSavePath
            // 
            this.txtSavePath.Location = new System.Drawing.Point(74, 484);
            this.txtSavePath.Name = "txtSavePath";
            this.txtSavePath.ReadOnly = true;
            this.txtSavePath.Size = new System.Drawing.Size(457, 20);
            this.txtSavePath.TabIndex = 29;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.grdSelColumns);
            this.panel3.Location = new System.Drawing.Point(309, 41);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(234, 322);
            this.panel3.TabIndex = 2;
            // 
            // lblSaveIn
            // 
            this.lblSaveIn.AutoSize = true;
            this.lblSaveIn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSaveIn.Location = new System.Drawing.Point(12, 487);
            this.lblSaveIn.Name = "lblSaveIn";
            this.lblSaveIn.Size = new System.Drawing.Size(46, 13);
            this.lblSaveIn.TabIndex = 28;
            this.lblSaveIn.Text = "Save in:";
            // 
            // pbInformation
            // 
            this.pbInformation.Image = global::Document.Properties.Resources.icon32;
            this.pbInformation.Location = new System.Drawing.Point(15, 9);
            this.pbInformation.Name = "pbInformation";
            this.pbInformation.Size = new System.Drawing.Size(38, 36);
            this.pbInformation.TabIndex = 23;
            this.pbInformation.TabStop = false;
            // 
            // gridColumn10
            // 
            this.gridColumn10.Caption = "RULE_SET_ID";
            this.gridColumn10.FieldName = "RULE_SET_ID";
            this.gridColumn10.Name = "gridColumn10";
            this.gridColumn10.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // btnDown
            // 
            this.btnDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.Image")));
            this.btnDown.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDown.Location = new System.Drawing.Point(553, 179);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(24, 23);
            this.btnDown.TabIndex = 13;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // gridColumn9
            // 
            this.gridColumn9.Caption = "RULE_ID";
            this.gridColumn9.FieldName = "RULE_ID";
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // btnUp
            // 
            this.btnUp.Image = ((System.Drawing.Image)(resources.GetObject("btnUp.Image")));
            this.btnUp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnUp.Location = new System.Drawing.Point(553, 154);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(24, 23);
            this.btnUp.TabIndex = 12;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // lblSelectColumns
            // 
            this.lblSelectColumns.AutoSize = true;
            this.lblSelectColumns.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSelectColumns.Location = new System.Drawing.Point(7, 12);
            this.lblSelectColumns.Name = "lblSelectColumns";
            this.lblSelectColumns.Size = new System.Drawing.Size(211, 13);
            this.lblSelectColumns.TabIndex = 11;
            this.lblSelectColumns.Text = "Select the columns that you want to export.";
            // 
            // gbSelectColumns
            // 
            this.gbSelectColumns.Controls.Add(this.btnDown);
            this.gbSelectColumns.Controls.Add(this.btnUp);
            this.gbSelectColumns.Controls.Add(this.lblSelectColumns);
            this.gbSelectColumns.Controls.Add(this.btnDeSelectMultiple);
            this.gbSelectColumns.Controls.Add(this.btnSelectMultiple);
            this.gbSelectColumns.Controls.Add(this.panel2);
            this.gbSelectColumns.Controls.Add(this.panel3);
            this.gbSelectColumns.Location = new System.Drawing.Point(15, 95);
            this.gbSelectColumns.Name = "gbSelectColumns";
            this.gbSelectColumns.Size = new System.Drawing.Size(590, 372);
            this.gbSelectColumns.TabIndex = 27;
            this.gbSelectColumns.TabStop = false;
            // 
            // btnDeSelectMultiple
            // 
            this.btnDeSelectMultiple.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDeSelectMultiple.Location = new System.Drawing.Point(257, 179);
            this.btnDeSelectMultiple.Name = "btnDeSelectMultiple";
            this.btnDeSelectMultiple.Size = new System.Drawing.Size(38, 23);
            this.btnDeSelectMultiple.TabIndex = 9;
            this.btnDeSelectMultiple.Text = "<<";
            this.btnDeSelectMultiple.UseVisualStyleBackColor = true;
            this.btnDeSelectMultiple.Click += new System.EventHandler(this.btnDeSelectMultiple_Click);
            // 
            // btnSelectMultiple
            // 
            this.btnSelectMultiple.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSelectMultiple.Location = new System.Drawing.Point(257, 154);
            this.btnSelectMultiple.Name = "btnSelectMultiple";
            this.btnSelectMultiple.Size = new System.Drawing.Size(38, 23);
            this.btnSelectMultiple.TabIndex = 8;
            this.btnSelectMultiple.Text = ">>";
            this.btnSelectMultiple.UseVisualStyleBackColor = true;
            this.btnSelectMultiple.Click += new System.EventHandler(this.btnSelectMultiple_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.grdUnselColumns);
            this.panel2.Location = new System.Drawing.Point(10, 41);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(234, 322);
            this.panel2.TabIndex = 1;
            // 
            // grdUnselColumns
            // 
            this.grdUnselColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdUnselColumns.Location = new System.Drawing.Point(0, 0);
            this.grdUnselColumns.MainView = this.grvUnselectedColumn;
            this.grdUnselColumns.Name = "grdUnselColumns";
            this.grdUnselColumns.Size = new System.Drawing.Size(234, 322);
            this.grdUnselColumns.TabIndex = 0;
            this.grdUnselColumns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvUnselectedColumn});
            // 
            // grvUnselectedColumn
            // 
            this.grvUnselectedColumn.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn5,
            this.gridColumn6,
            this.gridColumn9,
            this.gridColumn10});
            this.grvUnselectedColumn.GridControl = this.grdUnselColumns;
            this.grvUnselectedColumn.Name = "grvUnselectedColumn";
            this.grvUnselectedColumn.OptionsMenu.EnableColumnMenu = false;
            this.grvUnselectedColumn.OptionsMenu.EnableFooterMenu = false;
            this.grvUnselectedColumn.OptionsMenu.EnableGroupPanelMenu = false;
            this.grvUnselectedColumn.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.grvUnselectedColumn.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.grvUnselectedColumn.OptionsMenu.ShowGroupSummaryEditorItem = true;
            this.grvUnselectedColumn.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.grvUnselectedColumn.OptionsSelection.EnableAppearanceHideSelection = false;
            this.grvUnselectedColumn.OptionsSelection.MultiSelect = true;
            this.grvUnselectedColumn.OptionsView.ShowAutoFilterRow = true;
            this.grvUnselectedColumn.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Document Column Names";
            this.gridColumn1.FieldName = "FIELD_DESC";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumn1.OptionsColumn.AllowMove = false;
            this.gridColumn1.OptionsColumn.FixedWidth = true;
            this.gridColumn1.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 218;
            // 
            // gridColumn5
            // 
            this.gridColumn5.Caption = "IS_RULE_SET";
            this.gridColumn5.FieldName = "IS_RULE_SET";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowEdit = false;
            this.gridColumn5.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumn6
            // 
            this.gridColumn6.Caption = "FIELD_NAME";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            this.gridColumn6.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rbChooseColumns
            // 
            this.rbChooseColumns.AutoSize = true;
            this.rbChooseColumns.Location = new System.Drawing.Point(62, 72);
            this.rbChooseColumns.Name = "rbChooseColumns";
            this.rbChooseColumns.Size = new System.Drawing.Size(103, 17);
            this.rbChooseColumns.TabIndex = 26;
            this.rbChooseColumns.Text = "Choose columns";
            this.rbChooseColumns.UseVisualStyleBackColor = true;
            this.rbChooseColumns.CheckedChanged += new System.EventHandler(this.rbChooseColumns_CheckedChanged);
            // 
            // rbExportViewColumns
            // 
            this.rbExportViewColumns.AutoSize = true;
            this.rbExportViewColumns.Checked = true;
            this.rbExportViewColumns.Location = new System.Drawing.Point(62, 49);
            this.rbExportViewColumns.Name = "rbExportViewColumns";
            this.rbExportViewColumns.Size = new System.Drawing.Size(133, 17);
            this.rbExportViewColumns.TabIndex = 25;
            this.rbExportViewColumns.TabStop = true;
            this.rbExportViewColumns.Text = "Export columns in view";
            this.rbExportViewColumns.UseVisualStyleBackColor = true;
            this.rbExportViewColumns.CheckedChanged += new System.EventHandler(this.rbExportViewColumns_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(530, 520);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 33;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmExportTemplateSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(616, 552);
            this.Controls.Add(this.lblPlsSelect);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtSavePath);
            this.Controls.Add(this.lblSaveIn);
            this.Controls.Add(this.pbInformation);
            this.Controls.Add(this.gbSelectColumns);
            this.Controls.Add(this.rbChooseColumns);
            this.Controls.Add(this.rbExportViewColumns);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportTemplateSelector";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export";
            this.Load += new System.EventHandler(this.frmExportTemplateSelector_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmExportTemplateSelector_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.grdSelColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvSelectedColumn)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbInformation)).EndInit();
            this.gbSelectColumns.ResumeLayout(false);
            this.gbSelectColumns.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdUnselColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvUnselectedColumn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
