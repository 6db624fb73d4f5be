/*
 * Lists saved search-grid layouts ("views") from DOC_SEARCH_VIEWS in two tabs, public views and
 * private views belonging to the current login, and lets the user save, load, replace or delete
 * them. ShowViews fills oDsViews once at load, and the two tree lists bind to its two tables.
 * Every selection or focus change calls ShowDetails, which copies the selected view name into that
 * tab's text box, and SaveView and ReplaceView read the name back from there. The caller gets
 * results through OperationStatus, IViewFileID, oArray and CurrentSearchGridViewFilePath. Closing
 * only hides the form, so one instance and its state can be shown again and read after use.
 */
#region NameSpaces
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Collections.Generic;
#endregion
namespace Document
{
    /// <summary>
    /// Partial class defining frmSearchView Form Properties,Events and variables.
    /// </summary>
    public partial class frmSearchView : Form
    {
        /// <summary>
        /// Shared tools object passed in by reference; every database call, message lookup, status
        /// text, login name and error log in this form goes through it.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Table 0 holds the public views and table 1 the private views, in the order of the two
        /// queries in ShowViews; SaveView and DeleteView change these tables locally so the lists
        /// update without a reload.
        /// </summary>
        private DataSet oDsViews = new DataSet();
        /// <summary>
        /// Set to 1 by SelectView after a view file has been loaded, so the caller can tell a load
        /// from a plain close once the form hides.
        /// </summary>
        private int iOperationStatus = 0;
        /// <summary>
        /// FILE_ID of the last view loaded, saved or replaced through this form.
        /// </summary>
        private int iViewFileID = 0;
        /// <summary>
        /// Holds the node found after a save so it can be scrolled into view and focused.
        /// </summary>
        private DevExpress.XtraTreeList.Nodes.TreeListNode oNode;
        /// <summary>
        /// Path of the layout file. The caller sets it before Save or Replace, and SelectView
        /// overwrites it with the file it loads.
        /// </summary>
        private string sCurrentSearchGridViewFilePath = "";
        /// <summary>
        /// Folder under the startup directory that holds a backup of the current layout while
        /// SelectView replaces it.
        /// </summary>
        private string wrenchTempFolderPath = Application.StartupPath + "\\WRENCH TEMP";
        /// <summary>
        /// Full path of that backup copy; the finally block of SelectView deletes it.
        /// </summary>
        private string tempCurrentSearchGridViewFilePath = "";

        public string sFileId = string.Empty;
        /// <summary>
        /// Distinct FILE_IDs of views saved or replaced during this form's life. Contains compares
        /// boxed ints by value, so saving id 42 and then replacing 42 leaves one entry.
        /// </summary>
        public ArrayList oArray = new ArrayList();
        /// <summary>
        /// Written into the IS_ADVANCED_VIEW column when SaveView inserts a row, so the caller must
        /// set it before saving.
        /// </summary>
        public int iViewType = 0;
        /// <summary>
        /// Only keeps the tools reference; views are not loaded until the Load event runs
        /// ShowViews.
        /// </summary>
        public frmSearchView(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        /// <summary>
        /// Return Formatted View of Search
        /// </summary>
        public string CurrentSearchGridViewFilePath
        {
            get { return sCurrentSearchGridViewFilePath; }
            set { sCurrentSearchGridViewFilePath = value; }
        }
        /// <summary>
        /// Store Operation Status. 1 - View Selected, 2 - View Saved, 3 - View Deleted, 0 - Default (No Operation)
        /// </summary>
        public int OperationStatus
        {
            get { return iOperationStatus; }
            set { iOperationStatus = value; }
        }
        /// <summary>
        /// Store View's file ID
        /// </summary>
        public int IViewFileID
        {
            get { return iViewFileID; }
            set { iViewFileID = value; }
        }
        /// <summary>
        /// Loads all Views in a List
        /// </summary>
        private void ShowViews()
        {
            int iReturn = -1;
            string sErrMsg = "";
            string[] sSQL = new string[2];
            oTools.Msg("Initialising...");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // GetData runs both queries in one call, and each one becomes a table in oDsViews
                // in array order: public views for everyone first, then private views.
                sSQL[0] = "*, SELECT VIEW_NAME,FILE_ID FROM DOC_SEARCH_VIEWS WHERE IS_PUBLIC = 1";
                // Private views are limited to the current login; the login name passes through
                // CompileSQL before it is put inside the N'...' literal.
                sSQL[1] = "*, SELECT VIEW_NAME,FILE_ID FROM DOC_SEARCH_VIEWS WHERE IS_PUBLIC = 0 AND LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";

                // GetData reports success only as 1; any other value shows sErrMsg and leaves both
                // lists unbound.
                iReturn = oTools.GetData(oTools.Native, sSQL, ref oDsViews, ref sErrMsg);
                if (iReturn != 1)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Getting no tables at all counts as a load failure and stops before binding.
                if ((oDsViews == null) || (oDsViews.Tables.Count == 0))
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1368"), 714000, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Binding to DefaultView means rows later added to or removed from these tables
                // show up in the lists after a refresh.
                xtlPublic.DataSource = oDsViews.Tables[0].DefaultView;
                xtlPublic.KeyFieldName = "FILE_Id";
                xtlPrivate.DataSource = oDsViews.Tables[1].DefaultView;
                xtlPrivate.KeyFieldName = "FILE_Id";

                // Selecting the first node of each list gives Select and Delete a default target
                // and lets ShowDetails fill both name boxes.
                if (xtlPublic.Nodes.Count > 0)
                {
                    xtlPublic.Nodes.FirstNode.Selected = true;
                }
                if (xtlPrivate.Nodes.Count > 0)
                {
                    xtlPrivate.Nodes.FirstNode.Selected = true;
                }
            }
            catch (Exception ex)
            {
                // The error is shown and then logged; a failure in logging is swallowed so it
                // cannot replace the original message.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                // Runs on every exit, including the early returns above, so the status text and
                // the wait cursor never stay behind.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }

        }
        /// <summary>
        /// Save Formatted View in DOC_SEARCH_VIEWS table
        /// </summary>
        private void SaveView()
        {
            int iReturn = -1, iFileId = 0, iIsPublic = 0;
            string sErrMsg = "", sViewName = "";
            string[] sSQL = new string[1];
            string[] sNewSQL = new string[1];
            DataSet oDs = new DataSet();

            oTools.Msg("Initialising...");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Precondition: the caller has pointed the path at a layout file. An empty or
                // whitespace path, or a file that does not exist, stops the save before the
                // database is touched.
                if (sCurrentSearchGridViewFilePath.Trim().Equals(""))
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3188"), 714001, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (!File.Exists(sCurrentSearchGridViewFilePath))
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3188"), 714002, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The active tab decides both the IS_PUBLIC flag and which text box gives the
                // name; any tab other than public counts as private.
                if (tcSearch.SelectedTab == tpPublic)
                {
                    if (txtPublic.Text.ToString().Trim().Equals(""))
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2535"), 714003, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtPublic.Focus();
                        return;
                    }
                    sViewName = txtPublic.Text.ToString().Trim();
                    iIsPublic = 1;
                }
                else
                {
                    if (txtPrivate.Text.ToString().Trim().Equals(""))
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2534"), 714004, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txtPrivate.Focus();
                        return;
                    }
                    sViewName = txtPrivate.Text.ToString().Trim();
                    iIsPublic = 0;
                }

                // FindIllegalCharacters returns less than 1 for a rejected name; its message is
                // raised as an exception so the shared catch shows and logs it.
                if (oTools.FindIllegalCharacters(sViewName, ref sErrMsg) < 1)
                    throw new Exception(sErrMsg);

                // Names must be unique among all public views, but private names only per login.
                // Example: a private "Q1" for one user does not block another user's private "Q1"
                // or a public "Q1".
                if (iIsPublic == 1)
                {
                    sSQL[0] = "*, SELECT COUNT(*) AS ICOUNT FROM DOC_SEARCH_VIEWS WHERE VIEW_NAME =  N'" + oTools.CompileSQL(sViewName)
                            + "'AND IS_PUBLIC=1";
                }
                else
                {
                    sSQL[0] = "*, SELECT COUNT(*) AS ICOUNT FROM DOC_SEARCH_VIEWS WHERE VIEW_NAME =  N'" + oTools.CompileSQL(sViewName)
                    + "'AND LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'AND IS_PUBLIC=0";
                }
                iReturn = oTools.GetData(oTools.Native, sSQL, ref oDs, ref sErrMsg);
                if (iReturn != 1)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // A COUNT query should return exactly one row; a missing table or row is treated
                // as a failed check and nothing is saved.
                if ((oDs == null) || (oDs.Tables.Count == 0) || oDs.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3188"), 714005, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // An existing name stops the save and puts focus back in the name box so the user
                // can change it.
                if (Convert.ToInt32(oDs.Tables[0].Rows[0]["ICOUNT"].ToString()) > 0)
                {
                    if (iIsPublic == 1)
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1804"), 714006, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9253"), 714006, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (tcSearch.SelectedTab == tpPublic)
                    {
                        txtPublic.Focus();
                    }
                    else
                    {
                        txtPrivate.Focus();
                    }
                    return;
                }

                // Add_File stores the layout file and returns its new id through iFileId. The
                // INSERT below then links the view name to that id, so it must run after Add_File.
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                iReturn = oDocTools.Add_File(ref iFileId, sCurrentSearchGridViewFilePath, ref sErrMsg, Shared.NucleusEnumerators.Document.DocumentType.frmSearch);

                if (iReturn != 1)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Both the view name and the login name go through CompileSQL before they are
                // embedded in N'...' literals; iViewType becomes IS_ADVANCED_VIEW.
                sNewSQL[0] = "INSERT INTO DOC_SEARCH_VIEWS (VIEW_NAME, IS_PUBLIC, FILE_ID, LOGIN_NAME,IS_ADVANCED_VIEW) VALUES( N'" + oTools.CompileSQL(sViewName) + "', " + iIsPublic.ToString() + ", " + iFileId.ToString() + ",  N'" + oTools.CompileSQL(oTools.LoginName) + "'," + iViewType.ToString() + ")";
                iReturn = oTools.ExecuteSQL(oTools.Native, sNewSQL, ref sSQL, ref sErrMsg);

                if (iReturn != 1)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The new row is added to the bound table and AcceptChanges marks it unchanged, so
                // the local copy matches the database without a reload. Focusing the found node
                // fires FocusedNodeChanged, which runs ShowDetails.
                if (tcSearch.SelectedTab == tpPublic)
                {
                    DataRow oNewRow = oDsViews.Tables[0].NewRow();
                    oNewRow["VIEW_NAME"] = sViewName;
                    oNewRow["FILE_ID"] = iFileId;
                    oDsViews.Tables[0].Rows.Add(oNewRow);
                    oDsViews.AcceptChanges();
                    xtlPublic.RefreshDataSource();
                    oNode = xtlPublic.FindNodeByFieldValue("VIEW_NAME", sViewName);
                    if (oNode != null)
                    {
                        xtlPublic.MakeNodeVisible(oNode);
                        xtlPublic.FocusedNode = oNode;
                    }
                }
                else
                {
                    DataRow oNewRow = oDsViews.Tables[1].NewRow();
                    oNewRow["VIEW_NAME"] = sViewName;
                    oNewRow["FILE_ID"] = iFileId;
                    oDsViews.Tables[1].Rows.Add(oNewRow);
                    oDsViews.AcceptChanges();

                    xtlPrivate.RefreshDataSource();
                    oNode = xtlPrivate.FindNodeByFieldValue("VIEW_NAME", sViewName);
                    if (oNode != null)
                    {
                        xtlPrivate.MakeNodeVisible(oNode);
                        xtlPrivate.FocusedNode = oNode;
                    }
                }
                // Reports the new view to the caller through IViewFileID and the oArray list.
                iViewFileID = iFileId;
                if (!oArray.Contains(iFileId))
                    oArray.Add(iFileId);
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_648"), 714007, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }

        }
        /// <summary>
        /// Select a View from DOC_SEARCH_VIEWS table
        /// </summary>
        private void SelectView()
        {
            int iReturn = -1, iFileId = 0;
            string sErrMsg = "", sViewName = "";
            string[] sSQL = new string[1];
            DataSet oDs = new DataSet();
            oTools.Msg("Initialise...");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                try
                {
                    // Takes the name and file id from the first selected node of the active tab's
                    // list. An empty list and a missing selection each show their own message.
                    if (tcSearch.SelectedTab == tpPublic)
                    {
                        if (xtlPublic.Nodes.Count == 0)
                        {
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2195"), 714008, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (xtlPublic.Selection.Count == 0)
                        {
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2729"), 714009, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        sViewName = xtlPublic.Selection[0]["VIEW_NAME"].ToString();
                        iFileId = Convert.ToInt32(xtlPublic.Selection[0]["FILE_ID"].ToString());
                    }
                    else
                    {
                        if (xtlPrivate.Nodes.Count == 0)
                        {
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2195"), 714010, true) , oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (xtlPrivate.Selection.Count == 0)
                        {
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2729"), 714011, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        sViewName = xtlPrivate.Selection[0]["VIEW_NAME"].ToString();
                        iFileId = Convert.ToInt32(xtlPrivate.Selection[0]["FILE_ID"].ToString());
                    }
                    
                    // The target is always CurrentSearchGridView.XML in the startup folder, which
                    // replaces any path the caller set. Setting the attributes to Normal lets an
                    // existing read-only file be copied and overwritten.
                    sCurrentSearchGridViewFilePath = Application.StartupPath + "\\CurrentSearchGridView.XML";
                    if (File.Exists(sCurrentSearchGridViewFilePath))
                    {
                        File.SetAttributes(sCurrentSearchGridViewFilePath, FileAttributes.Normal);
                    }
                    Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);

                    // Creates the backup folder on first use so the copy below has somewhere to
                    // go.
                    if (!Directory.Exists(wrenchTempFolderPath))
                    {
                        Directory.CreateDirectory(wrenchTempFolderPath);
                    }
                    tempCurrentSearchGridViewFilePath = wrenchTempFolderPath + "\\CurrentSearchGridView.XML";

                    // Backs up the current layout before Copy_File writes to the target. If the
                    // copy then fails and leaves no file at the target, the old layout can be put
                    // back below.
                    if (File.Exists(sCurrentSearchGridViewFilePath))
                    {
                        if (File.Exists(tempCurrentSearchGridViewFilePath))
                        {
                            File.Delete(tempCurrentSearchGridViewFilePath);
                        }
                        File.Copy(sCurrentSearchGridViewFilePath,tempCurrentSearchGridViewFilePath);
                        File.SetAttributes(tempCurrentSearchGridViewFilePath, FileAttributes.Normal);
                    }

                    // Copy_File writes the stored file for iFileId. Because the path is passed by
                    // reference, any path it returns stays in sCurrentSearchGridViewFilePath for
                    // the caller.
                    iReturn = oDocTools.Copy_File(iFileId, ref sCurrentSearchGridViewFilePath, ref sErrMsg);
                    if (iReturn != 1)
                    {
                        MessageBox.Show(sErrMsg , oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // The backup is restored only when the target file is missing; a file left
                        // in place by Copy_File is kept.
                        if (!File.Exists(sCurrentSearchGridViewFilePath))
                        {
                            if (File.Exists(tempCurrentSearchGridViewFilePath))
                            {
                                File.Copy(tempCurrentSearchGridViewFilePath, sCurrentSearchGridViewFilePath);
                                File.SetAttributes(sCurrentSearchGridViewFilePath, FileAttributes.Normal);
                            }
                        }
                        
                        return;
                    }
                    // On success the status is set to 1 and the id is recorded, then the form
                    // hides instead of closing so the caller can read these values.
                    iOperationStatus = 1;
                    IViewFileID = iFileId;
                    this.Hide();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                    }
                    catch { }
                    // Returning from the inner catch still runs the outer finally, so the backup
                    // is removed on error too.
                    return;
                }
            }
            finally
            {
                // The temporary backup is deleted on every exit path, including the early returns
                // for an empty list or no selection.
                if (File.Exists(tempCurrentSearchGridViewFilePath))
                {
                    File.Delete(tempCurrentSearchGridViewFilePath);
                }
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Delete a View from DOC_SEARCH_VIEWS table
        /// </summary>
        private void DeleteView()
        {
            int iReturn = -1, iFileId = 0;
            string sErrMsg = "", sViewName = "";
            string[] sSQL = new string[1];
            string[] sNewSQL = new string[1];
            DataSet oDs = new DataSet();
            oTools.Msg("Initialise...");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Checks the active tab's list the same way SelectView does: an empty list and a
                // missing selection each stop with their own message.
                if (tcSearch.SelectedTab == tpPublic)
                {
                    if (xtlPublic.Nodes.Count == 0)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2196"), 714013, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (xtlPublic.Selection.Count == 0)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2729"), 714014, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    sViewName = xtlPublic.Selection[0]["VIEW_NAME"].ToString();
                    iFileId = Convert.ToInt32(xtlPublic.Selection[0]["FILE_ID"].ToString());
                }
                else
                {
                    if (xtlPrivate.Nodes.Count == 0)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2196"), 714015, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (xtlPrivate.Selection.Count == 0)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2729"), 714016, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    sViewName = xtlPrivate.Selection[0]["VIEW_NAME"].ToString();
                    iFileId = Convert.ToInt32(xtlPrivate.Selection[0]["FILE_ID"].ToString());
                }


                // Button2 makes "No" the default answer, so pressing Enter on the prompt does not
                // delete the view.
                if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_226"), 714017, true), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                } 
                // The row is deleted by FILE_ID alone, whichever tab is active; Remove_File then
                // removes the stored layout file for that id.
                sNewSQL[0] = "DELETE FROM DOC_SEARCH_VIEWS WHERE FILE_ID = " + iFileId.ToString();
                iReturn = oTools.ExecuteSQL(oTools.Native, sNewSQL, ref sSQL, ref sErrMsg);
                if (iReturn != 1)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                iReturn = oDocTools.Remove_File(iFileId, ref sErrMsg);

                // Removing the selected node also removes its row from the bound view. The name
                // box is cleared so a later Save does not reuse the deleted name.
                if (tcSearch.SelectedTab == tpPublic)
                {
                    txtPublic.Text = "";
                    xtlPublic.Nodes.Remove(xtlPublic.Selection[0]);
                    xtlPublic.EndCurrentEdit();
                }
                else
                {
                    txtPrivate.Text = "";
                    xtlPrivate.Nodes.Remove(xtlPrivate.Selection[0]);
                    xtlPrivate.EndCurrentEdit();
                }
                // Commits the local row removal so oDsViews holds no pending changes.
                oDsViews.AcceptChanges();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Overwrites the stored layout file of the selected view with the current layout file and
        /// keeps the view's FILE_ID and name. A replace goes ahead only when the text box matches
        /// the selected name exactly. Example: with "Q1" selected and "Q2" typed, the user is asked
        /// instead whether to save "Q2" as a new view through SaveView, and the method returns
        /// either way.
        /// </summary>
        private void ReplaceView()
        {
            int iReturn = -1;
            int fileId = 0;
            bool bLayoutCopied = false;
            string sErrMsg = string.Empty;
            string fileName = string.Empty;
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            try
            {
                
                if (tcSearch.SelectedTab == tpPublic)
                {
                    if (xtlPublic.Selection[0] != null)
                    {
                        fileName = xtlPublic.Selection[0]["VIEW_NAME"].ToString();
                        fileId = Convert.ToInt32(xtlPublic.Selection[0]["FILE_ID"].ToString());
                        if (fileName.CompareTo(txtPublic.Text.ToString()) != 0)
                        {
                            if (MessageBox.Show(this, oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7823"), 2100075, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                this.SaveView();
                            }
                            return;
                        }

                        // This second prompt also defaults to No (Button2), so only an explicit
                        // Yes replaces the stored file.
                        if (MessageBox.Show(this, oTools.GetMessage("Are you sure you want to replace this view?", 2100075, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            return;
                    }
                    else
                    {
                        throw new Exception(oTools.GetMessage("Select a view to Replace.", 2100072, true));
                    }
                }
                    
                else
                {
                    if (xtlPrivate.Selection[0] != null)
                    {
                        fileName = xtlPrivate.Selection[0]["VIEW_NAME"].ToString();
                        fileId = Convert.ToInt32(xtlPrivate.Selection[0]["FILE_ID"].ToString());
                        if (fileName.CompareTo(txtPrivate.Text.ToString()) != 0)
                        {
                            if (MessageBox.Show(this, oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7823"), 2100075, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                this.SaveView();
                            }
                            return;
                        }
                            
                        if (MessageBox.Show(this, oTools.GetMessage("Are you sure you want to replace this view?", 2100075, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.No) 
                            return;
                    }
                    else
                    {
                        throw new Exception(oTools.GetMessage("Select a view to Replace.", 2100072, true));
                    }
                }

                // Without an existing layout file there is nothing to store, so the method fails
                // before anything is copied.
                if (!File.Exists(sCurrentSearchGridViewFilePath))
                    throw new Exception(oTools.GetMessage("Failed to copy the view layout file.", 2100077, true));

                // The layout is copied to a file named after the view, passed through CompileSQL.
                // The name has no folder, so it resolves against the current working directory,
                // and an existing file of that name is overwritten.
                fileName = oTools.CompileSQL(fileName);
                File.Copy(sCurrentSearchGridViewFilePath, fileName, true);
                // Marks that this call created the named copy, so the catch deletes only a file
                // made here.
                bLayoutCopied = true;

                
                // Replace_File reports success only as 1; any other value is raised with its
                // message so the shared catch handles it.
                iReturn = oDocTools.Replace_File(fileId, fileName, ref sErrMsg);
                if (iReturn != 1)
                    throw new Exception(sErrMsg);

                // Reports the replaced view to the caller the same way SaveView does.
                iViewFileID = fileId;
                if (!oArray.Contains(fileId))
                    oArray.Add(fileId);
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4445"), 2100071, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (Exception ex)
            {
                try
                {
                    // On failure, removes the named copy if it was created; errors during this
                    // cleanup are ignored so the real error is still shown.
                    if (fileId > 0 && bLayoutCopied && File.Exists(fileName))
                        File.Delete(fileName);
                }
                catch { }

                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1597"), 2100078, true) + "\n\n" + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Form Load Event 
        /// </summary>
        /// <param name="sender">sender Component</param>
        /// <param name="e">Passed Arguments</param>
        private void frmSearchView_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Localizes the form before loading data. Any exception during load is swallowed
                // so the form still opens.
                oTools.Localize(this, Shared.Enumerators.FormID.SaveView);
                this.ShowViews();
                // Opens on the private tab, overriding the designer's SelectedIndex of 0, which is
                // the public tab.
                tcSearch.SelectedTab = tpPrivate;
                // Runs after ShowViews has selected the first node of each list, so both name
                // boxes start filled.
                this.ShowDetails();
                // SetUp CWEI for this form.
                Shared.CWEIManager oCWEI = null;
                System.Object[] objParam = null;
                oCWEI = new Shared.CWEIManager(ref oTools);
                objParam = new System.Object[1];
                objParam[0] = this;
                string sErrorMsg = string.Empty;
                // The form itself goes into the single slot of the parameter array; the executing
                // module's name and the form name are passed with it.
                if (oCWEI.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref objParam[0], ref sErrorMsg) != 1)
                {
                }
            }
            catch { }
        }
        /// <summary>
        /// Public List Selection Change
        /// </summary>
        /// <param name="sender">sender Component</param>
        /// <param name="e">Passed Arguments</param>
        private void xtlPublic_SelectionChanged(object sender, System.EventArgs e)
        {
            this.ShowDetails();
        }
        /// <summary>
        /// Private List Selection Change
        /// </summary>
        /// <param name="sender">sender Component</param>
        /// <param name="e">Passed Arguments</param>
        private void xtlPrivate_SelectionChanged(object sender, System.EventArgs e)
        {
            this.ShowDetails();
        }
        /// <summary>
        /// Public View node change
        /// </summary>
        /// <param name="sender">sender Component</param>
        /// <param name="e">Passed Arguments</param>
        private void xtlPublic_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            this.ShowDetails();
        }
        /// <summary>
        /// Private View Node change
        /// </summary>
        /// <param name="sender">sender Component</param>
        /// <param name="e">Passed Arguments</param>
        private void xtlPrivate_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            this.ShowDetails();
        }
        /// <summary>
        /// Fills each tab's name box from the first selected node of its own list, whichever list
        /// raised the event. Each list has its own try block so a failure in one does not skip the
        /// other. Any name the user typed is overwritten whenever the selection or focus changes.
        /// </summary>
        private void ShowDetails()
        {
            try
            {
                if (xtlPrivate.Nodes.Count > 0)
                {
                    if (xtlPrivate.Selection.Count > 0)
                    {
                        xtlPrivate.MakeNodeVisible((DevExpress.XtraTreeList.Nodes.TreeListNode)xtlPrivate.Selection[0]);
                        txtPrivate.Text = xtlPrivate.Selection[0]["VIEW_NAME"].ToString();
                        xtlPrivate.Refresh();
                    }
                }
            }
            catch { }

            try
            {
                if (xtlPublic.Nodes.Count > 0)
                {
                    if (xtlPublic.Selection.Count > 0)
                    {
                        xtlPublic.MakeNodeVisible((DevExpress.XtraTreeList.Nodes.TreeListNode)xtlPublic.Selection[0]);
                        txtPublic.Text = xtlPublic.Selection[0]["VIEW_NAME"].ToString();
                        xtlPublic.Refresh();
                    }
                }
            }
            catch { }

        }
        /// <summary>
        /// Button Select Clicked
        /// </summary>
        /// <param name="sender">sender Component</param>
        /// <param name="e">Passed Arguments</param>
        private void btnSelect_Click(object sender, System.EventArgs e)
        {
            this.SelectView();
        }
        /// <summary>
        /// Button Save Clicked
        /// </summary>
        /// <param name="sender">sender Component</param>
        /// <param name="e">Passed Arguments</param>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // btnSave is also the form's AcceptButton, so pressing Enter runs the same save.
            this.SaveView();
        }
        /// <summary>
        /// Button Delete Clicked
        /// </summary>
        /// <param name="sender">sender Component</param>
        /// <param name="e">Passed Arguments</param>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            this.DeleteView();
        }
        /// <summary>
        /// Button Close Clicked
        /// </summary>
        /// <param name="sender">sender Component</param>
        /// <param name="e">Passed Arguments</param>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Hides instead of closing, so the caller can still read OperationStatus, IViewFileID
            // and oArray from this instance.
            this.Hide();
        }
        /// <summary>
        /// Manage Form Close Event
        /// </summary>
        /// <param name="sender">sender Component</param>
        /// <param name="e">Passed Arguments</param>
        private void frmSearchView_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Cancelling the close keeps the form from being disposed when the user closes it by
            // the window button or the keyboard; it hides instead, like btnClose.
            e.Cancel = true;
            this.Hide();
        }

        private void btnReplace_Click(object sender, System.EventArgs e)
        {
            this.ReplaceView();
        }
    }
}
