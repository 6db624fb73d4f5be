/*
 * Loads document-module configuration from the database into this form's checkboxes, numeric
 * fields, combo boxes and read-only genealogy text boxes, and turns the edited controls back into
 * SQL statements for a caller to run. On Load, ShowControlSettings reads SYS_CONFIG, CONFIG_DOC
 * and two lookup lists in one GetData call, then runs one extra lookup for each stored
 * correspondence genealogy key. Each genealogy choice keeps its key in a text box's Tag and its
 * display string in Text; browse buttons fill both through a genealogy search, and clear buttons
 * reset both. GetQueryForExecution reads those Tags and check states and appends an UPDATE for
 * SYS_CONFIG, an update-or-insert for CONFIG_DOC and an UPDATE for USER_MSTR to the caller's list
 * without executing them. Other handlers open related configuration dialogs, list pending file
 * replication for administrators, and DeleteReleasedTransVersion removes rows flagged IS_TRANS_DOC
 * and their files when preservation is unchecked.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WBizLogics;

namespace Document
{
    /// <summary>
    /// Every data access, status message and error log in this form goes through the Shared.Tools
    /// instance handed to the constructor; the form never creates its own.
    /// </summary>
    public class frmDocumentSettings :  Form
    {
        /// <summary>
        /// Assigned only in the constructor and dereferenced by nearly every method, including the
        /// catch blocks that log errors.
        /// </summary>
        private Shared.Tools oTools = null;
        /// <summary>
        /// Starts at 1 and is overwritten by GetQueryForExecution from chkUploadMgr (1 when
        /// checked, 0 when not) just before it is written to SHOW_UPLOAD_MANAGER, so after that
        /// call a caller can read the value that was saved.
        /// </summary>
        public int iUploadMgr = 1;
        /// <summary>
        /// The tools object is only stored here; controls are filled later by the Load handler, not
        /// by the constructor.
        /// </summary>
        public frmDocumentSettings(ref Shared.Tools roTools)
        {
            // Must run before oTools is used by any handler, because every control referenced
            // below is created inside it.
            InitializeComponent();
            this.oTools = roTools;
        }

        /// <summary>
        /// Wired to nudVersion's Validating event in InitializeComponent; the body is empty, so
        /// that control gets none of the adjustment nudRevision gets.
        /// </summary>
        private void nudVersion_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Runs when nudRevision loses focus, so whatever the user typed is pushed through
        /// ValidateNumericUpDownControl before the value is used.
        /// </summary>
        private void nudRevision_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Passed by ref only because the helper's signature requires it; the helper changes
            // the control's Value, not the reference.
            ValidateNumericUpDownControl(ref this.nudRevision);
        }

        /// <summary>
        /// Delegates to ConfigureAutoCADXrefs. In the designer this button has DialogResult Cancel,
        /// so when this form is shown modally a click also closes it after the handler returns.
        /// </summary>
        private void btnConfigureAutoCADXrefs_Click(object sender, EventArgs e)
        {
            ConfigureAutoCADXrefs();
        }

        /// <summary>
        /// Steps Value by one and back again so the control re-commits its Value and refreshes its
        /// text from it. The direction of the first step is chosen so neither step leaves the
        /// allowed range; any exception is swallowed and the value is left as it was, which is also
        /// what happens when Minimum equals Maximum and the first step is out of range.
        /// </summary>
        private void ValidateNumericUpDownControl(ref System.Windows.Forms.NumericUpDown roNumericUpDown)
        {
            try
            {
                // At the upper bound an increment would be out of range, so it goes down first:
                // with Maximum 10 and Value 10 the value becomes 9 and then 10.
                if (roNumericUpDown.Value.Equals(roNumericUpDown.Maximum)) // Last Value
                {
                    //Decrease the value and Again add it
                    roNumericUpDown.Value -= 1;
                    roNumericUpDown.Value += 1;
                }
                else
                {
                    // At the lower bound the order is reversed: with Minimum 0 and Value 0 the
                    // value becomes 1 and then 0.
                    if (roNumericUpDown.Value.Equals(roNumericUpDown.Minimum)) //First Value
                    {
                        roNumericUpDown.Value += 1;
                        roNumericUpDown.Value -= 1;
                    }
                    else
                    {
                        // Away from both bounds either order stays in range; each assignment
                        // changes Value, so ValueChanged fires twice.
                        roNumericUpDown.Value += 1;
                        roNumericUpDown.Value -= 1;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Opens the AutoCAD xref configuration dialog modally while a status message and wait
        /// cursor are shown; the finally block clears both whether the dialog opens, closes
        /// normally or throws.
        /// </summary>
        private void ConfigureAutoCADXrefs()
        {
            try
            {
                //Initializing the component
                oTools.Msg("Initilising...");
                // Set before constructing the dialog because that constructor may do work of its
                // own through the shared tools object.
                Cursor.Current = Cursors.WaitCursor;

                // The same tools object is passed on by ref, so the dialog works against the same
                // connection and settings as this form.
                frmConfigureAutoCADXrefs oConfigureAutoCADXrefs = new frmConfigureAutoCADXrefs(ref oTools);
                oConfigureAutoCADXrefs.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                // ShowDialog blocks here until the xref dialog is closed; the finally block runs
                // only after that.
                oConfigureAutoCADXrefs.ShowDialog();
            }
            catch (Exception ex)
            {
                // The error is shown to the user first; logging is attempted afterwards in its own
                // try so a logging failure cannot replace the original message.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); // Param1:Details of exception,Param2:Short description for log,Param3:Module,Param4:Project.

                }
                catch { }
            }
            finally
            {
                // Calling Msg with no argument is how this file clears the status text set at the
                // start.
                oTools.Msg();
                // Restores the normal cursor on every exit path, including after an exception.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Fills every setting control from the database. One GetData call returns five tables read
        /// purely by position: SYS_CONFIG, the CONFIG_DOC row with joined descriptions, the
        /// template list, server drive letters, and an empty schema used for the file-name-logic
        /// combo. Any failed call, missing table or missing SYS_CONFIG row returns early, leaving
        /// the remaining controls at their designer defaults. A non-numeric value in a column read
        /// with Convert throws into the catch, so every control after that point also keeps its
        /// default.
        /// </summary>
        private void ShowControlSettings()
        {
            int iReturn = -1;
            int _Temp = -1;
            string sErr = String.Empty;
            // Five statements, one per result table; the code below reads DS.Tables[0] to [4] by
            // index in exactly this order, so inserting or reordering a statement shifts every
            // lookup.
            string[] sSQLs = new String[5];
            DataSet DS = new DataSet();
            // Single-slot array reused for both genealogy-string lookups near the end, together
            // with DST.
            string[] sSQLsT = new String[1];
            DataSet DST = new DataSet();
            WSecurity.Tools oWSecurity = null;

            try
            {
                oWSecurity = new WSecurity.Tools(ref oTools);
                // Non-administrators get the replication button disabled; administrators leave it
                // as the designer made it. sErr from this call is not shown.
                if (oWSecurity.GetAdminAccess(oTools.LoginName, ref sErr) < 1)
                {
                    btnReplicate.Enabled = false;
                }

                // First result table; only its first row is read, and a missing row ends the
                // method early.
                sSQLs[0] = "*, Select FILE_CHUNK_SIZE,CHKLST_MANDATORY,NUMBER_OF_REVISIONS,CAN_CHANGE_REV_IN_ORDER" +
                                "\r\n                                ,USE_MINOR_FIRST_APPROVAL_ONLY,RESET_PATH_XREF,CORR_NUM_TEMPLATE,DEF_GENO_KEY_CORRES" +
                                "\r\n                                ,PRSRV_TRANS_RELEASE_DOC,ENABLE_COPYOUT,PERMENANT_DELETE_DOCUMENT" +
                                "\r\n                                ,CHECKOUT_TO_SOURCE, DEF_GENO_KEY_CORRES_WRENCH From SYS_CONFIG";

                // Second result table. C.* supplies most of the CONFIG_DOC columns read below; the
                // left joins keep the row even when the revision series or a genealogy key has no
                // match, leaving the joined text columns null. Two columns are wrapped in isnull
                // so they read as 0 rather than blank.
                sSQLs[1] = "*, SELECT C.*,R.DESCR,G1.GENEALOGY_STRING AS DEF_GENO_KEY_COMMENT_STR,G2.GENEALOGY_STRING AS DEF_GENO_KEY_SQUAD_CHECK_COMMENT_STR,RESTRICT_ORIGIN_WISE_DOC_ACCESS ,isnull(SHOW_REF_DOC_LATEST_VER,0) SHOW_REF_DOC_LATEST_VER,isnull(SPECTER_FILENAME_LOGIC,0) SPECTER_FILENAME_LOGIC " +
										" FROM CONFIG_DOC C " +
										" LEFT OUTER JOIN REV_SERIES_HDR_MST R on c.REV_SERIES_ID=r.REV_SERIES_ID" +
										" LEFT OUTER JOIN GENEALOGY G1 ON G1.GENO_KEY=C.DEF_GENO_KEY_COMMENT " +
										" LEFT OUTER JOIN GENEALOGY G2 ON G2.GENO_KEY=C.DEF_GENO_KEY_SQUAD_CHECK_COMMENT ";

                //Template Codes
                sSQLs[2] = "*, Select TEMPLATE_ID AS  TMPL_ID,TEMPLATE_CODE AS TMPL_CODE,TEMPLATE_DESC AS TMPL_DESC FROM NGEN_TEMPLATE_MASTER WHERE MODULE_ID=19";
                sSQLs[3] = "*, Select WRENCH_DRIVE_LETTER from SERVER_MST";
                // WHERE 1=2 returns no rows but gives the fifth table the two columns the specter
                // combo binds to; its three options are added in code further down.
                sSQLs[4] = "*, Select '' AS SPECTER_FILENAME_LOGIC,'' AS DESCRIPTION from SERVER_MST WHERE 1=2";
                //Call the server
                iReturn = oTools.GetData(oTools.Native, sSQLs, ref DS, ref sErr);
                // Any return other than 1 is treated as failure; the message is shown and no
                // control is touched, while the finally block still resets status text and cursor.
                if (iReturn != 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                //CR 734
                if (DS == null) { return; }
                // Several reads below index Tables[1] and Tables[2] as well; only Tables[0] and
                // its first row are checked here.
                if (DS.Tables.Count == 0) { return; }
                // Nearly every setting below reads Rows[0] of this table, so without a SYS_CONFIG
                // row nothing is loaded.
                if (DS.Tables[0].Rows.Count == 0) { return; } //check whether any rows exist

                // Loading pattern used for most flags: a blank value (DBNull renders as an empty
                // string) unchecks the box, otherwise the text is converted and any nonzero number
                // checks it, so 0 unchecks and 2 checks.
                if (DS.Tables[0].Rows[0]["CHKLST_MANDATORY"].ToString().Equals(""))
                {
                    chkCheckList.Checked = false;
                }
                else
                {
                    if (System.Convert.ToInt32(DS.Tables[0].Rows[0]["CHKLST_MANDATORY"].ToString()) == 0)
                    {
                        chkCheckList.Checked = false;
                    }
                    else
                    {
                        chkCheckList.Checked = true;
                    }
                }

                // Same blank / zero / nonzero rule for the permanent-delete flag.
                if (DS.Tables[0].Rows[0]["PERMENANT_DELETE_DOCUMENT"].ToString().Equals(""))
                {
                    chkPermenantRemoveFile.Checked = false;
                }
                else
                {
                    if (System.Convert.ToInt32(DS.Tables[0].Rows[0]["PERMENANT_DELETE_DOCUMENT"].ToString()) == 0)
                    {
                        chkPermenantRemoveFile.Checked = false;
                    }
                    else
                    {
                        chkPermenantRemoveFile.Checked = true;
                    }
                }
                // CONFIG_DOC may have no row at all; the Rows.Count test comes first so the
                // short-circuit prevents indexing an empty table. This one converts with ToInt16,
                // so a stored value beyond the 16-bit range throws into the catch.
                if (DS.Tables[1].Rows.Count == 0 || DS.Tables[1].Rows[0]["HIDE_REVISION_REQUIRED"].ToString().Equals(""))
                {
                    chkHideRevisionRequired.Checked = false;
                }
                else
                {
                    if (System.Convert.ToInt16(DS.Tables[1].Rows[0]["HIDE_REVISION_REQUIRED"].ToString()) == 0)
                    {
                        chkHideRevisionRequired.Checked = false;
                    }
                    else
                    {
                        chkHideRevisionRequired.Checked = true;
                    }
                }
                // Unlike the nonzero rule above, only the exact text "1" checks this box; 2, blank
                // or any other text unchecks it.
                if (DS.Tables[0].Rows[0]["ENABLE_COPYOUT"].ToString().Equals("1"))
                    chkCopyOutChild.Checked = true;
                else
                    chkCopyOutChild.Checked = false;

                // Also requires the exact text "1"; the query maps a null to 0, so a missing value
                // unchecks the box.
                if (DS.Tables[1].Rows.Count > 0 && DS.Tables[1].Rows[0]["SHOW_REF_DOC_LATEST_VER"].ToString().Equals("1"))
                    this.ChkRefDocLatestVer.Checked = true;
                else
                    this.ChkRefDocLatestVer.Checked = false;

                // Builds the three fixed file-name options 0, 1 and 2 in the empty fifth table and
                // binds it to cboSpecterAuto.
                if (DS.Tables[4] != null)
                {
                    DataRow _nwRow = null;
                    // Clone copies only the columns, giving a scratch table with the same schema
                    // in which each option row is built before being copied across.
                    DataTable _nwdata = DS.Tables[4].Clone();
                    // The row is detached until added to the scratch table on the next lines.
                    _nwRow = _nwdata.NewRow();
                    // The option column comes from an empty-string literal in the query, so these
                    // numbers are stored as text; that is why the selection below is matched with
                    // ToString.
                    _nwRow["SPECTER_FILENAME_LOGIC"] = 0;
                    _nwRow["DESCRIPTION"] = "File name of Main Document";
                    // The row has to belong to a table before ImportRow can copy it into the bound
                    // table.
                    _nwdata.Rows.Add(_nwRow);
                    _nwdata.AcceptChanges();
                    // ImportRow copies the values and row state into Tables[4]; after
                    // AcceptChanges the imported row is Unchanged.
                    DS.Tables[4].ImportRow(_nwdata.Rows[0]);
                    DS.AcceptChanges();
                    // Emptying the scratch table makes Rows[0] refer to the next row built;
                    // without it the first option would be imported again at each step.
                    _nwdata.Rows.Clear();

                    _nwRow = _nwdata.NewRow();
                    _nwRow["SPECTER_FILENAME_LOGIC"] = 1;
                    _nwRow["DESCRIPTION"] = "Document Number";
                    _nwdata.Rows.Add(_nwRow);
                    _nwdata.AcceptChanges();
                    // Second option, value 1, imported the same way.
                    DS.Tables[4].ImportRow(_nwdata.Rows[0]);
                    DS.AcceptChanges();
                    _nwdata.Rows.Clear();

                    _nwRow = _nwdata.NewRow();
                    _nwRow["SPECTER_FILENAME_LOGIC"] = 2;
                    _nwRow["DESCRIPTION"] = "Document Number-Sheet Number";
                    _nwdata.Rows.Add(_nwRow);
                    _nwdata.AcceptChanges();
                    // Third option, value 2; the scratch table is not cleared afterwards since it
                    // is no longer used.
                    DS.Tables[4].ImportRow(_nwdata.Rows[0]);
                    DS.AcceptChanges();


                    // Sorting the default view, which the combo binds to, shows the options in
                    // value order 0, 1, 2 whatever order the rows were added in.
                    DS.Tables[4].DefaultView.Sort = "SPECTER_FILENAME_LOGIC";
                    // DisplayMember DESCRIPTION and ValueMember SPECTER_FILENAME_LOGIC are set in
                    // InitializeComponent, so SelectedValue is the option number as text.
                    cboSpecterAuto.DataSource = DS.Tables[4];
                    // The stored choice is applied only when CONFIG_DOC has a row and the value is
                    // not blank; otherwise the combo keeps the item binding selected. A stored 2
                    // selects "Document Number-Sheet Number".
                    if (DS.Tables[1].Rows.Count > 0 && (!DS.Tables[1].Rows[0]["SPECTER_FILENAME_LOGIC"].ToString().Equals("")))
                    {
                        this.cboSpecterAuto.SelectedValue = DS.Tables[1].Rows[0]["SPECTER_FILENAME_LOGIC"].ToString();
                    }
                }

                if (DS.Tables[0].Rows[0]["PRSRV_TRANS_RELEASE_DOC"].ToString().Equals(""))
                {
                    chkPrsrvTransReleasdVesion.Checked = false;
                }
                else
                {
                    // TryParse leaves _Temp at 0 when the text is not a number, so such text
                    // unchecks the box; a number other than 0 or 1, say 5, matches neither branch
                    // and leaves the checkbox as it was.
                    Int32.TryParse(DS.Tables[0].Rows[0]["PRSRV_TRANS_RELEASE_DOC"].ToString(), out _Temp);
                    if (_Temp == 0)
                    {
                        chkPrsrvTransReleasdVesion.Checked = false;
                    }
                    else if (_Temp == 1)
                    {
                        chkPrsrvTransReleasdVesion.Checked = true;
                    }
                }
                // Blank / zero / nonzero rule again, for the xref path reset flag.
                if (DS.Tables[0].Rows[0]["RESET_PATH_XREF"].ToString().Equals(""))
                {
                    chkClearReset.Checked = false;
                }
                else
                {
                    if (System.Convert.ToInt32(DS.Tables[0].Rows[0]["RESET_PATH_XREF"].ToString()) == 0)
                    {
                        chkClearReset.Checked = false;
                    }
                    else
                    {
                        chkClearReset.Checked = true;
                    }
                }
                // Guarded the same way as the hide-revision flag because it reads CONFIG_DOC,
                // which may have no row.
                if (DS.Tables[1].Rows.Count == 0 || DS.Tables[1].Rows[0]["PROMPT_MAIL_CHOICE"].ToString().Equals(""))
                {
                    chkPromptMailChoice.Checked = false;
                }
                else
                {
                    if (System.Convert.ToInt32(DS.Tables[1].Rows[0]["PROMPT_MAIL_CHOICE"].ToString()) == 0)
                    {
                        chkPromptMailChoice.Checked = false;
                    }
                    else
                    {
                        chkPromptMailChoice.Checked = true;
                    }
                }

                // These four settings are applied only when the CONFIG_DOC column exists as well
                // as a row; when the column is absent, the checkbox keeps its designer state, and
                // 1 is the only value that checks it.
                if (DS.Tables.Count > 1 && DS.Tables[1].Rows.Count > 0 && DS.Tables[1].Columns.Contains("SHEETNO_AUTO_INCREMENT"))
                {
                    if (oTools.ConvertToInt(DS.Tables[1].Rows[0]["SHEETNO_AUTO_INCREMENT"].ToString()) == 1)
                        chkSheetno_INR_OnSameDocNo.Checked = true;
                    else
                        chkSheetno_INR_OnSameDocNo.Checked = false;
                }
                // Inverted mapping: a stored 0 checks the retain box and any other value unchecks
                // it. GetQueryForExecution writes the inverse back (checked gives 0), so the value
                // round-trips.
                if (DS.Tables.Count > 1 && DS.Tables[1].Rows.Count > 0 && DS.Tables[1].Columns.Contains("CLEAR_CUST_WS_DET_ON_REV"))
                {
                    if (oTools.ConvertToInt(DS.Tables[1].Rows[0]["CLEAR_CUST_WS_DET_ON_REV"].ToString()) == 0)
                        chkRetainASC.Checked = true;
                    else
                        chkRetainASC.Checked = false;
                }
                if (DS.Tables.Count > 1 && DS.Tables[1].Rows.Count > 0 && DS.Tables[1].Columns.Contains("SIG_MARK_UP"))
                {
                    if (oTools.ConvertToInt(DS.Tables[1].Rows[0]["SIG_MARK_UP"].ToString()) == 1)
                        chkWaterMarkForSpecters.Checked = true;
                    else
                        chkWaterMarkForSpecters.Checked = false;
                }
                if (DS.Tables.Count > 1 && DS.Tables[1].Rows.Count > 0 && DS.Tables[1].Columns.Contains("ALLOW_DUPLICATE_FILE_NAME"))
                {
                    if (oTools.ConvertToInt(DS.Tables[1].Rows[0]["ALLOW_DUPLICATE_FILE_NAME"].ToString()) == 1)
                        chkAllowDuplicateFileName.Checked = true;
                    else
                        chkAllowDuplicateFileName.Checked = false;
                }

                // Everything in this block needs the CONFIG_DOC row; without one these controls
                // keep their designer defaults.
                if (DS.Tables[1].Rows.Count > 0)
                {
                    // Blank / zero / nonzero rule for document auto-numbering.
                    if (DS.Tables[1].Rows[0]["DOC_NUM_AUTOGEN"].ToString().Equals(""))
                    {
                        chkAutonumberingDOC.Checked = false;
                    }
                    else
                    {
                        if (System.Convert.ToInt32(DS.Tables[1].Rows[0]["DOC_NUM_AUTOGEN"].ToString()) == 0)
                        {
                            chkAutonumberingDOC.Checked = false;
                        }
                        else
                        {
                            chkAutonumberingDOC.Checked = true;
                        }
                    }

                    // A stored series id sets Text to the joined description and Tag to the
                    // numeric id. Otherwise Tag is null, which GetQueryForExecution writes as SQL
                    // NULL, and the empty Text feeds the revision-mapping check there.
                    if (!DS.Tables[1].Rows[0]["REV_SERIES_ID"].ToString().Equals(""))
                    {
                        txtDocRevSeries.Text = DS.Tables[1].Rows[0]["DESCR"].ToString();
                        txtDocRevSeries.Tag = System.Convert.ToInt32(DS.Tables[1].Rows[0]["REV_SERIES_ID"].ToString());
                    }
                    else
                    {
                        txtDocRevSeries.Text = string.Empty;
                        txtDocRevSeries.Tag = null;
                    }

                    // Only 1 checks the box; 0, blank or any other value unchecks it.
                    if (oTools.ConvertToInt(DS.Tables[1].Rows[0]["RESTRICT_ORIGIN_WISE_DOC_ACCESS"].ToString()) == 1)
                    {
                        chkLimitDocVisibility.CheckState = System.Windows.Forms.CheckState.Checked;
                    }
                    else
                    {
                        chkLimitDocVisibility.CheckState = System.Windows.Forms.CheckState.Unchecked;
                    }

                    // DEL_LOC_FILES_ON_ADD drives chkDelFilOnCheckIn, and further down
                    // DEL_LOC_FILES_ON_CHECK_IN drives chkDelFilOnAddition; GetQueryForExecution
                    // writes each column back from the same checkbox, so any change to this
                    // pairing must be made in both places.
                    if (DS.Tables[1].Rows[0]["DEL_LOC_FILES_ON_ADD"].ToString().Equals(""))
                    {
                        chkDelFilOnCheckIn.Checked = false;
                    }
                    else
                    {
                        if (System.Convert.ToInt32(DS.Tables[1].Rows[0]["DEL_LOC_FILES_ON_ADD"].ToString()) == 0)
                        {
                            chkDelFilOnCheckIn.Checked = false;
                        }
                        else
                        {
                            chkDelFilOnCheckIn.Checked = true;
                        }
                    }

                    // The control name begins with the character ç and is used here exactly as
                    // declared.
                    if (DS.Tables[1].Rows[0]["CHK_DEF_TSK_GENO_FOR_AUTO_LINK"].ToString().Equals(""))
                    {
                        çhkMatchTskGenoINAutolink.Checked = false;
                    }
                    else
                    {
                        if (System.Convert.ToInt32(DS.Tables[1].Rows[0]["CHK_DEF_TSK_GENO_FOR_AUTO_LINK"].ToString()) == 0)
                        {
                            çhkMatchTskGenoINAutolink.Checked = false;
                        }
                        else
                        {
                            çhkMatchTskGenoINAutolink.Checked = true;
                        }
                    }

                    // Blank / zero / nonzero rule for managing auto-linked tasks.
                    if (DS.Tables[1].Rows[0]["ALLOW_MANAGE_AUTO_LINK_TASKS"].ToString().Equals(""))
                    {
                        chkManageAutoTaskLink.Checked = false;
                    }
                    else
                    {
                        if (System.Convert.ToInt32(DS.Tables[1].Rows[0]["ALLOW_MANAGE_AUTO_LINK_TASKS"].ToString()) == 0)
                        {
                            chkManageAutoTaskLink.Checked = false;
                        }
                        else
                        {
                            chkManageAutoTaskLink.Checked = true;
                        }
                    }
                    // Second half of the crossed pairing described above: this column feeds
                    // chkDelFilOnAddition.
                    if (DS.Tables[1].Rows[0]["DEL_LOC_FILES_ON_CHECK_IN"].ToString().Equals(""))
                    {
                        chkDelFilOnAddition.Checked = false;
                    }
                    else
                    {
                        if (System.Convert.ToInt32(DS.Tables[1].Rows[0]["DEL_LOC_FILES_ON_CHECK_IN"].ToString()) == 0)
                        {
                            chkDelFilOnAddition.Checked = false;
                        }
                        else
                        {
                            chkDelFilOnAddition.Checked = true;
                        }
                    }
                    // Only a value of 1 has any effect; any other value leaves the checkbox in
                    // whatever state it already had rather than clearing it.
                    if (oTools.ConvertToInt(DS.Tables[1].Rows[0]["ALLOW_STATUS_INDPNDNT_LCS"].ToString()) == 1)
                        chkAllwStatusIndpndntLCS.Checked = true;

                    // The empty-string test comes first so the && short-circuit keeps
                    // Convert.ToInt32 from receiving a DBNull.
                    if ((DS.Tables[1].Rows[0]["SHOW_UPLOAD_MANAGER"]).ToString() != string.Empty &&
                            (System.Convert.ToInt32(DS.Tables[1].Rows[0]["SHOW_UPLOAD_MANAGER"])) == 1)
                    {
                        chkUploadMgr.Checked = true;
                    }
                    else
                        chkUploadMgr.Checked = false;
                }

                // The designer limits nudChunkSize to 10 through 10000; a stored value outside
                // that range, such as 5, makes this assignment throw, and the catch skips every
                // setting after it.
                if (!DS.Tables[0].Rows[0]["FILE_CHUNK_SIZE"].ToString().Equals(""))
                {
                    nudChunkSize.Value = System.Convert.ToInt32(DS.Tables[0].Rows[0]["FILE_CHUNK_SIZE"].ToString().Trim());
                }
                // nudRevision's own range comes from the resource file; a stored value outside it
                // throws in the same way.
                if (!DS.Tables[0].Rows[0]["NUMBER_OF_REVISIONS"].ToString().Equals(""))
                {
                    nudRevision.Value = System.Convert.ToInt32(DS.Tables[0].Rows[0]["NUMBER_OF_REVISIONS"].ToString().Trim());
                }

                // Blank / zero / nonzero rule for project-wise revision number mapping, a flag
                // whose unchecking GetQueryForExecution validates before saving.
                if (DS.Tables[0].Rows[0]["CAN_CHANGE_REV_IN_ORDER"].ToString().Equals(""))
                {
                    chkAllowProjectWiseRevNoMapping.Checked = false;
                }
                else
                {
                    if (System.Convert.ToInt32(DS.Tables[0].Rows[0]["CAN_CHANGE_REV_IN_ORDER"].ToString()) == 0)
                    {
                        chkAllowProjectWiseRevNoMapping.Checked = false;
                    }
                    else
                    {
                        chkAllowProjectWiseRevNoMapping.Checked = true;
                    }
                }
                // Blank / zero / nonzero rule; the designer starts this box checked, so it only
                // stays checked by default if the method exits before reaching here.
                if (DS.Tables[0].Rows[0]["USE_MINOR_FIRST_APPROVAL_ONLY"].ToString().Equals(""))
                {
                    chkUseMinorForFirstRevOnly.Checked = false;
                }
                else
                {
                    if (System.Convert.ToInt32(DS.Tables[0].Rows[0]["USE_MINOR_FIRST_APPROVAL_ONLY"].ToString()) == 0)
                    {
                        chkUseMinorForFirstRevOnly.Checked = false;
                    }
                    else
                    {
                        chkUseMinorForFirstRevOnly.Checked = true;
                    }
                }


                // Blank / zero / nonzero rule for checking out to the source path.
                if (DS.Tables[0].Rows[0]["CHECKOUT_TO_SOURCE"].ToString().Equals(""))
                {
                    chkCheckOutSourcePath.Checked = false;
                }
                else
                {
                    if (System.Convert.ToInt32(DS.Tables[0].Rows[0]["CHECKOUT_TO_SOURCE"].ToString()) == 0)
                    {
                        chkCheckOutSourcePath.Checked = false;
                    }
                    else
                    {
                        chkCheckOutSourcePath.Checked = true;
                    }
                }

                //Template List
                if (DS.Tables[2].Rows.Count > 0)
                {
                    // Adds a blank entry with id -1 so a template can be left unselected; sorting
                    // by TMPL_ID puts it ahead of any non-negative id. The combo is bound only
                    // when at least one template exists.
                    DataRow octmplRow = DS.Tables[2].NewRow();
                    octmplRow["TMPL_ID"] = "-1";
                    octmplRow["TMPL_CODE"] = "";
                    octmplRow["TMPL_DESC"] = "";
                    DS.Tables[2].Rows.Add(octmplRow);
                    DS.Tables[2].DefaultView.Sort = "TMPL_ID";
                    // DisplayMember TMPL_CODE and ValueMember TMPL_ID come from
                    // InitializeComponent.
                    cboCorrNumTmpl.DataSource = DS.Tables[2];

                    //Template ID
                    if (!DS.Tables[0].Rows[0]["CORR_NUM_TEMPLATE"].ToString().Equals(""))
                    {
                        // Selects the saved template by id; the value is converted to int to match
                        // the id column's type.
                        cboCorrNumTmpl.SelectedValue = System.Convert.ToInt32(DS.Tables[0].Rows[0]["CORR_NUM_TEMPLATE"].ToString());
                    }
                    else
                    {
                        // With no saved template the selection is cleared; SelectedValue is then
                        // null, and Convert.ToInt32 of null gives 0 when saving.
                        cboCorrNumTmpl.SelectedIndex = -1;
                    }
                }
                //Client Comment Genealogy Information
                if (DS != null && DS.Tables.Count > 0 && DS.Tables[1].Rows.Count > 0)
                {
                    // A key greater than 0 fills Tag with the key as trimmed text and Text with
                    // the genealogy string from the left join; otherwise both text boxes keep
                    // their empty defaults.
                    if (oTools.ConvertToInt(DS.Tables[1].Rows[0]["DEF_GENO_KEY_COMMENT"].ToString().Trim()) > 0)
                    {
                        txtClientComment_GEN.Tag = DS.Tables[1].Rows[0]["DEF_GENO_KEY_COMMENT"].ToString().Trim();
                        txtClientComment_GEN.Text = DS.Tables[1].Rows[0]["DEF_GENO_KEY_COMMENT_STR"].ToString().Trim();
                    }
                    // Same handling for the squad-check comment genealogy.
                    if (oTools.ConvertToInt(DS.Tables[1].Rows[0]["DEF_GENO_KEY_SQUAD_CHECK_COMMENT"].ToString().Trim()) > 0)
                    {
                        txtSQC_GEN.Tag = DS.Tables[1].Rows[0]["DEF_GENO_KEY_SQUAD_CHECK_COMMENT"].ToString().Trim();
                        txtSQC_GEN.Text = DS.Tables[1].Rows[0]["DEF_GENO_KEY_SQUAD_CHECK_COMMENT_STR"].ToString().Trim();
                    }
                }
                //Correspondence Genealogy Information
                if (!DS.Tables[0].Rows[0]["DEF_GENO_KEY_CORRES"].ToString().Trim().Equals("") && !DS.Tables[0].Rows[0]["DEF_GENO_KEY_CORRES"].ToString().Trim().Equals("0"))
                {
                    // Blank and "0" both mean no correspondence genealogy is set. The key is
                    // stored as text; the display string is not in the first query, so a separate
                    // lookup fetches it.
                    txtCorrespondencename.Tag = DS.Tables[0].Rows[0]["DEF_GENO_KEY_CORRES"].ToString().Trim();

                    // The key goes through ConvertToInt before being concatenated, so the
                    // statement receives its numeric form rather than the raw cell text.
                    sSQLsT[0] = "*,SELECT GENEALOGY_STRING FROM GENEALOGY WHERE GENO_KEY = " + oTools.ConvertToInt(DS.Tables[0].Rows[0]["DEF_GENO_KEY_CORRES"].ToString().Trim()).ToString();
                    iReturn = oTools.GetData(oTools.Native, sSQLsT, ref DST, ref sErr);
                    // A failed lookup shows the error and returns, so the wrench genealogy and the
                    // publishing settings after it are not loaded.
                    if (iReturn != 1)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // With no matching genealogy row, Tag keeps the key but Text stays empty.
                    if (DST != null && DST.Tables.Count > 0 && DST.Tables[0].Rows.Count > 0)
                    {
                        txtCorrespondencename.Text = DST.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString().Trim();
                    }
                }

                //Correspondence Genealogy Information
                if (!DS.Tables[0].Rows[0]["DEF_GENO_KEY_CORRES_WRENCH"].ToString().Trim().Equals("") && !DS.Tables[0].Rows[0]["DEF_GENO_KEY_CORRES_WRENCH"].ToString().Trim().Equals("0"))
                {
                    // Same pattern for the wrench correspondence genealogy, reusing the
                    // single-slot array and DST from the previous lookup.
                    txtCorrespondenceWrench.Tag = DS.Tables[0].Rows[0]["DEF_GENO_KEY_CORRES_WRENCH"].ToString().Trim();

                    sSQLsT[0] = "*,SELECT GENEALOGY_STRING FROM GENEALOGY WHERE GENO_KEY = " + oTools.ConvertToInt(DS.Tables[0].Rows[0]["DEF_GENO_KEY_CORRES_WRENCH"].ToString().Trim()).ToString();
                    iReturn = oTools.GetData(oTools.Native, sSQLsT, ref DST, ref sErr);
                    if (iReturn != 1)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (DST != null && DST.Tables.Count > 0 && DST.Tables[0].Rows.Count > 0)
                    {
                        txtCorrespondenceWrench.Text = DST.Tables[0].Rows[0]["GENEALOGY_STRING"].ToString().Trim();
                    }
                }

                //******* Start [20120814 - Publish Module changes] ******						
                if (DS.Tables[1].Rows.Count > 0 && DS.Tables[1].Rows[0]["ENABLE_PUBLISHING"] != System.DBNull.Value && DS.Tables[1].Rows[0]["ENABLE_PUBLISHING"].ToString().Length > 0)
                {
                    // 1 checks and 0 unchecks; any other number leaves the designer default, which
                    // is checked.
                    if (Convert.ToInt32(DS.Tables[1].Rows[0]["ENABLE_PUBLISHING"].ToString()) == 1)
                    {
                        chkEnable_Publishing.Checked = true;
                    }
                    else if (Convert.ToInt32(DS.Tables[1].Rows[0]["ENABLE_PUBLISHING"].ToString()) == 0)
                    {
                        chkEnable_Publishing.Checked = false;
                    }

                }
                // Must come after the publishing flag is applied, because the enabled state of the
                // old-versions box depends on it. This repeats the rule in
                // chkEnable_Publishing_Click, since setting Checked in code does not raise Click.
                if (DS.Tables[1].Rows.Count > 0 && DS.Tables[1].Rows[0]["ALLOW_OLD_VERSION_DOCUMENTS"] != System.DBNull.Value)
                {
                    if (chkEnable_Publishing.Checked)
                    {
                        chkAllowPublishedOldVersions.Enabled = true;
                        int checkValue = 0;
                        // TryParse leaves checkValue at 0 on text that is not a number, which
                        // unchecks the box; numbers other than 0 or 1 leave it unchanged.
                        Int32.TryParse(DS.Tables[1].Rows[0]["ALLOW_OLD_VERSION_DOCUMENTS"].ToString(), out checkValue);
                        if (checkValue == 1)
                        {
                            chkAllowPublishedOldVersions.Checked = true;
                        }
                        else if (checkValue == 0)
                        {
                            chkAllowPublishedOldVersions.Checked = false;
                        }
                    }
                    else if (!chkEnable_Publishing.Checked)
                    {
                        // With publishing off, old versions are forced to checked and the box is
                        // locked, matching what a user sees after unticking publishing.
                        chkAllowPublishedOldVersions.Checked = true;
                        chkAllowPublishedOldVersions.Enabled = false;
                    }
                }
                //******* End [20120814 - Publish Module changes] ******
            }
            catch (Exception ex)
            {
                // Any exception stops loading at that point; controls filled so far keep their new
                // values and the rest keep their defaults.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); // Param1:Details of exception,Param2:Short description for log,Param3:Module,Param4:Project.

                }
                catch { }
            }
            finally
            {
                // Runs on every exit path, including the early returns after failed queries.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds the save statements from the current control state and appends them to roArLstSQL
        /// in order: SYS_CONFIG, then CONFIG_DOC, then USER_MSTR. It runs nothing itself. Returns 1
        /// on success; on an exception it returns -1 with rsErr set, and any statement appended
        /// before the failure stays in the list.
        /// </summary>
        public int GetQueryForExecution(ref System.Collections.ArrayList roArLstSQL, ref string rsErr)
        {
            int iReturn = -1;
            string sSQL = string.Empty;

            try
            {
                // Unchecking project-wise mapping with no revision series on the form is validated
                // against the database; if that check throws, the catch returns -1 with its
                // message before any statement is added.
                if (!chkAllowProjectWiseRevNoMapping.Checked && txtDocRevSeries.Text.Trim().Length == 0)
                {
                    CanRemoveAllowProjectWiseRevNoMapping();
                }

               
                    //Update SYS_CONFIG Table
                    sSQL =
                        "Update SYS_CONFIG Set FILE_CHUNK_SIZE = "
                        + this.nudChunkSize.Value.ToString()
                        + ", CHKLST_MANDATORY = "
                        + (this.chkCheckList.Checked == true ? 1 : 0)
                        + ", NUMBER_OF_REVISIONS = "
                        + this.nudRevision.Value.ToString()
                        + ", CAN_CHANGE_REV_IN_ORDER = "
                        + (this.chkAllowProjectWiseRevNoMapping.Checked == true ? 1 : 0)
                        + ", USE_MINOR_FIRST_APPROVAL_ONLY = "
                        + (this.chkUseMinorForFirstRevOnly.Checked == true ? 1 : 0)
                        + ", RESET_PATH_XREF="
                        + (this.chkClearReset.Checked == true ? 1 : 0)
                        + ",CORR_NUM_TEMPLATE="
                        + System.Convert.ToInt32(this.cboCorrNumTmpl.SelectedValue).ToString()
                        + ", DEF_GENO_KEY_CORRES="
                        + (this.txtCorrespondencename.Tag == null ? 0 : (this.txtCorrespondencename.Tag.ToString() != string.Empty ? System.Convert.ToInt32(this.txtCorrespondencename.Tag) : 0)).ToString()
                        + ", DEF_GENO_KEY_CORRES_WRENCH="
                        + (this.txtCorrespondenceWrench.Tag == null ? 0 : (this.txtCorrespondenceWrench.Tag.ToString() != string.Empty ? oTools.ConvertToInt(this.txtCorrespondenceWrench.Tag.ToString()) : 0)).ToString()
                        + ", PRSRV_TRANS_RELEASE_DOC = "
                        + (this.chkPrsrvTransReleasdVesion.Checked == true ? 1 : 0)
                        + ", PERMENANT_DELETE_DOCUMENT = "
                        +(this.chkPermenantRemoveFile.Checked==true?1:0)
                        + ", ENABLE_COPYOUT="
                        + (this.chkCopyOutChild.Checked == true ? 1 : 0)
                        + ", CHECKOUT_TO_SOURCE="
        + (this.chkCheckOutSourcePath.Checked == true ? 1 : 0);

                    
                    // The SYS_CONFIG UPDATE has no WHERE clause, so it applies to every row of
                    // that table. Flags are written as 1 or 0; a genealogy Tag that is null or
                    // empty becomes 0, and the template combo's SelectedValue becomes -1 for the
                    // blank entry or 0 when nothing is selected.
                    roArLstSQL.Add(sSQL);

                    sSQL = string.Empty;

                    // Becomes the literal text NULL when no series is chosen, so the CONFIG_DOC
                    // statement writes SQL NULL; a Tag of 3 produces REV_SERIES_ID=3.
                    string strrevision = string.Empty;

                    if (txtDocRevSeries.Tag != null)
                        strrevision = txtDocRevSeries.Tag.ToString();
                    else
                        strrevision = "NULL";

                // Stored in the public field so the same value is used in both CONFIG_DOC branches
                // and stays readable by the caller.
                if (chkUploadMgr.Checked)
                    iUploadMgr = 1;
                else
                    iUploadMgr = 0;


                //Document settings
                sSQL = "IF  (SELECT COUNT(*) FROM CONFIG_DOC )>0  UPDATE CONFIG_DOC " +
                            " SET DOC_NUM_AUTOGEN = " + (this.chkAutonumberingDOC.Checked == true ? 1 : 0) +
                            ",CHK_DEF_TSK_GENO_FOR_AUTO_LINK = " + (çhkMatchTskGenoINAutolink.Checked == true ? 1 : 0) +
                            ",ALLOW_MANAGE_AUTO_LINK_TASKS = " + (this.chkManageAutoTaskLink.Checked == true ? 1 : 0) +
                            ", PROMPT_MAIL_CHOICE = " + (this.chkPromptMailChoice.Checked == true ? 1 : 0) + ", REV_SERIES_ID=" + strrevision +
                            " ,ENABLE_PUBLISHING =" + (chkEnable_Publishing.Checked == true ? 1 : 0) +
                            " ,ALLOW_OLD_VERSION_DOCUMENTS =" + (chkAllowPublishedOldVersions.Checked == true ? 1 : 0) +
                            " ,DEL_LOC_FILES_ON_ADD=" + (chkDelFilOnCheckIn.Checked == true ? 1 : 0) +
                            " ,RESTRICT_ORIGIN_WISE_DOC_ACCESS=" + (this.chkLimitDocVisibility.Checked == true ? 1 : 0) +
                            " ,DEL_LOC_FILES_ON_CHECK_IN=" + (chkDelFilOnAddition.Checked == true ? 1 : 0) +
                            " ,ALLOW_STATUS_INDPNDNT_LCS=" + (chkAllwStatusIndpndntLCS.Checked == true ? 1 : 0) +
                            ",SHOW_UPLOAD_MANAGER=" + iUploadMgr.ToString() +
                            ", SHEETNO_AUTO_INCREMENT = " + (chkSheetno_INR_OnSameDocNo.Checked == true ? 1 : 0) +
                            ", SIG_MARK_UP = " + (chkWaterMarkForSpecters.Checked == true ? 1 : 0) +
                            ", ALLOW_DUPLICATE_FILE_NAME = " + (chkAllowDuplicateFileName.Checked == true ? 1 : 0) +
                            ", DEF_GENO_KEY_COMMENT=" +
                            (this.txtClientComment_GEN.Tag == null ? 0 : (this.txtClientComment_GEN.Tag.ToString() != string.Empty ? System.Convert.ToInt32(this.txtClientComment_GEN.Tag) : 0)).ToString() +
                            ", HIDE_REVISION_REQUIRED= " + (chkHideRevisionRequired.Checked == true ? 1 : 0) +
                            ", SHOW_REF_DOC_LATEST_VER=" + (ChkRefDocLatestVer.Checked ? 1 : 0) +
                            ", SPECTER_FILENAME_LOGIC=" + this.cboSpecterAuto.SelectedValue.ToString() +
                            ", DEF_GENO_KEY_SQUAD_CHECK_COMMENT=" +
                            (this.txtSQC_GEN.Tag == null ? 0 : (this.txtSQC_GEN.Tag.ToString() != string.Empty ? System.Convert.ToInt32(this.txtSQC_GEN.Tag) : 0)).ToString()
                            + " ,CLEAR_CUST_WS_DET_ON_REV=" + (chkRetainASC.Checked ? 0 : 1).ToString() +
                            " ELSE INSERT INTO CONFIG_DOC (DOC_NUM_AUTOGEN,PROMPT_MAIL_CHOICE,REV_SERIES_ID,ENABLE_PUBLISHING,DEL_LOC_FILES_ON_ADD,DEL_LOC_FILES_ON_CHECK_IN,ALLOW_OLD_VERSION_DOCUMENTS,ALLOW_STATUS_INDPNDNT_LCS,SHOW_UPLOAD_MANAGER,SHEETNO_AUTO_INCREMENT,SIG_MARK_UP,ALLOW_DUPLICATE_FILE_NAME,DEF_GENO_KEY_COMMENT,DEF_GENO_KEY_SQUAD_CHECK_COMMENT,CLEAR_CUST_WS_DET_ON_REV,RESTRICT_ORIGIN_WISE_DOC_ACCESS,HIDE_REVISION_REQUIRED,SHOW_REF_DOC_LATEST_VER,SPECTER_FILENAME_LOGIC)  VALUES (" +
                            (this.chkAutonumberingDOC.Checked == true ? 1 : 0) + "," +
                            (this.chkPromptMailChoice.Checked == true ? 1 : 0) + ", " + strrevision + " , " +
                            (chkEnable_Publishing.Checked == true ? 1 : 0) + "," +
                            (chkDelFilOnCheckIn.Checked == true ? 1 : 0) + "," +
                            (chkDelFilOnAddition.Checked == true ? 1 : 0) + "," +
                            (chkAllowPublishedOldVersions.Checked == true ? 1 : 0) + "," +
                            (chkAllwStatusIndpndntLCS.Checked == true ? 1 : 0) + "," +
                            iUploadMgr.ToString() + "," +
                            (chkSheetno_INR_OnSameDocNo.Checked == true ? 1 : 0) + "," +
                            (chkWaterMarkForSpecters.Checked == true ? 1 : 0) + "," +
                            (chkAllowDuplicateFileName.Checked == true ? 1 : 0) + "," +
                            (this.txtClientComment_GEN.Tag == null ? 0 : (this.txtClientComment_GEN.Tag.ToString() != string.Empty ? System.Convert.ToInt32(this.txtClientComment_GEN.Tag) : 0)).ToString() + "," +
                            (this.txtSQC_GEN.Tag == null ? 0 : (this.txtSQC_GEN.Tag.ToString() != string.Empty ? System.Convert.ToInt32(this.txtSQC_GEN.Tag) : 0)).ToString() + "," +
                            (chkRetainASC.Checked ? 0 : 1).ToString() + "," +
                            (chkLimitDocVisibility.Checked == true ? 1 : 0).ToString() + "," +
                            (chkHideRevisionRequired.Checked == true ? 1 : 0).ToString() + "," +
                            (ChkRefDocLatestVer.Checked ? 1 : 0).ToString() + "," +
                            this.cboSpecterAuto.SelectedValue.ToString() + " )";

                // The CONFIG_DOC statement updates when the table has any row and inserts one
                // otherwise. Each setting must appear in the UPDATE list, and for inserts at
                // matching positions in the column and VALUES lists; the two auto-link columns
                // appear only in the UPDATE. The retain checkbox is written inverted, checked
                // giving 0.
                roArLstSQL.Add(sSQL);

                sSQL = string.Empty;

                // Also has no WHERE clause, so both local-file flags are copied from the two
                // checkboxes onto every USER_MSTR row; the crossed checkbox-to-column pairing used
                // by CONFIG_DOC applies here too.
                sSQL = "UPDATE USER_MSTR SET LOCAL_FILE_DELETION=" + (chkDelFilOnCheckIn.Checked == true ? 1 : 0).ToString()
                            + ",ON_ADDING_DELETE_LOCAL_FILE=" + (chkDelFilOnAddition.Checked == true ? 1 : 0).ToString();

                roArLstSQL.Add(sSQL);

                // Set only after all three statements are appended, so a partial list never comes
                // with a success result.
                iReturn = 1;
            }
            catch (Exception ex)
            {
                // The caller receives the message through rsErr; nothing is shown to the user from
                // here.
                rsErr = ex.Message;
                iReturn = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); // Param1:Details of exception,Param2:Short description for log,Param3:Module,Param4:Project.

                }
                catch { }
            }

            return iReturn;
        }

        /// <summary>
        /// Lets the user pick the wrench correspondence genealogy. The search opens on the current
        /// key, and a pick is accepted only if DP_LEVEL_DOC has a row for that key with CORR_SOURCE
        /// 1 and a GENO_CORRES above 0; otherwise message M_2243 is shown and the Tag and Text stay
        /// unchanged. It differs from btnCorrespondence_Click only in bIsWrench and the CORR_SOURCE
        /// value.
        /// </summary>
        private void btnCorrespondenceWrench_Click(object sender, EventArgs e)
        {
            try
            {
                int iSelGenoKey = 0;
                DataTable dtGenealogy = new DataTable();
                string sPath = string.Empty;
                string sOutputText = string.Empty;
                string[] osqls = new string[1];
                DataSet dsGeno = new DataSet();
                string sErrormsg = string.Empty;
                int iRet = -1;

                Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
                oSearch.bIsWrench = true;
                // A Tag that is null or converts to 0 or less starts the search with no
                // preselected key.
                if (txtCorrespondenceWrench.Tag != null && oTools.ConvertToInt(txtCorrespondenceWrench.Tag.ToString()) > 0)
                    iSelGenoKey = oTools.ConvertToInt(txtCorrespondenceWrench.Tag.ToString());

                // A return of 1 means the user chose a node; iSelGenoKey then holds the chosen key
                // and dtGenealogy the rows used to look up its display string.
                if (oSearch.Get_Genealogy(Shared.Enumerators.Objects.Document, ref iSelGenoKey, ref dtGenealogy, ref sPath, false) == 1)
                {
                    osqls[0] = "*,SELECT GENO_CORRES FROM DP_LEVEL_DOC WHERE CORR_SOURCE = 1 AND GENO_KEY = " + iSelGenoKey.ToString();
                    iRet = oTools.GetData(oTools.Native, osqls, ref dsGeno, ref sErrormsg);
                    // Here only -1 counts as a failed query; other return values go on to inspect
                    // the result set.
                    if (iRet != -1)
                    {
                        if (dsGeno != null && dsGeno.Tables.Count > 0 && dsGeno.Tables[0].Rows.Count > 0)
                        {
                            // A blank GENO_CORRES fails the test; a non-numeric value throws in
                            // Convert and is reported by the catch.
                            if (dsGeno.Tables[0].Rows[0]["GENO_CORRES"].ToString().ToString() != null && dsGeno.Tables[0].Rows[0]["GENO_CORRES"].ToString().ToString() != string.Empty && System.Convert.ToInt32(dsGeno.Tables[0].Rows[0]["GENO_CORRES"].ToString().ToString()) > 0)
                            {
                                txtCorrespondenceWrench.Tag = iSelGenoKey;
                                // Takes the first row whose GENO_KEY equals the chosen key; the
                                // Tag now holds an int rather than the string set on load, and
                                // both forms are read the same way when saving.
                                txtCorrespondenceWrench.Text = dtGenealogy.Select("GENO_KEY=" + iSelGenoKey.ToString())[0]["GENEALOGY_STRING"].ToString();
                            }
                            else
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2243"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2243"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(sErrormsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); // Param1:Details of exception,Param2:Short description for log,Param3:Module,Param4:Project.

                }
                catch { }
            }
        }

        /// <summary>
        /// Clears the wrench genealogy; the empty-string Tag is written as 0 by
        /// GetQueryForExecution, the same as a null Tag.
        /// </summary>
        private void btnWrenchClear_Click(object sender, EventArgs e)
        {
            try
            {
                txtCorrespondenceWrench.Text = "";
                txtCorrespondenceWrench.Tag = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); // Param1:Details of exception,Param2:Short description for log,Param3:Module,Param4:Project.

                }
                catch { }
            }
        }

        /// <summary>
        /// Acts only when preserving transmittal-released versions is unchecked: reads the FILE_IDs
        /// of rows flagged IS_TRANS_DOC, deletes those rows, then deletes each file through
        /// FileManager. Returns true only after that sequence; when the box is checked it returns
        /// false and leaves sErr untouched, and on an exception it returns false with sErr set.
        /// </summary>
        public bool DeleteReleasedTransVersion(ref string sErr)
        {
            bool bReturn = false;
            int iReturn = -1;
            try
            {
                if (!chkPrsrvTransReleasdVesion.Checked)
                {
                    DataSet fileIDDs = new DataSet();
                    int fileID = -1;
                    string[] cols = null;

                    string[] strSQL = new string[1];
                    // The ids must be read before the DELETE below, because afterwards the rows
                    // that hold them are gone.
                    strSQL[0] = "*,Select FILE_ID from DOC_INFO_VER where IS_TRANS_DOC=1";
                    if (oTools.GetData(oTools.Native, strSQL, ref fileIDDs, ref sErr) < 1) 
                        throw new Exception(sErr);

                    strSQL = new string[1];
                    strSQL[0] = "DELETE from DOC_INFO_VER where IS_TRANS_DOC=1";
                    iReturn = oTools.ExecuteSQL(oTools.Native, strSQL, ref cols, ref sErr);
                    // A non-1 result is raised as an error only when sErr also carries a message.
                    if (iReturn != 1 && sErr != string.Empty) throw new Exception(sErr);

                    if (fileIDDs != null && fileIDDs.Tables.Count > 0 && fileIDDs.Tables[0].Rows.Count > 0)
                    {
                        FileManager.FileManager oFM = new FileManager.FileManager(ref oTools);
                        foreach (DataRow DR in fileIDDs.Tables[0].Rows)
                        {
                            // A FILE_ID that fails to parse leaves fileID at 0, which is then
                            // passed to Delete.
                            Int32.TryParse(DR["FILE_ID"].ToString(), out fileID);
                            // The result of each file deletion is not checked, and sErr may be
                            // overwritten by each call; the loop continues through every row.
                            oFM.Delete(fileID, ref sErr);
                        }
                    }
                    bReturn = true;
                }
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                iReturn = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); // Param1:Details of exception,Param2:Short description for log,Param3:Module,Param4:Project.

                }
                catch { }
            }

            return bReturn;
        }

        /// <summary>
        /// Returns normally only when at least one revision series has IS_DOC_SERIES 1 and
        /// CONFIG_DOC's series id is non-zero; otherwise it throws a message from GetMessage. Both
        /// queries must return exactly one row each, so an empty CONFIG_DOC or one with several
        /// rows throws the generic failure message. With a series count of 0 the message with id
        /// 1100310 is thrown.
        /// </summary>
        private void CanRemoveAllowProjectWiseRevNoMapping()
        {
            string _error = string.Empty;
            string[] osqls = new string[2];
            DataSet ds = new DataSet();
            osqls[0] = "*, SELECT COUNT(*) AS ICOUNT FROM REV_SERIES_HDR_MST where IS_DOC_SERIES=1";
            // isnull maps a missing series id to 0, so the test below treats "no default series"
            // and "series id 0" the same way.
            osqls[1] = "*, SELECT isnull(REV_SERIES_ID,0)  AS ICOUNT FROM CONFIG_DOC";
            if (oTools.GetData(oTools.Native, osqls, ref ds, ref _error) < 1)
                throw new Exception(_error);

            // Guards the index reads below against missing tables, missing rows or blank counts
            // before anything is converted.
            if (!(ds != null && ds.Tables.Count == 2 && ds.Tables[0].Rows.Count == 1 && ds.Tables[1].Rows.Count == 1 &&
                !ds.Tables[0].Rows[0]["ICOUNT"].ToString().Equals(string.Empty) &&
                !ds.Tables[1].Rows[0]["ICOUNT"].ToString().Equals(string.Empty)))
            {
                throw new Exception(oTools.GetMessage("Failed to get revision series management data", 1100309, true));
            }

            if (Convert.ToInt32(ds.Tables[0].Rows[0]["ICOUNT"].ToString()) == 0)
            {
                throw new Exception(oTools.GetMessage("Document: With out defining a revision series you can not uncheck the 'Allow project wise  revision number mapping'", 1100310, true));
            }
            if (Convert.ToInt32(ds.Tables[1].Rows[0]["ICOUNT"].ToString()) == 0)
            {
                throw new Exception(oTools.GetMessage("Document:  With out defining a  revision number series as 'Default' you can not uncheck the 'Allow project wise revision number mapping'", 1100311, true));
            }
        }

        /// <summary>
        /// Loads the settings first so the controls are filled before the form is handed to
        /// CWEIManager.Initialise. The result of Initialise is not acted on, and any exception here
        /// is swallowed without a message or log entry.
        /// </summary>
        private void frmDocumentSettings_Load(object sender, EventArgs e)
        {
            try
            {
                ShowControlSettings();
                Shared.CWEIManager oCWEIManager = null;
                object oObject = null;
                oCWEIManager = new Shared.CWEIManager(ref oTools);
                oObject = (object)this;
                string _Error = string.Empty;
                // Identifies the form to the manager by the executing assembly's module name and
                // the form's Name.
                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oObject, ref _Error) == 1)
                {
                }

            }
            catch { }
        }

        /// <summary>
        /// Opens the revision series picker for document series; a positive return with at least
        /// one row copies the first row's description into Text and the raw id cell into Tag, which
        /// GetQueryForExecution later writes with ToString.
        /// </summary>
        private void cmdDocRevSeries_Click(object sender, EventArgs e)
        {
            DataSet poDataset=new DataSet();
            string _Error = "";
            RevisionManagement.RevisionManagement oRevisionManagement =new RevisionManagement.RevisionManagement(ref oTools,WBizLogics.CEnum.RevisionSeries.DOC);
            if (oRevisionManagement.Get_RevisionSeries(ref poDataset, ref _Error) > 0)
            {
                if (poDataset != null && poDataset.Tables.Count > 0 && poDataset.Tables[0].Rows.Count > 0)
                {
                    txtDocRevSeries.Text = poDataset.Tables[0].Rows[0]["DESCR"].ToString();
                    txtDocRevSeries.Tag = poDataset.Tables[0].Rows[0]["REV_SERIES_ID"];
                }
            }
         }
        /// <summary>
        /// Same flow as the wrench handler, using the default search and CORR_SOURCE 0 in the
        /// DP_LEVEL_DOC check.
        /// </summary>
        private void btnCorrespondence_Click(object sender, EventArgs e)
        {
            try
            {
                int iSelGenoKey = 0;
                DataTable dtGenealogy = new DataTable();
                string sPath = string.Empty;
                string sOutputText = string.Empty;
                string[] osqls = new string[1];
                DataSet dsGeno = new DataSet();
                string sErrormsg = string.Empty;
                int iRet = -1;

                Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
                if (this.txtCorrespondencename.Tag != null && oTools.ConvertToInt(this.txtCorrespondencename.Tag.ToString()) > 0)
                    iSelGenoKey = oTools.ConvertToInt(this.txtCorrespondencename.Tag.ToString());

                if (oSearch.Get_Genealogy(Shared.Enumerators.Objects.Document, ref iSelGenoKey, ref dtGenealogy, ref sPath, false) == 1)
                {
                    // CORR_SOURCE 0 here versus 1 in the wrench handler is what separates the two
                    // correspondence settings.
                    osqls[0] = "*,SELECT GENO_CORRES FROM DP_LEVEL_DOC WHERE CORR_SOURCE = 0 AND GENO_KEY = " + iSelGenoKey.ToString();
                    iRet = oTools.GetData(oTools.Native, osqls, ref dsGeno, ref sErrormsg);
                    if (iRet != -1)
                    {
                        if (dsGeno != null && dsGeno.Tables.Count > 0 && dsGeno.Tables[0].Rows.Count > 0)
                        {
                            if (dsGeno.Tables[0].Rows[0]["GENO_CORRES"].ToString().ToString() != null && dsGeno.Tables[0].Rows[0]["GENO_CORRES"].ToString().ToString() != string.Empty && System.Convert.ToInt32(dsGeno.Tables[0].Rows[0]["GENO_CORRES"].ToString().ToString()) > 0)
                            {
                                this.txtCorrespondencename.Tag = iSelGenoKey;
                                this.txtCorrespondencename.Text = dtGenealogy.Select("GENO_KEY=" + iSelGenoKey.ToString())[0]["GENEALOGY_STRING"].ToString();
                            }
                            else
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2243"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2243"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(sErrormsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); // Param1:Details of exception,Param2:Short description for log,Param3:Module,Param4:Project.

                }
                catch { }
            }
        }
        /// <summary>
        /// Clears the correspondence genealogy; an empty Tag is saved as 0.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                txtCorrespondencename.Text = "";
                txtCorrespondencename.Tag = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); // Param1:Details of exception,Param2:Short description for log,Param3:Module,Param4:Project.

                }
                catch { }
            }
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Bound to Click rather than CheckedChanged, so it runs on user toggles but not when the
        /// loading code sets Checked. Unticking publishing forces old versions checked and
        /// disabled; ticking it only re-enables the box and keeps its current state.
        /// </summary>
        private void chkEnable_Publishing_Click(object sender, EventArgs e)
        {
            if (chkEnable_Publishing.Checked)
            {
                chkAllowPublishedOldVersions.Enabled = true;
            }
            else if (!chkEnable_Publishing.Checked)
            {
                chkAllowPublishedOldVersions.Checked = true;
                chkAllowPublishedOldVersions.Enabled = false;
            }
        }


        /// <summary>
        /// Lists replica records still waiting to be copied: an empty VAULT_PATH, both source and
        /// target servers enabled and allowing replication, and a STATUS other than 2. Five SELECTs
        /// joined by UNION cover main documents, associated files, referenced documents, templates
        /// and workflows, and every branch must keep the same column count and order. Returns 1
        /// with a numbered list, or -1 with srErr set.
        /// </summary>
        private int ReplicationPending(ref DataSet oDsListofFiles, ref string srErr)
        {
            int iReturn = -1;
            StringBuilder sSQL = null;
            string[] sSQLs = null;
            srErr = string.Empty;
            try
            {
                // Creates the DataSet when the caller passes null, as btnReplicate_Click does, so
                // results can be returned through the ref parameter.
                if (oDsListofFiles == null) oDsListofFiles = new DataSet();
                sSQL = new StringBuilder();
                // Branch for main document files, joined through DOC_INFO on FILE_ID; SLNO, status
                // and error columns start as placeholders.
                sSQL.Append("*, SELECT 0 as SLNO,'' as REPLICATION_STATUS,'' as ERROR_DETAILS, DI.DOC_NO,DI.DOC_DESCRIPTION,'Document' as DOCUMENT_TYPE, DI.REV_NO_VALUE,CAST(DI.VERSION_NO AS VARCHAR(50))AS VERSION_NO,DI.CREATED_ON,DI.LAST_EDITED_ON, DI.SHEET_NO, DI.NO_OF_SHEETS,");
                sSQL.Append("FILE_REPLICA.LAST_ACCESSED,OM.ORDER_NO,OM.ORDER_SHORT_DESCRIPTION AS ORDER_DESC,");
                sSQL.Append("SERVER_MST_ORIGINAL.SERVER_DESC,SERVER_MST_TARGET.SERVER_URL,SERVER_MST_TARGET.SERVER_VAULT_PATH,");
                sSQL.Append("FILE_INDEX.FILE_ID, FILE_REPLICA.SERVER_ID,SERVER_MST_TARGET.SERVER_DESC as TOSERVER FROM FILE_REPLICA ");
                sSQL.Append("INNER JOIN  FILE_INDEX ON FILE_REPLICA.FILE_ID = FILE_INDEX.FILE_ID ");
                sSQL.Append("INNER JOIN ");
                sSQL.Append("SERVER_MST SERVER_MST_ORIGINAL ON FILE_INDEX.SERVER_ID = SERVER_MST_ORIGINAL.SERVER_ID ");
                sSQL.Append("INNER JOIN ");
                sSQL.Append("SERVER_MST SERVER_MST_TARGET ON FILE_REPLICA.SERVER_ID = SERVER_MST_TARGET.SERVER_ID ");
                sSQL.Append("INNER JOIN DOC_INFO DI ON FILE_REPLICA.FILE_ID=DI.FILE_ID ");
                sSQL.Append("LEFT JOIN ORDER_MASTER OM ON DI.ORDER_ID= OM.ORDER_ID ");
                sSQL.Append("WHERE ISNULL(FILE_REPLICA.VAULT_PATH,'')='' AND ");
                sSQL.Append("SERVER_MST_ORIGINAL.DISABLED = 0 AND SERVER_MST_TARGET.DISABLED = 0 AND ");
                sSQL.Append("SERVER_MST_TARGET.ALLOW_REPLICATION = 1 AND SERVER_MST_ORIGINAL.ALLOW_REPLICATION = 1 ");
                sSQL.Append("AND ISNULL(FILE_REPLICA.STATUS,0)<>2 ");
                sSQL.Append("UNION ");
                sSQL.Append("SELECT 0 as SLNO,'' as REPLICATION_STATUS,'' as ERROR_DETAILS, DI.DOC_NO,DI.DOC_DESCRIPTION, ");
                // Names the associated file kind from ASSOCIATION_TYPE; a type not listed has no
                // ELSE and gives a null DOCUMENT_TYPE.
                sSQL.Append("CASE WHEN DIA.ASSOCIATION_TYPE=0 THEN 'Markup' WHEN DIA.ASSOCIATION_TYPE=1 THEN 'Comments' WHEN DIA.ASSOCIATION_TYPE=4 THEN 'Specter'");
                sSQL.Append("WHEN DIA.ASSOCIATION_TYPE=6 THEN 'Related Files' WHEN DIA.ASSOCIATION_TYPE=10 THEN 'Squad Check Comments' WHEN DIA.ASSOCIATION_TYPE=11 THEN 'Client Comments' END as 'DOCUMENT_TYPE', ");
                sSQL.Append("DI.REV_NO_VALUE,CAST(DI.VERSION_NO AS VARCHAR(50))AS VERSION_NO,DI.CREATED_ON,DI.LAST_EDITED_ON, DI.SHEET_NO,DI.NO_OF_SHEETS,");
                sSQL.Append("FILE_REPLICA.LAST_ACCESSED,OM.ORDER_NO,OM.ORDER_SHORT_DESCRIPTION AS ORDER_DESC,");
                sSQL.Append("SERVER_MST_ORIGINAL.SERVER_DESC,SERVER_MST_TARGET.SERVER_URL,SERVER_MST_TARGET.SERVER_VAULT_PATH,");
                sSQL.Append("FILE_INDEX.FILE_ID, FILE_REPLICA.SERVER_ID,SERVER_MST_TARGET.SERVER_DESC as TOSERVER FROM FILE_REPLICA ");
                sSQL.Append("INNER JOIN  FILE_INDEX ON FILE_REPLICA.FILE_ID = FILE_INDEX.FILE_ID ");
                sSQL.Append("INNER JOIN ");
                sSQL.Append("SERVER_MST SERVER_MST_ORIGINAL ON FILE_INDEX.SERVER_ID = SERVER_MST_ORIGINAL.SERVER_ID ");
                sSQL.Append("INNER JOIN ");
                sSQL.Append("SERVER_MST SERVER_MST_TARGET ON FILE_REPLICA.SERVER_ID = SERVER_MST_TARGET.SERVER_ID ");
                sSQL.Append("INNER JOIN DOC_INFO_ASSO DIA ON FILE_REPLICA.FILE_ID=DIA.FILE_ID ");
                sSQL.Append("INNER JOIN DOC_INFO DI ON DIA.LINK_OBJECT_ID = DI.IDOC_ID  ");
                sSQL.Append("LEFT JOIN ORDER_MASTER OM ON DI.ORDER_ID= OM.ORDER_ID ");
                sSQL.Append("WHERE ISNULL(FILE_REPLICA.VAULT_PATH,'')='' AND ");
                sSQL.Append("SERVER_MST_ORIGINAL.DISABLED = 0 AND SERVER_MST_TARGET.DISABLED = 0 AND ");
                sSQL.Append("SERVER_MST_TARGET.ALLOW_REPLICATION = 1 AND SERVER_MST_ORIGINAL.ALLOW_REPLICATION = 1 ");
                sSQL.Append("AND ISNULL(FILE_REPLICA.STATUS,0)<>2 ");
                sSQL.Append("UNION ");
                // Branch for documents referenced by other documents, reached through DOC_REF_DOC.
                sSQL.Append("SELECT 0 as SLNO,'' as REPLICATION_STATUS,'' as ERROR_DETAILS, DI.DOC_NO,DI.DOC_DESCRIPTION, 'Referenced Documents' as DOCUMENT_TYPE, ");
                sSQL.Append("DI.REV_NO_VALUE,CAST(DI.VERSION_NO AS VARCHAR(50))AS VERSION_NO,DI.CREATED_ON,DI.LAST_EDITED_ON, DI.SHEET_NO,DI.NO_OF_SHEETS,");
                sSQL.Append("FILE_REPLICA.LAST_ACCESSED,OM.ORDER_NO,OM.ORDER_SHORT_DESCRIPTION AS ORDER_DESC,");
                sSQL.Append("SERVER_MST_ORIGINAL.SERVER_DESC,SERVER_MST_TARGET.SERVER_URL,SERVER_MST_TARGET.SERVER_VAULT_PATH,");
                sSQL.Append("FILE_INDEX.FILE_ID, FILE_REPLICA.SERVER_ID,SERVER_MST_TARGET.SERVER_DESC as TOSERVER FROM DOC_REF_DOC DRD ");
                sSQL.Append("INNER JOIN DOC_INFO DI ON DI.IDOC_ID = DRD.REF_IDOC_ID ");
                sSQL.Append("INNER JOIN FILE_REPLICA  ON DI.FILE_ID = FILE_REPLICA.FILE_ID ");
                sSQL.Append("INNER JOIN  FILE_INDEX ON FILE_REPLICA.FILE_ID = FILE_INDEX.FILE_ID ");
                sSQL.Append("INNER JOIN ");
                sSQL.Append("SERVER_MST SERVER_MST_ORIGINAL ON FILE_INDEX.SERVER_ID = SERVER_MST_ORIGINAL.SERVER_ID ");
                sSQL.Append("INNER JOIN ");
                sSQL.Append("SERVER_MST SERVER_MST_TARGET ON FILE_REPLICA.SERVER_ID = SERVER_MST_TARGET.SERVER_ID ");
                sSQL.Append("LEFT JOIN ORDER_MASTER OM ON DI.ORDER_ID= OM.ORDER_ID ");
                sSQL.Append("WHERE ISNULL(FILE_REPLICA.VAULT_PATH,'')='' AND ");
                sSQL.Append("SERVER_MST_ORIGINAL.DISABLED = 0 AND SERVER_MST_TARGET.DISABLED = 0 AND ");
                sSQL.Append("SERVER_MST_TARGET.ALLOW_REPLICATION = 1 AND SERVER_MST_ORIGINAL.ALLOW_REPLICATION = 1 ");
                sSQL.Append("AND ISNULL(FILE_REPLICA.STATUS,0)<>2 ");
				//******* Start [20190131 : replication of templates and workflows] ******
                sSQL.Append("UNION ");
                // In a UNION the result column names come from the first SELECT, so these quoted
                // aliases do not rename the columns; only their position matters.
                sSQL.Append("SELECT 0 as SLNO,'' as REPLICATION_STATUS,'' as ERROR_DETAILS,DI.TEMPLATE_NAME as 'Document Number', ");
                sSQL.Append("DI.TEMPLATE_NAME as 'Document Description','Template' as 'DOCUMENT_TYPE','' as 'Internal Revision Number','' as 'Version Number', ");
                sSQL.Append("NULL AS CREATED_ON,DI.LAST_EDITED_ON, '' AS SHEET_NO, NULL AS NO_OF_SHEETS, FILE_REPLICA.LAST_ACCESSED,'' AS ORDER_NO,'' AS ORDER_DESC, ");
                sSQL.Append("SERVER_MST_ORIGINAL.SERVER_DESC,SERVER_MST_TARGET.SERVER_URL,SERVER_MST_TARGET.SERVER_VAULT_PATH, ");
                sSQL.Append("FILE_INDEX.FILE_ID, FILE_REPLICA.SERVER_ID,SERVER_MST_TARGET.SERVER_DESC as TOSERVER ");
                sSQL.Append("FROM FILE_REPLICA INNER JOIN  FILE_INDEX ON FILE_REPLICA.FILE_ID = FILE_INDEX.FILE_ID ");
                sSQL.Append("INNER JOIN SERVER_MST SERVER_MST_ORIGINAL ON FILE_INDEX.SERVER_ID = SERVER_MST_ORIGINAL.SERVER_ID ");
                sSQL.Append("INNER JOIN SERVER_MST SERVER_MST_TARGET ON FILE_REPLICA.SERVER_ID = SERVER_MST_TARGET.SERVER_ID ");
                // Template files are matched through TEMPLATE_HDR's FILE_ID; created date,
                // revision and order columns are filled with blanks or NULL to keep the column
                // count equal.
                sSQL.Append("INNER JOIN ( select DI.FILE_ID, DI.TEMPLATE_ID, DI.TEMPLATE_NAME, di.LAST_EDITED_ON FROM TEMPLATE_HDR DI  ) DI ON FILE_REPLICA.FILE_ID= DI.FILE_ID ");
                sSQL.Append("WHERE ISNULL(FILE_REPLICA.VAULT_PATH,'')='' AND SERVER_MST_ORIGINAL.DISABLED = 0 AND SERVER_MST_TARGET.DISABLED = 0");
                sSQL.Append("AND SERVER_MST_TARGET.ALLOW_REPLICATION = 1 AND SERVER_MST_ORIGINAL.ALLOW_REPLICATION = 1 AND ISNULL(FILE_REPLICA.STATUS,0)<>2 ");
                sSQL.Append("UNION ");
                sSQL.Append("SELECT 0 as SLNO,'' as REPLICATION_STATUS,'' as ERROR_DETAILS,DI.WF_NAME as 'Document Number', ");
                sSQL.Append("DI.WF_NAME as 'Document Description','Workflow' as 'DOCUMENT_TYPE','' as 'Internal Revision Number','' as 'Version Number', ");
                sSQL.Append("NULL AS CREATED_ON,DI.LAST_EDITED_ON, '' AS SHEET_NO, NULL AS NO_OF_SHEETS, FILE_REPLICA.LAST_ACCESSED,'' AS ORDER_NO,'' AS ORDER_DESC, ");
                sSQL.Append("SERVER_MST_ORIGINAL.SERVER_DESC,SERVER_MST_TARGET.SERVER_URL,SERVER_MST_TARGET.SERVER_VAULT_PATH, ");
                sSQL.Append("FILE_INDEX.FILE_ID, FILE_REPLICA.SERVER_ID,SERVER_MST_TARGET.SERVER_DESC as TOSERVER  ");
                sSQL.Append("FROM FILE_REPLICA INNER JOIN  FILE_INDEX ON FILE_REPLICA.FILE_ID = FILE_INDEX.FILE_ID ");
                sSQL.Append("INNER JOIN SERVER_MST SERVER_MST_ORIGINAL ON FILE_INDEX.SERVER_ID = SERVER_MST_ORIGINAL.SERVER_ID ");
                sSQL.Append("INNER JOIN SERVER_MST SERVER_MST_TARGET ON FILE_REPLICA.SERVER_ID = SERVER_MST_TARGET.SERVER_ID ");
                // Workflow files are found through DOC_INFO_ASSO rows with ASSOCIATION_TYPE 8 that
                // link to WF_MST.
                sSQL.Append("INNER JOIN (  select DIA.FILE_ID, DI.WF_ID, DI.WF_NAME, di.LAST_EDITED_ON FROM WF_MST DI  INNER JOIN DOC_INFO_ASSO DIA ON DI.WF_ID = DIA.LINK_OBJECT_ID AND DIA.ASSOCIATION_TYPE=8  ) DI ON FILE_REPLICA.FILE_ID= DI.FILE_ID ");
                sSQL.Append("WHERE ISNULL(FILE_REPLICA.VAULT_PATH,'')='' AND SERVER_MST_ORIGINAL.DISABLED = 0 AND SERVER_MST_TARGET.DISABLED = 0 AND SERVER_MST_TARGET.ALLOW_REPLICATION = 1 ");
                sSQL.Append("AND SERVER_MST_ORIGINAL.ALLOW_REPLICATION = 1 AND ISNULL(FILE_REPLICA.STATUS,0)<>2 ");
				//******* End [20190131 : replication of templates and workflows] ******
                sSQLs = new string[1];
                if (sSQL.Length > 0)
                    sSQLs[0] = sSQL.ToString();

                // Only a return of 1 counts as success; any other value returns -1 with whatever
                // GetData put in srErr.
                if (oTools.GetData(oTools.Native, sSQLs, ref oDsListofFiles, ref srErr) == 1)
                {
                    iReturn = 1;
                    // Replaces the SLNO placeholder with a running number in result order, so
                    // three rows become 1, 2 and 3.
                    int i = 1;
                    foreach (DataRow DR in oDsListofFiles.Tables[0].Rows)
                    {
                        DR["SLNO"] = i++;
                    }
                    // Accepting the numbering keeps the rows Unchanged, so the serial numbers do
                    // not show as pending edits to the dialog that receives the set.
                    oDsListofFiles.Tables[0].AcceptChanges();
                }

                else
                    iReturn = -1;
            }
            catch (Exception ex)
            {
                srErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); // Param1:Details of exception,Param2:Short description for log,Param3:Module,Param4:Project.

                }
                catch { }
            }
            finally
            {
                sSQL = null;
                sSQLs = null;
            }
            return iReturn;
        }

        /// <summary>
        /// Re-checks administrator access at click time, then loads pending replication and shows
        /// it in frmPendingReplRequests. An empty list shows M_2147; a failed load shows the error
        /// text or M_5979 when none was given. Exceptions are only logged, with no message to the
        /// user.
        /// </summary>
        private void btnReplicate_Click(object sender, EventArgs e)
        {
            WSecurity.Tools oWSecurity = null;
            string sErr = string.Empty;
            DataSet oDsListofFiles = null;

            try
            {
                oWSecurity = new WSecurity.Tools(ref oTools);
                if (oWSecurity.GetAdminAccess(oTools.LoginName, ref sErr) < 1)
                {
                    // Checked again here as well as on load, so access is enforced even if the
                    // button is enabled some other way.
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_7952"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (ReplicationPending(ref oDsListofFiles, ref sErr) == 1)
                {
                    if (!(oDsListofFiles != null && oDsListofFiles.Tables.Count > 0 && oDsListofFiles.Tables[0].Rows.Count > 0))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2147"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // The filled DataSet is handed to the dialog by ref; the dialog is modal, so
                    // this handler waits until it closes.
                    Document.frmPendingReplRequests oReplReqFrm = new frmPendingReplRequests(ref oDsListofFiles, ref oTools);
                    oReplReqFrm.ShowDialog();
                }
                else
                {
                    // Falls back to a standard message when ReplicationPending failed without an
                    // error text.
                    if (!(sErr.Length > 0)) sErr = WMsg.MsgManager.GetMessage("M_5979");
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); // Param1:Details of exception,Param2:Short description for log,Param3:Module,Param4:Project.

                }
                catch { }
            }

            finally
            {
                sErr = string.Empty;
                oWSecurity = null;
            }
        }

        /// <summary>
        /// Picks the default client comment genealogy; unlike the correspondence handlers, any
        /// chosen node is accepted without a DP_LEVEL_DOC check.
        /// </summary>
        private void btnBrowseClientCommentGeno_Click(object sender, EventArgs e)
        {
            try
            {
                int iSelGenoKey = 0;
                DataTable dtGenealogy = new DataTable();
                string sPath = string.Empty;
                string sOutputText = string.Empty;
                string[] osqls = new string[1];
                DataSet dsGeno = new DataSet();
                string sErrormsg = string.Empty;

                Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
                if (this.txtClientComment_GEN.Tag != null && oTools.ConvertToInt(this.txtClientComment_GEN.Tag.ToString()) > 0)
                    iSelGenoKey = oTools.ConvertToInt(this.txtClientComment_GEN.Tag.ToString());

                if (oSearch.Get_Genealogy(Shared.Enumerators.Objects.Document, ref iSelGenoKey, ref dtGenealogy, ref sPath, false) == 1)
                {
                    this.txtClientComment_GEN.Tag = iSelGenoKey;
                    // Takes the first genealogy row matching the chosen key for the display
                    // string.
                    this.txtClientComment_GEN.Text = dtGenealogy.Select("GENO_KEY=" + iSelGenoKey.ToString())[0]["GENEALOGY_STRING"].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); // Param1:Details of exception,Param2:Short description for log,Param3:Module,Param4:Project.

                }
                catch { }
            }
        }

        /// <summary>
        /// Clears the client comment genealogy; an empty Tag is saved as 0.
        /// </summary>
        private void btnClearClientCommentGeno_Click(object sender, EventArgs e)
        {
            try
            {
                txtClientComment_GEN.Text = "";
                txtClientComment_GEN.Tag = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); // Param1:Details of exception,Param2:Short description for log,Param3:Module,Param4:Project.

                }
                catch { }
            }
        }

        private void txtUnivDriveLetter_TextChanged(object sender, EventArgs e)
        {
            try
            {
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "txtUnivDriveLetter_TextChanged", this.Name, "Document");
                }
                catch { }
            }

        }

        /// <summary>
        /// Opens the wrench drive path configuration dialog modally with the shared tools object.
        /// </summary>
        private void btnConfigurePath_Click(object sender, EventArgs e)
        {
            try
            {
                Utilities.WrenchDrivePathConfiguration frmPath = new Utilities.WrenchDrivePathConfiguration(ref oTools );
                frmPath.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnConfigurePath_Click", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the stamping configuration dialog modally; any exception propagates out of the
        /// handler.
        /// </summary>
        private void btnConfigureStamp_Click(object sender, EventArgs e)
        {
            Utilities.frmStampingConfiguration frmUendFileStampConfiguration = new Utilities.frmStampingConfiguration(ref oTools);
            frmUendFileStampConfiguration.ShowDialog();
        }

        /// <summary>
        /// Picks the default squad-check comment genealogy the same way as the client comment
        /// picker, with no DP_LEVEL_DOC check.
        /// </summary>
        private void btnDef_SQC_Gen_Click(object sender, EventArgs e)
        {
            try
            {
                int iSelGenoKey = 0;
                DataTable dtGenealogy = new DataTable();
                string sPath = string.Empty;
                string sOutputText = string.Empty;
                string[] osqls = new string[1];
                DataSet dsGeno = new DataSet();
                string sErrormsg = string.Empty;

                Search.CommomSearch oSearch = new Search.CommomSearch(ref oTools);
                if (this.txtSQC_GEN.Tag != null && oTools.ConvertToInt(this.txtSQC_GEN.Tag.ToString()) > 0)
                    iSelGenoKey = oTools.ConvertToInt(this.txtSQC_GEN.Tag.ToString());

                if (oSearch.Get_Genealogy(Shared.Enumerators.Objects.Document, ref iSelGenoKey, ref dtGenealogy, ref sPath, false) == 1)
                {
                    this.txtSQC_GEN.Tag = iSelGenoKey;
                    this.txtSQC_GEN.Text = dtGenealogy.Select("GENO_KEY=" + iSelGenoKey.ToString())[0]["GENEALOGY_STRING"].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); // Param1:Details of exception,Param2:Short description for log,Param3:Module,Param4:Project.

                }
                catch { }
            }
        }

        /// <summary>
        /// Clears the squad-check genealogy; an empty Tag is saved as 0.
        /// </summary>
        private void btnRem_Def_SQC_Gen_Click(object sender, EventArgs e)
        {
            try
            {
                txtSQC_GEN.Text = "";
                txtSQC_GEN.Tag = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); // Param1:Details of exception,Param2:Short description for log,Param3:Module,Param4:Project.

                }
                catch { }
            }
        }

        private void label31_Click(object sender, EventArgs e)
        {

        }

        private void txtSQC_GEN_TextChanged(object sender, EventArgs e)
        {

        }

        private void lblStampConfiguration_Click(object sender, EventArgs e)
        {

        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void txtClientComment_GEN_TextChanged(object sender, EventArgs e)
        {

        }

        private void lblReplicationMsg_Click(object sender, EventArgs e)
        {

        }

        private void txtCorrespondencename_TextChanged(object sender, EventArgs e)
        {

        }

        private void label38_Click(object sender, EventArgs e)
        {

        }

        private void txtDocRevSeries_TextChanged(object sender, EventArgs e)
        {

        }

        private void lblDocRevSerires_Click(object sender, EventArgs e)
        {

        }

        private void cboCorrNumTmpl_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void nudChunkSize_ValueChanged(object sender, EventArgs e)
        {

        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void lblConfigurePath_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the restricted file types dialog modally, centred on the screen.
        /// </summary>
        private void lnbRestrictedFileTypes_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                frmResrictedFileTypes frmResrictedFileTypes = new frmResrictedFileTypes(ref oTools);
                frmResrictedFileTypes.StartPosition = FormStartPosition.CenterScreen;
                frmResrictedFileTypes.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); // Param1:Details of exception,Param2:Short description for log,Param3:Module,Param4:Project.

                }
                catch { }
            }
        }

        /// <summary>
        /// Container for designer components, disposed with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base Form
        /// release its own resources.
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
        /// Creates and lays out the controls, taking text and positions from the form's resources.
        /// The defaults set here are what a control shows when the loading code leaves it
        /// untouched: publishing, old versions and minor-first-revision start checked, and
        /// nudChunkSize runs from 10 to 10000 starting at 100. It also wires the event handlers,
        /// and gives btnReplicate and btnConfigureAutoCADXrefs a DialogResult of Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDocumentSettings));
            this.panel1 = new System.Windows.Forms.Panel();
            this.cboSpecterAuto = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ChkRefDocLatestVer = new System.Windows.Forms.CheckBox();
            this.chkManageAutoTaskLink = new System.Windows.Forms.CheckBox();
            this.chkLimitDocVisibility = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label38 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnWrenchClear = new System.Windows.Forms.Button();
            this.btnCorrespondenceWrench = new System.Windows.Forms.Button();
            this.txtCorrespondenceWrench = new System.Windows.Forms.TextBox();
            this.chkRetainASC = new System.Windows.Forms.CheckBox();
            this.çhkMatchTskGenoINAutolink = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.nudVersion = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.nudRevision = new System.Windows.Forms.NumericUpDown();
            this.chkUseMinorForFirstRevOnly = new System.Windows.Forms.CheckBox();
            this.chkHideRevisionRequired = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnRem_Def_SQC_Gen = new System.Windows.Forms.Button();
            this.btnDef_SQC_Gen = new System.Windows.Forms.Button();
            this.txtSQC_GEN = new System.Windows.Forms.TextBox();
            this.chkAllowDuplicateFileName = new System.Windows.Forms.CheckBox();
            this.chkWaterMarkForSpecters = new System.Windows.Forms.CheckBox();
            this.btnConfigureStamp = new System.Windows.Forms.Button();
            this.lblStampConfiguration = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnClearClientCommentGeno = new System.Windows.Forms.Button();
            this.btnBrowseClientCommentGeno = new System.Windows.Forms.Button();
            this.txtClientComment_GEN = new System.Windows.Forms.TextBox();
            this.chkSheetno_INR_OnSameDocNo = new System.Windows.Forms.CheckBox();
            this.chkPromptMailChoice = new System.Windows.Forms.CheckBox();
            this.chkCheckOutSourcePath = new System.Windows.Forms.CheckBox();
            this.chkPermenantRemoveFile = new System.Windows.Forms.CheckBox();
            this.chkUploadMgr = new System.Windows.Forms.CheckBox();
            this.chkCopyOutChild = new System.Windows.Forms.CheckBox();
            this.chkAllwStatusIndpndntLCS = new System.Windows.Forms.CheckBox();
            this.chkPrsrvTransReleasdVesion = new System.Windows.Forms.CheckBox();
            this.btnReplicate = new System.Windows.Forms.Button();
            this.lblReplicationMsg = new System.Windows.Forms.Label();
            this.chkAllowPublishedOldVersions = new System.Windows.Forms.CheckBox();
            this.chkDelFilOnAddition = new System.Windows.Forms.CheckBox();
            this.chkDelFilOnCheckIn = new System.Windows.Forms.CheckBox();
            this.chkEnable_Publishing = new System.Windows.Forms.CheckBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnCorrespondence = new System.Windows.Forms.Button();
            this.txtCorrespondencename = new System.Windows.Forms.TextBox();
            this.cmdDocRevSeries = new System.Windows.Forms.Button();
            this.txtDocRevSeries = new System.Windows.Forms.TextBox();
            this.lblDocRevSerires = new System.Windows.Forms.Label();
            this.cboCorrNumTmpl = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.chkClearReset = new System.Windows.Forms.CheckBox();
            this.chkAutonumberingDOC = new System.Windows.Forms.CheckBox();
            this.chkCheckList = new System.Windows.Forms.CheckBox();
            this.nudChunkSize = new System.Windows.Forms.NumericUpDown();
            this.label31 = new System.Windows.Forms.Label();
            this.btnConfigureAutoCADXrefs = new System.Windows.Forms.Button();
            this.lblConfigurePath = new System.Windows.Forms.Label();
            this.chkAllowProjectWiseRevNoMapping = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lnbRestrictedFileTypes = new System.Windows.Forms.LinkLabel();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRevision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudChunkSize)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cboSpecterAuto);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.ChkRefDocLatestVer);
            this.panel1.Controls.Add(this.chkManageAutoTaskLink);
            this.panel1.Controls.Add(this.chkLimitDocVisibility);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.btnWrenchClear);
            this.panel1.Controls.Add(this.btnCorrespondenceWrench);
            this.panel1.Controls.Add(this.txtCorrespondenceWrench);
            this.panel1.Controls.Add(this.chkRetainASC);
            this.panel1.Controls.Add(this.çhkMatchTskGenoINAutolink);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.btnRem_Def_SQC_Gen);
            this.panel1.Controls.Add(this.btnDef_SQC_Gen);
            this.panel1.Controls.Add(this.txtSQC_GEN);
            this.panel1.Controls.Add(this.chkAllowDuplicateFileName);
            this.panel1.Controls.Add(this.chkWaterMarkForSpecters);
            this.panel1.Controls.Add(this.btnConfigureStamp);
            this.panel1.Controls.Add(this.lblStampConfiguration);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btnClearClientCommentGeno);
            this.panel1.Controls.Add(this.btnBrowseClientCommentGeno);
            this.panel1.Controls.Add(this.txtClientComment_GEN);
            this.panel1.Controls.Add(this.chkSheetno_INR_OnSameDocNo);
            this.panel1.Controls.Add(this.chkPromptMailChoice);
            this.panel1.Controls.Add(this.chkCheckOutSourcePath);
            this.panel1.Controls.Add(this.chkPermenantRemoveFile);
            this.panel1.Controls.Add(this.chkUploadMgr);
            this.panel1.Controls.Add(this.chkCopyOutChild);
            this.panel1.Controls.Add(this.chkAllwStatusIndpndntLCS);
            this.panel1.Controls.Add(this.chkPrsrvTransReleasdVesion);
            this.panel1.Controls.Add(this.btnReplicate);
            this.panel1.Controls.Add(this.lblReplicationMsg);
            this.panel1.Controls.Add(this.chkAllowPublishedOldVersions);
            this.panel1.Controls.Add(this.chkDelFilOnAddition);
            this.panel1.Controls.Add(this.chkDelFilOnCheckIn);
            this.panel1.Controls.Add(this.chkEnable_Publishing);
            this.panel1.Controls.Add(this.btnClear);
            this.panel1.Controls.Add(this.btnCorrespondence);
            this.panel1.Controls.Add(this.txtCorrespondencename);
            this.panel1.Controls.Add(this.cmdDocRevSeries);
            this.panel1.Controls.Add(this.txtDocRevSeries);
            this.panel1.Controls.Add(this.lblDocRevSerires);
            this.panel1.Controls.Add(this.cboCorrNumTmpl);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.chkClearReset);
            this.panel1.Controls.Add(this.chkAutonumberingDOC);
            this.panel1.Controls.Add(this.chkCheckList);
            this.panel1.Controls.Add(this.nudChunkSize);
            this.panel1.Controls.Add(this.label31);
            this.panel1.Controls.Add(this.btnConfigureAutoCADXrefs);
            this.panel1.Controls.Add(this.lblConfigurePath);
            this.panel1.Controls.Add(this.chkAllowProjectWiseRevNoMapping);
            this.panel1.Controls.Add(this.label5);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // cboSpecterAuto
            // 
            this.cboSpecterAuto.DisplayMember = "DESCRIPTION";
            this.cboSpecterAuto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSpecterAuto.FormattingEnabled = true;
            resources.ApplyResources(this.cboSpecterAuto, "cboSpecterAuto");
            this.cboSpecterAuto.Name = "cboSpecterAuto";
            this.cboSpecterAuto.ValueMember = "SPECTER_FILENAME_LOGIC";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // ChkRefDocLatestVer
            // 
            resources.ApplyResources(this.ChkRefDocLatestVer, "ChkRefDocLatestVer");
            this.ChkRefDocLatestVer.Name = "ChkRefDocLatestVer";
            // 
            // chkManageAutoTaskLink
            // 
            resources.ApplyResources(this.chkManageAutoTaskLink, "chkManageAutoTaskLink");
            this.chkManageAutoTaskLink.Name = "chkManageAutoTaskLink";
            this.chkManageAutoTaskLink.UseVisualStyleBackColor = true;
            // 
            // chkLimitDocVisibility
            // 
            resources.ApplyResources(this.chkLimitDocVisibility, "chkLimitDocVisibility");
            this.chkLimitDocVisibility.Name = "chkLimitDocVisibility";
            this.chkLimitDocVisibility.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label38);
            this.groupBox2.Controls.Add(this.label4);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label38
            // 
            resources.ApplyResources(this.label38, "label38");
            this.label38.Name = "label38";
            this.label38.Click += new System.EventHandler(this.label38_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // btnWrenchClear
            // 
            resources.ApplyResources(this.btnWrenchClear, "btnWrenchClear");
            this.btnWrenchClear.Name = "btnWrenchClear";
            this.btnWrenchClear.Click += new System.EventHandler(this.btnWrenchClear_Click);
            // 
            // btnCorrespondenceWrench
            // 
            resources.ApplyResources(this.btnCorrespondenceWrench, "btnCorrespondenceWrench");
            this.btnCorrespondenceWrench.Name = "btnCorrespondenceWrench";
            this.btnCorrespondenceWrench.Click += new System.EventHandler(this.btnCorrespondenceWrench_Click);
            // 
            // txtCorrespondenceWrench
            // 
            resources.ApplyResources(this.txtCorrespondenceWrench, "txtCorrespondenceWrench");
            this.txtCorrespondenceWrench.Name = "txtCorrespondenceWrench";
            this.txtCorrespondenceWrench.ReadOnly = true;
            // 
            // chkRetainASC
            // 
            resources.ApplyResources(this.chkRetainASC, "chkRetainASC");
            this.chkRetainASC.Name = "chkRetainASC";
            this.chkRetainASC.UseVisualStyleBackColor = true;
            // 
            // çhkMatchTskGenoINAutolink
            // 
            resources.ApplyResources(this.çhkMatchTskGenoINAutolink, "çhkMatchTskGenoINAutolink");
            this.çhkMatchTskGenoINAutolink.Name = "çhkMatchTskGenoINAutolink";
            this.çhkMatchTskGenoINAutolink.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.nudVersion);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.nudRevision);
            this.groupBox1.Controls.Add(this.chkUseMinorForFirstRevOnly);
            this.groupBox1.Controls.Add(this.chkHideRevisionRequired);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // nudVersion
            // 
            resources.ApplyResources(this.nudVersion, "nudVersion");
            this.nudVersion.Name = "nudVersion";
            this.nudVersion.Validating += new System.ComponentModel.CancelEventHandler(this.nudVersion_Validating);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // nudRevision
            // 
            resources.ApplyResources(this.nudRevision, "nudRevision");
            this.nudRevision.Name = "nudRevision";
            this.nudRevision.Validating += new System.ComponentModel.CancelEventHandler(this.nudRevision_Validating);
            // 
            // chkUseMinorForFirstRevOnly
            // 
            resources.ApplyResources(this.chkUseMinorForFirstRevOnly, "chkUseMinorForFirstRevOnly");
            this.chkUseMinorForFirstRevOnly.Checked = true;
            this.chkUseMinorForFirstRevOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUseMinorForFirstRevOnly.Name = "chkUseMinorForFirstRevOnly";
            this.chkUseMinorForFirstRevOnly.UseVisualStyleBackColor = true;
            // 
            // chkHideRevisionRequired
            // 
            resources.ApplyResources(this.chkHideRevisionRequired, "chkHideRevisionRequired");
            this.chkHideRevisionRequired.Name = "chkHideRevisionRequired";
            this.chkHideRevisionRequired.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // btnRem_Def_SQC_Gen
            // 
            resources.ApplyResources(this.btnRem_Def_SQC_Gen, "btnRem_Def_SQC_Gen");
            this.btnRem_Def_SQC_Gen.Name = "btnRem_Def_SQC_Gen";
            this.btnRem_Def_SQC_Gen.Click += new System.EventHandler(this.btnRem_Def_SQC_Gen_Click);
            // 
            // btnDef_SQC_Gen
            // 
            resources.ApplyResources(this.btnDef_SQC_Gen, "btnDef_SQC_Gen");
            this.btnDef_SQC_Gen.Name = "btnDef_SQC_Gen";
            this.btnDef_SQC_Gen.Click += new System.EventHandler(this.btnDef_SQC_Gen_Click);
            // 
            // txtSQC_GEN
            // 
            resources.ApplyResources(this.txtSQC_GEN, "txtSQC_GEN");
            this.txtSQC_GEN.Name = "txtSQC_GEN";
            this.txtSQC_GEN.ReadOnly = true;
            this.txtSQC_GEN.TextChanged += new System.EventHandler(this.txtSQC_GEN_TextChanged);
            // 
            // chkAllowDuplicateFileName
            // 
            resources.ApplyResources(this.chkAllowDuplicateFileName, "chkAllowDuplicateFileName");
            this.chkAllowDuplicateFileName.Name = "chkAllowDuplicateFileName";
            this.chkAllowDuplicateFileName.UseVisualStyleBackColor = true;
            // 
            // chkWaterMarkForSpecters
            // 
            resources.ApplyResources(this.chkWaterMarkForSpecters, "chkWaterMarkForSpecters");
            this.chkWaterMarkForSpecters.Name = "chkWaterMarkForSpecters";
            this.chkWaterMarkForSpecters.UseVisualStyleBackColor = true;
            // 
            // btnConfigureStamp
            // 
            resources.ApplyResources(this.btnConfigureStamp, "btnConfigureStamp");
            this.btnConfigureStamp.Name = "btnConfigureStamp";
            this.btnConfigureStamp.UseVisualStyleBackColor = true;
            this.btnConfigureStamp.Click += new System.EventHandler(this.btnConfigureStamp_Click);
            // 
            // lblStampConfiguration
            // 
            resources.ApplyResources(this.lblStampConfiguration, "lblStampConfiguration");
            this.lblStampConfiguration.Name = "lblStampConfiguration";
            this.lblStampConfiguration.Click += new System.EventHandler(this.lblStampConfiguration_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // btnClearClientCommentGeno
            // 
            resources.ApplyResources(this.btnClearClientCommentGeno, "btnClearClientCommentGeno");
            this.btnClearClientCommentGeno.Name = "btnClearClientCommentGeno";
            this.btnClearClientCommentGeno.Click += new System.EventHandler(this.btnClearClientCommentGeno_Click);
            // 
            // btnBrowseClientCommentGeno
            // 
            resources.ApplyResources(this.btnBrowseClientCommentGeno, "btnBrowseClientCommentGeno");
            this.btnBrowseClientCommentGeno.Name = "btnBrowseClientCommentGeno";
            this.btnBrowseClientCommentGeno.Click += new System.EventHandler(this.btnBrowseClientCommentGeno_Click);
            // 
            // txtClientComment_GEN
            // 
            resources.ApplyResources(this.txtClientComment_GEN, "txtClientComment_GEN");
            this.txtClientComment_GEN.Name = "txtClientComment_GEN";
            this.txtClientComment_GEN.ReadOnly = true;
            this.txtClientComment_GEN.TextChanged += new System.EventHandler(this.txtClientComment_GEN_TextChanged);
            // 
            // chkSheetno_INR_OnSameDocNo
            // 
            resources.ApplyResources(this.chkSheetno_INR_OnSameDocNo, "chkSheetno_INR_OnSameDocNo");
            this.chkSheetno_INR_OnSameDocNo.Name = "chkSheetno_INR_OnSameDocNo";
            this.chkSheetno_INR_OnSameDocNo.UseVisualStyleBackColor = true;
            // 
            // chkPromptMailChoice
            // 
            resources.ApplyResources(this.chkPromptMailChoice, "chkPromptMailChoice");
            this.chkPromptMailChoice.Name = "chkPromptMailChoice";
            this.chkPromptMailChoice.UseVisualStyleBackColor = true;
            // 
            // chkCheckOutSourcePath
            // 
            resources.ApplyResources(this.chkCheckOutSourcePath, "chkCheckOutSourcePath");
            this.chkCheckOutSourcePath.Name = "chkCheckOutSourcePath";
            this.chkCheckOutSourcePath.UseVisualStyleBackColor = true;
            // 
            // chkPermenantRemoveFile
            // 
            resources.ApplyResources(this.chkPermenantRemoveFile, "chkPermenantRemoveFile");
            this.chkPermenantRemoveFile.Name = "chkPermenantRemoveFile";
            this.chkPermenantRemoveFile.UseVisualStyleBackColor = true;
            // 
            // chkUploadMgr
            // 
            resources.ApplyResources(this.chkUploadMgr, "chkUploadMgr");
            this.chkUploadMgr.Name = "chkUploadMgr";
            this.chkUploadMgr.UseVisualStyleBackColor = true;
            // 
            // chkCopyOutChild
            // 
            resources.ApplyResources(this.chkCopyOutChild, "chkCopyOutChild");
            this.chkCopyOutChild.Name = "chkCopyOutChild";
            // 
            // chkAllwStatusIndpndntLCS
            // 
            resources.ApplyResources(this.chkAllwStatusIndpndntLCS, "chkAllwStatusIndpndntLCS");
            this.chkAllwStatusIndpndntLCS.Name = "chkAllwStatusIndpndntLCS";
            // 
            // chkPrsrvTransReleasdVesion
            // 
            resources.ApplyResources(this.chkPrsrvTransReleasdVesion, "chkPrsrvTransReleasdVesion");
            this.chkPrsrvTransReleasdVesion.Name = "chkPrsrvTransReleasdVesion";
            // 
            // btnReplicate
            // 
            this.btnReplicate.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnReplicate, "btnReplicate");
            this.btnReplicate.Name = "btnReplicate";
            this.btnReplicate.Click += new System.EventHandler(this.btnReplicate_Click);
            // 
            // lblReplicationMsg
            // 
            resources.ApplyResources(this.lblReplicationMsg, "lblReplicationMsg");
            this.lblReplicationMsg.Name = "lblReplicationMsg";
            this.lblReplicationMsg.Click += new System.EventHandler(this.lblReplicationMsg_Click);
            // 
            // chkAllowPublishedOldVersions
            // 
            resources.ApplyResources(this.chkAllowPublishedOldVersions, "chkAllowPublishedOldVersions");
            this.chkAllowPublishedOldVersions.Checked = true;
            this.chkAllowPublishedOldVersions.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAllowPublishedOldVersions.Name = "chkAllowPublishedOldVersions";
            this.chkAllowPublishedOldVersions.UseVisualStyleBackColor = true;
            // 
            // chkDelFilOnAddition
            // 
            resources.ApplyResources(this.chkDelFilOnAddition, "chkDelFilOnAddition");
            this.chkDelFilOnAddition.Name = "chkDelFilOnAddition";
            // 
            // chkDelFilOnCheckIn
            // 
            resources.ApplyResources(this.chkDelFilOnCheckIn, "chkDelFilOnCheckIn");
            this.chkDelFilOnCheckIn.Name = "chkDelFilOnCheckIn";
            // 
            // chkEnable_Publishing
            // 
            resources.ApplyResources(this.chkEnable_Publishing, "chkEnable_Publishing");
            this.chkEnable_Publishing.Checked = true;
            this.chkEnable_Publishing.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEnable_Publishing.Name = "chkEnable_Publishing";
            this.chkEnable_Publishing.UseVisualStyleBackColor = true;
            this.chkEnable_Publishing.Click += new System.EventHandler(this.chkEnable_Publishing_Click);
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnCorrespondence
            // 
            resources.ApplyResources(this.btnCorrespondence, "btnCorrespondence");
            this.btnCorrespondence.Name = "btnCorrespondence";
            this.btnCorrespondence.Click += new System.EventHandler(this.btnCorrespondence_Click);
            // 
            // txtCorrespondencename
            // 
            resources.ApplyResources(this.txtCorrespondencename, "txtCorrespondencename");
            this.txtCorrespondencename.Name = "txtCorrespondencename";
            this.txtCorrespondencename.ReadOnly = true;
            this.txtCorrespondencename.TextChanged += new System.EventHandler(this.txtCorrespondencename_TextChanged);
            // 
            // cmdDocRevSeries
            // 
            resources.ApplyResources(this.cmdDocRevSeries, "cmdDocRevSeries");
            this.cmdDocRevSeries.Name = "cmdDocRevSeries";
            this.cmdDocRevSeries.UseVisualStyleBackColor = true;
            this.cmdDocRevSeries.Click += new System.EventHandler(this.cmdDocRevSeries_Click);
            // 
            // txtDocRevSeries
            // 
            resources.ApplyResources(this.txtDocRevSeries, "txtDocRevSeries");
            this.txtDocRevSeries.Name = "txtDocRevSeries";
            this.txtDocRevSeries.ReadOnly = true;
            this.txtDocRevSeries.TextChanged += new System.EventHandler(this.txtDocRevSeries_TextChanged);
            // 
            // lblDocRevSerires
            // 
            resources.ApplyResources(this.lblDocRevSerires, "lblDocRevSerires");
            this.lblDocRevSerires.Name = "lblDocRevSerires";
            this.lblDocRevSerires.Click += new System.EventHandler(this.lblDocRevSerires_Click);
            // 
            // cboCorrNumTmpl
            // 
            this.cboCorrNumTmpl.DisplayMember = "TMPL_CODE";
            this.cboCorrNumTmpl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCorrNumTmpl.FormattingEnabled = true;
            resources.ApplyResources(this.cboCorrNumTmpl, "cboCorrNumTmpl");
            this.cboCorrNumTmpl.Name = "cboCorrNumTmpl";
            this.cboCorrNumTmpl.ValueMember = "TMPL_ID";
            this.cboCorrNumTmpl.SelectedIndexChanged += new System.EventHandler(this.cboCorrNumTmpl_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label3.Click += new System.EventHandler(this.label3_Click);
            // 
            // chkClearReset
            // 
            resources.ApplyResources(this.chkClearReset, "chkClearReset");
            this.chkClearReset.Name = "chkClearReset";
            this.chkClearReset.UseVisualStyleBackColor = true;
            // 
            // chkAutonumberingDOC
            // 
            resources.ApplyResources(this.chkAutonumberingDOC, "chkAutonumberingDOC");
            this.chkAutonumberingDOC.Name = "chkAutonumberingDOC";
            // 
            // chkCheckList
            // 
            resources.ApplyResources(this.chkCheckList, "chkCheckList");
            this.chkCheckList.Name = "chkCheckList";
            // 
            // nudChunkSize
            // 
            resources.ApplyResources(this.nudChunkSize, "nudChunkSize");
            this.nudChunkSize.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudChunkSize.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudChunkSize.Name = "nudChunkSize";
            this.nudChunkSize.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudChunkSize.ValueChanged += new System.EventHandler(this.nudChunkSize_ValueChanged);
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            this.label31.Click += new System.EventHandler(this.label31_Click);
            // 
            // btnConfigureAutoCADXrefs
            // 
            this.btnConfigureAutoCADXrefs.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnConfigureAutoCADXrefs, "btnConfigureAutoCADXrefs");
            this.btnConfigureAutoCADXrefs.Name = "btnConfigureAutoCADXrefs";
            this.btnConfigureAutoCADXrefs.Click += new System.EventHandler(this.btnConfigureAutoCADXrefs_Click);
            // 
            // lblConfigurePath
            // 
            resources.ApplyResources(this.lblConfigurePath, "lblConfigurePath");
            this.lblConfigurePath.Name = "lblConfigurePath";
            this.lblConfigurePath.Click += new System.EventHandler(this.lblConfigurePath_Click);
            // 
            // chkAllowProjectWiseRevNoMapping
            // 
            resources.ApplyResources(this.chkAllowProjectWiseRevNoMapping, "chkAllowProjectWiseRevNoMapping");
            this.chkAllowProjectWiseRevNoMapping.Name = "chkAllowProjectWiseRevNoMapping";
            this.chkAllowProjectWiseRevNoMapping.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // lnbRestrictedFileTypes
            // 
            resources.ApplyResources(this.lnbRestrictedFileTypes, "lnbRestrictedFileTypes");
            this.lnbRestrictedFileTypes.Name = "lnbRestrictedFileTypes";
            this.lnbRestrictedFileTypes.TabStop = true;
            this.lnbRestrictedFileTypes.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnbRestrictedFileTypes_LinkClicked);
            // 
            // frmDocumentSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lnbRestrictedFileTypes);
            this.Controls.Add(this.panel1);
            this.Name = "frmDocumentSettings";
            this.Load += new System.EventHandler(this.frmDocumentSettings_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRevision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudChunkSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Bound to the template list with a -1 blank entry; its SelectedValue is saved as
        /// CORR_NUM_TEMPLATE.
        /// </summary>
        private System.Windows.Forms.ComboBox cboCorrNumTmpl;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkClearReset;
        private System.Windows.Forms.CheckBox chkAutonumberingDOC;
        private System.Windows.Forms.CheckBox chkCheckList;
        /// <summary>
        /// Limited to 10 through 10000 in the designer; a stored chunk size outside that range
        /// stops loading when assigned.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudChunkSize;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Button btnConfigureAutoCADXrefs;
        private System.Windows.Forms.Label lblConfigurePath;
        private System.Windows.Forms.CheckBox chkUseMinorForFirstRevOnly;
        private System.Windows.Forms.CheckBox chkAllowProjectWiseRevNoMapping;
        private System.Windows.Forms.NumericUpDown nudRevision;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Has a Validating handler with an empty body, and its value is neither loaded nor saved
        /// in this file.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudVersion;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button cmdDocRevSeries;
        /// <summary>
        /// Tag holds the revision series id, or null, which is saved as SQL NULL; Text holds the
        /// series description and is also tested when saving.
        /// </summary>
        private System.Windows.Forms.TextBox txtDocRevSeries;
        private System.Windows.Forms.Label lblDocRevSerires;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnCorrespondence;
        /// <summary>
        /// Tag holds the correspondence genealogy key as text, int or empty string depending on how
        /// it was last set; Text holds the genealogy string.
        /// </summary>
        private System.Windows.Forms.TextBox txtCorrespondencename;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.CheckBox chkEnable_Publishing;
        /// <summary>
        /// Loaded from and saved to DEL_LOC_FILES_ON_CHECK_IN and ON_ADDING_DELETE_LOCAL_FILE.
        /// </summary>
        private System.Windows.Forms.CheckBox chkDelFilOnAddition;
        /// <summary>
        /// Loaded from and saved to DEL_LOC_FILES_ON_ADD and LOCAL_FILE_DELETION.
        /// </summary>
        private System.Windows.Forms.CheckBox chkDelFilOnCheckIn;
        /// <summary>
        /// Forced checked and disabled whenever publishing is unchecked.
        /// </summary>
        private System.Windows.Forms.CheckBox chkAllowPublishedOldVersions;
        /// <summary>
        /// Disabled on load for users without administrator access.
        /// </summary>
        private System.Windows.Forms.Button btnReplicate;
        private System.Windows.Forms.Label lblReplicationMsg;
        private System.Windows.Forms.CheckBox chkPrsrvTransReleasdVesion;
        private System.Windows.Forms.CheckBox chkAllwStatusIndpndntLCS;
        private System.Windows.Forms.CheckBox chkCopyOutChild;
        private System.Windows.Forms.CheckBox chkUploadMgr;
        private System.Windows.Forms.CheckBox chkPermenantRemoveFile;
        private System.Windows.Forms.CheckBox chkCheckOutSourcePath;
        private System.Windows.Forms.CheckBox chkPromptMailChoice;
        private System.Windows.Forms.CheckBox chkSheetno_INR_OnSameDocNo;
        private System.Windows.Forms.Button btnClearClientCommentGeno;
        private System.Windows.Forms.Button btnBrowseClientCommentGeno;
        /// <summary>
        /// Tag holds the client comment genealogy key; Text holds its display string.
        /// </summary>
        private System.Windows.Forms.TextBox txtClientComment_GEN;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnConfigureStamp;
        private System.Windows.Forms.Label lblStampConfiguration;
        private System.Windows.Forms.CheckBox chkWaterMarkForSpecters;
        private System.Windows.Forms.CheckBox chkAllowDuplicateFileName;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnRem_Def_SQC_Gen;
        private System.Windows.Forms.Button btnDef_SQC_Gen;
        /// <summary>
        /// Tag holds the squad-check comment genealogy key; Text holds its display string.
        /// </summary>
        private System.Windows.Forms.TextBox txtSQC_GEN;
        private System.Windows.Forms.CheckBox çhkMatchTskGenoINAutolink;
        /// <summary>
        /// Stored inverted: checked is saved as CLEAR_CUST_WS_DET_ON_REV 0.
        /// </summary>
        private System.Windows.Forms.CheckBox chkRetainASC;
        private System.Windows.Forms.CheckBox chkHideRevisionRequired;
        private System.Windows.Forms.Button btnWrenchClear;
        private System.Windows.Forms.Button btnCorrespondenceWrench;
        /// <summary>
        /// Tag holds the wrench correspondence genealogy key; Text holds its display string.
        /// </summary>
        private System.Windows.Forms.TextBox txtCorrespondenceWrench;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox chkLimitDocVisibility;
        private System.Windows.Forms.LinkLabel lnbRestrictedFileTypes;
        private System.Windows.Forms.CheckBox chkManageAutoTaskLink;
        private System.Windows.Forms.CheckBox ChkRefDocLatestVer;
        /// <summary>
        /// Bound to the three file-name options built while loading; its SelectedValue is written
        /// as SPECTER_FILENAME_LOGIC.
        /// </summary>
        private System.Windows.Forms.ComboBox cboSpecterAuto;
        private System.Windows.Forms.Label label6;
    }
}
