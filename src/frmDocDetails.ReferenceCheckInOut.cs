/*
 * Checks documents linked to the open document out or in from its reference tree (xtlRD) and
 * associated tree (xtlAD), and holds helpers for the attachment tab. RefDocCheckOut and
 * RefDocCheckIn take the id of the single selected row from the tree that iSelectedTree names, run
 * their own guards, then pass the id to HandleCheck_In_Out_AssociatedDocs. That method compares
 * the requested action with the current holder in sCheckoutby, calls DocumentTools.Checkin or
 * Checkout, reads the file row back and updates icons and flags in oDsRefDocDetails and
 * oDsAssociated. The form fields iSelectedTree, iCheckInSelected and sCheckoutby carry state
 * between these calls, so iSelectedTree must be set before the call, and iCheckInSelected is 1
 * only while a check-in runs. The other members add a consolidated comment node, save the
 * linked-comments setting through the cache utility, set toolbar visibility, reload the tab, copy
 * vault files to temp files and start correspondence replies.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms;
using System.Data;
using Shared;
using static Shared.NucleusEnumerators;
using Nucleus_GateWay;
using WSecurity;
using WMsg;
using System.Threading;


namespace Document
{
	public partial class frmDocDetails: System.Windows.Forms.Form
	{
        /// <summary>
        /// Toggles the check state of one linked document and refreshes the grids. Check-in runs
        /// when sCheckoutby holds a user name and check-out runs when it is empty. iCheckInSelected
        /// only decides which mismatch is refused. Any failure is shown to the user, and an
        /// exception is also logged under its own tag. The method never throws to its caller.
        /// </summary>
        private void HandleCheck_In_Out_AssociatedDocs(int iRefDocId)
        {
            bool iMultipleCheckOut = false;
            int ipos = -1;
            string sMsg = "";
            DataSet oDsInput = new DataSet();
            DataSet oDsSymTypeInfo = new DataSet();
            DataSet oDsDoc = new DataSet();
            DataSet oDsDocFileInfo = new DataSet();
            DataSet oDsDocFile = new DataSet();

            // One DocumentTools instance, built on the shared oTools, serves every details,
            // existence, check-in and check-out call below.
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            try
            {
                if (oDsDoc == null || oDsDoc.Tables.Count == 0 || oDsDoc.Tables[0].Rows.Count == 0)
                {
                    // A result other than 1 from the details read ends the method with no message.
                    ipos = oDocumentTools.Get_DocumentDetails(iRefDocId, ref oDsDoc, ref sMsg);
                    if (ipos != 1) return;
                }
                // IsDocumentExists must return 1, and it sets iMultipleCheckOut. A result other
                // than 1 shows the message it returned, and a false flag shows a fixed message.
                // Both stop before any state is read or changed.
                ipos = oDocumentTools.IsDocumentExists(iRefDocId, ref iMultipleCheckOut, ref sMsg);
                if (ipos != 1)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (!iMultipleCheckOut)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1653"), 708090, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // Fills sCheckoutby for the two guards below. An id of zero or less skips the
                // read, so sCheckoutby keeps whatever value it had before.
                if (iRefDocId > 0) CheckinCheckoutStatus(iRefDocId);

                // iCheckInSelected is 1 only while RefDocCheckIn runs. A check-in request for a
                // document that nobody holds is refused here.
                if (iCheckInSelected == 1 && sCheckoutby.Length < 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_6231"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // On the check-out path (iCheckInSelected is -1), a document someone already holds
                // is refused, and the holder's name starts the message.
                if (iCheckInSelected == -1 && sCheckoutby.Length > 0)
                {
                    MessageBox.Show(sCheckoutby + " " + MsgManager.GetMessage("M_16870"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // The id is an int, so the concatenated filter holds only digits, for example
                // "WHERE IDOC_ID = 42".
                string[] oArrType = { "*, SELECT COUT_PATH FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON DI.FILE_ID = FI.FILE_ID " +
                                      "WHERE IDOC_ID = " + iRefDocId.ToString() };

                // A negative GetData result throws with its message. The catch at the end shows
                // the message and logs it.
                if (oTools.GetData(oTools.Native, oArrType, ref oDsDocFileInfo, ref sMsg) < 0)
                {
                    throw new Exception(sMsg);
                }
                if (oDsDocFileInfo != null && oDsDocFileInfo.Tables.Count > 0 && oDsDocFileInfo.Tables[0].Rows.Count > 0)
                {
                    // The checkout path from the first joined row is copied into the first row of
                    // the details that were loaded above.
                    oDsDoc.Tables[0].Rows[0]["COUT_PATH"] = oDsDocFileInfo.Tables[0].Rows[0]["COUT_PATH"];
                }
                // The holder is read again just before the action, so the choice between Checkin
                // and Checkout follows the latest server state and not the value used by the
                // guards.
                if (iRefDocId > 0) CheckinCheckoutStatus(iRefDocId);

                if (sCheckoutby.Length > 0)
                {
                    ipos = oDocumentTools.Checkin(iRefDocId, ref oDsInput, ref sMsg);
                    // bReplaceCancelled ends the method quietly, with no message and no grid
                    // update, whatever ipos holds.
                    if (oDocumentTools.bReplaceCancelled) return;
                }
                else
                {
                    ipos = oDocumentTools.Checkout(iRefDocId, ref oDsInput, ref sMsg);
                    if (oDocumentTools.bReplaceCancelled) return;
                }

                // Any result other than 1 stops before the grids are touched. A blank or
                // whitespace message means the user sees nothing.
                if (ipos != 1)
                {
                    if (!sMsg.Trim().Equals(""))
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (iRefDocId > 0)
                {
                    // Reads the file row again after the action so that the icons, file id and
                    // display name match what the server now holds.
                    string[] sArr = { "*, SELECT F.COUT_PATH,D.FILE_ID,F.COUT_BY,F.IS_CHECKEDOUT,F.ORIGINAL_F_NAME,F.FILE_TYPE FROM DOC_INFO D " +
                                    " INNER JOIN FILE_INDEX F ON D.FILE_ID=F.FILE_ID " +
                                    " WHERE D.IDOC_ID =" + iRefDocId.ToString()
                                   };
                    // -1 is kept only if the query returns no row. TryParse below always
                    // overwrites it.
                    int iIsCheckOut = -1;
                    // Blocks the UI thread for one second before the file row is read back.
                    Thread.Sleep(1000);
                    if (oTools.GetData(oTools.Native, sArr, ref oDsSymTypeInfo, ref sMsg) < 0)
                        throw new Exception(sMsg);
                    if (oDsSymTypeInfo != null && oDsSymTypeInfo.Tables.Count > 0 && oDsSymTypeInfo.Tables[0].Rows.Count > 0)
                    {
                        // The display name changes only when exactly one node is selected in
                        // xtlAD, and that node is the one renamed.
                        if (xtlAD.Selection.Count == 1)
                            xtlAD.Selection[0]["DISP_NAME"] = oDsSymTypeInfo.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString().Trim();

                        // TryParse writes 0 when it fails, so a null or non-numeric IS_CHECKEDOUT
                        // counts as checked in and gets the file-type icon.
                        int.TryParse(oDsSymTypeInfo.Tables[0].Rows[0]["IS_CHECKEDOUT"].ToString(), out iIsCheckOut);
                        // Every row whose REF_IDOC_ID text equals the id is updated. The compare
                        // is on strings, so 42 matches "42" but not "042".
                        for (int iRow = 0; iRow < oDsRefDocDetails.Tables[0].Rows.Count; iRow++)
                        {
                            if (oDsRefDocDetails.Tables[0].Rows[iRow]["REF_IDOC_ID"].ToString().Equals(iRefDocId.ToString()))
                            {
                                // Only the value 1 means checked out. The row then gets the
                                // check-out icon and flag, and its FILE_ID is left unchanged.
                                if (iIsCheckOut == 1)
                                {
                                    oDsRefDocDetails.Tables[0].Rows[iRow]["FILE_ICONS"] = ".CHECKOUTICON";
                                    oDsRefDocDetails.Tables[0].Rows[iRow]["IS_CHECKEDOUT"] = 1;
                                }
                                else
                                {
                                    // In the checked-in case the icon key is the file type in
                                    // upper case, for example "pdf" becomes "PDF", and FILE_ID
                                    // takes the id that was read back, stored as text.
                                    oDsRefDocDetails.Tables[0].Rows[iRow]["FILE_ICONS"] = oDsSymTypeInfo.Tables[0].Rows[0]["FILE_TYPE"].ToString().ToUpper();
                                    oDsRefDocDetails.Tables[0].Rows[iRow]["IS_CHECKEDOUT"] = 0;
                                    oDsRefDocDetails.Tables[0].Rows[iRow]["FILE_ID"] = oDsSymTypeInfo.Tables[0].Rows[0]["FILE_ID"].ToString().ToUpper();
                                }

                                // AcceptChanges marks the edits as unchanged, and the reference
                                // grid is refreshed once for each matching row.
                                oDsRefDocDetails.AcceptChanges();
                                xtlRD.RefreshDataSource();
                                xtlRD.Refresh();
                            }
                        }

                        // stable stays empty unless the focused group is one of the three types
                        // handled below. Any other group leaves oDsAssociated unchanged.
                        string stable = "";
                        // The client-comment and squad-check types each select their own
                        // table.
                        if (iFocusedAssoType == (int)eAttachmentType.ASSOCIATED_CLIENT_COMMENT || iFocusedAssoType == (int)eAttachmentType.ASSOCIATED_SQUAD_CHECKED)
                        {
                            if (iFocusedAssoType == (int)eAttachmentType.ASSOCIATED_CLIENT_COMMENT)
                                stable = "ASSO_CLIENT_COMMENT";
                            else
                                stable = "ASSO_SQUAD_CHECK";

                            // Nothing happens when the chosen table is missing from oDsAssociated.
                            // Rows are matched on DOC_ID_ASSO, which here plays the role
                            // REF_IDOC_ID plays for references.
                            if (oDsAssociated != null && oDsAssociated.Tables.Count > 0 && oDsAssociated.Tables.Contains(stable))
                            {
                                for (int iRow = 0; iRow < oDsAssociated.Tables[stable].Rows.Count; iRow++)
                                {
                                    if (oDsAssociated.Tables[stable].Rows[iRow]["DOC_ID_ASSO"].ToString().Equals(iRefDocId.ToString()))
                                    {
                                        if (iIsCheckOut == 1)
                                        {
                                            oDsAssociated.Tables[stable].Rows[iRow]["FILE_ICONS"] = ".CHECKOUTICON";
                                            oDsAssociated.Tables[stable].Rows[iRow]["IS_CHECKEDOUT"] = 1;
                                        }
                                        else
                                        {
                                            // The row's own FILE_TYPE is set first. Whenever the
                                            // read-back row is present, its FILE_TYPE and FILE_ID
                                            // then replace it.
                                            oDsAssociated.Tables[stable].Rows[iRow]["FILE_ICONS"] = oDsAssociated.Tables[stable].Rows[iRow]["FILE_TYPE"].ToString().ToUpper();
                                            oDsAssociated.Tables[stable].Rows[iRow]["IS_CHECKEDOUT"] = 0;
                                            if (oDsSymTypeInfo != null && oDsSymTypeInfo.Tables.Count > 0 && oDsSymTypeInfo.Tables[0].Rows.Count > 0)
                                            {
                                                oDsAssociated.Tables[stable].Rows[iRow]["FILE_ICONS"] = oDsSymTypeInfo.Tables[0].Rows[0]["FILE_TYPE"].ToString().ToUpper();
                                                oDsAssociated.Tables[stable].Rows[iRow]["FILE_ID"] = oDsSymTypeInfo.Tables[0].Rows[0]["FILE_ID"].ToString().ToUpper();
                                            }
                                        }
                                        oDsAssociated.Tables[stable].AcceptChanges();
                                        // After a match, xtlRD is rebound to this table's
                                        // DefaultView, so the reference grid shows the
                                        // client-comment or squad-check rows from then on.
                                        xtlRD.DataSource = oDsAssociated.Tables[stable].DefaultView;
                                        xtlRD.Refresh();
                                    }
                                }
                            }
                        }
                        // The reference group uses the DOC_REFERENCES table and matches on
                        // REF_IDOC_ID. Otherwise it updates rows the same way as the two groups
                        // above.
                        if (iFocusedAssoType == (int)eAttachmentType.REFERENCE_DOCUMENTS)
                        {
                            stable = "DOC_REFERENCES";
                            if (oDsAssociated != null && oDsAssociated.Tables.Count > 0 && oDsAssociated.Tables.Contains(stable))
                            {
                                for (int iRow = 0; iRow < oDsAssociated.Tables[stable].Rows.Count; iRow++)
                                {
                                    if (oDsAssociated.Tables[stable].Rows[iRow]["REF_IDOC_ID"].ToString().Equals(iRefDocId.ToString()))
                                    {
                                        if (iIsCheckOut == 1)
                                        {
                                            oDsAssociated.Tables[stable].Rows[iRow]["FILE_ICONS"] = ".CHECKOUTICON";
                                            oDsAssociated.Tables[stable].Rows[iRow]["IS_CHECKEDOUT"] = 1;
                                        }
                                        else
                                        {
                                            oDsAssociated.Tables[stable].Rows[iRow]["FILE_ICONS"] = oDsAssociated.Tables[stable].Rows[iRow]["FILE_TYPE"].ToString().ToUpper();
                                            oDsAssociated.Tables[stable].Rows[iRow]["IS_CHECKEDOUT"] = 0;
                                            if (oDsSymTypeInfo != null && oDsSymTypeInfo.Tables.Count > 0 && oDsSymTypeInfo.Tables[0].Rows.Count > 0)
                                            {
                                                oDsAssociated.Tables[stable].Rows[iRow]["FILE_ICONS"] = oDsSymTypeInfo.Tables[0].Rows[0]["FILE_TYPE"].ToString().ToUpper();
                                                oDsAssociated.Tables[stable].Rows[iRow]["FILE_ID"] = oDsSymTypeInfo.Tables[0].Rows[0]["FILE_ID"].ToString().ToUpper();
                                            }
                                        }

                                        // Each matching row commits its table and rebinds xtlRD to
                                        // DOC_REFERENCES. Several matches rebind the grid several
                                        // times.
                                        oDsAssociated.Tables[stable].AcceptChanges();
                                        xtlRD.DataSource = oDsAssociated.Tables[stable].DefaultView;
                                        xtlRD.Refresh();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            catch (System.Exception Ex)
            {
                // The error is shown first. Logging comes second, and a failure while logging is
                // swallowed so it cannot hide the first error.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "WEI_SPECTER_COUT_CHECKIN_REPLACE", "Document");
                }
                catch { }
            }
        }
        /// <summary>
        /// Handles check-out from either tree. It picks the id from xtlRD (iSelectedTree 0) or
        /// xtlAD (1). For the reference group it first registers the reference check-out, then
        /// calls the shared toggle. No id, for example when no single row is selected, means
        /// nothing happens.
        /// </summary>
        private void RefDocCheckOut()
        {
            string sMessage = string.Empty;
            int iDocId = 0;
            try
            {
                // In the reference tree the id comes from the REF_IDOC_ID column. The multi-select
                // guard still counts xtlAD's selection.
                if (iSelectedTree == 0)
                {
                    if (xtlAD.Selection.Count > 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2663"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // An empty reference tree shows a message and stops, so nothing is read from a
                    // node that does not exist.
                    if (xtlRD.Nodes.Count == 0)
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3384"), 708022, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // When the selection count is anything but 1, iDocId stays 0 and the method
                    // ends with no message.
                    if (xtlRD.Nodes.Count > 0 && xtlRD.Selection.Count == 1)
                        iDocId = oTools.ConvertToInt(xtlRD.Selection[0]["REF_IDOC_ID"].ToString());
                }

                else if (iSelectedTree == 1)
                {
                    if (xtlAD.Selection.Count > 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2663"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (xtlAD.Nodes.Count == 0)
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3384"), 708022, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (xtlAD.Selection.Count > 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2663"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // In the associated tree the id is taken from column 1 of the selected node.
                    if (xtlAD.Nodes.Count > 0 && xtlAD.Selection.Count == 1)
                        iDocId = oTools.ConvertToInt(xtlAD.Selection[0].GetValue(1).ToString());
                }

                // Ids of zero or less, for example from an empty or failed conversion, skip both
                // the reference step and the toggle.
                if (iDocId > 0)
                {
                    // In the references view, the reference row is first sent through
                    // ReferenceDocumentOperations with Check_Out. Any message returned from that
                    // call cancels the check-out.
                    if (iFocusedAssoType == (int)eAttachmentType.REFERENCE_DOCUMENTS)
                    {
                        // CreateReferenceDocumentDataset supplies the table layout, and this
                        // method adds one row to it for the selected reference.
                        DataSet oDsReferenceDoc = new DataSet();
                        CreateReferenceDocumentDataset(ref oDsReferenceDoc);

                        if (oDsRefDocDetails != null && oDsRefDocDetails.Tables.Count > 0 && oDsRefDocDetails.Tables[0].Rows.Count > 0)
                        {
                            // Filter text such as "REF_IDOC_ID=42". Only the first matching row is
                            // copied, and when there is no match the toggle runs without this
                            // step.
                            DataRow[] oDr = oDsRefDocDetails.Tables[0].Select("REF_IDOC_ID=" + iDocId.ToString());
                            if (oDr != null && oDr.Length > 0)
                            {
                                //If config flag is unchecked then we need to use REF_VERSION_NO 
                                //Else we need to use VERSION_NO
                                string[] arrType = { "*,select isnull(SHOW_REF_DOC_LATEST_VER,0) SHOW_REF_DOC_LATEST_VER from CONFIG_DOC" };
                                // When the config table has no row, or the value does not parse,
                                // this stays 0, so REF_VERSION_NO is used. The isnull in the query
                                // also turns a null setting into 0.
                                int iShowLatestRevNo = 0;
                                DataSet oDsConfigDoc = new DataSet();
                                // Only a result of exactly -1 is treated as failure here, and it
                                // throws with the query message.
                                if (oTools.GetData(oTools.Native, arrType, ref oDsConfigDoc, ref sMessage) == -1)
                                {
                                    throw new Exception(sMessage);
                                }
                                if (oDsConfigDoc != null && oDsConfigDoc.Tables.Count > 0 && oDsConfigDoc.Tables[0].Rows.Count > 0)
                                {
                                    int.TryParse(oDsConfigDoc.Tables[0].Rows[0]["SHOW_REF_DOC_LATEST_VER"].ToString(), out iShowLatestRevNo);                            
                                }
                                //Create row in the reference document table
                                DataRow oDrRef = oDsReferenceDoc.Tables[0].NewRow();
                                // The reference's own id, sheet, number and internal revision fill
                                // the row, so the operation acts on the referenced document and
                                // not on the open one.
                                oDrRef["IDOC_ID"] = oDr[0]["REF_IDOC_ID"];
                                oDrRef["SHEET_NO"] = oDr[0]["SHEET_NO"];
                                oDrRef["DOC_NO"] = oDr[0]["DOC_NO"];
                                oDrRef["INT_REV_NO"] = oDr[0]["REF_INT_REV_NO"];
                                if (iShowLatestRevNo == 0)
                                    oDrRef["VERSION_NO"] = oDr[0]["REF_VERSION_NO"];
                                else
                                    oDrRef["VERSION_NO"] = oDr[0]["VERSION_NO"];

                                // The new row must be in the table before
                                // ReferenceDocumentOperations reads the dataset.
                                oDsReferenceDoc.Tables[0].Rows.Add(oDrRef);

                                DocumentTools oDocTools = new DocumentTools(ref oTools);
                                oDocTools.ReferenceDocumentOperations(ref oDsReferenceDoc, (int)Shared.NucleusEnumerators.ReferenceOperation.Check_Out, ref sMessage, true);
                                if (sMessage.Length > 0)
                                {
                                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        }
                    }
                    // Reached for both trees, and for the reference group only after the operation
                    // returned no message. iCheckInSelected is left as it is, which selects the
                    // check-out guard.
                    HandleCheck_In_Out_AssociatedDocs(iDocId);
                }
            }

            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "tsbtnsCheckOut_Click", "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Context-menu entry for reference check-out. It fixes the source to the reference tree
        /// before calling RefDocCheckOut.
        /// </summary>
        private void tsmCheckOutRef_Click(object sender, EventArgs e)
        {
            try
            {
                // RefDocCheckOut reads iSelectedTree, so it must be set before the call.
                iSelectedTree = 0;
                RefDocCheckOut();
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "tsbtnsCheckOut_Click", "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Context-menu entry for reference check-in. It sets the same tree selector as the
        /// check-out entry.
        /// </summary>
        private void tsmCheckInRef_Click(object sender, EventArgs e)
        {
            try
            {
                iSelectedTree = 0;
                RefDocCheckIn();
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "tsbtnsCheckIn_Click", "Document");
                }
                catch { }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Handles check-in from either tree. It picks the id as RefDocCheckOut does, refuses old
        /// revisions, runs the shared toggle with iCheckInSelected set to 1, then brings the
        /// associated documents up to date. The finally block always sets iCheckInSelected back to
        /// -1, even after an error or an early return.
        /// </summary>
        private void RefDocCheckIn()
        {
            int iDocId = 0;
            try
            {
                if (iSelectedTree == 0)
                {
                    if (xtlAD.Selection.Count > 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2663"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (xtlRD.Nodes.Count == 0)
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3384"), 708022, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    if (xtlRD.Nodes.Count > 0 && xtlRD.Selection.Count == 1)
                        iDocId = oTools.ConvertToInt(xtlRD.Selection[0]["REF_IDOC_ID"].ToString());
                }

                else if (iSelectedTree == 1)
                {
                    if (xtlAD.Selection.Count > 1)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2663"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (xtlAD.Nodes.Count == 0)
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3384"), 708022, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    if (xtlAD.Nodes.Count > 0 && xtlAD.Selection.Count == 1)
                    {
                        iDocId = oTools.ConvertToInt(xtlAD.Selection[0].GetValue(1).ToString());

                        // iRetVal starts at 1, so when the id is not positive the details are not
                        // read and the empty dataset fails the row check below. The check-in then
                        // goes ahead to the later id test.
                        int iRetVal = 1;
                        DataSet oDsInfo = new DataSet();
                        DocumentTools oTools_DM = new DocumentTools(ref oTools);
                        if (iDocId > 0) iRetVal = oTools_DM.Get_DocumentDetails(iDocId, ref oDsInfo, ref sErr);
                        // The guard applies only when the details call succeeds and returns
                        // exactly one row. A blank COUT_BY stops the check-in with a warning.
                        if ((iRetVal == 1) && (oDsInfo != null) && oDsInfo.Tables.Count > 0 && oDsInfo.Tables[0].Rows.Count == 1)
                        {
                            if (oDsInfo.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Equals(string.Empty))
                            {
                                MessageBox.Show(oTools.GetMessage("The Refered document is already checked out. Please check in the file and try again", 708022, true),
                                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                    }
                }

                if (iDocId > 0)
                {
                    // When the screen shows an old revision, check-in throws. The catch shows the
                    // message, and the finally block still resets the flag.
                    if (iCalledForOldRev)
                    {
                        throw new Exception(MsgManager.GetMessage("M_9551"));
                    }

                    // Must be set before the toggle runs so that its guard refuses a document
                    // nobody holds and, on a pass, the latest holder still routes to Checkin.
                    iCheckInSelected = 1;
                    HandleCheck_In_Out_AssociatedDocs(iDocId);

                    // Runs after every toggle call, including when the toggle stopped early or
                    // showed an error, because the toggle returns nothing to test.
                    UpdateAssoDocumentToLatest();
                }
            }

            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", "tsbtnsCheckIn_Click", "Document");
                }
                catch { }
            }
            finally
            {
                // -1 is the resting value that the check-out guard in the toggle expects.
                iCheckInSelected = -1;
            }
        }



        /// <summary>
        /// Sets the flag to true only when the first selected node's column 2 parses to 0 and every
        /// other selected node's column 2 matches it. For example "0","0" gives true, "0","1" gives
        /// false, and a first value of "3" gives false. An empty selection or any exception leaves
        /// the flag false.
        /// </summary>
        private void HandleMultiSelectForAttachments(ref bool bAllowMutliSelect)
        {
            int iTransmitTo = -1;
            int iResult = -1;

            try
            {
                bAllowMutliSelect = false;
                if (xtlAD.Selection.Count > 0)
                {
                    int.TryParse(xtlAD.Selection[0].GetValue(2).ToString(), out iTransmitTo);
                    if (iTransmitTo != 0)
                        return;
                    else
                    {
                        for (int iRow = 1; iRow < xtlAD.Selection.Count; iRow++)
                        {
                            // A value that does not parse becomes 0, so it counts as equal to a
                            // first value of 0.
                            int.TryParse(xtlAD.Selection[iRow].GetValue(2).ToString(), out iResult);

                            if (iTransmitTo != iResult)
                                return;
                        }
                        bAllowMutliSelect = true;
                    }

                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are only logged, with no message to the user. A logging failure is
                // swallowed as well.
                try
                {
                    this.oTools.ErrorLog(ex.Message.ToString(), "", "HandleMultiSelectForAttachments", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// The link only starts ConsolidateComment. Errors reaching here are shown as information,
        /// with no logging.
        /// </summary>
        private void nbiConsolidatedComment_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                ConsolidateComment();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            finally { }
        }



        /// <summary>
        /// Opens the consolidated-comment dialog for this document and revision. When the dialog
        /// returns a linked comment, a node is appended under oNode_Comment, then the associated
        /// documents are reloaded.
        /// </summary>
        private void ConsolidateComment()
        {
            DataSet oDsReturn = new DataSet();
            // The array has as many slots as xtlAD has columns. Slots not assigned below, such as
            // 4 and 8, stay null in the new node.
            object[] oRowValues = new object[iXTLAD_NO_COLUMNS];
            DevExpress.XtraTreeList.Nodes.TreeListNode oTreeNode;
            oTreeNode = null;
            try
            {
                frmConsolidatedComment oFrmC = new frmConsolidatedComment(ref oTools);

                oFrmC.DocID = iDocID;
                oFrmC.iDocRevNo = iDocRevNo;

                // Modal, so oDsReturn is read only after the dialog closes.
                oFrmC.ShowDialog();
                oDsReturn = oFrmC.oDsReturn;

                if (oDsReturn != null && oDsReturn.Tables.Count > 0)
                {
                    System.String sData;
                    int iFirstDay;

                    // A blank DOC_ID_ASSO in the first row means no comment was linked. The method
                    // then returns before the reload at the end.
                    if (oDsReturn.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString().Equals(""))
                        return;

                    oTreeNode = oNode_Comment;

                    // Only a successful server date read (result 1) is reformatted to the local
                    // format. On failure the error is shown and sData is used as GetDate left it.
                    sData = String.Empty;
                    //Get the Current date From the server.			
                    iFirstDay = oTools.GetDate(ref sData, ref sErr);
                    if (iFirstDay != 1)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        sData = System.Convert.ToDateTime(sData).ToString(oTools.sLocalDateTimeFormat);
                    }
                    // The description fills column 0 and column 3. Column 1 carries the
                    // association id, which RefDocCheckOut and RefDocCheckIn later read as the
                    // document id.
                    oRowValues[0] = oDsReturn.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                    oRowValues[1] = oDsReturn.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString();
                    oRowValues[2] = oDsReturn.Tables[0].Rows[0]["ASSOCIATION_TYPE"].ToString();
                    oRowValues[3] = oDsReturn.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                    oRowValues[5] = oDsReturn.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                    oRowValues[6] = oDsReturn.Tables[0].Rows[0]["ASSOC_PURPOSE"].ToString();

                    // The returned CREATED_ON, when that column exists, is preferred over the
                    // server date for the last-modified column.
                    if (oDsReturn.Tables[0].Columns.Contains("CREATED_ON"))
                        oRowValues[iXTLAD_LAST_MODIFIED_ON] = Convert.ToDateTime(oDsReturn.Tables[0].Rows[0]["CREATED_ON"].ToString()).ToString(oTools.sLocalDateTimeFormat);
                    else
                        oRowValues[iXTLAD_LAST_MODIFIED_ON] = sData;

                    // Column 9 records the current user. Column 7 gets the link revision only when
                    // the returned table has that column.
                    oRowValues[9] = oTools.UserName;

                    //Assigning revison number in the cloned node
                    if (oDsReturn.Tables[0].Columns.Contains("LINK_OBJECT_INT_REV_NO"))
                    {
                        oRowValues[7] = oDsReturn.Tables[0].Rows[0]["LINK_OBJECT_INT_REV_NO"].ToString();
                    }

                    xtlAD.AppendNode(oRowValues, oTreeNode);
                }
                // Also runs when the dialog returned no tables, so the grid is reloaded after
                // every dialog that closes without an error.
                ShowAssociatedDocuments();
            }

            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            { }
        }

        /// <summary>
        /// Saves the linked-comments setting as one cache row, Yes when the box is checked and No
        /// when it is cleared, then reloads the associated documents. A schema failure shows a
        /// message and returns without the reload. A failure in CreateCache throws out of this
        /// handler.
        /// </summary>
        private void chkComments_CheckedChanged(object sender, System.EventArgs e)
        {
            DataSet oDsInput = new DataSet();
            DataRow oDr = null;
            cUtilities oUtility = new cUtilities(ref oTools);
            if (chkComments.Checked)
            {
                if (oUtility.GetSchemaCreateCache(ref oDsInput, ref sErr) == ReturnCode_Nucleus.Failure)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The row is built on the INPUT_MAIN table from the schema call. The process,
                // object and item types are the same in both branches, and only CACHE_VALUE
                // differs.
                oDr = oDsInput.Tables["INPUT_MAIN"].NewRow();
                oDr["PROCESS_ID"] = (int)Nucleus_GateWay.cUtilities.eCache_ProcessType.ESTABLISH_RELATION;
                oDr["CACHE_TYPE"] = (int)Nucleus_GateWay.cUtilities.eCache_ObjectTypes.DOC_ASSO_LINKED_DOCS_COMMENTS;
                oDr["CACHE_ITEM_TYPE"] = (int)Nucleus_GateWay.cUtilities.eCache_ItemTypes.DOC_ASSOCIATION;
                oDr["CACHE_VALUE"] = Shared.NucleusEnumerators.Utilities.Yes_No.Yes;
                oDsInput.Tables["INPUT_MAIN"].Rows.Add(oDr);
                oDsInput.AcceptChanges();


                if (oDsInput.Tables["INPUT_MAIN"].Rows.Count > 0)
                {
                    // Any result other than Success throws with sErr. That also skips the reload
                    // at the end.
                    if (oUtility.CreateCache(ref oDsInput, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        throw new Exception(sErr);
                    }
                }
            }
            else
            {
                if (oUtility.GetSchemaCreateCache(ref oDsInput, ref sErr) == ReturnCode_Nucleus.Failure)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                oDr = oDsInput.Tables["INPUT_MAIN"].NewRow();
                oDr["PROCESS_ID"] = (int)Nucleus_GateWay.cUtilities.eCache_ProcessType.ESTABLISH_RELATION;
                oDr["CACHE_TYPE"] = (int)Nucleus_GateWay.cUtilities.eCache_ObjectTypes.DOC_ASSO_LINKED_DOCS_COMMENTS;
                oDr["CACHE_ITEM_TYPE"] = (int)Nucleus_GateWay.cUtilities.eCache_ItemTypes.DOC_ASSOCIATION;
                oDr["CACHE_VALUE"] = Shared.NucleusEnumerators.Utilities.Yes_No.No;
                oDsInput.Tables["INPUT_MAIN"].Rows.Add(oDr);
                oDsInput.AcceptChanges();


                if (oDsInput.Tables["INPUT_MAIN"].Rows.Count > 0)
                {
                    if (oUtility.CreateCache(ref oDsInput, ref sErr) != Shared.NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        throw new Exception(sErr);
                    }
                }
            }
            // The reload runs only after the cache write succeeded or after the cleared-box write.
            ShowAssociatedDocuments();
        }
	        #region Attachment helpers

        /// <summary>
        /// Reloads the attachment tab after the document changed.
        /// </summary>
        private void RefreshAttachment()
        {
            // The flag is set for the whole reload and cleared in finally, so an exception in
            // either load cannot leave it set.
            IsRefAddOrRemoved = true;
            try
            {
                // The tab loads now only if it is the selected tab. Otherwise
                // iTabVisited_Attachments is set to 0 and nothing is loaded.
                if (tcDoc.SelectedTab == tpAtt)
                {
                    ShowAttachments();
                    FillAssoDocDetails();
                }
                else
                    iTabVisited_Attachments = 0;
            }
            finally
            {
                IsRefAddOrRemoved = false;
            }
        }

        /// <summary>
        /// The attachment toolbar offers what the focused group allows: mark-ups can be viewed
        /// with the drawing, reference documents can be checked out and in, the others replaced.
        /// </summary>
        private void VisibleButtons(int iAssociationType)
        {
            bool bMarkup = iAssociationType == (int)Shared.NucleusEnumerators.AssociationType.WEI_ASSO_MARKUP;
            // Only an association type of -1 shows the check-out and check-in buttons. Every other
            // type, markup included, shows Replace instead.
            bool bReference = iAssociationType == -1;
            bool bEditable = !iCalledForOldRev;
            tsbtnDrawing.Visible = tsbtnMarkup.Visible = bMarkup;
            tsmViewMarkupwithDrawing.Visible = tsmcreateMarkup.Visible = bMarkup;
            tsbtnCheckout.Visible = tsbtnCheckin.Visible = bReference;
            tsmcheckout.Visible = tsmCheckin.Visible = bReference;
            tsbtnReplace.Visible = tsmReplace.Visible = !bReference;
            // On an old revision, Replace, Remove and both Add entries stay visible where their
            // group allows them but are disabled.
            tsbtnReplace.Enabled = tsbtnRemove.Enabled = tsmAdd.Enabled = tsmAddSelected.Enabled = bEditable;
        }

        /// <summary>
        /// Reads who has the document checked out (sCheckoutby, empty when nobody).
        /// </summary>
        private void CheckinCheckoutStatus(int iRefDocId)
        {
            string sMessage = string.Empty;
            DataSet oDs = new DataSet();
            // Cleared first, so a failed read or a missing row leaves it empty. The toggle then
            // treats the document as held by nobody and runs Checkout.
            sCheckoutby = string.Empty;
            DocumentTools oDocTools = new DocumentTools(ref oTools);
            if (oDocTools.Get_DocumentCheckoutDetails(iRefDocId, ref oDs, ref sMessage) == 1 && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                sCheckoutby = oDs.Tables[0].Rows[0]["COUT_BY"].ToString().Trim();
        }

        // The local copies this screen made of vault files, by file id.
        private readonly System.Collections.Generic.Dictionary<int, string> dLocalCopies = new System.Collections.Generic.Dictionary<int, string>();

        /// <summary>
        /// Copies a vault file to a new temporary file with the given extension; a file the screen
        /// copied before gives that copy again, as the caller may have changed it (signed, stamped).
        /// </summary>
        private int CopyFileToLocal(int iFileId, string sExtension, ref string rsLocalPath)
        {
            string sMessage = string.Empty;
            try
            {
                // A cached path counts only while its file still exists. On a hit the sExtension
                // argument is ignored and the earlier copy is returned. A deleted copy falls
                // through to a fresh one.
                if (dLocalCopies.TryGetValue(iFileId, out rsLocalPath) && System.IO.File.Exists(rsLocalPath)) return 1;
                FileManager.FileManager oFileManager = new FileManager.FileManager(ref oTools);
                // The name is a 32-character hex GUID plus the extension, for example ".pdf", in
                // the user's temp folder, so separate calls never share a file name.
                rsLocalPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + sExtension);
                // A Copy result below 1 throws. The catch clears the path, so a failed copy is
                // never added to the dictionary.
                if (oFileManager.Copy(iFileId, rsLocalPath, ref sMessage, 0) < 1) throw new Exception(sMessage);
                dLocalCopies[iFileId] = rsLocalPath;
                return 1;
            }
            catch (Exception ex)
            {
                // On failure the caller gets an empty path and -1. A message is shown only when
                // the exception has text, and the error is logged.
                rsLocalPath = string.Empty;
                if (ex.Message.Length > 0) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "CopyFileToLocal", this.Name, "Document"); }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// Links an existing document as the reply to the correspondence row.
        /// </summary>
        private void AddReplyFromWrench(DataSet dsAssociated)
        {
            string sMessage = string.Empty;
            // Only the first row's IDOC_ID is used, and a null or empty dataset does nothing.
            if (dsAssociated == null || dsAssociated.Tables.Count == 0 || dsAssociated.Tables[0].Rows.Count == 0) return;
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            // The message is shown only when the call fails and also returns non-blank text.
            // Otherwise a failure passes silently.
            if (oDocumentTools.AddExisitingCorrespondenceReply(dsAssociated.Tables[0].Rows[0]["IDOC_ID"].ToString(), ref sMessage, null) != 1 && sMessage.Trim().Length > 0)
                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// A new reply is a new correspondence of the same project and genealogy, opened for the
        /// user to add from disk.
        /// </summary>
        private void AddReplyFromDisk(DataSet dsAssociated, bool bShowDialog)
        {
            if (dsAssociated == null || dsAssociated.Tables.Count == 0 || dsAssociated.Tables[0].Rows.Count == 0) return;
            DataRow oDr = dsAssociated.Tables[0].Rows[0];
            // A missing MAIL_DIRECTION column counts as 0. A direction of 1 passes 2 to the new
            // correspondence, and any other value passes 1.
            int iDirection = oDr.Table.Columns.Contains("MAIL_DIRECTION") ? oTools.ConvertToInt(oDr["MAIL_DIRECTION"].ToString()) : 0;
            // Genealogy key and order id come from the row, and ORDER_NO falls back to an empty
            // string when that column is missing. The dialog flag is passed inverted.
            oTools.oIShowObj.ShowNewCorrespondence(-1, oTools.ConvertToInt(oDr["GENO_KEY"].ToString()), iDirection == 1 ? 2 : 1, true,
                oTools.ConvertToInt(oDr["ORDER_ID"].ToString()), oDr.Table.Columns.Contains("ORDER_NO") ? oDr["ORDER_NO"].ToString() : string.Empty, !bShowDialog, 1, null);
        }

        #endregion
    }
}
