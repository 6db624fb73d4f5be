/*
 * Manages the gray italic hint text in the stage and CC user boxes, adds the logged-in user to the
 * first stage of a workflow's user table, and controls editing of the resource tree list through a
 * per-stage database lookup. While a box is empty it shows a caption stored in both Text and Tag.
 * KeyPress and Click compare Text with Tag to clear that caption before the user types, and
 * Validating puts it back when the box is left empty. ShownEditor and CellValueChanging both call
 * fn_CheckStageisSequential for the focused row, and only a true result lets edits happen and be
 * copied into oDsPreUsersGroups. GetUnguidedWFStages fills the unguided stage combo from a web API
 * call, placing a STAGE_ID -1 row first.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using WMsg;
using System.Linq;
using System.Collections.Generic;
using Nucleus_GateWay;

#endregion

namespace Document
{
    /// <summary>
    /// Summary description for frmAssignWF.
    /// </summary>
    public partial class frmAssignWF : System.Windows.Forms.Form
    {
        /// <summary>
        /// Tag holds the caption only while the hint is showing, so Text equal to Tag means the box
        /// still shows the hint. It is then emptied and restyled to regular black before the typed
        /// character is inserted. Once Tag is null, typing never clears the box again.
        /// </summary>
        private void txtPWFCcUsers_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                string sValue = ((RichTextBox)sender).Text;
                if (txtPWFCcUsers.Tag != null)
                {
                    if (sValue == txtPWFCcUsers.Tag.ToString())
                    {
                        txtPWFCcUsers.Text = string.Empty;
                        txtPWFCcUsers.Tag = null;
                        txtPWFCcUsers.Font = new Font("Tahoma", (float)8.0, FontStyle.Regular);
                        txtPWFCcUsers.ForeColor = System.Drawing.Color.Black;
                    }
                }
            }
            catch (Exception err)
            {
                try
                {
                    // Errors are only logged. The inner empty catch stops a failure in the logger
                    // itself from escaping the event handler.
                    oTools.ErrorLog(err.ToString(), err.Message, "txtPWFCcUsers_KeyPress ", this.Name, " Document");
                }
                catch { };
            }
        }



        /// <summary>
        /// When the box is left empty, it is refilled with the caption for key M_8547, and the same
        /// caption goes into Tag so KeyPress and Click can recognise it as a hint. e.Cancel is
        /// never set, so focus always moves on.
        /// </summary>
        private void txtPWFCcUsers_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {

                if (txtPWFCcUsers.Text.ToString().Length == 0)
                {
                    // Detaching TextChanged before the caption is written keeps the assignment to
                    // Text below from running that handler. Removing a handler that is not
                    // attached has no effect.
                    txtPWFCcUsers.TextChanged -= new EventHandler(txtPWFCcUsers_TextChanged);
                    txtPWFCcUsers.Font = new System.Drawing.Font("Tahama", (float)8.0, FontStyle.Italic);
                    txtPWFCcUsers.ForeColor = System.Drawing.Color.Gray;

                    txtPWFCcUsers.Text = WMsg.MsgManager.GetCaptions("M_8547");
                    txtPWFCcUsers.Tag = WMsg.MsgManager.GetCaptions("M_8547");
                }

            }
            catch (Exception err)
            {

                try
                {
                    oTools.ErrorLog(err.Message, err.Message, "txtPWFCcUsers_Validating",this.Name,"Document");
                }
                catch { }

            }
        }

        /// <summary>
        /// Behaves like the KeyPress handler, so clicking into a box that shows the hint clears it,
        /// even if nothing is typed afterwards.
        /// </summary>
        private void txtPWFStageUsers_Click(object sender, EventArgs e)
        {
            try
            {
                string sValue = ((RichTextBox)sender).Text;
                if (txtPWFStageUsers.Tag != null && sValue == txtPWFStageUsers.Tag.ToString())
                {
                    txtPWFStageUsers.Text = string.Empty;
                    txtPWFStageUsers.Tag = null;
                    txtPWFStageUsers.Font = new Font("Tahoma", (float)8.0, FontStyle.Regular);
                    txtPWFStageUsers.ForeColor = System.Drawing.Color.Black;
                }
            }
            catch (Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "txtPWFStageUsers_Click ", this.Name,"Document");
                }
                catch { };
            }

        }

        /// <summary>
        /// Entering an empty stage-users box calls RunningTextToUsers. That call resets every
        /// enabled user box to the hint, not only this one.
        /// </summary>
        private void txtPWFStageUsers_Enter(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    if (txtPWFStageUsers.Text.Equals(string.Empty))
                        RunningTextToUsers();
                }
                catch (Exception err)
                {
                    try
                    {
                        oTools.ErrorLog(err.Message, err.Message, "txtPWFStageUsers_Enter",this.Name,"Document");
                    }
                    catch { }

                }
            }
            finally
            {
                // Removing before adding keeps repeated Enter events from stacking extra
                // subscriptions. Running this in finally re-attaches the handler even after
                // RunningTextToUsers detached it or an error was logged.
                txtPWFStageUsers.TextChanged -= new EventHandler(txtPWFStageUsers_TextChanged);
                txtPWFStageUsers.TextChanged += new EventHandler(txtPWFStageUsers_TextChanged);
            }
        }

        /// <summary>
        /// Same hint-clearing rule as txtPWFCcUsers_KeyPress, applied to the stage-users box.
        /// </summary>
        private void txtPWFStageUsers_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                string sValue = ((RichTextBox)sender).Text;
                if (txtPWFStageUsers.Tag != null)
                {
                    if (sValue == txtPWFStageUsers.Tag.ToString())
                    {
                        txtPWFStageUsers.Text = string.Empty;
                        txtPWFStageUsers.Tag = null;
                        txtPWFStageUsers.Font = new Font("Tahoma", (float)8.0, FontStyle.Regular);
                        txtPWFStageUsers.ForeColor = System.Drawing.Color.Black;
                    }
                }
            }
            catch (Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "txtPWFStageUsers_KeyPress ", this.Name, " Document");
                }
                catch { };
            }

        }

        /// <summary>
        /// Restores the hint caption and gray italic style when the stage-users box is left empty.
        /// TextChanged stays detached until the next Enter re-attaches it.
        /// </summary>
        private void txtPWFStageUsers_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {

                if (txtPWFStageUsers.Text.ToString().Length == 0)
                {
                    txtPWFStageUsers.TextChanged -= new EventHandler(txtPWFStageUsers_TextChanged);
                    txtPWFStageUsers.Font = new System.Drawing.Font("Tahama", (float)8.0, FontStyle.Italic);
                    txtPWFStageUsers.ForeColor = System.Drawing.Color.Gray;
                    txtPWFStageUsers.Text = WMsg.MsgManager.GetCaptions("M_8547");
                    txtPWFStageUsers.Tag = WMsg.MsgManager.GetCaptions("M_8547");
                }

            }
            catch (Exception err)
            {

                try
                {
                    oTools.ErrorLog(err.Message, err.Message, "txtPWFStageUsers_Validating", this.Name, "Document");
                }
                catch { }

            }
        }

        /// <summary>
        /// Puts the hint caption, in gray italic with Tag equal to Text, into each of the four user
        /// boxes that is enabled. Disabled boxes keep their current text and style.
        /// </summary>
        private void RunningTextToUsers()
        {
            try
            {
                if (txtPWFCcUsers.Enabled)
                {
                    txtPWFCcUsers.TextChanged -= new EventHandler(txtPWFStageUsers_TextChanged);
                    txtPWFCcUsers.Font = new System.Drawing.Font("Tahama", (float)8.0, FontStyle.Italic);
                    txtPWFCcUsers.ForeColor = System.Drawing.Color.Gray;

                    txtPWFCcUsers.Text = WMsg.MsgManager.GetCaptions("M_8547");
                    txtPWFCcUsers.Tag = WMsg.MsgManager.GetCaptions("M_8547");
                }
                if (txtPWFStageUsers.Enabled)
                {
                    txtPWFStageUsers.TextChanged -= new EventHandler(txtPWFStageUsers_TextChanged);
                    txtPWFStageUsers.Font = new System.Drawing.Font("Tahama", (float)8.0, FontStyle.Italic);
                    txtPWFStageUsers.ForeColor = System.Drawing.Color.Gray;

                    txtPWFStageUsers.Text = WMsg.MsgManager.GetCaptions("M_8547");
                    txtPWFStageUsers.Tag = WMsg.MsgManager.GetCaptions("M_8547");
                }
                if (txtMWFCcUsers.Enabled)
                {
                    txtMWFCcUsers.TextChanged -= new EventHandler(txtMWFCcUsers_TextChanged);
                    txtMWFCcUsers.Font = new System.Drawing.Font("Tahama", (float)8.0, FontStyle.Italic);
                    txtMWFCcUsers.ForeColor = System.Drawing.Color.Gray;

                    txtMWFCcUsers.Text = WMsg.MsgManager.GetCaptions("M_8547");
                    txtMWFCcUsers.Tag = WMsg.MsgManager.GetCaptions("M_8547");
                }
                if (txtMWFStageUsers.Enabled)
                {
                    txtMWFStageUsers.TextChanged -= new EventHandler(txtMWFStageUsers_TextChanged);
                    txtMWFStageUsers.Font = new System.Drawing.Font("Tahama", (float)8.0, FontStyle.Italic);
                    txtMWFStageUsers.ForeColor = System.Drawing.Color.Gray;

                    txtMWFStageUsers.Text = WMsg.MsgManager.GetCaptions("M_8547");
                    txtMWFStageUsers.Tag = WMsg.MsgManager.GetCaptions("M_8547");
                }

            }
            catch (Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.Message, err.Message, "RunningTextToUsers", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Runs only when oDtCurrent has stage-1 rows but none for the current login. In that case
        /// it adds the logged-in user as another stage-1 member, copying team, stage name, mail,
        /// lock and resource settings from the first stage-1 row. The new row goes into oDtCurrent
        /// and, as a value array, into the first table of oDsPreUsersGroups. sError is never
        /// written, and failures only reach the error log.
        /// </summary>
        private void GetInitiatorASFirstStageUser(ref System.Data.DataTable oDtCurrent, ref string sError)
        {
            int iRowNum = 0;
            try
            {
                DataRow[] dr = oDtCurrent.Select("STAGE_ID=1");
                if (dr.Length != 0)
                {
                    // Quotes in the login are doubled so the DataTable filter expression still
                    // parses. For example, a'b becomes 'a''b'.
                    if (oDtCurrent.Select("STAGE_ID=1 AND LOGIN_NAME = '" + Convert.ToString(oTools.LoginName).Replace("'", "''") + "'").Length == 0)
                    {
                        if (oDtCurrent.Columns.Contains("IDENTIFIER"))
                        {
                            oDtCurrent.Columns.Remove("IDENTIFIER");
                        }
                        if (!oDtCurrent.Columns.Contains("ROW_NUM"))
                        {
                            oDtCurrent.Columns.Add("ROW_NUM", System.Type.GetType("System.Int32"));
                        }
                        // Max over an empty or all-null ROW_NUM column returns DBNull, whose
                        // string is empty, so numbering starts at 1. Otherwise it continues after
                        // the current maximum. Example: with a max of 3 and two rows, the rows
                        // become 4 and 5 and the new row gets 6.
                        if (oDtCurrent.Compute("Max(ROW_NUM)", "").ToString() == "")
                        {
                            iRowNum = 1;
                        }
                        else
                        {
                            iRowNum = Convert.ToInt32(oDtCurrent.Compute("Max(ROW_NUM)", "").ToString().Trim()) + 1;
                        }
                        // Every existing row is renumbered here, so ROW_NUM values stay unique
                        // before the new row takes the next one.
                        foreach (System.Data.DataRow dtR in oDtCurrent.Rows)
                        {
                            dtR["ROW_NUM"] = iRowNum++;
                        }

                        if (dr.Length != 0)
                        {
                            DataRow drNew = oDtCurrent.NewRow();
                            // NewRow fills each column with its default value, normally DBNull.
                            // These checks therefore copy values only into columns that have no
                            // non-empty default.
                            if (drNew["WF_TEAM_ID"].ToString().Length == 0)
                            {
                                drNew["WF_TEAM_ID"] = dr[0]["WF_TEAM_ID"].ToString();
                            }
                            if (drNew["STAGE_ID"].ToString().Length == 0)
                            {
                                drNew["STAGE_ID"] = dr[0]["STAGE_ID"].ToString();
                            }
                            if (drNew["STAGE_NAME"].ToString().Length == 0)
                            {
                                drNew["STAGE_NAME"] = dr[0]["STAGE_NAME"].ToString();
                            }
                            if (drNew["LOGIN_NAME"].ToString().Length == 0)
                            {
                                drNew["LOGIN_NAME"] = oTools.LoginName;
                            }
                            if (drNew["USER_NAME"].ToString().Length == 0)
                            {
                                drNew["USER_NAME"] = oTools.UserName;
                            }
                            if (drNew["SEND_MAIL"].ToString().Length == 0)
                            {
                                drNew["SEND_MAIL"] = dr[0]["SEND_MAIL"].ToString();
                            }
                            if (drNew["LOCK_SEQUENCE"].ToString().Length == 0)
                            {
                                drNew["LOCK_SEQUENCE"] = dr[0]["LOCK_SEQUENCE"].ToString();
                            }
                            if (drNew["RESOURCE_TYPE"].ToString().Length == 0)
                            {
                                drNew["RESOURCE_TYPE"] = dr[0]["RESOURCE_TYPE"].ToString();
                            }
                            try
                            {
                                if (drNew["ROW_NUM"].ToString().Length == 0)
                                {
                                    drNew["ROW_NUM"] = iRowNum++;
                                }
                            }
                            catch (Exception) { }
                            // The column indexer throws when ROW_STATUS does not exist in
                            // oDtCurrent, and the empty catch then just skips setting it.
                            try
                            {
                                if (drNew["ROW_STATUS"].ToString().Length == 0)
                                {
                                    drNew["ROW_STATUS"] = "A";
                                }
                            }
                            catch (Exception) { }
                            oDtCurrent.Rows.Add(drNew);
                            DataRow drdsPre = oDsPreUsersGroups.Tables[0].NewRow();
                            // ItemArray maps values by position, so ROW_STATUS and ROW_NUM are
                            // dropped from oDtCurrent itself when the target table lacks them.
                            // Otherwise the array would be longer than the target's column list
                            // and Rows.Add would throw. The remaining columns must be in the same
                            // order as the target's.
                            if (!oDsPreUsersGroups.Tables[0].Columns.Contains("ROW_STATUS"))
                            {
                                if (drNew.Table.Columns.Contains("ROW_STATUS"))
                                    drNew.Table.Columns.Remove("ROW_STATUS");
                            }
                            if (!oDsPreUsersGroups.Tables[0].Columns.Contains("ROW_NUM"))
                            {
                                if (drNew.Table.Columns.Contains("ROW_NUM"))
                                    drNew.Table.Columns.Remove("ROW_NUM");
                            }
                            oDsPreUsersGroups.Tables[0].Rows.Add(drNew.ItemArray);
                        }
                        // Commits oDtPreTOUsers and rebinds the resource tree list to its default
                        // view so the grid shows the current rows.
                        oDtPreTOUsers.AcceptChanges();
                        xtlResource.KeyFieldName = "ROW_NUm";
                        xtlResource.DataSource = oDtPreTOUsers.DefaultView;
                        xtlResource.Refresh();
                    }
                }
            }
            catch (Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.Message, err.Message, "GetInitiatorASFirstStageUser", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Reads APPROVAL_OF_STAGE for one team and stage from WF_TEAM_STAGE_DET and returns true
        /// only when it equals "2". A missing row, an empty or other value, a failed query or any
        /// exception all give false.
        /// </summary>
        public bool fn_CheckStageisSequential(int iTeamStageID, int iStageID)
        {
            string[] sTables = new string[1];
            string sError = string.Empty;
            DataSet oDs = new DataSet();
            bool bIsSequnce = false;
            try
            {
                sTables[0] = "*,SELECT APPROVAL_OF_STAGE,WF_TEAM_ID,STAGE_ID,STAGE_NAME FROM WF_TEAM_STAGE_DET WHERE WF_TEAM_ID = " + iTeamStageID.ToString() + " AND STAGE_ID=" + iStageID.ToString() + "";
                // GetData fills oDs from the query array, and a result below 1 means failure. The
                // thrown exception is caught below and becomes false, so callers never see the
                // error text.
                if (oTools.GetData(oTools.Native, sTables, ref oDs, ref sError) < (short)1)
                    throw new ApplicationException(sError);
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    if (oDs.Tables[0].Rows[0]["APPROVAL_OF_STAGE"].ToString() != "")
                    {
                        if (oDs.Tables[0].Rows[0]["APPROVAL_OF_STAGE"].ToString() == "2")
                        {
                            bIsSequnce = true;
                        }
                    }
                }
                return bIsSequnce;
            }
            catch
            {
                bIsSequnce = false;
                return bIsSequnce;
            }

        }

        /// <summary>
        /// Each time an editor opens on the tree list, the focused node's team and stage are looked
        /// up and the editor is made read-only unless the stage check returns true. This costs one
        /// database query per editor shown. Any error is swallowed, including a node whose STAGE_ID
        /// is missing or not numeric, and the editor's read-only state is then left as it was.
        /// </summary>
        private void xtlResource_ShownEditor(object sender, EventArgs e)
        {
            try
            {
                int iStageID = 0;
                int iTeamStageID = 0;
                bool iIsSequnce = false;
                DevExpress.XtraTreeList.TreeList oResourceTreeList = (DevExpress.XtraTreeList.TreeList)sender;
                if (oResourceTreeList.FocusedNode != null)
                {
                    iStageID = Convert.ToInt32(oResourceTreeList.FocusedNode.GetValue("STAGE_ID").ToString());
                    iTeamStageID = Convert.ToInt32(oResourceTreeList.FocusedNode.GetValue("WF_TEAM_ID").ToString());
                    iIsSequnce = fn_CheckStageisSequential(iTeamStageID, iStageID);
                    if (!iIsSequnce) oResourceTreeList.ActiveEditor.Properties.ReadOnly = true;
                    else oResourceTreeList.ActiveEditor.Properties.ReadOnly = false;
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies LockSequence and Sequence edits of the focused node into the matching row of
        /// oDsPreUsersGroups' first table, matched by login, stage name and stage ID. Edits on
        /// stages where fn_CheckStageisSequential returns false are not copied, and only the first
        /// matching row is updated.
        /// </summary>
        private void xtlResource_CellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            try
            {
                string sLoginName = string.Empty;
                string sStageName = string.Empty;
                int iStageID = 0;
                int iTeamStageID = 0;
                bool iIsSequnce = false;
                DevExpress.XtraTreeList.TreeList oResourceTreeList = (DevExpress.XtraTreeList.TreeList)sender;
                if (oResourceTreeList.FocusedNode != null)
                {
                    sLoginName = oResourceTreeList.FocusedNode.GetValue("LOGIN_NAME").ToString();
                    sStageName = oResourceTreeList.FocusedNode.GetValue("STAGE_NAME").ToString();
                    iStageID = Convert.ToInt32(oResourceTreeList.FocusedNode.GetValue("STAGE_ID").ToString());
                    iTeamStageID = Convert.ToInt32(oResourceTreeList.FocusedNode.GetValue("WF_TEAM_ID").ToString());
                    iIsSequnce = fn_CheckStageisSequential(iTeamStageID, iStageID);
                    // Quotes in the login and stage name are doubled so the filter expression
                    // stays valid.
                    DataRow[] dr = oDsPreUsersGroups.Tables[0].Select("LOGIN_NAME= '" + sLoginName.Replace("'", "''") + "' AND STAGE_NAME= '" + sStageName.Replace("'", "''") + "' AND STAGE_ID=" + iStageID + " ");
                    if (iIsSequnce)
                    {
                        if (e.Column == LockSequence)
                        {
                            if (dr.Length != 0)
                            {
                                dr[0]["LOCK_SEQUENCE"] = e.Value;
                            }
                        }
                        if (e.Column == Sequence)
                        {
                            if (dr.Length != 0)
                            {
                                // A Sequence value of "0." or an empty value is stored as DBNull,
                                // so a cleared value leaves no sequence. Any other value, such as
                                // 3, is stored as it is.
                                if (e.Value.ToString() == "0." || e.Value.ToString() == "")
                                    dr[0]["SEQUENCE"] = DBNull.Value;
                                else
                                    dr[0]["SEQUENCE"] = e.Value;
                            }
                        }
                        // AcceptChanges marks these rows unchanged, so the edits will not appear
                        // as modified in later change tracking on this dataset.
                        oDsPreUsersGroups.AcceptChanges();
                    }

                }
            }
            catch (Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "xtlResource_CellValueChanged", this.Name, "Document");
                }

                catch
                {
                }

            }
        }
        /// <summary>
        /// Fetches unguided workflow stages from the web API and binds them to cboUnGuidedWFStage
        /// with a STAGE_ID -1 row first. With no stages the list holds only the "Manual Sending"
        /// row; otherwise "--Please Select--" comes first, followed by the returned rows. A failing
        /// status whose first detail has an error message raises that message, which is logged and
        /// shown in a message box.
        /// </summary>
        private void GetUnguidedWFStages()
        {
            cWebAPI oWebAPI = new cWebAPI(ref oTools);
            UnGuidedWorkflowStage _objUnGuidedWorkflowStage = new UnGuidedWorkflowStage();
            DataSet oDsProjects = new DataSet();
            try
            {
                DataRequest _objDataRequest = new DataRequest();
                DataResponse oResponse = new DataResponse();
                String strTABLE_NAME;
                strTABLE_NAME = string.Empty;
                _objDataRequest.Token = oTools.sToken;

                oResponse = oWebAPI.Post<DataRequest, DataResponse>("Master/GetUnGuidedWorkflowStageDetails", _objDataRequest);

                // Token Expiration
                if (oResponse != null && oResponse.Token.ToString().Length == 0)
                {
                    string sErrorMsg = string.Empty;
                    // Only when Relogin returns 1 does the request take the current oTools.sToken
                    // and post exactly once more. Any other result keeps the empty-token response.
                    if (oTools.Relogin(ref sErrorMsg) == 1)
                    {
                        _objDataRequest.Token = oTools.sToken;
                        oResponse = oWebAPI.Post<DataRequest, DataResponse>("Master/GetUnGuidedWorkflowStageDetails", _objDataRequest);
                    }
                }
                // A ProcessStatus of 1 on the first process detail counts as success.
                if (oResponse != null && oResponse.ProcessDetails[0].ProcessStatus == 1)
                {
                    oDsProjects = oWebAPI.ConvertDataListToDataSet(oResponse.DataList);
                    if (oDsProjects != null && oDsProjects.Tables.Count > 0)
                    {
                        if (oDsProjects.Tables[0].Rows.Count == 0)
                        {
                            // Ensures the returned table has the columns the placeholder row
                            // writes, because an empty result may not carry them.
                            if (!oDsProjects.Tables[0].Columns.Contains("STAGE_ID"))
                                oDsProjects.Tables[0].Columns.Add("STAGE_ID", typeof(System.Int32));
                            if (!oDsProjects.Tables[0].Columns.Contains("STAGE_NAME"))
                                oDsProjects.Tables[0].Columns.Add("STAGE_NAME", typeof(string));
                            oDsUnguideWFStages = new DataSet();
                            // Clone copies only the schema, so the placeholder row is added first
                            // and sits at index 0 before Merge brings in the returned rows.
                            oDsUnguideWFStages.Tables.Add(oDsProjects.Tables[0].Clone());
                            DataRow odrUnguidedStages = oDsUnguideWFStages.Tables[0].NewRow();
                            odrUnguidedStages["STAGE_ID"] = -1;
                            odrUnguidedStages["STAGE_NAME"] = "Manual Sending";
                            oDsUnguideWFStages.Tables[0].Rows.Add(odrUnguidedStages);
                        }
                        else
                        {
                            oDsUnguideWFStages = new DataSet();
                            oDsUnguideWFStages.Tables.Add(oDsProjects.Tables[0].Clone());
                            DataRow odrUnguidedStages = oDsUnguideWFStages.Tables[0].NewRow();
                            odrUnguidedStages["STAGE_ID"] = -1;
                            odrUnguidedStages["STAGE_NAME"] = "--Please Select--";
                            oDsUnguideWFStages.Tables[0].Rows.Add(odrUnguidedStages);
                            oDsUnguideWFStages.Tables[0].Merge(oDsProjects.Tables[0]);
                        }
                        cboUnGuidedWFStage.DataSource = oDsUnguideWFStages.Tables[0].DefaultView;
                        cboUnGuidedWFStage.DisplayMember = "STAGE_NAME";
                        cboUnGuidedWFStage.ValueMember = "STAGE_ID";
                        // Index 0 selects the -1 placeholder. The line below overrides it with the
                        // saved iUnGuidedWFStage only when stages were returned and that value is
                        // positive.
                        cboUnGuidedWFStage.SelectedIndex = 0;
                        if (oDsProjects.Tables[0].Rows.Count > 0 && iUnGuidedWFStage > 0) cboUnGuidedWFStage.SelectedValue = iUnGuidedWFStage;
                    }
                }
                else if (oResponse != null && oResponse.ProcessDetails != null && oResponse.ProcessDetails.Count > 0)
                {
                    List<ProcessDetail> _oProcessDetails = oResponse.ProcessDetails.Where(x => x.ProcessStatus != 1).ToList();

                    if (oResponse.ProcessDetails[0].ErrorDetails != null && oResponse.ProcessDetails[0].ErrorDetails.Count > 0 && !string.IsNullOrWhiteSpace(oResponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg))
                    {
                        throw new Exception(oResponse.ProcessDetails[0].ErrorDetails[0].ErrorMsg);
                    }

                }

            }
            catch (Exception err)
            {
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch { }
                // Only non-blank messages are shown to the user. Every caught error is logged
                // first, whatever its message.
                if (err.Message.Trim().Length > 0) MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// When disposing explicitly, releases the designer's component container and then the base
        /// form. Any exception during disposal is swallowed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
