/*
 * Lists documents in a grid with a tick column and opens the files of ticked rows that are checked
 * out by the current login on this computer. The caller's DataSet supplies the rows through its
 * first table, and Load adds an integer ICHK column, bound to the tick column, where 1 means
 * ticked and 0 means not. The select-all box and the per-row checkbox both write ICHK, and the row
 * handler keeps the select-all box in step with the rows. Every handler logs exceptions through
 * Tools.ErrorLog and ignores any failure of the logging itself.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Shared;
using WMsg;

namespace Document
{
    public partial class frmMultipleCheckoutDocuments : Form
    {
        #region Variables
        Tools oTools = null;
        DataSet oDsDoc = new DataSet();
        #endregion

        #region Constructor
        /// <summary>
        /// The DataSet is a reference, so the ICHK column and values written by this form also
        /// appear in the caller's DataSet.
        /// </summary>
        public frmMultipleCheckoutDocuments(ref Tools roTools,DataSet oDsDocuments)
        {
            InitializeComponent();
            oTools = roTools;
            oDsDoc = oDsDocuments;
        }
        #endregion

        #region Events

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnCancel_Click", this.Name, "Document");
                }
                catch { }
            }
            finally
            {}
        }
        private void frmMultipleCheckoutDocuments_Load(object sender, EventArgs e)
        {
            try
            {
                // With a null DataSet, no tables or an empty first table, the grid is never bound
                // and the form shows empty.
                if (oDsDoc != null && oDsDoc.Tables.Count > 0 && oDsDoc.Tables[0].Rows.Count > 0)
                {
                    // The column is added only if missing, so a DataSet shown before is reused,
                    // and every row is then reset to 0 so the form always opens with nothing
                    // ticked.
                    if (!oDsDoc.Tables[0].Columns.Contains("ICHK"))
                        oDsDoc.Tables[0].Columns.Add("ICHK", typeof(System.Int32));

                    for (int i = 0; i < oDsDoc.Tables[0].Rows.Count; i++)
                    {
                        oDsDoc.Tables[0].Rows[i]["ICHK"] = 0;
                    }
                    // Binding happens after ICHK exists so the gcSelect column, whose FieldName is
                    // ICHK, finds its field.
                    grdMultiChkOutDoc.DataSource = oDsDoc.Tables[0];
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmMultipleCheckoutDocuments_Load", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
            }
        }
        private void btnOpen_Click(object sender, EventArgs e)
        {
            String sPath = string.Empty;
            DataRow[] oRowsSelect;
            try
            { 
                if (oDsDoc != null && oDsDoc.Tables.Count > 0 && oDsDoc.Tables[0].Rows.Count > 0)
                {
                    oRowsSelect = oDsDoc.Tables[0].Select("ICHK=1");

                    // A ticked row is opened only when COUT_BY matches the login name and
                    // COUT_MCID matches this computer name, both trimmed and compared
                    // case-insensitively, and COUT_PATH is not blank. For example " user1 "
                    // matches "USER1". Ticked rows that fail these checks are skipped without any
                    // message.
                    foreach (DataRow oRow in oDsDoc.Tables[0].Select("ICHK=1"))
                    {
                        if (oRow["COUT_BY"] != System.DBNull.Value && !oRow["COUT_BY"].ToString().Equals(String.Empty)
                            && oRow["COUT_BY"].ToString().Trim().ToUpper().Equals(oTools.LoginName.Trim().ToUpper())
                            && oRow["COUT_MCID"].ToString().Trim().ToUpper().Equals(System.Windows.Forms.SystemInformation.ComputerName.ToString().Trim().ToUpper())
                            && !oRow["COUT_PATH"].ToString().Trim().Equals(String.Empty)
                            )
                        {
                            sPath = oRow["COUT_PATH"].ToString().Trim();
                                                                           
                            if (System.IO.File.Exists(sPath))
                             {
                                // Files are started one by one in row order as the loop reaches
                                // them.
                                Process.Start(sPath);
                             }
                            else
                            {
                                // The first missing file shows this message and return ends the
                                // loop, so later ticked rows are not opened while files started
                                // earlier stay open.
                                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_548"), 708105, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);                                
                                return;
                            }
                        }
                    }
                }
                else
                    MessageBox.Show(MsgManager.GetMessage("M_7882"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnOpen_Click", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                oRowsSelect = null;
                sPath = string.Empty;
            }
        }

        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (oDsDoc != null && oDsDoc.Tables.Count > 0 && oDsDoc.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < oDsDoc.Tables[0].Rows.Count; i++)
                    {                     
                            // Every row gets the same value, 1 when select-all is checked and 0
                            // when not.
                            if (chkSelectAll.Checked)
                            {
                                oDsDoc.Tables[0].Rows[i]["ICHK"] = 1;                         
                            }
                            else
                            {
                                oDsDoc.Tables[0].Rows[i]["ICHK"] = 0;                                
                            }
                            // AcceptChanges commits pending changes in every table of the DataSet,
                            // not only the ICHK edits.
                            oDsDoc.AcceptChanges();
                    } 
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "chkSelectAll_CheckedChanged", this.Name, "Document");
                }
                catch { }
            }
            finally
            {}
        }
        private void rchSelect_CheckStateChanged(object sender, EventArgs e)
        {
            DataRow[] oRows;
            try
            {
                // PostEditor writes the clicked checkbox value into its row; without it the Select
                // below would still see the row's old ICHK.
                gvMultiChkOutDoc.PostEditor();
                gvMultiChkOutDoc.RefreshEditor(true);
                oDsDoc.AcceptChanges();
                oRows = oDsDoc.Tables[0].Select("ICHK=1");

                // Only the all-or-none cases change the select-all box. With 3 rows, ticking the
                // third gives 3 of 3 and checks it; unticking one of 3 gives 2 and leaves it as it
                // was. Changing its state raises chkSelectAll_CheckedChanged, which rewrites every
                // row to match.
                if (oRows.Length == 0)
                {
                    chkSelectAll.CheckState = CheckState.Unchecked;
                }
                else if (oDsDoc.Tables[0].Rows.Count == oRows.Length)
                {
                    chkSelectAll.CheckState = CheckState.Checked;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "rchSelect_CheckStateChanged", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                oRows = null;
            }
        }
        #endregion
    }
}
