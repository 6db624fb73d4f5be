/*
 * Event handlers and helpers behind this form's user boxes, workflow tabs, mail dialog and small
 * XML cache files. The txtPWF and txtMWF rich text boxes share one caption scheme: when a box is
 * left empty, a gray italic caption is written into both its Text and its Tag. A click or key
 * press clears that caption, and each TextChanged handler strips any caption still in the text
 * before passing the rest to InsertNameIntoDatatable as names. TextChanged handlers are detached
 * while the caption is written and attached again in the Enter handlers. Changing tabs sets
 * iTeamID and the bypass-on-start flag and restores the approve type from a per-login cache.
 * showConfigureMailWindow derives team, object and stage ids from this form state, and oDsMail
 * carries the dialog's mail data back.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace Document
    {
    public partial class frmAssignWF : System.Windows.Forms.Form
        {
        /// <summary>
        /// Removes the users selected in xtlUNccRes from the second table of oDsMFUsers, then
        /// rebinds the tree list and rebuilds txtMWFCcUsers from the rows that remain. Nothing
        /// changes when nothing is selected or when that table has no rows. Errors are shown in a
        /// message box and then logged, and a failure inside logging is swallowed.
        /// </summary>
        private void btnUNccRemove_Click(object sender, System.EventArgs e)
        {
            int iRetval = -1;
            string rsErr = string.Empty;
            try
            {
                if (this.xtlUNccRes.Selection.Count < 1)
               return;

                // The table check runs once here, and the same check is repeated inside the loop
                // before each lookup.
                if (this.oDsMFUsers == null ||
                   !(this.oDsMFUsers.Tables.Count >= 1) ||
                     this.oDsMFUsers.Tables[1].Rows.Count == 0)
                    return;

                string sLoginName = string.Empty;

                // The selection count is read once before the loop, which walks the selection from
                // its last index down to 0.
                int iSelCount = this.xtlUNccRes.Selection.Count;

                for (int i = (iSelCount - 1); i >= 0; i--)
                {
                    // The LOGIN_NAME cell of each selected node is the key used to find matching
                    // rows in the table.
                    sLoginName = this.xtlUNccRes.Selection[i]["LOGIN_NAME"].ToString();

                    if (this.oDsMFUsers != null && this.oDsMFUsers.Tables.Count > 1 &&
                       this.oDsMFUsers.Tables[1].Rows.Count > 0)
                    {
                        // The name goes through oTools.CompileSQL before it is placed between
                        // single quotes in the DataTable.Select filter. Select returns every row
                        // with that login, not just the first one.
                        DataRow[] oUserRows = this.oDsMFUsers.Tables[1].Select("LOGIN_NAME='" + this.oTools.CompileSQL(sLoginName) + "'");

                        if (oUserRows.Length != 0)
                        {
                            foreach (DataRow dRow in oUserRows)
                            {
                                // Rows.Remove takes the row out of the collection at once instead
                                // of marking it deleted, so later lookups in this loop no longer
                                // see it.
                                this.oDsMFUsers.Tables[1].Rows.Remove(dRow);
                            }
                        }
                    }
                }

                // AcceptChanges commits the table, so no pending row state is left when the table
                // is rebound below.
                this.oDsMFUsers.Tables[1].AcceptChanges();

                // Assigning DataSource again makes the tree list show the reduced table.
                this.xtlUNccRes.DataSource = oDsMFUsers.Tables[1].DefaultView;

                // AppendUsers receives a copy of the remaining rows, made by DefaultView.ToTable,
                // and writes them into txtMWFCcUsers. The text box then lists the same users as
                // the tree list.
                iRetval = AppendUsers(this.oDsMFUsers.Tables[1].DefaultView.ToTable(), this.txtMWFCcUsers, ref rsErr);
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "btnUNccRemove_Click", this.Name, "Documents");
                } catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Starts the manual add path with AddNewUsersManual(true). Failures are only logged; the
        /// user sees no message.
        /// </summary>
        private void btnUNccRes_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.AddNewUsersManual(true);
            }
            catch (Exception Ex)
            {
                try {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "btnUNccRes_Click", this.Name, "Documents");
                } catch { }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Enables cboWorkflowStages, the btnGU stage, remove and cc buttons, and the txtPWFCcUsers
        /// and txtPWFStageUsers boxes, then calls RunningTextToUsers. DisableControls turns the
        /// same controls off.
        /// </summary>
        private void EnableControls()
        {
            try
            {

                    this.cboWorkflowStages.Enabled = true;

                    this.btnGUStageUsers.Enabled = true;

                    this.btnGURemoveRes.Enabled = true;
                    this.btnGUccRes.Enabled = true;                   
                    this.btnGURemovecc.Enabled = true;

                    this.txtPWFCcUsers.Enabled = true;
                    this.txtPWFStageUsers.Enabled = true;

                //TextBox changes
                    RunningTextToUsers();
            }
            catch (System.Exception Ex)
            {
                try {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "EnableControls", this.Name, "Documents");
                } catch { }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Mirror of EnableControls: it disables the same controls and still calls
        /// RunningTextToUsers afterwards, so that call runs whichever way the state changes.
        /// </summary>
        private void DisableControls()
        {
            try
            {
                
                    this.cboWorkflowStages.Enabled = false;

                    this.btnGUStageUsers.Enabled = false;

                    this.btnGURemoveRes.Enabled = false;
                    this.btnGUccRes.Enabled = false;                  
                    this.btnGURemovecc.Enabled = false;

                    this.txtPWFCcUsers.Enabled = false;
                    this.txtPWFStageUsers.Enabled = false;


                    RunningTextToUsers();
            }
            catch (System.Exception Ex)
            {
                try {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "DisableControls", this.Name, "Documents");
                } catch { }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Turns each CRITERIA label in the second table into a numeric IS_CRITERIA code, editing
        /// the rows in place inside the caller's DataSet. It returns 1 whether or not any row
        /// matched, including when the table is missing or empty. It returns -1 only when an
        /// exception is caught and logged.
        /// </summary>
        private int UpdateClosingCritera(ref System.Data.DataSet oDsUpateCriteria, ref string rsErr)
        {
            DataRow[] rows = null;
            int iRetval = -1;
            try
            {
           
                if (oDsUpateCriteria != null && oDsUpateCriteria.Tables.Count > 1 &&
                    oDsUpateCriteria.Tables[1].Rows.Count > 0)
                {
                    // The label 'Do not block progress and closure' maps to 0. The filter compares
                    // the whole label, so a row with any other text keeps its current IS_CRITERIA.
                    rows = oDsUpateCriteria.Tables[1].Select("CRITERIA='Do not block progress and closure'");

                    if (rows.Length != 0)
                    {
                        foreach (DataRow dr in rows)
                            dr["IS_CRITERIA"] = 0;
                    }

                    // The label 'Do not block progress but closure' maps to 2. For example, a row
                    // with this label ends with IS_CRITERIA = 2, not 1.
                    rows = oDsUpateCriteria.Tables[1].Select("CRITERIA='Do not block progress but closure'");

                    if (rows.Length != 0)
                    {
                        foreach (DataRow dr in rows)
                            dr["IS_CRITERIA"] = 2;
                    }

                    // The label 'Block progress and closure' maps to 1. Each filter matches a
                    // different label, so the three passes never touch the same row and their
                    // order does not change the result.
                    rows = oDsUpateCriteria.Tables[1].Select("CRITERIA='Block progress and closure'");

                    if (rows.Length != 0)
                    {
                        foreach (DataRow dr in rows)
                            dr["IS_CRITERIA"] = 1;
                    }
                }

                iRetval = 1;

                return iRetval;
            }
            catch (System.Exception Ex)
            {
                try {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "UpdateClosingCritera", this.Name, "Documents");
                } catch { }
                return iRetval;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Opens the mail configuration dialog through showConfigureMailWindow, the same call that
        /// linkLabel2_LinkClicked makes.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                showConfigureMailWindow();
            }
            catch (System.Exception Ex)
            {
                try {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "linkLabel1_LinkClicked", this.Name, "Documents");
                } catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Keeps iTeamID and the bypass-on-start flag in step with the selected tab. On tpPWF the
        /// team id comes from txtWFTeam.Tag. On any other tab iTeamID is fixed at 1, the bypass
        /// checkbox is hidden and its flag cleared, and the approve type is restored from the
        /// per-login cache.
        /// </summary>
        private void tcWF_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (this.tcWF.SelectedTab == this.tpPWF)
                {
                    // The Tag is parsed only when it is present and non-empty. A non-numeric Tag
                    // makes TryParse set iTeamID to 0, which showConfigureMailWindow rejects on
                    // this tab because it needs a value above 1.
                    if (this.txtWFTeam.Tag != null && this.txtWFTeam.Tag.ToString().Length > 0)
                        int.TryParse(this.txtWFTeam.Tag.ToString(), out this.iTeamID);

                    //Cbox Task Block
                    if (this.sObjectType == "TSK" || this.sObjectType == "DOC")
                    {
                        // Only TSK and DOC objects offer the bypass option. The flag copies the
                        // checkbox's current state, so coming back to this tab restores it without
                        // another click.
                        this.chkBypassOnStartWf.Visible = true;
                        this.bBypassOnStartWorkFlow = this.chkBypassOnStartWf.Checked;
                    }
                    else
                    {
                        // Other object types hide the checkbox and clear the flag, whatever the
                        // checkbox shows.
                        this.chkBypassOnStartWf.Visible = false;
                        this.bBypassOnStartWorkFlow = false;
                    }

                }
                else
                {
                    // This reads the cache file that SaveToCacheApproveByAll writes; any read
                    // error is ignored and the combo keeps its text.
                    DataSet oDs = new DataSet();
                    try
                    {
                        if (File.Exists(sCacheFileApproveBYALL))
                        {
                            oDs.ReadXml(sCacheFileApproveBYALL);

                            if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                            {
                                // The stored approve type is applied only when the cached USER
                                // matches the current login, so a cache left by another login is
                                // ignored.
                                if (oDs.Tables[0].Rows[0]["USER"].ToString() == oTools.LoginName)
                                {
                                    this.cboApproveType.Text = oDs.Tables[0].Rows[0]["APPROVE_BY_ALL"].ToString();
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // showConfigureMailWindow checks iTeamID > 1 only on tpPWF, so this value of 1
                    // is accepted on other tabs.
                    this.iTeamID = 1; //Ungudied

                    //Cbox Task Block
                    this.chkBypassOnStartWf.Visible = false;
                    // Bypass is never in effect away from tpPWF;
                    // chkBypassOnStartWf_CheckStateChanged follows the same rule.
                    this.bBypassOnStartWorkFlow = false;
                }
            }
            catch (System.Exception Ex)
            {
                try {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "tcWF_SelectedIndexChanged", this.Name, "Documents");
                } catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Loads the stages of team iTeamID into cboWorkflowStages, showing STAGE_NAME and storing
        /// STAGE_ID as the value, and sets iStageID to the first stage.
        /// </summary>
        private void FillWorkflowStages()
        {
            int iRetval = -1;
            string[] sSql = new string[1];
            string rsErr = string.Empty;
            try
            {
                // iTeamID is an int, so only digits and possibly a minus sign reach the SQL text.
                // The leading '*,' is part of the string passed to oTools.GetData.
                sSql[0] = "*,SELECT STAGE_NAME, STAGE_ID,STAGE_TYPE FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID =" + this.iTeamID.ToString() + " ORDER BY  STAGE_ID ";

                iRetval = oTools.GetData(oTools.Native, sSql, ref this.oDsStageInfo, ref rsErr);

                // When the query fails or returns no stages, the combo keeps its previous binding
                // and iStageID is left unchanged.
                if (iRetval == 1 && this.oDsStageInfo != null && this.oDsStageInfo.Tables.Count > 0 &&
                    this.oDsStageInfo.Tables[0].Rows.Count > 0)
                {
                    this.cboWorkflowStages.DataSource = this.oDsStageInfo.Tables[0].DefaultView;
                    this.cboWorkflowStages.DisplayMember = "STAGE_NAME";
                    this.cboWorkflowStages.ValueMember = "STAGE_ID";
                    // Rows are ordered by STAGE_ID, so iStageID becomes the lowest stage id, for
                    // example 3 when the stages are 3, 5 and 8.
                    int.TryParse(this.oDsStageInfo.Tables[0].Rows[0]["STAGE_ID"].ToString(), out this.iStageID);
                }
            }
            catch (System.Exception Ex)
            {
                try {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "FillWorkflowStages", this.Name, "Documents");
                } catch { }
            }
            finally
            {
                sSql = null;
            }
        }

        /// <summary>
        /// Shows the details: pnlMessage is hidden, the two link labels swap and label10 appears.
        /// iSample_Doc = 0 records this choice, and SaveToCacheFile writes it as SHOW_OPTIONS 0.
        /// </summary>
        private void lblshowDetails_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                this.iSample_Doc = 0;

                this.pnlMessage.Visible = false;

                this.lblshowDetails.Visible = false;
                this.lblHideDetails.Visible = true;

                this.label10.Visible = true;
            }
            catch (System.Exception Ex)
            {
                try {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "lblshowDetails_LinkClicked", this.Name, "Documents");
                } catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Reverse of lblshowDetails_LinkClicked. iSample_Doc = 1 brings pnlMessage back and hides
        /// label10, and SaveToCacheFile then writes SHOW_OPTIONS 1.
        /// </summary>
        private void lblHideDetails_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                this.iSample_Doc = 1;

                this.pnlMessage.Visible = true;

                this.lblHideDetails.Visible = false;
                this.lblshowDetails.Visible = true;

                this.label10.Visible = false;
            }
            catch (System.Exception Ex)
            {
                try {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "lblHideDetails_LinkClicked", this.Name, "Documents");
                } catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Opens Utilities.frmConfigureMail for the current team, object and stage, and keeps the
        /// mail data the dialog returns in oDsMail. Every id is derived here from form state.
        /// iTeamID, oDtObjectDetails, the document and task ids and cboUnGuidedWFStage must
        /// therefore be set before the call.
        /// </summary>
        private void showConfigureMailWindow()
        {
            int iObjectLevel = -1;
            int iUnguidedStageID = -1;
            int iObjectMenuAccess = -1;

            Workflow.CommonSearch oCommonSearch = new Workflow.CommonSearch(ref this.oTools);
            Nucleus_GateWay.cUtilities oCUtilities = new Nucleus_GateWay.cUtilities(ref oTools);

            try
            {
                // On tpPWF a team must be chosen. An iTeamID of 1 or less shows message M_4506 and
                // the dialog does not open.
                if (this.tcWF.SelectedTab == this.tpPWF)
                    if (!(this.iTeamID > 1))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4506"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                // More than one row in oDtObjectDetails gives level 2, and one row or none gives
                // level 1. For example, 3 rows give 2 and 1 row gives 1.
                if (this.oDtObjectDetails.Rows.Count > 1)
                    iObjectLevel = 2;
                else
                    iObjectLevel = 1; //1 for folder level

                // The returned code decides which id goes to the dialog. Code 0 with iDocID > 0
                // sends the document id, code 1 with iTaksID > 0 sends the task id, and any other
                // case leaves iObjectID at -1.
                iObjectMenuAccess = oCUtilities.GetNucleusObjectAgainstClientObject(-1, this.sObjectType);

                int iObjectID = -1;

                if (iObjectMenuAccess == 0 && this.iDocID > 0)
                    iObjectID = iDocID;
                else if (iObjectMenuAccess == 1 && this.iTaksID > 0)
                    iObjectID = iTaksID;

                // A null SelectedValue throws here, the exception is logged and no dialog opens.
                // TryParse writes 0 when the text does not parse, so the fallback to 1 below
                // applies only when the combo value is -1 itself.
                int.TryParse(this.cboUnGuidedWFStage.SelectedValue.ToString(), out iUnguidedStageID);

                if (iUnguidedStageID == -1)
                    iUnguidedStageID = 1;

                Utilities.frmConfigureMail oFrm = new Utilities.frmConfigureMail(this.iTeamID, ref this.oTools, iObjectMenuAccess, iObjectID, iUnguidedStageID, iObjectLevel);
               
                // oDsMail is passed in before ShowDialog and read back after the dialog closes.
                // Changes made in the dialog are kept on this form however the dialog was closed.
                oFrm.oDsMail = this.oDsMail;
               
                oFrm.ShowDialog();

                this.oDsMail = oFrm.oDsMail;

                // Dispose comes only after oDsMail has been copied back from the dialog.
                oFrm.Dispose();
            }
            catch (System.Exception Ex)
            {
                try {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "showConfigureMailWindow", this.Name, "Documents");
                } catch { }
            }
            finally
            {
                oCommonSearch = null;
            }
        }

        private void linkLabel2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Same action as linkLabel1_LinkClicked.
                showConfigureMailWindow();
            }
            catch (System.Exception Ex)
            {
                try {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "linkLabel2_LinkClicked", this.Name, "Documents");
                } catch { }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Rewrites the details cache file as one row with a single int column SHOW_OPTIONS: 0 when
        /// iSample_Doc is 0, otherwise 1. Any nonzero iSample_Doc writes 1. If writing fails after
        /// the delete, the error is logged under an empty method name and no file is left.
        /// </summary>
        private void SaveToCacheFile()
        {
            DataSet oDs = new DataSet();
            DataTable dt = new DataTable();
            try
            {
                if (System.IO.File.Exists(this.sCacheFileName))
                    System.IO.File.Delete(this.sCacheFileName);

                if (iSample_Doc == 0)
                {
                    dt.Columns.Add("SHOW_OPTIONS", typeof(int));
                    DataRow dr = dt.NewRow();
                    dr["SHOW_OPTIONS"] = 0;
                    dt.Rows.Add(dr);
                    oDs.Tables.Add(dt);
                    oDs.WriteXml(sCacheFileName);
                }
                else
                {
                    dt.Columns.Add("SHOW_OPTIONS", typeof(int));
                    DataRow dr = dt.NewRow();
                    dr["SHOW_OPTIONS"] = 1;
                    dt.Rows.Add(dr);
                    oDs.Tables.Add(dt);
                    oDs.WriteXml(sCacheFileName);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Documents");
                }
                catch {  }
            }
            finally
            {
                oDs = null;
                dt = null;
            }
        }

        /// <summary>
        /// Works out the flag again on every check change. It is true only on tpPWF with the box
        /// checked; on other tabs a checked box still leaves it false.
        /// </summary>
        private void chkBypassOnStartWf_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                this.bBypassOnStartWorkFlow = false;
                if (this.tcWF.SelectedTab == this.tpPWF)
                {
                    if (this.chkBypassOnStartWf.Checked) //to by pass onstart eventworkflow..
                    {
                        this.bBypassOnStartWorkFlow = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Handles text typed or pasted into txtPWFStageUsers. Any caption still held in Tag is cut
        /// out of the text, and what remains goes to InsertNameIntoDatatable as names. The three
        /// other TextChanged handlers below follow the same steps for their own boxes.
        /// </summary>
        private void txtPWFStageUsers_TextChanged(object sender, EventArgs e)
        {
            string rsErr = string.Empty;

            try
            {
                string sNames = string.Empty;

                string sText = ((RichTextBox)sender).Text;

                sNames = sText;

                // Contains is used instead of equality so that text typed next to the caption is
                // still caught. For example, the caption followed by 'ab' gives sNames 'ab'. Tag
                // is cleared so the caption is not searched for again.
                if(this.txtPWFStageUsers.Tag != null && sText.Contains(this.txtPWFStageUsers.Tag.ToString()))
                {
                    sNames = sText.Replace(this.txtPWFStageUsers.Tag.ToString(), "");
                    this.txtPWFStageUsers.Tag = null;

                    // The caret and selection are saved before Text is replaced and restored
                    // afterwards, because assigning Text moves the caret.
                    int iremoveTextAt = this.txtPWFStageUsers.SelectionStart;
                    int iremoveTextlen = this.txtPWFStageUsers.SelectionLength;

                    // Assigning Text raises TextChanged again while this handler is attached. In
                    // that nested call Tag is already null, so it goes straight to
                    // InsertNameIntoDatatable with the stripped text.
                    this.txtPWFStageUsers.Text = sNames;

                    this.txtPWFStageUsers.SelectionStart = iremoveTextAt;
                    this.txtPWFStageUsers.SelectionLength = iremoveTextlen;

                    // Regular black Tahoma 8 replaces the gray italic caption style.
                    this.txtPWFStageUsers.Font = new Font("Tahoma", 8f, FontStyle.Regular);
                    this.txtPWFStageUsers.ForeColor = Color.Black;
                }

                // A negative result turns rsErr into an exception, which the catch below logs; the
                // box then keeps what was typed.
                if (this.InsertNameIntoDatatable(sNames, "txtPWFStageUsers", ref rsErr) < 0)
                    throw new Exception(rsErr);

                // When InsertNameIntoDatatable reports no error, the box is emptied, which raises
                // TextChanged once more with empty text.
                if (rsErr.Length == 0)
                    this.txtPWFStageUsers.Text = string.Empty;
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "txtPWFStageUsers_TextChanged", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Same steps as txtPWFStageUsers_TextChanged, with txtPWFCcUsers as the box and its name
        /// passed as the second argument to InsertNameIntoDatatable.
        /// </summary>
        private void txtPWFCcUsers_TextChanged(object sender, EventArgs e)
        {
            string rsErr = string.Empty;

            try
            {
                string sNames = string.Empty;

                string sText = ((RichTextBox)sender).Text;

                sNames = sText;

                if (this.txtPWFCcUsers.Tag != null && sText.Contains(this.txtPWFCcUsers.Tag.ToString()))
                {
                    sNames = sText.Replace(this.txtPWFCcUsers.Tag.ToString(), "");
                    this.txtPWFCcUsers.Tag = null;

                    int iremoveTextAt = this.txtPWFCcUsers.SelectionStart;
                    int iremoveTextlen = this.txtPWFCcUsers.SelectionLength;

                    this.txtPWFCcUsers.Text = sNames;

                    this.txtPWFCcUsers.SelectionStart = iremoveTextAt;
                    this.txtPWFCcUsers.SelectionLength = iremoveTextlen;

                    this.txtPWFCcUsers.Font = new Font("Tahoma", 8f, FontStyle.Regular);
                    this.txtPWFCcUsers.ForeColor = Color.Black;
                }

                if (this.InsertNameIntoDatatable(sNames, "txtPWFCcUsers", ref rsErr) < 0)
                    throw new Exception(rsErr);

                if (rsErr.Length == 0)
                    this.txtPWFCcUsers.Text = string.Empty;
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "txtPWFCcUsers_TextChanged", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Same steps as txtPWFStageUsers_TextChanged, for txtMWFStageUsers and with that box's
        /// name passed to InsertNameIntoDatatable.
        /// </summary>
        private void txtMWFStageUsers_TextChanged(object sender, EventArgs e)
        {
            string rsErr = string.Empty;

            try
            {
                string sNames = string.Empty;

                string sText = ((RichTextBox)sender).Text;

                sNames = sText;

                if(this.txtMWFStageUsers.Tag != null && sText.Contains(this.txtMWFStageUsers.Tag.ToString()))
                {
                    sNames = sText.Replace(this.txtMWFStageUsers.Tag.ToString(), "");
                    this.txtMWFStageUsers.Tag = null;

                    int iremoveTextAt = this.txtMWFStageUsers.SelectionStart;
                    int iremoveTextlen = this.txtMWFStageUsers.SelectionLength;

                    this.txtMWFStageUsers.Text = sNames;

                    this.txtMWFStageUsers.SelectionStart = iremoveTextAt;
                    this.txtMWFStageUsers.SelectionLength = iremoveTextlen;

                    this.txtMWFStageUsers.Font = new Font("Tahoma", 8f, FontStyle.Regular);
                    this.txtMWFStageUsers.ForeColor = Color.Black;
                }

                if (this.InsertNameIntoDatatable(sNames, "txtMWFStageUsers", ref rsErr) < 0)
                    throw new Exception(rsErr);

                if (rsErr.Length == 0)
                    this.txtMWFStageUsers.Text = string.Empty;
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "txtMWFStageUsers_TextChanged", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Same steps as txtPWFStageUsers_TextChanged, for txtMWFCcUsers and with that box's name
        /// passed to InsertNameIntoDatatable.
        /// </summary>
        private void txtMWFCcUsers_TextChanged(object sender, EventArgs e)
        {
            string rsErr = string.Empty;

            try
            {
                string sNames = string.Empty;

                string sText = ((RichTextBox)sender).Text;

                sNames = sText;

                if (this.txtMWFCcUsers.Tag != null && sText.Contains(this.txtMWFCcUsers.Tag.ToString()))
                {
                    sNames = sText.Replace(this.txtMWFCcUsers.Tag.ToString(), "");
                    this.txtMWFCcUsers.Tag = null;

                    int iremoveTextAt = this.txtMWFCcUsers.SelectionStart;
                    int iremoveTextlen = this.txtMWFCcUsers.SelectionLength;

                    this.txtMWFCcUsers.Text = sNames;

                    this.txtMWFCcUsers.SelectionStart = iremoveTextAt;
                    this.txtMWFCcUsers.SelectionLength = iremoveTextlen;

                    this.txtMWFCcUsers.Font = new Font("Tahoma", 8f, FontStyle.Regular);
                    this.txtMWFCcUsers.ForeColor = Color.Black;
                }

                if (this.InsertNameIntoDatatable(sNames, "txtMWFCcUsers", ref rsErr) < 0)
                    throw new Exception(rsErr);

                if (rsErr.Length == 0)
                    this.txtMWFCcUsers.Text = string.Empty;
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "txtMWFCcUsers_TextChanged", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Writes the current cboApproveType text and login name into a one-row XML cache with the
        /// columns APPROVE_BY_ALL and USER, replacing any earlier file. tcWF_SelectedIndexChanged
        /// reads it back. Errors are rethrown to the caller instead of being logged here.
        /// </summary>
        private void SaveToCacheApproveByAll()
        {
            try
            {
                if (File.Exists(this.sCacheFileApproveBYALL))
                    File.Delete(this.sCacheFileApproveBYALL);

                DataSet oDs = new DataSet();
                DataTable dt = new DataTable();

                dt.Columns.Add("APPROVE_BY_ALL", typeof(string));
                dt.Columns.Add("USER", typeof(string));

                DataRow dr = dt.NewRow();

                dr["APPROVE_BY_ALL"] = this.cboApproveType.Text.ToString();
                dr["USER"] = this.oTools.LoginName.ToString();

                dt.Rows.Add(dr);
                oDs.Tables.Add(dt);
                oDs.WriteXml(sCacheFileApproveBYALL);
            }
            catch (Exception)
            {
                throw;
            }
        }


        //TextBox UnguiedResource
        private void txtMWFStageUsers_Click(object sender, EventArgs e)
        {
            // A click while the box shows exactly its caption, with Text equal to Tag, empties the
            // text, drops Tag and restores the normal font for typing. Any other text is left as
            // it is.
            try
            {
                string sValue = ((RichTextBox)sender).Text;

                if (this.txtMWFStageUsers.Tag != null && sValue == this.txtMWFStageUsers.Tag.ToString())
                {
                    this.txtMWFStageUsers.Text = string.Empty;
                    this.txtMWFStageUsers.Tag = null;

                    this.txtMWFStageUsers.Font = new Font("Tahoma", 8f, FontStyle.Regular);
                    this.txtMWFStageUsers.ForeColor = Color.Black;
                }
            }
            catch (System.Exception Ex)
            {
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "txtMWFStageUsers_Click ", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// An empty box on entry triggers RunningTextToUsers. The TextChanged handler is then
        /// removed and added back in finally, so after Enter it is attached once even if it was
        /// already attached.
        /// </summary>
        private void txtMWFStageUsers_Enter(object sender, EventArgs e)
        {
            try
            {
                if (this.txtMWFStageUsers.Text.Equals(string.Empty))
                    RunningTextToUsers();

                this.txtMWFStageUsers.TextChanged -= new EventHandler(this.txtMWFStageUsers_TextChanged);

            }
            catch (System.Exception Ex)
            {
                try
                {
                    this.oTools.ErrorLog(Ex.Message, Ex.Message, "txtMWFStageUsers_Enter", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                // This runs even when the code above throws, so Enter never leaves the handler
                // detached.
                this.txtMWFStageUsers.TextChanged += new EventHandler(this.txtMWFStageUsers_TextChanged);
            }
        }

        /// <summary>
        /// KeyPress also attaches the TextChanged handler; any earlier copy is detached first, so
        /// only one stays attached for the detach in Validating to take off.
        /// </summary>
        private void txtMWFStageUsers_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The caption check is the same as in txtMWFStageUsers_Click. KeyPress fires before
            // the character is inserted, so the first key on a box showing the caption empties it
            // before that character is added.
            try
            {
                string sValue = ((RichTextBox)sender).Text;

                if (this.txtMWFStageUsers.Tag != null && sValue == this.txtMWFStageUsers.Tag.ToString())
                {
                    this.txtMWFStageUsers.Text = string.Empty;
                    this.txtMWFStageUsers.Tag = null;

                    this.txtMWFStageUsers.Font = new Font("Tahoma", 8f, FontStyle.Regular);
                    this.txtMWFStageUsers.ForeColor = Color.Black;
                }

                this.txtMWFStageUsers.TextChanged -= new EventHandler(this.txtMWFStageUsers_TextChanged);
                this.txtMWFStageUsers.TextChanged += new EventHandler(this.txtMWFStageUsers_TextChanged);
            }
            catch (System.Exception Ex)
            {
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "txtMWFStageUsers_KeyPress", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// When the box is left empty, the caption is put back. The TextChanged handler is detached
        /// first so that writing the caption does not send it to InsertNameIntoDatatable. Tag gets
        /// the same caption so that Click, KeyPress and TextChanged can recognise it later.
        /// </summary>
        private void txtMWFStageUsers_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (this.txtMWFStageUsers.Text.ToString().Length == 0)
                {
                    this.txtMWFStageUsers.TextChanged -= new EventHandler(this.txtMWFStageUsers_TextChanged);

                    // Gray italic marks the caption as a prompt rather than names.
                    this.txtMWFStageUsers.Font = new Font("Tahoma", 8f, FontStyle.Italic);
                    this.txtMWFStageUsers.ForeColor = Color.Gray;
                    this.txtMWFStageUsers.Text = WMsg.MsgManager.GetCaptions("M_8547");
                    this.txtMWFStageUsers.Tag = WMsg.MsgManager.GetCaptions("M_8547");
                }
            }
            catch (System.Exception Ex)
            {
                try
                {
                    this.oTools.ErrorLog(Ex.Message, Ex.Message, "txtMWFStageUsers_Validating", this.Name, "Document");
                }
                catch { }
            }
        }


        private void txtMWFCcUsers_Click(object sender, EventArgs e)
        {
            // Same caption-clearing click as txtMWFStageUsers_Click, for txtMWFCcUsers.
            try
            {
                string sValue = ((RichTextBox)sender).Text;

                if (this.txtMWFCcUsers.Tag != null && sValue == this.txtMWFCcUsers.Tag.ToString())
                {
                    this.txtMWFCcUsers.Text = string.Empty;
                    this.txtMWFCcUsers.Tag = null;

                    this.txtMWFCcUsers.Font = new Font("Tahoma", 8f, FontStyle.Regular);
                    this.txtMWFCcUsers.ForeColor = Color.Black;
                }
            }
            catch (System.Exception Ex)
            {
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "txtMWFCcUsers_Click ", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// The TextChanged handler is attached in finally after any earlier copy is detached, so
        /// only one copy stays attached each time the box is entered.
        /// </summary>
        private void txtMWFCcUsers_Enter(object sender, EventArgs e)
        {
            // An empty box on entry runs RunningTextToUsers before finally attaches the handler
            // again.
            try
            {
                if (this.txtMWFCcUsers.Text.Equals(string.Empty))
                    RunningTextToUsers();               

            }
            catch (System.Exception Ex)
            {
                try
                {
                    this.oTools.ErrorLog(Ex.Message, Ex.Message, "txtMWFCcUsers_Enter", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                this.txtMWFCcUsers.TextChanged -= new EventHandler(this.txtMWFCcUsers_TextChanged);
                this.txtMWFCcUsers.TextChanged += new EventHandler(this.txtMWFCcUsers_TextChanged);
            }
        }

        private void txtMWFCcUsers_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Clears the caption on the first key press like the stage box does, but leaves the
            // TextChanged handler alone. For this box the handler is attached in
            // txtMWFCcUsers_Enter.
            try
            {
                string sValue = ((RichTextBox)sender).Text;

                if (this.txtMWFCcUsers.Tag != null && sValue == this.txtMWFCcUsers.Tag.ToString())
                {
                    this.txtMWFCcUsers.Text = string.Empty;
                    this.txtMWFCcUsers.Tag = null;

                    this.txtMWFCcUsers.Font = new Font("Tahoma", 8f, FontStyle.Regular);
                    this.txtMWFCcUsers.ForeColor = Color.Black;
                }
            }
            catch (System.Exception Ex)
            {
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "txtMWFCcUsers_KeyPress ", this.Name, "Document");
                }
                catch { }
            }
        }

        private void txtMWFCcUsers_Validating(object sender, CancelEventArgs e)
        {
            // Same caption restore as txtMWFStageUsers_Validating: the handler is detached, then
            // the gray italic caption is written to both Text and Tag.
            try
            {
                if (this.txtMWFCcUsers.Text.ToString().Length == 0)
                {
                    this.txtMWFCcUsers.TextChanged -= new EventHandler(this.txtMWFCcUsers_TextChanged);

                    this.txtMWFCcUsers.Font = new Font("Tahoma", 8f, FontStyle.Italic);
                    this.txtMWFCcUsers.ForeColor = Color.Gray;
                    this.txtMWFCcUsers.Text = WMsg.MsgManager.GetCaptions("M_8547");
                    this.txtMWFCcUsers.Tag = WMsg.MsgManager.GetCaptions("M_8547");
                }
            }
            catch (System.Exception Ex)
            {
                try
                {
                    this.oTools.ErrorLog(Ex.Message, Ex.Message, "txtMWFCcUsers_Validating", this.Name, "Document");
                }
                catch { }
            }
        }


        //tEXTBOX gUIDED RESOURCE



        private void txtPWFCcUsers_Click(object sender, EventArgs e)
        {
            // Caption-clearing click for txtPWFCcUsers, matching the txtMWF boxes: only text
            // exactly equal to Tag is cleared.
            try
            {

                string sValue = ((RichTextBox)sender).Text;

                if (this.txtPWFCcUsers.Tag != null && sValue == this.txtPWFCcUsers.Tag.ToString())
                {
                    this.txtPWFCcUsers.Text = string.Empty;
                    this.txtPWFCcUsers.Tag = null;

                    this.txtPWFCcUsers.Font = new Font("Tahoma", 8f, FontStyle.Regular);
                    this.txtPWFCcUsers.ForeColor = Color.Black;
                }
            }
            catch (System.Exception Ex)
            {
                try
                {
                    this.oTools.ErrorLog(Ex.ToString(), Ex.Message, "txtPWFCcUsers_Click ", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// As with txtMWFCcUsers_Enter, the handler is attached in finally each time the box is
        /// entered, with any earlier copy detached before it.
        /// </summary>
        private void txtPWFCcUsers_Enter(object sender, EventArgs e)
        {
            try
            {
                // An empty box on entry runs RunningTextToUsers before the finally block attaches
                // the handler again.
                if (this.txtPWFCcUsers.Text.Equals(string.Empty))
                    RunningTextToUsers();               
               
            }
            catch (System.Exception Ex)
            {
                try
                {
                    this.oTools.ErrorLog(Ex.Message, Ex.Message, "txtPWFCcUsers_Enter", this.Name, "Document");
                }
                catch { }
            }
            finally
            {
                this.txtPWFCcUsers.TextChanged -= new EventHandler(this.txtPWFCcUsers_TextChanged);
                this.txtPWFCcUsers.TextChanged += new EventHandler(this.txtPWFCcUsers_TextChanged);
            }
        }
        }
    }
