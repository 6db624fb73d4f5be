/*
 * Turns the rows of a submittal dataset into new rows of the form's "Documents" grid table, and
 * builds hidden grid columns for custom characteristics. AddSubmittal fills each new row from the
 * submittal's file, transmittal and order values plus fixed defaults. In document-management mode
 * it also applies form-level folder, revision, workflow and correspondence settings, and derives
 * numbers from the file name. It then enables controls and prepares custom characteristics.
 * CreateCustomCharColumn loads the characteristics for one genealogy ID, merges them into
 * oDsCustomChar and adds matching data and grid columns; the iAlreadyAddedCustom flag makes it do
 * this work once. Both methods share form state such as oDsGrid, iUniqueID, iExGenoKey and
 * GridColCollection.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using WSecurity;
using WBizLogics;
using Shared;
using Utilities;
using FileManager;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;


namespace Document
{
    public partial class frmBulkDocumentHandling : System.Windows.Forms.Form
    {
        #region "ADDSUBMITTAL"
        
        /// <summary>
        /// Reads FILE_NAME, FILE_ID, EXT_AGENCY_TRN_NO, ORDER_ID and ORDER_NO from each row of
        /// oDsSubmittal.Tables[0]. Any exception ends the loop, is logged and shown as a generic
        /// message, and is not rethrown. Rows added before the failure stay in the grid.
        /// </summary>
        private void AddSubmittal(DataSet oDsSubmittal)
        {
            AppLink.WrenchOutlookLink oWrenchOutlookLink = new AppLink.WrenchOutlookLink();
            DataSet oDs = new DataSet();
            
            DataRow oRwNew = null;
            string sMsg = string.Empty;

            Int32 iRes = -1;
            DocumentTools oDoc = null;

            try
            {

                // Each new row is accepted right after it is added, so the grid dataset holds no
                // pending changes from this method.
                oDsGrid.AcceptChanges();
                for (int i = 0; i < oDsSubmittal.Tables[0].Rows.Count; i++)
                {

                    // NewRow only creates a detached row with the table's schema. It does not
                    // count in Rows until the Add below, so the MAX below sees only rows already
                    // in the table, including those added on earlier iterations.
                    DataRow Row = oDsGrid.Tables["Documents"].NewRow();

                    int iGridRowCount = oDsGrid.Tables["Documents"].Rows.Count;

                    int iMaxVal = 0;

                    if (oDsGrid.Tables["Documents"].Rows.Count > 0)
                    {
                        // Serial numbers continue from the current maximum, not from the row
                        // count. For example, serials 1, 2 and 5 give 5, so the new row gets 6.
                        iMaxVal = Convert.ToInt32(oDsGrid.Tables["Documents"].Compute(" MAX(SRLNO) ", "").ToString());
                    }

                    // Both branches amount to iMaxVal + 1, because an empty table leaves iMaxVal
                    // at 0 and gives 1.
                    if (iMaxVal == 0)
                    {
                        Row["SRLNO"] = 1;
                    }
                    else
                    {
                        Row["SRLNO"] = iMaxVal + 1;
                    }


                    // iUniqueID is a form field that is not reset here, so IDs keep rising across
                    // calls. For example, 3 gives this row 4 and leaves the field at 4. Both
                    // branches just increment it.
                    if (iUniqueID == 0)
                    {
                        Row["UNIQUE_ID"] = 1;
                        iUniqueID = 1;
                    }
                    else
                    {
                        Row["UNIQUE_ID"] = iUniqueID + 1;
                        iUniqueID = iUniqueID + 1;
                    }

                    // Apart from file name, file ID, transmittal number and project ID/number
                    // taken from the submittal row, every column starts as DBNull or a fixed
                    // number. Several are overwritten further down.
                    Row["COMMENTS"] = DBNull.Value;

                    Row["FILE_NAME"] = oDsSubmittal.Tables[0].Rows[i]["FILE_NAME"].ToString();
                    // The value goes through ToString and Convert.ToInt32, so a non-numeric or
                    // empty FILE_ID throws. The outer catch then stops the whole loop.
                    Row["FILE_ID"] = Convert.ToInt32(oDsSubmittal.Tables[0].Rows[i]["FILE_ID"].ToString());

                    Row["DOCUMENT_GENEALOGY"] = DBNull.Value;
                    Row["DOCUMENT_GENEALOGYID"] = 0;
                    Row["DOCUMENT_ID"] = 0;
                    Row["DOCUMENT_NO"] = DBNull.Value;
                    Row["DOCUMENT_DESC"] = DBNull.Value;
                    Row["EXT_AGENCY_TRN_NO"] = oDsSubmittal.Tables[0].Rows[i]["EXT_AGENCY_TRN_NO"].ToString();
                    // Project columns take the submittal's ORDER_ID and ORDER_NO values.
                    Row["PROJECT_ID"] = oDsSubmittal.Tables[0].Rows[i]["ORDER_ID"].ToString();
                    Row["PROJECT_NO"] = oDsSubmittal.Tables[0].Rows[i]["ORDER_NO"].ToString();
                    Row["CLIENT_DOC_NO"] = DBNull.Value;
                    Row["VENDOR_DOC_NO"] = DBNull.Value;
                    Row["APR_REQ_CODE"] = DBNull.Value;
                    // The revision defaults come from form fields. In document-management mode
                    // they may be replaced by the explicit revision when iExRevId > 0.
                    Row["REV_NO"] = sDefaultRevNo;
                    Row["REV_NO_ID"] = iDefaultInTRevNo;
                    Row["REV_ID"] = iDefaultRevID;
                    Row["LCS_STATUS"] = DBNull.Value;
                    Row["USER_REV_NO"] = DBNull.Value;
                    Row["USER_REV_NO_ID"] = 0;
                    Row["USER_INT_REV_ID"] = 0;
                    Row["SHEET_NO"] = 1;
                    Row["SHEET_DESC"] = string.Empty;
                    Row["END_OF_LIFE"] = DBNull.Value;
                    Row["PROJECT_DESC"] = DBNull.Value;
                    Row["WF_TEAM_NAME"] = DBNull.Value;
                    Row["WF_TEAM_ID"] = 0;
                    Row["ADD_AS_RELEASED"] = 0;
                    Row["IS_IMPORTED"] = 0;
                    Row["IS_ADD_PHY_DOC"] = 0;
                    Row["TASK_ID"] = 0;
                    Row["IS_TASKDOCUMENT"] = 0;
                    Row["DOCUMENT_ADDED"] = 0;
                    Row["DOCUMENT_ROUTED"] = 0;
                    Row["ROUTE_REQUIERED"] = 0;
                    Row["WEIGHTAGE"] = 1;
                    Row["IS_INSIDE_TASK"] = iInsideTask;
                    Row["IS_LINKED"] = 0;
                    Row["CORRESPONDENCE_TYPE"] = DBNull.Value;
                    Row["EXPECTED_REV_DATE"] = DBNull.Value;
                    Row["REPLY_REQUIRED"] = 0;
                    Row["AGEING_DAYS_PRIORITY"] = 0;
                    Row["TOBEREPLY_BY"] = DBNull.Value;
                    Row["LETTER_DATE"] = DBNull.Value;
                    Row["IS_TASK_RESERVED"] = 0;
                    Row["RECEIPT_DATE"] = DBNull.Value;
                    Row["CORR_ISSUE_DATE"] = DBNull.Value;
                    Row["EXPECTED_REPLY_DATE"] = DBNull.Value;
                    Row["TO_BE_REPLIED_BY"] = DBNull.Value;
                    Row["TO_BE_REPLIED_BY_USERNAME"] = DBNull.Value;
                    Row["CORRESPONDENCE_REF_NO"] = DBNull.Value;
                    Row["GENO_TYPE"] = 0;
                    Row["MAIL_FROM"] = DBNull.Value;
                    Row["MAIL_TO"] = DBNull.Value;
                    Row["MAIL_CC"] = DBNull.Value;
                    Row["MAIL_REVD_DATE"] = DBNull.Value;
                    Row["MAIL_SUBJECT"] = DBNull.Value;
                    Row["MAIL_BODY"] = DBNull.Value;
                    Row["HAS_ATTACHMENT"] = 0;
                    Row["REPLY_STATUS"] = 0;
                    Row["REPLAY_RECEIPT_DATE"] = DBNull.Value;
                    Row["REPLY_EXPECTED_FROM_USER_NAME"] = DBNull.Value;
                    Row["TOBEREPLY_BY_USER_NAME"] = DBNull.Value;                    
                    Row["DOCUMENT_TYPE"] = DBNull.Value;
                    Row["IS_FROM_PROJECT"] = 0;
                    Row["IS_LCS"] = 0;
                    Row["PRO_INI"] = 0;
                    Row["IS_CUST_FAIL"] = 0;
                    Row["IS_GENO_CHECK"] = 0;
                    Row["DOC_NO_RESERVED"] = 0;
                    Row["CLIENT_DOC_RESERVED"] = 0;
                    Row["VENDOR_DOC_RESERVED"] = 0;
                    Row["APR_REQ_CODE_RESERVED"] = DBNull.Value;

                    // The level lookup for the genealogy key runs once per submittal row. If the
                    // key is cleared further down during the first row, later rows skip it.
                    if (iExGenoKey > 0)
                    {
                        string[] strGetFields = new string[1];
                        DataSet dsCanChangeNumberLogicFromLevel = new DataSet();
                        strGetFields[0] = "*,SELECT CAN_CHANGE_NUM_LOGIC,DOC_NUM_TMPL_ID FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iExGenoKey.ToString();
                        // A negative result from GetData is turned into an exception carrying its
                        // message, which the outer handler logs.
                        if (oTools.GetData(oTools.Native, strGetFields, ref dsCanChangeNumberLogicFromLevel, ref sMsg) < 0) throw new Exception(sMsg);

                        // -1 remains only when no level row is found. int.TryParse writes 0 when a
                        // value is present but not an integer.
                        int iCanChangeNumberLogicFromLevel = -1;
                        int iDocNumTmplID = -1;

                        if (dsCanChangeNumberLogicFromLevel != null && dsCanChangeNumberLogicFromLevel.Tables.Count > 0 && dsCanChangeNumberLogicFromLevel.Tables[0].Rows.Count > 0)
                        {
                            try
                            {
                                int.TryParse(dsCanChangeNumberLogicFromLevel.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out iCanChangeNumberLogicFromLevel);
                                int.TryParse(dsCanChangeNumberLogicFromLevel.Tables[0].Rows[0]["DOC_NUM_TMPL_ID"].ToString(), out iDocNumTmplID);
                            }
                            catch { }
                        }

                        // These two columns are written only when iExGenoKey > 0; otherwise they
                        // keep whatever NewRow gave them.
                        Row["CAN_CHANGE_NUM_LOGIC"] = iCanChangeNumberLogicFromLevel;
                        Row["DOC_NUM_TMPL_ID"] = iDocNumTmplID;
                    }

                    if (eCallFrom == CEnum.MultipleDocumentAccessMode.ADDAS_DOCUMENTMGMT)
                    {
                        if (iFolderID > 0)
                        {
                            // Row is passed by reference so InheritPFDocProps can set
                            // folder-derived properties on it directly.
                            InheritPFDocProps(ref Row);

                            // Clearing the form field iExGenoKey lasts beyond this row: later rows
                            // and later calls see 0, write genealogy ID 0 and skip the level
                            // lookup and numbering.
                            if (sGenealogyString.Length == 0 && iFolderID == iExGenoKey)
                                iExGenoKey = 0;
                        }
                        // Written even when iFolderID is 0, replacing the DBNull/0 defaults set
                        // above.
                        Row["DOCUMENT_GENEALOGY"] = sGenealogyString;
                        Row["DOCUMENT_GENEALOGYID"] = iExGenoKey;
                        if (iExRevId > 0)
                        {
                            Row["REV_NO"] = sExplExternalRevNo;
                            Row["REV_ID"] = iExRevId;
                            Row["REV_NO_ID"] = iExInternalrevNo;
                        }
                        Row["GENO_TYPE"] = iExGeno_Type;
                        // Geno type 0 marks a plain document. Any other value makes a
                        // correspondence row with REV_NO cleared. Mail direction 1 gives INCOMING;
                        // 2 or any other value leaves OUTGOING.
                        if (iExGeno_Type == 0)
                        {
                            Row["DOCUMENT_TYPE"] = "Documents";
                        }
                        else
                        {
                            Row["REV_NO"] = DBNull.Value;
                            Row["DOCUMENT_TYPE"] = "Correspondence";
                            Row["CORRESPONDENCE_TYPE"] = "OUTGOING";
                            if (iExMailDirection == 1)
                            {
                                Row["CORRESPONDENCE_TYPE"] = "INCOMING";
                            }
                            if (iExMailDirection == 2)
                            {
                                Row["CORRESPONDENCE_TYPE"] = "OUTGOING";
                            }
                        }

                        // Adding as released sets only that flag and leaves the workflow columns
                        // alone. Otherwise a team is assigned, with IS_GUIDED 1, only when both a
                        // name and a non-zero ID are set.
                        if (iExAddasReleased == 1)
                        {
                            Row["ADD_AS_RELEASED"] = 1;
                        }
                        else
                        {
                            if (sExWorkflowname != string.Empty && iExWorkflowid != 0)
                            {
                                Row["WF_TEAM_NAME"] = sExWorkflowname;
                                Row["WF_TEAM_ID"] = iExWorkflowid;
                                Row["IS_WORKFLOW"] = iExStartWorkFlow;
                                Row["IS_GUIDED"] = 1;
                            }
                            else
                            {
                                Row["IS_WORKFLOW"] = iExStartWorkFlow;
                            }

                        }

                    }

                    // The key is read back from the row, not from iExGenoKey. Outside
                    // document-management mode it is still the 0 set above, so the numbering block
                    // below runs only in that mode with a non-zero key.
                    int iNewGenoKey = 0;
                    string sErrorMsg1 = string.Empty;
                    Int32 iDoctype = 0;
                    int.TryParse(Row["DOCUMENT_GENEALOGYID"].ToString(), out iNewGenoKey);
                    if (iNewGenoKey > 0)
                    {
                        oDoc = new DocumentTools(ref oTools);
                        // The origin type and its description text come back through ref
                        // parameters. The type is also copied to the form field iDOcOriginType,
                        // which ends up holding the last processed row's value.
                        oDoc.GetDocOriginType(iNewGenoKey, ref iDoctype, ref sErrorMsg1);
                        
                        Row["DOC_ORIGIN_TYPE"] = iDoctype;
                        Row["DOC_ORIGIN_TYPE_DESCR"] = sErrorMsg1;
                        iDOcOriginType = iDoctype;

                        // A one-row FILE_INFO table holding this file's ID and name is the input
                        // from which document properties are derived.
                        DataSet ds = new DataSet();
                        ds.Tables.Add("FILE_INFO");
                        ds.Tables[0].Columns.Add("FILE_ID", typeof(int));
                        ds.Tables[0].Columns.Add("FILE_NAME", typeof(string));
                        DataRow oFRow = ds.Tables[0].NewRow();
                        oFRow["FILE_ID"] = Convert.ToInt32(oDsSubmittal.Tables[0].Rows[i]["FILE_ID"].ToString()); ;
                        oFRow["FILE_NAME"] = oDsSubmittal.Tables[0].Rows[i]["FILE_NAME"].ToString();
                        ds.Tables[0].Rows.Add(oFRow);
                        ds.Tables[0].AcceptChanges();
                        string sMessage = string.Empty;
                        Get_NumberingOptions(iExGenoKey, ref oDsNumOptions, ref sMessage);
                        DataSet oDsNumberingOptions = new DataSet();
                        // Table 1 of the numbering options is copied because a DataTable can
                        // belong to only one DataSet at a time.
                        DataTable dtNumberingOptions = oDsNumOptions.Tables[1].Copy();
                        oDsNumberingOptions.Tables.Add(dtNumberingOptions);
                        oDsNumberingOptions.AcceptChanges();
                        dtNumberingOptions = null;
                        // ds is passed by reference and read afterwards for DOC_NO, CLIENT_DOC_NO,
                        // VENDOR_DOC_NO and DOC_DESCRIPTION. Derived values are applied only when
                        // this call returns 1.
                        if (oDoc.CreateDocPropetiesBasedonFileName(ref ds, oDsNumberingOptions, ref sMsg) == 1)
                        {
                            // On failure a message is shown and the method returns. This row and
                            // any later ones are not added, and EnableControls and
                            // PrepareCustomCharacteristics are skipped; the finally block still
                            // runs.
                            if (oDoc.CollectProjectIDs(ref ds, ref sMsg) != 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                            // Only non-empty derived values overwrite the row. An empty DOC_NO,
                            // for example, leaves DOCUMENT_NO as DBNull.
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                if (ds.Tables[0].Rows[0]["DOC_NO"].ToString().Length > 0)
                                {
                                    Row["DOCUMENT_NO"] = ds.Tables[0].Rows[0]["DOC_NO"];
                                }
                                if (ds.Tables[0].Rows[0]["CLIENT_DOC_NO"].ToString().Length > 0)
                                {
                                    Row["CLIENT_DOC_NO"] = ds.Tables[0].Rows[0]["CLIENT_DOC_NO"];
                                }
                                if (ds.Tables[0].Rows[0]["VENDOR_DOC_NO"].ToString().Length > 0)
                                {
                                    Row["VENDOR_DOC_NO"] = ds.Tables[0].Rows[0]["VENDOR_DOC_NO"];
                                }
                                if (ds.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString().Length > 0)
                                {
                                    Row["DOCUMENT_DESC"] = ds.Tables[0].Rows[0]["DOC_DESCRIPTION"];
                                }
                            }

                        }
                    }

                   

                    // Accepting right after the add keeps the next iteration's MAX(SRLNO) and the
                    // grid in step.
                    oDsGrid.Tables["Documents"].Rows.Add(Row);
                    oDsGrid.AcceptChanges();                    
                }
                // The check counts every row in the table, including rows present before this
                // call. Controls are enabled and characteristics prepared once, after the loop.
                if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables["Documents"].Rows.Count > 0)
                {
                    EnableControls();
                    iRes = PrepareCustomCharacteristics(ref sMsg);
                    // A non-1 result is raised as an exception so it reaches the same
                    // log-and-message handling as other failures.
                    if (iRes != 1) throw new Exception(sMsg);

                    

                    // Outside task-related mode, the focused row of the grid's focused view is
                    // explicitly selected in gvDocuments.
                    if (eCallFrom != CEnum.MultipleDocumentAccessMode.TASKREL_DOCUMENT)
                    {
                        //temo fix for selecting focused row handle 
                        DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
                        oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView;
                        if (oGridView != null)
                        {
                            int iRowHandle = oGridView.FocusedRowHandle;
                            gvDocuments.SelectRow(iRowHandle);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Logging has its own try so a logging failure cannot stop the user message that
                // follows.
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch {;}

                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2223"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                oDoc = null;
            }

           
        }
        #endregion

        #region "CREATECUSTOMCHARCOLUMN"
        /// <summary>
        /// Returns 1 on success, including when the work was already done earlier. On failure it
        /// returns -1 and puts the message in rsErr, which is left untouched on success.
        /// </summary>
        private int CreateCustomCharColumn(int iSelectedDocGenealogyID, DataRow oRowCommon, ref string rsErr)
        {
            int iRetValue = -1;
            int iColCnt = 0;
            string sMsg = string.Empty;

            DocumentTools ocustomtools = new DocumentTools(ref oTools);
            try
            {
                if (iAlreadyAddedCustom == 0)
                {
                    DataSet oDsCustomChar1 = new DataSet();
                    string sDocGeneologyIDs = string.Empty;

                    sDocGeneologyIDs = iSelectedDocGenealogyID.ToString();

                    // The single genealogy ID is passed as a string list of one. Any result other
                    // than 1 is raised with the returned message.
                    iRetValue = ocustomtools.GetCustomCharacteristics(ref oDsCustomChar1, sDocGeneologyIDs, 0, ref sMsg);

                    if (iRetValue != 1) throw new Exception(sMsg);
                    // iUpdateCustomMode becomes 1 after a successful load, even when no
                    // characteristics come back.
                    iUpdateCustomMode = 1;

                    if (oDsCustomChar1 != null && oDsCustomChar1.Tables.Count > 0 && oDsCustomChar1.Tables[0].Rows.Count > 0)
                    {
                        if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0)
                        {
                            // Only the first fetched row's OBJ_TYPE_ID is checked. If
                            // oDsCustomChar already has rows of that type, nothing is merged, so
                            // characteristics of one object type are not added twice.
                            DataRow[] drFType = oDsCustomChar.Tables[0].Select("OBJ_TYPE_ID=" + Convert.ToInt32(oDsCustomChar1.Tables[0].Rows[0]["OBJ_TYPE_ID"].ToString()).ToString());

                            if (drFType.Length == 0)
                            {
                                oDsCustomChar.Merge(oDsCustomChar1.Tables[0]);
                                oDsCustomChar.AcceptChanges();
                            }
                        }
                        else
                        {
                            // When oDsCustomChar has no rows yet, the fetched table is merged
                            // without the type check.
                            oDsCustomChar.Merge(oDsCustomChar1.Tables[0]);
                            oDsCustomChar.AcceptChanges();
                        }
                    }


                    // Columns are built only when a common row is supplied and no grid columns
                    // have been collected yet, so a later call with an existing collection adds
                    // none.
                    if (oRowCommon != null && GridColCollection.Count == 0)
                    {
                        if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0)
                        {
                            foreach (DataRow dr in oDsCustomChar.Tables[0].Rows)
                            {
                                // Characteristics whose field already exists in the common row's
                                // table are skipped, so existing data columns are not duplicated.
                                if (oRowCommon.Table.Columns.Contains(dr["FIELD_NAME"].ToString()) == false)
                                {
                                    GridCol = new GridColumn();
                                    GridCol.Caption = dr["CHAR_NAME"].ToString();
                                    GridCol.FieldName = dr["FIELD_NAME"].ToString();
                                    // Column names are the fixed prefix plus the trimmed field
                                    // name, for example prefix + "F1" for field "F1 ".
                                    GridCol.Name = "tlcChar_1" + dr["FIELD_NAME"].ToString().Trim();
                                    GridCol.OptionsColumn.AllowEdit = false;
                                    GridCol.OptionsFilter.AllowFilter = false;
                                    // New characteristic columns start hidden, read-only,
                                    // unfilterable and 100 wide.
                                    GridCol.Visible = false;
                                    GridCol.VisibleIndex = -1;
                                    GridCol.Width = 100;
                                    GridColCollection.Add(GridCol);
                                    iColCnt = iColCnt + 1;

                                    string sFieldName = dr["FIELD_NAME"].ToString();

                                    // Columns.Add with only a name creates a string column, so
                                    // characteristic values are held as text in the grid table.
                                    if (oDsGrid.Tables["Documents"].Columns.Contains(sFieldName) == false)
                                        oDsGrid.Tables["Documents"].Columns.Add(sFieldName);

                                    GridCol = null;

                                    // Only the column created on this pass is added to the view.
                                    GridColumn[] GridColCollectionArray = new GridColumn[] { GridColCollection[GridColCollection.Count - 1] };

                                    // The column goes to the task-related view in TASKREL_DOCUMENT
                                    // mode and to the documents view otherwise. Each view is
                                    // refreshed right after.
                                    if (eCallFrom == CEnum.MultipleDocumentAccessMode.TASKREL_DOCUMENT)
                                    {
                                        gvTaskrelDocuments.Columns.AddRange(GridColCollectionArray);
                                        gvTaskrelDocuments.RefreshData();
                                    }
                                    else
                                    {
                                        gvDocuments.Columns.AddRange(GridColCollectionArray);
                                        gvDocuments.RefreshData();
                                    }
                                }
                            }
                        }
                        oDsGrid.AcceptChanges();


                        
                    }
                    // The flag is set even when no columns were created, for example when
                    // oRowCommon is null, so later calls neither reload nor rebuild.
                    iAlreadyAddedCustom = 1;
                }
                iRetValue = 1;
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch {;}

                iRetValue = -1;
                // Only the exception's message is returned to the caller; the full text goes to
                // the error log above.
                rsErr = Ex.Message;
            }
            finally
            {
                ocustomtools = null;
            }
            return iRetValue;
        }
        #endregion

    }
}
