/*
 * Holds the fields, constructor and load-time setup of the document properties form, plus handlers
 * for picking an order, fetching a life cycle status and clearing user boxes. The constructor
 * keeps the shared tools object and the input DataSet. The Load handler reads the DOCUMENTS rows
 * from that input to prefill the order and genealogy boxes when every row agrees. It then shows,
 * hides, moves and enables controls according to eMode, the correspondence and project flags and
 * the relation type, and finally loads the revision series and sheet sizes. The order and life
 * cycle pickers store their results in control Tags and fields; btnLcsDetails_Click reads the
 * order id back from txtOrder.Tag, so picking an order changes the status lookup.
 */
#region Namespace Inclusion
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using WBizLogics;
#endregion
namespace Document
{
    /// <summary>
    /// # Purpose            :  Document Properties 
    /// </summary>
    /// 
    public partial class frmDocProperties : Form
    {
        #region Variables
        /// <summary>
        /// Public so the caller can reach these DataSets; they start empty rather than null.
        /// </summary>
        public DataSet oDsRevMapping = new DataSet();
        public DataSet oDsChar = new DataSet();
        private DataRow[] oDrRevMapping = null;
        private DataSet oDsRevisionSeriesMapping = new DataSet();
        public int iProjectReleted = 0;
        public string sFileName = string.Empty;
        string sProNumber = string.Empty, sProDesc = string.Empty;
        int iProjectID = -1;
        public int iMessageboxResult = -1;
        string sOrderNo = string.Empty;
        /// <summary>
        /// Load resets these two, but the click handlers declare locals with the same names, which
        /// hide these fields inside those methods.
        /// </summary>
        string sErr = string.Empty;
        int iRet = 0;
        /// <summary>
        /// Revision series id of the order chosen in btnPickOrder_Click, or -1 when that order has
        /// none.
        /// </summary>
        int iProRev_id = -1;
        int iRev_id = -1;
        /// <summary>
        /// Set from the ORDER_ID of the first row returned by the order search.
        /// </summary>
        Int32 iORDER_ID = 0;
        /// <summary>
        /// Filled by Load from the first DOCUMENTS row, with ORDER_ID or, if that column exists,
        /// PROJECT_ID; ends up in txtOrder.Tag when all rows share it.
        /// </summary>
        Int32 isORDER_ID = 0;
        int iOrderIDcheck = 0;
        Int32 iGENO_KEY = 0;
        private bool bOverride = false;
        /// <summary>
        /// Chooses which layout Load builds; the caller must set it before the form loads, since
        /// Load reads it only once.
        /// </summary>
        public WBizLogics.CEnum.MultipleDocumentOperationMode eMode = WBizLogics.CEnum.MultipleDocumentOperationMode.SingleDocument;

        /// <summary>
        /// When true, Load disables the order picker as its last step, so no earlier branch can
        /// enable it again.
        /// </summary>
        public bool bFromRelTransDocAdd = false;
        public int iRelTransOrderId = -1;

        public int iCalledFromWorkspace = 0;
        public int iDocNoNeedChange = 0;

        /// <summary>
        /// When 1, a Link relation whose first row has a positive genealogy id locks the genealogy
        /// browse and clear buttons.
        /// </summary>
        public int iGenoKeyyCanChange = 0;

        public int iClientDocNoNeedChange = 0;

        public int iVendoerDocNoChange = 0;

        /// <summary>
        /// When 1 in a multiple-document mode, Load shrinks the form to the correspondence-only
        /// layout and retitles it.
        /// </summary>
        public int iOnlyCorrespondence = 0;
        /// <summary>
        /// When true, Load disables the workflow browse and clear buttons.
        /// </summary>
        private bool bVendorOriginUser = false;

        private DataSet oDsRevTemp = null;
        /// <summary>
        /// Filled in Load with a copy of the input DataSet taken before any control is set.
        /// </summary>
        private DataSet oDsInputTemp = new DataSet();
        private DataSet oDsUpdateFlagTemp = new DataSet();
        private DataSet oDsUpdateFlag = new DataSet();

        /// <summary>
        /// In single-document mode, a project-related form keeps the order picker enabled only when
        /// this is true.
        /// </summary>
        public bool bRefType = false;
        /// <summary>
        /// When 1, Load switches the correspondence panels on and the revision and life cycle
        /// controls off.
        /// </summary>
        private int iCorrespondence = 0;
        private int iProjRelated = 0;
        private DataSet oDsSheetSize = new DataSet();
        private int iSameGenoId = -1;
        /// <summary>
        /// True only when every DOCUMENTS row matched the first row's order or project id.
        /// </summary>
        private bool sOrder = false;
        private int iParentDocId = 0;

        private int iUpdateCustomMode = 0;
        /// <summary>
        /// Data source of cmbOriginType, with a placeholder row first and then the origin master
        /// rows.
        /// </summary>
        private DataSet oDsOriginMaster = new DataSet();
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Constructor
        /// <summary>
        /// Both arguments arrive by ref, but only the references are stored, so the form and the
        /// caller share the same Tools and DataSet objects.
        /// </summary>
        public frmDocProperties(ref Shared.Tools roTools, ref DataSet roDs)
        {
            // Controls must exist before Load, which reads and repositions them.
            InitializeComponent();
            oTools = roTools;
            oDsInput = roDs;
        }
        #endregion
        #region Events
        /// <summary>
        /// Binds cmbOriginType to a list whose first entry has ID -1 and the text '--Select--',
        /// followed by every row of DOC_ORG_MSTR. A GetData result below 1 is treated as failure
        /// and its error text becomes the exception message. Errors are only logged, so the combo
        /// just stays unbound; a failure inside the logging itself is swallowed.
        /// </summary>
        public void LoadOriginType()
        {

            string[] sqlStmt = new string[1];
            string sErrMsg = string.Empty;
            try
            {
                // The placeholder row lets the combo show a neutral choice whose value, -1, is not
                // a real origin id.
                sqlStmt[0] = "*, "+
                    "SELECT -1 AS ID, 'S' AS CODE,'--Select--' AS DESCR UNION SELECT ID,CODE,DESCR FROM DOC_ORG_MSTR";
                if (oTools.GetData(oTools.Native, sqlStmt, ref oDsOriginMaster, ref sErrMsg) < 1)
                    throw (new ApplicationException(sErrMsg));

                if (oDsOriginMaster != null && oDsOriginMaster.Tables.Count > 0
                    && oDsOriginMaster.Tables[0].Rows.Count > 0)
                {
                    // The display and value members are set before DataSource so the combo binds
                    // once, with the right columns.
                    cmbOriginType.DisplayMember = "DESCR";
                    cmbOriginType.ValueMember = "ID";
                    cmbOriginType.DataSource = oDsOriginMaster.Tables[0];
                }

            }
            catch (Exception EX)
            {
                try
                {
                    oTools.ErrorLog(EX.Message, EX.Message, "GetDocOriginMasterDetails", this.Name, "DocDetails");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Builds the form for the input documents in a fixed order: origin list, date formats,
        /// prefill from the input rows, relation rules, layout for the operation mode, enable rules
        /// for single documents, revision series and sheet sizes, the window manager, the final
        /// panel choice and the order lock. Any exception stops the remaining steps, is logged and
        /// shows message M_4330, leaving the form as far as it got.
        /// </summary>
        private void frmDocProperties_Load(object sender, EventArgs e)
        {
            iRet = -1;
            sErr = string.Empty;
            DataRow[] r = null;
            DataRow[] rows5=null;
            int geno_id = -1;
            string ordrno = string.Empty; 
            try
            {
                LoadOriginType();
                // Every date picker uses the local date-time format from the shared tools.
                dtpInExReplyDate.CustomFormat = oTools.sLocalDateTimeFormat;
                dtpInletterDate.CustomFormat = oTools.sLocalDateTimeFormat;
                dtpInReceiptDate.CustomFormat = oTools.sLocalDateTimeFormat;
                dtpOutReceBackDate.CustomFormat = oTools.sLocalDateTimeFormat;
                dtpOutlettDate.CustomFormat = oTools.sLocalDateTimeFormat;
                dtpOutissueDate.CustomFormat = oTools.sLocalDateTimeFormat;
                lblFileName.Visible = false;
                txtFileName.Visible = false;
                dtpExternalAgncyRecptDate.Checked = false;

                // The copy is taken before the null check below, so a null input throws here and
                // reaches the catch.
                oDsInputTemp = oDsInput.Copy();                

                // The code reads the same rows through Tables["DOCUMENTS"] and Tables[0], so
                // DOCUMENTS is expected to be the first table.
                if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables["DOCUMENTS"].Rows.Count > 0)
                {
                    if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("ORDER_ID"))
                    {
                        // If the value does not parse, TryParse leaves 0, and the filter below
                        // becomes ORDER_ID =0.
                        Int32.TryParse(oDsInput.Tables["DOCUMENTS"].Rows[0]["ORDER_ID"].ToString(), out isORDER_ID);
                        // rows5 collects the rows sharing the first row's order id; for ids 12, 12
                        // and 15 it holds two of three rows.
                        rows5 = oDsInput.Tables[0].Select("ORDER_ID =" + isORDER_ID.ToString());
                    }
                    if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("PROJECT_ID"))
                    {
                        // This writes the same variables as the ORDER_ID branch, so when both
                        // columns exist the project id and its matches replace the order ones.
                        Int32.TryParse(oDsInput.Tables["DOCUMENTS"].Rows[0]["PROJECT_ID"].ToString(), out isORDER_ID);
                        rows5 = oDsInput.Tables[0].Select("PROJECT_ID =" + isORDER_ID.ToString());
                    }
                    if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("DOCUMENT_GENEALOGY") && oDsInput.Tables["DOCUMENTS"].Columns.Contains("DOCUMENT_GENEALOGYID"))
                    {
                        // An empty or zero genealogy id on the first row skips the genealogy
                        // prefill; a non-numeric value throws and ends Load in the catch.
                        if (oDsInput.Tables[0].Rows[0]["DOCUMENT_GENEALOGYID"].ToString() != string.Empty && Convert.ToInt32(oDsInput.Tables[0].Rows[0]["DOCUMENT_GENEALOGYID"].ToString())!=0)
                        {
                            geno_id = Convert.ToInt32(oDsInput.Tables[0].Rows[0]["DOCUMENT_GENEALOGYID"].ToString());

                            if (geno_id != -1)
                            {
                                // Any row with a different genealogy id cancels the prefill by
                                // resetting geno_id to -1; for ids 7 and 7 nothing is found and
                                // the box gets the first row's text with Tag 7.
                                r = oDsInput.Tables[0].Select("DOCUMENT_GENEALOGYID <>" + geno_id.ToString());
                                if (r.Length != 0)
                                {
                                    geno_id = -1;
                                }
                            }

                            if (geno_id != -1 && oDsInput.Tables[0].Rows[0]["DOCUMENT_GENEALOGY"].ToString() != string.Empty)
                            {
                                txtGenealogy.Text = oDsInput.Tables[0].Rows[0]["DOCUMENT_GENEALOGY"].ToString();
                                txtGenealogy.Tag = geno_id;
                            }
                        }
                    }

                    // The order box is filled only when the matches cover every row; with 2
                    // matches out of 3 rows it stays empty.
                    if (rows5 == null || oDsInput.Tables["DOCUMENTS"].Rows.Count != rows5.Length)
                    {
                        sOrder = false;
                    }
                    else
                    {
                        sOrder = true;

                        if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("ORDER_NO"))
                        {
                            ordrno = null;
                            ordrno = oDsInput.Tables[0].Rows[0]["ORDER_NO"].ToString();
                        }

                        // When both number columns exist, PROJECT_NO overwrites ORDER_NO, matching
                        // the id chosen above.
                        if (oDsInput.Tables["DOCUMENTS"].Columns.Contains("PROJECT_NO"))
                        {
                            ordrno = null;
                            ordrno = oDsInput.Tables[0].Rows[0]["PROJECT_NO"].ToString();
                        }
                        // The box keeps the number as text and the parsed id in Tag, which
                        // btnLcsDetails_Click later reads.
                        if (ordrno != null  && ordrno.Length > 0)
                        {
                            txtOrder.Tag = isORDER_ID;
                            txtOrder.Text = ordrno;
                        }
                    }
                }

                // For link and reference calls the relation of the first row decides the rule, and
                // it applies only when every row has that same relation.
                if (eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.Link_Document ||
                    eCallFrom == WBizLogics.CEnum.MultipleDocumentAccessMode.Reference_Document)
                {
                    string sRelType = string.Empty;
                    sRelType = oDsInput.Tables[0].Rows[0]["RELATION"].ToString();

                    // The comparison is case-sensitive against the literal values Link and Refer;
                    // any other value changes nothing here.
                    if (sRelType == "Link")
                    {
                        rows5 = oDsInput.Tables[0].Select("RELATION='" + sRelType + "'");

                        if (rows5 != null && rows5.Length != 0)
                        {
                            if (oDsInput.Tables["DOCUMENTS"].Rows.Count == rows5.Length)
                            {
                                int genokeychange = -1;
                                // A missing or unparsable genealogy id leaves 0, which does not
                                // lock the buttons.
                                Int32.TryParse(oDsInput.Tables["DOCUMENTS"].Rows[0]["DOCUMENT_GENEALOGYID"].ToString(), out genokeychange);
                                if (genokeychange > 0 && iGenoKeyyCanChange == 1)
                                {
                                    btnGenealogyBrowse.Enabled = false;
                                    btnGenealogyClear.Enabled = false;
                                }

                            }
                        }
                    }

                    if (sRelType == "Refer")
                    {
                        rows5 = oDsInput.Tables[0].Select("RELATION='" + sRelType + "'");

                        if (rows5 != null && rows5.Length != 0)
                        {
                            if (oDsInput.Tables["DOCUMENTS"].Rows.Count == rows5.Length)
                            {
                                // A Refer set always gets the genealogy buttons enabled, whatever
                                // iGenoKeyyCanChange holds.
                                btnGenealogyBrowse.Enabled = true;
                                btnGenealogyClear.Enabled = true;
                            }
                        }

                    }
                }

                if (bVendorOriginUser)
                {
                    btnWorkflowBrowse.Enabled = false;
                    btnWorkflowClear.Enabled = false;
                }
                    

                // Layout for multiple-document modes, applied only when the input has document
                // rows.
                if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables["DOCUMENTS"].Rows.Count > 0)
                {
                    if (eMode == WBizLogics.CEnum.MultipleDocumentOperationMode.SingleDocument)
                    {
                    }
                    else
                    {
                        // In multiple-document modes the correspondence group and workflow box are
                        // hidden.
                        gcCorrespondenceDetails.Visible = false;

                        txtWorkflow.Visible = false;

                        // The correspondence-only layout hides the genealogy row and moves each
                        // remaining control to fixed coordinates, then sets the client size to 435
                        // by 485; moving a control in the designer needs these numbers updated
                        // too.
                        if (iOnlyCorrespondence == 1)
                        {
                            txtGenealogy.Visible = false;

                            lblGenealogy.Visible = false;

                            btnGenealogyBrowse.Visible = false;

                            btnGenealogyClear.Visible = false;

                            label5.Location = new System.Drawing.Point(7, 249);
                            label4.Location = new System.Drawing.Point(8, 284);

                            dtpExternalAgncyRecptDate.Location = new System.Drawing.Point(157, 252);
                            txtExtAgncyTrnsmNum.Location = new System.Drawing.Point(157, 281);
                            lblFileName.Location = new System.Drawing.Point(7, 313);
                            txtFileName.Location = new System.Drawing.Point(157, 308);


                            txtSheetNo1.Location = new System.Drawing.Point(285, 174);
                            txtVendorDocNo.Location = new System.Drawing.Point(156, 121);
                            txtDocNo.Location = new System.Drawing.Point(156, 43);
                            txtClientDocNo.Location = new System.Drawing.Point(156, 95);
                            cboSS.Location = new System.Drawing.Point(157, 200);
                            nudNoSheets.Location = new System.Drawing.Point(157, 225);
                            cboRevisionSeriesMap.Location = new System.Drawing.Point(156, 147);
                            txtDocDesc.Location = new System.Drawing.Point(156, 68);

                            lblVenderDocNo.Location = new System.Drawing.Point(6, 124);
                            lblRevNo.Location = new System.Drawing.Point(6, 150);
                            lblSheetSize.Location = new System.Drawing.Point(6, 207);
                            lblSheetNo.Location = new System.Drawing.Point(6, 178);
                            txtSheetNo.Location = new System.Drawing.Point(156, 174);
                            lblNumberOfSheets.Location = new System.Drawing.Point(6, 230);
                            lblDocNo.Location = new System.Drawing.Point(6, 46);
                            lblDocDesc.Location = new System.Drawing.Point(6, 71);
                            lblClientDocNo.Location = new System.Drawing.Point(6, 98);

                            lblReplyReq.Location = new System.Drawing.Point(3, 19);
                            dtpEndOfLife.Location = new System.Drawing.Point(164, 340);
                            lblEndOfLife.Location = new System.Drawing.Point(13, 344);
                            pnlCorr.Location = new System.Drawing.Point(15, 149);
                            pnlOutCorrespondence.Location = new System.Drawing.Point(6, 22);
                            pnlOutCorrespondence.Size = new System.Drawing.Size(386, 207);
                            gcOutgoing.Size = new System.Drawing.Size(404, 229);
                            btnOKClose.Location = new System.Drawing.Point(245, 9);
                            btnExit.Location = new System.Drawing.Point(335, 9);

                            this.ClientSize = new System.Drawing.Size(435, 485);

                        }
                        else
                        {
                            // With the workflow row hidden, each origin control moves up by that
                            // row's label height; for a height of 13 a label at Y 200 ends at Y
                            // 187. The origin combo takes the position of txtOriginType.
                            lblOriginType.Location = new System.Drawing.Point(lblOriginType.Location.X, lblOriginType.Location.Y - lblWorkflow.Size.Height);
                            lblOriginName.Location = new System.Drawing.Point(lblOriginName.Location.X, lblOriginName.Location.Y - lblWorkflow.Size.Height);
                            cmbOriginType.Location = new System.Drawing.Point(txtOriginType.Location.X, txtOriginType.Location.Y - lblWorkflow.Size.Height);
                            txtOriginName.Location = new System.Drawing.Point(txtOriginName.Location.X, txtOriginName.Location.Y - lblWorkflow.Size.Height);
                            btnSelectOriginName.Location = new System.Drawing.Point(btnSelectOriginName.Location.X, btnSelectOriginName.Location.Y - lblWorkflow.Size.Height);
                            btnClearOriginName.Location = new System.Drawing.Point(btnClearOriginName.Location.X, btnClearOriginName.Location.Y - lblWorkflow.Size.Height);
                            txtGenealogy.Visible = true;
                            lblGenealogy.Visible = true;
                            btnGenealogyBrowse.Visible = true;
                            btnGenealogyClear.Visible = true;
                            lnkAdvancedDetails.Visible = true;
                            lnkApprovalStatusDetails.Visible = true;

                            lnkAdvancedDetails.Location = new System.Drawing.Point(5, 532);
                            lnkApprovalStatusDetails.Location = new System.Drawing.Point(104, 532);
                        }

                        // Both branches above end with the workflow row and numbering link hidden.
                        lblWorkflow.Visible = false;
                        btnWorkflowBrowse.Visible = false;
                        btnWorkflowClear.Visible = false;

                        lnkNumberingOptions.Visible = false;
                    }

                    // Origin details load for every mode as long as the input has rows.
                    LoadAndEnableOriginDetails();
                }


                // Documents taken from a relationship type cannot change life cycle or file name.
                if (eMode == WBizLogics.CEnum.MultipleDocumentOperationMode.MultipleDocfromRelationShipType)
                {
                    btnLcsDetails.Enabled = false;

                    btnLcsClear.Enabled = false;

                    guLcsDetails.Visible = false;

                    txtFileName.Enabled = false;
                    // Correspondence items in this mode lock the revision, file name and sheet
                    // inputs.
                    if (iCorrespondence == 1)
                    {
                        pnlCorr.Enabled = false;
                        gcCorrespondenceDetails.Enabled = false;
                        cboUserRevNo.Enabled = false;
                        cboRevisionSeriesMap.Enabled = false;
                        txtFileName.Enabled = false;
                        txtSheetNo.Enabled = false;
                        cboSS.Enabled = false;
                        nudNoSheets.Enabled = false;
                        // Turns the form into correspondence properties: the first split panel
                        // collapses and panel3 fills the window.
                        if (iOnlyCorrespondence == 1)
                        {
                            this.Text = "Correspondence Properties";

                            plinCorrespondence.Visible = true;
                            pnlOutCorrespondence.Visible = true;

                            splitContainer1.Panel1Collapsed = true;

                            panel3.Visible = true;
                            panel5.Visible = false;

                            panel3.Dock = DockStyle.Fill;
                            gcIncomming.Visible = true;
                            gcOutgoing.Visible = true;

                            gcIncomming.BringToFront();
                            gcOutgoing.BringToFront();
                            pnlCorr.SendToBack();
                            // Empty reply-required combos default to No, and the checks below then
                            // act on that default.
                            if (cboOutRepReq.Text == string.Empty) cboOutRepReq.Text = "No";
                            if (cboInReplyreq.Text == string.Empty) cboInReplyreq.Text = "No";
                            // No reply means no reply date or reply person, so those inputs are
                            // disabled and their text and Tag cleared, leaving no stale value
                            // behind.
                            if (cboInReplyreq.Text == "No")
                            {
                                dtpInExReplyDate.Checked = false; dtpInExReplyDate.Text = string.Empty;
                                dtpInExReplyDate.Enabled = false;
                                btnInToBeRepliedBy.Enabled = false;
                                btnInToBeRepliedByClear.Enabled = false;
                                txtInTobeRepliedBy.Text = ""; txtInTobeRepliedBy.Tag = "";
                            }

                            // The outgoing side follows the same rule for the receive-back date
                            // and both reply-person boxes.
                            if (cboOutRepReq.Text == "No")
                            {
                                dtpOutReceBackDate.Checked = false; dtpOutReceBackDate.Text = string.Empty;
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
                        else
                        {
                            // Correspondence items outside the correspondence-only layout hide
                            // both correspondence groups and push them behind the other controls.
                            plinCorrespondence.Visible = false;
                            pnlOutCorrespondence.Visible = false;
                            gcIncomming.Visible = false;
                            gcOutgoing.Visible = false;
                            gcIncomming.SendToBack();
                            gcOutgoing.SendToBack();
                        }
                        
                    }
                    else
                    {
                        // Plain documents in this mode hide correspondence and keep only the sheet
                        // inputs editable.
                        gcIncomming.Visible = false;
                        gcOutgoing.Visible = false;
                        pnlCorr.Enabled = false;
                        gcCorrespondenceDetails.Enabled = false;
                        plinCorrespondence.Visible = false;
                        pnlOutCorrespondence.Visible = false;
                        txtFileName.Enabled = false;
                        txtSheetNo.Enabled = true;
                        cboSS.Enabled = true;
                        nudNoSheets.Enabled = true;
                    }

                }
                else
                {

                    // Every mode other than the relationship one hides the correspondence groups
                    // and the file name and enables the life cycle buttons.
                    gcIncomming.Visible = false;
                    gcOutgoing.Visible = false;
                    txtFileName.Visible = false;
                    lblFileName.Visible = false;
                    btnLcsDetails.Enabled = true;
                    btnLcsClear.Enabled = true;

                }


                // Enable rules that apply only to a single document.
                if (eMode == WBizLogics.CEnum.MultipleDocumentOperationMode.SingleDocument)
                {
                    // A project-related document locks its order unless bRefType is set; the life
                    // cycle group stays usable.
                    if (iProjRelated == 1)
                    {
                        if (!bRefType)
                        {
                            lblproject.Enabled = false;
                            txtOrder.Enabled = false;
                            btnPickOrder.Enabled = false;
                            btnDelProj.Enabled = false;
                        }
                        guLcsDetails.Enabled = true;
                    }

                    if (iCalledFromWorkspace == 1)
                    {
                        guLcsDetails.Enabled = false;
                    }
                    // A correspondence document uses the correspondence panel, turns reply
                    // required off and disables the reply and received-back inputs along with life
                    // cycle and revision choice.
                    if (iCorrespondence == 1)
                    {
                        pnlCorr.Enabled = true;
                        gcCorrespondenceDetails.Enabled = true;
                        guLcsDetails.Enabled = false;
                        pnlCorr.BringToFront();

                        lblReExpFrom.Visible = false;
                        txtRepExpectedfrom.Visible = false;
                        btnReplExpeFrom.Visible = false;
                        btnRepExpectFrClear.Visible = false;
                        chkReplyReq.Checked = false;

                        dtpRcvBackDate.Enabled = false;
                        dtpRcvBackDate.Checked = false;

                        guLcsDetails.Enabled = false;
                        txtrepliedby.Enabled = false;
                        btnrepliedBy.Enabled = false;
                        btnReplayClear.Enabled = false;
                        dtpActReReceDate.Enabled = false;

                        txtRepExpectedfrom.Enabled = false;
                        
                        btnReplExpeFrom.Enabled = false;
                        btnRepExpectFrClear.Enabled = false;
                        
                        // Clearing both Text and Tag leaves no earlier reply person or expected
                        // sender selected.
                        txtrepliedby.Text = "";
                        txtrepliedby.Tag = "";
                        txtRepExpectedfrom.Text = "";
                        txtrepliedby.Tag = "";
                        
                        btnLcsClear.Enabled = false;

                        lblAreplayDate.Visible = false;
                        dtpActReReceDate.Visible = false;
                        btnLcsDetails.Enabled = false;
                        cboUserRevNo.Enabled = false;
                        cboRevisionSeriesMap.Enabled = false;

                    }
                    else
                    {
                        // A normal document gets the life cycle and revision controls and loses
                        // the correspondence panel.
                        pnlCorr.Enabled = false;
                        gcCorrespondenceDetails.Enabled = false;
                        guLcsDetails.Enabled = true;
                        btnLcsDetails.Enabled = true;
                        cboUserRevNo.Enabled = true;
                        btnLcsClear.Enabled = true;
                        cboRevisionSeriesMap.Enabled = true;
                    }
                    

                }

                // A single document loads the revision series for creation, any other mode the
                // variant for updating existing documents.
                if (eMode == WBizLogics.CEnum.MultipleDocumentOperationMode.SingleDocument)
                    ShowRevSeries();
                else
                    ShowRevSeriesforUpdation();
                
                ShowSheetSize();

                Shared.CWEIManager wnd = null;
                object loObj = null;
                string sErrMessage = string.Empty;

                // The window manager gets the manifest module name of this assembly, the form name
                // and the form itself, passed by ref as object.
                wnd = new Shared.CWEIManager(ref oTools);
                loObj = this;
                sErrMessage = string.Empty;

                if (wnd.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name,
                                this.Name, ref loObj, ref sErrMessage) == 1)
                {
                }

                // The panel choice runs after the earlier mode blocks, so its visibility settings
                // are the ones left in effect.
                if (iOnlyCorrespondence == 1)
                {
                    panel3.Visible = true;
                    panel5.Visible = false;
                    panel3.Dock = DockStyle.Fill;
                    splitContainer1.Panel1Collapsed = true;
                }
                else
                {
                    // A single document always shows panel5 with the life cycle and correspondence
                    // groups.
                    if (eMode == WBizLogics.CEnum.MultipleDocumentOperationMode.SingleDocument)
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
                        // In multiple-document modes correspondence items get panel3 with incoming
                        // and outgoing groups in front, other items get panel5 with only the life
                        // cycle group.
                        if (iCorrespondence == 1)
                        {
                            panel5.Visible = false;
                            panel3.Visible = true;
                            gcIncomming.Visible = true;
                            gcOutgoing.Visible = true;
                            pnlCorr.Enabled = true;
                            gcCorrespondenceDetails.Enabled = true;
                            plinCorrespondence.Visible = true;
                            pnlOutCorrespondence.Visible = true;
                            panel3.Dock = DockStyle.Fill;
                            
                            gcIncomming.Visible = true;
                            gcOutgoing.Visible = true;
                            
                            gcIncomming.BringToFront();
                            gcOutgoing.BringToFront();
                            pnlCorr.SendToBack();
                        }
                        else
                        {
                            panel5.Visible = true;
                            panel3.Visible = false;
                            panel5.Dock = DockStyle.Fill;
                            guLcsDetails.Visible = true;
                            gcCorrespondenceDetails.Visible = false;                           
                        }
                    }
                }

                if (bFromRelTransDocAdd)
                {
                    btnPickOrder.Enabled = false;
                }

            }
            catch (Exception Ex)
            {
                try
                {
                    // The full exception text is logged, then message M_4330 is shown; a failure
                    // inside the logger is swallowed so the message still appears.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4330"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Opens the user list with 2; the expected-from button uses 1 instead.
        /// </summary>
        private void btnrepliedBy_Click(object sender, EventArgs e)
        {
            ShowUserList(2);           
        }

        /// <summary>
        /// Resets both the shown name and the Tag so no previous pick remains.
        /// </summary>
        private void btnReplayClear_Click(object sender, EventArgs e)
        {
            txtrepliedby.Text = "";
            txtrepliedby.Tag = "";
        }

        private void btnReplExpeFrom_Click(object sender, EventArgs e)
        {
            ShowUserList(1);          
        }

        private void btnRepExpectFrClear_Click(object sender, EventArgs e)
        {
            txtRepExpectedfrom.Text = "";
            txtRepExpectedfrom.Tag = "";
        }

        private void btnAddAsreplyclear_Click(object sender, EventArgs e)
        {
            txtAddasreply.Text = "";
            txtAddasreply.Tag = "";
        }

        /// <summary>
        /// Looks up a life cycle status for the order held in txtOrder.Tag and puts the first
        /// result row on the status and revision labels, then reloads the life cycle revision
        /// series. With no order text, or an empty Tag, -2 is passed as the organization id. A
        /// negative result is raised as an error, logged and reported with message M_4320.
        /// </summary>
        private void btnLcsDetails_Click(object sender, EventArgs e)
        {
            DataSet oDsLCS = new DataSet();
            string sErr = string.Empty;
            int iRet = -1;
            string[] stmt = new string[1];
            DataSet ds = new DataSet();
            int iOrganization_id = -2;
            Search.CommomSearch cmnSearch = new Search.CommomSearch(ref oTools);
            try
            {
                if (txtOrder.Text != string.Empty && txtOrder.Tag != null)
                {
                    if (txtOrder.Tag.ToString() != string.Empty)
                    {
                        // A non-numeric Tag throws here and ends in the catch.
                        iOrganization_id = Convert.ToInt32(txtOrder.Tag.ToString());
                    }
                    else
                    {
                        iOrganization_id = -2;
                    }
                }

                if (iOrganization_id == -2)
                {
                    iRet = cmnSearch.Get_LifeCycleStatus(-1, 1, -2, ref oDsLCS, ref sErr, false);
                }
                else
                {
                    iRet = cmnSearch.Get_LifeCycleStatus(-1, 1, iOrganization_id, ref oDsLCS, ref sErr, false);
                }
                if (iRet < 0) throw (new Exception(sErr));
                // Labels change only when the search returns 1 and at least one row; otherwise
                // they keep their earlier values.
                if (iRet == 1 && oDsLCS != null && oDsLCS.Tables.Count > 0 && oDsLCS.Tables[0].Rows.Count > 0)
                {
                    // An empty STATUS_CODE or STATUS_DESC leaves the label's current Tag or Text
                    // in place.
                    if (oDsLCS.Tables[0].Rows[0]["STATUS_CODE"].ToString() != "")
                        lblLCSStatus.Tag = oDsLCS.Tables[0].Rows[0]["STATUS_CODE"].ToString();

                    if (oDsLCS.Tables[0].Rows[0]["STATUS_DESC"].ToString() != "")
                        lblLCSStatus.Text = oDsLCS.Tables[0].Rows[0]["STATUS_DESC"].ToString();

                    if (oDsLCS.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != "")
                    {
                        // A negative or empty REV_SERIES_ID is stored as -1; for "4" the Tag
                        // becomes 4, for "-3" it becomes -1.
                        if (Convert.ToInt32(oDsLCS.Tables[0].Rows[0]["REV_SERIES_ID"].ToString()) >= 0)
                        {
                            lblReVid.Tag = Convert.ToInt32(oDsLCS.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());
                        }
                        else
                        {
                            lblReVid.Tag = -1;
                        }
                    }
                    else
                    {
                        lblReVid.Tag = -1;
                    }
                }

                // The revision series reload runs even when the search found nothing.
                ShowLCSRevSeries();

            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4320"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // Locals are dropped here whether or not an error occurred.
                cmnSearch = null;
                oDsLCS = null;
                ds = null;
                stmt = null;
            }
        }
        /// <summary>
        /// Lets the user pick an order, copies its number, description and id into the order box
        /// and fields, and fetches that order's revision series id before reloading the revision
        /// series. Only the first returned row is used. Errors are logged and reported with message
        /// M_4315.
        /// </summary>
        private void btnPickOrder_Click(object sender, EventArgs e)
        {
            DataSet oDsOrder = new DataSet();
            string sErr = string.Empty;
            int iRet = -1;
            DataSet oDs = new DataSet();
            string[] stmt = new string[1];
            Search.CommomSearch cmnSearch = new Search.CommomSearch(ref oTools);
            try
            {
                iRet = cmnSearch.Get_Order(ref oDsOrder, false, ref sErr, "",false);
                if (iRet < 0) throw (new Exception(sErr));
                if (oDsOrder != null && oDsOrder.Tables.Count > 0 && oDsOrder.Tables[0].Rows.Count > 0)
                {
                    // Outside the relationship mode the order fields are set before the revision
                    // lookup; in that mode they are set after it, with the same values.
                    if (eMode != WBizLogics.CEnum.MultipleDocumentOperationMode.MultipleDocfromRelationShipType)
                    {
                        txtOrder.Text = oDsOrder.Tables[0].Rows[0]["ORDER_NO"].ToString();
                        sProNumber = oDsOrder.Tables[0].Rows[0]["ORDER_NO"].ToString();
                        sProDesc = oDsOrder.Tables[0].Rows[0]["ORDER_DESCRIPTION"].ToString();
                        iProjectID = Convert.ToInt32(oDsOrder.Tables[0].Rows[0]["ORDER_ID"].ToString());
                        txtOrder.Tag = Convert.ToInt32(oDsOrder.Tables[0].Rows[0]["ORDER_ID"].ToString());
                        iORDER_ID = Convert.ToInt32(oDsOrder.Tables[0].Rows[0]["ORDER_ID"].ToString());
                    }
                        // The order id goes through Convert.ToInt32, so only an integer reaches
                        // the query text.
                        stmt[0] = "*,SELECT DOC_REV_SERIES_ID  FROM ORDER_MASTER WHERE ORDER_ID =" + Convert.ToInt32(oDsOrder.Tables[0].Rows[0]["ORDER_ID"].ToString());
                        iRet = oTools.GetData(oTools.Native, stmt, ref oDs, ref sErr);
                        // When GetData does not return 1, iProRev_id keeps whatever it held
                        // before.
                        if (iRet == 1)
                        {
                            if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                            {
                                // An empty DOC_REV_SERIES_ID, or no row at all, stores -1.
                                if (oDs.Tables[0].Rows[0]["DOC_REV_SERIES_ID"].ToString() != string.Empty)
                                {
                                    iProRev_id = Convert.ToInt32(oDs.Tables[0].Rows[0]["DOC_REV_SERIES_ID"].ToString());
                                }
                                else
                                {
                                    iProRev_id = -1;
                                }
                            }
                            else
                            {
                                iProRev_id = -1;
                            }
                        }

                        if (eMode == WBizLogics.CEnum.MultipleDocumentOperationMode.MultipleDocfromRelationShipType)
                        {
                            txtOrder.Text = oDsOrder.Tables[0].Rows[0]["ORDER_NO"].ToString();
                            sProNumber = oDsOrder.Tables[0].Rows[0]["ORDER_NO"].ToString();
                            sProDesc = oDsOrder.Tables[0].Rows[0]["ORDER_DESCRIPTION"].ToString();
                            iProjectID = Convert.ToInt32(oDsOrder.Tables[0].Rows[0]["ORDER_ID"].ToString());
                            txtOrder.Tag = Convert.ToInt32(oDsOrder.Tables[0].Rows[0]["ORDER_ID"].ToString());
                            iORDER_ID = Convert.ToInt32(oDsOrder.Tables[0].Rows[0]["ORDER_ID"].ToString());
                        }
                    
                }

                // Runs even when the search returned no order, reloading the series from the
                // current state.
                ShowRevSeries();
            }
            catch (Exception Ex)
            {
                try
                {
                    // The full exception text is logged before the message; a logging failure is
                    // ignored.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ", this.Name, " Document");
                }
                catch
                {
                }
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_4315"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                cmnSearch = null;
                oDsOrder = null;
                oDs = null;
                stmt = null;
            }

        }        
        #endregion
    }
}
