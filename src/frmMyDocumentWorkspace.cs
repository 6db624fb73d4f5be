/*
 * Lists the logged-in user's documents in a DevExpress grid and runs the per-document operations
 * offered from its context menu and from a navigator group that AddMenuItem adds to the shell's
 * module bar. On load, and after most operations, DisplayMyDocumentDetails calls CountMyDocuments.
 * CountMyDocuments reads the user's display count and fills oDsMyDocCount through
 * cDocument.GetMyDocumentWorkspace. The first table's default view is then bound to the grid, and
 * EnableControls switches the row-dependent commands on or off by whether any row is selected.
 * Single-document commands take the IDOC_ID of the first selected row of gridView1, pass it to
 * DocumentTools or to a modal frmDocDetails, and then reload the list. Grid layouts pass through
 * XML files in the user's cache folder, and UpdateViewToolStrip rebuilds the View menu from the
 * saved public and private views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Nucleus_GateWay;
using Shared;
using Utilities;
using Lassalle.Flow;
using System.ServiceProcess;
using System.Timers;
using CreatePS;
using WMsg;
using WSecurity;
using static Shared.NucleusEnumerators;

namespace Document
{
    public partial class frmMyDocumentWorkspace : System.Windows.Forms.Form
    {
        #region UserMethods
        /// <summary>
        /// Rewrites each listed date column, in every row of oDsMyDocCount's first table, from its
        /// stored text to the local display format held in oTools. CREATED_ON gets date and time
        /// joined by a space; every other column gets the date alone. For example, with a date
        /// format of dd/MM/yyyy and a time format of HH:mm, CREATED_ON becomes a dd/MM/yyyy HH:mm
        /// string while LETTER_DATE becomes dd/MM/yyyy. Every listed column must exist. A missing
        /// column, or a value Convert.ToDateTime cannot parse, throws and is logged, leaving that
        /// row's remaining columns and all later rows as they were.
        /// </summary>
        private void FormatDateTimeColumns()
        {
            try
            {
                // A null data set, a data set without tables, or a first table without rows ends
                // the method with nothing changed.
                if (oDsMyDocCount != null)
                {
                    if (oDsMyDocCount.Tables.Count > 0)
                    {
                        if (oDsMyDocCount.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in oDsMyDocCount.Tables[0].Rows)
                            {

                                // A DBNull value turns into an empty string through ToString, so
                                // null cells fail this test and stay untouched; each column below
                                // is guarded by the same two checks.
                                if (dr["CREATED_ON"] != null && dr["CREATED_ON"].ToString() != string.Empty)
                                    dr["CREATED_ON"] = Convert.ToDateTime(dr["CREATED_ON"].ToString()).ToString(oTools.sLocalDateFormat + " " + oTools.sLocalTimeFormat);
                                if (dr["RECIVE_BACK_ON_STR"] != null && dr["RECIVE_BACK_ON_STR"].ToString() != string.Empty)
                                    dr["RECIVE_BACK_ON_STR"] = Convert.ToDateTime(dr["RECIVE_BACK_ON_STR"].ToString()).ToString(oTools.sLocalDateFormat);
                                if (dr["APPROVED_ON"] != null && dr["APPROVED_ON"].ToString() != string.Empty)
                                    dr["APPROVED_ON"] = Convert.ToDateTime(dr["APPROVED_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                if (dr["RELEASED_ON"] != null && dr["RELEASED_ON"].ToString() != string.Empty)
                                    dr["RELEASED_ON"] = Convert.ToDateTime(dr["RELEASED_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                if (dr["LAST_EDITED_ON"] != null && dr["LAST_EDITED_ON"].ToString() != string.Empty)
                                    dr["LAST_EDITED_ON"] = Convert.ToDateTime(dr["LAST_EDITED_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                if (dr["EXT_AGENCY_TRN_RCPT_DATE"] != null && dr["EXT_AGENCY_TRN_RCPT_DATE"].ToString() != string.Empty)
                                    dr["EXT_AGENCY_TRN_RCPT_DATE"] = Convert.ToDateTime(dr["EXT_AGENCY_TRN_RCPT_DATE"].ToString()).ToString(oTools.sLocalDateFormat);
                                if (dr["EXPECTED_RCPT_DATE"] != null && dr["EXPECTED_RCPT_DATE"].ToString() != string.Empty)
                                    dr["EXPECTED_RCPT_DATE"] = Convert.ToDateTime(dr["EXPECTED_RCPT_DATE"].ToString()).ToString(oTools.sLocalDateFormat);
                                if (dr["RECIVE_BACK_ON"] != null && dr["RECIVE_BACK_ON"].ToString() != string.Empty)
                                    dr["RECIVE_BACK_ON"] = Convert.ToDateTime(dr["RECIVE_BACK_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                if (dr["EXPECTED_REPLY_DATE"] != null && dr["EXPECTED_REPLY_DATE"].ToString() != string.Empty)
                                    dr["EXPECTED_REPLY_DATE"] = Convert.ToDateTime(dr["EXPECTED_REPLY_DATE"].ToString()).ToString(oTools.sLocalDateFormat);
                                if (dr["REPLAY_RECEIPT_DATE"] != null && dr["REPLAY_RECEIPT_DATE"].ToString() != string.Empty)
                                    dr["REPLAY_RECEIPT_DATE"] = Convert.ToDateTime(dr["REPLAY_RECEIPT_DATE"].ToString()).ToString(oTools.sLocalDateFormat);
                                if (dr["LETTER_DATE"] != null && dr["LETTER_DATE"].ToString() != string.Empty)
                                    dr["LETTER_DATE"] = Convert.ToDateTime(dr["LETTER_DATE"].ToString()).ToString(oTools.sLocalDateFormat);
                                if (dr["CORR_RECEIPT_DATE"] != null && dr["CORR_RECEIPT_DATE"].ToString() != string.Empty)
                                    dr["CORR_RECEIPT_DATE"] = Convert.ToDateTime(dr["CORR_RECEIPT_DATE"].ToString()).ToString(oTools.sLocalDateFormat);
                                if (dr["COUT_ON"] != null && dr["COUT_ON"].ToString() != string.Empty)
                                    dr["COUT_ON"] = Convert.ToDateTime(dr["COUT_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                if (dr["C_RELEASED_ON"] != null && dr["C_RELEASED_ON"].ToString() != string.Empty)
                                    dr["C_RELEASED_ON"] = Convert.ToDateTime(dr["C_RELEASED_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                                if (dr["P_RELEASED_ON"] != null && dr["P_RELEASED_ON"].ToString() != string.Empty)
                                    dr["P_RELEASED_ON"] = Convert.ToDateTime(dr["P_RELEASED_ON"].ToString()).ToString(oTools.sLocalDateFormat);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The inner try keeps a failure inside ErrorLog from escaping the error path;
                // every catch in this form that logs uses the same pattern.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "FormatDateTimeColumns", this.Name, "Document");
                }
                catch { }
            }
        }
        #endregion
        /// <summary>
        /// Sets the Enabled state of the navigator items and context-menu items that act on a
        /// selected document. Callers pass whether gridView1 has a selected row, so with no
        /// selection only the add, expand, collapse, send-mail and clear commands, which are set to
        /// true unconditionally, stay usable. The monbi items are created by AddMenuItem. Until
        /// that has run, the first assignment throws and the empty catch skips every later line,
        /// the context-menu items included.
        /// </summary>
        private void EnableControls(bool bEnable)
        {
            try
            {
                monbiAddMultipleDoc.Enabled = true;
                monbiAddSingleDoc.Enabled = true;
                monbiAttachment.Enabled = bEnable;
                monbiCheckIn.Enabled = bEnable;
                monbiCheckOut.Enabled = bEnable;
                monbiCommentFile.Enabled = bEnable;
                monbiCopy.Enabled = bEnable;
                monbiCopySpector.Enabled = bEnable;
                monbiMarkup.Enabled = bEnable;
                monbiRelease.Enabled = bEnable;
                monbiReplace.Enabled = bEnable;
                monbiOpenWith.Enabled = bEnable;
                monbiShowDetails.Enabled = bEnable;
                monbiSpectorFile.Enabled = bEnable;
                monbiSquadCheckFile.Enabled = bEnable;
                monbiUpdateDocDetails.Enabled = bEnable;
                monbiView.Enabled = bEnable;
                monbiRoute.Enabled = bEnable;
                monbiAssignWorkFlow.Enabled = bEnable;
                monbiShowWorkflow.Enabled = bEnable;
                // Like the two add items, these ignore bEnable; their handlers touch only
                // gridView1's groups.
                monbiExplandAll.Enabled = true;
                monbiCollapseAll.Enabled = true;
                replaceMyDoc.Enabled = bEnable;
                viewDocumentToolStripMenuItem.Enabled = bEnable;
                coypyDocumentToolStripMenuItem.Enabled = bEnable;
                CheckoutMydoc.Enabled = bEnable;
                CheckInMyDoc.Enabled = bEnable;
                tsmReleaseDocs.Enabled = bEnable;
                tsmOpenWith.Enabled = bEnable;
                tsmShowWorkflow.Enabled = bEnable;
                tsmCreateTransmittal.Enabled = bEnable;
                tsmIMyDocAttach.Enabled = bEnable;
                markupsToolStripMenuItem.Enabled = bEnable;
                commentFilesToolStripMenuItem.Enabled = bEnable;
                showDetailsToolStripMenuItem1.Enabled = bEnable;
                copySpecterToolStripMenuItem.Enabled = bEnable;
                specterFileToolStripMenuItem.Enabled = bEnable;
                squadCheckCommentToolStripMenuItem.Enabled = bEnable;
                tsmRoute.Enabled = bEnable;
                assignWorkflowToolStripMenuItem.Enabled = bEnable;
                updateDocumentPropertiesToolStripMenuItem.Enabled = bEnable;
                assignWorkflowToolStripMenuItem.Enabled = bEnable;
                monbiWrenchDoc.Enabled = bEnable;
                monbiWrenchTemplate.Enabled = bEnable;
                // Clear list acts on the whole list rather than on a selection; see
                // tsmClearDocs_Click.
                monbiSendMail.Enabled = true;
                monbiClearDoc.Enabled = true;

            }
            catch { }
        }
        /// <summary>
        /// Reads how many documents the user's list should show and returns 1, or -1 when an
        /// exception is caught. iCount is zeroed first, so after an exception the caller sees 0.
        /// After a successful call it holds the user's MYDOC_DISPLAY_COUNT, with 100 used whenever
        /// the column is null, the user row is missing, the text is not a number or the value is 0.
        /// sErr is filled only by GetData, whose result is not examined.
        /// </summary>
        private int GetMyDocumentDisplayCount(ref int iCount, ref string sErr)
        {
            string[] sSQL = null;
            DataSet ds = null;
            iCount = 0;
            int iReturn = -1;
            try
            {
                sSQL = new string[1];
                // ISNULL in the query already maps a null column to 100; the login name is passed
                // through oTools.CompileSQL before it goes inside the N'' literal.
                sSQL[0] = "*, SELECT ISNULL(MYDOC_DISPLAY_COUNT,100)AS DISPLAY_COUNT FROM USER_MSTR WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                oTools.GetData(oTools.Native, sSQL, ref ds, ref sErr);

                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(ds.Tables[0].Rows[0]["DISPLAY_COUNT"].ToString(), out iCount);
                }

                // Example: a stored 250 parses to 250 and is kept. A stored 0, an empty result or
                // an unparsable text leaves iCount at 0, which becomes 100 here.
                if (iCount == 0)
                    iCount = 100;

                return iReturn = 1;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                // The finally block runs after the return inside the try, so the 1 already chosen
                // is still what the caller receives.
                sSQL = null;
                ds = null;
            }

            return iReturn;
        }

        /// <summary>
        /// Fetches the user's document list through cDocument.GetMyDocumentWorkspace and returns
        /// the row count of oDsMyDocCount's first table, or -1 when the fetch fails or the data set
        /// has no table. With no ids it refills oDsMyDocCount itself. With ids it fills
        /// SelectedMyDocsData, a schema copy of oDsMyDocCount, with those documents only, and the
        /// count returned is still that of oDsMyDocCount. On failure the message comes back in
        /// sValueFilters and becomes the text of the logged exception.
        /// </summary>
        private int CountMyDocuments(int[] DocIds = null)
        {
            int iReturn = -1;
            int iRow = 0;
            string sErr = "";
            int iDisplayCount = 0;
            string sValueFilters = string.Empty;
            string sColumnChooserColumns = string.Empty;

            DocumentTools DocumentTools = new DocumentTools(ref oTools);

            try
            {

                // The visible-columns check supplies the column-chooser columns sent with the
                // query; any result other than 1 sends an empty list instead.
                if (CheckVisibleColumnsForTransDetails(ref sColumnChooserColumns) != 1)
                    sColumnChooserColumns = string.Empty;

                // The display count goes to the query as is; after a failed read it is 0, since
                // GetMyDocumentDisplayCount zeroes it before anything can throw.
                GetMyDocumentDisplayCount(ref iDisplayCount, ref sErr);


                cDocument oCDocument = new cDocument(ref oTools);
                ReturnCode_Nucleus rc = ReturnCode_Nucleus.FAILURE;

                #region "Extract My Document data."
                if (DocIds != null && DocIds.Length > 0)
                {
                    // DataSet.Clone copies tables and columns but no rows, so SelectedMyDocsData
                    // starts empty with the same shape as the main list. It is replaced on each
                    // call that passes ids.
                    SelectedMyDocsData = oDsMyDocCount.Clone();
                    rc = oCDocument.GetMyDocumentWorkspace(oTools.LoginName, iDisplayCount, sColumnChooserColumns, ref SelectedMyDocsData, ref sValueFilters, DocIds);
                }
                else
                {
                    rc = oCDocument.GetMyDocumentWorkspace(oTools.LoginName, iDisplayCount, sColumnChooserColumns, ref oDsMyDocCount, ref sValueFilters, null);
                }

                #endregion

                // A non-success code becomes an exception carrying sValueFilters; the catch below
                // logs it and the method ends with -1.
                if (rc != ReturnCode_Nucleus.SUCCESS)
                {
                    throw new Exception(sValueFilters);
                }

                iReturn = 1;

                // A successful fetch with zero rows yields 0, not -1, and DisplayMyDocumentDetails
                // binds that as an empty list.
                if (oDsMyDocCount.Tables.Count > 0)
                {
                    iRow = oDsMyDocCount.Tables[0].Rows.Count;
                    return iRow;
                }

                return -1;

            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }

            return -1;
        }

        /// <summary>
        /// Opens frmDocDetails modally for one document, marked as called from a workspace and not
        /// from a routed document. The status message and wait cursor are reset after the try, so
        /// they are restored after an error as well. The using block disposes the dialog once it
        /// closes.
        /// </summary>
        private void ShowMyDocDetails(int viDocID)
        {
            oTools.Msg("Initialising...");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                using (frmDocDetails frmDocDetails = new frmDocDetails(ref oTools))
                {
                    frmDocDetails.DocumentID = viDocID;
                    frmDocDetails.WS_CalledFromWorkspace = 1;
                    frmDocDetails.WS_IsCalledFromRoutedDocument = 0;
                    frmDocDetails.ShowDialog();
                    frmDocDetails.BringToFront();
                }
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
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Works like the overload above, but the dialog is told which associated list to open on
        /// through AssociatedDisplayMode, with EnableAssoicatedDisplayMode switched on. The
        /// comment, attachment, markup, squad-check and specter commands all come here.
        /// </summary>
        private void ShowMyDocDetails(int viDocID, int viAssoicatedDisplayMode)
        {
            oTools.Msg("Initialising...");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                using (frmDocDetails frmDocDetails = new frmDocDetails(ref oTools))
                {
                    frmDocDetails.DocumentID = viDocID;
                    frmDocDetails.WS_CalledFromWorkspace = 1;
                    frmDocDetails.WS_IsCalledFromRoutedDocument = 0;
                    frmDocDetails.AssociatedDisplayMode = viAssoicatedDisplayMode;
                    frmDocDetails.EnableAssoicatedDisplayMode = true;
                    frmDocDetails.ShowDialog();
                }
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
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }
        private void tsmCustomViews_Click(object sender, System.EventArgs e)
        {
            saveView();
        }
        /// <summary>
        /// Writes gridView1's current layout to CurrentWorkspaceView.xml in the user's cache and
        /// opens frmSaveView on it modally. The dialog gets the active view, iLoadedFor 1, iType 4,
        /// the file path and the advanced-view flag, plus preview mode when the workflow preview is
        /// on. After it closes, the method adopts the view id the dialog reports, moves the bullet
        /// and rebuilds the View menu. UpdateViewToolStrip deletes the layout file again, so the
        /// file exists only while the dialog is open.
        /// </summary>
        private void saveView()
        {
            string sfilePath = "";
            try
            {
                iType = 4;
                sfilePath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                gridView1.SaveLayoutToXml(sfilePath);
                iLoadedFor = 1;

                oSaveView = new frmSaveView(ref oTools, viActiveView, iLoadedFor, iType, sfilePath, iAdvancedView);
                if (iWSPreview == 1)
                    oSaveView.PreviewEnabled = 1;
                oSaveView.ShowDialog();


                // The dialog's id replaces iViewFileId when either standard view item shows an
                // image other than the blank one, or when the dialog saved a view. Example: a
                // dialog returning 0 while both tsmNormal and tsmAdvancedView show the blank image
                // leaves iViewFileId as it was; with tsmNormal bulleted, 0 is copied and no saved
                // view is marked.
                if (tsmNormal.Image != oBlankImage || tsmAdvancedView.Image != oBlankImage || oSaveView.IViewFileID > 0)
                {
                    iViewFileId = oSaveView.IViewFileID;
                }

                // Only a positive id clears every bullet; the rebuild below then bullets the menu
                // item whose FILE_ID matches the new id.
                if (oSaveView.IViewFileID > 0)
                {
                    ClearBulletImageFromView();
                }

                UpdateViewToolStrip();
            }
            catch { }
        }

        /// <summary>
        /// The type is compared by its exact name, so separators and any subclass of
        /// ToolStripMenuItem keep their images.
        /// </summary>
        private void ClearBulletImageFromView()
        {
            for (int i = 0; i < tsmView.DropDownItems.Count; i++)
            {
                if (tsmView.DropDownItems[i].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                    ((ToolStripMenuItem)tsmView.DropDownItems[i]).Image = oBlankImage;
            }
        }

        /// <summary>
        /// Rebuilds the saved-view part of the View menu. One GetData call runs three queries: the
        /// user's row joined to the default view, the public document views, and the user's private
        /// document views. Fixed items are kept and the dynamic ones removed. Each non-empty list
        /// is then added after a separator, with the view whose FILE_ID equals iViewFileId bulleted
        /// and named in lblSelectedView. Any failure is swallowed, leaving the menu as far as the
        /// rebuild got.
        /// </summary>
        private void UpdateViewToolStrip()
        {
            int iReturn = -1;
            string sErr = "";
            string sFilePath = "";
            string[] sSQL = new string[3];
            DataSet ds = new DataSet();
            DocumentTools oDocTools;
            ToolStripItem oTSI = null;
            try
            {
                oDocTools = new DocumentTools(ref oTools);
                sFilePath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                // The temporary layout written by saveView is discarded here; with no file
                // present, SetCurrentViewLayout's default branch leaves the grid layout unchanged.
                if (File.Exists(sFilePath))
                    File.Delete(sFilePath);

                #region Get users default view
                sSQL[0] = "*,SELECT USER_MSTR.WBS_VIEW_FILE_ID, WS_VIEWS.VIEW_TYPE,WS_VIEWS.TYPE " +
                           " FROM USER_MSTR LEFT OUTER JOIN  WS_VIEWS ON USER_MSTR.WBS_VIEW_FILE_ID = WS_VIEWS.FILE_ID " +
                           " WHERE USER_MSTR.LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";

                sSQL[1] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS WHERE " +
                          " IS_PUBLIC=" + (int)WS_Views_IsPublic.PUBLIC + "  AND TYPE=" + (int)View_Type.DOCUMENT;

                sSQL[2] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS WHERE " +
                          " IS_PUBLIC=" + (int)WS_Views_IsPublic.PRIVATE + @" AND LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + " '" +
                          " AND TYPE=" + (int)View_Type.DOCUMENT;

                #endregion

                iReturn = oTools.GetData(oTools.Native, sSQL, ref ds, ref sErr);
                if (iReturn != 1)
                    throw new Exception(sErr);

                // When no user row comes back there is no rebuild at all, and the old dynamic
                // items stay in the menu.
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                    return;

                for (int i = 0; i < tsmView.DropDownItems.Count; i++)
                {
                    oTSI = tsmView.DropDownItems[i];
                    // An item survives only when its Name starts with one of the listed prefixes.
                    // Items created below get no Name, so their empty name matches no prefix and
                    // they are removed on the next rebuild; separators go the same way.
                    if (!(oTSI.Name.StartsWith("tsmView") || oTSI.Name.StartsWith("tsmNormal")
                        || oTSI.Name.StartsWith("tsmChooseColumns") || oTSI.Name.StartsWith("tsmCustomViews")
                        || oTSI.Name.StartsWith("workspaceViewToolStripMenuItem") || oTSI.Name.StartsWith("tsmAdvancedView")
                        || oTSI.Name.StartsWith("tsmDefaultView") || oTSI.Name.StartsWith("tsmWFPane")))
                    {
                        tsmView.DropDownItems.Remove(oTSI);
                        // Removing an item shifts the following ones down one place, so the index
                        // steps back to examine the item that now sits at i.
                        i--;
                    }
                }

                if (ds.Tables[1].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new ToolStripSeparator());

                    foreach (DataRow dr in ds.Tables[1].Rows)
                    {
                        oTSI = new ToolStripMenuItem();
                        // Each item keeps FILE_ID as text in Tag and VIEW_TYPE in AccessibleName,
                        // and every click on it goes to Get_View.
                        oTSI.Tag = dr["FILE_ID"].ToString();
                        oTSI.AccessibleName = dr["VIEW_TYPE"].ToString();
                        // Convert.ToInt32 throws on a null or non-numeric FILE_ID, which ends the
                        // rebuild through the empty catch.
                        if (iViewFileId == Convert.ToInt32(dr["FILE_ID"].ToString()))
                        {
                            ((ToolStripMenuItem)oTSI).Image = oBullet;
                            lblSelectedView.Text = "Workspace View: " + dr["VIEW_NAME"].ToString();
                        }
                        else
                        {
                            ((ToolStripMenuItem)oTSI).Image = oBlankImage;
                        }
                        oTSI.Text = dr["VIEW_NAME"].ToString();
                        oTSI.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(oTSI);
                    }
                }

                // Private views follow the public ones under their own separator and are built the
                // same way.
                if (ds.Tables[2].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new ToolStripSeparator());

                    foreach (DataRow dr in ds.Tables[2].Rows)
                    {
                        oTSI = new ToolStripMenuItem();
                        oTSI.Tag = dr["FILE_ID"].ToString();
                        oTSI.AccessibleName = dr["VIEW_TYPE"].ToString();
                        if (iViewFileId == Convert.ToInt32(dr["FILE_ID"].ToString()))
                        {
                            ((ToolStripMenuItem)oTSI).Image = oBullet;
                            lblSelectedView.Text = "Workspace View: " + dr["VIEW_NAME"].ToString();
                        }
                        else
                        {
                            ((ToolStripMenuItem)oTSI).Image = oBlankImage;
                        }
                        oTSI.Text = dr["VIEW_NAME"].ToString();
                        oTSI.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(oTSI);
                    }
                }
            }
            catch { }
        }

        private void tsmChooseColumns_Click(object sender, System.EventArgs e)
        {
            try
            {
                gridView1.ColumnsCustomization();
            }
            catch { }
        }

        /// <summary>
        /// Switches to the default view. It restores the panel width from oTools.WSViewPanelWidth,
        /// clears every bullet and marks tsmNormal. When the advanced view was on, it drops the
        /// advanced and custom columns. It then restores the user's cached normal layout. Setting
        /// iNoraml to 1 is the one-shot signal that makes SetCurrentViewLayout read
        /// NormalMyDocWorkspaceView.xml.
        /// </summary>
        private void tsmNormal_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            string[] sMenuItemsArray = new string[1];
            string[] sNoramlView = new string[1];
            try
            {
                spltMain.SplitterDistance = oTools.WSViewPanelWidth;
                for (int i = 0; i < tsmView.DropDownItems.Count; i++)
                {
                    if (tsmView.DropDownItems[i].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                        ((ToolStripMenuItem)tsmView.DropDownItems[i]).Image = oBlankImage;
                }
                tsmNormal.Image = oBullet;
                lblSelectedView.Text = "Workspace View: Default View";
                iNoraml = 1;
                // The advanced columns are removed before the layout is restored, so the restored
                // layout applies to the default column set.
                if (iAdvancedView == 1)
                {
                    iAdvancedView = 0;
                    HideAdvancedViewColumns();
                    RemoveCustomCharFields();
                }
                SetCurrentViewLayout();

                // The splitter distance is capped at the default view's workflow pane width.
                // Example: with WSViewPanelWidth 400 and WSDefaultView_WFPaneWidth 300 the
                // splitter ends at 300; with 250 and 300 it stays at 250.
                if (spltMain.SplitterDistance > oTools.WSDefaultView_WFPaneWidth)
                    spltMain.SplitterDistance = oTools.WSDefaultView_WFPaneWidth;
                spltMain.IsSplitterFixed = false;
            }
            catch { }
        }
        /// <summary>
        /// Picks the layout file by iNoraml. A value of 1 restores the user's cached
        /// NormalMyDocWorkspaceView.xml, 2 restores the application's DefaultView\MyDocuments.xml,
        /// and anything else restores the temporary CurrentWorkspaceView.xml. Values 1 and 2 are
        /// reset to 0 once read, so they apply to one call only. A missing file leaves the current
        /// layout untouched, and errors are swallowed.
        /// </summary>
        private void SetCurrentViewLayout()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                string sfilePath = "";
                if (iNoraml == 1)
                {
                    sfilePath = oTools.LocalUserAppDataPath + "\\Cache\\NormalMyDocWorkspaceView.xml";
                    iNoraml = 0;
                }
                else if (iNoraml == 2)
                {
                    sfilePath = oTools.ApplicationPath + "\\DefaultView\\MyDocuments.xml";
                    iNoraml = 0;
                }
                else
                {
                    sfilePath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                }
                if (File.Exists(sfilePath))
                {
                    gridView1.RestoreLayoutFromXml(sfilePath);
                }
            }
            catch { }

        }
        private void addCommentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AddMyDocComments();
            }
            catch { }
        }

        /// <summary>
        /// Opens the selected document's details on its comments list and then reloads the list.
        /// Only the main view gridView1 qualifies; any other focused view gets message M_3228. With
        /// no selected row, GetSelectedRows()[0] throws, and the exception is logged without any
        /// message to the user.
        /// </summary>
        private void AddMyDocComments()
        {

            string sErr = "";
            GridView oGridView = null;
            DataRow oDRow = null;
            int iDocID = 0;
            try
            {
                oGridView = (GridView)grdMyDoc.FocusedView;
                if (oGridView.Name.ToString() == "gridView1")
                {
                    oDRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    iDocID = Convert.ToInt32(oDRow["IDOC_ID"].ToString());
                    ShowMyDocDetails(iDocID, RT_Assoicated_Display_Mode.COMMENTS);
                    DisplayMyDocumentDetails();
                }
                else
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3228"), 2400016, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Selects the focused row and copies ORDER_ID and ORDER_NO of the first selected row into
        /// the public iWsOrderId and sWsOrderNo. Only then does it run
        /// addMyDocumentToolStripMenuItem_Click and reload the list. When the focused row is the
        /// only selection, the values come from it. A DBNull ORDER_ID makes Convert.ToInt32 throw,
        /// and the empty catch ends the handler before anything is added.
        /// </summary>
        private void addDocumentToolStripMenuItem1_Click(object sender, EventArgs e)
        {

            try
            {
                ((ColumnView)grdMyDoc.FocusedView).SelectRow(((ColumnView)grdMyDoc.FocusedView).FocusedRowHandle);
                iWsOrderId = Convert.ToInt32((grdMyDoc.FocusedView as ColumnView).GetRowCellValue(((ColumnView)grdMyDoc.FocusedView).GetSelectedRows()[0], "ORDER_ID"));
                sWsOrderNo = Convert.ToString((grdMyDoc.FocusedView as ColumnView).GetRowCellValue(((ColumnView)grdMyDoc.FocusedView).GetSelectedRows()[0], "ORDER_NO"));
                addMyDocumentToolStripMenuItem_Click(null, null);
                DisplayMyDocumentDetails();
            }
            catch
            {
            }
        }
        /// <summary>
        /// The check-out item takes the same path as check-in. The focused and selected row handles
        /// are stored, then CheckInMyDocument passes the document to DocumentTools.Check_In_Out.
        /// Exceptions rethrown from there end in this empty catch.
        /// </summary>
        private void checkOutDocToolStripMenuItem_Click(object sender, EventArgs e)
        {

            try
            {
                GridView oGridView = grdMyDoc.FocusedView as GridView;
                rwhndLFocused = oGridView.FocusedRowHandle;
                rwhndLSelected = oGridView.GetSelectedRows();
                CheckInMyDocument();
            }
            catch { }
        }
        /// <summary>
        /// Guards the command, sends the first selected document to CheckIn_CheckOut, then clears
        /// the remembered search word and key and reloads the list. A focused view other than
        /// gridView1, or an empty selection, shows M_3229 with its own message number and returns.
        /// Exceptions are logged and rethrown to the menu handler.
        /// </summary>
        private void CheckInMyDocument()
        {
            ArrayList alIndex = new ArrayList();
            ArrayList alDR = new ArrayList();
            GridControl oGrdMyDoc;
            string sFld = string.Empty;
            try
            {
                ColumnView oColumnView = grdMyDoc.FocusedView as ColumnView;
                if (grdMyDoc.FocusedView.Name.ToString() != "gridView1")
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3229"), 2400030, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (oColumnView.GetSelectedRows().Length == 0)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3229"), 2400031, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                sFld = "ORDER_NO";
                oGrdMyDoc = grdMyDoc;
                // Only the first selected row is processed, even when several rows are selected.
                int iDocId = Convert.ToInt32(oColumnView.GetDataRow(oColumnView.GetSelectedRows()[0])["IDOC_ID"].ToString());
                CheckIn_CheckOut(iDocId);
                sPrevSearchWord = string.Empty;
                sPrevSearchKey = string.Empty;
                DisplayMyDocumentDetails();

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
                throw ex;
            }
        }
        /// <summary>
        /// Runs the check-in or check-out through DocumentTools.Check_In_Out. A result below 1
        /// turns sErr into an exception, which is shown when its text is non-empty and then logged.
        /// Nothing is returned, so CheckInMyDocument reloads the list whether or not the call
        /// succeeded.
        /// </summary>
        private void CheckIn_CheckOut(int iDocID)
        {
            try
            {
                DataSet dsCheckInOut = new DataSet();
                string sErr = string.Empty;
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.Check_In_Out(iDocID, ref dsCheckInOut, ref sErr) < 1)
                    throw new Exception(sErr);
            }
            catch (Exception ex)
            {
                if (!ex.Message.Trim().Equals(string.Empty))
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }
        private void checkInDocToolStripMenutem_Click(object sender, EventArgs e)
        {

            try
            {
                GridView oGridView = grdMyDoc.FocusedView as GridView;
                rwhndLFocused = oGridView.FocusedRowHandle;
                rwhndLSelected = oGridView.GetSelectedRows();
                CheckInMyDocument();
            }
            catch { }
        }
        /// <summary>
        /// Opens a document for viewing in three steps. IsDocumentExists must return 1, otherwise
        /// sErr is shown as an error. The file flag it sets must be true, otherwise message M_6185
        /// appears. Only then does DocumentTools.View run, and a failing View shows sErr only when
        /// it has text. The status message and cursor are reset after any outcome.
        /// </summary>
        private void ViewFile(int iDocID)
        {
            bool bIsBlnkFileAvailable = false;
            int iReturn = -1;
            string sErr = "";
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                DocumentTools DocumentTools = new DocumentTools(ref oTools);
                iReturn = DocumentTools.IsDocumentExists(iDocID, ref bIsBlnkFileAvailable, ref sErr);
                if (iReturn != 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (bIsBlnkFileAvailable == false)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6185"), 2400019, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    iReturn = DocumentTools.View(iDocID, ref sErr, -1, -1);
                    if (iReturn != 1)
                    {
                        if (sErr.Trim().Length > 0)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }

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
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }

        private void copyDocumentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CopyMyDocument();
            }
            catch { }
        }
        /// <summary>
        /// Applies the same guards as CheckInMyDocument, with its own message numbers, then sends
        /// the first selected document to CopyMainDocument. Exceptions are logged and rethrown to
        /// copyDocumentToolStripMenuItem_Click, whose catch is empty.
        /// </summary>
        private void CopyMyDocument()
        {
            try
            {
                ColumnView oColumnView = grdMyDoc.FocusedView as ColumnView;
                if (grdMyDoc.FocusedView.Name.ToString() != "gridView1")
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3229"), 2400022, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (oColumnView.GetSelectedRows().Length == 0)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3229"), 2400023, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                int iDocId = Convert.ToInt32(oColumnView.GetDataRow(oColumnView.GetSelectedRows()[0])["IDOC_ID"].ToString());
                CopyMainDocument(iDocId);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
                throw ex;
            }

        }

        #region Class Variables
        private Shared.Tools oTools = null;
        private NavBarControl monbCtrl;
        private NavBarControl nbcContainer;
        private int iDocId = -1;
        /// <summary>
        /// The working list; its first table is bound to grdMyDoc through its DefaultView and
        /// refilled by CountMyDocuments.
        /// </summary>
        private DataSet oDsMyDocCount = new DataSet();
        /// <summary>
        /// Filled only when CountMyDocuments receives ids, and null until then.
        /// </summary>
        private DataSet SelectedMyDocsData = null;
        private int iActiveView = 0;
        private int viActiveView = 0;
        /// <summary>
        /// Holds 1 while the advanced view is active; DisplayMyDocumentDetails then adds the
        /// advanced and custom columns, and tsmNormal_Click sets it back to 0.
        /// </summary>
        private int iAdvancedView = 0;
        private int iConfureIndex = 0;
        private int iDisplayWorkflowPane = 0;
        private int iIsWFPane = 0;
        private int iLoadedFor = 0;
        private int iMenuID = 0;
        private int iNoOfTimes = 1;
        /// <summary>
        /// One-shot selector read by SetCurrentViewLayout: 1 for the cached normal layout, 2 for
        /// the application's default layout, 0 for the temporary current layout.
        /// </summary>
        private int iNoraml = 0;
        /// <summary>
        /// Last splitter distance, starting at 320 and updated whenever the left panel changes
        /// size.
        /// </summary>
        private int iSpltDistance = 320;
        private int iType = 0;
        /// <summary>
        /// FILE_ID of the saved view in use; UpdateViewToolStrip bullets the menu item carrying
        /// this id.
        /// </summary>
        private int iViewFileId = 0;
        /// <summary>
        /// Holds 1 when the workflow preview is on; selection changes then refresh the workflow
        /// pane, and the save-view dialog opens in preview mode.
        /// </summary>
        private int iWSPreview = 0;
        /// <summary>
        /// Order id and number taken from the row used by the add-document command; they stay -2
        /// and empty until that command sets them.
        /// </summary>
        public int iWsOrderId = -2;
        public string sWsOrderNo = string.Empty;
        /// <summary>
        /// Focused and selected row handles, stored by the check-in and check-out menu handlers
        /// before the operation runs.
        /// </summary>
        private int rwhndLFocused = 0;
        private int[] rwhndLSelected;
        private string sMenuName = "cMnuMydoc";
        private string sProject = "Document";
        private string sTmp;
        private string sPrevSearchWord = string.Empty;
        private string sPrevSearchKey = string.Empty;
        private bool bTrnsDetPresent = false;
        /// <summary>
        /// Sized on load to the context menu's item count.
        /// </summary>
        public object[] objCmnu = null;
        private DataTable oDtDetails = new DataTable();
        private DataRow oRowDetails = null;
        /// <summary>
        /// Extra columns appended to gridView1 when the advanced view is displayed.
        /// </summary>
        private List<GridColumn> grdlstcl = null;
        private GridColumn gridColumn;
        /// <summary>
        /// oBullet marks the active view in the View menu, and oBlankImage replaces it on every
        /// other item.
        /// </summary>
        private Image oBullet;
        private Image oBlankImage = null;
        /// <summary>
        /// Created by AddMenuItem and docked at the bottom of tsFindTask's parent; it names the
        /// active view.
        /// </summary>
        private Label lblSelectedView;
        private frmAddDocument oAddDocument = null;
        public frmBulkDocumentUpdate oEditMultipleDocument = null;
        private frmSaveView oSaveView = null;
        private GridViewRefreshHelper oGridFocusedRow = null;
        private Workflow.frmWorkspacePreview ofWFPreview = null;
        /// <summary>
        /// Non-null once AddMenuItem has added the group, which stops a second add; it is disposed
        /// and nulled on closing.
        /// </summary>
        private NavBarGroup monbgDetail;
        private NavBarItem monbiAddSingleDoc;
        private NavBarItem monbiAddMultipleDoc;
        private NavBarItem monbiWrenchDoc;
        private NavBarItem monbiWrenchTemplate;
        private NavBarItem monbiShowDetails;
        private NavBarItem monbiView;
        private NavBarItem monbiOpenWith;
        private NavBarItem monbiCheckOut;
        private NavBarItem monbiCheckIn;
        private NavBarItem monbiReplace;
        private NavBarItem monbiCopy;
        private NavBarItem monbiUpdateDocDetails;
        private NavBarItem monbiRelease;
        private NavBarItem monbiRoute;
        private NavBarItem monbiAssignWorkFlow;
        private NavBarItem monbiShowWorkflow;
        private NavBarItem monbiAttachment;
        private NavBarItem monbiMarkup;
        private NavBarItem monbiCommentFile;
        private NavBarItem monbiSquadCheckFile;
        private NavBarItem monbiCopySpector;
        private NavBarItem monbiSpectorFile;
        private NavBarItem monbiSendMail;
        private NavBarItem monbiExplandAll;
        private NavBarItem monbiCollapseAll;
        private NavBarItem monbiClearDoc;
        #endregion

        #region Constructor
        /// <summary>
        /// As the other workspaces: the session, and the shell's module and container navigator bars.
        /// viDocId is kept as the document to focus.
        /// </summary>
        public frmMyDocumentWorkspace(int viDocId, ref Shared.Tools roTools, ref NavBarControl rmonbCtrl, ref NavBarControl rnbcContainer)
        {
            InitializeComponent();
            this.oTools = roTools;
            // Load focuses the row whose IDOC_ID text equals this id; 0 or a negative value
            // focuses nothing.
            this.iDocId = viDocId;
            this.monbCtrl = rmonbCtrl;
            this.nbcContainer = rnbcContainer;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Fills the list of the user's documents, then applies the user's view and menus.
        /// </summary>
        private void frmMyDocumentWorkspace_Load(object sender, EventArgs e)
        {
            try
            {
                // Order matters. objCmnu is sized before HandleEvents and addRepositoryItems run,
                // and DisplayMyDocumentDetails must fill the list before the row for iDocId can be
                // located.
                objCmnu = new object[cMnuMydoc.Items.Count];
                HandleEvents();
                addRepositoryItems();
                DisplayMyDocumentDetails();
                InitailOperation();
                // The date editor shows date and time joined by a space, the same pattern
                // FormatDateTimeColumns uses for CREATED_ON.
                repositoryItemDateEdit1.DisplayFormat.FormatString = oTools.sLocalDateFormat + " " + oTools.sLocalTimeFormat;
                ConfigureSearchMenu();
                if (iDocId > 0)
                {
                    GridColumn gcDocId = gridView1.Columns["IDOC_ID"];
                    // LocateByDisplayText searches from row 0 and returns
                    // GridControl.InvalidRowHandle, which is Int32.MinValue, when nothing matches;
                    // a missing IDOC_ID column maps to the same value. Example: an iDocId of 57
                    // looks for a cell displaying "57".
                    int iHandle = gcDocId == null ? Int32.MinValue : gridView1.LocateByDisplayText(0, gcDocId, iDocId.ToString());
                    if (iHandle != Int32.MinValue)
                    {
                        // The old selection is cleared so that the requested document ends up as
                        // the only selected row and the focused one.
                        gridView1.ClearSelection();
                        gridView1.FocusedRowHandle = iHandle;
                        gridView1.SelectRow(iHandle);
                    }
                }
                cMnuMydoc.Hide();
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

        private void frmMyDocumentWorkspace_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Removes ChangeCheckIn from the shared oTools.oRefreshCheckOutStatus delegate, so
                // the shared Tools object no longer calls into a closed form; removing a handler
                // that was never added has no effect. The navigator group is then disposed and
                // cleared.
                oTools.oRefreshCheckOutStatus -= new Shared.Tools.RefreshCheckOutStatus(ChangeCheckIn);
                if (monbgDetail != null)
                {
                    monbgDetail.Dispose();
                    monbgDetail = null;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmMyDocumentWorkspace_FormClosing", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// The navigator group of the workspace's operations in the shell's module bar, with the view label.
        /// </summary>
        public void AddMenuItem()
        {
            // Adds the workspace's command group to the shell's module bar once; a missing module
            // bar or an existing group makes the call return at once, so repeated calls add
            // nothing. Each item is made by NewNavItem, and all links go into the group in the
            // order created. The group is added expanded, and the view label is docked under
            // tsFindTask's parent.
            try
            {
                if (monbCtrl == null || monbgDetail != null)
                    return;
                monbgDetail = new NavBarGroup();
                monbgDetail.Name = "nbgMyDocWS_Details";
                monbgDetail.Caption = "My documents";
                List<NavBarItemLink> lLinks = new List<NavBarItemLink>();
                monbiAddSingleDoc = NewNavItem("nbiMyDocAddSingle", "Add document", tsmSingleDocument_Click, lLinks);
                monbiAddMultipleDoc = NewNavItem("nbiMyDocAddMultiple", "Add multiple documents", tsmMultipleDocument_Click, lLinks);
                monbiWrenchDoc = NewNavItem("nbiMyDocAddFromDocument", "Add from a document", tsmWrenchDocuments_Click, lLinks);
                monbiWrenchTemplate = NewNavItem("nbiMyDocAddFromTemplate", "Add from a template", tsmWrenchTemplates_Click, lLinks);
                monbiShowDetails = NewNavItem("nbiMyDocShowDetails", "Show details", showDetailsToolStripMenuItem1_Click, lLinks);
                monbiView = NewNavItem("nbiMyDocView", "View", viewDocumentToolStripMenuItem_Click, lLinks);
                monbiOpenWith = NewNavItem("nbiMyDocOpenWith", "Open with", tsmOpenWith_Click, lLinks);
                monbiCheckOut = NewNavItem("nbiMyDocCheckOut", "Check out", CheckoutMydoc_Click, lLinks);
                monbiCheckIn = NewNavItem("nbiMyDocCheckIn", "Check in", CheckInMyDoc_Click, lLinks);
                monbiReplace = NewNavItem("nbiMyDocReplace", "Replace", replaceMyDoc_Click, lLinks);
                monbiCopy = NewNavItem("nbiMyDocCopy", "Copy", coypyDocumentToolStripMenuItem_Click, lLinks);
                monbiUpdateDocDetails = NewNavItem("nbiMyDocUpdateProperties", "Update properties", updateDocumentPropertiesToolStripMenuItem_Click, lLinks);
                monbiRelease = NewNavItem("nbiMyDocRelease", "Release", tsmReleaseDocs_Click, lLinks);
                monbiRoute = NewNavItem("nbiMyDocRoute", "Route", tsmRoute_Click, lLinks);
                monbiAssignWorkFlow = NewNavItem("nbiMyDocAssignWorkflow", "Assign workflow", assignWorkflowToolStripMenuItem_Click, lLinks);
                monbiShowWorkflow = NewNavItem("nbiMyDocShowWorkflow", "Show workflow", tsmShowWorkflow_Click, lLinks);
                monbiAttachment = NewNavItem("nbiMyDocAttachments", "Attachments", attachmentsToolStripMenuItem_Click, lLinks);
                monbiMarkup = NewNavItem("nbiMyDocMarkups", "Markups", markupsToolStripMenuItem_Click, lLinks);
                monbiCommentFile = NewNavItem("nbiMyDocComments", "Comment files", commentFilesToolStripMenuItem_Click, lLinks);
                monbiSquadCheckFile = NewNavItem("nbiMyDocSquadCheck", "Squad check comments", squadCheckCommentToolStripMenuItem_Click, lLinks);
                monbiCopySpector = NewNavItem("nbiMyDocCopySpecter", "Copy specter", copySpecterToolStripMenuItem_Click, lLinks);
                monbiSpectorFile = NewNavItem("nbiMyDocSpecterFile", "Specter file", specterFileToolStripMenuItem_Click, lLinks);
                monbiSendMail = NewNavItem("nbiMyDocSendMail", "Send mail", tsmSendMail_Click, lLinks);
                monbiExplandAll = NewNavItem("nbiMyDocExpandAll", "Expand all", tsmExpandAll_Click, lLinks);
                monbiCollapseAll = NewNavItem("nbiMyDocCollapseAll", "Collapse all", tsmCollapseAll_Click, lLinks);
                monbiClearDoc = NewNavItem("nbiMyDocClear", "Clear list", tsmClearDocs_Click, lLinks);
                monbgDetail.ItemLinks.AddRange(lLinks.ToArray());
                monbCtrl.Groups.Add(monbgDetail);
                monbgDetail.Expanded = true;
                lblSelectedView = new Label();
                lblSelectedView.Text = "Workspace View: Default View";
                lblSelectedView.AutoSize = true;
                lblSelectedView.Dock = DockStyle.Bottom;
                tsFindTask.Parent.Controls.Add(lblSelectedView);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AddMenuItem", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Creates one navigator item, registers it in the module bar's item collection and adds a
        /// link for it to lLinks; the group receives all links later in one AddRange. The lambda
        /// forwards the nav bar's sender and link arguments to the given EventHandler, so the same
        /// handlers serve both the context menu and the navigator.
        /// </summary>
        private NavBarItem NewNavItem(string sName, string sCaption, EventHandler oClick, List<NavBarItemLink> lLinks)
        {
            NavBarItem oItem = new NavBarItem();
            oItem.Name = sName;
            oItem.Caption = sCaption;
            oItem.LinkClicked += (s, e) => oClick(s, e);
            monbCtrl.Items.Add(oItem);
            lLinks.Add(new NavBarItemLink(oItem));
            return oItem;
        }

        /// <summary>
        /// The list is reloaded between SaveTemporaryLayout and LoadTemporaryLayout, and errors on
        /// this path are swallowed.
        /// </summary>
        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                SaveTemporaryLayout();
                DisplayMyDocumentDetails();
                LoadTemporaryLayout();
            }
            catch { }
        }

        private void tsbClose_Click(object sender, EventArgs e)
        {
            try
            {
                // When the form is hosted in a parent form, that parent is closed instead of this
                // form.
                if (this.ParentForm != null)
                    this.ParentForm.Close();
                else
                    this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void tsbHelp_Click(object sender, EventArgs e)
        {
            try
            {
                oTools.ShowHelp_Event();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsbHelp_Click", this.Name, " Document");
                }
                catch { }
            }
        }

        private void tsmView_DropDownOpening(object sender, EventArgs e)
        {
        }

        private void spltMain_Panel1_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps iSpltDistance equal to the splitter position each time the left panel is
                // resized.
                iSpltDistance = spltMain.SplitterDistance;
            }
            catch { }
        }

        private void gridView1_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            try
            {
                // Each selection change re-evaluates the row commands; with the preview on, the
                // workflow pane is also refreshed for the new selection.
                EnableControls(gridView1.SelectedRowsCount > 0);
                if (iWSPreview == 1)
                    ShowWorkflowPane();
            }
            catch { }
        }

        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            // A double-click runs Show details with the grid's sender and arguments.
            showDetailsToolStripMenuItem1_Click(sender, e);
        }
        #endregion

        #region Menu operations
        /// <summary>
        /// Views one document. Nothing happens with no selection or when the focused view is not a
        /// GridView, and more than one selected row shows M_2644 instead. The IDOC_ID comes from
        /// the selected row's data.
        /// </summary>
        private void viewDocumentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                GridView oView = grdMyDoc.FocusedView as GridView;
                if (oView == null || oView.SelectedRowsCount == 0)
                    return;
                if (oView.SelectedRowsCount > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DataRow drRow = oView.GetDataRow(oView.GetSelectedRows()[0]);
                if (drRow != null)
                    ViewFile(Convert.ToInt32(drRow["IDOC_ID"].ToString()));
            }
            catch { }
        }

        private void CheckInMyDoc_Click(object sender, EventArgs e)
        {
            checkInDocToolStripMenutem_Click(sender, e);
        }

        private void CheckoutMydoc_Click(object sender, EventArgs e)
        {
            checkOutDocToolStripMenuItem_Click(sender, e);
        }

        private void replaceMyDoc_Click(object sender, EventArgs e)
        {
            replaceToolStripMenuItem_Click(sender, e);
        }

        private void coypyDocumentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            copyDocumentToolStripMenuItem_Click(sender, e);
        }

        private void tsmWrenchDocuments_Click(object sender, EventArgs e)
        {
            tsmSingleWrenchDoc_Click(sender, e);
        }

        private void tsmWrenchTemplates_Click(object sender, EventArgs e)
        {
            tsmSingleWrenchTemplate_Click(sender, e);
        }

        /// <summary>
        /// Opens the document in another program once DocumentTools.CheckRightForOpenWith returns
        /// 1; otherwise M_3795 is shown. The id is parsed from the focused row's displayed IDOC_ID,
        /// and a text that doesn't parse, or an id below 1, ends the handler.
        /// </summary>
        private void tsmOpenWith_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                GridView oView = grdMyDoc.FocusedView as GridView;
                if (oView == null || oView.SelectedRowsCount == 0)
                    return;
                if (oView.SelectedRowsCount > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                int iDocID = -1;
                int.TryParse(oView.GetFocusedRowCellDisplayText("IDOC_ID").ToString(), out iDocID);
                if (iDocID < 1)
                    return;
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                if (oDocumentTools.CheckRightForOpenWith(iDocID, -1, -1, ref sErr) != 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3795"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                oDocumentTools.DocumentOpenWith(iDocID, -1, -1, ref sErr);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmOpenWith_Click", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Collects the selection through GetGridsSelectedObjectsAndGroupedObjects keyed on IDOC_ID
        /// and mails a copy of the first resulting table through SendDocMail. An exception is
        /// raised only when the result is not 1 and a message came back; it is logged without being
        /// shown.
        /// </summary>
        private void tsmSendMail_Click(object sender, EventArgs e)
        {
            string sReturnMessage = string.Empty;
            DataSet dsDocuments = new DataSet();
            try
            {
                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                oDocTool.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdMyDoc.FocusedView, "IDOC_ID", ref dsDocuments, "");
                if (dsDocuments == null || dsDocuments.Tables.Count == 0)
                    return;
                DocumentTools oDoc = new DocumentTools(ref oTools);
                if (oDoc.SendDocMail(dsDocuments.Tables[0].Copy(), ref sReturnMessage) != 1 && sReturnMessage.Length > 0)
                    throw new Exception(sReturnMessage);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SendMail", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// The selected document's details opened on one of its associated lists.
        /// </summary>
        private void ShowSelectedDocDetails(int iAssociatedDisplayMode)
        {
            // Shared by the attachment, markup, comment-file, squad-check and specter commands.
            // The first selected row's IDOC_ID opens the modal details dialog on the requested
            // list, and the workspace list reloads only after the dialog closes.
            try
            {
                GridView oView = grdMyDoc.FocusedView as GridView;
                if (oView == null || oView.SelectedRowsCount == 0)
                    return;
                DataRow drRow = oView.GetDataRow(oView.GetSelectedRows()[0]);
                if (drRow == null)
                    return;
                ShowMyDocDetails(Convert.ToInt32(drRow["IDOC_ID"].ToString()), iAssociatedDisplayMode);
                DisplayMyDocumentDetails();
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

        private void attachmentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSelectedDocDetails(RT_Assoicated_Display_Mode.ATTACHMENTS);
        }

        private void markupsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSelectedDocDetails(RT_Assoicated_Display_Mode.MARKUPS);
        }

        private void commentFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSelectedDocDetails(RT_Assoicated_Display_Mode.COMMENTS);
        }

        private void squadCheckCommentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSelectedDocDetails(RT_Assoicated_Display_Mode.SQUADCHECK);
        }

        private void specterFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSelectedDocDetails(RT_Assoicated_Display_Mode.SPECTER);
        }

        private void copySpecterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsmCopySpecter_Click(sender, e);
        }

        private void tsmShowWorkflow_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                GridView oView = grdMyDoc.FocusedView as GridView;
                if (oView == null || oView.SelectedRowsCount == 0)
                    return;
                if (oView.SelectedRowsCount > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DataSet ds = new DataSet();
                // DataSet.Merge with the single row copies that row and its table schema into a
                // new data set, which is handed to Workflow.CommonSearch.ShowWorkFlow with
                // DefaultWorkflowTab.Routing.
                ds.Merge(new DataRow[] { oView.GetDataRow(oView.GetSelectedRows()[0]) });
                Workflow.CommonSearch oCommonSearch = new Workflow.CommonSearch(ref oTools);
                oCommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Routing, ds, ref sErr);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmShowWorkflow_Click", this.Name, "MyDocumentWorkspace");
                }
                catch { }
            }
        }

        /// <summary>
        /// Assigns workflows to every collected document. ERROR_MSG is added to the copied table
        /// when missing, before the table goes by reference to AssignWorkflow with false. A result
        /// other than 1 raises an exception only when sErr has text; the message is then shown and
        /// the list is not reloaded, while a failure with empty sErr still reloads.
        /// </summary>
        private void assignWorkflowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            DataSet dsSelected = new DataSet();
            try
            {
                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                oDocTool.GetGridsSelectedObjectsAndGroupedObjects((GridView)grdMyDoc.FocusedView, "IDOC_ID", ref dsSelected, "");
                if (dsSelected == null || dsSelected.Tables.Count == 0 || dsSelected.Tables[0].Rows.Count == 0)
                    return;
                DataTable dtDocs = dsSelected.Tables[0].Copy();
                if (!dtDocs.Columns.Contains("ERROR_MSG")) dtDocs.Columns.Add("ERROR_MSG", typeof(string));
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                if (oDocTools.AssignWorkflow(ref dtDocs, false, ref sErr) != 1 && sErr.Trim().Length > 0)
                    throw new Exception(sErr);
                DisplayMyDocumentDetails();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "assignWorkflowToolStripMenuItem_Click", this.Name, "MyDocumentWorkspace");
                }
                catch { }
            }
        }

        /// <summary>
        /// The three transmittal commands differ only in the category passed to CreateTransmittal:
        /// general, release for review, or final release.
        /// </summary>
        private void tsmGeneral_Click(object sender, EventArgs e)
        {
            CreateTransmittal(Shared.Enumerators.Transmittal.TransmittalCategory.General);
        }

        private void tsmRelease_Click(object sender, EventArgs e)
        {
            CreateTransmittal(Shared.Enumerators.Transmittal.TransmittalCategory.ReleaseForReview);
        }

        private void tsmFinalRelease_Click(object sender, EventArgs e)
        {
            CreateTransmittal(Shared.Enumerators.Transmittal.TransmittalCategory.FinalRelease);
        }

        /// <summary>
        /// Empties the list shown; the next refresh reads it again.
        /// </summary>
        private void tsmClearDocs_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the rows held in memory are removed. The grid, bound to this table's
                // DefaultView, is refreshed, and the row commands are disabled because no row
                // remains to be selected.
                if (oDsMyDocCount != null && oDsMyDocCount.Tables.Count > 0)
                    oDsMyDocCount.Tables[0].Rows.Clear();
                gridView1.RefreshData();
                EnableControls(false);
            }
            catch { }
        }

        /// <summary>
        /// Expand and collapse act on every group of gridView1; with no grouping they change
        /// nothing.
        /// </summary>
        private void tsmExpandAll_Click(object sender, EventArgs e)
        {
            try
            {
                gridView1.ExpandAllGroups();
            }
            catch { }
        }

        private void tsmCollapseAll_Click(object sender, EventArgs e)
        {
            try
            {
                gridView1.CollapseAllGroups();
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Reads the user's documents again and binds them, with the advanced and custom columns of the
        /// current view.
        /// </summary>
        public void DisplayMyDocumentDetails()
        {
            string sCustomFields = string.Empty;
            string sCustomJoinQuery = string.Empty;
            try
            {
                // RemoveCustomCharFields runs on every reload, in both view modes, before the
                // column set is chosen.
                RemoveCustomCharFields();
                if (iAdvancedView == 1)
                {
                    DisplayAdvancedViewColumns();
                    // Whatever columns grdlstcl holds after ReadCustomChar are appended to
                    // gridView1; a null or empty list adds none.
                    ReadCustomChar(ref sCustomFields, ref sCustomJoinQuery);
                    if (grdlstcl != null && grdlstcl.Count > 0)
                        gridView1.Columns.AddRange(grdlstcl.ToArray());
                }
                else
                    HideAdvancedViewColumns();
                // CountMyDocuments returns -1 on failure; the row commands are then disabled and
                // the grid keeps its previous source. A successful fetch with no rows returns 0
                // and is bound as an empty list.
                int iCount = CountMyDocuments(null);
                if (iCount < 0 || oDsMyDocCount == null || oDsMyDocCount.Tables.Count == 0)
                {
                    EnableControls(false);
                    return;
                }
                // The grid is bound to the first table's DefaultView, the same table that
                // tsmClearDocs_Click empties.
                grdMyDoc.DataSource = oDsMyDocCount.Tables[0].DefaultView;
                EnableControls(gridView1.SelectedRowsCount > 0);
                // The shell receives the row count with REF_MY_DOCUMENT; for example, 42 fetched
                // rows send 42.
                oTools.RefreshWorkspace_Event(Shared.Tools.RefreshWS.REF_MY_DOCUMENT, iCount, 0, 0, false);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DisplayMyDocumentDetails", this.Name, "Document");
                }
                catch { }
            }
        }
    }
}
