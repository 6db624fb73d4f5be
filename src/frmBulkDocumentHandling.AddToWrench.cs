/*
 * Handles the bulk add of documents from the document grid and the per-cell logic behind the
 * grid's revision and document-number columns. The add button first uploads each row's file, or
 * copies upload details from the imported Excel rows. It then checks projects, existing document
 * numbers, revisions and document classes, fixes corporate links, and starts the bgwAddDocument
 * background worker on oDsGrid. The revision and numbering handlers work on a detached one-row
 * copy of the focused grid row and write results back into the "Documents" table. All steps share
 * oDsGrid and call AcceptChanges after edits, so rows stay Unchanged between steps.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using System.Data;
using Shared;
using System.Drawing.Printing;
using DevExpress.XtraEditors.Repository;
using System.Data.SqlClient;
using DevExpress.XtraGrid.Views.Grid;
using System.Threading.Tasks;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.ComponentModel;
using WMsg;
using System.Linq;
using System.Net.NetworkInformation;

namespace Document
{
    public partial class frmBulkDocumentHandling : System.Windows.Forms.Form
    {
        #region Private Methods

        /// <summary>
        /// Opens the relation view from the navigation bar. Any exception is sent to the error log,
        /// and a failure of the logging call is swallowed, so the click never throws back into the
        /// form's message loop.
        /// </summary>
        private void navBarItemRelation_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                GetTaskProperties();
            }
            catch (Exception oEX)
            {
                try
                {
                    oTools.ErrorLog(oEX.ToString(), oEX.Message, " ", this.Name, " Document");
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
        /// Same guarded pattern as the relation link: an exception from GetStageSelection is
        /// logged, and errors from the logger itself are ignored.
        /// </summary>
        private void navBarItemStageSelection_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                GetStageSelection();
                
            }
            catch (Exception oEX)
            {
                try
                {
                    oTools.ErrorLog(oEX.ToString(), oEX.Message, " ", this.Name, " Document");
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
        /// Runs the whole add sequence: upload files, then validate, then start the background
        /// worker. Any step that fails with an exception is logged, and the worker is then not
        /// started.
        /// </summary>
        private void tbnAddtoWrench_Click(object sender, System.EventArgs e)
        {
            int status = -1;
            string strMessage = string.Empty;
            // Called before the try block, so an exception here leaves the handler unlogged and
            // skips every step below.
            CacheLinkRefer();
            try
            {
                // Set before any upload and never cleared in this method.
                bAddtoWrenchClick = true;
                // Commits pending grid edits so the values selected below are the current ones and
                // every row starts Unchanged.
                oDsGrid.AcceptChanges();
                string strFilePath = string.Empty;
                string strURI = string.Empty;
                int iPhysicalSize = -1;
                string sXml = string.Empty;
                // Passed unchanged to every UploadFile call below.
                int iTimeOutInSec = -1;
                Nucleus_GateWay.cFileManager oFileManager = new Nucleus_GateWay.cFileManager(ref oTools);
                // fUploadCount counts every visited row, including rows with an empty path or a
                // failed upload. With 4 selected rows, after the 2nd row fPercentComp = 2 / 4 *
                // 100 = 50.
                float fUploadCount = 1;
                float fPercentComp = 1;
                // Multi-task bulk attach mode uploads only the rows the user has checked (ICHK =
                // 1).
                if (bBulkAttachDocsToMultyTasks)
                {
                    // The first table is renamed when no "Documents" table exists, so every later
                    // lookup by that name finds it.
                    if (oDsGrid != null && oDsGrid.Tables.Count > 0 && !oDsGrid.Tables.Contains("Documents"))
                    {
                        oDsGrid.Tables[0].TableName = "Documents";
                    }
                    if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables["Documents"].Rows.Count > 0)
                    {
                        // Rows that already have a FILE_URL are skipped, so clicking again after a
                        // partial failure uploads only the files that are still missing.
                        DataRow[] oDRUrlDtls = oDsGrid.Tables["Documents"].Select("FILE_URL IS NULL AND IS_ADD_PHY_DOC = 1 and ICHK=1");
                        float fUploadPercent = oDRUrlDtls.Length;
                        if (oDRUrlDtls != null && oDRUrlDtls.Length != 0)
                        {
                            foreach (DataRow drURLDetail in oDRUrlDtls)
                            {
                                strFilePath = drURLDetail["FILE_PATH"].ToString();
                                if (strFilePath != string.Empty)
                                {
                                    // A return of 1 is success, with the stored location in
                                    // strURI. Any other value puts sXml into COMMENTS and leaves
                                    // FILE_URL null, so that row is picked up again on the next
                                    // click. The ref variables are shared by all rows and are not
                                    // reset between calls.
                                    if (oFileManager.UploadFile(strFilePath, ref strURI, ref iPhysicalSize, ref sXml, iTimeOutInSec, null) != 1)
                                    {
                                        drURLDetail["COMMENTS"] = sXml;
                                    }
                                    else
                                    {

                                        fPercentComp = (fUploadCount / fUploadPercent * 100);
                                        drURLDetail["FILE_URL"] = strURI;
                                        // Only the file name is kept, e.g. a FILE_PATH ending in
                                        // A-100.pdf gives FILE_NAME A-100.pdf, while the full path
                                        // goes to SOURCE_FILE_LOCATION.
                                        drURLDetail["FILE_NAME"] = Path.GetFileName(strFilePath);
                                        drURLDetail["SOURCE_FILE_LOCATION"] = strFilePath;
                                        // Files uploaded by this handler are always marked as not
                                        // encrypted.
                                        drURLDetail["IS_ENCRYPTED"] = 0;
                                    }
                                }
                                fUploadCount++;
                            }
                        }
                    }
                }
                else
                {
                    // Outside bulk-attach mode, grid rows that match an imported Excel row by
                    // DOCUMENT_NO and FILE_PATH (the Excel ORIGINAL_F_NAME) take that row's
                    // FILE_URL, FILE_NAME, SOURCE_FILE_LOCATION and IS_ENCRYPTED.
                    if (oDsCommonExcel != null && oDsCommonExcel.Tables.Count > 0 && oDsCommonExcel.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] drcommonWrenchDocExcel = null;
                        string DocumentNo = string.Empty;
                        string FilePath = string.Empty;
                        for (int iCount = 0; iCount < oDsCommonExcel.Tables[0].Rows.Count; iCount++)
                        {
                            // DocumentNo and FilePath are declared outside the loop. When an Excel
                            // cell is DBNull, the value from the previous Excel row is used for
                            // the match.
                            if ((oDsCommonExcel.Tables[0].Rows[iCount]["DOCUMENT_NO"]) != DBNull.Value)
                                DocumentNo = oDsCommonExcel.Tables[0].Rows[iCount]["DOCUMENT_NO"].ToString();
                            if (oDsCommonExcel.Tables[0].Rows[iCount]["ORIGINAL_F_NAME"] != DBNull.Value)
                                FilePath = oDsCommonExcel.Tables[0].Rows[iCount]["ORIGINAL_F_NAME"].ToString();
                            // Both values pass through CompileSQL before being quoted in the
                            // filter expression. Every grid row that matches receives the same
                            // Excel values.
                            drcommonWrenchDocExcel = oDsGrid.Tables["Documents"].Select("DOCUMENT_NO='" + oTools.CompileSQL(DocumentNo) + "' AND FILE_PATH='" + oTools.CompileSQL(FilePath) + "'");

                            if (drcommonWrenchDocExcel != null && drcommonWrenchDocExcel.Length != 0)
                            {
                                for (int i = 0; i < drcommonWrenchDocExcel.Length; i++)
                                {
                                    drcommonWrenchDocExcel[i]["FILE_URL"] = oDsCommonExcel.Tables[0].Rows[iCount]["FILE_URL"];
                                    drcommonWrenchDocExcel[i]["FILE_NAME"] = oDsCommonExcel.Tables[0].Rows[iCount]["FILE_NAME"];
                                    drcommonWrenchDocExcel[i]["SOURCE_FILE_LOCATION"] = oDsCommonExcel.Tables[0].Rows[iCount]["SOURCE_FILE_LOCATION"];
                                    drcommonWrenchDocExcel[i]["IS_ENCRYPTED"] = oDsCommonExcel.Tables[0].Rows[iCount]["IS_ENCRYPTED"];
                                }
                            }
                            // Commits the Excel dataset after each row.
                            this.oDsCommonExcel.AcceptChanges();
                        }
                    }
                    if (oDsGrid != null && oDsGrid.Tables.Count > 0 && oDsGrid.Tables["Documents"].Rows.Count > 0)
                    {
                        // Unlike bulk-attach mode there is no ICHK filter: every row needing a
                        // physical document without a URL is uploaded. Rows given a non-null
                        // FILE_URL from Excel above are excluded here.
                        DataRow[] oDRUrlDtls = oDsGrid.Tables["Documents"].Select("FILE_URL IS NULL AND IS_ADD_PHY_DOC = 1");
                        float fUploadPercent = oDRUrlDtls.Length;
                        if (oDRUrlDtls != null && oDRUrlDtls.Length != 0)
                        {
                            foreach (DataRow drURLDetail in oDRUrlDtls)
                            {
                                strFilePath = drURLDetail["FILE_PATH"].ToString();
                                if (strFilePath != string.Empty)
                                {
                                    if (oFileManager.UploadFile(strFilePath, ref strURI, ref iPhysicalSize, ref sXml, iTimeOutInSec, null) != 1)
                                    {
                                        drURLDetail["COMMENTS"] = sXml;
                                    }
                                    else
                                    {
                                        fPercentComp = (float)(fUploadCount / fUploadPercent * 100);
                                        drURLDetail["FILE_URL"] = strURI;
                                        drURLDetail["FILE_NAME"] = Path.GetFileName(strFilePath);
                                        drURLDetail["SOURCE_FILE_LOCATION"] = strFilePath;
                                        drURLDetail["IS_ENCRYPTED"] = 0;
                                        
                                    }
                                }
                                fUploadCount++;
                            }
                        }
                    }
                }
                // The inner if is the only statement of the outer if. In bulk-attach mode with the
                // second match option selected, AttachExisting takes over, and none of the checks
                // or the background worker below run.
                if (bBulkAttachDocsToMultyTasks)
                    if (cmbMatch.SelectedIndex == 1)
                    {
                        AttachExisting();
                        return;
                    }
                //this line is to move the focus out of a control that is editing to update the edited data 
                txttemp.Focus();

                // CheckProject fills PROJECT_ID from PROJECT_NO. The warning stops the add only
                // when a message came back; a non-1 status with an empty message continues.
                status = CheckProject(ref strMessage);
                if (status != 1 && strMessage != string.Empty)
                {
                    MessageBox.Show(strMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Sets MATCH_EXIST on each row, but only in bulk-attach mode.
                CheckDocExistInWrench();

                ValidateUserRevisionNo();
                // A default workflow is applied only when the Excel dataset has no tables, i.e.
                // the documents did not come from an import.
                if (oDsCommonExcel.Tables.Count == 0)
                {
                    AssignDefaultProjectWorkflow(ref oDsGrid);
                }
                // A row without a document class ends the add here, before any corporate update or
                // background work.
                if (ValidateDocGenealogy() == -1) return;

                // For corporate documents, each row of table 1 with IS_SUCCESS = 1 is matched to
                // corporate link rows whose LINK_NAME equals its IDOC_ID_OLD. An empty or
                // non-numeric value in these columns makes Convert.ToInt32 throw, which is logged,
                // and the worker is not started.
                if (blCorporate)
                {
                    DataRow[] drCorporateDocSuccess = null;
                    DataRow[] drCorporateDocs = null;

                    if (oDsGrid.Tables[1].Rows.Count > 0)
                    {
                        drCorporateDocSuccess = oDsGrid.Tables[1].Select("IS_SUCCESS=1");

                        if (drCorporateDocSuccess != null && drCorporateDocSuccess.Length != 0)
                        {
                            foreach (DataRow drCorporateSuccess in drCorporateDocSuccess)
                            {
                                if (oDsCorporateDocs.Tables[0].Rows.Count > 0)
                                {
                                    drCorporateDocs = oDsCorporateDocs.Tables[0].Select("LINK_NAME=" + Convert.ToInt32(drCorporateSuccess["IDOC_ID_OLD"].ToString()));

                                    if (drCorporateDocs != null && drCorporateDocs.Length != 0)
                                    {
                                        foreach (DataRow drCorporateDoc in drCorporateDocs)
                                        {
                                            // IS_SUCCESS is copied only when DOCUMENT_ID is above
                                            // 1; e.g. with DOCUMENT_ID 1 the link row keeps its
                                            // old IS_SUCCESS, yet DOCUMENT_ID and TARGET_DOC_REVNO
                                            // are still overwritten.
                                            if (Convert.ToInt32(drCorporateSuccess["DOCUMENT_ID"].ToString()) > 1)
                                            {
                                                drCorporateDoc["IS_SUCCESS"] = Convert.ToInt32(drCorporateSuccess["IS_SUCCESS"].ToString());
                                            }
                                            drCorporateDoc["DOCUMENT_ID"] = Convert.ToInt32(drCorporateSuccess["DOCUMENT_ID"].ToString());
                                            drCorporateDoc["TARGET_DOC_REVNO"] = Convert.ToInt32(drCorporateSuccess["REV_NO_ID"].ToString());
                                        }
                                        oDsCorporateDocs.AcceptChanges();
                                    }
                                }
                            }
                            oDsCorporateDocs.AcceptChanges();
                        }
                    }
                }

                // The worker receives the same oDsGrid object. While it is busy, a click still
                // uploads and validates, but no second run starts and bStartAddDocument keeps its
                // value.
                if (!bgwAddDocument.IsBusy)
                {
                    bgwAddDocument.RunWorkerAsync(oDsGrid);
                    bStartAddDocument = false;
                }
            }
            catch (Exception oEX)
            {
                try
                {
                    oTools.ErrorLog(oEX.ToString(), oEX.Message, " ", this.Name, " Document");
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
        /// When the revision editor loses focus, the row's external revision number is mapped to
        /// the internal one through oDsRevisionSeriesMapping and stored in REV_NO_ID.
        /// </summary>
        private void ricboRevisionNumber_Leave(object sender, EventArgs e)
        {
            DataTable drow = new System.Data.DataTable();
            int[] iPeer = new int[100];
            DataRow[] drRevSeriesMapping = null;
            try
            {
                try
                {
                    // A failure to post the editor value is ignored, and the handler goes on with
                    // whatever the grid row already holds.
                    gvDocuments.PostEditor();
                    grdDocuments.FocusedView.RefreshData();
                }
                catch
                {
                }
                oDsGrid.AcceptChanges();
                // ToTable copies the schema, the table name and all visible rows. The rows are
                // then cleared and only the focused row is imported, giving a detached one-row
                // copy.
                drow = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                drow.Rows.Clear();
                drow.ImportRow((grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow((grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).FocusedRowHandle));

                if (drow == null) return;
                if (drow.Rows.Count > 0)
                {
                    if (drow.Rows[0]["REV_ID"].ToString() != string.Empty && drow.Rows[0]["REV_NO"].ToString() != string.Empty)
                    {
                        if (oDsRevisionSeriesMapping != null && oDsRevisionSeriesMapping.Tables.Count > 0 && oDsRevisionSeriesMapping.Tables[0].Rows.Count > 0)
                        {
                            // The first mapping row for the row's REV_ID series and REV_NO text
                            // supplies INTERNAL_REV_NO. With no match, REV_NO_ID keeps its old
                            // value.
                            drRevSeriesMapping = oDsRevisionSeriesMapping.Tables[0].Select("REV_SERIES_ID =" + Convert.ToInt32(drow.Rows[0]["REV_ID"].ToString()) + "AND EXTERNAL_REV_NO ='" + drow.Rows[0]["REV_NO"].ToString() + "'");
                            if (drRevSeriesMapping.Length != 0)
                            {
                                drow.Rows[0]["REV_NO_ID"] = Convert.ToInt32(drRevSeriesMapping[0]["INTERNAL_REV_NO"].ToString());
                                drow.AcceptChanges();
                            }
                        }
                    }
                    // The copy is merged back into the same-named table of oDsGrid even when no
                    // mapping was found.
                    oDsGrid.Merge(drow);
                }
                oDsGrid.AcceptChanges();
            }
            catch (Exception oEX)
            {
                try
                {
                    oTools.ErrorLog(oEX.ToString(), oEX.Message, " ", this.Name, " Document");
                }
                catch
                { 
                }
            }
            finally
            {
                iPeer = null;
                drow = null;
            }
        }

        /// <summary>
        /// Decides, for the focused document-number cell, which numbering template applies, whether
        /// the number may be changed, and which editor and read-only state the gcDocNumber column
        /// gets.
        /// </summary>
        private void ShowNumGenButton()
        {
            DataTable drow = new System.Data.DataTable();
            int iCAN_CHANGE_NUM_LOGIC = -1; int iDOC_NUM_TMPL_ID = -1;
            string sMsg = string.Empty;
            int Result = -1;
            int iProjectID = -2;
            int iParentCorresp = 0;
            int irelcode = 0;
            int iDocumentGenealogyId = 0;
            int iMailRelation = 0;
            int iTemplateID = -1; int iCHANGE_NUM_LOGIC_DOCS = -1;
            string[] sbQuery = new string[3];
            string[] sbCorresQry = new string[1];
            DataSet odsTaskNumGen = new DataSet();
            DataSet odsTemplate = new DataSet();
            try
            {
                // Coming from task details, row i of table 1 gets RELATION from the Link_Type of
                // mail row i. Mail rows beyond the grid rows are ignored, and extra grid rows keep
                // their RELATION. The check is the same whether iAttach is 1 or not.
                if (oDsGrid != null && oDsGrid.Tables.Count > 1 && oDsGrid.Tables[1].Rows.Count > 0)
                {
                    if (iIsFromTaskDetails == 1 && iAttach != 1)
                    {
                        for (int i = 0; i < oDsMails.Tables[0].Rows.Count; i++)
                        {
                            if (oDsGrid.Tables[1].Rows.Count > i)
                            {
                                oDsGrid.Tables[1].Rows[i]["RELATION"] = Int32.Parse(oDsMails.Tables[0].Rows[i]["Link_Type"].ToString());
                            }
                        }
                    }

                    if (iIsFromTaskDetails == 1 && iAttach == 1)
                    {
                        for (int i = 0; i < oDsMails.Tables[0].Rows.Count; i++)
                        {
                            if (oDsGrid.Tables[1].Rows.Count > i)
                            {
                                oDsGrid.Tables[1].Rows[i]["RELATION"] = Int32.Parse(oDsMails.Tables[0].Rows[i]["Link_Type"].ToString());
                            }
                        }
                    }
                }

                // Nothing below runs unless the focused column is the document-number column.
                if (gvDocuments.FocusedColumn != null && gvDocuments.FocusedColumn.Name == "gcDocNumber")
                {
                    if (gvDocuments.DataSource == null) return;
                    drow = ((DataView)grdDocuments.FocusedView.DataSource).ToTable();
                    drow.Rows.Clear();
                    drow.ImportRow((grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow((grdDocuments.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).FocusedRowHandle));
                    if (drow.Rows.Count > 0)
                    {
                        // int.TryParse sets its result to 0 when parsing fails. An empty
                        // PROJECT_ID therefore gives iProjectID 0, not the initial -2, and all
                        // project branches below are skipped.
                        if (drow.Columns.Contains("PROJECT_ID")) int.TryParse(drow.Rows[0]["PROJECT_ID"].ToString(), out iProjectID);
                        int.TryParse(drow.Rows[0]["SRLNO"].ToString(), out irelcode);
                        int.TryParse(drow.Rows[0]["DOCUMENT_GENEALOGYID"].ToString(), out iDocumentGenealogyId);
                        // GENO_CORRES comes from the row when the column exists; otherwise it is
                        // read from DP_LEVEL_DOC for the row's genealogy key, and stays 0 when
                        // there is no key or no result.
                        if (drow.Columns.Contains("GENO_CORRES")) int.TryParse(drow.Rows[0]["GENO_CORRES"].ToString(), out iParentCorresp);
                        else
                        {
                            if (iDocumentGenealogyId > 0)
                            {
                                sbCorresQry[0] = "*,select GENO_CORRES from DP_LEVEL_DOC where geno_key =" + iDocumentGenealogyId.ToString();
                                if (oTools.GetData(oTools.Native, sbCorresQry, ref odsTemplate, ref sMsg) == 1)
                                {
                                    if (odsTemplate != null && odsTemplate.Tables.Count > 0 && odsTemplate.Tables[0].Rows.Count > 0) int.TryParse(odsTemplate.Tables[0].Rows[0]["GENO_CORRES"].ToString(), out iParentCorresp);
                                }
                            }
                        }
                        int.TryParse(drow.Rows[0]["RELATION"].ToString(), out iMailRelation);

                        DataRow[] drTemp;
                        DataTable odt = new DataTable();
                        // drow is a detached copy that the grid does not see, so each template
                        // assignment is repeated on drTemp, the real "Documents" row with the same
                        // SRLNO.
                        drTemp = oDsGrid.Tables["Documents"].Select("SRLNO=" + irelcode.ToString());
                        // Code for Task Expl. module.
                        if (iProjectID > 0 && IsFromTaskDetails == 1 && iMailRelation == 1)
                        {
                            // With relation 1 the document-level template is applied whenever the
                            // template may not be changed (CAN_CHANGE_NUM_LOGIC 0), even if a
                            // document number is already filled in. With no result row,
                            // iCHANGE_NUM_LOGIC_DOCS stays -1 and nothing is assigned.
                            gcDocNumber.OptionsColumn.AllowEdit = true;
                            sbQuery = new string[1];
                            sbQuery[0] = "*, SELECT TEMPLATE_ID AS TMPL_ID,TEMPLATE_CODE AS TMPL_CODE,TEMPLATE_DESC AS TMPL_DESC,DP.CAN_CHANGE_NUM_LOGIC   FROM NGEN_TEMPLATE_MASTER  TM  INNER JOIN DP_LEVEL_DOC DP ON TEMPLATE_ID=DOC_NUM_TMPL_ID  WHERE DP.GENO_KEY=" + iDocumentGenealogyId.ToString();
                            Result = oTools.GetData(oTools.Native, sbQuery, ref odsTaskNumGen, ref sMsg);
                            if (Result == 1)
                            {
                                if (odsTaskNumGen != null && odsTaskNumGen.Tables.Count > 0 && odsTaskNumGen.Tables[0].Rows.Count > 0)
                                {
                                    int.TryParse(odsTaskNumGen.Tables[0].Rows[0]["TMPL_ID"].ToString(), out iTemplateID);
                                    int.TryParse(odsTaskNumGen.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out iCHANGE_NUM_LOGIC_DOCS);
                                }
                                if (iCHANGE_NUM_LOGIC_DOCS == 0)
                                {
                                    drow.Rows[0]["DOC_NUM_TMPL_ID"] = iTemplateID;
                                    drow.Rows[0]["CAN_CHANGE_NUM_LOGIC"] = 0;
                                    if (drTemp.Length != 0)
                                    {
                                        drTemp[0]["DOC_NUM_TMPL_ID"] = iTemplateID;
                                        drTemp[0]["CAN_CHANGE_NUM_LOGIC"] = 0;
                                    }
                                }
                            }
                        }
                        else if (iProjectID > 0 && IsFromTaskDetails == 1 && iMailRelation == 0)
                        {
                            // With relation 0 the template is applied only to a row with no
                            // document number. A row that already has one gets a non-editable
                            // number column.
                            if (drow.Rows[0]["DOCUMENT_NO"].ToString() == "")
                            {
                                gcDocNumber.OptionsColumn.AllowEdit = true;
                                sbQuery = new string[1];
                                sbQuery[0] = "*, SELECT TEMPLATE_ID AS TMPL_ID, TEMPLATE_CODE AS TMPL_CODE,TEMPLATE_DESC AS TMPL_DESC,DP.CAN_CHANGE_NUM_LOGIC   FROM NGEN_TEMPLATE_MASTER  TM  INNER JOIN DP_LEVEL_DOC DP ON TEMPLATE_ID=DOC_NUM_TMPL_ID  WHERE DP.GENO_KEY=" + iDocumentGenealogyId.ToString();
                                Result = oTools.GetData(oTools.Native, sbQuery, ref odsTaskNumGen, ref sMsg);
                                if (Result == 1)
                                {
                                    if (odsTaskNumGen != null && odsTaskNumGen.Tables.Count > 0 && odsTaskNumGen.Tables[0].Rows.Count > 0)
                                    {
                                        int.TryParse(odsTaskNumGen.Tables[0].Rows[0]["TMPL_ID"].ToString(), out iTemplateID);
                                        int.TryParse(odsTaskNumGen.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out iCHANGE_NUM_LOGIC_DOCS);
                                    }
                                    if (iCHANGE_NUM_LOGIC_DOCS == 0)
                                    {
                                        drow.Rows[0]["DOC_NUM_TMPL_ID"] = iTemplateID;
                                        drow.Rows[0]["CAN_CHANGE_NUM_LOGIC"] = 0;
                                            if (drTemp.Length != 0)
                                            {
                                                drTemp[0]["DOC_NUM_TMPL_ID"] = iTemplateID;
                                                drTemp[0]["CAN_CHANGE_NUM_LOGIC"] = 0;
                                            }
                                    }
                                }
                            }
                            else
                            {
                                gcDocNumber.OptionsColumn.AllowEdit = false;
                            }
                        }
                        else if (iProjectID > 0 && iParentCorresp == 0 && (iDocumentGenealogyId > 0))
                        {
                            // Three template sources are queried together: order templates (table
                            // 0), the project's template (table 1) and the document class template
                            // (table 2). They are used in that order of priority.
                            sbQuery[0] = "*,  SELECT TEMPLATE_ID AS TMPL_ID,TEMPLATE_CODE AS TMPL_CODE,TEMPLATE_DESC AS TMPL_DESC  FROM NGEN_TEMPLATE_MASTER  TM   INNER JOIN ORDER_DOC_NUM_TEMPLATE OD ON OD.DOC_NUM_TEMPLATE_ID=TM.TEMPLATE_ID  WHERE OD.ORDER_ID=" + iProjectID.ToString();
                            sbQuery[1] = "*, SELECT TEMPLATE_ID AS TMPL_ID,TEMPLATE_CODE AS TMPL_CODE,TEMPLATE_DESC AS TMPL_DESC,DP.CAN_CHANGE_NUM_LOGIC  FROM NGEN_TEMPLATE_MASTER  TM  INNER JOIN DP_LEVEL_PROJECT DP ON TEMPLATE_ID=PROJECT_NUM_TMPL_ID  INNER JOIN ORDER_MASTER OM ON OM.GENO_KEY=DP.GENO_KEY  WHERE OM.ORDER_ID=" + iProjectID.ToString();
                            sbQuery[2] = "*, SELECT TEMPLATE_ID AS TMPL_ID,TEMPLATE_CODE AS TMPL_CODE,TEMPLATE_DESC AS TMPL_DESC,DP.CAN_CHANGE_NUM_LOGIC   FROM NGEN_TEMPLATE_MASTER  TM  INNER JOIN DP_LEVEL_DOC DP ON TEMPLATE_ID=DOC_NUM_TMPL_ID  WHERE DP.GENO_KEY=" + iDocumentGenealogyId.ToString();
                            Result = oTools.GetData(oTools.Native, sbQuery, ref odsTaskNumGen, ref sMsg);
                            if (Result == 1)
                            {
                                if (odsTaskNumGen != null && odsTaskNumGen.Tables.Count > 0 && odsTaskNumGen.Tables[0].Rows.Count > 0)
                                {
                                    // Exactly one order template is used only for rows without a
                                    // document number. Two or more set DOC_NUM_TMPL_ID to -1; e.g.
                                    // with 2 order templates the later check sees -1, which is not
                                    // above 0, so the column is not made read-only.
                                    if (odsTaskNumGen.Tables[0].Rows.Count == 1)
                                    {
                                        if (odsTaskNumGen.Tables[0].Rows[0]["TMPL_ID"].ToString() != string.Empty && odsTaskNumGen.Tables[0].Rows[0]["TMPL_DESC"].ToString() != string.Empty)
                                        {
                                            int.TryParse(odsTaskNumGen.Tables[0].Rows[0]["TMPL_ID"].ToString(), out iTemplateID);
                                            if (drow.Rows[0]["DOCUMENT_NO"].ToString().Length == 0)
                                            {
                                                drow.Rows[0]["DOC_NUM_TMPL_ID"] = iTemplateID;
                                                drow.Rows[0]["CAN_CHANGE_NUM_LOGIC"] = 0;
                                            }
                                                if (drTemp.Length != 0)
                                                {
                                                    if (drow.Rows[0]["DOCUMENT_NO"].ToString().Length == 0)
                                                    {
                                                        drTemp[0]["DOC_NUM_TMPL_ID"] = iTemplateID;
                                                        drTemp[0]["CAN_CHANGE_NUM_LOGIC"] = 0;
                                                    }
                                                }
                                        }
                                    }
                                    else
                                    {
                                        drow.Rows[0]["DOC_NUM_TMPL_ID"] = -1;
                                        drow.Rows[0]["CAN_CHANGE_NUM_LOGIC"] = 0;
                                            if (drTemp.Length != 0)
                                            {
                                                drTemp[0]["DOC_NUM_TMPL_ID"] = -1;
                                                drTemp[0]["CAN_CHANGE_NUM_LOGIC"] = 0;
                                            }
                                    }
                                }
                                else if (odsTaskNumGen != null && odsTaskNumGen.Tables.Count > 0 && odsTaskNumGen.Tables[1].Rows.Count > 0)
                                {
                                    // The project template applies only when it may not be changed
                                    // and its id is positive, and again only to rows with no
                                    // document number.
                                    int.TryParse(odsTaskNumGen.Tables[1].Rows[0]["TMPL_ID"].ToString(), out iTemplateID);
                                    int.TryParse(odsTaskNumGen.Tables[1].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out iCHANGE_NUM_LOGIC_DOCS);
                                    if (iCHANGE_NUM_LOGIC_DOCS == 0 && iTemplateID > 0)
                                    {
                                        if (drow.Rows[0]["DOCUMENT_NO"].ToString().Length == 0)
                                        {
                                            drow.Rows[0]["DOC_NUM_TMPL_ID"] = iTemplateID;
                                            drow.Rows[0]["CAN_CHANGE_NUM_LOGIC"] = 0;
                                        }
                                            if (drTemp.Length != 0)
                                            {
                                                if (drow.Rows[0]["DOCUMENT_NO"].ToString().Length == 0)
                                                {
                                                    drTemp[0]["DOC_NUM_TMPL_ID"] = iTemplateID;
                                                    drTemp[0]["CAN_CHANGE_NUM_LOGIC"] = 0;
                                                }
                                            }
                                    }
                                }
                                else
                                {
                                    // The class template is the last fallback. With
                                    // CAN_CHANGE_NUM_LOGIC 1 only the copy is updated, and a row
                                    // that already has a number is marked changeable (1), which
                                    // makes the column editable below.
                                    if (odsTaskNumGen.Tables[2].Rows.Count > 0)
                                    {
                                        int.TryParse(odsTaskNumGen.Tables[2].Rows[0]["TMPL_ID"].ToString(), out iTemplateID);
                                        int.TryParse(odsTaskNumGen.Tables[2].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out iCHANGE_NUM_LOGIC_DOCS);
                                    }
                                    if (iCHANGE_NUM_LOGIC_DOCS == 0 && iTemplateID > 0)
                                    {
                                        if (drow.Rows[0]["DOCUMENT_NO"].ToString().Length == 0)
                                        {
                                            drow.Rows[0]["DOC_NUM_TMPL_ID"] = iTemplateID;
                                            drow.Rows[0]["CAN_CHANGE_NUM_LOGIC"] = 0;
                                        }
                                            if (drTemp.Length != 0)
                                            {
                                                if (drow.Rows[0]["DOCUMENT_NO"].ToString().Length == 0)
                                                {
                                                    drTemp[0]["DOC_NUM_TMPL_ID"] = iTemplateID;
                                                    drTemp[0]["CAN_CHANGE_NUM_LOGIC"] = 0;
                                                }
                                            }
                                    }
                                    else if (iCHANGE_NUM_LOGIC_DOCS == 1 && iTemplateID > 0)
                                    {
                                        if (drow.Rows[0]["DOCUMENT_NO"].ToString().Length == 0)
                                        {
                                            drow.Rows[0]["DOC_NUM_TMPL_ID"] = iTemplateID;
                                            drow.Rows[0]["CAN_CHANGE_NUM_LOGIC"] = 0;
                                        }
                                        else
                                        {
                                            drow.Rows[0]["DOC_NUM_TMPL_ID"] = iTemplateID;
                                            drow.Rows[0]["CAN_CHANGE_NUM_LOGIC"] = 1;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a project or with a parent correspondence set, only the
                            // document class template is considered, and only for rows without a
                            // number.
                            sbQuery = new string[1];
                            sbQuery[0] = "*, SELECT TEMPLATE_ID AS TMPL_ID,TEMPLATE_CODE AS TMPL_CODE,TEMPLATE_DESC AS TMPL_DESC,DP.CAN_CHANGE_NUM_LOGIC   FROM NGEN_TEMPLATE_MASTER  TM  INNER JOIN DP_LEVEL_DOC DP ON TEMPLATE_ID=DOC_NUM_TMPL_ID  WHERE DP.GENO_KEY=" + iDocumentGenealogyId.ToString();
                            Result = oTools.GetData(oTools.Native, sbQuery, ref odsTaskNumGen, ref sMsg);
                            if (Result == 1)
                            {
                                if (odsTaskNumGen != null && odsTaskNumGen.Tables.Count > 0 && odsTaskNumGen.Tables[0].Rows.Count > 0)
                                {
                                    int.TryParse(odsTaskNumGen.Tables[0].Rows[0]["TMPL_ID"].ToString(), out iTemplateID);
                                    int.TryParse(odsTaskNumGen.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out iCHANGE_NUM_LOGIC_DOCS);
                                }
                                if (iCHANGE_NUM_LOGIC_DOCS == 0)
                                {
                                    if (drow.Rows[0]["DOCUMENT_NO"].ToString().Length == 0)
                                    {
                                        drow.Rows[0]["DOC_NUM_TMPL_ID"] = iTemplateID;
                                        drow.Rows[0]["CAN_CHANGE_NUM_LOGIC"] = 0;
                                    }
                                        if (drTemp.Length != 0)
                                        {
                                            if (drow.Rows[0]["DOCUMENT_NO"].ToString().Length == 0)
                                            {
                                                drTemp[0]["DOC_NUM_TMPL_ID"] = iTemplateID;
                                                drTemp[0]["CAN_CHANGE_NUM_LOGIC"] = 0;
                                            }
                                        }
                                }
                            }
                        }
                        // Commits the drTemp edits in the grid dataset and the edits on the copy.
                        oDsGrid.AcceptChanges();
                        drow.AcceptChanges();
                        try
                        {
                            // An empty cell parses to 0, so a missing CAN_CHANGE_NUM_LOGIC value
                            // counts as "cannot change" and gets the button editor. A missing
                            // column throws, which is caught, and the value stays -1.
                            int.TryParse(drow.Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString(), out iCAN_CHANGE_NUM_LOGIC);
                        }
                        catch
                        {
                        }
                        try
                        {
                            int.TryParse(drow.Rows[0]["DOC_NUM_TMPL_ID"].ToString(), out iDOC_NUM_TMPL_ID);
                        }
                        catch
                        {
                        }
                        // Not changeable: the number is picked through the button editor, and with
                        // a positive template the column becomes read-only.
                        if (iCAN_CHANGE_NUM_LOGIC == 0)
                        {
                            gcDocNumber.ColumnEdit = ribtnSelectDocumentNumber;
                            if (iDOC_NUM_TMPL_ID > 0)
                            {
                                try
                                {
                                    // A row that has COMMENTS, has not succeeded, and has a number
                                    // and sheet already present in DOC_INFO loses its DOCUMENT_NO
                                    // in the grid row (drTemp); the copy keeps it.
                                    if (drow.Columns.Contains("COMMENTS") && !string.IsNullOrEmpty(drow.Rows[0]["COMMENTS"].ToString().Trim()))
                                    {
                                        if (drTemp.Length != 0 && drow.Columns.Contains("IS_SUCCESS") && oTools.ConvertToInt(drow.Rows[0]["IS_SUCCESS"].ToString()) != 1)
                                        {
                                            if (!string.IsNullOrEmpty(drow.Rows[0]["DOCUMENT_NO"].ToString().Trim()) && !string.IsNullOrEmpty(drow.Rows[0]["SHEET_NO"].ToString().Trim()))
                                            {
                                                string sQuery = string.Empty;
                                                string sRetVal = string.Empty;
                                                sQuery = string.Format("SELECT 1 FROM DOC_INFO WHERE DOC_NO =N'{0}' AND SHEET_NO=N'{1}'", oTools.CompileSQL(drow.Rows[0]["DOCUMENT_NO"].ToString()), oTools.CompileSQL(drow.Rows[0]["SHEET_NO"].ToString()));
                                                oTools.GetFieldValue(sQuery, ref sRetVal, ref sMsg);
                                                if (oTools.ConvertToInt(sRetVal) == 1)
                                                    drTemp[0]["DOCUMENT_NO"] = DBNull.Value;
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                gcDocNumber.OptionsColumn.ReadOnly = true;
                            }
                        }
                        else
                        {
                            // Changeable: the button editor is set only when there is a template.
                            // Otherwise ColumnEdit stays as it was, and the column is made
                            // editable.
                            if (iDOC_NUM_TMPL_ID > 0)
                                gcDocNumber.ColumnEdit = ribtnSelectDocumentNumber;
                            gcDocNumber.OptionsColumn.ReadOnly = false;
                        }
                    }
                }
            }
            catch (Exception oEX)
            {
                try
                {
                    oTools.ErrorLog(oEX.ToString(), oEX.Message, " ", this.Name, " Document");
                }
                catch
                { 
                }
                // Any failure is logged and a generic message is shown; the column settings keep
                // whatever state they reached.
                MessageBox.Show(MsgManager.GetMessage("M_4323"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                sbQuery = null;
                odsTaskNumGen = null;
            }
        }
        #endregion

        /// <summary>
        /// Rows naming a project must name one that exists; the project id is taken from its number.
        /// </summary>
        private int CheckProject(ref string rsErr)
        {
            try
            {
                // Rows are checked in order, and the first unknown project ends the check.
                foreach (DataRow oDr in oDsGrid.Tables["Documents"].Rows)
                {
                    string sProjectNo = oDr["PROJECT_NO"].ToString().Trim();
                    // Rows with no project number are skipped and keep their PROJECT_ID.
                    if (sProjectNo.Length == 0) continue;
                    // The project number is passed to GetParamData as the @p0 value, not joined
                    // into the SQL text.
                    DataTable oDt = GetParamData("SELECT ORDER_ID FROM ORDER_MASTER WHERE ORDER_NO = @p0", sProjectNo);
                    if (oDt.Rows.Count == 0)
                    {
                        rsErr = "Project " + sProjectNo + " does not exist.";
                        return -1;
                    }
                    // When several orders share the number, the first returned ORDER_ID is used.
                    // Rows processed before a failure keep their new PROJECT_ID uncommitted,
                    // because AcceptChanges runs only on success.
                    oDr["PROJECT_ID"] = oDt.Rows[0]["ORDER_ID"];
                }
                oDsGrid.AcceptChanges();
                return 1;
            }
            catch (Exception ex)
            {
                // An exception returns its message to the caller as the error text, so the add
                // handler shows it as a warning.
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                return -1;
            }
        }

        /// <summary>
        /// Marks the rows whose document number is already in the vault (MATCH_EXIST = 1).
        /// </summary>
        private void CheckDocExistInWrench()
        {
            try
            {
                // Outside bulk-attach mode MATCH_EXIST is left untouched.
                if (!bBulkAttachDocsToMultyTasks) return;
                foreach (DataRow oDr in oDsGrid.Tables["Documents"].Rows)
                {
                    string sDocNo = oDr["DOCUMENT_NO"].ToString().Trim();
                    // The flag is stored as the string "1" or "0". An empty document number is "0"
                    // without a database call.
                    oDr["MATCH_EXIST"] = (sDocNo.Length > 0 && GetParamData("SELECT IDOC_ID FROM DOC_INFO WHERE DOC_NO = @p0", sDocNo).Rows.Count > 0) ? "1" : "0";
                }
                oDsGrid.AcceptChanges();
            }
            catch (Exception ex)
            {
                // An error is only logged, and rows already visited keep their new flag.
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
            }
        }

        /// <summary>
        /// Rows with no workflow team (DBNull or "0") get default properties from
        /// SetDefaultDocProperties, whose error text is not used. An index loop is used because a
        /// foreach variable cannot be passed by ref. There is no try block here, so exceptions
        /// reach the add handler's catch.
        /// </summary>
        private void AssignDefaultProjectWorkflow(ref DataSet roDsGrid)
        {
            string sErr = string.Empty;
            for (int i = 0; i < roDsGrid.Tables["Documents"].Rows.Count; i++)
            {
                DataRow oDr = roDsGrid.Tables["Documents"].Rows[i];
                if (oDr["WF_TEAM_ID"] == DBNull.Value || oDr["WF_TEAM_ID"].ToString() == "0") SetDefaultDocProperties(ref oDr, ref sErr);
            }
            roDsGrid.AcceptChanges();
        }

        /// <summary>
        /// Every row needs its document class: rows without one get the message in their MESSAGE column and nothing is added.
        /// </summary>
        private int ValidateDocGenealogy()
        {
            try
            {
                // A row counts as missing its class when the name is null or empty, or the id is
                // null, 0 or negative.
                DataRow[] oDrMissing = oDsGrid.Tables["Documents"].Select("DOCUMENT_GENEALOGY IS NULL OR DOCUMENT_GENEALOGY = '' OR DOCUMENT_GENEALOGYID IS NULL OR DOCUMENT_GENEALOGYID <= 0");
                // Returns 1 only when no row is missing a class. Any exception also returns -1, so
                // the add stops.
                if (oDrMissing.Length == 0) return 1;
                string sMsg = MsgManager.GetMessage("M_2596");
                // The message goes into each offending row's MESSAGE column but is shown to the
                // user only once.
                foreach (DataRow oDr in oDrMissing) oDr["MESSAGE"] = sMsg;
                oDsGrid.AcceptChanges();
                MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                return -1;
            }
        }

        /// <summary>
        /// Shows the task grid with the tasks of the documents and their relation, for the relation to be set.
        /// </summary>
        private void GetTaskProperties()
        {
            // Without a "Tasks" table the call does nothing.
            if (!oDsGrid.Tables.Contains("Tasks")) return;
            // Binding to DefaultView means any sort or row filter set on that view also applies to
            // the task grid.
            grdTask.DataSource = oDsGrid.Tables["Tasks"].DefaultView;
            grdTask.Visible = true;
            grdTask.BringToFront();
        }
    }
}
