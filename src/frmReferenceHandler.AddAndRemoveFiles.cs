/*
 * Lets the user attach a file from the local disk as a cross-reference under the selected tree
 * node, delete a node together with everything under it, and build a document number from a file
 * name. Everything runs on the form-level dataset oDsXrefs: XREFVIEW holds the tree rows (SL_NO,
 * PARENT_SL_NO, CHILD_SL_NO), FILES holds one row per file keyed by SL_NO, which XREFVIEW rows
 * point at through CHILD_SL_NO, and GENEALOGY holds parent/child file pairs. Adding a file writes
 * one row into each of these three tables and rebinds the tree list to XREFVIEW. Removal first
 * gathers the subtree into an empty clone of the dataset through FindFilesToRemove and the
 * recursive CreateStructure_ToRemoveFiles, and then RemoveFiles deletes those rows and drops FILES
 * rows that no XREFVIEW row refers to any more. Get_NumberingOptions queries two tables shaped
 * like the oDsNumOptions tables that GenerateDocumentPropertiesBasedonFile reads.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Media;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using WMsg;
using FileManager;
using System.Linq.Expressions;


namespace Document
{
    #region Public Events
    /// <summary>
    /// This form is used to add XREFs to a file
    /// </summary>
    /// <linkto type="DFS">Documentation\Nucleus_5000-PDF\Arch_DFS\clsRefHandler.htm</linkto>
    /// <linkto type="SS">Source\Arch_System_Documentation\clsRefHandler.htm</linkto>
    /// <linkto type="DS">Design\Arch_DDS\clsRefHandler.htm</linkto>
    #endregion
    public partial class frmReferenceHandler : System.Windows.Forms.Form
    {
        #region Private functions

        #region LOCAL SEARCH

        /// <summary>
        /// To Add Sd/SLd from local drive
        /// </summary>
	    /// <returns>void</returns>
        /// <linkto type="SS">Source\Arch_System_Documentation\clsRefHandler.htm#SelectFileFromFileSystem</linkto>
        #region PUBLIC EVENTS
        /// <summary>
        /// SelectFileFromLocal method is used to select file from the local drive
        /// </summary>
        /// <linkto type="DFS">Documentation\Nucleus_5000-PDF\Arch_DFS\clsRefHandler.htm#SelectFileFromFileSystem</linkto>
        /// <linkto type="SS">Source\Arch_System_Documentation\clsRefHandler.htm#SelectFileFromFileSystem</linkto>
        /// <linkto type="DS">Design\Arch_DDS\clsRefHandler.htm#SelectFileFromFileSystem</linkto>
        #endregion
        #endregion LOCAL SEARCH
        private void SelectFileFromLocal()
        {
            // The new file becomes a child of Selection[0], so nothing happens when no node is
            // selected.
            if (xtlXrefs.Selection.Count <= 0)        
                return;
            
            // iResult holds the return code of oTools.GetData; only the value 1 is treated as
            // success in this method.
            int iResult = -1;
            string sErr = "";
            DataSet dsResult = new DataSet();
            DataRow drSourceDets = null;

            // The status text and wait cursor are set before the dialog opens; the cursor is set
            // back to default at ExitHere.
            oTools.Msg("Initilise...");
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // iParentNo becomes the selected row's CHILD_SL_NO, iChildNo the next free FILES.SL_NO
            // and iChildNo_Search the next free XREFVIEW.SL_NO; all three stay -1 until the user
            // picks a file.
            int iParentNo = -1;
            int iChildNo = -1;
            int iChildNo_Search = -1;
            string sPath = string.Empty;
            string sFileType = string.Empty;
            DataRow drNewval;
            string[] strData = new string[2];
            DataSet dsCurLocData = new DataSet();
            // These four stay 0 for a file that is not yet in the database, and those zeros are
            // written into the new rows.
            int iIDOC_ID = 0;
            int iINT_REV_NO = 0;
            int iExists = 0;
            int iIS_Dependent = 0;
            // The save item in the navigation bar follows the current enabled state of the save
            // menu item.
            navBarSave.Enabled = mnuSaveXref.Enabled;

            try
            {
                // Only one file can be picked, and the dialog itself rejects names whose file or
                // folder does not exist.
                ofdSD.RestoreDirectory = true;
                ofdSD.CheckFileExists = true;
                ofdSD.CheckPathExists = true;
                ofdSD.Multiselect = false;
                if (ofdSD.ShowDialog() == DialogResult.OK)
                {
                    // Scrolls the tree so the node that will receive the new child can be seen.
                    if (xtlXrefs.Selection[0] != null)
                        xtlXrefs.MakeNodeVisible(xtlXrefs.Selection[0]);

                    // The node's Id is used as a row index into a new table built from the bound
                    // DataView, so the row is read in view order; ToTable returns a copy, so this
                    // row is only read here, never written.
                    drSourceDets = ((DataView)xtlXrefs.Selection[0].TreeList.DataSource).ToTable().Rows[xtlXrefs.Selection[0].Id];
                    // The selected row's CHILD_SL_NO is its FILES number, and it becomes
                    // PARENT_SL_NO of the new row and the parent half of the new GENEALOGY pair.
                    iParentNo = System.Convert.ToInt32(drSourceDets["CHILD_SL_NO"].ToString());
                    if (oDsXrefs.Tables.Contains("XREFVIEW") == false)
                    {
                        // When XREFVIEW is missing, CreateXrefViewTable builds the tables; any
                        // result other than 1 leaves the method at once.
                        if (CreateXrefViewTable(ref oDsXrefs) != 1) // if no tables are exist in the dataset then create all the tables n the dataset
                            return;
                    }
                    //Get max values of SLNo and ChildNo
                    DataView dvXrefs = null;

                    //Catered for excel import
                    oDsXrefs.Tables["FILES"].DefaultView.RowFilter = "";
                    // The FILES row filter is cleared first so the maximum search below sees every
                    // row; AcceptChanges then commits pending edits in all tables.
                    oDsXrefs.AcceptChanges();

                    // After a descending sort, row 0 has the highest SL_NO. For FILES numbers 1, 2
                    // and 5 the new file gets 6. An empty table makes dvXrefs[0] throw, and the
                    // catch below shows the message.
                    dvXrefs = oDsXrefs.Tables["FILES"].DefaultView;
                    dvXrefs.Sort = "SL_NO DESC";
                    iChildNo = System.Convert.ToInt32(dvXrefs[0]["SL_NO"].ToString()) + 1;

                    dvXrefs = oDsXrefs.Tables["XREFVIEW"].DefaultView;


                    dvXrefs.Sort = "SL_NO DESC";
                    // The same highest-plus-one rule gives the XREFVIEW key; for rows 1, 3 and 4
                    // the new row gets SL_NO 5.
                    iChildNo_Search = System.Convert.ToInt32(dvXrefs[0]["SL_NO"].ToString()) + 1;

                    int iLevelNumberNew = 0;
                    // The level comes from the XREFVIEW row with the highest SL_NO and falls back
                    // to 0 when it cannot be parsed; the new row stores this value plus one.
                    int.TryParse(dvXrefs[0]["LEVEL_NUMBER"].ToString(), out iLevelNumberNew);

                    // sFileType holds the file name with its extension, not a type: C:\dwg\A1.dwg
                    // gives A1.dwg.
                    sPath = ofdSD.FileName.ToString();
                    sFileType = Path.GetFileName(sPath);


                    if (oDsXrefs.Tables["XREFVIEW"].Rows.Count > 0)
                    {
                        // A file name may appear only once among first-level rows; the name goes
                        // through oTools.CompileSQL before it is placed in the filter expression.
                        DataRow[] drExists = oDsXrefs.Tables["XREFVIEW"].Select("FILE_NAME ='" + oTools.CompileSQL(sFileType) + "' AND IS_FIRST_LEVEL = 1 ");
                        if (drExists.Length > 0)
                        {
                            System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_882"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            // The jump skips building any rows but still resets the cursor.
                            goto ExitHere;
                        }
                    }

                    // Looks up a document with the same original file name in the current order
                    // (IORDER_ID of SOURCE_DATA). FILE_ICONS is .CHECKOUTICON when COUT_BY is
                    // filled, otherwise the stored file type, or .UNKNOWN when that is empty.
                    strData[0] = "*,SELECT ORIGINAL_F_NAME,IDOC_ID,INT_REV_NO, IS_DEPENDENT,UPPER(CASE ISNULL(FILE_INDEX.COUT_BY,'') WHEN '' THEN (CASE ISNULL(FILE_INDEX.FILE_TYPE,'') WHEN '' THEN '.UNKNOWN' ELSE FILE_INDEX.FILE_TYPE END) ELSE '.CHECKOUTICON' END) AS FILE_ICONS  FROM DOC_INFO INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID WHERE FILE_INDEX.ORIGINAL_F_NAME = N'" + oTools.CompileSQL(sFileType) + "' AND ORDER_ID =" + System.Convert.ToInt32(oDsDocDetials.Tables["SOURCE_DATA"].Rows[0]["IORDER_ID"].ToString()).ToString();
                    iResult = oTools.GetData(oTools.Native, strData, ref dsResult, ref sErr);

                    string sFileIcon = string.Empty;

                    if (iResult == 1)
                    {
                        if ((dsResult != null) && (dsResult.Tables.Count > 0))
                        {
                            if (dsResult.Tables[0].Rows.Count > 0)
                            {
                                // Only the first matching row is used; iExists = 1 marks the
                                // picked file as a known document, and this flag drives the path
                                // lookup and the icon choice below.
                                iIDOC_ID = System.Convert.ToInt32(dsResult.Tables[0].Rows[0]["IDOC_ID"].ToString());
                                iINT_REV_NO = System.Convert.ToInt32(dsResult.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                                iExists = 1;
                                int.TryParse(dsResult.Tables[0].Rows[0]["IS_DEPENDENT"].ToString(), out iIS_Dependent);
                                sFileIcon  = dsResult.Tables[0].Rows[0]["FILE_ICONS"].ToString();
                            }
                        }
                    }


                    if (iExists == 1)
                    {
                        // For a known document two queries run: a stored link location for this
                        // file name, recorded against the document as X_IDOC_ID and X_INT_REV_NO,
                        // and the document's own SOURCE_LOCATION; they come back as tables 0 and
                        // 1.
                        strData[0] = "*, SELECT TOP 1 LINK_FILE_LOCATION FROM  DOC_INFO_LINKS_LOCATIONS DILL INNER JOIN DOC_INFO_LINKS DIL  ON DILL.IDOC_ID=DIL.IDOC_ID AND DILL.INT_REV_NO=DIL.INT_REV_NO  WHERE X_IDOC_ID = " + iIDOC_ID.ToString() + " AND  X_INT_REV_NO=" + iINT_REV_NO.ToString() + " AND DILL.LINK_FILE_LOCATION <>'' AND LINK_FILE_NAME= N'" + oTools.CompileSQL(sFileType) + "'";
                        strData[1] = " *, SELECT SOURCE_LOCATION FROM DOC_INFO INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO.FILE_ID WHERE  IDOC_ID=" + iIDOC_ID.ToString() + " AND INT_REV_NO=" + iINT_REV_NO.ToString();
                        iResult = oTools.GetData(oTools.Native, strData, ref dsCurLocData, ref sErr);
                        if (iResult == 1)
                        {
                            if (dsCurLocData != null && dsCurLocData.Tables.Count > 0)
                            {
                                if (dsCurLocData.Tables[0].Rows.Count > 0)
                                {
                                    // The stored link location wins; the source location is used
                                    // only when no link location row came back.
                                    sPath = dsCurLocData.Tables[0].Rows[0]["LINK_FILE_LOCATION"].ToString();
                                }
                                else if (dsCurLocData.Tables[1].Rows.Count > 0)
                                {
                                    sPath = dsCurLocData.Tables[1].Rows[0]["SOURCE_LOCATION"].ToString();
                                }
                                else
                                {
                                    // Setting -1 here sends control to the fallback below, the
                                    // same as a failed query.
                                    iResult = -1;
                                }
                            }
                            else
                            {
                                iResult = -1;
                            }
                        }

                        
                        //Added for old SD's which dont have the data in DOC_INFO_LINKS_LOCATIONS
                        if (iResult != 1)
                        {
                            // Fallback path is the main file's folder plus the picked name, for
                            // example main file C:\Proj\Main.dwg and A1.dwg give C:\Proj\A1.dwg. A
                            // file that is not in the database keeps the path chosen in the
                            // dialog.
                            sPath = Path.GetDirectoryName(txtMainFilename.Text);

                            // GetDirectoryName returns the folder without a trailing backslash in
                            // most cases, so one is added before the name is joined.
                            if (!sPath[sPath.Length - 1].ToString().Equals("\\"))
                            {
                                sPath = sPath + "\\";
                            }

                            sPath = sPath + sFileType;

                        }
                        
                    }
                    // The new tree row takes the XREFVIEW key found above and points at the FILES
                    // row iChildNo through CHILD_SL_NO.
                    drNewval = oDsXrefs.Tables["XREFVIEW"].NewRow(); 
                    drNewval["SL_NO"] = iChildNo_Search;
                    drNewval["PARENT_SL_NO"] = iParentNo;
                    drNewval["CHILD_SL_NO"] = iChildNo;
                    drNewval["FILE_NAME"] = sFileType;
                    drNewval["FILE_PATH"] = sPath;
                    drNewval["IS_ROOT"] = 0;
                    // WRENCH_STATUS and IS_DEPENDENT carry the database lookup results; both are 0
                    // for a file that is not in the database.
                    drNewval["WRENCH_STATUS"] = iExists;
                    drNewval["IS_DEPENDENT"] = iIS_Dependent;
                    drNewval["LEVEL_NUMBER"] = iLevelNumberNew + 1;

                    if (iExists == 1)
                    {
                        // For a known document the icon key computed by the query is used;
                        // otherwise the extension is upper-cased, so a1.dwg gives .DWG.
                        drNewval["FILE_ICONS"] = sFileIcon;
                    }
                    else
	                {
                            drNewval["FILE_ICONS"] = Path.GetExtension(sFileType).ToUpper();
	                }

                    // The new row counts as first level only when the selected node is a root row;
                    // this flag is what the duplicate check at the top searches on.
                    if (System.Convert.ToInt32(drSourceDets["IS_ROOT"].ToString()) == 1)
                    {
                        drNewval["IS_FIRST_LEVEL"] = 1;
                    }
                    else
                    {
                        drNewval["IS_FIRST_LEVEL"] = 0;
                    }

                    // For a known document sPath is the stored location, so it can be missing on
                    // this machine; in that case READ_STATUS becomes 0 and a message is set on the
                    // row.
                    if (!File.Exists(sPath))
                    {
                        drNewval["MESSAGE"] = "The XREF file is not existing in the path";
                        drNewval["READ_STATUS"] = 0;
                    }
                    else
                    {
                        drNewval["MESSAGE"] = "";
                        drNewval["READ_STATUS"] = 1;
                    }

                    drNewval["HAS_CHILD"] = 0;
                    drNewval["IDOC_ID"] = iIDOC_ID;
                    drNewval["REVISION_NO"] = iINT_REV_NO;
                    drNewval["REQUIRED"] = 1;
                    drNewval["PARENT_SL_NO"] = iParentNo;
                    drNewval["WF_TEAM_ID"] = iWFteamId;
                    drNewval["WF_TEAM_NAME"] = sWfTeamName;
                    
                    // AcceptChanges right after the add leaves the row Unchanged rather than Added
                    // in the dataset.
                    oDsXrefs.Tables["XREFVIEW"].Rows.Add(drNewval);
                    oDsXrefs.Tables["XREFVIEW"].AcceptChanges();

                    // The FILES row mirrors the tree row under SL_NO = iChildNo, which is the
                    // value XREFVIEW.CHILD_SL_NO points at.
                    drNewval = oDsXrefs.Tables["FILES"].NewRow();
                    drNewval["SL_NO"] = iChildNo;
                    drNewval["FILE_NAME"] = sFileType;
                    drNewval["FILE_PATH"] = sPath;
                    drNewval["IS_ROOT"] = 0;
                    drNewval["IS_DEPENDENT"] = iIS_Dependent;
                    drNewval["WRENCH_STATUS"] = iExists;
                    if (System.Convert.ToInt32(drSourceDets["IS_ROOT"].ToString()) == 1)
                    {
                        drNewval["IS_FIRST_LEVEL"] = 1;
                    }
                    else
                    {
                        drNewval["IS_FIRST_LEVEL"] = 0;
                    }
                    if (!File.Exists(sPath))
                    {
                        drNewval["MESSAGE"] = "The XREF file is not existing in the path";
                        drNewval["READ_STATUS"] = 0;
                    }
                    else
                    {
                        drNewval["MESSAGE"] = "";
                        drNewval["READ_STATUS"] = 1;
                    }

                    drNewval["HAS_CHILD"] = 0;
                    drNewval["IDOC_ID"] = iIDOC_ID;
                    drNewval["REVISION_NO"] = iINT_REV_NO;
                    drNewval["REQUIRED"] = 1;

                    oDsXrefs.Tables["FILES"].Rows.Add(drNewval);
                    oDsXrefs.Tables["FILES"].AcceptChanges();


                    //Catered for circular reference found
                    string sParent = oDsXrefs.Tables["FILES"].Select("SL_NO = " + iParentNo.ToString())[0]["FILE_NAME"].ToString();
                    // Both names are read from FILES by number, the parent through iParentNo and
                    // the child through the row just added; Select(...)[0] throws when no FILES
                    // row has the parent number.
                    string sChild = oDsXrefs.Tables["FILES"].Select("SL_NO = " + iChildNo.ToString())[0]["FILE_NAME"].ToString();

                    // The cyclic check runs only when the parent and child names differ.
                    if (sParent != sChild)
                    {
                        int iRemoveEndlessCheckOnSLname = 0;//Initilizing the variable to zero i.e i am about to find circular ref for childfilename

                        // The return value is kept in a local that is not read again; the flag
                        // stored on the new row is the form field isCirRefFound.
                        iRemoveEndlessCheckOnSLname = CheckCyclicRefExist(sChild, sParent);

                        DataRow[] SRow = oDsXrefs.Tables["XREFVIEW"].Select("PARENT_SL_NO = " + iParentNo.ToString() + " and  CHILD_SL_NO = " + iChildNo.ToString());
                        if (SRow.Length > 0)
                        {
                            // After storing the flag, loopctr and then isCirRefFound are set back
                            // to 0 so the next check starts from zero.
                            SRow[0]["CIRCULAR_REF"] = isCirRefFound;
                            if (loopctr > 0)
                                loopctr = 0;//reinitilizing the counter 
                        }
                        isCirRefFound = 0;
                    }

                    if (sParent != sChild)
                    {
                        // The parent/child name pair is added to the shared table
                        // Shared.Tools.oDtCircularRef only when that exact pair is not there yet.
                        if (Shared.Tools.oDtCircularRef.Select("MAIN = '" + oTools.CompileSQL(sParent) + "' and  childxref = '" + oTools.CompileSQL(sChild) + "'").Length == 0)
                        {
                            DataRow drCirRef;
                            drCirRef = Shared.Tools.oDtCircularRef.NewRow();
                            drCirRef["MAIN"] = sParent;
                            drCirRef["CHILDXREF"] = sChild;
                            Shared.Tools.oDtCircularRef.Rows.Add(drCirRef);
                            Shared.Tools.oDtCircularRef.AcceptChanges();
                        }
                    }

                    // GENEALOGY records the link between the two FILES numbers, parent iParentNo
                    // and child iChildNo.
                    drNewval = oDsXrefs.Tables["GENEALOGY"].NewRow();
                    drNewval["PARENT_SL_NO"] = iParentNo;
                    drNewval["CHILD_SL_NO"] = iChildNo;
                    oDsXrefs.Tables["GENEALOGY"].Rows.Add(drNewval);
                    oDsXrefs.Tables["GENEALOGY"].AcceptChanges();
                    
                    // The IS_COUT column is created the first time only.
                    if (!oDsXrefs.Tables["XREFVIEW"].Columns.Contains("IS_COUT"))
                        oDsXrefs.Tables["XREFVIEW"].Columns.Add("IS_COUT", typeof(System.Int32));

                    // IS_COUT is worked out again for every row: 1 only when COUT_BY is not blank
                    // and the icon key is .CHECKOUTICON. The new row has no COUT_BY value, so it
                    // gets 0.
                    for (int i = 0; i < oDsXrefs.Tables["XREFVIEW"].Rows.Count; i++)
		            {
                        if (oDsXrefs.Tables["XREFVIEW"].Rows[i]["COUT_BY"].ToString().Trim().Length > 0 && oDsXrefs.Tables["XREFVIEW"].Rows[i]["FILE_ICONS"].ToString() == ".CHECKOUTICON")
                        {
                            oDsXrefs.Tables["XREFVIEW"].Rows[i]["IS_COUT"] = 1;
                        }
                        else
                        {
                            oDsXrefs.Tables["XREFVIEW"].Rows[i]["IS_COUT"] = 0;
                        }
		            }
                       

                    // The tree is bound to XREFVIEW again and sorted by IS_COUT ascending, so rows
                    // with 0 come before checked-out rows with 1.
                    xtlXrefs.DataSource = oDsXrefs.Tables["XREFVIEW"].DefaultView;
                    xtlXrefs.KeyFieldName = "SL_No";
                    xtlXrefs.ParentFieldName = "PARENT_SL_NO";

                    xtlXrefs.ClearSorting();
                    xtlXrefs.Columns["IS_COUT"].SortOrder = SortOrder.Ascending;
                    xtlXrefs.RefreshDataSource();
                    xtlXrefs.ExpandAll();


                }//End ofd
            }
            catch (Exception ex)
            {
                // The error is shown to the user and then logged; a failure while logging is
                // swallowed so it cannot raise a second error.
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
            }
        ExitHere:
            System.Windows.Forms.Cursor.Current = Cursors.Default;        
        }

        /// <summary>
        /// Asks for confirmation, then deletes the selected node and its subtree from oDsXrefs.
        /// Returns -1 when the user declines or an exception occurs, with sErr holding the message
        /// in that case; otherwise returns 1 once both removal steps have run, whatever
        /// iRemoveResult holds.
        /// </summary>
        private int RemoveFile(ref string sErr)
        {
            int iResult = -1;
            string sMessage = string.Empty;

            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                //to set the childno selected
                DataRow drowSource = ((DataView)xtlXrefs.Selection[0].TreeList.DataSource).ToTable().Rows[xtlXrefs.Selection[0].Id];

                // HAS_CHILD only picks the wording of the question; the subtree is found from the
                // data, not from this flag.
                if (System.Convert.ToInt32(drowSource["HAS_CHILD"].ToString()) == 1)
                {
                    sMessage = "Are you sure you want to delete the selected drawing " + "and " + "its" + " child drawing(s).";
                }
                else
                {
                    sMessage = "Are you sure you want to delete the selected drawing.";
                }


                if (System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    goto ExitHere;
                }
                // Clone copies the table layout of oDsXrefs without any rows, giving an empty set
                // for collecting what will be removed.
                DataSet dsFilesToRemove = oDsXrefs.Clone();
                int iSerialNo_FileToRemove = 0;
                int iChildSLno_FileToRemove = 0;
                string sFilesRemoveErr = String.Empty;
                // int.TryParse writes 0 into its out value when parsing fails, so the value 1 set
                // first is always replaced.
                iSerialNo_FileToRemove = 1;
                int.TryParse(xtlXrefs.Selection[0]["SL_NO"].ToString(), out iSerialNo_FileToRemove);

                iChildSLno_FileToRemove = 1;
                int.TryParse(xtlXrefs.Selection[0]["CHILD_SL_NO"].ToString(), out iChildSLno_FileToRemove);

                // Removal is done in two steps: collect the rows into dsFilesToRemove, then delete
                // them from oDsXrefs only if collecting returned 1.
                int iRemoveResult = FindFilesToRemove(oDsXrefs, iSerialNo_FileToRemove, iChildSLno_FileToRemove, ref dsFilesToRemove, ref sFilesRemoveErr);
                if (iRemoveResult == 1)
                    iRemoveResult = RemoveFiles(ref oDsXrefs, dsFilesToRemove, ref sFilesRemoveErr);

                iResult = 1;
            }
            catch (System.Exception ex)
            {
                if (ex.Message != "")
                    sErr = ex.Message;

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
            }
        ExitHere:
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            return iResult;
        }

        /// <summary>
        /// Fills dsFilesToRemove with the selected FILES row, the selected XREFVIEW row and,
        /// through CreateStructure_ToRemoveFiles, every XREFVIEW and GENEALOGY row below it.
        /// Returns 1 on success and -1 with "Failed to get details" when a lookup finds nothing.
        /// Exceptions are not caught here and reach the catch in RemoveFile.
        /// </summary>
        private int FindFilesToRemove(DataSet oDsXrefsRemove, int iSerialNo_FileToRemove, int iChildSLno_FileToRemove, ref DataSet dsFilesToRemove, ref string sFilesRemoveErr)
        {
            int iResult = -1;
            DataRow[] dRow = null;
            DataSet dsXrefsCopy = new DataSet();
            // Copy duplicates both the layout and the rows, and this copy is what gets passed to
            // the recursive search.
            dsXrefsCopy = oDsXrefsRemove.Copy();
            try
            {
                // The field oDsXrefs is checked here, not the parameter; at least three tables are
                // needed because FILES, XREFVIEW and GENEALOGY are used by name. With fewer tables
                // the method returns -1 and sets no error text.
                if (oDsXrefs != null && oDsXrefs.Tables.Count > 2)
                {
                    dsFilesToRemove = new DataSet();
                    // The clone made by the caller is replaced by a fresh empty clone, so the set
                    // starts with no rows on each call.
                    dsFilesToRemove = oDsXrefs.Clone();

                    // FILES is searched by the selected row's CHILD_SL_NO, which is its file
                    // number.
                    dRow = oDsXrefs.Tables["FILES"].Select("SL_NO=" + iChildSLno_FileToRemove.ToString());
                    if (dRow.Length > 0)
                    {
                        dsFilesToRemove.Tables["FILES"].ImportRow(dRow[0]);
                        dsFilesToRemove.Tables["FILES"].AcceptChanges();

                        // XREFVIEW is searched by the selected row's own SL_NO.
                        dRow = oDsXrefs.Tables["XREFVIEW"].Select("SL_NO=" + iSerialNo_FileToRemove.ToString());
                        if (dRow.Length > 0)
                        {
                            dsFilesToRemove.Tables["XREFVIEW"].ImportRow(dRow[0]);
                            dsFilesToRemove.Tables["XREFVIEW"].AcceptChanges();

                            if (!(CreateStructure_ToRemoveFiles(dsXrefsCopy, iSerialNo_FileToRemove, iChildSLno_FileToRemove, ref dsFilesToRemove, ref sFilesRemoveErr) == 1))
                            {
                                sFilesRemoveErr = "Failed to get details";
                                return iResult;
                            }
                        }
                        else
                        {
                            sFilesRemoveErr = "Failed to get details";
                            return iResult;
                        }
                    }
                    else
                    {
                        sFilesRemoveErr = "Failed to get details";
                        return iResult;
                    }
                    iResult = 1;
                }
            }
            finally
            {
                // The references are cleared in finally so this runs on every return, including
                // the early ones.
                dRow = null;
                dsXrefsCopy = null;
            }
            return iResult;
        }

        /// <summary>
        /// Depth-first walk over the tree below one node. Children are the XREFVIEW rows whose
        /// PARENT_SL_NO equals iSerialNo_FileToRemove; each one is imported together with the
        /// GENEALOGY pair linking the two file numbers, and the walk then repeats with that child's
        /// SL_NO and CHILD_SL_NO. Example: for node SL_NO 3 with file 2 and a child row SL_NO 7
        /// with file 5, row 7 and pair (2,5) are imported and the walk continues with (7,5).
        /// </summary>
        private int CreateStructure_ToRemoveFiles(DataSet oDsXrefsRemove, int iSerialNo_FileToRemove, int iChildSLno_FileToRemove, ref DataSet dsFilesToRemove, ref string sFilesRemoveErr)
        {
            int iResult = -1;
            DataRow[] dRow = null;
            DataRow dRowDet = null;
            DataRow[] dRowGeno = null;
            int iChildno;
            int iSLno;
            DataSet dsGet = oDsXrefsRemove.Copy();
            try
            {
                // A node with no children is a leaf and returns 1 at once, which ends this branch
                // of the recursion.
                dRow = oDsXrefs.Tables["XREFVIEW"].Select("PARENT_SL_NO=" + iSerialNo_FileToRemove.ToString());
                if (dRow.Length > 0)
                {
                    for (int i = 0; i < dRow.Length; i++)
                    {
                        dRowDet = dRow[i];
                        iChildno = 0;
                        iSLno = 0;
                        int.TryParse(dRowDet["CHILD_SL_NO"].ToString(), out iChildno);
                        int.TryParse(dRowDet["SL_NO"].ToString(), out iSLno);

                        dsFilesToRemove.Tables["XREFVIEW"].ImportRow(dRowDet);
                        // AcceptChanges after each import leaves the collected rows Unchanged, so
                        // the delete step sees them as plain rows.
                        dsFilesToRemove.AcceptChanges();

                        dRowGeno = oDsXrefs.Tables["GENEALOGY"].Select("PARENT_SL_NO=" + iChildSLno_FileToRemove.ToString() + "AND CHILD_SL_NO=" + iChildno.ToString());
                        if (dRowGeno.Length > 0)
                            dsFilesToRemove.Tables["GENEALOGY"].ImportRow(dRowGeno[0]);

                        if (!(CreateStructure_ToRemoveFiles(dsGet, iSLno, iChildno, ref dsFilesToRemove, ref sFilesRemoveErr) == 1))
                        {
                            // A failure anywhere deeper returns -1 straight away and stops the
                            // remaining siblings.
                            return -1;
                        }
                    }
                }
                else
                {
                    return 1;
                }
                iResult = 1;
            }
            finally
            {
                dRow = null;
                dRowDet = null;
                dRowGeno = null;
            }
            return iResult;
        }

        /// <summary>
        /// The parameter oDsXrefs hides the form field with the same name inside this method.
        /// Tables are matched by index i in both sets, which works because dsFilesToRemove is a
        /// clone with the same table order. FILES is skipped in the first pass; XREFVIEW rows are
        /// deleted by SL_NO and GENEALOGY rows by their parent/child pair.
        /// </summary>
        private int RemoveFiles(ref DataSet oDsXrefs, DataSet dsFilesToRemove, ref string sFilesRemoveErr)
        {
            int iResult = -1;
            DataRow[] dRow = null;          
            try
            {
                if (dsFilesToRemove != null && dsFilesToRemove.Tables.Count > 0)
                {
                    DataRow dr = null;
                    for (int i = 0; i < oDsXrefs.Tables.Count; i++)
                    {
                        if (oDsXrefs.Tables[i].TableName == "FILES")
                        {
                            continue;
                        }
                        else
                        {
                            // Rows are walked from the last to the first, and matches are deleted
                            // last to first, so removing one does not shift the rows still to be
                            // visited.
                            for (int j = (dsFilesToRemove.Tables[i].Rows.Count) - 1; j >= 0; j--)
                            {
                                if (oDsXrefs.Tables[i].TableName == "XREFVIEW")
                                {
                                    dRow = oDsXrefs.Tables[i].Select("SL_NO=" + dsFilesToRemove.Tables[i].Rows[j]["SL_NO"].ToString());
                                    if (dRow != null && dRow.Length > 0)
                                    {
                                        for (int row = dRow.Length - 1; row >= 0; row--)
                                        {
                                            dr = dRow[row];
                                            if (dr != null)
                                            {
                                                oDsXrefs.Tables[i].Rows.Remove(dr);
                                                oDsXrefs.AcceptChanges();
                                            }
                                        }

                                    }
                                }
                                else if (oDsXrefs.Tables[i].TableName == "GENEALOGY")
                                {
                                    int iParent = 0;
                                    int.TryParse(dsFilesToRemove.Tables[i].Rows[j]["PARENT_SL_NO"].ToString(), out iParent);

                                    int iChildLegNo = 0;
                                    int.TryParse(dsFilesToRemove.Tables[i].Rows[j]["CHILD_SL_NO"].ToString(), out iChildLegNo);

                                    // Only the one GENEALOGY row with the same parent and child
                                    // file numbers is deleted.
                                    dRow = oDsXrefs.Tables["GENEALOGY"].Select("PARENT_SL_NO=" + iParent.ToString() + "AND CHILD_SL_NO=" + iChildLegNo.ToString());
                                    if (dRow != null && dRow.Length > 0)
                                    {
                                        for (int row = dRow.Length - 1; row >= 0; row--)
                                        {
                                            dr = dRow[row];
                                            if (dr != null)
                                            {
                                                oDsXrefs.Tables[i].Rows.Remove(dr);
                                                oDsXrefs.AcceptChanges();
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                    oDsXrefs.AcceptChanges();

                    // FILES rows that no XREFVIEW row names in CHILD_SL_NO any more are removed.
                    // When file 5 also appears under another parent, its FILES row is kept,
                    // because that other tree row still points at it.
                    int iSlno = 0;//Remove non referenced Table to avoid Ghost Records
                    DataRow dRowFiles = null;
                    // This loop also walks from the end, because rows are removed while it runs.
                    for (int i = (oDsXrefs.Tables["FILES"].Rows.Count) - 1; i >= 0; i--)
                    {
                        dRowFiles = oDsXrefs.Tables["FILES"].Rows[i];
                        int.TryParse(dRowFiles["SL_NO"].ToString(), out iSlno);
                        dRow = oDsXrefs.Tables["XREFVIEW"].Select("CHILD_SL_NO=" + iSlno.ToString());
                        if (dRow != null && dRow.Length == 0)
                        {
                            oDsXrefs.Tables["FILES"].Rows.Remove(dRowFiles);
                            oDsXrefs.Tables["FILES"].AcceptChanges();
                        }
                    }
                    oDsXrefs.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not shown to the user; the result stays -1.
                oTools.ErrorLog(ex.ToString(), ex.Message, "RemoveFiles", this.Name, "Document");
                iResult = -1;
            }
            finally 
            {
            }
            return iResult;
        }

        #region PERFORM ARCHIVE OPERATION

        // TO arrive the slno of the file 
        private void GetSlno(DataRow oDrow, ref string sCondition, ref string sChildNo)
        {
            // Walks down from oDrow and appends to both ref strings for each descendant link:
            // sChildNo gets ",n" and sCondition gets " OR (PARENT_SL_NO =p AND CHILD_SL_NO =c)".
            // The caller must seed both strings so that the leading comma and OR fit. Example: for
            // file 4 with leaf children 6 and 9, sChildNo gains ",6,9".
            try
            {
                // Rows with HAS_CHILD 0 add nothing, so leaf children are only added by their
                // parent's loop.
                if (System.Convert.ToInt32(oDrow["HAS_CHILD"].ToString()) == 0) return;

                DataRow[] drRow = null;
                // Children are the rows whose PARENT_SL_NO equals this row's CHILD_SL_NO.
                drRow = oDsXrefs.Tables["XREFVIEW"].Select("PARENT_SL_NO =" + System.Convert.ToInt32(oDrow["CHILD_SL_NO"].ToString()).ToString());
                
                if (drRow.Length > 0)
                {
                    foreach (DataRow dr in drRow)
                    {
                        sChildNo = sChildNo + "," + dr["CHILD_SL_NO"].ToString();
                        sCondition = sCondition + " OR (PARENT_SL_NO =" + System.Convert.ToInt32(dr["PARENT_SL_NO"].ToString()).ToString() + " AND CHILD_SL_NO =" + System.Convert.ToInt32(dr["CHILD_SL_NO"].ToString()).ToString() + ")";
                        GetSlno(dr, ref sCondition, ref sChildNo);
                    }
                }
                else
                {
                    // A row marked HAS_CHILD = 1 that has no child rows adds its own link instead.
                    sChildNo = sChildNo + "," + oDrow["CHILD_SL_NO"].ToString();
                    sCondition = sCondition + " OR (PARENT_SL_NO =" + System.Convert.ToInt32(oDrow["PARENT_SL_NO"].ToString()).ToString() + " AND CHILD_SL_NO =" + System.Convert.ToInt32(oDrow["CHILD_SL_NO"].ToString()).ToString() + ")";
                    return;
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and then logged, and the strings keep whatever was appended
                // before the failure.
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
            }
        }
        #endregion PERFORM ARCHIVE OPERATION

        /// <summary>
        /// Reads the numbering settings for one GENO_KEY: table 0 holds the basic rules
        /// (USE_FILE_PROJECT, USE_FILE, CHARACTERS_FILE_PROJECT, CHARACTERS_FILE) and table 1 holds
        /// the advanced number options. Returns 1 only when GetData returns 1; on an exception
        /// rsErr gets the message and -1 is returned.
        /// </summary>
        private int Get_NumberingOptions(int iGenoKey, ref DataSet oDsGetNumOptions, ref String rsErr)
        {
            String[] SQLStmt = new String[2];
            Int32 iSelected = -1;
            Int32 iRetVal = -1;

            try
            {
                SQLStmt[0] = "*,Select USE_FILE_PROJECT,USE_FILE,CHARACTERS_FILE_PROJECT,CHARACTERS_FILE,SELECT_DOCUMENT_TEMPLATE from DP_LEVEL_DOC  " +
                    "where GENO_KEY = " + iGenoKey.ToString();
                SQLStmt[1] = "*,SELECT OBJECT_PROPERTIES,NUMBER_FROM,NUMBER_LENGTH,NUMBER_TO,POSITION_FROM,POSITION_TO,GENO_KEY FROM DP_LEVEL_DOC_AD_NUMBER_OPTION WHERE GENO_KEY =" + iGenoKey.ToString();

                iSelected = oTools.GetData(oTools.Native, SQLStmt, ref oDsGetNumOptions, ref rsErr);

                if (iSelected == 1)
                    iRetVal = 1;

                return iRetVal;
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
                rsErr = ex.Message;
                return iRetVal;
            }
            finally
            {
                // The return value is already fixed when finally runs, so clearing the array here
                // does not change it.
                SQLStmt = null;
            }
        }
        #region GENERATE DOC NO & DESCRIPTION
        /// <summary>
        /// This method is used to generate Doc No
        /// </summary>
        /// <returns>void</returns>
        /// <linkto type="SS">Source\Arch_System_Documentation\clsRefHandler.htm#GenerateDocumentPropertiesBasedonFile</linkto>
        #region PUBLIC EVENTS

        /// <summary>
        /// GenerateDocumentPropertiesBasedonFile method is used to generate document properties based on file 
        /// </summary>
        /// <linkto type="DFS">Documentation\Nucleus_5000-PDF\Arch_DFS\clsRefHandler.htm#GenerateDocumentPropertiesBasedonFile</linkto>
        /// <linkto type="SS">Source\Arch_System_Documentation\clsRefHandler.htm#GenerateDocumentPropertiesBasedonFile</linkto>
        /// <linkto type="DS">Design\Arch_DDS\clsRefHandler.htm#GenerateDocumentPropertiesBasedonFile</linkto>
        #endregion
        #endregion GENERATE DOC NO & DESCRIPTION
        private void GenerateDocumentPropertiesBasedonFile(ref DataRow oDrXref, ref string sErr)
        {
            // iLen is filled by int.TryParse when the CHARACTERS setting is a number.
            int iLen;
            int iRetVal = -1;
            string sDoc_No = string.Empty;
            string sFileName = string.Empty;
            string sOrder_No = string.Empty;
            string sDocNO = string.Empty;
            bool bUseFileProject = false;
            bool bUseFile = false;

            try
            {

                if (oDsNumOptions == null)
                    return;

                if (oDsNumOptions.Tables.Count == 0)
                    return;

                if (oDsNumOptions.Tables[0].Rows.Count == 0)
                    return;

                // When advanced options exist, AdvanceNumberingOptionNew runs first. If it fails
                // with an error text, the text is shown and the method stops; a failure without
                // text lets the basic rules below run anyway.
                if (oDsNumOptions != null && oDsNumOptions.Tables.Count > 1 && oDsNumOptions.Tables[1].Rows.Count > 0)
                {
                    iRetVal = AdvanceNumberingOptionNew(oDrXref, ref sErr);

                    if(iRetVal != 1 && sErr.Length > 0)
                    {
                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                
                // USE_FILE_PROJECT = "1" takes precedence; USE_FILE is checked only when it is not
                // "1".
                if (oDsNumOptions.Tables[0].Rows[0]["USE_FILE_PROJECT"].ToString() == "1")   //in case of linkdoc the charc depends on file name or SD/SLD so using SD/SLD option
                {
                    if (oDsNumOptions.Tables[0].Rows[0]["CHARACTERS_FILE_PROJECT"].ToString().ToUpper() == "ALL") 
                    {
                        // ALL drops only the last extension: A1.rev2.dwg splits into A1, rev2 and
                        // dwg, which are joined again as A1.rev2. A name without a dot gives an
                        // empty number, so DOC_NO is left as it was.
                        sFileName = oDrXref["FILE_NAME"].ToString();
                        string[] saNameParts = sFileName.ToString().Split('.');
                        if (saNameParts.Length > 0)
                        {
                            for (int b = 0; b < saNameParts.Length - 1; b++)
                            {
                                sDoc_No = sDoc_No + saNameParts[b].ToString().Trim() + ".";
                            }

                            if (oTools.CompileSQL(sDoc_No) != string.Empty)
                            {
                                // Removes the dot that the loop leaves after the last part.
                                sDoc_No = sDoc_No.Substring(0, sDoc_No.Length - 1);
                            }
                        }


                        bUseFileProject = true;
                        sDoc_No = sDoc_No.ToString().Trim();
                    }
                    else if (int.TryParse(oDsNumOptions.Tables[0].Rows[0]["CHARACTERS_FILE_PROJECT"].ToString(), out iLen))
                    {
                        string sVal = string.Empty; ;
                        sVal = oDrXref["FILE_NAME"].ToString();

                        if (sVal.Length > iLen)
                            sFileName = sVal.ToString().Substring(0, iLen);
                        else
                            sFileName = sVal;
                        bUseFileProject = true;

                        sDoc_No = sFileName;
                    }
                }
                else if (oDsNumOptions.Tables[0].Rows[0]["USE_FILE"].ToString() == "1")      //doc no based on file
                {
                    if (oDsNumOptions.Tables[0].Rows[0]["CHARACTERS_FILE"].ToString().ToUpper() == "ALL")
                    {
                        sDoc_No = oDrXref["FILE_NAME"].ToString();
                        string[] saNameParts = sDoc_No.ToString().Split('.');
                        if (saNameParts.Length > 0)
                        {
                            // Unlike the branch above, the full name is copied in first, so it has
                            // to be cleared before the parts are joined again.
                            sDoc_No = string.Empty;

                            for (int b = 0; b < saNameParts.Length - 1; b++)
                            {
                                sDoc_No = sDoc_No + saNameParts[b].ToString().Trim() + ".";
                            }

                            if (oTools.CompileSQL(sDoc_No) != string.Empty)
                            {
                                sDoc_No = sDoc_No.Substring(0, sDoc_No.Length - 1);
                            }
                        }
                    }
                    else if (int.TryParse(oDsNumOptions.Tables[0].Rows[0]["CHARACTERS_FILE"].ToString(), out iLen))
                    {
                        string sVal = string.Empty; 
                        sVal = oDrXref["FILE_NAME"].ToString();
                        if (sVal != string.Empty)
                        {
                            if (sVal.Length > iLen)
                                sFileName = sVal.ToString().Substring(0, iLen);
                            else
                                sFileName = sVal;
                        }

                        sDoc_No = sFileName;
                    }
                    else
                    {
                        // On this branch, and only here, a CHARACTERS_FILE value that is neither
                        // ALL nor a number stops the method with a message.
                        System.Windows.Forms.MessageBox.Show("Length specified is not valid.Please enter a valid length", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                // DOC_NO is written only when a non-empty number was built; otherwise the row
                // keeps its current DOC_NO, including any value set by the advanced options.
                if (sDoc_No.Length > 0)     //in case of link doc charac = 0 implies "" same as the below statement. So taking orderno and sod/sld into consideration
                {
                    sDocNO = sDoc_No.Trim();

                    // bUseFile is never set to true in this method, so the order number is
                    // appended only on the USE_FILE_PROJECT branch: A1 with ORDER_NO 1042 gives
                    // "A1 1042".
                    if (bUseFile || bUseFileProject)
                    {
                        if (oDrXref["ORDER_NO"].ToString().Length > 0)
                        {
                            sOrder_No = oDrXref["ORDER_NO"].ToString();
                            sDocNO = sDocNO + " " + sOrder_No.Trim();
                            oDrXref["DOC_NO"] = sDocNO.Trim();
                        }
                        else
                        {
                            oDrXref["DOC_NO"] = sDocNO.Trim();
                        }
                    }
                    else
                    {
                        oDrXref["DOC_NO"] = sDoc_No.Trim();
                    }
                }                
            }
            catch (Exception ex)
            {
                // Errors are logged without telling the user, and the row stays as it was before
                // DOC_NO would have been set.
                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
            }
            finally
            { 
                
            }
            return;
        }

        #endregion Private functions
    }

}
