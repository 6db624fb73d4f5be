/*
 * Carries out the actions on the selected rows of the advanced search result grid (gridViewSR):
 * viewing a document or a correspondence, viewing a specter, bulk copy, bulk print and print
 * requests. Each action reads row handles from the grid, takes IDOC_ID and a revision column from
 * the chosen rows, and passes them to DocumentTools, FileManager, PrintManager or the
 * correspondence object held by oTools. These helpers report success with a status of 1 (or, in
 * places, any value of at least 1), and a message comes back by reference. Failures reach the user
 * in a warning box, and caught exceptions also go to oTools.ErrorLog. Small helpers at the end
 * gather the selected data rows, look up a document's creator with a parameterised Npgsql query,
 * and render the focused row as HTML in the preview pane.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Shared;
using WSecurity; using Tools = Shared.Tools;
using static Shared.Enumerators;
using Utilities;
using FileManager;
using WMsg;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

namespace Document
{
    public partial class frmAdvancedSearch : System.Windows.Forms.Form, Shared.IDocumentSearch
    {
        #region Member Functions

        #region ViewAllDocFileType
        /// <summary>
        /// Opens only the first selected row. A correspondence (DOC_TYPE 2) with a positive
        /// CORR_SOURCE goes through the creator, view-to-all and review checks and is opened
        /// through oTools.oICorrObj.LoadCorrespondenceDetails. Every other row is opened with
        /// DocumentTools.View.
        /// </summary>
        private void ViewDocument()
        {
            #region Variable Declaration
            // Holds the status of whichever call ran last: GetData, CheckCorresSentForReview or
            // View. A GetData status of -1 is read as failure.
            int i32FileStatus = -1;
            int i32NSDOCID = 0;
            string strMsg = "";
            #endregion Variable Declaration

            // Shows a status-bar text and the wait cursor. Both are reset at the end of the method
            // on the paths that reach it.
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            Document.DocumentTools odocTools = new DocumentTools(ref oTools);

            // An empty grid falls through to the reset at the end without any message.
            if (gridViewSR.RowCount == 0)
            {
                //do nothing
            }
            else if (gridViewSR.SelectedRowsCount == 0)
            {
                // Rows exist but none is selected, so the user is asked to pick one.
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_2580"),713021 , true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            else
            {
                try
                {
                    int[] iSelectedRowsArray = gridViewSR.GetSelectedRows();

                    // DevExpress gives group rows negative handles, so a group row first in the
                    // selection ends the method here.
                    if (iSelectedRowsArray[0] < 0) return;

                    // An empty IDOC_ID leaves the id at 0. A non-numeric value makes
                    // Convert.ToInt32 throw, and the outer catch shows that error.
                    if (gridViewSR.GetRowCellValue(iSelectedRowsArray[0], "IDOC_ID").ToString() != string.Empty) i32NSDOCID = Convert.ToInt32(gridViewSR.GetRowCellValue(iSelectedRowsArray[0], "IDOC_ID").ToString());

                    try
                    {
                        // A selected group row together with other selections is refused. Any
                        // exception raised by this check is swallowed, and the method carries on.
                        if (gridViewSR.IsGroupRow(iSelectedRowsArray[0]))
                        {
                            if (gridViewSR.SelectedRowsCount > 1)
                            {
                                MessageBox.Show("Select single item and try again", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                oTools.Msg();
                                Cursor.Current = Cursors.Default;
                                return;
                            }
                        }
                    }
                    catch { }

                    // Reads DOC_TYPE from the underlying DataRow. ds, internalRevNo and revisionNo
                    // are handed to the correspondence loader below.
                    DataRow doc = gridViewSR.GetDataRow(iSelectedRowsArray[0]);
                    DataSet ds = new DataSet();
                    int DocType = 0;
                    int internalRevNo = 0;
                    int revisionNo = 0;
                    bool bIsViewAccess = false;
                    bool bIsCorrspondenceSentForReview = false;

                    #region Check For IsCorrSentforReview
                    // Any failure in this block is swallowed and leaves the flag false, so the
                    // document then opens through the ordinary View path.
                    try
                    {
                        // A DOC_TYPE that does not parse leaves DocType at 0, which skips the
                        // correspondence check.
                        int.TryParse(doc["DOC_TYPE"].ToString(), out DocType);
                        if (DocType == 2) //only in case of correspondence
                        {
                            string[] arrQuery = new string[1];
                            DataSet dsTemp = new DataSet();

                            // Joins DP_LEVEL_DOC to DOC_INFO on GENO_KEY for this document. Only
                            // CORR_SOURCE of the first returned row is used.
                            arrQuery[0] = "*,SELECT GENO_CORRES,CORR_SOURCE FROM DP_LEVEL_DOC dpd inner join doc_info di on di.geno_key=dpd.geno_key WHERE di.idoc_id = " + i32NSDOCID.ToString();
                            string strErrMsg = string.Empty;
                            i32FileStatus = oTools.GetData(oTools.Native, arrQuery, ref dsTemp, ref strErrMsg);
                            if (i32FileStatus != -1)
                            {
                                if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                                {
                                    // Null, empty or zero CORR_SOURCE keeps the flag false. For
                                    // example, "3" parses to 3 and sets it, while "0" does not. A
                                    // non-numeric value throws and ends up in the empty catch.
                                    if (dsTemp.Tables[0].Rows[0]["CORR_SOURCE"] != null && dsTemp.Tables[0].Rows[0]["CORR_SOURCE"].ToString() != string.Empty && Convert.ToInt32(dsTemp.Tables[0].Rows[0]["CORR_SOURCE"].ToString()) > 0)
                                    {
                                        bIsCorrspondenceSentForReview = true;
                                    }
                                }
                            }
                        }
                    }
                    catch 
                    {
                    }

                    #endregion Check For IsCorrSentforReview 


                    // The correspondence path ends by loading the details or by throwing. It never
                    // calls DocumentTools.View.
                    if (bIsCorrspondenceSentForReview)
                    {
                        #region Check View Access


                        bool bIsSelf = false;
                        // Plain string equality between the stored CREATED_BY and the login name.
                        // The comparison is case-sensitive, and a document with no row gives an
                        // empty string.
                        if (CheckCreator(i32NSDOCID) == oTools.LoginName) 
                            bIsSelf = true;

                        bool bIsAllowedToAll = false;
                        string[] arrQuery1 = new string[1];
                        DataSet dsTemp1 = new DataSet();
                        // A row comes back only when the DOC_CORRESPONDENCE record has FETCH_MODE
                        // 2 or 3. For any other fetch mode bIsAllowedToAll stays false.
                        arrQuery1[0] = "*,SELECT CAN_VIEW_AUTO_DRAFT_TO_ALL FROM DP_LEVEL_DOC DPD INNER JOIN DOC_INFO DI ON DI.GENO_KEY=DPD.GENO_KEY " +
                            " INNER JOIN DOC_CORRESPONDENCE DC ON DC.IDOC_ID = DI.IDOC_ID WHERE DC.IDOC_ID = " + i32NSDOCID.ToString() +
                            "  AND (DC.FETCH_MODE=" + 2.ToString() + " OR DC.FETCH_MODE=" + 3.ToString() + ")";
                        string strErrMsg1 = string.Empty;

                        i32FileStatus = oTools.GetData(oTools.Native, arrQuery1, ref dsTemp1, ref strErrMsg1);
                        if (i32FileStatus != -1)
                        {
                            if (dsTemp1 != null && dsTemp1.Tables.Count > 0)
                            {
                                // The setting must parse to a positive integer. "1" grants viewing
                                // to all users, while "0" or an empty value does not.
                                if (dsTemp1.Tables[0].Rows.Count > 0 && dsTemp1.Tables[0].Rows[0]["CAN_VIEW_AUTO_DRAFT_TO_ALL"] != null && dsTemp1.Tables[0].Rows[0]["CAN_VIEW_AUTO_DRAFT_TO_ALL"].ToString() != string.Empty && Convert.ToInt32(dsTemp1.Tables[0].Rows[0]["CAN_VIEW_AUTO_DRAFT_TO_ALL"].ToString()) > 0)
                                {
                                    bIsAllowedToAll = true;
                                }

                            }

                        }

                        bool bReviewStatus = false;
                        Document.DocumentTools objdoc = new DocumentTools(ref oTools);
                        // Going by the branches below, a negative status is an error carrying
                        // strMsg, 0 means not sent for review and 1 means sent for review.
                        i32FileStatus = objdoc.CheckCorresSentForReview(i32NSDOCID, ref bReviewStatus, ref strMsg);
                        if (i32FileStatus < 0) throw new Exception(strMsg);
                        // When the correspondence is not under review, the creator or any user (if
                        // view-to-all is set) may open it, but only after an edit-access security
                        // check on the DocInfoRecord object.
                        if (i32FileStatus == 0 && (bIsSelf || bIsAllowedToAll))//corr not sent for review and creator
                        {
                            string strUserMsg = string.Empty;
                            WSecurity.CSecurity objSecMgr = new WSecurity.CSecurity(ref oTools);
                            bool bSecurityAssigned = false;
                            bSecurityAssigned = objSecMgr.SM_CheckSecurity((int)Shared.NucleusEnumerators.Nucleus_Objects.DocInfoRecord, i32NSDOCID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.EditAccess, ref strUserMsg);
                            // A false result stops the load only when the security manager also
                            // returned a message. A false result with an empty message still loads
                            // the details.
                            if (!bSecurityAssigned && strUserMsg != string.Empty) throw new Exception(strUserMsg);

                            // Loads revision 0 into the empty DataSet, with internalRevNo filled
                            // by reference, and returns straight away.
                            oTools.oICorrObj.LoadCorrespondenceDetails(i32NSDOCID, 0, ds, ref internalRevNo, revisionNo, ref strMsg);
                            return;

                        }
                        else if (i32FileStatus == 0 && !(bIsSelf || bIsAllowedToAll))//corr not sent for review and others
                        {
                            // Anyone who is neither the creator nor covered by view-to-all is
                            // refused. The outer catch turns the exception into a warning box and
                            // a log entry.
                            throw new Exception(MsgManager.GetMessage("M_17425"));
                        }
                        else if (i32FileStatus == 1)
                        {
                            // Once the correspondence is sent for review, the details are loaded
                            // whether or not the user is among its CC users. A status above 1
                            // matches none of these branches, and nothing is loaded.
                            if (objdoc.CheckUserinToCcUsers(i32NSDOCID, oTools.LoginName)) //user in ccsrtusers
                            {
                                oTools.oICorrObj.LoadCorrespondenceDetails(i32NSDOCID, 0, ds, ref internalRevNo, revisionNo, ref strMsg);
                                return;

                            }
                            else //user not in ccstrusers
                            {
                                oTools.oICorrObj.LoadCorrespondenceDetails(i32NSDOCID, 0, ds, ref internalRevNo, revisionNo, ref strMsg);
                                return;

                            }
                        }




                        #endregion Check View Access
                    }
                    else
                    {
                        // The two -1 arguments are passed as they stand. Any status other than 1
                        // shows the returned message, unless it is blank.
                        i32FileStatus = odocTools.View(i32NSDOCID, ref strMsg, -1, -1);
                        if (i32FileStatus != 1)
                        {
                            if (strMsg.Trim().Length > 0) MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }


                }
                catch (Exception Ex)
                {
                    // Shows the error first, then logs the full exception text. A failure inside
                    // ErrorLog is swallowed so that it cannot raise a second error.
                    MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                    }
                    catch { }
                }

            }

            // Clears the status bar and the wait cursor for every path that did not return early.
            oTools.Msg();
            Cursor.Current = Cursors.Default;
            odocTools = null;
        }

        #endregion

        #region ViewAllSpectors
        /// <summary>
        /// Opens the specter of the first selected row, using its IDOC_ID and REVISION_NO. A status
        /// below 1 from DocumentTools.ViewSpecter is shown as an error. The finally block restores
        /// the status bar and cursor on every exit, including the early returns.
        /// </summary>
        private void ViewSpecter()
        {
            #region Variable Declaration
            int i32DocNo = 0;
            int i32RevNo = 0;
            string strMsg = string.Empty;
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            Document.DocumentTools odocTools = new DocumentTools(ref oTools);
            #endregion Variable Declaration

            try
            {
                if (gridViewSR.RowCount == 0)
                {
                    return;
                }
                else if (gridViewSR.SelectedRowsCount == 0)
                {
                    // Having no selection is treated as an error, so the message goes through the
                    // catch and is logged as well as shown.
                    throw new Exception(oTools.GetMessage(MsgManager.GetMessage("M_2580"),713020 , true));
                }

                int[] iSelectedRowsArray = gridViewSR.GetSelectedRows();

                // A group row (negative handle) first in the selection ends the method quietly.
                // The finally block still runs.
                if (iSelectedRowsArray[0] < 0) return;

                if (gridViewSR.GetRowCellValue(iSelectedRowsArray[0], "IDOC_ID").ToString() != string.Empty) i32DocNo = Convert.ToInt32(gridViewSR.GetRowCellValue(iSelectedRowsArray[0], "IDOC_ID").ToString());

                // An empty REVISION_NO leaves the revision at 0. Non-numeric text makes
                // Convert.ToInt32 throw into the catch.
                if (gridViewSR.GetRowCellValue(iSelectedRowsArray[0], "REVISION_NO").ToString() != string.Empty) i32RevNo = Convert.ToInt32(gridViewSR.GetRowCellValue(iSelectedRowsArray[0], "REVISION_NO").ToString());

                // Success here means a status of 1 or more, so a status of 0 is also reported,
                // using whatever strMsg holds.
                if (odocTools.ViewSpecter(i32DocNo, i32RevNo, ref strMsg) < 1) throw new Exception(strMsg);



            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }

            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                odocTools = null;
            }
        }
        #endregion

        #region ViewAllSpectors
        /// <summary>
        /// Like ViewSpecter, but it takes the revision from INT_REV_NO, counts only negative
        /// statuses that carry a message as errors, and refreshes the preview pane afterwards. This
        /// method does not set the wait cursor or a status-bar text.
        /// </summary>
        private void ViewAllSpecters()
        {
            #region Variable Declaration
            Document.DocumentTools odocTools = new DocumentTools(ref oTools);
            string strMsg = string.Empty;
            int i32DocNo = 0;
            #endregion Variable Declaration

            try
            {
                if (gridViewSR.RowCount == 0)
                {
                    
                    return;
                }
                else if (gridViewSR.SelectedRowsCount == 0)
                {
                    throw new Exception(oTools.GetMessage(MsgManager.GetMessage("M_2580"),713020 , true));
                }

                int[] iSelectedRowsArray = gridViewSR.GetSelectedRows();

                if (iSelectedRowsArray[0] < 0) return;

                if (gridViewSR.GetRowCellValue(iSelectedRowsArray[0], "IDOC_ID").ToString() != string.Empty) i32DocNo = Convert.ToInt32(gridViewSR.GetRowCellValue(iSelectedRowsArray[0], "IDOC_ID").ToString());

                int i32RevNo = -1;
                // int.TryParse sets the out value to 0 when parsing fails, so an empty or
                // non-numeric INT_REV_NO sends revision 0, not the initial -1.
                int.TryParse(gridViewSR.GetRowCellValue(iSelectedRowsArray[0],"INT_REV_NO").ToString(),out i32RevNo);

                // A status of 0, or a negative status with an empty message, counts as success
                // here, so the preview refresh still runs.
                if (odocTools.ViewSpecter(i32DocNo, i32RevNo, ref strMsg) < 0 && strMsg.Length > 0) throw new Exception(strMsg);

                // Redraws the preview from the focused row, so any change made through the specter
                // viewer is shown straight away.
                RefreshDocumentDetails();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {

            }
        }
        #endregion

        #region Bulk Copy
        /// <summary>
        /// Collects the IDOC_ID of every selected row as a string and passes the whole list to
        /// DocumentTools.Copy_Bulk in one call. A status other than 1 shows strMsg.
        /// </summary>
        private void BulkCopy()
        {
            int i32Status = -1;
            string strSource = "";
            string strAction = "";
            string strMsg = "";
            string strNewFileName = "";
            DataSet ds = new DataSet();
            DataSet dsFail = new DataSet();
            DataSet dsSuccess = new DataSet();
            int[] aDocRecords = new int[100];
            ArrayList aDocs = new ArrayList();

            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;

            if (gridViewSR.RowCount == 0)
            {
                
            }
            else if (gridViewSR.SelectedRowsCount == 0)
            {
                // Having no selection only warns. The method then falls through to reset the
                // status bar and cursor.
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_2828"), 713024,true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            else
            {
                try
                {
                    aDocRecords = gridViewSR.GetSelectedRows();

                    int[] iSelectedRowsArray = gridViewSR.GetSelectedRows();
                    // Only the first handle is checked for a group row. The remaining handles are
                    // read as they come.
                    if (iSelectedRowsArray[0] < 0) return;

                    // Loops over the selected handles in selection order, so aDocs keeps the same
                    // order as the grid selection.
                    for (int i = 0; i < aDocRecords.Length; i++)
                    {
                        aDocs.Capacity = aDocs.Capacity + 1;
                        aDocs.Add(gridViewSR.GetRowCellValue(iSelectedRowsArray[i], "IDOC_ID").ToString());
                    }
                    DocumentTools objDocTools = new DocumentTools(ref oTools);
                    // Copy_Bulk receives strSource and dsFail by reference, along with the ids.
                    i32Status = objDocTools.Copy_Bulk(aDocs, ref strSource, ref dsFail, ref strMsg);
                    if (i32Status != 1)
                    {
                        MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                   
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                    }
                    catch { }
                }

            }


            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }
        #endregion

        #region Bulk Print
        /// <summary>
        /// Prints every selected document that is not a file-composition row, after a Yes/No
        /// confirmation. The print route depends on the viewer that FileManager.GetViewer selects:
        /// Web goes to Print_BulkWeb, an installed Efile_System goes to Print_Bulk, and anything
        /// else goes to the native application. For the first two routes, the documents refused for
        /// lack of permission can then be listed in a help grid.
        /// </summary>
        private void BulkPrint()
        {
            int intRetVal = -1;
            string strMsg = "";
            DataSet dsPrintStatus = new DataSet();
            ArrayList aDocs = new ArrayList();
            ArrayList aRevNos = new ArrayList();
            Enumerators.ControlSettings.ViewerSettings enumViewerSetting = Enumerators.ControlSettings.ViewerSettings.Local;
            int[] aDocRecords = new int[100];

            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;

            if (gridViewSR.RowCount == 0)
            {
                
            }
            else if (gridViewSR.SelectedRowsCount == 0)
            {
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_2828"),713024,true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            else
            {
                strMsg = MsgManager.GetMessage("M_17327");
                // The default button is No, so pressing Enter cancels the print.
                if (MessageBox.Show(oTools.GetMessage(strMsg, 713025,false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }

                try
                {
                    aDocRecords = gridViewSR.GetSelectedRows();

                    int[] iSelectedRowsArray = gridViewSR.GetSelectedRows();
                    if (iSelectedRowsArray[0] < 0) return;

                    // Builds two parallel lists. Index i of aDocs and index i of aRevNos always
                    // describe the same row.
                    for (int i = 0; i < aDocRecords.Length; i++)
                    {
                        //to check for file composition dummy files and not to pass for print
                        try
                        {
                            // A FILE_COMPOSITION of 1 marks a row that is skipped and never
                            // printed. If reading the value throws, for example because the text
                            // is not numeric, the error is logged and the row is still added.
                            if (gridViewSR.GetDataRow(iSelectedRowsArray[i])["FILE_COMPOSITION"] != null && gridViewSR.GetDataRow(iSelectedRowsArray[i])["FILE_COMPOSITION"].ToString().Length > 0 && Convert.ToInt32(gridViewSR.GetDataRow(iSelectedRowsArray[i])["FILE_COMPOSITION"].ToString()) == 1)
                            {
                                continue;
                            }
                        }
                        catch (Exception Ex2)
                        {
                            try
                            {
                                oTools.ErrorLog(Ex2.ToString(), Ex2.Message, " ", this.Name, " Document");
                            }
                            catch (Exception) { }

                        }

                        aDocs.Capacity = aDocs.Capacity + 1;
                        aRevNos.Capacity = aRevNos.Capacity + 1;
                        aDocs.Add(gridViewSR.GetRowCellValue(iSelectedRowsArray[i], "IDOC_ID").ToString());
                        aRevNos.Add(gridViewSR.GetRowCellValue(iSelectedRowsArray[i], "INT_REV_NO").ToString());

                    }

                    // Reached when every selected row was a file-composition row. The warning is
                    // shown and nothing is printed.
                    if (aDocs == null || aDocs.Count == 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_3916"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    DocumentTools objDocTools = new DocumentTools(ref oTools);
                    Utilities.DocumentTools objUtilDocTools = new Utilities.DocumentTools(ref oTools);
                    FileManager.FileManager objFileMgr = new FileManager.FileManager(ref oTools);

                    //-1 is defaulted as the print process would print the latest revision and includes only documents. 
                    intRetVal = objFileMgr.GetViewer(-1, -1, -1, Enumerators.ControlSettings.ViewMode.Print, ref enumViewerSetting, ref strMsg);
                    // The viewer lookup must return exactly 1. Otherwise its message is shown as
                    // information and no printing is attempted.
                    if (intRetVal != 1)
                    {
                        MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    //If viewer is a web viewer then
                    if (enumViewerSetting == Enumerators.ControlSettings.ViewerSettings.Web)
                    {
                        // The web route fills dsPrintStatus with one row per document. Those rows
                        // drive the permission report further down.
                        intRetVal = objUtilDocTools.Print_BulkWeb(aDocs, aRevNos, ref dsPrintStatus, ref strMsg);
                        if (intRetVal != 1)
                        {
                            if (intRetVal != 1)
                            {
                                //Some errors occured while printing one or more documents
                                if (strMsg.Length > 0) MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Checks whether the external Efile_System application is registered
                        // through oTools. If it is, all selected documents and revisions go to it
                        // in one call.
                        if (oTools.Is_ApplicationExists(Tools.ExternalApplication.Efile_System))
                        {
                            //Included on after July 12 2004 to pass all selected documents to efile system
                            intRetVal = objDocTools.Print_Bulk(aDocs, aRevNos, ref dsPrintStatus, ref strMsg);
                            if (intRetVal != 1)
                            {
                                MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        else
                        {
                            // The native route receives only the document ids, without revisions,
                            // and fills no status table. The method therefore returns after it,
                            // whatever the result, and shows a message only for a negative status
                            // with text.
                            intRetVal = objDocTools.PrintInNativeApplication(aDocs, ref strMsg);
                            if (intRetVal < 0)
                            {
                                if (strMsg.Length > 0)
                                {
                                    //Some errors occured while printing one or more documents
                                    MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                            return;
                        }
                    }

                    //Remove all records which are printed
                    if (dsPrintStatus.Tables.Count == 0)
                    {
                        return;
                    }
                    if (dsPrintStatus.Tables[0].Rows.Count == 0)
                    {
                        return;
                    }

                    // For rows in the Unchanged state, Delete only marks the row, so the foreach
                    // can keep enumerating. The AcceptChanges below then removes the marked rows.
                    foreach (DataRow drPrint in dsPrintStatus.Tables[0].Rows)
                    {
                        // IS_PERMITTED "1" (after trimming) marks a printed document. Any other
                        // value, including "0" or empty, keeps the row as a refused print.
                        if (drPrint["IS_PERMITTED"].ToString().Trim().Equals("1"))
                        {
                            drPrint.Delete();
                        }
                    }
                    dsPrintStatus.AcceptChanges();


                    // If every document was permitted, the method ends silently.
                    if (dsPrintStatus.Tables[0].Rows.Count == 0)
                    {
                        return;
                    }

                    strMsg = "Some of selected documents are not printed due to lack of permission.  Do you want to see the details?";

                    // Again defaults to No. Only Yes opens the detail grid.
                    if (MessageBox.Show(oTools.GetMessage(strMsg, 713026, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        return;
                    }

                    //If we have some documents which are not printed then show them to user along with reason

                    strMsg = "Some of selected documents are not printed due to lack of permission\r\n" +
                             "Details of the documents, which are not printed is given below\r\n" +
                             "Please have a note that permission are granted based on Document genealogy";

                    // DataColumnCollection.Remove throws ArgumentException when a column is
                    // absent, so a status table without any of these columns ends in the catch and
                    // shows that error.
                    dsPrintStatus.Tables[0].Columns.Remove("DOC_STATUS");
                    dsPrintStatus.Tables[0].Columns.Remove("ORIGINAL_F_NAME");
                    dsPrintStatus.Tables[0].Columns.Remove("PRINT_FROM");
                    dsPrintStatus.Tables[0].Columns.Remove("WATER_MARK");
                    dsPrintStatus.Tables[0].Columns.Remove("IS_PERMITTED");
                    dsPrintStatus.Tables[0].Columns.Remove("GENO_KEY");

                    dsPrintStatus.AcceptChanges();

                    // Renames the remaining columns to display captions for the help grid. A
                    // missing column name gives null here, which throws into the catch.
                    dsPrintStatus.Tables[0].Columns["DOC_NO"].ColumnName = "Document Number";
                    dsPrintStatus.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "Document Description";
                    dsPrintStatus.Tables[0].Columns["GENEALOGY_STRING"].ColumnName = "Document Genealogy";
                    dsPrintStatus.Tables[0].Columns["VERSION_NO"].ColumnName = "Version Number";
                    dsPrintStatus.Tables[0].Columns["FILE_ID"].ColumnName = "File ID";
                    dsPrintStatus.Tables[0].Columns["REVISION_NO"].ColumnName = "Internal Revision Number";
                    dsPrintStatus.AcceptChanges();
                    // Keys the table on IDOC_ID, which is the key column passed to frmHelpGrid.
                    // Setting the key fails if two rows share an IDOC_ID.
                    dsPrintStatus.Tables[0].PrimaryKey = new DataColumn[] { dsPrintStatus.Tables[0].Columns["IDOC_ID"] };
                    dsPrintStatus.AcceptChanges();

                    // Shows the refused documents modally, with the explanatory text passed
                    // through oTools.GetMessage.
                    Utilities.frmHelpGrid objHelpGrid = new Utilities.frmHelpGrid(oTools.GetMessage(strMsg, 713034, false), dsPrintStatus, "IDOC_ID");
                    objHelpGrid.ShowDialog();

                    return;
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                    }
                    catch { }
                    return;
                }
                finally
                {
                    // Only the cursor is reset here. This runs on every exit from the try,
                    // including the early returns.
                    Cursor.Current = Cursors.Default;
                }
            }

        }
        #endregion Bulk Print

        #region TE_24APR07_Production Issue_Print_Request

        /// <summary>
        /// Sends one print request for a single selected row. With more than one row selected, the
        /// work goes to PrintRequestBulk. An empty grid or an empty selection does nothing.
        /// </summary>
        private void PrintRequest()
        {
            #region Variable Declaration
            int intRetVal = -1;
            int i32DocNo = -1;
            int i32RevNo = 0;
            string sErrMsg = "";
            #endregion Variable Declaration

            
            if (gridViewSR.RowCount == 0)
            {
                //no action to be taken
            }
            else if (gridViewSR.SelectedRowsCount == 0) { 
            //no action to be takn
            }
            else if (gridViewSR.SelectedRowsCount > 1)
            {
                // PrintRequestBulk has its own error handling, so this method returns straight
                // after it.
                PrintRequestBulk();
                return;
            }
            else
                try
                {
                    int[] iSelectedRowsArray = gridViewSR.GetSelectedRows();

                    if (iSelectedRowsArray[0] < 0) return;

                    // If IDOC_ID is empty, the document id stays -1 and is passed to
                    // SendPrintRequest as it is. An empty INT_REV_NO sends revision 0.
                    if (gridViewSR.GetRowCellValue(iSelectedRowsArray[0], "IDOC_ID").ToString() != string.Empty) i32DocNo = Convert.ToInt32(gridViewSR.GetRowCellValue(iSelectedRowsArray[0], "IDOC_ID").ToString());
                    if (gridViewSR.GetRowCellValue(iSelectedRowsArray[0], "INT_REV_NO").ToString() != string.Empty) i32RevNo = Convert.ToInt32(gridViewSR.GetRowCellValue(iSelectedRowsArray[0], "INT_REV_NO").ToString());

                    int iFCFlag = 0;
                    // An empty FILE_COMPOSITION counts as 0. Only a value of exactly 1 blocks the
                    // request, with the same warning that BulkPrint shows.
                    if (gridViewSR.GetRowCellValue(iSelectedRowsArray[0], "FILE_COMPOSITION").ToString() != string.Empty) iFCFlag = Convert.ToInt32(gridViewSR.GetRowCellValue(iSelectedRowsArray[0], "FILE_COMPOSITION").ToString());
                    if (iFCFlag == 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_3916"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }


                    PrintManager objPrintMgr = new PrintManager(ref oTools);

                    // Only a status of exactly 1 goes on. Any other status shows sErrMsg, unless
                    // it is empty, and stops.
                    intRetVal = objPrintMgr.SendPrintRequest(i32DocNo, i32RevNo, ref sErrMsg);
                    if (intRetVal != 1)
                    {
                        if (sErrMsg.Length > 0) MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (intRetVal > 0)
                    {
                        frmPrintRequest oPrintReq = new frmPrintRequest(ref oTools);
                        // bCancelClick on the PrintManager instance decides which of the two
                        // information messages follows a successful call.
                        if (objPrintMgr.bCancelClick)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_2313"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_3065"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                    }
                    catch { }
                }
        }

        #endregion TE_24APR07_Production Issue_Print_Request
        #endregion Member Functions

        #region Bulk Print Request

        #region Print Request
        //Bulk Print Request
        private void PrintRequestBulk()
        {
            // Sends one print request covering all selected data rows. Each row carries a
            // NUMBER_OF_COPIES taken from SYS_CONFIG.PR_DEFAULT_COPIES, or 1 when there is no such
            // value. File-composition rows are dropped before the request goes out.
            try
            {
                int intRetVal = -1;
                string strDBMsg = "";
                string[] strColumnNames;
                DataSet dsNoOfCopies;
                dsNoOfCopies = null;
                string strPrintErr = "";

                DataSet dsPrint = new DataSet();

                int[] iSelectedRowsArray = gridViewSR.GetSelectedRows();
                if (iSelectedRowsArray[0] < 0) return;

                // Group rows are left out, so a selection made only of group rows gives an empty
                // table and the "Invalid selection" error.
                DataTable dt = GetAllSelectedNodes(iSelectedRowsArray);

                if (dt == null || dt.Rows.Count < 1)
                    throw new Exception("Invalid selection");

                strColumnNames = new string[1];
                // Reads the default copy count from SYS_CONFIG. The left join to
                // PRINT_PURPOSE_MSTR keeps the row even when no purpose matches.
                strColumnNames[0] = "*,SELECT SYS_CONFIG.PR_DEFAULT_COPIES FROM SYS_CONFIG LEFT OUTER JOIN PRINT_PURPOSE_MSTR ON SYS_CONFIG.PR_DEFAULT_PURPOSE = PRINT_PURPOSE_MSTR.PURPOSE_ID";
                intRetVal = oTools.GetData(oTools.Native, strColumnNames, ref dsNoOfCopies, ref strDBMsg);
                // The lookup must return exactly 1. Any other status shows strDBMsg and stops the
                // whole request.
                if (intRetVal != 1)
                {
                    MessageBox.Show(strDBMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The new column is an int, so the string assigned below is converted on
                // assignment. For example, a PR_DEFAULT_COPIES of 3 becomes 3 on every row.
                dt.Columns.Add("NUMBER_OF_COPIES", typeof(int));
                if (dsNoOfCopies != null && dsNoOfCopies.Tables.Count > 0 && dsNoOfCopies.Tables[0].Rows.Count > 0 && dsNoOfCopies.Tables[0].Rows[0]["PR_DEFAULT_COPIES"] != System.DBNull.Value)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr["NUMBER_OF_COPIES"] = dsNoOfCopies.Tables[0].Rows[0]["PR_DEFAULT_COPIES"].ToString();
                    }
                }
                else
                {
                    // Used when the configuration lookup returned no row or a DBNull value, so
                    // every document gets one copy.
                    foreach (DataRow dr in dt.Rows)
                        dr["NUMBER_OF_COPIES"] = 1;
                }
                // dt comes from Clone in GetAllSelectedNodes and belongs to no other DataSet, so
                // it can be added here.
                dsPrint.Tables.Add(dt);


                DataSet dsPrtReq = new DataSet();
                // Clone copies only the schema, including NUMBER_OF_COPIES, so dsPrtReq starts
                // empty and is filled only with the printable rows.
                dsPrtReq = dsPrint.Clone();

                //Make a copy of selected rows dataset excluding file composition dummy files
                foreach (DataRow dr in dsPrint.Tables[0].Rows)
                {
                    int i = 0;
                    // If the table has no FILE_COMPOSITION column, no row is imported, and the
                    // request ends with the "cannot be printed" error.
                    if (dsPrint.Tables[0].Columns.Contains("FILE_COMPOSITION"))
                    {
                        // A value that does not parse, such as an empty string, becomes 0 and the
                        // row is kept. A value of "1" drops the row.
                        int.TryParse(dr["FILE_COMPOSITION"].ToString(), out i);

                        if (i == 0)
                        {
                            dsPrtReq.Tables[0].ImportRow(dr);
                        }
                    }
                }

                if (dsPrtReq.Tables[0].Rows.Count == 0)
                {
                    string strMessage = "Selected file type cannot be printed.";
                    throw new Exception(strMessage);
                }

                PrintManager objPrintMgr = new PrintManager(ref oTools);
                // Any status below 1 is a failure. It is raised as an error only when the print
                // manager returned text, and otherwise the method just returns.
                intRetVal = objPrintMgr.SendPrintRequest(dsPrtReq, ref strPrintErr);
                if (intRetVal < 1)
                {
                    if (strPrintErr.Length > 0) throw new Exception(strPrintErr);
                    return;
                }
                else
                    MessageBox.Show(MsgManager.GetMessage("M_3065"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);


            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch { }

            }

        }
        #endregion Print Request


        #endregion Bulk Print Request
        /// <summary>
        /// The result rows behind the given row handles (group rows are skipped).
        /// </summary>
        private DataTable GetAllSelectedNodes(int[] iRowHandles)
        {
            // The "as" cast gives null when the grid is bound to anything other than a DataTable,
            // and PrintRequestBulk reports that as an invalid selection.
            DataTable oDtSource = grdSR.DataSource as DataTable;
            if (oDtSource == null) return null;
            // Clone gives an empty table with the same columns and constraints. ImportRow then
            // copies each row's values and row state into it.
            DataTable oDt = oDtSource.Clone();
            foreach (int iRow in iRowHandles)
            {
                // IsDataRow is false for group rows and for handles that do not point at a data
                // row, so those handles are skipped.
                if (!gridViewSR.IsDataRow(iRow)) continue;
                oDt.ImportRow(gridViewSR.GetDataRow(iRow));
            }
            return oDt;
        }

        /// <summary>
        /// The login that created the document.
        /// </summary>
        private string CheckCreator(int iDocId)
        {
            // The document id is bound as parameter @p0, not written into the SQL text.
            DataTable oDt = GetTable("SELECT CREATED_BY FROM DOC_INFO WHERE IDOC_ID = @p0", iDocId);
            // With no matching document the result is an empty string, which equals only an empty
            // login name.
            if (oDt.Rows.Count == 0) return string.Empty;
            return oDt.Rows[0]["CREATED_BY"].ToString();
        }

        /// <summary>
        /// Runs one new query with its values as parameters (@p0, @p1 ...).
        /// </summary>
        private DataTable GetTable(string sSql, params object[] aoArgs)
        {
            // Uses oTools.ConnectionString directly rather than oTools.GetData. Exceptions from
            // the connection or the query reach the caller unhandled.
            DataTable oDt = new DataTable();
            using (Npgsql.NpgsqlConnection oConn = new Npgsql.NpgsqlConnection(oTools.ConnectionString))
            using (Npgsql.NpgsqlCommand oCmd = new Npgsql.NpgsqlCommand(sSql, oConn))
            {
                for (int i = 0; i < aoArgs.Length; i++)
                    oCmd.Parameters.AddWithValue("p" + i, aoArgs[i] ?? DBNull.Value);
                using (Npgsql.NpgsqlDataAdapter oDa = new Npgsql.NpgsqlDataAdapter(oCmd))
                    oDa.Fill(oDt);
            }
            return oDt;
        }

        /// <summary>
        /// Shows the focused result's properties in the preview pane when the preview is on.
        /// </summary>
        private void RefreshDocumentDetails()
        {
            // Does nothing while the preview checkbox is off, leaving the earlier preview in
            // place. Any error is only logged, with no message box.
            System.Text.StringBuilder oSb = new System.Text.StringBuilder();
            DataRow oDr = null;
            try
            {
                if (!chkPreview.Checked) return;
                // Clears the preview when the grid is empty or the focus is on a group row, so
                // stale details are not shown.
                if (gridViewSR.RowCount == 0 || !gridViewSR.IsDataRow(gridViewSR.FocusedRowHandle))
                {
                    webPreview.DocumentText = string.Empty;
                    return;
                }
                oDr = gridViewSR.GetFocusedDataRow();
                oSb.Append("<html><body><table>");
                foreach (GridColumn oCol in gridViewSR.VisibleColumns)
                {
                    // Skips columns with a blank caption and columns whose field is not in the
                    // row's table, so unbound columns cannot throw here.
                    if (oCol.Caption.Trim().Length == 0 || !oDr.Table.Columns.Contains(oCol.FieldName)) continue;
                    // Caption and value are both HTML-encoded. For example, a value of A<1> is
                    // shown as A&lt;1&gt; and is not read as markup.
                    oSb.Append("<tr><td><b>" + System.Net.WebUtility.HtmlEncode(oCol.Caption) + "</b></td><td>" + System.Net.WebUtility.HtmlEncode(oDr[oCol.FieldName].ToString()) + "</td></tr>");
                }
                oSb.Append("</table></body></html>");
                webPreview.DocumentText = oSb.ToString();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "RefreshDocumentDetails", this.Name, " Document");
                }
                catch { }
            }
        }

    }
}
