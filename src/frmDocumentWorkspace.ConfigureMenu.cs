/*
 * Keeps the document workspace's context menu (cmnuDocuments) in line with per-user menu settings
 * stored in the FORM_MENU_MSTR and MENU_ITEM_DETAILS tables, and handles the menu and nav-bar
 * actions that work on the rows selected in grdDocuments. ConfigureSearchMenu copies the menu's
 * items into the shared objCmnu array when iNoOfTimes is 1, then rebuilds the menu from the saved
 * rows for the current login, or from a fixed fallback login's rows when the user has none.
 * tsmConfigure_Click puts the full item set back and creates a menu header row when none is found.
 * It then opens frmConfigureDetails and bumps iNoOfTimes. The action handlers collect the selected
 * rows through Utilities.DocumentTools to open a checked-out file, reference existing documents or
 * bulk-update internal status. Check-out refresh events from oTools are marshalled onto the UI
 * thread, and the grid is redisplayed with its layout and selection restored.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

using DevExpress.Utils;
using DevExpress.XtraGrid;
using System.Timers;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using WSecurity;
using Shared;
using WMsg;
using Utilities;
using System.Collections.Generic;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid.Columns;
using System.Data.OleDb;

namespace Document
{
    /// <summary>
    /// Class for Document WorkSpace screen
    /// </summary>
    public partial class frmDocumentWorkspace : Form, IDocumentWorkspace
    {
        /// <summary>
        /// Lets the user edit which context-menu items appear and in what order. It first makes
        /// sure every snapshotted item is back in the menu and that a FORM_MENU_MSTR header exists
        /// for this login, form, project and menu. It then opens frmConfigureDetails on the live
        /// menu and the objCmnu snapshot, and afterwards shows every item again and closes the
        /// menu.
        /// </summary>
        private void tsmConfigure_Click(object sender, EventArgs e)
        {
            DataSet oDs = new DataSet();
            DataTable oDtl = new DataTable();
            int iCmnuCnt = cmnuDocuments.Items.Count;
            string sFormName = this.Name;
            // Two queries go to a single GetData call. The code below treats Tables[0] as the
            // result of Query[0] and Tables[1] as the result of Query[1].
            string[] Query = new string[2];
            string[] sCommand = new string[2];
            string sErrorMsg = String.Empty;
            int iRetVal = -1;
            try
            {
                try
                {
                    oDs = new DataSet();
                    // Reads the current login's saved items for this form, project, menu name and
                    // DocumentWorkspaceMenu object type, in MENU_ORDER sequence. Rows whose
                    // IS_DENIED is non-null and non-zero are left out. Every text value passes
                    // through oTools.CompileSQL before it is placed between quotes.
                    Query[0] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED" +
                        "   FROM MENU_ITEM_DETAILS  MID " +
                        "   INNER JOIN FORM_MENU_MSTR " +
                        "   ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                        "   WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'" +
                        " and " +
                        "   FORM_NAME =  N'" + oTools.CompileSQL(sFormName) + "'" +
                        " and " +
                        "   PROJECT =  N'" + oTools.CompileSQL(sProject) + "'" +
                        " and " +
                        "   MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "'" +
                        "  and " + "  OBJECT =" + (int)Enumerators.ConfigureDetail.DocumentWorkspaceMenu + "   AND (MID.IS_DENIED is null or MID.IS_DENIED=0)" + " ORDER BY MENU_ORDER ASC";
                    // The same query for a fixed login name, so a default layout can stand in when
                    // the user has saved nothing.
                    Query[1] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED" +
                        "   FROM MENU_ITEM_DETAILS  MID " +
                        "   INNER JOIN FORM_MENU_MSTR " +
                        "   ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                        "   WHERE LOGIN_NAME = 'WRENCH'" +
                        " and " +
                        "   FORM_NAME =  N'" + oTools.CompileSQL(sFormName) + "'" +
                        " and " +
                        "   PROJECT =  N'" + oTools.CompileSQL(sProject) + "'" +
                        " and " +
                        "   MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "'" +
                        "  and " + "  OBJECT =" + (int)Enumerators.ConfigureDetail.DocumentWorkspaceMenu + "   AND (MID.IS_DENIED is null or MID.IS_DENIED=0)" + " ORDER BY MENU_ORDER ASC";
                    // If the read fails, the method returns without showing the dialog or touching
                    // the menu.
                    iRetVal = oTools.GetData(oTools.Native, Query, ref oDs, ref sErrorMsg);
                    if (iRetVal != (int)Enumerators.ReturnType.Success)
                    {
                        return;
                    }
                    if (oDs != null)
                    {
                        if (oDs.Tables.Count > 0)
                        {
                            if (oDs.Tables[0].Rows.Count > 0)
                            {
                                // The user's own rows win. The data set is reduced to a copy of
                                // that one table, so the later checks on Tables[0] see exactly
                                // these rows.
                                oDtl = oDs.Tables[0].Copy();
                                oDs = new DataSet();
                                oDs.Tables.Add(oDtl);
                            }
                            else if (oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                            {
                                // When the user has no rows, the fallback login's rows are moved
                                // into Tables[0] in the same way.
                                oDtl = oDs.Tables[1].Copy();
                                oDs = new DataSet();
                                oDs.Tables.Add(oDtl);
                            }
                            else
                            {
                                // No configuration exists for either login. Only a user who passes
                                // GetAdminAccess may go on; anyone else gets message M_17171 and
                                // the method ends. The data set keeps its empty tables, so the
                                // check further down sees zero rows and writes a new header.
                                oDtl = null;
                                WSecurity.Tools oSecurityTools = new WSecurity.Tools(ref this.oTools);
                                iRetVal = oSecurityTools.GetAdminAccess(oTools.LoginName, ref sErrorMsg);
                                if (iRetVal != (int)Enumerators.ReturnType.Success)
                                {
                                    MessageBox.Show(MsgManager.GetMessage("M_17171"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        }
                    }
                    // A count of one means only a single item survived the last rebuild, and a
                    // count equal to objCmnu.Length means the menu holds every snapshotted item.
                    // In either case each objCmnu entry is added again in snapshot order.
                    if (cmnuDocuments.Items.Count == 1 || cmnuDocuments.Items.Count == objCmnu.Length)
                    {
                        for (int i = 0; i < objCmnu.Length; i++)
                        {
                            string Type = objCmnu[i].ToString();
                            // A separator usually has no text, so its ToString falls back to the
                            // type name, which contains "Separator". If the chosen cast fails, the
                            // catch adds the item under the other ToolStrip type.
                            if (Type.Contains("Separator"))
                            {
                                try
                                {
                                    cmnuDocuments.Items.Add((ToolStripSeparator)objCmnu[i]);
                                }
                                catch (Exception)
                                {
                                    cmnuDocuments.Items.Add((ToolStripMenuItem)objCmnu[i]);
                                }
                            }
                            else
                            {
                                try
                                {
                                    cmnuDocuments.Items.Add((ToolStripMenuItem)objCmnu[i]);
                                }
                                catch (Exception)
                                {
                                    cmnuDocuments.Items.Add((ToolStripSeparator)objCmnu[i]);
                                }
                            }
                        }
                    }
                }
                catch (Exception) { }
                // The menu is hidden while items from index 8 onward are set invisible, and then
                // shown again. The first eight items keep their current visibility.
                cmnuDocuments.Visible = false;
                for (int i = 8; i < cmnuDocuments.Items.Count; i++)
                {
                    cmnuDocuments.Items[i].Visible = false;
                }
                cmnuDocuments.Visible = true;

                // Runs when no saved rows were found for either login. Any header for this login,
                // menu, form, project and object is deleted. A new one is inserted with a MENU_ID
                // taken from the NEXT_MENU_ID counter in SYS_COUNTERS.
                if (!(oDs != null && oDs.Tables.Count >= 0) || !(oDs.Tables[0].Rows.Count > 0))
                {
                    cmnuDocuments.Visible = false;
                    for (int i = 8; i < cmnuDocuments.Items.Count; i++)
                    {
                        cmnuDocuments.Items[i].Visible = false;
                    }
                    cmnuDocuments.Visible = true;
                    Query[0] = "DELETE  FORM_MENU_MSTR" + " WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'" + " and " + " MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "'" + " and " + " FORM_NAME =  N'" + oTools.CompileSQL(sFormName) + "'" + " and " + " PROJECT =  N'" + oTools.CompileSQL(sProject) + "'" + " and " + " OBJECT=" + (int)Enumerators.ConfigureDetail.DocumentWorkspaceMenu;
                    iRetVal = oTools.ExecuteSQL(oTools.Native, Query, ref sCommand, ref sErrorMsg);
                    // GetNextID writes the new id into the iMenuID field through its ref argument,
                    // and the INSERT below uses that value.
                    iRetVal = oTools.GetNextID("NEXT_MENU_ID", "SYS_COUNTERS", ref iMenuID, ref sErrorMsg);
                    Query[0] = "INSERT  INTO FORM_MENU_MSTR (MENU_ID, FORM_NAME, MENU_NAME, PROJECT, LOGIN_NAME, OBJECT) VALUES " +
                   "  ( " + iMenuID + ", N'" + oTools.CompileSQL(sFormName) + "'" + " , " +
                   " N'" + oTools.CompileSQL(sMenuName) + "'" + " , " + " N'" + oTools.CompileSQL(sProject) + "'" + " , " + " N'" + oTools.CompileSQL(oTools.LoginName) + "'" + " , " + " N'" + (int)Enumerators.ConfigureDetail.DocumentWorkspaceMenu + "'" + ")";
                    iRetVal = oTools.ExecuteSQL(oTools.Native, Query, ref sCommand, ref sErrorMsg);
                }

                // The menu, the snapshot array and the name strings are passed by ref, so the
                // dialog works on the same objects this form uses.
                frmConfigureDetails objConfigure = new frmConfigureDetails(ref cmnuDocuments, ref objCmnu, ref oTools, ref sProject, ref sMenuName, ref sFormName,Enumerators.ConfigureDetail.DocumentWorkspaceMenu);
                objConfigure.ShowDialog();
                // iNoOfTimes counts completed dialogs. ConfigureSearchMenu takes its item snapshot
                // only while this counter equals 1.
                iNoOfTimes++;
                cmnuDocuments.Visible = false;
                // After the dialog closes, every item is made visible again and the context menu
                // is hidden.
                for (int i = 0; i < cmnuDocuments.Items.Count; i++)
                {
                    cmnuDocuments.Items[i].Visible = true;
                }
                cmnuDocuments.Visible = true;
                cmnuDocuments.Hide();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Rebuilds cmnuDocuments from the stored configuration. The saved rows give the order
        /// through MENU_ORDER, the visibility through VISIBLE and the item to show through SL_NO,
        /// an index into objCmnu. The "Configure Menu" item is always appended last. If no rows
        /// exist for the user or the fallback login, the method returns and the menu is left as it
        /// is. Exceptions are swallowed.
        /// </summary>
        private void ConfigureSearchMenu()
        {
            try
            {
                DataSet oDs;
                DataTable oDtl;

                int iCmnu = cmnuDocuments.Items.Count;
                string sFormName = this.Name;
                string[] Query = new string[2];
                string[] sTableName = new string[2];

                string sErrorMsg = String.Empty;

                int retVal = -1;


                oDs = new DataSet();
                // The first pass copies the live items into objCmnu. objCmnu therefore needs a
                // slot for each item, and later rebuilds take their ToolStripItem objects from
                // this array.
                if (iNoOfTimes == 1)
                {
                    for (int i = 0; i < cmnuDocuments.Items.Count; i++)
                    {
                        objCmnu[i] = cmnuDocuments.Items[i];
                    }
                }
                // Unlike the query in tsmConfigure_Click, these two queries do not filter on
                // IS_DENIED, so denied rows also take part in the rebuild.
                Query[0] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED" +
                    "   FROM MENU_ITEM_DETAILS  MID " +
                    "   INNER JOIN FORM_MENU_MSTR " +
                    "   ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                    "   WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'" +
                    " and " +
                    "   FORM_NAME =  N'" + oTools.CompileSQL(sFormName) + "'" +
                    " and " +
                    "   PROJECT =  N'" + oTools.CompileSQL(sProject) + "'" +
                    " and " +
                    "   MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "'" +
                    "  and " + "  OBJECT =" + (int)Enumerators.ConfigureDetail.DocumentWorkspaceMenu + "  " + " ORDER BY MENU_ORDER ASC";
                Query[1] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED" +
                    "   FROM MENU_ITEM_DETAILS  MID " +
                    "   INNER JOIN FORM_MENU_MSTR " +
                    "   ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                    "   WHERE LOGIN_NAME = 'WRENCH'" +
                    " and " +
                    "   FORM_NAME =  N'" + oTools.CompileSQL(sFormName) + "'" +
                    " and " +
                    "   PROJECT =  N'" + oTools.CompileSQL(sProject) + "'" +
                    " and " +
                    "   MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "'" +
                    "  and " + "  OBJECT =" + (int)Enumerators.ConfigureDetail.DocumentWorkspaceMenu + " " + " ORDER BY MENU_ORDER ASC ";
                retVal = oTools.GetData(oTools.Native, Query, ref oDs, ref sErrorMsg);
                if (retVal != (int)Enumerators.ReturnType.Success) return;

                // The current login's table is used when it has rows, and otherwise the fallback
                // login's table. When both are empty the method returns before anything is
                // changed.
                if (oDs != null && oDs.Tables.Count > 0)
                {
                    if (oDs.Tables[0].Rows.Count > 0)
                        oDtl = oDs.Tables[0].Copy();
                    else
                    {
                        if (oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                            oDtl = oDs.Tables[1].Copy();
                        else
                            return;
                    }
                    oDs = new DataSet();
                    oDs.Tables.Add(oDtl);
                }
                // Because of the returns above, this branch runs only when GetData left oDs null
                // or without any tables. It builds a "Details" table in the oDtDetails field that
                // describes the current items.
                if ((oDs == null || oDs.Tables.Count <= 0) || (oDs.Tables[0].Rows.Count <= 0))
                {
                    int iSlNo = 1;
                    int iSlCount = 0;
                    cmnuDocuments.Visible = false;
                    for (int i = 8; i < cmnuDocuments.Items.Count; i++)
                    {
                        cmnuDocuments.Items[i].Visible = false;
                    }
                    cmnuDocuments.Visible = true;
                    oDs = new DataSet();
                    oDtDetails.Columns.Add("MENU_ITEM_NAME", typeof(string));
                    oDtDetails.Columns.Add("VISIBLE", typeof(int));
                    oDtDetails.Columns.Add("SL_NO", typeof(int));
                    oDtDetails.AcceptChanges();
                    oDs.Tables.Add(oDtDetails);
                    oDs.AcceptChanges();
                    oDs.Tables[0].TableName = "Details";
                    oDs.AcceptChanges();

                    // Each snapshotted item except the one whose text is "Configure Menu" becomes
                    // a row. SL_NO is the item's index in objCmnu, because iSlCount also advances
                    // for the skipped item. For example, the items Open, a separator, Configure
                    // Menu and Print give the rows Open (SL_NO 0), Separator 1 (SL_NO 1) and Print
                    // (SL_NO 3).
                    for (int i = 0; i < iCmnu; i++)
                    {
                        sTmp = objCmnu[i].ToString();
                        if (sTmp != "Configure Menu")
                        {
                            // Ampersands are removed from the text, so the stored names leave out
                            // the menu's mnemonic markers.
                            sTmp = sTmp.Replace("&", "");
                            if (sTmp.Contains("Separator"))
                            {
                                // Separators have no usable text, so they are numbered in order of
                                // appearance: "Separator 1", "Separator 2" and so on.
                                string sMenuTmp = iSlNo.ToString();
                                string sMenuName = "Separator ";
                                sTmp = sMenuName + sMenuTmp;
                                iSlNo++;
                            }
                            oRowDetails = oDs.Tables["Details"].NewRow();
                            oRowDetails["MENU_ITEM_NAME"] = sTmp;
                            // VISIBLE is read from the live menu item at the same index, so
                            // cmnuDocuments and objCmnu must hold the items in the same order.
                            if (cmnuDocuments.Items[i].Visible)
                                oRowDetails["VISIBLE"] = "1";
                            else
                                oRowDetails["VISIBLE"] = "0";
                            oRowDetails["SL_NO"] = iSlCount;
                            oDs.Tables["Details"].Rows.Add(oRowDetails);
                            oDs.AcceptChanges();
                        }
                        iSlCount++;
                    }
                }
                else
                {
                    // Finds the position of "Configure Menu" in the snapshot. If more than one
                    // item matches, the last one wins. If none matches, the iConfureIndex field
                    // keeps whatever value it had before.
                    for (int i = 0; i < objCmnu.Length; i++)
                    {
                        if (objCmnu[i].ToString().Equals("Configure Menu"))
                        {
                            iConfureIndex = i;

                        }
                    }
                    if (oDs.Tables[0].Rows.Count != 0)
                    {
                        // All items are removed, working from the end, before the menu is filled
                        // again in the saved order.
                        int iTsCnt = cmnuDocuments.Items.Count;
                        for (int i = iTsCnt - 1; i >= 0; i--)
                        {
                            cmnuDocuments.Items.Remove(cmnuDocuments.Items[i]);
                        }

                        // Rows arrive in MENU_ORDER sequence, so the items are added in that
                        // order. If VISIBLE does not parse, TryParse leaves 0 and the row is
                        // skipped. If SL_NO does not parse, it becomes 0 and points at the first
                        // snapshot item.
                        for (int i = 0; i < oDs.Tables[0].Rows.Count; i++)
                        {
                            int iVisible = -1;
                            int iSlNo = -1;
                            int.TryParse(oDs.Tables[0].Rows[i]["VISIBLE"].ToString(), out iVisible);
                            int.TryParse(oDs.Tables[0].Rows[i]["SL_NO"].ToString(), out iSlNo);
                            if (iVisible == 1)
                            {
                                // An SL_NO outside the snapshot, or pointing at an empty slot, is
                                // ignored, so an out-of-date stored row simply drops out.
                                if (iSlNo < objCmnu.Length && objCmnu[iSlNo] != null)
                                {
                                    // The stored name decides which cast is tried first. The catch
                                    // retries with the other ToolStrip type.
                                    if (oDs.Tables[0].Rows[i]["MENU_ITEM_NAME"].ToString().Contains("Separator"))
                                    {
                                        try
                                        {
                                            cmnuDocuments.Items.Add((ToolStripSeparator)objCmnu[iSlNo]);
                                        }
                                        catch (Exception)
                                        {
                                            cmnuDocuments.Items.Add((ToolStripMenuItem)objCmnu[iSlNo]);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            cmnuDocuments.Items.Add((ToolStripMenuItem)objCmnu[iSlNo]);
                                        }
                                        catch (Exception)
                                        {
                                            cmnuDocuments.Items.Add((ToolStripSeparator)objCmnu[iSlNo]);
                                        }
                                    }
                                }
                            }
                        }
                        // The configure item is appended after the saved items whatever the stored
                        // rows say, so it stays in the rebuilt menu.
                        cmnuDocuments.Items.Add((ToolStripMenuItem)objCmnu[iConfureIndex]);
                    }
                }
            }
            catch (Exception) { }
        }

        private void cmnuDocuments_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows or hides the workflow pane according to iIsWFPane. A value of 1 opens the second
        /// split panel at iSpltDistance and calls ShowWorkflowPane(false). A value of 0, or any
        /// other value, collapses the panel. Errors are shown to the user and logged.
        /// </summary>
        public void SetSplitterDistance()
        {
            try
            {
                if (iIsWFPane == 0)
                {
                    spltMain.Panel2Collapsed = true;
                    pnlWF.Visible = false;
                }
                else if (iIsWFPane == 1)
                {
                    spltMain.Panel2Collapsed = false;
                    spltMain.SplitterDistance = iSpltDistance;
                    pnlWF.Visible = true;
                    ShowWorkflowPane(false);
                }
                else
                {
                    spltMain.Panel2Collapsed = true;
                    pnlWF.Visible = false;
                }

            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                     oTools.ErrorLog(Ex.ToString(), Ex.Message, "SetSplitterDistance", this.Name, "DocumentWorkspace");
                }
                catch { }
            }
        }

        private void tsmNewReference_Click(object sender, EventArgs e)
        {


        }


        /// <summary>
        /// Collects the OBJECT_ID values of the selected grid rows and passes them to
        /// AddOrReferDocuments with the Existing reference type. Nothing happens when no row is
        /// selected or the collection comes back empty.
        /// </summary>
        private void tsmExistingReference_Click(object sender, EventArgs e)
        {
            DataSet oDs = new DataSet();
            string sErrorMsg = string.Empty;
            int iRetValue = -1;
            GridView oView = null;
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref this.oTools);
            DocumentTools oTool = new DocumentTools(ref this.oTools);
            try
            {
                // The cast throws if the focused view is not a GridView. The catch below then
                // shows and logs the error.
                oView = (GridView)grdDocuments.FocusedView;
                if (oView == null) return;
                if (oView.SelectedRowsCount <= 0)
                {
                    return;
                }
                oDocTools.GetGridsSelectedObjectsAndGroupedObjects(oView, "OBJECT_ID", ref oDs, "");
                if (oDs != null)
                {
                    if (oDs.Tables.Count > 0)
                    {
                        if (oDs.Tables[0].Rows.Count > 0)
                        {
                            iRetValue = oTool.AddOrReferDocuments(ref oDs, DocumentTools.ReferenceAddType.Existing, ref sErrorMsg);
                            // A return of -1 with an error text becomes an exception, so the
                            // message reaches the user through the catch. A return of -1 with no
                            // text ends the method quietly.
                            if (iRetValue == -1)
                            {
                                if (sErrorMsg.Length > 0)
                                {
                                    throw new Exception(sErrorMsg);
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                    }
                }
                return;

            }
            catch (Exception Ex)
            {

                MessageBox.Show(Ex.Message.ToString(), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.Message.ToString(), Ex.Message.ToString(), "tsmExistingReference_Click", this.Name, "Document");
                }
                catch { }

            }

        }
        /// <summary>
        /// Creates a transmittal of the General category. Failures are only logged. The workspace
        /// refresh runs afterwards whether or not creation succeeded.
        /// </summary>
        private void tsmCreateTransmittal_Click(object sender, EventArgs e)
        {
            try
            {

                CreateTransmittal(Enumerators.Transmittal.TransmittalCategory.General);
            }
            catch (Exception Ex)
            {

                try
                {
                   oTools.ErrorLog(Ex.ToString(), Ex.Message, "tsmGenearalTransmittal_Click", this.Name, "Document");
                }
                catch { }
            }
            tsbRefresh_Click(sender, e);
        }
        private void tsmUpdateInternalResponse_Click(object sender, EventArgs e)
        {
            try
            {
                BulkUpdateInternalStatusDetails();
            }
            catch (Exception Ex)
            {

                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "Document WorkSpace");
                }
                catch { }
            }
        }
        /// <summary>
        /// Sends the selected documents to the bulk receipt-details update with the "DOI" key. At
        /// least one row must be collected. CheckAndUpdateReadStatus runs first. When more than one
        /// row is collected, every non-empty ORDER_ID must be the same.
        /// </summary>
        private void BulkUpdateInternalStatusDetails()
        {
            string sErrMsg = string.Empty;
            int iRetVal = -1;
            GridView oGridView = (GridView)grdDocuments.FocusedView;
            DataSet oDsRetData = new DataSet();
            Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools(ref this.oTools);
            try
            {
                oDocumentTools.GetGridsSelectedObjectsAndGroupedObjects(oGridView, "OBJECT_ID", ref oDsRetData, "");
                if (oDsRetData == null || oDsRetData.Tables.Count <= 0) return;
                if (oDsRetData.Tables[0].Rows.Count <= 0) return;
                
                CheckAndUpdateReadStatus();

                if (oDsRetData != null)
                {
                    if (oDsRetData.Tables.Count > 0)
                    {
                        // The first non-empty ORDER_ID becomes the reference value. For example,
                        // the ORDER_IDs 5, empty, 5 pass, while 5 and 7 show M_3909 and stop. A
                        // non-numeric ORDER_ID makes Convert.ToInt32 throw, and the outer catch
                        // then shows M_1170.
                        if (oDsRetData.Tables[0].Rows.Count > 1)
                        {
                            int iOrderId = 0;
                            foreach (DataRow orderrows in oDsRetData.Tables[0].Rows)
                            {
                                if (iOrderId == 0)
                                {
                                    if (orderrows["ORDER_ID"].ToString() != string.Empty)
                                    {
                                        iOrderId = Convert.ToInt32(orderrows["ORDER_ID"].ToString());
                                    }
                                }
                                else
                                {
                                    if (orderrows["ORDER_ID"].ToString() != string.Empty)
                                    {
                                        if (Convert.ToInt32(orderrows["ORDER_ID"].ToString()) != iOrderId)
                                        {
                                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3909"), 708000, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (oDsRetData.Tables[0].Rows.Count > 0)
                    {
                        int[] iarryObj = new int[oDsRetData.Tables[0].Rows.Count];
                        int[] iarryGuidUnguid = new int[oDsRetData.Tables[0].Rows.Count];

                        // The two parallel arrays hold one entry per row. An OBJECT_ID or
                        // GUIDED_UNGUIDED value that does not parse is stored as 0.
                        for (int i = 0; i < oDsRetData.Tables[0].Rows.Count; i++)
                        {
                            int.TryParse(oDsRetData.Tables[0].Rows[i]["OBJECT_ID"].ToString(), out iarryObj[i]);
                            int.TryParse(oDsRetData.Tables[0].Rows[i]["GUIDED_UNGUIDED"].ToString(), out iarryGuidUnguid[i]);
                        }
                        DocumentTools oReceiptDetails=new DocumentTools(ref this.oTools);
                        iRetVal = oReceiptDetails.ShowBulkUpdateReceiptDetails("DOI", iarryObj, iarryGuidUnguid, ref sErrMsg);
                        // Any result other than 1 counts as failure. sErrMsg is then shown and
                        // logged, and the method returns.
                        if (iRetVal != 1)
                        {
                            MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            try
                            {
                                oTools.ErrorLog(sErrMsg, sErrMsg, "", this.Name, "Document");
                            }
                            catch { }
                            return;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1170"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                sErrMsg = null;
                oGridView = null;
                oDocumentTools = null;
                oDsRetData = null;
            }
        }
        private void monbiInternalResponse_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {

                BulkUpdateInternalStatusDetails();
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "monbiInternalResponse_LinkClicked", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Switches iWSPreview between 0 and 1; any other value is left as it is. DispalyPreview
        /// applies the setting, and the value is then written under DOC_WS_VIEW/WS_PREVIEW in the
        /// XML configuration file in the application's startup folder.
        /// </summary>
        private void tsmPreviewOnOff_Click(object sender, EventArgs e)
        {
            if (iWSPreview == 1)
            {
                iWSPreview = 0;
            }
            else if (iWSPreview == 0)
            {
                iWSPreview = 1;
            }
            DispalyPreview();
            string sFilePath = Path.Combine(Application.StartupPath, "WrenchConfig.xml");
            string sMessage = "";
            int retVal = Shared.Manager.WriteData("DOC_WS_VIEW", "WS_PREVIEW", iWSPreview.ToString(), sFilePath, ref sMessage);
        }


        /// <summary>
        /// Fills oDsSelectedDocs with the selected objects for the caller. It returns -1 when more
        /// than one object was collected and the first selected row handle is a group row, after
        /// showing M_3857. It also returns -1 on any exception, and returns 1 otherwise. For
        /// example, a selected group row that covers three documents gives three rows and -1.
        /// </summary>
        private int CheckMultipleDocsSelected(ref DataSet oDsSelectedDocs)
        {
            try
            {
                oDsSelectedDocs = new DataSet();
                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)grdDocuments.FocusedView;
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref this.oTools);
                oDocTools.GetGridsSelectedObjectsAndGroupedObjects(oView, "OBJECT_ID", ref oDsSelectedDocs, "");

                if (oDsSelectedDocs != null && oDsSelectedDocs.Tables.Count > 0 && oDsSelectedDocs.Tables[0].Rows.Count > 1 && oView.IsGroupRow(oView.GetSelectedRows()[0]))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3857"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return -1;
                }
                return 1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        private void tsmOpenCheckOutFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenCheckoutDocuments();
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "tsmOpenCheckOutFile_Click", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the local checked-out copy of the one selected document. The copy opens only when
        /// the row's COUT_BY matches the login and COUT_MCID matches this computer's name, both
        /// compared trimmed and case-insensitively, and COUT_PATH is not empty.
        /// </summary>
        private void OpenCheckoutDocuments()
        {
            ColumnView oGridView = null;
            try
            {
                CheckAndUpdateReadStatus();
                DataSet oDs = new DataSet();
                int iRetSelectedOneDocs = CheckMultipleDocsSelected(ref oDs);
                if (iRetSelectedOneDocs != 1)
                    return;

                oGridView = grdDocuments.FocusedView as ColumnView;
                if (oGridView == null) return;
                // No selection returns quietly. More than one selected row shows M_2644 and
                // returns.
                if (oGridView.SelectedRowsCount == 0) return;
                if (oGridView.SelectedRowsCount > 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2644"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (oDs != null && oDs.Tables.Count != 0 && oDs.Tables[0].Rows.Count != 0 && oDs.Tables[0].Rows[0]["COUT_BY"] != DBNull.Value && !oDs.Tables[0].Rows[0]["COUT_BY"].ToString().Equals("") && oDs.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().ToUpper().Equals(oTools.LoginName.Trim().ToUpper()) && oDs.Tables[0].Rows[0]["COUT_MCID"].ToString().Trim().ToUpper().Equals(SystemInformation.ComputerName.ToString().Trim().ToUpper()) && !oDs.Tables[0].Rows[0]["COUT_PATH"].ToString().Trim().Equals(""))
                {
                    string sCoutpath = oDs.Tables[0].Rows[0]["COUT_PATH"].ToString().Trim();
                    int iFileComposition = oTools.ConvertToInt(oDs.Tables[0].Rows[0]["FILE_COMPOSITION"].ToString());
                    // A FILE_COMPOSITION of 1 checks the path with Directory.Exists; any other
                    // value checks it with File.Exists. If the path is missing, M_548 is shown.
                    // Otherwise Process.Start opens the path with the shell.
                    if (iFileComposition == 1)
                    {
                        if (!System.IO.Directory.Exists(sCoutpath))
                        {
                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_548"), 708105, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else
                    {
                        if (!File.Exists(sCoutpath))
                        {
                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_548"), 708105, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    Process.Start(sCoutpath);
                    return;
                }
                else if (oDs.Tables[0].Rows[0]["COUT_BY"] != DBNull.Value)
                {
                    if (!oDs.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().ToUpper().Equals(oTools.LoginName.Trim().ToUpper()))
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_8079") + "'" + oDs.Tables[0].Rows[0]["COUT_BY"].ToString().ToUpper() + "'.", 708105, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    else if (!oDs.Tables[0].Rows[0]["COUT_MCID"].ToString().Trim().ToUpper().Equals(SystemInformation.ComputerName.ToString().Trim().ToUpper()))
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_8078") + oDs.Tables[0].Rows[0]["COUT_MCID"].ToString().ToUpper() + ")", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3393"), 708105, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "OpenCheckoutDocuments", this.Name, "Document");
                }
                catch { }
            }
        }

        private void monbiOpenCheckoutDoc_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                OpenCheckoutDocuments();

            }
            catch (Exception Ex)
            {

                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "monbiOpenCheckoutDoc_LinkClicked", this.Name, "Document");
                }
                catch { }
            }

        }

        /// <summary>
        /// Subscribes ChangeCheckIn to oTools' check-out refresh event. Each call adds another
        /// subscription, so calling it twice runs the handler twice per event.
        /// </summary>
        private void HandleEvents()
        {
            try
            {
                oTools.oRefreshCheckOutStatus += new Shared.Tools.RefreshCheckOutStatus(this.ChangeCheckIn);

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Forwards the refreshed document table to ChangeCheckINStatus through a delegate. The
        /// call is synchronous.
        /// </summary>
        private void ChangeCheckIn(DataTable oDtDocuments)
        {
            try
            {
                ChangeCheckINIcon del = new ChangeCheckINIcon(ChangeCheckINStatus);
                del(oDtDocuments);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "ChangeCheckOutStatus", this.Name, "DocumentWorkspace");
                }
                catch { }
            }
        }

        /// <summary>
        /// The event can arrive off the UI thread. In that case the method re-enters itself through
        /// Invoke, which blocks the caller until the grid has been updated.
        /// </summary>
        private void ChangeCheckINStatus(DataTable oDtDocuments)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    ChangeCheckINIcon del = new ChangeCheckINIcon(ChangeCheckINStatus);
                    this.Invoke(del, new object[] { oDtDocuments });
                }
                else
                {
                    // iReloadData is set before the redisplay. The layout is saved before
                    // DisplayWorkspaceDetails and restored after it, so the rebuild of the grid
                    // does not discard the user's layout.
                    iReloadData = 1;
                    GridView oView = grdDocuments.FocusedView as GridView;
                    SaveTemporaryLayout();
                    DisplayWorkspaceDetails(oDtDocuments, false);
                    LoadTemporaryLayout();
                    sWhereCondition = "";
                    if (oView != null)
                    {
                        oView.ClearSelection();
                        // Selection and focus are restored from the rwhndLSelected and
                        // rwhndLFocused fields, which hold row handles captured elsewhere, before
                        // HandleGridFocusedRow(false) runs for the focused row.
                        if (rwhndLSelected != null)
                        {
                        foreach (int iRwhndLSelected in rwhndLSelected)
                             oView.SelectRow(iRwhndLSelected);

                            oView.FocusedRowHandle = rwhndLFocused;
                        }
                        HandleGridFocusedRow(false);
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "ChangeCheckOutStatus", this.Name, "DocumentWorkspace");
                }
                catch { }
            }
        }

        /// <summary>
        /// F5 refreshes the workspace through RefreshDocWS, and grdDocuments_KeyDown does the same,
        /// so the key works whether the form or the grid receives it.
        /// </summary>
        private void frmDocumentWorkspace_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.F5)
                {
                    RefreshDocWS();
                }
            }
            catch (Exception) { }
        }

        private void grdDocuments_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.F5)
                {
                    RefreshDocWS();
                }
            }
            catch (Exception) { }
        }
    }
}
