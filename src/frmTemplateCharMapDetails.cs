/*
 * Runs a modal Windows Forms dialog that edits how one template's characteristics map to places in
 * the template file: a location and container pair, or a bookmark. The caller sets the template
 * properties before showing the form, because the Load handler reads them. Load fills the mode
 * combos, sets captions and visible columns for the file type, and fetches two tables into
 * oDsTemplateDetails. Tables[0] holds TEMPLATE_DTL rows and is bound to xtlDP; Tables[1] holds
 * TEMPLATE_DTL_CUSTOM rows and is bound to xtlCDP. The add and remove buttons write to the
 * database at once and update the bound tables. Save runs in order btnSave_Click checks,
 * SaveMapping, signatruevalidate and then SaveTemplateHtml, which uploads the HTML copy that
 * ReadBookMarks left in sHtmlPath.
 */
namespace Document {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Data;
    using DevExpress.XtraGrid.Columns;
    using Shared;
    using WSecurity; using Tools = Shared.Tools;
    using WBizLogics;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using System.Linq;
    using System.Collections;
    using HtmlAgilityPack;
    using System.Drawing.Imaging;
    using System.IO;

    /// <summary>
    /// Represents the template character mapping page
    /// </summary>
    public class frmTemplateCharMapDetails : System.Windows.Forms.Form {
        /// <summary>
        /// Supplied by the constructor and used for every query, status message, error log and
        /// application name on this form; Load reads it, so it must be set before the form is
        /// shown.
        /// </summary>
        private Tools oTools;
        /// <summary>
        /// Shared by all handlers: Tables[0] comes from the TEMPLATE_DTL join and Tables[1] from
        /// the TEMPLATE_DTL_CUSTOM join, both filled by ShowDetails in that order. The grids edit
        /// these rows directly, and the save code reads them back.
        /// </summary>
        private DataSet oDsTemplateDetails = null;
        private DataSet oDsTemplateDtlFieldsDetails = null;
        /// <summary>
        /// Template key placed in every WHERE clause and INSERT built here. A value above zero also
        /// makes SaveMapping look up the file type before validating against the file.
        /// </summary>
        private int iTemplateID = 0;
        /// <summary>
        /// FILE_INDEX id of the template file, read by ReadBookMarks. A nonzero value, together
        /// with a temp location, sends SaveMapping to file validation instead of database updates.
        /// SaveTemplateHtml reuses this field to receive the id of the saved HTML file, so after
        /// that call it holds that id.
        /// </summary>
        private int iFileID = 0;
        /// <summary>
        /// Local path of the template file. Its name without extension becomes the default LOCATION
        /// in insertion mode. Its directory is used for the generated drawing, and its extension
        /// picks the FILE_TYPE lookup.
        /// </summary>
        private string sTemplateFileTempLocation = "";
        /// <summary>
        /// File type code compared by exact, case-sensitive string match in every switch here. Some
        /// codes carry a leading dot (".IDW", ".MSG") and others do not ("DWG", "DOC"), so a caller
        /// must pass the exact form used in these cases.
        /// </summary>
        private string sTemplateFileType = "";
        /// <summary>
        /// Shown read-only in txtSTN by ShowDetails.
        /// </summary>
        private string sTemplateName = "";
        private int iDocumentGenealogy = -1;
        /// <summary>
        /// Last WRENCH_FIELD handled by xtlDP_CellValueChanged, so the container lookup there runs
        /// once per field until another field's container is edited.
        /// </summary>
        private string sAttributeForEdit = "";
        /// <summary>
        /// CLASS_ID counterpart of sAttributeForEdit for the custom grid. It starts at -1 so the
        /// first edited class always passes the comparison.
        /// </summary>
        private int iAttributForid = -1;
        /// <summary>
        /// A value of 1 switches the form to insertion mode. ShowDetails hides both location
        /// columns and ticks chkTemplateToInsert. SaveMapping fills empty LOCATION values with the
        /// template file name and validates a newly created DWG instead of the template itself.
        /// </summary>
        private int iTemplateToinsert = -1;
        /// <summary>
        /// Empty until ReadBookMarks converts a .DOC, .DOCX or .RTF template to HTML.
        /// SaveTemplateHtml does nothing while it stays empty.
        /// </summary>
        private string sHtmlPath = string.Empty;

        #region New Code

        #region Getter and Setter

        /// <summary>
        /// These setters only store values. Load, ShowDetails and SaveMapping read them later, so
        /// the caller must set them all before showing the form.
        /// </summary>
        public int TemplateID { get { return iTemplateID; } set { this.iTemplateID = value; } }
        public string TemplateFileType { get { return sTemplateFileType; } set { this.sTemplateFileType = value; } }
        public string TemplateName { get { return sTemplateName; } set { this.sTemplateName = value; } }
        /// <summary>
        /// Backs iFileID. Read after a save, it may return the HTML file id that SaveTemplateHtml
        /// stored there rather than the template's file id.
        /// </summary>
        public int TemplateFileID { get { return iFileID; } set { this.iFileID = value; } }
        public string TempleFileTempLocation { get { return sTemplateFileTempLocation; } set { this.sTemplateFileTempLocation = value; } }
        public int DocumentGenealogy { set { this.iDocumentGenealogy = value; } }

        /// <summary>
        /// For native go 1 for native create drawing from template to drawing template column will be diplayed
        /// </summary>
        public int TemplateToinsert { get { return iTemplateToinsert; } set { this.iTemplateToinsert = value; } }

        #endregion

        #region General Methods

        /// <summary>
        /// The order matters here. ManageCharacterMode fills the mode combos before ShowDetails
        /// binds the grids, and oDsTemplateDetails is created before ShowDetails fills it. The
        /// empty catch at the end means an exception in any step silently skips the steps after it,
        /// including the cursor reset.
        /// </summary>
        private void frmTemplateCharMapDetails_Load(object sender, EventArgs e) {
            try {
                // Status text and wait cursor cover the whole load; the argument-less Msg call and
                // Cursors.Default below end that state.
                oTools.Msg("Initialising");
                Cursor.Current = Cursors.WaitCursor;
                Shared.WidowsXP.XPVisualize(this);
                oTools.Localize(this, Shared.Enumerators.FormID.frmTemplateCharMapDetails);
                // A fresh DataSet for GetData to fill. The save and validation code test it for
                // null and table counts before indexing.
                oDsTemplateDetails = new DataSet();
                // Hidden until a row whose CHAR_NAME is CHECKLIST is clicked or focused in xtlDP.
                btn_ConfigureAttribute.Visible = false;
                ManageSecurity();
                // Must run before ShowDetails so the CHAR_MODE editors already hold the items
                // valid for this file type when rows are displayed.
                ManageCharacterMode();
                // Sets columns and captions, may read bookmarks from the file, then loads and
                // binds both tables.
                ShowDetails();
                oTools.Msg();
                Cursor.Current = Cursors.Default;

                CWEIManager CWEIObject = default(CWEIManager);
                object objThis = null;
                // The manager gets the shared tools and, through objThis, this form. Initialise's
                // return code is tested, but its empty block ignores the result, so a failure here
                // does not affect the form.
                CWEIObject = new CWEIManager(ref oTools);
                objThis = this;
                string sErrMsg = string.Empty;
                // WEI call for Character Mapping screen
                if (!(CWEIObject.Initialise(this.GetType().Assembly.ManifestModule.Name, this.Name, ref objThis, ref sErrMsg) == 1)) { }
            }
            catch {
            }
        }

        private void btnExit_Click(object sender, System.EventArgs e) {
            // Closes without saving; edits not yet saved by btnSave_Click are lost with the form.
            Close();
        }

        /// <summary>
        /// Managing security
        /// </summary>
        private void ManageSecurity() {
        }

        #endregion

        #region DataMethods

        /// <summary>
        /// Shows the template charachter map details
        /// </summary>
        private void ShowDetails() {
            // Three phases: reset column positions, adjust captions and columns for the file type,
            // then run both SELECTs in one GetData call and bind the results. A VisibleIndex of -1
            // hides a column in the DevExpress tree list.
            int iRet = -1;
            string sErr = string.Empty;
            // Two statements, so GetData yields two tables. Index 0 is the standard map and index
            // 1 the custom map, and the binding code below depends on that order.
            string[] sQArr = new string[2];
            try {
                // Baseline layout applied before the switch. tlcDPLocation and tlcDPContainer
                // belong to xtlDP, while the tlcCDP columns belong to xtlCDP, so the shared index
                // 3 does not collide.
                txtSTN.Text = sTemplateName;
                tlcDPLocation.VisibleIndex = 2;
                tlcCDPLocation.VisibleIndex = 3;
                tlcDPContainer.VisibleIndex = 3;
                tlcCDPContainer.VisibleIndex = 4;
                tlcINITIAL.VisibleIndex = -1;
                // In insertion mode LOCATION is filled automatically from the template file name
                // at save time, so the location columns are hidden from both grids.
                if (iTemplateToinsert == 1) {
                    this.tlcCDPLocation.VisibleIndex = -1;
                    tlcDPLocation.VisibleIndex = -1;
                    this.chkTemplateToInsert.CheckState = System.Windows.Forms.CheckState.Checked;
                }
                // A type that matches no case keeps the baseline layout and the designer's
                // captions.
                switch (sTemplateFileType) {
                    // Location and container captions come from message resources keyed per file
                    // type; INITIAL stays hidden for this type.
                    case "DGN":
                        txtSFT.Text = "Microstation File";
                        tlcDPLocation.Caption = WMsg.MsgManager.GetCaptions("M_494");
                        tlcDPContainer.Caption = WMsg.MsgManager.GetCaptions("M_493");
                        tlcCDPLocation.Caption = WMsg.MsgManager.GetCaptions("M_494");
                        tlcCDPContainer.Caption = WMsg.MsgManager.GetCaptions("M_493");
                        tlcINITIAL.Visible = false;
                        break;

                    // Only this case makes INITIAL visible, placing it just after the signature
                    // column of xtlDP.
                    case "DWG":
                        txtSFT.Text = "AutoCAD File";

                        tlcDPLocation.Caption = WMsg.MsgManager.GetCaptions("M_324");
                        tlcDPContainer.Caption = WMsg.MsgManager.GetCaptions("M_316");
                        tlcCDPLocation.Caption = WMsg.MsgManager.GetCaptions("M_324");
                        tlcCDPContainer.Caption = WMsg.MsgManager.GetCaptions("M_316");
                        tlcINITIAL.Visible = true;
                        // tlcSignatureBi.VisibleIndex was not changed above, so INITIAL lands
                        // directly after the signature column.
                        tlcINITIAL.VisibleIndex = tlcSignatureBi.VisibleIndex + 1;

                        break;

                    // Word templates add the bookmark columns. The blank item is added before
                    // ReadBookMarks appends real names, so it is first in the list and lets a user
                    // clear a bookmark in this non-typing combo.
                    case "DOC":
                        txtSFT.Text = "MS Word File";

                        tlcDPLocation.Caption = WMsg.MsgManager.GetCaptions("M_492");
                        tlcDPContainer.Caption = WMsg.MsgManager.GetCaptions("M_336");
                        tlcCDPLocation.Caption = WMsg.MsgManager.GetCaptions("M_492");
                        tlcCDPContainer.Caption = WMsg.MsgManager.GetCaptions("M_336");
                        this.tlcBookMarks.Visible = true;
                        this.tlcDBookMark.Visible = true;
                        this.rpCboBookMarks.Items.Add("");
                        // Reads bookmarks from the stored template file and may also create the
                        // HTML copy in sHtmlPath.
                        ReadBookMarks();
                        break;
                    // Only captions change here; INITIAL remains hidden and the bookmark columns
                    // keep their designer visibility.
                    case "XLS":
                        txtSFT.Text = "MS Excel File";

                        tlcDPLocation.Caption = WMsg.MsgManager.GetCaptions("M_527");
                        tlcDPContainer.Caption = WMsg.MsgManager.GetCaptions("M_336");
                        tlcCDPLocation.Caption = WMsg.MsgManager.GetCaptions("M_527");
                        tlcCDPContainer.Caption = WMsg.MsgManager.GetCaptions("M_336");

                        break;
                    // The INITIAL column gets a position after the signature column, but its
                    // Visible flag is not set in this case.
                    case "DFT":
                        txtSFT.Text = "Solid Edge File";

                        tlcDPLocation.Caption = WMsg.MsgManager.GetCaptions("M_324");
                        tlcDPContainer.Caption = WMsg.MsgManager.GetCaptions("M_450");
                        tlcCDPLocation.Caption = WMsg.MsgManager.GetCaptions("M_324");
                        tlcCDPContainer.Caption = WMsg.MsgManager.GetCaptions("M_450");
                        // tlcSignatureBi.VisibleIndex + 1 places INITIAL right after the signature
                        // column.
                        tlcINITIAL.VisibleIndex = tlcSignatureBi.VisibleIndex + 1;

                        break;
                    // Same caption keys and INITIAL placement as DFT.
                    case "SLDDRW":
                        txtSFT.Text = "Solid Works File";

                        tlcDPLocation.Caption = WMsg.MsgManager.GetCaptions("M_324");
                        tlcDPContainer.Caption = WMsg.MsgManager.GetCaptions("M_450");
                        tlcCDPLocation.Caption = WMsg.MsgManager.GetCaptions("M_324");
                        tlcCDPContainer.Caption = WMsg.MsgManager.GetCaptions("M_450");

                        tlcINITIAL.VisibleIndex = tlcSignatureBi.VisibleIndex + 1;
                        break;

                    // Same caption keys and INITIAL placement as DFT and SLDDRW.
                    case ".IDW":
                        txtSFT.Text = "Inventor File";

                        tlcDPLocation.Caption = WMsg.MsgManager.GetCaptions("M_324");
                        tlcDPContainer.Caption = WMsg.MsgManager.GetCaptions("M_450");
                        tlcCDPLocation.Caption = WMsg.MsgManager.GetCaptions("M_324");
                        tlcCDPContainer.Caption = WMsg.MsgManager.GetCaptions("M_450");
                        tlcINITIAL.VisibleIndex = tlcSignatureBi.VisibleIndex + 1;
                        break;
                    // Message templates use only bookmarks: the location, container, initial and
                    // both signature columns are hidden. Unlike DOC, no blank item is added before
                    // ReadBookMarks fills the combos.
                    case ".MSG":  //MSG outlook templates
                        txtSFT.Text = "Outlook File";

                        tlcDPLocation.VisibleIndex = -1;
                        tlcCDPLocation.VisibleIndex = -1;
                        tlcDPContainer.VisibleIndex = -1;
                        tlcCDPContainer.VisibleIndex = -1;
                        tlcINITIAL.VisibleIndex = -1;
                        this.tlcBookMarks.Visible = true;
                        this.tlcSignatureBi.VisibleIndex = -1;
                        this.tlcSignature.VisibleIndex = -1;
                        this.tlcDBookMark.Visible = true;
                        ReadBookMarks();
                        break;
                }
                // Org attribute SIGNATURE_LOGIN_NAME, and WF_ID, STAGE_ID, GROUP_CODE and GROUP_DESC for grouping
                sQArr[0] = "*, Select CHAR_NAME,TEMPLATE_ID,WRENCH_TABLE,WRENCH_FIELD,CHAR_MODE,LOCATION,CONTAINER,SIGNATURE,INITIAL,IS_NAME,TEMPLATE_DTL_ID,OBJECT_TYPE,QUERY_NAME,INTEGRATED_OBJECT,QUERY_FIELD " +
                    ",CASE OBJECT_TYPE WHEN 0 THEN 'Document' WHEN 1 THEN 'Organization' WHEN 2 THEN 'Task'  WHEN 3 THEN 'Part' WHEN 4 THEN 'BOM' WHEN 5 THEN 'Workflow' WHEN 6 THEN 'Project' WHEN 38 THEN 'Association purpose of Related files' ELSE 'Unknown' END MODULE " +
                    ",TD.WF_ID,TD.STAGE_ID,WF_MST.WF_NAME,WF_STAGE_DET.STAGE_NAME,TD.GROUP_CODE,UG.GROUP_DESC,TD.BOOKMARK_MSG,TD.SIGNATURE_LOGIN_NAME " +
                    " From TEMPLATE_DTL TD " +
                    " LEFT OUTER JOIN WF_MST ON TD.WF_ID=WF_MST.WF_ID " +
                    " LEFT OUTER JOIN WF_STAGE_DET ON TD.STAGE_ID=WF_STAGE_DET.STAGE_ID and  TD.WF_ID=WF_STAGE_DET.WF_ID" +
                    " LEFT OUTER JOIN USER_GROUP_MSTR UG ON TD.GROUP_CODE=UG.GROUP_CODE " +
                    " Where TEMPLATE_ID = " + iTemplateID;
                // The custom query inner joins through CUSTOM_CLASS_CHAR_MSTR, so a
                // TEMPLATE_DTL_CUSTOM row appears only if its class and characteristic pair still
                // exists. SIGNATURE is selected as the constant 0, so custom rows always load
                // unsigned, and DATA_TYPE later decides whether signing is allowed. The standard
                // query above turns OBJECT_TYPE into the MODULE text that SaveMapping uses in
                // duplicate checks.
                sQArr[1] = "*, SELECT TEMPLATE_DTL_CUSTOM.TEMPLATE_ID, TEMPLATE_DTL_CUSTOM.CLASS_ID, TEMPLATE_DTL_CUSTOM.CHAR_ID, " +
                                    "TEMPLATE_DTL_CUSTOM.CHAR_MODE, TEMPLATE_DTL_CUSTOM.LOCATION, TEMPLATE_DTL_CUSTOM.CONTAINER," +
                                    "CUSTOM_CLASS_MSTR.CLASS_NAME,CUSTOM_CHAR_MSTR.CHAR_NAME, 0 AS SIGNATURE,TEMPLATE_DTL_CUSTOM.INITIAL,CUSTOM_CHAR_MSTR.DATA_TYPE,TEMPLATE_DTL_CUSTOM.BOOKMARK_MSG " +
                                    "FROM CUSTOM_CLASS_MSTR INNER JOIN " +
                                    "CUSTOM_CLASS_CHAR_MSTR ON CUSTOM_CLASS_MSTR.CLASS_ID = CUSTOM_CLASS_CHAR_MSTR.CLASS_ID INNER JOIN " +
                                    "CUSTOM_CHAR_MSTR ON CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = CUSTOM_CHAR_MSTR.CHAR_ID INNER JOIN " +
                                    "TEMPLATE_DTL_CUSTOM ON CUSTOM_CLASS_CHAR_MSTR.CLASS_ID = TEMPLATE_DTL_CUSTOM.CLASS_ID AND " +
                                    "CUSTOM_CLASS_CHAR_MSTR.CHAR_ID = TEMPLATE_DTL_CUSTOM.CHAR_ID Where TEMPLATE_ID = " + iTemplateID;

                // A return other than 1 shows the returned error and stops before binding, leaving
                // both grids on their previous data source.
                iRet = oTools.GetData(oTools.Native, sQArr, ref oDsTemplateDetails, ref sErr);
                if (!(iRet == 1)) {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Marks every loaded row unchanged, so GetChanges in SaveMapping later returns
                // only the user's edits.
                oDsTemplateDetails.AcceptChanges();
                xtlDP.RootValue = null;
                // Bound to the table's DefaultView, so grid edits go straight into the rows that
                // the save and validation code read.
                xtlDP.DataSource = oDsTemplateDetails.Tables[0].DefaultView;
                // Keys the custom table on the same three columns that the custom UPDATE and
                // DELETE statements use in their WHERE clauses.
                oDsTemplateDetails.Tables[1].PrimaryKey = new System.Data.DataColumn[] {oDsTemplateDetails.Tables[1].Columns["TEMPLATE_ID"], oDsTemplateDetails.Tables[1].Columns["CLASS_ID"], oDsTemplateDetails.Tables[1].Columns["CHAR_ID"]};

                xtlCDP.RootValue = null;
                xtlCDP.DataSource = oDsTemplateDetails.Tables[1].DefaultView;
            } catch (Exception ex) {
                // Shows the error and tries to log it; a failure while logging is ignored so it
                // cannot hide the first error.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                } catch {
                }
            }
        }

        /// <summary>
        /// Save gate: each table must have every row mapped, file-type rules for related-file rows
        /// must hold, and SaveMapping must not return -1. Only then are the full rows written and
        /// the HTML copy linked.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e) {
            string sErr;
            if (oDsTemplateDetails != null && oDsTemplateDetails.Tables.Count > 0 && oDsTemplateDetails.Tables[0].Rows.Count > 0) {
                // A row passes if it has a bookmark, or both a location and a container. For
                // example, with 5 rows of which 4 pass, 4 ≠ 5, so the message appears and nothing
                // is saved.
                DataRow[] drs = oDsTemplateDetails.Tables[0].Select("(BOOKMARK_MSG IS NOT NULL AND BOOKMARK_MSG <>'') OR ((LOCATION IS NOT NULL AND LOCATION <>'') AND (CONTAINER IS NOT NULL AND CONTAINER <>''))");
                if (drs != null && drs.Length != oDsTemplateDetails.Tables[0].Rows.Count) {
                    MessageBox.Show("Enter Bookmarks or " + this.tlcDPLocation.Caption.ToString() + " and " + this.tlcDPContainer.Caption + " for saving default document property map details.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // For types other than DOC and XLS, any row of the association related-file module
                // blocks the save.
                if (!(sTemplateFileType.Equals("DOC") || sTemplateFileType.Equals("XLS"))) {
                    // The filter uses the numeric enum value because OBJECT_TYPE holds the raw
                    // number, not the MODULE text.
                    DataRow[] drst = oDsTemplateDetails.Tables[0].Select("OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.DocGen.QueryModule.DOCUMENT.DOCAssociationRelatedFile);
                    if (drst != null && drst.Length > 0) {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17682"),
                           oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // For DOC, related-file rows are allowed only with an empty location and
                // container. In DataTable filters a comparison with NULL is false, so rows with
                // NULL in both columns are not selected.
                if (sTemplateFileType == "DOC") {
                    DataRow[] drdoc = oDsTemplateDetails.Tables[0].Select("OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.DocGen.QueryModule.DOCUMENT.DOCAssociationRelatedFile + " AND (LOCATION<>'' OR CONTAINER<>'')");
                    if (drdoc != null && drdoc.Length > 0) {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_17683"),
                          oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }

            // Same completeness rule for custom rows, with its own message text.
            if (oDsTemplateDetails != null && oDsTemplateDetails.Tables.Count > 1 && oDsTemplateDetails.Tables[1].Rows.Count > 0) {
                DataRow[] drs = oDsTemplateDetails.Tables[1].Select("(BOOKMARK_MSG IS NOT NULL AND BOOKMARK_MSG <>'') OR ((LOCATION IS NOT NULL AND LOCATION <>'') AND (CONTAINER IS NOT NULL AND CONTAINER <>''))");
                if (drs != null && drs.Length != oDsTemplateDetails.Tables[1].Rows.Count) {
                    MessageBox.Show("Enter Bookmarks or " + this.tlcDPLocation.Caption.ToString() + " and " + this.tlcDPContainer.Caption + " for saving custom document property map details.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // SaveMapping returns -1 on a failed validation or save. Any other result continues
            // with signatruevalidate, which rewrites every row and closes the form on success.
            if (SaveMapping() == -1) return;

            signatruevalidate();
            sErr = string.Empty;
            // Runs after signatruevalidate returns, even if Close was called there. Its error text
            // is not shown.
            SaveTemplateHtml(iTemplateID, ref sErr);
        }

        /// <summary>
        /// Saving the Mapped details
        /// </summary>
        /// <returns></returns>
        private int SaveMapping() {
            // Returns -1 on a validation or save failure and 1 on success, but may also return 1
            // early for .MSG. Stage one fills default locations and validates the standard rows.
            // Stage two does the same for custom rows and checks that custom rows do not reuse
            // locations already taken. Stage three either validates the map against the template
            // file or, with no file, writes UPDATE statements for changed rows.
            int iRet = -1, iRows = 0, iCharMode = 0, iLength = 0, iClassId = 0, iCharId = 0;
            string sErr = "", sLocation = "", sContainer = "", sWrenchField = "", sQuery = "", sBookMark = string.Empty;
            string[] sQryArr = null, sRetArr = null;
            string sNewFilePath = string.Empty;
            object oNewDocument = null;
            ArrayList oQueries = new ArrayList();
            DataSet oDsCopy = new DataSet();
            DataRow[] oSelRows = null;
            DataRow[] oSelRows1 = null;
            DataSet odsDiff = new DataSet();
            DataSet odsTempDtl = new DataSet();
            DataSet odsTempDtlCustom = new DataSet();
            // Commits any cell still in edit mode into its row; without this, the last typed value
            // would not be seen by the checks below.
            xtlDP.EndCurrentEdit();
            xtlCDP.EndCurrentEdit();
            oTools.Msg("Saving mapping details...");
            Cursor.Current = Cursors.WaitCursor;
            try {
                if (oDsTemplateDetails != null && oDsTemplateDetails.Tables.Count > 0 && oDsTemplateDetails.Tables[0].Rows.Count > 0) {
                    //For a new drawing from the template the location is the template file name
                    foreach (DataRow dr in oDsTemplateDetails.Tables[0].Rows) {
                        // Written into the live table rather than the copy, so the default
                        // location is saved and shown in the grid.
                        if (iTemplateToinsert == 1 && dr["LOCATION"].ToString() == string.Empty)
                            dr["LOCATION"] = System.IO.Path.GetFileNameWithoutExtension(sTemplateFileTempLocation).ToString();
                    }
                    // Duplicate checks run on a snapshot, so Select calls see a stable set of rows
                    // while the loop walks them.
                    oDsCopy = oDsTemplateDetails.Copy();
                    foreach (DataRow dr in oDsCopy.Tables[0].Rows) {
                        // A container without a location gets a message specific to the file type
                        // and fails. For .MSG the method returns 1 at once, without checking the
                        // remaining rows or reaching the save code below.
                        if (dr["CONTAINER"].ToString() != "" && dr["LOCATION"].ToString() == "") {
                            switch (sTemplateFileType) {
                                case "DGN":
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3705"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return -1;
                                case "DWG":
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_414"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return -1;
                                case "XLS":
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4484"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return -1;
                                case "DOC":
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3698"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return -1;
                                case ".MSG":
                                    return 1;
                            }
                        }
                        // Every message-template row must carry a bookmark, checked row by row in
                        // table order.
                        if (sTemplateFileType == ".MSG" && string.IsNullOrWhiteSpace(dr["BOOKMARK_MSG"].ToString())) {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_445"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return -1;
                        }
                        // A location without a container fails in the same way, with its own
                        // message per file type. .IDW is also checked here, and .MSG again returns
                        // 1 at once.
                        if (dr["CONTAINER"].ToString() == "" && dr["LOCATION"].ToString() != "") {
                            switch (sTemplateFileType) {
                                case "DGN":
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_405"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return -1;
                                case "DWG":
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_405"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return -1;
                                case "XLS":
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_525"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return -1;
                                case "DOC":
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_525"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return -1;
                                case ".IDW":
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3091"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return -1;
                                case ".MSG":
                                    return 1;
                            }
                        }
                        // Location and container must be unique within a module, and also within a
                        // workflow stage when both WF_ID and STAGE_ID are set. The row always
                        // matches itself, so two Document rows with the same location and
                        // container give a count of 2, which is more than 1, and the save fails.
                        if (dr["CONTAINER"].ToString() != "" && dr["LOCATION"].ToString() != "") {
                            if (dr["WF_ID"] != DBNull.Value && dr["STAGE_ID"] != DBNull.Value)
                                oSelRows = oDsCopy.Tables[0].Select("MODULE ='" + dr["MODULE"] + "' AND Location ='" + oTools.CompileSQL(dr["Location"].ToString()) + "' and Container ='" + oTools.CompileSQL(dr["CONTAINER"].ToString()) + "' and WF_ID =" + dr["WF_ID"] + " AND STAGE_ID =" + dr["STAGE_ID"]);
                            else
                                oSelRows = oDsCopy.Tables[0].Select("MODULE ='" + dr["MODULE"] + "' AND Location ='" + oTools.CompileSQL(dr["Location"].ToString()) + "' and Container ='" + oTools.CompileSQL(dr["CONTAINER"].ToString()) + "'");
                            if (oSelRows.Length > 1) {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_888"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return -1;
                            }
                        }
                        // Same uniqueness rule for bookmarks, with the same module and
                        // workflow-stage scoping.
                        if (!string.IsNullOrWhiteSpace(dr["BOOKMARK_MSG"].ToString())) {
                            if (dr["WF_ID"] != DBNull.Value && dr["STAGE_ID"] != DBNull.Value)
                                oSelRows = oDsCopy.Tables[0].Select("MODULE ='" + dr["MODULE"] + "' AND BOOKMARK_MSG ='" + oTools.CompileSQL(dr["BOOKMARK_MSG"].ToString()) + "' and WF_ID =" + dr["WF_ID"] + " AND STAGE_ID =" + dr["STAGE_ID"]);
                            else
                                oSelRows = oDsCopy.Tables[0].Select("MODULE ='" + dr["MODULE"] + "' AND BOOKMARK_MSG ='" + oTools.CompileSQL(dr["BOOKMARK_MSG"].ToString()) + "'");
                            if (oSelRows.Length > 1) {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_888"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return -1;
                            }
                        }
                    }
                }
                if (oDsTemplateDetails != null && oDsTemplateDetails.Tables.Count > 0 && oDsTemplateDetails.Tables[1].Rows.Count > 0) {
                    foreach (DataRow dr in oDsTemplateDetails.Tables[1].Rows) {
                        if (iTemplateToinsert == 1 && dr["LOCATION"].ToString() == string.Empty)
                            dr["LOCATION"] = System.IO.Path.GetFileNameWithoutExtension(sTemplateFileTempLocation).ToString();
                    }
                    // Copied again after the custom defaults are filled, so the snapshot holds
                    // both tables in their final state.
                    oDsCopy = oDsTemplateDetails.Copy();
                    // Message templates skip every custom-row check.
                    if (sTemplateFileType != ".MSG") {
                        foreach (DataRow dr in oDsCopy.Tables[1].Rows) {
                            // The same pairing rule as for standard rows, with messages specific
                            // to custom rows.
                            if (dr["CONTAINER"].ToString() != "" && dr["LOCATION"].ToString() == "") {
                                switch (sTemplateFileType) {
                                    case "DGN":
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3700"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return -1;
                                    case "DWG":
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_413"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return -1;
                                    case "XLS":
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4483"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return -1;
                                    case "DOC":
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3697"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return -1;
                                }
                            }
                            if (dr["CONTAINER"].ToString() == "" && dr["LOCATION"].ToString() != "") {
                                switch (sTemplateFileType) {
                                    case "DGN":
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_404"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return -1;
                                    case "DWG":
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_404"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return -1;
                                    case "XLS":
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_524"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return -1;
                                    case "DOC":
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_524"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return -1;
                                    case ".IDW":
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3090"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return -1;
                                }
                            }
                            // A custom row may not reuse a location and container pair held by any
                            // standard row, so the standard table fails at one match or more.
                            // Among custom rows it fails only above one match, because the row
                            // matches itself. MODULE is not part of these filters.
                            if (dr["CONTAINER"].ToString() != "" && dr["LOCATION"].ToString() != "") {
                                oSelRows1 = oDsCopy.Tables[0].Select("Location ='" + oTools.CompileSQL(dr["Location"].ToString()) + "' and Container ='" + oTools.CompileSQL(dr["CONTAINER"].ToString()) + "'");
                                if (oSelRows1.Length >= 1) {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_886"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return -1;
                                }
                                oSelRows1 = null;
                                oSelRows1 = oDsCopy.Tables[1].Select("Location ='" + oTools.CompileSQL(dr["Location"].ToString()) + "' and Container ='" + oTools.CompileSQL(dr["CONTAINER"].ToString()) + "'");
                                if (oSelRows1.Length > 1) {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_886"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return -1;
                                }
                            }
                            // The same two-table uniqueness rule, applied to bookmark text.
                            if (!string.IsNullOrWhiteSpace(dr["BOOKMARK_MSG"].ToString())) {
                                oSelRows1 = oDsCopy.Tables[0].Select("BOOKMARK_MSG ='" + oTools.CompileSQL(dr["BOOKMARK_MSG"].ToString()) + "'");
                                if (oSelRows1.Length >= 1) {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_886"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return -1;
                                }
                                oSelRows1 = null;
                                oSelRows1 = oDsCopy.Tables[1].Select("BOOKMARK_MSG ='" + oTools.CompileSQL(dr["BOOKMARK_MSG"].ToString()) + "'");
                                if (oSelRows1.Length > 1) {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_886"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return -1;
                                }
                            }
                        }
                    }
                }
            } catch {
                // Any exception during validation restores the status and cursor, then returns
                // iRet, which is still -1 at this point.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                return iRet;
            }

            // With a stored file and a local path, the map is checked against the file itself and
            // nothing is written to the database here. Otherwise the changed rows are written with
            // UPDATE statements.
            if (iFileID != 0 && !sTemplateFileTempLocation.Equals("")) {
                //Validating the mapping against the template file
                AppLink.WrenchAutoCADLink oAutoCAD = new AppLink.WrenchAutoCADLink();
                // Helpers for the file check: oAutoCAD is used only in insertion mode, while
                // oAppLinkTools and oDocTools are used in both modes.
                AppLink.AppLinkTools oAppLinkTools = new AppLink.AppLinkTools();
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                bool bAppExists = true;
                // Looks up FILE_TYPE for the template's extension. For "C:\t\plan.dwg" the key is
                // ".DWG", with the dot and upper case. With no row or a NULL value, iFileType
                // stays -1 and is still passed to IsApplicationExists.
                if (iTemplateID > 0) {
                    System.Text.StringBuilder sbQuery = new System.Text.StringBuilder();
                    DataSet oDsFileType = new DataSet();
                    sQryArr = new string[1];
                    string sExtension = string.Empty;
                    int iFileType = -1;
                    sExtension = System.IO.Path.GetExtension(sTemplateFileTempLocation).ToUpper();
                    sbQuery.Append("*, select FILE_TYPE from MAPPING_FILE_EXTENTIONS where FILE_EXTETION=N'");
                    sbQuery.Append(oTools.CompileSQL(sExtension));
                    sbQuery.Append("'");
                    sQryArr[0] = sbQuery.ToString();
                    // If the lookup or the application check fails, bAppExists becomes false, the
                    // validation block is skipped and the method returns -1.
                    if (oTools.GetData(oTools.Native, sQryArr, ref oDsFileType, ref sErr) != 1) {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        iRet = -1;
                        bAppExists = false;
                    } else {
                        if (oDsFileType != null && oDsFileType.Tables.Count > 0 && oDsFileType.Tables[0].Rows.Count > 0) {
                            if (oDsFileType.Tables[0].Rows[0]["FILE_TYPE"] != DBNull.Value)
                                iFileType = Convert.ToInt32(oDsFileType.Tables[0].Rows[0]["FILE_TYPE"].ToString());
                        }
                        if (oDocTools.IsApplicationExists(iFileType, ref sErr) != 1) {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            iRet = -1;
                            bAppExists = false;
                        }
                    }
                }
                // Validation works on separate copies of both tables, passed by reference.
                // AcceptChanges marks those copies unchanged, so the form's own rows keep their
                // change state for later saves.
                if (bAppExists) {
                    odsTempDtl.Tables.Add(oDsTemplateDetails.Tables[0].Copy());
                    odsTempDtlCustom.Tables.Add(oDsTemplateDetails.Tables[1].Copy());
                    odsTempDtl.AcceptChanges();
                    odsTempDtlCustom.AcceptChanges();
                    try {
                        bool bStarted = true;
                        // In insertion mode a new drawing is built from the template and
                        // validated. If startup fails, the error is logged, bStarted becomes false
                        // and iRet stays -1.
                        if (iTemplateToinsert == 1) {
                            if (oAutoCAD.StartAutoCAD(AppLink.WrenchAutoCADLink.ShowMode.Visible, ref sErr) != AppLink.WrenchAutoCADLink.ReturnCodes.SUCCESS) {
                                try {
                                    oTools.ErrorLog(sErr, "Failed initialize the native application. This operation requires the drawing to be opened in the native application.", "CheckDrawingsHasXrefs", "", "Document");
                                } catch {
                                }
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4191"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                bStarted = false;
                            } else {
                                // The new name is the upper-cased template folder, the date as
                                // dd_MM_yy, an underscore, then hour and minute without zero
                                // padding. At 14:05 that gives "…_145.DWG", the same suffix as
                                // 1:45.
                                sNewFilePath = string.Concat(System.IO.Path.GetDirectoryName(sTemplateFileTempLocation).ToUpper(), "\\",
                                    DateTime.Now.Date.ToString("dd_MM_yy", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")), "_",
                                    DateTime.Now.Hour.ToString(), DateTime.Now.Minute.ToString(), ".DWG");
                                // Inserts the template as a title block into model space and saves
                                // and closes the new file, then validates that file. The insert's
                                // return code is overwritten by Validate's.
                                if (oAutoCAD.NewFile(sNewFilePath, ref oNewDocument, ref sErr) == AppLink.WrenchAutoCADLink.ReturnCodes.SUCCESS) {
                                    Utilities.DocumentTools oTitleBlockTools = new Utilities.DocumentTools(ref oTools);
                                    iRet = oTitleBlockTools.InsertTitleBlockToAutoCad(oAutoCAD, -1, sNewFilePath, sTemplateFileTempLocation, Shared.Enumerators.AcadSpaceType.ModelSpace, ref sErr);
                                    oAutoCAD.CloseDocument(AppLink.WrenchAutoCADLink.SaveMode.Save, ref sErr);
                                    iRet = oAppLinkTools.Validate(sNewFilePath, ref odsTempDtl, ref odsTempDtlCustom, ref oTools, ref sErr);
                                }
                            }
                        } else {
                            // Normal mode validates the template file itself. Message templates
                            // have no file to check and count as passed.
                            if (sTemplateFileType != ".MSG")
                                iRet = oAppLinkTools.Validate(sTemplateFileTempLocation, ref odsTempDtl, ref odsTempDtlCustom, ref oTools, ref sErr);
                            else
                                iRet = 1;
                        }
                        // Turns the result into a message. For -1, an error equal to M_5807 is
                        // replaced by fixed text, other non-empty text is prefixed with M_6214,
                        // and empty text becomes M_6213. A result of 0 shows M_9475 and is turned
                        // into -1; anything else becomes 1.
                        if (bStarted) {
                            if (iRet == -1) {
                                if (sErr == WMsg.MsgManager.GetMessage("M_5807")) {
                                    sErr = " Target location does not exists.";
                                } else if (sErr.Length > 0) {
                                    sErr = WMsg.MsgManager.GetMessage("M_6214") + sErr;
                                } else {
                                    sErr = WMsg.MsgManager.GetMessage("M_6213");
                                }
                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                iRet = -1;
                            } else if (iRet == 0) {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_9475"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                iRet = -1;
                            } else {
                                iRet = 1;
                            }
                        }
                    } catch {
                    }
                }
            } else {
                // Database branch. bSaved gates AcceptChanges and the success message, so they
                // happen only after ExecuteSQL reports 1.
                bool bSaved = false;
                try {
                    // GetChanges returns null when nothing was edited. Clone then supplies empty
                    // tables of the same shape, so both loops run zero times.
                    odsDiff = oDsTemplateDetails.GetChanges() ?? oDsTemplateDetails.Clone();
                    // Capacity is only resized as items are added; the statements sent are
                    // whatever ArrayList.Add placed in the list.
                    oQueries.Capacity = 0;
                    iRows = odsDiff.Tables[0].Rows.Count;
                    for (int i = 0; i < iRows; i++) {
                        iCharMode = Convert.ToInt32(odsDiff.Tables[0].Rows[i]["CHAR_MODE"].ToString());
                        sLocation = odsDiff.Tables[0].Rows[i]["LOCATION"].ToString();
                        sContainer = oTools.CompileSQL(odsDiff.Tables[0].Rows[i]["CONTAINER"].ToString());
                        sBookMark = odsDiff.Tables[0].Rows[i]["BOOKMARK_MSG"].ToString();
                        oQueries.Capacity = oQueries.Capacity + 1;
                        sWrenchField = oTools.CompileSQL(odsDiff.Tables[0].Rows[i]["WRENCH_FIELD"].ToString());
                        // Keyed by template, WRENCH_FIELD and the fixed WRENCH_TABLE 'DOC_INFO',
                        // so a changed row from any other WRENCH_TABLE matches no database row.
                        sQuery = "Update TEMPLATE_DTL Set CHAR_MODE = " + iCharMode + ", LOCATION = N'" + oTools.CompileSQL(sLocation) + "', CONTAINER = N'" + sContainer + "' ,BOOKMARK_MSG = N'" + oTools.CompileSQL(sBookMark) + "' Where TEMPLATE_ID = " + iTemplateID + " And WRENCH_TABLE = 'DOC_INFO' And WRENCH_FIELD = N'" + oTools.CompileSQL(sWrenchField) + "'";
                        oQueries.Add(sQuery);
                    }
                    // Message templates send no custom updates.
                    if (sTemplateFileType != ".MSG") {
                        iRows = odsDiff.Tables[1].Rows.Count;
                        for (int i = 0; i < iRows; i++) {
                            iCharMode = Convert.ToInt32(odsDiff.Tables[1].Rows[i]["CHAR_MODE"].ToString());
                            sLocation = odsDiff.Tables[1].Rows[i]["LOCATION"].ToString();
                            sContainer = odsDiff.Tables[1].Rows[i]["CONTAINER"].ToString();
                            sBookMark = odsDiff.Tables[1].Rows[i]["BOOKMARK_MSG"].ToString();
                            oQueries.Capacity = oQueries.Capacity + 1;
                            iClassId = Convert.ToInt32(oTools.CompileSQL(odsDiff.Tables[1].Rows[i]["CLASS_ID"].ToString()));
                            iCharId = Convert.ToInt32(oTools.CompileSQL(odsDiff.Tables[1].Rows[i]["CHAR_ID"].ToString()));
                            // Custom rows are keyed by TEMPLATE_ID, CLASS_ID and CHAR_ID, the same
                            // three columns set as the table's primary key.
                            sQuery = "Update TEMPLATE_DTL_CUSTOM Set CHAR_MODE = " + iCharMode + ", LOCATION = N'" + oTools.CompileSQL(sLocation) + "', CONTAINER = N'" + oTools.CompileSQL(sContainer) + "', BOOKMARK_MSG = N'" + oTools.CompileSQL(sBookMark) + "' Where TEMPLATE_ID = " + iTemplateID + " And CLASS_ID = " + iClassId + " And CHAR_ID = " + iCharId;
                            oQueries.Add(sQuery);
                        }
                    }
                    iLength = oQueries.Count;
                    sQryArr = new string[iLength];
                    sRetArr = new string[iLength];
                    oQueries.CopyTo(sQryArr);
                    // All statements go to ExecuteSQL in one call; only a return of 1 counts as
                    // saved.
                    iRet = oTools.ExecuteSQL(oTools.Native, sQryArr, ref sRetArr, ref sErr);
                    if (iRet != 1) {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        iRet = -1;
                    } else {
                        iRet = 1;
                        bSaved = true;
                    }
                } catch (Exception ex) {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    try {
                        oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                    } catch {
                    }
                    iRet = -1;
                }
                // Accepting changes after a successful write means the next GetChanges starts from
                // the saved state.
                if (bSaved) {
                    oDsTemplateDetails.AcceptChanges();
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3749"), 716002, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            // Restores the status and cursor on every path that reaches the end; the early returns
            // above skip this.
            oTools.Msg();
            Cursor.Current = Cursors.Default;
            return iRet;
        }

        /// <summary>
        /// Resets signatures that are not allowed and saves the mapping details
        /// </summary>
        private void signatruevalidate() {
            // Applies the signature rules, then writes every row of both tables, whether changed
            // or not. On success it closes the form; on failure it shows an error and leaves the
            // form open.
            this.Cursor = Cursors.WaitCursor;
            int iRet = -1, iRows = 0, iCharMode = 0, iLength = 0, iClassId = 0, iCharId = 0, iTemplateDtlId = -1, iSignature = 0, iInitial = 0, iGrpCode = 0;
            string sErr = "", sLocation = "", sContainer = "", sQuery = "", sBookMark = string.Empty;
            string[] sQryArr = null, sRetArr = null;
            ArrayList oQueries = new ArrayList();
            DataSet oDsCopy = new DataSet();

            // Clears SIGNATURE on standard rows that may not sign. Signing stays allowed for
            // attribute-value rows with IS_NAME = 1 and for the APP_STAT_CODE and
            // INT_APPR_STATUS_CODE fields, matching the rule in repchkSignature_CheckedChanged.
            foreach (DataRow dr in oDsTemplateDetails.Tables[0].Rows) {
                bool bNameAttribute = dr["CHAR_MODE"] != DBNull.Value && Convert.ToInt32(dr["CHAR_MODE"]) == (int)Shared.CEnum.SchemaMode.AttributeValues && dr["IS_NAME"] != DBNull.Value && Convert.ToInt32(dr["IS_NAME"]) == 1;
                string sWrenchField = dr["WRENCH_FIELD"].ToString();
                if (!bNameAttribute && sWrenchField != "APP_STAT_CODE" && sWrenchField != "INT_APPR_STATUS_CODE")
                    dr["SIGNATURE"] = 0;
                // Accepting changes marks the reset rows unchanged; the UPDATEs below are built
                // from values, not from change state.
                oDsTemplateDetails.AcceptChanges();
            }
            // Custom rows keep a signature only in attribute-value mode with DATA_TYPE 1. The
            // reset is applied only while xtlCDP has a selected node.
            foreach (DataRow dr in oDsTemplateDetails.Tables[1].Rows) {
                if (xtlCDP.Selection.Count > 0) {
                    if (!(dr["CHAR_MODE"] != DBNull.Value && Convert.ToInt32(dr["CHAR_MODE"]) == (int)Shared.CEnum.SchemaMode.AttributeValues && dr["DATA_TYPE"] != DBNull.Value && Convert.ToInt32(dr["DATA_TYPE"]) == 1))
                        dr["SIGNATURE"] = 0;
                }
                oDsTemplateDetails.AcceptChanges();
            }

            // Updates are built from a copy, so the NULL-to-"0" fill-ins below reach the SQL
            // without touching the bound rows.
            oDsCopy = oDsTemplateDetails.Copy();
            oQueries.Capacity = 0;
            iRows = oDsCopy.Tables[0].Rows.Count;
            for (int i = 0; i < iRows; i++) {
                DataRow dr = oDsCopy.Tables[0].Rows[i];
                iCharMode = Convert.ToInt32(dr["CHAR_MODE"].ToString());
                sLocation = dr["LOCATION"].ToString();
                sContainer = dr["CONTAINER"].ToString();
                iTemplateDtlId = Convert.ToInt32(dr["TEMPLATE_DTL_ID"].ToString());
                sBookMark = dr["BOOKMARK_MSG"].ToString();
                oQueries.Capacity = oQueries.Capacity + 1;
                // An empty or NULL SIGNATURE or INITIAL becomes "0" before conversion, so
                // Convert.ToInt32 receives a number.
                if (dr["SIGNATURE"] == DBNull.Value || dr["SIGNATURE"].ToString() == "")
                    dr["SIGNATURE"] = "0";
                if (dr["INITIAL"] == DBNull.Value)
                    dr["INITIAL"] = "0";
                oDsCopy.AcceptChanges();
                iInitial = Convert.ToInt32(dr["INITIAL"].ToString());
                iSignature = Convert.ToInt32(dr["SIGNATURE"]);
                // An empty or NULL GROUP_CODE leaves TryParse's result at 0, and that 0 is
                // written.
                int.TryParse(dr["GROUP_CODE"].ToString(), out iGrpCode);
                // Standard rows are updated by TEMPLATE_DTL_ID alone and also carry INITIAL,
                // GROUP_CODE and SIGNATURE_LOGIN_NAME, which SaveMapping does not write.
                sQuery = "Update TEMPLATE_DTL Set CHAR_MODE = " + iCharMode + ", LOCATION = N'" + oTools.CompileSQL(sLocation) + "', CONTAINER = N'" + oTools.CompileSQL(sContainer) + "', INITIAL = N'" + iInitial + "', SIGNATURE = " + iSignature + " ,GROUP_CODE =" + iGrpCode + ", BOOKMARK_MSG = N'" + oTools.CompileSQL(sBookMark) + "', SIGNATURE_LOGIN_NAME=N'" + oTools.CompileSQL(dr["SIGNATURE_LOGIN_NAME"].ToString()) + "'Where TEMPLATE_DTL_ID = " + iTemplateDtlId;
                oQueries.Add(sQuery);
            }
            iRows = oDsCopy.Tables[1].Rows.Count;
            for (int i = 0; i < iRows; i++) {
                DataRow dr = oDsCopy.Tables[1].Rows[i];
                iCharMode = Convert.ToInt32(dr["CHAR_MODE"].ToString());
                sLocation = dr["LOCATION"].ToString();
                sContainer = dr["CONTAINER"].ToString();
                sBookMark = dr["BOOKMARK_MSG"].ToString();
                oQueries.Capacity = oQueries.Capacity + 1;
                iClassId = Convert.ToInt32(oTools.CompileSQL(dr["CLASS_ID"].ToString()));
                iCharId = Convert.ToInt32(oTools.CompileSQL(dr["CHAR_ID"].ToString()));
                iSignature = Convert.ToInt32(dr["SIGNATURE"]);
                // Custom updates include SIGNATURE, so the toggles made in xtlCDP are stored here.
                sQuery = "Update TEMPLATE_DTL_CUSTOM Set CHAR_MODE = " + iCharMode + ", LOCATION = N'" + oTools.CompileSQL(sLocation) + "', CONTAINER = N'" + oTools.CompileSQL(sContainer) + "', BOOKMARK_MSG = N'" + oTools.CompileSQL(sBookMark) + "', SIGNATURE = " + iSignature + " Where TEMPLATE_ID = " + iTemplateID + " And CLASS_ID = " + iClassId + " And CHAR_ID = " + iCharId;
                oQueries.Add(sQuery);
            }
            iLength = oQueries.Count;
            sQryArr = new string[iLength];
            sRetArr = new string[iLength];
            oQueries.CopyTo(sQryArr);
            // One ExecuteSQL call for every statement. A failure shows M_1589 followed by the
            // error; success shows M_3743 and closes the form.
            iRet = oTools.ExecuteSQL(oTools.Native, sQryArr, ref sRetArr, ref sErr);
            if (iRet != 1) {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1589") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3743"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// if template type is office format based we have to copy those in html format as well
        /// </summary>
        /// <param name="iTemplateId"></param>
        /// <param name="sErr"></param>
        private void SaveTemplateHtml(int iTemplateId, ref string sErr) {
            //make sure that the template doc is converted to html form if the html file isn't been created earlier
            //hence making a entry to template html link table tempalte vs fileid
            string sSql = string.Empty;
            // Runs only when ReadBookMarks produced an HTML file. If TEMPLATE_HTML_LINK has no row
            // for the template and the file exists, the file is stored and a link row is inserted.
            // Every error, including the thrown ones, ends in the empty catch, so the caller sees
            // no failure.
            string sOutput = string.Empty;
            try {
                if (sHtmlPath.Length > 0) {
                    sSql = "SELECT 1 FROM TEMPLATE_HTML_LINK " +
                    "  WHERE TEMPLATE_ID=" + iTemplateId.ToString();

                    oTools.GetFieldValue(sSql, ref sOutput, ref sErr);
                    // The query selects the literal 1 when a link exists; when the result is not
                    // positive, a new link is created.
                    if (oTools.ConvertToInt(sOutput) <= 0) {
                        //if not existing create the same
                        if (System.IO.File.Exists(sHtmlPath)) {
                            // Reset so FileManager.Save can return the new file id by reference
                            // into this same field, which later becomes the FILE_ID of the link.
                            iFileID = 0;
                            Shared.NucleusEnumerators.Document.DocumentType iDtType = 
                                Shared.NucleusEnumerators.Document.DocumentType.TemplateHtml;
                            FileManager.FileManager oFileManager = new FileManager.FileManager(ref this.oTools);
                            if (oFileManager.Save(ref iFileID, sHtmlPath, ref sErr, false, iDtType) < 1)
                                throw new Exception(sErr);
                            
                            int iNextFileID = -1;
                            // The link id comes from the NEXT_HTML_TEMPLATE_FILE_ID counter. If
                            // that call fails or gives zero or less, the file stays stored but no
                            // link row is written, and no error is raised.
                            int iRet = oTools.GetNextID("NEXT_HTML_TEMPLATE_FILE_ID", "SYS_COUNTERS", ref iNextFileID, ref sErr);
                            if (iRet == 1 && iNextFileID > 0) {
                                string[] sQArr = new string[1];
                                string[] sRetArr = new string[1];
                                sQArr[0] = String.Format("INSERT INTO TEMPLATE_HTML_LINK (ID,TEMPLATE_ID,FILE_ID) VALUES ({0} ,{1},{2})",
                                    iNextFileID, iTemplateId, iFileID);
                                // A return of zero or less is thrown as an exception and then
                                // absorbed by the outer catch.
                                if (oTools.ExecuteSQL(this.oTools.Native, sQArr, ref sRetArr, ref sErr) <= 0)
                                    throw new Exception(sErr);
                            }
                        }
                    }
                }
            } catch {
            }
        }

        /// <summary>
        /// Shows the custom property manager and adds the selected custom properties
        /// </summary>
        private void ShowCustomPropertyManager() {
            // Opens frmTemplateCustomDetails modally. Each chosen row is stamped with this
            // template, with SIGNATURE 0 and CHAR_MODE 0, imported into Tables[1], and given one
            // INSERT. The rows enter the grid before the INSERTs run, so they stay visible even
            // when the insert reports -1.
            string[] sQryArr = null;
            string[] sRetArr = new string[1];
            string sError = string.Empty;
            Cursor.Current = Cursors.WaitCursor;
            frmTemplateCustomDetails frmCustomprop = new Document.frmTemplateCustomDetails(ref oTools);
            frmCustomprop.ShowDialog();
            Cursor.Current = Cursors.WaitCursor;
            // A null selection means nothing was chosen; then nothing is inserted and the wait
            // cursor is left as set above.
            if (frmCustomprop.oRowSelectedvalues != null) {
                DataRow[] dr = frmCustomprop.oRowSelectedvalues;
                sQryArr = new string[frmCustomprop.oRowSelectedvalues.Length];
                for (int i = 0; i < dr.Length; i++) {
                    try {

                        // Stamped before ImportRow, so the imported copy carries this template id
                        // and the zeroed mode and signature.
                        dr[i]["TEMPLATE_ID"] = iTemplateID;
                        dr[i]["SIGNATURE"] = 0;
                        dr[i]["CHAR_MODE"] = 0;
                        oDsTemplateDetails.Tables[1].ImportRow(dr[i]);
                        // INITIAL is written from the chosen row; the other three values are the
                        // ones stamped above.
                        sQryArr[i] = "Insert into TEMPLATE_DTL_CUSTOM " +
                                " (TEMPLATE_ID,CLASS_ID,CHAR_ID,SIGNATURE,INITIAL)" +
                                "VALUES(" + iTemplateID + "," + dr[i]["CLASS_ID"] + "," + dr[i]["CHAR_ID"] + "," + dr[i]["SIGNATURE"] + "," + dr[i]["INITIAL"] + ")";
                    } catch (Exception ex) {
                        // A failing row shows M_889 and is logged, and its slot in sQryArr stays
                        // null while the loop moves to the next row.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_889"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        try {
                            oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                        } catch {
                        }
                    }
                }

                // All inserts go in one call; only a return of -1 shows M_4424.
                if (!(oTools.ExecuteSQL(oTools.Native, sQryArr, ref sRetArr, ref sError) == -1)) {
                } else
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4424"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Clears the dialog's selection after its rows have been used.
                frmCustomprop.oRowSelectedvalues = null;
                // Makes xtlCDP reload from Tables[1] so the imported rows appear.
                xtlCDP.RefreshDataSource();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Manages the character mode
        /// </summary>
        private void ManageCharacterMode() {
            // Rebuilds both CHAR_MODE lists for the file type, with values 0 for Attribute Values,
            // 1 for File Properties and 2 for File Mode. DGN and DWG offer only 0. DOC gives
            // custom rows 0, 1 and 2 and standard rows 0 and 2. XLS gives both lists 0, 1 and 2.
            // Other types are left with the lists empty after Clear.
            try {
                // Clears the designer's items so only the entries chosen below remain.
                riicboCharMode.Items.Clear();
                riicboCCharMode.Items.Clear();
                // comboItems
                ImageComboBoxItem oCmbItem = null;
                // A stored CHAR_MODE value missing from a list has no matching item to show.
                switch (sTemplateFileType) {
                    case "DGN":
                        oCmbItem = null;
                        oCmbItem = new ImageComboBoxItem();
                        oCmbItem.Description = "Attribute Values";
                        oCmbItem.Value = 0;
                        riicboCharMode.Items.Add(oCmbItem);

                        oCmbItem = null;
                        oCmbItem = new ImageComboBoxItem();
                        oCmbItem.Description = "Attribute Values";
                        oCmbItem.Value = 0;
                        riicboCCharMode.Items.Add(oCmbItem);
                        break;

                    case "DWG":
                        oCmbItem = null;
                        oCmbItem = new ImageComboBoxItem();
                        oCmbItem.Description = "Attribute Values";
                        oCmbItem.Value = 0;
                        riicboCharMode.Items.Add(oCmbItem);

                        oCmbItem = null;
                        oCmbItem = new ImageComboBoxItem();
                        oCmbItem.Description = "Attribute Values";
                        oCmbItem.Value = 0;
                        riicboCCharMode.Items.Add(oCmbItem);
                        break;
                    case "DOC":
                        oCmbItem = null;
                        oCmbItem = new ImageComboBoxItem();
                        oCmbItem.Description = "Attribute Values";
                        oCmbItem.Value = 0;
                        riicboCharMode.Items.Add(oCmbItem);

                        oCmbItem = null;
                        oCmbItem = new ImageComboBoxItem();
                        oCmbItem.Description = "Attribute Values";
                        oCmbItem.Value = 0;
                        riicboCCharMode.Items.Add(oCmbItem);

                        oCmbItem = null;
                        oCmbItem = new ImageComboBoxItem();
                        oCmbItem.Description = "File Properties";
                        oCmbItem.Value = 1;
                        riicboCCharMode.Items.Add(oCmbItem);

                        oCmbItem = null;
                        oCmbItem = new ImageComboBoxItem();
                        oCmbItem.Description = "File Mode";
                        oCmbItem.Value = 2;
                        riicboCCharMode.Items.Add(oCmbItem);

                        oCmbItem = null;
                        oCmbItem = new ImageComboBoxItem();
                        oCmbItem.Description = "File Mode";
                        oCmbItem.Value = 2;
                        riicboCharMode.Items.Add(oCmbItem);
                        break;

                    case "XLS":
                        oCmbItem = null;
                        oCmbItem = new ImageComboBoxItem();
                        oCmbItem.Description = "Attribute Values";
                        oCmbItem.Value = 0;
                        riicboCharMode.Items.Add(oCmbItem);

                        oCmbItem = null;
                        oCmbItem = new ImageComboBoxItem();
                        oCmbItem.Description = "File Properties";
                        oCmbItem.Value = 1;
                        riicboCharMode.Items.Add(oCmbItem);
                        //XLS Attribute Values & Custom properties

                        oCmbItem = null;
                        oCmbItem = new ImageComboBoxItem();
                        oCmbItem.Description = "Attribute Values";
                        oCmbItem.Value = 0;
                        riicboCCharMode.Items.Add(oCmbItem);

                        oCmbItem = null;
                        oCmbItem = new ImageComboBoxItem();
                        oCmbItem.Description = "File Properties";
                        oCmbItem.Value = 1;
                        riicboCCharMode.Items.Add(oCmbItem);

                        oCmbItem = null;
                        oCmbItem = new ImageComboBoxItem();
                        oCmbItem.Description = "File Mode";
                        oCmbItem.Value = 2;
                        riicboCCharMode.Items.Add(oCmbItem);

                        oCmbItem = null;
                        oCmbItem = new ImageComboBoxItem();
                        oCmbItem.Description = "File Mode";
                        oCmbItem.Value = 2;
                        riicboCharMode.Items.Add(oCmbItem);
                        break;
                }
            } catch {
            }
        }

        #endregion

        #endregion

        #region Container PickerCode

        /// <summary>
        /// Handles the Document Property Container Picker
        /// </summary>
        private void HandleDPContainerPicker() {
            // Commits the pending edit, scrolls the selected node into view, and picks the editors
            // for xtlDP's location and container columns. Mode 1 gives a fixed-name container
            // combo and a read-only location; any other mode gives the plain text editor for both.
            // The configure button is then shown for a CHECKLIST row.
            int iCharMode = 0;
            try {
                xtlDP.EndCurrentEdit();
                if (xtlDP.Selection == null) {
                    iCharMode = 0;
                } else if (xtlDP.Selection[0] == null) {
                    iCharMode = 0;
                }
                if (xtlDP.Selection[0] != null) {
                    xtlDP.MakeNodeVisible(xtlDP.Selection[0]);
                }
                if (iCharMode == 1) {
                    ricboDPContainer.Items.Clear();

                    // The XLS names include a blank item, which is the only way to clear a value
                    // in this non-typing combo.
                    switch (sTemplateFileType) {
                        case "DOC":
                            break;
                        case "XLS":

                            ricboDPContainer.Items.Add("Author");
                            ricboDPContainer.Items.Add("Comments");
                            ricboDPContainer.Items.Add("Subject");
                            ricboDPContainer.Items.Add("Title");
                            ricboDPContainer.Items.Add("");
                            break;
                        case "DWG":
                            break;
                    }


                    // ColumnEdit is set on the whole column, so the chosen editor applies to every
                    // row until the next focused-column change picks again.
                    this.tlcDPContainer.ColumnEdit = ricboDPContainer;
                    this.tlcDPLocation.ColumnEdit = ritxtDeny;
                } else {
                    this.tlcDPContainer.ColumnEdit = ritxt;
                    this.tlcDPLocation.ColumnEdit = ritxt;
                }

                // Enable configure button for checklist
                if (xtlDP.Selection[0]["CHAR_NAME"].ToString().ToUpper() == "CHECKLIST")
                    btn_ConfigureAttribute.Visible = true;
                else
                    btn_ConfigureAttribute.Visible = false;

                // Redraws xtlDP with the new column editors.
                xtlDP.Refresh();
            } catch {
            }
        }

        /// <summary>
        /// Handles the Custom Document Property Container Picker
        /// </summary>
        private void HandleCDPContainerPicker() {
            // Picks editors for xtlCDP from the selected row's CHAR_MODE. Mode 1, the File
            // Properties value set by ManageCharacterMode, fills the container combo with property
            // names for DOC, XLS or DWG and makes the location read-only. Other modes restore the
            // 64-character text editor for both columns.
            int iCharMode = 0;
            try {
                xtlCDP.EndCurrentEdit();
                if (xtlCDP.Selection == null) {
                    iCharMode = 0;
                } else if (xtlCDP.Selection[0] == null) {
                    iCharMode = 0;
                }
                if (xtlCDP.Selection[0] != null) {
                    xtlCDP.MakeNodeVisible(xtlCDP.Selection[0]);
                }
                if (xtlCDP.Selection[0]["CHAR_MODE"] == null) {
                    iCharMode = 0;
                } else {
                    // CHAR_MODE is read through its string form, so a non-numeric value throws and
                    // the empty catch leaves the editors unchanged.
                    iCharMode = Convert.ToInt32(xtlCDP.Selection[0]["CHAR_MODE"].ToString());
                }
                if (iCharMode == 1) {
                    ricboCDPContainer.Items.Clear();

                    switch (sTemplateFileType) {
                        case "DOC":
                            ricboCDPContainer.Items.Add("FullName");
                            ricboCDPContainer.Items.Add("Name");
                            ricboCDPContainer.Items.Add("Path");
                            // The blank entry lets a user clear the container, because this combo
                            // does not accept typed text.
                            ricboCDPContainer.Items.Add("");
                            break;
                        case "XLS":
                            ricboCDPContainer.Items.Add("Application");
                            ricboCDPContainer.Items.Add("Author");
                            ricboCDPContainer.Items.Add("Comments");
                            ricboCDPContainer.Items.Add("FullName");
                            ricboCDPContainer.Items.Add("Name");
                            ricboCDPContainer.Items.Add("Path");
                            ricboCDPContainer.Items.Add("RevisionNumber");
                            ricboCDPContainer.Items.Add("Subject");
                            ricboCDPContainer.Items.Add("Title");
                            ricboCDPContainer.Items.Add("WriteReservedBy");
                            ricboCDPContainer.Items.Add("");
                            break;
                        case "DWG":
                            ricboCDPContainer.Items.Add("FullName");
                            ricboCDPContainer.Items.Add("Name");
                            ricboCDPContainer.Items.Add("Path");
                            ricboCDPContainer.Items.Add("");
                            break;

                    }


                    // Applies to the whole column, as in HandleDPContainerPicker.
                    this.tlcCDPContainer.ColumnEdit = ricboCDPContainer;
                    this.tlcCDPLocation.ColumnEdit = ritxtDeny;
                } else {
                    this.tlcCDPContainer.ColumnEdit = ritxt;
                    this.tlcCDPLocation.ColumnEdit = ritxt;
                }
                xtlCDP.Refresh();
            } catch {
            }
        }

        #endregion

        /// <summary>
        /// Link click event shows legend information
        /// </summary>
        /// <param name="sender">llblLegends</param>
        /// <param name="e">LinkLabelLinkClickedEventArgs</param>
        private void llblLegends_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            // Fixed help text describing single-directional and bidirectional mapping and
            // read-only file properties, shown in a topmost modal help window.
            string strLegend;
            strLegend = "\r\nSINGLE DIRECTIONAL MAPPING" +
            "\r\n(Fields populated at the time of creating the document)" +
            "These fields are completely under control of 'WRENCH' and the mapping of characteristics only goes from 'WRENCH' to the document while template synchronization. The security is implemented because the details populated here are the primary details of document and only be operated by 'WRENCH'.  This is extremely important for the integrity of your document management system.\r\n" +
            "\r\nSo please have a note that, even you define document has priority over 'WRENCH' the mapping on document to 'WRENCH' would not happen for 'Single directional mapped' fields\r\n" +
            "\r\nBIDIRECTIONAL MAPPING" + "\r\n These fields are defined as custom properties in 'WRENCH' and can be mapped to-and-fro between document to 'WRENCH' and vice versa." + "\r\n" +
            "\r\nATTENTION:  " +
            "\r\nSome file properties of 'MS Word' and 'MS Excel' are read only.  If these read only fields are defined in 'Template Mapping', and in document genealogy association if you define 'Characteristic Update mode as Export characteristics to Document' the synchronization of document will fail when you try to check in the document. " +
            "\r\n\r\nMS Word:  All the file properties of 'MS Word' is read only. " +
            "\r\nMS Excel:  Read only fields of Excel are 'Application, FullName, Name, Path, RevisionNumber and WriteReservedBy'." +
            "\r\nAutoCAD: All the file properties of 'AutoCAD' is read only.\r\n" +
            "\r\nSo please be careful when you define characteristic updation mode in document genealogy's default properties. ";


            // The help form receives the finished text in its constructor and is shown modally
            // above other windows.
            Utilities.frmHelp objEditor = new Utilities.frmHelp(strLegend);
            objEditor.TopMost = true;
            objEditor.ShowDialog();
        }

        private void lblCharDetails_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
        }

        #region Tree List Click Events

        /// <summary>
        /// Uses the same CHAR_NAME test as xtlDP_Click. btnAddSinge_Click tests FIELD_NAME instead
        /// when it seeds the checklist field list.
        /// </summary>
        private void xtlDP_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e) {
            // Enable configure button for checklist
            if (xtlDP.Selection[0]["CHAR_NAME"].ToString().ToUpper() == "CHECKLIST")
                btn_ConfigureAttribute.Visible = true;
            else
                btn_ConfigureAttribute.Visible = false;
        }

        private void xtlDP_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e) {

            // Each column focus change chooses the editors again, so the choice follows the
            // selected row's mode.
            HandleDPContainerPicker();
        }

        private void xtlCDP_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e) {
            // Same for the custom grid.
            HandleCDPContainerPicker();
        }

        #endregion

        #region TreList ValidateFunctionality
        /// <summary>
        /// Reacts only to CONTAINER edits. It looks up once per WRENCH_FIELD, tracked in
        /// sAttributeForEdit, for rows of a different field that use the same container. The lookup
        /// result only decides whether the method returns early; no row is changed here.
        /// </summary>
        private void xtlDP_CellValueChanged(object sender, CellValueChangedEventArgs e) {
            string srContainerValue = "";
            string srWrenchField = "";
            DataRow[] drContFields = null;
            try {
                if (e.Node == null) {
                    return;
                }
                if (e.Column.FieldName == "CONTAINER") {
                    if (sAttributeForEdit != xtlDP.Selection[0]["WRENCH_FIELD"].ToString()) {
                        srContainerValue = xtlDP.Selection[0]["CONTAINER"].ToString();
                        srWrenchField = xtlDP.Selection[0]["WRENCH_FIELD"].ToString();
                        sAttributeForEdit = xtlDP.Selection[0]["WRENCH_FIELD"].ToString();
                        if (oDsTemplateDetails != null) {
                            // CompileSQL is applied to both values before they are placed in the
                            // filter text.
                            drContFields = oDsTemplateDetails.Tables[0].Select("WRENCH_FIELD <> '" + oTools.CompileSQL(srWrenchField) + "'and CONTAINER ='" + oTools.CompileSQL(srContainerValue) + "'");
                        }
                        if (drContFields.Length > 0) {
                            return;
                        }

                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                } catch {
                }
            }
        }

        private void xtlDP_CellValueChanging(object sender, CellValueChangedEventArgs e) {

        }

        /// <summary>
        /// Custom-grid counterpart. It tracks CLASS_ID in iAttributForid and looks for rows of
        /// another class that use the same container, again without changing any row.
        /// </summary>
        private void xtlCDP_CellValueChanged(object sender, CellValueChangedEventArgs e) {
            string srContainerValue = "";
            int iClassID = -1;
            DataRow[] drContFields = null;
            try {

                if (e.Column.FieldName == "CONTAINER") {
                    // With no selected node, the method stops before reading row values.
                    if (xtlCDP.Selection == null || xtlCDP.Selection[0] == null) {
                        return;
                    }
                    if (xtlCDP != null && xtlCDP.Selection.Count > 0 && xtlCDP.Selection[0]["CLASS_ID"].ToString().Length > 0) {
                        if (iAttributForid != Convert.ToInt32(xtlCDP.Selection[0]["CLASS_ID"].ToString())) {
                            srContainerValue = xtlCDP.Selection[0]["CONTAINER"].ToString();
                            iClassID = Convert.ToInt32(xtlCDP.Selection[0]["CLASS_ID"].ToString());
                            iAttributForid = Convert.ToInt32(xtlCDP.Selection[0]["CLASS_ID"].ToString());
                            if (oDsTemplateDetails != null) {
                                drContFields = oDsTemplateDetails.Tables[1].Select("CLASS_ID <> " + iClassID + "and CONTAINER ='" + oTools.CompileSQL(srContainerValue) + "'");
                            }
                            if (drContFields.Length > 0) {
                                return;
                            }

                        }
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                } catch {
                }
            }
        }
        #endregion

        #region Add and Delete Mapping Operations

        /// <summary>
        /// Shows frmDefCharSelect modally, then adds one standard row per chosen item. Each row
        /// gets a new TEMPLATE_DTL_ID from SYS_COUNTERS, an INSERT, and a matching grid row.
        /// CHECKLIST fields also get statements that reset their default field list. All INSERTs
        /// run after the loop, and the checklist statements run after them.
        /// </summary>
        private void btnAddSinge_Click(object sender, System.EventArgs e) {
            try {
                frmDefCharSelect frmSinglecharadd = new frmDefCharSelect(ref oTools);
                Cursor.Current = Cursors.WaitCursor;
                frmSinglecharadd.ShowDialog();
                this.Refresh();
                frmSinglecharadd.Dispose();
                DataRow[] drInputs;
                int iSequenceNo = 0;
                string sErr = string.Empty;
                Cursor.Current = Cursors.WaitCursor;
                // oRow is read after Dispose; a null value means the dialog returned nothing and
                // the method only resets the cursor.
                if (frmSinglecharadd.oRow != null) {
                    drInputs = frmSinglecharadd.oRow;
                    frmSinglecharadd.Dispose();
                    string[] sQArr = new string[drInputs.Length];
                    string[] sRetArr = new string[drInputs.Length];
                    string[] sChkQry = new string[1];
                    string sWfId = string.Empty;
                    string sStageId = string.Empty;
                    for (int iCount = 0; iCount < drInputs.Length; iCount++) {
                        // One counter call per row, so the INSERT and the grid row share the same
                        // iSequenceNo.
                        WBizLogics.CEnum.ReturnCodes iret = WBizLogics.CAccessGateway.GetNextID("NEXT_TEMPLATE_DTL_ID", "SYS_COUNTERS", ref iSequenceNo, ref sErr);
                        if (iret == WBizLogics.CEnum.ReturnCodes.SUCCESS && iSequenceNo > 0) {
                            // WF_ID is used only if it parses to a value above 0, and STAGE_ID
                            // only under a valid WF_ID. For example, WF_ID "0" writes NULL for
                            // both; WF_ID 7 with no stage writes 7 and NULL.
                            if (drInputs[iCount]["WF_ID"] != System.DBNull.Value && drInputs[iCount]["WF_ID"].ToString().Trim().Length > 0 && Convert.ToInt32(drInputs[iCount]["WF_ID"].ToString()) > 0) {
                                sWfId = drInputs[iCount]["WF_ID"].ToString();
                                if (drInputs[iCount]["STAGE_ID"] != System.DBNull.Value && drInputs[iCount]["STAGE_ID"].ToString().Trim().Length > 0 && Convert.ToInt32(drInputs[iCount]["STAGE_ID"].ToString()) > 0) {
                                    sStageId = drInputs[iCount]["STAGE_ID"].ToString();
                                } else { sStageId = "NULL"; }
                            } else {
                                sWfId = "NULL";
                                sStageId = "NULL";
                            }
                            int iGrpCode = 0;
                            // An empty GROUP_CODE leaves iGrpCode at 0, the value inserted.
                            int.TryParse(drInputs[iCount]["GROUP_CODE"].ToString(), out iGrpCode);
                            sQArr[iCount] = "Insert into TEMPLATE_DTL " +
                                " (TEMPLATE_ID,WRENCH_TABLE,WRENCH_FIELD,CHAR_MODE,SIGNATURE,TEMPLATE_DTL_ID ,QUERY_NAME,OBJECT_TYPE,INTEGRATED_OBJECT,CHAR_NAME,IS_NAME,QUERY_FIELD,WF_ID,STAGE_ID,GROUP_CODE)" +
                                "VALUES(" + iTemplateID + ",'" + oTools.CompileSQL(drInputs[iCount]["WRENCH_TABLE"].ToString()) + "','" + oTools.CompileSQL(drInputs[iCount]["FIELD_NAME"].ToString()) + "'," +
                                "0,0," + iSequenceNo + ",'" + oTools.CompileSQL(drInputs[iCount]["QUERY_NAME"].ToString()) + "'," + drInputs[iCount]["OBJECT_TYPE"] + "," + drInputs[iCount]["INTEGRATED_OBJECT"] + ",'" + oTools.CompileSQL(drInputs[iCount]["CHAR_NAME"].ToString()) + "'," + drInputs[iCount]["IS_NAME"] + ",'" + oTools.CompileSQL(drInputs[iCount]["QUERY_FIELD"].ToString()) + "'," + sWfId + "," + sStageId + "," + iGrpCode + ")";

                            // The grid row mirrors the INSERT so the new map shows without
                            // reloading. LOCATION and CONTAINER start NULL, which btnSave_Click
                            // rejects until they or a bookmark are filled.
                            DataRow dr = oDsTemplateDetails.Tables[0].NewRow();
                            dr["TEMPLATE_ID"] = iTemplateID;
                            dr["CHAR_NAME"] = drInputs[iCount]["CHAR_NAME"];
                            dr["WRENCH_FIELD"] = drInputs[iCount]["FIELD_NAME"];
                            dr["WRENCH_TABLE"] = drInputs[iCount]["WRENCH_TABLE"];
                            dr["QUERY_NAME"] = drInputs[iCount]["QUERY_NAME"];
                            dr["QUERY_FIELD"] = drInputs[iCount]["QUERY_FIELD"];
                            dr["OBJECT_TYPE"] = drInputs[iCount]["OBJECT_TYPE"];
                            dr["INTEGRATED_OBJECT"] = drInputs[iCount]["INTEGRATED_OBJECT"];
                            // Related-file rows use FILE_OBJECT_STATE mode; every other module
                            // uses attribute values.
                            if (drInputs[iCount]["OBJECT_TYPE"].ToString() != Convert.ToString((int)Shared.NucleusEnumerators.DocGen.QueryModule.DOCUMENT.DOCAssociationRelatedFile))
                                dr["CHAR_MODE"] = (int)Shared.CEnum.SchemaMode.AttributeValues;
                            else dr["CHAR_MODE"] = (int)Shared.CEnum.SchemaMode.FILE_OBJECT_STATE;
                            dr["SIGNATURE"] = 0;
                            dr["INITIAL"] = 0;
                            dr["LOCATION"] = System.DBNull.Value;
                            dr["CONTAINER"] = System.DBNull.Value;
                            dr["TEMPLATE_DTL_ID"] = iSequenceNo;
                            dr["IS_NAME"] = drInputs[iCount]["IS_NAME"];
                            dr["SIGNATURE_LOGIN_NAME"] = drInputs[iCount]["SIGNATURE_LOGIN_NAME"];
                            if (drInputs[iCount]["OBJECT_TYPE"] != System.DBNull.Value) {
                                int iObjectType = -1;

                                iObjectType = System.Convert.ToInt32(drInputs[iCount]["OBJECT_TYPE"].ToString());

                                // The MODULE text copies the SQL CASE in ShowDetails, so
                                // SaveMapping's duplicate checks, which filter on MODULE, treat
                                // added and loaded rows alike.
                                switch (iObjectType) {
                                    case (int)Shared.NucleusEnumerators.DocGen.QueryModule.DOCUMENT.Document:
                                        dr["MODULE"] = "Document";
                                        break;
                                    case (int)Shared.NucleusEnumerators.DocGen.QueryModule.DOCUMENT.Organization:
                                        dr["MODULE"] = "Organization";
                                        break;
                                    case (int)Shared.NucleusEnumerators.DocGen.QueryModule.DOCUMENT.Task:
                                        dr["MODULE"] = "Task";
                                        break;
                                    case (int)Shared.NucleusEnumerators.DocGen.QueryModule.DOCUMENT.Part:
                                        dr["MODULE"] = "Part";
                                        break;
                                    case (int)Shared.NucleusEnumerators.DocGen.QueryModule.DOCUMENT.BOM:
                                        dr["MODULE"] = "BOM";
                                        break;
                                    // Only workflow rows copy workflow, stage and group values
                                    // into the grid row, though the INSERT writes WF_ID, STAGE_ID
                                    // and GROUP_CODE for every row.
                                    case (int)Shared.NucleusEnumerators.DocGen.QueryModule.DOCUMENT.Workflow:
                                        dr["MODULE"] = "Workflow";
                                        dr["WF_ID"] = drInputs[iCount]["WF_ID"];
                                        dr["WF_NAME"] = drInputs[iCount]["WF_NAME"];
                                        dr["STAGE_ID"] = drInputs[iCount]["STAGE_ID"];
                                        dr["STAGE_NAME"] = drInputs[iCount]["STAGE_NAME"];
                                        dr["GROUP_CODE"] = drInputs[iCount]["GROUP_CODE"].ToString() == string.Empty ? 0 : Convert.ToInt32(drInputs[iCount]["GROUP_CODE"].ToString());
                                        dr["GROUP_DESC"] = drInputs[iCount]["GROUP_DESC"].ToString();
                                        break;
                                    case (int)Shared.NucleusEnumerators.DocGen.QueryModule.DOCUMENT.Project:
                                        dr["MODULE"] = "Project";
                                        break;
                                    case (int)Shared.NucleusEnumerators.DocGen.QueryModule.DOCUMENT.DOCAssociationRelatedFile:
                                        dr["MODULE"] = "Association purpose of Related files";
                                        break;
                                    default:
                                        dr["MODULE"] = "Unknown";
                                        break;
                                }
                            }

                            oDsTemplateDetails.Tables[0].Rows.Add(dr);
                            // Marks the new row unchanged, so SaveMapping's GetChanges does not
                            // treat it as an edit; it is already inserted below.
                            oDsTemplateDetails.AcceptChanges();
                        } else
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_4293") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // Default field list for checklist
                        if (drInputs[iCount]["FIELD_NAME"].ToString().ToUpper() == "CHECKLIST") {

                            System.Text.StringBuilder strCheckList = new System.Text.StringBuilder();

                            // Deletes any existing field list for this detail id, then inserts
                            // three defaults with display orders 1 to 3.
                            strCheckList.Append(string.Format(@"IF EXISTS(SELECT 1 FROM TEMPLATE_DTL_FIELD_LIST WHERE TEMPLATE_DTL_ID={0})
                                DELETE FROM TEMPLATE_DTL_FIELD_LIST WHERE  TEMPLATE_DTL_ID={0};", iSequenceNo));

                            strCheckList.Append(string.Format(@"INSERT INTO TEMPLATE_DTL_FIELD_LIST(TEMPLATE_DTL_ID,WRENCH_FIELD,DISPLAY_NAME,DISPLAY_ORDER)
                               VALUES({0},'{1}','{2}','{3}');", iSequenceNo, "SL_NO", "Sl.No", 1));

                            strCheckList.Append(string.Format(@"INSERT INTO TEMPLATE_DTL_FIELD_LIST(TEMPLATE_DTL_ID,WRENCH_FIELD,DISPLAY_NAME,DISPLAY_ORDER)
                               VALUES({0},'{1}','{2}','{3}');", iSequenceNo, "ITEM_DESCRIPTION", "Description", 2));

                            strCheckList.Append(string.Format(@"INSERT INTO TEMPLATE_DTL_FIELD_LIST(TEMPLATE_DTL_ID,WRENCH_FIELD,DISPLAY_NAME,DISPLAY_ORDER)
                               VALUES({0},'{1}','{2}','{3}');", iSequenceNo, "ITEM_STATUS", "Status", 3));

                            // sChkQry starts with one null slot. The first checklist fills it
                            // without resizing, and each later one grows the array by one; two
                            // checklist rows give a length of 2.
                            Array.Resize<string>(ref sChkQry, sChkQry[sChkQry.Length - 1] == null ? sChkQry.Length : sChkQry.Length + 1);
                            sChkQry[sChkQry.Length - 1] = strCheckList.ToString();
                        }
                    }
                    // INSERT failures are shown but do not remove the rows already added to the
                    // grid.
                    if (oTools.ExecuteSQL(oTools.Native, sQArr, ref sRetArr, ref sErr) == -1)
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4424") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // Execute checklist query
                    if (oTools.ExecuteSQL(oTools.Native, sChkQry, ref sRetArr, ref sErr) == -1)
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4424") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    drInputs = null;
                }

            } catch (Exception ex) {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                } catch {
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Deletes the selected row's field list before the detail row itself. On success it
        /// removes the row from Tables[0], using the focused node's Id as the row position.
        /// </summary>
        private void btnRemove_Click(object sender, System.EventArgs e) {
            string[] sQry = new string[2];
            string[] sRetArr = new string[2];
            string sError = string.Empty;
            Cursor.Current = Cursors.WaitCursor;
            if (xtlDP.Selection[0] != null) {
                sQry[0] = "DELETE FROM TEMPLATE_DTL_FIELD_LIST WHERE TEMPLATE_DTL_ID = " + xtlDP.Selection[0]["TEMPLATE_DTL_ID"];
                sQry[1] = "DELETE FROM TEMPLATE_DTL WHERE TEMPLATE_DTL_ID = " + xtlDP.Selection[0]["TEMPLATE_DTL_ID"];
                if (!(oTools.ExecuteSQL(oTools.Native, sQry, ref sRetArr, ref sError) == -1)) {
                    // Runs only after ExecuteSQL does not return -1, so the grid and the database
                    // stay consistent when the delete fails.
                    oDsTemplateDetails.Tables[0].Rows.RemoveAt(Convert.ToInt32(xtlDP.Selection[0].Id));
                    xtlDP.EndCurrentEdit();
                } else {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4423") + sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Custom-grid removal. It uses the node Id as the position in Tables[1] and refreshes
        /// xtlCDP whether or not the delete succeeded.
        /// </summary>
        private void btnRemovePro_Click(object sender, System.EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            string[] sQry = new string[1];
            string[] sRetArr = new string[1];
            string sError = string.Empty;
            if (xtlCDP.Selection[0] != null) {
                // Keyed by TEMPLATE_ID, CLASS_ID and CHAR_ID, so only the selected custom row
                // is deleted.
                sQry[0] = "DELETE FROM TEMPLATE_DTL_CUSTOM WHERE TEMPLATE_ID = " + xtlCDP.Selection[0]["TEMPLATE_ID"] + " AND CLASS_ID = " + xtlCDP.Selection[0]["CLASS_ID"] + " AND CHAR_ID = " + xtlCDP.Selection[0]["CHAR_ID"];
                if (!(oTools.ExecuteSQL(oTools.Native, sQry, ref sRetArr, ref sError) == -1)) {
                    oDsTemplateDetails.Tables[1].Rows.RemoveAt(Convert.ToInt32(xtlCDP.Selection[0].Id));
                    xtlCDP.EndCurrentEdit();
                } else {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4423") + sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            xtlCDP.RefreshDataSource();
            Cursor.Current = Cursors.Default;
        }

        private void xtlCDP_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e) {
        }

        private void btnAddBidirictional_Click(object sender, System.EventArgs e) {
            // Inserts chosen custom characteristics right away, separately from Save.
            ShowCustomPropertyManager();
        }

        /// <summary>
        /// Adding code for CheckBox 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void repchkSignature_CheckedChanged(object sender, EventArgs e) {
            // Signing is allowed only for attribute-value rows with IS_NAME = 1. The handler flips
            // SIGNATURE itself between 0 and 1, and turning it on clears INITIAL, so a row holds
            // at most one of the two. Other rows are forced back to 0. A NULL SIGNATURE on an
            // allowed row is left unchanged.
            try {
                if (xtlDP.Selection.Count > 0) {
                    if (xtlDP.Selection[0]["CHAR_MODE"] != DBNull.Value && Convert.ToInt32(xtlDP.Selection[0]["CHAR_MODE"]) == (int)Shared.CEnum.SchemaMode.AttributeValues && xtlDP.Selection[0]["IS_NAME"] != DBNull.Value && Convert.ToInt32(xtlDP.Selection[0]["IS_NAME"]) == 1) {
                        if (xtlDP.Selection[0]["SIGNATURE"] != DBNull.Value) {
                            // Example: SIGNATURE 0 becomes 1 and INITIAL is set to 0; SIGNATURE 1
                            // becomes 0 and INITIAL is left as it was.
                            xtlDP.Selection[0]["SIGNATURE"] = Convert.ToInt32(xtlDP.Selection[0]["SIGNATURE"]) == 1 ? 0 : 1;
                            if (Convert.ToInt32(xtlDP.Selection[0]["SIGNATURE"]) == 1)
                                xtlDP.Selection[0]["INITIAL"] = 0;
                            // Commits the flipped value so the bound DataRow holds it when saving.
                            xtlDP.EndCurrentEdit();
                        }
                    } else {
                        //For Restricting Users
                        xtlDP.Selection[0]["SIGNATURE"] = 0;
                        if (Convert.ToInt32(xtlDP.Selection[0]["SIGNATURE"]) == 1)
                            xtlDP.Selection[0]["INITIAL"] = 0;
                        xtlDP.EndCurrentEdit();
                        repchkSignature.ValueUnchecked = 0;
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                } catch {
                }
            }
        }

        private void repchkSignaturep_CheckStateChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Custom-row rule: signing is allowed only in attribute-value mode with DATA_TYPE 1, and
        /// SIGNATURE is flipped between 0 and 1. Custom rows have no INITIAL to clear. Other rows
        /// are forced to 0.
        /// </summary>
        private void repchkSignaturep_CheckedChanged(object sender, EventArgs e) {
            try {
                if (xtlCDP.Selection.Count > 0) {
                    if (xtlCDP.Selection[0]["CHAR_MODE"] != DBNull.Value && Convert.ToInt32(xtlCDP.Selection[0]["CHAR_MODE"]) == (int)Shared.CEnum.SchemaMode.AttributeValues && xtlCDP.Selection[0]["DATA_TYPE"] != DBNull.Value && Convert.ToInt32(xtlCDP.Selection[0]["DATA_TYPE"]) == 1) {
                        xtlCDP.Selection[0]["SIGNATURE"] = Convert.ToInt32(xtlCDP.Selection[0]["SIGNATURE"]) == 1 ? 0 : 1;
                        xtlCDP.EndCurrentEdit();
                    } else {
                        //For Restricting Users
                        xtlCDP.Selection[0]["SIGNATURE"] = 0;
                        xtlCDP.EndCurrentEdit();
                        repchkSignaturep.ValueUnchecked = 0;
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                } catch {
                }
            }
        }

        /// <summary>
        /// Adding code for CheckBox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void repchkInitial_CheckedChanged(object sender, EventArgs e) {
            // Mirror of the signature handler for INITIAL. Turning INITIAL on clears SIGNATURE, so
            // signature and initial stay mutually exclusive on standard rows.
            try {
                if (xtlDP.Selection.Count > 0) {
                    if (xtlDP.Selection[0]["CHAR_MODE"] != DBNull.Value && Convert.ToInt32(xtlDP.Selection[0]["CHAR_MODE"]) == (int)Shared.CEnum.SchemaMode.AttributeValues && xtlDP.Selection[0]["IS_NAME"] != DBNull.Value && Convert.ToInt32(xtlDP.Selection[0]["IS_NAME"]) == 1) {
                        if (xtlDP.Selection[0]["INITIAL"] != DBNull.Value) {
                            // A NULL INITIAL on an allowed row is left unchanged, as with
                            // SIGNATURE.
                            xtlDP.Selection[0]["INITIAL"] = Convert.ToInt32(xtlDP.Selection[0]["INITIAL"]) == 1 ? 0 : 1;
                            if (Convert.ToInt32(xtlDP.Selection[0]["INITIAL"]) == 1)
                                xtlDP.Selection[0]["SIGNATURE"] = 0;
                            xtlDP.EndCurrentEdit();
                        }
                    } else {
                        //For Restricting Users
                        xtlDP.Selection[0]["INITIAL"] = 0;
                        xtlDP.EndCurrentEdit();
                        repchkInitial.ValueUnchecked = 0;
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " Document");
                } catch {
                }
            }
        }

        /// <summary>
        /// This method will read the book marks along with digital bookmarks 
        /// </summary>
        private void ReadBookMarks() {
            // Copies the stored template file next to the application, collects bookmark names,
            // and adds them to both bookmark combos. Word-format files (.DOC, .DOCX, .RTF) are
            // also saved as HTML with images embedded, setting sHtmlPath. Any other extension goes
            // to the oOutlook branch. Errors are shown and logged; none reach ShowDetails.
            int iRet = -1;
            string sErr = string.Empty;
            string[] sQry = new string[1];
            DataSet oDs = new DataSet();
            int ExternalFileID = -1;
            string sOriginalFileName = "";
            string sSheets = string.Empty;
            string sTargetPath = string.Empty;

            oTools.PrintDiagResult("creating new object of file manager");
            FileManager.FileManager oFileMgr = new FileManager.FileManager(ref oTools);
            AppLink.WrenchOutlookLink oOutlook = new AppLink.WrenchOutlookLink();
            AppLink.Word_Interface WE = new AppLink.Word_Interface();
            System.Collections.Generic.List<string> lstBookMarks = new System.Collections.Generic.List<string>();

            oTools.PrintDiagResult("finished creating new object of file manager");
            try {
                oTools.PrintDiagResult("checking txtFileName.Tag != null");
                // With no local template path, nothing is read and the combos keep only what
                // ShowDetails added.
                if (sTemplateFileTempLocation != string.Empty) {
                    oTools.PrintDiagResult("after checking txtFileName.Tag != null enterd inside if loop");
                    sQry[0] = "*, Select FILE_ID as EXT_FILE_ID, ORIGINAL_F_NAME From FILE_INDEX Where FILE_ID = " + iFileID;
                    iRet = oTools.GetData(oTools.Native, sQry, ref oDs, ref sErr);
                    if (!(iRet == 1)) {
                        oTools.PrintDiagResult("returned bcoz Select FILE_ID as EXT_FILE_ID, ORIGINAL_F_NAME From FILE_INDEX Where FILE_ID query failed");
                        return;
                    }
                    // With no FILE_INDEX row the method returns quietly; sErr is set but not
                    // shown.
                    if (oDs.Tables[0].Rows.Count == 0) {
                        oTools.PrintDiagResult("returned bcoz Select FILE_ID as EXT_FILE_ID, ORIGINAL_F_NAME From FILE_INDEX Where FILE_ID query failed  the 2nd oDs.Tables[0].Rows.Count == 0");
                        sErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6004"), 2020150, true);
                        return;
                    }
                    oTools.PrintDiagResult(" ExternalFileID = Convert.ToInt32(oDs.Tables[0].Rows[0][EXT_FILE_ID");
                    ExternalFileID = Convert.ToInt32(oDs.Tables[0].Rows[0]["EXT_FILE_ID"].ToString());
                    oTools.PrintDiagResult("sOriginalFileName = oDs.Tables[0].Rows[0][ORIGINAL_F_NAME].ToString();");
                    sOriginalFileName = oDs.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString();
                    oTools.PrintDiagResult(" sTargetPath = System.IO.Path.GetTempPath();");
                    // The copy goes into oTools.ApplicationPath with a backslash added when
                    // missing, so "C:\App" and "spec.docx" give "C:\App\spec.docx".
                    sTargetPath = oTools.ApplicationPath;
                    oTools.PrintDiagResult("if (!sTargetPath[sTargetPath.Length - 1].ToString().Equals(\\))");
                    if (!sTargetPath[sTargetPath.Length - 1].ToString().Equals("\\")) {
                        oTools.PrintDiagResult("inside loop if (!sTargetPath[sTargetPath.Length - 1].ToString().Equals(\\))   sTargetPath = sTargetPath + \\");
                        sTargetPath = sTargetPath + "\\";
                    }
                    oTools.PrintDiagResult(" sTargetPath = sTargetPath + sOriginalFileName;");
                    sTargetPath = sTargetPath + sOriginalFileName;
                    oTools.PrintDiagResult(" if (oFileMgr.Copy(ExternalFileID, sTargetPath, ref sErr) < 1)");
                    // A result below 1 is thrown and caught at the end, so a failed copy shows the
                    // error and adds no bookmarks.
                    if (oFileMgr.Copy(ExternalFileID, sTargetPath, ref sErr, 0) < 1)
                        throw new System.Exception(sErr);
                    oTools.PrintDiagResult(" if (oFileMgr.Copy(ExternalFileID, sTargetPath, ref sErr) < 1)  is success" + sErr);

                    oTools.PrintDiagResult("sSheets = oExcel.GetExcelSheetNames(sTargetPath);");
                    // The extension is trimmed and upper-cased before comparing, so ".docx" and
                    // ".DOCX" both take the Word branch.
                    if (Path.GetExtension(sTargetPath).ToString().Trim().ToUpper().Equals(".DOC") || Path.GetExtension(sTargetPath).ToString().Trim().ToUpper().Equals(".DOCX") || Path.GetExtension(sTargetPath).ToString().Trim().ToUpper().Equals(".RTF")) {
                        WE.ReadBookMarks(sTargetPath, ref lstBookMarks, ref sErr);

                        string sHtmlDirPath = string.Empty;

                        // Sets sHtmlPath by reference; -1 aborts the method through the outer
                        // catch with "SaveTemplate" in front of the error.
                        if (WE.SaveTemplateAsHTML(sTargetPath, ref sHtmlPath, ref sErr) == -1)
                            throw new System.Exception("SaveTemplate" + sErr);

                        //to make images displayable
                        try {
                            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                            doc.OptionFixNestedTags = true;
                            doc.Load(sHtmlPath);

                            // Removes only the first meta element and saves right away; a save
                            // error is written to the diagnostic log and work continues.
                            HtmlNodeCollection meta = doc.DocumentNode.SelectNodes("//meta");
                            if (meta != null) {
                                meta[0].Remove();
                                try {
                                    doc.Save(sHtmlPath);
                                } catch (Exception e1) {
                                    //we"re going to ignore errors here as about no effect on generation
                                    oTools.PrintDiagResult("HtmlAgile,SavingPath:" + e1.ToString() + e1.Message);
                                }
                            }

                            if (doc.DocumentNode != null) {
                                // Images are taken from a folder named after the HTML file. For
                                // "C:\App\spec.htm" and src "image001.png" the path becomes
                                // "C:\App\spec\image001.png".
                                string sImgSourceParentFolder = System.IO.Path.GetDirectoryName(sHtmlPath);
                                string sDocName = System.IO.Path.GetFileNameWithoutExtension(sHtmlPath);
                                sImgSourceParentFolder = sImgSourceParentFolder + @"\" + sDocName + @"\";

                                HtmlNodeCollection nimages = doc.DocumentNode.SelectNodes("//img");

                                try {
                                    if (nimages != null) {
                                        foreach (HtmlNode image in nimages) {
                                            string imgSourceFile = image.Attributes["src"].Value;
                                            imgSourceFile = sImgSourceParentFolder + imgSourceFile;
                                            // Each image is loaded, saved into memory as JPEG, and
                                            // written back as a base64 data URI in src, so the
                                            // HTML no longer needs the image folder.
                                            Bitmap bm = new Bitmap(imgSourceFile);
                                            String datastring = null;
                                            using (MemoryStream ms = new MemoryStream()) {
                                                bm.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                                                byte[] bytes = ms.ToArray();
                                                datastring = Convert.ToBase64String(bytes);
                                            }
                                            image.Attributes["src"].Value = "data:image/png;base64," + datastring;
                                        }
                                    }
                                    // The file is saved once after all images, so an error on any
                                    // image skips this save and only the meta removal stays on
                                    // disk.
                                    doc.Save(sHtmlPath);
                                } catch (Exception e1) {
                                    //we"re going to ignore errors here as about no effect on generation
                                    oTools.PrintDiagResult("HtmlAgile,Convertion to base64:" + e1.ToString() + e1.Message);
                                }
                            }
                        } catch (Exception e2) {
                            // An HTML post-processing error is shown and logged, but bookmarks
                            // already read are still added below.
                            oTools.PrintDiagResult("HtmlAgile:" + e2.ToString() + e2.Message);
                            MessageBox.Show(e2.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                            try {
                                oTools.ErrorLog(e2.ToString(), e2.Message, "ReadBookMark", this.Name, "Masters");
                            } catch {
                            }
                        }

                    } else {
                        // Start, open, read and quit must each succeed in that order; any other
                        // result is thrown with sErr. Quit is reached only after a successful
                        // read.
                        if (oOutlook.StartOutlook(ref sErr) == AppLink.WrenchOutlookLink.ReturnCodes.SUCCESS) {
                            if (oOutlook.OpenMSG(sTargetPath, ref sErr) == AppLink.WrenchOutlookLink.ReturnCodes.SUCCESS) {
                                if (!(oOutlook.ReadBookMarks(ref lstBookMarks, ref sErr) == AppLink.WrenchOutlookLink.ReturnCodes.SUCCESS)) {
                                    throw new Exception(sErr);
                                } else {
                                    if (!(oOutlook.QuitOutlook(ref sErr) == AppLink.WrenchOutlookLink.ReturnCodes.SUCCESS))
                                        throw new Exception(sErr);
                                }
                            } else {
                                throw new Exception(sErr);
                            }
                        } else {
                            throw new Exception(sErr);
                        }
                    }
                    // Names are added to both combos without clearing them, after any blank entry
                    // ShowDetails added first.
                    if (lstBookMarks.Count > 0) {
                        for (int i = 0; i <= lstBookMarks.Count - 1; i++) {
                            this.rpCboBookMarks.Items.Add(lstBookMarks[i].ToString());
                            this.rpDCboBookMarks.Items.Add(lstBookMarks[i].ToString());
                        }
                    }
                }
            } catch (Exception ex) {
                oTools.PrintDiagResult(ex.ToString() + ex.Message + "exception thrown");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ReadBookMark", this.Name, "Masters");
                } catch {
                }
            }
        }

        /// <summary>
        /// Shows the configure button when the checklist attribute is selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xtlDP_Click(object sender, EventArgs e) {
            // Same CHECKLIST test as the focus handler; an exception here is shown and logged.
            try {
                // Checklist - Create Checklist Report
                if (xtlDP.Selection[0]["CHAR_NAME"].ToString().ToUpper() == "CHECKLIST")
                    btn_ConfigureAttribute.Visible = true;
                else
                    btn_ConfigureAttribute.Visible = false;
            } catch (Exception ex) {

                oTools.PrintDiagResult(ex.ToString() + ex.Message + "exception thrown");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ReadBookMark", this.Name, "Masters");
                } catch {
                }
            }
        }

        private void btn_ConfigureAttribute_Click(object sender, System.EventArgs e) {
            string[] sRetArr = new string[1];
            int iRowCount = -1, itemplatedtlid = -1;
            string serr = string.Empty;
            try {
                // Edit checklist fields
                int.TryParse(xtlDP.Selection[0]["TEMPLATE_DTL_ID"].ToString(), out itemplatedtlid);
                // The field-list editor is opened modally for the selected detail id.
                TemplateCharMapFieldDtls chkframe = new TemplateCharMapFieldDtls(ref oTools, itemplatedtlid);
                chkframe.ShowDialog();
            } catch (Exception ex) {

                oTools.PrintDiagResult(ex.ToString() + ex.Message + "exception thrown");
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ReadBookMark", this.Name, "Masters");
                } catch {
                }
            }
        }

        #endregion

        #region FormDesigner Generated Code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        /// <summary>
        /// Standard-map grid bound to Tables[0]; its location, container and signature columns
        /// change with the file type and insertion mode.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList xtlDP;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDPName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDPLocation;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDPContainer;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtSTN;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.TextBox txtSFT;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWrenchTable;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWrenchField;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcTemplateID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tclCharMode;
        /// <summary>
        /// Mode editor for xtlDP. ManageCharacterMode replaces the designer's items with the ones
        /// for the current file type.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicboCharMode;
        /// <summary>
        /// Default text editor for location and container, limited to 64 characters. It is also
        /// registered with xtlCDP.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit ritxt;
        private System.Windows.Forms.LinkLabel llblLegends;
        /// <summary>
        /// Custom-map grid bound to Tables[1] and keyed by TEMPLATE_ID, CLASS_ID and CHAR_ID.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList xtlCDP;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCDPLocation;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCDPContainer;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn7;
        private System.Windows.Forms.LinkLabel lblCharDetails;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
        /// <summary>
        /// Mode editor for xtlCDP, also rebuilt by ManageCharacterMode.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicboCCharMode;
        /// <summary>
        /// Container combo for xtlDP; typing is disabled, so a value can only be picked from its
        /// items.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ricboDPContainer;
        /// <summary>
        /// Read-only editor put on the location column while the container combo is active.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit ritxtDeny;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit ritxtDummyC;
        /// <summary>
        /// Container combo for xtlCDP, filled with property names by HandleCDPContainerPicker.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ricboCDPContainer;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAddSinge;
        private System.Windows.Forms.Button btnRemovePro;
        private System.Windows.Forms.Button btnAddBidirictional;
        /// <summary>
        /// SIGNATURE column of xtlDP; ShowDetails places INITIAL directly after it for several file
        /// types.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSignatureBi;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repchkSignature;
        private DevExpress.XtraTreeList.Columns.TreeListColumn TEMPLATE_DTL_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcIsName;
        /// <summary>
        /// SIGNATURE column of xtlCDP, hidden for message templates.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSignature;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repchkSignaturep;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDataType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcModule;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWF_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWFNAME;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcStageName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSTAGE_ID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGroupCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcGroupDesc;
        private System.Windows.Forms.CheckBox chkTemplateToInsert;
        /// <summary>
        /// INITIAL column of xtlDP, hidden by default and shown or positioned per file type in
        /// ShowDetails.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcINITIAL;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repchkInitial;
        /// <summary>
        /// BOOKMARK_MSG column of xtlDP, shown for DOC and .MSG; its combo is filled by
        /// ReadBookMarks.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBookMarks;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpCboBookMarks;
        /// <summary>
        /// BOOKMARK_MSG column of xtlCDP, filled from the same bookmark list.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDBookMark;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpDCboBookMarks;
        /// <summary>
        /// Shown only while a CHECKLIST row is selected; opens the field-list editor for that row.
        /// </summary>
        private System.Windows.Forms.Button btn_ConfigureAttribute;
        private System.Windows.Forms.Label label3;

        /// <summary>
        /// Constructor
        /// </summary>
        public frmTemplateCharMapDetails(ref Tools roTools) {
            // The controls are built before oTools is stored, and the Load handler uses oTools
            // afterwards.
            InitializeComponent();
            oTools = roTools;
        }

        /// <summary>
        /// Cleans up resources used
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing) {
            // Disposes designer components only when called for disposal, then lets the base form
            // release its controls.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required Designer variable
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTemplateCharMapDetails));
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.xtlDP = new DevExpress.XtraTreeList.TreeList();
            this.tlcModule = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDPName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tclCharMode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riicboCharMode = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.tlcDPContainer = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ritxt = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.tlcDPLocation = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWrenchTable = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWrenchField = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcTemplateID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcINITIAL = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repchkInitial = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tlcSignatureBi = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repchkSignature = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.TEMPLATE_DTL_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcIsName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWF_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWFNAME = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcStageName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSTAGE_ID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGroupCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcGroupDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcBookMarks = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpCboBookMarks = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.ricboDPContainer = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.ritxtDeny = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkTemplateToInsert = new System.Windows.Forms.CheckBox();
            this.txtSFT = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSTN = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.llblLegends = new System.Windows.Forms.LinkLabel();
            this.xtlCDP = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riicboCCharMode = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.tlcCDPLocation = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCDPContainer = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn7 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSignature = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repchkSignaturep = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tlcDataType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDBookMark = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpDCboBookMarks = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.ritxtDummyC = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.ricboCDPContainer = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.lblCharDetails = new System.Windows.Forms.LinkLabel();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAddSinge = new System.Windows.Forms.Button();
            this.btnRemovePro = new System.Windows.Forms.Button();
            this.btnAddBidirictional = new System.Windows.Forms.Button();
            this.btn_ConfigureAttribute = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.xtlDP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicboCharMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritxt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repchkInitial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repchkSignature)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpCboBookMarks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboDPContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritxtDeny)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlCDP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicboCCharMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repchkSignaturep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpDCboBookMarks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritxtDummyC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboCDPContainer)).BeginInit();
            this.SuspendLayout();
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // xtlDP
            // 
            this.xtlDP.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcModule,
            this.tlcDPName,
            this.tclCharMode,
            this.tlcDPContainer,
            this.tlcDPLocation,
            this.tlcWrenchTable,
            this.tlcWrenchField,
            this.tlcTemplateID,
            this.tlcINITIAL,
            this.tlcSignatureBi,
            this.TEMPLATE_DTL_ID,
            this.tlcIsName,
            this.tlcWF_ID,
            this.tlcWFNAME,
            this.tlcStageName,
            this.tlcSTAGE_ID,
            this.tlcGroupCode,
            this.tlcGroupDesc,
            this.tlcBookMarks});
            resources.ApplyResources(this.xtlDP, "xtlDP");
            this.xtlDP.Name = "xtlDP";
            this.xtlDP.OptionsMenu.EnableColumnMenu = false;
            this.xtlDP.OptionsMenu.EnableFooterMenu = false;
            this.xtlDP.OptionsView.ShowRoot = false;
            this.xtlDP.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riicboCharMode,
            this.ritxt,
            this.ricboDPContainer,
            this.ritxtDeny,
            this.repchkSignature,
            this.repchkInitial,
            this.rpCboBookMarks});
            this.xtlDP.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlDP_FocusedNodeChanged);
            this.xtlDP.FocusedColumnChanged += new DevExpress.XtraTreeList.FocusedColumnChangedEventHandler(this.xtlDP_FocusedColumnChanged);
            this.xtlDP.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlDP_CellValueChanging);
            this.xtlDP.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlDP_CellValueChanged);
            this.xtlDP.Click += new System.EventHandler(this.xtlDP_Click);
            // 
            // tlcModule
            // 
            resources.ApplyResources(this.tlcModule, "tlcModule");
            this.tlcModule.FieldName = "MODULE";
            this.tlcModule.Name = "tlcModule";
            // 
            // tlcDPName
            // 
            resources.ApplyResources(this.tlcDPName, "tlcDPName");
            this.tlcDPName.FieldName = "CHAR_NAME";
            this.tlcDPName.Name = "tlcDPName";
            this.tlcDPName.OptionsColumn.AllowEdit = false;
            this.tlcDPName.OptionsColumn.AllowFocus = false;
            this.tlcDPName.OptionsColumn.AllowMove = false;
            this.tlcDPName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDPName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tclCharMode
            // 
            resources.ApplyResources(this.tclCharMode, "tclCharMode");
            this.tclCharMode.ColumnEdit = this.riicboCharMode;
            this.tclCharMode.FieldName = "CHAR_MODE";
            this.tclCharMode.Name = "tclCharMode";
            this.tclCharMode.OptionsColumn.AllowMove = false;
            this.tclCharMode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tclCharMode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // riicboCharMode
            // 
            resources.ApplyResources(this.riicboCharMode, "riicboCharMode");
            this.riicboCharMode.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicboCharMode.Buttons"))))});
            this.riicboCharMode.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicboCharMode.Items"), ((object)(resources.GetObject("riicboCharMode.Items1"))), ((int)(resources.GetObject("riicboCharMode.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicboCharMode.Items3"), ((object)(resources.GetObject("riicboCharMode.Items4"))), ((int)(resources.GetObject("riicboCharMode.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicboCharMode.Items6"), ((object)(resources.GetObject("riicboCharMode.Items7"))), ((int)(resources.GetObject("riicboCharMode.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicboCharMode.Items9"), resources.GetString("riicboCharMode.Items10"), ((int)(resources.GetObject("riicboCharMode.Items11"))))});
            this.riicboCharMode.Name = "riicboCharMode";
            // 
            // tlcDPContainer
            // 
            resources.ApplyResources(this.tlcDPContainer, "tlcDPContainer");
            this.tlcDPContainer.ColumnEdit = this.ritxt;
            this.tlcDPContainer.FieldName = "CONTAINER";
            this.tlcDPContainer.Name = "tlcDPContainer";
            this.tlcDPContainer.OptionsColumn.AllowMove = false;
            this.tlcDPContainer.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDPContainer.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ritxt
            // 
            resources.ApplyResources(this.ritxt, "ritxt");
            this.ritxt.MaxLength = 64;
            this.ritxt.Name = "ritxt";
            // 
            // tlcDPLocation
            // 
            resources.ApplyResources(this.tlcDPLocation, "tlcDPLocation");
            this.tlcDPLocation.ColumnEdit = this.ritxt;
            this.tlcDPLocation.FieldName = "LOCATION";
            this.tlcDPLocation.Name = "tlcDPLocation";
            this.tlcDPLocation.OptionsColumn.AllowMove = false;
            this.tlcDPLocation.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDPLocation.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcWrenchTable
            // 
            resources.ApplyResources(this.tlcWrenchTable, "tlcWrenchTable");
            this.tlcWrenchTable.FieldName = "WRENCH_TABLE";
            this.tlcWrenchTable.Name = "tlcWrenchTable";
            this.tlcWrenchTable.OptionsColumn.AllowEdit = false;
            this.tlcWrenchTable.OptionsColumn.AllowFocus = false;
            this.tlcWrenchTable.OptionsColumn.AllowMove = false;
            this.tlcWrenchTable.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcWrenchTable.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcWrenchField
            // 
            resources.ApplyResources(this.tlcWrenchField, "tlcWrenchField");
            this.tlcWrenchField.FieldName = "WRENCH_FIELD";
            this.tlcWrenchField.Name = "tlcWrenchField";
            this.tlcWrenchField.OptionsColumn.AllowEdit = false;
            this.tlcWrenchField.OptionsColumn.AllowFocus = false;
            this.tlcWrenchField.OptionsColumn.AllowMove = false;
            this.tlcWrenchField.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcWrenchField.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcTemplateID
            // 
            resources.ApplyResources(this.tlcTemplateID, "tlcTemplateID");
            this.tlcTemplateID.FieldName = "TEMPLATE_ID";
            this.tlcTemplateID.Name = "tlcTemplateID";
            this.tlcTemplateID.OptionsColumn.AllowEdit = false;
            this.tlcTemplateID.OptionsColumn.AllowFocus = false;
            this.tlcTemplateID.OptionsColumn.AllowMove = false;
            this.tlcTemplateID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTemplateID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcINITIAL
            // 
            resources.ApplyResources(this.tlcINITIAL, "tlcINITIAL");
            this.tlcINITIAL.ColumnEdit = this.repchkInitial;
            this.tlcINITIAL.FieldName = "INITIAL";
            this.tlcINITIAL.Name = "tlcINITIAL";
            // 
            // repchkInitial
            // 
            resources.ApplyResources(this.repchkInitial, "repchkInitial");
            this.repchkInitial.Name = "repchkInitial";
            this.repchkInitial.ValueChecked = 1;
            this.repchkInitial.ValueUnchecked = 0;
            this.repchkInitial.CheckedChanged += new System.EventHandler(this.repchkInitial_CheckedChanged);
            // 
            // tlcSignatureBi
            // 
            resources.ApplyResources(this.tlcSignatureBi, "tlcSignatureBi");
            this.tlcSignatureBi.ColumnEdit = this.repchkSignature;
            this.tlcSignatureBi.FieldName = "SIGNATURE";
            this.tlcSignatureBi.Name = "tlcSignatureBi";
            this.tlcSignatureBi.OptionsColumn.AllowMove = false;
            this.tlcSignatureBi.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // repchkSignature
            // 
            resources.ApplyResources(this.repchkSignature, "repchkSignature");
            this.repchkSignature.Name = "repchkSignature";
            this.repchkSignature.ValueChecked = 1;
            this.repchkSignature.ValueUnchecked = 0;
            this.repchkSignature.CheckedChanged += new System.EventHandler(this.repchkSignature_CheckedChanged);
            // 
            // TEMPLATE_DTL_ID
            // 
            resources.ApplyResources(this.TEMPLATE_DTL_ID, "TEMPLATE_DTL_ID");
            this.TEMPLATE_DTL_ID.FieldName = "TEMPLATE_DTL_ID";
            this.TEMPLATE_DTL_ID.Name = "TEMPLATE_DTL_ID";
            // 
            // tlcIsName
            // 
            resources.ApplyResources(this.tlcIsName, "tlcIsName");
            this.tlcIsName.FieldName = "IS_NAME";
            this.tlcIsName.Name = "tlcIsName";
            // 
            // tlcWF_ID
            // 
            resources.ApplyResources(this.tlcWF_ID, "tlcWF_ID");
            this.tlcWF_ID.FieldName = "WF_ID";
            this.tlcWF_ID.Name = "tlcWF_ID";
            this.tlcWF_ID.OptionsColumn.AllowEdit = false;
            this.tlcWF_ID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcWF_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcWFNAME
            // 
            resources.ApplyResources(this.tlcWFNAME, "tlcWFNAME");
            this.tlcWFNAME.FieldName = "WF_NAME";
            this.tlcWFNAME.Name = "tlcWFNAME";
            this.tlcWFNAME.OptionsColumn.AllowEdit = false;
            this.tlcWFNAME.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcWFNAME.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcStageName
            // 
            resources.ApplyResources(this.tlcStageName, "tlcStageName");
            this.tlcStageName.FieldName = "STAGE_NAME";
            this.tlcStageName.Name = "tlcStageName";
            this.tlcStageName.OptionsColumn.AllowEdit = false;
            this.tlcStageName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcStageName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSTAGE_ID
            // 
            resources.ApplyResources(this.tlcSTAGE_ID, "tlcSTAGE_ID");
            this.tlcSTAGE_ID.FieldName = "STAGE_ID";
            this.tlcSTAGE_ID.Name = "tlcSTAGE_ID";
            this.tlcSTAGE_ID.OptionsColumn.AllowEdit = false;
            this.tlcSTAGE_ID.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcSTAGE_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcGroupCode
            // 
            resources.ApplyResources(this.tlcGroupCode, "tlcGroupCode");
            this.tlcGroupCode.FieldName = "GROUP_CODE";
            this.tlcGroupCode.Name = "tlcGroupCode";
            // 
            // tlcGroupDesc
            // 
            resources.ApplyResources(this.tlcGroupDesc, "tlcGroupDesc");
            this.tlcGroupDesc.FieldName = "GROUP_DESC";
            this.tlcGroupDesc.Name = "tlcGroupDesc";
            this.tlcGroupDesc.OptionsColumn.AllowEdit = false;
            this.tlcGroupDesc.OptionsColumn.ReadOnly = true;
            // 
            // tlcBookMarks
            // 
            resources.ApplyResources(this.tlcBookMarks, "tlcBookMarks");
            this.tlcBookMarks.ColumnEdit = this.rpCboBookMarks;
            this.tlcBookMarks.FieldName = "BOOKMARK_MSG";
            this.tlcBookMarks.Name = "tlcBookMarks";
            this.tlcBookMarks.OptionsColumn.AllowMove = false;
            this.tlcBookMarks.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcBookMarks.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpCboBookMarks
            // 
            resources.ApplyResources(this.rpCboBookMarks, "rpCboBookMarks");
            this.rpCboBookMarks.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpCboBookMarks.Buttons"))))});
            this.rpCboBookMarks.Name = "rpCboBookMarks";
            this.rpCboBookMarks.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // ricboDPContainer
            // 
            resources.ApplyResources(this.ricboDPContainer, "ricboDPContainer");
            this.ricboDPContainer.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricboDPContainer.Buttons"))))});
            this.ricboDPContainer.Name = "ricboDPContainer";
            this.ricboDPContainer.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // ritxtDeny
            // 
            resources.ApplyResources(this.ritxtDeny, "ritxtDeny");
            this.ritxtDeny.Name = "ritxtDeny";
            this.ritxtDeny.ReadOnly = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkTemplateToInsert);
            this.groupBox1.Controls.Add(this.txtSFT);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtSTN);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // chkTemplateToInsert
            // 
            resources.ApplyResources(this.chkTemplateToInsert, "chkTemplateToInsert");
            this.chkTemplateToInsert.Name = "chkTemplateToInsert";
            this.chkTemplateToInsert.UseVisualStyleBackColor = true;
            // 
            // txtSFT
            // 
            resources.ApplyResources(this.txtSFT, "txtSFT");
            this.txtSFT.Name = "txtSFT";
            this.txtSFT.ReadOnly = true;
            this.txtSFT.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtSTN
            // 
            resources.ApplyResources(this.txtSTN, "txtSTN");
            this.txtSTN.Name = "txtSTN";
            this.txtSTN.ReadOnly = true;
            this.txtSTN.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Tag = "Facility available in web";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // llblLegends
            // 
            resources.ApplyResources(this.llblLegends, "llblLegends");
            this.llblLegends.Name = "llblLegends";
            this.llblLegends.TabStop = true;
            this.llblLegends.UseCompatibleTextRendering = true;
            this.llblLegends.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblLegends_LinkClicked);
            // 
            // xtlCDP
            // 
            this.xtlCDP.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn3,
            this.treeListColumn4,
            this.treeListColumn2,
            this.tlcCDPLocation,
            this.tlcCDPContainer,
            this.treeListColumn5,
            this.treeListColumn6,
            this.treeListColumn7,
            this.tlcSignature,
            this.tlcDataType,
            this.tlcDBookMark});
            resources.ApplyResources(this.xtlCDP, "xtlCDP");
            this.xtlCDP.Name = "xtlCDP";
            this.xtlCDP.OptionsMenu.EnableColumnMenu = false;
            this.xtlCDP.OptionsMenu.EnableFooterMenu = false;
            this.xtlCDP.OptionsView.ShowRoot = false;
            this.xtlCDP.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riicboCharMode,
            this.ritxt,
            this.riicboCCharMode,
            this.ritxtDummyC,
            this.ricboCDPContainer,
            this.repchkSignaturep,
            this.rpDCboBookMarks});
            this.xtlCDP.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlCDP_FocusedNodeChanged);
            this.xtlCDP.FocusedColumnChanged += new DevExpress.XtraTreeList.FocusedColumnChangedEventHandler(this.xtlCDP_FocusedColumnChanged);
            this.xtlCDP.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.xtlCDP_CellValueChanged);
            // 
            // treeListColumn3
            // 
            resources.ApplyResources(this.treeListColumn3, "treeListColumn3");
            this.treeListColumn3.FieldName = "CLASS_NAME";
            this.treeListColumn3.Name = "treeListColumn3";
            this.treeListColumn3.OptionsColumn.AllowEdit = false;
            this.treeListColumn3.OptionsColumn.AllowFocus = false;
            this.treeListColumn3.OptionsColumn.AllowMove = false;
            this.treeListColumn3.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn3.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn4
            // 
            resources.ApplyResources(this.treeListColumn4, "treeListColumn4");
            this.treeListColumn4.FieldName = "CHAR_NAME";
            this.treeListColumn4.Name = "treeListColumn4";
            this.treeListColumn4.OptionsColumn.AllowEdit = false;
            this.treeListColumn4.OptionsColumn.AllowFocus = false;
            this.treeListColumn4.OptionsColumn.AllowMove = false;
            this.treeListColumn4.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn4.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn2
            // 
            resources.ApplyResources(this.treeListColumn2, "treeListColumn2");
            this.treeListColumn2.ColumnEdit = this.riicboCCharMode;
            this.treeListColumn2.FieldName = "CHAR_MODE";
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.OptionsColumn.AllowMove = false;
            this.treeListColumn2.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn2.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // riicboCCharMode
            // 
            resources.ApplyResources(this.riicboCCharMode, "riicboCCharMode");
            this.riicboCCharMode.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicboCCharMode.Buttons"))))});
            this.riicboCCharMode.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicboCCharMode.Items"), ((object)(resources.GetObject("riicboCCharMode.Items1"))), ((int)(resources.GetObject("riicboCCharMode.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicboCCharMode.Items3"), ((object)(resources.GetObject("riicboCCharMode.Items4"))), ((int)(resources.GetObject("riicboCCharMode.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riicboCCharMode.Items6"), ((object)(resources.GetObject("riicboCCharMode.Items7"))), ((int)(resources.GetObject("riicboCCharMode.Items8"))))});
            this.riicboCCharMode.Name = "riicboCCharMode";
            // 
            // tlcCDPLocation
            // 
            resources.ApplyResources(this.tlcCDPLocation, "tlcCDPLocation");
            this.tlcCDPLocation.ColumnEdit = this.ritxt;
            this.tlcCDPLocation.FieldName = "LOCATION";
            this.tlcCDPLocation.Name = "tlcCDPLocation";
            this.tlcCDPLocation.OptionsColumn.AllowMove = false;
            this.tlcCDPLocation.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCDPLocation.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCDPContainer
            // 
            resources.ApplyResources(this.tlcCDPContainer, "tlcCDPContainer");
            this.tlcCDPContainer.ColumnEdit = this.ritxt;
            this.tlcCDPContainer.FieldName = "CONTAINER";
            this.tlcCDPContainer.Name = "tlcCDPContainer";
            this.tlcCDPContainer.OptionsColumn.AllowMove = false;
            this.tlcCDPContainer.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCDPContainer.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn5
            // 
            resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
            this.treeListColumn5.FieldName = "CLASS_ID";
            this.treeListColumn5.Name = "treeListColumn5";
            this.treeListColumn5.OptionsColumn.AllowEdit = false;
            this.treeListColumn5.OptionsColumn.AllowFocus = false;
            this.treeListColumn5.OptionsColumn.AllowMove = false;
            this.treeListColumn5.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn5.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn6
            // 
            resources.ApplyResources(this.treeListColumn6, "treeListColumn6");
            this.treeListColumn6.FieldName = "CHAR_ID";
            this.treeListColumn6.Name = "treeListColumn6";
            this.treeListColumn6.OptionsColumn.AllowEdit = false;
            this.treeListColumn6.OptionsColumn.AllowFocus = false;
            this.treeListColumn6.OptionsColumn.AllowMove = false;
            this.treeListColumn6.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn6.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn7
            // 
            resources.ApplyResources(this.treeListColumn7, "treeListColumn7");
            this.treeListColumn7.FieldName = "TEMPLATE_ID";
            this.treeListColumn7.Name = "treeListColumn7";
            this.treeListColumn7.OptionsColumn.AllowEdit = false;
            this.treeListColumn7.OptionsColumn.AllowFocus = false;
            this.treeListColumn7.OptionsColumn.AllowMove = false;
            this.treeListColumn7.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn7.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSignature
            // 
            resources.ApplyResources(this.tlcSignature, "tlcSignature");
            this.tlcSignature.ColumnEdit = this.repchkSignaturep;
            this.tlcSignature.FieldName = "SIGNATURE";
            this.tlcSignature.Name = "tlcSignature";
            this.tlcSignature.OptionsColumn.AllowEdit = false;
            this.tlcSignature.OptionsColumn.AllowMove = false;
            this.tlcSignature.OptionsColumn.ReadOnly = true;
            this.tlcSignature.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // repchkSignaturep
            // 
            resources.ApplyResources(this.repchkSignaturep, "repchkSignaturep");
            this.repchkSignaturep.Name = "repchkSignaturep";
            this.repchkSignaturep.ValueChecked = 1;
            this.repchkSignaturep.ValueUnchecked = 0;
            this.repchkSignaturep.CheckedChanged += new System.EventHandler(this.repchkSignaturep_CheckedChanged);
            this.repchkSignaturep.CheckStateChanged += new System.EventHandler(this.repchkSignaturep_CheckStateChanged);
            // 
            // tlcDataType
            // 
            resources.ApplyResources(this.tlcDataType, "tlcDataType");
            this.tlcDataType.FieldName = "DATA_TYPE";
            this.tlcDataType.Name = "tlcDataType";
            // 
            // tlcDBookMark
            // 
            resources.ApplyResources(this.tlcDBookMark, "tlcDBookMark");
            this.tlcDBookMark.ColumnEdit = this.rpDCboBookMarks;
            this.tlcDBookMark.FieldName = "BOOKMARK_MSG";
            this.tlcDBookMark.Name = "tlcDBookMark";
            this.tlcDBookMark.OptionsColumn.AllowMove = false;
            this.tlcDBookMark.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDBookMark.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpDCboBookMarks
            // 
            resources.ApplyResources(this.rpDCboBookMarks, "rpDCboBookMarks");
            this.rpDCboBookMarks.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpDCboBookMarks.Buttons"))))});
            this.rpDCboBookMarks.Name = "rpDCboBookMarks";
            this.rpDCboBookMarks.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // ritxtDummyC
            // 
            resources.ApplyResources(this.ritxtDummyC, "ritxtDummyC");
            this.ritxtDummyC.Name = "ritxtDummyC";
            this.ritxtDummyC.ReadOnly = true;
            // 
            // ricboCDPContainer
            // 
            resources.ApplyResources(this.ricboCDPContainer, "ricboCDPContainer");
            this.ricboCDPContainer.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricboCDPContainer.Buttons"))))});
            this.ricboCDPContainer.Name = "ricboCDPContainer";
            this.ricboCDPContainer.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblCharDetails
            // 
            resources.ApplyResources(this.lblCharDetails, "lblCharDetails");
            this.lblCharDetails.Name = "lblCharDetails";
            this.lblCharDetails.TabStop = true;
            this.lblCharDetails.UseCompatibleTextRendering = true;
            this.lblCharDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblCharDetails_LinkClicked);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Tag = "Facility available in web";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAddSinge
            // 
            resources.ApplyResources(this.btnAddSinge, "btnAddSinge");
            this.btnAddSinge.Name = "btnAddSinge";
            this.btnAddSinge.Tag = "Facility available in web";
            this.btnAddSinge.Click += new System.EventHandler(this.btnAddSinge_Click);
            // 
            // btnRemovePro
            // 
            resources.ApplyResources(this.btnRemovePro, "btnRemovePro");
            this.btnRemovePro.Name = "btnRemovePro";
            this.btnRemovePro.Tag = "Facility available in web";
            this.btnRemovePro.Click += new System.EventHandler(this.btnRemovePro_Click);
            // 
            // btnAddBidirictional
            // 
            resources.ApplyResources(this.btnAddBidirictional, "btnAddBidirictional");
            this.btnAddBidirictional.Name = "btnAddBidirictional";
            this.btnAddBidirictional.Tag = "Facility available in web";
            this.btnAddBidirictional.Click += new System.EventHandler(this.btnAddBidirictional_Click);
            // 
            // btn_ConfigureAttribute
            // 
            resources.ApplyResources(this.btn_ConfigureAttribute, "btn_ConfigureAttribute");
            this.btn_ConfigureAttribute.Name = "btn_ConfigureAttribute";
            this.btn_ConfigureAttribute.Click += new System.EventHandler(this.btn_ConfigureAttribute_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Name = "label3";
            // 
            // frmTemplateCharMapDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnRemovePro);
            this.Controls.Add(this.btnAddBidirictional);
            this.Controls.Add(this.btn_ConfigureAttribute);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAddSinge);
            this.Controls.Add(this.lblCharDetails);
            this.Controls.Add(this.llblLegends);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.xtlDP);
            this.Controls.Add(this.xtlCDP);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTemplateCharMapDetails";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmTemplateCharMapDetails_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtlDP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicboCharMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritxt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repchkInitial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repchkSignature)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpCboBookMarks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboDPContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritxtDeny)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlCDP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicboCCharMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repchkSignaturep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpDCboBookMarks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ritxtDummyC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboCDPContainer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

    }
}
