/*
 * Handles the reference-list form's check-in, remove, save, purge, audit and open-with actions,
 * and keeps the action buttons matched to the focused row. Every handler finds its data row the
 * same way: the first selected node's Id is used as a row index into a table copy of the tree's
 * bound DataView, and the result goes to DocumentTools or to form-level helpers. CheckInXref loads
 * the document's stored details and may rebuild the reference details from the tree. It hands
 * child reference data to DocumentTools before calling Checkin. After a successful check-in it
 * updates revision numbers, check-out markers and icon keys in the form's oDsXrefs set, then
 * rebinds and re-sorts the tree. Exceptions are shown in a message box and then logged, and a
 * failure while logging is swallowed so it never leaves the handler.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;

using Shared;
using Utilities;
using Nucleus_GateWay;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using WMsg;
using System.Timers;

namespace Document
{
    public partial class frmReferenceHandler : Form
    {
        #region checkin
        /// <summary>
        /// Removes a reference through RemoveFile. The return code and error text stay in locals,
        /// so only a thrown exception produces a message here.
        /// </summary>
        private void navBarRemove_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            int iReturn = -1;
            string szErr = string.Empty;
            try
            {
                iReturn = RemoveFile(ref szErr);
            }
            catch (Exception ex)
            {
                // The error is shown first and then logged. The empty catch around the log call
                // keeps a logging failure from escaping the click handler; the other handlers
                // follow the same pattern.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Saves the selected reference as a document through AddDocument; any exception it throws
        /// is reported by the catch below.
        /// </summary>
        private void navBarSave_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                AddDocument();
                // No local named iReturn exists in this handler, so this assigns the form member
                // and resets it to -1 once AddDocument returns without throwing.
                iReturn = -1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// CheckInXref catches and reports its own errors, so this handler needs no try block.
        /// </summary>
        private void navBarCheckIn_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            CheckInXref();
        }
        #endregion checkin

        /// <summary>
        /// Purges the selected file
        /// </summary>
        private void navBarPurge_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // Both guards throw instead of returning, so their text reaches the user through
                // the catch block below and is also logged.
                if (xtlXrefs.Nodes.Count == 0)
                    throw new Exception("No file is selected to create a document in WRENCH");
                if (xtlXrefs.Selection.Count == 0)
                    throw new Exception("Please select a file to create a document in WRENCH");


                // FILE_PATH is read from the first selected node, so with several rows selected
                // only the first is purged.
                string szFileName = (xtlXrefs.Selection[0]["FILE_PATH"]).ToString();

                // This handler passes 0 as the first argument and the audit handler passes 1. A
                // result of 1 shows the success message; any other result shows nothing.
                if (PurgeAudit(0, szFileName) == 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3096"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Audits the selected file
        /// </summary>
        private void navBarAudit_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                    // These are the same guards as in the purge handler, and their exceptions are
                    // likewise shown and logged by the catch.
                    if (xtlXrefs.Nodes.Count == 0)
                        throw new Exception("No file is selected to create a document in WRENCH");
                    if (xtlXrefs.Selection.Count == 0)
                        throw new Exception("Please select a file to create a document in WRENCH");


                    string szFileName = (xtlXrefs.Selection[0]["FILE_PATH"]).ToString();

                    if (PurgeAudit(1, szFileName) == 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_407"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }


        /// <summary>
        /// When user click on check in button then document will check in
        /// </summary>
        private void CheckInXref()
        {
            //IF IT IS A DEPENDENT REFERENCES THEN Don't DO CHECK-IN
            if (!(this.xtlXrefs.Selection.Count > 0)) return;
            if (this.xtlXrefs.Selection.Count == 1)
            {
                // A lone dependent reference is refused, but with several rows selected this check
                // is skipped and the first selected row is checked in.
                if (Convert.ToInt32(this.xtlXrefs.Selection[0]["IS_DEPENDENT"]) == 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3899"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            //Check in of a document

            string sMessage = string.Empty;
            // The -1 defaults mark "no document found yet". The revision value is replaced once
            // the stored details are parsed.
            int iIDocID = -1;
            int iSlNo = -1;
            DataRow oDRow = null;
            int iStatus = 0;
            int iRevisionNo = -1;
            DataSet oDsCheckInXrefs = new DataSet();
            DataSet oDsXrefDetails = null;
            try
            {
                // This assigns the form member, so a new DocumentTools instance is created for
                // every check-in and later calls in this method use it.
                oDocTools = new DocumentTools(ref oTools);
                // The selected node's Id is used as a row index into a fresh table copy of the
                // bound view, so this assumes node Ids follow the current view order; sorting or
                // filtering the view changes which row is read.
                oDRow = ((DataView)(this.xtlXrefs.Selection[0].TreeList.DataSource)).ToTable().Rows[this.xtlXrefs.Selection[0].Id];
                // Only rows with a positive IDOC_ID are checked in. A zero or negative id skips
                // the whole method silently, and a non-numeric value throws into the outer catch.
                if (Convert.ToInt32(oDRow["IDOC_ID"].ToString()) > 0)
                {
                    iIDocID = Convert.ToInt32(oDRow["IDOC_ID"].ToString());
                    iSlNo = Convert.ToInt32(oDRow["SL_NO"].ToString());
                    int iChild = Convert.ToInt32(oDRow["HAS_CHILD"].ToString());
                    int iIsRoot = Convert.ToInt32(oDRow["IS_ROOT"].ToString());

                    // The first row of the first table supplies the stored status and revision.
                    // The revision read here is the one from before check-in and is used later to
                    // find the rows to renumber.
                    oDocTools.Get_DocumentDetails(iIDocID, ref oDsCheckInXrefs, ref sMessage);
                    if (oDsCheckInXrefs != null && oDsCheckInXrefs.Tables.Count > 0 && oDsCheckInXrefs.Tables[0].Rows.Count > 0)
                    {
                        // TryParse writes 0 when parsing fails, so an unreadable revision becomes
                        // 0 rather than keeping the -1 set above.
                        int.TryParse(oDsCheckInXrefs.Tables[0].Rows[0]["DOC_STATUS"].ToString(), out iStatus);
                        int.TryParse(oDsCheckInXrefs.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iRevisionNo);

                        // Cleared so that text left by Get_DocumentDetails is not carried into the
                        // later calls that share this variable.
                        sMessage = string.Empty;
                        string sFilename = (xtlXrefs.Selection[0]["FILE_PATH"]).ToString();
                        if (sFilename != string.Empty)
                        {
                            // The native application is queried only for a path that exists on
                            // disk. A missing or empty path keeps the stored document details for
                            // the check-in.
                            if (File.Exists(sFilename))
                            {
                                int iIsreferenceavailable = oDocTools.GetNativeApplication(sFilename);
                                if (iIsreferenceavailable == 2)
                                {
                                    oDsXrefDetails = new DataSet();
                                    // MakeXrefDataSet prepares the target set, and the reference
                                    // set is copied so that MakeXrefDetails reads a snapshot
                                    // rather than the form's live data.
                                    MakeXrefDataSet(ref oDsXrefDetails);
                                    DataSet oDsXrefsCopy = oDsXrefs.Copy();
                                    // The selected node's SL_NO is used as the parent position
                                    // whose references are gathered into oDsXrefDetails.
                                    MakeXrefDetails(oDsXrefsCopy, int.Parse(this.xtlXrefs.Selection[0]["SL_NO"].ToString()), ref oDsXrefDetails, ref sMessage);
                                    // When the file's native application reports 2, the check-in
                                    // uses reference details rebuilt from the current tree instead
                                    // of the stored document details.
                                    oDsCheckInXrefs = oDsXrefDetails.Copy();
                                }
                            }
                        }

                        //THIS IS FOR CREATING THE CHILD RECORD OF THE DOCUMENT  
                        try
                        {
                            // The defaults of 1 do not survive a failed parse, because TryParse
                            // writes 0. For example, an empty CHILD_SL_NO gives iChildIndex 0.
                            int iParentIndex = 1;
                            int.TryParse(this.xtlXrefs.Selection[0]["SL_NO"].ToString(), out iParentIndex);
                            int iChildIndex = 1;
                            int.TryParse(this.xtlXrefs.Selection[0]["CHILD_SL_NO"].ToString(), out iChildIndex);
                            int iFetchMode = 0;
                            // Any failure in this block, such as a missing fetch-options row, is
                            // only logged. Check-in still goes ahead, and oDsXrefSet is left
                            // unassigned on this new DocumentTools instance.
                            int.TryParse(oDsFetchOptions.Tables[0].Rows[0]["FETCH_MODE"].ToString(), out iFetchMode);

                            // This local oDsXrefs shadows the field only inside this try block;
                            // the revision and marker updates below work on the field.
                            DataSet oDsXrefs = new DataSet();
                            // The field is copied only when present; otherwise MakeXrefDetails
                            // gets an empty set.
                            if (this.oDsXrefs != null)
                                oDsXrefs = this.oDsXrefs.Copy();
                            DataSet oDsXrefDetailsChld = new DataSet();
                            // Clone copies only the schema of the stored child details, so the
                            // child rows are always built fresh for this check-in.
                            if (this.oDsXrefDetailsChld != null)
                                oDsXrefDetailsChld = this.oDsXrefDetailsChld.Clone();
                            // Child reference details are built only when the fetch options say
                            // mode 1; otherwise an empty clone is passed, so Checkin receives no
                            // child rows.
                            if (iFetchMode == 1)
                            {
                                //If reference file is native file then only it will create child source data otherwise it will give error
                                MakeXrefDetails(oDsXrefs, iParentIndex, iChildIndex, ref oDsXrefDetailsChld, ref sMessage);
                            }
                            // The child set is handed to DocumentTools before Checkin and the
                            // local reference is then cleared, so DocumentTools is the only holder
                            // of it.
                            oDocTools.oDsXrefSet = oDsXrefDetailsChld;
                            oDsXrefDetailsChld = null;
                        }
                        catch (Exception e)
                        {
                            try
                            {
                                // Nothing is shown to the user here, so a failure while preparing
                                // child data is visible only in the error log.
                                oTools.ErrorLog(e.ToString(), e.Message, " CheckinXref", "frmRefernceHandler", " Document");
                            }
                            catch { }
                        }

                        // Checkin returns a value below 1 on failure. On success it continues into
                        // the revision, marker and icon updates below, which all work on the
                        // form's reference set.
                        if (oDocTools.Checkin(iIDocID, ref oDsCheckInXrefs, ref sMessage) < 1)
                        {
                            // A failed check-in with an empty message leaves the tree unchanged
                            // and shows nothing.
                            if (sMessage.Length > 0)
                            {
                                throw new Exception(sMessage);
                            }
                        }
                        else
                        {
                            #region REVISION NUMBER UPDATING PROCESS

                            //OBTAINING CURRENT REVISION NUMBER
                            if (iStatus == 3) ///PENDING APPROVAL
                            {
                                // The revision update runs only when the stored status was 3. For
                                // any other status the tree keeps its existing revision numbers.
                                DataSet oOutputReference = new DataSet();
                                string[] sReference = new string[1];
                                int iOutput = -1;
                                try
                                {
                                    sMessage = string.Empty;
                                    // This rereads the revision number held after check-in, keyed
                                    // by the integer document id.
                                    sReference[0] = "*,SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID=" + iIDocID.ToString();
                                    iOutput = oTools.GetData(oTools.Native, sReference, ref oOutputReference, ref sMessage);
                                    // A result of 1 means the query ran; any other result leaves
                                    // the tree's revision numbers unchanged.
                                    if (iOutput == 1)
                                    {
                                        int iNewRevNo = -1;
                                        if (oOutputReference != null && oOutputReference.Tables.Count > 0 && oOutputReference.Tables[0].Rows.Count > 0)
                                        {
                                            int.TryParse(oOutputReference.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iNewRevNo);
                                            // iNewRevNo stays -1 when no row came back, so nothing
                                            // is renumbered. For example, with an old revision of
                                            // 2 and a new one of 3, every FILES and XREFVIEW row
                                            // for this document with REVISION_NO 2 becomes 3.
                                            if (iNewRevNo >= 0)
                                            {
                                                DataRow[] drResults = null;

                                                //FOR FILES DATASET
                                                drResults = oDsXrefs.Tables["FILES"].Select("IDOC_ID=" + iIDocID.ToString() + " AND REVISION_NO=" + iRevisionNo.ToString());
                                                if (drResults.Length != 0)
                                                {
                                                    foreach (DataRow oDRs in drResults)
                                                    {
                                                        oDRs["REVISION_NO"] = iNewRevNo;
                                                    }
                                                    // AcceptChanges commits the edits so the rebinding
                                                    // below sees them as unchanged rows.
                                                    oDsXrefs.AcceptChanges();
                                                }

                                                //FOR XREFVIEW DATASET
                                                drResults = oDsXrefs.Tables["XREFVIEW"].Select("IDOC_ID=" + iIDocID.ToString() + " AND REVISION_NO=" + iRevisionNo.ToString());
                                                if (drResults.Length != 0)
                                                {
                                                    foreach (DataRow oDRs in drResults)
                                                    {
                                                        oDRs["REVISION_NO"] = iNewRevNo;
                                                    }
                                                    oDsXrefs.AcceptChanges();
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception exe)
                                {
                                    try
                                    {
                                        oTools.ErrorLog(exe.ToString(), exe.Message, "", this.Name, "Document");
                                    }
                                    catch { }
                                }
                                finally
                                {
                                    // Only the local references are dropped; the data already
                                    // written into the tree's set stays.
                                    oOutputReference = null;
                                    sReference = null;
                                }
                            }
                            #endregion REVISION NUMBER UPDATING PROCESS
                            //MODIFIED THE DATASET RESULT AFTER CHECK IN PROCESS

                            DataRow[] drcollection = oDsXrefs.Tables["FILES"].Select("IDOC_ID = " + iIDocID.ToString());

                            if (drcollection.Length != 0)
                            {
                                // Only the first matching row has its check-out marker cleared;
                                // UpdateCOUTBy then recomputes markers for the whole view.
                                drcollection[0]["COUT_BY"] = "";
                            }
                            // The same clearing is applied to the first matching XREFVIEW row,
                            // which is the table the tree binds to.
                            drcollection = oDsXrefs.Tables["XREFVIEW"].Select("IDOC_ID = " + iIDocID.ToString());

                            if (drcollection.Length != 0)
                            {
                                drcollection[0]["COUT_BY"] = "";
                            }

                            // UpdateCOUTBy works on a detached copy, and its COUT_BY values are
                            // written back into XREFVIEW by the loop below.
                            DataTable oDtCOUTBy = oDsXrefs.Tables["XREFVIEW"].Copy();
                            UpdateCOUTBy(ref oDtCOUTBy, ref sMessage);

                            for (int a = 0; a < oDtCOUTBy.Rows.Count; a++)
                            {
                                // Rows are copied back by position, which relies on UpdateCOUTBy
                                // keeping the copied table's row count and order the same as
                                // XREFVIEW.
                                oDsXrefs.Tables["XREFVIEW"].Rows[a]["COUT_BY"] = oDtCOUTBy.Rows[a]["COUT_BY"];
                            }
                            // Committing here lets the icon pass below add columns and set values
                            // on a set with no pending changes.
                            oDsXrefs.AcceptChanges();
                            #region for font and icons
                            // FILE_ICONS and IS_COUT are added only when missing, so repeated
                            // check-ins reuse the columns instead of failing on a duplicate name.
                            if (!oDsXrefs.Tables["XREFVIEW"].Columns.Contains("FILE_ICONS")) oDsXrefs.Tables["XREFVIEW"].Columns.Add("FILE_ICONS", typeof(string));
                            if (!oDsXrefs.Tables["XREFVIEW"].Columns.Contains("IS_COUT")) oDsXrefs.Tables["XREFVIEW"].Columns.Add("IS_COUT", typeof(string));
                            foreach (DataRow dr in oDsXrefs.Tables["XREFVIEW"].Rows)
                            {
                                // A checked-out row gets the check-out key. A row with a path gets
                                // the upper-case extension of FILE_NAME, for example "bracket.prt"
                                // gives ".PRT". A row with no path gets ".UNKNOWN".
                                if (dr["COUT_BY"].ToString().Trim().Length > 0)
                                    dr["FILE_ICONS"] = ".CHECKOUTICON";
                                else if (dr["FILE_PATH"].ToString().Length > 0)
                                    dr["FILE_ICONS"] = Path.GetExtension(dr["FILE_NAME"].ToString()).Trim().ToUpper();
                                else
                                    dr["FILE_ICONS"] = ".UNKNOWN";

                                // IS_COUT is 1 only for rows shown with the check-out icon; the
                                // column is sorted ascending below, so checked-in rows are listed
                                // first.
                                if (dr["COUT_BY"].ToString().Trim().Length > 0 && dr["FILE_ICONS"].ToString() == ".CHECKOUTICON")
                                {
                                    dr["IS_COUT"] = 1;
                                }
                                else {
                                    dr["IS_COUT"] = 0;
                                }
                            }
                            // Commits the icon and flag values before the table is rebound to the
                            // tree.
                            oDsXrefs.AcceptChanges();
                            #endregion
                            // The tree is bound to the table's DefaultView, which is the DataView
                            // the row lookups in this form cast the data source to.
                            xtlXrefs.DataSource = oDsXrefs.Tables["XREFVIEW"].DefaultView;
                            // Key and parent fields are both SL_No, so every node is its own
                            // parent key and the list shows as flat rows.
                            xtlXrefs.KeyFieldName = "SL_No";
                            xtlXrefs.ParentFieldName = "SL_No";

                            // Earlier sorting is cleared so that IS_COUT is the only sort key.
                            // RefreshDataSource then reloads the rows and ExpandAll opens every
                            // node.
                            xtlXrefs.ClearSorting();
                            xtlXrefs.Columns["IS_COUT"].SortOrder = SortOrder.Ascending;
                            xtlXrefs.RefreshDataSource();
                            xtlXrefs.ExpandAll();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This is also where a non-empty Checkin failure message is shown, because it is
                // thrown as an exception above.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch { }
            }
        }
        /// <summary>
        /// Selection changes do nothing here; the action states are refreshed in
        /// xtlXrefs_FocusedNodeChanged.
        /// </summary>
        private void xtlXrefs_SelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Enables or disables the toolbar and navigation-bar Open With items together. The empty
        /// catch means any failure leaves both items in their previous state.
        /// </summary>
        private void ValidateOpenWithMenu()
        {
            DataRow oDRow = null;
            int iStatus = -1;
            int iIDocId = -1;
            // This local DocumentTools hides the form member, so the rights check does not replace
            // the instance used by check-in.
            DocumentTools oDocTools = null;
            sErr = string.Empty;

            try
            {
                // Open With is only allowed for a single selection; with several rows it is turned
                // off and the single-row checks are skipped.
                if (xtlXrefs != null && xtlXrefs.Nodes.Count > 0 && xtlXrefs.Selection.Count > 1)
                {
                    tsmOpenWith.Enabled = false;
                    nbiOpenWith.Enabled = false;

                    return;
                }

                // With no selection nothing is changed, so the items keep whatever state they had
                // before.
                if (xtlXrefs != null && xtlXrefs.Nodes.Count > 0 && xtlXrefs.Selection.Count == 1)
                {
                    if (xtlXrefs.Selection[0] != null) xtlXrefs.MakeNodeVisible(xtlXrefs.Selection[0]);
                    // The row is found by node Id in a copy of the bound view, as in the check-in
                    // path.
                    oDRow = ((DataView)(this.xtlXrefs.Selection[0].TreeList.DataSource)).ToTable().Rows[this.xtlXrefs.Selection[0].Id];
                    int.TryParse(oDRow["WRENCH_STATUS"].ToString(), out iStatus);
                    int.TryParse(oDRow["IDOC_ID"].ToString(), out iIDocId);

                    // Status 1 files need an Open With right from the server; any other status
                    // enables it without a check.
                    if (iStatus == 1)
                    {
                        oDocTools = new DocumentTools(ref oTools);

                        // A result of 1 grants the right. The two -1 arguments are the same ones
                        // OpenWith passes, so the menu state matches what clicking would allow.
                        if (oDocTools.CheckRightForOpenWith(iIDocId, -1, -1, ref sErr) == 1)
                        {
                            tsmOpenWith.Enabled = true;
                            nbiOpenWith.Enabled = true;
                        }
                        else
                        {
                            tsmOpenWith.Enabled = false;
                            nbiOpenWith.Enabled = false;
                        }
                    }
                    else
                    {
                        tsmOpenWith.Enabled = true;
                        nbiOpenWith.Enabled = true;
                    }
                }
            }
            catch
            {
            }
        }
       
        /// <summary>
        /// Recomputes every action's enabled or visible state from the focused row. Later checks
        /// can override earlier ones, so the order of the blocks below decides the final state.
        /// </summary>
        private void xtlXrefs_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            DataRow oDRow = null;
            try
            {
                // With an empty list or no selection these six actions are turned off, while
                // check-in and Open With keep their previous state.
                if (xtlXrefs.Nodes.Count < 1 || this.xtlXrefs.Selection.Count < 1)
                {
                    navBarRemove.Enabled = false;
                    navBarAddFromDisk.Enabled = false;
                    navBarAddFromWrench.Enabled = false;
                    navBarSave.Enabled = false;
                    navBarPurge.Enabled = false;
                    navBarAudit.Enabled = false;
                }
                else
                {
                    // Check-in is shown first and then hidden again below unless the row is
                    // checked out by the current login and is not the main file.
                    navBarCheckIn.Visible = true;
                    navBarCheckIn.Enabled = true;

                    // ValidateOpenWithMenu does its own row lookup and swallows its own errors, so
                    // a failure there never stops the rest of this handler.
                    ValidateOpenWithMenu();

                    if (xtlXrefs.Selection[0] != null) xtlXrefs.MakeNodeVisible(xtlXrefs.Selection[0]);
                    oDRow = ((DataView)(this.xtlXrefs.Selection[0].TreeList.DataSource)).ToTable().Rows[this.xtlXrefs.Selection[0].Id];
                    // Nothing in this handler turns mnuSaveXref back on, so it stays disabled once
                    // the main file has been focused.
                    if (oDRow["FILE_NAME"].ToString() == Tools.sXrefMainFile)
                    {
                        mnuSaveXref.Enabled = false;
                    }
                    // An empty CIRCULAR_REF is skipped because Convert.ToInt32 would throw on an
                    // empty string.
                    if (oDRow["CIRCULAR_REF"].ToString() != "")
                    {
                        if (Convert.ToInt32(oDRow["CIRCULAR_REF"].ToString()) == 1)
                        {
                            navBarSave.Enabled = false;
                        }
                    }
                    // All three actions are turned on here and then narrowed by the root and level
                    // checks below.
                    navBarAddFromDisk.Enabled = true;
                    navBarAddFromWrench.Enabled = true;
                    navBarRemove.Enabled = true;
                    // Check-in stays shown only for a file checked out by the current login that
                    // is not the main file; the names are compared case-insensitively.
                    if (oDRow["COUT_BY"].ToString().Trim().ToUpper() == oTools.LoginName.Trim().ToUpper())
                    {
                        if (oDRow["FILE_NAME"].ToString() != Path.GetFileName(txtMainFilename.Text))
                        {
                        }
                        else
                        {
                            navBarCheckIn.Visible = false;
                            navBarCheckIn.Enabled = false;
                        }
                    }
                    else
                    {
                        navBarCheckIn.Visible = false;
                        navBarCheckIn.Enabled = false;
                    }
                    // The host file cannot be removed, and only it can take new references;
                    // first-level files can be removed but not extended, and deeper files allow
                    // neither.
                    if (Convert.ToInt32(oDRow["IS_ROOT"].ToString()) == 1) //HOST FILE
                    {
                        navBarRemove.Enabled = false;
                        navBarAddFromDisk.Enabled = true;
                        navBarAddFromWrench.Enabled = true;
                    }
                    else if (Convert.ToInt32(oDRow["IS_FIRST_LEVEL"].ToString()) == 1) // FIRST LEVEL
                    {
                        navBarAddFromDisk.Enabled = false;
                        navBarAddFromWrench.Enabled = false;
                        navBarRemove.Enabled = true;
                    }
                    else
                    {
                        navBarAddFromDisk.Enabled = false;
                        navBarAddFromWrench.Enabled = false;
                        navBarRemove.Enabled = false;
                    }
                    // The dependent column can be edited only on rows that are neither status 1
                    // nor the root. TryParse turns an unreadable status into 0, so such a row is
                    // treated as not status 1.
                    int iStatus = 0;
                    int.TryParse(oDRow["WRENCH_STATUS"].ToString(), out iStatus);
                    if (iStatus == 1)
                    {
                        tcDependent.OptionsColumn.AllowEdit = false;
                    }
                    else
                    {
                        int iRoot = 0;
                        int.TryParse(oDRow["IS_ROOT"].ToString(), out iRoot);
                        if (iRoot == 1)
                        {
                            tcDependent.OptionsColumn.AllowEdit = false;
                        }
                        else
                        {
                            tcDependent.OptionsColumn.AllowEdit = true;
                        }
                    }
                    
                    // Saving is off for status 1 or root rows; otherwise it is turned on only when
                    // CIRCULAR_REF is present and not 1, and a REQUIRED value of 0 turns it off in
                    // any case.
                    if (Convert.ToInt32(oDRow["WRENCH_STATUS"].ToString()) == 1 || Convert.ToInt32(oDRow["IS_ROOT"].ToString()) == 1)
                    {
                        navBarSave.Enabled = false;
                    }
                    else
                    {
                        if (oDRow["CIRCULAR_REF"].ToString() != "")
                        {
                            if (Convert.ToInt32(oDRow["CIRCULAR_REF"].ToString()) == 1)
                            {
                            }
                            else
                                navBarSave.Enabled = true;
                        }
                    }
                    // REQUIRED must hold a number, or Convert.ToInt32 throws and the catch below
                    // shows the error.
                    if (Convert.ToInt32(oDRow["REQUIRED"].ToString()) == 0)
                    {
                        navBarSave.Enabled = false;
                    }


                    // The file name is taken from FILE_PATH here, while the icon logic in check-in
                    // uses FILE_NAME.
                    if (oDRow["FILE_PATH"].ToString() != string.Empty)
                    {
                        string szFileName = Path.GetFileName(oDRow["FILE_PATH"].ToString().Trim());
                        string szFileExtn = string.Empty;
                        if (szFileName != string.Empty)
                        {
                            szFileExtn = Path.GetExtension(szFileName).ToUpper();
                            // The extension is passed in upper case with its dot, for example
                            // ".PRT"; a result of 0 marks the native application type.
                            int iApplicationType = GetApplicationType(szFileExtn);
                            // Purge and Audit apply only to files of the native application type,
                            // and stay in their last state when FILE_PATH is empty.
                            if (iApplicationType == 0)  // NATIVE APPLICATION FILE
                            {
                                navBarAudit.Enabled = true;
                                navBarPurge.Enabled = true;
                            }
                            else
                            {
                                navBarPurge.Enabled = false;
                                navBarAudit.Enabled = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any conversion error on the row's flags lands here, after some buttons may
                // already have been changed.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Checks the status of the parts linked to the documents before check in
        /// </summary>
        private int ValidateLinkedParts(DataTable oDtTable, ref string sErr)
        {
            // Walks the table's rows in PART_ID order. It returns -1 when a part has status 0 or
            // the user declines a confirmation, and 1 otherwise; exceptions are passed on to the
            // caller.
            try
            {
                DataSet oDsStatus = new DataSet();
                WBizLogics.CEnum.ReturnCodes eReturn;
                string[] sQuery = new string[1];
                int iPartId = 0;
                int iDocId = 0;
                int iPartStatus = -1;
                string sSql = string.Empty;
                DataRow[] drParts = null;
                int iDocCount = -1;
                int iLastPartId = -1;

                // Sorting by PART_ID groups rows for the same part together, so the iLastPartId
                // check below can skip repeated prompts for a part already confirmed.
                oDtTable.DefaultView.Sort = "PART_ID";
                // ToTable makes a sorted copy to iterate over, while the Select further down still
                // queries the original table.
                DataTable oDtSorted = oDtTable.DefaultView.ToTable();
                foreach (DataRow oDr in oDtSorted.Rows)
                {
                    // A root row takes its document id from the first SOURCE_DATA row of
                    // oDsDocDetials instead of its own IDOC_ID column.
                    if (Convert.ToInt32(oDr["IS_ROOT"].ToString()) == 1)
                        iDocId = Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IDOC_ID"].ToString());
                    else
                    {
                        iDocId = Convert.ToInt32(oDr["IDOC_ID"].ToString());
                    }
                    iPartId = Convert.ToInt32(oDr["PART_ID"].ToString());
                    // Rows whose document id or part id is not positive are skipped without any
                    // query.
                    if (iDocId > 0 && iPartId > 0)
                    {
                        sQuery[0] = "*,SELECT DOC_STATUS FROM DOC_INFO WHERE IDOC_ID=" + iDocId.ToString();
                        eReturn = WBizLogics.CAccessGateway.GetData(sQuery, ref oDsStatus, ref sErr);
                        // Only documents whose status is 0, 1 or 3 go on to the part check.
                        if ((oDsStatus != null && oDsStatus.Tables.Count > 0 && oDsStatus.Tables[0].Rows.Count > 0
                            && (Convert.ToInt32(oDsStatus.Tables[0].Rows[0]["DOC_STATUS"].ToString()) == 1 || Convert.ToInt32(oDsStatus.Tables[0].Rows[0]["DOC_STATUS"].ToString()) == 0))
                            || Convert.ToInt32(oDsStatus.Tables[0].Rows[0]["DOC_STATUS"].ToString()) == 3)
                        {
                            string sPartStatus = string.Empty;
                            // The part status comes back as a string and is converted just below.
                            sSql = "Select PART_STATUS FROM PART_MASTER WHERE PART_ID=" + iPartId.ToString();
                            eReturn = WBizLogics.CAccessGateway.GetFieldValue(sSql, ref sPartStatus, ref sErr);
                            // A part status that is not a number throws here and ends the whole
                            // validation.
                            iPartStatus = Convert.ToInt32(sPartStatus.ToString());
                            // A part with status 0 stops the validation at once with -1.
                            if (iPartStatus == 0)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_4597") + oDr["PART_NO"].ToString() + ")", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return -1;
                            }
                            // iLastPartId is set only after the count check passes, so repeats are
                            // skipped only for such parts. For rows with part ids 5, 5, 8, the
                            // first 5 is asked about, the second 5 is skipped and 8 is handled
                            // fresh.
                            if (iLastPartId != iPartId)
                            {
                                // This finds every row of the table linked to the same part, so
                                // all of that part's documents are examined together.
                                drParts = oDtTable.Select("PART_ID = " + Convert.ToInt32(oDr["PART_ID"].ToString()).ToString());
                                // Only a part with status 1 goes on to the document count check.
                                if (drParts.Length != 0 && iPartStatus == 1)
                                {
                                    string sCount = string.Empty;
                                    // This counts the part's documents that have status 0 or 4;
                                    // any count above 0 skips the prompt for this row.
                                    sSql = "Select COUNT(PART_ID) AS C_PART FROM DOC_INFO DI INNER JOIN PART_DOCUMENTS PD ON PD.IDOC_ID=DI.IDOC_ID AND (DOC_STATUS=0 OR DOC_STATUS=4 ) AND PD.PART_ID=" + iPartId.ToString();
                                    eReturn = WBizLogics.CAccessGateway.GetFieldValue(sSql, ref sCount, ref sErr);
                                    iDocCount = Convert.ToInt32(sCount.ToString());
                                    // The user is asked to confirm only when no document of this
                                    // part has status 0 or 4 and none of the part's documents in
                                    // this table has status 0.
                                    if (iDocCount == 0)
                                    {
                                        bool bAskUser = true;
                                        foreach (DataRow oDrPart in drParts)
                                        {
                                            // Each linked document's status is fetched again from
                                            // the server. A single document with status 0 is
                                            // enough to suppress the prompt.
                                            sQuery[0] = "*,SELECT DOC_STATUS FROM DOC_INFO WHERE IDOC_ID=" + Convert.ToInt32(oDrPart["IDOC_ID"].ToString()).ToString();
                                            eReturn = WBizLogics.CAccessGateway.GetData(sQuery, ref oDsStatus, ref sErr);
                                            if (oDsStatus != null && oDsStatus.Tables.Count > 0 && oDsStatus.Tables[0].Rows.Count > 0 && Convert.ToInt32(oDsStatus.Tables[0].Rows[0]["DOC_STATUS"].ToString()) == 0)
                                                bAskUser = false;
                                        }
                                        if (bAskUser)
                                        {
                                            if (MessageBox.Show(MsgManager.GetMessage("M_139") + oDr["PART_NO"].ToString() + ") ?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                            {
                                                // Answering No cancels with -1; returns 1 when every
                                                // part passes.
                                                return -1;
                                            }
                                        }
                                        iLastPartId = iPartId;
                                    }
                                }
                            }
                        }
                    }
                }
                return 1;
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, so the caller decides how to report it.
                throw;
            }
        }

        /// <summary>
        /// The toolbar item and the navigation-bar item both call OpenWith, so they always behave
        /// the same.
        /// </summary>
        private void tsmOpenWith_Click(object sender, EventArgs e)
        {
            OpenWith();
        }

        /// <summary>
        /// Opens the selected file with another application
        /// </summary>
        private void OpenWith()
        {
            int iIDocId = -1;
            int iStatus = -1;
            DataRow oDRow = null;
            DocumentTools oDocTools = null;
            try
            {
                // With no rows or no selection the method returns without any message.
                if (xtlXrefs.Nodes.Count < 1 || this.xtlXrefs.Selection.Count < 1)
                {
                    return;
                }
                if (xtlXrefs.Selection[0] != null) xtlXrefs.MakeNodeVisible(xtlXrefs.Selection[0]);
                // The row is looked up by node Id in a copy of the bound view, as in the other
                // handlers.
                oDRow = ((DataView)(this.xtlXrefs.Selection[0].TreeList.DataSource)).ToTable().Rows[this.xtlXrefs.Selection[0].Id];
                int.TryParse(oDRow["WRENCH_STATUS"].ToString(), out iStatus);
                int.TryParse(oDRow["IDOC_ID"].ToString(), out iIDocId);
                oDocTools = new DocumentTools(ref oTools);
                // Status 0 files are opened from their local path; status 1 files go through the
                // server after a rights check, and other statuses do nothing.
                if (iStatus == 0)
                {
                    // OpenAs reports problems through the form's sErr field, and this method does
                    // not read that value.
                    oDocTools.OpenAs(oDRow["FILE_PATH"].ToString(), ref sErr);
                }
                else if (iStatus == 1)
                {
                    if (oDocTools.CheckRightForOpenWith(iIDocId, -1, -1, ref sErr) == 1)
                    {
                        // The rights check is repeated here, even if the menu was enabled earlier,
                        // so the right is tested at the moment of opening.
                        oDocTools.DocumentOpenWith(iIDocId, -1, -1, ref sErr);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Runs the same OpenWith path as the toolbar item.
        /// </summary>
        private void nbiOpenWith_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenWith();
        }
    }
}
