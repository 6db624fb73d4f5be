/*
 * A Windows Forms dialog that loads the details of a list of documents into a grid for bulk
 * editing, and picks the in-cell editor for custom characteristic columns. ShowDocDetails joins
 * the IDs in DocIDList into a comma-separated string and fetches their rows through GetDocDetails.
 * It numbers the rows, fills blank expected receipt dates from SReceiptDate and adds
 * characteristic columns. It then binds a copy to the grid or, for an Excel import, hands that
 * copy back through its ref parameter. ShowCustomCharacteristics matches the focused column
 * against the metadata in oDsCustomChar and assigns a list, numeric or date editor, with LoadLov
 * and LoadWrenchLov filling the list editors from CUSTOM_LOV_MSTR.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using WSecurity;


namespace Document
{
    public partial class frmBulkDocumentUpdate : Form
    {
        #region Controls
        #endregion

        public int iCallFromWorkspace = 0;
        #region Variable declaration
        public DateTime odttime;
        public DateTime odttimeCustomDate;

        Shared.Tools oTools;
        /// <summary>
        /// Document rows as fetched; inside ShowDocDetails this field is hidden by the ref
        /// parameter of the same name, so that method works on whatever DataSet the caller passes.
        /// </summary>
        private DataSet oDsDocDeatils = new DataSet();
        /// <summary>
        /// Working copy of the document rows, with characteristic columns prepared; on the normal
        /// path its first table's DefaultView is the grid's data source, so grid edits land here.
        /// </summary>
        private DataSet oDsUpdateDetails = new DataSet();
        private DataSet oDsLovMaster = new DataSet();
        private DataSet oDsRevisionSeriesMapping = new DataSet();
        private DataSet oDsDocRevSeries = new DataSet();
        private DataSet oDsLCSDocRevSeries = new DataSet();
        /// <summary>
        /// Characteristic metadata; ShowCustomCharacteristics reads OBJ_TYPE_ID, FIELD_NAME,
        /// LOV_TYPE, DATA_TYPE, CLASS_ID, CHAR_ID and IS_OBSOLETE from its first table to choose a
        /// column editor.
        /// </summary>
        private DataSet oDsCustomChar = new DataSet();
        private DataSet oDsCustom1 = new DataSet();
        private DataSet oDsCustomDocDetails = new DataSet();

        /// <summary>
        /// Empty table with the same schema as the grid table, created once by ShowDocDetails the
        /// first time it binds data.
        /// </summary>
        private DataSet oDsCopy = new DataSet();
        private int iDefaultRevID = 1;
        private bool bClearRowAndClose = false;
        private bool bIsCustomView = false;

        private DataSet oDsShtSize = new DataSet();
        private DataTable odtSelectedDocGenealogy = new DataTable();
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit edit;
        private List<int> iDocIDList = new List<int>();
        private int iCorrespondence = 0;
        private int iUpdateCustomMode = 0;
        private int iSelectedDocGenealogyID = 0;
        /// <summary>
        /// Class and characteristic IDs of the last characteristic column that supplied them; -1
        /// until then, and never reset when a later lookup has blank IDs.
        /// </summary>
        private int iCurClassId = -1; 
        private int icurCharId = -1;
        private bool bIsURN_OverRdn = false;
        private bool bIsURN_OverRdnCopy = false;
        private GridColumn GridCol = null;
        List<GridColumn> GridColCollection = new List<GridColumn>();
        private int iDeleted = 0;
        private string sFileFromDisk = string.Empty;
        private CSecurity oCsecurity = null;
        private bool bGenealogySelection = false;
        private int iCallFrom = -1;
        private int iMode = 0;
        private bool bSuccess = false;
        /// <summary>
        /// Source of the IDs that ShowDocDetails loads; an empty or null list makes it show a
        /// warning and load nothing.
        /// </summary>
        public List<int> DocIDList
        {
            get { return iDocIDList; }
            set { iDocIDList = value; }
        }
        public bool BSuccess
        {
            get { return bSuccess; }
            set { bSuccess = value; }
        }
        public int ICallFrom
        {
            get { return iCallFrom; }
            set { iCallFrom = value; }
        }
        private DataSet oDsCustomLovValues = null;
        private string[] sGroupColumnsNoraml = null;
        private string[] sGroupColumnsCustom = null;
        /// <summary>
        /// When true, ShowDocDetails skips grid binding and returns the prepared copy through its
        /// ref parameter instead.
        /// </summary>
        private bool bCallfromExcelImp = false;
        private DataSet RevisionsSeriesMaster = null;
        int iOrderId = -1;
        int iTransID = -1;
        private DataSet oDsWrenchLOVLoad = new DataSet();
        private double lDirectorySize = 0d;
        private DataSet oDsOriginMaster = new DataSet();
        private int iViewFileId = 0;
        private bool bQSelectAll = true;

        #endregion
        public frmBulkDocumentUpdate(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }
        public int IOrderId
        {
            get { return iOrderId; }
            set { iOrderId = value; }
        }
        public int ITransID
        {
            get { return iTransID; }
            set { iTransID = value; }
        }
        string sReceiptDate = string.Empty;
        /// <summary>
        /// Used by ShowDocDetails only for rows whose EXPECTED_RCPT_DATE is blank, and only when
        /// this value is not blank after trimming.
        /// </summary>
        public string SReceiptDate
        {
            get { return sReceiptDate; }
            set { sReceiptDate = value; }
        }

        /// <summary>
        /// Passes this form and the running assembly's name to CGuiApi.CustomiseUI; the result code
        /// and any exception are ignored, so the form stays usable if customising fails.
        /// </summary>
        private void Localise()
        {
            Shared.CGuiApi oCGuiApi = new Shared.CGuiApi();
            Form poForm = null;
            string psSuccessMsg = string.Empty;
            try
            {
                poForm = this;
                if (oCGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref poForm, ref psSuccessMsg) != 1)
                {

                }
            }
            catch { }
        }

        #region ShowDocDetails
        /// <summary>
        /// Loads and prepares the selected documents; errors from any step are shown in a message
        /// box and logged, and a failed log call is swallowed so the message still appears.
        /// </summary>
        private void ShowDocDetails(ref DataSet oDsDocDeatils)
        {
            string[] sSplitchars = new string[] { "~" };
            string sMsg = string.Empty;
            string sGroupDocIDs = string.Empty;
            int iRetVal = -1;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            try
            {
                // Builds the ID string with a trailing comma and then trims it, e.g. IDs 7 and 12
                // give "7,12,", then "7,12".
                if (iDocIDList != null)
                {
                    foreach (int iDocID in iDocIDList)
                    {
                        sGroupDocIDs = sGroupDocIDs + iDocID.ToString() + ",";
                    }
                    if (sGroupDocIDs.Length > 0)
                    {
                        sGroupDocIDs = sGroupDocIDs.Substring(0, sGroupDocIDs.Length - 1);
                    }
                }            
                if (sGroupDocIDs.Length > 0)
                {


                    // Any non-1 result is turned into an exception so the catch block reports sMsg
                    // to the user.
                    iRetVal = GetDocDetails(sGroupDocIDs, ref oDsDocDeatils, ref sMsg);
                    if (iRetVal != 1)
                    {
                        throw new Exception(sMsg);
                    }
                    string sTempSrlno = string.Empty;

                    if (oDsDocDeatils != null && oDsDocDeatils.Tables.Count > 0 && oDsDocDeatils.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow TempDr in oDsDocDeatils.Tables[0].Rows)
                        {
                            // MAX(SRLNO) is recomputed for each row after the previous row was
                            // renumbered, so rows come out sequential and existing numbers are
                            // overwritten: SRLNO 0,0,0 becomes 1,2,3, and 4,0 becomes 5,6.
                            int iMax = 0; if (oDsDocDeatils.Tables[0].Rows.Count > 0) { iMax = Convert.ToInt32(oDsDocDeatils.Tables[0].Compute(" MAX(SRLNO)", "").ToString()); }
                            if (iMax == 0) { TempDr["SRLNO"] = 1; } else { TempDr["SRLNO"] = iMax + 1; }
                            if (SReceiptDate != null && SReceiptDate.Trim().Length > 0 && TempDr["EXPECTED_RCPT_DATE"].ToString().Trim().Length ==0) TempDr["EXPECTED_RCPT_DATE"] = SReceiptDate;
                            // Accepting each row's changes marks the serial numbers and filled
                            // dates as Unchanged, so only the user's later edits show up as
                            // modified rows.
                            TempDr.AcceptChanges();
                        }
                        oDsDocDeatils.AcceptChanges();
                        // Keying the table on IDOC_ID lets rows be found by document ID; setting
                        // the key fails if two rows share an IDOC_ID, which ends in the catch
                        // block.
                        oDsDocDeatils.Tables[0].PrimaryKey = new DataColumn[] { oDsDocDeatils.Tables[0].Columns["IDOC_ID"] };
                        oDsDocDeatils.AcceptChanges();

                    }

                    chkSelectAll.Checked = true;
                    if (oDsDocDeatils != null && oDsDocDeatils.Tables.Count > 0 && oDsDocDeatils.Tables[0].Rows.Count > 0)
                    {
                        // Characteristic columns are added before the metadata is prepared.
                        // oDsCustomChar and oDsCustomDocDetails are replaced only when rows exist,
                        // so with no rows the previous metadata is kept.
                        CreateCustomCharColumn(ref oDsDocDeatils);
                        oDsCustomChar = new DataSet();
                        oDsCustomDocDetails = new DataSet();
                        iRetVal = PrepareCustomCharacteristics(ref oDsDocDeatils, ref oDsCustomChar, ref oDsCustomDocDetails, ref sMsg,false);
                        if (iRetVal != 1)
                        {
                            throw new Exception(sMsg);
                        }




                    }


                    // The copy is prepared a second time so the grid's table carries the same
                    // characteristic columns; this call's result code is not checked.
                    oDsUpdateDetails = oDsDocDeatils.Copy();
                    iRetVal = PrepareCustomCharacteristics(ref oDsUpdateDetails, ref oDsCustomChar, ref oDsCustomDocDetails, ref sMsg,false);
                    

                    // Normal path: the grid shows the working copy, so the caller's DataSet stays
                    // unedited.
                    if (!bCallfromExcelImp)
                    {
                        this.grdDocuments.DataSource = oDsUpdateDetails.Tables[0].DefaultView;
                  
                    }
                    else
                    {
                        // Excel import path: the caller's variable is pointed at a new copy of the
                        // prepared data, because the parameter is passed by ref.
                        oDsDocDeatils = new DataSet();
                        oDsDocDeatils = oDsUpdateDetails.Copy();
                    }
                    // Runs only on the first load; Clone copies the schema but not the rows.
                    if (oDsCopy.Tables.Count < 1)
                    {
                        oDsCopy.Tables.Add(oDsUpdateDetails.Tables[0].Clone());
                        oDsCopy.AcceptChanges();
                        oDsCopy.Tables[0].Clear();
                    }


                }
                else
                {
                    // No document IDs were given, so the form shows a warning and loads nothing.
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2577"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "Genealogy Options ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
            }
        }
        #endregion
        #region ShowCustomCharacteristics
        /// <summary>
        /// Sets up the editor for the focused grid cell; when its column matches characteristic
        /// metadata for the focused row's genealogy, the editor follows the LOV and data type, and
        /// otherwise the value editors become read-only.
        /// </summary>
        private void ShowCustomCharacteristics()
        {
            DataTable dtFocused = new DataTable();
            int iDocGenID = -1;
            string sColumnCaption = string.Empty;
            string sColumnFieldname = string.Empty;
            string sOut = string.Empty;
            string sColumnName = string.Empty;
            DataRow[] drLovMap = null;
            int iObseleteChar = 0;
            try
            {
               
                rpiComboAuto.DropDownItemHeight = 0;
                if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0)
                {

                    // Copies the focused view's schema into a one-row table holding just the
                    // focused row, so its values can be read by column name.
                    dtFocused = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                    dtFocused.Rows.Clear();
                    dtFocused.ImportRow(((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).GetDataRow(((DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView).FocusedRowHandle));//;
                    if (dtFocused == null || dtFocused.Rows.Count == 0) return;

                    if (dtFocused.Rows[0]["DOCUMENT_GENEALOGYID"].ToString() != string.Empty)
                    {
                        // A blank genealogy ID leaves -1, which matches no OBJ_TYPE_ID unless the
                        // metadata uses -1.
                        iDocGenID = Convert.ToInt32(dtFocused.Rows[0]["DOCUMENT_GENEALOGYID"].ToString());
                    }
                    sColumnCaption = gvDocuments.FocusedColumn.Caption;
                    sColumnFieldname = gvDocuments.FocusedColumn.FieldName;
                    sColumnName = gvDocuments.FocusedColumn.Name;
                    // Metadata is matched on the genealogy ID and the focused column's field name;
                    // only the first matching row is used.
                    drLovMap = oDsCustomChar.Tables[0].Select("OBJ_TYPE_ID=" + iDocGenID.ToString() + "AND FIELD_NAME='" + sColumnFieldname + "'");
                    if (drLovMap.Length > 0)
                    {
                        if (drLovMap[0]["IS_OBSOLETE"].ToString() != string.Empty)
                        {
                            if (Convert.ToInt32(drLovMap[0]["IS_OBSOLETE"].ToString()) == 1)
                            {
                                iObseleteChar = 1;
                            }
                        }
                        // LOV_TYPE is checked before DATA_TYPE, so a list-typed characteristic
                        // always gets a combo editor whatever its data type. LOV_TYPE 1 uses the
                        // auto-complete list and 2 the wrench list.
                        if (Convert.ToInt32(drLovMap[0]["LOV_TYPE"].ToString()) == 1)
                        {
                            ribLoVcombo.ReadOnly = false;
                            gvDocuments.Columns[sColumnFieldname].ColumnEdit = rpiComboAuto;
                            if (drLovMap[0]["CLASS_ID"].ToString() != string.Empty)
                            {
                                // Blank CLASS_ID or CHAR_ID keeps the IDs from an earlier column,
                                // and the list is loaded with those.
                                iCurClassId = Convert.ToInt32(drLovMap[0]["CLASS_ID"].ToString());
                            }
                            if (drLovMap[0]["CHAR_ID"].ToString() != string.Empty)
                            {
                                icurCharId = Convert.ToInt32(drLovMap[0]["CHAR_ID"].ToString());
                            }
                            //Grids LOV
                            this.LoadLov(iCurClassId, icurCharId, false, ref sOut);
                        }
                        else if (Convert.ToInt32(drLovMap[0]["LOV_TYPE"].ToString()) == 2)
                        {
                            ribLoVcombo.ReadOnly = false;
                            gvDocuments.Columns[sColumnFieldname].ColumnEdit = rpiComboWrench;
                            if (drLovMap[0]["CLASS_ID"].ToString() != string.Empty)
                            {
                                iCurClassId = Convert.ToInt32(drLovMap[0]["CLASS_ID"].ToString());
                            }
                            if (drLovMap[0]["CHAR_ID"].ToString() != string.Empty)
                            {
                                icurCharId = Convert.ToInt32(drLovMap[0]["CHAR_ID"].ToString());
                            }
                            LoadWrenchLov(sColumnFieldname,iCurClassId, icurCharId, false, ref sOut);

                        }
                        else if (Convert.ToInt32(drLovMap[0]["DATA_TYPE"].ToString()) == 0)
                        {
                            // Data types 0 and 2 both get the numeric editor, 3 gets the date
                            // editor, and any other type keeps the column's current editor.
                            riNumericText.ReadOnly = false;
                            gvDocuments.Columns[sColumnFieldname].ColumnEdit = riNumericText;
                        }
                        else if (Convert.ToInt32(drLovMap[0]["DATA_TYPE"].ToString()) == 2)
                        {
                            riNumericText.ReadOnly = false;
                            gvDocuments.Columns[sColumnFieldname].ColumnEdit = riNumericText;
                        }
                        else if (Convert.ToInt32(drLovMap[0]["DATA_TYPE"].ToString()) == 3)
                        {
                            riCustomDate.ReadOnly = false;
                            gvDocuments.Columns[sColumnFieldname].ColumnEdit = riCustomDate;
                        }
                        // An IS_OBSOLETE value of 1 locks the column, but its editor is still
                        // assigned above. A blank value counts as not obsolete.
                        if (iObseleteChar == 0)
                        {
                            gvDocuments.Columns[sColumnFieldname].OptionsColumn.AllowEdit = true;
                        }
                        else
                        {
                            gvDocuments.Columns[sColumnFieldname].OptionsColumn.AllowEdit = false;
                        }

                    }
                    else
                    {
                        // No matching metadata: the shared editors become read-only, and columns
                        // whose Name contains "tlc" are also locked.
                        ribLoVcombo.ReadOnly = true;
                        riCustomDate.ReadOnly = true;
                        riNumericText.ReadOnly = true;
                        if (sColumnName.Contains("tlc"))
                        {
                            gvDocuments.Columns[sColumnFieldname].OptionsColumn.AllowEdit = false;
                        }    
                    }
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    // Failures are logged, and the user gets a generic message instead of the
                    // exception text.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "CustomCharacteristics", this.Name, "Document");
                }
                catch { }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1649"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {

            }
        }
        #endregion



        /// <summary>
        /// Lists the values of a custom property (CUSTOM_LOV_MSTR) in the auto-complete list.
        /// </summary>
        private int LoadLov(int iClassId, int iCharId, bool bShowAll, ref string rsErr)
        {
            try
            {
                // The list is cleared before the query, so a failed query leaves it empty and not
                // showing the previous column's values.
                rpiComboAuto.Items.Clear();
                // Returns the values for the characteristic ordered by display text. When bShowAll
                // is true, the "OR @p2" term makes any CLASS_ID match, so values from every class
                // are listed.
                foreach (DataRow oDr in GetParamData("SELECT LOV_DISPLAY FROM CUSTOM_LOV_MSTR WHERE CHAR_ID = @p0 AND (CLASS_ID = @p1 OR @p2) ORDER BY LOV_DISPLAY", iCharId, iClassId, bShowAll).Rows)
                    rpiComboAuto.Items.Add(oDr["LOV_DISPLAY"].ToString());
                return 1;
            }
            catch (Exception ex)
            {
                // Returns 1 on success or -1 with the exception message in rsErr; the caller in
                // this form ignores both.
                rsErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Same query and result codes as LoadLov, but fills the wrench combo editor used for
        /// LOV_TYPE 2 columns.
        /// </summary>
        private int LoadWrenchLov(string sFieldName, int iClassId, int iCharId, bool bShowAll, ref string rsErr)
        {
            try
            {
                // Cleared first for the same reason as in LoadLov: a failure leaves an empty list
                // rather than stale values.
                rpiComboWrench.Items.Clear();
                foreach (DataRow oDr in GetParamData("SELECT LOV_DISPLAY FROM CUSTOM_LOV_MSTR WHERE CHAR_ID = @p0 AND (CLASS_ID = @p1 OR @p2) ORDER BY LOV_DISPLAY", iCharId, iClassId, bShowAll).Rows)
                    rpiComboWrench.Items.Add(oDr["LOV_DISPLAY"].ToString());
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
    }
    
}
