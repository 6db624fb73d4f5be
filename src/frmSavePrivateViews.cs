/*
 * A form that lets the current login save the layout file at a given path as a named view, list
 * that login's saved views, delete one, or replace a selected view's file and name. The Load
 * handler reads this login's REPLICATION_VIEW rows into oDsViews and binds them to the tree list.
 * Save rereads the list by calling the Load handler again. Delete edits the tree in place. Save
 * and Delete both finish by calling InvokeDelegate, which runs the caller's oTypeHandler. Replace
 * swaps the stored file content under the same FILE_ID, renames the row, and queues replication
 * requests for other servers. Focusing or clicking a node copies its name into the text box, which
 * Save and Replace read as the view name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;


namespace Document
{
    /// <summary>
    /// Needs a Shared.Tools instance from the caller. All queries, message lookups and error
    /// logging go through it.
    /// </summary>
    public class frmSavePrivateViews : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared with the caller by reference. Every database call in the form passes
        /// oTools.Native and filters by oTools.LoginName.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Save requires this file to exist. It derives the copy's name by replacing
        /// "PendingReplicationView" in this path with the view name. Replace uploads this file as
        /// the new content.
        /// </summary>
        private string sFilePath = "";
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnSave;
        private DevExpress.XtraTreeList.TreeList xtlSaveViews;
        /// <summary>
        /// Refilled by each run of the Load handler and bound to the tree list, so it always
        /// mirrors the last query.
        /// </summary>
        DataSet oDsViews = new DataSet();
        private System.Windows.Forms.Panel panel1;
        private Label lblViewName;
        private TextBox txtViewName;
        private Button btnReplace;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcfileid;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcviewName;
        /// <summary>
        /// Written into the TYPE column when a view is inserted. It stays -1 when the two-argument
        /// constructor is used.
        /// </summary>
        private int iCallFrom = -1;
        /// <summary>
        /// Set only when Add_File returns a positive FILE_ID. It keeps its previous value if a save
        /// fails earlier.
        /// </summary>
        private int iViewFileID = -1;
        public int IViewFileID
        {
            get { return iViewFileID; }
            set { iViewFileID = value; }
        }
        /// <summary>
        /// Reset to 0 at the start of every Save so the catch block's cleanup sees 0 unless
        /// Add_File has produced an id. Replace uses its own local of the same name, not this
        /// field.
        /// </summary>
        public int iFileID = 0;
        /// <summary>
        /// Invoked after a successful Save or Delete. The caller must assign it before those
        /// buttons are used.
        /// </summary>
        public EventHandler oTypeHandler = null;
        private System.ComponentModel.IContainer components = null;
      
        
        /// <summary>
        /// Leaves iCallFrom at -1, so views saved through this form get TYPE -1 on insert.
        /// </summary>
        public frmSavePrivateViews(string vsFilePath, ref Shared.Tools roTools)
		{
            InitializeComponent();
            oTools = roTools;
            sFilePath = vsFilePath;
		}

        /// <summary>
        /// viCall is stored as the TYPE value for rows this form inserts.
        /// </summary>
        public frmSavePrivateViews(string vsFilePath,int viCall, ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
            sFilePath = vsFilePath;
            iCallFrom = viCall;
        }
      

        /// <summary>
        /// Order: validate the name, reject duplicates, copy the file, add it to the document
        /// store, insert the row, then reset TYPE. Any failure after the file is added and before
        /// the row is inserted removes it again in the handler.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            Int32 iReturn = 1;
            // Must happen before any check can throw, so the cleanup in the catch never removes a
            // file from an earlier save.
            iFileID = 0;
            bool bViewInserted = false;
            string sReplacString = "";
            string sTempPath = "";
            string sInvalidChar = "";
            string[] sSQL = new string[2];
            string[] sParam = new string[2];
            DataRow oRow;
            DataSet dsTemp = new DataSet(); 
            DataRow[] dr = null;
            Utilities.DocumentTools oDoc = new Utilities.DocumentTools(ref oTools);

            try
            {
                // The name is trimmed before every check and before it is stored, so "  Sales " is
                // saved as "Sales".
                if (txtViewName.Text.Trim() == "")
                {
                    throw new Exception(oTools.GetMessage("Cannot save view without name", 2100076, true));
                }
                if (txtViewName.Text.Trim() != String.Empty)
                    if (oTools.FindIllegalCharacters(sReplacString, ref sInvalidChar) < 1) throw new Exception(sInvalidChar);

                // A pipe anywhere in the trimmed name is rejected with its own message before the
                // general illegal-character check runs.
                if (txtViewName.Text.ToString().Trim().Contains("|"))
                {
                    throw new Exception(oTools.GetMessage("Cannot save view with pipe character", 2100076, true));
                }


                // A result below 1 means the name failed the check, and sInvalidChar then holds
                // the message that is thrown.
                if (oTools.FindIllegalCharacters(txtViewName.Text, ref sInvalidChar) < 1)
                    throw new Exception(sInvalidChar);

                // Fetches this login's existing view names, only to test the new name for
                // duplicates.
                sSQL[0] = "*," +
                                "SELECT VIEW_NAME," +
                                "   FILE_ID " +
                                "  FROM REPLICATION_VIEW " +
                                "WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName.ToString()) + "' " +
                                "ORDER BY VIEW_NAME "; ;
                iReturn = oTools.GetData(oTools.Native, sSQL, ref dsTemp, ref sInvalidChar);

                // If the query returns no table, an empty table with the same two columns is built
                // so the lookup below finds nothing instead of failing on Tables[0].
                if (dsTemp.Tables.Count <= 0)
                {
                    dsTemp.Tables.Add(new DataTable());
                    dsTemp.Tables[0].Columns.Add(new DataColumn("VIEW_NAME", typeof(string)));
                    dsTemp.Tables[0].Columns.Add(new DataColumn("FILE_ID", typeof(Int32)));
                }
                
                // DataTable.Select is case-insensitive unless CaseSensitive is set. With "Sales"
                // already saved, typing "sales" is rejected as a duplicate.
                dr = dsTemp.Tables[0].Select("VIEW_NAME='" + oTools.CompileSQL(txtViewName.Text.ToString().Trim()) + "'");
                if (dr.Length > 0) throw new Exception(oTools.GetMessage("View name already exist in the list", 2100076, true));

                //copy actual file
                sTempPath = sFilePath;
                // Checked before any file is written, so a missing source fails with nothing to
                // undo.
                if (!System.IO.File.Exists(sTempPath)) throw new Exception(oTools.GetMessage("Failed to copy the view layout file", 2100077, true));
                // Example: a path of C:\Temp\PendingReplicationView.xml and the name Monthly give
                // C:\Temp\Monthly.xml. String.Replace swaps every occurrence, including any in
                // folder names.
                sTempPath = sTempPath.Replace("PendingReplicationView", txtViewName.Text.ToString().Trim());
                // The overwrite flag lets a leftover copy with the same derived name be
                // overwritten instead of failing.
                System.IO.File.Copy(sFilePath, sTempPath, true);
                //add to LM File Managr
                iReturn = oDoc.Add_File(ref iFileID, sTempPath, ref sInvalidChar, Shared.NucleusEnumerators.Document.DocumentType.REPORT_VIEW_SETTING_FILE);
                // Add_File reports success as 1. Otherwise sInvalidChar carries the reason.
                if (iReturn != 1) throw new Exception(sInvalidChar);

                if (iFileID > 0)
                {
                    iViewFileID = iFileID;
                }
               
                //update in View settings
                sSQL[0] = "INSERT INTO REPLICATION_VIEW (VIEW_NAME, " +
                   " FILE_ID, TYPE, LOGIN_NAME) " +
                    "VALUES( N'" + oTools.CompileSQL(txtViewName.Text.ToString().Trim()) + "', " +
                   " " + iFileID.ToString() + ", " + iCallFrom.ToString() + ",  N'" + oTools.CompileSQL(oTools.LoginName.ToString()) + "')";
                iReturn = oTools.ExecuteSQL(oTools.Native, sSQL, ref sParam, ref sInvalidChar);
                if (iReturn != 1) throw new Exception(sInvalidChar);
                // Set straight after the insert succeeds. From here on the catch keeps the stored
                // file, because the row refers to it.
                bViewInserted = true;

                // Success is shown before TYPE is reset. If the reset fails, the failure message
                // follows, but the row and file stay.
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage("View saved successfully.", 2100078, true),
                   oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);

                // Runs only if REPLICATION_VIEW and its TYPE column exist. It sets TYPE to 0 on
                // all of this login's rows, then to 1 on the new FILE_ID, overwriting the
                // iCallFrom value just inserted. After a save, the newest view is the only one of
                // this login's rows with TYPE 1.
                sSQL[0] = "IF EXISTS (SELECT * FROM SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID(N'[DBO].[REPLICATION_VIEW]') AND TYPE IN (N'U')) " +
                          "   BEGIN " +
                          "   IF EXISTS(SELECT * FROM SYS.COLUMNS WHERE NAME = N'TYPE'" +
                          "AND OBJECT_ID = OBJECT_ID(N'REPLICATION_VIEW')) " +
                          "   BEGIN " +
                          "   UPDATE REPLICATION_VIEW SET TYPE = 0 WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName.ToString()) + "' ; " +
                          "UPDATE REPLICATION_VIEW SET TYPE = 1 WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName.ToString()) + "' AND FILE_ID = " + iFileID.ToString() + ";  " +
                          " END   " +
                          " END ";
                iReturn = oTools.ExecuteSQL(oTools.Native, sSQL, ref sParam, ref sInvalidChar);
                if (iReturn != 1) throw new Exception(sInvalidChar); 

                if (dsTemp.Tables.Count <= 0)
                {
                    dsTemp.Tables.Add(new DataTable());
                    dsTemp.Tables[0].Columns.Add(new DataColumn("VIEW_NAME", typeof(string)));
                    dsTemp.Tables[0].Columns.Add(new DataColumn("FILE_ID", typeof(Int32)));
                }
                dsTemp.AcceptChanges();
                oRow = dsTemp.Tables[0].NewRow();
                oRow["VIEW_NAME"] = txtViewName.Text.ToString().Trim();
                oRow["FILE_ID"] = iFileID;
                dsTemp.Tables[0].Rows.Add(oRow); 
                dsTemp.AcceptChanges(); 


                // Calls the Load handler directly to requery and rebind the list so the new view
                // appears.
                this.frmSavePrivateViews_Load(sender, e);
                // Notifies the caller only after the list has been reloaded.
                InvokeDelegate(sender, e);
            }
            catch (Exception ex)
            {
                try
                {
                    // Logging has its own try, so a logging failure cannot stop the cleanup or the
                    // message below.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Reports");
                }
                catch { }
                //if file already get saved, i it fails in between, remove file
                try 
                {
                    // A FILE_ID of 0 means nothing was added yet, so nothing is removed. Once the
                    // row is inserted, the file is kept because the row refers to it.
                    if (iFileID > 0 && !bViewInserted) oDoc.Remove_File(iFileID, ref sInvalidChar);
                }
                catch { }
                // The user sees the fixed text plus the exception's own message, for example the
                // duplicate-name text.
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage("Failed to save view.", 2100078, true) + "\n\n" + ex.Message, oTools.ApplicationName,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }
        private void frmSavePrivateViews_Load(object sender, System.EventArgs e)
        {
            int iReturn = -1;
            string sInvalidChar = "";
            string[] sSQL = new string[1];
            sSQL[0] = "";
            try
            {
                sSQL[0] = "*," +
                                "SELECT VIEW_NAME," +
                                "   FILE_ID " +
                                "  FROM REPLICATION_VIEW " +
                                "WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName.ToString()) + "' " +
                                 "ORDER BY VIEW_NAME "; ;
                // GetData fills oDsViews by reference. A return other than 1 is thrown with the
                // reason and only logged, leaving the list unbound.
                iReturn = oTools.GetData(oTools.Native, sSQL, ref oDsViews, ref sInvalidChar);
                if (iReturn != 1) throw new Exception(sInvalidChar);
                // With no table returned, the method exits before binding, so the tree keeps any
                // earlier data source and the Delete button keeps its previous state.
                if (oDsViews == null || oDsViews.Tables.Count == 0) return;

                // Makes FILE_ID the key of the bound table. Setting the key throws if two rows
                // share a FILE_ID, and that exception is only logged.
                oDsViews.Tables[0].PrimaryKey = new System.Data.DataColumn[] { oDsViews.Tables[0].Columns["FILE_ID"] };
                xtlSaveViews.KeyFieldName = "FILE_Id";
                xtlSaveViews.DataSource = oDsViews.Tables[0].DefaultView;                

                // Delete is enabled only while the list has at least one node.
                if (xtlSaveViews.Nodes.Count <= 0)
                {
                    btnDelete.Enabled = false;
                }
                else
                { 
                    btnDelete.Enabled = true; 
                }

                Shared.CWEIManager oCWEIManager = null;
                object iFormObject = null;
                oCWEIManager = new Shared.CWEIManager(ref oTools);
                iFormObject = this;
                string ierrorMsg = string.Empty;


                // Passes the assembly's module file name, the form's name and the form object to
                // Shared.CWEIManager.
                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref iFormObject, ref ierrorMsg) != 1)
                {

                }

            }
            catch (System.Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "Timesheet");
                }
                catch { }
            }
        }
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            int iReturn = 0;
            string sInvalidChar = "";
            string sViewName = "";
            string[] sSQL = new string[1];
            string[] sParam = new string[1];
            int i = -1;
            try
            {
                // The No button is the default. Any answer other than Yes leaves everything
                // untouched.
                if (System.Windows.Forms.MessageBox.Show(oTools.GetMessage("Are you sure to remove the selected view ?", 1100349, false), oTools.ApplicationName,
                    System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }

                if (xtlSaveViews.Selection[0] == null)
                {
                    return;
                }
                // Reads the name from the selected node, not from the text box.
                sViewName = xtlSaveViews.Selection[0]["VIEW_NAME"].ToString();

                // With an empty name nothing is removed, but the caller is still notified at the
                // end.
                if (sViewName != "")
                {
                    // iReturn is reused here to hold the selected FILE_ID.
                    iReturn = System.Convert.ToInt32(xtlSaveViews.Selection[0]["FILE_ID"].ToString());
                    Utilities.DocumentTools oDoc = new Utilities.DocumentTools(ref oTools);
                    // The stored file is removed before the row. Either step returning something
                    // other than 1 throws, skipping the tree update and the notification.
                    i = oDoc.Remove_File(iReturn, ref sInvalidChar);
                    if (i != 1) throw new Exception(sInvalidChar);

                    // Restricting the delete to the current login means a matching FILE_ID owned
                    // by another login is left alone.
                    sSQL[0] = "DELETE FROM REPLICATION_VIEW " +
                                "WHERE FILE_ID =" + iReturn.ToString() + " AND LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName.ToString()) + "'";
                    i = oTools.ExecuteSQL(oTools.Native, sSQL, ref sParam, ref sInvalidChar);
                    if (i != 1) throw new Exception(sInvalidChar);

                    txtViewName.Text = "";
                    // The node is removed from the tree directly instead of reloading from the
                    // database.
                    xtlSaveViews.DeleteNode(xtlSaveViews.Selection[0]);
                    xtlSaveViews.EndCurrentEdit();
                    xtlSaveViews.Refresh();

                    // Re-evaluated because removing the last node leaves nothing to delete.
                    if (xtlSaveViews.Nodes.Count <= 0)
                    {
                        btnDelete.Enabled = false;
                    }
                    else
                    {
                        btnDelete.Enabled = true;
                    }
                }

                InvokeDelegate(sender, e);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Reports");
                }
                catch { }
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage("Failed to delete view.", 2100073, true) + "\n\n" + ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            finally
            {
                oTools.Msg();
            }
        }
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            try
            {
                Close();
            }
            catch (System.Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "Timesheet");
                }
                catch { }
            }
        }
       

        private void xtlSaveViews_SelectionChanged(object sender, EventArgs e)
        {
            
        }

        private void xtlSaveViews_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            try
            {
                // Copies the selected name into the text box, so a following Replace starts from
                // the current name.
                if (xtlSaveViews.Selection.Count > 0)
                {
                    txtViewName.Text = xtlSaveViews.Selection[0]["VIEW_NAME"].ToString();
                }
            }
            catch (System.Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "Reports");
                }
                catch { }
            }
        }

        private void xtlSaveViews_Click(object sender, EventArgs e)
        {
            try
            {
                // Same copy as the focus handler, but guarded by the node count instead of the
                // selection count.
                if (xtlSaveViews.Nodes.Count > 0)
                {
                    txtViewName.Text = xtlSaveViews.Selection[0]["VIEW_NAME"].ToString();
                }
            }
            catch (System.Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "", this.Name, "Reports");
                }
                catch { }
                MessageBox.Show(err.Message);
            }
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            try
            {
                Int32 iFileID = 0;
                Int32 iReturn = -1;
                string sInvalidChar = string.Empty;
                string sOldViewName = string.Empty;
                string[] sSQL = new string[1];
                string[] sParam = new string[1];
                Utilities.DocumentTools oDoc = new Utilities.DocumentTools(ref oTools);
                DataSet dsTemp = new DataSet();
                DataRow[] dr = null;
                Int32 iServerId = 0;
                // An empty text box makes Replace silently do nothing.
                if (txtViewName.Text == "") return;
                if (xtlSaveViews.Selection[0] != null)
                {

                    // Three queries go in one GetData call, and their results are read back as
                    // Tables[0], [1] and [2] in this order.
                    sSQL = new string[3];

                    sSQL[0] = "*," +
                                "SELECT VIEW_NAME," +
                                "   FILE_ID " +
                                "  FROM REPLICATION_VIEW " +
                                "WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName.ToString()) + "' " +
                                "ORDER BY VIEW_NAME ";

                    // Lists servers that allow replication, are not disabled, and differ from the
                    // server holding the selected file. Each one becomes a replication target
                    // below.
                    sSQL[1] = "*,SELECT SERVER_ID FROM SERVER_MST WHERE ALLOW_REPLICATION=1 AND  DISABLED=0 AND SERVER_ID <>" +
                         "(SELECT SERVER_ID FROM FILE_INDEX where FILE_ID=" + oTools.ConvertToInt(xtlSaveViews.Selection[0]["FILE_ID"].ToString()) + ")";

                    // Finds which server holds the selected file, to compare with oTools.ServerID.
                    sSQL[2] = "*,SELECT SERVER_ID FROM FILE_INDEX WHERE " +
                         " FILE_ID=" + oTools.ConvertToInt(xtlSaveViews.Selection[0]["FILE_ID"].ToString()) + "";

                    iReturn = oTools.GetData(oTools.Native, sSQL, ref dsTemp, ref sInvalidChar);

                    // A failed query ends Replace without any message.
                    if (iReturn != 1) return;
                    Array.Clear(sSQL, 0, 1);
                    sSQL = new string[1];

                    if (iReturn != 1) throw new Exception(sInvalidChar.ToString());
                    if (dsTemp.Tables.Count <= 0)
                    {
                        dsTemp.Tables.Add(new DataTable());
                        dsTemp.Tables[0].Columns.Add(new DataColumn("VIEW_NAME", typeof(string)));
                        dsTemp.Tables[0].Columns.Add(new DataColumn("FILE_ID", typeof(Int32)));
                    }
                    // iServerId stays 0 when the third table is missing or empty. Unless
                    // oTools.ServerID is also 0, the replace is then refused as a cross-server
                    // view.
                    if (dsTemp.Tables.Count > 2 && dsTemp.Tables[2].Rows.Count > 0)
                    {
                        iServerId = oTools.ConvertToInt(dsTemp.Tables[2].Rows[0]["SERVER_ID"].ToString());
                    }
                    if (iServerId != oTools.ServerID)
                    {
                        throw new Exception("Selected view is created in different server.");
                    }
                    // The selected row's own FILE_ID is excluded. Example: with Sales (FILE_ID 7)
                    // and Costs (FILE_ID 9), renaming 9 to Sales is rejected, while keeping 9 as
                    // Costs is allowed.
                    dr = dsTemp.Tables[0].Select("VIEW_NAME='" + oTools.CompileSQL(txtViewName.Text.ToString().Trim()) + "' and FILE_ID<>" + oTools.ConvertToInt(xtlSaveViews.Selection[0]["FILE_ID"].ToString()) + "");
                    if (dr.Length > 0) throw new Exception(oTools.GetMessage("View name already exist in the list", 2100076, true));

                    if (MessageBox.Show(this, oTools.GetMessage("Are you sure you want to replace this view?", 2100075, false), oTools.ApplicationName,
                       MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.No) return;
                    sOldViewName = xtlSaveViews.Selection[0]["VIEW_NAME"].ToString();
                    // The FILE_ID is captured only after the user confirms. Replace keeps this id
                    // rather than creating a new one.
                    iFileID = System.Convert.ToInt32(xtlSaveViews.Selection[0]["FILE_ID"].ToString());

                }
                else
                {
                    throw new Exception(oTools.GetMessage("Select a view to replace.", 2100072, true));
                }

                //copy actual file
                if (!System.IO.File.Exists(sFilePath)) throw new Exception(oTools.GetMessage("Failed to copy the view layout file.", 2100077, true));
                sSQL = new string[1];

                // Shown while the file is replaced and requests are built. The finally block
                // restores it on every path.
                Cursor.Current = Cursors.WaitCursor;
                // Replace_File swaps the stored content under the same FILE_ID, so nothing is
                // copied under a new name as Save does.
                iReturn = oDoc.Replace_File(iFileID, sFilePath, ref sInvalidChar);
                if (iReturn != 1) throw new Exception(sInvalidChar);


                // Renames the row, again limited to the current login.
                sSQL[0] = " UPDATE REPLICATION_VIEW SET VIEW_NAME =  N'" + oTools.CompileSQL(txtViewName.Text) +
                      "' WHERE FILE_ID = " + iFileID + " AND LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName.ToString()) + "'";
                iReturn = oTools.ExecuteSQL(oTools.Native, sSQL, ref sParam, ref sInvalidChar);
                if (iReturn != 1) throw new Exception(sInvalidChar);

                Nucleus_GateWay.cDocument oDocument = new Nucleus_GateWay.cDocument(ref oTools);
                DataSet dsInput = new DataSet();
                DataRow oRow;
                string IP = string.Empty;
                string sMachineName = string.Empty;
                // Gives dsInput its INPUT_MAIN schema, which the rows below are added to.
                oDocument.GetSchemaCreateReplicationRequest(ref dsInput, ref sInvalidChar);
              
                // The machine name is written into each request only when it is non-empty.
                iReturn = oTools.GetMachineNameAndIp(ref sMachineName, ref IP, ref sInvalidChar);
                if (dsTemp != null && dsTemp.Tables.Count > 1 && dsTemp.Tables[1].Rows.Count > 0)
                {
                    // Builds one request per target server. Example: for target servers 4 and 6 it
                    // adds rows with PROCESS_ID 1 and 2, both with this FILE_ID.
                    for (int i = 0; i < dsTemp.Tables[1].Rows.Count; i++)
                    {
                        oRow = dsInput.Tables["INPUT_MAIN"].NewRow();
                        oRow["PROCESS_ID"] = (i + 1);
                        oRow["FILE_ID"] = iFileID;
                        oRow["SERVER_ID"] = oTools.ConvertToInt(dsTemp.Tables[1].Rows[i]["SERVER_ID"].ToString());
                        // Set only when the schema has this column, so older schemas still accept
                        // the rows.
                        if (dsInput.Tables["INPUT_MAIN"].Columns.Contains("REPLACE_REPLICATED_FILE")) oRow["REPLACE_REPLICATED_FILE"] = 1;

                        if (sMachineName != String.Empty)
                        {
                            oRow["RAISED_FROM_MACHINE"] = sMachineName;
                        }
                        dsInput.Tables["INPUT_MAIN"].Rows.Add(oRow);
                    }
                }

                // With no other replicating servers no rows exist, and no replication request is
                // sent.
                if (dsInput != null && dsInput.Tables.Count > 0 && dsInput.Tables[0].Rows.Count > 0)
                {
                    if (oDocument.CreateReplicationRequest(ref dsInput, ref sInvalidChar) != Shared.NucleusEnumerators.ReturnCode_Nucleus.OK)
                    {
                        throw new Exception(sInvalidChar);
                    }
                }
                frmPendingReplRequests.bReplaceClick = true;
                // The selected node is renamed in place. Unlike Save and Delete, Replace neither
                // reloads the list nor calls oTypeHandler.
                xtlSaveViews.Selection[0]["VIEW_NAME"] = txtViewName.Text;
                Cursor.Current = Cursors.Default; 
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage("View saved successfully", 2100071, false)
                    , oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

            }
            catch (Exception ex)
            {
                // The message box comes before logging, so the user is told even if logging then
                // fails.
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage("Failed to Replace view.", 2100078, true) + "\n\n" + ex.Message, oTools.ApplicationName,
                   System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnReplace_Click", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Forwards the button's own sender and Click arguments to oTypeHandler synchronously.
        /// </summary>
        private void InvokeDelegate(System.Object sender, EventArgs eE)
        {
            this.oTypeHandler.Invoke(sender, eE);
        }
  
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        /// <summary>
        /// Only the VIEW_NAME column is made visible, so FILE_ID stays hidden, and names are capped
        /// at 50 characters. The Load event is wired here to the same handler that Save calls
        /// directly.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSavePrivateViews));
            this.btnClose = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.xtlSaveViews = new DevExpress.XtraTreeList.TreeList();
            this.tlcfileid = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcviewName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnReplace = new System.Windows.Forms.Button();
            this.lblViewName = new System.Windows.Forms.Label();
            this.txtViewName = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.xtlSaveViews)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(269, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(107, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(26, 2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "&Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // xtlSaveViews
            // 
            this.xtlSaveViews.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcfileid,
            this.tlcviewName});
            this.xtlSaveViews.Location = new System.Drawing.Point(6, 3);
            this.xtlSaveViews.Name = "xtlSaveViews";
            this.xtlSaveViews.OptionsBehavior.Editable = false;
            this.xtlSaveViews.OptionsMenu.EnableColumnMenu = false;
            this.xtlSaveViews.OptionsMenu.EnableFooterMenu = false;
            this.xtlSaveViews.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlSaveViews.OptionsView.ShowRoot = false;
            this.xtlSaveViews.Size = new System.Drawing.Size(347, 266);
            this.xtlSaveViews.TabIndex = 1;
            this.xtlSaveViews.SelectionChanged += new System.EventHandler(this.xtlSaveViews_SelectionChanged);
            this.xtlSaveViews.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlSaveViews_FocusedNodeChanged);
            this.xtlSaveViews.Click += new System.EventHandler(this.xtlSaveViews_Click);
            // 
            // tlcfileid
            // 
            this.tlcfileid.Caption = "FileId";
            this.tlcfileid.FieldName = "FILE_ID";
            this.tlcfileid.Name = "tlcfileid";
            this.tlcfileid.OptionsColumn.AllowEdit = false;
            this.tlcfileid.OptionsColumn.AllowFocus = false;
            this.tlcfileid.OptionsColumn.AllowMove = false;
            this.tlcfileid.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcviewName
            // 
            this.tlcviewName.Caption = "View Name";
            this.tlcviewName.FieldName = "VIEW_NAME";
            this.tlcviewName.Name = "tlcviewName";
            this.tlcviewName.OptionsColumn.AllowEdit = false;
            this.tlcviewName.OptionsColumn.AllowFocus = false;
            this.tlcviewName.OptionsColumn.AllowMove = false;
            this.tlcviewName.OptionsColumn.ShowInCustomizationForm = false;
            this.tlcviewName.Visible = true;
            this.tlcviewName.VisibleIndex = 0;
            this.tlcviewName.Width = 164;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnReplace);
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Location = new System.Drawing.Point(9, 304);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(347, 27);
            this.panel1.TabIndex = 4;
            // 
            // btnReplace
            // 
            this.btnReplace.Location = new System.Drawing.Point(188, 2);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new System.Drawing.Size(75, 23);
            this.btnReplace.TabIndex = 5;
            this.btnReplace.Text = "&Replace";
            this.btnReplace.UseVisualStyleBackColor = true;
            this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
            // 
            // lblViewName
            // 
            this.lblViewName.AutoSize = true;
            this.lblViewName.Location = new System.Drawing.Point(6, 278);
            this.lblViewName.Name = "lblViewName";
            this.lblViewName.Size = new System.Drawing.Size(64, 13);
            this.lblViewName.TabIndex = 5;
            this.lblViewName.Text = "View Name:";
            // 
            // txtViewName
            // 
            this.txtViewName.Location = new System.Drawing.Point(75, 275);
            this.txtViewName.MaxLength = 50;
            this.txtViewName.Name = "txtViewName";
            this.txtViewName.Size = new System.Drawing.Size(277, 20);
            this.txtViewName.TabIndex = 2;
            // 
            // frmSavePrivateViews
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(361, 344);
            this.Controls.Add(this.txtViewName);
            this.Controls.Add(this.lblViewName);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.xtlSaveViews);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSavePrivateViews";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Save Views";
            this.Load += new System.EventHandler(this.frmSavePrivateViews_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtlSaveViews)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
    }
}
