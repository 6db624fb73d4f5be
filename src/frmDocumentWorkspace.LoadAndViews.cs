/*
 * Sets up the document workspace form on load, and chooses, applies and switches the grid layout
 * ("view") it shows. Load reads user settings, starts an optional auto-refresh timer and calls
 * InitailOperation. InitailOperation builds the view menu in getView and then applies the database
 * default in GetDefaultView. SetCurrentViewLayout restores the cached normal layout, the shipped
 * default layout or the copied current view, chosen by the one-shot iNoraml flag. The chosen view
 * is kept in the DOC_WS_VIEW section of WrenchConfig.xml, and fields such as iViewFileId,
 * iAdvancedView and iWSPreview carry state between these methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;

using HtmlAgilityPack;
using WMsg;
using Shared;
using WSecurity;
using Utilities;
using Nucleus_GateWay;


namespace Document
{
    public partial class frmDocumentWorkspace : System.Windows.Forms.Form, IDocumentWorkspace
    {

        #region " Event Handlers "

        /// <summary>
        /// On Load method for the Form
        /// </summary>
        /// <param name="sender">Object type</param>
        /// <param name="e">EventArgs type</param>
        private void frmDocumentWorkspace_Load(System.Object sender, System.EventArgs e)
        {

            // Sized to match the context menu's item count. bOnLoad stays true only while this
            // handler runs, because the finally block clears it even when a step below throws.
            objCmnu = new Object[cmnuDocuments.Items.Count];
            bOnLoad = true;
            DocumentTools oDocTool = null;
            string sColumn = string.Empty;

            try
            {
                // A result below 1 throws with the returned error text. The outer catch only logs
                // it, so every later load step (timer, views, localisation) is skipped, while
                // bOnLoad is still reset.
                if (oTools.GetCustomNumericValueWithoutMultipleLOV(ref oDsCustmNumeric, ref sErrCustNum) < 1)
                    throw (new System.ApplicationException(sErrCustNum));

                SetRepositoryForCommaSeperated();

                DocumentTools oDocTools = new DocumentTools(ref oTools);
                oDocTools.CorrectMenuPosition(ref cmnuDocuments, this.Name.ToString(), sMenuName, sProject, Enumerators.ConfigureDetail.Selection);
                // Preview starts off (0) and is replaced only when the query returns a non-blank
                // IS_WF_PANE for this login and the document workspace type. A failed or empty
                // lookup leaves strVal empty and keeps 0. The login passes through EscapeSql, so a
                // name like a'b reaches SQL as N'a''b'.
                iWSPreview = 0;
                string strVal = string.Empty;
                string strQry = "SELECT IS_WF_PANE FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME= N'" + EscapeSql(oTools.LoginName) + "' AND TYPE=" + ((int)Enumerators.WorkspaceType.DOCS).ToString();
                oTools.GetFieldValue(strQry, ref strVal, ref sColumn);
                if (strVal.Trim().Length > 0)
                {
                    iWSPreview = oTools.ConvertToInt(strVal);
                }
                HandleEvents();

                // Creates the refresh timer only when the user's AUTO_REFRESH_WS value is a
                // positive number of minutes.
                InitialiseRefreshTimer();

                AddRepositoryItems();

                oDocTool = new DocumentTools(ref oTools);
                // LOAD fills these through the ref arguments: the cached main and sub page,
                // splitter distance, nav bar state, zoom, internal splitter distance and column.
                // sNavBarStatus is read further down.
                oDocTool.CachePrviewPage(ref sMainPage, ref sSubPage, ref sSpliterDis, ref sNavBarStatus, ref sWFZoom, Enumerators.ObjectType.DOCUMENT, DocumentTools.PreviewCacheOperation.LOAD, ref sInternalSpliterDistance, ref sColumn);
                // A splitter value that is empty or not a number leaves iSpltDistance at 0.
                int.TryParse(sSpliterDis, out iSpltDistance);

                // Builds the view menu and applies a view, so the row count checked next is read
                // after that has happened.
                InitailOperation();

                GridView oGrdView;
                oGrdView = ((GridView)(this.grdDocuments.DefaultView));
                // An empty grid disables the nav bar items; when there are rows they are left as
                // they are.
                if (oGrdView.RowCount == 0)
                    EnableNavbarItems(false);
                if (oGrdView.RowCount > 0)
                {
                    try
                    {
                        // The handler is detached so that selecting the first row from code does
                        // not run gridView1_SelectionChanged. The finally block reattaches it even
                        // if the selection or the nav pane setting throws, and the empty catch
                        // keeps such a failure from ending the load.
                        gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                        gridView1.ClearSelection();
                        gridView1.SelectRow(0);

                        // Only the exact text of NavPaneState.Collapsed collapses the pane; an
                        // empty or any other cached value expands it. This runs only when the grid
                        // has rows.
                        if (sNavBarStatus == ((DevExpress.XtraNavBar.NavPaneState)(NavPaneState.Collapsed)).ToString())
                            nbcContainer.OptionsNavPane.NavPaneState = NavPaneState.Collapsed;
                        else
                            nbcContainer.OptionsNavPane.NavPaneState = NavPaneState.Expanded;
                    }
                    catch { }
                    finally
                    {
                        gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                    }

                }

                Localise();

                // The sent date string column sorts newest first by default. Both date editors
                // build their display format from the user's local formats; for example,
                // dd/MM/yyyy and HH:mm give dd/MM/yyyy HH:mm for the first editor.
                gcSentDateStr.SortOrder = ColumnSortOrder.Descending;
                repositoryItemDateEdit1.DisplayFormat.FormatString = oTools.sLocalDateFormat + " " + oTools.sLocalTimeFormat;
                ripDateEdit.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;


                Shared.CWEIManager oCWEIManager = null;
                Object oObject = null;
                // The manager receives the form itself through oObject, together with the module
                // and form names. Its return code does not change the rest of the load.
                oCWEIManager = new CWEIManager(ref oTools);
                oObject = this;
                string sErrorDesc = string.Empty;
                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oObject, ref sErrorDesc) == (int)Enumerators.ReturnCodes.Sucess)
                {
                }

                ConfigureSearchMenu();

                // Hiding the context menu is the last load step.
                cmnuDocuments.Hide();
                

            }
            catch (Exception ex)
            {
                // Logging sits in its own try, so a logging failure cannot escape the Load
                // handler.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name,
                        "Document");
                }
                catch { }
            }
            finally
            {
                oDocTool = null;
                bOnLoad = false;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside the N'...' literal it is
        /// concatenated into; for example, a'b becomes a''b. Null gives an empty string. Every
        /// login name placed in SQL in this file passes through here.
        /// </summary>
        private static string EscapeSql(string sValue)
        {
            return sValue == null ? string.Empty : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Reads the user's auto-refresh interval in minutes from USER_MSTR. For a positive value
        /// it starts a timer whose every tick calls AutoRefreshWS; zero, blank or a non-number
        /// leaves no timer. A failed lookup is shown as a warning and logged.
        /// </summary>
        private void InitialiseRefreshTimer()
        {
            string[] str = new string[1];
            string stErrMsg = string.Empty;
            int iInterval = 0;
            string stData = string.Empty;
            string strWhereCondition = string.Empty;
            Enumerators.ReturnCodes retVal = Enumerators.ReturnCodes.Failure;

            try
            {
                strWhereCondition = "LOGIN_NAME =  N'" + EscapeSql(oTools.LoginName) + "'";
                retVal = oTools.GetFieldValue("AUTO_REFRESH_WS", "USER_MSTR", strWhereCondition, ref stData, ref stErrMsg);
                // A non-success return code becomes an exception, so the user sees its error text
                // in the catch below.
                if (retVal != Enumerators.ReturnCodes.Sucess)
                    throw (new Exception(stErrMsg));


                int.TryParse(stData, out iInterval);
                if (iInterval < 1)
                    return;

                oDocTimer = new Timer();
                // Minutes to milliseconds: 5 gives 5 * 60 * 1000 = 300000.
                oDocTimer.Interval = iInterval * 60 * 1000;
                oDocTimer.Start();
                // Attaching the handler after Start still catches the first tick, which only comes
                // after a full interval.
                oDocTimer.Tick += new EventHandler(oDocTimer_Tick);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }
        }
        /// <summary>
        /// Runs on the UI thread, because System.Windows.Forms.Timer raises Tick through the form's
        /// message loop.
        /// </summary>
        private void oDocTimer_Tick(System.Object sender, System.EventArgs e)
        {
            AutoRefreshWS();
        }

        /// <summary>
        /// Starts an asynchronous reload of the document grid with the visible columns and
        /// sWhereCondition. The call is skipped while bIsASncCallCompleted is false. When another
        /// workspace form is active, it only records the missed tick in bTimerTickedWhenNotActive.
        /// Any exception is swallowed, so a failed refresh waits for the next tick.
        /// </summary>
        public void AutoRefreshWS()
        {
            string strErrMsg = string.Empty;
            string sDefaultCols = string.Empty;
            try
            {
                // To Avoid Autorefresh at clicking of Approve/Reject Button
                if (bIsASncCallCompleted == true)
                {
                    // Only the list view is refreshed. bTimerTickedWhenNotActive is cleared here
                    // and set in the else branch.
                    if (oTools.WSActiveForm == (int)Enumerators.WBSView.List)
                    {
                        bTimerTickedWhenNotActive = false;
                        // get the visible columns
                        if (GetVisibleColumnsList(ref sDefaultCols) != (int)Enumerators.ReturnCodes.Sucess)
                            sDefaultCols = string.Empty;

                        // The form is registered on the shared oTools object before the
                        // asynchronous request is sent.
                        oTools.oDocWKSpace = this;

                        Nucleus_GateWay.cDocument oCli = new Nucleus_GateWay.cDocument(ref oTools);
                        // The request gets the login name, 0, the column list, the stored where
                        // condition and the existing oDsDocuments data set. strErrMsg is passed by
                        // value, so any error text produced for it is not seen here.
                        oCli.GetDocumentWorkspaceAsync(oTools.LoginName, 0, sDefaultCols, sWhereCondition, oDsDocuments, strErrMsg);
                        
                    }
                    else
                        bTimerTickedWhenNotActive = true;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Localisation
        /// </summary>
        private void Localise()
        {
            // Hands the form to CGuiApi.CustomiseUI with the executing assembly's name. A
            // non-success code just returns, and any exception is swallowed, so localisation
            // cannot stop the load.
            CGuiApi oApi = null;
            Form oForm;
            string sFilePath = string.Empty;
            try
            {
                oForm = this;
                oApi = new CGuiApi();
                if (oApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref oForm, ref sFilePath) != (int)Enumerators.ReturnCodes.Sucess)
                    return;
            }
            catch { }
            finally
            {
                oApi = null;
            }
        }

        /// <summary>
        /// Enables the view menu and takes tsmNormal's image as the bullet that marks the selected
        /// view in every later method. It also creates the normal layout cache if it is missing,
        /// before any view is applied. getView runs before GetDefaultView, so the database default
        /// is applied last. Any exception is swallowed.
        /// </summary>
        private void InitailOperation()
        {
            string sFilePath = "";
            string stData = "";
            string sColumn = "";
            try
            {
                tsmView.Enabled = true;
                sFilePath = oTools.LocalUserAppDataPath + "\\Cache\\NormalDocWorkspaceView.xml";
                oBullet = tsmNormal.Image;
                // On the first run there is no normal layout file, and NormalView saves the grid's
                // current layout as that file.
                if (!File.Exists(sFilePath)) //// if normal view is not present
                    NormalView();////// Create a new normal view

                getView();
                GetDefaultView();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Get the View details 
        /// </summary>
        private void getView()
        {
            // Rebuilds the View menu from the database and applies the view stored in
            // WrenchConfig.xml, or else the user's database default. The four queries are read
            // back as dsView.Tables[0] to [3]: the user's view file joined to WS_VIEWS, public
            // document views, this user's private document views, and the user's default view row.
            // Saved views become menu items whose Tag and AccessibleName carry FILE_ID and
            // VIEW_TYPE for Get_View.
            int oRet = -1;
            string stData = "";
            string stFilePath = "";
            string[] stQry = new string[4];
            string[] StrCode = new string[2];
            string[] stDesc = new string[1];
            string[] StrResult = new string[2];
            DataSet dsData = new DataSet();
            DataSet dsView = new DataSet();
            DataSet dsDefaultView = new DataSet();
            DocumentTools oDocTool;
            ToolStripItem obj_Item = null;
            int iCurrView = 0;

            try
            {
                int iDoc_Ws = (int)Enumerators.WorkspaceType.DOCS;
                oDocTool = new DocumentTools(ref oTools);
                stFilePath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";

                // The current view copy is removed first, so a layout from an earlier view cannot
                // be restored if no new copy is made.
                if (File.Exists(stFilePath)) File.Delete(stFilePath);

                stQry[0] = "*,SELECT USER_MSTR.WBS_VIEW_FILE_ID, WS_VIEWS.VIEW_TYPE,WS_VIEWS.TYPE " +
                " FROM USER_MSTR LEFT OUTER JOIN  WS_VIEWS ON USER_MSTR.WBS_VIEW_FILE_ID = WS_VIEWS.FILE_ID " +
                " WHERE USER_MSTR.LOGIN_NAME= N'" + EscapeSql(oTools.LoginName) + "'";
                stQry[1] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS WHERE " +
                    " IS_PUBLIC=" + ((int)Enumerators.ViewType.PUBLIC).ToString() + "  AND TYPE=" + iDoc_Ws.ToString() + "";
                stQry[2] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS WHERE " +
                    " IS_PUBLIC=" + ((int)Enumerators.ViewType.PRIVATE).ToString() + " AND LOGIN_NAME= N'" +
                        EscapeSql(oTools.LoginName) + " ' AND TYPE=" + iDoc_Ws.ToString() + "";

                stQry[3] = "*,SELECT FILE_ID,IS_WF_PANE  FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME= N'" + EscapeSql(oTools.LoginName) + "' AND TYPE=" + iDoc_Ws.ToString();

                // Any non-success code throws, which shows the error text in a warning and logs
                // it.
                oRet = oTools.GetData(oTools.Native, stQry, ref dsView, ref stData);
                if (oRet != (int)Enumerators.ReturnCodes.Sucess)
                    throw (new System.Exception(stData));

                string stConfigFile = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "WrenchConfig.xml");
                string stViewFileId = string.Empty;
                string stConfigActiveView = string.Empty;
                string stConfigIsWpane = string.Empty;
                // The three DOC_WS_VIEW values are read from WrenchConfig.xml in the startup
                // folder. Return codes are not checked, so a missing key leaves its string empty.
                oRet = Manager.ReadData("DOC_WS_VIEW", "FILE_ID", ref stViewFileId, stConfigFile, ref stData);

                oRet = Manager.ReadData("DOC_WS_VIEW", "ACTIVE_VIEW", ref stConfigActiveView, stConfigFile, ref stData);

                oRet = Manager.ReadData("DOC_WS_VIEW", "WS_PREVIEW", ref stConfigIsWpane, stConfigFile, ref stData);

                // The config FILE_ID decides the view. A positive id (for example 17) is taken
                // with its active view and preview values, -1 opens the normal view and -2 runs
                // the advanced view handler. Any other value falls back to FILE_ID and IS_WF_PANE
                // from the user's default view row.
                if (oTools.ConvertToInt(stViewFileId) > 0)
                {
                    iViewFileId = oTools.ConvertToInt(stViewFileId);
                    iActiveView = oTools.ConvertToInt(stConfigActiveView);
                    iIsWFPane = oTools.ConvertToInt(stConfigIsWpane);
                }
                else if (oTools.ConvertToInt(stViewFileId) == -1)
                {
                    NormalView();
                }
                else if (oTools.ConvertToInt(stViewFileId) == -2)
                {
                    // The sender is a placeholder; tsmAdvancedView_Click does not read it.
                    tsmAdvancedView_Click(new object(), new System.EventArgs());
                }
                else
                {
                    if (dsView != null && dsView.Tables.Count > 0 && dsView.Tables[3].Rows.Count > 0)
                    {
                        iViewFileId = (int)dsView.Tables[3].Rows[0]["FILE_ID"];
                        iIsWFPane = (int)dsView.Tables[3].Rows[0]["IS_WF_PANE"];
                    }

                }
                // Without a row for this login in the first result table, the method stops here,
                // before the menu is rebuilt and before the fallback below.
                if (!(dsView != null && dsView.Tables.Count != 0) || dsView.Tables[0].Rows.Count == 0) return;

                // Removes items added by an earlier call, keeping only the fixed items whose names
                // start with the listed prefixes. Decrementing i after a removal re-checks the
                // index the next item has moved into; for example, after index 5 is removed, the
                // old index 6 is now 5.
                for (int i = 0; i < tsmView.DropDownItems.Count; i++)
                {
                    obj_Item = tsmView.DropDownItems[i];
                    if (!obj_Item.Name.StartsWith("tsmView") && !obj_Item.Name.StartsWith("tsmNormal") &&
                        !obj_Item.Name.StartsWith("tsmChooseColumns") && !obj_Item.Name.StartsWith("tsmCustomViews") && !obj_Item.Name.StartsWith("tsmAdvancedView") && !obj_Item.Name.StartsWith("tsmDefaultView") && !obj_Item.Name.StartsWith("tsmWFPane"))
                    {
                        tsmView.DropDownItems.Remove(obj_Item);
                        i--;
                    }
                }
                // if public View avilable
                if (dsView.Tables[1].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
                    for (int i = 0; i < dsView.Tables[1].Rows.Count; i++)
                    {
                        obj_Item = new System.Windows.Forms.ToolStripMenuItem();
                        obj_Item.Tag = dsView.Tables[1].Rows[i]["FILE_ID"].ToString();
                        obj_Item.AccessibleName = dsView.Tables[1].Rows[i]["VIEW_TYPE"].ToString();
                        if (iViewFileId == Convert.ToInt32(dsView.Tables[1].Rows[i]["FILE_ID"].ToString()))
                        {
                            ((System.Windows.Forms.ToolStripMenuItem)obj_Item).Image = oBullet;
                            lblSelectedView.Text = "Workspace View: " + dsView.Tables[1].Rows[i]["VIEW_NAME"].ToString();
                            LoadView(iViewFileId, int.Parse(dsView.Tables[1].Rows[i]["VIEW_TYPE"].ToString()));
                            // Records that a listed view matched, so the fallback call below is
                            // skipped.
                            iCurrView = 1;
                        }
                        obj_Item.Text = dsView.Tables[1].Rows[i]["VIEW_NAME"].ToString();
                        obj_Item.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(obj_Item);
                    }
                }
                // if  Private View avilable
                if (dsView.Tables[2].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new System.Windows.Forms.ToolStripSeparator());
                    for (int i = 0; i < dsView.Tables[2].Rows.Count; i++)
                    {
                        obj_Item = new System.Windows.Forms.ToolStripMenuItem();
                        obj_Item.Tag = dsView.Tables[2].Rows[i]["FILE_ID"].ToString();
                        obj_Item.AccessibleName = dsView.Tables[2].Rows[i]["VIEW_TYPE"].ToString();
                        if (iViewFileId == Convert.ToInt32(dsView.Tables[2].Rows[i]["FILE_ID"].ToString()))
                        {
                            ((System.Windows.Forms.ToolStripMenuItem)obj_Item).Image = oBullet;
                            lblSelectedView.Text = "Workspace View: " + dsView.Tables[2].Rows[i]["VIEW_NAME"].ToString();
                            LoadView(iViewFileId, int.Parse(dsView.Tables[2].Rows[i]["VIEW_TYPE"].ToString()));
                            iCurrView = 1;
                        }
                        obj_Item.Text = dsView.Tables[2].Rows[i]["VIEW_NAME"].ToString();
                        obj_Item.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(obj_Item);
                    }
                }

                // No listed view matched iViewFileId, so the workspace is shown without a saved
                // view being loaded.
                if (iCurrView == 0)
                {
                    DisplayWorkspaceDetails(null, false);
                }

                // For -1 the normal view is marked, and iNoraml = 1 makes the next
                // SetCurrentViewLayout restore the normal layout cache.
                if (iViewFileId == -1)
                {
                    tsmNormal.Image = oBullet;
                    lblSelectedView.Text = "Workspace View: Default View";
                    iNoraml = 1;
                }

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }

        }

        /// <summary>
        /// Sets the user view.
        /// </summary>
        /// <param name="iViewFileId">The view_ id.</param>
        private void LoadView(int iViewFileId, int iActiveView)
        {
            // Applies a saved view. It copies the file for iViewFileId into
            // CurrentWorkspaceView.xml, clears every bullet, leaves or enters the advanced column
            // set, then restores the copied layout. iActiveView is not read here, and callers set
            // the bullet and label themselves.
            int oRet = -1;
            string stData = "";
            string stFilePath = "";
            string[] stQry = new string[1];
            string[] StrCode = new string[2];
            string[] stDesc = new string[2];
            string[] StrResult = new string[2];
            DataSet dsData = new DataSet();
            DataSet dsDefaultView = new DataSet();

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The left panel width is reset to the configured WSViewPanelWidth before the view
                // is applied.
                spltMain.SplitterDistance = oTools.WSViewPanelWidth;
                DocumentTools oDocTool = new DocumentTools(ref oTools);
                stFilePath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                // Deleting first means a failed copy leaves no file, and SetCurrentViewLayout then
                // keeps the present layout instead of restoring an old one.
                if (File.Exists(stFilePath))
                    File.Delete(stFilePath);
                oRet = oDocTool.Copy_File(iViewFileId, ref stFilePath, ref stData);
                // Only a failure whose text contains the M_17283 message raises the M_9014
                // message. Other failures carry on with no file to restore.
                if (oRet != (int)Enumerators.ReturnCodes.Sucess)
                {
                    if (stData.Contains(WMsg.MsgManager.GetMessage("M_17283")))
                    {
                        throw (new Exception(WMsg.MsgManager.GetMessage("M_9014")));
                    }
                }

                // Clears the bullet on every menu item; separators are skipped by their exact type
                // name.
                for (int i = 0; i < tsmView.DropDownItems.Count; i++)
                {
                    if (tsmView.DropDownItems[i].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                        ((System.Windows.Forms.ToolStripMenuItem)tsmView.DropDownItems[i]).Image = oBlankImage;
                }

                // Clear Columns and variables used in Advanced View if User has switched from Advanced View to some other View.
                if (iAdvancedView == 1)
                {
                    iAdvancedView = 0;
                    this.HideAdvancedViewColumns();
                    RemoveCustomCharFields();
                }
                // If Current selected view is an Advanced View then create custom Character Field in DataTable and unbound columns in Gridview
                if (IsAdavancedView(iViewFileId))
                {
                    AdvancedView();
                }
                else
                {
                    DisplayWorkspaceDetails(null, false);
                }

                // Restores CurrentWorkspaceView.xml unless iNoraml is still 1 or 2 from an earlier
                // step.
                SetCurrentViewLayout();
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
        }

        /// <summary>
        /// Click handler for the saved view items built in getView. It reads FILE_ID and VIEW_TYPE
        /// back from the item's Tag and AccessibleName and stores them in WrenchConfig.xml, so the
        /// next load reopens this view. It then copies and applies the layout as LoadView does, and
        /// sets the preview pane from the view's own setting.
        /// </summary>
        void Get_View(object sender, EventArgs e)
        {
            int oRet = -1;
            string stData = "";
            string stFilePath = "";
            string[] stQry = new string[1];
            string[] StrCode = new string[2];
            string[] stDesc = new string[2];
            string[] StrResult = new string[2];
            string[] stQry1 = new string[2];
            DataSet dsData = new DataSet();
            DataSet dsDefaultView = new DataSet();

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                spltMain.SplitterDistance = oTools.WSViewPanelWidth;
                DocumentTools oDocTool = new DocumentTools(ref oTools);
                // The sender must be a menu item built by getView; a non-numeric Tag or
                // AccessibleName throws and ends in the warning below.
                iViewFileId = System.Convert.ToInt32(((System.Windows.Forms.ToolStripMenuItem)sender).Tag);
                iActiveView = System.Convert.ToInt32(((System.Windows.Forms.ToolStripMenuItem)sender).AccessibleName);

                string stConfigFile = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "WrenchConfig.xml");
                // The choice is written before the file is copied, so it is kept for the next load
                // even if applying it fails below.
                oRet = Manager.WriteData("DOC_WS_VIEW", "FILE_ID", iViewFileId.ToString(), stConfigFile, ref stData);
                oRet = Manager.WriteData("DOC_WS_VIEW", "ACTIVE_VIEW", iActiveView.ToString(), stConfigFile, ref stData);

                stFilePath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                if (File.Exists(stFilePath))
                    File.Delete(stFilePath);
                oRet = oDocTool.Copy_File(iViewFileId, ref stFilePath, ref stData);
                if (oRet != (int)Enumerators.ReturnCodes.Sucess)
                {
                    if (stData.Contains(WMsg.MsgManager.GetMessage("M_17283")))
                    {
                        throw (new Exception(WMsg.MsgManager.GetMessage("M_9014")));
                    }
                }

                for (int i = 0; i < tsmView.DropDownItems.Count; i++)
                {
                    if (tsmView.DropDownItems[i].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                        ((System.Windows.Forms.ToolStripMenuItem)tsmView.DropDownItems[i]).Image = oBlankImage;
                }
                ((System.Windows.Forms.ToolStripMenuItem)sender).Image = oBullet;
                lblSelectedView.Text = "Workspace View: " + ((System.Windows.Forms.ToolStripMenuItem)sender).Text;
                // Clear Columns and variables used in Advanced View if User has switched from Advanced View to some other View.
                if (iAdvancedView == 1)
                {
                    iAdvancedView = 0;
                    this.HideAdvancedViewColumns();
                    RemoveCustomCharFields();
                }
                // If Current selected view is an Advanced View then create custom Character Field in DataTable and unbound columns in Gridview
                if (IsAdavancedView(iViewFileId))
                {
                    AdvancedView();
                }
                // Get whether the selected view has preview pane turned On / Off
                int isPreview;
                // A value of 1 shows the workflow pane and expands the splitter's second panel;
                // any other value hides and collapses it. The menu text names the opposite action,
                // so an open pane reads Preview Off.
                isPreview = oDocTool.GetViewsPreviewPaneStatus(iViewFileId, ref stData);
                if (isPreview == 1)
                {
                    pnlWF.Visible = true;
                    iDisplayWorkflowPane = 1;
                    spltMain.Panel2Collapsed = false;

                    tsmPreviewOnOff.Text = "Preview Off";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn off the preview.";
                    iWSPreview = 1;
                    ShowWorkflowPane(false);
                }
                else
                {
                    pnlWF.Visible = false;
                    spltMain.Panel2Collapsed = true;
                    iDisplayWorkflowPane = 0;


                    tsmPreviewOnOff.Text = "Preview On";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn on the preview.";
                    iWSPreview = 0;
                }

                // Restores the copied layout last, after the column set and the pane are settled.
                SetCurrentViewLayout();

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
        }

        /// <summary>
        /// To check whether the selected view is advanced view
        /// </summary>
        /// <param name="iFileID"></param>
        /// <returns></returns>
        private bool IsAdavancedView(int iFileID)
        {
            // Only the exact text 1 in ADV_VIEW_TYPE counts as advanced. Any other value, an empty
            // result, a lookup error (its text is not read) or an exception returns false.
            try
            {
                string stErrorMsg = string.Empty;
                string stQry = "";
                string chkAdv = string.Empty;

                stQry = "SELECT ADV_VIEW_TYPE FROM WS_VIEWS WHERE FILE_ID =" + iFileID.ToString();
                oTools.GetFieldValue(stQry, ref chkAdv, ref stErrorMsg);

                if (chkAdv == "1")
                {
                    return true;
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

            return false;
        }



        /// <summary>
        /// Set the Current view layout.
        /// </summary>
        private void SetCurrentViewLayout()
        {
            // Restores the grid layout from one of three files chosen by iNoraml. A value of 1
            // takes the normal layout cache, 2 the shipped DefaultView\DocumentWorkspace.xml under
            // the application path, and anything else CurrentWorkspaceView.xml. Values 1 and 2
            // reset iNoraml to 0, so each applies to one call only. A missing file leaves the
            // layout unchanged, and the auto filter row is switched on after every restore.
            // iReloadData is set to 1 on every call.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                string stFilePath = "";
                iReloadData = 1;
                if (iNoraml == 1)
                {
                    stFilePath = oTools.LocalUserAppDataPath + "\\Cache\\NormalDocWorkspaceView.xml";
                    iNoraml = 0;
                }
                else if (iNoraml == 2)
                {
                    stFilePath = oTools.ApplicationPath + "\\DefaultView\\DocumentWorkspace.xml";
                    iNoraml = 0;
                }
                else
                {
                    stFilePath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                }
                if (File.Exists(stFilePath))
                {
                    gridView1.RestoreLayoutFromXml(stFilePath);
                    this.gridView1.OptionsView.ShowAutoFilterRow = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get the Default view Details from Database.
        /// </summary>
        private void GetDefaultView()
        {
            // Applies the user's database default view for the document workspace. The local
            // iViewFileId hides the field of the same name, so the form's current view id is not
            // changed here. The fields iWSPreview, iDisplayWorkflowPane and iNoraml are set.
            string[] stQry = new string[2];
            string stData = string.Empty;
            int oRet = -1;
            DataSet dsDefaultView = new DataSet();
            DocumentTools oDocTool;
            int iViewFileId = 0;
            string stFilePath = string.Empty;
            string stGetFile = string.Empty;
            string stSetDefaultFile = string.Empty;
            try
            {
                oDocTool = new DocumentTools(ref oTools);
                // The normal bullet is cleared first and set again below only when the normal view
                // is chosen.
                tsmNormal.Image = oBlankImage;
                try
                {
                    // With no row, Rows[0] throws; the inner catch logs it and sets -1, which
                    // selects the normal view below.
                    stQry[0] = "*,SELECT FILE_ID,IS_WF_PANE FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME= N'" + EscapeSql(oTools.LoginName) + "' AND TYPE=" + ((int)Enumerators.WorkspaceType.DOCS).ToString();
                    oRet = oTools.GetData(oTools.Native, stQry, ref dsDefaultView, ref stData);
                    if (oRet != (int)Enumerators.ReturnCodes.Sucess)
                        throw (new System.Exception(stData));
                    iViewFileId = (int)dsDefaultView.Tables[0].Rows[0]["FILE_ID"];
                    // A blank or non-numeric IS_WF_PANE makes TryParse set iWSPreview to 0, which
                    // takes the Preview On branch. Values other than 0 and 1 leave the menu text
                    // as it was.
                    int.TryParse(dsDefaultView.Tables[0].Rows[0]["IS_WF_PANE"].ToString(), out iWSPreview);
                    if (iWSPreview == 1)
                    {
                        tsmPreviewOnOff.Text = "Preview Off";
                        tsmPreviewOnOff.ToolTipText = "Click here to turn off the preview.";
                    }
                    else if (iWSPreview == 0)
                    {
                        tsmPreviewOnOff.Text = "Preview On";
                        tsmPreviewOnOff.ToolTipText = "Click here to turn on the preview.";
                        iDisplayWorkflowPane = 0;
                        spltMain.Panel2Collapsed = true;
                    }
                }
                catch (System.Exception ex)
                {
                    iViewFileId = -1;
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                    }
                    catch { }
                }
                oTools.PrintDiagResult("===LoadFormDetails===", oSpan1, "");
                // -1 marks and opens the normal view. iNoraml = 1 stays set for the next
                // SetCurrentViewLayout, since NormalView does not reset it.
                if (iViewFileId == -1)
                {
                    // Normal View
                    tsmNormal.Image = oBullet;
                    lblSelectedView.Text = "Workspace View: Default View";
                    iNoraml = 1;
                    NormalView();
                }
                else
                {
                    //get the user defined view
                    stFilePath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                    if (File.Exists(stFilePath)) File.Delete(stFilePath);
                    // Copies the default view file into the current view cache. Only an explicit
                    // Failure code skips the restore; a missing file is skipped inside
                    // SetCurrentViewLayout.
                    oRet = oDocTool.Copy_File(iViewFileId, ref stFilePath, ref stData);
                    if (oRet != (int)Enumerators.ReturnCodes.Failure) SetCurrentViewLayout();
                }
                stGetFile = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "WrenchConfig.xml");
                stSetDefaultFile = string.Empty;
                // A config FILE_ID of -1 re-marks the normal view in the menu and label only; the
                // layout applied above is not changed.
                oRet = Manager.ReadData("DOC_WS_VIEW", "FILE_ID", ref stSetDefaultFile, stGetFile, ref stData);
                if (stSetDefaultFile == "-1")
                {
                    // Normal View
                    tsmNormal.Image = oBullet;
                    lblSelectedView.Text = "Workspace View: Default View";
                }

            }
            catch
            {
            }

        }

        /// <summary>
        /// Runs before the context menu shows. With no selected rows in the focused view, the whole
        /// menu and the document nav bar options are disabled; otherwise they are enabled and the
        /// document options toggled. The opening is not cancelled here, so an empty selection shows
        /// a disabled menu. If the focused view is not a ColumnView, the cast gives null, the call
        /// throws and the empty catch leaves the menu as it was.
        /// </summary>
        private void cmnuDocuments_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string stErrorMessage = string.Empty;
            try
            {
                // To fix M_0022866 Defect: "To disable Document Context Menu and Navigator Menu(Left Side Menu) when user is trying to open Document Context Menu without selection"
                int[] selectedRows = (this.grdDocuments.FocusedView as ColumnView).GetSelectedRows();
                if (selectedRows == null || selectedRows.Length == 0)
                {
                    cmnuDocuments.Enabled = false;
                    Enable_Document_NavBarOptions(false, ref stErrorMessage);
                    return;
                }
                else
                {
                    cmnuDocuments.Enabled = true;
                    Enable_Document_MenuOptions(true, ref stErrorMessage);
                    Toggle_Document_Options(true, true, ref stErrorMessage);
                }
                // To fix M_0022866 Defect: "To disable Document Context Menu and Navigator Menu(Left Side Menu) when user is trying to open Document Context Menu without selection" ------------- End
            }
            catch { }
        }

        /// <summary>
        /// get visible columns
        /// </summary>
        /// <returns></returns>
        private int GetVisibleColumnsList(ref string sDefaultCols)
        {
            // Builds the comma-separated column list sent with the asynchronous workspace query. A
            // fixed set of fields, delimited by #, is always included. Every visible or grouped
            // column with a caption is appended once. The seven transmittal fields only set
            // bTrnsDetPresent and are added as one block at the end. Returns Sucess, or Failure
            // with the error logged.
            GridColumnReadOnlyCollection oVisibleColumnList;
            int iRet = -1;

            try
            {
                sDefaultCols = string.Empty;
                bTrnsDetPresent = false;

                sDefaultCols = "#DOC_BRAND1#DOC_STATUS_STR#IS_TRANS#STAGE_NAME#DISPLAY_STAGE_NAME#APPROVAL_OF_PARALLEL_STAGES#ACCEPTED#REJECTED#"
                                    + "#OPERATION_TYPE#MOREINFO#TIME_ALLOT#IS_COND#WF_ID#"
                                    + "#SENT_TO_WS#HAS_FILES_ATTACHED#REFERRED_DOC_COUNT#XREF_COUNT#CORRESPONDANCE_TYPE#REPLY_REQUIRED#"
                                    + "#EXPECTED_REPLY_DATE#RCV_BACK_DATE#REPLAY_EXPECTED_FROM#TO_BE_REPLIED_BY#LETTER_DATE#CORR_ISSUE_DATE#RECEIPT_DATE#"
                                    + "#DESCRIPTION#STATUS_DESC#INTR_STAT_DESC#REPLAY_RECEIPT_DATE#CLIENT_CODE#PUBLISH_TYPE_NEW#"
                                    + "#ITEM_AVAILABLE_WITH#ROUTE_SUB_TYPE#ROUTING_ID#ROUTING_SUB_ID#RUN_ID#GUIDED_UNGUIDED#IS_READ#READ_UNREAD#"
                                    + "#SENT_BY#MERGE_MESSAGE#USER_NAME#SENT_DATE#SENT_DATE_STR#"
                                    + "#FROM_STAGE_ID#IS_EXTERNAL#SENT_TO_STAGE_ID#SENT_TO#ROUTING_COMMENTS#USR_ACCESS#REQUEST#"
                                    + "#PROGRESS_MODE#APPROVAL_OF_STAGE#STAGE_TYPE#STAGE_ID#PROGRESS_AND_CLOSURE#OBJECT_ID#OBJECT_TYPE#"
                                    + "#WF_TEAM_ID#WF_TEAM_NAME#OBJECT_GUID_UNGUIDED#DUE_DATE#SEQUENCE#MIN_VALUE#PLAN_DATE_WFRH#"
                                    + "#IDOC_ID#INT_REV_NO#DOC_REV_SERIES_ID#REV_NO_INDEX#REV_NO_VALUE#DOC_NO#VERSION_NO#"
                                    + "#REV_REQ#DOC_DESCRIPTION#ORIGINAL_F_NAME#FILE_ID#SHEET_NO#NO_OF_SHEETS#COUT_BY#COUT_STATUS#FILE_ICONS#"
                                    + "#COUT_ON#COUT_MCID#COUT_PATH#COUT_COMMENT#CIN_COMMENT#DOC_STATUS#FILE_TYPE#DOC_TYPE#"
                                    + "#ORDER_ID#SRV_ID#"
                                    + "#CREATED_BY#CREATED_ON#APPROVED_BY#APPROVED_ON#RELEASED_BY#RELEASED_ON#LAST_EDITED_BY#LAST_EDITED_ON#"
                                    + "#GENO_KEY#CODE#DOC_ORG_DESC#SHT_SIZE#SHT_DESC#ASSOCIATION_STATUS#ORDER_NO#ORDER_NAME#LCS_USER_REV_NO#GENEALOGY_STRING#"
                                    + "#CLIENT_DOC_NO#VENDOR_DOC_NO#INT_APPR_STATUS_CODE#EXT_AGENCY_TRN_NO#EXT_AGENCY_TRN_RCPT_DATE#"
                                    + "#EXPECTED_RCPT_DATE#APP_STAT_CODE#"
                                    + "#IS_PUBLISHED#PERCENTAGE_COMPLETED_DOC#LCS_CODE#SHEET_SIZE#"
                                    + "#RECIVE_BACK_ON#RECIVE_BACK_ON_STR#FILE_COMPOSITION#"
                                    + "#ORDER_DESCRIPTION#ORDER_SHORT_DESCRIPTION#PROJECT_ENQUIRY#";

                oVisibleColumnList = gridView1.VisibleColumns;

                // Columns with a blank caption or a negative visible index are skipped.
                foreach (GridColumn oDocumentColumn in oVisibleColumnList)
                {
                    // To fix M_0022024 Defect: "Print the Grid for selected group is missing some fields." - To exclude group columns with blank caption
                    if (oDocumentColumn.Caption.Trim() == "" || oDocumentColumn.VisibleIndex < 0)
                        continue;

                    // To fix M_1073170 Defect: "In Document Grid, Columns belongs to Transmittals?
                    if (oDocumentColumn.FieldName.Trim().Equals("C_TRANS_REF_NO") || oDocumentColumn.FieldName.Trim().Equals("C_TRANS_TYPE_CODE")
                         || oDocumentColumn.FieldName.Trim().Equals("C_RELEASED_ON") || oDocumentColumn.FieldName.Trim().Equals("T_ACKNOWLEDGE_ON")
                         || oDocumentColumn.FieldName.Trim().Equals("P_TRANS_REF_NO") || oDocumentColumn.FieldName.Trim().Equals("P_TRANS_TYPE_CODE")
                        || oDocumentColumn.FieldName.Trim().Equals("P_RELEASED_ON"))
                    {
                        bTrnsDetPresent = true;
                    }
                    else
                    {
                        // Wrapping the name in # on both sides matches only a whole entry; for
                        // example, DOC_NO matches #DOC_NO# but not the middle of #CLIENT_DOC_NO#.
                        // Appending the name plus # keeps the string ending in #.
                        if (!sDefaultCols.Contains("#" + oDocumentColumn.FieldName.Trim() + "#"))
                            sDefaultCols = sDefaultCols + oDocumentColumn.FieldName.Trim() + "#";
                    }
                }

                // Grouped columns are scanned too, so a column used only for grouping is still
                // requested. The same exclusions and duplicate check apply, except that the
                // visible index is not tested.
                oVisibleColumnList = gridView1.GroupedColumns;

                foreach (GridColumn oDocumentColumn in oVisibleColumnList)
                {
                    // To fix M_0022024 Defect: "Print the Grid for selected group is missing some fields." - To exclude group columns with blank caption
                    if (oDocumentColumn.Caption.Trim() == "")
                        continue;

                    // To fix M_1073170 Defect: "In Document Grid, Columns belongs to Transmittals?
                    if (oDocumentColumn.FieldName.Trim().Equals("C_TRANS_REF_NO") || oDocumentColumn.FieldName.Trim().Equals("C_TRANS_TYPE_CODE")
                        || oDocumentColumn.FieldName.Trim().Equals("C_RELEASED_ON") || oDocumentColumn.FieldName.Trim().Equals("T_ACKNOWLEDGE_ON")
                        || oDocumentColumn.FieldName.Trim().Equals("P_TRANS_REF_NO") || oDocumentColumn.FieldName.Trim().Equals("P_TRANS_TYPE_CODE")
                        || oDocumentColumn.FieldName.Trim().Equals("P_RELEASED_ON"))
                    {
                        bTrnsDetPresent = true;
                    }
                    else
                    {
                        if (!sDefaultCols.Contains("#" + oDocumentColumn.FieldName.Trim() + "#"))
                            sDefaultCols = sDefaultCols + oDocumentColumn.FieldName.Trim() + "#";
                    }
                }

                // The string starts and ends with #, so after # becomes a comma the first and last
                // characters are commas, and Substring drops them: #A#B# becomes ,A,B, and then
                // A,B.
                sDefaultCols = sDefaultCols.Replace("#", ",");
                sDefaultCols = sDefaultCols.Substring(1, sDefaultCols.Length - 2);

                if (bTrnsDetPresent)
                {
                    // The transmittal fields are added once as a group, however many of them are
                    // visible.
                    sDefaultCols = sDefaultCols + " ,C_TRANS_REF_NO, C_TRANS_TYPE_CODE,"
                                            + "C_RELEASED_ON, T_ACKNOWLEDGE_ON,"
                                            + "P_TRANS_REF_NO,P_TRANS_TYPE_CODE,P_RELEASED_ON ";
                }

                iRet = (int)Enumerators.ReturnCodes.Sucess;
            }
            catch (Exception ex)
            {
                iRet = (int)Enumerators.ReturnCodes.Failure;

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ReadVisibleColumns", this.Name, "Document");
                }
                catch { }
            }
            return iRet;
        }

        #endregion

        #region Views
        /// <summary>
        /// The default view: plain columns, the workspace reloaded, and the normal layout kept in the
        /// cache (written the first time, restored after that).
        /// </summary>
        private void NormalView()
        {
            // iAdvancedView is cleared and the advanced columns hidden before
            // DisplayWorkspaceDetails runs. The first call, when no cache file exists, creates the
            // Cache folder and saves the current grid layout as the normal layout. Later calls
            // restore that saved file, so the normal view is whatever layout the grid had on that
            // first call.
            string sFilePath = string.Empty;
            try
            {
                iAdvancedView = 0;
                HideAdvancedViewColumns();
                RemoveCustomCharFields();
                DisplayWorkspaceDetails(null, false);
                sFilePath = oTools.LocalUserAppDataPath + "\\Cache\\NormalDocWorkspaceView.xml";
                if (!File.Exists(sFilePath))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(sFilePath));
                    gridView1.SaveLayoutToXml(sFilePath);
                }
                else
                    gridView1.RestoreLayoutFromXml(sFilePath);
                gridView1.OptionsView.ShowAutoFilterRow = true;
            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        private void AdvancedView()
        {
            try
            {
                // iNoraml is cleared so the next SetCurrentViewLayout reads the current view
                // cache, and iAdvancedView is set before DisplayWorkspaceDetails is called.
                iNoraml = 0;
                iAdvancedView = 1;
                DisplayWorkspaceDetails(null, false);
            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        private void tsmAdvancedView_Click(object sender, EventArgs e)
        {
            // Switches to the built-in advanced view: the normal layout is restored as the base,
            // every bullet is cleared, the advanced item is marked, and then AdvancedView runs. It
            // returns early when the advanced view is already active and marked, after
            // gcClientReferenceNumber has already been made visible. getView also calls this
            // handler directly when the config FILE_ID is -2.
            try
            {
                gcClientReferenceNumber.Visible = true;
                if (iAdvancedView == 1 && tsmAdvancedView.Image == oBullet)
                    return;
                string sFilePath = oTools.LocalUserAppDataPath + "\\Cache\\NormalDocWorkspaceView.xml";
                if (File.Exists(sFilePath))
                    gridView1.RestoreLayoutFromXml(sFilePath);
                for (int i = 0; i < tsmView.DropDownItems.Count; i++)
                {
                    if (tsmView.DropDownItems[i].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                        ((ToolStripMenuItem)tsmView.DropDownItems[i]).Image = oBlankImage;
                }
                tsmAdvancedView.Image = oBullet;
                lblSelectedView.Text = "Workspace View: Advanced View";
                AdvancedView();
                // Auto width is turned off, so the grid keeps column widths and scrolls
                // horizontally instead of squeezing the extra columns.
                gridView1.OptionsView.ColumnAutoWidth = false;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Switches to the normal view. It marks the view and sets iNoraml = 1, so
        /// SetCurrentViewLayout restores the normal layout cache. If the advanced view was active,
        /// it leaves it first. Unlike Get_View, it writes nothing to WrenchConfig.xml. The cursor
        /// is reset after the try, so it returns to default even when a step throws.
        /// </summary>
        private void tsmNormal_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                for (int i = 0; i < tsmView.DropDownItems.Count; i++)
                {
                    if (tsmView.DropDownItems[i].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                        ((ToolStripMenuItem)tsmView.DropDownItems[i]).Image = oBlankImage;
                }
                tsmNormal.Image = oBullet;
                lblSelectedView.Text = "Workspace View: Default View";
                iNoraml = 1;
                if (iAdvancedView == 1)
                {
                    iAdvancedView = 0;
                    HideAdvancedViewColumns();
                    RemoveCustomCharFields();
                    DisplayWorkspaceDetails(null, false);
                }
                SetCurrentViewLayout();
            }
            catch { }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Saves the current layout as a named view through the view dialog, then rebuilds the view menu.
        /// </summary>
        private void tsmCustomViews_Click(object sender, EventArgs e)
        {
            string sFilePath = string.Empty;
            try
            {
                // The current grid layout is written to CurrentWorkspaceView.xml, and that path
                // goes to frmSaveView with the document workspace type and the advanced flag.
                // After the modal dialog closes, a positive IViewFileID becomes iViewFileId and
                // getView rebuilds the menu. getView reads WrenchConfig.xml first, so a positive
                // FILE_ID there replaces the id from the dialog.
                iType = (int)Enumerators.WorkspaceType.DOCS;
                sFilePath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                gridView1.SaveLayoutToXml(sFilePath);
                iLoadedFor = 1;
                oSaveView = new frmSaveView(ref oTools, viActiveView, iLoadedFor, iType, sFilePath, iAdvancedView);
                if (iWSPreview == 1)
                    oSaveView.PreviewEnabled = 1;
                oSaveView.ShowDialog();
                if (oSaveView.IViewFileID > 0)
                    iViewFileId = oSaveView.IViewFileID;
                getView();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the DevExpress column chooser; advanced columns appear in it only while their
        /// ShowInCustomizationForm is true.
        /// </summary>
        private void tsmChooseColumns_Click(object sender, EventArgs e)
        {
            try
            {
                gridView1.ColumnsCustomization();
            }
            catch { }
        }

        /// <summary>
        /// Refreshes the document options before the Options menu opens; any error text is ignored.
        /// </summary>
        private void tsmOptions_DropDownOpening(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            Toggle_Document_Options(true, false, ref sErr);
        }

        /// <summary>
        /// Keeps the grid layout across a reload (LoadTemporaryLayout puts it back).
        /// </summary>
        public void SaveTemporaryLayout()
        {
            try
            {
                // Writes to TemporaryDocWorkspaceView.xml, deleting the old copy and creating the
                // Cache folder if needed.
                string sFilePath = oTools.LocalUserAppDataPath + "\\Cache\\TemporaryDocWorkspaceView.xml";
                if (File.Exists(sFilePath)) File.Delete(sFilePath);
                Directory.CreateDirectory(Path.GetDirectoryName(sFilePath));
                gridView1.SaveLayoutToXml(sFilePath);
            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        public void LoadTemporaryLayout()
        {
            try
            {
                // A missing file changes nothing. The file is not deleted after a restore, so
                // calling this again without a new save restores the same layout.
                string sFilePath = oTools.LocalUserAppDataPath + "\\Cache\\TemporaryDocWorkspaceView.xml";
                if (File.Exists(sFilePath))
                    gridView1.RestoreLayoutFromXml(sFilePath);
            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// The extended column set, shown after the visible columns and offered in the customization form.
        /// </summary>
        private void DisplayAdvancedViewColumns()
        {
            try
            {
                // Each advanced column is made visible, listed in the column chooser and placed
                // after the columns already shown, in the order AdvancedViewColumns returns.
                // iVisibleIndex starts at the visible count and is incremented before use: with 10
                // visible columns the first advanced column gets 11 and the next 12.
                int iVisibleIndex = gridView1.VisibleColumns.Count;
                foreach (GridColumn oColumn in AdvancedViewColumns())
                {
                    iVisibleIndex++;
                    oColumn.Visible = true;
                    oColumn.VisibleIndex = iVisibleIndex;
                    oColumn.OptionsColumn.ShowInCustomizationForm = true;
                }
            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Hides every advanced column and removes it from the column chooser, so a non-advanced
        /// view cannot show it through Choose Columns. gcClientReferenceNumber is not in the list,
        /// so it stays as tsmAdvancedView_Click left it.
        /// </summary>
        private void HideAdvancedViewColumns()
        {
            try
            {
                foreach (GridColumn oColumn in AdvancedViewColumns())
                {
                    oColumn.Visible = false;
                    oColumn.OptionsColumn.ShowInCustomizationForm = false;
                }
            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns a new array of the 36 advanced columns on each call; the array order is the
        /// order in which DisplayAdvancedViewColumns appends them.
        /// </summary>
        private GridColumn[] AdvancedViewColumns()
        {
            return new GridColumn[] { gcLifeCycleStatus, gcVersionNumber, gcSheetNumber, gcSheetSize, gcPercentageCompleted, gcFileType,
                gcClientDocumentNumber, gcVendorDocumentNumber, gcInternalApprovalStatusCode, gcInternalstatusDescription,
                gcExternalAgencyTransmittalNumber, gcExternalAgencyTransmittalReceiptDate, gcApprovalStatusCodeInt, gcApprovalStatusCodeClient,
                gcApprovalStatusDescription, gcExpectedReceiptDate, gcDocumentStatus, gcCheckOutBy, gcCheckOutOn, gcCheckOutPC, gcCheckOutPath,
                gcLastEditedCheckedInBy, gcLastEditedCheckedInOn, gcPublish, gcCreatedBy, gcCreatedOn, gcReleasedOn, gcReleasedBy,
                gcCorrespondenceType, gcReplyRequired, gcExpectedReplyReceivedBackDate, gcReplyExpectedFrom, gcToBeRepliedBy,
                gcActualReplyDate, gcLetterDate, gcIssueReceiptDate };
        }
        #endregion
    }






}
