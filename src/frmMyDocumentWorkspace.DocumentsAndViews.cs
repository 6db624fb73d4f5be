/*
 * Implements the document workspace form's grid actions: copying documents out, replacing a
 * document, opening the add and bulk-add dialogs, showing details, and loading saved workspace
 * views. Action handlers read the focused DevExpress grid view's selection through DocumentTools
 * and check it. They then call a DocumentTools method or open a modal dialog, and refresh the list
 * with DisplayMyDocumentDetails or RefreshSelectedDocs. For views, InitailOperation caches the
 * grid's layout and the bullet image, getView builds the View menu, and GetDefaultView or Get_View
 * copies a view file into CurrentWorkspaceView.xml before SetCurrentViewLayout applies it. The
 * methods share the form fields oTools, iViewFileId, iAdvancedView, iNoraml and iWSPreview, along
 * with the oBullet and oBlankImage menu markers.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Linq;

using Shared;
using Utilities;

namespace Document
{
    public partial class frmMyDocumentWorkspace : Form
    {
        #region Copy

        /// <summary>
        /// Looks up the FILE_ID and IDOC_ID row for one document id and passes the result set to
        /// DocumentTools.CopyOut. The status text and wait cursor are set before the try block and
        /// reset at the bottom after a normal finish or a caught exception.
        /// </summary>
        private void CopyMainDocument(int iDocID)
        {
            // Holds GetData's status and, when rows come back, CopyOut's status. The warning below
            // is decided by whichever of the two ran last.
            int iRetVal = -1;
            string sErrMsg = ""; //ERROR MESSAGE
            string[] saSQLString = new string[1]; //HOLDS SQL QUERY
            DataSet odsData = new DataSet();
            oTools.Msg("Reading...");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                DocumentTools oTool = new DocumentTools(ref oTools);

                // The inner join returns a row only when the document's FILE_ID also exists in
                // FILE_INDEX. The id is an int, so only digits are appended to the WHERE clause.
                saSQLString[0] = "*, SELECT DI.FILE_ID,DI.IDOC_ID FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON DI.FILE_ID=FI.FILE_ID WHERE DI.IDOC_ID =" + iDocID.ToString();
                iRetVal = oTools.GetData(oTools.Native, saSQLString, ref odsData, ref sErrMsg);
                // CopyOut runs only when the first table has at least one row. With zero rows,
                // iRetVal keeps GetData's result.
                if (odsData != null && odsData.Tables.Count > 0 && odsData.Tables[0].Rows.Count > 0)
                {
                    iRetVal = oTool.CopyOut(odsData, ref sErrMsg);
                }
                // A warning appears only when the status is not 1 and a message was set. For
                // example, GetData returning 1 with no rows copies nothing and shows nothing.
                if (iRetVal != 1 && sErrMsg.Length > 0)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
           
            catch (Exception ex)
            {
                // Any exception is shown to the user and then logged. A failure inside ErrorLog
                // itself is swallowed so it cannot replace the original error.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            // Clears the status bar text and restores the normal cursor that was set before the
            // query.
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }
     
        /// <summary>
        /// Works like the int overload but puts sDocID directly inside IN (...). The caller
        /// therefore supplies a comma-separated id list such as "12,15", and every matching
        /// document is copied in one CopyOut call.
        /// </summary>
        private void CopyMainDocument(string sDocID)
        {
            int iRetVal = -1;
            string sErrMsg = ""; //ERROR MESSAGE
            string[] saSQLString = new string[1]; //HOLDS SQL QUERY
            DataSet odsData = new DataSet();
            oTools.Msg("Reading...");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                DocumentTools oTool = new DocumentTools(ref oTools);

                // The whole string is placed in the SQL text as it is. One query covers every
                // listed id, and CopyOut receives all the resulting rows together.
                saSQLString[0] = "*, SELECT DI.FILE_ID,DI.IDOC_ID FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON DI.FILE_ID=FI.FILE_ID WHERE DI.IDOC_ID IN (" + sDocID + ")";
                iRetVal = oTools.GetData(oTools.Native, saSQLString, ref odsData, ref sErrMsg);
                if (odsData != null && odsData.Tables.Count > 0 && odsData.Tables[0].Rows.Count > 0)
                {
                    iRetVal = oTool.CopyOut(odsData, ref sErrMsg);
                }
                // Uses the same rule as the single-id overload: the dialog appears only for a
                // non-1 status that comes with a message.
                if (iRetVal != 1 && sErrMsg.Length > 0)
                {
                    MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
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
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }
        #endregion

        /// <summary>
        /// Menu entry point for replacing a document. Anything ReplaceMy_Doc throws is discarded
        /// here.
        /// </summary>
        private void replaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ReplaceMy_Doc();
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Requires exactly one selected document in the focused grid view. It replaces that
        /// document through Replace_Doc, clears the stored search values, and reloads the whole
        /// list.
        /// </summary>
        private void ReplaceMy_Doc()
        {
           
            DevExpress.XtraGrid.Views.Grid.GridView dgvCurrentGridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdMyDoc.FocusedView;
            DataSet dsSelectedObjects = new DataSet();
            Utilities.DocumentTools m_docTools = new Utilities.DocumentTools(ref oTools);

            try
            {

                // Collects the IDOC_ID values of the selected rows into dsSelectedObjects. When
                // group rows are selected, their grouped child rows are collected as well.
                m_docTools.GetGridsSelectedObjectsAndGroupedObjects(dgvCurrentGridView, "IDOC_ID", ref dsSelectedObjects, ""); // in other methods use in utiities lib
                // When more than one id was collected and the first selected handle is a group
                // row, the selection came from a group, so the group-specific message is shown
                // instead of the plain multi-select one.
                if (dsSelectedObjects != null && dsSelectedObjects.Tables.Count > 0 && dsSelectedObjects.Tables[0].Rows.Count > 1 && (dgvCurrentGridView).IsGroupRow(((DevExpress.XtraGrid.Views.Base.ColumnView)dgvCurrentGridView).GetSelectedRows()[0]))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3857"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Any other selection of two or more documents is refused. With no selection at
                // all, Rows[0] below throws and the empty catch ends the method without a message.
                if(dsSelectedObjects.Tables[0].Rows.Count >1 )
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2643"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // ConvertToInt reads the id from its string form, so the column's type does not
                // matter here.
                int iReplaceDocID = oTools.ConvertToInt(dsSelectedObjects.Tables[0].Rows[0]["IDOC_ID"].ToString());

               
                Replace_Doc(iReplaceDocID); //replacing document
                // sPrevSearchWord and sPrevSearchKey are emptied after the replace and before
                // DisplayMyDocumentDetails reloads the grid.
                sPrevSearchWord = string.Empty;
                sPrevSearchKey = string.Empty;
                DisplayMyDocumentDetails();     ///refresh the data    

            }

            catch
            {
            }
            finally
            {
                // Drops the local references on every exit path, including the early returns.
                dgvCurrentGridView = null;
                m_docTools = null;
                dsSelectedObjects = null;
            }
        }

        /// <summary>
        /// Replaces one document through DocumentTools.Replace_Doc. Any result below 1 is turned
        /// into an exception carrying sErrMsg, so the error shows up in the same catch as
        /// unexpected exceptions.
        /// </summary>
        private void Replace_Doc(int iDocID)
        {
            try
            {
                DataSet odsDoc = new DataSet();    //HOLDS DOCUMENTS INFO
                string sErrMsg = string.Empty; // ERRMSG
                DocumentTools oDoctool = new DocumentTools(ref oTools);  
                if (oDoctool.Replace_Doc(iDocID, ref odsDoc, ref sErrMsg) < 1)
                    throw new Exception(sErrMsg);

            }
            catch (Exception ex)
            {
                // A blank or whitespace-only message skips the dialog, but the failure is still
                // written to the error log.
                if (!ex.Message.Trim().Equals(string.Empty))
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }

        #region My Document Methods

        /// <summary>
        /// Add a new regular document and refresh the document count
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addMyDocumentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The locals declared here are not read by the rest of the handler, which only calls
            // AddNewDocument and CountMyDocuments.
            string iSelectedOrderID = string.Empty;
            string sSelectedOrderNo = string.Empty;
            ArrayList alUsedFileIds = new ArrayList(); ;
            ArrayList aAllChildren = new ArrayList();
            ArrayList aNonUsedChildren = new ArrayList();
            DevExpress.XtraGrid.GridControl dgDP = grdMyDoc;
            
            try
            {

                // AddNewDocument returns the dialog's iDocAdded count, or -1 on refusal or error.
                // The document count is refreshed only when exactly one document was added.
                if (AddNewDocument(WBizLogics.CEnum.FileOptions.RegularFile) == 1)
                {
                    CountMyDocuments(null);
                }

            }
            catch (Exception cnnEx)
            {
                try
                {
                    oTools.ErrorLog(cnnEx.ToString(), cnnEx.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                // The log entry keeps the real exception text, while the user sees only the fixed
                // message M_1499.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1499"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
            /// <summary>
            /// Handler for frmAddDocument's add event, which AddNewDocument subscribes to. It turns
            /// the event data into an id array and merges those documents into the loaded list
            /// through RefreshSelectedDocs.
            /// </summary>
            private void AddMyDocument(object sender, frmAddDocument.AddDocumentArgs e)
        {
           
            try
            {
                int[] iaAddID = null;
                if (e.eIsMultipleAdded)
                {
                    // For a multiple add, every IDOC_ID in the first table of eAddedDocs is read
                    // as an int. A null or non-int value makes Field<int> throw, and the empty
                    // catch then drops the refresh.
                    iaAddID =e.eAddedDocs.Tables[0].AsEnumerable().Select(r => r.Field<int>("IDOC_ID")).ToArray();
                }
                else
                {
                    // For a single add, the array holds just the one id passed in eiDocumentID.
                    iaAddID = new int[1];
                    iaAddID[0] = e.eiDocumentID;
                }
                RefreshSelectedDocs(iaAddID);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Call the add new document screen with all the necessary params..
        /// </summary>
        /// <param name="FileOptions"></param>
        /// <returns></returns>
        private int AddNewDocument(WBizLogics.CEnum.FileOptions FileOptions)
        {
            // Opens the add-document dialog, pre-filled with the selected row's order. The add
            // permission is checked first and a genealogy key is fetched. The method returns the
            // dialog's iDocAdded count, and -1 when it exits early or throws.
            DataSet odsSearch = new DataSet();
            oTools.Msg("Initialising...");
            Cursor.Current = Cursors.WaitCursor;
            int iAppRights = -1;
            string sErrMsg = string.Empty;
            int iNoOfRecords = -1;
            int iGenKey = -1;
            DevExpress.XtraGrid.Views.Grid.GridView dgvCurrentGridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdMyDoc.FocusedView;
            DataSet dsSelectedObjects = new DataSet();
            Utilities.DocumentTools m_docTools = new Utilities.DocumentTools(ref oTools);

            try
            {
                // The selection is also read into dsSelectedObjects here, but only the grid view's
                // own selected-row calls below decide the order preset.
                m_docTools.GetGridsSelectedObjectsAndGroupedObjects(dgvCurrentGridView, "IDOC_ID", ref dsSelectedObjects, ""); // in other methods use in utiities lib
                string iSelectedOrderNo = string.Empty;
                int iSelectedOrderID = -1;

                // With no selected row, the order id stays -1 and the order number stays empty, so
                // the dialog opens without a preset order.
                if (((DevExpress.XtraGrid.Views.Base.ColumnView)dgvCurrentGridView).SelectedRowsCount > 0)
                {
                    // The order can be taken from one row only. Selecting two or more rows stops
                    // the add with M_2643 and returns -1.
                    if (((DevExpress.XtraGrid.Views.Base.ColumnView)dgvCurrentGridView).GetSelectedRows().Length > 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2643"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return -1;
                    }
                    DataRow dgRow = ((DevExpress.XtraGrid.Views.Base.ColumnView)dgvCurrentGridView).GetDataRow(((DevExpress.XtraGrid.Views.Base.ColumnView)dgvCurrentGridView).GetSelectedRows()[0]);
                    if (dgRow != null)
                    {
                        // A document added without a project has no ORDER_ID: the order ID stays -1.
                        iSelectedOrderID = dgRow["ORDER_ID"].ToString().Length > 0 ? Convert.ToInt32(dgRow["ORDER_ID"].ToString()) : -1;
                        // ORDER_NO is copied as text. A null value becomes an empty string.
                        iSelectedOrderNo = dgRow["ORDER_NO"].ToString();
                    }
                }
               
                string sOrderCheckOut = string.Empty;
                int iOrderCheckOut = -1;
                DocumentTools oDoctTools = new DocumentTools(ref oTools);
                // Checks the login user's add permission. Any result other than 1 stops the add,
                // and the returned text is shown only when it is not empty.
                iOrderCheckOut = oDoctTools.CheckCurrentUserHaveaddpermissionInanyOfGenealogy(oTools.LoginName, false, ref sOrderCheckOut);                
                if (iOrderCheckOut != 1)
                {
                    if (sOrderCheckOut.Length > 0)
                        MessageBox.Show(sOrderCheckOut, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return -1;
                }               
                // Fills iGenKey by reference. The key then reaches the dialog through DocGenKey.
                GetGeneologyCachedOperationOnAdd(ref iGenKey);
                oDoctTools = null;
                oAddDocument = new frmAddDocument(ref oTools); //To Invoke the add document screen
                // The event is accessed through the type name, so it is static and outlives each
                // dialog instance. Removing the handler before adding it keeps exactly one
                // subscription, so AddMyDocument is not called several times for one add after
                // repeated opens.
                frmAddDocument.eAddDocumentEvent -= AddMyDocument;
                frmAddDocument.eAddDocumentEvent += AddMyDocument;
                
                oAddDocument.CallingFromWorksspace = 1;
                oAddDocument.DocGenKey = iGenKey;
                oAddDocument.CallingFromMyDocWorksspace = 1;
                oAddDocument.OrderID = iSelectedOrderID;
                oAddDocument.OrderNo = iSelectedOrderNo;
                oAddDocument.USelectedFileOption = FileOptions;
                oAddDocument.BringToFront();
                // ShowDialog blocks until the dialog closes, so iDocAdded is read only after the
                // user has finished. AddMyDocument may already have run during the dialog through
                // the event.
                oAddDocument.ShowDialog();               
                iNoOfRecords = oAddDocument.iDocAdded;

            }
            catch (Exception ex)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1052"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " AddNewDocument ", this.Name, " Document");
                }
                catch
                {
                }
            }
            finally
            {
                // The finally block also runs on the early returns above, so the status text and
                // cursor are always reset.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                dgvCurrentGridView = null;
                m_docTools = null;
                dsSelectedObjects = null;
            }

            return iNoOfRecords;
        }
        #endregion

        #region Workspace table view layout

        /// <summary>
        /// Operation required after the load of the form
        /// </summary>
        private void InitailOperation()
        {
            // Runs after the form loads. It snapshots the grid's current layout, takes the bullet
            // image, builds the View menu, and then applies the user's default view. Any failure
            // is ignored.
            string sPath = "";
            try
            {
                tsmView.Enabled = true;
                // gridView1's layout is written to NormalMyDocWorkspaceView.xml before getView or
                // GetDefaultView apply a stored view, so the file holds the layout as it was at
                // that point.
                sPath = oTools.LocalUserAppDataPath + "\\Cache\\NormalMyDocWorkspaceView.xml";
                gridView1.SaveLayoutToXml(sPath);
                // oBullet must be captured from tsmNormal before getView and GetDefaultView run,
                // because both use it as the selected marker and GetDefaultView replaces
                // tsmNormal's image with oBlankImage.
                oBullet = tsmNormal.Image;
                getView();
                GetDefaultView();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Populate the Workspace View menu
        /// </summary>
        private void getView()
        {
            // Rebuilds the dynamic part of the View menu from one GetData call with four queries:
            // the user's current view (table 0), public views (table 1), the user's private views
            // (table 2) and the user's default view (table 3). Only TYPE=4 views are listed.
            int iRetVal = -1;
            string sErrMsg = "";
            string srcPath = "";
            string[] saSQLString = new string[4];
            string[] saQryStr3 = new string[2];
            string[] saQryStr = new string[1];
            string[] saQryStr2 = new string[2];
            DataSet odsData = new DataSet();
            DataSet odsData1 = new DataSet();
            DataSet odsData2 = new DataSet();

            Utilities.DocumentTools oDocTools;
            ToolStripItem oToolItem = null;
            try
            {
                oDocTools = new Utilities.DocumentTools(ref oTools);
                // The cached view file is removed first, so a file left over from an earlier view
                // cannot be applied by mistake.
                srcPath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                if (File.Exists(srcPath)) File.Delete(srcPath);
                // Single quotes are doubled so the login name stays inside the N'...' literal. For
                // example, ab'c becomes ab''c. A null login name becomes an empty string.
                string sLoginName = (oTools.LoginName ?? string.Empty).Replace("'", "''");
                saSQLString[0] = "*,SELECT USER_MSTR.WBS_VIEW_FILE_ID, WS_VIEWS.VIEW_TYPE,WS_VIEWS.TYPE " +
                                    " FROM USER_MSTR LEFT OUTER JOIN  " +
                                    " WS_VIEWS ON USER_MSTR.WBS_VIEW_FILE_ID = WS_VIEWS.FILE_ID " +
                                    " WHERE USER_MSTR.LOGIN_NAME= N'" + sLoginName + "'";
                    saSQLString[1] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS WHERE " +
                                            " IS_PUBLIC=1  AND TYPE=4";
                saSQLString[2] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS WHERE " +
                                            " IS_PUBLIC=0 AND LOGIN_NAME= N'" + sLoginName + " ' AND TYPE=4";
                saSQLString[3] = "*,SELECT FILE_ID,IS_WF_PANE  FROM WS_USER_DEFAULT_VIEWS " +
                                            " WHERE LOGIN_NAME= N'" + sLoginName + "' AND TYPE=4";

                iRetVal = oTools.GetData(oTools.Native, saSQLString, ref odsData, ref sErrMsg);
                if (iRetVal != 1) throw new Exception(sErrMsg);
                // A default-view row sets iViewFileId and iIsWFPane through direct (int) casts, so
                // both columns must hold non-null ints. Without a row, iViewFileId keeps its
                // previous value.
                if (odsData != null && odsData.Tables.Count > 0 && odsData.Tables[3].Rows.Count > 0)
                {
                    iViewFileId = (int)odsData.Tables[3].Rows[0]["FILE_ID"];
                    iIsWFPane = (int)odsData.Tables[3].Rows[0]["IS_WF_PANE"];
                }

                // When the user row in table 0 is missing, the method returns before the menu is
                // touched, and the existing items stay.
                if (odsData == null || odsData.Tables.Count == 0 || odsData.Tables[0].Rows.Count == 0) return;

                // Removes every item whose name lacks one of the fixed prefixes. This covers the
                // items added by earlier calls, which are created without a name. The index is
                // stepped back after each removal because the next item shifts into the freed
                // position.
                for (int i = 0; i < tsmView.DropDownItems.Count; i++)
                {
                    oToolItem = tsmView.DropDownItems[i];
                    if (!oToolItem.Name.StartsWith("tsmView") && !oToolItem.Name.StartsWith("tsmNormal") && !oToolItem.Name.StartsWith("tsmChooseColumns") && !oToolItem.Name.StartsWith("tsmCustomViews") && !oToolItem.Name.StartsWith("tsmAdvancedView") && !oToolItem.Name.StartsWith("tsmDefaultView") && !oToolItem.Name.StartsWith("tsmWFPane"))
                    {
                        tsmView.DropDownItems.Remove(oToolItem);
                        i--;
                    }
                }
                // Public views are added after a separator. Each item's Tag holds the FILE_ID and
                // its AccessibleName holds the VIEW_TYPE, and Get_View reads both back when the
                // item is clicked.
                if (odsData.Tables[1].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new ToolStripSeparator());
                    foreach (DataRow dr in odsData.Tables[1].Rows)
                    {
                        oToolItem = new ToolStripMenuItem();      //creating dynamic menu
                        oToolItem.Tag = dr["FILE_ID"].ToString();
                        oToolItem.AccessibleName = dr["VIEW_TYPE"].ToString();
                        // The item whose FILE_ID matches iViewFileId gets the bullet and sets the
                        // status label. Every other item gets the blank image, so all items are
                        // the same width.
                        if (iViewFileId == Convert.ToInt32(dr["FILE_ID"].ToString()))
                        {
                            ((ToolStripMenuItem)oToolItem).Image = oBullet;
                            lblSelectedView.Text = "Workspace View: " + dr["VIEW_NAME"].ToString();
                        }
                        else
                        {
                            ((ToolStripMenuItem)oToolItem).Image = oBlankImage;
                        }
                        oToolItem.Text = dr["VIEW_NAME"].ToString();
                        // All dynamic items share Get_View, which tells the views apart only by
                        // the sender's Tag and AccessibleName.
                        oToolItem.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(oToolItem);
                    }
                }
                // The user's private views get their own separator and follow the same rules as
                // the public views.
                if (odsData.Tables[2].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new ToolStripSeparator());
                    foreach (DataRow dr in odsData.Tables[2].Rows)
                    {
                        oToolItem = new ToolStripMenuItem();      //creating dynamic menu
                        oToolItem.Tag = dr["FILE_ID"].ToString();
                        oToolItem.AccessibleName = dr["VIEW_TYPE"].ToString();
                        if (iViewFileId == Convert.ToInt32(dr["FILE_ID"].ToString()))
                        {
                            ((ToolStripMenuItem)oToolItem).Image = oBullet;
                            lblSelectedView.Text = "Workspace View: " + dr["VIEW_NAME"].ToString();
                        }
                        else
                        {
                            ((ToolStripMenuItem)oToolItem).Image = oBlankImage;
                        }
                        oToolItem.Text = dr["VIEW_NAME"].ToString();
                        oToolItem.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(oToolItem);
                    }
                }

                // A value of -1 means no stored view, so Normal is marked and the label shows the
                // default view. Otherwise a view type of 1 switches the form's flags from normal
                // to advanced.
                if (iViewFileId == -1)
                {
                    tsmNormal.Image = oBullet;
                    lblSelectedView.Text = "Workspace View: Default View";
                }
                else
                {
                    int iIsAdvancedView = oDocTools.GetWorkspaceViewType(iViewFileId);
                    if (iIsAdvancedView == 1)
                    {
                        iNoraml = 0;
                        iAdvancedView = 1;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Read the file from vault and set layout
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Get_View(object sender, EventArgs e)
        {
            // Applies the view picked from the View menu. It copies the view's file into the
            // cache, moves the bullet, switches advanced mode and the preview pane to match the
            // view, and then applies the layout. Errors are shown and logged.
            int iRetVal = -1;
            string sErrMsg = "";
            string sSrcPath = "";
            string[] saQryStr = new string[1];
            string[] saQryStr1 = new string[2];
            string[] saQryStr2 = new string[2];
            string[] saQryStr3 = new string[2];
            DataSet odsData = new DataSet();
            DataSet odsdata1 = new DataSet();
            try
            {
                // The splitter is reset to the configured panel width before the new view is
                // applied.
                spltMain.SplitterDistance = oTools.WSViewPanelWidth;
                Cursor.Current = Cursors.WaitCursor;
                Utilities.DocumentTools odt = new Utilities.DocumentTools(ref oTools);
                // The FILE_ID and VIEW_TYPE that getView stored on the menu item are read back
                // here. Both must parse as ints.
                iViewFileId = Convert.ToInt32(((ToolStripMenuItem)sender).Tag);
                iActiveView = Convert.ToInt32(((ToolStripMenuItem)sender).AccessibleName);
                sSrcPath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";

                // The old cache file is deleted before Copy_File writes the selected view's file.
                // sSrcPath is passed by reference, so Copy_File may change it.
                if (File.Exists(sSrcPath)) File.Delete(sSrcPath);
                iRetVal = odt.Copy_File(iViewFileId, ref sSrcPath, ref sErrMsg);
                // A failed copy raises an error only when its message contains the M_17283 text.
                // Any other failure continues through the rest of the method.
                if (iRetVal != 1)
                {
                    if (sErrMsg.Contains(WMsg.MsgManager.GetMessage("M_17283")))
                    {
                        throw new Exception("Unable to load the selected view. Specified file does not exist in the vault.");
                    }
                }
                // Clears the bullet from every item. The type-name comparison skips the
                // separators, which would fail the cast to ToolStripMenuItem.
                for (int i = 0; i < tsmView.DropDownItems.Count; i++)    //Set the bullet image for the selected menu
                {
                    if (tsmView.DropDownItems[i].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem") ((ToolStripMenuItem)tsmView.DropDownItems[i]).Image = oBlankImage;
                }
                ((ToolStripMenuItem)sender).Image = oBullet;
                lblSelectedView.Text = "Workspace View: " + ((ToolStripMenuItem)sender).Text;
                // When leaving an advanced view, its custom fields and columns are removed before
                // the new view is checked, so they do not carry over into a normal view.
                if (iAdvancedView == 1)
                {
                    iAdvancedView = 0;
                    RemoveCustomCharFields();
                    HideAdvancedViewColumns();
                }
                if (IsAdavancedView(iViewFileId))
                {
                   AdvancedView();
                }
                // Status 1 opens the preview pane and sets the menu text to offer turning it off.
                // Any other value collapses the pane and offers turning it on, and iWSPreview
                // records which state is active.
                int iIsWorkflowPaneOn = odt.GetViewsPreviewPaneStatus(iViewFileId, ref sErrMsg); //Check if preview to be showed true/false
                if (iIsWorkflowPaneOn == 1)
                {
                    pnlWF.Visible = true;
                    iDisplayWorkflowPane = 1;
                    spltMain.Panel2Collapsed = false;
                    ShowWorkflowPane();
                    tsmPreviewOnOff.Text = "Preview Off";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn off the preview.";
                    iWSPreview = 1;
                }
                else
                {
                    pnlWF.Visible = false;
                    spltMain.Panel2Collapsed = true;
                    iDisplayWorkflowPane = 0;
                    iWSPreview = 0;
                    tsmPreviewOnOff.Text = "Preview On";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn on the preview.";
                }

                // Runs last, after the flags and pane state above are set, so the layout is
                // applied to the final form state.
                SetCurrentViewLayout();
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
        }
        /// <summary>
        /// To find if view is advanced view..
        /// </summary>
        /// <param name="iFileID"></param>
        /// <returns></returns>
        private bool IsAdavancedView(int iFileID)
        {
            // Returns true only when the query succeeds and the first row's ADV_VIEW_TYPE reads
            // "1". No row, a different value, a failed query or an exception all give false.
            try
            {
                int iRetVal = -1;
                string sErrMsg = string.Empty;
                DataSet odsViewType = null;
                string[] saQryStr = new string[1];
                // iFileID is an int, so the query text holds only its digits.
                saQryStr[0] = "*,SELECT ADV_VIEW_TYPE FROM WS_VIEWS WHERE FILE_ID =" + iFileID;
                // odsViewType starts as null and is passed by reference, so the null check below
                // also covers GetData leaving it unset.
                iRetVal = oTools.GetData(oTools.Native, saQryStr, ref odsViewType, ref sErrMsg);
                if (iRetVal == 1)
                {
                    if (odsViewType != null && odsViewType.Tables.Count > 0 && odsViewType.Tables[0].Rows.Count > 0)
                    {
                        if (odsViewType.Tables[0].Rows[0]["ADV_VIEW_TYPE"].ToString() == "1")
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
            return false;
        }
        /// <summary>
        /// Get the default view...
        /// </summary>
        private void GetDefaultView()
        {
            // Applies the user's default TYPE=4 view at startup. It falls back to the plain layout
            // when there is no default or it cannot be read, and otherwise copies the stored view
            // file into the cache and applies it.
            string[] sSql = new string[2];
            string sOut = string.Empty;
            int iRetVal = -1;
            DataSet odsRes = new DataSet();
            Utilities.DocumentTools odt;
            int iFileID = 0;
            string sErr = string.Empty;

            try
            {
                odt = new Utilities.DocumentTools(ref oTools);
                // The Normal bullet is removed first and is put back only on the fallback path.
                tsmNormal.Image = oBlankImage;
                #region Getting Default View.
                // Any failure here, including having no default row so that Rows[0] throws, sets
                // iFileID to -1, which selects the plain layout below.
                try
                {
                    sSql[0] = "*,SELECT FILE_ID,IS_WF_PANE FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "' AND TYPE=4";
                    iRetVal = oTools.GetData(oTools.Native, sSql, ref odsRes, ref sOut);
                    if (iRetVal != 1) throw new Exception(sOut);
                    iFileID = (int)odsRes.Tables[0].Rows[0]["FILE_ID"];
                    // TryParse writes 0 when IS_WF_PANE does not parse, for example when it is
                    // null, so the menu then offers "Preview On".
                    int.TryParse(odsRes.Tables[0].Rows[0]["IS_WF_PANE"].ToString(), out iWSPreview);

                    if (iWSPreview == 1)
                    {
                        tsmPreviewOnOff.Text = "Preview Off";
                        tsmPreviewOnOff.ToolTipText = "Click here to turn off the preview.";
                    }
                    else if (iWSPreview == 0)
                    {
                        tsmPreviewOnOff.Text = "Preview On";
                        tsmPreviewOnOff.ToolTipText = "Click here to turn on the preview.";
                    }
                }
                catch (Exception exc)
                {
                    iFileID = -1;
                    try
                    {
                        oTools.ErrorLog(exc.ToString(), exc.Message, " ", this.Name, " Document");
                    }
                    catch
                    {
                    }
                }
                // A value of -1 marks Normal as selected, sets iNoraml to 1, applies the layout
                // and shows the preview.
                if (iFileID == -1)
                {
                    tsmNormal.Image = oBullet;
                    lblSelectedView.Text = "Workspace View: Default View";
                    iNoraml = 1;
                    SetCurrentViewLayout();
                    DispalyPreview();
                }
                else
                {

                    // The stored view file replaces the cached one. A failed copy throws to the
                    // outer catch, which skips the layout step.
                    string sSource = "";
                    sSource = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                    if (File.Exists(sSource)) File.Delete(sSource);
                    iRetVal = odt.Copy_File(iFileID, ref sSource, ref sOut);
                    if (iRetVal != 1) throw new Exception(sOut);
                    //to get Advanced view column list
                    if (IsAdavancedView(iFileID))
                    {
                        iNoraml = 0;
                        iAdvancedView = 1;
                        // Advanced views set the flags before the list is reloaded, so the reload
                        // sees advanced mode.
                        DisplayMyDocumentDetails();
                    }
                    if (iRetVal != -1) SetCurrentViewLayout();
                }
                #endregion
            }
            catch
            {
            }
        }

        #endregion

        /// <summary>
        /// Showing the Details..
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void showDetailsToolStripMenuItem1_Click(object sender, EventArgs e)
        {

            // Shows the details of the single selected document in the main grid view. It then
            // reloads the list and puts focus and selection back on the same row handle.
            string sErrMsg = "";
            DevExpress.XtraGrid.Views.Grid.GridView dgvCurrentGridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdMyDoc.FocusedView;
            DataRow drSelectedDoc = null;
            Int32 iSelectedDocID = 0;
            DataSet dsSelectedObjects = new DataSet();
            Utilities.DocumentTools m_docTools = new Utilities.DocumentTools(ref oTools);
            try
            {
                m_docTools.GetGridsSelectedObjectsAndGroupedObjects(dgvCurrentGridView, "IDOC_ID", ref dsSelectedObjects, ""); // in other methods use in utiities lib
                // A selection that starts on a group row and covers several documents gets the
                // group-specific message.
                if (dsSelectedObjects != null && dsSelectedObjects.Tables.Count > 0 && dsSelectedObjects.Tables[0].Rows.Count > 1 && (dgvCurrentGridView).IsGroupRow(((DevExpress.XtraGrid.Views.Base.ColumnView)dgvCurrentGridView).GetSelectedRows()[0]))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3857"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Only the main view named gridView1 is handled. Focus in any other view, such as
                // a detail view, gets the M_3228 message below.
                if (((DevExpress.XtraGrid.Views.Base.BaseView)dgvCurrentGridView).Name.ToString() == "gridView1")
                {
                    // An empty selection returns quietly, and more than one selected row is
                    // refused.
                    if (((DevExpress.XtraGrid.Views.Base.ColumnView)dgvCurrentGridView).GetSelectedRows().Length == 0)
                        return;
                    if (((DevExpress.XtraGrid.Views.Base.ColumnView)dgvCurrentGridView).SelectedRowsCount > 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    drSelectedDoc = ((DevExpress.XtraGrid.Views.Base.ColumnView)dgvCurrentGridView).GetDataRow(((DevExpress.XtraGrid.Views.Base.ColumnView)dgvCurrentGridView).GetSelectedRows()[0]);
                    iSelectedDocID = Convert.ToInt32(drSelectedDoc["IDOC_ID"].ToString());

                    // The focused row handle is saved before the reload and restored after it.
                    // Because it is restored by handle and not by IDOC_ID, it selects whatever row
                    // occupies that handle after the reload.
                    int iSelectedRowHandle = ((DevExpress.XtraGrid.Views.Base.ColumnView)dgvCurrentGridView).FocusedRowHandle;
                    ShowMyDocDetails(iSelectedDocID);
                    // In advanced mode, the reload is wrapped in SaveTemporaryLayout and
                    // LoadTemporaryLayout, so the layout in effect before the reload is loaded
                    // back afterwards.
                    if (iAdvancedView == 1)
                    {
                        SaveTemporaryLayout();
                        DisplayMyDocumentDetails();
                        LoadTemporaryLayout();
                    }
                    else
                    {
                        DisplayMyDocumentDetails();
                    }
                    ((DevExpress.XtraGrid.Views.Base.ColumnView)dgvCurrentGridView).FocusedRowHandle = iSelectedRowHandle;
                    ((DevExpress.XtraGrid.Views.Base.ColumnView)dgvCurrentGridView).ClearSelection();
                    ((DevExpress.XtraGrid.Views.Base.ColumnView)dgvCurrentGridView).SelectRow(iSelectedRowHandle);

                }
                else
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3228"), 2400010, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                // The message is kept only in a local variable: the user sees nothing and nothing
                // is logged.
                sErrMsg = ex.Message;
            }
            finally
            {
                drSelectedDoc = null;
                dgvCurrentGridView = null;
                m_docTools = null;
                dsSelectedObjects = null;
            }
        }

        /// <summary>
        /// Open the Single Documnet add screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmSingleDocument_Click(object sender, EventArgs e)
        {
            // Opens the single regular-document add. When exactly one document was added, the icon
            // column is filled and the whole list is reloaded.
            ArrayList iaAllChildren = new ArrayList();
            ArrayList alUsedFileIds = new ArrayList();
            ArrayList iaNonUsedChildren = new ArrayList();
            DevExpress.XtraGrid.GridControl dgDP = grdMyDoc;
          
            try
            {

                if (AddNewDocument(WBizLogics.CEnum.FileOptions.RegularFile) == 1)
                {
                    addRepositoryItems();
                    DisplayMyDocumentDetails();
                }
            }
            catch (Exception cnnEx)
            {
                try
                {
                    oTools.ErrorLog(cnnEx.ToString(), cnnEx.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1499"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Open the Wrench file document add screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmSingleWrenchDoc_Click(object sender, EventArgs e)
        {
            // Same flow as the single-document add, but the dialog opens in the WrenchDoc file
            // option.
            ArrayList iaAllChildren = new ArrayList();
            ArrayList alUsedFileIds = new ArrayList();
            ArrayList iaNonUsedChildren = new ArrayList();
            DevExpress.XtraGrid.GridControl dgDP = grdMyDoc;
           
            try
            {

                if (AddNewDocument(WBizLogics.CEnum.FileOptions.WrenchDoc) == 1)
                {
                    addRepositoryItems();
                    DisplayMyDocumentDetails();
                }
            }
            catch (Exception cnnEx)
            {
                try
                {
                    oTools.ErrorLog(cnnEx.ToString(), cnnEx.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1499"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Open the Wrench template add screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmSingleWrenchTemplate_Click(object sender, EventArgs e)
        {
            // Same flow again, with the dialog opened in the WrenchTemplate file option.
            ArrayList iaAllChildren = new ArrayList();
            ArrayList alUsedFileIds = new ArrayList();
            ArrayList iaNonUsedChildren = new ArrayList();
            DevExpress.XtraGrid.GridControl dgDP = grdMyDoc;
           
            try
            {

                if (AddNewDocument(WBizLogics.CEnum.FileOptions.WrenchTemplate) == 1)
                {
                    addRepositoryItems();
                    DisplayMyDocumentDetails();
                }
            }
            catch (Exception cnnEx)
            {
                try
                {
                    oTools.ErrorLog(cnnEx.ToString(), cnnEx.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1499"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens the bulk add. AddMultipleDocument returns 1 whenever its dialog was shown, so the
        /// icons and the list are refreshed after every close.
        /// </summary>
        private void tsmMultipleDocument_Click(object sender, EventArgs e)
        {
            ArrayList iaAllChildren = new ArrayList();
            ArrayList alUsedFileIds = new ArrayList();
            ArrayList iaNonUsedChildren = new ArrayList();
            DevExpress.XtraGrid.GridControl dgDP = grdMyDoc;
           
            try
            {
                if (AddMultipleDocument() == 1)
                {
                    addRepositoryItems();
                    DisplayMyDocumentDetails();
                }
            }
            catch (Exception cnnEx)
            {
                try
                {
                    oTools.ErrorLog(cnnEx.ToString(), cnnEx.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1499"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

       

        /// <summary>
        /// Bulk add of several documents, on the level last added to (as a single add); 1 when the window was shown.
        /// </summary>
        private int AddMultipleDocument()
        {
            // iRet becomes 1 after the dialog closes, whatever the user did in it. It stays -1
            // only when an exception occurs before that point.
            int iRet = -1;
            int iGenKey = -1;
            try
            {
                // The same genealogy key lookup as the single add is passed to the bulk dialog
                // through iGeno_Key.
                GetGeneologyCachedOperationOnAdd(ref iGenKey);
                frmBulkDocumentHandling oBulkAdd = new frmBulkDocumentHandling(ref oTools);
                oBulkAdd.iGeno_Key = iGenKey;
                oBulkAdd.StartPosition = FormStartPosition.CenterScreen;
                oBulkAdd.ShowDialog();
                iRet = 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1052"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " AddMultipleDocument ", this.Name, " Document");
                }
                catch { }
            }
            return iRet;
        }

        /// <summary>
        /// The file-type icons of the session in the icon column (once).
        /// </summary>
        private void addRepositoryItems()
        {
            // SmallImages is set on every call. The items are filled only on the first call that
            // finds the icon list present, and later calls return once items exist.
            try
            {
                riImgIcons.SmallImages = imgIconFiles;
                if (riImgIcons.Items.Count > 0 || oTools.objAListIcon == null)
                    return;
                for (int i = 0; i < oTools.objAListIcon.Count; i++)
                {
                    // For entry i, the icon is at [0,i,2] and its key at [0,i,1], and the key is
                    // stored in upper case. Image index i matches the icon only if imgIconFiles
                    // gains its images in this same loop order.
                    imgIconFiles.Images.Add((Icon)((object[,,])oTools.objIconArray)[0, i, 2]);
                    riImgIcons.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", (((object[,,])oTools.objIconArray)[0, i, 1]).ToString().ToUpper(), i));
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Reads the given documents again (e.g. just added) and puts them in the list.
        /// </summary>
        private void RefreshSelectedDocs(int[] iaDocIds)
        {
            // Merges the given documents into the loaded list without a full reload. When nothing
            // is loaded yet it falls back to DisplayMyDocumentDetails, and a null or empty id
            // array does nothing.
            try
            {
                if (iaDocIds == null || iaDocIds.Length == 0)
                    return;
                if (oDsMyDocCount == null || oDsMyDocCount.Tables.Count == 0)
                {
                    DisplayMyDocumentDetails();
                    return;
                }
                // CountMyDocuments is called with the ids. SelectedMyDocsData is then read as the
                // fresh rows, and its absence ends the method without changes.
                CountMyDocuments(iaDocIds);
                if (SelectedMyDocsData == null || SelectedMyDocsData.Tables.Count == 0)
                    return;
                DataTable dtList = oDsMyDocCount.Tables[0];
                // Each fresh row replaces any existing row with the same IDOC_ID. For example, if
                // 42 is already listed, its old row is removed before the new one is imported; if
                // it is not listed, the new row is simply appended. This keeps one row per
                // document.
                foreach (DataRow drNew in SelectedMyDocsData.Tables[0].Rows)
                {
                    foreach (DataRow drOld in dtList.Select("IDOC_ID = " + Convert.ToInt32(drNew["IDOC_ID"])))
                        dtList.Rows.Remove(drOld);
                    dtList.ImportRow(drNew);
                }
                // AcceptChanges commits the removals and imports, and RefreshData then shows the
                // merged rows in the grid. The controls are enabled only when a row is still
                // selected.
                dtList.AcceptChanges();
                gridView1.RefreshData();
                EnableControls(gridView1.SelectedRowsCount > 0);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "RefreshSelectedDocs", this.Name, "Document");
                }
                catch { }
            }
        }
    }
}
