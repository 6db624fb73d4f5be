/*
 * Runs a dialog where the user picks how file names are matched: a basic mode with one choice from
 * cmbBasic, or an advanced mode whose rules are rows of an in-memory table edited in the
 * gvAdvanced grid. Load uses bWorkSpace_NoOptns to decide which split-container panel to show,
 * fills cmbBasic for bulk attach and builds the empty rules table through LaodNumberingDataset.
 * After that, the radio buttons swap panels and resize the form from heights captured at Load.
 * Changing a row's object or focus refills the shared rpiPropertiesCombo list, and Preview sends
 * the rules plus a sample file name to DocumentTools. OK and Exit set the public results and a
 * close code that FormClosed turns into bFormClose.
 */
#region Namespace

using System;
using System.Data;
using System.Windows.Forms;

#endregion

namespace Document
{
    public partial class frmAdvanceNumberingOption : Form
    {
        #region Private Variables

        /// <summary>
        /// Shared tools object from the caller. It provides the application name for message boxes,
        /// error logging and CompileSQL, and it is also passed on to DocumentTools and
        /// frmBulkAttachSpector.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Row handles selected in gvAdvanced, captured by PropertySelectionView each time the
        /// focused row changes.
        /// </summary>
        private int[] oSelectedRow;
        /// <summary>
        /// Data rows behind oSelectedRow. Only index 0 is ever filled, and it is the row whose
        /// CONDITION and OBJECT decide the property list.
        /// </summary>
        private DataRow[] oSelectedDataRows;
        /// <summary>
        /// Result of the last preview, one row per extracted property with PROPERTY and VALUE
        /// columns bound to grdSample. It is replaced on each preview and cleared when the user
        /// returns to basic mode.
        /// </summary>
        private DataSet oDsPropertyValue;
        /// <summary>
        /// Chosen by the second constructor. When it is 1, Load trims the object editor rpiObject
        /// down to its first two entries; any other value leaves the designer list as it is.
        /// </summary>
        private int iLoadingType = 0;
        /// <summary>
        /// Close code: -1 until a button sets it, 0 after Exit and 1 after a successful OK.
        /// FormClosed reads it to set bFormClose, so closing from the title bar keeps -1 and gives
        /// false.
        /// </summary>
        private int iFormClose = -1;
        /// <summary>
        /// Set by the caller before the form is shown. It switches cmbBasic, the default object of
        /// new rules and the property lists to the bulk-attach variants, and it skips the folder
        /// prompt on OK.
        /// </summary>
        public bool bBulkAttach = false;
        private DataSet _oDsADNumbering;
        /// <summary>
        /// Backing field for bFormClose, written only in FormClosed.
        /// </summary>
        private bool _bFormClose;
        /// <summary>
        /// Child window reused by BulkAttachSpector until it is disposed.
        /// </summary>
        private frmBulkAttachSpector oBulkAttach;
        /// <summary>
        /// Form height captured at Load before any panel is collapsed. Every later height is this
        /// value minus one panel's height.
        /// </summary>
        private int iFormHeight = -1;
        /// <summary>
        /// Height of the split panel holding the basic/advanced choice, captured at Load before
        /// collapsing.
        /// </summary>
        private int iSpltPanel1Height = -1;
        /// <summary>
        /// Height of the split panel holding the rules grid and preview, captured at Load before
        /// collapsing.
        /// </summary>
        private int iSpltPanel2Height = -1;

        /// <summary>
        /// When set, Load adds a fourth basic option and relabels OK as "Search", and rdbAdvance is
        /// disabled so only basic matching can be chosen.
        /// </summary>
        public bool bExisting = false;
        /// <summary>
        /// Extra match fields for bulk attach. When bBulkAttach is set, Load and the property-list
        /// methods read Tables[0] and its CHAR_NAME column. The default new DataSet has no tables,
        /// so in that case the caller must supply one, or Load's catch reports the failure.
        /// </summary>
        public DataSet oDsCustom = new DataSet();

        #endregion

        #region Public Properties

        /// <summary>
        /// Output: the text of the basic option chosen in cmbBasic. btnOKClose_Click sets it to an
        /// empty string when advanced mode is chosen.
        /// </summary>
        public string sBasicValue
        {
            get { return (_sBasicValue); }
            set { _sBasicValue = value; }
        }

        /// <summary>
        /// Output: true when OK was pressed with rdbAdvance checked, meaning the caller should use
        /// the rules in oDsADNumbering rather than sBasicValue.
        /// </summary>
        public bool bAdvanced
        {
            get { return (_bAdvanced); }
            set { _bAdvanced = value; }
        }

        /// <summary>
        /// The advanced rules table. LaodNumberingDataset replaces it with a new empty dataset at
        /// Load and whenever advanced mode is chosen, so any value assigned before the form is
        /// shown is discarded.
        /// </summary>
        public DataSet oDsADNumbering
        {
            get { return (_oDsADNumbering); }
            set { _oDsADNumbering = value; }
        }

        /// <summary>
        /// Output: true only when the form closed through a successful OK. The caller reads it
        /// after the dialog returns to tell OK apart from a cancel.
        /// </summary>
        public bool bFormClose
        {
            get { return (_bFormClose); }
            set { _bFormClose = value; }
        }

        /// <summary>
        /// Input: when true, the basic heading panel is hidden, advanced mode is forced, OK is
        /// labelled "&amp;OK", and the folder prompt is skipped.
        /// </summary>
        public bool bWorkSpace_NoOptns
        {
            get { return (_bWorkSpace_NoOptns); }
            set { _bWorkSpace_NoOptns = value; }
        }

        /// <summary>
        /// Output: the folder chosen in the browser dialog on OK. It stays empty in bulk-attach and
        /// workspace modes, where no folder is asked for.
        /// </summary>
        public string sFilePath
        {
            get { return (_sFilePath); }
            set { _sFilePath = value; }
        }

        #endregion

        #region Property Backing Fields

        private string _sBasicValue = string.Empty;
        private bool _bAdvanced = false;
        private bool _bWorkSpace_NoOptns = false;
        private string _sFilePath = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the form with the basic options defined in the resources. iLoadingType stays 0,
        /// so the object list is not trimmed at Load.
        /// </summary>
        public frmAdvanceNumberingOption(ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        /// <summary>
        /// The caller chooses the loading type. It then replaces the resource-defined basic options
        /// with four fixed match choices. Load may replace these again when bBulkAttach is set,
        /// because the caller sets that flag after construction and before showing the form.
        /// </summary>
        public frmAdvanceNumberingOption(ref Shared.Tools roTools, int iLoading_Type)
        {
            InitializeComponent();
            oTools = roTools;
            iLoadingType = iLoading_Type;
            // Cleared first so the fixed choices replace the resource items instead of being
            // appended to them.
            cmbBasic.Items.Clear();
            cmbBasic.Items.Add("Match File Name with Extention");
            cmbBasic.Items.Add("Match File Name without Extention");
            cmbBasic.Items.Add("Match Document Number");
            cmbBasic.Items.Add("Match Client Document Number");
        }

        #endregion

        #region Form Events

        /// <summary>
        /// Sets the layout and option lists before the form appears. The order matters: panel
        /// heights are captured before a panel collapses, the combo is refilled before the rules
        /// table is built, and LoadForm runs last so its caption and radio settings win.
        /// </summary>
        private void frmAdvanceNumberingOption_Load(object sender, EventArgs e)
        {
            try
            {
                // In loading type 1, only the first two object choices may be used in a rule.
                if (iLoadingType == 1)
                {
                    if (rpiObject.Items.Count > 2)
                    {
                        // Walks backwards so that removing an item does not shift the indexes
                        // still to be visited. With 7 items, indexes 6 down to 2 are removed,
                        // leaving 0 and 1.
                        for (int i = rpiObject.Items.Count - 1; i >= 0; i--)
                        {
                            if (i > 1)
                            {
                                rpiObject.Items.RemoveAt(i);
                            }
                        }
                    }
                }

                // Workspace mode shows only the rules grid. The heights are recorded first because
                // collapsing a panel changes the panel heights read afterwards.
                if (bWorkSpace_NoOptns)
                {
                    iFormHeight = this.Height;
                    iSpltPanel1Height = spltcntrMain.Panel1.Height;
                    iSpltPanel2Height = spltcntrMain.Panel2.Height;
                    // Fixing Panel1 keeps its size constant when the form height changes, so
                    // subtracting one panel's height shrinks the form by exactly that panel.
                    spltcntrMain.FixedPanel = FixedPanel.Panel1;
                    // Example: a form 500 high with panel heights 100 and 300 becomes 400 high
                    // once the heading panel is hidden.
                    this.Height = iFormHeight - iSpltPanel1Height;
                    spltcntrMain.Panel1Collapsed = true;
                    // Checking rdbAdvance unchecks rdbBasic through the radio group, which runs
                    // rdbBasic_CheckedChanged's advanced branch. That branch enables the grid and
                    // builds a rules table.
                    rdbAdvance.Checked = true;
                }
                else
                {
                    // Normal mode starts in basic mode with the grid panel hidden. Using the
                    // example heights 500, 100 and 300, the form becomes 200 high.
                    iFormHeight = this.Height;
                    iSpltPanel1Height = spltcntrMain.Panel1.Height;
                    iSpltPanel2Height = spltcntrMain.Panel2.Height;
                    spltcntrMain.FixedPanel = FixedPanel.Panel1;
                    this.Height = iFormHeight - iSpltPanel2Height;
                    spltcntrMain.Panel2Collapsed = true;
                }
                // Bulk attach matches on document-level numbers plus any custom fields supplied in
                // oDsCustom, so the combo list is rebuilt from scratch.
                if (bBulkAttach)
                {
                    cmbBasic.Items.Clear();
                    cmbBasic.Items.Add("Document Number");
                    cmbBasic.Items.Add("Client Document Number");
                    cmbBasic.Items.Add("Vendor Document Number");
                    // Existing-document mode adds a document-plus-sheet choice and turns OK into a
                    // search action.
                    if (bExisting)
                    {
                        cmbBasic.Items.Add("Document No and Sheet No");
                        btnOKClose.Text = "Search";
                    }
                    // Each CHAR_NAME row of oDsCustom becomes one more basic option after the
                    // fixed ones, in table order.
                    for (int i = 0; i < oDsCustom.Tables[0].Rows.Count; i++)
                    {
                        cmbBasic.Items.Add(oDsCustom.Tables[0].Rows[i]["CHAR_NAME"].ToString());
                    }
                }
                // Builds a fresh, empty rules table and binds it to the grid. This replaces any
                // table made earlier by the radio handler.
                LaodNumberingDataset();
                // Runs after the bulk-attach block, so in workspace mode its "&OK" caption
                // overrides the "Search" caption set for existing documents.
                LoadForm();
                // Leaves basic matching as the only mode for an existing-document search.
                if (bExisting)
                    rdbAdvance.Enabled = false;
                // Centres the form after the height changes above, so the position reflects the
                // final size.
                this.CenterToScreen();
            }
            #region Catch

            catch (Exception ex)
            {
                // Any failure during Load is shown and logged, and the form still opens with
                // whatever layout had been applied by then.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "frmAdvanceNumberingOption_Load", this.Name, " Document"); }
                catch { }
            }

            #endregion
        }

        /// <summary>
        /// Lets the user pick a sample file. Only its name without the folder is kept, and a
        /// preview runs at once.
        /// </summary>
        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog result is not checked. A cancelled dialog leaves FileName empty,
                // which the length test below treats as no selection.
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.ShowDialog();
                dlg.Multiselect = false;
                if (dlg.FileName.Length > 0)
                {
                    // Only the file name part is kept, because matching rules work on the name
                    // alone.
                    txtFileName.Text = System.IO.Path.GetFileName(dlg.FileName);
                    previewResult();
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnSelectFile_Click", this.Name, " Document"); }
                catch { }
                if (ex.Message.Length > 0) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Appends a default rule row to the rules table. The grid shows it because the grid is
        /// bound to this table's default view.
        /// </summary>
        private void btnAADD_Click(object sender, EventArgs e)
        {
            try
            {
                // The two branches differ only in the default object and in locking the object
                // column for bulk attach.
                if (!bBulkAttach)
                {
                    if (oDsADNumbering != null && oDsADNumbering.Tables.Count > 0)
                    {
                        DataRow dr = oDsADNumbering.Tables[0].NewRow();
                        dr["OBJECT_PROPERTIES"] = "<<Document Number>>";
                        dr["Condition"] = "AND";
                        // NUMBER_FROM and NUMBER_TO are Int32 columns, so these string values are
                        // converted to 1 when stored.
                        dr["NUMBER_FROM"] = "1";
                        dr["NUMBER_TO"] = "1";
                        // The rule starts at position 0 and ends at position 1.
                        dr["POSITION_FROM"] = "0";
                        dr["POSITION_TO"] = "1";
                        dr["IIS"] = "Is";
                        dr["TTO"] = "To";
                        dr["OBJECT"] = "Document";
                        oDsADNumbering.Tables[0].Rows.Add(dr);
                    }
                }
                else
                {
                    if (oDsADNumbering != null && oDsADNumbering.Tables.Count > 0)
                    {
                        DataRow dr = oDsADNumbering.Tables[0].NewRow();
                        dr["OBJECT_PROPERTIES"] = "<<Document Number>>";
                        dr["Condition"] = "AND";
                        dr["NUMBER_FROM"] = "1";
                        dr["NUMBER_TO"] = "1";
                        dr["POSITION_FROM"] = "0";
                        dr["POSITION_TO"] = "1";
                        dr["IIS"] = "Is";
                        dr["TTO"] = "To";
                        // Bulk attach rules always use the Task object.
                        dr["OBJECT"] = "Task";
                        oDsADNumbering.Tables[0].Rows.Add(dr);
                    }
                    // Locks the object column so bulk-attach rules keep Task as their object.
                    gcObject.OptionsColumn.AllowEdit = false;
                }
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnAADD_Click", this.Name, " Document"); }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// When the position-from editor changes to 0, it also sets NUMBER_FROM of the focused rule
        /// to 0.
        /// </summary>
        private void rpiPositionFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataRow dr;
            int ipos = -1;
            try
            {
                // Commits the editor value to the row first, so the POSITION_FROM read below is
                // the newly chosen value rather than the old one.
                gvAdvanced.PostEditor();
                dr = gvAdvanced.GetDataRow(gvAdvanced.FocusedRowHandle);
                if (dr != null)
                {
                    // int.TryParse writes 0 to ipos when parsing fails, so a blank or null
                    // POSITION_FROM counts as 0 and also resets NUMBER_FROM.
                    int.TryParse(dr["POSITION_FROM"].ToString(), out ipos);
                    if (ipos == 0)
                    {
                        dr["NUMBER_FROM"] = 0;
                    }

                }
            }
            #region Catch

            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "rpiPositionFrom_SelectedIndexChanged", this.Name, " Document"); }
                catch { }
                if (ex.Message.Length > 0) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            #endregion
        }

        /// <summary>
        /// When a rule's object changes, the property list is refilled and the rule's property is
        /// reset to that object's first property.
        /// </summary>
        private void rpiObject_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ProperySelecton();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "rpiObject_SelectedIndexChanged", this.Name, " Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Keeps rpiPropertiesCombo in step with the object of whichever rule gains focus, because
        /// all rows share one property editor.
        /// </summary>
        private void gvAdvanced_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            try
            {
                PropertySelectionView();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "gvAdvanced_FocusedRowChanged", this.Name, " Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Deletes one selected rule and commits the change, so the row is gone from the table
        /// rather than left marked as deleted.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            // This local hides the field of the same name, so removing rows does not change the
            // selection PropertySelectionView captured.
            int[] oSelectedRow = null;
            try
            {
                if (oDsADNumbering != null && oDsADNumbering.Tables.Count > 0)
                {
                    // With multi-select, only the first selected handle is used, so each click
                    // removes at most one row.
                    oSelectedRow = gvAdvanced.GetSelectedRows();
                    if (oSelectedRow != null && oSelectedRow.Length != 0)
                    {
                        // Delete only marks the row; the AcceptChanges below removes it
                        // physically.
                        gvAdvanced.GetDataRow(oSelectedRow[0]).Delete();
                    }
                    // Refreshes the grid even when nothing was selected, which is harmless.
                    grdAdNumdering.RefreshDataSource();
                    // Commits every pending change in the rules dataset, not only the deletion.
                    // Rows added or edited so far become unchanged rows.
                    oDsADNumbering.AcceptChanges();
                }
            }
            #region Catch

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnRemove_Click", this.Name, " Document"); }
                catch { }
            }

            #endregion
            finally
            {
                oSelectedRow = null;
            }
        }

        /// <summary>
        /// Previews only when a sample file name has been entered; otherwise it shows the message
        /// looked up for key M_2634.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            string fileName = string.Empty;
            try
            {
                fileName = txtFileName.Text.Trim();
                // The trimmed name is tested, so a name made only of spaces counts as empty.
                if (fileName.Length > 0)
                {
                    previewResult();
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2634"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            #region Catch

            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnPreview_Click", this.Name, " Document"); }
                catch { }
                if (ex.Message.Length > 0) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            #endregion
        }

        /// <summary>
        /// Validates the choice, stores the result properties and closes with close code 1. Outside
        /// bulk-attach and workspace modes it first asks for a folder.
        /// </summary>
        private void btnOKClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Blocks OK only when there are no rules and no basic option either. Having one of
                // the two is enough, whichever mode is checked.
                if ((oDsADNumbering == null || oDsADNumbering.Tables[0].Rows.Count < 1) && cmbBasic.Text == string.Empty)
                {
                    MessageBox.Show("Please define matching option", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Only one output is filled: advanced mode clears sBasicValue, and basic mode
                // copies the combo text.
                if (rdbAdvance.Checked)
                {
                    bAdvanced = true;
                    sBasicValue = "";
                }
                else
                {
                    bAdvanced = false;
                    sBasicValue = cmbBasic.Text.ToString();
                }
                // Only the plain mode needs a destination folder; the other two modes close
                // straight away.
                if (!bBulkAttach && !bWorkSpace_NoOptns)
                {
                    // If the folder dialog is cancelled, nothing closes and iFormClose is
                    // unchanged, so the user stays in the form.
                    FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                    if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                    {
                        sFilePath = folderBrowserDialog.SelectedPath;
                        iFormClose = 1;
                        this.Close();
                    }
                }
                else
                {
                    // Sets the close code before Close, because FormClosed reads it while closing.
                    iFormClose = 1;
                    this.Close();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnOKClose_Click", this.Name, " Document"); }
                catch { }
            }
        }

        /// <summary>
        /// Handles both directions of the basic/advanced switch. rdbAdvance has no handler of its
        /// own, so this method also runs when rdbBasic becomes unchecked.
        /// </summary>
        private void rdbBasic_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Basic mode: all advanced rules and preview results are discarded, and the grid
                // panel is hidden.
                if (rdbBasic.Checked)
                {
                    // Disabling the group blocks editing of the rules and the preview while basic
                    // mode is active.
                    grpbGridDetails.Enabled = false;
                    // Clear empties the rows but keeps the table and its columns, so the grid can
                    // stay bound to it.
                    oDsADNumbering.Clear();
                    if (oDsPropertyValue != null && oDsPropertyValue.Tables.Count > 0 && oDsPropertyValue.Tables[0].Rows.Count > 0)
                        oDsPropertyValue.Clear();
                    cmbBasic.Enabled = true;
                    // Rebinds to the same table's default view, so the grid shows the now empty
                    // table.
                    grdAdNumdering.DataSource = oDsADNumbering.Tables[0].DefaultView;
                    // These two lines fix the panel state, so of the branches below only the
                    // "Panel2 collapsed, Panel1 shown" case applies: 500 minus 300 gives 200 with
                    // the Load example heights.
                    spltcntrMain.Panel1Collapsed = false;
                    spltcntrMain.Panel2Collapsed = true;
                    // The height rule is the same in both branches: subtract the hidden panel's
                    // height, use the full height when both panels show, and use the panel-2 rule
                    // when both are hidden.
                    if (spltcntrMain.Panel1Collapsed && !spltcntrMain.Panel2Collapsed)
                    {
                        this.Height = iFormHeight - iSpltPanel1Height;
                    }
                    else if (!spltcntrMain.Panel1Collapsed && !spltcntrMain.Panel2Collapsed)
                    {
                        this.Height = iFormHeight;
                    }
                    else if (spltcntrMain.Panel2Collapsed && !spltcntrMain.Panel1Collapsed)
                    {
                        this.Height = iFormHeight - iSpltPanel2Height;
                    }
                    else if (spltcntrMain.Panel1Collapsed && spltcntrMain.Panel2Collapsed)
                    {
                        this.Height = iFormHeight - iSpltPanel2Height;
                    }
                }
                else
                {
                    // Advanced mode: the grid becomes editable, the basic choice is cleared, and a
                    // new empty rules table is bound.
                    grpbGridDetails.Enabled = true;
                    cmbBasic.Enabled = false;
                    sBasicValue = string.Empty;
                    // Advanced mode always starts from an empty rules table. Rules entered in an
                    // earlier advanced session were already cleared when basic mode was chosen.
                    LaodNumberingDataset();
                    // Clears the combo selection so cmbBasic.Text no longer satisfies the OK check
                    // on its own.
                    cmbBasic.SelectedIndex = -1;
                    // Panel1 stays as it was, so in normal mode both panels show and the form
                    // returns to its full captured height (500 in the Load example). In workspace
                    // mode Panel1 stays collapsed and the form is 400.
                    spltcntrMain.Panel2Collapsed = false;
                    if (spltcntrMain.Panel1Collapsed && !spltcntrMain.Panel2Collapsed)
                    {
                        this.Height = iFormHeight - iSpltPanel1Height;
                    }
                    else if (!spltcntrMain.Panel1Collapsed && !spltcntrMain.Panel2Collapsed)
                    {
                        this.Height = iFormHeight;
                    }
                    else if (spltcntrMain.Panel2Collapsed && !spltcntrMain.Panel1Collapsed)
                    {
                        this.Height = iFormHeight - iSpltPanel2Height;
                    }
                    else if (spltcntrMain.Panel1Collapsed && spltcntrMain.Panel2Collapsed)
                    {
                        this.Height = iFormHeight - iSpltPanel2Height;
                    }
                    // Centres again because the form may have grown.
                    this.CenterToScreen();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "rdbAdvance_CheckedChanged", this.Name, " Document"); }
                catch { }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Cancels: it records close code 0 and closes. The button's DialogResult is also Cancel,
        /// as set in the designer.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            try
            {
                iFormClose = 0;
                Close();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnExit_Click", this.Name, " Document"); }
                catch { }
            }
        }

        #endregion

        /// <summary>
        /// Turns the close code into the public bFormClose flag. Only code 1 from a successful OK
        /// gives true; Exit (0) and closing any other way (-1) give false.
        /// </summary>
        private void frmAdvanceNumberingOption_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (iFormClose == 1)
                    bFormClose = true;
                else
                    bFormClose = false;
                // Called while the form is already closing.
                this.Close();
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "frmAdvanceNumberingOption_FormClosed", this.Name, " Document"); }
                catch { }
            }
        }

        #region Custom Methods

        /// <summary>
        /// Creates a new rules dataset with one table, binds it to the grid, and replaces any
        /// earlier table along with its rows.
        /// </summary>
        private void LaodNumberingDataset()
        {
            try
            {
                // A new instance is made each time, so a table reference taken earlier, for
                // example by a caller, no longer matches the grid.
                oDsADNumbering = new DataSet();
                DataTable dt = new DataTable();
                oDsADNumbering.Tables.Add(dt);
                oDsADNumbering.Tables[0].Columns.Add("OBJECT");
                oDsADNumbering.Tables[0].Columns.Add("GENO_KEY");
                oDsADNumbering.Tables[0].Columns.Add("OBJECT_PROPERTIES");
                // The number and position columns are typed as integers, so string values written
                // to them are converted. The other columns default to strings.
                oDsADNumbering.Tables[0].Columns.Add("NUMBER_FROM", typeof(Int32));
                oDsADNumbering.Tables[0].Columns.Add("NUMBER_TO", typeof(Int32));
                oDsADNumbering.Tables[0].Columns.Add("NUMBER_LENGTH");
                oDsADNumbering.Tables[0].Columns.Add("LAST_EDITED_BY");
                oDsADNumbering.Tables[0].Columns.Add("LAST_EDITED_ON");
                // POSITION_FROM and POSITION_TO are edited with spin editors that the designer
                // limits to 254.
                oDsADNumbering.Tables[0].Columns.Add("POSITION_FROM", typeof(int));
                oDsADNumbering.Tables[0].Columns.Add("POSITION_TO", typeof(int));
                oDsADNumbering.Tables[0].Columns.Add("IIS");
                oDsADNumbering.Tables[0].Columns.Add("TTO");
                oDsADNumbering.Tables[0].Columns.Add("Condition");
                // Commits the empty schema so the table starts with no pending changes.
                oDsADNumbering.AcceptChanges();
                // Binding to the DefaultView is what lets the ProperySelecton and
                // PropertySelectionView methods cast the view's DataSource back to a DataView.
                grdAdNumdering.DataSource = oDsADNumbering.Tables[0].DefaultView;
            }
            #region Catch

            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "LaodNumberingDataset", this.Name, " Document"); }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            #endregion
        }

        /// <summary>
        /// Runs when a rule's object changes. It copies the focused row, finds the matching row in
        /// the rules table, sets that row's property to the object's first tag, and refills the
        /// shared property list with the tags for that object.
        /// </summary>
        private void ProperySelecton()
        {
            try
            {
                // Commits the object just picked in the editor, so the copy below holds the new
                // OBJECT value.
                grdAdNumdering.MainView.PostEditor();
                oDsADNumbering.AcceptChanges();
                // ToTable copies the whole grid view into a new, detached table. Changes made to
                // dt never reach the bound rules table.
                DataTable dt = ((DataView)grdAdNumdering.FocusedView.DataSource).ToTable();
                dt.AcceptChanges();
                // With no rules there is no focused row to copy, so nothing happens.
                if (dt == null || !(dt.Rows.Count > 0))
                    return;
                // The copy is reduced to one row: the focused rule. That row is used as the search
                // key below.
                dt.Rows.Clear();
                // ImportRow copies the focused data row's values into dt, so dt.Rows[0] is a
                // snapshot of the focused rule.
                dt.ImportRow(((DevExpress.XtraGrid.Views.Base.ColumnView)grdAdNumdering.FocusedView).GetDataRow(((DevExpress.XtraGrid.Views.Base.ColumnView)grdAdNumdering.FocusedView).FocusedRowHandle));
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        DataRow[] dr = null;
                        // In the non-bulk mode the tag list depends on the object. Any object
                        // value not handled below leaves the list and the row unchanged.
                        if (!bBulkAttach)
                        {
                            // Each case follows the same steps: clear the list, find the rule, set
                            // its property to the first tag, commit, then add that object's tags.
                            switch (dt.Rows[0]["OBJECT"].ToString())
                            {
                                case "Change Request":
                                    rpiPropertiesCombo.Items.Clear();
                                    // Finds rows in the bound table whose values all equal the
                                    // snapshot's values, with several values first passed through
                                    // oTools.CompileSQL. If several rules hold identical values,
                                    // only the first match is updated.
                                    dr = oDsADNumbering.Tables[0].Select("OBJECT='" + dt.Rows[0]["OBJECT"].ToString() + "' AND OBJECT_PROPERTIES='" + oTools.CompileSQL(dt.Rows[0]["OBJECT_PROPERTIES"].ToString()) + "' AND CONDITION='" + dt.Rows[0]["CONDITION"].ToString() + "' AND POSITION_FROM ='" + dt.Rows[0]["POSITION_FROM"].ToString() + "' AND POSITION_TO ='" + dt.Rows[0]["POSITION_TO"].ToString() + "' AND IIS='" + oTools.CompileSQL(dt.Rows[0]["IIS"].ToString()) + "' AND TTO ='" + oTools.CompileSQL(dt.Rows[0]["TTO"].ToString()) + "' AND NUMBER_FROM='" + oTools.CompileSQL(dt.Rows[0]["NUMBER_FROM"].ToString()) + "' AND NUMBER_TO='" + oTools.CompileSQL(dt.Rows[0]["NUMBER_TO"].ToString()) + "'");
                                    if (dr.Length != 0)
                                    {
                                        // The first tag in the list becomes the rule's property,
                                        // so a rule never keeps a property that belongs to another
                                        // object.
                                        dr[0]["OBJECT_PROPERTIES"] = "<<CR category>>";
                                        oDsADNumbering.AcceptChanges();
                                    }
                                    // These items are the choices the OBJECT_PROPERTIES column's
                                    // editor offers for every row until the list is refilled.
                                    rpiPropertiesCombo.Items.Add("<<CR category>>");
                                    rpiPropertiesCombo.Items.Add("<<CR Reference number>>");
                                    rpiPropertiesCombo.Items.Add("<<CR Status>>");
                                    // The same repository item is added to the grid's collection
                                    // again each time the list is refilled.
                                    grdAdNumdering.RepositoryItems.Add(rpiPropertiesCombo);
                                    break;
                                case "Document":
                                    rpiPropertiesCombo.Items.Clear();
                                    dr = oDsADNumbering.Tables[0].Select("OBJECT='" + dt.Rows[0]["OBJECT"].ToString() + "' AND OBJECT_PROPERTIES='" + oTools.CompileSQL(dt.Rows[0]["OBJECT_PROPERTIES"].ToString()) + "' AND CONDITION='" + dt.Rows[0]["CONDITION"].ToString() + "' AND POSITION_FROM ='" + dt.Rows[0]["POSITION_FROM"].ToString() + "' AND POSITION_TO ='" + dt.Rows[0]["POSITION_TO"].ToString() + "' AND IIS='" + oTools.CompileSQL(dt.Rows[0]["IIS"].ToString()) + "' AND TTO ='" + oTools.CompileSQL(dt.Rows[0]["TTO"].ToString()) + "' AND NUMBER_FROM='" + oTools.CompileSQL(dt.Rows[0]["NUMBER_FROM"].ToString()) + "' AND NUMBER_TO='" + oTools.CompileSQL(dt.Rows[0]["NUMBER_TO"].ToString()) + "'");
                                    if (dr.Length != 0)
                                    {
                                        dr[0]["OBJECT_PROPERTIES"] = "<<Client document number>>";
                                        oDsADNumbering.AcceptChanges();
                                    }
                                    rpiPropertiesCombo.Items.Add("<<Client document number>>");
                                    rpiPropertiesCombo.Items.Add("<<Created By>>");
                                    rpiPropertiesCombo.Items.Add("<<Customer Name>>");
                                    rpiPropertiesCombo.Items.Add("<<Document description>>");
                                    rpiPropertiesCombo.Items.Add("<<Document Genealogy>>");
                                    rpiPropertiesCombo.Items.Add("<<Document Number>>");
                                    rpiPropertiesCombo.Items.Add("<<File Name>>");
                                    rpiPropertiesCombo.Items.Add("<<Lifecycle Status>>");
                                    rpiPropertiesCombo.Items.Add("<<Internal Revision Number>>");
                                    rpiPropertiesCombo.Items.Add("<<Sheet Number>>");
                                    rpiPropertiesCombo.Items.Add("<<Sheet Size>>");
                                    rpiPropertiesCombo.Items.Add("<<Vendor document number>>");
                                    grdAdNumdering.RepositoryItems.Add(rpiPropertiesCombo);
                                    grdAdNumdering.MainView.PostEditor();
                                    oDsADNumbering.AcceptChanges();
                                    break;
                                case "Project":
                                    rpiPropertiesCombo.Items.Clear();
                                    dr = oDsADNumbering.Tables[0].Select("OBJECT='" + dt.Rows[0]["OBJECT"].ToString() + "' AND OBJECT_PROPERTIES='" + oTools.CompileSQL(dt.Rows[0]["OBJECT_PROPERTIES"].ToString()) + "' AND CONDITION='" + dt.Rows[0]["CONDITION"].ToString() + "' AND POSITION_FROM ='" + dt.Rows[0]["POSITION_FROM"].ToString() + "' AND POSITION_TO ='" + dt.Rows[0]["POSITION_TO"].ToString() + "' AND IIS='" + oTools.CompileSQL(dt.Rows[0]["IIS"].ToString()) + "' AND TTO ='" + oTools.CompileSQL(dt.Rows[0]["TTO"].ToString()) + "' AND NUMBER_FROM='" + oTools.CompileSQL(dt.Rows[0]["NUMBER_FROM"].ToString()) + "' AND NUMBER_TO='" + oTools.CompileSQL(dt.Rows[0]["NUMBER_TO"].ToString()) + "'");
                                    if (dr.Length != 0)
                                    {
                                        dr[0]["OBJECT_PROPERTIES"] = "<<Project Description>>";
                                        oDsADNumbering.AcceptChanges();
                                    }
                                    rpiPropertiesCombo.Items.Add("<<Project Description>>");
                                    rpiPropertiesCombo.Items.Add("<<Project ID>>");
                                    rpiPropertiesCombo.Items.Add("<<Project Short description>>");
                                    grdAdNumdering.RepositoryItems.Add(rpiPropertiesCombo);
                                    break;
                                case "Task":
                                    rpiPropertiesCombo.Items.Clear();
                                    dr = oDsADNumbering.Tables[0].Select("OBJECT='" + dt.Rows[0]["OBJECT"].ToString() + "' AND OBJECT_PROPERTIES='" + oTools.CompileSQL(dt.Rows[0]["OBJECT_PROPERTIES"].ToString()) + "' AND CONDITION='" + dt.Rows[0]["CONDITION"].ToString() + "' AND POSITION_FROM ='" + dt.Rows[0]["POSITION_FROM"].ToString() + "' AND POSITION_TO ='" + dt.Rows[0]["POSITION_TO"].ToString() + "' AND IIS='" + oTools.CompileSQL(dt.Rows[0]["IIS"].ToString()) + "' AND TTO ='" + oTools.CompileSQL(dt.Rows[0]["TTO"].ToString()) + "' AND NUMBER_FROM='" + oTools.CompileSQL(dt.Rows[0]["NUMBER_FROM"].ToString()) + "' AND NUMBER_TO='" + oTools.CompileSQL(dt.Rows[0]["NUMBER_TO"].ToString()) + "'");
                                    if (dr.Length != 0)
                                    {
                                        dr[0]["OBJECT_PROPERTIES"] = "<<Task Name>>";
                                        oDsADNumbering.AcceptChanges();
                                    }
                                    rpiPropertiesCombo.Items.Add("<<Task Name>>");
                                    rpiPropertiesCombo.Items.Add("<<Client Document Number>>");
                                    rpiPropertiesCombo.Items.Add("<<File Name>>");
                                    rpiPropertiesCombo.Items.Add("<<Revision Number>>");
                                    grdAdNumdering.RepositoryItems.Add(rpiPropertiesCombo);
                                    dt.AcceptChanges();
                                    grdAdNumdering.MainView.PostEditor();
                                    break;
                                case "Workflow":
                                    rpiPropertiesCombo.Items.Clear();
                                    dr = oDsADNumbering.Tables[0].Select("OBJECT='" + dt.Rows[0]["OBJECT"].ToString() + "' AND OBJECT_PROPERTIES='" + oTools.CompileSQL(dt.Rows[0]["OBJECT_PROPERTIES"].ToString()) + "' AND CONDITION='" + dt.Rows[0]["CONDITION"].ToString() + "' AND POSITION_FROM ='" + dt.Rows[0]["POSITION_FROM"].ToString() + "' AND POSITION_TO ='" + dt.Rows[0]["POSITION_TO"].ToString() + "' AND IIS='" + oTools.CompileSQL(dt.Rows[0]["IIS"].ToString()) + "' AND TTO ='" + oTools.CompileSQL(dt.Rows[0]["TTO"].ToString()) + "' AND NUMBER_FROM='" + oTools.CompileSQL(dt.Rows[0]["NUMBER_FROM"].ToString()) + "' AND NUMBER_TO='" + oTools.CompileSQL(dt.Rows[0]["NUMBER_TO"].ToString()) + "'");
                                    if (dr.Length != 0)
                                    {
                                        dr[0]["OBJECT_PROPERTIES"] = "<<Current stage>>";
                                        oDsADNumbering.AcceptChanges();
                                    }
                                    rpiPropertiesCombo.Items.Add("<<Current stage>>");
                                    rpiPropertiesCombo.Items.Add("<<Current stage user>>");
                                    grdAdNumdering.RepositoryItems.Add(rpiPropertiesCombo);
                                    break;
                                case "Part":
                                    rpiPropertiesCombo.Items.Clear();
                                    dr = oDsADNumbering.Tables[0].Select("OBJECT='" + dt.Rows[0]["OBJECT"].ToString() + "' AND OBJECT_PROPERTIES='" + oTools.CompileSQL(dt.Rows[0]["OBJECT_PROPERTIES"].ToString()) + "' AND CONDITION='" + dt.Rows[0]["CONDITION"].ToString() + "' AND POSITION_FROM ='" + dt.Rows[0]["POSITION_FROM"].ToString() + "' AND POSITION_TO ='" + dt.Rows[0]["POSITION_TO"].ToString() + "' AND IIS='" + oTools.CompileSQL(dt.Rows[0]["IIS"].ToString()) + "' AND TTO ='" + oTools.CompileSQL(dt.Rows[0]["TTO"].ToString()) + "' AND NUMBER_FROM='" + oTools.CompileSQL(dt.Rows[0]["NUMBER_FROM"].ToString()) + "' AND NUMBER_TO='" + oTools.CompileSQL(dt.Rows[0]["NUMBER_TO"].ToString()) + "'");
                                    if (dr.Length != 0)
                                    {
                                        dr[0]["OBJECT_PROPERTIES"] = "<<Collaborator Part number>>";
                                        oDsADNumbering.AcceptChanges();
                                    }
                                    rpiPropertiesCombo.Items.Add("<<Collaborator Part number>>");
                                    rpiPropertiesCombo.Items.Add("<<Created By>>");
                                    rpiPropertiesCombo.Items.Add("<<Source>>");
                                    rpiPropertiesCombo.Items.Add("<<Part description>>");
                                    rpiPropertiesCombo.Items.Add("<<Part genealogy>>");
                                    rpiPropertiesCombo.Items.Add("<<Part number>>");
                                    rpiPropertiesCombo.Items.Add("<<Part status>>");
                                    rpiPropertiesCombo.Items.Add("<<Released by>>");
                                    rpiPropertiesCombo.Items.Add("<<Revision number>>");
                                    grdAdNumdering.RepositoryItems.Add(rpiPropertiesCombo);
                                    break;
                                case "Change Note":
                                    rpiPropertiesCombo.Items.Clear();
                                    dr = oDsADNumbering.Tables[0].Select("OBJECT='" + dt.Rows[0]["OBJECT"].ToString() + "' AND OBJECT_PROPERTIES='" + oTools.CompileSQL(dt.Rows[0]["OBJECT_PROPERTIES"].ToString()) + "' AND CONDITION='" + dt.Rows[0]["CONDITION"].ToString() + "' AND POSITION_FROM ='" + dt.Rows[0]["POSITION_FROM"].ToString() + "' AND POSITION_TO ='" + dt.Rows[0]["POSITION_TO"].ToString() + "' AND IIS='" + oTools.CompileSQL(dt.Rows[0]["IIS"].ToString()) + "' AND TTO ='" + oTools.CompileSQL(dt.Rows[0]["TTO"].ToString()) + "' AND NUMBER_FROM='" + oTools.CompileSQL(dt.Rows[0]["NUMBER_FROM"].ToString()) + "' AND NUMBER_TO='" + oTools.CompileSQL(dt.Rows[0]["NUMBER_TO"].ToString()) + "'");
                                    if (dr.Length != 0)
                                    {
                                        dr[0]["OBJECT_PROPERTIES"] = "<<CN Reference Number>>";
                                        oDsADNumbering.AcceptChanges();
                                    }
                                    rpiPropertiesCombo.Items.Add("<<CN Reference Number>>");
                                    rpiPropertiesCombo.Items.Add("<<CN Status>>");
                                    grdAdNumdering.RepositoryItems.Add(rpiPropertiesCombo);
                                    break;
                            }
                        }
                        else
                        {
                            // Bulk attach uses a single list for every rule, whatever its object,
                            // built from fixed document tags and the custom fields.
                            rpiPropertiesCombo.Items.Clear();
                            // Uses the same all-columns lookup as the object cases above.
                            dr = oDsADNumbering.Tables[0].Select("OBJECT='" + dt.Rows[0]["OBJECT"].ToString() + "' AND OBJECT_PROPERTIES='" + oTools.CompileSQL(dt.Rows[0]["OBJECT_PROPERTIES"].ToString()) + "' AND CONDITION='" + dt.Rows[0]["CONDITION"].ToString() + "' AND POSITION_FROM ='" + dt.Rows[0]["POSITION_FROM"].ToString() + "' AND POSITION_TO ='" + dt.Rows[0]["POSITION_TO"].ToString() + "' AND IIS='" + oTools.CompileSQL(dt.Rows[0]["IIS"].ToString()) + "' AND TTO ='" + oTools.CompileSQL(dt.Rows[0]["TTO"].ToString()) + "' AND NUMBER_FROM='" + oTools.CompileSQL(dt.Rows[0]["NUMBER_FROM"].ToString()) + "' AND NUMBER_TO='" + oTools.CompileSQL(dt.Rows[0]["NUMBER_TO"].ToString()) + "'");
                            if (dr.Length != 0)
                            {
                                // The matched rule's property is set to "<<Task Name>>". That tag
                                // is not one of the items added to the list below.
                                dr[0]["OBJECT_PROPERTIES"] = "<<Task Name>>";
                                oDsADNumbering.AcceptChanges();
                            }
                            // These four fixed tags come first, followed by one item for each
                            // CHAR_NAME row of oDsCustom.
                            rpiPropertiesCombo.Items.Add("<<Document Number>>");
                            rpiPropertiesCombo.Items.Add("<<Client Document Number>>");
                            rpiPropertiesCombo.Items.Add("<<Vendor Document Number>>");
                            rpiPropertiesCombo.Items.Add("<<Sheet Number>>");
                            // Reads oDsCustom.Tables[0]. If the caller supplied no table, this
                            // throws and the catch shows and logs the error.
                            for (int i = 0; i < oDsCustom.Tables[0].Rows.Count; i++)
                            {
                                rpiPropertiesCombo.Items.Add(oDsCustom.Tables[0].Rows[i]["CHAR_NAME"].ToString());
                            }
                            grdAdNumdering.RepositoryItems.Add(rpiPropertiesCombo);
                            dt.AcceptChanges();
                            grdAdNumdering.MainView.PostEditor();
                        }
                    }
                    // A final commit covers every case. Changes made through Select rows and
                    // AcceptChanges are now treated as unchanged rows.
                    grdAdNumdering.MainView.PostEditor();
                    oDsADNumbering.AcceptChanges();
                }
            }
            #region Catch

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ProperySelecton", this.Name, "Document"); }
                catch { }
            }

            #endregion
        }

        /// <summary>
        /// Runs when focus moves to another rule. It normalizes that rule's CONDITION and loads the
        /// object's tags into the shared property editor without changing the rule's property.
        /// </summary>
        private void PropertySelectionView()
        {
            try
            {
                // Same detached copy as in ProperySelecton; it is only used to skip an empty grid.
                DataTable dt = ((DataView)grdAdNumdering.FocusedView.DataSource).ToTable();
                if (dt != null && dt.Rows.Count > 0)
                {
                    if (grdAdNumdering.DataSource != null)
                    {
                        // This array is replaced at once by GetSelectedRows on the next line.
                        oSelectedRow = new int[5];
                        oSelectedRow = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdAdNumdering.FocusedView).GetSelectedRows();

                        if (oSelectedRow.Length != 0)
                        {
                            // Sized to the selection, but only the first selected row is used.
                            oSelectedDataRows = new DataRow[oSelectedRow.Length];
                            oSelectedDataRows[0] = ((DevExpress.XtraGrid.Views.Base.ColumnView)grdAdNumdering.FocusedView).GetDataRow(oSelectedRow[0]);
                            // Any CONDITION other than AND or OR, ignoring case and surrounding
                            // spaces, is changed to OR. An empty condition becomes OR, while " and
                            // " stays as it is.
                            if (!(oSelectedDataRows[0]["CONDITION"].ToString().Trim().ToUpper() == "AND") && !(oSelectedDataRows[0]["CONDITION"].ToString().Trim().ToUpper() == "OR"))
                                oSelectedDataRows[0]["CONDITION"] = "OR";
                            // The cases list the same tags as ProperySelecton, but the rule's
                            // current property is left untouched.
                            if (!bBulkAttach)
                            {
                                switch (oSelectedDataRows[0]["OBJECT"].ToString())
                                {
                                    // Both spellings of the change-request object select the same
                                    // list.
                                    case "Change request":
                                    case "Change Request":
                                        rpiPropertiesCombo.Items.Clear();
                                        rpiPropertiesCombo.Items.Add("<<CR category>>");
                                        rpiPropertiesCombo.Items.Add("<<CR Reference number>>");
                                        rpiPropertiesCombo.Items.Add("<<CR Status>>");
                                        grdAdNumdering.RepositoryItems.Add(rpiPropertiesCombo);
                                        break;
                                    case "Document":
                                        rpiPropertiesCombo.Items.Clear();
                                        rpiPropertiesCombo.Items.Add("<<Client document number>>");
                                        rpiPropertiesCombo.Items.Add("<<Created By>>");
                                        rpiPropertiesCombo.Items.Add("<<Customer Name>>");
                                        rpiPropertiesCombo.Items.Add("<<Document description>>");
                                        rpiPropertiesCombo.Items.Add("<<Document Genealogy>>");
                                        rpiPropertiesCombo.Items.Add("<<Document Number>>");
                                        rpiPropertiesCombo.Items.Add("<<File Name>>");
                                        rpiPropertiesCombo.Items.Add("<<Lifecycle Status>>");
                                        rpiPropertiesCombo.Items.Add("<<Internal Revision Number>>");
                                        rpiPropertiesCombo.Items.Add("<<Sheet Number>>");
                                        rpiPropertiesCombo.Items.Add("<<Sheet Size>>");
                                        rpiPropertiesCombo.Items.Add("<<Vendor document number>>");
                                        grdAdNumdering.RepositoryItems.Add(rpiPropertiesCombo);
                                        break;

                                    case "Project":
                                        rpiPropertiesCombo.Items.Clear();
                                        rpiPropertiesCombo.Items.Add("<<Project Description>>");
                                        rpiPropertiesCombo.Items.Add("<<Project ID>>");
                                        rpiPropertiesCombo.Items.Add("<<Project Short description>>");
                                        grdAdNumdering.RepositoryItems.Add(rpiPropertiesCombo);
                                        break;

                                    case "Task":
                                        rpiPropertiesCombo.Items.Clear();
                                        rpiPropertiesCombo.Items.Add("<<Task Name>>");
                                        rpiPropertiesCombo.Items.Add("<<Client Document Number>>");
                                        rpiPropertiesCombo.Items.Add("<<File Name>>");
                                        rpiPropertiesCombo.Items.Add("<<Revision Number>>");
                                        grdAdNumdering.RepositoryItems.Add(rpiPropertiesCombo);
                                        break;

                                    case "Workflow":
                                        rpiPropertiesCombo.Items.Clear();
                                        rpiPropertiesCombo.Items.Add("<<Current stage>>");
                                        rpiPropertiesCombo.Items.Add("<<Current stage user>>");
                                        grdAdNumdering.RepositoryItems.Add(rpiPropertiesCombo);
                                        break;

                                    case "Part":
                                        rpiPropertiesCombo.Items.Clear();
                                        rpiPropertiesCombo.Items.Add("<<Collaborator Part number>>");
                                        rpiPropertiesCombo.Items.Add("<<Created By>>");
                                        rpiPropertiesCombo.Items.Add("<<Source>>");
                                        rpiPropertiesCombo.Items.Add("<<Part description>>");
                                        rpiPropertiesCombo.Items.Add("<<Part genealogy>>");
                                        rpiPropertiesCombo.Items.Add("<<Part number>>");
                                        rpiPropertiesCombo.Items.Add("<<Part status>>");
                                        rpiPropertiesCombo.Items.Add("<<Released by>>");
                                        rpiPropertiesCombo.Items.Add("<<Revision number>>");
                                        grdAdNumdering.RepositoryItems.Add(rpiPropertiesCombo);
                                        break;

                                    case "Change Note":
                                        rpiPropertiesCombo.Items.Clear();
                                        rpiPropertiesCombo.Items.Add("<<CN Reference Number>>");
                                        rpiPropertiesCombo.Items.Add("<<CN Status>>");
                                        grdAdNumdering.RepositoryItems.Add(rpiPropertiesCombo);
                                        break;
                                }
                            }
                            else if (bBulkAttach)
                            {
                                // Bulk attach shows the same fixed tags plus custom fields as
                                // ProperySelecton, whatever the rule's object is.
                                rpiPropertiesCombo.Items.Clear();
                                rpiPropertiesCombo.Items.Add("<<Document Number>>");
                                rpiPropertiesCombo.Items.Add("<<Client Document Number>>");
                                rpiPropertiesCombo.Items.Add("<<Vendor Document Number>>");
                                rpiPropertiesCombo.Items.Add("<<Sheet Number>>");
                                // Depends on oDsCustom having a table; if it has none, the catch
                                // reports the error.
                                for (int i = 0; i < oDsCustom.Tables[0].Rows.Count; i++)
                                {
                                    rpiPropertiesCombo.Items.Add(oDsCustom.Tables[0].Rows[i]["CHAR_NAME"].ToString());
                                }
                                grdAdNumdering.RepositoryItems.Add(rpiPropertiesCombo);
                            }
                        }
                        // Commits the editor and the rules dataset, including any CONDITION
                        // changed above.
                        grdAdNumdering.MainView.PostEditor();
                        oDsADNumbering.AcceptChanges();
                    }
                }
            }
            #region Catch

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document"); }
                catch { }
            }

            #endregion

        }

        /// <summary>
        /// Applies the current rules to the sample file name through DocumentTools and shows the
        /// extracted property values in grdSample.
        /// </summary>
        private void previewResult()
        {
            string fileName = string.Empty;
            // A new preview dataset is created on each call, so the earlier results are not
            // reused.
            oDsPropertyValue = new DataSet();
            string sObjectTagName = string.Empty;
            DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
            int i = -1;
            try
            {
                fileName = txtFileName.Text.Trim();
                if (fileName.Length > 0)
                {
                    // The rules dataset and the file name go in. The property values come back in
                    // oDsPropertyValue, and the tag name in sObjectTagName, which is not used
                    // further here. A return value of -1 is the failure signal.
                    i = oDocumentTools.GetDocPropertiesFromFileName(oDsADNumbering, ref oDsPropertyValue, fileName, ref sObjectTagName);
                    // Any value other than -1 counts as success and binds the results.
                    if (i != -1)
                    {
                        if (oDsPropertyValue != null && oDsPropertyValue.Tables.Count > 0)
                        {
                            #region For Checking with or condition has Empty Result

                            // An empty VALUE is shown as "?". The region title links this to OR
                            // conditions that leave some properties without a result.
                            for (int j = 0; j < oDsPropertyValue.Tables[0].Rows.Count; j++)
                            {
                                if (oDsPropertyValue.Tables[0].Rows[j]["VALUE"].ToString().Length == 0)
                                {
                                    oDsPropertyValue.Tables[0].Rows[j]["VALUE"] = "?";
                                }
                            }

                            #endregion
                            // Commits the "?" substitutions so the bound rows have no pending
                            // changes.
                            oDsPropertyValue.AcceptChanges();
                            // The grid's columns are bound to the PROPERTY and VALUE fields of
                            // this table.
                            grdSample.DataSource = oDsPropertyValue.Tables[0].DefaultView;
                        }
                    }
                    else
                    {
                        // On failure the old preview is removed rather than left showing results
                        // for a previous file.
                        grdSample.DataSource = null;
                    }
                }
            }
            #region Catch

            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnPreview_Click", this.Name, " Document"); }
                catch { }
                if (ex.Message.Length > 0) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            #endregion
            finally
            {
                // Drops the helper reference whether or not the preview succeeded.
                oDocumentTools = null;
            }
        }

        /// <summary>
        /// Opens the bulk-attach window as an MDI child of this form. It reuses an open instance
        /// and silently ignores any failure.
        /// </summary>
        private void BulkAttachSpector()
        {
            DataTable dt = new DataTable();
            bool bMDI = true;
            try
            {
                // A new child is made only when none exists or the old one has been disposed, for
                // example after it was closed. Otherwise the same window is shown again.
                if (oBulkAttach == null || oBulkAttach.IsDisposed)
                    oBulkAttach = new frmBulkAttachSpector(false, ref oTools, 0, 1, dt);
                // Shared.UIOperations.Load receives the child's caption and the window, and bMDI
                // is passed by reference.
                Shared.UIOperations.Load(oBulkAttach.Text, oBulkAttach, ref bMDI);
                // Setting MdiParent makes this form the child's container before it is shown.
                oBulkAttach.MdiParent = this;
                oBulkAttach.Show();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Final step of Load: in normal mode it confirms basic mode with the grid group disabled,
        /// and in workspace mode it sets the OK caption.
        /// </summary>
        private void LoadForm()
        {
            try
            {
                // rdbBasic is already checked by the designer, so setting it again raises no
                // change event. The grid group is disabled here directly.
                if (!bWorkSpace_NoOptns)
                {
                    rdbBasic.Checked = true;
                    grpbGridDetails.Enabled = false;
                }
                else
                {
                    // The ampersand makes Alt+O the button's keyboard shortcut. This caption
                    // replaces "Search" if Load set it earlier.
                    this.btnOKClose.Text = "&OK";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "LoadForm", this.Name, " Document"); }
                catch { }
            }
        }
        #endregion

    }
}
