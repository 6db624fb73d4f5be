/*
 * Runs the bulk document editing form: navigation links and toolbar buttons switch which grid
 * columns are shown, open dialogs, and start updates, while grid events keep cells editable or not
 * and fill combo lists as the focused row and column change. Everything works on the rows bound to
 * gvDocuments, which belong to oDsUpdateDetails; oDsCustomChar describes the custom CHAR_ columns.
 * Load must run first, because it fills lookups and restores the saved layout before any grid
 * event fires. Flags such as iDeleted, iUpdateCustomMode and bClearRowAndClose, set elsewhere,
 * steer the grid events and closing. Navigation links, tbn buttons and Load show an exception's
 * message and log it; the other handlers only log it, and a failure of the logger itself is
 * swallowed.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using System.Data.OleDb;
using DevExpress.XtraGrid.Views.BandedGrid;
using System.Reflection;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Card;

namespace Document
{
    public partial class frmBulkDocumentUpdate : System.Windows.Forms.Form
    {
        #region Events

        #region Close
        /// <summary>
        /// Close raises FormClosing, which may ask for confirmation and cancel the close, so the
        /// form can still be open after this handler returns.
        /// </summary>
        private void tbnClose_Click(object sender, System.EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                // An exception is shown to the user first, then logged; the empty catch below
                // keeps a logging failure from escaping the event handler.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }

        #endregion

        #region Genealogy
        /// <summary>
        /// Passing true applies the chosen genealogy to every selected row, and -1 makes the helper
        /// start the search from the focused row's DOCUMENT_GENEALOGYID.
        /// </summary>
        private void navBarItemGenOptions_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                GenelogyForSelectedDocuments(true, -1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Genealogy Options ", this.Name, " Document");
                }
                catch { }
            }
            finally
            { }
        }
        #endregion

        #region Document Properties
        /// <summary>
        /// Shows the basic column set first, then prepares the custom characteristics; the three
        /// datasets go by reference, so the call may replace the objects the form holds.
        /// </summary>
        private void navBaritemDocPropertiesOptions_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {

            try
            {
                bool IsCorrespondence = false;
                GetBasicDocProperties(IsCorrespondence);

                int iRes = -1;
                string sError = string.Empty;

                iRes = PrepareCustomCharacteristics(ref oDsUpdateDetails, ref oDsCustomChar, ref oDsCustomDocDetails, ref sError, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Basic Document Properties", this.Name, " Document");
                }
                catch { }
            }
            finally
            { }
        }
        #endregion

        #region Correspondence Props
        /// <summary>
        /// The true flag switches ShowColumns to the correspondence field list instead of the basic
        /// document fields.
        /// </summary>
        private void navBarItemCorrsOptions_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                bool IsCorrespondence = true;

                GetBasicDocProperties(IsCorrespondence);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Correspondence Properties", this.Name, " Document");
                }
                catch { }
            }
            finally
            { }
        }
        #endregion

        #region Advanced Properties
        /// <summary>
        /// Shows the advanced column set; any exception is shown and logged under the "Advanced
        /// Document Properties" label.
        /// </summary>
        private void navBarItemAdvanceOptions_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                GetAdvancedDocProperties();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Advanced Document Properties", this.Name, " Document");
                }
                catch { }
            }
            finally
            { }
        }
        #endregion

        #region Approval Status code
        /// <summary>
        /// Switches the grid to the approval status columns, including REV_REQ, which the common
        /// selector resets when an approval code is cleared.
        /// </summary>
        private void navBarItemApprstatcodeOptions_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                GetUpdateApprovalStatusCode();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Update Approval Status Code", this.Name, " Document");
                }
                catch { }
            }
            finally
            { }
        }
        #endregion

        #region Replace Options
        /// <summary>
        /// Any exception from the replace step is shown and logged under the "Replace Options"
        /// label.
        /// </summary>
        private void navBarItemReplaceOptions_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                GetReplaceOption();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Replace Options", this.Name, " Document");
                }
                catch { }
            }
            finally
            { }
        }
        #endregion

        #region Update Template
        /// <summary>
        /// Switches the grid to the template columns: TEMPLATE_NAME and NEED_UPDATE_TEMPLATE next
        /// to the document number and revision.
        /// </summary>
        private void navBarUpdateTemplateOptions_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                GetTempalteDetails();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Update Template Details", this.Name, " Document");
                }
                catch { }
            }
            finally
            { }
        }
        #endregion

       
        #region Generate Template
        /// <summary>
        /// Builds a comma-joined list of captions from the visible and grouped columns, copies the
        /// update data, keeps only selected rows, and passes both to the export template dialog.
        /// </summary>
        private void navBarItemGenTempltOptions_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            String sColumnsNames = string.Empty;
            try
            {
                // Only visible columns count, so the caption list follows whichever column set the
                // last navigation link showed.
                for (int i = 0; i < gvDocuments.Columns.Count; i++)
                {
                    if (gvDocuments.Columns[i].Visible)
                    {
                        // Columns with a blank caption, and any caption in this fixed list, are
                        // left out of the template; a match must be exact, including case.
                        if (gvDocuments.Columns[i].Caption.Trim().Length > 0
                               && !(gvDocuments.Columns[i].Caption.Equals("Comments"))
                               && !(gvDocuments.Columns[i].Caption.Equals("Add as folder"))
                               && !(gvDocuments.Columns[i].Caption.Equals("File Name"))
                               && !(gvDocuments.Columns[i].Caption.Equals("Life Cycle Status"))
                               && !(gvDocuments.Columns[i].Caption.Equals("Document Type"))
                               && !(gvDocuments.Columns[i].Caption.Equals("Internal Status Description"))
                               && !(gvDocuments.Columns[i].Caption.Equals("Approval Status Code(Client)"))
                               && !(gvDocuments.Columns[i].Caption.Equals("Approval Status Description"))
                               && !(gvDocuments.Columns[i].Caption.Equals("Revision Required"))
                               && !(gvDocuments.Columns[i].Caption.Equals("Obsolete"))
                               && !(gvDocuments.Columns[i].Caption.Equals("Area Code"))
                               && !(gvDocuments.Columns[i].Caption.Equals("Area Description"))
                               && !(gvDocuments.Columns[i].Caption.Equals("Origin Type"))
                               && !(gvDocuments.Columns[i].Caption.Equals("System Code"))
                               && !(gvDocuments.Columns[i].Caption.Equals("System Description"))
                               && !(gvDocuments.Columns[i].Caption.Trim().Equals("Internal Status Description"))
                            )
                        {
                            // The first caption is taken as is and later ones are trimmed, e.g.
                            // captions "Doc No" and "Title" give "Doc No,Title".
                            if (sColumnsNames.Trim().Length < 1)
                                sColumnsNames = gvDocuments.Columns[i].Caption;
                            else
                                sColumnsNames = sColumnsNames + "," + gvDocuments.Columns[i].Caption.Trim();

                        }
                    }
                }

                // Grouped columns are added too, so a column the user grouped by is still in the
                // template.
                for (int i = 0; i < gvDocuments.GroupedColumns.Count; i++)
                {
                    if (gvDocuments.GroupedColumns[i].Caption.ToString().Trim() != string.Empty)
                    {
                        if (gvDocuments.GroupedColumns[i].Caption.Trim().Length > 0
                            && !(gvDocuments.GroupedColumns[i].Caption.Equals("Comments"))
                            && !(gvDocuments.GroupedColumns[i].Caption.Equals("Add as folder"))
                            && !(gvDocuments.GroupedColumns[i].Caption.Equals("File Name"))
                            && !(gvDocuments.GroupedColumns[i].Caption.Equals("Life Cycle Status"))
                            && !(gvDocuments.GroupedColumns[i].Caption.Equals("Document Type"))
                            && !(gvDocuments.GroupedColumns[i].Caption.Equals("Internal Status Description"))
                            && !(gvDocuments.GroupedColumns[i].Caption.Equals("Approval Status Code(Client)"))
                            && !(gvDocuments.GroupedColumns[i].Caption.Equals("Approval Status Description"))
                            && !(gvDocuments.GroupedColumns[i].Caption.Equals("Revision Required"))
                            && !(gvDocuments.GroupedColumns[i].Caption.Equals("Obsolete"))
                            && !(gvDocuments.GroupedColumns[i].Caption.Equals("Area Code"))
                            && !(gvDocuments.GroupedColumns[i].Caption.Equals("Area Description"))
                            && !(gvDocuments.GroupedColumns[i].Caption.Equals("Origin Type"))
                            && !(gvDocuments.GroupedColumns[i].Caption.Equals("System Code"))
                            && !(gvDocuments.GroupedColumns[i].Caption.Equals("System Description"))
                            && !(gvDocuments.GroupedColumns[i].Caption.Trim().Equals("Internal Status Description"))
                            )
                        {
                            // Contains tests a substring of the joined text, so a grouped caption
                            // already present, or one that appears inside an earlier caption, is
                            // not added again.
                            if (sColumnsNames.Trim().Length < 1)
                                sColumnsNames = gvDocuments.GroupedColumns[i].Caption;
                            else if (!sColumnsNames.Contains(gvDocuments.GroupedColumns[i].Caption))
                                sColumnsNames = sColumnsNames + "," + gvDocuments.GroupedColumns[i].Caption;
                        }
                    }

                }

                DataSet ds = new DataSet();

                // Copy takes the structure and data, so blanking values and removing rows below
                // does not touch oDsUpdateDetails, which is still bound to the grid.
                ds = oDsUpdateDetails.Copy();
                string strName = string.Empty;
                // Set the DBNULL value for the "Not Applicable"
                if (ds!=null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    for (int j = 0; j < ds.Tables[0].Columns.Count; j++)
                    {
                        strName = ds.Tables[0].Columns[j].ColumnName.ToString();
                        // Only columns whose name starts with CHAR_ and is longer than the prefix
                        // are scanned; in them, a cell whose text is exactly "Not Applicable"
                        // becomes DBNull in the copy.
                        if (strName.Length > 5 && strName.Substring(0, 5).Equals("CHAR_"))
                        {
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                if (ds.Tables[0].Rows[i][strName].ToString().Equals("Not Applicable"))
                                {
                                    ds.Tables[0].Rows[i][strName] = DBNull.Value;
                                }
                            }
                        }
                    }
                }

                // Accept the changes made to the data table
                ds.Tables[0].AcceptChanges();
                // Rows are filtered after AcceptChanges, so removing them below takes them out of
                // the copy at once instead of leaving them marked deleted.
                DataRow[] oRows;

                // Filter the rows that are not selected
                oRows = ds.Tables[0].Select("SELECTED=0");

                // delete the unselected rows from the dataset
                for (int i = oRows.Length - 1; i >= 0; --i)
                {
                    // Select returns references to rows in the table, so removing each one leaves
                    // only rows whose SELECTED value is not 0.
                    ds.Tables[0].Rows.Remove(oRows[i]);
                }

                // if row count is zero mean none documents are selected,message box will be shown
                if (ds.Tables[0].Rows.Count == 0)
                {
                    // With no selected rows left the method returns before the dialog is created.
                    MessageBox.Show("Please select atleast one document.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // The dialog gets the custom characteristic set, the filtered copy and the caption
                // list, and is shown modally, so this handler waits until it closes.
                frmExportTemplateSelector frmTmp = new frmExportTemplateSelector(ref oTools);
                frmTmp.oDsCustomChar = oDsCustomChar;
                frmTmp.oDsUpdateDetails = ds;
                frmTmp.sColumnsNames = sColumnsNames;
                frmTmp.ShowDialog();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Generate Template Options", this.Name, " Document");
                }
                catch { }
            }
            finally
            { }
        }
        #endregion

        #region Bulkimport
        /// <summary>
        /// Any exception from the Excel import is shown and logged under the "Bulk Update Options"
        /// label.
        /// </summary>
        private void navBarItemBulkImprtOptions_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                BulkImport();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Bulk Update Options", this.Name, " Document");
                }
                catch { }
            }
            finally
            { }
        }

        #endregion

        #region Generate Custom Based Template
        /// <summary>
        /// PrepareCustomCharacteristics returns 1 on success; any other result turns its error text
        /// into an exception, which the catch shows, and no template is generated.
        /// </summary>
        private void navGenerateCustomOptions_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            int iRes = -1;
            string sError = string.Empty;
            try
            {
                iRes = PrepareCustomCharacteristics(ref oDsUpdateDetails, ref oDsCustomChar, ref oDsCustomDocDetails, ref sError, false);

                if (iRes != 1)
                {
                    throw new Exception(sError);
                }

                GenerateTemplate(1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Generate Custom Based Template", this.Name, " Document");
                }
                catch { }
            }
            finally 
            { }
        }
        #endregion        
        
        #region update to wrench
        private void tbnUpdatetoWrench_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Focus moves to txtTemp before the update, taking it away from any grid cell
                // being edited.
                txtTemp.Focus();
                UpdateDocument();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Update To Wrench ", this.Name, " Document");
                }
                catch { }
            }
            finally
            { }
        }
        #endregion

        #region view creation
        // calls the view creation function
        private void tbnUpdateCustom_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The flag is set before ViewCreation so that call sees a custom view is being
                // built; nothing here resets it.
                bIsCustomView = true;
                ViewCreation();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "View Creation", this.Name, " Document");
                }
                catch { }
            }
            finally
            { }
        }

        /// <summary>
        /// Loads ID, CODE and DESCR of the origin master, ordered by ID, into oDsOriginMaster for
        /// the origin lookups.
        /// </summary>
        public void GetDocOriginMasterDetails()
        {
            string[] arrLoadSearchTables = new string[1];
            string sMessage = string.Empty;
            try
            {
                arrLoadSearchTables[0] = "*, SELECT ID,CODE,DESCR FROM DOC_ORG_MSTR ORDER BY ID";
                // GetData returning less than 1 is treated as failure and its message becomes the
                // exception text.
                if (oTools.GetData(oTools.Native, arrLoadSearchTables, ref oDsOriginMaster, ref sMessage) < 1) throw new System.ApplicationException(sMessage);

            }
            catch (Exception ex)
            {
                try
                {
                    // Failures are only logged, not shown, so Load carries on even when the origin
                    // master could not be read.
                    oTools.ErrorLog(ex.Message.ToString(), ex.Message.ToString(), "GetDocOriginMasterDetails", this.Name, "DocDetails");
                }
                catch { }
            }
        } 

        #endregion

        #region Bulk Update Document Load
        /// <summary>
        /// Sets up the form in order: lookup data, origin master, grid behaviour, revision series,
        /// document rows, localisation, saved layout, then hidden columns and combo style.
        /// </summary>
        private void frmBulkDocumentUpdate_Load(object sender, System.EventArgs e)
        {
            try
            {
                //// To Load Datasource for lookUp Edit Controls
                GetLovMasterDetails();

                // To Load DocumentOrigionmaster
                GetDocOriginMasterDetails();

                // Editors open on mouse down, so one click on a cell starts editing.
                gvDocuments.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
                Shared.WidowsXP.XPVisualize(this);

                CollectDefaultRevisionSeries();

                ShowDocDetails(ref oDsDocDeatils);
                // When ICallFrom is 0 the link for adding more documents is disabled.
                if (ICallFrom == 0)
                {
                    navAddMoreDoc.Enabled = false;
                }
                // Localize off all controls
                Localise();
                // The saved layout is restored after localisation, and gcProjectIndepent is hidden
                // after it, so a restored layout cannot show that column again.
                GetView();
                // The normal view is ticked on the tool strip, matching the layout just restored.
                UpdateViewToolStrip(0);

                gcProjectIndepent.Visible = false;
                // Removing the column from the customization form keeps the user from adding it
                // back.
                gcProjectIndepent.OptionsColumn.ShowInCustomizationForm=false;
             
                // rpiComboAuto accepts typed text but never opens its list.
                rpiComboAuto.TextEditStyle = TextEditStyles.Standard;
                rpiComboAuto.ShowDropDown = ShowDropDown.Never;
                
                Shared.CWEIManager ctlImg = null;
                object frmObj = null;
                ctlImg = new Shared.CWEIManager(ref oTools);
                frmObj = this;
                string sErr = string.Empty;
                // The manager gets the assembly's module name, the form name and the form itself;
                // the error text it may return is not examined here.
                ctlImg.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, Name, ref frmObj, ref sErr);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Bulk Update Document Load", this.Name, " Document");
                }
                catch { }
            }
            finally
            { }
        }
        #endregion

        /// <summary>
        /// Minimizing only changes the window state; errors are logged without a message.
        /// </summary>
        private void tsbMinimize_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Window Minimized", this.Name, "Document");
                }
                catch
                {
                }
            }
        }

        private void tsbRestore_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Restores the window and brings it forward; TopMost stays true afterwards, so the
                // form keeps above other windows until something resets it.
                this.WindowState = FormWindowState.Normal;
                this.StartPosition = FormStartPosition.CenterScreen;
                this.Visible = true;
                this.TopMost = true;
                this.Refresh();
                this.BringToFront();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Window Minimized", this.Name, "Document");
                }
                catch
                {
                }
            }
        }
        #region close
        /// <summary>
        /// Same as tbnClose_Click, except that an exception here is only logged, not shown.
        /// </summary>
        private void tsbCloseProject_Click(object sender, System.EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "window Close ", this.Name, " Document");
                }
                catch
                { }
            }
            finally
            { }
        }
        #endregion
        #region window close

        /// <summary>
        /// Unless bClearRowAndClose is set, the user must confirm closing; the question defaults to
        /// No, and No cancels the close.
        /// </summary>
        private void frmBulkDocumentUpdate_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            string sMsg = string.Empty;
           
            try
            {
                if (!bClearRowAndClose)
                {
                    sMsg = WMsg.MsgManager.GetMessage("M_17281");
                    if (MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.YesNo,MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                
                // UIOperations.Close is given the form's title and the form itself once the close
                // is confirmed or needs no confirmation.
                Shared.UIOperations.Close(this.Text, this);
            }
            catch (Exception ex)
            {
                try
                {
                    // An exception is logged only; it does not set e.Cancel, so the form still
                    // closes.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "form Closing ", this.Name, " Document");
                }
                catch { }
            }
            finally
            { }
        }

        /// <summary>
        /// The minimize, restore and close tool strip buttons appear only while the form is
        /// maximized and are hidden in every other state.
        /// </summary>
        private void frmBulkDocumentUpdate_Resize(object sender, System.EventArgs e)
        {
            //// To show the minimise, restore and close buttons only when maximised
            try
            {
                if (this.WindowState == FormWindowState.Maximized)
                {
                    tsbMinimize.Visible = true;
                    tsbRestore.Visible = true;
                    tsbCloseProject.Visible = true;
                }
                else
                {
                    tsbMinimize.Visible = false;
                    tsbRestore.Visible = false;
                    tsbCloseProject.Visible = false;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Form Resize", this.Name, "Document");
                }
                catch
                {
                }
            }
        }


        #endregion

        #region Focused Row Changed
        /// <summary>
        /// Each row change re-checks what the focused column allows for the new row, since
        /// correspondence and project editability depend on the row's data.
        /// </summary>
        private void gvDocuments_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            int iRes = -1 ;
            string sErr = string.Empty;
            try
            {
                // When iDeleted is not 0, or the selection column has focus, correspondence
                // editability is not recomputed.
                if (iDeleted == 0)
                {
                    if (gvDocuments.FocusedColumn.Name != "gcSelection")
                    {
                        iRes = EnableCorrespondenceProperties(ref sErr);
                    }
                }

                // Columns are matched by Name here, not by FieldName, so renaming a grid column
                // changes which branch runs.
                if (gvDocuments.FocusedColumn.Name == "gcProNo")
                {
                    iRes = EnableProject(ref sErr);
                }

                if (gvDocuments.FocusedColumn.Name == "gcExagencyTransRedate")
                {
                    iRes = EnableVendorDetails(ref sErr);
                }

                if (gvDocuments.FocusedColumn.Name == "gcExagencytransNo")
                {
                    iRes = EnableVendorDetails(ref sErr);
                }
                // ShowComboValue works on the column's FieldName; for a field other than REV_NO,
                // REV_NO_VALUE or SHEET_SIZE it just clears the list.
                if (gvDocuments.FocusedColumn.Name == "gcUserRevNo" || gvDocuments.FocusedColumn.Name == "gcRevNo" || gvDocuments.FocusedColumn.Name == "gcSheetSizeDesc" || gvDocuments.FocusedColumn.Name == "gcAutoCadSpace")
                {
                    ShowComboValue();
                }
                // In custom update mode the custom characteristics view is refreshed for the new
                // row.
                if (iUpdateCustomMode == 1)
                {
                    ShowCustomCharacteristics();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Common Button Click", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }

        #endregion

        #region comboValue saving
        private void rpiCombo_Leave(object sender, EventArgs e)
        {
            try
            {
                // Leaving the combo writes the matching id into the row; SelectedValueChanged
                // calls the same method, so one edit can run it twice with the same result.
                SaveComboValue();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Common Button Click", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }
        #endregion

        #region Genealogy Selection
        private void ribtnSelectGenealogy_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                // The flag is true only while the genealogy search runs for the focused row;
                // finally resets it even when the search throws.
                bGenealogySelection = true;
                GenelogyForSelectedDocuments(false, -1);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Genealogy Changing ", Name, " Document");
                }
                catch { }
            }
            finally
            {
                bGenealogySelection = false;
            }
        }
        #endregion

        #region Change Common combo
        /// <summary>
        /// The right button clears the focused row's value for the focused column, together with
        /// the values tied to it; the close button saves the typed value.
        /// </summary>
        private void ribtnCommonSelector_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // When no row is selected, iRow keeps this 100-slot array, so the length check further
            // down still passes.
            int[] iRow = new int[100];
            DataTable oDtTmpSelectedDocList = new DataTable();
            GridColumn oColumn = null;
            try
            {
                // To Get SelectedRows in GridView
                // To Get Current Row Of the Cell
                GridView oRwView = (GridView)grdDocuments.FocusedView;
                // Negative row handles are not data rows in DevExpress grids, so nothing is
                // changed for them.
                int iCurRow = oRwView.FocusedRowHandle;

                // Get the select column value and check it is a Boolean value               
                if (gvDocuments.SelectedRowsCount > 0)  // Checking if atleast one record is selected in grid.
                {
                    iRow = ((GridView)this.grdDocuments.FocusedView).GetSelectedRows();
                    if (iRow == null) return;

                    // Copy the table with schema first
                    oDtTmpSelectedDocList = ((DataView)this.grdDocuments.FocusedView.DataSource).ToTable();
                    oDtTmpSelectedDocList.Rows.Clear();
                    oDtTmpSelectedDocList.ImportRow(((GridView)this.grdDocuments.FocusedView).GetDataRow(((GridView)this.grdDocuments.FocusedView).FocusedRowHandle));
                }

                if (iCurRow >= 0)
                {
                    DataRow oRow = oRwView.GetDataRow(iCurRow);
                    if (e.Button.Kind == ButtonPredefines.Right)// To Select DropdownSelector
                    {
                        if (iRow.Length != 0)
                        {
                            oColumn = gvDocuments.FocusedColumn;
                            if (oColumn == null) return;
                            // This check is not part of the else chain below, so the PROJECT_NO
                            // chain is still tested after it.
                            if (oColumn.FieldName == "TO_BE_REPLIED_BY_USERNAME")
                            {
                                oRwView.SetFocusedRowCellValue(gcTobeRepliedBYUserName, string.Empty);
                                oRwView.SetFocusedRowCellValue(gcTobeRepliedBY, string.Empty);
                                oDsUpdateDetails.AcceptChanges();
                            }
                            // Clearing a project also clears its area and system code, description
                            // and id; ids get -2 for the project and -1 for area and system.
                            if (oColumn.FieldName == "PROJECT_NO")
                            {
                                oRwView.SetFocusedRowCellValue(gcProNo, string.Empty);
                                oRwView.SetFocusedRowCellValue(gcProDesc, string.Empty);
                                oRwView.SetFocusedRowCellValue(gcProId, -2);
                                oRwView.SetFocusedRowCellValue(gcAreaCode, string.Empty);
                                oRwView.SetFocusedRowCellValue(gcAreaDescription, string.Empty);
                                oRwView.SetFocusedRowCellValue(gcAreaCodeID, -1);
                                oRwView.SetFocusedRowCellValue(gcSystemCode, string.Empty);
                                oRwView.SetFocusedRowCellValue(gcSystemDesc, string.Empty);
                                oRwView.SetFocusedRowCellValue(gcSystemID, -1);
                                // AcceptChanges commits the cleared values, so these rows are back
                                // in the Unchanged state.
                                oDsUpdateDetails.AcceptChanges();
                            }
                            else if (oColumn.FieldName == "APP_STAT_CODE")
                            {
                                oRwView.SetFocusedRowCellValue(this.gcAppStatDescommon, string.Empty);
                                oRwView.SetFocusedRowCellValue(this.gcAppstacodeClient, string.Empty);
                                oRwView.SetFocusedRowCellValue(gcAppstatCode, string.Empty);
                                // When an approval status code is cleared, a REV_REQ of 1 is reset
                                // to 0; an empty REV_REQ is left alone and non-numeric text throws
                                // into the catch.
                                if (oRow["REV_REQ"].ToString() != string.Empty)
                                {
                                    if (Convert.ToInt32(oRow["REV_REQ"].ToString()) == 1)
                                    {
                                        gvDocuments.SetFocusedRowCellValue(gcRevReq, 0);
                                    }
                                }
                                oDsUpdateDetails.AcceptChanges();
                            }
                            else if (oColumn.FieldName == "INT_APPR_STATUS_CODE")
                            {
                                oRwView.SetFocusedRowCellValue(this.gcAppstatDesc, string.Empty);
                                oRwView.SetFocusedRowCellValue(this.gcAppstatcodeint, string.Empty);
                                oDsUpdateDetails.AcceptChanges();
                            }
                        }
                    }
                    else if (e.Button.Kind == ButtonPredefines.Close)    // To Save User Value
                    {
                        // The close button stores the value the user entered for the focused cell.
                        SaveRibuttonValue();
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Common Button Click", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }
        #endregion       
        
        #region Combo Value Changed
        private void rpiCombo_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Picking a value writes the id that goes with it right away, without waiting for
                // the editor to lose focus.
                SaveComboValue();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Common Button Click", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }
        #endregion

        #region FocusedColumn Changed
        /// <summary>
        /// Runs the same checks as the row change, as an else chain, and also picks the editor and
        /// length limit for custom CHAR_ columns.
        /// </summary>
        private void gvDocuments_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            int iRes = -1;
            string sErr = string.Empty;
            try
            {
                if (iDeleted == 0)
                {
                    if (gvDocuments.FocusedColumn.Name != "gcSelection")
                    {
                        iRes = EnableCorrespondenceProperties(ref sErr);
                    }
                }
                if (gvDocuments.FocusedColumn.Name == "gcProNo")
                {
                    iRes = EnableProject(ref sErr);
                }
                else if (gvDocuments.FocusedColumn.Name == "gcExagencyTransRedate")
                {
                    iRes = EnableVendorDetails(ref sErr);
                }
                else if (gvDocuments.FocusedColumn.Name == "gcExagencytransNo")
                {
                    iRes = EnableVendorDetails(ref sErr);
                }

                if (gvDocuments.FocusedColumn.Name == "gcUserRevNo" || gvDocuments.FocusedColumn.Name == "gcRevNo" || gvDocuments.FocusedColumn.Name == "gcSheetSizeDesc" || gvDocuments.FocusedColumn.Name == "gcAutoCadSpace")
                {
                    ShowComboValue();
                }

                // Custom characteristic columns are recognised by the CHAR_ prefix of their field
                // name.
                if (gvDocuments.FocusedColumn.FieldName.ToString().Substring(0, 5).Equals("CHAR_"))
                {
                    if (oDsCustomChar != null && oDsCustomChar.Tables.Count > 0 && oDsCustomChar.Tables[0].Rows.Count > 0)
                    {
                        // The field name passes through CompileSQL before it goes into the Select
                        // filter; only rows with DATA_TYPE 1 and LOV_TYPE 0 get the plain text
                        // editor.
                        DataRow[] roRows = oDsCustomChar.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(gvDocuments.FocusedColumn.FieldName.ToString()) + "' AND DATA_TYPE=1 AND LOV_TYPE=0 ");
                        if (roRows.Length > 0)
                        {
                            gvDocuments.FocusedColumn.ColumnEdit = rpiText;
                            // rpiText is shared, so its MaxLength is whatever FIELD_SIZE the last
                            // matching column had, e.g. "40" gives 40 for every column using
                            // rpiText.
                            rpiText.MaxLength = oTools.ConvertToInt(roRows[0]["FIELD_SIZE"].ToString());
                        }
                    }
                }
                ////For customised characteristics show the matching documents
                if(e.FocusedColumn.Name.StartsWith("tlcChar_"))
                {
                    ShowCustomCharacteristics();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Common Button Click", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }
        #endregion

        #region method to Load Project

        /// <summary>
        /// Makes the project number column editable when the focused row can be copied into a
        /// one-row table; returns 1, or -1 with the message in sErr.
        /// </summary>
        private int EnableProject(ref string sErr)
        {
            int iRes = -1;
            DataTable oDtTmpSelectedDocList = new DataTable();
            int iCount = 0;

            try
            {
                // AcceptChanges commits pending edits in the update dataset before the focused row
                // is copied.
                oDsUpdateDetails.AcceptChanges();
                oDtTmpSelectedDocList = ((DataView)this.grdDocuments.FocusedView.DataSource).ToTable();
                oDtTmpSelectedDocList.Rows.Clear();
                oDtTmpSelectedDocList.ImportRow(((GridView)this.grdDocuments.FocusedView).GetDataRow(((GridView)this.grdDocuments.FocusedView).FocusedRowHandle));

                if (oDtTmpSelectedDocList == null) return -1;
                if (oDtTmpSelectedDocList.Rows.Count > 0)
                {
                    // AllowEdit is only ever set to true here; nothing in this method turns it
                    // back off.
                    gcProNo.OptionsColumn.AllowEdit = true;
                }
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch { }
                return -1;
            }
            finally
            {
                // The temporary table is dropped in finally on both the success and the failure
                // path.
                oDtTmpSelectedDocList = null;
            }
        }
        #endregion        

        #region Selection Changed
        /// <summary>
        /// A selection change re-runs the correspondence and project checks and the custom
        /// characteristics refresh, but not the vendor or combo steps.
        /// </summary>
        private void gvDocuments_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            int iRes = -1;
            string sErr = string.Empty;
            try
            {
                if (iDeleted == 0)
                {
                    if (gvDocuments.FocusedColumn.Name != "gcSelection")
                    {
                        iRes = EnableCorrespondenceProperties(ref sErr);
                    }
                }
                if (gvDocuments.FocusedColumn.Name == "gcProNo")
                {
                    iRes = EnableProject(ref sErr);
                }                
                if (iUpdateCustomMode == 1)
                {
                    ShowCustomCharacteristics();
                }
               
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "Selection Changed", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }
        #endregion
        #endregion        

        private void MarkChanged(DataRow oDr)
        {
            // Rows are flagged only when the table has a VALUE_CHANGED column; a null row is
            // ignored.
            if (oDr != null && oDr.Table.Columns.Contains("VALUE_CHANGED")) oDr["VALUE_CHANGED"] = 1;
        }

        /// <summary>
        /// Gives the selected rows (or the focused one) the document class picked in the class search.
        /// </summary>
        private void GenelogyForSelectedDocuments(bool bSelectedRows, int iGenoKey)
        {
            // The search object is built with the shared tools, as the other lookups here are.
            string sErr = string.Empty;
            DataTable oDtGenealogy = new DataTable();
            Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
            int iGenKey = iGenoKey;
            DataRow oFocused = gvDocuments.GetFocusedDataRow();
            // With no key given, the focused row's DOCUMENT_GENEALOGYID is the start; text that
            // does not parse sets the key to 0, e.g. "abc" gives 0.
            if (iGenKey < 0 && oFocused != null) int.TryParse(oFocused["DOCUMENT_GENEALOGYID"].ToString(), out iGenKey);
            // The key goes by reference, so the value used below is the one the search hands back;
            // a result of -1 throws with the search's error text.
            if (oSearch.Get_Genealogy(Shared.Enumerators.Objects.Document, ref iGenKey, ref oDtGenealogy, ref sErr, false) == -1)
                throw new Exception(sErr);
            // A key of 0 or less, or an empty result table, leaves every row unchanged.
            if (iGenKey <= 0 || oDtGenealogy.Rows.Count == 0) return;
            // true uses every selected row handle; false uses only the focused row.
            int[] aiRows = bSelectedRows ? gvDocuments.GetSelectedRows() : new int[] { gvDocuments.FocusedRowHandle };
            foreach (int iHandle in aiRows)
            {
                DataRow oDr = gvDocuments.GetDataRow(iHandle);
                // Handles with no data row behind them, such as group rows, are skipped.
                if (oDr == null) continue;
                oDr["DOCUMENT_GENEALOGYID"] = iGenKey;
                // The display text is taken from the first result row's GENEALOGY_STRING, and the
                // same key and text go to every target row.
                oDr["DOCUMENT_GENEALOGY"] = oDtGenealogy.Rows[0]["GENEALOGY_STRING"].ToString();
                MarkChanged(oDr);
            }
            // The grid is refreshed so the new genealogy values show at once.
            grdDocuments.RefreshDataSource();
        }

        /// <summary>
        /// Shows exactly the columns whose FieldName is in asFields and hides the rest; visible
        /// order follows gvDocuments.Columns, not the array.
        /// </summary>
        private void ShowColumns(string[] asFields)
        {
            int iIndex = 0;
            foreach (DevExpress.XtraGrid.Columns.GridColumn oCol in gvDocuments.Columns)
            {
                bool bShow = Array.IndexOf(asFields, oCol.FieldName) >= 0;
                oCol.Visible = bShow;
                // VisibleIndex counts up from 0 over the shown columns, e.g. columns A, B, C with
                // fields {C, A} put A at 0 and C at 1 and hide B.
                if (bShow) oCol.VisibleIndex = iIndex++;
            }
        }

        /// <summary>
        /// Shows the basic properties of the documents, or those of correspondence.
        /// </summary>
        private void GetBasicDocProperties(bool bIsCorrespondence)
        {
            // Both lists start with SELECTED and DOCUMENT_NO; only the non-correspondence list has
            // DOCUMENT_GENEALOGY, REV_NO and the sheet fields.
            if (bIsCorrespondence)
                ShowColumns(new string[] { "SELECTED", "DOCUMENT_NO", "DOCUMENT_DESC", "CORRESPONDENCE_TYPE", "LETTER_DATE", "REPLY_CAPTION", "EXPECTED_REPLY_DATE", "TO_BE_REPLIED_BY_USERNAME", "CORR_RECEIPT_DATE", "CORR_ISSUE_DATE", "REPLY_EXPECTED_FROM_USER_NAME", "TOBEREPLY_BY_USER_NAME" });
            else
                ShowColumns(new string[] { "SELECTED", "DOCUMENT_GENEALOGY", "DOCUMENT_NO", "DOCUMENT_DESC", "CLIENT_DOC_NO", "VENDOR_DOC_NO", "REV_NO", "REV_NO_VALUE", "LCS_STATUS", "SHEET_NO", "NO_OF_SHEETS", "SHEET_SIZE", "END_OF_LIFE", "COMMENTS" });
        }

        private void GetAdvancedDocProperties()
        {
            // The advanced set holds project, workflow team, origin, area, system, external agency
            // and AutoCAD fields; DOCUMENT_NO comes before PROJECT_NO only if the grid's column
            // order puts it there.
            ShowColumns(new string[] { "SELECTED", "DOCUMENT_NO", "PROJECT_NO", "PROJECT_DESC", "WF_TEAM_NAME", "ADD_AS_RELEASED", "DOC_ORIGIN_TYPE_DESCR", "DOC_ORIGIN_NAME", "AREA_CODE", "SYSTEM_CODE", "EXT_AGENCY_TRN_NO", "EXT_AGENCY_TRN_RCPT_DATE", "AUTOCAD_SPACE_DESC", "APR_REQ_DESC" });
        }

        private void GetUpdateApprovalStatusCode()
        {
            // The approval set pairs the client and internal status codes with their descriptions
            // and the client's reply fields.
            ShowColumns(new string[] { "SELECTED", "DOCUMENT_NO", "REV_NO", "APP_STAT_CODE", "DESCRIPTION", "INT_APPR_STATUS_CODE", "INTR_STAT_DESC", "CLIENT_CODE", "CLIENT_REF", "RECIVE_BACK_ON", "CLIENT_COMMENTS", "CLIENT_PURPOSE", "REV_REQ" });
        }

        private void GetTempalteDetails()
        {
            // The template set holds TEMPLATE_NAME and NEED_UPDATE_TEMPLATE next to the document
            // number, description and revision.
            ShowColumns(new string[] { "SELECTED", "DOCUMENT_NO", "DOCUMENT_DESC", "REV_NO", "TEMPLATE_NAME", "NEED_UPDATE_TEMPLATE" });
        }

        private void BulkImport()
        {
            string sErr = string.Empty;
            DataSet oDsCommon = new DataSet();
            using (OpenFileDialog oDlg = new OpenFileDialog())
            {
                // Only .xls and .xlsx files are offered; cancelling the dialog ends the import
                // without a message.
                oDlg.Filter = "Excel files (*.xls;*.xlsx)|*.xls;*.xlsx";
                if (oDlg.ShowDialog(this) != DialogResult.OK) return;
                // The documents are imported only when reading the workbook returned 1; a message
                // appears only when a step fails and left error text.
                if ((ImportFromExcelDocuments(oDlg.FileName, ref oDsCommon, ref sErr) != 1 || BulkImportDocuments(oDsCommon, ref sErr) != 1) && sErr.Length > 0)
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void GetView()
        {
            // The layout file lives in the Cache folder under the user's local application data
            // path.
            string sFile = oTools.LocalUserAppDataPath + "\\Cache\\CurrentBulkUpdateUiView.xml";
            // Without the file the grid keeps the layout it was designed with.
            if (System.IO.File.Exists(sFile)) gvDocuments.RestoreLayoutFromXml(sFile);
        }

        private void UpdateViewToolStrip(int iView)
        {
            // 0 ticks the normal view and 1 the custom attribute view; any other value unticks
            // both.
            tsiNormalView.Checked = iView == 0;
            tsiCustomAttributeView.Checked = iView == 1;
        }

        /// <summary>
        /// Correspondence columns are edited only on correspondence rows (GENO_TYPE = 1).
        /// </summary>
        private int EnableCorrespondenceProperties(ref string rsErr)
        {
            try
            {
                // Returns -1 when there is no focused row or column, without changing any column.
                DataRow oDr = gvDocuments.GetFocusedDataRow();
                if (oDr == null || gvDocuments.FocusedColumn == null) return -1;
                // GENO_TYPE text "1" sets the shared iCorrespondence to 1; anything else,
                // including an empty or null value, sets 0.
                iCorrespondence = oDr["GENO_TYPE"].ToString() == "1" ? 1 : 0;
                string[] asCorr = { "CORRESPONDENCE_TYPE", "LETTER_DATE", "REPLY_CAPTION", "EXPECTED_REPLY_DATE", "TO_BE_REPLIED_BY_USERNAME", "CORR_RECEIPT_DATE", "EXPECTED_REV_DATE", "TOBEREPLY_BY_USER_NAME", "REPLY_EXPECTED_FROM_USER_NAME", "CORR_ISSUE_DATE" };
                // Only columns in this list are switched; every other column keeps its AllowEdit
                // setting.
                if (Array.IndexOf(asCorr, gvDocuments.FocusedColumn.FieldName) >= 0)
                    gvDocuments.FocusedColumn.OptionsColumn.AllowEdit = iCorrespondence == 1;
                return 1;
            }
            catch (Exception ex)
            {
                // Exceptions are not logged here; the caller gets the message in rsErr and -1.
                rsErr = ex.Message;
                return -1;
            }
        }

        private int EnableVendorDetails(ref string rsErr)
        {
            // With no focused column or row nothing changes and -1 is returned.
            if (gvDocuments.FocusedColumn == null || gvDocuments.GetFocusedDataRow() == null) return -1;
            // Vendor columns are only ever made editable here; nothing in this method turns them
            // back off.
            gvDocuments.FocusedColumn.OptionsColumn.AllowEdit = true;
            return 1;
        }

        /// <summary>
        /// Fills the list of the focused revision or sheet size column.
        /// </summary>
        private void ShowComboValue()
        {
            try
            {
                DataRow oDr = gvDocuments.GetFocusedDataRow();
                if (oDr == null || gvDocuments.FocusedColumn == null) return;
                string sField = gvDocuments.FocusedColumn.FieldName;
                DataTable oDt = null;
                // The list is cleared before the field check, so a column with no list of its own
                // is left with an empty one.
                rpiCombo.Items.Clear();
                if (sField == "REV_NO" || sField == "REV_NO_VALUE")
                {
                    int iSeries = 0;
                    // REV_NO takes its series from REV_ID and REV_NO_VALUE from LCS_REV_ID; text
                    // that does not parse gives series 0.
                    int.TryParse(oDr[sField == "REV_NO" ? "REV_ID" : "LCS_REV_ID"].ToString(), out iSeries);
                    // External revision numbers are listed in internal order, so the list follows
                    // the series' internal sequence.
                    oDt = GetParamData("SELECT EXTERNAL_REV_NO AS VAL FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID = @p0 ORDER BY INTERNAL_REV_NO", iSeries);
                }
                else if (sField == "SHEET_SIZE")
                    oDt = GetParamData("SELECT SHT_DESC AS VAL FROM DOC_SIZE_MSTR ORDER BY SHT_DESC");
                else
                    return;
                // Each returned VAL becomes one combo item, as text.
                foreach (DataRow oVal in oDt.Rows) rpiCombo.Items.Add(oVal["VAL"].ToString());
            }
            catch (Exception ex)
            {
                // Errors are logged without a message, leaving the list as far as it was filled.
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
            }
        }

        /// <summary>
        /// Keeps the value picked in the list with the id that goes with it.
        /// </summary>
        private void SaveComboValue()
        {
            // PostEditor pushes the editor's current text into the row, so the lookups below see
            // the new value and not the old one.
            gvDocuments.PostEditor();
            DataRow oDr = gvDocuments.GetFocusedDataRow();
            if (oDr == null || gvDocuments.FocusedColumn == null) return;
            string sField = gvDocuments.FocusedColumn.FieldName;
            DataTable oDt = null;
            if (sField == "SHEET_SIZE")
            {
                // The sheet size description is turned into its SHT_SIZE id; with no match,
                // SHEETSIZE_ID keeps its old value.
                oDt = GetParamData("SELECT SHT_SIZE FROM DOC_SIZE_MSTR WHERE SHT_DESC = @p0", oDr["SHEET_SIZE"].ToString());
                if (oDt.Rows.Count > 0) oDr["SHEETSIZE_ID"] = oDt.Rows[0]["SHT_SIZE"];
            }
            else if (sField == "REV_NO" && oDr.Table.Columns.Contains("REV_NO_INDEX"))
            {
                int iSeries = 0;
                int.TryParse(oDr["REV_ID"].ToString(), out iSeries);
                // The external revision text within the row's series is matched to its
                // INTERNAL_REV_NO, which goes to REV_NO_INDEX when found.
                oDt = GetParamData("SELECT INTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID = @p0 AND EXTERNAL_REV_NO = @p1", iSeries, oDr["REV_NO"].ToString());
                if (oDt.Rows.Count > 0) oDr["REV_NO_INDEX"] = oDt.Rows[0]["INTERNAL_REV_NO"];
            }
            // The row is flagged as changed for every focused column with a row, even when no
            // lookup ran.
            MarkChanged(oDr);
        }

        /// <summary>
        /// Runs a query of this form with its values as parameters (@p0, @p1 ...).
        /// </summary>
        private DataTable GetParamData(string sSql, params object[] aoValues)
        {
            // Binds each value to a parameter named p0, p1 and so on by position, e.g. (sql, 5,
            // "B") binds p0=5 and p1="B"; a null value is sent as DBNull.
            DataTable oDt = new DataTable();
            using (Npgsql.NpgsqlConnection oConn = new Npgsql.NpgsqlConnection(oTools.ConnectionString))
            using (Npgsql.NpgsqlCommand oCmd = new Npgsql.NpgsqlCommand(sSql, oConn))
            {
                for (int i = 0; i < aoValues.Length; i++)
                    oCmd.Parameters.Add(new Npgsql.NpgsqlParameter("p" + i.ToString(), aoValues[i] ?? DBNull.Value));
                // Each call opens its own PostgreSQL connection, which the using blocks dispose
                // once the rows are loaded.
                oConn.Open();
                using (Npgsql.NpgsqlDataReader oRdr = oCmd.ExecuteReader())
                    oDt.Load(oRdr);
            }
            // The rows are fully loaded into the table before the connection closes, so callers
            // can use it after this returns.
            return oDt;
        }
    }
}
