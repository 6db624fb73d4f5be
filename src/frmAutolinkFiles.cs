/*
 * Edits a table of link rules in a dialog, in one of two modes. Basic mode stores one row (OPTION
 * 0) whose CHAR_STRING comes from a text box; advanced mode stores grid rows (OPTION 1), each
 * pairing an OBJECT with a PROPERTY, an INSERT value, a CHAR_STRING and a CONDITION. Load reads
 * the working copy to pick the mode and bind the grid, and focus moves and object picks in the
 * grid refill the one shared property dropdown for the focused row's object. OK normalises and
 * checks the rows, numbers the separator rows in POSITION, then replaces the caller's rows with
 * the copy's. The bIsRowAdded flag, and detaching gridView1_FocusedRowChanged, keep that handler
 * from running while rows are added or removed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using DevExpress.XtraGrid.Views.Base;

namespace Document
{
    public partial class frmAutolinkFiles : Form
    {
        /// <summary>
        /// Supplies the application name for every message box, the error log, the CompileSQL step
        /// used on values placed inside Select filters, and the IntegratePart setting that decides
        /// whether "Part" is offered as an object.
        /// </summary>
        private Shared.Tools oTools = null;

        /// <summary>
        /// Receives the error text from ValidateBasicDetails through its ref parameter; OK resets
        /// it first, so an earlier message isn't shown again.
        /// </summary>
        private String sErr = String.Empty;       
        /// <summary>
        /// The working table. The grid binds to its DefaultView, and every handler edits, clears
        /// and accepts rows here. It is null when the caller passed null, and Cancel sets it to
        /// null.
        /// </summary>
        private DataTable oDtGridDetails = null;
        /// <summary>
        /// Written only at the end of a successful OK, where it is cleared and refilled from the
        /// working table; before that the caller's rows are never touched.
        /// </summary>
        private DataTable oDtCallerDetails = null;

        /// <summary>
        /// Set to true when Load finds advanced rows or OK takes the advanced path, and to false on
        /// the basic path. It is public, and nothing in this class reads it.
        /// </summary>
        public bool bIsAdvanced = false;

        /// <summary>
        /// Filled from the focused view in gridView1_FocusedRowChanged; only its first handle is
        /// used.
        /// </summary>
        private int[] oSelectedRow;
        /// <summary>
        /// Sized to the number of selected handles, but only element 0 is filled, with the data row
        /// of the first selected handle.
        /// </summary>
        private DataRow[] oSelectedDataRows;

        /// <summary>
        /// While true, gridView1_FocusedRowChanged returns at once and CreateNewRow detaches that
        /// handler around its Rows.Add. rBtnAdvaned_CheckedChanged raises it around the default row
        /// it adds, and Load's catch lowers it.
        /// </summary>
        private bool bIsRowAdded = false;
        
        /// <summary>
        /// Row edits, clears and AcceptChanges calls made here go to a copy of the caller's table;
        /// OK puts the copy's rows into the caller's table, so Cancel leaves it as it was.
        /// </summary>
        public frmAutolinkFiles(ref Shared.Tools roTools, ref  DataTable oDtTemp)
        {
            // Kept by reference; btnOK_Click is the only place that writes to it.
            this.oDtCallerDetails = oDtTemp;
            // A null argument leaves the working table null too; Load then takes its no-table
            // branch, which only adjusts the object list and unbinds the grid.
            this.oDtGridDetails = oDtTemp == null ? null : oDtTemp.Copy();
            this.oTools = roTools;
            // Runs after the fields are set. The designer code checks rBtnBasicOption before it
            // attaches that button's CheckedChanged handler, so no handler in this class runs
            // during construction.
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Drops only this form's copy; the caller's table keeps the rows it had.
            oDtGridDetails = null;
            // The designer gives btnCancel DialogResult.Cancel and makes it the form's
            // CancelButton, so pressing Escape clicks it and runs this same handler.
            this.Close();
        }

        /// <summary>
        /// Picks the mode from the working copy: a single row decides by its OPTION, several rows
        /// by the first row's OPTION, and an empty table changes nothing. Localise and the
        /// CWEIManager setup come after. Any exception, such as an OPTION that isn't a whole
        /// number, is shown and logged, and the steps after it are skipped.
        /// </summary>
        private void frmAutolinkFiles_Load(object sender, EventArgs e)
        {
            try
            {

                // Only the no-table branch adjusts the "Part" object item; a loaded table keeps
                // the object list the designer resources supply.
                if (oDtGridDetails != null)
                {
                    if (oDtGridDetails.Rows.Count > 0)
                    {
                        foreach (DataRow oDr in oDtGridDetails.Rows)
                        {
                            // Stored conditions may read "|AND|"; removing the bars gives "AND", a
                            // value gridView1_FocusedRowChanged keeps. Only that exact text is
                            // rewritten: "|OR|" stays until that handler, which sees neither AND
                            // nor OR and sets it to "OR".
                            if (oDr["CONDITION"].ToString() == "|AND|")
                                oDr["CONDITION"] = oDr["CONDITION"].ToString().Replace("|", "");
                        }
                        // Accepting here keeps the rewritten conditions from standing as pending
                        // edits in the copy.
                        oDtGridDetails.AcceptChanges();

                        // Only a single-row table can open in basic mode. A table of several rows
                        // opens advanced only when row 0 has OPTION 1, and is otherwise left
                        // unbound with Basic checked. OPTION goes through ToString and
                        // Convert.ToInt16, so DBNull (an empty string) or text like "x" throws and
                        // ends in the catch below.
                        if (oDtGridDetails.Rows.Count == 1)
                        {
                            if (Convert.ToInt16(oDtGridDetails.Rows[0]["OPTION"].ToString()) == 0)
                            {
                                // Basic is already checked by the designer, so this assignment
                                // raises no CheckedChanged event.
                                this.rBtnBasicOption.Checked = true;
                                this.gcAdvanced.Enabled = false;
                                this.bIsAdvanced = false;
                                // The text box is filled from CHAR_STRING, the column OK writes
                                // the trimmed basic text to, so a saved basic rule reopens with
                                // the same text.
                                txtBasicText.Text = oDtGridDetails.Rows[0]["CHAR_STRING"].ToString();
                            }
                            else if (Convert.ToInt16(oDtGridDetails.Rows[0]["OPTION"].ToString()) == 1)
                            {
                                this.bIsAdvanced = true;
                                // Checking Advanced raises rBtnAdvaned_CheckedChanged. With row 0
                                // at OPTION 1 and rows present, it neither clears nor adds a row;
                                // it only enables the grid, which the next line repeats before the
                                // grid is bound.
                                rBtnAdvaned.Checked = true;
                                this.gcAdvanced.Enabled = true;
                                // Binding to DefaultView makes grid edits land straight in the
                                // working copy's rows.
                                gcAdvanced.DataSource = oDtGridDetails.DefaultView;
                            }
                        }
                        else
                        {
                            // In a table of several rows only row 0 is inspected; rows further
                            // down with another OPTION don't change the choice.
                            if (Convert.ToInt16(oDtGridDetails.Rows[0]["OPTION"].ToString()) == 1)
                            {
                                this.bIsAdvanced = true;
                                rBtnAdvaned.Checked = true;
                                this.gcAdvanced.Enabled = true;
                                gcAdvanced.DataSource = oDtGridDetails.DefaultView;
                            }
                        }

                    }

                }
                else
                {
                    // With IntegratePart at 0 the "Part" object is taken out of the dropdown; with
                    // any other value it is added, and the Contains check keeps it from appearing
                    // twice.
                    if (this.oTools.IntegratePart == 0)
                    {
                        RPIobjects.Items.Remove("Part");
                    }
                    else
                    {
                        if (!RPIobjects.Items.Contains("Part"))
                        {
                            RPIobjects.Items.Add("Part");
                        }
                    }
                    this.gcAdvanced.DataSource = null;
                }

                // Localisation runs after the mode and binding are set. Its own errors are
                // swallowed inside Localise and never reach this handler's catch.
                this.Localise();

                Shared.CWEIManager o_CWEIManager = null;
                object o_res = null;
                string s_Err = string.Empty;

                // CWEIManager gets the shared tools and, through o_res, this form, along with the
                // module file name and the form's Name below.
                o_CWEIManager = new Shared.CWEIManager(ref this.oTools);
                o_res = this;

                // Both results end the handler, since this is its last step; the early return only
                // matters if steps are ever added after this block.
                if (o_CWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref o_res, ref s_Err) == (int)Shared.WEI_Helper.RESULT.WEI_ERROR)
                {
                    return;
                }

            }
            catch (Exception ex)
            {
                // Lowering the flag keeps gridView1_FocusedRowChanged from being left in its
                // early-return state after a failed load.
                this.bIsRowAdded = false;
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName,
                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The log call has its own empty catch, so a failure while logging can't escape
                // the Load handler after the message has been shown.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }

        }

        /// <summary>
        /// Writes the dialog's result into the caller's table only when the chosen mode's checks
        /// pass. A failed check shows a message and leaves the dialog open with the caller's rows
        /// unchanged. In advanced mode, rows the loop has already passed keep the edits made to
        /// them in the working copy.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            sErr = string.Empty;
            try
            {
                if (rBtnBasicOption.Checked == true && rBtnAdvaned.Checked == false)
                {
                    bIsAdvanced = false;
                    string sText = txtBasicText.Text;

                    // ValidateBasicDetails returns false only when it throws; any other text comes
                    // back true, rewritten to "ALL" when it is out of range.
                    if (!ValidateBasicDetails(ref sText, ref sErr))
                    {
                        // A false result with an empty sErr shows nothing, yet OK still stops
                        // here.
                        if (sErr.Length > 0)
                            System.Windows.Forms.MessageBox.Show(sErr, this.oTools.ApplicationName,
                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // The normalised text is shown back before the row is built, so "150" or "abc"
                    // turns into "ALL" in the box.
                    txtBasicText.Text = sText;

                    try
                    {
                        // Clearing rows moves the grid's focus, which would run
                        // gridView1_FocusedRowChanged against rows being removed, so the handler
                        // is detached for the clear and re-attached in finally. Removing it
                        // through a new delegate works because delegates compare equal by target
                        // and method.
                        this.gridView1.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
                        // Every earlier row, basic or advanced, is dropped, so basic mode always
                        // stores exactly one row. With a null working table this throws into the
                        // empty catch, and NewRow below then fails into the outer catch.
                        oDtGridDetails.Rows.Clear();
                    }
                    catch { }
                    finally
                    {
                        this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
                    }
                    // Built to match what Load reads back: OBJECT "Document", OPTION 0 and the
                    // trimmed text in CHAR_STRING. Reopening with this one row checks Basic and
                    // refills the text box. POSITION isn't set here and keeps the column's
                    // default.
                    DataRow oRownNew = oDtGridDetails.NewRow();
                    oRownNew["OBJECT"] = "Document";
                    oRownNew["PROPERTY"] = "";
                    oRownNew["INSERT"] = "";
                    oRownNew["CHAR_STRING"] = txtBasicText.Text.Trim();
                    oRownNew["CONDITION"] = "";
                    oRownNew["OPTION"] = 0;
                    oDtGridDetails.Rows.Add(oRownNew);
                    oDtGridDetails.AcceptChanges();
                }
                else if (rBtnBasicOption.Checked == false && rBtnAdvaned.Checked == true)
                {   

                    bIsAdvanced = true;
                    String sposition = string.Empty;
                    if (oDtGridDetails != null)
                    {
                        if (oDtGridDetails.Rows.Count > 0)
                        {
                            // The duplicate check runs on a copy because it rewrites PROPERTY
                            // (CompileSQL and removing '%'), and those rewrites must not reach the
                            // working rows.
                            DataTable dtCheck = oDtGridDetails.Copy();
                            foreach (DataRow dr in dtCheck.Rows)
                            {
                                string sPropValue = string.Empty;
                                sPropValue = dr["PROPERTY"].ToString();
                                // The property passes through oTools.CompileSQL before it goes
                                // inside the quoted Select filter below, and the copy's PROPERTY
                                // takes the result.
                                sPropValue = this.oTools.CompileSQL(sPropValue);
                                dr["PROPERTY"] = sPropValue;
                                // Removing every '%' makes a wildcard form and a plain form count
                                // as the same property. Rows are rewritten one at a time, so a
                                // pair is caught at the later row. With (Task, "<<Task Name>>")
                                // and then (Task, "<<Task Name>>%"), the first Select finds one
                                // row; the second, after stripping, finds two.
                                if (dr["PROPERTY"].ToString().Contains("%"))
                                {
                                    dr["PROPERTY"] = dr["PROPERTY"].ToString().Replace("%", "");
                                    dtCheck.AcceptChanges();
                                }
                                // A match count above one means another row has the same OBJECT
                                // and PROPERTY. The message is shown and OK stops without closing
                                // or touching the caller's table. Two untouched default rows made
                                // by pressing Enter twice (Document, <<Document Number>>) stop OK
                                // here.
                                DataRow[] dRws = dtCheck.Select("OBJECT='" + dr["OBJECT"] + "' AND PROPERTY='" + dr["PROPERTY"] + "'");
                                if (dRws.Length > 1)
                                {
                                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_687"), this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            // The rule checks now run on the working rows themselves, so the
                            // rewrites made in this loop are what reaches the caller. The first
                            // rule that fails throws, and the outer catch shows its text.
                            foreach (DataRow dRw in oDtGridDetails.Rows)
                            {
                                // Every row is marked advanced, and row 0's OPTION is what Load
                                // looks at the next time the dialog opens.
                                dRw["OPTION"] = 1;
                                // INSERT is normalised by the same rules as the basic text: "5"
                                // stays "5", while "-3", "250" and "abc" become "ALL". A DBNull
                                // INSERT is left as it is.
                                if (dRw["INSERT"] != DBNull.Value)
                                {
                                    sposition = dRw["INSERT"].ToString();
                                    if (ValidateBasicDetails(ref sposition, ref sErr))
                                        dRw["INSERT"] = sposition;
                                    else
                                        throw new Exception(sErr);
                                }

                                // A blank or DBNull property stops OK with this message; the row
                                // has already been marked OPTION 1 above.
                                if (dRw["PROPERTY"] == DBNull.Value || dRw["PROPERTY"].ToString().Length <= 0)
                                {
                                    throw new Exception("Some of the selected objects property value is blank.");
                                }
                                if (dRw["PROPERTY"] != DBNull.Value)
                                {
                                    // PROPERTY is cut to its first 60 characters before it is
                                    // matched. Every accepted name below is shorter than that, so
                                    // for the listed objects a longer value is still rejected
                                    // afterwards.
                                    if(dRw["PROPERTY"].ToString().Length>60)
                                        dRw["PROPERTY"]=dRw["PROPERTY"].ToString().Substring(0,60);

                                    // A '%' may stand at the start, at the end or at both ends of
                                    // an allowed name; anywhere else it fails. For "Change
                                    // request", "<<CR Status>>%" passes, while "<<CR%Status>>"
                                    // throws "Invalid CR property.".
                                    if (dRw["PROPERTY"].ToString().Contains("%"))
                                    {
                                        // Seven object names are checked. A row whose OBJECT
                                        // matches none of them passes with any non-blank property.
                                        // The allowed names repeat the dropdown lists built in
                                        // RPIobjects_SelectedIndexChanged and
                                        // gridView1_FocusedRowChanged, so a name added to one list
                                        // has to be added to the others and to the plain-name
                                        // switch below.
                                        switch (dRw["OBJECT"].ToString())
                                        {
                                            case "Project":
                                                {
                                                    if (dRw["PROPERTY"].ToString() != "%<<End Date(DD-MM-YY)>>"
                                                        && dRw["PROPERTY"].ToString() != "<<End Date(DD-MM-YY)>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<End Date(DD-MM-YY)>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Project Description>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Project Description>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Project Description>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Project ID>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Project ID>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Project ID>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Project Short description>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Project Short description>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Project Short description>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Project Manager>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Project Manager>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Project Manager>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Start Date(DD-MM-YY)>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Start Date(DD-MM-YY)>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Start Date(DD-MM-YY)>>%")
                                                        throw new Exception("Invalid project property.");

                                                    break;
                                                }
                                            case "Document":
                                                {
                                                    if (dRw["PROPERTY"].ToString() != "%<<Client document number>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Client document number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Client document number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Created By>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Created By>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Created By>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Customer Name>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Customer Name>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Customer Name>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Document description>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Document description>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Document description>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Document Genealogy>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Document Genealogy>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Document Genealogy>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Document Number>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Document Number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Document Number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Document Status>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Document Status>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Document Status>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<File Name>>"
                                                        && dRw["PROPERTY"].ToString() != "<<File Name>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<File Name>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Released by>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Released by>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Released by>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Lifecycle Status>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Lifecycle Status>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Lifecycle Status>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Internal Revision Number>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Internal Revision Number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Internal Revision Number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Sheet Number>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Sheet Number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Sheet Number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Sheet Size>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Sheet Size>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Sheet Size>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Vendor document number>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Vendor document number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Vendor document number>>%")
                                                        throw new Exception("Invalid document property.");

                                                    break;
                                                }
                                            case "Change request":
                                                {
                                                    if (dRw["PROPERTY"].ToString() != "%<<CR category>>"
                                                        && dRw["PROPERTY"].ToString() != "<<CR category>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<CR category>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<CR Reference number>>"
                                                        && dRw["PROPERTY"].ToString() != "<<CR Reference number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<CR Reference number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<CR Status>>"
                                                        && dRw["PROPERTY"].ToString() != "<<CR Status>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<CR Status>>%")
                                                        throw new Exception("Invalid CR property.");

                                                    break;
                                                }
                                            case "Task":
                                                {
                                                    // The task list here also accepts "<<Meeting
                                                    // Date(DD-MM-YY)>>", which neither Task dropdown
                                                    // offers.
                                                    if (dRw["PROPERTY"].ToString() != "%<<Actual Finish(DD-MM-YY)>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Actual Finish(DD-MM-YY)>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Actual Finish(DD-MM-YY)>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Actual Start(DD-MM-YY)>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Actual Start(DD-MM-YY)>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Actual Start(DD-MM-YY)>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Budget Duration>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Budget Duration>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Budget Duration>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Client Document Number>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Client Document Number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Client Document Number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<File Name>>"
                                                        && dRw["PROPERTY"].ToString() != "<<File Name>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<File Name>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Internal Finish(DD-MM-YY)>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Internal Finish(DD-MM-YY)>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Internal Finish(DD-MM-YY)>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Internal Start(DD-MM-YY)>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Internal Start(DD-MM-YY)>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Internal Start(DD-MM-YY)>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Meeting Date(DD-MM-YY)>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Meeting Date(DD-MM-YY)>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Meeting Date(DD-MM-YY)>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Percentage Completed>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Percentage Completed>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Percentage Completed>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Revision Number>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Revision Number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Revision Number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Schedule Finish(DD-MM-YY)>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Schedule Finish(DD-MM-YY)>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Schedule Finish(DD-MM-YY)>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Schedule Start(DD-MM-YY)>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Schedule Start(DD-MM-YY)>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Schedule Start(DD-MM-YY)>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Scheduled By>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Scheduled By>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Scheduled By>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Task Name>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Task Name>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Task Name>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Sheet Number>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Sheet Number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Sheet Number>>%")
                                                        throw new Exception("Invalid task property.");

                                                    break;
                                                }
                                         case "Workflow":
                                                {
                                                    if (dRw["PROPERTY"].ToString() != "%<<Current stage>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Current stage>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Current stage>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Current stage user>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Current stage user>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Current stage user>>%")
                                                        throw new Exception("Invalid workflow property.");
                                                    break;
                                                }
                                            case "Part":
                                                {
                                                    if  (dRw["PROPERTY"].ToString() != "%<<Collaborator Part number>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Collaborator Part number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Collaborator Part number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Created By>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Created By>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Created By>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Source>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Source>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Source>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Part description>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Part description>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Part description>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Part genealogy>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Part genealogy>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Part genealogy>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Part number>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Part number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Part number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Part status>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Part status>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Part status>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Released by>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Released by>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Released by>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Revision number>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Revision number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<Revision number>>%")
                                                        throw new Exception("Invalid part property.");
                                                    break;
                                                }
                                            case "Change Note":
                                                {
                                                    if(dRw["PROPERTY"].ToString() != "%<<CN Reference Number>>"
                                                        && dRw["PROPERTY"].ToString()!="<<CN Reference Number>>%"
                                                        && dRw["PROPERTY"].ToString()!="%<<CN Reference Number>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<CN Status>>"
                                                        && dRw["PROPERTY"].ToString() != "<<CN Status>>%"
                                                        && dRw["PROPERTY"].ToString() != "%<<CN Status>>%")
                                                        throw new Exception("Invalid CN property.");
                                                    break;
                                                }
                                        }
                                    }
                                    else
                                    {
                                        // Without '%' only the exact name matches. C# string
                                        // comparison is ordinal and case-sensitive, so "<<Project
                                        // ID>>" passes for "Project", while "<<Project Id>>" or
                                        // "<<Project ID>> " throws.
                                        switch (dRw["OBJECT"].ToString())
                                        {
                                            case "Project":
                                                {
                                                    if (dRw["PROPERTY"].ToString()!="<<End Date(DD-MM-YY)>>" &&
                                                        dRw["PROPERTY"].ToString()!="<<Project Description>>" &&
                                                        dRw["PROPERTY"].ToString()!="<<Project ID>>" &&
                                                        dRw["PROPERTY"].ToString()!="<<Project Short description>>" &&
                                                        dRw["PROPERTY"].ToString()!="<<Project Manager>>"&&
                                                        dRw["PROPERTY"].ToString()!="<<Start Date(DD-MM-YY)>>" )
                                                                throw new Exception("Invalid project property.");
                                             
                                                    break;
                                                }
                                            case "Document":
                                                {
                                                    if (dRw["PROPERTY"].ToString() != "<<Client document number>>" &&
                                                        dRw["PROPERTY"].ToString() != "<<Created By>>" &&
                                                        dRw["PROPERTY"].ToString() != "<<Customer Name>>" &&
                                                        dRw["PROPERTY"].ToString() != "<<Document description>>" &&
                                                        dRw["PROPERTY"].ToString() != "<<Document Genealogy>>" &&
                                                        dRw["PROPERTY"].ToString() != "<<Document Number>>" &&
                                                        dRw["PROPERTY"].ToString() != "<<Document Status>>" &&
                                                        dRw["PROPERTY"].ToString() != "<<File Name>>" &&
                                                        dRw["PROPERTY"].ToString() != "<<Released by>>" &&
                                                        dRw["PROPERTY"].ToString() != "<<Lifecycle Status>>" &&
                                                        dRw["PROPERTY"].ToString() != "<<Internal Revision Number>>" &&
                                                        dRw["PROPERTY"].ToString() != "<<Sheet Number>>" &&
                                                        dRw["PROPERTY"].ToString() != "<<Sheet Size>>" &&
                                                        dRw["PROPERTY"].ToString() != "<<Vendor document number>>")
                                                        throw new Exception("Invalid document property.");
                                        
                                                    break;
                                                }
                                 case "Change request":
                                                {
                                                    if (dRw["PROPERTY"].ToString() != "<<CR category>>" 
                                                        && dRw["PROPERTY"].ToString() != "<<CR Reference number>>" 
                                                        && dRw["PROPERTY"].ToString() != "<<CR Status>>")
                                                        throw new Exception("Invalid CR property.");

                                                    break;
                                                }
                                            case "Task":
                                                {
                                                    if (dRw["PROPERTY"].ToString() != "<<Actual Finish(DD-MM-YY)>>" 
                                                        && dRw["PROPERTY"].ToString() != "<<Actual Start(DD-MM-YY)>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Budget Duration>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Client Document Number>>"
                                                        && dRw["PROPERTY"].ToString() != "<<File Name>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Internal Finish(DD-MM-YY)>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Internal Start(DD-MM-YY)>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Meeting Date(DD-MM-YY)>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Percentage Completed>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Revision Number>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Schedule Finish(DD-MM-YY)>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Schedule Start(DD-MM-YY)>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Scheduled By>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Task Name>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Sheet Number>>")
                                                        throw new Exception("Invalid task property.");

                                                    break;
                                                }
                                            case "Workflow":
                                                {
                                                    if (dRw["PROPERTY"].ToString() != "<<Current stage>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Current stage user>>")
                                                        throw new Exception("Invalid workflow property.");
                                                    break;
                                                }
                                            case "Part":
                                                {
                                                    if (dRw["PROPERTY"].ToString() != "<<Collaborator Part number>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Created By>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Source>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Part description>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Part genealogy>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Part number>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Part status>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Released by>>"
                                                        && dRw["PROPERTY"].ToString() != "<<Revision number>>")
                                                        throw new Exception("Invalid part property.");
                                                    break;
                                                }
                                            case "Change Note":
                                                {
                                                    if (dRw["PROPERTY"].ToString() != "<<CN Reference Number>>"
                                                        && dRw["PROPERTY"].ToString() != "<<CN Status>>")
                                                        throw new Exception("Invalid CN property.");
                                                    break;
                                                }
                                        }
                                    }
                                }
                            }

                            // POSITION numbers the rows of each separator separately. Rows whose
                            // CHAR_STRING is "Hyphen(-)" get 0, 1, 2 in the order Select returns
                            // them, and the count starts again for "UnderScore(_)" and "Dot(.)".
                            // With Hyphen, Dot and Hyphen rows, the hyphens get 0 and 1 and the
                            // dot gets 0. Other rows keep their POSITION, such as -1 from
                            // CreateNewRow.
                            try
                            {
                                // Any failure in this block, such as a table without a POSITION
                                // column, lands in the empty catch, and OK still closes and copies
                                // the rows.
                                DataRow[] dRws = null;
                                int i = 0;
                                dRws = oDtGridDetails.Select("CHAR_STRING='Hyphen(-)'");
                                if (dRws.Length != 0)
                                {
                                    foreach (DataRow dRows in dRws)
                                    {
                                        dRows["POSITION"] = i;
                                        i++;
                                    }
                                }

                                i = 0;
                                dRws = oDtGridDetails.Select("CHAR_STRING='UnderScore(_)'");
                                if (dRws.Length != 0)
                                {
                                    foreach (DataRow dRows in dRws)
                                    {
                                        dRows["POSITION"] = i;
                                        i++;
                                    }
                                }
                                i = 0;
                                dRws = oDtGridDetails.Select("CHAR_STRING='Dot(.)'");
                                if (dRws.Length != 0)
                                {
                                    foreach (DataRow dRows in dRws)
                                    {
                                        dRows["POSITION"] = i;
                                        i++;
                                    }
                                }
                                oDtGridDetails.AcceptChanges();
                            }
                            catch { }
                        }
                    }
                }
                
                // In advanced mode with an empty working table, every check is skipped and OK
                // comes straight here, so the caller's table ends up empty.
                this.Close();
                // The table's changes are accepted once more after the close request, and its
                // rows replace the caller's.
                oDtGridDetails.AcceptChanges();
                // ImportRow keeps each row's values and RowState, and after the AcceptChanges
                // above the rows arrive Unchanged. The caller's table object itself stays the
                // same, so references the caller holds to it see the new rows.
                oDtCallerDetails.Clear();
                foreach (DataRow oDr in oDtGridDetails.Rows)
                    oDtCallerDetails.ImportRow(oDr);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName,
                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Normalises a count-like text in place and returns true. False comes back only when an
        /// exception is caught, with its message in sErr. Text that is blank, longer than 100
        /// characters, "0", contains '-', isn't a number or is above 100 becomes "ALL"; any other
        /// text is left as typed, spaces included.
        /// </summary>
        private bool ValidateBasicDetails(ref String sText,ref String sErr)
        {
            bool Validate = false;
            try
            {

                // Length is measured after trimming, so "   " counts as blank and becomes "ALL".
                if (sText.Trim().Length > 100 || sText.Trim().Length <= 0)
                {
                    sText = "ALL";
                }
                // Compared after trimming, so " 0 " also becomes "ALL".
                if (sText.Trim().ToString() == "0")
                {
                    sText = "ALL";
                }
                // A hyphen anywhere, as in "-5" or "1-2", gives "ALL" before any parsing.
                if (sText.Contains("-"))
                    sText = "ALL";

                // "all" or " All " pass without being rewritten, because only the comparison is
                // upper-cased.
                if (sText.Trim().ToUpper() != "ALL")
                { 
                    double res;
                    // Parsing uses NumberStyles.Any with the invariant format. "12.5", "1e2" (100)
                    // and "(5)" (read as -5) all parse and are kept as typed, while "1,000" parses
                    // to 1000 and becomes "ALL".
                    if (!double.TryParse(Convert.ToString(sText.Trim()), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out res))
                    {
                        sText = "ALL";
                    }
                    else
                    {
                        // The limit is inclusive: "100" stays, "100.5" becomes "ALL".
                        if (res > 100)
                        {
                            sText = "ALL";
                        }
                    }
                    // Reaching here yields true whether or not the text was replaced.
                    Validate = true;
                }
                else if (sText.Trim().ToUpper() == "ALL")
                    Validate = true;
                    
            }
            catch (Exception ex)
            {
                Validate = false;
                sErr = ex.Message;
            }
            return Validate;
        }

        /// <summary>
        /// Appends one default row: Document, &lt;&lt;Document Number&gt;&gt;, INSERT "ALL",
        /// CHAR_STRING "First", CONDITION "OR", POSITION -1. It carries OPTION 0 until OK sets 1,
        /// so if Advanced is unchecked and checked again before OK, rBtnAdvaned_CheckedChanged sees
        /// "0" in row 0 and clears all grid rows for a fresh default row. Any failure, including a
        /// null working table, is swallowed, and then no row is added.
        /// </summary>
        private void CreateNewRow()
        {
            try
            {
                DataRow oRw = oDtGridDetails.NewRow();
                oRw["OBJECT"] = "Document";
                oRw["PROPERTY"] = "<<Document Number>>";
                oRw["INSERT"] = "ALL";
                oRw["CHAR_STRING"] = "First";
                oRw["CONDITION"] = "OR";
                oRw["OPTION"] = 0;
                oRw["POSITION"] = -1;
                try
                {
                    // The handler is detached only for the rBtnAdvaned_CheckedChanged call, where
                    // bIsRowAdded is set; when called from gridView1_KeyDown it stays attached and
                    // may run for the new row.
                    if (this.bIsRowAdded)
                        this.gridView1.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);

                    oDtGridDetails.Rows.Add(oRw);
                    oDtGridDetails.AcceptChanges();
                    if (this.bIsRowAdded)
                        this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);

                }
                catch
                {

                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs when a different object is picked in a row's OBJECT cell. It resets that row's
        /// PROPERTY to the first name for the new object and refills the property dropdown with
        /// that object's names. An object outside the seven cases leaves both as they were.
        /// </summary>
        private void RPIobjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Posting first commits the combo's new OBJECT value to the bound row, so the
                // focused row read below already holds the new object.
                gcAdvanced.MainView.PostEditor();
                oDtGridDetails.AcceptChanges();
                DataTable dtSelected = new DataTable();
                // The view's rows are copied into a new table only to get a table with matching
                // columns; the emptiness check ends the handler for an empty grid.
                dtSelected = ((DataView)this.gcAdvanced.FocusedView.DataSource).ToTable();
                dtSelected.AcceptChanges();

                if (dtSelected == null || dtSelected.Rows.Count <= 0 || dtSelected == null)
                {
                    return;                    
                }
                // dtSelected is emptied and refilled with a copy of just the focused row, so
                // Rows[0] below holds that row's values.
                dtSelected.Rows.Clear();
                dtSelected.ImportRow((gcAdvanced.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow((gcAdvanced.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).FocusedRowHandle));
                if (dtSelected == null)
                {
                    return;
                }
                if (dtSelected.Rows.Count > 0)
                {
                    DataRow[] dR = null;
                    switch (dtSelected.Rows[0]["OBJECT"].ToString())
                    {
                        case "Change request":
                            {
                                RPIproperties.Items.Clear();
                                // The focused row is found in the form's table by matching all
                                // five columns. Its PROPERTY is reset to the first name of the new
                                // object's list, so a property belonging to the previous object
                                // isn't carried over. The reset value is also the first dropdown
                                // item, so the cell shows a value the editor offers.
                                dR = oDtGridDetails.Select("OBJECT='" + dtSelected.Rows[0]["OBJECT"].ToString() + "' AND PROPERTY='" + oTools.CompileSQL(dtSelected.Rows[0]["PROPERTY"].ToString()) + "' AND CONDITION='" + dtSelected.Rows[0]["CONDITION"].ToString() + "' AND CHAR_STRING='" + dtSelected.Rows[0]["CHAR_STRING"].ToString() + "' AND INSERT='" + oTools.CompileSQL(dtSelected.Rows[0]["INSERT"].ToString()) + "'");
                                // If two rows agree in all five columns, only the first match is
                                // reset. When nothing matches, PROPERTY keeps its old value while
                                // the dropdown still changes.
                                if (dR.Length != 0)
                                {
                                    dR[0]["PROPERTY"] = "<<CR category>>";
                                    oDtGridDetails.AcceptChanges();
                                }
                                this.RPIproperties.Items.Add("<<CR category>>");
                                this.RPIproperties.Items.Add("<<CR Reference number>>");
                                this.RPIproperties.Items.Add("<<CR Status>>");
                                // The PROPERTY column uses this one editor item for every row, so
                                // the refilled list applies to whichever row is edited next.
                                this.gcAdvanced.RepositoryItems.Add(this.RPIproperties);
                                

                                break;
                            }
                        case "Document":
                            {
                                RPIproperties.Items.Clear();
                                dR = oDtGridDetails.Select("OBJECT='" + dtSelected.Rows[0]["OBJECT"].ToString() + "' AND PROPERTY='" + oTools.CompileSQL(dtSelected.Rows[0]["PROPERTY"].ToString()) + "' AND CONDITION='" + dtSelected.Rows[0]["CONDITION"].ToString() + "' AND CHAR_STRING='" + dtSelected.Rows[0]["CHAR_STRING"].ToString() + "' AND INSERT='" + oTools.CompileSQL(dtSelected.Rows[0]["INSERT"].ToString()) + "'");
                                if (dR.Length != 0)
                                {
                                    dR[0]["PROPERTY"] = "<<Client document number>>";
                                    oDtGridDetails.AcceptChanges();
                                }
                                this.RPIproperties.Items.Add("<<Client document number>>");
                                this.RPIproperties.Items.Add("<<Created By>>");
                                this.RPIproperties.Items.Add("<<Customer Name>>");
                                this.RPIproperties.Items.Add("<<Document description>>");
                                this.RPIproperties.Items.Add("<<Document Genealogy>>");
                                this.RPIproperties.Items.Add("<<Document Number>>");
                                this.RPIproperties.Items.Add("<<Document Status>>");
                                this.RPIproperties.Items.Add("<<File Name>>");
                                this.RPIproperties.Items.Add("<<Released by>>");
                                this.RPIproperties.Items.Add("<<Lifecycle Status>>");
                                this.RPIproperties.Items.Add("<<Internal Revision Number>>");
                                this.RPIproperties.Items.Add("<<Sheet Number>>");
                                this.RPIproperties.Items.Add("<<Sheet Size>>");
                                this.RPIproperties.Items.Add("<<Vendor document number>>");
                                this.gcAdvanced.RepositoryItems.Add(this.RPIproperties);
                                gcAdvanced.MainView.PostEditor();
                                oDtGridDetails.AcceptChanges();
                                break;
                            }
                        case "Project":
                            {
                                RPIproperties.Items.Clear();
                                dR = oDtGridDetails.Select("OBJECT='" + dtSelected.Rows[0]["OBJECT"].ToString() + "' AND PROPERTY='" + oTools.CompileSQL(dtSelected.Rows[0]["PROPERTY"].ToString()) + "' AND CONDITION='" + dtSelected.Rows[0]["CONDITION"].ToString() + "' AND CHAR_STRING='" + dtSelected.Rows[0]["CHAR_STRING"].ToString() + "' AND INSERT='" + oTools.CompileSQL(dtSelected.Rows[0]["INSERT"].ToString()) + "'");
                                if (dR.Length != 0)
                                {
                                    dR[0]["PROPERTY"] = "<<End Date(DD-MM-YY)>>";
                                    oDtGridDetails.AcceptChanges();
                                }
                                RPIproperties.Items.Add("<<End Date(DD-MM-YY)>>");
                                RPIproperties.Items.Add("<<Project Description>>");
                                RPIproperties.Items.Add("<<Project ID>>");
                                RPIproperties.Items.Add("<<Project Short description>>");
                                RPIproperties.Items.Add("<<Project Manager>>");
                                RPIproperties.Items.Add("<<Start Date(DD-MM-YY)>>");
                                gcAdvanced.RepositoryItems.Add(RPIproperties);

                                break;
                            }
                        case "Task":
                            {
                                RPIproperties.Items.Clear();
                                dR = oDtGridDetails.Select("OBJECT='" + dtSelected.Rows[0]["OBJECT"].ToString() + "' AND PROPERTY='" + oTools.CompileSQL(dtSelected.Rows[0]["PROPERTY"].ToString()) + "' AND CONDITION='" + dtSelected.Rows[0]["CONDITION"].ToString() + "' AND CHAR_STRING='" + dtSelected.Rows[0]["CHAR_STRING"].ToString() + "' AND INSERT='" + oTools.CompileSQL(dtSelected.Rows[0]["INSERT"].ToString()) + "'");
                                if (dR.Length != 0)
                                {
                                    dR[0]["PROPERTY"] = "<<Task Name>>";
                                    oDtGridDetails.AcceptChanges();
                                }
                                this.RPIproperties.Items.Add("<<Task Name>>");
                                this.RPIproperties.Items.Add("<<Actual Finish(DD-MM-YY)>>");
                                this.RPIproperties.Items.Add("<<Actual Start(DD-MM-YY)>>");
                                this.RPIproperties.Items.Add("<<Budget Duration>>");
                                this.RPIproperties.Items.Add("<<Client Document Number>>");
                                this.RPIproperties.Items.Add("<<File Name>>");
                                this.RPIproperties.Items.Add("<<Internal Finish(DD-MM-YY)>>");
                                this.RPIproperties.Items.Add("<<Internal Start(DD-MM-YY)>>");
                                this.RPIproperties.Items.Add("<<Percentage Completed>>");
                                this.RPIproperties.Items.Add("<<Revision Number>>");
                                this.RPIproperties.Items.Add("<<Schedule Finish(DD-MM-YY)>>");
                                this.RPIproperties.Items.Add("<<Schedule Start(DD-MM-YY)>>");
                                this.RPIproperties.Items.Add("<<Scheduled By>>");
                                this.RPIproperties.Items.Add("<<Sheet Number>>");
                                gcAdvanced.RepositoryItems.Add(RPIproperties);
                                // This accepts the one-row copy only; the working table was
                                // already accepted above.
                                dtSelected.AcceptChanges();
                                gcAdvanced.MainView.PostEditor();
                                break;
                            }
                        case "Workflow":
                            {
                                RPIproperties.Items.Clear();
                                dR = oDtGridDetails.Select("OBJECT='" + dtSelected.Rows[0]["OBJECT"].ToString() + "' AND PROPERTY='" + oTools.CompileSQL(dtSelected.Rows[0]["PROPERTY"].ToString()) + "' AND CONDITION='" + dtSelected.Rows[0]["CONDITION"].ToString() + "' AND CHAR_STRING='" + dtSelected.Rows[0]["CHAR_STRING"].ToString() + "' AND INSERT='" + oTools.CompileSQL(dtSelected.Rows[0]["INSERT"].ToString()) + "'");
                                if (dR.Length != 0)
                                {
                                    dR[0]["PROPERTY"] = "<<Current stage>>";
                                    oDtGridDetails.AcceptChanges();
                                }
                                this.RPIproperties.Items.Add("<<Current stage>>");
                                this.RPIproperties.Items.Add("<<Current stage user>>");
                                this.gcAdvanced.RepositoryItems.Add(this.RPIproperties);
                                break;
                            }
                        case "Part":
                            {
                                RPIproperties.Items.Clear();
                                dR = oDtGridDetails.Select("OBJECT='" + dtSelected.Rows[0]["OBJECT"].ToString() + "' AND PROPERTY='" + oTools.CompileSQL(dtSelected.Rows[0]["PROPERTY"].ToString()) + "' AND CONDITION='" + dtSelected.Rows[0]["CONDITION"].ToString() + "' AND CHAR_STRING='" + dtSelected.Rows[0]["CHAR_STRING"].ToString() + "' AND INSERT='" + oTools.CompileSQL(dtSelected.Rows[0]["INSERT"].ToString()) + "'");
                                if (dR.Length != 0)
                                {
                                    dR[0]["PROPERTY"] = "<<Collaborator Part number>>";
                                    oDtGridDetails.AcceptChanges();
                                }
                                this.RPIproperties.Items.Add("<<Collaborator Part number>>");
                                this.RPIproperties.Items.Add("<<Created By>>");
                                this.RPIproperties.Items.Add("<<Source>>");
                                this.RPIproperties.Items.Add("<<Part description>>");
                                this.RPIproperties.Items.Add("<<Part genealogy>>");
                                this.RPIproperties.Items.Add("<<Part number>>");
                                this.RPIproperties.Items.Add("<<Part status>>");
                                this.RPIproperties.Items.Add("<<Released by>>");
                                this.RPIproperties.Items.Add("<<Revision number>>");
                                this.gcAdvanced.RepositoryItems.Add(this.RPIproperties);
                                break;
                            }
                        case "Change Note":
                            {
                                RPIproperties.Items.Clear();
                                dR = oDtGridDetails.Select("OBJECT='" + dtSelected.Rows[0]["OBJECT"].ToString() + "' AND PROPERTY='" + oTools.CompileSQL(dtSelected.Rows[0]["PROPERTY"].ToString()) + "' AND CONDITION='" + dtSelected.Rows[0]["CONDITION"].ToString() + "' AND CHAR_STRING='" + dtSelected.Rows[0]["CHAR_STRING"].ToString() + "' AND INSERT='" + oTools.CompileSQL(dtSelected.Rows[0]["INSERT"].ToString()) + "'");
                                if (dR.Length != 0)
                                {
                                    dR[0]["PROPERTY"] = "<<CN Reference Number>>";
                                    oDtGridDetails.AcceptChanges();
                                }
                                this.RPIproperties.Items.Add("<<CN Reference Number>>");
                                this.RPIproperties.Items.Add("<<CN Status>>");                             
                                this.gcAdvanced.RepositoryItems.Add(this.RPIproperties);
                                break;
                            }
                    }
                }
                // Posts any pending edit and accepts it, so the form's table matches what the grid
                // shows.
                gcAdvanced.MainView.PostEditor();
                oDtGridDetails.AcceptChanges();

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName,
                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// Wired by the designer to the condition editor's KeyDown and left empty, so keys in that
        /// editor get only the editor's own handling.
        /// </summary>
        private void RPIconditions_KeyDown(object sender, KeyEventArgs e)
        {
            
        }

        /// <summary>
        /// Runs on each focus move in the grid. It makes the newly focused row's CONDITION either
        /// AND or OR and refills the shared property dropdown with that row's object names, without
        /// changing its PROPERTY. It is skipped while bIsRowAdded is set, while the view has no
        /// rows, and while it is detached during row removal.
        /// </summary>
        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            try
            {
                DataTable dtSelected = new DataTable();
                // The ToTable copy only serves the row count; an empty view ends the handler
                // before any change.
                dtSelected = ((DataView)this.gcAdvanced.FocusedView.DataSource).ToTable();
                if (dtSelected == null || dtSelected.Rows.Count <= 0) return;
                if (this.gcAdvanced.DataSource == null) return;
                if(this.bIsRowAdded)return;

                oSelectedRow = new int[5];
                
                // GetSelectedRows gives the handles of the view's selected rows; only the first is
                // read below.
                oSelectedRow = (gcAdvanced.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetSelectedRows();
                if (oSelectedRow.Length != 0)
                {
                    oSelectedDataRows = new DataRow[oSelectedRow.Length];
                    oSelectedDataRows[0] = (gcAdvanced.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(oSelectedRow[0]);
                    // A CONDITION other than AND or OR, compared trimmed and upper-cased, is
                    // overwritten with "OR" in the bound row: "" or "|OR|" becomes "OR", while "
                    // and " is kept as it is. The change isn't accepted here, so the row stays
                    // modified until the next AcceptChanges.
                    if (oSelectedDataRows[0]["CONDITION"].ToString().Trim().ToUpper() != "AND" && oSelectedDataRows[0]["CONDITION"].ToString().Trim().ToUpper() != "OR")
                    oSelectedDataRows[0]["CONDITION"] = "OR";


                    // These names mirror the lists in RPIobjects_SelectedIndexChanged and the
                    // checks in OK; all three have to change together.
                    switch (oSelectedDataRows[0]["OBJECT"].ToString())
                    {
                        case "Change request":
                            {
                                RPIproperties.Items.Clear();
                                this.RPIproperties.Items.Add("<<CR category>>");
                                this.RPIproperties.Items.Add("<<CR Reference number>>");
                                this.RPIproperties.Items.Add("<<CR Status>>");
                                this.gcAdvanced.RepositoryItems.Add(this.RPIproperties);

                                break;
                            }
                        case "Document":
                            {
                                RPIproperties.Items.Clear();
                                this.RPIproperties.Items.Add("<<Client document number>>");
                                this.RPIproperties.Items.Add("<<Created By>>");
                                this.RPIproperties.Items.Add("<<Customer Name>>");
                                this.RPIproperties.Items.Add("<<Document description>>");
                                this.RPIproperties.Items.Add("<<Document Genealogy>>");
                                this.RPIproperties.Items.Add("<<Document Number>>");
                                this.RPIproperties.Items.Add("<<Document Status>>");
                                this.RPIproperties.Items.Add("<<File Name>>");
                                this.RPIproperties.Items.Add("<<Released by>>");
                                this.RPIproperties.Items.Add("<<Lifecycle Status>>");
                                this.RPIproperties.Items.Add("<<Internal Revision Number>>");
                                this.RPIproperties.Items.Add("<<Sheet Number>>");
                                this.RPIproperties.Items.Add("<<Sheet Size>>");
                                this.RPIproperties.Items.Add("<<Vendor document number>>");
                                this.gcAdvanced.RepositoryItems.Add(this.RPIproperties);
                                break;
                            }
                        case "Project":
                            {
                                RPIproperties.Items.Clear();
                                RPIproperties.Items.Add("<<End Date(DD-MM-YY)>>");
                                RPIproperties.Items.Add("<<Project Description>>");
                                RPIproperties.Items.Add("<<Project ID>>");
                                RPIproperties.Items.Add("<<Project Short description>>");
                                RPIproperties.Items.Add("<<Project Manager>>");
                                RPIproperties.Items.Add("<<Start Date(DD-MM-YY)>>");
                                gcAdvanced.RepositoryItems.Add(RPIproperties);

                                break;
                            }
                        case "Task":
                            {
                                RPIproperties.Items.Clear();
                                this.RPIproperties.Items.Add("<<Task Name>>");
                                this.RPIproperties.Items.Add("<<Actual Finish(DD-MM-YY)>>");
                                this.RPIproperties.Items.Add("<<Actual Start(DD-MM-YY)>>");
                                this.RPIproperties.Items.Add("<<Budget Duration>>");
                                this.RPIproperties.Items.Add("<<Client Document Number>>");
                                this.RPIproperties.Items.Add("<<File Name>>");
                                this.RPIproperties.Items.Add("<<Internal Finish(DD-MM-YY)>>");
                                this.RPIproperties.Items.Add("<<Internal Start(DD-MM-YY)>>");
                                this.RPIproperties.Items.Add("<<Percentage Completed>>");
                                this.RPIproperties.Items.Add("<<Revision Number>>");
                                this.RPIproperties.Items.Add("<<Schedule Finish(DD-MM-YY)>>");
                                this.RPIproperties.Items.Add("<<Schedule Start(DD-MM-YY)>>");
                                this.RPIproperties.Items.Add("<<Scheduled By>>");
                                this.RPIproperties.Items.Add("<<Sheet Number>>");
                                gcAdvanced.RepositoryItems.Add(RPIproperties);
                                break;
                            }
                        case "Workflow":
                            {
                                RPIproperties.Items.Clear();
                                this.RPIproperties.Items.Add("<<Current stage>>");
                                this.RPIproperties.Items.Add("<<Current stage user>>");
                                this.gcAdvanced.RepositoryItems.Add(this.RPIproperties);
                                break;
                            }
                        case "Part":
                            {
                                RPIproperties.Items.Clear();
                                this.RPIproperties.Items.Add("<<Collaborator Part number>>");
                                this.RPIproperties.Items.Add("<<Created By>>");
                                this.RPIproperties.Items.Add("<<Source>>");
                                this.RPIproperties.Items.Add("<<Part description>>");
                                this.RPIproperties.Items.Add("<<Part genealogy>>");
                                this.RPIproperties.Items.Add("<<Part number>>");
                                this.RPIproperties.Items.Add("<<Part status>>");
                                this.RPIproperties.Items.Add("<<Released by>>");
                                this.RPIproperties.Items.Add("<<Revision number>>");
                                this.gcAdvanced.RepositoryItems.Add(this.RPIproperties);
                                break;
                            }
                        case "Change Note":
                            {
                                RPIproperties.Items.Clear();
                                this.RPIproperties.Items.Add("<<CN Reference Number>>");
                                this.RPIproperties.Items.Add("<<CN Status>>");                               
                                this.gcAdvanced.RepositoryItems.Add(this.RPIproperties);
                                break;
                            }
                    }
                }
                // Posts any open cell edit so it reaches the bound row.
                gcAdvanced.MainView.PostEditor();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName,
                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
        }

        /// <summary>
        /// After a Yes to the confirmation, deletes every selected grid row from the working table
        /// and accepts the deletions. Errors inside the deletion loop are only logged, while errors
        /// outside it are shown and logged.
        /// </summary>
        private void tsmDelete_Click(object sender, EventArgs e)
        {
            int[] SelectedRow = null;
            String sSelectedRow = string.Empty;
            try
            {

                if (System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_744"), this.oTools.ApplicationName,
                             MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                {

                    SelectedRow = this.gridView1.GetSelectedRows();
                    // Kept so that focus can return to the same handle after each deletion.
                    int col_handle = this.gridView1.FocusedRowHandle;
                    // When nothing is selected, the loop has no handles and deletes nothing, and
                    // the accept below still runs.
                    if (SelectedRow != null)
                    {
                        try
                        {
                            // BeginUpdate holds redraws until EndUpdate in finally, which runs
                            // even when a deletion throws.
                            this.gridView1.BeginUpdate();

                            // Deleting from the highest handle down keeps the lower handles
                            // pointing at the same rows: selected [3, 1] sorts to [1, 3], so row 3
                            // goes first and row 1 is still the same row when its turn comes.
                            Array.Sort(SelectedRow);

                            for (int i = SelectedRow.Length - 1; i >= 0; i--)
                            {
                                if (sSelectedRow == string.Empty)
                                    sSelectedRow = this.gridView1.GetFocusedRowCellValue("OBJECT").ToString();
                                else
                                    sSelectedRow = sSelectedRow + "," + this.gridView1.GetFocusedRowCellValue("OBJECT").ToString();
                                try
                                {
                                    // Detached so that DeleteRow's own focus move doesn't run
                                    // gridView1_FocusedRowChanged against a row being removed.
                                    this.gridView1.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
                                    this.gridView1.DeleteRow(SelectedRow[i]);
                                }
                                catch
                                {

                                }
                                finally
                                {
                                    // After re-attaching, focus moves one row on and then back, so
                                    // a real focus change runs gridView1_FocusedRowChanged for the
                                    // row now at the saved handle. With focus on handle 2 and that
                                    // row deleted, the row that was at 3 moves to 2, and its
                                    // CONDITION and dropdown are refreshed.
                                    this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
                                    this.gridView1.FocusedRowHandle = col_handle + 1;
                                    this.gridView1.FocusedRowHandle = col_handle;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                            }
                            catch { }
                        }
                        finally
                        {
                            this.gridView1.EndUpdate();
                        }
                    }
                    // Makes the deletions final in the form's table, so they don't linger as
                    // Deleted rows.
                    oDtGridDetails.AcceptChanges();

                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName,
                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                SelectedRow = null;
                sSelectedRow = String.Empty;
            }

        }

        /// <summary>
        /// Entering advanced mode discards a basic-mode row (OPTION "0") from the form's copy of
        /// the table straight away, before OK is pressed. An empty table then gets one default
        /// row so the grid is never bound empty.
        /// </summary>
        private void rBtnAdvaned_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The handler also runs when Advanced becomes unchecked; that case does nothing
                // here, and rBtnBasicOption_CheckedChanged disables the grid.
                if (rBtnAdvaned.Checked == true)
                {
                    this.gcAdvanced.Enabled = true;

                    if (oDtGridDetails != null)
                    {
                        if (oDtGridDetails.Rows.Count > 0)
                        {
                            // A DBNull OPTION is left alone, so those rows stay and no default row
                            // is added.
                            if (oDtGridDetails.Rows[0]["OPTION"] != DBNull.Value)
                            {
                                if (oDtGridDetails.Rows[0]["OPTION"].ToString() == "0")
                                    oDtGridDetails.Rows.Clear();
                            }
                        }
                    }
                    // Rows that are already advanced, such as those Load bound, leave the grid as
                    // it is; only an empty table gets a default row and is bound here. With a null
                    // working table, CreateNewRow adds nothing and reading DefaultView throws into
                    // the empty catch, leaving the grid unbound.
                    if (oDtGridDetails == null || oDtGridDetails.Rows.Count <= 0)
                    {
                        // CreateNewRow swallows its own errors, so the flag is always lowered
                        // again after it returns.
                        this.bIsRowAdded = true;
                        CreateNewRow();
                        this.bIsRowAdded = false;
                        gcAdvanced.DataSource = oDtGridDetails.DefaultView;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Only disables the grid. The grid rows stay in the working table until OK replaces them
        /// with the single basic row, so switching back to Advanced before OK finds them again,
        /// unless row 0 has OPTION 0.
        /// </summary>
        private void rBtnBasicOption_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rBtnBasicOption.Checked == true)
                    this.gcAdvanced.Enabled = false;
            }
            catch { }

        }

        /// <summary>
        /// Enables Delete only when the table has more than one row, so the menu never offers to
        /// remove a lone row; the menu itself still opens. An unbound grid disables the item. The
        /// item keeps its last state when the working table is null.
        /// </summary>
        private void conMnuDeleteEntry_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (gcAdvanced.FocusedView.DataSource == null)
                {
                    this.tsmDelete.Enabled = false;
                    return;
                }

                if (oDtGridDetails != null && oDtGridDetails.Rows.Count <= 1)
                    tsmDelete.Enabled = false;
                else if (oDtGridDetails != null && oDtGridDetails.Rows.Count > 1)
                    this.tsmDelete.Enabled = true;
            }
            catch { }
        }

        /// <summary>
        /// Wired by the designer to the CHAR_STRING editor's SelectedIndexChanged and left empty,
        /// so picking a separator runs no extra code.
        /// </summary>
        private void RPIcharStringEdit_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Supplies grid tooltips only over row indicator cells. Everywhere else in the grid,
        /// e.Info is set to null and no tooltip is shown; over another control the handler returns
        /// without setting it.
        /// </summary>
        private void tlpGrid_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {

                if (e.SelectedControl != this.gcAdvanced)
                    return;
                String sToolTip = String.Empty;                
                DevExpress.Utils.ToolTipControlInfo info = null;
                // A point over no grid view returns before e.Info is set.
                DevExpress.XtraGrid.Views.Grid.GridView view = this.gcAdvanced.GetViewAt(e.ControlMousePosition) as DevExpress.XtraGrid.Views.Grid.GridView;
                if (view == null) return;
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitINfo = view.CalcHitInfo(e.ControlMousePosition);
                DataRow dr = null;
                if (hitINfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowIndicator)
                {
                    // The key joins the hit area and the row handle, as in "RowIndicator3", so
                    // each row's indicator counts as a separate tooltip object.
                    Object oToolTipKey = hitINfo.HitTest.ToString() + hitINfo.RowHandle.ToString();
                    dr = view.GetDataRow(hitINfo.RowHandle);
                    if (dr != null)
                    {
                        // Whatever the switch chooses, the line after it sets the same hint for
                        // every indicator row that has a data row, so CONDITION doesn't change the
                        // text.
                        switch (dr["CONDITION"].ToString())
                        {
                            case "AND":
                            case "OR":
                                    {
                                    sToolTip = "Press 'Enter key' to specify next criteria.";
                                    info = new DevExpress.Utils.ToolTipControlInfo(oToolTipKey, sToolTip);
                                    }
                                break;
                        }
                        info = new DevExpress.Utils.ToolTipControlInfo(oToolTipKey, "Press 'Enter key' to specify next criteria.");
                    }
                }
                e.Info = info;
            }
            catch (Exception ex)
            {
                // Failures are only logged; no message box appears.
                oTools.ErrorLog(ex.ToString(), ex.Message, "tlpGrid_GetActiveObjectInfo", this.Name, "Document");
            }
        }

        /// <summary>
        /// Enter anywhere in the grid appends a default row through CreateNewRow, the action the
        /// hint over row indicators describes. Two presses give two identical Document /
        /// &lt;&lt;Document Number&gt;&gt; rows, which OK rejects as duplicates until one of them
        /// is changed.
        /// </summary>
        private void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Keys.Return and Keys.Enter are the same key value, so either name matches the
                // Enter key.
                if (e.KeyCode == Keys.Return)
                {
                    CreateNewRow();
                }
            }
            catch { }
        }

        /// <summary>
        /// Passes this form by ref, with the assembly name, to CGuiApi.CustomiseUI. The WEI_IGNORE
        /// return skips nothing, since it is the last step, and any exception is swallowed so Load
        /// goes on to its CWEIManager step.
        /// </summary>
        private void Localise()
        {
            Shared.CGuiApi oGuiApi = new Shared.CGuiApi();
            Form frm = null;
            string sErr = string.Empty;

            try
            {
                frm = this;
                if (oGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref frm, ref sErr) == (int)Shared.WEI_Helper.RESULT.WEI_IGNORE)
                {
                    return;
                }
            }
            catch { }
        }
    }
}
