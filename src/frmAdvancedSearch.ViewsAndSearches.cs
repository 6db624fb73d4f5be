/*
 * Lets the user choose how search results are shown in gridViewSR and reuse saved search criteria.
 * A view chosen from the tsView menu goes through ToolStripMenuItem_Click, which marks the view's
 * criteria in oDsLocal, calls AdvancedView or ResourceView through ExecuteFunction, and then
 * applies the view's stored grid layout. Those two methods reset the grid with
 * RemoveCustumCharColumns, HideColumns and the default layout, then call DisplayDetails, which has
 * ReadCustumChar rebuild the extra columns in grdlstcl and the SQL fragments msSQLViewJoins and
 * msSQLViewFieldNames before rerunning any active search. Saved searches are listed by
 * FillSavedSearches; choosing one runs ShowSearch, which copies its criteria into oDsLocal and
 * searches. The criteria methods expect the oDsLocal table that ConfigureView builds.
 */
namespace Document
{
    #region using ....

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    using DevExpress.Utils;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraNavBar;
    using DevExpress.XtraTab;

    using Nucleus_GateWay;

    using Search;

    using System.Data.Common;

    using Shared;
    using WMsg;
#endregion

    public partial class frmAdvancedSearch : Form, IDocumentSearch
    {
        #region START: Form Events ...

        /// <summary>
        /// Set_Cust_Views
        /// </summary>
        private void Set_Cust_Views()
        {
            int iReturn = -1;
            string sMessage = "";
            string[] sSQLs = new string[2];
            DataSet oDs = new DataSet();
            ToolStripItem oTs = null;
            Image oNewImage;
            int iImagePick = 0;
            try
            {
                // Removes every drop-down item whose Name does not start with "ts". Items and
                // separators added below get no Name, so each rebuild drops them and keeps the
                // fixed "ts" items. iLoop-- keeps the index on the item that moved into the freed
                // slot: with [tsA, x, y, tsB], x is removed at index 1, and y, which then sits at
                // index 1, is checked next.
                for (int iLoop = 0; iLoop < tsView.DropDownItems.Count; iLoop++)
                {
                    oTs = tsView.DropDownItems[iLoop];
                    if (!oTs.Name.StartsWith("ts"))
                    {
                        tsView.DropDownItems.Remove(oTs);
                        iLoop--;
                    }
                }
                // Two queries. The code reads the first result table as the public views and the
                // second as the views owned by the current login.
                sSQLs[0] = "*,SELECT VIEW_NAME, FILE_ID,IS_ADVANCED_VIEW FROM DOC_SEARCH_VIEWS WHERE  IS_PUBLIC=" + (int)ViewType.Public + "";
                sSQLs[1] = "*,SELECT VIEW_NAME, FILE_ID,IS_ADVANCED_VIEW FROM DOC_SEARCH_VIEWS WHERE  IS_PUBLIC=" + (int)ViewType.User + " AND LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                iReturn = oTools.GetData(oTools.Native, sSQLs, ref oDs, ref sMessage);
                if (iReturn != (int)enumReturnValues.RET_SUCCESS)
                    throw new Exception(sMessage);

                // Without both result tables the menu keeps only its fixed "ts" items.
                if (oDs == null || oDs.Tables.Count < 2)
                    return;

                // Each group of views gets a separator in front of it, and only when it has rows.
                // An empty group adds nothing.
                if (oDs.Tables[0].Rows.Count > 0)
                {
                    tsView.DropDownItems.Add(new ToolStripSeparator());
                    foreach (DataRow oDr in oDs.Tables[0].Rows)
                    {
                        oTs = new ToolStripMenuItem();
                        // Tag carries FILE_ID and AccessibleDescription carries IS_ADVANCED_VIEW.
                        // ToolStripMenuItem_Click reads both back as the view's file id and view
                        // type.
                        oTs.Tag = oDr["FILE_ID"].ToString();
                        oTs.Text = oDr["VIEW_NAME"].ToString();
                        oTs.AccessibleDescription = oDr["IS_ADVANCED_VIEW"].ToString();
                        if (oTs.Tag != null)
                            oTs.Click += new EventHandler(ToolStripMenuItem_Click);

                        oTs.Visible = true;
                        tsView.DropDownItems.Add(oTs);
                    }
                }
                if (oDs.Tables[1].Rows.Count > 0)
                {
                    tsView.DropDownItems.Add(new ToolStripSeparator());
                    foreach (DataRow oDr in oDs.Tables[1].Rows)
                    {
                        oTs = new ToolStripMenuItem();
                        oTs.Tag = oDr["FILE_ID"].ToString();
                        oTs.Text = oDr["VIEW_NAME"].ToString();
                        oTs.AccessibleDescription = oDr["IS_ADVANCED_VIEW"].ToString();
                        if (oTs.Tag != null)
                            oTs.Click += new EventHandler(ToolStripMenuItem_Click);

                        oTs.Visible = true;
                        tsView.DropDownItems.Add(oTs);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// HideColumns
        /// </summary>
        private void HideColumns()
        {
            try
            {
                // Hides every column of gridViewSR. The view methods call this right before
                // RestoreLayoutFromXml. Errors are only logged, so the caller goes on.
                foreach (GridColumn oGridColumn in this.gridViewSR.Columns)
                {
                    if (oGridColumn != null)
                    {
                        oGridColumn.Visible = false;
                    }
                }
            }
            catch (Exception oEx)
            {
                try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "HideColumns", this.Name, " Document"); } catch { }
            }
        }

        /// <summary>
        /// ResourceView
        /// </summary>
        private int ResourceView(ref string rsErr)
        {
            // Returns -1 unless DisplayDetails succeeds, and then returns that status. On an
            // exception the message is appended to rsErr.
            int iReturn = -1;
            int iStatus = -1;
            try
            {
                // The custom-views button is hidden only in this resource view. AdvancedView and
                // DefaultView show it again.
                tsCustomViews.Visible = false;
                this.xTabSearchResults.SelectedTabPageIndex = 0;
                MiCorrentView = SearchView.AdvancedResource;
                // The reset runs only when the default layout file exists. It removes the columns
                // the last view added, while grdlstcl still lists them, then hides all columns,
                // then restores the default layout.
                if (System.IO.File.Exists(sDefaultSearchGridViewXMLPath))
                {
                    iStatus = RemoveCustumCharColumns(ref rsErr);
                    if (iStatus != (int)enumReturnValues.RET_SUCCESS)
                        return iReturn;
                    HideColumns();
                    this.gridViewSR.RestoreLayoutFromXml(sDefaultSearchGridViewXMLPath);
                    this.gridViewSR.OptionsView.ShowGroupPanel = false;
                }
                gcIcons.SortMode = ColumnSortMode.Custom;
                // DisplayDetails adds the resource columns for MiCorrentView, which is set above,
                // so the view must be set before this call.
                iStatus = DisplayDetails(ref rsErr);
                if (iStatus != (int)enumReturnValues.RET_SUCCESS)
                    return iReturn;

                iReturn = iStatus;
            }
            catch (Exception oEx)
            {
                iReturn = -1;
                rsErr = rsErr + oEx.Message;
                try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "ResourceView", this.Name, " Document"); } catch { }
            }
            return iReturn;
        }

        /// <summary>
        /// RemoveCustumCharColumns
        /// </summary>
        private int RemoveCustumCharColumns(ref string rsErr)
        {
            // Removes from gridViewSR each column whose Name matches a column in grdlstcl. Names
            // not in the grid are skipped. grdlstcl itself is kept, and ReadCustumChar clears and
            // refills it later. Returns RET_SUCCESS, or -1 with the message appended to rsErr if
            // an exception occurs.
            int iRetVal = (int)enumReturnValues.RET_SUCCESS;
            try
            {
                if (grdlstcl.Count > 0)
                {
                    // Works from an array copy of grdlstcl rather than the list itself.
                    GridColumn[] oCols = grdlstcl.ToArray();
                    GridColumn oCol = null;
                    foreach (GridColumn oColumnCust in oCols)
                    {
                        oCol = this.gridViewSR.Columns.ColumnByName(oColumnCust.Name);
                        if (oCol != null)
                        {
                            this.gridViewSR.Columns.Remove(oCol);
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                iRetVal = -1;
                rsErr = rsErr + oEx.Message;
                try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "RemoveCustumCharColumns", this.Name, " Document"); } catch { }
            }
            return iRetVal;
        }

        /// <summary>
        /// AdvancedView
        /// </summary>
        private int AdvancedView(ref string rsErr)
        {
            // Same steps as ResourceView, but it shows the custom-views button and sets the
            // Advanced view. On an exception it replaces rsErr rather than appending to it.
            int iReturn = -1;
            int iStatus = -1;
            try
            {
                this.xTabSearchResults.SelectedTabPageIndex = 0;
                tsCustomViews.Visible = true;

                MiCorrentView = SearchView.Advanced;
                if (System.IO.File.Exists(sDefaultSearchGridViewXMLPath))
                {
                    iStatus = RemoveCustumCharColumns(ref rsErr);
                    if (iStatus != (int)enumReturnValues.RET_SUCCESS)
                        return iReturn;
                    HideColumns();
                    this.gridViewSR.RestoreLayoutFromXml(sDefaultSearchGridViewXMLPath);
                    this.gridViewSR.OptionsView.ShowGroupPanel = false;
                }
                gcIcons.SortMode = ColumnSortMode.Custom;
                iStatus = DisplayDetails(ref rsErr);
                if (iStatus != (int)enumReturnValues.RET_SUCCESS)
                    return iReturn;

                iReturn = iStatus;
            }
            catch (Exception oEx)
            {
                iReturn = -1;
                rsErr = oEx.Message;
                try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "AdvancedView", this.Name, " Document"); } catch { }
            }
            return iReturn;
        }

        /// <summary>
        /// DefaultView
        /// </summary>
        private int DefaultView(ref string rsErr)
        {
            // Resets the grid to the default layout for the Normal view. It does not call
            // DisplayDetails, so no custom property columns are added and no active search is
            // rerun.
            int iReturn = (int)enumReturnValues.RET_SUCCESS;
            int iStatus = -1;
            try
            {
                tsCustomViews.Visible = true;
                MiCorrentView = SearchView.Normal;
                this.xTabSearchResults.SelectedTabPageIndex = 0;
                if (System.IO.File.Exists(sDefaultSearchGridViewXMLPath))
                {
                    iStatus = RemoveCustumCharColumns(ref rsErr);
                    HideColumns();
                    this.gridViewSR.RestoreLayoutFromXml(sDefaultSearchGridViewXMLPath);
                    this.gridViewSR.OptionsView.ShowGroupPanel = false;
                }
                gcIcons.SortMode = ColumnSortMode.Custom;
                iReturn = iStatus;

                //To Check with show custom view
                if (chkShowCustomView.Checked)
                {
                    chkShowCustomView.Checked = false;
                    chkShowCustomView.Checked = true;
                }
            }
            catch (Exception oEx)
            {
                iReturn = -1;
                rsErr = rsErr + oEx.Message;

                try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "DefaultView", this.Name, " Document"); } catch { }
            }
            return iReturn;
        }

        /// <summary>
        /// DisplayDetails
        /// </summary>
        private int DisplayDetails(ref string rsErr)
        {
            int iReturn = (int)enumReturnValues.RET_SUCCESS;
            int iStatus = -1;
            try
            {
                // Only the Advanced and Resource views get extra columns. ReadCustumChar rebuilds
                // grdlstcl and the SQL fragments, and the new columns are then added to
                // gridViewSR.
                if (MiCorrentView == SearchView.Advanced || MiCorrentView == SearchView.AdvancedResource)
                {
                    iStatus = ReadCustumChar(ref rsErr);
                    this.grdSR.Dock = DockStyle.Fill;
                    GridColumn[] oCols = grdlstcl.ToArray();
                    this.gridViewSR.Columns.AddRange(oCols);
                    gridViewSR.RefreshData();
                }
                // PROCESSING THE SEARCH RESULTS ...
                if (iSearchActive == (int)enumReturnValues.RET_TRUE)
                {
                    oDsSearchCopy = null;
                    iMoreresults = 0;
                    bIsMoreSearch = false;
                    ManageSearch();
                }

                iReturn = iStatus;
            }
            catch (Exception oEx)
            {
                iReturn = -1;
                rsErr = oEx.Message;
                try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "DisplayDetails", this.Name, "Document"); } catch { }
            }
            return iReturn;
        }

        /// <summary>
        /// ConfigureView()
        /// </summary>
        private void ConfigureView(int iFileId)
        {
            int iReturn = -1;
            string[] sSql = new string[1];
            DataSet oDs = new DataSet();
            string sErrMsg = string.Empty;

            try
            {
                // Reads the search properties stored for this form, this login, the Document
                // search type and view id iFileId, ordered by SORT_ORDER. The login goes through
                // CompileSQL before it is placed in the quoted literal.
                sSql[0] = string.Format("*,SELECT NAME,FIELD FROM SEARCH_PROPERTIES WHERE FORM_NAME = N'{0}' AND LOGIN_NAME = N'{1}' AND SEARCH_TYPE = {2} AND VIEW_ID = {3} ORDER BY SORT_ORDER", "frmAdvancedSearch", oTools.CompileSQL(oTools.LoginName), Convert.ToString((int)Attributes.Document), iFileId);
                iReturn = oTools.GetData(oTools.Native, sSql, ref oDs, ref sErrMsg);
                // When the query returns no rows, oDsLocal and the criteria grid are left as they
                // were.
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    // Works on a copy, so the fetched DataSet is not changed. The added columns
                    // hold the value entered, a running order, the mandatory flag, the check flag
                    // and the operator, with defaults for rows added later.
                    oDsLocal = oDs.Copy();
                    oDsLocal.Tables[0].Columns.Add("VALUE");
                    oDsLocal.Tables[0].Columns.Add("ORDER", typeof(Int32));
                    oDsLocal.Tables[0].Columns.Add("ISMANDATORY", typeof(bool));
                    oDsLocal.Tables[0].Columns.Add("ICHK", typeof(Int32));
                    oDsLocal.Tables[0].Columns.Add("OPERATOR", typeof(string));
                    oDsLocal.Tables[0].Columns["ICHK"].DefaultValue = 0;
                    oDsLocal.Tables[0].Columns["ISMANDATORY"].DefaultValue = false;
                    oDsLocal.Tables[0].Columns["ORDER"].DefaultValue = 0;
                    oDsLocal.Tables[0].Columns["OPERATOR"].DefaultValue = "Is";//Default operator is 'Is'

                    // FIELD becomes the primary key. If a field name repeats in the result,
                    // setting the key throws, and the catch shows the message.
                    oDsLocal.Tables[0].PrimaryKey = new DataColumn[] { oDsLocal.Tables[0].Columns["FIELD"] };
                    oDsLocal.AcceptChanges();
                    Int32 iIndex = 0;
                    // Numbers the rows in query order and marks every row checked. Only DOC_NO and
                    // DOC_DESCRIPTION are mandatory. Example: rows DOC_NO, TITLE get ORDER 1 and
                    // 2, and only DOC_NO is mandatory.
                    foreach (DataRow oDr in oDsLocal.Tables[0].Rows)
                    {
                        oDr["VALUE"] = string.Empty;
                        oDr["ORDER"] = ++iIndex;
                        oDr["ISMANDATORY"] = false;

                        switch (oDr["FIELD"].ToString())
                        {
                            case "DOC_NO":
                                oDr["ISMANDATORY"] = true;
                                break;
                            case "DOC_DESCRIPTION":
                                oDr["ISMANDATORY"] = true;
                                break;
                        }
                        oDr["ICHK"] = 1;
                    }
                    // Accepts the edits so the initial values do not count as pending changes.
                    oDsLocal.AcceptChanges();

                    GCDocProperty.MainView = this.gvDocProperty;
                    GCDocProperty.DataSource = oDsLocal.Tables[0].DefaultView;

                }
            }
            catch (global::System.Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " Document"); } catch { }
            }
            // Runs after both success and error, clearing the status text and restoring the
            // cursor.
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }
        #endregion

        #region START: Control Event procedures ...


        /// <summary>
        /// Clicking on SearchView
        /// </summary>
        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sMessage = "";

            oTools.Msg("Initilising...");
            Cursor.Current = Cursors.WaitCursor;
            
            int iFileId = 0;
            int iStatus = -1;
            string sErrorMsg = string.Empty;
            ToolStripItem oTs = null; 

            try
            {
                // Reads back the file id and view type stored by Set_Cust_Views. A non-numeric Tag
                // throws FormatException, which the catch shows.
                iFileId = Convert.ToInt32(((ToolStripMenuItem)sender).Tag.ToString());
                iViewType = Convert.ToInt32(((ToolStripMenuItem)sender).AccessibleDescription.ToString());
                if (iFileId <= 0)
                    return;

                // Removes the old view's columns before FillDocumentProperties marks the view's
                // criteria.
                RemoveCustumCharColumns(ref sErrorMsg);
                FillDocumentProperties(iFileId);//To show the properties whether it is advanced view and resource view

                sErrorMsg = string.Empty;
                // View type 1 restores the default layout, removes hidden "gcChar_" columns and
                // runs AdvancedView. Type 2 runs ResourceView. Any other type runs neither and
                // only applies the stored layout below.
                if (iViewType == 1)
                {
                    if (File.Exists(this.sDefaultSearchGridViewXMLPath))
                    {
                        gridViewSR.RestoreLayoutFromXml(this.sDefaultSearchGridViewXMLPath);
                        this.gridViewSR.OptionsView.ShowGroupPanel = false; 
                    }
                   
                    Clear_Cust_Views();//Clear the rest of the visible false columns
                    iStatus = ExecuteFunction("AdvancedView", ref sErrorMsg);
                   
                }
                else if (iViewType == 2)
                {
                    iStatus = ExecuteFunction("ResourceView", ref sErrorMsg);
                }
                // Saves the current layout to CurrentSearchGridView.XML in the startup folder and
                // clears the file's attributes. Copy_File then receives the view's file id and
                // this path by ref. On success the layout at the returned path is restored.
                string sTempPath = Application.StartupPath + "\\CurrentSearchGridView.XML";
                gridViewSR.SaveLayoutToXml(sTempPath);
                gcIcons.SortMode = ColumnSortMode.Custom;

                if (File.Exists(sTempPath))
                {
                    File.SetAttributes(sTempPath, FileAttributes.Normal);
                }
                Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref oTools);
                iStatus = oDocumentTools.Copy_File(iFileId, ref sTempPath, ref sErrorMsg);
                if (iStatus == (int)enumReturnValues.RET_SUCCESS)
                {
                    //restore the newly copied XML file
                    if (File.Exists(sTempPath))
                    {
                        this.gridViewSR.RestoreLayoutFromXml(sTempPath);
                        
                    }
                    // After a view is applied, IViewFileID records it, and ShowOpenSaveSearch
                    // passes it on when saving. All toolbar view items are blanked, and only the
                    // clicked item gets the bullet.
                    gcIcons.SortMode = ColumnSortMode.Custom;
                    IViewFileID = iFileId;
                    tsCustomViews.Image = this.oBlankImage;
                    tsChooseColumns.Image = this.oBlankImage;
                    tsAdvancedView.Image = this.oBlankImage;
                    tsDefaultView.Image = this.oBlankImage;
                    tsResourceView.Image = this.oBlankImage;

                  

                    for (int iLoop = 0; iLoop < tsView.DropDownItems.Count; iLoop++)
                    {
                        oTs = tsView.DropDownItems[iLoop];
                        
                        //Miss catches when it separator and do nothing
                        try { ((ToolStripMenuItem)oTs).Image = this.oBlankImage; }
                        catch { }
                    }//End for "iLoop"

                    ((ToolStripMenuItem)sender).Image = this.oBullet;

                    //Change the appearince of check box
                    if (gridViewSR.OptionsView.ShowGroupPanel)
                        chkShowCustomView.Checked = true;
                    else
                        chkShowCustomView.Checked = false;
                    
                }
            }
            catch (global::System.Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " Document"); } catch { }
            }
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Tag holds the saved search name set by FillSavedSearches. Setting iRecentSearch to
        /// RET_TRUE makes ShowSearch use that name instead of the combo text.
        /// </summary>
        private void tsmRecentSearch_Click(Object sender, System.EventArgs e)
        {
            ToolStripMenuItem oMenu = new ToolStripMenuItem();
            oMenu = (ToolStripMenuItem)sender;
            this.sRecentSearchName = oMenu.Tag.ToString();
            this.iRecentSearch = (int)enumReturnValues.RET_TRUE;

            // Both filters are disabled before ShowSearch applies the saved criteria.
            DisableFilterForAttSearch();
            DisableFilterForDocSearch();
            ShowSearch();
        }

        /// <summary>
        /// ReadCustumChar
        /// </summary>
        private int ReadCustumChar(ref string rsErr)
        {
            int iRetVal = -1;
            int iStatus = (int)enumReturnValues.RET_SUCCESS;
            string[] sSql = new string[1];
            DataSet oDs = new DataSet();
            string sErrMsg = string.Empty;
            string[,] sJoins = new string[1, 2];
            // Counts the visible columns once, at entry. Every column added below gets
            // VisibleIndex count+1, so the new columns follow the columns already shown.
            int iSelectedFieldsCount = gridViewSR.VisibleColumns.Count;
            int iIndex = 0;

            // Both SQL fragments are reset on each call, so they are rebuilt from scratch for the
            // current view.
            msSQLViewJoins = string.Empty;
            msSQLViewFieldNames = string.Empty;
            cCustomProperties oCustomProperties = new cCustomProperties(ref oTools);
            DataSet ods_temp = new DataSet();
            string err = string.Empty;
            try
            {
                
                // Each pair is a field name and a caption. In the resource view, STAGE_NAME and
                // SENT_TO become grid columns, while the routing ids are only selected in SQL.
                if (MiCorrentView == SearchView.AdvancedResource)
                {
                    sJoins = new string[,] {
                                               {"STAGE_NAME", "Workflow Stages"},
                                               {"SENT_TO", "Stage Resources"},
                                               {"ROUTING_ID", "Routing ID"},
                                               {"ROUTING_SUB_ID", "Routing Sub ID"}}
                                          ;

                }

                #region Custom CHAR ...

              // Loads the custom property structure. A failure throws with the returned error,
              // which the catch turns into RET_FAILURE.
              if ((int)oCustomProperties.GetCustomPropertyStructure(0,  -1, ref ods_temp, ref err) != (int)enumReturnValues.RET_SUCCESS)
                  throw new global::System.Exception(err);

                iStatus = (int)enumReturnValues.RET_SUCCESS;
                DataTable dt = new DataTable();
                // Copies the first table sorted by FIELD_NAME into oDs through
                // DefaultView.ToTable, so the columns are built in field-name order.
                dt = ods_temp.Tables[0].Copy();
                dt.DefaultView.Sort = "FIELD_NAME";
                oDs.Tables.Add(dt.DefaultView.ToTable());
                oDs.AcceptChanges();
                if (iStatus != (int)enumReturnValues.RET_SUCCESS)
                    throw new Exception(WMsg.MsgManager.GetMessage("M_17321"));//Error while reading custom char's

                #region Set Columns property later on ...

                // When no custom properties exist, grdlstcl, sCustumFields and the custom join are
                // left unchanged.
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    // Clearing grdlstcl drops the old column list. Callers run
                    // RemoveCustumCharColumns first, so the old columns leave the grid while the
                    // list still names them.
                    grdlstcl.Clear();
                    //Get UI Custom Char's
                    sCustumFields = new string[oDs.Tables[0].Rows.Count];

                    string sFieldNames = string.Empty;
                    foreach (DataRow oDr in oDs.Tables[0].Rows)
                    {
                        //Create the custom char columns dynamically
                        if (!(sFieldNames.Contains(oDr["FIELD_NAME"].ToString())))
                        {
                        // A FIELD_NAME already in sFieldNames, the comma-joined list of names seen
                        // so far, is skipped. When names repeat, the last slots of sCustumFields
                        // stay null.
                        sCustumFields[iIndex] = oDr["FIELD_NAME"].ToString();

                        GrdChare = new GridColumn();
                        //For Displaying Name
                        GrdChare.Caption = oDr["CHAR_NAME"].ToString();
                        //For Binding

                        GrdChare.FieldName = oDr["FIELD_NAME"].ToString();

                        //for event handling
                        GrdChare.Name = "gcChar_1" + oDr["FIELD_NAME"].ToString().Trim();
                        // Columns with DATA_TYPE "3" show values in the local date-time format.
                        // All added columns are read-only and 100 pixels wide.
                        if (oDr["DATA_TYPE"].ToString() == "3")
                        {
                            //"Date"
                            GrdChare.DisplayFormat.FormatType = FormatType.DateTime;
                            GrdChare.DisplayFormat.FormatString = oTools.sLocalDateTimeFormat;
                        }
                        GrdChare.OptionsColumn.AllowEdit = false;
                        GrdChare.Width = 100;
                        GrdChare.VisibleIndex = iSelectedFieldsCount + 1;

                        grdlstcl.Add(GrdChare);
                        iIndex++; 
                        }
                        if (sFieldNames.ToString() == "")
                            sFieldNames = oDr["FIELD_NAME"].ToString();
                        else
                            sFieldNames = sFieldNames + "," + oDr["FIELD_NAME"].ToString();
                    }

                    // The loop runs once and adds one LEFT JOIN to CUSTOM_DOC_CHAR_DETAILS,
                    // matched on document id, object type 0 and revision number. It is added only
                    // when custom properties exist.
                    int iSelectedJoinsCount = 1 /*For Pagination - Common Join - Do not remove this */;

                    for (int iJoinCounter = 1; iJoinCounter <= iSelectedJoinsCount; iJoinCounter++)
                    {
                        if (msSQLViewJoins == string.Empty)
                            msSQLViewJoins = " LEFT JOIN CUSTOM_DOC_CHAR_DETAILS ON CUSTOM_DOC_CHAR_DETAILS.OBJECT_ID=DOC_INFO.IDOC_ID   AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_TYPE=0 AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_REV_NO=DOC_INFO.INT_REV_NO";
                        else
                            msSQLViewJoins += "  LEFT JOIN CUSTOM_DOC_CHAR_DETAILS  ON CUSTOM_DOC_CHAR_DETAILS.OBJECT_ID=DOC_INFO.IDOC_ID   AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_TYPE=0 AND CUSTOM_DOC_CHAR_DETAILS.OBJECT_REV_NO=DOC_INFO.INT_REV_NO";
                    }
                }

                #endregion

                #endregion

                #region Stage Name, Resource Name ...

                // Adds grid columns for STAGE_NAME and SENT_TO, named with the same "gcChar_1"
                // prefix, so RemoveCustumCharColumns and Clear_Cust_Views treat them like custom
                // property columns.
                if (MiCorrentView == SearchView.AdvancedResource)
                {
                    for (int iLoop = 0; iLoop < sJoins.GetLength(0); iLoop++)
                    {
                        if (sJoins[iLoop, 0] == "ROUTING_ID" || sJoins[iLoop, 0] == "ROUTING_SUB_ID")
                        {
                            //do nothing
                        }
                        else
                        {
                            GrdChare = new GridColumn();
                            GrdChare.Caption = sJoins[iLoop, 1];
                            GrdChare.FieldName = sJoins[iLoop, 0];
                            //for event handling
                            GrdChare.Name = "gcChar_1" + sJoins[iLoop, 0].ToString().Trim();
                            GrdChare.OptionsColumn.AllowEdit = false;
                            GrdChare.Width = 100;
                            GrdChare.VisibleIndex = iSelectedFieldsCount + 1;
                            grdlstcl.Add(GrdChare);
                        }
                    }

                }
                #endregion

                grdSR.Refresh();
                #region AdvancedroutinghReport ...

                // Adds the routing fields and joins for the resource view. The LEFT JOINs keep
                // documents that have no workflow run, with empty stage columns. A document with
                // several routing history rows of status 0 appears once per row. The CASE gives a
                // fixed text when no stage id is set.
                if (MiCorrentView == SearchView.AdvancedResource)
                {
                    if (msSQLViewFieldNames == string.Empty)
                        msSQLViewFieldNames = " RH.ROUTING_ID, RH.ROUTING_SUB_ID, " +
                            " CASE WHEN RH.SENT_TO_STAGE_ID IS NULL THEN 'Manually sent to the User(s)' ELSE WSD.STAGE_NAME END STAGE_NAME, RH.SENT_TO";
                    else
                        msSQLViewFieldNames += ", RH.ROUTING_ID, RH.ROUTING_SUB_ID, " +
                            " CASE WHEN RH.SENT_TO_STAGE_ID IS NULL THEN 'Manually sent to the User(s)' ELSE WSD.STAGE_NAME END STAGE_NAME, RH.SENT_TO";
                    msSQLViewJoins += " " + "LEFT JOIN WF_RUN WR ON WR.OBJECT_ID = DOC_INFO.IDOC_ID " +
                        "AND WR.OBJECT_TYPE = 'DOC' " +
                                    "LEFT JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID " +
                                        "AND RH.STATUS = 0 " +
                                   " LEFT JOIN WF_TEAM_MST WT ON WT.WF_TEAM_ID = WR.WF_TEAM_ID " +
                            " LEFT JOIN WF_TEAM_STAGE_DET WSD ON WSD.STAGE_ID = RH.SENT_TO_STAGE_ID " +
                                "AND WSD.WF_TEAM_ID = WT.WF_TEAM_ID";
                }

                #endregion

                #region End ...

                iRetVal = (int)enumReturnValues.RET_SUCCESS;

                #endregion
            }
            catch (global::System.Exception exp)
            {
                // Failure returns RET_FAILURE with rsErr replaced. Columns already added to
                // grdlstcl stay there.
                iRetVal = (int)enumReturnValues.RET_FAILURE;
                rsErr = exp.Message;
                try { oTools.ErrorLog(exp.ToString(), exp.Message, "ReadCustumChar", this.Name, "Document"); } catch { }
            }
            return iRetVal;
        }

        /// <summary>
        /// For opening or saving the searching criteria
        /// </summary>
        /// <param name="iSave_Open_Staus '0-> Save / 1-> Open / 2->More Search'"></param>
        private void ShowOpenSaveSearch(int iSave_Open_Staus, int iType)
        {
            int i = 0;
            int iRetVal = -1;
            string sSearch_Name = "";
            string sMsg = "";
            string sId = "";
            string sType = ""; 
            DataSet oDs_Save_Search = new DataSet();
            DataSet oDsLocalCopy = new DataSet();
            DataRow oDrSetAdvSearch = null;
            DataRow oDrSetCustProp = null;
            DataRow[] oDrow = null;
            CommomSearch oCommonSearch = new CommomSearch(ref oTools);

            try
            {
                //Check the existance of a metadata result set
                int iIsChecked_MetaData = 0;
                // The metadata flag is 1 only while the advanced search group is active, and only
                // the save path passes it on.
                if (this.nbrDocumentProperties.ActiveGroup == this.nbrAdvanceSearch)
                    iIsChecked_MetaData = 1;


                if (iSave_Open_Staus == (int)enumSearch.SEARCH_SAVE)//To save the searching criteria
                {
                    // Get_Save_Search_Dataset prepares the datasets. On RET_FAILURE, sSearch_Name
                    // holds the text that is shown.
                    iRetVal = oCommonSearch.Get_Save_Search_Dataset(ref oDs_Save_Search, ref oDsLocalCopy, ref sSearch_Name);
                    if (iRetVal == (int)enumReturnValues.RET_FAILURE)//Error
                    {
                        MessageBox.Show(sSearch_Name, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Criteria are copied only when the result is above RET_FALSE. Otherwise the
                    // datasets go on as prepared.
                    if (iRetVal > (int)enumReturnValues.RET_FALSE)
                    {
                        // Takes checked rows that have a value, or whose operator is IS EMPTY or
                        // IS ANY.
                        oDrow = oDsLocal.Tables[0].Select("ICHK=1 AND ((  VALUE is not null AND VALUE<>'') OR OPERATOR_ORG='IS EMPTY' OR OPERATOR_ORG='IS ANY')");
                        DataRow dr = null;
                        #region Basic Property

                        for (int iCounter = 0; iCounter < oDrow.Length; iCounter++)
                        {
                            dr = oDrow[iCounter];
                            // Keeps a row when its trimmed value is not empty, or its operator is
                            // IS EMPTY or IS ANY, compared in upper case.
                            if (!(dr["VALUE"].ToString().Trim().Equals("") && !(dr["OPERATOR_ORG"].ToString().Trim().ToUpper() == "IS EMPTY")) || dr["OPERATOR_ORG"].ToString().Trim().ToUpper() == "IS ANY")
                            {
                                string sFieldName = dr["FIELD"].ToString();


                                // A CONTAINS_ flag whose value is "0" is not saved.
                                if ((sFieldName == "CONTAINS_SPECTER" || sFieldName == "CONTAINS_ATTACHMENT" || sFieldName == "CONTAINS_CLIENT_COMMENT" || sFieldName == "CONTAINS_MARKUP" || sFieldName == "CONTAINS_COMMENT")
                                && dr["VALUE"].ToString().Trim().Equals("0"))
                                    continue;

                                DataRow oDrSetBasic = oDs_Save_Search.Tables["BASIC_TABLE"].NewRow();
                                oDrSetBasic["CONTROL_NAME"] = dr["FIELD"].ToString().Trim();
                                // A CHAR_ field with criteria data type 3 is saved as FIELD_FROM
                                // or FIELD_TO, depending on whether NAME ends in "FROM". Example:
                                // CHAR_5 named "Due Date From" is saved as CHAR_5_FROM.
                                if (dr["FIELD"].ToString().Trim().Length > 5 && dr["FIELD"].ToString().Substring(0, 5) == "CHAR_" && oTools.ConvertToInt(dr["CRITERIA_DATA_TYPE"].ToString()) == 3)
                                {
                                    if (dr["NAME"].ToString().Substring(dr["NAME"].ToString().Length - 4).ToUpper() == "FROM")
                                    {
                                        oDrSetBasic["CONTROL_NAME"] = dr["FIELD"].ToString().Trim() + "_FROM";
                                    }
                                    else
                                    {
                                        oDrSetBasic["CONTROL_NAME"] = dr["FIELD"].ToString().Trim() + "_TO";
                                    }
                                    oDrSetBasic["CONTROL_VALUE"] = dr["VALUE"].ToString().Trim();
                                }
                                else if (dr["FIELD"].ToString().Trim().ToUpper() == "WF_TEAM_NAME")
                                {
                                    oDrSetBasic["CONTROL_VALUE"] = this.iCriteria_WF_Team_Id;
                                }
                                else
                                {
                                    oDrSetBasic["CONTROL_VALUE"] = dr["VALUE"].ToString().Trim();
                                }
                                // INTERNAL_VALUE is saved only when both the key criteria field
                                // name and the internal value are non-empty.
                                if (dr["KEY_CRITERIA_FIELD_NAME"].ToString().Length > 0 && dr["INTERNAL_VALUE"].ToString().Length > 0)
                                {
                                    oDrSetBasic["INTERNAL_VALUE"] = dr["INTERNAL_VALUE"].ToString().Trim();
                                }

                                if (dr["OPERATOR_ORG"].ToString().Trim().Length > 0)
                                {
                                    oDrSetBasic["OPERATOR_ORG"] = dr["OPERATOR_ORG"].ToString().Trim();
                                }

                                // MULTY_VALUE falls back to 0 when empty.
                                if (dr["MULTY_VALUE"].ToString().Trim().Length > 0)
                                    oDrSetBasic["MULTY_VALUE"] = dr["MULTY_VALUE"].ToString().Trim();
                                else
                                    oDrSetBasic["MULTY_VALUE"] = 0;

                                oDrSetBasic["IS_MASTER_DATA"] = dr["IS_MASTER_DATA"];
                                oDs_Save_Search.Tables["BASIC_TABLE"].Rows.Add(oDrSetBasic);
                            }
                        }
                        #endregion

                        #region Attachment Property ...
                        // Attachment options with a non-empty value are saved too.
                        // GENEALOGY_STRING saves iGeno instead of its text.
                        if (oDsAttachementOptions.Tables.Count > 0)
                        {
                            oDrow = oDsAttachementOptions.Tables[0].Select("VALUE is not null OR VALUE<>''");
                            dr = null;
                            #region Basic Property
                            for (int iCounter = 0; iCounter < oDrow.Length; iCounter++)
                            {
                                dr = oDrow[iCounter];
                                if (!dr["VALUE"].ToString().Trim().Equals(""))
                                {
                                    DataRow oDrSetBasic = oDs_Save_Search.Tables["BASIC_TABLE"].NewRow();
                                    oDrSetBasic["CONTROL_NAME"] = dr["FIELD"].ToString().Trim();
                                    if (dr["FIELD"].ToString().Trim().ToUpper() == "GENEALOGY_STRING")
                                    {
                                        oDrSetBasic["CONTROL_VALUE"] = iGeno;
                                    }
                                    else
                                    {
                                        oDrSetBasic["CONTROL_VALUE"] = dr["VALUE"].ToString().Trim();
                                    }

                                    oDrSetBasic["MULTY_VALUE"] = 0;
                                    oDrSetBasic["IS_MASTER_DATA"] = 0;
                                    oDs_Save_Search.Tables["BASIC_TABLE"].Rows.Add(oDrSetBasic);
                                }
                            }
                            #endregion

                        }
                        #endregion

                    }

                    // With nothing to save in either dataset, the user gets warning M_4079 and no
                    // save dialog opens.
                    if (oDs_Save_Search.Tables[0].Rows.Count == 0 && oDsLocalCopy.Tables[0].Rows.Count == 0)
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4079"), 713029, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    //Call to open save form
                    
                    //->for firing event from frmOpen
                    oCommonSearch.iSave_Open_Staus = (int)enumSearch.SEARCH_SAVE;
                    oCommonSearch.IViewFileID = this.IViewFileID;
                    iRetVal = oCommonSearch.Open_SaveSearch(iType, ref oDs_Save_Search, ref oDsLocalCopy, ref sSearch_Name, iIsChecked_MetaData);
                    if (iRetVal == (int)enumReturnValues.RET_FAILURE)
                    {
                        return;
                    }
                }
                // Open mode always passes RET_FALSE as the metadata flag.
                if (iSave_Open_Staus == (int)enumSearch.SEARCH_OPEN)//To open the searching criteria
                {

                    oCommonSearch.iSave_Open_Staus = (int)enumSearch.SEARCH_OPEN;
                    iRetVal = oCommonSearch.Open_SaveSearch(iType, ref oDs_Save_Search, ref oDsLocalCopy, ref sSearch_Name, (int)enumReturnValues.RET_FALSE);

                    if (iRetVal == (int)enumReturnValues.RET_FAILURE)
                    {
                        return;
                    }
                    if (iRetVal > (int)enumReturnValues.RET_FALSE)//To get the items from dataset sent back to dataset
                    {

                        //Added for - to clear the filds to empty in advanced search from dcc search
                        if (oDs_Save_Search.Tables[0].Rows.Count > 0 || oDsCustomProperties.Tables[0].Rows.Count > 0)
                        {
                            // The criteria are cleared only when there is something to apply.
                            ClearUI(true);
                        }

                        // Copies each saved SEARCH_VALUE into the criteria row whose FIELD equals
                        // its SEARCH_LOCATION, compared trimmed and in upper case. When several
                        // saved rows match, the last one wins.
                        foreach (DataRow drMetaData in oDsLocal.Tables[0].Rows)
                        {
                            foreach (DataRow drsearch in oDs_Save_Search.Tables[0].Rows)
                            {
                                if (drMetaData["FIELD"].ToString().Trim().ToUpper().Equals(
                                    drsearch["SEARCH_LOCATION"].ToString().Trim().ToUpper()))
                                {
                                    drMetaData["VALUE"] = drsearch["SEARCH_VALUE"].ToString();
                                }
                            }
                        }
                        oDsLocal.AcceptChanges();

                        // Applies the same matching to the attachment options.
                        if (oDsAttachementOptions.Tables.Count > 0)
                        {
                            foreach (DataRow drMetaData in oDsAttachementOptions.Tables[0].Rows)
                            {
                                foreach (DataRow drsearch in oDs_Save_Search.Tables[0].Rows)
                                {
                                    if (drMetaData["FIELD"].ToString().Trim().ToUpper().Equals(
                                        drsearch["SEARCH_LOCATION"].ToString().Trim().ToUpper()))
                                    {
                                        drMetaData["VALUE"] = drsearch["SEARCH_VALUE"].ToString();
                                    }
                                }
                            }
                            oDsAttachementOptions.AcceptChanges();
                        }
                        foreach (DataRow drMetaData in oDsLocal.Tables[0].Rows)//To set the Doc Type details in UI
                        {
                            if (drMetaData["FIELD"].ToString().Trim().ToUpper().Equals("DOC_TYPE_CODE"))
                            {
                                if (!drMetaData["VALUE"].ToString().Trim().Equals(""))
                                {
                                }
                            }
                        }

                        #region Custom Properties
                        // SEARCH_LOCATION has the form "charId-classId". Example: "12-3" gives sId
                        // "12" and sType "3", and the custom property row with CHAR_ID 12 and
                        // CLASS_ID 3 gets the saved value.
                        if (oDsLocalCopy.Tables[0].Rows.Count > 0 && oDsCustomProperties.Tables[0].Rows.Count > 0)
                        {

                            foreach (DataRow drChar in oDsCustomProperties.Tables[0].Rows)
                            {
                                foreach (DataRow drsearch in oDsLocalCopy.Tables[0].Rows)
                                {
                                    i = drsearch["SEARCH_LOCATION"].ToString().IndexOf("-");
                                    sId = drsearch["SEARCH_LOCATION"].ToString().Substring(0, i);
                                    sType = drsearch["SEARCH_LOCATION"].ToString().Substring(i + 1);
                                    if (Convert.ToInt32(drChar["CHAR_ID"].ToString()) == Convert.ToInt32(sId) &&
                                        Convert.ToInt32(drChar["CLASS_ID"].ToString()) == Convert.ToInt32(sType))
                                    {
                                        drChar["CHAR_VALUE"] = drsearch["SEARCH_VALUE"].ToString();
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            }
                        }
                        #endregion

                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// cboSearches_SelectedIndexChanged
        /// </summary>
        private void cboSearches_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // RET_FALSE makes ShowSearch take the name from the combo text.
                this.iRecentSearch = (int)enumReturnValues.RET_FALSE;
                ShowSearch();
            }
            catch { }
        }
        #endregion
        /// <summary>
        /// Runs one of the result views by name.
        /// </summary>
        private int ExecuteFunction(string sFunction, ref string rsErr)
        {
            // An unknown name returns RET_FAILURE and leaves rsErr as it was.
            switch (sFunction)
            {
                case "AdvancedView": return AdvancedView(ref rsErr);
                case "ResourceView": return ResourceView(ref rsErr);
                case "DefaultView": return DefaultView(ref rsErr);
            }
            return (int)enumReturnValues.RET_FAILURE;
        }

        /// <summary>
        /// Removes the hidden custom property columns the last view added.
        /// </summary>
        private void Clear_Cust_Views()
        {
            // Walks the columns backwards, so removing one does not shift the columns still to be
            // checked. Only hidden columns named with the "gcChar_" prefix are removed. Example:
            // with hidden gcChar_1X and visible gcChar_1Y, only gcChar_1X goes.
            for (int i = gridViewSR.Columns.Count - 1; i >= 0; i--)
            {
                if (!gridViewSR.Columns[i].Visible && gridViewSR.Columns[i].Name.StartsWith("gcChar_"))
                    gridViewSR.Columns.Remove(gridViewSR.Columns[i]);
            }
        }

        /// <summary>
        /// Checks the criteria that the view's search properties (SEARCH_PROPERTIES) name; a view
        /// without properties keeps every criterion checked.
        /// </summary>
        private void FillDocumentProperties(int iFileId)
        {
            DataTable oDt = null;
            try
            {
                // Reads the fields stored for this form, login, Document search type and view,
                // with the values passed as parameters.
                oDt = GetTable("SELECT FIELD FROM SEARCH_PROPERTIES WHERE FORM_NAME = @p0 AND LOGIN_NAME = @p1 AND SEARCH_TYPE = @p2 AND VIEW_ID = @p3",
                    "frmAdvancedSearch", oTools.LoginName, (int)Attributes.Document, iFileId);
                // When the view has no stored fields, or there is no criteria table, every ICHK
                // stays as it was.
                if (oDt.Rows.Count == 0 || oDsLocal.Tables.Count == 0) return;
                // ICHK becomes 1 for criteria whose FIELD the view lists, and 0 for all others.
                // Example: a view listing DOC_NO checks only that row.
                foreach (DataRow oDr in oDsLocal.Tables[0].Rows)
                    oDr["ICHK"] = oDt.Select("FIELD = '" + oTools.CompileSQL(oDr["FIELD"].ToString()) + "'").Length > 0 ? 1 : 0;
                oDsLocal.AcceptChanges();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "FillDocumentProperties", this.Name, " Document"); } catch { }
            }
        }

        /// <summary>
        /// Clears the criteria values (and, with bAll, their operators) and the results.
        /// </summary>
        private void ClearUI(bool bAll)
        {
            // PostEditor commits any open cell edit first, so the edited value is not written back
            // after the rows are cleared.
            gvDocProperty.PostEditor();
            // Clears every value and internal value. Operators are cleared only when bAll is set.
            foreach (DataRow oDr in oDsLocal.Tables[0].Rows)
            {
                oDr["VALUE"] = string.Empty;
                oDr["INTERNAL_VALUE"] = string.Empty;
                if (bAll) oDr["OPERATOR_ORG"] = string.Empty;
            }
            oDsLocal.AcceptChanges();
            if (oDsAttachementOptions.Tables.Count > 0)
            {
                foreach (DataRow oDr in oDsAttachementOptions.Tables[0].Rows)
                    oDr["VALUE"] = string.Empty;
                oDsAttachementOptions.AcceptChanges();
            }
            txtContSearch.Text = string.Empty;
            // Resets the team id and both criteria strings, so the next search builds its
            // conditions from scratch.
            iCriteria_WF_Team_Id = 0;
            sWCriteria = string.Empty;
            sWCustomCriteria = string.Empty;
            lblSearchCriteria.Text = string.Empty;
            lblMessage.Text = string.Empty;
            GCDocProperty.MainView.RefreshData();
            // bAll also drops the stored results, unbinds both result grids and hides the
            // more-details link.
            if (bAll)
            {
                oDsSearchCopy = null;
                grdSR.DataSource = null;
                grdAttachement.DataSource = null;
                lnklblMoreDtls.Visible = false;
            }
        }

        /// <summary>
        /// The user's saved searches: into the combo and the recent-search menu.
        /// </summary>
        private void FillSavedSearches()
        {
            DataTable oDt = null;
            ToolStripMenuItem oItem = null;
            try
            {
                // Reads the current login's Document searches, newest SEARCH_ID first.
                oDt = GetTable("SELECT SEARCH_NAME FROM SAVED_SEARCH WHERE LOGIN_NAME = @p0 AND SEARCH_TYPE = @p1 ORDER BY SEARCH_ID DESC",
                    oTools.LoginName, (int)Attributes.Document);
                // Detaches the handler, so clearing and refilling the combo cannot start a search,
                // and attaches it again afterwards.
                cboSearches.SelectedIndexChanged -= cboSearches_SelectedIndexChanged;
                cboSearches.Items.Clear();
                tsRecentSearches.DropDownItems.Clear();
                foreach (DataRow oDr in oDt.Rows)
                {
                    // Each name becomes both a combo item and a menu item. The item's Tag carries
                    // the name for tsmRecentSearch_Click.
                    cboSearches.Items.Add(oDr["SEARCH_NAME"].ToString());
                    oItem = new ToolStripMenuItem(oDr["SEARCH_NAME"].ToString());
                    oItem.Tag = oDr["SEARCH_NAME"].ToString();
                    oItem.Click += tsmRecentSearch_Click;
                    tsRecentSearches.DropDownItems.Add(oItem);
                }
                cboSearches.SelectedIndexChanged += cboSearches_SelectedIndexChanged;
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "FillSavedSearches", this.Name, " Document"); } catch { }
            }
        }

        /// <summary>
        /// Puts the criteria of the chosen saved search (the recent-search menu or the combo)
        /// into the criteria grid and searches with them.
        /// </summary>
        private void ShowSearch()
        {
            string sName = string.Empty;
            DataTable oDt = null;
            DataSet oDsCriteria = new DataSet();
            try
            {
                if (iRecentSearch == (int)enumReturnValues.RET_TRUE)
                    sName = sRecentSearchName;
                else
                    sName = cboSearches.Text;
                // A blank name does nothing. The same holds for a missing saved row, a null
                // CRITERIA, or criteria without BASIC_TABLE.
                if (sName.Trim().Length == 0) return;

                oDt = GetTable("SELECT CRITERIA FROM SAVED_SEARCH WHERE LOGIN_NAME = @p0 AND SEARCH_TYPE = @p1 AND SEARCH_NAME = @p2",
                    oTools.LoginName, (int)Attributes.Document, sName);
                if (oDt.Rows.Count == 0 || oDt.Rows[0]["CRITERIA"] == DBNull.Value) return;
                // CRITERIA holds a DataSet as XML with its schema. ReadSchema rebuilds the tables
                // and column types before the rows are read.
                using (System.IO.StringReader oReader = new System.IO.StringReader(oDt.Rows[0]["CRITERIA"].ToString()))
                    oDsCriteria.ReadXml(oReader, XmlReadMode.ReadSchema);
                if (!oDsCriteria.Tables.Contains("BASIC_TABLE")) return;

                // Clears the criteria, operators and results before the saved values are applied.
                ClearUI(true);
                foreach (DataRow oDrSaved in oDsCriteria.Tables["BASIC_TABLE"].Rows)
                {
                    // Each saved row sets value, internal value and operator on the criteria row
                    // whose FIELD equals CONTROL_NAME, and checks that row. Saved names with no
                    // matching criteria row are ignored. For example, CHAR_5_FROM applies only if
                    // a criteria row has that exact FIELD.
                    foreach (DataRow oDr in oDsLocal.Tables[0].Select("FIELD = '" + oTools.CompileSQL(oDrSaved["CONTROL_NAME"].ToString()) + "'"))
                    {
                        oDr["VALUE"] = oDrSaved["CONTROL_VALUE"].ToString();
                        oDr["INTERNAL_VALUE"] = oDrSaved["INTERNAL_VALUE"].ToString();
                        oDr["OPERATOR_ORG"] = oDrSaved["OPERATOR_ORG"].ToString();
                        oDr["ICHK"] = 1;
                    }
                }
                oDsLocal.AcceptChanges();
                GCDocProperty.MainView.RefreshData();
                // The criteria are applied and shown before SearchResult is called, so the search
                // uses the saved values.
                SearchResult();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ShowSearch", this.Name, " Document"); } catch { }
            }
        }

    }
}
