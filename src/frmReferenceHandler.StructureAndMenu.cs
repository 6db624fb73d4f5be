/*
 * Builds and edits the cross-reference tree shown in the xtlXrefs tree list, whose data sits in
 * the form's oDsXrefs DataSet as FILES, XREFVIEW and GENEALOGY tables linked through SL_NO,
 * PARENT_SL_NO and CHILD_SL_NO. MakeXrefDetails copies the subtree under one reference into a new
 * DataSet by seeding a root row and letting CreateStructure recurse downward, renumbering every
 * row it copies. The context menu's Opening handler enables items from the selected row's flags,
 * and its click handlers pass work to the add, remove and save routines. AddWrenchDocument appends
 * a document returned by DocumentTools.Get_Documents under the selected node after security and
 * circular-reference checks, then rebinds the tree. Other helpers delete extracted zip files,
 * build a source/creation DataSet from one document row, and check dependent references; most
 * failures are shown in a message box and sent to oTools.ErrorLog, and any error from the logging
 * itself is swallowed.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Shared;
using DevExpress.XtraNavBar;
using WMsg;

#region ReferenceHandler
namespace Document
{
    public partial class frmReferenceHandler : System.Windows.Forms.Form
    {
        #region Methods
        #region Function/Methods
        /// <summary>
        /// Removes zip archives listed in the FILES table of oDsXrefs, but only when the first row
        /// of the first table in oDsFetchOptions has FETCH_MODE 1. Any exception is shown to the
        /// user and logged rather than passed to the caller.
        /// </summary>
        private void DeleteZipFile()
        {
            try
            {
                if (this.oDsFetchOptions != null)
                {
                    if (oDsFetchOptions.Tables.Count > 0 && oDsFetchOptions.Tables[0].Rows.Count > 0)
                    {
                        int iFetchMode = 0;
                        // A FETCH_MODE that is blank or not numeric leaves iFetchMode at 0, so
                        // nothing is deleted.
                        Int32.TryParse(this.oDsFetchOptions.Tables[0].Rows[0]["FETCH_MODE"].ToString(), out iFetchMode);
                        if (iFetchMode == 1)
                        {
                            string sDir = string.Empty; string sDir1 = string.Empty;
                            if (this.oDsXrefs != null && this.oDsXrefs.Tables.Contains("FILES"))
                            {
                                for (int iFileIterator = 0; iFileIterator < this.oDsXrefs.Tables["FILES"].Rows.Count; iFileIterator++)
                                {
                                    // The comparison is case-sensitive, so a name ending in ".ZIP"
                                    // is not treated as an archive and is kept.
                                    if (Path.GetExtension(this.oDsXrefs.Tables["FILES"].Rows[iFileIterator]["FILE_NAME"].ToString()).Equals(".zip"))
                                    {
                                        // The folder comes from FILE_PATH, but the archive's base
                                        // name comes from FILE_NAME, so the two columns are
                                        // expected to name the same file.
                                        sDir = Path.GetDirectoryName(this.oDsXrefs.Tables["FILES"].Rows[iFileIterator]["FILE_PATH"].ToString());
                                        sDir1 = Path.GetFileNameWithoutExtension(this.oDsXrefs.Tables["FILES"].Rows[iFileIterator]["FILE_NAME"].ToString());
                                        // The archive is deleted only when its contents already
                                        // sit beside it in a folder of the same base name. For
                                        // example, with FILE_PATH C:\x\pack.zip, the file goes
                                        // only if the folder C:\x\pack exists; otherwise the zip
                                        // stays.
                                        if (File.Exists(this.oDsXrefs.Tables["FILES"].Rows[iFileIterator]["FILE_PATH"].ToString()) && Directory.Exists(sDir + "\\" + sDir1))
                                        {
                                            File.Delete(this.oDsXrefs.Tables["FILES"].Rows[iFileIterator]["FILE_PATH"].ToString());
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    // Logging is in its own try so that a failing logger cannot raise a second
                    // exception from inside the catch block.
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
        }


        /// <summary>
        /// Copies the reference whose XREFVIEW SL_NO is iSlno, and its FILES row numbered
        /// iChildSlno, into roDsXrefDetails as a new root numbered 1, then lets CreateStructure add
        /// every descendant below it. Returns 1 on success. It returns -1 with the M_5968 message
        /// in rsErr when a seed row or the recursion fails, and returns -1 with rsErr untouched
        /// when the source has fewer than three tables.
        /// </summary>
        private int MakeXrefDetails(DataSet voDsXrefs, int iSlno, int iChildSlno, ref DataSet roDsXrefDetails, ref string rsErr)
        {
            int iRetVal = -1;
            DataRow[] rowArr = null;
            DataRow row = null;
            DataSet oDsTemp = new DataSet();
            // The copy is taken before any rows are renumbered below, so CreateStructure can still
            // look up children by their original SL_NO values.
            oDsTemp = voDsXrefs.Copy();

            try
            {
                if (voDsXrefs != null)
                {
                    // At least three tables are needed because FILES, XREFVIEW and GENEALOGY are
                    // all used by name here and in CreateStructure.
                    if (voDsXrefs.Tables.Count > 2)
                    {
                        roDsXrefDetails = new DataSet();
                        // Clone gives the output the same tables and columns with no rows, so
                        // ImportRow can copy rows across without schema errors.
                        roDsXrefDetails = voDsXrefs.Clone();

                        rowArr = voDsXrefs.Tables["FILES"].Select("SL_NO=" + iChildSlno.ToString());
                        if (rowArr.Length > 0)
                        {
                            row = rowArr[0];
                            // These edits change the source row inside voDsXrefs itself before
                            // ImportRow copies it; the output's root file is always numbered 1.
                            row["SL_NO"] = 1;
                            row["IS_ROOT"] = 1;
                            row["IS_FIRST_LEVEL"] = 0;
                            roDsXrefDetails.Tables["FILES"].ImportRow(row);
                            roDsXrefDetails.Tables["FILES"].AcceptChanges();

                            // The reference row is found by iSlno, not iChildSlno, and is made its
                            // own parent and child (both 1) at level 0, which marks it as the tree
                            // root.
                            rowArr = voDsXrefs.Tables["XREFVIEW"].Select("SL_NO=" + iSlno.ToString());
                            if (rowArr.Length > 0)
                            {
                                row = rowArr[0];
                                row["SL_NO"] = 1;
                                row["IS_ROOT"] = 1;
                                row["IS_FIRST_LEVEL"] = 0;
                                row["PARENT_SL_NO"] = 1;
                                row["CHILD_SL_NO"] = 1;
                                row["LEVEL_NUMBER"] = 0;
                                roDsXrefDetails.Tables["XREFVIEW"].ImportRow(row);
                                roDsXrefDetails.Tables["XREFVIEW"].AcceptChanges();

                                // CreateStructure numbers children from MAX(SL_NO) + 1 of the
                                // output tables, so the seeded root rows must be imported first.
                                // This way the first child gets 2 and not a value parsed from
                                // DBNull.
                                if (CreateStructure(oDsTemp, iSlno, 1, 1, 1, 0, ref roDsXrefDetails, ref rsErr) != 1)
                                {
                                    rsErr = MsgManager.GetMessage("M_5968");
                                    return iRetVal;
                                }
                            }
                            else
                            {
                                rsErr = MsgManager.GetMessage("M_5968");
                                return iRetVal;
                            }
                        }
                        else
                        {
                            rsErr = MsgManager.GetMessage("M_5968");
                            return iRetVal;
                        }
                        iRetVal = 1;
                    }
                }
            }
            finally
            {
                rowArr = null;
                row = null;
                oDsTemp = null;
            }
            return iRetVal;
        }
        /// <summary>
        /// Recursively copies every XREFVIEW row whose PARENT_SL_NO is iSlno, and the FILES row it
        /// points to, into roDsXrefDetails, giving each copy the next free SL_NO and hanging it
        /// under iParentSlno. A GENEALOGY link is added for each copy, and the walk continues into
        /// that child. Returns 1 when the branch is done or has no children, and -1 as soon as a
        /// child's FILES row is missing or a deeper call fails.
        /// </summary>
        private int CreateStructure(DataSet voDsXrefs, int iSlno, int iParentSlno,
            int iUniqueIdFiles, int iUniqueIdXrefs, int iLevelNumber,
            ref DataSet roDsXrefDetails, ref string rsErr)
        {
            int iRetVal = -1;
            DataRow[] rowArr = null;
            DataRow row = null;
            DataRow drTempTable = null;
            DataRow[] rowArrTemp = null;
            DataRow rowNew = null;
            int iFileSlno = 0;
            int iXrefSlno = 0;
            int iUniFileId = 0;
            int iUniXrefId = 0;
            int iNewLevelNumber = 0;
            Object oTemp = null;
            Object oTempXref = null;

            // The loop below rewrites SL_NO, PARENT_SL_NO and CHILD_SL_NO on rows of voDsXrefs, so
            // the recursive call is given this copy, taken before the edits, to find grandchildren
            // by their original numbers.
            DataSet oDsTemp = voDsXrefs.Copy();

            try
            {

                // No matching rows means a leaf, which ends the recursion with success.
                rowArr = voDsXrefs.Tables["XREFVIEW"].Select("PARENT_SL_NO=" + iSlno.ToString());
                if (rowArr.Length > 0)
                {
                    for (int iRowIterator = 0; iRowIterator < rowArr.Length; iRowIterator++)
                    {
                        row = rowArr[iRowIterator];

                        Int32.TryParse(row["CHILD_SL_NO"].ToString(), out iFileSlno);
                        Int32.TryParse(row["SL_NO"].ToString(), out iXrefSlno);

                        rowArrTemp = voDsXrefs.Tables["FILES"].Select("SL_NO=" + iFileSlno.ToString());
                        // A reference that points to a file row that does not exist stops the
                        // whole copy with -1.
                        if (rowArrTemp.Length == 0)
                            return -1;

                        // Each new file gets one more than the largest number already in the
                        // output. For example, if the output FILES table holds only the root
                        // numbered 1, this yields 2; the next sibling then gets 3.
                        oTemp = roDsXrefDetails.Tables["FILES"].Compute("MAX(SL_NO) + 1", "");
                        Int32.TryParse(oTemp.ToString(), out iUniFileId);

                        iNewLevelNumber = iLevelNumber + 1;

                        drTempTable = rowArrTemp[0];
                        drTempTable["SL_NO"] = iUniFileId;
                        drTempTable["IS_ROOT"] = 0;
                        // Level 0 is the root's level, so only its direct children are flagged as
                        // first level; deeper rows get 0.
                        if (iLevelNumber == 0)
                        {
                            drTempTable["IS_FIRST_LEVEL"] = 1;
                        }
                        else
                        {
                            drTempTable["IS_FIRST_LEVEL"] = 0;
                        }
                        roDsXrefDetails.Tables["FILES"].ImportRow(drTempTable);
                        roDsXrefDetails.Tables["FILES"].AcceptChanges();

                        // XREFVIEW numbers are counted apart from FILES numbers, so a reference
                        // and its file can end up with different SL_NO values once the branches
                        // differ in size.
                        oTempXref = roDsXrefDetails.Tables["XREFVIEW"].Compute("MAX(SL_NO) + 1", "");
                        Int32.TryParse(oTempXref.ToString(), out iUniXrefId);

                        row["SL_NO"] = iUniXrefId;
                        row["IS_ROOT"] = 0;
                        if (iLevelNumber == 0)
                        {
                            row["IS_FIRST_LEVEL"] = 1;
                        }
                        else
                        {
                            row["IS_FIRST_LEVEL"] = 0;
                        }
                        // The copy is attached to the new parent number given by the caller, and
                        // points at the newly numbered file row, so the output never refers to the
                        // source's numbering.
                        row["PARENT_SL_NO"] = iParentSlno;
                        row["CHILD_SL_NO"] = iUniFileId;
                        // For example, a child of the root (level 0) is stored at level 1, and its
                        // own children are passed 1 and so get 2.
                        row["LEVEL_NUMBER"] = iNewLevelNumber;
                        roDsXrefDetails.Tables["XREFVIEW"].ImportRow(row);
                        roDsXrefDetails.Tables["XREFVIEW"].AcceptChanges();

                        // GENEALOGY records the same parent-to-child link using the parent's new
                        // number and the new reference number.
                        rowNew = roDsXrefDetails.Tables["GENEALOGY"].NewRow();
                        rowNew["PARENT_SL_NO"] = iParentSlno;
                        rowNew["CHILD_SL_NO"] = iUniXrefId;
                        roDsXrefDetails.Tables["GENEALOGY"].Rows.Add(rowNew);
                        roDsXrefDetails.AcceptChanges();

                        // The child's original SL_NO is used to find its children in the copy, and
                        // its new number becomes their parent; a failure anywhere below makes
                        // every caller up the chain return -1.
                        if (CreateStructure(oDsTemp, iXrefSlno, iUniXrefId, iUniFileId, iUniXrefId, iNewLevelNumber,
                            ref roDsXrefDetails, ref rsErr) != 1)
                        {
                            return -1;
                        }
                    }
                }
                else
                {
                    return 1;
                }

                iRetVal = 1;
            }
            finally
            {
                rowArr = null;
                row = null;
                drTempTable = null;
                rowArrTemp = null;
                rowNew = null;
                oTemp = null;
                oTempXref = null;
            }
            return iRetVal;
        }


        /// <summary>
        /// Adds SOURCE_DATA and CREATION_DATA tables to the caller's DataSet and fills one row in
        /// each from oRow's IDOC_ID, ORDER_ID, REV_NO and CIN_PATH columns. Returns 1, or -1 with
        /// the exception text in sErr.
        /// </summary>
        private int MakeDocumentDetailsDataset(ref DataSet oDsDocumentDetials, DataRow oRow, ref string sErr)
        {
            try
            {
                DataTable odtSource = null;
                DataRow odrSource = null;
                DataTable odtCreation = null;

                // Tables.Add throws if the DataSet already holds a table of this name, so a
                // DataSet that went through this method once fails here with -1 on a second call.
                odtSource = oDsDocumentDetials.Tables.Add("SOURCE_DATA");
                odtSource.Columns.Add("IDOC_ID", typeof(int));
                odtSource.Columns.Add("IORDER_ID", typeof(int));
                odtSource.Columns.Add("IREV_NO", typeof(int));
                odtSource.Columns.Add("SOURCE_FILE", typeof(string));
                odtSource.Columns.Add("GENOKEY", typeof(int));
                odtSource.Columns.Add("MODE", typeof(int));
                odtSource.Columns.Add("USER_REV_NO", typeof(string));
                odtSource.Columns.Add("IREV_ID", typeof(int));
				odtSource.Columns.Add("SHEET_SIZE", typeof(string));

				odtCreation = oDsDocumentDetials.Tables.Add("CREATION_DATA");
                odtCreation.Columns.Add("MAIN_IDOC_ID", typeof(int));
                odtCreation.Columns.Add("MAIN_IREV_NO", typeof(int));
                odtCreation.Columns.Add("MODE", typeof(int));

                oDsDocumentDetials.AcceptChanges();


                odrSource = oDsDocumentDetials.Tables["SOURCE_DATA"].NewRow();
                // Convert.ToInt32 throws on a blank or non-numeric value, which is caught below
                // and turns into a -1 return.
                odrSource["IDOC_ID"] = Convert.ToInt32(oRow["IDOC_ID"].ToString());
                odrSource["IORDER_ID"] = Convert.ToInt32(oRow["ORDER_ID"].ToString());
                odrSource["IREV_NO"] = Convert.ToInt32(oRow["REV_NO"].ToString());
                odrSource["SOURCE_FILE"] = oRow["CIN_PATH"].ToString();
                // The -1 values fill the columns that oRow does not supply; in the string columns
                // USER_REV_NO and SHEET_SIZE they are stored as the text "-1".
                odrSource["GENOKEY"] = -1;
                odrSource["MODE"] = 1;
                odrSource["USER_REV_NO"] = -1;
                odrSource["IREV_ID"] = -1;
				odrSource["SHEET_SIZE"] = -1;

				oDsDocumentDetials.Tables["SOURCE_DATA"].Rows.Add(odrSource);
                oDsDocumentDetials.AcceptChanges();

                odrSource = null;
                odrSource = oDsDocumentDetials.Tables["CREATION_DATA"].NewRow();
                odrSource["MAIN_IDOC_ID"] = Convert.ToInt32(oRow["IDOC_ID"].ToString());
                odrSource["MAIN_IREV_NO"] = Convert.ToInt32(oRow["REV_NO"].ToString());
                odrSource["MODE"] = 1;

				oDsDocumentDetials.Tables["CREATION_DATA"].Rows.Add(odrSource);
                oDsDocumentDetials.AcceptChanges();
                return 1;
            }
            catch (Exception Ex)
            {
                sErr = Ex.Message;
                try
                {
                    // The form name is logged as "DocumentTools", not this.Name.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "DocumentTools", " Document");
                }
                catch { }
                return -1;
            }
        }
        /// <summary>
        /// Checks every XREFVIEW row flagged IS_DEPENDENT = 1 through CheckRefHandleParentLinking
        /// and then GetParentDetails. Returns 1 when every row passes or there are none to check.
        /// Returns 0 after a warning when either check reports 2, and returns 0 without a message
        /// when either reports 0 or throws, because that case is only logged.
        /// </summary>
        private int ValidateDependency()
        {
            DataRow[] odrFetchRows = null;
            try
            {
                if (this.oDsXrefs != null && this.oDsXrefs.Tables.Count > 0 && this.oDsXrefs.Tables.Contains("XREFVIEW") && this.oDsXrefs.Tables["XREFVIEW"].Rows.Count > 0)
                {
                    // odrFetchRows stays null when oDsXrefs is missing, has no XREFVIEW table or
                    // has no rows, which skips the loop and returns 1.
                    odrFetchRows = this.oDsXrefs.Tables["XREFVIEW"].Select(" IS_DEPENDENT = 1 ");
                }
                if (odrFetchRows != null && odrFetchRows.Length > 0)
                {
                    DataRow odrItem = null;
                    string sErr = string.Empty;
                    int iRetVal = -1;

                    for (int iIterator = 0; iIterator < odrFetchRows.Length; iIterator++)
                    {
                        odrItem = odrFetchRows[iIterator];
                        // 0 means the check failed and its text is raised so that it is logged
                        // below; 2 means a condition the user must see, which stops validation; 1
                        // moves on to the parent check for this file; any other code goes straight
                        // to the next row.
                        iRetVal = CheckRefHandleParentLinking(odrItem, ref sErr);
                        if (iRetVal == 0)
                        {
                            throw new Exception(sErr);
                        }
                        if (iRetVal == 2)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return 0;
                        }

                        if (iRetVal == 1)
                        {
                            string sFileName = odrItem["FILE_NAME"].ToString();
                            sErr = string.Empty;
                            iRetVal = -1;

                            // The parent check uses the same return codes; 1 lets the loop go on
                            // to the next dependent row.
                            iRetVal = GetParentDetails(sFileName, ref sErr);
                            if (iRetVal == 0)
                            {
                                throw new Exception(sErr);
                            }
                            if (iRetVal == 2)
                            {
                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return 0;
                            }
                            if (iRetVal == 1)
                            {
                                continue;
                            }
                        }
                    }

                }
                return 1;
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "ValidateDependency", this.Name, "Document");
                }
                catch { }
                // Callers get 0 for both an error and a rejected dependency; only the rejected
                // case showed a message.
                return 0;
            }
            finally
            {
                odrFetchRows = null;
            }
        } 
        #endregion

        #region Events
        /// <summary>
        /// Runs RemoveFile for the selected node and reports any exception to the user; the status
        /// code and text it returns are not looked at here.
        /// </summary>
        private void mnuRemoveXref_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string sRetStatus = string.Empty;
            try
            {
                iRetVal = this.RemoveFile(ref sRetStatus);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Enables the context menu items to match the selected tree row before the menu shows.
        /// Adding is allowed only on the root, removing only on first-level rows, and saving only
        /// on non-root, required, non-Wrench, non-circular rows; check-in is shown only for rows
        /// checked out by the current login. Audit and Purge are enabled only when
        /// GetApplicationType returns 0 for the file's extension.
        /// </summary>
        private void cmuXrefs_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DataRow dr = null;
            try
            {
                // With an empty tree or no selection, everything except check-in is disabled and
                // the handler stops, so nothing below can index an empty selection.
                if (xtlXrefs.Nodes.Count < 1 || xtlXrefs.Selection.Count < 1)
                {
                    mnuRemoveXref.Enabled = false;
                    mnuAddFromDisk.Enabled = false;
                    mnuAddFromWrench.Enabled = false;
                    mnuSaveXref.Enabled = false;
                    mnuPurge.Enabled = false;
                    mnuAudit.Enabled = false;
                    nbiOpenWith.Enabled = false;
                    tsmOpenWith.Enabled = false;
                    return;
                }
                // Check-in starts visible and is hidden below unless the row passes both the login
                // and main-file tests.
                mnuCheckInXref.Visible = true;
                mnuCheckInXref.Enabled = true;

                if (xtlXrefs.Selection[0] != null)
                    xtlXrefs.MakeNodeVisible(xtlXrefs.Selection[0]);

                // The row is found by the node's Id in a fresh table built from the bound
                // DataView, so it follows the view's row order, not the order in oDsXrefs.
                dr = ((DataView)xtlXrefs.Selection[0].TreeList.DataSource).ToTable().Rows[xtlXrefs.Selection[0].Id];
                // A circular reference disables saving here, and the later branch re-enables
                // saving only when CIRCULAR_REF is null or 0.
                if (dr["CIRCULAR_REF"] != DBNull.Value)
                {
                    if (Convert.ToInt32(dr["CIRCULAR_REF"].ToString()) == 1)
                        mnuSaveXref.Enabled = false;
                }
                mnuAddFromDisk.Enabled = true;
                mnuAddFromWrench.Enabled = true;
                mnuRemoveXref.Enabled = true;

                // Logins are compared trimmed and case-insensitively. The empty branch keeps
                // check-in available for a checked-out child, and the else hides it when the
                // checked-out row is the main file.
                if (dr["COUT_BY"].ToString().Trim().ToUpper() == oTools.LoginName.Trim().ToUpper())
                {
                    if (dr["FILE_NAME"].ToString() != Path.GetFileName(this.txtMainFilename.Text))
                    {
                    }
                    else
                    {
                        mnuCheckInXref.Visible = false;
                        mnuCheckInXref.Enabled = false;
                    }

                }
                else
                {
                    mnuCheckInXref.Visible = false;
                    mnuCheckInXref.Enabled = false;
                }
                // Exactly one of the three cases applies, based on IS_ROOT first and
                // IS_FIRST_LEVEL second, and it overrides the add and remove states set above.
                if (Convert.ToInt32(dr["IS_ROOT"].ToString()) == 1)
                {
                    mnuRemoveXref.Enabled = false;
                    mnuAddFromDisk.Enabled = true;
                    mnuAddFromWrench.Enabled = true;

                }
                else if (Convert.ToInt32(dr["IS_FIRST_LEVEL"].ToString()) == 1)
                {
                    mnuAddFromDisk.Enabled = false;
                    mnuAddFromWrench.Enabled = false;
                    mnuRemoveXref.Enabled = true;
                }
                else
                {
                    mnuAddFromDisk.Enabled = false;
                    mnuAddFromWrench.Enabled = false;
                    mnuRemoveXref.Enabled = false;
                }

                // Rows added through the Wrench routine (WRENCH_STATUS 1) and the root can never
                // be saved as a reference from this menu.
                if (Convert.ToInt32(dr["WRENCH_STATUS"].ToString()) == 1 || Convert.ToInt32(dr["IS_ROOT"].ToString()) == 1)
                {
                    mnuSaveXref.Enabled = false;
                }
                else
                {
                    if (dr["CIRCULAR_REF"] == DBNull.Value || Convert.ToInt32(dr["CIRCULAR_REF"].ToString()) == 0)
                    {
                        mnuSaveXref.Enabled = true;
                    }
                }
                // A row with REQUIRED 0 cannot be saved, even if the checks above enabled it.
                if (Convert.ToInt32(dr["REQUIRED"].ToString()) == 0)
                {
                    mnuSaveXref.Enabled = false;
                }
              
                // When FILE_PATH is empty, Audit and Purge keep whatever state they had from the
                // last time the menu opened.
                if (dr["FILE_PATH"].ToString() != string.Empty)
                {
                    string sSelectedFile = Path.GetFileName(dr["FILE_PATH"].ToString().Trim());
                    string sFileExtension = string.Empty;
                    if (sSelectedFile != string.Empty)
                    {
                        sFileExtension = Path.GetExtension(sSelectedFile).ToUpper();
                        // The extension is upper-cased before lookup, so ".dat" and ".DAT" give
                        // the same application type.
                        int iTypeOfApp = GetApplicationType(sFileExtension);
                        if (iTypeOfApp == 0)
                        {
                            mnuAudit.Enabled = true;
                            mnuPurge.Enabled = true;
                        }
                        else
                        {
                            mnuPurge.Enabled = false;
                            mnuAudit.Enabled = false;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Starts the Wrench add and reports any exception that escapes it.
        /// </summary>
        private void mnuAddFromWrench_Click(object sender, EventArgs e)
        {
            try
            {
                AddWrenchDocument();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }
        /// <summary>
        /// Starts adding a child file chosen from local disk and reports any exception that escapes
        /// it.
        /// </summary>
        private void mnuAddFromDisk_Click(object sender, EventArgs e)
        {
            try
            {
                SelectFileFromLocal();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }
        /// <summary>
        /// Starts saving the selected reference as a document and reports any exception that
        /// escapes it.
        /// </summary>
        private void mnuSaveXref_Click(object sender, EventArgs e)
        {
            try
            {
                AddDocument();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }
        #endregion
        #region wrench
        /// <summary>
        /// Adds the first document returned by DocumentTools.Get_Documents as a child of the
        /// selected node. It checks Read access, rejects circular and duplicate first-level
        /// references, and works out the file's path. It then appends matching rows to XREFVIEW,
        /// FILES and GENEALOGY, and rebinds xtlXrefs with checked-out rows sorted last. Any
        /// exception is shown as a warning, and the status bar text and cursor are always reset.
        /// </summary>
        private void AddWrenchDocument()
        {
            // The menu enables this only for the root, but a call with no selection still returns
            // before any status text or wait cursor is set.
            if (xtlXrefs.Selection.Count <= 0) { return; }
            int iRetVal = -1;
            string sRetStatus = "";
            DataSet oDsWREnchDet = new DataSet();
            DataRow dr = null;

            oTools.Msg("Initilise...");
            Cursor.Current = Cursors.WaitCursor;

            int iLocalSLNo = -1, iXrefSL = -1, iXrefFilesSL = -1;
            string sFilePath = string.Empty;
            DataRow[] rowArr = null;
            DataRow rowTemp = null;
            string[] saTables = new string[2];
            DataSet oDsXrefFilePath = new DataSet();
			DataSet odsXrefFile = new DataSet();

			string sMainFilePath = string.Empty;

			try
            {
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                // Only the first row of the returned set is used below; a status other than 1
                // shows sRetStatus and adds nothing.
                iRetVal = oDocumentTools.Get_Documents(ref oDsWREnchDet, ref sRetStatus, true);
                if (iRetVal != 1)
                {
                    MessageBox.Show(sRetStatus, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (oDsWREnchDet == null) { return; }
                if (oDsWREnchDet.Tables.Count == 0) { return; }
                if (oDsWREnchDet.Tables[0].Rows.Count == 0) { return; }

                if ((oCsecurity == null)) oCsecurity = new WSecurity.CSecurity(ref this.oTools);
                bSecurity = false;
                // Access is checked for Read on the picked document for the current login. It
                // throws only when access is denied and a reason is given; a denial with an empty
                // sRetStatus lets the add go on.
                bSecurity = this.oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, int.Parse(oDsWREnchDet.Tables[0].Rows[0]["IDOC_ID"].ToString()), this.oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Read, ref sRetStatus);
                if (!(bSecurity) && !(sRetStatus == string.Empty)) throw (new Exception(sRetStatus));

                if (xtlXrefs.Selection[0] != null)
                    xtlXrefs.MakeNodeVisible(xtlXrefs.Selection[0]);

                // The selected node's row is found by Id in a table built from the bound view, as
                // in the menu's Opening handler; its CHILD_SL_NO becomes the parent of the new
                // rows.
                dr = ((DataView)xtlXrefs.Selection[0].TreeList.DataSource).ToTable().Rows[xtlXrefs.Selection[0].Id];
                Int32.TryParse(dr["CHILD_SL_NO"].ToString(), out iXrefSL);

                odsXrefFile = new DataSet();
                rowArr = null;
                // If the selected node's own document is among the picked documents, adding it
                // would make the node its own child, so the add is refused.
                rowArr = oDsWREnchDet.Tables[0].Select("IDOC_ID =" + Convert.ToInt32(dr["IDOC_ID"].ToString()).ToString());
                if (rowArr.Length != 0)
                {
                    MessageBox.Show("Failed to add the child file, Circular reference occurred on adding this child file to the main file.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The GENEALOGY_DOCS 'PARENTS' query returns rows with an IDOC_ID for the selected
                // node's document; if any of them is among the picked documents, the add is
                // refused as a circular reference.
                saTables[0] = "*,GENEALOGY_DOCS 'PARENTS'," + Convert.ToInt32(dr["IDOC_ID"].ToString()).ToString() + "," + 0.ToString();
                iRetVal = oTools.GetData(oTools.Native, saTables, ref odsXrefFile, ref sRetStatus);
                if (odsXrefFile != null && odsXrefFile.Tables.Count > 0 && odsXrefFile.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drTempRow in odsXrefFile.Tables[0].Rows)
                    {
                        rowArr = null;
                        rowArr = oDsWREnchDet.Tables[0].Select("IDOC_ID =" + Convert.ToInt32(drTempRow["IDOC_ID"].ToString()).ToString());
                        if (rowArr.Length != 0)
                        {
                            MessageBox.Show("Failed to add the child file, Circular reference occurred on adding this child file to the main file.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                // A missing XREFVIEW table is created first; if that fails the method stops
                // silently.
                if (!oDsXrefs.Tables.Contains("XREFVIEW"))
                {
                    if (CreateXrefViewTable(ref oDsXrefs) != 1) { return; }
                }
                DataView dv = null;
                // The row filter is cleared so the descending sort below looks at every FILES row
                // and the new number cannot clash with a hidden row.
                oDsXrefs.Tables["FILES"].DefaultView.RowFilter = "";
                oDsXrefs.AcceptChanges();
                dv = oDsXrefs.Tables["FILES"].DefaultView;
                dv.Sort = "SL_NO DESC";

                // New numbers are the current maximum plus one, e.g. FILES numbers 1 to 4 give 5.
                // The two tables are counted apart, and an empty table would make dv[0] throw.
                iXrefFilesSL = Convert.ToInt32(dv[0]["SL_NO"].ToString()) + 1;
                dv = oDsXrefs.Tables["XREFVIEW"].DefaultView;
                dv.Sort = "SL_NO DESC";

                iLocalSLNo = Convert.ToInt32(dv[0]["SL_NO"].ToString()) + 1;

                int iLevelNumber = 0;
                // The level is taken from the selected node.
                Int32.TryParse(dr["LEVEL_NUMBER"].ToString(), out iLevelNumber);
				// ORIGINAL_F_NAME is used both as the new row's FILE_NAME and as the last step of
				// the fallback path.
				sMainFilePath = oDsWREnchDet.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();

				if (oDsXrefs.Tables["XREFVIEW"].Rows.Count > 0)
				{
						// A first-level reference with the same file name already in the tree is
						// refused with the M_882 message.
						rowArr = oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME = '" + oTools.CompileSQL(sMainFilePath) + "' AND IS_FIRST_LEVEL = 1 ");

					if (rowArr.Length > 0)
					{
						MessageBox.Show(MsgManager.GetMessage("M_882"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk); return;
					}
				}

                // The first query asks for a non-empty link location recorded for this document
                // and revision under this file name; the name's single quotes are doubled before
                // it goes into the N'' literal.
                saTables[0] = " *,SELECT TOP 1 LINK_FILE_LOCATION FROM  DOC_INFO_LINKS_LOCATIONS DILL " +
                              "INNER JOIN DOC_INFO_LINKS DIL  ON DILL.IDOC_ID=DIL.IDOC_ID AND DILL.INT_REV_NO=DIL.INT_REV_NO  WHERE X_IDOC_ID = " + Convert.ToInt32(oDsWREnchDet.Tables[0].Rows[0]["IDOC_ID"].ToString()).ToString() +
                              " AND X_INT_REV_NO =" + Convert.ToInt32(oDsWREnchDet.Tables[0].Rows[0]["INT_REV_NO"].ToString()).ToString() + " AND DILL.LINK_FILE_LOCATION <>''" +
                              " AND LINK_FILE_NAME= N'" + oDsWREnchDet.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString().Replace("'", "''") + "'";
                // The second query returns the document revision's SOURCE_LOCATION as a fallback
                // path.
                saTables[1] = " *,SELECT SOURCE_LOCATION FROM DOC_INFO INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID " +
                         " WHERE  IDOC_ID=" + Convert.ToInt32(oDsWREnchDet.Tables[0].Rows[0]["IDOC_ID"].ToString()).ToString() +
                         " AND INT_REV_NO=" + Convert.ToInt32(oDsWREnchDet.Tables[0].Rows[0]["INT_REV_NO"].ToString()).ToString();
                iRetVal = oTools.GetData(this.oTools.Native, saTables, ref oDsXrefFilePath, ref sRetStatus);
                if (iRetVal == 1)
                {
                    if (oDsXrefFilePath != null && oDsXrefFilePath.Tables.Count > 0)
                    {
                        if (oDsXrefFilePath.Tables[0].Rows.Count > 0)
                        {
                            sFilePath = oDsXrefFilePath.Tables[0].Rows[0]["LINK_FILE_LOCATION"].ToString();
                            // A link location that is only a bare file name, e.g. "child.ext" with
                            // no folder, cannot be located, so SOURCE_LOCATION is used instead
                            // when present.
                            if (sFilePath.Equals(Path.GetFileName(sFilePath)))
                            {
                                if (oDsXrefFilePath.Tables[1].Rows.Count > 0)
                                {
                                    sFilePath = oDsXrefFilePath.Tables[1].Rows[0]["SOURCE_LOCATION"].ToString();
                                }
                            }
                        }
                        else if (oDsXrefFilePath.Tables[1].Rows.Count > 0)
                        {
                            sFilePath = oDsXrefFilePath.Tables[1].Rows[0]["SOURCE_LOCATION"].ToString();
                        }
                        else
                        {
                            iRetVal = -1;
                        }
                    }
                    else
                    {
                        iRetVal = -1;
                    }
                }
                // When neither query gave a path, the file is assumed to sit beside the main file,
                // e.g. C:\Work\main.ext with file name child.ext gives C:\Work\child.ext.
                if (iRetVal != 1)
                {
                    sFilePath = Path.GetDirectoryName(this.txtMainFilename.Text);
                    // The separator is added only when missing, so a drive root like C:\ does not
                    // get a doubled backslash.
                    if (sFilePath[sFilePath.Length - 1].ToString().Equals("\\") == false)
                    {
                        sFilePath += @"\";
                    }
                    sFilePath += sMainFilePath;
                }

                #region xref datatbale
                // Prepare Xref data Table
                rowTemp = oDsXrefs.Tables["XREFVIEW"].NewRow();
                // The new XREFVIEW row is keyed by the next XREFVIEW number, points to the FILES
                // row about to be added, and sits one level below the selected node.
                rowTemp["SL_NO"] = iLocalSLNo;
                rowTemp["PARENT_SL_NO"] = iXrefSL;
                rowTemp["CHILD_SL_NO"] = iXrefFilesSL;
                rowTemp["FILE_NAME"] = sMainFilePath;
                rowTemp["FILE_PATH"] = sFilePath;
                rowTemp["IS_ROOT"] = 0;
                // WRENCH_STATUS 1 is what later keeps the save item disabled for this row in the
                // menu's Opening handler.
                rowTemp["WRENCH_STATUS"] = 1;
                rowTemp["IS_DEPENDENT"] = 0;
                rowTemp["LEVEL_NUMBER"] = iLevelNumber + 1;
                 rowTemp["FILE_ICONS"] = oDsWREnchDet.Tables[0].Rows[0]["FILE_ICONS"].ToString();
                // Only a child added directly under the root is flagged first level, which is what
                // later enables removing it from the menu.
                if (Convert.ToInt32(dr["IS_ROOT"].ToString()) == 1)
                {
                    rowTemp["IS_FIRST_LEVEL"] = 1;
                }
                else
                {
                    rowTemp["IS_FIRST_LEVEL"] = 0;
                }
                // A path that does not exist on disk still adds the row, but with READ_STATUS 0
                // and a message for display.
                if (!File.Exists(sFilePath))
                {
                    rowTemp["MESSAGE"] = "The XREF file is not existing in the path";
                    rowTemp["READ_STATUS"] = 0;
                }
                else
                {
                    rowTemp["MESSAGE"] = "";
                    rowTemp["READ_STATUS"] = 1;
                }
                rowTemp["HAS_CHILD"] = 0;
                rowTemp["PART_ID"] = 0;
                rowTemp["PART_NO"] = "";
                rowTemp["QUANTITY"] = 1;
                rowTemp["IDOC_ID"] = Convert.ToInt32(oDsWREnchDet.Tables[0].Rows[0]["IDOC_ID"].ToString());
                rowTemp["REVISION_NO"] = Convert.ToInt32(oDsWREnchDet.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                rowTemp["REQUIRED"] = 1;
                rowTemp["PARENT_SL_NO"] = iXrefSL;

				oDsXrefs.Tables["XREFVIEW"].Rows.Add(rowTemp);
                oDsXrefs.Tables["XREFVIEW"].AcceptChanges();

                // prepare Files Data Table
                rowTemp = oDsXrefs.Tables["FILES"].NewRow();
                rowTemp["SL_NO"] = iXrefFilesSL;
                rowTemp["FILE_NAME"] = sMainFilePath;
                rowTemp["FILE_PATH"] = sFilePath;
                rowTemp["IS_ROOT"] = 0;
                rowTemp["WRENCH_STATUS"] = 1;
                rowTemp["IS_DEPENDENT"] = 0;
                if (Convert.ToInt32(dr["IS_ROOT"].ToString()) == 1)
                {
                    rowTemp["IS_FIRST_LEVEL"] = 1;
                }
                else
                {
                    rowTemp["IS_FIRST_LEVEL"] = 0;
                }
                if (!File.Exists(sFilePath))
                {
                    rowTemp["MESSAGE"] = "The XREF file is not existing in the path";
                    rowTemp["READ_STATUS"] = 0;
                }
                else
                {
                    rowTemp["MESSAGE"] = "";
                    rowTemp["READ_STATUS"] = 1;
                }
                rowTemp["HAS_CHILD"] = 0;
                rowTemp["PART_ID"] = 0;
                rowTemp["PART_NO"] = "";
                
                rowTemp["QUANTITY"] = 1;
                rowTemp["IDOC_ID"] = Convert.ToInt32(oDsWREnchDet.Tables[0].Rows[0]["IDOC_ID"].ToString());
                rowTemp["REVISION_NO"] = Convert.ToInt32(oDsWREnchDet.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                rowTemp["REQUIRED"] = 1;

				oDsXrefs.Tables["FILES"].Rows.Add(rowTemp);
                oDsXrefs.Tables["FILES"].AcceptChanges();

                // Prepare Genealogy Data Table
                rowTemp = oDsXrefs.Tables["GENEALOGY"].NewRow();
                // The GENEALOGY link stores the new FILES number as its child, unlike
                // CreateStructure, which stores the reference number there.
                rowTemp["PARENT_SL_NO"] = iXrefSL;
                rowTemp["CHILD_SL_NO"] = iXrefFilesSL;
                oDsXrefs.Tables["GENEALOGY"].Rows.Add(rowTemp);
                oDsXrefs.Tables["GENEALOGY"].AcceptChanges();
                #endregion

                //set sort to Cheked shot list
                if (!this.oDsXrefs.Tables["XREFVIEW"].Columns.Contains("IS_COUT")) this.oDsXrefs.Tables["XREFVIEW"].Columns.Add("IS_COUT", typeof(System.Int32));

                for (int iXrefItr = 0; iXrefItr < this.oDsXrefs.Tables["XREFVIEW"].Rows.Count; iXrefItr++)
                {
                    // A row counts as checked out only when COUT_BY is non-blank and its icon is
                    // ".CHECKOUTICON"; sorting IS_COUT ascending then lists all other rows before
                    // checked-out ones.
                    if (this.oDsXrefs.Tables["XREFVIEW"].Rows[iXrefItr]["COUT_BY"].ToString().Trim().Length > 0 && this.oDsXrefs.Tables["XREFVIEW"].Rows[iXrefItr]["FILE_ICONS"].ToString() == ".CHECKOUTICON")
                    {
                        this.oDsXrefs.Tables["XREFVIEW"].Rows[iXrefItr]["IS_COUT"] = 1;
                    }
                    else
                    {
                        this.oDsXrefs.Tables["XREFVIEW"].Rows[iXrefItr]["IS_COUT"] = 0;
                    }
                }

                // Rebinding the tree to the XREFVIEW view makes the new row show as a child of the
                // node whose SL_NO equals its PARENT_SL_NO.
                xtlXrefs.DataSource = oDsXrefs.Tables["XREFVIEW"].DefaultView;

				xtlXrefs.KeyFieldName = "SL_No";
                xtlXrefs.ParentFieldName = "PARENT_SL_NO";
                xtlXrefs.ClearSorting();
                // Sorting is cleared first so that the IS_COUT order is the only one applied
                // before the refresh and full expand.
                xtlXrefs.Columns["IS_COUT"].SortOrder = System.Windows.Forms.SortOrder.Ascending;
                xtlXrefs.RefreshDataSource();
                xtlXrefs.ExpandAll();
			}
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch
                { }
            }
            finally
            {
                // Resetting the status text and cursor in finally covers every early return above
                // as well as exceptions.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #endregion
    }
}
#endregion
