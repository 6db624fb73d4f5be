/*
 * Fills the bulk document grid's auto-complete combo with LOV display values, opens the LOV and
 * Wrench LOV pickers for the focused grid column, writes the picked values into every selected
 * document row, and saves or restores the grid layout. LoadLov runs the LOV query through
 * oTools.GetData, merges the result into oDsCustomLovValues and copies the distinct LOV_DISPLAY
 * texts into rpiComboAuto; ShowLovValues calls it once its picker closes with OK. Both picker
 * methods read the focused column's FieldName and call PostEditor before the modal dialog opens,
 * then write back through GetDataRow for each selected row handle. Layout state is kept in XML
 * files under oTools.LocalUserAppDataPath\Cache and in iUpdateCustomMode, which
 * UpdateViewToolStrip mirrors onto the three view menu items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;
using CustomProperties;
using System.Diagnostics;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Linq;
using Utilities;
using System.IO;
using DevExpress.XtraEditors.Repository;

namespace Document
{
    public partial class frmBulkDocumentHandling : Form
    {
        #region "Private Methods"
        /// <summary>
        /// Returns -1 only when an exception was caught and logged; otherwise it returns 1, because
        /// iRetVal is overwritten at the end whatever GetData returned, and any GetData error text
        /// is left in sErr for the caller.
        /// </summary>
        private int LoadLov(int iClassId, int iCharId, bool bRefresh, ref string sErr)
        {
            int iRetVal = -1;
            string strMyMessage = string.Empty;
            string[] asFailedStatement = new string[1];
            DataRow[] selectedRows = null;
            DataSet ds = new DataSet();
            DataRow[] drLov1 = null;
            string LOVValues = string.Empty;
            List<object> lstLovItems = new List<object>();

            try
            {
                // A new DataSet is created on every call, so rows merged for an earlier class or
                // characteristic do not carry over into this one.
                oDsCustomLovValues = new DataSet();

                if (selectedRows == null || selectedRows.Length.Equals(0) || bRefresh)
                {
                    // With bRefresh false, the whole LOV set for the class and characteristic is
                    // loaded, narrowed by the project and folder links described in the query
                    // below.
                    if (!bRefresh)
                    {
                        // Placeholders are {0} iFolderID, {1} iCharId, {2} iClassId and {3}
                        // iOrderId. The first three OUTER APPLY blocks test whether any LOV of
                        // this class and characteristic is linked to both the project and the
                        // folder, to the project only, or to the folder only. The WHERE clause
                        // then keeps the first applicable group: LOVs linked to both; else
                        // project-linked ones when there are no folder links; else folder-linked
                        // ones when there are no project links; else every LOV with LOV_ID above
                        // 0.
                        asFailedStatement[0] = string.Format(@"*, SELECT DISTINCT PRJ_FLD_EXITS.CNT PRJ_FLD_EXITS, PRJ_EXITS.CNT PRJ_EXITS, FLD_EXITS.CNT FLD_EXITS,CLOV.LOV_ID,CLOV.CLASS_ID,CLOV.CHAR_ID,CLOV.LOV_VALUE,CLOV.LOV_DISPLAY,CLOV.LOV_DESCRIPTION,0 AS SELECTED,0  AS LOGIC FROM CUSTOM_LOV_MSTR CLOV  
                                   OUTER APPLY( 
                                         SELECT DISTINCT 1 AS CNT, CPL.ORDER_ID, CFL.FOLDER_ID FROM CUSTOM_LOV_MSTR CLM  
                                         INNER JOIN CUSTOM_PROJECT_LOV CPL ON CPL.LOV_ID = CLM.LOV_ID AND CPL.ORDER_ID = {3}
                                         INNER JOIN PERSONAL_FOLDER_CUSTOM_CHAR_LOV  CFL ON CLM.LOV_ID = CFL.LOV_ID AND CFL.FOLDER_ID = {0}
                                         WHERE CLM.CLASS_ID = {2}   AND CLM.CHAR_ID ={1}
                                    )PRJ_FLD_EXITS  
                                    OUTER APPLY( 
                                        SELECT DISTINCT 1  AS CNT, CPL.ORDER_ID FROM CUSTOM_LOV_MSTR CLM  
                                        INNER JOIN CUSTOM_PROJECT_LOV CPL ON CPL.LOV_ID = CLM.LOV_ID AND CPL.ORDER_ID = {3}
                                        WHERE CLM.CLASS_ID = {2}   AND CLM.CHAR_ID = {1}
                                    )PRJ_EXITS  
                                    OUTER APPLY(  
                                        SELECT DISTINCT 1  AS CNT, CFL.FOLDER_ID FROM  PERSONAL_FOLDER_CUSTOM_CHAR_LOV  CFL 
                                        INNER JOIN CUSTOM_LOV_MSTR CL ON  CL.LOV_ID=CFL.LOV_ID
                                        WHERE CL.CLASS_ID = {2} AND CL.CHAR_ID ={1}  AND CFL.FOLDER_ID = {0}
                                    )FLD_EXITS  
                                    OUTER APPLY(  
                                        SELECT  CLM.LOV_ID, CPL.ORDER_ID, CFL.FOLDER_ID  FROM CUSTOM_LOV_MSTR CLM  
                                        INNER JOIN CUSTOM_PROJECT_LOV CPL ON CPL.LOV_ID = CLM.LOV_ID AND CPL.ORDER_ID = {3}
                                        INNER JOIN PERSONAL_FOLDER_CUSTOM_CHAR_LOV  CFL ON CLM.LOV_ID = CFL.LOV_ID AND CFL.FOLDER_ID = {0}
                                        WHERE CLM.CLASS_ID = {2}  AND CLM.CHAR_ID =  {1}   AND CLOV.LOV_ID = CLM.LOV_ID  
                                    )PRJ_FLD_LOV  
                                    OUTER APPLY(  
                                       SELECT   CLM.LOV_ID, ORDER_ID FROM CUSTOM_LOV_MSTR CLM  
                                       INNER JOIN CUSTOM_PROJECT_LOV CPL ON CPL.LOV_ID = CLM.LOV_ID AND CPL.ORDER_ID  =  {3}
                                       WHERE CLM.CLASS_ID =   {2}  AND CLM.CHAR_ID =   {1}  AND CLOV.LOV_ID = CLM.LOV_ID  
                                   )PRJ_LOV  
                                   OUTER APPLY(  
                                       SELECT   CFL.LOV_ID, FOLDER_ID FROM  PERSONAL_FOLDER_CUSTOM_CHAR_LOV  CFL  
                                        INNER JOIN CUSTOM_LOV_MSTR CL ON  CL.LOV_ID=CFL.LOV_ID
                                       WHERE CL.CLASS_ID = {2}  AND CL.CHAR_ID = {1}  AND CFL.FOLDER_ID =   {0}  AND CFL.LOV_ID = CLOV.LOV_ID  
                                   )FLD_LOV  
                                       WHERE CLOV.CLASS_ID =   {2}  AND CLOV.CHAR_ID = {1}
                                       AND (  
                                                (ISNULL(PRJ_FLD_EXITS.CNT, 0) = 1 AND PRJ_FLD_LOV.LOV_ID = CLOV.LOV_ID)  
                                                OR  
                                                (ISNULL(PRJ_FLD_EXITS.CNT, 0) <> 1 AND ISNULL(FLD_EXITS.CNT, 0) <> 1 AND ISNULL(PRJ_EXITS.CNT, 0) = 1 AND PRJ_LOV.LOV_ID = CLOV.LOV_ID)  
                                                OR  
                                                (ISNULL(PRJ_FLD_EXITS.CNT, 0) <> 1 AND ISNULL(PRJ_EXITS.CNT, 0) <> 1 AND ISNULL(FLD_EXITS.CNT, 0) = 1 AND FLD_LOV.LOV_ID = CLOV.LOV_ID)  
                                                OR  
                                                (ISNULL(PRJ_FLD_EXITS.CNT, 0) <> 1 AND ISNULL(PRJ_EXITS.CNT, 0) <> 1 AND ISNULL(FLD_EXITS.CNT, 0) <> 1  
                                                AND CLOV.LOV_ID > 0)  
                                          )"
                        ,iFolderID, iCharId,  iClassId,iOrderId);
                        // GetData fills ds and puts any error text into sErr; its return value is
                        // not checked before ds is read.
                        iRetVal = oTools.GetData(oTools.Native, asFailedStatement, ref ds, ref sErr);
                        if (ds != null && ds.Tables.Count > 0)
                        {
                            oDsCustomLovValues.Merge(ds);
                            // Collapses repeated LOV_DISPLAY texts so each appears once in the
                            // combo, keeping the order in which the rows came back from the query.
                            lstLovItems = (ds.Tables[0].AsEnumerable().Select(myRow => myRow["LOV_DISPLAY"]).Distinct()).ToList<object>();
                            lstLovItems = lstLovItems.ToList<object>();
                        }
                    }
                    else
                    {
                        if (bRefresh && selectedRows != null && selectedRows.Length > 0)
                        {
                            if (selectedRows.Length > 0)
                            {
                                for (int i = 0; i < selectedRows.Length; i++)
                                {
                                    LOVValues += selectedRows[i]["LOV_ID"].ToString() + ",";
                                }
                            }
                            if (LOVValues.Length > 0)
                                LOVValues = LOVValues.Substring(0, LOVValues.Length - 1);
                            asFailedStatement[0] = string.Format(@"*,SELECT LOV_ID,CLASS_ID,CHAR_ID, LOV_DISPLAY AS LOV_DISPLAY, LOV_VALUE, LOV_DESCRIPTION,0 AS SELECTED,0 AS LOGIC 
                                FROM CUSTOM_LOV_MSTR  WHERE LOV_ID NOT IN(" + LOVValues + ") AND CLASS_ID =  {0} And CHAR_ID = {1} order by LOV_VALUE "
                            , iClassId, iCharId);
                            iRetVal = oTools.GetData(oTools.Native, asFailedStatement, ref ds, ref sErr);
                            if (ds != null && ds.Tables.Count > 0)
                            {
                                oDsCustomLovValues.Merge(ds);


                                drLov1 = oDsCustomLovValues.Tables[0].Select(string.Format("CLASS_ID = {0} and CHAR_ID = {1}", iClassId, iCharId), "LOV_VALUE");
                                var resultItems = (from myRow in drLov1.AsEnumerable()
                                                   select myRow["LOV_DISPLAY"]).Distinct();
                                lstLovItems = ((IEnumerable<object>)resultItems).ToList<object>();
                                lstLovItems = lstLovItems.ToList<object>();
                            }
                        }
                    }

                }
                // The PROJECT_ID of the focused document row decides whether the combo is filled
                // at all; if it does not parse, TryParse sets the value to 0, so that row is
                // treated as having no project.
                int iDocrecfolderid = -1;
                var row = ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).GetFocusedDataRow();
                int.TryParse(row["PROJECT_ID"].ToString(), out iDocrecfolderid);

                // For a focused row with a positive project id, the combo is left empty rather
                // than showing the class-wide list.
                if (iDocrecfolderid > 0)
                {
                    rpiComboAuto.Items.Clear();
                }
                else
                {
                    // Items are cleared before AddRange so the combo never holds both the old list
                    // and the new one.
                    if (lstLovItems.Count > 0)
                    {
                        rpiComboAuto.Items.Clear();
                        rpiComboAuto.Items.AddRange(lstLovItems);
                    }
                    else
                    {
                        // An empty result also empties the combo, so values from another column or
                        // row do not remain.
                        if (rpiComboAuto.Items.Count > 0)
                            rpiComboAuto.Items.Clear();
                    }
                }
                iRetVal = 1;
            }
            catch (Exception ex)
            {
                // Logging sits in its own try so a failure while logging cannot escape the
                // handler.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " " + "Document" + "");
                }
                catch { }
                iRetVal = -1;
            }
            finally
            {
                // Only the local references are released; the merged rows stay reachable through
                // oDsCustomLovValues.
                ds = null;
                lstLovItems = null;
                asFailedStatement = null;
            }
            return iRetVal;
        }

        /// <summary>
        /// Opens the Wrench LOV search for the current class and characteristic and, on OK, writes
        /// the single value it returns into the focused column of every selected row.
        /// </summary>
        private void ShowWrenchLovValues()
        {
            DataRow[] selectedRows = null;
            string strFieldname = string.Empty;
            DataRow dr = null;
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
            try
            {
                // The field name is read and PostEditor is called before the modal dialog opens,
                // so text still in the cell editor is committed to the row before it is
                // overwritten.
                strFieldname = ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).FocusedColumn.FieldName;
                ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).PostEditor();
                frmSearchWrenchLOV frmSearch = new frmSearchWrenchLOV(ref oTools, this.iCurClassId, this.icurCharId);
                frmSearch.StartPosition = FormStartPosition.CenterScreen;
                frmSearch.ShowDialog();
                if (frmSearch.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    foreach (int row in ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).GetSelectedRows())
                    {
                        dr = ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).GetDataRow(row);
                        dr[strFieldname] = frmSearch.sSelectedValue;
                    }

                    oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)this.grdDocuments.FocusedView;
                    // The open cell editor is given the same text that was written to the rows, so
                    // what the editor shows matches the row value.
                    if (oGridView != null && oGridView.ActiveEditor != null)
                    {
                        oGridView.ActiveEditor.Text = frmSearch.sSelectedValue;
                    }
                }

                // AcceptChanges runs whether or not the dialog returned OK, marking every row of
                // oDsGrid as unchanged.
                this.oDsGrid.AcceptChanges();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }
                // Unlike the other handlers here, this one also warns the user, but only when the
                // exception carries non-blank text.
                if (ex.Message.ToString().Trim().Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Does nothing in Task mode. Otherwise it reads the focused LOV cell, looks up the
        /// matching LOV rows, opens frmSearchLOV with them, and on OK writes the chosen displays
        /// and ids into every selected row. Every error is logged and not shown to the user.
        /// </summary>
        private void ShowLovValues()
        {
            DataTable dttblExisting = new DataTable();
            DataTable dttblList = new DataTable();
            string strFieldname = string.Empty;
            Custom oCObjType = null;
            string strLovValues = string.Empty;
            string strLovDisplay = string.Empty;
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
            DataRow dr = null;
            int iSelectedGenoKey = 0;
            int ProjectId = 0;
            bool bWrenchStatus = false;

            try
            {
                if (eCallFrom != WBizLogics.CEnum.MultipleDocumentAccessMode.Task)
                {
                    strFieldname = ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).FocusedColumn.FieldName;
                    ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).PostEditor();

                    foreach (int row in ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).GetSelectedRows())
                    {
                        dr = ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).GetDataRow(row);
                        // Each pass overwrites the display text, genealogy key and project id, so
                        // the last selected row wins; with rows 3 and 5 selected, the values from
                        // row 5 drive the lookup and the dialog.
                        strLovDisplay = dr[strFieldname].ToString();
                        try
                        {
                            if (dr != null)
                            {
                                // Conversion errors are swallowed here, so a failing row keeps the
                                // values read from the previous row.
                                iSelectedGenoKey = oTools.ConvertToInt(dr["DOCUMENT_GENEALOGYID"].ToString());
                                ProjectId = oTools.ConvertToInt(dr["PROJECT_ID"].ToString());
                            }
                        }
                        catch { }
                    }
                    // The Wrench check runs only when IntegrateWrenchDrive is exactly 1; otherwise
                    // bWrenchStatus stays false.
                    if (oTools.IntegrateWrenchDrive == 1)
                    {
                        CheckWrenchDriveStatus(iSelectedGenoKey, ref bWrenchStatus);
                    }
                    string strFormColumn = oTools.CompileSQL(strLovDisplay);
                    if (strFormColumn.Contains(","))
                    {
                        // Turns a multi-value cell into several quoted items inside the IN list
                        // below; a cell text of A,B becomes A','B, which the query wraps as
                        // N'A','B'.
                        strFormColumn = strFormColumn.Replace(",", "','");
                    }
                    if (dttblExisting != null)
                        dttblExisting.Rows.Clear();
                    string[] strSQL = new string[1];

                    DataSet coDs = new DataSet();
                    string strError = string.Empty;
                    // Placeholders are {0} icurCharId, {1} iCurClassId, {2} the quoted display
                    // list, {3} ProjectId, {4} iSelectedGenoKey matched as OBJ_TYPE_ID, and {5}
                    // iFolderID. The LEFT JOINs keep LOV rows that have no project or folder link.
                    strSQL[0] = string.Format(
                        @"*,SELECT CLM.CHAR_ID,CLM.CLASS_ID,CLM.LOV_ID,CLM.LOV_VALUE,CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY,CPV.ORDER_ID
                                            FROM CUSTOM_LOV_MSTR CLM
                                            INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID = CLM.CHAR_ID
                                            INNER JOIN CUSTOM_CLASS_MSTR CCM ON CCM.CLASS_ID = CLM.CLASS_ID
                                            INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CL ON CL.CLASS_ID=CLM.CLASS_ID AND CL.OBJ_TYPE=0 AND OBJ_TYPE_ID={4}
                                            LEFT JOIN CUSTOM_PROJECT_LOV CPV ON CPV.LOV_ID=CLM.LOV_ID  AND ORDER_ID={3}
                                            LEFT JOIN PERSONAL_FOLDER_CUSTOM_CHAR_LOV CFV ON CFV.LOV_ID=CLM.LOV_ID  AND CFV.FOLDER_ID={5}
                                            WHERE CLM.CHAR_ID={0} AND CLM.CLASS_ID={1} AND CLM.LOV_DISPLAY in (N'{2}')", icurCharId, iCurClassId, strFormColumn, ProjectId, iSelectedGenoKey,iFolderID);
                    // A GetData result below 1 becomes an exception carrying strError, which the
                    // outer catch logs before leaving the method.
                    if (oTools.GetData(oTools.Native, strSQL, ref coDs, ref strError) < 1)
                        throw new ApplicationException(strError);

                    // When no LOV row matches the cell text, dttblExisting stays the empty table
                    // created at the start and is passed to the dialog that way.
                    if ((coDs != null) && (coDs.Tables.Count > 0) && (coDs.Tables[0].Rows.Count > 0))
                    {
                        dttblExisting = coDs.Tables[0].DefaultView.ToTable();
                    }

                    // The dialog receives the class, the characteristic, the rows already in the
                    // cell, the raw IN-list text, the Wrench status, and the project id as
                    // iOrderID, all taken from the last selected row.
                    frmSearchLOV frmSearch = new frmSearchLOV(ref oTools, this.iCurClassId, this.icurCharId, 0, 0, 0, dttblExisting, false);
                    frmSearch.StartPosition = FormStartPosition.CenterScreen;
                    frmSearch.bfromAddDocument = true;
                    frmSearch.sLOVvalues = strFormColumn;
                    frmSearch.WrenchDriveEnabled = bWrenchStatus;
                    frmSearch.GenoKey = iSelectedGenoKey;
                    frmSearch.iOrderID = ProjectId;
                    frmSearch.Folder_ID = this.iFolderID;
                    frmSearch.ShowDialog();
                    // On Cancel the rows are left untouched; the finally block still runs.
                    if (frmSearch.DialogResult != DialogResult.OK)
                        return;
                    else
                    {
                        // Refreshes the combo items for the same class and characteristic; its
                        // return value is ignored, and strLovValues is later reused for the
                        // CollectingCustomLovs error text.
                        LoadLov(iCurClassId, icurCharId, false, ref strLovValues);

                        DataSet oDsCustomLov = frmSearch.coDs;
                        if (oDsCustomLov.Tables.Count > 0 && oDsCustomLov.Tables[0].Rows.Count > 0)
                        {
                            this.oDsCustomLov = null;
                            string strLovValue = string.Empty;
                            string strLovDisplays = string.Empty;
                            string LOVIDs = string.Empty;
                            // Builds comma-joined lists in the same row order; picked rows with
                            // LOV_ID 4 and 9 displaying Red and Blue give strLovDisplays
                            // "Red,Blue" and LOVIDs "4,9".
                            for (int i = 0; i < oDsCustomLov.Tables[0].Rows.Count; i++)
                            {
                                if (strLovValue.Length > 0)
                                    strLovValue += ",";
                                strLovValue += oDsCustomLov.Tables[0].Rows[i]["LOV_VALUE"].ToString();
                                if (strLovDisplays.Length > 0)
                                    strLovDisplays += ",";
                                strLovDisplays += oDsCustomLov.Tables[0].Rows[i]["LOV_DISPLAY"].ToString();
                                if (LOVIDs.Length > 0)
                                    LOVIDs += ",";
                                LOVIDs += oDsCustomLov.Tables[0].Rows[i]["LOV_ID"].ToString();

                            }

                            strFieldname = ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).FocusedColumn.FieldName;
                            foreach (int row in ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).GetSelectedRows())
                            {
                                dr = ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).GetDataRow(row);
                                dr[strFieldname] = strLovDisplays;
                                // A companion column named after the field plus _LOV_ID is added
                                // to the Documents table the first time it is needed, then each
                                // selected row gets the id list alongside its display list.
                                if (!this.oDsGrid.Tables["Documents"].Columns.Contains(strFieldname + "_LOV_ID"))
                                    this.oDsGrid.Tables["Documents"].Columns.Add(strFieldname + "_LOV_ID", typeof(string));
                                dr[strFieldname + "_LOV_ID"] = LOVIDs;
                            }
                            if (oCObjType == null)
                                oCObjType = new CustomProperties.Custom(ref oTools);
                            // oDsCustomLov was set to null just above, so CollectingCustomLovs
                            // fills it anew from the picked rows; a -1 result becomes an exception
                            // whose message is the text it left in strLovValues.
                            if (oCObjType.CollectingCustomLovs(ref this.oDsCustomLov, oDsCustomLov, this.icurCharId, false, ref strLovValues, this.iCurClassId) == -1)
                                throw new Exception(strLovValues);

                            oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)this.grdDocuments.FocusedView;
                            if (oGridView != null && oGridView.ActiveEditor != null)
                            {
                                oGridView.ActiveEditor.Text = strLovDisplays;
                            }
                            this.oDsGrid.AcceptChanges();
                        }
                        else
                        {
                            // With nothing picked, class id 0 is passed instead of iCurClassId.
                            if (oCObjType == null)
                                oCObjType = new CustomProperties.Custom(ref oTools);
                            if (oCObjType.CollectingCustomLovs(ref this.oDsCustomLov, oDsCustomLov, this.icurCharId, false, ref strLovValues, 0) == -1)
                                throw new Exception(strLovValues);
                            strFieldname = ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).FocusedColumn.FieldName;
                            foreach (int row in ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).GetSelectedRows())
                            {
                                dr = ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).GetDataRow(row);

                                // A cell is cleared only if it held text and the dialog's
                                // sLOVvalues came back empty; RefreshEditor then makes the open
                                // editor show the cleared value.
                                if (dr[strFieldname] != System.DBNull.Value && dr[strFieldname].ToString().Length > 0 && frmSearch.sLOVvalues.Length == 0)
                                {
                                    dr[strFieldname] = string.Empty;
                                    ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).RefreshEditor(true);

                                }
                            }

                        }
                        // Rebinds the grid to the Documents view after either branch, so it shows
                        // the rows and columns just changed.
                        this.grdDocuments.DataSource = this.oDsGrid.Tables["Documents"].DefaultView;
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " " + "Document" + "");
                }
                catch { }
            }
            finally { dttblList = null; }
        }

        /// <summary>
        /// Sets bWrenchDriveEnabled to true only when the reported status is above 1 and never sets
        /// it to false, so the caller must pass in its starting value. A status of 1 or below, or
        /// an exception, leaves the flag as it was. The drive app id and name it returns are not
        /// used.
        /// </summary>
        private void CheckWrenchDriveStatus(int iGenoKey, ref bool bWrenchDriveEnabled)
        {
            try
            {
                int iStatus = -1;
                int iDriveAppID = -1;
                string strAppName = string.Empty;
                WrenchDrive.WrenchDrive oWrenchDrive = new WrenchDrive.WrenchDrive(ref oTools);
                oWrenchDrive.CheckWrenchDriveConfigured(iGenoKey, ref iStatus, ref iDriveAppID, ref strAppName);
                if (iStatus > 1)
                    bWrenchDriveEnabled = true;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " " + "Document" + "");
                }
                catch { }
            }
        }

        /// <summary>
        /// Adds a string LOV_VALUE column to the first table only when that table has at least one
        /// row and lacks the column; a null set, a set with no tables or an empty table is left as
        /// it is, and existing rows get DBNull in the new column.
        /// </summary>
        private void GetLovValue(ref DataSet oDsCustomLov)
        {
            try
            {

                if (oDsCustomLov != null && oDsCustomLov.Tables.Count > 0 && oDsCustomLov.Tables[0].Rows.Count > 0 && !oDsCustomLov.Tables[0].Columns.Contains("LOV_VALUE"))
                {
                    oDsCustomLov.Tables[0].Columns.Add("LOV_VALUE", typeof(string));
                }
            }
            finally
            {
            }
        }
        #endregion

        /// <summary>
        /// Acts only when the focused view of grdTask is gvTaskrelDocuments; a click on the
        /// revision column opens ShowRevSeries, and then the editor is posted and the grid
        /// repainted. Any exception is swallowed.
        /// </summary>
        private void gvTaskrelDocuments_Click(object sender, EventArgs e)
        {
            try
            {
                if (grdTask.FocusedView.Name != "gvTaskrelDocuments")
                    return;
                DevExpress.XtraGrid.Views.Base.ColumnView view = null;
                view = grdTask.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView;
                if (view.FocusedColumn.Name == "gcRevisionNumber")
                {
                    ShowRevSeries();
                }

                grdTask.FocusedView.PostEditor();
                this.grdTask.Refresh();
                
            }
            catch
            {
                ;
            }
        }

        /// <summary>
        /// Runs three separate checks against the focused column: revision number, the ICHK check
        /// box, and CHAR_ columns whose read-only state depends on the row. Any exception, such as
        /// a non-numeric ICHK, ends the handler silently.
        /// </summary>
        private void gvDocuments_Click(object sender, EventArgs e)
        {
            try
            {
                if (((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).FocusedColumn.Name == "gcRevNo")
                {
                    ShowRevSeries();
                }

                if (((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).FocusedColumn.Name == "gcIchk")
                {
                    int[] rows = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                    // Requires a selection whose first handle is not negative; negative handles,
                    // such as group rows, carry no data row.
                    if (rows.Length != 0 && (rows[0] >= 0))
                    {
                        DataTable dttbl = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                        dttbl.Rows.Clear();
                        DataRow dr = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(
                                (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).FocusedRowHandle);
                        // Toggles only 0 and 1: 0 becomes 1, 1 becomes 0, and any other number is
                        // left as it is.
                        if (Convert.ToInt32(dr["ICHK"].ToString()) == 0)
                            dr["ICHK"] = 1;
                        else if (Convert.ToInt32(dr["ICHK"].ToString()) == 1)
                            dr["ICHK"] = 0;
                        // AcceptChanges followed by RefreshDataSource makes the grid redraw the
                        // new check state without the row being marked modified.
                        this.oDsGrid.AcceptChanges();
                        this.grdDocuments.RefreshDataSource();
                    }
                }

                // A CHAR_ column becomes editable only if oDsCustomChar has a row whose
                // OBJ_TYPE_ID equals the row's DOCUMENT_GENEALOGYID and whose FIELD_NAME equals
                // the focused field; a genealogy id of 15 on CHAR_3 needs a row with 15 and
                // CHAR_3, otherwise the column is read-only.
                if (((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).FocusedColumn.FieldName.Contains("CHAR_"))
                {
                    int iSelectedGenea_id = 0;
                    int[] rows = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                    DataRow[] dr = new DataRow[1];
                    // Uses the first selected row rather than the focused one; with no selection,
                    // rows[0] throws and the column's read-only state stays unchanged.
                    dr[0] = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(rows[0]);
                    int.TryParse(dr[0]["DOCUMENT_GENEALOGYID"].ToString(), out iSelectedGenea_id);
                    if (this.oDsCustomChar.Tables[0].AsEnumerable().Any(row => iSelectedGenea_id == row.Field<int>("OBJ_TYPE_ID")))
                    {
                        DataRow[] ObjectClassDataRows = this.oDsCustomChar.Tables[0].Select("OBJ_TYPE_ID = " + iSelectedGenea_id.ToString());
                        if (ObjectClassDataRows.AsEnumerable().Any(row => ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).FocusedColumn.FieldName == row.Field<string>("FIELD_NAME")))
                        {
                            ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).FocusedColumn.OptionsColumn.ReadOnly = false;
                        }
                        else
                        {
                            ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).FocusedColumn.OptionsColumn.ReadOnly = true;
                        }
                    }
                    else
                        ((DevExpress.XtraGrid.Views.Base.ColumnView)gvDocuments).FocusedColumn.OptionsColumn.ReadOnly = true;
                }
            }
            catch
            {
                ;
            }
        }

        private void tsiChooseColumns_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the column chooser of whichever grid the current mode shows: gvTask in
                // Task mode, gvDocuments otherwise.
                if (eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.Task)
                {
                    this.gvTask.ColumnsCustomization();
                }
                else
                {
                    this.gvDocuments.ColumnsCustomization();
                }
            }
            catch (Exception ex)
            { ;}
        }

        /// <summary>
        /// Tries the multiple-add layout file first, and in that case takes iUpdateCustomMode from
        /// oTools.iBulkAddView, or returns at once in Task mode without restoring anything. If that
        /// file is absent it falls back to the saved view file; when neither exists, it deletes the
        /// user's BULK_ADD row from WS_USER_DEFAULT_VIEWS. Both fallback paths reset
        /// iBulkUpdateView to 0. Any exception, including a failed delete, is swallowed.
        /// </summary>
        private void GetView()
        {
            try
            {
                string sMessage = "";
                String[] strSQLArr = new String[1];
                String[] strParaArr = new String[1];
                string xmlpathMult = oTools.LocalUserAppDataPath + "\\Cache\\CurrentMultipleAddUiLayOut.xml";

                if (System.IO.File.Exists(xmlpathMult))
                {
                    if (eCallFrom != WBizLogics.CEnum.MultipleDocumentAccessMode.Task)
                        this.iUpdateCustomMode = oTools.iBulkAddView;
                    else
                        return;

                    this.gvDocuments.RestoreLayoutFromXml(xmlpathMult);
                    if (this.iUpdateCustomMode == 1)
                    {
                        this.tbnUpdateCustom.Text = "Switch to Normal View";
                    }
                }
                else
                {
                    String xmlpath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentMultipleAddUiView.xml";
                    if (System.IO.File.Exists(xmlpath))
                    {
                        this.gvDocuments.RestoreLayoutFromXml(xmlpath);
                    }
                    else
                    {
                        // Single quotes in the login name are doubled so it stays one literal
                        // (ab'c becomes ab''c), and a null name becomes an empty string.
                        strParaArr[0] = "DELETE FROM  WS_USER_DEFAULT_VIEWS WHERE TYPE=" + (Convert.ToInt32(WBizLogics.CEnum.ViewType.BULK_ADD)).ToString() + " AND LOGIN_NAME =  N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";

                        if (!(oTools.ExecuteSQL(oTools.Native, strParaArr, ref strSQLArr, ref sMessage) == 1))
                            throw new Exception(sMessage);
                    }

                    oTools.iBulkUpdateView = 0;
                }
            }
            catch (Exception ex)
            { ;}
        }

        private void tsiSaveView_Click(object sender, EventArgs e)
        {
            saveView();
        }

        /// <summary>
        /// Writes the current layout to CurrentMultipleAddUiView.xml, the same file GetView falls
        /// back to, and then hands that path to frmSaveView as a BULK_ADD UI view that is not the
        /// default. sErrs holds the file path, not error text. Errors are swallowed.
        /// </summary>
        private void saveView()
        {
            string sErrs = "";
            int iType = -1;
            int iViewcase = -1;
            int isDefaultView = 0;
            int iTab = 0;
            try
            {
                iType = (int)WBizLogics.CEnum.ViewType.BULK_ADD;
                sErrs = oTools.LocalUserAppDataPath + "\\Cache\\CurrentMultipleAddUiView.xml";
                this.gvDocuments.SaveLayoutToXml(sErrs);
                iViewcase = (int)WBizLogics.CEnum.ViewCase.UI;
                frmSaveView objfrmSaveView = new frmSaveView(ref oTools, iTab, iViewcase, iType, sErrs, isDefaultView);
                objfrmSaveView.ShowDialog();
                UpdateViewToolStrip();
            }
            catch { }

        }





        /// <summary>
        /// Calls ViewCreation to change the view mode, then syncs the menu checks with the
        /// resulting iUpdateCustomMode.
        /// </summary>
        private void tbnUpdateCustom_Click(object sender, EventArgs e)
        {
            ViewCreation();
            UpdateViewToolStrip();
        }

        private void tsiNormalView_Click(object sender, EventArgs e)
        {
            // Switches only when the custom view is active, so clicking Normal View while already
            // in it does nothing.
            if (iUpdateCustomMode == 1) tbnUpdateCustom_Click(sender, e);
        }

        private void tsiCustomAttributeView_Click(object sender, EventArgs e)
        {
            // Switches only from the normal view, so clicking Custom Attribute View while already
            // in it does nothing.
            if (iUpdateCustomMode == 0) tbnUpdateCustom_Click(sender, e);
        }

        private void UpdateViewToolStrip()
        {
            // Modes 0, 1 and 2 each check exactly one item; any other value leaves all three
            // unchecked.
            tsiNormalView.Checked = iUpdateCustomMode == 0;
            tsiCustomAttributeView.Checked = iUpdateCustomMode == 1;
            tsiAdvancedView.Checked = iUpdateCustomMode == 2;
        }
    }
}
