/*
 * Shows a dialog for choosing the workflow team and the users for a document or task. One tab uses
 * a team's stage users and one tab uses users picked by hand. On load it fetches empty table
 * layouts and configuration flags in one batched query, then finds the document's team through a
 * chain of fallback queries. It reads a cached XML file to decide whether the message panel is
 * shown. It then either restores the selections the caller passed back in through the dataset
 * properties (single-add mode) or loads the team named by iTeamID. Last, it sets the bypass
 * checkbox from the administration cache. Cancel and closing only hide the form, so the caller can
 * still read the results through the public properties afterwards.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using Shared;
using Lassalle.Flow;
using System.IO;

namespace Document
{
    public partial class frmAssignWF : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used for localisation, every database query and all error logging in this file. Each
        /// catch block wraps its ErrorLog call in its own try, so a logging failure is swallowed
        /// rather than escaping the event handler.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Holds the hand-picked users. Table 0 has the stage users (LOGIN_NAME, USER_NAME,
        /// APPROVE_TYPE, SEQUENCE, LOCK_SEQUENCE) and table 1 has the CC users. If the caller
        /// passes null or an empty dataset, Load builds it from the layout of the batched query.
        /// </summary>
        private DataSet oDsMFUsers;

        /// <summary>
        /// Holds the two tabs: tpPWF for team-based stage users and tpMWF for hand-picked users.
        /// The single-add path picks the tab from bGudiedorUnGuided once it has finished loading.
        /// </summary>
        private TabControl tcWF;
        private TabPage tpPWF;
        private Label label14;
        private Button btnSelectWFT;
        private Label lblWorkTeam;
        private TextBox txtWFTeam;
        private Label label11;
        private TabPage tpMWF;
        private CustomizedControls.WRichTextBox txtPWFCcUsers;
        private CustomizedControls.WRichTextBox txtPWFStageUsers;
        private Label label7;
        private TextBox txtMFMessage;
        private Button btnAddUser;
        private CustomizedControls.WRichTextBox txtMWFCcUsers;
        private CustomizedControls.WRichTextBox txtMWFStageUsers;
        private Button btnCancel;
        private Button btnAssign;
        private Panel pblCorrespondance;
        private Label label1;
        private PictureBox pictureBox1;
        private CheckBox chkDefaultMailUnguided;
        private Button btnGURemovecc;
        private GroupBox groupBox1;
        private Label label3;
        private Label label2;
        /// <summary>
        /// Load sets index 1 when the SYS_CONFIG flag WF_APPROVED_ALL_MANUAL_STAGE is 1, and index
        /// 0 otherwise. In single-add mode a non-empty sAppType then overrides that choice, and
        /// index 2 shows the sequence column.
        /// </summary>
        private ComboBox cboApproveType;
        private Button btnPreview;
        private ComboBox cboWorkflowStages;
        private Label lblWorkStages;
        private GroupBox gbGUccRes;
        /// <summary>
        /// Bound to the guided CC rows, which are the rows of the current stage with RESOURCE_TYPE
        /// 1.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList xtlCCRes;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn39;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn40;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn41;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn42;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn43;
        private Button btnGUccRes;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn44;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiUnCritera;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit5;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn45;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn46;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit4;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn47;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn12;
        private GroupBox gbGURes;
        private Button btnGUStageUsers;
        private Button btnGURemoveRes;
        /// <summary>
        /// Bound to the guided stage rows, which are the rows of the current stage with
        /// RESOURCE_TYPE 2 and a non-empty login.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList xtlResource;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ResTeamId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ResStageId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ResLoginName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ResUserName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn resGroupCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn resGroupName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ResLastEditedBy;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ResLastEditedOn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn RowNum;
        private DevExpress.XtraTreeList.Columns.TreeListColumn Sequence;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riseSequence;
        private DevExpress.XtraTreeList.Columns.TreeListColumn SendMailUser;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ricSendMailUser;
        private DevExpress.XtraTreeList.Columns.TreeListColumn LockSequence;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkLockSequence;
        private GroupBox gbUNccRes;
        private Button btnUNccRes;
        private Button btnUNccRemove;
        /// <summary>
        /// Bound to table 1 of oDsMFUsers, but only in single-add mode and only when that table has
        /// rows.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList xtlUNccRes;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn7;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn8;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn11;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn13;
        private Panel panel1;
        private PictureBox pictureBox2;
        private Label label12;
        private Label label13;
        private GroupBox gbUNRes;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiCritera;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private LinkLabel linkLabel1;
        private Label label10;
        private LinkLabel lblHideDetails;
        private LinkLabel lblshowDetails;
        private Panel pnlMessage;
        private Panel panel2;
        private PictureBox pictureBox3;
        private Label label4;
        private Label label5;
        private LinkLabel linkLabel2;
        private Button btnRemove;
        private Label label6;
        /// <summary>
        /// Starts hidden and unchecked on every load. It becomes visible only for TSK or DOC
        /// objects when ShowBypassOption is set. It is disabled when the team's
        /// BYPASS_FIRST_STAGE_ON_START is 1.
        /// </summary>
        private CheckBox chkBypassOnStartWf;
        /// <summary>
        /// Bound to the default view of oDsMFUsers table 0, so rows added to that table appear in
        /// the list without rebinding.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList xtlUsers;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;
        /// <summary>
        /// Load hides this sequence column with VisibleIndex -1. It shows again at width 110 only
        /// in single-add mode when approve type index 2 is selected.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSeq;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiSeq;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcApproveType;
        private ComboBox cboUnGuidedWFStage;
        private Label lblNextStage;

        public bool bIsMultipleAssign
        {
            get { return bIsCalledForMultipleAssign; }
            set { bIsCalledForMultipleAssign = value; }
        }
        /// <summary>
        /// In single-add mode Load treats the value 1 specially: reply users are merged into the
        /// manual list and the manual tab is forced. Values above 1 cause the team name and stage
        /// users to be loaded. Lower values load no team.
        /// </summary>
        public int iWorkFlowTeamID
        {
            get { return iTeamID; }
            set { iTeamID = value; }
        }

        /// <summary>
        /// Reads and writes the textbox directly, so a value set before the form is shown prefills
        /// it. In single-add mode Load queries WF_TEAM_MST for the name only when this text is
        /// still empty.
        /// </summary>
        public string sTeamName
        {
            get { return txtWFTeam.Text; }
            set { txtWFTeam.Text = value; }
        }
        /// <summary>
        /// In single-add mode Load copies table 0 and filters the copy by stage and RESOURCE_TYPE
        /// to fill the guided lists. Filtering a copy leaves the caller's own table view
        /// unfiltered.
        /// </summary>
        public DataSet oDsGuidedUsers
        {
            get { return oDsPreUsersGroups; }
            set { oDsPreUsersGroups = value; }
        }
        /// <summary>
        /// Exposes the hand-picked users dataset. Load may replace it with a new dataset or add a
        /// second table to it, so read it again after the form has loaded.
        /// </summary>
        public DataSet oDsUnGuidedUsers
        {
            get { return oDsMFUsers; }
            set { oDsMFUsers = value; }
        }
        public DataSet oDsConfigMail
        {
            get { return oDsMail; }
            set { oDsMail = value; }
        }
        /// <summary>
        /// Read only when the team id is 1 in single-add mode. Load then walks its rows, so a null
        /// table at that point throws and the outer catch logs it, which skips the rest of Load.
        /// </summary>
        public DataTable oDtToBeReplyUser
        {
            get { return oDtReplyUser; }
            set { oDtReplyUser = value; }
        }
        /// <summary>
        /// In single-add mode, the value 1 checks chkDefaultMailUnguided and any other value
        /// unchecks it.
        /// </summary>
        public int iDefMail
        {
            get { return iDeafultMail; }
            set { iDeafultMail = value; }
        }
        /// <summary>
        /// In single-add mode, a non-empty value is written to cboApproveType.Text and replaces the
        /// default chosen from SYS_CONFIG.
        /// </summary>
        public string sAppType
        {
            get { return sApprovetype; }
            set { sApprovetype = value; }
        }
        /// <summary>
        /// True makes single-add mode end on the guided tab and false on the manual tab. Load sets
        /// it to false itself when the team id is 1.
        /// </summary>
        public bool bSelectedTab
        {
            get { return bGudiedorUnGuided; }
            set { bGudiedorUnGuided = value; }
        }

        /// <summary>
        /// For TSK and DOC objects, the end of Load overwrites this value from the administration
        /// cache, so a value set before loading does not last.
        /// </summary>
        public bool BypassOnStartWorkFlow
        {
            get { return bBypassOnStartWorkFlow; }
            set { bBypassOnStartWorkFlow = value; }
        }
        /// <summary>
        /// Only makes the bypass checkbox visible. Its effect is limited to TSK and DOC object
        /// types.
        /// </summary>
        public bool ShowBypassOption
        {
            get { return bShowBypassOption; }
            set { bShowBypassOption = value; }
        }

        public int UnGuidedWFStage
        {
            get { return iUnGuidedWFStage; }
            set { iUnGuidedWFStage = value; }
        }

        /// <summary>
        /// To search for workflow team.
        /// </summary>
        private void btnSelectWFT_Click(System.Object sender, System.EventArgs e)
        {
            // Exceptions are logged under the handler's name instead of propagating to the message
            // loop. The inner empty catch also keeps a failing logger from escaping.
            try
            {
                SelectWorkflowTeam();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnSelectWFT_Click", this.Name, "Documents");
                }
                catch { }
            }
        }
        /// <summary>
        /// To select usrs from search and add them to respective lists.
        /// </summary>
        private void btnAddUser_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Errors are logged in the same way as the team search button.
                AddNewUsersManual(false);
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnAddUser_Click", this.Name, "Documents");
                }
                catch { }
            }
        }
        /// <summary>
        /// To load the window with the workflow details.
        /// </summary>
        private void frmAssignWF_Load(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string sMsg = "";
            // Holds four statements that are sent together in one GetData call. Later code reads
            // result tables 1, 2 and 3 by position, matching slots 1, 2 and 3. Later single
            // queries overwrite only slot 0 of this same array.
            string[] sArrStatement = new string[4];
            // Visual styling and localisation are applied before any data is loaded.
            WidowsXP.XPVisualize(this);
            oTools.Localize(this, Enumerators.FormID.frm_dlgAddDocumentUI);
            DataSet oDs;
            DataSet oDsMFTables = new DataSet();
            try
            {
                GetUnguidedWFStages();
                // Lines each rich textbox's suggestion box up with the box's own left edge.
                txtMWFCcUsers.SuggestionBoxLeft = txtMWFCcUsers.Left;
                txtMWFStageUsers.SuggestionBoxLeft = txtMWFStageUsers.Left;

                txtPWFCcUsers.SuggestionBoxLeft = txtPWFCcUsers.Left;
                txtPWFStageUsers.SuggestionBoxLeft = txtPWFStageUsers.Left;
                // Resets the checkbox on every load. Only the TSK or DOC check with
                // ShowBypassOption below makes it visible again.
                chkBypassOnStartWf.Visible = false;
                chkBypassOnStartWf.CheckState = CheckState.Unchecked;
                if (sObjectType == "TSK" || sObjectType == "DOC")
                {
                    if (bShowBypassOption) chkBypassOnStartWf.Visible = true;
                }
                // iDocGenoKey is taken only when all detail rows share the first row's GENO_KEY.
                // For example, three rows all with key 42 make Select return 3, which equals
                // Rows.Count, so 42 is used. If one row had 43, Select returns 2 and the key is
                // left unchanged.
                if (sObjectType == "DOC" && oDtObjectDetails != null && oDtObjectDetails.Rows.Count > 0 && oDtObjectDetails.Columns.Contains("GENO_KEY"))
                {
                    if (oDtObjectDetails.Select("GENO_KEY=" + oDtObjectDetails.Rows[0]["GENO_KEY"].ToString()).Length == oDtObjectDetails.Rows.Count) iDocGenoKey = oTools.ConvertToInt(oDtObjectDetails.Rows[0]["GENO_KEY"].ToString());
                }
                // Both of the first two statements use WHERE 1 = 0, so they return no rows, only
                // column layouts. These serve as empty schemas for the stage-user and CC-user
                // tables.
                sArrStatement[0] = "*, SELECT LOGIN_NAME, USER_NAME,'' APPROVE_TYPE,'' SEQUENCE,0 AS LOCK_SEQUENCE  FROM USER_MSTR WHERE 1 = 0";
                sArrStatement[1] = "*, SELECT LOGIN_NAME, USER_NAME,'' APPROVE_TYPE,'' CRITERIA,0 AS IS_CRITERIA FROM USER_MSTR WHERE 1 = 0";
                sArrStatement[2] = "*, SELECT WF_APPROVED_ALL_MANUAL_STAGE FROM SYS_CONFIG ";
                // Slot 3 chooses where the ADD_AS_FIRST_STAGE_RES flag comes from. For a document
                // it is the document level by geno key. For a task it is the task level by task
                // id. For a task without an id it is a single detail row's GENO_KEY, falling back
                // to that row's TASK_ID.
                if (sObjectType == "DOC")
                {
                    if (iDocGenoKey > 0) sArrStatement[3] = "*, SELECT ADD_AS_FIRST_STAGE_RES FROM DP_LEVEL_DOC  WHERE GENO_KEY =" + iDocGenoKey.ToString();
                }
                else if (sObjectType == "TSK")
                {
                    if (iTaksID > 0) sArrStatement[3] = "*, SELECT ADD_AS_FIRST_STAGE_RES FROM DP_LEVEL_TASK DP INNER JOIN WBS_DETAILS WD ON DP.GENO_KEY=WD.GENO_KEY WHERE TASK_ID =" + iTaksID.ToString();
                    else
                    {
                        int iGk = -1;
                        // Requires exactly one detail row. For example, GENO_KEY "7" and TASK_ID
                        // "15" query by geno key 7 and also set iTaksID to 15. A TASK_ID that does
                        // not parse sets iTaksID to 0, because TryParse writes 0 on failure.
                        if (iTaksID <= 0 && oDtObjectDetails != null && oDtObjectDetails.Rows.Count == 1 && oDtObjectDetails.Columns.Contains("GENO_KEY"))
                        {
                            int.TryParse(oDtObjectDetails.Rows[0]["GENO_KEY"].ToString(), out iGk);
                            int.TryParse(oDtObjectDetails.Rows[0]["TASK_ID"].ToString(), out iTaksID);
                            if (iGk > 0)
                                sArrStatement[3] = "*, SELECT ADD_AS_FIRST_STAGE_RES FROM DP_LEVEL_TASK  WHERE GENO_KEY =" + iGk.ToString();
                            else if (iTaksID > 0)
                                sArrStatement[3] = "*, SELECT ADD_AS_FIRST_STAGE_RES FROM DP_LEVEL_TASK DP INNER JOIN WBS_DETAILS WD ON DP.GENO_KEY=WD.GENO_KEY WHERE TASK_ID =" + iTaksID.ToString();
                        }
                    }
                }
                // If the batched query fails, Load returns at once, skipping binding, team lookup
                // and FillUsers. The finally block still runs.
                iRetVal = oTools.GetData(oTools.Native, sArrStatement, ref oDsMFTables, ref sMsg);
                if (iRetVal != (int)NucleusEnumerators.ReturnCode_Nucleus.Success_) { return; }
                // Clone copies the layout of every result table without rows. When the caller
                // supplied a dataset with only one table, Merge brings in the empty CC layout from
                // result 1 so that table index 1 exists.
                if (oDsMFUsers == null || oDsMFUsers.Tables.Count == 0)
                {
                    oDsMFUsers = oDsMFTables.Clone();
                }
                if (oDsMFUsers.Tables.Count < 2)
                {
                    oDsMFUsers.Merge(oDsMFTables.Tables[1]);
                }
                // The flag is read only when slot 3 was filled and returned a row. Otherwise
                // iAddResFirstStage keeps its earlier value.
                if (oDsMFTables != null && oDsMFTables.Tables.Count > 3 && oDsMFTables.Tables[3].Rows.Count > 0)
                    int.TryParse(oDsMFTables.Tables[3].Rows[0]["ADD_AS_FIRST_STAGE_RES"].ToString(), out iAddResFirstStage);
                // Keying table 0 on LOGIN_NAME makes DataTable reject a duplicate login. The
                // reply-user merge below therefore checks with Select before adding a row.
                oDsMFUsers.Tables[0].PrimaryKey = new DataColumn[] { oDsMFUsers.Tables[0].Columns["LOGIN_NAME"] };
                xtlUsers.KeyFieldName = "LOGIN_NAMe";
                xtlUsers.DataSource = oDsMFUsers.Tables[0].DefaultView;
                // ToTable passes a detached copy of the view's rows, so AppendUsers works on a
                // snapshot and not on the bound table.
                iRetVal = AppendUsers(oDsMFUsers.Tables[0].DefaultView.ToTable(), txtMWFStageUsers, ref sMsg);
                int iApprovedAllManualQueue = 0;
                // Assumes SYS_CONFIG returned a row. If it did not, the indexer throws and the
                // outer catch logs it and ends Load.
                int.TryParse(oDsMFTables.Tables[2].Rows[0]["WF_APPROVED_ALL_MANUAL_STAGE"].ToString(), out iApprovedAllManualQueue);
                if (iApprovedAllManualQueue == 1)
                {
                    cboApproveType.SelectedIndex = 1;
                }
                else
                {
                    cboApproveType.SelectedIndex = 0;
                }
                // Hides the sequence column by default. Only the approve-type check in single-add
                // mode shows it again.
                tlcSeq.VisibleIndex = -1;

                // Controls start disabled. Each path below enables them only after a team with an
                // id above 1 has been loaded.
                DisableControls();

                if (!ShowWorkflowsWithExternalStages)
                    pblCorrespondance.Visible = true;
                // Tries up to three sources for a document's team. First the order genealogy row
                // that matches the document's lifecycle status, then the genealogy row with
                // ORD_LCS_ID 0, then the team stored on DOC_INFO.
                if (sObjectType.Equals("DOC"))
                {
                    oDs = new DataSet();
                    DataSet odsLcsCode = new DataSet();
                    if (iDocID > 0)
                    {
                        sArrStatement[0] = "*,SELECT LCS_CODE FROM DOC_INFO WHERE IDOC_ID = " + iDocID;
                        iRetVal = oTools.GetData(oTools.Native, sArrStatement, ref odsLcsCode, ref sMsg);

                        // When the document has a lifecycle code, the status-matched genealogy row
                        // is tried first. An empty code goes straight to the ORD_LCS_ID 0 row.
                        if (odsLcsCode != null && odsLcsCode.Tables.Count > 0 && odsLcsCode.Tables[0].Rows.Count > 0 && odsLcsCode.Tables[0].Rows[0]["LCS_CODE"].ToString().Length > 0)
                        {
                            sArrStatement[0] = "*,SELECT OG.WF_TEAM_ID,WM.WF_TEAM_NAME,WM.BYPASS_FIRST_STAGE_ON_START " +
                                "FROM ORDER_GENEALOGY OG " +
                                "INNER JOIN WF_TEAM_MST WM ON OG.WF_TEAM_ID=WM.WF_TEAM_ID " +
                                "INNER JOIN ORDER_LCS OL ON OG.ORDER_ID=OL.ORDER_ID AND OG.ORD_LCS_ID=OL.ORD_LCS_ID " +
                                "WHERE OG.ORDER_ID=" + iOrderID + " AND OG.GENO_KEY=" + iDocGenoKey + " AND OL.STATUS_CODE='" + oTools.CompileSQL(odsLcsCode.Tables[0].Rows[0]["LCS_CODE"].ToString()) + "'";
                            iRetVal = oTools.GetData(oTools.Native, sArrStatement, ref oDs, ref sMsg);
                            if (oDs == null || oDs.Tables[0].Rows.Count == 0)
                            {
                                sArrStatement[0] = "*,SELECT OG.WF_TEAM_ID,WM.WF_TEAM_NAME,WM.BYPASS_FIRST_STAGE_ON_START FROM ORDER_GENEALOGY OG "
                                + " INNER JOIN WF_TEAM_MST WM ON OG.WF_TEAM_ID=WM.WF_TEAM_ID "
                                + " WHERE Geno_key=" + iDocGenoKey + " AND ORD_LCS_ID = 0 AND "
                                + "  order_id=" + iOrderID;

                                iRetVal = oTools.GetData(oTools.Native, sArrStatement, ref oDs, ref sMsg);

                            }
                        }
                        else
                        {
                            sArrStatement[0] = "*,SELECT OG.WF_TEAM_ID,WM.WF_TEAM_NAME,WM.BYPASS_FIRST_STAGE_ON_START FROM ORDER_GENEALOGY OG "
                          + " INNER JOIN WF_TEAM_MST WM ON OG.WF_TEAM_ID=WM.WF_TEAM_ID "
                          + " WHERE Geno_key=" + iDocGenoKey + " AND ORD_LCS_ID = 0 AND "
                          + "  order_id=" + iOrderID;

                            iRetVal = oTools.GetData(oTools.Native, sArrStatement, ref oDs, ref sMsg);

                        }
                        // Last fallback. It uses DOC_WF_TEAM_ID from DOC_INFO, but only while no
                        // WF_RUN row for this document has STATUS 0.
                        if (oDs == null || oDs.Tables[0].Rows.Count == 0)
                        {
                            sArrStatement[0] = "*, SELECT	WTM.WF_TEAM_ID, WTM.WF_TEAM_NAME ,WTM.BYPASS_FIRST_STAGE_ON_START FROM DOC_INFO DI " +
                                " INNER JOIN WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = DI.DOC_WF_TEAM_ID " +
                                " WHERE DI.IDOC_ID =" + iDocID + " AND NOT EXISTS(SELECT RUN_ID FROM WF_RUN WHERE " +
                                " OBJECT_TYPE = 'DOC' AND OBJECT_ID = " + iDocID + " AND STATUS = 0 )";
                            iRetVal = oTools.GetData(oTools.Native, sArrStatement, ref oDs, ref sMsg);
                        }
                    }
                    // iRetVal holds the result of the last call made. When iDocID is not positive,
                    // that is the AppendUsers result from earlier in Load. A failure throws so
                    // that the outer catch logs sMsg and stops Load.
                    if (iRetVal != (int)NucleusEnumerators.ReturnCode_Nucleus.Success_) throw new Exception(sMsg);
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        if (oDs.Tables[0].Rows[0]["WF_TEAM_ID"].ToString() != string.Empty)
                        {
                            int.TryParse(oDs.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iTeamID);
                            // Only team ids above 1 are shown. When the team's
                            // BYPASS_FIRST_STAGE_ON_START is 1, the checkbox is unchecked and
                            // locked. The cache step near the end of Load sets Checked again
                            // whether or not the box is enabled.
                            if (iTeamID > 1)
                            {
                                this.txtWFTeam.Tag = iTeamID;
                                this.txtWFTeam.Text = oDs.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
                                ShowWorkflowStageUsers();
                                if (oTools.ConvertToInt(oDs.Tables[0].Rows[0]["BYPASS_FIRST_STAGE_ON_START"].ToString()) == 1)
                                {

                                    chkBypassOnStartWf.CheckState = CheckState.Unchecked;
                                    chkBypassOnStartWf.Enabled = false;
                                }
                                else
                                {
                                    chkBypassOnStartWf.Enabled = true;
                                }
                            }
                        }
                    }
                }
                // The cached SHOW_OPTIONS value controls the message panel and the show-details
                // link: 0 hides both and any other number shows both. A missing file, unreadable
                // XML or missing column is swallowed, and the designer visibility stays.
                DataSet oDsCacheData = new DataSet();
                int iSampleDoc = 0;
                try
                {
                    if (File.Exists(sCacheFileName))
                    {
                        oDsCacheData.ReadXml(sCacheFileName);
                        if (oDsCacheData.Tables.Count > 0 && oDsCacheData.Tables[0].Rows.Count > 0)
                        {
                            int.TryParse(oDsCacheData.Tables[0].Rows[0]["SHOW_OPTIONS"].ToString(), out iSampleDoc);
                            iSample_Doc = iSampleDoc;
                            if (iSampleDoc == 0)
                            {
                                pnlMessage.Visible = false;
                                lblshowDetails.Visible = false;
                            }
                            else
                            {
                                pnlMessage.Visible = true;
                                lblshowDetails.Visible = true;
                            }
                        }
                    }
                }
                catch { }
                oDsCacheData = null;

                // Single-add mode rebuilds the dialog from the datasets and values the caller
                // passed back in. The message panel and link are hidden here whatever the cache
                // said.
                if (bCallforSingleAdd)
                {
                    pnlMessage.Visible = false;
                    lblshowDetails.Visible = false;

                    if (oDsMFUsers != null && oDsMFUsers.Tables.Count > 1 && oDsMFUsers.Tables[1].Rows.Count > 0)
                    {
                        xtlUNccRes.KeyFieldName = "LOGIN_NAMe";
                        xtlUNccRes.DataSource = oDsMFUsers.Tables[1].DefaultView;
                        iRetVal = AppendUsers(oDsMFUsers.Tables[1].DefaultView.ToTable(), txtMWFCcUsers, ref sMsg);
                    }
                    if (iDefMail == 1)
                        chkDefaultMailUnguided.Checked = true;
                    else
                        chkDefaultMailUnguided.Checked = false;
                    if (sAppType.Length > 0)
                        cboApproveType.Text = sAppType;
                    // Approve type index 2 is the only case that shows the sequence column, placed
                    // third and 110 pixels wide.
                    if (cboApproveType.SelectedIndex == 2)
                    {
                        tlcSeq.VisibleIndex = 2;
                        tlcSeq.Width = 110;
                    }
                    // Fills the stage list before the guided tables are filtered by iStageID
                    // below.
                    FillWorkflowStages();
                    if (oDsPreUsersGroups != null && oDsPreUsersGroups.Tables.Count > 0 && oDsPreUsersGroups.Tables[0].Rows.Count > 0)
                    {
                        DataTable oDt = new DataTable();
                        DataTable oDt1 = new DataTable();
                        oDt1 = oDsPreUsersGroups.Tables[0].Copy();
                        // Keeps the current stage's rows that have a non-empty login and
                        // RESOURCE_TYPE 2 as stage users. The filter runs on a copy, so the
                        // caller's table view is left alone.
                        oDt1.DefaultView.RowFilter = "STAGE_ID = " + iStageID + "AND LOGIN_NAME <> '' AND RESOURCE_TYPE=2";
                        oDt = oDt1.DefaultView.ToTable();
                        oDt.AcceptChanges();
                        xtlResource.RootValue = null;
                        // GetInitiatorASFirstStageUser receives the filtered table by ref and may
                        // change it before it is bound and written to the textbox.
                        if (iAddResFirstStage == 1)
                            GetInitiatorASFirstStageUser(ref oDt, ref sMsg);
                        xtlResource.DataSource = oDt.DefaultView;
                        iRetVal = AppendUsers(oDt.DefaultView.ToTable(), txtPWFStageUsers, ref sMsg);

                    }
                    // Unlike the stage block above, this CC block needs only a table and still
                    // runs when table 0 has no rows. The result is then an empty list.
                    if (oDsPreUsersGroups != null && oDsPreUsersGroups.Tables.Count > 0)
                    {
                        DataTable oDt = new DataTable();
                        DataTable oDt1 = new DataTable();
                        oDt1 = oDsPreUsersGroups.Tables[0].Copy();
                        oDt1.DefaultView.RowFilter = "STAGE_ID = " + iStageID + "AND LOGIN_NAME <> '' AND RESOURCE_TYPE=1";
                        oDt = oDt1.DefaultView.ToTable();
                        xtlCCRes.RootValue = null;
                        xtlCCRes.DataSource = oDt.DefaultView;
                        iRetVal = AppendUsers(oDt.DefaultView.ToTable(), txtPWFCcUsers, ref sMsg);
                    }
                    // For a real team, stage users are fetched fresh only when the caller supplied
                    // no guided data. The team name is queried only when the textbox is still
                    // empty.
                    if (iTeamID > 1)
                    {
                        if (oDsPreUsersGroups == null || oDsPreUsersGroups.Tables.Count == 0)
                        {
                            ShowWorkflowStageUsers();
                        }
                        txtWFTeam.Tag = iTeamID;
                        if (!(txtWFTeam.Text.Length > 0))
                        {
                            DataSet oDSWorkflowTeam = new DataSet();
                            sArrStatement[0] = "*,select WF_TEAM_NAME,BYPASS_FIRST_STAGE_ON_START from WF_TEAM_MST where WF_TEAM_ID = " + iTeamID;
                            iRetVal = oTools.GetData(oTools.Native, sArrStatement, ref oDSWorkflowTeam, ref sMsg);
                            if (iRetVal == (int)NucleusEnumerators.ReturnCode_Nucleus.Success_ && oDSWorkflowTeam != null && oDSWorkflowTeam.Tables.Count > 0 && oDSWorkflowTeam.Tables[0].Rows.Count > 0)
                            {
                                txtWFTeam.Text = oDSWorkflowTeam.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString().Trim();
                                if (oTools.ConvertToInt(oDSWorkflowTeam.Tables[0].Rows[0]["BYPASS_FIRST_STAGE_ON_START"].ToString()) == 1)
                                {
                                    chkBypassOnStartWf.CheckState = CheckState.Unchecked;
                                    chkBypassOnStartWf.Enabled = false;
                                }
                                else
                                    chkBypassOnStartWf.Enabled = true;
                            }
                        }
                        EnableControls();
                        btnPreview.Enabled = true;
                    }


                    // Team id 1 merges the reply users into the manual stage list. For example,
                    // with reply users A and B and A already listed, only B is added, with null
                    // APPROVE_TYPE and SEQUENCE. CompileSQL is applied to the login before it goes
                    // into the quoted filter literal.
                    if (iTeamID == 1)
                    {
                        DataRow[] oMyRows = null;
                        DataRow oMyRow = null;
                        DataRow oTempRow = null;

                        for (int i = 0; i < oDtReplyUser.Rows.Count; i++)
                        {
                            oMyRow = oDtReplyUser.Rows[i];
                            oMyRows = oDsMFUsers.Tables[0].Select("LOGIN_NAME = '" + oTools.CompileSQL(oMyRow["LOGIN_NAME"].ToString()) + "'");
                            if (oMyRows.Length == 0)
                            {
                                oTempRow = oDsMFUsers.Tables[0].NewRow();
                                oTempRow["APPROVE_TYPE"] = DBNull.Value;
                                oTempRow["LOGIN_NAME"] = oMyRow["LOGIN_NAME"];
                                oTempRow["USER_NAME"] = oMyRow["USER_NAME"];
                                oTempRow["SEQUENCE"] = DBNull.Value;
                                oDsMFUsers.Tables[0].Rows.Add(oTempRow);
                            }
                        }
                        // AcceptChanges marks the merged rows as unchanged before rebinding and
                        // writing them to the textbox.
                        oDsMFUsers.Tables[0].AcceptChanges();
                        xtlUsers.KeyFieldName = "LOGIN_NAME";
                        xtlUsers.DataSource = oDsMFUsers.Tables[0].DefaultView;
                        iRetVal = AppendUsers(oDsMFUsers.Tables[0].DefaultView.ToTable(), txtMWFStageUsers, ref sMsg);

                        // Team id 1 always ends on the manual tab, because bGudiedorUnGuided is
                        // cleared before the tab choice below.
                        tcWF.SelectedTab = tpMWF;
                        bGudiedorUnGuided = false;
                    }

                    if (bGudiedorUnGuided)
                        tcWF.SelectedTab = tpPWF;
                    else
                        tcWF.SelectedTab = tpMWF;

                }
                else
                {
                    // Fresh mode loads only a team with an id above 1 whose row is found. Stage
                    // users are shown and controls enabled first. Then, if the team bypasses its
                    // first stage, the checkbox is locked and AssignCreateor runs.
                    if (iTeamID > 1)
                    {
                        DataSet oDSWorkflowTeam = new DataSet();
                        sArrStatement[0] = "*,select WF_TEAM_NAME,BYPASS_FIRST_STAGE_ON_START from WF_TEAM_MST where WF_TEAM_ID = " + iTeamID;
                        iRetVal = oTools.GetData(oTools.Native, sArrStatement, ref oDSWorkflowTeam, ref sMsg);
                        if (iRetVal == (int)NucleusEnumerators.ReturnCode_Nucleus.Success_ && oDSWorkflowTeam != null && oDSWorkflowTeam.Tables.Count > 0 && oDSWorkflowTeam.Tables[0].Rows.Count > 0)
                        {
                            txtWFTeam.Text = oDSWorkflowTeam.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString().Trim();
                            this.txtWFTeam.Tag = iTeamID;
                            ShowWorkflowStageUsers();
                            EnableControls();
                            btnPreview.Enabled = true;
                            if (oTools.ConvertToInt(oDSWorkflowTeam.Tables[0].Rows[0]["BYPASS_FIRST_STAGE_ON_START"].ToString()) == 1)
                            {
                                chkBypassOnStartWf.CheckState = CheckState.Unchecked;
                                chkBypassOnStartWf.Enabled = false;
                                AssignCreateor();
                            }
                            else
                                chkBypassOnStartWf.Enabled = true;
                        }


                    }
                }
                // Localise runs after all data-driven text and visibility have been set.
                Localise();
                // For TSK and DOC objects, the bypass flag and checkbox follow the Administration
                // cache. No row counts as No, which clears them. A failed cache read sets them to
                // true. Cache text that Enum.Parse does not recognise throws, and the outer catch
                // then skips FillUsers.
                if (sObjectType == "TSK" || sObjectType == "DOC")
                {
                    DataSet oDs1 = null;
                    string sClientLog = string.Empty;
                    int iCacheValue = -1;
                    // Queries the cache with an empty cache id under the Administration module and
                    // sub-module.
                    Nucleus_GateWay.cUtilities oUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
                    NucleusEnumerators.ReturnCode_Nucleus iRetVal1 = NucleusEnumerators.ReturnCode_Nucleus.Generic_Failure_;
                    int iModule;
                    int iSubModule;
                    string sCacheID = string.Empty;
                    oDs1 = new DataSet();
                    iModule = (int)NucleusEnumerators.Utilities.Modules.Administration;
                    iSubModule = (int)NucleusEnumerators.Utilities.Sub_Modules.Administration;
                    iRetVal1 = oUtilities.GetCacheDetails(ref oDs1, iModule, iSubModule, sCacheID, ref sMsg);
                    if (iRetVal1 == NucleusEnumerators.ReturnCode_Nucleus.Success_)
                    {
                        if (oDs1 != null && oDs1.Tables.Count > 0 && oDs1.Tables[0].Rows.Count > 0)
                        {
                            sClientLog = oDs1.Tables[0].Rows[0]["CACHE_VALUE"].ToString();
                            iCacheValue = (int)System.Enum.Parse(typeof(NucleusEnumerators.Utilities.Yes_No), sClientLog);
                        }
                        else
                        {
                            iCacheValue = (int)NucleusEnumerators.Utilities.Yes_No.No;
                        }
                        if (iCacheValue == (int)NucleusEnumerators.Utilities.Yes_No.No)
                        {
                            bBypassOnStartWorkFlow = false;
                            chkBypassOnStartWf.Checked = false;
                        }

                        else
                        {
                            bBypassOnStartWorkFlow = true;
                            chkBypassOnStartWf.Checked = true;
                        }


                    }
                    else
                    {
                        bBypassOnStartWorkFlow = true;
                        chkBypassOnStartWf.Checked = true;
                    }
                }

                #region Localization Code for the form

                CWEIManager oCWEIManager = null;
                object theContext = null;
                string ErrMsg = string.Empty;

                // Initialises the CWEI manager with this assembly's module name and the form name,
                // passing the form as its context.
                oCWEIManager = new CWEIManager(ref oTools);
                theContext = (System.Windows.Forms.Form)this;
                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref theContext, ref ErrMsg) == (int)NucleusEnumerators.ReturnCode_Nucleus.Success_)
                {

                }

                #endregion


                // Runs last, after every list has been bound. It does not run when the batched
                // query failed or when any earlier step threw.
                FillUsers();



            }
            catch (Exception theException)
            {
                try
                {
                    // Any failure in Load is logged, and the form opens with whatever state was
                    // set before that point.
                    oTools.ErrorLog(theException.ToString(), theException.Message, "frmAssignWF_Load", this.Name, "Documents");
                }
                catch { }
            }
            finally
            {
                // Clears the local references whether Load succeeded, returned early or failed.
                sArrStatement = null;
                oDs = null;
            }

        }
        /// <summary>
        /// To cancel user actions.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Sets the Cancel result and hides the form instead of disposing it, so the
                // instance and its properties stay readable to the caller.
                this.DialogResult = DialogResult.Cancel;
                this.Hide();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnCancel_Click", this.Name, "Documents");
                }
                catch { }
            }

        }
        /// <summary>
        /// To closethe form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmAssignWF_FormClosing(System.Object sender, FormClosingEventArgs e)
        {
            try
            {
                // Hides the form but leaves e.Cancel untouched, so the close still goes ahead
                // after hiding.
                this.Hide();

            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmAssignWF_FormClosing", this.Name, "Documents");
                }
                catch { }
            }
        }


        /// <summary>
        /// Write-only. The value is only stored in the field.
        /// </summary>
        public int AddDocumentUI
        {
            set
            {
                this.iAddDocUi = value;
            }
        }
        public int AreaCodeForDoc
        {
            set
            {
                iAreaCodeIdForDoc = value;
            }
        }
        /// <summary>
        /// Load can overwrite this value from the TASK_ID of a single detail row, so reading it
        /// after load may return a different id from the one that was set.
        /// </summary>
        public int TaskID
        {
            get
            {
                return iTaksID;
            }
            set
            {
                iTaksID = value;
            }
        }
    }
}
