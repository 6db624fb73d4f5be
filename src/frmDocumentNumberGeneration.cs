/*
 * Takes a batch of input rows, gets document numbers for them from an external number generator,
 * and records the results so other code can save them. The generation method reads the numbering
 * choice from two radio buttons, the order id from a text box's Tag and an optional template id
 * from another Tag. It requires MapBlockValues to return 1, then calls the generator in either
 * MODULE or TEMPLATE mode. Each generated header row is copied into the update-flag data set under
 * a new ID that continues from the rows already there, and its detail rows are re-keyed to that
 * ID. The generated number is then written back into the input row at the same position. The data
 * sets are exposed through public properties, so other code can supply them beforehand and read
 * the results afterwards.
 */
#region Directives
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
#endregion // Directives

namespace Document
{
    #region Class frmDocumentNumberGeneration

    public partial class frmDocumentNumberGeneration : System.Windows.Forms.Form
    {
        #region constructor declaration
        /// <summary>
        /// Passed by ref into each NumberGen the method creates, and supplies the application name
        /// used as the caption of every message box.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Table 0 holds one row per document to number. Its row count is the batch size, and its
        /// rows are matched to generated header rows by position, receiving DOCUMENT_NO and
        /// VALUE_CHANGED.
        /// </summary>
        private DataSet oDsInput;
        private DataSet oDsADNumbering;
        private TextBox txtSheetNo;
        /// <summary>
        /// Exposed through DsSysUpdateFlag. In generate-for-all mode its first table is merged into
        /// oDsMapFields before numbering, but only when both data sets have rows.
        /// </summary>
        private DataSet oDsSyCode;
        /// <summary>
        /// Accumulates results across calls in three tables keyed by ID: 0 for template file name
        /// detail queries, 1 for headers and 2 for page number queries. When null or empty it is
        /// created as a schema-only clone of the generator's output.
        /// </summary>
        private DataSet oDsUpdateFlag;
        private DataSet oDsTemplateDetails;
        /// <summary>
        /// Replaced with the generator's oDsRevMapping only after a successful template call in
        /// generate-and-use mode; every other path leaves its previous value in place.
        /// </summary>
        DataSet oDsRevMapping;
        private DataSet oDsClientUpdateFlag;
        private DataSet oDsVenderUpdateFlag;
        public Shared.Enumerators.Objects eObject;
        private Button btnClear;
        private Label label20;
        private TextBox txtFile;
        private Label label5;
        private Label label4;
        private TextBox txtFileProject;
        /// <summary>
        /// An empty Text selects module numbering. Otherwise the Tag must hold the template id,
        /// because Tag.ToString() on a null Tag throws, and the outer catch turns that into -1.
        /// </summary>
        private TextBox txtTemplate;
        private RadioButton optCharFileName;
        private Button btnDocNumGen;
        private Label label3;
        private RadioButton optChatProject;
        /// <summary>
        /// This radio button and optGenearateForAll choose the branch of
        /// GenerateNewNumberForAllFiles. If neither is checked, the method returns 1 without
        /// generating anything.
        /// </summary>
        private RadioButton optGenerateAndUseForAll;
        private RadioButton optGenearateForAll;
        private Button btnOKClose;
        private Button btnExit;
        private Panel panel1;
        /// <summary>
        /// The order id is read from Tag, not Text. Convert.ToInt32 turns a null Tag into 0, which
        /// the method treats like having no order.
        /// </summary>
        private TextBox txtOrderID;
        private Button btnApply;

        /// <summary>
        /// Callers can pass in an existing result set so that new header IDs and SLNO values
        /// continue after the rows already in it.
        /// </summary>
        public DataSet DsUpdateFlag
        {
            get { return oDsUpdateFlag; }
            set { oDsUpdateFlag = value; }
        }

        /// <summary>
        /// Holds the reverse mapping from the last template-based generate-and-use run, or whatever
        /// value was assigned here.
        /// </summary>
        public DataSet DsRevMapping
        {
            get { return oDsRevMapping; }
            set { oDsRevMapping = value; }
        }

        /// <summary>
        /// Despite its name, this property reads and writes oDsSyCode, the set whose first table is
        /// merged into the mapping fields.
        /// </summary>
        public DataSet DsSysUpdateFlag
        {
            get { return oDsSyCode; }
            set { oDsSyCode = value; }
        }

        public DataSet DsClientUpdateFlag
        {
            get { return oDsClientUpdateFlag; }
            set { oDsClientUpdateFlag = value; }
        }
        public DataSet DsVenderUpdateFlag
        {
            get { return oDsVenderUpdateFlag; }
            set { oDsVenderUpdateFlag = value; }
        }

        private TabControl tbDocumentNumber;
        private TabPage tbDocNumber;
        private TabPage tbClientDocNo;
        private TabPage tbVenderDocNo;
        private Panel panel2;
        private Button btnclientTempClear;
        private TextBox txtClientProjectID;
        private Label lblClientProjectID;
        private TextBox txtClientTemplate;
        private Button btnClientGenTemplate;
        private Label lblClientNumTemplate;
        private RadioButton optClientGenerateAndUseForAll;
        private RadioButton optClientGenearateForAll;
        private Panel panel3;
        private Button btnVenderDocClear;
        private TextBox txtVenderOrderNo;
        private Label lblVenderProject;
        private TextBox txtVenderTemplate;
        private Button btnVendertemplate;
        private Label lblNumtemplate;
        private RadioButton optVenderGenerateAndUseForAll;
        private RadioButton optVenderGenearateForAll;
        private Panel pnlSheetNo;
        private NumericUpDown nuSheetNo;
        private CheckBox chkSheetNo;
        private GroupBox grSheetNo;
        private RadioButton optionDocumentTemplate;
        private Panel pnNumberingOptions;
        private CheckBox chkCanChange;
        private TabPage tbAdvancedOptions;
        private Panel pnlAdvanced;
        private DevExpress.XtraGrid.GridControl grdAdNumdering;
        private DevExpress.XtraGrid.Views.Grid.GridView gvAdvanced;
        private DevExpress.XtraGrid.Columns.GridColumn gclOBJECT_PROPERTIES;
        private DevExpress.XtraGrid.Columns.GridColumn gclNUMBER_FROM;
        private DevExpress.XtraGrid.Columns.GridColumn gclInsert;
        private DevExpress.XtraGrid.Columns.GridColumn gclCondition;
        private ToolTip tlpGrid;
        private Button btnRemove;
        private Button btnAADD;
        private TextBox txtShtNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcCharTo;
        private TextBox txtFileName;
        private Label label1;
        private DevExpress.XtraGrid.Columns.GridColumn gcPositionFrom;
        private DevExpress.XtraGrid.Columns.GridColumn gcTo;
        private DevExpress.XtraGrid.Columns.GridColumn gcPositionTo;
        private DevExpress.XtraGrid.Columns.GridColumn gcIs;
        private DevExpress.XtraGrid.GridControl grdSample;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSample;
        private DevExpress.XtraGrid.Columns.GridColumn gcProperty;
        private DevExpress.XtraGrid.Columns.GridColumn gcValue;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiProperties;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiFrom;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiLength;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiTo;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiPositionFrom;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiPositionTo;
        private Button btnPreview;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiProperty;
        private Button btnSelectFile;
        private GroupBox groupBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiProp;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiPsotionTo;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiPsotionFrom;


        /// <summary>
        /// Generate the number in the all files
        /// </summary>
        private int GenerateNewNumberForAllFiles()
        {
            // Returns 1 on success and -1 on any failure. iCount ends as the input row count, and
            // only generate-for-all mode passes it to the generator as the batch size.
            int iCount = 0;
            string sGeneratedNo = string.Empty;
            // A new generator is created on every call, so only its outputs (oDsDocNum,
            // sGeneratedNo, iDocIDFlag and oDsRevMapping) carry results out of it.
            NumberGenerator.NumberGen oNumberGenerator = new NumberGenerator.NumberGen(
                ref oTools);
            DataSet oDsDocNum = new DataSet();
            int iDocIDFlag = 0;
            // -2 is the value used for "no order". A transmittal run also resets to it.
            int iDocID = -2;

            int iNewDocID = 1;
            int iMappingID = 1;
            DataRow[] drDocNum = null;
            bool bResult = false;
            bool bCondition = false;
            try
            {
                // When sOrderNo is "-2" or empty, no order is used. Otherwise the id comes from
                // txtOrderID.Tag, and a null Tag becomes 0, which also fails the positive-order
                // test below.
                if (sOrderNo == "-2" || sOrderNo == "")
                {
                    iDocID = -2;
                }
                else
                {
                    iDocID = Convert.ToInt32(txtOrderID.Tag);
                }
                if (optGenearateForAll.Checked)
                {
                    // Without a positive order id a template is required. The bare Exception after
                    // the message jumps to the outer catch, so the caller gets -1 and sees only
                    // that one message.
                    if (iDocID <= 0)
                    {
                        if (txtTemplate.Text.Trim().Length == 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2970"), oTools.ApplicationName,
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);
                            throw new Exception();
                        }
                    }
                    // Counts every input row, so iCount equals Rows.Count of table 0.
                    foreach (DataRow dr in oDsInput.Tables[0].Rows)
                    {
                        iCount++;
                    }
                    // Numbering proceeds only when MapBlockValues returns 1. Any other value shows
                    // a message and returns -1 before the generator is called.
                    if (MapBlockValues() == 1)
                    {
                        try
                        {
                            // The merge is attempted only when both data sets have at least one
                            // row. Errors are swallowed, so a failed merge leaves the mapping
                            // fields as they were and numbering still runs.
                            if (oDsSyCode != null && oDsSyCode.Tables.Count > 0 &&
                                oDsSyCode.Tables[0].Rows.Count > 0)
                            {
                                if (oDsMapFields != null && oDsMapFields.Tables.Count > 0 &&
                                    oDsMapFields.Tables[0].Rows.Count > 0)
                                {
                                    oDsMapFields.Merge(oDsSyCode.Tables[0]);
                                    oDsMapFields.AcceptChanges();
                                }
                            }
                        }
                        catch
                        {
                        }

                        if (txtTemplate.Text == "") // Global object number generation
                        {
                            int iModuleID = -1;

                            // iCorrespondence 0 selects the DOCUMENT module. A value of 1 selects
                            // TRANSMITTAL and resets iDocID to -2, so the order is not passed. Any
                            // other value leaves iModuleID at -1 when it is sent to the generator.
                            if (iCorrespondence == 0)
                            {
                                iModuleID =
                                    Convert.ToInt32(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT);
                            }
                            else
                                if (iCorrespondence == 1)
                                {
                                    iModuleID =
                                        Convert.ToInt32(Shared.NucleusEnumerators.Nucleus_Objects.TRANSMITTAL);
                                    iDocID = -2;
                                }

                            // The generator signals success by returning 1 and fills oDsDocNum by
                            // ref. In this module call the last flag is false.
                            if (oNumberGenerator.Generate(iModuleID, "MODULE",
                                                          iDocID, iCount, oDsMapFields,
                                                          Type.Missing, ref oDsDocNum, ref sGeneratedNo, ref iDocIDFlag,
                                                          false) == 1)
                            {
                                bResult = true;
                            }
                            else
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"), oTools.ApplicationName,
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);
                                return -1;
                            }
                        }
                        else if (txtTemplate.Text.ToString().Length > 0) // Template number generation
                        {
                            // Always true here, because the enclosing branch runs only when
                            // optGenearateForAll is checked, so template calls in this mode always
                            // pass true.
                            if (optGenearateForAll.Checked)
                                bCondition = true;
                            if (oNumberGenerator.Generate(Convert.ToInt32(txtTemplate.Tag.ToString()), "TEMPLATE",
                                                          iDocID, iCount, oDsMapFields, Type.Missing,
                                                          ref oDsDocNum, ref sGeneratedNo, ref iDocIDFlag,bCondition) == 1)
                            {
                                bResult = true;
                            }
                            else
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"), oTools.ApplicationName,
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Asterisk);
                                return -1;
                            }
                        }
                        if (bResult)
                        {
                            // Returns -1 without a message when the generator succeeded but gave
                            // back no tables.
                            if (oDsDocNum == null || oDsDocNum.Tables.Count == 0) return -1; // No values are there

                            if (oDsUpdateFlag == null || oDsUpdateFlag.Tables.Count == 0)
                            {
                                // Clone copies only the structure, so on a first run the update
                                // set starts with empty tables that have the generator's columns.
                                oDsUpdateFlag = oDsDocNum.Clone();
                            }

                            // Table 1 of the generator output has one header row per generated
                            // number. An empty header table counts as failure.
                            if (oDsDocNum.Tables[1].Rows.Count > 0)
                            {
                                // New IDs continue from the current header count. For example,
                                // with 3 existing header rows the new headers get IDs 4, 5 and so
                                // on, which relies on the existing IDs running 1 to count.
                                iNewDocID = oDsUpdateFlag.Tables[1].Rows.Count;
                                // Pairs generated header i with input row i. If there are more
                                // headers than input rows, indexing throws and the catch returns
                                // -1, with earlier rows already updated.
                                int iCount2 = 0;
                                foreach (DataRow drTemp in oDsDocNum.Tables[1].Rows)
                                {
                                    DataRow dr1 = oDsUpdateFlag.Tables[1].NewRow(); // Header table always get updated
                                    DataRow dr2 = oDsUpdateFlag.Tables[2].NewRow(); // Page number table always gets updated
                                    // iDocID is reused to hold the generator's own ID for this
                                    // header. Its detail rows are found by that ID, then copied
                                    // under iNewDocID.
                                    iDocID = Convert.ToInt32(drTemp["ID"].ToString());

                                    dr1["ID"] = ++iNewDocID;
                                    dr1["PROJECT_ID"] = Convert.ToInt32(drTemp["PROJECT_ID"].ToString());
                                    dr1["TEMPLATE_ID"] = Convert.ToInt32(drTemp["TEMPLATE_ID"].ToString());
                                    dr1["GENERATED_NO"] = drTemp["GENERATED_NO"].ToString();
                                    dr1["ASSIGNED"] = Convert.ToInt32(drTemp["ASSIGNED"].ToString());
                                    oDsUpdateFlag.Tables[1].Rows.Add(dr1);
                                    oDsUpdateFlag.AcceptChanges();
                                    // If IS_TASK_RESERVED exists and parses to a non-zero value,
                                    // the existing DOCUMENT_NO is kept. A missing or unparseable
                                    // value counts as 0 and gets overwritten. VALUE_CHANGED is set
                                    // to 1 in every case.
                                    if (oDsInput.Tables[0].Columns.Contains("IS_TASK_RESERVED"))
                                    {
                                        int istask = 0;
                                        int.TryParse(oDsInput.Tables[0].Rows[iCount2]["IS_TASK_RESERVED"].ToString(), out istask);
                                        if (istask == 0)
                                        {
                                            oDsInput.Tables[0].Rows[iCount2]["DOCUMENT_NO"] =
                                                drTemp["GENERATED_NO"].ToString();
                                        }
                                    }
                                    else
                                        oDsInput.Tables[0].Rows[iCount2]["DOCUMENT_NO"] = drTemp["GENERATED_NO"].ToString();

                                    oDsInput.Tables[0].Rows[iCount2]["VALUE_CHANGED"] = 1;
                                    iCount2++;
                                    // AcceptChanges clears RowState, so only the VALUE_CHANGED
                                    // column still marks which input rows were numbered.
                                    oDsInput.AcceptChanges();
                                    // Getting rows for one ID in Template file name detail table
                                    if (oDsDocNum.Tables[0].Rows.Count > 0)
                                    {
                                        // Filter is "ID =" followed by the integer, so it matches
                                        // the detail rows the generator tied to this header.
                                        drDocNum = oDsDocNum.Tables[0].Select("ID =" + iDocID);
                                        if (drDocNum.Length != 0)
                                        {
                                            // SLNO continues from that table's row count. For
                                            // example, with 5 existing rows and 2 matches, the new
                                            // rows get SLNO 6 and 7, both with ID iNewDocID.
                                            iMappingID = oDsUpdateFlag.Tables[0].Rows.Count;
                                            foreach (DataRow dr in drDocNum)
                                            {
                                                dr1 = oDsUpdateFlag.Tables[0].NewRow();
                                                dr1["ID"] = iNewDocID;
                                                dr1["SLNO"] = ++iMappingID;
                                                dr1["QUERY"] = dr["QUERY"].ToString();
                                                oDsUpdateFlag.Tables[0].Rows.Add(dr1);
                                                oDsUpdateFlag.Tables[0].AcceptChanges();
                                            }
                                        }
                                    }
                                    // Getting rows for one ID in page number detail table
                                    if (oDsDocNum.Tables[2].Rows.Count > 0)
                                    {
                                        // Same copying for page number queries: they are re-keyed
                                        // to iNewDocID with SLNO continuing from table 2's current
                                        // row count.
                                        if (oDsDocNum.Tables[2].Select("ID =" + iDocID).Length != 0)
                                        {
                                            drDocNum = oDsDocNum.Tables[2].Select("ID =" + iDocID);
                                            iMappingID = oDsUpdateFlag.Tables[2].Rows.Count;
                                            foreach (DataRow dr in drDocNum)
                                            {
                                                dr2 = oDsUpdateFlag.Tables[2].NewRow();
                                                dr2["ID"] = iNewDocID;
                                                dr2["SLNO"] = ++iMappingID;
                                                dr2["QUERY"] = dr["QUERY"].ToString();
                                                oDsUpdateFlag.Tables[2].Rows.Add(dr2);
                                                oDsUpdateFlag.Tables[2].AcceptChanges();
                                            }
                                        }
                                    }
                                    oDsUpdateFlag.AcceptChanges();
                                }
                            }
                            else
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"), oTools.ApplicationName,
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Asterisk);
                                return -1;
                            }
                            // Reached after every header has been copied, even if some input rows
                            // kept their reserved numbers.
                            return 1;
                        }
                    }
                    else
                    {
                        // Shown when MapBlockValues did not return 1, before any generator call.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1443"), oTools.ApplicationName,
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Asterisk);
                        return -1;
                    }
                }
                else if (optGenerateAndUseForAll.Checked)
                {
                    // Generate-and-use mode applies the same template requirement when there is no
                    // order, but it skips the system-code merge done in the other mode.
                    if (iDocID <= 0)
                    {
                        if (txtTemplate.Text.Trim().Length == 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2970"), oTools.ApplicationName,
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);
                            throw new Exception();
                        }
                    }

                    foreach (DataRow dr in oDsInput.Tables[0].Rows)
                    {
                        iCount++;
                    }
                    if (MapBlockValues() == 1)
                    {
                        if (txtTemplate.Text == "") // Global object number generation
                        {
                            // Always uses the DOCUMENT module whatever iCorrespondence is, and
                            // passes a count of 1 rather than iCount.
                            if (oNumberGenerator.Generate(
                                Convert.ToInt32(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT),
                                "MODULE",
                                iDocID, 1, oDsMapFields,
                                Type.Missing, ref oDsDocNum, ref sGeneratedNo, ref iDocIDFlag, false) == 1)
                            {
                                if (oDsDocNum == null || oDsDocNum.Tables.Count == 0) return -1; // No values are there
                                if (oDsUpdateFlag == null || oDsUpdateFlag.Tables.Count == 0)
                                {
                                    oDsUpdateFlag = oDsDocNum.Clone();
                                }
                                if (oDsDocNum.Tables[1].Rows.Count > 0)
                                {
                                    // Header IDs continue from the existing count, exactly as in
                                    // generate-for-all mode.
                                    iNewDocID = oDsUpdateFlag.Tables[1].Rows.Count;
                                    int iCount2 = 0;
                                    foreach (DataRow drTemp in oDsDocNum.Tables[1].Rows)
                                    {
                                        DataRow dr1 = oDsUpdateFlag.Tables[1].NewRow(); // Header table always get updated
                                        DataRow dr2 = oDsUpdateFlag.Tables[2].NewRow(); // Page number table always gets updated
                                        iDocID = Convert.ToInt32(drTemp["ID"].ToString());

                                        dr1["ID"] = ++iNewDocID;
                                        dr1["PROJECT_ID"] = Convert.ToInt32(drTemp["PROJECT_ID"].ToString());
                                        dr1["TEMPLATE_ID"] = Convert.ToInt32(drTemp["TEMPLATE_ID"].ToString());
                                        dr1["GENERATED_NO"] = drTemp["GENERATED_NO"].ToString();
                                        dr1["ASSIGNED"] = Convert.ToInt32(drTemp["ASSIGNED"].ToString());
                                        oDsUpdateFlag.Tables[1].Rows.Add(dr1);
                                        oDsUpdateFlag.AcceptChanges();

                                        // A row whose RELATION is "Link" and whose
                                        // IS_TASK_RESERVED is "1" keeps its number. Its header row
                                        // has already been added, but no detail rows are copied
                                        // for it.
                                        if ((oDsInput.Tables[0].Rows[iCount2]["RELATION"].ToString()
                                                 != string.Empty && oDsInput.Tables[0].Rows[iCount2]["RELATION"].ToString()
                                                 == "Link" && oDsInput.Tables[0].Rows[iCount2]["IS_TASK_RESERVED"].ToString()
                                                 == "1"))
                                        {

                                        }
                                        else
                                        {
                                            // Writes the number and the change flag, then moves to
                                            // the next input row.
                                            oDsInput.Tables[0].Rows[iCount2]["DOCUMENT_NO"] =
                                                drTemp["GENERATED_NO"].ToString();
                                            oDsInput.Tables[0].Rows[iCount2]["VALUE_CHANGED"] = 1;
                                            iCount2++;
                                            oDsInput.AcceptChanges();
                                            // Getting rows for one ID in Template file name detail table
                                            if (oDsDocNum.Tables[0].Rows.Count > 0)
                                            {
                                                // Copies the matching template detail queries under
                                                // the new ID, with SLNO continuing from table 0's
                                                // row count.
                                                drDocNum = oDsDocNum.Tables[0].Select("ID =" + iDocID);
                                                if (drDocNum.Length != 0)
                                                {
                                                    iMappingID = oDsUpdateFlag.Tables[0].Rows.Count;
                                                    foreach (DataRow dr in drDocNum)
                                                    {
                                                        dr1 = oDsUpdateFlag.Tables[0].NewRow();
                                                        dr1["ID"] = iNewDocID;
                                                        dr1["SLNO"] = ++iMappingID;
                                                        dr1["QUERY"] = dr["QUERY"].ToString();
                                                        oDsUpdateFlag.Tables[0].Rows.Add(dr1);
                                                        oDsUpdateFlag.Tables[0].AcceptChanges();
                                                    }
                                                }
                                            }
                                            // Getting rows for one ID in page number detail table
                                            if (oDsDocNum.Tables[2].Rows.Count > 0)
                                            {
                                                // Copies the matching page number queries under the
                                                // new ID, with SLNO continuing from table 2's row
                                                // count.
                                                if (oDsDocNum.Tables[2].Select("ID =" + iDocID).Length != 0)
                                                {
                                                    drDocNum = oDsDocNum.Tables[2].Select("ID =" + iDocID);
                                                    iMappingID = oDsUpdateFlag.Tables[2].Rows.Count;
                                                    foreach (DataRow dr in drDocNum)
                                                    {
                                                        dr2 = oDsUpdateFlag.Tables[2].NewRow();
                                                        dr2["ID"] = iNewDocID;
                                                        dr2["SLNO"] = ++iMappingID;
                                                        dr2["QUERY"] = dr["QUERY"].ToString();
                                                        oDsUpdateFlag.Tables[2].Rows.Add(dr2);
                                                        oDsUpdateFlag.Tables[2].AcceptChanges();
                                                    }
                                                }
                                            }
                                            oDsUpdateFlag.AcceptChanges();
                                        }

                                    }
                                }
                                else
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"),
                                                                    oTools.ApplicationName,
                                                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return -1;
                                }
                                // Success after all generated headers have been processed.
                                return 1;
                            }
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"), oTools.ApplicationName,
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Asterisk);
                            return -1;
                        }
                        if (txtTemplate.Text.ToString().Length > 0)
                        {
                            // The template id comes from txtTemplate.Tag, and a count of 1 with
                            // the flag false is passed, unlike the template call in
                            // generate-for-all mode.
                            if (oNumberGenerator.Generate(Convert.ToInt32(txtTemplate.Tag.ToString()), "TEMPLATE",
                                                          iDocID, 1, oDsMapFields, Type.Missing, ref oDsDocNum,
                                                          ref sGeneratedNo, ref iDocIDFlag,false) == 1)
                            {
                                // Copied right after the generator reports success and before the
                                // output checks, so it is updated even when the method then
                                // returns -1 for an empty result.
                                oDsRevMapping = oNumberGenerator.oDsRevMapping;
                                if (oDsDocNum == null || oDsDocNum.Tables.Count == 0) return -1; // No values are there
                                if (oDsUpdateFlag == null || oDsUpdateFlag.Tables.Count == 0)
                                {
                                    oDsUpdateFlag = oDsDocNum.Clone();
                                }
                                if (oDsDocNum.Tables[1].Rows.Count > 0)
                                {
                                    // New IDs continue from the header count already in the update
                                    // set.
                                    iNewDocID = oDsUpdateFlag.Tables[1].Rows.Count;
                                    int iCount2 = 0;
                                    foreach (DataRow drTemp in oDsDocNum.Tables[1].Rows)
                                    {
                                        DataRow dr1 = oDsUpdateFlag.Tables[1].NewRow(); // Header table always get updated
                                        DataRow dr2 = oDsUpdateFlag.Tables[2].NewRow(); // Page number table always gets updated
                                        iDocID = Convert.ToInt32(drTemp["ID"].ToString());

                                        dr1["ID"] = ++iNewDocID;
                                        dr1["PROJECT_ID"] = Convert.ToInt32(drTemp["PROJECT_ID"].ToString());
                                        dr1["TEMPLATE_ID"] = Convert.ToInt32(drTemp["TEMPLATE_ID"].ToString());
                                        dr1["GENERATED_NO"] = drTemp["GENERATED_NO"].ToString();
                                        dr1["ASSIGNED"] = Convert.ToInt32(drTemp["ASSIGNED"].ToString());
                                        oDsUpdateFlag.Tables[1].Rows.Add(dr1);
                                        oDsUpdateFlag.AcceptChanges();

                                        // Linked rows reserved by a task keep their existing
                                        // number, and no detail rows are copied for them.
                                        if ((oDsInput.Tables[0].Rows[iCount2]["RELATION"].ToString()
                                                 != string.Empty && oDsInput.Tables[0].Rows[iCount2]["RELATION"].ToString()
                                                 == "Link" && oDsInput.Tables[0].Rows[iCount2]["IS_TASK_RESERVED"].ToString()
                                                 == "1"))
                                        {


                                        }
                                        else
                                        {
                                            oDsInput.Tables[0].Rows[iCount2]["DOCUMENT_NO"] =
                                                drTemp["GENERATED_NO"].ToString();
                                            oDsInput.Tables[0].Rows[iCount2]["VALUE_CHANGED"] = 1;
                                            iCount2++;
                                            oDsInput.AcceptChanges();
                                            // Getting rows for one ID in Template file name detail table
                                            if (oDsDocNum.Tables[0].Rows.Count > 0)
                                            {
                                                drDocNum = oDsDocNum.Tables[0].Select("ID =" + iDocID);
                                                if (drDocNum.Length != 0)
                                                {
                                                    // SLNO for template detail rows continues from table
                                                    // 0's current row count.
                                                    iMappingID = oDsUpdateFlag.Tables[0].Rows.Count;
                                                    foreach (DataRow dr in drDocNum)
                                                    {
                                                        dr1 = oDsUpdateFlag.Tables[0].NewRow();
                                                        dr1["ID"] = iNewDocID;
                                                        dr1["SLNO"] = ++iMappingID;
                                                        dr1["QUERY"] = dr["QUERY"].ToString();
                                                        oDsUpdateFlag.Tables[0].Rows.Add(dr1);
                                                        oDsUpdateFlag.Tables[0].AcceptChanges();
                                                    }
                                                }
                                            }
                                            // Getting rows for one ID in page number detail table
                                            if (oDsDocNum.Tables[2].Rows.Count > 0)
                                            {
                                                if (oDsDocNum.Tables[2].Select("ID =" + iDocID).Length != 0)
                                                {
                                                    drDocNum = oDsDocNum.Tables[2].Select("ID =" + iDocID);
                                                    // SLNO for page number rows continues from table 2's
                                                    // current row count.
                                                    iMappingID = oDsUpdateFlag.Tables[2].Rows.Count;
                                                    foreach (DataRow dr in drDocNum)
                                                    {
                                                        dr2 = oDsUpdateFlag.Tables[2].NewRow();
                                                        dr2["ID"] = iNewDocID;
                                                        dr2["SLNO"] = ++iMappingID;
                                                        dr2["QUERY"] = dr["QUERY"].ToString();
                                                        oDsUpdateFlag.Tables[2].Rows.Add(dr2);
                                                        oDsUpdateFlag.Tables[2].AcceptChanges();
                                                    }
                                                }
                                            }
                                            oDsUpdateFlag.AcceptChanges();
                                        }
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"),
                                                                    oTools.ApplicationName,
                                                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return -1;
                                }
                                // Success once every generated header has been handled.
                                return 1;
                            }
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"), oTools.ApplicationName,
                                                        MessageBoxButtons.OK,
                                                        MessageBoxIcon.Asterisk);
                            return -1;
                        }
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"), oTools.ApplicationName,
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);
                        return -1;
                    }
                    // Shown when MapBlockValues did not return 1 in generate-and-use mode.
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1443"), oTools.ApplicationName,
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Asterisk);
                    return -1;
                }
                // Reached when neither numbering option is checked. Nothing is generated, but 1 is
                // still returned.
                return 1;
            }
            catch (Exception)
            {
                // Any exception gives -1. That includes the deliberate one for a missing template,
                // conversion errors from Tag values and out-of-range input rows, and changes made
                // to the data sets before the exception are kept.
                return -1;
            }
        }

        #endregion // constructor declaration

        #endregion // Class frmDocumentNumberGeneration
    }
}
