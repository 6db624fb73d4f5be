/*
 * Handles the bulk actions of the document grid: setting the ICHK check column on every row,
 * keeping IS_LINKED in step with the chosen RELATION, reading numbering options for a genealogy
 * key, and opening the bulk custom property and template dialogs for the chosen documents. Both
 * custom property handlers gather the chosen rows into a DataTable, build a comma list of distinct
 * genealogy ids, and require every row to share one project. They then pass the table by reference
 * to frmBulkUpdateCustomProperties and, when it closes with OK, merge the table back into the
 * Documents table of oDsGrid, matching rows on SRLNO. Template selection writes its result
 * straight into the matching Documents rows. Several handlers swallow exceptions, while the bulk
 * property handlers log them through oTools.ErrorLog.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using WBizLogics;
using WSecurity;
using WMsg;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Views.Base;

namespace Document
{
    public partial class frmBulkDocumentHandling : System.Windows.Forms.Form
    {
        /// <summary>
        /// Clears ICHK on every row of the table that matches the current cmbMatch mode, then swaps
        /// the toolbar so that only Select All shows.
        /// </summary>
        private void tsbDeselectAll_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Index 0 addresses the Documents table by name and index 1 addresses the first
                // table of oDsGrid. For any other index no rows change, but the buttons are still
                // swapped.
                if ((cmbMatch.SelectedIndex == 0))
                {
                    for (int i = 0; i
                        < oDsGrid.Tables["Documents"].Rows.Count; i++)
                    {
                        oDsGrid.Tables["Documents"].Rows[i]["ICHK"] = 0;

                    }
                }

                else if ((cmbMatch.SelectedIndex == 1))
                {
                    for (int i = 0; i
                        < oDsGrid.Tables[0].Rows.Count; i++)
                    {
                        oDsGrid.Tables[0].Rows[i]["ICHK"] = 0;

                    }
                }
                // These lines sit inside the try, so the buttons swap only when the loop finishes
                // without an exception.
                tsbDeselectAll.Visible = false;
                tsbSelectAll.Visible = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirrors tsbDeselectAll_Click: it sets ICHK to 1 on every row of the table for the
        /// current cmbMatch mode, then shows and enables Deselect All.
        /// </summary>
        private void tsbSelectAll_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                if ((cmbMatch.SelectedIndex == 0))
                {
                    for (int i = 0; i
                        < oDsGrid.Tables["Documents"].Rows.Count; i++)
                    {
                        oDsGrid.Tables["Documents"].Rows[i]["ICHK"] = 1;

                    }
                }

                else if ((cmbMatch.SelectedIndex == 1))
                {
                    // In mode 1 the pending changes are committed before the loop, so the ICHK
                    // values set below remain pending changes until something else accepts them.
                    oDsGrid.AcceptChanges();
                    for (int i = 0; i
                        < oDsGrid.Tables[0].Rows.Count; i++)
                    {
                        oDsGrid.Tables[0].Rows[i]["ICHK"] = 1;

                    }
                }
                tsbDeselectAll.Visible = true;
                tsbDeselectAll.Enabled = true;
                tsbSelectAll.Visible = false;
            }
            catch
            {
            }
        }
        private void rpiIchk_CheckedChanged(object sender, System.EventArgs e)
        {
            // Pushes the checkbox value into the bound row right away, so ICHK reflects the click
            // without the user having to leave the cell.
            gvDocuments.PostEditor();
        }

        /// <summary>
        /// Keeps IS_LINKED consistent with the RELATION picked in the focused grid row: Refer sets
        /// it to 1 and Link sets it to 0.
        /// </summary>
        private void rpiRelation_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            System.Data.DataTable dt = new DataTable();
            int[] iRows = new int[100];

            try
            {
                // Posting the editor first makes the RELATION value read below the one just
                // picked, not the value held before the edit.
                gvDocuments.PostEditor();
                dt = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                dt.Rows.Clear();
                // The focused row handle is resolved through the focused view, so the row comes
                // from whichever grid view currently has focus.
                DataRow dRow = (grdDocuments.FocusedView as ColumnView)
                    .GetDataRow((grdDocuments.FocusedView as ColumnView)
                    .FocusedRowHandle);

                if (dRow!= null)
                {
                    // A DBNull RELATION passes this test but turns into an empty string, so it
                    // matches neither case and IS_LINKED is left as it was.
                    if (dRow["RELATION"] != null)
                    {
                        if (dRow["RELATION"].ToString() == "Refer")
                        {
                            dRow["IS_LINKED"] = 1;
                        }

                        if (dRow["RELATION"].ToString() == "Link")
                        {
                            dRow["IS_LINKED"] = 0;
                        }
                    }
                    // Commits the IS_LINKED change, along with any other pending edits in oDsGrid,
                    // so they no longer count as changes.
                    oDsGrid.AcceptChanges();
                }
                
            }
            catch
            {
            }
           
        }

        #region "When drag and drop happens, refresh the columns under Column chooser"

        private void gvTaskrelDocuments_DragObjectDrop(object sender, DragObjectDropEventArgs e)
        {
            try
            {
                // The customization form exists only while the column chooser is open, so the
                // refresh runs only in that case.
                if (gvTaskrelDocuments.CustomizationForm != null) gvTaskrelDocuments.CustomizationForm.RefreshItems();

            }
            catch
            {
            }
        }

        #endregion

        /// <summary>
        /// Opens the bulk custom property dialog for the chosen documents and merges the edited
        /// rows back into the grid.
        /// </summary>
        private void navBarCustomProperties_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            DataSet dSelectedDocuments = new DataSet();
            string sErrMessage = string.Empty;
            int iRet = 0;
           
            try
            {
                string strGenoKeys = string.Empty;
                int[] iSelectedRowHandlers = null;
                DataTable dtSelectedDocuments = new DataTable();

                // When the flag is false, the rows come from GetSelectedRows, and a negative
                // result is thrown so that it is logged by the outer catch. Otherwise they are the
                // rows of gvDocuments whose ICHK is 1.
                if (bWBSBulkAddRlatedItmUI ==false)
                {
                    iRet = GetSelectedRows(ref dSelectedDocuments, ref sErrMessage);
                    if (iRet < 0) throw new Exception(sErrMessage);

                    if (dSelectedDocuments == null || dSelectedDocuments.Tables.Count < 1 || dSelectedDocuments.Tables[0].Rows.Count < 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2793"),oTools.ApplicationName , MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    dtSelectedDocuments = dSelectedDocuments.Tables[0].Copy();
                    if (dtSelectedDocuments == null || dtSelectedDocuments.Rows.Count < 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2793"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                else
                {

                    // ToTable copies the rows as the view currently exposes them, so rows hidden
                    // by a view filter are not considered.
                    dtSelectedDocuments = ((DataView)gvDocuments.DataSource).ToTable();
                    DataRow[] drselSelectedDocs = dtSelectedDocuments.Select("ICHK = 1");
                    if (drselSelectedDocs == null || drselSelectedDocs.Length < 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2793"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    if (drselSelectedDocs != null && drselSelectedDocs.Length > 0)
                    {
                        dtSelectedDocuments = drselSelectedDocs.CopyToDataTable();
                    }

                }

                //We have to do validation for project id. Whether user selected documents from same project or not.

                if (dtSelectedDocuments != null && dtSelectedDocuments.Rows.Count > 0)
                {
                    for (int i =0;i< dtSelectedDocuments.Rows.Count;i++)
                    {
                        // Wrapping both the list and the value in commas prevents partial matches.
                        // With strGenoKeys "12,7", the value 7 finds ",7," in ",12,7," and is
                        // skipped, whereas 1 does not match inside 12 and is appended, giving
                        // "12,7,1".
                        if (!("," + strGenoKeys + ",").Contains("," + dtSelectedDocuments.Rows[i]["DOCUMENT_GENEALOGYID"].ToString() + ","))
                        {
                            if (strGenoKeys == string.Empty)
                            {
                                strGenoKeys = dtSelectedDocuments.Rows[i]["DOCUMENT_GENEALOGYID"].ToString();
                            }
                            else
                            {
                                strGenoKeys = strGenoKeys + "," + dtSelectedDocuments.Rows[i]["DOCUMENT_GENEALOGYID"].ToString();
                            }
                        }
                    }
                }

                if (dtSelectedDocuments.Rows.Count > 0)
                {
                    DataRow[] drproect = null;
                    // The first row sets the project that every other row must share. If its
                    // PROJECT_ID is positive, the rows with that id are counted; otherwise the
                    // rows with no project or a non-positive one are counted.
                    if (dtSelectedDocuments.Rows[0]["PROJECT_ID"].ToString().Trim().Length > 0 &&
                        oTools.ConvertToInt(dtSelectedDocuments.Rows[0]["PROJECT_ID"].ToString().Trim()) > 0)
                    {
                        drproect = dtSelectedDocuments.Select("PROJECT_ID=" + dtSelectedDocuments.Rows[0]["PROJECT_ID"].ToString());
                    }
                    else
                    {
                        drproect = dtSelectedDocuments.Select("PROJECT_ID is null OR PROJECT_ID<=0");
                    }

                    if (drproect != null)
                    {
                        // A count that differs means the projects are mixed. For example, projects
                        // 5, 5 and 8 select 2 of 3 rows, so a message is shown and the dialog is
                        // not opened.
                        if (drproect.Length != dtSelectedDocuments.Rows.Count)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_3909"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                }

                // The dialog gets the table by reference along with the distinct genealogy list
                // and the current folder, and its edits end up in dtSelectedDocuments.
                frmBulkUpdateCustomProperties oBulkUpdateNumber = new frmBulkUpdateCustomProperties(ref oTools, strGenoKeys, 0, ref dtSelectedDocuments);
                oBulkUpdateNumber.iFolder_ID = iFolderID;
                oBulkUpdateNumber.ShowDialog();
                if (!(oBulkUpdateNumber.DialogResult == DialogResult.OK)) return;

                // Both tables need SRLNO as their primary key so that Merge updates the matching
                // grid rows instead of appending copies of them.
                oDsGrid.Tables["Documents"].PrimaryKey = new DataColumn[] { oDsGrid.Tables["Documents"].Columns["SRLNO"] };
                dtSelectedDocuments.PrimaryKey = new DataColumn[] { dtSelectedDocuments.Columns["SRLNO"] };

                // Keeps the lookup values the dialog loaded, so the grid can use them for the new
                // custom property values.
                oDsCustomLov = oBulkUpdateNumber.oDsCustomLov;
                #region merge dtSelectedDocuments to dsGrid
                try
                {
                    // With preserveChanges false, the incoming values overwrite the current values
                    // of matching rows, and rows whose SRLNO is not found are added. Any exception
                    // from Merge is swallowed and the grid keeps its old data.
                    oDsGrid.Tables["Documents"].Merge(dtSelectedDocuments, false);
                    oDsGrid.AcceptChanges();

                }
                catch        // Merge is not possible some time
                {
                }
                #endregion
                gvDocuments.ExpandAllGroups();
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "navBarCustomProperties_LinkClicked", this.Name, " Documents");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Variant of the bulk custom property handler. When the flag is false, rows come from
        /// GetSelectedRows only in DocumentSearch mode; in every other mode they come from the rows
        /// selected in the focused grid view.
        /// </summary>
        private void navBarCustomProperties1_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                string strGenoKeys = string.Empty;
                int[] iSelectedRowHandlers = null;
                DataTable dtSelectedDocuments = new DataTable();
                DataSet dSelectedDocuments = new DataSet();
                string sErrMessage = string.Empty;
                int iRet = 0;

                if (bWBSBulkAddRlatedItmUI == false)
                {
                    if (eCallFrom == CEnum.MultipleDocumentAccessMode.DocumentSearch)
                    {
                        iRet = GetSelectedRows(ref dSelectedDocuments, ref sErrMessage);
                        if (iRet < 0) throw new Exception(sErrMessage);

                        if (dSelectedDocuments == null || dSelectedDocuments.Tables.Count < 1 || dSelectedDocuments.Tables[0].Rows.Count < 1)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_2793"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        dtSelectedDocuments = dSelectedDocuments.Tables[0].Copy();
                    }
                    else
                    {
                        // If GetSelectedRows returns null, the handler returns without a message.
                        // An empty array leaves the new, empty table in place, which the count
                        // check below reports to the user.
                        iSelectedRowHandlers = (grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                        if (iSelectedRowHandlers == null) return;
                        if (iSelectedRowHandlers.Length != 0)
                        {
                            // ToTable followed by Rows.Clear yields an empty table with the view's
                            // columns, ready for ImportRow.
                            dtSelectedDocuments = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                            dtSelectedDocuments.Rows.Clear();
                            for (int i = 0; i < iSelectedRowHandlers.Length; i++)
                            {
                                // Negative handles belong to group rows, which have no data row,
                                // so they are skipped.
                                if (iSelectedRowHandlers[i] < 0)
                                    continue;
                                dtSelectedDocuments.ImportRow((grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(iSelectedRowHandlers[i]));
                            }
                        }
                    }
                    if (dtSelectedDocuments == null || dtSelectedDocuments.Rows.Count < 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2793"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                else
                {

                    dtSelectedDocuments = ((DataView)gvDocuments.DataSource).ToTable();
                    DataRow[] drselSelectedDocs = dtSelectedDocuments.Select("ICHK = 1");
                    if (drselSelectedDocs == null || drselSelectedDocs.Length < 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2793"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    if (drselSelectedDocs != null && drselSelectedDocs.Length > 0)
                    {
                        dtSelectedDocuments = drselSelectedDocs.CopyToDataTable();
                    }

                }

                //We have to do validation for project id. Whether user selected documents from same project or not.

                if (dtSelectedDocuments != null && dtSelectedDocuments.Rows.Count > 0)
                {
                    for (int i = 0; i < dtSelectedDocuments.Rows.Count; i++)
                    {
                        if (!("," + strGenoKeys + ",").Contains("," + dtSelectedDocuments.Rows[i]["DOCUMENT_GENEALOGYID"].ToString() + ","))
                        {
                            if (strGenoKeys == string.Empty)
                            {
                                strGenoKeys = dtSelectedDocuments.Rows[i]["DOCUMENT_GENEALOGYID"].ToString();
                            }
                            else
                            {
                                strGenoKeys = strGenoKeys + "," + dtSelectedDocuments.Rows[i]["DOCUMENT_GENEALOGYID"].ToString();
                            }
                        }
                    }
                }


                // The project check here differs from the one above. A PROJECT_ID such as 5
                // selects "PROJECT_ID=5", and an empty value selects only null projects, so a
                // first row with project 0 selects the rows whose id equals 0.
                if (dtSelectedDocuments.Rows.Count > 0)
                {
                    string sProjectId = dtSelectedDocuments.Rows[0]["PROJECT_ID"].ToString().Trim();
                    DataRow[] drproect = dtSelectedDocuments.Select(sProjectId.Length > 0 ? "PROJECT_ID=" + sProjectId : "PROJECT_ID is null");
                    if (drproect != null)
                    {
                        if (drproect.Length != dtSelectedDocuments.Rows.Count)
                        {
                            MessageBox.Show("Please select documents from same project.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                }

                frmBulkUpdateCustomProperties oBulkUpdateNumber = new frmBulkUpdateCustomProperties(ref oTools,strGenoKeys, 0, ref dtSelectedDocuments);

                oBulkUpdateNumber.iFolder_ID = iFolderID;
                oBulkUpdateNumber.ShowDialog();

                if (!(oBulkUpdateNumber.DialogResult == DialogResult.OK)) return;

                oDsGrid.Tables["Documents"].PrimaryKey = new DataColumn[] { oDsGrid.Tables["Documents"].Columns["SRLNO"] };
                dtSelectedDocuments.PrimaryKey = new DataColumn[] { dtSelectedDocuments.Columns["SRLNO"] };


                // Here the changes are accepted before the merge, so the merged values stay as
                // pending changes in oDsGrid.
                oDsGrid.AcceptChanges();
                #region merge dtSelectedDocuments to dsGrid
                try
                {
                    oDsGrid.Tables["Documents"].Merge(dtSelectedDocuments, false);

                }
                catch        // Merge is not possible some time
                {
                }
                #endregion

                gvDocuments.ExpandAllGroups();
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "navBarCustomProperties_LinkClicked", this.Name, " Documents");
                }
                catch
                {
                }
            }
            finally
            {
                
            }
      
        }


        /// <summary>
        /// Loads the document level settings and the additional numbering options for one genealogy
        /// key into oDsGetNumOptions through oTools.GetData. It returns 1 only when GetData returns
        /// 1; otherwise, or after an exception whose message goes into rsErr, it returns -1.
        /// </summary>
        private int Get_NumberingOptions(int iGenoKey, ref DataSet oDsGetNumOptions, ref string rsErr)
        {
            // Slot 0 holds the DP_LEVEL_DOC query and slot 1 holds the
            // DP_LEVEL_DOC_AD_NUMBER_OPTION query, both filtered on the same GENO_KEY.
            string[] sqlText = new string[2];
            // 0. DP_LEVEL
            // 1. dp_level_doc_ad_number_option 

            int retVal = -1;
            int iRet = -1;
            try
            {
                #region Fill Query
                // 0
                sqlText[0] = "*,Select USE_FILE_PROJECT,USE_FILE,CHARACTERS_FILE_PROJECT,CHARACTERS_FILE,SELECT_DOCUMENT_TEMPLATE from DP_LEVEL_DOC " +
                            " where GENO_KEY = " + iGenoKey;

                // 1
                sqlText[1] = "*,SELECT OBJECT_PROPERTIES,NUMBER_FROM,NUMBER_LENGTH,NUMBER_TO,POSITION_FROM,POSITION_TO FROM DP_LEVEL_DOC_AD_NUMBER_OPTION WHERE GENO_KEY =" + iGenoKey;

                #endregion Fill Query
                // The two queries run against oTools.Native, and the results are written into the
                // DataSet the caller passed by reference.
                iRet = oTools.GetData(oTools.Native, sqlText, ref oDsGetNumOptions, ref rsErr);
                if (iRet == 1)
                    retVal = 1;

                return retVal;
            }

            catch (Exception excep)
            {
                try
                {
                    oTools.ErrorLog(excep.ToString(), excep.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
                rsErr = excep.Message;
                return retVal;
            }
            finally
            {
                sqlText = null;
            }

        }

        private void nbiTemplate_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            MultipleTemplate();
        }

        /// <summary>
        /// The selected rows are made from a template picked in the templates dialog.
        /// </summary>
        private void MultipleTemplate()
        {
            DataSet oDsSelected = new DataSet();
            string sErr = string.Empty;
            // Any result other than 1 shows the error text that GetSelectedRows returned and ends
            // the call without opening the dialog.
            if (GetSelectedRows(ref oDsSelected, ref sErr) != 1)
            {
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Only the first chosen row sets the project and genealogy key that the template
            // dialog filters on. If TryParse fails, the matching value stays 0.
            DataRow oFirst = oDsSelected.Tables[0].Rows[0];
            frmDocumentTemplates frmSelectTemplate = new frmDocumentTemplates(ref oTools);
            int iProject = 0, iGeno = 0;
            int.TryParse(oFirst["PROJECT_ID"].ToString(), out iProject);
            int.TryParse(oFirst["DOCUMENT_GENEALOGYID"].ToString(), out iGeno);
            frmSelectTemplate.ProjectID = iProject;
            frmSelectTemplate.ProjectNo = oFirst["PROJECT_NO"].ToString();
            frmSelectTemplate.GenoKey = iGeno;
            frmSelectTemplate.ShowDialog();
            // An empty template name means the dialog was closed without a choice, and the rows
            // are left untouched.
            if (frmSelectTemplate.SelectedTemplate.Length == 0) return;
            foreach (DataRow oSel in oDsSelected.Tables[0].Rows)
            {
                // Each chosen row is located again in the Documents table by SRLNO, so the change
                // lands in the grid's own data. Rows that are not found are skipped.
                DataRow[] oDr = oDsGrid.Tables["Documents"].Select("SRLNO=" + oSel["SRLNO"].ToString());
                if (oDr.Length == 0) continue;
                oDr[0]["IS_TEMPLATE"] = 1;
                oDr[0]["TEMPLATE_ID"] = frmSelectTemplate.SelectedTemplateID;
                oDr[0]["TEMPLATE_NAME"] = frmSelectTemplate.SelectedTemplate;
                oDr[0]["TEMPLATE_NAME_LOGIC"] = frmSelectTemplate.SelectedFileNameLogic;
            }
            // Committing the changes and refreshing the data source makes the grid show the new
            // template columns at once.
            oDsGrid.AcceptChanges();
            grdDocuments.RefreshDataSource();
        }
    }
}
