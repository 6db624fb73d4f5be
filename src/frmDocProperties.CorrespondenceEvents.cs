/*
 * Event handlers on the document properties form for correspondence details. They link the
 * document as a reply to another document and switch labels and reply controls between incoming
 * and outgoing modes. They also enable or clear reply-required fields and clear the project,
 * status, genealogy and workflow selections. Their shared state is form fields: iCorrespondence,
 * iParentDocId, txtOrder.Tag, iORDER_ID, bOverride, eMode and the oDsInput dataset. Most handlers
 * catch any exception and pass it to oTools.ErrorLog, and ignore a failure of the logging itself,
 * so a half-applied UI change can remain. The genealogy, workflow and numbering handlers catch
 * exceptions silently.
 */
using System;

using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Resources;

using WSecurity;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraEditors.Repository;

namespace Document
{
    public partial class frmDocProperties : System.Windows.Forms.Form
    {
        #region Correspondence type and related document reference
        /// <summary>
        /// Finds the document to reply to with DocumentTools.Get_Documents, passing the trimmed
        /// txtOrder text and, when txtOrder.Tag holds an order id other than -2, that id. If
        /// nothing is found it returns without changing anything. Otherwise it reconciles the found
        /// document's order with the form's order, then stores the first row's IDOC_ID in
        /// iParentDocId and its DOC_NO in txtAddasreply.
        /// </summary>
        private void btnAddasreply_Click(object sender, System.EventArgs e)
        {
            int ret = 0;
            int iRevNo = 0;
            string[] sDocTypeIdChd = null;
            DataSet oDataSet = new DataSet();
            DataSet DsRelatedProject = new DataSet();
            DataSet Ds=new DataSet();
            DataSet ds = new DataSet();
            string sChildren = string.Empty;
            string sErr = "";
            string[] sArrChd = null;

            // Built over oTools by reference and dropped in the finally block, on success, early
            // return or error alike.
            DocumentTools oDocTools = new DocumentTools(ref oTools);
             try
            {
                // Returning here leaves iParentDocId and txtAddasreply exactly as they were.
                if (this.iCorrespondence != 1)  // not a correspondence document type
                    return;  

                // A Tag of -2 is treated the same as no order, so the lookup passes 0 as the order
                // id. A non-numeric Tag makes Convert.ToInt32 throw, and the catch below logs the
                // error and shows M_1610.
                if ((this.txtOrder.Tag != null) && (this.txtOrder.Tag.ToString() != string.Empty) && (Convert.ToInt32(this.txtOrder.Tag) != -2))
                    ret = oDocTools.Get_Documents(ref DsRelatedProject, 1, Convert.ToInt32(this.txtOrder.Tag), this.txtOrder.Text.Trim(), iRevNo, ref sErr);
                else
                    ret = oDocTools.Get_Documents(ref DsRelatedProject, 1, 0, this.txtOrder.Text.Trim(), iRevNo, ref sErr);
                // Any return code other than 1 ends the handler quietly, and sErr is not shown to
                // the user.
                if (ret != 1)
                    return;

                // A null result, one with no tables, or an empty first table all leave the reply
                // link unset. Only row 0 is used afterwards, so extra rows are ignored.
                if (DsRelatedProject == null)
                    return;
                if (DsRelatedProject.Tables.Count == 0)
                    return;
                if (DsRelatedProject.Tables[0].Rows.Count == 0)
                    return;

                // The same -2 test decides the branch. With an order already on the form, the
                // found document must match it. Without one, the found document may supply it.
                if ((this.txtOrder.Tag != null) && (this.txtOrder.Tag.ToString() != string.Empty) && (Convert.ToInt32(this.txtOrder.Tag) != -2))
                {
                    // An empty ORDER_ID on the found document skips the comparison, so the link is
                    // made whatever order the form holds.
                    if (DsRelatedProject.Tables[0].Rows[0]["ORDER_ID"].ToString() != string.Empty)
                    {
                        // Example: Tag 12 with a row ORDER_ID of 15 enters the mismatch branch,
                        // while Tag 15 with ORDER_ID 15 falls straight through to the final
                        // assignment.
                        if (Convert.ToInt32(DsRelatedProject.Tables[0].Rows[0]["ORDER_ID"].ToString()) != Convert.ToInt32(this.txtOrder.Tag))
                        {
                            // When iProjRelated is 1, a reply across different orders is refused
                            // outright with M_3895 and nothing is linked.
                            if (this.iProjRelated == 1)
                            {

                                System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3895"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                return;
                            }
                            else
                            {
                                // The link fields are filled before the question is asked and
                                // emptied again if the user declines. The default button is No.
                                this.iParentDocId = Convert.ToInt32(DsRelatedProject.Tables[0].Rows[0]["IDOC_ID"].ToString());
                                txtAddasreply.Text = DsRelatedProject.Tables[0].Rows[0]["DOC_NO"].ToString();
                                if (System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3896"), 702000, true), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                                {
                                    // Declining resets both link fields, and txtOrder keeps its
                                    // original order.
                                    txtAddasreply.Text = "";
                                    this.iParentDocId = 0;
                                    return;
                                }
                                else
                                {
                                    // Accepting moves the form to the found document's order, so
                                    // the parent document and the order set below belong together.
                                    this.txtOrder.Tag = Convert.ToInt32(DsRelatedProject.Tables[0].Rows[0]["ORDER_ID"].ToString());
                                    this.txtOrder.Text = DsRelatedProject.Tables[0].Rows[0]["ORDER_NO"].ToString();
                                }
                            }
                        }
                     }
                }
                else
                {
                    // With no order on the form, the found document's order is adopted only when
                    // both its id and its number are non-empty.
                    if (DsRelatedProject.Tables[0].Rows[0]["ORDER_ID"].ToString() != string.Empty && DsRelatedProject.Tables[0].Rows[0]["ORDER_NO"].ToString() != string.Empty)
                    {
                        this.txtOrder.Tag = Convert.ToInt32(DsRelatedProject.Tables[0].Rows[0]["ORDER_ID"].ToString());
                        this.txtOrder.Text = DsRelatedProject.Tables[0].Rows[0]["ORDER_NO"].ToString();
                    }
                }
                // Reached on every path that did not return. In the accepted-mismatch branch it
                // rewrites the same values set before the prompt.
                this.iParentDocId = Convert.ToInt32(DsRelatedProject.Tables[0].Rows[0]["IDOC_ID"].ToString());
                txtAddasreply.Text = DsRelatedProject.Tables[0].Rows[0]["DOC_NO"].ToString();
            }
           catch (Exception okErr)
            {
               // A failure while logging is swallowed so that the M_1610 message still appears.
               try
               {
                   oTools.ErrorLog(okErr.ToString(), okErr.Message, " ", this.Name, " Document");
               }
               catch { }
               System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_1610"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
                    finally
            {
                oDocTools = null;

            }
        }

      
        /// <summary>
        /// Shows the incoming layout with receipt-date and to-be-replied labels, and hides the four
        /// reply-expected-from controls. When unchecked it applies the outgoing layout, mirroring
        /// rbtOutgoing_CheckedChanged, so both handlers leave the same control visibility for
        /// either choice whichever fires last.
        /// </summary>
        private void rbtIncoming_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (rbtIncoming.Checked)
                {
                    lblrepliedby.Text = "To be Replied By";
                    lblAreplayDate.Text = "Actual Reply Date";
                    lblreceiptDt.Text = "Receipt Date *";
                    lblReExpFrom.Visible = false;
                    txtRepExpectedfrom.Visible = false;
                    btnReplExpeFrom.Visible = false;
                    btnRepExpectFrClear.Visible = false;

                }
                else
                {
                    lblrepliedby.Text = "Reply to be Received by";
                    lblAreplayDate.Text = "Actual Reply Receipt Date";
                    lblreceiptDt.Text = "Issue Date *";
                    lblReExpFrom.Visible = true;
                    txtRepExpectedfrom.Visible = true;
                    btnReplExpeFrom.Visible = true;
                    btnRepExpectFrClear.Visible = true;
                }
            }
            catch (Exception oErr)
            {
                try
                {

                // Only logs. Labels already changed before the exception keep their new values.
                oTools.ErrorLog(oErr.ToString(), oErr.Message, " ", this.Name, " Document"); }
                catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Shows the reply-expected-from controls and outgoing labels when checked. The else branch
        /// restores the incoming texts and hides those controls again.
        /// </summary>
        private void rbtOutgoing_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (rbtOutgoing.Checked)
                {
                    lblReExpFrom.Visible = true;
                    txtRepExpectedfrom.Visible = true;
                    btnReplExpeFrom.Visible = true;
                    btnRepExpectFrClear.Visible = true;
               
                    lblrepliedby.Text = "Reply to be Received By";
                    lblAreplayDate.Text = "Actual Reply Receipt Date";
                    lblreceiptDt.Text = "Issue Date *";
                }
                else // both radio buttons cleared
                {
                    lblReExpFrom.Visible = false;
                    txtRepExpectedfrom.Visible = false;
                    btnReplExpeFrom.Visible = false;
                    btnRepExpectFrClear.Visible = false;

                    lblrepliedby.Text = "To be Replied By";
                    lblAreplayDate.Text = "Actual Reply Date";
                    lblreceiptDt.Text = "Receipt Date *";
                }
            }
            catch (Exception oErr)
            {

                try
                {
                oTools.ErrorLog(oErr.ToString(), oErr.Message, " ", this.Name, " Document"); }
                catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Turns all reply-tracking controls on or off together. dtpRcvBackDate is unchecked in
        /// both branches, so its date starts unset each time the box is toggled.
        /// </summary>
        private void chkReplyReq_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (chkReplyReq.Checked == true)
                {
                    dtpRcvBackDate.Enabled = true;
                    dtpRcvBackDate.Checked = false;
                    txtrepliedby.Enabled = true;
                    btnrepliedBy.Enabled = true;
                    btnReplayClear.Enabled = true;
                    dtpActReReceDate.Enabled = true;
                    txtRepExpectedfrom.Enabled = true;
                    btnReplExpeFrom.Enabled = true;
                    btnRepExpectFrClear.Enabled = true;

                }
                else
                {
                    dtpRcvBackDate.Enabled = false;
                    dtpRcvBackDate.Checked = false;
                    txtrepliedby.Enabled = false;
                    btnrepliedBy.Enabled = false;
                    btnReplayClear.Enabled = false;
                    dtpActReReceDate.Enabled = false;
                    txtRepExpectedfrom.Enabled = false;
                    btnReplExpeFrom.Enabled = false;
                    btnRepExpectFrClear.Enabled = false;
                    // Clearing both Text and Tag of the two person fields stops an earlier
                    // selection from staying on the form once no reply is required.
                    txtrepliedby.Text = "";
                    txtrepliedby.Tag = "";
                    txtRepExpectedfrom.Text = "";
                    txtRepExpectedfrom.Tag = "";
                }
            }
            catch (Exception oErr)
            {
                try
                {
                oTools.ErrorLog(oErr.ToString(), oErr.Message, " ", this.Name, " Document"); }
                catch { }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Removes the order from the form by clearing txtOrder, zeroing iORDER_ID and unbinding
        /// the revision series list before ShowRevSeries runs. It then resets the order and project
        /// columns on every row of the first input table flagged SELECTED=1. Rows without that flag
        /// keep their project values.
        /// </summary>
        private void btnDelProj_Click(object sender, System.EventArgs e)
        {
            try
            {
                txtOrder.Text = "";
                txtOrder.Tag = "";
                iORDER_ID = 0;
                cboRevisionSeriesMap.DataSource = null;

                ShowRevSeries();

                if (oDsInput != null)
                    if (oDsInput.Tables.Count > 0)
                        if (oDsInput.Tables[0].Rows.Count > 0)
                        {
                            // DataTable.Select returns an empty array, not null, when no row
                            // matches, so the loop then does nothing.
                            DataRow[] oRows = oDsInput.Tables[0].Select("SELECTED=1");
                            if (oRows != null)
                                if (oRows.Length > 0)
                                {
                                    for (int iCnt = 0; iCnt < oRows.Length; iCnt++)
                                    {
                                        // Ids are reset to "0" and descriptive columns to empty
                                        // strings for each selected row.
                                        oRows[iCnt]["ORDER_ID"] = "0";
                                        oRows[iCnt]["PROJECT_NO"] = "";
                                        oRows[iCnt]["PROJECT_DESC"] = "";
                                        oRows[iCnt]["PROJECT_ID"] = "0";
                                        oRows[iCnt]["ORDER_SHORT_DESCRIPTION"] = "";

                                    }

                                }
                        }
                // AcceptChanges marks these rows Unchanged, so the resets no longer appear as
                // pending modifications to later change tracking.
                oDsInput.Tables[0].AcceptChanges();
            }
            catch (Exception oErr)
            {
                try
                {
                oTools.ErrorLog(oErr.ToString(), oErr.Message, " ", this.Name, " Document"); }
                catch { }
            }
            finally
            {
            }

        }

        /// <summary>
        /// Clears the lifecycle status label's text and tag and unbinds the user revision number
        /// list that goes with it.
        /// </summary>
        private void btnLcsClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                lblLCSStatus.Text = "";
                lblLCSStatus.Tag = "";
                cboUserRevNo.DataSource = null;
            }
            catch (Exception oErr)
            {
                try
                {
                oTools.ErrorLog(oErr.ToString(), oErr.Message, " ", this.Name, " Document"); }
                catch { }
            }
            finally
            {
            }
        }

        private void cboUserRevNo_Validated(object sender, System.EventArgs e)
        {
            try
            {
            }
            catch (Exception oErr)
            {
                try
                {
                oTools.ErrorLog(oErr.ToString(), oErr.Message, "IsAlphaNumeric", this.Name, "Document"); }
                catch { }

            }
            finally
            {

            }
        }

        /// <summary>
        /// Returns 1 when every character is an ASCII letter or digit and -1 otherwise. Example:
        /// "Rev2" gives 1, and "A-1" gives -1 at '-'. An empty string gives 1 because the loop
        /// never runs. A null string throws on Length, and the catch shows the message, logs it and
        /// returns -1.
        /// </summary>
        private int IsAlphaNumeric(string sString)
        {
            try
            {
                int iLen = sString.Length;
                string sTemp = string.Empty;
                string alphabets = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
                for (int i = 0; i < iLen; i++)
                {
                    sTemp = string.Empty;
                    sTemp = sString.Substring(i, 1);
                    // Each character is looked up as a one-character string in the allowed set, so
                    // accented letters such as 'é' also return -1.
                    if (alphabets.IndexOf(sTemp) == -1)
                    {
                        return -1;
                    }
                }
                return 1;
            }
            catch (Exception oEr)
            {
                System.Windows.Forms.MessageBox.Show(oEr.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                try
                {
                oTools.ErrorLog(oEr.ToString(), oEr.Message, "IsAlphaNumeric", this.Name, "Document"); }
                catch { }
                return -1;
            }

        }

       private void dateTimePicker6_ValueChanged(object sender, System.EventArgs e)
        {

        }

      
        
      #endregion
      #region correspondence reply req

        /// <summary>
        /// Opens ShowUserList with code 3. The two sibling pick buttons below pass 4 and 5, and
        /// each code is distinct.
        /// </summary>
        private void btnInToBeRepliedBy_Click(object sender, System.EventArgs e)
        {
            try
            {
                ShowUserList(3);  
            }
            catch (Exception oErr)
            {
                // Unlike the checkbox handlers, these pick and clear buttons show the exception
                // message to the user before logging it.
                System.Windows.Forms.MessageBox.Show(oErr.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                try
                {
                oTools.ErrorLog(oErr.ToString(), oErr.Message, "IsAlphaNumeric", this.Name, "Document"); }
                catch { }

            }
            finally
            {

            }
        }

        private void btnOutReReceivedBy_Click(object sender, System.EventArgs e)
        {
            try
            {
                ShowUserList(4);
            }
            catch (Exception oErr)
            {
                System.Windows.Forms.MessageBox.Show(oErr.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                try
                {
                oTools.ErrorLog(oErr.ToString(), oErr.Message, "IsAlphaNumeric", this.Name, "Document"); }
                catch { }

            }
            finally
            {

            }
        }

        private void btnOutReplyExfrom_Click(object sender, System.EventArgs e)
        {
            try
            {
                ShowUserList(5);
            }
            catch (Exception oErr)
            {
                System.Windows.Forms.MessageBox.Show(oErr.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                try
                {
                oTools.ErrorLog(oErr.ToString(), oErr.Message, "IsAlphaNumeric", this.Name, "Document"); }
                catch { }

            }
            finally
            {

            }
        }

        /// <summary>
        /// Clears both the visible name and the Tag, so the field holds no selection at all.
        /// </summary>
        private void btnInToBeRepliedByClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                txtInTobeRepliedBy.Text = "";
                txtInTobeRepliedBy.Tag = "";
            }
            catch (Exception oErr)
            {
                System.Windows.Forms.MessageBox.Show(oErr.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                try
                {
                oTools.ErrorLog(oErr.ToString(), oErr.Message, "IsAlphaNumeric", this.Name, "Document"); }
                catch { }

            }
            finally
            {

            }
        }

        /// <summary>
        /// Same reset for the outgoing to-be-received-by field.
        /// </summary>
        private void btnOutReReceivedByClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                txtOutRetoReceivedBy.Text = "";
                txtOutRetoReceivedBy.Tag = "";
            }
            catch (Exception oErr)
            {
                System.Windows.Forms.MessageBox.Show(oErr.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                try
                {
                oTools.ErrorLog(oErr.ToString(), oErr.Message, "IsAlphaNumeric", this.Name, "Document"); }
                catch { }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Same reset for the outgoing reply-expected-from field.
        /// </summary>
        private void btnOutReplyExfrClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                txtOutRExFrom.Text = "";
                txtOutRExFrom.Tag = "";
            }
            catch (Exception oErr)
            {
                System.Windows.Forms.MessageBox.Show(oErr.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                try
                {
                oTools.ErrorLog(oErr.ToString(), oErr.Message, "IsAlphaNumeric", this.Name, "Document"); }
                catch { }

            }
            finally
            {

            }
        }

        /// <summary>
        /// For incoming correspondence, checking the box ticks and enables the expected reply date
        /// and enables the pick and clear buttons. Unchecking reverses this and empties
        /// txtInTobeRepliedBy, text and tag. The text box's own Enabled state is not changed here.
        /// </summary>
        private void chkInReplyreq_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (chkInReplyreq.Checked == true)
                {
                    dtpInExReplyDate.Checked = true;
                    dtpInExReplyDate.Enabled = true;
                    btnInToBeRepliedBy.Enabled = true;
                    btnInToBeRepliedByClear.Enabled = true;
                }
                else
                {
                    dtpInExReplyDate.Checked = false;
                    dtpInExReplyDate.Enabled = false;
                    btnInToBeRepliedBy.Enabled = false;
                    btnInToBeRepliedByClear.Enabled = false;
                    txtInTobeRepliedBy.Text = "";
                    txtInTobeRepliedBy.Tag = "";
                }
            }
            catch (Exception oErr)
            {
                try
                {
                oTools.ErrorLog(oErr.ToString(), oErr.Message, " ", this.Name, " Document"); }
                catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Outgoing counterpart. Unchecking also empties both txtOutRExFrom and
        /// txtOutRetoReceivedBy so no reply contacts remain once no reply is expected.
        /// </summary>
        private void chkOutReplyreq_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {

                if (chkOutReplyreq.Checked == true)
                {
                    dtpOutReceBackDate.Checked = true;
                    dtpOutReceBackDate.Enabled = true;
                    btnOutReReceivedBy.Enabled = true;
                    btnOutReReceivedByClear.Enabled = true;
                    btnOutReplyExfrom.Enabled = true;
                    btnOutReplyExfrClear.Enabled = true;
                }
                else
                {
                    dtpOutReceBackDate.Checked = false;
                    dtpOutReceBackDate.Enabled = false;
                    btnOutReReceivedBy.Enabled = false;
                    btnOutReReceivedByClear.Enabled = false;
                    btnOutReplyExfrom.Enabled = false;
                    btnOutReplyExfrClear.Enabled = false;
                    txtOutRExFrom.Text = "";
                    txtOutRExFrom.Tag = "";
                    txtOutRetoReceivedBy.Text = "";
                    txtOutRetoReceivedBy.Tag = "";
                }
            }
            catch (Exception oErr)
            {
                try
                {
                oTools.ErrorLog(oErr.ToString(), oErr.Message, " ", this.Name, " Document"); }
                catch { }
            }
            finally
            {
            }
        }
#endregion

        /// <summary>
        /// In revision mode with a bound user revision list, keeps cboUserRevNo following the
        /// series combo until the user has picked a different value. Tag holds the series text seen
        /// last time. Example: Tag "B", user rev "B", series changes to "C", so the user rev
        /// becomes "C". If the user rev was "X" instead, bOverride is set and later changes stop at
        /// the early return.
        /// </summary>
        private void cboRevisionSeriesMap_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (eMode == WBizLogics.CEnum.MultipleDocumentOperationMode.REVISION_OPERATION)
                {
            
                    if (cboUserRevNo.DataSource!=null)
                    {
                         if (cboRevisionSeriesMap.Tag != null && cboRevisionSeriesMap.Tag.ToString() != string.Empty)
                         {
                             // Once bOverride is true the handler returns before updating Tag, so
                             // no further syncing happens.
                             if (bOverride== true) 
                                return;
                             if (cboRevisionSeriesMap.Tag.ToString() == cboUserRevNo.Text)
                             {
                                 cboUserRevNo.Text = cboRevisionSeriesMap.Text;
                                 cboUserRevNo.SelectedValue = cboRevisionSeriesMap.SelectedValue;
                             }
                             else
                             {
                                 bOverride = true;
                             }
                         }
                        // Records the current series text for the next comparison. On the first
                        // change Tag is empty, so only this line runs.
                        cboRevisionSeriesMap.Tag = cboRevisionSeriesMap.Text;
                    }   
                }
            }
            catch (Exception oErr)
            {
                try
                {
                oTools.ErrorLog(oErr.ToString(), oErr.Message, " ", this.Name, " Document"); }
                catch { }
            }
            finally
            {
            }
        }

        private void cboUserRevNo_Leave(object sender, System.EventArgs e)
        {
            try
            {

                if (eMode == WBizLogics.CEnum.MultipleDocumentOperationMode.REVISION_OPERATION)
                {
                    if (cboUserRevNo.Tag!=null && cboUserRevNo.Tag.ToString()!=string.Empty)
                    {
                        if (cboUserRevNo.Tag.ToString()!= cboUserRevNo.Text)
                        { 
                        }
                    }
                    else if (cboUserRevNo.Text.Length>0)
                    {
                    }
                }
            }
            catch (Exception oErr)
            {
                try
                {
                oTools.ErrorLog(oErr.ToString(), oErr.Message, " ", this.Name, " Document"); }
                catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Same enable and clear rules as chkInReplyreq, driven by combo text. Any text other than
        /// exactly "Yes", including an empty one, takes the disabling branch.
        /// </summary>
        private void cboInReplyreq_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (cboInReplyreq.Text == "Yes")
                {
                    dtpInExReplyDate.Checked = true;
                    dtpInExReplyDate.Enabled = true;
                    btnInToBeRepliedBy.Enabled = true;
                    btnInToBeRepliedByClear.Enabled = true;
                }
                else
                {
                    dtpInExReplyDate.Checked = false;
                    dtpInExReplyDate.Enabled = false;
                    btnInToBeRepliedBy.Enabled = false;
                    btnInToBeRepliedByClear.Enabled = false;
                    txtInTobeRepliedBy.Text = "";
                    txtInTobeRepliedBy.Tag = "";
                }
            }
            catch (Exception oErr)
            {
                try
                {
                oTools.ErrorLog(oErr.ToString(), oErr.Message, " ", this.Name, " Document"); }
                catch { }
            }
            finally
            {
            }

        }

        /// <summary>
        /// Same rules as chkOutReplyreq, driven by the combo text "Yes". Anything else disables the
        /// controls and empties both outgoing reply contact fields.
        /// </summary>
        private void cboOutRepReq_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (cboOutRepReq.Text == "Yes")
                {
                    dtpOutReceBackDate.Checked = true;
                    dtpOutReceBackDate.Enabled = true;
                    btnOutReReceivedBy.Enabled = true;
                    btnOutReReceivedByClear.Enabled = true;
                    btnOutReplyExfrom.Enabled = true;
                    btnOutReplyExfrClear.Enabled = true;
                }
                else
                {
                    dtpOutReceBackDate.Checked = false;
                    dtpOutReceBackDate.Enabled = false;
                    btnOutReReceivedBy.Enabled = false;
                    btnOutReReceivedByClear.Enabled = false;
                    btnOutReplyExfrom.Enabled = false;
                    btnOutReplyExfrClear.Enabled = false;
                    txtOutRExFrom.Text = "";
                    txtOutRExFrom.Tag = "";                   
                    txtOutRetoReceivedBy.Text = "";
                    txtOutRetoReceivedBy.Tag = ""; 
                }
            }
            catch (Exception oErr)
            {
                try
                {
                    oTools.ErrorLog(oErr.ToString(), oErr.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Refreshes the revision series list only when the genealogy selection does not return -1.
        /// Exceptions are swallowed without logging.
        /// </summary>
        private void btnGenealogyBrowse_Click(object sender, System.EventArgs e)
        {
            try
            {
                int iResult = GenelogyForSelectedDocuments();
                if (iResult != -1)
                    ShowRevSeries();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Acts only when the first DOCUMENTS row has a non-empty DOCUMENT_GENEALOGYID, and clears
        /// the text box but not that column. In new mode it restores the full properties panel with
        /// correspondence and status groups. In other modes it hides the correspondence group and
        /// re-enables the status group and user revision list.
        /// </summary>
        private void btnGenealogyClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A missing DOCUMENTS table or row throws here and is swallowed silently, leaving
                // the form unchanged.
                if (oDsInput.Tables["DOCUMENTS"].Rows[0]["DOCUMENT_GENEALOGYID"].ToString() != string.Empty)
                {
                    txtGenealogy.Text = "";
                    txtGenealogy.Tag = "";
                    if (eMode == WBizLogics.CEnum.MultipleDocumentOperationMode.REVISION_OPERATION)
                        SetGenealogyOriginType();

                    if (eMode == WBizLogics.CEnum.MultipleDocumentOperationMode.NEW_OPERATION)
                    {
                        panel5.Visible = true;
                        panel3.Visible = false;
                        panel5.Dock = DockStyle.Fill;
                        panel7.Visible = true;
                        panel8.Visible = true;
                        gcCorrespondenceDetails.Visible = true;
                        guLcsDetails.Visible = true;
                    }
                    else
                    {
                        panel5.Visible = true;
                        panel3.Visible = false;
                        panel5.Dock = DockStyle.Fill;
                        guLcsDetails.Visible = true;
                        guLcsDetails.Enabled = true;
                        gcCorrespondenceDetails.Visible = false;
                        cboUserRevNo.Enabled = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Because oDsInput is passed by ref, Get_WFTeam can replace the dataset the other handlers
        /// read. The team name and id are taken from row 0 of its first table without checking
        /// iRet, and any failure falls into the empty catch.
        /// </summary>
        private void btnWorkflowBrowse_Click(object sender, System.EventArgs e)
        {
            try
            {
                iRet = Get_WFTeam(ref oDsInput, string.Empty, 0, ref sErr);
                txtWorkflow.Text = oDsInput.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
                txtWorkflow.Tag = oDsInput.Tables[0].Rows[0]["WF_TEAM_ID"].ToString();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unlike the genealogy clear, this also writes an empty name and id 0 back into the first
        /// DOCUMENTS row, so the removal stays with the data and not only on screen.
        /// </summary>
        private void btnWorkflowClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (oDsInput.Tables["DOCUMENTS"].Rows[0]["WF_TEAM_ID"].ToString() != string.Empty)
                {
                    txtWorkflow.Text = "";
                    txtWorkflow.Tag = "";
                    oDsInput.Tables["DOCUMENTS"].Rows[0]["WF_TEAM_NAME"] = "";
                    oDsInput.Tables["DOCUMENTS"].Rows[0]["WF_TEAM_ID"] = 0;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs the numbering options, and any exception it raises is swallowed without a message
        /// or log.
        /// </summary>
        private void lnkNumberingOptions_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                NumberGeneration();
            }
            catch (Exception)
            {
            }
        }
    }
}
