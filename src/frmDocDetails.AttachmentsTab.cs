/*
 * Works out which checkout options the details form's nav bar shows, fills the revision tree,
 * opens the attachments tab and binds the reference-document tree. ShowOtherOptions compares the
 * loaded document's checkout user and machine with the current login and computer, and only on a
 * match reads visibility settings from the nav bar item data. FillRevLCS loads every revision into
 * xtlDocRev, focuses one node, then calls ShowAssociatedDocuments and GetCachedOperation in that
 * order. ShowRefDocDetails rebuilds oDsRefDocDetails from the reference table, keeping only the
 * latest revision unless chkAllRevisions is checked, and binds xtlRD only when iFocusedAssoType is
 * -1.
 */
using System;
using System.Windows.Forms;
using System.Data;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Utilities;
using WMsg;

namespace Document
{
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        #region "Private functions"

        private void ShowOtherOptions()
        {
            try
            {
                // Access starts as granted, so when no document row is loaded the custom nav bar
                // items are still read and applied.
                bool bIsUserHavingAccess = true;
                if (oDocDetails != null && oDocDetails.Tables.Count != 0 && oDocDetails.Tables[0].Rows.Count != 0)
                {
                    // Access is denied when COUT_BY is null or empty, or when it differs from the
                    // login name after trimming and upper-casing, or when COUT_MCID differs from
                    // this computer's name. For example, COUT_BY "abc " with login "ABC" matches,
                    // but a different machine still denies access.
                    if ((oDocDetails.Tables[0].Rows[0]["COUT_BY"] == System.DBNull.Value || oDocDetails.Tables[0].Rows[0]["COUT_BY"].ToString().Length <= 0 || oDocDetails.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().ToUpper().Equals(oTools.LoginName.Trim().ToUpper()) == false) || oDocDetails.Tables[0].Rows[0]["COUT_MCID"].ToString().Trim().ToUpper().Equals(SystemInformation.ComputerName.ToString().Trim().ToUpper()) == false)
                        bIsUserHavingAccess = false;
                }

                if (bIsUserHavingAccess == false)
                {
                    // When any of the three checkout items is visible, only the open-file and
                    // open-folder items are hidden; the undo-checkout item keeps its current
                    // visibility.
                    if ((navBarItemOpenCheckedOutFile.Visible == true || navBarItemOpenContainingFolder.Visible == true)
                        || navBarItemUndoCheckout.Visible == true)
                    {
                        navBarItemOpenCheckedOutFile.Visible = false;
                        navBarItemOpenContainingFolder.Visible = false;
                    }

                    // The group is hidden only once it has no visible item links left.
                    if (navBarGroupOtherOptions.VisibleItemLinks.Count <= 0)
                    {
                        navBarGroupOtherOptions.Visible = false;
                    }
                }
                else
                {
                    string strErrMsg = string.Empty;
                    DataSet dsNavbarItems = new DataSet();
                    DocumentTools oDocumentTools = new DocumentTools(ref oTools);

                    // A return value below 1 counts as an error only when a message came back;
                    // with an empty message the code goes on and uses whatever the dataset holds.
                    if (oDocumentTools.GetCustomNavbarItems(ref this.navBarControl1, ref dsNavbarItems, "frmDocDetails", "Document", 0, ref strErrMsg) < 1)
                    {
                        if (strErrMsg.Length > 0)
                            throw new Exception(strErrMsg);
                    }
                    if (dsNavbarItems != null && dsNavbarItems.Tables.Count > 0 && dsNavbarItems.Tables[0].Rows.Count > 0)
                    {
                        // Each lookup keeps rows with VISIBLE = 1 and the control's name passed
                        // through CompileSQL. A match only makes an item visible; a missing row
                        // leaves its visibility as it was.
                        DataRow[] drOpenChkOutFile = dsNavbarItems.Tables[0].Select("VISIBLE = 1 AND  MENU_ITEM_NAME = '" + oTools.CompileSQL(navBarItemOpenCheckedOutFile.Name) + "'");
                        if (drOpenChkOutFile != null && drOpenChkOutFile.Length != 0)
                            navBarItemOpenCheckedOutFile.Visible = true;
                        drOpenChkOutFile = dsNavbarItems.Tables[0].Select("VISIBLE = 1 AND  MENU_ITEM_NAME = '" + oTools.CompileSQL(navBarItemOpenContainingFolder.Name) + "'");
                        if (drOpenChkOutFile != null && drOpenChkOutFile.Length != 0)
                            navBarItemOpenContainingFolder.Visible = true;
                        drOpenChkOutFile = dsNavbarItems.Tables[0].Select("VISIBLE = 1 AND  MENU_ITEM_NAME = '" + oTools.CompileSQL(navBarItemUndoCheckout.Name) + "'");
                        if (drOpenChkOutFile != null && drOpenChkOutFile.Length != 0)
                            navBarItemUndoCheckout.Visible = true;

                        // The group is matched on NAVBAR_GROUP_NAME rather than MENU_ITEM_NAME. A
                        // match both shows the group and expands it.
                        drOpenChkOutFile = dsNavbarItems.Tables[0].Select("VISIBLE = 1 AND  NAVBAR_GROUP_NAME = '" + oTools.CompileSQL(navBarGroupOtherOptions.Name) + "'");
                        if (drOpenChkOutFile != null && drOpenChkOutFile.Length != 0)
                        {
                            navBarGroupOtherOptions.Visible = true;
                            navBarGroupOtherOptions.Expanded = true;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // If logging fails, that failure is swallowed, so an error here never reaches the
                // caller.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ShowOtherOptions", this.Name, "Document");
                }
                catch { }
            }
        }


        private void FillRevLCS()
        {
            string strErrMsg = string.Empty;
            string[] strArrTableName = new string[1];
            DataSet DSRevLCS = new DataSet();
            string strRevNoValue = string.Empty;
            string strLCSCode = string.Empty;
            try
            {


                // For an old revision, both halves of the union are limited to iDocRevNo. For
                // example, revision 3 adds " AND DOC_INFO_REV.INT_REV_NO =3 " and the matching
                // DOC_INFO clause.
                if (iCalledForOldRev)
                {
                    strRevNoValue = " AND DOC_INFO_REV.INT_REV_NO =" + iDocRevNo.ToString() + " ";
                    strLCSCode = " AND DOC_INFO.INT_REV_NO =" + iDocRevNo.ToString() + " ";
                }
                // The query unions the revision history with the current DOC_INFO row. STATUS_DESC
                // uses the ORDER_LCS description when one exists and falls back to the lifecycle
                // master. USER_REV_NO_VALUE falls back to REV_NO_VALUE when it is null or empty.
                // Rows are sorted by INT_REV_NO, newest first.
                strArrTableName[0] = "*,SELECT DOC_INFO_REV.REV_NO_VALUE,DOC_INFO_REV.IDOC_ID,DOC_INFO_REV.INT_REV_NO, CASE  WHEN  ORDER_LCS.STATUS_DESC IS NOT NULL THEN ORDER_LCS.STATUS_DESC ELSE LCS.STATUS_DESC END AS STATUS_DESC,  CASE ISNULL(DOC_INFO_REV.USER_REV_NO_VALUE,'') when '' then DOC_INFO_REV.REV_NO_VALUE else DOC_INFO_REV.USER_REV_NO_VALUE end as USER_REV_NO_VALUE  FROM DOC_INFO_REV LEFT JOIN LIFECYCLE_STATUS_MASTER LCS ON LCS.STATUS_CODE=DOC_INFO_REV.LCS_CODE  LEFT OUTER JOIN ORDER_LCS ON ORDER_LCS.ORDER_ID=DOC_INFO_REV.ORDER_ID AND  DOC_INFO_REV.LCS_CODE= ORDER_LCS.STATUS_CODE WHERE DOC_INFO_REV.IDOC_ID= " + iDocID.ToString() + strRevNoValue + " UNION  SELECT DOC_INFO.REV_NO_VALUE,DOC_INFO.IDOC_ID,DOC_INFO.INT_REV_NO, CASE  WHEN  ORDER_LCS.STATUS_DESC IS NOT NULL THEN ORDER_LCS.STATUS_DESC ELSE LCS.STATUS_DESC END AS STATUS_DESC, CASE ISNULL(DOC_INFO.USER_REV_NO_VALUE,'') when '' then DOC_INFO.REV_NO_VALUE else DOC_INFO.USER_REV_NO_VALUE end as USER_REV_NO_VALUE  FROM DOC_INFO LEFT JOIN LIFECYCLE_STATUS_MASTER LCS ON LCS.STATUS_CODE=DOC_INFO.LCS_CODE  LEFT OUTER JOIN ORDER_LCS ON ORDER_LCS.ORDER_ID=DOC_INFO.ORDER_ID AND  DOC_INFO.LCS_CODE= ORDER_LCS.STATUS_CODE WHERE DOC_INFO.IDOC_ID= " + iDocID.ToString() + strLCSCode + " ORDER BY INT_REV_NO DESC";
                // A negative result from GetData is turned into an exception carrying its message,
                // so the catch below shows it to the user.
                if (oTools.GetData(oTools.Native, strArrTableName, ref DSRevLCS, ref strErrMsg) < 0)
                    throw (new Exception(strErrMsg));

                if (DSRevLCS.Tables != null)
                    if (DSRevLCS.Tables[0].Rows.Count > 0)
                    {
                        // RootValue is cleared before DataSource is assigned, and the grid is
                        // rebound only when the query returned rows.
                        this.xtlDocRev.RootValue = null;
                        this.xtlDocRev.DataSource = DSRevLCS.Tables[0].DefaultView;
                        try
                        {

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

                if (xtlDocRev.Nodes.Count > 0)
                {
                    // When iRevAttachment is -1, no revision was requested. Otherwise the node
                    // whose INT_REV_NO matches is focused, and if none matches, focus stays where
                    // it was.
                    if (iRevAttachment != -1)
                    {
                        DevExpress.XtraTreeList.Nodes.TreeListNode treeListNode = xtlDocRev.FindNodeByFieldValue("INT_REV_NO", iRevAttachment);
                        if (treeListNode!= null)
                        {
                            xtlDocRev.FocusedNode = treeListNode;
                        }
                    }
                    else
                    {
                        // Because of the descending sort, the first node is the highest
                        // INT_REV_NO, which is the latest revision.
                        xtlDocRev.FocusedNode = xtlDocRev.Nodes.FirstNode;
                        xtlDocRev.MakeNodeVisible(xtlDocRev.Nodes.FirstNode);
                        xtlDocRev.Nodes.FirstNode.Selected = true;
                    }

                    // These calls run after focus is set, and only when the tree has nodes.
                    // GetCachedOperation receives strErrMsg by reference.
                    ShowAssociatedDocuments();
                    GetCachedOperation(ref strErrMsg);
                }
            }
            catch (Exception ex)
            {
                // Failures are shown to the user and then logged, and logging errors are ignored.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
            }

        }

        private void ShowAttachments()
        {
            string[] strArrTableName = new string[1];
            string strRevVersion = string.Empty; 
            // The status message and wait cursor are always reset in the finally block, even on
            // the early return.
            oTools.Msg(WMsg.MsgManager.GetMessage("9096"));
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // Don't refresh the attachments tab if it has already been visited
                if (iTabVisited_Attachments == 1 && this.IsRefAddOrRemoved == false )
                {
                    // The return still passes through finally, so the cursor and status text are
                    // restored.
                    return;
                }

                ShowAssociatedDocuments();

                // The filter is built only for old revisions. For example, iDocRevNo 2 gives " AND
                // DOC_REVNO=2".
                if (iCalledForOldRev)
                        strRevVersion  = " AND DOC_REVNO=" + iDocRevNo.ToString();
                    else
                        strRevVersion = string.Empty;
                try
                {

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                    }
                    catch
                    {
                        //do nothing
                    }
                }
                // The visited flag is set only after the body finishes, so later calls return
                // early unless IsRefAddOrRemoved is true.
                iTabVisited_Attachments = 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                strArrTableName = null;
            }
        }

        private void ShowRefDocDetails(DataTable oDtReference)
        {
            string strErrMsg = string.Empty;
            
            DataTable oDtAttachment = new DataTable();
            DataTable oAttachTable = new DataTable();
            // Rows are kept when their DOC_INT_REV_NO text equals iLatestRevision. Clone copies
            // only the schema, and the source table is not modified. For example, with latest
            // revision 4 and rows at 3, 4 and 4, two rows are imported.
            if (!chkAllRevisions.Checked)
            {
                oDtAttachment = oDtReference.Copy();
                oAttachTable = oDtAttachment.Clone();
                for (int i = 0; i < oDtAttachment.Rows.Count; i++)
                {
                    if (oDtAttachment.Rows[i]["DOC_INT_REV_NO"].ToString().Equals(this.iLatestRevision.ToString()))
                    {
                        oAttachTable.ImportRow(oDtAttachment.Rows[i]);
                        oAttachTable.AcceptChanges();
                    }
                }
            }
            // A new DataSet replaces the previous one on every call, so earlier icon columns and
            // rows are discarded.
            this.oDsRefDocDetails = new DataSet();

            if (chkAllRevisions.Checked)
            {
                // In all-revisions mode the caller's table is added itself, not a copy. It must
                // not already belong to another DataSet, because DataTableCollection.Add throws in
                // that case.
                this.oDsRefDocDetails.Tables.Add(oDtReference);
            }
            else
            {
                this.oDsRefDocDetails.Tables.Add(oAttachTable);
            }

            int iCheckOutStatus = 0;

            if (oDtReference != null && this.oDsRefDocDetails.Tables.Count > 0 &&this.oDsRefDocDetails.Tables[0].Rows.Count > 0)
            {
                // FILE_ICONS is added only if it is missing. It holds ".CHECKOUTICON" when
                // IS_CHECKEDOUT parses to 1, otherwise the upper-cased FILE_TYPE, so "pdf" becomes
                // "PDF". A value that does not parse gives 0 and falls to the file type.
                if (!this.oDsRefDocDetails.Tables[0].Columns.Contains("FILE_ICONS")) this.oDsRefDocDetails.Tables[0].Columns.Add("FILE_ICONS", typeof(string));

                for (int i = 0; i < this.oDsRefDocDetails.Tables[0].Rows.Count; i++)
                {
                    int.TryParse(this.oDsRefDocDetails.Tables[0].Rows[i]["IS_CHECKEDOUT"].ToString(), out iCheckOutStatus);
                    
                    if(iCheckOutStatus == 1)
                        this.oDsRefDocDetails.Tables[0].Rows[i]["FILE_ICONS"] = ".CHECKOUTICON";
                    else
                        this.oDsRefDocDetails.Tables[0].Rows[i]["FILE_ICONS"] = this.oDsRefDocDetails.Tables[0].Rows[i]["FILE_TYPE"].ToString().ToUpper();

                    // AcceptChanges keeps the icon edits from leaving rows marked as modified.
                    this.oDsRefDocDetails.Tables[0].AcceptChanges();
                }
            }
            
            // With any other focused association type, the table is built but xtlRD keeps its
            // current binding.
            if (iFocusedAssoType == -1)
            {
                if (!chkAllRevisions.Checked)
                {
                    // The key spans four columns, one for each document and revision pair. Setting
                    // it fails if the bound rows contain duplicate combinations.
                    oAttachTable.PrimaryKey = new DataColumn[] { oAttachTable.Columns["IDOC_ID"], oAttachTable.Columns["REF_IDOC_ID"], oAttachTable.Columns["REF_INT_REV_NO"], oAttachTable.Columns["DOC_INT_REV_NO"] };
                    this.xtlRD.RootValue = null;
                    this.xtlRD.DataSource = oAttachTable.DefaultView;
                }
                else
                {
                    oDtReference.PrimaryKey = new DataColumn[] { oDtReference.Columns["IDOC_ID"], oDtReference.Columns["REF_IDOC_ID"], oDtReference.Columns["REF_INT_REV_NO"], oDtReference.Columns["DOC_INT_REV_NO"] };
                    this.xtlRD.RootValue = null;
                    this.xtlRD.DataSource = oDtReference.DefaultView;
                }
                
            }
        }
        #endregion
    }
}
