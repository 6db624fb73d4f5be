/*
 * Lists files whose replica on a target server has no vault path yet, lets the user select rows
 * and push replication for them, and manages saved grid layouts. Rows come either from the data
 * set handed to the constructor or from ReplicationPending through the date search. Either way
 * they are sorted by LAST_ACCESSED, copied into oDtReplicateFiles and bound to gridView1.
 * RaiseReplicationRequests maps selected grid rows back to that table through SLNO, checks
 * FILE_REPLICA for each, and writes status and error text into the same rows so the grid shows
 * progress. The View menu lists layouts stored in REPLICATION_VIEW for the login; picking one
 * copies its file locally and restores it, while the default view restores the layout file written
 * on first load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Shared;
using Utilities;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace Document
{
    public partial class frmPendingReplRequests : Form
    {
        /// <summary>
        /// Public and static, so every instance shares it and code outside the form can set it;
        /// customViewsToolStripMenuItem_Click clears it before opening the save-view dialog and
        /// reloads the menu only if it is true once the dialog closes.
        /// </summary>
        public static bool bReplaceClick;
        
        /// <summary>
        /// Data set passed in at construction; Load and the export check read it, while the date
        /// search fills its own local of the same name and leaves this field unchanged.
        /// </summary>
        DataSet oDsListofFiles = null;
        Tools oTools = null;
        /// <summary>
        /// Sorted copy of the listed rows that the grid is bound to; RaiseReplicationRequests looks
        /// rows up here by SLNO, FILE_ID and SERVER_ID and writes REPLICATION_STATUS and
        /// ERROR_DETAILS into them.
        /// </summary>
        DataTable oDtReplicateFiles = null;
        /// <summary>
        /// FILE_ID of the layout currently applied; set to 0 when the default view is chosen.
        /// </summary>
        int IViewFileID = -1;
        /// <summary>
        /// Layout file beside the executable holding the grid layout as designed; it is written on
        /// first load and restored by DefaultView, and its file name is reused for the cache copy
        /// and for the copied custom-view file.
        /// </summary>
        string sDefaultSearchGridViewXMLPath = Application.StartupPath + "\\PendingReplicationView.XML";
        /// <summary>
        /// Never assigned in this class, so it stays null and assigning it to a menu item's Image
        /// removes that icon; oBullet, taken at load, marks the active choice.
        /// </summary>
        Image oBlankImage = null;
        Image oBullet = null;

        /// <summary>
        /// Only stores the two references; nothing is loaded or bound until the Load event runs.
        /// </summary>
        public frmPendingReplRequests(ref DataSet oDs, ref Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
            oDsListofFiles = oDs;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string; for example a'b becomes a''b.
        /// </summary>
        private string SqlText(string sValue)
        {
            return sValue == null ? string.Empty : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Replicates the rows selected in gridView1. Selected row handles become SLNO values,
        /// which pick rows in oDtReplicateFiles; for each, the FILE_REPLICA STATUS decides whether
        /// the pair joins a batch sent later through ProcessReplicationRequest, is raised on its
        /// own, or is only marked. Each row's status text is updated as it goes and Refresh
        /// repaints so the grid shows it. Any failure is logged and rethrown with just its message
        /// for btnReplicate_Click to show.
        /// </summary>
        private void RaiseReplicationRequests()
        {
            int[] iSlNo = null;
            string sErr = string.Empty;
            // Receives output from ExecuteSQL when a replica status is reset.
            string[] sSql = new string[1];
            string sUrl = string.Empty;
            string sFileIds = string.Empty;
            string sServerDescription = string.Empty;
            // Passed unchanged to every RaiseReplicationRequest call.
            bool bQ = true;
            int iFileID = -1;
            int iServerID = -1;
            DataSet oDs = null;
            // iSuccess counts rows reported as processed; iExists counts rows already processed,
            // already queued or failed. Together they choose the closing message.
            int iSuccess = 0;
            int iExists = 0;
            Nucleus_GateWay.cDocument oDoc = null;

            try
            {
                // With MultiSelect on, this returns every selected handle; with none selected the
                // user is told and nothing else runs.
                iSlNo = gridView1.GetSelectedRows();
                if (iSlNo.Length == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3348"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                for (int iIndex = 0; iIndex < iSlNo.Length; iIndex++)
                {
                    int iRow = 0;
                    // Grouping is allowed on most columns, and group rows have negative handles in
                    // the XtraGrid, so those are skipped instead of being read as data rows.
                    int.TryParse(iSlNo[iIndex].ToString(), out iRow);
                    if (iRow < 0) continue;
                    // SLNO is the 1-based number ReplicationPending gave each row; selecting rows
                    // with SLNO 3, 7 and 9 builds the list "3,7,9".
                    int.TryParse(gridView1.GetRowCellValue(iSlNo[iIndex], "SLNO").ToString(), out iFileID);
                    if (sFileIds.Length == 0) sFileIds = iFileID.ToString();
                    else sFileIds = sFileIds + "," + iFileID.ToString();
                }
                // iFileID held SLNO values as scratch; it is reset before being used for real
                // FILE_IDs.
                iFileID = -1;
                // Reached only when every selected handle was a group row.
                if (sFileIds.Length <= 0) return;

                // iUploadCount numbers each matched row in turn and becomes its PROCESS_ID, so
                // batch IDs can skip values where a row did not join the batch, for example 1 and
                // 3.
                int iUploadCount = 0;
                DataRow[] oDrClientUploadFile = null;
                string[] sClientUploadFile = new string[1];

                oDoc = new Nucleus_GateWay.cDocument(ref oTools);

                DataSet oDsProcess = new DataSet();
                DataRow oDrProcess = null;
               

                // Fills oDsProcess with the INPUT_MAIN table that batch rows are added to; without
                // that schema the method stops before any row is touched.
                if (oDoc.GetSchemaProcessReplicationRequest(ref oDsProcess, ref sErr) != NucleusEnumerators.ReturnCode_Nucleus.Success) { throw new Exception(sErr); }
                // The IN filter over the comma list picks exactly the rows whose SLNO was
                // selected, in table order rather than selection order.
                oDrClientUploadFile = oDtReplicateFiles.Select("SLNO IN(" + sFileIds + ")");
                if (oDrClientUploadFile != null && oDrClientUploadFile.Length > 0)
                {
                    foreach (DataRow oDr in oDrClientUploadFile)
                    {
                        iUploadCount++;
                        int.TryParse(oDr["FILE_ID"].ToString(), out iFileID);
                        int.TryParse(oDr["SERVER_ID"].ToString(), out iServerID);
                        sServerDescription = oDr["SERVER_VAULT_PATH"].ToString();
                        sUrl = oDr["SERVER_URL"].ToString();
                        // Reads the current STATUS, null taken as 0, and VAULT_PATH of the replica
                        // for this file and target server; rebuilt per row because both ids
                        // change.
                        sClientUploadFile[0] = "*, SELECT ISNULL(STATUS,0) AS STATUS, VAULT_PATH FROM FILE_REPLICA WHERE FILE_ID=" + iFileID.ToString() + " AND SERVER_ID=" + iServerID.ToString();
                        
                        oTools.GetData(oTools.Native, sClientUploadFile, ref oDs, ref sErr);
                        
                        int iStatus = -1;

                        // When no FILE_REPLICA row comes back, or STATUS is outside 0 to 3, the
                        // grid row is left as it is and counted in neither total.
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            int.TryParse(oDs.Tables[0].Rows[0]["STATUS"].ToString(), out iStatus);
                            switch (iStatus)
                            {
                                case 0:
                                case 1: //Proceed
                                    // Statuses 0 and 1 are not raised here; the pair is queued in
                                    // INPUT_MAIN and the row shows Processing until the batch
                                    // result is mapped back below.
                                    oDrProcess = oDsProcess.Tables["INPUT_MAIN"].NewRow();
                                    oDrProcess["PROCESS_ID"] = iUploadCount;
                                    oDrProcess["FILE_ID"] = iFileID;
                                    oDrProcess["SERVER_ID"] = iServerID;
                                    oDsProcess.Tables["INPUT_MAIN"].Rows.Add(oDrProcess);
                                    oDr["REPLICATION_STATUS"] = "Processing";
                                    oDr["ERROR_DETAILS"] = string.Empty;
                                    // AcceptChanges after each edit keeps the bound rows in an
                                    // unchanged state, and Refresh repaints the grid so the new
                                    // status shows during the loop.
                                    oDtReplicateFiles.AcceptChanges();
                                    this.Refresh();
                                    int iRet = -1;
                                    Cursor.Current = Cursors.WaitCursor;
                                    break;
                                case 2: //File is already replicated
                                    iExists++;
                                    oDr["REPLICATION_STATUS"] = "Processed";
                                    oDr["ERROR_DETAILS"] = "Already Processed";
                                    oDtReplicateFiles.AcceptChanges();
                                    this.Refresh();
                                    // A replica with STATUS 2 but an empty VAULT_PATH is reset to
                                    // STATUS 0 and raised again right away instead of staying
                                    // marked as processed.
                                    if (oDs.Tables[0].Rows[0]["VAULT_PATH"].ToString() == string.Empty)
                                    {
                                        sClientUploadFile[0] = " UPDATE FILE_REPLICA SET STATUS = 0 FROM FILE_REPLICA WHERE FILE_ID=" + iFileID.ToString() + " AND SERVER_ID=" + iServerID.ToString();
                                        // ExecuteSQL must return 1 here; anything else aborts the
                                        // whole run through the outer catch.
                                        if (oTools.ExecuteSQL(oTools.Native, sClientUploadFile, ref sSql, ref sErr) != 1) throw new System.ApplicationException(sErr);
                                        oDr["REPLICATION_STATUS"] = "Processing";
                                        oDr["ERROR_DETAILS"] = string.Empty;
                                        oDtReplicateFiles.AcceptChanges();
                                        this.Refresh();
                                        iRet = -1;
                                        Cursor.Current = Cursors.WaitCursor;
                                        sErr = string.Empty;
                                        // The main server is called with Type.Missing in place of
                                        // a URL; every other target gets its SERVER_URL.
                                        if (iServerID == oTools.MainServerID)
                                            iRet = oTools.RaiseReplicationRequest(iFileID, iServerID, Type.Missing, bQ, ref sErr);
                                        else
                                            iRet = oTools.RaiseReplicationRequest(iFileID, iServerID, sUrl, bQ, ref sErr);
                                        // Success needs both the return code and an empty error
                                        // text; a success code that carries any text counts as
                                        // failed.
                                        if (iRet == (int)NucleusEnumerators.ReturnCode_Nucleus.Success && sErr.Trim().Length == 0)
                                        {
                                            iSuccess++;
                                            oDr["REPLICATION_STATUS"] = "Processed";
                                            oDtReplicateFiles.AcceptChanges();
                                            this.Refresh();
                                        }
                                        else
                                        {
                                            // Failures are counted in iExists too, so they lead to
                                            // the second closing message rather than none.
                                            iExists++;
                                            oDr["REPLICATION_STATUS"] = "Failed";
                                            if (!(sErr.Length > 0)) sErr = "Replication failed. Please try after some times.";
                                            // Two specific error texts from the call are replaced
                                            // by one shorter message for the grid.
                                            if (sErr.Equals("Invalid data transport mode is configured. Please report this error to system administrator.") || sErr.Equals("An exception occurred during the operation, making the result invalid.  Check InnerException for exception details.")) sErr = "Not able to connect to the remote server.";
                                            oDr["ERROR_DETAILS"] = sErr;
                                            oDtReplicateFiles.AcceptChanges();
                                            this.Refresh();
                                        }
                                    }
                                    break;
                                case 3: //File is already being processed by scheduler. No further processing is required
                                    // Only ERROR_DETAILS is set here; REPLICATION_STATUS keeps its
                                    // current text.
                                    iExists++;
                                    oDr["ERROR_DETAILS"] = "Already being processed by scheduler";
                                    oDtReplicateFiles.AcceptChanges();
                                    this.Refresh();
                                    break;
                            }
                        }
                    }
                }

                // The batch call runs only when at least one row had status 0 or 1. Its results
                // are read from the _PROCESS_STATUS_ and _NUCLEUS_ERROR_MESSAGE_ columns of each
                // INPUT_MAIN row and mapped back to grid rows by FILE_ID and SERVER_ID.
                if (oDsProcess.Tables["INPUT_MAIN"].Rows.Count > 0)
                {
                    oDoc.ProcessReplicationRequest(ref oDsProcess, ref sErr);
                    // Every batch row whose _PROCESS_STATUS_ is not -1 is marked Processed and
                    // added to iSuccess.
                    DataRow[] oDrSuccessProcessing = oDsProcess.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> -1");
                    if (oDrSuccessProcessing != null && oDrSuccessProcessing.Length > 0)
                    {
                        for (int iIndex = 0; iIndex < oDrSuccessProcessing.Length; iIndex++)
                        {
                            oDrClientUploadFile = null;
                            // The pair came from a row of oDtReplicateFiles, so this lookup is
                            // expected to find it; only the first match is updated.
                            oDrClientUploadFile = oDtReplicateFiles.Select("FILE_ID = " + (int.Parse(oDrSuccessProcessing[iIndex]["FILE_ID"].ToString())) +
                                                                              " AND SERVER_ID = " + (int.Parse(oDrSuccessProcessing[iIndex]["SERVER_ID"].ToString())));
                            iSuccess++;
                            oDrClientUploadFile[0]["REPLICATION_STATUS"] = "Processed";
                            oDtReplicateFiles.AcceptChanges();
                            this.Refresh();
                        }
                    }

                    // Every batch row whose _PROCESS_STATUS_ is not 1 is marked Failed, with the
                    // returned message as its error text.
                    DataRow[] oDrUnSuccessProcessing = oDsProcess.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> 1");
                    if (oDrUnSuccessProcessing != null && oDrUnSuccessProcessing.Length > 0)
                    {
                        for (int iIndex = 0; iIndex < oDrUnSuccessProcessing.Length; iIndex++)
                        {
                            oDrClientUploadFile = null;
                            oDrClientUploadFile = oDtReplicateFiles.Select("FILE_ID = " + (int.Parse(oDrUnSuccessProcessing[iIndex]["FILE_ID"].ToString())) +
                                                                              " AND SERVER_ID = " + (int.Parse(oDrUnSuccessProcessing[iIndex]["SERVER_ID"].ToString())));
                            iExists++;
                            oDrClientUploadFile[0]["REPLICATION_STATUS"] = "Failed"; 
                            oDrClientUploadFile[0]["ERROR_DETAILS"] = oDrUnSuccessProcessing[iIndex]["_NUCLEUS_ERROR_MESSAGE_"];
                            oDtReplicateFiles.AcceptChanges();
                            this.Refresh();
                        }
                    }
                }

                // Example: three rows selected and three reported processed shows the first
                // message; two processed and one already processed shows the second; when iExists
                // is 0 and not all succeeded, no message appears.
                if (iSuccess == iSlNo.Length)
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3455"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                else if (iExists > 0)
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_7807"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                return;
            }
            catch (System.Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
                // The full exception text was logged above; only the message travels on, so the
                // caller shows plain text.
                throw new System.Exception(ex.Message);
            }
            finally
            {
                // Restores the normal cursor on every exit, including the early return and the
                // rethrow.
                Cursor.Current = Cursors.Default;
                oDs = null;
                iSlNo = null;
                sSql = null;
                iFileID = -1;
                iServerID = -1;
                bQ = true;
            }
        }

        /// <summary>
        /// Binds the data passed to the constructor, records the designed layout once, then loads
        /// the saved views, which may apply one of them.
        /// </summary>
        private void frmPendingReplRequests_Load(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView v = null;

            try
            {
               
                // Captures the icon the default view item has from resources; it is reused as the
                // marker for whichever view is active.
                oBullet = this.defaultViewToolStripMenuItem.Image;
                if (oDsListofFiles != null && oDsListofFiles.Tables.Count > 0 && oDsListofFiles.Tables[0].Rows.Count > 0)
                {
                    // ToTable copies rows in sort order into a new table, so the grid gets rows
                    // ordered by LAST_ACCESSED while the passed data set is left as it was.
                    oDsListofFiles.Tables[0].DefaultView.Sort = "LAST_ACCESSED";
                    oDtReplicateFiles = oDsListofFiles.Tables[0].DefaultView.ToTable();

                    // Forces the grid to build its views before binding so FocusedView can be cast
                    // to a GridView right after.
                    grdReplicationDetails.ForceInitialize();
                    grdReplicationDetails.DataSource = oDtReplicateFiles.DefaultView;
                    v = (DevExpress.XtraGrid.Views.Grid.GridView)grdReplicationDetails.FocusedView;
                    if (v != null)
                    {
                        // Clears the selection that binding leaves on the focused row, so
                        // Replicate acts only on rows the user picks.
                        v.UnselectRow(v.FocusedRowHandle);
                        v.ClearSelection();
                    }
                }
                else grdReplicationDetails.DataSource = null;
                // Saved only when missing, and before Set_Cust_Views can apply a stored view, so
                // the file keeps the layout as designed for DefaultView to restore.
                if (!(System.IO.File.Exists(sDefaultSearchGridViewXMLPath)))
                    gridView1.SaveLayoutToXml(sDefaultSearchGridViewXMLPath);
                Set_Cust_Views();

                CWEIManager oDoc = null;
                object currentForm = null;
                oDoc = new CWEIManager(ref oTools);
                currentForm = this;
                string sContext = string.Empty;
                // Passes the assembly's module name, the form name and the form itself; a
                // non-success result leads to no action here.
                if (oDoc.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name,this.Name, ref currentForm, ref sContext) != (int)NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                }
            }
            catch (System.Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// RaiseReplicationRequests rethrows with only the message, so the user sees that text; an
        /// empty message shows nothing.
        /// </summary>
        private void btnReplicate_Click(object sender, EventArgs e)
        {
            try
            {
                RaiseReplicationRequests();
            }
            catch (System.Exception ex)
            {
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnExportToXL_Click(object sender, EventArgs e)
        {
            try
            {
                // Tests the data set given to the constructor, not oDtReplicateFiles, so export is
                // refused when that initial data was empty even if a search has since filled the
                // grid.
                if (!(oDsListofFiles != null && oDsListofFiles.Tables.Count > 0 && oDsListofFiles.Tables[0].Rows.Count > 0)) return;
                SaveFileDialog dv = new SaveFileDialog();
                dv.RestoreDirectory = true;
                dv.Filter = "Excel files (*.xls)|*.xls";
                dv.OverwritePrompt = true;
                dv.CheckFileExists = false;
                dv.CheckPathExists = false;
                // The dialog result is not read; when the user cancels, FileName stays empty and
                // the length test below skips the export.
                dv.ShowDialog();
                if (dv.FileName.ToString().Length > 0)
                    grdReplicationDetails.ExportToXls(dv.FileName);
            }
            catch (System.Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// btnCancel is also the form's CancelButton with DialogResult Cancel, so Esc ends the form
        /// the same way.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
                return;
            }
            catch (System.Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        #region Customised Views
        /// <summary>
        /// Saves the current grid layout into the Cache folder under the user's local app data,
        /// named like the default layout file, and hands that file to frmSavePrivateViews with id
        /// 0.
        /// </summary>
        private void customViewsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            string[] sSql = new string[1];
            string[] sSql1 = new string[1];
            string sFileName = "";
            string sErr = string.Empty;

            try
            {
                int FileInformationID = 0;
                frmSavePrivateViews oView = null;
                sFileName = oTools.LocalUserAppDataPath + "\\Cache\\" + System.IO.Path.GetFileName(sDefaultSearchGridViewXMLPath);

                     // Writing first is what lets the existence test below pass; if the write
                     // throws, the catch below logs it.
                     this.gridView1.SaveLayoutToXml(sFileName);
                if (System.IO.File.Exists(sFileName))
                {
                    bReplaceClick = false;
                    oView = new frmSavePrivateViews(sFileName, FileInformationID, ref oTools);
                    // Lets the dialog rebuild this form's View menu through UpdateViewToolStrip
                    // while it is open.
                    oView.oTypeHandler += new EventHandler(UpdateViewToolStrip);
                    oView.ShowDialog();
                    if (bReplaceClick)
                    {
                        Set_Cust_Views();
                    }
                        // Takes the id the dialog exposes after closing as the active layout.
                        IViewFileID = oView.iFileID;
                    
                }
                else
                {
                        IViewFileID = oView.iFileID;
                }

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Timesheet");
                }
                catch { }
            }
        }

        private void UpdateViewToolStrip(object sender, EventArgs e)
        {
            Set_Cust_Views();
        }

        /// <summary>
        /// Rebuilds the saved-view entries under View for the current login. Existing entries named
        /// with "ts" are removed first, then one item per REPLICATION_VIEW row is added, carrying
        /// its FILE_ID in Name and Tag. Any error, including a failed query, is swallowed and
        /// leaves the menu as it stands at that moment.
        /// </summary>
        private void Set_Cust_Views()
        {

            int i = -1;
            string sErr = "";
            string[] sSql = new string[2];
            DataSet oDS1 = new DataSet();
            System.Windows.Forms.ToolStripItem oItem = null;
            try
            {
                // Removing shifts later items down, so the index steps back to read the next item
                // at the same position; with items A, ts5, ts9 the loop removes ts5, then finds
                // ts9 at index 1 and removes it too.
                for (int iCount = 0; iCount < this.viewToolStripMenuItem.DropDownItems.Count; iCount++)
                {
                    oItem = this.viewToolStripMenuItem.DropDownItems[iCount];
                    if (oItem.Name.StartsWith("ts"))
                    {
                        viewToolStripMenuItem.DropDownItems.Remove(oItem);
                        iCount -= 1;
                    }
                }
                // Each row gives the display name, the FILE_ID of the stored layout file and TYPE,
                // where "1" marks the view to apply while the menu is built.
                sSql[0] = "*,SELECT VIEW_NAME, FILE_ID, TYPE FROM REPLICATION_VIEW WHERE  LOGIN_NAME =  N'" + SqlText(oTools.LoginName) + "'";

                i = oTools.GetData(oTools.Native, sSql, ref oDS1, ref sErr);
                if (i != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success) throw new Exception(sErr);

                if (oDS1 == null || oDS1.Tables.Count < 1) return;
                if (oDS1.Tables[0].Rows.Count > 0)
                {
                    // The menu starts with two items, so a separator belongs at index 2; it is
                    // added only when none is there yet, which keeps repeated rebuilds from
                    // stacking separators.
                    if (viewToolStripMenuItem.DropDownItems.Count <= 2 || viewToolStripMenuItem.DropDownItems[2].GetType() != typeof(ToolStripSeparator))
                        this.viewToolStripMenuItem.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
                    foreach (DataRow dr in oDS1.Tables[0].Rows)
                    {
                        oItem = new ToolStripMenuItem();
                        // The "ts" prefix is how the removal loop and Clear_Cust_Views recognise
                        // these items; Tag holds the FILE_ID read by oItem_Click.
                        oItem.Name = "ts" + dr["FILE_ID"].ToString();
                        oItem.Tag = dr["FILE_ID"].ToString();
                        oItem.Text = dr["VIEW_NAME"].ToString();
                        if (oItem.Tag != null)
                            oItem.Click += new System.EventHandler(this.oItem_Click);
                        // Clicking the row marked TYPE "1" asks oItem_Click to apply that layout
                        // during the rebuild.
                        if (dr["TYPE"].ToString() == "1") oItem.PerformClick();
                        oItem.Visible = true;
                        this.viewToolStripMenuItem.DropDownItems.Add(oItem);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies a saved view: copies its layout file by the FILE_ID in the sender's Tag,
        /// restores it into gridView1, marks the sender with oBullet and blanks the other icons,
        /// then records it in REPLICATION_VIEW as the login's active view. Errors are shown in a
        /// message box.
        /// </summary>
        private void oItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                oTools.Msg("Initilising...");
                Cursor.Current = Cursors.WaitCursor;
                int iFileInformationID = 0;
                int i = -1;
                string sErr = string.Empty;
                System.Windows.Forms.ToolStripItem oItem = null;
                string[] sSql = new string[1];
                string[] sRet = new string[1];

                // A Tag that is not a number throws here and ends in the message box; zero or
                // negative ids return without any change.
                iFileInformationID = Convert.ToInt32(((System.Windows.Forms.ToolStripMenuItem)sender).Tag.ToString());
                if (iFileInformationID <= 0) return;
                string rsTargetPath = string.Empty;

                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);

                // rsTargetPath is empty, so Copy_File picks its default target beside the
                // executable.
                i = Copy_File(iFileInformationID, ref rsTargetPath, ref sErr);
                if (i == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    if (System.IO.File.Exists(rsTargetPath))
                    {
                        this.gridView1.RestoreLayoutFromXml(rsTargetPath);
                    }
                    IViewFileID = iFileInformationID;
                    customViewsToolStripMenuItem.Image = oBlankImage;
                    defaultViewToolStripMenuItem.Image = oBlankImage;
                    // Items that are not ToolStripMenuItem, such as the separator, fail the cast
                    // and are passed over by the empty catch.
                    for (int iCount = 0; iCount < this.viewToolStripMenuItem.DropDownItems.Count; iCount++)
                    {
                        oItem = this.viewToolStripMenuItem.DropDownItems[iCount];
                        try
                        {
                            ((ToolStripMenuItem)oItem).Image = oBlankImage;
                        }
                        catch { }
                    }
                    ((ToolStripMenuItem)sender).Image = oBullet;
                    // The custom views item's check follows whether the restored layout shows the
                    // group panel.
                    if (gridView1.OptionsView.ShowGroupPanel)
                        customViewsToolStripMenuItem.Checked = true;
                    else
                        customViewsToolStripMenuItem.Checked = false;
                }
                // Two statements in one batch: every view of the login is first set to TYPE 0,
                // then the chosen one to 1, so one view is left marked for next time.
                sSql[0] = " UPDATE REPLICATION_VIEW SET TYPE = 0 WHERE LOGIN_NAME =  N'" + SqlText(oTools.LoginName) + "' ;UPDATE REPLICATION_VIEW SET TYPE = 1 WHERE LOGIN_NAME =  N'" + SqlText(oTools.LoginName) + "' AND FILE_ID = " + iFileInformationID.ToString();
                if (oTools.ExecuteSQL(oTools.Native, sSql, ref sRet, ref sErr) != 1) throw new System.ApplicationException(sErr);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Copies the stored file with id viFileID to rsTargetPath and returns the success code, or
        /// -1 with rsErr set. An empty rsTargetPath becomes "1_" plus the default layout name in
        /// the same folder, for example ...\1_PendingReplicationView.XML, and the chosen path is
        /// handed back through the ref.
        /// </summary>
        private int Copy_File(int viFileID, ref string rsTargetPath, ref string rsErr)
        {
            int i = -1;
            int iRet = -1;
            int iFileID = -1;
            string sFileName = "";
            string[] sSql = new string[1];
            DataSet oDs = new DataSet();

            sSql[0] = "*, Select FILE_ID AS EXT_FILE_ID, ORIGINAL_F_NAME From FILE_INDEX Where FILE_ID = " + viFileID.ToString();
            // This call sits before the try, so an exception thrown inside GetData is not caught
            // here and reaches the caller.
            iRet = oTools.GetData(oTools.Native, sSql, ref oDs, ref rsErr);
            try
            {
                if (iRet != (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                {
                    return i;
                }
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    // No FILE_INDEX row for the id gives -1 with a message fetched through
                    // GetMessage.
                    rsErr = oTools.GetMessage("Failed to get the file details", 2020149, true);
                    return i;
                }

                iFileID = Convert.ToInt32(oDs.Tables[0].Rows[0]["EXT_FILE_ID"].ToString());
                sFileName = oDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();

                if (rsTargetPath.Trim().Equals(""))
                {
                    rsTargetPath = Path.GetDirectoryName(sDefaultSearchGridViewXMLPath) + "\\1_" + Path.GetFileName(sDefaultSearchGridViewXMLPath);
                }

                FileManager.FileManager oFile = new FileManager.FileManager(ref oTools);
                // A copy result below 1 is turned into an exception so the catch logs it and
                // returns -1.
                if (oFile.Copy(iFileID, rsTargetPath, ref rsErr, 0) < 1)
                    throw new System.Exception(rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "DocumentTools", "Utilities");
                }
                catch { }
                return i;

            }
            i = (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success;
            return i;
        }
        #endregion
        /// <summary>
        /// Queries the pending list for the picked date range and rebinds the grid the same way
        /// Load does, replacing oDtReplicateFiles, so status texts from earlier runs are gone. An
        /// empty result unbinds the grid.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // This local hides the field of the same name, so the field keeps the data passed at
            // construction.
            DataSet oDsListofFiles = null;
            string sErr = string.Empty;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                if (ReplicationPending(ref oDsListofFiles,dtpFromDate.Value,dtpToDate.Value,ref sErr) != (int)NucleusEnumerators.ReturnCode_Nucleus.Success) throw new System.ApplicationException(sErr);
                if (oDsListofFiles != null && oDsListofFiles.Tables.Count > 0 && oDsListofFiles.Tables[0].Rows.Count > 0)
                {
                    oDsListofFiles.Tables[0].DefaultView.Sort = "LAST_ACCESSED";
                    oDtReplicateFiles = oDsListofFiles.Tables[0].DefaultView.ToTable();

                    grdReplicationDetails.ForceInitialize();
                    grdReplicationDetails.DataSource = oDtReplicateFiles.DefaultView;
                    DevExpress.XtraGrid.Views.Grid.GridView v = (DevExpress.XtraGrid.Views.Grid.GridView)grdReplicationDetails.FocusedView;
                    if (v != null)
                    {
                        v.UnselectRow(v.FocusedRowHandle);
                        v.ClearSelection();
                    }
                }
                else grdReplicationDetails.DataSource = null;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnSearch_Click", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds one SQL text of five SELECTs joined by UNION, runs it through GetData and numbers
        /// the rows from 1 in SLNO. Returns the success code, or -1 with srErr set; a data set
        /// passed in is reused and a null one is created.
        /// </summary>
        private int ReplicationPending(ref DataSet oDsListofFiles, DateTime dtFromDate, DateTime dtToDate, ref string srErr)
        {
            int iReturn = -1;
            StringBuilder strBSql = null;
            string[] sSql = null;
            srErr = string.Empty;
            try
            {
                if (oDsListofFiles == null) oDsListofFiles = new DataSet();
                strBSql = new StringBuilder();
                // Every part returns the same columns in the same order; SLNO, REPLICATION_STATUS
                // and ERROR_DETAILS are blank placeholders filled on the client.
                strBSql.Append("*, SELECT 0 as SLNO,'' as REPLICATION_STATUS,'' as ERROR_DETAILS, DI.DOC_NO,DI.DOC_DESCRIPTION,'Document' as DOCUMENT_TYPE, DI.REV_NO_VALUE ,CAST(DI.VERSION_NO AS VARCHAR(50))AS VERSION_NO,DI.CREATED_ON,DI.LAST_EDITED_ON, DI.SHEET_NO, DI.NO_OF_SHEETS,");
                strBSql.Append("OM.ORDER_NO,OM.ORDER_SHORT_DESCRIPTION as ORDER_DESC,");
                strBSql.Append("SERVER_MST_ORIGINAL.SERVER_DESC,SERVER_MST_TARGET.SERVER_URL,SERVER_MST_TARGET.SERVER_VAULT_PATH,");
                strBSql.Append("FILE_INDEX.FILE_ID, FILE_REPLICA.SERVER_ID,SERVER_MST_TARGET.SERVER_DESC as TOSERVER,file_replica.LAST_ACCESSED FROM FILE_REPLICA ");
                strBSql.Append("INNER JOIN  FILE_INDEX ON FILE_REPLICA.FILE_ID = FILE_INDEX.FILE_ID ");
                strBSql.Append("INNER JOIN ");
                strBSql.Append("SERVER_MST SERVER_MST_ORIGINAL ON FILE_INDEX.SERVER_ID = SERVER_MST_ORIGINAL.SERVER_ID ");
                strBSql.Append("INNER JOIN ");
                strBSql.Append("SERVER_MST SERVER_MST_TARGET ON FILE_REPLICA.SERVER_ID = SERVER_MST_TARGET.SERVER_ID ");
                strBSql.Append("INNER JOIN DOC_INFO DI ON FILE_REPLICA.FILE_ID=DI.FILE_ID ");
                strBSql.Append("LEFT JOIN ORDER_MASTER OM ON DI.ORDER_ID= OM.ORDER_ID ");
                // Filter shared by every part: the replica has no vault path, neither source nor
                // target server is disabled, both allow replication, and the replica was last
                // accessed on a day inside the range.
                strBSql.Append("WHERE ISNULL(FILE_REPLICA.VAULT_PATH,'')='' AND ");
                strBSql.Append("SERVER_MST_ORIGINAL.DISABLED = 0 AND SERVER_MST_TARGET.DISABLED = 0 AND ");
                strBSql.Append("SERVER_MST_TARGET.ALLOW_REPLICATION = 1 AND SERVER_MST_ORIGINAL.ALLOW_REPLICATION = 1 ");
                strBSql.Append("AND (Isnull(file_replica.status, 0) <> 2 or isnull(file_replica.vault_path, '') ='' ) ");
                // Both ends are compared as dates, so the range includes whole days at each end;
                // the invariant culture keeps "/" as the separator in yyyy/MM/dd whatever the
                // user's locale.
                strBSql.Append("AND CAST(file_replica.LAST_ACCESSED  AS DATE ) BETWEEN CAST( N'" + dtFromDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + "' AS DATE) AND CAST( N'" + dtToDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + "' AS DATE) ");
                // UNION, unlike UNION ALL, drops rows identical in every column, so a file found
                // by two parts appears once only when all its columns match.
                strBSql.Append("UNION ");
                strBSql.Append("SELECT 0 as SLNO,'' as REPLICATION_STATUS,'' as ERROR_DETAILS, DI.DOC_NO,DI.DOC_DESCRIPTION, ");
                // Second part: files attached to a document through DOC_INFO_ASSO, with the
                // association type turned into a label; types not listed give a null
                // DOCUMENT_TYPE.
                strBSql.Append("CASE WHEN DIA.ASSOCIATION_TYPE=0 THEN 'Markup' WHEN DIA.ASSOCIATION_TYPE=1 THEN 'Comments' WHEN DIA.ASSOCIATION_TYPE=4 THEN 'Specter'");
                strBSql.Append("WHEN DIA.ASSOCIATION_TYPE=6 THEN 'Related Files' WHEN DIA.ASSOCIATION_TYPE=10 THEN 'Squad Check Comments' WHEN DIA.ASSOCIATION_TYPE=11 THEN 'Client Comments' END as 'DOCUMENT_TYPE', ");
                strBSql.Append("DI.REV_NO_VALUE ,CAST(DI.VERSION_NO AS VARCHAR(50))AS VERSION_NO,DI.CREATED_ON,DI.LAST_EDITED_ON, DI.SHEET_NO,DI.NO_OF_SHEETS,");
                strBSql.Append("OM.ORDER_NO,OM.ORDER_SHORT_DESCRIPTION as ORDER_DESC,");
                strBSql.Append("SERVER_MST_ORIGINAL.SERVER_DESC,SERVER_MST_TARGET.SERVER_URL,SERVER_MST_TARGET.SERVER_VAULT_PATH,");
                strBSql.Append("FILE_INDEX.FILE_ID, FILE_REPLICA.SERVER_ID,SERVER_MST_TARGET.SERVER_DESC as TOSERVER,file_replica.LAST_ACCESSED FROM FILE_REPLICA ");
                strBSql.Append("INNER JOIN  FILE_INDEX ON FILE_REPLICA.FILE_ID = FILE_INDEX.FILE_ID ");
                strBSql.Append("INNER JOIN ");
                strBSql.Append("SERVER_MST SERVER_MST_ORIGINAL ON FILE_INDEX.SERVER_ID = SERVER_MST_ORIGINAL.SERVER_ID ");
                strBSql.Append("INNER JOIN ");
                strBSql.Append("SERVER_MST SERVER_MST_TARGET ON FILE_REPLICA.SERVER_ID = SERVER_MST_TARGET.SERVER_ID ");
                strBSql.Append("INNER JOIN DOC_INFO_ASSO DIA ON FILE_REPLICA.FILE_ID=DIA.FILE_ID ");
                strBSql.Append("INNER JOIN DOC_INFO DI ON DIA.LINK_OBJECT_ID = DI.IDOC_ID  ");
                strBSql.Append("LEFT JOIN ORDER_MASTER OM ON DI.ORDER_ID= OM.ORDER_ID ");
                strBSql.Append("WHERE ISNULL(FILE_REPLICA.VAULT_PATH,'')='' AND ");
                strBSql.Append("SERVER_MST_ORIGINAL.DISABLED = 0 AND SERVER_MST_TARGET.DISABLED = 0 AND ");
                strBSql.Append("SERVER_MST_TARGET.ALLOW_REPLICATION = 1 AND SERVER_MST_ORIGINAL.ALLOW_REPLICATION = 1 ");
                strBSql.Append("AND (Isnull(file_replica.status, 0) <> 2 or isnull(file_replica.vault_path, '') ='' )  ");
                strBSql.Append("AND CAST(file_replica.LAST_ACCESSED  AS DATE ) BETWEEN CAST( N'" + dtFromDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + "' AS DATE) AND CAST( N'" + dtToDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + "' AS DATE) ");
                strBSql.Append("UNION ");
                // Third part: documents referenced through DOC_REF_DOC, reached by REF_IDOC_ID.
                strBSql.Append("SELECT 0 as SLNO,'' as REPLICATION_STATUS,'' as ERROR_DETAILS, DI.DOC_NO,DI.DOC_DESCRIPTION, 'Referenced Documents' as DOCUMENT_TYPE, ");
                strBSql.Append("DI.REV_NO_VALUE ,CAST(DI.VERSION_NO AS VARCHAR(50))AS VERSION_NO,DI.CREATED_ON,DI.LAST_EDITED_ON, DI.SHEET_NO,DI.NO_OF_SHEETS,");
                strBSql.Append("OM.ORDER_NO,OM.ORDER_SHORT_DESCRIPTION as ORDER_DESC,");
                strBSql.Append("SERVER_MST_ORIGINAL.SERVER_DESC,SERVER_MST_TARGET.SERVER_URL,SERVER_MST_TARGET.SERVER_VAULT_PATH,");
                strBSql.Append("FILE_INDEX.FILE_ID, FILE_REPLICA.SERVER_ID,SERVER_MST_TARGET.SERVER_DESC as TOSERVER,file_replica.LAST_ACCESSED FROM DOC_REF_DOC DRD ");
                strBSql.Append("INNER JOIN DOC_INFO DI ON DI.IDOC_ID = DRD.REF_IDOC_ID ");
                strBSql.Append("INNER JOIN FILE_REPLICA  ON DI.FILE_ID = FILE_REPLICA.FILE_ID ");
                strBSql.Append("INNER JOIN  FILE_INDEX ON FILE_REPLICA.FILE_ID = FILE_INDEX.FILE_ID ");
                strBSql.Append("INNER JOIN ");
                strBSql.Append("SERVER_MST SERVER_MST_ORIGINAL ON FILE_INDEX.SERVER_ID = SERVER_MST_ORIGINAL.SERVER_ID ");
                strBSql.Append("INNER JOIN ");
                strBSql.Append("SERVER_MST SERVER_MST_TARGET ON FILE_REPLICA.SERVER_ID = SERVER_MST_TARGET.SERVER_ID ");
                strBSql.Append("LEFT JOIN ORDER_MASTER OM ON DI.ORDER_ID= OM.ORDER_ID ");
                strBSql.Append("WHERE ISNULL(FILE_REPLICA.VAULT_PATH,'')='' AND ");
                strBSql.Append("SERVER_MST_ORIGINAL.DISABLED = 0 AND SERVER_MST_TARGET.DISABLED = 0 AND ");
                strBSql.Append("SERVER_MST_TARGET.ALLOW_REPLICATION = 1 AND SERVER_MST_ORIGINAL.ALLOW_REPLICATION = 1 ");
                strBSql.Append("AND (Isnull(file_replica.status, 0) <> 2 or isnull(file_replica.vault_path, '') ='' ) ");
                strBSql.Append("AND CAST(file_replica.LAST_ACCESSED  AS DATE ) BETWEEN CAST( N'" + dtFromDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + "' AS DATE) AND CAST( N'" + dtToDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + "' AS DATE) ");
                strBSql.Append("UNION ");
                // Fourth part: template files. In a UNION the column names come from the first
                // SELECT, so these quoted aliases rename nothing; the values land in DOC_NO,
                // DOC_DESCRIPTION and the following columns by position.
                strBSql.Append("SELECT 0 as SLNO,'' as REPLICATION_STATUS,'' as ERROR_DETAILS,DI.TEMPLATE_NAME as 'Document Number', ");
                strBSql.Append("DI.TEMPLATE_NAME as 'Document Description','Template' as 'DOCUMENT_TYPE','' as 'Revision Number','' as 'Version Number', ");
                strBSql.Append("NULL AS CREATED_ON,DI.LAST_EDITED_ON, '' AS SHEET_NO, NULL AS NO_OF_SHEETS,'' AS ORDER_NO,'' AS ORDER_DESC, ");
                strBSql.Append("SERVER_MST_ORIGINAL.SERVER_DESC,SERVER_MST_TARGET.SERVER_URL,SERVER_MST_TARGET.SERVER_VAULT_PATH, ");
                strBSql.Append("FILE_INDEX.FILE_ID, FILE_REPLICA.SERVER_ID,SERVER_MST_TARGET.SERVER_DESC as TOSERVER,file_replica.LAST_ACCESSED ");
                strBSql.Append("FROM FILE_REPLICA INNER JOIN  FILE_INDEX ON FILE_REPLICA.FILE_ID = FILE_INDEX.FILE_ID ");
                strBSql.Append("INNER JOIN SERVER_MST SERVER_MST_ORIGINAL ON FILE_INDEX.SERVER_ID = SERVER_MST_ORIGINAL.SERVER_ID ");
                strBSql.Append("INNER JOIN SERVER_MST SERVER_MST_TARGET ON FILE_REPLICA.SERVER_ID = SERVER_MST_TARGET.SERVER_ID ");
                strBSql.Append("INNER JOIN ( select DI.FILE_ID, DI.TEMPLATE_ID, DI.TEMPLATE_NAME, di.LAST_EDITED_ON FROM TEMPLATE_HDR DI  ) DI ON FILE_REPLICA.FILE_ID = DI.FILE_ID ");
                strBSql.Append("WHERE ISNULL(FILE_REPLICA.VAULT_PATH,'')='' AND SERVER_MST_ORIGINAL.DISABLED = 0 AND SERVER_MST_TARGET.DISABLED = 0");
                strBSql.Append("AND SERVER_MST_TARGET.ALLOW_REPLICATION = 1 AND SERVER_MST_ORIGINAL.ALLOW_REPLICATION = 1 AND (Isnull(file_replica.status, 0) <> 2 or isnull(file_replica.vault_path, '') ='' ) ");
                strBSql.Append("AND CAST(file_replica.LAST_ACCESSED  AS DATE ) BETWEEN CAST( N'" + dtFromDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + "' AS DATE) AND CAST( N'" + dtToDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + "' AS DATE) ");
                strBSql.Append("UNION ");
                // Fifth part: workflow files linked through DOC_INFO_ASSO with association type 8.
                strBSql.Append("SELECT 0 as SLNO,'' as REPLICATION_STATUS,'' as ERROR_DETAILS,DI.WF_NAME as 'Document Number', ");
                strBSql.Append("DI.WF_NAME as 'Document Description','Workflow' as 'DOCUMENT_TYPE','' as 'Revision Number','' as 'Version Number', ");
                strBSql.Append("NULL AS CREATED_ON,DI.LAST_EDITED_ON, '' AS SHEET_NO, NULL AS NO_OF_SHEETS, '' AS ORDER_NO,'' AS ORDER_DESC, ");
                strBSql.Append("SERVER_MST_ORIGINAL.SERVER_DESC,SERVER_MST_TARGET.SERVER_URL,SERVER_MST_TARGET.SERVER_VAULT_PATH, ");
                strBSql.Append("FILE_INDEX.FILE_ID, FILE_REPLICA.SERVER_ID,SERVER_MST_TARGET.SERVER_DESC as TOSERVER,file_replica.LAST_ACCESSED  ");
                strBSql.Append("FROM FILE_REPLICA INNER JOIN  FILE_INDEX ON FILE_REPLICA.FILE_ID = FILE_INDEX.FILE_ID ");
                strBSql.Append("INNER JOIN SERVER_MST SERVER_MST_ORIGINAL ON FILE_INDEX.SERVER_ID = SERVER_MST_ORIGINAL.SERVER_ID ");
                strBSql.Append("INNER JOIN SERVER_MST SERVER_MST_TARGET ON FILE_REPLICA.SERVER_ID = SERVER_MST_TARGET.SERVER_ID ");
                strBSql.Append("INNER JOIN (  select DIA.FILE_ID, DI.WF_ID, DI.WF_NAME, di.LAST_EDITED_ON FROM WF_MST DI  INNER JOIN DOC_INFO_ASSO DIA ON DI.WF_ID = DIA.LINK_OBJECT_ID AND DIA.ASSOCIATION_TYPE=8  ) DI ON FILE_REPLICA.FILE_ID = DI.FILE_ID ");
                strBSql.Append("WHERE ISNULL(FILE_REPLICA.VAULT_PATH,'')='' AND SERVER_MST_ORIGINAL.DISABLED = 0 AND SERVER_MST_TARGET.DISABLED = 0 AND SERVER_MST_TARGET.ALLOW_REPLICATION = 1 ");
                strBSql.Append("AND SERVER_MST_ORIGINAL.ALLOW_REPLICATION = 1 AND (Isnull(file_replica.status, 0) <> 2 or isnull(file_replica.vault_path, '') ='' ) ");
                strBSql.Append("AND CAST(file_replica.LAST_ACCESSED  AS DATE ) BETWEEN CAST( N'" + dtFromDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + "' AS DATE) AND CAST( N'" + dtToDate.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture) + "' AS DATE) ");
                
                sSql = new string[1];
                if (strBSql.Length > 0)
                    sSql[0] = strBSql.ToString();

                if (oTools.GetData(oTools.Native, sSql, ref oDsListofFiles, ref srErr) != (int)NucleusEnumerators.ReturnCode_Nucleus.Success) throw new System.ApplicationException(srErr);
                iReturn = (int)NucleusEnumerators.ReturnCode_Nucleus.Success;
                // Numbered in the order the query returned rows, before any sorting, so SLNO is
                // unique per row and serves as the key RaiseReplicationRequests uses.
                int iSlNo = 1;
                foreach (DataRow dr in oDsListofFiles.Tables[0].Rows)
                {
                    dr["SLNO"] = iSlNo++;
                }
                // Leaves the numbered rows in an unchanged state.
                oDsListofFiles.Tables[0].AcceptChanges();
            }
            catch (System.Exception ex)
            {
                srErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                strBSql = null;
                sSql = null;
            }
            return iReturn;
        }

        /// <summary>
        /// Restores the designed layout, moves the marker icon to the default item, blanks the
        /// icons of saved views, and sets every view of the login to TYPE 0 so none is applied on
        /// the next rebuild. Any error text ends in a warning box.
        /// </summary>
        private void defaultViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int iReturn = (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success;
                string sErr = string.Empty;
                string[] sSql = new string[1];
                string[] sRet = new string[1];
                try
                {
                    IViewFileID = 0;
                    iReturn = DefaultView(ref sErr);
                    this.defaultViewToolStripMenuItem.Image = oBullet;
                    this.customViewsToolStripMenuItem.Image = oBlankImage;
                    this.customViewsToolStripMenuItem.Checked = false;
                    Clear_Cust_Views();
                    sSql[0] = "UPDATE REPLICATION_VIEW SET TYPE = 0 WHERE LOGIN_NAME =  N'" + SqlText(oTools.LoginName) + "'";

                    if (oTools.ExecuteSQL(oTools.Native, sSql, ref sRet, ref sErr) != 1) throw new System.ApplicationException(sErr);

                }
                catch (System.Exception ex)
                {
                    sErr = ex.Message;
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "tsDefaultView_Click ", this.Name, " Document");
                    }
                    catch { }
                }
                finally
                {
                    // DefaultView's return value is not checked; only error text it appended, or
                    // text from a later exception, is shown.
                    if (sErr != string.Empty)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Only blanks the icons of "ts" items; the items stay in the menu.
        /// </summary>
        private void Clear_Cust_Views()
        {
            try
            {
                System.Windows.Forms.ToolStripItem tsItem = null;
                for (int iValue = 0; iValue < this.viewToolStripMenuItem.DropDownItems.Count; iValue++)
                {
                    try
                    {
                        tsItem = this.viewToolStripMenuItem.DropDownItems[iValue];
                        if (tsItem.Name.StartsWith("ts"))
                        {
                            ((ToolStripMenuItem)tsItem).Image = oBlankImage;
                        }
                    }
                    catch
                    { }
                }
            }
            catch { }
        }

        /// <summary>
        /// Restores the layout file saved at first load when it exists; without the file the grid
        /// keeps its current layout. Exceptions append their message to rsErr and give -1.
        /// </summary>
        private int DefaultView(ref string rsErr)
        {
            int i = (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Success;
            int iReturn = -1;
            try
            {
                customViewsToolStripMenuItem.Visible = true;
                if (System.IO.File.Exists(sDefaultSearchGridViewXMLPath))
                {
                    this.gridView1.RestoreLayoutFromXml(sDefaultSearchGridViewXMLPath);
                }
                i = iReturn;
                if (customViewsToolStripMenuItem.Checked)
                {
                    // Setting it off and back on leaves it checked while passing through a change
                    // in each direction.
                    customViewsToolStripMenuItem.Checked = false;
                    customViewsToolStripMenuItem.Checked = true;
                }
            }
            catch (System.Exception ex)
            {
                i = -1;
                rsErr = rsErr + ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DefaultView", this.Name, " Document");
                }
                catch
                { }
            }
            return i;
        }

    }
}
