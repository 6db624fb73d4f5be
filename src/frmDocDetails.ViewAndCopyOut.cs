/*
 * Opens referenced documents and historic versions of the form's document, and copies out files of
 * older versions and revisions chosen in the form's tree lists. Each action shows busy message
 * 9094 and a wait cursor, checks the relevant tree list for rows and a selection, and then hands
 * the work to a DocumentTools instance built on the shared oTools. Viewing first confirms that the
 * form's own document (iDocID) still exists. For DOC_TYPE 2 it compares file ids to offer the
 * latest file; for other types it records the view through ReferenceDocumentOperations. The three
 * copy methods place a distinct FILE_ID table in the oDsTemp field and pass it to CopyOut, and
 * failures are shown and sent to ErrorLog.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Shared;
using Lassalle.Flow;
using Workflow;
using System.Text;
using DevExpress.Data;
using System.Timers;
using System.Linq;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.ServiceProcess;
using System.Runtime.CompilerServices;
using System.Security;
using Microsoft.SqlServer.Server;
using System.Runtime.ExceptionServices;

namespace Document
{
    /// <summary> 
    /// Summary description for frmDocDetails.
    /// </summary>
    public partial class frmDocDetails : System.Windows.Forms.Form
    {
        #region 'View Referenced Document'

        /// <summary>
        /// ViewReferencedDocument
        /// </summary>
        private void ViewReferencedDocument()
        {
            //localparameter declarations
            bool blnDocExst = false;
            // iStatus stays -1 until IsDocumentExists assigns it, and the final status check of
            // the main block reads that same value, because the non-type-2 path never reassigns
            // it.
            int iStatus = -1;
            // iRefDocID and iRefDocIntRevNo stay 0 when no branch below assigns them, for example
            // when the focused association type matches none of the handled cases; that 0 then
            // reaches the lookups and queries.
            int iRefDocID = 0;
            int iRefDocIntRevNo = 0;
            // Stays 0 when the reference details have a REF_VERSION_NO column but no row for
            // iRefDocID; it is set to -1 when the dataset, its table or that column is missing.
            int iRefDocVerNo = 0;
            // Filled with columns by CreateReferenceDocumentDataset and given at most one row
            // before it is passed to ReferenceDocumentOperations.
            DataSet oDsTemp1 = new DataSet();
            string sMsg = "";
            // The current revision and version of the form's document go into the logged reference
            // row; both become 0 if reading either one throws.
            int iIntRevNo = -1;
            int iVerNo = -1;
            //create instance of document tools for method's access
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);

            // The outer catch handles anything the inner blocks do not catch, including failures
            // during selection reading, and shows generic message M_1724 instead of the exception
            // text.
            try
            {
                // The busy text and cursor set here are cleared in the finally of the main viewing
                // block further down; the validation returns below exit before that block is
                // entered.
                this.oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                //get seleted document
                if (this.iSelectedTree == 0)
                {
                    //ASSOCIATED DOCUMENTS TREE

                    //validate for single selection
                    if (xtlAD.Selection.Count > 1)
                    {
                        // Every validation failure in both branches warns and returns, so nothing
                        // is opened unless exactly one usable node is selected.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2663"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    //validate treelist's record count
                    if (xtlRD.Nodes.Count == 0)
                    {
                        MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3384"), 708025, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    //validate selected record
                    if (xtlRD.Selection.Count == 0)
                    {
                        MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2623"), 708026, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }


                    // iFocusedAssoType decides which columns of the first selected xtlRD node hold
                    // the target: client-comment and squad-checked rows use DOC_ID_ASSO and
                    // INT_REV_NO.
                    if (iFocusedAssoType == (int)eAttachmentType.ASSOCIATED_CLIENT_COMMENT || iFocusedAssoType == (int)eAttachmentType.ASSOCIATED_SQUAD_CHECKED)
                    {
                        //if Client Comments or Spec Check Rev. exists then get Doc_Id and Int_Rev_No

                        //get referenced doc's id
                        iRefDocID = this.oTools.ConvertToInt(((object)xtlRD.Selection[0]["DOC_ID_ASSO"]).ToString());
                        //get referenced doc's Int_rev_No
                        iRefDocIntRevNo = this.oTools.ConvertToInt(((object)xtlRD.Selection[0]["INT_REV_NO"]).ToString());

                    }
                    else if (iFocusedAssoType == -1)
                    {
                        //if SPECIFICATION COMMENTS exists - get REF_IDOC_ID and REF_INT_REV_NO
                        iRefDocID = this.oTools.ConvertToInt(((object)xtlRD.Selection[0]["REF_IDOC_ID"]).ToString());
                        // A value of -1 takes the specification path, where REF_IDOC_ID and
                        // REF_INT_REV_NO are tried first.
                        iRefDocIntRevNo = this.oTools.ConvertToInt(((object)xtlRD.Selection[0]["REF_INT_REV_NO"]).ToString());

                        //if SPECIFICATION COMPARISON SPECTER then Doc_Id_Asso & INT_Rev_No
                        if (!(iRefDocID > 0))
                        {
                            // A REF_IDOC_ID that is not above zero falls back to the association
                            // columns; for example REF_IDOC_ID 0 with DOC_ID_ASSO 57 gives
                            // iRefDocID 57, with the INT_REV_NO taken from the same node.
                            iRefDocID = this.oTools.ConvertToInt(((object)xtlRD.Selection[0]["DOC_ID_ASSO"]).ToString());
                            iRefDocIntRevNo = this.oTools.ConvertToInt(((object)xtlRD.Selection[0]["INT_REV_NO"]).ToString());
                        }
                    }
                }
                else
                {
                    //AUTO CHANGED VIEW FOCUSED TREE

                    //validate for single selection
                    if (xtlAD.Selection.Count > 1)
                    {
                        // The other tree runs the same three checks, but against xtlAD itself.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2663"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    //validate treelist's record count
                    if (xtlAD.Nodes.Count == 0)
                    {
                        MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3384"), 708025, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    //validate selected record
                    if (xtlAD.Selection.Count == 0)
                    {
                        MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2623"), 708026, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    //to get Ref Doc-ID, Int-Rev-no
                    if (((object)xtlAD.Selection[0].GetValue(0)).ToString().Length > 0)
                    {
                        // A node whose column 0 reads "REFERENCED DOCUMENTS" and whose column 5 is
                        // empty is treated as the heading of the list. With no children it reports
                        // no records (M_3384), and with children it asks for a selection (M_2623).
                        // Any other node supplies the id from column 1 and the internal revision
                        // from column 7.
                        if (((object)xtlAD.Selection[0].GetValue(0)).ToString().Equals("REFERENCED DOCUMENTS") && ((object)xtlAD.Selection[0].GetValue(5)).ToString().Equals(string.Empty))
                        {
                            //validate if leaf nodes are exists
                            if (!(xtlAD.Selection[0].HasChildren))
                            {
                                //display No records message
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3384"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            else if (xtlAD.Selection[0].HasChildren)
                            {
                                //display Selection Message
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2623"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }

                    //get Ref_IDoc_Id
                    iRefDocID = this.oTools.ConvertToInt(((object)xtlAD.Selection[0].GetValue(1)).ToString());

                    //get Ref_Int_Rev_No
                    iRefDocIntRevNo = this.oTools.ConvertToInt(((object)xtlAD.Selection[0].GetValue(7)).ToString());
                }

                //referenced doc's version is unknown without REF_VERSION_NO
                if (!(oDsRefDocDetails != null && oDsRefDocDetails.Tables.Count > 0) || !oDsRefDocDetails.Tables[0].Columns.Contains("REF_VERSION_NO"))
                {
                    //get referenced doc's version
                    iRefDocVerNo = -1;
                }
                else
                {
                    //get referenced doc's version from the reference details
                    DataRow[] oDrVerFound = oDsRefDocDetails.Tables[0].Select("REF_IDOC_ID=" + iRefDocID.ToString());
                    // Select filters the reference details by REF_IDOC_ID. When several rows share
                    // the id, the first row's REF_VERSION_NO wins; when none match, iRefDocVerNo
                    // keeps 0.
                    if (oDrVerFound != null && oDrVerFound.Length > 0)
                        iRefDocVerNo = this.oTools.ConvertToInt(oDrVerFound[0]["REF_VERSION_NO"].ToString());
                }

                // Existence is checked for the form's own document (iDocID), not for the
                // referenced one. A status other than 1 shows the sMsg returned by the call, and a
                // false flag shows M_1653.
                try
                {
                    //check whether doc exists or not
                    iStatus = oDocumentTools.IsDocumentExists(this.iDocID, ref blnDocExst, ref sMsg);
                    if (iStatus != 1)
                    {
                        MessageBox.Show(sMsg, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (blnDocExst == false)
                    {
                        MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1653"), 708027, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                catch (Exception exp)
                {
                    // An exception here is shown and logged but does not stop the method: iStatus
                    // keeps -1 and execution moves on to the viewing block.
                    MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        // The empty catch keeps a failing log call from replacing the error that
                        // was just shown; the same pattern recurs after every ErrorLog call in
                        // this file.
                        this.oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "Document");
                    }
                    catch
                    {
                    }
                }

                try
                {
                    // A DOC_TYPE of 2 in the first row of oDocDetails takes a direct-view path
                    // that ends in return. Any other type logs the view through
                    // ReferenceDocumentOperations, and a non-numeric DOC_TYPE throws into the
                    // catch below.
                    if (System.Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString()) == 2)
                    {
                        // Marks this DocumentTools instance as opening a referenced document for
                        // iDocID before any View call is made on it.
                        oDocumentTools.iMainDocument = iDocID;
                        oDocumentTools.bReferencedDoc = true;
                        int iShowRefDoc = 0;
                        string[] strQuery = new string[1];
                        DataSet oRefDoc = new DataSet();
                        // Reads the SHOW_REF_DOC_LATEST_VER setting from CONFIG_DOC, where isnull
                        // turns a null into 0; a -1 from GetData is rethrown with its message.
                        strQuery[0] = "*,select isnull(SHOW_REF_DOC_LATEST_VER,0) SHOW_REF_DOC_LATEST_VER from CONFIG_DOC";
                        if (this.oTools.GetData(this.oTools.Native, strQuery, ref oRefDoc, ref sMsg) == -1)
                            throw new Exception(sMsg);
                        // TryParse yields 0 for a non-numeric value, and a missing row keeps the
                        // initial 0, so only an explicit 1 selects the revision-based query and
                        // prompt.
                        if (oRefDoc != null && oRefDoc.Tables.Count > 0 && oRefDoc.Tables[0].Rows.Count > 0)
                            Int32.TryParse(oRefDoc.Tables[0].Rows[0]["SHOW_REF_DOC_LATEST_VER"].ToString(), out iShowRefDoc);
                        string[] strFileID = new string[1];
                        System.Text.StringBuilder oSQL = new System.Text.StringBuilder();
                        DataSet oDsLatestFileID = new DataSet();
                        // Both file ids start at -1, but a failed TryParse below sets each to 0,
                        // so two unreadable values compare equal and lead straight to the latest
                        // file.
                        int iLatestFileID = -1;
                        int iFileID = -1;
                        System.Windows.Forms.DialogResult iRetResult = System.Windows.Forms.DialogResult.None;
                        // With the setting on, version is ignored. The query returns the DOC_INFO
                        // row and any DOC_INFO_REV rows for the referenced revision, each tagged
                        // in TABLENAME so the first row's source can be tested.
                        if (iShowRefDoc == 1)
                        {
                            // In every branch LATEST_FILE_ID is the FILE_ID from DOC_INFO, so each
                            // returned row pairs the current file with the file it matched.
                            oSQL.Append("*,SELECT FILE_ID LATEST_FILE_ID,VERSION_NO,FILE_ID, 'DOCINFO' TABLENAME FROM DOC_INFO ");
                            oSQL.Append("WHERE IDOC_ID=" + iRefDocID.ToString() + " AND INT_REV_NO=" + iRefDocIntRevNo.ToString() + " ");
                            oSQL.Append("UNION SELECT  DI.FILE_ID LATEST_FILE_ID,DIR.VERSION_NO,DIR.FILE_ID ,'DOCINFOREV' TABLENAME FROM DOC_INFO_REV DIR ");
                            oSQL.Append("INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIR.IDOC_ID ");
                            oSQL.Append("WHERE DIR.IDOC_ID=" + iRefDocID.ToString() + " AND DIR.INT_REV_NO=" + iRefDocIntRevNo.ToString() + " ");
                        }
                        else
                        {
                            // With the setting off, the version must also match, and DOC_INFO_VER
                            // is searched as a third source. UNION drops duplicate rows across the
                            // three selects.
                            oSQL.Append("*,SELECT FILE_ID LATEST_FILE_ID,VERSION_NO,FILE_ID FROM DOC_INFO ");
                            oSQL.Append("WHERE IDOC_ID=" + iRefDocID.ToString() + " AND INT_REV_NO=" + iRefDocIntRevNo.ToString() + "  AND VERSION_NO=" + iRefDocVerNo.ToString() + " ");
                            oSQL.Append("UNION SELECT  DI.FILE_ID LATEST_FILE_ID,DIR.VERSION_NO,DIR.FILE_ID FROM DOC_INFO_REV DIR ");
                            oSQL.Append("INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIR.IDOC_ID ");
                            oSQL.Append("WHERE DIR.IDOC_ID=" + iRefDocID.ToString() + " AND DIR.INT_REV_NO=" + iRefDocIntRevNo.ToString() + " AND  DIR.VERSION_NO=" + iRefDocVerNo.ToString() + " ");
                            oSQL.Append("UNION SELECT  DI.FILE_ID LATEST_FILE_ID,DIV.VERSION_NO, DIV.FILE_ID FROM DOC_INFO_VER DIV ");
                            oSQL.Append("INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DIV.IDOC_ID ");
                            oSQL.Append("WHERE DIV.IDOC_ID=" + iRefDocID.ToString() + " AND DIV.INT_REV_NO=" + iRefDocIntRevNo.ToString() + " AND DIV.VERSION_NO=" + iRefDocVerNo.ToString() + " ");
                        }
                        // GetData takes an array of query strings, so the built SQL goes in as its
                        // single element.
                        strFileID[0] = oSQL.ToString();
                        if (this.oTools.GetData(this.oTools.Native, strFileID, ref oDsLatestFileID, ref sMsg) == -1)
                            throw new Exception(sMsg);
                        if (iShowRefDoc == 1)
                        {
                            // A first row from DOC_INFO_REV means the referenced revision is not
                            // the current DOC_INFO one, so the user is asked before anything
                            // opens.
                            if (oDsLatestFileID != null && oDsLatestFileID.Tables.Count > 0 && oDsLatestFileID.Tables[0].Rows.Count > 0 &&
                                            oDsLatestFileID.Tables[0].Rows[0]["TABLENAME"].ToString() == "DOCINFOREV")
                            {
                                iRetResult = System.Windows.Forms.MessageBox.Show("This is an old document. Do you want to view the latest file?", this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Information);
                                // No opens the referenced revision, Yes opens the current file
                                // through View with -1, -1, and Cancel returns without opening
                                // anything.
                                if (iRetResult == System.Windows.Forms.DialogResult.No)
                                    iStatus = oDocumentTools.View(iRefDocID, iRefDocIntRevNo, ref sMsg);
                                else if (iRetResult == System.Windows.Forms.DialogResult.Yes)
                                    iStatus = oDocumentTools.View(iRefDocID, ref sMsg, -1, -1);
                                else if (iRetResult == System.Windows.Forms.DialogResult.Cancel)
                                    return;
                            }
                            else if (iShowRefDoc == 1)
                                iStatus = oDocumentTools.View(iRefDocID, iRefDocIntRevNo, ref sMsg);
                        }
                        else
                        {
                            // Compares the matched file with the current one; for example FILE_ID
                            // 120 against LATEST_FILE_ID 135 prompts the user, while equal ids
                            // open the current file directly.
                            Int32.TryParse(oDsLatestFileID.Tables[0].Rows[0]["LATEST_FILE_ID"].ToString(), out iLatestFileID);
                            Int32.TryParse(oDsLatestFileID.Tables[0].Rows[0]["FILE_ID"].ToString(), out iFileID);
                            if (iFileID != iLatestFileID)
                            {
                                iRetResult = System.Windows.Forms.MessageBox.Show("This is an old file. Do you want to view the latest file?", this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Information);
                                // No opens the exact referenced revision and version, and Yes
                                // calls the same View(-1, -1) overload used in the equal-id case.
                                if (iRetResult == System.Windows.Forms.DialogResult.No)
                                    iStatus = oDocumentTools.View(iRefDocID, iRefDocIntRevNo, iRefDocVerNo, ref sMsg);
                                else if (iRetResult == System.Windows.Forms.DialogResult.Yes)
                                    iStatus = oDocumentTools.View(iRefDocID, ref sMsg, -1, -1);
                                else if (iRetResult == System.Windows.Forms.DialogResult.Cancel)
                                    return;
                            }
                            else if (iFileID == iLatestFileID)
                            {
                                iStatus = oDocumentTools.View(iRefDocID, ref sMsg, -1, -1);
                            }
                            // A -1 status that carries a message is rethrown, so the catch below
                            // shows and logs it.
                            if (iStatus == -1 && sMsg.Length > 0)
                                throw new Exception(sMsg);
                        }
                        // Type 2 documents finish here, so the reference-logging step below never
                        // runs for them.
                        return;
                    }

                    //synchronize UID
                    CreateReferenceDocumentDataset(ref oDsTemp1);

                    // This try only guards reading the current revision and version for the log
                    // row. If xtlDocRev has no nodes, iIntRevNo keeps -1 while iVerNo is still
                    // read.
                    try
                    {
                        //this block is to keep the current Referenced Document's Int_Rev_No and Version_No
                        //make use of Try-Catch so that try wont effect the following code

                        //get current doc int rev no
                        if (xtlDocRev.Nodes.Count > 0)  //to avoid exceptions
                        {
                            iIntRevNo = System.Convert.ToInt32(((object)xtlDocRev.Selection[0]["INT_REV_NO"]).ToString());
                        }

                        //get current doc version no
                        iVerNo = System.Convert.ToInt32(oDocDetails.Tables[0].Rows[0]["VERSION_NO"].ToString());
                    }
                    catch
                    {
                        //if the above code is fails then initialize 0
                        iIntRevNo = 0;
                        iVerNo = 0;
                    }

                    // A log row is added only when the reference details contain iRefDocID and
                    // oDocDetails holds the matching IDOC_ID. The row combines SHEET_NO and DOC_NO
                    // from oDocDetails with the current revision and version.
                    if (oDsRefDocDetails != null && oDsRefDocDetails.Tables.Count > 0 && oDsRefDocDetails.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] oDrFound = oDsRefDocDetails.Tables[0].Select("REF_IDOC_ID=" + iRefDocID.ToString());
                        if (oDrFound != null && oDrFound.Length > 0)
                        {
                            if (oDocDetails != null && oDocDetails.Tables.Count > 0 && oDocDetails.Tables[0].Rows.Count > 0)
                            {
                                // Looks up the form's details by the IDOC_ID of the first
                                // reference row that matched iRefDocID.
                                DataRow[] oDrRevFound = oDocDetails.Tables[0].Select("IDOC_ID=" + oDrFound[0]["IDOC_ID"]?.ToString());
                                if (oDrRevFound != null && oDrRevFound.Length > 0)
                                {
                                    DataRow oDrNewRow = oDsTemp1.Tables[0].NewRow();
                                    oDrNewRow["IDOC_ID"] = oDrFound[0]["IDOC_ID"];
                                    oDrNewRow["SHEET_NO"] = oDrRevFound[0]["SHEET_NO"];
                                    oDrNewRow["DOC_NO"] = oDrRevFound[0]["DOC_NO"];
                                    oDrNewRow["INT_REV_NO"] = iIntRevNo;
                                    oDrNewRow["VERSION_NO"] = iVerNo;
                                    oDrNewRow["REF_IDOC_ID"] = oDrFound[0]["REF_IDOC_ID"];
                                    oDsTemp1.Tables[0].Rows.Add(oDrNewRow);
                                }
                            }
                            // Runs with VIEW_REFERENCE whenever a reference row matched, even if
                            // no log row was added above; any message it sets is rethrown as an
                            // error.
                            oDocumentTools.ReferenceDocumentOperations(ref oDsTemp1, (int)ADMIN_ACTIVITY.VIEW_REFERENCE, ref sMsg, true);
                            if (sMsg.Length > 0)
                                throw new Exception(sMsg);
                        }
                    }

                    // iStatus here still holds the existence-check result. It is -1 only when that
                    // check threw, and in that case any pending sMsg is shown.
                    if (iStatus != 1)
                    {
                        if (sMsg.Trim().Length > 0)
                        {
                            MessageBox.Show(sMsg, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        return;
                    }
                }
                catch (System.Exception exp)
                {
                    MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        this.oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "Document");
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    // Clears the busy text and restores the cursor on every path that entered the
                    // main block, including the returns in the type 2 branch.
                    this.oTools.Msg();
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
            catch (System.Exception exp)
            {
                // Errors reaching this level show the fixed message M_1724, while the full
                // exception goes to the log.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1724"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    this.oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "Document");
                }
                catch
                {
                }

            }
            finally
            {
                // Drops the local DocumentTools reference once the method ends.
                oDocumentTools = null;
            }
        }
        #endregion 'View Referenced Document'

        #region 'COPY OLD VERSION'

        /// <summary>
        /// Copy Old Version (Assoaciated Document)
        /// </summary>
        private void CopyOldVersion()
        {
            // Receives CopyOut's error text when the copy does not return 1.
            string strMessage = string.Empty;
            int iReturn = -1;

            // The busy text is set before validation, and only the finally of the copy block
            // clears it.
            this.oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // No rows shows M_2194 and no selection shows M_2726; only the last branch copies
            // anything.
            if (this.xtlOV.Nodes.Count == 0)
            {
                MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2194"), 708028, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (this.xtlOV.Selection.Count == 0)
            {
                MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2726"), 708029, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // With several nodes selected, one empty FILE_ID stops the whole copy with M_449
                // before any file is copied.
                if ((this.xtlOV.Selection.Count > 1))
                {
                    for (int I = 0; I < xtlOV.Selection.Count; I++)
                    {
                        if (((object)(xtlOV.Selection[I]["FILE_ID"])).ToString() == "")
                        {
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_449"), 708035, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;

                        }

                    }
                }

                //CopyOut Source
                if (this.xtlOV.Selection.Count == 1)
                {

                    DevExpress.XtraTreeList.Nodes.TreeListNode iNode = this.xtlOV.Selection[0];
                    for (int I = 0; I < xtlOV.Selection.Count; I++)
                    {
                        //new tool changes i.e CopyInFilesFromDB method
                        DocumentTools oDocTool = new DocumentTools(ref this.oTools);
                    }
                }
                try
                {
                    //CopyOut
                    DocumentTools oDocTool = new DocumentTools(ref this.oTools);
                    // Builds a one-column table of FILE_ID values from every selected node.
                    // Convert.ToInt32 throws on an empty value, which for a single selection is
                    // caught below and shown.
                    DataTable oFileData = new DataTable();
                    oFileData.Columns.Add("FILE_ID", typeof(Int32));
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oNode in this.xtlOV.Selection)
                    {
                        DataRow dr = oFileData.NewRow();
                        dr["FILE_ID"] = Convert.ToInt32(((object)oNode.GetValue("FILE_ID")).ToString());
                        oFileData.Rows.Add(dr);
                    }

                    // oDsTemp is a form field, replaced on each call, so CopyOut receives only
                    // this selection.
                    oDsTemp = new System.Data.DataSet();
                    DataTable oFileDataTemp = new DataTable();
                    // ToTable with distinct set to true keeps each FILE_ID once; for example,
                    // selections with ids 7, 7 and 9 yield the rows 7 and 9.
                    oFileDataTemp = new DataView(oFileData).ToTable(true, new string[] { "FILE_ID" });
                    oDsTemp.Tables.Add(oFileDataTemp);
                    // AcceptChanges marks the copied rows as unchanged rather than added before
                    // the set is handed over.
                    oDsTemp.AcceptChanges();

                    // Calls CopyOut only when the set has rows.
                    if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                    {
                        // CopyOut reports success with 1; any other value shows its message and
                        // ends the action.
                        iReturn = oDocTool.CopyOut(this.oDsTemp, ref strMessage);
                        if (iReturn != 1)
                        {
                            MessageBox.Show(strMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                catch (System.Exception exp)
                {
                    MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        this.oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "Document");
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    // Clears the busy text and cursor after the copy, whether it succeeded or
                    // failed.
                    this.oTools.Msg();
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
        }

        #endregion 'COPY OLD VERSION'

        #region 'View Version History'

        /// <summary>
        /// To view the instance of Associated documents, old versions, old revisions etc
        /// </summary>
        private void ViewVersionHistory()
        {
            bool blnDocExst = false;
            // Set for association rows, and routes them to ViewAssociatedDocument instead of View.
            bool blnIsSpecAssociation = false;
            int iStatus = -1;
            // Stays -1 when ASSOCIATION_TYPE matches none of the switch cases, and is passed on
            // unchanged in that case.
            int iAssociationType = -1;
            int iViewDocId = 0;
            int iVerNo = 0;
            int iIntRevNo = 0;
            string sMsg = "";


            // Busy text and wait cursor are set before validation; the finally of the try below
            // resets them.
            this.oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            //create instance of docment tool
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);

            //validate the control for requirement (no records, no selection)
            if (this.xtlOV.Nodes.Count == 0)
            {
                //No records message
                MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2194"), 708031, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (this.xtlOV.Selection.Count == 0)
            {
                //Selection message
                MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2726"), 708032, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Only the first selected node is used. An empty IDOC_ID marks it as an
                // association row; otherwise it is a version or revision row with its own id,
                // revision and version.
                if (((object)xtlOV.Selection[0]["IDOC_ID"]).ToString() == "")
                {
                    //ASSOCIATED DOCUMENTS

                    //get assocaited doc id
                    iViewDocId = Convert.ToInt32(((object)xtlOV.Selection[0]["DOC_ID_ASSO"]).ToString());
                    // Maps the ASSOCIATION_TYPE text to an Enums.ActivityIds value, and the match
                    // is exact and case-sensitive.
                    string sAssociationType = (xtlOV.Selection[0]["ASSOCIATION_TYPE"]).ToString();
                    // Set for every association row, whatever its type.
                    blnIsSpecAssociation = true;

                    switch (sAssociationType)
                    {
                        case "SPECTER":
                            //SPEC COMP
                            iAssociationType = (int)Enums.ActivityIds.SPECTER;
                            break;

                        case "ATTACHMENT":
                            //ATTACH
                            iAssociationType = (int)Enums.ActivityIds.ATTACHMENT;
                            break;

                        case "COMMENT":
                            //ENG COMMENTS
                            iAssociationType = (int)Enums.ActivityIds.COMMENT;
                            break;

                        case "CLIENT COMMENT":
                            //CLT COMMENTS
                            iAssociationType = (int)Enums.ActivityIds.CLIENT_COMMENT;
                            break;

                        case "MARKUP":
                            //MARK UP
                            iAssociationType = (int)Enums.ActivityIds.MARKUP;
                            break;

                        case "SQUAD CHECK COMMENT":
                            //Squad Check Comment
                            iAssociationType = (int)Enums.ActivityIds.SQUAD_CHECK_COMMENT;
                            break;
                    }
                }
                else
                {
                    // Convert.ToInt32 throws on an empty or non-numeric cell, and this runs before
                    // the try below is entered.
                    iViewDocId = Convert.ToInt32(((object)xtlOV.Selection[0]["IDOC_ID"]).ToString());
                    iIntRevNo = Convert.ToInt32(((object)xtlOV.Selection[0]["INT_REV_NO"]).ToString());
                    iVerNo = Convert.ToInt32(((object)xtlOV.Selection[0]["VERSION_NO"]).ToString());
                }

                // As in ViewReferencedDocument, existence is checked for iDocID rather than for
                // the row being opened.
                try
                {
                    //check whether doc is exists or not
                    iStatus = oDocumentTools.IsDocumentExists(this.iDocID, ref blnDocExst, ref sMsg);
                    if (iStatus != 1)
                    {
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (blnDocExst == false)
                    {
                        // A missing document closes the whole form after warning M_6185.
                        MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6185"), 708033, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.Close();
                        return;
                    }
                    else
                    {
                        if (blnIsSpecAssociation)
                        {
                            // The return value of ViewAssociatedDocument is not read, and a
                            // non-empty sMsg after the call counts as failure. sMsg is cleared
                            // first so text left from the existence check is not taken for an
                            // error.
                            sMsg = "";
                            oDocumentTools.ViewAssociatedDocument(this.iDocID, iViewDocId, iAssociationType, false, ref sMsg);
                            if (sMsg.Length > 0)
                            {
                                MessageBox.Show(sMsg, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        else
                        {
                            // Passes the selected row's id, internal revision and version; the
                            // returned status is checked next.
                            iStatus = oDocumentTools.View(iViewDocId, iIntRevNo, iVerNo, ref sMsg);
                        }

                        // For association rows iStatus still holds the existence check's 1, so
                        // this check acts only on the View result.
                        if (iStatus != 1)
                        {
                            if (sMsg.Length > 0)
                                MessageBox.Show(sMsg, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                    }
                }
                catch (System.Exception exp)
                {
                    MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        this.oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "Document");
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    // Clears the busy text and cursor and drops the DocumentTools reference on
                    // every path that entered the try.
                    this.oTools.Msg();
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    oDocumentTools = null;

                }
            }
        }

        #endregion 'View Version History'

        #region 'COPY OLD REVISION'

        /// <summary>
        /// Copy OLD REVISION
        /// </summary>
        private void CopyOldRevision()
        {
            // Receives CopyOut's error text on failure.
            string strMessage = "";

            this.oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Same no-rows and no-selection checks as CopyOldVersion, applied to xtlOR with
            // messages M_2157 and M_2627.
            if (this.xtlOR.Nodes.Count == 0)
            {
                MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2157"), 708034, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (this.xtlOR.Selection.Count == 0)
            {
                MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2627"), 708035, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Unlike CopyOldVersion, there is no empty FILE_ID pre-check here. An empty cell
                // makes Convert.ToInt32 throw, and the catch shows the error.
                try
                {
                    //CopyOut
                    DocumentTools oDocTool = new DocumentTools(ref this.oTools);
                    DataTable oFileData = new DataTable();
                    oFileData.Columns.Add("FILE_ID", typeof(Int32));
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oNode in this.xtlOR.Selection)
                    {
                        DataRow dr = oFileData.NewRow();
                        dr["FILE_ID"] = Convert.ToInt32(((object)oNode.GetValue("FILE_ID")).ToString());
                        oFileData.Rows.Add(dr);
                    }

                    int iReturn = -1;
                    oDsTemp = new System.Data.DataSet();
                    DataTable oFileDataTemp = new DataTable();
                    // Duplicate FILE_IDs across selected nodes collapse to one row each before
                    // copying.
                    oFileDataTemp = new DataView(oFileData).ToTable(true, new string[] { "FILE_ID" });
                    oDsTemp.Tables.Add(oFileDataTemp);
                    // Rows are marked unchanged before CopyOut receives the set through the
                    // oDsTemp field.
                    oDsTemp.AcceptChanges();

                    if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                    {
                        // Any return other than 1 shows CopyOut's message and ends the action.
                        iReturn = oDocTool.CopyOut(this.oDsTemp, ref strMessage);
                        if (iReturn != 1)
                        {
                            MessageBox.Show(strMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                catch (System.Exception exp)
                {
                    MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        this.oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "Document");
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    // Clears the busy text and cursor whether the copy succeeded or failed.
                    this.oTools.Msg();
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }

            }
        }

        #endregion 'COPY OLD REVISION'

        #region 'Copy Old Revision BRITEVIA'

        /// <summary>
        /// Copy Old Revision BRITEVIA
        /// </summary>
        private void CopyOldRevisionBRITEVIA()
        {
            // Receives CopyOut's error text on failure.
            string strMessage = "";

            this.oTools.Msg(WMsg.MsgManager.GetMessage("9094"));
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // Runs the same flow as CopyOldRevision, but over xtlLcsRev, and uses the same message
            // keys and numeric ids.
            if (this.xtlLcsRev.Nodes.Count == 0)
            {
                MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2157"), 708034, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (this.xtlLcsRev.Selection.Count == 0)
            {
                MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2627"), 708035, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                try
                {
                    //CopyOut
                    DocumentTools oDocTool = new DocumentTools(ref this.oTools);
                    DataTable oFileData = new DataTable();
                    oFileData.Columns.Add("FILE_ID", typeof(Int32));
                    // Collects FILE_ID from every selected xtlLcsRev node, and an empty value
                    // throws into the catch below.
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oNode in this.xtlLcsRev.Selection)
                    {
                        DataRow dr = oFileData.NewRow();
                        dr["FILE_ID"] = Convert.ToInt32(((object)oNode.GetValue("FILE_ID")).ToString());
                        oFileData.Rows.Add(dr);
                    }

                    int iReturn = -1;
                    oDsTemp = new System.Data.DataSet();
                    DataTable oFileDataTemp = new DataTable();
                    // The distinct FILE_ID table replaces oDsTemp, so each file is copied out
                    // once.
                    oFileDataTemp = new DataView(oFileData).ToTable(true, new string[] { "FILE_ID" });
                    oDsTemp.Tables.Add(oFileDataTemp);
                    oDsTemp.AcceptChanges();

                    if (oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                    {
                        // Any return other than 1 shows CopyOut's message and ends the action.
                        iReturn = oDocTool.CopyOut(this.oDsTemp, ref strMessage);
                        if (iReturn != 1)
                        {
                            MessageBox.Show(strMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                catch (System.Exception exp)
                {
                    MessageBox.Show(exp.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    try
                    {
                        this.oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "Document");
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    // Clears the busy text and cursor after the copy attempt.
                    this.oTools.Msg();
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }

            }
        }

        #endregion 'Copy Old Revision BRITEVIA'

    }
}
