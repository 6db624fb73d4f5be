/*
 * Provides the form's handlers for picking one order, switching to template mode, editing a grid
 * of advanced numbering rules, previewing how a file name splits into document properties, and
 * applying generated numbers to input rows. The rule rows live in the shared dataset
 * oDsADNumbering. LoadAdvanceNumberingValues fills it from the database, the tab change handler
 * may refill it from an XML cache, the add and Enter-key handlers append to it, and previewResult
 * passes it with a file name to DocumentTools. ApplyOK works on whichever of three tabs is
 * selected. It first calls a generator method, then copies pre-generated numbers from the second
 * table of the matching update-flag dataset into rows of oDsInput and marks used numbers as
 * assigned. Once a tab has gone through at least one input row, a per-tab flag makes later calls
 * skip that tab.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Shared;
using DevExpress.XtraEditors;
using System.Linq;

namespace Document
{
    public partial class frmDocumentNumberGeneration : Form
    {
        #region Events


        /// <summary>
        /// Opens the order search through CommomSearch.Get_Order. When the search returns 1 with at
        /// least one row, the first row's ORDER_NO goes into txtOrderID.Text and its trimmed
        /// ORDER_ID into the Tag. If the search yields nothing, the box keeps its earlier value.
        /// Errors are only logged, and the inner try keeps a failing logger from leaving the
        /// handler.
        /// </summary>
        private void btnSingleDocNumGen_Click(object sender, EventArgs e)
        {
            // dsOrder starts null and is passed by ref, so the null check below also covers a
            // search that fills nothing.
            DataSet dsOrder = null;
            try
            {
                Search.CommomSearch objCommomSearch = new Search.CommomSearch(ref oTools);
                iRet = objCommomSearch.Get_Order(ref dsOrder, false, ref sErr, "", false);
                if (iRet == 1 && dsOrder != null && dsOrder.Tables.Count > 0 && dsOrder.Tables[0].Rows.Count > 0)
                {
                    txtOrderID.Text = dsOrder.Tables[0].Rows[0]["ORDER_NO"].ToString();
                    // Text shows the order number while Tag keeps the order key.
                    // btnSingleDocClear_Click resets both.
                    txtOrderID.Tag = dsOrder.Tables[0].Rows[0]["ORDER_ID"].ToString().Trim();
                }

                if (txtOrderID.Text != string.Empty)
                {
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnSingleDocNumGen_Click", Name, " Document");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Clears both the text and the Tag, so no order key is left behind once the number is
        /// wiped.
        /// </summary>
        private void btnSingleDocClear_Click(object sender, EventArgs e)
        {
            try
            {
                txtOrderID.Text = "";
                txtOrderID.Tag = "";
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnSingleDocNumGen_Click", Name, " Document");
                }
                catch
                {
                }
            }
        }
        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }
        private void grSheetNo_Enter(object sender, EventArgs e)
        {

        }
        private void label4_Click(object sender, EventArgs e)
        {

        }
        private void label5_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Enables the template box and its clear and generate buttons when the option becomes
        /// checked. Unchecking does nothing here, so these controls stay enabled until other code
        /// disables them.
        /// </summary>
        private void optionDocumentTemplate_CheckedChanged(object sender, EventArgs e)
        {
            if (optionDocumentTemplate.Checked == true)
            {
                txtTemplate.Enabled = true;
                btnClear.Enabled = true;
                btnDocNumGen.Enabled = true;
            }
        }
        /// <summary>
        /// Repeats the enabling done on CheckedChanged, and also enables label3 and chkCanChange
        /// and disables the two file text boxes.
        /// </summary>
        private void optionDocumentTemplate_Click(object sender, EventArgs e)
        {
            if (optionDocumentTemplate.Checked == true)
            {
                txtTemplate.Enabled = true;
                // If a template is already entered, chkCanChange is reset to false. With an empty
                // template box its state is left alone.
                if (txtTemplate.Text.Length > 0) chkCanChange.Checked = false;
                btnClear.Enabled = true;
                btnDocNumGen.Enabled = true;
                label3.Enabled = true;
                chkCanChange.Enabled = true;
                txtFile.Enabled = false;
                txtFileProject.Enabled = false;
            }
        }
        private void optChatProject_CheckedChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Runs on every tab switch, but does work only when the advanced options tab becomes
        /// selected and cacheOptions is set. It then reloads the rule rows from
        /// AdvancedNumberingCache.xml in the application base directory. Any exception is
        /// swallowed, so a malformed file leaves the grid unchanged. A missing file is skipped by
        /// the File.Exists check.
        /// </summary>
        private void tbDocumentNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sPath = string.Empty;
            DataSet dsCache = new DataSet();


            try
            {
                if (tbDocumentNumber.SelectedTab == tbAdvancedOptions)
                {
                    if (cacheOptions)
                    {
                        sPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AdvancedNumberingCache.xml");
                        if (File.Exists(sPath))
                        {
                            // ReadXml infers the schema from the file, so the cached table can
                            // have a different set of columns from oDsADNumbering.
                            dsCache.ReadXml(sPath);
                            if (dsCache != null && dsCache.Tables.Count > 0 && dsCache.Tables[0].Rows.Count > 0)
                            {
                                // Clone copies only the schema. The dataset is therefore emptied
                                // before the refill, and any rows loaded from the database are
                                // dropped.
                                oDsADNumbering = oDsADNumbering.Clone();
                                DataRow dr = null;
                                foreach (DataRow drData in dsCache.Tables[0].Rows)
                                {
                                    dr = oDsADNumbering.Tables[0].NewRow();
                                    // Values are copied by column name, only for columns both
                                    // tables share. Columns absent from the XML stay DBNull in the
                                    // new row, and extra XML columns are ignored. For example, a
                                    // cache holding only GENO_KEY and POSITION_FROM fills those
                                    // two, and Condition, IIS and TTO stay empty.
                                    foreach (DataColumn dc in oDsADNumbering.Tables[0].Columns)
                                    {
                                        if (dsCache.Tables[0].Columns.Contains(dc.ColumnName))
                                        {
                                            dr[dc.ColumnName] = drData[dc.ColumnName];
                                        }
                                    }
                                    oDsADNumbering.Tables[0].Rows.Add(dr);
                                }
                                // Rebinding is required because Clone created a new table object,
                                // and the grid still shows the old table's view until this line.
                                grdAdNumdering.DataSource = oDsADNumbering.Tables[0].DefaultView;
                                grdAdNumdering.Refresh();
                                grdAdNumdering.RefreshDataSource();
                            }
                        }
                    }
                }
            }
            catch(Exception ex) 
            {
            
            }
        }

        /// <summary>
        /// Queries DP_LEVEL_DOC_AD_NUMBER_OPTION for the rules of iGenoKey into oDsADNumbering and
        /// binds the grid to the first table. If any rule exists, it selects the advanced tab. A
        /// failed query or a missing table is logged and shown in a message box.
        /// </summary>
        private void LoadAdvanceNumberingValues()
        {
            string[] sSQLs = new string[1];
            string sErr = string.Empty;
            try
            {

                // In default-properties mode, the key comes from GENO_KEY in the first input row.
                // If that text is not a whole number, TryParse writes 0 into iGenoKey, and the
                // query then filters on GENO_KEY = 0. Outside this mode, iGenoKey keeps whatever
                // value it already holds.
                if (bIsFromDefaultproperties)
                {
                    if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                    {
                        Int32.TryParse(oDsInput.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                    }
                }

                // The CASE expressions turn stored zeros in NUMBER_FROM, NUMBER_TO and
                // NUMBER_LENGTH into NULL, so those cells show blank rather than 0. IIS, TTO and
                // Condition are constant text columns ("Is", "To", "AND") that the add handlers
                // also fill for new rows.
                sSQLs[0] = "*, SELECT GENO_KEY,OBJECT_PROPERTIES,CASE  NUMBER_FROM WHEN 0 THEN NULL ELSE NUMBER_FROM END NUMBER_FROM,CASE  NUMBER_TO WHEN 0 THEN NULL ELSE NUMBER_TO END NUMBER_TO,CASE NUMBER_LENGTH WHEN 0 THEN NULL ELSE NUMBER_LENGTH END NUMBER_LENGTH , LAST_EDITED_BY , LAST_EDITED_ON ,POSITION_FROM,POSITION_TO,'Is' IIS,'To' TTO,'AND' Condition   FROM DP_LEVEL_DOC_AD_NUMBER_OPTION WHERE GENO_KEY = " + iGenoKey.ToString();
                
                // Only a return of 1 from GetData counts as success. Any other value raises sErr
                // as the exception message, which the catch below logs and shows.
                if (oTools.GetData(oTools.Native, sSQLs, ref oDsADNumbering, ref sErr) == 1)
                {
                    if (oDsADNumbering != null && oDsADNumbering.Tables.Count > 0)
                        grdAdNumdering.DataSource = oDsADNumbering.Tables[0].DefaultView;
                    else
                        throw new System.Exception("Failed to get advanced numbering details.");

                    // Selecting the advanced tab here raises tbDocumentNumber_SelectedIndexChanged
                    // when the tab actually changes. With cacheOptions set and the cache file
                    // present, that handler replaces these database rows with the cached ones.
                    if (oDsADNumbering != null && oDsADNumbering.Tables.Count > 0 && oDsADNumbering.Tables[0].Rows.Count > 0)
                        tbDocumentNumber.SelectedTab = tbAdvancedOptions;
                }
                else
                {
                    throw new System.Exception(sErr);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " " , Name, " Document" );
                }
                catch
                {
                }
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }

        }

        /// <summary>
        /// When Enter is pressed while the focused row is the last one, a new default rule is
        /// appended. For example, with three rows the handles are 0 to 2 and RowCount is 3, so
        /// focus on handle 2 triggers the append. Enter on any other row does nothing. If the rules
        /// table is not loaded, Enter is ignored.
        /// </summary>
        private void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (oDsADNumbering != null && oDsADNumbering.Tables.Count > 0)
                    {
                        if (gvAdvanced.FocusedRowHandle == (gvAdvanced.RowCount - 1))
                        {
                            // The new row gets property DOC_NO, condition AND, number range 1 to 1
                            // and positions 1 to 1. The Is/To connector columns are set so the row
                            // reads like the loaded ones.
                            DataRow drNew = oDsADNumbering.Tables[0].NewRow();
                            drNew["OBJECT_PROPERTIES"] = "DOC_NO";
                            drNew["Condition"] = "AND";
                            drNew["NUMBER_FROM"] = "1";
                            drNew["NUMBER_TO"] = "1";
                            drNew["POSITION_FROM"] = "1";
                            drNew["POSITION_TO"] = "1";
                            drNew["IIS"] = "Is";
                            drNew["TTO"] = "To";
                            oDsADNumbering.Tables[0].Rows.Add(drNew);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", Name, " Document");
                }
                catch
                {
                }
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
        }

        /// <summary>
        /// Appends a default rule no matter which row has focus. It does nothing when the rules
        /// table has not been loaded.
        /// </summary>
        private void btnAADD_Click(object sender, EventArgs e)
        {
            try
            {
                if (oDsADNumbering != null && oDsADNumbering.Tables.Count > 0)
                {
                    DataRow drNew = oDsADNumbering.Tables[0].NewRow();
                    drNew["OBJECT_PROPERTIES"] = "DOC_NO";
                    drNew["Condition"] = "AND";
                    drNew["NUMBER_FROM"] = "1";
                    drNew["NUMBER_TO"] = "1";
                    // POSITION_FROM starts at 0 here, while the Enter-key path uses 1. A value of
                    // 0 is the case in which rpiPositionFrom_SelectedIndexChanged forces
                    // NUMBER_FROM to 0.
                    drNew["POSITION_FROM"] = "0";
                    drNew["POSITION_TO"] = "1";
                    drNew["IIS"] = "Is";
                    drNew["TTO"] = "To";
                    
                    oDsADNumbering.Tables[0].Rows.Add(drNew);
                }
            }
            catch (Exception ex)
            {
                
                
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", Name, " Document");
                }
                catch
                {
                }
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
        }

        /// <summary>
        /// Deletes only the first selected grid row, even when several are selected, and then
        /// commits the dataset.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            int[] iRowHandles=null;
            try
            {
                try
                {  
                    if (oDsADNumbering != null && oDsADNumbering.Tables.Count > 0)
                    {
                        iRowHandles = gvAdvanced.GetSelectedRows();
                        if (iRowHandles !=null && iRowHandles.Length > 0)
                        {
                            // GetSelectedRows returns grid row handles. GetDataRow maps the first
                            // handle to its underlying DataRow, which Delete then marks as
                            // deleted.
                            gvAdvanced.GetDataRow(iRowHandles[0]).Delete();
                        }
                        grdAdNumdering.RefreshDataSource();
                        // AcceptChanges removes the deleted row from the table for good. It also
                        // commits every other pending edit in the dataset, so none of them can be
                        // undone later with RejectChanges.
                        oDsADNumbering.AcceptChanges();
                    }
                   
                }
                catch (Exception ex)
                {

                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", Name, " Document");
                    }
                    catch
                    {
                    }
                    System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);


                }
            }
            finally
            {
                iRowHandles = null;
            }
        }
        /// <summary>
        /// Applies generated numbers for the tab that is selected. It returns -1 if that tab's
        /// generator call does not return 1, and 1 otherwise. If the selected tab has neither
        /// generate option checked, or its flag is already set, nothing changes and 1 is returned.
        /// The document, client and vendor branches follow one pattern with different option
        /// buttons, template boxes, update-flag datasets and target columns. A Convert failure
        /// throws to the caller, because there is no catch here.
        /// </summary>
        private int ApplyOK()
        {

            if (tbDocumentNumber.SelectedTab == tbDocNumber)
            {
                if (bTaskDocNoCreated == false)
                {
                    #region - === Document Number ---

                    // The two modes differ in which input rows they fill and when a number is
                    // marked used. Generate-for-all fills rows with VALUE_CHANGED 1 and marks each
                    // number assigned as soon as it is taken. Generate-and-use fills rows with
                    // VALUE_CHANGED 0 and marks one number after the whole selection has been
                    // filled.
                    if (optGenearateForAll.Checked || optGenerateAndUseForAll.Checked)
                    {
                        // A result other than 1 returns -1 before any input row is touched.
                        iRet = GenerateNewNumberTaskDocForAllFiles();
                        if (iRet != 1) { return -1; }


                        if (iRet == 1)
                        {
                            string sShtNo = txtShtNo.Text;
                            // An empty sheet box falls back to sheet "1".
                            if (sShtNo.Length < 1)
                            {
                                sShtNo = "1";
                            }


                            // For each input row dr, the code sets iProject_id from dr and then
                            // goes over the whole selected set again. The PROJECT_ID filter for
                            // every selected row therefore uses the project of the current outer
                            // row dr.
                            foreach (DataRow dr in oDsInput.Tables[0].Rows)
                            {

                                if (optGenerateAndUseForAll.Checked == true)
                                {
                                    // In generate-and-use mode with sheet numbers checked, every
                                    // input row gets the sheet value, whether or not its value
                                    // changed.
                                    if (chkSheetNo.Checked == true)
                                    {
                                        dr["SHEET_VALUE"] = sShtNo;
                                    }
                                }

                                // A blank PROJECT_NO maps to project -2, so the filter below then
                                // matches only update-flag rows whose PROJECT_ID is -2. A row with
                                // a project number but an empty PROJECT_ID keeps the iProject_id
                                // left by the previous row.
                                if (dr["PROJECT_NO"].ToString() == string.Empty)
                                {
                                    iProject_id = -2;
                                }
                                else
                                {
                                    if (dr["PROJECT_ID"].ToString().Length > 0)
                                    {
                                        iProject_id = Convert.ToInt32(dr["PROJECT_ID"]);
                                    }
                                }

                                DataRow[] oDrSel = null;
                                DataRow[] oDrUpdateFlagSel = null;
                                // The VALUE_CHANGED flag chooses which rows receive numbers: 0 in
                                // generate-and-use mode and 1 in generate mode.
                                if (optGenerateAndUseForAll.Checked) oDrSel = oDsInput.Tables[0].Select("VALUE_CHANGED =0");
                                else oDrSel = oDsInput.Tables[0].Select("VALUE_CHANGED =1");
                                if (oDrSel.Length > 0)
                                {
                                    foreach (DataRow drRow in oDrSel)
                                    {
                                        if (optGenearateForAll.Checked)
                                        {
                                            // Numbers are read from the second table of
                                            // oDsUpdateFlag. If that dataset is missing, has fewer
                                            // than two tables or has an empty second table, DOC_NO
                                            // is left unchanged.
                                            if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 1 && oDsUpdateFlag.Tables[1].Rows.Count > 0)
                                            {
                                                if (txtTemplate.Tag != null && txtTemplate.Tag.ToString().Length > 0)
                                                {
                                                    // The filter picks unassigned numbers for the chosen
                                                    // template and the current project. The Tag must
                                                    // hold integer text, or Convert.ToInt32 throws. For
                                                    // example, Tag "12" with project 5 gives "ASSIGNED
                                                    // =0 AND TEMPLATE_ID =12 AND PROJECT_ID=5".
                                                    oDrUpdateFlagSel = oDsUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());

                                                    if (oDrUpdateFlagSel.Length > 0)
                                                    {
                                                        // DOC_NO and GENERATED_NO both receive the number,
                                                        // and GENERATED_NO_ID receives the ID of the
                                                        // update-flag row it came from.
                                                        drRow["DOC_NO"] = oDrUpdateFlagSel[0]["GENERATED_NO"].ToString();
                                                        drRow["GENERATED_NO"] = oDrUpdateFlagSel[0]["GENERATED_NO"].ToString();
                                                        drRow["GENERATED_NO_ID"] = oDrUpdateFlagSel[0]["ID"].ToString();
                                                        // Setting ASSIGNED to 1 right away drops this number
                                                        // from the next Select. With two unassigned numbers,
                                                        // the first selected row gets one and the second row
                                                        // gets the other.
                                                        oDrUpdateFlagSel[0]["ASSIGNED"] = 1;
                                                        oDsUpdateFlag.Tables[1].AcceptChanges();
                                                    }
                                                }
                                            }

                                            // In generate mode, the sheet value is written only on
                                            // the rows being filled, with the same "1" default for
                                            // an empty box.
                                            if (chkSheetNo.Checked == true)
                                            {
                                                string sShtNo2 = txtShtNo.Text;
                                                if (sShtNo2.Length < 1)
                                                {
                                                    sShtNo2 = "1";
                                                }
                                                drRow["SHEET_VALUE"] = sShtNo2;
                                            }


                                            // Committing after each row resets its state to
                                            // Unchanged, so the new values become the row's
                                            // original values.
                                            oDsInput.Tables[0].AcceptChanges();

                                        }
                                        else if (optGenerateAndUseForAll.Checked)
                                        {
                                            // Here the first unassigned number is read for each
                                            // selected row without being marked. Within one pass,
                                            // every selected row therefore receives the same
                                            // number.
                                            if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 1 && oDsUpdateFlag.Tables[1].Rows.Count > 0)
                                            {
                                                if (txtTemplate.Tag != null && txtTemplate.Tag.ToString().Length > 0)
                                                {
                                                    oDrUpdateFlagSel = oDsUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());

                                                    if (oDrUpdateFlagSel.Length > 0)
                                                    {
                                                        drRow["DOC_NO"] = oDrUpdateFlagSel[0]["GENERATED_NO"].ToString();
                                                        drRow["GENERATED_NO"] = oDrUpdateFlagSel[0]["GENERATED_NO"].ToString();
                                                        drRow["GENERATED_NO_ID"] = oDrUpdateFlagSel[0]["ID"].ToString();
                                                    }
                                                }
                                            }

                                            oDsInput.Tables[0].AcceptChanges();
                                        }
                                    }


                                    // After the pass, one matching number is marked assigned. The
                                    // next outer row's pass then starts from a different first
                                    // unassigned number.
                                    if (optGenerateAndUseForAll.Checked)
                                    {
                                        if (oDsUpdateFlag != null && oDsUpdateFlag.Tables.Count > 1 && oDsUpdateFlag.Tables[1].Rows.Count > 0)
                                        {
                                            if (txtTemplate.Tag != null && txtTemplate.Tag.ToString().Length > 0)
                                            {
                                                oDrUpdateFlagSel = oDsUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());

                                                if (oDrUpdateFlagSel.Length > 0)
                                                {
                                                    oDrUpdateFlagSel[0]["ASSIGNED"] = 1;
                                                    oDsUpdateFlag.Tables[1].AcceptChanges();
                                                }
                                            }
                                        }
                                    }
                                }

                                // The flag is set inside the loop. With no input rows it stays
                                // false, and the tab is processed again on the next call.
                                bTaskDocNoCreated = true;
                            }
                        }

                    }


                    #endregion
                }
            }


            // Same flow as the document branch, using the client option buttons,
            // txtClientTemplate, oDsClientUpdateFlag and CLIENT_ columns. No sheet value is
            // written in this branch.
            if (tbDocumentNumber.SelectedTab == tbClientDocNo)
            {
                if (bTaskClientDocNoCreated == false)
                {

                    #region === Client Document Number ===

                    if (optClientGenearateForAll.Checked || optClientGenerateAndUseForAll.Checked)
                    {
                        // The same generator serves both the client and vendor tabs. A result
                        // other than 1 aborts with -1.
                        iRet = GenerateNewNumberForClientandVenderAllFiles();
                        if (iRet != 1) { return -1; }

                        if (iRet == 1)
                        {
                            foreach (DataRow dr in oDsInput.Tables[0].Rows)
                            {

                                if (dr["PROJECT_NO"].ToString() == string.Empty)
                                {
                                    iProject_id = -2;
                                }
                                else
                                {
                                    if (dr["PROJECT_ID"].ToString().Length > 0)
                                        iProject_id = Convert.ToInt32(dr["PROJECT_ID"]);
                                }

                                DataRow[] oDrSel = null;
                                DataRow[] oDrUpdateFlagSel = null;
                                // CLIENT_VALUE_CHANGED chooses the rows to fill, just as
                                // VALUE_CHANGED does for document numbers.
                                if (optClientGenerateAndUseForAll.Checked) oDrSel = oDsInput.Tables[0].Select("CLIENT_VALUE_CHANGED =0");
                                else oDrSel = oDsInput.Tables[0].Select("CLIENT_VALUE_CHANGED =1");
                                if (oDrSel.Length > 0)
                                {
                                    foreach (DataRow drRow in oDrSel)
                                    {
                                        if (optClientGenearateForAll.Checked)
                                        {
                                            if (oDsClientUpdateFlag != null && oDsClientUpdateFlag.Tables.Count > 1 && oDsClientUpdateFlag.Tables[1].Rows.Count > 0)
                                            {
                                                if (txtClientTemplate.Tag != null && txtClientTemplate.Tag.ToString().Length > 0)
                                                {
                                                    oDrUpdateFlagSel = oDsClientUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtClientTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());

                                                    if (oDrUpdateFlagSel.Length > 0)
                                                    {
                                                        drRow["CLIENT_DOC_NO"] = oDrUpdateFlagSel[0]["GENERATED_NO"].ToString();
                                                        drRow["CLIENT_GENERATED_NO"] = oDrUpdateFlagSel[0]["GENERATED_NO"].ToString();
                                                        drRow["CLIENT_GENERATED_NO_ID"] = oDrUpdateFlagSel[0]["ID"].ToString();
                                                        // Marking the number at once means each row filled
                                                        // in generate mode takes a different unassigned
                                                        // client number.
                                                        oDrUpdateFlagSel[0]["ASSIGNED"] = 1;
                                                        oDsClientUpdateFlag.Tables[1].AcceptChanges();
                                                    }
                                                }
                                            }
                                            oDsInput.Tables[0].AcceptChanges();

                                        }
                                        else if (optClientGenerateAndUseForAll.Checked)
                                        {
                                            if (oDsClientUpdateFlag != null && oDsClientUpdateFlag.Tables.Count > 1 && oDsClientUpdateFlag.Tables[1].Rows.Count > 0)
                                            {
                                                if (txtClientTemplate.Tag != null && txtClientTemplate.Tag.ToString().Length > 0)
                                                {
                                                    oDrUpdateFlagSel = oDsClientUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtClientTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());

                                                    if (oDrUpdateFlagSel.Length > 0)
                                                    {
                                                        drRow["CLIENT_DOC_NO"] = oDrUpdateFlagSel[0]["GENERATED_NO"].ToString();
                                                        drRow["CLIENT_GENERATED_NO"] = oDrUpdateFlagSel[0]["GENERATED_NO"].ToString();
                                                        drRow["CLIENT_GENERATED_NO_ID"] = oDrUpdateFlagSel[0]["ID"].ToString();
                                                    }
                                                }
                                            }

                                            oDsInput.Tables[0].AcceptChanges();
                                        }
                                    }

                                    if (optClientGenerateAndUseForAll.Checked)
                                    {
                                        if (oDsClientUpdateFlag != null && oDsClientUpdateFlag.Tables.Count > 1 && oDsClientUpdateFlag.Tables[1].Rows.Count > 0)
                                        {
                                                if (txtClientTemplate.Tag != null && txtClientTemplate.Tag.ToString().Length > 0)
                                                {
                                                    oDrUpdateFlagSel = oDsClientUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtClientTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());

                                                    if (oDrUpdateFlagSel.Length > 0)
                                                    {
                                                        oDrUpdateFlagSel[0]["ASSIGNED"] = 1;
                                                        oDsClientUpdateFlag.Tables[1].AcceptChanges();
                                                    }
                                                }
                                        }
                                    }
                                }

                                // Like the document flag, this is set only when oDsInput has at
                                // least one row.
                                bTaskClientDocNoCreated = true;
                            }
                        }

                    }

                    #endregion

                }
            }


            // Same flow as the client branch, with vendor controls and oDsVenderUpdateFlag. The
            // row filter uses VENDER_VALUE_CHANGED, while the written columns are spelled VENDOR_.
            if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
            {
                if (bTaskVenderDocNoCreated == false)
                {
                    #region === Vender Document Number ===

                    if (optVenderGenearateForAll.Checked || optVenderGenerateAndUseForAll.Checked)
                    {
                        iRet = GenerateNewNumberForClientandVenderAllFiles();
                        if (iRet != 1) { return -1; }

                        if (iRet == 1)
                        {
                            foreach (DataRow dr in oDsInput.Tables[0].Rows)
                            {

                                if (dr["PROJECT_NO"].ToString() == string.Empty)
                                {
                                    iProject_id = -2;
                                }
                                else
                                {
                                    if (dr["PROJECT_ID"].ToString().Length > 0)
                                        iProject_id = Convert.ToInt32(dr["PROJECT_ID"]);
                                }

                                DataRow[] oDrSel = null;
                                DataRow[] oDrUpdateFlagSel = null;
                                // VENDER_VALUE_CHANGED is 0 for generate-and-use and 1 for
                                // generate, as in the other branches.
                                if (optVenderGenerateAndUseForAll.Checked) oDrSel = oDsInput.Tables[0].Select("VENDER_VALUE_CHANGED =0");
                                else oDrSel = oDsInput.Tables[0].Select("VENDER_VALUE_CHANGED =1");
                                if (oDrSel.Length > 0)
                                {
                                    foreach (DataRow drRow in oDrSel)
                                    {
                                        if (optVenderGenearateForAll.Checked)
                                        {
                                            if (oDsVenderUpdateFlag != null && oDsVenderUpdateFlag.Tables.Count > 1 && oDsVenderUpdateFlag.Tables[1].Rows.Count > 0)
                                            {
                                                if (txtVenderTemplate.Tag != null && txtVenderTemplate.Tag.ToString().Length > 0)
                                                {
                                                    oDrUpdateFlagSel = oDsVenderUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtVenderTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());

                                                    if (oDrUpdateFlagSel.Length > 0)
                                                    {
                                                        drRow["VENDOR_DOC_NO"] = oDrUpdateFlagSel[0]["GENERATED_NO"].ToString();
                                                        drRow["VENDOR_GENERATED_NO"] = oDrUpdateFlagSel[0]["GENERATED_NO"].ToString();
                                                        drRow["VENDOR_GENERATED_NO_ID"] = oDrUpdateFlagSel[0]["ID"].ToString();
                                                        // Marking the number assigned here keeps the next
                                                        // filled row from receiving the same vendor number.
                                                        oDrUpdateFlagSel[0]["ASSIGNED"] = 1;
                                                        oDsVenderUpdateFlag.Tables[1].AcceptChanges();
                                                    }
                                                }
                                            }
                                            oDsInput.Tables[0].AcceptChanges();

                                        }
                                        else if (optVenderGenerateAndUseForAll.Checked)
                                        {
                                            if (oDsVenderUpdateFlag != null && oDsVenderUpdateFlag.Tables.Count > 1 && oDsVenderUpdateFlag.Tables[1].Rows.Count > 0)
                                            {
                                                if (txtVenderTemplate.Tag != null && txtVenderTemplate.Tag.ToString().Length > 0)
                                                {
                                                    oDrUpdateFlagSel = oDsVenderUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtVenderTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());

                                                    if (oDrUpdateFlagSel.Length > 0)
                                                    {
                                                        drRow["VENDOR_DOC_NO"] = oDrUpdateFlagSel[0]["GENERATED_NO"].ToString();
                                                        drRow["VENDOR_GENERATED_NO"] = oDrUpdateFlagSel[0]["GENERATED_NO"].ToString();
                                                        drRow["VENDOR_GENERATED_NO_ID"] = oDrUpdateFlagSel[0]["ID"].ToString();
                                                    }
                                                }
                                            }

                                            oDsInput.Tables[0].AcceptChanges();
                                        }
                                    }

                                    if (optVenderGenerateAndUseForAll.Checked)
                                    {
                                        if (oDsVenderUpdateFlag != null && oDsVenderUpdateFlag.Tables.Count > 1 && oDsVenderUpdateFlag.Tables[1].Rows.Count > 0)
                                        {
                                                if (txtVenderTemplate.Tag != null && txtVenderTemplate.Tag.ToString().Length > 0)
                                                {
                                                    oDrUpdateFlagSel = oDsVenderUpdateFlag.Tables[1].Select("ASSIGNED =0 AND TEMPLATE_ID =" + Convert.ToInt32(txtVenderTemplate.Tag.ToString()).ToString() + " AND PROJECT_ID=" + iProject_id.ToString());

                                                    if (oDrUpdateFlagSel.Length > 0)
                                                    {
                                                        oDrUpdateFlagSel[0]["ASSIGNED"] = 1;
                                                        oDsVenderUpdateFlag.Tables[1].AcceptChanges();
                                                    }
                                                }
                                        }
                                    }
                                }

                                // Like the other flags, this is set only when oDsInput has at
                                // least one row.
                                bTaskVenderDocNoCreated = true;
                            }
                        }

                    }
                }

                #endregion

            }



            // This is also reached when the selected tab needed no work, so a return of 1 does not
            // mean numbers were applied.
            return 1;
        }

        /// <summary>
        /// Requires a file name. With an empty box it shows message M_2634 and stops. Otherwise
        /// previewResult fills the sample grid.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            string sName = string.Empty;
            try
            {

                sName = txtFileName.Text.Trim();
                if (sName.Length <= 0)
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2634"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                this.previewResult();

            }
            catch (Exception ex)
            {
                
                
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnPreview_Click", Name, " Document");
                }
                catch
                {
                }
                // An exception with an empty message is only logged, with no message box.
                if (ex.Message.Length > 0)
                    System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Passes the current rules in oDsADNumbering and the file name to
        /// DocumentTools.GetDocPropertiesFromFileName and shows the first returned table in
        /// grdSample. It is called from the preview button, after a file is picked, and whenever
        /// the focused rule row changes, so the sample follows rule edits.
        /// </summary>
        private void previewResult()
        {
            string sName = string.Empty;
            DataSet dsUpdatedValue = new DataSet();
            string sTagText = string.Empty;
            DocumentTools oDocTool = new DocumentTools(ref oTools);
            int iret = -1;
            try
            {
                sName = txtFileName.Text.Trim();
                if (sName.Length > 0)
                {
                    iret = oDocTool.GetDocPropertiesFromFileName(oDsADNumbering, ref dsUpdatedValue, sName, ref sTagText);
                    // A result of -1 clears the sample grid, so no earlier preview stays visible.
                    if (iret == -1)
                    {
                        grdSample.DataSource = null;
                        return;

                    }
                    // A result with no table returns early and leaves the grid showing the
                    // previous preview.
                    if (dsUpdatedValue == null || dsUpdatedValue.Tables.Count == 0) return;
                    for (int i = 0; i < dsUpdatedValue.Tables[0].Rows.Count; i++)
                    {
                        // Properties with an empty VALUE are shown as "?". The returned table must
                        // have a VALUE column, or this indexing throws.
                        if (dsUpdatedValue.Tables[0].Rows[i]["VALUE"].ToString().Length == 0)
                        {
                            dsUpdatedValue.Tables[0].Rows[i]["VALUE"] = "?";
                        }
                    }
                    dsUpdatedValue.AcceptChanges();
                    grdSample.DataSource = dsUpdatedValue.Tables[0].DefaultView;

                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnPreview_Click", Name, " Document");
                }
                catch
                {
                }
                if (ex.Message.Length > 0)
                    System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            finally
            {
                oDocTool = null;
            }

        }

        /// <summary>
        /// PostEditor first pushes the editor's new value into the DataRow. Without it,
        /// POSITION_FROM would still hold the previous value when read below. If the new position
        /// is 0, NUMBER_FROM is set to 0.
        /// </summary>
        private void rpiPositionFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataRow dr;
            int iPosition = -1;
            try
            {

                gvAdvanced.PostEditor();
                dr = gvAdvanced.GetDataRow(gvAdvanced.FocusedRowHandle);
                if (dr != null)
                {
                    // A DBNull cell turns into empty text, so TryParse fails and gives 0. An empty
                    // POSITION_FROM therefore also resets NUMBER_FROM to 0.
                    Int32.TryParse(dr["POSITION_FROM"].ToString(), out iPosition);
                    if (iPosition == 0)
                    {
                        dr["NUMBER_FROM"] = 0;
                    }
                }



            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "rpiPositionFrom_SelectedIndexChanged", Name, " Document");
                }
                catch
                {
                }
                if (ex.Message.Length > 0)
                    System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
        }

        /// <summary>
        /// Shows a file dialog and puts only the file name, without its folder, into txtFileName,
        /// then refreshes the preview. A cancelled dialog leaves FileName empty, so nothing
        /// changes.
        /// </summary>
        private void btnSelectFile_Click(object sender, EventArgs e)
        {

            try
            {
                System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
                openFileDialog1.ShowDialog();
                openFileDialog1.Multiselect = false;
                if (openFileDialog1.FileName.Length > 0)
                {
                    txtFileName.Text = System.IO.Path.GetFileName(openFileDialog1.FileName);
                    previewResult();

                }


            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnSelectFile_Click", Name, " Document");
                }
                catch
                {
                }
                if (ex.Message.Length > 0)
                    System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
        }

        /// <summary>
        /// Refreshes the preview when the focused rule row changes. Any exception is swallowed, so
        /// a failing preview never stops focus from moving.
        /// </summary>
        private void gvAdvanced_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            try
            {
                previewResult();
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Disposes the designer's components container when disposing is true, then lets the base
        /// Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
