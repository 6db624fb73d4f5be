/*
 * Lets the user set workflow options for the document rows in a DataSet that the caller passes in,
 * and writes the choices back into that same DataSet. The guided tab picks one workflow team
 * through a search dialog. The manual tab builds a user list, a message and an approval type. Load
 * reads the public properties and fields, so they must be set before the form is shown. It also
 * loads an empty user table into oDsMFUsers, which SelectUser, btnRemove_Click, SetRoutingRule and
 * the Add as Released handler then edit in place. OK stamps every document row, adds user rows for
 * manual routing, accepts changes and hides the form.
 */
#region NameSpaces

using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Shared;
using Lassalle.Flow;

#endregion

namespace Document
{
    /// <summary>
    /// Class for maintaining worflow options 
    /// </summary>
    public class frmWorkflowOptions : System.Windows.Forms.Form
    {
        #region Controls
        /// <summary>
        /// Which page is selected when OK is pressed decides the mode: the guided page gives
        /// IS_GUIDED 1, and any other page is treated as manual routing.
        /// </summary>
        private System.Windows.Forms.TabControl tcWF;
        private System.Windows.Forms.TabPage tpPWF;
        private System.Windows.Forms.Button btnRemoveWFTeam;
        private System.Windows.Forms.Button btnSelectWFT;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtWFTeam;
        private System.Windows.Forms.Label label11;
        /// <summary>
        /// Manual routing page. Load removes it from tcWF when bFromRelTransDocAdd is true, which
        /// leaves only the guided page.
        /// </summary>
        private System.Windows.Forms.TabPage tpMWF;
        private System.Windows.Forms.CheckBox chkDefaultMailUnguided;
        /// <summary>
        /// Bound to the DefaultView of oDsMFUsers.Tables[0]. Multi-select lets btnRemove_Click mark
        /// several users at once.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList xtlUsers;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtMFMessage;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnAddUser;
        private System.Windows.Forms.CheckBox chkStartWorkflow;
        private System.Windows.Forms.CheckBox chkAddAsReleased;
        private System.Windows.Forms.Button btnOKClose;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label9;
        /// <summary>
        /// The selected index (0, 1 or 2) is stored as APPROVE_TYPE on each user. Index 2 also
        /// requires each user to have a unique SEQUENCE and shows the sequence column.
        /// </summary>
        private System.Windows.Forms.ComboBox cboAppTypeManual;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSeq;
        /// <summary>
        /// Spin editor for the SEQUENCE cells, capped at 100 with a maximum length of three
        /// characters.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiSeq;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcApproveType;
        private System.Windows.Forms.Label lblTransmittalNeededforWIPDocumnets;
        private System.Windows.Forms.CheckBox chkBypassOnStartWF;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Private Data
        /// <summary>
        /// Manual user list. After Load, Tables[0] holds LOGIN_NAME, USER_NAME, ROW_STATUS,
        /// SEQUENCE and APPROVE_TYPE. Rows whose ROW_STATUS is 'D' are hidden by the view filter
        /// until SelectUser rebuilds the table.
        /// </summary>
        private DataSet oDsMFUsers = new DataSet();
        /// <summary>
        /// Helper supplied by the caller. It is used here for status messages, data queries,
        /// transmittal checks and error logging.
        /// </summary>
        private Tools oTools;
        /// <summary>
        /// The caller's DataSet. OK rewrites its document rows and may add a WUF_TEAM_USERS table.
        /// Load and the BYPASS column step use Tables[0], while the other steps look up the
        /// documents table by name.
        /// </summary>
        private DataSet oDsInput;
        /// <summary>
        /// When 1, Load disables the start-workflow box and leaves it unchecked. Otherwise Load
        /// checks it by default.
        /// </summary>
        private int iTaskReleation = 0;
        private int iWorkflowid = 0;
        /// <summary>
        /// Zero or non-zero only selects which boolean is passed to the team search: false in the
        /// first case, true in the second.
        /// </summary>
        private int iCalledForCorrespondence = 0;
        private string sWorkName = string.Empty;
        /// <summary>
        /// Only the value 1 is acted on. It makes Load check Add as Released after the user table
        /// has been loaded.
        /// </summary>
        private int iReleased = -1;
        /// <summary>
        /// Workflow id captured at load, or -1 when no name and id were supplied. OK compares its
        /// string form with the team Tag to set VALUE_CHANGED.
        /// </summary>
        private int iOldWorkflowId = -1;
        /// <summary>
        /// When greater than zero and the form is not task related, Load reads START_WORKFLOW for
        /// this key to decide the start-workflow box.
        /// </summary>
        public int iGenoKeyforBulkAdd = 0;
        /// <summary>
        /// When true, Load disables the release, start and bypass options and removes the manual
        /// page.
        /// </summary>
        public bool bFromRelTransDocAdd = false;
        public int iRelTransOrderId = -1;
        #endregion
        
        #region Properties

        /// <summary>
        /// Property to get Task Relation
        /// </summary>
        public int iTaskReleted
        {
            // Read only by Load, so a value set after the form has loaded does not change the
            // checkbox.
            get
            {
                return iTaskReleation;
            }
            set
            {
                iTaskReleation = value;
            }
        }

        /// <summary>
        /// Property to get whether called for correspondence
        /// </summary>
        public int CalledForCorrespondence
        {
            // Read each time the team search runs, so it can change while the form is open.
            get
            {
                return iCalledForCorrespondence;
            }
            set
            {
                iCalledForCorrespondence = value;
            }
        }

        /// <summary>
        /// Property to get work flow Name
        /// </summary>
        public string sWorkflowName
        {
            // Load uses the name only when it is non-empty and iWorkflowId is non-zero; otherwise
            // the team box starts empty.
            get
            {
                return sWorkName;
            }
            set
            {
                sWorkName = value;
            }
        }

        /// <summary>
        /// Property to get Add as Released
        /// </summary>
        public int AddAsReleased
        {
            // Load acts on this value only when it is exactly 1; -1 and every other value leave
            // Add as Released unchecked.
            get
            {
                return iReleased;
            }
            set
            {
                iReleased = value;
            }
        }

        /// <summary>
        /// Property to get workflow id
        /// </summary>
        public int iWorkflowId
        {
            // A non-zero id together with a non-empty sWorkflowName pre-selects the team and
            // becomes the baseline for VALUE_CHANGED.
            get
            {
                return iWorkflowid;
            }
            set
            {
                iWorkflowid = value;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Both arguments are kept as references. Edits made on OK to roDs are therefore visible
        /// through the caller's own variable.
        /// </summary>
        public frmWorkflowOptions(ref Tools roTools, ref DataSet roDs)
        {
            InitializeComponent();

            oTools = roTools;
            oDsInput = roDs;
        }
        #endregion

        #region Form Specific Methods

        #region Search WorkFlow Team

        /// <summary>
        /// Method to search Workflow Team
        /// </summary>
        private void SearchWorkflowTeam()
        {
            // Get_WFTeam returns -1 for an error, with a message to show; 0 for nothing chosen;
            // any other value means the first row of the result holds the chosen team.
            int iRetVal = -1;
            string sMessage = "";
            string sTempStr = "";
            bool bSearch = false;
            // The two search branches differ only in this flag: bSearch (false) is passed for the
            // normal case and bShowDeleted (true) when called for correspondence.
            bool bShowDeleted = true;
            DataSet oDsWorkflowteam = new DataSet();
            int iForFlag = 0;

            oTools.Msg("Initialising");
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            try
            {
                if (iForFlag == 1)
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_7831"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                else
                {
                    // Fresh search object per click, given the shared tools and ICalledFrom 0.
                    Workflow.CommonSearch oSearch = new Workflow.CommonSearch(ref oTools);
                    oSearch.ICalledFrom = 0;
                    if (iCalledForCorrespondence == 0)
                    {
                        // A non-empty Tag is parsed as the current team id and passed to the
                        // search. With no workflow given at load, Tag holds -1, so this overload
                        // receives -1. A non-numeric Tag makes Int32.Parse throw, which the catch
                        // reports.
                        if ((!(txtWFTeam.Tag == null)) && (!txtWFTeam.Tag.ToString().Trim().Equals(string.Empty)))
                            iRetVal = oSearch.Get_WFTeam(ref oDsWorkflowteam, ref bSearch, ref sMessage, Int32.Parse(txtWFTeam.Tag.ToString()));
                        else
                            iRetVal = oSearch.Get_WFTeam(ref oDsWorkflowteam, ref bSearch, ref sMessage);

                    }
                    else
                    {
                        if ((!(txtWFTeam.Tag == null)) && (!txtWFTeam.Tag.ToString().Trim().Equals(string.Empty)))
                            iRetVal = oSearch.Get_WFTeam(ref oDsWorkflowteam, ref bShowDeleted, ref sMessage, Int32.Parse(txtWFTeam.Tag.ToString()));
                        else
                            iRetVal = oSearch.Get_WFTeam(ref oDsWorkflowteam, ref bShowDeleted, ref sMessage);
                    }

                    // An error shows the returned message and leaves the current team unchanged.
                    if (iRetVal == -1)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // Cancel and empty results return quietly, keeping the previous team.
                    if (iRetVal == 0)
                        return;
                    if (oDsWorkflowteam == null)
                        return;
                    if (oDsWorkflowteam.Tables.Count == 0)
                        return;
                    if (oDsWorkflowteam.Tables[0].Rows.Count == 0)
                        return;
                    // Tag keeps the id as a string. OK later converts it with Convert.ToInt32 and
                    // compares it as text with iOldWorkflowId.
                    this.txtWFTeam.Tag = oDsWorkflowteam.Tables[0].Rows[0]["WF_TEAM_ID"].ToString();
                    this.txtWFTeam.Text = oDsWorkflowteam.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
                }
            }
            catch (Exception oExp)
            {
                System.Windows.Forms.MessageBox.Show(oExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(oExp.ToString(), oExp.Message, "SearchWorkflowTeam", this.Name, "Document");
                }
                catch
                {
                }
                return;
            }
            finally
            {
                // Runs on every exit path, including the early returns, so the status text is
                // always cleared.
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region Select User

        /// <summary>
        /// Method to select users
        /// </summary>
        private void SelectUser()
        {
            int iRetVal = -1;
            string sMessage = "";
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.Default;
            DataSet oUserSearchDataSet = new DataSet();
            int iForFlag = 0;
            bool Status = true;
            // Stays -2 unless every document has the same project id and that id is neither -2 nor
            // 0.
            int iProjectId = -2;
            try
            {
                if (iForFlag == 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_7831"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                else
                {
                    // Narrows the user search to one project only when all document rows agree on
                    // it.
                    if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables["DOCUMENTS"].Rows.Count > 0)
                    {
                       if (oDsInput.Tables["DOCUMENTS"].Rows.Count > 1)
                       {
                           // If the first row has no project, nothing is narrowed and Status stays
                           // true, so the project-scoped search runs with -2.
                           if (oDsInput.Tables["DOCUMENTS"].Rows[0]["PROJECT_ID"].ToString() != string.Empty)
                          {
                             DataRow[] oDrss = null;
                             // Finds rows whose project (null read as 0) differs from the first
                             // row's. For example, ids 5,5,5 give no rows and iProjectId becomes
                             // 5. Ids 5,7 or 5,null return rows, which sets Status to false.
                             oDrss = oDsInput.Tables["DOCUMENTS"].Select("ISNULL(PROJECT_ID,0) <>" + Convert.ToInt32(oDsInput.Tables["DOCUMENTS"].Rows[0]["PROJECT_ID"].ToString()).ToString());
                             if (oDrss.Length == 0)
                             {
                                 if (Convert.ToInt32(oDsInput.Tables["DOCUMENTS"].Rows[0]["PROJECT_ID"].ToString()) != -2 && Convert.ToInt32(oDsInput.Tables["DOCUMENTS"].Rows[0]["PROJECT_ID"].ToString()) != 0)
                                 {
                                     iProjectId = Convert.ToInt32(oDsInput.Tables["DOCUMENTS"].Rows[0]["PROJECT_ID"].ToString());
                                 }
                             }
                             else
                             {
                                 Status = false;
                             }
                        }
                       }
                       else
                       {
                           // With a single document, its own project is used under the same -2 and
                           // 0 exclusion.
                           if (oDsInput.Tables["DOCUMENTS"].Rows[0]["PROJECT_ID"].ToString() != string.Empty)
                           {
                               if (Convert.ToInt32(oDsInput.Tables["DOCUMENTS"].Rows[0]["PROJECT_ID"].ToString()) != -2 && Convert.ToInt32(oDsInput.Tables["DOCUMENTS"].Rows[0]["PROJECT_ID"].ToString()) != 0)
                               {
                                   iProjectId = Convert.ToInt32(oDsInput.Tables["DOCUMENTS"].Rows[0]["PROJECT_ID"].ToString());
                               }
                           }
                       }
                    }

                    // The search receives a copy of the current list, so a cancelled search leaves
                    // oDsMFUsers untouched.
                    oUserSearchDataSet = oDsMFUsers.Copy();
                    Search.CommomSearch oUserSearch = new Search.CommomSearch(ref oTools);

                    // Status true calls the project-scoped overload, passing iProjectId (which may
                    // be -2). Status false, meaning mixed projects, calls the overload that takes
                    // no project.
                    if (Status)
                      iRetVal = oUserSearch.Get_SelectUsers((object)(-1), iProjectId, Enumerators.ObjectType.Doc, false, ref oUserSearchDataSet, ref sMessage);
                    else
                      iRetVal = oUserSearch.Get_SelectUsers(ref oUserSearchDataSet, ref sMessage,false,null);

                    if (iRetVal == 1)
                    {
                        if (oUserSearchDataSet == null)
                        {
                            return;
                        }

                        if (oUserSearchDataSet.Tables.Count == 0)
                        {
                            return;
                        }

                        // The result is accepted and copied back, replacing the whole previous
                        // list.
                        oUserSearchDataSet.AcceptChanges();

                        oDsMFUsers = oUserSearchDataSet.Copy();
                        oDsMFUsers.AcceptChanges();
                        if (oDsMFUsers != null && oDsMFUsers.Tables.Count > 0)
                        {
                            // Adds the columns as string columns when the search result lacks
                            // them, so SetRoutingRule and the row copy in OK can assign to them.
                            if (!oDsMFUsers.Tables[0].Columns.Contains("APPROVE_TYPE"))
                            {
                                oDsMFUsers.Tables[0].Columns.Add("APPROVE_TYPE");
                            }

                            if (!oDsMFUsers.Tables[0].Columns.Contains("SEQUENCE"))
                            {
                                oDsMFUsers.Tables[0].Columns.Add("SEQUENCE");

                            }
                        }
                        // Filtering out 'D' rows and rebuilding the table from the view drops
                        // users removed earlier, instead of only hiding them. The removed table is
                        // replaced by the rebuilt one, which sits at index 0 when the set holds a
                        // single table.
                        oDsMFUsers.Tables[0].DefaultView.RowFilter = "ROW_STATUS <> 'D'";
                        DataTable odtUsers = oDsMFUsers.Tables[0].DefaultView.ToTable();
                        oDsMFUsers.Tables.Remove(oDsMFUsers.Tables[0]);
                        oDsMFUsers.Tables.Add(odtUsers);
                        oDsMFUsers.AcceptChanges();
                        // Rebinds because the list now points at a new table object.
                        xtlUsers.DataSource = oDsMFUsers.Tables[0].DefaultView;
                    }
                    else
                    {
                        // A failed or cancelled search shows a message only when one was returned.
                        if ((sMessage != string.Empty) && (sMessage.Length > 0))
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
            }
            catch (Exception oExp)
            {
                System.Windows.Forms.MessageBox.Show(oExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(oExp.ToString(), oExp.Message, "SelectUser", this.Name, "Document");
                }
                catch
                {
                }
                return;
            }
            finally
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                oUserSearchDataSet = null;
            }
        }
        #endregion
        #endregion

        #region Form .NET generated functions

        #region Remove WF Team

        private void btnRemoveWFTeam_Click(object sender, System.EventArgs e)
        {
            // An empty Tag makes the guided branch of OK clear WF_TEAM_ID, IS_GUIDED and
            // IS_WORKFLOW. It also makes VALUE_CHANGED 1, because the old id's text never equals
            // "".
            this.txtWFTeam.Text = "";
            this.txtWFTeam.Tag = "";
        }
        #endregion

        #region Add User

        private void btnAddUser_Click(object sender, System.EventArgs e)
        {
            // Commits a pending cell edit, such as a sequence value, into the data source before
            // SelectUser copies the list.
            xtlUsers.PostEditor();
            SelectUser();
        }
        #endregion

        #region Select WFT
        
        /// <summary>
        /// Method to Select WFT
        /// </summary>
        private void btnSelectWFT_Click(object sender, System.EventArgs e)
        {
            this.SearchWorkflowTeam();

        }
        #endregion

        #region OK Close

        private void btnOKClose_Click(object sender, System.EventArgs e)
        {
            // Each checkbox is turned into the 0 or 1 value written to every document row.
            int iStartWF = 0;
            int iAppRelease = 0;
            int iIsGuided = 0;
            int iBypassOnStartWF = 0;

            try
            {
                if (chkStartWorkflow.Checked)
                    iStartWF = 1;

                if (chkAddAsReleased.Checked)
                    iAppRelease = 1;

                if (tcWF.SelectedTab == tpPWF)
                {
                    iIsGuided = 1;
                }

                // With no document rows, nothing is written and the form is simply hidden.
                if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables["Documents"].Rows.Count > 0)
                {
                    foreach (System.Data.DataRow r in oDsInput.Tables["Documents"].Rows)
                    {
                        r["IS_GUIDED"] = iIsGuided;
                        r["IS_WORKFLOW"] = iStartWF;
                        r["ADD_AS_RELEASED"] = iAppRelease;

                        // Compares as text. For example, old 12 with Tag "12" gives 0, old 12 with
                        // Tag "15" gives 1, and old -1 with Tag -1 (no workflow at load) gives 0.
                        if ((iOldWorkflowId >= 0) || (txtWFTeam.Tag != null))
                        {
                            if (!iOldWorkflowId.ToString().Equals(txtWFTeam.Tag.ToString()))
                                r["VALUE_CHANGED"] = 1;
                            else
                                r["VALUE_CHANGED"] = 0;
                        }
                        else
                            r["VALUE_CHANGED"] = 0;

                        if (chkDefaultMailUnguided.Checked)
                        {
                            r["MAIL_INTIMATION"] = 1;
                        }
                        else
                        {
                            r["MAIL_INTIMATION"] = 0;
                        }

                        // Team and routing fields are applied only when the documents are not
                        // added as released. Released documents have their team and workflow flags
                        // cleared in the else branch.
                        if (iAppRelease == 0)
                        {
                            int iPermission = 0;
                            // A value that does not parse reads as 0 and is treated as permitted.
                            // A row with -1 keeps its existing team fields but still receives the
                            // flags set above.
                            Int32.TryParse(r["START_WF_PERMISSION"].ToString(), out iPermission);
                            if (iPermission != -1)
                            {
                                if (tcWF.SelectedTab == tpPWF)
                                {
                                    // A guided choice with no team turns workflow off for the row,
                                    // whatever the checkboxes say.
                                    if ((txtWFTeam.Text == string.Empty) ||
                                        (txtWFTeam.Tag == null) ||
                                        (txtWFTeam.Tag.ToString().Length == 0))
                                    {
                                        r["WF_TEAM_NAME"] = "";
                                        r["WF_TEAM_ID"] = 0;
                                        r["IS_GUIDED"] = 0;
                                        r["IS_WORKFLOW"] = 0;

                                    }
                                    else
                                    {
                                        r["WF_TEAM_NAME"] = this.txtWFTeam.Text.ToString();
                                        r["WF_TEAM_ID"] = System.Convert.ToInt32(this.txtWFTeam.Tag);
                                        // The start flag is recomputed from the checkbox,
                                        // overriding nothing but restating iStartWF for rows that
                                        // have a team.
                                        r["IS_WORKFLOW"] = (this.chkStartWorkflow.Checked) ? 1 : 0;

                                    }
                                }
                                else
                                {
                                    // These checks run inside the row loop, so they fire on the
                                    // first permitted row. Returning keeps the form open, and the
                                    // flags already written to that row stay in place.
                                    if (xtlUsers.Nodes.Count == 0)
                                    {
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2798"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return;
                                    }
                                    if (txtMFMessage.Text.ToString().Trim() == string.Empty)
                                    {
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_931"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return;
                                    }

                                    xtlUsers.PostEditor();

                                    // Validates and stamps sequence and approval type on every
                                    // user. It runs once per document row, and any result other
                                    // than 1 stops OK with the form still open.
                                    if (SetRoutingRule() != 1)
                                        return;
                                    r["WF_TEAM_NAME"] = "Unguided Workflow";
                                    r["WF_TEAM_ID"] = 0;
                                    r["MESSAGE"] = txtMFMessage.Text.ToString();
                                    r["VALUE_CHANGED"] = 1;
                                    // Builds one user row per manual user, tagged with this
                                    // document's SRLNO. Clone copies only the schema, and SRLNO is
                                    // added as an int.
                                    DataTable dtMFUsers = new DataTable();
                                    if (oDsMFUsers.Tables[0].Rows.Count > 0)
                                    {
                                        dtMFUsers = oDsMFUsers.Tables[0].Clone();
                                        dtMFUsers.Columns.Add("SRLNO", typeof(int));
                                        foreach (DataRow rRow in oDsMFUsers.Tables[0].Rows)
                                        {
                                            DataRow oDr = dtMFUsers.NewRow();
                                            // Column lookup by name is case-insensitive, so
                                            // row_status and ROW_STATUS assign the same column.
                                            // Rows marked 'D' are copied with that status.
                                            oDr["User_name"] = rRow["User_name"];
                                            oDr["login_name"] = rRow["login_name"];
                                            oDr["row_status"] = rRow["row_status"];
                                            oDr["SEQUENCE"] = rRow["SEQUENCE"];
                                            oDr["APPROVE_TYPE"] = rRow["APPROVE_TYPE"];
                                            oDr["ROW_STATUS"] = rRow["ROW_STATUS"];
                                            // SRLNO must be numeric, or Convert.ToInt32 throws and
                                            // the catch shows M_4326.
                                            oDr["SRLNO"] = Convert.ToInt32(r["SRLNO"].ToString());
                                            dtMFUsers.Rows.Add(oDr);
                                        }
                                        dtMFUsers.AcceptChanges();
                                        dtMFUsers.TableName = "WUF_TEAM_USERS";
                                        // Replaces earlier users for this document. For example,
                                        // if SRLNO 3 had two user rows from a previous OK and now
                                        // has four, the two are removed before the four are
                                        // merged.
                                        if (oDsInput.Tables.Contains("WUF_TEAM_USERS"))
                                        {
                                            DataRow[] drs = oDsInput.Tables["WUF_TEAM_USERS"].Select("SRLNO =" + Convert.ToInt32(r["SRLNO"].ToString()).ToString());
                                            if (drs.Length != 0)
                                            {
                                                foreach (DataRow dr in drs)
                                                {
                                                    oDsInput.Tables["WUF_TEAM_USERS"].Rows.Remove(dr);
                                                }
                                                oDsInput.Tables["WUF_TEAM_USERS"].AcceptChanges();
                                            }
                                            // Merge matches the table by the name WUF_TEAM_USERS,
                                            // so the rows join the existing table, or a new table
                                            // is created when none exists.
                                            oDsInput.Merge(dtMFUsers);
                                        }
                                        else
                                        {
                                            oDsInput.Merge(dtMFUsers);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            r["WF_TEAM_NAME"] = "";
                            r["WF_TEAM_ID"] = 0;
                            r["IS_GUIDED"] = 0;
                            r["IS_WORKFLOW"] = 0;
                        }
                        // Makes sure the first table has a BYPASS_ON_START_WF int column before
                        // changes are accepted.
                        if (oDsInput.Tables[0].Columns.Contains("BYPASS_ON_START_WF"))
                        {

                        }
                        else
                        {
                            oDsInput.Tables[0].Columns.Add("BYPASS_ON_START_WF", typeof(int));
                        }
                    }
                    // After this, the caller sees the new values with every row in the Unchanged
                    // state.
                    oDsInput.AcceptChanges();
                }

                // Hides rather than closes, so the form object and its fields remain available to
                // the caller.
                this.Hide();
            }
            catch (Exception exp)
            {
                
                try
                {
                    
                    oTools.ErrorLog(exp.ToString(), exp.Message, "Workflow options", this.Name, "Document");
                }
                catch
                {
                }
                // Any exception during the write-back is logged first and then reported with a
                // fixed message, leaving the form open.
                System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_4326"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
            }
        }
        #endregion

        #region Routing Rule

        /// <summary>
        /// Returns 1 when the user list is valid and stamped, 0 for an empty list or a failed check
        /// (after showing a message for a failed check), and -1 when an exception occurs.
        /// </summary>
        private int SetRoutingRule()
        {

            try
            {
                // An empty or missing list returns 0 without a message. OK has already rejected an
                // empty tree, so this only catches a list that is out of step with the tree.
                if (oDsMFUsers != null && oDsMFUsers.Tables.Count != 0 && oDsMFUsers.Tables[0].Rows.Count > 0)
                {
                    oDsMFUsers.Tables[0].AcceptChanges();
                    DataRow[] dr = null;
                    if (!oDsMFUsers.Tables[0].Columns.Contains("APPROVE_TYPE"))
                    {
                        oDsMFUsers.Tables[0].Columns.Add("APPROVE_TYPE");
                    }

                    if (!oDsMFUsers.Tables[0].Columns.Contains("SEQUENCE"))
                    {
                        oDsMFUsers.Tables[0].Columns.Add("SEQUENCE");

                    }
                    foreach (DataRow r in oDsMFUsers.Tables[0].Rows)
                    {
                        // Index 2 needs a sequence on every user, at least 1 and not shared. For
                        // example, sequences 1,2,2 make the Select below find two rows for 2 and
                        // show M_2520. A non-numeric sequence makes Convert.ToInt32 throw, giving
                        // -1.
                        if (cboAppTypeManual.SelectedIndex == 2)
                        {
                            if (r["SEQUENCE"].ToString().Trim() == "")
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2474"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return 0;
                            }

                            else if (r["SEQUENCE"].ToString().Trim() == "0" || Convert.ToInt32(r["SEQUENCE"].ToString()) < 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2523"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return 0;
                            }
                            dr = null;
                            dr = oDsMFUsers.Tables[0].Select("SEQUENCE=" + r["SEQUENCE"].ToString());
                            if (dr.Length > 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2520"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return 0;
                            }

                        }
                        else
                        {
                            // For indexes 0 and 1 any sequence typed earlier is cleared, so only
                            // index 2 carries an order.
                            r["SEQUENCE"] = DBNull.Value;
                        }
                        // APPROVE_TYPE stores the raw combo index 0, 1 or 2.
                        r["APPROVE_TYPE"] = this.cboAppTypeManual.SelectedIndex;
                    }

                    oDsMFUsers.Tables[0].AcceptChanges();
                    return 1;
                }
                return 0;
            }
            catch (Exception oExp)
            {
                System.Windows.Forms.MessageBox.Show(oExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(oExp.ToString(), oExp.Message, "", this.Name, "Workflow");
                }
                catch
                {
                }
                return -1;
            }
        }


        #endregion

        #region Exit

        /// <summary>
        /// To close the form
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The button also carries DialogResult Cancel. Unlike OK, this closes the form
                // without touching the caller's DataSet.
                Close();
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "Workflow options", this.Name, "Document");
                }
                catch
                {
                }
            }
            finally
            {
            }
        }
        #endregion

        #region Start Workflow

        private void chkStartWorkflow_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Start and Add as Released exclude each other. Checking start clears Add as
                // Released.
                if (chkStartWorkflow.Checked && this.chkAddAsReleased.Checked)
                {
                    this.chkAddAsReleased.Checked = false;
                }

                if (chkStartWorkflow.Checked)
                {
                }

                if (chkStartWorkflow.Checked == false)
                {
                }
            }
            catch (Exception exp)
            {
                
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Add as Released

        private void chkAddAsReleased_CheckedChanged(object sender, System.EventArgs e)
        {

            try
            {
                // Checking removes the team and clears every manual user row, and both stay gone
                // after unchecking, which only re-enables the controls. Clearing the rows assumes
                // Load has already created oDsMFUsers.Tables[0]; otherwise the exception is
                // logged.
                if (this.chkAddAsReleased.Checked)
                {
                    this.txtWFTeam.Text = "";
                    this.txtWFTeam.Tag = "";
                    this.txtWFTeam.Enabled = false;
                    this.btnSelectWFT.Enabled = false;
                    this.btnRemoveWFTeam.Enabled = false;
                    // Unchecking start here also runs its handler, which does nothing more because
                    // start is no longer checked.
                    this.chkStartWorkflow.Checked = false;
                    this.chkStartWorkflow.Enabled = false;
                    this.txtMFMessage.Enabled = false;
                    this.btnAddUser.Enabled = false;
                    oDsMFUsers.Tables[0].Rows.Clear();
                }
                else
                {
                    this.txtWFTeam.Enabled = true;
                    this.btnSelectWFT.Enabled = true;
                    this.btnRemoveWFTeam.Enabled = true;
                    this.chkStartWorkflow.Enabled = true;
                    this.txtMFMessage.Enabled = true;
                    this.btnAddUser.Enabled = true;
                }
            }
            catch (Exception exp)
            {
                
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Form Load


        /// <summary>
        /// To display the dataset data into the controls
        /// </summary>
        private void frmWorkflowOptions_Load(object sender, System.EventArgs e)
        {
            int iRetVal = -1;
            string sErrDesc = "";
            string[] strProcs = new string[2];
            DataTable dt = new DataTable();
            try
            {
                //if select workflow then print the name of the workflow in the 
                if (sWorkName != string.Empty && iWorkflowid != 0)
                {
                    this.txtWFTeam.Text = sWorkName.Trim().ToString();
                    this.txtWFTeam.Tag = iWorkflowid;
                    iOldWorkflowId = iWorkflowid; //If its called for selecting a workflow.
                }
                else
                    this.txtWFTeam.Tag = iOldWorkflowId;

                // A task-related call leaves start unchecked and disabled. Otherwise start
                // defaults to checked and may be overridden for a bulk add.
                if (iTaskReleation == 1)
                {
                    chkStartWorkflow.Enabled = false;
                }

                else
                {
                     chkStartWorkflow.Checked = true;

                     if (iGenoKeyforBulkAdd > 0)
                     {
                         DataSet dsTemp = new DataSet();
                         string[] strProcedures = new string[1];
                         // Only START_WORKFLOW from the row for this key is used here.
                         strProcedures[0] = "*,SELECT ADD_AS_RELEASED,START_WORKFLOW FROM DP_LEVEL_DOC WHERE GENO_KEY ="+iGenoKeyforBulkAdd.ToString();
                         iRetVal = oTools.GetData(oTools.Native, strProcedures, ref dsTemp, ref sErrDesc);
                         if (dsTemp != null && dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                         {
                             // Only the text "1" keeps start checked. Any other value unchecks it,
                             // while no returned row leaves the default checked state.
                             if (dsTemp.Tables[0].Rows[0]["START_WORKFLOW"].ToString().Length > 0 && dsTemp.Tables[0].Rows[0]["START_WORKFLOW"].ToString().Equals("1"))
                             {
                                 chkStartWorkflow.Checked = true;
                             }
                             else
                             {
                                 chkStartWorkflow.Checked = false;
                             }
                         }
                     }
                }

                try
                {
                    // create a new dataset with the empty rows
                    strProcs[0] = "*, SELECT LOGIN_NAME, USER_NAME,'' ROW_STATUS,'' SEQUENCE,''APPROVE_TYPE FROM USER_MSTR WHERE 1 = 0";
                    strProcs[1] = "*, SELECT WF_APPROVED_ALL_MANUAL_STAGE FROM SYS_CONFIG ";
                    
                    // The first query returns no rows and only supplies the user-list schema. The
                    // second returns the system configuration row.
                    iRetVal = oTools.GetData(oTools.Native, strProcs, ref oDsMFUsers, ref sErrDesc);
                    // Takes the configuration table out so oDsMFUsers holds only the user table
                    // that the rest of the form treats as Tables[0]. If fewer than two tables come
                    // back, this throws and the empty catch skips the rest of the block, leaving
                    // no approval type selected.
                    dt = oDsMFUsers.Tables[1];
                    oDsMFUsers.Tables.Remove(oDsMFUsers.Tables[1]);
                    oDsMFUsers.AcceptChanges();
                    if (iRetVal == 1)
                    {
                        // Keys the list on LOGIN_NAME, so a login appears at most once.
                        oDsMFUsers.Tables[0].PrimaryKey = new DataColumn[] { oDsMFUsers.Tables[0].Columns["LOGIN_NAME"] };
                        xtlUsers.KeyFieldName = "LOGIN_NAMe";
                        xtlUsers.DataSource = oDsMFUsers.Tables[0].DefaultView;
                        int iWFApprovedAllManual = 0;
                        // A configuration value of 1 preselects index 1, and anything else selects
                        // 0. Setting the index fires the combo handler, which hides the sequence
                        // column for both.
                        Int32.TryParse(dt.Rows[0]["WF_APPROVED_ALL_MANUAL_STAGE"].ToString(), out iWFApprovedAllManual);
                        if (iWFApprovedAllManual == 1)
                        {
                            cboAppTypeManual.SelectedIndex = 1;
                        }
                        else
                        {
                            cboAppTypeManual.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        cboAppTypeManual.SelectedIndex = 0;
                    }
                }
                catch
                {
                }

                /* check whether the current control can have localization */

                CWEIManager oManager = null;
                object oParent = null;
                string sAssemblyName = string.Empty;

                // Passes the executing module name, the form name and the form itself to
                // CWEIManager, as the block comment above says.
                oManager = new CWEIManager(ref oTools);
                oParent = (object)this;
                sAssemblyName = string.Empty;

                if (oManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oParent, ref sAssemblyName) == 1)
                {
                }


                /* Check whether a transmittal is needed for the documents */
                string[] sRetDocCode = new string[1];
                int intRetVal = -1;
                int iTransNeededflag = -1;
                // Shows the label if any document's genealogy needs a transmittal. For example,
                // flags 0,1,0 show it at the second row, and the break stops a later row from
                // hiding it again. A failed check hides it for that row. An empty table leaves the
                // designer's visibility, and a non-numeric genealogy id goes to the outer catch.
                foreach (System.Data.DataRow oRow in oDsInput.Tables[0].Rows)
                {
                    int iGenealogyId = Convert.ToInt32(oRow["DOCUMENT_GENEALOGYID"].ToString());
                    iRetVal = oTools.CheckTransmittalNeededForGenealogy(iGenealogyId, ref iTransNeededflag, ref sRetDocCode);
                    if (iRetVal == 1)
                    {
                        if (iTransNeededflag == 1)
                        {
                            lblTransmittalNeededforWIPDocumnets.Visible = true;
                            break;
                        }
                        else
                        {
                            lblTransmittalNeededforWIPDocumnets.Visible = false;
                        }
                    }
                    else
                    {
                        lblTransmittalNeededforWIPDocumnets.Visible = false;
                    }
                }

                if (iReleased == 1)
                {
                    // Start is cleared before Add as Released is set. The start handler unchecks
                    // Add as Released only when start is checked, so clearing start leaves the
                    // released choice in place. This step must also run after the
                    // user table is loaded above, because the released handler clears
                    // oDsMFUsers.Tables[0].
                    chkStartWorkflow.Checked = false;
                    chkAddAsReleased.Checked = true;
                }

                // Release-transmittal mode leaves only the guided page, so OK always takes the
                // guided branch. The team can then only be kept or removed.
                if (this.bFromRelTransDocAdd)
                {
                    chkStartWorkflow.Enabled = false;
                    chkStartWorkflow.Checked = false;
                    chkAddAsReleased.Enabled = false;
                    chkAddAsReleased.Checked = false;
                    chkBypassOnStartWF.Enabled = false;
                    chkBypassOnStartWF.Checked = false;
                    // Disabled after the released box is cleared, because clearing a checked
                    // released box runs the handler that re-enables this button.
                    btnSelectWFT.Enabled = false;
                    btnRemoveWFTeam.Enabled = true;
                    lblTransmittalNeededforWIPDocumnets.Enabled = false;
                    tcWF.TabPages.Remove(tpMWF);
                }
            }
            catch (Exception oExp)
            {
                // Load errors are logged and reported with M_4295, and the form still opens with
                // whatever was set before the failure.
                try
                {
                    oTools.ErrorLog(oExp.ToString(), oExp.Message, "Workflow options", this.Name, "Document");
                }
                catch
                {
                }
                System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_4295"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
            }
        }
        #endregion

        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing when no user is selected.
                if (xtlUsers.Selection.Count < 1) return;

                string sUsers = string.Empty;
                int iSelCount = xtlUsers.Selection.Count;
                string strUsers = string.Empty;
                // Builds a quoted list for an IN filter, doubling single quotes. For example, a
                // selection of ab then o'k gives 'o''k','ab'.
                for (int i = iSelCount - 1; i >= 0; i--)
                {
                    if (strUsers.Length > 0)
                        strUsers += ",";
                    strUsers += "'" + xtlUsers.Selection[i]["LOGIN_NAME"].ToString().Replace("'", "''") + "'";

                }

                // Adds ROW_STATUS if a replaced table lacks it, so the mark below can be written.
                if (!oDsMFUsers.Tables[0].Columns.Contains("ROW_STATUS"))
                {
                    oDsMFUsers.Tables[0].Columns.Add("ROW_STATUS");
                }

                DataRow[] dr = oDsMFUsers.Tables[0].Select(" LOGIN_NAME in (" + strUsers + ")");

                if (dr != null && dr.Length != 0)
                {
                    foreach (DataRow r in dr)
                    {
                        // Marks rather than deletes. The rows stay in the table hidden by the
                        // filter until SelectUser rebuilds it, and OK copies them with status 'D'.
                        r["ROW_STATUS"] = "D";
                    }
                }

                oDsMFUsers.Tables[0].AcceptChanges();
                oDsMFUsers.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                // Re-applies the key and binding so the tree refreshes against the filtered view.
                oDsMFUsers.Tables[0].PrimaryKey = new DataColumn[] { oDsMFUsers.Tables[0].Columns["LOGIN_NAME"] };
                xtlUsers.KeyFieldName = "LOGIN_NAMe";
                xtlUsers.DataSource = oDsMFUsers.Tables[0].DefaultView;
                xtlUsers.Refresh();

            }
            catch (Exception oExp)
            {
                System.Windows.Forms.MessageBox.Show(oExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(oExp.ToString(), oExp.Message, "", this.Name, "Workflow");
                }
                catch
                {
                }
                return;
            }
        }

        private void cboAppTypeManual_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only index 2 shows the sequence column, at position 2 with width 110. Setting
            // VisibleIndex to -1 hides it for other indexes.
            if (cboAppTypeManual.SelectedIndex == 2)
            {
                tlcSeq.VisibleIndex = 2;
                tlcSeq.Width = 110;
            }
            else
            {
                tlcSeq.VisibleIndex = -1;
            }
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. Control text and the three combo items come from the form's
        /// resources, and those items supply the indexes 0 to 2 used by the approval logic.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWorkflowOptions));
            this.tcWF = new System.Windows.Forms.TabControl();
            this.tpPWF = new System.Windows.Forms.TabPage();
            this.btnRemoveWFTeam = new System.Windows.Forms.Button();
            this.btnSelectWFT = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.txtWFTeam = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tpMWF = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.cboAppTypeManual = new System.Windows.Forms.ComboBox();
            this.btnRemove = new System.Windows.Forms.Button();
            this.chkDefaultMailUnguided = new System.Windows.Forms.CheckBox();
            this.xtlUsers = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSeq = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiSeq = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.tlcApproveType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.label7 = new System.Windows.Forms.Label();
            this.txtMFMessage = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnAddUser = new System.Windows.Forms.Button();
            this.chkStartWorkflow = new System.Windows.Forms.CheckBox();
            this.chkAddAsReleased = new System.Windows.Forms.CheckBox();
            this.btnOKClose = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkBypassOnStartWF = new System.Windows.Forms.CheckBox();
            this.lblTransmittalNeededforWIPDocumnets = new System.Windows.Forms.Label();
            this.tcWF.SuspendLayout();
            this.tpPWF.SuspendLayout();
            this.tpMWF.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSeq)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcWF
            // 
            resources.ApplyResources(this.tcWF, "tcWF");
            this.tcWF.Controls.Add(this.tpPWF);
            this.tcWF.Controls.Add(this.tpMWF);
            this.tcWF.Multiline = true;
            this.tcWF.Name = "tcWF";
            this.tcWF.SelectedIndex = 0;
            // 
            // tpPWF
            // 
            this.tpPWF.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tpPWF.Controls.Add(this.btnRemoveWFTeam);
            this.tpPWF.Controls.Add(this.btnSelectWFT);
            this.tpPWF.Controls.Add(this.label6);
            this.tpPWF.Controls.Add(this.txtWFTeam);
            this.tpPWF.Controls.Add(this.label11);
            resources.ApplyResources(this.tpPWF, "tpPWF");
            this.tpPWF.Name = "tpPWF";
            // 
            // btnRemoveWFTeam
            // 
            resources.ApplyResources(this.btnRemoveWFTeam, "btnRemoveWFTeam");
            this.btnRemoveWFTeam.Name = "btnRemoveWFTeam";
            this.btnRemoveWFTeam.Click += new System.EventHandler(this.btnRemoveWFTeam_Click);
            // 
            // btnSelectWFT
            // 
            resources.ApplyResources(this.btnSelectWFT, "btnSelectWFT");
            this.btnSelectWFT.Name = "btnSelectWFT";
            this.btnSelectWFT.Click += new System.EventHandler(this.btnSelectWFT_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtWFTeam
            // 
            resources.ApplyResources(this.txtWFTeam, "txtWFTeam");
            this.txtWFTeam.Name = "txtWFTeam";
            this.txtWFTeam.ReadOnly = true;
            this.txtWFTeam.TabStop = false;
            // 
            // label11
            // 
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // tpMWF
            // 
            this.tpMWF.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tpMWF.Controls.Add(this.groupBox2);
            this.tpMWF.Controls.Add(this.btnRemove);
            this.tpMWF.Controls.Add(this.chkDefaultMailUnguided);
            this.tpMWF.Controls.Add(this.xtlUsers);
            this.tpMWF.Controls.Add(this.label7);
            this.tpMWF.Controls.Add(this.txtMFMessage);
            this.tpMWF.Controls.Add(this.label8);
            this.tpMWF.Controls.Add(this.btnAddUser);
            resources.ApplyResources(this.tpMWF, "tpMWF");
            this.tpMWF.Name = "tpMWF";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.cboAppTypeManual);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // cboAppTypeManual
            // 
            this.cboAppTypeManual.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAppTypeManual.FormattingEnabled = true;
            this.cboAppTypeManual.Items.AddRange(new object[] {
            resources.GetString("cboAppTypeManual.Items"),
            resources.GetString("cboAppTypeManual.Items1"),
            resources.GetString("cboAppTypeManual.Items2")});
            resources.ApplyResources(this.cboAppTypeManual, "cboAppTypeManual");
            this.cboAppTypeManual.Name = "cboAppTypeManual";
            this.cboAppTypeManual.SelectedIndexChanged += new System.EventHandler(this.cboAppTypeManual_SelectedIndexChanged);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // chkDefaultMailUnguided
            // 
            resources.ApplyResources(this.chkDefaultMailUnguided, "chkDefaultMailUnguided");
            this.chkDefaultMailUnguided.Name = "chkDefaultMailUnguided";
            this.chkDefaultMailUnguided.UseVisualStyleBackColor = true;
            // 
            // xtlUsers
            // 
            this.xtlUsers.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn5,
            this.treeListColumn6,
            this.tlcSeq,
            this.tlcApproveType});
            resources.ApplyResources(this.xtlUsers, "xtlUsers");
            this.xtlUsers.Name = "xtlUsers";
            this.xtlUsers.OptionsMenu.EnableColumnMenu = false;
            this.xtlUsers.OptionsMenu.EnableFooterMenu = false;
            this.xtlUsers.OptionsSelection.MultiSelect = true;
            this.xtlUsers.OptionsView.ShowFocusedFrame = false;
            this.xtlUsers.OptionsView.ShowRoot = false;
            this.xtlUsers.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiSeq});
            // 
            // treeListColumn5
            // 
            resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
            this.treeListColumn5.FieldName = "LOGIN_NAME";
            this.treeListColumn5.Name = "treeListColumn5";
            this.treeListColumn5.OptionsColumn.AllowEdit = false;
            this.treeListColumn5.OptionsColumn.AllowFocus = false;
            this.treeListColumn5.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn5.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn6
            // 
            resources.ApplyResources(this.treeListColumn6, "treeListColumn6");
            this.treeListColumn6.FieldName = "USER_NAME";
            this.treeListColumn6.Name = "treeListColumn6";
            this.treeListColumn6.OptionsColumn.AllowEdit = false;
            this.treeListColumn6.OptionsColumn.AllowFocus = false;
            this.treeListColumn6.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn6.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSeq
            // 
            resources.ApplyResources(this.tlcSeq, "tlcSeq");
            this.tlcSeq.ColumnEdit = this.rpiSeq;
            this.tlcSeq.FieldName = "SEQUENCE";
            this.tlcSeq.Name = "tlcSeq";
            this.tlcSeq.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSeq.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpiSeq
            // 
            resources.ApplyResources(this.rpiSeq, "rpiSeq");
            this.rpiSeq.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiSeq.Mask.EditMask = resources.GetString("rpiSeq.Mask.EditMask");
            this.rpiSeq.MaxLength = 3;
            this.rpiSeq.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.rpiSeq.Name = "rpiSeq";
            // 
            // tlcApproveType
            // 
            resources.ApplyResources(this.tlcApproveType, "tlcApproveType");
            this.tlcApproveType.FieldName = "APPROVE_TYPE";
            this.tlcApproveType.Name = "tlcApproveType";
            this.tlcApproveType.OptionsColumn.AllowEdit = false;
            this.tlcApproveType.OptionsColumn.AllowFocus = false;
            this.tlcApproveType.OptionsColumn.AllowMove = false;
            this.tlcApproveType.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcApproveType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // label7
            // 
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // txtMFMessage
            // 
            resources.ApplyResources(this.txtMFMessage, "txtMFMessage");
            this.txtMFMessage.Name = "txtMFMessage";
            // 
            // label8
            // 
            this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // btnAddUser
            // 
            resources.ApplyResources(this.btnAddUser, "btnAddUser");
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.Click += new System.EventHandler(this.btnAddUser_Click);
            // 
            // chkStartWorkflow
            // 
            resources.ApplyResources(this.chkStartWorkflow, "chkStartWorkflow");
            this.chkStartWorkflow.Name = "chkStartWorkflow";
            this.chkStartWorkflow.CheckedChanged += new System.EventHandler(this.chkStartWorkflow_CheckedChanged);
            // 
            // chkAddAsReleased
            // 
            resources.ApplyResources(this.chkAddAsReleased, "chkAddAsReleased");
            this.chkAddAsReleased.Name = "chkAddAsReleased";
            this.chkAddAsReleased.CheckedChanged += new System.EventHandler(this.chkAddAsReleased_CheckedChanged);
            // 
            // btnOKClose
            // 
            resources.ApplyResources(this.btnOKClose, "btnOKClose");
            this.btnOKClose.Name = "btnOKClose";
            this.btnOKClose.UseVisualStyleBackColor = true;
            this.btnOKClose.Click += new System.EventHandler(this.btnOKClose_Click);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkBypassOnStartWF);
            this.panel1.Controls.Add(this.lblTransmittalNeededforWIPDocumnets);
            this.panel1.Controls.Add(this.chkAddAsReleased);
            this.panel1.Controls.Add(this.chkStartWorkflow);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // chkBypassOnStartWF
            // 
            resources.ApplyResources(this.chkBypassOnStartWF, "chkBypassOnStartWF");
            this.chkBypassOnStartWF.Name = "chkBypassOnStartWF";
            // 
            // lblTransmittalNeededforWIPDocumnets
            // 
            resources.ApplyResources(this.lblTransmittalNeededforWIPDocumnets, "lblTransmittalNeededforWIPDocumnets");
            this.lblTransmittalNeededforWIPDocumnets.Name = "lblTransmittalNeededforWIPDocumnets";
            // 
            // frmWorkflowOptions
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOKClose);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.tcWF);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWorkflowOptions";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmWorkflowOptions_Load);
            this.tcWF.ResumeLayout(false);
            this.tpPWF.ResumeLayout(false);
            this.tpPWF.PerformLayout();
            this.tpMWF.ResumeLayout(false);
            this.tpMWF.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSeq)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
