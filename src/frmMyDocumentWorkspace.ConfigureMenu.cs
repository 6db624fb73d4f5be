/*
 * Drives the document workspace form's configurable shortcut menu, its workflow preview pane and
 * several actions on the selected grid documents. Menu layouts are rows in FORM_MENU_MSTR and
 * MENU_ITEM_DETAILS, looked up first for the logged-in user and then for the login 'WRENCH'.
 * ConfigureSearchMenu copies the live menu into objCmnu while iNoOfTimes is 1 and rebuilds the
 * menu from a layout; tsmConfigure_Click opens frmConfigureDetails on that menu and pool, then
 * raises iNoOfTimes so later passes keep the first pool. The flags iWSPreview and iIsWFPane decide
 * whether Panel2 of spltMain shows, and ShowWorkflowPane fills pnlWF with one reused
 * frmWorkspacePreview. Most grid actions read the focused view's selected rows through
 * GetGridsSelectedObjectsAndGroupedObjects keyed on IDOC_ID, and most entry points catch their own
 * exceptions and log them through oTools.ErrorLog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraEditors;
using WSecurity;
using System.Diagnostics;
using Workflow;
using Nucleus_GateWay;
using WMsg;
using System.IO;
using Utilities;
using DevExpress.XtraNavBar;

using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using System.Linq;

namespace Document
{
    public partial class frmMyDocumentWorkspace : System.Windows.Forms.Form
    {
        /// <summary>
        /// Handles the configure menu command. It loads a saved layout, puts the pooled items back
        /// on the menu and limits which items show. When no layout was found it makes sure a
        /// FORM_MENU_MSTR row exists for this user, and it then shows frmConfigureDetails modally.
        /// Errors in the load step are swallowed by the inner catch so the rest still runs; errors
        /// after that end the method silently through the outer catch.
        /// </summary>
        private void tsmConfigure_Click(object sender, EventArgs e)
        {
            
            DataSet oDsMenuItems = new DataSet();
            DataTable oTblTemp = new DataTable();
            int iLngth = cMnuMydoc.Items.Count;
            string sFormName = this.Name;
            string[] sQryArr = new string[2];
            string[] sRes = new string[2];
            string sMessage = string.Empty;
            int iRetval = -1;
            try
            {
                // This inner try covers only the load and the re-append of pooled items, so a
                // failed query or a bad cast still lets the item hiding, the master-row creation
                // and the dialog below go ahead.
                try
                {
                    oDsMenuItems = new DataSet();
                    // The first query reads this user's saved layout, which returns rows into
                    // Tables[0]. The second reads the layout stored under the login name 'WRENCH',
                    // which returns rows into Tables[1]. Only rows not denied (IS_DENIED null or
                    // 0) are taken, in MENU_ORDER order.
                    sQryArr[0] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED   FROM MENU_ITEM_DETAILS  MID " +
                              "   INNER JOIN FORM_MENU_MSTR    ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID    WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' and    FORM_NAME =  N'" + oTools.CompileSQL(sFormName) +
                              "' and    PROJECT =  N'" + oTools.CompileSQL(sProject) + "' and    MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "'  and   OBJECT =" + (int)Shared.Enumerators.ConfigureDetail.MyDocumentWorkspace + "  AND (MID.IS_DENIED is null or MID.IS_DENIED=0) ORDER BY MENU_ORDER ASC ";
                    sQryArr[1] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED   FROM MENU_ITEM_DETAILS  MID " +
                              "   INNER JOIN FORM_MENU_MSTR    ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID    WHERE LOGIN_NAME = 'WRENCH' and    FORM_NAME =  N'" + oTools.CompileSQL(sFormName) +
                              "' and    PROJECT =  N'" + oTools.CompileSQL(sProject) + "' and    MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "'  and   OBJECT =" + (int)Shared.Enumerators.ConfigureDetail.MyDocumentWorkspace + "  AND (MID.IS_DENIED is null or MID.IS_DENIED=0) ORDER BY MENU_ORDER ASC ";
                    // GetData runs both queries in one call and reports success as 1. Any other
                    // code leaves the method at once, with no message and without opening the
                    // dialog.
                    iRetval = oTools.GetData(oTools.Native, sQryArr, ref oDsMenuItems, ref sMessage);

                    if (iRetval != 1)
                    {
                        return;
                    }
                    // A null DataSet, or one with no tables, skips the choice below and is dealt
                    // with by the check after the inner try.
                    if (oDsMenuItems != null && oDsMenuItems.Tables.Count > 0)
                    {
                        if (oDsMenuItems.Tables[0].Rows.Count > 0)
                        {
                            // Whichever result has rows becomes the only table of a fresh DataSet.
                            // Later code reads Tables[0] without knowing which query it came from.
                            oTblTemp = oDsMenuItems.Tables[0].Copy();
                            // Copy returns a table that belongs to no DataSet, which is what lets
                            // it be added to a new one. The new set also drops the unused second
                            // result, so Tables.Count is 1 from here on.
                            oDsMenuItems = new DataSet();
                            oDsMenuItems.Tables.Add(oTblTemp);
                        }
                        else if (oDsMenuItems.Tables.Count > 1 && oDsMenuItems.Tables[1].Rows.Count > 0)
                        {
                            oTblTemp = oDsMenuItems.Tables[1].Copy();
                            oDsMenuItems = new DataSet();
                            oDsMenuItems.Tables.Add(oTblTemp);
                        }
                        else
                        {
                            // Neither this user nor 'WRENCH' has a layout. Only a user with admin
                            // access may go on to create one; anyone else gets M_17171 and leaves.
                            oTblTemp = null;
                            // The admin check goes by login name only. A user who passes falls
                            // through with the original DataSet, whose Tables[0] has no rows, and
                            // that is what sends the code into the master-row creation branch
                            // below.
                            WSecurity.Tools oSecTool = new WSecurity.Tools(ref oTools);
                            iRetval = oSecTool.GetAdminAccess(oTools.LoginName, ref sMessage);
                            if (iRetval != 1)
                            {
                                System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_17171"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                    }

                    // The menu holds either just one item or exactly as many items as the objCmnu
                    // snapshot. In that case every snapshot item is appended again before
                    // configuring.
                    if (cMnuMydoc.Items.Count == 1 || cMnuMydoc.Items.Count == objCmnu.Length)
                    {
                        // Items are appended in pool order, so that order is the one the dialog
                        // later works with.
                        for (int i = 0; i < objCmnu.Length; i++)
                        {
                            // ToolStripItem.ToString returns the item's Text, or the type name
                            // when Text is empty, so an untitled separator yields a string ending
                            // in ToolStripSeparator. A menu item whose own text contains
                            // "Separator" also lands in this branch.
                            string sItemType = objCmnu[i].ToString();
                            // Separators are told apart by their ToString text. If the cast does
                            // not match the real type, the catch retries with the other cast.
                            if (sItemType.Contains("Separator"))
                            {
                                try
                                {
                                    cMnuMydoc.Items.Add((ToolStripSeparator)objCmnu[i]);
                                }
                                catch (Exception) { cMnuMydoc.Items.Add((ToolStripMenuItem)objCmnu[i]); }

                            }
                            else
                            {
                                try
                                {
                                    cMnuMydoc.Items.Add((ToolStripMenuItem)objCmnu[i]);
                                }
                                catch (Exception) { cMnuMydoc.Items.Add((ToolStripSeparator)objCmnu[i]); }
                            }


                        }
                    }
                }
                catch (Exception) { }

                // The menu is hidden while items from index 5 onward are switched off, so only the
                // first five items stay shown.
                cMnuMydoc.Visible = false;
                for (int i = 5; i < cMnuMydoc.Items.Count; i++)
                {
                    cMnuMydoc.Items[i].Visible = false;
                }
                cMnuMydoc.Visible = true;

                // No layout rows reached Tables[0]. Items from index 8 onward are hidden, and a
                // fresh FORM_MENU_MSTR row is created for this user, form, menu, project and
                // object.
                if (oDsMenuItems == null || oDsMenuItems.Tables.Count < 0 || oDsMenuItems.Tables[0].Rows.Count <= 0)
                {

                    cMnuMydoc.Visible = false;
                    for (int i = 8; i < cMnuMydoc.Items.Count; i++)
                    {
                        cMnuMydoc.Items[i].Visible = false;
                    }
                    cMnuMydoc.Visible = true;

                    // The old master row for this exact key is removed first, so the insert below
                    // leaves a single master row per key. The return codes of these statements are
                    // not checked.
                    sQryArr[0] = "DELETE  FORM_MENU_MSTR WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' and  MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "' and  FORM_NAME =  N'"
                        + oTools.CompileSQL(sFormName) + "' and  PROJECT =  N'" + oTools.CompileSQL(sProject) + "' and  OBJECT=" + (int)Shared.Enumerators.ConfigureDetail.MyDocumentWorkspace;
                    iRetval = oTools.ExecuteSQL(oTools.Native, sQryArr, ref sRes, ref sMessage);

                    // The new MENU_ID comes from the NEXT_MENU_ID counter in SYS_COUNTERS. iMenuID
                    // is the id the inserted row receives.
                    iRetval = oTools.GetNextID("NEXT_MENU_ID", "SYS_COUNTERS", ref iMenuID, ref sMessage);
                    // The insert uses the same login, form, menu, project and object values as the
                    // delete above, so running this again replaces the master row instead of
                    // adding a second one. The new master row has no MENU_ITEM_DETAILS rows yet,
                    // so the inner-joined queries keep finding nothing for this user until item
                    // rows are saved under its MENU_ID.
                    sQryArr[0] = "INSERT  INTO FORM_MENU_MSTR (MENU_ID, FORM_NAME, MENU_NAME, PROJECT, LOGIN_NAME, OBJECT) VALUES   ( " + iMenuID +
                                                                    ", N'" + oTools.CompileSQL(sFormName) + "' ,  N'" + oTools.CompileSQL(sMenuName) + "' ,  N'" + oTools.CompileSQL(sProject) + "' ,  N'" + oTools.CompileSQL(oTools.LoginName) + "' ,  N'" + (int)Shared.Enumerators.ConfigureDetail.MyDocumentWorkspace + "')";
                    iRetval = oTools.ExecuteSQL(oTools.Native, sQryArr, ref sRes, ref sMessage);
                }

                // The dialog gets the live menu and the snapshot by ref, so it can change both.
                frmConfigureDetails oFrmCnfdet = new frmConfigureDetails(ref cMnuMydoc, ref objCmnu, ref oTools, ref sProject, ref sMenuName, ref sFormName, Shared.Enumerators.ConfigureDetail.MyDocumentWorkspace);
                // ShowDialog blocks until the dialog closes, so the counter change and the
                // visibility reset below run only afterwards.
                oFrmCnfdet.ShowDialog();
                // ConfigureSearchMenu takes the objCmnu snapshot only while iNoOfTimes is 1.
                iNoOfTimes++;
                cMnuMydoc.Visible = false;
                // After the dialog closes, every item is made visible again and the menu is
                // hidden.
                for (int i = 0; i < cMnuMydoc.Items.Count; i++)
                {
                    // Items hidden by the loops above become visible again here, so any later read
                    // of Items[i].Visible, such as the Details rows in ConfigureSearchMenu, sees
                    // every item as shown.
                    cMnuMydoc.Items[i].Visible = true;
                }
                // Hide closes the shortcut menu once the dialog is done.
                cMnuMydoc.Hide();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Rebuilds the shortcut menu from a stored layout. On the first pass the live items are
        /// copied into objCmnu, which then serves as the pool that the layout's SL_NO values index
        /// into. When a layout is found, every item is removed and only the rows marked visible are
        /// re-added from the pool, followed by the configure item. When neither the user nor
        /// 'WRENCH' has rows, the method returns and leaves the menu as it is. Any exception ends
        /// the method silently.
        /// </summary>
        private void ConfigureSearchMenu()
        {
            DataSet oDsMenuItems;
            DataTable oTblTemp;
            int iLngth = cMnuMydoc.Items.Count;
            string sFormName = this.Name;
            string[] sQryArr = new string[2];
            string[] sRes = new string[2];
            string sMessage = string.Empty;
            int iRetval = -1;
            try
            {
                oDsMenuItems = new DataSet();
                // The snapshot is taken only while iNoOfTimes is 1. objCmnu must be at least as
                // long as the menu's item count, or the copy throws and the whole method is
                // abandoned by the outer catch.
                if (iNoOfTimes == 1)
                {
                    for (int i = 0; i < cMnuMydoc.Items.Count; i++)
                    {
                        // The pool holds the same item objects as the menu, not copies, so
                        // removing them from the menu later does not lose them.
                        objCmnu[i] = cMnuMydoc.Items[i];
                    }
                }
                // Unlike tsmConfigure_Click, these queries do not filter on IS_DENIED. Denied rows
                // therefore still take part here.
                sQryArr[0] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED   FROM MENU_ITEM_DETAILS  MID " +
                  "   INNER JOIN FORM_MENU_MSTR    ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID    WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' and    FORM_NAME =  N'" + oTools.CompileSQL(sFormName) +
                  "' and    MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "'  and   OBJECT =" + (int)Shared.Enumerators.ConfigureDetail.MyDocumentWorkspace + "   AND PROJECT= N'" + oTools.CompileSQL(sProject) + "'  ORDER BY MENU_ORDER ASC ";
                sQryArr[1] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED   FROM MENU_ITEM_DETAILS  MID " +
                          "   INNER JOIN FORM_MENU_MSTR    ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID    WHERE LOGIN_NAME = 'WRENCH' and    FORM_NAME =  N'" + oTools.CompileSQL(sFormName) +
                          "' and    PROJECT =  N'" + oTools.CompileSQL(sProject) + "' and    MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "'  and   OBJECT =" + (int)Shared.Enumerators.ConfigureDetail.MyDocumentWorkspace + "   ORDER BY MENU_ORDER ASC ";

                // GetData fills Tables[0] from the user's query and Tables[1] from the 'WRENCH'
                // query. A result other than 1 leaves the menu unchanged.
                iRetval = oTools.GetData(oTools.Native, sQryArr, ref oDsMenuItems, ref sMessage);

                if (iRetval != 1)
                {
                    return;
                }
                if (oDsMenuItems != null && oDsMenuItems.Tables.Count > 0)
                {
                    // Unlike tsmConfigure_Click, there is no admin check here; when both results
                    // are empty the method simply returns.
                    if (oDsMenuItems.Tables[0].Rows.Count > 0)
                        oTblTemp = oDsMenuItems.Tables[0].Copy();
                    else if (oDsMenuItems.Tables.Count > 1 && oDsMenuItems.Tables[1].Rows.Count > 0)
                        oTblTemp = oDsMenuItems.Tables[1].Copy();
                    else
                        return;

                    // The single copied table goes into a fresh DataSet, so Tables[0] below holds
                    // the chosen layout's rows.
                    oDsMenuItems = new DataSet();
                    oDsMenuItems.Tables.Add(oTblTemp);
                }

                // This branch builds a Details table describing the current menu. Each row holds
                // the item name, its visibility as "1" or "0", and its position in objCmnu.
                if (oDsMenuItems == null || oDsMenuItems.Tables.Count < 0 || oDsMenuItems.Tables[0].Rows.Count <= 0)
                {
                    // iSlNo numbers separators only, starting at 1, while iSlCount numbers every
                    // pool entry from 0.
                    int iSlNo = 1;
                    int iSlCount = 0;

                    cMnuMydoc.Visible = false;
                    for (int i = 5; i < cMnuMydoc.Items.Count; i++)
                    {
                        cMnuMydoc.Items[i].Visible = false;
                    }
                    cMnuMydoc.Visible = true;

                    oDsMenuItems = new DataSet();
                    // oDtDetails is a form field, so the table built here stays reachable after
                    // the call ends.
                    oDtDetails.Columns.Add("MENU_ITEM_NAME", typeof(string));
                    oDtDetails.Columns.Add("VISIBLE", typeof(int));
                    oDtDetails.Columns.Add("SL_NO", typeof(int));
                    oDtDetails.AcceptChanges();
                    oDsMenuItems.Tables.Add(oDtDetails);
                    oDsMenuItems.AcceptChanges();
                    // The name "Details" is what the row-building loop below uses to find the
                    // table.
                    oDsMenuItems.Tables[0].TableName = "Details";
                    oDsMenuItems.AcceptChanges();

                    // iSlCount counts every item, including the skipped "Configure Menu". SL_NO
                    // therefore stays an index into objCmnu.
                    for (int i = 0; i < iLngth; i++)
                    {
                        sTmp = objCmnu[i].ToString();
                        if (sTmp != "Configure Menu")
                        {
                            // Any name containing '&' loses its first character, on the rule that
                            // the mnemonic ampersand leads the text. For example, "&Open" becomes
                            // "Open".
                            if (sTmp.Contains("&"))
                            {
                                int iLen = sTmp.Length;
                                sTmp = sTmp.Substring(1, iLen - 1);
                            }
                            // Separators are renamed in turn, so the first becomes "Separator 1",
                            // the second "Separator 2", and so on.
                            if (sTmp.Contains("Separator"))
                            {
                                string sMenuTmp = iSlNo.ToString();
                                string sSeparatorName = "Separator ";
                                sTmp = sSeparatorName + sMenuTmp;
                                iSlNo++;
                            }
                            oRowDetails = oDsMenuItems.Tables["Details"].NewRow();
                            oRowDetails["MENU_ITEM_NAME"] = sTmp;
                            if (cMnuMydoc.Items[i].Visible)
                            {
                                // VISIBLE is an int column, so the strings "1" and "0" are
                                // converted to 1 and 0 when assigned.
                                oRowDetails["VISIBLE"] = "1";
                            }
                            else
                            {
                                oRowDetails["VISIBLE"] = "0";
                            }
                            // SL_NO is the entry's index in objCmnu, which the rebuild branch
                            // below uses directly as objCmnu[iOrder].
                            oRowDetails["SL_NO"] = iSlCount;
                            oDsMenuItems.Tables["Details"].Rows.Add(oRowDetails);
                            // AcceptChanges after each row marks it unchanged, so the set carries
                            // no pending additions.
                            oDsMenuItems.AcceptChanges();
                        }
                        iSlCount++;
                    }
                }

                else
                {
                    // The last item whose text is "Configure Menu" sets iConfureIndex. If none
                    // matches, the field keeps its earlier value.
                    for (int i = 0; i < objCmnu.Length; i++)
                    {
                        if (objCmnu[i].ToString().Equals("Configure Menu"))
                        {
                            iConfureIndex = i;
                        }
                    }
                    if (oDsMenuItems.Tables[0].Rows.Count != 0)
                    {
                        // The count is taken once before removal, because Items.Count drops with
                        // each Remove.
                        int iCountMenuItems = cMnuMydoc.Items.Count;
                        // Items are removed from the end so that the remaining indexes stay valid
                        // while the loop runs.
                        for (int i = iCountMenuItems - 1; i >= 0; i--)
                        {
                            cMnuMydoc.Items.Remove(cMnuMydoc.Items[i]);
                        }
                        // Rows arrive in MENU_ORDER order from the query, so the rebuilt menu
                        // follows that order rather than the pool order. For example, rows with
                        // SL_NO 3 first and SL_NO 0 second put objCmnu[3] above objCmnu[0].
                        for (int j = 0; j < oDsMenuItems.Tables[0].Rows.Count; j++)
                        {
                            int iCheckVisible = -1;
                            int iOrder = -1;

                            // A value that fails to parse becomes 0. A bad VISIBLE value therefore
                            // hides the row, and a bad SL_NO points at objCmnu[0].
                            int.TryParse(oDsMenuItems.Tables[0].Rows[j]["VISIBLE"].ToString(), out iCheckVisible);
                            int.TryParse(oDsMenuItems.Tables[0].Rows[j]["SL_NO"].ToString(), out iOrder);
                            // Only visible rows are added, in MENU_ORDER order. For example, a row
                            // with SL_NO 3 and VISIBLE 1 adds objCmnu[3].
                            if (iCheckVisible == 1)
                            {
                                // Separator rows are recognised by the stored MENU_ITEM_NAME, such
                                // as "Separator 2", not by the item's type, and the catch covers a
                                // name and a type that disagree.
                                if (oDsMenuItems.Tables[0].Rows[j]["MENU_ITEM_NAME"].ToString().Contains("Separator"))
                                {
                                    try
                                    {
                                        cMnuMydoc.Items.Add((ToolStripSeparator)objCmnu[iOrder]);
                                    }
                                    catch (Exception)
                                    {
                                        cMnuMydoc.Items.Add((ToolStripMenuItem)objCmnu[iOrder]);
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        cMnuMydoc.Items.Add((ToolStripMenuItem)objCmnu[iOrder]);
                                    }
                                    catch (Exception)
                                    {
                                        cMnuMydoc.Items.Add((ToolStripSeparator)objCmnu[iOrder]);
                                    }
                                }
                            }
                        }
                        // The configure item is always appended last, whatever the layout says, so
                        // the layout can still be reopened.
                        cMnuMydoc.Items.Add((ToolStripMenuItem)objCmnu[iConfureIndex]);
                    }
                }
            }
            catch (Exception) { }
        }

        private void cMnuMydoc_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Toggles the preview setting and reapplies it through DispalyPreview, which updates the
        /// menu item text and opens or collapses the preview pane.
        /// </summary>
        private void tsmPreviewOnOff_Click(object sender, EventArgs e)
        {
            // The flag flips only between 0 and 1. Any other value is left as it is, but the
            // preview is still redrawn.
            if (iWSPreview == 1)
            {
                iWSPreview = 0;
            }
            else if (iWSPreview == 0)
            {
                iWSPreview = 1;
            }
            DispalyPreview();
        }

        /// <summary>
        /// Reads the cached geneology key for the caller. The key is written through the ref
        /// parameter only when GetCacheDetails reports success and returns at least one row, and
        /// the first row's CACHE_VALUE is the one used. Exceptions are shown to the user in a
        /// message box rather than logged.
        /// </summary>
        private void GetGeneologyCachedOperationOnAdd(ref int iGenoKey)
        {
            string sMessage = string.Empty;
            string[] sParseString = new string[1];
            DataSet oDsCache = new DataSet();
            int iValueFound = -1;
            cUtilities oUntMgt = new cUtilities(ref oTools);
            Shared.NucleusEnumerators.ReturnCode_Nucleus eRetCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Error;
            int iModule = -1;
            int iCacheType = -1;
            string sCacheDefaultFolder = string.Empty;
            string sCacheValue = string.Empty;
            try
            {
                // The geneology key comes from the cache for module 28 with cache type 0. iGenoKey
                // keeps its incoming value if the call fails or returns no rows.
                iModule = 28;
                iCacheType = 0;
                // sCacheDefaultFolder is passed as an empty string.
                eRetCode = oUntMgt.GetCacheDetails(ref oDsCache, iModule, iCacheType, sCacheDefaultFolder, ref sMessage);

                // The two enums are compared by their underlying value.
                if (eRetCode == (Shared.NucleusEnumerators.ReturnCode_Nucleus)Shared.Enumerators.eReturnCode.Success)
                {
                    if (oDsCache != null && oDsCache.Tables.Count > 0 && oDsCache.Tables[0].Rows.Count > 0)
                    {
                        sCacheValue = oDsCache.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
                        iGenoKey = oTools.ConvertToInt(sCacheValue);
                    }

                }

                else
                {
                    // Returning from inside try still runs the finally block below.
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // Clearing the local references in finally happens on every exit path, including
                // the early return.
                sParseString = null;
                oDsCache = null;
            }

        }

		/// <summary>
		/// Opens the checked-out file of the selected document. OpenCheckoutDocuments shows its own
		/// errors, so this catch only logs what escapes it, and a failure of the logging itself is
		/// swallowed.
		/// </summary>
		private void tsmOpenCheckoutFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenCheckoutDocuments();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmOpenCheckoutFile_Click ", this.Name, " MyDocument Workspace");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the local checked-out copy of the one selected document. The row must be checked
        /// out to the current login on this machine, and its COUT_PATH must name an existing file,
        /// before that file is started as a process. Each failure ends in a message box, either
        /// shown directly or through the catch at the end.
        /// </summary>
        private void OpenCheckoutDocuments()
        {
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdMyDoc.FocusedView;
            DataSet odsMyDocDetails = new DataSet();
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            string sQry = string.Empty;
            try
            {
                // odsMyDocDetails receives the selected rows of the focused view, keyed on
                // IDOC_ID. With nothing selected the result is empty and the method returns
                // without a message.
                oDocTools.GetGridsSelectedObjectsAndGroupedObjects(oGridView, "IDOC_ID", ref odsMyDocDetails, "");
                if (odsMyDocDetails == null || odsMyDocDetails.Tables.Count == 0 || odsMyDocDetails.Tables[0].Rows.Count == 0)
                    return;


                // Several rows with the first selected handle on a group row means a whole group
                // was chosen, which gives M_3857. Any other multi-row selection gives M_2643. Only
                // a single document is ever opened.
                if ((odsMyDocDetails != null) && (odsMyDocDetails.Tables.Count > 0) && (odsMyDocDetails.Tables[0].Rows.Count > 1) && oGridView.IsGroupRow(oGridView.GetSelectedRows()[0]))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3857"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); return;
                }

                if (odsMyDocDetails.Tables[0].Rows.Count > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2643"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information); return;
                }

                // A document opens only if COUT_BY is set and not empty and COUT_PATH is not
                // blank. Otherwise M_7898 is shown.
                if (odsMyDocDetails != null && odsMyDocDetails.Tables.Count != 0 && odsMyDocDetails.Tables[0].Rows.Count != 0 && odsMyDocDetails.Tables[0].Rows[0]["COUT_BY"] != System.DBNull.Value && !odsMyDocDetails.Tables[0].Rows[0]["COUT_BY"].ToString().Equals("") && !odsMyDocDetails.Tables[0].Rows[0]["COUT_PATH"].ToString().Trim().Equals(""))
                {
                    // The user and machine checks ignore case and surrounding spaces. A mismatch
                    // throws, and the catch below shows the message.
                    if (!odsMyDocDetails.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().ToUpper().Equals(oTools.LoginName.Trim().ToUpper()))
                        throw new ApplicationException(oTools.GetMessage("This document checked out by different user", 708105, true));
                    // COUT_MCID is matched against SystemInformation.ComputerName with the same
                    // trimming and upper-casing, so for example " pc01 " matches a machine named
                    // PC01.
                    if (!odsMyDocDetails.Tables[0].Rows[0]["COUT_MCID"].ToString().Trim().ToUpper().Equals(System.Windows.Forms.SystemInformation.ComputerName.ToString().Trim().ToUpper()))
                        throw new ApplicationException(oTools.GetMessage("This document checked out to different PC", 708105, true));
                    // The trimmed path is used both for the existence check and as the file to
                    // start.
                    string sPath = odsMyDocDetails.Tables[0].Rows[0]["COUT_PATH"].ToString().Trim();

                    int iDocType = oTools.ConvertToInt(odsMyDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString());
                    // Both branches run the same existence check, so the document type does not
                    // change the outcome.
                    if (iDocType == 1)
                    {
                        if (!System.IO.File.Exists(sPath))
                        {
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_548"), 708105, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); return;
                        }
                    }
                    else
                    {
                        if (!System.IO.File.Exists(sPath))
                        {
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_548"), 708105, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); return;
                        }
                    }
                    // With shell execution, which is the .NET Framework default, the file opens in
                    // its associated application. Close only releases the Process handle and does
                    // not end that application.
                    Process oProcess = new Process();
                    oProcess.StartInfo.FileName = sPath;
                    // If the start fails, the exception's message is shown by the catch below.
                    oProcess.Start();
                    oProcess.Close();                                      
                }
                else
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7898"), 708105, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information); return;
                }

            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Nav bar link that runs the same open as the menu command. Only the label written to the
        /// error log differs.
        /// </summary>
        private void monbiOpenCheckoutDoc_LinkClicked(object sender, EventArgs e)
        {
            try
            {
                OpenCheckoutDocuments();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "monbiOpenCheckoutDoc ", this.Name, " MyDocument Workspace");
                }
                catch { }
            }
        }

        /// <summary>
        /// Runs SendToPersonalFolder and logs anything it throws. A failure of the logging itself
        /// is swallowed.
        /// </summary>
        private void monbiSendToPersonalFolder_LinkClicked(object sender, EventArgs e)
        {

            try
            {
                SendToPersonalFolder();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "monbiSendToPersonalFolder_LinkClicked ", this.Name, " MyDocument Workspace");
                }
                catch { }
            }
        }
        /// <summary>
        /// Applies iIsWFPane to the main splitter. Showing the pane also sets iDisplayWorkflowPane
        /// to 1 and fills pnlWF through ShowWorkflowPane, and iViewFileId decides whether the
        /// splitter can move. Errors are both shown as a warning and logged.
        /// </summary>
        public void SetSplitterDistance()
        {
            try
            {
                // Only 1 shows the workflow pane. 0 and any other value collapse Panel2.
                if (iIsWFPane == 0)
                {
                    spltMain.Panel2Collapsed = true;
                    pnlWF.Visible = false;
                }
                else if (iIsWFPane == 1)
                {
                    spltMain.Panel2Collapsed = false;
                    // SplitContainer throws ArgumentOutOfRangeException when the distance falls
                    // outside what its panel minimum sizes allow. The catch then shows and logs
                    // the error, and Panel2 stays expanded because it was uncollapsed on the line
                    // above.
                    spltMain.SplitterDistance = iSpltDistance;
                    pnlWF.Visible = true;
                    iDisplayWorkflowPane = 1;
                    // ShowWorkflowPane adds content only when iWSPreview is 1 and exactly one row
                    // is selected, so the pane can be visible yet empty.
                    ShowWorkflowPane();
                    // When iViewFileId is -3 the splitter cannot be dragged.
                    if (iViewFileId == -3)
                        spltMain.IsSplitterFixed = true;
                    else
                        spltMain.IsSplitterFixed = false;
                }
                else
                {
                    spltMain.Panel2Collapsed = true;
                    pnlWF.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SetSplitterDistance", this.Name, "MyDocumentWorkspace");
                }
                catch { }
            }
        }

        /// <summary>
        /// Starts a transmittal of the selected documents in the CreateTransmittal category.
        /// CreateTransmittal logs its own errors, so this catch sees only what escapes it.
        /// </summary>
        private void tsmCreateTransmittal_Click(object sender, System.EventArgs e)
        {
            try
            {
                CreateTransmittal(Shared.Enumerators.Transmittal.TransmittalCategory.CreateTransmittal);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmCreateTransmittal_Click", this.Name, "MyDocumentWorkspace");
                }
                catch { }
            }
        }
        
        /// <summary>
        /// Runs the bulk specter copy and logs what escapes it.
        /// </summary>
        private void tsmCopySpecter_Click(object sender, EventArgs e)
        {
            try
            {
                BulkCopyDocSpecter();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmCopySpecter_Click", this.Name, "MyDocumentWorkspace");
                }
                catch { }
            }
        }
        /// <summary>
        /// Builds the column list for the workspace query and returns 1, or -1 on failure.
        /// bTrnsDetPresent is a form field that is left true when any of the seven transmittal
        /// fields is shown or grouped. On an exception, sDefaultCols keeps whatever was assigned
        /// before the failure.
        /// </summary>
        private int CheckVisibleColumnsForTransDetails(ref string sDefaultCols)
        {
            int iRetval = -1;
            try
            {
                sDefaultCols = string.Empty;
                bTrnsDetPresent = false;
                // This is the base column list. The transmittal columns are appended only when one
                // of them is shown or grouped.
                sDefaultCols = " CREATED_ON, " +
                               " DOC_STATUS_STR, IDOC_ID, INT_REV_NO,REV_NO_INDEX, DOC_NO, REV_NO_VALUE, VERSION_NO, DOC_TYPE, " +
                               " DOC_BRAND1,LCS_USER_REV_NO, DOC_DESCRIPTION, ORIGINAL_F_NAME, FILE_ID, SHEET_NO, NO_OF_SHEETS, COUT_BY, " +
                               " COUT_ON, COUT_MCID, COUT_PATH, COUT_COMMENT, CIN_COMMENT, DOC_STATUS, FILE_TYPE, MERGE_MESSAGE, ORDER_ID, " +
                               " SRV_ID,  CREATED_BY, RECIVE_BACK_ON,RECIVE_BACK_ON_STR, APPROVED_BY, APPROVED_ON, RELEASED_BY,  RELEASED_ON , " +
                               " LAST_EDITED_BY, LAST_EDITED_ON,  GENO_KEY, CODE, DOC_ORG_DESC, SHT_SIZE, SHT_DESC, GENEALOGY_STRING, " +
                               " ORDER_NO, ORDER_DESCRIPTION, ORDER_SHORT_DESCRIPTION,  COUT_STATUS ,FILE_ICONS, ASSOCIATION_STATUS, " +
                               " HAS_FILES_ATTACHED,XREF_COUNT,  REFERRED_DOC_COUNT, STATUS_DESC, CLIENT_CODE, PERCENTAGE_COMPLETED_DOC," +
                               " CLIENT_DOC_NO,VENDOR_DOC_NO,INT_APPR_STATUS_CODE,INTR_STAT_DESC,EXT_AGENCY_TRN_NO,EXT_AGENCY_TRN_RCPT_DATE," +
                               " APP_STAT_CODE,DESCRIPTION,EXPECTED_RCPT_DATE,IS_PUBLISHED,CORRESPONDANCE_TYPE,REPLY_REQUIRED," +
                               " EXPECTED_REPLY_RECEIPT_DATE,EXPECTED_REPLY_DATE,REPLAY_EXPECTED_FROM,TO_BE_REPLIED_BY,MAIL_FROM,MAIL_TO,"+
                               " REPLAY_RECEIPT_DATE,LETTER_DATE,CORR_RECEIPT_DATE ";

                
                // VisibleColumns lists the columns currently shown in the grid.
                DevExpress.XtraGrid.Columns.GridColumnReadOnlyCollection oGridColVisibleCol = gridView1.VisibleColumns;
                foreach (DevExpress.XtraGrid.Columns.GridColumn gc in oGridColVisibleCol)
                {
                    // Visible columns with a blank caption or a negative VisibleIndex are
                    // ignored.
                    if (gc.Caption.Trim() == "" || gc.VisibleIndex < 0)
                        continue;
                    // Field names are trimmed before the comparison, and the comparison is
                    // case-sensitive.
                    if (gc.FieldName.Trim().Equals("C_TRANS_REF_NO") || gc.FieldName.Trim().Equals("C_TRANS_TYPE_CODE") ||
                        gc.FieldName.Trim().Equals("C_RELEASED_ON") || gc.FieldName.Trim().Equals("T_ACKNOWLEDGE_ON") ||
                        gc.FieldName.Trim().Equals("P_TRANS_REF_NO") || gc.FieldName.Trim().Equals("P_TRANS_TYPE_CODE") ||
                        gc.FieldName.Trim().Equals("P_RELEASED_ON"))
                    { bTrnsDetPresent = true; }
                }
                // Grouped columns are checked separately, so grouping by a transmittal field also
                // pulls in the transmittal columns.
                oGridColVisibleCol = gridView1.GroupedColumns;
                foreach (DevExpress.XtraGrid.Columns.GridColumn gc in oGridColVisibleCol)
                {
                    // A grouped column can be hidden from the headers with a VisibleIndex of -1,
                    // so this loop skips only blank captions. For example, grouping by
                    // P_RELEASED_ON while its header is hidden still sets the flag.
                    if (gc.Caption.Trim() == "")
                        continue;
                    if (gc.FieldName.Trim().Equals("C_TRANS_REF_NO") || gc.FieldName.Trim().Equals("C_TRANS_TYPE_CODE") ||
                      gc.FieldName.Trim().Equals("C_RELEASED_ON") || gc.FieldName.Trim().Equals("T_ACKNOWLEDGE_ON") ||
                      gc.FieldName.Trim().Equals("P_TRANS_REF_NO") || gc.FieldName.Trim().Equals("P_TRANS_TYPE_CODE") ||
                      gc.FieldName.Trim().Equals("P_RELEASED_ON"))
                    { bTrnsDetPresent = true; }
                }
                if (bTrnsDetPresent)
                {
                    // The extra names start with a comma so that they follow the last base column,
                    // CORR_RECEIPT_DATE.
                    sDefaultCols = sDefaultCols + ", C_TRANS_REF_NO, C_TRANS_TYPE_CODE, C_RELEASED_ON, " +
                        " T_ACKNOWLEDGE_ON,P_TRANS_REF_NO, P_TRANS_TYPE_CODE, P_RELEASED_ON ";
                }
                iRetval = 1;
            }
            catch (Exception ex)
            {
                iRetval = -1;
                try
                {
                    // Errors are logged under the label "ReadVisibleColumns", and the caller gets
                    // -1.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ReadVisibleColumns", this.Name, "Document");
                }
                catch { }
            }
            return iRetval;
        }


        /// <summary>
        /// Closes the workflow route of the selected documents. The selected IDOC_IDs are used to
        /// fetch full workspace rows, and cWorkFlow.CloseRoute runs on a copy of them. On success
        /// the rows are removed from the grid and a REF_MY_DOCUMENT workspace refresh is raised. A
        /// failure from either call becomes an exception whose message is shown and logged.
        /// </summary>
        private void CloseRoute()
        {
            string sMessage = string.Empty;
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
            DataSet oDsMyDocDetails = null;
            DataSet oDsDocs = null;
            Utilities.DocumentTools oDocTools = null;
            // The flag is held at 1 for the whole call and is reset in finally, even when the call
            // fails.
            oTools.iFromSendWindow = 1;
            try
            {
                oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdMyDoc.FocusedView;
                // With no selection the method returns here, and the finally block still resets
                // iFromSendWindow.
                if (oGridView.SelectedRowsCount <= 0)
                {
                    return;
                }
                oDsMyDocDetails = new DataSet();
                oDocTools = new Utilities.DocumentTools(ref oTools);
                oDocTools.GetGridsSelectedObjectsAndGroupedObjects(oGridView, "IDOC_ID", ref oDsMyDocDetails, "");
                if ((oDsMyDocDetails != null) && (oDsMyDocDetails.Tables.Count > 0) && (oDsMyDocDetails.Tables[0].Rows.Count > 0))
                {
                    Utilities.DocumentTools oTool;
                    Workflow.cWorkFlow oWork = new Workflow.cWorkFlow(ref oTools);
                    DataTable oDtTab = new DataTable();
                    string sIdoc = string.Empty;
                    oTool = new Utilities.DocumentTools(ref oTools);
                    // The selected ids are joined into a list such as "12,15,20". A null IDOC_ID
                    // makes Field<int> throw.
                    sIdoc = string.Join(",", oDsMyDocDetails.Tables[0].AsEnumerable().Select(r => r.Field<int>("IDOC_ID")));
                    // Full workspace rows are fetched for the selected ids before the route is
                    // closed.
                    if (oTool.GetDocumentWorkspaceData(sIdoc, ref oDsDocs, ref sMessage) < 1)
                        throw new Exception(sMessage);
                    // Copy hands CloseRoute a table detached from oDsDocs. Tables[0] must exist,
                    // or the index throws into the catch.
                    oDtTab = oDsDocs.Tables[0].Copy();

                    // A result of 1 means success. Anything else is rethrown as an
                    // ApplicationException carrying sMessage, which the catch shows and logs.
                    if (oWork.CloseRoute(oDtTab, ref sMessage) == 1)
                    {
                        // HandleGridFocusedRow(true) and HandleGridFocusedRow(false) bracket the
                        // row removal and the refresh.
                        HandleGridFocusedRow(true);
                        try
                        {
                            int[] aSelectedRowHandles = null;
                            // Only the array's length is used, as the number of rows selected at
                            // this point.
                            aSelectedRowHandles = new int[oGridView.SelectedRowsCount];
                            
                            // Rows are deleted from the last selected handle down to the first, so
                            // the earlier handles stay valid after each delete.
                            for (int i = aSelectedRowHandles.Length - 1; i >= 0; i--)
                            {
                                oGridView.DeleteRow(oGridView.GetSelectedRows()[i]);
                            }
                        }
                        catch { }
                        // The refresh is raised between the save and the restore, so the restore
                        // runs against the reloaded rows.
                        oTools.RefreshWorkspace_Event((Shared.Tools.RefreshWS)Shared.Enumerators.EventEnum.REF_MY_DOCUMENT, 0, 0, 0, false);
                        HandleGridFocusedRow(false);
                    }
                    else
                        throw new ApplicationException(sMessage);
                }
            }
            catch (Exception ex)
            {
                // An empty message shows no box, but the error is still logged.
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CloseRoute", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                oGridView = null;
                oDocTools = null;
                oDsMyDocDetails = null;
                oTools.iFromSendWindow = 0;
            }
        }

        /// <summary>
        /// Adds new references for the selected documents through AddOrReferDocuments with the New
        /// type. The data set goes by ref, so the call may replace it. Errors are shown as a
        /// warning and then logged.
        /// </summary>
        private void tsmNewDocRefrence_Click(object sender, EventArgs e)
        {
            int iRetval = -1;
            string sMessage = string.Empty;
            DataSet oDsMyDocDetails = new DataSet();
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = (DevExpress.XtraGrid.Views.Grid.GridView)grdMyDoc.FocusedView;
            DocumentTools oTools1 = new DocumentTools(ref oTools);
            Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
            try
            {
                oDocTools.GetGridsSelectedObjectsAndGroupedObjects(oGridView, "IDOC_ID", ref oDsMyDocDetails, "");

                if (oDsMyDocDetails != null && oDsMyDocDetails.Tables.Count > 0 && oDsMyDocDetails.Tables[0].Rows.Count > 0)
                {
                    // An empty selection skips this call entirely.
                    iRetval = oTools1.AddOrReferDocuments(ref oDsMyDocDetails, DocumentTools.ReferenceAddType.New, ref sMessage);
                    // An error is raised only when -1 comes back with a message. Other results
                    // pass silently.
                    if (iRetval == -1 && sMessage.Length > 0)
                    {
                        throw new Exception(sMessage);
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    // Both log arguments carry ex.Message, so unlike the other handlers no stack
                    // trace is recorded.
                    oTools.ErrorLog(ex.Message.ToString(), ex.Message.ToString(), "tsmNewDocRefrence_Click", this.Name, "Document");
                }
                catch { }
            }
        }


        /// <summary>
        /// Passes the selected workspace documents to TransmittalTools under the given category,
        /// and reloads the document list when a transmittal was sent. Errors are logged without a
        /// message box.
        /// </summary>
        private void CreateTransmittal(Shared.Enumerators.Transmittal.TransmittalCategory eCategory)
        {
            bool bTransmittalSent = false;
            DataSet dsSelectedItems = new DataSet();
            try
            {
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                oDocTools.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)grdMyDoc.FocusedView, "IDOC_ID", ref dsSelectedItems, "");
                if (dsSelectedItems == null || dsSelectedItems.Tables.Count == 0 || dsSelectedItems.Tables[0].Rows.Count == 0)
                    return;
                // A single selected row with COUT_STATUS 'OUT' blocks the whole transmittal.
                if (dsSelectedItems.Tables[0].Select("COUT_STATUS = 'OUT'").Length > 0)
                {
                    MessageBox.Show("Cannot create a transmittal for a checked out document", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Every row that carries a positive ORDER_ID must share the first such row's
                // value. For example, ORDER_IDs 5, 5 and null pass, since both non-null rows match
                // 5. ORDER_IDs 5 and 7 give 1 match against 2 rows and show M_9521. Rows with no
                // order are not compared.
                DataRow[] drSelected = dsSelectedItems.Tables[0].Select("ORDER_ID IS NOT NULL AND ORDER_ID > 0");
                if (drSelected.Length > 0 && dsSelectedItems.Tables[0].Select("ORDER_ID = " + drSelected[0]["ORDER_ID"].ToString()).Length != drSelected.Length)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_9521"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                TransmittalTools oTransmittal = new TransmittalTools(ref oTools);
                oTransmittal.AddWSDocsToTransmittal(eCategory, dsSelectedItems, ref bTransmittalSent, Shared.Enumerators.Transmittal.UICalledFrom.FromDocWorkspace);
                // DisplayMyDocumentDetails reloads the list only when the call above set
                // bTransmittalSent.
                if (bTransmittalSent)
                    DisplayMyDocumentDetails();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CreateTransmittal", this.Name, "MyDocumentWorkspace");
                }
                catch { }
            }
        }

        /// <summary>
        /// Copies out the specter files of the selected documents.
        /// </summary>
        private void BulkCopyDocSpecter()
        {
            // bValue starts true and is passed by ref to ViewPermission. The permission message is
            // shown only if it is still true afterwards.
            bool bValue = true;
            string sErr = string.Empty;
            string sMsg = string.Empty;
            DataSet dstSelected = new DataSet();
            DataSet dsCantCopy = new DataSet();
            DataSet dstSpectreObjectIds = new DataSet();
            DataSet dsErrorDetails = new DataSet();
            try
            {
                Utilities.DocumentTools oDocTool = new Utilities.DocumentTools(ref oTools);
                oDocTool.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)grdMyDoc.FocusedView, "IDOC_ID", ref dstSelected, "");
                if (dstSelected == null || dstSelected.Tables.Count == 0 || dstSelected.Tables[0].Rows.Count == 0)
                    return;
                DocumentTools obDocument = new DocumentTools(ref oTools);
                // A result other than 1 stops the copy. dsCantCopy is filled by ref but is not
                // read here.
                int iRetVal = obDocument.ViewPermission(dstSelected, ref dsCantCopy, ref bValue, ref sMsg);
                if (iRetVal != 1)
                {
                    if (sMsg.Length > 0 && bValue)
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // dstSelected goes by ref and is checked for rows again afterwards, so an emptied
                // selection stops without a message.
                DocumentTools.ActionReturn iRet = obDocument.GetDocumenHavingSpectreCount(ref dstSelected, ref sMsg);
                if (iRet == DocumentTools.ActionReturn.Error)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (iRet == DocumentTools.ActionReturn.DoNotProceed || dstSelected == null || dstSelected.Tables.Count == 0 || dstSelected.Tables[0].Rows.Count == 0)
                    return;
                // GetSpectreId fills dstSpectreObjectIds, and a result of -1 stops without a
                // message.
                if (obDocument.GetSpectreId(dstSelected, ref dstSpectreObjectIds) == -1)
                    return;
                // An error is shown only when the copy does not return 1 and sErr has text. sMsg
                // and dsErrorDetails are filled but not shown.
                if (obDocument.Copy_Bulk_Specter(dstSpectreObjectIds, ref sMsg, ref dsErrorDetails, ref sErr) != 1 && sErr.Length > 0)
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "BulkCopyDocSpecter", this.Name, "MyDocumentWorkspace");
                }
                catch { }
            }
        }

        /// <summary>
        /// Applies iWSPreview to the preview menu item and the splitter. A value of 1 shows and
        /// fills the pane, while any other value collapses Panel2 and hides pnlWF.
        /// iDisplayWorkflowPane mirrors the choice.
        /// </summary>
        private void DispalyPreview()
        {
            try
            {
                if (iWSPreview == 1)
                {
                    tsmPreviewOnOff.Text = "Preview Off";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn off the preview.";
                    iDisplayWorkflowPane = 1;
                    spltMain.Panel2Collapsed = false;
                    pnlWF.Visible = true;
                    ShowWorkflowPane();
                }
                else
                {
                    tsmPreviewOnOff.Text = "Preview On";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn on the preview.";
                    iDisplayWorkflowPane = 0;
                    spltMain.Panel2Collapsed = true;
                    pnlWF.Visible = false;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DispalyPreview", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// The workflow of the selected document in the preview pane.
        /// </summary>
        private void ShowWorkflowPane()
        {
            // Shows a read-only workflow preview of the single selected row inside pnlWF. The pane
            // is emptied first, so it stays blank when preview is off, when the selection is not
            // exactly one row, or when the document has no workflow. Errors are logged only.
            bool bHasWF = false;
            int isRouted = 0;
            string sMsg = string.Empty;
            try
            {
                // Controls.Clear removes the preview form from the panel without disposing it,
                // which is why the cached ofWFPreview can be added again below.
                pnlWF.Controls.Clear();
                if (iWSPreview != 1 || gridView1.SelectedRowsCount != 1)
                    return;
                DataRow drRow = gridView1.GetDataRow(gridView1.GetSelectedRows()[0]);
                if (drRow == null)
                    return;
                DataSet dsRouting = new DataSet();
                // Merging the single row creates a table with that row's schema in dsRouting, and
                // this becomes the preview's routing data.
                dsRouting.Merge(new DataRow[] { drRow });
                // A non-numeric IDOC_ID throws here and is logged by the catch.
                int iObjectId = Convert.ToInt32(drRow["IDOC_ID"].ToString());
                Workflow.cWorkFlow oWorkflow = new Workflow.cWorkFlow(ref oTools);
                // A result of -1 from HasWorkFlow becomes an exception carrying sMsg. isRouted is
                // filled but not used here.
                if (oWorkflow.HasWorkFlow(iObjectId, "DOC", ref bHasWF, ref isRouted, ref sMsg) == -1)
                    throw new Exception(sMsg);
                if (!bHasWF)
                    return;
                // The preview form is created once and reused for as long as it is not disposed.
                if (ofWFPreview == null || ofWFPreview.IsDisposed)
                    ofWFPreview = new Workflow.frmWorkspacePreview(ref oTools);
                ofWFPreview.oDsWFRouting = dsRouting;
                ofWFPreview.iObjId = iObjectId;
                ofWFPreview.sRefNo = drRow["DOC_NO"].ToString();
                ofWFPreview.sObjType = "DOC";
                // All three action buttons are turned off, so the preview cannot send, complete or
                // close the route.
                ofWFPreview.isGuided = 0;
                ofWFPreview.bEnableSendButton = false;
                ofWFPreview.bEnableCompleteButton = false;
                ofWFPreview.bEnableCloseButton = false;
                ofWFPreview.LoadWF();
                ofWFPreview.FormBorderStyle = FormBorderStyle.None;
                // A Form must have TopLevel set to false before it can be added to another
                // control's Controls, which the panel embedding below needs.
                ofWFPreview.TopLevel = false;
                ofWFPreview.Dock = DockStyle.Fill;
                pnlWF.Controls.Add(ofWFPreview);
                ofWFPreview.Show();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowWorkflowPane", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Keeps the focused and selected documents across a reload of the list.
        /// </summary>
        private void HandleGridFocusedRow(bool bIsBeforeRefresh)
        {
            // Called with true before the grid rows change and with false afterwards. The true
            // call creates the helper on first use, keyed on IDOC_ID, and saves the view state.
            // The false call restores that state and discards the helper, so each save pairs with
            // one restore, and a false call with nothing saved does nothing.
            try
            {
                if (bIsBeforeRefresh)
                {
                    if (oGridFocusedRow == null) oGridFocusedRow = new GridViewRefreshHelper(gridView1, oTools, "IDOC_ID");
                    oGridFocusedRow.SaveViewInfo();
                }
                else
                {
                    if (oGridFocusedRow != null) oGridFocusedRow.LoadViewInfo();
                    oGridFocusedRow = null;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "HandleGridFocusedRow", this.Name, " Document");
                }
                catch { }
            }
        }
    }
}
